/*
 * Imports an uploaded Excel workbook of cable material quotation lines into the database tables
 * for the quotation whose ID arrives as the page parameter BJDID. Page_Load configures the dialog
 * and the uploader. The confirm button reads the file into a DataSet, choosing a reader by process
 * bitness, and checks the first three column headers. Inside a single transaction, ExcelDRSQL then
 * writes one header row, two column-definition rows and one content row per spreadsheet row, and
 * calls XLWBBJDUtils.InsertBidMx. The sheet name is looked up separately through OLE DB. Any
 * exception rolls the transaction back and shows its message instead of closing the dialog.
 */
using BraraRia.N_MODEL.Opr;
using BraraRia.N_MODEL.Page;
using BraraRia;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPROAS;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.SYDic;
using BraraRia.N_MODEL.SYDS;
using BraraRia.N_WORKFLOW.QueryOptimize;
using BraraRia.N_CONTROL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_WBXLWLDRInfo : SingleCardBase
    {
        protected Table tbl1;
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected gtLabel lblWJ;
        protected gtAsyncFileUpload fupdPost;
        protected gtLabel GtLabel1;
        protected Label lblTitle;
        protected HiddenField txtLastPath;
        protected HiddenField txtReturn;

        /// <summary>
        /// Handed to the base class as CurEntity on every load.
        /// </summary>
        private XLBJD_WBXLWLDREntity entity = new XLBJD_WBXLWLDREntity();
        /// <summary>
        /// Casts Page.Master, so the page throws InvalidCastException if it is hosted under any
        /// other master page type.
        /// </summary>
        public MasterSingleCard Master { get { return ((MasterSingleCard)Page.Master); } }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860073;
            UMName = "按线缆物料导入";
            CurMaster = this.Master;
            CurEntity = ((EntityManager)entity);
            PageHeight = 180;
            PageWidth = 420;

            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            // Allows one request up to 3600 seconds, since a whole workbook is read and inserted
            // row by row within one postback.
            Server.ScriptTimeout = 3600;
            // Keeps uploads in temporary storage and accepts only XLS and XLSX, the formats the
            // OLE DB providers chosen in GetConnString can open.
            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.Temp;
            fupdPost.Filter = "XLS,XLSX";
            InitPage();
        }

        // 确定
        protected void btnQD_Click(object sender, EventArgs e)
        {
            // FilePath stays empty until the asynchronous uploader has received a file, so nothing
            // is read or written in that case.
            if (fupdPost.FilePath.Equals(""))
            {
                ShowMessage("请选择需要导入的文件！");
            }
            else
            {
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sSQL = new SqlBuilder(dberp);

                // This stays empty here; ExcelDRSQL assigns a new ID to its own copy of the
                // parameter, so the caller never sees the generated value.
                string sWBBJDID = "";
                // The import time is stored as a string in the current culture's format, taken
                // once so every inserted header row shares it.
                string sDRSJ = DateTime.Now.ToString();
                string sFileName = "";
                string sSheetName = "";
                string sXLBJDID = PageParam.GetRTrimString("BJDID");

                try
                {
                    lblTitle.Text = "正在导入数据，请稍后...";
                    // The transaction opens before reading, so a read or header-check failure also
                    // reaches the RollbackTrans in the catch block.
                    dberp.BeginTrans();

                    DataSet dsExcel = new DataSet();
                    // Both branches yield a DataSet whose first table is used everywhere below;
                    // only the reader differs, matching the Jet/ACE split in GetConnString.
                    if(AppRuntime.BitType == AppBitType.X86)
                    {
                        dsExcel = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, true, "");
                    }
                    else
                    {
                        ReadWJ(fupdPost.FilePath, "", ref dsExcel);
                    }

                    // This must run before any insert, so a wrongly laid-out file is rejected
                    // without writing a header row.
                    ExcelColumnValid(dsExcel);

                    sFileName = fupdPost.FileName;
                    // Opens the file a second time via OLE DB, only to learn the name of its first
                    // sheet for the header record.
                    sSheetName = GetDefaultSheetName(fupdPost.FilePath);
                    ExcelDRSQL(dberp, sSQL, dsExcel, sWBBJDID, sXLBJDID, sDRSJ, sFileName, sSheetName);

                    // Commits the header, column and content rows together with the InsertBidMx
                    // work, so a failure at any point leaves none of them stored.
                    dberp.CommitTrans();

                    ShowMessage("导入成功！");
                    CloseWindow();
                    DialogOperationScript dop = new DialogOperationScript(this);
                    // After a successful import, the script clicks the opener's button named by
                    // the btnCallBack page parameter and then closes this dialog.
                    dop.ClickOwnerButton(PageParam.GetRTrimString("btnCallBack"));
                    dop.CloseSelf();
                    dop.Execute();
                }
                catch (Exception err)
                {
                    lblTitle.Text = "";
                    // Undoes every insert made since BeginTrans, including those from InsertBidMx.
                    dberp.RollbackTrans();
                    this.ShowMessage(err.Message);
                }
            }
        }


        // 取消
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }


        private void ExcelDRSQL(TDatabase dberp, SqlBuilder sSQL, DataSet ds, string sWBBJDID, string sXLBJDID, string sDRSJ, string sFileName, string sSheetName)
        {
            string sErrMSG = "";

            // 初始化字段索引
            System.Collections.Generic.Dictionary<string, string> ColumnIndex = new System.Collections.Generic.Dictionary<string, string>();
            ColumnIndex.Clear();
            ColumnIndex.Add("02", "计量单位");
            ColumnIndex.Add("03", "报价数量");

            // Keyed by the same column numbers as ColumnIndex, because the loop below looks up
            // ColumnIndex2[tpk.Key] for every entry and a missing key would throw.
            System.Collections.Generic.Dictionary<string, string> ColumnIndex2 = new System.Collections.Generic.Dictionary<string, string>();
            ColumnIndex2.Clear();
            ColumnIndex2.Add("02", "4");
            ColumnIndex2.Add("03", "5");

            // Generates the ID that ties the header, column and content rows of this one import
            // together.
            sWBBJDID = XLWBBJDUtils.GetNewWBBJDID();

            sSQL.Clear();
            sSQL.Add("insert into XLWBBJDML");
            sSQL.Add("     (XLWBBJDML_BJDID,XLWBBJDML_WBBJDID,XLWBBJDML_SJLY,XLWBBJDML_WBBJDMC,XLWBBJDML_EXCEL,XLWBBJDML_SHEET, ");
            sSQL.Add("       XLWBBJDML_LMHHS,XLWBBJDML_LMHHZ,XLWBBJDML_NRHHS,XLWBBJDML_NRHHZ, ");
            sSQL.Add("       XLWBBJDML_DRSJ,XLWBBJDML_YCL, XLWBBJDML_WHR,XLWBBJDML_WHRID,XLWBBJDML_WHSJ ) ");
            sSQL.Add(" values ");
            sSQL.Add("     ( :pBJDID,:pWBBJDID,'BJWL',:pWBBJDMC,:pEXCEL,:pSHEET, ");
            sSQL.Add("       :pLMHHS,:pLMHHZ,:pNRHHS,:pNRHHZ, ");
            sSQL.Add("       :pDRSJ, :YCL, :pWHR,:pWHRID,:pWHSJ ) ");
            sSQL.ParamByName("pBJDID").Value = sXLBJDID;
            sSQL.ParamByName("pWBBJDID").Value = sWBBJDID;
            
            // Combines file and sheet into a display name, for example "a.xlsx" and "Sheet1" give
            // "a.xlsx【Sheet1】", passed to SubStringFunc with limit 100.
            string strWBBJDMC = sFileName + "【" + sSheetName + "】";
            strWBBJDMC = XLBJDUtils.SubStringFunc(strWBBJDMC, 100);

            string strWJMC = sFileName;
            strWJMC = XLBJDUtils.SubStringFunc(strWJMC, 60);

            string strSHEET = sSheetName;
            strSHEET = XLBJDUtils.SubStringFunc(strSHEET, 40);

            sSQL.ParamByName("pWBBJDMC").Value = strWBBJDMC;
            sSQL.ParamByName("pEXCEL").Value = strWJMC;
            sSQL.ParamByName("pSHEET").Value = sSheetName;
            // Records where the header row and content rows sit: with 25 data rows, LMHHS and
            // LMHHZ are 1, NRHHS is 1 and NRHHZ is 25.
            sSQL.ParamByName("pLMHHS").Value = 1;
            sSQL.ParamByName("pLMHHZ").Value = 1;
            sSQL.ParamByName("pNRHHS").Value = 1;
            sSQL.ParamByName("pNRHHZ").Value = ds.Tables[0].Rows.Count;
            sSQL.ParamByName("YCL").Value = "Y";
            sSQL.ParamByName("pDRSJ").Value = sDRSJ;
            sSQL.ParamByName("pWHR").Value = tSession.UserName;
            sSQL.ParamByName("pWHRID").Value = tSession.UserId;
            sSQL.ParamByName("pWHSJ").Value = DateTime.Now;
            dberp.ExecSQL(sSQL);

            sSQL.Clear();
            sSQL.Add("insert into XLWBBJDLM ( ");
            sSQL.Add("  XLWBBJDLM_BJDID,XLWBBJDLM_WBBJDID,XLWBBJDLM_LMBH,XLWBBJDLM_LMMC,XLWBBJDLM_ZDLMLX,");
            sSQL.Add("  XLWBBJDLM_WHR,XLWBBJDLM_WHRID,XLWBBJDLM_WHSJ) ");
            sSQL.Add("values ( ");
            sSQL.Add("  :pBJDID,:pWBBJDID,:pLMBH,:pLMMC,:pZDLMLX,:pWHR,:pWHRID,:pWHSJ) ");
            // The statement text is built once and executed per entry, so every parameter is set
            // again on each pass before ExecSQL.
            foreach (KeyValuePair<string, string> tpk in ColumnIndex)
            {
                sSQL.ParamByName("pBJDID").Value = sXLBJDID;
                sSQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                sSQL.ParamByName("pLMBH").Value = tpk.Key;
                
                string tLMMC = tpk.Value;
                tLMMC = XLBJDUtils.SubStringFunc(tLMMC, 60);

                sSQL.ParamByName("pLMMC").Value = tLMMC;
                sSQL.ParamByName("pZDLMLX").Value = ColumnIndex2[tpk.Key];
                sSQL.ParamByName("pWHRID").Value = tSession.UserId;
                sSQL.ParamByName("pWHR").Value = tSession.UserName;
                sSQL.ParamByName("pWHSJ").Value = DateTime.Now;
                dberp.ExecSQL(sSQL);
            }

            sSQL.Clear();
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
            // Each DataTable row becomes one XLWBBJDNR row, with DRHH as its 1-based position (row
            // index 0 is stored as 1).
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                sSQL.ParamByName("XLWBBJDNR_BJDID").Value = sXLBJDID;
                sSQL.ParamByName("XLWBBJDNR_WBBJDID").Value = sWBBJDID;
                sSQL.ParamByName("XLWBBJDNR_DRHH").Value = i+1;

                // Fills all 60 content parameters on every row so no value from the previous row
                // is left bound. With a 3-column table, j from 1 to 3 takes cells 0 to 2, and j
                // from 4 to 60 are set to null.
                for (int j = 1; j <= 60; j++)
                {
                    if (j <= ds.Tables[0].Columns.Count)
                    {
                        // Cells are converted with ToString and trimmed, so DBNull becomes an
                        // empty string rather than null.
                        string strLMNR = ds.Tables[0].Rows[i][j - 1].ToString().Trim();

                        // 替换一些特殊的符号
                        strLMNR = strLMNR.Replace("\n", " ").Replace("\r", " ");

                        // Columns 1 to 12 go through SubStringFunc with limit 250, and later
                        // columns with limit 60.
                        if (j <= 12)
                            strLMNR = XLBJDUtils.SubStringFunc(strLMNR, 250);
                        else
                            strLMNR = XLBJDUtils.SubStringFunc(strLMNR, 60);

                        // PadLeft builds the two-digit parameter suffix, so j = 7 targets
                        // XLWBBJDNR_LMNR07 and j = 60 targets XLWBBJDNR_LMNR60.
                        sSQL.ParamByName("XLWBBJDNR_LMNR" + j.ToString().Trim().PadLeft(2, '0')).Value = strLMNR;
                    }
                    else
                    {
                        sSQL.ParamByName("XLWBBJDNR_LMNR" + j.ToString().Trim().PadLeft(2, '0')).Value = null;
                    }
                }
                dberp.ExecSQL(sSQL);
            }

            // 导入之后，对外部线缆物料基本信息表的处理
            XLWBBJDUtils.InsertBidMx(dberp, sSQL, sWBBJDID, sXLBJDID, tSession, ref sErrMSG);

            // InsertBidMx reports problems through sErrMSG instead of throwing; turning that text
            // into an exception makes btnQD_Click roll back and show it.
            if (!sErrMSG.Equals(""))
            {
                throw new Exception(sErrMSG);
            }
        }

        /// <summary>
        /// Compares header names by position: column 0 must be 物料编码, column 1 计量单位 and column 2
        /// 报价数量, after trimming. Extra columns are not checked, and a table with fewer than three
        /// columns makes Columns[i] throw, which the caller also reports.
        /// </summary>
        private void ExcelColumnValid(DataSet ds)
        {
            System.Collections.Generic.Dictionary<string, string> ColumnIndex = new System.Collections.Generic.Dictionary<string, string>();
            ColumnIndex.Add("0", "物料编码");
            ColumnIndex.Add("1", "计量单位");
            ColumnIndex.Add("2", "报价数量");

            for (int i = 0; i < ColumnIndex.Count; i++)
            {
                // Dictionary keys are the string forms of the positions, so i = 1 reads the entry
                // under "1".
                if (!(ds.Tables[0].Columns[i].ColumnName.Trim().Equals(ColumnIndex[i.ToString()].Trim())))
                {
                    throw new Exception("导入文件的内容格式不正确，Excel栏目依次为：物料编码，计量单位，报价数量！");
                }
            }
        }

        // 读入excel文件
        private void ReadWJ(string sPath, string sSheetName, ref DataSet aDataExcel)
        {
            string err = "";
            // An empty sheet name is passed to ReadExcel, and failures come back through err
            // instead of as an exception.
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), sSheetName, "", false, true, ref err);

            // Any non-empty error text becomes an exception prefixed with 文件读取失败, so the caller
            // rolls back.
            if (!err.Trim().Equals(""))
            {
                err = "文件读取失败！失败原因：" + err.Trim();
                throw new Exception(err);
            }
        }

        private String sGetCellTest(DataRow Row, int ColumnIndex)
        {
            // Returns the trimmed cell text with CRLF and LF sequences removed rather than
            // replaced by spaces, unlike the content import.
            return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }

        private string GetDefaultSheetName(string sFilePath)
        {
            string conn = GetConnString(sFilePath);
            OleDbConnection objXLSCon = new OleDbConnection(conn);
            objXLSCon.Open();
            // Restricts the schema query to entries whose TABLE_TYPE is TABLE, which is how the
            // OLE DB Excel providers list worksheets.
            DataTable dbSchema = objXLSCon.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            string sSheetName = "";
            if (dbSchema.Rows[0].Table.Rows.Count > 0)
            {
                // Takes the first listed entry. For example, "'Sheet 1$'" loses its quotes to
                // become "Sheet 1$", and then its trailing dollar sign to become "Sheet 1".
                sSheetName = dbSchema.Rows[0].Table.Rows[0]["TABLE_NAME"].ToString().Trim();
                if (sSheetName.StartsWith("'") && sSheetName.EndsWith("'"))
                {
                    sSheetName = sSheetName.TrimStart('\'').TrimEnd('\'');
                }

                if (sSheetName.EndsWith("$"))
                {
                    sSheetName = sSheetName.TrimEnd('$');
                }
            }
            // The connection is disposed only if it is still open when this line is reached.
            if (objXLSCon.State == System.Data.ConnectionState.Open)
            {
                objXLSCon.Dispose();
                objXLSCon = null;
            }

            return sSheetName;
        }

        private string GetConnString(string sPath)
        {
            string conn;
            // The Jet provider exists only for 32-bit processes. 64-bit processes need ACE. Jet
            // uses the Excel 8.0 extended property, ACE Excel 12.0, which also reads XLSX.
            if (AppRuntime.BitType == AppBitType.X86)
            {
                // The path is inserted directly into the provider string, and the same string is
                // used for both XLS and XLSX files.
                conn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sPath + ";Extended Properties=Excel 8.0;";
            }
            else
            {
                conn = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + sPath + ";Extended Properties=Excel 12.0;";
            }

            return conn;
        }
    }
}
