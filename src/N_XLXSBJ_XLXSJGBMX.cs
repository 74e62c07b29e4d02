/*
 * Binds an entity with no columns declared in the class to table XLXSJGBMX in DBERP, and defines a
 * named query whose constructor registers twelve fields, each pairing a column name with a display
 * caption.
 */
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBMX", Umid = 100860091, UseWhr = false, IsWorkFlow = false)]
    public class PriceCompareEntity : EntityManager
    {

    }

    public class PriceCompareQuery : TBaseNamedQuery
    {
        public PriceCompareQuery()
        {
            // The first five definitions pass false as a third argument; the seven from XLXHID on
            // leave it out and take the method's default.
            base.AddFieldDefs("MXBH", "分类",false);
            base.AddFieldDefs("YSJGB", "原始价格表", false);
            base.AddFieldDefs("BDJGB", "比对价格表", false);
            base.AddFieldDefs("BDJGLX", "比对价格", false);
            base.AddFieldDefs("BDGS", "比对公式", false);
            base.AddFieldDefs("XLXHID", "型号");
            base.AddFieldDefs("XLXHIDJQPP", "型号精确匹配");
            base.AddFieldDefs("XLGGID", "规格");
            base.AddFieldDefs("XLGGIDJQPP", "规格精确匹配");
            base.AddFieldDefs("ST", "标准");
            base.AddFieldDefs("DYDJ", "电压等级");
            base.AddFieldDefs("PXFS", "排序方式");
        }
    }
}
