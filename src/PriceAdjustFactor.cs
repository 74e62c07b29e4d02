/*
 * Maps one row of the XLXSBJDYZZB table to an entity whose properties all hold strings. The
 * TableMap attribute on the class carries the SQL for listing, loading, updating, inserting and
 * deleting rows. Each ColumnMap attribute ties a property to a database column name and a page
 * control name. The colon-prefixed placeholders in that SQL use the same names as the DbField
 * values below, so renaming a DbField means editing the SQL text to match.
 */
using System;
using System.Data.OleDb;
using System.Web.UI;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// QuerySelSql lists rows without the adjustment method. EntitySelSql loads one row by all
    /// three key columns and left-joins XLXSTZYZ rows whose MXBH is 'BJD' to add XLXSTZYZ_JJFS, so
    /// that column comes back NULL when no matching factor row exists. UpdateSql finds the row by
    /// the old sales unit value, which lets the sales unit itself be changed.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDYZZB", Umid = 100860054, IsWorkFlow = false, IsAttach = false, UseWhr = false, QuerySelSql = "select XLXSBJDYZZB_JGBID, XLXSBJDYZZB_YZID, XLXSBJDYZZB_SYDWID, XLXSBJDYZZB_YZZ,XLXSBJDYZZB_MINC,XLXSBJDYZZB_MAXC, XLXSBJDYZZB_WHR, XLXSBJDYZZB_WHRID, XLXSBJDYZZB_WHSJ \r\n from XLXSBJDYZZB \r\n where 1=1 ", EntitySelSql = " select XLXSBJDYZZB_JGBID, XLXSBJDYZZB_YZID, XLXSTZYZ_JJFS, XLXSBJDYZZB_SYDWID, \r\n    XLXSBJDYZZB_YZZ,XLXSBJDYZZB_MINC,XLXSBJDYZZB_MAXC,  XLXSBJDYZZB_WHR, XLXSBJDYZZB_WHRID, XLXSBJDYZZB_WHSJ \r\n from XLXSBJDYZZB left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZB_YZID and XLXSTZYZ_MXBH='BJD' \r\n where XLXSBJDYZZB_JGBID =:XLXSBJDYZZB_JGBID and XLXSBJDYZZB_YZID =:XLXSBJDYZZB_YZID and XLXSBJDYZZB_SYDWID=:XLXSBJDYZZB_SYDWID", UpdateSql = " update XLXSBJDYZZB \r\n set XLXSBJDYZZB_JGBID = :XLXSBJDYZZB_JGBID, XLXSBJDYZZB_SYDWID=:XLXSBJDYZZB_SYDWID,XLXSBJDYZZB_WHR= :XLXSBJDYZZB_WHR, XLXSBJDYZZB_WHRID = :XLXSBJDYZZB_WHRID, XLXSBJDYZZB_WHSJ=:XLXSBJDYZZB_WHSJ \r\n where XLXSBJDYZZB_JGBID =:XLXSBJDYZZB_JGBID and XLXSBJDYZZB_SYDWID=:OLD_XLXSBJDYZZB_SYDWID ", InsertSql = @" select XLXSBJDYZZB_JGBID from XLXSBJDYZZB where 1 <> 1 ", DeleteSql = @" delete from XLXSBJDYZZB where XLXSBJDYZZB_JGBID =:XLXSBJDYZZB_JGBID and XLXSBJDYZZB_SYDWID=:XLXSBJDYZZB_SYDWID ")]
    public class PriceAdjustFactor : EntityManager
    {

        /// <summary>
        /// One of the three IsKey columns, with FactorCode and SalesUnitId, that EntitySelSql
        /// matches on. Its ColumnMap marks it not-null with a length of 8.
        /// </summary>
        private string _PriceTableId;
        [ColumnMap(DbField = "XLXSBJDYZZB_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表编号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 8)]
        public string PriceTableId
        {
            get { return _PriceTableId; }
            set { _PriceTableId = value; }
        }

        /// <summary>
        /// Marked as a key yet allowed to be null. EntitySelSql matches on it and also uses it to
        /// join XLXSTZYZ for the adjustment method.
        /// </summary>
        private string _FactorCode;
        [ColumnMap(DbField = "XLXSBJDYZZB_YZID", CtrlName = "cbxYZID", DbTitle = "调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 10)]
        public string FactorCode
        {
            get { return _FactorCode; }
            set { _FactorCode = value; }
        }

        private string _OldFactorCode;
        [ColumnMap(DbField = "OLD_XLXSBJDYZZB_YZID", CtrlName = "txtOLD_YZID", DbTitle = "原调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string OldFactorCode
        {
            get { return _OldFactorCode; }
            set { _OldFactorCode = value; }
        }

        private string _SalesUnitId;
        [ColumnMap(DbField = "XLXSBJDYZZB_SYDWID", CtrlName = "cbxSYDWID", DbTitle = "销售单位ID", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 4)]
        public string SalesUnitId
        {
            get { return _SalesUnitId; }
            set { _SalesUnitId = value; }
        }

        /// <summary>
        /// Must hold the sales unit the row had when it was loaded, because UpdateSql locates the
        /// row through :OLD_XLXSBJDYZZB_SYDWID. SalesUnitId carries the new value that gets
        /// written.
        /// </summary>
        private string _OldSalesUnitId;
        [ColumnMap(DbField = "OLD_XLXSBJDYZZB_SYDWID", CtrlName = "txtOLD_SYDWID", DbTitle = "原销售单位ID", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 4)]
        public string OldSalesUnitId
        {
            get { return _OldSalesUnitId; }
            set { _OldSalesUnitId = value; }
        }

        /// <summary>
        /// Comes from the joined XLXSTZYZ table rather than XLXSBJDYZZB, so EntitySelSql is the
        /// only shown SQL that reads it and no shown SQL writes it.
        /// </summary>
        private string _AdjustMethod;
        [ColumnMap(DbField = "XLXSTZYZ_JJFS", CtrlName = "cbxJJFS", DbTitle = "调价方式", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2)]
        public string AdjustMethod
        {
            get { return _AdjustMethod; }
            set { _AdjustMethod = value; }
        }

        /// <summary>
        /// Declared as a Number column but held here as a string. Its ColumnMap default is "0"
        /// rather than empty.
        /// </summary>
        private string _FactorValue;
        [ColumnMap(DbField = "XLXSBJDYZZB_YZZ", CtrlName = "txtYZZ", Type = FieldType.Number, DbTitle = "因子值", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string FactorValue
        {
            get { return _FactorValue; }
            set { _FactorValue = value; }
        }

        /// <summary>
        /// Declared String with length 10 in its ColumnMap, unlike the Number type on FactorValue.
        /// The same holds for MaxValue.
        /// </summary>
        private string _MinValue;
        [ColumnMap(DbField = "XLXSBJDYZZB_MINC", CtrlName = "txtMINC", DbTitle = "最小值", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string MinValue
        {
            get { return _MinValue; }
            set { _MinValue = value; }
        }

        private string _MaxValue;
        [ColumnMap(DbField = "XLXSBJDYZZB_MAXC", CtrlName = "txtMAXC", DbTitle = "最大值", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string MaxValue
        {
            get { return _MaxValue; }
            set { _MaxValue = value; }
        }

        /// <summary>
        /// Maintainer, MaintainerId and MaintainTime are the audit columns that UpdateSql writes
        /// alongside the price table and sales unit columns.
        /// </summary>
        private string _Maintainer;
        [ColumnMap(DbField = "XLXSBJDYZZB_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string Maintainer
        {
            get { return _Maintainer; }
            set { _Maintainer = value; }
        }

        private string _MaintainerId;
        [ColumnMap(DbField = "XLXSBJDYZZB_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string MaintainerId
        {
            get { return _MaintainerId; }
            set { _MaintainerId = value; }
        }

        /// <summary>
        /// Declared as a DateTime column but held here as a string.
        /// </summary>
        private string _MaintainTime;
        [ColumnMap(DbField = "XLXSBJDYZZB_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string MaintainTime
        {
            get { return _MaintainTime; }
            set { _MaintainTime = value; }
        }

    }
}
