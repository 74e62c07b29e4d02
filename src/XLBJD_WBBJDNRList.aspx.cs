/*
 * Lists the imported content rows of one external quote for a selected sales quote, and turns them
 * into quote detail rows. Grid columns are built at run time: InitGrid reads the column
 * definitions for the quote pair into dicHeaderTextCPMC, and GetQuerySql uses that dictionary to
 * pick one content column per definition. Every query, page change and refresh rebuilds both. The
 * static generation methods run XLWBBJDUtils.InsertBidMx inside one transaction and roll back when
 * it reports an error. On success the button handlers close the dialog with the callback argument
 * "OPEN". Row deletion uses the composite data key of the selected row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_WBBJDNRList : SingleGridBase
    {
        protected Table CustomButton;
        protected gtToolButton AutoColumnsButton;
        protected gtToolButton GenerateDetailButton;
        protected gtToolButton btnDELETE;
        protected gtButton btnRefresh;
        protected gtGridView ContentGrid;

        private QuoteContentEntity entity = new QuoteContentEntity();
        /// <summary>
        /// Maps a trimmed column number (LMBH) to its header name (LMMC); cleared and refilled by
        /// InitGrid on each query.
        /// </summary>
        private Dictionary<string, string> dicHeaderTextCPMC = new Dictionary<string, string>();
        /// <summary>
        /// Passed unchanged to the generation methods.
        /// </summary>
        private Dictionary<string, string> dicLMBH = new Dictionary<string, string>();
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";

            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            PageHeight = 600;
            PageWidth = 750;
            // Rows are keyed by quote id plus import line number; btnDELETE_Click reads the line
            // number from this key.
            DataKeyNames = new string[] { "XLWBBJDNR_WBBJDID", "XLWBBJDNR_DRHH" };

            // All standard toolbar buttons are off; the page works only through its own buttons.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableAttachBtn = false;
            Master.EnableQueryBtn = false;
            // A blank SELBJDID becomes a single space, so a "no quote" value is still bound as a
            // parameter. Trimmed, " " equals "", which hides the generate button below.
            string sBJDID = PageParam.GetRTrimString("SELBJDID").Equals("") ? " " : PageParam.GetRTrimString("SELBJDID");
            if (sBJDID.Trim().Equals(""))
            {
                GenerateDetailButton.Visible = false;
            }
            else
            {
                GenerateDetailButton.Visible = true;
            }
            InitPage();
            // Double-click on a row is disabled, so no record card opens from the grid.
            ModuleGV.OnClientDblClick = "return false;";
            if (!IsPostBack)
            {
                // First load fills the grid; later loads rebind through the page-change and
                // refresh paths.
                Master_OnStandardQuery(null, null);//初始化
            }

        }
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            base.Master_OnStandardQuery(sender, e);
            // The SQL is set after the base call, so the grid binds with the dynamic column list
            // for the current quote pair.
            entity.EntityTable.QuerySelSql = GetQuerySql();
            entity.GridDataBind(ContentGrid, tSession);
        }
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The SQL is rebuilt before paging because it depends on the column definitions, and
            // the selection is cleared so no stale row stays selected on the new page.
            entity.EntityTable.QuerySelSql = GetQuerySql();
            ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        private string GetQuerySql()
        {
            // Must run first: it fills dicHeaderTextCPMC, which decides which content columns are
            // selected.
            InitGrid();
            string sWBBJDID = PageParam.GetRTrimString("WBBJDID");
            string sBJDID = PageParam.GetRTrimString("SELBJDID").Equals("") ? " " : PageParam.GetRTrimString("SELBJDID");
            string sSQL = " select XLWBBJDNR_WBBJDID,XLWBBJDNR_DRHH, ";
            // For column keys "1" and "3" this yields "select XLWBBJDNR_WBBJDID,XLWBBJDNR_DRHH,
            // XLWBBJDNR_LMNR1,XLWBBJDNR_LMNR3, XLWBBJDNR_BJDID from XLWBBJDNR ...". The keys go
            // into the SQL text, while both ids are bound as parameters.
            foreach (KeyValuePair<String, String> item in dicHeaderTextCPMC)
            {
                sSQL += string.Format("XLWBBJDNR_LMNR{0},", item.Key.Trim());
            }
            sSQL += " XLWBBJDNR_BJDID ";
            sSQL += " from XLWBBJDNR where 1=1 ";
            sSQL += "\r\n and XLWBBJDNR_WBBJDID = :XLWBBJDNR_WBBJDID ";
            entity.Param.Add("XLWBBJDNR_WBBJDID", sWBBJDID);
            sSQL += "\r\n and XLWBBJDNR_BJDID = :XLWBBJDNR_BJDID ";
            entity.Param.Add("XLWBBJDNR_BJDID", sBJDID);
            sSQL += " order by XLWBBJDNR_DRHH ";
            return sSQL;
        }
        public void InitGrid()
        {
            dicHeaderTextCPMC.Clear();
            // With no WBBJDID the dictionary stays empty, so the query selects only the key and
            // quote-id columns.
            if (string.IsNullOrEmpty(PageParam.GetRTrimString("WBBJDID"))) return;
            string sWBBJDID = PageParam.GetRTrimString("WBBJDID");
            string sBJDID = PageParam.GetRTrimString("SELBJDID").Equals("") ? " " : PageParam.GetRTrimString("SELBJDID");
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(db);
            tsql.Add(" select XLWBBJDLM_WBBJDID,XLWBBJDLM_LMBH,XLWBBJDLM_LMMC,XLWBBJDLM_BJDID from XLWBBJDLM ");
            tsql.Add(" where XLWBBJDLM_WBBJDID=:XLWBBJDLM_WBBJDID and XLWBBJDLM_BJDID=:XLWBBJDLM_BJDID ");
            tsql.Add(" order by XLWBBJDLM_LMBH ");
            tsql.ParamByName("XLWBBJDLM_WBBJDID").Value = sWBBJDID;
            tsql.ParamByName("XLWBBJDLM_BJDID").Value = sBJDID;
            DataSet objSet = db.OpenDataSet(tsql);
            // Rows come ordered by LMBH. Dictionary.Add throws if two rows share the same trimmed
            // LMBH.
            for (int i = 0; i < objSet.Tables[0].Rows.Count; i++)
            {
                dicHeaderTextCPMC.Add(objSet.Tables[0].Rows[i]["XLWBBJDLM_LMBH"].ToString().Trim(),
                                             objSet.Tables[0].Rows[i]["XLWBBJDLM_LMMC"].ToString().Trim());
            }

            string sHeadText = "";
            foreach (KeyValuePair<String, String> item in dicHeaderTextCPMC)
            {
                sHeadText = item.Value.Trim();
                AddColumn(0, "XLWBBJDNR_LMNR" + item.Key.Trim(),
                                   item.Value.Trim(),
                                   sHeadText.Length < 8 ? 160 : ((sHeadText.Length * 10) + 80), true);
            }
        }

        public MasterSingleGrid Master
        {
            // Casts the page's master to MasterSingleGrid, so this page must run under that master
            // type.
            get { return (MasterSingleGrid)base.Master; }
        }

        /// <summary>
        /// Runs the given SQL with pWBBJDID and pXLBJDID bound, with null ids sent as "". Returns
        /// true when at least one row comes back.
        /// </summary>
        private static bool RecordExists(string sSelSQL, string sWBBJDID, string sXLBJDID)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add(sSelSQL);
            sql.ParamByName("pWBBJDID").Value = sWBBJDID ?? "";
            sql.ParamByName("pXLBJDID").Value = sXLBJDID ?? "";
            DataSet objSet = db.OpenDataSet(sql);
            return objSet.Tables[0].Rows.Count > 0;
        }

        public static bool ReCreate(string sWBBJDID, string sXLBJDID, TConfirm Confirm, 
            Dictionary<string, string> dicLMBH, CMISproSession tSession,
           string sBJU003, string sDefaultXLBZID, ref string sErrMsg)
        {
            // A row in XLXSBJDMX for this pair means the content was already imported into the
            // sales quote, so regeneration is refused with a message.
            string strSelSQL = @"select top 1 XLXSBJDMX_BJDID from XLXSBJDMX where XLXSBJDMX_WBBJDID=:pWBBJDID and XLXSBJDMX_BJDID=:pXLBJDID ";
            if (RecordExists(strSelSQL, sWBBJDID, sXLBJDID))
            {
                sErrMsg = "已导入报价单，不允许重新生成！";
                return false;
            }

            // The confirmation takes a round trip. With no answer yet, the question is asked and
            // false is returned with sErrMsg still empty. The answer arrives on a later postback:
            // "N" clears it and stops, "Y" clears it and continues.
            Confirm.Register("IsQD", "即将根据导入内容重新生成外部报价单明细，是否继续？");
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
                return false;
            }
            if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
                return false;
            }
            if (Confirm.GetValue("IsQD").Trim().Equals("Y")) Confirm.Clear();

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            try
            {
                db.BeginTrans();
                //生成线缆报价单产品明细
                XLWBBJDUtils.InsertBidMx(db, sql, sWBBJDID, sXLBJDID, tSession, ref sErrMsg);
                if (!sErrMsg.Equals(""))
                {
                    throw new Exception(sErrMsg);
                }



                sql.Clear();
                // After the details are inserted, the flag XLWBBJDML_YCL is reset to 'N' for this
                // quote pair in the same transaction.
                sql.Add("update XLWBBJDML set XLWBBJDML_YCL ='N' where XLWBBJDML_WBBJDID = :pWBBJDID and XLWBBJDML_BJDID = :pXLBJDID ");
                sql.ParamByName("pWBBJDID").Value = sWBBJDID;
                sql.ParamByName("pXLBJDID").Value = sXLBJDID;
                db.ExecSQL(sql);

                db.CommitTrans();
                return true;
            }
            catch (Exception e)
            {
                // Any failure, including an error text from InsertBidMx turned into an exception,
                // rolls back both the insert and the flag update. The message gets the exception
                // text appended.
                sErrMsg = "自动生成外部报价单明细失败，请检查指定的报价单栏目是否正确！" + e;
                db.RollbackTrans();
                return false;
            }
        }

        public static bool DobtnWBBJDMX_Click(string sWBBJDID, string sXLBJDID,
            Dictionary<string, string> dicLMBH, CMISproSession tSession,
            string sBJU003, string sDefaultXLBZID, ref string sErrMsg)
        {
            string strSelSQL = "";
            // When XLWBBJDMX already has a row for the pair, nothing is generated and true is
            // returned, so a repeated click does not insert twice.
            strSelSQL = @"select top 1 XLWBBJDMX_BJDID from XLWBBJDMX where XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pXLBJDID ";
            if (!RecordExists(strSelSQL, sWBBJDID, sXLBJDID))
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);
                try
                {
                    db.BeginTrans();
                    //生成线缆报价单产品明细
                    XLWBBJDUtils.InsertBidMx(db, sql, sWBBJDID, sXLBJDID, tSession, ref sErrMsg);
                    if (!sErrMsg.Equals(""))
                    {
                        throw new Exception(sErrMsg);
                    }
                    db.CommitTrans();
                    return true;
                }
                catch (Exception e)
                {
                    sErrMsg = "自动生成报价单明细失败，请检查指定的报价单栏目是否正确！" + e;
                    db.RollbackTrans();
                    return false;
                }
            }
            return true;
        }

        public static bool DobtnWBBJDMX_Click(string[] sWBBJDID, string sXLBJDID,
                    Dictionary<string, string> dicLMBH, CMISproSession tSession,
                    string sBJU003, string sDefaultXLBZID, ref string sErrMsg)
        {
            // An empty id array returns false. The existence check below looks only at the first
            // id.
            if (sWBBJDID.Length < 1) return false;
            string strSelSQL = "";
            strSelSQL = @"select top 1 XLWBBJDMX_BJDID from XLWBBJDMX where XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pXLBJDID ";
            if (!RecordExists(strSelSQL, sWBBJDID[0], sXLBJDID))
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);
                try
                {
                    db.BeginTrans();
                    //生成线缆报价单产品明细
                    for (int i = 0; i < sWBBJDID.Length; i++)
                        XLWBBJDUtils.InsertBidMx(db, sql, sWBBJDID[i], sXLBJDID, tSession, ref sErrMsg);
                    // The error text is checked once, after every id has been processed. Any
                    // non-empty value rolls back the whole batch.
                    if (!sErrMsg.Equals(""))
                    {
                        throw new Exception(sErrMsg);
                    }
                    db.CommitTrans();
                    return true;
                }
                catch (Exception e)
                {
                    sErrMsg = "自动生成报价单明细失败，请检查指定的报价单栏目是否正确！" + e;
                    db.RollbackTrans();
                    return false;
                }
            }
            return true;
        }

        protected void btnZDBJDLM_Click(object sender, EventArgs e)
        {
            TPageParams objParam = new TPageParams();
            objParam.UrlPath = "XLBJD_WBBJDLMList.aspx";
            // The three page params are passed to the column-list dialog unchanged.
            objParam.AddString("WBBJDID", PageParam.GetRTrimString("WBBJDID"));
            objParam.AddString("SELBJDID", PageParam.GetRTrimString("SELBJDID"));
            objParam.AddString("MLFZH", PageParam.GetRTrimString("MLFZH"));
            OpenDialog(objParam);
        }
        protected void btnWBBJDMX_Click(object sender, EventArgs e)
        {
            string sErrMsg = "";
            string MLFZH = PageParam.GetRTrimString("MLFZH");
            string sBJDID = PageParam.GetRTrimString("SELBJDID").Equals("") ? " " : PageParam.GetRTrimString("SELBJDID");
            bool fIsSuccessful = false;
            // MLFZH "0" generates from the single WBBJDID in the URL. Any other value takes the
            // comma-separated ids returned for that group; "A,B" becomes ["A","B"].
            if (MLFZH == "0")
                fIsSuccessful = DobtnWBBJDMX_Click(PageParam.GetRTrimString("WBBJDID"), sBJDID,
                                            dicLMBH, tSession, GetOption(100860000, "BJU003"),
                                            XLBJDUtils.GetDefaultXLBZID(),
                                            ref sErrMsg);
            else
            {
                string[] sWBBJDList = XLWBBJDUtils.GetBidIdsByMlfzh(sBJDID,PageParam.GetRTrimString("MLFZH")).Split(',');
                fIsSuccessful = DobtnWBBJDMX_Click(sWBBJDList, PageParam.GetRTrimString("SELBJDID").Equals("") ? " " : PageParam.GetRTrimString("SELBJDID"), 
                                        dicLMBH, tSession, GetOption(100860000, "BJU003"),
                                        XLBJDUtils.GetDefaultXLBZID(),
                                            ref sErrMsg);
            }
            // Error text is shown whenever set; on success the dialog also closes with the
            // callback argument "OPEN".
            if (!sErrMsg.Equals(""))
            {
                ShowMessage(sErrMsg);
            }
            if (fIsSuccessful)
            {
                DialogOperationScript dialog = new DialogOperationScript(this);
                dialog.SetCallbackArgument("OPEN");
                dialog.CloseSelf();
                dialog.Execute();
            }

        }
        protected void btnWBBJDMX_MenuItemClick(object sender, string ItemIndex)
        {
            // int.Parse throws on a non-numeric index; only item 0 does anything.
            int index = int.Parse(ItemIndex);
            switch (index)
            {
                case 0:
                    string sErrMsg = "";
                    bool fIsSuccessful = ReCreate(PageParam.GetRTrimString("WBBJDID"), PageParam.GetRTrimString("SELBJDID").Equals("") ? " " : PageParam.GetRTrimString("SELBJDID"), Confirm, dicLMBH, tSession,
                           GetOption(100860000, "BJU003"), XLBJDUtils.GetDefaultXLBZID(), ref sErrMsg);


                    // While ReCreate waits for the confirmation answer it returns false with an
                    // empty sErrMsg, so no message shows and the dialog stays open.
                    if (!sErrMsg.Equals(""))
                    {
                        ShowMessage(sErrMsg);
                    }
                    if (fIsSuccessful)
                    {

                        DialogOperationScript dialog = new DialogOperationScript(this);
                        dialog.SetCallbackArgument("OPEN");
                        dialog.CloseSelf();
                        dialog.Execute();
                    }
                    break;
                default:
                    break;
            }
        }

        protected void btnDELETE_Click(object sender, EventArgs e)
        {
            string sWBBJDID = PageParam.GetRTrimString("WBBJDID");
            string sBJDID = PageParam.GetRTrimString("SELBJDID").Equals("") ? " " : PageParam.GetRTrimString("SELBJDID");
            // A selection is required because the delete keys on the selected row's line number
            // together with both quote ids.
            if (ContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择需要删除的记录！");
            }
            else
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tsql = new SqlBuilder(db);
                tsql.Clear();
                tsql.Add(" delete from XLWBBJDNR where XLWBBJDNR_WBBJDID=:pWBBJDID and XLWBBJDNR_BJDID=:pBJDID and  XLWBBJDNR_DRHH = :pDRHH ");
                tsql.ParamByName("pWBBJDID").Value = sWBBJDID;
                tsql.ParamByName("pBJDID").Value = sBJDID;
                tsql.ParamByName("pDRHH").Value = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDNR_DRHH"].ToString().Trim();
                db.ExecSQL(tsql);
                // Rebinds the grid after the delete so the removed row disappears.
                btnRefresh_Click(null, null);
            }
        }
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Refresh reuses the paging handler with null arguments, which rebuilds the SQL and
            // clears the selection before rebinding.
            moduleGV_PageIndexChanging(null, null);
        }

        /// <summary>
        /// 添加GRID列 
        /// </summary>
        /// <param name="sDataField">数据库绑定名称</param>
        /// <param name="HeadText">GRID标题</param>
        /// <param name="Width">宽度</param>
        /// <param name="fVisible">是否显示</param>
        private void AddColumn(int index, string sDataField, string HeadText, int Width, bool fVisible)
        {
            // The BoundField shows the data; its item and header share one width so columns line
            // up.
            BoundField moduleBF = new BoundField();
            moduleBF.DataField = sDataField;
            moduleBF.HeaderText = HeadText;
            moduleBF.ItemStyle.Width = Width;
            moduleBF.HeaderStyle.Width = Width;
            moduleBF.Visible = fVisible;
            ContentGrid.Columns.Add(moduleBF);
            // A matching extended column with the same DataField sets text editing and hints, and
            // is inserted at the given index.
            gtGridView_Column moduleGVC = new gtGridView_Column();
            moduleGVC.DataField = sDataField;
            moduleGVC.EditType = TEditType.Text;
            moduleGVC.ShowHint = true;
            ContentGrid.ColumnsEx.Insert(index, moduleGVC);


        }
    }
}
