/*
 * Registers five named-query fields with their titles: lower and upper limits of product outer
 * diameter and of quote quantity, then a reel material id.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL.Page;
using BraraRia.N_WORKFLOW.Base;
namespace BraraRia.CableSalesQuote
{
    public class ProductSizeQuantityRangeQuery : TBaseNamedQuery
    {
        public ProductSizeQuantityRangeQuery()
            : base()
        {
            AddFieldDefs("CPWJXX", "产品外径下限");
            AddFieldDefs("CPWJSX", "产品外径上限");
            AddFieldDefs("BJSLXX", "报价数量下限");
            AddFieldDefs("BJSLSX", "报价数量上限");
            AddFieldDefs("PJWLID", "盘具物料ID");
        }
    }
}
