namespace BraraRia.CableSalesQuote
{
    public partial class TJYZJDKCYZInfo
    {
        protected global::System.Web.UI.WebControls.Table ParamTable;
        protected global::BraraRia.N_CONTROL.gtToolButton btnTJYZJDKCB;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected global::BraraRia.N_CONTROL.gtTextBox txtYZID;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel7;
        protected global::BraraRia.N_CONTROL.gtTextBox txtYZMC;
        protected global::BraraRia.N_CONTROL.gtLabel lblJJFS;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxTJYZID;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxJJFS;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel11;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxYZZJDKCJSFS;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel5;
        protected global::BraraRia.N_CONTROL.gtTextBox txtWHR;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel6;
        protected global::BraraRia.N_CONTROL.gtDateTime datWHSJ;
        protected global::System.Web.UI.WebControls.HiddenField txtWHRID;
        protected global::System.Web.UI.WebControls.HiddenField txtMXBH;
    }
}
