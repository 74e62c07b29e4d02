namespace BraraRia.CableSalesQuote
{
    public partial class CLWLQuery
    {
        protected global::System.Web.UI.WebControls.Table QueryTable;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel3;

        protected global::BraraRia.N_CONTROL.gtComboBox MaterialComboBox;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;

        protected global::BraraRia.N_CONTROL.gtTextBox txtWLID;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;

        protected global::BraraRia.N_CONTROL.gtTextBox MaterialNameBox;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel4;

        protected global::BraraRia.N_CONTROL.gtTextBox SpecBox;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel5;

        protected global::BraraRia.N_CONTROL.gtTextBox txtTH;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel6;

        protected global::BraraRia.N_CONTROL.gtTextBox GradeBox;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel7;

        protected global::BraraRia.N_CONTROL.gtComboBox DerivedStatusComboBox;
    }
}
