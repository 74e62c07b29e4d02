using BraraRia.N_WORKFLOW.Client;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆报价单_主材物料选择 类
    /// </summary>
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJD", Umid = 100860000, IsWorkFlow = false, UseWhr = false, IsAttach = false, QuerySelSql = ""
        , EntitySelSql = "", UpdateSql = "", InsertSql = "", DeleteSql = "")]
    public class QuoteMainMaterialEntity : EntityManager
    {
    }
}
