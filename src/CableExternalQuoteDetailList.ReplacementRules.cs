/*
 * Loads reference lists and mapping tables from DBERP and rewrites imported quotation rows in
 * place, one column per rule, always working on the first table of the DataSet passed in. Nearly
 * every rule goes through ForEachValue and SetValue: blank cells are skipped, a cell is written
 * only when its value changes, and the value from before the first change is saved in the matching
 * OLD_ column, which UpdateBZ later turns into a remark. The rules depend on the order they run
 * in, because each one sees the previous one's output; for example, TZXH_0 and TZXH_G undo each
 * other, and TZGG_1 strips any x separator not yet replaced. Model rules can be limited to a price
 * table's models gathered by GetBJXHList. Methods that take a TDatabase and a SqlBuilder reuse
 * that builder and clear it first, while the others open DBERP themselves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Replacement rules of the external quotation import. They work on the rows that
    /// XLBJD_JYDRInfo builds from the sheet: XLWBBJDMX_BJCP (product text), XLWBBJDMX_XLXHID
    /// (model), XLWBBJDMX_XLGGID (spec), XLWBBJDMX_DYDJID (voltage), XLWBBJDMX_BZ (remark),
    /// BZ_DYDJID (voltage taken out of the product text) and OLD_XLXHID/OLD_XLGGID/OLD_DYDJID
    /// (values before the first replacement). The rule codes and their meaning are those of
    /// XLBJD_WBBJDANXX.GetAnxxReplaceRules: "01" model rules, "02" spec rules.
    /// </summary>
    public partial class CableExternalQuoteDetailList
    {
        #region 基础数据

        /// <summary>线缆型号（大写）。bExcludeDisabled 为 true 时不含停用型号</summary>
        public static void GetXLXHIDList(TDatabase db, SqlBuilder SQL, bool bExcludeDisabled, ref List<string> lstXLXHID)
        {
            // The SqlBuilder comes from the caller, so it is cleared first; otherwise text or
            // parameters from an earlier query would be sent along with this one.
            SQL.Clear();
            SQL.Add("select XLXHB_XLXHID from XLXHB where 1=1 ");
            if (bExcludeDisabled)
                SQL.Add(" and isnull(XLXHB_TYBZ,'N')<>'Y' ");
            // Model IDs are upper-cased so that later comparisons with upper-cased imported models
            // match regardless of case.
            FillList(db, SQL, true, lstXLXHID);
        }

        /// <summary>线缆型号（大写），含停用型号</summary>
        public static void GetXLXHIDList(TDatabase db, SqlBuilder SQL, ref List<string> lstXLXHID)
        {
            GetXLXHIDList(db, SQL, false, ref lstXLXHID);
        }

        /// <summary>线缆规格</summary>
        public static void GetXLGGIDList(TDatabase db, SqlBuilder SQL, ref List<string> lstXLGGID)
        {
            SQL.Clear();
            SQL.Add("select XLGGB_XLGGID from XLGGB where 1=1 ");
            // Spec IDs keep their case, unlike models and voltages.
            FillList(db, SQL, false, lstXLGGID);
        }

        /// <summary>电压等级（大写）</summary>
        public static void GetDYDJIDList(TDatabase db, SqlBuilder SQL, ref List<string> lstDYDJID)
        {
            SQL.Clear();
            SQL.Add("select XLDYDJB_DYDJID from XLDYDJB where 1=1 ");
            FillList(db, SQL, true, lstDYDJID);
        }

        /// <summary>外部型号代字段：外部型号（大写） -> 系统型号</summary>
        public static void GetXLWBBJDXHDZB(TDatabase db, SqlBuilder SQL, ref Dictionary<string, string> dicXHDZB)
        {
            // A null dictionary passed by reference is replaced with a new one, and an existing
            // one is emptied, so the caller gets only the current mappings.
            if (dicXHDZB == null)
                dicXHDZB = new Dictionary<string, string>();
            dicXHDZB.Clear();
            SQL.Clear();
            // Blank external models are filtered out. Because of the ordering, the first-wins rule
            // below picks, for an external model with several mappings, the system model that
            // sorts first.
            SQL.Add("select XLWBBJDXHDZB_WBXLXHID,XLWBBJDXHDZB_XLXHID from XLWBBJDXHDZB where isnull(XLWBBJDXHDZB_WBXLXHID,' ')<>' ' order by XLWBBJDXHDZB_WBXLXHID,XLWBBJDXHDZB_XLXHID ");
            DataSet ds = db.OpenDataSet(SQL);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string sKey = dr[0].ToString().Trim().ToUpper();
                // The first mapping of an external model wins.
                if (!dicXHDZB.ContainsKey(sKey))
                    dicXHDZB.Add(sKey, dr[1].ToString().Trim());
            }
        }

        /// <summary>报价型号：价格表（或其价格册）明细中的型号（大写）</summary>
        public static void GetBJXHList(TDatabase db, SqlBuilder SQL, string sJGBID, string sJGCIDS, ref List<string> lstBJXHID)
        {
            SQL.Clear();
            SQL.Add("select distinct XLXSJGBMX_XLXHID from XLXSJGBMX where 1=1 ");
            // With no price-book list, only the single price table sJGBID is used. Otherwise each
            // comma-separated ID in sJGCIDS is matched against the same XLXSJGBMX_JGBID column,
            // and sJGBID is ignored.
            if (sJGCIDS.Trim().Equals(""))
            {
                SQL.Add(" and XLXSJGBMX_JGBID=:pJGBID ");
                SQL.ParamByName("pJGBID").Value = sJGBID.Trim();
            }
            else
            {
                AddInList(SQL, "XLXSJGBMX_JGBID", "pJGCID", sJGCIDS.Split(','), false);
            }
            FillList(db, SQL, true, lstBJXHID);
        }

        /// <summary>价格表的价格册ID（逗号分隔）。sType "JGB"：sID 为价格表ID</summary>
        public static string GetJGCIDS(string sID, string sType)
        {
            // Only the "JGB" type with a non-blank ID looks anything up. Any other input yields an
            // empty string, which GetBJXHList treats as having no price-book list.
            if (!sType.Trim().Equals("JGB") || sID.Trim().Equals(""))
                return "";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("select XLXSJGB_JGCIDS from XLXSJGB where XLXSJGB_JGBID=:pJGBID and isnull(XLXSJGB_JGCIDS,' ')<>' ' ");
            SQL.ParamByName("pJGBID").Value = sID.Trim();
            DataSet ds = db.OpenDataSet(SQL);
            // Only the first matching row is used. The query excludes blank values, so an empty
            // result also returns an empty string.
            return ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0][0].ToString().Trim() : "";
        }

        /// <summary>替换方案：sANLX "01" 型号，"02" 规格；按显示顺序</summary>
        public static DataSet GetXLWBBJDANXX(string sANLX)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("select XLWBBJDANXX_ANLX,XLWBBJDANXX_ANXX,XLWBBJDANXX_XSSX from XLWBBJDANXX where XLWBBJDANXX_ANLX=:pANLX order by XLWBBJDANXX_XSSX,XLWBBJDANXX_ANXX ");
            SQL.ParamByName("pANLX").Value = sANLX;
            // Rows with the same display order fall back to option-code order.
            return db.OpenDataSet(SQL);
        }

        /// <summary>是否数值</summary>
        public static bool IsNumeric(string sValue)
        {
            double d;
            // Uses the invariant culture with NumberStyles.Float after trimming: "1.5" and " 2e3 "
            // are numeric, but "1,5" is not.
            return double.TryParse(sValue.Trim(), System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out d);
        }

        #endregion

        #region 品名（XLWBBJDMX_BJCP）

        /// <summary>去除报价重置信息方式：多个空格（含全角空格、制表符）合并为一个，去除首尾空格</summary>
        public static void RecoverCPXX(ref string sBJCP)
        {
            // Ideographic spaces and tabs become plain spaces before runs of two or more are
            // collapsed, so two ideographic spaces between A and B end up as a single space.
            sBJCP = Regex.Replace(sBJCP.Replace('\u3000', ' ').Replace('\t', ' '), " {2,}", " ").Trim();
        }

        /// <summary>电压等级从品名中分出：品名中以 kV/V 结尾的一段（如 0.6/1kV）移到 BZ_DYDJID</summary>
        public static void JXDYDJ(ref DataSet ds)
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string sBJCP = Text(dr, "XLWBBJDMX_BJCP");
                RecoverCPXX(ref sBJCP);
                // Tokens are split on single spaces, which the normalization above guarantees.
                string[] parts = sBJCP.Split(' ');
                List<string> keep = new List<string>();
                string sDYDJ = "";
                foreach (string part in parts)
                {
                    // Only the first voltage-like token is taken out; a second one stays in the
                    // product text. Its K is lowered and its v raised, so "10KV" is stored as
                    // "10kV".
                    if (sDYDJ.Equals("") && IsVoltageText(part))
                        sDYDJ = part.Replace('K', 'k').Replace('v', 'V');
                    else
                        keep.Add(part);
                }
                // A row with no voltage token, or whose voltage was the whole text, is left
                // untouched, including its spacing. Otherwise "YJV 3*240 0.6/1kV" becomes "YJV
                // 3*240", with "0.6/1kV" put in BZ_DYDJID.
                if (sDYDJ.Equals("") || keep.Count == 0)
                    continue;
                dr["XLWBBJDMX_BJCP"] = string.Join(" ", keep.ToArray());
                if (dr.Table.Columns.Contains("BZ_DYDJID"))
                    dr["BZ_DYDJID"] = sDYDJ;
            }
        }

        /// <summary>品名替换（排在最后）：全角括号、逗号替换为半角，去除首尾空格</summary>
        public static void TZBJCP_0(ref DataSet ds)
        {
            ForEachValue(ds, "XLWBBJDMX_BJCP", null, s => s.Replace('（', '(').Replace('）', ')').Replace('，', ',').Trim());
        }

        /// <summary>品名中去除 mm2、mm²、mm（方案 02-7）</summary>
        public static void TZBJCP_1(ref DataSet ds)
        {
            ForEachValue(ds, "XLWBBJDMX_BJCP", null, RemoveMM);
        }

        /// <summary>品名中去除中文（方案 01-6）</summary>
        public static void TZBJCP_2(ref DataSet ds)
        {
            ForEachValue(ds, "XLWBBJDMX_BJCP", null, s =>
            {
                // Removing CJK characters can leave double spaces or spaces at the ends, so the
                // text is normalized again.
                string r = Regex.Replace(s, "[\u4e00-\u9fa5]", "");
                RecoverCPXX(ref r);
                return r;
            });
        }

        /// <summary>品名中全角字母、数字、符号替换为半角</summary>
        public static void TZBJCP_3(ref DataSet ds)
        {
            ForEachValue(ds, "XLWBBJDMX_BJCP", null, ToHalfWidth);
        }

        /// <summary>品名中 芯 替换为 *1（方案 02-B）</summary>
        public static void TZBJCP_4(ref DataSet ds)
        {
            ForEachValue(ds, "XLWBBJDMX_BJCP", null, s => s.Replace("芯", "*1"));
        }

        #endregion

        #region 型号（XLWBBJDMX_XLXHID）

        /// <summary>NH- 替换为 N-</summary>
        public static void TZXH_0(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "NH-", "N-"); }
        /// <summary>ZR- 替换为 ZC-</summary>
        public static void TZXH_1(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "ZR-", "ZC-"); }
        /// <summary>ZN- 替换为 ZCN-</summary>
        public static void TZXH_2(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "ZN-", "ZCN-"); }
        /// <summary>WDZ- 替换为 WDZC-</summary>
        public static void TZXH_3(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "WDZ-", "WDZC-"); }
        /// <summary>WDZN- 替换为 WDZCN-</summary>
        public static void TZXH_4(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "WDZN-", "WDZCN-"); }
        /// <summary>NH- 替换为 ZCN-</summary>
        public static void TZXH_8(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "NH-", "ZCN-"); }
        /// <summary>ZRC- 替换为 ZC-</summary>
        public static void TZXH_9(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "ZRC-", "ZC-"); }
        /// <summary>ZRB- 替换为 ZB-</summary>
        public static void TZXH_A(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "ZRB-", "ZB-"); }
        /// <summary>ZRA- 替换为 ZA-</summary>
        public static void TZXH_B(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "ZRA-", "ZA-"); }
        /// <summary>ZRN- 替换为 ZCN-</summary>
        public static void TZXH_C(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "ZRN-", "ZCN-"); }
        /// <summary>ZRNH- 替换为 ZCN-</summary>
        public static void TZXH_D(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "ZRNH-", "ZCN-"); }
        /// <summary>WDZ- 替换为 WDZB-</summary>
        public static void TZXH_E(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "WDZ-", "WDZB-"); }
        /// <summary>WDZC- 替换为 WDZB-</summary>
        public static void TZXH_F(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "WDZC-", "WDZB-"); }
        /// <summary>N- 替换为 NH-</summary>
        public static void TZXH_G(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "N-", "NH-"); }
        /// <summary>ZR-A- 替换为 ZA-</summary>
        public static void TZXH_H(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "ZR-A-", "ZA-"); }
        /// <summary>ZR-B- 替换为 ZB-</summary>
        public static void TZXH_I(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "ZR-B-", "ZB-"); }
        /// <summary>ZR-C- 替换为 ZC-</summary>
        public static void TZXH_J(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "ZR-C-", "ZC-"); }
        /// <summary>WD- 替换为 WDZC-</summary>
        public static void TZXH_K(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "WD-", "WDZC-"); }
        /// <summary>NHA- 替换为 ZAN-</summary>
        public static void TZXH_L(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "NHA-", "ZAN-"); }
        /// <summary>WDZB2- 替换为 WDZA-</summary>
        public static void TZXH_M(List<string> lstBJXHID, ref DataSet ds) { ReplaceModelPrefix(ds, lstBJXHID, "WDZB2-", "WDZA-"); }

        /// <summary>自定义型号替换规则（XLXHTHGZ），sANXX 为 "N" + 规则序号</summary>
        public static void TZXH_ZDY(List<string> lstBJXHID, string sANXX, ref DataSet ds)
        {
            // Rules come from XLBJD_WBBJDANXX.GetAnxxReplaceRules for code "01" and are keyed by
            // sANXX; an unknown key changes nothing.
            Dictionary<string, string> dict = XLBJD_WBBJDANXX.GetAnxxReplaceRules("01");
            string sRule;
            if (!dict.TryGetValue(sANXX.Trim(), out sRule))
                return;
            // The rule text is split at the first "替换为": the part before it is the prefix to find
            // and the part after it is the replacement, so "ZR-替换为ZC-" gives ZR- and ZC-.
            int i = sRule.IndexOf("替换为");
            string sTHQ = sRule.Substring(0, i);
            string sTHH = sRule.Substring(i + "替换为".Length);
            // An empty prefix is skipped, because every model starts with it and would get the
            // replacement prepended.
            if (sTHQ.Equals(""))
                return;
            ReplaceModelPrefix(ds, lstBJXHID, sTHQ, sTHH);
        }

        /// <summary>型号替换：按外部型号代字段对照表替换型号</summary>
        public static void TZXH_7(ref DataSet ds, Dictionary<string, string> dicXHDZB)
        {
            // The lookup uses the trimmed, upper-cased model. A model with no mapping, or a null
            // dictionary, is returned as it is, which SetValue treats as no change.
            ForEachValue(ds, "XLWBBJDMX_XLXHID", "OLD_XLXHID", s =>
            {
                string sNew;
                return dicXHDZB != null && dicXHDZB.TryGetValue(s.Trim().ToUpper(), out sNew) ? sNew : s;
            });
        }

        /// <summary>
        /// 型号替换（已导入的外部报价单明细）：sSelHH 中的行号（逗号分隔，如 "1,2,"）按外部型号代字段对照表替换型号
        /// </summary>
        public static void TZXH_7_SQL(TDatabase db, SqlBuilder tsql, string sWBBJDID, string sBJDID, string sSelHH)
        {
            tsql.Clear();
            tsql.Add("   merge into XLWBBJDMX tar ");
            tsql.Add("   using ( ");
            tsql.Add("           SELECT XLWBBJDXHDZB_XLXHID,XLWBBJDMX_DRHH,XLWBBJDMX_WBBJDID,XLWBBJDMX_BJDID FROM XLWBBJDMX ");
            // The left join, together with the non-blank condition on the mapping column, keeps
            // only detail rows whose model has a mapping, so the merge leaves the other rows
            // alone.
            tsql.Add("           	LEFT JOIN XLWBBJDXHDZB  ON UPPER(XLWBBJDXHDZB_WBXLXHID) =UPPER(ISNULL(XLWBBJDMX_XLXHID,' '))");
            tsql.Add("           	WHERE XLWBBJDMX_WBBJDID = :pWBBJDID AND isnull(XLWBBJDXHDZB_WBXLXHID,' ') <> ' ' and XLWBBJDMX_BJDID = :pBJDID ");
            // Row numbers are bound as numbers. Blank items, such as the one after a trailing
            // comma, are skipped, and an empty selection adds 1=0 so that nothing is updated.
            AddInList(tsql, "XLWBBJDMX_DRHH", "pDRHH", sSelHH.Split(','), true);
            tsql.Add("       ) sor");
            tsql.Add("       on(");
            tsql.Add("           tar.XLWBBJDMX_DRHH =sor.XLWBBJDMX_DRHH ");
            tsql.Add("           AND tar.XLWBBJDMX_WBBJDID =sor.XLWBBJDMX_WBBJDID ");
            tsql.Add("           AND tar.XLWBBJDMX_BJDID =sor.XLWBBJDMX_BJDID ");
            tsql.Add("       )");
            // Unlike TZXH_7, this keeps no original model: only XLWBBJDMX_XLXHID is set, directly
            // in the database.
            tsql.Add("        when matched then update set tar.XLWBBJDMX_XLXHID = sor.XLWBBJDXHDZB_XLXHID ");
            tsql.ParamByName("pWBBJDID").Value = sWBBJDID;
            tsql.ParamByName("pBJDID").Value = sBJDID;
            db.ExecSQL(tsql);
        }

        /// <summary>
        /// 计量单位转换时的型号规格对应：按外部型号规格对照表（XLWBBJDXHGGDZB）把外部型号、规格、电压等级
        /// 换为系统的型号、规格、电压等级，原值留在 OLD_ 列供 UpdateBZ 写入备注
        /// </summary>
        public static void JLYXHGGDY(ref DataSet ds)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("select XLWBBJDXHGGDZB_WBXLXHID,XLWBBJDXHGGDZB_WBXLGGID,XLWBBJDXHGGDZB_WBDYDJID, ");
            SQL.Add("   XLWBBJDXHGGDZB_XLXHID,XLWBBJDXHGGDZB_XLGGID,XLWBBJDXHGGDZB_DYDJID from XLWBBJDXHGGDZB ");
            DataSet dsDZB = db.OpenDataSet(SQL);
            Dictionary<string, DataRow> dict = new Dictionary<string, DataRow>();
            foreach (DataRow d in dsDZB.Tables[0].Rows)
            {
                // The key is the model in upper case, the spec as stored and the voltage in upper
                // case, joined by "|", so spec matching is case-sensitive. With no ORDER BY, which
                // of several duplicate rows wins depends on database order.
                string sKey = d[0].ToString().Trim().ToUpper() + "|" + d[1].ToString().Trim() + "|" + d[2].ToString().Trim().ToUpper();
                if (!dict.ContainsKey(sKey))
                    dict.Add(sKey, d);
            }
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // A row with model yjv, spec 3*240 and voltage 0.6/1kv builds "YJV|3*240|0.6/1KV".
                // A missing column contributes an empty part.
                string sKey = Text(dr, "XLWBBJDMX_XLXHID").ToUpper() + "|" + Text(dr, "XLWBBJDMX_XLGGID") + "|" + Text(dr, "XLWBBJDMX_DYDJID").ToUpper();
                DataRow d;
                if (!dict.TryGetValue(sKey, out d))
                    continue;
                // Each of the three columns is set separately, so a mapping that keeps the spec
                // leaves OLD_XLGGID untouched while the other columns record their originals.
                SetValue(dr, "XLWBBJDMX_XLXHID", "OLD_XLXHID", d[3].ToString().Trim());
                SetValue(dr, "XLWBBJDMX_XLGGID", "OLD_XLGGID", d[4].ToString().Trim());
                SetValue(dr, "XLWBBJDMX_DYDJID", "OLD_DYDJID", d[5].ToString().Trim());
            }
        }

        /// <summary>备注中记下被替换前的型号、规格、电压等级（计量单位转换时）</summary>
        public static void UpdateBZ(ref DataSet ds)
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // The OLD_ columns are filled by whichever rule first changed a value, not only by
                // JLYXHGGDY, so the note reports whatever originals the earlier rules saved.
                string sOld = (Text(dr, "OLD_XLXHID") + " " + Text(dr, "OLD_XLGGID") + " " + Text(dr, "OLD_DYDJID")).Trim();
                if (sOld.Equals(""))
                    continue;
                string sBZ = Text(dr, "XLWBBJDMX_BZ");
                // Existing remark text is kept, followed by a semicolon: remark "urgent" and
                // OLD_XLXHID "YJV" give "urgent;原型号规格：YJV".
                dr["XLWBBJDMX_BZ"] = (sBZ.Equals("") ? "" : sBZ + ";") + "原型号规格：" + sOld;
            }
        }

        #endregion

        #region 规格（XLWBBJDMX_XLGGID）

        /// <summary>同芯规格合并（* 书写）：截面相同的芯数合并，如 3*240+1*240 -> 4*240</summary>
        public static void TZGG_0(ref DataSet ds)
        {
            ForEachValue(ds, "XLWBBJDMX_XLGGID", "OLD_XLGGID", s => MergeSameCores(s, "*"));
        }

        /// <summary>去除非数值字符（保留数字、小数点及 * × + /）；单位 mm2、mm 整个去掉，不留下其中的 2</summary>
        public static void TZGG_1(ref DataSet ds)
        {
            // The character class drops everything else, including x and X, so "3x240" becomes
            // "3240" unless TZGG_3 or TZGG_6 has already turned the x into * or ×.
            ForEachValue(ds, "XLWBBJDMX_XLGGID", "OLD_XLGGID", s => Regex.Replace(RemoveMM(s), "[^0-9.*×+/]", ""));
        }

        /// <summary>1*截面：只有截面的规格前补 1*（格式 A 为 1×）</summary>
        public static void TZGG_2(ref DataSet ds)
        {
            // Session option XLJGU007 chooses the separator: "A" gives ×, and any other value
            // gives *.
            string sSign = CMISproSessionManager.GetCurrentSession().GetOption(102579000, "XLJGU007").Equals("A") ? "×" : "*";
            // Only a bare number gets the prefix: "240" or "2.5" becomes "1*240" or "1*2.5", while
            // "3*240" is left unchanged.
            ForEachValue(ds, "XLWBBJDMX_XLGGID", "OLD_XLGGID", s => Regex.IsMatch(s.Trim(), @"^\d+(\.\d+)?$") ? "1" + sSign + s.Trim() : s);
        }

        /// <summary>x/X 替换为 *</summary>
        public static void TZGG_3(ref DataSet ds)
        {
            ForEachValue(ds, "XLWBBJDMX_XLGGID", "OLD_XLGGID", s => s.Replace('x', '*').Replace('X', '*'));
        }

        /// <summary>去除 .0：2.0 -> 2，2.50 不变</summary>
        public static void TZGG_4(ref DataSet ds)
        {
            // The lookahead prevents a match when another digit follows the zeros: "2.0" and
            // "2.00" become "2", but "2.50" and "2.05" stay as they are.
            ForEachValue(ds, "XLWBBJDMX_XLGGID", "OLD_XLGGID", s => Regex.Replace(s, @"(\d)\.0+(?![0-9])", "$1"));
        }

        /// <summary>同芯规格合并（× 书写）：截面相同的芯数合并，如 3×240+1×240 -> 4×240</summary>
        public static void TZGG_5(ref DataSet ds)
        {
            ForEachValue(ds, "XLWBBJDMX_XLGGID", "OLD_XLGGID", s => MergeSameCores(s, "×"));
        }

        /// <summary>x/X 替换为 ×</summary>
        public static void TZGG_6(ref DataSet ds)
        {
            ForEachValue(ds, "XLWBBJDMX_XLGGID", "OLD_XLGGID", s => s.Replace('x', '×').Replace('X', '×'));
        }

        /// <summary>去除 mm2、mm</summary>
        public static void TZGG_7(ref DataSet ds)
        {
            ForEachValue(ds, "XLWBBJDMX_XLGGID", "OLD_XLGGID", RemoveMM);
        }

        /// <summary>E 或者 PE 替换为 1 或 1*：后跟截面时为 1*（格式 A 为 1×），否则为 1</summary>
        public static void TZGG_8(ref DataSet ds)
        {
            string sSign = CMISproSessionManager.GetCurrentSession().GetOption(102579000, "XLJGU007").Equals("A") ? "×" : "*";
            // Matching ignores case and the P is optional, so PE, E, pe and e all match. The
            // lookahead only captures a following digit, so "3*240+E120" becomes "3*240+1*120" and
            // "3*240+PE" becomes "3*240+1".
            ForEachValue(ds, "XLWBBJDMX_XLGGID", "OLD_XLGGID", s =>
                Regex.Replace(s, @"(?i)P?E(?=(\d)?)", m => m.Groups[1].Success ? "1" + sSign : "1"));
        }

        /// <summary>去除空格</summary>
        public static void TZGG_9(ref DataSet ds)
        {
            // Only plain and ideographic spaces are removed; tabs stay.
            ForEachValue(ds, "XLWBBJDMX_XLGGID", "OLD_XLGGID", s => s.Replace(" ", "").Replace("\u3000", ""));
        }

        /// <summary>（）替换为 ()</summary>
        public static void TZGG_A(ref DataSet ds)
        {
            ForEachValue(ds, "XLWBBJDMX_XLGGID", "OLD_XLGGID", s => s.Replace('（', '(').Replace('）', ')'));
        }

        /// <summary>芯 替换为 *1</summary>
        public static void TZGG_B(ref DataSet ds)
        {
            ForEachValue(ds, "XLWBBJDMX_XLGGID", "OLD_XLGGID", s => s.Replace("芯", "*1"));
        }

        #endregion

        #region 电压等级（XLWBBJDMX_DYDJID）

        /// <summary>
        /// 电压等级替换：没有电压等级时取品名中分出的电压等级（BZ_DYDJID）；再按外部电压等级对照表
        /// （XLWBBJDDYDZB）换为系统电压等级
        /// </summary>
        public static void DYDJTH(ref DataSet ds)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Add("select XLWBBJDDYDZB_WBDYDJID,XLWBBJDDYDZB_DYDJID from XLWBBJDDYDZB order by XLWBBJDDYDZB_WBDYDJID,XLWBBJDDYDZB_DYDJID ");
            DataSet dsDZB = db.OpenDataSet(SQL);
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (DataRow d in dsDZB.Tables[0].Rows)
            {
                string sKey = d[0].ToString().Trim().ToUpper();
                if (!dict.ContainsKey(sKey))
                    dict.Add(sKey, d[1].ToString().Trim());
            }
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // The cell's own voltage takes priority. The value JXDYDJ split out of the product
                // text is used only when the cell is blank.
                string sDYDJ = Text(dr, "XLWBBJDMX_DYDJID");
                if (sDYDJ.Equals(""))
                    sDYDJ = Text(dr, "BZ_DYDJID");
                string sNew;
                // Mapping keys are upper-cased, so "0.6/1kv" matches an entry stored as "0.6/1KV".
                // An unmapped value passes through unchanged, so a blank cell can still receive
                // the BZ_DYDJID text.
                if (dict.TryGetValue(sDYDJ.ToUpper(), out sNew))
                    sDYDJ = sNew;
                // Writing only when the value differs keeps OLD_DYDJID blank for untouched rows.
                // When the cell was blank, its saved original is blank too.
                if (!sDYDJ.Equals(Text(dr, "XLWBBJDMX_DYDJID")))
                    SetValue(dr, "XLWBBJDMX_DYDJID", "OLD_DYDJID", sDYDJ);
            }
        }

        #endregion

        #region 内部

        /// <summary>
        /// Clears the list first, then trims each value, optionally upper-cases it, and drops
        /// blanks and duplicates. The list passed in must not be null.
        /// </summary>
        private static void FillList(TDatabase db, SqlBuilder SQL, bool bUpper, List<string> lst)
        {
            lst.Clear();
            DataSet ds = db.OpenDataSet(SQL);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string s = dr[0].ToString().Trim();
                if (bUpper)
                    s = s.ToUpper();
                if (!s.Equals("") && !lst.Contains(s))
                    lst.Add(s);
            }
        }

        /// <summary>" and FIELD in (:p0,:p1,...)"，空项略去；没有一项时条件不成立</summary>
        private static void AddInList(SqlBuilder SQL, string sField, string sParam, string[] values, bool bNumber)
        {
            List<string> names = new List<string>();
            List<object> vals = new List<object>();
            foreach (string v in values)
            {
                if (v.Trim().Equals(""))
                    continue;
                // Parameter numbers come from the count of kept items, so "1,,3" yields :pDRHH0
                // and :pDRHH1 with no gap.
                names.Add(":" + sParam + names.Count);
                // When bNumber is set, values go through CMISproConvert.StrToFloat with 0 as its
                // second argument; otherwise they are bound as trimmed text.
                vals.Add(bNumber ? (object)CMISproConvert.StrToFloat(v.Trim(), 0) : v.Trim());
            }
            if (names.Count == 0)
            {
                SQL.Add(" and 1=0 ");
                return;
            }
            SQL.Add(" and " + sField + " in (" + string.Join(",", names.ToArray()) + ") ");
            for (int i = 0; i < vals.Count; i++)
                SQL.ParamByName(sParam + i).Value = vals[i];
        }

        private static string Text(DataRow dr, string sColumn)
        {
            // A missing column reads as an empty string, so rules can run on tables that lack
            // optional columns such as BZ_DYDJID.
            return dr.Table.Columns.Contains(sColumn) ? dr[sColumn].ToString().Trim() : "";
        }

        /// <summary>写入新值；第一次改变时把原值留在 sOldColumn（有该列时）</summary>
        private static void SetValue(DataRow dr, string sColumn, string sOldColumn, string sValue)
        {
            string sCur = dr[sColumn].ToString();
            // The comparison uses the untrimmed current value, so a rule that returns its input
            // unchanged writes nothing and saves no original.
            if (sCur.Equals(sValue))
                return;
            // The original is saved only while the OLD_ column is blank, so after several rules it
            // still holds the value from before the first change.
            if (sOldColumn != null && dr.Table.Columns.Contains(sOldColumn) && dr[sOldColumn].ToString().Trim().Equals(""))
                dr[sOldColumn] = sCur.Trim();
            dr[sColumn] = sValue;
        }

        private static void ForEachValue(DataSet ds, string sColumn, string sOldColumn, Func<string, string> f)
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Unlike with Text, the target column must exist here. Blank cells are skipped,
                // and the rule is never called for them.
                string s = dr[sColumn].ToString();
                if (s.Trim().Equals(""))
                    continue;
                SetValue(dr, sColumn, sOldColumn, f(s));
            }
        }

        /// <summary>
        /// 型号前缀替换。报价型号列表不空时，只在替换后的型号是报价型号时才替换
        /// </summary>
        private static void ReplaceModelPrefix(DataSet ds, List<string> lstBJXHID, string sTHQ, string sTHH)
        {
            ForEachValue(ds, "XLWBBJDMX_XLXHID", "OLD_XLXHID", s =>
            {
                string sXH = s.Trim();
                // The prefix test ignores case, but the result takes the rule's casing for the
                // prefix and keeps the original casing for the rest: "nh-YJV" with rule NH- to N-
                // gives "N-YJV".
                if (!sXH.ToUpper().StartsWith(sTHQ.ToUpper()))
                    return s;
                string sNew = sTHH + sXH.Substring(sTHQ.Length);
                // When a quoted model list is given, the replacement is dropped unless its
                // upper-cased result is in that list, which FillList stores upper-cased. A null or
                // empty list allows every replacement.
                if (lstBJXHID != null && lstBJXHID.Count > 0 && !lstBJXHID.Contains(sNew.ToUpper()))
                    return s;
                return sNew;
            });
        }

        private static string RemoveMM(string s)
        {
            // Matching is case-insensitive, and the unit is removed together with an optional 2 or
            // ², so "240mm2", "240MM²" and "240mm" all become "240".
            return Regex.Replace(s, "(?i)mm(2|²)?", "");
        }

        private static string ToHalfWidth(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                if (c == '\u3000')
                    sb.Append(' ');
                else if (c >= '\uFF01' && c <= '\uFF5E' && c != '（' && c != '）')
                    sb.Append((char)(c - 0xFEE0));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        private static bool IsVoltageText(string s)
        {
            // Accepts a number, an optional slash and second number, an optional k and a final v,
            // in either case: "380V", "10kv" and "0.6/1kV" match, while "kV" and "1k" do not.
            return Regex.IsMatch(s, @"^\d+(\.\d+)?(/\d+(\.\d+)?)?[kK]?[vV]$");
        }

        /// <summary>"3*240+1*240" -> "4*240"；截面各不相同或无法识别时原样返回</summary>
        private static string MergeSameCores(string s, string sSign)
        {
            string[] parts = s.Trim().Split('+');
            // A spec with no + has nothing to merge and is returned unchanged.
            if (parts.Length < 2)
                return s;
            double dCores = 0;
            string sSection = null;
            foreach (string part in parts)
            {
                // Each part must be a core count, a separator (*, ×, x or X) and a section; any
                // other form returns the input unchanged.
                Match m = Regex.Match(part.Trim(), @"^(\d+)[*×xX](\d+(\.\d+)?)$");
                if (!m.Success)
                    return s;
                // Sections are compared as text, so "240" and "240.0" count as different and
                // prevent a merge.
                if (sSection != null && !sSection.Equals(m.Groups[2].Value))
                    return s;
                sSection = m.Groups[2].Value;
                dCores += double.Parse(m.Groups[1].Value);
            }
            // The output always uses sSign, whatever separator the input had: "3x240+1×240" with *
            // gives "4*240".
            return dCores.ToString() + sSign + sSection;
        }

        #endregion
    }
}
