/*
 * Maps one price-adjustment factor row of XLXSJGBYZZ9 in DBERP onto an EntityManager: TableMap
 * holds its list, load, update, insert and delete SQL, and each ColumnMap pairs a property with a
 * database field, control name and title, whose field name the SQL parameters reuse. The OLD_
 * properties keep the model, specification and voltage as loaded, so an edit can still find its
 * row. Every property is a plain get/set over its own field.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL.Page;
using BraraRia.N_WORKFLOW.Base;
using BraraRia.N_PUBLIC;
using System;
namespace BraraRia.CableSalesQuote
{
     // The entity query left-joins XLXSTZYZ only on rows with MXBH 'BJD' to read the adjustment
     // method, so a factor with no such row still loads, with an empty method. The update finds
     // its row by the current price table id and factor code plus the OLD_ model, specification
     // and voltage values, which lets those three keys be edited; the delete finds it by the table
     // key (price table, model, specification, voltage, factor code). Both store or match a null
     // specification or voltage as a single space, and the update writes a null factor value as 0.
     [TableMap(DB = "DBERP", DbTableName = "XLXSJGBYZZ9", Umid = 100860160, IsWorkFlow = false, IsAttach = false, UseWhr = false, QuerySelSql = @"select XLXSJGBYZZ9_JGBID, XLXSJGBYZZ9_XLXHID, XLXSJGBYZZ9_XLGGID, XLXSJGBYZZ9_DYDJID, 
 XLXSJGBYZZ9_YZID, XLXSJGBYZZ9_YZZ, XLXSJGBYZZ9_WHR, XLXSJGBYZZ9_WHRID, XLXSJGBYZZ9_WHSJ 
 from XLXSJGBYZZ9 
 where 1=1 ", EntitySelSql = @" select XLXSJGBYZZ9_JGBID, XLXSJGBYZZ9_YZID, XLXSTZYZ_JJFS,XLXSJGBYZZ9_BZ,  XLXSJGBYZZ9_XLXHID, XLXSJGBYZZ9_XLGGID, XLXSJGBYZZ9_DYDJID, XLXSJGBYZZ9_YZZ, XLXSJGBYZZ9_WHR, XLXSJGBYZZ9_WHRID, XLXSJGBYZZ9_WHSJ  from XLXSJGBYZZ9 left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSJGBYZZ9_YZID and XLXSTZYZ_MXBH='BJD'  where XLXSJGBYZZ9_JGBID =:XLXSJGBYZZ9_JGBID and XLXSJGBYZZ9_YZID =:XLXSJGBYZZ9_YZID   and XLXSJGBYZZ9_XLXHID =:XLXSJGBYZZ9_XLXHID and XLXSJGBYZZ9_XLGGID=:XLXSJGBYZZ9_XLGGID and XLXSJGBYZZ9_DYDJID=:XLXSJGBYZZ9_DYDJID ", UpdateSql = @" update XLXSJGBYZZ9  set XLXSJGBYZZ9_JGBID = :XLXSJGBYZZ9_JGBID,XLXSJGBYZZ9_BZ=:XLXSJGBYZZ9_BZ,  XLXSJGBYZZ9_XLXHID=:XLXSJGBYZZ9_XLXHID, XLXSJGBYZZ9_XLGGID=isnull(:XLXSJGBYZZ9_XLGGID,' '), XLXSJGBYZZ9_DYDJID=isnull(:XLXSJGBYZZ9_DYDJID,' '),   XLXSJGBYZZ9_YZZ=isnull(:XLXSJGBYZZ9_YZZ,0),  XLXSJGBYZZ9_WHR=:XLXSJGBYZZ9_WHR, XLXSJGBYZZ9_WHRID=:XLXSJGBYZZ9_WHRID, XLXSJGBYZZ9_WHSJ=:XLXSJGBYZZ9_WHSJ  where XLXSJGBYZZ9_JGBID =:XLXSJGBYZZ9_JGBID  and XLXSJGBYZZ9_XLXHID =:OLD_XLXSJGBYZZ9_XLXHID and XLXSJGBYZZ9_XLGGID=:OLD_XLXSJGBYZZ9_XLGGID and XLXSJGBYZZ9_DYDJID=:OLD_XLXSJGBYZZ9_DYDJID and XLXSJGBYZZ9_YZID=:XLXSJGBYZZ9_YZID ", InsertSql = @" select XLXSJGBYZZ9_JGBID from XLXSJGBYZZ9 where 1 <> 1 ", DeleteSql = @" delete from XLXSJGBYZZ9 where XLXSJGBYZZ9_JGBID =:XLXSJGBYZZ9_JGBID  and XLXSJGBYZZ9_XLXHID=:XLXSJGBYZZ9_XLXHID and XLXSJGBYZZ9_XLGGID=isnull(:XLXSJGBYZZ9_XLGGID,' ') and XLXSJGBYZZ9_DYDJID=isnull(:XLXSJGBYZZ9_DYDJID,' ') and XLXSJGBYZZ9_YZID=:XLXSJGBYZZ9_YZID ")]
    public class PriceFactor : EntityManager
    {
        // Price table id, required, length 8. The update matches on it and sets it to the same
        // parameter, so an update never moves a factor to another price table.
        private string _PriceTableId;
        [ColumnMap(DbField = "XLXSJGBYZZ9_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表编号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 8)]
        public string PriceTableId
        {
            get { return _PriceTableId; }
            set { _PriceTableId = value; }
        }
        private string _ModelId;
        // Held as a string though typed Number. The update sets the new model but finds the row by
        // OldModelId: with OLD_ model X and new model Y, the where clause matches X and the set
        // writes Y.
        [ColumnMap(DbField = "XLXSJGBYZZ9_XLXHID", CtrlName = "cbxXLXHID", DbTitle = "型号", Type = FieldType.Number, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 40)]
        public string ModelId
        {
            get { return _ModelId; }
            set { _ModelId = value; }
        }
        // Must hold the model as loaded; if it held the edited one after a change, the update
        // would match no row.
        private string _OldModelId;
        [ColumnMap(DbField = "OLD_XLXSJGBYZZ9_XLXHID", CtrlName = "txtOLD_XLXHID", DbTitle = "原型号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 40, PrintVisible = false)]
        public string OldModelId
        {
            get { return _OldModelId; }
            set { _OldModelId = value; }
        }
        private string _SpecificationId;
        // Defaults to a single space, the same value the update and delete put in place of null,
        // so a blank specification is stored and matched as a space.
        [ColumnMap(DbField = "XLXSJGBYZZ9_XLGGID", CtrlName = "txtXLGGID", DbTitle = "规格", Type = FieldType.String, DefaultValue = " ", IsAllowNull = true, IsKey = true, Length = 40)]
        public string SpecificationId
        {
            get { return _SpecificationId; }
            set { _SpecificationId = value; }
        }
        // The update compares it without isnull, so for a blank specification it must carry the
        // single space; a null compares as unknown in SQL and matches nothing.
        private string _OldSpecificationId;
        [ColumnMap(DbField = "OLD_XLXSJGBYZZ9_XLGGID", CtrlName = "txtOLD_XLGGID", DbTitle = "原规格", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 40, PrintVisible = false)]
        public string OldSpecificationId
        {
            get { return _OldSpecificationId; }
            set { _OldSpecificationId = value; }
        }
        private string _VoltageLevelId;
        // The entity load compares it without isnull, so loading a row with a blank voltage level
        // needs the single space, as the update and delete store it.
        [ColumnMap(DbField = "XLXSJGBYZZ9_DYDJID", CtrlName = "cbxDYDJID", DbTitle = "电压等级", Type = FieldType.Number, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20)]
        public string VoltageLevelId
        {
            get { return _VoltageLevelId; }
            set { _VoltageLevelId = value; }
        }
        private string _OldVoltageLevelId;
        // Same rule as the old specification: it must carry the stored value, a space when blank,
        // or the update finds no row.
        [ColumnMap(DbField = "OLD_XLXSJGBYZZ9_DYDJID", CtrlName = "txtOLD_DYDJID", DbTitle = "原电压等级", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20, PrintVisible = false)]
        public string OldVoltageLevelId
        {
            get { return _OldVoltageLevelId; }
            set { _OldVoltageLevelId = value; }
        }
        private string _FactorCode;
        // The update matches the factor code by its current value and never sets it, so an edit
        // cannot change which factor a row holds.
        [ColumnMap(DbField = "XLXSJGBYZZ9_YZID", CtrlName = "cbxYZID", DbTitle = "调价因子编码", Type = FieldType.Number, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string FactorCode
        {
            get { return _FactorCode; }
            set { _FactorCode = value; }
        }
        private string _OldFactorCode;
        [ColumnMap(DbField = "OLD_XLXSJGBYZZ9_YZID", CtrlName = "txtOLD_YZID", DbTitle = "原调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string OldFactorCode
        {
            get { return _OldFactorCode; }
            set { _OldFactorCode = value; }
        }
        private string _AdjustmentMethod;
        // Read from the joined XLXSTZYZ row; no update column writes it, so changing it here
        // stores nothing.
        [ColumnMap(DbField = "XLXSTZYZ_JJFS", CtrlName = "cbxJJFS", DbTitle = "调价方式", Type = FieldType.Number, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2)]
        public string AdjustmentMethod
        {
            get { return _AdjustmentMethod; }
            set { _AdjustmentMethod = value; }
        }
        private string _FactorValue;
        // Text typed as Number; its default "0" equals what the update writes for null.
        [ColumnMap(DbField = "XLXSJGBYZZ9_YZZ", CtrlName = "txtYZZ", Type = FieldType.Number, DbTitle = "因子值", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string FactorValue
        {
            get { return _FactorValue; }
            set { _FactorValue = value; }
        }
        private string _Remark;
        // The load and update carry the remark, but the list query does not select it, so list
        // rows have none.
        [ColumnMap(DbField = "XLXSJGBYZZ9_BZ", CtrlName = "txtBZ", DbTitle = "备注", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }
        // Maintainer name, number and time go into the update as given, with no isnull, so a null
        // here clears the stored value.
        private string _MaintainedBy;
        [ColumnMap(DbField = "XLXSJGBYZZ9_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string MaintainedBy
        {
            get { return _MaintainedBy; }
            set { _MaintainedBy = value; }
        }
        private string _MaintainerId;
        [ColumnMap(DbField = "XLXSJGBYZZ9_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string MaintainerId
        {
            get { return _MaintainerId; }
            set { _MaintainerId = value; }
        }
        private string _MaintainedTime;
        [ColumnMap(DbField = "XLXSJGBYZZ9_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string MaintainedTime
        {
            get { return _MaintainedTime; }
            set { _MaintainedTime = value; }
        }
    }
}
