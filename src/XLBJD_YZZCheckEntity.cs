/*
 * Maps the XLXSBJD table in DBERP to an EntityManager subclass; all its behaviour comes from the
 * base class.
 */
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJD", Umid = 100860000, IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class XLBJD_YZZCheckEntity : EntityManager
    {
        public XLBJD_YZZCheckEntity()
        {
        }

    }
}
