/*
 * Named query type with no members beyond its base constructor.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class QuoteStandardQuery : TBaseNamedQuery
    {
        public QuoteStandardQuery() : base() { }
    }
}
