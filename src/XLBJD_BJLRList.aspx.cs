/*
 * Lists one cable-sales quote's lines grouped under a chosen mode, setting quoted amounts against
 * table-price and material amounts, with their differences and rates. Page_Load configures the
 * shared grid base, turns off the toolbar buttons and, on first load only, fills the default
 * grouping, relabels the columns and runs the query. The base query runs against a select that
 * returns no rows, and the rows shown are built in memory by GetTable. GetTable reads the quote
 * category's two material IDs and the quote's lines, gives each line a group through GetGroup and
 * orders lines by the group's first appearance. It then emits detail, subtotal, bought-in and
 * total rows, and each row's differences and rates come from SetDifference.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    //线缆销售报价单明细 XLXSBJDMX（单价差）
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860008, IsWorkFlow = false, UseWhr = false, IsAttach = false)]
    public class XLBJD_BJLR : EntityManager
    {
    }

    /// <summary>
    /// 单价差: the quote's lines (BJDID; the numbers in XHList only, when given) summed by the
    /// query form's grouping (HZFS), with the quoted amount against the table-price and material
    /// amounts, their difference and rates as the quote category computes them (JCLLX, LJJCLLX);
    /// the lines themselves (XSMX) with group subtotals (XSXJ), the bought-in products' subtotal
    /// (WGXJ) and the total. The columns shown follow the category's display flags.
    /// </summary>
    public class XLBJD_BJLRList : SingleGridBase
    {
        protected gtGridView grdBJLR;

        /// <summary>
        /// Bound to the grid. Its selection query is replaced before every base query, so it never
        /// supplies the rows shown.
        /// </summary>
        private XLBJD_BJLR entity = new XLBJD_BJLR();
        /// <summary>
        /// Holds the query form's fields HZFS, XSMX, XSXJ and WGXJ, which GetTable reads on every
        /// query.
        /// </summary>
        private QuoteProfitQuery queryentity = new QuoteProfitQuery();

        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860008;
            UMName = "线缆销售报价单价差";
            CurMaster = Master;
            ModuleGV = grdBJLR;
            CurEntity = entity;
            CurQueryEntity = queryentity;
            sQueryURLTarget = "XLBJD_BJLRInfo.aspx";
            PageHeight = 600;
            PageWidth = 900;
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableAttachBtn = false;
            InitPage();
            // A row double-click is cancelled on the client, so no row opens sQueryURLTarget.
            ModuleGV.OnClientDblClick = "return false;";
            if (!IsPostBack)
            {
                // Opened without conditions, the list shows what the query form's defaults give.
                if (queryentity.FieldByName("HZFS").Value.Trim().Equals("")) queryentity.FieldByName("HZFS").Value = "1";
                // Headers and visibility are set only on the first request, not on postbacks.
                InitColumns();
                Master_OnStandardQuery(null, null);
            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The condition 1<>1 matches nothing, so the base query returns no rows. It must be
            // set before the base call runs.
            entity.EntityTable.QuerySelSql = "select top 1 XLXSBJDMX_BJDID from XLXSBJDMX where 1<>1";
            base.Master_OnStandardQuery(sender, e);
            DataTable dt = GetTable();
            // The count passed is every built row, subtotal and total rows included.
            entity.GridDataBind(grdBJLR, dt, dt.Rows.Count);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // A null e leaves the page index unchanged. Either way the whole table is rebuilt.
            if (e != null) grdBJLR.PageIndex = e.NewPageIndex;
            Master_OnStandardQuery(sender, e);
        }

        /// <summary>Shows the columns the quote category lets the user see, under its names.</summary>
        private void InitColumns()
        {
            // Each label is the page parameter when it is set, else the fixed default. Headers
            // append a suffix to it, so an empty JGBBJBM still yields headers built on the default
            // label.
            string sJGBBJBM = PageParam.GetRTrimString("JGBBJBM").Equals("") ? "表价" : PageParam.GetRTrimString("JGBBJBM");
            string sBJDHQLJBM = PageParam.GetRTrimString("BJDHQLJBM").Equals("") ? "报价单获取料价" : PageParam.GetRTrimString("BJDHQLJBM");
            string sBJBM = PageParam.GetRTrimString("BJBM").Equals("") ? "报价" : PageParam.GetRTrimString("BJBM");
            // The price and amount columns are always visible. The difference, rate and material
            // columns depend on their Y flags.
            SetColumn("CPBJ", sBJBM, true);
            SetColumn("BJJE", sBJBM + "金额", true);
            SetColumn("JGBBJ", sJGBBJBM, true);
            SetColumn("JGBBJJE", sJGBBJBM + "金额", true);
            SetColumn("JGBBJJCE", sJGBBJBM + "价差额", PageParam.GetRTrimString("XSJGBBJJCE").Equals("Y"));
            SetColumn("JGBBJJCL", sJGBBJBM + "价差率(%)", PageParam.GetRTrimString("XSJCL").Equals("Y"));
            SetColumn("CLCBJE", "料价金额", PageParam.GetRTrimString("XSLJ").Equals("Y"));
            SetColumn("BJDHQCLCBJE", sBJDHQLJBM + "金额", PageParam.GetRTrimString("XSBJDHQLJ").Equals("Y"));
            // Shown when either of the two material-rate flags is Y.
            SetColumn("CLCBJCL", "料价价差率(%)", PageParam.GetRTrimString("XSLJJCL").Equals("Y") || PageParam.GetRTrimString("XSBJLJJCL").Equals("Y"));
        }

        private void SetColumn(string sField, string sHeader, bool bVisible)
        {
            // Only BoundFields whose DataField equals sField change. A field missing from the grid
            // changes nothing, and every duplicate match is changed.
            foreach (DataControlField f in grdBJLR.Columns)
            {
                BoundField b = f as BoundField;
                if (b == null || !b.DataField.Equals(sField)) continue;
                b.HeaderText = sHeader;
                b.Visible = bVisible;
            }
        }

        /// <summary>The group of a line under the grouping mode: its key (sorting) and its name.</summary>
        private static string[] GetGroup(string sHZFS, DataRow dr, string sTBJCLID, string sLBJCLID)
        {
            // Names read "id|name" only for a non-empty id. Lines without a catalogue share the
            // empty key and a blank name.
            string sCPML = dr["XLXSCPML_CPMLID"].ToString().Trim();
            string sCPMLMC = sCPML.Equals("") ? "" : sCPML + "|" + dr["XLXSCPML_CPMLMC"].ToString().Trim();
            string sCPYT = dr["XLXHB_CPYT"].ToString().Trim();
            string sCPYTMC = sCPYT.Equals("") ? "" : sCPYT + "|" + dr["XLCPYT_CPYTMC"].ToString().Trim();
            bool bWG = dr["XLXSBJDMX_WGCPBZ"].ToString().Trim().Equals("Y");
            switch (sHZFS)
            {
                // Mode 2 groups by product use alone.
                case "2":
                    return new[] { sCPYT, sCPYTMC };
                case "3":
                    string sDTCL = dr["XLXHB_DTCLID"].ToString().Trim();
                    // A line goes to 铜产品 when XLXHB_DTCLID equals sTBJCLID, to 铝产品 when it equals
                    // sLBJCLID, else to 其他产品. An empty DTCLID never matches, even when both IDs
                    // are empty.
                    string sTL = !sDTCL.Equals("") && sDTCL.Equals(sTBJCLID) ? "铜产品" : !sDTCL.Equals("") && sDTCL.Equals(sLBJCLID) ? "铝产品" : "其他产品";
                    // For example, use "A" with a matching copper ID gives the key "A|铜产品". The
                    // name is trimmed, so an empty use leaves just the label.
                    return new[] { sCPYT + "|" + sTL, (sCPYTMC + " " + sTL).Trim() };
                case "4":
                    // Mode 4 collects all bought-in lines (WGCPBZ = Y) under the key "~WG". Other
                    // lines group by catalogue.
                    return bWG ? new[] { "~WG", "外购产品" } : new[] { sCPML, sCPMLMC };
                case "5":
                    // Mode 5 groups by FBH and catalogue together.
                    string sFBH = dr["XLXSBJDMX_FBH"].ToString().Trim();
                    return new[] { sFBH + "|" + sCPML, (sFBH + " " + sCPMLMC).Trim() };
                // Mode 1 and any unrecognised mode group by product catalogue.
                default:
                    return new[] { sCPML, sCPMLMC };
            }
        }

        /// <summary>The rows shown: per group its lines (XSMX) and subtotal, then the bought-in subtotal (WGXJ) and the total.</summary>
        private DataTable GetTable()
        {
            // Text columns come first, then numeric columns typed double, which AddTo's casts rely
            // on.
            DataTable dt = new DataTable();
            foreach (string c in new[] { "HZMC", "XLXSBJDMX_XH", "XLXSBJDMX_BJCP", "XLXSBJDMX_XLXHID", "XLXSBJDMX_XLGGID", "XLXSBJDMX_DYDJID", "XLXSBJDMX_JLDW" })
                dt.Columns.Add(c, typeof(string));
            foreach (string c in new[] { "BJSL", "CPBJ", "BJJE", "JGBBJ", "JGBBJJE", "JGBBJJCE", "JGBBJJCL", "CLCBJE", "BJDHQCLCBJE", "CLCBJCL" })
                dt.Columns.Add(c, typeof(double));
            string sBJDID = PageParam.GetRTrimString("BJDID");
            // Without a quote ID, the result is an empty table with no total row.
            if (sBJDID.Equals("")) return dt;

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select XLXSBJFL_TBJCLID, XLXSBJFL_LBJCLID from XLXSBJD left join XLXSBJFL on XLXSBJFL_BJFLID = XLXSBJD_BJFLID where XLXSBJD_BJDID = :pBJDID");
            sql.ParamByName("pBJDID").Value = sBJDID;
            DataSet dsFL = db.OpenDataSet(sql);
            // With no category row, both IDs are empty, so mode 3 puts every line under 其他产品.
            string sTBJCLID = dsFL.Tables[0].Rows.Count > 0 ? dsFL.Tables[0].Rows[0]["XLXSBJFL_TBJCLID"].ToString().Trim() : "";
            string sLBJCLID = dsFL.Tables[0].Rows.Count > 0 ? dsFL.Tables[0].Rows[0]["XLXSBJFL_LBJCLID"].ToString().Trim() : "";

            sql.Clear();
            sql.Add("select XLXSBJDMX_XH, XLXSBJDMX_BJCP, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, XLXSBJDMX_DYDJID, XLXSBJDMX_JLDW, ");
            // isnull turns missing quantities and prices into 0 before they are converted below.
            sql.Add("       isnull(XLXSBJDMX_BJSL,0) as XLXSBJDMX_BJSL, isnull(XLXSBJDMX_CPBJ,0) as XLXSBJDMX_CPBJ, isnull(XLXSBJDMX_BJJE,0) as XLXSBJDMX_BJJE, ");
            sql.Add("       isnull(XLXSBJDMX_JGBBJ,0) as XLXSBJDMX_JGBBJ, isnull(XLXSBJDMX_CLCB,0) as XLXSBJDMX_CLCB, isnull(XLXSBJDMX_BJDHQCLCB,0) as XLXSBJDMX_BJDHQCLCB, ");
            sql.Add("       XLXSBJDMX_WGCPBZ, XLXSBJDMX_FBH, XLXSCPML_CPMLID, XLXSCPML_CPMLMC, XLXHB_CPYT, XLCPYT_CPYTMC, XLXHB_DTCLID ");
            sql.Add("  from XLXSBJDMX ");
            sql.Add("  left join XLXHB on XLXHB_XLXHID = XLXSBJDMX_XLXHID ");
            sql.Add("  left join XLCPYT on XLCPYT_CPYT = XLXHB_CPYT ");
            // Product catalogue of the line's model at its voltage, else of the model.
            sql.Add("  left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ') ");
            sql.Add("  left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' ' ");
            // A blank or missing voltage-specific catalogue falls back to the model's catalogue
            // under the blank voltage ' '.
            sql.Add("  left join XLXSCPML on XLXSCPML_CPMLID = case when isnull(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then isnull(XHMLB.XLXSBJXHML_CPMLID,' ') else XHMLA.XLXSBJXHML_CPMLID end ");
            sql.Add(" where XLXSBJDMX_BJDID = :pBJDID ");
            if (!PageParam.GetRTrimString("XHList").Equals(""))
                sql.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", PageParam.GetRTrimString("XHList")));
            // This order fixes each line's index i, which HZPX keeps within a group.
            sql.Add(" order by XLXSBJDMX_XSSX, XLXSBJDMX_XH ");
            sql.ParamByName("pBJDID").Value = sBJDID;
            DataTable dtMX = db.OpenDataSet(sql).Tables[0];

            string sHZFS = CurQueryEntity.FieldByName("HZFS").Value.Trim();
            // Only the text TRUE, in any case, switches a flag on. Anything else, empty included,
            // is false.
            bool bXSMX = CurQueryEntity.FieldByName("XSMX").Value.Trim().ToUpper().Equals("TRUE");
            bool bXSXJ = CurQueryEntity.FieldByName("XSXJ").Value.Trim().ToUpper().Equals("TRUE");
            bool bWGXJ = CurQueryEntity.FieldByName("WGXJ").Value.Trim().ToUpper().Equals("TRUE");
            // The lines in the order of their groups (first line of a group first), keeping the quote's order within.
            DataView dv = dtMX.DefaultView;
            dtMX.Columns.Add("HZKEY", typeof(string));
            dtMX.Columns.Add("HZMC", typeof(string));
            dtMX.Columns.Add("HZPX", typeof(int));
            System.Collections.Generic.Dictionary<string, int> dicPX = new System.Collections.Generic.Dictionary<string, int>();
            for (int i = 0; i < dtMX.Rows.Count; i++)
            {
                string[] hz = GetGroup(sHZFS, dtMX.Rows[i], sTBJCLID, sLBJCLID);
                dtMX.Rows[i]["HZKEY"] = hz[0];
                dtMX.Rows[i]["HZMC"] = hz[1];
                if (!dicPX.ContainsKey(hz[0])) dicPX.Add(hz[0], dicPX.Count);
                // Rank is the group's order of first appearance. Groups A,B,A at rows 0,1,2 give
                // 0, 100001 and 2, which sort to 0, 2, 100001, keeping A's lines together in quote
                // order. This holds while there are fewer than 100000 lines.
                dtMX.Rows[i]["HZPX"] = dicPX[hz[0]] * 100000 + i;
            }
            // Sorting the DefaultView changes only the loop's order, not dtMX's rows.
            dv.Sort = "HZPX";

            // These rows are created but not yet added to dt. They are added at the end, after the
            // groups.
            DataRow drHZ = null, drWG = NewSumRow(dt, "外购小计"), drHJ = NewSumRow(dt, "合计");
            string sKey = null;
            foreach (DataRowView r in dv)
            {
                if (sKey == null || !sKey.Equals(r["HZKEY"].ToString()))
                {
                    // A group's subtotal is shown when details are hidden, where it is the group's
                    // only row, or when XSXJ is set.
                    if (drHZ != null) AddSumRow(dt, drHZ, !bXSMX || bXSXJ);
                    sKey = r["HZKEY"].ToString();
                    drHZ = NewSumRow(dt, bXSMX ? r["HZMC"].ToString() + "(小计)" : r["HZMC"].ToString());
                }
                DataRow drMX = dt.NewRow();
                drMX["HZMC"] = r["HZMC"];
                foreach (string c in new[] { "XLXSBJDMX_BJCP", "XLXSBJDMX_XLXHID", "XLXSBJDMX_XLGGID", "XLXSBJDMX_DYDJID", "XLXSBJDMX_JLDW" })
                    drMX[c] = r[c].ToString().Trim();
                // The line number passes through a number conversion before it is stored as text.
                drMX["XLXSBJDMX_XH"] = CMISproConvert.StrToFloat(r["XLXSBJDMX_XH"].ToString()).ToString();
                double dBJSL = CMISproConvert.StrToFloat(r["XLXSBJDMX_BJSL"].ToString());
                drMX["BJSL"] = dBJSL;
                drMX["CPBJ"] = CMISproConvert.StrToFloat(r["XLXSBJDMX_CPBJ"].ToString());
                drMX["BJJE"] = CMISproConvert.StrToFloat(r["XLXSBJDMX_BJJE"].ToString());
                drMX["JGBBJ"] = CMISproConvert.StrToFloat(r["XLXSBJDMX_JGBBJ"].ToString());
                // Table-price and material amounts are unit price times quantity, rounded to 2
                // places. The quoted amount BJJE is taken as stored.
                drMX["JGBBJJE"] = NumberUtils.RoundX(CMISproConvert.StrToFloat(r["XLXSBJDMX_JGBBJ"].ToString()) * dBJSL, 2);
                drMX["CLCBJE"] = NumberUtils.RoundX(CMISproConvert.StrToFloat(r["XLXSBJDMX_CLCB"].ToString()) * dBJSL, 2);
                drMX["BJDHQCLCBJE"] = NumberUtils.RoundX(CMISproConvert.StrToFloat(r["XLXSBJDMX_BJDHQCLCB"].ToString()) * dBJSL, 2);
                SetDifference(drMX);
                // Every line feeds its group and the total even when details are hidden.
                if (bXSMX) dt.Rows.Add(drMX);
                AddTo(drHZ, drMX);
                AddTo(drHJ, drMX);
                if (r["XLXSBJDMX_WGCPBZ"].ToString().Trim().Equals("Y")) AddTo(drWG, drMX);
            }
            // The last group is closed here, since no key change follows it.
            if (drHZ != null) AddSumRow(dt, drHZ, !bXSMX || bXSXJ);
            // When requested, the bought-in row is shown even if no bought-in lines exist, with
            // zero amounts.
            if (bWGXJ) AddSumRow(dt, drWG, true);
            // The total row appears only when the quote had lines.
            if (dtMX.Rows.Count > 0) AddSumRow(dt, drHJ, true);
            return dt;
        }

        /// <summary>
        /// Only the summed columns start at 0.0. Unit-price columns stay empty in sum rows.
        /// </summary>
        private static DataRow NewSumRow(DataTable dt, string sName)
        {
            DataRow dr = dt.NewRow();
            dr["HZMC"] = sName;
            foreach (string c in new[] { "BJSL", "BJJE", "JGBBJJE", "CLCBJE", "BJDHQCLCBJE" }) dr[c] = 0.0;
            return dr;
        }

        private static void AddTo(DataRow drSum, DataRow drMX)
        {
            foreach (string c in new[] { "BJSL", "BJJE", "JGBBJJE", "CLCBJE", "BJDHQCLCBJE" })
                drSum[c] = (double)drSum[c] + (double)drMX[c];
        }

        private void AddSumRow(DataTable dt, DataRow dr, bool bShow)
        {
            if (!bShow) return;
            // Sum-row rates come from the summed amounts, not from adding line rates.
            SetDifference(dr);
            dt.Rows.Add(dr);
        }

        /// <summary>
        /// The difference of the quoted amount to the table-price amount and its rate (JCLLX: 1 on
        /// the quoted amount, 2 below the table price, 3 table price on the quoted amount, 4 above
        /// the table price), and the material rate (LJJCLLX: 1 on the material cost, 2 and 3 on
        /// the quote-time material cost over the quoted amount and over that cost, 4 that cost on
        /// the quoted amount), as the quote's lines compute them.
        /// </summary>
        private void SetDifference(DataRow dr)
        {
            // For example, with JCLLX 1, BJJE 110 and JGBBJJE 100, the difference is 10 and the
            // rate 9.09. With JCLLX 3, the difference stays 0 and the rate is 90.91.
            double dBJJE = (double)dr["BJJE"], dJGBBJJE = (double)dr["JGBBJJE"], dCLCBJE = (double)dr["CLCBJE"], dBJDHQ = (double)dr["BJDHQCLCBJE"];
            // JCLLX and LJJCLLX are read from the page parameters on every row. An unrecognised
            // mode leaves the matching values at 0.
            string sJCLLX = PageParam.GetRTrimString("JCLLX");
            double dJCE = 0, dJCL = 0;
            if (sJCLLX.Equals("1") || sJCLLX.Equals("4")) dJCE = dBJJE - dJGBBJJE;
            else if (sJCLLX.Equals("2")) dJCE = dJGBBJJE - dBJJE;
            // A zero divisor skips the rate, leaving 0.
            if (sJCLLX.Equals("1") && dBJJE != 0) dJCL = dJCE * 100 / dBJJE;
            else if ((sJCLLX.Equals("2") || sJCLLX.Equals("4")) && dJGBBJJE != 0) dJCL = dJCE * 100 / dJGBBJJE;
            else if (sJCLLX.Equals("3") && dBJJE != 0) dJCL = dJGBBJJE * 100 / dBJJE;
            string sLJJCLLX = PageParam.GetRTrimString("LJJCLLX");
            double dLJJCL = 0;
            // For example, with LJJCLLX 2, BJJE 110 and BJDHQCLCBJE 88, the rate is 22 × 100 / 110
            // = 20.
            if (sLJJCLLX.Equals("1") && dBJJE != 0) dLJJCL = (dBJJE - dCLCBJE) * 100 / dBJJE;
            else if (sLJJCLLX.Equals("2") && dBJJE != 0) dLJJCL = (dBJJE - dBJDHQ) * 100 / dBJJE;
            else if (sLJJCLLX.Equals("3") && dBJDHQ != 0) dLJJCL = (dBJJE - dBJDHQ) * 100 / dBJDHQ;
            else if (sLJJCLLX.Equals("4") && dBJJE != 0) dLJJCL = dBJDHQ * 100 / dBJJE;
            // All three results are rounded to 2 places after computing from unrounded amounts.
            dr["JGBBJJCE"] = NumberUtils.RoundX(dJCE, 2);
            dr["JGBBJJCL"] = NumberUtils.RoundX(dJCL, 2);
            dr["CLCBJCL"] = NumberUtils.RoundX(dLJJCL, 2);
        }
    }
}
