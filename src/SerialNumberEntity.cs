/*
 * Binds table XLXHB in database DBERP through TableMap with every SQL string empty, and adds no
 * columns or behaviour beyond EntityManager.
 */
using System.Web;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 名显型号实体类
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXHB", Umid = 100860000, IsWorkFlow = false, UseWhr = false, IsAttach = false, QuerySelSql = "",
            EntitySelSql = "", UpdateSql = "", InsertSql = " ")]
    public class SerialNumberEntity : EntityManager
    {
        public SerialNumberEntity()
        {
        }
    }
}
