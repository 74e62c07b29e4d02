/*
 * Maps the XLXSJGBPZJGB table in DBERP under Umid 100860036 to an entity that declares no members
 * and relies on EntityManager.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
namespace BraraRia.CableSalesQuote
{
    #region XLXSJGBPZJGB_EN

    [TableMap(Umid = 100860036, DB = "DBERP", DbTableName = "XLXSJGBPZJGB", IsWorkFlow = false, UseWhr = false)]
    public class PriceCatalogConfig : EntityManager
    {
    }
    #endregion
}
