/*
 * Shows a grid of product material catalogues from XLXSCPWLML, keyed on XLXSCPWLML_CPWLMLID, with
 * CPWLMLInfo.aspx as the row link target and the master's query button turned off. Page_Load hands
 * the grid, a CPWLML entity and the key names to the base class before InitPage, and binds data
 * only on the first request. When the page changes or a delete finishes, the fixed select from
 * GetQuerySql is set again and the row selection is cleared. Deleting a catalogue first removes
 * its detail rows in XLXSCPWLMX, then passes the id to the entity and the base delete.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    public class CPWLMLList : BraraRia.N_MODEL.Page.SingleGridBase
    {

        protected BraraRia.N_CONTROL.gtGridView grdGrid;

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860045;
            UMName = "产品物料材料用量汇总";
            CurMaster = Master;
            PageWidth = 900;
            PageHeight = 600;
            ModuleGV = grdGrid;
            
            CurEntity = entity;

            sURLTarget = "CPWLMLInfo.aspx";
            Master.EnableQueryBtn = false;


            // The DataKeys lookups in RowDataBound and BeforeDelete read this key.
            DataKeyNames = new string[] { "XLXSCPWLML_CPWLMLID" };
            
            InitPage();

            if (!IsPostBack)
            {
                entity.GridDataBind(grdGrid, tSession);
            }

        }

        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows have no data key, so only data rows add a link parameter.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkPageParam.AddString("XLXSCPWLML_CPWLMLID", grdGrid.DataKeys[e.Row.RowIndex]["XLXSCPWLML_CPWLMLID"].ToString().Trim());
            }
            base.moduleGV_RowDataBound(sender, e);
        }
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The select is set again before the base handler changes the page, and the selection
            // is cleared so it does not land on the row at the same index on the new page.
            entity.EntityTable.QuerySelSql = GetQuerySql();
            grdGrid.SelectedIndex = -1;
            base.moduleGV_PageIndexChanging(sender, e);
        }

        protected override void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            string dbkey = "DBERP";
            // This step needs a selected row. It uses a DBERP connection from TContextDatabases,
            // not the db argument. Quotes are doubled, so an id O'B becomes 'O''B' in the literal.
            TContextDatabases.GetDatabase(dbkey).ExecSQL("delete from XLXSCPWLMX where XLXSCPWLMX_CPWLMLID = '" + grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCPWLML_CPWLMLID"].ToString().Trim().Replace("'", "''") + "'");
            entity.Param.Add("XLXSCPWLML_CPWLMLID", grdGrid.DataKeys[grdGrid.SelectedIndex]["XLXSCPWLML_CPWLMLID"].ToString().Trim());
            base.BeforeDelete(db, ref ActionIsDone);
        }

        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            // If the base delete handling fails, this returns false and the grid is not rebound.
            if (base.Master_AfterDeleteAction(sender, e) == false)
                return false;
            entity.EntityTable.QuerySelSql = GetQuerySql();
            entity.GridDataBind(grdGrid, tSession);
            grdGrid.SelectedIndex = -1;

            return true;
        }


        private String GetQuerySql()
        {
            // The select has no WHERE clause, so every catalogue is listed.
            String sql = @" select XLXSCPWLML_CPWLMLID,XLXSCPWLML_CPWLMLMC,XLXSCPWLML_BZ,XLXSCPWLML_WHR,XLXSCPWLML_WHRID,XLXSCPWLML_WHSJ from XLXSCPWLML ";

            return sql;
        }
        public MasterSingleGrid Master { get { return (MasterSingleGrid)base.Master; } }
      

        private CPWLML entity = new CPWLML();
    }

}
