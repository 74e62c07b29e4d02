namespace BraraRia.CableSalesQuote
{
    public partial class CXBJD_PLSZXDXHInfo
    {
        protected global::System.Web.UI.WebControls.Table tbl1;
        protected global::BraraRia.N_CONTROL.gtToolButton btnQR;
        protected global::BraraRia.N_CONTROL.gtToolButton btnQX;
        protected global::BraraRia.N_CONTROL.gtLabel lblCPBJ;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxSZFW;
        protected global::BraraRia.N_CONTROL.gtLabel lblXDXH;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxXDXH;
        protected global::System.Web.UI.WebControls.HiddenField txtBJDID;
        protected global::System.Web.UI.WebControls.HiddenField txtInfo;
    }
}
