/*
 * Binds an empty EntityManager subclass to table XLXSBJDMX in database DBERP, with workflow turned
 * off.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_MISPRO;
    using BraraRia.N_MODEL.Page;

    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860000, IsWorkFlow = false)]
    public class XLBJD_DREntity : EntityManager
    {
    }
}
