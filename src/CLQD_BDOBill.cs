/*
 * Maps one row of table XLXSCLQD onto an entity and builds parameterised delete, insert, update
 * and query SQL on the SqlBuilder each base method returns. The row has a four-column key, and its
 * column values live in the base field set through GetField and SetField. A second copy of the key
 * is set through ModelId, Specification, Standard and VoltageLevel; it is held in private fields
 * and pushed into the attached MaterialListBill. The OLD_ properties hold the key the row had
 * before editing. SetUpdateSql writes the new key and finds the row by the old one, so both sets
 * must be assigned before it is called.
 */
using System;
using System.Web.Script.Serialization;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// The EntityType attribute binds this class to table XLXSCLQD in DBERP, and the SQL built
    /// below names that table and its columns directly, so a rename has to be made in both places.
    /// </summary>
    [EntityType(Db = "DBERP", Table = "XLXSCLQD", IsWf = false, IsWhr = true, WhrPrefix = "XLXSCLQD", IsAttach = false)]
    public class CLQD_BDOBill : EntityObject
    {
        /// <summary>
        /// 数据存取器(ENTITY.CLQDMX)
        /// </summary>
        private MaterialListBill _CLQDMX_BDOBill = new MaterialListBill();

        /// <summary> 
        /// 清单明细实体
        /// </summary>
        [
        Association(Name = "XLXSCLQD", Storage = "_CLQDMX_BDOBill", ThisKey = "XLXSCLQD_XLXHID", OtherKey = "XLXSCLQD_XLXHID", DeleteOnNull = true)
        ]
        public MaterialListBill MaterialDetails
        {
            get
            {
                return _CLQDMX_BDOBill;
            }
            set
            {
                // Replacing the detail object does not carry over codes already pushed by ModelId,
                // Specification, Standard or VoltageLevel; those setters only write into whichever
                // instance is held when they run, so assign this property before them.
                _CLQDMX_BDOBill = value;
            }
        }
        /// <summary>
        /// Client-supplied key values kept apart from the row fields held by GetField/SetField, so
        /// the two copies can differ; SetUpdateSql and SetQuerySqlByKey read these, SetDeleteSql
        /// reads the row fields.
        /// </summary>
        private string _XLXHID;
        private string _XLGGID;
        private string _ST;
        private string _DYDJ;

        /// <summary>
        /// Key values the row had before editing; SetUpdateSql binds them in its WHERE clause to
        /// locate the row being changed.
        /// </summary>
        private string _OLD_XLXHID;
        private string _OLD_XLGGID;
        private string _OLD_ST;
        private string _OLD_DYDJ;
        private bool _isKeyChange;

        /// <summary>
        /// 用于提供从客户端传来的参数
        /// </summary>
        [ScriptIgnore()]
        public string ModelId
        {
            get { return _XLXHID; }
            set
            {
                _XLXHID = value;
                // Each set also copies the value into the detail object's ModelCode;
                // Specification, Standard and VoltageLevel forward to SpecCode, StandardCode and
                // VoltageLevelCode the same way, so the details carry the same four codes as this
                // entity.
                this._CLQDMX_BDOBill.ModelCode = value;
            }
        }

        /// <summary>
        /// 用于提供从客户端传来的参数
        /// </summary>
        [ScriptIgnore()]
        public string Specification
        {
            get { return _XLGGID; }
            set
            {
                _XLGGID = value;
                this._CLQDMX_BDOBill.SpecCode = value;
            }
        }

        /// <summary>
        /// 用于提供从客户端传来的参数
        /// </summary>
        [ScriptIgnore()]
        public string Standard
        {
            get { return _ST; }
            set
            {
                _ST = value;
                this._CLQDMX_BDOBill.StandardCode = value;
            }
        }
        /// <summary>
        /// 用于提供从客户端传来的参数
        /// </summary>
        [ScriptIgnore()]
        public string VoltageLevel
        {
            get { return _DYDJ; }
            set
            {
                _DYDJ = value;
                this._CLQDMX_BDOBill.VoltageLevelCode = value;
            }
        }

        /// <summary>
        /// 用于修改型号参数
        /// </summary>
        [ScriptIgnore()]
        public string OLD_XLXHID
        {
            get { return _OLD_XLXHID; }
            set { _OLD_XLXHID = value; }
        }

        /// <summary>
        /// 用于修改规格参数
        /// </summary>
        [ScriptIgnore()]
        public string OLD_XLGGID
        {
            get { return _OLD_XLGGID; }
            set { _OLD_XLGGID = value; }
        }
        /// <summary>
        /// OLD_ST and OLD_DYDJ complete the old four-part key; SetUpdateSql binds them as
        /// OLD_XLXSCLQD_XLBZID and OLD_XLXSCLQD_DYDJID.
        /// </summary>
        [ScriptIgnore()]
        public string OLD_ST
        {
            get { return _OLD_ST; }
            set { _OLD_ST = value; }
        }
        [ScriptIgnore()]
        public string OLD_DYDJ
        {
            get { return _OLD_DYDJ; }
            set { _OLD_DYDJ = value; }
        }
        /// <summary>
        /// 用于修改规格参数
        /// </summary>
        public bool isKeyChange
        {
            set { _isKeyChange = value; }
        }

        /// <summary>
        /// Column values are stored in the base field set under the column name, and every getter
        /// here returns the stored value's ToString form trimmed at both ends. IsKey marks this as
        /// one of the four key columns used in the WHERE clauses below.
        /// </summary>
        [DataMember(DbField = "XLXSCLQD_XLXHID", DbTitle = "型号", IsKey = true, DbType = DbColumnType.VarChar, Len = 40, IsNullable = false, DefValue = "", CtlName = "cbxXLXHID", CtlType = FieldType.String)]
        public string XLXSCLQD_XLXHID
        {
            get
            {
                return this.GetField("XLXSCLQD_XLXHID").ToString().Trim();
            }

            set
            {
                this.SetField("XLXSCLQD_XLXHID", value);
            }
        }

        [DataMember(DbField = "XLXSCLQD_XLGGID", DbTitle = "规格", IsKey = true, DbType = DbColumnType.VarChar, Len = 60, IsNullable = false, DefValue = "", CtlName = "txtXLGGID", CtlType = FieldType.String)]
        public string XLXSCLQD_XLGGID
        {
            get
            {
                return this.GetField("XLXSCLQD_XLGGID").ToString().Trim();
            }

            set
            {
                this.SetField("XLXSCLQD_XLGGID", value);
            }
        }

        [DataMember(DbField = "XLXSCLQD_XLBZID", DbTitle = "标准", IsKey = true, DbType = DbColumnType.VarChar, Len = 10, IsNullable = false, DefValue = "", CtlName = "cbxST", CtlType = FieldType.String)]
        public string XLXSCLQD_XLBZID
        {
            get
            {
                return this.GetField("XLXSCLQD_XLBZID").ToString().Trim();
            }

            set
            {
                this.SetField("XLXSCLQD_XLBZID", value);
            }
        }

        /// <summary>
        /// Unlike the other three key columns this one is nullable and defaults to a single space;
        /// the getter trims, so that default reads back as an empty string.
        /// </summary>
        [DataMember(DbField = "XLXSCLQD_DYDJID", DbTitle = "电压等级", IsKey = true, DbType = DbColumnType.VarChar, Len = 20, IsNullable = true, DefValue = " ", CtlName = "cbxDYDJID", CtlType = FieldType.String)]
        public string XLXSCLQD_DYDJID
        {
            get
            {
                return this.GetField("XLXSCLQD_DYDJID").ToString().Trim();
            }

            set
            {
                this.SetField("XLXSCLQD_DYDJID", value);
            }
        }

        /// <summary>
        /// Declared as a Number column with default "0", but the property is a string, so callers
        /// pass and receive text.
        /// </summary>
        [DataMember(DbField = "XLXSCLQD_XH", DbTitle = "显示顺序", IsKey = false, DbType = DbColumnType.Number, Len = 0, IsNullable = true, DefValue = "0", CtlName = "txtXH", CtlType = FieldType.Number)]
        public string XLXSCLQD_XH
        {
            get
            {
                return this.GetField("XLXSCLQD_XH").ToString().Trim();
            }

            set
            {
                this.SetField("XLXSCLQD_XH", value);
            }
        }


        [DataMember(DbField = "XLXSCLQD_CLZL", DbTitle = "材料重量", IsKey = false, DbType = DbColumnType.Number, Len = 8, IsNullable = true, DefValue = "0", CtlName = "txtCLZL", CtlType = FieldType.Number)]
        public string XLXSCLQD_CLZL
        {
            get
            {
                return this.GetField("XLXSCLQD_CLZL").ToString().Trim();
            }

            set
            {
                this.SetField("XLXSCLQD_CLZL", value);
            }
        }

        /// <summary>
        /// StructureSizeTable's optional EXISTS filter matches XLXSCLQD rows on this column against
        /// XLJGCZBLM_JGCZBID.
        /// </summary>
        [DataMember(DbField = "XLXSCLQD_JGCZBID", DbTitle = "结构尺重表号", IsKey = false, DbType = DbColumnType.VarChar, Len = 10, IsNullable = false, DefValue = "", CtlName = "txtJGCZBID", CtlType = FieldType.String)]
        public string XLXSCLQD_JGCZBID
        {
            get
            {
                return this.GetField("XLXSCLQD_JGCZBID").ToString().Trim();
            }

            set
            {
                this.SetField("XLXSCLQD_JGCZBID", value);
            }
        }

        [DataMember(DbField = "XLXSCLQD_JGCZBBBID", DbTitle = "结构尺重表版本号", IsKey = false, DbType = DbColumnType.VarChar, Len = 10, IsNullable = false, DefValue = "", CtlName = "txtJGCZBBBID", CtlType = FieldType.String)]
        public string XLXSCLQD_JGCZBBBID
        {
            get
            {
                return this.GetField("XLXSCLQD_JGCZBBBID").ToString().Trim();
            }

            set
            {
                this.SetField("XLXSCLQD_JGCZBBBID", value);
            }
        }

        [DataMember(DbField = "XLXSCLQD_CPMLID", DbTitle = "产品目录", IsKey = false, DbType = DbColumnType.VarChar, Len = 2, IsNullable = false, DefValue = "", CtlName = "cbxCPMLID", CtlType = FieldType.String)]
        public string XLXSCLQD_CPMLID
        {
            get
            {
                return this.GetField("XLXSCLQD_CPMLID").ToString().Trim();
            }

            set
            {
                this.SetField("XLXSCLQD_CPMLID", value);
            }
        }

        [DataMember(DbField = "XLXSCLQD_BZ", DbTitle = "备注", IsKey = false, DbType = DbColumnType.VarChar, Len = 250, IsNullable = true, DefValue = "", CtlName = "txtBZ", CtlType = FieldType.String)]
        public string XLXSCLQD_BZ
        {
            get
            {
                return this.GetField("XLXSCLQD_BZ").ToString().Trim();
            }

            set
            {
                this.SetField("XLXSCLQD_BZ", value);
            }
        }

        [DataMember(DbField = "XLXSCLQD_WHR", DbTitle = "维护人", IsKey = false, DbType = DbColumnType.VarChar, Len = 30, IsNullable = true, DefValue = "", CtlName = "txtWHR", CtlType = FieldType.String)]
        public string XLXSCLQD_WHR
        {
            get
            {
                return this.GetField("XLXSCLQD_WHR").ToString().Trim();
            }

            set
            {
                this.SetField("XLXSCLQD_WHR", value);
            }
        }

        [DataMember(DbField = "XLXSCLQD_WHRID", DbTitle = "维护人工号", IsKey = false, DbType = DbColumnType.VarChar, Len = 10, IsNullable = true, DefValue = "", CtlName = "txtWHRID", CtlType = FieldType.String)]
        public string XLXSCLQD_WHRID
        {
            get
            {
                return this.GetField("XLXSCLQD_WHRID").ToString().Trim();
            }

            set
            {
                this.SetField("XLXSCLQD_WHRID", value);
            }
        }

        /// <summary>
        /// A DateTime column held as a string; the value reaches the SQL as text through the
        /// :XLXSCLQD_WHSJ placeholder.
        /// </summary>
        [DataMember(DbField = "XLXSCLQD_WHSJ", DbTitle = "维护时间", IsKey = false, DbType = DbColumnType.DateTime, Len = 8, IsNullable = true, DefValue = "", CtlName = "datWHSJ", CtlType = FieldType.DateTime)]
        public string XLXSCLQD_WHSJ
        {
            get
            {
                return this.GetField("XLXSCLQD_WHSJ").ToString().Trim();
            }

            set
            {
                this.SetField("XLXSCLQD_WHSJ", value);
            }
        }
        /// <summary>
        /// Appends a DELETE matching all four key columns to the base builder; the parameters come
        /// from the DataMember properties, so the row fields, not the values behind ModelId and the
        /// others, decide which row goes.
        /// </summary>
        public override SqlBuilder SetDeleteSql()
        {
            SqlBuilder mySql = base.SetDeleteSql(); //获取基类的mySql对象
            mySql.Add("delete from XLXSCLQD where XLXSCLQD_XLXHID = :XLXSCLQD_XLXHID and XLXSCLQD_XLGGID = :XLXSCLQD_XLGGID and XLXSCLQD_XLBZID = :XLXSCLQD_XLBZID and XLXSCLQD_DYDJID=:XLXSCLQD_DYDJID");
            // Parameter sizes 40, 60, 10 and 20 repeat the Len values on the key DataMember
            // attributes; a column width change must be made in both places.
            mySql.AddParam("XLXSCLQD_XLXHID", DbColumnType.VarChar, 40, this.XLXSCLQD_XLXHID);
            mySql.AddParam("XLXSCLQD_XLGGID", DbColumnType.VarChar, 60, this.XLXSCLQD_XLGGID);
            mySql.AddParam("XLXSCLQD_XLBZID", DbColumnType.VarChar, 10, this.XLXSCLQD_XLBZID);
            mySql.AddParam("XLXSCLQD_DYDJID", DbColumnType.VarChar, 20, this.XLXSCLQD_DYDJID);
            return mySql;
        }

        /// <summary>
        /// The column list and the values list must stay aligned position by position: five leading
        /// columns, eighty CLJGBL columns, then BZ, WHRID, WHR, WHSJ, XH, JGCZBID, JGCZBBBID and
        /// CPMLID.
        /// </summary>
        public override SqlBuilder SetInsertSql()
        {
            SqlBuilder mySql = base.SetInsertSql(); //获取基类的mySql对象
            mySql.Add("insert into XLXSCLQD( ");
            mySql.Add("XLXSCLQD_XLXHID,");
            mySql.Add("XLXSCLQD_XLGGID,");
            mySql.Add("XLXSCLQD_XLBZID,");
            mySql.Add("XLXSCLQD_DYDJID,");
            mySql.Add("XLXSCLQD_CLZL,");
            // Twenty lines of four name XLXSCLQD_CLJGBL01 through XLXSCLQD_CLJGBL80, eighty
            // columns in all.
            mySql.Add("XLXSCLQD_CLJGBL01,XLXSCLQD_CLJGBL02,XLXSCLQD_CLJGBL03,XLXSCLQD_CLJGBL04,");
            mySql.Add("XLXSCLQD_CLJGBL05,XLXSCLQD_CLJGBL06,XLXSCLQD_CLJGBL07,XLXSCLQD_CLJGBL08,");
            mySql.Add("XLXSCLQD_CLJGBL09,XLXSCLQD_CLJGBL10,XLXSCLQD_CLJGBL11,XLXSCLQD_CLJGBL12,");
            mySql.Add("XLXSCLQD_CLJGBL13,XLXSCLQD_CLJGBL14,XLXSCLQD_CLJGBL15,XLXSCLQD_CLJGBL16,");
            mySql.Add("XLXSCLQD_CLJGBL17,XLXSCLQD_CLJGBL18,XLXSCLQD_CLJGBL19,XLXSCLQD_CLJGBL20,");
            mySql.Add("XLXSCLQD_CLJGBL21,XLXSCLQD_CLJGBL22,XLXSCLQD_CLJGBL23,XLXSCLQD_CLJGBL24,");
            mySql.Add("XLXSCLQD_CLJGBL25,XLXSCLQD_CLJGBL26,XLXSCLQD_CLJGBL27,XLXSCLQD_CLJGBL28,");
            mySql.Add("XLXSCLQD_CLJGBL29,XLXSCLQD_CLJGBL30,XLXSCLQD_CLJGBL31,XLXSCLQD_CLJGBL32,");
            mySql.Add("XLXSCLQD_CLJGBL33,XLXSCLQD_CLJGBL34,XLXSCLQD_CLJGBL35,XLXSCLQD_CLJGBL36,");
            mySql.Add("XLXSCLQD_CLJGBL37,XLXSCLQD_CLJGBL38,XLXSCLQD_CLJGBL39,XLXSCLQD_CLJGBL40,");
            mySql.Add("XLXSCLQD_CLJGBL41,XLXSCLQD_CLJGBL42,XLXSCLQD_CLJGBL43,XLXSCLQD_CLJGBL44,");
            mySql.Add("XLXSCLQD_CLJGBL45,XLXSCLQD_CLJGBL46,XLXSCLQD_CLJGBL47,XLXSCLQD_CLJGBL48,");
            mySql.Add("XLXSCLQD_CLJGBL49,XLXSCLQD_CLJGBL50,XLXSCLQD_CLJGBL51,XLXSCLQD_CLJGBL52,");
            mySql.Add("XLXSCLQD_CLJGBL53,XLXSCLQD_CLJGBL54,XLXSCLQD_CLJGBL55,XLXSCLQD_CLJGBL56,");
            mySql.Add("XLXSCLQD_CLJGBL57,XLXSCLQD_CLJGBL58,XLXSCLQD_CLJGBL59,XLXSCLQD_CLJGBL60,");
            mySql.Add("XLXSCLQD_CLJGBL61,XLXSCLQD_CLJGBL62,XLXSCLQD_CLJGBL63,XLXSCLQD_CLJGBL64,");
            mySql.Add("XLXSCLQD_CLJGBL65,XLXSCLQD_CLJGBL66,XLXSCLQD_CLJGBL67,XLXSCLQD_CLJGBL68,");
            mySql.Add("XLXSCLQD_CLJGBL69,XLXSCLQD_CLJGBL70,XLXSCLQD_CLJGBL71,XLXSCLQD_CLJGBL72,");
            mySql.Add("XLXSCLQD_CLJGBL73,XLXSCLQD_CLJGBL74,XLXSCLQD_CLJGBL75,XLXSCLQD_CLJGBL76,");
            mySql.Add("XLXSCLQD_CLJGBL77,XLXSCLQD_CLJGBL78,XLXSCLQD_CLJGBL79,XLXSCLQD_CLJGBL80,");
            mySql.Add("XLXSCLQD_BZ,");
            mySql.Add("XLXSCLQD_WHRID,");
            mySql.Add("XLXSCLQD_WHR,");
            mySql.Add("XLXSCLQD_WHSJ,XLXSCLQD_XH,XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_CPMLID)");
            mySql.Add(" values(");
            mySql.Add(":XLXSCLQD_XLXHID,");
            mySql.Add(":XLXSCLQD_XLGGID,");
            mySql.Add(":XLXSCLQD_XLBZID,");
            mySql.Add(":XLXSCLQD_DYDJID,");
            mySql.Add(":XLXSCLQD_CLZL,");
            // One literal 1 per CLJGBL column: these twenty lines of four give the eighty values
            // matching the columns listed from XLXSCLQD_CLJGBL01 to XLXSCLQD_CLJGBL80.
            mySql.Add("1,1,1,1,");
            mySql.Add("1,1,1,1,");
            mySql.Add("1,1,1,1,");
            mySql.Add("1,1,1,1,");
            mySql.Add("1,1,1,1,");
            mySql.Add("1,1,1,1,");
            mySql.Add("1,1,1,1,");
            mySql.Add("1,1,1,1,");
            mySql.Add("1,1,1,1,");
            mySql.Add("1,1,1,1,");
            mySql.Add("1,1,1,1,");
            mySql.Add("1,1,1,1,");
            mySql.Add("1,1,1,1,");
            mySql.Add("1,1,1,1,");
            mySql.Add("1,1,1,1,");
            mySql.Add("1,1,1,1,");
            mySql.Add("1,1,1,1,");
            mySql.Add("1,1,1,1,");
            mySql.Add("1,1,1,1,");
            mySql.Add("1,1,1,1,");
            // The trailing placeholders follow the column order above, including WHRID before WHR.
            mySql.Add(":XLXSCLQD_BZ,");
            mySql.Add(":XLXSCLQD_WHRID,");
            mySql.Add(":XLXSCLQD_WHR,");
            mySql.Add(":XLXSCLQD_WHSJ,:XLXSCLQD_XH,:XLXSCLQD_JGCZBID,:XLXSCLQD_JGCZBBBID,:XLXSCLQD_CPMLID)");
            return mySql;
        }

        /// <summary>
        /// Rewrites the key and the other header columns of one row; the CLJGBL columns are not in
        /// the SET list, so an update leaves them as they are.
        /// </summary>
        public override SqlBuilder SetUpdateSql()
        {
            SqlBuilder mySql = base.SetUpdateSql(); //获取基类的mySql对象
            mySql.Add("update XLXSCLQD set ");
            mySql.Add("   XLXSCLQD_XLXHID=:XLXSCLQD_XLXHID,");
            mySql.Add("   XLXSCLQD_XLGGID=:XLXSCLQD_XLGGID,");
            mySql.Add("   XLXSCLQD_XLBZID=:XLXSCLQD_XLBZID,");
            mySql.Add("   XLXSCLQD_DYDJID=:XLXSCLQD_DYDJID,");
            mySql.Add("   XLXSCLQD_CLZL=:XLXSCLQD_CLZL,");
            mySql.Add("   XLXSCLQD_BZ=:XLXSCLQD_BZ, ");
            mySql.Add("   XLXSCLQD_WHR=:XLXSCLQD_WHR, ");
            mySql.Add("   XLXSCLQD_WHRID=:XLXSCLQD_WHRID, ");
            mySql.Add("   XLXSCLQD_WHSJ=:XLXSCLQD_WHSJ,XLXSCLQD_XH=:XLXSCLQD_XH,XLXSCLQD_JGCZBID=:XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID=:XLXSCLQD_JGCZBBBID,XLXSCLQD_CPMLID=:XLXSCLQD_CPMLID ");
            // The WHERE side uses the OLD_ parameters, so the row is found by its previous key.
            // For example, with OLD_XLXHID "A" and ModelId "B", the row whose model is A is
            // rewritten with model B; if old and new values match, the key stays the same.
            mySql.Add(" where  XLXSCLQD_XLXHID = :OLD_XLXSCLQD_XLXHID and XLXSCLQD_XLGGID = :OLD_XLXSCLQD_XLGGID and XLXSCLQD_XLBZID=:OLD_XLXSCLQD_XLBZID and XLXSCLQD_DYDJID=:OLD_XLXSCLQD_DYDJID ");
            // New key values come from the client-facing properties, not from the DataMember
            // properties; Standard feeds XLXSCLQD_XLBZID and VoltageLevel feeds XLXSCLQD_DYDJID.
            mySql.AddParam("XLXSCLQD_XLXHID", DbColumnType.VarChar, 40, this.ModelId);
            mySql.AddParam("XLXSCLQD_XLGGID", DbColumnType.VarChar, 60, this.Specification);
            mySql.AddParam("XLXSCLQD_XLBZID", DbColumnType.VarChar, 10, this.Standard);
            mySql.AddParam("XLXSCLQD_DYDJID", DbColumnType.VarChar, 20, this.VoltageLevel);
            mySql.AddParam("OLD_XLXSCLQD_XLXHID", DbColumnType.VarChar, 40, this.OLD_XLXHID);
            mySql.AddParam("OLD_XLXSCLQD_XLGGID", DbColumnType.VarChar, 60, this.OLD_XLGGID);
            mySql.AddParam("OLD_XLXSCLQD_XLBZID", DbColumnType.VarChar, 10, this.OLD_ST);
            mySql.AddParam("OLD_XLXSCLQD_DYDJID", DbColumnType.VarChar, 20, this.OLD_DYDJ);
            return mySql;
        }

        /// <summary>
        /// Selects the header columns without the CLJGBL columns; the closing "where 1 = 1" lets
        /// further conditions be appended with "and" after this method returns.
        /// </summary>
        public override SqlBuilder SetQuerySql()
        {
            SqlBuilder mySql = base.SetQuerySql(); //获取基类的mySql对象
            mySql.Add(" select XLXSCLQD_XLXHID, XLXSCLQD_XLGGID, XLXSCLQD_XLBZID, XLXSCLQD_DYDJID, XLXSCLQD_CLZL, ");
            mySql.Add("        XLXSCLQD_BZ, XLXSCLQD_WHR, XLXSCLQD_WHRID, XLXSCLQD_WHSJ,XLXSCLQD_XH,XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_CPMLID ");
            mySql.Add(" from XLXSCLQD ");
            mySql.Add(" where 1 = 1 ");
            return mySql;
        }

        /// <summary>
        /// Looks up one row by its four-part key, binding the private fields set through ModelId,
        /// Specification, Standard and VoltageLevel; assigning XLXSCLQD_XLXHID and its siblings
        /// alone does not change which row is read.
        /// </summary>
        public override SqlBuilder SetQuerySqlByKey()
        {
            SqlBuilder mySql = base.SetQuerySqlByKey(); //获取基类的mySql对象
            mySql.Add(" select XLXSCLQD_XLXHID, XLXSCLQD_XLGGID, XLXSCLQD_XLBZID, XLXSCLQD_DYDJID, XLXSCLQD_CLZL, ");
            mySql.Add("        XLXSCLQD_BZ, XLXSCLQD_WHR, XLXSCLQD_WHRID, XLXSCLQD_WHSJ,XLXSCLQD_XH,XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_CPMLID ");
            mySql.Add(" from XLXSCLQD ");
            mySql.Add(" where XLXSCLQD_XLXHID = :XLXSCLQD_XLXHID and XLXSCLQD_XLGGID = :XLXSCLQD_XLGGID and XLXSCLQD_XLBZID=:XLXSCLQD_XLBZID and XLXSCLQD_DYDJID=:XLXSCLQD_DYDJID ");
            mySql.AddParam("XLXSCLQD_XLXHID", DbColumnType.VarChar, 40, this._XLXHID);
            mySql.AddParam("XLXSCLQD_XLGGID", DbColumnType.VarChar, 60, this._XLGGID);
            mySql.AddParam("XLXSCLQD_XLBZID", DbColumnType.VarChar, 10, this._ST);
            mySql.AddParam("XLXSCLQD_DYDJID", DbColumnType.VarChar, 20, this._DYDJ);
            return mySql;
        }

    }
}
