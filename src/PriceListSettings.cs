/*
 * Defines three entity types over price-list and quote-configuration tables. PriceListSettings
 * builds a query for one price list, whose id must be stored in sJGBID before SetQuerySql runs.
 * That query returns each factor row with a display label for its adjustment-mode code and its
 * value, which defaults to 0. PriceListRuleManager gets all its behaviour from EntityManager and
 * its table attribute. QuoteConfigRecord maps six XLXSBJDDRZ columns to string properties, and
 * every statement in its attribute locates rows by XLXSBJDDRZ_PZXH.
 */
using System;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    [EntityTypeAttribute(Db = "DBERP", Table = "XLXSTZYZ", IsWf = false, IsWhr = true, IsAttach = false)]
    public class PriceListSettings : EntityObject
    {
        /// <summary>
        /// Price list id bound to :pJGBID. It is read only when SetQuerySql runs, so it must be set
        /// before the query is built.
        /// </summary>
        public string sJGBID = "";

        /// <summary>
        /// Starts from the base builder and appends the full select. The left joins keep every
        /// XLXSJGBYZ row of the price list even when no rule or value row matches. In that case
        /// JJFS falls to the ' ' branch of the CASE and YZZ falls to 0.
        /// </summary>
        public override BraraRia.N_MISPRO.Data.SqlBuilder SetQuerySql()
        {
            SqlBuilder sql = base.SetQuerySql();
            // The CASE turns the codes JJ, JD, KD and SX into display labels. Any other code, or
            // null, becomes a single space.
            sql.Add(" select XLXSJGBYZ_YZID,XLXSTZYZ_YZMC,case XLXSTZYZ_JJFS when 'JJ' then '加价(元)' when 'JD' then '乘以(1+加点(%))' when 'KD' then '除以(1-扣点(%))' when 'SX' then '上点除、下点乘' else ' ' end as JJFS,isnull(XLXSJGBYZZ_YZZ,0) as YZZ");
            sql.Add(" from XLXSJGBYZ ");
            // Only rule rows whose XLXSTZYZ_MXBH is 'JZJ' are joined.
            sql.Add(" left join XLXSTZYZ on XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=XLXSJGBYZ_YZID");
            // The value join goes through XLXSTZYZ_JGBID, so a value is found only when the rule
            // row above also matched. Otherwise YZZ comes back as 0.
            sql.Add(" left join XLXSJGBYZZ on XLXSJGBYZZ_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ_YZID=XLXSJGBYZ_YZID");
            // The isnull check keeps rows whose XLXSTZYZ_TJYS is null or blank. It also keeps rows
            // with no rule match, because their null becomes ' '.
            sql.Add(" where XLXSJGBYZ_JGBID=:pJGBID and isnull(XLXSTZYZ_TJYS,' ')=' '");
            sql.Add("   order by XLXSTZYZ_XSXH,XLXSJGBYZ_YZID");
            // The parameter value is assigned after the SQL text, using the current sJGBID.
            sql.ParamByName("pJGBID").Value = sJGBID; 
            return sql;
        }

        /// <summary>
        /// Clears both the columns and the rows of Entites before the base query runs, so each
        /// query starts from an empty set.
        /// </summary>
        public override bool Querying(BraraRia.N_MISPRO.Data.SqlBuilder sql)
        {
            Entites.Columns.Clear();
            Entites.Clear();
            return base.Querying(sql);
        }
		
    }

    /// <summary>
    /// Has no members of its own. Table binding comes from the attribute, and all behaviour comes
    /// from EntityManager.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSTZYZ", Umid = 100860001, IsWorkFlow = false)]
    public class PriceListRuleManager : EntityManager
    {

    }

    /// <summary>
    /// The update writes XLXSBJDDRZ_PZXH from the same parameter it filters on, so an update cannot
    /// change a record's key.
    /// </summary>
    [TableMap(DB = "DBERP",
        DbTableName = "XLXSBJDDRZ",
        Umid = 100860000,
        IsWorkFlow = false,
        IsAttach = false,
        UseWhr = false,

        #region sql查询
        TreeQuerySelSql = "",
        QuerySelSql =
 @"select XLXSBJDDRZ_PZXH,XLXSBJDDRZ_PZMC,XLXSBJDDRZ_BZ,XLXSBJDDRZ_WHR,XLXSBJDDRZ_WHRID,XLXSBJDDRZ_WHSJ  
 from XLXSBJDDRZ 
 where 1=1 ",

        EntitySelSql = @" select XLXSBJDDRZ_PZXH,XLXSBJDDRZ_PZMC,XLXSBJDDRZ_BZ,XLXSBJDDRZ_WHR,XLXSBJDDRZ_WHRID,XLXSBJDDRZ_WHSJ 
 from XLXSBJDDRZ 
 where XLXSBJDDRZ_PZXH =:XLXSBJDDRZ_PZXH ",

        UpdateSql = @" update XLXSBJDDRZ 
 set XLXSBJDDRZ_PZXH = :XLXSBJDDRZ_PZXH, XLXSBJDDRZ_PZMC = :XLXSBJDDRZ_PZMC, XLXSBJDDRZ_BZ=:XLXSBJDDRZ_BZ, 
   XLXSBJDDRZ_WHR = :XLXSBJDDRZ_WHR, XLXSBJDDRZ_WHRID = :XLXSBJDDRZ_WHRID, XLXSBJDDRZ_WHSJ = :XLXSBJDDRZ_WHSJ 
 where XLXSBJDDRZ_PZXH =:XLXSBJDDRZ_PZXH ",
        InsertSql = @" insert into XLXSBJDDRZ( 
   XLXSBJDDRZ_PZXH,XLXSBJDDRZ_PZMC,XLXSBJDDRZ_BZ,XLXSBJDDRZ_WHR,XLXSBJDDRZ_WHRID,XLXSBJDDRZ_WHSJ) 
 values( 
   :XLXSBJDDRZ_PZXH,:XLXSBJDDRZ_PZMC,:XLXSBJDDRZ_BZ,:XLXSBJDDRZ_WHR,:XLXSBJDDRZ_WHRID,:XLXSBJDDRZ_WHSJ) ",
        DeleteSql = @" delete from XLXSBJDDRZ where XLXSBJDDRZ_PZXH =:XLXSBJDDRZ_PZXH "
        #endregion
        )]
    public class QuoteConfigRecord : EntityManager
    {
        #region 表字段
        private string _XLXSBJDDRZ_PZXH;
        private string _XLXSBJDDRZ_PZMC;
        private string _XLXSBJDDRZ_BZ;
        private string _XLXSBJDDRZ_WHR;
        private string _XLXSBJDDRZ_WHRID;
        private string _XLXSBJDDRZ_WHSJ;
        /// <summary>
        /// This key property is a string, but the mapping declares it as a Number with default "0".
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDDRZ_PZXH", CtrlName = "txtPZXH", DbTitle = "配置序号", Length = 0, Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true)]
        public string ConfigSerialNo
        {
            get { return _XLXSBJDDRZ_PZXH; }
            set { _XLXSBJDDRZ_PZXH = value; }
        }
        [ColumnMapAttribute(DbField = "XLXSBJDDRZ_PZMC", CtrlName = "txtPZMC", DbTitle = "配置名称", Length = 30, Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = false)]
        public string ConfigName
        {
            get { return _XLXSBJDDRZ_PZMC; }
            set { _XLXSBJDDRZ_PZMC = value; }
        }
        [ColumnMapAttribute(DbField = "XLXSBJDDRZ_BZ", CtrlName = "txtBZ", DbTitle = "备注", Length = 250, Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false)]
        public string Remark
        {
            get { return _XLXSBJDDRZ_BZ; }
            set { _XLXSBJDDRZ_BZ = value; }
        }
        [ColumnMapAttribute(DbField = "XLXSBJDDRZ_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Length = 30, Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false)]
        public string Maintainer
        {
            get { return _XLXSBJDDRZ_WHR; }
            set { _XLXSBJDDRZ_WHR = value; }
        }
        [ColumnMapAttribute(DbField = "XLXSBJDDRZ_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Length = 10, Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false)]
        public string MaintainerId
        {
            get { return _XLXSBJDDRZ_WHRID; }
            set { _XLXSBJDDRZ_WHRID = value; }
        }
        /// <summary>
        /// The mapping declares this field as a DateTime, but the property holds it as a string.
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDDRZ_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Length = 10, Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false)]
        public string MaintainedAt
        {
            get { return _XLXSBJDDRZ_WHSJ; }
            set { _XLXSBJDDRZ_WHSJ = value; }
        }
        #endregion
    }
}
