/*
 * Lists every XLXSBJDYZZ3BSY2 row in a grid and opens TZYZBJ3_BSY2Info for a chosen row. The grid
 * is keyed on the four key columns, which are read by row index to build each row's link
 * parameters and the delete parameters. The query SQL is rebuilt and assigned to the entity before
 * every bind: the first load, paging and after a delete.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class TZYZBJ3_BSY2List : SingleGridBase
    {
        protected BraraRia.N_CONTROL.gtGridView grdContentGrid;

        #region//属性定义
        /// <summary>
        /// 母版页属性定义
        /// </summary>
        public MasterSingleGrid Master
        {
            get { return (MasterSingleGrid)Page.Master; }
        }
        #endregion
        //字段定义
        private CableSpecVoltageEntity entity = new CableSpecVoltageEntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860021;//UM. ID
            this.UMName = "按导体材料电压区间报价数量区间调报价";//模块名称
            CurMaster = Master;// 母版页引用
            ModuleGV = grdContentGrid;
            CurEntity = entity;
            sURLTarget = "TZYZBJ3_BSY2Info.aspx";
            PageWidth = 750;
            PageHeight = 600;
            // These four key columns must match the names the Info page reads from its page
            // parameters.
            DataKeyNames = new string[] { "XLXSBJDYZZ3BSY2_XLXHID", "XLXSBJDYZZ3BSY2_XLGGID", "XLXSBJDYZZ3BSY2_XLBZID", "XLXSBJDYZZ3BSY2_DYDJID" };
            Master.EnableQueryBtn = false;
            Master.EnableAttachBtn = false;
            InitPage();
            if (!IsPostBack)
            {
                // The query button is disabled, so the grid is filled here on the first request.
                Master_OnStandardQuery(null, null);
            }
        }

        //查询按钮
        protected override void Master_OnStandardQuery(Object sender, EventArgs e)
        {
            // The SQL must be assigned before the base query and the bind, which use the entity's
            // table.
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
        }

        //选择并传值
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows have no DataKeys entry, so only data rows add link
            // parameters.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row's four key values are trimmed and added before the base handler
                // runs.
                LinkPageParam.AddString("XLXSBJDYZZ3BSY2_XLXHID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ3BSY2_XLXHID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ3BSY2_XLGGID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ3BSY2_XLGGID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ3BSY2_XLBZID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ3BSY2_XLBZID"].ToString().Trim());
                LinkPageParam.AddString("XLXSBJDYZZ3BSY2_DYDJID", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ3BSY2_DYDJID"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }

        //重绑Grid
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            // Clearing the selection keeps an index from the old page from pointing at a row on
            // the new one.
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            // Reads the key from the selected row, so a row must be selected; with SelectedIndex
            // at -1 the DataKeys lookup fails.
            entity.Param.Add("XLXSBJDYZZ3BSY2_XLXHID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ3BSY2_XLXHID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ3BSY2_XLGGID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ3BSY2_XLGGID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ3BSY2_XLBZID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ3BSY2_XLBZID"].ToString().Trim());
            entity.Param.Add("XLXSBJDYZZ3BSY2_DYDJID", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ3BSY2_DYDJID"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        //删除按钮
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // If the base delete action reports failure, the grid is not rebound.
            if (base.Master_AfterDeleteAction(sender, e) == false) { return false; }
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            entity.GridDataBind(grdContentGrid, tSession);
            // The selection is cleared after the rebind because the deleted row's index may now
            // hold another row.
            grdContentGrid.SelectedIndex = -1;
            return true;
        }

        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
        }


        private StringBuilder GetQuerySelSQL()
        {
            StringBuilder SQL = new StringBuilder();
            SQL.AppendLine(" select ");
            SQL.AppendLine("   XLXSBJDYZZ3BSY2_XLXHID,XLXSBJDYZZ3BSY2_XLGGID,XLXSBJDYZZ3BSY2_XLBZID,XLXSBJDYZZ3BSY2_DYDJID,XLXSBJDYZZ3BSY2_BZ,XLXSBJDYZZ3BSY2_WHR,XLXSBJDYZZ3BSY2_WHRID,XLXSBJDYZZ3BSY2_WHSJ, ");
            // Joins the trimmed standard ID and its name with '|', e.g. ID "S1" and name "N" give
            // "S1|N". The left join keeps rows with no matching standard.
            SQL.AppendLine("   RTRIM(XLBZ_XLBZID)||'|'||XLBZ_XLBZLXMC as XLBZ ");
            SQL.AppendLine(" from XLXSBJDYZZ3BSY2 ");
            SQL.AppendLine(" left join XLBZ on XLBZ_XLBZID=XLXSBJDYZZ3BSY2_XLBZID ");
            // There is no filter, so every row is listed, sorted by the four key columns.
            SQL.AppendLine("where 1=1 ");
            SQL.AppendLine(" order by XLXSBJDYZZ3BSY2_XLXHID,XLXSBJDYZZ3BSY2_XLGGID,XLXSBJDYZZ3BSY2_XLBZID,XLXSBJDYZZ3BSY2_DYDJID ");

            return SQL;
        }
    }
}
