/*
 * Web page showing table XLWBBJDDYDZB in a single grid, built on SingleGridBase. The table pairs
 * an external voltage-level ID with a system voltage-level ID. Page_Load hands the grid, entity,
 * query entity, target pages and the two-column key to the base class, then calls InitPage.
 * Querying, paging and the refresh after a delete all follow the same steps. Each runs
 * InitEntityByCondition, rebuilds the SELECT from the WBDYDJ and XTDYDJ filter fields, and stores
 * the bind values in entity.Param before the base class runs. Row binding and delete pass both key
 * columns, because neither column alone identifies a row.
 */
using System;   
using System.Web.UI;  
using System.Web.UI.WebControls;  
using System.Web.UI.HtmlControls;  
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using System.Text;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using System.Data;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 外部线缆电压等级对照维护
    /// </summary>
    public class OuterCableMappingList : SingleGridBase
    {
        protected gtGridView grdContentGrid;

        /// <summary>
        /// 实体
        /// </summary>
        private XLBJD_WBBJDMX_DYDJTH entity = new XLBJD_WBBJDMX_DYDJTH();
        /// <summary>
        /// Holds the filter fields WBDYDJ and XTDYDJ read by GetQuerySelSQL.
        /// </summary>
        private VoltageLevelMappingQuery queryentity = new VoltageLevelMappingQuery();

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;

            sURLTarget = "XLBJD_WBBJDMX_DYDJTHInfo.aspx";
            sQueryURLTarget = "XLBJD_WBBJDMX_DYDJTHQuery.aspx";

            PageWidth = 750;
            PageHeight = 600;

            // Composite key that row binding and BeforeDelete read back from
            // grdContentGrid.DataKeys; both names must match columns selected in GetQuerySelSQL.
            DataKeyNames = new string[] { "XLWBBJDDYDZB_WBDYDJID", "XLWBBJDDYDZB_DYDJID" };  

            Master.EnablePrintBtn = false;
            Master.EnableAttachBtn = false;
            InitPage();

            #region 初始化数据
            // Only the first request loads data here; on postbacks the grid is rebound only by the
            // query, paging or delete handlers.
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
            #endregion

        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            InitEntityByCondition();

            // Replacing QuerySelSql before calling the base class makes the base query run the
            // filtered SQL instead of the entity's default.
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();

            //根据查询条件，修改实体类中的SQL语句
            base.Master_OnStandardQuery(sender, e);

            //绑定数据源
            entity.GridDataBind(grdContentGrid, tSession);
        }

        /// <summary>
        /// 绑定行事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows have no DataKeys entry, so only data rows supply key
            // values.
            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLWBBJDDYDZB_WBDYDJID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLWBBJDDYDZB_WBDYDJID"].ToString().Trim());
                LinkPageParam.AddString("XLWBBJDDYDZB_DYDJID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLWBBJDDYDZB_DYDJID"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// 索引改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            // Clears the selection so a row index from the previous page does not point at a
            // different row on the new page.
            grdContentGrid.SelectedIndex = -1;

            base.moduleGV_PageIndexChanging(sender, e); 
        }

        /// <summary>
        /// 删除前
        /// </summary>
        /// <param name="db"></param>
        /// <param name="ActionIsDone"></param>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Reads the key of the selected row, so a row must be selected; with SelectedIndex at
            // -1 the DataKeys lookup would be out of range.
            entity.Param.Add("XLWBBJDDYDZB_WBDYDJID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLWBBJDDYDZB_WBDYDJID"].ToString().Trim());
            entity.Param.Add("XLWBBJDDYDZB_DYDJID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLWBBJDDYDZB_DYDJID"].ToString().Trim());

            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // When the base delete handling reports failure, the grid is not refreshed and the
            // failure is passed on.
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;

            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            entity.GridDataBind(grdContentGrid, tSession);
            // The deleted row no longer exists, so the selection is cleared after rebinding.
            grdContentGrid.SelectedIndex = -1;
            return true;
        }

        /// <summary>
        /// 删除后
        /// </summary>
        /// <param name="db"></param>
        /// <param name="ActionIsDone"></param>
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
        }

        #region SQL语句及ASPX页面 方法
        private StringBuilder GetQuerySelSQL()
        {
            StringBuilder sbSQL = new StringBuilder();

            #region QuerySelSql
            sbSQL.AppendLine("     select XLWBBJDDYDZB_WBDYDJID, XLWBBJDDYDZB_DYDJID,   ");
            sbSQL.AppendLine("            XLWBBJDDYDZB_WHR, XLWBBJDDYDZB_WHRID,XLWBBJDDYDZB_WHSJ from XLWBBJDDYDZB  ");
            sbSQL.AppendLine("where 1=1 ");

            // External level is a substring match, so the value "10" becomes the pattern "%10%".
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("WBDYDJ").Value.Trim()))
            {
                sbSQL.AppendLine(" and XLWBBJDDYDZB_WBDYDJID like :pWBDYDJ ");
                entity.Param.Add("pWBDYDJ", "%" + CurQueryEntity.FieldByName("WBDYDJ").Value.Trim() + "%");
            }

            // System level must match exactly.
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("XTDYDJ").Value.Trim()))
            {
                sbSQL.AppendLine(" and XLWBBJDDYDZB_DYDJID = :pXTDYDJ ");
                entity.Param.Add("pXTDYDJ", CurQueryEntity.FieldByName("XTDYDJ").Value.Trim());
            }

           
            sbSQL.AppendLine(" order by XLWBBJDDYDZB_WBDYDJID,XLWBBJDDYDZB_DYDJID ");

            #endregion

            return sbSQL;
        }

        /// <summary>
        /// Master主页
        /// </summary>
        public MasterSingleGrid Master
        {
            // Casts the page's master; a master page of any other type throws
            // InvalidCastException.
            get { return ((MasterSingleGrid)this.Page.Master); }
        }
        #endregion
    }
}
