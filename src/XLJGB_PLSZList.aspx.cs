/*
 * Runs a batch-settings page for one cable sales price list, identified by the XLXSJGBMX_JGBID
 * page parameter. Page_Load registers the factor grid with the shared entity, and Master_OnQuery
 * loads the factors of that price list. When OK is pressed, DataLogicValid checks the checked
 * rows, then Master_OnOK opens XLJGB_PLSZXHInfo.aspx and passes it the client IDs of three hidden
 * fields and of btnRefresh. The btnRefresh postback runs only when ConfirmStatusHiddenField holds
 * "Y". Inside one DBERP transaction, UpdateJJ writes the checked factor values into XLXSJGBYZZ0
 * and then recomputes the four price columns of XLXSJGBMX from those values.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW.DBofjBPM;

namespace BraraRia.CableSalesQuote
{
    public partial class XLJGB_PLSZList : OperationBase
    {
        /// <summary>
        /// Query entity shared by two steps: the ListSet registered in Page_Load binds it to
        /// FactorGrid, and Master_OnQuery fills its sJGBID before each query runs.
        /// </summary>
        private PriceListSettings entity = new PriceListSettings();
        protected void Page_Load(object sender, EventArgs e)
        {
            #region 参数设置
            UMID = 100860001;
            UMName = "线缆销售报价价格表";
            CurMaster = this.Master;
            Tabs = Tab;
            PageHeight = 400; PageWidth = 500;
            // Links the panel, grid, entity and update panel so the base class can query and bind
            // FactorGrid through this mapping. It runs on every request, postbacks included.
            AddListSetMap(new ListSet(FactorPagePanel.ID, null, FactorGrid, entity, UPSHD));
            this.Master.BtnQueryVisible = false;
            this.Master.BtnReportVisible = false;
            #endregion
            // InitPage runs before the IsPostBack check, so the settings above are in place on
            // every request. Only the first load hides the panels and performs the initial query
            // and bind.
            InitPage();
            FactorGrid.EnabledToolBar = false;
            if (!IsPostBack)
            {
                InitControl();               
                Master_OnQuery();
                GridDataBind();                             
            }
        }
        /// <summary>
        /// Restricts the factor query to the current price list, then clears the grid selection so
        /// no row stays selected from an earlier result.
        /// </summary>
        protected override void Master_OnQuery()
        {
            entity.sJGBID = PageParam.GetRTrimString("XLXSJGBMX_JGBID");
            base.Master_OnQuery();
            FactorGrid.SelectedIndex = -1;
        }

        protected override void GridDataBind()
        {
            base.GridDataBind();
        }

        /// <summary>
        /// Runs before saving. It rejects the request when no row is checked, or when a checked
        /// factor that is marked required has a value of zero.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (FactorGrid.CheckedRows.Trim().Equals(""))
            {
                ShowMessage("请勾选需要设置的因子！");
                return false;
            }
            // Maps each required factor ID to the name shown in the message. Factors missing from
            // the dictionary may be zero.
            Dictionary<string, string> BTYZ = XLBJDInfo.GetJGBBTYZ(PageParam.GetRTrimString("XLXSJGBMX_JGBID"));
            foreach (string sRow in FactorGrid.CheckedRows.Trim().Split(','))
            {
                // CheckedRows holds comma-separated positions that NewRows translates into grid
                // row indexes. For example, "0,2" reads NewRows[0] and NewRows[2].
                int nRow = FactorGrid.NewRows[CMISproConvert.StrToInt(sRow)];
                string Yzid = FactorGrid.GetValueByFieldName("XLXSJGBYZ_YZID", nRow).Trim();
                double Yzz = CMISproConvert.StrToFloat(FactorGrid.GetValueByFieldName("YZZ", nRow));
                // The value is parsed with StrToFloat, and the check is an exact test for zero. A
                // required factor with value 0.0 is rejected, while 0.001 passes.
                if (BTYZ.ContainsKey(Yzid) && Yzz == 0)
                {
                    ShowMessage(string.Format("因子【{0}】的值为必填项，不允许为0！", BTYZ[Yzid]));
                    return false;
                }
            }
            return base.DataLogicValid();
        }
        /// <summary>
        /// Only when base.Master_OnOK succeeds does it open the model dialog, and it returns false
        /// on both paths. The hidden-field client IDs let the dialog reach this page's
        /// XlxHiddenField, DydjHiddenField and ConfirmStatusHiddenField. The btnRefresh client ID
        /// is the button OpenDialogClickBtn is given to click afterwards.
        /// </summary>
        protected override bool Master_OnOK()
        {
            bool ok = base.Master_OnOK();
            if (!ok) return false;
            //因子编辑弹出框
            TPageParams PPS = new TPageParams();
            PPS.UrlPath = "XLJGB_PLSZXHInfo.aspx";
            PPS.AddString("XLXSJGBMX_JGBID", PageParam.GetRTrimString("XLXSJGBMX_JGBID"));
            PPS.AddString("XLXHIDClientID", XlxHiddenField.ClientID);
            PPS.AddString("DYDJIDClientID", DydjHiddenField.ClientID);
            PPS.AddString("QRZTClientID", ConfirmStatusHiddenField.ClientID);
            OpenDialogClickBtn(PPS, btnRefresh.ClientID);
            return false;
        }
        protected override void Grid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            base.Grid_RowDataBound(sender, e);
        }
        /// <summary>
        /// Does all price-list writes on the caller's transaction. It first stores the checked
        /// factor values in XLXSJGBYZZ0. It then recomputes WSBJ, HSBJ, WSBJM and HSBJM for the
        /// XLXSJGBMX rows of this price list. Those rows are narrowed by the model and
        /// voltage-level IDs held in the hidden fields, and only rows with SYXH=0 are repriced. The
        /// formula comes from GetJGBJSGS when that returns text. Otherwise the code builds it from
        /// the factor grouping rows in XLXSTZYZ.
        /// </summary>
        private void UpdateJJ(TDatabase dberp)
        {
            // Returns with nothing written when no row is checked, or when every checked row has
            // an empty factor ID.
            if (FactorGrid.CheckedRows.Trim().Equals("")) return;
            //获取因子ID
            string sGrids = FactorGrid.CheckedRows.Trim();
            string[] Grids = sGrids.Split(',');
            string sYzid = "";
            foreach (string sRow in Grids)
            {
                int nRow = FactorGrid.NewRows[CMISproConvert.StrToInt(sRow)];
                string Yzid = FactorGrid.GetValueByFieldName("XLXSJGBYZ_YZID", nRow).Trim();
                if (!Yzid.Equals("")) { sYzid = sYzid + Yzid + ","; }
            }
            // Removes the trailing comma. The string is only checked for emptiness; it is not used
            // afterwards.
            sYzid = sYzid.TrimEnd(',');
            if (sYzid.Equals("")) return;
            // 获取价格表信息
            string sJGBID = PageParam.GetRTrimString("XLXSJGBMX_JGBID");
            string sBJJSLX = PageParam.GetRTrimString("JSBLFS");
            string sXLXHID_SH = XlxHiddenField.Value.Trim();
            string sDYDJID_SH = DydjHiddenField.Value.Trim();
            // Sets the number of decimal places for WSBJ and HSBJ. It comes from option BJU002,
            // defaults to 5 when the option is empty, and is clamped to the range 0 through 8. For
            // example, an option of 12 becomes 8 and -1 becomes 0.
            int xsws2 = string.IsNullOrEmpty(base.GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(base.GetOption("BJU002"));
            if (xsws2 < 0) xsws2 = 0;
            else if (xsws2 > 8) xsws2 = 8;

            //因子赋值XLXSJGBYZZ0
            SqlBuilder SQLTemp = new SqlBuilder(dberp);
            // Builds one UPDATE that sets a YZZ column for each checked row. The column suffix is
            // the factor ID with "JZ" removed, so JZ12 writes XLXSJGBYZZ0_YZZ12.
            SQLTemp.Clear();
            SQLTemp.Add("update XLXSJGBYZZ0 set ");
            bool IsFirst = true;
            foreach (string sRow in Grids)
            {
                int nRow = FactorGrid.NewRows[CMISproConvert.StrToInt(sRow)];
                string Yzid = FactorGrid.GetValueByFieldName("XLXSJGBYZ_YZID", nRow).Trim();
                double Yzz = CMISproConvert.StrToFloat(FactorGrid.GetValueByFieldName("YZZ", nRow));
                string sColSuffix = Yzid.Replace("JZ", "");
                // This loop does not skip empty factor IDs the way the first loop did. A checked
                // row with an empty ID gives an empty suffix, throws here, and the caller rolls
                // the transaction back.
                if (!IsColumnSuffix(sColSuffix)) throw new ArgumentException("因子编号无效！");
                // Only the first assignment is written without a leading comma, which keeps the
                // SET list valid, for example "YZZ3=5,YZZ7=2".
                if(IsFirst) SQLTemp.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", sColSuffix, Yzz));
                else SQLTemp.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", sColSuffix, Yzz));
                IsFirst = false;
            }
            // The new factor values reach only the XLXSJGBYZZ0 rows whose XH belongs to this price
            // list's detail rows that pass the same model and voltage-level filters used later.
            SQLTemp.Add(" where XLXSJGBYZZ0_JGBID=:pJGBID ");
            SQLTemp.Add(" and XLXSJGBYZZ0_XH in (select XLXSJGBMX_XH from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID ");
            if (!sXLXHID_SH.Equals("")) SQLTemp.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", sXLXHID_SH));
            if (!sDYDJID_SH.Equals("")) SQLTemp.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_DYDJID", sDYDJID_SH));
            SQLTemp.Add(" ) ");
            SQLTemp.ParamByName("pJGBID").Value = sJGBID;
            dberp.ExecSQL(SQLTemp);

            // A non-empty result selects the stored-formula path in the else branch. An empty
            // result selects the path that assembles the formula from the grouping rows.
            string tmpjsgs = XLBJDUtils.GetJGBJSGS(sJGBID);
            if (tmpjsgs.Trim().Equals(""))
            {
                //获取加工关系
                SQLTemp.Clear();
                // Loads each factor of the price list with its JZJ grouping row. The left join
                // keeps factors that have no grouping row, with empty JJFS and TJYZID.
                SQLTemp.Add("select XLXSJGBYZ_YZID,XLXSTZYZ_JJFS,XLXSTZYZ_TJYZID,XLXSTZYZ_TJYS");
                SQLTemp.Add(" from XLXSJGBYZ");
                SQLTemp.Add(" left join XLXSTZYZ on XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=XLXSJGBYZ_YZID");
                SQLTemp.Add(" where XLXSJGBYZ_JGBID=:pJGBID");
                // Sorting by TJYZID places factors of the same group next to each other. Both
                // loops below depend on this, because each one closes a group when TJYZID changes.
                SQLTemp.Add(" order by XLXSTZYZ_TJYZID,XLXSTZYZ_XSXH,XLXSJGBYZ_YZID");
                SQLTemp.ParamByName("pJGBID").Value = sJGBID;
                DataSet Mds = dberp.OpenDataSet(SQLTemp);
                if (Mds.Tables[0].Rows.Count > 0)
                {
                    // Holds the starting expressions for the four combined values. The multiplying
                    // forms start at 1 and the additive JJ form starts at 0, so an empty kind has
                    // no effect. Each group's JJFS is taken from its first row.
                    string sJD = "1", sKD = "1", sJJ = "0", sSX = "1";
                    string iTjyzid = Mds.Tables[0].Rows[0]["XLXSTZYZ_TJYZID"].ToString().Trim();
                    string iJJFS = Mds.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim();
                    // When the group key changes, the group just ended is added to the expression
                    // for its kind. For example, group 4 with JD and group 7 with KD give sJD
                    // "1*(1+JDYZZ_4/100.0)" and sKD "1/(1-KDYZZ_7/100.0)".
                    for (int i = 1; i < Mds.Tables[0].Rows.Count; i++)
                    {
                        if (!iTjyzid.Equals(Mds.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim()))
                        {
                            // SX treats a non-negative percent p as 1/(1-p/100) and a negative one
                            // as 1+p/100. So p=20 gives 1.25 and p=-20 gives 0.8. A JJFS outside
                            // JD, KD, JJ and SX adds nothing.
                            if (iJJFS.Equals("JD")) sJD = sJD + "*(1+JDYZZ_" + iTjyzid + "/100.0)";
                            else if (iJJFS.Equals("KD")) sKD = sKD + "/(1-KDYZZ_" + iTjyzid + "/100.0)";
                            else if (iJJFS.Equals("JJ")) sJJ = sJJ + "+JJYZZ_" + iTjyzid;
                            else if (iJJFS.Equals("SX")) sSX = sSX + "*(case when SXYZZ_" + iTjyzid + ">=0 then 1/(1-SXYZZ_" + iTjyzid + "/100.0) else (1+SXYZZ_" + iTjyzid + "/100.0) end)";
                            iTjyzid = Mds.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim();
                            iJJFS = Mds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
                        }
                    }
                    // The loop only closes a group when the next key differs, so the last group is
                    // added here. With a single row, this is the only place that row is added.
                    if (iJJFS.Equals("JD")) sJD = sJD + "*(1+JDYZZ_" + iTjyzid + "/100.0)";
                    else if (iJJFS.Equals("KD")) sKD = sKD + "/(1-KDYZZ_" + iTjyzid + "/100.0)";
                    else if (iJJFS.Equals("JJ")) sJJ = sJJ + "+JJYZZ_" + iTjyzid;
                    else if (iJJFS.Equals("SX")) sSX = sSX + "*(case when SXYZZ_" + iTjyzid + ">=0 then 1/(1-SXYZZ_" + iTjyzid + "/100.0) else (1+SXYZZ_" + iTjyzid + "/100.0) end)";
                    //获取价格表
                    SQLTemp.Clear();
                    // The MERGE computes the new prices per detail row in the source query "sor".
                    // It then updates only the four price columns of matching rows, keyed on JGBID
                    // and XH.
                    SQLTemp.Add("merge into XLXSJGBMX tar ");
                    SQLTemp.Add("using(");
                    SQLTemp.Add(" select XLXSJGBMX_XH,XLXSJGBMX_JGBID,");
                    // JSBLFS selects the rounding. C1 and C2 round up to xsws2 decimals. C3 rounds
                    // up to a multiple of 10. Any other value uses RoundFix at xsws2 decimals.
                    if (sBJJSLX.Equals("C1") || sBJJSLX.Equals("C2"))
                    {
                        // When JJFirst_JGBYZ is true, the JJ amount is added before the JD, KD and
                        // SX multipliers. Otherwise it is added after them. With price 100, JD
                        // 1.05 and JJ 2, that gives 107.1 in the first case and 107 in the second.
                        if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
                        {
                            // Scales by 10^xsws2, takes CEILING and scales back. With xsws2=2, a
                            // result of 12.341 becomes 1234.1, then 1235, then 12.35. Missing
                            // combined values default to 1.0 for the multipliers and to 0 for
                            // JJYZZ.
                            SQLTemp.Add(string.Format("CEILING(RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)*{0},8))/{0}", Math.Pow(10, xsws2)));
                            // The price uses the absolute value of the base price, and this factor
                            // restores the base price's sign. A zero base price always yields 0,
                            // even when JJYZZ is not zero.
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) as XLXSJGBMX_WSBJ ,");
                            SQLTemp.Add(string.Format("CEILING(RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)*{0},8))/{0}", Math.Pow(10, xsws2)));
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) as XLXSJGBMX_HSBJ, ");
                            // The M columns are always rounded to 6 places, in every mode. JJYZZ
                            // is scaled by unit: 0.001 for Km or 千米, 1 for M or 米, and 0 for any
                            // other unit, so other units receive no JJ amount.
                            SQLTemp.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))+ case when XLXSJGBMX_JLDW in ('Km','千米') then 0.001 when XLXSJGBMX_JLDW in ('M','米') then 1 else 0 end * isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6)");
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) as XLXSJGBMX_WSBJM ,");
                            SQLTemp.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))+ case when XLXSJGBMX_JLDW in ('Km','千米') then 0.001 when XLXSJGBMX_JLDW in ('M','米') then 1 else 0 end * isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6)");
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) as XLXSJGBMX_HSBJM ");
                        }
                        else
                        {
                            // Here JJ is added after the multipliers. With price 100, JD group 5
                            // (1.05), KD group 10 (1/0.9) and JJ 2, the result is 118.6667, and at
                            // xsws2=2 it rounds up to 118.67.
                            SQLTemp.Add(string.Format("CEILING(RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0))*{0},8))/{0}", Math.Pow(10, xsws2)));
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) as XLXSJGBMX_WSBJ ,");
                            SQLTemp.Add(string.Format("CEILING(RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0))*{0},8))/{0}", Math.Pow(10, xsws2)));
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) as XLXSJGBMX_HSBJ ,");
                            SQLTemp.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ case when XLXSJGBMX_JLDW in ('Km','千米') then 0.001 when XLXSJGBMX_JLDW in ('M','米') then 1 else 0 end * isnull(JJYZZ,0)),6)");
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) as XLXSJGBMX_WSBJM ,");
                            SQLTemp.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ case when XLXSJGBMX_JLDW in ('Km','千米') then 0.001 when XLXSJGBMX_JLDW in ('M','米') then 1 else 0 end * isnull(JJYZZ,0)),6)");
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) as XLXSJGBMX_HSBJM ");
                        }
                    }
                    else if (sBJJSLX.Equals("C3"))
                    {
                        if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
                        {
                            // Rounds with RoundFix at xsws2 places, divides by 10, takes CEILING
                            // and multiplies by 10. For example, 123.4 becomes 12.34, then 13,
                            // then 130.
                            SQLTemp.Add(string.Format(" CEILING(RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),{0})/10)*10", xsws2.ToString().Trim()));
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) as XLXSJGBMX_WSBJ  ,");
                            SQLTemp.Add(string.Format(" CEILING(RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),{0})/10)*10", xsws2.ToString().Trim()));
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) as XLXSJGBMX_HSBJ , ");
                            SQLTemp.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))+ case when XLXSJGBMX_JLDW in ('Km','千米') then 0.001 when XLXSJGBMX_JLDW in ('M','米') then 1 else 0 end * isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6)");
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) as XLXSJGBMX_WSBJM ,");
                            SQLTemp.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))+ case when XLXSJGBMX_JLDW in ('Km','千米') then 0.001 when XLXSJGBMX_JLDW in ('M','米') then 1 else 0 end * isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6)");
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) as XLXSJGBMX_HSBJM ");
                        }
                        else
                        {
                            SQLTemp.Add(string.Format(" CEILING(RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)),{0})/10)*10", xsws2.ToString().Trim()));
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) as XLXSJGBMX_WSBJ  ,");
                            SQLTemp.Add(string.Format("CEILING(RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)),{0})/10)*10", xsws2.ToString().Trim()));
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) as XLXSJGBMX_HSBJ  ,");
                            SQLTemp.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ case when XLXSJGBMX_JLDW in ('Km','千米') then 0.001 when XLXSJGBMX_JLDW in ('M','米') then 1 else 0 end * isnull(JJYZZ,0)),6)");
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) as XLXSJGBMX_WSBJM ,");
                            SQLTemp.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ case when XLXSJGBMX_JLDW in ('Km','千米') then 0.001 when XLXSJGBMX_JLDW in ('M','米') then 1 else 0 end * isnull(JJYZZ,0)),6)");
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) as XLXSJGBMX_HSBJM ");
                        }
                    }
                    else
                    {
                        if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
                        {
                            // With no recognized rounding mode, WSBJ and HSBJ are only passed
                            // through RoundFix at xsws2 places, without CEILING.
                            SQLTemp.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)," + xsws2 + ")");
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) as XLXSJGBMX_WSBJ ,");
                            SQLTemp.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)," + xsws2 + ")");
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) as XLXSJGBMX_HSBJ ,");
                            SQLTemp.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))+ case when XLXSJGBMX_JLDW in ('Km','千米') then 0.001 when XLXSJGBMX_JLDW in ('M','米') then 1 else 0 end * isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6)");
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) as XLXSJGBMX_WSBJM ,");
                            SQLTemp.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))+ case when XLXSJGBMX_JLDW in ('Km','千米') then 0.001 when XLXSJGBMX_JLDW in ('M','米') then 1 else 0 end * isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6)");
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) as XLXSJGBMX_HSBJM ");
                        }
                        else
                        {
                            // In this branch the whole expression, JJYZZ included, is the first
                            // RoundFix argument, so the sum is rounded once.
                            SQLTemp.Add("RoundFix(abs(isnull(XLXSJGBMX_WSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)," + xsws2 + ")");
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) as XLXSJGBMX_WSBJ ,");
                            SQLTemp.Add("RoundFix(abs(isnull(XLXSJGBMX_HSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)," + xsws2+ ")");
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) as XLXSJGBMX_HSBJ ,");
                            SQLTemp.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ case when XLXSJGBMX_JLDW in ('Km','千米') then 0.001 when XLXSJGBMX_JLDW in ('M','米') then 1 else 0 end * isnull(JJYZZ,0)),6)");
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) as XLXSJGBMX_WSBJM ,");
                            SQLTemp.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ case when XLXSJGBMX_JLDW in ('Km','千米') then 0.001 when XLXSJGBMX_JLDW in ('M','米') then 1 else 0 end * isnull(JJYZZ,0)),6)");
                            SQLTemp.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) as XLXSJGBMX_HSBJM ");
                        }
                    }
                    SQLTemp.Add(" from XLXSJGBMX ");
                    SQLTemp.Add(" left join  ");
                    SQLTemp.Add("( ");
                    // Derived table b gives one row per XLXSJGBYZZ0 row. It evaluates the four
                    // expressions built above over the per-group columns that subquery a produces.
                    SQLTemp.Add("select JGBID,XH," + sJD + " as JDYZZ," + sKD + " as KDYZZ," + sJJ + " as JJYZZ," + sSX + " as SXYZZ ");
                    SQLTemp.Add(" from ");
                    SQLTemp.Add("(");
                    SQLTemp.Add(" select XLXSJGBYZZ0_JGBID as JGBID,XLXSJGBYZZ0_XH as XH,");
                    SQLTemp.Add(" (");
                    // Subquery a sums the YZZ columns of the factors in each group. For example,
                    // factors JZ3 and JZ5 in JD group 4 produce
                    // "(XLXSJGBYZZ0_YZZ3+XLXSJGBYZZ0_YZZ5) as JDYZZ_4". This makes the group's
                    // percent the sum of its factor values.
                    SQLTemp.Add(string.Format("XLXSJGBYZZ0_YZZ{0}", Mds.Tables[0].Rows[0]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ","")));
                    iTjyzid = Mds.Tables[0].Rows[0]["XLXSTZYZ_TJYZID"].ToString().Trim();
                    iJJFS = Mds.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim();
                    // Walks the rows a second time in the same order as the first loop, so every
                    // JDYZZ_, KDYZZ_, JJYZZ_ and SXYZZ_ name referenced in b is declared here.
                    for (int i = 1; i < Mds.Tables[0].Rows.Count; i++)
                    {
                        if (iTjyzid.Equals(Mds.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim()))
                        {
                            SQLTemp.Add(string.Format("+XLXSJGBYZZ0_YZZ{0}", Mds.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ","")));
                        }
                        else
                        {
                            // Ends the current group's sum and names it by kind and group key. A
                            // group whose JJFS is none of the four is named YZZ_ plus its key, and
                            // b does not use that column.
                            if (iJJFS.Equals("JD")) SQLTemp.Add(") as JDYZZ_" + iTjyzid);
                            else if (iJJFS.Equals("KD")) SQLTemp.Add(") as KDYZZ_" + iTjyzid);
                            else if (iJJFS.Equals("JJ")) SQLTemp.Add(") as JJYZZ_" + iTjyzid);
                            else if (iJJFS.Equals("SX")) SQLTemp.Add(") as SXYZZ_" + iTjyzid);
                            else SQLTemp.Add(") as YZZ_" + iTjyzid);
                            iTjyzid = Mds.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim();
                            iJJFS = Mds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();                            
                            SQLTemp.Add(",(");
                            SQLTemp.Add(string.Format("XLXSJGBYZZ0_YZZ{0}", Mds.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ","")));
                        }
                    }
                    // Closes the last group, which the loop leaves open.
                    if (iJJFS.Equals("JD")) SQLTemp.Add(") as JDYZZ_" + iTjyzid);
                    else if (iJJFS.Equals("KD")) SQLTemp.Add(") as KDYZZ_" + iTjyzid);
                    else if (iJJFS.Equals("JJ")) SQLTemp.Add(") as JJYZZ_" + iTjyzid);
                    else if (iJJFS.Equals("SX")) SQLTemp.Add(") as SXYZZ_" + iTjyzid);
                    else SQLTemp.Add(") as YZZ_" + iTjyzid);
                    SQLTemp.Add(" from XLXSJGBYZZ0");
                    SQLTemp.Add(" where XLXSJGBYZZ0_JGBID=:pJGBID ");
                    SQLTemp.Add(" ) a");
                    SQLTemp.Add(") b ");
                    // The join also requires SYXH=0 and this price list. Detail rows without a
                    // matching factor row still appear in the source through the left join and
                    // take the default multipliers.
                    SQLTemp.Add("on XLXSJGBMX_JGBID=:pJGBID ");
                    SQLTemp.Add(" and XLXSJGBMX_JGBID=JGBID ");
                    SQLTemp.Add(" and XLXSJGBMX_XH=XH ");
                    SQLTemp.Add(" and XLXSJGBMX_SYXH=0 ");
                    SQLTemp.Add(" where XLXSJGBMX_JGBID=:pJGBID ");
                    if (!sXLXHID_SH.Equals("")) SQLTemp.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", sXLXHID_SH));
                    if (!sDYDJID_SH.Equals("")) SQLTemp.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_DYDJID", sDYDJID_SH));
                    SQLTemp.Add(" and XLXSJGBMX_SYXH=0 ");
                    SQLTemp.Add(" )sor ");
                    SQLTemp.Add(" on( tar.XLXSJGBMX_JGBID=sor.XLXSJGBMX_JGBID and tar.XLXSJGBMX_XH=sor.XLXSJGBMX_XH  ) ");
                    // Only matched rows are updated. The merge has no insert branch, so rows only
                    // in the source add nothing.
                    SQLTemp.Add(" when matched then update set tar.XLXSJGBMX_WSBJ=sor.XLXSJGBMX_WSBJ,tar.XLXSJGBMX_HSBJ=sor.XLXSJGBMX_HSBJ,tar.XLXSJGBMX_WSBJM=sor.XLXSJGBMX_WSBJM,tar.XLXSJGBMX_HSBJM=sor.XLXSJGBMX_HSBJM ");
                    SQLTemp.ParamByName("pJGBID").Value = sJGBID;
                    dberp.ExecSQL(SQLTemp);
                }
            }
            else
            {
                // Stored-formula path. The dictionary maps formula tokens to a settlement method.
                // Tokens marked JJ get unit-dependent variants for the M columns.
                Dictionary<string, string> dicYZ = MaterialMarketPriceList.GetItemSettlementMethods(sJGBID);
                string tmpjsgs2 = tmpjsgs;
                string tmpjsgs3 = tmpjsgs;
                foreach (string key in dicYZ.Keys)
                {
                    if (dicYZ[key].Equals("JJ"))
                    {
                        // tmpjsgs2 multiplies each JJ token by 0.001 for Km or 千米 rows, and
                        // tmpjsgs3 multiplies it by 0 for units that are neither Km nor M. This
                        // matches the unit scaling in the assembled path. Replacement is plain
                        // substring substitution over the formula text.
                        tmpjsgs2 = tmpjsgs2.Replace(key, "0.001 * " + key);
                        tmpjsgs3 = tmpjsgs3.Replace(key, "0 * " + key);
                    }
                }
                //更新价格表
                SQLTemp.Clear();
                SQLTemp.Add("update XLXSJGBMX set ");
                if (sBJJSLX.Equals("C1") || sBJJSLX.Equals("C2"))
                {
                    // Before use, each formula has "JZ" replaced by the XLXSJGBYZZ0_YZZ column
                    // prefix, and "JGBJJ" replaced by the absolute base price for the target
                    // column. The result then goes through the same round-up and sign steps as the
                    // assembled path.
                    SQLTemp.Add(string.Format("XLXSJGBMX_WSBJ=CEILING(RoundFix({0}*{1},8))/{1}", tmpjsgs.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))"), Math.Pow(10, xsws2)));
                    SQLTemp.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ,");
                    SQLTemp.Add(string.Format("XLXSJGBMX_HSBJ=CEILING(RoundFix({0}*{1},8))/{1}", tmpjsgs.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))"), Math.Pow(10, xsws2)));
                    SQLTemp.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end), ");
                    // For the M columns, the unit picks the formula variant: tmpjsgs2 for Km or
                    // 千米, tmpjsgs for M or 米, and tmpjsgs3 for any other unit. The result is
                    // rounded to 6 places.
                    SQLTemp.Add(string.Format("XLXSJGBMX_WSBJM=RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6)", tmpjsgs2.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"), tmpjsgs.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"), tmpjsgs3.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                    SQLTemp.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ,");
                    SQLTemp.Add(string.Format("XLXSJGBMX_HSBJM=RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ", tmpjsgs2.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"), tmpjsgs.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"), tmpjsgs3.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))")));
                    SQLTemp.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ");
                }
                else if (sBJJSLX.Equals("C3"))
                {
                    // C3 rounds up to a multiple of 10, the same as in the assembled path.
                    SQLTemp.Add(string.Format("XLXSJGBMX_WSBJ = CEILING(RoundFix({0},{1})/10)*10", tmpjsgs.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))"), xsws2.ToString().Trim()));
                    SQLTemp.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ,");
                    SQLTemp.Add(string.Format("XLXSJGBMX_HSBJ = CEILING(RoundFix({0},{1})/10)*10", tmpjsgs.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))"), xsws2.ToString().Trim()));
                    SQLTemp.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end), ");
                    SQLTemp.Add(string.Format("XLXSJGBMX_WSBJM=RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ", tmpjsgs2.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"), tmpjsgs.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"), tmpjsgs3.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                    SQLTemp.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ,");
                    SQLTemp.Add(string.Format("XLXSJGBMX_HSBJM=RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ", tmpjsgs2.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"), tmpjsgs.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"), tmpjsgs3.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))")));
                    SQLTemp.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ");
                }
                else
                {
                    // Plain RoundFix at xsws2 places for any mode other than C1, C2 or C3.
                    SQLTemp.Add(string.Format("XLXSJGBMX_WSBJ=RoundFix({0},{1})", tmpjsgs.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))"), xsws2));
                    SQLTemp.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ,");
                    SQLTemp.Add(string.Format("XLXSJGBMX_HSBJ=RoundFix({0},{1})", tmpjsgs.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))"), xsws2));
                    SQLTemp.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ,");
                    SQLTemp.Add(string.Format("XLXSJGBMX_WSBJM=RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ", tmpjsgs2.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"), tmpjsgs.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"), tmpjsgs3.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                    SQLTemp.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ,");
                    SQLTemp.Add(string.Format("XLXSJGBMX_HSBJM=RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ", tmpjsgs2.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"), tmpjsgs.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"), tmpjsgs3.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))")));
                    SQLTemp.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ");
                }
                // UPDATE…FROM joins each detail row to its factor row by JGBID and XH. A detail
                // row with no factor row in XLXSJGBYZZ0 is not updated, unlike the left join in
                // the MERGE path.
                SQLTemp.Add("from XLXSJGBYZZ0");
                SQLTemp.Add("where XLXSJGBMX_JGBID=:pJGBID ");
                if (!sXLXHID_SH.Equals("")) SQLTemp.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_XLXHID", sXLXHID_SH));
                if (!sDYDJID_SH.Equals("")) SQLTemp.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_DYDJID", sDYDJID_SH));
                SQLTemp.Add(" and XLXSJGBMX_JGBID=XLXSJGBYZZ0_JGBID ");
                SQLTemp.Add(" and XLXSJGBMX_XH=XLXSJGBYZZ0_XH ");
                SQLTemp.Add(" and XLXSJGBMX_SYXH=0 ");
                SQLTemp.ParamByName("pJGBID").Value = sJGBID;
                dberp.ExecSQL(SQLTemp);
            }
        }
        /// <summary>
        /// True only for a non-empty string made of ASCII letters, digits and underscores. For
        /// example, "12" and "A_1" pass, while "" and "1;2" fail.
        /// </summary>
        private static bool IsColumnSuffix(string s)
        {
            return !string.IsNullOrEmpty(s) && s.All(c => (c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '_');
        }
        private void InitControl()
        {
            // Runs on the first load only, hiding the master page's query and bill panels.
            this.Master.PnlQuery.Visible = false;
            this.Master.PnlBill.Visible = false;
        }
        /// <summary>
        /// Does nothing unless the confirm hidden field holds exactly "Y", so closing the dialog
        /// without that value writes nothing.
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            if (!ConfirmStatusHiddenField.Value.Equals("Y")) return;
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            try
            {
                // UpdateJJ's UPDATE and MERGE statements share this transaction, so they are
                // committed together or rolled back together.
                dberp.BeginTrans();
                UpdateJJ(dberp);
                dberp.CommitTrans();
                DialogOperationScript Script = new DialogOperationScript(this);
                // After the commit, it clicks the owner page's button named by btnRefresh1CID and
                // closes this dialog. These client-side steps run only after a successful commit.
                Script.ClickOwnerButton(PageParam.GetRTrimString("btnRefresh1CID"));
                Script.CloseSelf();
                Script.Execute();
            }
            catch (Exception err)
            {
                // Shows the exception text and rolls back. An ArgumentException from a bad factor
                // ID also ends here.
                ShowMessage(err.Message);
                dberp.RollbackTrans();
            }
        }
        /// <summary>
        /// Casts Page.Master to MasterOperation on each access. Page_Load and InitControl use it to
        /// set button and panel visibility.
        /// </summary>
        public MasterOperation Master { get { return (MasterOperation)Page.Master; } }
    }
}
