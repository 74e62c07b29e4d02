namespace BraraRia.CableSalesQuote
{
    public partial class JGBML_SelJGBList
    {
        protected global::BraraRia.N_CONTROL.gtGridView ContentGrid;
    }
}
