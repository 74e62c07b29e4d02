using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 表[XLXSBJYFJZQJ] 业务代码类	
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJYFJZQJ", Umid = 100860071, IsWorkFlow = false, IsAttach = false,
        QuerySelSql =
            @" ",
        EntitySelSql =
            @" ",
        UpdateSql =
            @" ",
        InsertSql =
            @" ",
        DeleteSql =
            @" ")]
    public class WeightZoneView : EntityManager
    {
    }
}
