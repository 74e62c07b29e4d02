/*
 * Defines the query fields for the price-table query page, with a single field, JGBID.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.NotEntity;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 价格表-材料汇率调整--查询
    /// </summary>
    public class PriceTableQuery : TBaseNamedQuery
    {
        /// <summary>
        /// Registers JGBID, with its caption, as the only field of this query.
        /// </summary>
        public PriceTableQuery()
        {
            AddFieldDefs("JGBID", "价格表");
        }
    }
}
