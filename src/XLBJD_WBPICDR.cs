/*
 * Binds an entity with no declared columns to table XLWBBJDML in DBERP, with UseWhr and IsWorkFlow
 * both off.
 */
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLWBBJDML", Umid = 100860053, UseWhr = false , IsWorkFlow = false)]
    public class XLBJD_WBPICDR : EntityManager
    {
    }
}
