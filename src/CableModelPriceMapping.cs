/*
 * Maps one row of the XLXSJGBXHDZB table in DBERP onto an EntityManager subclass, holding each
 * column in a string property whose ColumnMap attribute gives its column, control, type, default
 * and length. The TableMap attribute supplies five statements: a list query, a single-row select,
 * an update, an insert and a delete. Each statement uses named :parameters that match the DbField
 * of a property. Seven columns pick a row: the two cable model ids, the two voltage level ids, the
 * conductor structure id, and the lower and upper core area bounds. The single-row select reads
 * those seven columns a second time into the Old* properties, and the update filters on the Old*
 * values while it sets the new ones, so a row can have its key columns changed only after that
 * select has filled the Old* properties.
 */
using System;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// CableModelPriceMapping 实体类
    /// </summary>

    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBXHDZB", Umid = 100860038, IsWorkFlow = false, UseWhr = true, 
    QuerySelSql = @" select XLXSJGBXHDZB_JGBXLXHID,XLXSJGBXHDZB_BJDXLXHID,XLXSJGBXHDZB_XLXHJD,XLXSJGBXHDZB_ZA,XLXSJGBXHDZB_ZB,XLXSJGBXHDZB_ZC,
        XLXSJGBXHDZB_R,XLXSJGBXHDZB_S,XLXSJGBXHDZB_WDZ,XLXSJGBXHDZB_FY,XLXSJGBXHDZB_FS,XLXSJGBXHDZB_U,XLXSJGBXHDZB_FSJD,XLXSJGBXHDZB_QX,
        XLXSJGBXHDZB_90,XLXSJGBXHDZB_105,XLXSJGBXHDZB_YZZ,
        XLXSJGBXHDZB_YZZJSFS,XLXSJGBXHDZB_ZXJMXX,XLXSJGBXHDZB_ZXJMSX,XLXSJGBXHDZB_DYDJID,XLXSJGBXHDZB_DZHDYDJID,XLXSJGBXHDZB_XXJGID,
        XLXSJGBXHDZB_B1B2,XLXSJGBXHDZB_ZS,XLXSJGBXHDZB_NH,XLXSJGBXHDZB_22KZ,XLXSJGBXHDZB_P,XLXSJGBXHDZB_F,XLXSJGBXHDZB_IA,XLXSJGBXHDZB_62KZ,XLXSJGBXHDZB_CLCBYSJDZ,
        XLXSJGBXHDZB_WHR,XLXSJGBXHDZB_WHRID,XLXSJGBXHDZB_WHSJ
        from XLXSJGBXHDZB where 1=1",EntitySelSql=@" select XLXSJGBXHDZB_JGBXLXHID, XLXSJGBXHDZB_JGBXLXHID as OLDJGBXLXHID,XLXSJGBXHDZB_BJDXLXHID, XLXSJGBXHDZB_BJDXLXHID AS OLDBJDXLXHID,
        XLXSJGBXHDZB_DYDJID as OLD_XLXSJGBXHDZB_DYDJID, XLXSJGBXHDZB_DZHDYDJID as OLD_XLXSJGBXHDZB_DZHDYDJID, XLXSJGBXHDZB_XXJGID as OLD_XLXSJGBXHDZB_XXJGID, XLXSJGBXHDZB_ZXJMXX as OLD_XLXSJGBXHDZB_ZXJMXX,
        XLXSJGBXHDZB_ZXJMSX as OLD_XLXSJGBXHDZB_ZXJMSX, XLXSJGBXHDZB_XLXHJD, XLXSJGBXHDZB_ZA,XLXSJGBXHDZB_ZB,XLXSJGBXHDZB_ZC,
        XLXSJGBXHDZB_R,XLXSJGBXHDZB_S,XLXSJGBXHDZB_WDZ,XLXSJGBXHDZB_FY,XLXSJGBXHDZB_FS,XLXSJGBXHDZB_U,XLXSJGBXHDZB_FSJD,XLXSJGBXHDZB_QX,
        XLXSJGBXHDZB_90,XLXSJGBXHDZB_105,XLXSJGBXHDZB_YZZ,
        XLXSJGBXHDZB_YZZJSFS,XLXSJGBXHDZB_ZXJMXX,XLXSJGBXHDZB_ZXJMSX,XLXSJGBXHDZB_DYDJID,XLXSJGBXHDZB_DZHDYDJID,XLXSJGBXHDZB_XXJGID,
        XLXSJGBXHDZB_B1B2,XLXSJGBXHDZB_ZS,XLXSJGBXHDZB_NH,XLXSJGBXHDZB_22KZ,XLXSJGBXHDZB_P,XLXSJGBXHDZB_F,XLXSJGBXHDZB_IA,XLXSJGBXHDZB_62KZ,XLXSJGBXHDZB_CLCBYSJDZ,
        XLXSJGBXHDZB_WHR,XLXSJGBXHDZB_WHRID,XLXSJGBXHDZB_WHSJ
        from XLXSJGBXHDZB where XLXSJGBXHDZB_JGBXLXHID=:XLXSJGBXHDZB_JGBXLXHID and XLXSJGBXHDZB_BJDXLXHID=:XLXSJGBXHDZB_BJDXLXHID 
         and XLXSJGBXHDZB_DYDJID = :XLXSJGBXHDZB_DYDJID and XLXSJGBXHDZB_DZHDYDJID = :XLXSJGBXHDZB_DZHDYDJID  
        and XLXSJGBXHDZB_XXJGID=:XLXSJGBXHDZB_XXJGID 
        and XLXSJGBXHDZB_ZXJMSX = :XLXSJGBXHDZB_ZXJMSX and XLXSJGBXHDZB_ZXJMXX = :XLXSJGBXHDZB_ZXJMXX ",
    UpdateSql=@" update XLXSJGBXHDZB set XLXSJGBXHDZB_JGBXLXHID=:XLXSJGBXHDZB_JGBXLXHID,XLXSJGBXHDZB_BJDXLXHID=:XLXSJGBXHDZB_BJDXLXHID, 
        XLXSJGBXHDZB_XLXHJD=:XLXSJGBXHDZB_XLXHJD,XLXSJGBXHDZB_ZA=:XLXSJGBXHDZB_ZA,XLXSJGBXHDZB_ZB=:XLXSJGBXHDZB_ZB,XLXSJGBXHDZB_ZC=:XLXSJGBXHDZB_ZC, 
        XLXSJGBXHDZB_R=:XLXSJGBXHDZB_R,XLXSJGBXHDZB_S=:XLXSJGBXHDZB_S,XLXSJGBXHDZB_WDZ=:XLXSJGBXHDZB_WDZ,XLXSJGBXHDZB_FY=:XLXSJGBXHDZB_FY,XLXSJGBXHDZB_FS=:XLXSJGBXHDZB_FS,XLXSJGBXHDZB_U=:XLXSJGBXHDZB_U, 
        XLXSJGBXHDZB_90=:XLXSJGBXHDZB_90,XLXSJGBXHDZB_105=:XLXSJGBXHDZB_105,XLXSJGBXHDZB_YZZ=:XLXSJGBXHDZB_YZZ,XLXSJGBXHDZB_FSJD=:XLXSJGBXHDZB_FSJD,XLXSJGBXHDZB_QX=:XLXSJGBXHDZB_QX, 
        XLXSJGBXHDZB_YZZJSFS=:XLXSJGBXHDZB_YZZJSFS,XLXSJGBXHDZB_ZXJMXX=:XLXSJGBXHDZB_ZXJMXX,XLXSJGBXHDZB_ZXJMSX=:XLXSJGBXHDZB_ZXJMSX,XLXSJGBXHDZB_DYDJID=:XLXSJGBXHDZB_DYDJID,XLXSJGBXHDZB_DZHDYDJID=:XLXSJGBXHDZB_DZHDYDJID,
        XLXSJGBXHDZB_XXJGID=:XLXSJGBXHDZB_XXJGID,
        XLXSJGBXHDZB_B1B2=:XLXSJGBXHDZB_B1B2,XLXSJGBXHDZB_ZS=:XLXSJGBXHDZB_ZS,XLXSJGBXHDZB_NH=:XLXSJGBXHDZB_NH,XLXSJGBXHDZB_22KZ=:XLXSJGBXHDZB_22KZ,XLXSJGBXHDZB_P=:XLXSJGBXHDZB_P,XLXSJGBXHDZB_F=:XLXSJGBXHDZB_F,XLXSJGBXHDZB_IA=:XLXSJGBXHDZB_IA,XLXSJGBXHDZB_62KZ=:XLXSJGBXHDZB_62KZ,XLXSJGBXHDZB_CLCBYSJDZ=:XLXSJGBXHDZB_CLCBYSJDZ,
        XLXSJGBXHDZB_WHR=:XLXSJGBXHDZB_WHR,XLXSJGBXHDZB_WHRID=:XLXSJGBXHDZB_WHRID,
        XLXSJGBXHDZB_WHSJ=:XLXSJGBXHDZB_WHSJ
         where XLXSJGBXHDZB_JGBXLXHID=:OLDJGBXLXHID and XLXSJGBXHDZB_BJDXLXHID = :OLDBJDXLXHID  
        and XLXSJGBXHDZB_DYDJID=:OLD_XLXSJGBXHDZB_DYDJID  and XLXSJGBXHDZB_DZHDYDJID=:OLD_XLXSJGBXHDZB_DZHDYDJID  and XLXSJGBXHDZB_XXJGID=:OLD_XLXSJGBXHDZB_XXJGID  
         and XLXSJGBXHDZB_ZXJMSX=:OLD_XLXSJGBXHDZB_ZXJMSX and XLXSJGBXHDZB_ZXJMXX=:OLD_XLXSJGBXHDZB_ZXJMXX ",
    InsertSql=@" insert into XLXSJGBXHDZB(XLXSJGBXHDZB_JGBXLXHID,XLXSJGBXHDZB_BJDXLXHID,XLXSJGBXHDZB_XLXHJD,XLXSJGBXHDZB_ZA,XLXSJGBXHDZB_ZB,XLXSJGBXHDZB_ZC,
        XLXSJGBXHDZB_R,XLXSJGBXHDZB_S,XLXSJGBXHDZB_WDZ,XLXSJGBXHDZB_FY,XLXSJGBXHDZB_FS,XLXSJGBXHDZB_U,XLXSJGBXHDZB_FSJD,XLXSJGBXHDZB_QX,
        XLXSJGBXHDZB_90,XLXSJGBXHDZB_105,XLXSJGBXHDZB_YZZ,
        XLXSJGBXHDZB_YZZJSFS,XLXSJGBXHDZB_ZXJMXX,XLXSJGBXHDZB_ZXJMSX,XLXSJGBXHDZB_DYDJID,XLXSJGBXHDZB_DZHDYDJID,XLXSJGBXHDZB_XXJGID,
        XLXSJGBXHDZB_B1B2,XLXSJGBXHDZB_ZS,XLXSJGBXHDZB_NH,XLXSJGBXHDZB_22KZ,XLXSJGBXHDZB_P,XLXSJGBXHDZB_F,XLXSJGBXHDZB_IA,XLXSJGBXHDZB_62KZ,XLXSJGBXHDZB_CLCBYSJDZ,
        XLXSJGBXHDZB_WHR,XLXSJGBXHDZB_WHRID,XLXSJGBXHDZB_WHSJ) values(:XLXSJGBXHDZB_JGBXLXHID,:XLXSJGBXHDZB_BJDXLXHID,:XLXSJGBXHDZB_XLXHJD,:XLXSJGBXHDZB_ZA,:XLXSJGBXHDZB_ZB,:XLXSJGBXHDZB_ZC,
        :XLXSJGBXHDZB_R,:XLXSJGBXHDZB_S,:XLXSJGBXHDZB_WDZ,:XLXSJGBXHDZB_FY,:XLXSJGBXHDZB_FS,:XLXSJGBXHDZB_U,:XLXSJGBXHDZB_FSJD,:XLXSJGBXHDZB_QX,
        :XLXSJGBXHDZB_90,:XLXSJGBXHDZB_105,:XLXSJGBXHDZB_YZZ,
        :XLXSJGBXHDZB_YZZJSFS,:XLXSJGBXHDZB_ZXJMXX,:XLXSJGBXHDZB_ZXJMSX,:XLXSJGBXHDZB_DYDJID,:XLXSJGBXHDZB_DZHDYDJID,:XLXSJGBXHDZB_XXJGID,
        :XLXSJGBXHDZB_B1B2,:XLXSJGBXHDZB_ZS,:XLXSJGBXHDZB_NH,:XLXSJGBXHDZB_22KZ,:XLXSJGBXHDZB_P,:XLXSJGBXHDZB_F,:XLXSJGBXHDZB_IA,:XLXSJGBXHDZB_62KZ,:XLXSJGBXHDZB_CLCBYSJDZ,
        :XLXSJGBXHDZB_WHR,:XLXSJGBXHDZB_WHRID,:XLXSJGBXHDZB_WHSJ)",
    DeleteSql=@" delete from XLXSJGBXHDZB where XLXSJGBXHDZB_JGBXLXHID=:XLXSJGBXHDZB_JGBXLXHID and XLXSJGBXHDZB_BJDXLXHID=:XLXSJGBXHDZB_BJDXLXHID 
        and XLXSJGBXHDZB_DYDJID=isnull(:XLXSJGBXHDZB_DYDJID,' ') and XLXSJGBXHDZB_DZHDYDJID=isnull(:XLXSJGBXHDZB_DZHDYDJID,' ') 
         and  XLXSJGBXHDZB_XXJGID=isnull(:XLXSJGBXHDZB_XXJGID,' ') 
        and XLXSJGBXHDZB_ZXJMSX=:XLXSJGBXHDZB_ZXJMSX and XLXSJGBXHDZB_ZXJMXX=:XLXSJGBXHDZB_ZXJMXX ")]
    public class CableModelPriceMapping : EntityManager
    {
        // First of the seven identifying columns in EntitySelSql, UpdateSql and DeleteSql.
        // ColumnMap marks it IsAllowNull = false. Every one of those statements compares it with
        // plain equality, so a null parameter matches no row, and nothing is selected, updated or
        // deleted. The accessors pass the value through unchanged, as do all the accessors in this
        // class, so no check happens here.
        string _PriceCableModelId;
        /// <summary>
        /// 价格表线缆型号
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBXHDZB_JGBXLXHID", CtrlName = "cbxJGBXLXHID", Type = FieldType.String, DbTitle = "价格表线缆型号", DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 40)]
        public string PriceCableModelId
        {
            get { return _PriceCableModelId; }
            set { _PriceCableModelId = value; }
        }

        // Only EntitySelSql returns OLDJGBXLXHID, by reading XLXSJGBXHDZB_JGBXLXHID a second time
        // under that alias; QuerySelSql does not select it. UpdateSql finds the row with
        // :OLDJGBXLXHID and writes :XLXSJGBXHDZB_JGBXLXHID into the column. Example: a row is
        // loaded with model id A and edited to B; this property still holds A, the update matches
        // the row by A, and the row ends up with B.
        string _OldPriceCableModelId;
        /// <summary>
        /// 价格表线缆型号
        /// </summary>
        [ColumnMap( DbField = "OLDJGBXLXHID", CtrlName = "txtOLDJGBXLXHID", Type = FieldType.String, DbTitle = "价格表线缆型号", DefaultValue = "", IsAllowNull = true, IsKey = false, Length =40)]
        public string OldPriceCableModelId
        {
            get { return _OldPriceCableModelId; }
            set { _OldPriceCableModelId = value; }
        }

        // Second identifying column, with the same rules as PriceCableModelId: required in
        // ColumnMap, compared with plain equality in every statement, and paired with an Old*
        // property for updates.
        string _QuoteCableModelId;
        /// <summary>
        /// 报价单线缆型号
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBXHDZB_BJDXLXHID", CtrlName = "cbxBJDXLXHID", Type = FieldType.String, DbTitle = "报价单线缆型号", DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 40)]
        public string QuoteCableModelId
        {
            get { return _QuoteCableModelId; }
            set { _QuoteCableModelId = value; }
        }

        // Filled from the alias OLDBJDXLXHID in EntitySelSql and used as :OLDBJDXLXHID in the
        // WHERE clause of UpdateSql. If it holds the value that was read, an edited
        // QuoteCableModelId is written onto that same row.
        string _OldQuoteCableModelId;
        /// <summary>
        /// 报价单线缆型号
        /// </summary>
        [ColumnMap( DbField = "OLDBJDXLXHID", CtrlName = "txtOLDBJDXLXHID", Type = FieldType.String, DbTitle = "报价单线缆型号", DefaultValue = "", IsAllowNull = true, IsKey = false, Length =40)]
        public string OldQuoteCableModelId
        {
            get { return _OldQuoteCableModelId; }
            set { _OldQuoteCableModelId = value; }
        }

        // Nullable identifying column. DeleteSql compares it as isnull(:XLXSJGBXHDZB_DYDJID,' ').
        // EntitySelSql and UpdateSql use plain equality. Example: with this property null, the
        // delete targets rows whose XLXSJGBXHDZB_DYDJID is a single space, while the single-row
        // select with the same null matches no row.
        string _VoltageLevelId;
        /// <summary>
        /// 电压等级ID
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBXHDZB_DYDJID", CtrlName = "cbxDYDJID", Type = FieldType.String, DbTitle = "电压等级ID", DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 20)]
        public string VoltageLevelId
        {
            get { return _VoltageLevelId; }
            set { _VoltageLevelId = value; }
        }

        // Carries the voltage level read by EntitySelSql into UpdateSql as
        // :OLD_XLXSJGBXHDZB_DYDJID. That comparison has no isnull wrapper, so under SQL equality a
        // null here matches no row.
        string _OldVoltageLevelId;
        /// <summary>
        /// 电压等级ID
        /// </summary>
        [ColumnMap(DbField = "OLD_XLXSJGBXHDZB_DYDJID", CtrlName = "txtOLD_DYDJID", DbTitle = "原电压等级", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20, PrintVisible = false)]
        public string OldVoltageLevelId
        {
            get { return _OldVoltageLevelId; }
            set { _OldVoltageLevelId = value; }
        }

        // Fourth identifying column, with the same rules as VoltageLevelId: nullable in ColumnMap,
        // wrapped as isnull(...,' ') in DeleteSql, and compared with plain equality in
        // EntitySelSql and UpdateSql.
        string _MappedVoltageLevelId;
        /// <summary>
        /// 对照后电压等级ID
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBXHDZB_DZHDYDJID", CtrlName = "cbxDZHDYDJID", Type = FieldType.String, DbTitle = "对照后电压等级ID", DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 20)]
        public string MappedVoltageLevelId
        {
            get { return _MappedVoltageLevelId; }
            set { _MappedVoltageLevelId = value; }
        }

        // Filled from the alias OLD_XLXSJGBXHDZB_DZHDYDJID and used in the WHERE clause of
        // UpdateSql. It has the same no-isnull rule as OldVoltageLevelId.
        string _OldMappedVoltageLevelId;
        /// <summary>
        /// 对照后电压等级ID
        /// </summary>
        [ColumnMap(DbField = "OLD_XLXSJGBXHDZB_DZHDYDJID", CtrlName = "txtOLD_DZHDYDJID", DbTitle = "原对照后电压等级", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20,PrintVisible=false)]
        public string OldMappedVoltageLevelId
        {
            get { return _OldMappedVoltageLevelId; }
            set { _OldMappedVoltageLevelId = value; }
        }

        // This key part is declared as FieldType.String, not String. In DeleteSql, a null value is
        // compared as a single space, the same as the two voltage ids.
        string _ConductorStructureId;
        /// <summary>
        /// 芯线结构
        /// </summary>
        [ColumnMap( DbField = "XLXSJGBXHDZB_XXJGID", CtrlName = "txtXXJGID", Type = FieldType.String, DbTitle = "芯线结构", DefaultValue = "", IsAllowNull = true, IsKey = true, Length =30)]
        public string ConductorStructureId
        {
            get { return _ConductorStructureId; }
            set { _ConductorStructureId = value; }
        }

        // Holds the conductor structure id as read by EntitySelSql, for the WHERE clause of
        // UpdateSql. Its Length of 30 matches ConductorStructureId. Unlike the two Old voltage
        // ids, its ColumnMap has no PrintVisible setting.
        string _OldConductorStructureId;
        /// <summary>
        /// 芯线结构
        /// </summary>
        [ColumnMap(DbField = "OLD_XLXSJGBXHDZB_XXJGID", CtrlName = "txtOLD_XXJGID", DbTitle = "原芯线结构", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string OldConductorStructureId
        {
            get { return _OldConductorStructureId; }
            set { _OldConductorStructureId = value; }
        }

        // Lower core area bound and an identifying column. ColumnMap types it FieldType.Number
        // with default "0" and Length 8, but the property holds text that is passed as
        // :XLXSJGBXHDZB_ZXJMXX. All three filtering statements, DeleteSql included, compare it
        // with plain equality and no isnull, so a null bound matches no row. Example: two rows
        // with the same model, voltage and structure ids and the bounds 0/10 and 10/35 are
        // distinct rows.
        string _CoreAreaMin;
        /// <summary>
        /// 主芯截面下限
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBXHDZB_ZXJMXX", CtrlName = "txtZXJMXX", Type = FieldType.Number, DbTitle = "主芯截面下限", DefaultValue = "0", IsAllowNull = true, IsKey = true, Length = 8)]
        public string CoreAreaMin
        {
            get { return _CoreAreaMin; }
            set { _CoreAreaMin = value; }
        }

        // Copy of the lower bound from EntitySelSql, used in the WHERE clause of UpdateSql. Unlike
        // CoreAreaMin, its ColumnMap declares FieldType.String with Length = 0.
        string _OldCoreAreaMin;
        /// <summary>
        /// 主芯截面下限
        /// </summary>
        [ColumnMap(DbField = "OLD_XLXSJGBXHDZB_ZXJMXX", CtrlName = "txtOLD_ZXJMXX", DbTitle = "原主芯截面下限", Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string OldCoreAreaMin
        {
            get { return _OldCoreAreaMin; }
            set { _OldCoreAreaMin = value; }
        }

        // Upper core area bound, paired with CoreAreaMin. UpdateSql sets the new bound while it
        // filters on OldCoreAreaMax, so a changed bound is written onto the existing row.
        string _CoreAreaMax;
        /// <summary>
        /// 主芯截面上限
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBXHDZB_ZXJMSX", CtrlName = "txtZXJMSX", Type = FieldType.Number, DbTitle = "主芯截面上限", DefaultValue = "0", IsAllowNull = true, IsKey = true, Length = 8)]
        public string CoreAreaMax
        {
            get { return _CoreAreaMax; }
            set { _CoreAreaMax = value; }
        }

        // Filled from the alias OLD_XLXSJGBXHDZB_ZXJMSX and used with OldCoreAreaMin in the WHERE
        // clause of UpdateSql. It uses the same String type and zero length.
        string _OldCoreAreaMax;
        /// <summary>
        /// 主芯截面上限
        /// </summary>
        [ColumnMap(DbField = "OLD_XLXSJGBXHDZB_ZXJMSX", CtrlName = "txtOLD_ZXJMSX", DbTitle = "原主芯截面上限", Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string OldCoreAreaMax
        {
            get { return _OldCoreAreaMax; }
            set { _OldCoreAreaMax = value; }
        }
        // From this property through ComprehensiveMarkup, each column is non-key and nullable,
        // declared FieldType.Number with default "0" and Length 8, and held as text. This one maps
        // XLXSJGBXHDZB_XLXHJD but binds control txtXH, so the control name does not follow the
        // column suffix.
        string _ModelRatio;
		/// <summary>
        /// 型号(%)
		/// </summary>
        [ColumnMap( DbField = "XLXSJGBXHDZB_XLXHJD", CtrlName = "txtXH", Type = FieldType.Number, DbTitle = "型号(%)", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length =8)]
		public string ModelRatio
		{
			get{ return _ModelRatio; }
			set{ _ModelRatio = value; }
		}
        // The A, B and C levels are three separate columns, ZA, ZB and ZC. InsertSql lists them in
        // the same order, and UpdateSql sets each of them.
        string _FlameRetardantA;
		/// <summary>
        /// 阻燃A级(%)
		/// </summary>
        [ColumnMap( DbField = "XLXSJGBXHDZB_ZA", CtrlName = "txtZA", Type = FieldType.Number, DbTitle = "阻燃A级(%)", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length =8)]
		public string FlameRetardantA
		{
			get{ return _FlameRetardantA; }
			set{ _FlameRetardantA = value; }
		}
        string _FlameRetardantB;
		/// <summary>
        /// 阻燃B级(%)
		/// </summary>
        [ColumnMap( DbField = "XLXSJGBXHDZB_ZB", CtrlName = "txtZB", Type = FieldType.Number, DbTitle = "阻燃B级(%)", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length =8)]
		public string FlameRetardantB
		{
			get{ return _FlameRetardantB; }
			set{ _FlameRetardantB = value; }
		}
        string _FlameRetardantC;
		/// <summary>
        /// 阻燃C级(%)
		/// </summary>
        [ColumnMap( DbField = "XLXSJGBXHDZB_ZC", CtrlName = "txtZC", Type = FieldType.Number, DbTitle = "阻燃C级(%)", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length =8)]
		public string FlameRetardantC
		{
			get{ return _FlameRetardantC; }
			set{ _FlameRetardantC = value; }
		}
        // Column suffix R and control txtR match, as with most fields here. A search by either
        // name finds both sides.
        string _SoftConductor;
		/// <summary>
        /// 软导体(%)
		/// </summary>
        [ColumnMap( DbField = "XLXSJGBXHDZB_R", CtrlName = "txtR", Type = FieldType.Number, DbTitle = "软导体(%)", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length =8)]
		public string SoftConductor
		{
			get{ return _SoftConductor; }
			set{ _SoftConductor = value; }
		}
        // Maps XLXSJGBXHDZB_S. InsertSql places it after R and before WDZ, and its values list
        // follows the same order.
        string _StrandedType;
		/// <summary>
        /// 绞型(%)
		/// </summary>
        [ColumnMap( DbField = "XLXSJGBXHDZB_S", CtrlName = "txtS", Type = FieldType.Number, DbTitle = "绞型(%)", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length =8)]
		public string StrandedType
		{
			get{ return _StrandedType; }
			set{ _StrandedType = value; }
		}
        // Maps XLXSJGBXHDZB_WDZ through control txtWDZ. The DbTitle gives the percentage label
        // shown for the column.
        string _LowSmokeHalogenFree;
		/// <summary>
        /// 低烟无卤(%)
		/// </summary>
        [ColumnMap( DbField = "XLXSJGBXHDZB_WDZ", CtrlName = "txtWDZ", Type = FieldType.Number, DbTitle = "低烟无卤(%)", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length =8)]
		public string LowSmokeHalogenFree
		{
			get{ return _LowSmokeHalogenFree; }
			set{ _LowSmokeHalogenFree = value; }
		}
        // Maps XLXSJGBXHDZB_FY. The next property maps the similarly short FS, so check the suffix
        // when you edit either one.
        string _AntiTermite;
		/// <summary>
        /// 防蚁(%)
		/// </summary>
        [ColumnMap( DbField = "XLXSJGBXHDZB_FY", CtrlName = "txtFY", Type = FieldType.Number, DbTitle = "防蚁(%)", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length =8)]
		public string AntiTermite
		{
			get{ return _AntiTermite; }
			set{ _AntiTermite = value; }
		}
        // Column XLXSJGBXHDZB_FS belongs to RodentProof, while WaterProof below uses
        // XLXSJGBXHDZB_FSJD. The two suffixes share a prefix, so keep them apart when you edit the
        // SQL lists.
        string _RodentProof;
		/// <summary>
        /// 防鼠(%)
		/// </summary>
        [ColumnMap( DbField = "XLXSJGBXHDZB_FS", CtrlName = "txtFS", Type = FieldType.Number, DbTitle = "防鼠(%)", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length =8)]
		public string RodentProof
		{
			get{ return _RodentProof; }
			set{ _RodentProof = value; }
		}
        // Column XLXSJGBXHDZB_U is bound to control txtDD, not txtU. A search for the column
        // suffix alone does not find the control.
        string _LowToxicity;
		/// <summary>
        /// 低毒(%)
		/// </summary>
        [ColumnMap( DbField = "XLXSJGBXHDZB_U", CtrlName = "txtDD", Type = FieldType.Number, DbTitle = "低毒(%)", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length =8)]
		public string LowToxicity
		{
			get{ return _LowToxicity; }
			set{ _LowToxicity = value; }
		}
        // Maps XLXSJGBXHDZB_FSJD. Its control, txtFSJD, follows the column and not the property
        // name.
        string _WaterProof;
		/// <summary>
        /// 防水(%)
		/// </summary>
        [ColumnMap( DbField = "XLXSJGBXHDZB_FSJD", CtrlName = "txtFSJD", Type = FieldType.Number, DbTitle = "防水(%)", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length =8)]
		public string WaterProof
		{
			get{ return _WaterProof; }
			set{ _WaterProof = value; }
		}
        // Maps XLXSJGBXHDZB_QX. It is the last column of the third line of each SQL column list.
        string _SevenCore;
		/// <summary>
        /// 七芯(%)
		/// </summary>
        [ColumnMap( DbField = "XLXSJGBXHDZB_QX", CtrlName = "txtQX", Type = FieldType.Number, DbTitle = "七芯(%)", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length =8)]
		public string SevenCore
		{
			get{ return _SevenCore; }
			set{ _SevenCore = value; }
		}
        // Columns XLXSJGBXHDZB_90 and XLXSJGBXHDZB_105 have numeric suffixes. The table prefix
        // keeps them valid unquoted identifiers, which is how every statement writes them.
        string _Temp90;
		/// <summary>
        /// 耐温90℃(%)
		/// </summary>
        [ColumnMap( DbField = "XLXSJGBXHDZB_90", CtrlName = "txt90", Type = FieldType.Number, DbTitle = "耐温90℃(%)", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length =8)]
		public string Temp90
		{
			get{ return _Temp90; }
			set{ _Temp90 = value; }
		}
        // Maps XLXSJGBXHDZB_105. Every SQL column list places it right after XLXSJGBXHDZB_90.
        string _Temp105;
		/// <summary>
        /// 耐温105℃(%)
		/// </summary>
        [ColumnMap( DbField = "XLXSJGBXHDZB_105", CtrlName = "txt105", Type = FieldType.Number, DbTitle = "耐温105℃(%)", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length =8)]
		public string Temp105
		{
			get{ return _Temp105; }
			set{ _Temp105 = value; }
		}
       
        // From here through ComprehensiveMarkup the DbTitle has no (%) suffix, but the ColumnMap
        // settings are otherwise the same as those of the percentage fields above.
        string _B1B2;
        /// <summary>
        /// B1/B2
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBXHDZB_B1B2", CtrlName = "txtB1B2", Type = FieldType.Number, DbTitle = "B1/B2", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 8)]
        public string B1B2
        {
            get { return _B1B2; }
            set { _B1B2 = value; }
        }
        // Maps XLXSJGBXHDZB_ZS, which is not the same column as the XLXSJGBXHDZB_FSJD of
        // WaterProof.
        string _WaterBlocking;
        /// <summary>
        /// 阻水
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBXHDZB_ZS", CtrlName = "txtZS", Type = FieldType.Number, DbTitle = "阻水", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 8)]
        public string WaterBlocking
        {
            get { return _WaterBlocking; }
            set { _WaterBlocking = value; }
        }
        // Maps XLXSJGBXHDZB_NH. Insert and update both write it.
        string _FireResistant;
        /// <summary>
        /// 耐火
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBXHDZB_NH", CtrlName = "txtNH", Type = FieldType.Number, DbTitle = "耐火", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 8)]
        public string FireResistant
        {
            get { return _FireResistant; }
            set { _FireResistant = value; }
        }
        // Column 22KZ, like 62KZ below, puts its number right after the table prefix. The two are
        // independent columns in every statement.
        string _Armored22;
        /// <summary>
        /// 22铠装
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBXHDZB_22KZ", CtrlName = "txt22KZ", Type = FieldType.Number, DbTitle = "22铠装", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 8)]
        public string Armored22
        {
            get { return _Armored22; }
            set { _Armored22 = value; }
        }
        // Maps XLXSJGBXHDZB_P through control txtP.
        string _Shielded;
        /// <summary>
        /// 屏蔽
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBXHDZB_P", CtrlName = "txtP", Type = FieldType.Number, DbTitle = "屏蔽", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 8)]
        public string Shielded
        {
            get { return _Shielded; }
            set { _Shielded = value; }
        }
        // Maps XLXSJGBXHDZB_F. It is the third-last of the numeric flag columns in the SQL lists.
        string _Irradiated;
        /// <summary>
        /// 辐照
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBXHDZB_F", CtrlName = "txtF", Type = FieldType.Number, DbTitle = "辐照", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 8)]
        public string Irradiated
        {
            get { return _Irradiated; }
            set { _Irradiated = value; }
        }
        // Maps XLXSJGBXHDZB_IA. In each column list it sits between F and 62KZ.
        string _IntrinsicallySafe;
        /// <summary>
        /// 本安
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBXHDZB_IA", CtrlName = "txtIA", Type = FieldType.Number, DbTitle = "本安", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 8)]
        public string IntrinsicallySafe
        {
            get { return _IntrinsicallySafe; }
            set { _IntrinsicallySafe = value; }
        }
        // Maps XLXSJGBXHDZB_62KZ. Each column list places it right before XLXSJGBXHDZB_CLCBYSJDZ.
        string _Armored62;
        /// <summary>
        /// 62铠装
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBXHDZB_62KZ", CtrlName = "txt62KZ", Type = FieldType.Number, DbTitle = "62铠装", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 8)]
        public string Armored62
        {
            get { return _Armored62; }
            set { _Armored62 = value; }
        }
        // Column XLXSJGBXHDZB_CLCBYSJDZ is the last numeric column in the SQL lists, just before
        // the maintainer columns.
        string _MaterialCostMarkup;
        /// <summary>
        /// 材料成本加点
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBXHDZB_CLCBYSJDZ", CtrlName = "txtCLCBYSJDZ", Type = FieldType.Number, DbTitle = "材料成本加点", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 8)]
        public string MaterialCostMarkup
        {
            get { return _MaterialCostMarkup; }
            set { _MaterialCostMarkup = value; }
        }
        // Maps XLXSJGBXHDZB_YZZ. The column lists place it right before XLXSJGBXHDZB_YZZJSFS,
        // which is held by FactorCalcMethod, although the two properties are declared in a
        // different order here.
        string _ComprehensiveMarkup;
        /// <summary>
        /// 综合加点
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBXHDZB_YZZ", CtrlName = "txtYZZ", Type = FieldType.Number, DbTitle = "综合加点", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 8)]
        public string ComprehensiveMarkup
        {
            get { return _ComprehensiveMarkup; }
            set { _ComprehensiveMarkup = value; }
        }

        // A string code limited to Length = 2, with an empty default. Unlike the numeric columns
        // around it, its ColumnMap declares FieldType.String.
        string _FactorCalcMethod;
        /// <summary>
        /// 因子值计算方式
        /// </summary>
        [ColumnMap(DbField = "XLXSJGBXHDZB_YZZJSFS", CtrlName = "cbxYZZJSFS", Type = FieldType.String, DbTitle = "因子值计算方式", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2)]
        public string FactorCalcMethod
        {
            get { return _FactorCalcMethod; }
            set { _FactorCalcMethod = value; }
        }
         // InsertSql and UpdateSql write the three maintainer columns from whatever these
         // properties hold. Nothing in this class fills them.
         string _MaintainerName;
        /// <summary>
        /// 维护人
        /// </summary>
        [ColumnMap( DbField = "XLXSJGBXHDZB_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人", DefaultValue = "", IsAllowNull = true, IsKey = false, Length =30)]
		public string MaintainerName
		{
			get{ return _MaintainerName; }
            set { _MaintainerName = value; }
		}
        // Length 10, against 30 for MaintainerName.
        string _MaintainerId;
		/// <summary>
        /// 维护人ID
		/// </summary>
        [ColumnMap( DbField = "XLXSJGBXHDZB_WHRID", CtrlName = "txtWHRID", Type = FieldType.String, DbTitle = "维护人ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length =10)]
		public string MaintainerId
		{
			get{ return _MaintainerId; }
			set{ _MaintainerId = value; }
		}
        // Held as text though typed FieldType.DateTime, with IsAllowNull = false and an empty
        // default. InsertSql and UpdateSql write it from :XLXSJGBXHDZB_WHSJ as the last column.
        string _MaintenanceTime;
		/// <summary>
        /// 维护时间
		/// </summary>
        [ColumnMap( DbField = "XLXSJGBXHDZB_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间", DefaultValue = "", IsAllowNull = false, IsKey = true, Length =18)]
		public string MaintenanceTime
		{
			get{ return _MaintenanceTime; }
			set{ _MaintenanceTime = value; }
		}
    }
}
