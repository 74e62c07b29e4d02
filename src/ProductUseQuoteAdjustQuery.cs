/*
 * Declares a named query whose only field, JGBID, is added in its constructor.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class ProductUseQuoteAdjustQuery: TBaseNamedQuery
	{
        public ProductUseQuoteAdjustQuery()
		{
            this.AddFieldDefs("JGBID", "调价表", false);
		}
	}
}
