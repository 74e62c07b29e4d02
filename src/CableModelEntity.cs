/*
 * Binds the edit page's UMID 100860043 to table XLWBBJDMX in DBERP, workflow off. It adds no
 * members.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    [TableMap(
        DB = "DBERP",
        DbTableName = "XLWBBJDMX",
        Umid = 100860043,
        IsWorkFlow = false
        )]
    public class CableModelEntity : EntityManager
    {
        public CableModelEntity()
        {
        }
    }
}
