/*
 * Maps one row of table XLWBBJDDYDZB onto an EntityManager subclass. Each row pairs an external
 * voltage-level ID with a system voltage-level ID, and those two columns together form the key.
 * The TableMap attribute supplies the list, load, insert, update and delete SQL. The load query
 * selects each key a second time under an old_ alias, so an update can find the row by its stored
 * key after the user has edited the key fields.
 */
using System;
using System.Linq;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW;
using BraraRia.N_WORKFLOW.WorkFlow;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Parameters use :name placeholders matching the ColumnMap DbField names. UpdateSql sets both
    /// key columns from the new values but matches rows on the old_ values, so editing a key
    /// rewrites the same row instead of adding one. DeleteSql matches on the current key values.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLWBBJDDYDZB", Umid = 100860043, IsWorkFlow = false, IsAttach = false,
        QuerySelSql = @"select XLWBBJDDYDZB_WBDYDJID,XLWBBJDDYDZB_DYDJID,  XLWBBJDDYDZB_WHR, XLWBBJDDYDZB_WHRID,XLWBBJDDYDZB_WHSJ from XLWBBJDDYDZB where 1=1 order by XLWBBJDDYDZB_WBDYDJID,XLWBBJDDYDZB_DYDJID ",
        EntitySelSql = @"select XLWBBJDDYDZB_WBDYDJID, XLWBBJDDYDZB_WBDYDJID as old_XLWBBJDDYDZB_WBDYDJID, XLWBBJDDYDZB_DYDJID, XLWBBJDDYDZB_DYDJID as old_XLWBBJDDYDZB_DYDJID,    XLWBBJDDYDZB_WHR, XLWBBJDDYDZB_WHRID,XLWBBJDDYDZB_WHSJ from XLWBBJDDYDZB  where XLWBBJDDYDZB_WBDYDJID=:XLWBBJDDYDZB_WBDYDJID and XLWBBJDDYDZB_DYDJID=:XLWBBJDDYDZB_DYDJID ",
        UpdateSql = @"update XLWBBJDDYDZB set XLWBBJDDYDZB_WBDYDJID=:XLWBBJDDYDZB_WBDYDJID, XLWBBJDDYDZB_DYDJID=:XLWBBJDDYDZB_DYDJID,  XLWBBJDDYDZB_WHR= :XLWBBJDDYDZB_WHR, XLWBBJDDYDZB_WHRID= :XLWBBJDDYDZB_WHRID, XLWBBJDDYDZB_WHSJ= :XLWBBJDDYDZB_WHSJ  where XLWBBJDDYDZB_WBDYDJID=:old_XLWBBJDDYDZB_WBDYDJID and XLWBBJDDYDZB_DYDJID=:old_XLWBBJDDYDZB_DYDJID ",
        InsertSql = @"insert into XLWBBJDDYDZB(XLWBBJDDYDZB_WBDYDJID, XLWBBJDDYDZB_DYDJID,  XLWBBJDDYDZB_WHR, XLWBBJDDYDZB_WHRID,XLWBBJDDYDZB_WHSJ) values(:XLWBBJDDYDZB_WBDYDJID, :XLWBBJDDYDZB_DYDJID,  :XLWBBJDDYDZB_WHR, :XLWBBJDDYDZB_WHRID, :XLWBBJDDYDZB_WHSJ) ",
        DeleteSql = @"delete from XLWBBJDDYDZB where XLWBBJDDYDZB_WBDYDJID=:XLWBBJDDYDZB_WBDYDJID and XLWBBJDDYDZB_DYDJID=:XLWBBJDDYDZB_DYDJID ")]
    public class XLBJD_WBBJDMX_DYDJTH : EntityManager
    {
        private string _XLWBBJDDYDZB_WBDYDJID;
        private string _XLWBBJDDYDZB_DYDJID;
        // Backing fields for the old_ key aliases; _old_XLWBBJDXHDZB_XLXHID is the one behind
        // old_XLWBBJDDYDZB_DYDJID.
        private string _old_XLWBBJDDYDZB_WBDYDJID;
        private string _old_XLWBBJDXHDZB_XLXHID;

        private string _XLWBBJDDYDZB_WHR;
        private string _XLWBBJDDYDZB_WHRID;
        private string _XLWBBJDDYDZB_WHSJ;
        
        // Marked nullable here, but the page's DataLogicValid rejects an empty external ID before
        // saving.
        [ColumnMap(DbField = "XLWBBJDDYDZB_WBDYDJID", CtrlName = "txtWBDYDJID", Type = FieldType.String, DbTitle = "外部电压等级", DefaultValue = "",
            IsAllowNull = true, IsKey = true, Length = 20)]
        public string XLWBBJDDYDZB_WBDYDJID { get => _XLWBBJDDYDZB_WBDYDJID; set => _XLWBBJDDYDZB_WBDYDJID = value; }

        [ColumnMap(DbField = "XLWBBJDDYDZB_DYDJID", CtrlName = "cbxDYDJID", Type = FieldType.String, DbTitle = "系统电压等级", DefaultValue = "",
            IsAllowNull = true, IsKey = true, Length = 20)]
        public string XLWBBJDDYDZB_DYDJID { get => _XLWBBJDDYDZB_DYDJID; set => _XLWBBJDDYDZB_DYDJID = value; }

        // The old_ columns do not exist in the table; they come only from aliases in EntitySelSql.
        // The page reads txtOLDWBDYDJID on postback to reload the stored row.
        [ColumnMap(DbField = "old_XLWBBJDDYDZB_WBDYDJID", CtrlName = "txtOLDWBDYDJID", Type = FieldType.String, DbTitle = "旧外部电压等级", DefaultValue = "", PrintVisible = false,
            IsAllowNull = true, IsKey = true, Length = 20)]
        public string old_XLWBBJDDYDZB_WBDYDJID { get => _old_XLWBBJDDYDZB_WBDYDJID; set => _old_XLWBBJDDYDZB_WBDYDJID = value; }


        [ColumnMap(DbField = "old_XLWBBJDDYDZB_DYDJID", CtrlName = "txtOLDDYDJID", Type = FieldType.String, DbTitle = "旧系统电压等级", DefaultValue = "", PrintVisible = false,
            IsAllowNull = true, IsKey = true, Length = 20)]
        public string old_XLWBBJDDYDZB_DYDJID { get => _old_XLWBBJDXHDZB_XLXHID; set => _old_XLWBBJDXHDZB_XLXHID = value; }


        [ColumnMap(DbField = "XLWBBJDDYDZB_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人", DefaultValue = "",
            IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLWBBJDDYDZB_WHR { get => _XLWBBJDDYDZB_WHR; set => _XLWBBJDDYDZB_WHR = value; }


        [ColumnMap(DbField = "XLWBBJDDYDZB_WHRID", CtrlName = "txtWHRID", Type = FieldType.String, DbTitle = "维护人工号", DefaultValue = "",
            IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLWBBJDDYDZB_WHRID { get => _XLWBBJDDYDZB_WHRID; set => _XLWBBJDDYDZB_WHRID = value; }


        // Declared as FieldType.DateTime but held as a string; the page fills it with
        // CMISproConvert.ConvertTime output.
        [ColumnMap(DbField = "XLWBBJDDYDZB_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间", DefaultValue = "",
            IsAllowNull = true, IsKey = false, Length = 18)]
        public string XLWBBJDDYDZB_WHSJ { get => _XLWBBJDDYDZB_WHSJ; set => _XLWBBJDDYDZB_WHSJ = value; }

    }
}
