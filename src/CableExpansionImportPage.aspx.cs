/*
 * Imports an uploaded Excel sheet of cable expansion rows into TJYZJDKCB for the YZID passed in
 * the page parameters, replacing every row that YZID had. Page_Load sets up the dialog and the
 * upload control. btnUnDis_Click reads the file into a DataSet, through XLBJDUtils on X86 hosts
 * and through ReadWJ on others. It checks the header captions with ExcelColumnValid and then calls
 * InsertDRJL inside one DBERP transaction. InsertDRJL deletes the old rows, inserts every row that
 * passes its checks and records why the others failed; it throws if the new set has overlapping
 * section ranges, which rolls back the delete as well.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Data.SqlClient;
using BraraRia.N_MISPRO.Data;
using System.Collections.Generic;
using BraraRia.N_MISPROAS;

namespace BraraRia.CableSalesQuote
{
    public class CableExpansionImportPage : N_MODEL.Page.SingleCardBase
    {
        /// <summary>
        /// Handed to the base page as CurEntity in Page_Load.
        /// </summary>
        private TJYZJDKCB_DREntity entity = new TJYZJDKCB_DREntity();
        protected System.Web.UI.WebControls.Table ImportTable;
        protected BraraRia.N_CONTROL.gtToolButton OkButton;
        protected BraraRia.N_CONTROL.gtToolButton CancelButton;
        protected BraraRia.N_CONTROL.gtToolButton btnUn;
        protected BraraRia.N_CONTROL.gtLabel FileNameLabel;
        protected BraraRia.N_CONTROL.gtAsyncFileUpload fupdPost;
        protected System.Web.UI.WebControls.Label lblTitle;

        protected void Page_Load(object sender, EventArgs e)
        {

            this.UMID = (int)CM_WorkSpace.ModuleNoType.TJYZJDKCB;

            this.UMName = "调价因子加点扩充表";

            this.CurMaster = this.Master;
            this.CurEntity = (EntityManager)this.entity;

            this.PageHeight = 180;
            this.PageWidth = 420;

            // The dialog uses only its own import and cancel buttons, so every toolbar button of
            // the single-card master is switched off.
            this.Master.EnableAttachBtn = false;
            this.Master.EnableCancelBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableInsertBtn = false;
            this.Master.EnablePrintBtn = false;
            this.Master.EnableRefreshBtn = false;
            this.Master.EnableSaveBtn = false;

            // Gives the request up to an hour, since each sheet row can trigger up to four lookup
            // queries besides its insert.
            Server.ScriptTimeout = 3600;

            // The upload is saved under the application root, and FilePath later points at that
            // file for reading and deletion.
            this.fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.AppRoot;
            // X86 hosts accept only XLS, which matches the X86 reader branch in btnUnDis_Click;
            // other hosts also accept XLSX.
            if (AppRuntime.BitType == AppBitType.X86)
                this.fupdPost.Filter = "XLS";
            else
                this.fupdPost.Filter = "XLS,XLSX";

            this.InitPage();
            Server.ScriptTimeout = 3600;
            this.btnUn.Style["display"] = "none";
        }
        #region 事件处理

        #region 保存导入
        /// <summary>
        /// Closes the dialog without importing anything.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            this.CloseWindowNoQuery();
        }
        /// <summary>
        /// Runs the whole import. Rows that InsertDRJL rejects do not stop it: they are listed in
        /// DRXXMessage and the valid rows still commit. Any exception rolls everything back,
        /// including the delete of the existing rows. Such exceptions include a bad header, an
        /// unreadable file, overlapping ranges or a database error.
        /// </summary>
        protected void btnUnDis_Click(object sender, EventArgs e)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            try
            {
                try
                {
                    lblTitle.Text = "正在导入数据，请稍后...";
                    // The transaction is opened before the file is read, so that the delete and
                    // the inserts done in InsertDRJL form one unit.
                    dberp.BeginTrans();
                    string DRXXMessage = string.Empty;
                    DataSet ds = new DataSet();
                    if (AppRuntime.BitType == AppBitType.X86)
                    {
                        ds = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, 0, "");
                    }
                    else
                    {
                        // ReadWJ replaces ds through its ref parameter.
                        ReadWJ(fupdPost.FilePath, ref ds);
                    }
                    string sJDfields = string.Empty;
                    bool hasZHJD = false;
                    int JSFSIndex=-1;
                    ExcelColumnValid(ds, ref sJDfields, ref hasZHJD, ref JSFSIndex);
                    InsertDRJL(dberp, SQL, ds, sJDfields, ref DRXXMessage, hasZHJD, JSFSIndex);
                    // Reached only after InsertDRJL's overlap query found nothing.
                    dberp.CommitTrans();

                    if (!DRXXMessage.Trim().Equals(""))
                    {
                        this.ShowMessage("导入完成！" + "\r\n" + "存在如下数据未成功导入：" + "\r\n" + DRXXMessage.ToString());
                    }
                    else
                    {
                        this.ShowMessage("导入成功！");
                    }

                    DialogOperationScript dos = new DialogOperationScript(this);
                    // Makes the opening window click the button whose id comes in the
                    // btnRefreshCID page parameter, so it reloads the rows, and then closes this
                    // dialog.
                    dos.ClickOwnerButton(this.PageParam.GetRTrimString("btnRefreshCID"));
                    dos.CloseSelf();
                    dos.Execute();
                }
                catch (Exception exp)
                {
                    lblTitle.Text = "";
                    dberp.RollbackTrans();
                    this.ShowMessage(exp.Message);
                }
            }
            finally
            {
                // Runs on success and on failure alike, so the uploaded file is removed after
                // every attempt, including one where reading failed.
                System.IO.File.Delete(fupdPost.FilePath.Trim());
            }
            this.CloseWindowNoQuery();
        }

        /// <summary>
        /// Replaces the YZID's rows with the sheet's rows, reading cells by position 0 to 7 in the
        /// order ExcelColumnValid checked. Each row either fails the first check that matches,
        /// adding a numbered reason to sDRXXMessage and being skipped, or it is inserted. The order
        /// of the checks matters: a model id is looked up only once it is known to be non-empty.
        /// </summary>
        private void InsertDRJL(TDatabase dberp, SqlBuilder SQL, DataSet ds,string sJDfields, ref string sDRXXMessage, bool hasZHJD, int JSFSIndex)
        {

            #region *导入信息处理

            SQL.Clear();
            SQL.Add(" delete FROM TJYZJDKCB WHERE  TJYZJDKCB_YZID=:TJYZJDKCB_YZID ");
            SQL.ParamByName("TJYZJDKCB_YZID").Value = this.PageParam.GetRTrimString("YZID");
            // The delete runs inside the caller's transaction, so a later exception brings the old
            // rows back.
            dberp.ExecSQL(SQL);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string sKCQXLXHID = ds.Tables[0].Rows[i][0].ToString().Trim();
                string sKCHXLXHID = ds.Tables[0].Rows[i][1].ToString().Trim();
                // A blank voltage level or core structure is stored as a single space rather than
                // an empty string. The later checks trim before they test for emptiness, and the
                // overlap query compares these columns with plain equality.
                string sXLDYDJID = (ds.Tables[0].Rows[i][2].ToString().Trim()=="")?" ": ds.Tables[0].Rows[i][2].ToString().Trim();
                string sXXJGID = (ds.Tables[0].Rows[i][3].ToString().Trim()=="")?" ": ds.Tables[0].Rows[i][3].ToString().Trim();
                // Blank or unparseable numbers become 0. An upper bound of 0 means the range has
                // no upper limit, both here and in the overlap query.
                double fZXJMXX = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][4].ToString().Trim(), 0d);
                double fZXJMSX = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][5].ToString().Trim(), 0d);
                string sKCHXLDYDJID = (ds.Tables[0].Rows[i][6].ToString().Trim()==""?" ":ds.Tables[0].Rows[i][6].ToString().Trim());
                double dblJDZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][7].ToString().Trim(), 0d);

                if (string.IsNullOrEmpty(sKCQXLXHID))
                {
                    // Row numbers count from 1 over the data rows of the first table.
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：扩充前线缆型号不允许为空！。" + "\r\n";
                    continue;
                }
                else if (!ExistedXHID(sKCQXLXHID))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：扩充前线缆型号【" + sKCQXLXHID + "】不存在或已停用！。" + "\r\n";
                    continue;
                }
                else if (string.IsNullOrEmpty(sKCHXLXHID))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：扩充后线缆型号不允许为空！。" + "\r\n";
                    continue;
                }
                else if (!ExistedXHID(sKCHXLXHID))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：扩充后线缆型号【" + sKCHXLXHID + "】不存在或已停用！。" + "\r\n";
                    continue;
                }
                else if (fZXJMXX < 0)
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：主芯截面下限--不允许为负数！。" + "\r\n";
                    continue;
                }
                else if (fZXJMSX < 0)
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：主芯截面上限--不允许为负数！。" + "\r\n";
                    continue;
                }
                else if (fZXJMSX > 0 && fZXJMXX > fZXJMSX)
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：主芯截面下限不允许超过主芯截面上限！。" + "\r\n";
                    continue;
                }
                else if ((string.IsNullOrEmpty(sXLDYDJID.Trim()))&&(!string.IsNullOrEmpty(sKCHXLDYDJID.Trim())))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：电压等级为空时，扩充后电压等级必须为空！。" + "\r\n";
                    continue;
                }
                else if ((!string.IsNullOrEmpty(sXLDYDJID.Trim())) && (!ExistedDYDJID(sXLDYDJID)))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：电压等级【"+sXLDYDJID+"】不存在或已停用！。" + "\r\n";
                    continue;
                }
                else if((!string.IsNullOrEmpty(sKCHXLDYDJID.Trim()) ) && ( !ExistedDYDJID(sKCHXLDYDJID)))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：扩充后电压等级【"+ sKCHXLDYDJID+ "】不存在或已停用！。" + "\r\n";
                    continue;
                }
                else if ((string.IsNullOrEmpty(sKCHXLDYDJID.Trim()) || sKCHXLDYDJID.Trim().Equals(sXLDYDJID.Trim())) && sKCQXLXHID.Equals(sKCHXLXHID))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，原因：扩充前线缆型号与扩充后线缆型号不允许一致！。" + "\r\n";
                    continue;
                }

                SQL.Clear();
                SQL.Add("insert into TJYZJDKCB(TJYZJDKCB_KCQXLXHID,TJYZJDKCB_KCHXLXHID,TJYZJDKCB_ZXJMXX,TJYZJDKCB_ZXJMSX,TJYZJDKCB_DYDJID,TJYZJDKCB_KCHDYDJID,TJYZJDKCB_XXJGID,TJYZJDKCB_YZID,TJYZJDKCB_JDZ ");
                SQL.Add(",TJYZJDKCB_WHR,TJYZJDKCB_WHRID,TJYZJDKCB_WHSJ) ");
                SQL.Add("   values(:TJYZJDKCB_KCQXLXHID,:TJYZJDKCB_KCHXLXHID,:TJYZJDKCB_ZXJMXX,:TJYZJDKCB_ZXJMSX,:TJYZJDKCB_DYDJID,:TJYZJDKCB_KCHDYDJID,:TJYZJDKCB_XXJGID,:TJYZJDKCB_YZID,:TJYZJDKCB_JDZ");
                SQL.Add(",:TJYZJDKCB_WHR,:TJYZJDKCB_WHRID,:TJYZJDKCB_WHSJ) ");
                SQL.ParamByName("TJYZJDKCB_KCQXLXHID").Value = sKCQXLXHID;
                SQL.ParamByName("TJYZJDKCB_KCHXLXHID").Value = sKCHXLXHID;
                SQL.ParamByName("TJYZJDKCB_ZXJMXX").Value = fZXJMXX;
                SQL.ParamByName("TJYZJDKCB_ZXJMSX").Value = fZXJMSX;
                SQL.ParamByName("TJYZJDKCB_DYDJID").Value = sXLDYDJID;
                SQL.ParamByName("TJYZJDKCB_KCHDYDJID").Value = sKCHXLDYDJID;
                SQL.ParamByName("TJYZJDKCB_XXJGID").Value = sXXJGID;
                SQL.ParamByName("TJYZJDKCB_YZID").Value = PageParam.GetRTrimString("YZID");
                SQL.ParamByName("TJYZJDKCB_JDZ").Value = dblJDZ;
                // The maintainer name and id come from the current session, and the time comes
                // from the server clock.
                SQL.ParamByName("TJYZJDKCB_WHR").Value = tSession.UserName;
                SQL.ParamByName("TJYZJDKCB_WHRID").Value = tSession.UserId;
                SQL.ParamByName("TJYZJDKCB_WHSJ").Value = DateTime.Now;

                dberp.ExecSQL(SQL);
            }

            //重叠数据的处理

            SQL.Clear();
            // Looks for two rows of this YZID that share both models, the core structure and both
            // voltage levels, and whose section ranges overlap, treating an upper bound of 0 as
            // unbounded. Example: 10–50 and 35–0 overlap because 35 lies between 10 and 50. The
            // last condition excludes pairs with identical bounds, a row paired with itself
            // included, so exact duplicates are not reported.
            SQL.Add(@"  SELECT TOP 1 TJYZJDKCB_KCQXLXHID,TJYZJDKCB_KCHXLXHID,TJYZJDKCB_XXJGID,TJYZJDKCB_DYDJID,TJYZJDKCB_ZXJMXX,TJYZJDKCB_ZXJMSX
                        FROM TJYZJDKCB A
                        WHERE EXISTS (
                            SELECT 1
                            FROM TJYZJDKCB B
                            WHERE 
                                A.TJYZJDKCB_KCQXLXHID =B.TJYZJDKCB_KCQXLXHID
                                AND A.TJYZJDKCB_KCHXLXHID = B.TJYZJDKCB_KCHXLXHID
                                AND A.TJYZJDKCB_XXJGID = B.TJYZJDKCB_XXJGID
	                            AND A.TJYZJDKCB_DYDJID=B.TJYZJDKCB_DYDJID
	                            AND A.TJYZJDKCB_KCHDYDJID=B.TJYZJDKCB_KCHDYDJID " +
                @" AND A.TJYZJDKCB_YZID = B.TJYZJDKCB_YZID
                                AND (
                                       (A.TJYZJDKCB_ZXJMXX BETWEEN B.TJYZJDKCB_ZXJMXX AND B.TJYZJDKCB_ZXJMSX)
                                       OR (B.TJYZJDKCB_ZXJMXX BETWEEN A.TJYZJDKCB_ZXJMXX AND A.TJYZJDKCB_ZXJMSX)
                                       OR (A.TJYZJDKCB_ZXJMSX = 0 AND B.TJYZJDKCB_ZXJMXX >= A.TJYZJDKCB_ZXJMXX)
                                       OR (B.TJYZJDKCB_ZXJMSX = 0 AND A.TJYZJDKCB_ZXJMXX >= B.TJYZJDKCB_ZXJMXX)
                                )
                                AND (A.TJYZJDKCB_ZXJMXX <> B.TJYZJDKCB_ZXJMXX or A.TJYZJDKCB_ZXJMSX <> B.TJYZJDKCB_ZXJMSX)
                        ) AND TJYZJDKCB_YZID=:pTJYZJDKCB_YZID ");
            SQL.ParamByName("pTJYZJDKCB_YZID").Value = PageParam.GetRTrimString("YZID");
            DataSet dsExisted = dberp.OpenDataSet(SQL);
            // Only the first overlap found is reported, and throwing makes btnUnDis_Click roll
            // back the whole import.
            if (dsExisted.Tables[0].Rows.Count > 0)
            {
                var s1 = dsExisted.Tables[0].Rows[0]["TJYZJDKCB_KCQXLXHID"].ToString().Trim();
                var s2 = dsExisted.Tables[0].Rows[0]["TJYZJDKCB_KCHXLXHID"].ToString().Trim();
                var s3 = dsExisted.Tables[0].Rows[0]["TJYZJDKCB_XXJGID"].ToString().Trim();
                var s4 = dsExisted.Tables[0].Rows[0]["TJYZJDKCB_DYDJID"].ToString().Trim();
                var s5 = dsExisted.Tables[0].Rows[0]["TJYZJDKCB_ZXJMXX"].ToString().Trim();
                var s6 = dsExisted.Tables[0].Rows[0]["TJYZJDKCB_ZXJMSX"].ToString().Trim();
                string docinfo = "导入后存在重叠数据{0} {1} {2} {3} {4}，请检查！";
                string strerr= string.Format(docinfo,s1,s2,s3,s4,"【"+s5+"-"+s6+"】");
                throw new Exception(strerr);
            }

            #endregion

        }

        /// <summary>
        /// Compares the captions of columns 0 to 7 of the first table with the expected header text
        /// and throws at the first mismatch, naming both the found caption and the expected one.
        /// InsertDRJL depends on this order because it reads cells by index.
        /// </summary>
        private void ExcelColumnValid(DataSet ds, ref string sJDfields,ref bool hasZHJD,ref int JSFSIndex)
        {
            Dictionary<string, string> columnsKeyValue = new Dictionary<string, string>();
            columnsKeyValue.Clear();

            columnsKeyValue.Add("0", "扩充前线缆型号");
            columnsKeyValue.Add("1", "扩充后线缆型号");
            columnsKeyValue.Add("2", "电压等级");
            columnsKeyValue.Add("3", "芯线结构");
            columnsKeyValue.Add("4", "主芯截面 >= ");
            columnsKeyValue.Add("5", "主芯截面 <=");
            columnsKeyValue.Add("6", "扩充后电压等级");
            columnsKeyValue.Add("7", "加点值");


            foreach (KeyValuePair<string, string> kvp in columnsKeyValue)
            {
                // Keys are column indexes held as strings and turned back into numbers with
                // StrToInt.
                if (!ds.Tables[0].Columns[CMISproConvert.StrToInt(kvp.Key.Trim())].ColumnName.Trim().Equals(kvp.Value.Trim()))
                {

                    throw new Exception(string.Format("({0})列标题错误，该列为({1})",ds.Tables[0].Columns[CMISproConvert.StrToInt(kvp.Key.Trim())].ColumnName.Trim(), kvp.Value.Trim()));
                }
            }
        }

        /// <summary>
        /// Reads the workbook through TExcelData.ReadExcelByMisProAS. sHeadName goes in empty and
        /// comes back through the ref argument, and any non-empty value there is treated as a read
        /// failure.
        /// </summary>
        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string sHeadName = "";
            
            aDataExcel = TExcelData.ReadExcelByMisProAS(sPath.Trim(), "", sHeadName, false, ref sHeadName);
            if (!sHeadName.Trim().Equals(""))
            {
                
                throw new Exception("文件读取失败！");
            }
        }

        /// <summary>
        /// Returns true when XLXHB holds the model id and its TYBZ flag is not 'Y'; isnull makes a
        /// null flag count as active.
        /// </summary>
        private bool ExistedXHID(string sXHID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Add("select top 1 XLXHB_XLXHID from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' and XLXHB_XLXHID =:XLXHB_XLXHID");
            SQL.ParamByName("XLXHB_XLXHID").Value = sXHID;
            DataSet dsFound = dberp.OpenDataSet(SQL);
            return dsFound.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Applies the same rule as ExistedXHID to voltage levels in XLDYDJB.
        /// </summary>
        private bool ExistedDYDJID(string sDYDJID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Add("select top 1 XLDYDJB_DYDJID from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' and XLDYDJB_DYDJID =:XLDYDJB_DYDJID");
            SQL.ParamByName("XLDYDJB_DYDJID").Value = sDYDJID;
            DataSet dsFound = dberp.OpenDataSet(SQL);
            return dsFound.Tables[0].Rows.Count > 0;
        }

        #endregion

        #endregion

        /// <summary>
        /// Gives typed access to the page's master, so Page_Load can switch its toolbar buttons
        /// off.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)this.Page.Master; }
        }

    }
}
