/*
 * Maps one row of table XLXSBJDYZZ9 in database DBERP onto an EntityManager subclass. The
 * TableMapAttribute holds the SQL for the list query, the single-row load, update, insert and
 * delete. Each string property carries a ColumnMapAttribute that ties it to a column or SQL
 * parameter name and to a page control name. JGBID, DTCLID, CPYT, DYDJFL and XLTXID are marked
 * IsKey. The OLD_ properties hold earlier key values that UpdateSql uses to find the row being
 * changed. A single-row load also brings in XLXSTZYZ_JJFS from a joined table.
 */
using System;


using BraraRia.N_MODEL.Page;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW.Proxy;

namespace BraraRia.CableSalesQuote
{
    // QuerySelSql ends in where 1=1, leaving a valid clause that and-conditions can be added to.
    // EntitySelSql left-joins XLXSTZYZ, restricted to MXBH='BJD', so a row still loads when no
    // factor matches and JJFS is then null; it filters on YZID as well as the five key columns.
    // UpdateSql stores 0 when the YZZ parameter is null. It matches DTCLID, CPYT, DYDJFL and
    // XLTXID on their OLD_ values but matches JGBID on its current value. DeleteSql turns a null
    // CPYT, DYDJFL or XLTXID into a single space before comparing.
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJDYZZ9", Umid = 100860040, IsWorkFlow = false, IsAttach = false, UseWhr=false,
       QuerySelSql = "select XLXSBJDYZZ9_JGBID, XLXSBJDYZZ9_DTCLID, XLXSBJDYZZ9_CPYT, XLXSBJDYZZ9_DYDJFL, XLXSBJDYZZ9_XLTXID, " + 
            @" XLXSBJDYZZ9_YZID, XLXSBJDYZZ9_YZZ, XLXSBJDYZZ9_WHR, XLXSBJDYZZ9_WHRID, XLXSBJDYZZ9_WHSJ " + 
            @" from XLXSBJDYZZ9 " +
            @" where 1=1 ",

        EntitySelSql =" select XLXSBJDYZZ9_JGBID, XLXSBJDYZZ9_YZID, XLXSTZYZ_JJFS, " + 
       @" XLXSBJDYZZ9_DTCLID, XLXSBJDYZZ9_CPYT, XLXSBJDYZZ9_DYDJFL, XLXSBJDYZZ9_XLTXID, " + 
       @" XLXSBJDYZZ9_YZZ, XLXSBJDYZZ9_WHR, XLXSBJDYZZ9_WHRID, XLXSBJDYZZ9_WHSJ " + 
       @" from XLXSBJDYZZ9 left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZ9_YZID and XLXSTZYZ_MXBH='BJD' " +
       @" where XLXSBJDYZZ9_JGBID =:XLXSBJDYZZ9_JGBID and XLXSBJDYZZ9_YZID =:XLXSBJDYZZ9_YZID  " + 
       @" and XLXSBJDYZZ9_DTCLID =:XLXSBJDYZZ9_DTCLID and XLXSBJDYZZ9_CPYT=:XLXSBJDYZZ9_CPYT " + 
       @" and XLXSBJDYZZ9_DYDJFL =:XLXSBJDYZZ9_DYDJFL and XLXSBJDYZZ9_XLTXID=:XLXSBJDYZZ9_XLTXID ", 
//--INSERT UPDATE DELETE针对单条记录的操作SQL语句
       UpdateSql = " update XLXSBJDYZZ9 " + 
       @" set XLXSBJDYZZ9_JGBID = :XLXSBJDYZZ9_JGBID, " + 
       @" XLXSBJDYZZ9_DTCLID=:XLXSBJDYZZ9_DTCLID, XLXSBJDYZZ9_CPYT=:XLXSBJDYZZ9_CPYT, " +  
       @" XLXSBJDYZZ9_DYDJFL =:XLXSBJDYZZ9_DYDJFL, XLXSBJDYZZ9_XLTXID=:XLXSBJDYZZ9_XLTXID, " + 
       @" XLXSBJDYZZ9_YZZ=isnull(:XLXSBJDYZZ9_YZZ,0), " + 
       @" XLXSBJDYZZ9_WHR=:XLXSBJDYZZ9_WHR, XLXSBJDYZZ9_WHRID=:XLXSBJDYZZ9_WHRID, " + 
       @" XLXSBJDYZZ9_WHSJ=:XLXSBJDYZZ9_WHSJ " + 
       @" where XLXSBJDYZZ9_JGBID =:XLXSBJDYZZ9_JGBID  and XLXSBJDYZZ9_DTCLID =:OLD_XLXSBJDYZZ9_DTCLID " + 
       @" and XLXSBJDYZZ9_CPYT=:OLD_XLXSBJDYZZ9_CPYT  and XLXSBJDYZZ9_DYDJFL =:OLD_XLXSBJDYZZ9_DYDJFL " + 
       @" and XLXSBJDYZZ9_XLTXID=:OLD_XLXSBJDYZZ9_XLTXID ",
        InsertSql = " select XLXSBJDYZZ9_JGBID from XLXSBJDYZZ9 where 1 <> 1 ",
        DeleteSql = " delete from XLXSBJDYZZ9 " +
       @" where XLXSBJDYZZ9_JGBID =:XLXSBJDYZZ9_JGBID  and XLXSBJDYZZ9_DTCLID=:XLXSBJDYZZ9_DTCLID " +
       @" and XLXSBJDYZZ9_CPYT=isnull(:XLXSBJDYZZ9_CPYT,' ') and XLXSBJDYZZ9_DYDJFL=isnull(:XLXSBJDYZZ9_DYDJFL,' ') " +
       @" and XLXSBJDYZZ9_XLTXID=isnull(:XLXSBJDYZZ9_XLTXID,' ') ")]
        //--以上SQL语句中的表名和字段必须与数据库中的一致(大小写同样要注意)

    public class AdjustmentFactorEntity : EntityManager
    {
        public AdjustmentFactorEntity()
        {
        }

        private string _XLXSBJDYZZ9_JGBID;
        // The only key column declared with IsAllowNull false. UpdateSql both sets and matches it
        // through the same parameter, so an update never moves a row to a different JGBID.
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ9_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表编号", Type = FieldType.String, DefaultValue = "",
          IsAllowNull = false, IsKey = true, Length = 8)]
        public string XLXSBJDYZZ9_JGBID
        {
            get { return _XLXSBJDYZZ9_JGBID; }
            set { _XLXSBJDYZZ9_JGBID = value; }
        }


        private string _XLXSBJDYZZ9_DTCLID;
        // Key column that DeleteSql compares directly, with no isnull fallback as the other three
        // have. Under SQL equality a null value here matches no row.
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ9_DTCLID", CtrlName = "cbxDTCLID", DbTitle = "导体材料ID", Type = FieldType.String, DefaultValue = "",
          IsAllowNull = true, IsKey = true, Length = 10)]
        public string XLXSBJDYZZ9_DTCLID
        {
            get { return _XLXSBJDYZZ9_DTCLID; }
            set { _XLXSBJDYZZ9_DTCLID = value; }
        }

        private string _OLD_XLXSBJDYZZ9_DTCLID;
        // Holds the DTCLID value the row had before editing. If the user changes DTCLID from A to
        // B, UpdateSql sets B where DTCLID = A. If this is null, the where clause matches nothing.
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZ9_DTCLID", CtrlName = "txtOLD_DTCLID", DbTitle = "原导体材料ID", Type = FieldType.String, DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 10, PrintVisible = false)]
        public string OLD_XLXSBJDYZZ9_DTCLID
        {
            get { return _OLD_XLXSBJDYZZ9_DTCLID; }
            set { _OLD_XLXSBJDYZZ9_DTCLID = value; }
        }

        private string _XLXSBJDYZZ9_CPYT;
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ9_CPYT", CtrlName = "cbxCPYT", DbTitle = "产品用途", Type = FieldType.String, DefaultValue = "",
          IsAllowNull = true, IsKey = true, Length = 4)]
        public string XLXSBJDYZZ9_CPYT
        {
            get { return _XLXSBJDYZZ9_CPYT; }
            set { _XLXSBJDYZZ9_CPYT = value; }
        }

        private string _OLD_XLXSBJDYZZ9_CPYT;
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZ9_CPYT", CtrlName = "txtOLD_CPYT", DbTitle = "原产品用途", Type = FieldType.String, DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 4, PrintVisible=false)]
        public string OLD_XLXSBJDYZZ9_CPYT
        {
            get { return _OLD_XLXSBJDYZZ9_CPYT; }
            set { _OLD_XLXSBJDYZZ9_CPYT = value; }
        }

        private string _XLXSBJDYZZ9_DYDJFL;
        // Its DefaultValue is a single space rather than empty, the same blank DeleteSql
        // substitutes for a null parameter. A defaulted value and a null one are therefore matched
        // alike on delete.
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ9_DYDJFL", CtrlName = "cbxDYDJFL", DbTitle = "电压等级分类", Type = FieldType.String, DefaultValue = " ",
          IsAllowNull = true, IsKey = true, Length = 10)]
        public string XLXSBJDYZZ9_DYDJFL
        {
            get { return _XLXSBJDYZZ9_DYDJFL; }
            set { _XLXSBJDYZZ9_DYDJFL = value; }
        }

        private string _OLD_XLXSBJDYZZ9_DYDJFL;
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZ9_DYDJFL", CtrlName = "txtOLD_DYDJFL", DbTitle = "原电压等级分类", Type = FieldType.String, DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 10, PrintVisible=false)]
        public string OLD_XLXSBJDYZZ9_DYDJFL
        {
            get { return _OLD_XLXSBJDYZZ9_DYDJFL; }
            set { _OLD_XLXSBJDYZZ9_DYDJFL = value; }
        }

        private string _XLXSBJDYZZ9_XLTXID;
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ9_XLTXID", CtrlName = "cbxXLTXID", DbTitle = "线缆特性ID", Type = FieldType.String, DefaultValue = "",
          IsAllowNull = true, IsKey = true, Length = 20)]
        public string XLXSBJDYZZ9_XLTXID
        {
            get { return _XLXSBJDYZZ9_XLTXID; }
            set { _XLXSBJDYZZ9_XLTXID = value; }
        }

        private string _OLD_XLXSBJDYZZ9_XLTXID;
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZ9_XLTXID", CtrlName = "txtOLD_XLTXID", DbTitle = "原线缆特性ID", Type = FieldType.String, DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 20)]
        public string OLD_XLXSBJDYZZ9_XLTXID
        {
            get { return _OLD_XLXSBJDYZZ9_XLTXID; }
            set { _OLD_XLXSBJDYZZ9_XLTXID = value; }
        }

        private string _XLXSBJDYZZ9_YZID;
        // Not marked IsKey, yet EntitySelSql filters on it and joins XLXSTZYZ through it. Loading
        // a single row therefore needs YZID set alongside the five key values.
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ9_YZID",CtrlName="cbxYZID", DbTitle="调价因子编码",Type=FieldType.String,DefaultValue="",
           IsAllowNull=true,IsKey=false,Length=10)]
        public string XLXSBJDYZZ9_YZID
        {
            get { return _XLXSBJDYZZ9_YZID; }
            set { _XLXSBJDYZZ9_YZID = value; } 
        }

        private string _OLD_XLXSBJDYZZ9_YZID;
        [ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZ9_YZID", CtrlName = "txtOLD_YZID", DbTitle = "原调价因子编码", Type = FieldType.String, DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 10)]
        public string OLD_XLXSBJDYZZ9_YZID
        {
            get { return _OLD_XLXSBJDYZZ9_YZID; }
            set { _OLD_XLXSBJDYZZ9_YZID = value; }
        }

        private string _XLXSTZYZ_JJFS;
        // Filled only by the left join in EntitySelSql. None of UpdateSql, InsertSql or DeleteSql
        // names this column, so changes to it are not written back by this entity's SQL.
        [ColumnMapAttribute(DbField = "XLXSTZYZ_JJFS", CtrlName = "cbxJJFS", DbTitle = "调价方式", Type = FieldType.String, DefaultValue = "",
        IsAllowNull = true, IsKey = false, Length = 2)]
        public string XLXSTZYZ_JJFS
        {
            get { return _XLXSTZYZ_JJFS; }
            set { _XLXSTZYZ_JJFS = value; }
        }

        private string _XLXSBJDYZZ9_YZZ;
        // The default is "0" and the type is Number. Length 0 is passed as declared.
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ9_YZZ",CtrlName="txtYZZ", DbTitle="因子值",Type=FieldType.Number,DefaultValue="0",
           IsAllowNull=true,IsKey=false,Length=0)]
        public string XLXSBJDYZZ9_YZZ
        {
            get { return _XLXSBJDYZZ9_YZZ; }
            set { _XLXSBJDYZZ9_YZZ = value; } 
        }

        private string _XLXSBJDYZZ9_WHR;
        // UpdateSql writes WHR, WHRID and WHSJ straight from their parameters with no isnull
        // default. Whatever these properties hold at update time replaces the stored values.
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ9_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "",
          IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJDYZZ9_WHR
        {
            get { return _XLXSBJDYZZ9_WHR; }
            set { _XLXSBJDYZZ9_WHR = value; }
        }

        private string _XLXSBJDYZZ9_WHRID;
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ9_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "",
          IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZ9_WHRID
        {
            get { return _XLXSBJDYZZ9_WHRID; }
            set { _XLXSBJDYZZ9_WHRID = value; }
        }

        private string _XLXSBJDYZZ9_WHSJ;
        // Declared as FieldType.DateTime with Length 10 while stored in a string, so any date
        // conversion is left to whatever reads the ColumnMapAttribute.
        [ColumnMapAttribute(DbField = "XLXSBJDYZZ9_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "",
          IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZ9_WHSJ
        {
            get { return _XLXSBJDYZZ9_WHSJ; }
            set { _XLXSBJDYZZ9_WHSJ = value; }
        }

    }
}
