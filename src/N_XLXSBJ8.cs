/*
 * Maps two database tables to entity classes through attributes rather than code. Each property
 * carries a ColumnMapAttribute naming its column, form control and limits, and the class-level
 * TableMapAttribute holds the SQL for listing rows, loading one row, inserting, updating and
 * deleting. A unit-weight row is keyed by four columns together. The single-row select returns
 * each key column twice, once under its own name and once under an OLD_ alias, and the update and
 * delete statements filter on the OLD_ parameters, so an update can change key columns and still
 * find the row as it was loaded. The packaging class declares only its table, with no columns or
 * SQL.
 */
using System;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_COMPRESS;
using BraraRia.N_CONTROL;
using System.Web;
using BraraRia.N_PUBLIC2;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace BraraRia.CableSalesQuote
{
	/// <summary>
	////ReelUnitWeightEntity * @
	/// 
	///<param>表名</param>
	///<remarks>线缆销售报价品单位重量</remarks>
	///</summary>
	[TableMapAttribute(DB="DBERP", DbTableName="XLBJPJDWZL", Umid=100860132, IsWorkFlow=false, UseWhr=false, QuerySelSql = @"select XLBJPJDWZL_XLXHID , XLBJPJDWZL_DYDJID, XLBJPJDWZL_XLGGID, XLBJPJDWZL_XLBZID, 
                XLBJPJDWZL_PJDWZL, XLBJPJDWZL_BJCPJLDW, XLBJPJDWZL_WHR, XLBJPJDWZL_WHRID, XLBJPJDWZL_WHSJ
                      from XLBJPJDWZL where 1=1 
                      order by XLBJPJDWZL_XLXHID", EntitySelSql = @"select XLBJPJDWZL_XLXHID, XLBJPJDWZL_XLXHID as OLD_XLBJPJDWZL_XLXHID,
                    XLBJPJDWZL_DYDJID, XLBJPJDWZL_DYDJID as OLD_XLBJPJDWZL_DYDJID,
                    XLBJPJDWZL_XLGGID, XLBJPJDWZL_XLGGID as OLD_XLBJPJDWZL_XLGGID,
                    XLBJPJDWZL_XLBZID, XLBJPJDWZL_XLBZID as OLD_XLBJPJDWZL_XLBZID,
                    XLBJPJDWZL_PJDWZL, XLBJPJDWZL_BJCPJLDW, XLBJPJDWZL_WHR, XLBJPJDWZL_WHRID, XLBJPJDWZL_WHSJ 
                    from XLBJPJDWZL 
                    where XLBJPJDWZL_XLXHID=:OLD_XLBJPJDWZL_XLXHID 
                    and XLBJPJDWZL_DYDJID = :OLD_XLBJPJDWZL_DYDJID
                    and XLBJPJDWZL_XLGGID = :OLD_XLBJPJDWZL_XLGGID
                    and XLBJPJDWZL_XLBZID = :OLD_XLBJPJDWZL_XLBZID", UpdateSql = @"update XLBJPJDWZL set XLBJPJDWZL_XLXHID =:XLBJPJDWZL_XLXHID, XLBJPJDWZL_DYDJID =:XLBJPJDWZL_DYDJID, 
                    XLBJPJDWZL_XLGGID =:XLBJPJDWZL_XLGGID, XLBJPJDWZL_XLBZID =:XLBJPJDWZL_XLBZID, 
                    XLBJPJDWZL_PJDWZL =:XLBJPJDWZL_PJDWZL, XLBJPJDWZL_BJCPJLDW=:XLBJPJDWZL_BJCPJLDW, XLBJPJDWZL_WHR =:XLBJPJDWZL_WHR, 
                    XLBJPJDWZL_WHRID =:XLBJPJDWZL_WHRID, XLBJPJDWZL_WHSJ =:XLBJPJDWZL_WHSJ
                    where XLBJPJDWZL_XLXHID =:OLD_XLBJPJDWZL_XLXHID 
                    and XLBJPJDWZL_DYDJID = :OLD_XLBJPJDWZL_DYDJID
                    and XLBJPJDWZL_XLGGID = :OLD_XLBJPJDWZL_XLGGID
                    and XLBJPJDWZL_XLBZID = :OLD_XLBJPJDWZL_XLBZID", InsertSql = @"insert into XLBJPJDWZL 
(XLBJPJDWZL_XLXHID, XLBJPJDWZL_DYDJID, XLBJPJDWZL_XLGGID, XLBJPJDWZL_XLBZID, XLBJPJDWZL_PJDWZL,XLBJPJDWZL_BJCPJLDW, XLBJPJDWZL_WHR, XLBJPJDWZL_WHRID, XLBJPJDWZL_WHSJ)
values
(:XLBJPJDWZL_XLXHID, :XLBJPJDWZL_DYDJID, :XLBJPJDWZL_XLGGID, :XLBJPJDWZL_XLBZID, :XLBJPJDWZL_PJDWZL,:XLBJPJDWZL_BJCPJLDW ,:XLBJPJDWZL_WHR, :XLBJPJDWZL_WHRID, :XLBJPJDWZL_WHSJ)", DeleteSql = "delete from XLBJPJDWZL where XLBJPJDWZL_XLXHID =:OLD_XLBJPJDWZL_XLXHID and XLBJPJDWZL_DYDJID = :OLD_XLBJPJDWZL_DYDJID and XLBJPJDWZL_XLGGID = :OLD_XLBJPJDWZL_XLGGID and XLBJPJDWZL_XLBZID = :OLD_XLBJPJDWZL_XLBZID")]
	public class ReelUnitWeightEntity :EntityManager
	{		
		///<summary>
		///表 [XLBJPJDWZL] 线缆销售报价品单位重量
		///</summary>
		///字段------线缆型号编码
		private String _XLBJPJDWZL_XLXHID; 
		///<summary>
		///线缆型号编码
		///</summary>
		[ColumnMapAttribute(DbField="XLBJPJDWZL_XLXHID", CtrlName="cbxXLXHID",DbTitle="线缆型号编码",Type = FieldType.String,DefaultValue = "", IsAllowNull=false,IsKey = true,Length = 40)]
		public string XLBJPJDWZL_XLXHID 
		{
			// First of the four key parts. The backing field has no initializer, so this returns
			// null until something sets it; the DefaultValue in the attribute is only metadata on
			// the property.
			get{ return _XLBJPJDWZL_XLXHID; }
			// The SET clause of UpdateSql writes this value, while its WHERE clause matches on
			// OLD_XLBJPJDWZL_XLXHID. For example, if a row is loaded with model A and this is set
			// to B, the update finds the row holding A and rewrites it as B.
			set{ _XLBJPJDWZL_XLXHID = value; }
		}

		///字段------原线缆型号编码
		private String _OLD_XLBJPJDWZL_XLXHID; 
		///<summary>
		///原线缆型号编码
		///</summary>
		[ColumnMapAttribute(DbField="OLD_XLBJPJDWZL_XLXHID", CtrlName="cbxoldXLXHID",DbTitle="原线缆型号编码",Type = FieldType.String,DefaultValue = "", IsAllowNull=true,IsKey = false,Length = 40,PrintVisible=false)]
		public string OLD_XLBJPJDWZL_XLXHID 
		{
			// EntitySelSql fills this through its alias of the stored key. It is marked nullable
			// and hidden from print, unlike the real key columns.
			get{ return _OLD_XLBJPJDWZL_XLXHID; }
			// If this stays null, the "= :OLD_XLBJPJDWZL_XLXHID" test in update and delete is
			// never true under SQL null rules, so neither statement touches any row.
			set{ _OLD_XLBJPJDWZL_XLXHID = value; }
		}

		///字段------电压等级编码
		private String _XLBJPJDWZL_DYDJID; 
		///<summary>
		///电压等级编码
		///</summary>
		[ColumnMapAttribute(DbField="XLBJPJDWZL_DYDJID", CtrlName="cbxDYDJID",DbTitle="电压等级编码",Type = FieldType.String,DefaultValue = "", IsAllowNull=false,IsKey = true,Length = 40)]
		public string XLBJPJDWZL_DYDJID 
		{
			// Second key part. Uniqueness is checked on the combination of all four parts, so this
			// value may repeat across rows that differ in another part.
			get{ return _XLBJPJDWZL_DYDJID; }
			set{ _XLBJPJDWZL_DYDJID = value; }
		}

		///字段------原电压等级编码
		private String _OLD_XLBJPJDWZL_DYDJID; 
		///<summary>
		///原电压等级编码
		///</summary>
		[ColumnMapAttribute(DbField="OLD_XLBJPJDWZL_DYDJID", CtrlName="cbxoldDYDJID",DbTitle="原电压等级编码",Type = FieldType.String,DefaultValue = "", IsAllowNull=true,IsKey = false,Length = 40,PrintVisible=false)]
		public string OLD_XLBJPJDWZL_DYDJID 
		{
			// This must still hold the loaded value when the update runs. Copying the edited value
			// in here before saving makes the WHERE clause look for the new key, which usually
			// matches nothing.
			get{ return _OLD_XLBJPJDWZL_DYDJID; }
			set{ _OLD_XLBJPJDWZL_DYDJID = value; }
		}

		///字段------线缆规格编码
		private String _XLBJPJDWZL_XLGGID; 
		///<summary>
		///线缆规格编码
		///</summary>
		[ColumnMapAttribute(DbField="XLBJPJDWZL_XLGGID", CtrlName="txtXLGGID",DbTitle="线缆规格编码",Type = FieldType.String,DefaultValue = "", IsAllowNull=false,IsKey = true,Length = 40)]
		public string XLBJPJDWZL_XLGGID 
		{
			// The only key part bound to a txt control rather than a cbx one. Its length limit of
			// 40 matches the other three parts.
			get{ return _XLBJPJDWZL_XLGGID; }
			set{ _XLBJPJDWZL_XLGGID = value; }
		}

		///字段------原线缆规格编码
		private String _OLD_XLBJPJDWZL_XLGGID; 
		///<summary>
		///原线缆规格编码
		///</summary>
		[ColumnMapAttribute(DbField="OLD_XLBJPJDWZL_XLGGID", CtrlName="txtoldXLGGID",DbTitle="原线缆规格编码",Type = FieldType.String,DefaultValue = "", IsAllowNull=true,IsKey = false,Length = 40,PrintVisible=false)]
		public string OLD_XLBJPJDWZL_XLGGID 
		{
			// Old value of the spec key part. It takes part in every update and delete filter,
			// just as the other three OLD_ properties do.
			get{ return _OLD_XLBJPJDWZL_XLGGID; }
			set{ _OLD_XLBJPJDWZL_XLGGID = value; }
		}

		///字段------线缆标准编码
		private String _XLBJPJDWZL_XLBZID; 
		///<summary>
		///线缆标准编码
		///</summary>
		[ColumnMapAttribute(DbField="XLBJPJDWZL_XLBZID", CtrlName="cbxXLBZID",DbTitle="线缆标准编码",Type = FieldType.String,DefaultValue = "", IsAllowNull=false,IsKey = true,Length = 40)]
		public string XLBJPJDWZL_XLBZID 
		{
			// Last key part. The list query orders only by XLBJPJDWZL_XLXHID, so rows that share a
			// model come back in no defined order among themselves.
			get{ return _XLBJPJDWZL_XLBZID; }
			set{ _XLBJPJDWZL_XLBZID = value; }
		}

		///字段------原线缆规标准码
		private String _OLD_XLBJPJDWZL_XLBZID; 
		///<summary>
		///原线缆规标准码
		///</summary>
		[ColumnMapAttribute(DbField="OLD_XLBJPJDWZL_XLBZID", CtrlName="cbxoldXLBZID",DbTitle="原线缆规标准码",Type = FieldType.String,DefaultValue = "", IsAllowNull=true,IsKey = false,Length = 40,PrintVisible=false)]
		public string OLD_XLBJPJDWZL_XLBZID 
		{
			// Update and delete require all four OLD_ conditions to match together. If any one of
			// them differs from the stored row, the statement affects zero rows.
			get{ return _OLD_XLBJPJDWZL_XLBZID; }
			set{ _OLD_XLBJPJDWZL_XLBZID = value; }
		}

		///字段------单位重量
		private String _XLBJPJDWZL_PJDWZL; 
		///<summary>
		///单位重量
		///</summary>
		[ColumnMapAttribute(DbField="XLBJPJDWZL_PJDWZL", CtrlName="txtDWZL",DbTitle="单位重量",Type = FieldType.Number,DefaultValue = "0", IsAllowNull=false,IsKey = false,Length = 8)]
		public string XLBJPJDWZL_PJDWZL 
		{
			// The weight is kept as a string with default "0" and a length of 8. Any numeric check
			// falls to the Number control type, not to this property, so callers must parse it
			// themselves.
			get{ return _XLBJPJDWZL_PJDWZL; }
			set{ _XLBJPJDWZL_PJDWZL = value; }
		}

		///字段------报价产品计量单位
		private String _XLBJPJDWZL_BJCPJLDW; 
		///<summary>
		///报价产品计量单位
		///</summary>
		[ColumnMapAttribute(DbField="XLBJPJDWZL_BJCPJLDW", CtrlName="txtBJCPJLDW",DbTitle="报价产品计量单位",Type = FieldType.String,DefaultValue = "", IsAllowNull=true,IsKey = false,Length = 8)]
		public string XLBJPJDWZL_BJCPJLDW 
		{
			// Nullable, limited to 8 characters and outside the key. It is written by both insert
			// and update.
			get{ return _XLBJPJDWZL_BJCPJLDW; }
			set{ _XLBJPJDWZL_BJCPJLDW = value; }
		}

		///字段------维护人
		private String _XLBJPJDWZL_WHR; 
		///<summary>
		///维护人
		///</summary>
		[ColumnMapAttribute(DbField="XLBJPJDWZL_WHR", CtrlName="txtWHR",DbTitle="维护人",Type = FieldType.String,DefaultValue = "", IsAllowNull=true,IsKey = false,Length = 30)]
		public string XLBJPJDWZL_WHR 
		{
			// WHR, WHRID and WHSJ are plain columns written by insert and update. Nothing in this
			// class fills them, so they stay null unless the caller sets them before saving.
			get{ return _XLBJPJDWZL_WHR; }
			set{ _XLBJPJDWZL_WHR = value; }
		}

		///字段------维护人工号
		private String _XLBJPJDWZL_WHRID; 
		///<summary>
		///维护人工号
		///</summary>
		[ColumnMapAttribute(DbField="XLBJPJDWZL_WHRID", CtrlName="txtWHRID",DbTitle="维护人工号",Type = FieldType.String,DefaultValue = "", IsAllowNull=true,IsKey = false,Length = 10)]
		public string XLBJPJDWZL_WHRID 
		{
			// Limited to 10 characters, compared with 30 for the name column above.
			get{ return _XLBJPJDWZL_WHRID; }
			set{ _XLBJPJDWZL_WHRID = value; }
		}

		///字段------维护时间
		private String _XLBJPJDWZL_WHSJ; 
		///<summary>
		///维护时间
		///</summary>
		[ColumnMapAttribute(DbField="XLBJPJDWZL_WHSJ", CtrlName="datWHSJ",DbTitle="维护时间",Type = FieldType.DateTime,DefaultValue = "", IsAllowNull=true,IsKey = false,Length = 30)]
		public string XLBJPJDWZL_WHSJ 
		{
			// Typed DateTime in the attribute but held here as a string. The class does no
			// conversion, so the text passed on must be in a form the date column accepts.
			get{ return _XLBJPJDWZL_WHSJ; }
			set{ _XLBJPJDWZL_WHSJ = value; }
		}
	}

	/// <summary>
	////PackagingQuoteEntity * @
	/// 
	///<param>表名</param>
	///<remarks>线缆销售报价翻卷包装打托单</remarks>
	///</summary>
	[TableMapAttribute(DB="DBERP", DbTableName="XLXSBJYLZDMX", Umid=100860124, IsWorkFlow=false, UseWhr=false)]
	public class PackagingQuoteEntity :EntityManager
	{
		///<summary>
		///表 [XLXSBJYLZDMX] 线缆销售报价翻卷包装打托单明细
		///</summary>
	}
}
