namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_WBBJDMX_DYDJTHInfo
    {
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected global::BraraRia.N_CONTROL.gtTextBox txtWBDYDJID;
        protected global::BraraRia.N_CONTROL.gtTextBox txtOLDWBDYDJID;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxDYDJID;
        protected global::BraraRia.N_CONTROL.gtTextBox txtOLDDYDJID;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel12;
        protected global::BraraRia.N_CONTROL.gtTextBox txtWHR;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel13;
        protected global::BraraRia.N_CONTROL.gtDateTime datWHSJ;
        protected global::System.Web.UI.WebControls.HiddenField txtWHRID;
    }
}
