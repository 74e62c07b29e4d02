/*
 * Declares the filter fields of a price factor query: a price table key registered with an extra
 * false argument, then sales region and conductor material, each with its display title.
 */
namespace BraraRia.CableSalesQuote
{
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using N_MODEL.Page;
    using N_MISPRO;
    using N_MISPRO.Utility;
    using N_MISPRO.Caching;
    using N_CONTROL;
    using N_CONTROL.Grid;

    public class PriceFactorQuery : TBaseNamedQuery
    {
        public PriceFactorQuery()
        {
            AddFieldDefs("JGBID", "调价表", false);
            AddFieldDefs("XSQYID", "销售区域");
            AddFieldDefs("DTCLID", "导体材料");
        }
    }
}
