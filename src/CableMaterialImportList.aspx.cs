/*
 * Lists the import batches stored in XLWBBJDML for one quotation, taken from the BJDID page
 * parameter with source 'BJWL'. From this list the user can import, re-import, open or delete a
 * batch. Import comes in two ways. btnDR opens the Excel import dialog. The copy-content menu item
 * opens a report designer whose save script posts the encoded report back to this page, where
 * Page_Load hands it to ReadBBYS. ReadBBYS writes one XLWBBJDNR row per grid row, then
 * ComplementXLWBBJDML adds the batch header, column definitions and details. A UserId|time stamp
 * kept in txtTimeSpan links that save to btnOpenDetailByContent, which finds and opens the new
 * batch.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Text;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS.Compress;
using System.Data;
using System.Xml;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Single-grid list page: Master_OnStandardQuery and the paging override set the entity's SQL
    /// before the base class queries and binds ContentGrid.
    /// </summary>
    public class CableMaterialImportList : SingleGridBase
    {
        protected Table ButtonTable;
        /// <summary>
        /// Its click opens the Excel import dialog. Its drop-down offers copy-content import.
        /// </summary>
        protected gtToolButton btnDR;
        /// <summary>
        /// Its click opens the detail list for the selected batch. Its drop-down adds the re-import
        /// action.
        /// </summary>
        protected gtToolButton btnOpenDetail;
        protected gtToolButton btnDeleteImport;
        /// <summary>
        /// Target clicked after a dialog finishes so the grid reloads. btnDR_Click passes its
        /// client id to the import dialog, and the report save script clicks it by its literal
        /// client id.
        /// </summary>
        protected gtButton btnCallBack;
        protected gtButton btnOpen;
        protected gtButton btnOpenDetailByContent;
        protected gtButton btnOpenRecord;
        /// <summary>
        /// Clicked when a detail dialog returns. It closes this window only when txtOpen holds
        /// CLOSE.
        /// </summary>
        protected gtButton btnAutoClose;
        /// <summary>
        /// Clicked by CallBackOpenMXFun after the copy-content dialog closes. It opens the batch
        /// that was just imported.
        /// </summary>
        protected gtButton btnOpenFZR;
        protected gtGridView ContentGrid;
        /// <summary>
        /// Its client id is sent to the detail page as the 'txtOpen' parameter. btnAutoClose reads
        /// its value.
        /// </summary>
        protected HiddenField txtOpen;
        /// <summary>
        /// btnOpenRecord opens the selected batch only when this field holds 'OPEN'.
        /// </summary>
        protected HiddenField txtSource;
        /// <summary>
        /// Holds the UserId|time stamp written on the client by btnDR_MenuItemClick.
        /// btnOpenDetailByContent splits it to find the imported batch.
        /// </summary>
        protected HiddenField txtTimeSpan;

        /// <summary>
        /// Entity behind the grid. GetQuerySql fills its select SQL and its pBJDID parameter before
        /// each bind.
        /// </summary>
        private XLBJD_WBXLWLDREntity entity = new XLBJD_WBXLWLDREntity();

        /// <summary>
        /// Typed view of the master page, so the toolbar flags below can be set.
        /// </summary>
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        //外部报价单ID（报价单明细中的外部报价单ID）
        private string sWBBJDID = "";
        //询单ID（报价单ID）
        private string sXLBJDID = "";

        private Dictionary<string, string> dicLMBH = new Dictionary<string, string>();

        /// <summary>
        /// Configures the base page on every request. It binds the grid only on the first load;
        /// postbacks rebind through the paging and callback handlers.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860073;
            this.UMName = "按线缆物料导入";
            // Hands the master, grid and entity to the base class, which the query and paging
            // overrides depend on.
            this.CurMaster = this.Master;
            this.ModuleGV = this.ContentGrid;
            this.CurEntity = this.entity;
            this.PageHeight = 600;
            this.PageWidth = 750;
            // Both keys are read back through ContentGrid.DataKeys by every handler that acts on
            // the selected row.
            this.DataKeyNames = new string[2] { "XLWBBJDML_WBBJDID", "XLWBBJDML_BJDID" };
            // All standard master toolbar actions are switched off, so the page works only through
            // its own buttons.
            this.Master.EnableNewBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableViewBtn = false;
            this.Master.EnablePrintBtn = false;
            this.Master.EnableQueryBtn = false;

            this.InitPage();

            // sXLBJDID must be set before the first query, because GetQuerySql binds it as pBJDID.
            // An empty BJDID leaves the field empty.
            if (!PageParam.GetRTrimString("BJDID").Equals(""))
            {
                sXLBJDID = PageParam.GetRTrimString("BJDID");
            }

            if (!IsPostBack)
            {
                // Called with null sender and args. The override only rebuilds the SQL, runs the
                // base query and binds.
                Master_OnStandardQuery(null, null);
            }

            #region 考虑报表控件高级切换，后台选择报表界面后刷新
            // A POST carrying BBYS comes from the save script built in OpenBB, not from a control
            // on this page. That script posts BJDID and TimeSpan together with it.
            if (Request.Form["BBYS"] != null)
            {
                string sBBYS = Request.Form["BBYS"].ToString();
                string sBJDID = Request.Form["BJDID"].ToString();
                string sTimeSpan = Request.Form["TimeSpan"].ToString();

                ReadBBYS(sBBYS, sBJDID, sTimeSpan);
            }
            #endregion
        }

        /// <summary>
        /// The SQL and its parameter are set before the base handler runs. The grid is then bound
        /// with the session.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            this.entity.EntityTable.QuerySelSql = this.GetQuerySql();
            base.Master_OnStandardQuery(sender, e);
            this.entity.GridDataBind((GridView)this.ContentGrid, tSession);
        }

        #region GridView事件

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

            }
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// Rebuilds the SQL and parameter before the base class changes pages. It clears the
        /// selection, so handlers reading SelectedIndex see no row until the user picks one again.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.entity.EntityTable.QuerySelSql = this.GetQuerySql();
            this.ContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        #endregion

        #region 基本功能按钮

        /// <summary>
        /// Opens the Excel import dialog with the quotation context copied from this page's own
        /// parameters. When the dialog finishes it clicks btnCallBack, which reloads the grid.
        /// </summary>
        protected void btnDR_Click(object sender, EventArgs e)
        {
            string sBJRQ = PageParam.GetRTrimString("BJRQ");
            string sBJFLID = PageParam.GetRTrimString("BJFLID");
            string sBJDID = PageParam.GetRTrimString("BJDID");
            string sJGBID = PageParam.GetRTrimString("JGBID");
            string sJGCIDS = PageParam.GetRTrimString("JGCIDS");
            string sBJLY = PageParam.GetRTrimString("BJLY");
            string sXSQYID = PageParam.GetRTrimString("XSQYID");
            string sPJLX = PageParam.GetRTrimString("PJLX");
            string sFKQXNR = PageParam.GetRTrimString("FKQXNR");
            string sHSBZ = PageParam.GetRTrimString("HSBZ");
            string sJCLLX = PageParam.GetRTrimString("JCLLX");
            string sLJJCLLX = PageParam.GetRTrimString("LJJCLLX");

            string sNeedUpdBJDHQCLCB = PageParam.GetRTrimString("NeedUpdBJDHQCLCB");

            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "XLBJD_WBXLWLDRInfo.aspx";
            pageParams.Title = "导入Excel文件";
            pageParams.AddString("BJRQ", sBJRQ);
            pageParams.AddString("BJFLID", sBJFLID);
            pageParams.AddString("BJDID", sBJDID);
            pageParams.AddString("JGBID", sJGBID);
            pageParams.AddString("JGCIDS", sJGCIDS);
            pageParams.AddString("BJLY", sBJLY);
            pageParams.AddString("XSQYID", sXSQYID);
            pageParams.AddString("PJLX", sPJLX);
            pageParams.AddString("FKQXNR", sFKQXNR);
            pageParams.AddString("HSBZ", sHSBZ);
            pageParams.AddString("JCLLX", sJCLLX);
            pageParams.AddString("LJJCLLX", sLJJCLLX);
            pageParams.AddString("NeedUpdBJDHQCLCB", sNeedUpdBJDHQCLCB);
            
            // btnCallBack's client id is the button the dialog clicks when it finishes.
            OpenDialogClickBtn(pageParams, btnCallBack.ClientID);
        }

        /// <summary>
        /// Builds the drop-down list when it opens. Value '1' is handled in btnDR_MenuItemClick.
        /// </summary>
        protected void btnDR_OnDropDown(object sender, EventArgs e)
        {
            btnDR.Nodes.Clear();
            btnDR.Nodes.Add(new gtTreeNode("1", "复制内容导入"));
            MenuAreaUpdate();
        }

        /// <summary>
        /// Copy-content import: builds a stamp of the user id and current time, stores it in
        /// txtTimeSpan on the client, and passes it to OpenBB.
        /// </summary>
        protected void btnDR_MenuItemClick(object sender, string value)
        {
            
            if (value.Equals("1"))
            {
                // Example: user id U01 gives 'U01|' followed by DateTime.Now.ToString(). The text
                // after '|' later becomes XLWBBJDML_DRSJ through StrToDateTime and is matched
                // again in btnOpenDetailByContent, so it must parse back to the same time.
                string sTimeSpan = tSession.UserId + "|" + DateTime.Now.ToString().Trim();
                string js = "";
                js = "document.getElementById('" + txtTimeSpan.ClientID.Trim() + "').value = '" + sTimeSpan + "';";
                AjaxRunScript(this, "setTreePic", js);

                // Passes the BJDID page parameter unchanged. ReadBBYS applies FetEmptyStr when the
                // value comes back.
                OpenBB(PageParam.GetRTrimString("BJDID"), sTimeSpan);
            }

        }

        /// <summary>
        /// Opens the detail list for the selected batch without the First_Open flag that
        /// btnOpen_Click adds. The row double-click also routes here.
        /// </summary>
        protected void btnOpenDetail_Click(object sender, EventArgs e)
        {
            if (ContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }
            // Row keys come from DataKeyNames. The quotation id goes through FetEmptyStr before it
            // is forwarded as SELBJDID.
            sWBBJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_WBBJDID"].ToString().Trim();
            sXLBJDID = XLBJDUtils.FetEmptyStr(ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_BJDID"].ToString().Trim());

            #region 打开报价单明细列表

            string sBJRQ = PageParam.GetRTrimString("BJRQ");
            string sBJFLID = PageParam.GetRTrimString("BJFLID");
            string sBJDID = PageParam.GetRTrimString("BJDID");
            string sJGBID = PageParam.GetRTrimString("JGBID");
            string sJGCIDS = PageParam.GetRTrimString("JGCIDS");
            string sBJLY = PageParam.GetRTrimString("BJLY");
            string sXSQYID = PageParam.GetRTrimString("XSQYID");
            string sPJLX = PageParam.GetRTrimString("PJLX");
            string sFKQXNR = PageParam.GetRTrimString("FKQXNR");
            string sSYDWID = PageParam.GetRTrimString("SYDWID");
            string sHSBZ = PageParam.GetRTrimString("HSBZ");
            string sJCLLX = PageParam.GetRTrimString("JCLLX");
            string sLJJCLLX = PageParam.GetRTrimString("LJJCLLX");

            string sNeedUpdBJDHQCLCB = PageParam.GetRTrimString("NeedUpdBJDHQCLCB");
            string sBJDHQLY = PageParam.GetRTrimString("BJDHQLY");
            string sTBJCLID = PageParam.GetRTrimString("TBJCLID");
            string sLBJCLID = PageParam.GetRTrimString("LBJCLID");
            string sTJ = PageParam.GetRTrimString("TJ");
            string sLJ = PageParam.GetRTrimString("LJ");
            string sCPBJMRXSWS = PageParam.GetRTrimString("CPBJMRXSWS");
            string sYXLRBJCP = PageParam.GetRTrimString("YXLRBJCP");


            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "CableExternalQuoteDetailList.aspx";
            pageParams.AddString("BJRQ", sBJRQ);
            pageParams.AddString("BJFLID", sBJFLID);
            pageParams.AddString("BJDID", sBJDID);
            pageParams.AddString("JGBID", sJGBID);
            pageParams.AddString("JGCIDS", sJGCIDS);
            pageParams.AddString("BJLY", sBJLY);
            pageParams.AddString("XSQYID", sXSQYID);
            pageParams.AddString("PJLX", sPJLX);
            pageParams.AddString("FKQXNR", sFKQXNR);
            pageParams.AddString("SYDWID", sSYDWID);
            pageParams.AddString("HSBZ", sHSBZ);
            pageParams.AddString("JCLLX", sJCLLX);
            pageParams.AddString("LJJCLLX", sLJJCLLX);
            pageParams.AddString("NeedUpdBJDHQCLCB", sNeedUpdBJDHQCLCB);
            pageParams.AddString("BJDHQLY", sBJDHQLY);
            pageParams.AddString("TBJCLID", sTBJCLID);
            pageParams.AddString("LBJCLID", sLBJCLID);
            pageParams.AddString("TJ", sTJ);
            pageParams.AddString("LJ", sLJ);
            pageParams.AddString("CPBJMRXSWS", sCPBJMRXSWS);
            pageParams.AddString("YXLRBJCP", sYXLRBJCP);

            // WBBJDID picks the batch to show. SELBJDID carries the quotation id read from the
            // same grid row.
            pageParams.AddString("WBBJDID", sWBBJDID);
            pageParams.AddString("SELBJDID", sXLBJDID);
            // Gives the detail page the client id of txtOpen, which btnAutoClose checks when the
            // dialog returns.
            pageParams.AddString("txtOpen", txtOpen.ClientID);

            OpenDialogClickBtn(pageParams, btnAutoClose.ClientID);

            #endregion
        }

        /// <summary>
        /// Builds the drop-down list. Value '0' is handled in btnOpenDetail_MenuItemClick.
        /// </summary>
        protected void btnOpenDetail_OnDropDown(object sender, EventArgs e)
        {
            btnOpenDetail.Nodes.Clear();
            btnOpenDetail.Nodes.Add(new gtTreeNode("0", "重新导入报价单明细"));
            MenuAreaUpdate();
        }

        /// <summary>
        /// Re-imports the selected batch over the existing quotation details, after a yes/no
        /// confirmation.
        /// </summary>
        protected void btnOpenDetail_MenuItemClick(object sender, string value)
        {
            if (value.Equals("0"))
            {
                #region 重新导入报价单明细

                if (ContentGrid.SelectedIndex < 0)
                {
                    ShowMessage("请选择处理记录！");
                    return;
                }
                sWBBJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_WBBJDID"].ToString().Trim();
                sXLBJDID = XLBJDUtils.FetEmptyStr(ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_BJDID"].ToString().Trim());
                
                // The confirm works across postbacks. The first pass finds no answer, asks and
                // returns; the user's reply reruns this handler with 'Y' or 'N'. Clear resets the
                // answer so the next action asks again.
                Confirm.Register("IsQD", "重新导入将覆盖报价单明细，是否继续？");
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                    return;
                }
                if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return;
                }
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }

                string sNR = "";

                // Options BJU002, BJU003 and BJU018 of module 100860000 and the page's quotation
                // context are forwarded unchanged. The selected quotation id fills two argument
                // positions, and 'BJWL' matches the source filter in GetQuerySql. Any message
                // comes back in sNR.
                XLWBBJDUtils.Reimport(GetOption(100860000, "BJU002"), GetOption(100860000, "BJU003"), GetOption(100860000, "BJU018"),
                    PageParam.GetRTrimString("BJLY"), PageParam.GetRTrimString("BJFLID"),
                    PageParam.GetRTrimString("BJDHQLY"), PageParam.GetRTrimString("BJRQ"),
                    PageParam.GetRTrimString("JGBID"), PageParam.GetRTrimString("JGCIDS"),
                    PageParam.GetRTrimString("XSQYID"), PageParam.GetRTrimString("HSBZ"),
                    PageParam.GetRTrimString("TBJCLID"), PageParam.GetRTrimString("LBJCLID"),
                    PageParam.GetRTrimString("TJ"), PageParam.GetRTrimString("LJ"), 
                    PageParam.GetRTrimString("NeedUpdBJDHQCLCB"),PageParam.GetRTrimString("JCLLX"),
                    PageParam.GetRTrimString("LJJCLLX"), PageParam.GetRTrimString("BJLJJCLLX"),
                    PageParam.GetRTrimString("PJLX"), PageParam.GetRTrimString("FKQXNR"),
                    PageParam.GetRTrimString("SYDWID"), PageParam.GetRTrimString("CPBJMRXSWS"),
                    sWBBJDID, sXLBJDID, sXLBJDID, "BJWL", tSession, ref sNR);

                // An empty sNR means there is nothing to report.
                if(!sNR.Equals(""))
                    ShowMessage(sNR);

                #endregion
            }
        }

        /// <summary>
        /// Same as btnOpenDetail_Click but adds the First_Open flag. btnOpenRecord routes here.
        /// </summary>
        protected void btnOpen_Click(object sender, EventArgs e)
        {
            if (ContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }
            sWBBJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_WBBJDID"].ToString().Trim();
            sXLBJDID = XLBJDUtils.FetEmptyStr(ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_BJDID"].ToString().Trim());

            #region 打开报价单明细列表
            string sBJRQ = PageParam.GetRTrimString("BJRQ");
            string sBJFLID = PageParam.GetRTrimString("BJFLID");
            string sBJDID = PageParam.GetRTrimString("BJDID");
            string sJGBID = PageParam.GetRTrimString("JGBID");
            string sJGCIDS = PageParam.GetRTrimString("JGCIDS");
            string sBJLY = PageParam.GetRTrimString("BJLY");
            string sXSQYID = PageParam.GetRTrimString("XSQYID");
            string sPJLX = PageParam.GetRTrimString("PJLX");
            string sFKQXNR = PageParam.GetRTrimString("FKQXNR");
            string sSYDWID = PageParam.GetRTrimString("SYDWID");
            string sHSBZ = PageParam.GetRTrimString("HSBZ");
            string sJCLLX = PageParam.GetRTrimString("JCLLX");
            string sLJJCLLX = PageParam.GetRTrimString("LJJCLLX");

            string sNeedUpdBJDHQCLCB = PageParam.GetRTrimString("NeedUpdBJDHQCLCB");
            string sBJDHQLY = PageParam.GetRTrimString("BJDHQLY");
            string sTBJCLID = PageParam.GetRTrimString("TBJCLID");
            string sLBJCLID = PageParam.GetRTrimString("LBJCLID");
            string sTJ = PageParam.GetRTrimString("TJ");
            string sLJ = PageParam.GetRTrimString("LJ");
            string sCPBJMRXSWS = PageParam.GetRTrimString("CPBJMRXSWS");
            string sYXLRBJCP = PageParam.GetRTrimString("YXLRBJCP");


            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "CableExternalQuoteDetailList.aspx";
            pageParams.AddString("BJRQ", sBJRQ);
            pageParams.AddString("BJFLID", sBJFLID);
            pageParams.AddString("BJDID", sBJDID);
            pageParams.AddString("JGBID", sJGBID);
            pageParams.AddString("JGCIDS", sJGCIDS);
            pageParams.AddString("BJLY", sBJLY);
            pageParams.AddString("XSQYID", sXSQYID);
            pageParams.AddString("PJLX", sPJLX);
            pageParams.AddString("FKQXNR", sFKQXNR);
            pageParams.AddString("SYDWID", sSYDWID);
            pageParams.AddString("HSBZ", sHSBZ);
            pageParams.AddString("JCLLX", sJCLLX);
            pageParams.AddString("LJJCLLX", sLJJCLLX);
            pageParams.AddString("NeedUpdBJDHQCLCB", sNeedUpdBJDHQCLCB);
            pageParams.AddString("BJDHQLY", sBJDHQLY);
            pageParams.AddString("TBJCLID", sTBJCLID);
            pageParams.AddString("LBJCLID", sLBJCLID);
            pageParams.AddString("TJ", sTJ);
            pageParams.AddString("LJ", sLJ);
            pageParams.AddString("CPBJMRXSWS", sCPBJMRXSWS);
            pageParams.AddString("YXLRBJCP", sYXLRBJCP);

            pageParams.AddString("WBBJDID", sWBBJDID);
            pageParams.AddString("SELBJDID", sXLBJDID);

            // This extended First_Open parameter is the only difference from btnOpenDetail_Click.
            pageParams.AddExtString("First_Open", "First_Open");
            pageParams.AddString("txtOpen", txtOpen.ClientID);

            OpenDialogClickBtn(pageParams, btnAutoClose.ClientID);

            #endregion
        }

        /// <summary>
        /// Opens the batch created by the last copy-content import, found through the stamp in
        /// txtTimeSpan. Nothing opens when the stamp is empty or no batch matches.
        /// </summary>
        protected void btnOpenDetailByContent_Click(object sender, EventArgs e)
        {
            if (!txtTimeSpan.Value.Trim().Equals(""))
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);

                sql.Clear();
                // ComplementXLWBBJDML writes DRSJ from the stamp's time part and WHRID from the
                // session user, so these two values find the new header row.
                sql.Add("select XLWBBJDML_WBBJDID from XLWBBJDML  where  XLWBBJDML_DRSJ = :pDRSJ and XLWBBJDML_WHRID = :pWHRID");
                // Stamp 'U01|t' splits into [U01, t]: index 0 is the user id and index 1 is the
                // time.
                sql.ParamByName("pWHRID").Value = txtTimeSpan.Value.Split('|')[0];
                sql.ParamByName("pDRSJ").Value = CMISproConvert.StrToDateTime(txtTimeSpan.Value.Split('|')[1]);
                DataSet ds = db.OpenDataSet(sql);
                // Only the first matching row is used. No match means the import saved nothing, so
                // the handler returns without opening a dialog.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    sWBBJDID = ds.Tables[0].Rows[0][0].ToString().Trim();
                }
                else
                    return;

                // On this path the quotation id comes from the page parameter, not from a grid
                // row.
                sXLBJDID = XLBJDUtils.FetEmptyStr(PageParam.GetRTrimString("BJDID"));

                #region 打开报价单明细列表
                string sBJRQ = PageParam.GetRTrimString("BJRQ");
                string sBJFLID = PageParam.GetRTrimString("BJFLID");
                string sBJDID = PageParam.GetRTrimString("BJDID");
                string sJGBID = PageParam.GetRTrimString("JGBID");
                string sJGCIDS = PageParam.GetRTrimString("JGCIDS");
                string sBJLY = PageParam.GetRTrimString("BJLY");
                string sXSQYID = PageParam.GetRTrimString("XSQYID");
                string sPJLX = PageParam.GetRTrimString("PJLX");
                string sFKQXNR = PageParam.GetRTrimString("FKQXNR");
                string sSYDWID = PageParam.GetRTrimString("SYDWID");
                string sHSBZ = PageParam.GetRTrimString("HSBZ");
                string sJCLLX = PageParam.GetRTrimString("JCLLX");
                string sLJJCLLX = PageParam.GetRTrimString("LJJCLLX");

                string sNeedUpdBJDHQCLCB = PageParam.GetRTrimString("NeedUpdBJDHQCLCB");
                string sBJDHQLY = PageParam.GetRTrimString("BJDHQLY");
                string sTBJCLID = PageParam.GetRTrimString("TBJCLID");
                string sLBJCLID = PageParam.GetRTrimString("LBJCLID");
                string sTJ = PageParam.GetRTrimString("TJ");
                string sLJ = PageParam.GetRTrimString("LJ");
                string sCPBJMRXSWS = PageParam.GetRTrimString("CPBJMRXSWS");
                string sYXLRBJCP = PageParam.GetRTrimString("YXLRBJCP");


                TPageParams pageParams = new TPageParams();
                pageParams.UrlPath = "CableExternalQuoteDetailList.aspx";
                pageParams.AddString("BJRQ", sBJRQ);
                pageParams.AddString("BJFLID", sBJFLID);
                pageParams.AddString("BJDID", sBJDID);
                pageParams.AddString("JGBID", sJGBID);
                pageParams.AddString("JGCIDS", sJGCIDS);
                pageParams.AddString("BJLY", sBJLY);
                pageParams.AddString("XSQYID", sXSQYID);
                pageParams.AddString("PJLX", sPJLX);
                pageParams.AddString("FKQXNR", sFKQXNR);
                pageParams.AddString("SYDWID", sSYDWID);
                pageParams.AddString("HSBZ", sHSBZ);
                pageParams.AddString("JCLLX", sJCLLX);
                pageParams.AddString("LJJCLLX", sLJJCLLX);
                pageParams.AddString("NeedUpdBJDHQCLCB", sNeedUpdBJDHQCLCB);
                pageParams.AddString("BJDHQLY", sBJDHQLY);
                pageParams.AddString("TBJCLID", sTBJCLID);
                pageParams.AddString("LBJCLID", sLBJCLID);
                pageParams.AddString("TJ", sTJ);
                pageParams.AddString("LJ", sLJ);
                pageParams.AddString("CPBJMRXSWS", sCPBJMRXSWS);
                pageParams.AddString("YXLRBJCP", sYXLRBJCP);

                pageParams.AddString("WBBJDID", sWBBJDID);
                pageParams.AddString("SELBJDID", sXLBJDID);

                pageParams.AddExtString("First_Open", "First_Open");
                pageParams.AddString("txtOpen", txtOpen.ClientID);

                OpenDialogClickBtn(pageParams, btnAutoClose.ClientID);

                #endregion
            }
        }

        /// <summary>
        /// Opens the selected batch only when txtSource has been set to OPEN.
        /// </summary>
        protected void btnOpenRecord_Click(object sender, EventArgs e)
        {
            if (txtSource.Value.Trim().Equals("OPEN"))
                btnOpen_Click(null, null);
        }

        /// <summary>
        /// Reached through CallBackOpenMXFun once the copy-content dialog closes.
        /// </summary>
        protected void btnOpenFZR_Click(object sender, EventArgs e)
        {
            btnOpenDetailByContent_Click(null, null);
        }

        /// <summary>
        /// Runs when a detail dialog returns. Any txtOpen value other than CLOSE keeps this window
        /// open.
        /// </summary>
        protected void btnAutoClose_Click(object sender, EventArgs e)
        {
            if (txtOpen.Value.Trim().Equals("CLOSE"))
            {
                CloseWindow();
            }
        }

        /// <summary>
        /// Deletes the selected batch after confirmation. With no quotation id it deletes after the
        /// confirm. With a quotation id it first refuses if XLXSBJDMX already holds details
        /// imported from this batch.
        /// </summary>
        protected void btnDeleteImport_Click(object sender, EventArgs e)
        {
            if (ContentGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择处理记录！");
                return;
            }
            sWBBJDID = ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_WBBJDID"].ToString().Trim();
            sXLBJDID = XLBJDUtils.FetEmptyStr(ContentGrid.DataKeys[ContentGrid.SelectedIndex]["XLWBBJDML_BJDID"].ToString().Trim());

            string sNoteMarks = "";
            string sSQL = "";

            //如果报价单ID为空
            if (sXLBJDID.Trim().Equals(""))
            {
                Confirm.Register("IsQD", "是否确认删除导入内容？");
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                    return;
                }
                if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return;
                }
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }

                #region 删除self table外报价单、报价单明细和内容导入记录
                // When the call returns false, sNoteMarks carries the reason, which is shown.
                if (!XLWBBJDUtils.DeleteXLWBBJD(sWBBJDID, sXLBJDID, out sNoteMarks))
                {
                    ShowMessage(sNoteMarks);
                }
                #endregion

            }
            //如果报价单ID不为空，则确保报价单明细没有导入
            else
            {
                // 'top 1' is enough because only the existence of a matching detail row matters.
                sSQL = "select top 1 XLXSBJDMX_BJDID from XLXSBJDMX   where 1 = 1  and XLXSBJDMX_WBBJDID= :pWBBJDID   and XLXSBJDMX_BJDID= :pBJDID ";
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);
                sql.Clear();
                sql.Add(sSQL);
                sql.ParamByName("pWBBJDID").Value = sWBBJDID;
                sql.ParamByName("pBJDID").Value = sXLBJDID;
                // Any detail row tied to both ids blocks the delete before the user is even asked.
                if (db.OpenDataSet(sql).Tables[0].Rows.Count > 0)
                {
                    ShowMessage("已经导入报价单，不允许删除！");
                    return;
                }

                Confirm.Register("IsQD", "是否确认删除导入内容？");
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                    return;
                }
                if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return;
                }
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }
                #region 删除self table明细， table主表， self table主表，和内容导入记录
                if (!XLWBBJDUtils.DeleteXLWBBJD(sWBBJDID, sXLBJDID, out sNoteMarks))
                {
                    ShowMessage(sNoteMarks);
                }
                #endregion
            }

            // Reloads the grid whether or not DeleteXLWBBJD succeeded. It is not reached while the
            // confirm is pending or after an N answer.
            btnCallBack_Click(null, null);

        }

        /// <summary>
        /// Reuses the paging handler to rebuild the query, clear the selection and rebind.
        /// </summary>
        protected void btnCallBack_Click(object sender, EventArgs e)
        {
            moduleGV_PageIndexChanging(null, null);
        }

        /// <summary>
        /// A double-click acts like btnOpenDetail.
        /// </summary>
        protected void ContentGrid_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            btnOpenDetail_Click(null, null);
        }
        #endregion 
 
        #region 其他函数
        /// <summary>
        /// Lists import headers for the current quotation that came from source 'BJWL', ordered by
        /// batch id. It also adds pBJDID to entity.Param, so it must run before each bind that uses
        /// this SQL.
        /// </summary>
        private string GetQuerySql()
        {
            StringBuilder sSql = new StringBuilder();
            sSql.AppendLine("SELECT XLWBBJDML_WBBJDID,XLWBBJDML_BJDID,XLWBBJDML_WBBJDMC,XLWBBJDML_EXCEL,XLWBBJDML_SHEET,XLWBBJDML_DRSJ,");
            sSql.AppendLine("  XLWBBJDML_WHR,XLWBBJDML_WHSJ ");
            sSql.AppendLine("  from XLWBBJDML ");
            sSql.AppendLine("      where 1=1 ");
            // ComplementXLWBBJDML writes 'BJWL' as well, so copy-content batches appear in this
            // list.
            sSql.AppendLine("  and XLWBBJDML_SJLY = 'BJWL' ");
            sSql.AppendLine("  and XLWBBJDML_BJDID =:pBJDID ");
            this.entity.Param.Add("pBJDID", sXLBJDID);
            sSql.AppendLine("  order by XLWBBJDML_WBBJDID ");

            return sSql.ToString();
        }

        #region 打开报表，选择数据源
        //点击打开报表控件的菜单后，打开选择数据
        protected void OpenBB(string sBJDID, string sTimeSpan)
        {
            // Builds the design dialog. sRun loads a compressed template into the ActiveXBBForBBYS
            // designer, and sSave is the script the designer runs on save, which posts the edited
            // report back here. sWizard and sReportWizard are passed empty.
            string sWizard = "";
            string sSave = "";
            string sReportWizard = "";
            string sRep = "";
            
            //报表设计器自带的数据基础
            string sReportString = @"<?xml version=""1.0"" encoding=""GB2312""?><Report Version=""1.3"" Name=""新报表"" Created=""2015-08-20 08:59:13"" Modified=""2015-08-20  08:59:13"" PaperWidth=""8268"" PaperHeight=""11693"" RowCount=""1"" ColumnCount=  ""9""><DataSets></DataSets><Variables></Variables><AliasList></AliasList><Images></Images><Rows></Rows><Columns><Column Column=""4"" Width=  ""1271""/></Columns><Cells><Style Type=""A"" DisplayFormat="""" FontName=""宋体"" FontSize=""9"" FontColor=""#000000"" FontBold=""N""   FontItalic=""N"" FontUnderline=""N"" FontStrikeout=""N"" LeftBorderStyle=""0"" LeftBorderColor=""#000000"" LeftBorderWidth=""0""   TopBorderStyle=""0"" TopBorderColor=""#000000"" TopBorderWidth=""0"" RightBorderStyle=""0"" RightBorderColor=""#000000"" RightBorderWidth=  ""0"" BottomBorderStyle=""0"" BottomBorderColor=""#000000"" BottomBorderWidth=""0"" DiagLT2RBStyle=""0"" DiagLT2RBColor=""#000000""   DiagLT2RBWidth=""0"" DiagLB2RTStyle=""0"" DiagLB2RTColor=""#000000"" DiagLB2RTWidth=""0"" Color=""#FFFFFF"" Transparent=""N"" Pattern=""1""   PatternColor=""#000000"" HAlignment=""A"" VAlignment=""C"" LeftMargin=""39"" TopMargin=""39"" RightMargin=""39"" BottomMargin=""39""   ThreePartText=""N"" TextControl=""C"" LineSpace=""1"" Locked=""N"" Preview=""Y"" Print=""Y"" SmallFontWordWrap=""N"" FormatFont=""N""><Cell Row=""0"" Column=""0"" Name=""新报表""/></Style>  <Style FontSize=""12"" FontBold=""Y"" HAlignment=""C""><Cell Row=""1"" Column=""1"" Value=""物料编码""/> 	 <Cell Row=""1"" Column=""2"" Value=""计量单位""/> 	 <Cell Row=""1"" Column=""3"" Value=""报价数量""/>  </Style></Cells></Report> ";
            
            // The template has a bold row 1 whose cells in columns 1 to 3 carry the captions 物料编码,
            // 计量单位 and 报价数量. Data entered below them, from row 2 on, is what ReadBBYS reads.
            byte[] b = new byte[0];

            // Encoding.Default here and in ReadBBYS must match so the bytes decode back to the
            // same text. The bytes are zlib-compressed and Base64-encoded to fit in a script
            // string.
            b = System.Text.Encoding.Default.GetBytes(sReportString);
            byte[] zlibB = new byte[0];
            zlibB = ZlibCompress.CompressBytes(b);
            sRep = Convert.ToBase64String(zlibB);

            try
            {
                // Base64 output uses only letters, digits, '+', '/' and '=', so it can sit inside
                // the single-quoted script literal.
                string sRun = string.Format("document.all.ActiveXBBForBBYS.OperationType = 'DesignReport';document.all.ActiveXBBForBBYS.EncodedReport = '{0}';", sRep);


                // Runs in the dialog when the designer raises OnSave. It posts BBYS, BJDID and
                // TimeSpan to this page, whose Page_Load passes them to ReadBBYS. When the request
                // completes, it clicks btnCallBack in the owner window and closes the dialog. It
                // only alerts on a timeout or abort.
                string sCallbackScript = " <script language='JavaScript' for='ActiveXBBForBBYS' event='OnSave'>" +
                   "  function AddPostParam1(sParamsPref, sParamName, sParamValue) " +
                    " { " +
                        " if (sParamsPref.length > 0) " +
                        " sParamsPref += '&'; " +
                        " return sParamsPref + encodeURIComponent(sParamName) + '=' + " +
                        " encodeURIComponent(sParamValue); " +
                        " } " +
                        " function ShowCodeClassDialog1(executor, eventArgs) " +
                        " { " +
                   "        top._GT_CURRENT.owner.document.getElementById('ctl00_CPHButton_btnCallBack').click();" + //刷新界面
                    "    top._GT_CURRENT.owner.GT_MinWindow._close();" +
                    " if (executor.get_responseAvailable()) " +
                       " { " +


                       " } else { " +
                   " if (executor.get_timedOut()) " +
                    " { " +
                        " alert('连接超时！');" +
                   " } else if (executor.get_aborted()) " +
                       " { " +
                           " alert('操作被终止！'); " +
                        " }" +
                    " } " +
                        " } " +
                        " function SaveBB(sBBYS) " +
                        " { " +
                     " var sParams = ''; " +
                     " sParams = AddPostParam1(sParams, 'BBYS', sBBYS); " +
                     " sParams = AddPostParam1(sParams, 'BJDID', '" + sBJDID + @"'); " +
                     " sParams = AddPostParam1(sParams, 'TimeSpan', '" + sTimeSpan + @"'); " +
                     " var wRequest = " +
                     " new Sys.Net.WebRequest(); " +
                     " wRequest.set_url('../../components/N_XLXSBJ/CableMaterialImportList.aspx'); " +
                     " wRequest.set_httpVerb('POST'); " +
                     " wRequest.set_body(sParams); " +
                        " wRequest.add_completed(ShowCodeClassDialog1); " +
                        " wRequest.invoke(); " +
                        " } " +
                        " SaveBB(ActiveXBBForBBYS.EncodedReport); " +
                        " </script> " +
                         " ";

                sSave = sCallbackScript;

                TPageParams pageParams = new TPageParams();
                pageParams.Title = "复制内容导入";
                pageParams.UrlPath = "../N_MODEL/Dialog/BBYS_YSSJ.aspx";
                pageParams.AddString("BBLink", "Y");
                pageParams.AddExtString("sRun", sRun.Trim());
                pageParams.AddExtString("Save", sSave);
                pageParams.AddExtString("Wizard", sWizard);
                pageParams.AddExtString("ReportWizard", sReportWizard);
                pageParams.AddString("FormTitle", "报表样式");

                // CallBackOpenMXFun runs when the dialog returns and clicks btnOpenFZR, which
                // opens the batch just imported.
                string sCallbackFunc = "function CallBackOpenMXFun() {"
                    + "document.getElementById('" + btnOpenFZR.ClientID.ToString() + "'" + ")" + ".click(); }";

                OpenFuncModuleDialogWithCallBack(100210034,
                    pageParams, "CallBackOpenMXFun", sCallbackFunc);

            }
            catch
            {
                // Any exception while building or opening the dialog is shown as one generic
                // failure message.
                ShowMessage("打开报表失败！");
            }

        }


        //读取报表内容，用于自动导入报价单明细
        public void ReadBBYS(string sRep, string sBJDID, string sTimeSpan)
        {
            //通过控件返回的报表格式中，可以读取GRID区域数据，再组织数据
            Dictionary<string, string> dicLMBH = new Dictionary<string, string>();
            // Maps the template's Column attribute to content columns: 1 to LMNR01, 2 to LMNR02, 3
            // to LMNR03. Cells in any other column are ignored.
            dicLMBH.Clear();
            dicLMBH.Add("1", "XLWBBJDNR_LMNR01");
            dicLMBH.Add("2", "XLWBBJDNR_LMNR02");
            dicLMBH.Add("3", "XLWBBJDNR_LMNR03");

            // Records which mapped columns got a value in the row being built, so the others can
            // be blanked before the insert.
            List<string> Rowlist = new List<string>();
            Rowlist.Clear();
            // Count of mapped columns, used to walk the keys '1' through '3'.
            int sLMCS = dicLMBH.Count;
            string sNR = "";
            string sRow = "";
            string sColum = "";
            string sValue = "";
            sBJDID = XLBJDUtils.FetEmptyStr(sBJDID);

            // Turns true after the first insert. Until then a new WBBJDID is generated, so every
            // row from one save shares a single batch id.
            bool IsFirst = false;
            string sWBBJDID = "";

            // Highest data row number seen. It is stored as the batch's last content row.
            double iRows = 0;
            // The stamp's time part becomes the batch import time. A stamp without '|' throws
            // here, before anything is written.
            string sDRSJ = sTimeSpan.Split('|')[1];

            // Reverses OpenBB's encoding: Base64 decode, zlib decompress, then Encoding.Default
            // text.
            byte[] b = System.Convert.FromBase64String(sRep);
            byte[] zlibB = new byte[0];
            zlibB = ZlibCompress.DecompressBytes(b);
            sNR = System.Text.Encoding.Default.GetString(zlibB, 0, zlibB.Length);

            // Blank content writes nothing and shows no message.
            if (!string.IsNullOrEmpty(sNR.Trim()))
            {
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sql = new SqlBuilder(db);
                try
                {
                    // All content inserts, the header work in ComplementXLWBBJDML and the commit
                    // sit in this try. Any exception rolls back and shows its message.
                    db.BeginTrans();

                    sql.Clear();

                    // One parameterised insert is reused for every row; only the parameter values
                    // change between executions.
                    sql.Add("insert into XLWBBJDNR(");
                    sql.Add("  XLWBBJDNR_BJDID, XLWBBJDNR_WBBJDID, XLWBBJDNR_DRHH, ");
                    sql.Add("  XLWBBJDNR_LMNR01, XLWBBJDNR_LMNR02, XLWBBJDNR_LMNR03, XLWBBJDNR_LMNR04, XLWBBJDNR_LMNR05, XLWBBJDNR_LMNR06,");
                    sql.Add("  XLWBBJDNR_LMNR07, XLWBBJDNR_LMNR08, XLWBBJDNR_LMNR09)");
                    sql.Add("values (:XLWBBJDNR_BJDID, :XLWBBJDNR_WBBJDID, :XLWBBJDNR_DRHH, ");
                    sql.Add("  :XLWBBJDNR_LMNR01, :XLWBBJDNR_LMNR02, :XLWBBJDNR_LMNR03, :XLWBBJDNR_LMNR04, :XLWBBJDNR_LMNR05, :XLWBBJDNR_LMNR06,");
                    sql.Add("  :XLWBBJDNR_LMNR07, :XLWBBJDNR_LMNR08, :XLWBBJDNR_LMNR09)");        

                    XmlDocument doc = new XmlDocument();
                    // With no resolver, external resources referenced by the posted XML are not
                    // fetched while loading.
                    doc.XmlResolver = null;
                    doc.LoadXml(sNR);
                    // Expects a root Report element with Cells children. Each child of Cells, a
                    // Style element, holds Cell elements with Row, Column and Value attributes.
                    XmlNode root = doc.SelectSingleNode("Report");
                    XmlNodeList nodeList = root.SelectNodes("Cells");
                    //循环处理
                    foreach (XmlNode node in nodeList)
                    {
                        //每一个cells结点都要读出数据
                        //列
                        for (int i = 0; i < node.ChildNodes.Count; i++)
                        {
                            XmlNode node2 = node.ChildNodes[i];

                            // Only style groups that contain cells are read.
                            if (node2.ChildNodes.Count > 0)
                            {
                                //行
                                //先读取Row
                                int j = 0;
                                //首条数据
                                for (; j < node2.ChildNodes.Count; j++)
                                {
                                    // Skips heading rows 0 and 1. The loop stops at the first cell
                                    // with Row 2 or more and keeps it as the pending cell.
                                    sRow = node2.ChildNodes[j].Attributes["Row"].Value.Trim();
                                    sColum = node2.ChildNodes[j].Attributes["Column"].Value.Trim(); 

                                    if (CMISproConvert.StrToFloat(sRow) >= 2)
                                    {
                                        sValue = node2.ChildNodes[j].Attributes["Value"].Value.Trim();
                                        break;
                                    }
                                }
                                #region
                                Rowlist.Clear();
                                // Steps past the pending cell. If no data cell was found, j
                                // already equals the count, so the next loop is skipped.
                                j = j + 1;
                                //继续数据
                                for (; j < node2.ChildNodes.Count; j++)
                                {
                                    //读到新行
                                    if (!sRow.Equals(node2.ChildNodes[j].Attributes["Row"].Value.Trim()))
                                    {
                                        #region 新行则生成记录

                                        // Row changed: the pending cell is the last cell of its
                                        // row, so it is stored and the row is flushed. Example
                                        // with cells (2,1,A),(2,2,M),(2,3,5),(3,1,B): reading
                                        // (2,2) and (2,3) only stores A and M. At (3,1), 5 goes to
                                        // LMNR03 and row 2 is inserted. After the loop, B is
                                        // flushed as row 3 with LMNR02 and LMNR03 blank.
                                        if (dicLMBH.ContainsKey(sColum))
                                        {
                                            sql.ParamByName(dicLMBH[sColum]).Value = sValue;
                                            Rowlist.Add(sColum);
                                        }
                                        if (!IsFirst)
                                        {
                                            // Runs only before the first insert; later rows reuse
                                            // the same batch id.
                                            sWBBJDID = XLWBBJDUtils.GetNewWBBJDID();
                                        }
                                        // Blanks mapped columns that had no cell in this row.
                                        // Otherwise the reused parameters would carry a value over
                                        // from the previous row.
                                        for (int k = 1; k <= sLMCS; k++)
                                        {
                                            if (!Rowlist.Contains(k.ToString().Trim()))
                                            {
                                                sql.ParamByName(dicLMBH[k.ToString().Trim()]).Value = "";
                                            }
                                        }
                                        sql.ParamByName("XLWBBJDNR_BJDID").Value = sBJDID;
                                        sql.ParamByName("XLWBBJDNR_WBBJDID").Value = sWBBJDID;
                                        // DRHH is the report row number; for example, Row '2'
                                        // gives 2.
                                        sql.ParamByName("XLWBBJDNR_DRHH").Value = CMISproConvert.StrToFloat(sRow);
                                        //语句执行
                                        db.ExecSQL(sql);
                                        //行的表
                                        Rowlist.Clear();
                                        IsFirst = true;
                                        #endregion   

                                    }
                                    else
                                    {
                                        // Same row: store the pending cell and keep reading.
                                        if (dicLMBH.ContainsKey(sColum))
                                        {
                                            sql.ParamByName(dicLMBH[sColum]).Value = sValue;
                                            Rowlist.Add(sColum);
                                        }
                                    }

                                    //储存上一次记录
                                    sRow = node2.ChildNodes[j].Attributes["Row"].Value.Trim();
                                    sColum = node2.ChildNodes[j].Attributes["Column"].Value.Trim();
                                    sValue = node2.ChildNodes[j].Attributes["Value"].Value.Trim();
                                }
                                //最后数据
                                if (CMISproConvert.StrToFloat(sRow) >= 2)
                                {
                                        // Flushes the last pending row of the group. A group whose
                                        // cells all sit in rows 0 or 1 leaves sRow below 2 and is
                                        // skipped.
                                        if (dicLMBH.ContainsKey(sColum))
                                        {
                                            sql.ParamByName(dicLMBH[sColum]).Value = sValue;
                                            Rowlist.Add(sColum);
                                        }
                                    if (!IsFirst)
                                    {
                                        sWBBJDID = XLWBBJDUtils.GetNewWBBJDID();
                                    }
                                    for (int k = 1; k <= sLMCS; k++)
                                    {
                                        if (!Rowlist.Contains(k.ToString().Trim()))
                                        {
                                            sql.ParamByName(dicLMBH[k.ToString().Trim()]).Value = "";
                                        }
                                    }
                                    sql.ParamByName("XLWBBJDNR_BJDID").Value = sBJDID;
                                    sql.ParamByName("XLWBBJDNR_WBBJDID").Value = sWBBJDID;
                                    sql.ParamByName("XLWBBJDNR_DRHH").Value = CMISproConvert.StrToFloat(sRow);
                                    //语句执行
                                    db.ExecSQL(sql);
                                    //行的表
                                    Rowlist.Clear();
                                    IsFirst = true;
                                    // Only this final flush updates iRows, so it holds the highest
                                    // last-row number across the groups.
                                    if (CMISproConvert.StrToFloat(sRow) > iRows)
                                    {
                                        iRows = CMISproConvert.StrToFloat(sRow);
                                    }
                                }
                                #endregion
                            }
                        }
                    }
                    //补充报价单主表
                    if (IsFirst)
                    {
                        // Header, columns and details are written only when at least one row was
                        // inserted, using the batch id shared by those rows.
                        ComplementXLWBBJDML(sWBBJDID, sBJDID, sDRSJ, iRows.ToString().Trim());
                    }

                    // Commits only after ComplementXLWBBJDML returns without throwing.
                    db.CommitTrans();
                }
                catch (Exception e)
                {
                    IsFirst = false;
                    db.RollbackTrans();
                    ShowMessage(e.Message);
                }
            }

        }

        //补充报价单主表
        private void ComplementXLWBBJDML(string sWBBJDID, string sXLBJDID, string sDateTime, string sRow)
        {
            // The batch name is a fixed prefix plus the user name and the current time.
            string sWBBJDMC = "复制内容导入：" + tSession.UserName + "-" + DateTime.Now.ToString().Trim();
            string sNoteMarks = "";

            // Column definitions for the header: LMBH 02 is 计量单位 and 03 is 报价数量. dicZDLMLX gives
            // each one the type code written to ZDLMLX. Column 01 gets no definition here.
            Dictionary<string, string> dicLMBH = new Dictionary<string, string>();
            dicLMBH.Clear();
            dicLMBH.Add("02", "计量单位");
            dicLMBH.Add("03", "报价数量");

            Dictionary<string, string> dicZDLMLX = new Dictionary<string, string>();
            dicZDLMLX.Clear();
            dicZDLMLX.Add("02", "4");
            dicZDLMLX.Add("03", "5");

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);

            sql.Clear();
            sql.Clear();
            // SJLY 'BJWL' makes the batch appear in GetQuerySql. Row 1 is both the first and last
            // heading row (LMHHS, LMHHZ). Content runs from row 2 to sRow; data in rows 2 to 5
            // gives NRHHZ 5. YCL is set to Y.
            sql.Add("insert into XLWBBJDML");
            sql.Add("     ( XLWBBJDML_BJDID,XLWBBJDML_WBBJDID,XLWBBJDML_SJLY,XLWBBJDML_WBBJDMC, ");
            sql.Add("       XLWBBJDML_LMHHS,XLWBBJDML_LMHHZ,XLWBBJDML_NRHHS,XLWBBJDML_NRHHZ, ");
            sql.Add("       XLWBBJDML_DRSJ,XLWBBJDML_YCL,XLWBBJDML_WHR,XLWBBJDML_WHRID,XLWBBJDML_WHSJ ) ");
            sql.Add(" values ");
            sql.Add("     ( :pXLBJDID,:pWBBJDID,'BJWL',:pWBBJDMC, ");
            sql.Add("       :pLMHHS,:pLMHHZ,:pNRHHS,:pNRHHZ, ");
            sql.Add("       :pDRSJ, :pYCL, :pWHR,:pWHRID,:pWHSJ ) ");
            sql.ParamByName("pXLBJDID").Value = sXLBJDID;
            sql.ParamByName("pWBBJDID").Value = sWBBJDID;
            sql.ParamByName("pWBBJDMC").Value = sWBBJDMC;
            sql.ParamByName("pLMHHS").Value = 1;
            sql.ParamByName("pLMHHZ").Value = 1;
            sql.ParamByName("pNRHHS").Value = 2; // 首内容行号
            sql.ParamByName("pNRHHZ").Value = CMISproConvert.StrToFloat(sRow);
            // Parsed from the same time text as the stamp, so btnOpenDetailByContent can match
            // DRSJ.
            sql.ParamByName("pDRSJ").Value = CMISproConvert.StrToDateTime(sDateTime);
            sql.ParamByName("pYCL").Value = "Y";
            sql.ParamByName("pWHR").Value = tSession.UserName;
            // WHRID is the other value btnOpenDetailByContent matches on.
            sql.ParamByName("pWHRID").Value = tSession.UserId;
            sql.ParamByName("pWHSJ").Value = DateTime.Now;

            db.ExecSQL(sql);

            sql.Clear();
            sql.Add("insert into XLWBBJDLM ( ");
            sql.Add("  XLWBBJDLM_BJDID,XLWBBJDLM_WBBJDID,XLWBBJDLM_LMBH,XLWBBJDLM_LMMC,XLWBBJDLM_ZDLMLX,XLWBBJDLM_WHR,XLWBBJDLM_WHRID,XLWBBJDLM_WHSJ) ");
            sql.Add("values ( ");
            sql.Add("  :pXLBJDID,:pWBBJDID,:pLMBH,:pLMMC,:pZDLMLX,:pWHR,:pWHRID,:pWHSJ) ");

            foreach (KeyValuePair<string, string> pair in dicLMBH)
            {
                sql.ParamByName("pXLBJDID").Value = sXLBJDID;
                sql.ParamByName("pWBBJDID").Value = sWBBJDID;
                // PadLeft keeps the keys at two digits; '02' and '03' are already two long and
                // pass unchanged.
                sql.ParamByName("pLMBH").Value = pair.Key.PadLeft(2, '0');
                sql.ParamByName("pLMMC").Value = pair.Value;
                sql.ParamByName("pZDLMLX").Value = dicZDLMLX[pair.Key];
                sql.ParamByName("pWHRID").Value = tSession.UserId;
                sql.ParamByName("pWHR").Value = tSession.UserName;
                // Column rows take the stamp time as their maintenance time, while the header row
                // uses the current time.
                sql.ParamByName("pWHSJ").Value = CMISproConvert.StrToDateTime(sDateTime);
                db.ExecSQL(sql);
            }

            //更新明细表
            XLWBBJDUtils.InsertBidMx(db, sql, sWBBJDID, sXLBJDID, tSession, ref sNoteMarks);
            // InsertBidMx reports problems through sNoteMarks. Throwing turns that into a rollback
            // and a message in ReadBBYS's catch.
            if (!sNoteMarks.Equals(""))
            {
                throw new Exception(sNoteMarks);
            }
        }
        #endregion
        #endregion
    }
}
