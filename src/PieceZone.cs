/*
 * Maps one row of table XLXSBJYFJJQJ in the DBERP database to an object whose properties each
 * carry one column as a string. ColumnMap on each property links it to its database field, form
 * control, caption, type, default, nullability and length. The class-level SQL reads, updates,
 * inserts and deletes a single row, and its parameters are the property names with a colon prefix.
 * Select and update locate the row by OLD_XLXSBJYFJJQJ_YFJJQH, while delete matches on the current
 * key.
 */
using BraraRia.N_MISPRO.Data;
using System;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 表[XLXSBJYFJJQJ] 业务代码类	
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJYFJJQJ", Umid = 100860071, IsWorkFlow = false, IsAttach = false, UseWhr = true,
        EntitySelSql =
            @" select XLXSBJYFJJQJ_YFJJQH,XLXSBJYFJJQJ_YFJJQJMC,XLXSBJYFJJQJ_PJWJXX,XLXSBJYFJJQJ_PJWJSX, XLXSBJYFJJQJ_PJCZ,
 XLXSBJYFJJQJ_YFJSGS,XLXSBJYFJJQJ_WHR,XLXSBJYFJJQJ_WHRID,XLXSBJYFJJQJ_WHSJ 
 from XLXSBJYFJJQJ 
 where XLXSBJYFJJQJ_YFJJQH =:OLD_XLXSBJYFJJQJ_YFJJQH ",
        UpdateSql =
            @" update XLXSBJYFJJQJ 
 set XLXSBJYFJJQJ_YFJJQH = :XLXSBJYFJJQJ_YFJJQH, XLXSBJYFJJQJ_YFJJQJMC = :XLXSBJYFJJQJ_YFJJQJMC, XLXSBJYFJJQJ_PJWJXX = :XLXSBJYFJJQJ_PJWJXX, XLXSBJYFJJQJ_PJWJSX= :XLXSBJYFJJQJ_PJWJSX,
     XLXSBJYFJJQJ_PJCZ = :XLXSBJYFJJQJ_PJCZ, XLXSBJYFJJQJ_YFJSGS = :XLXSBJYFJJQJ_YFJSGS, XLXSBJYFJJQJ_WHR = :XLXSBJYFJJQJ_WHR, XLXSBJYFJJQJ_WHRID=:XLXSBJYFJJQJ_WHRID,XLXSBJYFJJQJ_WHSJ=:XLXSBJYFJJQJ_WHSJ  where XLXSBJYFJJQJ_YFJJQH =:OLD_XLXSBJYFJJQJ_YFJJQH ",
        InsertSql =
            @" insert into XLXSBJYFJJQJ( 
   XLXSBJYFJJQJ_YFJJQH,XLXSBJYFJJQJ_YFJJQJMC,XLXSBJYFJJQJ_PJWJXX,XLXSBJYFJJQJ_PJWJSX,XLXSBJYFJJQJ_PJCZ, 
   XLXSBJYFJJQJ_YFJSGS,XLXSBJYFJJQJ_WHR,XLXSBJYFJJQJ_WHRID,XLXSBJYFJJQJ_WHSJ) 
 values( 
   :XLXSBJYFJJQJ_YFJJQH,:XLXSBJYFJJQJ_YFJJQJMC,:XLXSBJYFJJQJ_PJWJXX,:XLXSBJYFJJQJ_PJWJSX,:XLXSBJYFJJQJ_PJCZ, 
   :XLXSBJYFJJQJ_YFJSGS,:XLXSBJYFJJQJ_WHR,:XLXSBJYFJJQJ_WHRID,:XLXSBJYFJJQJ_WHSJ) ",
        DeleteSql =
            @" delete from XLXSBJYFJJQJ where XLXSBJYFJJQJ_YFJJQH =:XLXSBJYFJJQJ_YFJJQH ")]
    public class PieceZone : EntityManager
    {
        #region [[  表[XLXSBJYFJJQJ]的列(字段)类	]]

        // 计件区号
        private string _XLXSBJYFJJQJ_YFJJQH;

        // Key of the row, required, at most 10 characters; insert and update write this value, and
        // delete finds the row by it alone.
        [ColumnMap(DbField = "XLXSBJYFJJQJ_YFJJQH",
             CtrlName = "txtYFJJQH",
             IsKey = true, DbTitle = "计件区号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, Length = 10)]
        public string XLXSBJYFJJQJ_YFJJQH
        {
            get { return _XLXSBJYFJJQJ_YFJJQH; }
            set { _XLXSBJYFJJQJ_YFJJQH = value; }
        }

        // 原计件区号
        private string _OLD_XLXSBJYFJJQJ_YFJJQH;

        // Key value the row was read under, not a column of the table: select and update match the
        // row on it, so changing XLXSBJYFJJQJ_YFJJQH and saving renames the key of that same row.
        // If it is null the where clause matches no row, since = never holds for null. It is
        // hidden from printing.
        [ColumnMap(DbField = "OLD_XLXSBJYFJJQJ_YFJJQH",
             CtrlName = "txtOLD_YFJJQH",
             IsKey = false, DbTitle = "原计件区号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 10, PrintVisible = false)]
        public string OLD_XLXSBJYFJJQJ_YFJJQH
        {
            get { return _OLD_XLXSBJYFJJQJ_YFJJQH; }
            set { _OLD_XLXSBJYFJJQJ_YFJJQH = value; }
        }

        // 区间名称
        private string _XLXSBJYFJJQJ_YFJJQJMC;

        // Required name of the zone, up to 30 characters.
        [ColumnMap(DbField = "XLXSBJYFJJQJ_YFJJQJMC",
             CtrlName = "txtYFJJQJMC",
             IsKey = false, DbTitle = "区间名称", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, Length = 30)]
        public string XLXSBJYFJJQJ_YFJJQJMC
        {
            get { return _XLXSBJYFJJQJ_YFJJQJMC; }
            set { _XLXSBJYFJJQJ_YFJJQJMC = value; }
        }

        // 盘具材质
        private string _XLXSBJYFJJQJ_PJCZ;

        // Required, up to 30 characters, bound to control cbxPJCZ.
        [ColumnMap(DbField = "XLXSBJYFJJQJ_PJCZ",
             CtrlName = "cbxPJCZ",
             IsKey = false, DbTitle = "盘具材质", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, Length = 30)]
        public string XLXSBJYFJJQJ_PJCZ
        {
            get { return _XLXSBJYFJJQJ_PJCZ; }
            set { _XLXSBJYFJJQJ_PJCZ = value; }
        }

        // 盘具外径下限
        private string _XLXSBJYFJJQJ_PJWJXX;

        // Lower limit of the reel outer diameter, typed as Number with default "0" but held as a
        // string, so any numeric comparison needs a conversion first.
        [ColumnMap(DbField = "XLXSBJYFJJQJ_PJWJXX",
             CtrlName = "txtPJWJXX",
             IsKey = false, DbTitle = "盘具外径下限", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true, Length = 0)]
        public string XLXSBJYFJJQJ_PJWJXX
        {
            get { return _XLXSBJYFJJQJ_PJWJXX; }
            set { _XLXSBJYFJJQJ_PJWJXX = value; }
        }

        // 盘具外径上限
        private string _XLXSBJYFJJQJ_PJWJSX;

        // Upper limit of the same range; both limits may be null, and neither is checked against
        // the other in this class.
        [ColumnMap(DbField = "XLXSBJYFJJQJ_PJWJSX",
             CtrlName = "txtPJWJSX",
             IsKey = false, DbTitle = "盘具外径上限", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = true, Length = 0)]
        public string XLXSBJYFJJQJ_PJWJSX
        {
            get { return _XLXSBJYFJJQJ_PJWJSX; }
            set { _XLXSBJYFJJQJ_PJWJSX = value; }
        }

        // 计算公式
        private string _XLXSBJYFJJQJ_YFJSGS;

        // Optional formula text of up to 60 characters; this class only stores it and never
        // evaluates it.
        [ColumnMap(DbField = "XLXSBJYFJJQJ_YFJSGS",
             CtrlName = "txtYFJSGS",
             IsKey = false, DbTitle = "计算公式", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 60)]
        public string XLXSBJYFJJQJ_YFJSGS
        {
            get { return _XLXSBJYFJJQJ_YFJSGS; }
            set { _XLXSBJYFJJQJ_YFJSGS = value; }
        }

        // 维护人
        private string _XLXSBJYFJJQJ_WHR;

        // Name of the maintainer, optional, up to 30 characters.
        [ColumnMap(DbField = "XLXSBJYFJJQJ_WHR",
             CtrlName = "txtWHR",
             IsKey = false, DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 30)]
        public string XLXSBJYFJJQJ_WHR
        {
            get { return _XLXSBJYFJJQJ_WHR; }
            set { _XLXSBJYFJJQJ_WHR = value; }
        }

        // 维护人工号
        private string _XLXSBJYFJJQJ_WHRID;

        // Maintainer's staff number, up to 10 characters.
        [ColumnMap(DbField = "XLXSBJYFJJQJ_WHRID",
             CtrlName = "txtWHRID",
             IsKey = false, DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, Length = 10)]
        public string XLXSBJYFJJQJ_WHRID
        {
            get { return _XLXSBJYFJJQJ_WHRID; }
            set { _XLXSBJYFJJQJ_WHRID = value; }
        }

        // 维护时间
        private string _XLXSBJYFJJQJ_WHSJ;

        // Maintenance time, mapped as DateTime but held as a string, so its text format is
        // whatever is assigned.
        [ColumnMap(DbField = "XLXSBJYFJJQJ_WHSJ",
             CtrlName = "datWHSJ",
             IsKey = false, DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, Length = 0)]
        public string XLXSBJYFJJQJ_WHSJ
        {
            // Each accessor only reads and writes its backing field; the length and null limits in
            // ColumnMap are not enforced here.
            get { return _XLXSBJYFJJQJ_WHSJ; }
            set { _XLXSBJYFJJQJ_WHSJ = value; }
        }

        #endregion
    }
}
