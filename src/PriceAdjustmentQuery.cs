/*
 * Named query holding a single field, JGBID, registered with a label and a third argument of
 * false.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class PriceAdjustmentQuery : TBaseNamedQuery
    {
        public PriceAdjustmentQuery()
        {
            AddFieldDefs("JGBID", "调价表", false);
        }
    }
}  
