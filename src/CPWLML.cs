/*
 * Maps a row of table XLXSCPWLML in DBERP onto an EntityManager subclass, keyed by
 * XLXSCPWLML_CPWLMLID, through the same TableMap and ColumnMap attributes. Each property is a
 * plain accessor over its own field. The list query has no WHERE or ORDER BY, so it returns every
 * row in whatever order the database gives. An update may change the key: its SET clause takes the
 * new key, and its WHERE clause takes OldXLXSCPWLML_CPWLMLID, which must hold the loaded key
 * beforehand.
 */
using System;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    [TableMap(DB = "DBERP", DbTableName = "XLXSCPWLML", Umid = 100860045, IsWorkFlow = false, 
              QuerySelSql = "select XLXSCPWLML_CPWLMLID,XLXSCPWLML_CPWLMLMC,XLXSCPWLML_BZ,XLXSCPWLML_WHR,XLXSCPWLML_WHRID,XLXSCPWLML_WHSJ from XLXSCPWLML " +
					   " ",
              EntitySelSql = "select XLXSCPWLML_CPWLMLID,XLXSCPWLML_CPWLMLMC,XLXSCPWLML_BZ,XLXSCPWLML_WHR,XLXSCPWLML_WHRID,XLXSCPWLML_WHSJ from XLXSCPWLML where XLXSCPWLML_CPWLMLID=:XLXSCPWLML_CPWLMLID",
              UpdateSql = "update XLXSCPWLML set XLXSCPWLML_CPWLMLID = :XLXSCPWLML_CPWLMLID,XLXSCPWLML_CPWLMLMC = :XLXSCPWLML_CPWLMLMC,XLXSCPWLML_BZ = :XLXSCPWLML_BZ,XLXSCPWLML_WHR = :XLXSCPWLML_WHR,XLXSCPWLML_WHRID = :XLXSCPWLML_WHRID,XLXSCPWLML_WHSJ = :XLXSCPWLML_WHSJ " + 
					"where XLXSCPWLML_CPWLMLID=:OldXLXSCPWLML_CPWLMLID",
              InsertSql = "insert into XLXSCPWLML(XLXSCPWLML_CPWLMLID,XLXSCPWLML_CPWLMLMC,XLXSCPWLML_BZ,XLXSCPWLML_WHR,XLXSCPWLML_WHRID,XLXSCPWLML_WHSJ) " + 
					"values (:XLXSCPWLML_CPWLMLID,:XLXSCPWLML_CPWLMLMC,:XLXSCPWLML_BZ,:XLXSCPWLML_WHR,:XLXSCPWLML_WHRID,:XLXSCPWLML_WHSJ)", 
              DeleteSql = "delete from XLXSCPWLML where XLXSCPWLML_CPWLMLID=:XLXSCPWLML_CPWLMLID"
              )]
	public class CPWLML: EntityManager
    {
        #region Entity Fields
		/// <summary>
		/// Key value: required and declared at most 10 characters. Insert, delete and the
		/// single-row select all bind it under the parameter name XLXSCPWLML_CPWLMLID.
		/// </summary>
		private string _XLXSCPWLML_CPWLMLID;
		[ColumnMap(DbField = "XLXSCPWLML_CPWLMLID", 
            		CtrlName = "txtXLXSCPWLML_CPWLMLID", 
            		Type = FieldType.String,
					DbTitle = "目录编码", 
            		DefaultValue = "", 
	        		IsAllowNull = false,
					IsKey = true, 
            		Length   = 10)]
		public string XLXSCPWLML_CPWLMLID
		{
			set
			{
				this._XLXSCPWLML_CPWLMLID = value;
			}
			get
			{
				return this._XLXSCPWLML_CPWLMLID;
			} 
		}
		/// <summary>
		/// Not a table column. Only the update's WHERE clause reads it, and neither select returns
		/// it, so an update finds the row only if this is first set to the stored key. A null value
		/// matches no row.
		/// </summary>
		private string _OldXLXSCPWLML_CPWLMLID;
		[ColumnMap(DbField = "OldXLXSCPWLML_CPWLMLID", 
            		CtrlName = "txtOldXLXSCPWLML_CPWLMLID", 
            		Type = FieldType.String,
					DbTitle = "Old目录编码", 
            		DefaultValue = "", 
	        		IsAllowNull = true,
					IsKey = false, 
            		Length   = 10)]
		public string OldXLXSCPWLML_CPWLMLID
		{
			set
			{
				this._OldXLXSCPWLML_CPWLMLID = value;
			}
			get
			{
				return this._OldXLXSCPWLML_CPWLMLID;
			} 
		}
		/// <summary>
		/// Catalogue name: required and declared at most 30 characters, unlike the remark and
		/// maintainer fields, which allow null.
		/// </summary>
		private string _XLXSCPWLML_CPWLMLMC;
		[ColumnMap(DbField = "XLXSCPWLML_CPWLMLMC", 
            		CtrlName = "txtXLXSCPWLML_CPWLMLMC", 
            		Type = FieldType.String,
					DbTitle = "目录名称", 
            		DefaultValue = "", 
	        		IsAllowNull = false,
					IsKey = false, 
            		Length   = 30)]
		public string XLXSCPWLML_CPWLMLMC
		{
			set
			{
				this._XLXSCPWLML_CPWLMLMC = value;
			}
			get
			{
				return this._XLXSCPWLML_CPWLMLMC;
			} 
		}
		private string _XLXSCPWLML_BZ;
		[ColumnMap(DbField = "XLXSCPWLML_BZ", 
            		CtrlName = "txtXLXSCPWLML_BZ", 
            		Type = FieldType.String,
					DbTitle = "备注", 
            		DefaultValue = "", 
	        		IsAllowNull = true,
					IsKey = false, 
            		Length   = 250)]
		public string XLXSCPWLML_BZ
		{
			set
			{
				this._XLXSCPWLML_BZ = value;
			}
			get
			{
				return this._XLXSCPWLML_BZ;
			} 
		}
		private string _XLXSCPWLML_WHR;
		[ColumnMap(DbField = "XLXSCPWLML_WHR", 
            		CtrlName = "txtXLXSCPWLML_WHR", 
            		Type = FieldType.String,
					DbTitle = "维护人", 
            		DefaultValue = "", 
	        		IsAllowNull = true,
					IsKey = false, 
            		Length   = 30)]
		public string XLXSCPWLML_WHR
		{
			set
			{
				this._XLXSCPWLML_WHR = value;
			}
			get
			{
				return this._XLXSCPWLML_WHR;
			} 
		}
		/// <summary>
		/// Declared as DateTime for the form but held as a string, with a declared length of 0,
		/// unlike the other columns.
		/// </summary>
		private string _XLXSCPWLML_WHSJ;
		[ColumnMap(DbField = "XLXSCPWLML_WHSJ", 
            		CtrlName = "datXLXSCPWLML_WHSJ", 
            		Type = FieldType.DateTime,
					DbTitle = "维护时间", 
            		DefaultValue = "", 
	        		IsAllowNull = true,
					IsKey = false, 
            		Length   = 0)]
		public string XLXSCPWLML_WHSJ
		{
			set
			{
				this._XLXSCPWLML_WHSJ = value;
			}
			get
			{
				return this._XLXSCPWLML_WHSJ;
			} 
		}
		/// <summary>
		/// Maintainer ID: nullable and declared at most 10 characters, the same length as the key.
		/// </summary>
		private string _XLXSCPWLML_WHRID;
		[ColumnMap(DbField = "XLXSCPWLML_WHRID", 
            		CtrlName = "txtXLXSCPWLML_WHRID", 
            		Type = FieldType.String,
					DbTitle = "维护人ID", 
            		DefaultValue = "", 
	        		IsAllowNull = true,
					IsKey = false, 
            		Length   = 10)]
		public string XLXSCPWLML_WHRID
		{
			set
			{
				this._XLXSCPWLML_WHRID = value;
			}
			get
			{
				return this._XLXSCPWLML_WHRID;
			} 
		}
        #endregion 
    }
}
