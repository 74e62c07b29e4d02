/*
 * A named query with two fields, CPWLML and ZSBZ, each given a display caption.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class MaterialUsageQuery : TBaseNamedQuery
    {
        public MaterialUsageQuery()
        {
            AddFieldDefs("CPWLML", "产品物料目录");
            AddFieldDefs("ZSBZ", "展示标志");
        }
    }
}
