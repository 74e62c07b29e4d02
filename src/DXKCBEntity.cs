/*
 * Maps rows of XLXSJGBDXKCB in DBERP, where each row is identified by XLXHID and XXJGID together
 * and carries KCHXXJGID plus maintainer and maintenance-time columns. The single-row select
 * returns both identifying columns a second time, as OLDXLXHID and OLDXXJGID. After the user edits
 * either one, the update can still locate the stored row through those copies while its SET writes
 * the new values. The list query returns neither copy, so only entities loaded through the
 * single-row select carry them.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    // Every statement except the list query filters on both XLXHID and XXJGID. The delete compares
    // the current values, not the OLD copies, so it reaches the stored row only while neither
    // value has been edited. The embedded \r\n sequences only break the SQL text across lines.
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBDXKCB", Umid = 100860038, IsWorkFlow = false, UseWhr = true, 
        QuerySelSql = " select XLXSJGBDXKCB_XLXHID, XLXSJGBDXKCB_XXJGID, XLXSJGBDXKCB_KCHXXJGID,\r\n                            XLXSJGBDXKCB_WHR,XLXSJGBDXKCB_WHRID,XLXSJGBDXKCB_WHSJ \r\n                     from XLXSJGBDXKCB \r\n                     where 1=1",
        EntitySelSql = " select XLXSJGBDXKCB_XLXHID,XLXSJGBDXKCB_XLXHID as OLDXLXHID,XLXSJGBDXKCB_XXJGID,XLXSJGBDXKCB_XXJGID as OLDXXJGID, XLXSJGBDXKCB_KCHXXJGID,\r\n                             XLXSJGBDXKCB_WHR,XLXSJGBDXKCB_WHRID,XLXSJGBDXKCB_WHSJ \r\n                      from XLXSJGBDXKCB \r\n                      where XLXSJGBDXKCB_XLXHID=:XLXSJGBDXKCB_XLXHID and  XLXSJGBDXKCB_XXJGID=:XLXSJGBDXKCB_XXJGID ",
        UpdateSql = " update XLXSJGBDXKCB set \r\n                          XLXSJGBDXKCB_XLXHID=:XLXSJGBDXKCB_XLXHID,\r\n                          XLXSJGBDXKCB_XXJGID=:XLXSJGBDXKCB_XXJGID,\r\n                          XLXSJGBDXKCB_KCHXXJGID=:XLXSJGBDXKCB_KCHXXJGID,\r\n                          XLXSJGBDXKCB_WHR=:XLXSJGBDXKCB_WHR,\r\n                          XLXSJGBDXKCB_WHRID=:XLXSJGBDXKCB_WHRID,\r\n                          XLXSJGBDXKCB_WHSJ=:XLXSJGBDXKCB_WHSJ\r\n                    where XLXSJGBDXKCB_XLXHID=:OLDXLXHID and XLXSJGBDXKCB_XXJGID=:OLDXXJGID ",
        InsertSql = " insert into XLXSJGBDXKCB (XLXSJGBDXKCB_XLXHID,XLXSJGBDXKCB_XXJGID,XLXSJGBDXKCB_KCHXXJGID,XLXSJGBDXKCB_WHR,XLXSJGBDXKCB_WHRID,XLXSJGBDXKCB_WHSJ)\r\n                                values(:XLXSJGBDXKCB_XLXHID,:XLXSJGBDXKCB_XXJGID,:XLXSJGBDXKCB_KCHXXJGID,:XLXSJGBDXKCB_WHR,:XLXSJGBDXKCB_WHRID,:XLXSJGBDXKCB_WHSJ)",
        DeleteSql = " delete from XLXSJGBDXKCB where XLXSJGBDXKCB_XLXHID=:XLXSJGBDXKCB_XLXHID and XLXSJGBDXKCB_XXJGID=:XLXSJGBDXKCB_XXJGID ")]
    public class DXKCBEntity : EntityManager
    {
        // There is one string field per mapped property. The two OLD fields have no table column
        // and are filled only through the single-row select's aliases.
        private string _XLXSJGBDXKCB_XLXHID;
        private string _OLDXLXHID;
        private string _XLXSJGBDXKCB_XXJGID;
        private string _OLDXXJGID;
        private string _XLXSJGBDXKCB_KCHXXJGID;
        private string _XLXSJGBDXKCB_WHR;
        private string _XLXSJGBDXKCB_WHRID;
        private string _XLXSJGBDXKCB_WHSJ;

        [ColumnMap(DbField = "XLXSJGBDXKCB_XLXHID", CtrlName = "cbxXLXHID", Type = FieldType.String, DbTitle = "线缆型号", DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 40)]
        public string XLXSJGBDXKCB_XLXHID
        {
            get { return _XLXSJGBDXKCB_XLXHID; }
            set { _XLXSJGBDXKCB_XLXHID = value; }
        }

        // This supplies the update's WHERE value for the model column. An entity not loaded
        // through the single-row select leaves it unset.
        [ColumnMap(DbField = "OLDXLXHID", CtrlName = "txtOLDXLXHID", Type = FieldType.String, DbTitle = "原线缆型号", DefaultValue = "", IsAllowNull = true , IsKey = false , Length = 40)]
        public string OLDXLXHID
        {
            get { return _OLDXLXHID; }
            set { _OLDXLXHID = value; }
        }

        // This is the second half of the row's identity in every filtered statement and holds at
        // most 30 characters.
        [ColumnMap(DbField = "XLXSJGBDXKCB_XXJGID", CtrlName = "txtXXJGID", Type = FieldType.String, DbTitle = "芯线结构", DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 30)]
        public string XLXSJGBDXKCB_XXJGID
        {
            get { return _XLXSJGBDXKCB_XXJGID; }
            set { _XLXSJGBDXKCB_XXJGID = value; }
        }

        // This carries the loaded XXJGID into the update's WHERE, just as OLDXLXHID does for the
        // model column.
        [ColumnMap(DbField = "OLDXXJGID", CtrlName = "txtOLDXXJGID", Type = FieldType.String, DbTitle = "原芯线结构", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string OLDXXJGID
        {
            get { return _OLDXXJGID; }
            set { _OLDXXJGID = value; }
        }

        // Apart from the maintenance columns, this is the only data column. The update overwrites
        // it from control txtKCHXXJGID, up to 30 characters.
        [ColumnMap(DbField = "XLXSJGBDXKCB_KCHXXJGID", CtrlName = "txtKCHXXJGID", Type = FieldType.String, DbTitle = "扩充后芯线结构", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSJGBDXKCB_KCHXXJGID
        {
            get { return _XLXSJGBDXKCB_KCHXXJGID; }
            set { _XLXSJGBDXKCB_KCHXXJGID = value; }
        }

        [ColumnMap(DbField = "XLXSJGBDXKCB_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSJGBDXKCB_WHR
        {
            get { return _XLXSJGBDXKCB_WHR; }
            set { _XLXSJGBDXKCB_WHR = value; }
        }

        [ColumnMap(DbField = "XLXSJGBDXKCB_WHRID", CtrlName = "txtWHRID", Type = FieldType.String, DbTitle = "维护人ID", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSJGBDXKCB_WHRID
        {
            get { return _XLXSJGBDXKCB_WHRID; }
            set { _XLXSJGBDXKCB_WHRID = value; }
        }

        // This is typed DateTime on the form but held as a string of at most 18 characters.
        [ColumnMap(DbField = "XLXSJGBDXKCB_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间", DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 18)]
        public string XLXSJGBDXKCB_WHSJ
        {
            get { return _XLXSJGBDXKCB_WHSJ; }
            set { _XLXSJGBDXKCB_WHSJ = value; }
        }

    }

}
