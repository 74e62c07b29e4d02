/*
 * Maps one row of table XLXSBJYLZDMX to string properties, keyed by the application number held in
 * KEY plus a line sequence, and builds the SQL the base entity runs to read, insert, update and
 * delete those rows. SetQuerySql is the most involved step. It adds a column pair and a left join
 * for each entry in FactorCodeMap, and fills any unmapped BJ01–BJ20 or JZ01–JZ10 column with a
 * blank placeholder. It pulls list prices only when GetJGBIDS finds price table ids for the
 * application's current workflow step. Callers must set KEY, FactorCodeMap and the workflow fields
 * before the query is built, because all of them are read while the SQL text is assembled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Base;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    ///		CableQuoteLine 的摘要说明。
    /// </summary>
    [EntityType(Db = "DBERP", Table = "XLXSBJYLZDMX", IsWf = false, IsWhr = false, WhrPrefix = "XLXSBJYLZDMX", IsAttach = false)]
    public class CableQuoteLine : EntityObject
    {
        /// <summary>
        /// The workflow id and the step id are passed together to WFGetBZSWID in SetQuerySql. The
        /// step code it returns decides which extra where conditions the query gets.
        /// </summary>
        private string _WFID = "";
        private string _WPID = "";
        /// <summary>
        /// Only has an effect when the step code is "0030" and both workflow ids and CurUserId are
        /// non-empty. In that case the query keeps only the lines whose maker equals CurUserId.
        /// </summary>
        private bool _IsAwaiter = false;
        /// <summary>
        /// Bound as the value of the maker filter. An empty string turns that filter off, even when
        /// IsAwaiter is true.
        /// </summary>
        private string _CurUserId = "";
        /// <summary>
        /// 主键,多个以‘,’分开
        /// </summary>
        private string _KEY;

        #region 类定义

        /// <summary>
        /// Keys name factor columns such as "BJ03" or "JZ02". The text before the first '|' in each
        /// value is written into the join as the factor table's price table id. For keys that do
        /// not start with "BJ", a value ending in "1" picks table XLXSJGBYZZ1 and any other value
        /// picks XLXSJGBYZZ8. Characters two onward of the key form the join alias, so a key must
        /// keep that shape. The map must be filled before SetQuerySql runs.
        /// </summary>
        public Dictionary<string, string> FactorCodeMap = new Dictionary<string, string>();

        /// <summary>
        /// 主键
        /// </summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        public string KEY
        {
            get { return _KEY; }
            set { _KEY = value; }
        }
        /// <summary>
        /// Plain pass-throughs to the workflow fields above. They are read only when SetQuerySql
        /// builds its filters.
        /// </summary>
        public string sWFID { get { return _WFID; } set { _WFID = value; } }
        public string sWPID { get { return _WPID; } set { _WPID = value; } }
        public bool IsAwaiter { get { return _IsAwaiter; } set { _IsAwaiter = value; } }
        public string CurUserId { get { return _CurUserId; } set { _CurUserId = value; } }
        /// <summary>
        /// First half of the composite key, together with LineSeq. Like every mapped property here,
        /// the getter returns the stored field as trimmed text, and the setter hands the raw value
        /// to SetField.
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_SQDH", DbTitle = "申请单号", IsKey = true, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = false, DefValue ="", CtlName = "txtXLXSBJYLZDMX_SQDH", CtlType = FieldType.String) ]
        public string ApplicationNo
		{
			get{ return GetField("XLXSBJYLZDMX_SQDH").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_SQDH", value);}
        }
        /// <summary>
        /// Second half of the composite key. The column is numeric but the property is exposed as a
        /// string. Inserting overwrites it with the next free sequence, so any value a caller sets
        /// before an insert is discarded.
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_XH", DbTitle = "序号", IsKey = true, DbType =  DbColumnType.Number, Len = 0, IsNullable = false, DefValue = "0", CtlName = "txtXLXSBJYLZDMX_XH", CtlType = FieldType.Number)]
        public string LineSeq
		{
			get{ return GetField("XLXSBJYLZDMX_XH").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_XH", value);}
        }
        /// <summary>
        /// Links this line to a quote detail line. The query joins XLXSBJDMX and XLXSCLQD on this
        /// value together with the header's quote id.
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_BJDXH", DbTitle = "报价单序号", IsKey = false, DbType =  DbColumnType.Number, Len = 0, IsNullable = true, DefValue="", CtlName = "txtXLXSBJYLZDMX_BJDXH", CtlType = FieldType.Number)]
        public string QuoteLineNo
		{
			get{ return GetField("XLXSBJYLZDMX_BJDXH").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_BJDXH", value);}
        }
        /// <summary>
        /// The four Quote-prefixed attribute ids (model, spec, standard, voltage), plus the order
        /// standard below, are stored and read back. No join in SetQuerySql matches on any of them.
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_BJDXLXHID", DbTitle = "线缆型号", IsKey = false, DbType =  DbColumnType.VarChar, Len = 40, IsNullable = true, DefValue="", CtlName = "txtXLXSBJYLZDMX_BJDXLXHID", CtlType = FieldType.String)]
        public string QuoteCableModelId
		{
			get{ return GetField("XLXSBJYLZDMX_BJDXLXHID").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_BJDXLXHID", value);}
        }
        [DataMember(DbField = "XLXSBJYLZDMX_BJDXLGGID", DbTitle = "线缆规格", IsKey = false, DbType =  DbColumnType.VarChar, Len = 60, IsNullable = true, DefValue="", CtlName = "txtXLXSBJYLZDMX_BJDXLGGID", CtlType = FieldType.String)]
        public string QuoteCableSpecId
		{
			get{ return GetField("XLXSBJYLZDMX_BJDXLGGID").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_BJDXLGGID", value);}
        }
        [DataMember(DbField = "XLXSBJYLZDMX_BJDXLBZID", DbTitle = "线缆标准", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtXLXSBJYLZDMX_BJDXLBZID", CtlType = FieldType.String)]
        public string QuoteCableStandardId
		{
			get{ return GetField("XLXSBJYLZDMX_BJDXLBZID").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_BJDXLBZID", value);}
        }
        [DataMember(DbField = "XLXSBJYLZDMX_BJDDYDJID", DbTitle = "电压等级", IsKey = false, DbType =  DbColumnType.VarChar, Len = 20, IsNullable = true, DefValue="", CtlName = "txtXLXSBJYLZDMX_BJDDYDJID", CtlType = FieldType.String)]
        public string QuoteVoltageLevelId
		{
			get{ return GetField("XLXSBJYLZDMX_BJDDYDJID").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_BJDDYDJID", value);}
        }
        /// <summary>
        /// Order cable standard kept alongside the quote-side attributes. It is written by insert
        /// and update and is not used in any join.
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_BJDXDXLBZID", DbTitle = "下单线缆标准", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtXLXSBJYLZDMX_BJDXDXLBZID", CtlType = FieldType.String)]
        public string QuoteOrderCableStandardId
		{
			get{ return GetField("XLXSBJYLZDMX_BJDXDXLBZID").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_BJDXDXLBZID", value);}
        }

        /// <summary>
        /// Maker employee number. At step "0030" it is compared against CurUserId, and it is the
        /// first sort key of the query.
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_ZDRGH", DbTitle = "制定人", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtXLXSBJYLZDMX_ZDRGH", CtlType = FieldType.String) ]
        public string MakerEmployeeNo
		{
			get{ return GetField("XLXSBJYLZDMX_ZDRGH").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_ZDRGH", value);}
        }
        /// <summary>
        /// Stored as one character with default "N" and bound to a checkbox control. The code here
        /// only stores and returns the text, and does not interpret it.
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_BZDBZ", DbTitle = "不生产", IsKey = false, DbType =  DbColumnType.VarChar, Len = 1, IsNullable = true, DefValue="N", CtlName = "chkXLXSBJYLZDMX_BZDBZ", CtlType = FieldType.Boolean) ]
        public string NotProducedFlag
		{
			get{ return GetField("XLXSBJYLZDMX_BZDBZ").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_BZDBZ", value);}
        }
        /// <summary>
        /// Same one-character flag pattern as NotProducedFlag, with default "N".
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_DZSC", DbTitle = "定制生产", IsKey = false, DbType =  DbColumnType.VarChar, Len = 1, IsNullable = true, DefValue="N", CtlName = "chkXLXSBJYLZDMX_DZSC", CtlType = FieldType.Boolean) ]
        public string CustomMadeFlag
		{
			get{ return GetField("XLXSBJYLZDMX_DZSC").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_DZSC", value);}
        }
        /// <summary>
        /// These four attribute ids (model, spec, standard, voltage) are what every factor join and
        /// the price table join match on. Changing any of them changes which factor values and list
        /// prices the query returns.
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_XLXHID", DbTitle = "线缆型号", IsKey = false, DbType =  DbColumnType.VarChar, Len = 40, IsNullable = true, DefValue="", CtlName = "txtXLXSBJYLZDMX_XLXHID", CtlType = FieldType.String) ]
        public string CableModelId
		{
			get{ return GetField("XLXSBJYLZDMX_XLXHID").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_XLXHID", value);}
        }
        [DataMember(DbField = "XLXSBJYLZDMX_XLGGID", DbTitle = "线缆规格", IsKey = false, DbType =  DbColumnType.VarChar, Len = 60, IsNullable = true, DefValue="", CtlName = "txtXLXSBJYLZDMX_XLGGID", CtlType = FieldType.String) ]
        public string CableSpecId
		{
			get{ return GetField("XLXSBJYLZDMX_XLGGID").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_XLGGID", value);}
        }
        [DataMember(DbField = "XLXSBJYLZDMX_XLBZID", DbTitle = "线缆标准", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtXLXSBJYLZDMX_XLBZID", CtlType = FieldType.String) ]
        public string CableStandardId
		{
			get{ return GetField("XLXSBJYLZDMX_XLBZID").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_XLBZID", value);}
        }
        [DataMember(DbField = "XLXSBJYLZDMX_DYDJID", DbTitle = "电压等级", IsKey = false, DbType =  DbColumnType.VarChar, Len = 20, IsNullable = true, DefValue="", CtlName = "txtXLXSBJYLZDMX_DYDJID", CtlType = FieldType.String) ]
        public string VoltageLevelId
		{
			get{ return GetField("XLXSBJYLZDMX_DYDJID").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_DYDJID", value);}
        }
        /// <summary>
        /// Order-side cable standard. It is inserted and updated but plays no part in the joins.
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_XDXLBZID", DbTitle = "下单线缆标准", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtXLXSBJYLZDMX_XDXLBZID", CtlType = FieldType.String) ]
        public string OrderCableStandardId
		{
			get{ return GetField("XLXSBJYLZDMX_XDXLBZID").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_XDXLBZID", value);}
        }
        /// <summary>
        /// Numeric column exposed as text; callers parse it when they need a number. It is included
        /// in both insert and update.
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_HSCLCB", DbTitle = "含税材料成本", IsKey = false, DbType =  DbColumnType.Number, Len = 22, IsNullable = true, DefValue="0", CtlName = "txtXLXSBJYLZDMX_HSCLCB", CtlType = FieldType.Number) ]
        public string TaxInclusiveMaterialCost
		{
			get{ return GetField("XLXSBJYLZDMX_HSCLCB").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_HSCLCB", value);}
        }
        /// <summary>
        /// BJ01 through BJ20 are never written by the insert or update SQL here. The query fills
        /// each one from XLXSBJDYZZA when its code is a key in FactorCodeMap, and otherwise with a
        /// placeholder 0.
        /// </summary>
        [DataMember(DbField = "BJ01", DbTitle = "BJ01", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ01", CtlType = FieldType.Number) ]
        public string QuoteFactor01
		{
			get{ return GetField("BJ01").ToString().Trim();}
			set{ SetField("BJ01", value);}
        }
        [DataMember(DbField = "BJ02", DbTitle = "BJ02", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ02", CtlType = FieldType.Number) ]
        public string QuoteFactor02
		{
			get{ return GetField("BJ02").ToString().Trim();}
			set{ SetField("BJ02", value);}
        }
        [DataMember(DbField = "BJ03", DbTitle = "BJ03", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ03", CtlType = FieldType.Number) ]
        public string QuoteFactor03
		{
			get{ return GetField("BJ03").ToString().Trim();}
			set{ SetField("BJ03", value);}
        }
        [DataMember(DbField = "BJ04", DbTitle = "BJ04", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ04", CtlType = FieldType.Number) ]
        public string QuoteFactor04
		{
			get{ return GetField("BJ04").ToString().Trim();}
			set{ SetField("BJ04", value);}
        }
        /// <summary>
        /// Same read-only pattern as the other BJ factors. The value comes from the aliased
        /// XLXSBJDYZZA join when mapped, or from the literal 0.
        /// </summary>
        [DataMember(DbField = "BJ05", DbTitle = "BJ05", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ05", CtlType = FieldType.Number) ]
        public string QuoteFactor05
		{
			get{ return GetField("BJ05").ToString().Trim();}
			set{ SetField("BJ05", value);}
        }
        [DataMember(DbField = "BJ06", DbTitle = "BJ06", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ06", CtlType = FieldType.Number) ]
        public string QuoteFactor06
		{
			get{ return GetField("BJ06").ToString().Trim();}
			set{ SetField("BJ06", value);}
        }
        [DataMember(DbField = "BJ07", DbTitle = "BJ07", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ07", CtlType = FieldType.Number) ]
        public string QuoteFactor07
		{
			get{ return GetField("BJ07").ToString().Trim();}
			set{ SetField("BJ07", value);}
        }
        [DataMember(DbField = "BJ08", DbTitle = "BJ08", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ08", CtlType = FieldType.Number) ]
        public string QuoteFactor08
		{
			get{ return GetField("BJ08").ToString().Trim();}
			set{ SetField("BJ08", value);}
        }
        [DataMember(DbField = "BJ09", DbTitle = "BJ09", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ09", CtlType = FieldType.Number) ]
        public string QuoteFactor09
		{
			get{ return GetField("BJ09").ToString().Trim();}
			set{ SetField("BJ09", value);}
        }
        /// <summary>
        /// BJ10 follows the same rule: the column alias in the select is the key itself, so the
        /// property name and the map key must agree.
        /// </summary>
        [DataMember(DbField = "BJ10", DbTitle = "BJ10", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ10", CtlType = FieldType.Number) ]
        public string QuoteFactor10
		{
			get{ return GetField("BJ10").ToString().Trim();}
			set{ SetField("BJ10", value);}
        }
        [DataMember(DbField = "BJ11", DbTitle = "BJ11", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ11", CtlType = FieldType.Number) ]
        public string QuoteFactor11
		{
			get{ return GetField("BJ11").ToString().Trim();}
			set{ SetField("BJ11", value);}
        }
        [DataMember(DbField = "BJ12", DbTitle = "BJ12", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ12", CtlType = FieldType.Number) ]
        public string QuoteFactor12
		{
			get{ return GetField("BJ12").ToString().Trim();}
			set{ SetField("BJ12", value);}
        }
        [DataMember(DbField = "BJ13", DbTitle = "BJ13", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ13", CtlType = FieldType.Number) ]
        public string QuoteFactor13
		{
			get{ return GetField("BJ13").ToString().Trim();}
			set{ SetField("BJ13", value);}
        }
        [DataMember(DbField = "BJ14", DbTitle = "BJ14", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ14", CtlType = FieldType.Number) ]
        public string QuoteFactor14
		{
			get{ return GetField("BJ14").ToString().Trim();}
			set{ SetField("BJ14", value);}
        }
        /// <summary>
        /// Remaining BJ factors behave identically. An unmapped code still yields a column, so
        /// reading the property never depends on the map's contents.
        /// </summary>
        [DataMember(DbField = "BJ15", DbTitle = "BJ15", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ15", CtlType = FieldType.Number) ]
        public string QuoteFactor15
		{
			get{ return GetField("BJ15").ToString().Trim();}
			set{ SetField("BJ15", value);}
        }
        [DataMember(DbField = "BJ16", DbTitle = "BJ16", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ16", CtlType = FieldType.Number) ]
        public string QuoteFactor16
		{
			get{ return GetField("BJ16").ToString().Trim();}
			set{ SetField("BJ16", value);}
        }
        [DataMember(DbField = "BJ17", DbTitle = "BJ17", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ17", CtlType = FieldType.Number) ]
        public string QuoteFactor17
		{
			get{ return GetField("BJ17").ToString().Trim();}
			set{ SetField("BJ17", value);}
        }
        [DataMember(DbField = "BJ18", DbTitle = "BJ18", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ18", CtlType = FieldType.Number) ]
        public string QuoteFactor18
		{
			get{ return GetField("BJ18").ToString().Trim();}
			set{ SetField("BJ18", value);}
        }
        [DataMember(DbField = "BJ19", DbTitle = "BJ19", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ19", CtlType = FieldType.Number) ]
        public string QuoteFactor19
		{
			get{ return GetField("BJ19").ToString().Trim();}
			set{ SetField("BJ19", value);}
        }
        [DataMember(DbField = "BJ20", DbTitle = "BJ20", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtBJ20", CtlType = FieldType.Number) ]
        public string QuoteFactor20
		{
			get{ return GetField("BJ20").ToString().Trim();}
			set{ SetField("BJ20", value);}
        }
        /// <summary>
        /// JZ01 through JZ10 come from XLXSJGBYZZ1 or XLXSJGBYZZ8, chosen per key by the map
        /// value's last character, or from the literal 0 when the code is unmapped. None of them is
        /// persisted by this class.
        /// </summary>
        [DataMember(DbField = "JZ01", DbTitle = "JZ01", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtJZ01", CtlType = FieldType.Number) ]
        public string BaseFactor01
		{
			get{ return GetField("JZ01").ToString().Trim();}
			set{ SetField("JZ01", value);}
        }
        [DataMember(DbField = "JZ02", DbTitle = "JZ02", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtJZ02", CtlType = FieldType.Number) ]
        public string BaseFactor02
		{
			get{ return GetField("JZ02").ToString().Trim();}
			set{ SetField("JZ02", value);}
        }
        [DataMember(DbField = "JZ03", DbTitle = "JZ03", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtJZ03", CtlType = FieldType.Number) ]
        public string BaseFactor03
		{
			get{ return GetField("JZ03").ToString().Trim();}
			set{ SetField("JZ03", value);}
        }
        [DataMember(DbField = "JZ04", DbTitle = "JZ04", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtJZ04", CtlType = FieldType.Number) ]
        public string BaseFactor04
		{
			get{ return GetField("JZ04").ToString().Trim();}
			set{ SetField("JZ04", value);}
        }
        /// <summary>
        /// Same source rule as the other JZ factors. The alias JJ_YZ plus the key's trailing digits
        /// must match between the select list and the join.
        /// </summary>
        [DataMember(DbField = "JZ05", DbTitle = "JZ05", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtJZ05", CtlType = FieldType.Number) ]
        public string BaseFactor05
		{
			get{ return GetField("JZ05").ToString().Trim();}
			set{ SetField("JZ05", value);}
        }
        [DataMember(DbField = "JZ06", DbTitle = "JZ06", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtJZ06", CtlType = FieldType.Number) ]
        public string BaseFactor06
		{
			get{ return GetField("JZ06").ToString().Trim();}
			set{ SetField("JZ06", value);}
        }
        [DataMember(DbField = "JZ07", DbTitle = "JZ07", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtJZ07", CtlType = FieldType.Number) ]
        public string BaseFactor07
		{
			get{ return GetField("JZ07").ToString().Trim();}
			set{ SetField("JZ07", value);}
        }
        [DataMember(DbField = "JZ08", DbTitle = "JZ08", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtJZ08", CtlType = FieldType.Number) ]
        public string BaseFactor08
		{
			get{ return GetField("JZ08").ToString().Trim();}
			set{ SetField("JZ08", value);}
        }
        [DataMember(DbField = "JZ09", DbTitle = "JZ09", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtJZ09", CtlType = FieldType.Number) ]
        public string BaseFactor09
		{
			get{ return GetField("JZ09").ToString().Trim();}
			set{ SetField("JZ09", value);}
        }
        /// <summary>
        /// Last base factor column. The placeholder loop stops at ten, so a JZ key above JZ10 would
        /// only appear if it is present in the map.
        /// </summary>
        [DataMember(DbField = "JZ10", DbTitle = "JZ10", IsKey = false, DbType =  DbColumnType.Number, Len = 8, IsNullable = true, DefValue="0", CtlName = "txtJZ10", CtlType = FieldType.Number) ]
        public string BaseFactor10
		{
			get{ return GetField("JZ10").ToString().Trim();}
			set{ SetField("JZ10", value);}
        }
         /// <summary>
         /// Each _TJDH property carries the adjustment code read with the factor value. It is a
         /// single space when the factor is unmapped, and also for JZ factors taken from
         /// XLXSJGBYZZ8, since that select writes a space literal. The getter's Trim turns that
         /// space into an empty string.
         /// </summary>
         [DataMember(DbField = "BJ01_TJDH", DbTitle = "调价代号BJ01", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ01_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor01AdjustCode
		{
			get{ return GetField("BJ01_TJDH").ToString().Trim();}
			set{ SetField("BJ01_TJDH", value);}
        }
         [DataMember(DbField = "BJ02_TJDH", DbTitle = "调价代号BJ02", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ02_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor02AdjustCode
		{
			get{ return GetField("BJ02_TJDH").ToString().Trim();}
			set{ SetField("BJ02_TJDH", value);}
        }
         [DataMember(DbField = "BJ03_TJDH", DbTitle = "调价代号BJ03", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ03_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor03AdjustCode
		{
			get{ return GetField("BJ03_TJDH").ToString().Trim();}
			set{ SetField("BJ03_TJDH", value);}
        }
         [DataMember(DbField = "BJ04_TJDH", DbTitle = "调价代号BJ04", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ04_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor04AdjustCode
		{
			get{ return GetField("BJ04_TJDH").ToString().Trim();}
			set{ SetField("BJ04_TJDH", value);}
        }
         [DataMember(DbField = "BJ05_TJDH", DbTitle = "调价代号BJ05", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ05_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor05AdjustCode
		{
			get{ return GetField("BJ05_TJDH").ToString().Trim();}
			set{ SetField("BJ05_TJDH", value);}
        }
         [DataMember(DbField = "BJ06_TJDH", DbTitle = "调价代号BJ06", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ06_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor06AdjustCode
		{
			get{ return GetField("BJ06_TJDH").ToString().Trim();}
			set{ SetField("BJ06_TJDH", value);}
        }
         [DataMember(DbField = "BJ07_TJDH", DbTitle = "调价代号BJ07", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ07_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor07AdjustCode
		{
			get{ return GetField("BJ07_TJDH").ToString().Trim();}
			set{ SetField("BJ07_TJDH", value);}
        }
         [DataMember(DbField = "BJ08_TJDH", DbTitle = "调价代号BJ08", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ08_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor08AdjustCode
		{
			get{ return GetField("BJ08_TJDH").ToString().Trim();}
			set{ SetField("BJ08_TJDH", value);}
        }
         [DataMember(DbField = "BJ09_TJDH", DbTitle = "调价代号BJ09", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ09_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor09AdjustCode
		{
			get{ return GetField("BJ09_TJDH").ToString().Trim();}
			set{ SetField("BJ09_TJDH", value);}
        }
         /// <summary>
         /// Adjust codes for BJ factors come from XLXSBJDYZZA_TJDH under the same per-key alias as
         /// the value.
         /// </summary>
         [DataMember(DbField = "BJ10_TJDH", DbTitle = "调价代号BJ10", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ10_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor10AdjustCode
		{
			get{ return GetField("BJ10_TJDH").ToString().Trim();}
			set{ SetField("BJ10_TJDH", value);}
        }
         [DataMember(DbField = "BJ11_TJDH", DbTitle = "调价代号BJ11", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ11_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor11AdjustCode
		{
			get{ return GetField("BJ11_TJDH").ToString().Trim();}
			set{ SetField("BJ11_TJDH", value);}
        }
         [DataMember(DbField = "BJ12_TJDH", DbTitle = "调价代号BJ12", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ12_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor12AdjustCode
		{
			get{ return GetField("BJ12_TJDH").ToString().Trim();}
			set{ SetField("BJ12_TJDH", value);}
        }
         [DataMember(DbField = "BJ13_TJDH", DbTitle = "调价代号BJ13", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ13_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor13AdjustCode
		{
			get{ return GetField("BJ13_TJDH").ToString().Trim();}
			set{ SetField("BJ13_TJDH", value);}
        }
         [DataMember(DbField = "BJ14_TJDH", DbTitle = "调价代号BJ14", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ14_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor14AdjustCode
		{
			get{ return GetField("BJ14_TJDH").ToString().Trim();}
			set{ SetField("BJ14_TJDH", value);}
        }
         [DataMember(DbField = "BJ15_TJDH", DbTitle = "调价代号BJ15", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ15_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor15AdjustCode
		{
			get{ return GetField("BJ15_TJDH").ToString().Trim();}
			set{ SetField("BJ15_TJDH", value);}
        }
         [DataMember(DbField = "BJ16_TJDH", DbTitle = "调价代号BJ16", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ16_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor16AdjustCode
		{
			get{ return GetField("BJ16_TJDH").ToString().Trim();}
			set{ SetField("BJ16_TJDH", value);}
        }
         [DataMember(DbField = "BJ17_TJDH", DbTitle = "调价代号BJ17", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ17_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor17AdjustCode
		{
			get{ return GetField("BJ17_TJDH").ToString().Trim();}
			set{ SetField("BJ17_TJDH", value);}
        }
         [DataMember(DbField = "BJ18_TJDH", DbTitle = "调价代号BJ18", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ18_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor18AdjustCode
		{
			get{ return GetField("BJ18_TJDH").ToString().Trim();}
			set{ SetField("BJ18_TJDH", value);}
        }
         [DataMember(DbField = "BJ19_TJDH", DbTitle = "调价代号BJ19", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ19_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor19AdjustCode
		{
			get{ return GetField("BJ19_TJDH").ToString().Trim();}
			set{ SetField("BJ19_TJDH", value);}
        }
         [DataMember(DbField = "BJ20_TJDH", DbTitle = "调价代号BJ20", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtBJ20_TJDH", CtlType = FieldType.String) ]
        public string QuoteFactor20AdjustCode
		{
			get{ return GetField("BJ20_TJDH").ToString().Trim();}
			set{ SetField("BJ20_TJDH", value);}
        }
         /// <summary>
         /// JZ adjust codes are read from XLXSJGBYZZ1_TJDH only when the map value ends with "1".
         /// Otherwise they are a blank literal.
         /// </summary>
         [DataMember(DbField = "JZ01_TJDH", DbTitle = "调价代号JZ01", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtJZ01_TJDH", CtlType = FieldType.String) ]
        public string BaseFactor01AdjustCode
		{
			get{ return GetField("JZ01_TJDH").ToString().Trim();}
			set{ SetField("JZ01_TJDH", value);}
        }
         [DataMember(DbField = "JZ02_TJDH", DbTitle = "调价代号JZ02", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtJZ02_TJDH", CtlType = FieldType.String) ]
        public string BaseFactor02AdjustCode
		{
			get{ return GetField("JZ02_TJDH").ToString().Trim();}
			set{ SetField("JZ02_TJDH", value);}
        }
         [DataMember(DbField = "JZ03_TJDH", DbTitle = "调价代号JZ03", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtJZ03_TJDH", CtlType = FieldType.String) ]
        public string BaseFactor03AdjustCode
		{
			get{ return GetField("JZ03_TJDH").ToString().Trim();}
			set{ SetField("JZ03_TJDH", value);}
        }
         [DataMember(DbField = "JZ04_TJDH", DbTitle = "调价代号JZ04", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtJZ04_TJDH", CtlType = FieldType.String) ]
        public string BaseFactor04AdjustCode
		{
			get{ return GetField("JZ04_TJDH").ToString().Trim();}
			set{ SetField("JZ04_TJDH", value);}
        }
         [DataMember(DbField = "JZ05_TJDH", DbTitle = "调价代号JZ05", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtJZ05_TJDH", CtlType = FieldType.String) ]
        public string BaseFactor05AdjustCode
		{
			get{ return GetField("JZ05_TJDH").ToString().Trim();}
			set{ SetField("JZ05_TJDH", value);}
        }
         [DataMember(DbField = "JZ06_TJDH", DbTitle = "调价代号JZ06", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtJZ06_TJDH", CtlType = FieldType.String) ]
        public string BaseFactor06AdjustCode
		{
			get{ return GetField("JZ06_TJDH").ToString().Trim();}
			set{ SetField("JZ06_TJDH", value);}
        }
         [DataMember(DbField = "JZ07_TJDH", DbTitle = "调价代号JZ07", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtJZ07_TJDH", CtlType = FieldType.String) ]
        public string BaseFactor07AdjustCode
		{
			get{ return GetField("JZ07_TJDH").ToString().Trim();}
			set{ SetField("JZ07_TJDH", value);}
        }
         [DataMember(DbField = "JZ08_TJDH", DbTitle = "调价代号JZ08", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtJZ08_TJDH", CtlType = FieldType.String) ]
        public string BaseFactor08AdjustCode
		{
			get{ return GetField("JZ08_TJDH").ToString().Trim();}
			set{ SetField("JZ08_TJDH", value);}
        }
         [DataMember(DbField = "JZ09_TJDH", DbTitle = "调价代号JZ09", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtJZ09_TJDH", CtlType = FieldType.String) ]
        public string BaseFactor09AdjustCode
		{
			get{ return GetField("JZ09_TJDH").ToString().Trim();}
			set{ SetField("JZ09_TJDH", value);}
        }
         /// <summary>
         /// Last adjust code column. It is never inserted or updated here.
         /// </summary>
         [DataMember(DbField = "JZ10_TJDH", DbTitle = "调价代号JZ10", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtJZ10_TJDH", CtlType = FieldType.String) ]
        public string BaseFactor10AdjustCode
		{
			get{ return GetField("JZ10_TJDH").ToString().Trim();}
			set{ SetField("JZ10_TJDH", value);}
        }
        //因子值沒設置
        [DataMember(DbField = "XLXSBJYLZDMX_YZZWSZ", DbTitle = "因子值未设置", IsKey = false, DbType =  DbColumnType.VarChar, Len = 250, IsNullable = true, DefValue="", CtlName = "txtXLXSBJYLZDMX_YZZWSZ", CtlType = FieldType.String) ]
        public string UnsetFactorValues
		{
			get{ return GetField("XLXSBJYLZDMX_YZZWSZ").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_YZZWSZ", value);}
        }
        /// <summary>
        /// Read from XLXSJGBMX_HSBJ only when GetJGBIDS returned ids. Otherwise the query returns
        /// 0, which the getter yields as "0".
        /// </summary>
        [DataMember(DbField = "HSBJ", DbTitle = "含税表价", IsKey = false, DbType =  DbColumnType.Number, Len = 22, IsNullable = true, DefValue="0", CtlName = "txtHSBJ", CtlType = FieldType.Number) ]
        public string TaxInclusivePrice
		{
			get{ return GetField("HSBJ").ToString().Trim();}
			set{ SetField("HSBJ", value);}
        }
        /// <summary>
        /// Tax-exclusive counterpart of TaxInclusivePrice, chosen by the same condition. It is also
        /// never persisted.
        /// </summary>
        [DataMember(DbField = "WSBJ", DbTitle = "无税表价", IsKey = false, DbType =  DbColumnType.Number, Len = 22, IsNullable = true, DefValue="0", CtlName = "txtWSBJ", CtlType = FieldType.Number) ]
        public string TaxExclusivePrice
		{
			get{ return GetField("WSBJ").ToString().Trim();}
			set{ SetField("WSBJ", value);}
        }
        /// <summary>
        /// Free text of up to 250 characters. It is inserted and updated with the rest of the line.
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_BZ", DbTitle = "备注", IsKey = false, DbType =  DbColumnType.VarChar, Len = 250, IsNullable = true, DefValue="", CtlName = "txtXLXSBJYLZDMX_BZ", CtlType = FieldType.String) ]
        public string Remark
		{
			get{ return GetField("XLXSBJYLZDMX_BZ").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_BZ", value);}
        }
        /// <summary>
        /// Maintainer name, id and time are written by insert and update like ordinary fields.
        /// Nothing here fills them automatically.
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_WHR", DbTitle = "维护人", IsKey = false, DbType =  DbColumnType.VarChar, Len = 30, IsNullable = true, DefValue="", CtlName = "txtXLXSBJYLZDMX_WHR", CtlType = FieldType.String) ]
        public string MaintainerName
		{
			get{ return GetField("XLXSBJYLZDMX_WHR").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_WHR", value);}
        }
        [DataMember(DbField = "XLXSBJYLZDMX_WHRID", DbTitle = "维护人ID", IsKey = false, DbType =  DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue="", CtlName = "txtXLXSBJYLZDMX_WHRID", CtlType = FieldType.String) ]
        public string MaintainerId
		{
			get{ return GetField("XLXSBJYLZDMX_WHRID").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_WHRID", value);}
        }
        /// <summary>
        /// Declared as a DateTime column but exposed as text, so the getter returns whatever
        /// ToString gives for the stored value.
        /// </summary>
        [DataMember(DbField = "XLXSBJYLZDMX_WHSJ", DbTitle = "维护时间", IsKey = false, DbType =  DbColumnType.DateTime, Len = 20, IsNullable = true, DefValue="", CtlName = "txtXLXSBJYLZDMX_WHSJ", CtlType = FieldType.String) ]
        public string MaintainTime
		{
			get{ return GetField("XLXSBJYLZDMX_WHSJ").ToString().Trim();}
			set{ SetField("XLXSBJYLZDMX_WHSJ", value);}
		}
        /// <summary>
        /// Computed in the query as 'Y' when a XLXSCLQD row matched this line's quote id and quote
        /// line number, and as 'N' otherwise. It is not stored in XLXSBJYLZDMX.
        /// </summary>
        [DataMember(DbField = "HasCLQD", DbTitle = "有无清单", IsKey = false, DbType = DbColumnType.VarChar, Len = 1, IsNullable = true, DefValue = "", CtlName = "txtHasCLQD", CtlType = FieldType.String)]
        public string HasCLQD
        {
            get { return GetField("HasCLQD").ToString().Trim(); }
            set { SetField("HasCLQD", value); }
        }
        #endregion
        //数据获取SQL
        #region SQL
        public override SqlBuilder SetQuerySql()
        {
            SqlBuilder SQL = base.SetQuerySql();
            SQL.Add("select ");
            SQL.Add("   XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH,XLXSBJYLZDMX_BJDXH,XLXSBJDMX_XSSX, ");
            SQL.Add("   XLXSBJYLZDMX_BJDXLXHID,XLXSBJYLZDMX_BJDXLGGID,XLXSBJYLZDMX_BJDXLBZID,XLXSBJYLZDMX_BJDDYDJID,XLXSBJYLZDMX_BJDXDXLBZID, ");
            SQL.Add("   XLXSBJYLZDMX_ZDRGH,XLXSBJYLZDMX_BZDBZ, XLXSBJYLZDMX_DZSC, ");
            SQL.Add("   XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,XLXSBJYLZDMX_XDXLBZID,XLXSBJYLZDMX_HSCLCB, ");
            // First pass over the map, which only adds select columns. The second pass below adds
            // the matching joins under the same aliases, so both passes must derive the alias and
            // table in the same way.
            foreach(string yz in FactorCodeMap.Keys)
            {
                // For "BJ07", Substring(2) gives "07", so the alias is BJ_YZ07 and the output
                // columns are BJ07_TJDH and BJ07.
                if (yz.StartsWith("BJ"))
                    SQL.Add(string.Format("BJ_YZ{0}.XLXSBJDYZZA_TJDH as {1}_TJDH,BJ_YZ{0}.XLXSBJDYZZA_YZZ as {1},", yz.Substring(2), yz));
                else
                {
                    // Every key that does not start with "BJ" lands here. The value's last
                    // character chooses between the two base factor tables; for example "P02|1"
                    // picks XLXSJGBYZZ1.
                    if (FactorCodeMap[yz].EndsWith("1"))
                        SQL.Add(string.Format("JJ_YZ{0}.XLXSJGBYZZ1_TJDH as {1}_TJDH,JJ_YZ{0}.XLXSJGBYZZ1_YZZ as {1},", yz.Substring(2), yz));
                    else
                        SQL.Add(string.Format("' ' as {1}_TJDH,JJ_YZ{0}.XLXSJGBYZZ8_YZZ as {1},", yz.Substring(2), yz));
                }

            }
            // Adds placeholder columns only for codes the map lacks. Each of BJ01–BJ20 therefore
            // appears exactly once in the result, and the property getters always find their
            // column.
            for (int i = 1; i <= 20; i++)
            {
                string sYZ = "BJ" + i.ToString().PadLeft(2, '0');
                if (!FactorCodeMap.ContainsKey(sYZ))
                {
                    SQL.Add(string.Format("' ' as {0}_TJDH,0 as {0},", sYZ));
                }
            }
            // Same guarantee for JZ01–JZ10.
            for (int i = 1; i <= 10; i++)
            {
                string sYZ = "JZ" + i.ToString().PadLeft(2, '0');
                if (!FactorCodeMap.ContainsKey(sYZ))
                {
                    SQL.Add(string.Format("' ' as {0}_TJDH,0 as {0},", sYZ));
                }
            }
            SQL.Add("   XLXSBJYLZDMX_YZZWSZ,");
            // Runs its own database query on every call to SetQuerySql. The returned string
            // decides both the price columns here and the price join further down, so both use the
            // same value.
            string jgbid = GetJGBIDS(KEY);
            if (!string.IsNullOrEmpty(jgbid))
                SQL.Add("   XLXSJGBMX_HSBJ as HSBJ,XLXSJGBMX_WSBJ as WSBJ,");
            else
                SQL.Add("   0 as HSBJ,0 as WSBJ,");
            // The isnull to a single space makes a missing material list row compare equal to ' ',
            // which yields 'N'.
            SQL.Add("   XLXSBJYLZDMX_BZ,XLXSBJYLZDMX_WHR,XLXSBJYLZDMX_WHRID,XLXSBJYLZDMX_WHSJ,case when isnull(XLXSCLQD_BJDID,' ')<>' ' then 'Y' else 'N' end as HasCLQD ");
            SQL.Add("	from XLXSBJYLZDMX ");
            // The header join supplies the quote id (XLXSBJYLZD_BJDID). The quote detail and
            // material list joins below both need that id.
            SQL.Add("	left join XLXSBJYLZD on XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH ");
            SQL.Add("	left join XLXSBJDMX on XLXSBJDMX_BJDID = XLXSBJYLZD_BJDID and XLXSBJDMX_XH = XLXSBJYLZDMX_BJDXH  ");
            SQL.Add("   left join XLXSCLQD on XLXSCLQD_BJDID=XLXSBJYLZD_BJDID and XLXSCLQD_BJDXH=XLXSBJYLZDMX_BJDXH ");
            // Second pass, adding one aliased left join per map key. Single quotes in the price
            // table id and in the factor code are doubled, because both go into the text as
            // literals rather than as parameters.
            foreach (string yz in FactorCodeMap.Keys)
            {
                string tbname = "";
                string prename = "";
                if(yz.StartsWith("BJ"))
                {
                    tbname = "XLXSBJDYZZA";
                    prename = "BJ_YZ" + yz.Substring(2);
                }
                else
                {
                    if (FactorCodeMap[yz].EndsWith("1"))
                    {
                        tbname = "XLXSJGBYZZ1";
                        prename = "JJ_YZ" + yz.Substring(2);
                    }
                    else
                    {
                        tbname = "XLXSJGBYZZ8";
                        prename = "JJ_YZ" + yz.Substring(2);
                    }
                }

                // A factor row matches on price table id, factor id equal to the key, and the
                // line's four attribute ids. Lines without such a row get a null factor value and
                // a null adjust code.
                SQL.Add(string.Format("left join {0} {1} on {1}.{0}_JGBID ='{2}' and {1}.{0}_YZID='{3}' and {1}.{0}_XLXHID=XLXSBJYLZDMX_XLXHID and {1}.{0}_XLGGID=XLXSBJYLZDMX_XLGGID and {1}.{0}_XLBZID=XLXSBJYLZDMX_XLBZID and {1}.{0}_DYDJID=XLXSBJYLZDMX_DYDJID ",tbname,prename, FactorCodeMap[yz].Split('|')[0].Replace("'", "''"), yz.Replace("'", "''")));
            }
            if (!string.IsNullOrEmpty(jgbid))
            {
                // A single price table id is joined directly. The id is embedded as a quoted
                // literal with its quotes doubled.
                if(!jgbid.Contains(","))
                {
                    SQL.Add("	left join XLXSJGBMX on XLXSJGBMX_XLXHID = XLXSBJYLZDMX_XLXHID and XLXSJGBMX_XLGGID = XLXSBJYLZDMX_XLGGID ");
                    SQL.Add("   and XLXSJGBMX_XLBZID = XLXSBJYLZDMX_XLBZID and XLXSJGBMX_DYDJID = XLXSBJYLZDMX_DYDJID  and XLXSJGBMX_JGBID = '" + jgbid.Replace("'", "''")+" '");
                }
                else
                {
                    // For several ids, the subquery groups XLXSJGBMX by the four cable attributes
                    // and takes the smallest price table id and smallest sequence in each group.
                    // It then joins back on that pair, so each attribute combination resolves to
                    // the price row keyed by those two minimums.
                    SQL.Add(" left join ");
                    SQL.Add(" (select XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,XLXSJGBMX_WSBJ,XLXSJGBMX_HSBJ ");
                    SQL.Add(" from (select min(XLXSJGBMX_JGBID) as JGBID,MIN(XLXSJGBMX_XH) as XH ");
                    SQL.Add(" from XLXSJGBMX where "+CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", jgbid));
                    SQL.Add(" group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID) A ");
                    SQL.Add(" left join XLXSJGBMX on A.JGBID = XLXSJGBMX_JGBID and A.XH = XLXSJGBMX_XH) B ");
                    SQL.Add(" on XLXSJGBMX_XLXHID = XLXSBJYLZDMX_XLXHID and XLXSJGBMX_XLGGID = XLXSBJYLZDMX_XLGGID ");
                    SQL.Add(" and XLXSJGBMX_XLBZID = XLXSBJYLZDMX_XLBZID and XLXSJGBMX_DYDJID = XLXSBJYLZDMX_DYDJID ");
                }
            }

            // Each named parameter is given its value only after the text that names it has been
            // added. For the application number this happens at the end of the method.
            SQL.Add(" where XLXSBJYLZDMX_SQDH = :XLXSBJYLZDMX_SQDH");
            // Converts the entity's workflow and step ids into a step code. The two comparisons
            // below act on that code.
            string swpid = N_WORKFLOW.TWorkflow.Utils.WFGetBZSWID(sWFID, sWPID);
            // At step "0030", when all four conditions hold, only the current user's own lines are
            // returned. In every other case at this step all lines of the application are
            // returned.
            if(swpid.Equals("0030"))//制定
            {
                if (IsAwaiter)
                {
                    if (!CurUserId.Equals(""))
                    {
                        if(!sWPID.Equals("")&&!sWFID.Equals(""))
                        {
                            SQL.Add(" and XLXSBJYLZDMX_ZDRGH = :XLXSBJYLZDMX_ZDRGH");
                            SQL.ParamByName("XLXSBJYLZDMX_ZDRGH").Value = CurUserId;
                        }
                    }
                }
            }
            // At step "0055", only lines whose XLXSBJYLZDMX_HJBZ is 'Y' are kept. A null value
            // counts as 'N' through isnull.
            if(swpid.Equals("0055"))
            {
                SQL.Add(" and isnull(XLXSBJYLZDMX_HJBZ,'N') = 'Y' ");
            }
            // Sorting by maker first groups each maker's lines together, with sequence order
            // inside each group.
            SQL.Add(" order by XLXSBJYLZDMX_ZDRGH,XLXSBJYLZDMX_XH ");

            SQL.ParamByName("XLXSBJYLZDMX_SQDH").Value = _KEY;
            return SQL;
        }

        /// <summary>
        /// Adds nothing to the builder it gets from the base class, so key lookups use whatever the
        /// base provides.
        /// </summary>
        public override SqlBuilder SetQuerySqlByKey()
        {
            SqlBuilder SQL = base.SetQuerySqlByKey();
           
            return SQL;
        }

        /// <summary>
        /// 新增数据
        /// </summary>
        public override SqlBuilder SetInsertSql()
        {
            SqlBuilder SQL = base.SetInsertSql();
            SQL.Add("insert into XLXSBJYLZDMX(");
            SQL.Add("   XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH,XLXSBJYLZDMX_BJDXH, ");
            SQL.Add("   XLXSBJYLZDMX_BJDXLXHID,XLXSBJYLZDMX_BJDXLGGID,XLXSBJYLZDMX_BJDXLBZID,XLXSBJYLZDMX_BJDDYDJID,XLXSBJYLZDMX_BJDXDXLBZID, ");
            SQL.Add("   XLXSBJYLZDMX_ZDRGH,XLXSBJYLZDMX_BZDBZ,XLXSBJYLZDMX_DZSC, ");
            SQL.Add("   XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID,XLXSBJYLZDMX_XDXLBZID,XLXSBJYLZDMX_HSCLCB, ");
            SQL.Add("   XLXSBJYLZDMX_BZ,XLXSBJYLZDMX_WHR,XLXSBJYLZDMX_WHRID,XLXSBJYLZDMX_WHSJ ");
            SQL.Add(" ) ");
            SQL.Add(" values( ");
            SQL.Add("   :XLXSBJYLZDMX_SQDH,:XLXSBJYLZDMX_XH,:XLXSBJYLZDMX_BJDXH, ");
            SQL.Add("   :XLXSBJYLZDMX_BJDXLXHID,:XLXSBJYLZDMX_BJDXLGGID,:XLXSBJYLZDMX_BJDXLBZID,:XLXSBJYLZDMX_BJDDYDJID,:XLXSBJYLZDMX_BJDXDXLBZID, ");
            SQL.Add("   :XLXSBJYLZDMX_ZDRGH,:XLXSBJYLZDMX_BZDBZ, :XLXSBJYLZDMX_DZSC, ");
            SQL.Add("   :XLXSBJYLZDMX_XLXHID,:XLXSBJYLZDMX_XLGGID,:XLXSBJYLZDMX_XLBZID,:XLXSBJYLZDMX_DYDJID,:XLXSBJYLZDMX_XDXLBZID,:XLXSBJYLZDMX_HSCLCB, ");
            SQL.Add("   :XLXSBJYLZDMX_BZ,:XLXSBJYLZDMX_WHR,:XLXSBJYLZDMX_WHRID,:XLXSBJYLZDMX_WHSJ ");
            SQL.Add(" ) ");
            return SQL;
        }
        public override bool Inserting(SqlBuilder SQL)
        {
            ApplicationNo = _KEY;
            LineSeq = GetNewXH(KEY).ToString();
            return base.Inserting(SQL);
        }
        /// <summary>
        /// 修改数据
        /// </summary>
        public override SqlBuilder SetUpdateSql()
        {
            SqlBuilder SQL = base.SetUpdateSql();
            SQL.Add("update XLXSBJYLZDMX");
            SQL.Add("   set ");
            SQL.Add("   XLXSBJYLZDMX_SQDH=:XLXSBJYLZDMX_SQDH,XLXSBJYLZDMX_XH=:XLXSBJYLZDMX_XH,XLXSBJYLZDMX_BJDXH=:XLXSBJYLZDMX_BJDXH, ");
            SQL.Add("   XLXSBJYLZDMX_BJDXLXHID=:XLXSBJYLZDMX_BJDXLXHID,XLXSBJYLZDMX_BJDXLGGID=:XLXSBJYLZDMX_BJDXLGGID,XLXSBJYLZDMX_BJDXLBZID=:XLXSBJYLZDMX_BJDXLBZID,XLXSBJYLZDMX_BJDDYDJID=:XLXSBJYLZDMX_BJDDYDJID,XLXSBJYLZDMX_BJDXDXLBZID=:XLXSBJYLZDMX_BJDXDXLBZID, ");
            SQL.Add("   XLXSBJYLZDMX_ZDRGH=:XLXSBJYLZDMX_ZDRGH,XLXSBJYLZDMX_BZDBZ=:XLXSBJYLZDMX_BZDBZ,XLXSBJYLZDMX_DZSC=:XLXSBJYLZDMX_DZSC, ");
            SQL.Add("   XLXSBJYLZDMX_XLXHID=:XLXSBJYLZDMX_XLXHID,XLXSBJYLZDMX_XLGGID=:XLXSBJYLZDMX_XLGGID,XLXSBJYLZDMX_XLBZID=:XLXSBJYLZDMX_XLBZID,XLXSBJYLZDMX_DYDJID=:XLXSBJYLZDMX_DYDJID,XLXSBJYLZDMX_XDXLBZID=:XLXSBJYLZDMX_XDXLBZID,XLXSBJYLZDMX_HSCLCB=:XLXSBJYLZDMX_HSCLCB, ");
            SQL.Add("   XLXSBJYLZDMX_BZ=:XLXSBJYLZDMX_BZ, ");
            SQL.Add("   XLXSBJYLZDMX_WHR=:XLXSBJYLZDMX_WHR,XLXSBJYLZDMX_WHRID=:XLXSBJYLZDMX_WHRID,XLXSBJYLZDMX_WHSJ=:XLXSBJYLZDMX_WHSJ ");
            SQL.Add(" where XLXSBJYLZDMX_SQDH = :XLXSBJYLZDMX_SQDH");
            SQL.Add("           and XLXSBJYLZDMX_XH = :XLXSBJYLZDMX_XH ");

            // Binding the key parameters here overrides any value the base class may have set for
            // them, so the row is always located by KEY and LineSeq.
            SQL.ParamByName("XLXSBJYLZDMX_SQDH").Value = _KEY;
            SQL.ParamByName("XLXSBJYLZDMX_XH").Value = LineSeq;
            return SQL;
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        public override SqlBuilder SetDeleteSql()
        {
            SqlBuilder SQL = base.SetDeleteSql();
            SQL.Add("delete from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH = :XLXSBJYLZDMX_SQDH and XLXSBJYLZDMX_XH = :XLXSBJYLZDMX_XH  ");
            SQL.ParamByName("XLXSBJYLZDMX_SQDH").Value = _KEY;
            SQL.ParamByName("XLXSBJYLZDMX_XH").Value = LineSeq;
            return SQL;
        }

        

        /// <summary>
        /// 获取最大的序号   
        /// </summary>
        private int GetNewXH(string sSQID)
        {
            return CMISproDataBase.GetMaxXH("DBERP","XLXSBJYLZDMX","XLXSBJYLZDMX_XH", "XLXSBJYLZDMX_SQDH ='"+(KEY ?? "").Replace("'", "''")+"'")  + 1;
           
        }

        /// <summary>
        /// Returns the price table ids for an application, or an empty string. Header, quote and
        /// price table are joined, and the where condition on XLXSJGB_MXBH drops headers with no
        /// price table of model 'JGB'. Only the first row returned is used.
        /// </summary>
        private string GetJGBIDS(string sSQDH)
        {
            string sJGBIDS = "";
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DBERP);
            SQL.Clear();
            SQL.Add(" select XLXSJGB_JGBID,XLXSJGB_JGCIDS,XLXSBJYLZD_WFID,XLXSBJYLZD_WPID from XLXSBJYLZD ");
            SQL.Add(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJYLZD_BJDID ");
            SQL.Add(" left join XLXSJGB on XLXSJGB_JGBID = XLXSBJD_JGBID ");
            SQL.Add(" where XLXSBJYLZD_SQDH = :pSQDH ");
            SQL.Add(" and XLXSJGB_MXBH = 'JGB' ");
            SQL.ParamByName("pSQDH").Value = sSQDH;

            // With no matching row the method skips the step check and returns an empty string.
            // SetQuerySql then uses zero prices and adds no price join.
            DataSet ds = DBERP.OpenDataSet(SQL);
            if(ds.Tables[0].Rows.Count > 0)
            {
                // The step code is taken from the header's own workflow ids, not from sWFID and
                // sWPID, so it can differ from the step the query filters on.
                string swpid = N_WORKFLOW.TWorkflow.Utils.WFGetBZSWID(ds.Tables[0].Rows[0]["XLXSBJYLZD_WFID"].ToString().Trim(), ds.Tables[0].Rows[0]["XLXSBJYLZD_WPID"].ToString().Trim());
                // Ids are returned only at steps "0055", "0060" and "ZZZZ". At every other step
                // the result stays empty.
                if (swpid.Equals("0055") || swpid.Equals("0060")|| swpid.Equals("ZZZZ"))
                {
                    // Prefers the XLXSJGB_JGCIDS column and falls back to the single XLXSJGB_JGBID
                    // when that column is blank. A value containing a comma sends SetQuerySql down
                    // the grouped subquery path.
                    sJGBIDS = ds.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                    if (sJGBIDS.Equals("")) sJGBIDS = ds.Tables[0].Rows[0]["XLXSJGB_JGBID"].ToString().Trim();
                }
                
            }
            return sJGBIDS;
        }

        #endregion
    }
}
