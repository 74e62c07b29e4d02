/*
 * Named query definition with two fields: JGBID, titled as the price-adjustment table, and CPTX,
 * titled as product feature. Only JGBID passes false as the third argument.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_PUBLIC ;
using BraraRia.N_MISPRO.Data ;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// ProductFeatureAdjustmentQuery
    /// </summary>
    public class ProductFeatureAdjustmentQuery : TBaseNamedQuery
    {
        public ProductFeatureAdjustmentQuery()
        {
            AddFieldDefs("JGBID", "调价表", false);
            AddFieldDefs("CPTX", "产品特性");
        }
    }
}
