/*
 * Maps an entity class to the XLJGCZBNR table of the DBERP database through the TableMap
 * attribute, with workflow, attachments and UseWhr switched off. The class adds no members of its
 * own, so its behavior comes from EntityManager.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Info.WriteData;
using BraraRia.N_MODEL.Info.SQLBuilder;
using BraraRia.N_MODEL.Info.FieldValue;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Acl;
using BraraRia.N_WORKFLOW.Engine;
namespace BraraRia.CableSalesQuote
{
    [BraraRia.N_MODEL.Page.TableMap(DB = "DBERP", DbTableName = "XLJGCZBNR", Umid = 100860013, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class StructureSizeEntity : EntityManager
    {
        public StructureSizeEntity()
        {
        }
    }
}
