/*
 * Maps table XLXSBJDYZZ3BSY2 in DBERP, whose rows are identified by four columns: XLXHID, XLGGID,
 * XLBZID and DYDJID. Each key has an old_ twin that EntitySelSql fills by aliasing the same
 * column. UpdateSql finds the row through the old_ values and writes the current ones, so a key
 * can be changed in place. InsertSql and DeleteSql use only the current key values, and
 * QuerySelSql lists rows ordered by the four keys.
 */
using System;
using System.Linq;

namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_MODEL.Page;
    /// <summary>
    /// 线缆销售报价DYZZ3BSY2页面数据模型
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDYZZ3BSY2",
    QuerySelSql = @" select    XLXSBJDYZZ3BSY2_XLXHID,XLXSBJDYZZ3BSY2_XLGGID,XLXSBJDYZZ3BSY2_XLBZID,XLXSBJDYZZ3BSY2_DYDJID,XLXSBJDYZZ3BSY2_BZ,XLXSBJDYZZ3BSY2_WHR,XLXSBJDYZZ3BSY2_WHRID,XLXSBJDYZZ3BSY2_WHSJ  from XLXSBJDYZZ3BSY2  where 1=1 order by XLXSBJDYZZ3BSY2_XLXHID,XLXSBJDYZZ3BSY2_XLGGID,XLXSBJDYZZ3BSY2_XLBZID,XLXSBJDYZZ3BSY2_DYDJID ",
    EntitySelSql = @" select    XLXSBJDYZZ3BSY2_XLXHID,XLXSBJDYZZ3BSY2_XLGGID,XLXSBJDYZZ3BSY2_XLBZID,XLXSBJDYZZ3BSY2_DYDJID,XLXSBJDYZZ3BSY2_BZ,XLXSBJDYZZ3BSY2_WHR,XLXSBJDYZZ3BSY2_WHRID,XLXSBJDYZZ3BSY2_WHSJ,     XLXSBJDYZZ3BSY2_XLXHID as old_XLXSBJDYZZ3BSY2_XLXHID,XLXSBJDYZZ3BSY2_XLGGID as old_XLXSBJDYZZ3BSY2_XLGGID,XLXSBJDYZZ3BSY2_XLBZID as old_XLXSBJDYZZ3BSY2_XLBZID,XLXSBJDYZZ3BSY2_DYDJID as old_XLXSBJDYZZ3BSY2_DYDJID  from XLXSBJDYZZ3BSY2  where  XLXSBJDYZZ3BSY2_XLXHID =:XLXSBJDYZZ3BSY2_XLXHID and XLXSBJDYZZ3BSY2_XLGGID=:XLXSBJDYZZ3BSY2_XLGGID     and XLXSBJDYZZ3BSY2_XLBZID=:XLXSBJDYZZ3BSY2_XLBZID and XLXSBJDYZZ3BSY2_DYDJID=:XLXSBJDYZZ3BSY2_DYDJID ",
    UpdateSql ="update XLXSBJDYZZ3BSY2 set   XLXSBJDYZZ3BSY2_XLXHID= :XLXSBJDYZZ3BSY2_XLXHID, XLXSBJDYZZ3BSY2_XLGGID=:XLXSBJDYZZ3BSY2_XLGGID,   XLXSBJDYZZ3BSY2_XLBZID=:XLXSBJDYZZ3BSY2_XLBZID , XLXSBJDYZZ3BSY2_DYDJID=:XLXSBJDYZZ3BSY2_DYDJID,   XLXSBJDYZZ3BSY2_BZ=:XLXSBJDYZZ3BSY2_BZ,   XLXSBJDYZZ3BSY2_WHR= :XLXSBJDYZZ3BSY2_WHR, XLXSBJDYZZ3BSY2_WHRID= :XLXSBJDYZZ3BSY2_WHRID, XLXSBJDYZZ3BSY2_WHSJ= :XLXSBJDYZZ3BSY2_WHSJ  where XLXSBJDYZZ3BSY2_XLXHID = :old_XLXSBJDYZZ3BSY2_XLXHID    and XLXSBJDYZZ3BSY2_XLGGID=:old_XLXSBJDYZZ3BSY2_XLGGID    and XLXSBJDYZZ3BSY2_XLBZID=:old_XLXSBJDYZZ3BSY2_XLBZID    and XLXSBJDYZZ3BSY2_DYDJID=:old_XLXSBJDYZZ3BSY2_DYDJID ",
    InsertSql = @"insert into XLXSBJDYZZ3BSY2(   XLXSBJDYZZ3BSY2_XLXHID,XLXSBJDYZZ3BSY2_XLGGID,XLXSBJDYZZ3BSY2_XLBZID,XLXSBJDYZZ3BSY2_DYDJID,XLXSBJDYZZ3BSY2_BZ,XLXSBJDYZZ3BSY2_WHR,XLXSBJDYZZ3BSY2_WHRID,XLXSBJDYZZ3BSY2_WHSJ ) values (    :XLXSBJDYZZ3BSY2_XLXHID,:XLXSBJDYZZ3BSY2_XLGGID,:XLXSBJDYZZ3BSY2_XLBZID,:XLXSBJDYZZ3BSY2_DYDJID,:XLXSBJDYZZ3BSY2_BZ,:XLXSBJDYZZ3BSY2_WHR,:XLXSBJDYZZ3BSY2_WHRID,:XLXSBJDYZZ3BSY2_WHSJ  ) ",
    DeleteSql = @"delete from XLXSBJDYZZ3BSY2   where  XLXSBJDYZZ3BSY2_XLXHID =:XLXSBJDYZZ3BSY2_XLXHID and XLXSBJDYZZ3BSY2_XLGGID=:XLXSBJDYZZ3BSY2_XLGGID     and XLXSBJDYZZ3BSY2_XLBZID=:XLXSBJDYZZ3BSY2_XLBZID and XLXSBJDYZZ3BSY2_DYDJID=:XLXSBJDYZZ3BSY2_DYDJID ",
    Umid = 100860022, IsWorkFlow = false, IsAttach = false
    )]
    public class CableSpecVoltageEntity : EntityManager
    {
        // Backing fields, all strings, one per mapped column. The old_ fields hold the key values
        // as loaded, so they survive edits to the current keys.
        private String _XLXSBJDYZZ3BSY2_XLXHID;
        private String _old_XLXSBJDYZZ3BSY2_XLXHID;
        private String _XLXSBJDYZZ3BSY2_XLGGID;
        private String _old_XLXSBJDYZZ3BSY2_XLGGID;
        private String _XLXSBJDYZZ3BSY2_XLBZID;
        private String _old_XLXSBJDYZZ3BSY2_XLBZID;
        private String _XLXSBJDYZZ3BSY2_DYDJID;
        private String _old_XLXSBJDYZZ3BSY2_DYDJID;
        private String _XLXSBJDYZZ3BSY2_BZ;
        private String _XLXSBJDYZZ3BSY2_WHR;
        private String _XLXSBJDYZZ3BSY2_WHRID;
        private String _XLXSBJDYZZ3BSY2_WHSJ;

        // First key column: required, at most 40 characters, bound to control cbxXLXHID.
        [ColumnMap(DbField = "XLXSBJDYZZ3BSY2_XLXHID", DbTitle = "线缆型号", CtrlName = "cbxXLXHID", Type = FieldType.String, IsKey = true, IsAllowNull = false, Length = 40, DefaultValue = "")]
        public String XLXSBJDYZZ3BSY2_XLXHID
        {
            get { return _XLXSBJDYZZ3BSY2_XLXHID; }
            set { _XLXSBJDYZZ3BSY2_XLXHID = value; }
        }

        // Copy of the loaded XLXHID, marked as non-key and hidden from print. For example, if
        // XLXHID is edited from A to B, UpdateSql sets XLXHID = B where XLXHID = A (taken from
        // this property). If this property were left empty, the WHERE clause would not match the
        // stored row.
        [ColumnMap(DbField = "old_XLXSBJDYZZ3BSY2_XLXHID", DbTitle = "线缆型号", CtrlName = "txtOLDXLXHID", Type = FieldType.String, IsKey = false, IsAllowNull = true, Length = 40, PrintVisible =false, DefaultValue = "")]
        public String old_XLXSBJDYZZ3BSY2_XLXHID
        {
            get { return _old_XLXSBJDYZZ3BSY2_XLXHID; }
            set { _old_XLXSBJDYZZ3BSY2_XLXHID = value; }
        }

        // Second key column: required and up to 60 characters. It is bound to a text box,
        // txtXLGGID, while the other key columns bind to cbx controls.
        [ColumnMap(DbField = "XLXSBJDYZZ3BSY2_XLGGID", DbTitle = "线缆规格", CtrlName = "txtXLGGID", Type = FieldType.String, IsKey = true, IsAllowNull = false, Length = 60, DefaultValue = "")]
        public String XLXSBJDYZZ3BSY2_XLGGID
        {
            get { return _XLXSBJDYZZ3BSY2_XLGGID; }
            set { _XLXSBJDYZZ3BSY2_XLGGID = value; }
        }

        // Holds the loaded XLGGID for UpdateSql's WHERE clause. Its length of 60 matches the
        // column it copies.
        [ColumnMap(DbField = "old_XLXSBJDYZZ3BSY2_XLGGID", DbTitle = "线缆规格", CtrlName = "txtOLDXLGGID", Type = FieldType.String, IsKey = false, IsAllowNull = true, Length = 60, PrintVisible = false,DefaultValue = "")]
        public String old_XLXSBJDYZZ3BSY2_XLGGID
        {
            get { return _old_XLXSBJDYZZ3BSY2_XLGGID; }
            set { _old_XLXSBJDYZZ3BSY2_XLGGID = value; }
        }

        // Third key column: required and at most 10 characters.
        [ColumnMap(DbField = "XLXSBJDYZZ3BSY2_XLBZID", DbTitle = "线缆标准", CtrlName = "cbxXLBZID", Type = FieldType.String, IsKey = true, IsAllowNull = false, Length = 10, DefaultValue = "")]
        public String XLXSBJDYZZ3BSY2_XLBZID
        {
            get { return _XLXSBJDYZZ3BSY2_XLBZID; }
            set { _XLXSBJDYZZ3BSY2_XLBZID = value; }
        }

        // Holds the loaded XLBZID for UpdateSql's WHERE clause.
        [ColumnMap(DbField = "old_XLXSBJDYZZ3BSY2_XLBZID", DbTitle = "线缆标准", CtrlName = "txtOLDXLBZID", Type = FieldType.String, IsKey = false, IsAllowNull = true, Length = 10, PrintVisible = false,DefaultValue = "")]
        public String old_XLXSBJDYZZ3BSY2_XLBZID
        {
            get { return _old_XLXSBJDYZZ3BSY2_XLBZID; }
            set { _old_XLXSBJDYZZ3BSY2_XLBZID = value; }
        }

        // Fourth key column, and the only key marked IsAllowNull = true. It allows up to 20
        // characters and is bound to cbxDYDJID.
        [ColumnMap(DbField = "XLXSBJDYZZ3BSY2_DYDJID", DbTitle = "电压等级", CtrlName = "cbxDYDJID", Type = FieldType.String, IsKey = true, IsAllowNull = true, Length = 20, DefaultValue = "")]
        public String XLXSBJDYZZ3BSY2_DYDJID
        {
            get { return _XLXSBJDYZZ3BSY2_DYDJID; }
            set { _XLXSBJDYZZ3BSY2_DYDJID = value; }
        }

        // Holds the loaded DYDJID for UpdateSql's WHERE clause.
        [ColumnMap(DbField = "old_XLXSBJDYZZ3BSY2_DYDJID", DbTitle = "电压等级", CtrlName = "txtOLDDYDJID", Type = FieldType.String, IsKey = false, IsAllowNull = true, Length = 20, PrintVisible = false,DefaultValue = "")]
        public String old_XLXSBJDYZZ3BSY2_DYDJID
        {
            get { return _old_XLXSBJDYZZ3BSY2_DYDJID; }
            set { _old_XLXSBJDYZZ3BSY2_DYDJID = value; }
        }

        // Free-text column of up to 250 characters. It is written by both InsertSql and UpdateSql.
        [ColumnMap(DbField = "XLXSBJDYZZ3BSY2_BZ", DbTitle = "备注", CtrlName = "txtBZ", Type = FieldType.String, IsKey = false, IsAllowNull = true, Length = 250, DefaultValue = "")]
        public String XLXSBJDYZZ3BSY2_BZ
        {
            get { return _XLXSBJDYZZ3BSY2_BZ;}
            set { _XLXSBJDYZZ3BSY2_BZ = value; }
        }

        // Maintainer column of up to 30 characters. InsertSql and UpdateSql both write it from
        // this property as it stands.
        [ColumnMap(DbField = "XLXSBJDYZZ3BSY2_WHR", DbTitle = "维护人", CtrlName = "txtWHR", Type = FieldType.String, IsKey = false, IsAllowNull = true, Length =30, DefaultValue = "")]
        public String XLXSBJDYZZ3BSY2_WHR
        {
            get { return _XLXSBJDYZZ3BSY2_WHR;}
            set { _XLXSBJDYZZ3BSY2_WHR = value; }
        }

        // Maintainer ID column of up to 10 characters, saved alongside XLXSBJDYZZ3BSY2_WHR.
        [ColumnMap(DbField = "XLXSBJDYZZ3BSY2_WHRID", DbTitle = "维护人工号", CtrlName = "txtWHRID", Type = FieldType.String, IsKey = false, IsAllowNull = true, Length = 10, DefaultValue = "")]
        public String XLXSBJDYZZ3BSY2_WHRID
        {
            get { return _XLXSBJDYZZ3BSY2_WHRID;}
            set { _XLXSBJDYZZ3BSY2_WHRID = value; }
        }

        // ColumnMap declares FieldType.DateTime with length 18, but the property carries the value
        // as a string. Both InsertSql and UpdateSql write it.
        [ColumnMap(DbField = "XLXSBJDYZZ3BSY2_WHSJ", DbTitle = "维护时间", CtrlName = "datWHSJ", Type = FieldType.DateTime, IsKey = false, IsAllowNull = true, Length = 18, DefaultValue = "")]
        public String XLXSBJDYZZ3BSY2_WHSJ
        {
            get { return _XLXSBJDYZZ3BSY2_WHSJ;}
            set { _XLXSBJDYZZ3BSY2_WHSJ = value; }
        }
    }
}
