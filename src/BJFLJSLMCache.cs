/*
 * Reads five columns from every row of XLXSBJFLJSLM in the DBERP database when the base class
 * calls this FillData override. The rows go into CategoryTable, and CategoryViewByCategoryId
 * exposes the same rows sorted on XLXSBJFLJSLM_BJFLID so that lookups by that column can use the
 * view's sort. If the query returns no table, both fields keep their earlier values.
 */
using BraraRia.N_MISPROAS.Caching;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using System.Data;

namespace BraraRia.CableSalesQuote
{
    class BJFLJSLMCache : DbDataCacheBase
    {
        public DataTable CategoryTable;
        public DataView CategoryViewByCategoryId;

        public BJFLJSLMCache() : base("DBERP", "N_XLXSBJ_XLXSBJFLJSLM", "XLXSBJFLJSLM")
        {
        }
        protected override void FillData(string subKey)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlH = new SqlBuilder(db);
            sqlH.Clear();
            sqlH.Add("select XLXSBJFLJSLM_BJFLID,XLXSBJFLJSLM_JSLX,XLXSBJFLJSLM_LMLX,XLXSBJFLJSLM_LMID,XLXSBJFLJSLM_YCBZ");
            sqlH.Add(" from XLXSBJFLJSLM ");
            sqlH.Add(" where 1=1 ");
            sqlH.ClassId = "N_XLXSBJ.BJFLJSLMCache";
            sqlH.SqlId = "FillData_1";
            DataSet dsH = db.OpenDataSet(sqlH);
            if (dsH.Tables.Count > 0)
            {
                this.CategoryTable = dsH.Tables[0];
                this.CategoryViewByCategoryId = new DataView(CategoryTable, "", "XLXSBJFLJSLM_BJFLID", DataViewRowState.CurrentRows);
            }
           
        }
    }
}
