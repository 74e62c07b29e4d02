/*
 * Loads every row of table XLXSBJFL from the DBERP database into memory, using DbDataCacheBase as
 * the caching base. The constructor hands the base a database name, a cache key and the table
 * name. FillData runs one fixed select and publishes the result through two public fields: the raw
 * DataTable and a DataView over it sorted by XLXSBJFL_BJFLID. Callers read those fields directly,
 * so they are empty until FillData has run. They keep their earlier contents if the query returns
 * no table.
 */
using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPROAS.Caching;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    internal class BJFLCache : DbDataCacheBase
    {
        /// <summary>
        /// Set by FillData to the first result table and stays null until a fill succeeds.
        /// </summary>
        public DataTable partCategoryTable;
        /// <summary>
        /// Sorted by XLXSBJFL_BJFLID, so DataView.Find and FindRows on this view search by that id.
        /// </summary>
        public DataView partCategoryView;

        /// <summary>
        /// The first string is the same DBERP name that FillData opens, so the cache and its query
        /// use one database.
        /// </summary>
        public BJFLCache()
            : base("DBERP", "N_XLXSBJ_XLXSBJFL", "XLXSBJFL")
        {

        }

        /// <summary>
        /// 填充数据
        /// </summary>
        /// <param name="subKey"></param>
        protected override void FillData(string subKey)
        {
            // 使用指定的数据
            TDatabase erp = TContextDatabases.GetDatabase("DBERP");

            // The builder is created for the erp database, so the OpenDataSet call below runs the
            // statement against DBERP.
            SqlBuilder SQL = new SqlBuilder(erp);
            SQL.Clear();

            SQL.Add(@"select XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC,XLXSBJFL_QYRQ,XLXSBJFL_TYBZ,XLXSBJFL_TYRQ,XLXSBJFL_BZ,
                             XLXSBJFL_WHR,XLXSBJFL_WHRID,XLXSBJFL_WHSJ,XLXSBJFL_XSQYIDS,XLXSBJFL_JGBTJYSS,XLXSBJFL_MRCKC,
                             XLXSBJFL_JGBIDS,XLXSBJFL_CPMLID,XLXSBJFL_XSJGBJJ,XLXSBJFL_XSJGBBJJCE,XLXSBJFL_BJJCLLX,XLXSBJFL_JSJJCLLX,
                             XLXSBJFL_LJJCLLX,XLXSBJFL_TZCLHQ,XLXSBJFL_TZWLHQ,XLXSBJFL_TZJGBBJ,XLXSBJFL_TZBJBJBB,XLXSBJFL_XSTZCPBJ,
                             XLXSBJFL_XSTZBJJE,XLXSBJFL_SDJGBCLHQFW,XLXSBJFL_BJDHQLY,XLXSBJFL_BJCPFZJS,XLXSBJFL_XHABJCSDP,
                             XLXSBJFL_JYF,XLXSBJFL_YFWLID,XLXSBJFL_BJHYF,XLXSBJFL_MXBH,XLXSBJFL_TBJCLID,XLXSBJFL_LBJCLID,
                             XLXSBJFL_ZLGZCLS,XLXSBJFL_BJDYBJTXS,XLXSBJFL_XJDYBJTXS,XLXSBJFL_BJQSTXS,XLXSBJFL_CPBJMRXSWS,XLXSBJFL_XTCPBJYZ,
                             XLXSBJFL_ZDXJGS,XLXSBJFL_XSZDXJ,XLXSBJFL_ZDXJJCLLX,XLXSBJFL_JLRBJCP,XLXSBJFL_JGBBJBM,XLXSBJFL_XSCPBJXJ,
                             XLXSBJFL_JLBJDHQ,XLXSBJFL_XHGGYMHJS,XLXSBJFL_XSXH,XLXSBJFL_BJFLTZM,XLXSBJFL_LJJCLPLTJFW,XLXSBJFL_ST,
                             XLXSBJFL_BABZFGDY,XLXSBJFL_JMBGSYZID,XLXSBJFL_TZQCPBJGS,XLXSBJFL_XSYXJ,XLXSBJFL_XSXLBZMS,XLXSBJFL_TZBJDHQLJ,
                             XLXSBJFL_TZBJ,XLXSBJFL_JGMBGRPID,XLXSBJFL_ZDXJJCLXX,XLXSBJFL_ZDXJJCLTXS,XLXSBJFL_BJLJJCLLX,XLXSBJFL_JSJBM,XLXSBJFL_JSJXSWS,
                             XLXSBJFL_XSYZ,XLXSBJFL_XSYSCP,XLXSBJFL_ZDXJQZBJDFL,XLXSBJFL_TLJTZGXQTCL,XLXSBJFL_BJDHQLJBM,XLXSBJFL_ABJDHQJSBJ,XLXSBJFL_FJGBCPBJSBJ,XLXSBJFL_JMBGSBM,
                             XLXSBJFL_BJBM,XLXSBJFL_XSTZZDXJ,XLXSBJFL_JSJGS,XLXSBJFL_JJZJGBXH,XLXSBJFL_YXJJCLLX,XLXSBJFL_XSFBH,XLXSBJFL_XSYLRYZID,XLXSBJFL_XSYKJJGHJ,XLXSBJFL_XSYKJJGLM,XLXSBJFL_XSLSBJ,
                             XLXSBJFL_JGBBJZDWPID,XLXSBJFL_CPBJZDWPID,XLXSBJFL_LRBJCPWPID,XLXSBJFL_TZYLBL,XLXSBJFL_MYHSSX,XLXSBJFL_BJJCLBJRQDWCP,XLXSBJFL_LJJCLBJRQDWCP,XLXSBJFL_ZDXJJCLBJRQDWCP ");
            SQL.Add(" from XLXSBJFL ");
            // No condition is appended after "where 1=1", so the whole table is loaded whatever
            // subKey holds.
            SQL.Add(" where 1=1 ");

            // ClassId and SqlId tag the statement and are set before OpenDataSet runs it.
            SQL.ClassId = "N_XLXSBJ.BJFLCache";
            SQL.SqlId = "FillData_1";
            DataSet ds = erp.OpenDataSet(SQL);
            // Guards Tables[0] against an empty DataSet. In that case both fields keep whatever
            // they held before.
            if (ds.Tables.Count > 0)
            {
                this.partCategoryTable = ds.Tables[0];

                // A new view is made on each fill, so it wraps the table just loaded and not an
                // earlier one.
                this.partCategoryView = new DataView();
                this.partCategoryView.Table = this.partCategoryTable;
                this.partCategoryView.Sort = "XLXSBJFL_BJFLID";
            }
        }
    }
}
