/*
 * Maps one row of table XLXSBJDYZZ3BSY3 in database DBERP to an EntityManager subclass. The class
 * attribute supplies the list, single-row, update, insert and delete SQL, and each ColumnMap
 * attribute ties a column to a form control, a title and a length. Both select statements return
 * the key column twice, the second time under the alias old_XLXSBJDYZZ3BSY3_XLJBXHID, so a loaded
 * row carries its original key beside the editable one. The update writes the edited key in SET
 * and finds the row by the original in WHERE, so a row's key can be renamed, while the delete
 * matches on the current key only.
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
    // The list query ends its WHERE in 1=1 and orders rows by the key. Every parameter name in the
    // single-row select, update, insert and delete equals the name of a property below.
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDYZZ3BSY3", Umid = 100860022, IsWorkFlow = false, IsAttach = false,
        QuerySelSql = "select XLXSBJDYZZ3BSY3_XLJBXHID,XLXSBJDYZZ3BSY3_XLJBXHID as old_XLXSBJDYZZ3BSY3_XLJBXHID, "
                    + "XLXSBJDYZZ3BSY3_BZ,  "
                    + " XLXSBJDYZZ3BSY3_WHR, XLXSBJDYZZ3BSY3_WHRID,XLXSBJDYZZ3BSY3_WHSJ "
                    + "from XLXSBJDYZZ3BSY3 where 1=1 order by XLXSBJDYZZ3BSY3_XLJBXHID ",
        EntitySelSql = "select XLXSBJDYZZ3BSY3_XLJBXHID,XLXSBJDYZZ3BSY3_XLJBXHID as old_XLXSBJDYZZ3BSY3_XLJBXHID, "
                     + " XLXSBJDYZZ3BSY3_BZ,   "
                     + " XLXSBJDYZZ3BSY3_WHR, XLXSBJDYZZ3BSY3_WHRID,XLXSBJDYZZ3BSY3_WHSJ "
                     + "from XLXSBJDYZZ3BSY3 "
                     + "where  XLXSBJDYZZ3BSY3_XLJBXHID =:XLXSBJDYZZ3BSY3_XLJBXHID ",
        UpdateSql = "update XLXSBJDYZZ3BSY3 set "
                     + " XLXSBJDYZZ3BSY3_XLJBXHID=:XLXSBJDYZZ3BSY3_XLJBXHID, "
                     + "XLXSBJDYZZ3BSY3_BZ=:XLXSBJDYZZ3BSY3_BZ,  "
                     + " XLXSBJDYZZ3BSY3_WHR=:XLXSBJDYZZ3BSY3_WHR, XLXSBJDYZZ3BSY3_WHRID=:XLXSBJDYZZ3BSY3_WHRID,"
                     + "XLXSBJDYZZ3BSY3_WHSJ=:XLXSBJDYZZ3BSY3_WHSJ "
                     + "from XLXSBJDYZZ3BSY3 where XLXSBJDYZZ3BSY3_XLJBXHID = :old_XLXSBJDYZZ3BSY3_XLJBXHID ",
        InsertSql = "insert into XLXSBJDYZZ3BSY3("
                     + "XLXSBJDYZZ3BSY3_XLJBXHID, XLXSBJDYZZ3BSY3_BZ,  "
                     + "XLXSBJDYZZ3BSY3_WHR, XLXSBJDYZZ3BSY3_WHRID,XLXSBJDYZZ3BSY3_WHSJ "
                     + ") values("
                     + ":XLXSBJDYZZ3BSY3_XLJBXHID, :XLXSBJDYZZ3BSY3_BZ, "
                     + " :XLXSBJDYZZ3BSY3_WHR, :XLXSBJDYZZ3BSY3_WHRID, :XLXSBJDYZZ3BSY3_WHSJ) ",
        DeleteSql = "delete from XLXSBJDYZZ3BSY3 where XLXSBJDYZZ3BSY3_XLJBXHID=:XLXSBJDYZZ3BSY3_XLJBXHID ")]
    public class BasicModelPriceEntity : EntityManager
    {
        // Each backing field holds its column value as a string, including the maintenance time
        // that its ColumnMap types as DateTime.
        private string _XLXSBJDYZZ3BSY3_XLJBXHID;
        private string _old_XLXSBJDYZZ3BSY3_XLJBXHID;
        private string _XLXSBJDYZZ3BSY3_BZ;
        private string _XLXSBJDYZZ3BSY3_WHR;
        private string _XLXSBJDYZZ3BSY3_WHRID;
        private string _XLXSBJDYZZ3BSY3_WHSJ;
        // This is the required key of at most 40 characters. The value from control cbxXLJBXHID is
        // what the update's SET writes and what the delete matches on.
        [ColumnMap(DbField = "XLXSBJDYZZ3BSY3_XLJBXHID", CtrlName = "cbxXLJBXHID", Type = FieldType.String, DbTitle = "基本型号",
                   DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 40)]
        public string XLXSBJDYZZ3BSY3_XLJBXHID
        {
            get { return _XLXSBJDYZZ3BSY3_XLJBXHID; }
            set { _XLXSBJDYZZ3BSY3_XLJBXHID = value; }
        }

        // No table column backs this property; only the selects' alias fills it. The update's
        // WHERE reads it, so it must still hold the loaded key when an edited row is saved.
        [ColumnMap(DbField = "old_XLXSBJDYZZ3BSY3_XLJBXHID", CtrlName = "txtOLDXLJBXHID", Type = FieldType.String, DbTitle = "原基本型号",
                   DefaultValue = "", PrintVisible = false, IsAllowNull = true, IsKey = true, Length = 40)]
        public string old_XLXSBJDYZZ3BSY3_XLJBXHID
        {
            get { return _old_XLXSBJDYZZ3BSY3_XLJBXHID; }
            set { _old_XLXSBJDYZZ3BSY3_XLJBXHID = value; }
        }

        [ColumnMap(DbField = "XLXSBJDYZZ3BSY3_BZ", CtrlName = "txtBZ", Type = FieldType.String, DbTitle = "备注",
                   DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]

        public string XLXSBJDYZZ3BSY3_BZ
        {
            get { return _XLXSBJDYZZ3BSY3_BZ; }
            set { _XLXSBJDYZZ3BSY3_BZ = value; }
        }

        [ColumnMap(DbField = "XLXSBJDYZZ3BSY3_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人",
                   DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJDYZZ3BSY3_WHR
        {
            get { return _XLXSBJDYZZ3BSY3_WHR; }
            set { _XLXSBJDYZZ3BSY3_WHR = value; }
        }

        [ColumnMap(DbField = "XLXSBJDYZZ3BSY3_WHRID", CtrlName = "txtWHRID", Type = FieldType.String, DbTitle = "维护人工号",
                   DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZ3BSY3_WHRID
        {
            get { return _XLXSBJDYZZ3BSY3_WHRID; }
            set { _XLXSBJDYZZ3BSY3_WHRID = value; }
        }

        // This is typed DateTime for the form control datWHSJ but held as a string of at most 18
        // characters.
        [ColumnMap(DbField = "XLXSBJDYZZ3BSY3_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间",
                   DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 18)]
        public string XLXSBJDYZZ3BSY3_WHSJ
        {
            get { return _XLXSBJDYZZ3BSY3_WHSJ; }
            set { _XLXSBJDYZZ3BSY3_WHSJ = value; }
        }

    }


}
