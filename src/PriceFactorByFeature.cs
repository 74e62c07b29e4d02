/*
 * Maps one row of table XLXSBJDYZZJ in database DBERP to string properties for the EntityManager
 * base class. The SQL for listing, loading, updating and deleting a row is carried in the TableMap
 * attribute. Each ColumnMap ties a property to a column, a form control name and a title, and
 * marks four columns (JGBID, TZLX, TZ, GYFLBM) as the key. The OLD_ properties for TZLX, TZ and
 * GYFLBM hold the key values as first loaded, and the update statement uses them to find the row.
 * Loading a single row also reads a pricing method from the joined XLXSTZYZ table.
 */
using System;
using System.Linq;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    // The "1=1" in QuerySelSql is always true, so on its own that query returns every row, and it
    // does not fetch JJFS. EntitySelSql filters on the four key columns plus YZID. Its left join
    // keeps the row even when no XLXSTZYZ entry with MXBH 'BJD' matches, and JJFS is then null.
    // UpdateSql writes the new key values but finds the row by the current JGBID and the OLD_
    // values of the other three key columns. For example, changing TZ from "A" to "B" needs TZ =
    // "B" and OLD_XLXSBJDYZZJ_TZ = "A". DeleteSql matches on the current key values. The condition
    // 1 <> 1 in InsertSql is never true, so that query returns no rows.
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDYZZJ", Umid = 100860150,
        IsWorkFlow = false, IsAttach = false, UseWhr = false,
        QuerySelSql = @"select XLXSBJDYZZJ_JGBID, XLXSBJDYZZJ_TZLX,XLXSBJDYZZJ_TZ,XLXSBJDYZZJ_GYFLBM,  
 XLXSBJDYZZJ_YZID, XLXSBJDYZZJ_YZZ,XLXSBJDYZZJ_XHBBH, XLXSBJDYZZJ_WHR, XLXSBJDYZZJ_WHRID, XLXSBJDYZZJ_WHSJ 
 from XLXSBJDYZZJ 
 where 1=1 ",
        EntitySelSql = @" select XLXSBJDYZZJ_JGBID, XLXSBJDYZZJ_YZID, XLXSTZYZ_JJFS,  XLXSBJDYZZJ_TZLX,XLXSBJDYZZJ_TZ,XLXSBJDYZZJ_GYFLBM,   XLXSBJDYZZJ_YZZ,XLXSBJDYZZJ_XHBBH, XLXSBJDYZZJ_WHR, XLXSBJDYZZJ_WHRID, XLXSBJDYZZJ_WHSJ  from XLXSBJDYZZJ left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZJ_YZID and XLXSTZYZ_MXBH='BJD'  where XLXSBJDYZZJ_JGBID =:XLXSBJDYZZJ_JGBID and XLXSBJDYZZJ_YZID =:XLXSBJDYZZJ_YZID   and XLXSBJDYZZJ_TZLX=:XLXSBJDYZZJ_TZLX and XLXSBJDYZZJ_TZ=:XLXSBJDYZZJ_TZ and XLXSBJDYZZJ_GYFLBM=:XLXSBJDYZZJ_GYFLBM ",
        UpdateSql = @" update XLXSBJDYZZJ  set XLXSBJDYZZJ_JGBID = :XLXSBJDYZZJ_JGBID,  XLXSBJDYZZJ_TZLX=:XLXSBJDYZZJ_TZLX , XLXSBJDYZZJ_TZ=:XLXSBJDYZZJ_TZ,XLXSBJDYZZJ_GYFLBM=:XLXSBJDYZZJ_GYFLBM,   XLXSBJDYZZJ_YZZ=isnull(:XLXSBJDYZZJ_YZZ,0),XLXSBJDYZZJ_XHBBH=:XLXSBJDYZZJ_XHBBH,  XLXSBJDYZZJ_WHR=:XLXSBJDYZZJ_WHR, XLXSBJDYZZJ_WHRID=:XLXSBJDYZZJ_WHRID, XLXSBJDYZZJ_WHSJ=:XLXSBJDYZZJ_WHSJ  where XLXSBJDYZZJ_JGBID =:XLXSBJDYZZJ_JGBID  and XLXSBJDYZZJ_TZLX=:OLD_XLXSBJDYZZJ_TZLX and XLXSBJDYZZJ_TZ=:OLD_XLXSBJDYZZJ_TZ and XLXSBJDYZZJ_GYFLBM=:OLD_XLXSBJDYZZJ_GYFLBM ",
        InsertSql = @" select XLXSBJDYZZJ_JGBID from XLXSBJDYZZJ where 1 <> 1 ",
        DeleteSql = @" delete from XLXSBJDYZZJ where XLXSBJDYZZJ_JGBID =:XLXSBJDYZZJ_JGBID  and XLXSBJDYZZJ_TZLX=:XLXSBJDYZZJ_TZLX and XLXSBJDYZZJ_TZ=:XLXSBJDYZZJ_TZ and XLXSBJDYZZJ_GYFLBM=:XLXSBJDYZZJ_GYFLBM ")]
    public class PriceFactorByFeature:EntityManager
    {
        // JGBID is a key column, may not be null and holds at most 8 characters. UpdateSql uses
        // its current value both in the SET list and in the WHERE clause, so an update cannot
        // change it.
        private string _XLXSBJDYZZJ_JGBID;
        [ColumnMap(DbField = "XLXSBJDYZZJ_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表编号",Type = FieldType.String, DefaultValue = "",IsAllowNull = false, IsKey = true,Length = 8)]
        public string XLXSBJDYZZJ_JGBID
        {
            set { _XLXSBJDYZZJ_JGBID = value; }
            get { return _XLXSBJDYZZJ_JGBID; }
        }

        // TZLX is part of the key, yet it is allowed to be null. A null key value never matches
        // the "=" tests in the update and delete statements.
        private string _XLXSBJDYZZJ_TZLX;
        [ColumnMap(DbField = "XLXSBJDYZZJ_TZLX", CtrlName = "cbxTZLX", DbTitle = "特征类型", Type = FieldType.String,DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 20)]
        public string XLXSBJDYZZJ_TZLX
        {
            set { _XLXSBJDYZZJ_TZLX = value; }
            get { return _XLXSBJDYZZJ_TZLX; }
        }

        // OLD_XLXSBJDYZZJ_TZLX is absent from both select statements. It only feeds the :OLD_
        // parameter of UpdateSql, and it is hidden from print. If it is left null or stale, the
        // update's WHERE clause misses the intended row.
        private string _OLD_XLXSBJDYZZJ_TZLX;
        [ColumnMap(DbField = "OLD_XLXSBJDYZZJ_TZLX", CtrlName = "txtOLD_TZLX", DbTitle = "原特征类型",Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20,PrintVisible=false)]
        public string OLD_XLXSBJDYZZJ_TZLX
        {
            set { _OLD_XLXSBJDYZZJ_TZLX = value; }
            get { return _OLD_XLXSBJDYZZJ_TZLX; }
        }

        private string _XLXSBJDYZZJ_TZ;
        [ColumnMap(DbField = "XLXSBJDYZZJ_TZ", CtrlName = "cbxTZ", DbTitle = "特征", Type = FieldType.String,DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 20)]
        public string XLXSBJDYZZJ_TZ
        {
            set { _XLXSBJDYZZJ_TZ = value; }
            get { return _XLXSBJDYZZJ_TZ; }
        }

        private string _OLD_XLXSBJDYZZJ_TZ;
        [ColumnMap(DbField = "OLD_XLXSBJDYZZJ_TZ", CtrlName = "txtOLD_TZ", DbTitle = "原特征",Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20,PrintVisible=false)]
        public string OLD_XLXSBJDYZZJ_TZ
        {
            set { _OLD_XLXSBJDYZZJ_TZ = value; }
            get { return _OLD_XLXSBJDYZZJ_TZ; }
        }

        private string _XLXSBJDYZZJ_GYFLBM;
        [ColumnMap(DbField = "XLXSBJDYZZJ_GYFLBM", CtrlName = "cbxGYFL", DbTitle = "工艺分类",Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 20)]
        public string XLXSBJDYZZJ_GYFLBM
        {
            set { _XLXSBJDYZZJ_GYFLBM = value; }
            get { return _XLXSBJDYZZJ_GYFLBM; }
        }
        // OLD_XLXSBJDYZZJ_GYFLBM plays the same role for the process category key. It must hold
        // the loaded value before GYFLBM is edited.
        private string _OLD_XLXSBJDYZZJ_GYFLBM;
        [ColumnMap(DbField = "OLD_XLXSBJDYZZJ_GYFLBM", CtrlName = "txtOLD_GYFL", DbTitle = "原工艺分类",Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20,PrintVisible=false)]
        public string OLD_XLXSBJDYZZJ_GYFLBM
        {
            set { _OLD_XLXSBJDYZZJ_GYFLBM = value; }
            get { return _OLD_XLXSBJDYZZJ_GYFLBM; }
        }
        // YZID is not flagged as a key, but EntitySelSql requires it to match when loading a
        // single row. It is also the column that joins to XLXSTZYZ to fetch JJFS.
        private string _XLXSBJDYZZJ_YZID;
        [ColumnMap(DbField = "XLXSBJDYZZJ_YZID", CtrlName = "cbxYZID", DbTitle = "调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZJ_YZID
        {
            set { _XLXSBJDYZZJ_YZID = value; }
            get { return _XLXSBJDYZZJ_YZID; }
        }
        private string _OLD_XLXSBJDYZZJ_YZID;
        [ColumnMap(DbField = "OLD_XLXSBJDYZZJ_YZID", CtrlName = "txtOLD_YZID", DbTitle = "原调价因子编码",Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string OLD_XLXSBJDYZZJ_YZID
        {
            set { _OLD_XLXSBJDYZZJ_YZID = value; }
            get { return _OLD_XLXSBJDYZZJ_YZID; }
        }
        // JJFS belongs to XLXSTZYZ rather than this table. Only EntitySelSql fills it, through the
        // join. No statement here writes it, so changes to it are not saved.
        private string _XLXSTZYZ_JJFS;
        [ColumnMap(DbField = "XLXSTZYZ_JJFS", CtrlName = "cbxJJFS", DbTitle = "调价方式", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2)]
        public string XLXSTZYZ_JJFS
        {
            set { _XLXSTZYZ_JJFS = value; }
            get { return _XLXSTZYZ_JJFS; }
        }
        // YZZ is held as a string even though its ColumnMap declares FieldType.Number with default
        // "0". UpdateSql stores a null value as 0 through isnull.
        private string _XLXSBJDYZZJ_YZZ;
        [ColumnMap(DbField = "XLXSBJDYZZJ_YZZ", CtrlName = "txtYZZ", Type = FieldType.Number, DbTitle = "因子值",DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSBJDYZZJ_YZZ
        {
            set { _XLXSBJDYZZJ_YZZ = value; }
            get { return _XLXSBJDYZZJ_YZZ; }
        }
        private string _XLXSBJDYZZJ_XHBBH;
        [ColumnMap(DbField = "XLXSBJDYZZJ_XHBBH", CtrlName = "txtXHBBHZF", DbTitle = "型号不包含", Type = default(FieldType), DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]
        public string XLXSBJDYZZJ_XHBBH
        {
            set { _XLXSBJDYZZJ_XHBBH = value; }
            get { return _XLXSBJDYZZJ_XHBBH; }
        }
        // WHR, WHRID and WHSJ are written by UpdateSql from whatever these properties hold at save
        // time. Nothing in this class fills them.
        private string _XLXSBJDYZZJ_WHR;
        [ColumnMap(DbField = "XLXSBJDYZZJ_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = default(FieldType), DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJDYZZJ_WHR
        {
            set { _XLXSBJDYZZJ_WHR = value; }
            get { return _XLXSBJDYZZJ_WHR; }
        }
        private string _XLXSBJDYZZJ_WHRID;
        [ColumnMap(DbField = "XLXSBJDYZZJ_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号",Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZJ_WHRID
        {
            set { _XLXSBJDYZZJ_WHRID = value; }
            get { return _XLXSBJDYZZJ_WHRID; }
        }
        // WHSJ is declared FieldType.DateTime but is kept as a string, with a length of 10.
        private string _XLXSBJDYZZJ_WHSJ;
        [ColumnMap(DbField = "XLXSBJDYZZJ_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间",Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZJ_WHSJ
        {
            set { _XLXSBJDYZZJ_WHSJ = value; }
            get { return _XLXSBJDYZZJ_WHSJ; }
        }
    }
}
