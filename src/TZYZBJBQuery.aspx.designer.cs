namespace BraraRia.CableSalesQuote
{
    public partial class SalesUnitQuoteQuery
    {
        protected global::System.Web.UI.WebControls.Table QueryTalbe;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel4;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxJGBID;
    }
}
