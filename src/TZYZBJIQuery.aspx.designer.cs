namespace BraraRia.CableSalesQuote
{
    public partial class TZYZBJIQuery
    {
        protected global::System.Web.UI.WebControls.Table QueryTalbe;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel4;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxJGBID;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxGYFLBM;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxDYDJID;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel12;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxDTLX;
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
