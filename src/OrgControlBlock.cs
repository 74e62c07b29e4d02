/*
 * An empty entity type mapped to table XLJGCZBLM, with an empty select statement and UseWhr turned
 * off.
 */
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLJGCZBLM", Umid = 100860020, IsWorkFlow = false, IsAttach = false,
        UseWhr = false,
        //作为select 操作语句
        QuerySelSql = "")]
    public class OrgControlBlock : EntityManager
    {
    }
}
