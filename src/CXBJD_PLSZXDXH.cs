/*
 * Binds an empty entity manager to table XLXSBJDMX in database DBERP, with workflow, attachments
 * and UseWhr switched off.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP",
    DbTableName = "XLXSBJDMX",
    Umid = 100860046, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class CXBJD_PLSZXDXH : EntityManager
    {
        public CXBJD_PLSZXDXH()
        {

        }

    }


}
