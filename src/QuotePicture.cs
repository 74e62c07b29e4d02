/*
 * Maps one row of table XLWBBJDML in database DBERP to properties, and supplies the SQL the base
 * entity class runs to insert, update, delete and read that row. The row is keyed by the pair
 * XLWBBJDML_BJDID and XLWBBJDML_WBBJDID. Column properties read and write through GetField and
 * SetField. BJDID and TableNumber instead keep their own copies of the key and push each value
 * into the associated object held in _MX. Lookup by key reads those copies, so they must be set
 * before it runs. On delete, rows with the same key pair are also removed from three other tables,
 * and editing is refused once XLWBBJDMX holds a row for the pair.
 */
using System;
using System.Data;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
namespace BraraRia.CableSalesQuote
{
	[N_MODEL.Page.EntityTypeAttribute(Db="DBERP",Table="XLWBBJDML",IsWf=false,IsWhr=false,WhrPrefix="XLWBBJDML",IsAttach=false)] 
    public class QuotePicture : N_MODEL.Page.EntityObject
    {
		/// <summary>
		/// Separate copy of the WBBJDID key, distinct from the XLWBBJDML_WBBJDID field value;
		/// SetQuerySqlByKey binds this copy, not the field.
		/// </summary>
		private string _WBBJDID;
		[System.Web.Script.Serialization.ScriptIgnore()]
		public string TableNumber
		{
			get
			{
				return _WBBJDID;
			}
			set
			{
				// Each assignment also writes to _MX, so after TableNumber = "T1" both _WBBJDID
				// and _MX.TableNumber hold "T1"; replacing Contents afterwards loses that value
				// until the setter runs again.
				_WBBJDID = value;
				_MX.TableNumber=value;
			}
		}
		/// <summary>
		/// Copy of the BJDID key, bound by SetQuerySqlByKey and mirrored into _MX by the setter, in
		/// the same way as _WBBJDID.
		/// </summary>
		private string _BJDID;
		[System.Web.Script.Serialization.ScriptIgnore()]
		public string BJDID
		{
			get
			{
				return _BJDID;
			}
			set
			{
				_BJDID = value;
				_MX.BJDID=value;
			}
		}
		/// <summary>
		/// One half of the two-column key; its length of 10 matches the parameter length declared
		/// in SetQuerySqlByKey.
		/// </summary>
		[N_MODEL.Page.DataMemberAttribute(DbField="XLWBBJDML_WBBJDID",DbTitle="表号",IsKey=true,DbType=DbColumnType.VarChar,Len=10,IsNullable=false,DefValue="",CtlName="txtWBBJDID",CtlType=N_MODEL.Page.FieldType.String)] 
        public string TableNumberColumn
        {
            get
            {
                // Values are trimmed on read, so a value stored with surrounding spaces reads back
                // without them.
                return GetField("XLWBBJDML_WBBJDID").ToString().Trim();
            }
            set
            {
                SetField("XLWBBJDML_WBBJDID",value);
            }
        }

		/// <summary>
		/// Other half of the key; its length of 20 matches the parameter length declared in
		/// SetQuerySqlByKey.
		/// </summary>
		[N_MODEL.Page.DataMemberAttribute(DbField="XLWBBJDML_BJDID",DbTitle="报价单号",IsKey=true,DbType=DbColumnType.VarChar,Len=20,IsNullable=false,DefValue="",CtlName="txtBJDID",CtlType=(N_MODEL.Page.FieldType)10)] 
        public string QuoteNumberColumn
        {
            get
            {
                return GetField("XLWBBJDML_BJDID").ToString().Trim();
            }
            set
            {
                SetField("XLWBBJDML_BJDID",value);
            }
        }

		[N_MODEL.Page.DataMemberAttribute(DbField="XLWBBJDML_WBBJDMC",DbTitle="表名",IsKey=false,DbType=DbColumnType.VarChar,Len=100,IsNullable=true,DefValue="",CtlName="txtWBBJDMC",CtlType=N_MODEL.Page.FieldType.String)] 
        public string TableName
        {
            get
            {
                return GetField("XLWBBJDML_WBBJDMC").ToString().Trim();
            }
            set
            {
                SetField("XLWBBJDML_WBBJDMC",value);
            }
        }

		/// <summary>
		/// Declared as a DateTime column but exposed as a string, so a read returns the trimmed
		/// text form of whatever GetField holds.
		/// </summary>
		[N_MODEL.Page.DataMemberAttribute(DbField="XLWBBJDML_DRSJ",DbTitle="导入时间",IsKey=false,DbType=DbColumnType.DateTime,Len=0,IsNullable=true,DefValue="",CtlName="datDRSJ",CtlType=(N_MODEL.Page.FieldType)4)] 
        public string ImportTime
        {
            get
            {
                return GetField("XLWBBJDML_DRSJ").ToString().Trim();
            }
            set
            {
                SetField("XLWBBJDML_DRSJ",value);
            }
        }

		/// <summary>
		/// Not nullable and defaulting to empty text; insert and update always write it.
		/// </summary>
		[N_MODEL.Page.DataMemberAttribute(DbField="XLWBBJDML_PICNAME",DbTitle="图片",IsKey=false,DbType=DbColumnType.VarChar,Len=60,IsNullable=false,DefValue="",CtlName="txtPICNAME",CtlType=N_MODEL.Page.FieldType.String)] 
        public string XLWBBJDML_PICNAME
        {
            get
            {
                return GetField("XLWBBJDML_PICNAME").ToString().Trim();
            }
            set
            {
                SetField("XLWBBJDML_PICNAME",value);
            }
        }

		/// <summary>
		/// The four row-range fields are numeric columns with a default of "0" but are exposed as
		/// strings, so callers get text rather than a number.
		/// </summary>
		[N_MODEL.Page.DataMemberAttribute(DbField="XLWBBJDML_LMHHS",DbTitle="栏目行号始",IsKey=false,DbType=DbColumnType.Number,Len=0,IsNullable=true,DefValue="0",CtlName="txtLMHHS",CtlType=(N_MODEL.Page.FieldType)2)] 
        public string ColumnRowStart
        {
            get
            {
                return GetField("XLWBBJDML_LMHHS").ToString().Trim();
            }
            set
            {
                SetField("XLWBBJDML_LMHHS",value);
            }
        }

		[N_MODEL.Page.DataMemberAttribute(DbField="XLWBBJDML_LMHHZ",DbTitle="栏目行号止",IsKey=false,DbType=DbColumnType.Number,Len=0,IsNullable=true,DefValue="0",CtlName="txtLMHHZ",CtlType=(N_MODEL.Page.FieldType)2)] 
        public string ColumnRowEnd
        {
            get
            {
                return GetField("XLWBBJDML_LMHHZ").ToString().Trim();
            }
            set
            {
                SetField("XLWBBJDML_LMHHZ",value);
            }
        }

		[N_MODEL.Page.DataMemberAttribute(DbField="XLWBBJDML_NRHHS",DbTitle="内容行号始",IsKey=false,DbType=DbColumnType.Number,Len=0,IsNullable=true,DefValue="0",CtlName="txtNRHHS",CtlType=(N_MODEL.Page.FieldType)2)] 
        public string ContentRowStart
        {
            get
            {
                return GetField("XLWBBJDML_NRHHS").ToString().Trim();
            }
            set
            {
                SetField("XLWBBJDML_NRHHS",value);
            }
        }

		[N_MODEL.Page.DataMemberAttribute(DbField="XLWBBJDML_NRHHZ",DbTitle="内容行号止",IsKey=false,DbType=DbColumnType.Number,Len=0,IsNullable=true,DefValue="0",CtlName="txtNRHHZ",CtlType=(N_MODEL.Page.FieldType)2)] 
        public string ContentRowEnd
        {
            get
            {
                return GetField("XLWBBJDML_NRHHZ").ToString().Trim();
            }
            set
            {
                SetField("XLWBBJDML_NRHHZ",value);
            }
        }

		/// <summary>
		/// The maintainer fields are written by insert and update like any other column; nothing in
		/// this class fills them.
		/// </summary>
		[N_MODEL.Page.DataMemberAttribute(DbField="XLWBBJDML_WHR",DbTitle="维护人",IsKey=false,DbType=DbColumnType.VarChar,Len=30,IsNullable=true,DefValue="",CtlName="txtWHR",CtlType=N_MODEL.Page.FieldType.String)] 
        public string MaintainerName
        {
            get
            {
                return GetField("XLWBBJDML_WHR").ToString().Trim();
            }
            set
            {
                SetField("XLWBBJDML_WHR",value);
            }
        }

		[N_MODEL.Page.DataMemberAttribute(DbField="XLWBBJDML_WHRID",DbTitle="维护人工号",IsKey=false,DbType=DbColumnType.VarChar,PrintVisible=false,Len=10,IsNullable=true,DefValue="",CtlName="txtWHRID",CtlType=(N_MODEL.Page.FieldType)10)] 
        public string MaintainerId
        {
            get
            {
                return GetField("XLWBBJDML_WHRID").ToString().Trim();
            }
            set
            {
                SetField("XLWBBJDML_WHRID",value);
            }
        }

		[N_MODEL.Page.DataMemberAttribute(DbField="XLWBBJDML_WHSJ",DbTitle="维护时间",IsKey=false,DbType=DbColumnType.DateTime,Len=8,IsNullable=true,DefValue="",CtlName="datWHSJ",CtlType=(N_MODEL.Page.FieldType)4)] 
        public string MaintainTime
        {
            get
            {
                return GetField("XLWBBJDML_WHSJ").ToString().Trim();
            }
            set
            {
                SetField("XLWBBJDML_WHSJ",value);
            }
        }


		/// <summary>
		/// Deletes by both key columns, matching the two IsKey attributes.
		/// </summary>
		public override SqlBuilder SetDeleteSql()
		{
			SqlBuilder sql=base.SetDeleteSql();
			sql.Add("delete from XLWBBJDML where XLWBBJDML_WBBJDID=:XLWBBJDML_WBBJDID and XLWBBJDML_BJDID=:XLWBBJDML_BJDID");
			return sql;
		}
		
		
		
		/// <summary>
		/// The column list and the parameter list are in the same order, and each value lines up
		/// with its column by position, so any added column needs an entry at the same place in
		/// both lists.
		/// </summary>
		public override SqlBuilder SetInsertSql()
		{
			SqlBuilder sql=base.SetInsertSql();
			sql.Add("insert into XLWBBJDML( ");
			sql.Add("XLWBBJDML_BJDID,XLWBBJDML_WBBJDID,XLWBBJDML_WBBJDMC,XLWBBJDML_PICNAME,XLWBBJDML_LMHHS,XLWBBJDML_LMHHZ,XLWBBJDML_NRHHS,XLWBBJDML_NRHHZ,XLWBBJDML_DRSJ,XLWBBJDML_WHR,XLWBBJDML_WHRID,XLWBBJDML_WHSJ)");
			sql.Add(" values(");
			sql.Add(":XLWBBJDML_BJDID,:XLWBBJDML_WBBJDID,:XLWBBJDML_WBBJDMC,:XLWBBJDML_PICNAME,:XLWBBJDML_LMHHS,:XLWBBJDML_LMHHZ,:XLWBBJDML_NRHHS,:XLWBBJDML_NRHHZ,:XLWBBJDML_DRSJ,:XLWBBJDML_WHR,:XLWBBJDML_WHRID,:XLWBBJDML_WHSJ)");
			return sql;
		}
		
		
		
		/// <summary>
		/// The key columns are assigned the same parameters that the where clause matches on, so
		/// they are written back unchanged; new key values would match no existing row.
		/// </summary>
		public override SqlBuilder SetUpdateSql()
		{
			SqlBuilder sql=base.SetUpdateSql();
			sql.Add("update XLWBBJDML set ");
			sql.Add("   XLWBBJDML_BJDID=:XLWBBJDML_BJDID,XLWBBJDML_WBBJDID=:XLWBBJDML_WBBJDID,");
			sql.Add("   XLWBBJDML_WBBJDMC=:XLWBBJDML_WBBJDMC,");
			sql.Add("   XLWBBJDML_PICNAME=:XLWBBJDML_PICNAME,");
			sql.Add("   XLWBBJDML_LMHHS=:XLWBBJDML_LMHHS,");
			sql.Add("   XLWBBJDML_LMHHZ=:XLWBBJDML_LMHHZ,");
			sql.Add("   XLWBBJDML_NRHHS=:XLWBBJDML_NRHHS,");
			sql.Add("   XLWBBJDML_NRHHZ=:XLWBBJDML_NRHHZ,");
			sql.Add("   XLWBBJDML_DRSJ=:XLWBBJDML_DRSJ,");
			sql.Add("   XLWBBJDML_WHR=:XLWBBJDML_WHR, ");
			sql.Add("   XLWBBJDML_WHRID=:XLWBBJDML_WHRID, ");
			sql.Add("   XLWBBJDML_WHSJ=:XLWBBJDML_WHSJ ");
			sql.Add(" where XLWBBJDML_BJDID=:XLWBBJDML_BJDID and XLWBBJDML_WBBJDID=:XLWBBJDML_WBBJDID");
			return sql;
		}
		
		
		
		public override SqlBuilder SetQuerySql()
		{
			SqlBuilder sql=base.SetQuerySql();
			sql.Add(" select XLWBBJDML_BJDID,XLWBBJDML_WBBJDID,XLWBBJDML_WBBJDMC,XLWBBJDML_PICNAME,XLWBBJDML_LMHHS,XLWBBJDML_LMHHZ,XLWBBJDML_NRHHS,XLWBBJDML_NRHHZ, ");
			sql.Add("        XLWBBJDML_DRSJ,XLWBBJDML_WHR,XLWBBJDML_WHRID,XLWBBJDML_WHSJ ");
			sql.Add(" from XLWBBJDML ");
			// where 1 = 1 lets any condition appended to this builder start with and.
			sql.Add(" where 1 = 1 ");
			return sql;
		}


		/// <summary>
		/// Binds _BJDID and _WBBJDID, the copies kept by the BJDID and TableNumber setters, rather
		/// than the field values; if those setters have not run, both parameters are null.
		/// </summary>
		public override SqlBuilder SetQuerySqlByKey()
		{
			SqlBuilder sql=base.SetQuerySqlByKey();
			sql.Add(" select XLWBBJDML_BJDID,XLWBBJDML_WBBJDID,XLWBBJDML_WBBJDMC,XLWBBJDML_PICNAME,XLWBBJDML_LMHHS,XLWBBJDML_LMHHZ,XLWBBJDML_NRHHS,XLWBBJDML_NRHHZ, ");
			sql.Add("        XLWBBJDML_DRSJ,XLWBBJDML_WHR,XLWBBJDML_WHRID,XLWBBJDML_WHSJ ");
			sql.Add(" from XLWBBJDML ");
			sql.Add(" where XLWBBJDML_BJDID=:XLWBBJDML_BJDID and XLWBBJDML_WBBJDID=:XLWBBJDML_WBBJDID");
			sql.AddParam("XLWBBJDML_BJDID",DbColumnType.VarChar,20,_BJDID);
			sql.AddParam("XLWBBJDML_WBBJDID",DbColumnType.VarChar,10,_WBBJDID);
			return sql;
		}
		
		
		
		/// <summary>
		/// Runs one delete for each of XLWBBJDNR, XLWBBJDLM and XLWBBJDMX on the DBERP database,
		/// each bound to this record's trimmed key pair, and then passes the same builder to
		/// base.Deleted.
		/// </summary>
		public override bool Deleted(SqlBuilder sql)
        {
			TDatabase dht=TContextDatabases.GetDatabase("DBERP");
			// Clearing before each Add means the builder holds only the statement about to be
			// executed, not the text of the previous one.
			sql.Clear();
			sql.Add("delete from XLWBBJDNR where XLWBBJDNR_BJDID=:XLWBBJDNR_BJDID and XLWBBJDNR_WBBJDID=:XLWBBJDNR_WBBJDID");
			sql.ParamByName("XLWBBJDNR_BJDID").Value=GetField("XLWBBJDML_BJDID").ToString().Trim();
			sql.ParamByName("XLWBBJDNR_WBBJDID").Value=GetField("XLWBBJDML_WBBJDID").ToString().Trim();
			dht.ExecSQL(sql);
			sql.Clear();
			sql.Add("delete from XLWBBJDLM where XLWBBJDLM_BJDID=:XLWBBJDLM_BJDID and XLWBBJDLM_WBBJDID=:XLWBBJDLM_WBBJDID");
			sql.ParamByName("XLWBBJDLM_BJDID").Value=GetField("XLWBBJDML_BJDID").ToString().Trim();
			sql.ParamByName("XLWBBJDLM_WBBJDID").Value=GetField("XLWBBJDML_WBBJDID").ToString().Trim();
			dht.ExecSQL(sql);
			sql.Clear();
			sql.Add("delete from XLWBBJDMX where XLWBBJDMX_BJDID=:XLWBBJDMX_BJDID and XLWBBJDMX_WBBJDID=:XLWBBJDMX_WBBJDID");
			sql.ParamByName("XLWBBJDMX_BJDID").Value=GetField("XLWBBJDML_BJDID").ToString().Trim();
			sql.ParamByName("XLWBBJDMX_WBBJDID").Value=GetField("XLWBBJDML_WBBJDID").ToString().Trim();
			dht.ExecSQL(sql);
			return base.Deleted(sql);
        }
		

		/// <summary>
		/// Copies this record's trimmed key fields into _MX, the same values the BJDID and
		/// TableNumber setters would otherwise have written there.
		/// </summary>
		public override bool Deleting(SqlBuilder sql)
        {
			_MX.BJDID=GetField("XLWBBJDML_BJDID").ToString().Trim();
			_MX.TableNumber=GetField("XLWBBJDML_WBBJDID").ToString().Trim();
			return base.Deleting(sql);
        }
		
		
		public override bool CanEdit()
        {
			// Single quotes in each key are doubled so the value stays inside its quoted literal;
			// a key of O'K becomes 'O''K'. When ExistsRecord reports a match in XLWBBJDMX for the
			// pair, false is returned without consulting the base rule.
			if(CMISproDataBase.ExistsRecord("DBERP",string.Format("select top 1 XLWBBJDMX_DRHH from XLWBBJDMX where XLWBBJDMX_BJDID='{0}' and XLWBBJDMX_WBBJDID='{1}'",GetField("XLWBBJDML_BJDID").ToString().Trim().Replace("'","''"),GetField("XLWBBJDML_WBBJDID").ToString().Trim().Replace("'","''"))))   return false;
			
            return base.CanEdit();
        }
        

        
		/// <summary>
		/// Storage names _MX as the field behind this association.
		/// </summary>
		[N_MODEL.Page.AssociationAttribute(Name="XLWBBJDNR",DeleteOnNull=false,Storage="_MX",OtherKey="XLWBBJDML_WBBJDID",ThisKey="XLWBBJDNR_DRHH")]
        public OutsourceQuoteDetail Contents
        {
            set { _MX = value; }
            get { return _MX; }
        }
        /// <summary>
        /// Created together with the object, so the key setters and Deleting can write into it
        /// directly; assigning null through Contents would make those writes throw.
        /// </summary>
        private OutsourceQuoteDetail _MX = new OutsourceQuoteDetail();
    }
}
