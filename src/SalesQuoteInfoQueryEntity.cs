/*
 * Named query that registers one field definition, XM, with its caption when constructed.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class SalesQuoteInfoQueryEntity : TBaseNamedQuery
    {
        public SalesQuoteInfoQueryEntity()
        {
            AddFieldDefs("XM", "项目");
        }
    }
}
