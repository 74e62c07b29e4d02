namespace BraraRia.CableSalesQuote
{
    public partial class JGBML_BJJGBList
    {
        protected global::System.Web.UI.WebControls.Table CustomButton;
        protected global::BraraRia.N_CONTROL.gtToolButton btnIns;
        protected global::BraraRia.N_CONTROL.gtButton btnRefresh;
        protected global::BraraRia.N_CONTROL.gtGridView ContentGrid;
    }
}
