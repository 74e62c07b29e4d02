/*
 * Lists quote product revision rows in a grid, filtered by model, specification, standard and
 * voltage-level conditions held in a query entity. Page_Load hands the page's entities, grid, keys
 * and target pages to the SingleGridBase base class, then runs the first query on the initial
 * request. Each query, page change and post-delete refresh first loads the conditions into the
 * entity, then rebuilds the SQL with GetSql, whose parameters are added to the same entity's Param
 * collection. Rows are keyed by the pair XLXSBJYLZDMX_SQDH and XLXSBJYLZDMX_XH, which are passed
 * on for row links and deletes. An import dialog can trigger a refresh through a hidden button.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW.Source;

namespace BraraRia.CableSalesQuote
{
    public partial class BJCPXDList : BraraRia.N_MODEL.Page.SingleGridBase
    {
        /// <summary>
        /// Hides the base Master with a typed version so this page can hand the master-page
        /// instance to CurMaster.
        /// </summary>
        new public BraraRia.N_MODEL.Page.MasterSingleGrid Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleGrid)base.Master; }
        }
       
        /// <summary>
        /// All base-class settings are assigned before InitPage, so the base sees this page's grid,
        /// entities, keys and dialog targets when it initialises.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860097;
            this.UMName = "报价产品修订";
            this.CurMaster = Master;
            this.ModuleGV = ContentGrid;
            this.CurEntity = entity;
            this.CurQueryEntity = qryEntity;
            this.sURLTarget = "BJCPXDInfo.aspx";
            this.sQueryURLTarget = "BJCPXDQuery.aspx";
            this.PageHeight = 600;
            this.PageWidth = 750;
            this.CanDeleteCheckedRows = true;   //缺省False
            this.DataKeyNames = new string[] { "XLXSBJYLZDMX_SQDH", "XLXSBJYLZDMX_XH"};
            // Exact matching for model and specification is switched on only on the first request;
            // on postbacks the flags keep whatever the query entity then holds.
            if (!IsPostBack)
            {
                this.CurQueryEntity.FieldByName("XLXHIDJQPP").Value = "True";
                this.CurQueryEntity.FieldByName("XLGGIDJQPP").Value = "True";
            }
            InitPage();
            if (!IsPostBack)
                Master_OnStandardQuery(null, null);
        }
        /// <summary>
        /// 标准查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        override protected void Master_OnStandardQuery(object sender, EventArgs e)
        {
            //把查询条件的值，添加到实体里(sql,数据绑定都要用)
            InitEntityByCondition();
            // The SQL must be set before the base query runs, because the base handler and the
            // data bind both read it from the entity.
            entity.EntityTable.QuerySelSql = GetSql();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(ContentGrid, this.tSession);
        }
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        override protected void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            //把查询条件的值，添加到实体里(sql,数据绑定都要用)
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSql();
            base.moduleGV_PageIndexChanging(sender, e);
            (ContentGrid).SelectedIndex = -1;  //跳页时要去掉选中行
        }
        /// <summary>
        /// 构建行数据点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        override protected void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows carry DataKeys; header and footer rows are skipped so the key lookup
            // does not fail.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Both key values of this row are added to the link parameters before the base
                // handler runs.
                this.LinkPageParam.AddString("XLXSBJYLZDMX_SQDH", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJYLZDMX_SQDH"].ToString().Trim());
                this.LinkPageParam.AddString("XLXSBJYLZDMX_XH", ContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJYLZDMX_XH"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        #region 删除
        protected override Boolean Master_BeforeDeleteAction(object sender , EventArgs e)
        {
            // Reads both keys from the currently selected grid row, so a row must be selected when
            // delete is requested.
            entity.Param.Add("XLXSBJYLZDMX_SQDH", ContentGrid.DataKeys[(ContentGrid).SelectedIndex]["XLXSBJYLZDMX_SQDH"].ToString().Trim());
            entity.Param.Add("XLXSBJYLZDMX_XH", ContentGrid.DataKeys[(ContentGrid).SelectedIndex]["XLXSBJYLZDMX_XH"].ToString().Trim());
            return base.Master_BeforeDeleteAction(sender , e);
        }
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
        }
        /// <summary>
        /// 删除后刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // If the base delete handling reports failure, the grid is left as it was and no
            // refresh is run.
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetSql();
            entity.GridDataBind(ContentGrid, this.tSession);
            (ContentGrid).SelectedIndex = -1;
            return true;
        }
        #endregion

        /// <summary>
        /// Revision entity that carries the query SQL, its parameters and the grid binding; it is
        /// shared by every handler and by GetSql.
        /// </summary>
        private QuoteProductRevisionEntity entity = new QuoteProductRevisionEntity();
        private ProductQuoteQuery qryEntity = new ProductQuoteQuery();
        /// <summary>
        /// 得到查询sql语句

        /// </summary>
        /// <returns></returns>
        private string GetSql()
        {
            // Builds a parameterised select in which each non-empty condition adds an "and" clause
            // and its parameter to entity.Param; blank conditions add nothing.
            StringBuilder sql = new StringBuilder();
            sql.AppendLine(" select XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH,XLXSBJYLZDMX_BJDXH,");
            // The standard column is shown as its trimmed ID, a '|' and its type name, or a single
            // space when no XLBZ row matches the left join.
            sql.AppendLine(" XLXSBJYLZDMX_BJDXLXHID,XLXSBJYLZDMX_BJDXLGGID,XLXSBJYLZDMX_BJDXLBZID,RTRIM(XLXSBJYLZDMX_BJDXLBZID)||'|'||isnull(A.XLBZ_XLBZLXMC,' ') as XLBZ, ");
            sql.AppendLine(" XLXSBJYLZDMX_BJDDYDJID,XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID, ");
            sql.AppendLine(" XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,RTRIM(XLXSBJYLZDMX_XLBZID)||'|'||isnull(B.XLBZ_XLBZLXMC,' ') as XDXLBZ,");
            sql.AppendLine(" XLXSBJYLZDMX_BZ,XLXSBJYLZDMX_WHR,XLXSBJYLZDMX_WHRID,XLXSBJYLZDMX_WHSJ,XLXSBJYLZDMX_DZSC ");
            sql.AppendLine(" from XLXSBJYLZDMX ");
            sql.AppendLine(" left join XLBZ A on A.XLBZ_XLBZID = XLXSBJYLZDMX_BJDXLBZID ");
            sql.AppendLine(" left join XLBZ B on B.XLBZ_XLBZID = XLXSBJYLZDMX_XLBZID ");
            // Rows are always restricted to one fixed XLXSBJYLZDMX_SQDH value, whatever other
            // conditions are given.
            sql.AppendLine(" where 1=1  and XLXSBJYLZDMX_SQDH='0000000000'");
            // When the exact-match flag is not "TRUE" (case-insensitive), the model ID is matched
            // anywhere in the column with a like pattern wrapped in '%'.
            if (!base.CurQueryEntity.FieldByName("XLXHIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("XLXHID").Value.Trim()))
                {
                    sql.AppendLine(" \r\n and XLXSBJYLZDMX_BJDXLXHID like :pXLXHID ");
                    entity.Param.Add("pXLXHID", "%" + base.CurQueryEntity.FieldByName("XLXHID").Value.Trim() + "%");
                }
            }
            else
            {
                string V = base.CurQueryEntity.FieldByName("XLXHID").Value.Trim();
                if (!string.IsNullOrEmpty(V))
                {
                    string[] sArr = V.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // With two or more comma-separated values an in list is built; for example "A,
                    // B" becomes "in (:pXLXHID0,:pXLXHID1)" with values "A" and "B". A single
                    // value uses plain equality.
                    if (sArr.Length >= 2)
                    {
                        sql.AppendLine(" \r\n  and " + GetInCondition("XLXSBJYLZDMX_BJDXLXHID", "pXLXHID", sArr));
                    }
                    else
                    {
                        sql.AppendLine("  \r\n and XLXSBJYLZDMX_BJDXLXHID = :pXLXHID ");
                        entity.Param.Add("pXLXHID", V);
                    }
                }
            }
            if (!base.CurQueryEntity.FieldByName("XLGGIDJQPP").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("XLGGID").Value.Trim()))
                {
                    // Both the column and the input have '*' replaced by '×', so a specification
                    // typed with either sign matches the other.
                    sql.AppendLine("  and replace(XLXSBJYLZDMX_BJDXLGGID,'*','×') like :pXLGGID ");
                    entity.Param.Add("pXLGGID", "%" + base.CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×") + "%");
                }
            }
            else
            {
                string V = base.CurQueryEntity.FieldByName("XLGGID").Value.Trim();
                if (!string.IsNullOrEmpty(V))
                {
                    string[] sArr = V.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (sArr.Length >= 2)
                    {
                        // The list is split again after the '*' replacement, so each in value
                        // matches the replaced column.
                        sql.AppendLine("  and " + GetInCondition(" replace(XLXSBJYLZDMX_BJDXLGGID,'*','×')", "pXLGGID", V.Replace('*', '×').Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)));
                    }
                    else
                    {
                        sql.AppendLine("  and replace(XLXSBJYLZDMX_BJDXLGGID,'*','×') = :pXLGGID ");
                        entity.Param.Add("pXLGGID", base.CurQueryEntity.FieldByName("XLGGID").Value.Trim().Replace("*", "×"));
                    }
                }
            }
            if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("ST").Value.Trim()))
            {
                sql.AppendLine(" and XLXSBJYLZDMX_BJDXLBZID = :pST ");
                entity.Param.Add("pST", base.CurQueryEntity.FieldByName("ST").Value.Trim());
            }
            if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("DYDJ").Value.Trim()))//电压等级
            {
                sql.AppendLine(" and XLXSBJYLZDMX_BJDDYDJID = :pDYDJ ");
                entity.Param.Add("pDYDJ", base.CurQueryEntity.FieldByName("DYDJ").Value.Trim());
            }

            // Ordering by XLXSBJYLZDMX_XH keeps a stable row order across pages.
            sql.AppendLine(" order by XLXSBJYLZDMX_XH");
            return sql.ToString();
        }

        /// <summary>
        /// Produces "field in (:prefix0,:prefix1,...)" and adds each trimmed value to entity.Param
        /// under the same numbered name; for three values the names run from prefix0 to prefix2.
        /// </summary>
        private string GetInCondition(string field, string paramPrefix, string[] values)
        {
            StringBuilder sb = new StringBuilder(field + " in (");
            for (int i = 0; i < values.Length; i++)
            {
                if (i > 0)
                    sb.Append(",");
                sb.Append(":" + paramPrefix + i);
                entity.Param.Add(paramPrefix + i, values[i].Trim());
            }
            sb.Append(") ");
            return sb.ToString();
        }

        /// <summary>
        /// Opens the Excel import dialog and passes it the client ID of btnRefresh, so the dialog
        /// page can reach that button once the import is done.
        /// </summary>
        protected void btnDR_Click(object sender, EventArgs e)
        {
            TPageParams p = new TPageParams();
            p.UrlPath = "BJCPXD_DRInfo.aspx";
            p.Title = "导入Excel文件";
            p.AddString("btnRefreshCID", btnRefresh.ClientID);
            this.OpenDialog(p);
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reuses the paging handler to reload the conditions, rebuild the SQL and clear the
            // selection.
            this.moduleGV_PageIndexChanging(null, null);
        }



    }
}
