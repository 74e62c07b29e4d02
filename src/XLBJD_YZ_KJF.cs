/*
 * Entity manager with an empty body that maps XLXSBJDMX in DBERP under UMID 100860000 with UseWhr
 * off, so all behaviour comes from EntityManager.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.CableSalesQuote;


namespace BraraRia.CableSalesQuote
{
    [TableMap(Umid = 100860000, DB = "DBERP", DbTableName = "XLXSBJDMX", IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class XLBJD_YZ_KJF : EntityManager
    {
    }
}
