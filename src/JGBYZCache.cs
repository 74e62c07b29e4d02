/*
 * Loads the XLXSJGBYZ pairs of XLXSJGBYZ_JGBID and XLXSJGBYZ_YZID from the DBERP database into a
 * cached DataTable and a DataView over it. FillData ignores its sub-key and reads every row.
 * CoreStructureConfig only maps the XLXSJGBPZJGB table through its attribute and adds no members.
 */
using System.Data;

using BraraRia.N_MISPROAS.Caching;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    class JGBYZCache : DbDataCacheBase
    {
        public DataTable StructureFactorTable;      
        public DataView StructureFactorView;
        public JGBYZCache()
            : base("DBERP", "N_XLXSBJ_XLXSJGBYZ", "XLXSJGBYZ")
        {
        }

        protected override void FillData(string subKey)
        {
            TDatabase Database = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder lSQL = new SqlBuilder(Database);
            lSQL.Clear();
            lSQL.Add("select XLXSJGBYZ_JGBID,XLXSJGBYZ_YZID ");
            lSQL.Add(" from XLXSJGBYZ ");
            lSQL.Add(" where 1=1 ");
            lSQL.ClassId = "N_XLXSBJ.JGBYZCache";
            lSQL.SqlId = "FillData_1";
            DataSet lDataSet = Database.OpenDataSet(lSQL);

            // If the query returns no table, both fields keep their earlier values, which are null
            // before the first fill.
            if (lDataSet.Tables.Count > 0)
            {
                StructureFactorTable = lDataSet.Tables[0];
 
                // The view is sorted on XLXSJGBYZ_JGBID, so callers can look rows up by that key
                // with DataView.Find or FindRows.
                StructureFactorView = new DataView(StructureFactorTable, "", "XLXSJGBYZ_JGBID", DataViewRowState.CurrentRows);
            }


        }
    }

    #region 获取主导产品芯线结构-颜色配置构成维度
    /// <summary>
    /// 获构成维度
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBPZJGB", Umid = 100860036, IsWorkFlow = false, UseWhr = true)]
    public class CoreStructureConfig : EntityManager
    {
    }
    #endregion  
}
