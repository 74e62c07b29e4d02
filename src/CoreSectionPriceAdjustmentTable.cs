/*
 * Maps rows of table XLXSJGBYZZB in database DBERP onto an entity. Each row links a price table id
 * and a main-core section range (start to end) to an adjustment factor code, plus who maintained
 * it and when. The TableMap attribute holds the list query and the single-row select, update and
 * delete statements. Their :named parameters match the DbField names in the ColumnMap attributes
 * on the properties below. An edit needs both the new range and the range as loaded, held in the
 * Old properties.
 */
using System;
using BraraRia.N_MODEL.Page;
using System.Data.SqlClient;
using BraraRia.N_MODEL;
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 调价因子梯度 接口。
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBYZZB", Umid = 100860165, IsWorkFlow = false, IsAttach = false, UseWhr = false
        , QuerySelSql = @"select XLXSJGBYZZB_JGBID, XLXSJGBYZZB_ZXJMS, XLXSJGBYZZB_ZXJMZ, 
 XLXSJGBYZZB_YZID, XLXSJGBYZZB_YZZ, XLXSJGBYZZB_WHR, XLXSJGBYZZB_WHRID, XLXSJGBYZZB_WHSJ 
 from XLXSJGBYZZB 
 where 1=1 "
        , EntitySelSql = @" select XLXSJGBYZZB_JGBID,XLXSJGBYZZB_ZXJMS,XLXSJGBYZZB_ZXJMZ,XLXSJGBYZZB_YZID, 
 XLXSJGBYZZB_WHR,XLXSJGBYZZB_WHRID,XLXSJGBYZZB_WHSJ 
 from XLXSJGBYZZB 
 where XLXSJGBYZZB_JGBID=:XLXSJGBYZZB_JGBID and XLXSJGBYZZB_ZXJMS =:XLXSJGBYZZB_ZXJMS and XLXSJGBYZZB_ZXJMZ =:XLXSJGBYZZB_ZXJMZ    and XLXSJGBYZZB_YZID=:XLXSJGBYZZB_YZID"
        , UpdateSql = @" update XLXSJGBYZZB  set XLXSJGBYZZB_JGBID = :XLXSJGBYZZB_JGBID,  XLXSJGBYZZB_ZXJMS=isnull(:XLXSJGBYZZB_ZXJMS,0), XLXSJGBYZZB_ZXJMZ=isnull(:XLXSJGBYZZB_ZXJMZ,0),   XLXSJGBYZZB_WHR=:XLXSJGBYZZB_WHR, XLXSJGBYZZB_WHRID=:XLXSJGBYZZB_WHRID, XLXSJGBYZZB_WHSJ=:XLXSJGBYZZB_WHSJ  where XLXSJGBYZZB_JGBID =:XLXSJGBYZZB_JGBID  and XLXSJGBYZZB_ZXJMS =:OLD_XLXSJGBYZZB_ZXJMS and XLXSJGBYZZB_ZXJMZ=:OLD_XLXSJGBYZZB_ZXJMZ  "
        , InsertSql = @" select XLXSJGBYZZB_JGBID from XLXSJGBYZZB where 1 <> 1 "
        , DeleteSql = @" delete from XLXSJGBYZZB where XLXSJGBYZZB_JGBID =:XLXSJGBYZZB_JGBID  and XLXSJGBYZZB_ZXJMS=:XLXSJGBYZZB_ZXJMS and XLXSJGBYZZB_ZXJMZ=:XLXSJGBYZZB_ZXJMZ ")]
    public class CoreSectionPriceAdjustmentTable : EntityManager
    {
        #region [ VO 属性定义]
        /// <summary>
        /// Marked IsKey = false, yet every select, update and delete statement filters on this
        /// column, so it has to be set for any single-row operation.
        /// </summary>
        private string _TableId;
        /// <summary>
        /// 设置或获取 调价表。
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBYZZB_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 8)]
        public string TableId
        {
            get { return this._TableId; }
            set { this._TableId = value; }
        }
        /// <summary>
        /// The column map types this as Number, but it is held as a string. UpdateSql writes
        /// isnull(:value, 0), so a null start is saved as 0.
        /// </summary>
        private string _StartSection;
        /// <summary>
        /// 设置或获取 主芯截面始。
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBYZZB_ZXJMS", CtrlName = "txtZXJMS", DbTitle = "主芯截面始", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0)]
        public string StartSection
        {
            get { return this._StartSection; }
            set { this._StartSection = value; }
        }

        /// <summary>
        /// Binds :OLD_XLXSJGBYZZB_ZXJMS in UpdateSql, and no select fills it from the table. It
        /// must carry the start value the row had before the edit, because the update locates its
        /// row by this value while writing the new StartSection. Otherwise the update hits another
        /// row or none.
        /// </summary>
        private string _OldStartSection;
        /// <summary>
        /// 设置或获取 原主芯截面始。
        /// </summary>
        [ColumnMap(DbField = "OLD_XLXSJGBYZZB_ZXJMS", CtrlName = "txtOLD_ZXJMS", DbTitle = "原主芯截面始", Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0, PrintVisible = false)]
        public string OldStartSection
        {
            get { return this._OldStartSection; }
            set { this._OldStartSection = value; }
        }
        /// <summary>
        /// Like StartSection, a null end is saved as 0 by the isnull in UpdateSql. Start and end
        /// together form part of the row key.
        /// </summary>
        private string _EndSection;
        /// <summary>
        /// 设置或获取 主芯截面止。
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBYZZB_ZXJMZ", CtrlName = "txtZXJMZ", DbTitle = "主芯截面止", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0)]
        public string EndSection
        {
            get { return this._EndSection; }
            set { this._EndSection = value; }
        }
        /// <summary>
        /// Pairs with OldStartSection. It supplies :OLD_XLXSJGBYZZB_ZXJMZ so the update can find
        /// the row by its pre-edit end value.
        /// </summary>
        private string _OldEndSection;
        /// <summary>
        /// 设置或获取 原主芯截面止。
        /// </summary>
        [ColumnMap(DbField = "OLD_XLXSJGBYZZB_ZXJMZ", CtrlName = "txtOLD_ZXJMZ", DbTitle = "原主芯截面止", Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0, PrintVisible = false)]
        public string OldEndSection
        {
            get { return this._OldEndSection; }
            set { this._OldEndSection = value; }
        }
        /// <summary>
        /// Part of the key in EntitySelSql only. UpdateSql neither sets nor filters on it, and
        /// DeleteSql does not filter on it. So one update or delete acts on every factor row
        /// sharing the same table id and section range, for example all factor codes under one
        /// range.
        /// </summary>
        private string _FactorCode;
        /// <summary>
        /// 设置或获取 调价因子编码。
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBYZZB_YZID", CtrlName = "txtYZID", DbTitle = "调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 10)]
        public string FactorCode
        {
            get { return this._FactorCode; }
            set { this._FactorCode = value; }
        }

        

        /// <summary>
        /// Written on update together with MaintainerId and MaintenanceTime.
        /// </summary>
        private string _Maintainer;
        /// <summary>
        /// 设置或获取 维护人。
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBYZZB_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string Maintainer
        {
            get { return this._Maintainer; }
            set { this._Maintainer = value; }
        }
        private string _MaintainerId;
        /// <summary>
        /// 设置或获取 维护人工号。
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBYZZB_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string MaintainerId
        {
            get { return this._MaintainerId; }
            set { this._MaintainerId = value; }
        }
        /// <summary>
        /// The column map types this as DateTime, but the value is kept as a string and bound into
        /// UpdateSql as is.
        /// </summary>
        private string _MaintenanceTime;
        /// <summary>
        /// 设置或获取 维护时间。
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBYZZB_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string MaintenanceTime
        {
            get { return this._MaintenanceTime; }
            set { this._MaintenanceTime = value; }
        }

       
        #endregion [ VO 属性定义结束]
    }
}
