/*
 * Maps rows of the XLXSBJDYZZ7 price-factor table onto an EntityManager, using attribute metadata
 * alone and no methods of its own. Each property pairs a private string field with a ColumnMap
 * naming the database column, the bound page control, the length, the key flag and the default,
 * and TableMap supplies the SQL for listing, loading one row, updating, inserting and deleting.
 * Numbers and the maintenance time are also held as strings, and only the attribute's Type marks
 * them as Number or DateTime. EntitySelSql left-joins the factor table XLXSTZYZ so that
 * AdjustMethod can be filled, while QuerySelSql reads only XLXSBJDYZZ7 and ends in the always-true
 * "where 1=1" so conditions can be appended with "and". InsertSql has the always-false filter "1
 * <> 1", so it selects no rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_COMPRESS;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Data.Entity;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPROAS;
using Newtonsoft.Json;
namespace BraraRia.CableSalesQuote
{
    // Rows are keyed by adjustment table, model and the section start and end; UpdateSql also
    // matches the OLD_ values for model, voltage, core structure and both section bounds, so those
    // OLD_ fields must hold the row's values as loaded before an edit is saved.
    [TableMap(
        DB = "DBERP",
        DbTableName = "XLXSBJDYZZ7",
        Umid = 100860031,
        IsWorkFlow = false,
        IsAttach = false,
        UseWhr = false,
        QuerySelSql =
            @"select XLXSBJDYZZ7_JGBID, XLXSBJDYZZ7_XLXHID, XLXSBJDYZZ7_DYDJID, XLXSBJDYZZ7_XXJGID, XLXSBJDYZZ7_ZXJMSX, XLXSBJDYZZ7_ZXJMXX, 
 XLXSBJDYZZ7_YZID, XLXSBJDYZZ7_YZZ, XLXSBJDYZZ7_WHR, XLXSBJDYZZ7_WHRID, XLXSBJDYZZ7_WHSJ 
 from XLXSBJDYZZ7 
 where 1=1 ",
        EntitySelSql =
            @" select XLXSBJDYZZ7_JGBID, XLXSBJDYZZ7_YZID, XLXSTZYZ_JJFS,  XLXSBJDYZZ7_XLXHID, XLXSBJDYZZ7_DYDJID, XLXSBJDYZZ7_XXJGID, XLXSBJDYZZ7_ZXJMSX, XLXSBJDYZZ7_ZXJMXX, XLXSBJDYZZ7_YZZ, XLXSBJDYZZ7_WHR, XLXSBJDYZZ7_WHRID, XLXSBJDYZZ7_WHSJ  from XLXSBJDYZZ7 left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZ7_YZID and XLXSTZYZ_MXBH='BJD'  where XLXSBJDYZZ7_JGBID =:XLXSBJDYZZ7_JGBID and XLXSBJDYZZ7_YZID =:XLXSBJDYZZ7_YZID   and XLXSBJDYZZ7_XLXHID =:XLXSBJDYZZ7_XLXHID and XLXSBJDYZZ7_DYDJID=:XLXSBJDYZZ7_DYDJID  and XLXSBJDYZZ7_XXJGID =:XLXSBJDYZZ7_XXJGID and XLXSBJDYZZ7_ZXJMSX=:XLXSBJDYZZ7_ZXJMSX and XLXSBJDYZZ7_ZXJMXX=:XLXSBJDYZZ7_ZXJMXX ",
        UpdateSql =
            @" update XLXSBJDYZZ7  set XLXSBJDYZZ7_JGBID = :XLXSBJDYZZ7_JGBID,  XLXSBJDYZZ7_XLXHID=:XLXSBJDYZZ7_XLXHID, XLXSBJDYZZ7_DYDJID=:XLXSBJDYZZ7_DYDJID,   XLXSBJDYZZ7_XXJGID =:XLXSBJDYZZ7_XXJGID, XLXSBJDYZZ7_ZXJMSX=isnull(:XLXSBJDYZZ7_ZXJMSX,0), XLXSBJDYZZ7_ZXJMXX=isnull(:XLXSBJDYZZ7_ZXJMXX,0),XLXSBJDYZZ7_YZZ=isnull(:XLXSBJDYZZ7_YZZ,0),  XLXSBJDYZZ7_WHR=:XLXSBJDYZZ7_WHR, XLXSBJDYZZ7_WHRID=:XLXSBJDYZZ7_WHRID, XLXSBJDYZZ7_WHSJ=:XLXSBJDYZZ7_WHSJ  where XLXSBJDYZZ7_JGBID =:XLXSBJDYZZ7_JGBID  and XLXSBJDYZZ7_XLXHID =:OLD_XLXSBJDYZZ7_XLXHID and XLXSBJDYZZ7_DYDJID=:OLD_XLXSBJDYZZ7_DYDJID  and XLXSBJDYZZ7_XXJGID =:OLD_XLXSBJDYZZ7_XXJGID and XLXSBJDYZZ7_ZXJMSX=:OLD_XLXSBJDYZZ7_ZXJMSX and XLXSBJDYZZ7_ZXJMXX=:OLD_XLXSBJDYZZ7_ZXJMXX ",
        InsertSql =
            @" select XLXSBJDYZZ7_JGBID from XLXSBJDYZZ7 where 1 <> 1 ",
        DeleteSql =
            @" delete from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID =:XLXSBJDYZZ7_JGBID  and XLXSBJDYZZ7_XLXHID=:XLXSBJDYZZ7_XLXHID and XLXSBJDYZZ7_DYDJID=isnull(:XLXSBJDYZZ7_DYDJID,' ') and XLXSBJDYZZ7_XXJGID=isnull(:XLXSBJDYZZ7_XXJGID,' ') and XLXSBJDYZZ7_ZXJMSX=:XLXSBJDYZZ7_ZXJMSX and XLXSBJDYZZ7_ZXJMXX=:XLXSBJDYZZ7_ZXJMXX ")
    ]
    public class PriceFactorByCoreStructureEntity : EntityManager
    {
        #region--------调价表编号 XLXSBJDYZZ7_JGBID---------
        // Key column, up to 8 characters; every statement filters on it, so a row never moves to
        // another adjustment table.
        private string _AdjustTableId;
        // Binds the column to the control txtJGBID; with IsKey true and IsAllowNull false it is
        // one of the four key columns here, together with model and both section bounds.
        [ColumnMap(
         DbField = "XLXSBJDYZZ7_JGBID",
         CtrlName = "txtJGBID",
         DbTitle = "调价表编号",
         Length = 8,
         IsKey = true,
         DefaultValue = "",
         IsAllowNull = false,
         Type = FieldType.String)]
        public string AdjustTableId
        {
            // Every accessor in this class only reads or writes its backing field, with no
            // trimming, conversion or validation, so values are stored exactly as assigned.
            get { return _AdjustTableId; }
            set { _AdjustTableId = value; }
        }
        #endregion
        #region--------型号 XLXSBJDYZZ7_XLXHID---------
        // Key column. On update the new value is written, while the row is located through
        // OldModelId.
        private string _ModelId;
        // Bound to ModelComboBox with length 40, the same length as OldModelId, so any saved model
        // also fits in the old-value field.
        [ColumnMap(
         DbField = "XLXSBJDYZZ7_XLXHID",
         CtrlName = "ModelComboBox",
         DbTitle = "型号",
         Length = 40,
         IsKey = true,
         DefaultValue = "",
         IsAllowNull = false,
         Type = FieldType.String)]
        public string ModelId
        {
            get { return _ModelId; }
            set { _ModelId = value; }
        }
        #endregion
        #region--------型号 OLD_XLXSBJDYZZ7_XLXHID---------
        // Holds the model as loaded; UpdateSql uses it in its where clause, so it must not be
        // overwritten by the edited value.
        private string _OldModelId;
        // Like the other OLD_ voltage and core fields, it has PrintVisible false; IsAllowNull is
        // true, so it may be empty before a row has been loaded.
        [ColumnMap(
         DbField = "OLD_XLXSBJDYZZ7_XLXHID",
         CtrlName = "txtOLD_XLXHID",
         DbTitle = "原型号",
         Length = 40,
         IsKey = false,
         DefaultValue = "",
         IsAllowNull = true,
         PrintVisible = false,
         Type = FieldType.String)]
        public string OldModelId
        {
            get { return _OldModelId; }
            set { _OldModelId = value; }
        }
        #endregion
        #region--------电压等级 XLXSBJDYZZ7_DYDJID---------
        // Not a key, yet both EntitySelSql and DeleteSql match on it, and UpdateSql locates the
        // row through OldVoltageLevelId.
        private string _VoltageLevelId;
        // DeleteSql replaces a null value with a single space, so deleting with a null voltage
        // removes a row whose stored voltage is ' '. EntitySelSql compares with a plain =, so a
        // null voltage there matches no row.
        [ColumnMap(
         DbField = "XLXSBJDYZZ7_DYDJID",
         CtrlName = "VoltageComboBox",
         DbTitle = "电压等级",
         Length = 20,
         IsKey = false,
         DefaultValue = "",
         IsAllowNull = true,
         Type = FieldType.String)]
        public string VoltageLevelId
        {
            get { return _VoltageLevelId; }
            set { _VoltageLevelId = value; }
        }
        #endregion
        #region--------电压等级 OLD_XLXSBJDYZZ7_DYDJID---------
        // Holds the voltage as loaded: UpdateSql compares the row against this value and takes the
        // new voltage from VoltageLevelId.
        private string _OldVoltageLevelId;
        [ColumnMap(
         DbField = "OLD_XLXSBJDYZZ7_DYDJID",
         CtrlName = "txtOLD_DYDJID",
         DbTitle = "原电压等级",
         Length = 20,
         IsKey = false,
         DefaultValue = "",
         IsAllowNull = true,
         PrintVisible = false,
         Type = FieldType.String)]
        public string OldVoltageLevelId
        {
            get { return _OldVoltageLevelId; }
            set { _OldVoltageLevelId = value; }
        }
        #endregion
        #region--------芯线结构 XLXSBJDYZZ7_XXJGID---------
        // DefaultValue is a single space, the same value DeleteSql puts in place of a null core
        // structure.
        private string _CoreStructureId;
        // Bound to CoreStructureTextBox. EntitySelSql matches it without isnull, so a null value
        // finds no row there, while DeleteSql treats the same null as a space.
        [ColumnMap(
         DbField = "XLXSBJDYZZ7_XXJGID",
         CtrlName = "CoreStructureTextBox",
         DbTitle = "芯线结构",
         Length = 20,
         IsKey = false,
         DefaultValue = " ",
         IsAllowNull = true,
         Type = FieldType.String)]
        public string CoreStructureId
        {
            get { return _CoreStructureId; }
            set { _CoreStructureId = value; }
        }
        #endregion
        #region--------芯线结构 OLD_XLXSBJDYZZ7_XXJGID---------
        // Matched in UpdateSql's where clause in place of the edited core structure.
        private string _OldCoreStructureId;
        // Its DefaultValue is empty rather than the single space used by CoreStructureId, so the
        // two hold different values until the old value is filled from a loaded row.
        [ColumnMap(
         DbField = "OLD_XLXSBJDYZZ7_XXJGID",
         CtrlName = "txtOLD_XXJGID",
         DbTitle = "原芯线结构",
         Length = 20,
         IsKey = false,
         DefaultValue = "",
         IsAllowNull = true,
         PrintVisible = false,
         Type = FieldType.String)]
        public string OldCoreStructureId
        {
            get { return _OldCoreStructureId; }
            set { _OldCoreStructureId = value; }
        }
        #endregion
        #region--------主芯截面上限 XLXSBJDYZZ7_ZXJMSX---------
        // Key column. When the bound is null, UpdateSql writes 0, which matches this DefaultValue.
        private string _MainCoreSectionEnd;
        // The mapping declares FieldType.Number while the property is a string; Length 0 is set on
        // every numeric column in this class.
        [ColumnMap(
         DbField = "XLXSBJDYZZ7_ZXJMSX",
         CtrlName = "MainCoreMaxBox",
         DbTitle = "主芯截面止",
         Length = 0,
         IsKey = true,
         DefaultValue = "0",
         IsAllowNull = false,
         Type = FieldType.Number)]
        public string MainCoreSectionEnd
        {
            get { return _MainCoreSectionEnd; }
            set { _MainCoreSectionEnd = value; }
        }
        #endregion
        #region--------主芯截面上限 OLD_XLXSBJDYZZ7_ZXJMSX---------
        // Holds the end bound as loaded; UpdateSql finds the row by it, so changing the range does
        // not leave a duplicate behind.
        private string _OldMainCoreSectionUpper;
        // Declared FieldType.String although the column it mirrors is numeric. UpdateSql compares
        // it to XLXSBJDYZZ7_ZXJMSX with no isnull, so a null old bound matches no row even when
        // the new end bound is null and would be stored as 0.
        [ColumnMap(
         DbField = "OLD_XLXSBJDYZZ7_ZXJMSX",
         CtrlName = "OldMainCoreMaxField",
         DbTitle = "原主芯截面上限",
         Length = 0,
         IsKey = false,
         DefaultValue = "0",
         IsAllowNull = true,
         Type = FieldType.String)]
        public string OldMainCoreSectionUpper
        {
            get { return _OldMainCoreSectionUpper; }
            set { _OldMainCoreSectionUpper = value; }
        }
        #endregion
        #region--------主芯截面下限 XLXSBJDYZZ7_ZXJMXX---------
        // Key column. Together with MainCoreSectionEnd it marks one section range of a model
        // within a table.
        private string _MainCoreSectionStart;
        // UpdateSql stores 0 when the start is null, so saving a row with both start and end null
        // gives it the range 0 to 0.
        [ColumnMap(
         DbField = "XLXSBJDYZZ7_ZXJMXX",
         CtrlName = "MainCoreMinBox",
         DbTitle = "主芯截面始",
         Length = 0,
         IsKey = true,
         DefaultValue = "0",
         IsAllowNull = false,
         Type = FieldType.Number)]
        public string MainCoreSectionStart
        {
            get { return _MainCoreSectionStart; }
            set { _MainCoreSectionStart = value; }
        }
        #endregion
        #region--------主芯截面下限 OLD_XLXSBJDYZZ7_ZXJMXX---------
        // Holds the start bound as loaded, matched in UpdateSql's where clause.
        private string _OldMainCoreSectionLower;
        // Bound to OldMainCoreMinField and defaults to "0", the same default as the current start
        // bound.
        [ColumnMap(
         DbField = "OLD_XLXSBJDYZZ7_ZXJMXX",
         CtrlName = "OldMainCoreMinField",
         DbTitle = "原主芯截面下限",
         Length = 0,
         IsKey = false,
         DefaultValue = "0",
         IsAllowNull = true,
         Type = FieldType.String)]
        public string OldMainCoreSectionLower
        {
            get { return _OldMainCoreSectionLower; }
            set { _OldMainCoreSectionLower = value; }
        }
        #endregion
        #region--------调价因子名称 XLXSBJDYZZ7_YZID---------
        // Also part of EntitySelSql's filter and join; UpdateSql never writes it, so a change here
        // is not saved.
        private string _FactorCode;
        // Bound to cbxYZID with length 10, matching OldFactorCode. EntitySelSql also joins
        // XLXSTZYZ on this value to find the adjustment method.
        [ColumnMap(
         DbField = "XLXSBJDYZZ7_YZID",
         CtrlName = "cbxYZID",
         DbTitle = "调价因子编码",
         Length = 10,
         IsKey = false,
         DefaultValue = "",
         IsAllowNull = true,
         Type = FieldType.String)]
        public string FactorCode
        {
            get { return _FactorCode; }
            set { _FactorCode = value; }
        }
        #endregion
        #region--------调价因子名称 OLD_XLXSBJDYZZ7_YZID---------
        // No statement in this mapping refers to this field.
        private string _OldFactorCode;
        [ColumnMap(
         DbField = "OLD_XLXSBJDYZZ7_YZID",
         CtrlName = "txtOLD_YZID",
         DbTitle = "原调价因子编码",
         Length = 10,
         IsKey = false,
         DefaultValue = "",
         IsAllowNull = true,
         Type = FieldType.String)]
        public string OldFactorCode
        {
            get { return _OldFactorCode; }
            set { _OldFactorCode = value; }
        }
        #endregion
        #region--------调价方式 XLXSTZYZ_JJFS---------
        // Read from the joined factor table only; UpdateSql does not write it back.
        private string _AdjustMethod;
        // The join only matches factor rows whose MXBH is 'BJD'. Because it is a left join, a
        // factor with no such row still loads, but this field then comes back null.
        [ColumnMap(
         DbField = "XLXSTZYZ_JJFS",
         CtrlName = "cbxJJFS",
         DbTitle = "调价方式",
         Length = 2,
         IsKey = false,
         DefaultValue = "",
         IsAllowNull = true,
         Type = FieldType.String)]
        public string AdjustMethod
        {
            get { return _AdjustMethod; }
            set { _AdjustMethod = value; }
        }
        #endregion
        #region--------因子值 XLXSBJDYZZ7_YZZ---------
        // UpdateSql writes 0 when this is null.
        private string _FactorValue;
        // Bound to txtYZZ as a number. A null value is stored as 0 on update, which is the same as
        // its DefaultValue.
        [ColumnMap(
          DbField = "XLXSBJDYZZ7_YZZ",
          CtrlName = "txtYZZ",
         Type = FieldType.Number,
         DbTitle = "因子值",
         Length = 0,
         IsKey = false,
         DefaultValue = "0",
         IsAllowNull = true)]
        public string FactorValue
        {
            get { return _FactorValue; }
            set { _FactorValue = value; }
        }
        #endregion
        #region--------维护人 XLXSBJDYZZ7_WHR---------
        // UpdateSql writes the maintainer name, ID and time exactly as they are set on the entity;
        // nothing in this mapping fills them in.
        private string _Maintainer;
        [ColumnMap(
         DbField = "XLXSBJDYZZ7_WHR",
         CtrlName = "txtWHR",
         DbTitle = "维护人",
         Length = 30,
         IsKey = false,
         DefaultValue = "",
         IsAllowNull = true,
         Type = FieldType.String)]
        public string Maintainer
        {
            get { return _Maintainer; }
            set { _Maintainer = value; }
        }
        #endregion
        #region--------维护人工号 XLXSBJDYZZ7_WHRID---------
        // Bound to txtWHRID with length 10. It is written on update alongside the maintainer name,
        // and neither one is used to locate the row.
        private string _MaintainerId;
        [ColumnMap(
         DbField = "XLXSBJDYZZ7_WHRID",
         CtrlName = "txtWHRID",
         DbTitle = "维护人工号",
         Length = 10,
         IsKey = false,
         DefaultValue = "",
         IsAllowNull = true,
         Type = FieldType.String)]
        public string MaintainerId
        {
            get { return _MaintainerId; }
            set { _MaintainerId = value; }
        }
        #endregion
        #region--------维护时间 XLXSBJDYZZ7_WHSJ---------
        private string _MaintainTime;
        // The value is kept as a string while the mapping declares FieldType.DateTime, and it is
        // bound to WriteTimeBox.
        [ColumnMap(
         DbField = "XLXSBJDYZZ7_WHSJ",
         CtrlName = "WriteTimeBox",
         DbTitle = "维护时间",
         Length = 10,
         IsKey = false,
         DefaultValue = "",
         IsAllowNull = true,
         Type = FieldType.DateTime)]
        public string MaintainTime
        {
            get { return _MaintainTime; }
            set { _MaintainTime = value; }
        }
        #endregion
    }
}
