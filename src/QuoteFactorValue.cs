/*
 * Maps one XLXSBJDYZZ row, keyed by XLXSBJDYZZ_JGBID and XLXSBJDYZZ_YZID together, to an
 * EntityManager entity. The TableMap attribute carries all the SQL for the row: a list query, a
 * single-row select, insert, update and delete, each bound to parameters named after the columns.
 * Each property's ColumnMap attribute ties it to a database field and a control name. Every value
 * is held as a string, including the numeric and date columns.
 */
using System;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
	// The single-row select left joins XLXSTZYZ on the factor ID with XLXSTZYZ_MXBH fixed to BJD,
	// so the name and JJFS columns are null when no such row exists. The list query ends with
	// where 1=1, which holds for every row, so it returns all rows unless more conditions follow.
	// The update uses the key parameters in both SET and WHERE, so it never moves a row to a new
	// key.
	[TableMap(DB="DBERP", DbTableName="XLXSBJDYZZ", Umid=100860005, IsWorkFlow=false, IsAttach=false, UseWhr=true, 
		QuerySelSql="select XLXSBJDYZZ_JGBID, XLXSBJDYZZ_YZID, XLXSBJDYZZ_YZZ, XLXSBJDYZZ_MINC, XLXSBJDYZZ_MAXC,XLXSBJDYZZ_WHR, XLXSBJDYZZ_WHRID, XLXSBJDYZZ_WHSJ \r\n from XLXSBJDYZZ \r\n where 1=1 ", 
		EntitySelSql=" select XLXSBJDYZZ_JGBID, XLXSBJDYZZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS, \r\n XLXSBJDYZZ_YZZ, XLXSBJDYZZ_MINC, XLXSBJDYZZ_MAXC, XLXSBJDYZZ_WHR, XLXSBJDYZZ_WHRID, XLXSBJDYZZ_WHSJ \r\n from XLXSBJDYZZ left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJDYZZ_YZID and XLXSTZYZ_MXBH='BJD' \r\n where XLXSBJDYZZ_JGBID =:XLXSBJDYZZ_JGBID and XLXSBJDYZZ_YZID =:XLXSBJDYZZ_YZID", 
		UpdateSql=" update XLXSBJDYZZ \r\n set XLXSBJDYZZ_JGBID = :XLXSBJDYZZ_JGBID, XLXSBJDYZZ_YZID = :XLXSBJDYZZ_YZID, XLXSBJDYZZ_YZZ = :XLXSBJDYZZ_YZZ, \r\n XLXSBJDYZZ_MINC=:XLXSBJDYZZ_MINC, XLXSBJDYZZ_MAXC=:XLXSBJDYZZ_MAXC, XLXSBJDYZZ_WHR= :XLXSBJDYZZ_WHR, XLXSBJDYZZ_WHRID = :XLXSBJDYZZ_WHRID, XLXSBJDYZZ_WHSJ=:XLXSBJDYZZ_WHSJ \r\n where XLXSBJDYZZ_JGBID =:XLXSBJDYZZ_JGBID and XLXSBJDYZZ_YZID = :XLXSBJDYZZ_YZID ", 
		InsertSql=" insert into XLXSBJDYZZ( \r\n   XLXSBJDYZZ_JGBID, XLXSBJDYZZ_YZID, XLXSBJDYZZ_YZZ, XLXSBJDYZZ_MINC, XLXSBJDYZZ_MAXC, XLXSBJDYZZ_WHR, XLXSBJDYZZ_WHRID, XLXSBJDYZZ_WHSJ) \r\n values( \r\n   :XLXSBJDYZZ_JGBID, :XLXSBJDYZZ_YZID, :XLXSBJDYZZ_YZZ, :XLXSBJDYZZ_MINC, :XLXSBJDYZZ_MAXC, :XLXSBJDYZZ_WHR, :XLXSBJDYZZ_WHRID, :XLXSBJDYZZ_WHSJ) ", 
		DeleteSql=" delete from XLXSBJDYZZ where XLXSBJDYZZ_JGBID =:XLXSBJDYZZ_JGBID and XLXSBJDYZZ_YZID =:XLXSBJDYZZ_YZID " )]
	public class QuoteFactorValue : EntityManager
	{
		#region private fields...................................
		// Backing fields for the properties below; each stays null until it is set.
		private string _XLXSBJDYZZ_JGBID;
		private string _XLXSBJDYZZ_YZID;
		private string _XLXSTZYZ_YZMC;
		private string _XLXSTZYZ_JJFS;
		private string _XLXSBJDYZZ_YZZ;
		private string _XLXSBJDYZZ_MINC;
		private string _XLXSBJDYZZ_MAXC;
		private string _XLXSBJDYZZ_WHR;
		private string _XLXSBJDYZZ_WHRID;
		private string _XLXSBJDYZZ_WHSJ;

		#endregion.............................................

		#region public properties................................

		// Together with XLXSBJDYZZ_YZID this forms the key that the select, update and delete all
		// match on.
		[ColumnMapAttribute(DbField="XLXSBJDYZZ_JGBID", CtrlName="txtJGBID", DbTitle="调价表编号", Type=FieldType.String, DefaultValue="", IsAllowNull=false, IsKey=true, Length=8)]
		public string XLXSBJDYZZ_JGBID
		{
			get{ return _XLXSBJDYZZ_JGBID; }
			set{ _XLXSBJDYZZ_JGBID = value; }
		}

		[ColumnMapAttribute(DbField="XLXSBJDYZZ_YZID", CtrlName="txtYZID", DbTitle="调价因子编码", Type=FieldType.String, DefaultValue="", IsAllowNull=false, IsKey=true, Length=10)]
		public string XLXSBJDYZZ_YZID
		{
			get{ return _XLXSBJDYZZ_YZID; }
			set{ _XLXSBJDYZZ_YZID = value; }
		}

		// XLXSTZYZ_YZMC and XLXSTZYZ_JJFS come only from the join in the single-row select;
		// neither the insert nor the update writes them.
		[ColumnMapAttribute(DbField="XLXSTZYZ_YZMC", CtrlName="txtYZMC", DbTitle="调价因子名称", Type=FieldType.String, DefaultValue="", IsAllowNull=false, IsKey=false, Length=30)]
		public string XLXSTZYZ_YZMC
		{
			get{ return _XLXSTZYZ_YZMC; }
			set{ _XLXSTZYZ_YZMC = value; }
		}

		[ColumnMapAttribute(DbField="XLXSTZYZ_JJFS", CtrlName="cbxJJFS", DbTitle="调价方式", Type=FieldType.String, DefaultValue="", IsAllowNull=false, IsKey=false, Length=2)]
		public string XLXSTZYZ_JJFS
		{
			get{ return _XLXSTZYZ_JJFS; }
			set{ _XLXSTZYZ_JJFS = value; }
		}

		// Mapped as Number with default 0, yet held in a string like every other property.
		[ColumnMapAttribute(DbField="XLXSBJDYZZ_YZZ", CtrlName="txtYZZ", Type=FieldType.Number, DbTitle="因子值", DefaultValue="0", IsAllowNull=true, IsKey=false, Length=0)]
		public string XLXSBJDYZZ_YZZ
		{
			get{ return _XLXSBJDYZZ_YZZ; }
			set{ _XLXSBJDYZZ_YZZ = value; }
		}

		// The MINC and MAXC bounds are mapped as strings of up to 250 characters, not as numbers.
		[ColumnMapAttribute(DbField="XLXSBJDYZZ_MINC", CtrlName="txtMINC", DbTitle="最小值", Type=FieldType.String, DefaultValue="", IsAllowNull=true, IsKey=false, Length=250)]
		public string XLXSBJDYZZ_MINC
		{
			get{ return _XLXSBJDYZZ_MINC; }
			set{ _XLXSBJDYZZ_MINC = value; }
		}

		[ColumnMapAttribute(DbField="XLXSBJDYZZ_MAXC", CtrlName="txtMAXC", DbTitle="最大值", Type=FieldType.String, DefaultValue="", IsAllowNull=true, IsKey=false, Length=250)]
		public string XLXSBJDYZZ_MAXC
		{
			get{ return _XLXSBJDYZZ_MAXC; }
			set{ _XLXSBJDYZZ_MAXC = value; }
		}

		[ColumnMapAttribute(DbField="XLXSBJDYZZ_WHR", CtrlName="txtWHR", DbTitle="维护人", Type=FieldType.String, DefaultValue="", IsAllowNull=true, IsKey=false, Length=30)]
		public string XLXSBJDYZZ_WHR
		{
			get{ return _XLXSBJDYZZ_WHR; }
			set{ _XLXSBJDYZZ_WHR = value; }
		}

		[ColumnMapAttribute(DbField="XLXSBJDYZZ_WHRID", CtrlName="txtWHRID", DbTitle="维护人工号", Type=FieldType.String, DefaultValue="", IsAllowNull=true, IsKey=false, Length=10)]
		public string XLXSBJDYZZ_WHRID
		{
			get{ return _XLXSBJDYZZ_WHRID; }
			set{ _XLXSBJDYZZ_WHRID = value; }
		}

		// Mapped as DateTime but held as a string, so any conversion falls to the code that fills
		// or reads it.
		[ColumnMapAttribute(DbField="XLXSBJDYZZ_WHSJ", CtrlName="datWHSJ", DbTitle="维护时间", Type=FieldType.DateTime, DefaultValue="", IsAllowNull=true, IsKey=false, Length=10)]
		public string XLXSBJDYZZ_WHSJ
		{
			get{ return _XLXSBJDYZZ_WHSJ; }
			set{ _XLXSBJDYZZ_WHSJ = value; }
		}

		#endregion.............................................



	}

}
