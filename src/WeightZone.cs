/*
 * Maps one row of table XLXSBJYFJZQJ in the DBERP database to an object, one string property per
 * column, with ColumnMap giving each its field, control, caption, type, default, nullability and
 * length. The class-level SQL selects, updates, inserts and deletes one row, using the property
 * names as colon-prefixed parameters. Select and update find the row through
 * OLD_XLXSBJYFJZQJ_YFJZQH, so the key can be changed in an update, while delete uses the current
 * key. The row holds a lower and an upper weight limit and two formula columns.
 */
using BraraRia.N_MISPRO.Data;
using System;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 表[XLXSBJYFJZQJ] 业务代码类	
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJYFJZQJ", Umid = 100860071, IsWorkFlow = false, IsAttach = false, UseWhr = true,
        EntitySelSql =
            @" select XLXSBJYFJZQJ_YFJZQH,XLXSBJYFJZQJ_YFJZQJMC,XLXSBJYFJZQJ_YFJZXX,XLXSBJYFJZQJ_YFJZSX, 
 XLXSBJYFJZQJ_YFJSGS,XLXSBJYFJZQJ_YFJSGS3,XLXSBJYFJZQJ_WHR,XLXSBJYFJZQJ_WHRID,XLXSBJYFJZQJ_WHSJ 
 from XLXSBJYFJZQJ 
 where XLXSBJYFJZQJ_YFJZQH =:OLD_XLXSBJYFJZQJ_YFJZQH ",
        UpdateSql =
            @" update XLXSBJYFJZQJ 
 set XLXSBJYFJZQJ_YFJZQH = :XLXSBJYFJZQJ_YFJZQH, XLXSBJYFJZQJ_YFJZQJMC = :XLXSBJYFJZQJ_YFJZQJMC, XLXSBJYFJZQJ_YFJZXX = :XLXSBJYFJZQJ_YFJZXX, XLXSBJYFJZQJ_YFJZSX= :XLXSBJYFJZQJ_YFJZSX,
     XLXSBJYFJZQJ_YFJSGS = :XLXSBJYFJZQJ_YFJSGS, XLXSBJYFJZQJ_YFJSGS3 = :XLXSBJYFJZQJ_YFJSGS3, XLXSBJYFJZQJ_WHR = :XLXSBJYFJZQJ_WHR, XLXSBJYFJZQJ_WHRID=:XLXSBJYFJZQJ_WHRID,XLXSBJYFJZQJ_WHSJ=:XLXSBJYFJZQJ_WHSJ  where XLXSBJYFJZQJ_YFJZQH =:OLD_XLXSBJYFJZQJ_YFJZQH ",
        InsertSql =
            @" insert into XLXSBJYFJZQJ( 
   XLXSBJYFJZQJ_YFJZQH,XLXSBJYFJZQJ_YFJZQJMC,XLXSBJYFJZQJ_YFJZXX,XLXSBJYFJZQJ_YFJZSX, 
   XLXSBJYFJZQJ_YFJSGS,XLXSBJYFJZQJ_YFJSGS3,XLXSBJYFJZQJ_WHR,XLXSBJYFJZQJ_WHRID,XLXSBJYFJZQJ_WHSJ) 
 values( 
   :XLXSBJYFJZQJ_YFJZQH,:XLXSBJYFJZQJ_YFJZQJMC,:XLXSBJYFJZQJ_YFJZXX,:XLXSBJYFJZQJ_YFJZSX, 
   :XLXSBJYFJZQJ_YFJSGS,:XLXSBJYFJZQJ_YFJSGS3,:XLXSBJYFJZQJ_WHR,:XLXSBJYFJZQJ_WHRID,:XLXSBJYFJZQJ_WHSJ) ",
        DeleteSql =
            @" delete from XLXSBJYFJZQJ where XLXSBJYFJZQJ_YFJZQH =:XLXSBJYFJZQJ_YFJZQH ")]
    public class WeightZone : EntityManager
    {
        #region [[  表[XLXSBJYFJZQJ]的列(字段)类	]]

        // 计重区号
        private string _XLXSBJYFJZQJ_YFJZQH;

        // Key of the row, required, at most 10 characters; insert and update write it, and delete
        // matches the row on it alone.
        [ColumnMap(DbField = "XLXSBJYFJZQJ_YFJZQH",
             CtrlName = "txtYFJZQH",
             IsKey = true, DbTitle = "计重区号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, Length = 10)]
        public string XLXSBJYFJZQJ_YFJZQH
        {
            get { return _XLXSBJYFJZQJ_YFJZQH; }
            set { _XLXSBJYFJZQJ_YFJZQH = value; }
        }

        // 原计重区号
        private string _OLD_XLXSBJYFJZQJ_YFJZQH;

        // Key value the row was loaded with, used only as a parameter and never as a column:
        // select and update match on it, so it has to hold the stored key when saving. A null
        // value makes the where clause match no row. It is hidden from printing.
        [ColumnMap(DbField = "OLD_XLXSBJYFJZQJ_YFJZQH",
             CtrlName = "txtOLD_YFJZQH",
             IsKey = false, DbTitle = "原计重区号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 10, PrintVisible = false)]
        public string OLD_XLXSBJYFJZQJ_YFJZQH
        {
            get { return _OLD_XLXSBJYFJZQJ_YFJZQH; }
            set { _OLD_XLXSBJYFJZQJ_YFJZQH = value; }
        }

        // 区间名称
        private string _XLXSBJYFJZQJ_YFJZQJMC;

        // Required zone name, up to 30 characters.
        [ColumnMap(DbField = "XLXSBJYFJZQJ_YFJZQJMC",
             CtrlName = "txtYFJZQJMC",
             IsKey = false, DbTitle = "区间名称", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, Length = 30)]
        public string XLXSBJYFJZQJ_YFJZQJMC
        {
            get { return _XLXSBJYFJZQJ_YFJZQJMC; }
            set { _XLXSBJYFJZQJ_YFJZQJMC = value; }
        }

        // 计重区间下限
        private string _XLXSBJYFJZQJ_YFJZXX;

        // Lower limit of the weight range, typed as Number with default "0" but kept as a string,
        // so a numeric comparison needs a conversion first.
        [ColumnMap(DbField = "XLXSBJYFJZQJ_YFJZXX",
             CtrlName = "txtYFJZXX",
             IsKey = false, DbTitle = "计重区间下限", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true, Length = 0)]
        public string XLXSBJYFJZQJ_YFJZXX
        {
            get { return _XLXSBJYFJZQJ_YFJZXX; }
            set { _XLXSBJYFJZQJ_YFJZXX = value; }
        }

        // 计重区间上限
        private string _XLXSBJYFJZQJ_YFJZSX;

        // Upper limit of the weight range; both limits may be null and nothing here checks one
        // against the other.
        [ColumnMap(DbField = "XLXSBJYFJZQJ_YFJZSX",
             CtrlName = "txtYFJZSX",
             IsKey = false, DbTitle = "计重区间上限", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true, Length = 0)]
        public string XLXSBJYFJZQJ_YFJZSX
        {
            get { return _XLXSBJYFJZQJ_YFJZSX; }
            set { _XLXSBJYFJZQJ_YFJZSX = value; }
        }

        // 计算公式
        private string _XLXSBJYFJZQJ_YFJSGS;

        // Optional formula text, up to 60 characters, stored but not evaluated in this class.
        [ColumnMap(DbField = "XLXSBJYFJZQJ_YFJSGS",
             CtrlName = "txtYFJSGS",
             IsKey = false, DbTitle = "计算公式", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 60)]
        public string XLXSBJYFJZQJ_YFJSGS
        {
            get { return _XLXSBJYFJZQJ_YFJSGS; }
            set { _XLXSBJYFJZQJ_YFJSGS = value; }
        }

        // 计算公式3
        private string _XLXSBJYFJZQJ_YFJSGS3;

        // Second formula column with the same limits as XLXSBJYFJZQJ_YFJSGS; every SQL statement
        // reads or writes both together.
        [ColumnMap(DbField = "XLXSBJYFJZQJ_YFJSGS3",
             CtrlName = "txtYFJSGS3",
             IsKey = false, DbTitle = "计算公式3", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 60)]
        public string XLXSBJYFJZQJ_YFJSGS3
        {
            get { return _XLXSBJYFJZQJ_YFJSGS3; }
            set { _XLXSBJYFJZQJ_YFJSGS3 = value; }
        }

        // 维护人
        private string _XLXSBJYFJZQJ_WHR;

        // Maintainer name, optional, up to 30 characters.
        [ColumnMap(DbField = "XLXSBJYFJZQJ_WHR",
             CtrlName = "txtWHR",
             IsKey = false, DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 30)]
        public string XLXSBJYFJZQJ_WHR
        {
            get { return _XLXSBJYFJZQJ_WHR; }
            set { _XLXSBJYFJZQJ_WHR = value; }
        }

        // 维护人工号
        private string _XLXSBJYFJZQJ_WHRID;

        // Maintainer's staff number, up to 10 characters.
        [ColumnMap(DbField = "XLXSBJYFJZQJ_WHRID",
             CtrlName = "txtWHRID",
             IsKey = false, DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 10)]
        public string XLXSBJYFJZQJ_WHRID
        {
            get { return _XLXSBJYFJZQJ_WHRID; }
            set { _XLXSBJYFJZQJ_WHRID = value; }
        }

        // 维护时间
        private string _XLXSBJYFJZQJ_WHSJ;

        // Maintenance time, mapped as DateTime but held as a string, so its format is whatever
        // text is assigned.
        [ColumnMap(DbField = "XLXSBJYFJZQJ_WHSJ",
             CtrlName = "datWHSJ",
             IsKey = false, DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, Length = 0)]
        public string XLXSBJYFJZQJ_WHSJ
        {
            // The accessors only pass the backing field through; no ColumnMap length or null rule
            // is checked here.
            get { return _XLXSBJYFJZQJ_WHSJ; }
            set { _XLXSBJYFJZQJ_WHSJ = value; }
        }

        #endregion
    }
}
