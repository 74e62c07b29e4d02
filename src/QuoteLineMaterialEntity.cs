/*
 * Maps the quote line-detail table XLWBBJDMX in DBERP to an entity, with workflow turned off.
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
    /// <summary>
    /// Unlike the material-request entity, attachments and UseWhr are left at the attribute's
    /// defaults here.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLWBBJDMX", Umid = 100860043, IsWorkFlow = false)]
    public class QuoteLineMaterialEntity : EntityManager
    {
        public QuoteLineMaterialEntity()
        {        
        }
    }
}
