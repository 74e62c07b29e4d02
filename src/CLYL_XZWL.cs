using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 实体类 CLYL_XZWL。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "WL", Umid = 100860014, IsWorkFlow = false, UseWhr = false, IsAttach = false)]
    public class CLYL_XZWL : EntityManager
    {
        
    }
}
