/*
 * Lists the rows of XLXSBJDYZZEBSY1, each joined to its XLCPYT name, in a grid page built on
 * SingleGridBase, and opens TZYZBJE_BSY1Info.aspx for single records. Page_Load configures the
 * base page and binds the grid on the first request. Querying, paging and the refresh after a
 * delete each assign the select text from GetQuerySelSQL to the entity before they rebind. Before
 * a delete, the selected row's XLXSBJDYZZEBSY1_CPYT key is handed to the entity.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_PUBLIC;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_WORKFLOW.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC.N_Page.N_Field;

namespace BraraRia.CableSalesQuote
{
    public class TZYZBJE_BSY1List : SingleGridBase
    {
        protected gtGridView grdContentGrid;
        private ProductUsageEntity entity = new ProductUsageEntity();
        public new MasterSingleGrid Master { get { return (MasterSingleGrid)((Page)this).Master; } }
        /// <summary>
        /// Every module setting, including the data key name, is assigned before base.InitPage so
        /// that initialisation can use it; the grid is queried only when the request is not a
        /// postback.
        /// </summary>
        protected new void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860086;
            UMName = "按型号电压主芯截面范围报价数量区间调报价";
            CurMaster = Master;
            ModuleGV = grdContentGrid;

            CurEntity = entity;
            sURLTarget = "TZYZBJE_BSY1Info.aspx";
            PageWidth = 750;
            PageHeight = 600;

            base.DataKeyNames = new string[] { "XLXSBJDYZZEBSY1_CPYT" };
            Master.EnableQueryBtn = false;
            Master.EnableAttachBtn = false;
            base.InitPage();
            if (!IsPostBack)
                this.Master_OnStandardQuery(null, null);

        }
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {

            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            base.Master_OnStandardQuery(sender, e);
            entity.GridDataBind(grdContentGrid, tSession);
        }
        /// <summary>
        /// The trimmed key of each data row is added to LinkPageParam before the base handler
        /// processes that row.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {

                LinkPageParam.AddString("XLXSBJDYZZEBSY1_CPYT", grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZEBSY1_CPYT"].ToString().Trim());

            }
            base.moduleGV_RowDataBound(sender, e);
        }
        /// <summary>
        /// The selection is cleared before paging so that an index from the old page does not point
        /// at a row on the new page.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            grdContentGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        /// <summary>
        /// A row must be selected: with SelectedIndex at -1, the DataKeys lookup throws before the
        /// base delete runs.
        /// </summary>
        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            entity.Param.Add("XLXSBJDYZZEBSY1_CPYT", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZEBSY1_CPYT"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }
        /// <summary>
        /// If the base delete handling returns false, the grid is left unchanged; otherwise it is
        /// re-queried and the selection is cleared, because the old index no longer refers to the
        /// deleted row.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!base.Master_AfterDeleteAction(sender, e))
                return false;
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
        /// CPYT joins the trimmed product code, a '|' and the XLCPYT name; the left join keeps
        /// codes that have no XLCPYT row, and the where clause has no condition, so every row comes
        /// back with the highest code first.
        /// </summary>
        private StringBuilder GetQuerySelSQL()
        {
            StringBuilder Sql = new StringBuilder();
            Sql.AppendLine("    select rtrim(XLXSBJDYZZEBSY1_CPYT)|| '|' || XLCPYT_CPYTMC as CPYT,XLXSBJDYZZEBSY1_CPYT, XLXSBJDYZZEBSY1_BZ,   ");
            Sql.AppendLine("            XLXSBJDYZZEBSY1_WHR, XLXSBJDYZZEBSY1_WHRID,XLXSBJDYZZEBSY1_WHSJ from XLXSBJDYZZEBSY1  ");
            Sql.AppendLine(" left join XLCPYT on XLCPYT_CPYT = XLXSBJDYZZEBSY1_CPYT ");
            Sql.AppendLine("where 1=1 ");
            Sql.AppendLine(" order by XLXSBJDYZZEBSY1_CPYT desc ");
            return Sql;
        }
    }
}
