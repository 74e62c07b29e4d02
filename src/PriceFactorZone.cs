/*
 * Maps one row of the XLXSBJDYZZE table to a framework entity. The TableMap attribute holds the
 * SQL that lists, loads, updates and deletes rows. Each ColumnMap ties a property to a database
 * column, a form control name and a display title, and every value is kept as a string whatever
 * its FieldType. A row is found by price table number, model, voltage level and the core section
 * and quote quantity bounds. Update finds the row through the OLD_ properties, so they must hold
 * the loaded key values before an edited entity is saved.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_MODEL.Page;
    using System;
    using System.ComponentModel;

    /// <summary>
    /// 调价因子因子值对象
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDYZZE", Umid = 100860086, IsWorkFlow = false, IsAttach = false, UseWhr = false,
        QuerySelSql = "select XLXSBJDYZZE_JGBID, XLXSBJDYZZE_XLXHID, XLXSBJDYZZE_DYDJID, XLXSBJDYZZE_ZXJMSX, XLXSBJDYZZE_ZXJMXX, XLXSBJDYZZE_BJSLSX, XLXSBJDYZZE_BJSLXX, \r\n XLXSBJDYZZE_YZID, XLXSBJDYZZE_YZZ, XLXSBJDYZZE_WHR, XLXSBJDYZZE_WHRID, XLXSBJDYZZE_WHSJ \r\n from XLXSBJDYZZE \r\n where 1=1 ",
        EntitySelSql = " select XLXSBJDYZZE_JGBID, XLXSBJDYZZE_YZID, XLXSTZYZ_JJFS,  XLXSBJDYZZE_XLXHID, XLXSBJDYZZE_DYDJID, XLXSBJDYZZE_ZXJMSX, XLXSBJDYZZE_ZXJMXX, XLXSBJDYZZE_BJSLSX, XLXSBJDYZZE_BJSLXX,  XLXSBJDYZZE_YZZ, XLXSBJDYZZE_WHR, XLXSBJDYZZE_WHRID, XLXSBJDYZZE_WHSJ  from XLXSBJDYZZE left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZE_YZID and XLXSTZYZ_MXBH='BJD'  where XLXSBJDYZZE_JGBID =:XLXSBJDYZZE_JGBID and XLXSBJDYZZE_YZID =:XLXSBJDYZZE_YZID   and XLXSBJDYZZE_XLXHID =:XLXSBJDYZZE_XLXHID and XLXSBJDYZZE_DYDJID=:XLXSBJDYZZE_DYDJID  and XLXSBJDYZZE_ZXJMSX=:XLXSBJDYZZE_ZXJMSX and XLXSBJDYZZE_ZXJMXX=:XLXSBJDYZZE_ZXJMXX and XLXSBJDYZZE_BJSLSX=:XLXSBJDYZZE_BJSLSX and XLXSBJDYZZE_BJSLXX=:XLXSBJDYZZE_BJSLXX",
        UpdateSql = " update XLXSBJDYZZE  set XLXSBJDYZZE_JGBID = :XLXSBJDYZZE_JGBID,  XLXSBJDYZZE_XLXHID=:XLXSBJDYZZE_XLXHID, XLXSBJDYZZE_DYDJID=isnull(:XLXSBJDYZZE_DYDJID,' '),   XLXSBJDYZZE_ZXJMSX=isnull(:XLXSBJDYZZE_ZXJMSX,0), XLXSBJDYZZE_ZXJMXX=isnull(:XLXSBJDYZZE_ZXJMXX,0), XLXSBJDYZZE_BJSLSX=isnull(:XLXSBJDYZZE_BJSLSX,0), XLXSBJDYZZE_BJSLXX=isnull(:XLXSBJDYZZE_BJSLXX,0),XLXSBJDYZZE_YZZ=isnull(:XLXSBJDYZZE_YZZ,0),  XLXSBJDYZZE_WHR=:XLXSBJDYZZE_WHR, XLXSBJDYZZE_WHRID=:XLXSBJDYZZE_WHRID, XLXSBJDYZZE_WHSJ=:XLXSBJDYZZE_WHSJ  where XLXSBJDYZZE_JGBID =:XLXSBJDYZZE_JGBID  and XLXSBJDYZZE_XLXHID =:OLD_XLXSBJDYZZE_XLXHID and XLXSBJDYZZE_DYDJID=:OLD_XLXSBJDYZZE_DYDJID and XLXSBJDYZZE_ZXJMSX=:OLD_XLXSBJDYZZE_ZXJMSX and XLXSBJDYZZE_ZXJMXX=:OLD_XLXSBJDYZZE_ZXJMXX and XLXSBJDYZZE_BJSLSX=:OLD_XLXSBJDYZZE_BJSLSX and XLXSBJDYZZE_BJSLXX=:OLD_XLXSBJDYZZE_BJSLXX and XLXSBJDYZZE_YZID=:XLXSBJDYZZE_YZID",
        InsertSql = " select XLXSBJDYZZE_JGBID from XLXSBJDYZZE where 1 <> 1 ",
        DeleteSql = " delete from XLXSBJDYZZE where XLXSBJDYZZE_JGBID =:XLXSBJDYZZE_JGBID  and XLXSBJDYZZE_XLXHID=:XLXSBJDYZZE_XLXHID and XLXSBJDYZZE_DYDJID=isnull(:XLXSBJDYZZE_DYDJID,' ') and XLXSBJDYZZE_ZXJMSX=:XLXSBJDYZZE_ZXJMSX and XLXSBJDYZZE_ZXJMXX=:XLXSBJDYZZE_ZXJMXX and XLXSBJDYZZE_BJSLSX=:XLXSBJDYZZE_BJSLSX and XLXSBJDYZZE_BJSLXX=:XLXSBJDYZZE_BJSLXX")]
    public class PriceFactorZone : EntityManager
    {
        // Each property has one backing field, and none is initialised, so each field is null
        // until the framework or a caller sets it.
        private string _XLXSBJDYZZE_JGBID;
        private string _XLXSBJDYZZE_XLXHID;
        // Each OLD_ field keeps the value a key column had when the row was loaded, so UpdateSql
        // can still find the row after the current value has been edited.
        private string _OLD_XLXSBJDYZZE_XLXHID;
        private string _XLXSBJDYZZE_DYDJID;
        private string _OLD_XLXSBJDYZZE_DYDJID;
        private string _XLXSBJDYZZE_ZXJMSX;
        private string _OLD_XLXSBJDYZZE_ZXJMSX;
        private string _XLXSBJDYZZE_ZXJMXX;
        private string _OLD_XLXSBJDYZZE_ZXJMXX;
        private string _XLXSBJDYZZE_BJSLSX;
        private string _OLD_XLXSBJDYZZE_BJSLSX;
        private string _XLXSBJDYZZE_BJSLXX;
        private string _OLD_XLXSBJDYZZE_BJSLXX;
        private string _XLXSBJDYZZE_YZID;
        private string _OLD_XLXSBJDYZZE_YZID;
        private string _XLXSTZYZ_JJFS;
        private string _XLXSBJDYZZE_YZZ;
        private string _XLXSBJDYZZE_WHR;
        private string _XLXSBJDYZZE_WHRID;
        private string _XLXSBJDYZZE_WHSJ;

        // UpdateSql both sets the table number from this value and matches on it, so an update
        // writes it back unchanged and cannot move a row to another price table.
        [ColumnMap(DbField = "XLXSBJDYZZE_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表编号", Type = FieldType.Number, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 8)]
        public string PriceTableNumber
        {
            get
            {
                return this._XLXSBJDYZZE_JGBID;
            }
            set
            {
                this._XLXSBJDYZZE_JGBID = value;
            }
        }

        // UpdateSql writes this value but finds the row through OriginalModelId. To change a row's
        // model, set this property and leave the original as it was loaded.
        [ColumnMap(DbField = "XLXSBJDYZZE_XLXHID", CtrlName = "cbxXLXHID", DbTitle = "型号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 40)]
        public string ModelId
        {
            get
            {
                return this._XLXSBJDYZZE_XLXHID;
            }
            set
            {
                this._XLXSBJDYZZE_XLXHID = value;
            }
        }

        // UpdateSql's where clause uses this value as :OLD_XLXSBJDYZZE_XLXHID in place of ModelId,
        // so it must match the model stored in the row.
        [ColumnMap(DbField = "OLD_XLXSBJDYZZE_XLXHID", CtrlName = "txtOLD_XLXHID", DbTitle = "原型号", Type = FieldType.Number, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 40, PrintVisible = false)]
        public string OriginalModelId
        {
            get
            {
                return this._OLD_XLXSBJDYZZE_XLXHID;
            }
            set
            {
                this._OLD_XLXSBJDYZZE_XLXHID = value;
            }
        }

        // UpdateSql stores a single space when this is null, through isnull(...,' '). DeleteSql
        // applies the same isnull, so deleting with a null voltage level matches a row saved
        // without one. Update and delete both filter on this column, although its ColumnMap does
        // not mark it as a key.
        [ColumnMap(DbField = "XLXSBJDYZZE_DYDJID", CtrlName = "cbxDYDJID", DbTitle = "电压等级", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20)]
        public string VoltageLevelId
        {
            get
            {
                return this._XLXSBJDYZZE_DYDJID;
            }
            set
            {
                this._XLXSBJDYZZE_DYDJID = value;
            }
        }

        // UpdateSql compares this value directly, without isnull. For a row saved with no voltage
        // level it must therefore hold the stored single space.
        [ColumnMap(DbField = "OLD_XLXSBJDYZZE_DYDJID", CtrlName = "txtOLD_DYDJID", DbTitle = "原电压等级", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20, PrintVisible = false)]
        public string OriginalVoltageLevelId
        {
            get
            {
                return this._OLD_XLXSBJDYZZE_DYDJID;
            }
            set
            {
                this._OLD_XLXSBJDYZZE_DYDJID = value;
            }
        }

        // This is the upper bound of the core cross-section band. UpdateSql stores 0 in place of
        // null, while EntitySelSql and DeleteSql compare the value exactly, with no isnull.
        [ColumnMap(DbField = "XLXSBJDYZZE_ZXJMSX", CtrlName = "txtZXJMSX", DbTitle = "主芯截面上限", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0)]
        public string CoreSectionUpperLimit
        {
            get
            {
                return this._XLXSBJDYZZE_ZXJMSX;
            }
            set
            {
                this._XLXSBJDYZZE_ZXJMSX = value;
            }
        }

        // UpdateSql's where clause uses this loaded upper core section bound to find the row.
        [ColumnMap(DbField = "OLD_XLXSBJDYZZE_ZXJMSX", CtrlName = "txtOLD_ZXJMSX", DbTitle = "原主芯截面上限", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string OriginalCoreSectionUpperLimit
        {
            get
            {
                return this._OLD_XLXSBJDYZZE_ZXJMSX;
            }
            set
            {
                this._OLD_XLXSBJDYZZE_ZXJMSX = value;
            }
        }

        // Like the upper bound, this lower bound becomes 0 on update when it is null. A band saved
        // as null to null is stored as 0 to 0 and must afterwards be loaded or deleted with 0, not
        // null.
        [ColumnMap(DbField = "XLXSBJDYZZE_ZXJMXX", CtrlName = "txtZXJMXX", DbTitle = "主芯截面下限", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0)]
        public string CoreSectionLowerLimit
        {
            get
            {
                return this._XLXSBJDYZZE_ZXJMXX;
            }
            set
            {
                this._XLXSBJDYZZE_ZXJMXX = value;
            }
        }

        [ColumnMap(DbField = "OLD_XLXSBJDYZZE_ZXJMXX", CtrlName = "txtOLD_ZXJMXX", DbTitle = "原主芯截面下限", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string OriginalCoreSectionLowerLimit
        {
            get
            {
                return this._OLD_XLXSBJDYZZE_ZXJMXX;
            }
            set
            {
                this._OLD_XLXSBJDYZZE_ZXJMXX = value;
            }
        }

        // This is the upper bound of the quote quantity band. Update writes null as 0, and load
        // and delete compare the value exactly.
        [ColumnMap(DbField = "XLXSBJDYZZE_BJSLSX", CtrlName = "txtBJSLSX", DbTitle = "报价数量上限", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0)]
        public string QuoteQuantityUpperLimit
        {
            get
            {
                return this._XLXSBJDYZZE_BJSLSX;
            }
            set
            {
                this._XLXSBJDYZZE_BJSLSX = value;
            }
        }

        // UpdateSql's where clause uses this loaded quantity upper bound to find the row.
        [ColumnMap(DbField = "OLD_XLXSBJDYZZE_BJSLSX", CtrlName = "txtOLD_BJSLSX", DbTitle = "原报价数量上限", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string OriginalQuoteQuantityUpperLimit
        {
            get
            {
                return this._OLD_XLXSBJDYZZE_BJSLSX;
            }
            set
            {
                this._OLD_XLXSBJDYZZE_BJSLSX = value;
            }
        }

        // This is the lower quote quantity bound. It follows the same rule: null is stored as 0 on
        // update and compared exactly elsewhere.
        [ColumnMap(DbField = "XLXSBJDYZZE_BJSLXX", CtrlName = "txtBJSLXX", DbTitle = "报价数量下限", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0)]
        public string QuoteQuantityLowerLimit
        {
            get
            {
                return this._XLXSBJDYZZE_BJSLXX;
            }
            set
            {
                this._XLXSBJDYZZE_BJSLXX = value;
            }
        }

        // UpdateSql matches the stored quantity lower bound against this loaded value.
        [ColumnMap(DbField = "OLD_XLXSBJDYZZE_BJSLXX", CtrlName = "txtOLD_BJSLXX", DbTitle = "原报价数量下限", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string OriginalQuoteQuantityLowerLimit
        {
            get
            {
                return this._OLD_XLXSBJDYZZE_BJSLXX;
            }
            set
            {
                this._OLD_XLXSBJDYZZE_BJSLXX = value;
            }
        }

        // EntitySelSql needs this code to load a row, and UpdateSql finds the row by it without
        // setting it, so an update leaves the stored factor code unchanged.
        [ColumnMap(DbField = "XLXSBJDYZZE_YZID", CtrlName = "cbxYZID", DbTitle = "调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string FactorCode
        {
            get
            {
                return this._XLXSBJDYZZE_YZID;
            }
            set
            {
                this._XLXSBJDYZZE_YZID = value;
            }
        }

        [ColumnMap(DbField = "OLD_XLXSBJDYZZE_YZID", CtrlName = "txtOLD_YZID", DbTitle = "原调价因子编码", Type = FieldType.Number, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string OLD_XLXSBJDYZZE_YZID
        {
            get
            {
                return this._OLD_XLXSBJDYZZE_YZID;
            }
            set
            {
                this._OLD_XLXSBJDYZZE_YZID = value;
            }
        }

        // This value comes from the XLXSTZYZ table through EntitySelSql's left join, which only
        // takes rows whose XLXSTZYZ_MXBH is 'BJD'. If no such row exists, the join gives no value.
        // QuerySelSql does not select this column and UpdateSql never writes it.
        [ColumnMap(DbField = "XLXSTZYZ_JJFS", CtrlName = "cbxJJFS", DbTitle = "调价方式", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2)]
        public string PricingMethod
        {
            get
            {
                return this._XLXSTZYZ_JJFS;
            }
            set
            {
                this._XLXSTZYZ_JJFS = value;
            }
        }

        // The factor value is stored as 0 when it is null on update, and it is not part of any
        // where clause.
        [ColumnMap(DbField = "XLXSBJDYZZE_YZZ", CtrlName = "txtYZZ", Type = FieldType.Number, DbTitle = "因子值", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string FactorValue
        {
            get
            {
                return this._XLXSBJDYZZE_YZZ;
            }
            set
            {
                this._XLXSBJDYZZE_YZZ = value;
            }
        }

        // UpdateSql writes the maintainer name as given, with no null default, and treats the
        // staff number and time below the same way.
        [ColumnMap(DbField = "XLXSBJDYZZE_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string MaintainedBy
        {
            get
            {
                return this._XLXSBJDYZZE_WHR;
            }
            set
            {
                this._XLXSBJDYZZE_WHR = value;
            }
        }

        // Unlike its neighbours, this property keeps the raw column name, so code that binds by
        // property name must use XLXSBJDYZZE_WHRID.
        [ColumnMap(DbField = "XLXSBJDYZZE_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.Number, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZE_WHRID
        {
            get
            {
                return this._XLXSBJDYZZE_WHRID;
            }
            set
            {
                this._XLXSBJDYZZE_WHRID = value;
            }
        }

        // The value is held as a string although it is mapped as FieldType.DateTime, and this
        // class does no conversion to a date.
        [ColumnMap(DbField = "XLXSBJDYZZE_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string MaintenanceTime
        {
            get
            {
                return this._XLXSBJDYZZE_WHSJ;
            }
            set
            {
                this._XLXSBJDYZZE_WHSJ = value;
            }
        }
    }
}
