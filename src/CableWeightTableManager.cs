using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 结构尺重表实体信息
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLJGCZBML", Umid = 100860020, IsWorkFlow = false)]
    public class CableWeightTableManager : EntityManager { }
}
