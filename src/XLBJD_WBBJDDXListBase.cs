/*
 * Shared base for list pages that show the rows of XLXSBJDXTHDZQD belonging to one substitution
 * type. A subclass supplies the type through ThLx and the grid through GridControl, and must call
 * DXList_Page_Load from its own Page_Load once ThLx is valid. GetQuerySelSQL builds the
 * parameterised query, which is always filtered by type and optionally by the query page's fields.
 * The standard query, paging and delete paths each rebuild that query, and the query and delete
 * paths rebind the grid. Rows are identified by the pair of sequence number and type, which flows
 * into detail links and deletes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
    public abstract class XLBJD_WBBJDDXListBase : SingleGridBase
    {
        /// <summary>
        /// Holds the query SQL and its bind parameters; GetQuerySelSQL adds parameters to its Param
        /// collection while building the text.
        /// </summary>
        protected CableSubstitutionManager entity = new CableSubstitutionManager();
        protected ReplacementQuery queryentity = new ReplacementQuery();

        /// <summary>
        /// Read when building the new-record parameter and the query filter, so it must already
        /// hold a valid type when DXList_Page_Load runs.
        /// </summary>
        protected abstract string ThLx { get; }
        protected abstract gtGridView GridControl { get; }

        protected void DXList_Page_Load(Object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";

            // The cast throws unless the page's master is a MasterSingleGrid.
            CurMaster = (MasterSingleGrid)Master;
            ModuleGV = GridControl;
            CurEntity = entity;
            CurQueryEntity = queryentity;
            sURLTarget = "XLBJD_WBBJDDXInfo.aspx";
            sQueryURLTarget = "XLBJD_WBBJDDXQuery.aspx";
            PageWidth = 960;
            PageHeight = 640;
            // Two-part row key; moduleGV_RowDataBound and BeforeDelete read both values back
            // through GridControl.DataKeys.
            DataKeyNames = new string[] { "XLXSBJDXTHDZQD_XH", "XLXSBJDXTHDZQD_THLX" };
            InitPage();

            TPageParams newFormParam = new TPageParams();
            // New records opened from this list carry the current type as a parameter.
            newFormParam.AddString("XLXSBJDXTHDZQD_THLX", ThLx);
            SetNewFormParam(newFormParam);
            // Only the first load runs the query here; later requests rebuild it in the query,
            // paging and delete handlers.
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The SQL and its parameters are set before the base query call and the explicit grid
            // bind that follow.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(GridControl, tSession);
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows add link parameters: each row's sequence number and type, trimmed,
            // before the base handler runs.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSBJDXTHDZQD_XH", GridControl.DataKeys[e.Row.RowIndex]["XLXSBJDXTHDZQD_XH"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDXTHDZQD_THLX", GridControl.DataKeys[e.Row.RowIndex]["XLXSBJDXTHDZQD_THLX"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            // Paging rebuilds the SQL and clears the selection, so a row index from the previous
            // page is not kept.
            GridControl.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // The key values come from the selected row and are placed in entity.Param before the
            // base delete runs.
            entity.Param.Add("XLXSBJDXTHDZQD_XH", GridControl.DataKeys[GridControl.SelectedIndex]["XLXSBJDXTHDZQD_XH"].ToString().Trim());
            entity.Param.Add("XLXSBJDXTHDZQD_THLX", GridControl.DataKeys[GridControl.SelectedIndex]["XLXSBJDXTHDZQD_THLX"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // A failed base delete returns false without reloading; after success the list is
            // requeried and the selection cleared.
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            entity.GridDataBind(GridControl, tSession);
            GridControl.SelectedIndex = -1;
            return true;
        }

        /// <summary>
        /// Builds a fixed select filtered by type, then adds one AND-ed LIKE clause per non-blank
        /// query field, with each value wrapped in % and passed as a bind parameter rather than
        /// spliced into the text. For example, type GGZZTH with THQGG "3x" adds
        /// XLXSBJDXTHDZQD_THQGGZF like :pTHQGG with the value %3x%, and every other filter is
        /// skipped.
        /// </summary>
        private StringBuilder GetQuerySelSQL()
        {
            StringBuilder querysql = new StringBuilder();
            querysql.AppendLine("select XLXSBJDXTHDZQD_XH, XLXSBJDXTHDZQD_THLX, XLXSBJDXTHDZQD_THQXHZF, XLXSBJDXTHDZQD_THHXHZF, ");
            querysql.AppendLine("       XLXSBJDXTHDZQD_THQGGZF, XLXSBJDXTHDZQD_THHGGZF, XLXSBJDXTHDZQD_THQDYDJZF, XLXSBJDXTHDZQD_THHDYDJZF, ");
            querysql.AppendLine("       XLXSBJDXTHDZQD_BZ, XLXSBJDXTHDZQD_WHR, XLXSBJDXTHDZQD_WHRID, XLXSBJDXTHDZQD_WHSJ ");
            querysql.AppendLine("  from XLXSBJDXTHDZQD ");
            querysql.AppendLine(" where XLXSBJDXTHDZQD_THLX = :pTHLX ");
            entity.Param.Add("pTHLX", ThLx);

            // Values are trimmed first, so a whitespace-only field adds no clause.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("THQXH").Value.Trim()))
            {
                querysql.AppendLine(" and XLXSBJDXTHDZQD_THQXHZF like :pTHQXH ");
                entity.Param.Add("pTHQXH", "%" + CurQueryEntity.FieldByName("THQXH").Value.Trim() + "%");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("THHXH").Value.Trim()))
            {
                querysql.AppendLine(" and XLXSBJDXTHDZQD_THHXHZF like :pTHHXH ");
                entity.Param.Add("pTHHXH", "%" + CurQueryEntity.FieldByName("THHXH").Value.Trim() + "%");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("THQGG").Value.Trim()))
            {
                querysql.AppendLine(" and XLXSBJDXTHDZQD_THQGGZF like :pTHQGG ");
                entity.Param.Add("pTHQGG", "%" + CurQueryEntity.FieldByName("THQGG").Value.Trim() + "%");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("THHGG").Value.Trim()))
            {
                querysql.AppendLine(" and XLXSBJDXTHDZQD_THHGGZF like :pTHHGG ");
                entity.Param.Add("pTHHGG", "%" + CurQueryEntity.FieldByName("THHGG").Value.Trim() + "%");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("THQDYDJ").Value.Trim()))
            {
                querysql.AppendLine(" and XLXSBJDXTHDZQD_THQDYDJZF like :pTHQDYDJ ");
                entity.Param.Add("pTHQDYDJ", "%" + CurQueryEntity.FieldByName("THQDYDJ").Value.Trim() + "%");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("THHDYDJ").Value.Trim()))
            {
                querysql.AppendLine(" and XLXSBJDXTHDZQD_THHDYDJZF like :pTHHDYDJ ");
                entity.Param.Add("pTHHDYDJ", "%" + CurQueryEntity.FieldByName("THHDYDJ").Value.Trim() + "%");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("THBZ").Value.Trim()))
            {
                querysql.AppendLine(" and XLXSBJDXTHDZQD_BZ like :pTHBZ ");
                entity.Param.Add("pTHBZ", "%" + CurQueryEntity.FieldByName("THBZ").Value.Trim() + "%");
            }
            // Rows with a higher THYXJ come first, and ties are ordered by sequence number; THYXJ
            // itself is not in the select list.
            querysql.AppendLine(" order by XLXSBJDXTHDZQD_THYXJ desc, XLXSBJDXTHDZQD_XH ");
            return querysql;
        }

        // 合法 THLX + 该类型允许的"数据列->可见性"映射。不合法返回 null。
        public static bool IsSupportedDxdThLx(string lx)
        {
            return GetVisibleDataFieldsForThLx(lx) != null;
        }

        /// <summary>
        /// The switch matches exact, case-sensitive codes, and any other value, including empty,
        /// yields null. The returned map ignores case, and only its keys matter, since every byte
        /// value is 0. A new map is built per call. XHZZTH and XHJQTH share the model columns, and
        /// XHGGJQTH, for example, ends with seven keys: four model and spec columns plus the three
        /// common ones.
        /// </summary>
        public static Dictionary<string, byte> GetVisibleDataFieldsForThLx(string lx)
        {
            Dictionary<string, byte> fields;
            switch (lx)
            {
                case "DYDJJQTH":
                    fields = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase);
                    fields["XLXSBJDXTHDZQD_THQDYDJZF"] = 0;
                    fields["XLXSBJDXTHDZQD_THHDYDJZF"] = 0;
                    break;
                case "XHZZTH":
                case "XHJQTH":
                    fields = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase);
                    fields["XLXSBJDXTHDZQD_THQXHZF"] = 0;
                    fields["XLXSBJDXTHDZQD_THHXHZF"] = 0;
                    break;
                case "GGZZTH":
                    fields = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase);
                    fields["XLXSBJDXTHDZQD_THQGGZF"] = 0;
                    fields["XLXSBJDXTHDZQD_THHGGZF"] = 0;
                    break;
                case "XHGGJQTH":
                    fields = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase);
                    fields["XLXSBJDXTHDZQD_THQXHZF"] = 0;
                    fields["XLXSBJDXTHDZQD_THQGGZF"] = 0;
                    fields["XLXSBJDXTHDZQD_THHXHZF"] = 0;
                    fields["XLXSBJDXTHDZQD_THHGGZF"] = 0;
                    break;
                case "XHDYDJJQTH":
                    fields = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase);
                    fields["XLXSBJDXTHDZQD_THQXHZF"] = 0;
                    fields["XLXSBJDXTHDZQD_THQDYDJZF"] = 0;
                    fields["XLXSBJDXTHDZQD_THHXHZF"] = 0;
                    fields["XLXSBJDXTHDZQD_THHDYDJZF"] = 0;
                    break;
                case "XHGGDYDJJQTH":
                    fields = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase);
                    fields["XLXSBJDXTHDZQD_THQXHZF"] = 0;
                    fields["XLXSBJDXTHDZQD_THQGGZF"] = 0;
                    fields["XLXSBJDXTHDZQD_THQDYDJZF"] = 0;
                    fields["XLXSBJDXTHDZQD_THHXHZF"] = 0;
                    fields["XLXSBJDXTHDZQD_THHGGZF"] = 0;
                    fields["XLXSBJDXTHDZQD_THHDYDJZF"] = 0;
                    break;
                case "XHZZDYDJJQTHDYDJ":
                    fields = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase);
                    fields["XLXSBJDXTHDZQD_THQXHZF"] = 0;
                    fields["XLXSBJDXTHDZQD_THQDYDJZF"] = 0;
                    fields["XLXSBJDXTHDZQD_THHDYDJZF"] = 0;
                    break;
                default:
                    return null;
            }

            // These are added for every valid type. XH, THLX and WHRID are never in the map, so
            // EquivalentSubstitutionList hides any BoundField for them.
            fields["XLXSBJDXTHDZQD_BZ"] = 0;
            fields["XLXSBJDXTHDZQD_WHR"] = 0;
            fields["XLXSBJDXTHDZQD_WHSJ"] = 0;
            return fields;
        }
    }
}
