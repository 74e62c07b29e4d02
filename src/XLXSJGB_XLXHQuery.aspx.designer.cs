namespace BraraRia.CableSalesQuote
{
    public partial class CablePriceQuery
    {
        protected global::System.Web.UI.WebControls.Table QueryTalbe;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;

        protected global::BraraRia.N_CONTROL.gtComboBox cbxXSFS;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel19;

        protected global::BraraRia.N_CONTROL.gtComboBox cbxFL;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel9;

        protected global::BraraRia.N_CONTROL.gtComboBox cbxJGB;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel4;

        protected global::BraraRia.N_CONTROL.gtCheckedDropDownList cbxXH;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;

        protected global::BraraRia.N_CONTROL.gtComboBox cbxBZ;

        protected global::BraraRia.N_CONTROL.gtLabel GtLabel3;

        protected global::BraraRia.N_CONTROL.gtComboBox cbxDYDJ;

        protected global::BraraRia.N_CONTROL.gtCheckBox chkHSBJ;
    }
}
