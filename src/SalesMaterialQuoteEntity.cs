/*
 * Maps the XLXSCLQD table in DBERP under module 100860044, with no SQL statements, UseWhr off and
 * an empty constructor.
 */
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 表名：XLXSCLQD
    /// 模块编码：Q100860044
    /// </summary>
    [TableMapAttribute(DB = "DBERP",
        DbTableName = "XLXSCLQD", Umid = 100860044,
        IsWorkFlow = false, IsAttach = false, UseWhr = false)]
    public class SalesMaterialQuoteEntity : EntityManager
    {

        public SalesMaterialQuoteEntity()
        {
        }
    }
}
