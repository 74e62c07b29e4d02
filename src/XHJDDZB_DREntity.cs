/*
 * Declares an entity mapped through TableMap to table XLXSJGBXHDZB in DBERP, without workflow;
 * everything else comes from EntityManager.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_PUBLIC.Data;
namespace BraraRia.CableSalesQuote
{
    [TableMap(
        Umid = 100860038,
        DB = "DBERP",
        DbTableName = "XLXSJGBXHDZB",
        IsWorkFlow = false,
        UseWhr = false
        )]
    public class XHJDDZB_DREntity : EntityManager
    {
        public XHJDDZB_DREntity()
        { 
        }
    }
}
