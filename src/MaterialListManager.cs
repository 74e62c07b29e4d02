/*
 * Declares an entity manager mapped by attribute to table XLXSCLQD in DBERP, adding no members of
 * its own.
 */
using System.Web;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_WORKFLOW;   //导入工作流类库

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSCLQD", Umid = 100860000, UseWhr = false, IsWorkFlow = false)]
    public class MaterialListManager : EntityManager
    {
    }
}
