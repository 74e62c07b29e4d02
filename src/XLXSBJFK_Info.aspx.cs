/*
 * Declares an entity with an empty body that maps the DBERP table XLXSBJD under Umid 100860134, so
 * all its behaviour comes from the TableMap settings and EntityManager.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_RELATION;
using System.Web.UI.HtmlControls;
using BraraRia.N_COMPRESS;
using BraraRia.N_WORKFLOW;
using Newtonsoft.Json.Linq;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB="DBERP", DbTableName="XLXSBJD", Umid=100860134, IsWorkFlow=false, UseWhr=false, QuerySelSql="")]
    public class QuotePaymentStats:EntityManager
    {
    }
}
