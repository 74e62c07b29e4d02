/*
 * An entity with no members of its own, mapped by TableMap to table XLXSCLHQFD in DBERP under
 * module 100860036, with IsWorkFlow and UseWhr off.
 */
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BraraRia.N_WORKFLOW;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSCLHQFD", Umid = 100860036, IsWorkFlow = false, UseWhr = false)]
    public class PriceCatalogEntity : EntityManager
    {
    }
}
