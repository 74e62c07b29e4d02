/*
 * Binds table XLXSJGBYZZ4 in DBERP to the EntityManager framework with no column properties or SQL
 * text of its own, and its constructor does nothing.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBYZZ4", Umid = 100860047, IsWorkFlow = false, UseWhr = false)]
    public class CableFactorEntity : EntityManager
    {
        public CableFactorEntity()
        {
        }
    }
}
