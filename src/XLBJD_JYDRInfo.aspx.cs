/*
 * Imports quote lines from an uploaded Excel sheet into XLXSBJDMX for the quote whose ID arrives
 * as page parameter BJDID. The confirm handler opens a transaction on DBERP, reads the sheet and
 * reshapes it into a fixed twelve-column table. InsertMX then runs configurable
 * CableExternalQuoteDetailList rewrite steps, splits model, spec and voltage out of the product
 * text, and inserts one row per sheet row, numbered after the quote's highest XH. Every later
 * statement is limited to XH above that starting value: pair mapping, filling XLBZID and DYDJID
 * from XLXSJGBMX or XLXSCLQD, patching blanks, then shared sync and recalculation.
 */
namespace BraraRia.CableSalesQuote
{
    using System;
    using BraraRia.N_CONTROL;
    using BraraRia.N_WORKFLOW;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Collections.Generic;
    using BraraRia.N_PUBLIC;
    using BraraRia.N_PUBLIC2;
    using BraraRia.N_MISPRO;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MISPRO.Utility;
    using BraraRia.N_MISPROAS;
    using BraraRia.N_MODEL;
    using BraraRia.N_MODEL.Page;
    using BraraRia.N_COMPRESS;
    using Newtonsoft.Json;

    /// <summary>
    /// Runs as a 420 by 180 dialog on SingleCardBase. Page_Load switches off every master toolbar
    /// button, so btnQD_Click and btnQX_Click are the page's only actions.
    /// </summary>
    public class XLBJD_JYDRInfo : SingleCardBase
    {
        protected Table QuoteTable;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtLabel FileLabel;
        protected gtAsyncFileUpload fupdPost;
        protected gtLabel GtLabel1;
        protected gtLabel NoteLabel;
        protected Label lblTitle;
        /// <summary>
        /// Holds the quote ID for the whole import. It is filled from the BJDID page parameter on
        /// first load and posted back with the form. ExcelColumnValid, the GetMaxXH filters and
        /// every insert, merge and update below read it, trimming it first.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField txtBJDID;   
        /// <summary>
        /// Only handed to the base class as CurEntity in Page_Load; nothing else in this class
        /// reads it.
        /// </summary>
        private QuoteProductTextImportEntity entity = new QuoteProductTextImportEntity();
        /// <summary>
        /// This is a direct cast of the page's master, so any other master type throws
        /// InvalidCastException on first access.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)this.Page.Master; }
        }

        /// <summary>
        /// Every setting below is reapplied on each request, postbacks included. Only the BJDID
        /// read is limited to the first load, because the hidden field brings its value back on
        /// postback.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The same module number is used later with tSession.GetOption and GetOption. It reads
            // the unit default BJU003 and the options BJU002 and BJU018 that are passed to the
            // recalculation.
            this.UMID = 100860000;
            this.UMName = "线缆销售报价单";
            this.CurMaster = this.Master;
            this.CurEntity = (EntityManager)this.entity;
            this.PageHeight = 180;
            this.PageWidth = 420;

            // With all nine master buttons off, an import can only start from the page's own
            // confirm button.
            this.Master.EnableAttachBtn = false;
            this.Master.EnableCancelBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableInsertBtn = false;
            this.Master.EnablePrintBtn = false;
            this.Master.EnableRefreshBtn = false;
            this.Master.EnableSaveBtn = false;

            this.fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.AppRoot;

            //32位环境不支持Xlsx
            if (AppRuntime.BitType == AppBitType.X86)
                this.fupdPost.Filter = "XLS";
            else
                this.fupdPost.Filter = "XLS,XLSX";
            this.InitPage();
            if (!this.IsPostBack)
            {
                this.txtBJDID.Value = this.PageParam.GetRTrimString("BJDID");
            }
        }

        /// <summary>
        /// 判断Excel表格的列是否满足格式要求.根据标题来做判断
        /// </summary>
        /// <param name="ds">Excel表格中的信息</param>
        /// <returns></returns>
        private DataSet ExcelColumnValid(DataSet ds)
        {
            //excel内列的格式 参照范例
            if (!ds.Tables[0].Columns[0].ColumnName.Trim().Equals("报价产品"))
            {
                // Only the first header is checked strictly: after trimming it must read 报价产品.
                // Otherwise the import stops here, and btnQD_Click rolls back and shows this text,
                // which quotes the header that was found.
                throw new Exception("栏目[" + ds.Tables[0].Columns[0].ColumnName
                    + "]与导入文件要求的栏目格式不一致！");
            }

            // Maps each optional header to its column index, with 0 meaning "not found". That
            // cannot clash with a real match, because the loop starts at column 1 and column 0 is
            // the product. Example: headers 报价产品, 备注, 报价数量 give 备注=1, 报价数量=2, 计量单位=0 and 报价=0.
            // Headers are compared whole, so 报价数量 never fills the 报价 slot. If a header appears
            // twice, the later column wins.
            Dictionary<string, int> col = new Dictionary<string, int>();
            col.Add("计量单位", 0);
            col.Add("报价数量", 0);
            col.Add("报价", 0);
            col.Add("备注", 0);
            ////检查ds中所有字段名与应该有的字段名是否一致
            for (int i = 1; i < ds.Tables[0].Columns.Count; i++)
            {
                // On .NET Framework, writing a value and then moving on through the same Keys
                // enumeration makes the Dictionary enumerator throw InvalidOperationException. The
                // break after each write leaves the enumeration at once.
                foreach (string key in col.Keys)
                {
                    if (ds.Tables[0].Columns[i].ColumnName.Trim().Equals(key))
                    {
                        col[key] = i;
                        break;
                    }
                }
            }

            //初始化进口数据结构
            DataSet nds = new DataSet();
            // The column order here is a contract. InsertMX reads these columns by position: 0
            // BJDID, 1 XLXHID, 2 XLGGID, 3 XLBZID, 4 DYDJID, 6 JLDW, 7 BJSL, 8 CPBJ, 9 BZ, 11
            // DRBJCP. Analysis_Common2 reads them by name. Inserting or reordering a column here
            // shifts every positional read.
            DataTable dt = new DataTable();
            dt.Columns.Add("XLWBBJDMX_BJDID");
            dt.Columns.Add("XLWBBJDMX_XLXHID");
            dt.Columns.Add("XLWBBJDMX_XLGGID");
            dt.Columns.Add("XLWBBJDMX_XLBZID");
            dt.Columns.Add("XLWBBJDMX_DYDJID");
            dt.Columns.Add("XLWBBJDMX_BJCP");
            dt.Columns.Add("XLWBBJDMX_JLDW");
            dt.Columns.Add("XLWBBJDMX_BJSL");
            dt.Columns.Add("XLWBBJDMX_CPBJ");
            dt.Columns.Add("XLWBBJDMX_BZ");
            dt.Columns.Add("BZ_DYDJID");
            dt.Columns.Add("DRBJCP");
            
            nds.Tables.Add(dt);

            // The default XLBZID is fetched once for all rows. An empty result becomes a single
            // space, and "FirstBZ" also becomes a space below, so the column always holds text. A
            // single space is the blank marker that the later SQL tests with = ' ' and <> ' '.
            string sXLBZID = XLBJDUtils.GetDefaultXLBZID();
            if (sXLBZID.Equals(""))
                sXLBZID = " ";

            // Builds one output row per remaining sheet row, in sheet order. Rows that
            // DeleteInValidEmptyRow removed never reach this loop.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                DataRow dr1 = nds.Tables[0].NewRow();
                // Every row is tied to the quote in the hidden field. InsertMX stores this column
                // 0 as XLXSBJDMX_BJDID.
                dr1["XLWBBJDMX_BJDID"] = this.txtBJDID.Value.Trim();
                // The first cell goes into both BJCP and DRBJCP. BJCP is the copy that
                // Analysis_Common2 later parses. This class never changes DRBJCP after this point,
                // and InsertMX stores it (column 11) as XLXSBJDMX_BJCP.
                dr1["XLWBBJDMX_BJCP"] = sGetCellTest(dr, 0).Trim();
                dr1["DRBJCP"] = sGetCellTest(dr, 0).Trim();
                String sJLDW = "";
                // A missing unit column and an empty unit cell end the same way: the unit falls
                // back to option BJU003 of module 100860000.
                if (col["计量单位"] == 0)
                    sJLDW = "";
                else
                    sJLDW = sGetCellTest(dr, col["计量单位"]).Trim();

                /*如果没有单位信息，则采用当前报价模块设置的单位信息*/
                if (sJLDW.Equals(""))
                    sJLDW = tSession.GetOption(100860000, "BJU003");
                else
                {
                    // Unit spellings are normalised by plain substring replacement anywhere in the
                    // cell, not only on whole words. For example "KG" becomes "Kg" and "m" becomes
                    // "M".
                    sJLDW = sJLDW.Replace("km", "Km").Replace("KM", "Km").Replace("kM", "Km");
                    sJLDW = sJLDW.Replace("m", "M");
                    sJLDW = sJLDW.Replace("kg", "Kg").Replace("KG", "Kg").Replace("kG", "Kg");
                    sJLDW = sJLDW.Replace("t", "T");
                }
                dr1["XLWBBJDMX_JLDW"] = sJLDW;

                // A missing quantity or price column, or a blank cell in one, becomes the text
                // "0". InsertMX parses these later: it clamps a negative quantity to 0 and treats
                // a price of 0 as no fixed price.
                if (col["报价数量"] == 0)
                    dr1["XLWBBJDMX_BJSL"] = "0";
                else
                    dr1["XLWBBJDMX_BJSL"] = (sGetCellTest(dr, col["报价数量"]).Trim() == "" ? "0" : sGetCellTest(dr, col["报价数量"]).Trim());
                if (col["报价"] == 0)
                    dr1["XLWBBJDMX_CPBJ"] = "0";
                else
                    dr1["XLWBBJDMX_CPBJ"] = (sGetCellTest(dr, col["报价"]).Trim() == "" ? "0" : sGetCellTest(dr, col["报价"]).Trim());
                if (col["备注"] == 0)
                    dr1["XLWBBJDMX_BZ"] = "";
                else
                    dr1["XLWBBJDMX_BZ"] = sGetCellTest(dr, col["备注"]).Trim();
                
                // XLBZID is blanked in two ways. A default of "FirstBZ" gives a space, and option
                // BJU028 of module 100860043 set to "Y" blanks every row. InsertMX checks the same
                // option to skip XLBZID/DYDJID matching, so with "Y" the column stays blank.
                dr1["XLWBBJDMX_XLBZID"] = (sXLBZID.Equals("FirstBZ") ? " " : sXLBZID);
                if (GetOption(100860043, "BJU028") == "Y")
                    dr1["XLWBBJDMX_XLBZID"] = " ";
                nds.Tables[0].Rows.Add(dr1);
            }

            return nds;
        }

        /// <summary>
        /// Runs the whole import for one uploaded file. The transaction begins before the sheet is
        /// read, so a read error, a header mismatch or a database failure all land in the same
        /// catch and are rolled back.
        /// </summary>
        protected void btnQD_Click(object sender, EventArgs e)
        {
            // FilePath is empty when no upload has completed; in that case nothing is opened and
            // no transaction starts.
            if (this.fupdPost.FilePath.Equals(""))
            {
                this.ShowMessage("请选择需要导入的文件！");
                return;
            }

            // This one database object carries BeginTrans, every statement InsertMX runs with it,
            // and the final commit or rollback.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            try
            {
                string ts = "正在导入数据，请稍后...";
                this.lblTitle.Text = ts;
                dberp.BeginTrans();

                DataSet dsExcel = new DataSet();
                // This matches the upload filter in Page_Load. On an x86 process only XLS is
                // offered and is read by XLBJDUtils.ReadFromExcelFile; otherwise ReadWJ reads the
                // file through TExcelData.
                if (AppRuntime.BitType == AppBitType.X86)
                    dsExcel = XLBJDUtils.ReadFromExcelFile(this.fupdPost.FilePath, 0, "");
                else
                    ReadWJ(this.fupdPost.FilePath, ref dsExcel);
                // Must run before ExcelColumnValid, so that rows this helper removes never become
                // quote lines.
                XLWBBJDUtils.DeleteInValidEmptyRow(ref dsExcel);
                //对dExcel进行excel是否合格的判断并且规格化为新的datasets
                DataSet dsInData = ExcelColumnValid(dsExcel);

                // These become columns 12 to 14, after every column InsertMX reads by position, so
                // they leave those indexes unchanged. The rewrite steps receive them with the rest
                // of the table.
                dsInData.Tables[0].Columns.Add("OLD_XLXHID");
                dsInData.Tables[0].Columns.Add("OLD_XLGGID");
                dsInData.Tables[0].Columns.Add("OLD_DYDJID");

                // InsertMX uses this dberp and SQL, so its own statements join the open
                // transaction. SelectMatchForXLXHIDAndXLGGID and MatchForXLBZIDAndDYDJID fetch
                // DBERP again through TContextDatabases.
                InsertMX(dberp, SQL, dsInData);

                dberp.CommitTrans();
                // txtNeedCallBackCID decides how the dialog ends. Without it, the user sees a
                // message and the window closes. With it, a script writes "Y" into the control
                // named by that parameter on the owner page and closes this dialog; Execute emits
                // that script.
                if (this.PageParam.GetRTrimString("txtNeedCallBackCID").Equals(""))
                {
                    this.ShowMessage("导入成功！");
                    this.CloseWindow();
                }
                else
                {
                    DialogOperationScript oPerationScript = new DialogOperationScript(this);
                    oPerationScript.SetOwnerControlValue(this.PageParam.GetRTrimString("txtNeedCallBackCID"), "Y");
                    oPerationScript.CloseSelf();
                    oPerationScript.Execute();
                }
            }
            catch (Exception ex)
            {
                // Clears the progress text and undoes every statement run on dberp since
                // BeginTrans. Only the exception's Message is shown, so the match methods' wrapper
                // exceptions carry their detail inside that message.
                this.lblTitle.Text = "";
                dberp.RollbackTrans();
                this.ShowMessage(ex.Message); //显示错误信息
            }
        }

        /// <summary>
        /// Closes the dialog without reading the file or touching the database.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            this.CloseWindow();
        }
         
        /// <summary>
        /// 将Excel文件的明细信息插入线缆报价单的表格中
        /// </summary>
        /// <param name="dberp">当前事务容器</param>
        /// <param name="SQL">sql执行容器</param>
        /// <param name="ds">Excel表格信息</param>
        private void InsertMX(TDatabase dberp, SqlBuilder SQL, DataSet ds)
        {
            string ErrorNo = "";

            // Option XLJGU007 of module 102579000 chooses between alternative spec steps. In the
            // configured path, "B" enables codes 3 and 0, and any other value enables codes 6 and
            // 5. The default path runs TZGG_3 either way and uses this value only to pick TZGG_0
            // or TZGG_5.
            string sBZGSXH = GetOption(102579000, "XLJGU007");

            List<string> lstXLXHID = new List<string>();
            List<string> lstXLGGID = new List<string>();
            List<string> lstDYDJID = new List<string>();
            List<string> lstXHANXX = new List<string>();
            List<string> lstGGANXX = new List<string>();
            List<string> lstBJXHID = new List<string>();
            //增加型号代字段
            Dictionary<string, string> dicXHDZB = new Dictionary<string, string>();
            // These reference lists and the model-code dictionary are loaded once, before any row
            // is processed, and reused for every row.
            CableExternalQuoteDetailList.GetXLXHIDList(dberp, SQL, true, ref lstXLXHID);
            CableExternalQuoteDetailList.GetXLGGIDList(dberp, SQL, ref lstXLGGID);
            CableExternalQuoteDetailList.GetDYDJIDList(dberp, SQL, ref lstDYDJID);
            CableExternalQuoteDetailList.GetXLWBBJDXHDZB(dberp, SQL, ref dicXHDZB);

            //获取表格控制参数信息
            BidFormConfig pzxx = XLBJDUtils.GetQuotationConfig(100860043);

            // When ExchangeAllowedFlag is not "Y", this list stays empty and every TZXH step that
            // takes it receives an empty list. JGBID and JGCIDS come from the page parameters.
            if (pzxx.ExchangeAllowedFlag == "Y")
                //生成报价型号
                CableExternalQuoteDetailList.GetBJXHList(dberp, SQL, this.PageParam.GetRTrimString("JGBID"),
                    this.PageParam.GetRTrimString("JGCIDS"), ref lstBJXHID);
            else
                lstBJXHID.Clear();

            //获取当前型号替换方案信息
            DataSet dsPriceInfo = CableExternalQuoteDetailList.GetXLWBBJDANXX("01");
            // Scheme type "01" supplies the model codes, and type "02" below supplies the spec
            // codes, each trimmed and kept in row order. That order is the order in which the
            // configured steps run later, and a repeated code runs its step again.
            for (int i = 0; i < dsPriceInfo.Tables[0].Rows.Count; i++)
            {
                lstXHANXX.Add(dsPriceInfo.Tables[0].Rows[i]["XLWBBJDANXX_ANXX"].ToString().Trim());
            }

            //获取当前规格替换方案信息
            dsPriceInfo = CableExternalQuoteDetailList.GetXLWBBJDANXX("02");
            for (int i = 0; i < dsPriceInfo.Tables[0].Rows.Count; i++)
            {
                lstGGANXX.Add(dsPriceInfo.Tables[0].Rows[i]["XLWBBJDANXX_ANXX"].ToString().Trim());
            }

            #region 进入方案判断。包括直径厚度，型号替换，规格替换，价格替换，价格计算公式
            //直径厚度转电压等级 直径厚度需要优先替换
            CableExternalQuoteDetailList.JXDYDJ(ref ds);

            //直径厚度替换
            if (lstGGANXX.Count == 0)
            {
                // TZBJCP_1 runs when no spec scheme is configured or the spec list contains "7".
                // TZBJCP_4 needs "B" in the spec list. TZBJCP_2 runs when no model scheme exists
                // or the model list contains "6".
                CableExternalQuoteDetailList.TZBJCP_1(ref ds);
            }
            else if (lstGGANXX.Contains("7"))
            {
                CableExternalQuoteDetailList.TZBJCP_1(ref ds);
            }

            if (lstGGANXX.Contains("B"))
            {
                CableExternalQuoteDetailList.TZBJCP_4(ref ds);
            }

            //价格计算公式
            if (lstXHANXX.Count == 0)
            {
                CableExternalQuoteDetailList.TZBJCP_2(ref ds);
            }
            else if (lstXHANXX.Contains("6"))
            {
                CableExternalQuoteDetailList.TZBJCP_2(ref ds);
            }

            // TZBJCP_3 runs unconditionally. All of these TZBJCP steps finish before
            // Analysis_Common2 parses XLWBBJDMX_BJCP, so any change they make to that column is
            // what gets split.
            CableExternalQuoteDetailList.TZBJCP_3(ref ds);

            //品名替换。策略文档里标记为按顺序的最后。
            CableExternalQuoteDetailList.TZBJCP_0(ref ds);

            //基本Excel数据分析至XLXHID和XLGGID列
            Analysis_Common2(ref ds, lstXLXHID, lstXLGGID, lstDYDJID);

            // With MeasureConversionPolicy set to "Y", JLYXHGGDY runs here, after the split, and
            // UpdateBZ runs later, just before the inserts.
            if (pzxx.MeasureConversionPolicy.Equals("Y"))
                CableExternalQuoteDetailList.JLYXHGGDY(ref ds);

            //型号替换
            if (lstXHANXX.Count == 0)
            {
                // Without a configured model scheme, the rule dictionary decides which TZXH steps
                // run, visited in the dictionary's enumeration order. Only keys 0–4, 7, 8, 9 and
                // A–D are recognised here, so E–M and custom N codes work only through the
                // configured scheme. Unknown keys are ignored.
                Dictionary<string, string> dicXHTZ = XLBJD_WBBJDANXX.GetModelReplaceRules();
                foreach (KeyValuePair<string, string> item in dicXHTZ)
                {
                    if (item.Key.Equals("0"))
                    {
                        CableExternalQuoteDetailList.TZXH_0(lstBJXHID, ref ds);
                    }
                    if (item.Key.Equals("1"))
                    {
                        CableExternalQuoteDetailList.TZXH_1(lstBJXHID, ref ds);
                    }
                    if (item.Key.Equals("2"))
                    {
                        CableExternalQuoteDetailList.TZXH_2(lstBJXHID, ref ds);
                    }
                    if (item.Key.Equals("3"))
                    {
                        CableExternalQuoteDetailList.TZXH_3(lstBJXHID, ref ds);
                    }
                    if (item.Key.Equals("4"))
                    {
                        CableExternalQuoteDetailList.TZXH_4(lstBJXHID, ref ds);
                    }
                    if (item.Key.Equals("8"))
                    {
                        CableExternalQuoteDetailList.TZXH_8(lstBJXHID, ref ds);
                    }
                    if (item.Key.Equals("9"))
                    {
                        CableExternalQuoteDetailList.TZXH_9(lstBJXHID, ref ds);
                    }
                    if (item.Key.Equals("A"))
                    {
                        CableExternalQuoteDetailList.TZXH_A(lstBJXHID, ref ds);
                    }
                    if (item.Key.Equals("B"))
                    {
                        CableExternalQuoteDetailList.TZXH_B(lstBJXHID, ref ds);
                    }
                    if (item.Key.Equals("C"))
                    {
                        CableExternalQuoteDetailList.TZXH_C(lstBJXHID, ref ds);
                    }
                    if (item.Key.Equals("D"))
                    {
                        CableExternalQuoteDetailList.TZXH_D(lstBJXHID, ref ds);
                    }
                    if (item.Key.Equals("7"))
                    {
                        CableExternalQuoteDetailList.TZXH_7(ref ds, dicXHDZB);
                    }
                }
            }
            else
            {
                // Each configured code runs its step once per occurrence, in list order, so the
                // order of the "01" scheme rows is the order of replacement. Codes that none of
                // the ifs name are ignored.
                for (int i = 0; i < lstXHANXX.Count; i++)
                {
                    if (lstXHANXX[i].Equals("0"))
                    {
                        CableExternalQuoteDetailList.TZXH_0(lstBJXHID, ref ds);
                    }
                    if (lstXHANXX[i].Equals("1"))
                    {
                        CableExternalQuoteDetailList.TZXH_1(lstBJXHID, ref ds);
                    }
                    if (lstXHANXX[i].Equals("2"))
                    {
                        CableExternalQuoteDetailList.TZXH_2(lstBJXHID, ref ds);
                    }
                    if (lstXHANXX[i].Equals("3"))
                    {
                        CableExternalQuoteDetailList.TZXH_3(lstBJXHID, ref ds);
                    }
                    if (lstXHANXX[i].Equals("4"))
                    {
                        CableExternalQuoteDetailList.TZXH_4(lstBJXHID, ref ds);
                    }
                    if (lstXHANXX[i].Equals("8"))
                    {
                        CableExternalQuoteDetailList.TZXH_8(lstBJXHID, ref ds);
                    }
                    if (lstXHANXX[i].Equals("9"))
                    {
                        CableExternalQuoteDetailList.TZXH_9(lstBJXHID, ref ds);
                    }
                    if (lstXHANXX[i].Equals("A"))
                    {
                        CableExternalQuoteDetailList.TZXH_A(lstBJXHID, ref ds);
                    }
                    if (lstXHANXX[i].Equals("B"))
                    {
                        CableExternalQuoteDetailList.TZXH_B(lstBJXHID, ref ds);
                    }
                    if (lstXHANXX[i].Equals("C"))
                    {
                        CableExternalQuoteDetailList.TZXH_C(lstBJXHID, ref ds);
                    }
                    if (lstXHANXX[i].Equals("D"))
                    {
                        CableExternalQuoteDetailList.TZXH_D(lstBJXHID, ref ds);
                    }
                    if (lstXHANXX[i].Equals("E"))
                    {
                        CableExternalQuoteDetailList.TZXH_E(lstBJXHID, ref ds);
                    }
                    if (lstXHANXX[i].Equals("F"))
                    {
                        CableExternalQuoteDetailList.TZXH_F(lstBJXHID, ref ds);
                    }
                    if (lstXHANXX[i].Equals("G"))
                    {
                        CableExternalQuoteDetailList.TZXH_G(lstBJXHID, ref ds);
                    }
                    if (lstXHANXX[i].Equals("H"))
                    {
                        CableExternalQuoteDetailList.TZXH_H(lstBJXHID, ref ds);
                    }
                    if (lstXHANXX[i].Equals("I"))
                    {
                        CableExternalQuoteDetailList.TZXH_I(lstBJXHID, ref ds);
                    }
                    if (lstXHANXX[i].Equals("J"))
                    {
                        CableExternalQuoteDetailList.TZXH_J(lstBJXHID, ref ds);
                    }
                    if (lstXHANXX[i].Equals("K"))
                    {
                        CableExternalQuoteDetailList.TZXH_K(lstBJXHID, ref ds);
                    }
                    if (lstXHANXX[i].Equals("L"))
                    {
                        CableExternalQuoteDetailList.TZXH_L(lstBJXHID, ref ds);
                    }
                    if (lstXHANXX[i].Equals("M"))
                    {
                        CableExternalQuoteDetailList.TZXH_M(lstBJXHID, ref ds);
                    }
                    // A custom code is any entry containing "N" with more than one character. For
                    // example "N3" calls TZXH_ZDY with "N3", while a bare "N" matches nothing.
                    if (lstXHANXX[i].Contains("N") && lstXHANXX[i].Length > 1)
                    {
                        CableExternalQuoteDetailList.TZXH_ZDY(lstBJXHID, lstXHANXX[i], ref ds);
                    }
                    if (lstXHANXX[i].Equals("7"))
                    {
                        CableExternalQuoteDetailList.TZXH_7(ref ds, dicXHDZB);
                    }
                }
            }

            //规格替换
            if (lstGGANXX.Count == 0)
            {
                //四元素替换
                CableExternalQuoteDetailList.TZGG_7(ref ds);
                //三元素替换
                CableExternalQuoteDetailList.TZGG_9(ref ds);
                //双元素替换
                CableExternalQuoteDetailList.TZGG_8(ref ds);
                // TZGG_3 runs here whatever sBZGSXH holds, unlike the configured path, where code
                // 3 counts only with "B". The default chain is 7, 9, 8, 3, 1, 2, then 0 or 5, then
                // 4. TZGG_6, TZGG_A and TZGG_B run only through configured codes.
                CableExternalQuoteDetailList.TZGG_3(ref ds);
                //分离线型品名替换
                CableExternalQuoteDetailList.TZGG_1(ref ds);
                CableExternalQuoteDetailList.TZGG_2(ref ds);
                //同芯规格千瓦小时和芯值替换
                if (sBZGSXH.Equals("B"))
                {
                    CableExternalQuoteDetailList.TZGG_0(ref ds);
                }
                else
                {
                    CableExternalQuoteDetailList.TZGG_5(ref ds);
                }
                //匹配芯数查找默认可报价规格
                CableExternalQuoteDetailList.TZGG_4(ref ds);
            }
            else
            {
                // The order comes from the list, not from the sequence of ifs. For example, a list
                // of 2 then 7 runs TZGG_2 before TZGG_7. Comparisons are whole-string, so each
                // element matches at most one code.
                for (int i = 0; i < lstGGANXX.Count; i++)
                {
                    if (lstGGANXX[i].Equals("7"))
                    {
                        //四元素替换
                        CableExternalQuoteDetailList.TZGG_7(ref ds);
                    }
                    if (lstGGANXX[i].Equals("9"))
                    {
                        //三元素替换
                        CableExternalQuoteDetailList.TZGG_9(ref ds);
                    }
                    if (lstGGANXX[i].Equals("8"))
                    {
                        //双元素替换
                        CableExternalQuoteDetailList.TZGG_8(ref ds);
                    }
                    // Codes 3 and 0 count only when sBZGSXH is "B", and codes 6 and 5 only
                    // otherwise. A listed code from the other family is skipped without notice.
                    if (sBZGSXH.Equals("B"))
                    {
                        if (lstGGANXX[i].Equals("3"))
                        {
                            CableExternalQuoteDetailList.TZGG_3(ref ds);
                        }
                    }
                    else
                    {
                        if (lstGGANXX[i].Equals("6"))
                        {
                            CableExternalQuoteDetailList.TZGG_6(ref ds);
                        }
                    }
                    if (lstGGANXX[i].Equals("1"))
                    {
                        //分离线型品名替换
                        CableExternalQuoteDetailList.TZGG_1(ref ds);
                    }
                    if (lstGGANXX[i].Equals("2"))
                    {
                        CableExternalQuoteDetailList.TZGG_2(ref ds);
                    }
                    if (sBZGSXH.Equals("B"))
                    {
                        if (lstGGANXX[i].Equals("0"))
                        {
                            //同芯规格千瓦小时和芯值替换
                            CableExternalQuoteDetailList.TZGG_0(ref ds);
                        }
                    }
                    else
                    {
                        if (lstGGANXX[i].Equals("5"))
                        {
                            CableExternalQuoteDetailList.TZGG_5(ref ds);
                        }
                    }
                    if (lstGGANXX[i].Equals("4"))
                    {
                        //匹配芯数查找默认可报价规格
                        CableExternalQuoteDetailList.TZGG_4(ref ds);
                    }
                    //自定义替换
                    if (lstGGANXX[i].Equals("A"))
                    {
                        CableExternalQuoteDetailList.TZGG_A(ref ds);
                    }
                    if (lstGGANXX[i].Equals("B"))
                    {
                        CableExternalQuoteDetailList.TZGG_B(ref ds);
                    }
                }
            }

            //电压等级替换:多余电压等级值去掉
            CableExternalQuoteDetailList.DYDJTH(ref ds);

            #endregion

            int iMaxXH = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XH", "XLXSBJDMX_BJDID='"
                + this.txtBJDID.Value.Trim().Replace("'", "''") + "'");
            // XH is iMaxXH + 1. The sync and XDXLBZID routines after the updates receive XH - 1,
            // which equals iMaxXH, while CalcBJDMXAfterIns receives XH itself. iXH is the running
            // counter for the inserts.
            int XH = iMaxXH + 1;
            int iXH = XH;
            // XSSX is numbered independently, from its own maximum plus 1, so it continues the
            // quote's XSSX sequence even where that differs from XH.
            int iXSSX = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XSSX",
                "XLXSBJDMX_BJDID = '" + this.txtBJDID.Value.Trim().Replace("'", "''") + "'") + 1;
            if (pzxx.MeasureConversionPolicy.Equals("Y")) CableExternalQuoteDetailList.UpdateBZ(ref ds);
            // One parameterised INSERT per row. SQL.Clear runs and the full statement is rebuilt
            // on each pass, and every parameter is assigned again, so no value carries over from
            // the previous row.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // The quantity comes from column 7. A negative result becomes 0, and the same v1
                // feeds both BJSL and the amount.
                double v1 = CMISproConvert.StrToFloat(sGetCellTest(dr, 7), 0);
                if (v1 < 0)
                    v1 = 0;
                SQL.Clear();
                SQL.Add(" insert into XLXSBJDMX( ");
                SQL.Add("    XLXSBJDMX_BJDID, XLXSBJDMX_XH, XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSBJDMX_XDXLXHID,XLXSBJDMX_XDXLBZID, ");
                SQL.Add("    XLXSBJDMX_XLBZID, XLXSBJDMX_DYDJID, XLXSBJDMX_BJCP,XLXSBJDMX_BJCPSD,XLXSBJDMX_WGCPBZ,XLXSBJDMX_BJSDBZ, ");
                SQL.Add("    XLXSBJDMX_JLDW, XLXSBJDMX_BJSL, XLXSBJDMX_JGBBJ, XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ, XLXSBJDMX_TZQBJJE,XLXSBJDMX_BJJE, XLXSBJDMX_JGBJJ,XLXSBJDMX_CLCB,XLXSBJDMX_JGBBJLJJCL,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_CLZL, ");
                SQL.Add("    XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCBJCL,XLXSBJDMX_BZ, XLXSBJDMX_WHRID, XLXSBJDMX_WHR, XLXSBJDMX_WHSJ)");
                SQL.Add(" values(");
                SQL.Add("    :XLXSBJDMX_BJDID, :XLXSBJDMX_XH, :XLXSBJDMX_XSSX,  :XLXSBJDMX_XLXHID, :XLXSBJDMX_XLGGID,:XLXSBJDMX_XDXLXHID,:XLXSBJDMX_XDXLBZID, ");
                // isnull turns a null voltage parameter into a single space, the blank marker the
                // match steps look for.
                SQL.Add("    :XLXSBJDMX_XLBZID, isnull(:XLXSBJDMX_DYDJID,' '),  :XLXSBJDMX_BJCP,:XLXSBJDMX_BJCPSD,:XLXSBJDMX_WGCPBZ,:XLXSBJDMX_BJSDBZ, ");
                SQL.Add("    :XLXSBJDMX_JLDW, :XLXSBJDMX_BJSL, :XLXSBJDMX_JGBBJ, :XLXSBJDMX_TZQCPBJ,:XLXSBJDMX_TZCPBJ,:XLXSBJDMX_CPBJ, :XLXSBJDMX_TZQBJJE,:XLXSBJDMX_BJJE, :XLXSBJDMX_JGBJJ,:XLXSBJDMX_CLCB,:XLXSBJDMX_JGBBJLJJCL,:XLXSBJDMX_JGBBJJCL,:XLXSBJDMX_JGBBJJCE,:XLXSBJDMX_CLZL, ");
                SQL.Add("    :XLXSBJDMX_BJDHQCLCB,:XLXSBJDMX_CLCBJCL,:XLXSBJDMX_BZ, :XLXSBJDMX_WHRID, :XLXSBJDMX_WHR, :XLXSBJDMX_WHSJ)");

                SQL.ParamByName("XLXSBJDMX_BJDID").Value = sGetCellTest(dr, 0);
                // Post-increment gives the first row XH = iMaxXH + 1, which matches the boundary
                // used after the loop.
                SQL.ParamByName("XLXSBJDMX_XH").Value = iXH++;
                SQL.ParamByName("XLXSBJDMX_XSSX").Value = iXSSX++;
                SQL.ParamByName("XLXSBJDMX_XLXHID").Value = sGetCellTest(dr, 1);
                SQL.ParamByName("XLXSBJDMX_XLGGID").Value = sGetCellTest(dr, 2);
                SQL.ParamByName("XLXSBJDMX_XLBZID").Value = sGetCellTest(dr, 3);
                SQL.ParamByName("XLXSBJDMX_DYDJID").Value = sGetCellTest(dr, 4);
                // The product text is column 11 (DRBJCP), the first cell as read. BJCPSD becomes
                // "Y" when that text is non-empty and "N" otherwise.
                SQL.ParamByName("XLXSBJDMX_BJCP").Value = sGetCellTest(dr, 11);
                SQL.ParamByName("XLXSBJDMX_JLDW").Value = sGetCellTest(dr, 6);
                SQL.ParamByName("XLXSBJDMX_BJSL").Value = v1;
                // The XD fields start as copies of XLXHID and XLBZID.
                SQL.ParamByName("XLXSBJDMX_XDXLXHID").Value = sGetCellTest(dr, 1);
                SQL.ParamByName("XLXSBJDMX_XDXLBZID").Value = sGetCellTest(dr, 3);
                if (sGetCellTest(dr, 11).Equals(""))
                    SQL.ParamByName("XLXSBJDMX_BJCPSD").Value = "N";
                else
                    SQL.ParamByName("XLXSBJDMX_BJCPSD").Value = "Y";
                SQL.ParamByName("XLXSBJDMX_JGBBJ").Value = 0d;
                SQL.ParamByName("XLXSBJDMX_TZQCPBJ").Value = 0d;
                SQL.ParamByName("XLXSBJDMX_TZCPBJ").Value = 0;
                // Any non-zero price from column 8, negative included, is stored as CPBJ with
                // BJSDBZ "Y". A price of zero stores 0 with "N".
                double v2 = CMISproConvert.StrToFloat(sGetCellTest(dr, 8), 0);
                if (v2 != 0)
                {
                    SQL.ParamByName("XLXSBJDMX_CPBJ").Value = v2;
                    SQL.ParamByName("XLXSBJDMX_BJSDBZ").Value = "Y";
                }
                else
                {
                    SQL.ParamByName("XLXSBJDMX_CPBJ").Value = 0d;
                    SQL.ParamByName("XLXSBJDMX_BJSDBZ").Value = "N";
                }
                SQL.ParamByName("XLXSBJDMX_JGBJJ").Value = 0d;
                SQL.ParamByName("XLXSBJDMX_CLCB").Value = 0d;
                SQL.ParamByName("XLXSBJDMX_BJDHQCLCB").Value = 0d;
                SQL.ParamByName("XLXSBJDMX_CLZL").Value = 0d;
                // BJJE is the quantity times the price, read back from the CPBJ parameter, passed
                // through RoundX with 2 and stored as text. For example, quantity 2.5 and price
                // 12.34 give 30.85. TZQBJJE copies the same value, and every price-table figure
                // starts at 0.
                SQL.ParamByName("XLXSBJDMX_BJJE").Value = NumberUtils.RoundX(v1 * CMISproConvert.StrToFloat(SQL.ParamByName("XLXSBJDMX_CPBJ").Value.ToString(), 0),2).ToString();
                SQL.ParamByName("XLXSBJDMX_TZQBJJE").Value = SQL.ParamByName("XLXSBJDMX_BJJE").Value;
                SQL.ParamByName("XLXSBJDMX_JGBBJJCE").Value = 0;
                SQL.ParamByName("XLXSBJDMX_JGBBJJCL").Value = 0;
                SQL.ParamByName("XLXSBJDMX_JGBBJLJJCL").Value = 0;
                SQL.ParamByName("XLXSBJDMX_CLCBJCL").Value = 0;
                SQL.ParamByName("XLXSBJDMX_WGCPBZ").Value = "N";
                // The remark comes from column 9. WHR holds the user name, which the match methods
                // overwrite with temporary tags on ORACLE and DM and later restore.
                SQL.ParamByName("XLXSBJDMX_BZ").Value = sGetCellTest(dr, 9);
                SQL.ParamByName("XLXSBJDMX_WHR").Value = tSession.UserName;
                SQL.ParamByName("XLXSBJDMX_WHRID").Value = tSession.UserId;
                SQL.ParamByName("XLXSBJDMX_WHSJ").Value = DateTime.Now;

                dberp.ExecSQL(SQL);
            }

            // The order matters: the model/spec mapping runs first, so the XLBZID/DYDJID matching
            // looks up the mapped pairs. Both only see rows above iMaxXH.
            this.SelectMatchForXLXHIDAndXLGGID(iMaxXH);
            // With option BJU028 set to "Y", which also blanked XLBZID in ExcelColumnValid, no
            // XLBZID/DYDJID matching runs.
            if (GetOption(100860043, "BJU028") != "Y")
                this.MatchForXLBZIDAndDYDJID(false, this.PageParam.GetRTrimString("JGBID"), iMaxXH);

            SQL.Clear();
            // Rereads this import's rows after matching, so that remaining blanks can be patched
            // row by row.
            SQL.Add(" SELECT XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID FROM XLXSBJDMX WHERE XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_XH > :pXH ");
            SQL.ParamByName("pXH").Value = iMaxXH;
            SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();
            DataSet dsNew = dberp.OpenDataSet(SQL);

            //没有匹配到专电等级ID的补齐
            for (int j = 0; j < dsNew.Tables[0].Rows.Count; j++)
            {
                // XLXHID is compared and stored upper-cased. An empty model or spec becomes "/",
                // and an empty voltage becomes a single space. GetDefaultYSID is called before
                // that substitution, so it receives the empty strings rather than "/".
                string sXLXHID = dsNew.Tables[0].Rows[j]["XLXSBJDMX_XLXHID"].ToString().Trim().ToUpper();
                string sXLGGID = dsNew.Tables[0].Rows[j]["XLXSBJDMX_XLGGID"].ToString().Trim(); 
                // The voltage is normalised as in Analysis_Common2 ('K' to 'k', 'v' to 'V'), so
                // "10KV" and "10kv" both become "10kV". It is not trimmed, so a stored ' ' is not
                // empty and stays ' '.
                string sDYDJID = dsNew.Tables[0].Rows[j]["XLXSBJDMX_DYDJID"].ToString().Replace('K', 'k').Replace('v', 'V');
                string sXLYSID = XLBJDInfo.GetDefaultYSID(sXLXHID, sXLGGID);

                if (sXLXHID.Equals(""))
                    sXLXHID = "/";
                if (sXLGGID.Equals(""))
                    sXLGGID = "/";

                if (sDYDJID.Equals(""))
                    sDYDJID = " ";

                // Each row is updated through its own BJDID and XH key, one statement per row.
                SQL.Clear();
                SQL.Add(" update XLXSBJDMX set XLXSBJDMX_XLXHID=:XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID=:XLXSBJDMX_XLGGID,XLXSBJDMX_DYDJID=:XLXSBJDMX_DYDJID, ");
                SQL.Add(" XLXSBJDMX_XLYSID=:XLXSBJDMX_XLYSID ");
                SQL.Add(" WHERE XLXSBJDMX_BJDID=:XLXSBJDMX_BJDID AND XLXSBJDMX_XH=:XLXSBJDMX_XH ");
                SQL.ParamByName("XLXSBJDMX_XLXHID").Value = sXLXHID;
                SQL.ParamByName("XLXSBJDMX_XLGGID").Value = sXLGGID;
                SQL.ParamByName("XLXSBJDMX_DYDJID").Value = sDYDJID;
                SQL.ParamByName("XLXSBJDMX_XLYSID").Value = sXLYSID;
                SQL.ParamByName("XLXSBJDMX_BJDID").Value = dsNew.Tables[0].Rows[j]["XLXSBJDMX_BJDID"].ToString().Trim();
                SQL.ParamByName("XLXSBJDMX_XH").Value = dsNew.Tables[0].Rows[j]["XLXSBJDMX_XH"].ToString().Trim();
                dberp.ExecSQL(SQL);
            }

            // Sets DZSC to 'Y' on this import's rows whose XLBZID names an XLBZ row with DZSC 'Y',
            // where null counts as 'N'. Other rows keep their current DZSC.
            SQL.Clear();
            SQL.Add(" update XLXSBJDMX set XLXSBJDMX_DZSC='Y' ");
            SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH>:pXH ");
            SQL.Add(" and  exists(select 1 from XLBZ where ( ");
            SQL.Add(" isnull(XLBZ_DZSC,'N') = 'Y' ");
            SQL.Add("  ) ");
            SQL.Add(" and XLBZ_XLBZID =XLXSBJDMX_XLBZID )");
            SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();
            SQL.ParamByName("pXH").Value = iMaxXH;
            dberp.ExecSQL(SQL);

            //批量同步线缆规格替换表
            XLBJDUtils.SyncXLXSBJXLGGTHB_ByXLXSBJDMX_Batch(dberp, this.tSession, this.txtBJDID.Value.Trim(), "", XH - 1);

            //调整线芯数据和标志，主要处理两个品种的返回线芯线缆标志(四芯和四芯-B包含A)
            XLBJDUtils.UpdateXDXLBZID(dberp, SQL, this.txtBJDID.Value.Trim(), "", XH - 1, ref ErrorNo);

            //重新计算线芯数据
            XLBJDCalcUtils.CalcBJDMXAfterIns(dberp, SQL, this.txtBJDID.Value.Trim(), XH, GetOption(100860000,
                "BJU002"), GetOption(100860000, "BJU003"), GetOption(100860000, "BJU018"), tSession.UserId, tSession.UserName,
                ref ErrorNo);
        }

        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string sRst = "";

            //获取DataSet
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref sRst);
            // Any non-blank text ReadExcel leaves in sRst becomes an exception. btnQD_Click
            // catches it, rolls back and shows the reason.
            if (!sRst.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！具体原因：" + sRst);
            }
        }

        /// <summary>
        /// 转换DataRow中指定列为字符型
        /// </summary>
        /// <param name="Row">行信息</param>
        /// <param name="ColumnIndex">列号</param>
        /// <returns>转换后的数据内容</returns>
        private string sGetCellTest(DataRow Row, int ColumnIndex)
        {
            //去除回车，换行 
            return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }

        #region 基本

        /// <summary>
        /// 将导出的格式销量的电缆名称从带空格的电缆名称，拆分为型号、规格、电压等级。不匹配产品价格字典和其他替换信息
        /// </summary>
        /// <param name="ds">销量Excel内容</param>
        /// <param name="lstXLXHID"></param>
        /// <param name="lstXLGGID"></param>
        /// <param name="lstDYDJID"></param>
        private void Analysis_Common2(ref DataSet ds, List<string> lstXLXHID, List<string> lstXLGGID, List<string> lstDYDJID)
        {
            // Splits a product text of the form "model[-voltage] spec" into XLXHID, DYDJID and
            // XLGGID. Only texts with exactly one space, not at position 0, are split. Texts with
            // no space or with two or more spaces are left untouched for later steps.
            string sBJCP = "";
            string sXLXH = "";
            string sXLGG = "";
            string sDYDJ = "";
            // Reads XLJGU007 of module 102579000 again; InsertMX holds the same option as sBZGSXH.
            string sBZGSXH = GetOption(102579000, "XLJGU007");

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // RecoverCPXX may change only the local text. The row's BJCP is not written back
                // here.
                sBJCP = ds.Tables[0].Rows[i]["XLWBBJDMX_BJCP"].ToString().Trim();
                //去除报价重置信息方式
                CableExternalQuoteDetailList.RecoverCPXX(ref sBJCP);
                if (!sBJCP.Contains(" "))
                {
                    //继续尝试检索下个品名
                    continue;
                }
                //只有一个空格，按照默认线型和规格进行
                if (sBJCP.IndexOf(" ") == sBJCP.LastIndexOf(' ') && sBJCP.IndexOf(" ") > 0)
                {
                    //取空格后的内容作为规格
                    sXLGG = sBJCP.Substring(sBJCP.LastIndexOf(' ') + 1, sBJCP.Length - sBJCP.LastIndexOf(' ') - 1);
                    //转换X*为特定线缆规格
                    if (sBZGSXH.Equals("A"))
                    {
                        // Option "A" turns x, X and * into ×, so "3x240" becomes "3×240". Option
                        // "B" turns x, X and × into *, so "3×240" becomes "3*240". Any other value
                        // keeps the text as typed.
                        sXLGG = sXLGG.Replace("x", "X").Replace("X", "*").Replace("*", "×");
                    }
                    else if (sBZGSXH.Equals("B"))
                    {
                        sXLGG = sXLGG.Replace("x", "X").Replace("X", "*").Replace("×", "*");
                    }
                    ds.Tables[0].Rows[i]["XLWBBJDMX_XLGGID"] = sXLGG;

                    // Example with option A: "ABC-10kV 3x240" gives XLGGID "3×240" and sXHAndDYDJ
                    // "ABC-10kV". That part is then split at its last '-' into "ABC" and "10kV".
                    string sXHAndDYDJ = sBJCP.Substring(0, sBJCP.LastIndexOf(' '));
                    //包含-有两种情况。1.属于电压等级 2.属于型号 考虑YJN-6-250首先判断是电压等级还是型号
                    if (sXHAndDYDJ.Contains("-"))
                    {
                        //查找-前内容属于电压等级还是型号
                        sXLXH = sXHAndDYDJ.Substring(0, sXHAndDYDJ.LastIndexOf('-'));
                        sDYDJ = sXHAndDYDJ.Substring(sXHAndDYDJ.LastIndexOf('-') + 1, sXHAndDYDJ.Length - sXHAndDYDJ.LastIndexOf('-') - 1).Replace('K', 'k').Replace('v', 'V');
                        // The candidate voltage counts only if lstDYDJID contains its upper-case
                        // form, here "10KV". In that case XLXHID "ABC" and DYDJID "10kV" are
                        // stored. Otherwise the whole "ABC-10kV" becomes XLXHID and DYDJID is left
                        // as it was.
                        if (lstDYDJID.Contains(sDYDJ.ToUpper()))
                        {
                            ds.Tables[0].Rows[i]["XLWBBJDMX_DYDJID"] = sDYDJ;
                            ds.Tables[0].Rows[i]["XLWBBJDMX_XLXHID"] = sXLXH;
                        }
                        else
                        {
                            ds.Tables[0].Rows[i]["XLWBBJDMX_XLXHID"] = sXHAndDYDJ;
                        }
                    }
                    else
                    {
                        // With no hyphen, everything before the space is the model, and DYDJID is
                        // not set here.
                        ds.Tables[0].Rows[i]["XLWBBJDMX_XLXHID"] = sXHAndDYDJ;
                    }
                }
                else
                {
                    //继续尝试检索下个品名
                    continue;
                }
            }
        }

        /// <summary>
        /// 使用型号规格对照表匹配。
        /// </summary>
        /// <param name="XH"></param>
        private void SelectMatchForXLXHIDAndXLGGID(int XH)
        {
            // Gets DBERP through TContextDatabases instead of receiving InsertMX's database
            // object, and builds its own SqlBuilder.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            try
            {
                SQL.Clear();
                // Replaces XLXHID and XLGGID on this import's rows with the pair mapped in
                // XLWBBJDXHGGDZB, where both values equal that table's WB pair. Rows without a
                // mapping keep their values. The WHERE on XLXSBJDMX columns makes the left join
                // behave as an inner join.
                SQL.Add("merge into XLXSBJDMX tar  ");
                SQL.Add("   using (  ");
                SQL.Add("           select XLWBBJDXHGGDZB_WBXLXHID as WBXLXHID,XLWBBJDXHGGDZB_WBXLGGID as WBXLGGID, ");
                SQL.Add("               XLWBBJDXHGGDZB_XLXHID as XLXHID, XLWBBJDXHGGDZB_XLGGID as XLGGID, ");
                SQL.Add("               XLXSBJDMX_BJDID as BJDID, XLXSBJDMX_XH as XH");
                SQL.Add("           from XLWBBJDXHGGDZB");
                // If XLWBBJDXHGGDZB holds two rows for the same WB pair, one target row meets two
                // source rows. That MERGE then fails, and the error reaches the catch below.
                SQL.Add("               left join XLXSBJDMX on XLXSBJDMX_XLXHID = XLWBBJDXHGGDZB_WBXLXHID and XLXSBJDMX_XLGGID=XLWBBJDXHGGDZB_WBXLGGID ");
                SQL.Add("               where 1=1   ");
                SQL.Add("               and XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("       ) sor  ");
                SQL.Add("   on(   ");
                SQL.Add("           tar.XLXSBJDMX_BJDID = sor.BJDID  ");
                SQL.Add("       and tar.XLXSBJDMX_XH = sor.XH  ");
                // The target is filtered by BJDID and XH again, so lines of the same quote from
                // earlier imports are never updated.
                SQL.Add("       and tar.XLXSBJDMX_BJDID=:pBJDID and tar.XLXSBJDMX_XH > :pXH  ");
                SQL.Add("       )   ");
                SQL.Add("   when matched then update set   ");
                SQL.Add("   tar.XLXSBJDMX_XLXHID =sor.XLXHID, tar.XLXSBJDMX_XLGGID=sor.XLGGID ");
                SQL.ParamByName("pBJDID").Value = txtBJDID.Value.Trim();
                SQL.ParamByName("pXH").Value = XH;

                dberp.ExecSQL(SQL);
            }
            catch (Exception e)
            {
                // The error is passed on, so btnQD_Click rolls back the whole import.
                throw new Exception("导入出现错误，请联系系统管理员。错误信息：" + e, e);
            }
        }

        /// <summary>
        /// 匹配出报价单品名对应物资的物资编号
        /// </summary>
        /// <param name="bClearXLBZIDAndDYDJID">如果存在线缆标准ID和电压等级ID是否进行匹配。true 是</param>
        /// <param name="sJGBID">价格表id</param>
        /// <param name="XH">开始的序号</param>
        private void MatchForXLBZIDAndDYDJID(bool bClearXLBZIDAndDYDJID, string sJGBID, int XH)
        {
            // Unless IsJGEJGB accepts the ID, it is replaced by what GetJGCIDS returns for it with
            // "JGB". The result is the price-table ID set that the XLXSJGBMX steps filter on.
            if (!XLBJDUtils.IsJGEJGB(sJGBID))
            {
                sJGBID = CableExternalQuoteDetailList.GetJGCIDS(sJGBID, "JGB");
            }
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            // Runs only for callers passing true; the call in InsertMX passes false. It resets
            // this import's rows that have both model and spec to the XLBZID from GetBZXLZBZID and
            // a blank voltage, so that such rows are matched afresh.
            if (bClearXLBZIDAndDYDJID)
            {
                SQL.Clear();
                SQL.Add("update XLXSBJDMX ");
                SQL.Add(" set XLXSBJDMX_XLBZID =:pXLBZID, XLXSBJDMX_DYDJID=' '  ");
                SQL.Add("  where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("    and XLXSBJDMX_XLXHID <> ' ' and XLXSBJDMX_XLGGID <> ' ' ");

                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();
                SQL.ParamByName("pXLBZID").Value = XLBJDUtils.GetBZXLZBZID("", XLBJDUtils.GetDefaultXLBZID(), null);

                dberp.ExecSQL(SQL);
            }


            //撤销原始判断规则 页面直接修改为相应字典SQL语句
            string sXLBZPPZXSX = "A";
            // ExternalBrandRequirement of module 100860043 sets the match order, defaulting to "A"
            // when empty. "B" uses only the price table, "D" the price table then XLXSCLQD, "C"
            // XLXSCLQD then the price table, and "A" or any other value only XLXSCLQD. The second
            // source only sees rows the first left blank.
            BidFormConfig pzxx = XLBJDUtils.GetQuotationConfig(100860043);
            if (!string.IsNullOrEmpty(pzxx.ExternalBrandRequirement)) sXLBZPPZXSX = pzxx.ExternalBrandRequirement;

            //用于错误处理的显示
            string sDefXLBZID = "";
            string sDefDYDJID = "";
            // These defaults come from the config of module 100860000. DefaultSeriesId drives the
            // XLBZID steps ("" or "FirstBZ"), and DefaultUnitPrice drives the DYDJID steps
            // ("minDY" or anything else).
            pzxx = XLBJDUtils.GetQuotationConfig(100860000);
            if (!string.IsNullOrEmpty(pzxx.DefaultSeriesId)) sDefXLBZID = pzxx.DefaultSeriesId;
            if (!string.IsNullOrEmpty(pzxx.DefaultUnitPrice)) sDefDYDJID = pzxx.DefaultUnitPrice;
            string ErrorNo = "";

            try
            {
                // 用于就近区分是否和之前的匹配相冲突 以及更换物资档案表 造成异常 
                if (sXLBZPPZXSX.Equals("B") || sXLBZPPZXSX.Equals("D"))
                {
                    this.MatchForXLXSJGBMX(dberp, SQL, bClearXLBZIDAndDYDJID, sJGBID, sDefXLBZID, sDefDYDJID, XH, ref ErrorNo);
                    if (sXLBZPPZXSX.Equals("D"))
                    {
                        this.MatchForXLXSCLQD(dberp, SQL, bClearXLBZIDAndDYDJID, sJGBID, sDefXLBZID, sDefDYDJID, XH, ref ErrorNo);
                    }
                }
                else
                {
                    this.MatchForXLXSCLQD(dberp, SQL, bClearXLBZIDAndDYDJID, sJGBID, sDefXLBZID, sDefDYDJID, XH, ref ErrorNo);
                    if (sXLBZPPZXSX.Equals("C"))
                    {
                        this.MatchForXLXSJGBMX(dberp, SQL, bClearXLBZIDAndDYDJID, sJGBID, sDefXLBZID, sDefDYDJID, XH, ref ErrorNo);
                    }
                }
            }
            catch (Exception e)
            {
                // The code shown is the order letter followed by the last step reached, for
                // example "B1.2". As in the mapping step, the error is passed on and the import
                // is rolled back.
                throw new Exception("匹配出现错误，请联系系统管理员。错误编码：" + sXLBZPPZXSX + ErrorNo + "；" + e, e);
            }
        }

        /// <summary>
        /// 从价格表明细去匹配
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <param name="bClearXLBZIDAndDYDJID"></param>
        /// <param name="sJGBID"></param>
        /// <param name="sDefXLBZID"></param>
        /// <param name="sDefDYDJID"></param>
        /// <param name="XH"></param>
        /// <param name="ErrorNo"></param>
        private void MatchForXLXSJGBMX(TDatabase dberp, SqlBuilder SQL, bool bClearXLBZIDAndDYDJID, string sJGBID, string sDefXLBZID, string sDefDYDJID, int XH, ref string ErrorNo)
        {
            // 只有找到标准的线缆物资，才进行匹配 //只有清空规格和电压等级，才再匹配
            string sFLJGBID = XLBJDUtils.GetJGFID(this.PageParam.GetRTrimString("BJRQ"));
            // A non-empty ID from GetJGFID for the BJRQ parameter is appended to the price-table
            // IDs. For example, "J1" and "F1" give "J1,F1"; when there is no other ID, it stands
            // alone.
            if (!sFLJGBID.Equals(""))
            {
                //混合厂商来源的线缆价格表时，反射出来的来源id 加上分厂价格
                if (!sJGBID.Equals(""))
                {
                    sJGBID = sJGBID + "," + sFLJGBID;
                }
                else
                {
                    sJGBID = sFLJGBID;
                }
            }

            /*定义XLXSBJDMX_WHR(临时作为匹配标志)的内容如下：其它情况：空 
             * BZ_DY：   根据物资名称匹配，线缆标准ID,电压等级ID
                BZ：      根据物资名称匹配，线缆标准ID
                DY：      根据物资名称匹配，电压等级ID
                
              #要求此时不能有超过正常长度的产品编码出现      
             
              */
            //清理规格
            if (dberp.DriverName == "ORACLE" || dberp.DriverName == "DM")
            {
                // On ORACLE and DM, each blank combination is tagged in WHR before any merge:
                // BZ_DY for both blank, DY for only DYDJID blank, BZ for only XLBZID blank. Oracle
                // rejects a MERGE that updates a column referenced in its ON clause, so these ON
                // clauses test the tag instead. Tags stay fixed, so a row step 1.2 filled is not
                // taken by step 2 here, while the direct blank tests elsewhere would take it.
                SQL.Clear();
                SQL.Add("update XLXSBJDMX set XLXSBJDMX_WHR=:pFlag");
                SQL.Add("  where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("   and XLXSBJDMX_XLBZID = ' ' and XLXSBJDMX_DYDJID = ' '");
                SQL.ParamByName("pFlag").Value = "BZ_DY";
                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();
                dberp.ExecSQL(SQL);

                SQL.Clear();
                SQL.Add("update XLXSBJDMX set XLXSBJDMX_WHR=:pFlag");
                SQL.Add("  where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("   and XLXSBJDMX_XLBZID <> ' ' and XLXSBJDMX_DYDJID = ' '");
                SQL.ParamByName("pFlag").Value = "DY";
                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();
                dberp.ExecSQL(SQL);

                SQL.Clear();
                SQL.Add("update XLXSBJDMX set XLXSBJDMX_WHR=:pFlag");
                SQL.Add("  where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("   and XLXSBJDMX_XLBZID = ' ' and XLXSBJDMX_DYDJID <> ' '");
                SQL.ParamByName("pFlag").Value = "BZ";
                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();
                dberp.ExecSQL(SQL);
            }

            //没值
            if (sDefXLBZID.Equals(""))
            {
                // Step 1.1 (no default series): rows with both XLBZID and DYDJID blank take both
                // values from the price table, but only for model/spec pairs that occur exactly
                // once there.
                ErrorNo = "1.1";
                SQL.Clear();
                SQL.Add("merge into XLXSBJDMX tar ");
                SQL.Add(" using (  ");
                SQL.Add("    select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_XLBZID as XLBZID, XLXSJGBMX_DYDJID as DYDJID  ");
                SQL.Add("           from XLXSJGBMX b ");
                // Price rows whose XLBZID has 10 or more characters are ignored. The exists test
                // restricts the source to pairs that occur among this import's rows.
                SQL.Add("      where 1=1 and len(XLXSJGBMX_XLBZID) < 10 and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
                //匹配范围调整到物资报价规格的范围内
                SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("        and XLXSBJDMX_XLXHID=b.XLXSJGBMX_XLXHID");
                SQL.Add("        and XLXSBJDMX_XLGGID=b.XLXSJGBMX_XLGGID");
                SQL.Add("        )");
                SQL.Add("       and exists (  ");
                SQL.Add("                   select a.XLXHID, a.XLGGID from   ");
                SQL.Add("                                       (  ");
                SQL.Add("                                           select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID ");
                SQL.Add("                                               from XLXSJGBMX");
                SQL.Add("                                           where 1=1  and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
                //匹配范围调整到物资报价规格的范围内
                SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("        and XLXSBJDMX_XLXHID=XLXSJGBMX_XLXHID");
                SQL.Add("        and XLXSBJDMX_XLGGID=XLXSJGBMX_XLGGID");
                SQL.Add("        )");
                SQL.Add("                                               group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID   ");
                // Each count covers non-null values, so the sum is 2 only for a one-row group. For
                // example, a pair in two price rows gives 2 + 2 = 4 and is skipped. This keeps at
                // most one source row per pair, so no target row is matched twice.
                SQL.Add("                                               having (count(XLXSJGBMX_XLXHID) + count(XLXSJGBMX_XLGGID)) = 2  ");
                SQL.Add("                                      ) a where 1=1 and a.XLXHID = b.XLXSJGBMX_XLXHID and a.XLGGID =b.XLXSJGBMX_XLGGID  ");
                SQL.Add("                   )  ");
                SQL.Add(" ) sor ");
                SQL.Add(" on( ");
                SQL.Add("     tar.XLXSBJDMX_XLXHID = sor.XLXHID ");
                SQL.Add(" and tar.XLXSBJDMX_XLGGID = sor.XLGGID ");
                SQL.Add(" and tar.XLXSBJDMX_XLXHID <> ' ' and tar.XLXSBJDMX_XLGGID <> ' ' ");
                if (dberp.DriverName == "ORACLE" || dberp.DriverName == "DM")
                    SQL.Add(" and tar.XLXSBJDMX_WHR = 'BZ_DY' ");
                else
                    SQL.Add(" and tar.XLXSBJDMX_XLBZID = ' ' and tar.XLXSBJDMX_DYDJID = ' ' ");
                SQL.Add(" and tar.XLXSBJDMX_BJDID=:pBJDID and tar.XLXSBJDMX_XH > :pXH ");
                SQL.Add(" ) ");
                SQL.Add(" when matched then update set  ");
                SQL.Add(" tar.XLXSBJDMX_XLBZID =sor.XLBZID, tar.XLXSBJDMX_DYDJID=sor.DYDJID  ");

                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();

                dberp.ExecSQL(SQL);
            }
            else if (sDefXLBZID.Equals("FirstBZ"))
            {
                // Step 1.2 ("FirstBZ"): rows with both values blank get only XLBZID. It is the
                // candidate that ranks first in XLBZ ordered by DZSC, PX and XLBZID; for example,
                // candidates ranked 3 and 1 give rank 1. A candidate missing from XLBZ counts as
                // rank 0, joins no XLBZ row, and yields a blank.
                ErrorNo = "1.2";
                SQL.Clear();
                SQL.Add("merge into XLXSBJDMX tar ");
                SQL.Add(" using (  ");
                SQL.Add("    select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID,isnull(XLBZ_XLBZID,' ') as XLBZID");
                SQL.Add("      from");
                SQL.Add("      (");
                SQL.Add("         select XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID, min(isnull(XLBZPX,0)) as minXLBZPX ");
                SQL.Add("           from XLXSJGBMX b ");
                SQL.Add("           left join (select row_number()over(order by XLBZ_DZSC,XLBZ_PX,XLBZ_XLBZID) as XLBZPX,XLBZ_XLBZID from XLBZ where 1=1) tmpXLBZ on XLBZ_XLBZID=XLXSJGBMX_XLBZID");
                SQL.Add("          where 1=1 and len(XLXSJGBMX_XLBZID) < 10 and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
                //匹配范围调整到物资报价规格的范围内
                SQL.Add("            and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("            and XLXSBJDMX_XLXHID=b.XLXSJGBMX_XLXHID");
                SQL.Add("            and XLXSBJDMX_XLGGID=b.XLXSJGBMX_XLGGID");
                SQL.Add("            )");
                SQL.Add("          group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID");
                SQL.Add("       ) jgbmx");
                // Joining back on the minimum rank gives one source row per pair, because
                // row_number ranks are unique.
                SQL.Add("     left join (select row_number()over(order by XLBZ_DZSC,XLBZ_PX,XLBZ_XLBZID) as XLBZPX,XLBZ_XLBZID from XLBZ where 1=1) tmpXLBZ on XLBZPX=minXLBZPX");
                SQL.Add("    where 1=1");
                SQL.Add(" ) sor ");
                SQL.Add(" on( ");
                SQL.Add("     tar.XLXSBJDMX_XLXHID = sor.XLXHID ");
                SQL.Add(" and tar.XLXSBJDMX_XLGGID = sor.XLGGID ");
                SQL.Add(" and tar.XLXSBJDMX_XLXHID <> ' ' and tar.XLXSBJDMX_XLGGID <> ' ' ");
                if (dberp.DriverName == "ORACLE" || dberp.DriverName == "DM")
                    SQL.Add(" and tar.XLXSBJDMX_WHR = 'BZ_DY' ");
                else
                    SQL.Add(" and tar.XLXSBJDMX_XLBZID = ' ' and tar.XLXSBJDMX_DYDJID = ' ' ");
                SQL.Add(" and tar.XLXSBJDMX_BJDID=:pBJDID and tar.XLXSBJDMX_XH > :pXH ");
                SQL.Add(" ) ");
                SQL.Add(" when matched then update set  ");
                SQL.Add(" tar.XLXSBJDMX_XLBZID =sor.XLBZID  ");

                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();

                dberp.ExecSQL(SQL);
            }

            //没有值
            if (sDefDYDJID.Equals("minDY"))
            {
                // Step 2.1 ("minDY"): rows with XLBZID set and DYDJID blank get a voltage from
                // price rows with the same model, spec and XLBZID. It is the voltage ranked first
                // in XLDYDJB by XH and DYDJID. As in step 1.2, a voltage missing from XLDYDJB
                // gives rank 0 and a blank.
                ErrorNo = "2.1";
                SQL.Clear();
                SQL.Add("merge into XLXSBJDMX tar ");
                SQL.Add(" using (");
                SQL.Add("    select  XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_XLBZID as XLBZID,  isnull(XLDYDJB_DYDJID,' ') as DYDJID ");
                SQL.Add("      from");
                SQL.Add("      (");
                SQL.Add("         select XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID, XLXSJGBMX_XLBZID,min(isnull(DYDJPX,0)) as minDYDJPX ");
                SQL.Add("           from XLXSJGBMX b ");
                SQL.Add("           left join (select row_number()over(order by XLDYDJB_XH,XLDYDJB_DYDJID) as DYDJPX,XLDYDJB_DYDJID from XLDYDJB where 1=1) tmpXLDY on XLDYDJB_DYDJID=XLXSJGBMX_DYDJID");
                SQL.Add("          where 1=1 and len(XLXSJGBMX_XLBZID) < 10 and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
                //匹配范围调整到物资报价规格的范围内
                SQL.Add("            and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("            and XLXSBJDMX_XLXHID=b.XLXSJGBMX_XLXHID");
                SQL.Add("            and XLXSBJDMX_XLGGID=b.XLXSJGBMX_XLGGID");
                SQL.Add("            and XLXSBJDMX_XLBZID=b.XLXSJGBMX_XLBZID");
                SQL.Add("            )");
                SQL.Add("          group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID");
                SQL.Add("       ) jgbmx");
                SQL.Add("     left join (select row_number()over(order by XLDYDJB_XH,XLDYDJB_DYDJID) as DYDJPX,XLDYDJB_DYDJID from XLDYDJB where 1=1) DYDJ on DYDJ.DYDJPX=minDYDJPX");
                SQL.Add("    where 1=1");
                SQL.Add(" ) sor ");
                SQL.Add(" on( ");
                SQL.Add("     tar.XLXSBJDMX_XLXHID = sor.XLXHID ");
                SQL.Add(" and tar.XLXSBJDMX_XLGGID = sor.XLGGID ");
                SQL.Add(" and tar.XLXSBJDMX_XLBZID = sor.XLBZID ");
                SQL.Add(" and tar.XLXSBJDMX_XLXHID <> ' ' and tar.XLXSBJDMX_XLGGID <> ' ' ");
                if (dberp.DriverName == "ORACLE" || dberp.DriverName == "DM")
                    SQL.Add(" and tar.XLXSBJDMX_WHR = 'DY' ");
                else
                    SQL.Add(" and tar.XLXSBJDMX_XLBZID <> ' ' and tar.XLXSBJDMX_DYDJID = ' ' ");
                SQL.Add(" and tar.XLXSBJDMX_BJDID=:pBJDID and tar.XLXSBJDMX_XH > :pXH ");
                SQL.Add(" ) ");
                SQL.Add(" when matched then update set  ");
                SQL.Add(" tar.XLXSBJDMX_DYDJID=sor.DYDJID  ");

                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();

                dberp.ExecSQL(SQL);
            }
            else
            {
                // Step 2.2 (any other default, the empty one included): the voltage is copied only
                // when the model, spec and XLBZID triple occurs exactly once in the price table,
                // giving a count sum of 3. Otherwise DYDJID stays blank.
                ErrorNo = "2.2";
                SQL.Clear();
                SQL.Add("merge into XLXSBJDMX tar ");
                SQL.Add(" using (  ");
                SQL.Add("    select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_XLBZID as XLBZID, XLXSJGBMX_DYDJID as DYDJID  ");
                SQL.Add("           from XLXSJGBMX b ");
                SQL.Add("      where 1=1 and len(XLXSJGBMX_XLBZID) < 10 and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
                //匹配范围调整到物资报价规格的范围内
                SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("        and XLXSBJDMX_XLXHID=b.XLXSJGBMX_XLXHID");
                SQL.Add("        and XLXSBJDMX_XLGGID=b.XLXSJGBMX_XLGGID");
                SQL.Add("        and XLXSBJDMX_XLBZID=b.XLXSJGBMX_XLBZID");
                SQL.Add("        )");
                SQL.Add("       and exists (  ");
                SQL.Add("                   select a.XLXHID, a.XLGGID from   ");
                SQL.Add("                                       (  ");
                SQL.Add("                                           select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_XLBZID as XLBZID ");
                SQL.Add("                                               from XLXSJGBMX");
                SQL.Add("                                           where 1=1  and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
                //匹配范围调整到物资报价规格的范围内
                SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("        and XLXSBJDMX_XLXHID=XLXSJGBMX_XLXHID");
                SQL.Add("        and XLXSBJDMX_XLGGID=XLXSJGBMX_XLGGID");
                SQL.Add("        and XLXSBJDMX_XLBZID=XLXSJGBMX_XLBZID");
                SQL.Add("        )");
                SQL.Add("                                               group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID, XLXSJGBMX_XLBZID   ");
                SQL.Add("                                               having (count(XLXSJGBMX_XLXHID) + count(XLXSJGBMX_XLGGID) + count(XLXSJGBMX_XLBZID)) = 3\t   ");
                SQL.Add("                                      ) a where 1=1 and a.XLXHID = b.XLXSJGBMX_XLXHID and a.XLGGID =b.XLXSJGBMX_XLGGID and a.XLBZID = b.XLXSJGBMX_XLBZID  ");
                SQL.Add("                   )  ");
                SQL.Add(" ) sor ");
                SQL.Add(" on( ");
                SQL.Add("     tar.XLXSBJDMX_XLXHID = sor.XLXHID ");
                SQL.Add(" and tar.XLXSBJDMX_XLGGID = sor.XLGGID ");
                SQL.Add(" and tar.XLXSBJDMX_XLBZID = sor.XLBZID ");
                SQL.Add(" and tar.XLXSBJDMX_XLXHID <> ' ' and tar.XLXSBJDMX_XLGGID <> ' ' ");
                if (dberp.DriverName == "ORACLE" || dberp.DriverName == "DM")
                    SQL.Add(" and tar.XLXSBJDMX_WHR = 'DY' ");
                else
                    SQL.Add(" and tar.XLXSBJDMX_XLBZID <> ' ' and tar.XLXSBJDMX_DYDJID = ' ' ");
                SQL.Add(" and tar.XLXSBJDMX_BJDID=:pBJDID and tar.XLXSBJDMX_XH > :pXH ");
                SQL.Add(" ) ");
                SQL.Add(" when matched then update set  ");
                SQL.Add(" tar.XLXSBJDMX_DYDJID=sor.DYDJID  ");

                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();

                dberp.ExecSQL(SQL);
            }

            //没有值
            if (sDefXLBZID.Equals(""))
            {
                // Step 3.1: rows with DYDJID set and XLBZID blank take XLBZID from the price row
                // with the same model, spec and voltage, but only when that triple occurs once.
                ErrorNo = "3.1";
                SQL.Clear();
                SQL.Add("merge into XLXSBJDMX tar ");
                SQL.Add(" using (  ");
                SQL.Add("    select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_XLBZID as XLBZID, XLXSJGBMX_DYDJID as DYDJID  ");
                SQL.Add("           from XLXSJGBMX b ");
                SQL.Add("      where 1=1 and len(XLXSJGBMX_XLBZID) < 10 and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
                //匹配范围调整到物资报价规格的范围内
                SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("        and XLXSBJDMX_XLXHID=b.XLXSJGBMX_XLXHID");
                SQL.Add("        and XLXSBJDMX_XLGGID=b.XLXSJGBMX_XLGGID");
                SQL.Add("        and XLXSBJDMX_DYDJID=b.XLXSJGBMX_DYDJID");
                SQL.Add("        )");
                SQL.Add("       and exists (  ");
                SQL.Add("                   select a.XLXHID, a.XLGGID from   ");
                SQL.Add("                                       (  ");
                SQL.Add("                                           select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID, XLXSJGBMX_DYDJID as DYDJID ");
                SQL.Add("                                               from XLXSJGBMX");
                SQL.Add("                                           where 1=1  and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
                //匹配范围调整到物资报价规格的范围内
                SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("        and XLXSBJDMX_XLXHID=XLXSJGBMX_XLXHID");
                SQL.Add("        and XLXSBJDMX_XLGGID=XLXSJGBMX_XLGGID");
                SQL.Add("        and XLXSBJDMX_DYDJID=XLXSJGBMX_DYDJID");
                SQL.Add("        )");
                SQL.Add("                                               group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID, XLXSJGBMX_DYDJID   ");
                SQL.Add("                                               having (count(XLXSJGBMX_XLXHID) + count(XLXSJGBMX_XLGGID) + count(XLXSJGBMX_DYDJID)) = 3\t   ");
                SQL.Add("                                      ) a where 1=1 and a.XLXHID = b.XLXSJGBMX_XLXHID and a.XLGGID =b.XLXSJGBMX_XLGGID and a.DYDJID = b.XLXSJGBMX_DYDJID  ");
                SQL.Add("                   )  ");
                SQL.Add(" ) sor ");
                SQL.Add(" on( ");
                SQL.Add("     tar.XLXSBJDMX_XLXHID = sor.XLXHID ");
                SQL.Add(" and tar.XLXSBJDMX_XLGGID = sor.XLGGID ");
                SQL.Add(" and tar.XLXSBJDMX_DYDJID=sor.DYDJID ");
                SQL.Add(" and tar.XLXSBJDMX_XLXHID <> ' ' and tar.XLXSBJDMX_XLGGID <> ' ' ");
                if (dberp.DriverName == "ORACLE" || dberp.DriverName == "DM")
                    SQL.Add(" and tar.XLXSBJDMX_WHR = 'BZ' ");
                else
                    SQL.Add(" and tar.XLXSBJDMX_XLBZID = ' '  and tar.XLXSBJDMX_DYDJID <> ' ' ");
                SQL.Add(" and tar.XLXSBJDMX_BJDID=:pBJDID and tar.XLXSBJDMX_XH > :pXH ");
                SQL.Add(" ) ");
                SQL.Add(" when matched then update set  ");
                SQL.Add(" tar.XLXSBJDMX_XLBZID =sor.XLBZID ");

                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();
                dberp.ExecSQL(SQL);
            }
            else if (sDefXLBZID.Equals("FirstBZ"))
            {
                // Step 3.2 ("FirstBZ"): the same target rows get the first-ranked XLBZ among price
                // rows with the same model, spec and voltage, ranked as in step 1.2. A default
                // series other than "" or "FirstBZ" runs neither step 1 nor step 3.
                ErrorNo = "3.2";
                SQL.Clear();
                SQL.Add("merge into XLXSBJDMX tar ");
                SQL.Add(" using (  ");
                SQL.Add("    select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID,XLXSJGBMX_DYDJID as DYDJID,isnull(XLBZ_XLBZID,' ') as XLBZID");
                SQL.Add("      from");
                SQL.Add("      (");
                SQL.Add("         select XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_DYDJID, min(isnull(XLBZPX,0)) as minXLBZPX ");
                SQL.Add("           from XLXSJGBMX b ");
                SQL.Add("           left join (select row_number()over(order by XLBZ_DZSC,XLBZ_PX,XLBZ_XLBZID) as XLBZPX,XLBZ_XLBZID from XLBZ where 1=1) tmpXLBZ on XLBZ_XLBZID=XLXSJGBMX_XLBZID");
                SQL.Add("          where 1=1 and len(XLXSJGBMX_XLBZID) < 10 and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBID));
                //匹配范围调整到物资报价规格的范围内
                SQL.Add("        and exists(select 1 from XLXSBJDMX tmp where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("        and XLXSBJDMX_XLXHID=b.XLXSJGBMX_XLXHID");
                SQL.Add("        and XLXSBJDMX_XLGGID=b.XLXSJGBMX_XLGGID");
                SQL.Add("        and XLXSBJDMX_DYDJID=b.XLXSJGBMX_DYDJID");
                SQL.Add("        )");
                SQL.Add("          group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_DYDJID");
                SQL.Add("       ) jgbmx");
                SQL.Add("     left join (select row_number()over(order by XLBZ_DZSC,XLBZ_PX,XLBZ_XLBZID) as XLBZPX,XLBZ_XLBZID from XLBZ where 1=1) tmpXLBZ on XLBZPX=minXLBZPX");
                SQL.Add("    where 1=1");
                SQL.Add(" ) sor ");
                SQL.Add(" on( ");
                SQL.Add("     tar.XLXSBJDMX_XLXHID = sor.XLXHID ");
                SQL.Add(" and tar.XLXSBJDMX_XLGGID = sor.XLGGID ");
                SQL.Add(" and tar.XLXSBJDMX_DYDJID=sor.DYDJID ");
                SQL.Add(" and tar.XLXSBJDMX_XLXHID <> ' ' and tar.XLXSBJDMX_XLGGID <> ' ' ");
                if (dberp.DriverName == "ORACLE" || dberp.DriverName == "DM")
                    SQL.Add(" and tar.XLXSBJDMX_WHR = 'BZ' ");
                else
                    SQL.Add(" and tar.XLXSBJDMX_XLBZID = ' '  and tar.XLXSBJDMX_DYDJID <> ' ' ");
                SQL.Add(" and tar.XLXSBJDMX_BJDID=:pBJDID and tar.XLXSBJDMX_XH > :pXH ");
                SQL.Add(" ) ");
                SQL.Add(" when matched then update set  ");
                SQL.Add(" tar.XLXSBJDMX_XLBZID =sor.XLBZID ");

                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();

                dberp.ExecSQL(SQL);
            }
            // Puts the user name back into WHR for every tagged row, as the insert wrote it. On
            // other drivers WHR never changed.
            if (dberp.DriverName == "ORACLE" || dberp.DriverName == "DM")
            {
                SQL.Clear();
                SQL.Add("update XLXSBJDMX set XLXSBJDMX_WHR=:pWHR");
                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("   and (XLXSBJDMX_WHR='BZ_DY' or XLXSBJDMX_WHR='DY' or XLXSBJDMX_WHR='BZ')");
                SQL.ParamByName("pWHR").Value = this.tSession.UserName;
                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();
                dberp.ExecSQL(SQL);
            }
        }

        /// <summary>
        /// Works in the same three stages as MatchForXLXSJGBMX, with the same WHR tagging. Its
        /// source is XLXSCLQD rows whose WPID is 'ZZZZ', with no price-table filter and no length
        /// limit on XLBZID. Its error steps are numbered 4 to 6.
        /// </summary>
        private void MatchForXLXSCLQD(TDatabase dberp, SqlBuilder SQL, bool bClearXLBZIDAndDYDJID, string sJGBID, string sDefXLBZID, string sDefDYDJID, int XH, ref string ErrorNo)
        {
            /*定义XLXSBJDMX_WHR(临时作为匹配标志)的内容如下：其它情况：空 
             * BZ_DY：   根据物资名称匹配，线缆标准ID,电压等级ID
                BZ：      根据物资名称匹配，线缆标准ID
                DY：      根据物资名称匹配，电压等级ID
                
              #要求此时不能有超过正常长度的产品编码出现      
             
              */
            //清理规格
            if (dberp.DriverName == "ORACLE" || dberp.DriverName == "DM")
            {
                // Tags are reapplied from current values, so rows the other match method already
                // filled are no longer tagged as blank.
                SQL.Clear();
                SQL.Add("update XLXSBJDMX set XLXSBJDMX_WHR=:pFlag");
                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("   and XLXSBJDMX_XLBZID = ' ' and XLXSBJDMX_DYDJID = ' '");
                SQL.ParamByName("pFlag").Value = "BZ_DY";
                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();
                dberp.ExecSQL(SQL);

                SQL.Clear();
                SQL.Add("update XLXSBJDMX set XLXSBJDMX_WHR=:pFlag");
                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH");
                SQL.Add("   and XLXSBJDMX_XLBZID <> ' ' and XLXSBJDMX_DYDJID = ' '");
                SQL.ParamByName("pFlag").Value = "DY";
                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();
                dberp.ExecSQL(SQL);

                SQL.Clear();
                SQL.Add("update XLXSBJDMX set XLXSBJDMX_WHR=:pFlag");
                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("   and XLXSBJDMX_XLBZID = ' ' and XLXSBJDMX_DYDJID <> ' '");
                SQL.ParamByName("pFlag").Value = "BZ";
                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();
                dberp.ExecSQL(SQL);
            }

            //没有值
            if (sDefXLBZID.Equals(""))
            {
                // Step 4.1: for rows with both values blank, XLBZID and DYDJID are copied only
                // when the model/spec pair has exactly one 'ZZZZ' row, giving a count sum of 2. A
                // pair with two such rows gives 4 and is left for later steps.
                ErrorNo = "4.1";
                SQL.Clear();
                SQL.Add(" merge into XLXSBJDMX tag");
                SQL.Add(" using    ");
                SQL.Add(" (   ");
                SQL.Add("   select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID FROM XLXSCLQD  a ");
                // The 'ZZZZ' filter applies both to the candidates and to the uniqueness count.
                // Rows with any other WPID neither supply values nor make a pair ambiguous.
                SQL.Add("       where XLXSCLQD_WPID = 'ZZZZ'  ");
                //匹配范围调整到物资报价规格的范围内
                SQL.Add("       and exists (   ");
                SQL.Add("               SELECT XLXSCLQD_XLXHID,XLXSCLQD_XLGGID FROM XLXSCLQD b ");
                SQL.Add("                   WHERE a.XLXSCLQD_XLXHID = b.XLXSCLQD_XLXHID and a.XLXSCLQD_XLGGID = b.XLXSCLQD_XLGGID   ");
                SQL.Add("                       and b.XLXSCLQD_WPID = 'ZZZZ' and exists(   ");
                SQL.Add("                                select XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID from XLXSBJDMX WHERE XLXSBJDMX_XLXHID = XLXSCLQD_XLXHID    ");
                SQL.Add("                                       and XLXSBJDMX_XLGGID= XLXSCLQD_XLGGID ");
                SQL.Add("                                       and XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("                                   )   ");
                SQL.Add("                                   group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID   ");
                SQL.Add("                                   having (count(XLXSCLQD_XLXHID) + count(XLXSCLQD_XLGGID)) = 2   ");
                SQL.Add("                   )   ");
                SQL.Add(" ) c   ");
                SQL.Add("  on ( XLXSBJDMX_XLXHID <> ' ' and XLXSBJDMX_XLGGID <> ' ' ");
                if (dberp.DriverName == "ORACLE" || dberp.DriverName == "DM")
                    SQL.Add(" and XLXSBJDMX_WHR = 'BZ_DY' ");
                else
                    SQL.Add(" and XLXSBJDMX_XLBZID = ' ' and XLXSBJDMX_DYDJID = ' ' ");
                SQL.Add("       and XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("       and c.XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID and c.XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID )  ");
                SQL.Add(" when matched then update set XLXSBJDMX_XLBZID =c.XLXSCLQD_XLBZID, XLXSBJDMX_DYDJID=c.XLXSCLQD_DYDJID ");

                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();

                dberp.ExecSQL(SQL);
            }
            else if (sDefXLBZID.Equals("FirstBZ"))
            {
                // Step 4.2: sets only XLBZID, using the first-ranked XLBZ among the pair's 'ZZZZ'
                // rows. The ranking is by DZSC, PX and XLBZID, as in the price-table method.
                ErrorNo = "4.2";
                SQL.Clear();
                SQL.Add(" merge into XLXSBJDMX tag");
                SQL.Add(" using    ");
                SQL.Add(" (   ");
                SQL.Add("   select XLXSCLQD_XLXHID as XLXHID,XLXSCLQD_XLGGID as XLGGID,isnull(XLBZ_XLBZID,' ') as XLBZID");
                SQL.Add("     from");
                SQL.Add("     (");
                SQL.Add("     select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,min(isnull(XLBZPX,0)) as minXLBZPX FROM XLXSCLQD ");
                SQL.Add("     left join (select row_number()over(order by XLBZ_DZSC,XLBZ_PX,XLBZ_XLBZID) as XLBZPX,XLBZ_XLBZID from XLBZ where 1=1) tmpXLBZ on XLBZ_XLBZID=XLXSCLQD_XLBZID");
                SQL.Add("       where XLXSCLQD_WPID = 'ZZZZ'  ");
                //匹配范围调整到物资报价规格的范围内
                SQL.Add("         and exists(   ");
                SQL.Add("                    select 1 from XLXSBJDMX WHERE XLXSBJDMX_XLXHID = XLXSCLQD_XLXHID    ");
                SQL.Add("                       and XLXSBJDMX_XLGGID= XLXSCLQD_XLGGID ");
                SQL.Add("                       and XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("                   )   ");
                SQL.Add("     group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID");
                SQL.Add("     ) clqd");
                SQL.Add("     left join (select row_number()over(order by XLBZ_DZSC,XLBZ_PX,XLBZ_XLBZID) as XLBZPX,XLBZ_XLBZID from XLBZ where 1=1) tmpXLBZ on XLBZPX=minXLBZPX");
                SQL.Add("    where 1=1");
                SQL.Add(" ) c   ");
                SQL.Add("  on( XLXSBJDMX_XLXHID <> ' ' and XLXSBJDMX_XLGGID <> ' ' ");
                if (dberp.DriverName == "ORACLE" || dberp.DriverName == "DM")
                    SQL.Add(" and XLXSBJDMX_WHR = 'BZ_DY' ");
                else
                    SQL.Add(" and XLXSBJDMX_XLBZID = ' ' and XLXSBJDMX_DYDJID = ' ' ");
                SQL.Add("       and XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("       and c.XLXHID =XLXSBJDMX_XLXHID and c.XLGGID=XLXSBJDMX_XLGGID  ) ");
                SQL.Add(" when matched then update set XLXSBJDMX_XLBZID =c.XLBZID ");

                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();

                dberp.ExecSQL(SQL);
            }

            //没有值
            if (sDefDYDJID.Equals("minDY"))
            {
                // Step 5.1: rows with XLBZID set and DYDJID blank take the first-ranked XLDYDJB
                // voltage among 'ZZZZ' rows with the same model, spec and XLBZID. A voltage absent
                // from XLDYDJB yields a blank.
                ErrorNo = "5.1";
                SQL.Clear();
                SQL.Add(" merge into XLXSBJDMX tag ");
                SQL.Add(" using    ");
                SQL.Add(" (   ");
                SQL.Add("   select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID, isnull(XLDYDJB_DYDJID,' ') as XLDYDJB_DYDJID");
                SQL.Add("     from");
                SQL.Add("     (");
                SQL.Add("     select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,min(isnull(DYDJPX,0)) as minDYDJPX FROM XLXSCLQD ");
                SQL.Add("     left join (select row_number()over(order by XLDYDJB_XH,XLDYDJB_DYDJID) as DYDJPX,XLDYDJB_DYDJID from XLDYDJB where 1=1) tmpDYDJ on tmpDYDJ.XLDYDJB_DYDJID=XLXSCLQD_DYDJID");
                SQL.Add("       where XLXSCLQD_WPID = 'ZZZZ'  ");
                //匹配范围调整到物资报价规格的范围内
                SQL.Add("         and exists(   ");
                SQL.Add("                    select 1 from XLXSBJDMX WHERE XLXSBJDMX_XLXHID = XLXSCLQD_XLXHID    ");
                SQL.Add("                       and XLXSBJDMX_XLGGID= XLXSCLQD_XLGGID ");
                SQL.Add("                       and XLXSBJDMX_XLBZID= XLXSCLQD_XLBZID ");
                SQL.Add("                       and XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("                   )   ");
                SQL.Add("     group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID");
                SQL.Add("     ) clqd");
                SQL.Add("     left join (select row_number()over(order by XLDYDJB_XH,XLDYDJB_DYDJID) as DYDJPX,XLDYDJB_DYDJID from XLDYDJB where 1=1) DYDJ on DYDJ.DYDJPX=minDYDJPX");
                SQL.Add("    where 1=1");
                SQL.Add(" ) c   ");
                SQL.Add("  on ( XLXSBJDMX_XLXHID <> ' ' and XLXSBJDMX_XLGGID <> ' ' ");
                if (dberp.DriverName == "ORACLE" || dberp.DriverName == "DM")
                    SQL.Add(" and XLXSBJDMX_WHR = 'DY' ");
                else
                    SQL.Add("  and XLXSBJDMX_XLBZID <> ' ' and XLXSBJDMX_DYDJID = ' ' ");
                SQL.Add("       and XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("       and c.XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID and c.XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and c.XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID )  ");
                SQL.Add(" when matched then update set XLXSBJDMX_DYDJID =c.XLDYDJB_DYDJID ");

                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();

                dberp.ExecSQL(SQL);
            }
            else
            {
                // Step 5.2: the voltage is copied only when the model, spec and XLBZID triple has
                // exactly one 'ZZZZ' row, giving a count sum of 3.
                ErrorNo = "5.2";
                SQL.Clear();
                SQL.Add(" merge into XLXSBJDMX tag ");
                SQL.Add(" using    ");
                SQL.Add(" (   ");
                SQL.Add("   select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID FROM XLXSCLQD  a ");
                SQL.Add("       where 1 = 1  and XLXSCLQD_WPID = 'ZZZZ'  ");
                //匹配范围调整到物资报价规格的范围内
                SQL.Add("       and exists (   ");
                SQL.Add("               SELECT XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID FROM XLXSCLQD b ");
                SQL.Add("                   WHERE 1 = 1 and a.XLXSCLQD_XLXHID = b.XLXSCLQD_XLXHID and a.XLXSCLQD_XLGGID = b.XLXSCLQD_XLGGID   ");
                SQL.Add("                               and a.XLXSCLQD_XLBZID = b.XLXSCLQD_XLBZID");
                SQL.Add("                       and b.XLXSCLQD_WPID = 'ZZZZ' and exists(   ");
                SQL.Add("                                select XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID from XLXSBJDMX WHERE XLXSBJDMX_XLXHID = XLXSCLQD_XLXHID    ");
                SQL.Add("                                       and XLXSBJDMX_XLGGID= XLXSCLQD_XLGGID ");
                SQL.Add("                                       and XLXSBJDMX_XLBZID=XLXSCLQD_XLBZID");
                SQL.Add("                                       and XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("                                   )   ");
                SQL.Add("                                   group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID   ");
                SQL.Add("                                   having (count(XLXSCLQD_XLXHID) + count(XLXSCLQD_XLGGID) + count(XLXSCLQD_XLBZID)) = 3   ");
                SQL.Add("                   )   ");
                SQL.Add(" ) c   ");
                SQL.Add("  on ( XLXSBJDMX_XLXHID <> ' ' and XLXSBJDMX_XLGGID <> ' ' ");
                if (dberp.DriverName == "ORACLE" || dberp.DriverName == "DM")
                    SQL.Add(" and XLXSBJDMX_WHR = 'DY' ");
                else
                    SQL.Add("  and XLXSBJDMX_XLBZID <> ' ' and XLXSBJDMX_DYDJID = ' ' ");
                SQL.Add("       and XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("       and c.XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID and c.XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and c.XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID )  ");
                SQL.Add(" when matched then update set XLXSBJDMX_DYDJID =c.XLXSCLQD_DYDJID ");

                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();

                dberp.ExecSQL(SQL);
            }

            //没有值
            if (sDefXLBZID.Equals(""))
            {
                // Step 6.1: rows with DYDJID set and XLBZID blank take XLBZID when the model, spec
                // and voltage triple has exactly one 'ZZZZ' row.
                ErrorNo = "6.1";
                SQL.Clear();
                SQL.Add(" merge into XLXSBJDMX tag ");
                SQL.Add(" using    ");
                SQL.Add(" (   ");
                SQL.Add("   select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID FROM XLXSCLQD  a ");
                SQL.Add("       where 1 = 1 and XLXSCLQD_WPID = 'ZZZZ'   ");
                //匹配范围调整到物资报价规格的范围内
                SQL.Add("       and exists (   ");
                SQL.Add("               SELECT XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_DYDJID  FROM XLXSCLQD b ");
                SQL.Add("                   WHERE 1 = 1 and a.XLXSCLQD_XLXHID = b.XLXSCLQD_XLXHID and a.XLXSCLQD_XLGGID = b.XLXSCLQD_XLGGID   ");
                SQL.Add("                               and a.XLXSCLQD_DYDJID = b.XLXSCLQD_DYDJID ");
                SQL.Add("                       and b.XLXSCLQD_WPID = 'ZZZZ' and exists(   ");
                SQL.Add("                                select XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSCLQD_DYDJID from XLXSBJDMX WHERE XLXSBJDMX_XLXHID = XLXSCLQD_XLXHID   ");
                SQL.Add("                                       and XLXSBJDMX_XLGGID= XLXSCLQD_XLGGID");
                SQL.Add("                                       and XLXSBJDMX_DYDJID=XLXSCLQD_DYDJID");
                SQL.Add("                                       and XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("                                   )   ");
                SQL.Add("                                   group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_DYDJID   ");
                SQL.Add("                                   having (count(XLXSCLQD_XLXHID) + count(XLXSCLQD_XLGGID) + count(XLXSCLQD_DYDJID)) = 3   ");
                SQL.Add("                   )   ");
                SQL.Add(" ) c   ");
                SQL.Add("  on ( XLXSBJDMX_XLXHID <> ' ' and XLXSBJDMX_XLGGID <> ' ' ");
                if (dberp.DriverName == "ORACLE" || dberp.DriverName == "DM")
                    SQL.Add(" and XLXSBJDMX_WHR = 'BZ' ");
                else
                    SQL.Add("  and XLXSBJDMX_XLBZID = ' ' and XLXSBJDMX_DYDJID <> ' '  ");
                SQL.Add("       and XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("       and c.XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID and c.XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and c.XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID ) ");
                SQL.Add(" when matched then update set XLXSBJDMX_XLBZID =c.XLXSCLQD_XLBZID ");

                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();

                dberp.ExecSQL(SQL);
            }
            else if (sDefXLBZID.Equals("FirstBZ"))
            {
                // Step 6.2: picks the first-ranked XLBZ among 'ZZZZ' rows grouped by model, spec
                // and voltage. Its exists test only requires the model/spec pair among this
                // import's rows, and the merge then matches on voltage as well.
                ErrorNo = "6.2";
                SQL.Clear();
                SQL.Add(" merge into XLXSBJDMX tag ");
                SQL.Add(" using    ");
                SQL.Add(" (   ");
                SQL.Add("   select XLXSCLQD_XLXHID as XLXHID,XLXSCLQD_XLGGID as XLGGID,XLXSCLQD_DYDJID as DYDJID,isnull(XLBZ_XLBZID,' ') as XLBZID");
                SQL.Add("     from");
                SQL.Add("     (");
                SQL.Add("     select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_DYDJID,min(isnull(XLBZPX,0)) as minXLBZPX FROM XLXSCLQD ");
                SQL.Add("     left join (select row_number()over(order by XLBZ_DZSC,XLBZ_PX,XLBZ_XLBZID) as XLBZPX,XLBZ_XLBZID from XLBZ where 1=1) tmpXLBZ on XLBZ_XLBZID=XLXSCLQD_XLBZID");
                SQL.Add("       where XLXSCLQD_WPID = 'ZZZZ'  ");
                //匹配范围调整到物资报价规格的范围内
                SQL.Add("         and exists(   ");
                SQL.Add("                    select 1 from XLXSBJDMX WHERE XLXSBJDMX_XLXHID = XLXSCLQD_XLXHID    ");
                SQL.Add("                       and XLXSBJDMX_XLGGID= XLXSCLQD_XLGGID ");
                SQL.Add("                       and XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("                   )   ");
                SQL.Add("     group by XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_DYDJID");
                SQL.Add("     ) clqd");
                SQL.Add("     left join (select row_number()over(order by XLBZ_DZSC,XLBZ_PX,XLBZ_XLBZID) as XLBZPX,XLBZ_XLBZID from XLBZ where 1=1) tmpXLBZ on XLBZPX=minXLBZPX");
                SQL.Add("    where 1=1");
                SQL.Add(" ) c   ");
                SQL.Add("  on( XLXSBJDMX_XLXHID <> ' ' and XLXSBJDMX_XLGGID <> ' ' ");
                if (dberp.DriverName == "ORACLE" || dberp.DriverName == "DM")
                    SQL.Add(" and XLXSBJDMX_WHR = 'BZ' ");
                else
                    SQL.Add("  and XLXSBJDMX_XLBZID = ' ' and XLXSBJDMX_DYDJID <> ' '  ");
                SQL.Add("       and  XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("       and c.XLXHID =XLXSBJDMX_XLXHID and c.XLGGID=XLXSBJDMX_XLGGID and c.DYDJID=XLXSBJDMX_DYDJID ) ");
                SQL.Add(" when matched then update set XLXSBJDMX_XLBZID =c.XLBZID ");

                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();

                dberp.ExecSQL(SQL);
            }

            // Restores the user name in WHR for every row tagged at the start of this method, as
            // the price-table method does.
            if (dberp.DriverName == "ORACLE" || dberp.DriverName == "DM")
            {
                SQL.Clear();
                SQL.Add("update XLXSBJDMX set XLXSBJDMX_WHR=:pWHR");
                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH > :pXH ");
                SQL.Add("   and (XLXSBJDMX_WHR='BZ_DY' or XLXSBJDMX_WHR='DY' or XLXSBJDMX_WHR='BZ')");
                SQL.ParamByName("pWHR").Value = this.tSession.UserName;
                SQL.ParamByName("pXH").Value = XH;
                SQL.ParamByName("pBJDID").Value = this.txtBJDID.Value.Trim();
                dberp.ExecSQL(SQL);
            }
        }
        #endregion
    }
}
