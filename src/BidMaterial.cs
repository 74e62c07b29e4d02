/*
 * Declares an entity manager with no members of its own, bound by its TableMap attribute to table
 * XLXSBJCL in DBERP under Umid 100860003, without workflow.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_MISPRO;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MISPRO.FlowData;
    using BraraRia.N_MISPRO.TableCache;
    using BraraRia.N_MISPRO.Utility;
    using BraraRia.N_MISPRO.Web;
    using BraraRia.N_MISPRO.WorkFlowManage;
    using BraraRia.N_MODEL.Page;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    [TableMap(DB="DBERP", DbTableName="XLXSBJCL", Umid=100860003, IsWorkFlow=false)]
    public class BidMaterial : EntityManager
    {
        public BidMaterial()
        {
        }
    }
}
