/*
 * Shows a read-only, paged grid of cable price-check deals, filtered by conditions entered on a
 * separate query page. Page_Load registers the grid, the entity that loads rows and the query
 * entity with the shared base page, then runs the standard query on the first request. Both the
 * standard query and a page change rebuild the SQL from the current conditions before the base
 * class acts, so every page is read with the same filter. GetSql clears the entity's parameter
 * list and refills it through AddCondition, which keeps the SQL text and its bound parameters in
 * step.
 */
using System;
using System.Text;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// List of cable price-check deals (WXXLCJD); the conditions come from CableDealQuery.
    /// </summary>
    public class WXXLCJDList : SingleGridBase
    {
        protected gtGridView ContentGrid;

        /// <summary>
        /// Loads the grid rows; its Param list holds the named parameters that GetSql's conditions
        /// refer to.
        /// </summary>
        private OuterCableMaster entity = new OuterCableMaster();
        private PriceCheckQuery qryEntity = new PriceCheckQuery();

        new public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860099;
            this.UMName = "线缆销售价格表查价单";
            this.CurMaster = Master;
            this.ModuleGV = ContentGrid;
            this.CurEntity = entity;
            this.CurQueryEntity = qryEntity;
            this.sQueryURLTarget = "CableDealQuery.aspx";
            // Rows are keyed by the deal number, which is the first column GetSql selects.
            this.DataKeyNames = new string[] { "WXXLCJD_CJBH" };
            // The deals are only queried and listed here: no card adds, edits, shows or deletes them.
            Master.EnableNewBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableViewBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableDeleteBtn = false;
            InitPage();
            // Only the first request queries at once, with no sender; a postback is left to the
            // event that raised it.
            if (!IsPostBack)
                Master_OnStandardQuery(null, null);
        }

        override protected void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();
            // The SQL is rebuilt on every query so that new conditions take effect, and it must be
            // in place before the base query runs and before the grid is bound.
            entity.EntityTable.QuerySelSql = GetSql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ContentGrid, this.tSession);
        }

        override protected void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSql();
            base.moduleGV_PageIndexChanging(sender, e);
            // Clears the selection so that the highlight does not carry over to the same row index
            // on the new page.
            ContentGrid.SelectedIndex = -1;
        }

        /// <summary>
        /// The deals with their staff and member names, narrowed by the query form's conditions.
        /// </summary>
        private string GetSql()
        {
            // Drops the parameters of an earlier query, so that only those matching the conditions
            // appended below stay bound.
            entity.Param.Clear();
            StringBuilder sql = new StringBuilder();
            sql.AppendLine(" select WXXLCJD_CJBH,WXXLCJD_CJRQ,WXXLCJD_GH,RSRYJBXX_RYMC,WXXLCJD_CJHY,WXHYGL_HYXM,WXHYGL_SSQY,WXXLCJD_ZT,WXXLCJD_DRBZ ");
            sql.AppendLine(" from WXXLCJD ");
            sql.AppendLine(" left join RSRYJBXX on RSRYJBXX_GH = WXXLCJD_GH ");
            sql.AppendLine(" left join WXHYGL on WXHYGL_WXHYBH = WXXLCJD_CJHY ");
            // 'where 1=1' lets every optional condition below begin with 'and'.
            sql.AppendLine(" where 1=1 ");
            // The deal number matches as a substring: input ABC is bound as %ABC%.
            AddCondition(sql, "CJBH", " and WXXLCJD_CJBH like :pCJBH ", "%{0}%");
            AddCondition(sql, "GH", " and WXXLCJD_GH = :pGH ", "{0}");
            AddCondition(sql, "SSQY", " and WXHYGL_SSQY = :pSSQY ", "{0}");
            AddCondition(sql, "CJHY", " and WXXLCJD_CJHY = :pCJHY ", "{0}");
            // A deal with no import flag counts as 'N', so filtering on N also finds nulls.
            AddCondition(sql, "DRBZ", " and isnull(WXXLCJD_DRBZ,'N') = :pDRBZ ", "{0}");
            // "空" is the status of a deal that has none yet.
            string sZT = CurQueryEntity.FieldByName("ZT").Value.Trim();
            if (sZT == "空")
                sql.AppendLine(" and isnull(WXXLCJD_ZT,' ') = ' ' ");
            else
                AddCondition(sql, "ZT", " and WXXLCJD_ZT = :pZT ", "{0}");
            // The deal-date range is built by the helper from the CJRQS and CJRQZ fields.
            sql.AppendLine(CMISproDataBase.GetTimeConditionSQL("WXXLCJD_CJRQ", CurQueryEntity.FieldByName("CJRQS").Value.Trim(), CurQueryEntity.FieldByName("CJRQZ").Value.Trim(), DateTimeType.dyyMMdd, DateTimeType.dyyMMdd));
            // Newest deals come first, and the deal number breaks ties within a date.
            sql.AppendLine(" order by WXXLCJD_CJRQ desc,WXXLCJD_CJBH ");
            return sql.ToString();
        }

        /// <summary>
        /// Appends one optional filter. A blank field adds nothing; otherwise the clause is
        /// appended and a parameter named 'p' plus the field name is bound to the trimmed value put
        /// through format. For field GH with value 0123, the clause's :pGH is bound to 0123, so the
        /// clause text must use exactly that parameter name.
        /// </summary>
        private void AddCondition(StringBuilder sql, string field, string condition, string format)
        {
            string v = CurQueryEntity.FieldByName(field).Value.Trim();
            if (v.Length == 0) return;
            sql.AppendLine(condition);
            entity.Param.Add("p" + field, string.Format(format, v));
        }
    }
}
