/*
 * Named query that registers six field keys, each with a display label, through AddFieldDefs in
 * its constructor.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class QuoteMaterialQuery : TBaseNamedQuery
    {
        public QuoteMaterialQuery()
        {
            AddFieldDefs("BJCLID", "报价材料编码");
            AddFieldDefs("BJCLMC", "报价材料名称");
            AddFieldDefs("BJCL", "报价材料");
            AddFieldDefs("JGCZBLMUsed", "与尺重表栏目关联");
            AddFieldDefs("WQR", "未确认");
            AddFieldDefs("PXFS", "排序方式");
        }
    }
}
