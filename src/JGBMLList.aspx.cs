/*
 * Lists price-table rows from XLXSJGB for one category, chosen by the FLID value in the query
 * entity, and drives deletion, recalculation and several dialogs from the selected grid row. Every
 * refresh path calls InitEntityByCondition, takes the text from GetQuerySql into
 * entity.EntityTable.QuerySelSql and rebinds the grid. GetQuerySql also adds its parameters to
 * entity.Param, so the text and its parameters are always produced together. Deleting runs
 * reference checks and a multi-request confirm in Master_BeforeDeleteAction, then AfterDelete
 * removes dependent rows according to the row's MXBH. btnTJYZ_Click saves the table's factor ids
 * in ViewState and opens a dialog that later raises btnTB_Click, which compares the ids and picks
 * TBCLCB_1, TBCLCB_2 or TBCLCB_3 by the row's TJYS.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Caching;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPROAS.Services;

namespace BraraRia.CableSalesQuote
{
    public class JGBMLList : SingleGridBase
    {
        /// <summary>
        /// Data entity behind the grid: GetQuerySql appends SQL parameters to entity.Param, and the
        /// refresh paths set its QuerySelSql before GridDataBind fills ContentGrid.
        /// </summary>
        PriceTable entity = new PriceTable();
        /// <summary>
        /// Holds the query criteria that GetQuerySql reads: FLID, CKRQ, CPMLID, SYCCJ and PXFS.
        /// </summary>
        PriceCategoryQuery queryentity = new PriceCategoryQuery();

        /// <summary>
        /// Controls declared by the page markup; Page_Load and Master_OnStandardQuery set their
        /// Visible and Enabled state from FLID and from the registration and right checks.
        /// </summary>
        protected Table CustomButton;
        protected gtToolButton btnTJYZ;
        protected gtToolButton btnJGB;
        protected gtToolButton btnSYQY;
        protected gtToolButton btnCLHQFD;
        protected gtToolButton btnXLXSJGBMX;
        protected gtToolButton btnBJJGB;
        protected gtToolButton btnFBZWX;
        protected gtToolButton btnTBZXSJGB;
        protected gtButton btnRefresh;
        protected gtButton btnTB;
        protected gtGridView ContentGrid;

        /// <summary>
        /// Hides the base Master and casts the page's master to MasterSingleGrid so the Standard
        /// New, Copy, Edit and Delete buttons can be reached; the cast through object compiles
        /// whatever the static master type is, and throws InvalidCastException at runtime if the
        /// master is some other type.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)(object)((Page)this).Master;
            }
        }

        /// <summary>
        /// Runs on every request, so the base-page setup and the column and button visibility below
        /// are recomputed on each postback. Only the first load seeds FLID with "JGB" and CKRQ with
        /// today's date, then calls Master_OnStandardQuery to fill the grid; on later requests the
        /// grid is rebound only by the query, paging, delete and refresh handlers.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //指定UMID
            this.UMID = 100860018;
            UMName = "线缆销售报价价格目录";
            CurMaster = this.Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            // CurQueryEntity and queryentity are the same object, so GetQuerySql, which reads
            // queryentity, sees the values set here through CurQueryEntity.
            this.CurQueryEntity = queryentity;

            PageHeight = 600;
            PageWidth = 750;
            this.sURLTarget = "JGBMLInfo.aspx";
            this.sQueryURLTarget = "JGBMLQuery.aspx";
            // Every handler below reads the selected row through DataKeys by these names, so a
            // field used there must stay in this list; MXBH and JGBID together identify the row in
            // XLXSJGB.
            this.DataKeyNames = new string[] { "XLXSJGB_MXBH", "XLXSJGB_JGBID", "XLXSJGB_TJYS", "XLXSJGB_BJLY", "XLXSJGB_JJLY", "XLXSJGB_JGBMC", "XLXSJGB_YXQS", "XLXSJGB_YXQZ" }; //GridView 主键列

            //第一次进入初始化时，默认为价格表
            if (!IsPostBack)
            {
                //默认为价格表
                CurQueryEntity.FieldByName("FLID").Value = "JGB";
                //查询用户的价格表生效日期默认是当天
                CurQueryEntity.FieldByName("CKRQ").Value = DateTime.Now.Date.ToString();
            }

            // Both material-price columns use the decimal count from XLBJDUtils.BJCLPriceDecimal;
            // this runs before the visibility block, which hides the same two columns when FLID is
            // neither JGB nor JGC.
            ContentGrid.FindColumnExByFieldName("TBJCLID").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            ContentGrid.FindColumnExByFieldName("LBJCLID").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
            
            //页面初始化
            InitPage();
            //查表
            InitEntityByCondition();
            //设置字段是否可见
            if (CurQueryEntity.FieldByName("FLID").Value.Equals("JGB") || CurQueryEntity.FieldByName("FLID").Value.Equals("JGC"))
            {
                // Only JGB and JGC show the two price-source columns, the settlement-mode column
                // and the catalog column; the other categories also hide TBJCLID and LBJCLID,
                // whose values GetQuerySql sets to a constant 0.0 for them.
                ContentGrid.FindColumnByFieldName("XLXSJGB_JJLY").Visible = true;
                ContentGrid.FindColumnByFieldName("XLXSJGB_BJLY").Visible = true;
                ContentGrid.FindColumnByFieldName("XLXSJGB_JSBLFS").Visible = true;
                ContentGrid.FindColumnByFieldName("CPML").Visible = true;
            }
            else
            {
                ContentGrid.FindColumnByFieldName("XLXSJGB_JJLY").Visible = false;
                ContentGrid.FindColumnByFieldName("XLXSJGB_BJLY").Visible = false;
                ContentGrid.FindColumnByFieldName("XLXSJGB_JSBLFS").Visible = false;
                ContentGrid.FindColumnByFieldName("CPML").Visible = false;
                ContentGrid.FindColumnByFieldName("TBJCLID").Visible = false;
                ContentGrid.FindColumnByFieldName("LBJCLID").Visible = false;
            }
            //微信
            if (DSMAC.IsRegMAC("S_XLXSBJ8"))
            {
                // The DSMAC.IsRegMAC check on S_XLXSBJ8 decides whether the publish button and the
                // two Y/N flag columns WXYKJ and WXHYJ, which GetQuerySql computes, are shown at
                // all.
                this.btnFBZWX.Visible = true;
                this.ContentGrid.FindColumnByFieldName("WXYKJ").Visible = true;
                this.ContentGrid.FindColumnByFieldName("WXHYJ").Visible = true;
            }
            else
            {
                this.btnFBZWX.Visible = false;
                this.ContentGrid.FindColumnByFieldName("WXYKJ").Visible = false;
                this.ContentGrid.FindColumnByFieldName("WXHYJ").Visible = false;
            }
            // Visibility comes from the registration check, but the button is enabled only for
            // FLID JGB, so in the other categories it can be visible yet disabled.
            if (CurQueryEntity.FieldByName("FLID").Value.Equals("JGB"))
                this.btnFBZWX.Enabled = true;
            else
                this.btnFBZWX.Enabled = false;
            //是否销售报价准入
            if ((CurQueryEntity.FieldByName("FLID").Value.Equals("JGB") || CurQueryEntity.FieldByName("FLID").Value.Equals("JGC"))
                && CheckXSJGB())
                this.btnTBZXSJGB.Visible = true;
            else
                this.btnTBZXSJGB.Visible = false;

            //第一次进入初始化时，默认查询第一页信息
            if (!this.IsPostBack)
            {
                //调用Master_OnStandardQuery作为开始页面
                this.Master_OnStandardQuery(null, null);
            }
        }

        //删除：删本身表，和关联的明细表
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            // MXBH picks which reference checks run. The method indexes DataKeys with
            // SelectedIndex directly, so a row must be selected when the standard delete is used.
            string sMXBH = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_MXBH"].ToString().Trim();

            //校验是否可以删除
            if (ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim().Equals("00000000"))
            {
                // Returning false ends the delete here, before any other check and without
                // touching the database.
                this.ShowMessage("价格表编号为'00000000'为系统价格表，不允许删除！");
                return false;
            }

            // The four table kinds share one set of checks: use by quotations (JGB and JGE only),
            // listing in another row's JGBIDS or JGCIDS, and a confirm when detail rows exist.
            if (sMXBH.Equals("JGB") || sMXBH.Equals("JGC") || sMXBH.Equals("JGE") || sMXBH.Equals("JGF"))
            {
                if (sMXBH.Equals("JGB") || sMXBH.Equals("JGE"))
                {
                    // ExistsRecordByParam binds the JGBID to :p0; any XLXSBJD row that uses it
                    // blocks the delete.
                    if (ExistsRecordByParam("select 1 from XLXSBJD where XLXSBJD_JGBID=:p0", ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim()))
                    {
                        this.ShowMessage("已被报价单使用，不允许删除！");
                        return false;
                    }
                }

                // Comma-list membership test: the stored XLXSJGB_JGBIDS and the pattern are both
                // wrapped in commas, so JGBID 12 matches ',11,12,' but not ',112,'. isnull turns a
                // null list into a blank so the concatenation still gives a string.
                if (ExistsRecordByParam("select top 1 XLXSJGB_JGBID from XLXSJGB where ','||rtrim(isnull(XLXSJGB_JGBIDS,' '))||',' like :p0", "%," + ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim() + ",%"))
                {
                    this.ShowMessage("已被其他价格表作为所依出厂价，不允许删除！");
                    return false;
                }
                //报价价格表引用检查
                if (ExistsRecordByParam("select 1 from XLXSJGB where ','||rtrim(isnull(XLXSJGB_JGCIDS,' '))||',' like :p0",
                    "%," + ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim() + ",%"))
                {
                    this.ShowMessage("已被报价价格表引用，不允许删除！");
                    return false;
                }


                // When detail rows exist the delete needs an answer across requests. On the first
                // pass Confirm.GetValue is empty, so Ask is issued and false cancels this attempt.
                // On a later request 'N' clears and cancels, and 'Y' clears and lets the delete go
                // on.
                if (ExistsRecordByParam("select 1 from XLXSJGBMX where XLXSJGBMX_JGBID=:p0 ",
                    ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim()))
                {
                    Confirm.Register("CheckDel", "存在价格表明细记录，确定删除？");
                    if (Confirm.GetValue("CheckDel").Trim().Equals(""))
                    {
                        Confirm.Ask("CheckDel");
                        return false;
                    }
                    else if (Confirm.GetValue("CheckDel").Trim().Equals("N"))
                    {
                        Confirm.Clear();
                        return false;
                    }
                    else if (Confirm.GetValue("CheckDel").Trim().Equals("Y"))
                    {
                        // Clearing the stored answer makes the next delete ask again instead of
                        // reusing this 'Y'.
                        Confirm.Clear();
                    }
                }

            }
            else if (sMXBH.Equals("JZJ"))
            {
                // For JZJ, each factor id from GetALLYZIDDic is loaded one by one with
                // GetYZXXByYZID; a factor whose JGBID is this row's and whose MXBH is JZJ blocks
                // the delete.
                Dictionary<string, string> dicYZ = XLBJDUtils.GetALLYZIDDic();
                foreach (string yzid in dicYZ.Keys)
                {
                    string sYZID = yzid;
                    AdjustFactorInfo tzyz = XLBJDUtils.GetYZXXByYZID(sYZID);
                    if (!string.IsNullOrEmpty(tzyz.XLXSTZYZ_JGBID) && tzyz.XLXSTZYZ_JGBID.Equals(ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim()) &&
                            tzyz.XLXSTZYZ_MXBH == "JZJ")
                    {

                        this.ShowMessage("被价格表调价因子使用，不允许删除！");
                        return false;
                    }
                }
                // After the factor check passes, the same three-state confirm runs, warning that
                // the factor value rows will be removed; AfterDelete carries out that removal.
                Confirm.Register("CheckDel", "将同步删除当前调价表设置的因子值记录，是否继续？");
                if (Confirm.GetValue("CheckDel").Trim().Equals(""))
                {
                    Confirm.Ask("CheckDel");
                    return false;
                }
                else if (Confirm.GetValue("CheckDel").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return false;
                }
                else if (Confirm.GetValue("CheckDel").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }
            }
            else if (sMXBH.Equals("BJD"))
            {
                // BJD works like the JZJ branch, but matches factors whose MXBH is BJD.
                Dictionary<string, string> dicYZ = XLBJDUtils.GetALLYZIDDic();
                foreach (string yzid in dicYZ.Keys)
                {
                    string sYZID = yzid;
                    AdjustFactorInfo tzyz = XLBJDUtils.GetYZXXByYZID(sYZID);
                    if (!string.IsNullOrEmpty(tzyz.XLXSTZYZ_JGBID) && tzyz.XLXSTZYZ_JGBID.Equals(ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim()) &&
                          tzyz.XLXSTZYZ_MXBH == "BJD")
                    {

                        this.ShowMessage("被报价单调价因子使用，不允许删除！");
                        return false;
                    }
                }
                Confirm.Register("CheckDel", "将同步删除当前调价表设置的因子值记录，是否继续？");
                if (Confirm.GetValue("CheckDel").Trim().Equals(""))
                {
                    Confirm.Ask("CheckDel");
                    return false;
                }
                else if (Confirm.GetValue("CheckDel").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return false;
                }
                else if (Confirm.GetValue("CheckDel").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }
            }

            // The key values go into CurEntity.Param for the base delete, which is reached only
            // when no branch above returned false; an MXBH outside the listed kinds gets here
            // without any checks.
            this.CurEntity.Param.Add("XLXSJGB_MXBH", this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_MXBH"].ToString().Trim());
            this.CurEntity.Param.Add("XLXSJGB_JGBID", this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim());

            return base.Master_BeforeDeleteAction(sender, e);
        }

        /// <summary>
        /// The base delete calls this with its database; base.AfterDelete runs first, then
        /// dependent rows are removed according to the row's MXBH.
        /// </summary>
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
            // The keys are read again from the current grid selection, not passed in, so they
            // match the row checked in Master_BeforeDeleteAction only while the selection is
            // unchanged.
            string sMXBH = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_MXBH"].ToString().Trim();
            string sJGBID = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim();
            // For the four table kinds, each dependent table is cleared by JGBID through one
            // SqlBuilder. Clear is called before each Add because Add appends text, so the
            // statements would otherwise run together.
            if (sMXBH.Equals("JGB") || sMXBH.Equals("JGC") || sMXBH.Equals("JGE") || sMXBH.Equals("JGF"))
            {
                //价格表明细记录
                SqlBuilder tSQL = new SqlBuilder(db);
                tSQL.Clear();
                tSQL.Add("delete from XLXSJGBMX where XLXSJGBMX_JGBID = :XLXSJGBMX_JGBID ");
                tSQL.ParamByName("XLXSJGBMX_JGBID").Value = sJGBID;
                db.ExecSQL(tSQL);
                //价格表条件值
                tSQL.Clear();
                tSQL.Add("delete from XLXSJGBYZZ0 where XLXSJGBYZZ0_JGBID = :XLXSJGBYZZ0_JGBID ");
                tSQL.ParamByName("XLXSJGBYZZ0_JGBID").Value = sJGBID;
                db.ExecSQL(tSQL);
                //价格表调价因子
                tSQL.Clear();
                tSQL.Add("delete from XLXSJGBYZ where XLXSJGBYZ_JGBID = :XLXSJGBYZ_JGBID ");
                tSQL.ParamByName("XLXSJGBYZ_JGBID").Value = sJGBID;
                db.ExecSQL(tSQL);
                //价格表材料核算
                tSQL.Clear();
                tSQL.Add("delete from XLXSCLHQ where XLXSCLHQ_JGBID = :XLXSCLHQ_JGBID ");
                tSQL.ParamByName("XLXSCLHQ_JGBID").Value = sJGBID;
                db.ExecSQL(tSQL);
                tSQL.Clear();
                tSQL.Add("delete from XLXSWLHQ where XLXSWLHQ_JGBID = :XLXSWLHQ_JGBID ");
                tSQL.ParamByName("XLXSWLHQ_JGBID").Value = sJGBID;
                db.ExecSQL(tSQL);

                //价格表配置价格
                tSQL.Clear();
                // XLXSJGBPZJGB rows are kept and only their JGBID and JGBMC are set to null, while
                // the other tables here lose their rows.
                tSQL.Add("update XLXSJGBPZJGB set XLXSJGBPZJGB_JGBID=null,XLXSJGBPZJGB_JGBMC=null where XLXSJGBPZJGB_JGBID=:pJGBID");
                tSQL.ParamByName("pJGBID").Value = sJGBID;
                db.ExecSQL(tSQL);
                //价格表材料核算费用表
                tSQL.Clear();
                // This table is keyed on both MXBH and JGBID, so only the rows of this kind are
                // removed.
                tSQL.Add("delete from XLXSJGBCLHQFD where XLXSJGBCLHQFD_MXBH=:pMXBH and XLXSJGBCLHQFD_JGBID=:pJGBID");
                tSQL.ParamByName("pMXBH").Value = sMXBH;
                tSQL.ParamByName("pJGBID").Value = sJGBID;
                db.ExecSQL(tSQL);

                //价格表材料清单
                tSQL.Clear();
                tSQL.Add("delete from XLXSJGBCLQD where XLXSJGBCLQD_JGBID = :XLXSJGBCLQD_JGBID ");
                tSQL.ParamByName("XLXSJGBCLQD_JGBID").Value = sJGBID;
                db.ExecSQL(tSQL);
                tSQL.Clear();
                tSQL.Add("delete from XLXSJGBCLQDWL where XLXSJGBCLQDWL_JGBID = :XLXSJGBCLQDWL_JGBID ");
                tSQL.ParamByName("XLXSJGBCLQDWL_JGBID").Value = sJGBID;
                db.ExecSQL(tSQL);
                //价格表用量率模型
                tSQL.Clear();
                tSQL.Add("delete from XLXSJGBYLLM where XLXSJGBYLLM_JGBID = :XLXSJGBYLLM_JGBID ");
                tSQL.ParamByName("XLXSJGBYLLM_JGBID").Value = sJGBID;
                db.ExecSQL(tSQL);

                // Cache listeners for XLXSJGBYZ are told the table changed, because its rows for
                // this JGBID were deleted above.
                CacheNotify.TableIsUpdated("DBERP", "XLXSJGBYZ");

            }
            else if (sMXBH.Equals("JZJ"))
            {
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tSQL = new SqlBuilder(db);
                //删除调价因子与条件的关联信息
                for (int index = 1; index <= 7; index++)
                {
                    tSQL.Clear();
                    // Clears XLXSJGBYZZ1 through XLXSJGBYZZ7, with the table name built from the
                    // loop index. XLXSJGBYZZ0 is handled in the four-kind branch instead.
                    tSQL.Add(string.Format("delete from XLXSJGBYZZ{0} where XLXSJGBYZZ{0}_JGBID = :pJGBID ", index.ToString().Trim()));
                    tSQL.ParamByName("pJGBID").Value = sJGBID;
                    dberp.ExecSQL(tSQL);
                }
            }
            else if (sMXBH.Equals("BJD"))
            {
               TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
               SqlBuilder tSQL = new SqlBuilder(db);
               //删除调价因子与条件的关联信息
               for (int index = 1; index <= 14; index++)
               {
                    string sKey = index.ToString().Trim();
                    // Fourteen tables are cleared: indexes 1 to 9 keep their digit, and 10 to 14
                    // map to A to E, so the last statement targets XLXSBJDYZZE.
                    switch (index)
                    {
                        case 10: sKey = "A"; break;
                        case 11: sKey = "B"; break;
                        case 12: sKey = "C"; break;
                        case 13: sKey = "D"; break;
                        case 14: sKey = "E"; break;
                        default: break;

                    }
                    tSQL.Clear();
                    tSQL.Add(string.Format("delete from XLXSBJDYZZ{0} where XLXSBJDYZZ{0}_JGBID = :pJGBID ", sKey));
                    tSQL.ParamByName("pJGBID").Value = sJGBID;
                    dberp.ExecSQL(tSQL);
                }
            }
        }

        /// <summary>
        /// If the base reports failure nothing is refreshed. Otherwise the grid is queried again
        /// with fresh SQL, the selection is reset to none so no handler acts on the removed row,
        /// and XLXSJGB cache listeners are notified.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e)) return false;

            //删除操作完成以后，刷新列表
            this.InitEntityByCondition();
            this.entity.EntityTable.QuerySelSql = this.GetQuerySql();
            this.entity.GridDataBind(this.ContentGrid, tSession);
            this.ContentGrid.SelectedIndex = -1;
            //缓存目录发生改变 
            CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");

            return true;
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            this.InitEntityByCondition();
            // The base query runs after InitEntityByCondition; QuerySelSql is set only afterwards,
            // so GridDataBind uses the text built here.
            base.Master_OnStandardQuery(sender, e);

            //填充GridView
            entity.EntityTable.QuerySelSql = GetQuerySql();
            this.entity.GridDataBind(this.ContentGrid, this.tSession);

            //参数传递
            TPageParams tPageParam = new TPageParams();
            // FLID is passed on through SetNewFormParam so a form opened from this page gets the
            // category currently listed.
            tPageParam.AddString("FLID", this.CurQueryEntity.FieldByName("FLID").Value.Trim());
            SetNewFormParam(tPageParam);

            // Hidden by default; only the JGC branch below shows it again.
            btnBJJGB.Visible = false;

            // JGB enables every button. JGC enables the factor, material-fee and detail buttons
            // and shows btnBJJGB, but leaves the Standard buttons unchanged. JGD disables
            // everything, JGE enables the Standard buttons and factors, and JGF enables the
            // Standard buttons and details. Any other FLID, such as JZJ or BJD, enables only the
            // Standard buttons.
            if (CurQueryEntity.FieldByName("FLID").Value.Trim().Equals("JGB"))
            {
                btnTJYZ.Enabled = true;
                btnJGB.Enabled = true;
                btnSYQY.Enabled = true;
                btnCLHQFD.Enabled = true;
                btnXLXSJGBMX.Enabled = true;
                this.Master.StandardNewButton.Enabled = true;
                this.Master.StandardCopyButton.Enabled = true;
                this.Master.StandardEditButton.Enabled = true;
                this.Master.StandardDeleteButton.Enabled = true;
            }
            else if (CurQueryEntity.FieldByName("FLID").Value.Trim().Equals("JGC"))
            {
                btnTJYZ.Enabled = true;
                btnJGB.Enabled = false;
                btnSYQY.Enabled = false;
                btnCLHQFD.Enabled = true;
                btnXLXSJGBMX.Enabled = true;
                btnBJJGB.Visible = true;
            }
            else if (CurQueryEntity.FieldByName("FLID").Value.Trim().Equals("JGD"))
            {
                this.Master.StandardNewButton.Enabled = false;
                this.Master.StandardCopyButton.Enabled = false;
                this.Master.StandardEditButton.Enabled = false;
                this.Master.StandardDeleteButton.Enabled = false;
                btnTJYZ.Enabled = false;
                btnJGB.Enabled = false;
                btnSYQY.Enabled = false;
                btnCLHQFD.Enabled = false;
                btnXLXSJGBMX.Enabled = false;
            }
            else if (CurQueryEntity.FieldByName("FLID").Value.Trim().Equals("JGE"))
            {
                this.Master.StandardNewButton.Enabled = true;
                this.Master.StandardCopyButton.Enabled = true;
                this.Master.StandardEditButton.Enabled = true;
                this.Master.StandardDeleteButton.Enabled = true;
                btnTJYZ.Enabled = true;
                btnJGB.Enabled = false;
                btnSYQY.Enabled = false;
                btnCLHQFD.Enabled = false;
                btnXLXSJGBMX.Enabled = false;
            }
            else if (CurQueryEntity.FieldByName("FLID").Value.Trim().Equals("JGF"))
            {
                btnTJYZ.Enabled = false;
                btnJGB.Enabled = false;
                btnSYQY.Enabled = false;
                btnCLHQFD.Enabled = false;
                btnXLXSJGBMX.Enabled = true;
                this.Master.StandardNewButton.Enabled = true;
                this.Master.StandardCopyButton.Enabled = true;
                this.Master.StandardEditButton.Enabled = true;
                this.Master.StandardDeleteButton.Enabled = true;
            }
            else
            {
                btnTJYZ.Enabled = false;
                btnJGB.Enabled = false;
                btnSYQY.Enabled = false;
                btnCLHQFD.Enabled = false;
                btnXLXSJGBMX.Enabled = false;
                this.Master.StandardNewButton.Enabled = true;
                this.Master.StandardCopyButton.Enabled = true;
                this.Master.StandardEditButton.Enabled = true;
                this.Master.StandardDeleteButton.Enabled = true;
            }
        }

        /// <summary>
        /// Paging recomputes the criteria and SQL before the base handler rebinds, and clears the
        /// selection so a row index from the previous page is not reused; btnRefresh_Click calls
        /// this with null arguments.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.InitEntityByCondition();
            this.entity.EntityTable.QuerySelSql = this.GetQuerySql();
            this.ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// For data rows, the raw TJYS code in the cell is replaced by code and caption, chosen by
        /// the row's MXBH; codes without a caption, and rows of other kinds, keep their raw text.
        /// The TJYS data key is unchanged, which is why the handlers split on '|' only when a '|'
        /// is present.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The column position is found by field name, so reordering the grid's columns
                // does not break the cell index.
                int curCol = this.ContentGrid.Columns.IndexOf(this.ContentGrid.FindColumnByFieldName("XLXSJGB_TJYS"));
                string sMXBH = this.ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGB_MXBH"].ToString().Trim();
                // JGB and JGC share three captions; for example a cell with '2' becomes
                // '2|表价(区域价)=基价(出厂价)&调价'.
                if (sMXBH.Equals("JGB") || sMXBH.Equals("JGC"))
                {
                    if (e.Row.Cells[curCol].Text.Trim().Equals("1"))
                    {
                        e.Row.Cells[curCol].Text = "1|表价(出厂价)=基价(材料价)&调价";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("2"))
                    {
                        e.Row.Cells[curCol].Text = "2|表价(区域价)=基价(出厂价)&调价";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("3"))
                    {
                        e.Row.Cells[curCol].Text = "3|表价(现行价)=基价(出厂价+材料价价差)&调价";
                    }
                }
                else if (sMXBH.Equals("JZJ"))
                {
                    if (e.Row.Cells[curCol].Text.Trim().Equals("1"))
                    {
                        e.Row.Cells[curCol].Text = "1|型号&规格&电压&标准";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("2"))
                    {
                        e.Row.Cells[curCol].Text = "2|产品用途&电压等级分类&报价材料";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("3"))
                    {
                        e.Row.Cells[curCol].Text = "3|销售区域&导体材料&线缆型号&主芯截面";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("4"))
                    {
                        e.Row.Cells[curCol].Text = "4|型号&电压等级&芯线结构&主芯截面范围";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("5"))
                    {
                        e.Row.Cells[curCol].Text = "5|型号&电压等级&主芯截面范围&总芯数范围";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("6"))
                    {
                        e.Row.Cells[curCol].Text = "6|型号&电压等级&报价材料";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("7"))
                    {
                        e.Row.Cells[curCol].Text = "7|报价材料";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("8"))
                    {
                        e.Row.Cells[curCol].Text = "8|每吨加价*材料重量";
                    }
                }
                else if (sMXBH.Equals("BJD"))
                {
                    // BJD codes run from 1 to 9 and then the letters A to H, more than the eight
                    // codes JZJ has.
                    if (e.Row.Cells[curCol].Text.Trim().Equals("1"))
                    {
                        e.Row.Cells[curCol].Text = "1|付款方式";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("2"))
                    {
                        e.Row.Cells[curCol].Text = "2|导体材料&电压区间&报价数量区间";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("3"))
                    {
                        e.Row.Cells[curCol].Text = "3|产品用途&电压等级分类&报价数量区间";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("4"))
                    {
                        e.Row.Cells[curCol].Text = "4|型号";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("5"))
                    {
                        e.Row.Cells[curCol].Text = "5|销售区域&型号&标准&电压等级&主芯截面范围";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("6"))
                    {
                        e.Row.Cells[curCol].Text = "6|报价数量区间调价米数/报价数量";
                    } 
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("7"))
                    {
                        e.Row.Cells[curCol].Text = "7|型号&电压等级&芯线结构&主芯截面范围";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("8"))
                    {
                        e.Row.Cells[curCol].Text = "8|付款期限";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("9"))
                    {
                        e.Row.Cells[curCol].Text = "9|导体材料&产品用途&电压等级分类&产品特性";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("A"))
                    {
                        e.Row.Cells[curCol].Text = "A|型号&规格&电压&标准";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("B"))
                    {
                        e.Row.Cells[curCol].Text = "B|销售单位";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("C"))
                    {
                        e.Row.Cells[curCol].Text = "C|产品目录&主芯截面范围&产品特性";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("D"))
                    {
                        e.Row.Cells[curCol].Text = "D|颜色&主芯截面范围";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("E"))
                    {
                        e.Row.Cells[curCol].Text = "E|型号&电压等级&主芯截面范围&报价数量区间";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("F"))
                    {
                        e.Row.Cells[curCol].Text = "F|电压等级&芯线结构&报价数量区间加价/报价数量";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("G"))
                    {
                        e.Row.Cells[curCol].Text = "G|电压等级&芯线结构&导体材料&主芯截面范围&报价数量区间";
                    }
                    else if (e.Row.Cells[curCol].Text.Trim().Equals("H"))
                    {
                        e.Row.Cells[curCol].Text = "H|型号&电压等级&颜色&主芯截面范围&报价数量区间加价/报价数量";
                    }
                }
                // Each data row's MXBH and JGBID are added to LinkPageParam before
                // base.moduleGV_RowDataBound, which runs for every row type.
                LinkPageParam.AddString("XLXSJGB_MXBH", this.ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGB_MXBH"].ToString().Trim());
                LinkPageParam.AddString("XLXSJGB_JGBID", this.ContentGrid.DataKeys[e.Row.RowIndex]["XLXSJGB_JGBID"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        //获取查询语句
        private string GetQuerySql()
        {
            //来料加工类型是否要用条件
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            // Builds the list query and registers its parameters on entity.Param as it goes, so
            // the returned text is valid only with the parameters added during the same call.
            SqlBuilder tSQL = new SqlBuilder(dberp);
            DataSet dsTL = new DataSet();
            // For JGC only, sTLBJCLIDS collects the distinct BJCLIDS set up for JGC catalogs into
            // a comma list; each entry later gets its own left join and sort column.
            string sTLBJCLIDS = "";
            //查询所有的来料加工类型代码用于价格表成品明细行的材料报价维护
            if (this.queryentity.FieldByName("FLID").Value.Trim().Equals("JGC"))
            {
                tSQL.Clear();
                tSQL.Add("select distinct XLXSJGBPZ_BJCLIDS from XLXSJGB ");
                tSQL.Add("left join XLXSJGBPZ on XLXSJGBPZ_MXBH='JGC' and XLXSJGBPZ_CPMLID=XLXSJGB_CPMLID ");
                tSQL.Add("where XLXSJGB_MXBH='JGC' and isnull(XLXSJGBPZ_BJCLIDS,' ')<>' ' ");
                dsTL = dberp.OpenDataSet(tSQL);
                if (dsTL.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dsTL.Tables[0].Rows.Count; i++)
                    {
                        // Each value is added with a trailing comma and the last comma is trimmed,
                        // so rows 'A' and 'B' give 'A,B' and no rows give an empty string; a
                        // stored value that itself holds commas is split into separate entries
                        // later.
                        sTLBJCLIDS += dsTL.Tables[0].Rows[i][0].ToString().Trim() + ",";
                    }
                }
                sTLBJCLIDS = sTLBJCLIDS.TrimEnd(',');
            }
            //来料加工类型哪些用条件
            string strtljg = "";
            string strllfl = "";
            // GetTLBJCLID fills strtljg and strllfl only for JGB and JGC; for other categories
            // both stay empty and the two price columns become a constant 0.0.
            if (queryentity.FieldByName("FLID").Value.Trim().Equals("JGB") || queryentity.FieldByName("FLID").Value.Trim().Equals("JGC"))
            {
                JGBMLInfo.GetTLBJCLID(dberp, tSQL, ref strtljg, ref strllfl);
            }
            //获取报价配置参数
            BidFormConfig pzxx = XLBJDUtils.GetQuotationConfig(102373000);
            string sql = " select XLXSJGB_MXBH,XLXSJGB_JGBID, XLXSJGB_JGBMC, XLXSJGB_YXQS, XLXSJGB_YXQZ,XLXSJGB_BZ,  \r\n";

            // With no configured id the flag is the literal 'N'; otherwise each row's JGBID is
            // compared with a bound parameter, and rows equal to it show 'Y'.
            if (string.IsNullOrEmpty(pzxx.PriceTableId))
            {
                sql += " 'N' as WXYKJ,";
            }
            else
            {
                sql += "case when XLXSJGB_JGBID=:pWXYKJ then 'Y' else 'N' end as WXYKJ,";
                entity.Param.Add("pWXYKJ", pzxx.PriceTableId);
            }

            if (string.IsNullOrEmpty(pzxx.WxCompanyPriceTableId))
            {
                sql += " 'N' as WXHYJ,";
            }
            else
            {
                sql += "case when XLXSJGB_JGBID=:pWXHYJ then 'Y' else 'N' end as WXHYJ,";
                entity.Param.Add("pWXHYJ", pzxx.WxCompanyPriceTableId);
            }
            
            if (!strtljg.Equals(""))
            {
                // Correlated subquery that reads the priced value for the strtljg material under
                // this row's JGBID, limited to the record with the fixed start value; LBJCLID
                // below does the same for strllfl.
                sql += "( SELECT XLXSCLHQ_HSJG FROM XLXSCLHQ where 1=1 and XLXSCLHQ_JGBID = XLXSJGB_JGBID and XLXSCLHQ_BJCLID = :pTBJCLID and XLXSCLHQ_YXQS = convert(datetime,'1900-01-01 00:00:00')) as TBJCLID,";
                entity.Param.Add("pTBJCLID", strtljg);
            }
            else
            {
                sql += " 0.0 as TBJCLID, ";
            }
            if (!strllfl.Equals(""))
            {        
                sql += "( SELECT XLXSCLHQ_HSJG FROM XLXSCLHQ where 1=1 and XLXSCLHQ_JGBID = XLXSJGB_JGBID and XLXSCLHQ_BJCLID = :pLBJCLID and XLXSCLHQ_YXQS = convert(datetime,'1900-01-01 00:00:00')) as LBJCLID,";
                entity.Param.Add("pLBJCLID", strllfl);
            }
            else
            {
                sql += " 0.0 as LBJCLID, ";
            }
            // pCOUNT is a constant 1 for every row; CPML joins catalog id and name with '|', or is
            // a single blank when the row has no catalog.
            sql += "  1 as pCOUNT, XLXSJGB_WHR, XLXSJGB_WHRID, XLXSJGB_WHSJ,XLXSJGB_TJYS, XLXSJGB_JJLY, XLXSJGB_BJLY,XLXSJGB_JSBLFS, \r\n case when isnull(XLXSJGB_CPMLID,' ')=' ' then ' ' else rtrim(XLXSJGB_CPMLID)||'|'||XLXSCPML_CPMLMC end as CPML \r\n from XLXSJGB \r\n left join XLXSCPML on XLXSCPML_CPMLID=XLXSJGB_CPMLID  \r\n";

            //加入左连接，用以处理排序
            string[] arrtljg = sTLBJCLIDS.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < arrtljg.Length; i++)
            {
                sql += " left join XLXSJGBCLHQFD a"+i.ToString().Trim()+" on a"+i.ToString().Trim()+".XLXSJGBCLHQFD_MXBH=XLXSJGB_MXBH and a"+i.ToString().Trim()+".XLXSJGBCLHQFD_JGBID=XLXSJGB_JGBID and a"+i.ToString().Trim()+".XLXSJGBCLHQFD_BJCLID=:pBJCLID"+i.ToString().Trim()+"  \r\n";
                entity.Param.Add("pBJCLID" + i.ToString().Trim(), arrtljg[i]);
            }

            // 'where 1=1' lets every later filter begin with 'and'.
            sql += " where 1=1  \r\n";

            //价格表分类
            if (queryentity.FieldByName("FLID").Value.Trim().Equals("JGB"))
            {
                // FLID picks exactly one MXBH; an unknown or empty FLID adds '1<>1', so the list
                // comes back empty rather than unfiltered.
                sql += " and XLXSJGB_MXBH='JGB' ";
            }
            else if (queryentity.FieldByName("FLID").Value.Trim().Equals("JGC"))
            {
                sql += " and XLXSJGB_MXBH='JGC' ";
            }
            else if (queryentity.FieldByName("FLID").Value.Trim().Equals("JGD"))
            {
                sql += " and XLXSJGB_MXBH='JGD' ";
            }
            else if (queryentity.FieldByName("FLID").Value.Trim().Equals("JGE"))
            {
                sql += " and XLXSJGB_MXBH='JGE' ";
            }
            else if (queryentity.FieldByName("FLID").Value.Trim().Equals("JZJ"))
            {
                sql +=  "  and XLXSJGB_MXBH='JZJ' ";
            }
            else if (queryentity.FieldByName("FLID").Value.Trim().Equals("BJD"))
            {
                sql += "  and XLXSJGB_MXBH='BJD' ";
            }
            else if (queryentity.FieldByName("FLID").Value.Trim().Equals("JGF"))
            {
                sql += "  and XLXSJGB_MXBH='JGF' ";
            }
            else
            {
                sql += " and 1<>1 ";
            }
            //价格表查询参数
            if (!String.IsNullOrEmpty(queryentity.FieldByName("CKRQ").Value.Trim()))
            {
                // A row matches when CKRQ falls inside its validity range, and isnull treats a
                // missing start or end as open; :pCKRQ appears twice but is added once.
                sql += " and isnull(XLXSJGB_YXQS, convert(datetime, '1900-01-01')) <= :pCKRQ \r\n";
                sql += " and isnull(XLXSJGB_YXQZ, convert(datetime, '2099-12-31')) >= :pCKRQ \r\n";
                entity.Param.Add("pCKRQ", this.CurQueryEntity.FieldByName("CKRQ").Value);

            }
            if (!string.IsNullOrEmpty(queryentity.FieldByName("CPMLID").Value.Trim()))
            {
                // An explicit CPMLID takes precedence; only without one does option BJU016 limit
                // rows to its catalogs, still keeping rows that have no catalog.
                sql += " and XLXSJGB_CPMLID=:pCPMLID \r\n";
                entity.Param.Add("pCPMLID", this.CurQueryEntity.FieldByName("CPMLID").Value);
            }
            else if (!GetOption("BJU016").Equals(""))
            {
                //根据参数加入产品目录过滤
                sql += " and (isnull(XLXSJGB_CPMLID,' ')=' ' or " +
                     CMISproDataBase.GetWhereEqual("XLXSJGB_CPMLID", GetOption("BJU016")) + ") ";
            }
            // Option BJU053, when set, also limits rows to its listed JGBIDs, on top of the
            // filters above.
            if (!GetOption("BJU053").Equals(""))
            {
                //根据价格表参数加入价格表过滤
                sql += " and " +
                     CMISproDataBase.GetWhereEqual("XLXSJGB_JGBID", GetOption("BJU053"));
            }

            //所依出厂价
            if(!String.IsNullOrEmpty(queryentity.FieldByName("SYCCJ").Value.Trim())) 
            {
                // SYCCJ uses the same comma-wrapped LIKE test, keeping rows whose JGBIDS list
                // contains it.
                sql += " and  (','||XLXSJGB_JGBIDS||',') like :pJGBID ";
                entity.Param.Add("pJGBID", "%," + this.CurQueryEntity.FieldByName("SYCCJ").Value.Trim() + ",%");
            }
            //排序方式
            if (String.IsNullOrEmpty(queryentity.FieldByName("PXFS").Value.Trim()))
            {
                // With no PXFS, JGB sorts by catalog, start, end (missing end last) and JGBID; JGC
                // sorts by catalog, then each aN material value, then JGBID; the others sort by
                // catalog and JGBID. PXFS '1' puts JGBID first in ascending order, '0' puts it
                // first descending, and any other PXFS adds no order by.
                if (queryentity.FieldByName("FLID").Value.Trim().Equals("JGB"))
                {
                    sql += " order by isnull(XLXSJGB_CPMLID,' '),XLXSJGB_YXQS,ISNULL(XLXSJGB_YXQZ,'9999-12-31'),XLXSJGB_JGBID ";
                }
                else if (queryentity.FieldByName("FLID").Value.Trim().Equals("JGC"))
                {
                    sql += " order by isnull(XLXSJGB_CPMLID,' ') ";
                    for(int i=0;i<arrtljg.Length;i++)
                    {
                        sql += ", a"+i.ToString().Trim()+".XLXSJGBCLHQFD_HSJGS ";
                    }
                    sql += ", XLXSJGB_JGBID ";
                    
                }
                else
                {
                    sql += " order by isnull(XLXSJGB_CPMLID,' '),XLXSJGB_JGBID ";
                }
            }
            else
            {
                if (queryentity.FieldByName("PXFS").Value.Trim().Equals("1"))
                {

                    if (queryentity.FieldByName("FLID").Value.Trim().Equals("JGB"))
                    {
                        sql += " order by XLXSJGB_JGBID,isnull(XLXSJGB_CPMLID,' '),XLXSJGB_YXQS,ISNULL(XLXSJGB_YXQZ,'9999-12-31') ";
                    }
                    else if (queryentity.FieldByName("FLID").Value.Trim().Equals("JGC"))
                    {
                        sql += " order by XLXSJGB_JGBID,isnull(XLXSJGB_CPMLID,' ') ";

                        for(int i=0;i<arrtljg.Length;i++)
                        {
                            sql += ", a"+i.ToString().Trim()+".XLXSJGBCLHQFD_HSJGS ";
                        }
                    }
                    else
                    {
                        sql += " order by XLXSJGB_JGBID,isnull(XLXSJGB_CPMLID,' ') ";
                    }
                }
                else if (queryentity.FieldByName("PXFS").Value.Trim().Equals("0"))
                {

                    if (queryentity.FieldByName("FLID").Value.Trim().Equals("JGB"))
                    {
                        sql += " order by XLXSJGB_JGBID desc,isnull(XLXSJGB_CPMLID,' '),XLXSJGB_YXQS,ISNULL(XLXSJGB_YXQZ,'9999-12-31') ";
                    }
                    else if (queryentity.FieldByName("FLID").Value.Trim().Equals("JGC"))
                    {
                        sql += " order by XLXSJGB_JGBID desc,isnull(XLXSJGB_CPMLID,' ') ";
                        for(int i=0;i<arrtljg.Length;i++)
                        {
                            sql += ", a"+i.ToString().Trim()+".XLXSJGBCLHQFD_HSJGS ";
                        }
                    }
                    else
                    {
                        sql += " order by XLXSJGB_JGBID desc,isnull(XLXSJGB_CPMLID,' ') ";
                    }
                }
            }

            return sql;
        }

        //按参数判断记录是否存在
        private static bool ExistsRecordByParam(string sSql, params object[] values)
        {
            // Binds the values in order to :p0, :p1 and so on, so the SQL must name its parameters
            // that way; returns true when the first result table has any row.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(dberp);
            tSQL.Clear();
            tSQL.Add(sSql);
            for (int i = 0; i < values.Length; i++)
            {
                tSQL.ParamByName("p" + i.ToString()).Value = values[i];
            }
            DataSet ds = dberp.OpenDataSet(tSQL);
            return ds.Tables[0].Rows.Count > 0;
        }

        //调价
        private void TBCLCB_1(string sMXBH, string sJGBID, int iXSWS, string sJSBLFS, string sJJLY, string sJGBIDS)
        {
            // Recalculates a TJYS 0 or 1 table. An empty sJGBIDS takes the path that tracks status
            // in XLXSJGB_TJZT, through either the async service or a transaction in the page; a
            // non-empty one merges detail prices from the listed tables in one transaction.
            if (sJGBID.Equals(""))
            {
                this.ShowMessage("请先查询价格表！");
                return;
            }

            // The BJU003 option value is passed as the last argument to every recalculation call
            // below.
            string sDD0320 = GetOption(100860000, "BJU003");

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");

            //sJGBIDS为空时，是大类价调价
            if (sJGBIDS.Equals(""))
            {
                //是否同步基价来源
                bool bUpdateByJCZB = false;

                //此处应该只处理直接相依的
                SqlBuilder tSQL = new SqlBuilder(dberp);
                DataSet ds = null;
                bool RealTBBos = false;
                tSQL.Clear();
                // Finds TJYS '2' tables of the same MXBH whose JGBIDS list contains this JGBID;
                // they become RelatedPriceLists for the service.
                tSQL.Add("select XLXSJGB_JGBID,XLXSJGB_JGBMC,XLXSJGB_JGBIDS from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_TJYS='2'");
                tSQL.Add("  and isnull(XLXSJGB_JGBIDS,' ')<>' ' and ','||rtrim(isnull(XLXSJGB_JGBIDS,' '))||',' like :pJGBID");
                tSQL.Add(" order by XLXSJGB_JGBID");
                tSQL.ParamByName("pMXBH").Value = sMXBH;
                tSQL.ParamByName("pJGBID").Value = "%," + sJGBID + ",%";
                ds = dberp.OpenDataSet(tSQL);

                //更新价格表调价人和时间
                tSQL.Clear();
                // Before either path the status is reset to blank, start and end times are cleared
                // and the current user is recorded, so an old success or failure is not shown
                // while this run is pending.
                tSQL.Add("update XLXSJGB set ");
                tSQL.Add(" XLXSJGB_TJRGH=:pTJRGH,XLXSJGB_TJKSSJ=null,XLXSJGB_TJWCSJ=null,"); //追加清空调价时间
                tSQL.Add(" XLXSJGB_TJZT=' '");
                tSQL.Add(" where XLXSJGB_MXBH=:pMXBH");
                tSQL.Add("   and XLXSJGB_JGBID=:pJGBID");
                tSQL.ParamByName("pMXBH").Value = sMXBH;
                tSQL.ParamByName("pJGBID").Value = sJGBID;
                tSQL.ParamByName("pTJRGH").Value = tSession.UserId;
                dberp.ExecSQL(tSQL);
                CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");

                ///异步调用
                if (XLBJDUtils.CheckJGBTJServ())
                {
                    ServiceParams sp = new ServiceParams();
                    PriceListSubmitArgs tjxx = new PriceListSubmitArgs();
                    tjxx.JGBID = sJGBID;
                    tjxx.DetailNo = sMXBH;
                    tjxx.AdjustSource = sJJLY;
                    tjxx.DecimalPlaces = iXSWS;
                    tjxx.CalcTableId = "";
                    tjxx.CalcTableVersionId = "";
                    tjxx.SettlementRatioMode = sJSBLFS;
                    Dictionary<string, string> dicJGB2 = new Dictionary<string, string>();
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // Maps each dependent JGBID to its own JGBIDS list.
                        dicJGB2.Add(ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSJGB_JGBIDS"].ToString().Trim());
                    }
                    tjxx.RelatedPriceLists = dicJGB2;
                    tjxx.UpdateByCalcTable = bUpdateByJCZB;
                    tjxx.bNeedTB = RealTBBos;
                    tjxx.ReferenceCode = GetOption(102579000,"XLJGU007");
                    tjxx.BatchNo = sDD0320;
                    sp.Add("objJGB", tjxx);
                    ServiceProgress ret = AsyncService.Enqueue("N_XLXSBJ", 100860077, "AsyncDoJGBTJ", sp);
                    //更新价格表调价标识
                    tSQL.Clear();
                    tSQL.Add("update XLXSJGB set ");
                    tSQL.Add(" XLXSJGB_TJZT='W'");
                    tSQL.Add(" where XLXSJGB_MXBH=:pMXBH");
                    tSQL.Add("   and XLXSJGB_JGBID=:pJGBID");
                    tSQL.ParamByName("pMXBH").Value = sMXBH;
                    tSQL.ParamByName("pJGBID").Value = sJGBID;
                    dberp.ExecSQL(tSQL);
                    CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
                    this.ShowMessage("正在同步，请稍后查看！");
                }
                else
                {
                    //更新价格表调价中标识
                    tSQL.Clear();
                    // In-page path: status 'J' and a start time from the server clock are written
                    // before BeginTrans, so they stay even if the work is rolled back; the catch
                    // then overwrites the status with 'F'.
                    tSQL.Add("update XLXSJGB set XLXSJGB_TJZT='J',");
                    tSQL.Add("       XLXSJGB_TJKSSJ=:pTJKSSJ");
                    tSQL.Add(" where XLXSJGB_MXBH=:pMXBH");
                    tSQL.Add("   and XLXSJGB_JGBID=:pJGBID");
                    tSQL.ParamByName("pMXBH").Value = sMXBH;
                    tSQL.ParamByName("pJGBID").Value = sJGBID;
                    tSQL.ParamByName("pTJKSSJ").Value = MISproUtils.GetServerTime();
                    dberp.ExecSQL(tSQL);

                    string sMessage = "";
                    string sMessage2 = "";
                    try
                    {
                        dberp.BeginTrans();

                        // A JJLY of 'D' saves order detail directly; other sources go through
                        // DoCLCB, with the overload chosen by bUpdateByJCZB.
                        if (sJJLY.Equals("D"))
                        {
                            MaterialMarketPriceList.SaveOrderDetail(dberp, sMXBH, sJGBID, false, iXSWS, sJSBLFS, tSession.UserId, tSession.UserName, sDD0320);
                        }
                        else
                        {
                            if (bUpdateByJCZB)
                                MaterialMarketPriceList.DoCLCB(dberp, sMXBH, sJGBID, tSession.UserId, tSession.UserName, "", "", iXSWS, sJSBLFS, sDD0320);
                            else
                                MaterialMarketPriceList.DoCLCB(dberp, sMXBH, sJGBID, tSession.UserId, tSession.UserName, iXSWS, sJSBLFS, sDD0320);
                        }

                        // Model-point expansion runs only when some detail row has a nonzero SYXH;
                        // its messages collect in sMessage2 and are appended to the completion
                        // text.
                        if (ExistsRecordByParam("select 1 from XLXSJGBMX where XLXSJGBMX_SYXH<>0 and XLXSJGBMX_JGBID=:p0", sJGBID))
                            PriceDetailList.ExpandModelPointsWithMessage(dberp, tSQL, sJGBID, sJSBLFS, iXSWS.ToString(), tSession.UserName, tSession.UserId, ref sMessage2, GetOption(102579000, "XLJGU007"));

                        //是否同步区域价
                        if (RealTBBos && ds != null)
                        {
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                if (MaterialMarketPriceList.TryUpdateCostPrices(dberp, sMXBH, ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSJGB_JGBIDS"].ToString().Trim(),
                                    iXSWS, sJSBLFS, tSession.UserId, tSession.UserName, sDD0320))
                                {
                                    sMessage += ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim() + "\r\n";
                                }
                            }
                        }

                        // The commit and cache notice come before the 'S' status update, which
                        // runs as a separate statement outside the transaction.
                        dberp.CommitTrans();//提交
                        CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
                    }
                    catch (Exception ex)
                    {
                        // On failure the message is shown, the transaction is rolled back and the
                        // status is set to 'F' by its own statement; the return skips the
                        // completion update.
                        this.ShowMessage(ex.Message);
                        dberp.RollbackTrans();//回滚
                        tSQL.Clear();
                        tSQL.Add("update XLXSJGB set XLXSJGB_TJZT='F'");
                        tSQL.Add(" where XLXSJGB_MXBH=:pMXBH");
                        tSQL.Add("   and XLXSJGB_JGBID=:pJGBID");
                        tSQL.ParamByName("pMXBH").Value = sMXBH;
                        tSQL.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(tSQL);
                        CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
                        return;
                    }

                    //更新价格表调价完成标识
                    tSQL.Clear();
                    tSQL.Add("update XLXSJGB set XLXSJGB_TJZT='S',");
                    tSQL.Add("       XLXSJGB_TJWCSJ=:pTJWCSJ");
                    tSQL.Add(" where XLXSJGB_MXBH=:pMXBH");
                    tSQL.Add("   and XLXSJGB_JGBID=:pJGBID");
                    tSQL.ParamByName("pMXBH").Value = sMXBH;
                    tSQL.ParamByName("pJGBID").Value = sJGBID;
                    tSQL.ParamByName("pTJWCSJ").Value = MISproUtils.GetServerTime();
                    dberp.ExecSQL(tSQL);
                    CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
                    if (sMessage.Trim().Equals("")) this.ShowMessage("同步完成！" + sMessage2);
                    else this.ShowMessage("完成当前价格表同步，以及如下区域价的同步！\r\n" + sMessage.Trim());
                }
            }
            else
            {
                // Whether model points existed is recorded before TBCLCB_ClearJG and
                // MergeDetailPrices change the detail rows; SaveOrderDetail is then called with
                // true in this branch.
                SqlBuilder tSQL = new SqlBuilder(dberp);
                string sOldBo = "";
                if (ExistsRecordByParam("select 1 from XLXSJGBMX where XLXSJGBMX_SYXH<>0 and XLXSJGBMX_JGBID=:p0", sJGBID))
                {
                    sOldBo = "Y";
                }
                else
                {
                    sOldBo = "N";
                }

                try
                {
                    dberp.BeginTrans();

                    //清空材料单价以及价格
                    PriceDetailList.TBCLCB_ClearJG(dberp, sJGBID);

                    PriceDetailList.MergeDetailPrices(dberp, tSession, sJGBID, sJGBIDS);

                    MaterialMarketPriceList.SaveOrderDetail(dberp, sMXBH, sJGBID, true, iXSWS, sJSBLFS, tSession.UserId, tSession.UserName, sDD0320);

                    if (sOldBo.Equals("Y"))
                    {
                        // Before expanding, QueryModelPointConflicts is checked: any row means
                        // expansion would create duplicate products, so expansion is skipped and
                        // the first row's five columns fill the message, while the transaction
                        // still commits.
                        DataSet dschk = PriceDetailList.QueryModelPointConflicts(sJGBID);
                        if (dschk.Tables[0].Rows.Count == 0)
                        {
                            string sMesage1 = string.Empty;
                            string sMesage2 = string.Empty;
                            PriceDetailList.ExpandModelPoints(dberp, tSQL, sJGBID, sJSBLFS, iXSWS.ToString(), tSession.UserName, tSession.UserId, ref sMesage1, ref  sMesage2, GetOption(102579000, "XLJGU007"));
                            // A failure reported in sMesage2 is shown in preference to one in
                            // sMesage1; only one message is shown.
                            if (!string.IsNullOrEmpty(sMesage2))
                                this.ShowMessage("同步完成！但按型号加点对照表扩充失败！原因如下：\r\n" + sMesage2);
                            else if (!string.IsNullOrEmpty(sMesage1))
                                this.ShowMessage("同步完成！但按等芯扩充表扩充失败！原因如下：\r\n" + sMesage1);
                            else
                                this.ShowMessage("同步完成！");
                        }
                        else
                        {
                            string msg = "若依{0}扩充{1}，将会产生重复产品，比如：{1}、{2}、{3}、{4}，操作终止！";

                            string sXHGC = string.Format(msg, dschk.Tables[0].Rows[0][0].ToString().Trim(),
                                                           dschk.Tables[0].Rows[0][1].ToString().Trim(),
                                                                 dschk.Tables[0].Rows[0][2].ToString().Trim(),
                                                                 dschk.Tables[0].Rows[0][3].ToString().Trim(),
                                                                 dschk.Tables[0].Rows[0][4].ToString().Trim());
                            this.ShowMessage("同步完成！但按型号加点对照表扩充失败！原因如下：\r\n" + sXHGC);
                        }


                    }
                    else this.ShowMessage("同步完成！");

                    dberp.CommitTrans();//提交
                }
                catch (Exception ex)
                {
                    this.ShowMessage(ex.Message);
                    dberp.RollbackTrans();//回滚
                }
            }
        }

        //调价
        private void TBCLCB_2(TDatabase dberp, string sMXBH, string sJGBID, string sJGBIDS, int iXSWS, string sJSBLFS)
        {
            //此处不清空基价、不修改基价来源
            try
            {
                // TJYS 2 recalculation in one transaction: detail prices are cleared only when
                // source tables are listed, merged from sJGBIDS, and saved with false; unlike
                // TBCLCB_1 no status column is written.
                string sDD0320 = GetOption(100860000, "BJU003");

                dberp.BeginTrans();

                if (!sJGBIDS.Equals(""))
                {
                    //清空材料单价以及价格
                    PriceDetailList.TBCLCB_ClearJG(dberp, sJGBID);
                }

                PriceDetailList.MergeDetailPrices(dberp, tSession, sJGBID, sJGBIDS);
                //调价
                MaterialMarketPriceList.SaveOrderDetail(dberp, sMXBH, sJGBID, false, iXSWS, sJSBLFS, tSession.UserId, tSession.UserName, sDD0320);

                dberp.CommitTrans();//提交
            }
            catch (Exception ex)
            {
                this.ShowMessage(ex.Message);
                dberp.RollbackTrans();//回滚
                return;
            }
            this.ShowMessage("同步出厂价完成！");
        }

        //调价
        private void TBCLCB_3(TDatabase dberp, string sMXBH, string sJGBID, string sJGBIDS, int iXSWS, string sJSBLFS)
        {
            // TJYS 3 recalculation: the same optional clear, then UpdateJGBTJYS_3 and DoCPJJ
            // inside one transaction; the completion message appears only after a commit, because
            // the catch returns first.
            SqlBuilder tSQL = new SqlBuilder(dberp);
            try
            {
                string sDD0320 = GetOption(100860000, "BJU003");
                dberp.BeginTrans();

                if (!sJGBIDS.Equals(""))
                {
                    //清空材料单价以及价格
                    PriceDetailList.TBCLCB_ClearJG(dberp, sJGBID);
                }

                XLBJDCalcUtils.UpdateJGBTJYS_3(dberp, tSQL, sJGBID, iXSWS, sJSBLFS, tSession.UserId, tSession.UserName, sJGBIDS, "", 0);

                MaterialMarketPriceList.DoCPJJ(dberp, sMXBH, sJGBID, false, "", "", iXSWS, sJSBLFS, tSession.UserId, tSession.UserName, 0d, sDD0320);

                dberp.CommitTrans();//提交
            }
            catch (Exception ex)
            {
                this.ShowMessage(ex.Message);
                dberp.RollbackTrans();//回滚
                return;
            }
            this.ShowMessage("同步完成！");
        }

        //是否允许销售报价准入
        private bool CheckXSJGB()
        {
            // True only when module 100458003 is active and the user's right record for it has
            // Open set; Page_Load combines it with FLID JGB or JGC to show btnTBZXSJGB.
            UserRight ur = OpRightUtils.GetUserRight(tSession.UserId, 100458003);
            return DSActiveModule.IsActiveModule(100458003) && ur.Open;
        }
    

        /// <summary>
        /// Records the table's current factor ids in the page's view state, then opens the factor
        /// dialog. The dialog then raises btnTB's click, which compares against the recorded ids to
        /// decide whether to recalculate.
        /// </summary>
        protected void btnTJYZ_Click(object sender, EventArgs e)
        {
            if (this.ContentGrid.SelectedIndex < 0)
            {
                this.ShowMessage("请选择处理记录！");
                return;
            }

            string sMXBH = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_MXBH"].ToString().Trim();
            string sJGBID = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim();
            //价格基价来源
            string sJJLY = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_BJLY"].ToString().Trim();

            /// 记录当前调价因子列表
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            // The ids are read in YZID order and joined with commas, in the same form btnTB_Click
            // builds, so a plain string comparison detects any added or removed factor.
            SqlBuilder tSQL = new SqlBuilder(dberp);
            tSQL.Clear();
            tSQL.Add(" select XLXSJGBYZ_YZID from XLXSJGBYZ where XLXSJGBYZ_JGBID = :pJGBID order by XLXSJGBYZ_YZID");
            tSQL.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = dberp.OpenDataSet(tSQL);
            string sYZIDs = "";
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (!sYZIDs.Equals("")) sYZIDs += ",";
                    sYZIDs += dr["XLXSJGBYZ_YZID"].ToString().Trim();
                }
            }
            // Saved before the 'D' and catalog checks, so an open that is refused still replaces
            // the saved list.
            ViewState["TZYZList"] = sYZIDs;

            /// 打开子页面 判断MXBH
            if (sJJLY.Equals("D"))

            {
                // Rows whose BJLY is 'D' never open the dialog; MXBH values other than JGB, JGE
                // and JGC fall through without a message.
                this.ShowMessage("表价来源为直接导入，调价因子按钮不可用！");
                return;
            }
            else if (sMXBH.Equals("JGB") || sMXBH.Equals("JGE") || sMXBH.Equals("JGC"))
            {
                //第二条规则要求判断是否组合产品目录 或核算类型为 材料核算 的价格表，按钮控制
                if (sMXBH.Equals("JGB"))
                {
                    //  如果是组合产品目录，则不允许打开
                    if (ExistsRecordByParam("select 1 from XLXSCPML left join XLXSJGB on XLXSJGB_CPMLID=XLXSCPML_CPMLID where XLXSJGB_MXBH=:p0 and XLXSJGB_JGBID=:p1 and XLXSCPML_CPMLLX='Y'", sMXBH, sJGBID))
                    {
                        // For JGB, a catalog with CPMLLX 'Y' blocks the dialog; the check binds
                        // MXBH to :p0 and JGBID to :p1.
                        this.ShowMessage("组合产品目录的价格表不允许进行调价，调价因子按钮不可用！");
                        return;
                    }
                }
                TPageParams param = new TPageParams();
                param.UrlPath = "JGBML_TJYZList.aspx";
                param.AddString("JGBID", sJGBID);
                // OpenDialogClickBtn receives btnTB's client id, which is how btnTB_Click gets
                // raised after the dialog.
                OpenDialogClickBtn(param, this.btnTB.ClientID);
            }
        }

        /// <summary>
        /// Two menu items: JGBIDS opens a source-table picker whose page depends on TJYS and JJLY,
        /// and JGCIDS always opens the base-price picker.
        /// </summary>
        protected void btnJGB_MenuItemClick(object sender, string ItemIndex)
        {
            if (this.ContentGrid.SelectedIndex < 0)
            {
                this.ShowMessage("请选择处理记录！");
                return;
            }
             string sMXBH = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_MXBH"].ToString().Trim();
            string sJGBID = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim();

            string sTZYZ = "";
            // If the key holds a 'code|caption' value, only the code before the first '|' is kept,
            // so '2|...' gives '2'; an empty key stays empty.
            if (!this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_TJYS"].ToString().Trim().Equals(""))
                sTZYZ = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_TJYS"].ToString().Trim().Split('|')[0];
            else
                sTZYZ = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_TJYS"].ToString().Trim();
            //价格基价来源
            string sJJLY = "";
            if (!this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_JJLY"].ToString().Trim().Equals(""))
                sJJLY = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_JJLY"].ToString().Trim().Split('|')[0];
            else
                sJJLY = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_JJLY"].ToString().Trim();

            switch (ItemIndex)
            {
                case "JGBIDS":
                    // TJYS 2 or 3 opens the info page with TJYS and JJLY; TJYS 1 with JJLY 'D'
                    // opens the list page; every other case, TJYS 0 included, is refused.
                    if (sTZYZ.Equals("2") || sTZYZ.Equals("3"))
                    {
                        TPageParams param = new TPageParams();
                        param.UrlPath = "JGBML_SelJGBInfo.aspx";
                        param.Title = "出厂价";
                        param.AddString("JGBID", sJGBID);
                        param.AddString("MXBH", sMXBH);
                        param.AddString("TJYS", sTZYZ);
                        param.AddString("JJLY", sJJLY);
                        param.AddString("LX", "JGBIDS");
                        OpenDialog(param);
                    }
                    else if (sTZYZ.Equals("1") && sJJLY.Equals("D"))//以1为基础 价格基价来源为“D|直接导入”
                    {
                        TPageParams param = new TPageParams();
                        param.UrlPath = "JGBML_SelJGBList.aspx";
                        param.Title = "出厂价";
                        param.AddString("JGBID", sJGBID);
                        param.AddString("MXBH", sMXBH);
                        OpenDialog(param);
                    }
                    else
                    {
                        this.ShowMessage("仅可以调整调价因素为2或3或者基价来源为“D|直接导入”的记录！");
                        return;
                    }
                    break;
                case "JGCIDS":
                    TPageParams param2 = new TPageParams();
                    param2.UrlPath = "JGBML_SelJGBInfo.aspx";
                    param2.Title = "基价";
                    param2.AddString("JGBID", sJGBID);
                    param2.AddString("MXBH", sMXBH);
                    param2.AddString("LX", "JGCIDS");
                    OpenDialog(param2);
                    break;
            }
        }

        protected void btnSYQY_Click(object sender, EventArgs e)
        {
            if (this.ContentGrid.SelectedIndex < 0)
            {
                this.ShowMessage("请选择处理记录！");
                return;
            }
            string sMXBH = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_MXBH"].ToString().Trim();
            string sJGBID = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim();
            string sTZYZ = "";
            if (!this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_TJYS"].ToString().Trim().Equals(""))
                sTZYZ = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_TJYS"].ToString().Trim().Split('|')[0];
            else
                sTZYZ = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_TJYS"].ToString().Trim();

            // Region selection is offered only for TJYS '2'.
            if (sTZYZ.Equals("2"))
            {
                TPageParams param = new TPageParams();
                param.UrlPath = "JGBML_SelXSQYInfo.aspx";
                param.AddString("JGBID", sJGBID);
                param.AddString("MXBH", sMXBH);
                OpenDialog(param);
            }
            else
            {
                this.ShowMessage("仅可以调整调价因素为2的记录！");
            }
        }

        protected void btnCLHQFD_Click(object sender, EventArgs e)
        {
            if (this.ContentGrid.SelectedIndex < 0)
            {
                this.ShowMessage("请选择处理记录！");
                return;
            }

            string sMXBH = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_MXBH"].ToString().Trim();
            string sJGBID = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim();
            // Other MXBH values return without a message.
            if (sMXBH.Equals("JGB") || sMXBH.Equals("JGC"))
            {
                TPageParams param = new TPageParams();
                param.UrlPath = "JGBML_CLHQFDList.aspx";
                param.AddString("JGBID", sJGBID);
                param.AddString("MXBH", sMXBH);
                OpenDialog(param);
            }
        }

        protected void btnXLXSJGBMX_Click(object sender, EventArgs e)
        {
            if (this.ContentGrid.SelectedIndex < 0)
            {
                this.ShowMessage("请选择处理记录！");
                return;
            }
            string sMXBH = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_MXBH"].ToString().Trim();
            string sJGBID = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim();
            // Opens the detail list through OpenFuncModuleDialog with 100860001, passing a
            // FromJGBML marker with the table keys.
            TPageParams param = new TPageParams();
            param.UrlPath = "XLJGB_JGBMXList.aspx";
            param.AddString("FromJGBML", "FromJGBML");
            param.AddString("JGBID", sJGBID);
            param.AddString("MXBH", sMXBH);
            this.OpenFuncModuleDialog(100860001, param);
        }

        protected void btnBJJGB_Click(object sender, EventArgs e)
        {
            if (this.ContentGrid.SelectedIndex < 0)
            {
                this.ShowMessage("请选择处理记录！");
                return;
            }
            string sMXBH = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_MXBH"].ToString().Trim();
            string sJGBID = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim();

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(dberp);

            tsql.Clear();
            // Reads the catalog again from the database rather than from the grid, so a row
            // removed since the last bind ends in the 'record not found' message.
            tsql.Add(" select XLXSJGB_CPMLID from XLXSJGB where XLXSJGB_JGBID = :pJGBID and XLXSJGB_MXBH= :pMXBH ");
            tsql.ParamByName("pJGBID").Value = sJGBID;
            tsql.ParamByName("pMXBH").Value = sMXBH;
            DataSet dsPZ = dberp.OpenDataSet(tsql);
            if (dsPZ.Tables[0].Rows.Count > 0)
            {
                string sCPMLID = dsPZ.Tables[0].Rows[0]["XLXSJGB_CPMLID"].ToString().Trim();
                if (sCPMLID.Equals(""))
                {
                    this.ShowMessage("请先维护产品目录！");
                    return;
                }

                //当前产品目录拥有的组合产品目录
                tsql.Clear();
                // Finds catalogs whose CPMLIDS list contains this catalog (comma-wrapped LIKE),
                // optionally limited by BJU016 and sorted by id; their ids are joined as 'A,B' for
                // multiCPMLIDS.
                tsql.Add("select XLXSCPML_CPMLID from XLXSCPML where ','||rtrim(isnull(XLXSCPML_CPMLIDS,' '))||',' like :pCPMLID ");

                //此处加入选项
                if (!GetOption("BJU016").Equals(""))
                {
                    tsql.Add(" and " +
                         CMISproDataBase.GetWhereEqual("XLXSCPML_CPMLID", GetOption("BJU016")));
                }
                tsql.Add(" order by XLXSCPML_CPMLID");

                // The parameter is set after all the text is added, including the optional BJU016
                // clause.
                tsql.ParamByName("pCPMLID").Value = "%," + sCPMLID + ",%";
                DataSet dsCPMLID = dberp.OpenDataSet(tsql);
                string sCPMLIDs = "";
                for (int i = 0; i < dsCPMLID.Tables[0].Rows.Count; i++)
                {
                    sCPMLIDs += dsCPMLID.Tables[0].Rows[i]["XLXSCPML_CPMLID"].ToString().Trim() + ",";
                }
                sCPMLIDs = sCPMLIDs.TrimEnd(',');
                if (!sCPMLIDs.Equals(""))
                {
                    TPageParams param = new TPageParams();
                    param.UrlPath = "JGBML_BJJGBList.aspx";
                    param.AddString("JGBID", sJGBID);
                    param.AddString("MXBH", sMXBH);
                    param.AddString("singleCPMLID", sCPMLID);
                    param.AddString("multiCPMLIDS", sCPMLIDs);
                    OpenDialog(param);
                }
                else
                {
                    this.ShowMessage("未找到包含当前产品目录的组合产品目录！");
                }
            }
            else
            {
                this.ShowMessage("当前记录不存在，请刷新后重试！");
            }
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Refresh reuses the paging handler, which rebuilds criteria and SQL and clears the
            // selection.
            this.moduleGV_PageIndexChanging(null, null); 
       
        }
        protected void btnTB_Click(object sender, EventArgs e)
        {
            // Raised after the factor dialog; it returns without recalculating when the factor
            // list equals the one btnTJYZ_Click saved, when the table has no detail rows, when its
            // TJZT is 'W' or 'J', or when BJLY is 'D'.
            string sMXBH = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_MXBH"].ToString().Trim();
            string sJGBID = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim();
            //价格基价来源
            string sJJLY = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_BJLY"].ToString().Trim();

            /// 比对列表
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(dberp);
            tSQL.Clear();
            tSQL.Add(" select XLXSJGBYZ_YZID from XLXSJGBYZ where XLXSJGBYZ_JGBID = :pJGBID order by XLXSJGBYZ_YZID");
            tSQL.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = dberp.OpenDataSet(tSQL);
            string sYZIDs = "";
            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (!sYZIDs.Equals("")) sYZIDs += ",";
                    sYZIDs += dr["XLXSJGBYZ_YZID"].ToString().Trim();
                }
            }
            // Convert.ToString turns a missing ViewState entry into an empty string, so a table
            // with no factors before and after compares equal.
            if (sYZIDs.Equals(Convert.ToString(ViewState["TZYZList"])))
                return;

            if (!ExistsRecordByParam("select 1 from XLXSJGBMX where XLXSJGBMX_JGBID = :p0 ", sJGBID))
            {
                return;
            }

            if (ExistsRecordByParam("select 1 from XLXSJGB where XLXSJGB_JGBID = :p0 and XLXSJGB_MXBH =:p1 and (isnull(XLXSJGB_TJZT,' ') = 'W' or isnull(XLXSJGB_TJZT,' ') = 'J') ", sJGBID, sMXBH))
            {
                return;
            }

            if (sJJLY.Equals("D"))
            {
                return;
            }

            // Decimal places come from option BJU002, default to 5 when it is unset, and are
            // clamped to 0..8; for example '10' becomes 8 and '-1' becomes 0.
            int iXSWS = string.IsNullOrEmpty(GetOption(100860001, "BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption(100860001, "BJU002"));
            if (iXSWS < 0) iXSWS = 0;
            else if (iXSWS > 8) iXSWS = 8;
            tSQL = new SqlBuilder(dberp);
            tSQL.Clear();
            // TJYS, JGBIDS, JSBLFS and JJLY are read again from XLXSJGB; the early 'D' check used
            // the grid's BJLY key, while the branches below use the JJLY read here.
            tSQL.Add("select XLXSJGB_TJYS,XLXSJGB_JGBIDS,XLXSJGB_JSBLFS as JSBLFS,XLXSJGB_JJLY,XLXSJGB_JGCIDS from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID ");
            tSQL.ParamByName("pMXBH").Value = sMXBH;
            tSQL.ParamByName("pJGBID").Value = sJGBID;
            DataSet dsJGB = dberp.OpenDataSet(tSQL);

            if (dsJGB.Tables[0].Rows.Count > 0)
            {
                string sJGCIDS = dsJGB.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                string sJJLY2 = dsJGB.Tables[0].Rows[0]["XLXSJGB_JJLY"].ToString().Trim();
                string sJGBIDS = dsJGB.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();

                // TJYS 0 or 1 goes to TBCLCB_1, 2 to TBCLCB_2 and 3 to TBCLCB_3; other values do
                // nothing. After each one, a JJLY of 'D' with exactly one source table (non-empty
                // JGBIDS without a comma) also copies price components from that table.
                if (dsJGB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("0") ||
                    dsJGB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("1"))
                {
                    TBCLCB_1(sMXBH, sJGBID, iXSWS, dsJGB.Tables[0].Rows[0]["JSBLFS"].ToString().Trim(), sJJLY2, sJGBIDS);
                    
                    //原材料材料单1模式
                    if(sJJLY2.Equals("D") && !sJGBIDS.Equals("") && !sJGBIDS.Contains(","))
                    {
                        PriceDetailList.CopyPriceComponents(dberp, sJGBID, sJGBIDS);
                    }
                }
                else if (dsJGB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("2"))
                {

                    TBCLCB_2(dberp, sMXBH, sJGBID, sJGBIDS, iXSWS, dsJGB.Tables[0].Rows[0]["JSBLFS"].ToString().Trim());
                    //原材料材料单1模式
                    if (sJJLY2.Equals("D") && !sJGBIDS.Equals("") && !sJGBIDS.Contains(","))
                    {
                        PriceDetailList.CopyPriceComponents(dberp, sJGBID, sJGBIDS);
                    }
                }
                else if (dsJGB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("3"))
                {

                    TBCLCB_3(dberp, sMXBH, sJGBID, sJGBIDS, iXSWS, dsJGB.Tables[0].Rows[0]["JSBLFS"].ToString().Trim());
                    //原材料材料单1模式
                    if (sJJLY2.Equals("D") && !sJGBIDS.Equals("") && !sJGBIDS.Contains(","))
                    {
                        PriceDetailList.CopyPriceComponents(dberp, sJGBID, sJGBIDS);
                    }
                }
            }
        }

        protected void btnFBZWX_DropDown(object sender, EventArgs e)
        {
            if (this.ContentGrid.SelectedIndex < 0)
            {
                this.ShowMessage("请选择处理记录！");
                return;
            }
            string sJGBID = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim();
            BidFormConfig pzxx = XLBJDUtils.GetQuotationConfig(102373000);

            // Rebuilds the menu on every drop-down: for each configured id, the selected table
            // gets the ticked caption with the clearing value (N or J) if it is already the
            // configured one, otherwise the setting value (Y or H).
            btnFBZWX.Nodes.Clear();

            if (string.IsNullOrEmpty(pzxx.PriceTableId) || !pzxx.PriceTableId.Equals(sJGBID))
            {
                btnFBZWX.Nodes.Add(new gtTreeNode("Y", "游客价"));
            }
            else
            {
                btnFBZWX.Nodes.Add(new gtTreeNode("N", "游客价√"));
            }

            if (string.IsNullOrEmpty(pzxx.WxCompanyPriceTableId) || !pzxx.WxCompanyPriceTableId.Equals(sJGBID))
            {
                btnFBZWX.Nodes.Add(new gtTreeNode("H", "会员价"));
            }
            else
            {
                btnFBZWX.Nodes.Add(new gtTreeNode("J", "会员价√"));
            }
            MenuAreaUpdate();
        }

        protected void btnFBZWX_MenuItemClick(object sender, string value)
        {
            if (this.ContentGrid.SelectedIndex < 0)
            {
                this.ShowMessage("请选择处理记录！");
                return;
            }
            string sJGBID = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim();
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(dberp);

            // Y and H write the selected JGBID into XLXSBJPZ_JGBID or XLXSBJPZ_WXHYJGBID for the
            // fixed MDID, and N and J set them to an empty string; the values match the nodes
            // built in btnFBZWX_DropDown.
            if (value.Equals("Y"))
            {
                tSQL.Clear();
                tSQL.Add("update XLXSBJPZ set XLXSBJPZ_JGBID=:pJGBID  where  XLXSBJPZ_MDID=102373000  ");
                tSQL.ParamByName("pJGBID").Value = sJGBID;
                dberp.ExecSQL(tSQL);
            }

            if (value.Equals("N"))
            {
                tSQL.Clear();
                tSQL.Add("update XLXSBJPZ set XLXSBJPZ_JGBID=''  where  XLXSBJPZ_MDID=102373000  ");
                dberp.ExecSQL(tSQL);
            }

            if (value.Equals("H"))
            {
                tSQL.Clear();
                tSQL.Add("update XLXSBJPZ set XLXSBJPZ_WXHYJGBID=:pJGBID  where  XLXSBJPZ_MDID=102373000  ");
                tSQL.ParamByName("pJGBID").Value = sJGBID;
                dberp.ExecSQL(tSQL);
            }

            if (value.Equals("J"))
            {
                tSQL.Clear();
                tSQL.Add("update XLXSBJPZ set XLXSBJPZ_WXHYJGBID='' where  XLXSBJPZ_MDID=102373000  ");
                dberp.ExecSQL(tSQL);
            }

            // Whatever the value, XLXSBJPZ listeners are notified and the grid is refreshed, whose
            // WXYKJ and WXHYJ columns are computed from that configuration.
            CacheNotify.TableIsUpdated("DBERP", "XLXSBJPZ");
            this.ShowMessage("设置成功！");
            this.btnRefresh_Click(null, null);

        }

        protected void btnTBZXSJGB_Click(object sender, EventArgs e)
        {
            if (this.ContentGrid.SelectedIndex < 0)
            {
                this.ShowMessage("请选择处理记录！");
                return;
            }

            string sMXBH = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_MXBH"].ToString().Trim();
            string sJGBID = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_JGBID"].ToString().Trim();
            // Name and validity bounds are passed as strings straight from the data keys, in
            // whatever text form ToString gives their values.
            string sJGBMC = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_JGBMC"].ToString().Trim();
            string sYXQS = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_YXQS"].ToString().Trim();
            string sYXQZ = this.ContentGrid.DataKeys[this.ContentGrid.SelectedIndex]["XLXSJGB_YXQZ"].ToString().Trim();


            TPageParams param = new TPageParams();
            param.UrlPath = "JGBML_TBZXSJGBInfo.aspx";
            param.AddString("JGBID", sJGBID);
            param.AddString("JGBMC", sJGBMC);
            param.AddString("MXBH", sMXBH);
            param.AddString("YXQS", sYXQS);
            param.AddString("YXQZ", sYXQZ);
            this.OpenDialog(param);
        }

    }
}
