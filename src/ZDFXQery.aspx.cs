/*
 * Maps one row of the XLXSBJDYZZC table, keyed by adjustment table, quote, product catalogue and
 * cross-section bounds, to properties whose names match the :name parameters used in the SQL texts
 * of the TableMapAttribute. A row is loaded through EntitySelSql, which also copies the catalogue
 * and both bounds into OLD_ aliases and adds XLXSTZYZ_JJFS through a left join on the factor code.
 * UpdateSql writes the new values but finds the row by the OLD_ values, so the entity must be
 * loaded before it is edited. InsertSql is a select that returns no rows, so an insert writes
 * nothing, and DeleteSql matches the current key values.
 */
using System;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 备案标书调价主表
    /// </summary>
    [TableMapAttribute(
        DB = "DBERP",
        DbTableName = "XLXSBJDYZZC",    //数据表名称
        Umid = 100860072,
        IsWorkFlow = false,       //是否工作流
        IsAttach = false,         //是否有附件
        UseWhr = false,

        QuerySelSql = @"select XLXSBJDYZZC_JGBID, XLXSBJDYZZC_BJDID,XLXSBJDYZZC_CPMLID,XLXSBJDYZZC_ZXJMSX,XLXSBJDYZZC_ZXJMXX,XLXSBJDYZZC_YZID,XLXSBJDYZZC_CPMLYZZ, XLXSBJDYZZC_RDTYZZ,
  XLXSBJDYZZC_PBYZZ,XLXSBJDYZZC_NHYZZ,XLXSBJDYZZC_BZ,XLXSBJDYZZC_WHR, XLXSBJDYZZC_WHRID, XLXSBJDYZZC_WHSJ 
 from XLXSBJDYZZC 
 where 1=1 ",

        /*选中时：XLXSBJDYZZC_YZID         ，XLXSTZYZ_JJFS */
        EntitySelSql = @" select XLXSBJDYZZC_JGBID, XLXSBJDYZZC_BJDID,XLXSBJDYZZC_CPMLID,XLXSBJDYZZC_CPMLID as OLD_XLXSBJDYZZC_CPMLID,XLXSBJDYZZC_ZXJMSX,XLXSBJDYZZC_ZXJMSX as OLD_XLXSBJDYZZC_ZXJMSX,
     XLXSBJDYZZC_ZXJMXX,XLXSBJDYZZC_ZXJMXX as OLD_XLXSBJDYZZC_ZXJMXX,XLXSBJDYZZC_YZID,XLXSBJDYZZC_CPMLYZZ, XLXSBJDYZZC_RDTYZZ,
     XLXSTZYZ_JJFS, XLXSBJDYZZC_NHYZZ,XLXSBJDYZZC_PBYZZ, XLXSBJDYZZC_BZ,
    XLXSBJDYZZC_WHR, XLXSBJDYZZC_WHRID, XLXSBJDYZZC_WHSJ 
 from XLXSBJDYZZC left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZC_YZID and XLXSTZYZ_MXBH='BJD' 
 where XLXSBJDYZZC_JGBID =:XLXSBJDYZZC_JGBID and XLXSBJDYZZC_YZID =:XLXSBJDYZZC_YZID and XLXSBJDYZZC_BJDID=isnull(:XLXSBJDYZZC_BJDID,' ') and XLXSBJDYZZC_CPMLID=:XLXSBJDYZZC_CPMLID  " +
" and XLXSBJDYZZC_ZXJMSX=:XLXSBJDYZZC_ZXJMSX and XLXSBJDYZZC_ZXJMXX =:XLXSBJDYZZC_ZXJMXX ",

        /*选中变更提交时 :XLXSBJDYZZC_YZID  */
        UpdateSql = @" update XLXSBJDYZZC 
 set XLXSBJDYZZC_JGBID = :XLXSBJDYZZC_JGBID, XLXSBJDYZZC_CPMLID=:XLXSBJDYZZC_CPMLID, XLXSBJDYZZC_ZXJMSX=:XLXSBJDYZZC_ZXJMSX, XLXSBJDYZZC_ZXJMXX=:XLXSBJDYZZC_ZXJMXX,
 XLXSBJDYZZC_CPMLYZZ= :XLXSBJDYZZC_CPMLYZZ, XLXSBJDYZZC_RDTYZZ = :XLXSBJDYZZC_RDTYZZ, XLXSBJDYZZC_NHYZZ=:XLXSBJDYZZC_NHYZZ,XLXSBJDYZZC_PBYZZ=:XLXSBJDYZZC_PBYZZ, 
 XLXSBJDYZZC_BZ=:XLXSBJDYZZC_BZ,XLXSBJDYZZC_WHR= :XLXSBJDYZZC_WHR, XLXSBJDYZZC_WHRID = :XLXSBJDYZZC_WHRID, XLXSBJDYZZC_WHSJ=:XLXSBJDYZZC_WHSJ 
 where XLXSBJDYZZC_JGBID =:XLXSBJDYZZC_JGBID and XLXSBJDYZZC_BJDID=isnull(:XLXSBJDYZZC_BJDID,' ') and XLXSBJDYZZC_CPMLID=:OLD_XLXSBJDYZZC_CPMLID  " +
" and  XLXSBJDYZZC_ZXJMSX=:OLD_XLXSBJDYZZC_ZXJMSX and XLXSBJDYZZC_ZXJMXX=:OLD_XLXSBJDYZZC_ZXJMXX ",

        /*选中时禁止调用Insert函数*/
        InsertSql = @" select XLXSBJDYZZC_JGBID from XLXSBJDYZZC where 1 <> 1 ",

        DeleteSql = @" delete from XLXSBJDYZZC where XLXSBJDYZZC_JGBID =:XLXSBJDYZZC_JGBID and XLXSBJDYZZC_BJDID=isnull(:XLXSBJDYZZC_BJDID,' ') and XLXSBJDYZZC_CPMLID=:XLXSBJDYZZC_CPMLID  " +
"  and XLXSBJDYZZC_ZXJMSX=:XLXSBJDYZZC_ZXJMSX and XLXSBJDYZZC_ZXJMXX=:XLXSBJDYZZC_ZXJMXX "
        )]
    public class QuoteFactorEntity : EntityManager
    {
        /// <summary>
        /// 调价表编号
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZC_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表编号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 8)]
        public string XLXSBJDYZZC_JGBID
        {
            // UpdateSql both sets this column and matches on it from the same parameter, so an
            // update never moves a row to another adjustment table.
            get { return _XLXSBJDYZZC_JGBID; }
            set { _XLXSBJDYZZC_JGBID = value; }
        }
        // Backing field; it stays null until set, because nothing in this class applies the
        // DefaultValue given in the attribute.
        private string _XLXSBJDYZZC_JGBID; 

        /// <summary>
        /// 报价单ID
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZC_BJDID", CtrlName = "txtBJDID", DbTitle = "报价单ID", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 20)]
        public string XLXSBJDYZZC_BJDID
        {
            // Allowed to be null; every statement compares the column with
            // isnull(:XLXSBJDYZZC_BJDID,' '), so a null here matches rows stored with a single
            // space and never matches a row that holds a real quote ID.
            get { return _XLXSBJDYZZC_BJDID; }
            set { _XLXSBJDYZZC_BJDID = value; }
        }
        private string _XLXSBJDYZZC_BJDID; 

        /// <summary>
        /// 产品目录
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZC_CPMLID", CtrlName = "cbxCPML", DbTitle = "产品目录", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 2)]
        public string XLXSBJDYZZC_CPMLID
        {
            // Unlike JGBID, an update can change this key, because SET takes this value while
            // WHERE uses OLD_XLXSBJDYZZC_CPMLID; e.g. a row loaded with '01' and edited to '02' is
            // found by '01' and rewritten as '02'.
            get { return _XLXSBJDYZZC_CPMLID; }
            set { _XLXSBJDYZZC_CPMLID = value; }
        }
        private string _XLXSBJDYZZC_CPMLID; 

        /// <summary>
        /// 原产品目录Id
        /// </summary>
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZC_CPMLID", CtrlName = "txtOldCPMLID", DbTitle = "原产品目录ID", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2)]
        public string OLD_XLXSBJDYZZC_CPMLID
        {
            // Not a table column but an alias filled only by EntitySelSql, so it appears in no SET
            // list; if it is still null, UpdateSql compares the column with null and no row
            // matches.
            get { return _OLD_XLXSBJDYZZC_CPMLID; }
            set { _OLD_XLXSBJDYZZC_CPMLID = value; }
        }
        // Holds the catalogue as it was loaded and must keep that value until the update runs.
        private string _OLD_XLXSBJDYZZC_CPMLID; 

        /// <summary>
        /// 主芯截面上限
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZC_ZXJMSX", CtrlName = "txtZXJMSX", Type = FieldType.Number, DbTitle = "主芯截面上限", DefaultValue = "0", IsAllowNull = true, IsKey = true, Length = 0)]
        public string XLXSBJDYZZC_ZXJMSX
        {
            // Mapped as a number but carried as text, so any comparison in C# must parse it first;
            // both bounds are part of the key, so rows for one catalogue differ by their range.
            get { return _XLXSBJDYZZC_ZXJMSX; }
            set { _XLXSBJDYZZC_ZXJMSX = value; }
        }
        private string _XLXSBJDYZZC_ZXJMSX; 

        /// <summary>
        /// 原主芯截面上限id
        /// </summary>
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZC_ZXJMSX", CtrlName = "txtOldZXJMSX", Type = FieldType.String, DbTitle = "原主芯截面上限", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 22)]
        public string OLD_XLXSBJDYZZC_ZXJMSX
        {
            // Mapped as a 22-character string while the live bound is a number; it carries the
            // text the select returned and feeds only the WHERE of UpdateSql.
            get { return _OLD_XLXSBJDYZZC_ZXJMSX; }
            set { _OLD_XLXSBJDYZZC_ZXJMSX = value; }
        }
        private string _OLD_XLXSBJDYZZC_ZXJMSX; 

        /// <summary>
        /// 主芯截面下限
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZC_ZXJMXX", CtrlName = "txtZXJMXX", Type = FieldType.Number, DbTitle = "主芯截面下限", DefaultValue = "0", IsAllowNull = true, IsKey = true, Length = 0)]
        public string XLXSBJDYZZC_ZXJMXX
        {
            // Like the upper bound, an update can change it, and DeleteSql matches it as it stands
            // now rather than through the OLD_ copy.
            get { return _XLXSBJDYZZC_ZXJMXX; }
            set { _XLXSBJDYZZC_ZXJMXX = value; }
        }
        private string _XLXSBJDYZZC_ZXJMXX;

        /// <summary>
        /// 原主芯截面下限ID
        /// </summary>
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZC_ZXJMXX", CtrlName = "txtOldZXJMXX", Type = FieldType.String, DbTitle = "原主芯截面下限", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 22)]
        public string OLD_XLXSBJDYZZC_ZXJMXX
        {
            // The three OLD_ values must come from the same load; if any of them differs from the
            // stored row, the update reaches another row or none.
            get { return _OLD_XLXSBJDYZZC_ZXJMXX; }
            set { _OLD_XLXSBJDYZZC_ZXJMXX = value; }
        }
        private string _OLD_XLXSBJDYZZC_ZXJMXX; 

        /// <summary>
        /// 调价因子编码
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZC_YZID", CtrlName = "cbxYZID", DbTitle = "调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 10)]
        public string XLXSBJDYZZC_YZID
        {
            // Marked as a key and used by EntitySelSql both in its WHERE and in the join to
            // XLXSTZYZ, but UpdateSql and DeleteSql neither match nor set it, so it cannot be
            // changed through this entity.
            get { return _XLXSBJDYZZC_YZID; }
            set { _XLXSBJDYZZC_YZID = value; }
        }
        private string _XLXSBJDYZZC_YZID; 

        /// <summary>
        /// 调价方式
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSTZYZ_JJFS", CtrlName = "cbxJJFS", DbTitle = "调价方式", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2)]
        public string XLXSTZYZ_JJFS
        {
            // Comes from XLXSTZYZ, not from this table: the left join on the factor code with
            // XLXSTZYZ_MXBH='BJD' fills it, and it is null when no such row exists.
            get { return _XLXSTZYZ_JJFS; }
            set { _XLXSTZYZ_JJFS = value; }
        }
        // No statement here writes this value, and QuerySelSql returns neither it nor the OLD_
        // aliases, so only an entity loaded through EntitySelSql holds them.
        private string _XLXSTZYZ_JJFS; 

        /// <summary>
        /// 产品目录因子值
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZC_CPMLYZZ", CtrlName = "txtCPMLYZZ", Type = FieldType.Number, DbTitle = "产品目录因子值", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSBJDYZZC_CPMLYZZ
        {
            // One of four factor values (CPML, RDT, PB, NH), all mapped as numbers held in strings
            // with default "0"; UpdateSql writes all four on every update, so a field the user did
            // not touch must still hold its loaded value.
            get { return _XLXSBJDYZZC_CPMLYZZ; }
            set { _XLXSBJDYZZC_CPMLYZZ = value; }
        }
        private string _XLXSBJDYZZC_CPMLYZZ; 

        /// <summary>
        /// 软导体因子值
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZC_RDTYZZ", CtrlName = "txtRDTYZZ", Type = FieldType.Number, DbTitle = "软导体因子值", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSBJDYZZC_RDTYZZ
        {
            // Written by UpdateSql together with the other three factor values.
            get { return _XLXSBJDYZZC_RDTYZZ; }
            set { _XLXSBJDYZZC_RDTYZZ = value; }
        }
        private string _XLXSBJDYZZC_RDTYZZ;

        /// <summary>
        /// 屏蔽因子值
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZC_PBYZZ", CtrlName = "txtPBYZZ", Type = FieldType.Number, DbTitle = "屏蔽因子值", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSBJDYZZC_PBYZZ
        {
            // Returned by both selects and written on every update.
            get { return _XLXSBJDYZZC_PBYZZ; }
            set { _XLXSBJDYZZC_PBYZZ = value; }
        }
        private string _XLXSBJDYZZC_PBYZZ;

        /// <summary>
        /// 耐火因子值
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZC_NHYZZ", CtrlName = "txtNHYZZ", Type = FieldType.Number, DbTitle = "耐火因子值", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSBJDYZZC_NHYZZ
        {
            // Last of the four factor values; the same rules apply as for the product catalogue
            // value.
            get { return _XLXSBJDYZZC_NHYZZ; }
            set { _XLXSBJDYZZC_NHYZZ = value; }
        }
        private string _XLXSBJDYZZC_NHYZZ; 
        
        /// <summary>
        /// 备注
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZC_BZ", CtrlName = "txtBZ", DbTitle = "备注", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 500)]
        public string XLXSBJDYZZC_BZ
        {
            // Allows up to 500 characters and is overwritten on every update.
            get { return _XLXSBJDYZZC_BZ; }
            set { _XLXSBJDYZZC_BZ = value; }
        }
        private string _XLXSBJDYZZC_BZ; 

        /// <summary>
        /// 维护人
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZC_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJDYZZC_WHR
        {
            // UpdateSql overwrites the three maintainer columns with whatever the entity holds,
            // and nothing in this class fills them.
            get { return _XLXSBJDYZZC_WHR; }
            set { _XLXSBJDYZZC_WHR = value; }
        }
        private string _XLXSBJDYZZC_WHR; 

        /// <summary>
        /// 维护人工号
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZC_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZC_WHRID
        {
            // Stored up to 10 characters alongside the maintainer name.
            get { return _XLXSBJDYZZC_WHRID; }
            set { _XLXSBJDYZZC_WHRID = value; }
        }
        private string _XLXSBJDYZZC_WHRID; 

        /// <summary>
        /// 维护日期
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZC_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZC_WHSJ
        {
            // Mapped as a date-time but carried as text, so its format is decided wherever it is
            // set before the update.
            get { return _XLXSBJDYZZC_WHSJ; }
            set { _XLXSBJDYZZC_WHSJ = value; }
        }
        private string _XLXSBJDYZZC_WHSJ;
    }
}
