/*
 * Maps one row of the TJYZJDKCB table in DBERP onto string properties. The TableMap attribute on
 * the class carries the list query, the single-row query and the update, insert and delete
 * statements, and each ColumnMap ties a property to a database field and a form control. The list
 * query returns only the two cable models and the factor id, while the single-row query returns
 * every column plus the OLD copies. Every property is a plain string, numeric and date columns
 * included, whose kind is given only by the FieldType in its mapping.
 */
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.Common;


namespace BraraRia.CableSalesQuote
{
	// The table has no single id. A row is found by the before and after cable models, both
	// voltage levels, the core structure, the section range and the factor id. The entity query
	// reads each of these key columns twice, once under its own name and once under an OLD alias.
	// The update can then find the row by its loaded values while it writes the edited ones; like
	// the insert, it writes a blank voltage level, core structure or section bound as the ' ' or 0
	// that the lookups compare with.
	[TableMap(DB="DBERP",DbTableName="TJYZJDKCB",Umid=100860130,IsWorkFlow=false,UseWhr=true,
	QuerySelSql=" select TJYZJDKCB_KCQXLXHID,TJYZJDKCB_KCHXLXHID,  TJYZJDKCB_YZID  from TJYZJDKCB where 1=1",
	EntitySelSql=" select TJYZJDKCB_KCQXLXHID, TJYZJDKCB_KCQXLXHID as OLDKCQXLXHID,TJYZJDKCB_KCHXLXHID, TJYZJDKCB_KCHXLXHID AS OLDKCHXLXHID,  TJYZJDKCB_DYDJID,TJYZJDKCB_DYDJID as OLD_TJYZJDKCB_DYDJID,\r\nTJYZJDKCB_KCHDYDJID,TJYZJDKCB_KCHDYDJID as OLD_TJYZJDKCB_KCHDYDJID,TJYZJDKCB_YZID,TJYZJDKCB_JDZ,\r\nTJYZJDKCB_XXJGID,TJYZJDKCB_XXJGID as OLD_TJYZJDKCB_XXJGID,\r\nTJYZJDKCB_ZXJMXX,TJYZJDKCB_ZXJMXX as OLD_TJYZJDKCB_ZXJMXX,TJYZJDKCB_ZXJMSX,TJYZJDKCB_ZXJMSX as OLD_TJYZJDKCB_ZXJMSX,\r\nTJYZJDKCB_WHR,TJYZJDKCB_WHRID,TJYZJDKCB_WHSJ  from TJYZJDKCB where TJYZJDKCB_KCQXLXHID=isnull(:TJYZJDKCB_KCQXLXHID,' ') and TJYZJDKCB_KCHXLXHID=isnull(:TJYZJDKCB_KCHXLXHID,' ')  and TJYZJDKCB_DYDJID = isnull(:TJYZJDKCB_DYDJID,' ') and TJYZJDKCB_KCHDYDJID = isnull(:TJYZJDKCB_KCHDYDJID,' ') \r\n and TJYZJDKCB_XXJGID=isnull(:TJYZJDKCB_XXJGID,' ')  and TJYZJDKCB_ZXJMSX = isnull(:TJYZJDKCB_ZXJMSX,0) and TJYZJDKCB_ZXJMXX = isnull(:TJYZJDKCB_ZXJMXX,0) and TJYZJDKCB_YZID=isnull(:TJYZJDKCB_YZID,' ') ",
	UpdateSql=" update TJYZJDKCB set TJYZJDKCB_KCQXLXHID=:TJYZJDKCB_KCQXLXHID,TJYZJDKCB_KCHXLXHID=:TJYZJDKCB_KCHXLXHID,TJYZJDKCB_YZID=:TJYZJDKCB_YZID,TJYZJDKCB_JDZ=:TJYZJDKCB_JDZ,\r\n TJYZJDKCB_ZXJMXX=isnull(:TJYZJDKCB_ZXJMXX,0),TJYZJDKCB_ZXJMSX=isnull(:TJYZJDKCB_ZXJMSX,0),TJYZJDKCB_DYDJID=isnull(:TJYZJDKCB_DYDJID,' '),TJYZJDKCB_KCHDYDJID=isnull(:TJYZJDKCB_KCHDYDJID,' '),\r\nTJYZJDKCB_XXJGID=isnull(:TJYZJDKCB_XXJGID,' '),\r\nTJYZJDKCB_WHR=:TJYZJDKCB_WHR,TJYZJDKCB_WHRID=:TJYZJDKCB_WHRID,TJYZJDKCB_WHSJ=:TJYZJDKCB_WHSJ  where TJYZJDKCB_KCQXLXHID=isnull(:OLDKCQXLXHID,' ') and TJYZJDKCB_KCHXLXHID = isnull(:OLDKCHXLXHID,' ') \r\nand TJYZJDKCB_DYDJID=isnull(:OLD_TJYZJDKCB_DYDJID,' ')  and TJYZJDKCB_KCHDYDJID=isnull(:OLD_TJYZJDKCB_KCHDYDJID,' ') \r\nand TJYZJDKCB_XXJGID=isnull(:OLD_TJYZJDKCB_XXJGID,' ')  \r\n and TJYZJDKCB_ZXJMSX=isnull(:OLD_TJYZJDKCB_ZXJMSX,0) and TJYZJDKCB_ZXJMXX=isnull(:OLD_TJYZJDKCB_ZXJMXX,0) and TJYZJDKCB_YZID=isnull(:TJYZJDKCB_YZID,' ') ",
	InsertSql=" insert into TJYZJDKCB(TJYZJDKCB_KCQXLXHID,TJYZJDKCB_KCHXLXHID,TJYZJDKCB_ZXJMXX,TJYZJDKCB_ZXJMSX,TJYZJDKCB_DYDJID,TJYZJDKCB_KCHDYDJID,TJYZJDKCB_XXJGID,TJYZJDKCB_YZID,TJYZJDKCB_JDZ,\r\n TJYZJDKCB_WHR,TJYZJDKCB_WHRID,TJYZJDKCB_WHSJ) values(isnull(:TJYZJDKCB_KCQXLXHID,' '),isnull(:TJYZJDKCB_KCHXLXHID,' '),isnull(:TJYZJDKCB_ZXJMXX,0),isnull(:TJYZJDKCB_ZXJMSX,0),isnull(:TJYZJDKCB_DYDJID,' '),isnull(:TJYZJDKCB_KCHDYDJID,' '),isnull(:TJYZJDKCB_XXJGID,' '),isnull(:TJYZJDKCB_YZID,' '),:TJYZJDKCB_JDZ,\r\n :TJYZJDKCB_WHR,:TJYZJDKCB_WHRID,:TJYZJDKCB_WHSJ)",
	DeleteSql=" delete from TJYZJDKCB where TJYZJDKCB_KCQXLXHID=:TJYZJDKCB_KCQXLXHID and TJYZJDKCB_KCHXLXHID=:TJYZJDKCB_KCHXLXHID  and TJYZJDKCB_DYDJID=isnull(:TJYZJDKCB_DYDJID,' ') and TJYZJDKCB_KCHDYDJID=isnull(:TJYZJDKCB_KCHDYDJID,' ') \r\n and  TJYZJDKCB_XXJGID=isnull(:TJYZJDKCB_XXJGID,' ')  and TJYZJDKCB_ZXJMSX=:TJYZJDKCB_ZXJMSX and TJYZJDKCB_ZXJMXX=:TJYZJDKCB_ZXJMXX and TJYZJDKCB_YZID=:TJYZJDKCB_YZID ")]
	public class CableVoltageUpgrade : EntityManager
	{
		// Before-expansion cable model key, mapped to cbxKCQXLXHID. Unlike the voltage, core and
		// section keys it has IsAllowNull=false, and the update writes its value into the set
		// list.
		private string _TJYZJDKCB_KCQXLXHID;
		[ColumnMap(DbField="TJYZJDKCB_KCQXLXHID",CtrlName="cbxKCQXLXHID",Type=FieldType.String,DbTitle="扩充前线缆型号",DefaultValue="",IsAllowNull=false,IsKey=true,Length=40)]
		public string TJYZJDKCB_KCQXLXHID 
		{
			get { return _TJYZJDKCB_KCQXLXHID; }
			set { _TJYZJDKCB_KCQXLXHID = value; }
		}
		// Holds the before model as loaded. Only the single-row query fills it, by aliasing the
		// same column, so it equals TJYZJDKCB_KCQXLXHID until that property is edited. The
		// update's where clause reads it through isnull(…,' '), so it must still hold the loaded
		// value when the update runs, or no row matches.
		private string _OLDKCQXLXHID;
		[ColumnMap(DbField="OLDKCQXLXHID",CtrlName="txtOLDKCQXLXHID",Type=FieldType.String,DbTitle="扩充前线缆型号",DefaultValue="",IsAllowNull=true,IsKey=false,Length=40)]
		public string OLDKCQXLXHID 
		{
			get { return _OLDKCQXLXHID; }
			set { _OLDKCQXLXHID = value; }
		}
		// After-expansion cable model key, also not nullable in its mapping; the insert writes a
		// null value as ' '.
		private string _TJYZJDKCB_KCHXLXHID;
		[ColumnMap(DbField="TJYZJDKCB_KCHXLXHID",CtrlName="cbxKCHXLXHID",Type=FieldType.String,DbTitle="扩充后线缆型号",DefaultValue="",IsAllowNull=false,IsKey=true,Length=40)]
		public string TJYZJDKCB_KCHXLXHID 
		{
			get { return _TJYZJDKCB_KCHXLXHID; }
			set { _TJYZJDKCB_KCHXLXHID = value; }
		}
		// Loaded copy of the after model, read only by the update's where clause. With
		// OLDKCQXLXHID it lets an edit change either model and still find the row it came from.
		private string _OLDKCHXLXHID;
		[ColumnMap(DbField="OLDKCHXLXHID",CtrlName="txtOLDKCHXLXHID",Type=FieldType.String,DbTitle="扩充后线缆型号",DefaultValue="",IsAllowNull=true,IsKey=false,Length=40)]
		public string OLDKCHXLXHID 
		{
			get { return _OLDKCHXLXHID; }
			set { _OLDKCHXLXHID = value; }
		}
		// Nullable key. Insert and update write null as ' ', and the single-row query and the
		// delete compare a null parameter as ' ', so a row saved with no voltage level is found
		// again by passing null.
		private string _TJYZJDKCB_DYDJID;
		[ColumnMap(DbField="TJYZJDKCB_DYDJID",CtrlName="cbxDYDJID",Type=FieldType.String,DbTitle="电压等级ID",DefaultValue="",IsAllowNull=true,IsKey=true,Length=20)]
		public string TJYZJDKCB_DYDJID 
		{
			get { return _TJYZJDKCB_DYDJID; }
			set { _TJYZJDKCB_DYDJID = value; }
		}
		// Loaded voltage level for the update's where clause; marked PrintVisible=false, which the
		// two OLD model properties do not set.
		private string _OLD_TJYZJDKCB_DYDJID;
		[ColumnMap(DbField="OLD_TJYZJDKCB_DYDJID",CtrlName="txtOLD_DYDJID",DbTitle="原电压等级",Type=FieldType.String,DefaultValue="",IsAllowNull=true,IsKey=false,Length=20,PrintVisible=false)]
		public string OLD_TJYZJDKCB_DYDJID 
		{
			get { return _OLD_TJYZJDKCB_DYDJID; }
			set { _OLD_TJYZJDKCB_DYDJID = value; }
		}
		// After-expansion voltage level, handled like TJYZJDKCB_DYDJID: null is stored and matched
		// as ' '.
		private string _TJYZJDKCB_KCHDYDJID;
		[ColumnMap(DbField="TJYZJDKCB_KCHDYDJID",CtrlName="cbxKCHDYDJID",Type=FieldType.String,DbTitle="扩充后电压等级ID",DefaultValue="",IsAllowNull=true,IsKey=true,Length=20)]
		public string TJYZJDKCB_KCHDYDJID 
		{
			get { return _TJYZJDKCB_KCHDYDJID; }
			set { _TJYZJDKCB_KCHDYDJID = value; }
		}
		private string _OLD_TJYZJDKCB_KCHDYDJID;
		[ColumnMap(DbField="OLD_TJYZJDKCB_KCHDYDJID",CtrlName="txtOLD_KCHDYDJID",DbTitle="原扩充后电压等级",Type=FieldType.String,DefaultValue="",IsAllowNull=true,IsKey=false,Length=20,PrintVisible=false)]
		public string OLD_TJYZJDKCB_KCHDYDJID 
		{
			get { return _OLD_TJYZJDKCB_KCHDYDJID; }
			set { _OLD_TJYZJDKCB_KCHDYDJID = value; }
		}
		// Core structure key, mapped to a txt control rather than a cbx one; null is stored and
		// matched as ' '.
		private string _TJYZJDKCB_XXJGID;
		[ColumnMap(DbField="TJYZJDKCB_XXJGID",CtrlName="txtXXJGID",Type=FieldType.String,DbTitle="芯线结构",DefaultValue="",IsAllowNull=true,IsKey=true,Length=30)]
		public string TJYZJDKCB_XXJGID 
		{
			get { return _TJYZJDKCB_XXJGID; }
			set { _TJYZJDKCB_XXJGID = value; }
		}
		// Loaded core structure, compared in the update's where clause through isnull(…,' ').
		private string _OLD_TJYZJDKCB_XXJGID;
		[ColumnMap(DbField="OLD_TJYZJDKCB_XXJGID",CtrlName="txtOLD_XXJGID",Type=FieldType.String,DbTitle="原芯线结构",DefaultValue="",IsAllowNull=true,IsKey=false,Length=30)]
		public string OLD_TJYZJDKCB_XXJGID 
		{
			get { return _OLD_TJYZJDKCB_XXJGID; }
			set { _OLD_TJYZJDKCB_XXJGID = value; }
		}
		// Lower section bound, a Number column held as a string. Insert, update and the single-row
		// query turn null into 0. For example, a range saved with a null lower bound and an upper
		// bound of 240 is stored as 0 to 240, and it is found again by passing null and 240.
		private string _TJYZJDKCB_ZXJMXX;
		[ColumnMap(DbField="TJYZJDKCB_ZXJMXX",CtrlName="txtZXJMXX",Type=FieldType.Number,DbTitle="主芯截面下限",DefaultValue="0",IsAllowNull=true,IsKey=true,Length=8)]
		public string TJYZJDKCB_ZXJMXX 
		{
			get { return _TJYZJDKCB_ZXJMXX; }
			set { _TJYZJDKCB_ZXJMXX = value; }
		}
		// Loaded lower bound; the update's where clause compares it through isnull(…,0).
		private string _OLD_TJYZJDKCB_ZXJMXX;
		[ColumnMap(DbField="OLD_TJYZJDKCB_ZXJMXX",CtrlName="txtOLD_ZXJMXX",DbTitle="原主芯截面下限",Type=FieldType.String,DefaultValue="0",IsAllowNull=true,IsKey=false,Length=0)]
		public string OLD_TJYZJDKCB_ZXJMXX 
		{
			get { return _OLD_TJYZJDKCB_ZXJMXX; }
			set { _OLD_TJYZJDKCB_ZXJMXX = value; }
		}
		// Upper section bound, with the same null-to-0 rule; the two bounds give the section range
		// that forms part of the row's key.
		private string _TJYZJDKCB_ZXJMSX;
		[ColumnMap(DbField="TJYZJDKCB_ZXJMSX",CtrlName="txtZXJMSX",Type=FieldType.Number,DbTitle="主芯截面上限",DefaultValue="0",IsAllowNull=true,IsKey=true,Length=8)]
		public string TJYZJDKCB_ZXJMSX 
		{
			get { return _TJYZJDKCB_ZXJMSX; }
			set { _TJYZJDKCB_ZXJMSX = value; }
		}
		// Loaded upper bound, compared in the update's where clause through isnull(…,0).
		private string _OLD_TJYZJDKCB_ZXJMSX;
		[ColumnMap(DbField="OLD_TJYZJDKCB_ZXJMSX",CtrlName="txtOLD_ZXJMSX",DbTitle="原主芯截面上限",Type=FieldType.String,DefaultValue="0",IsAllowNull=true,IsKey=false,Length=0)]
		public string OLD_TJYZJDKCB_ZXJMSX 
		{
			get { return _OLD_TJYZJDKCB_ZXJMSX; }
			set { _OLD_TJYZJDKCB_ZXJMSX = value; }
		}
		// Factor id key with no OLD copy. The update's set list and where clause both read the
		// same :TJYZJDKCB_YZID parameter, and the list query returns it alongside the two models.
		private string _TJYZJDKCB_YZID;
		[ColumnMap(DbField="TJYZJDKCB_YZID",CtrlName="txtYZID",Type=FieldType.String,DbTitle="因子ID",DefaultValue="",IsAllowNull=true,IsKey=true,Length=10)]
		public string TJYZJDKCB_YZID 
		{
			get { return _TJYZJDKCB_YZID; }
			set { _TJYZJDKCB_YZID = value; }
		}
		// The row's only value column outside the keys and maintenance fields. Insert and update
		// write it as given, without isnull, and no lookup uses it.
		private string _TJYZJDKCB_JDZ;
		[ColumnMap(DbField="TJYZJDKCB_JDZ",CtrlName="txtJDZ",Type=FieldType.Number,DbTitle="综合加点",DefaultValue="0",IsAllowNull=true,IsKey=false,Length=8)]
		public string TJYZJDKCB_JDZ 
		{
			get { return _TJYZJDKCB_JDZ; }
			set { _TJYZJDKCB_JDZ = value; }
		}
		// Maintainer name. This and the next two properties are written as given by insert and
		// update, without the blank or zero substitution the key columns get.
		private string _TJYZJDKCB_WHR;
		[ColumnMap(DbField="TJYZJDKCB_WHR",CtrlName="txtWHR",Type=FieldType.String,DbTitle="维护人",DefaultValue="",IsAllowNull=true,IsKey=false,Length=30)]
		public string TJYZJDKCB_WHR 
		{
			get { return _TJYZJDKCB_WHR; }
			set { _TJYZJDKCB_WHR = value; }
		}
		private string _TJYZJDKCB_WHRID;
		[ColumnMap(DbField="TJYZJDKCB_WHRID",CtrlName="txtWHRID",Type=FieldType.String,DbTitle="维护人ID",DefaultValue="",IsAllowNull=true,IsKey=false,Length=10)]
		public string TJYZJDKCB_WHRID 
		{
			get { return _TJYZJDKCB_WHRID; }
			set { _TJYZJDKCB_WHRID = value; }
		}
		// Maintenance time, mapped as a non-nullable DateTime but held as a string; no where
		// clause in the table's SQL uses it.
		private string _TJYZJDKCB_WHSJ;
		[ColumnMap(DbField="TJYZJDKCB_WHSJ",CtrlName="datWHSJ",Type=FieldType.DateTime,DbTitle="维护时间",DefaultValue="",IsAllowNull=false,IsKey=true,Length=18)]
		public string TJYZJDKCB_WHSJ 
		{
			get { return _TJYZJDKCB_WHSJ; }
			set { _TJYZJDKCB_WHSJ = value; }
		}
	}
}
