namespace BraraRia.CableSalesQuote
{
    public partial class FreightPieceListPage
    {
        protected global::System.Web.UI.WebControls.Table CustomButton;
        protected global::BraraRia.N_CONTROL.gtToolButton btnAFDZP;
        protected global::BraraRia.N_CONTROL.gtToolButton btnQKZP;
        protected global::BraraRia.N_CONTROL.gtButton btnRefresh;
        protected global::BraraRia.N_CONTROL.gtLabel lblXSSX;
        protected global::BraraRia.N_CONTROL.gtLabel lblXSSXMH;
        protected global::BraraRia.N_CONTROL.gtTextBox txtQuoteProduct;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected global::BraraRia.N_CONTROL.gtTextBox txtFDYQ;
        protected global::BraraRia.N_CONTROL.gtLabel lblBJMS;
        protected global::BraraRia.N_CONTROL.gtNumTextBox txtBJMS;
        protected global::BraraRia.N_CONTROL.gtLabel lblDW_M;
        protected global::BraraRia.N_CONTROL.gtLabel lblTS;
        protected global::System.Web.UI.WebControls.HiddenField txtXLWJ;
        protected global::System.Web.UI.WebControls.HiddenField txtZXWQBS;
        protected global::System.Web.UI.WebControls.HiddenField txtZDZPCD;
        protected global::System.Web.UI.WebControls.HiddenField txtZXZPCD;
        protected global::System.Web.UI.WebControls.HiddenField txtDWZL;
        protected global::BraraRia.N_CONTROL.gtPageControl Tab;
        protected global::BraraRia.N_CONTROL.gtPagePanel YFJJZP;
        protected global::System.Web.UI.UpdatePanel UPYFJJZP;
        protected global::BraraRia.N_CONTROL.gtAjaxGridView QueryGrid;
    }
}
