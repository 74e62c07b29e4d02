namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_MODEL.Page;

    /// <summary>
    /// 线缆自重尺重页面数据模型
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLJGCZBNR",UseWhr=false,
        Umid = 100860020,  IsWorkFlow = false//IsWorkFlow：不在流程中
        )]
    public class PriceSplitEntity :  EntityManager
    {
    }

}
