namespace BraraRia.CableSalesQuote
{
    public partial class TZYZBJ_ACPWJBJSLTPFList
    {
        protected global::BraraRia.N_CONTROL.gtGridView grdContentGrid;
    }
}
