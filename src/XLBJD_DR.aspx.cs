/*
 * Imports cable quote detail rows from an uploaded Excel sheet into the quote whose id arrives as
 * the page parameter BJDID, inside one database transaction. Page_Load sets up the pop-up card and
 * the upload control, and btnQD_Click drives the import: read the file, map the sheet headers to
 * logical columns, then insert and recalculate rows. ExcelColumnValid fills the shared ColumnNames
 * map, which InsertMX reads, so the mapping must run first. A failure at any step rolls back every
 * row written by that import and shows the exception text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Small card page that hosts the file picker, a confirm button (btnQD) and a cancel button
    /// (btnQX). The whole import runs inside the confirm handler, and the page has no save or edit
    /// actions of its own.
    /// </summary>
    public class CableQuoteFormatImportPage : SingleCardBase
    {
        protected Table ImportTable;
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected gtLabel lblWJ;
        protected gtAsyncFileUpload fupdPost;
        protected gtLabel GtLabel2;
        protected gtLabel lblLMSM;
        protected Label lblTitle;
        protected HiddenField txtBJDID;

        /// <summary>
        /// Assigned to CurEntity in Page_Load before InitPage runs. The import never reads or
        /// writes it.
        /// </summary>
        private XLBJD_DREntity entity = new XLBJD_DREntity();
        /// <summary>
        /// Maps a logical column code ("1" to "12", the same codes as GetBJLMMC) to the sheet's
        /// zero-based column index, stored as text. A missing key means the sheet has no such
        /// column, and InsertMX then uses a default or skips that field.
        /// </summary>
        Dictionary<string, string> ColumnNames = new Dictionary<string, string>();
        /// <summary>
        /// Standard id to standard name, loaded by GetALLXLBZ and passed to XLBJDUtils.GetBZXLZBZID
        /// to turn the sheet's standard text into an id.
        /// </summary>
        Dictionary<string, string> dicXLBZ = new Dictionary<string, string>();

        /// <summary>
        /// Hides the base Master with the concrete MasterSingleCard type so the toolbar switches
        /// below can be set.
        /// </summary>
        public new MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)((Page)this).Master;
            }
        }

        /// <summary>
        /// Runs on every request, postbacks included, so the toolbar and upload settings are in
        /// place before the click handlers fire.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";
            // CurMaster and CurEntity are assigned before InitPage is called at the end of this
            // method.
            CurMaster = this.Master;
            CurEntity = this.entity;
            PageHeight = 180;
            PageWidth = 420;

            // Every toolbar button on the master card is switched off, so the only actions left on
            // the page are confirm and cancel.
            this.Master.EnableAttachBtn = false;
            this.Master.EnableCancelBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableInsertBtn = false;
            this.Master.EnablePrintBtn = false;
            this.Master.EnableRefreshBtn = false;
            this.Master.EnableSaveBtn = false;
            // On a 32-bit process only .xls files are offered, matching the reader chosen in
            // btnQD_Click, and 64-bit processes also accept .xlsx.
            this.fupdPost.FileSaveType = N_CONTROL.gtAsyncFileUpload.DFileSaveType.Temp;
            if (AppRuntime.BitType == AppBitType.X86)
            {
                this.fupdPost.Filter = "XLS";
            }
            else
            {
                this.fupdPost.Filter = "XLS,XLSX";
            }
            // The column hint label is filled only on the first load and keeps its text across
            // postbacks.
            if (!IsPostBack)
            {
                SetlblText(PageParam.GetRTrimString("PZXH"));
            }
            InitPage(); //调用父类方法
        }

        /// <summary>
        /// Control flow: check that a file was chosen, begin the transaction, read the sheet, map
        /// its columns, insert the rows, then commit and close the window. Any exception rolls back
        /// and shows its message.
        /// </summary>
        protected void btnQD_Click(object sender, EventArgs e)
        {
            // An empty FilePath means nothing was uploaded. In that case the handler returns
            // before any transaction is opened.
            if (fupdPost.FilePath.Equals(""))
            {
                ShowMessage("请选择需要导入的文件！");
                return;
            }
            N_MISPRO.Data.TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);
            try
            {
                lblTitle.Text = "正在导入数据，请稍后...";
                // The transaction is opened on this dberp instance, and InsertMX receives that
                // same instance for all of its writes.
                dberp.BeginTrans();
                DataSet aDataExcel = new DataSet();
                // The file reader depends on process bitness: XLBJDUtils reads sheet 0 on x86, and
                // ReadWJ uses TExcelData otherwise.
                if (AppRuntime.BitType == AppBitType.X86)
                {
                    aDataExcel = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, 0, ""); //读导入文件
                }
                else
                {
                    ReadWJ(fupdPost.FilePath, ref aDataExcel);
                }
                // Must come before InsertMX, because it fills the ColumnNames map that InsertMX
                // reads, and it throws if no model or spec column can be found.
                ExcelColumnValid(PageParam.GetRTrimString("PZXH"), aDataExcel);
                InsertMX(dberp, sSQL, aDataExcel);
                dberp.CommitTrans();
                ShowMessage("导入成功！");
                CloseWindow();
            }
            catch (Exception ex)
            {
                // Clears the progress text, undoes every insert and update from this import, and
                // shows the exception message to the user.
                lblTitle.Text = "";
                dberp.RollbackTrans();
                ShowMessage(ex.Message);
            }
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }

        /// <summary>
        /// For each sheet row that has a model and a spec, inserts one XLXSBJDMX line with zeroed
        /// cost fields, a quantity and a fixed or zero price. It then calls the helpers that update
        /// and recalculate the new lines, and finally overwrites amounts for rows whose sheet gave
        /// an adjusted quote amount.
        /// </summary>
        private void InsertMX(N_MISPRO.Data.TDatabase dberp, N_MISPRO.Data.SqlBuilder sSQL, DataSet ds)
        {
            // Rounding digits for the JGBBJJCE amounts in the later update, taken from option
            // BJU002 (5 when unset) and clamped to 0..8. For example, an option value of 12
            // becomes 8 and -1 becomes 0.
            int iXSJDNUM = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (iXSJDNUM < 0)
            {
                iXSJDNUM = 0;
            }
            else if (iXSJDNUM > 8)
            {
                iXSJDNUM = 8;
            }
            // Loads all standards into dicXLBZ before the loop, because every row's standard text
            // is resolved against it.
            GetALLXLBZ(dberp, sSQL);
            string sBZNameNoExist = "";
            int iBeginXH = 0;
            string sDefXLBZID = XLBJDUtils.GetDefaultXLBZID();
            // Falls back to "G" when no default standard id is configured.
            sDefXLBZID = string.IsNullOrEmpty(sDefXLBZID) ? "G" : sDefXLBZID;
            string sDefJLDW = GetOption("BJU003");
            string sBJLY = PageParam.GetRTrimString("BJLY");
            string sBJFLID = PageParam.GetRTrimString("BJFLID");
            string sJGBID = PageParam.GetRTrimString("JGBID");
            string sBJDHQLY = PageParam.GetRTrimString("BJDHQLY");
            string sBJRQ = PageParam.GetRTrimString("BJRQ");
            string sFLD = PageParam.GetRTrimString("CPBJMRXSWS");
            string sXHGLTYXSGGFS = GetOption(102579000, "XLJGU007");
            bool bInsertMX = false;
            double dPrice = 0.0;
            // Checked once before the loop. dPrice is only refreshed when column 8 exists, so
            // without it dPrice stays 0.0 and every row is written as not price-fixed.
            bool  bPriceColumn = ColumnNames.ContainsKey("8");
            bool bTZHBJJEColumn = ColumnNames.ContainsKey("9");
            Dictionary<int, double> dicTZHBJJEList = new Dictionary<int, double>();
            // Rows are processed in sheet order, and each inserted row takes the next XH, so the
            // first inserted row sets iBeginXH.
            foreach (DataRow Row in ds.Tables[0].Rows)
            {
                string sXLXHID = "";
                string sXLGGID = "";
                string sXLBZID = "";
                string sDYDJID = "";
                string sBZ = "";
                // Separate model, spec and voltage columns are read first. Combined columns 10 and
                // 11 below overwrite them when their text can be split.
                if (ColumnNames.ContainsKey("1")) sXLXHID = sGetCellTest(Row, CMISproConvert.StrToInt(ColumnNames["1"]));
                if (ColumnNames.ContainsKey("2")) sXLGGID = sGetCellTest(Row, CMISproConvert.StrToInt(ColumnNames["2"]));
                // Voltage text is normalised to a lower-case k and upper-case V, for example
                // "10KV" becomes "10kV".
                if (ColumnNames.ContainsKey("3")) sDYDJID = sGetCellTest(Row, CMISproConvert.StrToInt(ColumnNames["3"])).Replace('K', 'k').Replace('v', 'V');
                if (ColumnNames.ContainsKey("4"))
                {
                    string sBZ0 = sGetCellTest(Row, CMISproConvert.StrToInt(ColumnNames["4"]));
                    sXLBZID = XLBJDUtils.GetBZXLZBZID(sBZ0, sDefXLBZID, dicXLBZ);
                }
                // Column 10 holds "model-spec" in one cell, and column 11 holds "model-voltage
                // spec". When both exist, column 11 is applied last and wins.
                if (ColumnNames.ContainsKey("10"))
                {
                    ReadCPXX_10(sGetCellTest(Row, CMISproConvert.StrToInt(ColumnNames["10"])), ref sXLXHID, ref sXLGGID);
                }
                if (ColumnNames.ContainsKey("11"))
                {
                    ReadCPXX_11(sGetCellTest(Row, CMISproConvert.StrToInt(ColumnNames["11"])), ref sXLXHID, ref sXLGGID, ref sDYDJID);
                }
                if (ColumnNames.ContainsKey("12"))
                {
                    sBZ = sGetCellTest(Row, CMISproConvert.StrToInt(ColumnNames["12"]));
                    // The remark is cut to at most 250 characters by XLBJDUtils.SubStringFunc
                    // before it is stored in XLXSBJDMX_BZ.
                    sBZ = XLBJDUtils.SubStringFunc(sBZ, 250);
                }
                #region 线缆规格替换处理

                // Option XLJGU007 chooses the multiplication sign used in specs. In mode A,
                // "3x2.5" becomes "3X2.5", then "3*2.5", then "3×2.5". In mode B, both "3x2.5" and
                // "3×2.5" end as "3*2.5". Any other value leaves the spec as it is.
                if (sXHGLTYXSGGFS.Equals("A"))
                {
                    sXLGGID = sXLGGID.Replace("x", "X").Replace("X", "*").Replace("*", "×");
                }
                else if (sXHGLTYXSGGFS.Equals("B"))
                {
                    sXLGGID = sXLGGID.Replace("x", "X").Replace("X", "*").Replace("×", "*");
                }

                #endregion
                // Rows missing a model or a spec are skipped without error, which also drops blank
                // and heading-like rows.
                if (sXLXHID.Equals("") || sXLGGID.Equals("")) //第一行 内容通常为空
                {
                    continue;
                }
                // The four values are passed by ref, so this helper can replace them in place
                // before they are written.
                XLBJDUtils.ExistCLQD(ref sXLXHID, ref sXLGGID, ref sXLBZID, ref sDYDJID);
                #region 获取字段值

                // XH and XSSX are each read as the quote's current maximum plus one, once per row,
                // so consecutive rows get increasing numbers after the earlier inserts. The quote
                // id has its single quotes doubled because it is spliced into the filter text.
                int iXH = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XH", "XLXSBJDMX_BJDID='" + PageParam.GetRTrimString("BJDID").Replace("'", "''") + "'") + 1;
                int iXSSX = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XSSX", "XLXSBJDMX_BJDID = '" + PageParam.GetRTrimString("BJDID").Replace("'", "''") + "'") + 1;
                // Remembers the XH of the first inserted row. It stays 0 if no row is inserted,
                // and the helpers after the loop are then given -1.
                if (iBeginXH == 0)
                {
                    iBeginXH = iXH;
                }
                // An empty unit takes the option BJU003 default. "km" in any case is stored as
                // "Km", "m" in any case as "M", and any other text is kept unchanged.
                string sJLDW = ColumnNames.ContainsKey("6") ? sGetCellTest(Row, CMISproConvert.StrToInt(ColumnNames["6"])) : "";
                if (sJLDW.Equals(""))
                {
                    sJLDW = sDefJLDW;
                }
                else
                {
                    if (sJLDW.ToUpper().Equals("KM"))
                    {
                        sJLDW = "Km";
                    }
                    else if (sJLDW.ToUpper().Equals("M"))
                    {
                        sJLDW = "M";
                    }
                }
                // Quantity defaults to 1 when the sheet has no quantity column.
                double dBJSL = 1.0;
                if (ColumnNames.ContainsKey("7")) dBJSL = CMISproConvert.StrToFloat(sGetCellTest(Row, CMISproConvert.StrToInt(ColumnNames["7"])), 0);
                if (bPriceColumn)
                {
                    dPrice = CMISproConvert.StrToFloat(sGetCellTest(Row, CMISproConvert.StrToInt(ColumnNames["8"])), 0);
                }
                // Adjusted amounts are keyed by the row's XH and rounded to 2 decimals. They are
                // applied only after the post-insert recalculation below.
                if (bTZHBJJEColumn)
                {
                    dicTZHBJJEList.Add(iXH, NumberUtils.RoundX(CMISproConvert.StrToFloat(sGetCellTest(Row, CMISproConvert.StrToInt(ColumnNames["9"])), 0), 2));
                }
                #endregion
                #region 插入
                sSQL.Clear();
                sSQL.Add(" insert into XLXSBJDMX( ");
                sSQL.Add("    XLXSBJDMX_BJDID, XLXSBJDMX_XH, XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSBJDMX_XDXLXHID,XLXSBJDMX_XDXLBZID, ");
                sSQL.Add("    XLXSBJDMX_XLBZID, XLXSBJDMX_DYDJID, XLXSBJDMX_XLYSID, XLXSBJDMX_BJCP,XLXSBJDMX_WGCPBZ, ");
                sSQL.Add("    XLXSBJDMX_JLDW, XLXSBJDMX_BJSL, XLXSBJDMX_JGBBJ, XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ, XLXSBJDMX_TZQBJJE,XLXSBJDMX_TZBJJE,XLXSBJDMX_BJJE, XLXSBJDMX_JGBJJ,XLXSBJDMX_CLCB,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_CLZL, ");
                sSQL.Add("    XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJLJJCL,XLXSBJDMX_BZ, XLXSBJDMX_DZSC,XLXSBJDMX_WHRID, XLXSBJDMX_WHR, XLXSBJDMX_WHSJ,XLXSBJDMX_BJSDBZ,XLXSBJDMX_BJCPSD)");
                sSQL.Add(" values(");
                sSQL.Add("    :XLXSBJDMX_BJDID, :XLXSBJDMX_XH, :XLXSBJDMX_XSSX, :XLXSBJDMX_XLXHID, :XLXSBJDMX_XLGGID,:XLXSBJDMX_XDXLXHID,:XLXSBJDMX_XDXLBZID, ");
                sSQL.Add("    :XLXSBJDMX_XLBZID, isnull(:XLXSBJDMX_DYDJID,' '), :XLXSBJDMX_XLYSID, :XLXSBJDMX_BJCP,:XLXSBJDMX_WGCPBZ, ");
                sSQL.Add("    :XLXSBJDMX_JLDW, :XLXSBJDMX_BJSL, :XLXSBJDMX_JGBBJ, :XLXSBJDMX_TZQCPBJ,:XLXSBJDMX_TZCPBJ,:XLXSBJDMX_CPBJ, :XLXSBJDMX_TZQBJJE,:XLXSBJDMX_TZBJJE,:XLXSBJDMX_BJJE, :XLXSBJDMX_JGBJJ,:XLXSBJDMX_CLCB,:XLXSBJDMX_JGBBJJCL,:XLXSBJDMX_JGBBJJCE,:XLXSBJDMX_CLZL, ");
                sSQL.Add("    :XLXSBJDMX_BJDHQCLCB,:XLXSBJDMX_CLCBJCL,:XLXSBJDMX_JGBBJLJJCL,:XLXSBJDMX_BZ, :XLXSBJDMX_DZSC,:XLXSBJDMX_WHRID, :XLXSBJDMX_WHR, :XLXSBJDMX_WHSJ,:XLXSBJDMX_BJSDBZ,:XLXSBJDMX_BJCPSD)");
                sSQL.ParamByName("XLXSBJDMX_BJDID").Value = PageParam.GetRTrimString("BJDID");
                sSQL.ParamByName("XLXSBJDMX_XH").Value = iXH;
                sSQL.ParamByName("XLXSBJDMX_XSSX").Value = iXSSX;
                sSQL.ParamByName("XLXSBJDMX_XLXHID").Value = sXLXHID;
                sSQL.ParamByName("XLXSBJDMX_XLGGID").Value = sXLGGID;
                sSQL.ParamByName("XLXSBJDMX_XLBZID").Value = sXLBZID;
                sSQL.ParamByName("XLXSBJDMX_DYDJID").Value = sDYDJID;
                sSQL.ParamByName("XLXSBJDMX_XDXLXHID").Value = sXLXHID;
                sSQL.ParamByName("XLXSBJDMX_XDXLBZID").Value = sXLBZID;
                // Colour comes from the sheet when column 5 exists. Otherwise a default colour is
                // looked up from the model and spec.
                sSQL.ParamByName("XLXSBJDMX_XLYSID").Value = ColumnNames.ContainsKey("5") ? XLBJDInfo.GetYSID(sGetCellTest(Row, CMISproConvert.StrToInt(ColumnNames["5"]))) : XLBJDInfo.GetDefaultYSID(sXLXHID, sXLGGID);
                // sPrice holds product text, not a price. It comes from combined column 10 or else
                // 11, and BJCPSD is set to "Y" when that cell is non-empty.
                string sPrice = "";
                if (ColumnNames.ContainsKey("10"))
                {
                    sPrice = sGetCellTest(Row, CMISproConvert.StrToInt(ColumnNames["10"]));
                }else if (ColumnNames.ContainsKey("11"))
                {
                    sPrice = sGetCellTest(Row, CMISproConvert.StrToInt(ColumnNames["11"]));
                }
                if (!sPrice.Equals(""))
                {
                    sSQL.ParamByName("XLXSBJDMX_BJCPSD").Value = "Y";
                }
                else
                {
                    sSQL.ParamByName("XLXSBJDMX_BJCPSD").Value = "N";
                }
                // When no combined cell was given, the product text is built from model, spec and
                // voltage by XLBJDUtils.BuildProductGroupKey.
                if (sPrice.Equals(""))
                {
                    sPrice = XLBJDUtils.BuildProductGroupKey(sXLXHID, sXLGGID, sDYDJID);
                }
                sSQL.ParamByName("XLXSBJDMX_BJCP").Value = sPrice;
                sSQL.ParamByName("XLXSBJDMX_JLDW").Value = sJLDW;
                sSQL.ParamByName("XLXSBJDMX_BJSL").Value = dBJSL;
                sSQL.ParamByName("XLXSBJDMX_JGBBJ").Value = 0.0;
                sSQL.ParamByName("XLXSBJDMX_TZQCPBJ").Value = 0.0;
                sSQL.ParamByName("XLXSBJDMX_TZCPBJ").Value = 0;
                // A non-zero sheet price is stored as the unit price and flagged BJSDBZ = "Y". A
                // zero price is stored as 0 and flagged "N".
                if (!dPrice.Equals(0.0))
                {
                    sSQL.ParamByName("XLXSBJDMX_CPBJ").Value = dPrice;
                    sSQL.ParamByName("XLXSBJDMX_BJSDBZ").Value = "Y";
                }
                else
                {
                    sSQL.ParamByName("XLXSBJDMX_CPBJ").Value = 0.0;
                    sSQL.ParamByName("XLXSBJDMX_BJSDBZ").Value = "N";
                }
                sSQL.ParamByName("XLXSBJDMX_JGBJJ").Value = 0.0;
                sSQL.ParamByName("XLXSBJDMX_CLCB").Value = 0.0;
                sSQL.ParamByName("XLXSBJDMX_BJDHQCLCB").Value = 0.0;
                sSQL.ParamByName("XLXSBJDMX_CLZL").Value = 0.0;
                // Amount equals quantity times the unit price just set, rounded to 2 decimals. For
                // example, 120.5 × 3.456 = 416.448, which is stored as 416.45. The same value is
                // copied into TZQBJJE as the pre-adjustment amount.
                sSQL.ParamByName("XLXSBJDMX_BJJE").Value = NumberUtils.RoundX(dBJSL * CMISproConvert.StrToFloat(sSQL.ParamByName("XLXSBJDMX_CPBJ").Value.ToString(), 0), 2);
                sSQL.ParamByName("XLXSBJDMX_TZQBJJE").Value = sSQL.ParamByName("XLXSBJDMX_BJJE").Value;
                sSQL.ParamByName("XLXSBJDMX_TZBJJE").Value = 0;
                sSQL.ParamByName("XLXSBJDMX_JGBBJJCE").Value = 0;
                sSQL.ParamByName("XLXSBJDMX_JGBBJJCL").Value = 0;
                sSQL.ParamByName("XLXSBJDMX_CLCBJCL").Value = 0;
                sSQL.ParamByName("XLXSBJDMX_JGBBJLJJCL").Value = 0;
                sSQL.ParamByName("XLXSBJDMX_WGCPBZ").Value = "N";
                sSQL.ParamByName("XLXSBJDMX_BZ").Value = sBZ;
                // The DZSC flag is "Y" only when XLBJDUtils.IsAutoDiscounted accepts the row's
                // standard id.
                if (XLBJDUtils.IsAutoDiscounted(sXLBZID))
                {
                    sSQL.ParamByName("XLXSBJDMX_DZSC").Value = "Y";
                }
                else
                {
                    sSQL.ParamByName("XLXSBJDMX_DZSC").Value = "N";
                }
                sSQL.ParamByName("XLXSBJDMX_WHR").Value = tSession.UserName;
                sSQL.ParamByName("XLXSBJDMX_WHRID").Value = tSession.UserId;
                sSQL.ParamByName("XLXSBJDMX_WHSJ").Value = CMISproConvert.ConvertTime(DateTime.Now);
                dberp.ExecSQL(sSQL);
                bInsertMX = true;
                #endregion
            }
            // Both helpers receive iBeginXH - 1, the XH just before the first row inserted by this
            // import, and sBZNameNoExist is passed by ref to collect their output.
            XLBJDUtils.UpdateXDXLBZID(dberp, sSQL, PageParam.GetRTrimString("BJDID"), "", iBeginXH - 1, ref sBZNameNoExist);
            XLBJDUtils.SyncXLXSBJXLGGTHB_ByXLXSBJDMX_Batch(dberp, this.tSession, PageParam.GetRTrimString("BJDID") , "", iBeginXH - 1);
            if (bInsertMX)
            {
                // Recalculation runs only if at least one row was inserted. The adjusted-amount
                // updates follow it so that they overwrite the recalculated amounts.
                XLBJDCalcUtils.CalcBJDMXAfterIns(dberp, sSQL, PageParam.GetRTrimString("BJDID"), iBeginXH, GetOption("BJU002"), sDefJLDW, GetOption("BJU018"),tSession.UserId, tSession.UserName, ref sBZNameNoExist);
                //导入表格中有调账后报价金额的 更新其他报价 start
                foreach(int chid in dicTZHBJJEList.Keys)
                {
                    //工程报价差率类型
                    string sGCBJCLLX = PageParam.GetRTrimString("JCLLX");
                    //材料价差率类型
                    string sCLJCLLX = PageParam.GetRTrimString("LJJCLLX");
                    // The rounded adjusted amount expression is reused in every formula below.
                    // TZBJJE becomes the adjusted amount minus TZQBJJE.
                    string sBJSqlIsNull = "RoundFix(:pUpdBJJE,2)";
                    sSQL.Clear();
                    sSQL.Add("update XLXSBJDMX set ");
                    sSQL.Add("XLXSBJDMX_BJJE=" + sBJSqlIsNull + ",");
                    sSQL.Add("XLXSBJDMX_TZBJJE=" + sBJSqlIsNull + "-XLXSBJDMX_TZQBJJE,");
                    // JCLLX chooses how JGBBJJCL (a percentage) and JGBBJJCE (a difference)
                    // compare the amount A with the base B = JGBBJ × BJSL. Take A = 1100 and B =
                    // 1000. Mode 1 gives 100×(A−B)/A = 9.09 and JCE 100. Mode 2 gives 100×(B−A)/B
                    // = −10 and JCE −100. Mode 3 gives 100×B/A = 90.91 and JCE 0. Mode 4 gives
                    // 100×(A−B)/B = 10 and JCE 100. Any other value writes zeros.
                    if (sGCBJCLLX.Equals("1"))
                    {
                        // The case expression returns 0 when its divisor is 0, so an amount of 0
                        // (or a base of 0 in modes 2 and 4) never divides by zero.
                        sSQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sBJSqlIsNull + "=0.0 then 0.0 else RoundFix(100*(" + sBJSqlIsNull + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sBJSqlIsNull + "),2) end,");
                        sSQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sBJSqlIsNull + "-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + iXSJDNUM + "), ");
                    }
                    else if (sGCBJCLLX.Equals("2"))
                    {
                        sSQL.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + sBJSqlIsNull + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                        sSQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-" + sBJSqlIsNull + "," + iXSJDNUM + "), ");
                    }
                    else if (sGCBJCLLX.Equals("3"))
                    {
                        sSQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sBJSqlIsNull + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sBJSqlIsNull + "),2) end,");
                        sSQL.Add("XLXSBJDMX_JGBBJJCE =0, ");
                    }
                    else if (sGCBJCLLX.Equals("4"))
                    {
                        sSQL.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sBJSqlIsNull + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                        sSQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sBJSqlIsNull + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + iXSJDNUM + "), ");
                    }
                    else
                    {
                        sSQL.Add("XLXSBJDMX_JGBBJJCL=0,");
                        sSQL.Add("XLXSBJDMX_JGBBJJCE=0,");
                    }
                    // LJJCLLX sets CLCBJCL in the same way. Mode 1 compares the amount with CLCB ×
                    // BJSL, and modes 2 to 4 use BJDHQCLCB × BJSL. The percentage is relative to
                    // the amount in modes 1 and 2, and relative to the cost in mode 3. Any other
                    // value writes 0.
                    if (sCLJCLLX.Equals("1"))
                    {
                        sSQL.Add("XLXSBJDMX_CLCBJCL =case when " + sBJSqlIsNull + "=0.0 then 0.0 else RoundFix(100*(" + sBJSqlIsNull + "-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(" + sBJSqlIsNull + "),2) end");
                    }
                    else if (sCLJCLLX.Equals("2"))
                    {
                        sSQL.Add("XLXSBJDMX_CLCBJCL =case when " + sBJSqlIsNull + "=0.0 then 0.0 else RoundFix(100*(" + sBJSqlIsNull + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sBJSqlIsNull + "),2) end");
                    }
                    else if (sCLJCLLX.Equals("3"))
                    {
                        sSQL.Add("XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sBJSqlIsNull + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end");
                    }
                    else if (sCLJCLLX.Equals("4"))
                    {
                        sSQL.Add("XLXSBJDMX_CLCBJCL =case when " + sBJSqlIsNull + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sBJSqlIsNull + "),2) end");
                    }
                    else
                    {
                        sSQL.Add("XLXSBJDMX_CLCBJCL=0");
                    }
                    // Each update targets exactly one line, chosen by the quote id and the XH
                    // recorded for that sheet row.
                    sSQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=:pXH");
                    sSQL.ParamByName("pUpdBJJE").Value = NumberUtils.RoundX(dicTZHBJJEList[chid], 2);
                    sSQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                    sSQL.ParamByName("pXH").Value = chid;

                    dberp.ExecSQL(sSQL);
                }
                //导入表格中有调账后报价金额的 更新其他报价 end
            }
        }

        //获取列名集合
        private void ExcelColumnValid(string sPZXH, DataSet ds)
        {
            // Cleared first because the map is a page field and is rebuilt for every import.
            ColumnNames.Clear();
            N_MISPRO.Data.TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);
            DataSet aDataSet = null;
            // Default header captions for each logical column code. These must stay in step with
            // GetBJLMMC.
            Dictionary<string, string> colls = new Dictionary<string, string>();
            colls.Add("1", "型号");
            colls.Add("2", "规格");
            colls.Add("3", "电压等级");
            colls.Add("4", "标准");
            colls.Add("5", "颜色");
            colls.Add("6", "计量单位");
            colls.Add("7", "报价数量");
            colls.Add("8", "报价");
            colls.Add("9", "调整后报价金额");
            colls.Add("10", "型号-规格");
            colls.Add("11", "型号-电压等级 规格");
            colls.Add("12", "备注");
            foreach (string sBJLM in colls.Keys)
            {
                string sColumnName = colls[sBJLM].Trim();
                aDataSet = null;
                sSQL.Clear();
                sSQL.Add("select XLXSBJDDR_EXCELLM from XLXSBJDDR where XLXSBJDDR_PZXH=:pPZXH and XLXSBJDDR_BJLM=:pBJLM order by XLXSBJDDR_EXCELLM ");
                sSQL.ParamByName("pPZXH").Value = sPZXH;
                sSQL.ParamByName("pBJLM").Value = sBJLM;
                aDataSet = dberp.OpenDataSet(sSQL);
                // When the format PZXH configures header names for this code, only those names are
                // tried, in name order, and the first one that matches a sheet header wins. The
                // default caption is not tried in that case, so an unmatched configuration leaves
                // the column unmapped.
                if (aDataSet.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < aDataSet.Tables[0].Rows.Count; i++)
                    {
                        // Once a code is mapped, the remaining configured names are ignored, which
                        // also keeps Add from seeing a duplicate key.
                        if (!ColumnNames.ContainsKey(sBJLM))
                        {
                            for (int ii = 0; ii < ds.Tables[0].Columns.Count; ii++)
                            {
                                if (ds.Tables[0].Columns[ii].ColumnName.Trim().Equals(aDataSet.Tables[0].Rows[i]["XLXSBJDDR_EXCELLM"].ToString().Trim()))
                                {
                                    ColumnNames.Add(sBJLM, ii.ToString().Trim());
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    for (int ii = 0; ii < ds.Tables[0].Columns.Count; ii++)
                    {
                        if (ds.Tables[0].Columns[ii].ColumnName.Trim().Equals(sColumnName))
                        {
                            ColumnNames.Add(sBJLM, ii.ToString().Trim());
                            break;
                        }
                    }
                }
            }
            // A model and a spec are both mandatory, but either one can come from its own column
            // or from combined column 10 or 11.
            if (!ColumnNames.ContainsKey("1") && !ColumnNames.ContainsKey("10") && !ColumnNames.ContainsKey("11"))
            {
                throw new Exception("导入文件中没有指定‘型号’列，可通过‘配置格式’按钮设置！");
            }
            if (!ColumnNames.ContainsKey("2") && !ColumnNames.ContainsKey("10") && !ColumnNames.ContainsKey("11"))
            {
                throw new Exception("导入文件中没有指定‘规格’列，可通过‘配置格式’按钮设置！");
            }
        }

        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string sErr = "";
            // Reads the file through TExcelData and turns a non-blank error text into an
            // exception, so btnQD_Click rolls back.
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref sErr);
            if (!sErr.Trim().Equals(""))
            {
                throw new Exception(sErr);
            }
        }

        //获取单元格内容
        private string sGetCellTest(DataRow Row, int ColumnIndex)
        {
            // Cell text is trimmed and its line breaks removed, so a header-wrapped value like
            // "YJV\r\n" compares as "YJV". A DBNull cell yields an empty string.
            return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }

        #region 获取导入列提示

        /// <summary>
        /// Shows the configured mapping for format PZXH as "ExcelHeader|caption" pairs joined by
        /// "、", or "无" when none are configured.
        /// </summary>
        private void SetlblText(string sPZXH)
        {
            N_MISPRO.Data.TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);
            sSQL.Add("select XLXSBJDDR_EXCELLM,XLXSBJDDR_BJLM from XLXSBJDDR where XLXSBJDDR_PZXH=:pPZXH order by XLXSBJDDR_BJLM");
            sSQL.ParamByName("pPZXH").Value = sPZXH;
            DataSet aDataSet = dberp.OpenDataSet(sSQL);
            string sLMSM = "无";
            if (aDataSet.Tables[0].Rows.Count > 0)
            {
                sLMSM = "";
                for (int i = 0; i < aDataSet.Tables[0].Rows.Count; i++)
                {
                    // An unknown column code gives an empty caption, so that pair shows as
                    // "ExcelHeader|".
                    string MC = GetBJLMMC(aDataSet.Tables[0].Rows[i]["XLXSBJDDR_BJLM"].ToString().Trim());
                    if (sLMSM.Trim().Equals(""))
                    {
                        sLMSM = aDataSet.Tables[0].Rows[i]["XLXSBJDDR_EXCELLM"].ToString().Trim() + "|" + MC;
                    }
                    else
                    {
                        sLMSM = sLMSM + "、" + aDataSet.Tables[0].Rows[i]["XLXSBJDDR_EXCELLM"].ToString().Trim() + "|" + MC;
                    }
                }
            }
            lblLMSM.Text = sLMSM;
        }

        /// <summary>
        /// Turns a logical column code into its caption, using the same table as ExcelColumnValid,
        /// and returns an empty string for any other code.
        /// </summary>
        private string GetBJLMMC(string sBJLM)
        {
            switch (sBJLM)
            {
                case "1":
                    return "型号";
                case "2":
                    return "规格";
                case "3":
                    return "电压等级";
                case "4":
                    return "标准";
                case "5":
                    return "颜色";
                case "6":
                    return "计量单位";
                case "7":
                    return "报价数量";
                case "8":
                    return "报价";
                case "9":
                    return "调整后报价金额";
                case "10":
                    return "型号-规格";
                case "11":
                    return "型号-电压等级 规格";
                case "12":
                    return "备注";
                default:
                    return "";
            }
        }

        #endregion

        /// <summary>
        /// Splits at the last hyphen, so "AB-CD-3×2.5" gives the model "AB-CD" and the spec
        /// "3×2.5". Text without a hyphen leaves both values unchanged.
        /// </summary>
        private void ReadCPXX_10(string sCPXX, ref string sXLXHID, ref string sXLGGID)
        {
            if (sCPXX.Contains("-"))
            {
                sXLXHID = sCPXX.Substring(0, sCPXX.LastIndexOf('-'));
                sXLGGID = sCPXX.Substring(sCPXX.LastIndexOf('-') + 1, sCPXX.Length - sCPXX.LastIndexOf('-') - 1);
            }
        }

        /// <summary>
        /// Expects "model-voltage spec". "AB-CD-0.6/1kv 3×2.5" gives the model "AB-CD", the voltage
        /// "0.6/1kV" (after the k/V case fix) and the spec "3×2.5". Both a hyphen and a space are
        /// required, otherwise nothing changes.
        /// </summary>
        private void ReadCPXX_11(string sCPXX, ref string sXLXHID, ref string sXLGGID, ref string sDYDJID)
        {
            if (sCPXX.Contains("-") && sCPXX.Contains(" "))
            {
                sXLXHID = sCPXX.Substring(0, sCPXX.LastIndexOf('-'));
                // The voltage lies between the last hyphen and the last space. If the last space
                // comes before the last hyphen, the length is negative, Substring throws, and the
                // whole import is rolled back.
                sDYDJID = sCPXX.Substring(sCPXX.LastIndexOf('-') + 1, sCPXX.LastIndexOf(' ') - sCPXX.LastIndexOf('-') - 1).Replace('K', 'k').Replace('v', 'V');
                sXLGGID = sCPXX.Substring(sCPXX.LastIndexOf(' ') + 1, sCPXX.Length - sCPXX.LastIndexOf(' ') - 1);
            }
        }

        /// <summary>
        /// Loads every standard into dicXLBZ as trimmed id to trimmed name, using the caller's
        /// SqlBuilder, which this method clears.
        /// </summary>
        private void GetALLXLBZ(N_MISPRO.Data.TDatabase dberp, N_MISPRO.Data.SqlBuilder sSQL)
        {
            dicXLBZ.Clear();
            sSQL.Clear();
            sSQL.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1 = 1 ");
            DataSet dsXLBZ = dberp.OpenDataSet(sSQL);
            if (dsXLBZ.Tables[0].Rows.Count > 0)
            {
                for (int ii = 0; ii < dsXLBZ.Tables[0].Rows.Count; ii++)
                {
                    // Dictionary.Add throws on a repeated key, so two standards whose ids match
                    // after trimming stop the import.
                    dicXLBZ.Add(dsXLBZ.Tables[0].Rows[ii]["XLBZ_XLBZID"].ToString().Trim(), dsXLBZ.Tables[0].Rows[ii]["XLBZ_XLBZLXMC"].ToString().Trim());
                }
            }
        }
    }
}
