/*
 * Query entity with a single field, CLQDTX, and its caption; TZYZJJQuery uses it as its query
 * entity.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    public class CablePriceFactorQuery : TBaseNamedQuery
    {
        public CablePriceFactorQuery()
            : base()
        {
            AddFieldDefs("CLQDTX", "调价表未涵盖已有材料清单提醒");

        }
    }
}
