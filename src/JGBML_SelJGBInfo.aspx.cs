/*
 * Lists price table rows from XLXSJGB in a dialog and saves the chosen one as the link of the
 * current table, which the JGBID and MXBH page parameters identify. On first load InitControl
 * fills the list and preselects the stored link; with LX=JGCIDS the list is read-only and the
 * buttons are hidden. btnQR_Click branches on the TJYS parameter: 3 may copy market rows via
 * UpdateXLXSCLHQ_Copy and then stores the link; 2 stores the link and, when details exist,
 * rebuilds them. An unanswered confirm question is asked and the handler returns, so the answer
 * arrives on a later run.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Caching;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;
using System.Data;

namespace BraraRia.CableSalesQuote
{
    public class JGBML_SelJGBInfo : BraraRia.N_MODEL.Page.SingleCardBase
    {
        protected System.Web.UI.WebControls.Table LayoutTable;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtLabel BasePriceLabel;
        protected gtCheckedDropDownList BasePriceList;
        protected System.Web.UI.WebControls.HiddenField MaterialNameField;

        /// <summary>
        /// Handed to the base page as CurEntity on every load.
        /// </summary>
        private PriceTableSelectEntity entity = new PriceTableSelectEntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860018;
            this.UMName = "线缆销售报价价格目录";
            this.CurMaster = this.Master;
            this.CurEntity = this.entity;
            this.PageHeight = 180;
            this.PageWidth = 420;
            // The dialog works only through its own confirm and cancel buttons, so each standard
            // card toolbar action is turned off.
            this.Master.EnableAttachBtn = false;
            this.Master.EnableCancelBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableInsertBtn = false;
            this.Master.EnablePrintBtn = false;
            this.Master.EnableRefreshBtn = false;
            this.Master.EnableSaveBtn = false;

            this.InitPage();
            // LX=JGCIDS opens the dialog as a view of the JGC link: the list cannot be changed and
            // both buttons are hidden, so no save is offered.
            if (PageParam.GetRTrimString("LX").Equals("JGCIDS"))
            {
                this.BasePriceList.Enabled = false;
                this.BasePriceLabel.Text = "基价：";
                this.ConfirmButton.Visible = false;
                this.CancelButton.Visible = false;
            }
            if (!IsPostBack)
            {
                // Fits the list beside its label: with PageWidth 420 the width is 420 - 85 - 15 =
                // 320 pixels.
                this.BasePriceList.Width = Unit.Pixel(PageWidth - 85 - 15);
            }
            if (!IsPostBack)
            {
                // The list is filled only on first load, because refilling on a postback would
                // replace the user's pick with the stored link before btnQR_Click reads
                // SelectedValue.
                InitControl();
            }
        }

        /// <summary>
        /// Builds the list in two queries: first the candidate tables, then the link already stored
        /// on the current table, which becomes the selection.
        /// </summary>
        private void InitControl()
        {
            TDatabase oBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(oBase);
            sql.Clear();
            if (PageParam.GetRTrimString("LX").Equals("JGCIDS"))
            {
                // JGCIDS mode lists every table of kind JGC, ordered by id, without excluding the
                // current one.
                sql.Add("select XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC,XLXSJGB_JGBIDS from XLXSJGB where XLXSJGB_MXBH='JGC' ");
                // When option BJU016 is set, tables with a blank catalog id stay visible alongside
                // those whose catalog matches the option.
                if(!this.GetOption("BJU016").Equals(""))
                {
                    sql.Add(" and (isnull(XLXSJGB_CPMLID,' ')=' ' or " + CMISproDataBase.GetWhereEqual("XLXSJGB_CPMLID", this.GetOption("BJU016")) + ") ");
                }
                sql.Add("order by XLXSJGB_JGBID");
            }
            else
            {
                // Normal mode offers only JGB tables with TJYS 1 whose own JGBIDS link is blank,
                // and leaves out the current table, so the list never offers the table itself or
                // one that already follows another.
                sql.Add("select XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC,XLXSJGB_JGBIDS from XLXSJGB where XLXSJGB_MXBH='JGB'  and  isnull(XLXSJGB_JGBIDS,' ') = ' ' and XLXSJGB_TJYS='1' and XLXSJGB_JGBID<> :pJGBID ");
                if (!this.GetOption("BJU016").Equals(""))
                {
                    sql.Add(" and (isnull(XLXSJGB_CPMLID,' ')=' ' or " + CMISproDataBase.GetWhereEqual("XLXSJGB_CPMLID", this.GetOption("BJU016")) + ") ");
                }
                sql.Add("order by XLXSJGB_YXQS desc,XLXSJGB_JGBID ");
                sql.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");
            }
            DataSet ds = oBase.OpenDataSet(sql);

            this.BasePriceList.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string s_JGBID = ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string s_YXQS = ds.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string s_YXQZ = ds.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string s_JGBMC = ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // Blank validity dates show as --; for id A1 with no dates and no name, the item
                // text is A1|--至-- and its value is A1.
                if (s_YXQS.Equals(""))
                    s_YXQS = "--";
                else
                    s_YXQS = CMISproConvert.ConvertDate(s_YXQS);
                if (s_YXQZ.Equals(""))
                    s_YXQZ = "--";
                else
                    s_YXQZ = CMISproConvert.ConvertDate(s_YXQZ);
                // The name is appended as a third |-separated part only when it is non-empty; the
                // value is always the bare id.
                if (s_JGBMC.Equals(""))
                    this.BasePriceList.Items.Add(new ListItem(s_JGBID + "|" + s_YXQS + "至" + s_YXQZ, s_JGBID));
                else
                    this.BasePriceList.Items.Add(new ListItem(s_JGBID + "|" + s_YXQS + "至" + s_YXQZ+"|"+s_JGBMC,s_JGBID));
            }
            sql.Clear();
            ds.Clear();
            if (PageParam.GetRTrimString("LX").Equals("JGCIDS"))
            {
                // In JGCIDS mode the stored link comes from the JGCIDS column, otherwise from
                // JGBIDS, and both are aliased to IDS.
                sql.Add("select XLXSJGB_JGCIDS as IDS from XLXSJGB where XLXSJGB_JGBID= :pJGBID  and XLXSJGB_MXBH= :pMXBH");
            }
            else
            {
                sql.Add("select XLXSJGB_JGBIDS as IDS from XLXSJGB where XLXSJGB_JGBID= :pJGBID  and XLXSJGB_MXBH= :pMXBH");
            }
            sql.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");
            sql.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
            ds = oBase.OpenDataSet(sql);
            // With no matching row nothing is preselected.
            if (ds.Tables[0].Rows.Count > 0)
            {
                this.BasePriceList.SelectedValue = ds.Tables[0].Rows[0]["IDS"].ToString().Trim();
            }
        }



        /// <summary>
        /// 更新材料行情表 
        /// 从选择的历史价格表材料行情复制
        /// </summary>
        /// <param name="sOLDJGBID"></param>
        private void UpdateXLXSCLHQ_Copy(string sOLDJGBID)
        {
            string sNEWJGBID = PageParam.GetRTrimString("JGBID");
            string sMXBH = PageParam.GetRTrimString("MXBH");
            TDatabase oBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(oBase);
            sql.Clear();
            // Existing rows of the target table are deleted first, so repeating the copy replaces
            // them rather than adding a second set.
            sql.Add("delete from XLXSCLHQ where XLXSCLHQ_JGBID =:pNEWJGBID ");
            sql.ParamByName("pNEWJGBID").Value = sNEWJGBID;
            oBase.ExecSQL(sql);
            sql.Clear();
            // Every row of the source table is copied with the target id substituted, and the
            // maintainer name, id and time are restamped to the current user and now; all other
            // columns carry over unchanged. A source with no rows leaves the target empty.
            sql.Add(" insert into XLXSCLHQ( ");
            sql.Add("   XLXSCLHQ_JGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_YXQS,XLXSCLHQ_YXQZ, ");
            sql.Add("       XLXSCLHQ_HSJG,XLXSCLHQ_HSJGF,XLXSCLHQ_HSCGJG, ");
            sql.Add("       XLXSCLHQ_WSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_WSCGJG, ");
            sql.Add("       XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_HSJG1,XLXSCLHQ_WSJG1,XLXSCLHQ_JGBL1, ");
            sql.Add(" XLXSCLHQ_BZ,XLXSCLHQ_WHR,XLXSCLHQ_WHRID,XLXSCLHQ_WHSJ");
            sql.Add("               ) ");
            sql.Add(" select ");
            sql.Add("   :pNEWJGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_YXQS,XLXSCLHQ_YXQZ, ");
            sql.Add("       XLXSCLHQ_HSJG,XLXSCLHQ_HSJGF,XLXSCLHQ_HSCGJG, ");
            sql.Add("       XLXSCLHQ_WSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_WSCGJG, ");
            sql.Add("       XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_HSJG1,XLXSCLHQ_WSJG1,XLXSCLHQ_JGBL1, ");
            sql.Add(" XLXSCLHQ_BZ,:pWHR,:pWHRID,:pWHSJ");
            sql.Add(" from XLXSCLHQ ");
            sql.Add(" where 1 = 1 and XLXSCLHQ_JGBID= :pOLDJGBID ");
            sql.ParamByName("pNEWJGBID").Value = sNEWJGBID;
            sql.ParamByName("pOLDJGBID").Value = sOLDJGBID;
            sql.ParamByName("pWHR").Value = this.tSession.UserName;
            sql.ParamByName("pWHRID").Value = this.tSession.UserId;
            sql.ParamByName("pWHSJ").Value = DateTime.Now;
            oBase.ExecSQL(sql);
        }

        protected void btnQR_Click(object sender, EventArgs e)
        {
            string s_TJYS = PageParam.GetRTrimString("TJYS");  //  1材料报价，2不按依出厂价，3按依出厂价
            TDatabase oBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(oBase);
            // TJYS 3 validates a single pick, asks whether to copy market rows, and then stores
            // the link in its own transaction.
            if (s_TJYS.Equals("3"))
            {
                /***价格表按依出厂价更新时，价格表修改时间不更新，因为列表默认排序按修改时间***/
                /* 1、价格表修改基价  2、清空行情  3、更新基价*/
                if (this.BasePriceList.SelectedValue.Trim().Equals(""))
                {
                    this.ShowMessage("调价因素为3的记录必须选择一张价格表！");
                    return;
                }
                // Any comma in SelectedValue is read as more than one checked table.
                if (this.BasePriceList.SelectedValue.Trim().IndexOf(',') >= 0)
                {
                    this.ShowMessage("调价因素为3的记录仅允许选择一张价格表！");
                    return;
                }

                string s_TSTR = "";
                s_TSTR = "主辅材是否按所依价格表行情更新？";
                // Register and ShowBtnText are set on every pass, so the question exists both when
                // it is first asked and when its answer is read.
                this.Confirm.Register("IsQD", s_TSTR);
                this.Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                // A blank value means the question is unanswered: it is asked and the handler
                // returns without saving, and the user's Yes or No brings the click back through
                // this code.
                if (this.Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    this.Confirm.Ask("IsQD");
                    return;
                }
                // With No the target keeps whatever market rows it already has; with Yes they are
                // replaced by the chosen table's rows before the link is saved.
                if (this.Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    this.Confirm.Clear();
                    //不复制材料行情，之后列表为空
                }
                else if (this.Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    this.Confirm.Clear();
                    //复制材料行情
                    UpdateXLXSCLHQ_Copy(this.BasePriceList.SelectedValue.Trim());
                }
                try
                {
                    // Only the link update is inside this transaction; the market copy above has
                    // already run.
                    oBase.BeginTrans();
                    sql.Clear();
                    sql.Add("update XLXSJGB set XLXSJGB_JGBIDS= :pJGBIDS ");
                    sql.Add("  where XLXSJGB_JGBID= :pJGBID ");
                    sql.Add("  and XLXSJGB_MXBH= :pMXBH ");
                    sql.ParamByName("pJGBIDS").Value = this.BasePriceList.SelectedValue.Trim();
                    sql.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");
                    sql.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
                    oBase.ExecSQL(sql);
                    oBase.CommitTrans();
                    // This is reported only after a successful commit, so a failed update never
                    // announces a change to XLXSJGB.
                    CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
                    this.ShowMessage("调整成功！");
                }
                catch (Exception ex)
                {
                    // The exception text goes into the message and the transaction is rolled back;
                    // the dialog still closes below.
                    this.ShowMessage("调整基价出错，请联系系统管理员！错误原因：" + ex);
                    oBase.RollbackTrans();
                }
            }
            else if (s_TJYS.Equals("2"))
            {
                //不按依出厂价
                if (this.BasePriceList.SelectedValue.Trim().Equals(""))
                {
                    this.ShowMessage("调价因素为2的记录必须选择一张价格表！");
                    return;
                }
                if (this.BasePriceList.SelectedValue.Trim().IndexOf(',') >= 0)
                {
                    this.ShowMessage("调价因素为2的记录仅允许选择一张价格表！");
                    return;
                }
                try
                {
                    // For TJYS 2, the link update, the detail delete and the reimport share this
                    // one transaction, so a failure or a No answer undoes the link as well.
                    oBase.BeginTrans();

                    //更新价格表
                    string sMXBH = PageParam.GetRTrimString("MXBH");
                    string sJGBID = PageParam.GetRTrimString("JGBID");
                    sql.Clear();
                    sql.Add("update XLXSJGB set XLXSJGB_JGBIDS= :pJGBIDS ");
                    sql.Add("  where XLXSJGB_JGBID= :pJGBID ");
                    sql.Add("  and XLXSJGB_MXBH= :pMXBH ");
                    sql.ParamByName("pJGBIDS").Value = this.BasePriceList.SelectedValue.Trim();
                    sql.ParamByName("pJGBID").Value = sJGBID;
                    sql.ParamByName("pMXBH").Value = sMXBH;
                    // The link is updated before the prompt; when the prompt returns early, this
                    // transaction is rolled back, and the update is
                    // repeated on the answered pass.
                    oBase.ExecSQL(sql);

                    // Set only when details were rebuilt; it selects the longer success message.
                    bool bViewData = false;
                    //价格表有原来数据，弹出提示
                    sql.Clear();
                    // With no detail rows for the current table, only the link is saved and no
                    // question is asked.
                    sql.Add("select 1 from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID ");
                    sql.ParamByName("pJGBID").Value = sJGBID;
                    DataSet ds1 = oBase.OpenDataSet(sql);
                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        string s_TSTR = "已有数据将清空，按所依出厂价重新导入，是否继续？";
                        this.Confirm.Register("IsQD", s_TSTR);
                        this.Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                        if (this.Confirm.GetValue("IsQD").Trim().Equals(""))
                        {
                            oBase.RollbackTrans();
                            this.Confirm.Ask("IsQD");
                            return;
                        }
                        if (this.Confirm.GetValue("IsQD").Trim().Equals("N"))
                        {
                            this.Confirm.Clear();
                            // Cancelling rolls back the open transaction and returns.
                            oBase.RollbackTrans();
                            return;
                        }
                        if (this.Confirm.GetValue("IsQD").Trim().Equals("Y"))
                        {
                            this.Confirm.Clear();
                        }
                        bViewData = true;
                        string sJCXS = GetOption(100860000, "BJU003");//下单日期
                        // Falls back to 5 when option BJU002 of module 100860001 is blank; a set
                        // value such as 7 is converted with StrToInt and passed on as 7.
                        int iCLJCXS_JSRQDQ_FMRQ_XD = string.IsNullOrEmpty(GetOption(100860001, "BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption(100860001, "BJU002"));//状态基础系数调用日期期限

                        string sJSBLFS = "";
                        sql.Clear();
                        ds1.Clear();
                        // Reads JSBLFS of the current table; if the row is missing, sJSBLFS stays
                        // empty and is passed on as such.
                        sql.Add("select XLXSJGB_TJYS,XLXSJGB_JGBIDS,XLXSJGB_JSBLFS as JSBLFS,XLXSJGB_JJLY from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID ");
                        sql.ParamByName("pMXBH").Value = sMXBH;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        ds1 = oBase.OpenDataSet(sql);
                        if (ds1.Tables[0].Rows.Count > 0)
                        {
                            sJSBLFS = ds1.Tables[0].Rows[0]["JSBLFS"].ToString().Trim();
                        }

                        sql.Clear();
                        // Both detail tables of the current table are emptied before the reimport,
                        // so regenerated rows don't sit next to the old ones.
                        sql.Add("delete from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID");
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        oBase.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from XLXSJGBYZZ0 where XLXSJGBYZZ0_JGBID=:pJGBID");
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        oBase.ExecSQL(sql);

                        // Rebuilds details from the selected table first, then SaveOrderDetail
                        // runs with the options read above; both receive the same oBase that holds
                        // the open transaction.
                        PriceDetailList.InsertCLCB_CCJasJJ(oBase, this.tSession, sJGBID, this.BasePriceList.SelectedValue.Trim());
                        MaterialMarketPriceList.SaveOrderDetail(oBase, sMXBH, sJGBID, true, iCLJCXS_JSRQDQ_FMRQ_XD, sJSBLFS,
                                    this.tSession.UserId, this.tSession.UserName, sJCXS);
                    }

                    oBase.CommitTrans();
                    CacheNotify.TableIsUpdated("DBERP", "XLXSJGB");
                    if (bViewData)
                        this.ShowMessage("调整成功！并按所依出厂价重新导入价格表明细！");
                    else
                        this.ShowMessage("调整成功！");
                }
                catch (Exception ex)
                {
                    this.ShowMessage("调整基价出错，请联系系统管理员！错误原因：" + ex);
                    oBase.RollbackTrans();
                }
            }
            else
            {
                   // Any TJYS other than 2 or 3, including 1 or a blank value, only shows this
                   // message.
                   this.ShowMessage(" 传入的调价因素有误，请关闭页面重试！"); 
            }
           
                 
            // Reached after every branch that doesn't return early, including failures and a bad
            // TJYS, so the dialog closes once a message is shown; validation errors and pending
            // questions return before this point and keep it open.
            DialogOperationScript script = new DialogOperationScript(this);
            script.CloseSelf();
            script.Execute();
        }
        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Cancel closes the dialog without writing anything.
            this.CloseWindow();
        }
        /// <summary>
        /// Retypes the inherited Master as MasterSingleCard for the Enable flags set in Page_Load;
        /// the direct cast throws if the page runs under another master type.
        /// </summary>
        public new BraraRia.N_MODEL.Page.MasterSingleCard Master
        {
            get
            {
                return (BraraRia.N_MODEL.Page.MasterSingleCard)base.Master;
            }
        }
    }
}
