/*
 * Maps XLXSJGBYZZ6, where rows are deleted by the four-column key in DeleteSql. It also defines
 * VoltageQuote, which lists quote items from XLXSBJCL with the values stored for one price table,
 * model and voltage id. Callers set sJGBID, ModelId, VoltageLevelId and FromOperationTable, and
 * SetQuerySql reads them to filter the rows and bind the parameters.
 */
using System;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 主表实体映射类
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBYZZ6", DeleteSql = " delete from XLXSJGBYZZ6 where XLXSJGBYZZ6_JGBID=:XLXSJGBYZZ6_JGBID and XLXSJGBYZZ6_XLXHID =:XLXSJGBYZZ6_XLXHID and XLXSJGBYZZ6_DYDJIDS =:XLXSJGBYZZ6_DYDJIDS and XLXSJGBYZZ6_BJCLID=:XLXSJGBYZZ6_BJCLID ", Umid = 100860059, IsWorkFlow = false, UseWhr = false)]
    public class TZYZJJ6Entity : EntityManager
    {
        public TZYZJJ6Entity() { }
    }


    /// <summary>
    /// 实体类： 直营工缴
    /// </summary>
    [EntityType(Db = "DBERP", Table = "XLXSJGBYZZ6", IsWf = false, IsWhr = false, WhrPrefix = "", IsAttach = false)]
    public class VoltageQuote : EntityObject
    {
        public String sJGBID = "";
        public String ModelId = "";
        public String VoltageLevelId = "";

        /// <summary>
        /// When true, items are limited to those linked to the model through XLXSCLQD and ordered
        /// by id. When false, items with XLXSBJCL_TYBZ = 'Y' are dropped and the list is ordered by
        /// name.
        /// </summary>
        public Boolean FromOperationTable = false;//是否来自价格测试表

        public override SqlBuilder SetQuerySql()
        {
            SqlBuilder SQL = base.SetQuerySql();

            // The left join keeps items that have no stored values, and isnull shows their ten
            // columns as 0.
            SQL.Add("select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC,");
            SQL.Add("isnull(TZYZ_JZ01,0) as TZYZ_JZ01,isnull(TZYZ_JZ02,0) as TZYZ_JZ02,isnull(TZYZ_JZ03,0) as TZYZ_JZ03,");
            SQL.Add("isnull(TZYZ_JZ04,0) as TZYZ_JZ04,isnull(TZYZ_JZ05,0) as TZYZ_JZ05,isnull(TZYZ_JZ06,0) as TZYZ_JZ06,");
            SQL.Add("isnull(TZYZ_JZ07,0) as TZYZ_JZ07,isnull(TZYZ_JZ08,0) as TZYZ_JZ08,isnull(TZYZ_JZ09,0) as TZYZ_JZ09,");
            SQL.Add("isnull(TZYZ_JZ10,0) as TZYZ_JZ10 ");
            SQL.Add(" from XLXSBJCL");
            SQL.Add(" left join");
            SQL.Add(" (");
            // Pivots the rows: each row adds its YZZ to the column named by its YZID, JZ01 to
            // JZ10, and any other code adds nothing. Example: item 5 with rows (JZ02, 3) and
            // (JZ02, 4) gets TZYZ_JZ02 = 7 and 0 in the other nine columns.
            SQL.Add("  select XLXSJGBYZZ6_BJCLID,");
            SQL.Add("  sum(case XLXSJGBYZZ6_YZID when 'JZ01' then XLXSJGBYZZ6_YZZ else 0 end) as TZYZ_JZ01,");
            SQL.Add("  sum(case XLXSJGBYZZ6_YZID when 'JZ02' then XLXSJGBYZZ6_YZZ else 0 end) as TZYZ_JZ02,");
            SQL.Add("  sum(case XLXSJGBYZZ6_YZID when 'JZ03' then XLXSJGBYZZ6_YZZ else 0 end) as TZYZ_JZ03,");
            SQL.Add("  sum(case XLXSJGBYZZ6_YZID when 'JZ04' then XLXSJGBYZZ6_YZZ else 0 end) as TZYZ_JZ04,");
            SQL.Add("  sum(case XLXSJGBYZZ6_YZID when 'JZ05' then XLXSJGBYZZ6_YZZ else 0 end) as TZYZ_JZ05,");
            SQL.Add("  sum(case XLXSJGBYZZ6_YZID when 'JZ06' then XLXSJGBYZZ6_YZZ else 0 end) as TZYZ_JZ06,");
            SQL.Add("  sum(case XLXSJGBYZZ6_YZID when 'JZ07' then XLXSJGBYZZ6_YZZ else 0 end) as TZYZ_JZ07,");
            SQL.Add("  sum(case XLXSJGBYZZ6_YZID when 'JZ08' then XLXSJGBYZZ6_YZZ else 0 end) as TZYZ_JZ08,");
            SQL.Add("  sum(case XLXSJGBYZZ6_YZID when 'JZ09' then XLXSJGBYZZ6_YZZ else 0 end) as TZYZ_JZ09,");
            SQL.Add("  sum(case XLXSJGBYZZ6_YZID when 'JZ10' then XLXSJGBYZZ6_YZZ else 0 end) as TZYZ_JZ10 ");
            SQL.Add("  from XLXSJGBYZZ6");
            // The voltage is matched by equality against XLXSJGBYZZ6_DYDJIDS, so the whole
            // VoltageLevelId string must equal the stored one.
            SQL.Add("  where XLXSJGBYZZ6_JGBID=:pJGBID and XLXSJGBYZZ6_XLXHID=:pXLXHID and XLXSJGBYZZ6_DYDJIDS=:pDYDJID ");
            SQL.Add("  group by XLXSJGBYZZ6_BJCLID");
            SQL.Add(" ) a on a.XLXSJGBYZZ6_BJCLID=XLXSBJCL_BJCLID");
            SQL.Add(" where 1=1 ");
            if (FromOperationTable)
            {
                SQL.Add(" and XLXSBJCL_BJCLID in ");
                SQL.Add("(");
                SQL.Add(" select XLJGCZBLM_BJCLID from XLXSCLQD");
                SQL.Add(" left join XLXHB on XLXHB_XLXHID=XLXSCLQD_XLXHID");
                SQL.Add(" left join XLDYDJB on XLDYDJB_DYDJID=XLXSCLQD_DYDJID");
                SQL.Add(" left join XLJGCZBLM on XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID AND XLJGCZBLM_JGCZBBBID = XLXSCLQD_JGCZBBBID  ");
                SQL.Add(" where XLXHB_XLXHID=:pXLXHID "); 
                if (!VoltageLevelId.Trim().Equals(""))
                {
                    // Reads VoltageLevelId as a comma-separated list and wraps both sides in
                    // commas so only whole ids match. Example: '01,10' becomes ',01,10,', which
                    // matches id '10' but not '1'. An empty list adds no voltage filter.
                    SQL.Add(" and '," + VoltageLevelId.Trim().Replace("'", "''") + ",' like  '%,' || rtrim(XLDYDJB_DYDJID) || ',%'  ");
                }
                SQL.Add(") ");
                SQL.Add("order by XLXSBJCL_BJCLID");
            }
            else
            {
                SQL.Add(" and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
                SQL.Add("order by XLXSBJCL_BJCLMC");
            }


            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pXLXHID").Value = ModelId;
            // An empty VoltageLevelId is bound as a single space.
            SQL.ParamByName("pDYDJID").Value = (VoltageLevelId.Equals("") ? " " : VoltageLevelId);

            return SQL;
        }
    }
}
