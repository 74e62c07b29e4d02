/*
 * Registers three query fields, JGBID, CPML and XLGG, with the TBaseNamedQuery base when
 * constructed; only JGBID is passed an extra false argument.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 调价表查询 类
    /// </summary>
    public class CatalogSpecPriceAdjustQuery : TBaseNamedQuery
    {
        /// <summary>
        /// 构造
        /// </summary>
        public CatalogSpecPriceAdjustQuery() 
        {
            base.AddFieldDefs("JGBID", "调价表", false);
            base.AddFieldDefs("CPML", "产品目录");
            base.AddFieldDefs("XLGG", "线缆规格");
        }
    }
}
