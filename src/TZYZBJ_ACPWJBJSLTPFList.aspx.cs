/*
 * Grid list page for XLXSBJPJWJSLQJ ranges, where each row is identified by four columns: CPWJXX,
 * CPWJSX, BJSLXX and BJSLSX. Page_Load gives the grid, the row entity and the query entity to the
 * base class, sets the info and query page URLs and the popup size, and runs the standard query on
 * the first load. The three paths that rebind the grid (standard query, paging and after delete)
 * each call InitEntityByCondition and then set QuerySelSql from GetQuerySelSQL. GetQuerySelSQL
 * also adds its parameters to entity.Param, so the SQL text and its parameters are built together.
 * Row binding and delete pass the four key values by column name.
 */
using System;
using System.Text;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using System.Data;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public partial class TZYZBJ_ACPWJBJSLTPFList : SingleGridBase
    {
        #region 页面变量

        /// <summary>
        /// Owns the EntityTable whose QuerySelSql and Param the list query writes into.
        /// </summary>
        private CableQuoteRange entity = new CableQuoteRange();
        /// <summary>
        /// Holds the condition values that GetQuerySelSQL reads through CurQueryEntity.FieldByName.
        /// </summary>
        private ProductSizeQuantityRangeQuery queryentity = new ProductSizeQuantityRangeQuery();
    

        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)Page.Master; }
        }
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860162;//产品外径及报价数量匹配-盘具物料
            // The module name is taken from the page title, not from a literal.
            UMName = Title;

            // 常用变量初始化
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;   

            // Pages opened for a row's details and for entering query conditions, with the popup
            // size set below.
            sURLTarget = "TZYZBJ_ACPWJBJSLTPFInfo.aspx";
            sQueryURLTarget = "TZYZBJ_ACPWJBJSLTPFQuery.aspx";
            PageWidth = 760;
            PageHeight = 520;

            // 初始化--Grid
            DataKeyNames = new string[] { "XLXSBJPJWJSLQJ_CPWJXX", "XLXSBJPJWJSLQJ_CPWJSX", "XLXSBJPJWJSLQJ_BJSLXX", "XLXSBJPJWJSLQJ_BJSLSX"};

            // The attach button is turned off before InitPage runs.
            Master.EnableAttachBtn = false;
            InitPage();

            if (!IsPostBack)
            {
                // Calls the override directly with null arguments, so the first load shows rows
                // with no conditions applied.
                Master_OnStandardQuery(null, null);
            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The same order as the other rebind paths: initialize the entity, then store the
            // freshly built SQL and its parameters before the base query runs.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            
            base.Master_OnStandardQuery(sender, e);
            // Binds the grid from the stored SQL once the base query handling has finished.
            entity.GridDataBind(grdContentGrid, tSession);
        }
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows carry keys, and DataKeys is indexed by the row's RowIndex.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // All four trimmed key values are added before the base handler runs, so it sees
                // this row's parameters.
                LinkPageParam.AddString("XLXSBJPJWJSLQJ_CPWJXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJPJWJSLQJ_CPWJXX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJPJWJSLQJ_CPWJSX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJPJWJSLQJ_CPWJSX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJPJWJSLQJ_BJSLXX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJPJWJSLQJ_BJSLXX"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJPJWJSLQJ_BJSLSX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJPJWJSLQJ_BJSLSX"].ToString().Trim());

            }

            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Rebuilds the SQL so the new page is read with the current conditions.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            // Clears the selection so an index from the old page does not carry over.
            grdContentGrid.SelectedIndex = -1;

            base.moduleGV_PageIndexChanging(sender, e);
        }
       
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Requires a selected row; that row's four key values go into entity.Param before the
            // base delete runs.
            entity.Param.Add("XLXSBJPJWJSLQJ_CPWJXX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJPJWJSLQJ_CPWJXX"].ToString().Trim());
            entity.Param.Add("XLXSBJPJWJSLQJ_CPWJSX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJPJWJSLQJ_CPWJSX"].ToString().Trim());
            entity.Param.Add("XLXSBJPJWJSLQJ_BJSLXX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJPJWJSLQJ_BJSLXX"].ToString().Trim());
            entity.Param.Add("XLXSBJPJWJSLQJ_BJSLSX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJPJWJSLQJ_BJSLSX"].ToString().Trim());

            base.BeforeDelete(db, ref ActionIsDone);
        }

        //删除后
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // If the base delete handling fails, the grid is not rebound.
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }


            // Rebinds so the deleted row disappears, then clears the selection because the old
            // index may now point at another row.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            entity.GridDataBind(grdContentGrid, tSession);
            grdContentGrid.SelectedIndex = -1;
            return true;
        }

        #region 设置查询条件
        private StringBuilder GetQuerySelSQL()
        {
            // The query ends with "where 1=1", so each optional condition can be appended starting
            // with "and".
            StringBuilder sb = new StringBuilder();
            // PJWL joins the trimmed material id, "|" and WL_MC; the left join keeps rows that
            // have no WL match.
            sb.AppendLine("select XLXSBJPJWJSLQJ_CPWJXX,XLXSBJPJWJSLQJ_CPWJSX,XLXSBJPJWJSLQJ_BJSLXX,XLXSBJPJWJSLQJ_BJSLSX,XLXSBJPJWJSLQJ_PJWLID,rtrim(XLXSBJPJWJSLQJ_PJWLID)||'|'||WL_MC as PJWL,XLXSBJPJWJSLQJ_WHR,XLXSBJPJWJSLQJ_WHRID,XLXSBJPJWJSLQJ_WHSJ from XLXSBJPJWJSLQJ ");
            sb.AppendLine(" left join WL on WL_WLID= XLXSBJPJWJSLQJ_PJWLID where 1=1");

            // A bound is skipped when it is empty or exactly "0": "0" adds nothing, while "12.5"
            // adds ">= :pCPWJXX" with the value "12.5". "0.0" is not equal to "0", so it still
            // filters.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CPWJXX").Value.Trim()) && !CurQueryEntity.FieldByName("CPWJXX").Value.Trim().Equals("0"))
            {
                sb.AppendLine(" and XLXSBJPJWJSLQJ_CPWJXX >= :pCPWJXX ");
                entity.Param.Add("pCPWJXX", CurQueryEntity.FieldByName("CPWJXX").Value.Trim());
            }
            // Lower bounds test the XX columns and upper bounds test the SX columns, so a row
            // matches only if its whole range lies inside the entered bounds; bounds 10 and 20
            // match a 12–18 row but not a 5–15 row.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("CPWJSX").Value.Trim()) && !CurQueryEntity.FieldByName("CPWJSX").Value.Trim().Equals("0"))
            {
                sb.AppendLine(" and XLXSBJPJWJSLQJ_CPWJSX <= :pCPWJSX ");
                entity.Param.Add("pCPWJSX", CurQueryEntity.FieldByName("CPWJSX").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("BJSLXX").Value.Trim()) && !CurQueryEntity.FieldByName("BJSLXX").Value.Trim().Equals("0"))
            {
                sb.AppendLine(" and XLXSBJPJWJSLQJ_BJSLXX >= :pBJSLXX ");
                entity.Param.Add("pBJSLXX", CurQueryEntity.FieldByName("BJSLXX").Value.Trim());
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("BJSLSX").Value.Trim()) && !CurQueryEntity.FieldByName("BJSLSX").Value.Trim().Equals("0"))
            {
                sb.AppendLine(" and XLXSBJPJWJSLQJ_BJSLSX <= :pBJSLSX ");
                entity.Param.Add("pBJSLSX", CurQueryEntity.FieldByName("BJSLSX").Value.Trim());
            }
            // Material is a substring match: "AB" becomes "%AB%".
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("PJWLID").Value.Trim()))
            {
                sb.AppendLine(" and XLXSBJPJWJSLQJ_PJWLID like :pPJWLID ");
                entity.Param.Add("pPJWLID", "%" + CurQueryEntity.FieldByName("PJWLID").Value.Trim() + "%");
            }
            
            // Rows are sorted by the four key columns.
            sb.AppendLine(" order by XLXSBJPJWJSLQJ_CPWJXX,XLXSBJPJWJSLQJ_CPWJSX,XLXSBJPJWJSLQJ_BJSLXX,XLXSBJPJWJSLQJ_BJSLSX ");
            return sb;
        }
        #endregion

        
    }
}
