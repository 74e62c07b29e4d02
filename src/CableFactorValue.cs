/*
 * Maps rows of table XLXSJGBYZZ5, which holds price factor values per adjustment table, to a
 * string-valued entity whose SQL comes from the TableMap attribute. A row is identified by the
 * adjustment table id plus model, voltage grade and the main core section and total core count
 * bounds, and the entity select also needs the factor code. Each identifying field except the
 * adjustment table id has an Old counterpart that UpdateSql binds in its where clause, so an edit
 * can change those values and still find the original row. The entity select left-joins XLXSTZYZ
 * to supply the adjust method for display.
 */
using System;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    // QuerySelSql's where 1=1 is always true, so the list query returns every row unless more
    // conditions are added after it. EntitySelSql loads one row by matching the adjustment table
    // id, factor code and every range column exactly. The join is a left join limited to XLXSTZYZ
    // rows with MXBH 'BJD', so a factor with no such row still loads, with a null adjust method.
    // UpdateSql sets the adjustment table id to the value it also matches on, so an update cannot
    // move a row to another table id. InsertSql's where 1 <> 1 is never true, so that statement
    // returns no rows.
    [TableMap(Umid = 100860058, DB = "DBERP", DbTableName = "XLXSJGBYZZ5", IsWorkFlow = false, IsAttach = false, UseWhr = false ,
        QuerySelSql = @"select XLXSJGBYZZ5_JGBID, XLXSJGBYZZ5_XLXHID, XLXSJGBYZZ5_DYDJID, XLXSJGBYZZ5_ZXJMSX, XLXSJGBYZZ5_ZXJMXX,XLXSJGBYZZ5_ZXSSX, XLXSJGBYZZ5_ZXSXX, 
 XLXSJGBYZZ5_YZID, XLXSJGBYZZ5_YZZ, XLXSJGBYZZ5_WHR, XLXSJGBYZZ5_WHRID, XLXSJGBYZZ5_WHSJ 
 from XLXSJGBYZZ5 
 where 1=1 " ,
        EntitySelSql = @" select XLXSJGBYZZ5_JGBID, XLXSJGBYZZ5_YZID, XLXSTZYZ_JJFS, " +
                       @" XLXSJGBYZZ5_XLXHID, XLXSJGBYZZ5_DYDJID, XLXSJGBYZZ5_ZXJMSX, XLXSJGBYZZ5_ZXJMXX," +
                       @"XLXSJGBYZZ5_ZXSSX, XLXSJGBYZZ5_ZXSXX, XLXSJGBYZZ5_YZZ, XLXSJGBYZZ5_WHR, XLXSJGBYZZ5_WHRID, XLXSJGBYZZ5_WHSJ " +
                       @" from XLXSJGBYZZ5 left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSJGBYZZ5_YZID and XLXSTZYZ_MXBH='BJD' " +
                       @" where XLXSJGBYZZ5_JGBID =:XLXSJGBYZZ5_JGBID and XLXSJGBYZZ5_YZID =:XLXSJGBYZZ5_YZID  " +
					   @" and XLXSJGBYZZ5_XLXHID =:XLXSJGBYZZ5_XLXHID and XLXSJGBYZZ5_DYDJID=:XLXSJGBYZZ5_DYDJID " +
					   @" and XLXSJGBYZZ5_ZXJMSX=:XLXSJGBYZZ5_ZXJMSX and XLXSJGBYZZ5_ZXJMXX=:XLXSJGBYZZ5_ZXJMXX " +
					   @" and XLXSJGBYZZ5_ZXSSX=:XLXSJGBYZZ5_ZXSSX and XLXSJGBYZZ5_ZXSXX=:XLXSJGBYZZ5_ZXSXX",
        UpdateSql = @" update XLXSJGBYZZ5 " +
                    @" set XLXSJGBYZZ5_JGBID = :XLXSJGBYZZ5_JGBID, " +
                    @" XLXSJGBYZZ5_XLXHID=:XLXSJGBYZZ5_XLXHID, XLXSJGBYZZ5_DYDJID=:XLXSJGBYZZ5_DYDJID, " +
                    @" XLXSJGBYZZ5_ZXJMSX=isnull(:XLXSJGBYZZ5_ZXJMSX,0), XLXSJGBYZZ5_ZXJMXX=isnull(:XLXSJGBYZZ5_ZXJMXX,0), " +
					@" XLXSJGBYZZ5_ZXSSX=isnull(:XLXSJGBYZZ5_ZXSSX,0), XLXSJGBYZZ5_ZXSXX=isnull(:XLXSJGBYZZ5_ZXSXX,0)," + 
                    @"XLXSJGBYZZ5_YZZ=isnull(:XLXSJGBYZZ5_YZZ,0), " +
					@" XLXSJGBYZZ5_WHR=:XLXSJGBYZZ5_WHR, XLXSJGBYZZ5_WHRID=:XLXSJGBYZZ5_WHRID, XLXSJGBYZZ5_WHSJ=:XLXSJGBYZZ5_WHSJ" +
					@" where XLXSJGBYZZ5_JGBID =:XLXSJGBYZZ5_JGBID " +
					@" and XLXSJGBYZZ5_XLXHID =:OLD_XLXSJGBYZZ5_XLXHID and XLXSJGBYZZ5_DYDJID=:OLD_XLXSJGBYZZ5_DYDJID " +
					@" and XLXSJGBYZZ5_ZXJMSX=:OLD_XLXSJGBYZZ5_ZXJMSX and XLXSJGBYZZ5_ZXJMXX=:OLD_XLXSJGBYZZ5_ZXJMXX " +
					@" and XLXSJGBYZZ5_ZXSSX=:OLD_XLXSJGBYZZ5_ZXSSX and XLXSJGBYZZ5_ZXSXX=:OLD_XLXSJGBYZZ5_ZXSXX" ,
        InsertSql = @" select XLXSJGBYZZ5_JGBID from XLXSJGBYZZ5 where 1 <> 1 " ,
        DeleteSql = @" delete from XLXSJGBYZZ5 where XLXSJGBYZZ5_JGBID =:XLXSJGBYZZ5_JGBID " +
					@" and XLXSJGBYZZ5_XLXHID=:XLXSJGBYZZ5_XLXHID and XLXSJGBYZZ5_DYDJID=isnull(:XLXSJGBYZZ5_DYDJID,' ') " +
					@" and XLXSJGBYZZ5_ZXJMSX=:XLXSJGBYZZ5_ZXJMSX and XLXSJGBYZZ5_ZXJMXX=:XLXSJGBYZZ5_ZXJMXX " +
					@" and XLXSJGBYZZ5_ZXSSX=:XLXSJGBYZZ5_ZXSSX and XLXSJGBYZZ5_ZXSXX=:XLXSJGBYZZ5_ZXSXX " )]
    public class CableFactorValue : EntityManager
    {   
        // Backing field for the only column marked IsKey, which is at most 8 characters and not
        // nullable.
        private string  _AdjustTableId;
        // Every statement in the table mapping filters on this value, so it must be set before a
        // load, update or delete.
        [ColumnMapAttribute(CtrlName="txtJGBID", DbTitle="调价表编号",  DbField = "XLXSJGBYZZ5_JGBID", DefaultValue="",  Type = FieldType.String , Length = 8 , IsAllowNull = false , IsKey = true ) ]
        public string AdjustTableId
        {
            get { return this._AdjustTableId; }
            set { this._AdjustTableId = value; }
        }

        // Model id; UpdateSql writes this new value and matches the row through OldModelId
        // instead.
        private string  _ModelId;
        [ColumnMapAttribute(CtrlName="cbxXLXHID", DbTitle="型号",  DbField = "XLXSJGBYZZ5_XLXHID", DefaultValue="",  Type = FieldType.String , Length = 40 , IsAllowNull = false , IsKey = false ) ]
        public string ModelId
        {
            get { return this._ModelId; }
            set { this._ModelId = value; }
        }

        // The OLD_ prefix on DbField matches the parameter names in UpdateSql's where clause. This
        // must hold the model as stored, so if it equals the new ModelId after the model was
        // changed, the update matches no row.
        private string  _OldModelId;
        [ColumnMapAttribute(CtrlName="txtOLD_XLXHID", DbTitle="原型号", PrintVisible=false, DbField = "OLD_XLXSJGBYZZ5_XLXHID", DefaultValue="",  Type = FieldType.String , Length = 40 , IsAllowNull = true , IsKey = false ) ]
        public string OldModelId
        {
            get { return this._OldModelId; }
            set { this._OldModelId = value; }
        }

        // Nullable voltage grade. DeleteSql replaces a null value with a single space, so deleting
        // with no grade removes only rows whose stored grade is ' '.
        private string  _VoltageGradeId;
        [ColumnMapAttribute(CtrlName="cbxDYDJID", DbTitle="电压等级",  DbField = "XLXSJGBYZZ5_DYDJID", DefaultValue="",  Type = FieldType.String , Length = 20 , IsAllowNull = true , IsKey = false ) ]
        public string VoltageGradeId
        {
            get { return this._VoltageGradeId; }
            set { this._VoltageGradeId = value; }
        }

        // Stored voltage grade, bound as OLD_XLXSJGBYZZ5_DYDJID to find the row during an update,
        // as with OldModelId.
        private string  _OldVoltageGradeId;
        [ColumnMapAttribute(CtrlName="txtOLD_DYDJID", DbTitle="原电压等级", PrintVisible=false, DbField = "OLD_XLXSJGBYZZ5_DYDJID", DefaultValue="",  Type = FieldType.String , Length = 20 , IsAllowNull = true , IsKey = false ) ]
        public string OldVoltageGradeId
        {
            get { return this._OldVoltageGradeId; }
            set { this._OldVoltageGradeId = value; }
        }

        // Declared as Number but held as a string, with default "0". UpdateSql writes 0 when the
        // bound value is null. Because the bound is part of the row identity, a string that
        // formats the number differently from the database may fail the exact match in select,
        // update or delete.
        private string  _MainCoreSectionMax;
        [ColumnMapAttribute(CtrlName="txtZXJMSX", DbTitle="主芯截面上限",  DbField = "XLXSJGBYZZ5_ZXJMSX", DefaultValue="0",  Type = FieldType.Number , Length = 0 , IsAllowNull = false , IsKey = false ) ]
        public string MainCoreSectionMax
        {
            get { return this._MainCoreSectionMax; }
            set { this._MainCoreSectionMax = value; }
        }

        // Old bounds are mapped as String, not Number like their current counterparts, and are
        // compared with the stored numeric column in UpdateSql's where clause.
        private string  _OldMainCoreSectionMax;
        [ColumnMapAttribute(CtrlName="txtOLD_ZXJMSX", DbTitle="原主芯截面上限", DbField = "OLD_XLXSJGBYZZ5_ZXJMSX", DefaultValue="0",  Type = FieldType.String , Length = 0 , IsAllowNull = true , IsKey = false ) ]
        public string OldMainCoreSectionMax
        {
            get { return this._OldMainCoreSectionMax; }
            set { this._OldMainCoreSectionMax = value; }
        }

        // Lower bound of the main core section range, handled like MainCoreSectionMax: null
        // becomes 0 on update, and the value is matched exactly in the entity select and delete.
        private string  _MainCoreSectionMin;
        [ColumnMapAttribute(CtrlName="txtZXJMXX", DbTitle="主芯截面下限",  DbField = "XLXSJGBYZZ5_ZXJMXX", DefaultValue="0",  Type = FieldType.Number , Length = 0 , IsAllowNull = false , IsKey = false ) ]
        public string MainCoreSectionMin
        {
            get { return this._MainCoreSectionMin; }
            set { this._MainCoreSectionMin = value; }
        }

        // Stored lower section bound, needed by the update when MainCoreSectionMin has been
        // edited.
        private string  _OldMainCoreSectionMin;
        [ColumnMapAttribute(CtrlName="txtOLD_ZXJMXX", DbTitle="原主芯截面下限", DbField = "OLD_XLXSJGBYZZ5_ZXJMXX", DefaultValue="0",  Type = FieldType.String , Length = 0 , IsAllowNull = true , IsKey = false ) ]
        public string OldMainCoreSectionMin
        {
            get { return this._OldMainCoreSectionMin; }
            set { this._OldMainCoreSectionMin = value; }
        }

        // Upper total core count bound, written as 0 on update when null and part of the row
        // identity.
        private string  _TotalCoreCountMax;
        [ColumnMapAttribute(CtrlName="txtZXSSX", DbTitle="总芯数上限",  DbField = "XLXSJGBYZZ5_ZXSSX", DefaultValue="0",  Type = FieldType.Number , Length = 0 , IsAllowNull = false , IsKey = false ) ]
        public string TotalCoreCountMax
        {
            get { return this._TotalCoreCountMax; }
            set { this._TotalCoreCountMax = value; }
        }

        // Stored upper core count bound, bound in UpdateSql's where clause.
        private string  _OldTotalCoreCountMax;
        [ColumnMapAttribute(CtrlName="txtOLD_ZXSSX", DbTitle="原总芯数上限", DbField = "OLD_XLXSJGBYZZ5_ZXSSX", DefaultValue="0",  Type = FieldType.String , Length = 0 , IsAllowNull = true , IsKey = false ) ]
        public string OldTotalCoreCountMax
        {
            get { return this._OldTotalCoreCountMax; }
            set { this._OldTotalCoreCountMax = value; }
        }

        // Lower total core count bound; for example, a row with bounds 1 to 5 is found only when
        // this holds "1" and TotalCoreCountMax holds "5".
        private string  _TotalCoreCountMin;
        [ColumnMapAttribute(CtrlName="txtZXSXX", DbTitle="总芯数下限",  DbField = "XLXSJGBYZZ5_ZXSXX", DefaultValue="0",  Type = FieldType.Number , Length = 0 , IsAllowNull = false , IsKey = false ) ]
        public string TotalCoreCountMin
        {
            get { return this._TotalCoreCountMin; }
            set { this._TotalCoreCountMin = value; }
        }

        // Stored lower core count bound, needed by the update so an edited range can still find
        // its row.
        private string  _OldTotalCoreCountMin;
        [ColumnMapAttribute(CtrlName="txtOLD_ZXSXX", DbTitle="原总芯数下限", DbField = "OLD_XLXSJGBYZZ5_ZXSXX", DefaultValue="0",  Type = FieldType.String , Length = 0 , IsAllowNull = true , IsKey = false ) ]
        public string OldTotalCoreCountMin
        {
            get { return this._OldTotalCoreCountMin; }
            set { this._OldTotalCoreCountMin = value; }
        }

        // Factor code, at most 10 characters. EntitySelSql matches on it and joins XLXSTZYZ
        // through it. UpdateSql writes it but leaves it out of the where clause, so an update can
        // replace the factor code without an old value.
        private string  _FactorCode;
        [ColumnMapAttribute(CtrlName="cbxYZID", DbTitle="调价因子编码",  DbField = "XLXSJGBYZZ5_YZID", DefaultValue="",  Type = FieldType.String , Length = 10 , IsAllowNull = true , IsKey = false ) ]
        public string FactorCode
        {
            get { return this._FactorCode; }
            set { this._FactorCode = value; }
        }

        private string  _OldFactorCode;
        [ColumnMapAttribute(CtrlName="txtOLD_YZID", DbTitle="原调价因子编码", DbField = "OLD_XLXSJGBYZZ5_YZID", DefaultValue="",  Type = FieldType.String , Length = 10 , IsAllowNull = true , IsKey = false ) ]
        public string OldFactorCode
        {
            get { return this._OldFactorCode; }
            set { this._OldFactorCode = value; }
        }

        // Filled only by EntitySelSql from the joined XLXSTZYZ row. No statement in the mapping
        // writes it back, so changing it does not persist.
        private string  _AdjustMethod;
        [ColumnMapAttribute(CtrlName="cbxJJFS", DbTitle="调价方式",  DbField = "XLXSTZYZ_JJFS", DefaultValue="",  Type = FieldType.String , Length = 2 , IsAllowNull = true , IsKey = false ) ]
        public string AdjustMethod
        {
            get { return this._AdjustMethod; }
            set { this._AdjustMethod = value; }
        }

        // Factor value as a number held in a string; UpdateSql stores 0 when it is null.
        private string  _FactorValue;
        [ColumnMapAttribute(CtrlName="txtYZZ", DbTitle="因子值",  DbField = "XLXSJGBYZZ5_YZZ", DefaultValue="0",  Type = FieldType.Number , Length = 0 , IsAllowNull = true , IsKey = false ) ]
        public string FactorValue
        {
            get { return this._FactorValue; }
            set { this._FactorValue = value; }
        }

        // Maintainer name, written as given on every update along with MaintainerId and
        // MaintainTime.
        private string  _Maintainer;
        [ColumnMapAttribute(CtrlName="txtWHR", DbTitle="维护人",  DbField = "XLXSJGBYZZ5_WHR", DefaultValue="",  Type = FieldType.String , Length = 30 , IsAllowNull = true , IsKey = false ) ]
        public string Maintainer
        {
            get { return this._Maintainer; }
            set { this._Maintainer = value; }
        }

        private string  _MaintainerId;
        [ColumnMapAttribute(CtrlName="txtWHRID", DbTitle="维护人工号",  DbField = "XLXSJGBYZZ5_WHRID", DefaultValue="",  Type = FieldType.String , Length = 10 , IsAllowNull = true , IsKey = false ) ]
        public string MaintainerId
        {
            get { return this._MaintainerId; }
            set { this._MaintainerId = value; }
        }

        // Mapped as DateTime but held as a string, so the value must be in a format the data layer
        // can convert.
        private string  _MaintainTime;
        [ColumnMapAttribute(CtrlName="datWHSJ", DbTitle="维护时间",  DbField = "XLXSJGBYZZ5_WHSJ", DefaultValue="",  Type = FieldType.DateTime , Length = 10 , IsAllowNull = true , IsKey = false ) ]
        public string MaintainTime
        {
            get { return this._MaintainTime; }
            set { this._MaintainTime = value; }
        }
    }
}
