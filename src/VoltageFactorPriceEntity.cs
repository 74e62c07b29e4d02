/*
 * Maps table XLXSBJDYZZF in DBERP as an EntityManager. The class attribute holds the list,
 * single-record, update, insert and delete SQL, and each property's ColumnMapAttribute ties a
 * column to a form control, a title, a type and a default. EntitySelSql reads each editable
 * identifying column twice, once under its own name and once under an OLD_ alias. The OLD_
 * properties keep those loaded values, so UpdateSql can find the stored row by what it held before
 * the edit. The :name placeholders in the SQL carry the same names as the mapped fields.
 */
using BraraRia.N_MODEL.Page;
using System;
using System.Data.SqlClient;
using System.Linq;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_PUBLIC.N_Page.N_Field;
using BraraRia.N_PUBLIC;

namespace BraraRia.CableSalesQuote
{
    #region 实体类
    // QuerySelSql returns every row because its where clause has no condition. EntitySelSql picks
    // one record by seven values. UpdateSql matches on the current JGBID and on the OLD_ values of
    // the other five matched fields, and writes 0 for null bounds or factor value. For example, a
    // record loaded with bounds 0 and 100 whose upper bound is edited to 200 is updated where
    // BJSLSX = 100 and then stores 200. InsertSql selects no row. DeleteSql compares a null
    // DYDJID, XXJGID or DTCLID with a single space.
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJDYZZF", Umid = 100860089, IsWorkFlow = false, IsAttach = false, UseWhr = false,
        QuerySelSql =
    @"select XLXSBJDYZZF_JGBID, XLXSBJDYZZF_DYDJID, XLXSBJDYZZF_XXJGID,XLXSBJDYZZF_DTCLID, XLXSBJDYZZF_BJSLSX, XLXSBJDYZZF_BJSLXX, 
 XLXSBJDYZZF_YZID, XLXSBJDYZZF_YZZ, XLXSBJDYZZF_WHR, XLXSBJDYZZF_WHRID, XLXSBJDYZZF_WHSJ 
 from XLXSBJDYZZF 
 where 1=1 ",

        EntitySelSql =
   @" select XLXSBJDYZZF_JGBID, XLXSBJDYZZF_YZID,XLXSBJDYZZF_YZID AS OLD_XLXSBJDYZZF_YZID, XLXSBJDYZZF_DYDJID,XLXSBJDYZZF_DYDJID AS  OLD_XLXSBJDYZZF_DYDJID, XLXSBJDYZZF_XXJGID,XLXSBJDYZZF_DTCLID, XLXSBJDYZZF_XXJGID AS OLD_XLXSBJDYZZF_XXJGID,XLXSBJDYZZF_DTCLID AS OLD_XLXSBJDYZZF_DTCLID, XLXSBJDYZZF_BJSLSX, XLXSBJDYZZF_BJSLSX AS OLD_XLXSBJDYZZF_BJSLSX,XLXSBJDYZZF_BJSLXX,XLXSBJDYZZF_BJSLXX AS OLD_XLXSBJDYZZF_BJSLXX, XLXSBJDYZZF_YZZ, XLXSBJDYZZF_WHR, XLXSBJDYZZF_WHRID, XLXSBJDYZZF_WHSJ " +
 @" from XLXSBJDYZZF left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZF_YZID and XLXSTZYZ_MXBH='BJD' " +
 @" where XLXSBJDYZZF_JGBID =:XLXSBJDYZZF_JGBID and XLXSBJDYZZF_YZID =:XLXSBJDYZZF_YZID " +
 @"  and XLXSBJDYZZF_DYDJID=:XLXSBJDYZZF_DYDJID  and XLXSBJDYZZF_XXJGID =:XLXSBJDYZZF_XXJGID and XLXSBJDYZZF_DTCLID =:XLXSBJDYZZF_DTCLID and XLXSBJDYZZF_BJSLSX=:XLXSBJDYZZF_BJSLSX and XLXSBJDYZZF_BJSLXX=:XLXSBJDYZZF_BJSLXX ",

        UpdateSql = @" update XLXSBJDYZZF " +
@"  set XLXSBJDYZZF_JGBID = :XLXSBJDYZZF_JGBID, " +
@"  XLXSBJDYZZF_DYDJID=:XLXSBJDYZZF_DYDJID,   XLXSBJDYZZF_XXJGID =:XLXSBJDYZZF_XXJGID,XLXSBJDYZZF_DTCLID =:XLXSBJDYZZF_DTCLID, XLXSBJDYZZF_BJSLSX=isnull(:XLXSBJDYZZF_BJSLSX,0), XLXSBJDYZZF_BJSLXX=isnull(:XLXSBJDYZZF_BJSLXX,0),XLXSBJDYZZF_YZZ=isnull(:XLXSBJDYZZF_YZZ,0), " +
@"  XLXSBJDYZZF_WHR=:XLXSBJDYZZF_WHR, XLXSBJDYZZF_WHRID=:XLXSBJDYZZF_WHRID, XLXSBJDYZZF_WHSJ=:XLXSBJDYZZF_WHSJ " +
@"  where XLXSBJDYZZF_JGBID =:XLXSBJDYZZF_JGBID  and XLXSBJDYZZF_DYDJID=:OLD_XLXSBJDYZZF_DYDJID  and XLXSBJDYZZF_XXJGID =:OLD_XLXSBJDYZZF_XXJGID and XLXSBJDYZZF_DTCLID =:OLD_XLXSBJDYZZF_DTCLID and XLXSBJDYZZF_BJSLSX=:OLD_XLXSBJDYZZF_BJSLSX and XLXSBJDYZZF_BJSLXX=:OLD_XLXSBJDYZZF_BJSLXX ",

        InsertSql = @"    select XLXSBJDYZZF_JGBID from XLXSBJDYZZF where 1 <> 1 ",

        DeleteSql = @"    delete from XLXSBJDYZZF
   where XLXSBJDYZZF_JGBID =:XLXSBJDYZZF_JGBID  and XLXSBJDYZZF_DYDJID=isnull(:XLXSBJDYZZF_DYDJID,' ') and XLXSBJDYZZF_XXJGID=isnull(:XLXSBJDYZZF_XXJGID,' ') and XLXSBJDYZZF_DTCLID=isnull(:XLXSBJDYZZF_DTCLID,' ') and XLXSBJDYZZF_BJSLSX=:XLXSBJDYZZF_BJSLSX and XLXSBJDYZZF_BJSLXX=:XLXSBJDYZZF_BJSLXX " )]
    public class VoltageFactorPriceEntity : EntityManager
    {
        //【调价表编号】
        private string _XLXSBJDYZZF_JGBID;
        // This field, BJSLSX and BJSLXX are the key columns; UpdateSql matches it by its current
        // value, since it has no OLD_ copy.
        [ColumnMapAttribute(DbField = "XLXSBJDYZZF_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表编号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 8)]
        public string XLXSBJDYZZF_JGBID { get { return _XLXSBJDYZZF_JGBID; } set { _XLXSBJDYZZF_JGBID = value; } }
        //【电压等级】
        private string _XLXSBJDYZZF_DYDJID;
        // It is not marked as a key, yet EntitySelSql, UpdateSql and DeleteSql all match on it;
        // its default is empty, while XXJGID and DTCLID default to a single space.
        [ColumnMapAttribute(DbField = "XLXSBJDYZZF_DYDJID", CtrlName = "cbxDYDJID", DbTitle = "电压等级", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20)]
        public string XLXSBJDYZZF_DYDJID { get { return _XLXSBJDYZZF_DYDJID; } set { _XLXSBJDYZZF_DYDJID = value; } }
        //【原电压等级】
        private string _OLD_XLXSBJDYZZF_DYDJID;
        // It is loaded from the same column as DYDJID under an alias, appears only in UpdateSql's
        // where clause, and is hidden from print.
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZF_DYDJID", CtrlName = "txtOLD_DYDJID", DbTitle = "原电压等级", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20, PrintVisible = false)]
        public string OLD_XLXSBJDYZZF_DYDJID { get { return _OLD_XLXSBJDYZZF_DYDJID; } set { _OLD_XLXSBJDYZZF_DYDJID = value; } }

        //【芯线结构】
        private string _XLXSBJDYZZF_XXJGID;
        // The single-space default is the same value DeleteSql substitutes for a null parameter,
        // so a record saved with the default is still matched on delete.
        [ColumnMapAttribute(DbField = "XLXSBJDYZZF_XXJGID", CtrlName = "txtXXJGID", DbTitle = "芯线结构", Type = FieldType.String, DefaultValue = " ", IsAllowNull = true, IsKey = false, Length = 20)]
        public string XLXSBJDYZZF_XXJGID { get { return _XLXSBJDYZZF_XXJGID; } set { _XLXSBJDYZZF_XXJGID = value; } }
        //【原芯线结构】
        private string _OLD_XLXSBJDYZZF_XXJGID;
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZF_XXJGID", CtrlName = "txtOLD_XXJGID", DbTitle = "原芯线结构", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20, PrintVisible = false)]
        public string OLD_XLXSBJDYZZF_XXJGID { get { return _OLD_XLXSBJDYZZF_XXJGID; } set { _OLD_XLXSBJDYZZF_XXJGID = value; } }

        //【导体材料】
        private string _XLXSBJDYZZF_DTCLID;
        // It shares the single-space default and the null-to-space comparison in DeleteSql with
        // XXJGID.
        [ColumnMapAttribute(DbField = "XLXSBJDYZZF_DTCLID", CtrlName = "cbxDTCLID", DbTitle = "导体材料", Type = FieldType.String, DefaultValue = " ", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZF_DTCLID { get { return _XLXSBJDYZZF_DTCLID; } set { _XLXSBJDYZZF_DTCLID = value; } }
        //【原导体材料】
        private string _OLD_XLXSBJDYZZF_DTCLID;
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZF_DTCLID", CtrlName = "txtOLD_DTCLID", DbTitle = "原导体材料", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10, PrintVisible = false)]
        public string OLD_XLXSBJDYZZF_DTCLID { get { return _OLD_XLXSBJDYZZF_DTCLID; } set { _OLD_XLXSBJDYZZF_DTCLID = value; } }
        //【报价数量上限】
        private string _XLXSBJDYZZF_BJSLSX;
        // It is typed Number but held as a string; UpdateSql stores a null value as 0, while
        // DeleteSql compares it exactly as passed.
        [ColumnMapAttribute(DbField = "XLXSBJDYZZF_BJSLSX", CtrlName = "txtBJSLSX", DbTitle = "报价数量上限", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0)]
        public string XLXSBJDYZZF_BJSLSX { get { return _XLXSBJDYZZF_BJSLSX; } set { _XLXSBJDYZZF_BJSLSX = value; } }
        //【原报价数量上限】
        private string _OLD_XLXSBJDYZZF_BJSLSX;
        // It is typed String although it is read from the numeric bound column; it carries the
        // loaded upper bound into UpdateSql's where clause.
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZF_BJSLSX", CtrlName = "txtOLD_BJSLSX", DbTitle = "原报价数量上限", Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string OLD_XLXSBJDYZZF_BJSLSX { get { return _OLD_XLXSBJDYZZF_BJSLSX; } set { _OLD_XLXSBJDYZZF_BJSLSX = value; } }
        //【报价数量下限】
        private string _XLXSBJDYZZF_BJSLXX;
        // Together with BJSLSX it bounds a quantity range; it is handled the same way, with 0
        // written for null on update.
        [ColumnMapAttribute(DbField = "XLXSBJDYZZF_BJSLXX", CtrlName = "txtBJSLXX", DbTitle = "报价数量下限", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0)]
        public string XLXSBJDYZZF_BJSLXX { get { return _XLXSBJDYZZF_BJSLXX; } set { _XLXSBJDYZZF_BJSLXX = value; } }
        //【原报价数量下限】
        private string _OLD_XLXSBJDYZZF_BJSLXX;
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZF_BJSLXX", CtrlName = "txtOLD_BJSLXX", DbTitle = "原报价数量下限", Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string OLD_XLXSBJDYZZF_BJSLXX { get { return _OLD_XLXSBJDYZZF_BJSLXX; } set { _OLD_XLXSBJDYZZF_BJSLXX = value; } }
        //【调价因子编码】
        private string _XLXSBJDYZZF_YZID;
        // EntitySelSql matches on it and uses it to left join XLXSTZYZ rows whose XLXSTZYZ_MXBH is
        // 'BJD'; UpdateSql neither sets nor matches it.
        [ColumnMapAttribute(DbField = "XLXSBJDYZZF_YZID", CtrlName = "cbxYZID", DbTitle = "调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZF_YZID { get { return _XLXSBJDYZZF_YZID; } set { _XLXSBJDYZZF_YZID = value; } }
        //【原调价因子编码】
        private string _OLD_XLXSBJDYZZF_YZID;
        // Unlike the other OLD_ fields, it does not set PrintVisible, and no SQL statement here
        // refers to it.
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZF_YZID", CtrlName = "txtOLD_YZID", DbTitle = "原调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string OLD_XLXSBJDYZZF_YZID { get { return _OLD_XLXSBJDYZZF_YZID; } set { _OLD_XLXSBJDYZZF_YZID = value; } }
        //【因子值】
        private string _XLXSBJDYZZF_YZZ;
        // It is a numeric value; UpdateSql writes 0 when it is null.
        [ColumnMapAttribute(DbField = "XLXSBJDYZZF_YZZ", CtrlName = "txtYZZ", DbTitle = "因子值", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSBJDYZZF_YZZ { get { return _XLXSBJDYZZF_YZZ; } set { _XLXSBJDYZZF_YZZ = value; } }
        //【维护人】
        private string _XLXSBJDYZZF_WHR;
        // UpdateSql writes this field, WHRID and WHSJ from the parameters on every update.
        [ColumnMapAttribute(DbField = "XLXSBJDYZZF_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJDYZZF_WHR { get { return _XLXSBJDYZZF_WHR; } set { _XLXSBJDYZZF_WHR = value; } }
        //【维护人工号】
        private string _XLXSBJDYZZF_WHRID;
        [ColumnMapAttribute(DbField = "XLXSBJDYZZF_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZF_WHRID { get { return _XLXSBJDYZZF_WHRID; } set { _XLXSBJDYZZF_WHRID = value; } }
        //【维护时间】
        private string _XLXSBJDYZZF_WHSJ;
        // It is typed DateTime but held as a string, with a mapped length of 10.
        [ColumnMapAttribute(DbField = "XLXSBJDYZZF_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZF_WHSJ { get { return _XLXSBJDYZZF_WHSJ; } set { _XLXSBJDYZZF_WHSJ = value; } }

    }
    #endregion
}
