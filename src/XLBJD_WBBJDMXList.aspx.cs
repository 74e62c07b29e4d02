/*
 * A grid page lists the XLWBBJDXHGGDZB rows that pair an external cable model, spec and voltage
 * level with internal IDs, and supports filtering and deleting them. Each query, page change and
 * delete rebuilds the select SQL from the query entity's criteria, puts it in
 * entity.EntityTable.QuerySelSql and adds LIKE parameters to entity.Param. The three external ID
 * columns form the row key. They are passed to the detail page for each row and to the delete step
 * for the selected row.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
namespace BraraRia.CableSalesQuote
{
    public class OuterCableProductList : SingleGridBase
    {
        protected gtGridView grdContentGrid;
        OuterCableEntity entity = new OuterCableEntity();
        MaterialReplacementQuery queryentity = new MaterialReplacementQuery();
        public new MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)base.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = Master;
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            CurQueryEntity = queryentity;
            sURLTarget = "XLBJD_WBBJDMX_TDGXWHInfo.aspx";
            sQueryURLTarget = "XLBJD_WBBJDMX_TDGXWHQuery.aspx";
            this.PageWidth = 750;
            this.PageHeight = 600;
            // These three columns are the row key read back in moduleGV_RowDataBound and
            // BeforeDelete; the names must match columns returned by GetQuerySelSQL.
            DataKeyNames = new string[] { "XLWBBJDXHGGDZB_WBXLXHID", "XLWBBJDXHGGDZB_WBXLGGID", "XLWBBJDXHGGDZB_WBDYDJID" };
            Master.EnablePrintBtn = false;
            Master.EnableAttachBtn = false;
            InitPage();
            if (!IsPostBack)
            {
                // The first request runs the standard query so the grid opens filled.
                Master_OnStandardQuery(null, null);
            }
        }
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            // The SQL is rebuilt from the current criteria before the base query runs and before
            // GridDataBind uses it.
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);

        }
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The row's three key values are added before the base handler builds the row.
                LinkPageParam.AddString("XLWBBJDXHGGDZB_WBXLXHID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLWBBJDXHGGDZB_WBXLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLWBBJDXHGGDZB_WBXLGGID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLWBBJDXHGGDZB_WBXLGGID"].ToString().Trim());
                LinkPageParam.AddString("XLWBBJDXHGGDZB_WBDYDJID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLWBBJDXHGGDZB_WBDYDJID"].ToString().Trim());
            }

            base.moduleGV_RowDataBound(sender, e);
        }
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            InitEntityByCondition();
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            // The selection is cleared on a page change so an index from the old page is not
            // reused.
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Deleting needs a selected row, because the keys are read through SelectedIndex.
            entity.Param.Add("XLWBBJDXHGGDZB_WBXLXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLWBBJDXHGGDZB_WBXLXHID"].ToString().Trim());
            entity.Param.Add("XLWBBJDXHGGDZB_WBXLGGID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLWBBJDXHGGDZB_WBXLGGID"].ToString().Trim());
            entity.Param.Add("XLWBBJDXHGGDZB_WBDYDJID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLWBBJDXHGGDZB_WBDYDJID"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }
        protected override bool  Master_AfterDeleteAction(object  sender, EventArgs e)
        {
            // The grid is refreshed only when the base delete step reports success; otherwise
            // false is returned unchanged.
            if (!(base.Master_AfterDeleteAction(sender, e)))
                return false;

            // The SQL is rebuilt and rebound after a delete, and the selection is cleared because
            // the deleted row's index no longer applies.
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            entity.GridDataBind(grdContentGrid, tSession);
            grdContentGrid.SelectedIndex = -1;

            return true;
        }
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
        }
        /// <summary>
        /// Each non-blank criterion adds an "and ... like" clause with the trimmed value wrapped in
        /// %, so "YJV" becomes "%YJV%". The "1=1" lets every clause start with "and". Blank
        /// criteria add nothing, and the results are ordered by the three key columns.
        /// </summary>
        private StringBuilder GetQuerySelSQL()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("     select XLWBBJDXHGGDZB_WBXLXHID, XLWBBJDXHGGDZB_WBXLGGID,XLWBBJDXHGGDZB_XLXHID, XLWBBJDXHGGDZB_XLGGID, XLWBBJDXHGGDZB_WBDYDJID,XLWBBJDXHGGDZB_DYDJID,  ");
            sb.AppendLine("            XLWBBJDXHGGDZB_WHR, XLWBBJDXHGGDZB_WHRID,XLWBBJDXHGGDZB_WHSJ from XLWBBJDXHGGDZB  ");
            sb.AppendLine("where 1=1 ");
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("THQXH").Value.Trim()))
            {
                sb.AppendLine(" and XLWBBJDXHGGDZB_WBXLXHID like :pTHQXH ");
                entity.Param.Add("pTHQXH", "%" + CurQueryEntity.FieldByName("THQXH").Value.Trim() + "%");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("THQGG").Value.Trim()))
            {
                sb.AppendLine(" and XLWBBJDXHGGDZB_WBXLGGID like :pTHQGG ");
                entity.Param.Add("pTHQGG", "%" + CurQueryEntity.FieldByName("THQGG").Value.Trim() + "%");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("THHXH").Value.Trim()))
            {
                sb.AppendLine(" and XLWBBJDXHGGDZB_XLXHID like :pTHHXH ");
                entity.Param.Add("pTHHXH", "%" + CurQueryEntity.FieldByName("THHXH").Value.Trim() + "%");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("THHGG").Value.Trim()))
            {
                sb.AppendLine(" and XLWBBJDXHGGDZB_XLGGID like :pTHHGG ");
                entity.Param.Add("pTHHGG", "%" + CurQueryEntity.FieldByName("THHGG").Value.Trim() + "%");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("THQDYDJ").Value.Trim()))
            {
                sb.AppendLine(" and XLWBBJDXHGGDZB_WBDYDJID like :pTHQDYDJ ");
                entity.Param.Add("pTHQDYDJ", "%" + CurQueryEntity.FieldByName("THQDYDJ").Value.Trim() + "%");
            }
            if (!string.IsNullOrEmpty(CurQueryEntity.FieldByName("THHDYDJ").Value.Trim()))
            {
                sb.AppendLine(" and XLWBBJDXHGGDZB_DYDJID like :pTHHDYDJ ");
                entity.Param.Add("pTHHDYDJ", "%" + CurQueryEntity.FieldByName("THHDYDJ").Value.Trim() + "%");
            }
            sb.AppendLine(" order by XLWBBJDXHGGDZB_WBXLXHID,XLWBBJDXHGGDZB_WBXLGGID,XLWBBJDXHGGDZB_WBDYDJID ");
            return sb;
        }
    }
}
