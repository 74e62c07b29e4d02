/*
 * Maps one row of table XLWBBJDXHDZB, which pairs an outer model with a system model, to an entity
 * with string properties. The TableMap attribute holds the SQL for listing, loading, updating,
 * inserting and deleting rows. The two model columns together form the row key. Each ColumnMap
 * ties a property to its database field and its page control. EntitySelSql copies the key columns
 * into the old_ properties, and UpdateSql uses those copies to find the row.
 */
using System;
using System.Linq;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Model;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Web;

namespace BraraRia.CableSalesQuote
{
    //数据库表映射属性
    [TableMap(DB = "DBERP", DbTableName = "XLWBBJDXHDZB"
       , Umid = 100860043

        , IsWorkFlow = false, IsAttach = false
        , QuerySelSql = "select XLWBBJDXHDZB_WBXLXHID, XLWBBJDXHDZB_XLXHID,  XLWBBJDXHDZB_WHR, XLWBBJDXHDZB_WHRID,XLWBBJDXHDZB_WHSJ from XLWBBJDXHDZB where 1=1 order by XLWBBJDXHDZB_WBXLXHID,XLWBBJDXHDZB_XLXHID "
        , EntitySelSql = "select XLWBBJDXHDZB_WBXLXHID, XLWBBJDXHDZB_WBXLXHID as old_XLWBBJDXHDZB_WBXLXHID, XLWBBJDXHDZB_XLXHID, XLWBBJDXHDZB_XLXHID as old_XLWBBJDXHDZB_XLXHID,    XLWBBJDXHDZB_WHR, XLWBBJDXHDZB_WHRID,XLWBBJDXHDZB_WHSJ from XLWBBJDXHDZB  where XLWBBJDXHDZB_WBXLXHID=:XLWBBJDXHDZB_WBXLXHID and XLWBBJDXHDZB_XLXHID=:XLWBBJDXHDZB_XLXHID "
        , UpdateSql = "update XLWBBJDXHDZB set XLWBBJDXHDZB_WBXLXHID=:XLWBBJDXHDZB_WBXLXHID, XLWBBJDXHDZB_XLXHID=:XLWBBJDXHDZB_XLXHID,  XLWBBJDXHDZB_WHR= :XLWBBJDXHDZB_WHR, XLWBBJDXHDZB_WHRID= :XLWBBJDXHDZB_WHRID, XLWBBJDXHDZB_WHSJ= :XLWBBJDXHDZB_WHSJ  where XLWBBJDXHDZB_WBXLXHID=:old_XLWBBJDXHDZB_WBXLXHID and XLWBBJDXHDZB_XLXHID=:old_XLWBBJDXHDZB_XLXHID "
        , InsertSql = "insert into XLWBBJDXHDZB(XLWBBJDXHDZB_WBXLXHID, XLWBBJDXHDZB_XLXHID,  XLWBBJDXHDZB_WHR, XLWBBJDXHDZB_WHRID,XLWBBJDXHDZB_WHSJ) values(:XLWBBJDXHDZB_WBXLXHID, :XLWBBJDXHDZB_XLXHID,  :XLWBBJDXHDZB_WHR, :XLWBBJDXHDZB_WHRID, :XLWBBJDXHDZB_WHSJ) "
        , DeleteSql = "delete from XLWBBJDXHDZB where XLWBBJDXHDZB_WBXLXHID=:XLWBBJDXHDZB_WBXLXHID and XLWBBJDXHDZB_XLXHID=:XLWBBJDXHDZB_XLXHID ")]
    public class ModelSubstitutionDetail : EntityManager
    {
        #region Model
        // Together with the next field this makes the composite key: DeleteSql and EntitySelSql
        // match on both values, so the same outer model can appear against several system models.
        private string _XLWBBJDXHDZB_WBXLXHID;
        private string _XLWBBJDXHDZB_XLXHID;
        // Filled from the aliased columns in EntitySelSql and bound as :old_ parameters in the
        // WHERE clause of UpdateSql. This lets an edit change either key and still update the row
        // that was loaded.
        private string _old_XLWBBJDXHDZB_WBXLXHID;
        private string _old_XLWBBJDXHDZB_XLXHID;
        // WHRID and WHSJ are held as strings even though their ColumnMap types are Number and
        // DateTime, so any value set must be text the database column will accept.
        private string _XLWBBJDXHDZB_WHR;
        private string _XLWBBJDXHDZB_WHRID;
        private string _XLWBBJDXHDZB_WHSJ;

        /// <summary>
        /// 外部型号
        /// </summary>
        [ColumnMap(DbField = "XLWBBJDXHDZB_WBXLXHID", CtrlName = "txtWBXLXHID", Type = FieldType.String, DbTitle = "外部型号", DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 40)]
        public string XLWBBJDXHDZB_WBXLXHID
        {
            // No checks run here; the 40-character limit and the not-null rule exist only in the
            // ColumnMap attribute.
            set { _XLWBBJDXHDZB_WBXLXHID = value; }
            get { return _XLWBBJDXHDZB_WBXLXHID; }
        }
        /// <summary>
        /// 系统型号
        /// </summary>
        [ColumnMap(DbField = "XLWBBJDXHDZB_XLXHID", CtrlName = "txtXLXHID", Type = FieldType.String, DbTitle = "系统型号", DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 40)]
        public string XLWBBJDXHDZB_XLXHID
        {
            // Like the outer model, no checks run here; length and not-null are declared only in
            // the attribute.
            set { _XLWBBJDXHDZB_XLXHID = value; }
            get { return _XLWBBJDXHDZB_XLXHID; }
        }
        /// <summary>
        /// 旧外部型号
        /// </summary>
        [ColumnMap(DbField = "old_XLWBBJDXHDZB_WBXLXHID", CtrlName = "txtOLDWBXLXHID", Type = FieldType.String, DbTitle = "旧外部型号", DefaultValue = "", PrintVisible = false, IsAllowNull = true, IsKey = true, Length = 40)]
        public string old_XLWBBJDXHDZB_WBXLXHID
        {
            // Changing this after loading makes UpdateSql look for a different row. If both old_
            // values stay null, the WHERE test on null matches no row.
            set { _old_XLWBBJDXHDZB_WBXLXHID = value; }
            get { return _old_XLWBBJDXHDZB_WBXLXHID; }
        }
        /// <summary>
        /// 旧系统型号
        /// </summary>
        [ColumnMap(DbField = "old_XLWBBJDXHDZB_XLXHID", CtrlName = "txtOLDXLXHID", Type = FieldType.String, DbTitle = "旧系统型号", DefaultValue = "", PrintVisible = false, IsAllowNull = true, IsKey = true, Length = 40)]
        public string old_XLWBBJDXHDZB_XLXHID
        {
            // Paired with the old outer model; both must hold the stored key for an update to take
            // effect.
            set { _old_XLWBBJDXHDZB_XLXHID = value; }
            get { return _old_XLWBBJDXHDZB_XLXHID; }
        }
        /// <summary>
        /// 维护人
        /// </summary>
        [ColumnMap(DbField = "XLWBBJDXHDZB_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLWBBJDXHDZB_WHR
        {
            set { _XLWBBJDXHDZB_WHR = value; }
            get { return _XLWBBJDXHDZB_WHR; }
        }
        /// <summary>
        /// 维护人工号
        /// </summary>
        [ColumnMap(DbField = "XLWBBJDXHDZB_WHRID", CtrlName = "txtWHRID", Type = FieldType.Number, DbTitle = "维护人工号", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLWBBJDXHDZB_WHRID
        {
            // The column is numeric, so this should hold digits only; the setter does not check
            // it.
            set { _XLWBBJDXHDZB_WHRID = value; }
            get { return _XLWBBJDXHDZB_WHRID; }
        }
        /// <summary>
        /// 维护时间
        /// </summary>
        [ColumnMap(DbField = "XLWBBJDXHDZB_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 18)]
        public string XLWBBJDXHDZB_WHSJ
        {
            // The column's declared length is 18, so the date text is expected to fit that width.
            set { _XLWBBJDXHDZB_WHSJ = value; }
            get { return _XLWBBJDXHDZB_WHSJ; }
        }


        #endregion


    }
}
