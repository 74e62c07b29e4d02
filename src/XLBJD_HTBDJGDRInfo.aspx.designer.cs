namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_HTBDJGDRInfo
    {
        protected global::System.Web.UI.WebControls.Table tbl1;
        protected global::BraraRia.N_CONTROL.gtToolButton btnQD;
        protected global::BraraRia.N_CONTROL.gtToolButton btnQX;
        protected global::BraraRia.N_CONTROL.gtLabel lblHTDJH;
        protected global::BraraRia.N_CONTROL.gtTextBox txtHTDJH;
        protected global::BraraRia.N_CONTROL.gtTextBox txtHTMC;
        protected global::System.Web.UI.WebControls.HiddenField txtBJDID;
    }
}
