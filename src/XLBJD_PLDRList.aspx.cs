/*
 * Shows XLXSCLQD rows, filtered by the query entity's conditions, in a checkbox grid. It copies
 * the checked rows into XLXSBJDMX under the BJDID passed in the page parameters. Standard queries
 * and page changes both rebuild the SQL through GetQuerySql and then let the base class run it.
 * GetQuerySql appends a condition and a parameter to the entity for each non-empty field. The
 * import button reads four data keys per checked row and inserts one line each with zeroed
 * amounts, all inside a single transaction. It then calls the XLBJDUtils refresh routines and
 * XLBJDCalcUtils before committing; any exception rolls back the whole import.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW;
using BraraRia.N_CONTROL;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_PLDRList : SingleGridBase
    {
        /// <summary>
        /// Mapped to XLXSCLQD; its QuerySelSql and Param collection are filled by GetQuerySql
        /// before each query or page change.
        /// </summary>
        private MaterialListManager entity = new MaterialListManager();
        /// <summary>
        /// Supplies the condition values that GetQuerySql reads through FieldByName.
        /// </summary>
        private StructureWeightQuery queryEntity = new StructureWeightQuery();

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Same value as the Umid on MaterialListManager's TableMap.
            this.UMID = 100860000;
            this.UMName = "按材料清单导入";

            this.CurMaster = this.Master;
            this.ModuleGV = this.ContentGrid;
            this.CurEntity = entity;
            this.CurQueryEntity = queryEntity;

            sQueryURLTarget = "XLJGB_PLDRQuery.aspx";

            this.PageHeight = 400;
            this.PageWidth = 500;

            // Names must match columns selected in GetQuerySql; btnQR_Click reads the first four
            // of them by name from DataKeys.
            this.DataKeyNames = new string[] { "XLXSCLQD_XLXHID", "XLXSCLQD_XLGGID", "XLXSCLQD_XLBZID", "XLXSCLQD_DYDJID", "XLXSCLQD_CLZL" };

            // The page offers no create, copy, edit, delete, view or print; rows are picked by
            // checkbox and imported with btnQR.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableViewBtn = false;
            Master.EnablePrintBtn = false;

            // Runs after the grid, entities and button flags above are assigned; moving it earlier
            // would initialise the page before they are set.
            this.InitPage();

            // Double-clicking a row returns false on the client and so triggers nothing, matching
            // the disabled view and edit buttons.
            this.ModuleGV.OnClientDblClick = "return false;";

            if (!this.IsPostBack)
            {
             
            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The SQL is rebuilt from the current conditions before the base query runs, and the
            // grid is then bound using the session.
            this.InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySql();
            base.Master_OnStandardQuery(sender, e);

            entity.GridDataBind(ContentGrid, tSession);
        }

        /// <summary>
        /// 明细记录集绑定数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

            }

            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// GridView 换页事件
        /// 注意：如果不是用GridView自带换页功能这个可以不用去实现
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The SQL and its parameters are rebuilt on every page change, the same way as for a
            // standard query.
            this.InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySql();
            // Clears the selection so a selected index from one page does not carry over to the
            // same position on the next.
            ContentGrid.SelectedIndex = -1;

            base.moduleGV_PageIndexChanging(sender, e);
        }

        #region ====加载按钮====

        protected void btnQR_Click(object sender, EventArgs e)
        {

            // CheckedRowIndexs is a comma-separated list of grid row indexes; nothing checked
            // means nothing to import.
            if (string.IsNullOrEmpty(ContentGrid.CheckedRowIndexs))
            {
                this.ShowMessage("请勾选需要导入的记录！");
                return;
            }

            //initbjphtype 初始报价排还类型， 0 种类、规格、材料  1：仅种类、材料 2：仅种类、规格 3：仅种类 4：仅规格 5：无排还 6：仅材料 7：规格 拆分 材料 8：规格 材料 拆分
            int iInitBJPHtype = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            // Clamps the option to 0 through 8, the range listed above; e.g. 12 becomes 8 and -2
            // becomes 0, while an empty option gives 5.
            if (iInitBJPHtype < 0)
            {
                iInitBJPHtype = 0;
            }
            else if (iInitBJPHtype > 8)
            {
                iInitBJPHtype = 8;
            }

            // Set to the first new XH inside the loop; the later calls receive this value or one
            // less.
            int iMinXH = 0;                                                                  //预置最小序号

            string sBJJDLBJFS = GetOption("BJU003");                //预置报价基点类要件方式
            string jldw = PageParam.GetRTrimString("JLDW");          //计量单位
            string bjly = PageParam.GetRTrimString("BJLY");              //报价来源
            string bjflid = PageParam.GetRTrimString("BJFLID");     //报价分类
            string sBJDHQLY = PageParam.GetRTrimString("BJDHQLY");    //报价单获取来源
            string sBJRQ = PageParam.GetRTrimString("BJRQ");           //报价日期
            string sCPBJMRXSWS = PageParam.GetRTrimString("CPBJMRXSWS");  //单位成品报价默认显示位数

            //执行过的规格替换
            string sXLGGHTLX = GetOption(102579000, "XLJGU007");

            // Set after each insert and gates the calculation step.
            bool hasupdate = false;

            string selids = this.ContentGrid.CheckedRowIndexs;
            string[] sIds = selids.Split(',');

            // Without a BJDID page parameter the click does nothing and shows no message.
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("BJDID")))
            {

                // Every insert, refresh and calculation below runs on this one db inside one
                // transaction, so a failure anywhere undoes the whole import.
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sqlMain = new SqlBuilder(db);
                try
                {
                    db.BeginTrans();

                    string sMaster = PageParam.GetRTrimString("BJDID");
                    // The BJDID has its single quotes doubled because it is concatenated into the
                    // where clause. Example: with an existing max XH of 7 and three checked rows,
                    // the new XHs are 8, 9 and 10, iMinXH is 8, and the refresh calls receive 7.
                    int iMinSJXH = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XH", "XLXSBJDMX_BJDID='" + PageParam.GetRTrimString("BJDID").Replace("'", "''") + "'");       //取最大的实际序号，新增的序号从此序号往后累加
                    // XSSX is numbered from its own maximum, independently of XH, so the two can
                    // differ on a new line.
                    int iMinXSSX = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XSSX", "XLXSBJDMX_BJDID = '" + PageParam.GetRTrimString("BJDID").Replace("'", "''") + "'");

                    string xlxhid = "";
                    string sDetail = "";
                    string xlbzid = "";
                    string dydjid = "";
                    string errinfo = "";

                    for (int i = 0; i < sIds.Length; i++)
                    {
                        // The same builder is reused for every row and afterwards passed to the
                        // utility calls, so its text is cleared first.
                        sqlMain.Clear();
                        sqlMain.Add(" insert into XLXSBJDMX( ");
                        sqlMain.Add("    XLXSBJDMX_BJDID, XLXSBJDMX_XH,XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSBJDMX_WGCPBZ,XLXSBJDMX_XDXLXHID,XLXSBJDMX_XDXLBZID,  ");
                        sqlMain.Add("    XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJDMX_XLYSID,XLXSBJDMX_BJCP,XLXSBJDMX_JLDW,XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ, ");
                        sqlMain.Add("    XLXSBJDMX_JGBJJ,XLXSBJDMX_CLCB, XLXSBJDMX_JGBBJ,XLXSBJDMX_DZSC,XLXSBJDMX_WHR,XLXSBJDMX_WHRID,XLXSBJDMX_WHSJ,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_CLZL,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJLJJCL) ");
                        sqlMain.Add(" values(");
                        sqlMain.Add("    :XLXSBJDMX_BJDID, :XLXSBJDMX_XH, :XLXSBJDMX_XSSX, :XLXSBJDMX_XLXHID, :XLXSBJDMX_XLGGID,:XLXSBJDMX_WGCPBZ,:XLXSBJDMX_XDXLXHID,:XLXSBJDMX_XDXLBZID,  ");
                        // A null DYDJID is stored as one space by the database, just as the code
                        // below does for an empty one.
                        sqlMain.Add("    :XLXSBJDMX_XLBZID, isnull(:XLXSBJDMX_DYDJID,' '), :XLXSBJDMX_XLYSID, :XLXSBJDMX_BJCP, ");
                        sqlMain.Add("    :XLXSBJDMX_JLDW, :XLXSBJDMX_TZQCPBJ,:XLXSBJDMX_TZCPBJ,:XLXSBJDMX_CPBJ, :XLXSBJDMX_JGBJJ, :XLXSBJDMX_CLCB, :XLXSBJDMX_JGBBJ, ");
                        sqlMain.Add("    :XLXSBJDMX_DZSC, :XLXSBJDMX_WHR, :XLXSBJDMX_WHRID, :XLXSBJDMX_WHSJ,:XLXSBJDMX_JGBBJJCL,:XLXSBJDMX_CLZL,:XLXSBJDMX_BJDHQCLCB,:XLXSBJDMX_CLCBJCL,:XLXSBJDMX_JGBBJLJJCL)");

                        // Incremented before use, so the first inserted line gets max plus one.
                        iMinSJXH = iMinSJXH + 1;
                        iMinXSSX = iMinXSSX + 1;
                        if (i == 0)
                        {
                            iMinXH = iMinSJXH;      //预置最小序号
                        }

                        // Each index is parsed and used against DataKeys of the rows currently
                        // bound in the grid; a non-numeric entry throws and rolls everything back.
                        xlxhid = ContentGrid.DataKeys[int.Parse(sIds[i])]["XLXSCLQD_XLXHID"].ToString().Trim();
                        sDetail = ContentGrid.DataKeys[int.Parse(sIds[i])]["XLXSCLQD_XLGGID"].ToString().Trim();
                        //将选中记录中的规格替换
                        if (sXLGGHTLX.Equals("A"))
                        {
                            // The replacements run in sequence, so x, X and * all end as ×; e.g.
                            // 3x2.5*1X4 becomes 3×2.5×1×4. Any option value other than A or B
                            // leaves the spec unchanged.
                            sDetail = sDetail.Replace("x", "X").Replace("X", "*").Replace("*", "×");
                        }
                        else if (sXLGGHTLX.Equals("B"))
                        {
                            // Here x, X and × all end as *; e.g. 3×2.5x1 becomes 3*2.5*1.
                            sDetail = sDetail.Replace("x", "X").Replace("X", "*").Replace("×", "*");
                        }
                        xlbzid = ContentGrid.DataKeys[int.Parse(sIds[i])]["XLXSCLQD_XLBZID"].ToString().Trim();
                        dydjid = ContentGrid.DataKeys[int.Parse(sIds[i])]["XLXSCLQD_DYDJID"].ToString().Trim();

                        //单位由界面上传来
                        sqlMain.ParamByName("XLXSBJDMX_JLDW").Value = jldw;

                        // Built before DYDJID is blanked to a space below. With XLXHID ABC, DYDJID
                        // 1 and spec 3×2.5 it reads 'ABC-1 3×2.5', and with no DYDJID it reads
                        // 'ABC 3×2.5'. Swapping the order would add a dash and an extra space.
                        string xlxhxlgg = "";
                        if (string.IsNullOrEmpty(dydjid))
                            xlxhxlgg = xlxhid + " " + sDetail;        //系列型号规格
                        else
                            xlxhxlgg = xlxhid + "-" + dydjid + " " + sDetail;  //系列型号规格

                        dydjid = dydjid.Equals("") ? " " : dydjid;  //主表子表关联字段没值

                        sqlMain.ParamByName("XLXSBJDMX_BJDID").Value = sMaster;
                        sqlMain.ParamByName("XLXSBJDMX_XH").Value = iMinSJXH; //实际序号
                        sqlMain.ParamByName("XLXSBJDMX_XSSX").Value = iMinXSSX;                //序时顺序
                        sqlMain.ParamByName("XLXSBJDMX_XLXHID").Value = xlxhid;
                        sqlMain.ParamByName("XLXSBJDMX_XLGGID").Value = sDetail;
                        sqlMain.ParamByName("XLXSBJDMX_XLBZID").Value = xlbzid;
                        sqlMain.ParamByName("XLXSBJDMX_DYDJID").Value = dydjid;
                        // These columns start equal to the line's own XLXHID and XLBZID;
                        // UpdateXDXLBZID runs over the document after the loop.
                        sqlMain.ParamByName("XLXSBJDMX_XDXLXHID").Value = xlxhid;
                        sqlMain.ParamByName("XLXSBJDMX_XDXLBZID").Value = xlbzid;
                        // Uses the spec after the replacement above, so the option affects this
                        // lookup too.
                        sqlMain.ParamByName("XLXSBJDMX_XLYSID").Value = XLBJDInfo.GetDefaultYSID(xlxhid, sDetail);
                        sqlMain.ParamByName("XLXSBJDMX_BJCP").Value = xlxhxlgg;        //品名
                        // All amount, weight and cost columns start at zero;
                        // XLBJDCalcUtils.CalcBJDMXAfterIns runs after the loop.
                        sqlMain.ParamByName("XLXSBJDMX_JGBBJ").Value = 0.0;  //价格本报价
                        sqlMain.ParamByName("XLXSBJDMX_TZQCPBJ").Value = 0.0;        //简易框报价
                        sqlMain.ParamByName("XLXSBJDMX_TZCPBJ").Value = 0;  //调整后成品报价
                        sqlMain.ParamByName("XLXSBJDMX_CPBJ").Value = 0.0;    //成品报价
                        sqlMain.ParamByName("XLXSBJDMX_JGBJJ").Value = 0.0;  //加工本报价
                        sqlMain.ParamByName("XLXSBJDMX_CLCB").Value = 0.0; //材料成本
                        sqlMain.ParamByName("XLXSBJDMX_BJDHQCLCB").Value = 0.0; //报价单获取材料成本

                        sqlMain.ParamByName("XLXSBJDMX_CLZL").Value = 0.0;       //重量
                        sqlMain.ParamByName("XLXSBJDMX_JGBBJJCL").Value = 0.0;
                        sqlMain.ParamByName("XLXSBJDMX_CLCBJCL").Value = 0.0;
                        sqlMain.ParamByName("XLXSBJDMX_JGBBJLJJCL").Value = 0.0;

                        sqlMain.ParamByName("XLXSBJDMX_WGCPBZ").Value = "N";

                        // DZSC is 'Y' only when XLBJDUtils.IsAutoDiscounted returns true for the
                        // line's XLBZID.
                        if (XLBJDUtils.IsAutoDiscounted(xlbzid))
                            sqlMain.ParamByName("XLXSBJDMX_DZSC").Value = "Y";   //带组件打折
                        else
                            sqlMain.ParamByName("XLXSBJDMX_DZSC").Value = "N";
                        sqlMain.ParamByName("XLXSBJDMX_WHR").Value = tSession.UserName;
                        sqlMain.ParamByName("XLXSBJDMX_WHRID").Value = tSession.UserId;
                        // Each line takes its own timestamp, so lines from one import can differ
                        // slightly in WHSJ.
                        sqlMain.ParamByName("XLXSBJDMX_WHSJ").Value = DateTime.Now;
                        db.ExecSQL(sqlMain);

                        hasupdate = true;
                    }

                    //刷新报价单的下层组件拓扑编号  刷新报价单 spt
                    XLBJDUtils.UpdateXDXLBZID(db, sqlMain, sMaster, "", iMinXH - 1, ref errinfo);

                    //刷新盒子关联表
                    XLBJDUtils.SyncXLXSBJXLGGTHB_ByXLXSBJDMX_Batch(db, this.tSession, sMaster, "", iMinXH - 1);

                    // The two utility calls above receive iMinXH - 1, while this one receives
                    // iMinXH, the first new XH; errinfo is passed by reference to this call and to
                    // UpdateXDXLBZID.
                    if (hasupdate)
                    {
                        XLBJDCalcUtils.CalcBJDMXAfterIns(db, sqlMain, sMaster, iMinXH, GetOption("BJU002"),
                            sBJJDLBJFS, GetOption("BJU018"), tSession.UserId, tSession.UserName, ref errinfo);
                    }


                    this.ShowMessage("导入完成！");
                    // Commit is the last step in the try, so an exception from it is also caught,
                    // rolled back and reported.
                    db.CommitTrans();
                }
                catch (Exception ex)
                {
                    // Any exception from parsing, inserting, refreshing or calculating lands here;
                    // all lines of this click are rolled back and the exception text is shown.
                    db.RollbackTrans();
                    this.ShowMessage(ex.Message);
                    return;
                }
            }
        }

        #endregion

        /// <summary>
        /// 设置查询SQL
        /// </summary>
        private string GetQuerySql()
        {
            // A list row repeats once per XLXSBJXLGGTHB row sharing its XLGGID, since that table
            // is left-joined and its XLGGIDCH column is used in the spec conditions.
            StringBuilder sqlmain = new StringBuilder();
            sqlmain.AppendLine("select XLXSCLQD_XLXHID, XLXSCLQD_XLGGID, XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_CLZL, ");
            // XLBZ is shown as the trimmed XLBZID, a bar, and XLBZ_XLBZLXMC from the left join.
            sqlmain.AppendLine("RTRIM(XLXSCLQD_XLBZID)||'|'||XLBZ_XLBZLXMC as XLBZ  ");
            sqlmain.AppendLine("from XLXSCLQD left join XLBZ on XLBZ_XLBZID=XLXSCLQD_XLBZID ");
            sqlmain.AppendLine("left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID ");
            // Fixed filter on XLXSCLQD_WPID; 'where 1=1' lets each optional condition start with
            // 'and'.
            sqlmain.AppendLine(" where 1=1 and XLXSCLQD_WPID ='ZZZZ' ");

            #region //条件

            // Only the text before the first bar is bound; e.g. 'A01|name' binds 'A01'.
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("JGCZBID").Value.Trim()))
            {
                sqlmain.AppendLine("\r\n and XLXSCLQD_JGCZBID = :pJGCZBID ");
                entity.Param.Add("pJGCZBID", this.CurQueryEntity.FieldByName("JGCZBID").Value.Trim().Split('|')[0]);
            }

            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim()))
            {
                sqlmain.AppendLine("\r\n and XLXSCLQD_JGCZBBBID = :pJGCZBBBID ");
                entity.Param.Add("pJGCZBBBID", this.CurQueryEntity.FieldByName("JGCZBBBID").Value.Trim());
            }

            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("CPMLID").Value.Trim()))
            {
                sqlmain.AppendLine("\r\n and XLXSCLQD_CPMLID = :pCPMLID ");
                entity.Param.Add("pCPMLID", this.CurQueryEntity.FieldByName("CPMLID").Value.Trim());
            }


            // Exact matching applies only when the flag's trimmed value equals 'TRUE' in any case;
            // an empty flag or anything else gives a contains match with % on both sides.
            if (!this.CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    sqlmain.AppendLine("\r\n and XLXSCLQD_XLXHID like :pXLXHID ");
                    entity.Param.Add("pXLXHID", "%" + this.CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%");
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    sqlmain.AppendLine(" and XLXSCLQD_XLXHID = :pXLXHID ");
                    entity.Param.Add("pXLXHID", this.CurQueryEntity.FieldByName("XLXHID").Value.Trim());
                }
            }


            // The spec is compared against XLGGIDCH of the joined table, with every * turned into
            // × first; e.g. 3*2.5 is searched as %3×2.5%.
            if (!this.CurQueryEntity.FieldByName("XLGGIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
                {
                    sqlmain.AppendLine("  and XLXSBJXLGGTHB_XLGGIDCH like :pXLGGID ");
                    entity.Param.Add("pXLGGID", "%" + this.CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×") + "%");
                }
            }
            else
            {
                string strHead = this.CurQueryEntity.FieldByName("XLGGID").Value.Trim();
                if (!string.IsNullOrEmpty(strHead))
                {
                    // Two or more non-empty comma-separated parts build the condition through
                    // CMISproDataBase.GetWhereEqual from the whole value instead of a bound
                    // parameter; a single part uses plain equality.
                    string[] strx = strHead.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (strx.Length >= 2)
                        sqlmain.AppendLine("  and " + CMISproDataBase.GetWhereEqual(" XLXSBJXLGGTHB_XLGGIDCH ", strHead.Replace('*', '×')));
                    else
                    {
                        sqlmain.AppendLine("  and XLXSBJXLGGTHB_XLGGIDCH = :pXLGGID ");
                        entity.Param.Add("pXLGGID", this.CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×"));
                    }

                }

            }


            // ST filters XLXSCLQD_XLBZID by equality, while BZMC below does a contains match on
            // the joined XLBZ name.
            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("ST").Value.Trim()))
            {
                sqlmain.AppendLine(" and XLXSCLQD_XLBZID = :pST ");
                entity.Param.Add("pST", this.CurQueryEntity.FieldByName("ST").Value.Trim());
            }

            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("BZMC").Value.Trim()))
            {
                sqlmain.AppendLine(" and XLBZ_XLBZLXMC like :pBZMC ");
                entity.Param.Add("pBZMC", "%" + this.CurQueryEntity.FieldByName("BZMC").Value.Trim() + "%");
            }

            if (!string.IsNullOrEmpty(this.CurQueryEntity.FieldByName("DYDJ").Value.Trim()))
            {
                sqlmain.AppendLine(" and XLXSCLQD_DYDJID = :pDYDJ ");
                entity.Param.Add("pDYDJ", this.CurQueryEntity.FieldByName("DYDJ").Value.Trim());
            }


            #endregion

            sqlmain.AppendLine("  order by XLXSCLQD_XLXHID, XLXSCLQD_XH ");

            return sqlmain.ToString();
        }
    }
}
