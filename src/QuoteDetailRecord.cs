using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 实体类 QuoteDetailRecord。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLWBBJDMX", Umid = 100860043, IsWorkFlow = false, IsAttach = false)]
    public class QuoteDetailRecord : EntityManager
    {
    
    }
}
