namespace BraraRia.CableSalesQuote
{
    public partial class XLJGB_PLSZList
    {
        protected global::System.Web.UI.WebControls.Table CustomButton;
        protected global::BraraRia.N_CONTROL.gtButton btnRefresh;
        protected global::BraraRia.N_CONTROL.gtPageControl Tab;
        protected global::BraraRia.N_CONTROL.gtPagePanel FactorPagePanel;
        protected global::System.Web.UI.UpdatePanel UPSHD;
        protected global::BraraRia.N_CONTROL.gtAjaxGridView FactorGrid;
        protected global::System.Web.UI.WebControls.HiddenField XlxHiddenField;
        protected global::System.Web.UI.WebControls.HiddenField DydjHiddenField;
        protected global::System.Web.UI.WebControls.HiddenField ConfirmStatusHiddenField;
    }
}
