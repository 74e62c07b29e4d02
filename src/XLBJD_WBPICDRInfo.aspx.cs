/*
 * Turns an uploaded quotation image into database rows. The page accepts a JPG, JPEG, PNG or BMP
 * upload and sends its Base64 bytes to an OCR service, which returns a Base64 workbook. That
 * workbook is saved as an .xlsx under work\temp, and every sheet in it is imported. Page_Load
 * configures the dialog and upload control, and btnQD_Click runs the pipeline. For each name from
 * GetSheetNames, ReadWJ loads the sheet into a DataSet, and ExecDRSQL writes one header row plus
 * one content row per data row in a transaction, each sheet under a freshly generated external
 * quote ID and the BJDID page parameter.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Collections;

using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPROAS;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_WBPICDRInfo : SingleCardBase
    {
        protected Table ImportTable;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtLabel FileLabel;
        protected gtAsyncFileUpload fupdPost;

        /// <summary>
        /// Handed to the base page as CurEntity in Page_Load; the import itself writes through
        /// ExecDRSQL, not through this entity.
        /// </summary>
        XLBJD_WBPICDR entity = new XLBJD_WBPICDR();

        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860053;
            UMName = "按外部报价单图片导入";

            // These base-page properties are assigned before InitPage is called at the end of this
            // method, which runs on every request including postbacks.
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 180;
            PageWidth = 420;
            Server.ScriptTimeout = 3600;//设置请求超时时间为一个小时

            // Every standard toolbar action of the master card is switched off, so this dialog
            // offers no record editing of its own.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            // Uploads are kept as temporary files and only the listed image extensions are
            // accepted; btnQD_Click later reads the stored file through fupdPost.FilePath.
            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.Temp;
            fupdPost.Filter = "JPG,JPEG,PNG,BMP";
            InitPage();
        }

        protected void btnQD_Click(object sender, EventArgs e)
        {
            // An empty FilePath means nothing has been uploaded yet, so the handler stops with a
            // prompt before touching the file system.
            if (fupdPost.FilePath.Equals(""))
            {
                ShowMessage("请选择需要导入的图片！");
                return;
            }

            // The import is refused in a 32-bit process and the message asks for 32-bit
            // applications to be disabled on the IIS application pool, so past this point
            // GetSheetNames always takes its ACE branch.
            if (AppRuntime.BitType == AppBitType.X86)
            {
                ShowMessage("请联系系统管理员，将Web服务器[IIS管理器-应用程序池-启用32位应用程序]设为False后再试！");
                return;
            }

            String sPath = fupdPost.FilePath;
            FileStream fs = null;
            try
            {
                fs = new FileStream(sPath, FileMode.Open);
                BinaryReader binaryReader = new BinaryReader(fs);
                // The whole image is read into memory; Convert.ToInt32 throws OverflowException
                // for a file longer than int.MaxValue bytes, which the catch below reports.
                byte[] getbyte = binaryReader.ReadBytes(Convert.ToInt32(fs.Length));

                string imageBase64 = Convert.ToBase64String(getbyte);
                // The service receives the image as Base64 and, on success, returns the generated
                // workbook Base64-encoded in SuccessVaule.
                ALYOCRResult alyResult = OCRUtils.GetExcelByImageFromGTServer(imageBase64);

                if (alyResult.Success)
                {
                    //创建excel文件
                    byte[] imgBytes = null;
                    String successVaule = alyResult.SuccessVaule;
                    successVaule = successVaule.Replace("\n", "");//去掉换行符
                    // A malformed payload makes FromBase64String throw FormatException, which is
                    // shown by the catch below.
                    imgBytes = Convert.FromBase64String(successVaule);

                    String serverFolder = AppDomain.CurrentDomain.BaseDirectory + "\\work\\temp";
                    if (!Directory.Exists(serverFolder)) System.IO.Directory.CreateDirectory(serverFolder);

                    // The GUID suffix keeps repeated uploads of the same file name from
                    // overwriting each other, e.g. quote.png becomes quote.png[guid].xlsx; the
                    // .xlsx extension matches the Excel 12.0 format the sheet reader opens.
                    String savePath = serverFolder + "\\" + Path.GetFileName(fupdPost.FileName) + "[" + Guid.NewGuid().ToString() + "].xlsx";
                    // The workbook must be fully written and closed here, before GetSheetNames and
                    // ReadWJ open it through their own readers.
                    FileStream newFile = new FileStream(savePath, FileMode.Create, FileAccess.Write);
                    newFile.Write(imgBytes, 0, imgBytes.Length);
                    newFile.Flush();
                    newFile.Close();

                    //获取Excel文件的表名
                    ArrayList sheetNamess = GetSheetNames(savePath);

                    //循环解析Excel文件的每一个Sheet页
                    for (int i = 0; i < sheetNamess.Count; i++)
                    {
                        //读取sheet页内数据
                        DataSet dsResult = new DataSet();
                        // ReadWJ throws when the sheet cannot be read, which abandons the
                        // remaining sheets and skips the success message.
                        ReadWJ(savePath, sheetNamess[i].ToString().Trim(), ref dsResult);

                        // Each sheet becomes its own external quote under the same BJDID, so a
                        // three-sheet workbook yields three header rows with three distinct IDs.
                        string sWBBJDID = XLWBBJDUtils.GetNewWBBJDID();
                        ExecDRSQL(dsResult, PageParam.GetRTrimString("BJDID"), sWBBJDID, fupdPost.FileName, sheetNamess[i].ToString().Trim());
                    }

                    ShowMessage("导入成功！");

                    // After the success message the dialog closes itself through a generated
                    // client script.
                    DialogOperationScript dos = new DialogOperationScript(this);
                    dos.CloseSelf();
                    dos.Execute();
                    return;
                }
                else
                {
                    ShowMessage(alyResult.ErrorMessage);
                    return;
                }
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
                return;
            }
            finally
            {
                // Only the upload stream is closed here; the workbook stream was already closed
                // right after writing.
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Cancel closes the dialog without importing anything.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }


        /// <summary>
        /// Stores one sheet inside a single DBERP transaction: first a XLWBBJDML header row with
        /// source code 'BJTP', all four counts 0 and the current user as maintainer, then one
        /// XLWBBJDNR row per row of ds.Tables[0]. On any exception the transaction is rolled back
        /// and the message is shown, and the exception is not rethrown to btnQD_Click.
        /// </summary>
        private void ExecDRSQL(DataSet ds, String sBJDID, String sWBBJDID, String sFileName, String sheetName)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            try
            {
                //添加线缆外部报价单明细,行数据
                db.BeginTrans();
                sql.Clear();
                sql.Add("insert into XLWBBJDML");
                sql.Add("     ( XLWBBJDML_BJDID,XLWBBJDML_WBBJDID,XLWBBJDML_SJLY,XLWBBJDML_WBBJDMC,XLWBBJDML_PICNAME, ");
                sql.Add("       XLWBBJDML_LMHHS,XLWBBJDML_LMHHZ,XLWBBJDML_NRHHS,XLWBBJDML_NRHHZ, ");
                sql.Add("       XLWBBJDML_DRSJ,XLWBBJDML_WHR,XLWBBJDML_WHRID,XLWBBJDML_WHSJ ) ");
                sql.Add(" values ");
                sql.Add("     ( :pBJDID,:pWBBJDID,'BJTP',:pWBBJDMC,:pPICNAME, ");
                sql.Add("       :pLMHHS,:pLMHHZ,:pNRHHS,:pNRHHZ, ");
                sql.Add("       :pDRSJ,:pWHR,:pWHRID,:pWHSJ ) ");

                sql.ParamByName("pBJDID").Value = sBJDID;
                sql.ParamByName("pWBBJDID").Value = sWBBJDID;
                // The display name is the file name followed by the sheet name in 【】 brackets,
                // limited to 100 by SubStringFunc; the picture name alone is limited to 60.
                sql.ParamByName("pWBBJDMC").Value = XLBJDUtils.SubStringFunc($"{sFileName}【{sheetName}】", 100);
                sql.ParamByName("pPICNAME").Value = XLBJDUtils.SubStringFunc(sFileName, 60);
                sql.ParamByName("pLMHHS").Value = 0;
                sql.ParamByName("pLMHHZ").Value = 0;
                sql.ParamByName("pNRHHS").Value = 0;
                sql.ParamByName("pNRHHZ").Value = 0;
                // DRSJ and WHSJ each take their own DateTime.Now reading.
                sql.ParamByName("pDRSJ").Value = DateTime.Now;
                sql.ParamByName("pWHR").Value = tSession.UserName;
                sql.ParamByName("pWHRID").Value = tSession.UserId;
                sql.ParamByName("pWHSJ").Value = DateTime.Now;

                db.ExecSQL(sql);

                //添加线缆报价单明细的内容明细，列数据
                sql.Clear();
                sql.Add("insert into XLWBBJDNR(");
                sql.Add("  XLWBBJDNR_BJDID, XLWBBJDNR_WBBJDID, XLWBBJDNR_DRHH, ");
                sql.Add("  XLWBBJDNR_LMNR01, XLWBBJDNR_LMNR02, XLWBBJDNR_LMNR03, XLWBBJDNR_LMNR04, XLWBBJDNR_LMNR05, XLWBBJDNR_LMNR06,");
                sql.Add("  XLWBBJDNR_LMNR07, XLWBBJDNR_LMNR08, XLWBBJDNR_LMNR09, XLWBBJDNR_LMNR10, XLWBBJDNR_LMNR11, XLWBBJDNR_LMNR12,");
                sql.Add("  XLWBBJDNR_LMNR13, XLWBBJDNR_LMNR14, XLWBBJDNR_LMNR15, XLWBBJDNR_LMNR16, XLWBBJDNR_LMNR17, XLWBBJDNR_LMNR18,");
                sql.Add("  XLWBBJDNR_LMNR19, XLWBBJDNR_LMNR20, XLWBBJDNR_LMNR21, XLWBBJDNR_LMNR22, XLWBBJDNR_LMNR23, XLWBBJDNR_LMNR24,");
                sql.Add("  XLWBBJDNR_LMNR25, XLWBBJDNR_LMNR26, XLWBBJDNR_LMNR27, XLWBBJDNR_LMNR28, XLWBBJDNR_LMNR29, XLWBBJDNR_LMNR30,");
                sql.Add("  XLWBBJDNR_LMNR31, XLWBBJDNR_LMNR32, XLWBBJDNR_LMNR33, XLWBBJDNR_LMNR34, XLWBBJDNR_LMNR35, XLWBBJDNR_LMNR36,");
                sql.Add("  XLWBBJDNR_LMNR37, XLWBBJDNR_LMNR38, XLWBBJDNR_LMNR39, XLWBBJDNR_LMNR40, XLWBBJDNR_LMNR41, XLWBBJDNR_LMNR42,");
                sql.Add("  XLWBBJDNR_LMNR43, XLWBBJDNR_LMNR44, XLWBBJDNR_LMNR45, XLWBBJDNR_LMNR46, XLWBBJDNR_LMNR47, XLWBBJDNR_LMNR48,");
                sql.Add("  XLWBBJDNR_LMNR49, XLWBBJDNR_LMNR50, XLWBBJDNR_LMNR51, XLWBBJDNR_LMNR52, XLWBBJDNR_LMNR53, XLWBBJDNR_LMNR54,");
                sql.Add("  XLWBBJDNR_LMNR55, XLWBBJDNR_LMNR56, XLWBBJDNR_LMNR57, XLWBBJDNR_LMNR58, XLWBBJDNR_LMNR59, XLWBBJDNR_LMNR60)");
                sql.Add("values (:XLWBBJDNR_BJDID, :XLWBBJDNR_WBBJDID, :XLWBBJDNR_DRHH, ");
                sql.Add("  :XLWBBJDNR_LMNR01, :XLWBBJDNR_LMNR02, :XLWBBJDNR_LMNR03, :XLWBBJDNR_LMNR04, :XLWBBJDNR_LMNR05, :XLWBBJDNR_LMNR06,");
                sql.Add("  :XLWBBJDNR_LMNR07, :XLWBBJDNR_LMNR08, :XLWBBJDNR_LMNR09, :XLWBBJDNR_LMNR10, :XLWBBJDNR_LMNR11, :XLWBBJDNR_LMNR12,");
                sql.Add("  :XLWBBJDNR_LMNR13, :XLWBBJDNR_LMNR14, :XLWBBJDNR_LMNR15, :XLWBBJDNR_LMNR16, :XLWBBJDNR_LMNR17, :XLWBBJDNR_LMNR18,");
                sql.Add("  :XLWBBJDNR_LMNR19, :XLWBBJDNR_LMNR20, :XLWBBJDNR_LMNR21, :XLWBBJDNR_LMNR22, :XLWBBJDNR_LMNR23, :XLWBBJDNR_LMNR24,");
                sql.Add("  :XLWBBJDNR_LMNR25, :XLWBBJDNR_LMNR26, :XLWBBJDNR_LMNR27, :XLWBBJDNR_LMNR28, :XLWBBJDNR_LMNR29, :XLWBBJDNR_LMNR30,");
                sql.Add("  :XLWBBJDNR_LMNR31, :XLWBBJDNR_LMNR32, :XLWBBJDNR_LMNR33, :XLWBBJDNR_LMNR34, :XLWBBJDNR_LMNR35, :XLWBBJDNR_LMNR36,");
                sql.Add("  :XLWBBJDNR_LMNR37, :XLWBBJDNR_LMNR38, :XLWBBJDNR_LMNR39, :XLWBBJDNR_LMNR40, :XLWBBJDNR_LMNR41, :XLWBBJDNR_LMNR42,");
                sql.Add("  :XLWBBJDNR_LMNR43, :XLWBBJDNR_LMNR44, :XLWBBJDNR_LMNR45, :XLWBBJDNR_LMNR46, :XLWBBJDNR_LMNR47, :XLWBBJDNR_LMNR48,");
                sql.Add("  :XLWBBJDNR_LMNR49, :XLWBBJDNR_LMNR50, :XLWBBJDNR_LMNR51, :XLWBBJDNR_LMNR52, :XLWBBJDNR_LMNR53, :XLWBBJDNR_LMNR54,");
                sql.Add("  :XLWBBJDNR_LMNR55, :XLWBBJDNR_LMNR56, :XLWBBJDNR_LMNR57, :XLWBBJDNR_LMNR58, :XLWBBJDNR_LMNR59, :XLWBBJDNR_LMNR60)");
                // The same parameterised statement is reused for every row; all 63 parameters are
                // reassigned before each ExecSQL, so no value carries over from the previous row.
                for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                {
                    sql.ParamByName("XLWBBJDNR_BJDID").Value = sBJDID;
                    sql.ParamByName("XLWBBJDNR_WBBJDID").Value = sWBBJDID;
                    // DRHH is the 1-based position of the row in the sheet, e.g. the third
                    // DataTable row gets 3.
                    sql.ParamByName("XLWBBJDNR_DRHH").Value = j + 1;

                    // Sheet columns map in order onto LMNR01 to LMNR60; columns past the 60th are
                    // not stored and slots beyond the sheet's width are null. With an 8-column
                    // sheet, LMNR01 to LMNR08 get values and LMNR09 to LMNR60 get null.
                    for (int i = 1; i <= 60; i++)
                    {
                        if (i <= ds.Tables[0].Columns.Count)
                        {
                            String sLMNR = ds.Tables[0].Rows[j][i - 1].ToString().Trim();
                            // The first 12 columns are limited to 250 characters, all later ones
                            // to 60.
                            if (i <= 12)
                                sLMNR = XLBJDUtils.SubStringFunc(sLMNR, 250);
                            else
                                sLMNR = XLBJDUtils.SubStringFunc(sLMNR, 60);
                            // PadLeft builds the two-digit suffix, e.g. i = 7 gives the parameter
                            // name XLWBBJDNR_LMNR07.
                            sql.ParamByName("XLWBBJDNR_LMNR" + i.ToString().Trim().PadLeft(2, '0')).Value = sLMNR;
                        }
                        else
                        {
                            sql.ParamByName("XLWBBJDNR_LMNR" + i.ToString().Trim().PadLeft(2, '0')).Value = null;
                        }
                    }

                    db.ExecSQL(sql);
                }

                // Commit comes only after the header and every content row succeeded, so a sheet
                // is stored completely or not at all.
                db.CommitTrans();
            }
            catch (Exception ex)
            {
                db.RollbackTrans();
                ShowMessage(ex.Message);
            }
        }

        /// <summary>
        /// Replaces aDataExcel with what TExcelData.ReadExcel returns for the named sheet; the
        /// reader reports problems as text in sComm, and any non-blank text there becomes an
        /// exception carrying that reason.
        /// </summary>
        private void ReadWJ(String sPath, String sSheetName, ref DataSet aDataExcel)
        {
            String sComm = "";

            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), sSheetName, "", false, false, ref sComm);
            if (!sComm.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！失败原因：" + sComm.Trim());
            }
        }

        /// <summary>
        /// 获取Excel文件中所有的工作表的名称
        /// </summary>
        /// <param name="sFilePath">文件路径</param>
        /// <returns></returns>
        public static ArrayList GetSheetNames(string sFilePath)
        {
            ArrayList SheetNames = new ArrayList();
            string connectionString = "";
            // The OLE DB provider follows the process bitness: Jet with Excel 8.0 in a 32-bit
            // process, ACE otherwise.
            if (AppRuntime.BitType.Equals(AppBitType.X86))
            {
                connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sFilePath + ";Extended Properties=Excel 8.0;";
            }
            else
            {
                // ACE opens the file as Excel 12.0, which reads the .xlsx saved above.
                connectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + sFilePath + ";Extended Properties=Excel 12.0;";
            }
            OleDbConnection conn = new OleDbConnection(connectionString);
            conn.Open();
            // Restricting the schema query to TABLE rows lists each worksheet as one table row.
            DataTable dt = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

            // Reading dt.Rows[0] needs at least one schema row; an empty result throws, which
            // reaches the caller's catch.
            if (dt.Rows[0].Table.Rows.Count == 1)
            {
                String TableName = dt.Rows[0].Table.Rows[0]["TABLE_NAME"].ToString().Trim();
                // Quotes are stripped first and trailing $ characters second, so a listed name of
                // 'Sheet 1$' becomes Sheet 1.
                if (TableName.StartsWith("'") && TableName.EndsWith("'"))
                    TableName = TableName.TrimStart('\'').TrimEnd('\'');
                if (TableName.EndsWith("$"))
                    TableName = TableName.TrimEnd('$');

                SheetNames.Add(TableName);
            }
            else
                for (int i = 0; i < dt.Rows[0].Table.Rows.Count; i++)
                {
                    String TableName = dt.Rows[0].Table.Rows[i]["TABLE_NAME"].ToString().Trim();
                    if (TableName.StartsWith("'") && TableName.EndsWith("'"))
                        TableName = TableName.TrimStart('\'').TrimEnd('\'');
                    if (TableName.EndsWith("$"))
                        TableName = TableName.TrimEnd('$');

                    SheetNames.Add(TableName);
                }

            // The connection is disposed only while still open; names are returned in schema-table
            // order.
            if (conn.State == ConnectionState.Open)
            {
                conn.Dispose();
                conn = null;
            }

            return SheetNames;
        }
    }
}
