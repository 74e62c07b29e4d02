/*
 * Binds an EntityManager subclass to table XLJGCZBLM in DBERP under Umid 100860020; it declares no
 * columns or SQL.
 */
using BraraRia.N_MODEL.Page;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW.Proxy;

namespace BraraRia.CableSalesQuote
{
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLJGCZBLM", Umid = 100860020, IsWorkFlow = false, UseWhr = false)]
    public class JGCZB_TZBJCLEntity : EntityManager
    {
        public JGCZB_TZBJCLEntity()
        {
        }

        

    }
}
