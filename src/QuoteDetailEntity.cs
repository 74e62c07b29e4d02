/*
 * Maps an EntityManager onto table XLXSBJDMX in DBERP under module 100860046, with workflow,
 * UseWhr and attachments off, and adds no members.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    [TableMap(
    DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860046,
    IsWorkFlow = false,
    UseWhr = false,
    IsAttach = false
    )]
    public class QuoteDetailEntity : EntityManager //向导明细实体
    {
    }
}
