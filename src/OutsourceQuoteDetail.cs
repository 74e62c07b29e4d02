/*
 * Reads and writes rows of the XLWBBJDNR table. Each row is keyed by a quote ID, a table ID and an
 * import row number, and carries sixty free-text columns whose values live in a field store
 * reached through GetField and SetField. A caller first sets the quote and table IDs through BJDID
 * and TableNumber, which fill two private fields. SetQuerySql then loads every row for that pair
 * in import-row order, while the update and delete statements match a single row by also naming
 * the import row number. Before an insert or update, Inserting and Updating copy the two private
 * IDs into the key fields, so the private values decide which quote and table a row is written
 * under.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.Odbc;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_PUBLIC;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Binds the class to table XLWBBJDNR in the DBERP database, with every optional flag turned
    /// off; the per-column metadata (column name, type, length, key and nullability) sits on each
    /// DataMemberAttribute below.
    /// </summary>
    [EntityTypeAttribute(Db = "DBERP", Table = "XLWBBJDNR", IsWf = false, IsWhr = false, WhrPrefix = "XLWBBJDNR", IsAttach = false)]
    public class OutsourceQuoteDetail : EntityObject
    {
        #region ====定义变量====
        /// <summary>
        /// Holds the table ID that SetQuerySql, SetUpdateSql and SetDeleteSql bind as
        /// :XLWBBJDNR_WBBJDID, and that Inserting and Updating copy into the XLWBBJDNR_WBBJDID
        /// field; it is stored apart from that field, so the two can hold different values until
        /// one of those methods runs.
        /// </summary>
        private string _WBBJDID;
        /// <summary>
        /// Holds the quote ID, with the same role as _WBBJDID: it is bound as a 20-character Char
        /// parameter by the query, update and delete builders, and copied into XLWBBJDNR_BJDID
        /// before inserts and updates.
        /// </summary>
        private string _BJDID;       //报价单号
        private string _DRHH;        //导入行号
        #endregion

        #region ====自定义属性====
        [System.Web.Script.Serialization.ScriptIgnore]//不序列化原始单据ID
        public string TableNumber
        {
            // TableNumber is how a caller chooses the table: the query, update and delete
            // statements all bind _WBBJDID, not the XLWBBJDNR_WBBJDID property, so it has to be
            // set before any of them is built.
            get { return _WBBJDID; }
            // Setting this leaves XLWBBJDNR_WBBJDID unchanged; the value only crosses into the key
            // field when Inserting or Updating runs.
            set { _WBBJDID = value; }
        }
        [System.Web.Script.Serialization.ScriptIgnore]//不序列化原始单据ID
        public string BJDID
        {
            // Returns _BJDID exactly as set, with no Trim, unlike XLWBBJDNR_BJDID; a quote ID with
            // trailing spaces set here reaches AddParam unchanged.
            get { return _BJDID; }
            set { _BJDID = value; }
        }
        [System.Web.Script.Serialization.ScriptIgnore]//不序列化原始单据ID
        public string ImportRowNumber
        {
            get { return _DRHH; }
            set { _DRHH = value; }
        }
        #endregion
        #region ====字段对应属性====
        //报价单号
        [DataMemberAttribute(DbField = "XLWBBJDNR_BJDID",
            DbTitle = "报价单号", IsKey = true,
            DbType = DbColumnType.Char, Len = 20,
            IsNullable = false, DefValue = "",
            CtlName = "txtXLWBBJDNR_BJDID", CtlType = FieldType.String)]
        public string XLWBBJDNR_BJDID
        {
            // Trim strips the padding a fixed-width Char(20) column can carry, so a stored quote
            // ID "Q1" followed by 18 spaces reads back as "Q1"; ToString turns whatever GetField
            // holds into text first.
            get { return GetField("XLWBBJDNR_BJDID").ToString().Trim(); }
            // The value is stored as given, and trimming happens only on read, so "Q1 " set here
            // reads back as "Q1" while the field store keeps the trailing space.
            set { SetField("XLWBBJDNR_BJDID", value); }
        }
        //表间号
        [DataMemberAttribute(DbField = "XLWBBJDNR_WBBJDID",
            DbTitle = "表号", IsKey = true,
            DbType = DbColumnType.Char, Len = 10,
            IsNullable = false, DefValue = "",
            CtlName = "txtXLWBBJDNR_WBBJDID", CtlType = FieldType.String)]
        public string XLWBBJDNR_WBBJDID
        {
            // Like the quote ID, this key field is overwritten from _WBBJDID by Inserting and
            // Updating, so a value assigned here is replaced before base.Inserting or
            // base.Updating runs; SetQuerySql does not read it at all.
            get { return GetField("XLWBBJDNR_WBBJDID").ToString().Trim(); }
            set { SetField("XLWBBJDNR_WBBJDID", value); }
        }
        //导入行号
        [DataMemberAttribute(DbField = "XLWBBJDNR_DRHH",
            DbTitle = "导入行号", IsKey = true,
            DbType = DbColumnType.Number, Len = 0,
            IsNullable = false, DefValue = "0",
            CtlName = "txtXLWBBJDNR_DRHH", CtlType = FieldType.Number)]
        public string XLWBBJDNR_DRHH
        {
            // The import row number is declared as a Number column but exposed as text, so a
            // stored 3 reads back as "3" and its DefValue is the string "0". No AddParam call in
            // this class binds :XLWBBJDNR_DRHH; that placeholder carries the same name as this
            // property's DbField.
            get { return GetField("XLWBBJDNR_DRHH").ToString().Trim(); }
            // Any string is accepted here without a check, so it is the caller who must keep it to
            // digits, such as "12", for the Number column it maps to.
            set { SetField("XLWBBJDNR_DRHH", value); }
        }
        //栏目01
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR01",
           DbTitle = "栏目01", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR01", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR01
        {
            // First of the sixty free-text columns. Columns 01 through 24 are nullable Char(250)
            // with an empty default, and every getter trims the same way as the keys, so a value
            // made only of spaces reads back as an empty string.
            get { return GetField("XLWBBJDNR_LMNR01").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR01", value); }
        }
        //栏目02
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR02",
           DbTitle = "栏目02", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR02", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR02
        {
            get { return GetField("XLWBBJDNR_LMNR02").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR02", value); }
        }
        //栏目03
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR03",
           DbTitle = "栏目03", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR03", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR03
        {
            get { return GetField("XLWBBJDNR_LMNR03").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR03", value); }
        }
        //栏目04
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR04",
           DbTitle = "栏目04", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR04", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR04
        {
            get { return GetField("XLWBBJDNR_LMNR04").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR04", value); }
        }
        //栏目05
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR05",
           DbTitle = "栏目05", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR05", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR05
        {
            get { return GetField("XLWBBJDNR_LMNR05").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR05", value); }
        }
        //栏目06
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR06",
           DbTitle = "栏目06", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR06", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR06
        {
            get { return GetField("XLWBBJDNR_LMNR06").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR06", value); }
        }
        //栏目07
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR07",
           DbTitle = "栏目07", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR07", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR07
        {
            get { return GetField("XLWBBJDNR_LMNR07").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR07", value); }
        }
        //栏目08
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR08",
           DbTitle = "栏目08", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR08", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR08
        {
            get { return GetField("XLWBBJDNR_LMNR08").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR08", value); }
        }
        //栏目09
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR09",
           DbTitle = "栏目09", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR09", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR09
        {
            get { return GetField("XLWBBJDNR_LMNR09").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR09", value); }
        }
        //栏目10
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR10",
           DbTitle = "栏目10", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR10", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR10
        {
            // This column closes the first group of ten in the lists of SetQuerySql, SetInsertSql
            // and SetUpdateSql. Adding or removing a column means editing each of those three
            // lists together with a property whose DbField matches.
            get { return GetField("XLWBBJDNR_LMNR10").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR10", value); }
        }
        //栏目11
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR11",
           DbTitle = "栏目11", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR11", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR11
        {
            get { return GetField("XLWBBJDNR_LMNR11").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR11", value); }
        }
        //栏目12
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR12",
           DbTitle = "栏目12", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR12", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR12
        {
            get { return GetField("XLWBBJDNR_LMNR12").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR12", value); }
        }
        //栏目13
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR13",
           DbTitle = "栏目13", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR13", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR13
        {
            get { return GetField("XLWBBJDNR_LMNR13").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR13", value); }
        }
        //栏目14
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR14",
           DbTitle = "栏目14", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR14", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR14
        {
            get { return GetField("XLWBBJDNR_LMNR14").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR14", value); }
        }
        //栏目15
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR15",
           DbTitle = "栏目15", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR15", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR15
        {
            get { return GetField("XLWBBJDNR_LMNR15").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR15", value); }
        }
        //栏目16
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR16",
           DbTitle = "栏目16", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR16", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR16
        {
            get { return GetField("XLWBBJDNR_LMNR16").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR16", value); }
        }
        //栏目17
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR17",
           DbTitle = "栏目17", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR17", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR17
        {
            get { return GetField("XLWBBJDNR_LMNR17").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR17", value); }
        }
        //栏目18
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR18",
           DbTitle = "栏目18", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR18", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR18
        {
            get { return GetField("XLWBBJDNR_LMNR18").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR18", value); }
        }
        //栏目19
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR19",
           DbTitle = "栏目19", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR19", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR19
        {
            get { return GetField("XLWBBJDNR_LMNR19").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR19", value); }
        }
        //栏目20
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR20",
           DbTitle = "栏目20", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR20", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR20
        {
            get { return GetField("XLWBBJDNR_LMNR20").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR20", value); }
        }
        //栏目21
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR21",
           DbTitle = "栏目21", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR21", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR21
        {
            get { return GetField("XLWBBJDNR_LMNR21").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR21", value); }
        }
        //栏目22
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR22",
           DbTitle = "栏目22", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR22", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR22
        {
            get { return GetField("XLWBBJDNR_LMNR22").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR22", value); }
        }
        //栏目23
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR23",
           DbTitle = "栏目23", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR23", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR23
        {
            get { return GetField("XLWBBJDNR_LMNR23").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR23", value); }
        }
        //栏目24
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR24",
           DbTitle = "栏目24", IsKey = false,
           DbType = DbColumnType.Char, Len = 250,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR24", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR24
        {
            // Last of the 250-character columns; from column 25 onward Len drops to 60.
            get { return GetField("XLWBBJDNR_LMNR24").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR24", value); }
        }
        //栏目25
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR25",
           DbTitle = "栏目25", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR25", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR25
        {
            // Len is 60 here and through column 60, against 250 for columns 01 to 24, so text
            // copied from the first range into this one should not be expected to fit if it is
            // longer than 60 characters.
            get { return GetField("XLWBBJDNR_LMNR25").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR25", value); }
        }
        //栏目26
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR26",
           DbTitle = "栏目26", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR26", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR26
        {
            get { return GetField("XLWBBJDNR_LMNR26").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR26", value); }
        }
        //栏目27
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR27",
           DbTitle = "栏目27", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR27", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR27
        {
            get { return GetField("XLWBBJDNR_LMNR27").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR27", value); }
        }
        //栏目28
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR28",
           DbTitle = "栏目28", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR28", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR28
        {
            get { return GetField("XLWBBJDNR_LMNR28").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR28", value); }
        }
        //栏目29
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR29",
           DbTitle = "栏目29", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR29", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR29
        {
            get { return GetField("XLWBBJDNR_LMNR29").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR29", value); }
        }
        //栏目30
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR30",
           DbTitle = "栏目30", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR30", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR30
        {
            get { return GetField("XLWBBJDNR_LMNR30").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR30", value); }
        }
        //栏目31
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR31",
           DbTitle = "栏目31", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR31", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR31
        {
            get { return GetField("XLWBBJDNR_LMNR31").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR31", value); }
        }
        //栏目32
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR32",
           DbTitle = "栏目32", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR32", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR32
        {
            get { return GetField("XLWBBJDNR_LMNR32").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR32", value); }
        }
        //栏目33
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR33",
           DbTitle = "栏目33", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR33", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR33
        {
            get { return GetField("XLWBBJDNR_LMNR33").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR33", value); }
        }
        //栏目34
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR34",
           DbTitle = "栏目34", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR34", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR34
        {
            get { return GetField("XLWBBJDNR_LMNR34").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR34", value); }
        }
        //栏目35
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR35",
           DbTitle = "栏目35", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR35", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR35
        {
            get { return GetField("XLWBBJDNR_LMNR35").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR35", value); }
        }
        //栏目36
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR36",
           DbTitle = "栏目36", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR36", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR36
        {
            get { return GetField("XLWBBJDNR_LMNR36").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR36", value); }
        }
        //栏目37
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR37",
           DbTitle = "栏目37", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR37", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR37
        {
            get { return GetField("XLWBBJDNR_LMNR37").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR37", value); }
        }
        //栏目38
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR38",
           DbTitle = "栏目38", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR38", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR38
        {
            get { return GetField("XLWBBJDNR_LMNR38").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR38", value); }
        }
        //栏目39
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR39",
           DbTitle = "栏目39", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR39", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR39
        {
            get { return GetField("XLWBBJDNR_LMNR39").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR39", value); }
        }
        //栏目40
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR40",
           DbTitle = "栏目40", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR40", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR40
        {
            get { return GetField("XLWBBJDNR_LMNR40").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR40", value); }
        }
        //栏目41
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR41",
           DbTitle = "栏目41", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR41", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR41
        {
            get { return GetField("XLWBBJDNR_LMNR41").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR41", value); }
        }
        //栏目42
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR42",
           DbTitle = "栏目42", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR42", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR42
        {
            get { return GetField("XLWBBJDNR_LMNR42").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR42", value); }
        }
        //栏目43
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR43",
           DbTitle = "栏目43", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR43", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR43
        {
            get { return GetField("XLWBBJDNR_LMNR43").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR43", value); }
        }
        //栏目44
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR44",
           DbTitle = "栏目44", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR44", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR44
        {
            get { return GetField("XLWBBJDNR_LMNR44").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR44", value); }
        }
        //栏目45
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR45",
           DbTitle = "栏目45", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR45", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR45
        {
            get { return GetField("XLWBBJDNR_LMNR45").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR45", value); }
        }
        //栏目46
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR46",
           DbTitle = "栏目46", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR46", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR46
        {
            get { return GetField("XLWBBJDNR_LMNR46").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR46", value); }
        }
        //栏目47
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR47",
           DbTitle = "栏目47", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR47", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR47
        {
            get { return GetField("XLWBBJDNR_LMNR47").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR47", value); }
        }
        //栏目48
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR48",
           DbTitle = "栏目48", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR48", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR48
        {
            get { return GetField("XLWBBJDNR_LMNR48").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR48", value); }
        }
        //栏目49
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR49",
           DbTitle = "栏目49", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR49", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR49
        {
            get { return GetField("XLWBBJDNR_LMNR49").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR49", value); }
        }
        //栏目50
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR50",
           DbTitle = "栏目50", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR50", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR50
        {
            get { return GetField("XLWBBJDNR_LMNR50").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR50", value); }
        }
        //栏目51
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR51",
           DbTitle = "栏目51", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR51", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR51
        {
            get { return GetField("XLWBBJDNR_LMNR51").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR51", value); }
        }
        //栏目52
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR52",
           DbTitle = "栏目52", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR52", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR52
        {
            get { return GetField("XLWBBJDNR_LMNR52").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR52", value); }
        }
        //栏目53
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR53",
           DbTitle = "栏目53", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR53", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR53
        {
            get { return GetField("XLWBBJDNR_LMNR53").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR53", value); }
        }
        //栏目54
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR54",
           DbTitle = "栏目54", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR54", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR54
        {
            get { return GetField("XLWBBJDNR_LMNR54").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR54", value); }
        }
        //栏目55
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR55",
           DbTitle = "栏目55", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR55", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR55
        {
            get { return GetField("XLWBBJDNR_LMNR55").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR55", value); }
        }
        //栏目56
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR56",
           DbTitle = "栏目56", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR56", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR56
        {
            get { return GetField("XLWBBJDNR_LMNR56").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR56", value); }
        }
        //栏目57
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR57",
           DbTitle = "栏目57", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR57", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR57
        {
            get { return GetField("XLWBBJDNR_LMNR57").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR57", value); }
        }
        //栏目58
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR58",
           DbTitle = "栏目58", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR58", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR58
        {
            get { return GetField("XLWBBJDNR_LMNR58").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR58", value); }
        }
        //栏目59
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR59",
           DbTitle = "栏目59", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR59", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR59
        {
            get { return GetField("XLWBBJDNR_LMNR59").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR59", value); }
        }
        //栏目60
        [DataMemberAttribute(DbField = "XLWBBJDNR_LMNR60",
           DbTitle = "栏目60", IsKey = false,
           DbType = DbColumnType.Char, Len = 60,
           IsNullable = true, DefValue = "",
           CtlName = "txtXLWBBJDNR_LMNR60", CtlType = FieldType.String)]
        public string XLWBBJDNR_LMNR60
        {
            // The sixtieth column ends every column list: in SetQuerySql and SetUpdateSql its
            // entry is the only one with no trailing comma, and in SetInsertSql a closing
            // parenthesis follows it in both the column list and the values list.
            get { return GetField("XLWBBJDNR_LMNR60").ToString().Trim(); }
            set { SetField("XLWBBJDNR_LMNR60", value); }
        }
        #endregion
        #region ====重写方法[SetQuerySqlByKey,SetQuerySql,SetInsertSql,SetUpdateSql,SetDeleteSql,Inserting,Updating,Deleted]====
        /// <summary>
        /// Adds nothing to the base statement, so a lookup by key is left entirely to EntityObject,
        /// unlike the list query below, which binds the private IDs itself.
        /// </summary>
        public override SqlBuilder SetQuerySqlByKey()
        {
            return base.SetQuerySqlByKey();
        }
        public override SqlBuilder SetQuerySql()
        {
            // Builds a query for every row of one quote and one table rather than for a single
            // row: with _BJDID "Q1" and _WBBJDID "T1" it returns every import row for that pair.
            // The text below is appended to whatever base.SetQuerySql returns.
            SqlBuilder sql = base.SetQuerySql();
            // The three key columns come first, then all sixty content columns in order, each
            // named exactly as the DbField of its property.
            sql.Add(" select XLWBBJDNR_BJDID,XLWBBJDNR_WBBJDID,XLWBBJDNR_DRHH,");
            // The content columns follow in six lines of ten, the same grouping the insert and
            // update builders use, so counting ten per line shows up a name that is missing or
            // repeated.
            sql.Add(" XLWBBJDNR_LMNR01,XLWBBJDNR_LMNR02,XLWBBJDNR_LMNR03,XLWBBJDNR_LMNR04,XLWBBJDNR_LMNR05,XLWBBJDNR_LMNR06,XLWBBJDNR_LMNR07,XLWBBJDNR_LMNR08,XLWBBJDNR_LMNR09,XLWBBJDNR_LMNR10,");
            sql.Add(" XLWBBJDNR_LMNR11,XLWBBJDNR_LMNR12,XLWBBJDNR_LMNR13,XLWBBJDNR_LMNR14,XLWBBJDNR_LMNR15,XLWBBJDNR_LMNR16,XLWBBJDNR_LMNR17,XLWBBJDNR_LMNR18,XLWBBJDNR_LMNR19,XLWBBJDNR_LMNR20,");
            sql.Add(" XLWBBJDNR_LMNR21,XLWBBJDNR_LMNR22,XLWBBJDNR_LMNR23,XLWBBJDNR_LMNR24,XLWBBJDNR_LMNR25,XLWBBJDNR_LMNR26,XLWBBJDNR_LMNR27,XLWBBJDNR_LMNR28,XLWBBJDNR_LMNR29,XLWBBJDNR_LMNR30,");
            sql.Add(" XLWBBJDNR_LMNR31,XLWBBJDNR_LMNR32,XLWBBJDNR_LMNR33,XLWBBJDNR_LMNR34,XLWBBJDNR_LMNR35,XLWBBJDNR_LMNR36,XLWBBJDNR_LMNR37,XLWBBJDNR_LMNR38,XLWBBJDNR_LMNR39,XLWBBJDNR_LMNR40,");
            sql.Add(" XLWBBJDNR_LMNR41,XLWBBJDNR_LMNR42,XLWBBJDNR_LMNR43,XLWBBJDNR_LMNR44,XLWBBJDNR_LMNR45,XLWBBJDNR_LMNR46,XLWBBJDNR_LMNR47,XLWBBJDNR_LMNR48,XLWBBJDNR_LMNR49,XLWBBJDNR_LMNR50,");
            sql.Add(" XLWBBJDNR_LMNR51,XLWBBJDNR_LMNR52,XLWBBJDNR_LMNR53,XLWBBJDNR_LMNR54,XLWBBJDNR_LMNR55,XLWBBJDNR_LMNR56,XLWBBJDNR_LMNR57,XLWBBJDNR_LMNR58,XLWBBJDNR_LMNR59,XLWBBJDNR_LMNR60 ");
            // Only this one table is read and nothing is joined, so each result row carries
            // exactly the 63 selected columns.
            sql.Add(" from XLWBBJDNR");
            // Only the quote ID and the table ID filter here; the import row number is left out so
            // that every row of the table comes back.
            sql.Add(" where XLWBBJDNR_BJDID=:XLWBBJDNR_BJDID and XLWBBJDNR_WBBJDID=:XLWBBJDNR_WBBJDID ");
            // Because the column is numeric, import rows 2, 10 and 1 come back in the order 1, 2,
            // 10 rather than in text order, even though the property exposes the number as a
            // string.
            sql.Add(" order by XLWBBJDNR_DRHH "); //按导入行号排序
            // Both parameters read the private fields set through BJDID and TableNumber, not the
            // XLWBBJDNR_ key properties; if neither was set, _BJDID and _WBBJDID are still null
            // when they are bound.
            sql.AddParam("XLWBBJDNR_BJDID", DbColumnType.Char, 20, _BJDID);//报价单号
            // The length 10 here matches the Len of XLWBBJDNR_WBBJDID, just as the length 20 above
            // matches the quote ID column.
            sql.AddParam("XLWBBJDNR_WBBJDID", DbColumnType.Char, 10, _WBBJDID);//表号
            return sql;
        }
        public override SqlBuilder SetInsertSql()
        {
            // Lists all 63 columns, the three keys and the sixty content columns, against 63
            // placeholders named after those columns. No AddParam call appears here, unlike in the
            // query, update and delete builders.
            SqlBuilder sql = base.SetInsertSql();
            sql.Add("insert into XLWBBJDNR(XLWBBJDNR_BJDID,XLWBBJDNR_WBBJDID,XLWBBJDNR_DRHH,");
            sql.Add(" XLWBBJDNR_LMNR01,XLWBBJDNR_LMNR02,XLWBBJDNR_LMNR03,XLWBBJDNR_LMNR04,XLWBBJDNR_LMNR05,XLWBBJDNR_LMNR06,XLWBBJDNR_LMNR07,XLWBBJDNR_LMNR08,XLWBBJDNR_LMNR09,XLWBBJDNR_LMNR10,");
            sql.Add(" XLWBBJDNR_LMNR11,XLWBBJDNR_LMNR12,XLWBBJDNR_LMNR13,XLWBBJDNR_LMNR14,XLWBBJDNR_LMNR15,XLWBBJDNR_LMNR16,XLWBBJDNR_LMNR17,XLWBBJDNR_LMNR18,XLWBBJDNR_LMNR19,XLWBBJDNR_LMNR20,");
            sql.Add(" XLWBBJDNR_LMNR21,XLWBBJDNR_LMNR22,XLWBBJDNR_LMNR23,XLWBBJDNR_LMNR24,XLWBBJDNR_LMNR25,XLWBBJDNR_LMNR26,XLWBBJDNR_LMNR27,XLWBBJDNR_LMNR28,XLWBBJDNR_LMNR29,XLWBBJDNR_LMNR30,");
            sql.Add(" XLWBBJDNR_LMNR31,XLWBBJDNR_LMNR32,XLWBBJDNR_LMNR33,XLWBBJDNR_LMNR34,XLWBBJDNR_LMNR35,XLWBBJDNR_LMNR36,XLWBBJDNR_LMNR37,XLWBBJDNR_LMNR38,XLWBBJDNR_LMNR39,XLWBBJDNR_LMNR40,");
            sql.Add(" XLWBBJDNR_LMNR41,XLWBBJDNR_LMNR42,XLWBBJDNR_LMNR43,XLWBBJDNR_LMNR44,XLWBBJDNR_LMNR45,XLWBBJDNR_LMNR46,XLWBBJDNR_LMNR47,XLWBBJDNR_LMNR48,XLWBBJDNR_LMNR49,XLWBBJDNR_LMNR50,");
            sql.Add(" XLWBBJDNR_LMNR51,XLWBBJDNR_LMNR52,XLWBBJDNR_LMNR53,XLWBBJDNR_LMNR54,XLWBBJDNR_LMNR55,XLWBBJDNR_LMNR56,XLWBBJDNR_LMNR57,XLWBBJDNR_LMNR58,XLWBBJDNR_LMNR59,XLWBBJDNR_LMNR60) ");
            // The values list has to keep the same count and order as the column list above: key
            // columns first, then LMNR01 to LMNR60.
            sql.Add("              values(:XLWBBJDNR_BJDID,:XLWBBJDNR_WBBJDID,:XLWBBJDNR_DRHH,");
            sql.Add(" :XLWBBJDNR_LMNR01,:XLWBBJDNR_LMNR02,:XLWBBJDNR_LMNR03,:XLWBBJDNR_LMNR04,:XLWBBJDNR_LMNR05,:XLWBBJDNR_LMNR06,:XLWBBJDNR_LMNR07,:XLWBBJDNR_LMNR08,:XLWBBJDNR_LMNR09,:XLWBBJDNR_LMNR10,");
            sql.Add(" :XLWBBJDNR_LMNR11,:XLWBBJDNR_LMNR12,:XLWBBJDNR_LMNR13,:XLWBBJDNR_LMNR14,:XLWBBJDNR_LMNR15,:XLWBBJDNR_LMNR16,:XLWBBJDNR_LMNR17,:XLWBBJDNR_LMNR18,:XLWBBJDNR_LMNR19,:XLWBBJDNR_LMNR20,");
            sql.Add(" :XLWBBJDNR_LMNR21,:XLWBBJDNR_LMNR22,:XLWBBJDNR_LMNR23,:XLWBBJDNR_LMNR24,:XLWBBJDNR_LMNR25,:XLWBBJDNR_LMNR26,:XLWBBJDNR_LMNR27,:XLWBBJDNR_LMNR28,:XLWBBJDNR_LMNR29,:XLWBBJDNR_LMNR30,");
            sql.Add(" :XLWBBJDNR_LMNR31,:XLWBBJDNR_LMNR32,:XLWBBJDNR_LMNR33,:XLWBBJDNR_LMNR34,:XLWBBJDNR_LMNR35,:XLWBBJDNR_LMNR36,:XLWBBJDNR_LMNR37,:XLWBBJDNR_LMNR38,:XLWBBJDNR_LMNR39,:XLWBBJDNR_LMNR40,");
            sql.Add(" :XLWBBJDNR_LMNR41,:XLWBBJDNR_LMNR42,:XLWBBJDNR_LMNR43,:XLWBBJDNR_LMNR44,:XLWBBJDNR_LMNR45,:XLWBBJDNR_LMNR46,:XLWBBJDNR_LMNR47,:XLWBBJDNR_LMNR48,:XLWBBJDNR_LMNR49,:XLWBBJDNR_LMNR50,");
            // The last placeholder ends with the closing parenthesis; a new column needs both a
            // name in the column list and a placeholder here, or the two counts no longer match.
            sql.Add(" :XLWBBJDNR_LMNR51,:XLWBBJDNR_LMNR52,:XLWBBJDNR_LMNR53,:XLWBBJDNR_LMNR54,:XLWBBJDNR_LMNR55,:XLWBBJDNR_LMNR56,:XLWBBJDNR_LMNR57,:XLWBBJDNR_LMNR58,:XLWBBJDNR_LMNR59,:XLWBBJDNR_LMNR60) ");
            return sql;
        }
        /// <summary>
        /// Copies the private quote and table IDs into their key fields before calling
        /// base.Inserting, so the IDs written are the ones set through BJDID and TableNumber,
        /// whatever the key properties held. XLWBBJDNR_DRHH is not touched and keeps whatever value
        /// the field store already has.
        /// </summary>
        public override bool Inserting(SqlBuilder sql)
        {
            this.SetField("XLWBBJDNR_BJDID", this._BJDID);//报价单号
            this.SetField("XLWBBJDNR_WBBJDID", this._WBBJDID);//表间号
            // The result of base.Inserting is returned unchanged, so whatever that method reports
            // for the insert goes straight back to the caller.
            return base.Inserting(sql);
        }
        public override SqlBuilder SetUpdateSql()
        {
            // Rewrites all sixty content columns of one row. The three key columns appear only in
            // the where clause, so an update built here never moves a row to a different quote,
            // table or import row number.
            SqlBuilder sql = base.SetUpdateSql();
            sql.Add(" update XLWBBJDNR set ");
            // Every content column is assigned, not only the ones that changed, so a column the
            // caller did not touch is written back with whatever the field store currently holds
            // for it.
            sql.Add("   XLWBBJDNR_LMNR01=:XLWBBJDNR_LMNR01,XLWBBJDNR_LMNR02=:XLWBBJDNR_LMNR02,XLWBBJDNR_LMNR03=:XLWBBJDNR_LMNR03,XLWBBJDNR_LMNR04=:XLWBBJDNR_LMNR04,XLWBBJDNR_LMNR05=:XLWBBJDNR_LMNR05,XLWBBJDNR_LMNR06=:XLWBBJDNR_LMNR06,XLWBBJDNR_LMNR07=:XLWBBJDNR_LMNR07,XLWBBJDNR_LMNR08=:XLWBBJDNR_LMNR08,XLWBBJDNR_LMNR09=:XLWBBJDNR_LMNR09,XLWBBJDNR_LMNR10=:XLWBBJDNR_LMNR10,");
            sql.Add("   XLWBBJDNR_LMNR11=:XLWBBJDNR_LMNR11,XLWBBJDNR_LMNR12=:XLWBBJDNR_LMNR12,XLWBBJDNR_LMNR13=:XLWBBJDNR_LMNR13,XLWBBJDNR_LMNR14=:XLWBBJDNR_LMNR14,XLWBBJDNR_LMNR15=:XLWBBJDNR_LMNR15,XLWBBJDNR_LMNR16=:XLWBBJDNR_LMNR16,XLWBBJDNR_LMNR17=:XLWBBJDNR_LMNR17,XLWBBJDNR_LMNR18=:XLWBBJDNR_LMNR18,XLWBBJDNR_LMNR19=:XLWBBJDNR_LMNR19,XLWBBJDNR_LMNR20=:XLWBBJDNR_LMNR20,");
            sql.Add("   XLWBBJDNR_LMNR21=:XLWBBJDNR_LMNR21,XLWBBJDNR_LMNR22=:XLWBBJDNR_LMNR22,XLWBBJDNR_LMNR23=:XLWBBJDNR_LMNR23,XLWBBJDNR_LMNR24=:XLWBBJDNR_LMNR24,XLWBBJDNR_LMNR25=:XLWBBJDNR_LMNR25,XLWBBJDNR_LMNR26=:XLWBBJDNR_LMNR26,XLWBBJDNR_LMNR27=:XLWBBJDNR_LMNR27,XLWBBJDNR_LMNR28=:XLWBBJDNR_LMNR28,XLWBBJDNR_LMNR29=:XLWBBJDNR_LMNR29,XLWBBJDNR_LMNR30=:XLWBBJDNR_LMNR30,");
            sql.Add("   XLWBBJDNR_LMNR31=:XLWBBJDNR_LMNR31,XLWBBJDNR_LMNR32=:XLWBBJDNR_LMNR32,XLWBBJDNR_LMNR33=:XLWBBJDNR_LMNR33,XLWBBJDNR_LMNR34=:XLWBBJDNR_LMNR34,XLWBBJDNR_LMNR35=:XLWBBJDNR_LMNR35,XLWBBJDNR_LMNR36=:XLWBBJDNR_LMNR36,XLWBBJDNR_LMNR37=:XLWBBJDNR_LMNR37,XLWBBJDNR_LMNR38=:XLWBBJDNR_LMNR38,XLWBBJDNR_LMNR39=:XLWBBJDNR_LMNR39,XLWBBJDNR_LMNR40=:XLWBBJDNR_LMNR40,");
            sql.Add("   XLWBBJDNR_LMNR41=:XLWBBJDNR_LMNR41,XLWBBJDNR_LMNR42=:XLWBBJDNR_LMNR42,XLWBBJDNR_LMNR43=:XLWBBJDNR_LMNR43,XLWBBJDNR_LMNR44=:XLWBBJDNR_LMNR44,XLWBBJDNR_LMNR45=:XLWBBJDNR_LMNR45,XLWBBJDNR_LMNR46=:XLWBBJDNR_LMNR46,XLWBBJDNR_LMNR47=:XLWBBJDNR_LMNR47,XLWBBJDNR_LMNR48=:XLWBBJDNR_LMNR48,XLWBBJDNR_LMNR49=:XLWBBJDNR_LMNR49,XLWBBJDNR_LMNR50=:XLWBBJDNR_LMNR50,");
            sql.Add("   XLWBBJDNR_LMNR51=:XLWBBJDNR_LMNR51,XLWBBJDNR_LMNR52=:XLWBBJDNR_LMNR52,XLWBBJDNR_LMNR53=:XLWBBJDNR_LMNR53,XLWBBJDNR_LMNR54=:XLWBBJDNR_LMNR54,XLWBBJDNR_LMNR55=:XLWBBJDNR_LMNR55,XLWBBJDNR_LMNR56=:XLWBBJDNR_LMNR56,XLWBBJDNR_LMNR57=:XLWBBJDNR_LMNR57,XLWBBJDNR_LMNR58=:XLWBBJDNR_LMNR58,XLWBBJDNR_LMNR59=:XLWBBJDNR_LMNR59,XLWBBJDNR_LMNR60=:XLWBBJDNR_LMNR60 ");
            // The where clause names all three key columns; since those three together form the
            // key, it matches at most one row when the table enforces that key.
            sql.Add(" where XLWBBJDNR_BJDID=:XLWBBJDNR_BJDID");
            sql.Add("   and XLWBBJDNR_WBBJDID=:XLWBBJDNR_WBBJDID");
            // The import row number is the one key not bound below, and its placeholder takes the
            // XLWBBJDNR_DRHH field's name, so the row chosen depends on that field while the other
            // two keys come from the private IDs.
            sql.Add("   and XLWBBJDNR_DRHH=:XLWBBJDNR_DRHH ");
            // The quote and table IDs are bound from _BJDID and _WBBJDID, the same private values
            // that Updating copies into the key fields.
            sql.AddParam("XLWBBJDNR_BJDID", DbColumnType.Char, 20, _BJDID);
            sql.AddParam("XLWBBJDNR_WBBJDID", DbColumnType.Char, 10, _WBBJDID);
            return sql;
        }
        public override SqlBuilder SetDeleteSql()//删除
        {
            // Removes one row identified by all three keys, unlike SetQuerySql, which spans a
            // whole table; clearing every row of a table takes one delete per import row number.
            SqlBuilder sql = base.SetDeleteSql();
            // As in the update, :XLWBBJDNR_DRHH gets no AddParam call below, while the quote and
            // table IDs come from the private fields.
            sql.Add("delete from XLWBBJDNR where XLWBBJDNR_BJDID=:XLWBBJDNR_BJDID and XLWBBJDNR_WBBJDID=:XLWBBJDNR_WBBJDID and XLWBBJDNR_DRHH=:XLWBBJDNR_DRHH");
            // The lengths 20 and 10 repeat those used in the query and update builders; changing
            // the width of a key column has to be done in all three builders and in the matching
            // DataMemberAttribute.
            sql.AddParam("XLWBBJDNR_BJDID", DbColumnType.Char, 20, _BJDID);
            sql.AddParam("XLWBBJDNR_WBBJDID", DbColumnType.Char, 10, _WBBJDID);
            return sql;
        }
        public override bool Updating(SqlBuilder sql)
        {
            // Mirrors Inserting: the private IDs overwrite the key fields before base.Updating
            // runs. Deleted has no such step, so for a delete the key fields keep whatever was
            // last set or loaded, while SetDeleteSql binds the private IDs regardless.
            this.SetField("XLWBBJDNR_BJDID", this._BJDID);//报价单号
            this.SetField("XLWBBJDNR_WBBJDID", this._WBBJDID);//表间号
            return base.Updating(sql);
        }
        public override bool Deleted(SqlBuilder sql)
        {
            // Adds nothing after a delete; the result of base.Deleted is passed through as is.
            return base.Deleted(sql);
        }
        #endregion
        #region ====构造函数====
        //构造函数
        public OutsourceQuoteDetail()
            : base()
        {

        }
        #endregion
    }
}
