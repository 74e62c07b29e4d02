/*
 * Maps one row of table XLXSBJDYZZ2BSY1 in database DBERP onto an EntityManager subclass. The
 * TableMap attribute carries the list query, the single-row select, and the insert, update and
 * delete statements. Each ColumnMap ties a property to a column and a form control, and declares
 * its null and length limits. The SQL strings name their parameters after the DbField values,
 * including old_XLXSBJDYZZ2BSY1_CPYT used by the update. The properties are plain accessors with
 * no checks of their own, so the declared limits are not enforced by any code here.
 */
using System;
using System.Linq;
using System.Web;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote {
    /// <summary>
    /// The entity select returns CPYT twice, the second time as old_..., so an update can change
    /// the key while its WHERE clause still uses the loaded value.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDYZZ2BSY1", Umid = 100860021, IsWorkFlow = false, IsAttach = false, QuerySelSql = @"select XLXSBJDYZZ2BSY1_CPYT, XLXSBJDYZZ2BSY1_BZ,   XLXSBJDYZZ2BSY1_WHR, XLXSBJDYZZ2BSY1_WHRID,XLXSBJDYZZ2BSY1_WHSJ from XLXSBJDYZZ2BSY1 where 1=1 order by XLXSBJDYZZ2BSY1_CPYT ", EntitySelSql = @"select XLXSBJDYZZ2BSY1_CPYT, XLXSBJDYZZ2BSY1_CPYT as old_XLXSBJDYZZ2BSY1_CPYT, XLXSBJDYZZ2BSY1_BZ,     XLXSBJDYZZ2BSY1_WHR, XLXSBJDYZZ2BSY1_WHRID,XLXSBJDYZZ2BSY1_WHSJ from XLXSBJDYZZ2BSY1  where XLXSBJDYZZ2BSY1_CPYT =:XLXSBJDYZZ2BSY1_CPYT ", UpdateSql = @"update XLXSBJDYZZ2BSY1 set  XLXSBJDYZZ2BSY1_CPYT= :XLXSBJDYZZ2BSY1_CPYT, XLXSBJDYZZ2BSY1_BZ=:XLXSBJDYZZ2BSY1_BZ,  XLXSBJDYZZ2BSY1_WHR= :XLXSBJDYZZ2BSY1_WHR, XLXSBJDYZZ2BSY1_WHRID= :XLXSBJDYZZ2BSY1_WHRID, XLXSBJDYZZ2BSY1_WHSJ= :XLXSBJDYZZ2BSY1_WHSJ  where XLXSBJDYZZ2BSY1_CPYT = :old_XLXSBJDYZZ2BSY1_CPYT ", InsertSql = @"insert into XLXSBJDYZZ2BSY1(XLXSBJDYZZ2BSY1_CPYT, XLXSBJDYZZ2BSY1_BZ,  XLXSBJDYZZ2BSY1_WHR, XLXSBJDYZZ2BSY1_WHRID,XLXSBJDYZZ2BSY1_WHSJ) values(:XLXSBJDYZZ2BSY1_CPYT, :XLXSBJDYZZ2BSY1_BZ,  :XLXSBJDYZZ2BSY1_WHR, :XLXSBJDYZZ2BSY1_WHRID, :XLXSBJDYZZ2BSY1_WHSJ) ", DeleteSql = "delete from XLXSBJDYZZ2BSY1 where XLXSBJDYZZ2BSY1_CPYT=:XLXSBJDYZZ2BSY1_CPYT ")]
    public class ApplicableProductUsage : BraraRia.N_MODEL.Page.EntityManager {
        /// <summary>
        /// Backing value of the key. The update binds it in its SET clause, so a changed value
        /// becomes the row's new key; insert and delete bind it as well.
        /// </summary>
        private string _XLXSBJDYZZ2BSY1_CPYT;
        
        /// <summary>
        /// Only the entity select fills this, by returning the key a second time; the list query
        /// does not return it, and the insert does not use it. If it is still null when the update
        /// runs, the WHERE comparison with NULL matches no row.
        /// </summary>
        private string _old_XLXSBJDYZZ2BSY1_CPYT;
        
        private string _XLXSBJDYZZ2BSY1_BZ;
        
        private string _XLXSBJDYZZ2BSY1_WHR;
        
        private string _XLXSBJDYZZ2BSY1_WHRID;
        
        private string _XLXSBJDYZZ2BSY1_WHSJ;
        
         
        /// <summary>
        /// Required key, at most 4 characters.
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZ2BSY1_CPYT", CtrlName = "cbxCPYT", Type = BraraRia.N_MODEL.Page.FieldType.String, DbTitle = "产品用途", DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 4)]
        public string ProductUsage {
            get {
                return this._XLXSBJDYZZ2BSY1_CPYT;
            }
            set {
                this._XLXSBJDYZZ2BSY1_CPYT = value;
            }
        }
        
        /// <summary>
        /// Not a table column. It carries the loaded key into the update's WHERE clause and is
        /// hidden from print.
        /// </summary>
        [ColumnMap(DbField = "old_XLXSBJDYZZ2BSY1_CPYT", CtrlName = "txtOLDCPYT", Type = BraraRia.N_MODEL.Page.FieldType.String, DbTitle = "产品用途", DefaultValue = "", PrintVisible = false, IsAllowNull = true, IsKey = true, Length = 4)]
        public string OldProductUsage {
            get {
                return this._old_XLXSBJDYZZ2BSY1_CPYT;
            }
            set {
                this._old_XLXSBJDYZZ2BSY1_CPYT = value;
            }
        }
        
        /// <summary>
        /// Free-text remark: nullable, declared at most 250 characters, and bound by name in both
        /// the insert and the update.
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZ2BSY1_BZ", CtrlName = "txtBZ", Type = BraraRia.N_MODEL.Page.FieldType.String, DbTitle = "备注", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]
        public string Remark {
            get {
                return this._XLXSBJDYZZ2BSY1_BZ;
            }
            set {
                this._XLXSBJDYZZ2BSY1_BZ = value;
            }
        }
        
        /// <summary>
        /// Maintainer name and, below it, the maintainer number are stored as given. Nothing in
        /// this class fills them in, so they stay null unless a caller sets them.
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZ2BSY1_WHR", CtrlName = "txtWHR", Type = BraraRia.N_MODEL.Page.FieldType.String, DbTitle = "维护人", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string Maintainer {
            get {
                return this._XLXSBJDYZZ2BSY1_WHR;
            }
            set {
                this._XLXSBJDYZZ2BSY1_WHR = value;
            }
        }
        
        [ColumnMap(DbField = "XLXSBJDYZZ2BSY1_WHRID", CtrlName = "txtWHRID", Type = BraraRia.N_MODEL.Page.FieldType.String, DbTitle = "维护人工号", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZ2BSY1_WHRID {
            get {
                return this._XLXSBJDYZZ2BSY1_WHRID;
            }
            set {
                this._XLXSBJDYZZ2BSY1_WHRID = value;
            }
        }
        
        /// <summary>
        /// The maintenance time is held as text of up to 18 characters, not as a DateTime value.
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZ2BSY1_WHSJ", CtrlName = "datWHSJ", Type = BraraRia.N_MODEL.Page.FieldType.DateTime, DbTitle = "维护时间", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 18)]
        public string MaintainTime {
            get {
                return this._XLXSBJDYZZ2BSY1_WHSJ;
            }
            set {
                this._XLXSBJDYZZ2BSY1_WHSJ = value;
            }
        }
    }
}
