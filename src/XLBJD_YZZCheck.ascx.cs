/*
 * Lists the lines of one quotation whose stored YZZ values differ from the values recomputed from
 * the threshold tables, adds a subtotal row for each group, and lets the user confirm a
 * recalculation. Page_Load configures the grid, and InitGrid and AddColumn insert one numeric
 * column per requested YZID. On first load, and again on paging, GetSQLDataSet runs. It reads the
 * YZID lists from page parameters, filters them with SplitYZIDList and IsYZID, and stitches one
 * GetBJSLTJYS_SQL fragment per YZID into a union of flagged detail rows and grouped subtotal rows.
 * btnQR_Click asks once for confirmation, then runs XLBJDCalcUtils.CalcWithBJSLYZZCheck in a
 * single transaction and closes the dialog on success.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_CONTROL.Tools;
using System.Data;
using BraraRia.N_MISPRO.Exceptions;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Single-grid dialog whose rows come only from GetSQLDataSet. Before each base query the
    /// entity's own select is replaced by one that returns no rows, so the base query machinery
    /// still runs but adds nothing. The page parameters BJDID, BJFLID, the seven sYZIDList values,
    /// BJBM and CPBJMRXSWS drive every request, and iXSWS is recomputed on each load.
    /// </summary>
    public class XLBJD_YZZCheck : SingleGridBase
    {
        protected Table CustomButton;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtGridView ContentGrid;

        /// <summary>
        /// Handed to the base class as CurEntity. Its EntityTable.QuerySelSql is overwritten with
        /// an empty-result select before every base query, and it performs both GridDataBind calls
        /// that bind GetSQLDataSet's table to ContentGrid.
        /// </summary>
        private XLBJD_YZZCheckEntity entity = new XLBJD_YZZCheckEntity();
        /// <summary>
        /// Minimum decimal places for the XLXSBJDMX_CPBJ column. Page_Load replaces the initial 5
        /// with option BJU002, clamped to 0..8, before the value is used, so the initializer
        /// matters only until then.
        /// </summary>
        private int iXSWS = 5;

        /// <summary>
        /// 人工核对阈值、经计算得出参数的计算设置
        /// </summary>
        public XLBJD_YZZCheck()
        {
        }

        /// <summary>
        /// Hides the base Master with the typed MasterSingleGrid so the toolbar flags can be set
        /// directly. The explicit cast throws InvalidCastException if the page's master is of any
        /// other type.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid)((System.Web.UI.Page)this).Master;
            }
        }

        /// <summary>
        /// Runs on every request, postbacks included, in a fixed order: base properties, toolbar
        /// flags, InitPage, column lookups and formats, the dynamic YZZ columns, and last the
        /// first-load query. The columns must be in place before any bind, so InitGrid has to stay
        /// ahead of the query call.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000; //XLBJDYZZCheck
            UMName = "线缆销售报价单";

            // Master, grid and entity are handed to the SingleGridBase properties before InitPage
            // is called, so InitPage runs with these values already in place.
            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity as EntityManager;

            PageHeight = 600;
            PageWidth = 750;

            // A row's data keys are XLXSBJDMX_BJDID, XLXSBJDMX_XH and XLXSBJDMX_BJCP.
            // moduleGV_RowDataBound reads the BJCP key to spot subtotal rows, so BJCP has to stay
            // in this list.
            DataKeyNames = new string[] { "XLXSBJDMX_BJDID", "XLXSBJDMX_XH", "XLXSBJDMX_BJCP" };

            // Every master toolbar action is switched off. The grid only displays rows here, and
            // the page's own actions are btnQR_Click and btnQX_Click.
            Master.EnableNewBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableAttachBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableQueryBtn = false;
            Master.EnablePrintBtn = false;

            InitPage();

            // Gives the XLXSBJDMX_XLYSID column a value list read from XLYSB on DBERP, which pairs
            // each XLYSB_XLYSID with its XLYSB_XLYSMC.
            TGtGridView.SetGrdColItems("DBERP", ContentGrid.FindColumnExByFieldName("XLXSBJDMX_XLYSID"),
                " select XLYSB_XLYSID,XLYSB_XLYSMC from XLYSB ");

            // Option BJU002 sets the minimum number of decimal places. An empty option gives 5;
            // otherwise the parsed number is clamped to 0..8. For example, BJU002 = 12 becomes 8
            // and -1 becomes 0.
            iXSWS = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (iXSWS < 0) iXSWS = 0;
            else if (iXSWS > 8) iXSWS = 8;

            // CPBJMRXSWS and BJBM come from the caller's page parameters. A non-empty BJBM renames
            // the CPBJ header to BJBM and the BJJE header to BJBM followed by '金额'.
            string sCPBJMRXSWS = PageParam.GetRTrimString("CPBJMRXSWS");
            string sBJBM = PageParam.GetRTrimString("BJBM");
            if (!sBJBM.Equals(""))
            {
                ContentGrid.FindColumnByFieldName("XLXSBJDMX_CPBJ").HeaderText = sBJBM;
                ContentGrid.FindColumnByFieldName("XLXSBJDMX_BJJE").HeaderText = sBJBM + "金额";
            }
            // CPBJ shows the larger of CPBJMRXSWS and iXSWS decimal places. With CPBJMRXSWS = 6
            // and iXSWS = 5 the column uses 6; with CPBJMRXSWS = 3 it keeps 5.
            ContentGrid.FindColumnExByFieldName("XLXSBJDMX_CPBJ").NumberDecimalPlace =
                CMISproConvert.StrToInt(sCPBJMRXSWS) > iXSWS ? CMISproConvert.StrToInt(sCPBJMRXSWS) : iXSWS;

            // The client double-click handler only returns false, so double-clicking a row starts
            // no row action from this page.
            this.ModuleGV.OnClientDblClick = "return false;";
            // InitGrid runs on postbacks as well as on the first load. It always comes before the
            // query, so the inserted XLXSBJDYZZ0_YZZnn columns exist when ContentGrid is bound.
            InitGrid();

            // On postbacks no query runs from here. moduleGV_PageIndexChanging reruns the query
            // when the page index changes.
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The condition 1<>1 is always false, so the entity's own select returns no rows.
            // base.Master_OnStandardQuery still runs but reads nothing from XLXSBJDMX, and the
            // real rows come from GetSQLDataSet.
            this.entity.EntityTable.QuerySelSql = "select top 1 XLXSBJDMX_BJDID  from XLXSBJDMX where 1<>1";
            base.Master_OnStandardQuery(sender, e);
            DataSet ds = GetSQLDataSet();
            // The grid is bound twice: first through the entity with tSession, then with table 0
            // of GetSQLDataSet and its row count. DataSource is then pointed at the same DataSet.
            // moduleGV_PageIndexChanging repeats this exact sequence, so the two handlers must be
            // kept in step.
            entity.GridDataBind(ContentGrid, tSession);
            entity.GridDataBind(ContentGrid, ds.Tables[0], ds.Tables[0].Rows.Count);
            ContentGrid.DataSource = ds;
        }
        /// <summary>
        /// The paging counterpart of Master_OnStandardQuery. SelectedIndex is cleared before the
        /// base handler moves to the new page, then the same empty-result entity select,
        /// GetSQLDataSet call and double bind follow.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            this.entity.EntityTable.QuerySelSql = "select top 1 XLXSBJDMX_BJDID  from XLXSBJDMX where 1<>1";
            ContentGrid.SelectedIndex = -1;//解决数据维护空白问题
            base.moduleGV_PageIndexChanging(sender, e);
            DataSet ds = GetSQLDataSet();
            entity.GridDataBind(ContentGrid, tSession);
            entity.GridDataBind(ContentGrid, ds.Tables[0], ds.Tables[0].Rows.Count);
            ContentGrid.DataSource = ds;
        }
        /// <summary>
        /// Tints subtotal rows light cyan before the base handler runs. Subtotal rows from
        /// GetSQLDataSet carry '小计：' in XLXSBJDMX_BJCP. Because the test is a substring match on
        /// the trimmed key, a detail row whose BJCP text contains '小计' is tinted as well.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // DataKeys is indexed by e.Row.RowIndex, which counts rows on the current grid
                // page. Header and footer rows never reach this lookup because of the DataRow
                // check above.
                if (ContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDMX_BJCP"].ToString().Trim().Contains("小计"))
                {
                    e.Row.BackColor = System.Drawing.ColorTranslator.FromHtml("#E0FFFF");
                }
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        /// <summary>
        /// Builds and runs one query in two halves joined by union all. A product key here means
        /// XLXHID compared upper-cased, plus XLGGID, XLBZID, and DYDJID with null read as ' '. The
        /// first half (PX 0) returns lines of BJDID whose key holds a line where at least one
        /// YZID's stored value differs from the recomputed one. The second half (PX 1) returns one
        /// subtotal row per key with the recomputed values summed.
        /// </summary>
        private DataSet GetSQLDataSet()
        {
            string BJDID = PageParam.GetRTrimString("BJDID");
            string BJFLID = PageParam.GetRTrimString("BJFLID");
            string sBJU003 = GetOption("BJU003");
            string sZXJLDW = XLBJDUtils.GetsJSDW(sBJU003, sBJU003);

            // Each list keeps only entries of the form BJ followed by digits, and empty or
            // malformed entries disappear here. A parameter such as 'BJ01,,BJx2,BJ05' yields BJ01
            // and BJ05.
            string[] sYZIDList2 = SplitYZIDList(PageParam.GetRTrimString("sYZIDList2"));
            string[] sYZIDList3 = SplitYZIDList(PageParam.GetRTrimString("sYZIDList3"));
            string[] sYZIDList6 = SplitYZIDList(PageParam.GetRTrimString("sYZIDList6"));
            string[] sYZIDListE = SplitYZIDList(PageParam.GetRTrimString("sYZIDListE"));
            string[] sYZIDListF = SplitYZIDList(PageParam.GetRTrimString("sYZIDListF"));
            string[] sYZIDListG = SplitYZIDList(PageParam.GetRTrimString("sYZIDListG"));
            string[] sYZIDListH = SplitYZIDList(PageParam.GetRTrimString("sYZIDListH"));
            // When all seven lists have ids, the H list is emptied, so H ids are left out of both
            // halves of the query. InitGrid applies the mirror rule when it builds columns. The
            // two must agree, because a bound column whose data field is missing from the result
            // fails when the grid binds.
            if (sYZIDList2.Length > 0 && sYZIDList3.Length > 0 && sYZIDList6.Length > 0 &&
                sYZIDListE.Length > 0 && sYZIDListF.Length > 0 && sYZIDListG.Length > 0 && sYZIDListH.Length > 0)
            {
                sYZIDListH = new string[0];
            }

            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            // PX 0 marks real detail lines. The XLBZ column joins the trimmed XLBZID and
            // XLBZ_XLBZLXMC with '|'. The subtotal half returns the plain XLBZID in this position.
            SQL.Add("select 0 as PX,XLXSBJDMX_XSSX,XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,rtrim(XLXSBJDMX_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC) as XLBZ,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,");
            SQL.Add("       XLXSBJDMX_JLDW,XLXSBJDMX_BJCP,XLXSBJDMX_BJSL,XLXSBJDMX_XLYSID,");
            // Selects one stored column per YZID, named by removing BJ: 'BJ05' selects
            // XLXSBJDYZZ0_YZZ05. Lists are emitted in the order 2, 3, 6, E, G, F, H. The subtotal
            // half must list the same columns in the same order, because union all matches columns
            // by position.
            for (int i = 0; i < sYZIDList2.Length; i++)
            {
                SQL.Add(string.Format(" XLXSBJDYZZ0_YZZ{0},", sYZIDList2[i].Replace("BJ", "")));
            }
            for (int i = 0; i < sYZIDList3.Length; i++)
            {
                SQL.Add(string.Format(" XLXSBJDYZZ0_YZZ{0},", sYZIDList3[i].Replace("BJ", "")));
            }
            for (int i = 0; i < sYZIDList6.Length; i++)
            {
                SQL.Add(string.Format(" XLXSBJDYZZ0_YZZ{0},", sYZIDList6[i].Replace("BJ", "")));
            }
            for (int i = 0; i < sYZIDListE.Length; i++)
            {
                SQL.Add(string.Format(" XLXSBJDYZZ0_YZZ{0},", sYZIDListE[i].Replace("BJ", "")));
            }
            for (int i = 0; i < sYZIDListG.Length; i++)
            {
                SQL.Add(string.Format(" XLXSBJDYZZ0_YZZ{0},", sYZIDListG[i].Replace("BJ", "")));
            }
            for (int i = 0; i < sYZIDListF.Length; i++)
            {
                SQL.Add(string.Format(" XLXSBJDYZZ0_YZZ{0},", sYZIDListF[i].Replace("BJ", "")));
            }
            for (int i = 0; i < sYZIDListH.Length; i++)
            {
                SQL.Add(string.Format(" XLXSBJDYZZ0_YZZ{0},", sYZIDListH[i].Replace("BJ", "")));
            }
            SQL.Add("       XLXSBJDMX_CPBJ,XLXSBJDMX_BJJE,XLXSBJDMX_WHR,XLXSBJDMX_WHRID,XLXSBJDMX_WHSJ ");
            // cur is the alias that the exists correlations below refer to. The left join to XLBZ
            // only supplies the XLBZ text and keeps lines that have no XLBZ row.
            SQL.Add("   from XLXSBJDMX cur ");
            SQL.Add("   left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID  ");
            // Stored YZZ values come from XLXSBJDYZZ0, one row per BJDID and XH. The left join
            // keeps lines without a stored row, and their values are then null.
            SQL.Add("   left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID=XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH=XLXSBJDMX_XH ");
            // :pBJDID is bound once, at the end, and is used by both halves. The fragments from
            // GetBJSLTJYS_SQL embed BJDID as a quoted literal instead.
            SQL.Add("   where XLXSBJDMX_BJDID = :pBJDID ");
            SQL.Add("     and (");
            // firstOR puts ' or ' between the exists tests of all seven lists, so the block reads
            // 'and ( exists(...) or exists(...) )'. A line qualifies when any one YZID reports a
            // mismatch in its key.
            bool firstOR = true;//第1个OR
            for (int i = 0; i < sYZIDList2.Length; i++)
            {
                if (!firstOR) SQL.Add("  or ");
                firstOR = false;
                // Each exists wraps a fragment in exists mode, which ends inside its own where
                // clause. The conditions appended after it tie the inner line tmp to the outer
                // line cur by product key. Without them, a single mismatch anywhere in the
                // quotation would list every line.
                SQL.Add("      exists (");
                GetBJSLTJYS_SQL(SQL, BJDID, BJFLID, "2", sYZIDList2[i], sBJU003, "exists");
                SQL.Add("          and upper(cur.XLXSBJDMX_XLXHID)=upper(tmp.XLXSBJDMX_XLXHID)");
                SQL.Add("          and cur.XLXSBJDMX_XLGGID=tmp.XLXSBJDMX_XLGGID");
                SQL.Add("          and cur.XLXSBJDMX_XLBZID=tmp.XLXSBJDMX_XLBZID");
                SQL.Add("          and isnull(cur.XLXSBJDMX_DYDJID,' ')=isnull(tmp.XLXSBJDMX_DYDJID,' ')");
                SQL.Add("              ) ");//and exists
            }
            for (int i = 0; i < sYZIDList3.Length; i++)
            {
                if (!firstOR) SQL.Add("  or ");
                firstOR = false;
                SQL.Add("      exists (");
                GetBJSLTJYS_SQL(SQL, BJDID, BJFLID, "3", sYZIDList3[i], sBJU003, "exists");
                SQL.Add("          and upper(cur.XLXSBJDMX_XLXHID)=upper(tmp.XLXSBJDMX_XLXHID)");
                SQL.Add("          and cur.XLXSBJDMX_XLGGID=tmp.XLXSBJDMX_XLGGID");
                SQL.Add("          and cur.XLXSBJDMX_XLBZID=tmp.XLXSBJDMX_XLBZID");
                SQL.Add("          and isnull(cur.XLXSBJDMX_DYDJID,' ')=isnull(tmp.XLXSBJDMX_DYDJID,' ')");
                SQL.Add("              ) ");//and exists
            }
            for (int i = 0; i < sYZIDList6.Length; i++)
            {
                if (!firstOR) SQL.Add("  or ");
                firstOR = false;
                SQL.Add("      exists (");
                GetBJSLTJYS_SQL(SQL, BJDID, BJFLID, "6", sYZIDList6[i], sBJU003, "exists");
                SQL.Add("          and upper(cur.XLXSBJDMX_XLXHID)=upper(tmp.XLXSBJDMX_XLXHID)");
                SQL.Add("          and cur.XLXSBJDMX_XLGGID=tmp.XLXSBJDMX_XLGGID");
                SQL.Add("          and cur.XLXSBJDMX_XLBZID=tmp.XLXSBJDMX_XLBZID");
                SQL.Add("          and isnull(cur.XLXSBJDMX_DYDJID,' ')=isnull(tmp.XLXSBJDMX_DYDJID,' ')");
                SQL.Add("              ) ");//and exists
            }
            for (int i = 0; i < sYZIDListE.Length; i++)
            {
                if (!firstOR) SQL.Add("  or ");
                firstOR = false;
                SQL.Add("      exists (");
                GetBJSLTJYS_SQL(SQL, BJDID, BJFLID, "E", sYZIDListE[i], sBJU003, "exists");
                SQL.Add("          and upper(cur.XLXSBJDMX_XLXHID)=upper(tmp.XLXSBJDMX_XLXHID)");
                SQL.Add("          and cur.XLXSBJDMX_XLGGID=tmp.XLXSBJDMX_XLGGID");
                SQL.Add("          and cur.XLXSBJDMX_XLBZID=tmp.XLXSBJDMX_XLBZID");
                SQL.Add("          and isnull(cur.XLXSBJDMX_DYDJID,' ')=isnull(tmp.XLXSBJDMX_DYDJID,' ')");
                SQL.Add("              ) ");//and exists
            }
            for (int i = 0; i < sYZIDListG.Length; i++)
            {
                if (!firstOR) SQL.Add("  or ");
                firstOR = false;
                SQL.Add("      exists (");
                GetBJSLTJYS_SQL(SQL, BJDID, BJFLID, "G", sYZIDListG[i], sBJU003, "exists");
                SQL.Add("          and upper(cur.XLXSBJDMX_XLXHID)=upper(tmp.XLXSBJDMX_XLXHID)");
                SQL.Add("          and cur.XLXSBJDMX_XLGGID=tmp.XLXSBJDMX_XLGGID");
                SQL.Add("          and cur.XLXSBJDMX_XLBZID=tmp.XLXSBJDMX_XLBZID");
                SQL.Add("          and isnull(cur.XLXSBJDMX_DYDJID,' ')=isnull(tmp.XLXSBJDMX_DYDJID,' ')");
                SQL.Add("              ) ");//and exists
            }
            for (int i = 0; i < sYZIDListF.Length; i++)
            {
                if (!firstOR) SQL.Add("  or ");
                firstOR = false;
                SQL.Add("      exists (");
                GetBJSLTJYS_SQL(SQL, BJDID, BJFLID, "F", sYZIDListF[i], sBJU003, "exists");
                SQL.Add("          and upper(cur.XLXSBJDMX_XLXHID)=upper(tmp.XLXSBJDMX_XLXHID)");
                SQL.Add("          and cur.XLXSBJDMX_XLGGID=tmp.XLXSBJDMX_XLGGID");
                SQL.Add("          and cur.XLXSBJDMX_XLBZID=tmp.XLXSBJDMX_XLBZID");
                SQL.Add("          and isnull(cur.XLXSBJDMX_DYDJID,' ')=isnull(tmp.XLXSBJDMX_DYDJID,' ')");
                SQL.Add("              ) ");//and exists
            }
            for (int i = 0; i < sYZIDListH.Length; i++)
            {
                if (!firstOR) SQL.Add("  or ");
                firstOR = false;
                SQL.Add("      exists (");
                GetBJSLTJYS_SQL(SQL, BJDID, BJFLID, "H", sYZIDListH[i], sBJU003, "exists");
                SQL.Add("          and upper(cur.XLXSBJDMX_XLXHID)=upper(tmp.XLXSBJDMX_XLXHID)");
                SQL.Add("          and cur.XLXSBJDMX_XLGGID=tmp.XLXSBJDMX_XLGGID");
                SQL.Add("          and cur.XLXSBJDMX_XLBZID=tmp.XLXSBJDMX_XLBZID");
                SQL.Add("          and isnull(cur.XLXSBJDMX_DYDJID,' ')=isnull(tmp.XLXSBJDMX_DYDJID,' ')");
                SQL.Add("              ) ");//and exists
            }
            SQL.Add("         )");

            SQL.Add(" union all ");

            // In the subtotal half, PX 1 sorts each subtotal after its key's detail lines. XH and
            // XSSX are 0, BJCP is the literal '小计：' that moduleGV_RowDataBound looks for, BJSL is
            // the key's converted total sumBJSL, and JLDW is the BJU003 text carried by the
            // fragments.
            SQL.Add("select 1 as PX,0 as XLXSBJDMX_XSSX,:pBJDID as XLXSBJDMX_BJDID,0 as XLXSBJDMX_XH,XLXHID as XLXSBJDMX_XLXHID,XLGGID as XLXSBJDMX_XLGGID,XLBZID as XLBZ,XLBZID as XLXSBJDMX_XLBZID,DYDJID as XLXSBJDMX_DYDJID,");
            SQL.Add("       JLDW as XLXSBJDMX_JLDW,'小计：' as XLXSBJDMX_BJCP,sumBJSL as XLXSBJDMX_BJSL,XLXSBJDMX_XLYSID,");
            // Each sum adds the same-named YZZnn slot across the union branches of a key. Every
            // branch fills only its own YZID's slot and puts 0.0 in the others. So with BJ02 from
            // list 2 at 1.5 and BJ07 from list E at 3, the grouped row shows YZZ02 = 1.5 and YZZ07
            // = 3.
            for (int i = 0; i < sYZIDList2.Length; i++)
            {
                SQL.Add(string.Format(" sum(YZZ{0}) as XLXSBJDYZZ0_YZZ{0}, ", sYZIDList2[i].Replace("BJ", "")));
            }
            for (int i = 0; i < sYZIDList3.Length; i++)
            {
                SQL.Add(string.Format(" sum(YZZ{0}) as XLXSBJDYZZ0_YZZ{0}, ", sYZIDList3[i].Replace("BJ", "")));
            }
            for (int i = 0; i < sYZIDList6.Length; i++)
            {
                SQL.Add(string.Format(" sum(YZZ{0}) as XLXSBJDYZZ0_YZZ{0}, ", sYZIDList6[i].Replace("BJ", "")));
            }
            for (int i = 0; i < sYZIDListE.Length; i++)
            {
                SQL.Add(string.Format(" sum(YZZ{0}) as XLXSBJDYZZ0_YZZ{0}, ", sYZIDListE[i].Replace("BJ", "")));
            }
            for (int i = 0; i < sYZIDListG.Length; i++)
            {
                SQL.Add(string.Format(" sum(YZZ{0}) as XLXSBJDYZZ0_YZZ{0}, ", sYZIDListG[i].Replace("BJ", "")));
            }
            for (int i = 0; i < sYZIDListF.Length; i++)
            {
                SQL.Add(string.Format(" sum(YZZ{0}) as XLXSBJDYZZ0_YZZ{0}, ", sYZIDListF[i].Replace("BJ", "")));
            }
            for (int i = 0; i < sYZIDListH.Length; i++)
            {
                SQL.Add(string.Format(" sum(YZZ{0}) as XLXSBJDYZZ0_YZZ{0}, ", sYZIDListH[i].Replace("BJ", "")));
            }
            // Constant columns that fill the remaining positions of the detail half's column list:
            // CPBJ and BJJE are 0.0, WHR and WHRID are ' ', and WHSJ is null.
            SQL.Add("       0.0 as XLXSBJDMX_CPBJ,0.0 as XLXSBJDMX_BJJE,' ' as XLXSBJDMX_WHR,' ' as XLXSBJDMX_WHRID,null as XLXSBJDMX_WHSJ ");
            SQL.Add("  from ");
            SQL.Add("     (");
            // firstUnionAll joins one selectBJCP fragment per YZID into the derived table aaa.
            // Every fragment has the same twenty-slot shape, so they can be stacked with union
            // all. Their values reach the outer select by slot name through sum(YZZnn), not by
            // position.
            bool firstUnionAll = true;//第1个union all
            for (int i = 0; i < sYZIDList2.Length; i++)
            {
                if (!firstUnionAll) SQL.Add(" union all ");
                firstUnionAll = false;
                GetBJSLTJYS_SQL(SQL, BJDID, BJFLID, "2", sYZIDList2[i], sBJU003, "selectBJCP");
            }
            for (int i = 0; i < sYZIDList3.Length; i++)
            {
                if (!firstUnionAll) SQL.Add(" union all ");
                firstUnionAll = false;
                GetBJSLTJYS_SQL(SQL, BJDID, BJFLID, "3", sYZIDList3[i], sBJU003, "selectBJCP");
            }
            for (int i = 0; i < sYZIDList6.Length; i++)
            {
                if (!firstUnionAll) SQL.Add(" union all ");
                firstUnionAll = false;
                GetBJSLTJYS_SQL(SQL, BJDID, BJFLID, "6", sYZIDList6[i], sBJU003, "selectBJCP");
            }
            for (int i = 0; i < sYZIDListE.Length; i++)
            {
                if (!firstUnionAll) SQL.Add(" union all ");
                firstUnionAll = false;
                GetBJSLTJYS_SQL(SQL, BJDID, BJFLID, "E", sYZIDListE[i], sBJU003, "selectBJCP");
            }
            for (int i = 0; i < sYZIDListG.Length; i++)
            {
                if (!firstUnionAll) SQL.Add(" union all ");
                firstUnionAll = false;
                GetBJSLTJYS_SQL(SQL, BJDID, BJFLID, "G", sYZIDListG[i], sBJU003, "selectBJCP");
            }
            for (int i = 0; i < sYZIDListF.Length; i++)
            {
                if (!firstUnionAll) SQL.Add(" union all ");
                firstUnionAll = false;
                GetBJSLTJYS_SQL(SQL, BJDID, BJFLID, "F", sYZIDListF[i], sBJU003, "selectBJCP");
            }
            for (int i = 0; i < sYZIDListH.Length; i++)
            {
                if (!firstUnionAll) SQL.Add(" union all ");
                firstUnionAll = false;
                GetBJSLTJYS_SQL(SQL, BJDID, BJFLID, "H", sYZIDListH[i], sBJU003, "selectBJCP");
            }
            SQL.Add("      ) aaa  ");
            // Grouping on the key plus JLDW, sumBJSL and XLXSBJDMX_XLYSID merges the branches for
            // one key into a single row. Only H fragments carry a line's real XLYSID; other types
            // return ' '. So when H and another type both apply to a key, their values land in
            // separate subtotal rows.
            SQL.Add(" group by XLXHID,XLGGID,XLBZID,DYDJID,JLDW,sumBJSL,XLXSBJDMX_XLYSID ");
            // Ordering by the key, then PX, then XSSX and XH, puts a key's detail lines in display
            // order with its subtotal (PX 1, XSSX 0) directly after them. The names are the output
            // names of the first half, which the union adopts.
            SQL.Add("  order by XLXSBJDMX_XLXHID, XLXSBJDMX_DYDJID,XLXSBJDMX_XLBZID,XLXSBJDMX_XLGGID,PX,XLXSBJDMX_XSSX,XLXSBJDMX_XH   ");

            SQL.ParamByName("pBJDID").Value = BJDID;
            // Both query handlers bind table 0 of the returned DataSet.
            return db.OpenDataSet(SQL);
        }
        /// <summary>
        /// Splits on commas, drops empty pieces and keeps only the pieces IsYZID accepts, in their
        /// original order. Duplicates are kept. Pieces are not trimmed, so ' BJ03' with a leading
        /// space is dropped, while 'BJ01,BJx2,BJ05' gives BJ01 and BJ05.
        /// </summary>
        private static string[] SplitYZIDList(string sList)
        {
            List<string> list = new List<string>();
            foreach (string s in sList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (IsYZID(s)) list.Add(s);
            }
            return list.ToArray();
        }
        /// <summary>
        /// Accepts 'BJ' (ordinal, so case-sensitive) followed by one or more digits 0 to 9. 'BJ7'
        /// and 'BJ012' pass; 'BJ', 'bj01', 'BJ0A' and null fail. The digits become the suffix of
        /// XLXSBJDYZZ0_YZZnn and YZZnn names, so the query builders depend on this exact shape.
        /// </summary>
        private static bool IsYZID(string sYZID)
        {
            if (sYZID == null || sYZID.Length <= 2 || !sYZID.StartsWith("BJ", StringComparison.Ordinal)) return false;
            for (int i = 2; i < sYZID.Length; i++)
            {
                if (sYZID[i] < '0' || sYZID[i] > '9') return false;
            }
            return true;
        }
        /// <summary>
        /// Adds one numeric column per requested YZID, formatted from that YZID's settings for
        /// BJFLID. It must end up with the same set of YZIDs that GetSQLDataSet selects, because
        /// each column is bound to an XLXSBJDYZZ0_YZZnn field of that result.
        /// </summary>
        private void InitGrid()
        {
            // Joins lists 2, 3, 6, E, F and G with commas. An empty parameter leaves an empty
            // piece, which the split below removes.
            string ss = PageParam.GetRTrimString("sYZIDList2") + ","
                + PageParam.GetRTrimString("sYZIDList3") + ","
                + PageParam.GetRTrimString("sYZIDList6") + ","
                + PageParam.GetRTrimString("sYZIDListE") + ","
                + PageParam.GetRTrimString("sYZIDListF") + ","
                + PageParam.GetRTrimString("sYZIDListG");
            // H is appended only when at least one of the seven parameters is empty. This mirrors
            // GetSQLDataSet, which empties the H list when all seven have ids.
            if (string.IsNullOrEmpty(PageParam.GetRTrimString("sYZIDList2")) ||
                string.IsNullOrEmpty(PageParam.GetRTrimString("sYZIDList3")) ||
                string.IsNullOrEmpty(PageParam.GetRTrimString("sYZIDList6")) ||
                string.IsNullOrEmpty(PageParam.GetRTrimString("sYZIDListE")) ||
                string.IsNullOrEmpty(PageParam.GetRTrimString("sYZIDListF")) ||
                string.IsNullOrEmpty(PageParam.GetRTrimString("sYZIDListG")) ||
                string.IsNullOrEmpty(PageParam.GetRTrimString("sYZIDListH")))
            {
                ss += "," + PageParam.GetRTrimString("sYZIDListH");
            }
            // Splits, trims each id and rejoins the ids with commas, so 'BJ01, BJ03' becomes
            // 'BJ01,BJ03'. The rebuilt ss is used only for the membership test below.
            string[] YZIDList = ss.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            ss = "";
            for (int i = 0; i < YZIDList.Length; i++)
            {
                if (ss.Equals("")) ss = YZIDList[i].Trim();
                else ss = ss + "," + YZIDList[i].Trim();
            }

            // fList holds the YZIDs configured for BJFLID in the order GetBJFLYZOrderByXSXH
            // returns them. The columns follow that order, not the order of the page parameters.
            List<AdjustFactorInfo> fList = XLBJDUtils.GetBJFLYZOrderByXSXH(PageParam.GetRTrimString("BJFLID"));
            int iColIndex = 0;
            foreach (AdjustFactorInfo FL in fList)
            {
                // Membership is a substring test on ss. iColIndex advances for every matched YZID,
                // including one whose JJFS fits none of the branches below and so gets no column.
                if (ss.Contains(FL.XLXSTZYZ_YZID))
                {
                    string FLID = FL.XLXSTZYZ_YZID.Trim();
                    string FLName = FL.XLXSTZYZ_YZMC.Trim();
                    string FLJSFS = FL.XLXSTZYZ_JJFS.Trim();//自然单位阈值录入格式：JD,KD,SX,JJ,MX,MD,DD,MP,DX
                    // JJFS decides unit and precision. JD, KD, SX, DD, MD and MP give 2 decimals
                    // with '(%)' after the name; JJ gives 6 decimals with '(元)'; MX and DX give 4
                    // decimals with the plain name. Every column is 80 wide, with ShowSubBit on,
                    // ShowZero off and no hint title.
                    if (FLJSFS.Equals("JD") || FLJSFS.Equals("KD") || FLJSFS.Equals("SX")
                        || FLJSFS.Equals("DD") || FLJSFS.Equals("MD") || FLJSFS.Equals("MP"))
                    {
                        // Index 8 + iColIndex puts the first YZID column at grid position 8 and
                        // each later one right after the previous. The field for 'BJ05' is
                        // XLXSBJDYZZ0_YZZ05, the same name GetSQLDataSet selects.
                        AddColumn("XLXSBJDYZZ0_YZZ" + FLID.Replace("BJ", ""), FLName + "(%)", 2, 80, true, false, "", 8 + iColIndex);
                    }
                    else if (FLJSFS.Equals("JJ"))
                    {
                        AddColumn("XLXSBJDYZZ0_YZZ" + FLID.Replace("BJ", ""), FLName + "(元)", 6, 80, true, false, "", 8 + iColIndex);
                    }
                    else if (FLJSFS.Equals("MX") || FLJSFS.Equals("DX"))
                    {
                        AddColumn("XLXSBJDYZZ0_YZZ" + FLID.Replace("BJ", ""), FLName, 4, 80, true, false, "", 8 + iColIndex);
                    }
                    iColIndex++;
                }
            }
        }
        /// <summary>
        /// Inserts a display BoundField and its extended gtGridView_Column at the same index. This
        /// keeps ContentGrid.Columns and ContentGrid.ColumnsEx aligned position by position.
        /// btnQR_Click reads both collections with one index and relies on that alignment.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width, bool ShowSubBit, bool ShowZero, string sHintTitle, int index)
        {
            BoundField BF = new BoundField();
            BF.DataField = sDataField;
            BF.HeaderText = HeadText;
            // The width is applied to both item and header style so each cell lines up under its
            // header. Cell text is right-aligned.
            BF.ItemStyle.Width = Width;
            BF.HeaderStyle.Width = Width;
            BF.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            ContentGrid.Columns.Insert(index, BF);
            // The extended column carries the number handling: TEditType.Number with the given
            // decimal places and the ShowSubBit and ShowZero flags. ShowHint is always on.
            gtGridView_Column ed = new gtGridView_Column();
            ed.DataField = sDataField;
            ed.EditType = TEditType.Number;
            ed.NumberDecimalPlace = NumberDecimalPlace;
            ed.ShowSubBit = ShowSubBit;
            ed.ShowZero = ShowZero; ;
            ed.ShowHint = true;
            // HintTitle is set only for a non-empty title. InitGrid always passes an empty one, so
            // this branch is never taken from this page.
            if (!sHintTitle.Equals(""))
            {
                ed.HintTitle = sHintTitle;
            }
            ContentGrid.ColumnsEx.Insert(index, ed);
        }
        /// <summary>
        /// 获取父类阈值查询，根据条件阈值及其所在层级，生成满足计算层级条件的最小阈值的SQL语句
        /// </summary>
        public static void GetBJSLTJYS_SQL(SqlBuilder SQL, string sBJDID, string sBJFLID, string sTJYS, string sYZID,string sBJU003, string useFor)
        {
            // Appends one subquery for sYZID, reading the threshold table chosen by sTJYS ('2',
            // '3', '6', 'E', 'G', 'F' or 'H'); any other sTJYS appends nothing. useFor picks the
            // head. 'exists' selects tmp.XLXSBJDMX_XH for use inside exists, and the caller adds
            // the correlation and the closing parenthesis. 'selectBJDXH' returns each line's XH
            // with its recomputed YZZ. 'selectBJCP' returns the key, twenty YZZ slots, sumBJSL,
            // JLDW and YZID. The from and where parts are the same for all three modes.
            string sZXJLDW = XLBJDUtils.GetsJSDW(sBJU003, sBJU003);
            Dictionary<string, double> LenJLDWTD = XLBJDUtils.GetLenJLDWTD();//长度单位转米的系数字典

            // Single quotes in the three ids are doubled because the ids are placed inside quoted
            // SQL literals below. A valid YZID contains no quote and passes through unchanged.
            if (sBJDID != null) sBJDID = sBJDID.Replace("'", "''");
            if (sBJFLID != null) sBJFLID = sBJFLID.Replace("'", "''");
            if (sYZID != null) sYZID = sYZID.Replace("'", "''");
            // Null or malformed YZIDs throw ArgumentException before anything is appended, so a
            // bad id never leaves a half-built fragment in SQL.
            if (!IsYZID(sYZID)) throw new ArgumentException("sYZID");

            // Type 2 reads XLXSBJDYZZ2 through two joins per line. a is a row with blank DTCLID; b
            // is a row whose DTCLID equals the model's XLXHB_DTCLID. b wins when present, else a,
            // else 0. Both must fit the grade's voltage DY and the key's total quantity. The
            // result is then multiplied by 0 when the model's CPYT has a row in XLXSBJDYZZ2BSY1,
            // and by 1 otherwise.
            if (sTJYS.Equals("2"))//XLGG+XLBZ+DYDJ，考虑CPYT
            {
                // In exists mode the selected column does not matter. The test only asks whether
                // any line survives the where clause, and top 1 limits the subquery to one row.
                if (useFor.Equals("exists"))
                {
                    SQL.Add("      select top 1 tmp.XLXSBJDMX_XH");
                }
                else if (useFor.Equals("selectBJDXH"))
                {
                    // Returns each line's recomputed value with the same b-over-a choice and CPYT
                    // multiplier that the where clause compares against.
                    SQL.Add(" select tmp.XLXSBJDMX_XH as BJDXH,");
                    SQL.Add("        (case when isnull(b.YZID,' ')<>' ' then isnull(b.YZZ,0)"
                                    + " when isnull(a.YZID,' ')<>' ' then isnull(a.YZZ,0)");
                    SQL.Add("              else 0.0 end)");//--判断使用哪个阈值计算
                    SQL.Add("        *(case when isnull(XLXSBJDYZZ2BSY1_CPYT, ' ')=' ' then 1.0 else 0.0 end) as YZZ");//--阈值折算
                }
                else if (useFor.Equals("selectBJCP"))
                {
                    SQL.Add("      select distinct upper(tmp.XLXSBJDMX_XLXHID) as XLXHID,tmp.XLXSBJDMX_XLGGID as XLGGID,tmp.XLXSBJDMX_XLBZID as XLBZID,isnull(tmp.XLXSBJDMX_DYDJID,' ') as DYDJID,' ' as XLXSBJDMX_XLYSID,");
                    // selectBJCP always emits twenty slots, YZZ01 to YZZ20, so every branch of the
                    // union in GetSQLDataSet has the same shape. Only the slot whose number
                    // matches sYZID (YZZ07 for 'BJ07') carries the value; the rest are 0.0. An id
                    // outside BJ01..BJ20 fills no slot.
                    for (int i = 1; i <= 20; i++)
                    {
                        if (sYZID.Equals("BJ" + i.ToString().PadLeft(2, '0')))
                        {
                            SQL.Add("          (case when isnull(b.YZID,' ')<>' ' then isnull(b.YZZ,0)"
                                        + " when isnull(a.YZID,' ')<>' ' then isnull(a.YZZ,0)");
                            SQL.Add("                else 0.0 end)");//--判断使用哪个阈值计算
                            SQL.Add(string.Format("*(case when isnull(XLXSBJDYZZ2BSY1_CPYT, ' ')=' ' then 1.0 else 0.0 end) as YZZ{0},", i.ToString().PadLeft(2, '0')));//--阈值折算
                        }
                        else
                            SQL.Add(string.Format("  0.0 as YZZ{0},", i.ToString().PadLeft(2, '0')));
                    }
                    // JLDW is the BJU003 option text and YZID is the id, both emitted as literals.
                    // sumBJSL is the key's converted total from BJD.
                    SQL.Add(string.Format("     BJD.sumBJSL,'{0}' as JLDW,'{1}' as YZID ", sBJU003, sYZID));
                }

                // Every line of the quotation is read as tmp and joined to its stored XLXSBJDYZZ0
                // row.
                SQL.Add("        from XLXSBJDMX tmp");
                SQL.Add("        left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID=tmp.XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH=tmp.XLXSBJDMX_XH");
                SQL.Add("        left join ");
                // BJD totals the quotation per key. Quantities are converted into sZXJLDW and
                // summed as sumBJSL, and the stored values for this YZID are summed as sumYZZ.
                // Lines are joined back to their key's totals, so every threshold test below uses
                // the group's quantity, not the line's own.
                SQL.Add("             (select XLXSBJDMX_BJDID as BJDID,upper(XLXSBJDMX_XLXHID)as XLXHID,XLXSBJDMX_XLGGID as XLGGID,XLXSBJDMX_XLBZID as XLBZID,isnull(XLXSBJDMX_DYDJID,' ') as DYDJID,");//--20130618 较正式环境缺失阈值：x1x2x3x4
                // With target 'M', Km and 千米 are multiplied by 1000 and each LenJLDWTD unit by its
                // factor; other units pass unchanged. Lines of 2 Km and 500 M give sumBJSL 2500.
                // With target 'Km', metres are multiplied by 0.001 and dictionary units by 0.001
                // times their factor, so the same lines give 2.5.
                if (sZXJLDW.Equals("M"))
                {
                    SQL.Add("                 sum(case when XLXSBJDMX_JLDW in('Km','千米')then 1000*XLXSBJDMX_BJSL ");
                    foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then {1}*XLXSBJDMX_BJSL ", SJDW, LenJLDWTD[SJDW])); }
                    SQL.Add("                     else XLXSBJDMX_BJSL end)as sumBJSL");//--BJSL
                }
                else if (sZXJLDW.Equals("Km"))
                {
                    SQL.Add("                 sum(case when XLXSBJDMX_JLDW in('M','米')then 0.001*XLXSBJDMX_BJSL ");
                    foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then 0.001*{1}*XLXSBJDMX_BJSL ", SJDW, LenJLDWTD[SJDW])); }
                    SQL.Add("                     else XLXSBJDMX_BJSL end)as sumBJSL");//--BJSL
                }
                // sumYZZ adds the stored XLXSBJDYZZ0_YZZnn of this YZID over the key. It is used
                // only in the closing sumYZZ > 0 test.
                SQL.Add(string.Format("   ,sum(XLXSBJDYZZ0_YZZ{0}) as sumYZZ", sYZID.Replace("BJ", "")));
                SQL.Add("                from XLXSBJDMX");
                SQL.Add("        left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID= XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH= XLXSBJDMX_XH ");
                SQL.Add(string.Format(" where XLXSBJDMX_BJDID='{0}'", sBJDID));
                // Only lines in Km, M, 千米, 米 or a LenJLDWTD unit are totalled. A line in any other
                // unit finds no BJD row, so its sumYZZ is null and the closing sumYZZ > 0 test
                // removes it. Such lines are never reported.
                SQL.Add("                 and (XLXSBJDMX_JLDW in('Km','M','千米','米')");
                foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format("          or XLXSBJDMX_JLDW='{0}'", SJDW)); }
                SQL.Add("                      )");
                SQL.Add("               group by XLXSBJDMX_BJDID,upper(XLXSBJDMX_XLXHID),XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,isnull(XLXSBJDMX_DYDJID,' ')");//--20130618 较正式环境缺失阈值：x1x2x3x4
                SQL.Add("              )BJD on BJD.XLXHID=upper(tmp.XLXSBJDMX_XLXHID) and BJD.XLGGID=tmp.XLXSBJDMX_XLGGID and BJD.XLBZID=tmp.XLXSBJDMX_XLBZID and BJD.DYDJID=isnull(tmp.XLXSBJDMX_DYDJID,' ')");//--20130618 较正式环境缺失阈值：x1x2x3x4
                SQL.Add("        left join XLXHB on XLXHB_XLXHID=XLXHID ");
                SQL.Add("        left join XLXSBJDYZZ2BSY1 on XLXSBJDYZZ2BSY1_CPYT= isnull(XLXHB_CPYT,' ')");//--阈值(产品)折算表2010.07.20增加  XLXSBJDYZZ2BSY
                SQL.Add("        left join");
                //A--阈值(型号+柜型+绝缘)
                SQL.Add("                (");
                // DYDJB gives each voltage grade one value DY: the larger of XXLXDY and XXXXDY,
                // times 1 when the unit is 'V' and 1000 otherwise. Values 10 and 6 with a unit
                // other than 'V' give 10000. A threshold row fits when DYXX <= DY and DY < DYSX,
                // where a DYSX of 0 means no upper bound.
                SQL.Add("                 select XLXSBJDYZZ2_DTCLID as DTCLID,XLXSBJDYZZ2_YZID as YZID,XLXSBJDYZZ2_YZZ as YZZ,DYDJB.XLDYDJB_DYDJID,");//--XLDYDJB.XLDYDJB_DYDJID为XLXSBJDMX.XLXSBJDMX_DYDJID
                SQL.Add("                        XLXSBJDYZZ2_BJSLXX,XLXSBJDYZZ2_BJSLSX");
                SQL.Add("                   from XLXSBJDYZZ2,XLXSTZYZ,");//--XLDYDJB表这样获取效率过低
                SQL.Add("                        (");
                SQL.Add("                         select (case when XLDYDJB_XXLXDY>XLDYDJB_XXXXDY then XLDYDJB_XXLXDY else XLDYDJB_XXXXDY end)");
                SQL.Add("                               *(case XLDYDJB_DYJLDW when 'V' then 1 else 1000 end) as DY,XLDYDJB_DYDJID ");
                SQL.Add("                           from XLDYDJB");
                SQL.Add("                          where 1=1");
                SQL.Add("                        ) DYDJB ");
                // A threshold row must belong to model BJD and type 2 in XLXSTZYZ, matched by
                // JGBID and YZID. It must also be listed for sBJFLID in XLXSBJFLYZ and carry
                // sYZID. Every threshold subquery in this method opens with the same three
                // filters.
                SQL.Add("                  where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='2' and XLXSBJDYZZ2_JGBID=XLXSTZYZ_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZ2_YZID");
                SQL.Add(string.Format("      and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID='{0}' and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)", sBJFLID));
                SQL.Add("                    and XLXSBJDYZZ2_DYXX<=DY and ((XLXSBJDYZZ2_DYSX<>0 and XLXSBJDYZZ2_DYSX>DY) or XLXSBJDYZZ2_DYSX=0)");
                SQL.Add(string.Format("      and XLXSBJDYZZ2_YZID='{0}'", sYZID));
                SQL.Add("                    and XLXSBJDYZZ2_DTCLID=' '");//--柜型(包括柜型为' ')，绝缘
                SQL.Add("                 ) a on a.XLDYDJB_DYDJID = DYDJID ");
                // Quantity window: a row fits when BJSLXX <= sumBJSL < BJSLSX, with a BJSLSX of 0
                // meaning open-ended. With XX 100 and SX 500, totals of 100 and 499.9 fit but 500
                // does not. If two rows fit the same line, both join and the line appears twice.
                SQL.Add("                       and a.XLXSBJDYZZ2_BJSLXX<=BJD.sumBJSL");
                SQL.Add("                       and ((a.XLXSBJDYZZ2_BJSLSX<>0 and a.XLXSBJDYZZ2_BJSLSX>BJD.sumBJSL) or a.XLXSBJDYZZ2_BJSLSX=0) ");//--取大于等于判断的最小查询条件,且满足条件

                SQL.Add("        left join");
                SQL.Add("                (");
                //B--阈值(型号+柜型+绝缘+柜类)
                SQL.Add("                 select XLXSBJDYZZ2_DTCLID as DTCLID,XLXSBJDYZZ2_YZID as YZID,XLXSBJDYZZ2_YZZ as YZZ,DYDJB.XLDYDJB_DYDJID,");//--XLDYDJB.XLDYDJB_DYDJID为XLXSBJDMX.XLXSBJDMX_DYDJID
                SQL.Add("                        XLXSBJDYZZ2_BJSLXX,XLXSBJDYZZ2_BJSLSX");
                SQL.Add("                   from XLXSBJDYZZ2,XLXSTZYZ,");//--XLDYDJB表这样获取效率过低
                SQL.Add("                        (");
                SQL.Add("                        select (case when XLDYDJB_XXLXDY>XLDYDJB_XXXXDY then XLDYDJB_XXLXDY else XLDYDJB_XXXXDY end)");
                SQL.Add("                              *(case XLDYDJB_DYJLDW when 'V' then 1 else 1000 end) as DY,XLDYDJB_DYDJID ");
                SQL.Add("                          from XLDYDJB");
                SQL.Add("                          where 1=1");
                SQL.Add("                        ) DYDJB ");
                SQL.Add("                  where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='2' and XLXSBJDYZZ2_JGBID=XLXSTZYZ_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZ2_YZID");
                SQL.Add(string.Format("      and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID='{0}' and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)", sBJFLID));
                SQL.Add("                    and XLXSBJDYZZ2_DYXX<=DY and ((XLXSBJDYZZ2_DYSX<>0 and XLXSBJDYZZ2_DYSX>DY) or XLXSBJDYZZ2_DYSX=0)");
                SQL.Add(string.Format("      and XLXSBJDYZZ2_YZID='{0}'", sYZID));
                SQL.Add("                    and XLXSBJDYZZ2_DTCLID<>' '");//--柜类编码不等于' '，排除B表柜型为' '情形
                // b matches the model's DTCLID, with a null model value read as ' '. Since b
                // excludes rows with a blank DTCLID, a model without a DTCLID never matches b and
                // falls back to a.
                SQL.Add("                ) b on b.DTCLID=isnull(XLXHB_DTCLID,' ') and b.XLDYDJB_DYDJID = DYDJID");
                SQL.Add("                      and b.XLXSBJDYZZ2_BJSLXX<=BJD.sumBJSL");
                SQL.Add("                      and ((b.XLXSBJDYZZ2_BJSLSX<>0 and b.XLXSBJDYZZ2_BJSLSX>BJD.sumBJSL) or b.XLXSBJDYZZ2_BJSLSX=0)");
                // Keeps only lines whose recomputed value differs from the stored
                // XLXSBJDYZZ0_YZZnn, and only when the key's stored sum is positive. A null stored
                // value makes the <> test unknown, so that line is not kept. Keys whose stored
                // values are all zero are never reported, whatever the thresholds give.
                SQL.Add(string.Format("  where tmp.XLXSBJDMX_BJDID='{0}'", sBJDID));
                SQL.Add("          and (case when isnull(b.YZID,' ')<>' ' then isnull(b.YZZ,0)"
                                    + " when isnull(a.YZID,' ')<>' ' then isnull(a.YZZ,0)");
                SQL.Add("               else 0.0 end)");//--判断使用哪个阈值计算
                SQL.Add(string.Format("*(case when isnull(XLXSBJDYZZ2BSY1_CPYT, ' ')=' ' then 1.0 else 0.0 end)<>XLXSBJDYZZ0_YZZ{0}", sYZID.Replace("BJ", "")));//--阈值折算
                SQL.Add("          and BJD.sumYZZ > 0 ");
            }
            else if (sTJYS.Equals("3"))//GTCL+产品要求+DYDJ
            {
                if (useFor.Equals("exists"))
                {
                    SQL.Add("      select top 1 tmp.XLXSBJDMX_XH");
                }
                else if (useFor.Equals("selectBJDXH"))
                {
                    SQL.Add(" select tmp.XLXSBJDMX_XH as BJDXH,");
                    SQL.Add("        (case when isnull(d.YZID,' ')<>' ' then isnull(d.YZZ,0)"
                                    + "when isnull(c.YZID,' ')<>' ' then isnull(c.YZZ,0)");
                    SQL.Add("              when isnull(b.YZID,' ')<>' ' then isnull(b.YZZ,0)"
                                    + "when isnull(a.YZID,' ')<>' ' then isnull(a.YZZ,0)");
                    SQL.Add("              else 0.0 end)");//--判断使用哪个阈值计算
                    SQL.Add("        *(case when isnull(XLXSBJDYZZ3BSY1_CPYT, ' ')=' ' then 1.0 else 0.0 end)*(case when isnull(XLXSBJDYZZ3BSY2_XLXHID, ' ')=' ' then 1.0 else 0.0 end)*(case when isnull(XLXSBJDYZZ3BSY3_XLJBXHID, ' ')=' ' then 1.0 else 0.0 end) as YZZ");
                }
                else if (useFor.Equals("selectBJCP"))
                {
                    SQL.Add("      select distinct upper(tmp.XLXSBJDMX_XLXHID) as XLXHID,tmp.XLXSBJDMX_XLGGID as XLGGID,tmp.XLXSBJDMX_XLBZID as XLBZID,isnull(tmp.XLXSBJDMX_DYDJID,' ') as DYDJID,' ' as XLXSBJDMX_XLYSID,");
                    // Same twenty-slot layout as type 2. The matching slot carries the d-to-a
                    // choice times the three zeroing multipliers.
                    for (int i = 1; i <= 20; i++)
                    {
                        if (sYZID.Equals("BJ" + i.ToString().PadLeft(2, '0')))
                        {
                            SQL.Add("          (case when isnull(d.YZID,' ')<>' ' then isnull(d.YZZ,0)"
                                        + " when isnull(c.YZID,' ')<>' ' then isnull(c.YZZ,0)");
                            SQL.Add("                when isnull(b.YZID,' ')<>' ' then isnull(b.YZZ,0)"
                                        + " when isnull(a.YZID,' ')<>' ' then isnull(a.YZZ,0)");
                            SQL.Add("                else 0.0 end)");//--判断使用哪个阈值计算
                            SQL.Add(string.Format("*(case when isnull(XLXSBJDYZZ3BSY1_CPYT, ' ')=' ' then 1.0 else 0.0 end)*(case when isnull(XLXSBJDYZZ3BSY2_XLXHID, ' ')=' ' then 1.0 else 0.0 end)*(case when isnull(XLXSBJDYZZ3BSY3_XLJBXHID, ' ')=' ' then 1.0 else 0.0 end) as YZZ{0},", i.ToString().PadLeft(2, '0')));
                        }
                        else
                            SQL.Add(string.Format("  0.0 as YZZ{0},", i.ToString().PadLeft(2, '0')));
                    }
                    SQL.Add(string.Format("     BJD.sumBJSL,'{0}' as JLDW,'{1}' as YZID ", sBJU003, sYZID));
                }

                SQL.Add("        from XLXSBJDMX tmp");
                SQL.Add("        left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID=tmp.XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH=tmp.XLXSBJDMX_XH");
                SQL.Add("        left join ");
                SQL.Add("             (select XLXSBJDMX_BJDID as BJDID,upper(XLXSBJDMX_XLXHID)as XLXHID,XLXSBJDMX_XLGGID as XLGGID,XLXSBJDMX_XLBZID as XLBZID,isnull(XLXSBJDMX_DYDJID,' ')as DYDJID,");//--20130618 较正式环境缺失阈值：x1x2x3x4
                if (sZXJLDW.Equals("M"))
                {
                    SQL.Add("                 sum(case when XLXSBJDMX_JLDW in('Km','千米')then 1000*XLXSBJDMX_BJSL ");
                    foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then {1}*XLXSBJDMX_BJSL ", SJDW, LenJLDWTD[SJDW])); }
                    SQL.Add("                  else XLXSBJDMX_BJSL end)as sumBJSL");
                }
                else if (sZXJLDW.Equals("Km"))
                {
                    SQL.Add("                 sum(case when XLXSBJDMX_JLDW in('M','米') then 0.001*XLXSBJDMX_BJSL ");
                    foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then 0.001*{1}*XLXSBJDMX_BJSL ", SJDW, LenJLDWTD[SJDW])); }
                    SQL.Add("                  else XLXSBJDMX_BJSL end) as sumBJSL");
                }
                SQL.Add(string.Format("   ,sum(XLXSBJDYZZ0_YZZ{0}) as sumYZZ", sYZID.Replace("BJ", "")));
                SQL.Add("                from XLXSBJDMX");
                SQL.Add("        left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID= XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH= XLXSBJDMX_XH ");
                SQL.Add(string.Format("               where XLXSBJDMX_BJDID='{0}'", sBJDID));
                SQL.Add("                 and (XLXSBJDMX_JLDW in('Km','M','千米','米')");
                foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format("          or XLXSBJDMX_JLDW='{0}'", SJDW)); }
                SQL.Add("                      )");
                SQL.Add("               group by XLXSBJDMX_BJDID,upper(XLXSBJDMX_XLXHID),XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,isnull(XLXSBJDMX_DYDJID,' ')");//--20130618 较正式环境缺失阈值：x1x2x3x4
                SQL.Add("              )BJD on BJD.XLXHID=upper(tmp.XLXSBJDMX_XLXHID) and BJD.XLGGID=tmp.XLXSBJDMX_XLGGID and BJD.XLBZID=tmp.XLXSBJDMX_XLBZID and BJD.DYDJID=isnull(tmp.XLXSBJDMX_DYDJID,' ')");//--20130618 较正式环境缺失阈值：x1x2x3x4
                SQL.Add("        left join XLXHB on XLXHB_XLXHID=XLXHID ");
                // XLDYDJB is joined on the line's grade to supply XLDYDJB_DYDJFL, which the b and
                // d joins match against.
                SQL.Add("        left join XLDYDJB on XLDYDJB_DYDJID=DYDJID");
                SQL.Add("        left join XLXSBJDYZZ3BSY1 on XLXSBJDYZZ3BSY1_CPYT= isnull(XLXHB_CPYT,' ')");//--阈值(产品)折算表2010.07.20增加  XLXSBJDYZZ3BSY1
                // The unqualified XLXSBJDMX_ columns resolve to tmp here, because the other
                // XLXSBJDMX reference sits inside the BJD subquery. The DYDJID test uses no
                // isnull, so a line with a null DYDJID cannot match BSY2.
                SQL.Add("        left join XLXSBJDYZZ3BSY2 on XLXSBJDYZZ3BSY2_XLXHID= XLXSBJDMX_XLXHID and XLXSBJDYZZ3BSY2_XLGGID= XLXSBJDMX_XLGGID and XLXSBJDYZZ3BSY2_XLBZID= XLXSBJDMX_XLBZID and XLXSBJDYZZ3BSY2_DYDJID= XLXSBJDMX_DYDJID ");//--XLXSBJDYZZ3BSY2
                SQL.Add("        left join XLXSBJDYZZ3BSY3 on XLXSBJDYZZ3BSY3_XLJBXHID= isnull(XLXHB_XLJBXHID,' ')");//--XLXSBJDYZZ3BSY3
                SQL.Add("        left join");
                //A--阈值(GTCL+产品要求+DYDJ)：阈值(型号+柜型+绝缘+柜类)
                SQL.Add("                (");
                SQL.Add("                 select XLXSBJDYZZ3_CPYT as CPYT,XLXSBJDYZZ3_DYDJFL as DYDJFL,XLXSBJDYZZ3_YZID as YZID,XLXSBJDYZZ3_YZZ as YZZ,");//--XLDYDJB.XLDYDJB_DYDJID为XLXSBJDMX.XLXSBJDMX_DYDJID
                SQL.Add("                        XLXSBJDYZZ3_BJSLXX,XLXSBJDYZZ3_BJSLSX");
                SQL.Add("                   from XLXSBJDYZZ3,XLXSTZYZ");
                SQL.Add("                  where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='3' and XLXSBJDYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZ3_YZID");
                SQL.Add(string.Format("      and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID='{0}' and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)", sBJFLID));
                SQL.Add(string.Format("      and XLXSBJDYZZ3_YZID='{0}'", sYZID));
                SQL.Add("                    and XLXSBJDYZZ3_CPYT=' ' and XLXSBJDYZZ3_DYDJFL=' '");//--产品要求、电压等级分类
                // a has no condition besides the quantity window, so it is the fallback for every
                // line whose total fits.
                SQL.Add("                 )a on ");
                SQL.Add("                       a.XLXSBJDYZZ3_BJSLXX<=BJD.sumBJSL");
                SQL.Add("                       and((a.XLXSBJDYZZ3_BJSLSX<>0 and a.XLXSBJDYZZ3_BJSLSX>BJD.sumBJSL)or a.XLXSBJDYZZ3_BJSLSX=0) ");//--取大于等于判断的最小查询条件,且满足条件

                SQL.Add("        left join");
                //B--阈值(GTCL+产品要求+DYDJ)：阈值(型号+柜型+绝缘+柜类)
                SQL.Add("                (");
                SQL.Add("                 select XLXSBJDYZZ3_CPYT as CPYT,XLXSBJDYZZ3_DYDJFL as DYDJFL,XLXSBJDYZZ3_YZID as YZID,XLXSBJDYZZ3_YZZ as YZZ,");//--XLDYDJB.XLDYDJB_DYDJID为XLXSBJDMX.XLXSBJDMX_DYDJID
                SQL.Add("                        XLXSBJDYZZ3_BJSLXX,XLXSBJDYZZ3_BJSLSX");
                SQL.Add("                   from XLXSBJDYZZ3,XLXSTZYZ");
                SQL.Add("                  where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='3' and XLXSBJDYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZ3_YZID");
                SQL.Add(string.Format("      and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID='{0}' and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)", sBJFLID));
                SQL.Add(string.Format("      and XLXSBJDYZZ3_YZID='{0}'", sYZID));
                SQL.Add("                    and XLXSBJDYZZ3_CPYT=' ' and XLXSBJDYZZ3_DYDJFL<>' '");//--产品要求        及 XLXSBJDYZZ3_DYDJFL<>' ',XLXSBJDYZZ3_DYDJFL在XLDYDJB.XLDYDJB_DYDJFL中进行查询,实现: 电压等级分类<>' ' and 电压等级分类 in (xx分类)
                SQL.Add("                )b on b.DYDJFL=XLDYDJB_DYDJFL");
                SQL.Add("                      and b.XLXSBJDYZZ3_BJSLXX<=BJD.sumBJSL");
                SQL.Add("                      and((b.XLXSBJDYZZ3_BJSLSX<>0 and b.XLXSBJDYZZ3_BJSLSX>BJD.sumBJSL)or b.XLXSBJDYZZ3_BJSLSX=0)");

                SQL.Add("        left join");
                //C--阈值(GTCL+产品要求+DYDJ)：阈值(型号+柜型+绝缘+柜类)
                SQL.Add("                (");
                SQL.Add("                 select XLXSBJDYZZ3_CPYT as CPYT,XLXSBJDYZZ3_DYDJFL as DYDJFL,XLXSBJDYZZ3_YZID as YZID,XLXSBJDYZZ3_YZZ as YZZ,");//--XLDYDJB.XLDYDJB_DYDJID为XLXSBJDMX.XLXSBJDMX_DYDJID
                SQL.Add("                        XLXSBJDYZZ3_BJSLXX,XLXSBJDYZZ3_BJSLSX");
                SQL.Add("                   from XLXSBJDYZZ3,XLXSTZYZ");
                SQL.Add("                  where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='3' and XLXSBJDYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZ3_YZID");
                SQL.Add(string.Format("      and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID='{0}' and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)", sBJFLID));
                SQL.Add(string.Format("      and XLXSBJDYZZ3_YZID='{0}'", sYZID));
                SQL.Add("                    and XLXSBJDYZZ3_CPYT<>' ' and XLXSBJDYZZ3_DYDJFL=' '");//--产品要求及 XLXSBJDYZZ3_DYDJFL<>' ',XLXSBJDYZZ3_DYDJFL在XLDYDJB.XLDYDJB_DYDJFL中进行查询,实现: 电压等级分类<>' ' and 电压等级分类 in (xx分类)
                SQL.Add("                )c on c.CPYT=XLXHB_CPYT");
                SQL.Add("                      and c.XLXSBJDYZZ3_BJSLXX<=BJD.sumBJSL");
                SQL.Add("                      and((c.XLXSBJDYZZ3_BJSLSX<>0 and c.XLXSBJDYZZ3_BJSLSX>BJD.sumBJSL)or c.XLXSBJDYZZ3_BJSLSX=0)");
                SQL.Add("        left join");
                //D--阈值(GTCL+产品要求+DYDJ)：阈值(型号+柜型+绝缘+柜类)
                SQL.Add("                (");
                SQL.Add("                 select XLXSBJDYZZ3_CPYT as CPYT,XLXSBJDYZZ3_DYDJFL as DYDJFL,XLXSBJDYZZ3_YZID as YZID,XLXSBJDYZZ3_YZZ as YZZ,");//--XLDYDJB.XLDYDJB_DYDJID为XLXSBJDMX.XLXSBJDMX_DYDJID
                SQL.Add("                        XLXSBJDYZZ3_BJSLXX,XLXSBJDYZZ3_BJSLSX");
                SQL.Add("                   from XLXSBJDYZZ3,XLXSTZYZ");
                SQL.Add("                  where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='3' and XLXSBJDYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZ3_YZID");
                SQL.Add(string.Format("      and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID='{0}' and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)", sBJFLID));
                SQL.Add(string.Format("      and XLXSBJDYZZ3_YZID='{0}'", sYZID));
                SQL.Add("                    and XLXSBJDYZZ3_CPYT<>' ' and XLXSBJDYZZ3_DYDJFL<>' '");//--产品要求和 XLXSBJDYZZ3_DYDJFL<>' ',XLXSBJDYZZ3_DYDJFL在XLDYDJB.XLDYDJB_DYDJFL中进行查询,实现: 电压等级分类<>' ' and 电压等级分类 in (xx分类)
                SQL.Add("                )d on d.CPYT=XLXHB_CPYT and d.DYDJFL=XLDYDJB_DYDJFL");
                SQL.Add("                      and d.XLXSBJDYZZ3_BJSLXX<=BJD.sumBJSL");
                SQL.Add("                      and((d.XLXSBJDYZZ3_BJSLSX<>0 and d.XLXSBJDYZZ3_BJSLSX>BJD.sumBJSL)or d.XLXSBJDYZZ3_BJSLSX=0)");
                SQL.Add(string.Format("        where tmp.XLXSBJDMX_BJDID='{0}'", sBJDID));
                SQL.Add("          and (case when isnull(d.YZID,' ')<>' ' then isnull(d.YZZ,0)"
                                    + "when isnull(c.YZID,' ')<>' ' then isnull(c.YZZ,0)");
                SQL.Add("                    when isnull(b.YZID,' ')<>' ' then isnull(b.YZZ,0)"
                                    + "when isnull(a.YZID,' ')<>' ' then isnull(a.YZZ,0)");
                SQL.Add("               else 0.0 end)");//--判断使用哪个阈值计算
                SQL.Add(string.Format("*(case when isnull(XLXSBJDYZZ3BSY1_CPYT, ' ')=' ' then 1.0 else 0.0 end)*(case when isnull(XLXSBJDYZZ3BSY2_XLXHID, ' ')=' ' then 1.0 else 0.0 end)*(case when isnull(XLXSBJDYZZ3BSY3_XLJBXHID, ' ')=' ' then 1.0 else 0.0 end)<>XLXSBJDYZZ0_YZZ{0}", sYZID.Replace("BJ", "")));//--阈值折算
                SQL.Add("          and BJD.sumYZZ > 0 ");
            }
            else if (sTJYS.Equals("6"))//型号规格国标表考核比例百分数XLXSBJYZZ6
            {
                if (useFor.Equals("exists"))
                {
                    SQL.Add("      select top 1 tmp.XLXSBJDMX_XH");
                }
                else if (useFor.Equals("selectBJDXH"))
                {
                    SQL.Add(" select tmp.XLXSBJDMX_XH as BJDXH,");
                    SQL.Add("        (case when isnull(a.YZID,' ')<>' ' then isnull(a.YZZ,0)*100.0/BJD.sumBJSL");//--编辑比例界面，XLXSBJDYZZ6_YZZ的单位已变为%
                    SQL.Add("              else 0.0 end) as YZZ");//--判断使用哪个阈值计算
                }
                else if (useFor.Equals("selectBJCP"))
                {
                    // Type 6 puts the percentage in its slot. As with the other types, only the
                    // matching slot is non-zero.
                    SQL.Add("      select distinct upper(tmp.XLXSBJDMX_XLXHID) as XLXHID,tmp.XLXSBJDMX_XLGGID as XLGGID,tmp.XLXSBJDMX_XLBZID as XLBZID,isnull(tmp.XLXSBJDMX_DYDJID,' ') as DYDJID,' ' as XLXSBJDMX_XLYSID,");
                    for (int i = 1; i <= 20; i++)
                    {
                        if (sYZID.Equals("BJ" + i.ToString().PadLeft(2, '0')))
                        {
                            SQL.Add("          (case when isnull(a.YZID,' ')<>' ' then isnull(a.YZZ,0)*100.0/BJD.sumBJSL");
                            SQL.Add(string.Format("  else 0.0 end) as YZZ{0},", i.ToString().PadLeft(2, '0')));
                        }
                        else
                            SQL.Add(string.Format("  0.0 as YZZ{0},", i.ToString().PadLeft(2, '0')));
                    }
                    SQL.Add(string.Format("     BJD.sumBJSL,'{0}' as JLDW,'{1}' as YZID ", sBJU003, sYZID));
                }

                SQL.Add("        from XLXSBJDMX tmp");
                SQL.Add("        left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID=tmp.XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH=tmp.XLXSBJDMX_XH");
                SQL.Add("        left join ");
                SQL.Add("             (select XLXSBJDMX_BJDID as BJDID,upper(XLXSBJDMX_XLXHID)as XLXHID,XLXSBJDMX_XLGGID as XLGGID,XLXSBJDMX_XLBZID as XLBZID,isnull(XLXSBJDMX_DYDJID,' ')as DYDJID,");
                if (sZXJLDW.Equals("M"))
                {
                    SQL.Add("                 sum(case when XLXSBJDMX_JLDW in('Km','千米')then 1000*XLXSBJDMX_BJSL ");
                    foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then {1}*XLXSBJDMX_BJSL ", SJDW, LenJLDWTD[SJDW])); }
                    SQL.Add("                  else XLXSBJDMX_BJSL end)as sumBJSL");
                }
                else if (sZXJLDW.Equals("Km"))
                {
                    SQL.Add("                 sum(case when XLXSBJDMX_JLDW in('M','米') then 0.001*XLXSBJDMX_BJSL ");
                    foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then 0.001*{1}*XLXSBJDMX_BJSL ", SJDW, LenJLDWTD[SJDW])); }
                    SQL.Add("                  else XLXSBJDMX_BJSL end) as sumBJSL");
                }
                SQL.Add(string.Format("   ,sum(XLXSBJDYZZ0_YZZ{0}) as sumYZZ", sYZID.Replace("BJ", "")));
                SQL.Add("                from XLXSBJDMX");
                SQL.Add("        left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID= XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH= XLXSBJDMX_XH ");
                SQL.Add(string.Format(" where XLXSBJDMX_BJDID='{0}'", sBJDID));
                SQL.Add("                 and (XLXSBJDMX_JLDW in('Km','M','千米','米')");
                foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format("          or XLXSBJDMX_JLDW='{0}'", SJDW)); }
                SQL.Add("                      )");
                SQL.Add("                 and XLXSBJDMX_BJSL<>0");//20191029
                SQL.Add("               group by XLXSBJDMX_BJDID,upper(XLXSBJDMX_XLXHID),XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,isnull(XLXSBJDMX_DYDJID,' ')");
                SQL.Add("              )BJD on BJD.XLXHID=upper(tmp.XLXSBJDMX_XLXHID) and BJD.XLGGID=tmp.XLXSBJDMX_XLGGID and BJD.XLBZID=tmp.XLXSBJDMX_XLBZID and BJD.DYDJID=isnull(tmp.XLXSBJDMX_DYDJID,' ')");
                SQL.Add("        left join");
                //阈值(型号+规格+绝缘)：(XLXSBJDYZZ6_XLXHGG)
                SQL.Add("                (");
                SQL.Add("                 select XLXSBJDYZZ6_YZID as YZID,XLXSBJDYZZ6_YZZ as YZZ,");
                SQL.Add("                        XLXSBJDYZZ6_BJSLXX,XLXSBJDYZZ6_BJSLSX");
                SQL.Add("                   from XLXSBJDYZZ6,XLXSTZYZ");
                SQL.Add("                  where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='6' and XLXSBJDYZZ6_JGBID=XLXSTZYZ_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZ6_YZID");
                SQL.Add(string.Format("      and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID='{0}' and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)", sBJFLID));
                SQL.Add(string.Format("      and XLXSBJDYZZ6_YZID='{0}'", sYZID));
                SQL.Add("                 ) a on ");
                SQL.Add("                       a.XLXSBJDYZZ6_BJSLXX<=BJD.sumBJSL");
                SQL.Add("                       and ((a.XLXSBJDYZZ6_BJSLSX<>0 and a.XLXSBJDYZZ6_BJSLSX>BJD.sumBJSL) or a.XLXSBJDYZZ6_BJSLSX=0) ");//--取大于等于判断的最小查询条件,且满足条件
                SQL.Add(string.Format(" where tmp.XLXSBJDMX_BJDID='{0}'", sBJDID));
                SQL.Add("          and (case when isnull(a.YZID,' ')<>' ' then RoundFix(isnull(a.YZZ,0)*100.0/BJD.sumBJSL,6)");//--编辑比例界面，XLXSBJDYZZ6_YZZ的单位已变为%
                SQL.Add(string.Format(" else 0.0 end)<>RoundFix(XLXSBJDYZZ0_YZZ{0},6)", sYZID.Replace("BJ", "")));
                SQL.Add("          and BJD.sumYZZ > 0 ");
            }
            else if (sTJYS.Equals("E"))//重量单项加价XLXSBJDYZZE，扎丝10,钢带35,铝带0,铝2,铜+50
            {
                if (useFor.Equals("exists"))
                {
                    SQL.Add("      select top 1 tmp.XLXSBJDMX_XH");
                }
                else if (useFor.Equals("selectBJDXH"))
                {
                    SQL.Add(" select tmp.XLXSBJDMX_XH as BJDXH,");
                    SQL.Add("        (case when isnull(c.YZID,' ')<>' ' then isnull(c.YZZ,0)"
                                    + " when isnull(b.YZID,' ')<>' ' then isnull(b.YZZ,0)"
                                    + " when isnull(a.YZID,' ')<>' ' then isnull(a.YZZ,0)");
                    SQL.Add("              else 0.0 end)");
                    SQL.Add("        *(case when isnull(XLXSBJDYZZEBSY1_CPYT, ' ')=' ' then 1.0 else 0.0 end)*(case when isnull(XLXSBJDYZZEBSY2_XLJBXHID, ' ')=' ' then 1.0 else 0.0 end) as YZZ ");
                }
                else if (useFor.Equals("selectBJCP"))
                {
                    SQL.Add("      select distinct upper(tmp.XLXSBJDMX_XLXHID) as XLXHID,tmp.XLXSBJDMX_XLGGID as XLGGID,tmp.XLXSBJDMX_XLBZID as XLBZID,isnull(tmp.XLXSBJDMX_DYDJID,' ') as DYDJID,' ' as XLXSBJDMX_XLYSID,");
                    for (int i = 1; i <= 20; i++)
                    {
                        if (sYZID.Equals("BJ" + i.ToString().PadLeft(2, '0')))
                        {
                            SQL.Add("          (case when isnull(c.YZID,' ')<>' ' then isnull(c.YZZ,0)"
                                        + " when isnull(b.YZID,' ')<>' ' then isnull(b.YZZ,0)"
                                        + " when isnull(a.YZID,' ')<>' ' then isnull(a.YZZ,0)");
                            SQL.Add("                else 0.0 end) ");
                            SQL.Add(string.Format("        *(case when isnull(XLXSBJDYZZEBSY1_CPYT, ' ')=' ' then 1.0 else 0.0 end)*(case when isnull(XLXSBJDYZZEBSY2_XLJBXHID, ' ')=' ' then 1.0 else 0.0 end) as YZZ{0},", i.ToString().PadLeft(2, '0')));
                        }
                        else
                            SQL.Add(string.Format("  0.0 as YZZ{0},", i.ToString().PadLeft(2, '0')));
                    }
                    SQL.Add(string.Format("     BJD.sumBJSL,'{0}' as JLDW,'{1}' as YZID ", sBJU003, sYZID));
                }

                SQL.Add("        from XLXSBJDMX tmp");
                SQL.Add("        left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID=tmp.XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH=tmp.XLXSBJDMX_XH");
                SQL.Add("        left join ");
                SQL.Add("             (select XLXSBJDMX_BJDID as BJDID,upper(XLXSBJDMX_XLXHID)as XLXHID,XLXSBJDMX_XLGGID as XLGGID,XLXSBJDMX_XLBZID as XLBZID,isnull(XLXSBJDMX_DYDJID,' ') as DYDJID,");//--20130618 较正式环境缺失阈值：x1x2x3x4
                if (sZXJLDW.Equals("M"))
                {
                    SQL.Add("                 sum(case when XLXSBJDMX_JLDW in('Km','千米')then 1000*XLXSBJDMX_BJSL ");
                    foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then {1}*XLXSBJDMX_BJSL ", SJDW, LenJLDWTD[SJDW])); }
                    SQL.Add("                     else XLXSBJDMX_BJSL end)as sumBJSL");
                }
                else if (sZXJLDW.Equals("Km"))
                {
                    SQL.Add("                 sum(case when XLXSBJDMX_JLDW in('M','米')then 0.001*XLXSBJDMX_BJSL ");
                    foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then 0.001*{1}*XLXSBJDMX_BJSL ", SJDW, LenJLDWTD[SJDW])); }
                    SQL.Add("                     else XLXSBJDMX_BJSL end)as sumBJSL");
                }
                SQL.Add(string.Format("   ,sum(XLXSBJDYZZ0_YZZ{0}) as sumYZZ", sYZID.Replace("BJ", "")));
                SQL.Add("                from XLXSBJDMX");
                SQL.Add("        left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID= XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH= XLXSBJDMX_XH ");
                SQL.Add(string.Format(" where XLXSBJDMX_BJDID='{0}'", sBJDID));
                SQL.Add("                 and (XLXSBJDMX_JLDW in('Km','M','千米','米')");
                foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format("          or XLXSBJDMX_JLDW='{0}'", SJDW)); }
                SQL.Add("                      )");
                SQL.Add("               group by XLXSBJDMX_BJDID,upper(XLXSBJDMX_XLXHID),XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,isnull(XLXSBJDMX_DYDJID,' ')");//--20130618 较正式环境缺失阈值：x1x2x3x4
                SQL.Add("              )BJD on BJD.XLXHID=upper(tmp.XLXSBJDMX_XLXHID) and BJD.XLGGID=tmp.XLXSBJDMX_XLGGID and BJD.XLBZID=tmp.XLXSBJDMX_XLBZID and BJD.DYDJID=isnull(tmp.XLXSBJDMX_DYDJID,' ')");//--20130618 较正式环境缺失阈值：x1x2x3x4
                SQL.Add("         left join XLXHB on XLXHB_XLXHID=BJD.XLXHID ");
                SQL.Add("         left join XLXSBJDYZZEBSY1 on XLXSBJDYZZEBSY1_CPYT= isnull(XLXHB_CPYT,' ')");//--阈值(产品)折算表2010.07.20增加  XLXSBJDYZZ3BSY1
                SQL.Add("         left join XLXSBJDYZZEBSY2 on XLXSBJDYZZEBSY2_XLJBXHID= isnull(XLXHB_XLJBXHID,' ')");//--XLXSBJDYZZEBSY2
                //统一当特操数2020.04.17增加
                SQL.Add("         left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ");
                // Together with the XLXSBJXLGGTHB join above, this maps the line's XLGGID to
                // XLGGIDCH and finds that XLGGB row under the model's XLGGJDGZ (with '0' when it
                // is null). XLDTJMZHB is then read through XLGGB_DTJMZHID to get DTJM1.
                SQL.Add("         left join XLGGB on XLGGB_XLGGID =  XLXSBJXLGGTHB_XLGGIDCH and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                SQL.Add("         left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                SQL.Add("        left join");
                //A--重量单项加价
                SQL.Add("                (");
                SQL.Add("                 select XLXSBJDYZZE_XLXHID,XLXSBJDYZZE_DYDJID,XLXSBJDYZZE_YZID as YZID,XLXSBJDYZZE_YZZ as YZZ,");
                SQL.Add("                        XLXSBJDYZZE_ZXJMXX,XLXSBJDYZZE_ZXJMSX,XLXSBJDYZZE_BJSLXX,XLXSBJDYZZE_BJSLSX");
                SQL.Add("                   from XLXSBJDYZZE");
                // Here XLXSTZYZ is tested with exists instead of being joined as in types 2, 3 and
                // 6. A type row listed more than once in XLXSTZYZ therefore cannot multiply the
                // threshold rows.
                SQL.Add("                  where exists(select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='E' and XLXSTZYZ_JGBID=XLXSBJDYZZE_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZE_YZID ) ");
                SQL.Add(string.Format("      and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID='{0}' and XLXSBJFLYZ_YZID=XLXSBJDYZZE_YZID)", sBJFLID));
                SQL.Add(string.Format("      and XLXSBJDYZZE_YZID='{0}'", sYZID));
                SQL.Add("                    and XLXSBJDYZZE_XLXHID=' ' and XLXSBJDYZZE_DYDJID=' '");
                SQL.Add("                 ) a on ");
                // The DTJM1 window has an inclusive upper bound, unlike the quantity window. With
                // XX 0 and SX 35, a DTJM1 of 35 fits. A line with no DTJM1 is tested as 0.
                SQL.Add("                       a.XLXSBJDYZZE_ZXJMXX<=isnull(XLDTJMZHB_DTJM1,0) and ((a.XLXSBJDYZZE_ZXJMSX<>0 and a.XLXSBJDYZZE_ZXJMSX>=isnull(XLDTJMZHB_DTJM1,0)) or a.XLXSBJDYZZE_ZXJMSX=0) ");//--取大于等于判断的最小查询条件,且满足条件
                SQL.Add("                       and a.XLXSBJDYZZE_BJSLXX<=BJD.sumBJSL");
                SQL.Add("                       and ((a.XLXSBJDYZZE_BJSLSX<>0 and a.XLXSBJDYZZE_BJSLSX>BJD.sumBJSL) or a.XLXSBJDYZZE_BJSLSX=0) ");//--取大于等于判断的最小查询条件,且满足条件
                SQL.Add("        left join");
                //B--重量单项加价
                SQL.Add("                (");
                SQL.Add("                 select XLXSBJDYZZE_XLXHID,XLXSBJDYZZE_DYDJID,XLXSBJDYZZE_YZID as YZID,XLXSBJDYZZE_YZZ as YZZ,");
                SQL.Add("                        XLXSBJDYZZE_ZXJMXX,XLXSBJDYZZE_ZXJMSX,XLXSBJDYZZE_BJSLXX,XLXSBJDYZZE_BJSLSX");
                SQL.Add("                   from XLXSBJDYZZE");
                SQL.Add("                  where exists(select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='E' and XLXSTZYZ_JGBID=XLXSBJDYZZE_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZE_YZID ) ");
                SQL.Add(string.Format("      and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID='{0}' and XLXSBJFLYZ_YZID=XLXSBJDYZZE_YZID)", sBJFLID));
                SQL.Add(string.Format("      and XLXSBJDYZZE_YZID='{0}'", sYZID));
                SQL.Add("                    and XLXSBJDYZZE_XLXHID<>' ' and XLXSBJDYZZE_DYDJID=' '");
                // b and c match the upper-cased XLXHID taken from BJD; c also needs the line's
                // grade, with a null grade read as ' '.
                SQL.Add("                 ) b on b.XLXSBJDYZZE_XLXHID = XLXHID ");
                SQL.Add("                       and b.XLXSBJDYZZE_ZXJMXX<=isnull(XLDTJMZHB_DTJM1,0) and ((b.XLXSBJDYZZE_ZXJMSX<>0 and b.XLXSBJDYZZE_ZXJMSX>=isnull(XLDTJMZHB_DTJM1,0)) or b.XLXSBJDYZZE_ZXJMSX=0) ");//--取大于等于判断的最小查询条件,且满足条件
                SQL.Add("                       and b.XLXSBJDYZZE_BJSLXX<=BJD.sumBJSL");
                SQL.Add("                       and ((b.XLXSBJDYZZE_BJSLSX<>0 and b.XLXSBJDYZZE_BJSLSX>BJD.sumBJSL) or b.XLXSBJDYZZE_BJSLSX=0) ");//--取大于等于判断的最小查询条件,且满足条件
                SQL.Add("        left join");
                //C--重量单项加价
                SQL.Add("                (");
                SQL.Add("                 select XLXSBJDYZZE_XLXHID,XLXSBJDYZZE_DYDJID,XLXSBJDYZZE_YZID as YZID,XLXSBJDYZZE_YZZ as YZZ,");
                SQL.Add("                        XLXSBJDYZZE_ZXJMXX,XLXSBJDYZZE_ZXJMSX,XLXSBJDYZZE_BJSLXX,XLXSBJDYZZE_BJSLSX");
                SQL.Add("                   from XLXSBJDYZZE");
                SQL.Add("                  where exists(select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='E' and XLXSTZYZ_JGBID=XLXSBJDYZZE_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZE_YZID ) ");
                SQL.Add(string.Format("      and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID='{0}' and XLXSBJFLYZ_YZID=XLXSBJDYZZE_YZID)", sBJFLID));
                SQL.Add(string.Format("      and XLXSBJDYZZE_YZID='{0}'", sYZID));
                SQL.Add("                    and XLXSBJDYZZE_XLXHID<>' ' and XLXSBJDYZZE_DYDJID<>' '");
                SQL.Add("                ) c on c.XLXSBJDYZZE_XLXHID=XLXHID and c.XLXSBJDYZZE_DYDJID = DYDJID");
                SQL.Add("                      and c.XLXSBJDYZZE_ZXJMXX<=isnull(XLDTJMZHB_DTJM1,0) and ((c.XLXSBJDYZZE_ZXJMSX<>0 and c.XLXSBJDYZZE_ZXJMSX>=isnull(XLDTJMZHB_DTJM1,0)) or c.XLXSBJDYZZE_ZXJMSX=0) ");//--取大于等于判断的最小查询条件,且满足条件
                SQL.Add("                      and c.XLXSBJDYZZE_BJSLXX<=BJD.sumBJSL");
                SQL.Add("                      and ((c.XLXSBJDYZZE_BJSLSX<>0 and c.XLXSBJDYZZE_BJSLSX>BJD.sumBJSL) or c.XLXSBJDYZZE_BJSLSX=0)");//--取大于等于判断的最小查询条件,且满足条件
                SQL.Add(string.Format("  where tmp.XLXSBJDMX_BJDID='{0}'", sBJDID));
                SQL.Add("          and (case when isnull(c.YZID,' ')<>' ' then isnull(c.YZZ,0)" 
                                    + " when isnull(b.YZID,' ')<>' ' then isnull(b.YZZ,0)" 
                                    + " when isnull(a.YZID,' ')<>' ' then isnull(a.YZZ,0)");
                SQL.Add("           else 0.0 end)");//--判断使用哪个阈值计算
                // For type E the product of the chosen value and the two zeroing multipliers is
                // compared with the stored value directly, without RoundFix.
                SQL.Add(string.Format("*(case when isnull(XLXSBJDYZZEBSY1_CPYT, ' ')=' ' then 1.0 else 0.0 end)*(case when isnull(XLXSBJDYZZEBSY2_XLJBXHID, ' ')=' ' then 1.0 else 0.0 end)<>XLXSBJDYZZ0_YZZ{0}", sYZID.Replace("BJ", "")));//--阈值折算
                SQL.Add("          and BJD.sumYZZ > 0 ");
            }
            else if (sTJYS.Equals("G"))//XLXS+柜类+XLBZ+DYDJ+LX，考虑CPYT
            {
                if (useFor.Equals("exists"))
                {
                    SQL.Add("      select top 1 tmp.XLXSBJDMX_XH");
                }
                else if (useFor.Equals("selectBJDXH"))
                {
                    SQL.Add(" select tmp.XLXSBJDMX_XH as BJDXH,");
                    SQL.Add("        (case  when isnull(b.YZID,' ')<>' ' then isnull(b.YZZ,0)"
                                    + " when isnull(a.YZID,' ')<>' ' then isnull(a.YZZ,0)");
                    SQL.Add("              else 0.0 end) as YZZ");//--判断使用哪个阈值计算
                }
                else if (useFor.Equals("selectBJCP"))
                {
                    SQL.Add("      select distinct upper(tmp.XLXSBJDMX_XLXHID) as XLXHID,tmp.XLXSBJDMX_XLGGID as XLGGID,tmp.XLXSBJDMX_XLBZID as XLBZID,isnull(tmp.XLXSBJDMX_DYDJID,' ') as DYDJID,' ' as XLXSBJDMX_XLYSID,");
                    for (int i = 1; i <= 20; i++)
                    {
                        if (sYZID.Equals("BJ" + i.ToString().PadLeft(2, '0')))
                        {
                            SQL.Add("          (case when isnull(b.YZID,' ')<>' ' then isnull(b.YZZ,0)"
                                        + " when isnull(a.YZID,' ')<>' ' then isnull(a.YZZ,0)");
                            SQL.Add("                else 0.0 end) ");
                            SQL.Add(string.Format("      as YZZ{0},", i.ToString().PadLeft(2, '0')));
                        }
                        else
                            SQL.Add(string.Format("  0.0 as YZZ{0},", i.ToString().PadLeft(2, '0')));
                    }
                    SQL.Add(string.Format("     BJD.sumBJSL,'{0}' as JLDW,'{1}' as YZID ", sBJU003, sYZID));
                }

                SQL.Add("        from XLXSBJDMX tmp");
                SQL.Add("        left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID=tmp.XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH=tmp.XLXSBJDMX_XH");
                SQL.Add("        left join ");
                SQL.Add("             (select XLXSBJDMX_BJDID as BJDID,upper(XLXSBJDMX_XLXHID)as XLXHID,XLXSBJDMX_XLGGID as XLGGID,XLXSBJDMX_XLBZID as XLBZID,isnull(XLXSBJDMX_DYDJID,' ') as DYDJID,");//--20130618 较正式环境缺失阈值：x1x2x3x4
                if (sZXJLDW.Equals("M"))
                {
                    SQL.Add("                 sum(case when XLXSBJDMX_JLDW in('Km','千米')then 1000*XLXSBJDMX_BJSL ");
                    foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then {1}*XLXSBJDMX_BJSL ", SJDW, LenJLDWTD[SJDW])); }
                    SQL.Add("                     else XLXSBJDMX_BJSL end)as sumBJSL");
                }
                else if (sZXJLDW.Equals("Km"))
                {
                    SQL.Add("                 sum(case when XLXSBJDMX_JLDW in('M','米')then 0.001*XLXSBJDMX_BJSL ");
                    foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then 0.001*{1}*XLXSBJDMX_BJSL ", SJDW, LenJLDWTD[SJDW])); }
                    SQL.Add("                     else XLXSBJDMX_BJSL end)as sumBJSL");
                }
                SQL.Add(string.Format("   ,sum(XLXSBJDYZZ0_YZZ{0}) as sumYZZ", sYZID.Replace("BJ", "")));
                SQL.Add("                from XLXSBJDMX");
                SQL.Add("        left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID= XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH= XLXSBJDMX_XH ");
                SQL.Add(string.Format(" where XLXSBJDMX_BJDID='{0}'", sBJDID));
                SQL.Add("                 and (XLXSBJDMX_JLDW in('Km','M','千米','米')");
                foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format("          or XLXSBJDMX_JLDW='{0}'", SJDW)); }
                SQL.Add("                      )");
                SQL.Add("               group by XLXSBJDMX_BJDID,upper(XLXSBJDMX_XLXHID),XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,isnull(XLXSBJDMX_DYDJID,' ')");//--20130618 较正式环境缺失阈值：x1x2x3x4
                SQL.Add("              )BJD on BJD.XLXHID=upper(tmp.XLXSBJDMX_XLXHID) and BJD.XLGGID=tmp.XLXSBJDMX_XLGGID and BJD.XLBZID=tmp.XLXSBJDMX_XLBZID and BJD.DYDJID=isnull(tmp.XLXSBJDMX_DYDJID,' ')");//--20130618 较正式环境缺失阈值：x1x2x3x4
                SQL.Add("         left join XLXHB on XLXHB_XLXHID=BJD.XLXHID ");
                //统一当特操数2020.04.17增加
                SQL.Add("         left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ");
                SQL.Add("         left join XLGGB on XLGGB_XLGGID =  XLXSBJXLGGTHB_XLGGIDCH and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                SQL.Add("         left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                SQL.Add("        left join");
                //A--阈值(柜类+型号+柜型+绝缘+表证)
                SQL.Add("                (");
                SQL.Add("                 select XLXSBJDYZZG_DTCLID,XLXSBJDYZZG_XXJGID,XLXSBJDYZZG_DYDJID,XLXSBJDYZZG_YZID as YZID,XLXSBJDYZZG_YZZ as YZZ,");
                SQL.Add("                        XLXSBJDYZZG_ZXJMXX,XLXSBJDYZZG_ZXJMSX,XLXSBJDYZZG_BJSLXX,XLXSBJDYZZG_BJSLSX");
                SQL.Add("                   from XLXSBJDYZZG");
                SQL.Add("                  where exists(select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='G' and XLXSTZYZ_JGBID=XLXSBJDYZZG_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZG_YZID ) ");
                SQL.Add(string.Format("      and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID='{0}' and XLXSBJFLYZ_YZID=XLXSBJDYZZG_YZID)", sBJFLID));
                SQL.Add(string.Format("      and XLXSBJDYZZG_YZID='{0}'", sYZID));
                SQL.Add("                    and XLXSBJDYZZG_DTCLID=' '  ");
                SQL.Add("                 ) a on ");
                SQL.Add("                       a.XLXSBJDYZZG_ZXJMXX<=isnull(XLDTJMZHB_DTJM1,0) and ((a.XLXSBJDYZZG_ZXJMSX<>0 and a.XLXSBJDYZZG_ZXJMSX>=isnull(XLDTJMZHB_DTJM1,0)) or a.XLXSBJDYZZG_ZXJMSX=0) ");//--取大于等于判断的最小查询条件,且满足条件
                SQL.Add("                       and a.XLXSBJDYZZG_BJSLXX<=BJD.sumBJSL");
                SQL.Add("                       and ((a.XLXSBJDYZZG_BJSLSX<>0 and a.XLXSBJDYZZG_BJSLSX>BJD.sumBJSL) or a.XLXSBJDYZZG_BJSLSX=0) and a.XLXSBJDYZZG_DYDJID=isnull(XLXSBJDMX_DYDJID,' ') and a.XLXSBJDYZZG_XXJGID=XLGGB_XXJGID  ");

                SQL.Add("        left join");
                //B--阈值(柜类+型号+柜型+绝缘+表证)
                SQL.Add("                (");
                SQL.Add("                 select XLXSBJDYZZG_DTCLID,XLXSBJDYZZG_XXJGID,XLXSBJDYZZG_DYDJID,XLXSBJDYZZG_YZID as YZID,XLXSBJDYZZG_YZZ as YZZ,");
                SQL.Add("                        XLXSBJDYZZG_ZXJMXX,XLXSBJDYZZG_ZXJMSX,XLXSBJDYZZG_BJSLXX,XLXSBJDYZZG_BJSLSX");
                SQL.Add("                   from XLXSBJDYZZG");
                SQL.Add("                  where exists(select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='G' and XLXSTZYZ_JGBID=XLXSBJDYZZG_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZG_YZID ) ");
                SQL.Add(string.Format("      and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID='{0}' and XLXSBJFLYZ_YZID=XLXSBJDYZZG_YZID)", sBJFLID));
                SQL.Add(string.Format("      and XLXSBJDYZZG_YZID='{0}'", sYZID));
                SQL.Add("                    and XLXSBJDYZZG_DTCLID<>' '  ");
                // b compares DTCLID with XLXHB_DTCLID without isnull, so a model with a null
                // DTCLID never matches b and can only use a.
                SQL.Add("                 ) b on   b.XLXSBJDYZZG_DTCLID=XLXHB_DTCLID and    ");
                SQL.Add("                       b.XLXSBJDYZZG_ZXJMXX<=isnull(XLDTJMZHB_DTJM1,0) and ((b.XLXSBJDYZZG_ZXJMSX<>0 and b.XLXSBJDYZZG_ZXJMSX>=isnull(XLDTJMZHB_DTJM1,0)) or b.XLXSBJDYZZG_ZXJMSX=0) ");//--取大于等于判断的最小查询条件,且满足条件
                SQL.Add("                       and b.XLXSBJDYZZG_BJSLXX<=BJD.sumBJSL");
                SQL.Add("                       and ((b.XLXSBJDYZZG_BJSLSX<>0 and b.XLXSBJDYZZG_BJSLSX>BJD.sumBJSL) or b.XLXSBJDYZZG_BJSLSX=0) and b.XLXSBJDYZZG_DYDJID=isnull(XLXSBJDMX_DYDJID,' ') and b.XLXSBJDYZZG_XXJGID=XLGGB_XXJGID  ");

                SQL.Add(string.Format("  where tmp.XLXSBJDMX_BJDID='{0}'", sBJDID));
                SQL.Add("          and (case when  isnull(b.YZID,' ')<>' ' then isnull(b.YZZ,0)"
                                    + " when isnull(a.YZID,' ')<>' ' then isnull(a.YZZ,0)");
                SQL.Add("           else 0.0 end)");//--判断使用哪个阈值计算
                SQL.Add(string.Format(" <>XLXSBJDYZZ0_YZZ{0}", sYZID.Replace("BJ", "")));//--阈值折算
                SQL.Add("          and BJD.sumYZZ > 0 ");
            }
            else if (sTJYS.Equals("F"))//XLXS+XLBZ+DYDJ+LX，考虑CPYT
            {
                if (useFor.Equals("exists"))
                {
                    SQL.Add("      select top 1 tmp.XLXSBJDMX_XH");
                }
                else if (useFor.Equals("selectBJDXH"))
                {
                    // F and H also return the line's own JLDW next to its value, because these
                    // values are per unit.
                    SQL.Add(" select tmp.XLXSBJDMX_XH as BJDXH,tmp.XLXSBJDMX_JLDW AS XLXSBJDMX_JLDW,");
                    SQL.Add("        (case when isnull(b.YZID,' ')<>' ' then RoundFix(isnull(b.YZZ,0)/BJD.sumBJSL,6)"
                                    + " when isnull(a.YZID,' ')<>' ' then RoundFix(isnull(a.YZZ,0)/BJD.sumBJSL,6)");
                    SQL.Add("              else 0.0 end) as YZZ");//--判断使用哪个阈值计算
                }
                else if (useFor.Equals("selectBJCP"))
                {
                    SQL.Add("      select distinct upper(tmp.XLXSBJDMX_XLXHID) as XLXHID,tmp.XLXSBJDMX_XLGGID as XLGGID,tmp.XLXSBJDMX_XLBZID as XLBZID,isnull(tmp.XLXSBJDMX_DYDJID,' ') as DYDJID,' ' as XLXSBJDMX_XLYSID,");
                    for (int i = 1; i <= 20; i++)
                    {
                        if (sYZID.Equals("BJ" + i.ToString().PadLeft(2, '0')))
                        {
                            SQL.Add("          (case when isnull(b.YZID,' ')<>' ' then RoundFix(isnull(b.YZZ,0)/BJD.sumBJSL,6)"
                                        + " when isnull(a.YZID,' ')<>' ' then RoundFix(isnull(a.YZZ,0)/BJD.sumBJSL,6)");
                            SQL.Add(string.Format("                else 0.0 end) as YZZ{0},", i.ToString().PadLeft(2, '0')));
                        }
                        else
                            SQL.Add(string.Format("  0.0 as YZZ{0},", i.ToString().PadLeft(2, '0')));
                    }
                    SQL.Add(string.Format("     BJD.sumBJSL,'{0}' as JLDW,'{1}' as YZID ", sBJU003, sYZID));
                }

                SQL.Add("        from XLXSBJDMX tmp");
                SQL.Add("        left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID=tmp.XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH=tmp.XLXSBJDMX_XH");
                SQL.Add("        left join ");
                SQL.Add("             (select XLXSBJDMX_BJDID as BJDID,upper(XLXSBJDMX_XLXHID)as XLXHID,XLXSBJDMX_XLGGID as XLGGID,XLXSBJDMX_XLBZID as XLBZID,isnull(XLXSBJDMX_DYDJID,' ') as DYDJID,");//--20130618 较正式环境缺失阈值：x1x2x3x4
                if (sZXJLDW.Equals("M"))
                {
                    SQL.Add("                 sum(case when XLXSBJDMX_JLDW in('Km','千米')then 1000*XLXSBJDMX_BJSL ");
                    foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then {1}*XLXSBJDMX_BJSL ", SJDW, LenJLDWTD[SJDW])); }
                    SQL.Add("                     else XLXSBJDMX_BJSL end)as sumBJSL");
                }
                else if (sZXJLDW.Equals("Km"))
                {
                    SQL.Add("                 sum(case when XLXSBJDMX_JLDW in('M','米')then 0.001*XLXSBJDMX_BJSL ");
                    foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then 0.001*{1}*XLXSBJDMX_BJSL ", SJDW, LenJLDWTD[SJDW])); }
                    SQL.Add("                     else XLXSBJDMX_BJSL end)as sumBJSL");
                }
                SQL.Add(string.Format("   ,sum(XLXSBJDYZZ0_YZZ{0}) as sumYZZ", sYZID.Replace("BJ", "")));
                SQL.Add("                from XLXSBJDMX");
                SQL.Add("        left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID= XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH= XLXSBJDMX_XH ");
                SQL.Add(string.Format(" where XLXSBJDMX_BJDID='{0}'", sBJDID));
                SQL.Add("                 and (XLXSBJDMX_JLDW in('Km','M','千米','米')");
                foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format("          or XLXSBJDMX_JLDW='{0}'", SJDW)); }
                SQL.Add("                      )");
                SQL.Add("                 and XLXSBJDMX_BJSL<>0");//20191029
                SQL.Add("               group by XLXSBJDMX_BJDID,upper(XLXSBJDMX_XLXHID),XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,isnull(XLXSBJDMX_DYDJID,' ')");//--20130618 较正式环境缺失阈值：x1x2x3x4
                SQL.Add("              )BJD on BJD.XLXHID=upper(tmp.XLXSBJDMX_XLXHID) and BJD.XLGGID=tmp.XLXSBJDMX_XLGGID and BJD.XLBZID=tmp.XLXSBJDMX_XLBZID and BJD.DYDJID=isnull(tmp.XLXSBJDMX_DYDJID,' ')");//--20130618 较正式环境缺失阈值：x1x2x3x4

                // XLXHB is joined on the line's raw XLXHID, not the upper-cased one. XLGGB is
                // found directly from the line's XLGGID with '*' replaced by '×', not through
                // XLXSBJXLGGTHB.
                SQL.Add("  left join XLXHB on  XLXHB_XLXHID=tmp.XLXSBJDMX_XLXHID ");
                //统一当特操数2020.04.17增加
                SQL.Add("  left join XLGGB on  XLGGB_XLGGID =  replace(tmp.XLXSBJDMX_XLGGID , '*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");

                SQL.Add("        left join");
                //A--阈值(XLXS+XLBZ+DYDJ+LX)
                SQL.Add("                (");
                SQL.Add("                 select XLXSBJDYZZF_DYDJID,XLXSBJDYZZF_YZID as YZID,XLXSBJDYZZF_YZZ as YZZ,");
                SQL.Add("                        XLXSBJDYZZF_XXJGID,XLXSBJDYZZF_DTCLID,XLXSBJDYZZF_BJSLXX,XLXSBJDYZZF_BJSLSX");
                SQL.Add("                   from XLXSBJDYZZF");
                SQL.Add("                  where exists(select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='F' and XLXSTZYZ_JGBID=XLXSBJDYZZF_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZF_YZID ) ");
                SQL.Add(string.Format("      and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID='{0}' and XLXSBJFLYZ_YZID=XLXSBJDYZZF_YZID)", sBJFLID));
                SQL.Add(string.Format("      and XLXSBJDYZZF_YZID='{0}'", sYZID));
                SQL.Add("                    and XLXSBJDYZZF_XXJGID=' ' and XLXSBJDYZZF_DYDJID<>' '");
                SQL.Add("                 ) a on a.XLXSBJDYZZF_DYDJID = DYDJID AND a.XLXSBJDYZZF_DTCLID = XLXHB_DTCLID ");
                SQL.Add("                       and a.XLXSBJDYZZF_BJSLXX<=BJD.sumBJSL");
                SQL.Add("                       and ((a.XLXSBJDYZZF_BJSLSX<>0 and a.XLXSBJDYZZF_BJSLSX>BJD.sumBJSL) or a.XLXSBJDYZZF_BJSLSX=0) ");//--取大于等于判断的最小查询条件,且满足条件

                SQL.Add("        left join");
                //B--阈值(XLXS+XLBZ+DYDJ+LX)
                SQL.Add("                (");
                SQL.Add("                 select XLXSBJDYZZF_DYDJID,XLXSBJDYZZF_YZID as YZID,XLXSBJDYZZF_YZZ as YZZ,");
                SQL.Add("                        XLXSBJDYZZF_XXJGID,XLXSBJDYZZF_DTCLID,XLXSBJDYZZF_BJSLXX,XLXSBJDYZZF_BJSLSX");
                SQL.Add("                   from XLXSBJDYZZF");
                SQL.Add("                  where exists(select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='F' and XLXSTZYZ_JGBID=XLXSBJDYZZF_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZF_YZID ) ");
                SQL.Add(string.Format("      and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID='{0}' and XLXSBJFLYZ_YZID=XLXSBJDYZZF_YZID)", sBJFLID));
                SQL.Add(string.Format("      and XLXSBJDYZZF_YZID='{0}'", sYZID));
                SQL.Add("                    and XLXSBJDYZZF_XXJGID<>' ' and XLXSBJDYZZF_DYDJID<>' '");
                SQL.Add("                ) b on b.XLXSBJDYZZF_XXJGID=XLGGB_XXJGID and b.XLXSBJDYZZF_DYDJID = DYDJID AND b.XLXSBJDYZZF_DTCLID = XLXHB_DTCLID ");
                SQL.Add("                      and b.XLXSBJDYZZF_BJSLXX<=BJD.sumBJSL");
                SQL.Add("                      and ((b.XLXSBJDYZZF_BJSLSX<>0 and b.XLXSBJDYZZF_BJSLSX>BJD.sumBJSL) or b.XLXSBJDYZZF_BJSLSX=0)");

                SQL.Add(string.Format("  where tmp.XLXSBJDMX_BJDID='{0}'", sBJDID));
                SQL.Add("          and (case when isnull(b.YZID,' ')<>' ' then RoundFix(isnull(b.YZZ,0)/sumBJSL,6)" 
                                    + " when isnull(a.YZID,' ')<>' ' then RoundFix(isnull(a.YZZ,0)/sumBJSL,6) ");
                // The stored value is converted from the line's own unit before the comparison.
                // With target 'M', a Km line's stored 30 becomes 0.03, a LenJLDWTD unit is divided
                // by its factor, and anything else is compared as is. With target 'Km', metres are
                // multiplied by 1000 instead. A threshold YZZ of 60 over a total of 2000 gives
                // 0.03, so that Km line matches and is not reported.
                if (sZXJLDW.Equals("M"))
                {
                    SQL.Add(string.Format(" else 0.0 end)<> (case when tmp.XLXSBJDMX_JLDW in('Km','千米') then RoundFix(0.001*XLXSBJDYZZ0_YZZ{0},6) ", sYZID.Replace("BJ", "")));
                    foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format(" when tmp.XLXSBJDMX_JLDW='{0}' then RoundFix(XLXSBJDYZZ0_YZZ{2}/{1},6) ", SJDW, LenJLDWTD[SJDW], sYZID.Replace("BJ", ""))); }
                    SQL.Add(string.Format(" else XLXSBJDYZZ0_YZZ{0} end) ", sYZID.Replace("BJ", "")));
                }
                else if (sZXJLDW.Equals("Km"))
                {
                    SQL.Add(string.Format(" else 0.0 end)<> (case when tmp.XLXSBJDMX_JLDW in('M','米') then RoundFix(1000*XLXSBJDYZZ0_YZZ{0},6) ", sYZID.Replace("BJ", "")));
                    foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format(" when tmp.XLXSBJDMX_JLDW='{0}' then RoundFix(XLXSBJDYZZ0_YZZ{2}*1000.0/{1},6) ", SJDW, LenJLDWTD[SJDW], sYZID.Replace("BJ", ""))); }
                    SQL.Add(string.Format(" else XLXSBJDYZZ0_YZZ{0} end) ", sYZID.Replace("BJ", "")));
                }
                SQL.Add("          and BJD.sumYZZ > 0 ");
            }
            else if (sTJYS.Equals("H"))//XLXS+柜类+XLBZ+DYDJ+LX+YS，考虑CPYT
            {
                if (useFor.Equals("exists"))
                {
                    SQL.Add("      select top 1 tmp.XLXSBJDMX_XH");
                }
                else if (useFor.Equals("selectBJDXH"))
                {
                    SQL.Add(" select tmp.XLXSBJDMX_XH as BJDXH,tmp.XLXSBJDMX_JLDW AS XLXSBJDMX_JLDW,");
                    SQL.Add("        (case when isnull(a.YZID,' ')<>' ' then RoundFix(isnull(a.YZZ,0)/BJD.sumBJSL,6) when isnull(b.YZID,' ')<>' ' then RoundFix(isnull(b.YZZ,0)/BJD.sumBJSL,6) ");
                    SQL.Add("        when isnull(c.YZID,' ')<>' ' then RoundFix(isnull(c.YZZ,0)/BJD.sumBJSL,6) when isnull(d.YZID,' ')<>' ' then RoundFix(isnull(d.YZZ,0)/BJD.sumBJSL,6) ");
                    SQL.Add("              else 0.0 end) as YZZ");//--判断使用哪个阈值计算
                }
                else if (useFor.Equals("selectBJCP"))
                {
                    SQL.Add("      select distinct upper(tmp.XLXSBJDMX_XLXHID) as XLXHID,tmp.XLXSBJDMX_XLGGID as XLGGID,tmp.XLXSBJDMX_XLBZID as XLBZID,isnull(tmp.XLXSBJDMX_DYDJID,' ') as DYDJID,XLXSBJDMX_XLYSID,");
                    for (int i = 1; i <= 20; i++)
                    {
                        if (sYZID.Equals("BJ" + i.ToString().PadLeft(2, '0')))
                        {
                            SQL.Add("          (case when isnull(a.YZID,' ')<>' ' then RoundFix(isnull(a.YZZ,0)/BJD.sumBJSL,6) when isnull(b.YZID,' ')<>' ' then RoundFix(isnull(b.YZZ,0)/BJD.sumBJSL,6) ");
                            SQL.Add("          when isnull(c.YZID,' ')<>' ' then RoundFix(isnull(c.YZZ,0)/BJD.sumBJSL,6) when isnull(d.YZID,' ')<>' ' then RoundFix(isnull(d.YZZ,0)/BJD.sumBJSL,6) ");
                            SQL.Add(string.Format("                else 0.0 end) as YZZ{0},", i.ToString().PadLeft(2, '0')));
                        }
                        else
                            SQL.Add(string.Format("  0.0 as YZZ{0},", i.ToString().PadLeft(2, '0')));
                    }
                    SQL.Add(string.Format("     BJD.sumBJSL,'{0}' as JLDW,'{1}' as YZID ", sBJU003, sYZID));
                }

                SQL.Add("        from XLXSBJDMX tmp");
                SQL.Add("        left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID=tmp.XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH=tmp.XLXSBJDMX_XH");
                SQL.Add("        left join ");
                // BJD also groups by XLXSBJDMX_XLYSID, and the join back needs an equal XLYSID.
                // Lines of one key with different XLYSID values therefore get separate totals. A
                // null XLYSID never compares equal, so such a line gets no BJD row and is never
                // reported.
                SQL.Add("             (select XLXSBJDMX_BJDID as BJDID,upper(XLXSBJDMX_XLXHID)as XLXHID,XLXSBJDMX_XLGGID as XLGGID,XLXSBJDMX_XLBZID as XLBZID,isnull(XLXSBJDMX_DYDJID,' ') as DYDJID,XLXSBJDMX_XLYSID as XLYSID,");//--20130618 较正式环境缺失阈值：x1x2x3x4
                if (sZXJLDW.Equals("M"))
                {
                    SQL.Add("                 sum(case when XLXSBJDMX_JLDW in('Km','千米')then 1000*XLXSBJDMX_BJSL ");
                    foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then {1}*XLXSBJDMX_BJSL ", SJDW, LenJLDWTD[SJDW])); }
                    SQL.Add("                     else XLXSBJDMX_BJSL end)as sumBJSL");
                }
                else if (sZXJLDW.Equals("Km"))
                {
                    SQL.Add("                 sum(case when XLXSBJDMX_JLDW in('M','米')then 0.001*XLXSBJDMX_BJSL ");
                    foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then 0.001*{1}*XLXSBJDMX_BJSL ", SJDW, LenJLDWTD[SJDW])); }
                    SQL.Add("                     else XLXSBJDMX_BJSL end)as sumBJSL");
                }
                SQL.Add(string.Format("   ,sum(XLXSBJDYZZ0_YZZ{0}) as sumYZZ", sYZID.Replace("BJ", "")));
                SQL.Add("                from XLXSBJDMX");
                SQL.Add("        left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID= XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH= XLXSBJDMX_XH ");
                SQL.Add(string.Format(" where XLXSBJDMX_BJDID='{0}'", sBJDID));
                SQL.Add("                 and (XLXSBJDMX_JLDW in('Km','M','千米','米')");
                foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format("          or XLXSBJDMX_JLDW='{0}'", SJDW)); }
                SQL.Add("                      )");
                SQL.Add("                 and XLXSBJDMX_BJSL<>0");//20191029
                SQL.Add("               group by XLXSBJDMX_BJDID,upper(XLXSBJDMX_XLXHID),XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,isnull(XLXSBJDMX_DYDJID,' '),XLXSBJDMX_XLYSID");
                SQL.Add("              )BJD on BJD.XLXHID=upper(tmp.XLXSBJDMX_XLXHID) and BJD.XLGGID=tmp.XLXSBJDMX_XLGGID and BJD.XLBZID=tmp.XLXSBJDMX_XLBZID and BJD.DYDJID=isnull(tmp.XLXSBJDMX_DYDJID,' ') and BJD.XLYSID=tmp.XLXSBJDMX_XLYSID  ");//--20130618 较正式环境缺失阈值：x1x2x3x4

                // XLGGB is found as in type F, and XLDTJMZHB is joined to supply DTJM1 for the
                // windows below.
                SQL.Add("  left join XLXHB on  XLXHB_XLXHID=tmp.XLXSBJDMX_XLXHID ");
                //统一当特操数2020.04.17增加
                SQL.Add("  left join XLGGB on  XLGGB_XLGGID =  replace(tmp.XLXSBJDMX_XLGGID , '*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                SQL.Add("         left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                SQL.Add("        left join");
                //A--阈值(XLXS+柜类+XLBZ+DYDJ+LX+YS)
                SQL.Add("                (");
                SQL.Add("                 select XLXSBJDYZZH_XLXHID,XLXSBJDYZZH_DYDJID,XLXSBJDYZZH_XLYSID,XLXSBJDYZZH_YZID as YZID,XLXSBJDYZZH_YZZ as YZZ,");
                SQL.Add("                        XLXSBJDYZZH_ZXJMXX,XLXSBJDYZZH_ZXJMSX,XLXSBJDYZZH_BJSLXX,XLXSBJDYZZH_BJSLSX");
                SQL.Add("                   from XLXSBJDYZZH");
                SQL.Add("                  where exists(select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='H' and XLXSTZYZ_JGBID=XLXSBJDYZZH_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZH_YZID ) ");
                SQL.Add(string.Format("      and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID='{0}' and XLXSBJFLYZ_YZID=XLXSBJDYZZH_YZID)", sBJFLID));
                SQL.Add(string.Format("      and XLXSBJDYZZH_YZID='{0}'", sYZID));
                // isnull around the stored DYDJID and XLYSID makes a null setting count as blank
                // when a threshold row is sorted into a, b, c or d.
                SQL.Add("                    and isnull(XLXSBJDYZZH_DYDJID,' ') <> ' ' and isnull(XLXSBJDYZZH_XLYSID,' ') <> ' ' ");
                SQL.Add("                 ) a on a.XLXSBJDYZZH_XLXHID = XLXHID and a.XLXSBJDYZZH_DYDJID = DYDJID and a.XLXSBJDYZZH_XLYSID = XLYSID ");
                SQL.Add("                       and a.XLXSBJDYZZH_ZXJMXX<=isnull(XLDTJMZHB_DTJM1,0) and ((a.XLXSBJDYZZH_ZXJMSX<>0 and a.XLXSBJDYZZH_ZXJMSX>=isnull(XLDTJMZHB_DTJM1,0)) or a.XLXSBJDYZZH_ZXJMSX=0) ");//--取大于等于判断的最小查询条件,且满足条件
                SQL.Add("                       and a.XLXSBJDYZZH_BJSLXX<=BJD.sumBJSL");
                SQL.Add("                       and ((a.XLXSBJDYZZH_BJSLSX<>0 and a.XLXSBJDYZZH_BJSLSX>BJD.sumBJSL) or a.XLXSBJDYZZH_BJSLSX=0) ");//--取大于等于判断的最小查询条件,且满足条件

                SQL.Add("        left join");
                //B--阈值(XLXS+柜类+XLBZ+DYDJ+LX)
                SQL.Add("                (");
                SQL.Add("                 select XLXSBJDYZZH_XLXHID,XLXSBJDYZZH_DYDJID,XLXSBJDYZZH_XLYSID,XLXSBJDYZZH_YZID as YZID,XLXSBJDYZZH_YZZ as YZZ,");
                SQL.Add("                        XLXSBJDYZZH_ZXJMXX,XLXSBJDYZZH_ZXJMSX,XLXSBJDYZZH_BJSLXX,XLXSBJDYZZH_BJSLSX");
                SQL.Add("                   from XLXSBJDYZZH");
                SQL.Add("                  where exists(select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='H' and XLXSTZYZ_JGBID=XLXSBJDYZZH_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZH_YZID ) ");
                SQL.Add(string.Format("      and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID='{0}' and XLXSBJFLYZ_YZID=XLXSBJDYZZH_YZID)", sBJFLID));
                SQL.Add(string.Format("      and XLXSBJDYZZH_YZID='{0}'", sYZID));
                SQL.Add("                    and isnull(XLXSBJDYZZH_DYDJID,' ') = ' ' and isnull(XLXSBJDYZZH_XLYSID,' ') <> ' '  ");
                SQL.Add("                 ) b on b.XLXSBJDYZZH_XLXHID = XLXHID and b.XLXSBJDYZZH_XLYSID = XLYSID ");
                SQL.Add("                       and b.XLXSBJDYZZH_ZXJMXX<=isnull(XLDTJMZHB_DTJM1,0) and ((b.XLXSBJDYZZH_ZXJMSX<>0 and b.XLXSBJDYZZH_ZXJMSX>=isnull(XLDTJMZHB_DTJM1,0)) or b.XLXSBJDYZZH_ZXJMSX=0) ");
                SQL.Add("                       and b.XLXSBJDYZZH_BJSLXX<=BJD.sumBJSL");
                SQL.Add("                       and ((b.XLXSBJDYZZH_BJSLSX<>0 and b.XLXSBJDYZZH_BJSLSX>BJD.sumBJSL) or b.XLXSBJDYZZH_BJSLSX=0) ");//--取大于等于判断的最小查询条件,且满足条件
                SQL.Add("        left join");
                //C--阈值(XLXS+柜类+XLBZ+DYDJ+LX+YS)
                SQL.Add("                (");
                SQL.Add("                 select XLXSBJDYZZH_XLXHID,XLXSBJDYZZH_DYDJID,XLXSBJDYZZH_XLYSID,XLXSBJDYZZH_YZID as YZID,XLXSBJDYZZH_YZZ as YZZ,");
                SQL.Add("                        XLXSBJDYZZH_ZXJMXX,XLXSBJDYZZH_ZXJMSX,XLXSBJDYZZH_BJSLXX,XLXSBJDYZZH_BJSLSX");
                SQL.Add("                   from XLXSBJDYZZH");
                SQL.Add("                  where exists(select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='H' and XLXSTZYZ_JGBID=XLXSBJDYZZH_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZH_YZID ) ");
                SQL.Add(string.Format("      and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID='{0}' and XLXSBJFLYZ_YZID=XLXSBJDYZZH_YZID)", sBJFLID));
                SQL.Add(string.Format("      and XLXSBJDYZZH_YZID='{0}'", sYZID));
                SQL.Add("                    and isnull(XLXSBJDYZZH_DYDJID,' ') <> ' ' and isnull(XLXSBJDYZZH_XLYSID,' ') = ' ' ");
                SQL.Add("                 ) c on c.XLXSBJDYZZH_XLXHID = XLXHID and c.XLXSBJDYZZH_DYDJID = DYDJID ");
                SQL.Add("                       and c.XLXSBJDYZZH_ZXJMXX<=isnull(XLDTJMZHB_DTJM1,0) and ((c.XLXSBJDYZZH_ZXJMSX<>0 and c.XLXSBJDYZZH_ZXJMSX>=isnull(XLDTJMZHB_DTJM1,0)) or c.XLXSBJDYZZH_ZXJMSX=0) ");
                SQL.Add("                       and c.XLXSBJDYZZH_BJSLXX<=BJD.sumBJSL");
                SQL.Add("                       and ((c.XLXSBJDYZZH_BJSLSX<>0 and c.XLXSBJDYZZH_BJSLSX>BJD.sumBJSL) or c.XLXSBJDYZZH_BJSLSX=0) ");//--取大于等于判断的最小查询条件,且满足条件
                SQL.Add("        left join");
                //D--阈值(XLXS+柜类+XLBZ+DYDJ+LX+YS)
                SQL.Add("                (");
                SQL.Add("                 select XLXSBJDYZZH_XLXHID,XLXSBJDYZZH_DYDJID,XLXSBJDYZZH_XLYSID,XLXSBJDYZZH_YZID as YZID,XLXSBJDYZZH_YZZ as YZZ,");
                SQL.Add("                        XLXSBJDYZZH_ZXJMXX,XLXSBJDYZZH_ZXJMSX,XLXSBJDYZZH_BJSLXX,XLXSBJDYZZH_BJSLSX");
                SQL.Add("                   from XLXSBJDYZZH");
                SQL.Add("                  where exists(select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='H' and XLXSTZYZ_JGBID=XLXSBJDYZZH_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZH_YZID ) ");
                SQL.Add(string.Format("      and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID='{0}' and XLXSBJFLYZ_YZID=XLXSBJDYZZH_YZID)", sBJFLID));
                SQL.Add(string.Format("      and XLXSBJDYZZH_YZID='{0}'", sYZID));
                SQL.Add("                    and isnull(XLXSBJDYZZH_DYDJID,' ') = ' ' and isnull(XLXSBJDYZZH_XLYSID,' ') = ' ' ");
                SQL.Add("                 ) d on d.XLXSBJDYZZH_XLXHID = XLXHID ");
                SQL.Add("                       and d.XLXSBJDYZZH_ZXJMXX<=isnull(XLDTJMZHB_DTJM1,0) and ((d.XLXSBJDYZZH_ZXJMSX<>0 and d.XLXSBJDYZZH_ZXJMSX>=isnull(XLDTJMZHB_DTJM1,0)) or d.XLXSBJDYZZH_ZXJMSX=0) ");
                SQL.Add("                       and d.XLXSBJDYZZH_BJSLXX<=BJD.sumBJSL");
                SQL.Add("                       and ((d.XLXSBJDYZZH_BJSLSX<>0 and d.XLXSBJDYZZH_BJSLSX>BJD.sumBJSL) or d.XLXSBJDYZZH_BJSLSX=0) ");//--取大于等于判断的最小查询条件,且满足条件
                SQL.Add(string.Format("  where tmp.XLXSBJDMX_BJDID='{0}'", sBJDID));
                SQL.Add("          and (case when isnull(a.YZID,' ')<>' ' then RoundFix(isnull(a.YZZ,0)/sumBJSL,6) when isnull(b.YZID,' ')<>' ' then RoundFix(isnull(b.YZZ,0)/sumBJSL,6) ");
                SQL.Add("          when isnull(c.YZID,' ')<>' ' then RoundFix(isnull(c.YZZ,0)/sumBJSL,6) when isnull(d.YZID,' ')<>' ' then RoundFix(isnull(d.YZZ,0)/sumBJSL,6) ");
                if (sZXJLDW.Equals("M"))
                {
                    SQL.Add(string.Format(" else 0.0 end)<> (case when tmp.XLXSBJDMX_JLDW in('Km','千米') then RoundFix(0.001*XLXSBJDYZZ0_YZZ{0},6) ", sYZID.Replace("BJ", "")));
                    foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format(" when tmp.XLXSBJDMX_JLDW='{0}' then RoundFix(XLXSBJDYZZ0_YZZ{2}/{1},6) ", SJDW, LenJLDWTD[SJDW], sYZID.Replace("BJ", ""))); }
                    SQL.Add(string.Format(" else XLXSBJDYZZ0_YZZ{0} end) ", sYZID.Replace("BJ", "")));
                }
                else if (sZXJLDW.Equals("Km"))
                {
                    SQL.Add(string.Format(" else 0.0 end)<> (case when tmp.XLXSBJDMX_JLDW in('M','米') then RoundFix(1000*XLXSBJDYZZ0_YZZ{0},6) ", sYZID.Replace("BJ", "")));
                    foreach (string SJDW in LenJLDWTD.Keys) { SQL.Add(string.Format(" when tmp.XLXSBJDMX_JLDW='{0}' then RoundFix(XLXSBJDYZZ0_YZZ{2}*1000.0/{1},6) ", SJDW, LenJLDWTD[SJDW], sYZID.Replace("BJ", ""))); }
                    SQL.Add(string.Format(" else XLXSBJDYZZ0_YZZ{0} end) ", sYZID.Replace("BJ", "")));
                }
                SQL.Add("          and BJD.sumYZZ > 0 ");
            }
        }
        /// <summary>
        /// Two-step handler. It builds a confirmation message from the YZZ column headers and, once
        /// a non-N answer is recorded, runs XLBJDCalcUtils.CalcWithBJSLYZZCheck for BJDID inside
        /// one DBERP transaction, then closes the dialog.
        /// </summary>
        protected void btnQR_Click(object sender, EventArgs e)
        {

            // Collects the YZZ column headers by walking Columns and reading DataField from
            // ColumnsEx at the same index, which relies on AddColumn keeping the two aligned.
            // Headers 'A(%)' and 'B(元)' become 'A(%)、B(元)' once the trailing separator is trimmed.
            string temp = "";
            for (int i = 0; i < ContentGrid.Columns.Count; i++)
                if (ContentGrid.ColumnsEx[i].DataField.StartsWith("XLXSBJDYZZ0_YZZ"))
                    temp += ContentGrid.Columns[i].HeaderText.Trim() + "、";
            string XXBJBM = temp.TrimStart('、');
            XXBJBM = XXBJBM.TrimEnd('、');
            XXBJBM = "将按小计行【" + XXBJBM + "】数值回填对应明细行，是否继续？";
            // The registered message says that the subtotal values of the listed columns will be
            // written back into the matching detail lines, and asks whether to continue. The
            // dialog offers Yes and No buttons.
            Confirm.Register("IsQD", XXBJBM);
            Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
            // With no recorded answer, the handler only asks and returns. An answer of 'N' clears
            // the confirmation and does nothing else. Any other answer goes on to the calculation,
            // and 'Y' is cleared before it starts.
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
            }
            else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }

                // The seven list parameters are passed on as received, as comma-separated strings,
                // together with the raw BJU002 and BJU003 option texts.
                string sBJDID = PageParam.GetRTrimString("BJDID");
                string sBJFLID = PageParam.GetRTrimString("BJFLID");
                string sYZIDList2 = PageParam.GetRTrimString("sYZIDList2");
                string sYZIDList3 = PageParam.GetRTrimString("sYZIDList3");
                string sYZIDList6 = PageParam.GetRTrimString("sYZIDList6");
                string sYZIDListE = PageParam.GetRTrimString("sYZIDListE");
                string sYZIDListF = PageParam.GetRTrimString("sYZIDListF");
                string sYZIDListG = PageParam.GetRTrimString("sYZIDListG");
                string sYZIDListH = PageParam.GetRTrimString("sYZIDListH");

                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(db);
                try
                {
                    // Everything the calculation does through db runs in one transaction. It
                    // commits on success; on any exception it rolls back, shows the exception
                    // message and returns, leaving the dialog open.
                    db.BeginTrans();
                    XLBJDCalcUtils.CalcWithBJSLYZZCheck(db, SQL, sBJDID, sYZIDList2, sYZIDList3, sYZIDList6, sYZIDListE, sYZIDListF, sYZIDListG, sYZIDListH,
                        GetOption("BJU002"), GetOption("BJU003"), true);
                    db.CommitTrans();
                }
                catch (Exception ex)
                {
                    db.RollbackTrans();
                    this.ShowMessage(ex.Message);
                    return;
                }

                // The dialog is closed only after a successful commit.
                DialogOperationScript dos = new DialogOperationScript(this);
                dos.CloseSelf();
                dos.Execute();
            }
        }
        /// <summary>
        /// Closes the dialog without running any query or calculation.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            DialogOperationScript dos = new DialogOperationScript(this);
            dos.CloseSelf();
            dos.Execute();
        }
    }
}
