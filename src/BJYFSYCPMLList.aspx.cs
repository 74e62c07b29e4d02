/*
 * Holds a grid list page over the XLXSBJDQYFB4SY1 product-category rows, with each row linking to
 * BJYFSYCPMLInfo.aspx. GetSQL builds the listing joined to XLXSCPML for category names. The
 * standard query, the refresh after a delete and paging all use it. The first request runs the
 * standard query and binds the grid. Deletion is blocked when only one row remains and any
 * region's freight method includes 4.
 */
using System;

namespace BraraRia.CableSalesQuote
{

    public class BJYFSYCPMLList : N_MODEL.Page.SingleGridBase
    {
        protected N_CONTROL.gtGridView grdContentGrid;

        private FreightProductCategory entity = new FreightProductCategory();
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860071; UMName = "线缆销售报价单运费";
            CurMaster = Master; ModuleGV = grdContentGrid; CurEntity = entity;
            sURLTarget = "BJYFSYCPMLInfo.aspx";
            PageHeight = 400; PageWidth = 500;
            this.Master.EnableQueryBtn = false;
            // The key column must appear in GetSQL's select list, because the delete and
            // row-binding code read it from the grid's DataKeys.
            DataKeyNames = new string[] { "XLXSBJDQYFB4SY1_CPMLID" };

            InitPage();
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }

        /// <summary>
        /// 显示数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            //获取查询语句
            entity.EntityTable.QuerySelSql = this.GetSQL();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(this.grdContentGrid, tSession);
        }

        protected override void BeforeDelete(N_MISPRO.Data.TDatabase db, ref bool ActionIsDone)
        {
            N_MISPRO.Data.TDatabase tdb = N_MISPRO.Data.TContextDatabases.GetDatabase("DBERP");
            N_MISPRO.Data.SqlBuilder tSql = new N_MISPRO.Data.SqlBuilder(tdb);
            tSql.Add($@"SELECT XLXSBJDQYFB4SY1_CPMLID FROM XLXSBJDQYFB4SY1 WHERE 1=1");
            System.Data.DataSet ds = tdb.OpenDataSet(tSql);
            // Counts every row in the table, not just the selected one. Wrapping the method list
            // in commas makes '4' match only a whole item: "1,4" becomes ",1,4," and matches,
            // while "14" becomes ",14," and does not.
            if (ds.Tables[0].Rows.Count == 1 && N_MISPRO.Utility.CMISproDataBase.ExistsRecord("DBERP", "SELECT 1 FROM XLXSBJDQYFZB WHERE ',' || XLXSBJDQYFZB_YFJSFS || ',' LIKE '%,4,%'"))
            {
                ShowMessage("存在运费计算方式为“4|运距运件”的地区，不允许删除最后一条适用产品目录记录！");
                // Returns without calling the base BeforeDelete and without setting ActionIsDone
                // here.
                return;
            }
            // The selected row's key goes into the entity parameters that the base delete uses.
            entity.Param.Add("XLXSBJDQYFB4SY1_CPMLID", grdContentGrid.SelectedDataKey["XLXSBJDQYFB4SY1_CPMLID"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// 删除记录后的动作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;
            //刷新网格中的数据
            entity.EntityTable.QuerySelSql = this.GetSQL();
            entity.GridDataBind(this.grdContentGrid, tSession);
            //刷新后，再将选择行置为零
            this.grdContentGrid.SelectedIndex = -1;
            return true;
        }

        protected override void moduleGV_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                // Each data row's key is added to the link parameters before the base handler
                // builds the row.
                this.LinkPageParam.AddString("XLXSBJDQYFB4SY1_CPMLID", this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDQYFB4SY1_CPMLID"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
        {
            //获取查询语句
            entity.EntityTable.QuerySelSql = this.GetSQL();
            // The query is reset and the selection cleared before the base handler changes the
            // page.
            this.grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        private string GetSQL()
        {
            System.Text.StringBuilder selectSQL = new System.Text.StringBuilder();
            selectSQL.AppendLine("select XLXSBJDQYFB4SY1_CPMLID,XLXSCPML_CPMLMC AS CPMLMC, XLXSBJDQYFB4SY1_BZ,");
            selectSQL.AppendLine("       XLXSBJDQYFB4SY1_WHR,XLXSBJDQYFB4SY1_WHRID,XLXSBJDQYFB4SY1_WHSJ ");
            selectSQL.AppendLine("from XLXSBJDQYFB4SY1 ");
            selectSQL.AppendLine(" LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID =  XLXSBJDQYFB4SY1_CPMLID");
            selectSQL.AppendLine("where 1=1 ");
            selectSQL.AppendLine("order by XLXSBJDQYFB4SY1_CPMLID");
            return selectSQL.ToString();
        }

        /// <summary>
        /// 转换Master格式
        /// </summary>
        public new N_MODEL.Page.MasterSingleGrid Master
        {
            get { return (N_MODEL.Page.MasterSingleGrid)base.Master; }
        }

    }


}
