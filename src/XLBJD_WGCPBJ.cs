/*
 * Maps an entity manager onto the XLXSBJDMX table of DBERP, with no members of its own.
 */
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using System.Web;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDMX", Umid = 100860000, IsWorkFlow = false, UseWhr = false, QuerySelSql = "")]
    public class XLBJD_WGCPBJ : EntityManager
    {

    }
}
