namespace BraraRia.CableSalesQuote
{
    public partial class PriceCatalogQuoteGroupPage
    {
        protected global::System.Web.UI.WebControls.Table tblToolButton;

        protected global::System.Web.UI.WebControls.TableRow TableRow1;

        protected global::BraraRia.N_CONTROL.gtToolButton DeriveCatalogButton;

        protected global::BraraRia.N_CONTROL.gtToolButton ReferenceCatalogButton;

        protected global::BraraRia.N_CONTROL.gtToolButton MaterialQuoteAdjustButton;

        protected global::BraraRia.N_CONTROL.gtButton btnRefresh;

        protected global::BraraRia.N_CONTROL.gtGridView QuoteGroupGrid;
    }
}
