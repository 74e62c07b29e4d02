/*
 * Reads the price and amount columns of one quote line from XLXSBJDMX. GetQuoteDetailDataSet opens
 * the DBERP database, builds a select filtered by quote id and line number, and returns the opened
 * DataSet to the caller.
 */
using System.Text;using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using System.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Entity;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJD", Umid = 100860000, IsWorkFlow = false, UseWhr = false, QuerySelSql = "")]
    public class QuoteLinePriceEntity : EntityManager
    {
        /// <summary>
        /// 取价格表 ds
        /// </summary>
        /// <param name="sGLBJDID">报价单号</param>
        /// <param name="sXH">序号</param>
        /// <returns></returns>
        public DataSet GetQuoteDetailDataSet(string sGLBJDID, string sXH)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Clear();
            sql.Add(" select XLXSBJDMX_BJDID,XLXSBJDMX_XH,  ");
            sql.Add(" XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSBJDMX_JGBBJ,XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ,XLXSBJDMX_TZQBJJE,XLXSBJDMX_TZBJJE,XLXSBJDMX_BJJE,XLXSBJDMX_JGBJJ,XLXSBJDMX_CLCB,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_CLZL,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCBJCL ");
            sql.Add(" from XLXSBJDMX ");
            sql.Add(" where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_XH=:XLXSBJDMX_XH ");
            // The where clause fixes both BJDID and XH, so this ordering only applies among rows
            // that share one BJDID and XH pair.
            sql.Add(" order by XLXSBJDMX_XH ");
            // The two values are bound as named parameters, assigned after the text that names
            // them, rather than spliced into the SQL.
            sql.ParamByName("XLXSBJDMX_BJDID").Value = sGLBJDID;
            sql.ParamByName("XLXSBJDMX_XH").Value = sXH;
            DataSet dsResult = db.OpenDataSet(sql);
           
            return dsResult;
        }

    }

}
