/*
 * Maps rows of XLXSBJDYZZ8 in DBERP, each linking a table ID (JGBID), a factor ID (YZID) and a
 * payment-term text (FKQXNR) to a factor value. The single-row select left-joins XLXSTZYZ on the
 * factor ID, restricted to its 'BJD' rows, to pull in XLXSTZYZ_JJFS, which no write statement
 * touches. The update changes the term and maintenance columns and finds the row by the table ID
 * plus the term held in OLD_XLXSBJDYZZ8_FKQXNR, leaving the factor ID and factor value as they
 * are. The insert text is a select with the condition 1 <> 1, which returns no row and writes
 * nothing.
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
    /// <summary>
    /// Every statement reads XLXSBJDYZZ8; the list query shows a null payment term as one
    /// space.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDYZZ8", Umid = 100860039, IsWorkFlow = false, IsAttach = false, UseWhr = false, QuerySelSql = "select XLXSBJDYZZ8_JGBID, XLXSBJDYZZ8_YZID, isnull(XLXSBJDYZZ8_FKQXNR,' ') as XLXSBJDYZZ8_FKQXNR, XLXSBJDYZZ8_YZZ, XLXSBJDYZZ8_WHR, XLXSBJDYZZ8_WHRID, XLXSBJDYZZ8_WHSJ \r\n from XLXSBJDYZZ8 \r\n where 1=1 ", EntitySelSql = " select XLXSBJDYZZ8_JGBID, XLXSBJDYZZ8_YZID, XLXSTZYZ_JJFS, XLXSBJDYZZ8_FKQXNR, \r\n XLXSBJDYZZ8_YZZ, XLXSBJDYZZ8_WHR, XLXSBJDYZZ8_WHRID, XLXSBJDYZZ8_WHSJ \r\n from XLXSBJDYZZ8 left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZ8_YZID and XLXSTZYZ_MXBH='BJD' \r\n where XLXSBJDYZZ8_JGBID =:XLXSBJDYZZ8_JGBID and XLXSBJDYZZ8_YZID =:XLXSBJDYZZ8_YZID and XLXSBJDYZZ8_FKQXNR=:XLXSBJDYZZ8_FKQXNR", UpdateSql = " update XLXSBJDYZZ8 \r\n set XLXSBJDYZZ8_JGBID = :XLXSBJDYZZ8_JGBID, XLXSBJDYZZ8_FKQXNR=:XLXSBJDYZZ8_FKQXNR,  XLXSBJDYZZ8_WHR= :XLXSBJDYZZ8_WHR, XLXSBJDYZZ8_WHRID = :XLXSBJDYZZ8_WHRID, XLXSBJDYZZ8_WHSJ=:XLXSBJDYZZ8_WHSJ \r\n where XLXSBJDYZZ8_JGBID =:XLXSBJDYZZ8_JGBID and XLXSBJDYZZ8_FKQXNR=:OLD_XLXSBJDYZZ8_FKQXNR ", InsertSql = " select XLXSBJDYZZ8_JGBID from XLXSBJDYZZ8 where 1 <> 1 ", DeleteSql = " delete from XLXSBJDYZZ8 where XLXSBJDYZZ8_JGBID =:XLXSBJDYZZ8_JGBID and XLXSBJDYZZ8_FKQXNR=isnull(:XLXSBJDYZZ8_FKQXNR,' ') ")]

    public class PaymentTermPriceEntity : EntityManager
    {
        /// <summary>
        /// There is one string field per mapped property. XLXSTZYZ_JJFS and the two OLD fields
        /// belong to no column of XLXSBJDYZZ8.
        /// </summary>
        private string _XLXSBJDYZZ8_JGBID;
        private string _XLXSBJDYZZ8_YZID;
        private string _OLD_XLXSBJDYZZ8_YZID;
        private string _XLXSBJDYZZ8_FKQXNR;
        private string _OLD_XLXSBJDYZZ8_FKQXNR;
        private string _XLXSTZYZ_JJFS;
        private string _XLXSBJDYZZ8_YZZ;
        private string _XLXSBJDYZZ8_WHR;
        private string _XLXSBJDYZZ8_WHRID;
        private string _XLXSBJDYZZ8_WHSJ;

        /// <summary>
        /// This is the required key of at most 8 characters. The update binds the same parameter in
        /// both its SET and its WHERE, so an update cannot move a row to another table ID.
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZ8_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表编号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 8)]
        public string XLXSBJDYZZ8_JGBID
        {
            get { return _XLXSBJDYZZ8_JGBID; }
            set { _XLXSBJDYZZ8_JGBID = value; }
        }

        /// <summary>
        /// This is part of the single-row lookup, but the update neither sets nor filters on it,
        /// and the delete ignores it.
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZ8_YZID", CtrlName = "cbxYZID", DbTitle = "调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 10)]
        public string XLXSBJDYZZ8_YZID
        {
            get { return _XLXSBJDYZZ8_YZID; }
            set { _XLXSBJDYZZ8_YZID = value; }
        }

        [ColumnMap(DbField = "OLD_XLXSBJDYZZ8_YZID", CtrlName = "txtOLD_YZID", DbTitle = "原调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string OLD_XLXSBJDYZZ8_YZID
        {
            get { return _OLD_XLXSBJDYZZ8_YZID; }
            set { _OLD_XLXSBJDYZZ8_YZID = value; }
        }

        /// <summary>
        /// This is the third part of the lookup. It defaults to one space, the same value the
        /// delete substitutes for a null parameter, so an unfilled term and a blank one delete
        /// alike.
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZ8_FKQXNR", CtrlName = "txtFKQXNR", DbTitle = "付款期限", Type = FieldType.String, DefaultValue = " ", IsAllowNull = true, IsKey = true, Length = 250)]
        public string XLXSBJDYZZ8_FKQXNR
        {
            get { return _XLXSBJDYZZ8_FKQXNR; }
            set { _XLXSBJDYZZ8_FKQXNR = value; }
        }

        /// <summary>
        /// Holds the payment term the row had when loaded, so the update can still find the row
        /// after the term is edited; it takes a term as long as the term itself (250).
        /// </summary>
        [ColumnMap(DbField = "OLD_XLXSBJDYZZ8_FKQXNR", CtrlName = "txtOLD_FKQXNR", DbTitle = "原付款期限内容", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]
        public string OLD_XLXSBJDYZZ8_FKQXNR
        {
            get { return _OLD_XLXSBJDYZZ8_FKQXNR; }
            set { _OLD_XLXSBJDYZZ8_FKQXNR = value; }
        }

        /// <summary>
        /// This comes only from the joined XLXSTZYZ row and is null when no 'BJD' row matches the
        /// factor ID.
        /// </summary>
        [ColumnMap(DbField = "XLXSTZYZ_JJFS", CtrlName = "cbxJJFS", DbTitle = "调价方式", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2)]
        public string XLXSTZYZ_JJFS
        {
            get { return _XLXSTZYZ_JJFS; }
            set { _XLXSTZYZ_JJFS = value; }
        }

        /// <summary>
        /// This is the numeric factor value, defaulting to 0. None of the write statements here
        /// changes it.
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZ8_YZZ", CtrlName = "txtYZZ", Type = FieldType.Number, DbTitle = "因子值", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
        public string XLXSBJDYZZ8_YZZ
        {
            get { return _XLXSBJDYZZ8_YZZ; }
            set { _XLXSBJDYZZ8_YZZ = value; }
        }

        [ColumnMap(DbField = "XLXSBJDYZZ8_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
        public string XLXSBJDYZZ8_WHR
        {
            get { return _XLXSBJDYZZ8_WHR; }
            set { _XLXSBJDYZZ8_WHR = value; }
        }

        [ColumnMap(DbField = "XLXSBJDYZZ8_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZ8_WHRID
        {
            get { return _XLXSBJDYZZ8_WHRID; }
            set { _XLXSBJDYZZ8_WHRID = value; }
        }

        /// <summary>
        /// This is typed DateTime on the form but stored as a string of at most 10 characters.
        /// </summary>
        [ColumnMap(DbField = "XLXSBJDYZZ8_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string XLXSBJDYZZ8_WHSJ
        {
            get { return _XLXSBJDYZZ8_WHSJ; }
            set { _XLXSBJDYZZ8_WHSJ = value; }
        }
    }

}
