/*
 * Maps the XLXSJGBYZZ7 table for the page model and builds a query that lists each material in
 * XLXSBJCL with its values for ids JZ01 to JZ10 as ten columns. TZYZJJ7Entity holds only
 * attributes, including a delete statement keyed on both XLXSJGBYZZ7_JGBID and XLXSJGBYZZ7_BJCLID.
 * MaterialYieldEntity.SetQuerySql reads sJGBID and SortMode, so both should be set before the
 * query is built.
 */
using System;
using System.Linq;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Control;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.FunctionHandler;
using BraraRia.N_PUBLIC.ExpressionHandler;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Cache;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 该类是用于提供给模型调用验证类，请不要进行修改
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBYZZ7", Umid = 100860065, IsWorkFlow = false, UseWhr = false, DeleteSql = " delete from XLXSJGBYZZ7 where XLXSJGBYZZ7_JGBID=:XLXSJGBYZZ7_JGBID and XLXSJGBYZZ7_BJCLID=:XLXSJGBYZZ7_BJCLID ")]
    public class TZYZJJ7Entity : EntityManager
    {
        public TZYZJJ7Entity()
        {
        }
    }//-----class TZYZJJ7Entity end-----


    /// <summary>
    /// 数据表MaterialYieldEntity实体类对象
    /// </summary>
    [EntityType(Db = "DBERP", Table = "XLXSJGBYZZ7", IsWf = false, IsWhr = false, WhrPrefix = "", IsAttach=false)]
    public class MaterialYieldEntity : EntityObject
    {
        /// <summary>
        /// Limits the summed values to one XLXSJGBYZZ7_JGBID, bound as the pJGBID parameter each
        /// time the query is built.
        /// </summary>
        public string sJGBID = "";
        /// <summary>
        /// Only "0" orders by XLXSBJCL_BJCLID; any other string orders by XLXSBJCL_BJCLMC.
        /// </summary>
        public string SortMode = "0";

        public override SqlBuilder SetQuerySql()
        {
            SqlBuilder sqlParam = base.SetQuerySql();

            sqlParam.Add("select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC,");
            // isnull turns the nulls from the left join into 0, so a material with no XLXSJGBYZZ7
            // rows for this JGBID still appears, with all ten values at 0.
            sqlParam.Add("isnull(TZYZ_JZ01,0) as TZYZ_JZ01,isnull(TZYZ_JZ02,0) as TZYZ_JZ02,isnull(TZYZ_JZ03,0) as TZYZ_JZ03,");
            sqlParam.Add("isnull(TZYZ_JZ04,0) as TZYZ_JZ04,isnull(TZYZ_JZ05,0) as TZYZ_JZ05,isnull(TZYZ_JZ06,0) as TZYZ_JZ06,");
            sqlParam.Add("isnull(TZYZ_JZ07,0) as TZYZ_JZ07,isnull(TZYZ_JZ08,0) as TZYZ_JZ08,isnull(TZYZ_JZ09,0) as TZYZ_JZ09,");
            sqlParam.Add("isnull(TZYZ_JZ10,0) as TZYZ_JZ10 ");
            
            sqlParam.Add(" from XLXSBJCL");
            sqlParam.Add(" left join");
            sqlParam.Add(" (");
            sqlParam.Add("  select XLXSJGBYZZ7_BJCLID,");
            // Pivot: each sum keeps only rows with the matching XLXSJGBYZZ7_YZID, so a material
            // with rows JZ01=2 and JZ03=5 gets TZYZ_JZ01=2, TZYZ_JZ03=5 and 0 in the other eight
            // columns; ids outside JZ01 to JZ10 are dropped, and several rows with one id add up.
            sqlParam.Add("  sum(case XLXSJGBYZZ7_YZID when 'JZ01' then XLXSJGBYZZ7_YZZ else 0 end) as TZYZ_JZ01,");
            sqlParam.Add("  sum(case XLXSJGBYZZ7_YZID when 'JZ02' then XLXSJGBYZZ7_YZZ else 0 end) as TZYZ_JZ02,");
            sqlParam.Add("  sum(case XLXSJGBYZZ7_YZID when 'JZ03' then XLXSJGBYZZ7_YZZ else 0 end) as TZYZ_JZ03,");
            sqlParam.Add("  sum(case XLXSJGBYZZ7_YZID when 'JZ04' then XLXSJGBYZZ7_YZZ else 0 end) as TZYZ_JZ04,");
            sqlParam.Add("  sum(case XLXSJGBYZZ7_YZID when 'JZ05' then XLXSJGBYZZ7_YZZ else 0 end) as TZYZ_JZ05,");
            sqlParam.Add("  sum(case XLXSJGBYZZ7_YZID when 'JZ06' then XLXSJGBYZZ7_YZZ else 0 end) as TZYZ_JZ06,");
            sqlParam.Add("  sum(case XLXSJGBYZZ7_YZID when 'JZ07' then XLXSJGBYZZ7_YZZ else 0 end) as TZYZ_JZ07,");
            sqlParam.Add("  sum(case XLXSJGBYZZ7_YZID when 'JZ08' then XLXSJGBYZZ7_YZZ else 0 end) as TZYZ_JZ08,");
            sqlParam.Add("  sum(case XLXSJGBYZZ7_YZID when 'JZ09' then XLXSJGBYZZ7_YZZ else 0 end) as TZYZ_JZ09,");
            sqlParam.Add("  sum(case XLXSJGBYZZ7_YZID when 'JZ10' then XLXSJGBYZZ7_YZZ else 0 end) as TZYZ_JZ10 ");

            sqlParam.Add("  from XLXSJGBYZZ7");
            sqlParam.Add("  where XLXSJGBYZZ7_JGBID=:pJGBID ");
            sqlParam.Add("  group by XLXSJGBYZZ7_BJCLID");
            sqlParam.Add(" ) a on a.XLXSJGBYZZ7_BJCLID=XLXSBJCL_BJCLID");
            // Materials whose XLXSBJCL_TYBZ is 'Y' are left out; a null flag counts as 'N' and the
            // row is kept.
            sqlParam.Add(" where 1=1 and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
            //排序方式
            if (this.SortMode.Equals("0"))
            {
                sqlParam.Add("order by XLXSBJCL_BJCLID");
            }
            else
                sqlParam.Add("order by XLXSBJCL_BJCLMC");

            // Binds sJGBID to the :pJGBID placeholder used in the subquery.
            sqlParam.ParamByName("pJGBID").Value = this.sJGBID;

            return sqlParam;
        }
    }//----class MaterialYieldEntity end----
}//-----namespace end----
