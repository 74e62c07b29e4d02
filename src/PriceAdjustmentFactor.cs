/*
 * Maps rows of the price-adjustment factor table XLXSJGBYZZ4 to an entity whose properties are all
 * strings, with the TableMap attribute supplying the list, load, update, insert and delete SQL.
 * Each property carries a ColumnMap naming its column, form control and title, and the :parameter
 * names in the SQL match the property names. A row is identified by price table id, model, voltage
 * level, core structure and the two cross-section bounds. The OLD_ properties carry the stored
 * identifying values so UpdateSql can find a row whose identifying columns are being edited.
 * Loading a row also joins XLXSTZYZ to bring in the adjustment method.
 */
using System;
using System.Linq;
using BraraRia.N_MODEL.Page;
namespace BraraRia.CableSalesQuote
{
	// QuerySelSql's where 1=1 is always true, so further conditions can follow as plain 'and'
	// clauses. EntitySelSql loads one row by all six identifying columns plus the factor code,
	// left-joining XLXSTZYZ only for detail number 'BJD', so a factor without such a row still
	// loads, with a null method. UpdateSql and DeleteSql turn a null voltage level or core
	// structure into a single space, and UpdateSql writes 0 for null numbers. DeleteSql matches on
	// current values, not OLD_ ones. InsertSql's where 1 <> 1 returns no rows, only the column
	// shape.
	[TableMap(Umid = 100860047, DB = "DBERP", DbTableName = "XLXSJGBYZZ4", IsWorkFlow = false, IsAttach = false, UseWhr = false,
	 QuerySelSql = "select XLXSJGBYZZ4_JGBID, XLXSJGBYZZ4_XLXHID, XLXSJGBYZZ4_DYDJID, XLXSJGBYZZ4_XXJGID, XLXSJGBYZZ4_ZXJMSX, XLXSJGBYZZ4_ZXJMXX, \r\n" +
            " XLXSJGBYZZ4_YZID, XLXSJGBYZZ4_YZZ, XLXSJGBYZZ4_WHR, XLXSJGBYZZ4_WHRID, XLXSJGBYZZ4_WHSJ \r\n" +
            " from XLXSJGBYZZ4 \r\n" +
            " where 1=1 ",
       EntitySelSql = " select XLXSJGBYZZ4_JGBID, XLXSJGBYZZ4_YZID, XLXSTZYZ_JJFS,XLXSJGBYZZ4_BZ,  XLXSJGBYZZ4_XLXHID, XLXSJGBYZZ4_DYDJID, XLXSJGBYZZ4_XXJGID, XLXSJGBYZZ4_ZXJMSX, XLXSJGBYZZ4_ZXJMXX, XLXSJGBYZZ4_YZZ, XLXSJGBYZZ4_WHR, XLXSJGBYZZ4_WHRID, XLXSJGBYZZ4_WHSJ " +
        " from XLXSJGBYZZ4 left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSJGBYZZ4_YZID and XLXSTZYZ_MXBH='BJD' " +
        " where XLXSJGBYZZ4_JGBID =:XLXSJGBYZZ4_JGBID and XLXSJGBYZZ4_YZID =:XLXSJGBYZZ4_YZID  " +
        "  and XLXSJGBYZZ4_XLXHID =:XLXSJGBYZZ4_XLXHID and XLXSJGBYZZ4_DYDJID=:XLXSJGBYZZ4_DYDJID  and XLXSJGBYZZ4_XXJGID =:XLXSJGBYZZ4_XXJGID and XLXSJGBYZZ4_ZXJMSX=:XLXSJGBYZZ4_ZXJMSX and XLXSJGBYZZ4_ZXJMXX=:XLXSJGBYZZ4_ZXJMXX ",
        UpdateSql = "" +
        " update XLXSJGBYZZ4 " +
        " set XLXSJGBYZZ4_JGBID = :XLXSJGBYZZ4_JGBID,XLXSJGBYZZ4_BZ=:XLXSJGBYZZ4_BZ, " +
        " XLXSJGBYZZ4_XLXHID=:XLXSJGBYZZ4_XLXHID, XLXSJGBYZZ4_DYDJID=isnull(:XLXSJGBYZZ4_DYDJID,' '),  " +
        " XLXSJGBYZZ4_XXJGID =isnull(:XLXSJGBYZZ4_XXJGID,' '), XLXSJGBYZZ4_ZXJMSX=isnull(:XLXSJGBYZZ4_ZXJMSX,0), XLXSJGBYZZ4_ZXJMXX=isnull(:XLXSJGBYZZ4_ZXJMXX,0),XLXSJGBYZZ4_YZZ=isnull(:XLXSJGBYZZ4_YZZ,0), " +
        " XLXSJGBYZZ4_WHR=:XLXSJGBYZZ4_WHR, XLXSJGBYZZ4_WHRID=:XLXSJGBYZZ4_WHRID, XLXSJGBYZZ4_WHSJ=:XLXSJGBYZZ4_WHSJ " +
        " where XLXSJGBYZZ4_JGBID =:XLXSJGBYZZ4_JGBID  and XLXSJGBYZZ4_XLXHID =:OLD_XLXSJGBYZZ4_XLXHID and XLXSJGBYZZ4_DYDJID=:OLD_XLXSJGBYZZ4_DYDJID  " +
        " and XLXSJGBYZZ4_XXJGID =:OLD_XLXSJGBYZZ4_XXJGID and XLXSJGBYZZ4_ZXJMSX=:OLD_XLXSJGBYZZ4_ZXJMSX and XLXSJGBYZZ4_ZXJMXX=:OLD_XLXSJGBYZZ4_ZXJMXX ",
        InsertSql = " select XLXSJGBYZZ4_JGBID from XLXSJGBYZZ4 where 1 <> 1 ",
        DeleteSql = " delete from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID =:XLXSJGBYZZ4_JGBID  and XLXSJGBYZZ4_XLXHID=:XLXSJGBYZZ4_XLXHID and XLXSJGBYZZ4_DYDJID=isnull(:XLXSJGBYZZ4_DYDJID,' ') and XLXSJGBYZZ4_XXJGID=isnull(:XLXSJGBYZZ4_XXJGID,' ') and XLXSJGBYZZ4_ZXJMSX=:XLXSJGBYZZ4_ZXJMSX and XLXSJGBYZZ4_ZXJMXX=:XLXSJGBYZZ4_ZXJMXX "
        )]
	public class PriceAdjustmentFactor : EntityManager
    {
        #region 字段变量
        // UpdateSql matches the price table id by its current value, since it has no OLD_
        // counterpart, so a new value here makes the update match no row.
        private string _XLXSJGBYZZ4_JGBID;			//主键5_1	
        private string _XLXSJGBYZZ4_XLXHID;			//主键5_2	
        // UpdateSql's where clause uses the OLD_ model, voltage level, core structure and both
        // bounds. These must keep the values stored in the table while the current properties take
        // the edits, or the update matches no row.
        private string _OLD_XLXSJGBYZZ4_XLXHID;			
        private string _XLXSJGBYZZ4_DYDJID;			//主键5_3	
        private string _OLD_XLXSJGBYZZ4_DYDJID;			
        private string _XLXSJGBYZZ4_XXJGID;			//主键5_4	
        private string _OLD_XLXSJGBYZZ4_XXJGID;			
        private string _XLXSJGBYZZ4_ZXJMSX;			//主键5_5	
        private string _OLD_XLXSJGBYZZ4_ZXJMSX;			
        private string _XLXSJGBYZZ4_ZXJMXX;			//主键5_6	
        private string _OLD_XLXSJGBYZZ4_ZXJMXX;			
        private string _XLXSJGBYZZ4_YZID;			
        private string _OLD_XLXSJGBYZZ4_YZID;			
        // Read from the joined XLXSTZYZ row; none of the write statements touch it.
        private string _XLXSTZYZ_JJFS;	
        // UpdateSql writes 0 when the factor value is null.
        private string _XLXSJGBYZZ4_YZZ;			
        // Loaded by EntitySelSql and written by UpdateSql, but absent from the QuerySelSql column
        // list.
        private string _XLXSJGBYZZ4_BZ;			
        // Maintainer name, id and time are written as given, with no isnull default, so a null
        // reaches the table as null.
        private string _XLXSJGBYZZ4_WHR;			
        private string _XLXSJGBYZZ4_WHRID;			
        private string _XLXSJGBYZZ4_WHSJ;			
        #endregion

        #region 字段属性
        [ColumnMap(DbField = "XLXSJGBYZZ4_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表编号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 8)]
        public string XLXSJGBYZZ4_JGBID
		{
			get{ return _XLXSJGBYZZ4_JGBID;}
			set{ _XLXSJGBYZZ4_JGBID = value; }
		}
		// Changing the model through an update needs OLD_XLXSJGBYZZ4_XLXHID to still hold the
		// stored model.
		[ColumnMap(DbField = "XLXSJGBYZZ4_XLXHID", CtrlName = "cbxXLXHID", DbTitle = "型号", Type = FieldType.String, DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 40)]
		public string XLXSJGBYZZ4_XLXHID
		{
			get{ return _XLXSJGBYZZ4_XLXHID;}
			set{ _XLXSJGBYZZ4_XLXHID = value; }
		}
		[ColumnMap(DbField = "OLD_XLXSJGBYZZ4_XLXHID", CtrlName = "txtOLD_XLXHID", DbTitle = "原型号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 40,PrintVisible=false)]
        public string OLD_XLXSJGBYZZ4_XLXHID
		{
			get{ return _OLD_XLXSJGBYZZ4_XLXHID;}
			set{ _OLD_XLXSJGBYZZ4_XLXHID = value; }
		}
		// Though IsKey is false here, the voltage level takes part in the EntitySelSql, UpdateSql
		// and DeleteSql matches. A null becomes ' ' in update and delete, while an empty string is
		// passed unchanged.
		[ColumnMap(DbField = "XLXSJGBYZZ4_DYDJID", CtrlName = "cbxDYDJID", DbTitle = "电压等级", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20)]
		public string XLXSJGBYZZ4_DYDJID
		{
			get{ return _XLXSJGBYZZ4_DYDJID;}
			set{ _XLXSJGBYZZ4_DYDJID = value; }
		}
		[ColumnMap(DbField = "OLD_XLXSJGBYZZ4_DYDJID", CtrlName = "txtOLD_DYDJID", DbTitle = "原电压等级", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20,PrintVisible=false)]
        public string OLD_XLXSJGBYZZ4_DYDJID
		{
			get{ return _OLD_XLXSJGBYZZ4_DYDJID;}
			set{ _OLD_XLXSJGBYZZ4_DYDJID = value; }
		}
		// DefaultValue is a single space, the same value the SQL substitutes for a null core
		// structure.
		[ColumnMap(DbField = "XLXSJGBYZZ4_XXJGID", CtrlName = "txtXXJGID", DbTitle = "芯线结构", Type = FieldType.String, DefaultValue = " ", IsAllowNull = true, IsKey = false, Length = 20)]
		public string XLXSJGBYZZ4_XXJGID
		{
			get{ return _XLXSJGBYZZ4_XXJGID;}
			set{ _XLXSJGBYZZ4_XXJGID = value; }
		}
		[ColumnMap(DbField = "OLD_XLXSJGBYZZ4_XXJGID", CtrlName = "txtOLD_XXJGID", DbTitle = "原芯线结构", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 20,PrintVisible=false)]
        public string OLD_XLXSJGBYZZ4_XXJGID
		{
			get{ return _OLD_XLXSJGBYZZ4_XXJGID;}
			set{ _OLD_XLXSJGBYZZ4_XXJGID = value; }
		}
		// This is the upper end of the main-core cross-section range, and ZXJMXX is the lower end.
		// It is typed Number but held as a string. For a range 2.5 to 16, XX holds 2.5 and SX
		// holds 16, and editing either bound needs its OLD_ twin to still match the stored value.
		[ColumnMap(DbField = "XLXSJGBYZZ4_ZXJMSX", CtrlName = "txtZXJMSX", DbTitle = "主芯截面止", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true)]
		public string XLXSJGBYZZ4_ZXJMSX
		{
			get{ return _XLXSJGBYZZ4_ZXJMSX;}
			set{ _XLXSJGBYZZ4_ZXJMSX = value; }
		}
		// Unlike the current bound, the OLD_ bound is typed String and nullable; it only feeds the
		// UpdateSql where clause.
		[ColumnMap(DbField = "OLD_XLXSJGBYZZ4_ZXJMSX", CtrlName = "txtOLD_ZXJMSX", DbTitle = "原主芯截面上限", Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false)]
        public string OLD_XLXSJGBYZZ4_ZXJMSX
		{
			get{ return _OLD_XLXSJGBYZZ4_ZXJMSX;}
			set{ _OLD_XLXSJGBYZZ4_ZXJMSX = value; }
		}
		[ColumnMap(DbField = "XLXSJGBYZZ4_ZXJMXX", CtrlName = "txtZXJMXX", DbTitle = "主芯截面始", Type = FieldType.Number, DefaultValue = "0", IsAllowNull = false, IsKey = true)]
		public string XLXSJGBYZZ4_ZXJMXX
		{
			get{ return _XLXSJGBYZZ4_ZXJMXX;}
			set{ _XLXSJGBYZZ4_ZXJMXX = value; }
		}
		[ColumnMap(DbField = "OLD_XLXSJGBYZZ4_ZXJMXX", CtrlName = "txtOLD_ZXJMXX", DbTitle = "原主芯截面下限", Type = FieldType.String, DefaultValue = "0", IsAllowNull = true, IsKey = false)]
        public string OLD_XLXSJGBYZZ4_ZXJMXX
		{
			get{ return _OLD_XLXSJGBYZZ4_ZXJMXX;}
			set{ _OLD_XLXSJGBYZZ4_ZXJMXX = value; }
		}
		// EntitySelSql uses the factor code both to filter the row and to join XLXSTZYZ.
		[ColumnMap(DbField = "XLXSJGBYZZ4_YZID", CtrlName = "cbxYZID", DbTitle = "调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
		public string XLXSJGBYZZ4_YZID
		{
			get{ return _XLXSJGBYZZ4_YZID;}
			set{ _XLXSJGBYZZ4_YZID = value; }
		}
		[ColumnMap(DbField = "OLD_XLXSJGBYZZ4_YZID", CtrlName = "txtOLD_YZID", DbTitle = "原调价因子编码", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
        public string OLD_XLXSJGBYZZ4_YZID
		{
			get{ return _OLD_XLXSJGBYZZ4_YZID;}
			set{ _OLD_XLXSJGBYZZ4_YZID = value; }
		}
		// Comes from the joined table, not XLXSJGBYZZ4, and allows two characters.
		[ColumnMap(DbField = "XLXSTZYZ_JJFS", CtrlName = "cbxJJFS", DbTitle = "调价方式", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 2)]
		public string XLXSTZYZ_JJFS
		{
			get{ return _XLXSTZYZ_JJFS;}
			set{ _XLXSTZYZ_JJFS = value; }
		}				
		[ColumnMap(DbField = "XLXSJGBYZZ4_YZZ", CtrlName = "txtYZZ", Type = FieldType.Number, DbTitle = "因子值", DefaultValue = "0", IsAllowNull = true, IsKey = false)]
		public string XLXSJGBYZZ4_YZZ
		{
			get{ return _XLXSJGBYZZ4_YZZ;}
			set{ _XLXSJGBYZZ4_YZZ = value; }
		}
		[ColumnMap(DbField = "XLXSJGBYZZ4_BZ", CtrlName = "txtBZ", DbTitle = "备注", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 250)]
		public string XLXSJGBYZZ4_BZ
		{
			get{ return _XLXSJGBYZZ4_BZ;}
			set{ _XLXSJGBYZZ4_BZ = value; }
		}
		[ColumnMap(DbField = "XLXSJGBYZZ4_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
		public string XLXSJGBYZZ4_WHR
		{
			get{ return _XLXSJGBYZZ4_WHR;}
			set{ _XLXSJGBYZZ4_WHR = value; }
		}
		[ColumnMap(DbField = "XLXSJGBYZZ4_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
		public string XLXSJGBYZZ4_WHRID
		{
			get{ return _XLXSJGBYZZ4_WHRID;}
			set{ _XLXSJGBYZZ4_WHRID = value; }
		}
		// Typed DateTime but held as a string, so parsing and formatting happen outside this
		// class.
		[ColumnMap(DbField = "XLXSJGBYZZ4_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime, DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
		public string XLXSJGBYZZ4_WHSJ
		{
			get{ return _XLXSJGBYZZ4_WHSJ;}
			set{ _XLXSJGBYZZ4_WHSJ = value; }
		}
		#endregion		
	}
}
