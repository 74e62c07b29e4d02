namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_JGBYZInfo
    {
        protected global::System.Web.UI.WebControls.Table tbl1;
        protected global::BraraRia.N_CONTROL.gtToolButton btnQD;
        protected global::BraraRia.N_CONTROL.gtToolButton btnQX;
        protected global::BraraRia.N_CONTROL.gtLabel lblSZFW;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxSZFW;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow tr2;
        protected global::BraraRia.N_CONTROL.gtLabel lblYZID;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtYZZ;
    }
}
