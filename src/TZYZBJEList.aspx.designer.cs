namespace BraraRia.CableSalesQuote
{
    public partial class TZYZBJEList
    {
        protected global::System.Web.UI.WebControls.Table Table1;

        protected global::BraraRia.N_CONTROL.gtButton btnRefresh1;

        protected global::BraraRia.N_CONTROL.gtToolButton GtToolButton1;

        protected global::BraraRia.N_CONTROL.gtToolButton btnBJEBSY;

        protected global::BraraRia.N_CONTROL.gtToolButton btnTBSJ;

        protected global::BraraRia.N_CONTROL.gtGridView grdContentGrid;

        protected global::System.Web.UI.WebControls.HiddenField txtFirstYZID;

        protected global::System.Web.UI.WebControls.HiddenField txtTJYZList;
    }
}
