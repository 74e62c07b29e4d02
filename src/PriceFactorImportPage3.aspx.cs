/*
 * Imports an Excel sheet of per-factor values for one price table, identified by the JGBID page
 * parameter and the factor picked in PriceFactorCombo, into XLXSJGBYZZ8. Page_Load fills the combo
 * with that table's factors on first load. btnQD_Click opens a transaction, reads the file, checks
 * its five headers with ExcelColumnValid, upserts each row through InsertYZZ1 and calls
 * XLBJDUtils.SyncSpecHistoryByGroupYzz8 before committing. Any exception rolls the whole import
 * back and shows its message. On success the page asks its opener to refresh and closes itself.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using BraraRia.N_MISPRO.Extend;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW; 

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Small dialog card page whose standard toolbar is switched off in Page_Load, so the import is
    /// driven by the page's own buttons.
    /// </summary>
    public class PriceFactorImportPage3 : SingleCardBase
    {
        protected Table ParameterTable;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtLabel GtLabel2;
        protected gtComboBox PriceFactorCombo;
        protected gtLabel FileLabel;
        protected gtAsyncFileUpload fupdPost;
        protected gtCheckBox InsertNewCheck;
        protected gtLabel GtLabel1;
        protected Label lblTitle;
        /// <summary>
        /// Keeps the JGBID page parameter across postbacks; it is set on first load and read by the
        /// combo query and by every statement in InsertYZZ1.
        /// </summary>
        protected HiddenField txtJGBID;

        /// <summary>
        /// Handed to the base class as CurEntity and not otherwise used here; all reads and writes
        /// go through SQL.
        /// </summary>
        private SpecPriceAdjustEntity entity = new SpecPriceAdjustEntity();

        /// <summary>
        /// Casts base.Master on each access, so running the page under a different master type
        /// raises InvalidCastException.
        /// </summary>
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Page identity and dialog size are set on every request, postbacks included, before
            // InitPage runs.
            UMID = 100860096;
            UMName = "按材料重量每吨加价调表价";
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

            // Uploads go to temporary storage and are filtered to XLS and XLSX; btnQD_Click reads
            // the file back from fupdPost.FilePath.
            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.Temp;
            fupdPost.Filter = "XLS,XLSX";  InitPage();

            // The combo is built only on the first request, so a postback does not rebuild it and
            // reset the user's choice before btnQD_Click reads it.
            if (!IsPostBack)
            {
                txtJGBID.Value = PageParam.GetRTrimString("JGBID");
                // New rows are inserted by default; when unticked, InsertYZZ1 only updates rows
                // that already exist.
                InsertNewCheck.Checked = true;

                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sSQL = new SqlBuilder(dberp);

                sSQL.Clear();
                sSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
                sSQL.Add("  from XLXSTZYZ");
                // Lists only factors with MXBH 'JZJ' and TJYS '8' for the current JGBID, ordered
                // by factor id and then XSXH.
                sSQL.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='8' ");
                sSQL.Add(" and XLXSTZYZ_JGBID = :pJGBID");
                sSQL.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
                sSQL.ParamByName("pJGBID").Value = txtJGBID.Value;

                DataSet DS = dberp.OpenDataSet(sSQL);
                PriceFactorCombo.ClearItems();

                // Each item's value is YZID, and its text is YZMC plus a suffix chosen by JJFS:
                // 'JJ' adds '(元)', 'JD' or 'KD' add '(%)', and anything else adds nothing. For
                // example, factor A with JJFS 'JJ' shows as 'A(元)', and ExcelColumnValid later
                // requires exactly that text as the fifth header.
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    string fhStr = "";
                    if (DS.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                    {
                        fhStr = "(元)";
                    }
                    else if (DS.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD") || DS.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD"))
                    {
                        fhStr = "(%)";
                    }
                    this.PriceFactorCombo.Items.Add(new ListItem(DS.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + fhStr, DS.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim()));
                }
            }
        }

        protected void btnQD_Click(object sender, EventArgs e)
        {
            // Both checks return before any transaction is opened, so a missing file or factor
            // leaves the database untouched.
            if (fupdPost.FilePath.Equals(""))
            {
                ShowMessage("请选择需要导入的文件！"); return;
            }
            else
            {
                if (PriceFactorCombo.SelectedValue.Trim().Equals(""))
                {
                    ShowMessage("请选择待设置的调价因子！"); return;
                }
                else
                {
                    TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder sSQL = new SqlBuilder(dberp);

                    try
                    {
                        // The progress text is cleared only on failure; on success the dialog
                        // closes instead.
                        lblTitle.Text = "正在导入数据，请稍后...";
                        // The transaction covers the history sync as well as every row write, so
                        // an exception anywhere below undoes all of it in the catch.
                        dberp.BeginTrans();

                        DataSet DS = new DataSet();
                        // The reader depends on process bitness: X86 uses
                        // XLBJDUtils.ReadFromExcelFile, and any other bitness uses ReadWJ.
                        if (AppRuntime.BitType == AppBitType.X86)
                            DS = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, 0, "");
                        else
                            ReadWJ(fupdPost.FilePath, ref DS);
                        
                        // Headers are checked before anything is written, so a file with wrong
                        // columns fails with no row changed.
                        ExcelColumnValid(DS);

                        InsertYZZ1(dberp, sSQL, DS);

                        // Runs after every row is written and receives the same dberp as the
                        // upserts.
                        XLBJDUtils.SyncSpecHistoryByGroupYzz8(dberp, tSession);

                        dberp.CommitTrans();

                        ShowMessage("设置完成！");

                        // Clicks the opener's button whose id arrived as the btnRefresh1CID page
                        // parameter, then closes this dialog.
                        DialogOperationScript domain = new DialogOperationScript(this);
                        domain.ClickOwnerButton(PageParam.GetRTrimString("btnRefresh1CID"));
                        domain.CloseSelf();
                        domain.Execute();
                    }
                    catch (Exception ex)
                    {
                        lblTitle.Text = "";
                        // Rolls back before showing the message, so no partial import is kept; the
                        // user sees the exception text, for example ExcelColumnValid's header
                        // message.
                        dberp.RollbackTrans();
                        ShowMessage(ex.Message);
                    }
                }
            }
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            this.CloseWindow();
        }

        /// <summary>
        /// Upserts one XLXSJGBYZZ8 row per Excel row, keyed by JGBID, the first four cells and the
        /// selected YZID, with the value from column 4. Existing keys get the new value plus the
        /// current user and time. Missing keys are inserted only when InsertNewCheck is ticked and
        /// are otherwise skipped without notice.
        /// </summary>
        private void InsertYZZ1(TDatabase dberp, SqlBuilder sSQL, DataSet ds)
        {
            // Maps every XLBZ id to its XLBZLXMC, loaded once and passed with the default id to
            // GetBZXLZBZID for each row; Dictionary.Add throws on a repeated id, which rolls the
            // import back.
            Dictionary<string, string> dicBZ = new Dictionary<string, string>();
            dicBZ.Clear();

            sSQL.Clear();
            sSQL.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1 = 1 ");
            DataSet DS = dberp.OpenDataSet(sSQL);

            if (DS.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    dicBZ.Add(DS.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim(), DS.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim());
                }
            }

            string sXLBZID = XLBJDUtils.GetDefaultXLBZID();
            //是否规范处理型号规格
            string xlggxhgf = GetOption(102579000, "XLJGU007");

            foreach (DataRow row in ds.Tables[0].Rows)
            {
                string sXLXHID = this.sGetCellTest(row, 0).Trim();
                string sXLGGID = this.sGetCellTest(row, 1).Trim();

                // Option A turns spec separators into '×' and option B into '*'; any other value
                // leaves the spec as typed. Order matters: under A, '3x2.5' goes 'x'→'X'→'*'→'×'
                // to give '3×2.5', and a typed '*' also ends as '×'. Under B, both '3x2.5' and
                // '3×2.5' become '3*2.5'.
                if (xlggxhgf.Equals("A"))
                {
                    sXLGGID = sXLGGID.Replace("x", "X").Replace("X", "*").Replace("*", "×");
                }
                else if (xlggxhgf.Equals("B"))
                {
                    sXLGGID = sXLGGID.Replace("x", "X").Replace("X", "*").Replace("×", "*");
                }

                string sXLBZ = this.sGetCellTest(row, 2).Trim();
                sXLBZ = XLBJDUtils.GetBZXLZBZID(sXLBZ, sXLBZID, dicBZ);

                string sDYDJID = this.sGetCellTest(row, 3).Trim();

                sSQL.Clear();
                sSQL.Add("select 1 from XLXSJGBYZZ8 where XLXSJGBYZZ8_JGBID=:pJGBID and XLXSJGBYZZ8_XLXHID=:pXLXHID and XLXSJGBYZZ8_XLGGID=:pXLGGID and XLXSJGBYZZ8_DYDJID=:pDYDJID and XLXSJGBYZZ8_XLBZID=:pXLBZID and XLXSJGBYZZ8_YZID=:pYZID");
                sSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                sSQL.ParamByName("pXLXHID").Value = sXLXHID;
                sSQL.ParamByName("pXLGGID").Value = sXLGGID;
                sSQL.ParamByName("pDYDJID").Value = sDYDJID;
                sSQL.ParamByName("pXLBZID").Value = sXLBZ;
                sSQL.ParamByName("pYZID").Value = PriceFactorCombo.SelectedValue.Trim();

                // The existence check and the write below use the same six key values, so the
                // update targets exactly the row just found.
                if (dberp.OpenDataSet(sSQL).Tables[0].Rows.Count > 0)
                {
                    //更新记录
                    sSQL.Clear();
                    sSQL.Add("update XLXSJGBYZZ8 set XLXSJGBYZZ8_YZZ=:XLXSJGBYZZ8_YZZ,XLXSJGBYZZ8_WHR=:XLXSJGBYZZ8_WHR,XLXSJGBYZZ8_WHRID=:XLXSJGBYZZ8_WHRID,XLXSJGBYZZ8_WHSJ=:XLXSJGBYZZ8_WHSJ");
                    sSQL.Add(" where XLXSJGBYZZ8_JGBID=:XLXSJGBYZZ8_JGBID");
                    sSQL.Add("   and XLXSJGBYZZ8_XLXHID=:XLXSJGBYZZ8_XLXHID");
                    sSQL.Add("   and XLXSJGBYZZ8_XLGGID=:XLXSJGBYZZ8_XLGGID");
                    sSQL.Add("   and XLXSJGBYZZ8_DYDJID=:XLXSJGBYZZ8_DYDJID");
                    sSQL.Add("   and XLXSJGBYZZ8_XLBZID=:XLXSJGBYZZ8_XLBZID");
                    sSQL.Add("   and XLXSJGBYZZ8_YZID=:XLXSJGBYZZ8_YZID");

                    sSQL.ParamByName("XLXSJGBYZZ8_JGBID").Value = txtJGBID.Value.Trim();
                    sSQL.ParamByName("XLXSJGBYZZ8_XLXHID").Value = sXLXHID;
                    sSQL.ParamByName("XLXSJGBYZZ8_XLGGID").Value = sXLGGID;
                    sSQL.ParamByName("XLXSJGBYZZ8_DYDJID").Value = sDYDJID;
                    sSQL.ParamByName("XLXSJGBYZZ8_XLBZID").Value = sXLBZ;
                    sSQL.ParamByName("XLXSJGBYZZ8_YZID").Value = PriceFactorCombo.SelectedValue.Trim();
                    // Column 4 is converted by CMISproConvert.StrToFloat with 0 as the second
                    // argument; inserts use the same conversion.
                    sSQL.ParamByName("XLXSJGBYZZ8_YZZ").Value = CMISproConvert.StrToFloat(this.sGetCellTest(row, 4), 0);
                    sSQL.ParamByName("XLXSJGBYZZ8_WHR").Value = tSession.UserName;
                    sSQL.ParamByName("XLXSJGBYZZ8_WHRID").Value = tSession.UserId;
                    // The maintainer fields record the session user and the web server's local
                    // time.
                    sSQL.ParamByName("XLXSJGBYZZ8_WHSJ").Value = DateTime.Now;

                    dberp.ExecSQL(sSQL);
                }
                else
                {
                    //插入记录
                    if (InsertNewCheck.Checked)
                    {
                        sSQL.Clear();
                        sSQL.Add("insert into XLXSJGBYZZ8(XLXSJGBYZZ8_JGBID,XLXSJGBYZZ8_XLXHID,XLXSJGBYZZ8_XLGGID,XLXSJGBYZZ8_DYDJID,XLXSJGBYZZ8_XLBZID,XLXSJGBYZZ8_YZID,XLXSJGBYZZ8_YZZ,XLXSJGBYZZ8_WHR,XLXSJGBYZZ8_WHRID,XLXSJGBYZZ8_WHSJ)");
                        sSQL.Add(" values(:XLXSJGBYZZ8_JGBID,:XLXSJGBYZZ8_XLXHID,:XLXSJGBYZZ8_XLGGID,:XLXSJGBYZZ8_DYDJID,:XLXSJGBYZZ8_XLBZID,:XLXSJGBYZZ8_YZID,:XLXSJGBYZZ8_YZZ,:XLXSJGBYZZ8_WHR,:XLXSJGBYZZ8_WHRID,:XLXSJGBYZZ8_WHSJ)");

                        sSQL.ParamByName("XLXSJGBYZZ8_JGBID").Value = txtJGBID.Value.Trim();
                        sSQL.ParamByName("XLXSJGBYZZ8_XLXHID").Value = sXLXHID;
                        sSQL.ParamByName("XLXSJGBYZZ8_XLGGID").Value = sXLGGID;
                        sSQL.ParamByName("XLXSJGBYZZ8_DYDJID").Value = sDYDJID;
                        sSQL.ParamByName("XLXSJGBYZZ8_XLBZID").Value = sXLBZ;
                        sSQL.ParamByName("XLXSJGBYZZ8_YZID").Value = PriceFactorCombo.SelectedValue.Trim();
                        sSQL.ParamByName("XLXSJGBYZZ8_YZZ").Value = CMISproConvert.StrToFloat(this.sGetCellTest(row, 4), 0);
                        sSQL.ParamByName("XLXSJGBYZZ8_WHR").Value = tSession.UserName;
                        sSQL.ParamByName("XLXSJGBYZZ8_WHRID").Value = tSession.UserId;
                        sSQL.ParamByName("XLXSJGBYZZ8_WHSJ").Value = DateTime.Now;

                        dberp.ExecSQL(sSQL);
                    }
                }
            }
        }

        /// <summary>
        /// The first five headers must be, in order and after trimming, 型号, 规格, 标准, 电压等级 and the
        /// selected factor's display text including its suffix. For factor A with JJFS 'JJ', the
        /// fifth header must read 'A(元)'. Columns after the fifth are ignored, and fewer than five
        /// make Columns[i] throw, which also ends in rollback.
        /// </summary>
        private void ExcelColumnValid(DataSet ds)
        {
            Dictionary<string, string> dicColName = new Dictionary<string, string>();
            dicColName.Add("0", "型号");
            dicColName.Add("1", "规格");
            dicColName.Add("2", "标准");
            dicColName.Add("3", "电压等级");
            dicColName.Add("4", PriceFactorCombo.SelectedItem.Text.Trim());

            for (int i = 0; i < 5; i++)
            {
                if (!ds.Tables[0].Columns[i].ColumnName.Trim().Equals(dicColName[i.ToString()].Trim()))
                {
                    throw new Exception("导入文件的内容格式不正确，Excel栏目依次为：型号、规格、标准、电压等级、" + PriceFactorCombo.SelectedItem.Text.Trim() + "！");
                }
            }
        }

        /// <summary>
        /// Reads the file through TExcelData.ReadExcel and turns any non-empty message it returns
        /// into an exception, so a read problem aborts the import before validation.
        /// </summary>
        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string msg = "";
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref msg);

            if (!msg.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！具体原因：" + msg);
            }
        }
        
        /// <summary>
        /// Trims the cell and removes CRLF and LF, so ' YJV\r\n22 ' becomes 'YJV22'; a lone '\r' is
        /// kept. DBNull cells yield an empty string.
        /// </summary>
        private string sGetCellTest(DataRow Row, int ColumnIndex)
        {
            return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }
    }
}
