/*
 * Caches the rows of the XLXSBJKZXXSZ table, keyed through the base-class names passed in the
 * constructor. When the base class asks for a refill, FillData loads every row and stores the
 * result in ControlSettingsData for callers to read.
 */
using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Log;
using BraraRia.N_MISPROAS.Caching;
using BraraRia.N_MISPROAS.KF;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    internal class KZXXCache : DbDataCacheBase
    {
        public DataSet ControlSettingsData;

        public KZXXCache()
            : base("DBERP", "N_XLXSBJ_XLXSBJKZXXSZ", "XLXSBJKZXXSZ")
        {
        }

        /// <summary>
        /// subKey is ignored, so every refill loads the whole table. The order is
        /// XLXSBJKZXXSZ_BJSX, then XLXSBJKZXXSZ_BH, and a null BT becomes 'N'.
        /// </summary>
        protected override void FillData(string subKey)
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder sql = new SqlBuilder(DB);
            sql.Clear();
            sql.Add("select XLXSBJKZXXSZ_MC, XLXSBJKZXXSZ_SJLX, XLXSBJKZXXSZ_DYZD, isnull(XLXSBJKZXXSZ_BT,'N') as BT, XLXSBJKZXXSZ_SRFS, ");
            sql.Add("XLXSBJKZXXSZ_MJLB,XLXSBJKZXXSZ_MJSQL,XLXSBJKZXXSZ_WIDTH, XLXSBJKZXXSZ_ROWS, XLXSBJKZXXSZ_JLDW,XLXSBJKZXXSZ_QSZ, ");
            sql.Add("XLXSBJKZXXSZ_WHBZ,XLXSBJKZXXSZ_XSBZ,XLXSBJKZXXSZ_SYBJFLID,XLXSBJKZXXSZ_ZWCXTJ ");
            sql.Add("from XLXSBJKZXXSZ ");
            sql.Add("where 1=1 ");
            sql.Add("order by XLXSBJKZXXSZ_BJSX, XLXSBJKZXXSZ_BH ");
            sql.ClassId = "N_XLXSBJ.KZXXCache";
            sql.SqlId = "FillData_1";
            DataSet _ds = DB.OpenDataSet(sql);
            // If the dataset has no table, the field keeps its earlier value, which is null before
            // the first successful fill.
            if(_ds.Tables.Count > 0)
            {
                ControlSettingsData = _ds;
            }
        }
    }
}
