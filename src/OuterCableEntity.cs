/*
 * Maps table XLWBBJDXHGGDZB in DBERP. Each row pairs an external model, specification and
 * voltage-level triple, which forms the key and is captioned as the value before replacement, with
 * the internal triple that replaces it, plus who maintained the row and when. The TableMap
 * attribute carries hand-written insert, update, delete and select SQL. The ColumnMap attributes
 * tie each property to a column, a form control name, a type and a length. Three extra old_
 * properties hold the key as it was when the row was loaded, so an update can still find the row
 * after its key fields are edited.
 */
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace BraraRia.CableSalesQuote
{
    // Update matches on the old_ parameters, not the current key, so it can rewrite the key
    // columns themselves; EntitySelSql fills those parameters by selecting each key column a
    // second time under an old_ alias. ISNULL turns a null parameter into a single space because a
    // comparison with NULL never matches: with old_XLWBBJDXHGGDZB_WBDYDJID null, the row whose
    // voltage key is ' ' is targeted. Delete compares the current key values directly, and the
    // constant 1=1 in QuerySelSql lets every appended condition begin with and.
    [TableMap(DB = "DBERP", DbTableName = "XLWBBJDXHGGDZB", Umid = 100860043, IsWorkFlow = false, IsAttach = false, InsertSql = "insert into XLWBBJDXHGGDZB(XLWBBJDXHGGDZB_WBXLXHID, XLWBBJDXHGGDZB_WBXLGGID,XLWBBJDXHGGDZB_WBDYDJID,  XLWBBJDXHGGDZB_XLXHID,XLWBBJDXHGGDZB_XLGGID,XLWBBJDXHGGDZB_DYDJID,  XLWBBJDXHGGDZB_WHR, XLWBBJDXHGGDZB_WHRID,XLWBBJDXHGGDZB_WHSJ) values(:XLWBBJDXHGGDZB_WBXLXHID, :XLWBBJDXHGGDZB_WBXLGGID,:XLWBBJDXHGGDZB_WBDYDJID,  :XLWBBJDXHGGDZB_XLXHID, :XLWBBJDXHGGDZB_XLGGID,:XLWBBJDXHGGDZB_DYDJID,  :XLWBBJDXHGGDZB_WHR, :XLWBBJDXHGGDZB_WHRID, :XLWBBJDXHGGDZB_WHSJ) "
        , UpdateSql = "update XLWBBJDXHGGDZB set XLWBBJDXHGGDZB_WBXLXHID=:XLWBBJDXHGGDZB_WBXLXHID, XLWBBJDXHGGDZB_WBXLGGID=:XLWBBJDXHGGDZB_WBXLGGID,XLWBBJDXHGGDZB_WBDYDJID=:XLWBBJDXHGGDZB_WBDYDJID,  XLWBBJDXHGGDZB_XLXHID=:XLWBBJDXHGGDZB_XLXHID, XLWBBJDXHGGDZB_XLGGID=:XLWBBJDXHGGDZB_XLGGID,XLWBBJDXHGGDZB_DYDJID=:XLWBBJDXHGGDZB_DYDJID, XLWBBJDXHGGDZB_WHR= :XLWBBJDXHGGDZB_WHR, XLWBBJDXHGGDZB_WHRID= :XLWBBJDXHGGDZB_WHRID, XLWBBJDXHGGDZB_WHSJ= :XLWBBJDXHGGDZB_WHSJ  where XLWBBJDXHGGDZB_WBXLXHID=ISNULL(:old_XLWBBJDXHGGDZB_WBXLXHID,' ') and XLWBBJDXHGGDZB_WBXLGGID=ISNULL(:old_XLWBBJDXHGGDZB_WBXLGGID,' ') and XLWBBJDXHGGDZB_WBDYDJID=ISNULL(:old_XLWBBJDXHGGDZB_WBDYDJID,' ') "
        , DeleteSql = "delete from XLWBBJDXHGGDZB where XLWBBJDXHGGDZB_WBXLXHID=:XLWBBJDXHGGDZB_WBXLXHID and XLWBBJDXHGGDZB_WBXLGGID=:XLWBBJDXHGGDZB_WBXLGGID and XLWBBJDXHGGDZB_WBDYDJID=:XLWBBJDXHGGDZB_WBDYDJID "
        , QuerySelSql = "select XLWBBJDXHGGDZB_WBXLXHID, XLWBBJDXHGGDZB_WBXLGGID, XLWBBJDXHGGDZB_XLXHID, XLWBBJDXHGGDZB_XLGGID,  XLWBBJDXHGGDZB_WBDYDJID, XLWBBJDXHGGDZB_DYDJID,XLWBBJDXHGGDZB_WHR, XLWBBJDXHGGDZB_WHRID,XLWBBJDXHGGDZB_WHSJ from XLWBBJDXHGGDZB where 1=1  "
        , EntitySelSql = "select XLWBBJDXHGGDZB_WBXLXHID, XLWBBJDXHGGDZB_WBXLXHID as old_XLWBBJDXHGGDZB_WBXLXHID,XLWBBJDXHGGDZB_WBDYDJID,XLWBBJDXHGGDZB_WBDYDJID AS old_XLWBBJDXHGGDZB_WBDYDJID, XLWBBJDXHGGDZB_DYDJID,  XLWBBJDXHGGDZB_WBXLGGID, XLWBBJDXHGGDZB_WBXLGGID as old_XLWBBJDXHGGDZB_WBXLGGID,  XLWBBJDXHGGDZB_XLXHID, XLWBBJDXHGGDZB_XLGGID,    XLWBBJDXHGGDZB_WHR, XLWBBJDXHGGDZB_WHRID,XLWBBJDXHGGDZB_WHSJ from XLWBBJDXHGGDZB  where XLWBBJDXHGGDZB_WBXLXHID=ISNULL(:XLWBBJDXHGGDZB_WBXLXHID,' ') and XLWBBJDXHGGDZB_WBXLGGID=ISNULL(:XLWBBJDXHGGDZB_WBXLGGID,' ') and XLWBBJDXHGGDZB_WBDYDJID=ISNULL(:XLWBBJDXHGGDZB_WBDYDJID,' ') ")]
    public class OuterCableEntity : EntityManager
    {
        #region Model
        // Backing fields are plain strings whatever the column type, including the numeric worker
        // ID and the timestamp.
        private string _XLWBBJDXHGGDZB_WBXLXHID;
        private string _XLWBBJDXHGGDZB_WBXLGGID;
        private string _XLWBBJDXHGGDZB_WBDYDJID;
        // Pre-edit copies of the three key fields, reached through the old_ properties below.
        private string _old_XLWBBJDXHGGDZB_WBXLXHID;
        private string _old_XLWBBJDXHGGDZB_WBXLGGID;
        private string _old_XLWBBJDXHGGDZB_WBDYDJID;
        private string _XLWBBJDXHGGDZB_XLXHID;
        private string _XLWBBJDXHGGDZB_XLGGID;
        private string _XLWBBJDXHGGDZB_DYDJID;
        private string _XLWBBJDXHGGDZB_WHR;
        private string _XLWBBJDXHGGDZB_WHRID;
        private string _XLWBBJDXHGGDZB_WHSJ;

        // IsKey is set on exactly three columns, this one and the next two, and together they
        // identify the row in update, delete and the single-row select. IsAllowNull stays true; in
        // the update and single-row select SQL a null value is compared as a single space.
        [ColumnMap(DbField = "XLWBBJDXHGGDZB_WBXLXHID", CtrlName = "txtWBXLXHID", Type = FieldType.String, DbTitle = "替换前型号", DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 40)]
        public string XLWBBJDXHGGDZB_WBXLXHID
        {
            set { _XLWBBJDXHGGDZB_WBXLXHID = value; }
            get { return _XLWBBJDXHGGDZB_WBXLXHID; }
        }
        [ColumnMap(DbField = "XLWBBJDXHGGDZB_WBXLGGID", CtrlName = "txtWBXLGGID", Type = FieldType.String, DbTitle = "替换前规格", DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 60)]
        public string XLWBBJDXHGGDZB_WBXLGGID
        {
            set { _XLWBBJDXHGGDZB_WBXLGGID = value; }
            get { return _XLWBBJDXHGGDZB_WBXLGGID; }
        }
        [ColumnMap(DbField = "XLWBBJDXHGGDZB_WBDYDJID", CtrlName = "txtWBDYDJID", Type = FieldType.String, DbTitle = "替换前电压等级", DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 20)]
        public string XLWBBJDXHGGDZB_WBDYDJID
        {
            set { _XLWBBJDXHGGDZB_WBDYDJID = value; }
            get { return _XLWBBJDXHGGDZB_WBDYDJID; }
        }
        // Filled by the matching old_ alias in EntitySelSql and read by the where clause of the
        // update; its length of 40 matches the key it shadows. QuerySelSql does not select the
        // old_ columns, so rows loaded through a list query carry no value here.
        [ColumnMap(DbField = "old_XLWBBJDXHGGDZB_WBXLXHID", CtrlName = "txtOLDWBXLXHID", Type = FieldType.String, DbTitle = "旧外部型号", DefaultValue = "", PrintVisible = false, IsAllowNull = true, IsKey = false, Length = 40)]
        public string old_XLWBBJDXHGGDZB_WBXLXHID
        {
            set { _old_XLWBBJDXHGGDZB_WBXLXHID = value; }
            get { return _old_XLWBBJDXHGGDZB_WBXLXHID; }
        }
        [ColumnMap(DbField = "old_XLWBBJDXHGGDZB_WBXLGGID", CtrlName = "txtOLDWBXLGGID", Type = FieldType.String, DbTitle = "旧系统规格", DefaultValue = "", PrintVisible = false, IsAllowNull = true, IsKey = false, Length = 60)]
        public string old_XLWBBJDXHGGDZB_WBXLGGID
        {
            set { _old_XLWBBJDXHGGDZB_WBXLGGID = value; }
            get { return _old_XLWBBJDXHGGDZB_WBXLGGID; }
        }
        [ColumnMap(DbField = "old_XLWBBJDXHGGDZB_WBDYDJID", CtrlName = "txtOLDWBDYDJID", Type = FieldType.String, DbTitle = "旧系统电压", DefaultValue = "", PrintVisible = false, IsAllowNull = true, IsKey = false, Length = 20)]
        public string old_XLWBBJDXHGGDZB_WBDYDJID
        {
            set { _old_XLWBBJDXHGGDZB_WBDYDJID = value; }
            get { return _old_XLWBBJDXHGGDZB_WBDYDJID; }
        }
        // Start of the replacement triple. Model, spec and voltage here are non-key columns, so
        // update can overwrite them without changing which row is matched.
        [ColumnMap(DbField = "XLWBBJDXHGGDZB_XLXHID", CtrlName = "txtXLXHID", Type = FieldType.String, DbTitle = "替换后型号", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 40)]
        public string XLWBBJDXHGGDZB_XLXHID
        {
            set { _XLWBBJDXHGGDZB_XLXHID = value; }
            get { return _XLWBBJDXHGGDZB_XLXHID; }
        }
        [ColumnMap(DbField = "XLWBBJDXHGGDZB_XLGGID", CtrlName = "txtXLGGID", Type = FieldType.String, DbTitle = "替换后规格", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 60)]
        public string XLWBBJDXHGGDZB_XLGGID
        {
            set { _XLWBBJDXHGGDZB_XLGGID = value; }
            get { return _XLWBBJDXHGGDZB_XLGGID; }
        }
        [ColumnMap(DbField = "XLWBBJDXHGGDZB_DYDJID", CtrlName = "txtDYDJID", Type = FieldType.String, DbTitle = "替换后电压等级", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20)]
        public string XLWBBJDXHGGDZB_DYDJID
        {
            set { _XLWBBJDXHGGDZB_DYDJID = value; }
            get { return _XLWBBJDXHGGDZB_DYDJID; }
        }
        // Maintenance columns: insert and update both write all three, taking whatever values the
        // entity holds at that moment.
        [ColumnMap(DbField = "XLWBBJDXHGGDZB_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLWBBJDXHGGDZB_WHR
        {
            set { _XLWBBJDXHGGDZB_WHR = value; }
            get { return _XLWBBJDXHGGDZB_WHR; }
        }
        // Declared as FieldType.Number with length 10, though the property is a string and
        // DefaultValue is the empty string, as on every other column.
        [ColumnMap(DbField = "XLWBBJDXHGGDZB_WHRID", CtrlName = "txtWHRID", Type = FieldType.Number, DbTitle = "维护人工号", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLWBBJDXHGGDZB_WHRID
        {
            set { _XLWBBJDXHGGDZB_WHRID = value; }
            get { return _XLWBBJDXHGGDZB_WHRID; }
        }
        // Declared as FieldType.DateTime but held as a string; 18 is the declared length for its
        // text.
        [ColumnMap(DbField = "XLWBBJDXHGGDZB_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 18)]
        public string XLWBBJDXHGGDZB_WHSJ
        {
            set { _XLWBBJDXHGGDZB_WHSJ = value; }
            get { return _XLWBBJDXHGGDZB_WHSJ; }
        }


        #endregion Model

    }
}
