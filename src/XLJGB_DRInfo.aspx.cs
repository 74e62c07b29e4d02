/*
 * Imports cable price rows from an uploaded Excel workbook into a price list's detail table, all
 * inside one database transaction. The confirm handler reads one sheet or each chosen sheet,
 * checks headers and required cells, then per sheet runs ExecDRSQL followed by ExecDRBZ. ExecDRSQL
 * stages rows in V_XSBJJSJGB, rejects duplicates, and merges them into XLXSJGBMX. ExecDRBZ adds
 * standard codes missing from XLBZ. A dictionary of known standards is loaded once and shared by
 * every sheet and both methods. The sheet-list checkbox fills the sheet dropdown and records the
 * file path it was built from.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.WinControl;
using static BraraRia.CableSalesQuote.Mac;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Import dialog page; all behaviour runs in the page event handlers, and the only per-request
    /// state is the imported-row counter.
    /// </summary>
    public class XLJGB_DRInfo : SingleCardBase
    {
        protected System.Web.UI.WebControls.Table tbl1;
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected gtLabel lblWJ;
        protected gtAsyncFileUpload fupdPost;
        protected gtCheckBox chkSheet;
        protected gtCheckedDropDownList cbxSheetList;
        protected gtLabel lblLMNR1;
        protected gtLabel lblLMNR2;
        protected gtLabel lblLMNR3;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.HiddenField txtLastPath;
        protected System.Web.UI.WebControls.HiddenField txtReturn;

        /// <summary>
        /// Handed to the base page as CurEntity on every load.
        /// </summary>
        XLJGB_DREntity entity = new XLJGB_DREntity();
        //成功导入的行数/插入/更新
        private int sSucessIs = 0, sSucessUp = 0, sSucessDr = 0;

        /// <summary>
        /// Sets up the dialog on every request, postbacks included, so the toolbar stays disabled
        /// and the labels always match the layout flags passed in the page parameters.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860001;    //线缆报价单导入流程
            UMName = "线缆销售报价价格表";

            CurMaster = Master;
            CurEntity = entity;
            // The dialog is sized 420 by 180.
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
            Server.ScriptTimeout = 3600; //大文件导入,增加超时时间
            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.AppRoot;
            // The upload filter follows the same 32/64-bit split as GetConnString, so on the
            // 32-bit build only XLS files can be picked.
            if (AppRuntime.BitType == AppBitType.X86)
                fupdPost.Filter = "XLS";
            else
                fupdPost.Filter = "XLS,XLSX"; 
            InitPage();


            Server.ScriptTimeout = 3600; //大文件导入,增加超时时间

            // The label text lists the column orders the sheet must follow; it follows the same
            // JJLY/BJLY rules that ExcelColumnName checks, so the two must be changed together.
            if (PageParam.GetRTrimString("JJLY").Equals("D"))
            {
                lblLMNR2.Text = "一：型号、规格、标准、电压等级、计量单位、含税基价、无税基价";
                if (PageParam.GetRTrimString("BJLY").Equals("D"))
                    lblLMNR2.Text = "一：型号、规格、标准、电压等级、计量单位、含税基价、无税基价、含税表价、无税表价";

                lblLMNR3.Text = "二：型号、规格、标准、电压等级、计量单位、含税基价、无税基价、工艺卡号、备注";
                if (PageParam.GetRTrimString("BJLY").Equals("D"))
                    lblLMNR3.Text = "二：型号、规格、标准、电压等级、计量单位、含税基价、无税基价、含税表价、无税表价、工艺卡号、备注";
            }
            else
            {
                lblLMNR2.Text = "一：型号、规格、标准、电压等级、计量单位、含税表价、无税表价";
                lblLMNR3.Text = "二：型号、规格、标准、电压等级、计量单位、含税表价、无税表价、工艺卡号、备注";
            }

            // The sheet picker starts unchecked and disabled on first load; until the checkbox is
            // used, the first sheet is imported.
            if (!IsPostBack)
            {
                chkSheet.Checked  = false;
                cbxSheetList.Enabled = false;
            }
        }
        /// <summary>
        /// Imports the uploaded file. Nothing is kept unless every chosen sheet gets through
        /// ExecDRSQL and ExecDRBZ; any exception rolls back the whole transaction and shows its
        /// message.
        /// </summary>
        protected void btnQD_Click(object sender, EventArgs e)
        {
            if (fupdPost.FilePath.Equals(string.Empty))
            {
                ShowMessage("请选择需要导入的文件！");
                return;
            }

            // txtLastPath holds the file the sheet list was built from. If a different file is
            // uploaded while sheets are still selected, the list is rebuilt from the new file and
            // the import stops, so sheet names from the old workbook are not read from the new
            // one.
            if (!txtLastPath.Value.Trim().Equals(""))
            {
                if (fupdPost.FilePath != txtLastPath.Value && !cbxSheetList.SelectedValue.Trim().Equals(string.Empty))
                {
                    ShowMessage("导入文件已发生变化，请重新指定导入页面！");
                    chkSheet_CheckedChanged(null, null);
                    return;
                }
            }

            // Every read and write below runs on this one connection and transaction, helpers
            // included, so one rollback undoes all sheets.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);
            try
            {
                dberp.BeginTrans();
                string jgbid = PageParam.GetRTrimString("XLXSJGBMX_JGBID");
                string jgbmc = PageParam.GetRTrimString("XLXSJGBMX_JGBMC");
                // Only sSucessDr is reported; it adds up rows from every sheet handled in this
                // click.
                sSucessDr = 0;
                sSucessIs = 0;
                sSucessUp = 0;

                // Maps each standard ID in XLBZ to its type name. ExecDRSQL uses it to resolve the
                // standard cell, and ExecDRBZ adds new codes to it so a code is inserted only once
                // across rows and sheets.
                Dictionary<string, string> dicDRMXBZ = new Dictionary<string, string>();
                dicDRMXBZ.Clear();
                sSQL.Clear();
                sSQL.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1 = 1 ");
                DataSet ds1 = dberp.OpenDataSet(sSQL);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                    {
                        dicDRMXBZ.Add(ds1.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim(), ds1.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim());
                    }
                }

                // With nothing picked in the dropdown, only the workbook's first sheet is read: by
                // index 0 on the 32-bit build, or by an empty sheet name on the other build.
                if (cbxSheetList.SelectedValue.Trim().Equals(""))
                {
                    DataSet aDataExcel = new DataSet();
                    if (AppRuntime.BitType == AppBitType.X86)
                        aDataExcel = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, 0, "");
                    else
                        ReadWJ(fupdPost.FilePath, "", ref aDataExcel);
                    // Checks headers and required cells before anything is written for this sheet;
                    // a failure throws and rolls back any sheets already done.
                    ExcelColumnName(aDataExcel);

                    string sFileName = fupdPost.FileName;
                    string sSheetName = GetDefaultSheetName(fupdPost.FilePath);
                    // ExecDRSQL runs before ExecDRBZ, so standard codes are resolved against the
                    // dictionary as it stood before this sheet added its new codes.
                    ExecDRSQL(dberp, sSQL, aDataExcel, jgbid, dicDRMXBZ, sFileName, sSheetName);
                    ExecDRBZ(dberp, sSQL, aDataExcel, jgbid, dicDRMXBZ, sFileName, sSheetName);
                }
                else
                {
                    //支持一个文件存在多个Sheet表导入
                    string[] sArray = cbxSheetList.SelectedValue.Split(',');
                    // Each selected sheet name from the comma-separated value is read and imported
                    // in turn. Each call to ExecDRSQL takes a fresh staging ID, so duplicates are
                    // only found within one sheet. A product repeated in a later sheet updates the
                    // row merged from an earlier sheet.
                    for (int i = 0; i < sArray.Length; i++)
                    {
                        DataSet aDataExcel = new DataSet();
                        if (AppRuntime.BitType == AppBitType.X86)
                            aDataExcel = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, 0, sArray[i]);
                        else
                            ReadWJ(fupdPost.FilePath, sArray[i], ref aDataExcel);
                        ExcelColumnName(aDataExcel);

                        string sFileName = fupdPost.FileName;
                        string sSheetName = sArray[i];
                        ExecDRSQL(dberp, sSQL, aDataExcel, jgbid, dicDRMXBZ, sFileName, sSheetName);
                        ExecDRBZ(dberp, sSQL, aDataExcel, jgbid, dicDRMXBZ, sFileName, sSheetName);
                    }
                }


                // Commits only after all sheets succeed. The message shows the price list as
                // "ID|name" and the total row count.
                dberp.CommitTrans();
                ShowMessage(string.Format("已导入到价格表【{0}】中！\r\n成功导入数据：{1}条。\r\n", jgbid+"|"+ jgbmc, sSucessDr));

                // Clicks the owner page's button whose ID came in btnRefreshCID, so the opener
                // reloads, then closes this dialog.
                DialogOperationScript osScript = new DialogOperationScript(this);
                osScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
                osScript.CloseSelf();
                osScript.Execute();
            }
            catch (Exception ex)
            {
                dberp.RollbackTrans();
                ShowMessage(ex.Message);
            }
        }
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }

        /// <summary>
        /// Fills the sheet dropdown from the uploaded workbook when checked, and clears and
        /// disables it when unchecked. It also runs from btnQD_Click when the file has changed.
        /// </summary>
        protected void chkSheet_CheckedChanged(object sender, EventArgs e)
        {
            if (chkSheet.Checked)
            {
                string arrTabName = "";//EXCEL表名数组保存
                if (fupdPost.FilePath.Equals(""))
                {
                    ShowMessage("请选择需要导入的文件！");
                    chkSheet.Checked = false;
                    return;
                }
                else
                {
                    //选择框有效,并且清空原来的信息
                    cbxSheetList.Enabled = true;
                    cbxSheetList.ClearItems();
                    cbxSheetList.SelectedValue = "";
                    // Opens the workbook through OLE DB and lists its tables. Sheet names come
                    // back as Sheet1$ or, when quoted, as 'Price List$'.
                    string strConn = GetConnString(fupdPost.FilePath);

                    OleDbConnection theConnection = new OleDbConnection(strConn);
                    theConnection.Open();
                    DataTable myTable = theConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });


                    // With a single sheet, that sheet is added and selected on its own.
                    if (myTable.Rows[0].Table.Rows.Count == 1)
                    {
                        string sSheetName = myTable.Rows[0].Table.Rows[0]["TABLE_NAME"].ToString().Trim();
                        // Strips the wrapping quotes first and then the trailing $, so 'Price
                        // List$' becomes Price List, matching the names the readers expect.
                        if (sSheetName.StartsWith("\'") && sSheetName.EndsWith("\'"))
                            sSheetName = sSheetName.TrimStart('\'').TrimEnd('\'');
                        if (sSheetName.EndsWith("$"))
                            sSheetName = sSheetName.TrimEnd('$');
                        cbxSheetList.Items.Add(new System.Web.UI.WebControls.ListItem(sSheetName, sSheetName));
                        cbxSheetList.SelectedValue = sSheetName;
                    }
                    else
                    {
                        //将Excel里面的表名保存到数组中
                        for (int i = 0; i < myTable.Rows[0].Table.Rows.Count; i++)
                        {
                            string sSheetName = myTable.Rows[0].Table.Rows[i]["TABLE_NAME"].ToString().Trim();
                            if (sSheetName.StartsWith("\'") && sSheetName.EndsWith("\'"))
                                sSheetName = sSheetName.TrimStart('\'').TrimEnd('\'');
                            if (sSheetName.EndsWith("$"))
                                sSheetName = sSheetName.TrimEnd('$');
                            arrTabName = arrTabName + "," + sSheetName;
                            arrTabName = arrTabName.TrimEnd(',');
                            cbxSheetList.Items.Add(new System.Web.UI.WebControls.ListItem(sSheetName, sSheetName));
                        }
                        cbxSheetList.SelectedValue = arrTabName;

                    }
                    //Cleanup
                    if (theConnection.State == ConnectionState.Open)
                    {
                        theConnection.Dispose();
                        theConnection = null;
                    }
                    // Records which file this list belongs to; btnQD_Click compares it against the
                    // current upload.
                    txtLastPath.Value = fupdPost.FilePath;
                    // Refreshes the form area so the dropdown changes show up in the partial
                    // postback.
                    FormAreaUpdate();
                }
            }
            else
            {
                cbxSheetList.ClearItems();
                cbxSheetList.SelectedValue = "";
                cbxSheetList.Enabled = false;
                FormAreaUpdate();
            }
        }

        //获取连接字符串函数
        private string GetConnString(string sPath)
        {
            string strConn;
            if (AppRuntime.BitType == AppBitType.X86)
            {
                // The 32-bit build opens the file as Excel 8.0 through Jet, the 64-bit build as
                // Excel 12.0 through ACE, which also reads XLSX.
                strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + sPath + ";Extended Properties=Excel 8.0;";
            }
            else
            {
                strConn = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + sPath + ";Extended Properties=Excel 12.0;";
            }
            return strConn;
        }

        /// <summary>
        /// Imports one sheet's rows into price list sJGBID. Each row is normalised and inserted
        /// into the V_XSBJJSJGB staging table under a new batch ID. The batch is checked for
        /// duplicate products, then merged into XLXSJGBMX: matched products are updated and new
        /// ones appended after the current highest sequence. The batch rows are deleted afterwards.
        /// All work runs in the caller's transaction.
        /// </summary>
        private void ExecDRSQL(TDatabase dberp, SqlBuilder sSQL, DataSet ds, string sJGBID, Dictionary<string, string> dicDRMXBZ,string sFileName, string sSheetName)
        {
            string sCellXLXHID = "";
            string sCellXLGGID = "";
            string sCellXLBZID = "G";
            string sCellDYDJID = "";
            string sCellJLDW = "";
            int iMaxXH = 1;
            // When split units are enabled, any non-empty unit text is kept. Otherwise only Km/M,
            // 千米/米 or units in the GetLenJLDWTD dictionary are kept.
            bool bCheckJLDW = XLBJDUtils.GetQuotationConfig(100860018).IsSplitUnitEnabled();
            Dictionary<string, Double> dicJLDWTD = XLBJDUtils.GetLenJLDWTD();

            string sYXQS = PageParam.GetRTrimString("YXQS");
            string sYXQZ = PageParam.GetRTrimString("YXQZ");
            string sXLBJ_BJDW = PageParam.GetRTrimString("BJU003");
            string sDefaultXLBZID = PageParam.GetRTrimString("sDefaultXLBZID");      //上一页传入默认值：导入行为标准
            string sJJLY = PageParam.GetRTrimString("JJLY");                        //报价来源【基价】
            string sBJLY = PageParam.GetRTrimString("BJLY");                        //报价来源【报价】
            string str_HSJJ = "", str_WSJJ = "";                                    //中间变量
            string str_HSBJ = "", str_WSBJ = "";                                    //中间变量

           
            string sXXSXH="";

            // A product spec option picks how multiplication signs in the spec column are
            // normalised: "A" or "B". Any other value leaves the spec unchanged.
            sXXSXH = GetOption(102579000, "XLJGU007");
            // New rows are numbered from getMaxXH onward. For example, if getMaxXH returns 11,
            // iMaxXH is 10 and the first inserted row gets XH 11.
            iMaxXH = PriceDetail.getMaxXH(sJGBID) - 1;
            MacLog.TraceFormat(string.Format("ExecDRSQL-Begin"));

            int pid = CMISproDataBase.NewID("DBERP", "V_XSBJJSJGB");//分析此值写入报价导入临时表【V_XSBJJSJGB】
            //分析V_XSBJJSJGB临时表【用完即删】：操作的时候根据 V_XSBJJSJGB_ID +V_XSBJJSJGB_BJDID 进行删除，都不存在替换可能性；他与其它事务同时操作类似：并不影响
            int xh = 1;//记录开始为1
            // xh keeps the file order in BJDXH; the merge numbers new rows by that order.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Counted before any check, so a sheet that later fails still adds to the total.
                // The rollback then discards everything anyway.
                sSucessDr++;

                sCellXLXHID = sGetCellTest(dr, 0).Trim();
                sCellXLGGID = sGetCellTest(dr, 1).Trim();
                if (sXXSXH.Equals("A"))
                {
                    //将读取出来的“*”，统一替换成“×”符号
                    sCellXLGGID = sCellXLGGID.Replace("x", "X").Replace("X", "*").Replace("*", "×");
                }
                else if (sXXSXH.Equals("B"))
                {
                    sCellXLGGID = sCellXLGGID.Replace("x", "X").Replace("X", "*").Replace("×", "*");
                }

                // GetBZXLZBZID resolves the standard cell against the default standard and the
                // known standards. If it returns empty, the raw cell text is used, and ExecDRBZ
                // may later create it.
                sCellXLBZID = XLBJDUtils.GetBZXLZBZID(sGetCellTest(dr, 2).Trim(), sDefaultXLBZID, dicDRMXBZ);     //行为标准
                if (sCellXLBZID.Equals(""))
                    sCellXLBZID = sGetCellTest(dr, 2).Trim();

                // Normalises case so "0.6/1KV" and "0.6/1kv" both become "0.6/1kV".
                sCellDYDJID = sGetCellTest(dr, 3).Trim().Replace('K', 'k').Replace('v', 'V');    //电压等级
                sCellJLDW = sGetCellTest(dr, 4).Trim();

                //报价明细的计量单位校验
                if (!bCheckJLDW)
                {
                    //如果不存在单位换算规格不在系统维护单位中，则直接设置为配置表的单位
                    if (!sCellJLDW.ToUpper().Equals("KM") && !sCellJLDW.ToUpper().Equals("M") && !sCellJLDW.Equals("千米") && !sCellJLDW.Equals("米") && !dicJLDWTD.ContainsKey(sCellJLDW))
                        sCellJLDW = sXLBJ_BJDW;
                    else if (sCellJLDW.ToUpper().Equals("KM"))
                        sCellJLDW = "Km";
                    else if (sCellJLDW.ToUpper().Equals("M"))
                        sCellJLDW = "M";
                }
                else
                {
                    //启用换算单位
                    if (sCellJLDW.Equals(""))
                        sCellJLDW = sXLBJ_BJDW;
                    else if (sCellJLDW.ToUpper().Equals("KM"))
                        sCellJLDW = "Km";
                    else if (sCellJLDW.ToUpper().Equals("M"))
                        sCellJLDW = "M";
                }
                  

                // Without the four-price layout, column 5 feeds both the tax-included base and
                // list prices, and column 6 feeds both tax-excluded ones. With JJLY and BJLY both
                // "D", columns 7 and 8 supply the list prices separately.
                str_HSJJ = sGetCellTest(dr, 5).Trim();
                str_WSJJ = sGetCellTest(dr, 5).Trim();
                str_HSBJ = sGetCellTest(dr, 6).Trim();
                str_WSBJ = sGetCellTest(dr, 6).Trim();
                if (sJJLY.Equals("D") && sBJLY.Equals("D"))
                {
                    str_WSJJ = sGetCellTest(dr, 7).Trim();
                    str_WSBJ = sGetCellTest(dr, 8).Trim();
                }
                //先写入临时表，进行重复判断

                sSQL.Clear();
                // Staging parameters follow the merge's aliases, not the column names. JGBJJ ends
                // up in XLXSJGBMX_HSJJ, JGBBJ in WSJJ, CLCB in HSBJ and BJDHQCLCB in WSBJ. In the
                // four-price layout, sheet columns 5 to 8 land in HSJJ, WSJJ, HSBJ and WSBJ.
                sSQL.Add("insert into V_XSBJJSJGB (V_XSBJJSJGB_ID,V_XSBJJSJGB_BJDID,V_XSBJJSJGB_BJDXH,V_XSBJJSJGB_XLXHID," +
                            "V_XSBJJSJGB_XLGGID,V_XSBJJSJGB_XLBZID,V_XSBJJSJGB_DYDJID,V_XSBJJSJGB_JGBJLDW,V_XSBJJSJGB_JGBJJ,V_XSBJJSJGB_JGBBJ,V_XSBJJSJGB_CLCB,V_XSBJJSJGB_BJDHQCLCB ) " +
                            "values(:pID,:pJGBID,:pXH,:pXLXHID,:pXLGGID,:pXLBZID,:pDYDJID,:pJGBJLDW,:pJGBJJ,:pJGBBJ,:pHSBJ,:pWSBJ)");

                sSQL.ParamByName("pID").Value = pid;
                sSQL.ParamByName("pJGBID").Value = sJGBID;
                sSQL.ParamByName("pXH").Value = xh++;
                sSQL.ParamByName("pXLXHID").Value = sCellXLXHID;
                sSQL.ParamByName("pXLGGID").Value = sCellXLGGID;
                sSQL.ParamByName("pXLBZID").Value = sCellXLBZID;
                sSQL.ParamByName("pDYDJID").Value = sCellDYDJID;
                sSQL.ParamByName("pJGBJLDW").Value = sCellJLDW;
                // Text that does not parse as a number is stored as 0.
                sSQL.ParamByName("pJGBJJ").Value = CMISproConvert.StrToFloat(str_HSJJ, 0);
                sSQL.ParamByName("pJGBBJ").Value = CMISproConvert.StrToFloat(str_HSBJ, 0);
                sSQL.ParamByName("pHSBJ").Value = CMISproConvert.StrToFloat(str_WSJJ, 0);
                sSQL.ParamByName("pWSBJ").Value = CMISproConvert.StrToFloat(str_WSBJ, 0);
                dberp.ExecSQL(sSQL);
            }

            //先判断插入记录中是否存在重复的，存在则提示报错：
            sSQL.Clear();
            // A product is identified by model, spec, standard and voltage. Any key appearing more
            // than once in this batch aborts the whole import, and the message names the first
            // such key.
            sSQL.Add(" SELECT V_XSBJJSJGB_XLXHID,V_XSBJJSJGB_XLGGID,V_XSBJJSJGB_XLBZID,V_XSBJJSJGB_DYDJID ");
            sSQL.Add(" FROM V_XSBJJSJGB where V_XSBJJSJGB_ID = :pID and V_XSBJJSJGB_BJDID=:pJGBID ");
            sSQL.Add(" GROUP BY V_XSBJJSJGB_XLXHID,V_XSBJJSJGB_XLGGID,V_XSBJJSJGB_XLBZID,V_XSBJJSJGB_DYDJID HAVING COUNT(1) > 1 ");
            sSQL.ParamByName("pID").Value = pid;
            sSQL.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds2 = dberp.OpenDataSet(sSQL);
            if (ds2.Tables[0].Rows.Count > 0)
            {
                sSQL.Clear();
                sSQL.Add("delete from V_XSBJJSJGB ");
                sSQL.Add("  where V_XSBJJSJGB_ID=:pID");
                sSQL.Add("    and V_XSBJJSJGB_BJDID=:pJGBID");
                sSQL.ParamByName("pID").Value = pid;
                sSQL.ParamByName("pJGBID").Value = sJGBID;
                dberp.ExecSQL(sSQL);
                string a5 = ds2.Tables[0].Rows[0]["V_XSBJJSJGB_XLXHID"].ToString().Trim();
                string a6 = ds2.Tables[0].Rows[0]["V_XSBJJSJGB_XLGGID"].ToString().Trim();
                string a7 = ds2.Tables[0].Rows[0]["V_XSBJJSJGB_XLBZID"].ToString().Trim();
                string a8 = ds2.Tables[0].Rows[0]["V_XSBJJSJGB_DYDJID"].ToString().Trim();
                string message = "导入数据中存在相同报价产品[" + a5 + "  " + a6 + "  " + a7 + "  " + a8 + "]，导入失败！";
                throw new Exception(message);
            }

            //使用merge into 进行数据的导入
            sSQL.Clear();
            // The source numbers every staged row as row_number plus iMaxXH, but only unmatched
            // rows use that XH. Updated rows keep their sequence, so new numbers can skip values.
            // The per-metre columns multiply each price by 0.001 for Km/千米, by 1 for M/米, and by 0
            // otherwise, rounded to 6 places. For example, 1200 per Km gives 1.2.
            sSQL.Add(" merge into XLXSJGBMX tar " +
                            "using (   select row_number() over( order by V_XSBJJSJGB_BJDXH )+:pMaxXH as XH," +
                                            "V_XSBJJSJGB_XLXHID as XLXHID," +
                                            "V_XSBJJSJGB_XLGGID as XLGGID," +
                                            "V_XSBJJSJGB_XLBZID as XLBZID," +
                                            "V_XSBJJSJGB_DYDJID as DYDJID," +
                                            "V_XSBJJSJGB_JGBJLDW as JLDW," +
                                            "V_XSBJJSJGB_JGBJJ as JGBJJ," +
                                            "V_XSBJJSJGB_JGBBJ as JGBBJ," +
                                            "V_XSBJJSJGB_CLCB as HSBJ," +
                                            "V_XSBJJSJGB_BJDHQCLCB as WSBJ," +
                                            "case  when upper(V_XSBJJSJGB_JGBJLDW) in ('KM','千米') then 0.001" +
                                                    " when upper(V_XSBJJSJGB_JGBJLDW) in ('M','米') then 1 else 0 end as dJQJGXS " +
                                      "from  V_XSBJJSJGB " +
                                      "where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pJGBID " +
                                     ") sor " +
                             "on ( " +
                                  "tar.XLXSJGBMX_JGBID=:pJGBID " +
                                  "and tar.XLXSJGBMX_XLXHID =sor.XLXHID " +
                                  "and tar.XLXSJGBMX_XLGGID =sor.XLGGID " +
                                  "and tar.XLXSJGBMX_XLBZID =sor.XLBZID " +
                                  "and tar.XLXSJGBMX_DYDJID =sor.DYDJID " +
                                    ") " +
                              "when matched then update set " +
                                   "XLXSJGBMX_WSJJ = sor.JGBBJ ,XLXSJGBMX_HSJJ = sor.JGBJJ, " +
                                   "XLXSJGBMX_HSBJ = sor.HSBJ ,XLXSJGBMX_WSBJ=sor.WSBJ,XLXSJGBMX_JLDW=sor.JLDW, " +
                                   "XLXSJGBMX_HSJJM = RoundFix(sor.JGBJJ* sor.dJQJGXS,6),XLXSJGBMX_HSBJM=RoundFix(sor.HSBJ* sor.dJQJGXS,6)," +
                                   "XLXSJGBMX_WSJJM=RoundFix(sor.JGBBJ* sor.dJQJGXS,6),XLXSJGBMX_WSBJM=RoundFix(sor.WSBJ* sor.dJQJGXS,6),    " +
                                   "XLXSJGBMX_WHR = :XLXSJGBMX_WHR, XLXSJGBMX_WHRID=:XLXSJGBMX_WHRID, XLXSJGBMX_WHSJ=:XLXSJGBMX_WHSJ  " +
                            "when not matched then  insert ( " +
                                "XLXSJGBMX_JGBID, XLXSJGBMX_XH,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,XLXSJGBMX_JLDW, " +
                                "XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_BZ,XLXSJGBMX_WHR,XLXSJGBMX_WHRID,XLXSJGBMX_WHSJ," +
                                "XLXSJGBMX_HSJJM,XLXSJGBMX_HSBJM,XLXSJGBMX_WSJJM,XLXSJGBMX_WSBJM      ) " +
                            "values(" +
                                    ":pJGBID,sor.XH,sor.XLXHID,sor.XLGGID,sor.XLBZID,isnull(sor.DYDJID,' '),sor.JLDW, " +
                                    ":XLXSJGBMX_YXQS,:XLXSJGBMX_YXQZ,sor.JGBBJ,sor.JGBJJ,sor.HSBJ,sor.WSBJ,:XLXSJGBMX_BZ,:XLXSJGBMX_WHR,:XLXSJGBMX_WHRID,:XLXSJGBMX_WHSJ, " +
                                    "RoundFix(sor.JGBJJ* sor.dJQJGXS,6), RoundFix(sor.HSBJ* sor.dJQJGXS,6), RoundFix(sor.JGBBJ* sor.dJQJGXS,6),RoundFix(sor.WSBJ* sor.dJQJGXS,6)  " +
                                    ") ");
            sSQL.ParamByName("pMaxXH").Value = iMaxXH;
            sSQL.ParamByName("pID").Value = pid;
            sSQL.ParamByName("pJGBID").Value = sJGBID;
            sSQL.ParamByName("XLXSJGBMX_YXQS").Value = sYXQS;
            // An empty valid-to parameter is sent as null instead of an empty string.
            sSQL.ParamByName("XLXSJGBMX_YXQZ").Value = sYXQZ.Equals("") ? null : sYXQZ;
            sSQL.ParamByName("XLXSJGBMX_BZ").Value = string.Empty;
            sSQL.ParamByName("XLXSJGBMX_WHR").Value = tSession.UserName;
            sSQL.ParamByName("XLXSJGBMX_WHRID").Value = tSession.UserId;
            sSQL.ParamByName("XLXSJGBMX_WHSJ").Value = CMISproConvert.ConvertTime(System.DateTime.Now);
            dberp.ExecSQL(sSQL);

            //同步维护标准用料同价格表价格
            XLBJDUtils.SyncSpecHistoryByPriceGroup(dberp, tSession, sJGBID);

            //用完即删：
            sSQL.Clear();
            // Clears this batch's staging rows. The duplicate path above deletes them before
            // throwing.
            sSQL.Add("delete from V_XSBJJSJGB ");
            sSQL.Add("  where V_XSBJJSJGB_ID=:pID");
            sSQL.Add("    and V_XSBJJSJGB_BJDID=:pJGBID");
            sSQL.ParamByName("pID").Value = pid;
            sSQL.ParamByName("pJGBID").Value = sJGBID;
            dberp.ExecSQL(sSQL);
            
            MacLog.TraceFormat(string.Format("ExecDRSQL-End"));

            // When the base-price source is "D", SaveOrderDetail is called next with this price
            // list and the MXBH, decimal-place and calculation-mode parameters from the calling
            // page.
            if (sJJLY.Equals("D"))
            {
                MacLog.TraceFormat(string.Format("DoCPJJ-Begin"));
                MaterialMarketPriceList.SaveOrderDetail(dberp, PageParam.GetRTrimString("MXBH"), sJGBID, true, CMISproConvert.StrToInt(PageParam.GetRTrimString("iXSWS")), PageParam.GetRTrimString("JSBLFS"), tSession.UserId, tSession.UserName, sXLBJ_BJDW);
                MacLog.TraceFormat(string.Format("DoCPJJ-End"));
            }

            // Re-sorts the price list details after every sheet, using the MXBH page parameter.
            JGBMLInfo.UpdateDetailSortOrderByMode(dberp, sJGBID, PageParam.GetRTrimString("MXBH"));


        }

        /// <summary>
        /// Adds a row to XLBZ for each standard code in the sheet that is not yet known. The name
        /// comes from the standard columns at the end of the sheet; rows with that cell empty are
        /// skipped.
        /// </summary>
        private void ExecDRBZ(TDatabase dberp, SqlBuilder sSQL, DataSet ds, string sJGBID, Dictionary<string, string> dicDRMXBZ,string sFileName, string sSheetName)
        {
            string sCellXLXHID = "";
            string sCellXLGGID = "";
            string sCellXLBZID = "G";
            string sCellDYDJID = "";
            string str_HSJJ = "";
            string str_WSJJ = "";

            string sXXSXH = "";
            sXXSXH = GetOption(102579000, "XLJGU007");

            string sDefaultXLBZID = PageParam.GetRTrimString("sDefaultXLBZID");      //上一页传入默认值：导入行为标准
            string sJJLY = PageParam.GetRTrimString("JJLY");                        //报价来源【基价】
            string sBJLY = PageParam.GetRTrimString("BJLY");                        //报价来源【报价】

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                sCellXLXHID = sGetCellTest(dr, 0).Trim();
                sCellXLGGID = sGetCellTest(dr, 1).Trim();
                if (sXXSXH.Equals("A"))
                {
                    //将读取出来的“*”，统一替换成“×”符号
                    sCellXLGGID = sCellXLGGID.Replace("x", "X").Replace("X", "*").Replace("*", "×");
                }
                else if (sXXSXH.Equals("B"))
                {
                    sCellXLGGID = sCellXLGGID.Replace("x", "X").Replace("X", "*").Replace("×", "*");
                }

                sCellXLBZID = XLBJDUtils.GetBZXLZBZID(sGetCellTest(dr, 2).Trim(), sDefaultXLBZID, dicDRMXBZ);     //行为标准
                if (sCellXLBZID.Equals(""))
                    sCellXLBZID = sGetCellTest(dr, 2).Trim();

                sCellDYDJID = sGetCellTest(dr, 3).Trim().Replace('K', 'k').Replace('v', 'V');    //电压等级
                try
                {
                    // The standard text sits after the price columns: columns 9 and 10 in the
                    // four-price layout, 7 and 8 otherwise.
                    if (sJJLY.Equals("D") && sBJLY.Equals("D"))
                    {
                        str_HSJJ = sGetCellTest(dr, 9).Trim();
                        str_WSJJ = sGetCellTest(dr, 10).Trim();
                    }
                    else
                    {
                        str_HSJJ = sGetCellTest(dr, 7).Trim();
                        str_WSJJ = sGetCellTest(dr, 8).Trim();
                    }
                }
                catch { }

                //代表标准是空的
                if (str_HSJJ.Equals(""))
                    continue;

                if (!dicDRMXBZ.ContainsKey(sCellXLBZID))
                {
                    //标准编号不存在则新增
                    sSQL.Clear();
                    sSQL.Add("insert into XLBZ(XLBZ_XLBZID,XLBZ_XLBZLXMC,XLBZ_WHR,XLBZ_WHRID,XLBZ_WHSJ,XLBZ_DZSC,XLBZ_XLBZMS)");
                    sSQL.Add("values(:XLBZ_XLBZID,:XLBZ_XLBZLXMC,:XLBZ_WHR,:XLBZ_WHRID,:XLBZ_WHSJ,:XLBZ_DZSC,:XLBZ_XLBZMS)");
                    sSQL.ParamByName("XLBZ_XLBZID").Value = sCellXLBZID;
                    sSQL.ParamByName("XLBZ_XLBZLXMC").Value = str_HSJJ;
                    sSQL.ParamByName("XLBZ_WHR").Value = tSession.UserName;
                    sSQL.ParamByName("XLBZ_WHRID").Value = tSession.UserId;
                    sSQL.ParamByName("XLBZ_WHSJ").Value = DateTime.Now;
                    sSQL.ParamByName("XLBZ_DZSC").Value = "Y";
                    string strXLBZMS = sCellXLBZID + "/" + str_HSJJ + "/" + str_WSJJ;
                    // The description is code/name/second column, cut to its first 250 characters.
                    if (strXLBZMS.Length > 250)
                        strXLBZMS = strXLBZMS.Substring(0, 250);
                    sSQL.ParamByName("XLBZ_XLBZMS").Value = strXLBZMS;
                    dberp.ExecSQL(sSQL);
                    // Recorded right away so a later row or sheet with the same code does not
                    // insert it again.
                    dicDRMXBZ.Add(sCellXLBZID, str_HSJJ);
                }
            }
        }

        /// <summary>
        /// Validates one sheet before import and throws a single fixed message on any mismatch. The
        /// first iTest headers must match the expected names exactly after trimming: 7 columns, or
        /// 9 when JJLY and BJLY are both "D". Then every row must have model, spec and standard
        /// filled.
        /// </summary>
        private void ExcelColumnName(DataSet ds)
        {
            MacLog.TraceFormat(string.Format("ExcelColumnName-Begin"));

            Dictionary<string, string> dicExcelName = new Dictionary<string, string>();
            int iTest = 7;
            dicExcelName.Add("0", "型号");
            dicExcelName.Add("1", "规格");
            dicExcelName.Add("2", "标准");
            dicExcelName.Add("3", "电压等级");
            dicExcelName.Add("4", "计量单位");
            if (PageParam.GetRTrimString("JJLY").Equals("D"))
            {
                dicExcelName.Add("5", "含税基价");
                dicExcelName.Add("6", "无税基价");
                if (PageParam.GetRTrimString("BJLY").Equals("D"))
                {
                    dicExcelName.Add("7", "含税表价");
                    dicExcelName.Add("8", "无税表价");
                    iTest = 9;
                }
            }
            else
            {
                dicExcelName.Add("5", "含税表价");
                dicExcelName.Add("6", "无税表价");
            }

            // A sheet with fewer columns than iTest throws an index error. The catch turns it into
            // the same header message.
            for (int i = 0; i < iTest; i++)
            {
                try
                {
                    if (!ds.Tables[0].Columns[i].ColumnName.Trim().Equals(dicExcelName[i.ToString()].Trim()))
                    {
                        throw new Exception("导入文件的栏目内容格式不正确，请按Excel栏目要求的内容格式调整导入文件！");
                    }
                }
                catch
                {
                    throw new Exception("导入文件的栏目内容格式不正确，请按Excel栏目要求的内容格式调整导入文件！");
                }
            }

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                try
                {
                    if (ds.Tables[0].Rows[i][0].ToString().Trim().Equals("") ||
                        ds.Tables[0].Rows[i][1].ToString().Trim().Equals("") ||
                        ds.Tables[0].Rows[i][2].ToString().Trim().Equals(""))
                    {
                        // Reported as i + 2 because sheet row 1 holds the headers. Data row 0 is
                        // shown as row 2.
                        throw new Exception(string.Format("第{0}行型号、规格、标准存在空值，不允许导入！", (i + 2).ToString().Trim()));
                    }
                }
                catch
                {
                    throw new Exception(string.Format("第{0}行型号、规格、标准存在空值，不允许导入！", (i + 2).ToString().Trim()));
                }
            }
            MacLog.TraceFormat(string.Format("ExcelColumnName-End"));

        }

        /// <summary>  
        /// 读取文件   
        /// </summary>  
        /// <param name="sPath">excel文件的路径</param>  
        /// <param name="sSheetName">sheet的名称</param>  
        private void ReadWJ(string sPath, string sSheetName, ref DataSet aDataExcel)
        {
            string sMessage = "";
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), sSheetName, "", false, ref sMessage);
            if (!sMessage.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！失败原因：" + sMessage.Trim());
            }
        }

        //获取Excel单元格内容的值
        private string sGetCellTest(DataRow Row, int ColumnIndex)
        {
            // Cell text, trimmed, with CRLF and LF removed so wrapped cells compare as one line;
            // "YJV\r\n22" becomes "YJV22". A lone CR is kept.
            return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }

        //获取Excel文件中第一个表名
        private string GetDefaultSheetName(string sFilePath)
        {
            // Opens the workbook the same way as the sheet checkbox and takes the first table in
            // the schema list. Quotes and the trailing $ are stripped the same way.
            string strConn = GetConnString(sFilePath);

            OleDbConnection theConnection = new OleDbConnection(strConn);
            theConnection.Open();
            DataTable myTable = theConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            string sTabName = "";
            // If the schema lists no tables, the name stays empty.
            if (myTable.Rows[0].Table.Rows.Count > 0)
            {
                sTabName = myTable.Rows[0].Table.Rows[0]["TABLE_NAME"].ToString().Trim();
                if (sTabName.StartsWith("\'") && sTabName.EndsWith("\'"))
                    sTabName = sTabName.TrimStart('\'').TrimEnd('\'');
                if (sTabName.EndsWith("$"))
                    sTabName = sTabName.TrimEnd('$');
            }
            //Cleanup
            if (theConnection.State == ConnectionState.Open)
            {
                theConnection.Dispose();
                theConnection = null;
            }
            return sTabName;

        }


        /// <summary>
        /// Typed access to the page's master, used in Page_Load to turn off the toolbar buttons.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }

    }

}
