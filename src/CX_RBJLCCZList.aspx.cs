/*
 * Read-only statistics page that counts quotation headers (XLXSBJD) and their detail rows
 * (XLXSBJDMX) per applicant. Counts are split into total, the two fixed WPID values 'ZZZZ' and
 * 'ZZZY', and each step of the chosen workflow, with a final "合计" totals row. InitGridView reads
 * the workflow's steps from WFPROC, builds one pair of grid columns per step and records the step
 * IDs in sFJLM. GetSQL then uses sFJLM to add a matching pair of count subqueries per step, so
 * InitGridView must run before the SQL is built. The query and paging handlers rebuild the SQL on
 * each request and bind the result through the detail manager.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.Module;

namespace BraraRia.CableSalesQuote
{
    #region QueryEntity
    /// <summary>
    /// Query entity whose named fields hold the search conditions entered on CX_RBJLCCZQuery.aspx.
    /// The field codes registered here are the keys Page_Load and GetSQL pass to FieldByName, so
    /// renaming one here means renaming it there too.
    /// </summary>
    public class DailyQuoteQuery : TBaseNamedQuery
    {
        public DailyQuoteQuery()
            : base()
        {
            AddFieldDefs("WFID", "工作流号");
            AddFieldDefs("BJRQS", "报价日期始");
            AddFieldDefs("BJRQZ", "报价日期止");
            AddFieldDefs("SQR", "申请人");
            AddFieldDefs("BJFLID", "报价分类");
        }
    }
    #endregion

    public class CX_RBJLCCZList : SingleGridBase
    {
        #region 定义变量
        protected gtGridView ContentGrid;
        /// <summary>
        /// GetSQL's output is stored in this manager's EntityTable.QuerySelSql, and GridDataBind
        /// then fills ContentGrid from it.
        /// </summary>
        private PartQuotationDetailManager entity = new PartQuotationDetailManager();
        private DailyQuoteQuery qryEntity = new DailyQuoteQuery();
        /// <summary>
        /// Comma-joined step IDs of the selected workflow. InitGridView rebuilds it from WFPROC and
        /// GetSQL splits it to emit one count pair per step, so both must see the same value.
        /// </summary>
        private string sFJLM = ""; //工作流的异常
        #endregion

        #region 初始化页面
        protected void Page_Load(object sender, EventArgs e)
        {
            // Module ID and title that identify this page to the shared SingleGridBase framework.
            UMID = 100860070;
            UMName = "日报价流程处置查询";

            // Hands the master page, grid, manager and query entity to the base class, which
            // drives the standard query and paging through them.
            CurMaster = Master;
            ModuleGV = ContentGrid;
            CurEntity = entity;
            CurQueryEntity = qryEntity;

            sQueryURLTarget = "CX_RBJLCCZQuery.aspx";

            PageHeight = 600;
            PageWidth = 750;

            // All record-editing toolbar buttons are switched off because the rows are aggregates,
            // not editable records.
            Master.EnableNewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableViewBtn = false;

            //设置页面查询条件的默认值
            if (!IsPostBack)
            {
                //设置日期条件的默认值
                DateTime dSysDateTime = DateTime.Now;
                // The end date uses the server's current-culture short date format, unlike the
                // start date built with an invariant pattern.
                string sSysDate = dSysDateTime.ToShortDateString().Trim();
                // The start date is written as year-month-day with '-' separators; the
                // start date becomes the first day of the current month, the end date today.
                CurQueryEntity.FieldByName("BJRQS").Value = dSysDateTime.ToString("yyyy-MM", System.Globalization.CultureInfo.InvariantCulture) + "-01";
                CurQueryEntity.FieldByName("BJRQZ").Value = sSysDate;
                // A workflow ID is prefilled only when GetDefaultWFID finds exactly one candidate;
                // otherwise the WFID condition stays empty.
                string sWFID = GetDefaultWFID();
                if (!sWFID.Equals(""))
                {
                    //设置工作流的默认值
                    CurQueryEntity.FieldByName("WFID").Value = sWFID;
                }

            }

            // InitGridView runs on every request, including postbacks, so the dynamically created
            // columns exist before any grid event handling or binding.
            InitPage();

            //初始化列表
            InitGridView();

            // Returning false from the client double-click script stops the grid from opening a
            // row, since there is no detail view.
            ModuleGV.OnClientDblClick = "return false;";
            if (!IsPostBack)
            {
                // On first load the statistics are run at once only when the framework's
                // IsDefaultExecute flag is set.
                if (IsDefaultExecute)
                    Master_OnStandardQuery(null, null);
            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // Order matters here. The conditions are loaded into the query entity first, and
            // GetSQL reads them (and calls InitGridView) to match the columns to the chosen
            // workflow. The grid is then rebuilt again before the base query and the final bind.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            InitGridView();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ContentGrid, this.tSession);
        }



        // 当点击翻页时，查出该页数据
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // On paging the SQL is regenerated from the current conditions, because this page
            // object does not keep it between requests. SelectedIndex -1 clears any row selection
            // carried over from the previous page.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSQL();
            ContentGrid.SelectedIndex = -1;
            InitGridView();
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// 对GridView中的数据进行输出前数据处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // No per-row formatting is done beyond the base class; numeric display comes from the
            // column definitions set in AddColumn.
            base.moduleGV_RowDataBound(sender, e);
        }
        #endregion



        #region 逻辑方法

        /// <summary>
        /// 获取默认的工作流号
        /// </summary>
        /// <returns></returns>
        private string GetDefaultWFID()
        {
            // Asks the workflow engine for every workflow registered under "XLXSBJ_BJD". With zero
            // or several matches the result stays "" so the user must choose; with exactly one,
            // its trimmed ID is returned.
            string sWFID = "";
            TWorkflow vWF = new TWorkflow(this.tSession, this.Cache);
            ArrayList arWFID = new ArrayList();
            ArrayList arWFName = new ArrayList();
            vWF.GetWFListALL("XLXSBJ_BJD", ref arWFID, ref arWFName);
            if (arWFID.Count == 1)
            {
                sWFID = arWFID[0].ToString().Trim();
            }
            return sWFID;
        }

        //取SQL语句
        private string GetSQL()
        {
            // 初始化
            InitGridView();

            // Shared filter text appended to every subquery below. Because it follows a complete
            // predicate such as "1=1" or "XLXSBJD_WPID='ZZZZ'", each clause added to it starts
            // with "and".
            string sWhere = "";
            //时间条件
            sWhere += CMISproDataBase.GetTimeConditionSQL("XLXSBJD_BJRQ", CurQueryEntity.FieldByName("BJRQS").Value.ToString().Trim(), CurQueryEntity.FieldByName("BJRQZ").Value.ToString().Trim(), DateTimeType.dyyMMdd, DateTimeType.dyyMMdd);
            //工作流号
            if (!CurQueryEntity.FieldByName("WFID").Value.Trim().Equals(""))
            {
                // Doubling single quotes keeps a value such as O'Neil inside the SQL string
                // literal instead of ending it.
                sWhere = sWhere + " and XLXSBJD_WFID = '" + CurQueryEntity.FieldByName("WFID").Value.Trim().Replace("'", "''") + "'";
            }

            //申请人
            if (!CurQueryEntity.FieldByName("SQR").Value.Trim().Equals(""))
            {
                sWhere = sWhere + "  and XLXSBJD_SQRGH = '" + CurQueryEntity.FieldByName("SQR").Value.Trim().Replace("'", "''") + "'";
            }
            //报价分类
            if (!CurQueryEntity.FieldByName("BJFLID").Value.Trim().Equals(""))
            {
                // The quotation-category condition is built by the shared helper GetWhereEqual
                // rather than by inline concatenation.
                sWhere = sWhere + " and " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJFLID", CurQueryEntity.FieldByName("BJFLID").Value.Trim());
            }
            

            StringBuilder vSql = new StringBuilder();
            vSql.AppendLine("select ");
            // isnull(...,0) turns a missing left-join match into zero. For example, an applicant
            // with no 'ZZZY' headers shows FJDS = 0 instead of NULL.
            vSql.AppendLine(" isnull(ZDS,0) as ZDS,isnull(ZMXS,0) as ZMXS, ");
            vSql.AppendLine(" isnull(JSDS,0) as JSDS,isnull(JSMXS,0) as JSMXS, ");
            vSql.AppendLine(" isnull(FJDS,0) as FJDS,isnull(FJMXS,0) as FJMXS, ");
            //异常流名
            string[] arrFJLM = sFJLM.Split(',');
            string sFJLM_WPID;
            string sFJLM_Ds;
            string sFJLM_MXs;
            // Emits one DS_/MXS_ column pair per entry in sFJLM. These names must match the
            // aliases of the per-step subqueries joined below and the DataField names InitGridView
            // gave the grid columns.
            for (int i = 0; i < arrFJLM.Length; i++)
            {
                sFJLM_WPID = arrFJLM[i];
                sFJLM_Ds = "DS_" + sFJLM_WPID;
                sFJLM_MXs = "MXS_" + sFJLM_WPID;
                vSql.AppendLine(" isnull(" + sFJLM_Ds + ",0) as " + sFJLM_Ds + ",isnull(" + sFJLM_MXs + ",0) as " + sFJLM_MXs + ", ");
            }
            vSql.AppendLine(" SQR ");
            vSql.AppendLine(" from  ");


            // Driving subquery with one row per applicant. SQR is shown as the trimmed applicant
            // number and name joined by '|'. A null applicant number is mapped to ' ' here and in
            // every joined subquery so those rows still match each other.
            vSql.AppendLine(" (select COUNT(1) as ZDS,rtrim(XLXSBJD_SQRGH) || '|' || XLXSBJD_SQR  as SQR,isnull(XLXSBJD_SQRGH,' ') as XLXSBJD_SQRGH  ");
            vSql.AppendLine(" from XLXSBJD where 1=1  " + sWhere);
            vSql.AppendLine(" group by XLXSBJD_SQRGH,XLXSBJD_SQR) ZD ");

            vSql.AppendLine(" left join  ");
            // Detail-row count per applicant: each XLXSBJDMX row is joined to its header so the
            // same header filters in sWhere apply.
            vSql.AppendLine(" (select COUNT(1) as ZMXS,isnull(XLXSBJD_SQRGH,' ') as XLXSBJD_SQRGH  ");
            vSql.AppendLine(" from XLXSBJDMX  ");
            vSql.AppendLine(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID  ");
            vSql.AppendLine(" where 1=1  " + sWhere);
            vSql.AppendLine(" group by XLXSBJD_SQRGH) ZMX ");
            vSql.AppendLine(" on ZMX.XLXSBJD_SQRGH = ZD.XLXSBJD_SQRGH ");

            vSql.AppendLine(" left join  ");
            vSql.AppendLine(" (select COUNT(1) as JSDS,isnull(XLXSBJD_SQRGH,' ') as XLXSBJD_SQRGH   ");
            // Same header count restricted to XLXSBJD_WPID = 'ZZZZ'; it feeds the columns headed
            // 结束单数 and 结束明细数.
            vSql.AppendLine(" from XLXSBJD where XLXSBJD_WPID='ZZZZ'  " + sWhere);
            vSql.AppendLine(" group by XLXSBJD_SQRGH) JSD  ");
            vSql.AppendLine("  on JSD.XLXSBJD_SQRGH = ZD.XLXSBJD_SQRGH ");


            vSql.AppendLine(" left join  ");
            vSql.AppendLine(" (select COUNT(1) as JSMXS,isnull(XLXSBJD_SQRGH,' ') as XLXSBJD_SQRGH   ");
            vSql.AppendLine(" from XLXSBJDMX  ");
            vSql.AppendLine(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID  ");
            vSql.AppendLine(" where XLXSBJD_WPID='ZZZZ'  " + sWhere);
            vSql.AppendLine(" group by XLXSBJD_SQRGH) JSMX ");
            vSql.AppendLine("  on JSMX.XLXSBJD_SQRGH = ZD.XLXSBJD_SQRGH ");


            vSql.AppendLine(" left join  ");
            vSql.AppendLine(" (select COUNT(1) as FJDS,isnull(XLXSBJD_SQRGH,' ') as XLXSBJD_SQRGH   ");
            // Header count restricted to XLXSBJD_WPID = 'ZZZY', feeding the columns headed 否决单数
            // and 否决明细数.
            vSql.AppendLine(" from XLXSBJD where XLXSBJD_WPID='ZZZY'  " + sWhere);
            vSql.AppendLine(" group by XLXSBJD_SQRGH) FJD  ");
            vSql.AppendLine("  on FJD.XLXSBJD_SQRGH = ZD.XLXSBJD_SQRGH ");


            vSql.AppendLine(" left join  ");
            vSql.AppendLine(" (select COUNT(1) as FJMXS,isnull(XLXSBJD_SQRGH,' ') as XLXSBJD_SQRGH   ");
            vSql.AppendLine(" from XLXSBJDMX  ");
            vSql.AppendLine(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID  ");
            vSql.AppendLine(" where XLXSBJD_WPID='ZZZY'  " + sWhere);
            vSql.AppendLine(" group by XLXSBJD_SQRGH) FJMX ");
            vSql.AppendLine("  on FJMX.XLXSBJD_SQRGH = ZD.XLXSBJD_SQRGH ");

            //异常流
            for (int i = 0; i < arrFJLM.Length; i++)
            {
                sFJLM_WPID = arrFJLM[i];
                sFJLM_Ds = "DS_" + sFJLM_WPID;
                sFJLM_MXs = "MXS_" + sFJLM_WPID;

                // For each step ID, a header-count subquery aliased D<id> and a detail-count
                // subquery aliased MX<id> are left-joined on the applicant number. For step 0100,
                // for example, these give columns DS_0100 and MXS_0100.
                vSql.AppendLine(" left join  ");
                vSql.AppendLine(" (select COUNT(1) as "+ sFJLM_Ds + ",isnull(XLXSBJD_SQRGH,' ') as XLXSBJD_SQRGH   ");
                vSql.AppendLine(" from XLXSBJD where XLXSBJD_WPID='" + sFJLM_WPID + "'  " + sWhere);
                vSql.AppendLine(" group by XLXSBJD_SQRGH)  D" + sFJLM_WPID);
                vSql.AppendLine(" on D" + sFJLM_WPID + ".XLXSBJD_SQRGH = ZD.XLXSBJD_SQRGH ");


                vSql.AppendLine(" left join  ");
                vSql.AppendLine(" (select COUNT(1) as "+ sFJLM_MXs + ",isnull(XLXSBJD_SQRGH,' ') as XLXSBJD_SQRGH   ");
                vSql.AppendLine(" from XLXSBJDMX  ");
                vSql.AppendLine(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID  ");
                vSql.AppendLine(" where XLXSBJD_WPID='" + sFJLM_WPID + "'  " + sWhere);
                vSql.AppendLine(" group by XLXSBJD_SQRGH) MX" + sFJLM_WPID);
                vSql.AppendLine(" on MX" + sFJLM_WPID + ".XLXSBJD_SQRGH = ZD.XLXSBJD_SQRGH ");

            }
            //合计

            vSql.AppendLine(" union all ");

            // Second half of the UNION ALL: one totals row built with the same column list and
            // order, since UNION ALL pairs columns by position.
            vSql.AppendLine("select ");
            vSql.AppendLine(" isnull(ZDS,0) as ZDS,isnull(ZMXS,0) as ZMXS, ");
            vSql.AppendLine(" isnull(JSDS,0) as JSDS,isnull(JSMXS,0) as JSMXS, ");
            vSql.AppendLine(" isnull(FJDS,0) as FJDS,isnull(FJMXS,0) as FJMXS, ");
            //异常流名
            arrFJLM = sFJLM.Split(',');
            for (int i = 0; i < arrFJLM.Length; i++)
            {
                sFJLM_WPID = arrFJLM[i];
                sFJLM_Ds = "DS_" + sFJLM_WPID;
                sFJLM_MXs = "MXS_" + sFJLM_WPID;
                vSql.AppendLine(" isnull(" + sFJLM_Ds + ",0) as " + sFJLM_Ds + ",isnull(" + sFJLM_MXs + ",0) as " + sFJLM_MXs + ", ");
            }
            vSql.AppendLine(" SQR ");
            vSql.AppendLine(" from  ");


            // Without GROUP BY each count subquery returns exactly one row, and SQR is the
            // constant label '合计'.
            vSql.AppendLine(" (select COUNT(1) as ZDS,'合计' as SQR");
            vSql.AppendLine(" from XLXSBJD where 1=1  " + sWhere);
            vSql.AppendLine(" ) ZD ");

            vSql.AppendLine(" left join  ");
            vSql.AppendLine(" (select COUNT(1) as ZMXS  ");
            vSql.AppendLine(" from XLXSBJDMX  ");
            vSql.AppendLine(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID  ");
            vSql.AppendLine(" where 1=1  " + sWhere);
            vSql.AppendLine(" ) ZMX ");
            // Each joined side has exactly one row, so "on 1=1" pairs the single totals into one
            // output row.
            vSql.AppendLine(" on 1=1 ");

            vSql.AppendLine(" left join  ");
            vSql.AppendLine(" (select COUNT(1) as JSDS ");
            vSql.AppendLine(" from XLXSBJD where XLXSBJD_WPID='ZZZZ'  " + sWhere);
            vSql.AppendLine(" ) JSD  ");
            vSql.AppendLine(" on 1=1 ");
            

            vSql.AppendLine(" left join  ");
            vSql.AppendLine(" (select COUNT(1) as JSMXS   ");
            vSql.AppendLine(" from XLXSBJDMX  ");
            vSql.AppendLine(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID  ");
            vSql.AppendLine(" where XLXSBJD_WPID='ZZZZ'  " + sWhere);
            vSql.AppendLine(" ) JSMX ");
            vSql.AppendLine(" on 1=1 ");
            

            vSql.AppendLine(" left join  ");
            vSql.AppendLine(" (select COUNT(1) as FJDS   ");
            vSql.AppendLine(" from XLXSBJD where XLXSBJD_WPID='ZZZY'  " + sWhere);
            vSql.AppendLine(" ) FJD  ");
            vSql.AppendLine(" on 1=1 ");
            

            vSql.AppendLine(" left join  ");
            vSql.AppendLine(" (select COUNT(1) as FJMXS   ");
            vSql.AppendLine(" from XLXSBJDMX  ");
            vSql.AppendLine(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID  ");
            vSql.AppendLine(" where XLXSBJD_WPID='ZZZY'  " + sWhere);
            vSql.AppendLine(" ) FJMX ");
            vSql.AppendLine(" on 1=1 ");

            //异常流
            for (int i = 0; i < arrFJLM.Length; i++)
            {
                sFJLM_WPID = arrFJLM[i];
                sFJLM_Ds = "DS_" + sFJLM_WPID;
                sFJLM_MXs = "MXS_" + sFJLM_WPID;

                // Per-step totals use the same DS_/MXS_ aliases as the per-applicant half so the
                // union columns line up.
                vSql.AppendLine(" left join  ");
                vSql.AppendLine(" (select COUNT(1) as " + sFJLM_Ds + "   ");
                vSql.AppendLine(" from XLXSBJD where XLXSBJD_WPID='" + sFJLM_WPID + "'  " + sWhere);
                vSql.AppendLine(" )  D" + sFJLM_WPID);
                vSql.AppendLine(" on 1=1 ");


                vSql.AppendLine(" left join  ");
                vSql.AppendLine(" (select COUNT(1) as " + sFJLM_MXs + "   ");
                vSql.AppendLine(" from XLXSBJDMX  ");
                vSql.AppendLine(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID  ");
                vSql.AppendLine(" where XLXSBJD_WPID='" + sFJLM_WPID + "'  " + sWhere);
                vSql.AppendLine(" ) MX" + sFJLM_WPID);
                vSql.AppendLine(" on 1=1 ");

            }


            // The whole statement is returned as one string; both halves share sWhere, so the
            // totals row always covers the same filtered set as the applicant rows.
            return vSql.ToString().Trim();
        }

        private void InitGridView()
        {
            // Both column collections are cleared first because this method runs several times per
            // request. Without the clear, each call would add duplicate columns.
            ContentGrid.Columns.Clear();
            ContentGrid.ColumnsEx.Clear();
            // sFJLM is reset with the columns, so the step list always matches the columns built
            // in this same call.
            sFJLM = "";

            // The applicant column comes first and uses the plain-text overload.
            AddColumn("SQR", "申请人", 100);


            //取出异常流
            TDatabase vDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder vSql = new SqlBuilder(vDB);
            //取出异常流数量
            vSql.Clear();
            // Lists the distinct steps of the selected workflow in WFPWPID order, skipping blank
            // IDs and the IDs 'ZZZZ' and '0000'. 'ZZZZ' already has its own fixed columns.
            vSql.Add(" select  distinct WFPWPID,WFPNAME  ");
            vSql.Add(" from WFPROC ");
            vSql.Add(" where WFPWFID =:pWFPWFID ");
            vSql.Add(" and isnull(WFPWPID,' ') <> ' ' and isnull(WFPWPID,' ') <> 'ZZZZ' and isnull(WFPWPID,' ') <> '0000' ");
            vSql.Add(" order by WFPWPID");
            // The workflow ID is passed as a bound parameter; when it is empty the step query
            // returns whatever WFPROC holds for an empty ID.
            vSql.ParamByName("pWFPWFID").Value = CurQueryEntity.FieldByName("WFID").Value.Trim();
            DataSet vDS = vDB.OpenDataSet(vSql);
            for (int i = 0; i < vDS.Tables[0].Rows.Count; i++)
            {
                // Two right-aligned integer columns per step, headed with the step name plus 单数 or
                // 明细数, hidden when zero because ShowZero is false.
                AddColumn("DS_" + vDS.Tables[0].Rows[i]["WFPWPID"].ToString().Trim(), vDS.Tables[0].Rows[i]["WFPNAME"].ToString().Trim() + "单数", 0, 100, false, false);
                AddColumn("MXS_" + vDS.Tables[0].Rows[i]["WFPWPID"].ToString().Trim(), vDS.Tables[0].Rows[i]["WFPNAME"].ToString().Trim() + "明细数", 0, 100, false, false);
                // Each ID is appended with a trailing comma, and GetSQL later splits this string
                // on ',' to rebuild the step list.
                sFJLM = sFJLM + vDS.Tables[0].Rows[i]["WFPWPID"].ToString().Trim() + ",";
                sFJLM.TrimEnd(new char[] { ',' });
            }

            // Fixed count columns follow the per-step columns; their DataField names match the
            // aliases produced by GetSQL.
            AddColumn("JSDS", "结束单数", 0, 100, false, false);
            AddColumn("JSMXS", "结束明细数", 0, 100, false, false);
            AddColumn("FJDS", "否决单数", 0, 100, false, false);
            AddColumn("FJMXS", "否决明细数", 0, 100, false, false);

            AddColumn("ZDS", "总单数", 0, 100, false, false);
            AddColumn("ZMXS", "总明细数", 0, 100, false, false);
        }
        /// <summary>
        /// Check行时使用
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            //添加HTML显示列宽
            BoundField vField = new BoundField();
            // Checkbox overload: adds a bound column with the given width and registers the
            // field's extended definition as a checkbox.
            vField.DataField = sDataField;
            vField.HeaderText = HeadText;
            vField.ItemStyle.Width = Width;
            vField.HeaderStyle.Width = Width;
            ContentGrid.Columns.Add(vField);

            //添加表格头定义
            gtGridView_Column vColumn = new gtGridView_Column();
            vColumn.DataField = sDataField;
            vColumn.EditType = TEditType.CheckBox;
            // ColumnsEx receives each definition at index 0, so it ends up in reverse order to
            // Columns.
            ContentGrid.ColumnsEx.Insert(0, vColumn);
        }

        /// <summary>
        /// 添加列时使用
        /// </summary>
        /// <param name="sDataField"></param>
        /// <param name="HeadText"></param>
        /// <param name="Width"></param>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            //添加HTML显示列宽
            BoundField vField = new BoundField();
            // Text overload: adds a fixed-width bound column and a text definition with hover
            // hints enabled.
            vField.DataField = sDataField;
            vField.HeaderText = HeadText;
            vField.ItemStyle.Width = Width;
            vField.HeaderStyle.Width = Width;
            ContentGrid.Columns.Add(vField);

            //添加表格头定义
            gtGridView_Column vColumn = new gtGridView_Column();
            vColumn.DataField = sDataField;
            vColumn.EditType = TEditType.Text;
            vColumn.ShowHint = true;
            ContentGrid.ColumnsEx.Insert(0, vColumn);
        }

        /// <summary>
        /// 添加列时使用
        /// </summary>
        /// <param name="sDataField"></param>
        /// <param name="HeadText"></param>
        /// <param name="NumberDecimalPlace"></param>
        /// <param name="Width"></param>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width, bool ShowSubBit, bool ShowZero)
        {
            //添加HTML显示列宽
            BoundField vField = new BoundField();
            // Numeric overload: the cell is right-aligned, and the extended definition carries the
            // decimal places and flags that control the display of zeros and the ShowSubBit
            // setting.
            vField.DataField = sDataField;
            vField.HeaderText = HeadText;
            vField.ItemStyle.Width = Width;
            vField.HeaderStyle.Width = Width;
            vField.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            ContentGrid.Columns.Add(vField);

            //添加表格头定义
            gtGridView_Column vColumn = new gtGridView_Column();
            vColumn.DataField = sDataField;
            vColumn.EditType = TEditType.Number;
            vColumn.NumberDecimalPlace = NumberDecimalPlace;
            vColumn.ShowSubBit = ShowSubBit;
            vColumn.ShowZero = ShowZero;
            ContentGrid.ColumnsEx.Insert(0, vColumn);
        }

        /// <summary>
        /// Date overload: width is 125 for DateTime kinds and 72 for any other kind, applied to
        /// both the item and the header.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            //添加HTML显示列宽
            BoundField vField = new BoundField();
            vField.DataField = sDataField;
            vField.HeaderText = HeadText;
            vField.ItemStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            vField.HeaderStyle.Width = DateTimeKind == TDateTimeEditKinds.DateTime ? 125 : 72;
            ContentGrid.Columns.Add(vField);

            //添加表格头定义
            gtGridView_Column vColumn = new gtGridView_Column();
            vColumn.DataField = sDataField;
            vColumn.EditType = TEditType.DateTime;
            vColumn.DateTimeEditKins = DateTimeKind;
            ContentGrid.ColumnsEx.Insert(0, vColumn);
        }
        #endregion

        #region 页面控件定义
        public MasterSingleGrid Master
        {
            get
            {
                // Typed access to the page's master, which must be a MasterSingleGrid; any other
                // master type makes this cast throw.
                return (MasterSingleGrid)this.Page.Master;
            }
        }
        #endregion
    }
}
