/*
 * Named query header that registers three field definitions, BJFLID, KH and XM, each with its
 * caption, when constructed.
 */
using BraraRia.N_MODEL.Page;
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 销量销售报价单_比对表查询头视图
    /// </summary>
    public class QuoteComparisonQuery : TBaseNamedQuery
    {
        public QuoteComparisonQuery()
        {
            AddFieldDefs("BJFLID", "报价分类");
            AddFieldDefs("KH", "客户");
            AddFieldDefs("XM", "项目");

        }
    }
}
