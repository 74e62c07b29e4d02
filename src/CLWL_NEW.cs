/*
 * Maps table XLXSBJCLWL in DBERP to an entity manager that has no members of its own and works
 * through its TableMap attribute settings.
 */
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
 
namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJCLWL", Umid = 100860013, IsWorkFlow = false, UseWhr = false, IsAttach = false, QuerySelSql = "", EntitySelSql = "", UpdateSql = "", InsertSql = " ")]
    public class CLWL_NEW : EntityManager
    {
    }
}
