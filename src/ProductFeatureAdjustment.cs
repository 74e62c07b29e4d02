/*
 * Maps rows of table XLXSJGBYZZC, which tie a price-table ID and a product feature to an
 * adjustment factor ID, onto an EntityManager entity. Loading a single row matches all three IDs,
 * while update and delete match only the price table and the feature, so they touch every factor
 * row that shares that pair. The insert statement is a select whose condition is never true, so it
 * writes and returns nothing. The factor value YZZ appears in the list query, but no property here
 * maps it.
 */
using BraraRia.N_MODEL.Common;
using BraraRia.N_MODEL.Engin;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Public;
using BraraRia.N_MODEL.WorkFlow;
using System;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Update keeps the price-table ID as it was, because it sets the column to the value it
    /// matches on. It renames the feature by locating rows through OLD_XLXSJGBYZZC_CPTX: with CPTX
    /// 'B' and OLD 'A', that price table's rows whose feature is 'A' become 'B'.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSJGBYZZC", Umid = 100860166, IsWorkFlow = false, IsAttach = false, UseWhr = false,
 QuerySelSql = @"select XLXSJGBYZZC_JGBID, XLXSJGBYZZC_CPTX, 
 XLXSJGBYZZC_YZID, XLXSJGBYZZC_YZZ, XLXSJGBYZZC_WHR, XLXSJGBYZZC_WHRID, XLXSJGBYZZC_WHSJ 
 from XLXSJGBYZZC 
 where 1=1 ",
EntitySelSql = @" select XLXSJGBYZZC_JGBID,XLXSJGBYZZC_CPTX,XLXSJGBYZZC_YZID, 
 XLXSJGBYZZC_WHR,XLXSJGBYZZC_WHRID,XLXSJGBYZZC_WHSJ 
 from XLXSJGBYZZC 
 where XLXSJGBYZZC_JGBID=:XLXSJGBYZZC_JGBID and XLXSJGBYZZC_CPTX =:XLXSJGBYZZC_CPTX    and XLXSJGBYZZC_YZID=:XLXSJGBYZZC_YZID",
UpdateSql = @" update XLXSJGBYZZC  set XLXSJGBYZZC_JGBID = :XLXSJGBYZZC_JGBID,  XLXSJGBYZZC_CPTX=:XLXSJGBYZZC_CPTX,   XLXSJGBYZZC_WHR=:XLXSJGBYZZC_WHR, XLXSJGBYZZC_WHRID=:XLXSJGBYZZC_WHRID, XLXSJGBYZZC_WHSJ=:XLXSJGBYZZC_WHSJ  where XLXSJGBYZZC_JGBID =:XLXSJGBYZZC_JGBID  and XLXSJGBYZZC_CPTX =:OLD_XLXSJGBYZZC_CPTX  ",
InsertSql = @" select XLXSJGBYZZC_JGBID from XLXSJGBYZZC where 1 <> 1 ",
DeleteSql = @" delete from XLXSJGBYZZC where XLXSJGBYZZC_JGBID =:XLXSJGBYZZC_JGBID  and XLXSJGBYZZC_CPTX=:XLXSJGBYZZC_CPTX "
 )]
    public class ProductFeatureAdjustment : EntityManager
    {
        #region*****Entity Props*****
        #region XLXSJGBYZZC_JGBID
        /// <summary>
        /// Not declared a key, yet every statement that addresses rows filters on it, and it must
        /// not be null.
        /// </summary>
        private string _XLXSJGBYZZC_JGBID;
        [ColumnMapAttribute(DbField = "XLXSJGBYZZC_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 8)]
        public string XLXSJGBYZZC_JGBID
        {
            get
            {
                return _XLXSJGBYZZC_JGBID;
            }
            set
            {
                _XLXSJGBYZZC_JGBID = value;
            }
        }
        #endregion
        #region XLXSJGBYZZC_CPTX
        /// <summary>
        /// Declared a key; update takes the new value from here and the old value from the next
        /// property.
        /// </summary>
        private string _XLXSJGBYZZC_CPTX;
        [ColumnMapAttribute(DbField = "XLXSJGBYZZC_CPTX", CtrlName = "cbxCPTX", DbTitle = "产品特性", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 50)]
        public string XLXSJGBYZZC_CPTX
        {
            get
            {
                return _XLXSJGBYZZC_CPTX;
            }
            set
            {
                _XLXSJGBYZZC_CPTX = value;
            }
        }
        #endregion
        #region OLD_XLXSJGBYZZC_CPTX
        /// <summary>
        /// Must hold the feature as it was loaded before editing. If it is null, the update's
        /// comparison with null matches no row and nothing is saved. It is hidden from printing.
        /// </summary>
        private string _OLD_XLXSJGBYZZC_CPTX;
        [ColumnMapAttribute(DbField = "OLD_XLXSJGBYZZC_CPTX", CtrlName = "txtOLD_CPTX", DbTitle = "原产品特性", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 50, PrintVisible = false)]
        public string OLD_XLXSJGBYZZC_CPTX
        {
            get
            {
                return _OLD_XLXSJGBYZZC_CPTX;
            }
            set
            {
                _OLD_XLXSJGBYZZC_CPTX = value;
            }
        }
        #endregion
        #region XLXSJGBYZZC_YZID
        /// <summary>
        /// Declared a key and used when loading one row, but update neither sets nor matches it, so
        /// a changed factor ID is not saved.
        /// </summary>
        private string _XLXSJGBYZZC_YZID;
        [ColumnMapAttribute(DbField = "XLXSJGBYZZC_YZID", CtrlName = "txtYZID", DbTitle = "调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 10)]
        public string XLXSJGBYZZC_YZID
        {
            get
            {
                return _XLXSJGBYZZC_YZID;
            }
            set
            {
                _XLXSJGBYZZC_YZID = value;
            }
        }
        #endregion
        #region XLXSJGBYZZC_WHR
        private string _XLXSJGBYZZC_WHR;
        [ColumnMapAttribute(DbField = "XLXSJGBYZZC_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSJGBYZZC_WHR
        {
            get
            {
                return _XLXSJGBYZZC_WHR;
            }
            set
            {
                _XLXSJGBYZZC_WHR = value;
            }
        }
        #endregion
        #region XLXSJGBYZZC_WHRID
        private string _XLXSJGBYZZC_WHRID;
        [ColumnMapAttribute(DbField = "XLXSJGBYZZC_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSJGBYZZC_WHRID
        {
            get
            {
                return _XLXSJGBYZZC_WHRID;
            }
            set
            {
                _XLXSJGBYZZC_WHRID = value;
            }
        }
        #endregion
        #region XLXSJGBYZZC_WHSJ
        /// <summary>
        /// Kept as a string of up to 10 characters though typed DateTime; insert writes nothing, so
        /// only update stores it, together with the maintainer name and ID.
        /// </summary>
        private string _XLXSJGBYZZC_WHSJ;
        [ColumnMapAttribute(DbField = "XLXSJGBYZZC_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSJGBYZZC_WHSJ
        {
            get
            {
                return _XLXSJGBYZZC_WHSJ;
            }
            set
            {
                _XLXSJGBYZZC_WHSJ = value;
            }
        }
        #endregion
        #endregion
    }
}
