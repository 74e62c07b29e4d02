/*
 * Maps the DBERP table XLXSJGBYZZ4 to an entity manager for module 100860047, with IsWorkFlow and
 * UseWhr both off.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 主表实体映射类
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBYZZ4", Umid = 100860047, IsWorkFlow = false, UseWhr = false)]
    public class BatchQuoteSettingManager : EntityManager
    {
        public BatchQuoteSettingManager() { }
    }
}
