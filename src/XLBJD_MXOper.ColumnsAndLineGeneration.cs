/*
 * Controls the quote-line detail grid (QueryGrid). It hides cost and price columns based on a
 * flag, the workflow's business type and whether the current user is the applicant, and then hides
 * any further columns named in a comma list. The add-model and checkbox handlers reload rows
 * through QueryGrid_OnQuery, and the stock-check handler reads the selected grid row to open a
 * dialog. Batch generation walks every grid row and passes each checked row with no quantity to
 * PLAddMXByBJSL. It writes returned values back with EditNewRow and CommitEdit, zeroes unchecked
 * rows and ends with FormAreaUpdate. Two query helpers read a code-definition SQL text and a
 * quote's ten base-price factor values from the DBERP database.
 */
namespace BraraRia.CableSalesQuote
{
	using System;
	using BraraRia.N_CONTROL;
	using System.Data;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Collections.Generic;
	using BraraRia.N_MODEL.Page;
    using BraraRia.N_MISPRO;
	using BraraRia.N_MISPRO.Utility;
	using BraraRia.N_MISPRO.Data;
	using BraraRia.N_PUBLIC;

	public partial class XLBJD_MXOper : OperationBase
	{
        #region 根据权限来设置明细列表的可视性
        /// <summary>
        /// Hides columns in two passes. First, a fixed set of cost, price, adjustment-factor and
        /// amount columns is hidden when sJLRBJCP is exactly "Y". Second, every column named in
        /// sHidJSLMList is hidden. The fixed set is hidden in full when sWPID is empty or the
        /// workflow business type is "0010". For other business types it is hidden only for the
        /// applicant, and in a reduced form. This method only ever sets Visible to false, so it
        /// never makes a column visible again.
        /// </summary>
        private void SetJLRBJCPCol(string sJLRBJCP, string sWPID, string sHidJSLMList)
        {
            int I;
            if (sWPID.Equals(""))
            {
                if (sJLRBJCP.Equals("Y"))
                {
                    QueryGrid.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").Visible = false;
                    QueryGrid.FindColumnByFieldName("XLXSBJDMX_CLCB").Visible = false;
                    QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBJJ").Visible = false;
                    QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBBJ").Visible = false;
                    // The counter is zero-padded to two digits to build the twenty factor column
                    // names: 1 gives "TZYZ_BJ01", 9 gives "TZYZ_BJ09" and 20 gives "TZYZ_BJ20".
                    for (I = 1; I <= 20; I++)
                    {
                        QueryGrid.FindColumnByFieldName("TZYZ_BJ" + I.ToString().Trim().PadLeft(2, '0')).Visible = false;
                    }
                    QueryGrid.FindColumnByFieldName("XLXSBJDMX_TZQCPBJ").Visible = false;
                    QueryGrid.FindColumnByFieldName("XLXSBJDMX_TZCPBJ").Visible = false;
                    QueryGrid.FindColumnByFieldName("XLXSBJDMX_CPBJ").Visible = false;
                    QueryGrid.FindColumnByFieldName("XLXSBJDMX_TZQZDXJ").Visible = false;
                    QueryGrid.FindColumnByFieldName("XLXSBJDMX_TZZDXJ").Visible = false;
                    QueryGrid.FindColumnByFieldName("XLXSBJDMX_TZQBJJE").Visible = false;
                    QueryGrid.FindColumnByFieldName("XLXSBJDMX_TZBJJE").Visible = false;
                    QueryGrid.FindColumnByFieldName("XLXSBJDMX_BJJE").Visible = false;
                    QueryGrid.FindColumnByFieldName("TZHDJ").Visible = false;
                    QueryGrid.FindColumnByFieldName("XLXSBJDMX_CLZL").Visible = false;
                    QueryGrid.FindColumnByFieldName("XLXSBJDMX_CLCBJCL").Visible = false;
                    QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBBJJCL").Visible = false;
                    QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBBJLJJCL").Visible = false;
                    QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBBJJCE").Visible = false;
                    QueryGrid.FindColumnByFieldName("XLXSBJDMX_ZDXJ").Visible = false;
                    QueryGrid.FindColumnByFieldName("XLXSBJDMX_ZDXJJCL").Visible = false;
                }
            }
            else
            {
                // The business type is looked up for the quote workflow class "XLXSBJ_BJD" and
                // this instance. Only the exact string "0010" selects the full hiding set.
                string sYWLX = BraraRia.N_WORKFLOW.TWorkflow.Utils.WFGetBZSWID("XLXSBJ_BJD", sWPID);
                if (sYWLX.Equals("0010"))
                {
                    if (sJLRBJCP.Equals("Y"))
                    {
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").Visible = false;
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_CLCB").Visible = false;
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBJJ").Visible = false;
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBBJ").Visible = false;
                        for (I = 1; I <= 20; I++)
                        {
                            QueryGrid.FindColumnByFieldName("TZYZ_BJ" + I.ToString().Trim().PadLeft(2, '0')).Visible = false;
                        }
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_TZQCPBJ").Visible = false;
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_TZCPBJ").Visible = false;
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_CPBJ").Visible = false;
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_TZQZDXJ").Visible = false;
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_TZZDXJ").Visible = false;
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_TZQBJJE").Visible = false;
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_TZBJJE").Visible = false;
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_BJJE").Visible = false;
                        QueryGrid.FindColumnByFieldName("TZHDJ").Visible = false;
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_CLZL").Visible = false;
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_CLCBJCL").Visible = false;
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBBJJCL").Visible = false;
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBBJLJJCL").Visible = false;
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBBJJCE").Visible = false;
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_ZDXJ").Visible = false;
                        QueryGrid.FindColumnByFieldName("XLXSBJDMX_ZDXJJCL").Visible = false;
                    }
                }
                else
                {
                    // For any other business type, hiding applies only when the page's SQRID
                    // equals the session's RYID. RYID is trimmed first, and the comparison is
                    // exact and case-sensitive.
                    if (PageParam.GetRTrimString("SQRID").Equals(CurSession.RYID.Trim()))
                    {
                        // This set leaves out XLXSBJDMX_CPBJ, XLXSBJDMX_TZQBJJE and
                        // XLXSBJDMX_BJJE, which the other two branches hide. The applicant
                        // therefore still sees those three columns.
                        if (sJLRBJCP.Equals("Y"))
                        {
                            QueryGrid.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").Visible = false;
                            QueryGrid.FindColumnByFieldName("XLXSBJDMX_CLCB").Visible = false;
                            QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBJJ").Visible = false;
                            QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBBJ").Visible = false;
                            for (I = 1; I <= 20; I++)
                            {
                                QueryGrid.FindColumnByFieldName("TZYZ_BJ" + I.ToString().Trim().PadLeft(2, '0')).Visible = false;
                            }
                            QueryGrid.FindColumnByFieldName("XLXSBJDMX_TZQCPBJ").Visible = false;
                            QueryGrid.FindColumnByFieldName("XLXSBJDMX_TZCPBJ").Visible = false;
                            QueryGrid.FindColumnByFieldName("XLXSBJDMX_TZBJJE").Visible = false;
                            QueryGrid.FindColumnByFieldName("XLXSBJDMX_TZQZDXJ").Visible = false;
                            QueryGrid.FindColumnByFieldName("XLXSBJDMX_TZZDXJ").Visible = false;
                            QueryGrid.FindColumnByFieldName("TZHDJ").Visible = false;
                            QueryGrid.FindColumnByFieldName("XLXSBJDMX_CLZL").Visible = false;
                            QueryGrid.FindColumnByFieldName("XLXSBJDMX_CLCBJCL").Visible = false;
                            QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBBJJCL").Visible = false;
                            QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBBJLJJCL").Visible = false;
                            QueryGrid.FindColumnByFieldName("XLXSBJDMX_JGBBJJCE").Visible = false;
                            QueryGrid.FindColumnByFieldName("XLXSBJDMX_ZDXJ").Visible = false;
                            QueryGrid.FindColumnByFieldName("XLXSBJDMX_ZDXJJCL").Visible = false;
                        }
                    }
                }
            }
            // An empty or whitespace-only list skips this pass. Otherwise each comma-separated
            // name is trimmed, so "A, B" hides the columns with field names A and B.
            if (!sHidJSLMList.Trim().Equals(""))
            {
                string[] aColumnName = sHidJSLMList.Split(',');
                for (I = 0; I < aColumnName.Length; I++)
                {
                    // Names that match the listed button columns are passed over and keep their
                    // current visibility. Any other name is hidden only if the grid has a column
                    // with that field name, so unknown names are ignored without error.
                    switch (aColumnName[I].Trim())              //删掉过程栏位
                    {
                        case "btnBJSM": break;
                        case "btnMXOper": break;
                        case "btnCLCB": break;
                        case "btnBJLR": break;
                        case "btnLJ": break;
                        case "btnBJ": break;
                        case "btnBDBJ": break;
                        case "btnCLCYZD": break;
                        case "btnZDFX": break;
                        case "btnBJFK": break;
                        default: if (QueryGrid.FindColumnByFieldName(aColumnName[I].Trim()) != null)
                            {
                                QueryGrid.FindColumnByFieldName(aColumnName[I].Trim()).Visible = false;
                            }
                            break;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// The outcome is the same whatever txtCURMX holds. With an empty model code, the user is
        /// asked to specify a model and nothing changes. Otherwise txtCURMX is set to "N",
        /// txtSelXHID is cleared and the grid is reloaded.
        /// </summary>
        protected void btnInsMX_Click(object sender, System.EventArgs e)
        {

            if (!this.txtCURMX.Value.Equals("N"))
            {
                if (this.ModelCodeBox.Text.Trim().Equals(""))
                {
                    ShowMessage("请指定型号！"); return;
                }
                this.txtCURMX.Value = "N";
                this.txtSelXHID.Value = "";
                this.QueryGrid_OnQuery();
            }
            else
            {
                if (!this.ModelCodeBox.Text.Trim().Equals(""))
                {
                    this.txtCURMX.Value = "N";
                    this.txtSelXHID.Value = "";
                    this.QueryGrid_OnQuery();
                }
                else
                {
                    ShowMessage("请指定型号！");
                }
            }
        }

        /// <summary>
        /// Returns the trimmed CDSQL text of the code definition with class JXSWSDH.PH, platform N
        /// and number 1. If several rows match, the first is used; if none exists, the result is an
        /// empty string.
        /// </summary>
        private string GetCODESQL()
        {
            BraraRia.N_MISPRO.Data.TDatabase DB = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            BraraRia.N_MISPRO.Data.SqlBuilder SQL = new BraraRia.N_MISPRO.Data.SqlBuilder(DB);
            SQL.Clear();
            SQL.Add("select CDSQL from CODEDEFINE ");
            SQL.Add(" where CDCLASS='JXSWSDH.PH' and CDPLATFORM='N' and CDXH=1 ");
            DataSet ds = DB.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["CDSQL"].ToString().Trim();
            }
            else
                return string.Empty;
        }
        
        /// <summary>
        /// 获取基价因子的update语言，用于报价单社会订货
        /// </summary>
        private string GetUpdJJYZList(string sBJDID, int iXH)
        {
            // Reads the ten YZZ01 to YZZ10 factor values stored for quote sBJDID and line iXH.
            // Each value is trimmed and the values are joined with "|". Only the first matching
            // row is used, and with no row the result is an empty string.
            string strRet = string.Empty;
            BraraRia.N_MISPRO.Data.TDatabase DB = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            BraraRia.N_MISPRO.Data.SqlBuilder SQL = new BraraRia.N_MISPRO.Data.SqlBuilder(DB);
            SQL.Clear();
            SQL.Add("select XLXSBJDJJYZ_YZZ01,XLXSBJDJJYZ_YZZ02,XLXSBJDJJYZ_YZZ03,XLXSBJDJJYZ_YZZ04,XLXSBJDJJYZ_YZZ05,XLXSBJDJJYZ_YZZ06,XLXSBJDJJYZ_YZZ07,XLXSBJDJJYZ_YZZ08,XLXSBJDJJYZ_YZZ09,XLXSBJDJJYZ_YZZ10 ");
            SQL.Add("  from XLXSBJDJJYZ ");
            SQL.Add(" where XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH=:pXH ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pXH").Value = iXH;
            DataSet ds = DB.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Values are read by position 0 to 9, so the order of the select list fixes their
                // order in the joined text. A database null turns into an empty value.
                for (int i = 0; i < 10; i++)
                    strRet = strRet + ds.Tables[0].Rows[0][i].ToString().Trim() + "|";
            }
            // TrimEnd drops every trailing "|", not only the last one, so trailing empty values
            // disappear. For example, "A" and "B" followed by eight empty values build "A|B" plus
            // nine separators, which trims to "A|B". An empty value in the middle keeps its place,
            // as in "A||C". Callers splitting on "|" cannot rely on getting ten parts.
            return strRet.TrimEnd('|');
        }

        /// <summary>
        /// Toggling the checkbox only reloads the grid through QueryGrid_OnQuery and changes no
        /// other state here.
        /// </summary>
        protected void chkCKC_CheckedChanged(object sender, EventArgs e)
        {
            QueryGrid_OnQuery();
        }
        protected void btnJXSKCCX_Click(object sender, EventArgs e)
        {
            // A negative SelectedIndex means no row is selected. The user is asked to select a
            // detail record and no dialog opens.
            if (QueryGrid.SelectedIndex < 0)
            {
                ShowMessage("请选中明细记录！");
                return;
            }

            // The model and specification ids are read from NewRows at the same index the
            // selection check used. They are passed to the stock list page as XLXHID and XLGGID.
            string sXLXHID = QueryGrid.GetValueByFieldName("XLXHID", ((GridViewRow)(QueryGrid.NewRows[QueryGrid.SelectedIndex]))).ToString().Trim();
            string sXLGGID = QueryGrid.GetValueByFieldName("XLGGID", ((GridViewRow)(QueryGrid.NewRows[QueryGrid.SelectedIndex]))).ToString().Trim();

            TPageParams PageParams = new TPageParams();
            PageParams.UrlPath = "../components/N_JXS/JXSKCCXList.aspx";
            PageParams.AddString("XLXHID", sXLXHID);
            PageParams.AddString("XLGGID", sXLGGID);

            base.OpenModuleDialog(101363007, PageParams);
        }
        /// <summary>
        /// 批量生成销售明细信息
        /// </summary>
        protected void btnPLSXXX_Click(object sender, System.EventArgs e)
        {
            QueryGrid.SaveDataInfo.SaveDataFlag = BraraRia.N_CONTROL.DSaveDataFlag.Insert;
            BraraRia.N_MISPRO.Data.TDatabase DB = BraraRia.N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            BraraRia.N_MISPRO.Data.SqlBuilder SQL = new BraraRia.N_MISPRO.Data.SqlBuilder(DB);
            string vAllowPriceEdit = GetOption("BJU003");               //控制报价单的记录是否允许修改基价
            string vBJFLID = PageParam.GetRTrimString("BJFLID");        //报价分类ID
            string vPJLX = PageParam.GetRTrimString("PJLX");            //票据类型
            string vFKQXNR = PageParam.GetRTrimString("FKQXNR");        //付款期限
            string vSYDWID = PageParam.GetRTrimString("SYDWID");        //使用单位ID
            string vBJDID = PageParam.GetRTrimString("BJDID");
            // vJGWLXLX comes from option BJU002, defaulting to 5 when the option is empty. It is
            // then clamped to the range 0 to 8: "12" gives 8, "-2" gives 0 and "3" stays 3.
            int vJGWLXLX = (string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002")));
            if (vJGWLXLX < 0) vJGWLXLX = 0;
            else if (vJGWLXLX > 8) vJGWLXLX = 8;

            string vCPBJMRXSWS = PageParam.GetRTrimString("CPBJMRXSWS");
            foreach (GridViewRow dr in QueryGrid.Rows)
            {
                // Each grid row is handled according to its check state. Checked rows get their
                // line values generated; unchecked rows are cleared so that only generated data
                // stays.
                bool bCheck = QueryGrid.RowIsChecked(dr);
                if (bCheck)
                {
                    string sBJSL = QueryGrid.GetValueByFieldName("XLXSBJDMX_BJSL", dr).ToString().Trim();
                    // A checked row that already has a quantity other than "0" is skipped: typing
                    // a quantity has already stored its line. An empty quantity or "0" counts as
                    // no stored line.
                    if (!string.IsNullOrEmpty(sBJSL) && sBJSL != "0")   //有记录不再生成新的
                    {
                        continue;
                    }
                    double sHSSWS = 1;
         
                    // The twenty factor cells are read as trimmed strings and passed one by one to
                    // PLAddMXByBJSL, alongside the dictionary of raw factor values built below.
                    string sTZYZ_BJ01 = QueryGrid.GetValueByFieldName("TZYZ_BJ01", dr).ToString().Trim();
                    string sTZYZ_BJ02 = QueryGrid.GetValueByFieldName("TZYZ_BJ02", dr).ToString().Trim();
                    string sTZYZ_BJ03 = QueryGrid.GetValueByFieldName("TZYZ_BJ03", dr).ToString().Trim();
                    string sTZYZ_BJ04 = QueryGrid.GetValueByFieldName("TZYZ_BJ04", dr).ToString().Trim();
                    string sTZYZ_BJ05 = QueryGrid.GetValueByFieldName("TZYZ_BJ05", dr).ToString().Trim();
                    string sTZYZ_BJ06 = QueryGrid.GetValueByFieldName("TZYZ_BJ06", dr).ToString().Trim();
                    string sTZYZ_BJ07 = QueryGrid.GetValueByFieldName("TZYZ_BJ07", dr).ToString().Trim();
                    string sTZYZ_BJ08 = QueryGrid.GetValueByFieldName("TZYZ_BJ08", dr).ToString().Trim();
                    string sTZYZ_BJ09 = QueryGrid.GetValueByFieldName("TZYZ_BJ09", dr).ToString().Trim();
                    string sTZYZ_BJ10 = QueryGrid.GetValueByFieldName("TZYZ_BJ10", dr).ToString().Trim();
                    string sTZYZ_BJ11 = QueryGrid.GetValueByFieldName("TZYZ_BJ11", dr).ToString().Trim();
                    string sTZYZ_BJ12 = QueryGrid.GetValueByFieldName("TZYZ_BJ12", dr).ToString().Trim();
                    string sTZYZ_BJ13 = QueryGrid.GetValueByFieldName("TZYZ_BJ13", dr).ToString().Trim();
                    string sTZYZ_BJ14 = QueryGrid.GetValueByFieldName("TZYZ_BJ14", dr).ToString().Trim();
                    string sTZYZ_BJ15 = QueryGrid.GetValueByFieldName("TZYZ_BJ15", dr).ToString().Trim();
                    string sTZYZ_BJ16 = QueryGrid.GetValueByFieldName("TZYZ_BJ16", dr).ToString().Trim();
                    string sTZYZ_BJ17 = QueryGrid.GetValueByFieldName("TZYZ_BJ17", dr).ToString().Trim();
                    string sTZYZ_BJ18 = QueryGrid.GetValueByFieldName("TZYZ_BJ18", dr).ToString().Trim();
                    string sTZYZ_BJ19 = QueryGrid.GetValueByFieldName("TZYZ_BJ19", dr).ToString().Trim();
                    string sTZYZ_BJ20 = QueryGrid.GetValueByFieldName("TZYZ_BJ20", dr).ToString().Trim();

                    string sTZZDXJ = QueryGrid.GetValueByFieldName("XLXSBJDMX_TZZDXJ", dr).ToString().Trim();

                    bool bSuccr = false;
                    int iRetNumber = 0;
                    // All three dictionaries are new for each row. Only dicFAXLXSFAPARAMVAL is
                    // filled here, and the other two go to PLAddMXByBJSL empty.
                    Dictionary<string, string> dicFAXLXSFA = new Dictionary<string, string>();
                    Dictionary<string, string> dicFAXFAPARAMCON = new Dictionary<string, string>();
                    Dictionary<string, string> dicFAXLXSFAPARAMVAL = new Dictionary<string, string>();
                    // Only columns from index sConColumnsCount onward are scanned. Those whose
                    // field name starts with TZYZ_BJ are collected with their raw cell value.
                    // Dictionary.Add throws ArgumentException when two such columns share a field
                    // name, so field names in that range must be unique.
                    for (int i = sConColumnsCount; i < QueryGrid.Columns.Count; i++)
                    {

                        if (QueryGrid.Columns[i].DataField.StartsWith("TZYZ_BJ"))
                        {
                            dicFAXLXSFAPARAMVAL.Add(QueryGrid.Columns[i].DataField, QueryGrid.GetValueByFieldName(QueryGrid.Columns[i].DataField, dr));
                        }

                    }

                    string vXLXHID =QueryGrid.GetValueByFieldName("XLXHID", dr).ToString().Trim();
                    // A default unit configured for the model takes precedence over the grid's
                    // unit. The grid's JLDW keeps only the part before the first "|", so "A|B"
                    // yields "A". An empty default leaves the grid value in use.
                    string vMRJLDWstr = XLBJDInfo.GetMRJLDWByJBXH(vXLXHID);
                    string vXLJLDWJLDW = QueryGrid.GetValueByFieldName("JLDW", dr).ToString().Trim().Split('|')[0].Trim();
                    if(!string.IsNullOrEmpty(vMRJLDWstr ))
                            vXLJLDWJLDW =vMRJLDWstr   ;               //如果有设置过默认以设置过的为主

                    // XLBZID is cut at the first "|" in the same way as JLDW. The price and cost
                    // cells are converted with CMISproConvert.StrToFloat, and XLXSBJDMX_JGBBJ and
                    // XLXSBJDMX_TZCPBJ pass an explicit default of 0. The tax flag is true only
                    // when TaxIncludedBox holds exactly "Y" after trimming. iRetNumber and bSuccr
                    // start at 0 and false for each row and receive the call's results by ref.
                    PLAddMXByBJSL(DB, SQL, sHSSWS, vXLJLDWJLDW,
                                    vXLXHID,
                                   QueryGrid.GetValueByFieldName("XLGGID", dr).ToString().Trim(),
                                   QueryGrid.GetValueByFieldName("XLBZID", dr).ToString().Trim().Split('|')[0].Trim(),
                                   QueryGrid.GetValueByFieldName("DYDJID", dr).ToString().Trim(),
                                   QueryGrid.GetValueByFieldName("XLYSID", dr).ToString().Trim(),
                                   vSYDWID, vPJLX, vFKQXNR, vBJFLID,
                                   vJGWLXLX, vCPBJMRXSWS,
                                   QueryGrid.GetValueByFieldName("XLXSBJDMX_XH", dr).ToString().Trim(),
                                   dicFAXLXSFAPARAMVAL,
                                   dicFAXLXSFA,
                                   dicFAXFAPARAMCON,
                                   CMISproConvert.StrToFloat(QueryGrid.GetValueByFieldName("XLXSBJDMX_JGBBJ", dr).ToString(), 0),
                                   CMISproConvert.StrToFloat(QueryGrid.GetValueByFieldName("XLXSBJDMX_CLCB", dr).ToString().Trim()),
                                   CMISproConvert.StrToFloat(QueryGrid.GetValueByFieldName("XLXSBJDMX_CPBJ", dr).ToString().Trim()),
                                   CMISproConvert.StrToFloat(QueryGrid.GetValueByFieldName("XLXSBJDMX_BJDHQCLCB", dr).ToString().Trim()),
                                   CMISproConvert.StrToFloat(QueryGrid.GetValueByFieldName("XLXSBJDMX_TZQCPBJ", dr).ToString().Trim()),
                                   CMISproConvert.StrToFloat(QueryGrid.GetValueByFieldName("XLXSBJDMX_TZCPBJ", dr).ToString().Trim(), 0),
                                   CMISproConvert.StrToFloat(QueryGrid.GetValueByFieldName("XLXSBJDMX_TZBJJE", dr).ToString().Trim()),
                                   QueryGrid.GetValueByFieldName("XLXSBJDMX_BJCP", dr).ToString().Trim(),
                                   QueryGrid.GetValueByFieldName("XLXSBJDMX_WGCPBZ", dr).ToString().Trim(),
                                   TaxIncludedBox.Text.Trim().Equals("Y"),//bHS 是否含税
                                   QueryGrid.GetValueByFieldName("XLXSBJDMX_BZ", dr).ToString().Trim(),
                                   sTZYZ_BJ01, sTZYZ_BJ02, sTZYZ_BJ03, sTZYZ_BJ04,
                                   sTZYZ_BJ05, sTZYZ_BJ06, sTZYZ_BJ07, sTZYZ_BJ08,
                                   sTZYZ_BJ09, sTZYZ_BJ10, sTZYZ_BJ11, sTZYZ_BJ12,
                                   sTZYZ_BJ13, sTZYZ_BJ14, sTZYZ_BJ15, sTZYZ_BJ16,
                                   sTZYZ_BJ17, sTZYZ_BJ18, sTZYZ_BJ19, sTZYZ_BJ20,
                                   sTZZDXJ,
                                    ref iRetNumber, ref bSuccr,
                                   QueryGrid.GetValueByFieldName("XLXSBJDMX_JGFBZ", dr).ToString().Trim(), vBJDID);
                    #region 回写入基价因子设置
                    // Every key/value pair in dicFAXLXSFA after the call is written into this row.
                    // Each key is used as a grid field name.
                    foreach (string key in dicFAXLXSFA.Keys)
                    {
                        QueryGrid.EditNewRow(dr.RowIndex, key, dicFAXLXSFA[key]);
                    }
                   
                    // Quantity and amount are zeroed after generation. Generation stores no line;
                    // batch entry (btnPLLR) takes only checked rows whose quantity is not above 0,
                    // and a later click here generates the row's values again.
                    QueryGrid.EditNewRow(dr.RowIndex, "XLXSBJDMX_BJSL", "0");       //数量，金额赋值0（过滤掉)
                    QueryGrid.EditNewRow(dr.RowIndex, "XLXSBJDMX_BJJE", "0");
                    // CommitEdit runs once per generated row, after the factor values and the
                    // zeroed quantity and amount are set.
                    QueryGrid.CommitEdit();
                    #endregion
                }
                else
                {//赋值除进行操作的记录以外的记录
                    // For unchecked rows, the quantity, line number, amounts and every price and
                    // cost column are set to "0" and the remark is blanked. Checked rows skipped
                    // because they already have a quantity are left untouched.
                    QueryGrid.EditNewRow(dr.RowIndex, "XLXSBJDMX_BJSL", "0");
                    QueryGrid.EditNewRow(dr.RowIndex, "XLXSBJDMX_XH", "0");
                    QueryGrid.EditNewRow(dr.RowIndex, "XLXSBJDMX_BZ", "");
                    QueryGrid.EditNewRow(dr.RowIndex, "XLXSBJDMX_TZQBJJE", "0");
                    QueryGrid.EditNewRow(dr.RowIndex, "XLXSBJDMX_TZBJJE", "0");
                    QueryGrid.EditNewRow(dr.RowIndex, "XLXSBJDMX_BJJE", "0");
                    QueryGrid.EditNewRow(dr.RowIndex, "TZHDJ", "0");
                    QueryGrid.EditNewRow(dr.RowIndex, "XLXSBJDMX_TZQCPBJ", "0");
                    QueryGrid.EditNewRow(dr.RowIndex, "XLXSBJDMX_TZCPBJ", "0");
                    QueryGrid.EditNewRow(dr.RowIndex, "XLXSBJDMX_CPBJ", "0");
                    QueryGrid.EditNewRow(dr.RowIndex, "XLXSBJDMX_JGBBJJCL", "0");
                    QueryGrid.EditNewRow(dr.RowIndex, "XLXSBJDMX_JGBBJJCE", "0");
                    QueryGrid.EditNewRow(dr.RowIndex, "XLXSBJDMX_CLCBJCL", "0");
                    QueryGrid.EditNewRow(dr.RowIndex, "XLXSBJDMX_JGBBJLJJCL", "0");
                    QueryGrid.EditNewRow(dr.RowIndex, "XLXSBJDMX_CLZL", "0");
                    QueryGrid.EditNewRow(dr.RowIndex, "XLXSBJDMX_JGBBJ", "0");
                    QueryGrid.EditNewRow(dr.RowIndex, "XLXSBJDMX_CLCB", "0");
                }
            }
            // FormAreaUpdate runs once after all rows have been processed, not once per row.
            FormAreaUpdate();
        }
    }
}
