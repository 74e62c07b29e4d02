namespace BraraRia.CableSalesQuote
{
    public partial class JGBPZ_HQFZJGBInfo
    {
        protected global::System.Web.UI.WebControls.Table tbl1;

        protected global::BraraRia.N_CONTROL.gtToolButton btnQR;

        protected global::BraraRia.N_CONTROL.gtToolButton btnQX;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;

        protected global::BraraRia.N_CONTROL.gtTextBox txtJGBMC;
    }
}
