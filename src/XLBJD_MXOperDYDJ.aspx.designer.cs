namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_MXOperDYDJ
    {
        protected global::System.Web.UI.WebControls.Table tbl1;
        protected global::BraraRia.N_CONTROL.gtToolButton btnQD;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected global::BraraRia.N_CONTROL.gtTextBox txtDYDJID;
        protected global::BraraRia.N_CONTROL.gtLabel lblDYDJFL;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxDYDJFL;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtXH;
    }
}
