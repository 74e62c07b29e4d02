/*
 * Declares a named query whose constructor registers twelve fields with the base query, each given
 * as a short code and a Chinese display label.
 */
using System.Web;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 物料行情_M
    /// </summary>
    public class ItemMarketPriceQuery : TBaseNamedQuery
    {
        public ItemMarketPriceQuery()
        {
            // Only this reference-date field passes false as a third argument; every other field
            // omits it.
            AddFieldDefs("CKRQ", "参考日期", false);
            AddFieldDefs("BJCLID", "报价材料编码");
            AddFieldDefs("BJCLMC", "报价材料名称");
            AddFieldDefs("BJCL", "报价材料");
            AddFieldDefs("WLID", "物料编码");
            AddFieldDefs("WLMC", "物料名称");
            AddFieldDefs("GGXH", "规格型号");
            AddFieldDefs("TH", "图号");
            AddFieldDefs("CZ", "材质");
            AddFieldDefs("PSQK", "派生情况");
            AddFieldDefs("HQWS", "行情未设");
            AddFieldDefs("XSTYCL", "显示停用材料");
        }
    }
}
