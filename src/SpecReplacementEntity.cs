/*
 * Maps one row of the XLXSBJDXTHDZQD table in the DBERP database to a string-typed entity for the
 * EntityManager framework, which uses the TableMap SQL and the ColumnMap metadata to list, load,
 * insert, update and delete rows. The list query returns only rows whose THLX column equals
 * 'GGZZTH', ordered by XH. Load, update and delete each address a single row by the pair XH plus
 * THLX. Insert always writes the fixed literal '0.5' into XLXSBJDXTHDZQD_THYXJ, a column that no
 * property maps, and update never changes that column.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO; 
using BraraRia.N_MISPRO.Utility; 
using BraraRia.N_MISPRO.Data; 
using BraraRia.N_MISPRO.Compile;

namespace BraraRia.CableSalesQuote{
	/// <summary>
    /// 规格替换
	/// </summary>
 [TableMap( DB = "DBERP", DbTableName="XLXSBJDXTHDZQD", Umid=100860043, IsWorkFlow=false, IsAttach=false, QuerySelSql="select XLXSBJDXTHDZQD_XH, XLXSBJDXTHDZQD_THLX, XLXSBJDXTHDZQD_THQGGZF, XLXSBJDXTHDZQD_THHGGZF,  XLXSBJDXTHDZQD_WHR, XLXSBJDXTHDZQD_WHRID,XLXSBJDXTHDZQD_WHSJ from XLXSBJDXTHDZQD where XLXSBJDXTHDZQD_THLX='GGZZTH' order by XLXSBJDXTHDZQD_XH ", EntitySelSql="select XLXSBJDXTHDZQD_XH, XLXSBJDXTHDZQD_THLX, XLXSBJDXTHDZQD_THQGGZF, XLXSBJDXTHDZQD_THHGGZF,  XLXSBJDXTHDZQD_WHR, XLXSBJDXTHDZQD_WHRID,XLXSBJDXTHDZQD_WHSJ from XLXSBJDXTHDZQD  where XLXSBJDXTHDZQD_XH=:XLXSBJDXTHDZQD_XH and XLXSBJDXTHDZQD_THLX=:XLXSBJDXTHDZQD_THLX "
 ,UpdateSql="update XLXSBJDXTHDZQD set XLXSBJDXTHDZQD_THQGGZF=:XLXSBJDXTHDZQD_THQGGZF, XLXSBJDXTHDZQD_THHGGZF=:XLXSBJDXTHDZQD_THHGGZF,  XLXSBJDXTHDZQD_WHR= :XLXSBJDXTHDZQD_WHR, XLXSBJDXTHDZQD_WHRID= :XLXSBJDXTHDZQD_WHRID, XLXSBJDXTHDZQD_WHSJ= :XLXSBJDXTHDZQD_WHSJ  where XLXSBJDXTHDZQD_XH=:XLXSBJDXTHDZQD_XH and XLXSBJDXTHDZQD_THLX=:XLXSBJDXTHDZQD_THLX "
 ,InsertSql="insert into XLXSBJDXTHDZQD(XLXSBJDXTHDZQD_XH, XLXSBJDXTHDZQD_THLX, XLXSBJDXTHDZQD_THYXJ,  XLXSBJDXTHDZQD_THQGGZF, XLXSBJDXTHDZQD_THHGGZF, XLXSBJDXTHDZQD_WHR, XLXSBJDXTHDZQD_WHRID,XLXSBJDXTHDZQD_WHSJ) values(:XLXSBJDXTHDZQD_XH, :XLXSBJDXTHDZQD_THLX, '0.5',  :XLXSBJDXTHDZQD_THQGGZF, :XLXSBJDXTHDZQD_THHGGZF, :XLXSBJDXTHDZQD_WHR, :XLXSBJDXTHDZQD_WHRID, :XLXSBJDXTHDZQD_WHSJ) "
 ,DeleteSql="delete from XLXSBJDXTHDZQD where XLXSBJDXTHDZQD_XH=:XLXSBJDXTHDZQD_XH and XLXSBJDXTHDZQD_THLX=:XLXSBJDXTHDZQD_THLX "
 )]
    public class SpecReplacementEntity : EntityManager
    {
        #region " Private Fields "
            // This is half of the composite key. The entity, update and delete SQL all filter on
            // XH together with THLX, so XH alone need not be unique across THLX values. ColumnMap
            // caps it at 8 characters and gives it the default "0".
            private string _XLXSBJDXTHDZQD_XH;			//序号
			// This is the second half of the key. Its ColumnMap default "GGZZTH" is the same value
			// the list query filters on, so a row saved with any other value can still be loaded
			// by key but never appears in the list.
			private string _XLXSBJDXTHDZQD_THLX;			//替换类型
			// Both spec fields allow null and are capped at 500 characters. Update rewrites them
			// on every save, together with the maintainer fields.
			private string _XLXSBJDXTHDZQD_THQGGZF;			//替换前规格
			private string _XLXSBJDXTHDZQD_THHGGZF;			//替换后规格
			private string _XLXSBJDXTHDZQD_WHR;			//维护人
			// The maintainer ID is capped at 10 characters, while the maintainer name above is
			// capped at 30.
			private string _XLXSBJDXTHDZQD_WHRID;			//维护人工号
			// This is held as a string even though its ColumnMap declares FieldType.DateTime with
			// a length of 18. Any conversion between text and date therefore happens in the code
			// that reads the ColumnMap.
			private string _XLXSBJDXTHDZQD_WHSJ;			//维护时间
        #endregion
        #region " Public Properties "

        /// <summary>
		/// 序号
		/// </summary>
        [ColumnMap(DbField = "XLXSBJDXTHDZQD_XH", CtrlName = "txtXH", Type = FieldType.String, DbTitle = "序号", DefaultValue = "0", IsAllowNull = false, IsKey = true, Length = 8 )]	
		public string SeqNo
		{
			get{ return _XLXSBJDXTHDZQD_XH; }
			set{ _XLXSBJDXTHDZQD_XH = value; }
		}

        /// <summary>
		/// 替换类型
		/// </summary>
        [ColumnMap(DbField = "XLXSBJDXTHDZQD_THLX", CtrlName = "txtTHLX", Type = FieldType.String, DbTitle = "替换类型", DefaultValue = "GGZZTH", IsAllowNull = false, IsKey = true, Length = 20 )]	
		public string ReplaceType
		{
			get{ return _XLXSBJDXTHDZQD_THLX; }
			set{ _XLXSBJDXTHDZQD_THLX = value; }
		}

        /// <summary>
		/// 替换前规格
		/// </summary>
        [ColumnMap(DbField = "XLXSBJDXTHDZQD_THQGGZF", CtrlName = "txtTHQGGZF", Type = FieldType.String, DbTitle = "替换前规格", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 500 )]	
		public string PreReplaceSpec
		{
			get{ return _XLXSBJDXTHDZQD_THQGGZF; }
			set{ _XLXSBJDXTHDZQD_THQGGZF = value; }
		}

        /// <summary>
		/// 替换后规格
		/// </summary>
        [ColumnMap(DbField = "XLXSBJDXTHDZQD_THHGGZF", CtrlName = "txtTHHGGZF", Type = FieldType.String, DbTitle = "替换后规格", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 500 )]	
		public string PostReplaceSpec
		{
			get{ return _XLXSBJDXTHDZQD_THHGGZF; }
			set{ _XLXSBJDXTHDZQD_THHGGZF = value; }
		}

        /// <summary>
		/// 维护人
		/// </summary>
        [ColumnMap(DbField = "XLXSBJDXTHDZQD_WHR", CtrlName = "txtWHR", Type = FieldType.String, DbTitle = "维护人", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 30 )]	
		public string Maintainer
		{
			get{ return _XLXSBJDXTHDZQD_WHR; }
			set{ _XLXSBJDXTHDZQD_WHR = value; }
		}

        /// <summary>
		/// 维护人工号
		/// </summary>
        [ColumnMap(DbField = "XLXSBJDXTHDZQD_WHRID", CtrlName = "txtWHRID", Type = FieldType.String, DbTitle = "维护人工号", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 10 )]	
		public string MaintainerId
		{
			get{ return _XLXSBJDXTHDZQD_WHRID; }
			set{ _XLXSBJDXTHDZQD_WHRID = value; }
		}

        /// <summary>
		/// 维护时间
		/// </summary>
        [ColumnMap(DbField = "XLXSBJDXTHDZQD_WHSJ", CtrlName = "datWHSJ", Type = FieldType.DateTime, DbTitle = "维护时间", DefaultValue = "", IsAllowNull = true, IsKey = false, Length = 18 )]	
		public string MaintainedAt
		{
			get{ return _XLXSBJDXTHDZQD_WHSJ; }
			set{ _XLXSBJDXTHDZQD_WHSJ = value; }
		}
        #endregion
	}
}
