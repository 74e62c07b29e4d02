namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_CXQSCLList
    {
        protected global::BraraRia.N_CONTROL.gtLabel lblBJCP;
        protected global::BraraRia.N_CONTROL.gtGridView grdContentGrid;
        protected global::System.Web.UI.WebControls.HiddenField txtBJCLID;
        protected global::System.Web.UI.WebControls.HiddenField txtBJCLMC;
        protected global::System.Web.UI.WebControls.HiddenField txtWLXX;
    }
}
