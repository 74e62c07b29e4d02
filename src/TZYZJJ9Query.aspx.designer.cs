namespace BraraRia.CableSalesQuote
{
    public partial class TZYZJJ9Query
    {
        protected global::System.Web.UI.WebControls.Table QueryTalbe;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel4;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxJGBID;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel14;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxCPMLID;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected global::BraraRia.N_CONTROL.gtTextBox txtXLXHID;
        protected global::System.Web.UI.WebControls.TableCell TableCell3;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkXLXHIDJQPP;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel11;
        protected global::BraraRia.N_CONTROL.gtTextBox txtXLGGID;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxDYDJID;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkYCLQDCXWSZ;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel16;
        protected global::BraraRia.N_CONTROL.gtTextBox txtCLYLZDDH;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected global::BraraRia.N_CONTROL.gtTextBox txtXLJGID;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel5;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtZXJMSDY;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel6;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtZXJMSXY;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel7;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtZXJMZDY;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel8;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtZXJMZXY;
    }
}
