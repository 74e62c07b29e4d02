namespace BraraRia.CableSalesQuote
{
    public partial class BJCPPJDWZLQuery
    {
        protected global::System.Web.UI.WebControls.Table QueryTalbe;
        protected global::BraraRia.N_CONTROL.gtLabel lblXLXHID;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxXLXHID;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxDYDJID;
        protected global::BraraRia.N_CONTROL.gtLabel lblXLGGID;
        protected global::BraraRia.N_CONTROL.gtTextBox txtXLGGID;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxXLBZID;
    }
}
