/*
 * Static helpers for cable sales quotes. Several methods each open the "DBERP" database, bind
 * named parameters into a fresh SqlBuilder and read one value: a conversion multiplier, a product
 * price, a supplier customer code, a standard flag or a replacement standard id. Hard-coded
 * dictionaries map column ids to display labels, and the label, button-kind and missing-column
 * helpers read them. The last methods copy rows from two caches into ClassificationCalcItem and
 * ComponentCategoryInfo objects. No state is shared between calls, since every method builds its
 * own database handle, dictionary or cache instance.
 */
using System;
using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Base;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.CRUD;
using System.Collections.Generic;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        /// <summary>
        /// 获取换算倍率
        /// </summary>
        /// <param name="sJGBID"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <param name="sDYDJID"></param>
        /// <returns></returns>
        public static double GetHSBJ(string sJGBID,string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            // Stays 0 unless exactly one distinct value matches, so callers cannot tell "no row"
            // or "ambiguous rows" from a stored zero.
            double dHSBJ = 0;
            // Each call gets the database by name and builds its own SqlBuilder, so nothing is
            // cached between calls.
            TDatabase VM_DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder VM_CmdSql = new SqlBuilder(VM_DB);
            // Distinct collapses detail rows that carry the same value, so several rows with one
            // identical multiplier still count as a single row in the check below.
            VM_CmdSql.Add("select distinct XLXSJGBMX_HSBJ from XLXSJGBMX ");
            VM_CmdSql.Add("where XLXSJGBMX_JGBID= :pJGBID and XLXSJGBMX_XLXHID = :pXLXHID and  XLXSJGBMX_XLGGID = :pXLGGID and XLXSJGBMX_XLBZID= :pXLBZID and XLXSJGBMX_DYDJID = :pDYDJID");
            // Parameter names must match the :p placeholders in the text above, or ParamByName
            // cannot bind them.
            VM_CmdSql.ParamByName("pJGBID").Value = sJGBID;
            VM_CmdSql.ParamByName("pXLXHID").Value = sXLXHID;
            VM_CmdSql.ParamByName("pXLGGID").Value = sXLGGID;
            VM_CmdSql.ParamByName("pXLBZID").Value = sXLBZID;
            VM_CmdSql.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet VM_XLBGDS = VM_DB.OpenDataSet(VM_CmdSql);
            // Example: rows with values 1.0 and 1.2 give a count of 2, so the method returns 0
            // rather than picking one.
            if (VM_XLBGDS.Tables[0].Rows.Count == 1)
            {
                // Only the first column of the single row is read, converted from its trimmed text
                // form.
                dHSBJ = CMISproConvert.StrToFloat(VM_XLBGDS.Tables[0].Rows[0][0].ToString().Trim(), 0.0);
            }
            return dHSBJ;
        }

        /// <summary>
        /// 获取产品报价
        /// </summary>
        /// <param name="sBJDID"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <param name="sDYDJID"></param>
        /// <returns></returns>
        public static double GetProductPrice(string sBJDID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            // Same pattern as GetHSBJ, but on the quote detail table keyed by the quote id instead
            // of the price table id.
            double dCPBJ = 0;
            TDatabase VM_DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder VM_CmdSql = new SqlBuilder(VM_DB);
            VM_CmdSql.Add("select distinct XLXSBJDMX_CPBJ from XLXSBJDMX ");
            VM_CmdSql.Add("where XLXSBJDMX_BJDID= :pBJDID and XLXSBJDMX_XLXHID = :pXLXHID and  XLXSBJDMX_XLGGID = :pXLGGID and XLXSBJDMX_XLBZID= :pXLBZID and XLXSBJDMX_DYDJID = :pDYDJID");
            VM_CmdSql.ParamByName("pBJDID").Value = sBJDID;
            VM_CmdSql.ParamByName("pXLXHID").Value = sXLXHID;
            VM_CmdSql.ParamByName("pXLGGID").Value = sXLGGID;
            VM_CmdSql.ParamByName("pXLBZID").Value = sXLBZID;
            VM_CmdSql.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet VM_XLBGDS = VM_DB.OpenDataSet(VM_CmdSql);
            // A missing combination or two differing prices both leave the result at 0.
            if (VM_XLBGDS.Tables[0].Rows.Count == 1)
            {
                // The value is read by column position, so the select list must keep the price as
                // its first column.
                dCPBJ = CMISproConvert.StrToFloat(VM_XLBGDS.Tables[0].Rows[0][0].ToString().Trim(), 0.0);
            }
            return dCPBJ;
        }

        /// <summary>
        /// Builds a new dictionary on every call. GetColumnKind treats exactly these four keys as
        /// button columns. The same four keys are repeated at the top of GetLMDIC, so a change here
        /// must be copied there by hand. Dictionary.Add throws on a duplicate key.
        /// </summary>
        public static Dictionary<string, string> GetBTNDIC()
        {
            Dictionary<string, string> Dic_BTNLM = new Dictionary<string, string>();
            Dic_BTNLM.Add("btnBJSM", "报价说明");
            Dic_BTNLM.Add("btnMXOper", "明细");
            Dic_BTNLM.Add("btnBJ", "批量调价");
            Dic_BTNLM.Add("btnBDBJ", "关联报价单");
            return Dic_BTNLM;
        }

        /// <summary>
        /// 所有列名的栏目
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetLMDIC()
        {
            // Rebuilt on every call, and GetLMMC and GetLMID each call it once. A key repeated
            // anywhere in this list makes Add throw, and then every caller fails.
            Dictionary<string, string> Dic_LM = new Dictionary<string, string>();
            //下面这部分为按钮类型,从BTNLM中获取
            Dic_LM.Add("btnBJSM", "报价说明");
            Dic_LM.Add("btnMXOper", "明细");
            Dic_LM.Add("btnBJ", "批量调价");
            Dic_LM.Add("btnBDBJ", "关联报价单");
            // From here on, most ids are column names of the quote detail table that
            // GetProductPrice also queries. TZHDJ and the TZYZ_BJ ids carry no table prefix.
            Dic_LM.Add("XLXSBJDMX_WGCPBZ", "外购");
            Dic_LM.Add("XLXSBJDMX_BJDHQCLCB", "报价单行情料价");
            Dic_LM.Add("XLXSBJDMX_CLCB", "价格表行情料价");
            Dic_LM.Add("XLXSBJDMX_JGBJJ", "基价");
            Dic_LM.Add("XLXSBJDMX_JGBBJ", "表价");
            Dic_LM.Add("XLXSBJDMX_ZDXJ", "最低限价");
            Dic_LM.Add("XLXSBJDMX_JGBBJJCE", "表价价差额");
            Dic_LM.Add("XLXSBJDMX_TZCPBJ", "调整报价(%)");
            Dic_LM.Add("XLXSBJDMX_CPBJ", "报价");
            Dic_LM.Add("XLXSBJDMX_TZQBJJE", "调整前报价金额");
            Dic_LM.Add("XLXSBJDMX_TZBJJE", "调整金额(元)");
            Dic_LM.Add("XLXSBJDMX_BJJE", "报价金额");
            Dic_LM.Add("TZHDJ", "调整后单价");
            Dic_LM.Add("XLXSBJDMX_CLZL", "材料重量(Kg)");
            Dic_LM.Add("XLXSBJDMX_JGBBJLJJCL", "表价料价价差率(%)");
            Dic_LM.Add("XLXSBJDMX_CLCBJCL", "料价价差率(%)");
            Dic_LM.Add("XLXSBJDMX_JGBBJJCL", "表价价差率(%)");
            Dic_LM.Add("XLXSBJDMX_ZDXJJCL", "最低限价价差率(%)");
            Dic_LM.Add("XLXSBJDMX_BZ", "备注");
            Dic_LM.Add("XLXSBJDMX_BJSDBZ", "报价锁定");
            Dic_LM.Add("XLXSBJDMX_CLCBJCLSDBZ", "按料价价差率算报价");
            // Twenty adjustment-factor ids, TZYZ_BJ01 to TZYZ_BJ20, numbered with two digits. Each
            // one needs its own Add; nothing generates them.
            Dic_LM.Add("TZYZ_BJ01", "调价因子01");
            Dic_LM.Add("TZYZ_BJ02", "调价因子02");
            Dic_LM.Add("TZYZ_BJ03", "调价因子03");
            Dic_LM.Add("TZYZ_BJ04", "调价因子04");
            Dic_LM.Add("TZYZ_BJ05", "调价因子05");

            Dic_LM.Add("TZYZ_BJ06", "调价因子06");
            Dic_LM.Add("TZYZ_BJ07", "调价因子07");
            Dic_LM.Add("TZYZ_BJ08", "调价因子08");
            Dic_LM.Add("TZYZ_BJ09", "调价因子09");
            Dic_LM.Add("TZYZ_BJ10", "调价因子10");

            Dic_LM.Add("TZYZ_BJ11", "调价因子11");
            Dic_LM.Add("TZYZ_BJ12", "调价因子12");
            Dic_LM.Add("TZYZ_BJ13", "调价因子13");
            Dic_LM.Add("TZYZ_BJ14", "调价因子14");
            Dic_LM.Add("TZYZ_BJ15", "调价因子15");

            Dic_LM.Add("TZYZ_BJ16", "调价因子16");
            Dic_LM.Add("TZYZ_BJ17", "调价因子17");
            Dic_LM.Add("TZYZ_BJ18", "调价因子18");
            Dic_LM.Add("TZYZ_BJ19", "调价因子19");
            Dic_LM.Add("TZYZ_BJ20", "调价因子20");

            // The final settlement, intended-price and minimum-price columns come last and belong
            // to the same lookup as the entries above.
            Dic_LM.Add("XLXSBJDMX_JSJG", "结算价");
            Dic_LM.Add("XLXSBJDMX_JSJJE", "结算价金额");
            Dic_LM.Add("XLXSBJDMX_JSJJCL", "结算价价差率");
            Dic_LM.Add("XLXSBJDMX_YXJJCL", "意向价价差率");
            Dic_LM.Add("XLXSBJDMX_ZDXJJE", "最低限价金额");
            return Dic_LM;
        }

        /// <summary>
        /// 获取栏目名称
        /// </summary>
        /// <param name="sLMID"></param>
        /// <returns></returns>
        public static string GetLMMC(string sLMID)
        {
            // TryGetValue leaves sLMMC null for an unknown id, so the method returns null rather
            // than an empty string. A null sLMID makes the dictionary throw ArgumentNullException.
            string sLMMC;
            Dictionary<string, string> Dic_BTNLM = GetLMDIC();
            Dic_BTNLM.TryGetValue(sLMID, out sLMMC);
            return sLMMC;
        }

        /// <summary>
        /// 获取不在列表中的栏目ID
        /// </summary>
        /// <param name="LMIDS"></param>
        /// <returns></returns>
        public static List<string> GetLMID(List<string> LMIDS)
        {
            // Returns every known column id that is absent from LMIDS. Example: LMIDS holding
            // "btnBJ" and "XLXSBJDMX_CPBJ" yields all other keys of GetLMDIC. Ids in LMIDS that
            // the dictionary does not know are ignored.
            List<string> OLMIDS = new List<string>();
            Dictionary<string, string> Dic_BTNLM = GetLMDIC();

            foreach (string key in Dic_BTNLM.Keys)
            {
                // List.Contains is a linear search, so the cost grows with the size of the
                // dictionary times the size of LMIDS. The match is case-sensitive.
                if (!LMIDS.Contains(key))
                    OLMIDS.Add(key);
            }
            return OLMIDS;
        }

        /// <summary>
        /// 判断栏目是否为控件
        /// </summary>
        /// <param name="sLMID"></param>
        /// <returns></returns>
        public static string GetColumnKind(string sLMID)
        {
            // Returns "B" only for the four button ids. Every other id, including ids not found in
            // GetLMDIC at all, gets "M".
            Dictionary<string, string> Dic_BTNLM = GetBTNDIC();
            if (Dic_BTNLM.ContainsKey(sLMID))
                return "B";
            else
                return "M";
        }

        /// <summary>
        /// 获取标准对应的供应客户编码
        /// </summary>
        /// <param name="sXLBZID"></param>
        /// <returns></returns>
        public static string GetSupplierCustomerCode(string sXLBZID)
        {
            // Returns an empty string when no mapping row exists for the standard.
            string sGYKH = "";

            TDatabase VM_DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder VM_CmdSql = new SqlBuilder(VM_DB);
            VM_CmdSql.Clear();
            VM_CmdSql.Add(" select XLBZGYKHDZB_GYKH from XLBZGYKHDZB where XLBZGYKHDZB_XLBZID = :pXLBZID ");
            VM_CmdSql.ParamByName("pXLBZID").Value = sXLBZID;
            DataSet VM_DataSet1 = VM_DB.OpenDataSet(VM_CmdSql);

            // When several mapping rows exist, only the first row returned is used. The query has
            // no ORDER BY, so which row that is is not fixed by the query.
            if (VM_DataSet1.Tables[0].Rows.Count > 0)
            {
                sGYKH = VM_DataSet1.Tables[0].Rows[0]["XLBZGYKHDZB_GYKH"].ToString().Trim();
            }
            return sGYKH;

        }

        /// <summary>
        /// 判断标准的 XLBZ_DZSC 标志是否为 Y
        /// </summary>
        /// <param name="sXLBZID"></param>
        /// <returns></returns>
        public static bool IsAutoDiscounted(string sXLBZID)
        {
            // True when at least one row of the standard has the flag 'Y'. A missing standard and
            // a flag other than 'Y' both give false.
            TDatabase VM_DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder VM_CmdSql = new SqlBuilder(VM_DB);
            VM_CmdSql.Add(" select 1 from XLBZ where XLBZ_DZSC='Y' and XLBZ_XLBZID = :pXLBZID ");
            // The id is trimmed before binding, so a null sXLBZID throws NullReferenceException
            // here instead of reaching the database.
            VM_CmdSql.ParamByName("pXLBZID").Value = sXLBZID.Trim();
            DataSet VM_DataSet1 = VM_DB.OpenDataSet(VM_CmdSql);
            if (VM_DataSet1.Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 报价标准调转化判断
        /// </summary>
        /// <param name="sXLXHID"></param>
        /// <param name="sDYDJID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <returns></returns>
        public static string GetReplacementStandardId(string sXLXHID, string sDYDJID, string sXLGGID, string sXLBZID)
        {
            // Starts as the incoming standard id, so the method returns it unchanged when neither
            // query below finds a replacement.
            string sXDXLBZID = sXLBZID;

            // The returned map must contain the keys "ZXJM" and "XXJGID", or the indexers throw
            // KeyNotFoundException. ZXJM is parsed as a number because the range test below
            // compares it with bounds.
            Dictionary<string, string> phyidmap = GetXXJGIDByXLGGID(sXLGGID, sXLXHID);
            double VM_dZXJM = CMISproConvert.StrToFloat(phyidmap["ZXJM"]);
            string VM_sXXJGID = phyidmap["XXJGID"];

            TDatabase VM_DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder VM_CmdSql = new SqlBuilder(VM_DB);
            // First pass: rows of type 'B' for this standard. The loop overwrites the result on
            // every row, so the last row returned wins. The query has no ORDER BY, so which row is
            // last is not fixed by the query.
            VM_CmdSql.Add(" select XLXSBJXDBZ1_XDXLBZID from XLXSBJXDBZ1  ");
            VM_CmdSql.Add(" where XLXSBJXDBZ1_PPLX='B' and XLXSBJXDBZ1_XLBZID=:pXLBZID ");
            VM_CmdSql.ParamByName("pXLBZID").Value = sXLBZID;
            DataSet VM_DataSet1 = VM_DB.OpenDataSet(VM_CmdSql);
            for (int i = 0; i < VM_DataSet1.Tables[0].Rows.Count; i++)
            {
                sXDXLBZID = VM_DataSet1.Tables[0].Rows[i]["XLXSBJXDBZ1_XDXLBZID"].ToString().Trim();
            }

            // The builder is reused after Clear for the second query. A match here overrides the
            // first pass; no match keeps the first pass result.
            VM_CmdSql.Clear();
            VM_CmdSql.Add("select XLXSBJXDBZ1_XDXLBZID,XLXSBJXDBZ1_DYDJID,XLXSBJXDBZ1_XXJGID, ");
            // PX ranks each rule. It is 1 when both DYDJID and XXJGID are filled and 2 when only
            // DYDJID is filled. isnull turns NULL into a blank first, so NULL and blank are
            // treated alike. Rules with no DYDJID get no PX at all and are never chosen by the
            // loop.
            VM_CmdSql.Add(" case  WHEN isnull(XLXSBJXDBZ1_DYDJID,' ')<>' ' and isnull(XLXSBJXDBZ1_XXJGID,' ')<>' ' then 1 ");
            VM_CmdSql.Add("   WHEN isnull(XLXSBJXDBZ1_DYDJID,' ')<>' ' and isnull(XLXSBJXDBZ1_XXJGID,' ')=' ' then 2 ");
            VM_CmdSql.Add("   END AS PX ");
            VM_CmdSql.Add("   from XLXSBJXDBZ1 ");
            VM_CmdSql.Add(" where XLXSBJXDBZ1_XLXHID=:pXLXHID ");
            VM_CmdSql.Add("   and XLXSBJXDBZ1_XLBZID=:pXLBZID  ");
            // ZXJM must lie between the lower bound ZXJMXX and the upper bound ZXJMSX, and an
            // upper bound of 0 means no limit. Example: ZXJM 35 matches a rule with bounds 25 and
            // 0 but not one with bounds 10 and 16.
            VM_CmdSql.Add("   and XLXSBJXDBZ1_ZXJMXX<=:pZXJM and ((XLXSBJXDBZ1_ZXJMSX<>0 and XLXSBJXDBZ1_ZXJMSX>=:pZXJM) or XLXSBJXDBZ1_ZXJMSX=0)");
            // Sorting by PX puts rank-1 rules ahead of rank-2 rules, so a rule matching both ids
            // beats one matching DYDJID alone.
            VM_CmdSql.Add("   order by PX,XLXSBJXDBZ1_XLBZID ");
            VM_CmdSql.ParamByName("pXLXHID").Value = sXLXHID;
            VM_CmdSql.ParamByName("pXLBZID").Value = sXLBZID;
            VM_CmdSql.ParamByName("pZXJM").Value = VM_dZXJM;
            DataSet VM_DataSet = VM_DB.OpenDataSet(VM_CmdSql);
            for (int i = 0; i < VM_DataSet.Tables[0].Rows.Count; i++)
            {
                // A NULL PX comes back as an empty string, which matches neither "1" nor "2"
                // below.
                string sPX = VM_DataSet.Tables[0].Rows[i]["PX"].ToString().Trim();

                string sDYDJIDTJ = VM_DataSet.Tables[0].Rows[i]["XLXSBJXDBZ1_DYDJID"].ToString().Trim();
                string sXXJGIDTJ = VM_DataSet.Tables[0].Rows[i]["XLXSBJXDBZ1_XXJGID"].ToString().Trim();

                // A rank-1 rule needs both the given DYDJID and the XXJGID derived from the spec
                // to equal the rule's values exactly, with case and trailing blanks already
                // trimmed from the rule side only.
                if (sPX.Equals("1") && sDYDJID.Equals(sDYDJIDTJ) && VM_sXXJGID.Equals(sXXJGIDTJ))
                {
                    sXDXLBZID = VM_DataSet.Tables[0].Rows[i]["XLXSBJXDBZ1_XDXLBZID"].ToString().Trim();
                    break;
                }
                // Example: with DYDJID "A" and XXJGID "X", a rank-1 rule ("A","Y") is skipped and
                // a following rank-2 rule ("A") is taken. The break stops the loop at that first
                // hit.
                if (sPX.Equals("2") && sDYDJID.Equals(sDYDJIDTJ))
                {
                    sXDXLBZID = VM_DataSet.Tables[0].Rows[i]["XLXSBJXDBZ1_XDXLBZID"].ToString().Trim();
                    break;
                }
            }

            return sXDXLBZID;
        }

        /// <summary>
        /// Copies five columns of a cached row into a new item, each trimmed. DBNull values become
        /// empty strings through ToString.
        /// </summary>
        private static ClassificationCalcItem GetBJFLJSLMObject(DataRow row)
        {
            ClassificationCalcItem ret = new ClassificationCalcItem();

            ret.XLXSBJFLJSLM_BJFLID = row["XLXSBJFLJSLM_BJFLID"].ToString().Trim();
            ret.XLXSBJFLJSLM_JSLX = row["XLXSBJFLJSLM_JSLX"].ToString().Trim();
            ret.XLXSBJFLJSLM_LMID = row["XLXSBJFLJSLM_LMID"].ToString().Trim();
            ret.XLXSBJFLJSLM_LMLX = row["XLXSBJFLJSLM_LMLX"].ToString().Trim();
            ret.XLXSBJFLJSLM_YCBZ = row["XLXSBJFLJSLM_YCBZ"].ToString().Trim();

            return ret;
        }

        /// <summary>
        /// Returns an empty list when the cache is disabled or no row carries this category id.
        /// </summary>
        public static List<ClassificationCalcItem> GetSettlementItems(string sBJFLID)
        {
            List<ClassificationCalcItem> lsXXs = new List<ClassificationCalcItem>();

            BJFLJSLMCache xLXSBJFLJSLMLB = new BJFLJSLMCache();
            if (xLXSBJFLJSLMLB.CacheEnabled)
            {
                // The instance returned by GetData replaces the freshly built one, and only that
                // returned instance holds the loaded view.
                xLXSBJFLJSLMLB = (BJFLJSLMCache)xLXSBJFLJSLMLB.GetData(null);
                // DataView.FindRows searches on the view's sort key, so CategoryViewByCategoryId
                // must be sorted on the category id column for this lookup to work.
                foreach (DataRowView drView in xLXSBJFLJSLMLB.CategoryViewByCategoryId.FindRows(sBJFLID))
                {
                    ClassificationCalcItem tsJSLMXX = GetBJFLJSLMObject(drView.Row);
                    lsXXs.Add(tsJSLMXX);
                }
            }
            return lsXXs;
        }

        /// <summary>
        /// Copies the category row into a ComponentCategoryInfo, trimming every value. Each named
        /// column must exist in the cached table, or the DataRow indexer throws ArgumentException.
        /// Date and numeric columns arrive as their ToString text.
        /// </summary>
        private static ComponentCategoryInfo GetBJFLObject(DataRow row)
        {
            ComponentCategoryInfo ret = new ComponentCategoryInfo();

            ret.XLXSBJFL_BABZFGDY = row["XLXSBJFL_BABZFGDY"].ToString().Trim();
            ret.XLXSBJFL_BJBM = row["XLXSBJFL_BJBM"].ToString().Trim();
            ret.XLXSBJFL_BJCPFZJS = row["XLXSBJFL_BJCPFZJS"].ToString().Trim();
            ret.XLXSBJFL_BJDHQLJBM = row["XLXSBJFL_BJDHQLJBM"].ToString().Trim();
            ret.XLXSBJFL_BJDHQLY = row["XLXSBJFL_BJDHQLY"].ToString().Trim();
            ret.XLXSBJFL_BJDYBJTXS = row["XLXSBJFL_BJDYBJTXS"].ToString().Trim();
            ret.XLXSBJFL_BJFLID = row["XLXSBJFL_BJFLID"].ToString().Trim();
            ret.XLXSBJFL_BJFLMC = row["XLXSBJFL_BJFLMC"].ToString().Trim();
            ret.XLXSBJFL_BJFLTZM = row["XLXSBJFL_BJFLTZM"].ToString().Trim();
            ret.XLXSBJFL_BJHYF = row["XLXSBJFL_BJHYF"].ToString().Trim();
            ret.XLXSBJFL_BJJCLLX = row["XLXSBJFL_BJJCLLX"].ToString().Trim();
            ret.XLXSBJFL_BJLJJCLLX = row["XLXSBJFL_BJLJJCLLX"].ToString().Trim();
            ret.XLXSBJFL_BJQSTXS = row["XLXSBJFL_BJQSTXS"].ToString().Trim();
            ret.XLXSBJFL_XJDYBJTXS = row["XLXSBJFL_XJDYBJTXS"].ToString().Trim();
            ret.XLXSBJFL_BZ = row["XLXSBJFL_BZ"].ToString().Trim();
            ret.XLXSBJFL_CPBJMRXSWS = row["XLXSBJFL_CPBJMRXSWS"].ToString().Trim();
            ret.XLXSBJFL_CPMLID = row["XLXSBJFL_CPMLID"].ToString().Trim();
            ret.XLXSBJFL_JGBBJBM = row["XLXSBJFL_JGBBJBM"].ToString().Trim();
            ret.XLXSBJFL_JGBIDS = row["XLXSBJFL_JGBIDS"].ToString().Trim();
            ret.XLXSBJFL_JGBTJYSS = row["XLXSBJFL_JGBTJYSS"].ToString().Trim();
            ret.XLXSBJFL_JGMBGRPID = row["XLXSBJFL_JGMBGRPID"].ToString().Trim();
            ret.XLXSBJFL_JJZJGBXH = row["XLXSBJFL_JJZJGBXH"].ToString().Trim();
            ret.XLXSBJFL_JLBJDHQ = row["XLXSBJFL_JLBJDHQ"].ToString().Trim();
            ret.XLXSBJFL_JLRBJCP = row["XLXSBJFL_JLRBJCP"].ToString().Trim();
            ret.XLXSBJFL_JMBGSYZID = row["XLXSBJFL_JMBGSYZID"].ToString().Trim();
            ret.XLXSBJFL_JSJGS = row["XLXSBJFL_JSJGS"].ToString().Trim();
            ret.XLXSBJFL_JYF = row["XLXSBJFL_JYF"].ToString().Trim();
            ret.XLXSBJFL_LBJCLID = row["XLXSBJFL_LBJCLID"].ToString().Trim();
            ret.XLXSBJFL_LJJCLLX = row["XLXSBJFL_LJJCLLX"].ToString().Trim();
            ret.XLXSBJFL_LJJCLPLTJFW = row["XLXSBJFL_LJJCLPLTJFW"].ToString().Trim();
            ret.XLXSBJFL_MRCKC = row["XLXSBJFL_MRCKC"].ToString().Trim();
            ret.XLXSBJFL_MXBH = row["XLXSBJFL_MXBH"].ToString().Trim();
            ret.XLXSBJFL_QYRQ = row["XLXSBJFL_QYRQ"].ToString().Trim();
            ret.XLXSBJFL_SDJGBCLHQFW = row["XLXSBJFL_SDJGBCLHQFW"].ToString().Trim();
            ret.XLXSBJFL_TBJCLID = row["XLXSBJFL_TBJCLID"].ToString().Trim();
            ret.XLXSBJFL_TLJTZGXQTCL = row["XLXSBJFL_TLJTZGXQTCL"].ToString().Trim();
            ret.XLXSBJFL_TYBZ = row["XLXSBJFL_TYBZ"].ToString().Trim();
            ret.XLXSBJFL_TYRQ = row["XLXSBJFL_TYRQ"].ToString().Trim();
            ret.XLXSBJFL_TZBJ = row["XLXSBJFL_TZBJ"].ToString().Trim();
            ret.XLXSBJFL_CPBJZDWPID = row["XLXSBJFL_CPBJZDWPID"].ToString().Trim();
            ret.XLXSBJFL_LRBJCPWPID = row["XLXSBJFL_LRBJCPWPID"].ToString().Trim();
            ret.XLXSBJFL_TZBJDHQLJ = row["XLXSBJFL_TZBJDHQLJ"].ToString().Trim();
            ret.XLXSBJFL_TZCLHQ = row["XLXSBJFL_TZCLHQ"].ToString().Trim();
            ret.XLXSBJFL_TZJGBBJ = row["XLXSBJFL_TZJGBBJ"].ToString().Trim();
            ret.XLXSBJFL_TZBJBJBB = row["XLXSBJFL_TZBJBJBB"].ToString().Trim();
            ret.XLXSBJFL_JGBBJZDWPID = row["XLXSBJFL_JGBBJZDWPID"].ToString().Trim();
            ret.XLXSBJFL_TZQCPBJGS = row["XLXSBJFL_TZQCPBJGS"].ToString().Trim();
            ret.XLXSBJFL_TZWLHQ = row["XLXSBJFL_TZWLHQ"].ToString().Trim();
            ret.XLXSBJFL_WHR = row["XLXSBJFL_WHR"].ToString().Trim();
            ret.XLXSBJFL_WHRID = row["XLXSBJFL_WHRID"].ToString().Trim();
            ret.XLXSBJFL_WHSJ = row["XLXSBJFL_WHSJ"].ToString().Trim();
            ret.XLXSBJFL_XHABJCSDP = row["XLXSBJFL_XHABJCSDP"].ToString().Trim();
            ret.XLXSBJFL_XHGGYMHJS = row["XLXSBJFL_XHGGYMHJS"].ToString().Trim();
            ret.XLXSBJFL_XSJGBBJJCE = row["XLXSBJFL_XSJGBBJJCE"].ToString().Trim();
            ret.XLXSBJFL_XSJGBJJ = row["XLXSBJFL_XSJGBJJ"].ToString().Trim();
            ret.XLXSBJFL_XSQYIDS = row["XLXSBJFL_XSQYIDS"].ToString().Trim();
            ret.XLXSBJFL_XSTZBJJE = row["XLXSBJFL_XSTZBJJE"].ToString().Trim();
            ret.XLXSBJFL_XSTZCPBJ = row["XLXSBJFL_XSTZCPBJ"].ToString().Trim();
            ret.XLXSBJFL_XSTZZDXJ = row["XLXSBJFL_XSTZZDXJ"].ToString().Trim();
            ret.XLXSBJFL_XSXH = row["XLXSBJFL_XSXH"].ToString().Trim();
            ret.XLXSBJFL_XSYSCP = row["XLXSBJFL_XSYSCP"].ToString().Trim();
            ret.XLXSBJFL_XSYXJ = row["XLXSBJFL_XSYXJ"].ToString().Trim();
            ret.XLXSBJFL_XSXLBZMS = row["XLXSBJFL_XSXLBZMS"].ToString().Trim();
            ret.XLXSBJFL_XSYZ = row["XLXSBJFL_XSYZ"].ToString().Trim();
            ret.XLXSBJFL_XSZDXJ = row["XLXSBJFL_XSZDXJ"].ToString().Trim();
            ret.XLXSBJFL_XTCPBJYZ = row["XLXSBJFL_XTCPBJYZ"].ToString().Trim();
            ret.XLXSBJFL_YFWLID = row["XLXSBJFL_YFWLID"].ToString().Trim();
            ret.XLXSBJFL_ZDXJGS = row["XLXSBJFL_ZDXJGS"].ToString().Trim();
            ret.XLXSBJFL_ZDXJJCLLX = row["XLXSBJFL_ZDXJJCLLX"].ToString().Trim();
            ret.XLXSBJFL_ZDXJJCLTXS = row["XLXSBJFL_ZDXJJCLTXS"].ToString().Trim();
            ret.XLXSBJFL_ZDXJJCLXX = row["XLXSBJFL_ZDXJJCLXX"].ToString().Trim();
            ret.XLXSBJFL_ZDXJQZBJDFL = row["XLXSBJFL_ZDXJQZBJDFL"].ToString().Trim();
            ret.XLXSBJFL_ZLGZCLS = row["XLXSBJFL_ZLGZCLS"].ToString().Trim();
            ret.XLXSBJFL_YXJJCLLX = row["XLXSBJFL_YXJJCLLX"].ToString().Trim();
            ret.XLXSBJFL_XSFBH = row["XLXSBJFL_XSFBH"].ToString().Trim();
            ret.XLXSBJFL_XSYLRYZID = row["XLXSBJFL_XSYLRYZID"].ToString().Trim();
            ret.XLXSBJFL_XSYKJJGHJ = row["XLXSBJFL_XSYKJJGHJ"].ToString().Trim();
            ret.XLXSBJFL_XSYKJJGLM = row["XLXSBJFL_XSYKJJGLM"].ToString().Trim();
            ret.XLXSBJFL_ABJDHQJSBJ = row["XLXSBJFL_ABJDHQJSBJ"].ToString().Trim();
            ret.XLXSBJFL_FJGBCPBJSBJ = row["XLXSBJFL_FJGBCPBJSBJ"].ToString().Trim();
            ret.XLXSBJFL_XSCPBJXJ = row["XLXSBJFL_XSCPBJXJ"].ToString().Trim();
            ret.XLXSBJFL_TZYLBL = row["XLXSBJFL_TZYLBL"].ToString().Trim();
            ret.XLXSBJFL_JSJBM = row["XLXSBJFL_JSJBM"].ToString().Trim();
            ret.XLXSBJFL_JSJXSWS = row["XLXSBJFL_JSJXSWS"].ToString().Trim();
            ret.XLXSBJFL_JSJJCLLX = row["XLXSBJFL_JSJJCLLX"].ToString().Trim();
            ret.XLXSBJFL_MYHSSX = row["XLXSBJFL_MYHSSX"].ToString().Trim();
            ret.XLXSBJFL_BJJCLBJRQDWCP = row["XLXSBJFL_BJJCLBJRQDWCP"].ToString().Trim();
            ret.XLXSBJFL_LJJCLBJRQDWCP = row["XLXSBJFL_LJJCLBJRQDWCP"].ToString().Trim();
            ret.XLXSBJFL_ZDXJJCLBJRQDWCP = row["XLXSBJFL_ZDXJJCLBJRQDWCP"].ToString().Trim();
            ret.XLXSBJFL_JMBGSBM = row["XLXSBJFL_JMBGSBM"].ToString().Trim();
            ret.XLXSBJFL_XSLSBJ = row["XLXSBJFL_XSLSBJ"].ToString().Trim();
            ret.XLXSBJFL_ST = row["XLXSBJFL_ST"].ToString().Trim();

            return ret;
        }

        /// <summary>
        /// Returns an empty new ComponentCategoryInfo, not null, when the cache is disabled or
        /// nothing matches. If several rows share the id, the loop keeps overwriting and the last
        /// one wins.
        /// </summary>
        public static ComponentCategoryInfo GetBJFLXX(string sBJFLID)
        {
            ComponentCategoryInfo bJFLXX = new ComponentCategoryInfo();

            BJFLCache xLXSBJFL = new BJFLCache();
            if (xLXSBJFL.CacheEnabled)
            {
                xLXSBJFL = (BJFLCache)xLXSBJFL.GetData(null);
                foreach (DataRowView drView in xLXSBJFL.partCategoryView.FindRows(sBJFLID))
                {
                    bJFLXX = GetBJFLObject(drView.Row);
                }
            }
            return bJFLXX;
        }

        /// <summary>
        /// Two steps: read the category id stored on the quote header, then run the same cache
        /// lookup as GetBJFLXX. Changes to that lookup must be made in both methods.
        /// </summary>
        public static ComponentCategoryInfo GetBJFLXXByBJDID(string sBJDID)
        {
            string sBJFLID = "";

            TDatabase VM_DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder VM_CmdSql = new SqlBuilder(VM_DB);
            VM_CmdSql.Clear();
            VM_CmdSql.Add(" select XLXSBJD_BJFLID from XLXSBJD WHERE XLXSBJD_BJDID=:pBJDID ");
            VM_CmdSql.ParamByName("pBJDID").Value = sBJDID.Trim();
            DataSet VM_DataSet1 = VM_DB.OpenDataSet(VM_CmdSql);

            // When the quote does not exist, sBJFLID keeps its initial value and the cache lookup
            // below still runs with it.
            if (VM_DataSet1.Tables[0].Rows.Count > 0)
            {
                // The id is read by position, so it must stay the first selected column.
                sBJFLID = VM_DataSet1.Tables[0].Rows[0][0].ToString().Trim();
            }

            ComponentCategoryInfo bJFLXX = new ComponentCategoryInfo();

            BJFLCache xLXSBJFL = new BJFLCache();
            if (xLXSBJFL.CacheEnabled)
            {
                // The same rules as GetBJFLXX apply here: a disabled cache or no match leaves the
                // empty object, and the last matching row wins.
                xLXSBJFL = (BJFLCache)xLXSBJFL.GetData(null);
                foreach (DataRowView drView in xLXSBJFL.partCategoryView.FindRows(sBJFLID))
                {
                    bJFLXX = GetBJFLObject(drView.Row);
                }
            }
            return bJFLXX;
        }
    }
}
