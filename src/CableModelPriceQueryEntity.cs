/*
 * Declares seven named query fields with captions. FL, JGB, XSFS and HSBJ receive false as a third
 * argument, while XH, BZ and DYDJ use the two-argument form.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    public class CableModelPriceQueryEntity : TBaseNamedQuery
    {
        public CableModelPriceQueryEntity()
        {
            AddFieldDefs("FL", "分类", false);
            AddFieldDefs("JGB", "价格表", false);
            AddFieldDefs("XSFS", "显示方式", false);

            AddFieldDefs("XH", "型号");
            AddFieldDefs("BZ", "标准");
            AddFieldDefs("DYDJ", "电压等级");
            AddFieldDefs("HSBJ", "含税表价", false);
        }
    }
}
