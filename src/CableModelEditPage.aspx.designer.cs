namespace BraraRia.CableSalesQuote
{
    public partial class CableModelEditPage
    {
        protected global::System.Web.UI.WebControls.Table tblLayout;

        protected global::BraraRia.N_CONTROL.gtToolButton btnQD;

        protected global::BraraRia.N_CONTROL.gtToolButton btnQX;

        protected global::BraraRia.N_CONTROL.gtLabel lblXLXHID;

        protected global::BraraRia.N_CONTROL.gtTextBox txtXLXHID;

        protected global::BraraRia.N_CONTROL.gtLabel lblCPTX;

        protected global::BraraRia.N_CONTROL.gtTextBox txtCPTX;

        protected global::BraraRia.N_CONTROL.gtLabel lblXLJBXHID;

        protected global::BraraRia.N_CONTROL.gtTextBox txtXLJBXHID;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel8;

        protected global::BraraRia.N_CONTROL.gtComboBox cbxCPYT;

        protected global::BraraRia.N_CONTROL.gtCheckBox chkDTLX;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel3;

        protected global::BraraRia.N_CONTROL.gtComboBox cbxGGJDGZ;
    }
}
