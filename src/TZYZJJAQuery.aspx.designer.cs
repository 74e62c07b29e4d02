namespace BraraRia.CableSalesQuote
{
    public partial class TZYZJJAQuery
    {
        protected global::System.Web.UI.WebControls.Table QueryTalbe;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel4;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxJGBID;
        protected global::BraraRia.N_CONTROL.gtLabel lblCPML;
        protected global::BraraRia.N_CONTROL.gtTextBox txtCPML;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel12;
        protected global::BraraRia.N_CONTROL.gtTextBox GtTextBox1;
    }
}
