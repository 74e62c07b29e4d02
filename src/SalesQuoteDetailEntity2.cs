/*
 * Binds EntityManager behaviour to the XLXSBJDMX table of the DBERP database through its TableMap
 * attribute, with module id 100860000 and workflow off; it adds no members of its own.
 */
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860000, IsWorkFlow = false)]
    public class SalesQuoteDetailEntity2 : EntityManager
    {
        #region 构造函数 
        public SalesQuoteDetailEntity2()
        {
        }
        #endregion
    }
}
