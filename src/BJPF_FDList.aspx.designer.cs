namespace BraraRia.CableSalesQuote
{
    public partial class BJPF_FDList
    {
        protected global::System.Web.UI.WebControls.Table CustomButton;
        protected global::BraraRia.N_CONTROL.gtToolButton btnCalcByMaxLength;
        protected global::BraraRia.N_CONTROL.gtToolButton btnRecycleAllReels;
        protected global::BraraRia.N_CONTROL.gtButton btnRefresh;
        protected global::BraraRia.N_CONTROL.gtGridView ContentGrid;
        protected global::System.Web.UI.WebControls.HiddenField txtTJYZList;
    }
}
