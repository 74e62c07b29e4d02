/*
 * Maps one row of XLXSJGBYZZ3 to string properties and carries the SQL used to read, change and
 * remove that row. A row is identified by JGBID together with XSQYID, DTCLID, XLXHID, ZXJM and
 * YZID. For each of the four editable key parts the class also keeps an OLD_ property. The update
 * finds the stored row by those old values and writes the new ones, so the caller must load the
 * old values before a key part is edited. Null region and model values are stored and read back as
 * a single space.
 */
using System;
using System.Collections.Generic;
using System.Web;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{

	
	/// <summary>
	/// 调价表_调价因子2
	/// </summary>
	[TableMap(DB="DBERP",DbTableName="XLXSJGBYZZ3", Umid=100860026,IsWorkFlow = false,IsAttach=false, UseWhr = true, EntitySelSql=" select XLXSJGBYZZ3_JGBID,isnull(XLXSJGBYZZ3_XSQYID,' ') as XLXSJGBYZZ3_XSQYID,XLXSJGBYZZ3_DTCLID,isnull(XLXSJGBYZZ3_XLXHID,' ') as XLXSJGBYZZ3_XLXHID,XLXSJGBYZZ3_ZXJM, "+
                          "\r\n XLXSJGBYZZ3_YZID,XLXSJGBYZZ3_WHR,XLXSJGBYZZ3_WHRID,XLXSJGBYZZ3_WHSJ "+
                          "\r\n from XLXSJGBYZZ3 "+
                          "\r\n where XLXSJGBYZZ3_JGBID=:XLXSJGBYZZ3_JGBID and XLXSJGBYZZ3_XSQYID =:XLXSJGBYZZ3_XSQYID and XLXSJGBYZZ3_DTCLID =:XLXSJGBYZZ3_DTCLID and XLXSJGBYZZ3_XLXHID=:XLXSJGBYZZ3_XLXHID  "+
                          "and XLXSJGBYZZ3_ZXJM=:XLXSJGBYZZ3_ZXJM and XLXSJGBYZZ3_YZID=:XLXSJGBYZZ3_YZID"
                     , UpdateSql=" update XLXSJGBYZZ3 "+
                          "\r\n set XLXSJGBYZZ3_XSQYID= isnull(:XLXSJGBYZZ3_XSQYID,' '), XLXSJGBYZZ3_DTCLID = :XLXSJGBYZZ3_DTCLID,"+
                          "\r\n   XLXSJGBYZZ3_XLXHID = isnull(:XLXSJGBYZZ3_XLXHID,' '), XLXSJGBYZZ3_ZXJM = isnull(:XLXSJGBYZZ3_ZXJM,0) "+
                          "\r\n where XLXSJGBYZZ3_JGBID=:XLXSJGBYZZ3_JGBID and XLXSJGBYZZ3_XSQYID =:OLD_XLXSJGBYZZ3_XSQYID and XLXSJGBYZZ3_DTCLID =:OLD_XLXSJGBYZZ3_DTCLID and XLXSJGBYZZ3_XLXHID=:OLD_XLXSJGBYZZ3_XLXHID    and XLXSJGBYZZ3_ZXJM=:OLD_XLXSJGBYZZ3_ZXJM and XLXSJGBYZZ3_YZID=:XLXSJGBYZZ3_YZID "
                     , InsertSql=" select XLXSJGBYZZ3_XSQYID from XLXSJGBYZZ3 where 1 <> 1 "
                     , DeleteSql=" delete from XLXSJGBYZZ3 where XLXSJGBYZZ3_JGBID=:XLXSJGBYZZ3_JGBID and XLXSJGBYZZ3_XSQYID =:XLXSJGBYZZ3_XSQYID and XLXSJGBYZZ3_DTCLID =:XLXSJGBYZZ3_DTCLID and XLXSJGBYZZ3_XLXHID=:XLXSJGBYZZ3_XLXHID and XLXSJGBYZZ3_ZXJM=:XLXSJGBYZZ3_ZXJM "
                     )]
	public class PriceFactorEntry:EntityManager
	{
		private string _XLXSJGBYZZ3_JGBID;
		private string _XLXSJGBYZZ3_XSQYID;
		// Holds the region as it was before editing. The update's where clause compares against
		// this value while its set clause writes XLXSJGBYZZ3_XSQYID, so an unset old value matches
		// no stored row. For example, moving a row from region A to region B needs OLD_=A and a
		// current value of B.
		private string _OLD_XLXSJGBYZZ3_XSQYID;
		private string _XLXSJGBYZZ3_DTCLID;
		private string _OLD_XLXSJGBYZZ3_DTCLID;
		private string _XLXSJGBYZZ3_XLXHID;
		private string _OLD_XLXSJGBYZZ3_XLXHID;
		private string _XLXSJGBYZZ3_ZXJM;
		private string _OLD_XLXSJGBYZZ3_ZXJM;
		private string _XLXSJGBYZZ3_YZID;
		private string _XLXSJGBYZZ3_WHR;
		private string _XLXSJGBYZZ3_WHRID;
		private string _XLXSJGBYZZ3_WHSJ;

		
		// This property is not flagged as a key, but every select, update and delete statement
		// filters on it, and the update never changes it.
		[ColumnMapAttribute(DbField="XLXSJGBYZZ3_JGBID", CtrlName="txtJGBID", DbTitle="调价表", Type=FieldType.String, DefaultValue="", IsAllowNull=false, IsKey=false, Length = 8)]  		
		public string XLXSJGBYZZ3_JGBID { get { return _XLXSJGBYZZ3_JGBID; } set { _XLXSJGBYZZ3_JGBID = value;}}
		
		// The single-space default matches the select, which turns a null region into ' ' with
		// isnull, and the update, which writes ' ' for null. Lookups by this key therefore compare
		// against ' ' rather than NULL.
		[ColumnMapAttribute(DbField="XLXSJGBYZZ3_XSQYID", CtrlName="cbxXSQYID", DbTitle="销售区域", Type=FieldType.String, DefaultValue=" ", IsAllowNull=true ,IsKey = true, Length = 20)]  		
		public string XLXSJGBYZZ3_XSQYID { get { return _XLXSJGBYZZ3_XSQYID; } set { _XLXSJGBYZZ3_XSQYID = value;}}
		
		[ColumnMapAttribute(DbField="OLD_XLXSJGBYZZ3_XSQYID", CtrlName="txtOLD_XSQYID", DbTitle="原销售区域", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey =false, Length = 20, PrintVisible = false)]  		
		public string OLD_XLXSJGBYZZ3_XSQYID { get { return _OLD_XLXSJGBYZZ3_XSQYID; } set { _OLD_XLXSJGBYZZ3_XSQYID = value;}}
		
		[ColumnMapAttribute(DbField="XLXSJGBYZZ3_DTCLID", CtrlName="cbxDTCLID", DbTitle="导体材料", Type=FieldType.String, DefaultValue="", IsAllowNull=false ,IsKey = true, Length = 10)]  		
		public string XLXSJGBYZZ3_DTCLID { get { return _XLXSJGBYZZ3_DTCLID; } set { _XLXSJGBYZZ3_DTCLID = value;}}
		
		[ColumnMapAttribute(DbField="OLD_XLXSJGBYZZ3_DTCLID", CtrlName="txtOLD_DTCLID", DbTitle="原导体材料", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey =false, Length = 10, PrintVisible = false)]  		
		public string OLD_XLXSJGBYZZ3_DTCLID { get { return _OLD_XLXSJGBYZZ3_DTCLID; } set { _OLD_XLXSJGBYZZ3_DTCLID = value;}}
		
		// The model follows the same single-space rule as the region: null is read and written as
		// ' ', and the default is ' '.
		[ColumnMapAttribute(DbField="XLXSJGBYZZ3_XLXHID", CtrlName="cbxXLXHID", DbTitle="型号", Type=FieldType.String, DefaultValue=" ", IsAllowNull=true,IsKey =true, Length = 40)]  		
		public string XLXSJGBYZZ3_XLXHID { get { return _XLXSJGBYZZ3_XLXHID; } set { _XLXSJGBYZZ3_XLXHID = value;}}
		
		[ColumnMapAttribute(DbField="OLD_XLXSJGBYZZ3_XLXHID", CtrlName="txtOLD_XLXHID", DbTitle="原型号", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey =false, Length = 40, PrintVisible = false)]  		
		public string OLD_XLXSJGBYZZ3_XLXHID { get { return _OLD_XLXSJGBYZZ3_XLXHID; } set { _OLD_XLXSJGBYZZ3_XLXHID = value;}}
		
		// Held as a string although mapped as a number with default "0". The update writes 0 when
		// the parameter is null.
		[ColumnMapAttribute(DbField="XLXSJGBYZZ3_ZXJM", CtrlName="txtZXJM", DbTitle="主芯截面", Type=FieldType.Number, DefaultValue="0", IsAllowNull=false,IsKey =true, Length = 0)]  		
		public string XLXSJGBYZZ3_ZXJM { get { return _XLXSJGBYZZ3_ZXJM; } set { _XLXSJGBYZZ3_ZXJM = value;}}
		
		// Unlike the section value it mirrors, this copy is mapped as a string of length 20; the
		// update compares it directly with the stored section.
		[ColumnMapAttribute(DbField="OLD_XLXSJGBYZZ3_ZXJM", CtrlName="txtOLD_ZXJM", DbTitle="原主芯截面", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey =false, Length = 20, PrintVisible = false)]  		
		public string OLD_XLXSJGBYZZ3_ZXJM { get { return _OLD_XLXSJGBYZZ3_ZXJM; } set { _OLD_XLXSJGBYZZ3_ZXJM = value;}}
		
		// The factor code is part of the select and update match but is not in the update's set
		// clause, so an update never changes it.
		[ColumnMapAttribute(DbField="XLXSJGBYZZ3_YZID", CtrlName="txtYZID", DbTitle="调价因子编码", Type=FieldType.String, DefaultValue="", IsAllowNull=true ,IsKey = true, Length = 10)]  		
		public string XLXSJGBYZZ3_YZID { get { return _XLXSJGBYZZ3_YZID; } set { _XLXSJGBYZZ3_YZID = value;}}
		
		[ColumnMapAttribute(DbField="XLXSJGBYZZ3_WHR", CtrlName="txtWHR", DbTitle="维护人", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey =false, Length = 30)]  		
		public string XLXSJGBYZZ3_WHR { get { return _XLXSJGBYZZ3_WHR; } set { _XLXSJGBYZZ3_WHR = value;}}
		
		[ColumnMapAttribute(DbField="XLXSJGBYZZ3_WHRID", CtrlName="txtWHRID", DbTitle="维护人工号", Type=FieldType.String, DefaultValue="", IsAllowNull=true,IsKey =false, Length = 10)]  		
		public string XLXSJGBYZZ3_WHRID { get { return _XLXSJGBYZZ3_WHRID; } set { _XLXSJGBYZZ3_WHRID = value;}}
		
		[ColumnMapAttribute(DbField="XLXSJGBYZZ3_WHSJ", CtrlName="datWHSJ", DbTitle="维护时间", Type=FieldType.DateTime, DefaultValue="", IsAllowNull=true,IsKey =false, Length = 10)]  		
		public string XLXSJGBYZZ3_WHSJ { get { return _XLXSJGBYZZ3_WHSJ; } set { _XLXSJGBYZZ3_WHSJ = value;}}

	}
}
