/*
 * Loads every row of the XLXSTZYZ table from the DBERP database into a DataTable when FillData
 * runs, then builds two sorted DataViews over that same table so callers can look rows up by key.
 * FillData sets all three public fields together, and they stay null until it has run with a
 * result.
 */
using System.Data;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Cache;
using BraraRia.N_MISPROAS.Caching;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 调整要求数据缓存对象
    /// </summary>
    class TZYZCache : DbDataCacheBase
    {
        public DataTable YieldConfigTable;
        public DataView YieldConfigByYzIdView;
        public DataView YieldByDetailAndConditionView;

        public TZYZCache()
            : base("DBERP", "N_XLXSBJ_XLXSTZYZ", "XLXSTZYZ")
        {
        }

        protected override void FillData(string subKey)
        {
            TDatabase d = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder h = new SqlBuilder(d);

            h.Clear();
            h.Add(@"select XLXSTZYZ_MXBH,XLXSTZYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_MRZ,XLXSTZYZ_XSXH,XLXSTZYZ_JJFS,
                             XLXSTZYZ_MINC,XLXSTZYZ_TJYS,XLXSTZYZ_JGBID,XLXSTZYZ_TJYZID,XLXSTZYZ_BCYTJ,XLXSTZYZ_WPIDLIST,XLXSTZYZ_HCBZ ,
                             XLXSTZYZ_TJLX,XLXSTZYZ_TYZZYZID,XLXSTZYZ_YZZZD,XLXSTZYZ_ABJCPJYYZZ,XLXSTZYZ_ZDWPIDLIST,XLXSTZYZ_MRTJFW,XLXSTZYZ_YZZBT,XLXSTZYZ_TJMDID,
                             XLXSTZYZ_FGQCP,XLXSTZYZ_BJCLID");
            
            h.Add(" from XLXSTZYZ ");
            h.Add(" where 1=1 ");
            
            h.ClassId = "N_XLXSBJ.TZYZCache";
            h.SqlId = "FillData_1";

            DataSet ds = d.OpenDataSet(h);

            // If the data set holds no table, the fields are left as they were rather than
            // cleared, so an earlier load stays visible.
            if (ds.Tables.Count > 0)
            {
                this.YieldConfigTable = ds.Tables[0];

                // Sorted by XLXSTZYZ_YZID with no row filter, so DataView.Find or FindRows can be
                // called with a single id value.
                this.YieldConfigByYzIdView = new DataView(this.YieldConfigTable, "", "XLXSTZYZ_YZID",
                    DataViewRowState.CurrentRows);

                // Two-column sort key: lookups on this view must pass both an XLXSTZYZ_MXBH and an
                // XLXSTZYZ_TJYS value, in that order.
                this.YieldByDetailAndConditionView = new DataView(this.YieldConfigTable, "", "XLXSTZYZ_MXBH,XLXSTZYZ_TJYS",
                    DataViewRowState.CurrentRows);
            }
            
        }
    }//-----class TZYZCache end----
}//-----namespace end----
