namespace BraraRia.CableSalesQuote
{
    public partial class CLHQQuery
    {
        protected global::System.Web.UI.WebControls.Table QueryTable;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected global::BraraRia.N_CONTROL.gtDateTimeTextBox datCKRQ;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected global::BraraRia.N_CONTROL.gtTextBox txtBJCLMC;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel8;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxBJHQ;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkCXByJGCZB;
        protected global::BraraRia.N_CONTROL.gtLabel lblXLXHID;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxXLXHID;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel6;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxDYDJID;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel4;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxJGCZB;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel5;
        protected global::BraraRia.N_CONTROL.gtTextBox txtJGCZBBBID;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkYLWLBXS;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel7;
        protected global::BraraRia.N_CONTROL.gtTextBox txtCGY;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel9;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxHQBDPL;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxPXFS;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkHQWS;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkXSTYCL;
    }
}
