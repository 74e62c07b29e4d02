/*
 * Shows a read-only cost breakdown for one quoted product. Page_Load configures the page, switches
 * off every toolbar action and runs the standard query on the first request. Both the query
 * handler and the paging handler first set a base SQL that returns no rows, let the base class
 * run, and then call BindTable. BindTable builds the real rows in memory with GetTable. GetTable
 * reads the product keys, price table id, quote date and HSBZ flag from PageParam, loads the
 * product's material-list row and prices each material column of that row.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 成本追溯: the material cost build-up of one quoted product (XLXHID, XLGGID, XLBZID,
    /// DYDJID) with the prices of the quote's price table, or of the market at the quote date.
    /// Opened without a product it shows an empty list.
    /// </summary>
    public class XLBJD_CBZSList : SingleGridBase
    {
        protected gtGridView grdContentGrid;

        /// <summary>
        /// Its EntityTable SQL is overwritten before every base query. It also performs both grid
        /// binds in BindTable.
        /// </summary>
        private QuoteMaterialEntity entity = new QuoteMaterialEntity();
        public MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)base.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860044;
            this.UMName = "成本追溯";
            this.CurMaster = this.Master;
            this.ModuleGV = this.grdContentGrid;
            this.CurEntity = this.entity;
            this.PageWidth = 700;
            this.PageHeight = 500;

            // Every toolbar action is switched off, so the grid only displays the rows computed by
            // GetTable.
            Master.EnableQueryBtn = false;
            Master.EnableAttachBtn = false;
            this.Master.EnableNewBtn = false;
            this.Master.EnableViewBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;

            base.InitPage();

            // A client double-click on a row returns false, so it opens nothing.
            this.ModuleGV.OnClientDblClick = "return false;";

            // The query runs directly only on the first request. Later page changes rebind through
            // the paging handler.
            if (!this.IsPostBack)
                this.Master_OnStandardQuery(null, null);
            // This runs on every request after any binding, so the CLJG price column always uses
            // the XLBJDUtils.BJCLPriceDecimal places.
            this.grdContentGrid.FindColumnExByFieldName("CLJG").NumberDecimalPlace = XLBJDUtils.BJCLPriceDecimal;
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The base query returns no rows; the grid shows the table built by GetTable.
            this.entity.EntityTable.QuerySelSql = "select 1 from XLXSCLQD where 1<>1";
            // The base handler runs against the empty SQL set above. BindTable then supplies the
            // rows that are actually shown.
            base.Master_OnStandardQuery(sender, e);
            BindTable();
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The empty SQL is set again before paging, so the base handler never reads real
            // XLXSCLQD rows.
            this.entity.EntityTable.QuerySelSql = "select 1 from XLXSCLQD where 1<>1";
            base.moduleGV_PageIndexChanging(sender, e);
            // Clears any row selection carried over from the previous page.
            this.grdContentGrid.SelectedIndex = -1;
            BindTable();
        }

        private void BindTable()
        {
            // GetTable runs fresh database queries on every bind. Nothing is cached between
            // requests.
            DataTable dt = GetTable();
            // The session-based bind comes first, then the overload with dt and its row count.
            // Finally dt is set as the grid's DataSource.
            this.entity.GridDataBind(this.grdContentGrid, this.tSession);
            this.entity.GridDataBind(this.grdContentGrid, dt, dt.Rows.Count);
            this.grdContentGrid.DataSource = dt;
        }

        /// <summary>
        /// One row per material column of the product's material list: quantity, loss rate and
        /// price ratio from XLXSCLQD, the price from XLXSCLHQ (the quote's price table when given,
        /// else the default table valid at the quote date), and the cost
        /// quantity * price * (1 + loss% / 100) * ratio, as XLBJDUtils.GetCLCB adds it up.
        /// </summary>
        private DataTable GetTable()
        {
            // The schema is built before any early return, so the grid gets the same columns
            // whether the table ends up empty or filled.
            DataTable dt = new DataTable();
            dt.Columns.Add("XLJGCZBLM_CLQDL");
            dt.Columns.Add("XLJGCZBLM_BJCLID");
            dt.Columns.Add("XLXSBJCL_BJCLMC");
            dt.Columns.Add("CLJG", typeof(double));
            dt.Columns.Add("CLSL", typeof(double));
            dt.Columns.Add("SHL", typeof(double));
            dt.Columns.Add("CLJGBL", typeof(double));
            dt.Columns.Add("CLCB", typeof(double));

            string sXLXHID = PageParam.GetRTrimString("XLXHID");
            string sXLGGID = PageParam.GetRTrimString("XLGGID");
            string sXLBZID = PageParam.GetRTrimString("XLBZID");
            string sDYDJID = PageParam.GetRTrimString("DYDJID");
            string sJGBID = PageParam.GetRTrimString("JGBID");
            string sBJRQ = PageParam.GetRTrimString("BJRQ");
            // Any HSBZ value other than exactly "N", including an empty one, selects the HSJG
            // price column below. Only "N" selects WSJG.
            bool bHSBZ = !PageParam.GetRTrimString("HSBZ").Equals("N");
            // Only the model id is tested. Empty spec, standard or voltage ids still run the
            // lookup.
            if (sXLXHID.Equals(""))
                return dt;

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder Q = new SqlBuilder(db);
            Q.Clear();
            Q.Add("select * from XLXSCLQD");
            Q.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            // Only the material-list row whose WPID is 'ZZZZ' is read.
            Q.Add("   and XLXSCLQD_WPID='ZZZZ'");
            Q.ParamByName("pXLXHID").Value = sXLXHID;
            Q.ParamByName("pXLGGID").Value = sXLGGID;
            Q.ParamByName("pXLBZID").Value = sXLBZID;
            // An empty voltage id is matched as a single space.
            Q.ParamByName("pDYDJID").Value = sDYDJID.Equals("") ? " " : sDYDJID;
            DataSet dsCLQD = db.OpenDataSet(Q);
            // Without a material-list row there is nothing to price, so the empty table is
            // returned.
            if (dsCLQD.Tables[0].Rows.Count == 0)
                return dt;
            // When several rows match, only the first one is used.
            DataRow rCLQD = dsCLQD.Tables[0].Rows[0];

            Q.Clear();
            Q.Add("select XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,XLXSBJCL_BJCLMC,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG");
            Q.Add(" from XLJGCZBLM");
            Q.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
            // With a price table id, each material is joined to its row in that table. Without
            // one, the date-based lookup in the else branch is used.
            if (!sJGBID.Equals(""))
            {
                Q.Add(" left join XLXSCLHQ on XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID and XLXSCLHQ_JGBID=:pJGBID");
                Q.ParamByName("pJGBID").Value = sJGBID;
            }
            else
            {
                // Subquery a finds, for each material, the latest YXQS among the 'ZZZZZZZZ' rows
                // that are valid on the date. The next join then takes the row with that start
                // date. Example: two valid rows starting at S1 and at a later S2 give maxYXQS S2,
                // so the S2 price is used.
                Q.Add(" left join (select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS) as maxYXQS from XLXSCLHQ");
                Q.Add("   where XLXSCLHQ_JGBID='ZZZZZZZZ' and XLXSCLHQ_YXQS<=:pRQ and (XLXSCLHQ_YXQZ is null or XLXSCLHQ_YXQZ>=:pRQ)");
                Q.Add("   group by XLXSCLHQ_BJCLID) a on BJCLID=XLJGCZBLM_BJCLID");
                Q.Add(" left join XLXSCLHQ on XLXSCLHQ_JGBID='ZZZZZZZZ' and XLXSCLHQ_BJCLID=BJCLID and XLXSCLHQ_YXQS=maxYXQS");
                // An empty quote date falls back to today's short date string. The same :pRQ
                // serves both date conditions.
                Q.ParamByName("pRQ").Value = sBJRQ.Equals("") ? DateTime.Now.ToShortDateString() : sBJRQ;
            }
            Q.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID");
            // Rows with an empty or null CLQDL are dropped, so every result row names a
            // material-list column.
            Q.Add("   and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
            Q.Add(" order by XLJGCZBLM_CLQDL");
            // The material-list row links to the composition rows through its JGCZBID and
            // JGCZBBBID, both trimmed.
            Q.ParamByName("pJGCZBID").Value = rCLQD["XLXSCLQD_JGCZBID"].ToString().Trim();
            Q.ParamByName("pJGCZBBBID").Value = rCLQD["XLXSCLQD_JGCZBBBID"].ToString().Trim();
            DataSet dsCL = db.OpenDataSet(Q);

            foreach (DataRow r in dsCL.Tables[0].Rows)
            {
                // "第07列" names the fields SL07, SHL07 and CLJGBL07 of the material list row.
                string sCLQDL = r["XLJGCZBLM_CLQDL"].ToString().Trim();
                string sCol = sCLQDL.Replace("第", "").Replace("列", "");
                // A label whose SL column does not exist in XLXSCLQD is skipped, so an unknown
                // label adds no row instead of throwing on the column lookup.
                if (!dsCLQD.Tables[0].Columns.Contains("XLXSCLQD_SL" + sCol))
                    continue;
                // Without a matching price row the price column is null, so ToString hands an
                // empty string to StrToFloat.
                double dCLJG = CMISproConvert.StrToFloat(r[bHSBZ ? "XLXSCLHQ_HSJG" : "XLXSCLHQ_WSJG"].ToString());
                double dCLSL = CMISproConvert.StrToFloat(rCLQD["XLXSCLQD_SL" + sCol].ToString());
                double dSHL = CMISproConvert.StrToFloat(rCLQD["XLXSCLQD_SHL" + sCol].ToString());
                double dCLJGBL = CMISproConvert.StrToFloat(rCLQD["XLXSCLQD_CLJGBL" + sCol].ToString());
                // Example: quantity 2, price 50, loss rate 3 and ratio 1 give 2 * 50 * 1.03 * 1 =
                // 103.
                dt.Rows.Add(sCLQDL, r["XLJGCZBLM_BJCLID"].ToString().Trim(), r["XLXSBJCL_BJCLMC"].ToString().Trim(),
                    dCLJG, dCLSL, dSHL, dCLJGBL, dCLSL * dCLJG * (1 + dSHL / 100) * dCLJGBL);
            }
            return dt;
        }
    }
}
