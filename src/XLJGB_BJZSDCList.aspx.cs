/*
 * Serves a page that lists the detail rows of one JGBID, taken from the page parameter, with base
 * price, optional TZYZ values, list price and optional per-material quantity, price and cost
 * columns, and exports the same data to an .xlsx workbook. GetSQLDataSet assembles one SQL select
 * in step with matching DataTable and grid columns, following four "True"/other flags held in the
 * query entity. It then computes the material values row by row in code and removes material
 * groups that have no nonzero quantity. The query, paging, refresh and report hooks all go through
 * it. btnSJDC_Click repeats that build with captions kept in a header dictionary, adds cell
 * formulas from GetBJJSGS and GetLMZF, and sends the workbook through a hidden iframe. Lookup
 * dictionaries in fields are shared by both builders: names and the column map load once per page
 * instance, while market prices and visibility flags are rebuilt on every call.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data;

using static BraraRia.CableSalesQuote.Mac;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.MISPROAS;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Read-only list and export page built on SingleGridBase. Its data never comes from the
    /// entity's own query; it always comes from the table assembled in code.
    /// </summary>
    public class XLJGB_BJZSDCList : SingleGridBase
    {
        protected Table CustomButton;
        protected gtToolButton btnSJDC;
        protected gtButton btnRefresh;
        /// <summary>
        /// The single grid the page works on. Its first five columns are kept between builds, and
        /// every column after them is added and removed at run time by GetSQLDataSet.
        /// </summary>
        protected gtGridView grdXLJGBMX;

        /// <summary>
        /// Set as CurEntity in Page_Load. Before each standard or paging query its select is
        /// replaced by one that returns no rows.
        /// </summary>
        private CableStructureDetail entity = new CableStructureDetail();
        /// <summary>
        /// Holds the four flags ZSBJZC, HSBZ, XSCLCB and ZSJJZC, which both builders read as text
        /// and compare against "True" or "TRUE".
        /// </summary>
        private QuoteDisplayFields queryentity = new QuoteDisplayFields();

        /// <summary>
        /// TZYZ id to its XLXSTZYZ_YZMC name, filled only by InitDic, which also uses its emptiness
        /// as the load-once guard.
        /// </summary>
        Dictionary<string, string> dicJGBTJYZ = new Dictionary<string, string>();
        /// <summary>
        /// Normalized price-material id to its display name, collected from the column map; each
        /// key produces one group of quantity/price/cost columns. It is never cleared, so within
        /// one page instance it only grows.
        /// </summary>
        Dictionary<string, string> dicBJCL = new Dictionary<string, string>();
        /// <summary>
        /// Per price-material flag rebuilt on every build: each id starts at "N" and turns "Y" once
        /// any row has a nonzero quantity for it; groups still at "N" have their columns removed.
        /// </summary>
        Dictionary<string, string> dicBJCL_Visible = new Dictionary<string, string>();
        /// <summary>
        /// Price materials whose BJHQ is "2", mapped to "priceMaterialId|materialId" from the first
        /// row seen. Its emptiness decides whether the column-map query runs again.
        /// </summary>
        Dictionary<string, string> dicBJCL_WL = new Dictionary<string, string>();
        /// <summary>
        /// Key "JGCZBID|nn" (nn is a two-digit XLXSCLQD column) mapped either to a plain
        /// price-material id or to "priceMaterialId|materialId"; the presence of "|" later picks
        /// the pricing path.
        /// </summary>
        Dictionary<string, string> dicCZBLMCL = new Dictionary<string, string>();
        /// <summary>
        /// Normalized actual-material id to "name spec", loaded only while empty.
        /// </summary>
        Dictionary<string, string> dicCLWL = new Dictionary<string, string>();
        /// <summary>
        /// Market price per normalized price-material id for the current JGBID, holding the
        /// tax-inclusive or tax-exclusive price per HSBZ; cleared on every build.
        /// </summary>
        Dictionary<string, double> dicCLHQ = new Dictionary<string, double>();
        /// <summary>
        /// Market price per normalized actual-material id: prices tied to JGBID when those apply,
        /// otherwise undated-table defaults valid today; cleared on every build.
        /// </summary>
        Dictionary<string, double> dicWLHQ = new Dictionary<string, double>();

        #region  关键方法
        /// <summary>
        /// Configures the base page on every request, seeds the query flags only on the first
        /// request, and then runs the first query itself so the grid opens already filled.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860001;
            UMName = "表价追溯导出";
            CurMaster = Master;

            // The base class works through ModuleGV, CurEntity and CurQueryEntity, which point at
            // this page's grid and entities.
            ModuleGV = grdXLJGBMX;
            CurEntity = entity;
            CurQueryEntity = queryentity;

            PageHeight = 600;
            PageWidth = 1000;

            sQueryURLTarget = "XLJGB_BJZSDCQuery.aspx";

            // All five key names are columns of the DataTable built by GetSQLDataSet, so grid rows
            // can carry them as data keys.
            DataKeyNames = new string[] { "XLXSJGBMX_XLXHID", "XLXSJGBMX_XLGGID", "XLXSJGBMX_XLBZID", "XLXSJGBMX_DYDJID", "XLXSJGBMX_XH" };

            // New, copy, view, edit, delete and attachment actions are all switched off; the page
            // only lists and exports.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableAttachBtn = false;


            // First-request defaults switch on the TZYZ columns, tax-inclusive prices, cost
            // columns and material columns. Postbacks leave whatever values are current untouched.
            if (!IsPostBack)
            {
                CurQueryEntity.FieldByName("ZSBJZC").Value = "True";
                CurQueryEntity.FieldByName("HSBZ").Value = "True";
                CurQueryEntity.FieldByName("XSCLCB").Value = "True";
                CurQueryEntity.FieldByName("ZSJJZC").Value = "True";
            }

            InitPage();
            // Double-clicking a row does nothing on the client.
            ModuleGV.OnClientDblClick = "return false;";

            if (!IsPostBack)
            {
                // Running the standard query on first load means the grid is filled without the
                // user submitting conditions first.
                Master_OnStandardQuery(null, null); // 状态查询
            }

        }

        /// <summary>
        /// Lets the base class run its query steps against an empty-result statement, then binds
        /// the table built in code, which is where every shown row comes from.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition(); //根据查询条件重置视图
            // 1<>1 is never true, so the entity's own select yields no rows and cannot compete
            // with the built table.
            entity.EntityTable.QuerySelSql = "select top 1 XLXSJGBMX_JGBID  from XLXSJGBMX where 1<>1";
            base.Master_OnStandardQuery(sender, e);

            // GetSQLDataSet also rebuilds the grid's dynamic columns, so it has to run before the
            // grid is bound.
            DataSet dsResult = GetSQLDataSet();
            entity.GridDataBind(grdXLJGBMX, tSession);
            // Binds the built table, passing its own row count as the total.
            entity.GridDataBind(grdXLJGBMX, dsResult.Tables[0], dsResult.Tables[0].Rows.Count);
            grdXLJGBMX.DataSource = dsResult;
        }
        /// <summary>
        /// Paging goes through the same empty-statement trick and rebuild as the standard query, so
        /// columns and data are regenerated for every page change.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = "select top 1 XLXSJGBMX_JGBID  from XLXSJGBMX where 1<>1";

            // Clearing the selection first means no row stays selected after the page changes.
            grdXLJGBMX.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
            DataSet dsResult = GetSQLDataSet();
            
            entity.GridDataBind(grdXLJGBMX, tSession);
            entity.GridDataBind(grdXLJGBMX, dsResult.Tables[0], dsResult.Tables[0].Rows.Count);            
            grdXLJGBMX.DataSource = dsResult;
        }
        /// <summary>
        /// Registers a freshly built table under the report data set name CX_XLXSJGBMX_BJZS before
        /// the base adds its own sets.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            DataSet dsRow = GetSQLDataSet();
            AddUserReportDataSet("CX_XLXSJGBMX_BJZS", dsRow);
            base.ReportRecordSetAdd();
        }
        protected override void ReportDataSetAdd()
        {
            // Rebuilding here also rebuilds the grid columns. The loop below therefore sees
            // exactly the columns left after the visibility pass and the 450-column cap.
            DataSet dsRow = GetSQLDataSet();
            for (int i = 0; i < grdXLJGBMX.Columns.Count; i++)
            {
                // Each column is read as a BoundField; every column AddColumn creates is one. Each
                // field is registered with type "S" and the grid header as caption.
                string sFieldName = ((BoundField)grdXLJGBMX.Columns[i]).DataField.Trim();
                string sCaption = grdXLJGBMX.Columns[i].HeaderText;
                AddUserReportField("CX_XLXSJGBMX_BJZS", sFieldName, sCaption, "S");
            }
            base.ReportDataSetAdd();
        }

        #endregion

        #region  
        /// <summary>
        /// Builds the shown table and the grid's dynamic columns together. Select items are
        /// appended to a StringBuilder in step with typed DataTable columns and grid columns, and
        /// flag checks decide which groups exist. Material quantities, prices and costs are
        /// computed in code per row, and groups without a nonzero quantity are dropped at the end.
        /// Rows are copied value by value from the query result into the new table.
        /// </summary>
        private DataSet GetSQLDataSet(){
            MacLog.TraceFormat(string.Format("GetSQLDataSet-Begin"));
            bool bIsCBVisible = false;
            // An exact, case-sensitive test, unlike the other flags, which are upper-cased first.
            // It only decides whether cost columns reach the grid; cost values are computed either
            // way.
            if (CurQueryEntity.FieldByName("XSCLCB").Value == "True") { bIsCBVisible = true; }

            //添加数据列之前，将之前的材料明细列删除，因为重作表价追溯需要重新生成。
            while (grdXLJGBMX.Columns.Count > 5) { grdXLJGBMX.Columns.RemoveAt(grdXLJGBMX.Columns.Count - 1); }

            // Only the first five grid columns survive into this point, so every build starts from
            // the same base and adds its columns again.
            DataTable dtNew = new DataTable();
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");

            // 物料材料字典
            Dictionary<string, string> dicBJCLSub = new Dictionary<string, string>();
            // Substitute map from material id to replacement id, read from XLXSBJCLWL rows whose
            // replacement is not '-'. Keys are only trimmed, not normalized, and the first row per
            // id wins.
            SqlBuilder sqlTmp = new SqlBuilder(dberp);
            sqlTmp.Clear();
            sqlTmp.Add(" select XLXSBJCLWL_WLID,XLXSBJCLWL_JGYWLID ");
            sqlTmp.Add(" from XLXSBJCLWL ");
            sqlTmp.Add(" where XLXSBJCLWL_JGYWLID <> '-' ");
            DataSet dsTmp = dberp.OpenDataSet(sqlTmp);
            string sWLID = "-";
            string sSubWLID = "-";
            string sJGCZBID = "";
            string CZBLMCL = "";
            string BJCLMC = "";
            // An empty result just leaves the map empty, and every material then keeps its own id.
            if (dsTmp.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow drTmp in dsTmp.Tables[0].Rows)
                {
                    sWLID = drTmp["XLXSBJCLWL_WLID"].ToString().Trim();
                    sSubWLID = drTmp["XLXSBJCLWL_JGYWLID"].ToString().Trim();
                    if (!dicBJCLSub.ContainsKey(sWLID))
                    {
                        dicBJCLSub.Add(sWLID, sSubWLID);
                    }
                }
            }


            // sqlFlow is reused for each helper query below and finally for the main select; every
            // use starts with Clear so no earlier text or parameter leaks in.
            SqlBuilder sqlFlow = new SqlBuilder(dberp);
            sqlFlow.Clear();
            // sb collects the main select. Select items are appended in the same order as the
            // dtNew columns are added, and FROM is appended only after all of them.
            StringBuilder sb = new StringBuilder();
            // The standard column XLBZ is built in SQL as "id|type name" with rtrim on both parts.
            sb.AppendLine(" select XLXSJGBMX_JGBID,XLXSJGBMX_XH, XLXSJGBMX_XLXHID, XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID, rtrim(XLXSJGBMX_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC) as XLBZ,XLXSJGBMX_DYDJID,");
            // Rows are later copied by name, so every alias read back from the query must equal
            // its dtNew column name.
            dtNew.Columns.Add("XLXSJGBMX_JGBID", System.Type.GetType("System.String"));
            dtNew.Columns.Add("XLXSJGBMX_XH", System.Type.GetType("System.Double"));
            dtNew.Columns.Add("XLXSJGBMX_XLXHID", System.Type.GetType("System.String"));
            dtNew.Columns.Add("XLXSJGBMX_XLGGID", System.Type.GetType("System.String"));
            dtNew.Columns.Add("XLXSJGBMX_XLBZID", System.Type.GetType("System.String"));
            dtNew.Columns.Add("XLBZ", System.Type.GetType("System.String"));
            dtNew.Columns.Add("XLXSJGBMX_DYDJID", System.Type.GetType("System.String"));
            dtNew.Columns.Add("XLXSJGBMX_JJ", System.Type.GetType("System.Double"));
            // The tax flag selects HSJJ or WSJJ under the shared alias XLXSJGBMX_JJ. The same flag
            // later chooses the list price and which market price is kept.
            bool bHSJJ = CurQueryEntity.FieldByName("HSBZ").Value.ToString().Trim().ToUpper().Equals("TRUE");
            if (bHSJJ)
            {
                sb.AppendLine(" XLXSJGBMX_HSJJ as XLXSJGBMX_JJ");
                AddColumn("XLXSJGBMX_JJ", "含税基价", CMISproConvert.StrToInt(GetOption("BJU002"), 5), 80);
            }
            else
            {
                sb.AppendLine(" XLXSJGBMX_WSJJ as XLXSJGBMX_JJ");
                AddColumn("XLXSJGBMX_JJ", "无税基价", CMISproConvert.StrToInt(GetOption("BJU002"), 5), 80);
            }

            // With ZSBJZC on, ten value columns TZYZ_JZ01–TZYZ_JZ10 come from XLXSJGBYZZ0, joined
            // per detail row further down.
            bool bZSBJZC = CurQueryEntity.FieldByName("ZSBJZC").Value.ToString().Trim().ToUpper().Equals("TRUE");
            if (bZSBJZC)
            {

                sb.AppendLine(",XLXSJGBYZZ0_YZZ01 as TZYZ_JZ01 ");
                sb.AppendLine(",XLXSJGBYZZ0_YZZ02 as TZYZ_JZ02 ");
                sb.AppendLine(",XLXSJGBYZZ0_YZZ03 as TZYZ_JZ03 ");
                sb.AppendLine(",XLXSJGBYZZ0_YZZ04 as TZYZ_JZ04 ");
                sb.AppendLine(",XLXSJGBYZZ0_YZZ05 as TZYZ_JZ05 ");
                sb.AppendLine(",XLXSJGBYZZ0_YZZ06 as TZYZ_JZ06 ");
                sb.AppendLine(",XLXSJGBYZZ0_YZZ07 as TZYZ_JZ07 ");
                sb.AppendLine(",XLXSJGBYZZ0_YZZ08 as TZYZ_JZ08 ");
                sb.AppendLine(",XLXSJGBYZZ0_YZZ09 as TZYZ_JZ09 ");
                sb.AppendLine(",XLXSJGBYZZ0_YZZ10 as TZYZ_JZ10 ");
                dtNew.Columns.Add("TZYZ_JZ01", System.Type.GetType("System.Double"));
                dtNew.Columns.Add("TZYZ_JZ02", System.Type.GetType("System.Double"));
                dtNew.Columns.Add("TZYZ_JZ03", System.Type.GetType("System.Double"));
                dtNew.Columns.Add("TZYZ_JZ04", System.Type.GetType("System.Double"));
                dtNew.Columns.Add("TZYZ_JZ05", System.Type.GetType("System.Double"));
                dtNew.Columns.Add("TZYZ_JZ06", System.Type.GetType("System.Double"));
                dtNew.Columns.Add("TZYZ_JZ07", System.Type.GetType("System.Double"));
                dtNew.Columns.Add("TZYZ_JZ08", System.Type.GetType("System.Double"));
                dtNew.Columns.Add("TZYZ_JZ09", System.Type.GetType("System.Double"));
                dtNew.Columns.Add("TZYZ_JZ10", System.Type.GetType("System.Double"));

                // Grid headers come from XLXSTZYZ rows with XLXSTZYZ_MXBH 'JZJ', ordered by
                // XLXSTZYZ_XSXH then id.
                sqlFlow.Clear();
                sqlFlow.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC,XLXSTZYZ_JJFS ");
                sqlFlow.Add("  from XLXSTZYZ");
                sqlFlow.Add(" where XLXSTZYZ_MXBH = 'JZJ' ");
                // With a JGBID, only entries linked to it through XLXSJGBYZ are listed. An empty
                // JGBID lists every 'JZJ' entry.
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                {
                    sqlFlow.Add("  and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID=:pJGBID and XLXSJGBYZ_YZID=XLXSTZYZ_YZID)");
                    sqlFlow.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");
                }
                sqlFlow.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
                DataSet dsCZZ = dberp.OpenDataSet(sqlFlow);
                for (int i = 0; i < dsCZZ.Tables[0].Rows.Count; i++)
                {
                    string sJJFS = dsCZZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
                    // Header suffix by XLXSTZYZ_JJFS: "JJ" gets "(元)", an empty mode gets nothing,
                    // and any other mode gets "(%)". For example, mode "KD" with name N gives the
                    // header "N(%)".
                    string szwFS = sJJFS.Equals("JJ") ? "(元)" : sJJFS.Equals("") ? "" : "(%)";

                    string sTZYZMC = dsCZZ.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + szwFS;
                    // The grid column binds to "TZYZ_" plus the entry id, while the table holds
                    // only TZYZ_JZ01 to TZYZ_JZ10, so data lines up where the id is one of JZ01 to
                    // JZ10.
                    string sTZYZ = "TZYZ_" + dsCZZ.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                    int iNumDecp = XLBJDUtils.JGBYZZDecimal;
                    // Entries of mode "JJ" take their decimal places from option BJU002; all
                    // others keep XLBJDUtils.JGBYZZDecimal.
                    if (sJJFS.Equals("JJ")) iNumDecp = CMISproConvert.StrToInt(GetOption("BJU002"), 2);
                    AddColumn(sTZYZ, sTZYZMC, iNumDecp, 80);
                }
            }

            // The list price follows the same tax flag. Its decimal places are read through the
            // GetOption overload that takes a module id.
            dtNew.Columns.Add("XLXSJGBMX_BJ", System.Type.GetType("System.Double"));
            if (bHSJJ)
            {
                AddColumn("XLXSJGBMX_BJ", "含税表价", CMISproConvert.StrToInt(GetOption(100860000, "BJU002"), 5), 80);
                sb.AppendLine(" ,XLXSJGBMX_HSBJ as XLXSJGBMX_BJ ");
            }
            else
            {
                AddColumn("XLXSJGBMX_BJ", "无税表价", CMISproConvert.StrToInt(GetOption(100860000, "BJU002"), 5), 80);
                sb.AppendLine(" ,XLXSJGBMX_WSBJ as XLXSJGBMX_BJ ");
            }


            // With ZSJJZC on, the build adds the unit, the material weight, JGCZBID, 80 computed
            // quantities and one column group per price material.
            bool bZSJJZC = CurQueryEntity.FieldByName("ZSJJZC").Value.ToString().Trim().ToUpper().Equals("TRUE");
            if (bZSJJZC)
            {
                // The unit text from option BJU003 goes into the SQL as a string literal. A null
                // option becomes empty, and single quotes are doubled so the literal stays closed.
                sb.AppendLine(" ,'" + (GetOption("BJU003") ?? "").Replace("'", "''") + "' as JLDW ");
                dtNew.Columns.Add("JLDW", System.Type.GetType("System.String"));
                AddColumn("JLDW", "计量单位", 80);
                // XLXSCLQD_JGCZBID is read back per row to build dicCZBLMCL keys but gets no table
                // column.
                sb.AppendLine(" ,XLXSCLQD_CLZL,XLXSCLQD_JGCZBID ");
                dtNew.Columns.Add("XLXSCLQD_CLZL", System.Type.GetType("System.Double"));
                AddColumn("XLXSCLQD_CLZL", "材料重量", 3, 80);


                // Decimal places for the cost columns in the grid.
                int iNumDecp = CMISproConvert.StrToInt(GetOption("BJU002"), 2);

                //物料中文名  顺带修正一下。
                if (dicCLWL.Count <= 0)
                {
                    // This query runs only while dicCLWL is empty, so the names are read once per
                    // page instance.
                    sqlFlow.Clear();
                    sqlFlow.Add(" select WL_WLID,WL_MC,WL_GG ");
                    sqlFlow.Add(" from XLXSBJCLWL ");
                    sqlFlow.Add(" left join WL on XLXSBJCLWL_WLID = WL_WLID ");
                    sqlFlow.Add(" where 1=1 ");
                    sqlFlow.Add(" order by XLXSBJCLWL_WLID ");
                    DataSet dsBJCL_WL = dberp.OpenDataSet(sqlFlow);
                    foreach (DataRow drTmp in dsBJCL_WL.Tables[0].Rows)
                    {
                        // Ids are normalized the same way everywhere: trim, then '-' to '_',
                        // full-width brackets to ASCII, then all brackets removed. For example,
                        // "AB-1（C）" becomes "AB_1C". Lookups across the dictionaries only match
                        // because of this, and price-material ids also become unquoted SQL aliases
                        // below.
                        sWLID = drTmp["WL_WLID"].ToString().Trim().Replace("-", "_").Replace("（", "(").Replace("）", ")").Replace(")", "").Replace("(", "");
                        // The display text is the name and the spec joined by one space.
                        string sWLMC = drTmp["WL_MC"].ToString().Trim() + " " + drTmp["WL_GG"].ToString().Trim();
                        if (!dicCLWL.ContainsKey(sWLID))
                        {
                            dicCLWL.Add(sWLID, sWLMC);
                        }
                    }
                }

                //材料行情价 拿来做准备。
                dicCLHQ.Clear();
                // Price-material market prices for this JGBID. The first row per normalized id
                // wins, and the tax flag decides which of the two prices is stored.
                sqlFlow.Clear();
                sqlFlow.Add(" select XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG from XLXSCLHQ where XLXSCLHQ_JGBID=:pJGBID ");
                sqlFlow.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");
                DataSet dsCLHQ = dberp.OpenDataSet(sqlFlow);
                foreach (DataRow drCLHQ in dsCLHQ.Tables[0].Rows)
                {
                    sWLID = drCLHQ["XLXSCLHQ_BJCLID"].ToString().Trim().Replace("-", "_").Replace("（", "(").Replace("）", ")").Replace(")", "").Replace("(", "");
                    double dbHSHQ = CMISproConvert.StrToFloat(drCLHQ["XLXSCLHQ_HSJG"].ToString().Trim());
                    double dbWSHQ = CMISproConvert.StrToFloat(drCLHQ["XLXSCLHQ_WSJG"].ToString().Trim());
                    if (!dicCLHQ.ContainsKey(sWLID))
                    {
                        if (bHSJJ) dicCLHQ.Add(sWLID, dbHSHQ);
                        else dicCLHQ.Add(sWLID, dbWSHQ);
                    }
                }

                //物料行情价
                dicWLHQ.Clear();
                //获得计价方案中按计价方案来计价时，调用物料的行情价来计算 。
                if (MaterialMarketPriceList.NeedBasePriceAllocation())
                {
                    // Actual-material prices tied to this JGBID, read only when
                    // MaterialMarketPriceList.NeedBasePriceAllocation returns true.
                    sqlFlow.Clear();
                    sqlFlow.Add(" select XLXSWLHQ_WLID,XLXSWLHQ_HSJG,XLXSWLHQ_WSJG from XLXSWLHQ where XLXSWLHQ_JGBID=:pJGBID ");
                    sqlFlow.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");
                    DataSet dsWLHQ = dberp.OpenDataSet(sqlFlow);
                    foreach (DataRow drWLHQ in dsWLHQ.Tables[0].Rows)
                    {
                        sWLID = drWLHQ["XLXSWLHQ_WLID"].ToString().Trim().Replace("-", "_").Replace("（", "(").Replace("）", ")").Replace(")", "").Replace("(", "");
                        double dbHSHQ = CMISproConvert.StrToFloat(drWLHQ["XLXSWLHQ_HSJG"].ToString().Trim());
                        double dbWSHQ = CMISproConvert.StrToFloat(drWLHQ["XLXSWLHQ_WSJG"].ToString().Trim());
                        if (!dicWLHQ.ContainsKey(sWLID))
                        {
                            if (bHSJJ) dicWLHQ.Add(sWLID, dbHSHQ);
                            else dicWLHQ.Add(sWLID, dbWSHQ);
                        }
                    }
                }


                //如果 目前还是没有 物料值，则考虑读取默认的物料情价
                if (!(dicWLHQ.Count > 0))
                {
                    // Fallback used when nothing was loaded: rows with a blank JGBID whose
                    // validity starts on or before today and ends on or after today or has no end.
                    // The date is passed as ToShortDateString, so its format follows the server
                    // culture.
                    sqlFlow.Clear();
                    sqlFlow.Add(" select XLXSWLHQ_WLID,XLXSWLHQ_HSJG,XLXSWLHQ_WSJG from XLXSWLHQ where 1=1 ");
                    sqlFlow.Add("    and XLXSWLHQ_JGBID=' '");
                    sqlFlow.Add("    and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)");
                    sqlFlow.ParamByName("pRQ").Value = System.DateTime.Now.ToShortDateString();
                    DataSet dsWLHQ = dberp.OpenDataSet(sqlFlow);
                    foreach (DataRow drWLHQ in dsWLHQ.Tables[0].Rows)
                    {
                        sWLID = drWLHQ["XLXSWLHQ_WLID"].ToString().Trim().Replace("-", "_").Replace("（", "(").Replace("）", ")").Replace(")", "").Replace("(", "");
                        double dbHSHQ = CMISproConvert.StrToFloat(drWLHQ["XLXSWLHQ_HSJG"].ToString().Trim());
                        double dbWSHQ = CMISproConvert.StrToFloat(drWLHQ["XLXSWLHQ_WSJG"].ToString().Trim());
                        if (!dicWLHQ.ContainsKey(sWLID))
                        {
                            if (bHSJJ) dicWLHQ.Add(sWLID, dbHSHQ);
                            else dicWLHQ.Add(sWLID, dbWSHQ);
                        }
                    }
                }

                MacLog.TraceFormat(string.Format("if (dicBJCL_WL.Count <= 0)"));
                // The column map loads only while dicBJCL_WL is empty. If no material has BJHQ
                // "2", it stays empty and the query runs again on the next build. ContainsKey
                // checks keep dicBJCL and dicCZBLMCL free of duplicates when that happens.
                if (!(dicBJCL_WL.Count > 0))
                {
                    MacLog.TraceFormat(string.Format("dicBJCL_WL-begin"));
                    sqlFlow.Clear();
                    // One row per detail row and mapped XLXSCLQD column. A material without a
                    // XLXSBJCL_BJHQ value counts as '1'.
                    sqlFlow.Add(" select XLXSCLQD_JGCZBID,XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID, isnull(XLXSBJCL_BJHQ,'1') as BJHQ,XLXSBJCL_BJCLMC, ");
                    // CLID is the price-material id itself for BJHQ '1'. For BJHQ '2' it is the
                    // actual-material id from XLXSCLQDWL_WLIDnn, where the label reads '第nn列';
                    // otherwise it is blank. For example, BJHQ '2' with label '第07列' reads
                    // XLXSCLQDWL_WLID07.
                    sqlFlow.Add(" case when isnull(XLXSBJCL_BJHQ,'1')='1' then isnull(XLJGCZBLM_BJCLID,' ') ");
                    // Eighty WHEN branches, one per column 01–80. Zero-padding to two digits makes
                    // the number match both the label text and the column-name suffix.
                    for (int n = 1; n <= 80; n++) sqlFlow.Add(string.Format(" when isnull(XLXSBJCL_BJHQ,'1')='2' and isnull(XLJGCZBLM_CLQDL,' ')='第{0}列' then isnull(XLXSCLQDWL_WLID{0},' ') ", n.ToString().PadLeft(2, '0').Trim()));
                    sqlFlow.Add(" else ' ' end as CLID ");
                    sqlFlow.Add(" from XLXSJGBMX ");
                    sqlFlow.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=isnull(XLXSJGBMX_DYDJID,' ') ");
                    sqlFlow.Add(" left join XLXSCLQDWL on XLXSCLQDWL_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQDWL_JGCZBBBID=XLXSCLQD_JGCZBBBID and XLXSCLQDWL_JGCZBXH=XLXSCLQD_JGCZBXH and XLXSCLQDWL_DRHH=XLXSCLQD_DRHH ");
                    // Only XLJGCZBLM rows with a non-blank XLJGCZBLM_CLQDL label are joined.
                    sqlFlow.Add(" left join XLJGCZBLM on XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBLM_JGCZBBBID=XLXSCLQD_JGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
                    sqlFlow.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID ");
                    sqlFlow.Add(" where XLXSJGBMX_JGBID = :pJGBID ");
                    sqlFlow.Add(" order by XLXSJGBMX_XH ");
                    sqlFlow.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID").Trim();
                    DataSet dsBJCL_WL = dberp.OpenDataSet(sqlFlow);
                    MacLog.TraceFormat(string.Format("dsBJCL_WL.Tables[0].Rows:" + dsBJCL_WL.Tables[0].Rows.Count.ToString().Trim()));
                    string JGCZBLM_CLQDL = "";
                    string BJHQFS = "";

                    foreach (DataRow drTmp in dsBJCL_WL.Tables[0].Rows)
                    {
                        sJGCZBID = drTmp["XLXSCLQD_JGCZBID"].ToString().Trim();
                        JGCZBLM_CLQDL = drTmp["XLJGCZBLM_CLQDL"].ToString().Trim();
                        // A label such as '第07列' becomes "07", the same two-digit form used when
                        // data rows are read.
                        JGCZBLM_CLQDL = JGCZBLM_CLQDL.Replace("第", "").Replace("列", "");

                        // For example, JGCZBID "S1" and column "07" give the key "S1|07".
                        string sJGCZBID_CLQD = sJGCZBID +"|"+ JGCZBLM_CLQDL;

                        // A blank CLID trims to an empty string after normalization.
                        CZBLMCL = drTmp["CLID"].ToString().Trim().Replace("-", "_").Replace("（", "(").Replace("）", ")").Replace(")", "").Replace("(", "");
                        BJHQFS = drTmp["BJHQ"].ToString().Trim();

                        // The normalized price-material id also becomes the prefix of SQL aliases
                        // and DataTable column names below.
                        sWLID = drTmp["XLJGCZBLM_BJCLID"].ToString().Trim().Replace("-", "_").Replace("（", "(").Replace("）", ")").Replace(")", "").Replace("(", "");
                        BJCLMC = drTmp["XLXSBJCL_BJCLMC"].ToString().Trim();
                        // Rows with no mapped price material are skipped entirely.
                        if (!sWLID.Equals(""))
                        {
                            if (!dicBJCL.ContainsKey(sWLID)) {
                                dicBJCL.Add(sWLID, BJCLMC); 
                            }

                            // For BJHQ "2" the map value becomes "priceMaterialId|materialId", and
                            // the '|' later routes the row to actual-material prices. For BJHQ '1'
                            // the value stays the plain price-material id.
                            if (BJHQFS.Equals("2"))
                            {
                                CZBLMCL = sWLID + "|" + CZBLMCL;
                                if (!dicBJCL_WL.ContainsKey(sWLID))
                                {
                                    dicBJCL_WL.Add(sWLID, CZBLMCL);
                                }
                            }

                            // The first row in XH order wins for each key. When several detail
                            // rows share a JGCZBID but map a column to different actual materials,
                            // only the first material is kept.
                            if (!dicCZBLMCL.ContainsKey(sJGCZBID_CLQD))
                            {
                                dicCZBLMCL.Add(sJGCZBID_CLQD, CZBLMCL);
                            }
                        }

                    }

                    MacLog.TraceFormat(string.Format("dicBJCL_WL-end"));
                }

                MacLog.TraceFormat(string.Format("dicCZBLMCL.Count:" + dicCZBLMCL.Count.ToString().Trim()));
                // Visibility is rebuilt on every build, with every known price material starting
                // at "N".
                dicBJCL_Visible.Clear();
                //显示可用的材料字段。
                MacLog.TraceFormat(string.Format(" if (dicBJCL.Count :" + dicBJCL.Keys.Count.ToString().Trim()));
                // Each price material gets a quantity column id_SL, then either the trio
                // _WLXX/_WLJG/_WLCB (BJHQ "2") or the pair _CLJG/_CLCB. The SQL receives constant
                // placeholders under those names, but they are never read back; the row loop
                // computes the values.
                if (dicBJCL.Count > 0)
                {
                    foreach (string sKey in dicBJCL.Keys)
                    {
                        sWLID = sKey;
                        dicBJCL_Visible.Add(sWLID, "N");
                        BJCLMC = dicBJCL[sWLID];

                        sb.AppendLine(" ,0 as " + sWLID + "_SL ");
                        // The quantity column is typed String. Sums are kept by parsing its text
                        // with StrToFloat and adding the new quantity.
                        dtNew.Columns.Add(sWLID + "_SL", System.Type.GetType("System.String"));
                        AddColumn(sWLID + "_SL", BJCLMC, 6, 60);

                        if (dicBJCL_WL.ContainsKey(sWLID))
                        {
                            sb.AppendLine(" ,' ' as " + sWLID + "_WLXX ");
                            sb.AppendLine(" ,0 as " + sWLID + "_WLJG ");
                            sb.AppendLine(" ,0 as " + sWLID + "_WLCB ");

                            dtNew.Columns.Add(sWLID + "_WLXX", System.Type.GetType("System.String"));
                            dtNew.Columns.Add(sWLID + "_WLJG", System.Type.GetType("System.Double"));
                            dtNew.Columns.Add(sWLID + "_WLCB", System.Type.GetType("System.Double"));

                            AddColumn(sWLID + "_WLXX", "材料物料", 80);
                            AddColumn(sWLID + "_WLJG", "物料价格(元/Kg)", XLBJDUtils.BJCLPriceDecimal, 60);
                            // Cost columns always exist in the table; only their grid column
                            // depends on XSCLCB.
                            if (bIsCBVisible) AddColumn(sWLID + "_WLCB", "物料成本", iNumDecp, 60);

                        }
                        else
                        {
                            sb.AppendLine(" ,' ' as " + sWLID + "_CLJG ");
                            sb.AppendLine(" ,0 as " + sWLID + "_CLCB ");

                            dtNew.Columns.Add(sWLID + "_CLJG", System.Type.GetType("System.Double"));
                            dtNew.Columns.Add(sWLID + "_CLCB", System.Type.GetType("System.Double"));

                            AddColumn(sWLID + "_CLJG", "材料价格(元/Kg)", XLBJDUtils.BJCLPriceDecimal, 60);
                            if (bIsCBVisible) AddColumn(sWLID + "_CLCB", "材料成本", iNumDecp, 60);
                        }

                    }
                }

                // Effective quantity per XLXSCLQD column nn: SLnn × (1 + SHLnn/100) × CLJGBLnn,
                // aliased SLnn. For example, 2, 5 and 1.1 give 2 × 1.05 × 1.1 = 2.31.
                for (int n = 1; n <= 80; n++) sb.AppendLine(string.Format(" ,XLXSCLQD_SL{0} * (1+XLXSCLQD_SHL{0}/100) * XLXSCLQD_CLJGBL{0} as SL{0} ", n.ToString().PadLeft(2, '0').Trim()));
            }


            MacLog.TraceFormat(string.Format(" if (dicBJCL.Count > 0)-end"));
            // A constant '...' column that serves as the filler column when the grid is cut at 450
            // columns.
            sb.AppendLine(" ,'...' as LMCXSLF ");
            dtNew.Columns.Add("LMCXSLF", System.Type.GetType("System.String"));

            sb.AppendLine(" from XLXSJGBMX ");
            sb.AppendLine(" left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID  ");
            // The joins follow the same flags as the select items, so each selected alias has its
            // source.
            if (bZSBJZC)
            {
                // TZYZ values are matched on JGBID and XH, so each detail row has at most one
                // XLXSJGBYZZ0 partner.
                sb.AppendLine(" left join XLXSJGBYZZ0 on XLXSJGBYZZ0_JGBID=XLXSJGBMX_JGBID and XLXSJGBYZZ0_XH=XLXSJGBMX_XH  ");
            }
            if (bZSJJZC)
            {
                // XLXSCLQD is matched on XLXHID, XLGGID and XLBZID, and on DYDJID, where a null
                // DYDJID is matched as a blank.
                sb.AppendLine(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=isnull(XLXSJGBMX_DYDJID,' ') ");
            }
            sb.AppendLine(" where 1=1  ");
            // Only rows of this JGBID with SYXH = 0 are listed, in XH order.
            sb.AppendLine(" and XLXSJGBMX_JGBID = :pJGBID and XLXSJGBMX_SYXH = 0 ");
            sb.AppendLine(" order by XLXSJGBMX_XH ");
            sqlFlow.Clear();
            sqlFlow.Add(sb.ToString().Trim());
            sqlFlow.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID").Trim();
            MacLog.TraceFormat(string.Format("dberp.OpenDataSet(SQL)"));
            DataSet dsQry = dberp.OpenDataSet(sqlFlow);
            MacLog.TraceFormat(string.Format("dsQry.Tables[0].Rows.Count" + dsQry.Tables[0].Rows.Count.ToString().Trim()));
            // temRow only counts inner-loop steps for the trace log; it ends at rows × 80.
            int temRow = 0;
            // With no rows the table keeps its columns, but every material stays "N", so all
            // material groups are removed below.
            if (dsQry.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow drTmp in dsQry.Tables[0].Rows)
                {
                    // Each query row is copied into a new table row by name, with numeric fields
                    // passed through StrToFloat.
                    DataRow drNew = dtNew.NewRow();
                    drNew["XLXSJGBMX_JGBID"] = drTmp["XLXSJGBMX_JGBID"].ToString().Trim();
                    drNew["XLXSJGBMX_XH"] = CMISproConvert.StrToFloat(drTmp["XLXSJGBMX_XH"].ToString().Trim());
                    drNew["XLXSJGBMX_XLXHID"] = drTmp["XLXSJGBMX_XLXHID"].ToString().Trim();
                    drNew["XLXSJGBMX_XLGGID"] = drTmp["XLXSJGBMX_XLGGID"].ToString().Trim();
                    drNew["XLXSJGBMX_XLBZID"] = drTmp["XLXSJGBMX_XLBZID"].ToString().Trim();
                    drNew["XLBZ"] = drTmp["XLBZ"].ToString().Trim();
                    drNew["XLXSJGBMX_DYDJID"] = drTmp["XLXSJGBMX_DYDJID"].ToString().Trim();
                    drNew["XLXSJGBMX_JJ"] = CMISproConvert.StrToFloat(drTmp["XLXSJGBMX_JJ"].ToString().Trim());
                    drNew["LMCXSLF"] = drTmp["LMCXSLF"].ToString().Trim();

                    // The TZYZ values are copied only when their columns were added.
                    if (bZSBJZC)
                    {
                        drNew["TZYZ_JZ01"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ01"].ToString().Trim());
                        drNew["TZYZ_JZ02"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ02"].ToString().Trim());
                        drNew["TZYZ_JZ03"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ03"].ToString().Trim());
                        drNew["TZYZ_JZ04"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ04"].ToString().Trim());
                        drNew["TZYZ_JZ05"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ05"].ToString().Trim());
                        drNew["TZYZ_JZ06"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ06"].ToString().Trim());
                        drNew["TZYZ_JZ07"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ07"].ToString().Trim());
                        drNew["TZYZ_JZ08"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ08"].ToString().Trim());
                        drNew["TZYZ_JZ09"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ09"].ToString().Trim());
                        drNew["TZYZ_JZ10"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ10"].ToString().Trim());
                    }

                    drNew["XLXSJGBMX_BJ"] = CMISproConvert.StrToFloat(drTmp["XLXSJGBMX_BJ"].ToString().Trim());

                    if (bZSJJZC)
                    {
                        drNew["JLDW"] = drTmp["JLDW"].ToString().Trim();
                        drNew["XLXSCLQD_CLZL"] = CMISproConvert.StrToFloat(drTmp["XLXSCLQD_CLZL"].ToString().Trim());

                        // The JGCZBID of this detail row, which forms the dicCZBLMCL key together
                        // with each two-digit column number.
                        sJGCZBID = drTmp["XLXSCLQD_JGCZBID"].ToString().Trim();
                        // All 80 columns are checked; a column with no map entry for this JGCZBID
                        // adds nothing.
                        for (int n = 1; n <= 80; n++)
                        {
                            temRow++;
                            string sitem = n.ToString().PadLeft(2, '0').Trim();
                            string sJGCZBID_CLQD = sJGCZBID + "|" + sitem;
                            if (dicCZBLMCL.ContainsKey(sJGCZBID_CLQD))
                            {
                                CZBLMCL = dicCZBLMCL[sJGCZBID_CLQD];
                                // The effective quantity for this column, taken from its SLnn
                                // alias.
                                double dbSL = CMISproConvert.StrToFloat(drTmp["SL" + sitem].ToString().Trim());
                                if (CZBLMCL.Contains("|")) //   XLXHID_GGID_BZID_DYDJ_WLID  ||  标准号码|物料ID材料
                                {
                                    sWLID = CZBLMCL.Split('|')[1]; //实际物料ID号码（统一了）
                                    if (dicBJCLSub.ContainsKey(sWLID)) sWLID = dicBJCLSub[sWLID];  //没有替代品用原来的，有才用替代品
                                    CZBLMCL = CZBLMCL.Split('|')[0]; //表价材料物料ID号码
                                    // Actual-material path. Quantities add up per price material.
                                    // _WLXX holds the first material as "id|name", or as the bare
                                    // id when it has no name, and gets "..." when another material
                                    // appears. The price shows only while one material is
                                    // involved, and the cost adds price × quantity for every
                                    // column. For example, A at 10 × 2 and B at 12 × 1 give _SL 3,
                                    // a _WLXX ending in "...", _WLJG 0 and _WLCB 32.
                                    if (dicBJCL.ContainsKey(CZBLMCL)) //列需要附上
                                    {
                                        double dbHQJG = 0;
                                        // The price of the actual material after substitution, or
                                        // 0 when no price was loaded for it.
                                        if (dicWLHQ.ContainsKey(sWLID)) dbHQJG = dicWLHQ[sWLID];

                                        if (!(dbSL == 0)) dicBJCL_Visible[CZBLMCL] = "Y"; //用量不为零才显示 

                                        // On the first add the cell is unset and its ToString is
                                        // empty, so the sum starts from the first quantity.
                                        drNew[CZBLMCL + "_SL"] = CMISproConvert.StrToFloat(drNew[CZBLMCL + "_SL"].ToString(), 0) + dbSL;

                                        if (dicCLWL.ContainsKey(sWLID))
                                        {
                                            if (drNew[CZBLMCL + "_WLXX"].ToString().Trim().Equals(""))
                                            {
                                                drNew[CZBLMCL + "_WLXX"] = sWLID + "|" + dicCLWL[sWLID];
                                            }
                                            else
                                            {
                                                if (!drNew[CZBLMCL + "_WLXX"].ToString().Trim().Contains(sWLID + "|" + dicCLWL[sWLID]))
                                                {
                                                    drNew[CZBLMCL + "_WLXX"] = drNew[CZBLMCL + "_WLXX"].ToString().Trim() + "...";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (drNew[CZBLMCL + "_WLXX"].ToString().Trim().Equals(""))
                                            {
                                                drNew[CZBLMCL + "_WLXX"] = sWLID;
                                            }
                                            else
                                            {
                                                // For an empty id, Contains(sWLID) is always true,
                                                // so the second test is what appends "..." when an
                                                // empty id follows an existing entry.
                                                if (!drNew[CZBLMCL + "_WLXX"].ToString().Trim().Contains(sWLID) || (sWLID.Equals("") && !drNew[CZBLMCL + "_WLXX"].ToString().Trim().Equals("")))
                                                {
                                                    drNew[CZBLMCL + "_WLXX"] = drNew[CZBLMCL + "_WLXX"].ToString().Trim() + "...";
                                                }
                                            }
                                        }
                                        // A description ending in "..." sets the unit price to 0,
                                        // because no single price applies. The cost below still
                                        // accumulates.
                                        if (drNew[CZBLMCL + "_WLXX"].ToString().EndsWith("...")) drNew[CZBLMCL + "_WLJG"] = 0;
                                        else
                                            drNew[CZBLMCL + "_WLJG"] = dbHQJG;
                                        drNew[CZBLMCL + "_WLCB"] = CMISproConvert.StrToFloat(drNew[CZBLMCL + "_WLCB"].ToString(), 0) + dbHQJG * dbSL;
                                    }
                                }
                                else //   XLXHID_GGID_BZID_DYDJ_材料ID  ||  标准号码|物料ID材料
                                {
                                    // Price-material path: the price comes from dicCLHQ. The cost
                                    // is recomputed from the running quantity each time, so it
                                    // always equals price × total quantity. For example,
                                    // quantities 1.5 and 2.5 at price 4 give _SL 4 and _CLCB 16.
                                    if (dicBJCL.ContainsKey(CZBLMCL)) //列需要附上
                                    {
                                        double dbHQJG = 0;
                                        if (dicCLHQ.ContainsKey(CZBLMCL)) dbHQJG = dicCLHQ[CZBLMCL];
                                        if (!(dbSL == 0)) dicBJCL_Visible[CZBLMCL] = "Y";

                                        drNew[CZBLMCL + "_SL"] = CMISproConvert.StrToFloat(drNew[CZBLMCL + "_SL"].ToString(), 0) + dbSL;
                                        // The price is set rather than added, since every hit for
                                        // one price material reads the same dicCLHQ value.
                                        drNew[CZBLMCL + "_CLJG"] = dbHQJG;
                                        drNew[CZBLMCL + "_CLCB"] = dbHQJG * CMISproConvert.StrToFloat(drNew[CZBLMCL + "_SL"].ToString(), 0);
                                    }

                                }
                            }

                        }
                    }

                    dtNew.Rows.Add(drNew);

                }
            }

            MacLog.TraceFormat(string.Format("dicBJCL_Visible-begin:" + temRow.ToString().Trim()));
            // Removes each price material that never had a nonzero quantity in any row. Both its
            // grid columns and its table columns go, located by field name.
            foreach (string sItem in dicBJCL_Visible.Keys)
            {
                sWLID = sItem;
                if (dicBJCL_Visible[sWLID].Equals("N"))
                {
                    grdXLJGBMX.Columns.Remove(grdXLJGBMX.FindColumnByFieldName(sWLID + "_SL"));
                    if (dtNew.Columns.Contains(sWLID + "_SL")) dtNew.Columns.Remove(sWLID + "_SL");

                    if (dicBJCL_WL.ContainsKey(sWLID))
                    {
                        grdXLJGBMX.Columns.Remove(grdXLJGBMX.FindColumnByFieldName(sWLID + "_WLXX"));
                        grdXLJGBMX.Columns.Remove(grdXLJGBMX.FindColumnByFieldName(sWLID + "_WLJG"));
                        grdXLJGBMX.Columns.Remove(grdXLJGBMX.FindColumnByFieldName(sWLID + "_WLCB"));
                        if (dtNew.Columns.Contains(sWLID + "_WLXX")) dtNew.Columns.Remove(sWLID + "_WLXX");
                        if (dtNew.Columns.Contains(sWLID + "_WLJG")) dtNew.Columns.Remove(sWLID + "_WLJG");
                        if (dtNew.Columns.Contains(sWLID + "_WLCB")) dtNew.Columns.Remove(sWLID + "_WLCB");

                    }
                    else
                    {
                        grdXLJGBMX.Columns.Remove(grdXLJGBMX.FindColumnByFieldName(sWLID + "_CLJG"));
                        grdXLJGBMX.Columns.Remove(grdXLJGBMX.FindColumnByFieldName(sWLID + "_CLCB"));
                        if (dtNew.Columns.Contains(sWLID + "_CLJG")) dtNew.Columns.Remove(sWLID + "_CLJG");
                        if (dtNew.Columns.Contains(sWLID + "_CLCB")) dtNew.Columns.Remove(sWLID + "_CLCB");

                    }
                }
            }

            MacLog.TraceFormat(string.Format("dicBJCL_Visible-end"));

            // Caps the grid at 450 columns: columns from index 449 on are removed and the '...'
            // filler is appended. For example, 520 columns become 449 plus the filler.
            if (grdXLJGBMX.Columns.Count > 450)
            {
                for (int i = grdXLJGBMX.Columns.Count - 1; i >= 449; i--) { grdXLJGBMX.Columns.Remove(grdXLJGBMX.Columns[i]); }
                AddColumn("LMCXSLF", "...", 60, HorizontalAlign.Center);
            }
            // The result holds the single built table, and callers read it as Tables[0].
            DataSet dsResult = new DataSet();
            dsResult.Tables.Add(dtNew);
            MacLog.TraceFormat(string.Format("GetSQLDataSet-end"));
            return dsResult;
        }

        /// <summary>
        /// 初始化相关字典
        /// </summary>
        private void InitDic()
        {
            // Loads TZYZ id to name for XLXSTZYZ_MXBH 'JZJ' only once; a filled dictionary returns
            // at once.
            if (dicJGBTJYZ.Count > 0) return;

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlTmp = new SqlBuilder(dberp);
            sqlTmp.Clear();
            sqlTmp.Add(" select XLXSTZYZ_YZID,XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'JZJ' ");
            DataSet dsCLMX = dberp.OpenDataSet(sqlTmp);
            if (dsCLMX.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow drTmp in dsCLMX.Tables[0].Rows)
                {
                    dicJGBTJYZ.Add(drTmp["XLXSTZYZ_YZID"].ToString().Trim(), drTmp["XLXSTZYZ_YZMC"].ToString().Trim());
                }
            }
        }
        #region 按钮事件
        /// <summary>
        /// Reruns the paging path to rebuild columns and data. That path clears the selection, so
        /// the index is saved first and put back afterwards.
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            int iSelectedIndex = grdXLJGBMX.SelectedIndex;
            moduleGV_PageIndexChanging(null, null);
            grdXLJGBMX.SelectedIndex = iSelectedIndex;
        }

        /// <summary>
        /// Export. It repeats GetSQLDataSet's build, but records captions in dicHeader instead of
        /// adding grid columns, and keeps only the columns that received a caption. It then adds
        /// cell formulas for the base price and list price, writes an .xlsx into the temp folder
        /// and starts its download in the browser.
        /// </summary>
        protected void btnSJDC_Click(object sender, EventArgs e)
        {

            MacLog.TraceFormat(string.Format("btnSJDC_Click-Begin"));
            // Called before the flags are read, as in the query handlers.
            InitEntityByCondition();
            bool bIsCBVisible = false;
            if (CurQueryEntity.FieldByName("XSCLCB").Value == "True") { bIsCBVisible = true; }


            string baseFileName = "";
            // The temp file name and the offered download name are both the JGBID followed by
            // "价格表表价".
            baseFileName = PageParam.GetRTrimString("JGBID") + "价格表表价";

            string sWJNM = FileService.CombineTempPath(baseFileName + ".xlsx");

            // Maps column name to caption. Only named columns reach the workbook. Sheet column
            // order is the table's column order, which the formula letters below rely on.
            Dictionary<string, string> dicHeader = new Dictionary<string, string>();
            DataTable dtNew = new DataTable();
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");

            // 物料材料字典
            Dictionary<string, string> dicBJCLSub = new Dictionary<string, string>();
            // The same substitute map as on the page, read again for this export.
            SqlBuilder sqlTmp = new SqlBuilder(dberp);
            sqlTmp.Clear();
            sqlTmp.Add(" select XLXSBJCLWL_WLID,XLXSBJCLWL_JGYWLID ");
            sqlTmp.Add(" from XLXSBJCLWL ");
            sqlTmp.Add(" where XLXSBJCLWL_JGYWLID <> '-' ");
            DataSet dsTmp = dberp.OpenDataSet(sqlTmp);
            string sWLID = "-";
            string sSubWLID = "-";
            string sJGCZBID = "";
            string CZBLMCL = "";
            string BJCLMC = "";
            if (dsTmp.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow drTmp in dsTmp.Tables[0].Rows)
                {
                    sWLID = drTmp["XLXSBJCLWL_WLID"].ToString().Trim();
                    sSubWLID = drTmp["XLXSBJCLWL_JGYWLID"].ToString().Trim();
                    if (!dicBJCLSub.ContainsKey(sWLID))
                    {
                        dicBJCLSub.Add(sWLID, sSubWLID);
                    }
                }
            }

            SqlBuilder sqlFlow = new SqlBuilder(dberp);
            sqlFlow.Clear();
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(" select XLXSJGBMX_JGBID,XLXSJGBMX_XH, XLXSJGBMX_XLXHID, XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID, rtrim(XLXSJGBMX_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC) as XLBZ,XLXSJGBMX_DYDJID,");
            // JGBID and XLBZID get no caption, so they are dropped before writing.
            dtNew.Columns.Add("XLXSJGBMX_JGBID", System.Type.GetType("System.String"));
            dtNew.Columns.Add("XLXSJGBMX_XH", System.Type.GetType("System.Double"));
            dicHeader.Add("XLXSJGBMX_XH", "序号");
            dtNew.Columns.Add("XLXSJGBMX_XLXHID", System.Type.GetType("System.String"));
            dicHeader.Add("XLXSJGBMX_XLXHID", "型号");
            dtNew.Columns.Add("XLXSJGBMX_XLGGID", System.Type.GetType("System.String"));
            dicHeader.Add("XLXSJGBMX_XLGGID", "规格");
            dtNew.Columns.Add("XLXSJGBMX_XLBZID", System.Type.GetType("System.String"));
            dtNew.Columns.Add("XLBZ", System.Type.GetType("System.String"));
            dicHeader.Add("XLBZ", "标准");
            dtNew.Columns.Add("XLXSJGBMX_DYDJID", System.Type.GetType("System.String"));
            dicHeader.Add("XLXSJGBMX_DYDJID", "电压等级");
            dtNew.Columns.Add("XLXSJGBMX_JJ", System.Type.GetType("System.Double"));
            // Same tax choice as on the page, recorded here as captions.
            bool bHSJJ = CurQueryEntity.FieldByName("HSBZ").Value.ToString().Trim().ToUpper().Equals("TRUE");
            if (bHSJJ)
            {
                dicHeader.Add("XLXSJGBMX_JJ", "含税基价");
                sb.AppendLine(" XLXSJGBMX_HSJJ as XLXSJGBMX_JJ");
            }
            else
            {
                dicHeader.Add("XLXSJGBMX_JJ", "无税基价");
                sb.AppendLine(" XLXSJGBMX_WSJJ as XLXSJGBMX_JJ");
            }

            bool bZSBJZC = CurQueryEntity.FieldByName("ZSBJZC").Value.ToString().Trim().ToUpper().Equals("TRUE");
            // The ten TZYZ_JZnn table columns are always added with this flag. They survive only
            // where a caption key "TZYZ_" plus entry id matches their name.
            if (bZSBJZC)
            {

                sb.AppendLine(",XLXSJGBYZZ0_YZZ01 as TZYZ_JZ01 ");
                sb.AppendLine(",XLXSJGBYZZ0_YZZ02 as TZYZ_JZ02 ");
                sb.AppendLine(",XLXSJGBYZZ0_YZZ03 as TZYZ_JZ03 ");
                sb.AppendLine(",XLXSJGBYZZ0_YZZ04 as TZYZ_JZ04 ");
                sb.AppendLine(",XLXSJGBYZZ0_YZZ05 as TZYZ_JZ05 ");
                sb.AppendLine(",XLXSJGBYZZ0_YZZ06 as TZYZ_JZ06 ");
                sb.AppendLine(",XLXSJGBYZZ0_YZZ07 as TZYZ_JZ07 ");
                sb.AppendLine(",XLXSJGBYZZ0_YZZ08 as TZYZ_JZ08 ");
                sb.AppendLine(",XLXSJGBYZZ0_YZZ09 as TZYZ_JZ09 ");
                sb.AppendLine(",XLXSJGBYZZ0_YZZ10 as TZYZ_JZ10 ");
                dtNew.Columns.Add("TZYZ_JZ01", System.Type.GetType("System.Double"));
                dtNew.Columns.Add("TZYZ_JZ02", System.Type.GetType("System.Double"));
                dtNew.Columns.Add("TZYZ_JZ03", System.Type.GetType("System.Double"));
                dtNew.Columns.Add("TZYZ_JZ04", System.Type.GetType("System.Double"));
                dtNew.Columns.Add("TZYZ_JZ05", System.Type.GetType("System.Double"));
                dtNew.Columns.Add("TZYZ_JZ06", System.Type.GetType("System.Double"));
                dtNew.Columns.Add("TZYZ_JZ07", System.Type.GetType("System.Double"));
                dtNew.Columns.Add("TZYZ_JZ08", System.Type.GetType("System.Double"));
                dtNew.Columns.Add("TZYZ_JZ09", System.Type.GetType("System.Double"));
                dtNew.Columns.Add("TZYZ_JZ10", System.Type.GetType("System.Double"));

                sqlFlow.Clear();
                sqlFlow.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC,XLXSTZYZ_JJFS ");
                sqlFlow.Add("  from XLXSTZYZ");
                sqlFlow.Add(" where XLXSTZYZ_MXBH = 'JZJ' ");
                if (!PageParam.GetRTrimString("JGBID").Equals(""))
                {
                    sqlFlow.Add("  and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID=:pJGBID and XLXSJGBYZ_YZID=XLXSTZYZ_YZID)");
                    sqlFlow.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");
                }
                sqlFlow.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
                DataSet dsCZZ = dberp.OpenDataSet(sqlFlow);
                // Only captions are recorded for the entries; no grid columns are touched in the
                // export.
                for (int i = 0; i < dsCZZ.Tables[0].Rows.Count; i++)
                {
                    string sJJFS = dsCZZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
                    string szwFS = sJJFS.Equals("JJ") ? "(元)" : sJJFS.Equals("") ? "" : "(%)";

                    string sTZYZMC = dsCZZ.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + szwFS;
                    string sTZYZ = "TZYZ_" + dsCZZ.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                    int iNumDecp = XLBJDUtils.JGBYZZDecimal;
                    dicHeader.Add(sTZYZ, sTZYZMC);
                }
            }

            // The list price column is placed after the TZYZ columns, so in the sheet it sits to
            // their right.
            dtNew.Columns.Add("XLXSJGBMX_BJ", System.Type.GetType("System.Double"));
            if (bHSJJ)
            {
                dicHeader.Add("XLXSJGBMX_BJ", "含税表价");
                sb.AppendLine(" ,XLXSJGBMX_HSBJ as XLXSJGBMX_BJ ");
            }
            else
            {
                dicHeader.Add("XLXSJGBMX_BJ", "无税表价");
                sb.AppendLine(" ,XLXSJGBMX_WSBJ as XLXSJGBMX_BJ ");
            }


            bool bZSJJZC = CurQueryEntity.FieldByName("ZSJJZC").Value.ToString().Trim().ToUpper().Equals("TRUE");
            if (bZSJJZC)
            {
                // Same literal unit text as on the page, with quotes doubled.
                sb.AppendLine(" ,'" + (GetOption("BJU003") ?? "").Replace("'", "''") + "' as JLDW ");
                dtNew.Columns.Add("JLDW", System.Type.GetType("System.String"));
                dicHeader.Add("JLDW", "计量单位");
                sb.AppendLine(" ,XLXSCLQD_CLZL,XLXSCLQD_JGCZBID ");
                dtNew.Columns.Add("XLXSCLQD_CLZL", System.Type.GetType("System.Double"));
                dicHeader.Add("XLXSCLQD_CLZL", "材料重量");


                int iNumDecp = CMISproConvert.StrToInt(GetOption("BJU002"), 2);

                //物料中文名  顺带修正一下。
                if (dicCLWL.Count <= 0)
                {
                    sqlFlow.Clear();
                    sqlFlow.Add(" select WL_WLID,WL_MC,WL_GG ");
                    sqlFlow.Add(" from XLXSBJCLWL ");
                    sqlFlow.Add(" left join WL on XLXSBJCLWL_WLID = WL_WLID ");
                    sqlFlow.Add(" where 1=1 ");
                    sqlFlow.Add(" order by XLXSBJCLWL_WLID ");
                    DataSet dsBJCL_WL = dberp.OpenDataSet(sqlFlow);
                    foreach (DataRow drTmp in dsBJCL_WL.Tables[0].Rows)
                    {
                        sWLID = drTmp["WL_WLID"].ToString().Trim().Replace("-", "_").Replace("（", "(").Replace("）", ")").Replace(")", "").Replace("(", "");
                        string sWLMC = drTmp["WL_MC"].ToString().Trim() + " " + drTmp["WL_GG"].ToString().Trim();
                        if (!dicCLWL.ContainsKey(sWLID))
                        {
                            dicCLWL.Add(sWLID, sWLMC);
                        }
                    }
                }

                //材料行情价 拿来做准备。
                dicCLHQ.Clear();
                // Market prices are read again here, because the export may run without a
                // preceding build in the same request.
                sqlFlow.Clear();
                sqlFlow.Add(" select XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG from XLXSCLHQ where XLXSCLHQ_JGBID=:pJGBID ");
                sqlFlow.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");
                DataSet dsCLHQ = dberp.OpenDataSet(sqlFlow);
                foreach (DataRow drCLHQ in dsCLHQ.Tables[0].Rows)
                {
                    sWLID = drCLHQ["XLXSCLHQ_BJCLID"].ToString().Trim().Replace("-", "_").Replace("（", "(").Replace("）", ")").Replace(")", "").Replace("(", "");
                    double dbHSHQ = CMISproConvert.StrToFloat(drCLHQ["XLXSCLHQ_HSJG"].ToString().Trim());
                    double dbWSHQ = CMISproConvert.StrToFloat(drCLHQ["XLXSCLHQ_WSJG"].ToString().Trim());
                    if (!dicCLHQ.ContainsKey(sWLID))
                    {
                        if (bHSJJ) dicCLHQ.Add(sWLID, dbHSHQ);
                        else dicCLHQ.Add(sWLID, dbWSHQ);
                    }
                }

                //物料行情价
                dicWLHQ.Clear();
                //获得计价方案中按计价方案来计价时，调用物料的行情价来计算 。
                if (MaterialMarketPriceList.NeedBasePriceAllocation())
                {
                    sqlFlow.Clear();
                    sqlFlow.Add(" select XLXSWLHQ_WLID,XLXSWLHQ_HSJG,XLXSWLHQ_WSJG from XLXSWLHQ where XLXSWLHQ_JGBID=:pJGBID ");
                    sqlFlow.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID");
                    DataSet dsWLHQ = dberp.OpenDataSet(sqlFlow);
                    foreach (DataRow drWLHQ in dsWLHQ.Tables[0].Rows)
                    {
                        sWLID = drWLHQ["XLXSWLHQ_WLID"].ToString().Trim().Replace("-", "_").Replace("（", "(").Replace("）", ")").Replace(")", "").Replace("(", "");
                        double dbHSHQ = CMISproConvert.StrToFloat(drWLHQ["XLXSWLHQ_HSJG"].ToString().Trim());
                        double dbWSHQ = CMISproConvert.StrToFloat(drWLHQ["XLXSWLHQ_WSJG"].ToString().Trim());
                        if (!dicWLHQ.ContainsKey(sWLID))
                        {
                            if (bHSJJ) dicWLHQ.Add(sWLID, dbHSHQ);
                            else dicWLHQ.Add(sWLID, dbWSHQ);
                        }
                    }
                }


                //如果 目前还是没有 物料值，则考虑读取默认的物料情价
                if (!(dicWLHQ.Count > 0))
                {
                    sqlFlow.Clear();
                    sqlFlow.Add(" select XLXSWLHQ_WLID,XLXSWLHQ_HSJG,XLXSWLHQ_WSJG from XLXSWLHQ where 1=1 ");
                    sqlFlow.Add("    and XLXSWLHQ_JGBID=' '");
                    sqlFlow.Add("    and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)");
                    sqlFlow.ParamByName("pRQ").Value = System.DateTime.Now.ToShortDateString();
                    DataSet dsWLHQ = dberp.OpenDataSet(sqlFlow);
                    foreach (DataRow drWLHQ in dsWLHQ.Tables[0].Rows)
                    {
                        sWLID = drWLHQ["XLXSWLHQ_WLID"].ToString().Trim().Replace("-", "_").Replace("（", "(").Replace("）", ")").Replace(")", "").Replace("(", "");
                        double dbHSHQ = CMISproConvert.StrToFloat(drWLHQ["XLXSWLHQ_HSJG"].ToString().Trim());
                        double dbWSHQ = CMISproConvert.StrToFloat(drWLHQ["XLXSWLHQ_WSJG"].ToString().Trim());
                        if (!dicWLHQ.ContainsKey(sWLID))
                        {
                            if (bHSJJ) dicWLHQ.Add(sWLID, dbHSHQ);
                            else dicWLHQ.Add(sWLID, dbWSHQ);
                        }
                    }
                }

                MacLog.TraceFormat(string.Format("if (dicBJCL_WL.Count <= 0)"));
                // The dictionaries are shared with GetSQLDataSet. If a build already filled
                // dicBJCL_WL in this page instance, the column map is not queried again.
                if (!(dicBJCL_WL.Count > 0))
                {
                    MacLog.TraceFormat(string.Format("dicBJCL_WL-begin"));
                    sqlFlow.Clear();
                    sqlFlow.Add(" select XLXSCLQD_JGCZBID,XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID, isnull(XLXSBJCL_BJHQ,'1') as BJHQ,XLXSBJCL_BJCLMC, ");
                    sqlFlow.Add(" case when isnull(XLXSBJCL_BJHQ,'1')='1' then isnull(XLJGCZBLM_BJCLID,' ') ");
                    for (int n = 1; n <= 80; n++) sqlFlow.Add(string.Format(" when isnull(XLXSBJCL_BJHQ,'1')='2' and isnull(XLJGCZBLM_CLQDL,' ')='第{0}列' then isnull(XLXSCLQDWL_WLID{0},' ') ", n.ToString().PadLeft(2, '0').Trim()));
                    sqlFlow.Add(" else ' ' end as CLID ");
                    sqlFlow.Add(" from XLXSJGBMX ");
                    sqlFlow.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=isnull(XLXSJGBMX_DYDJID,' ') ");
                    sqlFlow.Add(" left join XLXSCLQDWL on XLXSCLQDWL_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQDWL_JGCZBBBID=XLXSCLQD_JGCZBBBID and XLXSCLQDWL_JGCZBXH=XLXSCLQD_JGCZBXH and XLXSCLQDWL_DRHH=XLXSCLQD_DRHH ");
                    sqlFlow.Add(" left join XLJGCZBLM on XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBLM_JGCZBBBID=XLXSCLQD_JGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
                    sqlFlow.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID ");
                    sqlFlow.Add(" where XLXSJGBMX_JGBID = :pJGBID ");
                    sqlFlow.Add(" order by XLXSJGBMX_XH ");
                    sqlFlow.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID").Trim();
                    DataSet dsBJCL_WL = dberp.OpenDataSet(sqlFlow);
                    MacLog.TraceFormat(string.Format("dsBJCL_WL.Tables[0].Rows:" + dsBJCL_WL.Tables[0].Rows.Count.ToString().Trim()));
                    string JGCZBLM_CLQDL = "";
                    string BJHQFS = "";

                    foreach (DataRow drTmp in dsBJCL_WL.Tables[0].Rows)
                    {
                        sJGCZBID = drTmp["XLXSCLQD_JGCZBID"].ToString().Trim();
                        JGCZBLM_CLQDL = drTmp["XLJGCZBLM_CLQDL"].ToString().Trim();
                        JGCZBLM_CLQDL = JGCZBLM_CLQDL.Replace("第", "").Replace("列", "");

                        string sJGCZBID_CLQD = sJGCZBID + "|" + JGCZBLM_CLQDL;

                        CZBLMCL = drTmp["CLID"].ToString().Trim().Replace("-", "_").Replace("（", "(").Replace("）", ")").Replace(")", "").Replace("(", "");
                        BJHQFS = drTmp["BJHQ"].ToString().Trim();

                        sWLID = drTmp["XLJGCZBLM_BJCLID"].ToString().Trim().Replace("-", "_").Replace("（", "(").Replace("）", ")").Replace(")", "").Replace("(", "");
                        BJCLMC = drTmp["XLXSBJCL_BJCLMC"].ToString().Trim();
                        if (!sWLID.Equals(""))
                        {
                            if (!dicBJCL.ContainsKey(sWLID))
                            {
                                dicBJCL.Add(sWLID, BJCLMC);
                            }

                            if (BJHQFS.Equals("2"))
                            {
                                CZBLMCL = sWLID + "|" + CZBLMCL;
                                if (!dicBJCL_WL.ContainsKey(sWLID))
                                {
                                    dicBJCL_WL.Add(sWLID, CZBLMCL);
                                }
                            }

                            // As on the page, the first row in XH order wins for each "JGCZBID|nn"
                            // key.
                            if (!dicCZBLMCL.ContainsKey(sJGCZBID_CLQD))
                            {
                                dicCZBLMCL.Add(sJGCZBID_CLQD, CZBLMCL);
                            }
                        }

                    }

                    MacLog.TraceFormat(string.Format("dicBJCL_WL-end"));
                }

                // Visibility restarts at "N" for every price material, so the export decides
                // removal from its own rows.
                dicBJCL_Visible.Clear();
                //显示可用的材料字段。
                MacLog.TraceFormat(string.Format(" if (dicBJCL.Count :" + dicBJCL.Keys.Count.ToString().Trim()));
                if (dicBJCL.Count > 0)
                {
                    foreach (string sKey in dicBJCL.Keys)
                    {
                        sWLID = sKey;
                        //此变量用于判断哪些啥材料可以显示，最后用来筛选，把不需要的字段剔除。
                        dicBJCL_Visible.Add(sWLID, "N");
                        BJCLMC = dicBJCL[sWLID];

                        // The same unread placeholders as in the page's select.
                        sb.AppendLine(" ,0 as " + sWLID + "_SL ");
                        dtNew.Columns.Add(sWLID + "_SL", System.Type.GetType("System.String"));
                        dicHeader.Add(sWLID + "_SL", BJCLMC);

                        if (dicBJCL_WL.ContainsKey(sWLID))
                        {
                            sb.AppendLine(" ,' ' as " + sWLID + "_WLXX ");
                            sb.AppendLine(" ,0 as " + sWLID + "_WLJG ");
                            sb.AppendLine(" ,0 as " + sWLID + "_WLCB ");

                            dtNew.Columns.Add(sWLID + "_WLXX", System.Type.GetType("System.String"));
                            dtNew.Columns.Add(sWLID + "_WLJG", System.Type.GetType("System.Double"));
                            dtNew.Columns.Add(sWLID + "_WLCB", System.Type.GetType("System.Double"));

                            dicHeader.Add(sWLID + "_WLXX", "材料物料");
                            dicHeader.Add(sWLID + "_WLJG", "物料价格(元/Kg)");
                            // Without XSCLCB the cost columns get no caption and are removed from
                            // the workbook, although their values are computed.
                            if (bIsCBVisible) dicHeader.Add(sWLID + "_WLCB", "物料成本");

                        }
                        else
                        {
                            sb.AppendLine(" ,' ' as " + sWLID + "_CLJG ");
                            sb.AppendLine(" ,0 as " + sWLID + "_CLCB ");

                            dtNew.Columns.Add(sWLID + "_CLJG", System.Type.GetType("System.Double"));
                            dtNew.Columns.Add(sWLID + "_CLCB", System.Type.GetType("System.Double"));

                            dicHeader.Add(sWLID + "_CLJG", "材料价格(元/Kg)");
                            if (bIsCBVisible) dicHeader.Add(sWLID + "_CLCB", "材料成本");
                        }

                    }
                }

                // Same effective-quantity expressions SL01–SL80 as on the page.
                for (int n = 1; n <= 80; n++) sb.AppendLine(string.Format(" ,XLXSCLQD_SL{0} * (1+XLXSCLQD_SHL{0}/100) * XLXSCLQD_CLJGBL{0} as SL{0} ", n.ToString().PadLeft(2, '0').Trim()));
            }


            MacLog.TraceFormat(string.Format(" if (dicBJCL.Count > 0)-end"));

            // The export select has no '...' filler column.
            sb.AppendLine(" from XLXSJGBMX ");
            sb.AppendLine(" left join XLBZ on XLBZ_XLBZID = XLXSJGBMX_XLBZID  ");
            if (bZSBJZC)
            {
                sb.AppendLine(" left join XLXSJGBYZZ0 on XLXSJGBYZZ0_JGBID=XLXSJGBMX_JGBID and XLXSJGBYZZ0_XH=XLXSJGBMX_XH  ");
            }
            if (bZSJJZC)
            {
                sb.AppendLine(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=isnull(XLXSJGBMX_DYDJID,' ') ");
            }
            sb.AppendLine(" where 1=1  ");
            sb.AppendLine(" and XLXSJGBMX_JGBID = :pJGBID and XLXSJGBMX_SYXH = 0 ");
            sb.AppendLine(" order by XLXSJGBMX_XH ");
            sqlFlow.Clear();
            sqlFlow.Add(sb.ToString().Trim());
            sqlFlow.ParamByName("pJGBID").Value = PageParam.GetRTrimString("JGBID").Trim();
            MacLog.TraceFormat(string.Format("dberp.OpenDataSet(SQL)"));
            DataSet dsQry = dberp.OpenDataSet(sqlFlow);
            MacLog.TraceFormat(string.Format("dsQry.Tables[0].Rows.Count" + dsQry.Tables[0].Rows.Count.ToString().Trim()));
            if (dsQry.Tables[0].Rows.Count > 0)
            {
                // Row values are computed exactly as on the page, without the LMCXSLF column and
                // the step counter.
                foreach (DataRow drTmp in dsQry.Tables[0].Rows)
                {
                    DataRow drNew = dtNew.NewRow();
                    drNew["XLXSJGBMX_JGBID"] = drTmp["XLXSJGBMX_JGBID"].ToString().Trim();
                    drNew["XLXSJGBMX_XH"] = CMISproConvert.StrToFloat(drTmp["XLXSJGBMX_XH"].ToString().Trim());
                    drNew["XLXSJGBMX_XLXHID"] = drTmp["XLXSJGBMX_XLXHID"].ToString().Trim();
                    drNew["XLXSJGBMX_XLGGID"] = drTmp["XLXSJGBMX_XLGGID"].ToString().Trim();
                    drNew["XLXSJGBMX_XLBZID"] = drTmp["XLXSJGBMX_XLBZID"].ToString().Trim();
                    drNew["XLBZ"] = drTmp["XLBZ"].ToString().Trim();
                    drNew["XLXSJGBMX_DYDJID"] = drTmp["XLXSJGBMX_DYDJID"].ToString().Trim();
                    drNew["XLXSJGBMX_JJ"] = CMISproConvert.StrToFloat(drTmp["XLXSJGBMX_JJ"].ToString().Trim());

                    if (bZSBJZC)
                    {
                        drNew["TZYZ_JZ01"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ01"].ToString().Trim());
                        drNew["TZYZ_JZ02"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ02"].ToString().Trim());
                        drNew["TZYZ_JZ03"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ03"].ToString().Trim());
                        drNew["TZYZ_JZ04"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ04"].ToString().Trim());
                        drNew["TZYZ_JZ05"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ05"].ToString().Trim());
                        drNew["TZYZ_JZ06"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ06"].ToString().Trim());
                        drNew["TZYZ_JZ07"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ07"].ToString().Trim());
                        drNew["TZYZ_JZ08"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ08"].ToString().Trim());
                        drNew["TZYZ_JZ09"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ09"].ToString().Trim());
                        drNew["TZYZ_JZ10"] = CMISproConvert.StrToFloat(drTmp["TZYZ_JZ10"].ToString().Trim());
                    }

                    drNew["XLXSJGBMX_BJ"] = CMISproConvert.StrToFloat(drTmp["XLXSJGBMX_BJ"].ToString().Trim());

                    if (bZSJJZC)
                    {
                        drNew["JLDW"] = drTmp["JLDW"].ToString().Trim();
                        drNew["XLXSCLQD_CLZL"] = CMISproConvert.StrToFloat(drTmp["XLXSCLQD_CLZL"].ToString().Trim());

                        sJGCZBID = drTmp["XLXSCLQD_JGCZBID"].ToString().Trim();
                        for (int n = 1; n <= 80; n++)
                        {

                            string sitem = n.ToString().PadLeft(2, '0').Trim();
                            string sJGCZBID_CLQD = sJGCZBID + "|" + sitem;
                            if (dicCZBLMCL.ContainsKey(sJGCZBID_CLQD))
                            {
                                CZBLMCL = dicCZBLMCL[sJGCZBID_CLQD];
                                double dbSL = CMISproConvert.StrToFloat(drTmp["SL" + sitem].ToString().Trim());
                                if (CZBLMCL.Contains("|")) //   XLXHID_GGID_BZID_DYDJ_WLID  ||  标准号码|物料ID材料
                                {
                                    sWLID = CZBLMCL.Split('|')[1]; //实际物料ID号码（统一了）
                                    if (dicBJCLSub.ContainsKey(sWLID)) sWLID = dicBJCLSub[sWLID]; //没有替代品用原来的，有才用替代品
                                    CZBLMCL = CZBLMCL.Split('|')[0]; //表价材料物料ID号码
                                    if (dicBJCL.ContainsKey(CZBLMCL)) //列需要附上
                                    {
                                        double dbHQJG = 0;
                                        if (dicWLHQ.ContainsKey(sWLID)) dbHQJG = dicWLHQ[sWLID];

                                        if (!(dbSL == 0)) dicBJCL_Visible[CZBLMCL] = "Y"; //用量不为零才显示 

                                        drNew[CZBLMCL + "_SL"] = CMISproConvert.StrToFloat(drNew[CZBLMCL + "_SL"].ToString(), 0) + dbSL;

                                        if (dicCLWL.ContainsKey(sWLID))
                                        {
                                            if (drNew[CZBLMCL + "_WLXX"].ToString().Trim().Equals(""))
                                            {
                                                drNew[CZBLMCL + "_WLXX"] = sWLID + "|" + dicCLWL[sWLID];
                                            }
                                            else
                                            {
                                                if (!drNew[CZBLMCL + "_WLXX"].ToString().Trim().Contains(sWLID + "|" + dicCLWL[sWLID]))
                                                {
                                                    drNew[CZBLMCL + "_WLXX"] = drNew[CZBLMCL + "_WLXX"].ToString().Trim() + "...";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (drNew[CZBLMCL + "_WLXX"].ToString().Trim().Equals(""))
                                            {
                                                drNew[CZBLMCL + "_WLXX"] = sWLID;
                                            }
                                            else
                                            {
                                                if (!drNew[CZBLMCL + "_WLXX"].ToString().Trim().Contains(sWLID) || (sWLID.Equals("") && !drNew[CZBLMCL + "_WLXX"].ToString().Trim().Equals("")))
                                                {
                                                    drNew[CZBLMCL + "_WLXX"] = drNew[CZBLMCL + "_WLXX"].ToString().Trim() + "...";
                                                }
                                            }
                                        }
                                        if (drNew[CZBLMCL + "_WLXX"].ToString().EndsWith("...")) drNew[CZBLMCL + "_WLJG"] = 0;
                                        else
                                            drNew[CZBLMCL + "_WLJG"] = dbHQJG;
                                        // The actual-material cost adds price × quantity per
                                        // column, as on the page.
                                        drNew[CZBLMCL + "_WLCB"] = CMISproConvert.StrToFloat(drNew[CZBLMCL + "_WLCB"].ToString(), 0) + dbHQJG * dbSL;
                                    }
                                }
                                else //   XLXHID_GGID_BZID_DYDJ_材料ID  ||  标准号码|物料ID材料
                                {
                                    if (dicBJCL.ContainsKey(CZBLMCL)) //列需要附上
                                    {
                                        double dbHQJG = 0;
                                        if (dicCLHQ.ContainsKey(CZBLMCL)) dbHQJG = dicCLHQ[CZBLMCL];
                                        if (!(dbSL == 0)) dicBJCL_Visible[CZBLMCL] = "Y";

                                        drNew[CZBLMCL + "_SL"] = CMISproConvert.StrToFloat(drNew[CZBLMCL + "_SL"].ToString(), 0) + dbSL;
                                        drNew[CZBLMCL + "_CLJG"] = dbHQJG;
                                        // As on the page, the cost equals the price times the
                                        // running quantity total.
                                        drNew[CZBLMCL + "_CLCB"] = dbHQJG * CMISproConvert.StrToFloat(drNew[CZBLMCL + "_SL"].ToString(), 0);
                                    }

                                }
                            }

                        }
                    }

                    dtNew.Rows.Add(drNew);

                }
            }


            MacLog.TraceFormat(string.Format("dicBJCL_Visible-begin"));

            // Same removal as on the page, and captions are removed too, so materials without
            // quantity leave no columns in the sheet.
            foreach (string sItem in dicBJCL_Visible.Keys)
            {
                sWLID = sItem;
                if (dicBJCL_Visible[sWLID].Equals("N"))
                {
                    // Dictionary.Remove on a missing key just returns false, so cost captions that
                    // were never added cause no problem here.
                    dicHeader.Remove(sWLID + "_SL");
                    if (dtNew.Columns.Contains(sWLID + "_SL")) dtNew.Columns.Remove(sWLID + "_SL");
                    if (dicBJCL_WL.ContainsKey(sWLID))
                    {
                        dicHeader.Remove(sWLID + "_WLXX");
                        dicHeader.Remove(sWLID + "_WLJG");
                        dicHeader.Remove(sWLID + "_WLCB");
                        if (dtNew.Columns.Contains(sWLID + "_WLXX")) dtNew.Columns.Remove(sWLID + "_WLXX");
                        if (dtNew.Columns.Contains(sWLID + "_WLJG")) dtNew.Columns.Remove(sWLID + "_WLJG");
                        if (dtNew.Columns.Contains(sWLID + "_WLCB")) dtNew.Columns.Remove(sWLID + "_WLCB");

                    }
                    else
                    {
                        dicHeader.Remove(sWLID + "_CLJG");
                        dicHeader.Remove(sWLID + "_CLCB");
                        if (dtNew.Columns.Contains(sWLID + "_CLJG")) dtNew.Columns.Remove(sWLID + "_CLJG");
                        if (dtNew.Columns.Contains(sWLID + "_CLCB")) dtNew.Columns.Remove(sWLID + "_CLCB");

                    }
                }
            }

            MacLog.TraceFormat(string.Format("dicBJCL_Visible-end"));

            // This cap acts on the page's grid columns, not on the exported table.
            if (grdXLJGBMX.Columns.Count > 450)
            {
                for (int i = grdXLJGBMX.Columns.Count - 1; i >= 449; i--) { grdXLJGBMX.Columns.Remove(grdXLJGBMX.Columns[i]); }
                AddColumn("LMCXSLF", "...", 60, HorizontalAlign.Center);
            }
            DataSet dsResult = new DataSet();
            dsResult.Tables.Add(dtNew);
            MacLog.TraceFormat(string.Format("dsResult.Tables.Add"));
            //加上表头
            string sTmp = "";
            // Marks the caption of every column that has a header with a prefix. A DataColumn
            // caption defaults to its name, so the prefix separates columns with a header from the
            // rest.
            for (int i = 0; i < dsResult.Tables[0].Columns.Count; i++)
            {
                if (dicHeader.ContainsKey(dsResult.Tables[0].Columns[i].ColumnName))
                {
                    sTmp = dsResult.Tables[0].Columns[i].ColumnName;
                    dsResult.Tables[0].Columns[i].Caption = "待处理列&_" + dicHeader[sTmp];
                }
            }
            // Walks backwards so RemoveAt does not shift indexes still to be visited. Marked
            // columns get their header as caption, and unmarked ones are removed.
            for (int i = dsResult.Tables[0].Columns.Count - 1; i >= 0 ; i--)
            {
                if (dsResult.Tables[0].Columns[i].Caption.StartsWith("待处理列&_"))
                {
                    dsResult.Tables[0].Columns[i].Caption = dsResult.Tables[0].Columns[i].Caption.Replace("待处理列&_","");
                }
                else
                {
                    dsResult.Tables[0].Columns.RemoveAt(i);
                }
            }


            //===Begin  判断是否需要下载和公式处理====
            MacLog.TraceFormat(string.Format("dsResult.Tables[0].Rows.Count:" + dsResult.Tables[0].Rows.Count.ToString().Trim()));
            // Formulas and the workbook are produced only when at least one row exists.
            if (dsResult.Tables[0].Rows.Count > 0)
            {
                string COLCalcFormula = "";
                string COLStyleAndType = "";
                // Sheet layout data: a style and a type per column, keyed by column letter.
                NpoiSheetData fmSheetData = new NpoiSheetData();
                fmSheetData.ColumnStyle = new Dictionary<string, NpoiColumnStyle>();
                NpoiColumnStyle fmCellData = new NpoiColumnStyle();
                // Column B receives the text data format "@".
                fmCellData.DataFormat = "@";
                fmSheetData.ColumnStyle.Add("B", fmCellData);
                fmSheetData.ColumnType = new Dictionary<string, NpoiColumnType>();

                
                string sFinalActionJJ = "";

                // List-price template from GetBJJSGS, where JGBJJ stands for the base price and
                // entry ids for TZYZ values. It is emptied when the TZYZ columns are off, so no
                // list-price formula is written then.
                string sM =  GetBJJSGS(PageParam.GetRTrimString("JGBID"));
                if (!bZSBJZC) sM = "";
                string sD = "";
                string sE = "";
                // dicCLEXY maps the one-based number of each material price column to "1" until
                // its first nonzero row, then to that row's sheet number. lstCLE keeps those
                // columns in table order.
                Dictionary<int, string> dicCLEXY = new Dictionary<int, string>();
                List<int> lstCLE = new List<int>();
                // Classifies columns by name, and every listed kind is written with String type.
                // GetLMZF counts from 1, so i + 1 gives the letter of table column i.
                for (int i = 0; i < dsResult.Tables[0].Columns.Count; i++)
                {
                    //字符类型
                    if (dsResult.Tables[0].Columns[i].ColumnName.StartsWith("XLXSJGBMX_XH"))
                    {
                        COLStyleAndType = TExcelData.ColIndexToReference(i);
                        fmSheetData.ColumnType.Add(COLStyleAndType, NpoiColumnType.String);

                    }
                    else if (dsResult.Tables[0].Columns[i].ColumnName.StartsWith("XLXSJGBMX_JJ"))
                    {
                        COLStyleAndType = TExcelData.ColIndexToReference(i);
                        fmSheetData.ColumnType.Add(COLStyleAndType, NpoiColumnType.String);
                        // sD is the letter of the base-price column, which receives the base-price
                        // formula.
                        sD = GetLMZF(i + 1);
                    }
                    else if (dsResult.Tables[0].Columns[i].ColumnName.StartsWith("XLXSJGBMX_BJ"))
                    {
                        COLStyleAndType = TExcelData.ColIndexToReference(i);
                        fmSheetData.ColumnType.Add(COLStyleAndType, NpoiColumnType.String);
                        // sE is the letter of the list-price column, which receives the list-price
                        // formula.
                        sE = GetLMZF(i + 1);
                    }
                    else if (dsResult.Tables[0].Columns[i].ColumnName.StartsWith("TZYZ_JZ"))
                    {
                        COLStyleAndType = TExcelData.ColIndexToReference(i);
                        fmSheetData.ColumnType.Add(COLStyleAndType, NpoiColumnType.String);
                        string sTZYZID = dsResult.Tables[0].Columns[i].ColumnName;
                        sTZYZID = sTZYZID.Replace("TZYZ_", "");
                        // Replaces the entry id in the template with its column letter followed by
                        // the placeholder "row". For example, JZ01 in column G becomes "Grow".
                        sM = sM.Replace(sTZYZID, GetLMZF(i + 1) + "row");
                    }
                    else if (dsResult.Tables[0].Columns[i].ColumnName.StartsWith("CLZL"))
                    {
                        COLStyleAndType = TExcelData.ColIndexToReference(i);
                        fmSheetData.ColumnType.Add(COLStyleAndType, NpoiColumnType.String);
                    }
                    else if (dsResult.Tables[0].Columns[i].ColumnName.EndsWith("_SL"))
                    {
                        COLStyleAndType = TExcelData.ColIndexToReference(i);
                        fmSheetData.ColumnType.Add(COLStyleAndType, NpoiColumnType.String);
                        // A quantity column starts a new "+" term and a price column multiplies
                        // it. Since each quantity column comes before its price column, the result
                        // is a sum of quantity × price, such as "+Hrow*Jrow+Lrow*Mrow".
                        sFinalActionJJ = sFinalActionJJ + "+" + GetLMZF(i + 1) + "row";
                    }
                    else if (dsResult.Tables[0].Columns[i].ColumnName.EndsWith("_WLJG"))
                    {
                        COLStyleAndType = TExcelData.ColIndexToReference(i);
                        fmSheetData.ColumnType.Add(COLStyleAndType, NpoiColumnType.String);
                        sFinalActionJJ = sFinalActionJJ + "*" + GetLMZF(i + 1) + "row";
                    }
                    else if (dsResult.Tables[0].Columns[i].ColumnName.EndsWith("_WLCB"))
                    {
                        COLStyleAndType = TExcelData.ColIndexToReference(i);
                        fmSheetData.ColumnType.Add(COLStyleAndType, NpoiColumnType.String);
                    }
                    else if (dsResult.Tables[0].Columns[i].ColumnName.EndsWith("_CLJG"))
                    {
                        COLStyleAndType = TExcelData.ColIndexToReference(i);
                        fmSheetData.ColumnType.Add(COLStyleAndType, NpoiColumnType.String);
                        sFinalActionJJ = sFinalActionJJ + "*" + GetLMZF(i + 1) + "row";
                        // Material price columns start with "1", meaning no source row has been
                        // found yet.
                        dicCLEXY.Add(i + 1, "1");
                        lstCLE.Add(i + 1);
                    }
                    else if (dsResult.Tables[0].Columns[i].ColumnName.EndsWith("_CLCB"))
                    {
                        COLStyleAndType = TExcelData.ColIndexToReference(i);
                        fmSheetData.ColumnType.Add(COLStyleAndType, NpoiColumnType.String);
                    }
                }

                MacLog.TraceFormat(string.Format("NpoiCellData cd = new NpoiCellData();"));
                NpoiCellData cd = new NpoiCellData();
                cd.CellFormula = new Dictionary<string, string> ();

                // Rows are walked only if at least one formula has to be written.
                if (!sFinalActionJJ.Equals("") || !sM.Equals(""))
                {
                    for (int i = 0; i < dsResult.Tables[0].Rows.Count; i++)
                    {
                        int j=0;
                        // Row 1 of the sheet is the header, so table row 0 is sheet row 2.
                        j =i + 2;
                        var sRow = j.ToString().Trim();


                        if (!sFinalActionJJ.Equals(""))
                        {
                            // The leading '+' is dropped on the first row; later rows find nothing
                            // to trim.
                            sFinalActionJJ = sFinalActionJJ.TrimStart('+');
                            var sJJFormula = sFinalActionJJ.Replace("row", sRow);
                            // The base-price cell gets the quantity × price sum. For example, in
                            // row 2: "H2*J2+L2*M2".
                            cd.CellFormula.Add(sD + sRow, sJJFormula); 

                            // For each material price column, a row with a zero value gets no
                            // formula. The first nonzero row keeps its value and becomes the
                            // source, and each later nonzero row gets a reference to that cell.
                            // For example, M5 gets "M2", so editing M2 changes them all.
                            foreach (int k in lstCLE)
                            {
                                // Reads the price column's own value in this row; k is one-based
                                // and the row indexer zero-based.
                                double dbSL = CMISproConvert.StrToFloat(dsResult.Tables[0].Rows[i][k-1].ToString(), 0);
                                if (dbSL == 0)
                                {
                                    //用量为0的不用计算公式，避免因为为0了引向错误
                                }
                                else if (dicCLEXY[k].Equals("1"))
                                {
                                    dicCLEXY[k] = sRow;
                                }
                                else cd.CellFormula.Add(GetLMZF(k) + sRow, GetLMZF(k) + dicCLEXY[k]);
                            }

                        }
                        if (!sM.Equals(""))
                        {
                            // The first row that reaches this point replaces JGBJJ in sM for good,
                            // with the bracketed sum or the base-price cell. The "row"
                            // placeholders remain in the text, so each row only substitutes its
                            // own number.
                            if (!sFinalActionJJ.Equals("")) sM = sM.Replace("JGBJJ", "(" + sFinalActionJJ + ")");
                            else sM = sM.Replace("JGBJJ", sD + "row");
                            // For example, "(JGBJJ+JZ01)/(1-(JZ02)/100.00)" with no material
                            // columns, base price in F and entries in G and H, gives
                            // "(F2+G2)/(1-(H2)/100.00)" in row 2.
                            var sBJFormula = sM.Replace("row", sRow);
                            cd.CellFormula.Add(sE + sRow, sBJFormula);
                        }

                    }
                }
                MacLog.TraceFormat(string.Format("cd.CellFormula-end"));
                string err = "";
                // Writes the table with its formulas, column styles and types; problems are
                // reported through err.
                TExcelData.CreateExcel_XLSX_NPOI(sWJNM, dsResult, true, cd, fmSheetData, ref err);
                MacLog.TraceFormat(string.Format("CreateExcel_XLSX_NPOI-end"));

                if (err.Equals(""))
                {
                    FileInfo FItem = new FileInfo(sWJNM);

                    // The download goes through the temp-file handler. Both names are URL-encoded,
                    // and the URL is JavaScript-string-encoded before it is placed in the script.
                    string sURL = ResolveClientUrl("~") + "/N_MODEL/Dialog/TempFileDownload.ashx?TempFileName=" + HttpUtility.UrlEncode(FItem.Name) + "&FileName=" + HttpUtility.UrlEncode(baseFileName + FItem.Extension);
                    // A zero-size div holding a zero-size iframe is added to the page, and loading
                    // the URL in the iframe starts the download without leaving the page.
                    string sScript = "var JLDCDiv = document.createElement('div');JLDCDiv.style.width=0;JLDCDiv.style.height=0;JLDCDiv.id = 'DivifrDownLoad'; var ele=document.documentElement||document.body;ele.appendChild(JLDCDiv);var iJLDCfrm = document.createElement('iframe');iJLDCfrm.id = 'iJLDCfrmDownLoad';iJLDCfrm.src = '" + HttpUtility.JavaScriptStringEncode(sURL) + "';iJLDCfrm.style.width = 0;iJLDCfrm.style.height = 0; JLDCDiv.appendChild(iJLDCfrm);";
                    AJAXRunScript(this, "OPENJLDC", sScript);

                }
                else
                {
                    ShowMessage(err);
                }
            }
            else
            {
                // Nothing is written when the table has no rows.
                ShowMessage("无记录可以导出！");
            }
            MacLog.TraceFormat(string.Format("btnSJDC_Click-end"));
        }
        #endregion
        #endregion

        #region 自定义方法

        /// <summary>
        /// Turns a one-based column number into its letters, with at most two letters: 1→A, 26→Z,
        /// 28→AB, 52→AZ, 702→ZZ. A remainder of 0 means the last letter is Z and the first letter
        /// comes from one less. Numbers above 702 would need a first-letter key past 26, which the
        /// table lacks, so callers must stay within 1–702.
        /// </summary>
        public static string GetLMZF(int i)
        {

            string sresult = "";
            Dictionary<int, string> dicEXCEL = new Dictionary<int, string>();
            dicEXCEL.Add(1,"A");
            dicEXCEL.Add(2,"B");
            dicEXCEL.Add(3,"C");
            dicEXCEL.Add(4,"D");
            dicEXCEL.Add(5,"E");
            dicEXCEL.Add(6,"F");
            dicEXCEL.Add(7,"G");
            dicEXCEL.Add(8,"H");
            dicEXCEL.Add(9,"I");
            dicEXCEL.Add(10,"J");
            dicEXCEL.Add(11,"K");
            dicEXCEL.Add(12,"L");
            dicEXCEL.Add(13,"M");
            dicEXCEL.Add(14,"N");
            dicEXCEL.Add(15,"O");
            dicEXCEL.Add(16,"P");
            dicEXCEL.Add(17,"Q");
            dicEXCEL.Add(18,"R");
            dicEXCEL.Add(19,"S");
            dicEXCEL.Add(20,"T");
            dicEXCEL.Add(21,"U");
            dicEXCEL.Add(22,"V");
            dicEXCEL.Add(23,"W");
            dicEXCEL.Add(24,"X");
            dicEXCEL.Add(25,"Y");
            dicEXCEL.Add(26,"Z");
            // Key 0 gives the empty prefix for 1–26; key -1 is reached only for i = 0, which
            // yields "Z".
            dicEXCEL.Add(0,"");
            dicEXCEL.Add(-1,"");

            int divider = i / 26;
            int residual = i % 26;



            if (residual == 0)  sresult = dicEXCEL[divider-1] + "Z";
            else sresult = dicEXCEL[divider] + dicEXCEL[residual];

            return sresult;


        }

        /// <summary>
        /// Returns the list-price formula template for a JGBID: the stored XLXSJGB_JSGS text when
        /// present, otherwise one built from the entries of GetdsJGBYZ_JGE. JGBJJ stands for the
        /// base price and entry ids for their values. Entries are grouped by XLXSTZYZ_TJYZID, and
        /// each group takes the XLXSTZYZ_JJFS of its first row.
        /// </summary>
        public static string GetBJJSGS(string sJGBID)
        {
            //计算公式例子  (JGBJJ+110)/(1-90/100.00)
            string result = "";
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlTmp = new SqlBuilder(dberp);
            sqlTmp.Clear();
            sqlTmp.Add("select XLXSJGB_JSGS from XLXSJGB where XLXSJGB_JGBID=:pJGBID ");
            sqlTmp.ParamByName("pJGBID").Value = sJGBID;
            DataSet dSet = dberp.OpenDataSet(sqlTmp);

            //优先取表价表的计算公式
            if (dSet.Tables[0].Rows.Count > 0)
            {
                // Only the first row's formula is used, and a blank formula counts as missing.
                result = dSet.Tables[0].Rows[0]["XLXSJGB_JSGS"].ToString().Trim();
            }
            //如果不存在-则
            if (result.Equals(""))
            {
                // Fallback: the formula is built from the rows that XLBJDUtils.GetdsJGBYZ_JGE
                // returns.
                var dstemp = new DataSet();
                XLBJDUtils.GetdsJGBYZ_JGE(sJGBID, ref dstemp);

                //转换成计算公式
                var dic = new Dictionary<string, string>();
                var dicfs = new Dictionary<string, string>();
                string jsgszwjj = "";




                foreach (DataRow dr in dstemp.Tables[0].Rows)
                {
                    var yzid = dr["XLXSTZYZ_TJYZID"].ToString().Trim();
                    var sJGZID = dr["XLXSJGBYZ_YZID"].ToString().Trim();
                    var jjfs = dr["XLXSTZYZ_JJFS"].ToString().Trim();
                    // Any row with mode "SX" stops the build, and the method returns an empty
                    // string, so no list-price formula is written.
                    if (jjfs.Equals("SX")) return result;

                    if (jsgszwjj.Equals("")) jsgszwjj = jjfs;

                    if (!dicfs.ContainsKey(yzid)) dicfs.Add(yzid, jjfs);
                    // Ids in one group are joined with '+'. For example, group P holding JZ01 and
                    // JZ02 gives "JZ01+JZ02".
                    if (dic.ContainsKey(yzid))
                    {
                        var strjsgs = dic[yzid] + "+" + sJGZID;
                        dic[yzid] = strjsgs;
                    }
                    else dic.Add(yzid, sJGZID);
                }

                var strjsdjjd = "";
                var strjsdjkd = "";
                var strjsdjjj = "";
                // JD groups multiply by (1 + sum/100), JJ groups add the sum, and KD groups divide
                // by (1 − sum/100). Groups with any other mode are skipped, in the order the
                // dictionary yields its keys.
                foreach (string key in dic.Keys)
                {
                    if (dicfs[key].Equals("JD"))
                    {
                        strjsdjjd = strjsdjjd + "*(1+(" + dic[key] + ")/100.00)";
                    }
                    else if (dicfs[key].Equals("JJ"))
                    {
                        strjsdjjj = strjsdjjj + "+" + dic[key];
                    }
                    else if (dicfs[key].Equals("KD"))
                    {
                        strjsdjkd = strjsdjkd + "/(1-(" + dic[key] + ")/100.00)";
                    }
                }

                result = "JGBJJ";
                // XLBJDUtils.JJFirst_JGBYZ picks the order: amounts first in brackets and then
                // percentages, or percentages first with amounts last. For example, a JJ group
                // JZ01 and a KD group JZ02 give "(JGBJJ+JZ01)/(1-(JZ02)/100.00)" or
                // "JGBJJ/(1-(JZ02)/100.00)+JZ01".
                if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
                {
                    if (!strjsdjjj.Equals(""))
                    {
                        result += strjsdjjj;
                        result = "(" + result + ")";
                    }
                    if (!strjsdjjd.Equals("")) result += strjsdjjd;
                    if (!strjsdjkd.Equals("")) result += strjsdjkd;
                }
                else
                {
                    if (!strjsdjjd.Equals("")) result += strjsdjjd;
                    if (!strjsdjkd.Equals("")) result += strjsdjkd;
                    if (!strjsdjjj.Equals("")) result += strjsdjjj;
                }




            }

            return result;
        }
        #endregion

        #region 增加Grid字段列
        /// <summary>
        /// Adds a checkbox column as a BoundField in the grid plus a matching gtGridView_Column.
        /// The edit type is always CheckBox; the last argument only selects this overload.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            // 新增因为有checkbox而添加的功能
            BoundField colItem = new BoundField();
            colItem.DataField = sDataField;
            colItem.HeaderText = HeadText;
            colItem.ItemStyle.Width = Width;
            colItem.HeaderStyle.Width = Width;
            grdXLJGBMX.Columns.Add(colItem);
            gtGridView_Column gtVColumn = new gtGridView_Column();
            gtVColumn.DataField = sDataField;
            gtVColumn.EditType = TEditType.CheckBox;
            // Every AddColumn overload inserts its extended column at position 0, so ColumnsEx
            // holds them newest first.
            grdXLJGBMX.ColumnsEx.Insert(0, gtVColumn);


        }
        /// <summary>
        /// 自定义新增GRID请使用此方法
        /// </summary>
        /// <param name="sDataField"></param>
        /// <param name="HeadText"></param>
        /// <param name="Width"></param>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            // Read-only text column with a fixed width and hints shown; used for the unit and
            // _WLXX columns.
            BoundField colItem = new BoundField();
            colItem.DataField = sDataField;
            colItem.HeaderText = HeadText;
            colItem.ItemStyle.Width = Width;
            colItem.HeaderStyle.Width = Width;
            grdXLJGBMX.Columns.Add(colItem);
            gtGridView_Column gtVColumn = new gtGridView_Column();
            gtVColumn.DataField = sDataField;
            gtVColumn.EditType = TEditType.ReadOnly;
            gtVColumn.ShowHint = true;
            grdXLJGBMX.ColumnsEx.Insert(0, gtVColumn);


        }

        /// <summary>
        /// Read-only column with a given alignment; used for the '...' filler column, centred.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, HorizontalAlign Align)
        {
            BoundField colItem = new BoundField();
            colItem.DataField = sDataField;
            colItem.HeaderText = HeadText;
            colItem.ItemStyle.Width = Width;
            colItem.ItemStyle.HorizontalAlign = Align;
            colItem.HeaderStyle.Width = Width;
            grdXLJGBMX.Columns.Add(colItem);
            gtGridView_Column gtVColumn = new gtGridView_Column();
            gtVColumn.DataField = sDataField;
            gtVColumn.EditType = TEditType.ReadOnly;
            gtVColumn.ShowHint = true;
            grdXLJGBMX.ColumnsEx.Insert(0, gtVColumn);
        }
        /// <summary>
        /// 自定义数值格列表头
        /// </summary>
        /// <param name="sDataField"></param>
        /// <param name="HeadText"></param>
        /// <param name="NumberDecimalPlace"></param>
        /// <param name="Width"></param>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            // Numeric column: right-aligned and edited as Number with the given decimal places.
            // Whenever two ints follow the header, the arguments are decimals then width.
            BoundField colItem = new BoundField();
            colItem.DataField = sDataField;
            colItem.HeaderText = HeadText;
            colItem.ItemStyle.Width = Width;
            colItem.HeaderStyle.Width = Width;
            colItem.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            grdXLJGBMX.Columns.Add(colItem);
            gtGridView_Column gtVColumn = new gtGridView_Column();
            gtVColumn.DataField = sDataField;
            gtVColumn.EditType = TEditType.Number;
            gtVColumn.ShowHint = true;
            gtVColumn.NumberDecimalPlace = NumberDecimalPlace;
            grdXLJGBMX.ColumnsEx.Insert(0, gtVColumn);
        }
        /// <summary>
        /// Date/time column that is 125 wide for DateTimeNoSeconds and 72 wide otherwise.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField colItem = new BoundField();
            colItem.DataField = sDataField;
            colItem.HeaderText = HeadText;
            colItem.ItemStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTimeNoSeconds ? 125 : 72;
            colItem.HeaderStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTimeNoSeconds ? 125 : 72;
            grdXLJGBMX.Columns.Add(colItem);
            gtGridView_Column gtVColumn = new gtGridView_Column();
            gtVColumn.DataField = sDataField;
            gtVColumn.EditType = TEditType.DateTime;
            gtVColumn.DateTimeEditKins = DateTimeKind;
            grdXLJGBMX.ColumnsEx.Insert(0, gtVColumn);
        }
        #endregion
        #region 属性

        /// <summary>
        /// Typed view of the master page, through which Page_Load switches off the toolbar buttons.
        /// </summary>
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        #endregion
    }
}
