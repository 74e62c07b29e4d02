/*
 * Maps rows of table XLXSBJFLKH, each pairing a quote category ID with a customer ID, onto an
 * EntityManager through SQL held in attributes and column maps. The two IDs together form the key.
 * Loading one row through EntitySelSql also copies the customer ID into old_XLXSBJFLKH_KHID and
 * joins KH for KH_MC. UpdateSql then finds the row by that old copy, so an edit can change the
 * customer ID. Insert and update write neither KH_MC nor the old ID.
 */
using System;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价分类适用客户 数据操作类
    /// </summary>
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJFLKH", Umid = 100860023, IsWorkFlow = false, IsAttach = false,

        //作为select 操作语句
        QuerySelSql = "select XLXSBJFLKH_BJFLID, XLXSBJFLKH_KHID, XLXSBJFLKH_BZ,   "
            + "XLXSBJFLKH_WHR, XLXSBJFLKH_WHRID,XLXSBJFLKH_WHSJ from XLXSBJFLKH where 1=1 order by XLXSBJFLKH_BJFLID,XLXSBJFLKH_KHID ",
        EntitySelSql = "select XLXSBJFLKH_BJFLID, XLXSBJFLKH_KHID, XLXSBJFLKH_KHID as old_XLXSBJFLKH_KHID, XLXSBJFLKH_BZ,KH_MC,     "
            + "XLXSBJFLKH_WHR, XLXSBJFLKH_WHRID,XLXSBJFLKH_WHSJ from XLXSBJFLKH  LEFT JOIN KH ON KH_KHID = XLXSBJFLKH_KHID where XLXSBJFLKH_BJFLID=:XLXSBJFLKH_BJFLID and XLXSBJFLKH_KHID=:XLXSBJFLKH_KHID ",
        
        //修改操作
        UpdateSql = "update XLXSBJFLKH set XLXSBJFLKH_BJFLID=:XLXSBJFLKH_BJFLID, XLXSBJFLKH_KHID=:XLXSBJFLKH_KHID, XLXSBJFLKH_BZ=:XLXSBJFLKH_BZ,  XLXSBJFLKH_WHR= :XLXSBJFLKH_WHR, XLXSBJFLKH_WHRID= :XLXSBJFLKH_WHRID, XLXSBJFLKH_WHSJ= :XLXSBJFLKH_WHSJ where XLXSBJFLKH_BJFLID=:XLXSBJFLKH_BJFLID and XLXSBJFLKH_KHID=:old_XLXSBJFLKH_KHID ",
       
        //添加操作
        InsertSql = "insert into XLXSBJFLKH(XLXSBJFLKH_BJFLID, XLXSBJFLKH_KHID, XLXSBJFLKH_BZ,  XLXSBJFLKH_WHR, XLXSBJFLKH_WHRID,XLXSBJFLKH_WHSJ) values(:XLXSBJFLKH_BJFLID, :XLXSBJFLKH_KHID, :XLXSBJFLKH_BZ,  :XLXSBJFLKH_WHR, :XLXSBJFLKH_WHRID, :XLXSBJFLKH_WHSJ) ",
       
        //删除操作
        DeleteSql = "delete from XLXSBJFLKH where XLXSBJFLKH_BJFLID=:XLXSBJFLKH_BJFLID and XLXSBJFLKH_KHID=:XLXSBJFLKH_KHID ")]


    public class QuoteCategoryCustomer : EntityManager
    {
        /// <summary>
        /// This is the first half of the composite key. Update both sets it and matches on it, so
        /// an update cannot move a row to another category.
        /// </summary>
        private string _XLXSBJFLKH_BJFLID;
        [ColumnMap(DbField = "XLXSBJFLKH_BJFLID", CtrlName = "txtBJDFLID", Type = FieldType.String, DbTitle = "报价分类ID", DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 8)]
        public string XLXSBJFLKH_BJFLID
        {
            get { return _XLXSBJFLKH_BJFLID; }
            set { _XLXSBJFLKH_BJFLID = value; }
        }
        /// <summary>
        /// This is the second half of the key. Delete matches on this current value, but update
        /// matches on old_XLXSBJFLKH_KHID. For example, a row loaded with KHID A and edited to B
        /// updates where KHID = A and sets it to B.
        /// </summary>
        private string _XLXSBJFLKH_KHID;
        [ColumnMap(DbField = "XLXSBJFLKH_KHID", CtrlName = "txtKHID", Type = FieldType.String, DbTitle = "客户ID", DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 8)]
        public string XLXSBJFLKH_KHID
        {
            get { return _XLXSBJFLKH_KHID; }
            set { _XLXSBJFLKH_KHID = value; }
        }

        /// <summary>
        /// Only the alias in EntitySelSql fills this; it is not a table column and is hidden from
        /// print. On update it must still hold the loaded customer ID, or the WHERE clause targets
        /// another row or none.
        /// </summary>
        private string _old_XLXSBJFLKH_KHID;
        [ColumnMap(DbField = "old_XLXSBJFLKH_KHID", CtrlName = "txtOLDKHID", Type = FieldType.String, DbTitle = "旧客户ID", DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 8, PrintVisible = false)]
        public string old_XLXSBJFLKH_KHID
        {
            get { return _old_XLXSBJFLKH_KHID; }
            set { _old_XLXSBJFLKH_KHID = value; }
        }

        /// <summary>
        /// This value comes only from the KH join; no statement writes it back.
        /// </summary>
        private string _KH_MC;
        [ColumnMap(DbField = "KH_MC", CtrlName = "txtKHMC", Type = FieldType.String, DbTitle = "客户名称", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 120)]
        public string KH_MC
        {
            get { return _KH_MC; }
            set { _KH_MC = value; }
        }

        private string _XLXSBJFLKH_BZ;
        [ColumnMap(DbField = "XLXSBJFLKH_BZ", CtrlName = "txtBZ", Type = FieldType.String, DbTitle = "备注", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]
        public string XLXSBJFLKH_BZ
        {
            get { return _XLXSBJFLKH_BZ; }
            set { _XLXSBJFLKH_BZ = value; }
        }

        /// <summary>
        /// Insert and update write WHR, WHRID and WHSJ as plain parameters; nothing in this class
        /// fills them.
        /// </summary>
        private string _XLXSBJFLKH_WHR;
        [ColumnMap(DbField = "XLXSBJFLKH_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJFLKH_WHR
        {
            get { return _XLXSBJFLKH_WHR; }
            set { _XLXSBJFLKH_WHR = value; }
        }

        private string _XLXSBJFLKH_WHRID;
        [ColumnMap(DbField = "XLXSBJFLKH_WHRID", CtrlName = "txtWHRID", Type = FieldType.String, DbTitle = "维护人工号", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJFLKH_WHRID
        {
            get { return _XLXSBJFLKH_WHRID; }
            set { _XLXSBJFLKH_WHRID = value; }
        }

        /// <summary>
        /// The map declares FieldType.DateTime, but the value is held as a string with an
        /// 18-character length.
        /// </summary>
        private string _XLXSBJFLKH_WHSJ;
        [ColumnMap(DbField = "XLXSBJFLKH_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 18)]
        public string XLXSBJFLKH_WHSJ
        {
            get { return _XLXSBJFLKH_WHSJ; }
            set { _XLXSBJFLKH_WHSJ = value; }
        }
    }
}
