namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_PLDRList
    {
        protected global::System.Web.UI.WebControls.Table ButtonTable;

        protected global::BraraRia.N_CONTROL.gtToolButton btnQR;

        protected global::BraraRia.N_CONTROL.gtGridView ContentGrid;

        public new global::BraraRia.N_MODEL.Page.MasterSingleGrid Master
        {
            get
            {
                return ((global::BraraRia.N_MODEL.Page.MasterSingleGrid)(base.Master));
            }
        }
    }
}
