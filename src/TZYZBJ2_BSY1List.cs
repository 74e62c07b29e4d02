/*
 * Lists rows of the XLXSBJDYZZ2BSY1 table, joined to XLCPYT for a display name, in one grid keyed
 * by XLXSBJDYZZ2BSY1_CPYT. Page_Load configures the inherited grid page and binds data on the
 * first request. The query, paging and after-delete handlers each reload the entity's query SQL
 * from GetQuerySelSQL before rebinding. Row binding and delete pass the row key onward through
 * LinkPageParam and entity.Param.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

using BraraRia.N_MISPROAS;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Page;

using BraraRia.N_MISPRO.Data;

using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{	 	
    public class TZYZBJ2_BSY1List : SingleGridBase
    {
        
        protected gtGridView grdContentGrid;

        public new MasterSingleGrid Master
		{
			get { return (MasterSingleGrid)base.Master; }
		}

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860021;	
			this.UMName = "按导体材料电压区间报价数量区间调报价";			
			this.CurMaster = Master;
            this.ModuleGV = grdContentGrid;
            this.CurEntity = entity;						
			this.sURLTarget = "TZYZBJ2_BSY1Info.aspx";
            this.PageWidth = 750;
            this.PageHeight = 600;  
			// The key named here is the one read back from DataKeys in row binding and
			// BeforeDelete, so the two must match.
			this.DataKeyNames = new string[]{ "XLXSBJDYZZ2BSY1_CPYT" }; 
			
			Master.EnableQueryBtn = false;
			Master.EnableAttachBtn = false;
						
			this.InitPage();
			
			if (!IsPostBack)
			{
				// Runs the standard query directly on the first request so the grid is filled
				// without a button click.
				Master_OnStandardQuery(null,null);
			}
			   
        }

        protected override void Master_OnStandardQuery(object sender, EventArgs e)         
        {	
            // The SQL is assigned first so it is in place before the base handler and GridDataBind
            // run.
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            base.Master_OnStandardQuery(sender, e);


            entity.GridDataBind(this.grdContentGrid, tSession);
        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Only data rows have DataKeys entries, so header and footer rows are skipped; the
                // key is trimmed of padding.
                LinkPageParam.AddString("XLXSBJDYZZ2BSY1_CPYT", this.grdContentGrid.DataKeys[e.Row.RowIndex]["XLXSBJDYZZ2BSY1_CPYT"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        protected override void moduleGV_PageIndexChanging(object sender,GridViewPageEventArgs e)
		{
			entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
			// Clears the selection so an index from the old page does not point at a different row
			// on the new page.
			grdContentGrid.SelectedIndex = -1;
			base.moduleGV_PageIndexChanging(sender, e);
		}

        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
		{
            // Reads the key of the currently selected grid row, so a row must be selected before
            // delete.
            entity.Param.Add("XLXSBJDYZZ2BSY1_CPYT", grdContentGrid.DataKeys[grdContentGrid.SelectedIndex]["XLXSBJDYZZ2BSY1_CPYT"].ToString().Trim());
			base.BeforeDelete(db, ref ActionIsDone);
		}

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // When the base reports failure, the grid is not rebound.
            if (!base.Master_AfterDeleteAction(sender, e)) { return false; }
            entity.EntityTable.QuerySelSql = GetQuerySelSQL().ToString();
            entity.GridDataBind(this.grdContentGrid, tSession);
            // The deleted row is gone, so the old selection is cleared.
            grdContentGrid.SelectedIndex = -1;
            return true;        
        }

        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
		{
			base.AfterDelete(db, ref ActionIsDone);	
		}
		
		private StringBuilder GetQuerySelSQL()
        {
            StringBuilder sb = new StringBuilder();

            // CPYT joins the trimmed key, a bar and the name; key "A1 " with name "X" gives
            // "A1|X".
            sb.AppendLine("    select rtrim(XLXSBJDYZZ2BSY1_CPYT)|| '|' || XLCPYT_CPYTMC as CPYT,XLXSBJDYZZ2BSY1_CPYT, XLXSBJDYZZ2BSY1_BZ,   ");
            sb.AppendLine("            XLXSBJDYZZ2BSY1_WHR, XLXSBJDYZZ2BSY1_WHRID,XLXSBJDYZZ2BSY1_WHSJ from XLXSBJDYZZ2BSY1  ");
            sb.AppendLine(" left join XLCPYT on XLCPYT_CPYT = XLXSBJDYZZ2BSY1_CPYT ");

            // "1=1" lets conditions be added with "and"; rows come newest key first.
            sb.AppendLine("where 1=1 ");
            sb.AppendLine(" order by XLXSBJDYZZ2BSY1_CPYT desc ");
            return sb;
        }

        /// <summary>
        /// One entity instance is shared by every handler on this page.
        /// </summary>
        private ApplicableProductUsage entity = new ApplicableProductUsage();
    }
}
