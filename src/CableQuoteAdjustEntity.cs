/*
 * Declares a named query entity with two fields, JGBID and TZLX, which the TZYZBJKQuery page uses.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class CableQuoteAdjustEntity : TBaseNamedQuery
    {
        public CableQuoteAdjustEntity()
        {
            AddFieldDefs("JGBID", "调价表", false);
            AddFieldDefs("TZLX", "特征类型");
        }
    }
}
