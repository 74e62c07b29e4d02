/*
 * Maps one row of the XLXSBJDYZZ3 table in the DBERP database to string properties, with the
 * select, update, insert and delete SQL held in the class's TableMap attribute and each property
 * tied by ColumnMap to a database field and a page control name. A row is keyed by six columns:
 * price table number, factor id, product usage, voltage class, and the upper and lower quote
 * quantities. The select left-joins XLXSTZYZ on the factor id with detail code 'BJD' to bring in
 * the adjustment method, and neither the update nor the delete statement touches that column. The
 * update finds the row by price table number plus the OLD values of product usage, voltage class
 * and the two quantity bounds, then writes the new values, so those key columns can change in
 * place. The insert statement's condition 1 <> 1 matches no row, and the delete matches on price
 * table number, product usage, voltage class and the two bounds.
 */
namespace BraraRia.CableSalesQuote
{
    using System;
    using N_MODEL.Page;

    ///<Summary>
    ///线缆销售报价调价因子表3
    ///</Summary>
    [TableMap(DbTableName = "XLXSBJDYZZ3", DB = "DBERP", IsWorkFlow = false, IsAttach = false, Umid = 100860022, UseWhr = true,
        EntitySelSql = " select XLXSBJDYZZ3_JGBID,XLXSBJDYZZ3_YZID,XLXSTZYZ_JJFS,\r\n    XLXSBJDYZZ3_CPYT,XLXSBJDYZZ3_DYDJFL,XLXSBJDYZZ3_BJSLSX,XLXSBJDYZZ3_BJSLXX,XLXSBJDYZZ3_YZZ,XLXSBJDYZZ3_WHR,XLXSBJDYZZ3_WHRID,XLXSBJDYZZ3_WHSJ \r\n from XLXSBJDYZZ3 left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZ3_YZID and XLXSTZYZ_MXBH='BJD' \r\n where XLXSBJDYZZ3_JGBID =:XLXSBJDYZZ3_JGBID and XLXSBJDYZZ3_YZID =:XLXSBJDYZZ3_YZID and XLXSBJDYZZ3_CPYT=:XLXSBJDYZZ3_CPYT and XLXSBJDYZZ3_DYDJFL=:XLXSBJDYZZ3_DYDJFL and XLXSBJDYZZ3_BJSLSX=:XLXSBJDYZZ3_BJSLSX and XLXSBJDYZZ3_BJSLXX=:XLXSBJDYZZ3_BJSLXX",
        UpdateSql = " update XLXSBJDYZZ3 \r\n set XLXSBJDYZZ3_JGBID = :XLXSBJDYZZ3_JGBID,XLXSBJDYZZ3_CPYT=:XLXSBJDYZZ3_CPYT,XLXSBJDYZZ3_DYDJFL=:XLXSBJDYZZ3_DYDJFL,  \r\n XLXSBJDYZZ3_BJSLSX=:XLXSBJDYZZ3_BJSLSX, XLXSBJDYZZ3_BJSLXX=:XLXSBJDYZZ3_BJSLXX,  XLXSBJDYZZ3_YZZ = isnull(:XLXSBJDYZZ3_YZZ,0), XLXSBJDYZZ3_WHR= :XLXSBJDYZZ3_WHR, XLXSBJDYZZ3_WHRID = :XLXSBJDYZZ3_WHRID, XLXSBJDYZZ3_WHSJ=:XLXSBJDYZZ3_WHSJ  where XLXSBJDYZZ3_JGBID =:XLXSBJDYZZ3_JGBID and XLXSBJDYZZ3_CPYT=:OLDXLXSBJDYZZ3_CPYT and XLXSBJDYZZ3_DYDJFL=:OLDXLXSBJDYZZ3_DYDJFL and XLXSBJDYZZ3_BJSLSX=:OLD_XLXSBJDYZZ3_BJSLSX and XLXSBJDYZZ3_BJSLXX=:OLD_XLXSBJDYZZ3_BJSLXX",
        InsertSql = " select XLXSBJDYZZ3_JGBID from XLXSBJDYZZ3 where 1 <> 1 ",
        DeleteSql = " delete from XLXSBJDYZZ3 where XLXSBJDYZZ3_JGBID =:XLXSBJDYZZ3_JGBID and XLXSBJDYZZ3_CPYT=:XLXSBJDYZZ3_CPYT and XLXSBJDYZZ3_DYDJFL=:XLXSBJDYZZ3_DYDJFL and XLXSBJDYZZ3_BJSLSX=:XLXSBJDYZZ3_BJSLSX and XLXSBJDYZZ3_BJSLXX=:XLXSBJDYZZ3_BJSLXX "
        )]
    public class QuotePriceFactorEntity : EntityManager
    {
        #region 私有成员变量

        // Every value is kept as a string, including numeric and date columns. The OLD fields hold
        // the stored key values that the update's where clause searches by.
        private string _XLXSBJDYZZ3_JGBID;
        private string _XLXSBJDYZZ3_YZID;
        private string _OLD_XLXSBJDYZZ3_YZID;
        private string _XLXSBJDYZZ3_CPYT;
        private string _OLDXLXSBJDYZZ3_CPYT;
        private string _XLXSBJDYZZ3_DYDJFL;
        private string _OLDXLXSBJDYZZ3_DYDJFL;
        private string _XLXSBJDYZZ3_BJSLSX;
        private string _OLD_XLXSBJDYZZ3_BJSLSX;
        private string _XLXSBJDYZZ3_BJSLXX;
        private string _OLD_XLXSBJDYZZ3_BJSLXX;
        private string _XLXSTZYZ_JJFS;
        private string _XLXSBJDYZZ3_YZZ;
        private string _XLXSBJDYZZ3_WHR;
        private string _XLXSBJDYZZ3_WHRID;
        private string _XLXSBJDYZZ3_WHSJ;
        #endregion

        #region 公共属性
        // Price table number, a required key of up to 8 characters. The update sets it and filters
        // on the same parameter, so the update cannot change its value.
        [ColumnMap(DbField = "XLXSBJDYZZ3_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表编号", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = false, Length = 8, IsKey = true)]
        public string XLXSBJDYZZ3_JGBID
        {
            set { this._XLXSBJDYZZ3_JGBID = value; }
            get { return this._XLXSBJDYZZ3_JGBID; }
        }
        // Factor id, up to 10 characters. The select needs it both to find the row and to join
        // XLXSTZYZ for the adjustment method.
        [ColumnMap(DbField = "XLXSBJDYZZ3_YZID", CtrlName = "cbxYZID", DbTitle = "调价因子", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, Length = 10, IsKey = true)]
        public string XLXSBJDYZZ3_YZID
        {
            set { this._XLXSBJDYZZ3_YZID = value; }
            get { return this._XLXSBJDYZZ3_YZID; }
        }
        [ColumnMap(DbField = "OLD_XLXSBJDYZZ3_YZID", CtrlName = "txtOLD_YZID", DbTitle = "原调价因子编码", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, Length = 10, IsKey = false)]
        public string OLD_XLXSBJDYZZ3_YZID
        {
            set { this._OLD_XLXSBJDYZZ3_YZID = value; }
            get { return this._OLD_XLXSBJDYZZ3_YZID; }
        }
        // Product usage, a key of up to 4 characters. When it is edited, OLDXLXSBJDYZZ3_CPYT must
        // still hold the stored value, or the update's where clause will not find the existing
        // row.
        [ColumnMap(DbField = "XLXSBJDYZZ3_CPYT", CtrlName = "ProductUsageComboBox", DbTitle = "产品用途", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, Length = 4, IsKey = true)]
        public string XLXSBJDYZZ3_CPYT
        {
            set { this._XLXSBJDYZZ3_CPYT = value; }
            get { return this._XLXSBJDYZZ3_CPYT; }
        }
        [ColumnMap(DbField = "OLDXLXSBJDYZZ3_CPYT", CtrlName = "txtOLD_CPYT", DbTitle = "原产品用途", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, Length = 4, IsKey = false)]
        public string OLDXLXSBJDYZZ3_CPYT
        {
            set { this._OLDXLXSBJDYZZ3_CPYT = value; }
            get { return this._OLDXLXSBJDYZZ3_CPYT; }
        }
        // Voltage class, a key of up to 10 characters, which follows the same rule:
        // OLDXLXSBJDYZZ3_DYDJFL must carry the stored value for the update to match.
        [ColumnMap(DbField = "XLXSBJDYZZ3_DYDJFL", CtrlName = "VoltageClassComboBox", DbTitle = "电压等级分类", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, Length = 10, IsKey = true)]
        public string XLXSBJDYZZ3_DYDJFL
        {
            set { this._XLXSBJDYZZ3_DYDJFL = value; }
            get { return this._XLXSBJDYZZ3_DYDJFL; }
        }
        [ColumnMap(DbField = "OLDXLXSBJDYZZ3_DYDJFL", CtrlName = "txtOLD_DYDJFL", DbTitle = "原电压等级分类", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, Length = 10, IsKey = false)]
        public string OLDXLXSBJDYZZ3_DYDJFL
        {
            set { this._OLDXLXSBJDYZZ3_DYDJFL = value; }
            get { return this._OLDXLXSBJDYZZ3_DYDJFL; }
        }
        // Quote quantity upper bound, a required numeric key that defaults to "0". The update
        // locates the stored row by its OLD counterpart, which is declared FieldType.String.
        [ColumnMap(DbField = "XLXSBJDYZZ3_BJSLSX", CtrlName = "QuoteQuantityMaxBox", DbTitle = "报价数量上限", Type = FieldType.Number,
            DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0)]
        public string XLXSBJDYZZ3_BJSLSX
        {
            set { this._XLXSBJDYZZ3_BJSLSX = value; }
            get { return this._XLXSBJDYZZ3_BJSLSX; }
        }
        // The UpdateSql parameter names for the two quantity bounds have an underscore after OLD,
        // while those for product usage and voltage class do not. Each OLD property name matches
        // its parameter name exactly.
        [ColumnMap(DbField = "OLD_XLXSBJDYZZ3_BJSLSX", CtrlName = "txtOLD_BJSLSX", DbTitle = "原报价数量上限", Type = FieldType.String,
            DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string OLD_XLXSBJDYZZ3_BJSLSX
        {
            set { this._OLD_XLXSBJDYZZ3_BJSLSX = value; }
            get { return this._OLD_XLXSBJDYZZ3_BJSLSX; }
        }
        // Lower bound, with the same rules as the upper bound. Because both bounds are part of the
        // key, rows with bounds 0 to 500 and 500 to 1000 under the same price table, usage and
        // class are distinct rows.
        [ColumnMap(DbField = "XLXSBJDYZZ3_BJSLXX", CtrlName = "QuoteQuantityMinBox", DbTitle = "报价数量下限", Type = FieldType.Number,
            DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0)]
        public string XLXSBJDYZZ3_BJSLXX
        {
            set { this._XLXSBJDYZZ3_BJSLXX = value; }
            get { return this._XLXSBJDYZZ3_BJSLXX; }
        }
        [ColumnMap(DbField = "OLD_XLXSBJDYZZ3_BJSLXX", CtrlName = "txtOLD_BJSLXX", DbTitle = "原报价数量下限", Type = FieldType.String,
            DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string OLD_XLXSBJDYZZ3_BJSLXX
        {
            set { this._OLD_XLXSBJDYZZ3_BJSLXX = value; }
            get { return this._OLD_XLXSBJDYZZ3_BJSLXX; }
        }
        // Adjustment method, up to 2 characters, comes from the joined XLXSTZYZ row and not from
        // XLXSBJDYZZ3. When there is no matching 'BJD' factor row, the left join leaves it null.
        [ColumnMap(DbField = "XLXSTZYZ_JJFS", CtrlName = "cbxJJFS", DbTitle = "调价方式", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, Length = 2)]
        public string XLXSTZYZ_JJFS
        {
            set { this._XLXSTZYZ_JJFS = value; }
            get { return this._XLXSTZYZ_JJFS; }
        }
        // Factor value, numeric, nullable and defaulting to "0". The update wraps its parameter in
        // isnull, so a null value is stored as 0.
        [ColumnMap(DbField = "XLXSBJDYZZ3_YZZ", CtrlName = "txtYZZ", Type = FieldType.Number, DbTitle = "因子值",
            DefaultValue = "0", IsAllowNull = true, Length = 0)]
        public string XLXSBJDYZZ3_YZZ
        {
            set { this._XLXSBJDYZZ3_YZZ = value; }
            get { return this._XLXSBJDYZZ3_YZZ; }
        }
        // Maintainer name (up to 30 characters) and employee id (up to 10) are written by every
        // update, together with the maintenance time.
        [ColumnMap(DbField = "XLXSBJDYZZ3_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "",
            IsAllowNull = true, Length = 30)]
        public string XLXSBJDYZZ3_WHR
        {
            set { this._XLXSBJDYZZ3_WHR = value; }
            get { return this._XLXSBJDYZZ3_WHR; }
        }
        [ColumnMap(DbField = "XLXSBJDYZZ3_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String,
            DefaultValue = "", IsAllowNull = true, Length = 10)]
        public string XLXSBJDYZZ3_WHRID
        {
            set { this._XLXSBJDYZZ3_WHRID = value; }
            get { return this._XLXSBJDYZZ3_WHRID; }
        }
        // Maintenance time is declared FieldType.DateTime with length 10 but is held as a string
        // like every other property.
        [ColumnMap(DbField = "XLXSBJDYZZ3_WHSJ", CtrlName = "OperateTimeBox", DbTitle = "维护时间", Type = FieldType.DateTime,
            DefaultValue = "", IsAllowNull = true, Length = 10)]
        public string XLXSBJDYZZ3_WHSJ
        {
            set { _XLXSBJDYZZ3_WHSJ = value; }
            get { return _XLXSBJDYZZ3_WHSJ; }
        }
        #endregion
    }
}
