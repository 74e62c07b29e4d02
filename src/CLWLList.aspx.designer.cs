namespace BraraRia.CableSalesQuote
{
    public partial class CLWLList
    {
        protected global::System.Web.UI.WebControls.Table CustomButton;
        protected global::BraraRia.N_CONTROL.gtToolButton btnDR;
        protected global::BraraRia.N_CONTROL.gtToolButton btnJGCZBDR;
        protected global::BraraRia.N_CONTROL.gtButton btnRefreshDR;
        protected global::BraraRia.N_CONTROL.gtToolButton btnPLSZ;
        protected global::BraraRia.N_CONTROL.gtToolButton btnXLJGCZB;
        protected global::BraraRia.N_CONTROL.gtButton btnRefresh1;
        protected global::BraraRia.N_CONTROL.gtGridView grdContentGrid;
        protected global::System.Web.UI.WebControls.HiddenField txtBJCLID;
    }
}
