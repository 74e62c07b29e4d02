/*
 * Entity for the material-list detail rows of table XLXSCLQD, keyed by cable model, specification,
 * standard and material. SetQuerySql does not read stored rows as they are. It turns 80 numbered
 * quantity, loss-rate and ratio columns of one XLXSCLQD row into one result row per material,
 * matched through the column label kept in XLJGCZBLM. The four ScriptIgnore code properties must
 * be set before the query is built, because they are bound as its parameters. NewRecord set to "Y"
 * yields the same columns with no rows.
 */
using System;
using System.Linq;
using System.Web.Script.Serialization;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 材料清单子表明细编辑界面
    /// </summary>
    [EntityType(Db = "DBERP", Table = "XLXSCLQD", IsWf = false, IsAttach = false, IsWhr = true, WhrPrefix = "XLXSCLQD")]
    public class MaterialListBill : EntityObject
    {
        //定义字段
        //如果不在网页中显示的字段（不在类的DataMemberAttribute属性中定义的字段），应该标记上ScriptIgnore属性
        private string _XLXHID;//材料清单型号
        private string _XLGGID;//材料清单规格
        private string _ST;//材料清单标准
        private string _DYDJ;//材料清单电压等级

        /// <summary>
        /// Only the exact value "Y" selects the empty-result query; null, empty or any other value
        /// runs the full one.
        /// </summary>
        private string _NewRecord;//新增一行汇总表记录 Y

        /// <summary>
        /// These plain properties live in private fields rather than SetField, so they map to no
        /// table column; SetQuerySql binds them to pXLXHID, pXLGGID, pST and pDYDJ.
        /// </summary>
        [ScriptIgnore]
        public string ModelCode
        {
            set { _XLXHID = value; }
            get { return _XLXHID; }
        }

        [ScriptIgnore]
        public string SpecCode
        {
            set { _XLGGID = value; }
            get { return _XLGGID; }
        }

        [ScriptIgnore]
        public string StandardCode
        {
            set { _ST = value; }
            get { return _ST; }
        }

        [ScriptIgnore]
        public string VoltageLevelCode
        {
            set { _DYDJ = value; }
            get { return _DYDJ; }
        }

        [ScriptIgnore]
        public string NewRecord
        {
            set { _NewRecord = value; }
            get { return _NewRecord; }
        }

        //和数据表里面的字段对应
        [DataMemberAttribute(DbField = "XLXSCLQD_XLXHID", DbTitle = "型号", IsKey = true, DbType = DbColumnType.VarChar, Len = 40, IsNullable = false, DefValue = "", CtlType = FieldType.String, CtlName = "txtXLXSCLQD_XLXHID")]
        public string ModelKey
        {
            // ModelKey, SpecKey, StandardKey and BJCLID are all marked IsKey, so the four columns
            // together identify a row. Each value is stored with SetField under its column name
            // and trimmed on read.
            set { this.SetField("XLXSCLQD_XLXHID", value); }
            get { return this.GetField("XLXSCLQD_XLXHID").ToString().Trim(); }
        }

        [DataMemberAttribute(DbField = "XLXSCLQD_XLGGID", DbTitle = "规格", IsKey = true, DbType = DbColumnType.VarChar, Len = 60, IsNullable = false, DefValue = "", CtlType = FieldType.String, CtlName = "txtXLXSCLQD_XLGGID")]
        public string SpecKey
        {
            set { this.SetField("XLXSCLQD_XLGGID", value); }
            get { return this.GetField("XLXSCLQD_XLGGID").ToString().Trim(); }
        }

        [DataMemberAttribute(DbField = "XLXSCLQD_XLBZID", DbTitle = "标准", IsKey = true, DbType = DbColumnType.VarChar, Len = 10, IsNullable = false, DefValue = "", CtlType = FieldType.String, CtlName = "txtXLXSCLQD_XLBZID")]
        public string StandardKey
        {
            set { this.SetField("XLXSCLQD_XLBZID", value); }
            get { return this.GetField("XLXSCLQD_XLBZID").ToString().Trim(); }
        }

        [DataMemberAttribute(DbField = "BJCLID", DbTitle = "材料名称", IsKey = true, DbType = DbColumnType.VarChar, Len = 30, IsNullable = false, DefValue = "", CtlType = FieldType.String, CtlName = "txtBJCLID")]
        public string BJCLID
        {
            set { this.SetField("BJCLID", value); }
            get { return this.GetField("BJCLID").ToString().Trim(); }
        }

        [DataMemberAttribute(DbField = "CLJGBL", DbTitle = "材料用量比例", IsKey = false, DbType = DbColumnType.Number, IsNullable = true, DefValue = "0", CtlType = FieldType.Number, CtlName = "txtCLJGBL")]
        public string MaterialRatio
        {
            // The numeric columns CLJGBL, CLSL and SHL are exposed as strings. The getter turns
            // the field value to text and trims it, and the attribute default is "0".
            set { this.SetField("CLJGBL", value); }
            get { return this.GetField("CLJGBL").ToString().Trim(); }
        }

        [DataMemberAttribute(DbField = "CLSL", DbTitle = "材料用量(Kg)", IsKey = false, DbType = DbColumnType.Number, Len = 8, IsNullable = true, DefValue = "0", CtlType = FieldType.Number, CtlName = "txtCLSL")]
        public string MaterialQuantity
        {
            set { this.SetField("CLSL", value); }
            get { return this.GetField("CLSL").ToString().Trim(); }
        }

        [DataMemberAttribute(DbField = "SHL", DbTitle = "材料损耗率(%)", IsKey = false, DbType = DbColumnType.Number, Len = 8, IsNullable = true, DefValue = "0", CtlType = FieldType.Number, CtlName = "txtSHL")]
        public string LossRate
        {
            set { this.SetField("SHL", value); }
            get { return this.GetField("SHL").ToString().Trim(); }
        }

        #region 设置查询SQL

        /// <summary>
        /// 根据关键字重载查询语句
        /// </summary>
        /// <returns></returns>
        public override SqlBuilder SetQuerySqlByKey()
        {
            // The keyed query is left to the base unchanged; only the list query below is
            // replaced.
            return base.SetQuerySqlByKey();
        }

        /// <summary>
        /// 重载查询语句
        /// </summary>
        /// <returns></returns>
        public override SqlBuilder SetQuerySql()
        {
            // The builder comes from the base, and Clear drops the base's text so only the
            // statement built below is sent.
            SqlBuilder newSQL = base.SetQuerySql();   // 初始化SqlBuilder
            newSQL.Clear();

            // The key columns are returned as empty strings, not read from rows, so each result
            // row carries only the material data.
            newSQL.Add("select '' as XLXSCLQD_XLXHID,'' as XLXSCLQD_XLGGID,'' as XLXSCLQD_XLBZID,'' as XLXSCLQD_DYDJ,CLQDL,BJCLID ,CLMC, CLJGBL, CLSL, SHL ");
            newSQL.Add("from( ");
            // The inner select is written into the same builder and wrapped as derived table XX,
            // so the outer select fixes the column order and sorts by CLQDL.
            this.SetQuerySQLString(newSQL);
            newSQL.Add("   ) XX ");
            newSQL.Add(" order by CLQDL ");

            // pRQ gets the current date through CMISproConvert.ConvertDate. The four key
            // parameters come from the ScriptIgnore properties, so a caller must assign those
            // first.
            newSQL.ParamByName("pRQ").Value = CMISproConvert.ConvertDate(DateTime.Now.ToString());
            newSQL.ParamByName("pXLXHID").Value = ModelCode;
            newSQL.ParamByName("pXLGGID").Value = SpecCode;
            newSQL.ParamByName("pST").Value = StandardCode;
            newSQL.ParamByName("pDYDJ").Value = VoltageLevelCode;

            return newSQL;
        }

        private void SetQuerySQLString(SqlBuilder SQL)
        {
            // When NewRecord is "Y", the inner select has the same columns but returns no rows.
            if (!String.IsNullOrEmpty(NewRecord) && NewRecord.Equals("Y"))
            {
                // "where 1=0" keeps the column list of the full branch but returns no rows, so the
                // outer select works unchanged in both cases.
                SQL.Add("select '' as CLQDL,'' as BJCLID,'' as CLMC,0 as CLSL,0 as SHL,0 as CLJGBL where 1=0 ");
            }
            else
            {
       
                // substring(label,2,2) takes two characters starting at position 2 of the column
                // label. For a label built as below, 第07列 gives 07, which the outer query sorts
                // on.
                SQL.Add("select substring(XLJGCZBLM_CLQDL,2,2) as CLQDL,XLJGCZBLM_BJCLID as BJCLID,XLXSBJCL_BJCLMC as CLMC,  ");
                // Each loop emits one CASE with 80 WHEN branches. "case" is added when i is 1 and
                // the closing "end as …" when i is 80, so the loop bounds and these two checks
                // must change together.
                for (int i = 1; i <= 80; i++)
                {
                    // i is padded to two digits. For i=7 this gives label 第07列 and the branch
                    // "when XLJGCZBLM_CLQDL='第07列' then XLXSCLQD_SL07".
                    string s = "第" + i.ToString().PadLeft(2, '0') + "列";
                    if (i.ToString().Equals("1"))
                        SQL.Add(" case ");
                    // The CASE has no ELSE, so a label outside 第01列..第80列 yields NULL for CLSL.
                    SQL.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SL{1} ", s, i.ToString().PadLeft(2, '0'))); 
                    if (i.ToString().Equals("80"))
                        SQL.Add(" end as CLSL, ");
                }
                // Same construction for the loss-rate columns XLXSCLQD_SHL01 to SHL80, ending as
                // SHL.
                for (int i = 1; i <= 80; i++)
                {
                    string s = "第" + i.ToString().PadLeft(2, '0') + "列";
                    if (i.ToString().Equals("1"))
                        SQL.Add(" case ");
                    SQL.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SHL{1} ", s, i.ToString().PadLeft(2, '0')));
                    if (i.ToString().Equals("80"))
                        SQL.Add(" end as SHL, ");
                }
                // Same construction for the ratio columns. Its "end as CLJGBL" has no trailing
                // comma because it is the last select column.
                for (int i = 1; i <= 80; i++)
                {
                    string s = "第" + i.ToString().PadLeft(2, '0') + "列";
                    if (i.ToString().Equals("1"))
                        SQL.Add(" case ");
                    SQL.Add(string.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_CLJGBL{1} ", s, i.ToString().PadLeft(2, '0')));
                    if (i.ToString().Equals("80"))
                        SQL.Add(" end as CLJGBL ");
                }
                // XLXSCLQD and XLJGCZBLM are comma-joined and matched by the WHERE below. The left
                // join keeps materials with no XLXSBJCL row, leaving CLMC null for them.
                SQL.Add(" from XLXSCLQD,XLJGCZBLM ");
                SQL.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
                // Rows pair on both the structure table id and its version number. Labels that are
                // null or blank are dropped through isnull(...,' ')<>' '.
                SQL.Add(" where XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQD_JGCZBBBID = XLJGCZBLM_JGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                // All four key values must match, so the result holds one row per labelled
                // material of the chosen model, specification, standard and voltage level.
                SQL.Add("   and XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pST and XLXSCLQD_DYDJID=:pDYDJ ");
            }

 
        }

        #endregion
    }
}
