/*
 * Maps one row of the XLXSBJDYZZA table to an EntityManager subclass. The class attribute holds
 * the SQL for listing, loading, updating and deleting, and each property's ColumnMap ties it to a
 * column, a control name, a title, a type and a length. UpdateSql and DeleteSql match rows on
 * JGBID plus the XLXHID, XLGGID, DYDJID and XLBZID columns, the five properties marked IsKey. The
 * OLD_ properties hold earlier values of four of those keys and feed UpdateSql's OLD_ parameters,
 * so an update can change those key columns and still find the existing row.
 */
using System;
using System.Data.Common;
using System.Linq;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    // QuerySelSql opens its filter with where 1=1 so further conditions can be appended with and.
    // EntitySelSql also filters on XLXSBJDYZZA_YZID and left joins XLXSTZYZ, restricted to MXBH
    // 'BJD', to bring in XLXSTZYZ_JJFS; a row with no matching factor still loads, with a null
    // JJFS. UpdateSql writes the new key values but locates the row by JGBID and the OLD_
    // parameters, and its isnull stores 0 when YZZ is null. InsertSql's where 1 <> 1 matches no
    // row, so it returns only the column shape.
    [TableMap(DB="DBERP",DbTableName="XLXSBJDYZZA",Umid=100860041,IsWorkFlow=false,IsAttach=false,UseWhr=false,
        QuerySelSql=@"select XLXSBJDYZZA_JGBID, XLXSBJDYZZA_XLXHID, XLXSBJDYZZA_XLGGID, XLXSBJDYZZA_DYDJID, XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_TJDH,  
 XLXSBJDYZZA_YZID, XLXSBJDYZZA_YZZ, XLXSBJDYZZA_WHR, XLXSBJDYZZA_WHRID, XLXSBJDYZZA_WHSJ 
 from XLXSBJDYZZA 
 where 1=1 ",
    EntitySelSql=@" select XLXSBJDYZZA_JGBID, XLXSBJDYZZA_YZID, XLXSTZYZ_JJFS,  XLXSBJDYZZA_XLXHID, XLXSBJDYZZA_XLGGID, XLXSBJDYZZA_DYDJID, XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_TJDH,  XLXSBJDYZZA_YZZ, XLXSBJDYZZA_WHR, XLXSBJDYZZA_WHRID, XLXSBJDYZZA_WHSJ  from XLXSBJDYZZA left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZA_YZID and XLXSTZYZ_MXBH='BJD'  where XLXSBJDYZZA_JGBID =:XLXSBJDYZZA_JGBID and XLXSBJDYZZA_YZID =:XLXSBJDYZZA_YZID   and XLXSBJDYZZA_XLXHID =:XLXSBJDYZZA_XLXHID and XLXSBJDYZZA_XLGGID=:XLXSBJDYZZA_XLGGID  and XLXSBJDYZZA_DYDJID =:XLXSBJDYZZA_DYDJID and XLXSBJDYZZA_XLBZID=:XLXSBJDYZZA_XLBZID ",
    UpdateSql=@" update XLXSBJDYZZA  set XLXSBJDYZZA_JGBID = :XLXSBJDYZZA_JGBID,  XLXSBJDYZZA_XLXHID=:XLXSBJDYZZA_XLXHID, XLXSBJDYZZA_XLGGID=:XLXSBJDYZZA_XLGGID,   XLXSBJDYZZA_DYDJID =:XLXSBJDYZZA_DYDJID, XLXSBJDYZZA_XLBZID=:XLXSBJDYZZA_XLBZID,XLXSBJDYZZA_TJDH=:XLXSBJDYZZA_TJDH, XLXSBJDYZZA_YZZ=isnull(:XLXSBJDYZZA_YZZ,0),  XLXSBJDYZZA_WHR=:XLXSBJDYZZA_WHR, XLXSBJDYZZA_WHRID=:XLXSBJDYZZA_WHRID, XLXSBJDYZZA_WHSJ=:XLXSBJDYZZA_WHSJ  where XLXSBJDYZZA_JGBID =:XLXSBJDYZZA_JGBID  and XLXSBJDYZZA_XLXHID =:OLD_XLXSBJDYZZA_XLXHID and XLXSBJDYZZA_XLGGID=:OLD_XLXSBJDYZZA_XLGGID  and XLXSBJDYZZA_DYDJID =:OLD_XLXSBJDYZZA_DYDJID and XLXSBJDYZZA_XLBZID=:OLD_XLXSBJDYZZA_XLBZID ",
    InsertSql=@" select XLXSBJDYZZA_JGBID from XLXSBJDYZZA where 1 <> 1 ",
    DeleteSql=@" delete from XLXSBJDYZZA where XLXSBJDYZZA_JGBID =:XLXSBJDYZZA_JGBID  and XLXSBJDYZZA_XLXHID=:XLXSBJDYZZA_XLXHID and XLXSBJDYZZA_XLGGID=:XLXSBJDYZZA_XLGGID and XLXSBJDYZZA_DYDJID=:XLXSBJDYZZA_DYDJID and XLXSBJDYZZA_XLBZID=:XLXSBJDYZZA_XLBZID ")]
    public class TZYZBJ_YZZA : EntityManager
    {
        private string _XLXSBJDYZZA_JGBID;
        // The only key column declared IsAllowNull = false; the other four key columns allow null.
        [ColumnMap(DbField = "XLXSBJDYZZA_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表编号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 8)]
        public string XLXSBJDYZZA_JGBID
        {
            set { _XLXSBJDYZZA_JGBID = value; }
            get { return _XLXSBJDYZZA_JGBID; }
        }

        private string _XLXSBJDYZZA_XLXHID;
        [ColumnMap(DbField = "XLXSBJDYZZA_XLXHID", CtrlName = "cbxXLXHID", DbTitle = "线缆型号ID", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 40)]
        public string XLXSBJDYZZA_XLXHID
        {
            set { _XLXSBJDYZZA_XLXHID = value; }
            get { return _XLXSBJDYZZA_XLXHID; }
        }

        private string _OLD_XLXSBJDYZZA_XLXHID;
        // Not a table column: it holds the cable type id the row had when loaded and supplies
        // :OLD_XLXSBJDYZZA_XLXHID in UpdateSql. If it differs from the stored value, the update's
        // where clause matches no row.
        [ColumnMap(DbField = "OLD_XLXSBJDYZZA_XLXHID", CtrlName = "txtOLD_XLXHID", DbTitle = "原线缆型号ID", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 40, PrintVisible = false)]
        public string OLD_XLXSBJDYZZA_XLXHID
        {
            set { _OLD_XLXSBJDYZZA_XLXHID = value; }
            get { return _OLD_XLXSBJDYZZA_XLXHID; }
        }

        private string _XLXSBJDYZZA_XLGGID;
        [ColumnMap(DbField = "XLXSBJDYZZA_XLGGID", CtrlName = "txtXLGGID", DbTitle = "线缆规格ID", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 60)]
        public string XLXSBJDYZZA_XLGGID
        {
            set { _XLXSBJDYZZA_XLGGID = value; }
            get { return _XLXSBJDYZZA_XLGGID; }
        }

        private string _OLD_XLXSBJDYZZA_XLGGID;
        // Plays the same role for the specification id in UpdateSql's where clause.
        [ColumnMap(DbField = "OLD_XLXSBJDYZZA_XLGGID", CtrlName = "txtOLD_XLGGID", DbTitle = "原线缆规格ID", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 60, PrintVisible = false)]
        public string OLD_XLXSBJDYZZA_XLGGID
        {
            set { _OLD_XLXSBJDYZZA_XLGGID = value; }
            get { return _OLD_XLXSBJDYZZA_XLGGID; }
        }

        private string _XLXSBJDYZZA_DYDJID;
        [ColumnMap(DbField = "XLXSBJDYZZA_DYDJID", CtrlName = "cbxDYDJID", DbTitle = "电压等级ID", Type = FieldType.String, DefaultValue = " ", IsAllowNull = true, IsKey = true, Length = 20)]
        public string XLXSBJDYZZA_DYDJID
        {
            set { _XLXSBJDYZZA_DYDJID = value; }
            get { return _XLXSBJDYZZA_DYDJID; }
        }

        private string _OLD_XLXSBJDYZZA_DYDJID;
        // Plays the same role for the voltage level id in UpdateSql's where clause.
        [ColumnMap(DbField = "OLD_XLXSBJDYZZA_DYDJID", CtrlName = "txtOLD_DYDJID", DbTitle = "原电压等级ID", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20, PrintVisible = false)]
        public string OLD_XLXSBJDYZZA_DYDJID
        {
            set { _OLD_XLXSBJDYZZA_DYDJID = value; }
            get { return _OLD_XLXSBJDYZZA_DYDJID; }
        }

        private string _XLXSBJDYZZA_XLBZID;
        [ColumnMap(DbField = "XLXSBJDYZZA_XLBZID", CtrlName = "cbxXLBZID", DbTitle = "线缆标准ID", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 10)]
        public string XLXSBJDYZZA_XLBZID
        {
            set { _XLXSBJDYZZA_XLBZID = value; }
            get { return _XLXSBJDYZZA_XLBZID; }
        }

        private string _XLXSBJDYZZA_TJDH;
        // Not part of the key; UpdateSql writes it and QuerySelSql lists it.
        [ColumnMap(DbField = "XLXSBJDYZZA_TJDH", CtrlName = "txtTJDH", DbTitle = "调价代号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZA_TJDH
        {
            set { _XLXSBJDYZZA_TJDH = value; }
            get { return _XLXSBJDYZZA_TJDH; }
        }

        private string _OLD_XLXSBJDYZZA_XLBZID;
        // Plays the same role for the standard id in UpdateSql's where clause.
        [ColumnMap(DbField = "OLD_XLXSBJDYZZA_XLBZID", CtrlName = "txtOLD_XLBZID", DbTitle = "原线缆标准ID", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string OLD_XLXSBJDYZZA_XLBZID
        {
            set { _OLD_XLXSBJDYZZA_XLBZID = value; }
            get { return _OLD_XLXSBJDYZZA_XLBZID; }
        }

        private string _XLXSBJDYZZA_YZID;
        // EntitySelSql uses it to pick the row and to join XLXSTZYZ, but UpdateSql neither writes
        // nor filters on it, and DeleteSql does not filter on it.
        [ColumnMap(DbField = "XLXSBJDYZZA_YZID", CtrlName = "cbxYZID", DbTitle = "调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZA_YZID
        {
            set { _XLXSBJDYZZA_YZID = value; }
            get { return _XLXSBJDYZZA_YZID; }
        }

        private string _OLD_XLXSBJDYZZA_YZID;
        [ColumnMap(DbField = "OLD_XLXSBJDYZZA_YZID", CtrlName = "txtOLD_YZID", DbTitle = "原调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string OLD_XLXSBJDYZZA_YZID
        {
            set { _OLD_XLXSBJDYZZA_YZID = value; }
            get { return _OLD_XLXSBJDYZZA_YZID; }
        }

        private string _XLXSTZYZ_JJFS;
        // Comes from the joined XLXSTZYZ row in EntitySelSql, not from XLXSBJDYZZA. UpdateSql does
        // not write it, so through this mapping it can only be read.
        [ColumnMap(DbField = "XLXSTZYZ_JJFS", CtrlName = "cbxJJFS", DbTitle = "调价方式", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2)]
        public string XLXSTZYZ_JJFS
        {
            set { _XLXSTZYZ_JJFS = value; }
            get { return _XLXSTZYZ_JJFS; }
        }

        private string _XLXSBJDYZZA_YZZ;
        // Mapped as a Number with default "0" but held as a string; on update a null parameter
        // becomes 0 through isnull.
        [ColumnMap(DbField = "XLXSBJDYZZA_YZZ", CtrlName = "txtYZZ", Type = FieldType.Number, DbTitle = "因子值", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSBJDYZZA_YZZ
        {
            set { _XLXSBJDYZZA_YZZ = value; }
            get { return _XLXSBJDYZZA_YZZ; }
        }

        private string _XLXSBJDYZZA_WHR;
        [ColumnMap(DbField = "XLXSBJDYZZA_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJDYZZA_WHR
        {
            set { _XLXSBJDYZZA_WHR = value; }
            get { return _XLXSBJDYZZA_WHR; }
        }

        private string _XLXSBJDYZZA_WHRID;
        [ColumnMap(DbField = "XLXSBJDYZZA_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZA_WHRID
        {
            set { _XLXSBJDYZZA_WHRID = value; }
            get { return _XLXSBJDYZZA_WHRID; }
        }

        private string _XLXSBJDYZZA_WHSJ;
        // UpdateSql writes it like the other maintenance columns; the mapping types it as DateTime
        // while the property holds a string.
        [ColumnMap(DbField = "XLXSBJDYZZA_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZA_WHSJ
        {
            set { _XLXSBJDYZZA_WHSJ = value; }
            get { return _XLXSBJDYZZA_WHSJ; }
        }
    }
}
