/*
 * Entity for table XLXSBJYLZDMX in DBERP, under module 100860097 (the id BJCPXDQuery uses), with
 * IsWorkFlow and UseWhr off. All behaviour comes from EntityManager and the TableMap attribute.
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
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Page;
using BraraRia.N_WORKFLOW.Page;
namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJYLZDMX", Umid = 100860097, IsWorkFlow = false, UseWhr = false)]
    public class BJCPXD_DR : EntityManager
    {
        public BJCPXD_DR() : base()
        {

        }
    }
}
