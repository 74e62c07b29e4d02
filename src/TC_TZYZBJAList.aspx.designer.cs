namespace BraraRia.CableSalesQuote
{
    public partial class TZYZBJAList
    {
        protected global::System.Web.UI.WebControls.Table CustomButton;

        protected global::BraraRia.N_CONTROL.gtButton btnRefresh1;

        protected global::BraraRia.N_CONTROL.gtButton btnRefresh2;

        protected global::BraraRia.N_CONTROL.gtToolButton btnPLSZ;

        protected global::BraraRia.N_CONTROL.gtToolButton btnDRWJ;

        protected global::BraraRia.N_CONTROL.gtToolButton btnTBSJ;

        protected global::BraraRia.N_CONTROL.gtToolButton btnXHJDDZKC;

        protected global::BraraRia.N_CONTROL.gtGridView grdContentGrid;

        protected global::System.Web.UI.WebControls.HiddenField txtFirstYZID;

        protected global::System.Web.UI.WebControls.HiddenField txtTJYZList;

        protected global::System.Web.UI.WebControls.HiddenField txtTJYZValue;
    }
}
