/*
 * Reloads the page's data on a callback: it queries again, rebinds the grid, refreshes the bill
 * and form areas, and keeps the grid's row selection.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPROAS;
using BraraRia.N_PUBLIC2;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_WORKFLOW.Engine;
using BraraRia.N_MODEL.Decorate;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public partial class MaterialMarketPriceList : OperationBase
    {

        protected void btnCallBack_Click(object sender, EventArgs e)
		{
            int iSelectedIndex = DetailGrid.SelectedIndex;

            Master_OnQuery();
            GridDataBind();
            BillAreaUpdate();
            FormAreaUpdate();

            // Puts back the row index saved before the refresh, so the same grid position stays
            // selected after the rebind.
            DetailGrid.SelectedIndex = iSelectedIndex;
        }
    }
}
