/*
 * Builds a material cost breakdown for one selected model, specification, standard and price
 * level. It reads which numbered material columns are configured and how each is priced, then
 * assembles one SQL query that returns a row per material with quantity, loss rate, usage ratio,
 * unit price, amount and a sort key. Callers set the Selected* values, NewRecord and
 * TaxInclusivePriceFlag first, then call SetQuerySql, which wraps the text from SetQuerySQLString
 * and binds its parameters. SetQuerySQLString runs up to three preliminary queries against DBERP
 * and turns their results into CASE branches, inlining batch prices and material text as literals.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_CONTROL.Property;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Busco;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Query;
using BraraRia.N_MISPRO.SectionType.Office.Excel;
using BraraRia.N_MISPROAS.Busco;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_WORKFLOW;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.Script.Serialization;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Entity mapped to table XLXSCLQDMX through the EntityType attribute. Its data members read
    /// and write fields by column name via GetField and SetField, while the Selected* and flag
    /// properties are plain in-memory inputs to the query builder.
    /// </summary>
    [EntityType(Db = "DBERP", Table = "XLXSCLQDMX", IsWf = false, IsWhr = false
        , WhrPrefix = "XLXSCLQD", IsAttach = false)]
    public class CLCBMX_BDOBill : EntityObject
    {
        /// <summary>
        /// Set by the caller before SetQuerySql and bound as :pXLXHID in both the preliminary
        /// queries and the final query.
        /// </summary>
        private String _XLXHID;
        /// <summary>
        /// ScriptIgnore keeps this input-only property out of JavaScriptSerializer output, and the
        /// same holds for the five similar properties below.
        /// </summary>
        [ScriptIgnore()]
        public String SelectedModelId
        {
            set { _XLXHID = value; }
            get { return _XLXHID; }
        }

        private String _XLGGID;
        [ScriptIgnore()]
        public String SelectedSpecId
        {
            set { _XLGGID = value; }
            get { return _XLGGID; }
        }

        /// <summary>
        /// Bound as :pXLBZID in the preliminary queries but as :pST in the final query.
        /// </summary>
        private String _ST;
        [ScriptIgnore()]
        public String SelectedStandardId
        {
            set { _ST = value; }
            get { return _ST; }
        }

        /// <summary>
        /// Bound as :pDYDJID in the preliminary queries but as :pDYDJ in the final query.
        /// </summary>
        private String _DYDJ;
        [ScriptIgnore()]
        public String SelectedPriceLevelId
        {
            set { _DYDJ = value; }
            get { return _DYDJ; }
        }

        /// <summary>
        /// Only the exact value "Y" makes SetQuerySQLString emit an empty result. Null, empty or
        /// any other value runs the full lookup.
        /// </summary>
        private String _NewRecord;
        [ScriptIgnore()]
        public String NewRecord
        {//新报价单标志
            set { _NewRecord = value; }
            get { return _NewRecord; }
        }
        /// <summary>
        /// Compared with Equals("Y") whenever NewRecord is not "Y", so it must be non-null then.
        /// "Y" selects tax-inclusive prices (HSJG columns), and any other value selects
        /// tax-exclusive ones (WSJG).
        /// </summary>
        private String _sHSJGBZ;
        [ScriptIgnore()]
        public String TaxInclusivePriceFlag
        {
            set { _sHSJGBZ = value; }
            get { return _sHSJGBZ; }
        }
        /// <summary>
        /// 型号
        /// </summary>
        [DataMember(DbField = "XLXSCLQD_XLXHID", DbTitle = "型号", IsKey = true, DbType = DbColumnType.VarChar,
            Len = 40, IsNullable = false, DefValue = "",
            CtlName = "txtXLXSCLQD_XLXHID", CtlType = FieldType.String)]
        public String ModelId
        {
            // Each getter converts the stored field to text and trims it, so the numeric members
            // below also come back as trimmed strings.
            get { return GetField("XLXSCLQD_XLXHID").ToString().Trim(); }
            set { SetField("XLXSCLQD_XLXHID", value); }
        }

        /// <summary>
        /// 规格
        /// </summary>
        [DataMember(DbField = "XLXSCLQD_XLGGID", DbTitle = "规格", IsKey = true, DbType = DbColumnType.VarChar,
            Len = 60, IsNullable = false, DefValue = "",
            CtlName = "txtXLXSCLQD_XLGGID", CtlType = FieldType.String)]
        public String SpecId
        {
            get { return GetField("XLXSCLQD_XLGGID").ToString().Trim(); }
            set { SetField("XLXSCLQD_XLGGID", value); }
        }

        /// <summary>
        /// 标准
        /// </summary>
        [DataMember(DbField = "XLXSCLQD_XLBZID", DbTitle = "标准", IsKey = true, DbType = DbColumnType.VarChar,
            Len = 10, IsNullable = false, DefValue = "",
            CtlName = "txtXLXSCLQD_XLBZID", CtlType = FieldType.String)]
        public String StandardId
        {
            get { return GetField("XLXSCLQD_XLBZID").ToString().Trim(); }
            set { SetField("XLXSCLQD_XLBZID", value); }
        }

        /// <summary>
        /// 材料名称
        /// </summary>
        [DataMember(DbField = "BJCLID", DbTitle = "材料名称", IsKey = true, DbType = DbColumnType.VarChar,
            Len = 500, IsNullable = false, DefValue = "",
            CtlName = "txtBJCLID", CtlType = FieldType.String)]
        public String BJCLID
        {
            get { return GetField("BJCLID").ToString().Trim(); }
            set { SetField("BJCLID", value); }
        }

        /// <summary>
        /// 物料信息
        /// </summary>
        [DataMember(DbField = "WLXX", DbTitle = "物料信息", IsKey = true, DbType = DbColumnType.VarChar,
            Len = 30, IsNullable = false, DefValue = "",
            CtlName = "txtWLXX", CtlType = FieldType.String)]
        public String MaterialInfoCode
        {
            get { return GetField("WLXX").ToString().Trim(); }
            set { SetField("WLXX", value); }
        }

        /// <summary>
        /// 配比
        /// </summary>
        [DataMember(DbField = "CLJGBL", DbTitle = "材料用量比例", IsKey = false, DbType = DbColumnType.Number,
            IsNullable = true, DefValue = "0",
            CtlName = "txtCLJGBL", CtlType = FieldType.Number)]
        public String MaterialUsageRatio
        {
            get { return GetField("CLJGBL").ToString().Trim(); }
            set { SetField("CLJGBL", value); }
        }

        /// <summary>
        /// 材料用量(Kg)
        /// </summary>
        [DataMember(DbField = "CLSL", DbTitle = "材料用量(Kg)", IsKey = false, DbType = DbColumnType.Number,
            Len = 8, IsNullable = true, DefValue = "0",
            CtlName = "txtCLSL", CtlType = FieldType.Number)]
        public String MaterialQuantity
        {
            // Filled from the numbered XLXSCLQD_SL field matching the material's column label.
            get { return GetField("CLSL").ToString().Trim(); }
            set { SetField("CLSL", value); }
        }

        /// <summary>
        /// 损耗率(%)
        /// </summary>
        [DataMember(DbField = "SHL", DbTitle = "材料损耗率(%)", IsKey = false, DbType = DbColumnType.Number,
            Len = 8, IsNullable = true, DefValue = "0",
            CtlName = "txtSHL", CtlType = FieldType.Number)]
        public String MaterialLossRate
        {
            // A percentage, applied as (1 + SHL/100) when the amount is computed.
            get { return GetField("SHL").ToString().Trim(); }
            set { SetField("SHL", value); }
        }

        /// <summary>
        /// 材料价格
        /// </summary>
        [DataMember(DbField = "CLJG", DbTitle = "材料价格", IsKey = false, DbType = DbColumnType.Number,
            Len = 0, IsNullable = true, DefValue = "0",
            CtlName = "txtCLJG", CtlType = FieldType.Number)]
        public String MaterialUnitPrice
        {
            get { return GetField("CLJG").ToString().Trim(); }
            set { SetField("CLJG", value); }
        }

        /// <summary>
        /// 材料金额
        /// </summary>
        [DataMember(DbField = "CLJE", DbTitle = "材料金额", IsKey = false, DbType = DbColumnType.Number,
            Len = 0, IsNullable = true, DefValue = "0",
            CtlName = "txtCLJE", CtlType = FieldType.Number)]
        public String CLJE
        {
            // Computed in SQL as price × quantity × (1 + loss/100) × usage ratio.
            get { return GetField("CLJE").ToString().Trim(); }
            set { SetField("CLJE", value); }
        }



        /// <summary>
        /// Adds nothing to the base key query and returns it unchanged.
        /// </summary>
        public override SqlBuilder SetQuerySqlByKey()
        {
            SqlBuilder sql = base.SetQuerySqlByKey();

            return sql;
        }

        public override SqlBuilder SetQuerySql()
        {
            SqlBuilder SQL = base.SetQuerySql();

            // Only the builder instance from the base is kept; its text is cleared and fully
            // rebuilt here.
            SQL.Clear();
            // The key columns come back as empty strings, so these rows carry no model, spec or
            // standard values; CLQDL and the material fields come from the inner query aliased XX.
            SQL.Add("select '' as XLXSCLQD_XLXHID,'' as XLXSCLQD_XLGGID,'' as XLXSCLQD_XLBZID,'' as XLXSCLQD_DYDJ,CLQDL,BJCLID ,CLMC,WLXX, CLJGBL, CLSL, SHL, CLJG,CLJE,px ");
            SQL.Add("from( ");

            // The appended text must yield exactly the columns named in the outer select,
            // including in the new-record branch.
            SetQuerySQLString(SQL);


            SQL.Add("   ) XX ");
            // Ascending px puts rows with zero quantity (px 0) ahead of rows with a quantity (px
            // 1), then orders by the column label text.
            SQL.Add(" order by px,CLQDL ");

            // These bindings serve the parameters used by the inner text: :pRQ for price validity,
            // and :pST and :pDYDJ for standard and price level. pRQ is today's date as a short
            // date string, so its format follows the current culture.
            SQL.ParamByName("pRQ").Value = DateTime.Now.ToShortDateString();
            SQL.ParamByName("pXLXHID").Value = SelectedModelId;
            SQL.ParamByName("pXLGGID").Value = SelectedSpecId;
            SQL.ParamByName("pST").Value = SelectedStandardId;
            SQL.ParamByName("pDYDJ").Value = SelectedPriceLevelId;
            return SQL;
        }
        /// <summary>
        /// Appends the inner query. It first sorts material columns into hand lookup (BJHQ "1") and
        /// batch lookup (BJHQ "2") and fetches batch prices ahead of time. It then emits each
        /// output column as a CASE over XLJGCZBLM_CLQDL with one branch per configured label.
        /// </summary>
        private void SetQuerySQLString(SqlBuilder SQL)
        {
            // For a new quotation (flag "Y") an inner query returning no rows is appended.
            if (!String.IsNullOrEmpty(NewRecord) && NewRecord.Equals("Y"))
            {
                // Uses the same column names and types as the full query so the outer select still
                // resolves, while where 1=0 yields no rows.
                SQL.Add("select ' ' as CLQDL,' ' as BJCLID,' ' as CLMC,' ' as WLXX,0 as CLJG,0 as CLSL,0 as SHL,0 as CLJGBL,0 as CLJE,0 as px where 1=0 ");
                return;
            }


            // The preliminary queries run immediately on a separate builder against DBERP; only
            // the final text goes into the caller's SQL.
            TDatabase RealDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder _SQLHQ = new SqlBuilder(RealDB);

            // Both maps take a column label (XLJGCZBLM_CLQDL) to its material id. The label drives
            // the CASE branch and, with 第 and 列 removed, the numeric suffix of the XLXSCLQD
            // fields.
            Dictionary<String, String> handD = new Dictionary<String, String>();
            Dictionary<String, String> batchBuyD = new Dictionary<String, String>();

            DataSet batchBuyDS = null;
            int l;

            _SQLHQ.Clear();
            // Lists material columns for the selection with each material's pricing mode
            // XLXSBJCL_BJHQ. Results are limited to XLXSCLQD_WPID 'ZZZZ' and non-blank labels, and
            // the WHERE on XLXSCLQD columns drops rows that the left join leaves unmatched.
            _SQLHQ.Add("select XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,XLXSBJCL_BJHQ");
            _SQLHQ.Add(" from XLJGCZBLM");
            _SQLHQ.Add(" left join XLXSCLQD on XLXSCLQD_JGCZBID=XLJGCZBLM_JGCZBID and XLXSCLQD_JGCZBBBID = XLJGCZBLM_JGCZBBBID  ");
            _SQLHQ.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
            _SQLHQ.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            _SQLHQ.Add("   and XLXSCLQD_WPID='ZZZZ'");
            _SQLHQ.Add(" and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
            _SQLHQ.Add(" order by XLJGCZBLM_CLQDL");
            _SQLHQ.ParamByName("pXLXHID").Value = SelectedModelId;
            _SQLHQ.ParamByName("pXLGGID").Value = SelectedSpecId;
            _SQLHQ.ParamByName("pXLBZID").Value = SelectedStandardId;
            _SQLHQ.ParamByName("pDYDJID").Value = SelectedPriceLevelId;
            DataSet bjhqDS = RealDB.OpenDataSet(_SQLHQ);

            // Rows with a mode other than "1" or "2" go into neither map. Their labels still
            // appear in the final query, where every CASE yields NULL for them, because no branch
            // matches and there is no ELSE. Dictionary.Add throws ArgumentException if a label
            // repeats within one mode.
            for (l = 0; l < bjhqDS.Tables[0].Rows.Count; l++)
            {
                if (bjhqDS.Tables[0].Rows[l]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("1"))
                {
                    handD.Add(bjhqDS.Tables[0].Rows[l]["XLJGCZBLM_CLQDL"].ToString().Trim(), bjhqDS.Tables[0].Rows[l]["XLJGCZBLM_BJCLID"].ToString().Trim());
                }
                if (bjhqDS.Tables[0].Rows[l]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("2"))
                {
                    batchBuyD.Add(bjhqDS.Tables[0].Rows[l]["XLJGCZBLM_CLQDL"].ToString().Trim(), bjhqDS.Tables[0].Rows[l]["XLJGCZBLM_BJCLID"].ToString().Trim());
                }
            }


            // Batch pricing needs the material ids stored per column in XLXSCLQDWL, which are
            // located by the version keys of the selection's XLXSCLQD row.
            if (batchBuyD.Keys.Count > 0)
            {       //采用批量取价方式
                String JGCZBID;
                String JGCZBBBID;
                String JGCZBXH;
                String DRHH;

                _SQLHQ.Clear();
                _SQLHQ.Add("select XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH");
                _SQLHQ.Add(" from XLXSCLQD ");
                _SQLHQ.Add(" where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                _SQLHQ.ParamByName("pXLXHID").Value = SelectedModelId;
                _SQLHQ.ParamByName("pXLGGID").Value = SelectedSpecId;
                _SQLHQ.ParamByName("pXLBZID").Value = SelectedStandardId;
                _SQLHQ.ParamByName("pDYDJID").Value = SelectedPriceLevelId;
                DataSet _JGCZBXHDataSet = RealDB.OpenDataSet(_SQLHQ);

                // Only the first matching row supplies the keys. With no row, batchBuyDS stays
                // null and every batch branch falls back to a blank text and 0.0.
                if (_JGCZBXHDataSet.Tables[0].Rows.Count > 0)
                {
                    JGCZBID = _JGCZBXHDataSet.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();
                    JGCZBBBID = _JGCZBXHDataSet.Tables[0].Rows[0]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                    JGCZBXH = _JGCZBXHDataSet.Tables[0].Rows[0]["XLXSCLQD_JGCZBXH"].ToString().Trim();
                    DRHH = _JGCZBXHDataSet.Tables[0].Rows[0]["XLXSCLQD_DRHH"].ToString().Trim();


                    // Builds one wide row. For each batch label, the suffix is the label with 第
                    // and 列 removed; a label 第3列 gives columns XLXSCLQDWL_WLID3, WSJG3 and HSJG3
                    // and join aliases a3 and c3. The "first" flag places the commas so no comma
                    // precedes the first column.
                    _SQLHQ.Clear();
                    _SQLHQ.Add("select ");
                    bool first = true;
                    foreach (String CLQDL in batchBuyD.Keys)
                    {
                        if (first)
                        {
                            _SQLHQ.Add(String.Format("XLXSCLQDWL_WLID{0},", CLQDL.Replace("第", "").Replace("列", "")));
                            _SQLHQ.Add(String.Format(" isnull(c{0}.XLXSWLHQ_WSJG,0) as WSJG{0},", CLQDL.Replace("第", "").Replace("列", "")));
                            _SQLHQ.Add(String.Format(" isnull(c{0}.XLXSWLHQ_HSJG,0) as HSJG{0}", CLQDL.Replace("第", "").Replace("列", "")));
                        }
                        else
                        {
                            _SQLHQ.Add(String.Format(",XLXSCLQDWL_WLID{0},", CLQDL.Replace("第", "").Replace("列", "")));
                            _SQLHQ.Add(String.Format(" isnull(c{0}.XLXSWLHQ_WSJG,0) as WSJG{0},", CLQDL.Replace("第", "").Replace("列", "")));
                            _SQLHQ.Add(String.Format(" isnull(c{0}.XLXSWLHQ_HSJG,0) as HSJG{0}", CLQDL.Replace("第", "").Replace("列", "")));
                        }
                        first = false;
                    }
                    _SQLHQ.Add(" from XLXSCLQDWL");
                    // Each derived table cN picks, per material id, the blank-JGBID price row with
                    // the latest start date not after :pRQ and an end date that is null or not
                    // before it. The isnull calls turn a missing price into 0.
                    foreach (String CLQDL in batchBuyD.Keys)
                    {
                        _SQLHQ.Add(" left join");
                        _SQLHQ.Add(" (");
                        _SQLHQ.Add("  select XLXSWLHQ_WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG");
                        _SQLHQ.Add("    from XLXSWLHQ,");
                        _SQLHQ.Add("    (");
                        _SQLHQ.Add("     select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS");
                        _SQLHQ.Add("       from XLXSWLHQ");
                        _SQLHQ.Add("      where XLXSWLHQ_JGBID=' '");
                        _SQLHQ.Add("        and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)");
                        _SQLHQ.Add("      group by XLXSWLHQ_WLID");
                        _SQLHQ.Add(String.Format(") a{0} ", CLQDL.Replace("第", "").Replace("列", "")));
                        _SQLHQ.Add("  where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_WLID=WLID and XLXSWLHQ_YXQS=maxYXQS");
                        _SQLHQ.Add(String.Format(") c{0} on c{0}.XLXSWLHQ_WLID=XLXSCLQDWL_WLID{0} ", CLQDL.Replace("第", "").Replace("列", "")));
                    }
                    _SQLHQ.Add(" where XLXSCLQDWL_JGCZBID=:pJGCZBID and XLXSCLQDWL_JGCZBBBID=:pJGCZBBBID and XLXSCLQDWL_JGCZBXH =:pJGCZBXH and XLXSCLQDWL_DRHH=:pDRHH");
                    _SQLHQ.ParamByName("pRQ").Value = DateTime.Now.ToShortDateString().Trim();
                    _SQLHQ.ParamByName("pJGCZBID").Value = JGCZBID;
                    _SQLHQ.ParamByName("pJGCZBBBID").Value = JGCZBBBID;
                    _SQLHQ.ParamByName("pJGCZBXH").Value = JGCZBXH;
                    _SQLHQ.ParamByName("pDRHH").Value = DRHH;

                    // Only row 0 of this result is read below.
                    batchBuyDS = RealDB.OpenDataSet(_SQLHQ);
                }
            }

            // substring(...,2,2) takes two characters starting at position 2, so 第12列 becomes 12
            // and 第3列 becomes 3列.
            SQL.Add("select substring(XLJGCZBLM_CLQDL,2,2) as CLQDL,XLJGCZBLM_BJCLID as BJCLID,XLXSBJCL_BJCLMC as CLMC,  ");

            //取物料信息
            if ((handD.Count != 0) || (batchBuyD.Count != 0))
            {
                // WLXX is blank for hand-priced columns. For batch columns it is the GetWLXX text
                // inlined as a literal, with single quotes doubled so the literal stays
                // well-formed when a name contains an apostrophe.
                SQL.Add(" case ");
                foreach (String CLQDL in handD.Keys)
                {
                    SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then ' ' ", CLQDL));
                }
                foreach (String CLQDL in batchBuyD.Keys)
                {
                    if ((batchBuyDS != null) && (batchBuyDS.Tables[0].Rows.Count > 0))
                        SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then '{1}' ", CLQDL, GetWLXX(batchBuyDS.Tables[0].Rows[0]["XLXSCLQDWL_WLID" + CLQDL.Replace("第", "").Replace("列", "")].ToString().Trim()).Replace("'", "''")));
                    else
                        SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then ' ' ", CLQDL));
                }

                SQL.Add(" end as WLXX, ");
            }
            else
            {
                // With no configured columns, every material field below is a constant blank or 0.
                SQL.Add(" ' '  as WLXX, ");
            }

            //取材料价格
            if ((handD.Count != 0) || (batchBuyD.Count != 0))
            {
                // Hand-priced columns read the price from derived table b, built below. Batch
                // columns inline the prefetched number from row 0 as text. Both pick HSJG or WSJG
                // by the same flag, matching the single price column that b selects.
                SQL.Add(" case ");
                foreach (String CLQDL in handD.Keys)
                {
                    if (TaxInclusivePriceFlag.Equals("Y"))
                        SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSCLHQ_HSJG,0.0) ", CLQDL));
                    else
                        SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSCLHQ_WSJG,0.0) ", CLQDL));
                }
                foreach (String CLQDL in batchBuyD.Keys)
                {
                    if ((batchBuyDS != null) && (batchBuyDS.Tables[0].Rows.Count > 0))
                    {
                        if (TaxInclusivePriceFlag.Equals("Y"))
                            SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then {1} ", CLQDL, batchBuyDS.Tables[0].Rows[0]["HSJG" + CLQDL.Replace("第", "").Replace("列", "")].ToString().Trim()));
                        else
                            SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then {1} ", CLQDL, batchBuyDS.Tables[0].Rows[0]["WSJG" + CLQDL.Replace("第", "").Replace("列", "")].ToString().Trim()));
                    }
                    else
                    {
                        SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then 0.0 ", CLQDL));
                    }
                }

                SQL.Add("  end as CLJG, ");
            }
            else
            {
                SQL.Add("  0 as CLJG, ");
            }

            //取用量
            if ((handD.Count != 0) || (batchBuyD.Count != 0))
            {
                // Quantity, loss and ratio each read the numbered field of the XLXSCLQD row; label
                // 第3列 maps to XLXSCLQD_SL3, XLXSCLQD_SHL3 and XLXSCLQD_CLJGBL3. Hand and batch
                // branches are identical for these three columns.
                SQL.Add(" case ");
                foreach (String CLQDL in handD.Keys)
                {
                    SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SL{1} ",
                        CLQDL, CLQDL.Replace("第", "").Replace("列", "")));
                }
                foreach (String CLQDL in batchBuyD.Keys)
                {
                    SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SL{1} ",
                        CLQDL, CLQDL.Replace("第", "").Replace("列", "")));
                }
                SQL.Add(" end as CLSL, ");
            }
            else
            {
                SQL.Add(" 0 as CLSL, ");
            }

            //取损耗
            if ((handD.Count != 0) || (batchBuyD.Count != 0))
            {
                SQL.Add(" case ");
                foreach (String CLQDL in handD.Keys)
                {
                    SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SHL{1} ", CLQDL, CLQDL.Replace("第", "").Replace("列", "")));
                }
                foreach (String CLQDL in batchBuyD.Keys)
                {
                    SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_SHL{1} ", CLQDL, CLQDL.Replace("第", "").Replace("列", "")));
                }
                SQL.Add(" end as SHL, ");
            }
            else
            {
                SQL.Add(" 0 as SHL, ");
            }

            //取用量比例
            if ((handD.Count != 0) || (batchBuyD.Count != 0))
            {
                SQL.Add(" case ");
                foreach (String CLQDL in handD.Keys)
                {
                    SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_CLJGBL{1} ", CLQDL, CLQDL.Replace("第", "").Replace("列", "")));
                }
                foreach (String CLQDL in batchBuyD.Keys)
                {
                    SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then XLXSCLQD_CLJGBL{1} ", CLQDL, CLQDL.Replace("第", "").Replace("列", "")));
                }
                SQL.Add(" end as CLJGBL, ");
            }
            else
            {
                SQL.Add(" 0 as CLJGBL, ");
            }
            //取材料金额
            if ((handD.Count != 0) || (batchBuyD.Count != 0))
            {
                // The amount is price × quantity × (1 + loss/100) × ratio. For example, price 50,
                // SL 2, SHL 5 and ratio 1 give 50 × 2 × 1.05 × 1 = 105. Batch branches reuse the
                // inlined price and yield 0.0 when no batch data was found.
                SQL.Add(" case ");
                foreach (String CLQDL in handD.Keys)
                {
                    if (TaxInclusivePriceFlag.Equals("Y"))
                        SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSCLHQ_HSJG,0.0)*XLXSCLQD_SL{1}*(1+XLXSCLQD_SHL{1}/100)*XLXSCLQD_CLJGBL{1} ",
                            CLQDL, CLQDL.Replace("第", "").Replace("列", "")));
                    else
                        SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSCLHQ_WSJG,0.0)*XLXSCLQD_SL{1}*(1+XLXSCLQD_SHL{1}/100)*XLXSCLQD_CLJGBL{1} ",
                            CLQDL, CLQDL.Replace("第", "").Replace("列", "")));

                }
                foreach (String CLQDL in batchBuyD.Keys)
                {
                    if ((batchBuyDS != null) && (batchBuyDS.Tables[0].Rows.Count > 0))
                    {
                        if (TaxInclusivePriceFlag.Equals("Y"))
                            SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then {2}*XLXSCLQD_SL{1}*(1+XLXSCLQD_SHL{1}/100)*XLXSCLQD_CLJGBL{1} ", CLQDL, CLQDL.Replace("第", "").Replace("列", ""), batchBuyDS.Tables[0].Rows[0]["HSJG" + CLQDL.Replace("第", "").Replace("列", "")].ToString().Trim()));
                        else
                            SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then {2}*XLXSCLQD_SL{1}*(1+XLXSCLQD_SHL{1}/100)*XLXSCLQD_CLJGBL{1} ", CLQDL, CLQDL.Replace("第", "").Replace("列", ""), batchBuyDS.Tables[0].Rows[0]["WSJG" + CLQDL.Replace("第", "").Replace("列", "")].ToString().Trim()));
                    }
                    else
                    {
                        SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then 0.0 ", CLQDL));
                    }

                }

                SQL.Add("  end as CLJE, ");
            }
            else
            {
                SQL.Add("  0 as CLJE, ");
            }

            //排序
            if ((handD.Count != 0) || (batchBuyD.Count != 0))
            {
                // px is 0 when the column's quantity is zero and 1 otherwise, and the outer ORDER
                // BY sorts on it.
                SQL.Add(" case ");
                foreach (String CLQDL in handD.Keys)
                {
                    SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then ( case when XLXSCLQD_SL{1}  = 0 then 0 else 1 end) ",
                        CLQDL, CLQDL.Replace("第", "").Replace("列", "")));
                }
                foreach (String CLQDL in batchBuyD.Keys)
                {
                    SQL.Add(String.Format(" when XLJGCZBLM_CLQDL='{0}' then ( case when XLXSCLQD_SL{1}  = 0 then 0 else 1 end) ",
                        CLQDL, CLQDL.Replace("第", "").Replace("列", "")));
                }
                SQL.Add(" end as px ");
            }
            else
            {
                SQL.Add(" 0 as px ");
            }


            // Comma join of XLXSCLQD and XLJGCZBLM, paired on JGCZBID and JGCZBBBID in the WHERE
            // clause at the end.
            SQL.Add(" from XLXSCLQD,XLJGCZBLM ");
            SQL.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
            // Derived table b holds, per material, the JGBID 'ZZZZZZZZ' price with the latest
            // start date not after :pRQ and an end date that is null or not before it. It selects
            // only the price column the flag chooses, so the CASE branches above must reference
            // that same column.
            SQL.Add(" left join ");
            SQL.Add(" ( ");
            SQL.Add(" select XLXSCLHQ_BJCLID, ");
            if (TaxInclusivePriceFlag.Equals("Y"))
            {
                SQL.Add(" XLXSCLHQ_HSJG  ");
            }
            else
            {
                SQL.Add(" XLXSCLHQ_WSJG  ");
            }
            SQL.Add(" from XLXSCLHQ, ");
            SQL.Add(" ( ");
            SQL.Add(" select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS) as maxYXQS ");
            SQL.Add(" from XLXSCLHQ ");
            SQL.Add(" where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
            SQL.Add(" and XLXSCLHQ_YXQS<=:pRQ ");
            SQL.Add(" and (XLXSCLHQ_YXQZ is null or XLXSCLHQ_YXQZ>=:pRQ) ");
            SQL.Add(" group by XLXSCLHQ_BJCLID ");
            SQL.Add(" ) a ");
            SQL.Add(" where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
            SQL.Add(" and XLXSCLHQ_BJCLID=BJCLID ");
            SQL.Add(" and XLXSCLHQ_YXQS=maxYXQS ");
            SQL.Add(" ) b on XLXSCLHQ_BJCLID=XLXSBJCL_BJCLID ");
            SQL.Add(" where XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQD_JGCZBBBID = XLJGCZBLM_JGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
            // The names :pST and :pDYDJ here match the bindings in SetQuerySql, not the :pXLBZID
            // and :pDYDJID used by the preliminary queries.
            SQL.Add("   and XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pST and XLXSCLQD_DYDJID=:pDYDJ " +
                "");
        }
        //获得物料信息
        private String GetWLXX(String sWLID)
        {
            // Looks up the name and specification for a material id and returns "id|name|spec", so
            // A1 with name X and spec Y gives "A1|X|Y". If no WL row matches, it returns just the
            // trimmed id. Each call runs its own query, once per batch column.
            TDatabase RealDB = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder _SQL = new SqlBuilder(RealDB);
            _SQL.Add("select WL_MC,WL_GG from WL where WL_WLID=:pWLID");
            _SQL.ParamByName("pWLID").Value = sWLID.Trim();
            DataSet _DS = RealDB.OpenDataSet(_SQL);

            if (_DS.Tables[0].Rows.Count > 0)
                return sWLID.Trim() + "|" + _DS.Tables[0].Rows[0]["WL_MC"].ToString().Trim() + "|" + _DS.Tables[0].Rows[0]["WL_GG"].ToString().Trim();
            else
                return sWLID.Trim();
        }
    }

    /// <summary>
    /// Has no members of its own; its behaviour comes from EntityManager and the TableMap attribute
    /// naming table XLXSBJDQYFB in DBERP.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDQYFB", Umid = 100860071,
        IsWorkFlow = false)]
    public class MaterialAllocationManager : EntityManager
    { }
}
