/*
 * Maps one row of the XLXHTHGZ table to an entity. The TableMap attribute carries the database,
 * the module id and the select, insert, update and delete SQL. Each property's ColumnMap pairs a
 * column with its title, type, length and the card control named in CtrlName. Every value is held
 * as a string, including the number and date columns, and the CtrlName values match the control
 * fields of SubstitutionRuleInfo, which edits this entity.
 */
using System;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using System.Web.UI.WebControls;
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Single-row select, update and delete all key on XLXHTHGZ_XH alone, bound through
    /// colon-prefixed parameters named after the columns. The update sets XH to its own key value,
    /// so the sequence number does not change on edit. Umid matches the UMID that the card and list
    /// pages assign.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXHTHGZ", Umid = 100860043, IsWorkFlow = false, IsAttach = false, QuerySelSql = "select XLXHTHGZ_XH,XLXHTHGZ_BZ,XLXHTHGZ_THQ, XLXHTHGZ_THH,  XLXHTHGZ_WHR, XLXHTHGZ_WHRID,XLXHTHGZ_WHSJ from XLXHTHGZ where 1=1 order by XLXHTHGZ_XH ", EntitySelSql = "select XLXHTHGZ_XH,XLXHTHGZ_BZ,XLXHTHGZ_THQ, XLXHTHGZ_THH,     XLXHTHGZ_WHR, XLXHTHGZ_WHRID,XLXHTHGZ_WHSJ from XLXHTHGZ  where XLXHTHGZ_XH=:XLXHTHGZ_XH", UpdateSql = "update XLXHTHGZ set XLXHTHGZ_XH=:XLXHTHGZ_XH,XLXHTHGZ_BZ=:XLXHTHGZ_BZ,XLXHTHGZ_THQ=:XLXHTHGZ_THQ, XLXHTHGZ_THH=:XLXHTHGZ_THH,  XLXHTHGZ_WHR= :XLXHTHGZ_WHR, XLXHTHGZ_WHRID= :XLXHTHGZ_WHRID, XLXHTHGZ_WHSJ= :XLXHTHGZ_WHSJ  where XLXHTHGZ_XH=:XLXHTHGZ_XH ", InsertSql = "insert into XLXHTHGZ(XLXHTHGZ_XH,XLXHTHGZ_BZ,XLXHTHGZ_THQ, XLXHTHGZ_THH,  XLXHTHGZ_WHR, XLXHTHGZ_WHRID,XLXHTHGZ_WHSJ) values(:XLXHTHGZ_XH,:XLXHTHGZ_BZ,:XLXHTHGZ_THQ, :XLXHTHGZ_THH,  :XLXHTHGZ_WHR, :XLXHTHGZ_WHRID, :XLXHTHGZ_WHSJ) ", DeleteSql = "delete from XLXHTHGZ where XLXHTHGZ_XH=:XLXHTHGZ_XH ")]
    public class SubstitutionRule : EntityManager
    {
        /// <summary>
        /// Backing fields, one per mapped column.
        /// </summary>
        private string _XLXHTHGZ_XH;
        private string _XLXHTHGZ_THQ;
        private string _XLXHTHGZ_THH;
        private string _XLXHTHGZ_BZ;
        private string _XLXHTHGZ_WHR;
        private string _XLXHTHGZ_WHRID;
        private string _XLXHTHGZ_WHSJ;


        /// <summary>
        /// Number key with default "0"; the card keeps it disabled and assigns max + 1 before
        /// saving new or copied records.
        /// </summary>
        [ColumnMap(DbTitle = "序号", DbField = "XLXHTHGZ_XH", DefaultValue = "0", Type = FieldType.Number, CtrlName = "txtXH", Length = 8, IsAllowNull = false, IsKey = true)]
        public string XLXHTHGZ_XH
        {
            get { return _XLXHTHGZ_XH; }
            set { _XLXHTHGZ_XH = value; }
        }
        [ColumnMap(DbTitle = "替换前", DbField = "XLXHTHGZ_THQ", DefaultValue = "", Type = FieldType.String, CtrlName = "txtTHQ", Length = 30, IsAllowNull = true, IsKey = false)]
        public string XLXHTHGZ_THQ
        {
            get { return _XLXHTHGZ_THQ; }
            set { _XLXHTHGZ_THQ = value; }
        }
        [ColumnMap(DbTitle = "替换后", DbField = "XLXHTHGZ_THH", DefaultValue = "", Type = FieldType.String, CtrlName = "txtTHH", Length = 30, IsAllowNull = true, IsKey = false)]
        public string XLXHTHGZ_THH
        {
            get { return _XLXHTHGZ_THH; }
            set { _XLXHTHGZ_THH = value; }
        }
        [ColumnMap(DbTitle = "备注", DbField = "XLXHTHGZ_BZ", DefaultValue = "", Type = FieldType.String, CtrlName = "txtBZ", Length = 250, IsAllowNull = true, IsKey = true)]
        public string XLXHTHGZ_BZ
        {
            get { return _XLXHTHGZ_BZ; }
            set { _XLXHTHGZ_BZ = value; }
        }
        [ColumnMap(DbTitle = "维护人", DbField = "XLXHTHGZ_WHR", DefaultValue = "", Type = FieldType.String, CtrlName = "txtWHR", Length = 30, IsAllowNull = true, IsKey = false)]
        public string XLXHTHGZ_WHR
        {
            get { return _XLXHTHGZ_WHR; }
            set { _XLXHTHGZ_WHR = value; }
        }
        /// <summary>
        /// Declared as a number but bound to a hidden field that the card fills from the session
        /// user id.
        /// </summary>
        [ColumnMap(DbTitle = "维护人工号", DbField = "XLXHTHGZ_WHRID", DefaultValue = "", Type = FieldType.Number, CtrlName = "txtWHRID", Length = 10, IsAllowNull = true, IsKey = false)]
        public string XLXHTHGZ_WHRID
        {
            get { return _XLXHTHGZ_WHRID; }
            set { _XLXHTHGZ_WHRID = value; }
        }
        /// <summary>
        /// Date-time column kept as a string; the card writes the converted current time into it.
        /// </summary>
        [ColumnMap(DbTitle = "维护时间", DbField = "XLXHTHGZ_WHSJ", DefaultValue = "", Type = FieldType.DateTime, CtrlName = "datWHSJ", Length = 18, IsAllowNull = true, IsKey = false)]
        public string XLXHTHGZ_WHSJ
        {
            get { return _XLXHTHGZ_WHSJ; }
            set { _XLXHTHGZ_WHSJ = value; }
        }
    }
}
