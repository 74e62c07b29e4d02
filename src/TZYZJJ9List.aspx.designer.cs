namespace BraraRia.CableSalesQuote
{
    public partial class TZYZJJ9List
    {
        protected global::System.Web.UI.WebControls.Table Table1;
        protected global::BraraRia.N_CONTROL.gtButton btnRefresh1;
        protected global::BraraRia.N_CONTROL.gtButton btnRefresh2;
        protected global::BraraRia.N_CONTROL.gtToolButton GtToolButton1;
        protected global::BraraRia.N_CONTROL.gtToolButton btnPLSZ;
        protected global::BraraRia.N_CONTROL.gtToolButton btnTBZJGB;
        protected global::BraraRia.N_CONTROL.gtGridView grdContentGrid;
        protected global::System.Web.UI.WebControls.HiddenField txtFirstYZID;
        protected global::System.Web.UI.WebControls.HiddenField txtTJYZList;
        protected global::System.Web.UI.WebControls.HiddenField txtTJYZValue;
    }
}
