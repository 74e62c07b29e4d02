/*
 * Backs a dialog that imports model/attribute pairs into XLXHCPTXWH from an uploaded spreadsheet.
 * Page_Load switches off every master toolbar button, raises the script timeout and limits uploads
 * to XLS on 32-bit processes, or XLS and XLSX otherwise. btnUnDis_Click reads the file with a
 * reader chosen by the same bitness test, checks the header, then inserts or updates rows inside
 * one transaction. Any exception rolls back and shows its message, and the uploaded file is
 * deleted afterwards either way. Column one holds model IDs, each further heading names an
 * attribute, and a filled cell marks that the pair should exist.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_RELATION;
using System.Web.UI.HtmlControls;
using BraraRia.N_COMPRESS; 
using System.IO;
using BraraRia.N_WORKFLOW;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization.Json;
using BraraRia.N_MISPROAS;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using System.Data.OleDb;

namespace BraraRia.CableSalesQuote
{
    public class ModelAttributeImport : SingleCardBase
    {
        protected Table ImportTable;
        protected gtToolButton btnConfirm;
        protected gtToolButton btnCancel;
        protected gtToolButton btnUn;
        protected gtLabel lblFile;
        protected gtAsyncFileUpload fupdPost;
        protected System.Web.UI.WebControls.Label lblTitle;

        private ModelTypeEntity entity = new ModelTypeEntity();

        #region 方法

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860167;
            UMName = "线缆型号附加属性维护";
            CurMaster = Master;
            CurEntity = entity;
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
            // A 3600-second timeout gives a large import up to an hour within one request.
            Server.ScriptTimeout = 3600;
            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.AppRoot;
            // The 32-bit check here matches the one that picks the reader during import, so XLSX
            // is offered only where ReadWJ will handle it.
            if (AppRuntime.BitType == AppBitType.X86)
                fupdPost.Filter = "XLS";
            else
                fupdPost.Filter = "XLS,XLSX";
            InitPage(); 
            Server.ScriptTimeout = 3600;
            // Hiding through a style keeps btnUn rendered in the page, unlike a control whose
            // Visible is set to false.
            btnUn.Style["display"] = "none"; 
        }

        protected void btnQX_Click(Object sender, EventArgs e)
        {
            CloseWindowNoQuery();
        }

        protected void btnUnDis_Click(Object sender, EventArgs e)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP"); 
            SqlBuilder SQL = new SqlBuilder(dberp);
            try
            {
                lblTitle.Text = "正在导入数据，请稍后...";
                // The transaction opens before the file is read, so all writes for one file commit
                // or roll back together. Read and header errors also reach the catch and roll back
                // a transaction that has no writes yet.
                dberp.BeginTrans();
                DataSet ds = new DataSet();
                if (AppRuntime.BitType == AppBitType.X86)
                {
                    ds = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, 0, "");
                }
                else
                {
                    ReadWJ(fupdPost.FilePath, ref ds);
                }
                // The header is checked before any row is written.
                ExcelColumnValid(ds);
                InsertDRJL(dberp, SQL, ds); 
                dberp.CommitTrans();
                ShowMessage("导入成功！");
                DialogOperationScript scriptDialog = new DialogOperationScript(this);
                scriptDialog.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
                scriptDialog.CloseSelf();
                scriptDialog.Execute();
            }
            catch (Exception ex)
            {
                lblTitle.Text = "";
                dberp.RollbackTrans(); 
                ShowMessage(ex.Message);
            }
            finally
            {
                // The upload is deleted on success and on failure alike, so a retry needs a fresh
                // upload.
                File.Delete(fupdPost.FilePath.Trim()); 
            }
            // This runs after both outcomes; on success the refresh-and-close script has already
            // been queued.
            CloseWindowNoQuery();
        }

        /// <summary>
        /// Walks every data row. Column 0 must hold the model ID, and each later column whose
        /// heading and trimmed cell are both non-empty yields the pair (model, heading). An
        /// existing pair only gets its maintainer and time refreshed; a missing pair is inserted.
        /// The cell's content is never stored, only whether it is filled. ok counts the pairs
        /// touched.
        /// </summary>
        private void InsertDRJL(TDatabase dberp, SqlBuilder SQL, DataSet ds)
        {
            int ok = 0;
            for (int i = 0; i < ds.Tables[0].Rows.Count;i++)
            {
                string xlxh = ds.Tables[0].Rows[i][0].ToString().Trim(); 
                if(xlxh.Equals(""))
                {
                    // i+2 turns the zero-based data index into the sheet row, counting the header
                    // row, so the first data row (i = 0) is reported as row 2. Throwing rolls back
                    // every pair already written.
                    string msg = "导入失败！第" + (i+2).ToString()+ "行型号不能为空！";
                    throw new System.Exception(msg);
                }
                for(int j =1;j<ds.Tables[0].Columns.Count;j++)
                {
                    object cellObj = ds.Tables[0].Rows[i][j];
                    // Null and DBNull cells are skipped, as are blank headings and blank values
                    // after trimming.
                    if(cellObj==null||cellObj==DBNull.Value)
                    {}
                    else
                    {
                        string column = ds.Tables[0].Columns[j].ColumnName.Trim();
                        string value = cellObj.ToString().Trim();
                        if (column.Equals("")) continue;
                        if (value.Equals("")) continue;
                        SQL.Clear();
                        // For example, model "A" with heading "X" marked is updated if (A, X)
                        // exists and inserted otherwise. A second mark for (A, X) later in the
                        // file then finds the row just inserted in the same transaction and
                        // updates it.
                        SQL.Add("select top 1 XLXHCPTXWH_XLXHID from XLXHCPTXWH ");
                        SQL.Add("where XLXHCPTXWH_XLXHID=:pXLXHID and XLXHCPTXWH_XLXHFJSX=:pXLXHFJSX");
                        SQL.ParamByName("pXLXHID").Value = xlxh;
                        SQL.ParamByName("pXLXHFJSX").Value = column;
                        DataSet dsExists = dberp.OpenDataSet(SQL);
                        if (dsExists.Tables[0].Rows.Count > 0)
                        {
                            SQL.Clear();
                            SQL.Add(" update XLXHCPTXWH set XLXHCPTXWH_WHR=:pWHR,");
                            SQL.Add("XLXHCPTXWH_WHRID=:pWHRID,XLXHCPTXWH_WHSJ=:pWHSJ ");
                            SQL.Add(" where XLXHCPTXWH_XLXHID=:pXLXHID and XLXHCPTXWH_XLXHFJSX=:pXLXHFJSX ");
                            SQL.ParamByName("pXLXHID").Value = xlxh;
                            SQL.ParamByName("pXLXHFJSX").Value = column;
                            SQL.ParamByName("pWHR").Value = tSession.UserName;
                            SQL.ParamByName("pWHRID").Value = tSession.UserId;
                            SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                            dberp.ExecSQL(SQL);
                        }
                        else
                        {
                            SQL.Clear();
                            SQL.Add("insert into XLXHCPTXWH(XLXHCPTXWH_XLXHID,");
                            SQL.Add("XLXHCPTXWH_XLXHFJSX,XLXHCPTXWH_WHR,XLXHCPTXWH_WHRID,XLXHCPTXWH_WHSJ)");
                            SQL.Add("values(:pXLXHID,:pXLXHFJSX,:pWHR,:pWHRID,:pWHSJ)");
                            SQL.ParamByName("pXLXHID").Value = xlxh;
                            SQL.ParamByName("pXLXHFJSX").Value = column;
                            SQL.ParamByName("pWHR").Value = tSession.UserName;
                            SQL.ParamByName("pWHRID").Value = tSession.UserId;
                            SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                            dberp.ExecSQL(SQL); 
                        } 
                        ok++;
                    }
                }
            }
            // The count stays zero when there are no data rows or every attribute cell is blank;
            // throwing here rolls back the transaction, which has no writes in that case.
            if (ok == 0)
            {
                throw new System.Exception("导入失败！Excel 中未找到有效的属性标记记录！");
            }
        }

        #region 导入

        private void ExcelColumnValid(DataSet ds)
        {
            // At least two columns are needed: the model column plus one attribute column. Only
            // the first heading is checked by name, and every other heading becomes an attribute
            // name exactly as written, after trimming.
            if (ds.Tables[0].Columns.Count < 2)
            {
                throw new System.Exception("Excel 列数不正确，至少需要包含“型号”列和一列属性列！");
            }
            if (!ds.Tables[0].Columns[0].ColumnName.Trim().Equals("型号"))
            {
                throw new System.Exception(string.Format("第 1 列标题错误，当前为({0})，应为(型号)",
                    ds.Tables[0].Columns[0].ColumnName.Trim()));
            }
        }

        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string Error = "";
            // Any non-empty error text from the reader is replaced by a generic message, so the
            // reader's own detail is not shown.
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref Error);
            if (!Error.Trim().Equals(""))
            {
                throw new System.Exception("文件读取失败！");
            }
        }

        #endregion

        /// <summary>
        /// Casts the hosting master page; the cast throws if this page runs under a master of
        /// another type.
        /// </summary>
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)this.Page.Master;
            }
        }

        #endregion
    }
}
