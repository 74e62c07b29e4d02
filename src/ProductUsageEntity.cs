/*
 * Maps rows of table XLXSBJDYZZEBSY1 in DBERP, keyed by CPYT, onto an EntityManager subclass whose
 * TableMapAttribute holds the list, single-row, insert, update and delete SQL. A single-row load
 * returns CPYT twice, once under the alias old_XLXSBJDYZZEBSY1_CPYT, so the old_ property receives
 * the key as it was read. UpdateSql then finds the row by that old value while setting CPYT to the
 * new one, which lets the key itself be renamed.
 */
using System;


using BraraRia.N_MODEL.Page;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW.Proxy;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// InsertSql writes CPYT, BZ and the three maintenance columns but not old_CPYT. That name
    /// exists only as an alias in EntitySelSql and as a parameter in UpdateSql. DeleteSql matches
    /// on the current CPYT alone. Example: a row loaded with CPYT 'A' and edited to 'B' runs update
    /// … set CPYT='B' … where CPYT='A'.
    /// </summary>
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJDYZZEBSY1", Umid = 100860086, IsWorkFlow = false, IsAttach = false,
       QuerySelSql = "select XLXSBJDYZZEBSY1_CPYT, XLXSBJDYZZEBSY1_BZ,   XLXSBJDYZZEBSY1_WHR, XLXSBJDYZZEBSY1_WHRID,XLXSBJDYZZEBSY1_WHSJ"
       + " from XLXSBJDYZZEBSY1 where 1=1 order by XLXSBJDYZZEBSY1_CPYT ",
       EntitySelSql = "select XLXSBJDYZZEBSY1_CPYT, XLXSBJDYZZEBSY1_CPYT as old_XLXSBJDYZZEBSY1_CPYT, XLXSBJDYZZEBSY1_BZ,"
       + " XLXSBJDYZZEBSY1_WHR, XLXSBJDYZZEBSY1_WHRID,XLXSBJDYZZEBSY1_WHSJ from XLXSBJDYZZEBSY1 "
       + " where XLXSBJDYZZEBSY1_CPYT =:XLXSBJDYZZEBSY1_CPYT ",
       //--INSERT UPDATE DELETE针对单条记录的操作SQL语句
       UpdateSql = "update XLXSBJDYZZEBSY1 set  XLXSBJDYZZEBSY1_CPYT= :XLXSBJDYZZEBSY1_CPYT, XLXSBJDYZZEBSY1_BZ=:XLXSBJDYZZEBSY1_BZ, "
       + " XLXSBJDYZZEBSY1_WHR= :XLXSBJDYZZEBSY1_WHR, XLXSBJDYZZEBSY1_WHRID= :XLXSBJDYZZEBSY1_WHRID, XLXSBJDYZZEBSY1_WHSJ= :XLXSBJDYZZEBSY1_WHSJ "
       + " where XLXSBJDYZZEBSY1_CPYT = :old_XLXSBJDYZZEBSY1_CPYT ",
       InsertSql = "insert into XLXSBJDYZZEBSY1(XLXSBJDYZZEBSY1_CPYT, XLXSBJDYZZEBSY1_BZ, "
       + " XLXSBJDYZZEBSY1_WHR, XLXSBJDYZZEBSY1_WHRID,XLXSBJDYZZEBSY1_WHSJ) values(:XLXSBJDYZZEBSY1_CPYT, :XLXSBJDYZZEBSY1_BZ, "
       + " :XLXSBJDYZZEBSY1_WHR, :XLXSBJDYZZEBSY1_WHRID, :XLXSBJDYZZEBSY1_WHSJ) ",
       DeleteSql = "delete from XLXSBJDYZZEBSY1 where XLXSBJDYZZEBSY1_CPYT=:XLXSBJDYZZEBSY1_CPYT ")]
    //--以上SQL语句中的表名和字段必须与数据库中的一致(大小写同样要注意)

    public class ProductUsageEntity : EntityManager
    {
        public ProductUsageEntity()
        {
        }

        private string _XLXSBJDYZZEBSY1_CPYT;
        /// <summary>
        /// The table's only real key column and the only one with IsAllowNull false. Insert and
        /// delete bind it directly.
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZEBSY1_CPYT", CtrlName = "cbxCPYT", Type = FieldType.String, DbTitle = "产品用途", DefaultValue = "",
           IsAllowNull = false, IsKey = true, Length = 4)]
        public string XLXSBJDYZZEBSY1_CPYT
        {
            get { return _XLXSBJDYZZEBSY1_CPYT; }
            set { _XLXSBJDYZZEBSY1_CPYT = value; }
        }

        private string _old_XLXSBJDYZZEBSY1_CPYT;
        /// <summary>
        /// Marked IsKey and hidden from print, it holds the key value as loaded. If it was never
        /// filled, the update's where clause compares against that unfilled value instead of the
        /// row's real key.
        /// </summary>
        [ColumnMapAttribute(DbField = "old_XLXSBJDYZZEBSY1_CPYT", CtrlName = "txtOLDCPYT", Type = FieldType.String, DbTitle = "产品用途", DefaultValue = "",
           PrintVisible = false, IsAllowNull = true, IsKey = true, Length = 4)]
        public string old_XLXSBJDYZZEBSY1_CPYT
        {
            get { return _old_XLXSBJDYZZEBSY1_CPYT; }
            set { _old_XLXSBJDYZZEBSY1_CPYT = value; }
        }

        private string _XLXSBJDYZZEBSY1_BZ;
        /// <summary>
        /// Free text with a declared Length of 250, the longest field in this entity.
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZEBSY1_BZ", CtrlName = "txtBZ", Type = FieldType.String, DbTitle = "备注", DefaultValue = "",
           IsAllowNull = true, IsKey = false, Length = 250)]
        public string XLXSBJDYZZEBSY1_BZ
        {
            get { return _XLXSBJDYZZEBSY1_BZ; }
            set { _XLXSBJDYZZEBSY1_BZ = value; }
        }

        private string _XLXSBJDYZZEBSY1_WHR;
        /// <summary>
        /// The maintenance fields are written on both insert and update straight from their
        /// parameters, with no database-side default.
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZEBSY1_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人", DefaultValue = "",
           IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJDYZZEBSY1_WHR
        {
            get { return _XLXSBJDYZZEBSY1_WHR; }
            set { _XLXSBJDYZZEBSY1_WHR = value; }
        }

        private string _XLXSBJDYZZEBSY1_WHRID;
        [ColumnMapAttribute(DbField = "XLXSBJDYZZEBSY1_WHRID", CtrlName = "txtWHRID", Type = FieldType.String, DbTitle = "维护人工号", DefaultValue = "",
           IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZEBSY1_WHRID
        {
            get { return _XLXSBJDYZZEBSY1_WHRID; }
            set { _XLXSBJDYZZEBSY1_WHRID = value; }
        }

        private string _XLXSBJDYZZEBSY1_WHSJ;
        /// <summary>
        /// The timestamp is kept as a string and typed DateTime, so any conversion happens in the
        /// framework.
        /// </summary>
        [ColumnMapAttribute(DbField = "XLXSBJDYZZEBSY1_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间", DefaultValue = "",
           IsAllowNull = true, IsKey = false, Length = 18)]
        public string XLXSBJDYZZEBSY1_WHSJ
        {
            get { return _XLXSBJDYZZEBSY1_WHSJ; }
            set { _XLXSBJDYZZEBSY1_WHSJ = value; }
        }


    }
}
