/*
 * Imports worksheets from an uploaded Excel file into the XLWBBJDML, XLWBBJDLM and XLWBBJDNR
 * tables, all inside one database transaction. Page_Load sets up the dialog and the upload
 * control. chkSheet_CheckedChanged lists the file's worksheets through OLE DB so the user can pick
 * some, and stores the file path in txtLastPath. btnQD_Click checks the heading row range and
 * reads each chosen sheet, or the whole file when no sheet is picked. It builds column headings
 * with ExcelColumnName and passes each sheet to ExecDRSQL, which splits the content rows into
 * batches and writes a directory row, heading rows and content rows for each batch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_WBBJDDRInfo :  SingleCardBase
    {
        /// <summary>
        /// Handed to the base class as CurEntity in Page_Load; the `as` cast leaves CurEntity null
        /// if the entity is not an EntityManager.
        /// </summary>
        private XLBJD_WBBJDDREntity entity = new XLBJD_WBBJDDREntity();

        /// <summary>
        /// Hides the base Master so the page can use MasterSingleCard members; the cast throws if
        /// the page runs under a different master type.
        /// </summary>
        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }

        #region 页面加载
        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // UMID is the same number ExecDRSQL passes to GetOption when it reads the batch size.
            this.UMID = 100860043;
            UMName = "外部线缆产品导入";
            base.CurMaster = Master;
            base.CurEntity = entity as EntityManager;

            //设置界面初始大小
            this.PageHeight = 180;
            this.PageWidth = 420;

            // Every toolbar button of the master is switched off, so the dialog is driven only by
            // its own confirm and cancel buttons.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            // ScriptTimeout is in seconds, so a long import may run for up to one hour before
            // ASP.NET stops the request.
            Server.ScriptTimeout = 60 * 60;
            //文件类型
            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.AppRoot;
            //文件类型限制
            if (AppRuntime.BitType == AppBitType.X86)
                fupdPost.Filter = "XLS";
            else
                fupdPost.Filter = "XLS,XLSX";

            // Runs on every request, postbacks included, after the upload control has been
            // configured.
            InitPage();

            Server.ScriptTimeout = 60 * 60;
            // On first load no sheet is chosen, so an import reads the whole file until the user
            // ticks chkSheet.
            if (!IsPostBack)
            {
                //第一页处理
                chkSheet.Checked = false;
                cbxSheetList.Enabled = false;
            }
        }
        #endregion

        #region  确认按钮触发
        /// <summary>
        /// 确认按钮触发
        /// </summary>
        protected void btnQD_Click(object sender, EventArgs e)
        {
            // A file must be uploaded before anything is read.
            if (fupdPost.FileName.Equals(""))
            {
                ShowMessage("请选择需要导入的文件！");
                return;
            }
            // txtLastPath holds the path the sheet list was built from. If the upload has since
            // changed and sheets are still selected, those names may not exist in the new file, so
            // the list is rebuilt from the new file and the import stops.
            if (!(txtLastPath.Value.Trim().Equals("")))
            {
                if ((fupdPost.FilePath != txtLastPath.Value) && (!(cbxSheetList.SelectedValue.Trim().Equals(""))))
                {
                    ShowMessage("导入文件已发生变化，请重新指定导入页面！");
                    this.chkSheet_CheckedChanged(null, null);
                    return;
                }
            }
            // txtHHS and RowEndBox are the first and last heading rows, counted from 1, so the
            // start must be at least 1 and no greater than the end.
            if (this.txtHHS.Value > this.RowEndBox.Value)
            {
                ShowMessage("栏目行号始不能大于止！");
                return;
            }
            if (this.txtHHS.Value <= 0)
            {
                this.ShowMessage("栏目行号始不能小于0！");
                return;
            }
            // Every sheet and every batch of this click is written through this one connection and
            // one transaction.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);

            try
            {
                dberp.BeginTrans();
                Dictionary<string, string> dicLMMC = new Dictionary<string, string>();
                // Taken once, so every directory row written in this click, across all sheets,
                // gets the same import time.
                string sDRSJ = System.DateTime.Now.ToString();
                // sHTBH stays empty unless the page was opened with an HTBH parameter. ExecDRSQL
                // writes the HTBH column only when it is non-empty.
                string sBJDID = this.PageParam.GetRTrimString("BJDID");
                string sHTBH = "";
                if (!(string.IsNullOrEmpty(this.PageParam.GetRTrimString("HTBH"))))
                {
                    sHTBH = this.PageParam.GetRTrimString("HTBH");
                }
                DataSet ds = null;
                string sFileName = null;
                string sSheetName = null;
                // An empty selection means the whole file is imported as one sheet. Otherwise
                // SelectedValue holds a comma-separated list of sheet names.
                if (cbxSheetList.SelectedValue.Trim().Equals(""))
                {
                    ds = new DataSet();
                    // 32-bit hosts read through XLBJDUtils.ReadFromExcelFile, matching the
                    // XLS-only filter set in Page_Load. Other hosts use ReadWJ, which throws if
                    // the read reports an error.
                    if (AppRuntime.BitType == AppBitType.X86)
                        ds = XLBJDUtils.ReadFromExcelFile(this.fupdPost.FilePath, false, "");
                    else
                        this.ReadWJ(this.fupdPost.FilePath, "", ref ds);
                    // Headings are built before DeleteInValidEmptyRow runs, so the heading row
                    // numbers refer to rows exactly as they were read.
                    ExcelColumnName(Convert.ToInt32(this.txtHHS.Value), Convert.ToInt32(this.RowEndBox.Value), ds, dicLMMC);
                    sFileName = this.fupdPost.FileName;
                    // The directory name needs a sheet name even when none was chosen, so the
                    // first sheet the OLE DB provider lists is used.
                    sSheetName = this.GetDefaultSheetName(this.fupdPost.FilePath);
                    XLWBBJDUtils.DeleteInValidEmptyRow(ref ds);
                    ExecDRSQL(dberp, sSQL, ds, dicLMMC, sBJDID, sHTBH, sDRSJ, sFileName, sSheetName);
                }
                else
                {
                    // Each sheet is read and written on its own. dicLMMC is shared, but
                    // ExcelColumnName clears it, so it always holds the current sheet's headings.
                    foreach (string sSheetItem in cbxSheetList.SelectedValue.Split(','))
                    {
                        ds = new DataSet();
                        if (AppRuntime.BitType == AppBitType.X86)

                            ds = XLBJDUtils.ReadFromExcelFile(this.fupdPost.FilePath, false, sSheetItem);
                        else
                            this.ReadWJ(this.fupdPost.FilePath, sSheetItem, ref ds);
                        ExcelColumnName(Convert.ToInt32(this.txtHHS.Value), Convert.ToInt32(this.RowEndBox.Value), ds, dicLMMC);
                        sFileName = this.fupdPost.FileName;
                        sSheetName = sSheetItem;
                        XLWBBJDUtils.DeleteInValidEmptyRow(ref ds);
                        ExecDRSQL(dberp, sSQL, ds, dicLMMC, sBJDID, sHTBH, sDRSJ, sFileName, sSheetName);
                    }
                }
                // Commit happens only after every sheet succeeds. A failure in any sheet,
                // including ExcelColumnName's 60-column limit or a read error, falls to the catch
                // and undoes all of them.
                dberp.CommitTrans();
                this.ShowMessage("导入成功！");
                CloseWindow();
                // The script clicks the opener's button named by the btnCallBack page parameter so
                // the caller can refresh, then closes this dialog.
                var sc1 = new DialogOperationScript(this);
                sc1.ClickOwnerButton(PageParam.GetRTrimString("btnCallBack"));
                sc1.CloseSelf();
                sc1.Execute();
            }
            catch (Exception ex)
            {
                // The exception text becomes the user's message; nothing from this click stays in
                // the database.
                dberp.RollbackTrans();
                this.ShowMessage(ex.Message);
            }
        }
        #endregion

        #region 取消按钮触发
        /// <summary>
        /// 取消按钮触发
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Leaves without touching the database.
            CloseWindow();
        }
        #endregion

        #region 指定页签事件
        /// <summary>
        /// 指定页签事件
        /// </summary>
        protected void chkSheet_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking loads the sheet names of the current upload. Unticking clears them, so the
            // next import reads the whole file.
            if (chkSheet.Checked)
            {
                if (fupdPost.FileName.Equals(""))
                {
                    ShowMessage("请选择需要导入的文件！");
                    chkSheet.Checked = false;
                    return;
                }
                else
                {
                    // The list is emptied first so names from an earlier file do not remain.
                    cbxSheetList.Enabled = true;
                    cbxSheetList.ClearItems();
                    cbxSheetList.SelectedValue = "";
                    // The schema query lists worksheets (and named ranges) as TABLE rows of the
                    // workbook opened through OLE DB.
                    string aConnStr = GetConnString(this.fupdPost.FilePath);
                    OleDbConnection conn = new OleDbConnection(aConnStr);
                    conn.Open();

                    DataTable table = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables,
                        new object[] { null, null, null, "TABLE" });
                    string sTableName;
                    // table.Rows[0].Table is table itself. With exactly one sheet that sheet is
                    // selected automatically; with several, nothing is selected until the user
                    // picks.
                    if (table.Rows[0].Table.Rows.Count == 1)
                    {
                        sTableName = table.Rows[0].Table.Rows[0]["TABLE_NAME"].ToString().Trim();
                        // OLE DB quotes names containing spaces and ends sheet names with "$". For
                        // example, 'My Sheet$' becomes My Sheet$ and then My Sheet, the form the
                        // readers take.
                        if (sTableName.StartsWith("'") && sTableName.EndsWith("'"))
                        {
                            sTableName = sTableName.TrimStart('\'').TrimEnd('\'');
                        }
                        if (sTableName.EndsWith("$"))
                        {
                            sTableName = sTableName.TrimEnd('$');
                        }
                        cbxSheetList.Items.Add(new ListItem(sTableName, sTableName));
                        cbxSheetList.SelectedValue = sTableName;
                    }
                    else
                    {
                        // Same clean-up as the single-sheet case, applied to each row, without
                        // selecting any item.
                        for (int i = 0; i < table.Rows[0].Table.Rows.Count; i++)
                        {
                            sTableName = table.Rows[0].Table.Rows[i]["TABLE_NAME"].ToString().Trim();
                            if (sTableName.StartsWith("'") && sTableName.EndsWith("'"))
                            {
                                sTableName = sTableName.TrimStart('\'').TrimEnd('\'');
                            }
                            if (sTableName.EndsWith("$"))
                            {
                                sTableName = sTableName.TrimEnd('$');
                            }
                            cbxSheetList.Items.Add(new ListItem(sTableName, sTableName));
                        }
                    }

                    if (conn.State == ConnectionState.Open)
                    {
                        conn.Dispose();
                        conn = null;
                    }
                    // Recorded so btnQD_Click can tell whether the file changed after the list was
                    // built.
                    txtLastPath.Value = fupdPost.FilePath;
                    FormAreaUpdate();
                }
            }
            else
            {
                // Leaves SelectedValue empty, which btnQD_Click treats as "import the whole file".
                cbxSheetList.ClearItems();
                cbxSheetList.SelectedValue = "";
                cbxSheetList.Enabled = false;
                FormAreaUpdate();
            }
        }
        #endregion

        #region  得到连接字符
        /// <summary>
        /// 得到连接字符
        /// </summary>
        private string GetConnString(string sPath)
        {
            // The provider follows the same 32-bit test as the upload filter, so the connection
            // can open any file type the filter lets through.
            string aConnStr;
            // Jet 4.0 opens only XLS and is used on 32-bit. ACE 12.0 is used otherwise, with the
            // "Excel 12.0" extended property, which also reads XLSX.
            if (AppRuntime.BitType == AppBitType.X86)
            {
                aConnStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sPath +
                        ";Extended Properties=Excel 8.0;";
            }
            else
            {
                aConnStr = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + sPath +
                    ";Extended Properties=Excel 12.0;";
            }
            return aConnStr;
        }
        #endregion

        #region 解析并导入数据库
        /// <summary>
        /// 解析并导入数据库
        /// </summary>
        private void ExecDRSQL(TDatabase dberp, SqlBuilder sSQL, DataSet ds, Dictionary<string, string> dicLMMC, string sBJDID, string sHTBH, string sDRSJ, string sFileName, string sSheetName)
        {
            // Rows after the last heading row are content. For example, 250 rows with headings
            // ending at row 2 give 248 content rows.
            int iZTS = ds.Tables[0].Rows.Count - CMISproConvert.StrToInt(this.RowEndBox.Value.ToString());
            // The batch size comes from option BJU069 of this page's module. A zero value makes
            // the next division throw, which rolls back the import.
            int iPageSize = CMISproConvert.StrToInt(GetOption(100860043, "BJU069"));
            // Ceiling division: 248 rows with a batch size of 100 give 2 full batches plus a
            // remainder of 48, so 3 batches. Zero or fewer content rows give 0 batches, and
            // nothing is written for the sheet.
            int iFs = iZTS / iPageSize;
            if (iZTS % iPageSize > 0) iFs++;

            // One group number, one above GetMaxXH's value for the column, is shared by all
            // batches of this sheet so they can be found together.
            int iMlfzh = CMISproDataBase.GetMaxXH("DBERP", "XLWBBJDML", "XLWBBJDML_MLFZH", "") + 1;

            // Each batch gets its own directory row, a full copy of the heading rows and its own
            // share of the content rows.
            for (int iNo = 1; iNo <= iFs; iNo++)
            {
                // The new id links this batch's directory, heading and content rows.
                string sWBBJDID = XLWBBJDUtils.GetNewWBBJDID();
                //插入目录
                sSQL.Clear();
                sSQL.Add("insert into XLWBBJDML");
                sSQL.Add("     ( XLWBBJDML_BJDID,XLWBBJDML_WBBJDID,XLWBBJDML_SJLY,XLWBBJDML_WBBJDMC,XLWBBJDML_MLFZH,XLWBBJDML_FS,XLWBBJDML_FSXH,XLWBBJDML_EXCEL,XLWBBJDML_SHEET, ");
                sSQL.Add("       XLWBBJDML_LMHHS,XLWBBJDML_LMHHZ,XLWBBJDML_NRHHS,XLWBBJDML_NRHHZ, ");
                // The HTBH column and its placeholder are added in the same condition, so the
                // column list and value list always match.
                if (!string.IsNullOrEmpty(sHTBH))
                {
                    sSQL.Add(" XLWBBJDML_HTBH, ");
                }
                sSQL.Add("       XLWBBJDML_DRSJ,XLWBBJDML_YCL, XLWBBJDML_WHR,XLWBBJDML_WHRID,XLWBBJDML_WHSJ ) ");
                sSQL.Add(" values ");
                sSQL.Add("     ( :pBJDID,:pWBBJDID,:pSJLY,:pWBBJDMC,:pMLFZH,:pFS,:pFSXH,:pEXCEL,:pSHEET, ");
                sSQL.Add("       :pLMHHS,:pLMHHZ,:pNRHHS,:pNRHHZ, ");
                if (!string.IsNullOrEmpty(sHTBH))
                {
                    sSQL.Add(" :pHTBH, ");
                    sSQL.ParamByName("pHTBH").Value = sHTBH;
                }
                sSQL.Add("       :pDRSJ, :YCL, :pWHR,:pWHRID,:pWHSJ ) ");

                sSQL.ParamByName("pBJDID").Value = sBJDID;
                sSQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                // The source marker is BJCP when a BJDID was passed in and XSHT otherwise.
                if (!(sBJDID.Trim().Equals("")))
                {
                    sSQL.ParamByName("pSJLY").Value = "BJCP";
                }
                else
                {
                    sSQL.ParamByName("pSJLY").Value = "XSHT";
                }
                // For example, file a.xls with sheet S1 gives the name a.xls【S1】, passed through
                // SubStringFunc with 100.
                string sWBBJDMC = sFileName + "【" + sSheetName + "】";
                sWBBJDMC = XLBJDUtils.SubStringFunc(sWBBJDMC, 100);
                string sSheetName1 = sFileName;
                sSheetName1 = XLBJDUtils.SubStringFunc(sSheetName1, 60);
                string sSheetName2 = sSheetName;
                sSheetName2 = XLBJDUtils.SubStringFunc(sSheetName2, 40);
                sSQL.ParamByName("pWBBJDMC").Value = sWBBJDMC;
                // A sheet that fits in one batch stores 0 for group, batch count and batch number.
                // Only split sheets get real values.
                if (iFs == 1)
                {
                    sSQL.ParamByName("pMLFZH").Value = 0; //只有一页
                    sSQL.ParamByName("pFS").Value = 0;//只有一页
                    sSQL.ParamByName("pFSXH").Value = 0;//只有一页
                }
                else
                {
                    sSQL.ParamByName("pMLFZH").Value = iMlfzh;
                    sSQL.ParamByName("pFS").Value = iFs;
                    sSQL.ParamByName("pFSXH").Value = iNo;
                }
                sSQL.ParamByName("pEXCEL").Value = sSheetName1;
                sSQL.ParamByName("pSHEET").Value = sSheetName;
                sSQL.ParamByName("pLMHHS").Value = this.txtHHS.Value;
                sSQL.ParamByName("pLMHHZ").Value = this.RowEndBox.Value;
                // Row range shown for the batch, counted like the heading rows. With headings
                // ending at 2 and a batch size of 100, batches cover 3–102, 103–202, and the last
                // one ends at 248 + 2 = 250.
                if (iNo < iFs)
                {
                    sSQL.ParamByName("pNRHHS").Value = this.RowEndBox.Value + 1 + (iPageSize) * (iNo - 1);
                    sSQL.ParamByName("pNRHHZ").Value = (iPageSize) * (iNo) + this.RowEndBox.Value;
                }
                else
                {
                    sSQL.ParamByName("pNRHHS").Value = this.RowEndBox.Value + 1 + (iPageSize) * (iNo - 1);
                    sSQL.ParamByName("pNRHHZ").Value = iZTS + this.RowEndBox.Value;
                }

                // Each new directory row is stored with YCL = "N".
                sSQL.ParamByName("YCL").Value = "N";
                sSQL.ParamByName("pDRSJ").Value = sDRSJ;
                sSQL.ParamByName("pWHR").Value = tSession.UserName;
                sSQL.ParamByName("pWHRID").Value = tSession.UserId;
                sSQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                dberp.ExecSQL(sSQL);
                //插入栏目
                sSQL.Clear();
                // The builder is cleared and reused. Parameters are set again on every pass before
                // each ExecSQL.
                sSQL.Add("insert into XLWBBJDLM ( ");
                sSQL.Add("  XLWBBJDLM_BJDID,XLWBBJDLM_WBBJDID,XLWBBJDLM_LMBH,XLWBBJDLM_LMMC,XLWBBJDLM_ZDLMLX,XLWBBJDLM_WHR,XLWBBJDLM_WHRID,XLWBBJDLM_WHSJ) ");
                sSQL.Add("values ( ");
                sSQL.Add("  :pBJDID,:pWBBJDID,:pLMBH,:pLMMC,:pZDLMLX,:pWHR,:pWHRID,:pWHSJ) ");

                // One heading row per dicLMMC entry; keys run "01", "02", … in column order,
                // matching the LMNR column numbers below.
                foreach (KeyValuePair<string, string> KV in dicLMMC)
                {
                    sSQL.ParamByName("pBJDID").Value = sBJDID;
                    sSQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                    sSQL.ParamByName("pLMBH").Value = KV.Key;
                    string sLMMC = KV.Value;
                    sLMMC = XLBJDUtils.SubStringFunc(sLMMC, 60);
                    sSQL.ParamByName("pLMMC").Value = sLMMC;
                    sSQL.ParamByName("pZDLMLX").Value = "";
                    sSQL.ParamByName("pWHRID").Value = this.tSession.UserId;
                    sSQL.ParamByName("pWHR").Value = this.tSession.UserName;
                    sSQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                    dberp.ExecSQL(sSQL);
                }
                //导入栏目内容，
                sSQL.Clear();
                // Content rows have 60 fixed value columns, which is why ExcelColumnName rejects
                // sheets with more than 60 columns.
                sSQL.Add("insert into XLWBBJDNR(");
                sSQL.Add("  XLWBBJDNR_BJDID, XLWBBJDNR_WBBJDID, XLWBBJDNR_DRHH, ");
                sSQL.Add("  XLWBBJDNR_LMNR01, XLWBBJDNR_LMNR02, XLWBBJDNR_LMNR03, XLWBBJDNR_LMNR04, XLWBBJDNR_LMNR05, XLWBBJDNR_LMNR06,");
                sSQL.Add("  XLWBBJDNR_LMNR07, XLWBBJDNR_LMNR08, XLWBBJDNR_LMNR09, XLWBBJDNR_LMNR10, XLWBBJDNR_LMNR11, XLWBBJDNR_LMNR12,");
                sSQL.Add("  XLWBBJDNR_LMNR13, XLWBBJDNR_LMNR14, XLWBBJDNR_LMNR15, XLWBBJDNR_LMNR16, XLWBBJDNR_LMNR17, XLWBBJDNR_LMNR18,");
                sSQL.Add("  XLWBBJDNR_LMNR19, XLWBBJDNR_LMNR20, XLWBBJDNR_LMNR21, XLWBBJDNR_LMNR22, XLWBBJDNR_LMNR23, XLWBBJDNR_LMNR24,");
                sSQL.Add("  XLWBBJDNR_LMNR25, XLWBBJDNR_LMNR26, XLWBBJDNR_LMNR27, XLWBBJDNR_LMNR28, XLWBBJDNR_LMNR29, XLWBBJDNR_LMNR30,");
                sSQL.Add("  XLWBBJDNR_LMNR31, XLWBBJDNR_LMNR32, XLWBBJDNR_LMNR33, XLWBBJDNR_LMNR34, XLWBBJDNR_LMNR35, XLWBBJDNR_LMNR36,");
                sSQL.Add("  XLWBBJDNR_LMNR37, XLWBBJDNR_LMNR38, XLWBBJDNR_LMNR39, XLWBBJDNR_LMNR40, XLWBBJDNR_LMNR41, XLWBBJDNR_LMNR42,");
                sSQL.Add("  XLWBBJDNR_LMNR43, XLWBBJDNR_LMNR44, XLWBBJDNR_LMNR45, XLWBBJDNR_LMNR46, XLWBBJDNR_LMNR47, XLWBBJDNR_LMNR48,");
                sSQL.Add("  XLWBBJDNR_LMNR49, XLWBBJDNR_LMNR50, XLWBBJDNR_LMNR51, XLWBBJDNR_LMNR52, XLWBBJDNR_LMNR53, XLWBBJDNR_LMNR54,");
                sSQL.Add("  XLWBBJDNR_LMNR55, XLWBBJDNR_LMNR56, XLWBBJDNR_LMNR57, XLWBBJDNR_LMNR58, XLWBBJDNR_LMNR59, XLWBBJDNR_LMNR60)");
                sSQL.Add("values (:XLWBBJDNR_BJDID, :XLWBBJDNR_WBBJDID, :XLWBBJDNR_DRHH, ");
                sSQL.Add("  :XLWBBJDNR_LMNR01, :XLWBBJDNR_LMNR02, :XLWBBJDNR_LMNR03, :XLWBBJDNR_LMNR04, :XLWBBJDNR_LMNR05, :XLWBBJDNR_LMNR06,");
                sSQL.Add("  :XLWBBJDNR_LMNR07, :XLWBBJDNR_LMNR08, :XLWBBJDNR_LMNR09, :XLWBBJDNR_LMNR10, :XLWBBJDNR_LMNR11, :XLWBBJDNR_LMNR12,");
                sSQL.Add("  :XLWBBJDNR_LMNR13, :XLWBBJDNR_LMNR14, :XLWBBJDNR_LMNR15, :XLWBBJDNR_LMNR16, :XLWBBJDNR_LMNR17, :XLWBBJDNR_LMNR18,");
                sSQL.Add("  :XLWBBJDNR_LMNR19, :XLWBBJDNR_LMNR20, :XLWBBJDNR_LMNR21, :XLWBBJDNR_LMNR22, :XLWBBJDNR_LMNR23, :XLWBBJDNR_LMNR24,");
                sSQL.Add("  :XLWBBJDNR_LMNR25, :XLWBBJDNR_LMNR26, :XLWBBJDNR_LMNR27, :XLWBBJDNR_LMNR28, :XLWBBJDNR_LMNR29, :XLWBBJDNR_LMNR30,");
                sSQL.Add("  :XLWBBJDNR_LMNR31, :XLWBBJDNR_LMNR32, :XLWBBJDNR_LMNR33, :XLWBBJDNR_LMNR34, :XLWBBJDNR_LMNR35, :XLWBBJDNR_LMNR36,");
                sSQL.Add("  :XLWBBJDNR_LMNR37, :XLWBBJDNR_LMNR38, :XLWBBJDNR_LMNR39, :XLWBBJDNR_LMNR40, :XLWBBJDNR_LMNR41, :XLWBBJDNR_LMNR42,");
                sSQL.Add("  :XLWBBJDNR_LMNR43, :XLWBBJDNR_LMNR44, :XLWBBJDNR_LMNR45, :XLWBBJDNR_LMNR46, :XLWBBJDNR_LMNR47, :XLWBBJDNR_LMNR48,");
                sSQL.Add("  :XLWBBJDNR_LMNR49, :XLWBBJDNR_LMNR50, :XLWBBJDNR_LMNR51, :XLWBBJDNR_LMNR52, :XLWBBJDNR_LMNR53, :XLWBBJDNR_LMNR54,");
                sSQL.Add("  :XLWBBJDNR_LMNR55, :XLWBBJDNR_LMNR56, :XLWBBJDNR_LMNR57, :XLWBBJDNR_LMNR58, :XLWBBJDNR_LMNR59, :XLWBBJDNR_LMNR60)");

                // Zero-based start index in the DataTable. Batch 1 starts at RowEndBox, the first
                // row after the headings. The last batch runs to the table's end and takes the
                // remainder.
                int iPageStar = CMISproConvert.StrToInt(this.RowEndBox.Value.ToString()) + (iNo - 1) * iPageSize;
                int iPageEnd = 0;
                if (iNo < iFs)
                    iPageEnd = iPageStar + iPageSize;
                else
                    iPageEnd = ds.Tables[0].Rows.Count;
                for (int n = iPageStar; n < iPageEnd; n++)
                {
                    sSQL.ParamByName("XLWBBJDNR_BJDID").Value = sBJDID;
                    sSQL.ParamByName("XLWBBJDNR_WBBJDID").Value = sWBBJDID;
                    // Stores the row number counted from 1. Index 2 is saved as 3, the same
                    // numbering used for the NRHHS/NRHHZ range.
                    sSQL.ParamByName("XLWBBJDNR_DRHH").Value = n + 1;

                    // All 60 parameters are set on every row so a value from an earlier row never
                    // carries over.
                    for (int l = 1; l <= 60; l++)
                    {
                        // Columns the sheet does not have get null instead of text.
                        if (l <= ds.Tables[0].Columns.Count)
                        {
                            string sLMNR = ds.Tables[0].Rows[n][l - 1].ToString().Trim();
                            // Line breaks inside a cell become spaces so each value stays on one
                            // line.
                            sLMNR = sLMNR.Replace("\n", " ").Replace("\r", " ");
                            // The first 12 columns are passed to SubStringFunc with 250, the rest
                            // with 60.
                            if (l <= 12)
                                sLMNR = XLBJDUtils.SubStringFunc(sLMNR, 250);
                            else
                                sLMNR = XLBJDUtils.SubStringFunc(sLMNR, 60);
                            // The column number is zero-padded to build the parameter name; for
                            // example, 7 gives XLWBBJDNR_LMNR07.
                            sSQL.ParamByName("XLWBBJDNR_LMNR" + l.ToString().Trim().PadLeft(2, '0')).Value = sLMNR;
                        }
                        else
                        {
                            sSQL.ParamByName("XLWBBJDNR_LMNR" + l.ToString().Trim().PadLeft(2, '0')).Value = null;
                        }
                    }
                    dberp.ExecSQL(sSQL);
                }
            }
        }
        #endregion

        #region 表头名字计算
        /// <summary>
        /// 表头名字计算
        /// </summary>
        public static void ExcelColumnName(int iLMHHS, int iLMHHZ, DataSet ds, Dictionary<string, string> dicLMMC)
        {
            // Builds one name per sheet column, keyed "01".."60", by joining the texts of heading
            // rows iLMHHS to iLMHHZ (counted from 1). Cleared first because the caller reuses the
            // dictionary for every sheet.
            dicLMMC.Clear();
            // Converted to zero-based row indexes. A start row past the table's end throws, and
            // btnQD_Click then rolls back.
            int iStar = iLMHHS - 1;
            int iEnd = iLMHHZ - 1;
            string sWH = "";

            // With heading rows "Size","" and "L","W", column 1 becomes SizeL and column 2 becomes
            // SizeW, because the blank top cell takes its left neighbour's text.
            for (int n = 0; n < ds.Tables[0].Columns.Count; n++)
            {
                sWH = "";
                // A blank cell in the first heading row takes the nearest non-blank text to its
                // left, as a merged heading spanning several columns would leave it.
                if (!ds.Tables[0].Rows[iStar][n].ToString().Trim().Equals(""))
                {
                    sWH = ds.Tables[0].Rows[iStar][n].ToString().Trim();
                }
                else
                {
                    for (int i = n; i >= 0; i--)
                    {
                        if (!ds.Tables[0].Rows[iStar][i].ToString().Trim().Equals(""))
                        {
                            sWH = ds.Tables[0].Rows[iStar][i].ToString().Trim();
                            break;
                        }
                    }
                }
                // Each later heading row adds its own text for the column when the cell is not
                // blank.
                for (int n2 = iStar + 1; n2 <= iEnd; n2++)
                {
                    if (!ds.Tables[0].Rows[n2][n].ToString().Trim().Equals(""))
                    {
                        sWH += ds.Tables[0].Rows[n2][n].ToString().Trim();
                    }
                    else
                    {
                        // For a blank lower cell, the walk goes left to the nearest non-blank cell
                        // in this row.
                        for (int i = n; i >= 0; i--)
                        {
                            if (!ds.Tables[0].Rows[n2][i].ToString().Trim().Equals(""))
                            {
                                // That text is appended only if the cell above it is blank, so it
                                // was the start of a merged sub-heading; otherwise nothing is
                                // added and the walk continues left.
                                if (ds.Tables[0].Rows[n2 - 1][i].ToString().Trim().Equals(""))
                                {
                                    sWH += ds.Tables[0].Rows[n2][i].ToString().Trim();
                                    break;
                                }
                            }
                        }
                    }
                }
                // A column with no heading text anywhere is named ColumnsN; for example, the third
                // column becomes Columns3.
                if (sWH.Equals(""))
                {
                    sWH = "Columns" + (n + 1).ToString().Trim();
                }

                // Reached at the 61st column, before it is added. The exception aborts the whole
                // import.
                if (n >= 60)
                {
                    throw new Exception(string.Format("最大仅支持60个栏目，请检查是否存在空白栏目，目前栏目数：{0}", n + 1));
                }
                dicLMMC.Add((n + 1).ToString().Trim().PadLeft(2, '0'), sWH);
            }


        }
        #endregion

        #region 读取XLS

        /// <summary>
        /// Reads one sheet, or the whole file when sSheetName is empty, into aDataExcel. Read
        /// errors come back as text and are turned into an exception.
        /// </summary>
        private void ReadWJ(string sPath, string sSheetName, ref DataSet aDataExcel)
        {
            string sErr = "";
            // sErr collects the reader's error text instead of an exception being thrown.
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), sSheetName, "", false, false, ref sErr);

            // Any error text, after trimming, stops the import through btnQD_Click's catch.
            if (!sErr.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！失败原因：" + sErr.Trim());
            }
        }
        #endregion

        #region 获取默认页签
        /// <summary>
        /// Returns a cell's text trimmed, with CRLF and LF line breaks removed.
        /// </summary>
        private string sGetCellTest(DataRow Row, int ColumnIndex)
        {
            return (Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", ""));
        }

        /// <summary>
        /// 获取默认页签
        /// </summary>
        private string GetDefaultSheetName(string sFilePath)
        {

            // Opens the workbook only to read its sheet list, then releases it.
            string aConnStr = GetConnString(sFilePath);
            OleDbConnection conn = new OleDbConnection(aConnStr);
            conn.Open();

            // Same schema query as chkSheet_CheckedChanged; only the first row is used.
            DataTable table = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables,
                new object[] { null, null, null, "TABLE" });
            string sTableName;
            sTableName = "";
            // The first listed name gets the same quote and "$" clean-up as the sheet list.
            if (table.Rows[0].Table.Rows.Count > 0)
            {
                sTableName = table.Rows[0].Table.Rows[0]["TABLE_NAME"].ToString().Trim();
                if (sTableName.StartsWith("'") && sTableName.EndsWith("'"))
                {
                    sTableName = sTableName.TrimStart('\'').TrimEnd('\'');
                }
                if (sTableName.EndsWith("$"))
                {
                    sTableName = sTableName.TrimEnd('$');
                }
            }

            // Disposing closes the connection, so OLE DB no longer holds the uploaded file open.
            if (conn.State == ConnectionState.Open)
            {
                conn.Dispose();
                conn = null;
            }
            return sTableName;
        }
        #endregion


    }
}
