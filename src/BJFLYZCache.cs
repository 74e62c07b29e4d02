/*
 * Caches all XLXSBJFLYZ rows from DBERP as XLXSBJFLYZ_BJFLID and XLXSBJFLYZ_YZID pairs: a public
 * table plus a view sorted by XLXSBJFLYZ_BJFLID. FillData overrides the base cache's fill step and
 * is the only code here that sets either field.
 */
using System.Data.SqlClient;
using BraraRia.N_CONTROL;
using System.Data;

using BraraRia.N_MISPROAS.Caching;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 缓冲数据
    /// </summary>
    class BJFLYZCache : DbDataCacheBase
    {
        public DataTable ClassYzLinkTable = null;
        /// <summary>
        /// Both fields stay null until FillData receives a result table.
        /// </summary>
        public DataView ClassYzLinkSortView = null;

        public BJFLYZCache()
            : base("DBERP", "N_XLXSBJ_XLXSBJFLYZ", "XLXSBJFLYZ")
        {

        }

        protected override void FillData(string subKey)
        {

            TDatabase server = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder sql = new SqlBuilder(server);
            sql.Clear();
            sql.Add(@"select XLXSBJFLYZ_BJFLID,XLXSBJFLYZ_YZID ");
            sql.Add(" from XLXSBJFLYZ ");
            // 1=1 adds no filter, so subKey is ignored and the whole table is loaded.
            sql.Add(" where 1=1 ");
            sql.ClassId = "N_XLXSBJ.BJFLYZCache";
            sql.SqlId = "FillData_1";
            DataSet dsData = server.OpenDataSet(sql);

            if (dsData.Tables.Count > 0)
            {
                ClassYzLinkTable = dsData.Tables[0];

                //表的索引
                ClassYzLinkSortView = new DataView(ClassYzLinkTable, "", "XLXSBJFLYZ_BJFLID", DataViewRowState.CurrentRows);
            }
        }
    }


}
