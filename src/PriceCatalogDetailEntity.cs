/*
 * Maps the XLXSJGBMX table in DBERP onto EntityManager through the TableMap attribute, adding no
 * members of its own.
 */
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBMX", Umid = 100860009, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class PriceCatalogDetailEntity : EntityManager
    {
        public PriceCatalogDetailEntity() { }
    }
}
