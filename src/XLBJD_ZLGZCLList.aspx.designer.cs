using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_ZLGZCLList
    {
        protected gtGridView ContentGrid;
    }
}
