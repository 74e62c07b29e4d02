/*
 * Declares the mappings and query definitions behind the material-list and price-factor screens.
 * These are two table mappings with no SQL of their own, a query object that lists the factors of
 * one price table and condition group, and a named query that registers the material-list search
 * fields. BatchFactorSettings needs sJGBID and ConditionGroupId set before SetQuerySql runs, and
 * its Querying resets the result set before each fetch.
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
    /// <summary>
    /// 电线电缆制造商标准价因子设置
    /// </summary>
    [TableMap(DB="DBERP",DbTableName="XLXSCLQD",Umid=100860002,IsWorkFlow=false,UseWhr=false,IsAttach=false,QuerySelSql="",EntitySelSql="",
        UpdateSql="",InsertSql=" ")]
    public class MaterialListSettings: EntityManager
    {
        public MaterialListSettings()
        {
        }
    }

    /// <summary>
    /// 开票材料价格表因子设置
    /// </summary>
    [EntityType(Db = "DBERP", Table = "XLXSTZYZ", IsWf = false, IsWhr = true, IsAttach = false)]
    public class BatchFactorSettings : EntityObject
    {
        #region 对象变量

        /// <summary>
        /// sJGBID and ConditionGroupId are bound as pJGBID and pTJYS. FactorId is optional and adds
        /// an equality filter on XLXSTZYZ_YZID only when it is non-empty.
        /// </summary>
        public string sJGBID = "";

        public string ConditionGroupId = "";

        public string FactorId = "";
        #endregion

        public BatchFactorSettings()
        {
        }

        public override SqlBuilder SetQuerySql()
        {
            SqlBuilder Sql = base.SetQuerySql();
            // The CASE turns the XLXSTZYZ_JJFS code into its display text, so 'JD' becomes
            // '乘以(1+加点(%))' and any other code becomes a single space. YZZ 0.0 and XDZ 'N' are
            // constant columns added to each row.
            Sql.Add(" select XLXSTZYZ_YZID,XLXSTZYZ_YZMC,case XLXSTZYZ_JJFS when 'JJ' then '加价(元)' when 'JD' then '乘以(1+加点(%))' when 'KD' then '除以(1-扣点(%))' when 'MX' then '乘以(系数)' when 'DX' then '除以(系数)' else ' ' end as JJFS,0.0 as YZZ,'N' as XDZ");
            Sql.Add(" from XLXSTZYZ ");
            // Only factors with XLXSTZYZ_MXBH = 'JZJ' are listed, ordered by XLXSTZYZ_XSXH and
            // then by factor id.
            Sql.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS=:pTJYS ");
            Sql.Add("   and XLXSTZYZ_JGBID=:pJGBID");
            if (!string.IsNullOrEmpty(FactorId))
                Sql.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID",FactorId));

            Sql.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID");



            Sql.ParamByName("pJGBID").Value = sJGBID;
            Sql.ParamByName("pTJYS").Value = ConditionGroupId;
            return Sql;
        }

        public override bool Querying(SqlBuilder sql)
        {
            // Drops the columns and rows left in Entites by an earlier query, so the base query
            // rebuilds them from this select instead of mixing in the previous result.
            this.Entites.Columns.Clear();
            this.Entites.Clear();
            
            return base.Querying(sql);
        }
    }


    /// <summary>
    /// 开票材料因子设置，批量替换XH
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSTZYZ", Umid = 100860017, IsWorkFlow = false)]
    public class BatchFactorOrder : EntityManager
    {
        public BatchFactorOrder()
        { }
    }

    /// <summary>
    /// 材料清单制定主查询类
    /// </summary>
    public class MaterialListQuery : TBaseNamedQuery
    {
        public MaterialListQuery()
        {
            // Registers search fields by key and caption, and only JGBID passes false as the third
            // argument. ZJMS and ZJMZ bound a main-conductor cross-section range.
            AddFieldDefs("JGBID", "调价表", false);
            AddFieldDefs("CPMLID", "产品目录");
            AddFieldDefs("XLXHID", "型号");
            AddFieldDefs("XLXHIDJQPP", "型号精确匹配");

            AddFieldDefs("DYDJID", "电压等级");
            AddFieldDefs("CPYT", "产品用途");
            AddFieldDefs("XLTXID", "产品特性");
            AddFieldDefs("RDT", "软导体");
            AddFieldDefs("DTCLID", "导体材料");
            AddFieldDefs("DYDJFL", "电压等级分类");
            AddFieldDefs("XLJGID", "芯线结构");
            AddFieldDefs("ZJMS", "主芯截面范围始");
            AddFieldDefs("ZJMZ", "主芯截面范围止");

            AddFieldDefs("CZCL", "铠装材料");
            AddFieldDefs("XLGG", "线缆规格");
            AddFieldDefs("YZZWSZ", "因子值未设置");
            AddFieldDefs("YZZYSZ", "因子值已设置");
            AddFieldDefs("XLBZID", "线缆标准");
            AddFieldDefs("YCLQDCXWSZ", "依材料清单查询未设置记录");
            AddFieldDefs("TJDH", "调价代号");
            AddFieldDefs("CLYLZDDH", "材料用量制定单号");

            AddFieldDefs("JGCZBID","结构尺重表编码");
        }
    }
}
