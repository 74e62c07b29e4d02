/*
 * Maps one row of the XLXSBJDYZZG table to a page card: each ColumnMap property pairs a database
 * field with the control that shows it, and the TableMap holds the SQL that the EntityManager base
 * runs. A load runs EntitySelSql, which joins XLXSTZYZ to bring in XLXSTZYZ_JJFS. A save reads the
 * controls back and runs UpdateSql, binding each :name from Param or else from the property whose
 * DbField has that name. The OLD_ properties hold the key values the row was found by, so
 * UpdateSql can still locate the row after those values are edited. A five-field named query and a
 * column-less entity for another table follow.
 */
using System;
using System.Web;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
	/// <summary>
	/// 调价表XLXSBJDYZZG数据表实体类文件
	/// </summary>
	[TableMap(
		Umid = 100860133, DB = "DBERP",DbTableName = "XLXSBJDYZZG", IsWorkFlow = false,IsAttach = false, UseWhr = false
		,QuerySelSql = "select XLXSBJDYZZG_JGBID, XLXSBJDYZZG_DTCLID,XLXSBJDYZZG_XXJGID, XLXSBJDYZZG_DYDJID, XLXSBJDYZZG_ZXJMSX, XLXSBJDYZZG_ZXJMXX, XLXSBJDYZZG_BJSLSX, XLXSBJDYZZG_BJSLXX, \r\n XLXSBJDYZZG_YZID, XLXSBJDYZZG_YZZ, XLXSBJDYZZG_WHR, XLXSBJDYZZG_WHRID, XLXSBJDYZZG_WHSJ \r\n from XLXSBJDYZZG \r\n where 1=1 "
		, EntitySelSql=@" select XLXSBJDYZZG_JGBID, XLXSBJDYZZG_YZID, XLXSTZYZ_JJFS,  XLXSBJDYZZG_DTCLID, XLXSBJDYZZG_XXJGID,XLXSBJDYZZG_DYDJID, XLXSBJDYZZG_ZXJMSX, XLXSBJDYZZG_ZXJMXX, XLXSBJDYZZG_BJSLSX, XLXSBJDYZZG_BJSLXX,  XLXSBJDYZZG_YZZ, XLXSBJDYZZG_WHR, XLXSBJDYZZG_WHRID, XLXSBJDYZZG_WHSJ  from XLXSBJDYZZG left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZG_YZID and XLXSTZYZ_MXBH='BJD'  where XLXSBJDYZZG_JGBID =:XLXSBJDYZZG_JGBID and XLXSBJDYZZG_YZID =:XLXSBJDYZZG_YZID   and XLXSBJDYZZG_DTCLID =:XLXSBJDYZZG_DTCLID and XLXSBJDYZZG_XXJGID=:XLXSBJDYZZG_XXJGID and XLXSBJDYZZG_DYDJID=:XLXSBJDYZZG_DYDJID  and XLXSBJDYZZG_ZXJMSX=:XLXSBJDYZZG_ZXJMSX and XLXSBJDYZZG_ZXJMXX=:XLXSBJDYZZG_ZXJMXX and XLXSBJDYZZG_BJSLSX=:XLXSBJDYZZG_BJSLSX and XLXSBJDYZZG_BJSLXX=:XLXSBJDYZZG_BJSLXX" 
		, UpdateSql =@" update XLXSBJDYZZG  set XLXSBJDYZZG_JGBID = :XLXSBJDYZZG_JGBID,  XLXSBJDYZZG_DTCLID=:XLXSBJDYZZG_DTCLID,XLXSBJDYZZG_XXJGID=:XLXSBJDYZZG_XXJGID, XLXSBJDYZZG_DYDJID=isnull(:XLXSBJDYZZG_DYDJID,' '),   XLXSBJDYZZG_ZXJMSX=isnull(:XLXSBJDYZZG_ZXJMSX,0), XLXSBJDYZZG_ZXJMXX=isnull(:XLXSBJDYZZG_ZXJMXX,0), XLXSBJDYZZG_BJSLSX=isnull(:XLXSBJDYZZG_BJSLSX,0), XLXSBJDYZZG_BJSLXX=isnull(:XLXSBJDYZZG_BJSLXX,0),XLXSBJDYZZG_YZZ=isnull(:XLXSBJDYZZG_YZZ,0),  XLXSBJDYZZG_WHR=:XLXSBJDYZZG_WHR, XLXSBJDYZZG_WHRID=:XLXSBJDYZZG_WHRID, XLXSBJDYZZG_WHSJ=:XLXSBJDYZZG_WHSJ  where XLXSBJDYZZG_JGBID =:XLXSBJDYZZG_JGBID  and XLXSBJDYZZG_DTCLID =:OLD_XLXSBJDYZZG_DTCLID and XLXSBJDYZZG_XXJGID=:OLD_XLXSBJDYZZG_XXJGID and XLXSBJDYZZG_DYDJID=:OLD_XLXSBJDYZZG_DYDJID and XLXSBJDYZZG_ZXJMSX=:OLD_XLXSBJDYZZG_ZXJMSX and XLXSBJDYZZG_ZXJMXX=:OLD_XLXSBJDYZZG_ZXJMXX and XLXSBJDYZZG_BJSLSX=:OLD_XLXSBJDYZZG_BJSLSX and XLXSBJDYZZG_BJSLXX=:OLD_XLXSBJDYZZG_BJSLXX"
		, InsertSql = " select XLXSBJDYZZG_JGBID from XLXSBJDYZZG where 1 <> 1 "
		, DeleteSql = " delete from XLXSBJDYZZG where XLXSBJDYZZG_JGBID =:XLXSBJDYZZG_JGBID  and XLXSBJDYZZG_DTCLID=:XLXSBJDYZZG_DTCLID and XLXSBJDYZZG_XXJGID=:XLXSBJDYZZG_XXJGID and XLXSBJDYZZG_DYDJID=isnull(:XLXSBJDYZZG_DYDJID,' ') and XLXSBJDYZZG_ZXJMSX=:XLXSBJDYZZG_ZXJMSX and XLXSBJDYZZG_ZXJMXX=:XLXSBJDYZZG_ZXJMXX and XLXSBJDYZZG_BJSLSX=:XLXSBJDYZZG_BJSLSX and XLXSBJDYZZG_BJSLXX=:XLXSBJDYZZG_BJSLXX")]
	public class ConductorPriceAdjust : EntityManager
	{
		// The base constructor clones the TableMap into EntityTable, so a page that replaces
		// QuerySelSql or another statement changes only this instance.
		public ConductorPriceAdjust()
		{
		}

		// Required and at most 8 characters in CheckData. UpdateSql finds the row by this current
		// value because the number has no OLD_ copy, so it cannot be changed through an update.
		private string _AdjustTableNo;
		[ColumnMap(DbField = "XLXSBJDYZZG_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表编号", 
			Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 8   )]
		public string AdjustTableNo 
		{
			set
			{
				_AdjustTableNo=value;
			}
			get
			{
				return _AdjustTableNo;
			}
		}
		private string _ConductorMaterial;
		[ColumnMap(DbField = "XLXSBJDYZZG_DTCLID", CtrlName = "cbxDTCLID", DbTitle = "导体材料", 
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 10   )]
		public string ConductorMaterial 
		{
			set
			{
				_ConductorMaterial=value;
			}
			get
			{
				return _ConductorMaterial;
			}
		}
		// EntitySelSql returns no OLD_ field, so a load leaves this column and the other OLD_
		// columns as they are. They reach UpdateSql through their txtOLD_ controls when
		// GetControlValues reads the page, and must hold the values the row was loaded with for
		// the update's where clause to match.
		private string _OLD_XLXSBJDYZZG_DTCLID;
		[ColumnMap(DbField = "OLD_XLXSBJDYZZG_DTCLID", CtrlName = "txtOLD_DTCLID", DbTitle = "原导体材料", 
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, PrintVisible = false, IsKey = false, Length = 10   )]
		public string OLD_XLXSBJDYZZG_DTCLID 
		{
			set
			{
				_OLD_XLXSBJDYZZG_DTCLID=value;
			}
			get
			{
				return _OLD_XLXSBJDYZZG_DTCLID;
			}
		}
		// ToParamValue binds an empty value as a single space, the same ' ' that the isnull calls
		// in UpdateSql and DeleteSql substitute.
		private string _VoltageLevel;
		[ColumnMap(DbField = "XLXSBJDYZZG_DYDJID", CtrlName = "cbxDYDJID", DbTitle = "电压等级", 
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20   )]
		public string VoltageLevel 
		{
			set
			{
				_VoltageLevel=value;
			}
			get
			{
				return _VoltageLevel;
			}
		}
		private string _OldVoltageLevel;
		[ColumnMap(DbField = "OLD_XLXSBJDYZZG_DYDJID", CtrlName = "txtOLD_DYDJID", DbTitle = "原电压等级", 
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, PrintVisible = false, IsKey = false, Length = 20   )]
		public string OldVoltageLevel 
		{
			set
			{
				_OldVoltageLevel=value;
			}
			get
			{
				return _OldVoltageLevel;
			}
		}
		// A DefaultValue of one space counts as blank, so ToParamValue ignores it and still binds
		// an empty value as ' '. ClearEntity stores it through ToText, which trims it to ''.
		private string _CoreStructure;
		[ColumnMap(DbField = "XLXSBJDYZZG_XXJGID", CtrlName = "txtXXJGID", DbTitle = "芯线结构", 
			Type = FieldType.String, DefaultValue = " ", IsAllowNull = true, IsKey = false, Length = 20   )]
		public string CoreStructure 
		{
			set
			{
				_CoreStructure=value;
			}
			get
			{
				return _CoreStructure;
			}
		}
		private string _OldCoreStructure;
		[ColumnMap(DbField = "OLD_XLXSBJDYZZG_XXJGID", CtrlName = "txtOLD_XXJGID", DbTitle = "原芯线结构", 
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, PrintVisible = false, IsKey = false, Length = 20   )]
		public string OldCoreStructure 
		{
			set
			{
				_OldCoreStructure=value;
			}
			get
			{
				return _OldCoreStructure;
			}
		}
		// Held as text but mapped as a number. ToParamValue binds it as a decimal after removing
		// commas, so '1,200' binds as 1200, and an empty value falls back to DefaultValue '0'.
		// CheckData requires it and rejects text that does not parse, unless the database reports
		// the field as a text type.
		private string _MainCoreAreaUpper;
		[ColumnMap(DbField = "XLXSBJDYZZG_ZXJMSX", CtrlName = "txtZXJMSX", DbTitle = "主芯截面上限", 
			Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0   )]
		public string MainCoreAreaUpper 
		{
			set
			{
				_MainCoreAreaUpper=value;
			}
			get
			{
				return _MainCoreAreaUpper;
			}
		}
		// Mapped as text, so it binds as a string: an empty value becomes '0' from DefaultValue,
		// and '1,200' is passed unchanged, comma included.
		private string _OldMainCoreAreaUpper;
		[ColumnMap(DbField = "OLD_XLXSBJDYZZG_ZXJMSX", CtrlName = "txtOLD_ZXJMSX", DbTitle = "原主芯截面上限", 
			Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0   )]
		public string OldMainCoreAreaUpper 
		{
			set
			{
				_OldMainCoreAreaUpper=value;
			}
			get
			{
				return _OldMainCoreAreaUpper;
			}
		}
		private string _MainCoreAreaLower;
		[ColumnMap(DbField = "XLXSBJDYZZG_ZXJMXX", CtrlName = "txtZXJMXX", DbTitle = "主芯截面下限", 
			Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0   )]
		public string MainCoreAreaLower 
		{
			set
			{
				_MainCoreAreaLower=value;
			}
			get
			{
				return _MainCoreAreaLower;
			}
		}
		private string _OldMainCoreAreaLower;
		[ColumnMap(DbField = "OLD_XLXSBJDYZZG_ZXJMXX", CtrlName = "txtOLD_ZXJMXX", DbTitle = "原主芯截面下限", 
			Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0   )]
		public string OldMainCoreAreaLower 
		{
			set
			{
				_OldMainCoreAreaLower=value;
			}
			get
			{
				return _OldMainCoreAreaLower;
			}
		}
		// Like the section bounds, both quantity bounds are required numbers. DeleteSql matches
		// them as given, without isnull, and an empty one binds 0 from DefaultValue rather than
		// null.
		private string _QuoteQuantityUpper;
		[ColumnMap(DbField = "XLXSBJDYZZG_BJSLSX", CtrlName = "txtBJSLSX", DbTitle = "报价数量上限", 
			Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0   )]
		public string QuoteQuantityUpper 
		{
			set
			{
				_QuoteQuantityUpper=value;
			}
			get
			{
				return _QuoteQuantityUpper;
			}
		}
		private string _OldQuoteQuantityUpper;
		[ColumnMap(DbField = "OLD_XLXSBJDYZZG_BJSLSX", CtrlName = "txtOLD_BJSLSX", DbTitle = "原报价数量上限", 
			Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0   )]
		public string OldQuoteQuantityUpper 
		{
			set
			{
				_OldQuoteQuantityUpper=value;
			}
			get
			{
				return _OldQuoteQuantityUpper;
			}
		}
		private string _QuoteQuantityLower;
		[ColumnMap(DbField = "XLXSBJDYZZG_BJSLXX", CtrlName = "txtBJSLXX", DbTitle = "报价数量下限", 
			Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0   )]
		public string QuoteQuantityLower 
		{
			set
			{
				_QuoteQuantityLower=value;
			}
			get
			{
				return _QuoteQuantityLower;
			}
		}
		private string _OldQuoteQuantityLower;
		[ColumnMap(DbField = "OLD_XLXSBJDYZZG_BJSLXX", CtrlName = "txtOLD_BJSLXX", DbTitle = "原报价数量下限", 
			Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0   )]
		public string OldQuoteQuantityLower 
		{
			set
			{
				_OldQuoteQuantityLower=value;
			}
			get
			{
				return _OldQuoteQuantityLower;
			}
		}
		// EntitySelSql both filters on this code and joins XLXSTZYZ through it, taking only the
		// XLXSTZYZ row whose XLXSTZYZ_MXBH is 'BJD'.
		private string _AdjustFactorCode;
		[ColumnMap(DbField = "XLXSBJDYZZG_YZID", CtrlName = "cbxYZID", DbTitle = "调价因子编码", 
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10   )]
		public string AdjustFactorCode 
		{
			set
			{
				_AdjustFactorCode=value;
			}
			get
			{
				return _AdjustFactorCode;
			}
		}
		private string _OldAdjustFactorCode;
		[ColumnMap(DbField = "OLD_XLXSBJDYZZG_YZID", CtrlName = "txtOLD_YZID", DbTitle = "原调价因子编码", 
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10   )]
		public string OldAdjustFactorCode 
		{
			set
			{
				_OldAdjustFactorCode=value;
			}
			get
			{
				return _OldAdjustFactorCode;
			}
		}
		// Comes from the joined XLXSTZYZ row, so only a load fills it. When no factor row matches,
		// the left join returns null, which SetValue stores as ''.
		private string _AdjustMethod;
		[ColumnMap(DbField = "XLXSTZYZ_JJFS", CtrlName = "cbxJJFS", DbTitle = "调价方式", 
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2   )]
		public string AdjustMethod 
		{
			set
			{
				_AdjustMethod=value;
			}
			get
			{
				return _AdjustMethod;
			}
		}
		// CheckData lets this be empty, but ToParamValue turns an empty value into 0 from
		// DefaultValue before UpdateSql's isnull sees it.
		private string _FactorValue;
		[ColumnMap(DbField = "XLXSBJDYZZG_YZZ", CtrlName = "txtYZZ", 
			Type = FieldType.Number, DbTitle = "因子值", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0   )]
		public string FactorValue 
		{
			set
			{
				_FactorValue=value;
			}
			get
			{
				return _FactorValue;
			}
		}
		private string _Maintainer;
		[ColumnMap(DbField = "XLXSBJDYZZG_WHR", CtrlName = "txtWHR", DbTitle = "维护人", 
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30   )]
		public string Maintainer 
		{
			set
			{
				_Maintainer=value;
			}
			get
			{
				return _Maintainer;
			}
		}
		private string _MaintainerId;
		[ColumnMap(DbField = "XLXSBJDYZZG_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", 
			Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10   )]
		public string MaintainerId 
		{
			set
			{
				_MaintainerId=value;
			}
			get
			{
				return _MaintainerId;
			}
		}
		// Kept as text: ToParamValue parses it with DateTime.TryParse and binds DBNull when it is
		// empty. On load, a midnight time shows as 'yyyy-MM-dd' alone and any other time adds
		// 'HH:mm:ss'.
		private string _MaintenanceTime;
		[ColumnMap(DbField = "XLXSBJDYZZG_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", 
			Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10   )]
		public string MaintenanceTime 
		{
			set
			{
				_MaintenanceTime=value;
			}
			get
			{
				return _MaintenanceTime;
			}
		}
	}

	/// <summary>
	/// 参数输入定义类NamedQuery  
	/// </summary>
	public class CableExpansionQuery  : TBaseNamedQuery
	{
		/// <summary>
		/// Each call pairs a field name with its title. ApplyQueryConditions adds a condition only
		/// for a filled field whose name equals a column's DbField or ends it after '_', and skips
		/// the others.
		/// </summary>
		public  CableExpansionQuery()
		{
			AddFieldDefs("KCQXLXHID", "扩充前线缆型号");
			AddFieldDefs("KCQXHJQPP", "扩充前型号精确匹配");
			AddFieldDefs("KCHXLXHID", "扩充后线缆型号");
			AddFieldDefs("KCHXHJQPP", "扩充后型号精确匹配");
			AddFieldDefs("PXFS", "排序方式");
		}
	}

	
	/// <summary>
	/// 多条删除时 行校验定义
	/// </summary>
	[TableMap(DB = "DBERP",
	DbTableName = "TJYZJDKCB",	Umid = 100860130,IsWorkFlow= false,UseWhr = false)]
	public class  TJYZJDKCB_DREntity : EntityManager
	{
		/// <summary>
		/// No members carry ColumnMap and the map gives no SQL, so the base finds no key columns:
		/// LoadEntity returns false, and Update and Delete return 0 without running any statement.
		/// </summary>
		public TJYZJDKCB_DREntity()
		{
		}
	}
}
