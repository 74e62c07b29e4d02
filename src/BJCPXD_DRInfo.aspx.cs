/*
 * Runs an upload dialog that imports product revision rows from an Excel sheet into XLXSBJYLZDMX,
 * in one ERP database transaction. Page_Load configures the dialog and the uploader.
 * btnUnDis_Click reads the uploaded file, with a different reader depending on process bitness. It
 * checks the header row with ExcelColumnValid, then upserts each row through InsertDRJL. Any
 * exception rolls back every row written so far. The uploaded file is deleted on both success and
 * failure.
 */
using System;
using System.Collections.Generic;
using BraraRia.N_MODEL.Page;
using System.Web.UI.WebControls;
using System.Web.UI;
using BraraRia.N_MISPRO.Utility;
using System.IO.Compression;
using BraraRia.N_CONTROL;
using System.IO;
using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPROAS;
using System.Web.Script.Serialization;
using System.Data.OleDb;

namespace BraraRia.CableSalesQuote
{
    public class BJCPXD_DRInfo : SingleCardBase
    {
        protected Table MainTable;
        protected gtToolButton OkButton;
        protected gtToolButton CancelButton;
        protected gtToolButton btnUn;
        protected gtLabel FileLabel;
        protected gtAsyncFileUpload fupdPost;
        protected Label lblTitle;

        BJCPXD_DR entity = new BJCPXD_DR();

        public new MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }
        /// <summary>
        /// Sets the module identity, switches off every master toolbar button, and limits the
        /// uploader to XLS on x86 processes, where reading goes through XLBJDUtils, or to XLS and
        /// XLSX otherwise.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860097;
            UMName = "报价产品修订";
            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 180;
            PageWidth = 420;
            //基类提供的一些变量
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            Server.ScriptTimeout = 3600;

            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.AppRoot;
            //过滤文件名
            if (AppRuntime.BitType == AppBitType.X86)
                fupdPost.Filter = "XLS";
            else
                fupdPost.Filter = "XLS,XLSX";

            InitPage();

            Server.ScriptTimeout = 3600;
            // btnUn is hidden on every load, so it stays in the page but is never visible to the
            // user.
            btnUn.Style["display"] = "none";

        }
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindowNoQuery();
        }

        /// <summary>
        /// Reads, validates and writes inside one transaction. Success refreshes the owner page by
        /// clicking the button whose ID comes from the btnRefreshCID parameter, then closes this
        /// dialog.
        /// </summary>
        protected void btnUnDis_Click(object sender, EventArgs e)
        {
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DBERP);
            try
            {
                lblTitle.Text = "正在导入数据，请稍后...";
                DBERP.BeginTrans();
                DataSet dsRead = new DataSet();
                //readExcel
                if (AppRuntime.BitType == AppBitType.X86)
                {
                    dsRead = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, 0, "");
                }
                else
                {
                    ReadWJ(fupdPost.FilePath, ref dsRead);
                }
                //列判断
                ExcelColumnValid(dsRead);
                //产品修订
                InsertDRJL(DBERP, SQL, dsRead);

                DBERP.CommitTrans();

                ShowMessage("导入成功！");

                DialogOperationScript ops = new DialogOperationScript(this);
                ops.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
                ops.CloseSelf();
                ops.Execute();

            }
            catch (Exception ex)
            {
                lblTitle.Text = "";
                DBERP.RollbackTrans();
                ShowMessage(ex.Message);
            }
            finally
            {
                // Runs on both paths, so the uploaded file never stays in the app root after an
                // import attempt.
                File.Delete(fupdPost.FilePath.Trim());
            }
            // Reached after both success and failure, because the catch does not return.
            CloseWindowNoQuery();
        }

        /// <summary>
        /// Upserts one XLXSBJYLZDMX row per sheet row, reading columns by position: 0-3 are the
        /// product before revision, 4-7 the revised product, 8 the remark. All rows use SQDH
        /// '0000000000'.
        /// </summary>
        private void InsertDRJL(TDatabase dberp, SqlBuilder SQL, DataSet ds)
        {
            // XH is computed once, before the loop, and grows only on inserts. If the current
            // maximum is 5, the first inserted row gets 6 and the next gets 7, while updated rows
            // consume no number.
            int MaxXH = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJYLZDMX", "XLXSBJYLZDMX_XH", "XLXSBJYLZDMX_SQDH ='0000000000'") + 1;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string BJDXLXHID = ds.Tables[0].Rows[i][0].ToString().Trim();
                string BJDXLGGID = ds.Tables[0].Rows[i][1].ToString().Trim();
                string BJDXLBZID = ds.Tables[0].Rows[i][2].ToString().Trim();
                string BJDDYDJID = ds.Tables[0].Rows[i][3].ToString().Trim();
                string XDXLXHID = ds.Tables[0].Rows[i][4].ToString().Trim();
                string XDXLGGID = ds.Tables[0].Rows[i][5].ToString().Trim();
                string XDXLBZID = ds.Tables[0].Rows[i][6].ToString().Trim();
                string XDDYDJID = ds.Tables[0].Rows[i][7].ToString().Trim();
                string BZ = ds.Tables[0].Rows[i][8].ToString().Trim();

                // All eight key fields must be non-blank. Blank values abort the whole import, not
                // just this row.
                if (BJDXLXHID.Equals("") || BJDXLGGID.Equals("") || BJDXLBZID.Equals("") || BJDDYDJID.Equals(""))
                {
                    string MSG = "导入失败！修订前产品型号、规格、标准、电压等级不能为空！";
                    throw new Exception(MSG);
                }

                if (XDXLXHID.Equals("") || XDXLGGID.Equals("") || XDXLBZID.Equals("") || XDDYDJID.Equals(""))
                {
                    string MSG = "导入失败！修订产品型号、规格、标准、电压等级不能为空！";
                    throw new Exception(MSG);
                }

                // Throws only when all four revised fields equal the original ones. A change in
                // any single field is accepted.
                if (BJDXLXHID.Equals(XDXLXHID) && BJDXLGGID.Equals(XDXLGGID))
                {
                    if (BJDXLBZID.Equals(XDXLBZID) && BJDDYDJID.Equals(XDDYDJID))
                    {
                        string MSG = "导入失败！修订前产品{0}、{1}、{2}、{3}不能与修订后产品相同！";
                        MSG = string.Format(MSG, BJDXLXHID, BJDXLGGID, BJDXLBZID, BJDDYDJID);
                        throw new Exception(MSG);
                    }
                }

                string strExist = @"select top 1 XLXSBJYLZDMX_SQDH
                                            from XLXSBJYLZDMX 
                                            where XLXSBJYLZDMX_SQDH='0000000000' and XLXSBJYLZDMX_BJDXLXHID='{0}' and XLXSBJYLZDMX_BJDXLGGID='{1}' and 
                                            XLXSBJYLZDMX_BJDXLBZID='{2}'and XLXSBJYLZDMX_BJDDYDJID='{3}' ";
                // Single quotes are doubled here because this lookup is built by string formatting
                // rather than with parameters.
                strExist = string.Format(strExist, BJDXLXHID.Replace("'", "''"), BJDXLGGID.Replace("'", "''"), BJDXLBZID.Replace("'", "''"), BJDDYDJID.Replace("'", "''"));
                if (CMISproDataBase.ExistsRecord("DBERP", strExist))
                {
                    SQL.Clear();
                    SQL.Add(@" update XLXSBJYLZDMX set  XLXSBJYLZDMX_XLXHID=:pXLXHID ,XLXSBJYLZDMX_XLGGID=:pXLGGID,XLXSBJYLZDMX_XLBZID=:pXLBZID,XLXSBJYLZDMX_DYDJID=:pDYDJID,
                                                        XLXSBJYLZDMX_WHR=:pWHR,XLXSBJYLZDMX_WHRID=:pWHRID,XLXSBJYLZDMX_WHSJ=:pWHSJ 
                                                  where XLXSBJYLZDMX_SQDH='0000000000' and XLXSBJYLZDMX_BJDXLXHID=:pBJDXLXHID and XLXSBJYLZDMX_BJDXLGGID=:pBJDXLGGID and XLXSBJYLZDMX_BJDXLBZID=:pBJDXLBZID and XLXSBJYLZDMX_BJDDYDJID=:pBJDDYDJID ");
                    SQL.ParamByName("pBJDXLXHID").Value = BJDXLXHID;
                    SQL.ParamByName("pBJDXLGGID").Value = BJDXLGGID;
                    SQL.ParamByName("pBJDXLBZID").Value = BJDXLBZID;
                    SQL.ParamByName("pBJDDYDJID").Value = BJDDYDJID;
                    SQL.ParamByName("pXLXHID").Value = XDXLXHID; //型号
                    SQL.ParamByName("pXLGGID").Value = XDXLGGID; //规格
                    SQL.ParamByName("pXLBZID").Value = XDXLBZID; //标准
                    SQL.ParamByName("pDYDJID").Value = XDDYDJID; //额定电压等级ID
                    SQL.ParamByName("pWHR").Value = tSession.UserName;
                    SQL.ParamByName("pWHRID").Value = tSession.UserId;
                    SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                    dberp.ExecSQL(SQL);
                }
                else
                {
                    // In this insert, pXLXHID to pDYDJID carry the original values into the BJDXL
                    // columns, and the pXD parameters carry the revised values into the XL
                    // columns. This is the reverse of what the same names mean in the update
                    // above.
                    SQL.Clear();
                    SQL.Add(@"insert into XLXSBJYLZDMX(XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH,XLXSBJYLZDMX_BJDXLXHID,XLXSBJYLZDMX_BJDXLGGID,XLXSBJYLZDMX_BJDXLBZID,XLXSBJYLZDMX_BJDDYDJID,
                                                    XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,
                                                    XLXSBJYLZDMX_BZ,XLXSBJYLZDMX_WHR,XLXSBJYLZDMX_WHRID,XLXSBJYLZDMX_WHSJ,XLXSBJYLZDMX_DZSC)
                                            values(:pSQDH,:pXH,:pXLXHID,:pXLGGID,:pXLBZID,:pDYDJID,:pXDXLXHID,:pXDXLGGID,:pXDXLBZID,:pXDDYDJID,:pBZ,:pWHR,:pWHRID,:pWHSJ,:pDZSC )");
                    SQL.ParamByName("pSQDH").Value = "0000000000";
                    SQL.ParamByName("pXH").Value = MaxXH++;
                    SQL.ParamByName("pXLXHID").Value = BJDXLXHID;
                    SQL.ParamByName("pXLGGID").Value = BJDXLGGID;
                    SQL.ParamByName("pXLBZID").Value = BJDXLBZID;
                    SQL.ParamByName("pDYDJID").Value = BJDDYDJID;
                    SQL.ParamByName("pXDXLXHID").Value = XDXLXHID;
                    SQL.ParamByName("pXDXLGGID").Value = XDXLGGID;
                    SQL.ParamByName("pXDXLBZID").Value = XDXLBZID;
                    SQL.ParamByName("pXDDYDJID").Value = XDDYDJID;
                    SQL.ParamByName("pBZ").Value = BZ;
                    SQL.ParamByName("pWHR").Value = tSession.UserName;
                    SQL.ParamByName("pWHRID").Value = tSession.UserId;
                    SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                    SQL.ParamByName("pDZSC").Value = "N";
                    dberp.ExecSQL(SQL);
                }
            }
        }

        /// <summary>
        /// Checks the header names of the first nine columns, after trimming, against the expected
        /// titles, position by position. Extra columns after the ninth are ignored. A sheet with
        /// fewer columns fails when a missing index is read, and the caller's catch rolls the
        /// import back.
        /// </summary>
        private void ExcelColumnValid(DataSet ds)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Clear();
            dict.Add("0", "型号");
            dict.Add("1", "规格");
            dict.Add("2", "标准");
            dict.Add("3", "电压等级");
            dict.Add("4", "修订型号");
            dict.Add("5", "修订规格");
            dict.Add("6", "修订标准");
            dict.Add("7", "修订电压等级");
            dict.Add("8", "备注");

            foreach (KeyValuePair<string, string> list in dict)
            {
                if (!ds.Tables[0].Columns[CMISproConvert.StrToInt(list.Key.Trim())].ColumnName.Trim().Equals(list.Value.Trim()))
                {
                    throw new Exception(string.Format("({0})列标题错误，该列为({1})", ds.Tables[0].Columns[CMISproConvert.StrToInt(list.Key.Trim())].ColumnName.Trim(),
                        list.Value.Trim()));
                }
            }
        }

        /// <summary>
        /// Reader used on non-x86 processes. Any non-blank error text from TExcelData becomes one
        /// generic exception, and the detailed error text is dropped.
        /// </summary>
        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string FDlErrInfo = "";

            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref FDlErrInfo);
            if (!FDlErrInfo.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！");
            }
        }
    }
}
