/*
 * Maps table XLXSJGBMX for the quote export under Umid 100860001; the TableMap gives no SQL
 * strings, and the class adds no columns or logic.
 */
using System.Data.SqlClient;

using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    #region 报价单报价信息

    /// <summary>
    /// 报价单导出
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBMX", Umid = 100860001, IsWorkFlow = false, UseWhr = false, IsAttach = false)]
    public class CableStructureDetail : EntityManager
    {
        public CableStructureDetail()
        {
        }
    }
    #endregion
}
