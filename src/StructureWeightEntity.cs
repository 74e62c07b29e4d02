using BraraRia.N_MODEL.Page;
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价体结构尺重(StructureWeightEntity) 数据表容器层处理
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSCLQD", Umid = 100860001, UseWhr = false, IsWorkFlow = false)]
    public class StructureWeightEntity : EntityManager
    {
    }
}
