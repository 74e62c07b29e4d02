/*
 * Maps one row of table XLXSBJPZ in database DBERP to two string properties, each tied by a
 * ColumnMap attribute to a column and a form control, while the table attribute's select reads
 * both columns for one MDID.
 */
using System;
using System.Linq;
using BraraRia.N_MODEL.Page;
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// The select filters on the :XLXSBJPZ_MDID bind parameter, which matches the name of the key
    /// column and property.
    /// </summary>
    [TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJPZ",Umid = 100860062, IsWorkFlow = false, UseWhr = false, EntitySelSql = " select XLXSBJPZ_MDID,XLXSBJPZ_XMMCTSCZ from XLXSBJPZ where XLXSBJPZ_MDID=:XLXSBJPZ_MDID")]
    public class XMMCTSCZEntity : EntityManager
    {
        private string _XLXSBJPZ_MDID;
        /// <summary>
        /// This is the key column, declared as a number of length 9 with default 0, but the
        /// property holds it as a string.
        /// </summary>
        [ColumnMap(DbField = "XLXSBJPZ_MDID", CtrlName = "txtMDID", Type = FieldType.Number, DbTitle = "MDID", DefaultValue = "0", IsAllowNull = true, IsKey = true, Length = 9)]
        public string XLXSBJPZ_MDID
        {
            get { return _XLXSBJPZ_MDID; }
            set { _XLXSBJPZ_MDID = value; }
        }
        private string _XLXSBJPZ_XMMCTSCZ;
        /// <summary>
        /// This column may be null, holds up to 4000 characters and defaults to an empty string.
        /// </summary>
        [ColumnMap(DbField ="XLXSBJPZ_XMMCTSCZ", CtrlName ="txtTSCZ", Type =FieldType.String,DbTitle ="项目名称特殊词组",DefaultValue ="",IsAllowNull =true,IsKey =false,Length =4000)]
        public string XLXSBJPZ_XMMCTSCZ
        {
            get { return _XLXSBJPZ_XMMCTSCZ; }
            set { _XLXSBJPZ_XMMCTSCZ = value; }
        }


        public XMMCTSCZEntity()
        {

        }
    }
}
