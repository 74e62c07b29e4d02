/*
 * Lists rows of XLXSBJDXTHDZQD whose XLXSBJDXTHDZQD_THLX is 'XHZZTH' in a grid, with paging, row
 * links and deletion handled through SingleGridBase. Every path that loads data rebuilds the
 * select with GetQuerySelSQL, which reads the THQXH and THHXH filters from the query entity and
 * puts their LIKE parameters into entity.Param. Rows are identified by the pair XLXSBJDXTHDZQD_XH
 * and XLXSBJDXTHDZQD_THLX, which serve as grid keys, link parameters and delete parameters. After
 * a delete, the grid is requeried and the selection is cleared.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Dialog;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

// 相关参数: UMID=100860043,UMName=外部线缆产品导入


namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 外部线缆产品导入 的摘要说明。
    /// </summary>
    public class ExternalCableThreadList : SingleGridBase
    {
        /// <summary>
        /// Holds the select SQL and the parameters used to bind grdContentGrid and to delete rows.
        /// </summary>
        private ConductorReplacement entity = new ConductorReplacement();
        private ModelReplacementQuery queryentity = new ModelReplacementQuery();

        protected gtGridView grdContentGrid;/// 列表控件

        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;

            sURLTarget = "XLBJD_WBBJDMX_XHZZTHInfo.aspx";
            sQueryURLTarget = "XLBJD_WBBJDMX_XHZZTHQuery.aspx";

            PageWidth = 850;
            PageHeight = 600;

            // Both key columns are needed because rows are told apart by the pair, and
            // RowDataBound and BeforeDelete read these same names from DataKeys.
            DataKeyNames = new string[] { "XLXSBJDXTHDZQD_XH", "XLXSBJDXTHDZQD_THLX" };
            Master.EnablePrintBtn = false;
            Master.EnableAttachBtn = false;
            InitPage();

            // Only the first request runs the query directly; later loads rely on the query,
            // paging and delete handlers.
            if (!IsPostBack)
            {
                Master_OnStandardQuery(null, null);
            }
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The condition entity is set up before GetQuerySelSQL reads the THQXH and THHXH
            // fields from it.
            InitEntityByCondition();

            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            base.Master_OnStandardQuery(sender, e);
            // Binding happens after the base handler has run, using the SQL set just above.
            entity.GridDataBind(grdContentGrid, tSession);
        }


        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The row's two key values are added to LinkPageParam before the base handler is
                // called; header and footer rows add nothing.
                LinkPageParam.AddString("XLXSBJDXTHDZQD_XH", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDXTHDZQD_XH"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDXTHDZQD_THLX", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDXTHDZQD_THLX"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();

            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();

            // Clearing the selection on a page change means that no row index from the old page
            // stays selected.
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }


        /// <summary>
        /// 删除前操作
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Reads the keys of the selected row, so a row must be selected; a SelectedIndex of -1
            // would make the DataKeys lookup fail.
            entity.Param.Add("XLXSBJDXTHDZQD_XH", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDXTHDZQD_XH"].ToString().Trim());
            entity.Param.Add("XLXSBJDXTHDZQD_THLX", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDXTHDZQD_THLX"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // If the base delete step reports failure, the grid is not requeried and false is
            // passed on.
            if (!base.Master_AfterDeleteAction(sender, e))
            {
                return false;
            }

            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            entity.GridDataBind(grdContentGrid, tSession);
            // The old index no longer points at the deleted row, so the selection is cleared after
            // rebinding.
            grdContentGrid.SelectedIndex = -1;

            return true;
        }

        /// <summary>
        /// Builds the select and, as a side effect, adds its LIKE parameters to entity.Param. Each
        /// filter is trimmed and wrapped in %, so a THQXH value of " YJV " becomes pTHQXH = "%YJV%"
        /// and matches any XLXSBJDXTHDZQD_THQGGZF containing YJV. An empty filter adds neither a
        /// clause nor a parameter.
        /// </summary>
        private StringBuilder GetQuerySelSQL()
        {
            StringBuilder sbSQL = new StringBuilder();
            sbSQL.AppendLine("select XLXSBJDXTHDZQD_XH, XLXSBJDXTHDZQD_THLX, XLXSBJDXTHDZQD_THQGGZF, XLXSBJDXTHDZQD_THHGGZF, " +
                "XLXSBJDXTHDZQD_WHR, XLXSBJDXTHDZQD_WHRID,XLXSBJDXTHDZQD_WHSJ from XLXSBJDXTHDZQD");
            // AppendLine ends each part with a line break, which keeps the from table and the
            // where keyword separated.
            sbSQL.AppendLine("where XLXSBJDXTHDZQD_THLX = 'XHZZTH' ");
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("THQXH").Value.Trim()))
            {
                sbSQL.AppendLine(" and XLXSBJDXTHDZQD_THQGGZF like :pTHQXH ");
                entity.Param.Add("pTHQXH", "%" + CurQueryEntity.FieldByName("THQXH").Value.Trim() + "%");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("THHXH").Value.Trim()))
            {
                sbSQL.AppendLine(" and XLXSBJDXTHDZQD_THHGGZF like :pTHHXH ");
                entity.Param.Add("pTHHXH", "%" + CurQueryEntity.FieldByName("THHXH").Value.Trim() + "%");
            }
            sbSQL.AppendLine(" order by XLXSBJDXTHDZQD_XH ");
            return sbSQL;
        }


        /// <summary>
        /// 访问母版页，以便自动关联其属性、方法、控件等
        /// </summary>
        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }
    }
}
