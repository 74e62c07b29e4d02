/*
 * Declares a named query with seven fields, each added in the constructor through AddFieldDefs as
 * a key with its Chinese display label, for cable model, spec and material lookups.
 */
using BraraRia.N_MODEL.Page;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class SalesQuoteQuery : TBaseNamedQuery
    {
        public SalesQuoteQuery() : base()
        {
            AddFieldDefs("XLXHID", "型号");
            AddFieldDefs("XLXHIDJQPP", "型号精确匹配");
            AddFieldDefs("XLGGID", "规格");
            AddFieldDefs("XLBZ", "标准");
            AddFieldDefs("DYDJ", "电压等级");
            AddFieldDefs("YS", "颜色");
            AddFieldDefs("WLID", "物料编码");
        }
    }
}
