namespace BraraRia.CableSalesQuote
{
    public partial class BJCPXDQuery
    {
        protected global::System.Web.UI.WebControls.Table QueryTalbe;
        protected global::BraraRia.N_CONTROL.gtLabel lblXLXHID;
        protected global::BraraRia.N_CONTROL.gtTextBox txtXLXHID;
        protected global::System.Web.UI.WebControls.TableCell TableCell3;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkXLXHIDJQPP;
        protected global::BraraRia.N_CONTROL.gtLabel lblXLGGID;
        protected global::BraraRia.N_CONTROL.gtTextBox txtXLGGID;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkXLGGIDJQPP;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxST;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxDYDJID;
    }
}
