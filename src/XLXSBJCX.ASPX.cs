/*
 * Declares an EntityManager subclass with no members of its own. Its behavior comes from the base
 * class and the TableMapAttribute settings, which name table XLXSBJDMX in database DBERP.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MODEL.Page;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace BraraRia.CableSalesQuote
{
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860069, IsWorkFlow = false, UseWhr = false, QuerySelSql = "")]
    public class XLXSBJCX : EntityManager
    {


    }
}
