namespace BraraRia.CableSalesQuote
{
    public partial class CLYL_FZZTCLYLList
    {
        protected global::BraraRia.N_CONTROL.gtPageControl Tab;
        protected global::BraraRia.N_CONTROL.gtPagePanel pagFZZTCLYL;
        protected global::System.Web.UI.UpdatePanel UPFZZTCLYL;
        protected global::BraraRia.N_CONTROL.gtAjaxGridView grdFZZTCLYL;
    }
}
