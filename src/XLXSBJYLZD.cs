/*
 * Declares XLXSBJYLZD as an empty EntityManager subclass, mapped by TableMap to DBERP table
 * XLXSBJYLZD with only a delete statement.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    #region 实体独立，供其它程序集引用

    [TableMap(DB = "DBERP", DbTableName = "XLXSBJYLZD", Umid = 100860064,
        IsWorkFlow = true, QuerySelSql = "", EntitySelSql = "", UpdateSql = "",
        InsertSql = "", DeleteSql = @"delete from XLXSBJYLZD where XLXSBJYLZD_SQDH = :XLXSBJYLZD_SQDH",
        UseWhr = false)]
    public class XLXSBJYLZD : EntityManager
    {
    }
    #endregion
}
