/*
 * Imports values for one price-adjustment factor from an uploaded Excel sheet into XLXSBJDYZZA for
 * the price table whose ID arrives as the JGBID page parameter. On first load Page_Load fills the
 * factor list for that table. btnQD_Click then sets the rounding precision from the selected
 * factor and opens a transaction. It reads the sheet, checks headers and reference values in
 * ExcelColumnValid, and writes the rows through one of two paths chosen by database driver before
 * committing. The txtJGBID and txtXSWS hidden fields, the cbxYZID selection and the chkIns box are
 * the state every step reads. A second class only registers captions for a named query's fields.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS;
using BraraRia.N_MODEL.Onlines;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// The page is opened as a dialog: after a successful import it clicks a button on the page
    /// that opened it and then closes itself.
    /// </summary>
    public class PriceFactorImportPage : SingleCardBase
    {
        protected System.Web.UI.WebControls.Table tbl1;
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected gtLabel  GtLabel2;
        protected gtComboBox cbxYZID;
        protected gtLabel  lblWJ;
        protected gtAsyncFileUpload fupdPost;
        protected gtCheckBox chkIns;
        protected gtLabel  GtLabel1;
        protected System.Web.UI.WebControls.Label lblTitle;
        /// <summary>
        /// Set once on first load from the JGBID page parameter and carried across postbacks, so
        /// every query and write in later clicks is keyed to the same price table.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField txtJGBID;
        protected System.Web.UI.WebControls.HiddenField txtXSWS; 
        /// <summary>
        /// Handed to the base page as CurEntity in Page_Load; this class calls no member of it
        /// directly.
        /// </summary>
        private PriceRuleDetailManager entity = new PriceRuleDetailManager();
        /// <summary>
        /// Both statics are shared by all requests in the application domain, and so by every user
        /// running this import at the same time in the same process.
        /// </summary>
        private static readonly object oStagingIDLock = new object();
        /// <summary>
        /// Last staging batch ID handed out by InsertYZZA; it keeps growing even when the staging
        /// table is emptied again.
        /// </summary>
        private static int iLastStagingID = 0;

        public PriceFactorImportPage()
        {
        }
      
        /// <summary>
        /// Exposes the base page's master with its concrete type, so Page_Load can switch the
        /// toolbar buttons off.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }
        /// <summary>
        /// Runs on every request. The base-page settings and disabled toolbar are applied each
        /// time, but the factor list is filled only on the first GET, so the selection survives
        /// postbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860041;
            this.UMName = "按型号规格电压等级标准调报价";
            this.CurMaster = Master;
            this.CurEntity = entity;
            this.PageHeight = 180;
            this.PageWidth = 420;
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            // Only XLS and XLSX uploads are accepted, and they are saved under the application
            // root so FilePath can be opened on the server.
            this.fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.AppRoot;
            this.fupdPost.Filter = "XLS,XLSX";
            base.InitPage();

            // The factor list and default checkbox state are built once; rebuilding them on a
            // postback would reset the user's choice before btnQD_Click reads it.
            if (!IsPostBack)
            {
                this.txtJGBID.Value = PageParam.GetRTrimString("JGBID");
                // Checked by default, so rows with no match in the target table are inserted
                // unless the user clears the box; when it is cleared, the import only updates rows
                // that already exist.
                this.chkIns.Checked = true;
                #region 调价因子下拉框数据
                // Loads every factor defined for this price table whose model is BJD and whose
                // TJYS flag is A. Each one becomes a list item: the display text is the trimmed
                // name plus a unit suffix, and the value is the trimmed factor ID.
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sSQL = new SqlBuilder(dberp);
                sSQL.Clear();
                sSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
                sSQL.Add("  from XLXSTZYZ");
                sSQL.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='A' ");
                sSQL.Add(" and XLXSTZYZ_JGBID = :pJGBID");
                sSQL.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
                sSQL.ParamByName("pJGBID").Value = txtJGBID.Value;
                DataSet dsYZ = dberp.OpenDataSet(sSQL);
                cbxYZID.ClearItems();
                for (int i = 0; i < dsYZ.Tables[0].Rows.Count; i++)
                {
                    // txtXSWS holds the number of decimal places used to round every imported
                    // factor value. It is reassigned on each loop pass, so the value kept after
                    // the loop comes from the last row returned; the import sets it again from
                    // the selected factor.
                    this.txtXSWS.Value = "2";
                    string sTemp = "";
                    // JJ factors get a "(元)" suffix and MX or DX factors get none; every other
                    // JJFS value, including an empty one, gets "(%)". The suffix is part of
                    // SelectedItem.Text, which ExcelColumnValid compares with the fifth Excel
                    // header, so that header must include it.
                    if (dsYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                    {
                        sTemp = "(元)";
                        this.txtXSWS.Value = this.GetOption(UMID, "BJU056");
                    }
                    else if (dsYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("MX") || dsYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("DX"))
                    {
                        this.txtXSWS.Value = "4";
                    }
                    else
                    {
                        sTemp = "(%)";
                        this.txtXSWS.Value = "2";
                    }
                    this.cbxYZID.Items.Add(new ListItem(dsYZ.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + sTemp, dsYZ.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim()));
                }
                #endregion
            }
        }
        /// <summary>
        /// Checks that a file has been uploaded and a factor chosen, then runs read, validate and
        /// write inside one database transaction. Any exception on the way rolls back and shows its
        /// message; on success the owning page's refresh button is clicked and the dialog closes.
        /// </summary>
        protected void btnQD_Click(object sender, EventArgs e)
        {
            if (this.fupdPost.FilePath.Equals(""))
            {
                base.ShowMessage("请选择需要导入的文件！");
                return;
            }
            if (this.cbxYZID.SelectedValue.Trim().Equals(""))
            {
                base.ShowMessage("请选择待设置的调价因子！");
                return;
            }
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);     
            try
            {
                this.lblTitle.Text = "正在导入数据，请稍后...";
                sSQL.Clear();
                // Looks up the pricing mode of the selected factor again, because txtXSWS may
                // still hold the precision of the last factor listed in Page_Load rather than the
                // chosen one.
                sSQL.Add("select XLXSTZYZ_JJFS from XLXSTZYZ");
                sSQL.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='A' ");
                sSQL.Add(" and XLXSTZYZ_JGBID = :pJGBID and XLXSTZYZ_YZID = :pYZID");
                sSQL.ParamByName("pJGBID").Value = txtJGBID.Value;
                sSQL.ParamByName("pYZID").Value = this.cbxYZID.SelectedValue.Trim();
                DataSet dsYZ = dberp.OpenDataSet(sSQL);
                string sJJFS = dsYZ.Tables[0].Rows.Count > 0 ? dsYZ.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim() : "";
                // JJ takes its precision from option BJU056 of this module, MX and DX use 4
                // places, and anything else uses 2, including a factor that no longer exists
                // (empty sJJFS). This is the same rule Page_Load applies.
                if (sJJFS.Equals("JJ"))
                    this.txtXSWS.Value = this.GetOption(UMID, "BJU056");
                else if (sJJFS.Equals("MX") || sJJFS.Equals("DX"))
                    this.txtXSWS.Value = "4";
                else
                    this.txtXSWS.Value = "2";
                // The transaction starts before the file is read, so a read or validation error
                // also ends in the RollbackTrans of the catch block.
                dberp.BeginTrans();
                DataSet ds = new DataSet();
                // The reader depends on process bitness: x86 processes use
                // XLBJDUtils.ReadFromExcelFile on sheet index 0, while other processes use ReadWJ.
                // Both must give a first table whose column names are the sheet's header texts.
                if (AppRuntime.BitType == BraraRia.N_MISPROAS.AppBitType.X86)
                    ds = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, 0, "");
                else
                    this.ReadWJ(fupdPost.FilePath, ref ds);
                // Validation throws on the first bad header or row, so nothing is written unless
                // the whole sheet passes.
                this.ExcelColumnValid(ds);
                // Oracle is written row by row with a check for an existing row; other drivers go
                // through a bulk-loaded staging table and a single MERGE.
                if (dberp.DriverName == "ORACLE")
                    InsertYZZAOracle(dberp, sSQL, ds);
                else
                    this.InsertYZZA(dberp, sSQL, ds);
                dberp.CommitTrans();

                base.ShowMessage("设置完成！");
                // The ID of the owning page's refresh button is passed in as the btnRefresh1CID
                // page parameter; the clicks and the close are queued first and then sent together
                // by Execute.
                DialogOperationScript dos = new DialogOperationScript(this);
                dos.ClickOwnerButton(PageParam.GetRTrimString("btnRefresh1CID"));
                dos.CloseSelf();
                dos.Execute();
            }
            catch (Exception ex)
            {
                lblTitle.Text = "";
                // Rolling back undoes whatever rows the write path had already changed through
                // dberp before the failure.
                dberp.RollbackTrans();
                base.ShowMessage(ex.Message);
            }
        }
        protected void btnQX_Click(object sender, EventArgs e)
        {
            base.CloseWindow();
        }
        /// <summary>
        /// Rewrites a semicolon-separated setting that uses the keys "Server Name", "Database
        /// Name", "User Name" and "Password" into standard connection-string keys. Other keys are
        /// dropped. For example "Server Name=h;Database Name=d" with a non-ORACLE driver gives
        /// "Server=h;Database=d;", while with ORACLE the first part becomes "Data Source=h;".
        /// </summary>
        public static string GetStdConnStr(string sDriverName, string sJSConnStr)
        {
            string str = "";
            string[] strArrays = sJSConnStr.Split(new char[] { ';' });

            foreach (string str1 in strArrays)
            {
                // A trailing or empty segment splits into a single empty key, matches no branch,
                // and is skipped. Keys are matched exactly, including case and spacing.
                string[] strArrays1 = str1.Split(new char[] { '=' });
                if (strArrays1[0] == "Server Name")
                {
                    if (sDriverName == "ORACLE")
                    {
                        str = string.Concat(str, "Data Source=", strArrays1[1], ";");
                    }
                    else
                    {
                        str = string.Concat(str, "Server=", strArrays1[1], ";");
                    }
                }
                else if (strArrays1[0] == "Database Name")
                {
                    str = string.Concat(str, "Database=", strArrays1[1], ";");
                }
                else if (strArrays1[0] == "User Name")
                {
                    str = string.Concat(str, "User ID=", strArrays1[1], ";");
                }
                else if (strArrays1[0] == "Password")
                {
                    str = string.Concat(str, "Password=", strArrays1[1], ";");
                }
            }
            return str;
        }
        /// <summary>
        /// Handles each sheet row in turn. It normalises the spec text, maps the standard to an ID,
        /// and checks for an existing row on the six-part key of price table, model, spec, voltage,
        /// standard and factor. A matching row is updated; a missing row is inserted only when
        /// chkIns is checked. If the file repeats a key, the first occurrence is inserted and later
        /// ones update it, so the last value wins.
        /// </summary>
        private void InsertYZZAOracle(TDatabase dberp, SqlBuilder sSQL, DataSet ds)
        {
            Dictionary<string, string> BZXLZList = new Dictionary<string, string>();
            BZXLZList.Clear();
            sSQL.Clear();
            // Loads every XLBZ ID with its type name, which GetBZXLZBZID uses to turn the standard
            // cell into an ID. Dictionary.Add throws on a repeated key, so two XLBZ rows with the
            // same trimmed ID abort the import.
            sSQL.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1 = 1 ");
            DataSet dsBZ = dberp.OpenDataSet(sSQL);
            if (dsBZ.Tables[0].Rows.Count > 0)
            {
                for (int j = 0; j < dsBZ.Tables[0].Rows.Count; j++)
                {
                    BZXLZList.Add(dsBZ.Tables[0].Rows[j]["XLBZ_XLBZID"].ToString().Trim(), dsBZ.Tables[0].Rows[j]["XLBZ_XLBZLXMC"].ToString().Trim());
                }
            }
            // The default standard ID and the spec-writing option XLJGU007 of module 102579000 are
            // read once, before the loop, and applied to every row.
            string ls_defXlbzID = XLBJDUtils.GetDefaultXLBZID();
            string ls_sGGWF = GetOption(102579000, "XLJGU007");
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string sXLXH = this.sGetCellTest(dr, 0).Trim();
                string sXLGG = this.sGetCellTest(dr, 1).Trim();
                // Option A turns every multiplication mark into "×". For example "3x2.5" becomes
                // "3X2.5", then "3*2.5", then "3×2.5", and input that already has "×" is left
                // alone. Option B turns x, X and × into "*", so "3×2.5" becomes "3*2.5". Any other
                // option value keeps the text as read.
                if (ls_sGGWF.Equals("A"))
                {
                    sXLGG = sXLGG.Replace("x", "X").Replace("X", "*").Replace("*", "×");
                }
                else if (ls_sGGWF.Equals("B"))
                {
                    sXLGG = sXLGG.Replace("x", "X").Replace("X", "*");
                    sXLGG = sXLGG.Replace("×", "*");
                }
                string sBZID = this.sGetCellTest(dr, 2).Trim();
                sBZID = XLBJDUtils.GetBZXLZBZID(sBZID, ls_defXlbzID, BZXLZList);
                string sDYDJ = this.sGetCellTest(dr, 3).Trim();
                string sTJDH = "";
                // The adjustment code is taken from column 5 only when a column with that header
                // exists; ExcelColumnValid has already required that a sixth column carry exactly
                // this name.
                if (ds.Tables[0].Columns.Contains("调价代号"))
                    sTJDH = this.sGetCellTest(dr, 5).Trim();
                sSQL.Clear();
                // The existence check uses the same normalised spec and mapped standard that are
                // later written, so a row written in one spelling is found again by a later import
                // that uses the other spelling.
                sSQL.Add("select 1 from XLXSBJDYZZA where XLXSBJDYZZA_JGBID=:pJGBID and XLXSBJDYZZA_XLXHID=:pXLXHID and XLXSBJDYZZA_XLGGID=:pXLGGID and XLXSBJDYZZA_DYDJID=:pDYDJID and XLXSBJDYZZA_XLBZID=:pXLBZID and XLXSBJDYZZA_YZID=:pYZID");
                sSQL.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                sSQL.ParamByName("pXLXHID").Value = sXLXH;
                sSQL.ParamByName("pXLGGID").Value = sXLGG;
                sSQL.ParamByName("pDYDJID").Value = sDYDJ;
                sSQL.ParamByName("pXLBZID").Value = sBZID;
                sSQL.ParamByName("pYZID").Value = this.cbxYZID.SelectedValue.Trim();
                DataSet dsExists = dberp.OpenDataSet(sSQL);
                if (dsExists.Tables[0].Rows.Count == 0)
                {
                    if (this.chkIns.Checked)
                    {
                        sSQL.Clear();
                        sSQL.Add("insert into XLXSBJDYZZA(XLXSBJDYZZA_JGBID,XLXSBJDYZZA_XLXHID,XLXSBJDYZZA_XLGGID,XLXSBJDYZZA_DYDJID,XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_YZID,XLXSBJDYZZA_YZZ,XLXSBJDYZZA_TJDH,XLXSBJDYZZA_WHR,XLXSBJDYZZA_WHRID,XLXSBJDYZZA_WHSJ)");
                        sSQL.Add(" values(:XLXSBJDYZZA_JGBID,:XLXSBJDYZZA_XLXHID,:XLXSBJDYZZA_XLGGID,:XLXSBJDYZZA_DYDJID,:XLXSBJDYZZA_XLBZID,:XLXSBJDYZZA_YZID,:XLXSBJDYZZA_YZZ,:XLXSBJDYZZA_TJDH,:XLXSBJDYZZA_WHR,:XLXSBJDYZZA_WHRID,:XLXSBJDYZZA_WHSJ)");
                        sSQL.ParamByName("XLXSBJDYZZA_JGBID").Value = this.txtJGBID.Value.Trim();
                        sSQL.ParamByName("XLXSBJDYZZA_XLXHID").Value = sXLXH;
                        sSQL.ParamByName("XLXSBJDYZZA_XLGGID").Value = sXLGG;
                        sSQL.ParamByName("XLXSBJDYZZA_DYDJID").Value = sDYDJ;
                        sSQL.ParamByName("XLXSBJDYZZA_XLBZID").Value = sBZID;
                        sSQL.ParamByName("XLXSBJDYZZA_YZID").Value = this.cbxYZID.SelectedValue.Trim();
                        // The cell in column 4 is rounded to the number of decimal places held in
                        // txtXSWS, which btnQD_Click sets from the factor's pricing mode. Each
                        // write also stamps the current user and the server-side DateTime.Now.
                        sSQL.ParamByName("XLXSBJDYZZA_YZZ").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sGetCellTest(dr, 4), 0), CMISproConvert.StrToInt(txtXSWS.Value));
                        sSQL.ParamByName("XLXSBJDYZZA_TJDH").Value = sTJDH;
                        sSQL.ParamByName("XLXSBJDYZZA_WHR").Value = tSession.UserName;
                        sSQL.ParamByName("XLXSBJDYZZA_WHRID").Value = tSession.UserId;
                        sSQL.ParamByName("XLXSBJDYZZA_WHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sSQL);
                    }
                }
                else
                {
                    // The update matches on the full six-part key, so it touches exactly the row
                    // that the existence check found.
                    sSQL.Clear();
                    sSQL.Add("update XLXSBJDYZZA set XLXSBJDYZZA_YZZ=:XLXSBJDYZZA_YZZ,XLXSBJDYZZA_TJDH=:XLXSBJDYZZA_TJDH,XLXSBJDYZZA_WHR=:XLXSBJDYZZA_WHR,XLXSBJDYZZA_WHRID=:XLXSBJDYZZA_WHRID,XLXSBJDYZZA_WHSJ=:XLXSBJDYZZA_WHSJ");
                    sSQL.Add(" where XLXSBJDYZZA_JGBID=:XLXSBJDYZZA_JGBID");
                    sSQL.Add("   and XLXSBJDYZZA_XLXHID=:XLXSBJDYZZA_XLXHID");
                    sSQL.Add("   and XLXSBJDYZZA_XLGGID=:XLXSBJDYZZA_XLGGID");
                    sSQL.Add("   and XLXSBJDYZZA_DYDJID=:XLXSBJDYZZA_DYDJID");
                    sSQL.Add("   and XLXSBJDYZZA_XLBZID=:XLXSBJDYZZA_XLBZID");
                    sSQL.Add("   and XLXSBJDYZZA_YZID=:XLXSBJDYZZA_YZID");
                    sSQL.ParamByName("XLXSBJDYZZA_JGBID").Value = this.txtJGBID.Value.Trim();
                    sSQL.ParamByName("XLXSBJDYZZA_XLXHID").Value = sXLXH;
                    sSQL.ParamByName("XLXSBJDYZZA_XLGGID").Value = sXLGG;
                    sSQL.ParamByName("XLXSBJDYZZA_DYDJID").Value = sDYDJ;
                    sSQL.ParamByName("XLXSBJDYZZA_XLBZID").Value = sBZID;
                    sSQL.ParamByName("XLXSBJDYZZA_YZID").Value = this.cbxYZID.SelectedValue.Trim();
                    sSQL.ParamByName("XLXSBJDYZZA_YZZ").Value = NumberUtils.RoundX(CMISproConvert.StrToFloat(sGetCellTest(dr, 4), 0), CMISproConvert.StrToInt(txtXSWS.Value));
                    sSQL.ParamByName("XLXSBJDYZZA_TJDH").Value = sTJDH;
                    sSQL.ParamByName("XLXSBJDYZZA_WHR").Value = tSession.UserName;
                    sSQL.ParamByName("XLXSBJDYZZA_WHRID").Value = tSession.UserId;
                    sSQL.ParamByName("XLXSBJDYZZA_WHSJ").Value = DateTime.Now;
                    dberp.ExecSQL(sSQL);
                }
            }
            //循环结束后一次性统一同步
            XLBJDUtils.SyncSpecHistoryAll(dberp, tSession);
        }
        /// <summary>
        /// Path for non-Oracle drivers. Every sheet row is copied into an in-memory table tagged
        /// with one batch ID and timestamp, and the table is bulk-loaded into V_XLXSBJDYZZ. A
        /// single MERGE then updates or inserts into XLXSBJDYZZA from that batch, and the batch's
        /// staging rows are deleted.
        /// </summary>
        private void InsertYZZA(TDatabase dberp, SqlBuilder sSQL, DataSet ds)
        {
            // The columns are added without types and in the staging table's column order.
            // SqlBulkCopy maps columns by position when no mappings are given, so this order must
            // match V_XLXSBJDYZZ.
            DataTable table = new DataTable("V_XLXSBJDYZZ");
            table.Columns.Add("V_XLXSBJDYZZ_ID");
            table.Columns.Add("V_XLXSBJDYZZ_TIMESTAMP");
            table.Columns.Add("V_XLXSBJDYZZ_XLXHID");
            table.Columns.Add("V_XLXSBJDYZZ_XLGGID");
            table.Columns.Add("V_XLXSBJDYZZ_DYDJID");
            table.Columns.Add("V_XLXSBJDYZZ_XLBZID");
            table.Columns.Add("V_XLXSBJDYZZ_YZID");
            table.Columns.Add("V_XLXSBJDYZZ_YZZ");
            table.Columns.Add("V_XLXSBJDYZZ_TJDH");
            // All rows of one import share this timestamp, taken from the server rather than the
            // web host.
            DateTime dtTIMESTAMP = MISproUtils.GetServerTime();
            int maxID;
            lock (oStagingIDLock)
            {
                // The batch ID is one more than both the staging table's current maximum and the
                // last ID issued in this process. For example, a table maximum of 7 and a last
                // issued ID of 9 give 10. The static counter stops two imports running at once in
                // this process from both reading maximum 7 and both using 8.
                maxID = Math.Max(CMISproDataBase.GetMaxXH("DBERP", "V_XLXSBJDYZZ", "V_XLXSBJDYZZ_ID", "") + 1, iLastStagingID + 1);
                iLastStagingID = maxID;
            }
            #region 加载标准数据
            Dictionary<string, string> BZXLZList = new Dictionary<string, string>();
            BZXLZList.Clear();
            sSQL.Clear();
            sSQL.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1 = 1 ");
            DataSet dsBZ = dberp.OpenDataSet(sSQL);
            if (dsBZ.Tables[0].Rows.Count > 0)
            {
                for (int j = 0; j < dsBZ.Tables[0].Rows.Count; j++)
                {
                    BZXLZList.Add(dsBZ.Tables[0].Rows[j]["XLBZ_XLBZID"].ToString().Trim(), dsBZ.Tables[0].Rows[j]["XLBZ_XLBZLXMC"].ToString().Trim());
                }
            }
            string ls_defXlbzID = XLBJDUtils.GetDefaultXLBZID();
            string ls_sGGWF = GetOption(102579000, "XLJGU007");
            #endregion
            // These rows apply the same spec normalisation and standard mapping as the Oracle
            // path, so both drivers store identical keys.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                DataRow dr1 = table.NewRow();
                dr1["V_XLXSBJDYZZ_ID"] = maxID;
                dr1["V_XLXSBJDYZZ_TIMESTAMP"] = dtTIMESTAMP;
                dr1["V_XLXSBJDYZZ_XLXHID"] = this.sGetCellTest(dr, 0).Trim();
                string sXLGG = this.sGetCellTest(dr, 1).Trim();
                if (ls_sGGWF.Equals("A"))
                {
                    sXLGG = sXLGG.Replace("x", "X").Replace("X", "*");
                    sXLGG = sXLGG.Replace("*", "×");
                }
                else if (ls_sGGWF.Equals("B"))
                {
                    sXLGG = sXLGG.Replace("x", "X").Replace("X", "*");
                    sXLGG = sXLGG.Replace("×", "*");
                }
                dr1["V_XLXSBJDYZZ_XLGGID"] = sXLGG;
                dr1["V_XLXSBJDYZZ_DYDJID"] = this.sGetCellTest(dr, 3).Trim();
                string sBZID = this.sGetCellTest(dr, 2).Trim();
                sBZID = XLBJDUtils.GetBZXLZBZID(sBZID, ls_defXlbzID, BZXLZList);
                dr1["V_XLXSBJDYZZ_XLBZID"] = sBZID;
                dr1["V_XLXSBJDYZZ_YZID"] = this.cbxYZID.SelectedValue.Trim();
                // Values are rounded here, before loading, so the MERGE copies them unchanged.
                dr1["V_XLXSBJDYZZ_YZZ"] = NumberUtils.RoundX(CMISproConvert.StrToFloat(sGetCellTest(dr, 4), 0), CMISproConvert.StrToInt(txtXSWS.Value));
                string sTJDH = "";
                if (ds.Tables[0].Columns.Contains("调价代号"))
                    sTJDH = this.sGetCellTest(dr, 5).Trim();
                dr1["V_XLXSBJDYZZ_TJDH"] = sTJDH;
                table.Rows.Add(dr1);
            }
            //批量插入
            if (dberp.DriverName != "ORACLE")
            {
                // The bulk copy opens its own connection, built by GetStdConnStr from the DBMAIN
                // application setting, rather than using dberp. Timeout is 600 seconds and rows
                // are sent in batches of 10000.
                SqlConnectionStringBuilder scsb = new SqlConnectionStringBuilder(GetStdConnStr(dberp.DriverName,
                                                  System.Configuration.ConfigurationManager.AppSettings["DBMAIN"]));
                SqlBulkCopy bulkCopy = new SqlBulkCopy(scsb.ToString());
                bulkCopy.BulkCopyTimeout = 600;         //超时时间（秒）
                bulkCopy.BatchSize = 10000;             //每次传输的行数
                bulkCopy.DestinationTableName = "V_XLXSBJDYZZ"; //服务器上目标表的名称 
                bulkCopy.WriteToServer(table); 
            }
            sSQL.Clear();
            // The source is limited to this import's batch ID, so staging rows from other imports
            // running at the same time are ignored. The price table ID is not stored in the
            // staging rows; it comes in as the JGBID parameter in both the join and the insert.
            sSQL.Add(" merge into XLXSBJDYZZA tar ");
            sSQL.Add(" using ( ");
            sSQL.Add("     select ");
            sSQL.Add("         V_XLXSBJDYZZ_XLXHID, ");//型号
            sSQL.Add("         V_XLXSBJDYZZ_XLGGID, ");//规格
            sSQL.Add("         V_XLXSBJDYZZ_DYDJID, ");//电压等级
            sSQL.Add("         V_XLXSBJDYZZ_XLBZID, ");//标准
            sSQL.Add("         V_XLXSBJDYZZ_YZID, ");//调价因子ID
            sSQL.Add("         V_XLXSBJDYZZ_YZZ, ");//调价因子值
            sSQL.Add("         V_XLXSBJDYZZ_TJDH ");//调价代号
            sSQL.Add("     from V_XLXSBJDYZZ ");
            sSQL.Add("    where V_XLXSBJDYZZ_ID  = :V_XLXSBJDYZZ_ID ");
            sSQL.Add(" ) sor ");
            sSQL.Add(" on ( ");
            sSQL.Add("        XLXSBJDYZZA_JGBID  = :XLXSBJDYZZA_JGBID ");
            sSQL.Add("    and XLXSBJDYZZA_XLXHID = V_XLXSBJDYZZ_XLXHID ");
            sSQL.Add("    and XLXSBJDYZZA_XLGGID = V_XLXSBJDYZZ_XLGGID ");
            sSQL.Add("    and XLXSBJDYZZA_DYDJID = V_XLXSBJDYZZ_DYDJID ");
            sSQL.Add("    and XLXSBJDYZZA_XLBZID = V_XLXSBJDYZZ_XLBZID ");
            sSQL.Add("    and XLXSBJDYZZA_YZID   = V_XLXSBJDYZZ_YZID ");
            sSQL.Add(" ) ");
            // Matched rows always get the new value, the adjustment code and the current user and
            // time, whatever chkIns says.
            sSQL.Add(" when matched then ");
            sSQL.Add("     update set ");
            sSQL.Add("         XLXSBJDYZZA_YZZ   = V_XLXSBJDYZZ_YZZ, ");
            sSQL.Add("         XLXSBJDYZZA_TJDH  = V_XLXSBJDYZZ_TJDH, ");
            sSQL.Add("         XLXSBJDYZZA_WHR   = :XLXSBJDYZZA_WHR, ");
            sSQL.Add("         XLXSBJDYZZA_WHRID = :XLXSBJDYZZA_WHRID, ");
            sSQL.Add("         XLXSBJDYZZA_WHSJ  = :XLXSBJDYZZA_WHSJ ");
            // The "not matched" branch is added only when chkIns is checked; without it, keys that
            // are new to XLXSBJDYZZA are left out.
            if (this.chkIns.Checked)
            {
                sSQL.Add(" when not matched then ");
                sSQL.Add("     insert ( ");
                sSQL.Add("         XLXSBJDYZZA_JGBID, ");
                sSQL.Add("         XLXSBJDYZZA_XLXHID, ");
                sSQL.Add("         XLXSBJDYZZA_XLGGID, ");
                sSQL.Add("         XLXSBJDYZZA_DYDJID, ");
                sSQL.Add("         XLXSBJDYZZA_XLBZID, ");
                sSQL.Add("         XLXSBJDYZZA_YZID, ");
                sSQL.Add("         XLXSBJDYZZA_YZZ, ");
                sSQL.Add("         XLXSBJDYZZA_TJDH, ");
                sSQL.Add("         XLXSBJDYZZA_WHR, ");
                sSQL.Add("         XLXSBJDYZZA_WHRID, ");
                sSQL.Add("         XLXSBJDYZZA_WHSJ ");
                sSQL.Add("     ) ");
                sSQL.Add("     values ( ");
                sSQL.Add("         :XLXSBJDYZZA_JGBID, ");
                sSQL.Add("         V_XLXSBJDYZZ_XLXHID, ");
                sSQL.Add("         V_XLXSBJDYZZ_XLGGID, ");
                sSQL.Add("         V_XLXSBJDYZZ_DYDJID, ");
                sSQL.Add("         V_XLXSBJDYZZ_XLBZID, ");
                sSQL.Add("         V_XLXSBJDYZZ_YZID, ");
                sSQL.Add("         V_XLXSBJDYZZ_YZZ, ");
                sSQL.Add("         V_XLXSBJDYZZ_TJDH, ");
                sSQL.Add("         :XLXSBJDYZZA_WHR, ");
                sSQL.Add("         :XLXSBJDYZZA_WHRID, ");
                sSQL.Add("         :XLXSBJDYZZA_WHSJ ");
                sSQL.Add("     ) ");
            }
            sSQL.ParamByName("XLXSBJDYZZA_JGBID").Value = this.txtJGBID.Value.Trim();
            sSQL.ParamByName("XLXSBJDYZZA_WHR").Value = tSession.UserName;
            sSQL.ParamByName("XLXSBJDYZZA_WHRID").Value = tSession.UserId;
            sSQL.ParamByName("XLXSBJDYZZA_WHSJ").Value = DateTime.Now;
            // All parameters are bound after the text is complete, because the insert branch and
            // its parameters may or may not be present.
            sSQL.ParamByName("V_XLXSBJDYZZ_ID").Value = maxID;
            dberp.ExecSQL(sSQL);

            //删除本次插入临时表中的数据
            sSQL.Clear();
            // Removes only this batch's staging rows; rows tagged with other IDs stay in place.
            sSQL.Add("DELETE FROM V_XLXSBJDYZZ WHERE V_XLXSBJDYZZ_ID=:V_XLXSBJDYZZ_ID ");
            sSQL.ParamByName("V_XLXSBJDYZZ_ID").Value = maxID;
            dberp.ExecSQL(sSQL);

            //循环结束后一次性统一同步
            XLBJDUtils.SyncSpecHistoryAll(dberp, tSession);
        }
        /// <summary>
        /// Throws with a user-facing message unless the sheet's layout and key values are
        /// acceptable. The first five headers must equal, after trimming and in this order, the
        /// four fixed captions and then the selected factor's display text. An optional sixth
        /// header must be the adjustment-code caption, and any columns after the sixth are not
        /// checked.
        /// </summary>
        private void ExcelColumnValid(DataSet ds)
        {
            Dictionary<string, string> BZXLZList = new Dictionary<string, string>();
            BZXLZList.Add("0", "型号");
            BZXLZList.Add("1", "规格");
            BZXLZList.Add("2", "标准");
            BZXLZList.Add("3", "电压等级");
            // Uses the display text, not the ID, so the header must carry the "(元)" or "(%)"
            // suffix that Page_Load added.
            BZXLZList.Add("4", this.cbxYZID.SelectedItem.Text.Trim());
            for (int i = 0; i < 5; i++)
            {
                if (!ds.Tables[0].Columns[i].ColumnName.Trim().Equals(BZXLZList[i.ToString()].Trim()))
                {
                    throw new Exception("导入文件的内容格式不正确，Excel栏目依次为：型号、规格、标准、电压等级、" + this.cbxYZID.SelectedItem.Text.Trim() + "！");
                }
            }
            if (ds.Tables[0].Columns.Count > 5)
            {
                if (!ds.Tables[0].Columns[5].ColumnName.Trim().Equals("调价代号"))
                    throw new Exception("导入文件的内容格式不正确，Excel栏目依次为：型号、规格、标准、电压等级、" + this.cbxYZID.SelectedItem.Text.Trim() + "、调价代号！");
            }
            // Builds lookup lists of allowed models, standard IDs and voltage levels from the
            // reference tables. Model and voltage entries are trimmed, upper-cased and
            // de-duplicated, so cell values are compared without regard to case.
            List<string> xhList = new List<string>();
            List<string> bzList = new List<string>();
            List<string> djList = new List<string>();
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);
            #region 加载型号数据
            sSQL.Clear();
            // Models whose TYBZ flag is Y are excluded; a null flag counts as active.
            sSQL.Add(" select XLXHB_XLXHID from XLXHB where coalesce(XLXHB_TYBZ,'N')<>'Y' order by XLXHB_XLXHID ");
            DataSet dsXlXh = dberp.OpenDataSet(sSQL);
            if (dsXlXh.Tables[0].Rows.Count > 0)
            {
                xhList.Clear();
                for (int i = 0; i < dsXlXh.Tables[0].Rows.Count; i++)
                {
                    if (!xhList.Contains(dsXlXh.Tables[0].Rows[i][0].ToString().Trim().ToUpper()))
                        xhList.Add(dsXlXh.Tables[0].Rows[i][0].ToString().Trim().ToUpper());
                }
            }
            #endregion
            #region 加载标准数据
            Dictionary<string, string> BZXLZList1 = new Dictionary<string, string>();
            BZXLZList1.Clear();
            sSQL.Clear();
            sSQL.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1 = 1 ");
            DataSet dsBZ = dberp.OpenDataSet(sSQL);
            if (dsBZ.Tables[0].Rows.Count > 0)
            {
                for (int j = 0; j < dsBZ.Tables[0].Rows.Count; j++)
                {
                    // The same standard map as the write paths is built here, so the check follows
                    // the same mapping; bzList holds the IDs exactly as stored.
                    BZXLZList1.Add(dsBZ.Tables[0].Rows[j]["XLBZ_XLBZID"].ToString().Trim(), dsBZ.Tables[0].Rows[j]["XLBZ_XLBZLXMC"].ToString().Trim());
                    if (!bzList.Contains(dsBZ.Tables[0].Rows[j]["XLBZ_XLBZID"].ToString().Trim()))
                        bzList.Add(dsBZ.Tables[0].Rows[j]["XLBZ_XLBZID"].ToString().Trim());
                }
            }
            #endregion
            #region 加载电压等级数据
            sSQL.Clear();
            // Voltage levels flagged Y in TYBZ are excluded, as with models.
            sSQL.Add(" select XLDYDJB_DYDJID from XLDYDJB where coalesce(XLDYDJB_TYBZ,' ')<>'Y' order by XLDYDJB_XH ");
            dsXlXh = dberp.OpenDataSet(sSQL);
            if (dsXlXh.Tables[0].Rows.Count > 0)
            {
                djList.Clear();
                for (int i = 0; i < dsXlXh.Tables[0].Rows.Count; i++)
                {
                    if (!djList.Contains(dsXlXh.Tables[0].Rows[i][0].ToString().Trim().ToUpper()))
                        djList.Add(dsXlXh.Tables[0].Rows[i][0].ToString().Trim().ToUpper());
                }
            }
            #endregion
            string ls_defXlbzID = XLBJDUtils.GetDefaultXLBZID();
            // Data row i is reported as row i + 2, so the first data row shows as row 2, the row
            // after the header line that became the column names. Validation stops at the first
            // failing row.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                if (!xhList.Contains(ds.Tables[0].Rows[i][0].ToString().Trim().ToUpper()))
                {
                    throw new Exception("第" + (i + 2).ToString() + "行型号为空或不存在或已停用，不允许导入！");
                }
                string ls_bz = ds.Tables[0].Rows[i][2].ToString().Trim();
                // The standard cell is mapped to an ID the same way the write paths do it, then
                // upper-cased before being looked up in bzList.
                ls_bz = XLBJDUtils.GetBZXLZBZID(ls_bz, ls_defXlbzID, BZXLZList1).ToUpper();
                if (!bzList.Contains(ls_bz))
                {
                    throw new Exception("第" + (i + 2).ToString() + "行标准为空或不存在或已停用，不允许导入！");
                }
                // An empty voltage cell fails unless an empty ID is one of the active voltage
                // levels.
                if (!djList.Contains(ds.Tables[0].Rows[i][3].ToString().Trim().ToUpper()))
                {
                    throw new Exception("第" + (i + 2).ToString() + "行电压等级为空或不存在或已停用，不允许导入！");
                }
            }
        }
        /// <summary>
        /// 读取导入的Excel文件
        /// </summary>
        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string lsMsg = "";
            // Used when the process is not x86. Reading problems come back through lsMsg rather
            // than as an exception, so any non-blank message is turned into an exception here to
            // abort the import.
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref lsMsg);
            if (!lsMsg.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！具体原因：" + lsMsg);
            }
        }
        /// <summary>
        /// Reads a cell as trimmed text with CRLF and LF line breaks removed, so a wrapped cell
        /// such as " YJV\r\n22 " becomes "YJV22". The trim runs before the replacements, and a lone
        /// CR is kept.
        /// </summary>
        private string sGetCellTest(DataRow Row, int ColumnIndex)
        {
            return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }
    }
    /// <summary>
    /// Only registers eight field names with their display captions for the base named-query class;
    /// it has no logic of its own here.
    /// </summary>
    public class PriceTableDetailQuery : BraraRia.N_MODEL.Page.TBaseNamedQuery
    {
        public PriceTableDetailQuery()
        {
            this.AddFieldDefs("XLXHID", "型号");
            this.AddFieldDefs("XLGGID", "规格");
            this.AddFieldDefs("ST", "标准");
            this.AddFieldDefs("DYDJ", "电压等级");
            this.AddFieldDefs("JGBID", "价格表编号");
            this.AddFieldDefs("XH", "序号");
            this.AddFieldDefs("CKRQ", "参考日期");
            this.AddFieldDefs("BZ", "备注");
        }
    }
}
