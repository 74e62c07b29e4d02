/*
 * Maps one row of the XLXSBJDYZZH table to an entity whose SQL and column metadata the
 * EntityManager base reads from attributes. The class attribute holds the list, single-row,
 * update, insert and delete statements. Each property's ColumnMap attribute ties a column to a
 * form control by name, with its title, type, default, length and key flag. Every value is carried
 * as a string, numbers and dates included. Paired OLD_ properties hold a row's key values as they
 * were loaded, so an update can still locate the row after the user edits those keys.
 */
using System;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
	// The list query returns every row, because where 1=1 is always true, and it selects neither
	// DYDJID nor XLYSID. The single-row query needs all nine values: JGBID, YZID, XLXHID, DYDJID,
	// XLYSID and the four bound columns. Its left join to XLXSTZYZ with MXBH 'BJD' adds
	// XLXSTZYZ_JJFS, which is null when no factor matches. The insert statement matches no row,
	// since 1 <> 1 is never true. Delete matches on the eight IsKey columns at their current
	// values and leaves YZID out.
	[BraraRia.N_MODEL.Page.TableMapAttribute(DB = "DBERP", DbTableName = "XLXSBJDYZZH", Umid = 100860135, IsWorkFlow = false, UseWhr = false, IsAttach = false, QuerySelSql = " select XLXSBJDYZZH_JGBID, XLXSBJDYZZH_XLXHID, XLXSBJDYZZH_ZXJMSX, XLXSBJDYZZH_ZXJMXX, XLXSBJDYZZH_BJSLSX, XLXSBJDYZZH_BJSLXX, \r\n XLXSBJDYZZH_YZID, XLXSBJDYZZH_YZZ, XLXSBJDYZZH_WHR, XLXSBJDYZZH_WHRID, XLXSBJDYZZH_WHSJ \r\n from XLXSBJDYZZH \r\n where 1=1 ", EntitySelSql = " select XLXSBJDYZZH_JGBID, XLXSBJDYZZH_YZID, XLXSTZYZ_JJFS,  XLXSBJDYZZH_XLXHID, XLXSBJDYZZH_ZXJMSX, XLXSBJDYZZH_ZXJMXX, XLXSBJDYZZH_BJSLSX, XLXSBJDYZZH_BJSLXX,XLXSBJDYZZH_DYDJID,XLXSBJDYZZH_XLYSID,  XLXSBJDYZZH_YZZ, XLXSBJDYZZH_WHR, XLXSBJDYZZH_WHRID, XLXSBJDYZZH_WHSJ  from XLXSBJDYZZH left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZH_YZID and XLXSTZYZ_MXBH='BJD'  where XLXSBJDYZZH_JGBID =:XLXSBJDYZZH_JGBID and XLXSBJDYZZH_YZID =:XLXSBJDYZZH_YZID   and XLXSBJDYZZH_XLXHID =:XLXSBJDYZZH_XLXHID and XLXSBJDYZZH_DYDJID =:XLXSBJDYZZH_DYDJID and XLXSBJDYZZH_XLYSID =:XLXSBJDYZZH_XLYSID and XLXSBJDYZZH_ZXJMSX=:XLXSBJDYZZH_ZXJMSX and XLXSBJDYZZH_ZXJMXX=:XLXSBJDYZZH_ZXJMXX   and XLXSBJDYZZH_BJSLSX=:XLXSBJDYZZH_BJSLSX and XLXSBJDYZZH_BJSLXX=:XLXSBJDYZZH_BJSLXX", UpdateSql = " update XLXSBJDYZZH  set XLXSBJDYZZH_JGBID = :XLXSBJDYZZH_JGBID,XLXSBJDYZZH_XLXHID=:XLXSBJDYZZH_XLXHID,XLXSBJDYZZH_DYDJID=:XLXSBJDYZZH_DYDJID,  XLXSBJDYZZH_XLYSID=:XLXSBJDYZZH_XLYSID,XLXSBJDYZZH_ZXJMSX=isnull(:XLXSBJDYZZH_ZXJMSX,0), XLXSBJDYZZH_ZXJMXX=isnull(:XLXSBJDYZZH_ZXJMXX,0),  XLXSBJDYZZH_BJSLSX=isnull(:XLXSBJDYZZH_BJSLSX,0), XLXSBJDYZZH_BJSLXX=isnull(:XLXSBJDYZZH_BJSLXX,0),XLXSBJDYZZH_YZZ=isnull(:XLXSBJDYZZH_YZZ,0),  XLXSBJDYZZH_WHR=:XLXSBJDYZZH_WHR, XLXSBJDYZZH_WHRID=:XLXSBJDYZZH_WHRID, XLXSBJDYZZH_WHSJ=:XLXSBJDYZZH_WHSJ  where XLXSBJDYZZH_JGBID =:XLXSBJDYZZH_JGBID  and XLXSBJDYZZH_XLXHID =:OLD_XLXSBJDYZZH_XLXHID and XLXSBJDYZZH_DYDJID =:OLD_XLXSBJDYZZH_DYDJID and XLXSBJDYZZH_XLYSID =:OLD_XLXSBJDYZZH_XLYSID  and XLXSBJDYZZH_ZXJMSX=:OLD_XLXSBJDYZZH_ZXJMSX and XLXSBJDYZZH_ZXJMXX=:OLD_XLXSBJDYZZH_ZXJMXX  and XLXSBJDYZZH_BJSLSX=:OLD_XLXSBJDYZZH_BJSLSX and XLXSBJDYZZH_BJSLXX=:OLD_XLXSBJDYZZH_BJSLXX", InsertSql = " select XLXSBJDYZZH_JGBID from XLXSBJDYZZH where 1 <> 1 ", DeleteSql = " delete from XLXSBJDYZZH where XLXSBJDYZZH_JGBID =:XLXSBJDYZZH_JGBID  and XLXSBJDYZZH_XLXHID=:XLXSBJDYZZH_XLXHID and XLXSBJDYZZH_DYDJID=:XLXSBJDYZZH_DYDJID and XLXSBJDYZZH_XLYSID=:XLXSBJDYZZH_XLYSID  and XLXSBJDYZZH_ZXJMSX=:XLXSBJDYZZH_ZXJMSX and XLXSBJDYZZH_ZXJMXX=:XLXSBJDYZZH_ZXJMXX  and XLXSBJDYZZH_BJSLSX=:XLXSBJDYZZH_BJSLSX and XLXSBJDYZZH_BJSLXX=:XLXSBJDYZZH_BJSLXX")]
	public class PriceFactorQuote : BraraRia.N_MODEL.Page.EntityManager
	{
		#region 定义字段
		private string _XLXSBJDYZZH_JGBID;
		private string _XLXSBJDYZZH_XLXHID;
		private string _OLD_XLXSBJDYZZH_XLXHID;
		private string _XLXSBJDYZZH_DYDJID;
		private string _OLD_XLXSBJDYZZH_DYDJID;
		private string _XLXSBJDYZZH_XLYSID;
		private string _OLD_XLXSBJDYZZH_XLYSID;
		private string _XLXSBJDYZZH_ZXJMSX;
		private string _OLD_XLXSBJDYZZH_ZXJMSX;
		private string _XLXSBJDYZZH_ZXJMXX;
		private string _OLD_XLXSBJDYZZH_ZXJMXX;
		private string _XLXSBJDYZZH_BJSLSX;
		private string _OLD_XLXSBJDYZZH_BJSLSX;
		private string _XLXSBJDYZZH_BJSLXX;
		private string _OLD_XLXSBJDYZZH_BJSLXX;
		private string _XLXSBJDYZZH_YZID;
		private string _OLD_XLXSBJDYZZH_YZID;
		private string _XLXSTZYZ_JJFS;
		private string _XLXSBJDYZZH_YZZ;
		private string _XLXSBJDYZZH_WHR;
		private string _XLXSBJDYZZH_WHRID;
		private string _XLXSBJDYZZH_WHSJ;
		#endregion

		// Part of the row key, and the only key with no OLD_ twin. The update's WHERE uses its
		// current value, so an update finds the row by it and rewrites it unchanged. Required, at
		// most 8 characters.
		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "XLXSBJDYZZH_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表编号", Type = BraraRia.N_MODEL.Page.FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 8)]
		public string XLXSBJDYZZH_JGBID
		{
			get { return _XLXSBJDYZZH_JGBID; }
			set { _XLXSBJDYZZH_JGBID = value; }
		}

		// The first of the key columns that an update can change; see OLD_XLXSBJDYZZH_XLXHID.
		// Nullable, up to 40 characters.
		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "XLXSBJDYZZH_XLXHID", CtrlName = "cbxXLXHID", DbTitle = "线缆型号ID", Type = BraraRia.N_MODEL.Page.FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 40)]
		public string XLXSBJDYZZH_XLXHID
		{
			get { return _XLXSBJDYZZH_XLXHID; }
			set { _XLXSBJDYZZH_XLXHID = value; }
		}

		// Holds the cable model key as it was when the row was loaded. The update's SET writes the
		// current XLXSBJDYZZH_XLXHID, while its WHERE matches this OLD_ value. For example,
		// loading a row with model A and editing it to B leaves OLD_ at A, so the statement finds
		// the A row and turns it into B. The same pairing applies to DYDJID, XLYSID and the four
		// bound columns.
		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZH_XLXHID", CtrlName = "txtOLD_XLXHID", DbTitle = "原线缆型号ID", Type = BraraRia.N_MODEL.Page.FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, PrintVisible = false, Length = 40)]
		public string OLD_XLXSBJDYZZH_XLXHID
		{
			get { return _OLD_XLXSBJDYZZH_XLXHID; }
			set { _OLD_XLXSBJDYZZH_XLXHID = value; }
		}

		// Voltage level key column, paired with OLD_XLXSBJDYZZH_DYDJID for updates; nullable, up
		// to 20 characters.
		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "XLXSBJDYZZH_DYDJID", CtrlName = "cbxDYDJID", DbTitle = "电压等级", Type = BraraRia.N_MODEL.Page.FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 20)]
		public string XLXSBJDYZZH_DYDJID
		{
			get { return _XLXSBJDYZZH_DYDJID; }
			set { _XLXSBJDYZZH_DYDJID = value; }
		}

		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZH_DYDJID", CtrlName = "txtOLD_DYDJID", DbTitle = "原电压等级ID", Type = BraraRia.N_MODEL.Page.FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, PrintVisible = false, Length = 20)]
		public string OLD_XLXSBJDYZZH_DYDJID
		{
			get { return _OLD_XLXSBJDYZZH_DYDJID; }
			set { _OLD_XLXSBJDYZZH_DYDJID = value; }
		}

		// Cable colour key column, paired with OLD_XLXSBJDYZZH_XLYSID for updates; up to 10
		// characters.
		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "XLXSBJDYZZH_XLYSID", CtrlName = "cbxXLYSID", DbTitle = "线缆颜色ID", Type = BraraRia.N_MODEL.Page.FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = true, Length = 10)]
		public string XLXSBJDYZZH_XLYSID
		{
			get { return _XLXSBJDYZZH_XLYSID; }
			set { _XLXSBJDYZZH_XLYSID = value; }
		}

		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZH_XLYSID", CtrlName = "txtOLD_XLYSID", DbTitle = "原线缆颜色ID", Type = BraraRia.N_MODEL.Page.FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, PrintVisible = false, Length = 10)]
		public string OLD_XLXSBJDYZZH_XLYSID
		{
			get { return _OLD_XLXSBJDYZZH_XLYSID; }
			set { _OLD_XLXSBJDYZZH_XLYSID = value; }
		}

		// Upper bound of the main-core cross-section range, according to its title. It is a key
		// column typed Number but carried as a string. It is required with default "0", and the
		// update wraps it in isnull(...,0), so a null value is stored as 0.
		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "XLXSBJDYZZH_ZXJMSX", CtrlName = "txtZXJMSX", DbTitle = "主芯截面上限", Type = BraraRia.N_MODEL.Page.FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0)]
		public string XLXSBJDYZZH_ZXJMSX
		{
			get { return _XLXSBJDYZZH_ZXJMSX; }
			set { _XLXSBJDYZZH_ZXJMSX = value; }
		}

		// Keeps the loaded upper bound for the update's WHERE. It is typed String with default
		// "0", unlike the Number-typed current column.
		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZH_ZXJMSX", CtrlName = "txtOLD_ZXJMSX", DbTitle = "原主芯截面上限", Type = BraraRia.N_MODEL.Page.FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
		public string OLD_XLXSBJDYZZH_ZXJMSX
		{
			get { return _OLD_XLXSBJDYZZH_ZXJMSX; }
			set { _OLD_XLXSBJDYZZH_ZXJMSX = value; }
		}

		// Lower bound of the same range, with the same rules as the upper bound, including the
		// isnull default of 0 on update.
		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "XLXSBJDYZZH_ZXJMXX", CtrlName = "txtZXJMXX", DbTitle = "主芯截面下限", Type = BraraRia.N_MODEL.Page.FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0)]
		public string XLXSBJDYZZH_ZXJMXX
		{
			get { return _XLXSBJDYZZH_ZXJMXX; }
			set { _XLXSBJDYZZH_ZXJMXX = value; }
		}

		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZH_ZXJMXX", CtrlName = "txtOLD_ZXJMXX", DbTitle = "原主芯截面下限", Type = BraraRia.N_MODEL.Page.FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
		public string OLD_XLXSBJDYZZH_ZXJMXX
		{
			get { return _OLD_XLXSBJDYZZH_ZXJMXX; }
			set { _OLD_XLXSBJDYZZH_ZXJMXX = value; }
		}

		// Upper bound of the quoted-quantity range, a required Number key column. Together with
		// the cross-section range, model, voltage and colour, the quantity range identifies a row
		// under one JGBID.
		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "XLXSBJDYZZH_BJSLSX", CtrlName = "txtBJSLSX", DbTitle = "报价数量上限", Type = BraraRia.N_MODEL.Page.FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0)]
		public string XLXSBJDYZZH_BJSLSX
		{
			get { return _XLXSBJDYZZH_BJSLSX; }
			set { _XLXSBJDYZZH_BJSLSX = value; }
		}

		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZH_BJSLSX", CtrlName = "txtOLD_BJSLSX", DbTitle = "原报价数量上限", Type = BraraRia.N_MODEL.Page.FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
		public string OLD_XLXSBJDYZZH_BJSLSX
		{
			get { return _OLD_XLXSBJDYZZH_BJSLSX; }
			set { _OLD_XLXSBJDYZZH_BJSLSX = value; }
		}

		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "XLXSBJDYZZH_BJSLXX", CtrlName = "txtBJSLXX", DbTitle = "报价数量下限", Type = BraraRia.N_MODEL.Page.FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 0)]
		public string XLXSBJDYZZH_BJSLXX
		{
			get { return _XLXSBJDYZZH_BJSLXX; }
			set { _XLXSBJDYZZH_BJSLXX = value; }
		}

		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZH_BJSLXX", CtrlName = "txtOLD_BJSLXX", DbTitle = "原报价数量下限", Type = BraraRia.N_MODEL.Page.FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
		public string OLD_XLXSBJDYZZH_BJSLXX
		{
			get { return _OLD_XLXSBJDYZZH_BJSLXX; }
			set { _OLD_XLXSBJDYZZH_BJSLXX = value; }
		}

		// Factor code. It is not flagged IsKey, yet the single-row query filters on it and joins
		// XLXSTZYZ through it. The update neither sets nor matches it and delete ignores it, so it
		// cannot be changed through an update.
		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "XLXSBJDYZZH_YZID", CtrlName = "cbxYZID", DbTitle = "调价因子编码", Type = BraraRia.N_MODEL.Page.FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
		public string XLXSBJDYZZH_YZID
		{
			get { return _XLXSBJDYZZH_YZID; }
			set { _XLXSBJDYZZH_YZID = value; }
		}

		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "OLD_XLXSBJDYZZH_YZID", CtrlName = "txtOLD_YZID", DbTitle = "原调价因子编码", Type = BraraRia.N_MODEL.Page.FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
		public string OLD_XLXSBJDYZZH_YZID
		{
			get { return _OLD_XLXSBJDYZZH_YZID; }
			set { _OLD_XLXSBJDYZZH_YZID = value; }
		}

		// Pricing-method code from the joined XLXSTZYZ row, at most 2 characters. Of the
		// statements above, only the single-row query reads it and none writes it.
		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "XLXSTZYZ_JJFS", CtrlName = "cbxJJFS", DbTitle = "调价方式", Type = BraraRia.N_MODEL.Page.FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2)]
		public string XLXSTZYZ_JJFS
		{
			get { return _XLXSTZYZ_JJFS; }
			set { _XLXSTZYZ_JJFS = value; }
		}

		// Factor value; it is nullable, but the update stores 0 in place of null through isnull.
		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "XLXSBJDYZZH_YZZ", CtrlName = "txtYZZ", Type = BraraRia.N_MODEL.Page.FieldType.Number, DbTitle = "因子值", DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
		public string XLXSBJDYZZH_YZZ
		{
			get { return _XLXSBJDYZZH_YZZ; }
			set { _XLXSBJDYZZH_YZZ = value; }
		}

		// Maintainer name, up to 30 characters; the update writes it along with WHRID and WHSJ.
		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "XLXSBJDYZZH_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = BraraRia.N_MODEL.Page.FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
		public string XLXSBJDYZZH_WHR
		{
			get { return _XLXSBJDYZZH_WHR; }
			set { _XLXSBJDYZZH_WHR = value; }
		}

		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "XLXSBJDYZZH_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = BraraRia.N_MODEL.Page.FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
		public string XLXSBJDYZZH_WHRID
		{
			get { return _XLXSBJDYZZH_WHRID; }
			set { _XLXSBJDYZZH_WHRID = value; }
		}

		// Maintenance time, typed DateTime in the mapping but carried as a string, with Length 10.
		[BraraRia.N_MODEL.Page.ColumnMapAttribute(DbField = "XLXSBJDYZZH_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = BraraRia.N_MODEL.Page.FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
		public string XLXSBJDYZZH_WHSJ
		{
			get { return _XLXSBJDYZZH_WHSJ; }
			set { _XLXSBJDYZZH_WHSJ = value; }
		}
	}
}
