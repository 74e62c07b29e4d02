/*
 * Declares no members of its own; its behaviour comes from EntityManager and the TableMap
 * attribute, which binds it to table XLXSBJDYZZ7 in DBERP with workflow disabled.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Common;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;


namespace BraraRia.CableSalesQuote
{
    [TableMap(Umid = 100860031, DB = "DBERP", DbTableName = "XLXSBJDYZZ7", IsWorkFlow = false, UseWhr = false)]
    public class WeightSurchargeEntityManager : EntityManager
    {
    }
}
