namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_TLJInfo
    {
        protected global::System.Web.UI.WebControls.Table QuoteTable;
        protected global::BraraRia.N_CONTROL.gtToolButton btnQR;
        protected global::BraraRia.N_CONTROL.gtToolButton btnQX;
        protected global::BraraRia.N_CONTROL.gtLabel lblTJ;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTJ;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkZDTJ;
        protected global::BraraRia.N_CONTROL.gtLabel lblLJ;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtLJ;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkZDLJ;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected global::BraraRia.N_CONTROL.gtDateTimeTextBox datLJRQ;
        protected global::BraraRia.N_CONTROL.gtButton lblGetToday;
        protected global::BraraRia.N_CONTROL.gtLabel lblTodayTJ;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTodayTJ;
        protected global::BraraRia.N_CONTROL.gtLabel lblTodayLJ;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtTodayLJ;
        protected global::BraraRia.N_CONTROL.gtCheckBox chkQTCLQZXJ;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected global::BraraRia.N_CONTROL.gtTextBox txtTJWHSJ;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected global::BraraRia.N_CONTROL.gtTextBox txtLJWHSJ;
    }
}
