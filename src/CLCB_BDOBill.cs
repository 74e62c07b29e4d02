/*
 * Maps one row of table XLXSCLQD in database DBERP, identified by a four-part key of model, spec,
 * standard and voltage grade, and builds the SQL to delete, insert, update and query it. Column
 * properties read and write the base record through GetField and SetField. A second set of key
 * properties keeps its own copy of the key in plain fields and copies each value into the attached
 * CLCBMX_BDOBill object. SetQuerySqlByKey and the SET part of SetUpdateSql read that copy, while
 * the OLD_* properties give the update the key the row had before, so a caller sets both groups
 * before saving.
 */
using BraraRia.N_WORKFLOW;
using BraraRia.N_CONTROL;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
	/// <summary>
	/// Binds the entity to table XLXSCLQD in DBERP, with IsWf, IsWhr and IsAttach switched off and
	/// "XLXSCLQD" as WhrPrefix.
	/// </summary>
	[EntityType(Db = "DBERP", Table = "XLXSCLQD", IsWf = false, IsWhr = false, WhrPrefix="XLXSCLQD", IsAttach = false)]
	public class CLCB_BDOBill : EntityObject
	{

		/// <summary>
		/// Holds the model key apart from the XLXSCLQD_XLXHID column value, so ModelCode and
		/// ModelCodeColumn can disagree until a caller syncs them.
		/// </summary>
		String _XLXHID;

		[System.Web.Script.Serialization.ScriptIgnore()]
		public String ModelCode
		{
			get { return _XLXHID; }
			// Also pushes the value into the detail object's SelectedModelId. If
			// MaterialCostDetail is later swapped for a new object, the new object does not
			// receive this value until ModelCode is set again.
			set { _XLXHID = value;_CLCBMX_BDOBill.SelectedModelId = value; }
		}

		String _XLGGID;

		[System.Web.Script.Serialization.ScriptIgnore()]
		public String SpecCode
		{
			get { return _XLGGID; }
			// Copies the spec key into the detail object's SelectedSpecId, in the same way as
			// ModelCode.
			set { _XLGGID = value;_CLCBMX_BDOBill.SelectedSpecId = value; }
		}

		String _ST;

		[System.Web.Script.Serialization.ScriptIgnore()]
		public String StandardCode
		{
			get { return _ST; }
			// Copies the standard key into SelectedStandardId on the detail object.
			set { _ST = value;_CLCBMX_BDOBill.SelectedStandardId = value; }
		}

		String _DYDJ;

		[System.Web.Script.Serialization.ScriptIgnore()]
		public String VoltageGrade
		{
			get { return _DYDJ; }
			// The voltage grade goes into the detail object's SelectedPriceLevelId, not a field
			// named for voltage.
			set { _DYDJ = value;_CLCBMX_BDOBill.SelectedPriceLevelId = value; }
		}

		/// <summary>
		/// OLD_XLXHID and the three OLD_* properties below must hold the key the row is stored
		/// under now, because SetUpdateSql matches the row only on them.
		/// </summary>
		String _OLD_XLXHID;

		[System.Web.Script.Serialization.ScriptIgnore()]
		public String OLD_XLXHID
		{
			get { return _OLD_XLXHID; }
			set { _OLD_XLXHID = value; }
		}

		String _OLD_XLGGID;

		[System.Web.Script.Serialization.ScriptIgnore()]
		public String OLD_XLGGID
		{
			get { return _OLD_XLGGID; }
			set { _OLD_XLGGID = value; }
		}

		String _OLD_ST;

		[System.Web.Script.Serialization.ScriptIgnore()]
		public String OLD_ST
		{
			get { return _OLD_ST; }
			set { _OLD_ST = value; }
		}

		String _OLD_DYDJ;

		[System.Web.Script.Serialization.ScriptIgnore()]
		public String OLD_DYDJ
		{
			get { return _OLD_DYDJ; }
			set { _OLD_DYDJ = value; }
		}

		bool _isKeyChange;

		public bool isKeyChange
		{
			set { _isKeyChange = value; }
		}


        /// <summary>
        /// First of four key columns. Each getter trims the stored text, so a padded value such as
        /// "YJV  " reads back as "YJV".
        /// </summary>
        [DataMember(DbField = "XLXSCLQD_XLXHID", DbTitle = "型号", IsKey = true, DbType = DbColumnType.VarChar, Len = 40, IsNullable = false, DefValue = "", CtlName = "cbxXLXHID", CtlType = FieldType.String)]
		public String ModelCodeColumn
		{
			get
			{
				return GetField("XLXSCLQD_XLXHID").ToString().Trim();
			}
			set
			{
				SetField("XLXSCLQD_XLXHID",value);
			}
		}

		/// <summary>
		/// Spec key column, bound to parameters of length 60 in every statement.
		/// </summary>
		[DataMember(DbField ="XLXSCLQD_XLGGID", DbTitle = "规格", IsKey = true, DbType = DbColumnType.VarChar, Len = 60, IsNullable = false, DefValue = "", CtlName = "txtXLGGID", CtlType = FieldType.String)]
		public String SpecCodeColumn
		{
			get
			{
				return GetField("XLXSCLQD_XLGGID").ToString().Trim();
			}
			set
			{
				SetField("XLXSCLQD_XLGGID",value);
			}
		}
		/// <summary>
		/// Standard key column, which is only 10 characters wide.
		/// </summary>
		[DataMember(DbField = "XLXSCLQD_XLBZID", DbTitle = "标准", IsKey = true, DbType = DbColumnType.VarChar, Len = 10, IsNullable = false, DefValue = "", CtlName = "cbxST", CtlType = FieldType.String)]
		public String StandardCodeColumn
		{
			get
			{
				return GetField("XLXSCLQD_XLBZID").ToString().Trim();
			}
			set
			{
				SetField("XLXSCLQD_XLBZID",value);
			}
		}

		/// <summary>
		/// The one nullable key column, with a single space as its default. Because the getter
		/// trims, that default reads back as an empty string, yet delete still binds it as part of
		/// the key.
		/// </summary>
		[DataMember(DbField ="XLXSCLQD_DYDJID", DbTitle = "电压等级", IsKey = true, DbType = DbColumnType.VarChar, Len = 20, IsNullable = true, DefValue = " ", CtlName = "cbxDYDJID", CtlType = FieldType.String)]
		public String VoltageGradeColumn
		{
			get
			{
				return GetField("XLXSCLQD_DYDJID").ToString().Trim();
			}
			set
			{
				SetField("XLXSCLQD_DYDJID",value);
			}
		}
		/// <summary>
		/// Numeric column exposed as text, with a default of "0". Callers must convert it to get a
		/// number.
		/// </summary>
		[DataMember(DbField = "XLXSCLQD_XH", DbTitle = "显示顺序", IsKey = false, DbType = DbColumnType.Number, Len = 0, IsNullable = true, DefValue = "0", CtlName = "txtXH", CtlType = FieldType.Number)]
		public String DisplayOrder
		{
			get
			{
				return GetField("XLXSCLQD_XH").ToString().Trim();
			}
			set
			{
				SetField("XLXSCLQD_XH",value);
			}
		}
		/// <summary>
		/// Material weight is stored as a number but read and written as a string.
		/// </summary>
		[DataMember(DbField = "XLXSCLQD_CLZL", DbTitle = "材料重量", IsKey = false, DbType = DbColumnType.Number, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtCLZL", CtlType = FieldType.Number)]
		public String MaterialWeight
		{
			get
			{
				return GetField("XLXSCLQD_CLZL").ToString().Trim();
			}
			set
			{
				SetField("XLXSCLQD_CLZL",value);
			}
		}
		/// <summary>
		/// Not nullable with an empty default, and written by both insert and update.
		/// </summary>
		[DataMember(DbField = "XLXSCLQD_JGCZBID", DbTitle = "结构尺重表号", IsKey = false, DbType = DbColumnType.VarChar, Len = 10, IsNullable = false, DefValue = "", CtlName = "txtJGCZBID", CtlType = FieldType.String)]
		public String StructureSizeTableId
		{
			get
			{
				return GetField("XLXSCLQD_JGCZBID").ToString().Trim();
			}
			set
			{
				SetField("XLXSCLQD_JGCZBID",value);
			}
		}

		[DataMember(DbField ="XLXSCLQD_JGCZBBBID", DbTitle = "结构尺重表版本号", IsKey = false, DbType = DbColumnType.VarChar, Len = 10, IsNullable = false, DefValue = "", CtlName = "txtJGCZBBBID", CtlType = FieldType.String)]
		public String StructureSizeTableVersion
		{
			get
			{
				return GetField("XLXSCLQD_JGCZBBBID").ToString().Trim();
			}
			set
			{
				SetField("XLXSCLQD_JGCZBBBID",value);
			}
		}
		/// <summary>
		/// Free-text remark, up to 250 characters.
		/// </summary>
		[DataMember(DbField = "XLXSCLQD_BZ", DbTitle = "备注", IsKey = false, DbType = DbColumnType.VarChar, Len = 250, IsNullable = true, DefValue = "", CtlName = "txtBZ", CtlType = FieldType.String)]
		public String Remark
		{
			get
			{
				return GetField("XLXSCLQD_BZ").ToString().Trim();
			}
			set
			{
				SetField("XLXSCLQD_BZ",value);
			}
		}
		[DataMember(DbField = "XLXSCLQD_WHR", DbTitle = "维护人", IsKey = false, DbType = DbColumnType.VarChar, Len = 30, IsNullable = true, DefValue = "", CtlName = "txtWHR", CtlType = FieldType.String)]
		public String Maintainer
		{
			get
			{
				return GetField("XLXSCLQD_WHR").ToString().Trim();
			}
			set
			{
				SetField("XLXSCLQD_WHR",value);
			}
		}

		[DataMember(DbField ="XLXSCLQD_WHRID", DbTitle = "维护人工号", IsKey = false, DbType = DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtWHRID", CtlType = FieldType.String)]
		public String MaintainerId
		{
			get
			{
				return GetField("XLXSCLQD_WHRID").ToString().Trim();
			}
			set
			{
				SetField("XLXSCLQD_WHRID",value);
			}
		}

		/// <summary>
		/// A DateTime column returned as the ToString text of the stored value, so callers must
		/// parse it to do date arithmetic.
		/// </summary>
		[DataMember(DbField ="XLXSCLQD_WHSJ", DbTitle = "维护时间", IsKey = false, DbType = DbColumnType.DateTime, Len = 8, IsNullable = true, DefValue = "", CtlName = "datWHSJ", CtlType = FieldType.DateTime)]
		public String MaintainedAt
		{
			get
			{
				return GetField("XLXSCLQD_WHSJ").ToString().Trim();
			}
			set
			{
				SetField("XLXSCLQD_WHSJ",value);
			}
		}

		/// <summary>
		/// Appends a delete keyed on all four columns to the builder the base class returns. It
		/// binds the column values, not the ModelCode-style fields.
		/// </summary>
		public override SqlBuilder SetDeleteSql()
		{
			SqlBuilder t = base.SetDeleteSql(); 
			t.Add("delete from XLXSCLQD where XLXSCLQD_XLXHID = :XLXSCLQD_XLXHID and XLXSCLQD_XLGGID = :XLXSCLQD_XLGGID and XLXSCLQD_XLBZID = :XLXSCLQD_XLBZID and XLXSCLQD_DYDJID=:XLXSCLQD_DYDJID");

            // Each parameter length matches the Len given in that column's DataMember attribute:
            // 40, 60, 10 and 20.
            t.AddParam("XLXSCLQD_XLXHID", DbColumnType.VarChar, 40, ModelCodeColumn);
            t.AddParam("XLXSCLQD_XLGGID", DbColumnType.VarChar, 60, SpecCodeColumn);
            t.AddParam("XLXSCLQD_XLBZID", DbColumnType.VarChar,10, StandardCodeColumn);
            t.AddParam("XLXSCLQD_DYDJID", DbColumnType.VarChar,20, VoltageGradeColumn);
			return t;
		}
		/// <summary>
		/// Builds one insert of 92 columns: four keys, CLZL, eighty CLJGBL columns, BZ, WHRID, WHR,
		/// WHSJ, XH, JGCZBID and JGCZBBBID. The values list is positional, so adding or removing a
		/// column means changing both lists at the same place.
		/// </summary>
		public override SqlBuilder SetInsertSql()
		{
			SqlBuilder t = base.SetInsertSql(); 

			t.Add("insert into XLXSCLQD( ");
			t.Add("XLXSCLQD_XLXHID,");
			t.Add("XLXSCLQD_XLGGID,");
			t.Add("XLXSCLQD_XLBZID,");
            t.Add("XLXSCLQD_DYDJID,");
			t.Add("XLXSCLQD_CLZL,");
            // Twenty lines of four names each give eighty CLJGBL columns, 01 to 80. None of them
            // appear in the query or update statements.
            t.Add("XLXSCLQD_CLJGBL01,XLXSCLQD_CLJGBL02,XLXSCLQD_CLJGBL03,XLXSCLQD_CLJGBL04,");
            t.Add("XLXSCLQD_CLJGBL05,XLXSCLQD_CLJGBL06,XLXSCLQD_CLJGBL07,XLXSCLQD_CLJGBL08,");
            t.Add("XLXSCLQD_CLJGBL09,XLXSCLQD_CLJGBL10,XLXSCLQD_CLJGBL11,XLXSCLQD_CLJGBL12,");
            t.Add("XLXSCLQD_CLJGBL13,XLXSCLQD_CLJGBL14,XLXSCLQD_CLJGBL15,XLXSCLQD_CLJGBL16,");
            t.Add("XLXSCLQD_CLJGBL17,XLXSCLQD_CLJGBL18,XLXSCLQD_CLJGBL19,XLXSCLQD_CLJGBL20,");
            t.Add("XLXSCLQD_CLJGBL21,XLXSCLQD_CLJGBL22,XLXSCLQD_CLJGBL23,XLXSCLQD_CLJGBL24,");
            t.Add("XLXSCLQD_CLJGBL25,XLXSCLQD_CLJGBL26,XLXSCLQD_CLJGBL27,XLXSCLQD_CLJGBL28,");
            t.Add("XLXSCLQD_CLJGBL29,XLXSCLQD_CLJGBL30,XLXSCLQD_CLJGBL31,XLXSCLQD_CLJGBL32,");
            t.Add("XLXSCLQD_CLJGBL33,XLXSCLQD_CLJGBL34,XLXSCLQD_CLJGBL35,XLXSCLQD_CLJGBL36,");
            t.Add("XLXSCLQD_CLJGBL37,XLXSCLQD_CLJGBL38,XLXSCLQD_CLJGBL39,XLXSCLQD_CLJGBL40,");
            t.Add("XLXSCLQD_CLJGBL41,XLXSCLQD_CLJGBL42,XLXSCLQD_CLJGBL43,XLXSCLQD_CLJGBL44,");
            t.Add("XLXSCLQD_CLJGBL45,XLXSCLQD_CLJGBL46,XLXSCLQD_CLJGBL47,XLXSCLQD_CLJGBL48,");
            t.Add("XLXSCLQD_CLJGBL49,XLXSCLQD_CLJGBL50,XLXSCLQD_CLJGBL51,XLXSCLQD_CLJGBL52,");
            t.Add("XLXSCLQD_CLJGBL53,XLXSCLQD_CLJGBL54,XLXSCLQD_CLJGBL55,XLXSCLQD_CLJGBL56,");
            t.Add("XLXSCLQD_CLJGBL57,XLXSCLQD_CLJGBL58,XLXSCLQD_CLJGBL59,XLXSCLQD_CLJGBL60,");
            t.Add("XLXSCLQD_CLJGBL61,XLXSCLQD_CLJGBL62,XLXSCLQD_CLJGBL63,XLXSCLQD_CLJGBL64,");
            t.Add("XLXSCLQD_CLJGBL65,XLXSCLQD_CLJGBL66,XLXSCLQD_CLJGBL67,XLXSCLQD_CLJGBL68,");
            t.Add("XLXSCLQD_CLJGBL69,XLXSCLQD_CLJGBL70,XLXSCLQD_CLJGBL71,XLXSCLQD_CLJGBL72,");
            t.Add("XLXSCLQD_CLJGBL73,XLXSCLQD_CLJGBL74,XLXSCLQD_CLJGBL75,XLXSCLQD_CLJGBL76,");
            t.Add("XLXSCLQD_CLJGBL77,XLXSCLQD_CLJGBL78,XLXSCLQD_CLJGBL79,XLXSCLQD_CLJGBL80,");
			t.Add("XLXSCLQD_BZ,");
			t.Add("XLXSCLQD_WHRID,");
			t.Add("XLXSCLQD_WHR,");

            t.Add("XLXSCLQD_WHSJ,XLXSCLQD_XH,XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID)");

			t.Add(" values(");
			t.Add(":XLXSCLQD_XLXHID,");
			t.Add(":XLXSCLQD_XLGGID,");
			t.Add(":XLXSCLQD_XLBZID,");
            t.Add(":XLXSCLQD_DYDJID,");
			t.Add(":XLXSCLQD_CLZL,");
            // Twenty lines of "1,1,1,1," give eighty literal 1 values, one for each CLJGBL column
            // above. The counts must stay equal or the insert has a column-count mismatch.
            t.Add("1,1,1,1,");
            t.Add("1,1,1,1,");
            t.Add("1,1,1,1,");
            t.Add("1,1,1,1,");
            t.Add("1,1,1,1,");
            t.Add("1,1,1,1,");
            t.Add("1,1,1,1,");
            t.Add("1,1,1,1,");
            t.Add("1,1,1,1,");
            t.Add("1,1,1,1,");
            t.Add("1,1,1,1,");
            t.Add("1,1,1,1,");
            t.Add("1,1,1,1,");
            t.Add("1,1,1,1,");
            t.Add("1,1,1,1,");
            t.Add("1,1,1,1,");
            t.Add("1,1,1,1,");
            t.Add("1,1,1,1,");
            t.Add("1,1,1,1,");
            t.Add("1,1,1,1,");
			t.Add(":XLXSCLQD_BZ,");
			t.Add(":XLXSCLQD_WHRID,");
			t.Add(":XLXSCLQD_WHR,");
			// Closes the values list in the same order as the column list: WHSJ, XH, JGCZBID,
			// JGCZBBBID.
			t.Add(":XLXSCLQD_WHSJ,:XLXSCLQD_XH,:XLXSCLQD_JGCZBID,:XLXSCLQD_JGCZBBBID)");

			return t;
		}
		/// <summary>
		/// Updates the key and data columns of the row found by its old key. The CLJGBL columns are
		/// left out, so they keep the values they had when the row was inserted.
		/// </summary>
		public override SqlBuilder SetUpdateSql()
		{
			SqlBuilder t = base.SetUpdateSql();
			
			t.Add("update XLXSCLQD set ");
            t.Add("   XLXSCLQD_XLXHID=:XLXSCLQD_XLXHID,");
            t.Add("   XLXSCLQD_XLGGID=:XLXSCLQD_XLGGID,");
            t.Add("   XLXSCLQD_XLBZID=:XLXSCLQD_XLBZID,");
            t.Add("   XLXSCLQD_DYDJID=:XLXSCLQD_DYDJID,");
            t.Add("   XLXSCLQD_CLZL=:XLXSCLQD_CLZL,");
            t.Add("   XLXSCLQD_BZ=:XLXSCLQD_BZ, ");
            t.Add("   XLXSCLQD_WHR=:XLXSCLQD_WHR, ");
            t.Add("   XLXSCLQD_WHRID=:XLXSCLQD_WHRID, ");
            t.Add("   XLXSCLQD_WHSJ=:XLXSCLQD_WHSJ,XLXSCLQD_XH=:XLXSCLQD_XH,XLXSCLQD_JGCZBID=:XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID=:XLXSCLQD_JGCZBBBID ");
            // Matching on the OLD_* key lets one statement rename a key. For example, with
            // OLD_XLGGID "3x95" and SpecCode "3x120", the row stored under "3x95" gets "3x120".
            t.Add(" where  XLXSCLQD_XLXHID = :OLD_XLXSCLQD_XLXHID and XLXSCLQD_XLGGID = :OLD_XLXSCLQD_XLGGID and XLXSCLQD_XLBZID=:OLD_XLXSCLQD_XLBZID and XLXSCLQD_DYDJID=:OLD_XLXSCLQD_DYDJID ");

            // The new key values come from the ModelCode-style fields, not the column properties,
            // so those fields must be set before building an update.
            t.AddParam("XLXSCLQD_XLXHID", DbColumnType.VarChar, 40, ModelCode);
            t.AddParam("XLXSCLQD_XLGGID", DbColumnType.VarChar, 60, SpecCode);
            t.AddParam("XLXSCLQD_XLBZID", DbColumnType.VarChar, 10, StandardCode);
            t.AddParam("XLXSCLQD_DYDJID", DbColumnType.VarChar, 20, VoltageGrade);
            // Binds the prior key from the OLD_* properties. If these still equal the new key, the
            // statement only rewrites the data columns in place.
            t.AddParam("OLD_XLXSCLQD_XLXHID", DbColumnType.VarChar, 40, OLD_XLXHID);
            t.AddParam("OLD_XLXSCLQD_XLGGID", DbColumnType.VarChar, 60, OLD_XLGGID);
            t.AddParam("OLD_XLXSCLQD_XLBZID", DbColumnType.VarChar, 10, OLD_ST);
            t.AddParam("OLD_XLXSCLQD_DYDJID", DbColumnType.VarChar, 20, OLD_DYDJ);
			return t;
		}
		
		/// <summary>
		/// Selects the twelve columns this class maps, leaving out the CLJGBL columns.
		/// </summary>
		public override SqlBuilder SetQuerySql()
		{
			SqlBuilder t = base.SetQuerySql(); 
			t.Add(" select XLXSCLQD_XLXHID, XLXSCLQD_XLGGID, XLXSCLQD_XLBZID, XLXSCLQD_DYDJID, XLXSCLQD_CLZL, ");
			t.Add("        XLXSCLQD_BZ, XLXSCLQD_WHR, XLXSCLQD_WHRID, XLXSCLQD_WHSJ,XLXSCLQD_XH,XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID ");
			t.Add(" from XLXSCLQD ");
			// The always-true "1 = 1" lets callers append further " and ..." conditions without
			// checking whether a first condition exists.
			t.Add(" where 1 = 1 ");
			return t;
		}
		/// <summary>
		/// Loads one row by its full four-column key, using the same column list as SetQuerySql.
		/// </summary>
		public override SqlBuilder SetQuerySqlByKey()
		{
			SqlBuilder t = base.SetQuerySqlByKey();
			t.Add(" select XLXSCLQD_XLXHID, XLXSCLQD_XLGGID, XLXSCLQD_XLBZID, XLXSCLQD_DYDJID, XLXSCLQD_CLZL, ");
			t.Add("        XLXSCLQD_BZ, XLXSCLQD_WHR, XLXSCLQD_WHRID, XLXSCLQD_WHSJ,XLXSCLQD_XH,XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID ");
			t.Add(" from XLXSCLQD ");
			t.Add(" where XLXSCLQD_XLXHID = :XLXSCLQD_XLXHID and XLXSCLQD_XLGGID = :XLXSCLQD_XLGGID and XLXSCLQD_XLBZID=:XLXSCLQD_XLBZID and XLXSCLQD_DYDJID=:XLXSCLQD_DYDJID ");
            // Binds the private key fields behind ModelCode, SpecCode, StandardCode and
            // VoltageGrade, so those four must be set before loading. The column properties are
            // not used here.
            t.AddParam("XLXSCLQD_XLXHID", DbColumnType.VarChar, 40, _XLXHID);
            t.AddParam("XLXSCLQD_XLGGID", DbColumnType.VarChar, 60, _XLGGID);
            t.AddParam("XLXSCLQD_XLBZID", DbColumnType.VarChar, 10, _ST);
            t.AddParam("XLXSCLQD_DYDJID", DbColumnType.VarChar, 20, _DYDJ);
			return t;
		}


        /// <summary>
        /// A detail object is created with every entity, so the key setters always have an object
        /// to write into, even before MaterialCostDetail is assigned.
        /// </summary>
        private CLCBMX_BDOBill _CLCBMX_BDOBill = new CLCBMX_BDOBill();

        /// <summary>
        /// The association joins on XLXSCLQD_XLXHID alone and sets DeleteOnNull. The setter only
        /// replaces the reference and does not copy the current key values into the new object.
        /// </summary>
        [Association(Name = "XLXSCLQD", ThisKey = "XLXSCLQD_XLXHID", OtherKey = "XLXSCLQD_XLXHID", DeleteOnNull = true, Storage = "_CLCBMX_BDOBill")]
        public CLCBMX_BDOBill MaterialCostDetail
        {
            get { return _CLCBMX_BDOBill; }
            set { _CLCBMX_BDOBill = value; }
        }
		
	}
}
