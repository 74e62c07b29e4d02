/*
 * Maps rows of the DBERP table XLXSBJDXYCLGZ onto an EntityManager subclass, with the table
 * attribute carrying the list, single-row, update, insert and delete SQL that the base class runs.
 * Each property is bound to one column and one page control by a ColumnMap attribute. Single-row
 * SQL is keyed on the pair XLXSBJDXYCLGZ_YCLLX and XLXSBJDXYCLGZ_YCLGZ, matching the two
 * properties marked IsKey. SpecReplaceQuery separately declares a named query with two fields,
 * THQGG and THHGG.
 */
using System;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    // The list query sorts by XLXSBJDXYCLGZ_YCLLX and then XLXSBJDXYCLGZ_ZXSX, so rows of one type
    // come out together in that order. The entity select, update and delete all filter on both key
    // columns. The update sets neither key column, so it cannot change a row's key. Every SQL
    // parameter is named after its column, the same as the DbField of the matching property.
    [TableMap(DB = "DBERP",
        DbTableName = "XLXSBJDXYCLGZ",
        Umid = 100860043,
        IsWorkFlow = false,
        IsAttach = false,
        QuerySelSql = "select XLXSBJDXYCLGZ_YCLLX, XLXSBJDXYCLGZ_YCLGZ, XLXSBJDXYCLGZ_ZXSX, XLXSBJDXYCLGZ_TYBZ, XLXSBJDXYCLGZ_BZ," +
							" XLXSBJDXYCLGZ_WHR, XLXSBJDXYCLGZ_WHRID, XLXSBJDXYCLGZ_WHSJ, XLXSBJDXYCLGZ_TYRQ, XLXSBJDXYCLGZ_QYRQ " +
							" from XLXSBJDXYCLGZ where 1=1 order by XLXSBJDXYCLGZ_YCLLX, XLXSBJDXYCLGZ_ZXSX ",
        EntitySelSql = "select XLXSBJDXYCLGZ_YCLLX, XLXSBJDXYCLGZ_YCLGZ, XLXSBJDXYCLGZ_ZXSX, XLXSBJDXYCLGZ_TYBZ, XLXSBJDXYCLGZ_BZ," +
							" XLXSBJDXYCLGZ_WHR, XLXSBJDXYCLGZ_WHRID, XLXSBJDXYCLGZ_WHSJ, XLXSBJDXYCLGZ_TYRQ, XLXSBJDXYCLGZ_QYRQ " +
							" from XLXSBJDXYCLGZ where XLXSBJDXYCLGZ_YCLLX=:XLXSBJDXYCLGZ_YCLLX and XLXSBJDXYCLGZ_YCLGZ=:XLXSBJDXYCLGZ_YCLGZ ",
        UpdateSql = "update XLXSBJDXYCLGZ set XLXSBJDXYCLGZ_ZXSX=:XLXSBJDXYCLGZ_ZXSX, XLXSBJDXYCLGZ_TYBZ=:XLXSBJDXYCLGZ_TYBZ," +
							" XLXSBJDXYCLGZ_BZ=:XLXSBJDXYCLGZ_BZ, XLXSBJDXYCLGZ_WHR=:XLXSBJDXYCLGZ_WHR, XLXSBJDXYCLGZ_WHRID=:XLXSBJDXYCLGZ_WHRID," +
							" XLXSBJDXYCLGZ_WHSJ=:XLXSBJDXYCLGZ_WHSJ, XLXSBJDXYCLGZ_TYRQ=:XLXSBJDXYCLGZ_TYRQ, XLXSBJDXYCLGZ_QYRQ=:XLXSBJDXYCLGZ_QYRQ " +
							" where XLXSBJDXYCLGZ_YCLLX=:XLXSBJDXYCLGZ_YCLLX and XLXSBJDXYCLGZ_YCLGZ=:XLXSBJDXYCLGZ_YCLGZ ",
        InsertSql = "insert into XLXSBJDXYCLGZ(XLXSBJDXYCLGZ_YCLLX, XLXSBJDXYCLGZ_YCLGZ, XLXSBJDXYCLGZ_ZXSX, XLXSBJDXYCLGZ_TYBZ," +
							" XLXSBJDXYCLGZ_BZ, XLXSBJDXYCLGZ_WHR, XLXSBJDXYCLGZ_WHRID, XLXSBJDXYCLGZ_WHSJ, XLXSBJDXYCLGZ_TYRQ, XLXSBJDXYCLGZ_QYRQ) " +
							" values(:XLXSBJDXYCLGZ_YCLLX, :XLXSBJDXYCLGZ_YCLGZ, :XLXSBJDXYCLGZ_ZXSX, :XLXSBJDXYCLGZ_TYBZ," +
							" :XLXSBJDXYCLGZ_BZ, :XLXSBJDXYCLGZ_WHR, :XLXSBJDXYCLGZ_WHRID, :XLXSBJDXYCLGZ_WHSJ, :XLXSBJDXYCLGZ_TYRQ, :XLXSBJDXYCLGZ_QYRQ) ",
        DeleteSql = "delete from XLXSBJDXYCLGZ where XLXSBJDXYCLGZ_YCLLX=:XLXSBJDXYCLGZ_YCLLX and XLXSBJDXYCLGZ_YCLGZ=:XLXSBJDXYCLGZ_YCLGZ ")]
    public class PreprocessRule : EntityManager
    {
        // Backing field for the first key column, which allows no null and is at most 20
        // characters.
        private string _XLXSBJDXYCLGZ_YCLLX;
        [ColumnMap(DbField = "XLXSBJDXYCLGZ_YCLLX", CtrlName = "txtYCLLX", Type = FieldType.String, DbTitle = "预处理类型", DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 20)]
        public string XLXSBJDXYCLGZ_YCLLX
        {
            get { return _XLXSBJDXYCLGZ_YCLLX; }
            set { _XLXSBJDXYCLGZ_YCLLX = value; }
        }
        private string _XLXSBJDXYCLGZ_YCLGZ;
        // Second key column, up to 4000 characters. Because it is part of every where clause, the
        // full text must match exactly for fetch, update or delete to find the row.
        [ColumnMap(DbField = "XLXSBJDXYCLGZ_YCLGZ", CtrlName = "txtYCLGZ", Type = FieldType.String, DbTitle = "预处理规则", DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 4000)]
        public string XLXSBJDXYCLGZ_YCLGZ
        {
            get { return _XLXSBJDXYCLGZ_YCLGZ; }
            set { _XLXSBJDXYCLGZ_YCLGZ = value; }
        }
        private string _XLXSBJDXYCLGZ_ZXSX;
        // Declared as a Number column with default "0" but held as a string like every property
        // here. It is the second sort key of the list query.
        [ColumnMap(DbField = "XLXSBJDXYCLGZ_ZXSX", CtrlName = "txtZXSX", Type = FieldType.Number, DbTitle = "执行顺序", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 8)]
        public string XLXSBJDXYCLGZ_ZXSX
        {
            get { return _XLXSBJDXYCLGZ_ZXSX; }
            set { _XLXSBJDXYCLGZ_ZXSX = value; }
        }
        private string _XLXSBJDXYCLGZ_TYBZ;
        // Single-character column whose default is "N".
        [ColumnMap(DbField = "XLXSBJDXYCLGZ_TYBZ", CtrlName = "txtTYBZ", Type = FieldType.String, DbTitle = "停用", DefaultValue = "N", IsAllowNull = true, IsKey = false, Length = 1)]
        public string XLXSBJDXYCLGZ_TYBZ
        {
            get { return _XLXSBJDXYCLGZ_TYBZ; }
            set { _XLXSBJDXYCLGZ_TYBZ = value; }
        }
        private string _XLXSBJDXYCLGZ_BZ;
        [ColumnMap(DbField = "XLXSBJDXYCLGZ_BZ", CtrlName = "txtBZ", Type = FieldType.String, DbTitle = "备注", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 500)]
        public string XLXSBJDXYCLGZ_BZ
        {
            get { return _XLXSBJDXYCLGZ_BZ; }
            set { _XLXSBJDXYCLGZ_BZ = value; }
        }
        private string _XLXSBJDXYCLGZ_WHR;
        [ColumnMap(DbField = "XLXSBJDXYCLGZ_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJDXYCLGZ_WHR
        {
            get { return _XLXSBJDXYCLGZ_WHR; }
            set { _XLXSBJDXYCLGZ_WHR = value; }
        }
        private string _XLXSBJDXYCLGZ_WHRID;
        // Marked FieldType.Number with an empty default, yet stored as a string.
        [ColumnMap(DbField = "XLXSBJDXYCLGZ_WHRID", CtrlName = "txtWHRID", Type = FieldType.Number, DbTitle = "维护人工号", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDXYCLGZ_WHRID
        {
            get { return _XLXSBJDXYCLGZ_WHRID; }
            set { _XLXSBJDXYCLGZ_WHRID = value; }
        }
        private string _XLXSBJDXYCLGZ_WHSJ;
        // The FieldType on the attribute, not the C# string type, marks this and the two columns
        // below as date-time values. This one has length 18, and the other two have length 10.
        [ColumnMap(DbField = "XLXSBJDXYCLGZ_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 18)]
        public string XLXSBJDXYCLGZ_WHSJ
        {
            get { return _XLXSBJDXYCLGZ_WHSJ; }
            set { _XLXSBJDXYCLGZ_WHSJ = value; }
        }
        private string _XLXSBJDXYCLGZ_TYRQ;
        [ColumnMap(DbField = "XLXSBJDXYCLGZ_TYRQ", CtrlName = "datTYRQ", Type = FieldType.DateTime, DbTitle = "停用日期", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDXYCLGZ_TYRQ
        {
            get { return _XLXSBJDXYCLGZ_TYRQ; }
            set { _XLXSBJDXYCLGZ_TYRQ = value; }
        }
        private string _XLXSBJDXYCLGZ_QYRQ;
        [ColumnMap(DbField = "XLXSBJDXYCLGZ_QYRQ", CtrlName = "datQYRQ", Type = FieldType.DateTime, DbTitle = "启用日期", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDXYCLGZ_QYRQ
        {
            get { return _XLXSBJDXYCLGZ_QYRQ; }
            set { _XLXSBJDXYCLGZ_QYRQ = value; }
        }
    }

    /// <summary>
    /// Named query that only declares its two fields through AddFieldDefs, each with a false third
    /// argument.
    /// </summary>
    public class SpecReplaceQuery : TBaseNamedQuery
    {
        public SpecReplaceQuery()
        {
            AddFieldDefs("THQGG", "替换前规格", false);
            AddFieldDefs("THHGG", "替换后规格", false);
        }
    }
}
