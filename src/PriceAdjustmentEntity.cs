/*
 * Maps one row of XLXSJGBYZZ, identified by the pair XLXSJGBYZZ_JGBID and XLXSJGBYZZ_YZID, onto
 * string properties for the EntityManager base class. The TableMap attribute holds the SQL for the
 * list query, single-row load, insert, update and delete. Each ColumnMap ties a property to its
 * database column and a form control name. XLXSTZYZ_YZMC and XLXSTZYZ_JJFS come only from the join
 * in the single-row load, and neither the insert nor the update writes them back.
 */
using System.Web;
using System;
using BraraRia.N_COMPRESS;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.N_HTTP;
using BraraRia.N_MODEL.PageModel;
using BraraRia.N_CONTROL.N_GRID;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote {
	/// <summary>
	/// The list query returns only the six own columns, so list rows leave the two XLXSTZYZ
	/// properties unset. The single-row load left-joins XLXSTZYZ on the factor code with MXBH
	/// 'JZJ', so a factor with no such row yields null for both. The update's where clause uses the
	/// same key parameters it assigns, so an update cannot change a row's key.
	/// </summary>
	[TableMap(DB="DBERP", DbTableName="XLXSJGBYZZ", Umid=100860004, IsWorkFlow=false, IsAttach=false, UseWhr=true,
		 QuerySelSql=@"select XLXSJGBYZZ_JGBID, XLXSJGBYZZ_YZID, XLXSJGBYZZ_YZZ, XLXSJGBYZZ_WHR, XLXSJGBYZZ_WHRID, XLXSJGBYZZ_WHSJ 
 from XLXSJGBYZZ 
 where 1=1 ",
		 EntitySelSql=@" select XLXSJGBYZZ_JGBID, XLXSJGBYZZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS, 
    XLXSJGBYZZ_YZZ, XLXSJGBYZZ_WHR, XLXSJGBYZZ_WHRID, XLXSJGBYZZ_WHSJ 
 from XLXSJGBYZZ left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSJGBYZZ_YZID and XLXSTZYZ_MXBH='JZJ' 
 where XLXSJGBYZZ_JGBID =:XLXSJGBYZZ_JGBID and XLXSJGBYZZ_YZID =:XLXSJGBYZZ_YZID",
		 UpdateSql=@" update XLXSJGBYZZ 
 set XLXSJGBYZZ_JGBID = :XLXSJGBYZZ_JGBID, XLXSJGBYZZ_YZID = :XLXSJGBYZZ_YZID, XLXSJGBYZZ_YZZ = :XLXSJGBYZZ_YZZ, XLXSJGBYZZ_WHR= :XLXSJGBYZZ_WHR, XLXSJGBYZZ_WHRID = :XLXSJGBYZZ_WHRID, XLXSJGBYZZ_WHSJ=:XLXSJGBYZZ_WHSJ 
 where XLXSJGBYZZ_JGBID =:XLXSJGBYZZ_JGBID and XLXSJGBYZZ_YZID = :XLXSJGBYZZ_YZID ",
		 InsertSql=@" insert into XLXSJGBYZZ( 
   XLXSJGBYZZ_JGBID, XLXSJGBYZZ_YZID, XLXSJGBYZZ_YZZ, XLXSJGBYZZ_WHR, XLXSJGBYZZ_WHRID, XLXSJGBYZZ_WHSJ) 
 values( 
   :XLXSJGBYZZ_JGBID, :XLXSJGBYZZ_YZID, :XLXSJGBYZZ_YZZ, :XLXSJGBYZZ_WHR, :XLXSJGBYZZ_WHRID, :XLXSJGBYZZ_WHSJ) ",
		 DeleteSql=@" delete from XLXSJGBYZZ where XLXSJGBYZZ_JGBID =:XLXSJGBYZZ_JGBID and XLXSJGBYZZ_YZID =:XLXSJGBYZZ_YZID "
	)]
	public class PriceAdjustmentEntity:EntityManager {
		private string _XLXSJGBYZZ_JGBID;
		/// <summary>
		/// First half of the composite key (IsKey), bound as :XLXSJGBYZZ_JGBID in the load, update
		/// and delete statements.
		/// </summary>
		[ColumnMap(DbField = "XLXSJGBYZZ_JGBID", CtrlName = "txtJGBID", DbTitle = "调价表编号", Type = FieldType.String,
			DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 8)]
		public string XLXSJGBYZZ_JGBID { get{return _XLXSJGBYZZ_JGBID;} set{_XLXSJGBYZZ_JGBID =value;} }

		private string _XLXSJGBYZZ_YZID;
		/// <summary>
		/// Second half of the composite key; the two key values together form the where clause of
		/// every statement except the list query.
		/// </summary>
		[ColumnMap(DbField = "XLXSJGBYZZ_YZID", CtrlName = "txtYZID", DbTitle = "调价因子编码", Type = FieldType.String,
			DefaultValue = "", IsAllowNull = false, IsKey = true, Length = 10)]
		public string XLXSJGBYZZ_YZID { get{return _XLXSJGBYZZ_YZID;} set{_XLXSJGBYZZ_YZID =value;} }

		private string _XLXSTZYZ_YZMC;
		[ColumnMap(DbField = "XLXSTZYZ_YZMC", CtrlName = "txtYZMC", DbTitle = "调价因子名称", Type = FieldType.String,
			DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 30)]
		public string XLXSTZYZ_YZMC { get{return _XLXSTZYZ_YZMC;} set{_XLXSTZYZ_YZMC =value;} }

		private string _XLXSTZYZ_JJFS;
		[ColumnMap(DbField = "XLXSTZYZ_JJFS", CtrlName = "cbxJJFS", DbTitle = "调价方式", Type = FieldType.String,
			DefaultValue = "", IsAllowNull = false, IsKey = false, Length = 2)]
		public string XLXSTZYZ_JJFS { get{return _XLXSTZYZ_JJFS;} set{_XLXSTZYZ_JJFS =value;} }

		private string _XLXSJGBYZZ_YZZ;
		/// <summary>
		/// Declared as a Number column but held as a string, with a default of "0" rather than an
		/// empty string.
		/// </summary>
		[ColumnMap(DbField = "XLXSJGBYZZ_YZZ", CtrlName = "txtYZZ", DbTitle = "因子值", Type = FieldType.Number,
			DefaultValue = "0", IsAllowNull = true, IsKey = false, Length = 0)]
		public string XLXSJGBYZZ_YZZ { get{return _XLXSJGBYZZ_YZZ;} set{_XLXSJGBYZZ_YZZ =value;} }

		private string _XLXSJGBYZZ_WHR;
		[ColumnMap(DbField = "XLXSJGBYZZ_WHR", CtrlName = "txtWHR", DbTitle = "维护人", Type = FieldType.String,
			DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30)]
		public string XLXSJGBYZZ_WHR { get{return _XLXSJGBYZZ_WHR;} set{_XLXSJGBYZZ_WHR =value;} }

		private string _XLXSJGBYZZ_WHRID;
		[ColumnMap(DbField = "XLXSJGBYZZ_WHRID", CtrlName = "txtWHRID", DbTitle = "维护人工号", Type = FieldType.String,
			DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
		public string XLXSJGBYZZ_WHRID { get{return _XLXSJGBYZZ_WHRID;} set{_XLXSJGBYZZ_WHRID =value;} }

		private string _XLXSJGBYZZ_WHSJ;
		/// <summary>
		/// A DateTime column carried as a string, like every other property in this class.
		/// </summary>
		[ColumnMap(DbField = "XLXSJGBYZZ_WHSJ", CtrlName = "datWHSJ", DbTitle = "维护时间", Type = FieldType.DateTime,
			DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10)]
		public string XLXSJGBYZZ_WHSJ { get{return _XLXSJGBYZZ_WHSJ;} set{_XLXSJGBYZZ_WHSJ =value;} }

		/// <summary>
		/// Properties start out null, because this constructor applies none of the ColumnMap
		/// DefaultValue settings.
		/// </summary>
		public PriceAdjustmentEntity() {
		}
	}
}
