/*
 * Imports an external quote into structured detail rows and then writes those rows into a quote's
 * detail lines. The raw cell rows are in XLWBBJDNR, the column mappings in XLWBBJDLM and the
 * header in XLWBBJDML. InsertBidMx reads the mappings, rebuilds XLWBBJDMX with one INSERT...SELECT
 * and then calls InsertBidMxYzz, which copies up to 20 factor columns addressed by the letters a–t
 * into XLWBBJDMXYZZ. Reimport later reads those rows back, recomputes and writes each XLXSBJDMX
 * line, and calls CopyBidYzzToBjdYzz0 to carry the factor values into XLXSBJDYZZ0. The factor
 * helpers share one rule: a factor's slot and letter come from its position in the comma list of
 * configuration 100860043, filtered by the ids enabled for the quote's category. Methods that take
 * a TDatabase and SqlBuilder reuse the caller's builder and clear it before each statement; the
 * rest open DBERP themselves.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using BraraRia.N_MODEL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.N_WORKFLOW;
using BraraRia.N_PUBLIC;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// All members are static, and the class keeps no state apart from the sTSDYDJIDList string.
    /// </summary>
    public class XLWBBJDUtils
    {
        public static string sTSDYDJIDList = ",AC10KV,";

        #region <<导入电压代码替换>>

        #region <<获取导入电压代码替换关系>>
        /// <summary>
        /// 获取导入电压代码替换关系
        /// </summary>
        /// <returns>字典Key:外部报价单批次电压代码，Value:替换后的电压代码</returns>
        public static Dictionary<string, string> GetDiscountLevelMap() {
            // The key is the external voltage code, upper-cased and trimmed; the value is the
            // replacement code, only trimmed. A lookup must therefore upper-case its own key, e.g.
            // a stored row ('x1 ', 'Y1') is found under 'X1'.
            Dictionary<string, string> dictDYDJTH = new Dictionary<string, string>();
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            // Rows come back with the longest external code first and are added in that order. Two
            // codes that differ only in case or in surrounding spaces end up with the same key,
            // and then Add throws.
            SQL.Add("select XLWBBJDDYDZB_WBDYDJID,XLWBBJDDYDZB_DYDJID from XLWBBJDDYDZB order by LEN(XLWBBJDDYDZB_WBDYDJID) DESC ");
            DataSet dsDYDJZB = dberp.OpenDataSet(SQL);
            if (dsDYDJZB.Tables[0].Rows.Count > 0) {
                for (int i = 0; i < dsDYDJZB.Tables[0].Rows.Count; i++) {
                    dictDYDJTH.Add(dsDYDJZB.Tables[0].Rows[i]["XLWBBJDDYDZB_WBDYDJID"].ToString().ToUpper().Trim(), dsDYDJZB.Tables[0].Rows[i]["XLWBBJDDYDZB_DYDJID"].ToString().Trim());
                }
            }
            return dictDYDJTH;
        }
        #endregion

        #endregion

        #region 获取新的外部报价单ID
        /// <summary>
        /// Delegates the new XLWBBJDML_WBBJDID value in DBERP to CMISproDataBase.GetYWBHByN and
        /// returns its result unchanged.
        /// </summary>
        public static string GetNewWBBJDID() {
            return CMISproDataBase.GetYWBHByN("DBERP", "XLWBBJDML", "XLWBBJDML_WBBJDID", 6);
        }
        #endregion

        #region <<获取外部报价导入电压代号值>>

        #region <<获取报价导入电压代号值>>
        /// <summary>
        /// 获取报价导入电压代号
        /// </summary>
        /// <returns>报价导入电压代号集合</returns>
        private static string[] GetWBBJDDRYZPZList() {
            // The configured list is one comma-separated string. An all-blank value gives an empty
            // array instead of the one-element array Split would return. Entries are not trimmed
            // here ('BJ01, BJ02' gives 'BJ01' and ' BJ02'), so every caller trims each entry and
            // skips blank ones.
            string sDRYZPZ = XLBJDUtils.GetQuotationConfig(100860043).ExternalBidOperator.Trim();
            if (sDRYZPZ.Equals("")) {
                return new string[] { };
            }
            return sDRYZPZ.Split(',');
        }
        #endregion

        #region <<根据外部报价单获取导入电压代码值数组>>
        /// <summary>
        /// 根据外部报价单获取导入电压代码值数组
        /// </summary>
        /// <returns>数组</returns>
        public static string[] GetWBBJDDRYZList() {
            // Returns the whole configured list, unfiltered and uncapped. InsertBidMxYzz uses this
            // form, so its slots follow the raw configured order and not the quote's category.
            return GetWBBJDDRYZPZList();
        }
        /// <summary>
        /// 根据外部报价单获取导入电压代码值数组
        /// </summary>
        /// <param name="sBJDID">报价单ID</param>
        /// <returns>数组</returns>
        public static string[] GetWBBJDDRYZList(string sBJDID) {
            // Each guard below returns an empty array: blank quote id, empty configuration, quote
            // without a category, or category with no enabled id. A null sBJDID throws at Trim.
            if (sBJDID.Trim().Equals("")) {
                return new string[] { };
            }
            string[] arrAllDRYZ = GetWBBJDDRYZPZList();
            if (arrAllDRYZ.Length == 0) {
                return new string[] { };
            }
            // The quote's category is looked up first; its enabled ids from XLXSBJFLYZ then act as
            // a filter on the configured list.
            string sBJFLID = XLBJDUtils.GetBJFLXXByBJDID(sBJDID).XLXSBJFL_BJFLID.Trim();
            if (sBJFLID.Equals("")) {
                return new string[] { };
            }
            Dictionary<string, bool> dictYZ = GetBJFLYZDict(sBJFLID);
            if (dictYZ.Count == 0) {
                return new string[] { };
            }
            // Keeps the configured order and does not cap at 20. For example, configured
            // 'BJ01,BJ02,BJ03' with enabled {BJ03, BJ01} gives ['BJ01','BJ03']. A configured entry
            // that appears twice also appears twice in the result.
            List<string> lstDRYZ = new List<string>();
            foreach (string item in arrAllDRYZ) {
                string sKey = item.Trim();
                if (!sKey.Equals("")) {
                    if (dictYZ.ContainsKey(sKey)) {
                        lstDRYZ.Add(sKey);
                    }
                }
            }
            return lstDRYZ.ToArray();
        }
        #endregion

        #region <<获取报价分类字典>>
        /// <summary>
        /// 获取报价分类字典
        /// </summary>
        /// <param name="sBJFLID">报价分类ID</param>
        /// <returns>字典Key-原值ID,Value-true</returns>
        private static Dictionary<string, bool> GetBJFLYZDict(string sBJFLID) {
            // A set of enabled ids for one category; every value is true. Blank ids are dropped
            // and repeats ignored, so a Count of 0 in the callers means no usable id.
            Dictionary<string, bool> dictYZ = new Dictionary<string, bool>();
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Add("select XLXSBJFLYZ_YZID from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID");
            SQL.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            DataSet dsYZ = dberp.OpenDataSet(SQL);
            for (int i = 0; i < dsYZ.Tables[0].Rows.Count; i++) {
                string sKey = dsYZ.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim();
                if (!sKey.Equals("")) {
                    if (!dictYZ.ContainsKey(sKey)) {
                        dictYZ.Add(sKey, true);
                    }
                }
            }
            return dictYZ;
        }
        #endregion

        #endregion

        #region <<外部报价之K0-K20>>

        #region <<获取外部报价K0-K20可能有的字母>>
        /// <summary>
        /// 获取外部报价K0-K20可能有的字母
        /// </summary>
        /// <param name="iIndex">从0开始</param>
        /// <returns></returns>
        public static string GetLmKeyByIndex(int iIndex) {
            // Maps a zero-based slot to a lower-case letter by char arithmetic: 0→'a', 2→'c',
            // 19→'t'. Indices above 25 or below 0 give characters outside a–z, which IsLmKey
            // rejects; callers keep slots below 20.
            return ((char)('a' + iIndex)).ToString();
        }
        #endregion

        #region <<判断外部报价K0-K20中的key值>>
        /// <summary>
        /// 判断外部报价单的共定栏目是否为K0-K20值
        /// </summary>
        /// <param name="sKey">Key值</param>
        /// <returns>true-是K0-K20，否则false</returns>
        public static bool IsLmKey(string sKey) {
            // Accepts exactly one character from 'a' to 'z'. The digit and upper-case mapping keys
            // that InsertBidMx handles ('1'–'9', 'A'–'Z') therefore never count as factor slots.
            return (sKey.Length == 1 && sKey[0] >= 'a' && sKey[0] <= 'z');
        }
        /// <summary>
        /// 根据外部报价K0-K20获取从0开始的索引
        /// </summary>
        /// <param name="sKey">K0-K20对应的字母</param>
        /// <returns></returns>
        public static int GetWBBJDYZZIndexByLMKey(string sKey) {
            // Inverse of GetLmKeyByIndex: 'a'→0, 'c'→2, and any key IsLmKey rejects gives -1.
            if (!IsLmKey(sKey)) {
                return -1;
            }
            return sKey[0] - 'a';
        }
        /// <summary>
        /// 判断是否为外部报价单明细_YZZ字段
        /// </summary>
        /// <param name="sField">字段名</param>
        /// <returns></returns>
        public static bool IsMxYzzField(string sField) {
            // The prefix has 16 characters, so a length of 18 demands a two-character suffix, and
            // that suffix must parse to 1..20. '..._YZZ05' gives true; '..._YZZ00' and '..._YZZ21'
            // give false; '..._YZZ5' fails the length test.
            if (!sField.StartsWith("XLWBBJDMXYZZ_YZZ") || sField.Length != 18) {
                return false;
            }
            int iIndex = 0;
            return (int.TryParse(sField.Substring(16), out iIndex) && iIndex >= 1 && iIndex <= 20);
        }
        #endregion

        #region <<获取外部报价K0-K20共定栏目名称>>
        /// <summary>
        /// 获取外部报价K0-K20共定栏目名称
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetBidYzzLmMap() {
            // Passes an empty id, which meets the first guard of GetBidYzzLmMapFor, so this
            // overload returns an empty dictionary.
            return GetBidYzzLmMapFor("");
        }
        /// <summary>
        /// 获取外部报价K0-K20共定栏目名称
        /// </summary>
        /// <param name="sBJDID">报价单ID</param>
        /// <returns></returns>
        public static Dictionary<string, string> GetBidYzzLmMapFor(string sBJDID) {
            //共定栏目字典
            Dictionary<string, string> dictGDLM = new Dictionary<string, string>();
            // Uses the same guard chain as GetWBBJDDRYZList(string). Each stage that finds nothing
            // returns the empty map.
            if (sBJDID.Trim().Equals("")) {
                return dictGDLM;
            }
            string[] arrAllDRYZ = GetWBBJDDRYZPZList();
            if (arrAllDRYZ.Length == 0) {
                return dictGDLM;
            }
            string sBJFLID = XLBJDUtils.GetBJFLXXByBJDID(sBJDID).XLXSBJFL_BJFLID.Trim();
            if (sBJFLID.Equals("")) {
                return dictGDLM;
            }
            Dictionary<string, bool> dictYZ = GetBJFLYZDict(sBJFLID);
            if (dictYZ.Count == 0) {
                return dictGDLM;
            }
            List<string> lstDRYZ = new List<string>();
            // Only the first 20 configured entries are considered, matching the 20 YZZ columns of
            // XLWBBJDMXYZZ.
            for (int i = 0; i < arrAllDRYZ.Length && i < 20; i++) {
                string sKey = arrAllDRYZ[i].Trim();
                if (!sKey.Equals("")) {
                    if (dictYZ.ContainsKey(sKey)) {
                        lstDRYZ.Add(sKey);
                    }
                }
            }
            if (lstDRYZ.Count == 0) {
                return dictGDLM;
            }
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC from XLXSTZYZ ");
            // Names are read only for the ids that survived the filter, and only from XLXSTZYZ
            // rows whose MXBH is 'BJD'. CMISproDataBase.GetWhereEqual turns the joined id list
            // into the condition.
            SQL.Add(" where XLXSTZYZ_MXBH='BJD' and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", string.Join(",", lstDRYZ.ToArray())));
            SQL.Add(" order by XLXSTZYZ_YZID ");
            DataSet dsYZ = dberp.OpenDataSet(SQL);
            // Maps id to display name. A repeated XLXSTZYZ_YZID in the result makes Add throw.
            Dictionary<string, string> dictYZ2 = new Dictionary<string, string>();
            for (int i = 0; i < dsYZ.Tables[0].Rows.Count; i++) {
                dictYZ2.Add(dsYZ.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim(), dsYZ.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim());
            }
            // The letter comes from position i in the full configured list, not in the filtered
            // list, so letters can skip. Configured 'BJ01,BJ05,BJ07' with BJ01 and BJ07 enabled
            // and named gives {'a': name of BJ01, 'c': name of BJ07}. This keeps the letters
            // aligned with the slots that InsertBidMxYzz fills.
            for (int i = 0; i < arrAllDRYZ.Length && i < 20; i++) {
                string sKey = arrAllDRYZ[i].Trim();
                if (!sKey.Equals("") && dictYZ.ContainsKey(sKey) && dictYZ2.ContainsKey(sKey)) {
                    dictGDLM.Add(GetLmKeyByIndex(i), dictYZ2[sKey]);
                }
            }
            return dictGDLM;
        }
        #endregion

        #region <<插入外部报价单明细K0-K20>>
        /// <summary>
        /// 插入外部报价单明细K0-K20
        /// </summary>
        /// <param name="dberp">数据库</param>
        /// <param name="SQL">SQL</param>
        /// <param name="sWBBJDID">外部报价单ID</param>
        /// <param name="sXLBJDID">报价单ID</param>
        public static void InsertBidMxYzz(TDatabase dberp, SqlBuilder SQL, string sWBBJDID, string sXLBJDID) {
            //报价单明细K0-K20
            string[] arrBJDMXYZZ = GetWBBJDDRYZList();
            // Uses the unfiltered configured list, so the slot count depends only on
            // configuration, not on the quote's category.
            if (arrBJDMXYZZ.Length == 0) {
                return;
            }
            // The slot count is capped at 20: 3 configured entries give 3 slots, 25 give 20.
            int iArrBJDMXYZZLength = arrBJDMXYZZ.Length < 20 ? arrBJDMXYZZ.Length : 20;
            Dictionary<int, string> dictLM = new Dictionary<int, string>();
            // 获取K0-K20栏目
            SQL.Clear();
            // Reads the column mappings stored for this import. A mapping whose type is a single
            // letter sends one sheet column to a slot; for example type 'b' with LMBH '05' sends
            // XLWBBJDNR_LMNR05 to slot 1, written as YZZ02.
            SQL.Add("select XLWBBJDLM_ZDLMLX, XLWBBJDLM_LMBH from XLWBBJDLM ");
            SQL.Add(" where XLWBBJDLM_WBBJDID=:pWBBJDID and XLWBBJDLM_BJDID=:pBJDID ");
            SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
            SQL.ParamByName("pBJDID").Value = sXLBJDID;
            DataSet dsLM = dberp.OpenDataSet(SQL);
            bool bHaveYZZLM = false;
            for (int i = 0; i < dsLM.Tables[0].Rows.Count; i++) {
                string sZDLMLX = dsLM.Tables[0].Rows[i]["XLWBBJDLM_ZDLMLX"].ToString().Trim();
                if (IsLmKey(sZDLMLX)) {
                    int iIndex = GetWBBJDYZZIndexByLMKey(sZDLMLX);
                    // Letters at or beyond the slot count are ignored. The indexer lets a later
                    // row for the same letter overwrite an earlier one instead of throwing.
                    if (iIndex >= 0 && iIndex < iArrBJDMXYZZLength) {
                        dictLM[iIndex] = dsLM.Tables[0].Rows[i]["XLWBBJDLM_LMBH"].ToString().Trim();
                        bHaveYZZLM = true;
                    }
                }
            }
            // With no mapped slot the method stops before the delete, so any earlier XLWBBJDMXYZZ
            // rows for these keys remain.
            if (!bHaveYZZLM) {
                return;
            }
            // 先删除
            SQL.Clear();
            // Deleting before inserting lets the method run again for the same import and quote
            // ids without duplicate rows.
            SQL.Add("delete from XLWBBJDMXYZZ where XLWBBJDMXYZZ_WBBJDID=:pWBBJDID and XLWBBJDMXYZZ_BJDID=:pBJDID");
            SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
            SQL.ParamByName("pBJDID").Value = sXLBJDID;
            dberp.ExecSQL(SQL);
            // 获取
            SQL.Clear();
            // Builds one column per slot, aliased YZZ01, YZZ02… in slot order. Unmapped slots
            // select the constant 0.0, so every alias up to the slot count exists. LMBH is spliced
            // into the column name and must be exactly the suffix of an XLWBBJDNR_LMNR column.
            SQL.Add("select XLWBBJDNR_DRHH");
            for (int i = 0; i < iArrBJDMXYZZLength; i++) {
                if (dictLM.ContainsKey(i)) {
                    SQL.Add(string.Format(",isnull(rtrim(XLWBBJDNR_LMNR{0}),0.0) as YZZ{1}", dictLM[i], (i + 1).ToString().PadLeft(2, '0')));
                } else {
                    SQL.Add(string.Format(",0.0 as YZZ{0}", (i + 1).ToString().PadLeft(2, '0')));
                }
            }
            // Copies every content row of the import, ordered by DRHH, with no NRHHS/NRHHZ range
            // limit.
            SQL.Add(" from XLWBBJDNR where XLWBBJDNR_WBBJDID=:pWBBJDID and XLWBBJDNR_BJDID=:pBJDID order by XLWBBJDNR_DRHH");
            SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
            SQL.ParamByName("pBJDID").Value = sXLBJDID;
            DataSet dsYZZ = dberp.OpenDataSet(SQL);
            // 插入
            SQL.Clear();
            // The INSERT text is built once with all 20 YZZ columns and parameters. It is then
            // executed once per selected row with fresh parameter values.
            SQL.Add("insert into XLWBBJDMXYZZ(XLWBBJDMXYZZ_WBBJDID,XLWBBJDMXYZZ_DRHH,XLWBBJDMXYZZ_BJDID");
            for (int i = 1; i <= 20; i++) {
                SQL.Add(string.Format(",XLWBBJDMXYZZ_YZZ{0}", i.ToString().PadLeft(2, '0')));
            }
            SQL.Add(") values(:pWBBJDID,:pDRHH,:pBJDID");
            for (int i = 1; i <= 20; i++) {
                SQL.Add(string.Format(",:pYZZ{0}", i.ToString().PadLeft(2, '0')));
            }
            SQL.Add(")");
            for (int i = 0; i < dsYZZ.Tables[0].Rows.Count; i++) {
                SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                SQL.ParamByName("pDRHH").Value = dsYZZ.Tables[0].Rows[i]["XLWBBJDNR_DRHH"];
                SQL.ParamByName("pBJDID").Value = sXLBJDID;
                for (int j = 1; j <= 20; j++) {
                    string sColName = "YZZ" + j.ToString().PadLeft(2, '0');
                    // Slots inside the count take the selected text converted by
                    // CMISproConvert.StrToFloat. Slots beyond it are written as 0.0, so all 20
                    // columns always get a value.
                    if (j <= iArrBJDMXYZZLength && dsYZZ.Tables[0].Columns.Contains(sColName)) {
                        SQL.ParamByName("pYZZ" + j.ToString().PadLeft(2, '0')).Value = CMISproConvert.StrToFloat(dsYZZ.Tables[0].Rows[i][sColName].ToString().Trim());
                    } else {
                        SQL.ParamByName("pYZZ" + j.ToString().PadLeft(2, '0')).Value = 0.0;
                    }
                }
                dberp.ExecSQL(SQL);
            }
        }
        #endregion

        #region <<复制外部报价K0-K20到报价的YZZ0>>
        /// <summary>
        /// 复制外部报价K0-K20到报价的YZZ0
        /// </summary>
        /// <param name="dberp">数据库</param>
        /// <param name="SQL">SQL</param>
        /// <param name="sBJDID">当前报价单ID</param>
        /// <param name="sWBBJDID">外部报价单ID</param>
        /// <param name="sSELBJDID">选中的外部报价中的报价单ID</param>
        public static void CopyBidYzzToBjdYzz0(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sWBBJDID, string sSELBJDID) {
            // Copies the factor values of one import into the current quote's XLXSBJDYZZ0 rows. It
            // returns without change for a blank quote id, an empty configuration, or a quote
            // category with no enabled id.
            if (sBJDID.Trim().Equals("")) {
                return;
            }
            string[] arrAllDRYZ = GetWBBJDDRYZPZList();
            if (arrAllDRYZ.Length == 0) {
                return;
            }
            string[] arrDRYZ = GetWBBJDDRYZList(sBJDID);
            if (arrDRYZ.Length == 0) {
                return;
            }
            // The slot count comes from the full configured list, capped at 20, because
            // XLWBBJDMXYZZ slots were assigned by configured position.
            int iArrDRYZLength = arrAllDRYZ.Length < 20 ? arrAllDRYZ.Length : 20;
            // A set form of the enabled ids, for membership tests inside the per-row loop.
            Dictionary<string, bool> dictYZ = new Dictionary<string, bool>();
            foreach (string item in arrDRYZ) {
                string sKey = item.Trim();
                if (!sKey.Equals("")) {
                    if (!dictYZ.ContainsKey(sKey)) {
                        dictYZ.Add(sKey, true);
                    }
                }
            }
            SQL.Clear();
            // Source rows belong to the selected quote sSELBJDID. The left join looks up the
            // current quote's detail line (XLXSBJDMX_XH, aliased BJMXH) that has the same import
            // id and DRHH.
            SQL.Add("select XLWBBJDMXYZZ_WBBJDID,XLWBBJDMXYZZ_DRHH,XLWBBJDMXYZZ_BJDID ");
            SQL.Add("  ,XLWBBJDMXYZZ_YZZ01,XLWBBJDMXYZZ_YZZ02,XLWBBJDMXYZZ_YZZ03,XLWBBJDMXYZZ_YZZ04,XLWBBJDMXYZZ_YZZ05 ");
            SQL.Add("  ,XLWBBJDMXYZZ_YZZ06,XLWBBJDMXYZZ_YZZ07,XLWBBJDMXYZZ_YZZ08,XLWBBJDMXYZZ_YZZ09,XLWBBJDMXYZZ_YZZ10 ");
            SQL.Add("  ,XLWBBJDMXYZZ_YZZ11,XLWBBJDMXYZZ_YZZ12,XLWBBJDMXYZZ_YZZ13,XLWBBJDMXYZZ_YZZ14,XLWBBJDMXYZZ_YZZ15 ");
            SQL.Add("  ,XLWBBJDMXYZZ_YZZ16,XLWBBJDMXYZZ_YZZ17,XLWBBJDMXYZZ_YZZ18,XLWBBJDMXYZZ_YZZ19,XLWBBJDMXYZZ_YZZ20 ");
            SQL.Add("  ,XLXSBJDMX_XH as BJMXH from XLWBBJDMXYZZ ");
            SQL.Add(" left join XLXSBJDMX on XLXSBJDMX_WBBJDID=XLWBBJDMXYZZ_WBBJDID ");
            SQL.Add("   and XLXSBJDMX_DRHH=XLWBBJDMXYZZ_DRHH and XLXSBJDMX_BJDID=:pBJDID ");
            SQL.Add(" where XLWBBJDMXYZZ_WBBJDID=:pWBBJDID and XLWBBJDMXYZZ_BJDID=:pSELBJDID ");
            SQL.Add(" order by XLWBBJDMXYZZ_DRHH ");
            SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
            SQL.ParamByName("pSELBJDID").Value = sSELBJDID;
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet dsWBBJDMXYZZ = dberp.OpenDataSet(SQL);
            if (dsWBBJDMXYZZ.Tables[0].Rows.Count == 0) {
                return;
            }
            for (int i = 0; i < dsWBBJDMXYZZ.Tables[0].Rows.Count; i++) {
                // Rows whose BJMXH converts to zero or less are skipped, so an update is built
                // only for rows that have a detail line number.
                int iXH = CMISproConvert.StrToInt(dsWBBJDMXYZZ.Tables[0].Rows[i]["BJMXH"].ToString().Trim());
                if (iXH <= 0) {
                    continue;
                }
                SQL.Clear();
                SQL.Add("update XLXSBJDYZZ0 set ");
                bool bAllNeedField = true;
                // For each slot whose configured id is enabled, source column YZZ{j+1} goes to the
                // XLXSBJDYZZ0 column named after the id with 'BJ' removed. For example, 'BJ07' in
                // slot 1 reads XLWBBJDMXYZZ_YZZ02 and sets XLXSBJDYZZ0_YZZ07. The values are
                // written into the SQL text, not bound as parameters.
                for (int j = 0; j < iArrDRYZLength; j++) {
                    string sKey = arrAllDRYZ[j].Trim();
                    if (!dictYZ.ContainsKey(sKey)) {
                        continue;
                    }
                    string sKeyOfDataSetYZZ = string.Format("XLWBBJDMXYZZ_YZZ{0}", (j + 1).ToString().PadLeft(2, '0'));
                    string sKeyOfUDYZZ0 = string.Format("XLXSBJDYZZ0_YZZ{0}", sKey.Replace("BJ", ""));
                    double dValue = CMISproConvert.StrToFloat(dsWBBJDMXYZZ.Tables[0].Rows[i][sKeyOfDataSetYZZ].ToString().Trim());
                    // bAllNeedField stays true until the first assignment, so commas are placed
                    // only between assignments.
                    if (bAllNeedField) {
                        SQL.Add(string.Format("{0}={1}", sKeyOfUDYZZ0, dValue));
                        bAllNeedField = false;
                    } else {
                        SQL.Add(string.Format(",{0}={1}", sKeyOfUDYZZ0, dValue));
                    }
                }
                // No enabled slot means an empty SET clause, so no statement runs for this row.
                if (bAllNeedField) {
                    continue;
                }
                // Only an existing XLXSBJDYZZ0 row is changed; a missing row is not created.
                SQL.Add(" where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pXH").Value = iXH;
                dberp.ExecSQL(SQL);
            }
        }
        #endregion

        #endregion

        #region 删除报价
        /// <summary>
        /// Removes one import's header, column mappings, content rows, detail rows and factor rows,
        /// keyed by both the import id and the quote id. All five deletes run in one transaction.
        /// On any exception they are rolled back, the method returns false, and sErrorMsg holds the
        /// prefix plus the full exception text.
        /// </summary>
        public static bool DeleteXLWBBJD(string sWBBJDID, string sXLBJDID, out string sErrorMsg) {
            sErrorMsg = "";
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            try {
                dberp.BeginTrans();
                // 删除头信息
                SQL.Clear();
                SQL.Add("delete from XLWBBJDML ");
                SQL.Add("  where XLWBBJDML_WBBJDID=:pWBBJDID and XLWBBJDML_BJDID=:pBJDID ");
                SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                SQL.ParamByName("pBJDID").Value = sXLBJDID;
                dberp.ExecSQL(SQL);
                // 删除栏目行集
                SQL.Clear();
                SQL.Add("delete from XLWBBJDLM ");
                SQL.Add("  where XLWBBJDLM_WBBJDID=:pWBBJDID and XLWBBJDLM_BJDID=:pBJDID ");
                SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                SQL.ParamByName("pBJDID").Value = sXLBJDID;
                dberp.ExecSQL(SQL);
                // 删除内容行集
                SQL.Clear();
                SQL.Add("delete from XLWBBJDNR ");
                SQL.Add("  where XLWBBJDNR_WBBJDID=:pWBBJDID and XLWBBJDNR_BJDID=:pBJDID ");
                SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                SQL.ParamByName("pBJDID").Value = sXLBJDID;
                dberp.ExecSQL(SQL);
                // 删除报价单明细
                SQL.Clear();
                SQL.Add("delete from XLWBBJDMX ");
                SQL.Add("  where XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pBJDID ");
                SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                SQL.ParamByName("pBJDID").Value = sXLBJDID;
                dberp.ExecSQL(SQL);
                // 删除报价K0-K20共定栏目明细
                SQL.Clear();
                SQL.Add("delete from XLWBBJDMXYZZ ");
                SQL.Add("  where XLWBBJDMXYZZ_WBBJDID=:pWBBJDID and XLWBBJDMXYZZ_BJDID=:pBJDID ");
                SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                SQL.ParamByName("pBJDID").Value = sXLBJDID;
                dberp.ExecSQL(SQL);
                dberp.CommitTrans();
                return true;
            } catch (Exception ex) {
                sErrorMsg = "删除失败！" + ex;
                dberp.RollbackTrans();
                return false;
            }
        }
        #endregion

        #region <<生成报价单明细>>

        #region 生成报价单明细
        /// <summary>
        /// 生成报价单明细
        /// </summary>
        /// <param name="dberp">TDatabase数据库连接</param>
        /// <param name="SQL">SqlBuilder</param>
        /// <param name="sWBBJDID">外部报价单单号</param>
        /// <param name="sXLBJDID">内部报价单单号</param>
        /// <param name="tSession">SESSION</param>
        /// <param name="sErrMsg">错误消息</param>
        public static void InsertBidMx(TDatabase dberp, SqlBuilder SQL, string sWBBJDID, string sXLBJDID, CMISproSession tSession, ref string sErrMsg) {
            // Two configurations are read: 100860000 decides the customer table, and 100860043
            // decides whether the extra colour matching joins are added.
            BidFormConfig PZXX_XLBJD = XLBJDUtils.GetQuotationConfig(100860000); //获取报价单中配置的内容
            BidFormConfig PZXX_WBBJD = XLBJDUtils.GetQuotationConfig(100860043); //获取导入类型配置的内容
            string sKHTable = ""; //客户表
            // sKHTable is '1' only for source KHXX with requirement 'Q'. Every other combination,
            // '2' included, later looks the customer up in KH.
            if (PZXX_XLBJD.CustomerSource.Equals("KHXX") && PZXX_XLBJD.CustomerRequirement.Equals("Q")) {
                sKHTable = "1"; //客户小类
            } else if (PZXX_XLBJD.CustomerSource.Equals("KH") && PZXX_XLBJD.CustomerRequirement.Equals("Q")) {
                sKHTable = "2"; //客户
            }
            string sSJLY = "";//数据来源 BJCP---产品资料 BJTP---招标需求 XSHT---销售合同 BJWL---报价无料 KHWL---客户无料
            // sBJU018 later chooses the direction of the '×'/'*' replacement in specs. sBJU051
            // equal to 'Y' blanks the currency of every inserted row after the insert.
            string sBJU018 = tSession.GetOption(102579000, "XLJGU007");
            string sBJU051 = tSession.GetOption(100860043, "BJU028"); //Y 时导入后清空币种
            string sBZID = XLBJDUtils.GetDefaultXLBZID();
            // A blank default currency becomes a single space, so the literal spliced into the SQL
            // below is never empty.
            if (sBZID.Equals("")) {
                sBZID = " ";
            }
            Dictionary<string, string> dictBZ = new Dictionary<string, string>();
            dictBZ.Clear();
            SQL.Clear();
            SQL.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1 = 1 ");
            DataSet dsBZ = dberp.OpenDataSet(SQL);
            if (dsBZ.Tables[0].Rows.Count > 0) {
                for (int i = 0; i < dsBZ.Tables[0].Rows.Count; i++) {
                    dictBZ.Add(dsBZ.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim(), dsBZ.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim());
                }
            }
            Dictionary<string, string> dictYS = new Dictionary<string, string>();
            dictYS.Clear();
            SQL.Clear();
            SQL.Add("select XLYSB_XLYSID,XLYSB_XLYSMC from XLYSB where 1=1");
            DataSet dsYS = dberp.OpenDataSet(SQL);
            if (dsYS.Tables[0].Rows.Count > 0) {
                for (int i = 0; i < dsYS.Tables[0].Rows.Count; i++) {
                    dictYS.Add(dsYS.Tables[0].Rows[i]["XLYSB_XLYSID"].ToString().Trim(), dsYS.Tables[0].Rows[i]["XLYSB_XLYSMC"].ToString().Trim());
                }
            }
            int iNRHHS = 0, iNRHHZ = 0;
            string sKHID = "";
            string sCurKHMC = "";
            Dictionary<string, string> dictLM = new Dictionary<string, string>();
            dictLM.Clear();
            SQL.Clear();
            // Returns one row per column mapping of this import. The header fields (row range,
            // data source, customer name) repeat on each row and are taken from the first.
            SQL.Add(" select XLWBBJDLM_ZDLMLX,XLWBBJDLM_LMBH,XLWBBJDML_NRHHS,XLWBBJDML_NRHHZ,XLWBBJDML_SJLY,XLXSBJD_KH  ");
            SQL.Add("  from XLWBBJDLM ");
            SQL.Add(" left join XLWBBJDML on XLWBBJDML_WBBJDID = XLWBBJDLM_WBBJDID and  XLWBBJDML_BJDID = XLWBBJDLM_BJDID ");
            SQL.Add(" left join XLXSBJD on XLWBBJDLM_BJDID = XLXSBJD_BJDID ");
            SQL.Add(" where 1=1 ");
            SQL.Add("   and XLWBBJDLM_WBBJDID=:pWBBJDID and XLWBBJDLM_BJDID=:pXLBJDID ");
            SQL.Add(" order by XLWBBJDLM_ZDLMLX ");
            SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
            SQL.ParamByName("pXLBJDID").Value = sXLBJDID;
            DataSet dsLM = dberp.OpenDataSet(SQL);
            if (dsLM.Tables[0].Rows.Count > 0) {
                iNRHHS = CMISproConvert.StrToInt(dsLM.Tables[0].Rows[0]["XLWBBJDML_NRHHS"].ToString());
                iNRHHZ = CMISproConvert.StrToInt(dsLM.Tables[0].Rows[0]["XLWBBJDML_NRHHZ"].ToString());
                sSJLY = dsLM.Tables[0].Rows[0]["XLWBBJDML_SJLY"].ToString();
                sCurKHMC = dsLM.Tables[0].Rows[0]["XLXSBJD_KH"].ToString();
                // Maps mapping type to sheet column number (LMBH), skipping blank types. A
                // repeated type makes Add throw outside the try block, so that exception reaches
                // the caller instead of sErrMsg.
                for (int i = 0; i < dsLM.Tables[0].Rows.Count; i++) {
                    if (!dsLM.Tables[0].Rows[i]["XLWBBJDLM_ZDLMLX"].ToString().Trim().Equals("")) {
                        dictLM.Add(dsLM.Tables[0].Rows[i]["XLWBBJDLM_ZDLMLX"].ToString().Trim(), dsLM.Tables[0].Rows[i]["XLWBBJDLM_LMBH"].ToString().Trim());
                    }
                }
            }
            SQL.Clear();
            // Looks the customer id up by exact name, and the first row wins. With no match sKHID
            // stays empty, which only affects the KHWL source.
            if (sKHTable.Equals("1")) {
                SQL.Add(" select KHXX_YKHID AS KHID  ");
                SQL.Add("  from KHXX ");
                SQL.Add("  where KHXX_MC=:pKHMC ");
                SQL.ParamByName("pKHMC").Value = sCurKHMC;
            } else {
                SQL.Add(" select KH_KHID AS KHID  ");
                SQL.Add("  from KH ");
                SQL.Add("  where KH_MC=:pKHMC ");
                SQL.ParamByName("pKHMC").Value = sCurKHMC;
            }
            DataSet dsKH = dberp.OpenDataSet(SQL);
            if (dsKH.Tables[0].Rows.Count > 0) {
                sKHID = dsKH.Tables[0].Rows[0][0].ToString().Trim();
            }
            // With no mapping, only sErrMsg is set and no rows are deleted.
            if (dictLM.Count == 0) {
                sErrMsg = "请先指定报价单栏目！";
            } else {
                try {
                    SQL.Clear();
                    // Existing detail and factor rows of this import are cleared so the INSERT
                    // below rebuilds them. This method opens no transaction of its own; everything
                    // runs on the passed dberp.
                    SQL.Add("delete from XLWBBJDMX where 1=1 ");
                    SQL.Add("      and XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pXLBJDID ");
                    SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                    SQL.ParamByName("pXLBJDID").Value = sXLBJDID;
                    dberp.ExecSQL(SQL);
                    SQL.Clear();
                    SQL.Add("delete from XLWBBJDMXYZZ where 1=1 ");
                    SQL.Add("      and XLWBBJDMXYZZ_WBBJDID=:pWBBJDID and XLWBBJDMXYZZ_BJDID=:pXLBJDID ");
                    SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                    SQL.ParamByName("pXLBJDID").Value = sXLBJDID;
                    dberp.ExecSQL(SQL);
                    SQL.Clear();
                    // The insert column list here and the select list below are built from the
                    // same keys in the same order. A new optional column must go into both lists
                    // at the same position, or values shift into the wrong columns.
                    SQL.Add("insert into XLWBBJDMX(XLWBBJDMX_BJDID,XLWBBJDMX_WBBJDID,XLWBBJDMX_DRHH,");
                    if (dictLM.ContainsKey("4")) {
                        SQL.Add("XLWBBJDMX_JLDW, ");
                    }
                    if (dictLM.ContainsKey("5")) {
                        SQL.Add("XLWBBJDMX_BJSL, ");
                    }
                    if (dictLM.ContainsKey("6")) {
                        SQL.Add("XLWBBJDMX_CPBJ, ");
                    }
                    if (dictLM.ContainsKey("7")) {
                        SQL.Add("XLWBBJDMX_BZ, ");
                    }
                    if (dictLM.ContainsKey("A")) {
                        SQL.Add("XLWBBJDMX_XLYSID, ");
                    }
                    if (dictLM.ContainsKey("B")) {
                        SQL.Add("XLWBBJDMX_YXJG, ");
                    }
                    if (dictLM.ContainsKey("C")) {
                        SQL.Add("XLWBBJDMX_YZ, ");
                    }
                    if (dictLM.ContainsKey("D")) {
                        SQL.Add("XLWBBJDMX_YSCP, ");
                    }
                    if (dictLM.ContainsKey("E")) {
                        SQL.Add("XLWBBJDMX_FBH, ");
                    }
                    if (dictLM.ContainsKey("F")) {
                        SQL.Add("XLWBBJDMX_WGCPBZ, ");
                    }
                    if (dictLM.ContainsKey("G")) {
                        SQL.Add("XLWBBJDMX_CPBJXJ, ");
                    }
                    if (dictLM.ContainsKey("H")) {
                        SQL.Add("XLWBBJDMX_BJJEXJ, ");
                    }
                    if (dictLM.ContainsKey("I")) {
                        SQL.Add("XLWBBJDMX_ZHCPMLMC, ");
                    }
                    if (dictLM.ContainsKey("J")) {
                        SQL.Add("XLWBBJDMX_CPMLMC, ");
                    }
                    if (dictLM.ContainsKey("K")) {
                        SQL.Add("XLWBBJDMX_PWQDID, ");
                    }
                    if (dictLM.ContainsKey("L")) {
                        SQL.Add("XLWBBJDMX_PWQDWLMC, ");
                    }
                    if (dictLM.ContainsKey("M")) {
                        SQL.Add("XLWBBJDMX_PWQDMS, ");
                    }
                    if (dictLM.ContainsKey("N")) {
                        SQL.Add("XLWBBJDMX_GWWLBM, ");
                    }
                    if (dictLM.ContainsKey("O")) {
                        SQL.Add("XLWBBJDMX_JMBGS, ");
                    }
                    if (dictLM.ContainsKey("P")) {
                        SQL.Add("XLWBBJDMX_LSJGBBJ, ");
                    }

                    // The three product sources take voltage, currency, model, spec and product
                    // text from mapped columns. BJWL and KHWL fill these from material tables. Any
                    // other source adds none of them.
                    if (sSJLY.Equals("BJCP") || sSJLY.Equals("BJTP") || sSJLY.Equals("XSHT")) {
                        SQL.Add(" XLWBBJDMX_DYDJID,XLWBBJDMX_XLBZID,");
                        SQL.Add(" XLWBBJDMX_XLXHID,XLWBBJDMX_XLGGID,XLWBBJDMX_BJCP,");
                    } else if (sSJLY.Equals("BJWL")) {
                        SQL.Add("XLWBBJDMX_BJCP,XLWBBJDMX_WLID,XLWBBJDMX_XLXHID,XLWBBJDMX_XLGGID,XLWBBJDMX_XLBZID,XLWBBJDMX_DYDJID,XLWBBJDMX_XLYSID, ");
                    } else if (sSJLY.Equals("KHWL")) {
                        SQL.Add("XLWBBJDMX_BJCP,XLWBBJDMX_KHWLID,XLWBBJDMX_WLID,XLWBBJDMX_XLXHID,XLWBBJDMX_XLGGID,XLWBBJDMX_XLBZID,XLWBBJDMX_DYDJID,XLWBBJDMX_XLYSID, ");
                    }

                    // Maintainer name, id and time close both lists; their values come from
                    // parameters bound further down.
                    SQL.Add(" XLWBBJDMX_WHR,XLWBBJDMX_WHRID,XLWBBJDMX_WHSJ) ");
                    SQL.Add("select XLWBBJDNR_BJDID,XLWBBJDNR_WBBJDID,XLWBBJDNR_DRHH,");
                    if (dictLM.ContainsKey("4")) {
                        // Four units are normalised case-insensitively: 'kM'→'Km', 'm'→'M',
                        // 'kg'→'Kg', 't'→'T'. A blank or null cell becomes ' ', and any other text
                        // passes through unchanged.
                        SQL.Add(string.Format("case when isnull(XLWBBJDNR_LMNR{0},' ')=' ' then ' ' when XLWBBJDNR_LMNR{0} in ('km','KM','Km','kM') then 'Km' when XLWBBJDNR_LMNR{0} in ('m','M') then 'M' when XLWBBJDNR_LMNR{0} in ('kg','KG','Kg','kG') then 'Kg' when XLWBBJDNR_LMNR{0} in ('t','T') then 'T' else XLWBBJDNR_LMNR{0} end as XLWBBJDMX_JLDW,", dictLM["4"]));
                    }
                    if (dictLM.ContainsKey("5")) {
                        // Numeric columns use isnull(rtrim(...),0.0): a null cell becomes 0.0, and
                        // any other text is left to the database's own conversion into the target
                        // column.
                        SQL.Add(string.Format("isnull(rtrim(XLWBBJDNR_LMNR{0}),0.0) as XLWBBJDMX_BJSL,", dictLM["5"]));
                    }
                    if (dictLM.ContainsKey("6")) {
                        SQL.Add(string.Format("isnull(rtrim(XLWBBJDNR_LMNR{0}),0.0) as XLWBBJDMX_CPBJ,", dictLM["6"]));
                    }
                    if (dictLM.ContainsKey("7")) {
                        SQL.Add(string.Format("XLWBBJDNR_LMNR{0} as XLWBBJDMX_BZ,", dictLM["7"]));
                    }
                    if (dictLM.ContainsKey("A")) {
                        // The colour id comes from the first join that matched, in the order d, e,
                        // f (then g, h, i when the flag is 'Y'), else ' '. These aliases must
                        // match the joins added after 'from XLWBBJDNR'.
                        if (PZXX_WBBJD.ExternalBidDecimalPlaces.Equals("Y")) {
                            SQL.Add(" case when isnull(d.XLYSB_XLYSID,' ')<>' ' then d.XLYSB_XLYSID when isnull(e.XLYSB_XLYSID,' ')<>' ' then e.XLYSB_XLYSID when isnull(f.XLYSB_XLYSID,' ')<>' ' then f.XLYSB_XLYSID ");
                            SQL.Add(" when isnull(g.XLYSB_XLYSID,' ')<>' ' then g.XLYSB_XLYSID when isnull(h.XLYSB_XLYSID,' ')<>' ' then h.XLYSB_XLYSID when isnull(i.XLYSB_XLYSID,' ')<>' ' then i.XLYSB_XLYSID else ' ' end as XLWBBJDMX_XLYSID,");
                        } else
                            SQL.Add("case when isnull(d.XLYSB_XLYSID,' ')<>' ' then d.XLYSB_XLYSID when isnull(e.XLYSB_XLYSID,' ')<>' ' then e.XLYSB_XLYSID when isnull(f.XLYSB_XLYSID,' ')<>' ' then f.XLYSB_XLYSID  else ' ' end as XLWBBJDMX_XLYSID,");
                    }
                    if (dictLM.ContainsKey("B")) {
                        SQL.Add(string.Format("isnull(rtrim(XLWBBJDNR_LMNR{0}),0.0) as XLWBBJDMX_YXJG,", dictLM["B"]));
                    }
                    if (dictLM.ContainsKey("C")) {
                        SQL.Add(string.Format("XLWBBJDNR_LMNR{0} as XLWBBJDMX_YZ,", dictLM["C"]));
                    }
                    if (dictLM.ContainsKey("D")) {
                        SQL.Add(string.Format("XLWBBJDNR_LMNR{0} as XLWBBJDMX_YSCP,", dictLM["D"]));
                    }
                    if (dictLM.ContainsKey("E")) {
                        SQL.Add(string.Format("XLWBBJDNR_LMNR{0} as XLWBBJDMX_FBH,", dictLM["E"]));
                    }
                    if (dictLM.ContainsKey("F")) {
                        // '外购', '是' and 'Y' mark the row 'Y'. Every other value, null included,
                        // gives 'N'.
                        SQL.Add(string.Format("case XLWBBJDNR_LMNR{0} when '外购' then 'Y' when '是' then 'Y' when 'Y' then 'Y' else 'N' end as XLWBBJDMX_WGCPBZ,", dictLM["F"]));
                    }
                    if (dictLM.ContainsKey("G")) {
                        SQL.Add(string.Format("isnull(rtrim(XLWBBJDNR_LMNR{0}),0.0) as XLWBBJDMX_CPBJXJ,", dictLM["G"]));
                    }
                    if (dictLM.ContainsKey("H")) {
                        SQL.Add(string.Format("isnull(rtrim(XLWBBJDNR_LMNR{0}),0.0) as XLWBBJDMX_BJJEXJ,", dictLM["H"]));
                    }
                    if (dictLM.ContainsKey("I")) {
                        SQL.Add(string.Format("XLWBBJDNR_LMNR{0} as XLWBBJDMX_ZHCPMLMC,", dictLM["I"]));
                    }
                    if (dictLM.ContainsKey("J")) {
                        SQL.Add(string.Format("XLWBBJDNR_LMNR{0} as XLWBBJDMX_CPMLMC,", dictLM["J"]));
                    }
                    if (dictLM.ContainsKey("K")) {
                        SQL.Add(string.Format("XLWBBJDNR_LMNR{0} as XLWBBJDMX_PWQDID,", dictLM["K"]));
                    }
                    if (dictLM.ContainsKey("L")) {
                        SQL.Add(string.Format("XLWBBJDNR_LMNR{0} as XLWBBJDMX_PWQDWLMC,", dictLM["L"]));
                    }
                    if (dictLM.ContainsKey("M")) {
                        SQL.Add(string.Format("XLWBBJDNR_LMNR{0} as XLWBBJDMX_PWQDMS,", dictLM["M"]));
                    }
                    if (dictLM.ContainsKey("N")) {
                        SQL.Add(string.Format("XLWBBJDNR_LMNR{0} as XLWBBJDMX_GWWLBM,", dictLM["N"]));
                    }
                    if (dictLM.ContainsKey("O")) {
                        SQL.Add(string.Format("XLWBBJDNR_LMNR{0} as XLWBBJDMX_JMBGS,", dictLM["O"]));
                    }
                    if (dictLM.ContainsKey("P")) {
                        SQL.Add(string.Format("isnull(rtrim(XLWBBJDNR_LMNR{0}),0.0) as XLWBBJDMX_LSJGBBJ,", dictLM["P"]));
                    }
                    if (sSJLY.Equals("BJCP") || sSJLY.Equals("BJTP") || sSJLY.Equals("XSHT")) {
                        if (dictLM.ContainsKey("2")) {
                            // Voltage text gets 'K'→'k' and 'v'→'V', e.g. '10KV' becomes '10kV'.
                            // Without mapping '2' the column is ' '.
                            SQL.Add(string.Format("replace(replace(isnull(XLWBBJDNR_LMNR{0},' '),'K','k'),'v','V') as XLWBBJDMX_DYDJID,", dictLM["2"]));
                        } else {
                            SQL.Add("' ' as XLWBBJDMX_DYDJID, ");
                        }
                        if (dictLM.ContainsKey("3")) {
                            // The currency is matched by id (a), by name (b) or by 'id|name' (c),
                            // in that order, else the default is used. A default equal to
                            // 'FirstBZ' becomes ' ', and single quotes are doubled because the
                            // value is spliced into the SQL text.
                            SQL.Add(string.Format("case when isnull(a.XLBZ_XLBZID,' ')<>' ' then a.XLBZ_XLBZID when isnull(b.XLBZ_XLBZID,' ')<>' ' then b.XLBZ_XLBZID when isnull(c.XLBZ_XLBZID,' ')<>' ' then c.XLBZ_XLBZID else '{0}' end as XLWBBJDMX_XLBZID,", sBZID.Equals("FirstBZ") ? " " : sBZID.Replace("'", "''")));
                        } else {
                            SQL.Add(string.Format("'{0}' as XLWBBJDMX_XLBZID, ", sBZID.Equals("FirstBZ") ? " " : sBZID.Replace("'", "''")));
                        }
                        if (dictLM.ContainsKey("8")) {
                            // Model ids are upper-cased before they are stored.
                            SQL.Add(string.Format("upper(XLWBBJDNR_LMNR{0}) as XLWBBJDMX_XLXHID,", dictLM["8"]));
                        } else {
                            SQL.Add("' ' as XLWBBJDMX_XLXHID, ");
                        }
                        if (dictLM.ContainsKey("9")) {
                            SQL.Add(string.Format("XLWBBJDNR_LMNR{0} as XLWBBJDMX_XLGGID,", dictLM["9"]));
                        } else {
                            SQL.Add("' ' as XLWBBJDMX_XLGGID, ");
                        }
                        if (dictLM.ContainsKey("1")) {
                            SQL.Add(string.Format("XLWBBJDNR_LMNR{0} as XLWBBJDMX_BJCP,", dictLM["1"]));
                        } else {
                            SQL.Add("' ' as XLWBBJDMX_BJCP, ");
                        }
                    } else if (sSJLY.Equals("BJWL")) {
                        // For BJWL the material id is always sheet column 01. The product text is
                        // model + ' ' + spec when the material's voltage is blank or '--', else
                        // model + '-' + voltage + ' ' + spec. Only the first form prefers a
                        // non-blank XSBJXHTH_BJXLXHID over XLXLB_XLXHID. E.g. 'A', '1kV', '3*4'
                        // give 'A-1kV 3*4'.
                        SQL.Add(" case when (ISNULL(XLXLB_DYDJID,' ') = ' ' or ISNULL(XLXLB_DYDJID,' ') = '--') then rtrim(case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end)||' '||rtrim(XLXLB_XLGGID) else rtrim(XLXLB_XLXHID)||'-'||rtrim(XLXLB_DYDJID)||' '||rtrim(XLXLB_XLGGID) end as XLWBBJDMX_BJCP,");
                        SQL.Add("XLWBBJDNR_LMNR01 as XLWBBJDMX_WLID, ");
                        SQL.Add("isnull(case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end,' ') as XLWBBJDMX_XLXHID, ");
                        // sBJU018 equal to 'B' turns '×' into '*'. Any other value turns '*' into
                        // '×', e.g. '3*95' becomes '3×95'.
                        if (sBJU018.Equals("B")) {
                            SQL.Add("replace(isnull(XLXLB_XLGGID,' '),'×','*') as XLWBBJDMX_XLGGID, ");
                        } else {
                            SQL.Add("replace(isnull(XLXLB_XLGGID,' '),'*','×') as XLWBBJDMX_XLGGID, ");
                        }
                        SQL.Add("isnull(XLXLB_XLBZID,' ') as XLWBBJDMX_XLBZID, ");
                        SQL.Add("isnull(XLXLB_DYDJID,' ') as XLWBBJDMX_DYDJID, ");
                        SQL.Add("XLXLB_XLYSID as XLWBBJDMX_XLYSID, ");
                    } else if (sSJLY.Equals("KHWL")) {
                        SQL.Add(" case when (ISNULL(XLXLB_DYDJID,' ') = ' ' or ISNULL(XLXLB_DYDJID,' ') = '--') then rtrim(case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end)||' '||rtrim(XLXLB_XLGGID) else rtrim(XLXLB_XLXHID)||'-'||rtrim(XLXLB_DYDJID)||' '||rtrim(XLXLB_XLGGID) end as XLWBBJDMX_BJCP,");
                        // For KHWL, mapped column 'Z' holds the customer's material code: it fills
                        // KHWLID, and XLXLB_WLID fills WLID. A missing 'Z' mapping throws
                        // KeyNotFoundException, which the catch below turns into sErrMsg.
                        SQL.Add(string.Format(" XLWBBJDNR_LMNR{0},XLXLB_WLID AS XLWBBJDMX_WLID, ", dictLM["Z"]));
                        SQL.Add("isnull(case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end,' ') as XLWBBJDMX_XLXHID, ");
                        if (sBJU018.Equals("B")) {
                            SQL.Add("replace(isnull(XLXLB_XLGGID,' '),'×','*') as XLWBBJDMX_XLGGID, ");
                        } else {
                            SQL.Add("replace(isnull(XLXLB_XLGGID,' '),'*','×') as XLWBBJDMX_XLGGID, ");
                        }
                        SQL.Add("isnull(XLXLB_XLBZID,' ') as XLWBBJDMX_XLBZID, ");
                        SQL.Add("isnull(XLXLB_DYDJID,' ') as XLWBBJDMX_DYDJID, ");
                        SQL.Add("XLXLB_XLYSID as XLWBBJDMX_XLYSID, ");
                    }
                    SQL.Add(" :XLWBBJDMX_WHR,:XLWBBJDMX_WHRID,:XLWBBJDMX_WHSJ ");
                    SQL.Add(" from XLWBBJDNR");
                    // These joins feed the currency and colour CASE expressions above, which
                    // reference the aliases a to i.
                    if (dictLM.ContainsKey("3")) {
                        SQL.Add(string.Format(" left join XLBZ a on a.XLBZ_XLBZID=XLWBBJDNR_LMNR{0}", dictLM["3"]));
                        SQL.Add(string.Format(" left join XLBZ b on b.XLBZ_XLBZLXMC=XLWBBJDNR_LMNR{0}", dictLM["3"]));
                        SQL.Add(string.Format(" left join XLBZ c on rtrim(c.XLBZ_XLBZID)||'|'||rtrim(c.XLBZ_XLBZLXMC)=XLWBBJDNR_LMNR{0}", dictLM["3"]));
                    }
                    if (dictLM.ContainsKey("A")) {
                        SQL.Add(string.Format(" left join XLYSB d on d.XLYSB_XLYSID=XLWBBJDNR_LMNR{0}", dictLM["A"]));
                        SQL.Add(string.Format(" left join XLYSB e on e.XLYSB_XLYSMC=XLWBBJDNR_LMNR{0}", dictLM["A"]));
                        SQL.Add(string.Format(" left join XLYSB f on rtrim(f.XLYSB_XLYSID)||'|'||rtrim(f.XLYSB_XLYSMC)=XLWBBJDNR_LMNR{0}", dictLM["A"]));
                        //处理颜色特例的复杂情况
                        if (PZXX_WBBJD.ExternalBidDecimalPlaces.Equals("Y")) {
                            // Extra colour matches: g compares the cell with colour names stripped
                            // of '色'. h and i map a cell reading '双' after removing '色' to the
                            // colours named '绿黄' and '黄绿'.
                            SQL.Add(string.Format(" left join (select replace(XLYSB_XLYSMC,'色','') as YSMC,XLYSB_XLYSID from XLYSB where XLYSB_XLYSMC like '%色%') g on g.YSMC=XLWBBJDNR_LMNR{0}", dictLM["A"]));
                            SQL.Add(string.Format(" left join (select '双' as YSMC,XLYSB_XLYSID from XLYSB where XLYSB_XLYSMC = '绿黄' ) h on h.YSMC = replace(XLWBBJDNR_LMNR{0},'色','') ", dictLM["A"]));
                            SQL.Add(string.Format(" left join (select '双' as YSMC,XLYSB_XLYSID from XLYSB where XLYSB_XLYSMC = '黄绿' ) i on i.YSMC = replace(XLWBBJDNR_LMNR{0},'色','') ", dictLM["A"]));
                        }
                    }
                    if (sSJLY.Equals("BJWL")) {
                        SQL.Add("   left join XLXLB on XLXLB_WLID=XLWBBJDNR_LMNR01 ");
                        SQL.Add("   left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                    } else if (sSJLY.Equals("KHWL")) {
                        // The customer material lookup is limited to the customer id found above
                        // and to the upper-cased code.
                        SQL.Add(string.Format("    left join KHWL ON KHWL_KHID=:pKHID and KHWL_KHWLID=upper(XLWBBJDNR_LMNR{0}) ", dictLM["Z"]));
                        SQL.Add("    left join XLXLB ON XLXLB_WLID=KHWL_WLID ");
                        SQL.Add("    left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID ");
                        SQL.ParamByName("pKHID").Value = sKHID;
                    }
                    SQL.Add("      where XLWBBJDNR_WBBJDID=:pWBBJDID and XLWBBJDNR_BJDID=:pXLBJDID ");
                    // Only content rows with DRHH between the header's NRHHS and NRHHZ, both
                    // inclusive, are imported; for example 2 and 50 take rows 2 through 50.
                    SQL.Add("        and XLWBBJDNR_DRHH>=:pNRHHS and XLWBBJDNR_DRHH<=:pNRHHZ");
                    SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                    SQL.ParamByName("pXLBJDID").Value = sXLBJDID;
                    SQL.ParamByName("pNRHHS").Value = iNRHHS;
                    SQL.ParamByName("pNRHHZ").Value = iNRHHZ;
                    SQL.ParamByName("XLWBBJDMX_WHR").Value = tSession.UserName;
                    SQL.ParamByName("XLWBBJDMX_WHRID").Value = tSession.UserId;
                    // All rows of this import get one shared WHSJ taken here.
                    // ConvertWBBJDMX_XLBZID later finds one import's rows by WHRID and this exact
                    // timestamp.
                    SQL.ParamByName("XLWBBJDMX_WHSJ").Value = DateTime.Now;
                    dberp.ExecSQL(SQL);
                    // Runs after the insert, so it overrides whatever currency was resolved above.
                    if (sBJU051 == "Y") {
                        SQL.Clear();
                        SQL.Add("   update XLWBBJDMX set XLWBBJDMX_XLBZID=''    where 1=1 ");
                        SQL.Add("      and XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pXLBJDID ");
                        SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                        SQL.ParamByName("pXLBJDID").Value = sXLBJDID;
                        dberp.ExecSQL(SQL);
                    }
                    // The follow-up steps run only after the insert succeeded. InsertBidMxYzz
                    // reuses the same builder and reads the same XLWBBJDNR rows for the factor
                    // slots.
                    XLBJDUtils.SyncSpecHistoryByOuterQuote(dberp, tSession, sWBBJDID);
                    InsertBidMxYzz(dberp, SQL, sWBBJDID, sXLBJDID);
                } catch (Exception ex) {
                    // Any failure inside the try is reported through sErrMsg as the full exception
                    // text. Statements that already ran are not undone here.
                    sErrMsg = ex.ToString().Trim();
                }
            }
        }
        #endregion

        #region 更新产品名称和子产品名称
        /// <summary>
        /// 更新产品名称和子产品名称
        /// </summary>
        /// <param name="dberp">TDatabase数据库连接</param>
        /// <param name="SQL">SqlBuilder</param>
        /// <param name="sWBBJDID">外部报价单单号</param>
        /// <param name="sXLBJDID">内部报价单单号</param>
        /// <param name="sDRHHList">导入行号</param>
        /// <param name="VnewID">取新值的导入会话</param>
        public static void UpdateCPMLMC(TDatabase dberp, SqlBuilder SQL, string sWBBJDID, string sXLBJDID, string sDRHHList, int VnewID) {
            // Fills product directory names on this import's detail rows whose CPMLMC and ZHCPMLMC
            // are both blank. Rows that already carry either name are not matched.
            SQL.Clear();
            SQL.Add(" merge into XLWBBJDMX tar ");
            SQL.Add(" using (  ");
            SQL.Add("    SELECT  XLWBBJDMX_WBBJDID,XLWBBJDMX_BJDID, XLWBBJDMX_DRHH,");
            SQL.Add("           isnull(CPMLMC,' ') as CPMLMC,isnull(ZHCPMLMC,' ') as ZHCPMLMC    ");
            SQL.Add("       from XLWBBJDMX   ");
            // The directory id comes from XLXSBJXHML by model and voltage (A). When that gives no
            // id, it comes from the entry for the same model with a blank voltage (B).
            SQL.Add("               left join XLXSBJXHML A on A.XLXSBJXHML_XLXHID = XLWBBJDMX_XLXHID and A.XLXSBJXHML_DYDJID = isnull(XLWBBJDMX_DYDJID, ' ')   ");
            SQL.Add("               left join XLXSBJXHML B on B.XLXSBJXHML_XLXHID = XLWBBJDMX_XLXHID and B.XLXSBJXHML_DYDJID = ' '    ");
            // ZHCPMLMC is the smallest name among directory entries whose comma list CPMLIDS
            // contains the id. Wrapping both sides in commas makes LIKE match whole items:
            // ',01,05,' matches '%,05,%' but not '%,5,%'.
            SQL.Add(@" left join 
                        (select DY.XLXSCPML_CPMLID as CPMLID ,DY.XLXSCPML_CPMLMC as CPMLMC ,min(ZH.XLXSCPML_CPMLMC) as ZHCPMLMC
	                        from XLXSCPML DY 
	                        left join  XLXSCPML ZH  on   ','||rtrim(ZH.XLXSCPML_CPMLIDS)||',' like '%,'||rtrim(DY.XLXSCPML_CPMLID)||',%' 
	                        group by DY.XLXSCPML_CPMLID,DY.XLXSCPML_CPMLMC
                        ) CPML on CPML.CPMLID = case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end ");
            SQL.Add("       where  1=1  ");
            SQL.Add("       and XLWBBJDMX_BJDID = :pBJDID  ");
            SQL.Add("       and XLWBBJDMX_WBBJDID = :pWBBJDID  ");
            // Only whether sDRHHList is empty matters here. When it is non-empty, rows are limited
            // to DRHH values listed in V_XLWBBJDMX under VnewID; the list text itself is never
            // read.
            if (!sDRHHList.Equals("")) {
                SQL.Add(" and exists (select 1  from V_XLWBBJDMX where V_XLWBBJDMX_DRHH=XLWBBJDMX_DRHH and V_XLWBBJDMX_ID=:pNewID)");
                SQL.ParamByName("pNewID").Value = VnewID;
            }
            SQL.Add(" ) sor ");
            SQL.Add(" on( ");
            SQL.Add("  1=1   ");
            SQL.Add("  and sor.XLWBBJDMX_BJDID = tar.XLWBBJDMX_BJDID   ");
            SQL.Add("  and sor.XLWBBJDMX_WBBJDID = tar.XLWBBJDMX_WBBJDID   ");
            SQL.Add("  and sor.XLWBBJDMX_DRHH = tar.XLWBBJDMX_DRHH   ");
            // The ON clause repeats the blank-name condition and the same DRHH restriction, so
            // only those target rows are updated.
            SQL.Add("  and (isnull(tar.XLWBBJDMX_CPMLMC, ' ')= ' ' and isnull(tar.XLWBBJDMX_ZHCPMLMC, ' ')= ' ' )  ");
            if (!sDRHHList.Equals("")) {
                SQL.Add(" and exists (select 1  from V_XLWBBJDMX where V_XLWBBJDMX_DRHH=sor.XLWBBJDMX_DRHH and V_XLWBBJDMX_ID=:pNewID)");
                SQL.ParamByName("pNewID").Value = VnewID;
            }
            SQL.Add(" ) ");
            SQL.Add(" when matched then update set  ");
            SQL.Add(" XLWBBJDMX_CPMLMC = sor.CPMLMC, ");
            SQL.Add(" XLWBBJDMX_ZHCPMLMC = sor.ZHCPMLMC ");
            SQL.ParamByName("pBJDID").Value = sXLBJDID;
            SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
            dberp.ExecSQL(SQL);
        }
        #endregion

        #region 报价单明细   按日期转换币种
        /// <summary>
        /// 报价单明细   按日期转换币种
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <param name="sWBBJDID"></param>
        /// <param name="sXLBJDID"></param>
        /// <param name="sDateTime"></param>
        /// <param name="sGH"></param>
        public static void ConvertWBBJDMX_XLBZID(TDatabase dberp, SqlBuilder SQL, string sWBBJDID, string sXLBJDID, string sDateTime, string sGH) {
            //外购报价币种默认值
            string sBZID = XLBJDUtils.GetDefaultXLBZID();
            //币种数据
            Dictionary<string, string> dictBZ = new Dictionary<string, string>();
            dictBZ.Clear();
            SQL.Clear();
            // All currencies (id → name) are loaded once and passed to XLBJDUtils.GetBZXLZBZID for
            // each row.
            SQL.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1 = 1 ");
            DataSet dsBZ = dberp.OpenDataSet(SQL);
            if (dsBZ.Tables[0].Rows.Count > 0) {
                for (int i = 0; i < dsBZ.Tables[0].Rows.Count; i++) {
                    dictBZ.Add(dsBZ.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim(), dsBZ.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim());
                }
            }
            string sNewXLBZID = "";
            //获取当前本次导入中文本币种不为空的数据
            SQL.Clear();
            SQL.Add(" select XLWBBJDMX_BJDID,XLWBBJDMX_WBBJDID,XLWBBJDMX_DRHH,  ");
            SQL.Add("            XLWBBJDMX_BJCP,XLWBBJDMX_DYDJID,XLWBBJDMX_XLBZID,XLWBBJDMX_JLDW,XLWBBJDMX_BJSL,XLWBBJDMX_CPBJ,XLWBBJDMX_BZ,XLWBBJDMX_XLXHID,XLWBBJDMX_XLGGID,  ");
            SQL.Add("            XLWBBJDMX_WHR,XLWBBJDMX_WHRID,XLWBBJDMX_WHSJ ");
            SQL.Add("   from  XLWBBJDMX ");
            SQL.Add("      where XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pBJDID ");
            // Only rows written by maintainer sGH at exactly sDateTime are picked, i.e. the rows
            // stamped together by one insert. A timestamp that differs after conversion selects
            // nothing.
            SQL.Add("   and  XLWBBJDMX_WHRID =:pXLWBBJDMX_WHRID and XLWBBJDMX_WHSJ=:pXLWBBJDMX_WHSJ ");
            SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
            SQL.ParamByName("pBJDID").Value = sXLBJDID;
            SQL.ParamByName("pXLWBBJDMX_WHRID").Value = sGH;
            SQL.ParamByName("pXLWBBJDMX_WHSJ").Value = CMISproConvert.StrToDateTime(sDateTime);
            DataSet dsWBBJDMX = dberp.OpenDataSet(SQL);
            if (dsWBBJDMX.Tables[0].Rows.Count > 0) {
                for (int i = 0; i < dsWBBJDMX.Tables[0].Rows.Count; i++) {
                    // Rows with a blank currency are skipped. The others get the value from
                    // GetBZXLZBZID, and an empty result is stored as ' '.
                    if (!dsWBBJDMX.Tables[0].Rows[i]["XLWBBJDMX_XLBZID"].ToString().Trim().Equals("")) {
                        sNewXLBZID = XLBJDUtils.GetBZXLZBZID(dsWBBJDMX.Tables[0].Rows[i]["XLWBBJDMX_XLBZID"].ToString().Trim(), sBZID, dictBZ);
                        SQL.Clear();
                        SQL.Add("update XLWBBJDMX set XLWBBJDMX_XLBZID = :pXLWBBJDMX_XLBZID ");
                        SQL.Add("   where 1= 1  ");
                        SQL.Add("      and XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pBJDID ");
                        SQL.Add("      and XLWBBJDMX_DRHH=:pDRHH ");
                        SQL.ParamByName("pXLWBBJDMX_XLBZID").Value = sNewXLBZID.Equals("") ? " " : sNewXLBZID;
                        SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
                        SQL.ParamByName("pBJDID").Value = sXLBJDID;
                        // Each update targets one row by DRHH, so one statement runs per row.
                        SQL.ParamByName("pDRHH").Value = dsWBBJDMX.Tables[0].Rows[i]["XLWBBJDMX_DRHH"].ToString().Trim();
                        dberp.ExecSQL(SQL);
                    }
                }
            }
        }
        #endregion

        #endregion

        #region 修订报价单明细的信息
        /// <summary>
        /// Rewrites the detail lines of quote sBJDID that came from import sWBBJDID of sSELBJDID.
        /// For each line with model and spec it recomputes unit, prices, costs and margins and
        /// writes XLXSBJDMX. It then runs the follow-up helpers and applies the imported price
        /// where one was given. Work after the read shares one transaction, committed at the end or
        /// rolled back on any exception. sMsg reports the result and is untouched when no line
        /// matches.
        /// </summary>
        public static void Reimport(
            #region  外部传入参数
 string sBJU002, string sBJU003, string sBJU018, string sBJLY, string sBJFLID, string sBJDHQLY, string sBJRQ, string sJGBID, string sJGCIDS, string sXSQYID, string sHSBZ, string sTBJCLID, string sLBJCLID
            , string sTJ, string sLJ, string sNeedUpdBJDHQCLCB, string sJCLLX, string sLJJCLLX, string sBJLJJCLLX, string sPJLX, string sFKQXNR, string sSYDWID, string sCPBJMRXSWS, string sWBBJDID, string sSELBJDID, string sBJDID, string sBJSJLY
            #endregion
 , CMISproSession tSession, ref string sMsg) {
            #region  小数位数多少
            // Decimal digits for prices: an empty or null sBJU002 gives 5, and the value is then
            // clamped to 0..8, e.g. '10' → 8 and '-1' → 0.
            int iDecimal = string.IsNullOrEmpty(sBJU002) ? 5 : CMISproConvert.StrToInt(sBJU002);
            if (iDecimal < 0) {
                iDecimal = 0;
            } else if (iDecimal > 8) {
                iDecimal = 8;
            }
            #endregion
            bool bCanCalcBJJE = false;
            bool bHasUpdRow = false;
            double dBJSL = 0;
            // Maps XH to the imported price for lines whose CPBJ is non-zero. It is applied after
            // UpdateBJDMX, so the imported price replaces the computed one.
            Dictionary<int, double> dictUpd = new Dictionary<int, double>();
            dictUpd.Clear();
            // A list of updated XH values, each followed by a comma, e.g. '3,7,'.
            string sXH = string.Empty;//行号

            #region  获取数据
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            // Joins the current quote's detail lines to import detail rows by import id and DRHH.
            // The exists clause keeps only lines whose pair also exists for the selected quote
            // sSELBJDID.
            SQL.Add(" SELECT XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_WBBJDID, ");
            SQL.Add("      XLWBBJDMX_WBBJDID,XLWBBJDMX_DRHH,XLWBBJDMX_XLXHID,XLWBBJDMX_XLGGID,XLWBBJDMX_XLBZID,XLWBBJDMX_DYDJID, ");
            SQL.Add("      XLWBBJDMX_BJCP,XLWBBJDMX_JLDW,XLWBBJDMX_BJSL,XLWBBJDMX_CPBJ,XLWBBJDMX_XLYSID ");
            SQL.Add("  FROM XLXSBJDMX  ");
            SQL.Add(" LEFT JOIN XLWBBJDMX ON XLWBBJDMX_WBBJDID = XLXSBJDMX_WBBJDID AND XLWBBJDMX_DRHH = XLXSBJDMX_DRHH ");
            SQL.Add("  where 1 = 1 and exists( select 1 from XLWBBJDMX where 1 = 1 and XLWBBJDMX_WBBJDID=:pWBBJDID and XLWBBJDMX_BJDID=:pSELBJDID ");
            SQL.Add("      and  XLXSBJDMX_WBBJDID = XLWBBJDMX_WBBJDID AND XLXSBJDMX_DRHH = XLWBBJDMX_DRHH)");
            SQL.Add("  and XLXSBJDMX_BJDID =:pBJDID");
            SQL.ParamByName("pWBBJDID").Value = sWBBJDID;
            SQL.ParamByName("pSELBJDID").Value = sSELBJDID;
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet dsBJMX = dberp.OpenDataSet(SQL);
            #region  元素定义
            double JGBBJ = 0;
            double JGBJJ = 0;
            double CLZL = 0;
            double CLCB = 0;
            double BJDHQCLCB = 0;
            double BJJE = 0;
            double JGBBJJCE = 0;
            double JGBBJLJJCL = 0;
            double TZQCPBJ = 0;//提增前产品报价
            #endregion
            #endregion

            #region 修改报价单明细的信息

            if (dsBJMX.Tables[0].Rows.Count > 0) {
                try {
                    string sUD_XLXHID = "";
                    string sUD_XLYSID = "";
                    string sUD_XLGGID = "";
                    string sUD_XLBZID = "";
                    string sUD_DYDJID = "";
                    string sBJCP = "";
                    string sJLDW = "";
                    double dUD_CPBJ = 0;
                    int iUD_XH = 0;
                    // The transaction starts only when lines were found; the whole loop and all
                    // follow-up steps share it.
                    dberp.BeginTrans();
                    #region 修改报价单明细
                    for (int i = 0; i < dsBJMX.Tables[0].Rows.Count; i++) {
                        sUD_XLXHID = dsBJMX.Tables[0].Rows[i]["XLWBBJDMX_XLXHID"].ToString().Trim();
                        sUD_XLGGID = dsBJMX.Tables[0].Rows[i]["XLWBBJDMX_XLGGID"].ToString().Trim();

                        sJLDW = dsBJMX.Tables[0].Rows[i]["XLWBBJDMX_JLDW"].ToString().Trim();
                        // A blank imported unit falls back to sBJU003.
                        if (sJLDW.Equals(""))
                            sJLDW = sBJU003;
                        // Lines without model or spec are skipped: no update, no XH entry and no
                        // cost items.
                        if (sUD_XLXHID.Equals("") || sUD_XLGGID.Equals("")) {
                        } else {
                            //开始修改
                            SQL.Clear();
                            // The UPDATE text is rebuilt for each line. Its parameters are bound
                            // further down, after the calculations.
                            SQL.Add(" update XLXSBJDMX set ");
                            SQL.Add("    XLXSBJDMX_XLXHID=:XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID=:XLXSBJDMX_XLGGID,XLXSBJDMX_XDXLXHID=:XLXSBJDMX_XLXHID,XLXSBJDMX_XDXLBZID=:XLXSBJDMX_XLBZID, ");
                            SQL.Add("    XLXSBJDMX_XLBZID=:XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID=:XLXSBJDMX_DYDJID,XLXSBJDMX_XLYSID=:XLXSBJDMX_XLYSID,XLXSBJDMX_BJCP=:XLXSBJDMX_BJCP,XLXSBJDMX_WGCPBZ=:XLXSBJDMX_WGCPBZ, ");
                            SQL.Add("    XLXSBJDMX_JLDW=:XLXSBJDMX_JLDW,XLXSBJDMX_BJSL=:XLXSBJDMX_BJSL,XLXSBJDMX_TZQCPBJ=:XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ=:XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ=:XLXSBJDMX_CPBJ, ");
                            SQL.Add("    XLXSBJDMX_JGBJJ=:XLXSBJDMX_JGBJJ,XLXSBJDMX_CLCB=:XLXSBJDMX_CLCB, XLXSBJDMX_JGBBJ=:XLXSBJDMX_JGBBJ,XLXSBJDMX_JGBBJGXSJ=:XLXSBJDMX_JGBBJGXSJ,");
                            SQL.Add("    XLXSBJDMX_WHR=:XLXSBJDMX_WHR,XLXSBJDMX_WHRID=:XLXSBJDMX_WHRID,XLXSBJDMX_WHSJ=:XLXSBJDMX_WHSJ,XLXSBJDMX_JGFBZ=:XLXSBJDMX_JGFBZ,");
                            SQL.Add("    XLXSBJDMX_BJJE=:XLXSBJDMX_BJJE,XLXSBJDMX_TZQBJJE=:XLXSBJDMX_TZQBJJE,XLXSBJDMX_JGBBJJCE=:XLXSBJDMX_JGBBJJCE,XLXSBJDMX_JGBBJJCL=:XLXSBJDMX_JGBBJJCL,XLXSBJDMX_CLZL=:XLXSBJDMX_CLZL,");
                            SQL.Add("    XLXSBJDMX_BJDHQCLCB=:XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_BJDHQCLCBTZ='N',XLXSBJDMX_CLCBJCL=:XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJLJJCL=:XLXSBJDMX_JGBBJLJJCL,XLXSBJDMX_BZ=:XLXSBJDMX_BZ ");
                            SQL.Add(" where XLXSBJDMX_BJDID=:XLXSBJDMX_BJDID and XLXSBJDMX_XH=:XLXSBJDMX_XH   ");
                            // XH identifies the detail line. It is added to sXH for the helpers
                            // that run after the loop.
                            iUD_XH = CMISproConvert.StrToInt(dsBJMX.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim());
                            sXH = sXH + iUD_XH.ToString() + ",";
                            sUD_XLXHID = dsBJMX.Tables[0].Rows[i]["XLWBBJDMX_XLXHID"].ToString().Trim();
                            sUD_XLYSID = dsBJMX.Tables[0].Rows[i]["XLWBBJDMX_XLYSID"].ToString().Trim();
                            sUD_XLGGID = dsBJMX.Tables[0].Rows[i]["XLWBBJDMX_XLGGID"].ToString().Trim();
                            sUD_XLBZID = dsBJMX.Tables[0].Rows[i]["XLWBBJDMX_XLBZID"].ToString().Trim();
                            // Applies the same voltage normalisation as the import: 'K'→'k',
                            // 'v'→'V'.
                            sUD_DYDJID = dsBJMX.Tables[0].Rows[i]["XLWBBJDMX_DYDJID"].ToString().Trim().Replace('K', 'k').Replace('v', 'V');
                            dUD_CPBJ = CMISproConvert.StrToFloat(dsBJMX.Tables[0].Rows[i]["XLWBBJDMX_CPBJ"].ToString().Trim());
                            // Add throws if two joined rows share an XH, which rolls back the
                            // whole run.
                            if (dUD_CPBJ != 0) {
                                dictUpd.Add(iUD_XH, dUD_CPBJ);//含税
                            }
                            // The price variables are reset for each line, so a branch that does
                            // not set one never carries over the previous line's value.
                            CLZL = 0;
                            JGBJJ = 0;
                            JGBBJ = 0;
                            CLCB = 0;
                            BJDHQCLCB = 0;
                            bCanCalcBJJE = false;
                            // Gets the price table's base unit for this product and derives sJSDW
                            // from it and sBJU003.
                            string sJGBJLDW = XLBJDUtils.GetJGBJLDW(sJGBID, sUD_XLXHID, sUD_XLGGID, sUD_XLBZID, sUD_DYDJID, sBJU003, sBJU018);//取价格表基本计量单位
                            string sJSDW = XLBJDUtils.GetsJSDW(sJGBJLDW, sBJU003);//结算计量单位=基本计量单位转的KM或M
                            // A length base unit (M, KM, 米, 千米) keeps the imported unit. Any other
                            // base unit replaces the line unit, so later conversions use the price
                            // table's unit.
                            if (sJGBJLDW.ToUpper().Equals("M") || sJGBJLDW.ToUpper().Equals("KM") || sJGBJLDW.ToUpper().Equals("米") || sJGBJLDW.ToUpper().Equals("千米"))
                                SQL.ParamByName("XLXSBJDMX_JLDW").Value = sJLDW;
                            else {
                                SQL.ParamByName("XLXSBJDMX_JLDW").Value = sJGBJLDW;
                                sJLDW = sJGBJLDW;
                            }

                            double dJLDWHSBL = 1;
                            string sWGCPBZ = "N";
                            string sJGFBZ = "N";
                            #region 获取价格表等数据
                            // Price sources in order of precedence: price group rows, then
                            // outsourced products (all prices 0, ratio 1), then the normal or JGE
                            // price table.
                            if (XLBJDUtils.IsOutsourcedProduct(sUD_XLXHID, sUD_XLGGID, sUD_XLBZID, sUD_DYDJID))//是否外购产品
                            {
                                sWGCPBZ = "Y";
                            }
                            if (XLBJDUtils.IsPriceGroupItem(sBJRQ, sUD_XLXHID, sUD_XLGGID, sUD_XLBZID, sUD_DYDJID))//是否存在结构附报表
                            {
                                sJGFBZ = "Y";
                                double dJGBJJ = 0, dJGFBBJJ = 0; string sJLDW_JGFB = "";
                                XLBJDUtils.GetPriceGroupRates(sBJRQ, sUD_XLXHID, sUD_XLGGID, sUD_XLBZID, sUD_DYDJID,
                                    sHSBZ.Equals("Y"), sBJU018, ref dJGBJJ, ref dJGFBBJJ, ref sJLDW_JGFB);
                                // The seven-argument GetJLDWHSBL_JG is used when both units are in
                                // BaseUnitList, otherwise the two-unit form.
                                if (XLBJDUtils.BaseUnitList.IndexOf(sJLDW_JGFB.ToUpper()) >= 0 && XLBJDUtils.BaseUnitList.IndexOf(sJLDW.ToUpper()) >= 0) {
                                    dJLDWHSBL = XLBJDUtils.GetJLDWHSBL_JG(sJLDW_JGFB, sJLDW, sBJU003, sUD_XLXHID, sUD_XLGGID, sUD_XLBZID, sUD_DYDJID);
                                } else {
                                    dJLDWHSBL = XLBJDUtils.GetJLDWHSBL_JG(sJLDW_JGFB, sJLDW);
                                }
                                JGBBJ = dJGFBBJJ;
                                JGBJJ = dJGBJJ;
                                CLCB = dJGBJJ;
                                BJDHQCLCB = dJGBJJ;
                            } else if (sWGCPBZ.Equals("Y")) {
                                dJLDWHSBL = 1;
                                JGBBJ = 0;
                                JGBJJ = 0;
                                CLCB = 0;
                                BJDHQCLCB = 0;
                            } else {
                                if (!XLBJDUtils.IsJGEJGB(sJGBID))
                                {
                                    #region 非价格表2
                                    if (XLBJDUtils.BaseUnitList.IndexOf(sJSDW.ToUpper()) >= 0 && XLBJDUtils.BaseUnitList.IndexOf(sJLDW.ToUpper()) >= 0) {
                                        dJLDWHSBL = XLBJDUtils.GetJLDWHSBL_JG(sJSDW, sJLDW, sBJU003, sUD_XLXHID, sUD_XLGGID, sUD_XLBZID, sUD_DYDJID);
                                    } else {
                                        dJLDWHSBL = XLBJDUtils.GetJLDWHSBL_JG(sJGBJLDW, sJLDW);
                                    }
                                    string sUsedJGID = sJGBID;
                                    string sUsedHSBZ = sHSBZ;// Y-含税；N-不含税
                                    string sJGBJJ = "";
                                    string sJHSJ = "";
                                    string sCLCB = "";
                                    // For sBJLY 'D' or 'C', prices come straight from the price
                                    // table. For units exactly 'Km' or 'M', the cost also comes
                                    // from GetCLCB_BJHQ, whose JgIsZero value of 1 sets
                                    // bCanCalcBJJE.
                                    if ((sBJLY.Equals("D") || sBJLY.Equals("C")))
                                    {
                                        XLBJDInfo.GetFromJGB(sUD_XLXHID, sUD_XLGGID, sUD_XLBZID, sUD_DYDJID, sUsedJGID, sJGCIDS, sUsedHSBZ.Equals("Y"), sBJU018, ref sJGBJJ, ref sJHSJ, ref sCLCB);

                                        if (sJSDW.Equals("Km") || sJSDW.Equals("M")) {
                                            Dictionary<string, double> dictCLCB = XLBJDUtils.GetCLCB_BJHQ(sBJFLID, sUsedJGID, sBJRQ, sUD_XLXHID,
                                                sUD_XLGGID, sUD_XLBZID, sUD_DYDJID, sJGBJLDW, sBJU003);

                                            bCanCalcBJJE = dictCLCB["JgIsZero"] == 1;

                                            if (sUsedHSBZ.Equals("Y"))
                                                sCLCB = dictCLCB["CLCB"].ToString();
                                            else
                                                sCLCB = dictCLCB["WSCLCB"].ToString();
                                        }
                                    } else {
                                        if (sJSDW.Equals("Km") || sJSDW.Equals("M"))//长度产品
                                        {
                                            // Otherwise, a length product in a category with rows
                                            // in XLXSBJFLBJRHQCL uses GetFromJGB_BJRHQ. Its digit
                                            // argument is CalcDecimalDigits for sBJU018 'Y' with a
                                            // cast unit, and sBJU002 otherwise. All other cases
                                            // use GetFromJGB.
                                            if (CMISproDataBase.ExistsRecord("DBERP",
                                                string.Format("select top 1 XLXSBJFLBJRHQCL_BJCLID from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID='{0}'", sBJFLID.Replace("'", "''")))) {
                                                if (sBJU018.Equals("Y") && XLBJDUtils.CastUnitList.Contains(sJGBJLDW.ToUpper())) {

                                                    XLBJDUtils.GetFromJGB_BJRHQ(sUD_XLXHID, sUD_XLGGID, sUD_XLBZID, sUD_DYDJID, sUsedJGID, sJGCIDS,
                                                       sBJRQ, sUsedHSBZ.Equals("Y"), XLBJDUtils.CalcDecimalDigits.ToString(), sBJFLID, sJGBJLDW, sBJU003,
                                                        ref sJGBJJ, ref sJHSJ, ref sCLCB, ref bCanCalcBJJE);
                                                } else {
                                                    XLBJDUtils.GetFromJGB_BJRHQ(sUD_XLXHID, sUD_XLGGID, sUD_XLBZID, sUD_DYDJID, sUsedJGID, sJGCIDS,
                                                        sBJRQ, sUsedHSBZ.Equals("Y"), sBJU002, sBJFLID, sJGBJLDW, sBJU003,
                                                        ref sJGBJJ, ref sJHSJ, ref sCLCB, ref bCanCalcBJJE);
                                                }

                                            } else {
                                                XLBJDInfo.GetFromJGB(sUD_XLXHID, sUD_XLGGID, sUD_XLBZID, sUD_DYDJID, sUsedJGID, sJGCIDS, sUsedHSBZ.Equals("Y"), sBJU018, ref sJGBJJ, ref sJHSJ, ref sCLCB);
                                            }
                                        } else {
                                            XLBJDInfo.GetFromJGB(sUD_XLXHID, sUD_XLGGID, sUD_XLBZID, sUD_DYDJID, sUsedJGID, sJGCIDS, sUsedHSBZ.Equals("Y"), sBJU018, ref sJGBJJ, ref sJHSJ, ref sCLCB);
                                        }
                                    }

                                    JGBBJ = CMISproConvert.StrToFloat(sJGBJJ);
                                    JGBJJ = CMISproConvert.StrToFloat(sJHSJ);
                                    CLCB = CMISproConvert.StrToFloat(sCLCB);
                                    // With sBJDHQLY '1', the quote cost is CLCB, negated when
                                    // bCanCalcBJJE is true. Other values read the cost by date
                                    // from GetCLCB_BJRHQ, pick the tax-included or tax-excluded
                                    // figure by sHSBZ, negate it on the same flag and scale it by
                                    // the sBJU003-to-price-unit ratio.
                                    if ((sBJDHQLY.Trim()).Equals("1")) {
                                        if (bCanCalcBJJE) {
                                            BJDHQCLCB = CLCB * -1;
                                        } else {
                                            BJDHQCLCB = CLCB;
                                        }
                                    } else {
                                        Dictionary<string, double> dictCLCB = XLBJDUtils.GetCLCB_BJRHQ(sBJRQ, sUD_XLXHID, sUD_XLGGID, sUD_XLBZID, sUD_DYDJID);
                                        bCanCalcBJJE = dictCLCB["JgIsZero"] == 1;
                                        if (bCanCalcBJJE) {
                                            if (sUsedHSBZ.Equals("Y"))
                                                BJDHQCLCB = dictCLCB["CLCB"] * -1;
                                            else
                                                BJDHQCLCB = dictCLCB["WSCLCB"] * -1;
                                        } else {
                                            if (sUsedHSBZ.Equals("Y"))
                                                BJDHQCLCB = dictCLCB["CLCB"];
                                            else
                                                BJDHQCLCB = dictCLCB["WSCLCB"];
                                        }
                                        double dLDWHSBL = XLBJDUtils.GetJLDWHSBL_JG(sBJU003, sJGBJLDW);
                                        BJDHQCLCB = BJDHQCLCB * dLDWHSBL;
                                    }
                                    // When sNeedUpdBJDHQCLCB is 'Y', the quote cost is replaced by
                                    // GetCLCB_BJDHQ for this quote and scaled the same way; no
                                    // sign flip is applied on this path.
                                    if (sNeedUpdBJDHQCLCB.Equals("Y")) {
                                        Dictionary<string, double> dictCLCB = XLBJDUtils.GetCLCB_BJDHQ(sBJDID, sBJRQ, sUD_XLXHID, sUD_XLGGID, sUD_XLBZID, sUD_DYDJID);
                                        if (sHSBZ.Equals("Y"))
                                            BJDHQCLCB = dictCLCB["CLCB"];
                                        else
                                            BJDHQCLCB = dictCLCB["WSCLCB"];
                                        double dLDWHSBL = XLBJDUtils.GetJLDWHSBL_JG(sBJU003, sJGBJLDW);
                                        BJDHQCLCB = BJDHQCLCB * dLDWHSBL;
                                    }
                                    #endregion
                                } else {
                                    // For the JGE table, all four price values equal the CLCB from
                                    // GetCLCB_JGE. The unit ratio is taken from sBJU003 to the
                                    // line unit.
                                    if (XLBJDUtils.BaseUnitList.IndexOf(sJSDW.ToUpper()) >= 0 && XLBJDUtils.BaseUnitList.IndexOf(sJLDW.ToUpper()) >= 0) {
                                        dJLDWHSBL = XLBJDUtils.GetJLDWHSBL_JG(sBJU003, sJLDW, sBJU003, sUD_XLXHID, sUD_XLGGID, sUD_XLBZID, sUD_DYDJID);
                                    } else {
                                        dJLDWHSBL = XLBJDUtils.GetJLDWHSBL_JG(sBJU003, sJLDW);
                                    }

                                    Dictionary<string, double> dictCLCB = XLBJDUtils.GetCLCB_JGE(sBJRQ, sUD_XLXHID, sUD_XLGGID, sUD_XLBZID, sUD_DYDJID,
                                        sTBJCLID, sLBJCLID, sTJ, sLJ, sHSBZ.Equals("Y"), sNeedUpdBJDHQCLCB.Equals("Y"), sBJDID);
                                    bCanCalcBJJE = (dictCLCB["JgIsZero"] == 1);
                                    CLCB = dictCLCB["CLCB"];
                                    JGBBJ = CLCB;
                                    JGBJJ = CLCB;
                                    BJDHQCLCB = CLCB;
                                }
                            }
                            #endregion
                            // Rounding here uses iDecimal (default 5, clamped to 0..8), the same
                            // as the factor values and the price override.
                            int iToFixed = iDecimal;
                            // The order of scaling and rounding differs by case. With sBJU018 'Y'
                            // and a cast unit, the ratio is applied first and then the result is
                            // rounded; otherwise the price is rounded first and then scaled. For
                            // example, 12.3456 with 2 digits and ratio 1000 gives 12345.6 on the
                            // first path and 12350 on the second.
                            if (sBJU018.Equals("Y") && XLBJDUtils.CastUnitList.Contains(sJGBJLDW.ToUpper())) {
                                JGBBJ *= dJLDWHSBL;
                                JGBJJ *= dJLDWHSBL;
                                CLCB *= dJLDWHSBL;
                                BJDHQCLCB *= dJLDWHSBL;
                                JGBBJ = NumberUtils.RoundX(JGBBJ, iToFixed);
                                JGBJJ = NumberUtils.RoundX(JGBJJ, iToFixed);
                                CLCB = NumberUtils.RoundX(CLCB, iToFixed);
                                BJDHQCLCB = NumberUtils.RoundX(BJDHQCLCB, iToFixed);
                            } else {
                                JGBBJ = NumberUtils.RoundX(JGBBJ, iToFixed);
                                JGBJJ = NumberUtils.RoundX(JGBJJ, iToFixed);
                                CLCB = NumberUtils.RoundX(CLCB, iToFixed);
                                BJDHQCLCB = NumberUtils.RoundX(BJDHQCLCB, iToFixed);
                                JGBBJ = JGBBJ * dJLDWHSBL;
                                JGBJJ = JGBJJ * dJLDWHSBL;
                                CLCB = CLCB * dJLDWHSBL;
                                BJDHQCLCB = BJDHQCLCB * dJLDWHSBL;
                            }
                            // The pre-adjustment price starts equal to JGBBJ. For JCLLX '1', '2'
                            // and '4' the differences below therefore come out as 0, and JCLLX '3'
                            // gives 100 whenever the price is non-zero.
                            TZQCPBJ = JGBBJ;
                            sBJCP = dsBJMX.Tables[0].Rows[i]["XLWBBJDMX_BJCP"].ToString().Trim();
                            sUD_DYDJID = sUD_DYDJID.Equals("") ? " " : sUD_DYDJID;
                            // CLZL is quantity × the value from GetCLZL × the ratio from the line
                            // unit to sBJU003.
                            dBJSL = CMISproConvert.StrToFloat(dsBJMX.Tables[0].Rows[i]["XLWBBJDMX_BJSL"].ToString().Trim());
                            double dLDWHSBL2 = XLBJDUtils.GetJLDWHSBL_JG(sBJU003, sJLDW);
                            CLZL = dBJSL * XLBJDUtils.GetCLZL(sUD_XLXHID, sUD_XLGGID, sUD_XLBZID, sUD_DYDJID) * dLDWHSBL2;
                            // The amount is rounded to 2 digits, e.g. 10 × 12.345 gives 123.45.
                            BJJE = NumberUtils.RoundX((dBJSL * TZQCPBJ), 2);
                            JGBBJJCE = 0;
                            if (sJCLLX.Equals("1")) {
                                JGBBJJCE = NumberUtils.RoundX(TZQCPBJ * dBJSL, 2) - NumberUtils.RoundX(JGBBJ * dBJSL, 2);
                            } else if (sJCLLX.Equals("2")) {
                                JGBBJJCE = NumberUtils.RoundX(JGBBJ * dBJSL, 2) - NumberUtils.RoundX(TZQCPBJ * dBJSL, 2);
                            } else if (sJCLLX.Equals("4")) {
                                JGBBJJCE = NumberUtils.RoundX(TZQCPBJ * dBJSL, 2) - NumberUtils.RoundX(JGBBJ * dBJSL, 2);
                            }

                            //报价含税成本价差值
                            double dTeMP = 0;
                            if (sJCLLX.Equals("1"))
                                dTeMP = TZQCPBJ * dBJSL - JGBBJ * dBJSL;
                            else if (sJCLLX.Equals("2"))//2.历史成本价-成本价
                                dTeMP = JGBBJ * dBJSL - TZQCPBJ * dBJSL;
                            else if (sJCLLX.Equals("4"))
                                dTeMP = TZQCPBJ * dBJSL - JGBBJ * dBJSL;

                            //报价成本价差比例
                            double dJGBBJJCL = 0;
                            if (sJCLLX.Equals("1")) {
                                if (TZQCPBJ != 0 && dBJSL != 0)
                                    dJGBBJJCL = NumberUtils.RoundX((dTeMP * 100 / (TZQCPBJ * dBJSL)), 2);
                            } else if (sJCLLX.Equals("2")) {
                                if (JGBBJ != 0 && dBJSL != 0)
                                    dJGBBJJCL = NumberUtils.RoundX((dTeMP * 100 / (JGBBJ * dBJSL)), 2);
                            } else if (sJCLLX.Equals("3")) {
                                if (TZQCPBJ != 0)
                                    dJGBBJJCL = NumberUtils.RoundX((JGBBJ * 100) / TZQCPBJ, 2);
                            } else if (sJCLLX.Equals("4")) {
                                if (JGBBJ != 0 && dBJSL != 0)
                                    dJGBBJJCL = NumberUtils.RoundX((dTeMP * 100 / (JGBBJ * dBJSL)), 2);
                            }
                            //报价含税长度成本差值
                            double dTempLJJE = 0;
                            // Example for LJJCLLX '1': JGBBJ 50, CLCB 40 and quantity 10 give a
                            // difference of 100, and below a ratio of 100×100/500 = 20.
                            if (sLJJCLLX.Equals("1"))//1.历史成本价-修订的成本价
                                dTempLJJE = JGBBJ * dBJSL - CLCB * dBJSL;
                            else if (sLJJCLLX.Equals("2"))//2.历史成本价-修订的报价成本
                                dTempLJJE = JGBBJ * dBJSL - BJDHQCLCB * dBJSL;
                            else if (sLJJCLLX.Equals("4"))//报价成本
                                dTempLJJE = BJDHQCLCB * dBJSL;

                            //报价成本价差比例
                            double dCLCBJCL = 0;
                            if (sLJJCLLX.Equals("1")) {
                                if (JGBBJ != 0 && dBJSL != 0)
                                    dCLCBJCL = NumberUtils.RoundX((dTempLJJE * 100 / (JGBBJ * dBJSL)), 2);
                            } else if (sLJJCLLX.Equals("2")) {
                                if (JGBBJ != 0 && dBJSL != 0)
                                    dCLCBJCL = NumberUtils.RoundX((dTempLJJE * 100 / (JGBBJ * dBJSL)), 2);
                            } else if (sLJJCLLX.Equals("3")) {
                                // LJJCLLX '3' measures the margin against the quote cost:
                                // (TZQCPBJ−BJDHQCLCB)×qty×100 / (BJDHQCLCB×qty), and stays 0 when
                                // the divisor is zero.
                                if (BJDHQCLCB * dBJSL != 0)
                                    dCLCBJCL = NumberUtils.RoundX(((TZQCPBJ * dBJSL - BJDHQCLCB * dBJSL) * 100) / (BJDHQCLCB * dBJSL), 2);
                            } else if (sLJJCLLX.Equals("4")) {
                                if (JGBBJ != 0 && dBJSL != 0)
                                    dCLCBJCL = NumberUtils.RoundX((dTempLJJE * 100 / (JGBBJ * dBJSL)), 2);
                            }

                            // With BJLJJCLLX '1', JGBBJ 50, BJDHQCLCB 40 and qty 10 give
                            // (500−400)/500×100 = 20. Any other setting leaves 0.
                            JGBBJLJJCL = 0;
                            if (sBJLJJCLLX.Equals("1"))//单品长度综合提成
                            {
                                if (JGBBJ * dBJSL != 0)
                                    JGBBJLJJCL = NumberUtils.RoundX(((JGBBJ * dBJSL - dBJSL * BJDHQCLCB) / NumberUtils.RoundX(JGBBJ * dBJSL, 2)) * 100, 2);
                            }

                            // 报价单明细
                            SQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
                            SQL.ParamByName("XLXSBJDMX_XH").Value = iUD_XH;
                            SQL.ParamByName("XLXSBJDMX_XLXHID").Value = sUD_XLXHID;
                            SQL.ParamByName("XLXSBJDMX_XLGGID").Value = sUD_XLGGID;
                            SQL.ParamByName("XLXSBJDMX_XLBZID").Value = sUD_XLBZID;
                            SQL.ParamByName("XLXSBJDMX_DYDJID").Value = sUD_DYDJID;
                            // The colour comes from GetDefaultYSID for model and spec, not from
                            // the imported XLYSID. The imported value goes to InsertBJDCostItems
                            // instead.
                            SQL.ParamByName("XLXSBJDMX_XLYSID").Value = XLBJDInfo.GetDefaultYSID(sUD_XLXHID, sUD_XLGGID);

                            // For BJWL lines without product text, one is built: 'YJV', '0.6/1kV',
                            // '3*95' give 'YJV-0.6/1kV 3*95'. A blank voltage, held as ' ', gives
                            // 'YJV 3*95'.
                            if (sBJSJLY.Equals("BJWL") && sBJCP.Equals("")) {
                                if (sUD_DYDJID.Trim().Equals(""))
                                    sBJCP = sUD_XLXHID.Trim() + " " + sUD_XLGGID;
                                else
                                    sBJCP = sUD_XLXHID.Trim() + "-" + sUD_DYDJID.Trim() + " " + sUD_XLGGID;
                            }
                            SQL.ParamByName("XLXSBJDMX_BJCP").Value = sBJCP;
                            SQL.ParamByName("XLXSBJDMX_BJSL").Value = dBJSL;
                            SQL.ParamByName("XLXSBJDMX_JGBBJ").Value = JGBBJ;
                            SQL.ParamByName("XLXSBJDMX_JGBBJGXSJ").Value = MISproUtils.GetServerTime();
                            SQL.ParamByName("XLXSBJDMX_TZQCPBJ").Value = TZQCPBJ;
                            // CPBJ starts as the pre-adjustment price with an adjustment of 0; the
                            // two amounts are passed as strings.
                            SQL.ParamByName("XLXSBJDMX_TZCPBJ").Value = 0;
                            SQL.ParamByName("XLXSBJDMX_CPBJ").Value = TZQCPBJ;
                            SQL.ParamByName("XLXSBJDMX_JGBJJ").Value = JGBJJ;
                            SQL.ParamByName("XLXSBJDMX_CLCB").Value = CLCB;
                            SQL.ParamByName("XLXSBJDMX_CLZL").Value = CLZL;
                            SQL.ParamByName("XLXSBJDMX_BJDHQCLCB").Value = BJDHQCLCB;
                            SQL.ParamByName("XLXSBJDMX_BJJE").Value = BJJE.ToString();
                            SQL.ParamByName("XLXSBJDMX_TZQBJJE").Value = BJJE.ToString();
                            SQL.ParamByName("XLXSBJDMX_JGBBJJCE").Value = JGBBJJCE;
                            SQL.ParamByName("XLXSBJDMX_JGBBJJCL").Value = dJGBBJJCL;
                            SQL.ParamByName("XLXSBJDMX_CLCBJCL").Value = dCLCBJCL;
                            SQL.ParamByName("XLXSBJDMX_JGBBJLJJCL").Value = JGBBJLJJCL;
                            SQL.ParamByName("XLXSBJDMX_WGCPBZ").Value = sWGCPBZ;
                            SQL.ParamByName("XLXSBJDMX_JGFBZ").Value = sJGFBZ;
                            SQL.ParamByName("XLXSBJDMX_BZ").Value = "";
                            SQL.ParamByName("XLXSBJDMX_WHR").Value = tSession.UserName;
                            SQL.ParamByName("XLXSBJDMX_WHRID").Value = tSession.UserId;
                            SQL.ParamByName("XLXSBJDMX_WHSJ").Value = DateTime.Now;
                            dberp.ExecSQL(SQL);
                            #region 价格表2时修改报价单明细的调整因子
                            // Extra step for the JGE table. Non-outsourced lines get factor rows
                            // computed from the table's factor set when that set has rows and the
                            // category's flag is '1'; otherwise they get default factor rows.
                            // Outsourced lines always get the defaults.
                            if (XLBJDUtils.IsJGEJGB(sJGBID.Trim())) {
                                if (!sWGCPBZ.Equals("Y")) {
                                    DataSet dsYS = new DataSet();
                                    string sJGEBJJ = "";
                                    Dictionary<string, string> dictBJTZValue = new Dictionary<string, string>();
                                    Dictionary<string, string> dictZB = new Dictionary<string, string>();
                                    XLBJDUtils.GetdsJGBYZ_JGE(sJGBID.Trim(), ref dsYS);
                                    sJGEBJJ = XLBJDUtils.GetJGBTJYSSByBJFLID(sBJFLID);
                                    if (dsYS.Tables[0].Rows.Count > 0 && sJGEBJJ.Equals("1")) {
                                        dictZB.Clear();
                                        dictBJTZValue.Clear();
                                        dictZB.Add("XLXHID", sUD_XLXHID);
                                        dictZB.Add("XLGGID", sUD_XLGGID);
                                        dictZB.Add("XLBZID", sUD_XLBZID);
                                        dictZB.Add("DYDJID", sUD_DYDJID);
                                        dictZB.Add("XSWS", iDecimal.ToString().Trim());
                                        dictZB.Add("XH", iUD_XH.ToString().Trim());
                                        dictZB.Add("BJDID", sBJDID);
                                        dictZB.Add("BJDJLDWHSBL", dJLDWHSBL.ToString().Trim());
                                        dictBJTZValue = XLBJDUtils.GetJGBTZYZ_JGE(sJGBID.Trim(), "1", dsYS, dictZB);
                                        XLBJDUtils.InsertXLXSBJDJJYZ_JGE(dberp, SQL, dsYS, dictZB, dictBJTZValue);
                                        XLBJDUtils.UpdateXLXSBJDMX_JGBBJ_JGE(dberp, SQL, dsYS, dictZB, dictBJTZValue);
                                    } else {
                                        //没有价格表
                                        XLBJDUtils.InsertXLXSBJDJJYZ_JGEDef(dberp, SQL, sBJDID, iUD_XH.ToString().Trim());
                                    }
                                    // When bCanCalcBJJE is true, the stored prices and costs
                                    // become negative magnitudes while the adjustment percentage
                                    // becomes positive. The statement is built by string
                                    // formatting, with quotes in the quote id doubled.
                                    if (bCanCalcBJJE) {
                                        dberp.ExecSQL(string.Format(
                                        @"update XLXSBJDMX set 
                                                    XLXSBJDMX_JGBBJ=ABS(XLXSBJDMX_JGBBJ)*(-1),
                                                    XLXSBJDMX_TZQCPBJ=ABS(XLXSBJDMX_TZQCPBJ)*(-1),
                                                    XLXSBJDMX_TZCPBJ=ABS(XLXSBJDMX_TZCPBJ),
                                                    XLXSBJDMX_CPBJ=ABS(XLXSBJDMX_CPBJ)*(-1),
                                                    XLXSBJDMX_JGBJJ=ABS(XLXSBJDMX_JGBJJ)*(-1),
                                                    XLXSBJDMX_CLCB = ABS(XLXSBJDMX_CLCB)*(-1),
                                                    XLXSBJDMX_BJDHQCLCB = ABS(XLXSBJDMX_BJDHQCLCB)*(-1)
                                                    where XLXSBJDMX_BJDID='{0}' and XLXSBJDMX_XH={1}", sBJDID.Replace("'", "''"), iUD_XH));
                                    }
                                } else {
                                    XLBJDUtils.InsertXLXSBJDJJYZ_JGEDef(dberp, SQL, sBJDID, iUD_XH.ToString().Trim());
                                }
                            }
                            #endregion
                            // Records that at least one line was written, which enables the
                            // recalculation and price overrides after the loop.
                            bHasUpdRow = true;
                            XLBJDUtils.InsertBJDCostItems(dberp, SQL, sBJFLID, sBJDID,
                                iUD_XH, dBJSL, sUD_XLXHID, sUD_XLGGID, sUD_XLBZID, sUD_DYDJID, sXSQYID, sPJLX, sFKQXNR, sSYDWID, sJLDW, sBJU003, sWGCPBZ, sUD_XLYSID);
                        }
                    }
                    // Runs after every line is written, because it finds each line's XH through
                    // the join on import id and DRHH.
                    CopyBidYzzToBjdYzz0(dberp, SQL, sBJDID, sWBBJDID, sSELBJDID);
                    XLBJDUtils.SyncSpecHistoryByQuoteDetail(dberp, tSession, sBJDID);
                    if (!sXH.Equals("")) {
                        // This helper gets the XH list without the trailing comma ('3,7'), while
                        // DeleteBJDCLYLBL receives it as built ('3,7,').
                        XLBJDUtils.UpdateXDXLBZID(dberp, SQL, sBJDID, sXH.TrimEnd(','), 0, ref sMsg);
                        XLBJDUtils.DeleteBJDCLYLBL(dberp, sBJDID, sBJFLID, sXH);
                    }
                    if (bHasUpdRow) {
                        XLBJDInfo.InsertCLCBandJJYZ(TControlState.Delete,
                        sBJDID, sJGBID, tSession.UserId, tSession.UserName, sBJU003, sHSBZ.Equals("Y"));
                    }
                    #endregion
                    if (bHasUpdRow) {
                        // Recalculates the quote detail with the same digit and margin settings
                        // before the imported prices are applied.
                        XLBJDUtils.UpdateBJDMX(dberp, SQL, sBJFLID,
                            sBJDID, iDecimal, sJCLLX, sLJJCLLX, sCPBJMRXSWS);

                        foreach (int key in dictUpd.Keys) {
                            // Imported prices replace the computed ones: CPBJ becomes the imported
                            // price rounded to iDecimal, and BJSDBZ is set to 'Y'. TZCPBJ is the
                            // percentage change from TZQCPBJ, e.g. 100 → 110 gives 10, or 0 when
                            // TZQCPBJ is 0. BJJE is price × quantity plus TZBJJE, passed through
                            // RoundFix with 2.
                            string sUpdBJJE = "RoundFix(:pUpdCPBJ*XLXSBJDMX_BJSL+XLXSBJDMX_TZBJJE,2)";
                            SQL.Clear();
                            SQL.Add("update XLXSBJDMX set ");
                            SQL.Add("XLXSBJDMX_BJSDBZ='Y',");
                            SQL.Add("XLXSBJDMX_CPBJ=:pUpdCPBJ,");
                            SQL.Add("XLXSBJDMX_TZCPBJ=case when XLXSBJDMX_TZQCPBJ=0 then 0 else 100*(:pUpdCPBJ-XLXSBJDMX_TZQCPBJ)/XLXSBJDMX_TZQCPBJ end,");
                            SQL.Add("XLXSBJDMX_TZQBJJE=RoundFix(:pUpdCPBJ*XLXSBJDMX_BJSL,2),");
                            SQL.Add("XLXSBJDMX_BJJE=" + sUpdBJJE + ",");
                            SQL.Add("XLXSBJDMX_TZBJJE=" + sUpdBJJE + "-RoundFix(:pUpdCPBJ*XLXSBJDMX_BJSL,2), ");
                            //JGBBJJCE === 报价毛利差
                            if (sJCLLX.Equals("1"))
                            {//计价表 成本-更新的成本价
                                // Each JCLLX variant follows the in-memory formula above but uses
                                // the new amount. A zero divisor stores 0.0, and an unknown
                                // setting stores 0.
                                SQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sUpdBJJE + "=0.0 then 0.0 else RoundFix(100*(" + sUpdBJJE + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/("
                                        + sUpdBJJE + "),2) end,");
                                SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sUpdBJJE + "-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + iDecimal +  "), ");
                            }
                            else if (sJCLLX.Equals("2"))//历史成本价-成本价
                            {
                                SQL.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + sUpdBJJE + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                                SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-" + sUpdBJJE + "," + iDecimal + "), ");
                            }
                            else if (sJCLLX.Equals("3"))
                            {
                                SQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sUpdBJJE + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sUpdBJJE + "),2) end,");
                                SQL.Add("XLXSBJDMX_JGBBJJCE =0, ");
                            }
                            else if (sJCLLX.Equals("4"))
                            {
                                SQL.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sUpdBJJE + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                                SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sUpdBJJE + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + iDecimal + "), ");
                            }
                            else
                            {
                                SQL.Add("XLXSBJDMX_JGBBJJCL=0,");
                                SQL.Add("XLXSBJDMX_JGBBJJCE=0,");
                            }
                            //CLCBJCL ==报价成本毛利差
                            if (sLJJCLLX.Equals("1"))
                            {
                                //解释:成本价-改后成本价
                                SQL.Add("XLXSBJDMX_CLCBJCL =case when " + sUpdBJJE + "=0.0 then 0.0 else RoundFix(100*(" + sUpdBJJE + "-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(" + sUpdBJJE + "),2) end");
                            }
                            else if (sLJJCLLX.Equals("2"))
                            {
                                //解释:成本价-报价成本
                                SQL.Add("XLXSBJDMX_CLCBJCL =case when " + sUpdBJJE + "=0.0 then 0.0 else RoundFix(100*(" + sUpdBJJE + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sUpdBJJE + "),2) end");
                            }
                            else if (sLJJCLLX.Equals("3"))
                            {
                                // LJJCLLX '3' divides by the quote cost × quantity instead of by
                                // the new amount.
                                SQL.Add("XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sUpdBJJE + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end");
                            }
                            else if (sLJJCLLX.Equals("4"))
                            {
                                SQL.Add("XLXSBJDMX_CLCBJCL =case when " + sUpdBJJE + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sUpdBJJE + "),2) end");
                            }
                            else
                            {
                                SQL.Add("XLXSBJDMX_CLCBJCL=0");
                            }
                            // 报价长度单价历史毛利差
                            if (sBJLJJCLLX.Equals("1"))//单品长度综合提成
                            {
                                // The clause starts with a comma because the preceding CLCBJCL
                                // clause ends without one.
                                SQL.Add(",XLXSBJDMX_JGBBJLJJCL =case XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ when 0 then 0 else RoundFix((XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ - XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/ (XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * 100,2) end");
                            }else
                            {
                                SQL.Add(",XLXSBJDMX_JGBBJLJJCL=0");
                            }
                            SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=:pXH");
                            // Parameters are bound after the text is complete. pUpdCPBJ appears
                            // several times in the text and receives one value.
                            SQL.ParamByName("pUpdCPBJ").Value = NumberUtils.RoundX(dictUpd[key], iDecimal);
                            SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pXH").Value = key;
                            dberp.ExecSQL(SQL);
                        }
                        XLBJDInfo.InsertCLQDorJGBMX(sBJDID, sJGBID, sJGCIDS, tSession);
                    } 

                    // The success message is set before the commit. If CommitTrans throws, the
                    // catch rolls back and overwrites sMsg.
                    sMsg = "导入成功!";
                    dberp.CommitTrans();

                } catch (Exception ex) {
                    //取消事务
                    dberp.RollbackTrans();
                    // Only the exception message is kept here, not the stack.
                    sMsg = "导入出现异常情况：" + ex.Message;
                }
            }
            #endregion
        }
        #endregion

        #region 获取报价单的外部报价单:GetBidIdsByMlfzh

        /// <summary>
        /// 获取某报价单的外部报价单序列
        /// </summary>
        /// <param name="sBJDID">报价单号</param>
        /// <param name="sMLFZH">目录附字号</param>
        /// <returns>外部报价单序列，以逗号分隔</returns>
        public static string GetBidIdsByMlfzh(string sBJDID, string sMLFZH) {
            // Collects the import ids for one quote and MLFZH, sorted and joined with commas
            // without a trailing comma, e.g. 'W001,W002'. No rows give ''.
            string sRe = string.Empty;
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add(" select XLWBBJDML_WBBJDID from XLWBBJDML where XLWBBJDML_BJDID=:pBJDID  and XLWBBJDML_MLFZH=:pMLFZH  order by XLWBBJDML_WBBJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pMLFZH").Value = sMLFZH;
            DataSet dsRe = dberp.OpenDataSet(SQL);
            if (dsRe.Tables[0].Rows.Count > 0) {
                for (int i = 0; i < dsRe.Tables[0].Rows.Count; i++)
                    sRe += dsRe.Tables[0].Rows[i][0].ToString().Trim() + ",";
            }
            return sRe.TrimEnd(',');
        }
        #endregion

        #region 删除那些无效的空行,其他数据列都为空.
        /// <summary>
        /// 删除那些无效的空行,其他数据列都为空.
        /// 当文件列数不变时,只对单元格进行了处理,造成行间有空行
        /// </summary>
        /// <param name="aDataExcel"></param>
        public static void DeleteInValidEmptyRow(ref DataSet aDataExcel) {
            // Removes only the trailing blank rows. Scanning upward from the last row, it stops at
            // the first row with any non-blank cell: rows [data, blank, data, blank, blank] lose
            // the last two, and the inner blank row stays. A DBNull cell prints as '' and counts
            // as blank, and a table without columns loses every row.
            int iRows = aDataExcel.Tables[0].Rows.Count;
            //倒序循环,删除行不会影响当前行之前的行
            for (int i = iRows - 1; i >= 0; i--) {
                bool b = true;
                //判断行中的单元格是不是全为空,是时,删除此行
                for (int j = 0; j < aDataExcel.Tables[0].Columns.Count; j++) {
                    if (!aDataExcel.Tables[0].Rows[i][j].ToString().Trim().Equals("")) {
                        b = false;//当一个元素不为空,证明此行不为无效内容
                        break;
                    }
                }
                //删除
                if (b) {
                    aDataExcel.Tables[0].Rows.RemoveAt(i);
                } else {
                    return;//有效行,返回
                }
            }
        }
        #endregion

    }
}
