/*
 * Reads per-factor pricing values from the "DBERP" database, keyed by trimmed factor ID (YZID),
 * and resolves the cable model and spec values used as their lookup keys. Every factor query
 * limits itself to factors listed in XLXSTZYZ with XLXSTZYZ_MXBH='JZJ' that also belong to the
 * given JGEJGBID in XLXSJGBYZ. The four GetValuesBy... methods rank each row by how many of its
 * criteria columns are filled (the computed PX) and keep only the first qualifying row per factor,
 * so a specific row beats a wildcard one. The XLGGB helpers return the text before the first '/'
 * of XLGGB_DTJMZHID, plus XXJGID and GGZXS; their keys and string form match the fZXJM, sXXJGID
 * and fGGZXS parameters of the range-based methods.
 */
using System;
using System.Web;
using System.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using System.Collections.Generic;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价单通用方法类
    /// </summary>
    public partial class XLBJDUtils
    {
        /// <summary>
        /// 根据结构吧类型、销售区域、销售汇总ID、最薄壁厚获取结构费用单位价格中各类取值
        /// </summary>
        /// <param name="sJGEJGBID">结构类型</param>
        /// <param name="sXSQYID">销售区域</param>
        /// <param name="sXLXHID">线缆型号</param>
        /// <param name="fZXJM">最薄壁厚</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetValuesByModelAndDiscount(string sJGEJGBID, string sXSQYID, string sXLXHID, string fZXJM)
        {
            // Result map from trimmed XLXSJGBYZZ3_YZID to XLXSJGBYZZ3_YZZ converted to double; a
            // factor with no qualifying row is simply absent.
            Dictionary<string, double> Test= new Dictionary<string, double>();
            Test.Clear();
            TDatabase DataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DataBase);

            // A criteria column holding a single space counts as unset. PX is 1 when both XLXHID
            // and ZXJM are set, 2 for XLXHID only, 3 for ZXJM only and 4 for neither; ordering by
            // PX hands the loop the most specific rows first.
            SQL.Add("select XLXSJGBYZZ3_YZZ,XLXSJGBYZZ3_YZID, ");
            SQL.Add(" case  WHEN XLXSJGBYZZ3_XLXHID<>' ' and XLXSJGBYZZ3_ZXJM<>0 then 1 ");
            SQL.Add("   WHEN XLXSJGBYZZ3_XLXHID<>' ' and XLXSJGBYZZ3_ZXJM=0 then 2 ");
            SQL.Add("   WHEN XLXSJGBYZZ3_XLXHID=' ' and XLXSJGBYZZ3_ZXJM<>0 then 3 ");
            SQL.Add("   WHEN XLXSJGBYZZ3_XLXHID=' ' and XLXSJGBYZZ3_ZXJM=0 then 4 ");
            SQL.Add("   END AS PX,XLXSJGBYZZ3_XLXHID,XLXSJGBYZZ3_ZXJM ");
            SQL.Add("   from XLXSJGBYZZ3,XLXSTZYZ ");
            SQL.Add(" where XLXSTZYZ_JGBID=XLXSJGBYZZ3_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZ3_YZID and XLXSTZYZ_MXBH='JZJ'");
            SQL.Add("   and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID =:pJGEJGBID and XLXSJGBYZ_YZID = XLXSTZYZ_YZID)");
            // Rows are narrowed in SQL only by the conductor material (DTCLID) of the given model,
            // not by the model itself; the exact model and ZXJM checks happen in the loop below.
            SQL.Add("   and XLXSJGBYZZ3_DTCLID=(select XLXHB_DTCLID from XLXHB where XLXHB_XLXHID=:pXLXHID) ");
            SQL.Add("   and XLXSJGBYZZ3_XSQYID=:pXSQYID ");
            SQL.Add(" order by PX,XLXSJGBYZZ3_YZID");
            // No ZXJM parameter is bound here because ZXJM equality is tested in C# against fZXJM.
            SQL.ParamByName("pJGEJGBID").Value = sJGEJGBID;
            SQL.ParamByName("pXLXHID").Value = sXLXHID;
            SQL.ParamByName("pXSQYID").Value = sXSQYID;
            DataSet Ds = (DataBase.OpenDataSet(SQL));

            // Since rows arrive in PX order and every Add is guarded by ContainsKey, the first
            // qualifying row wins per YZID. Example: factor A has a PX 2 row for model M with
            // value 5 and a PX 4 row with value 3; called with M the result holds 5, called with
            // model N the PX 2 row fails its model check and the PX 4 row gives 3.
            for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
            {

                // PX is read back as text and trimmed before comparing, so the four branches are
                // mutually exclusive per row.
                if (Ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("1"))
                {
                    // Requires the row's model to equal sXLXHID exactly (after trimming the column
                    // only) and its ZXJM to equal fZXJM once both pass through
                    // CMISproConvert.StrToFloat and are compared with ==.
                    if (Ds.Tables[0].Rows[i]["XLXSJGBYZZ3_XLXHID"].ToString().Trim().Equals(sXLXHID) && CMISproConvert.StrToFloat(Ds.Tables[0].Rows[i]["XLXSJGBYZZ3_ZXJM"].ToString()) == CMISproConvert.StrToFloat(fZXJM))
                    {
                        if (!Test.ContainsKey(Ds.Tables[0].Rows[i]["XLXSJGBYZZ3_YZID"].ToString().Trim())) Test.Add(Ds.Tables[0].Rows[i]["XLXSJGBYZZ3_YZID"].ToString().Trim(), CMISproConvert.StrToFloat(Ds.Tables[0].Rows[i]["XLXSJGBYZZ3_YZZ"].ToString()));
                    }
                }
                // Model-only rows apply to any ZXJM as long as the model matches.
                if (Ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("2"))
                {
                    if (Ds.Tables[0].Rows[i]["XLXSJGBYZZ3_XLXHID"].ToString().Trim().Equals(sXLXHID))
                    {
                        if (!Test.ContainsKey(Ds.Tables[0].Rows[i]["XLXSJGBYZZ3_YZID"].ToString().Trim())) Test.Add(Ds.Tables[0].Rows[i]["XLXSJGBYZZ3_YZID"].ToString().Trim(), CMISproConvert.StrToFloat(Ds.Tables[0].Rows[i]["XLXSJGBYZZ3_YZZ"].ToString()));
                    }
                }
                // ZXJM-only rows apply to any model sharing the conductor material, provided the
                // converted ZXJM values are equal.
                if (Ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("3"))
                {
                    if (CMISproConvert.StrToFloat(Ds.Tables[0].Rows[i]["XLXSJGBYZZ3_ZXJM"].ToString()) == CMISproConvert.StrToFloat(fZXJM))
                    {
                        if (!Test.ContainsKey(Ds.Tables[0].Rows[i]["XLXSJGBYZZ3_YZID"].ToString().Trim())) Test.Add(Ds.Tables[0].Rows[i]["XLXSJGBYZZ3_YZID"].ToString().Trim(), CMISproConvert.StrToFloat(Ds.Tables[0].Rows[i]["XLXSJGBYZZ3_YZZ"].ToString()));
                    }
                }
                // Rows with neither criterion are the fallback and are accepted unconditionally if
                // no earlier row claimed the factor.
                if (Ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("4"))
                {
                    if (!Test.ContainsKey(Ds.Tables[0].Rows[i]["XLXSJGBYZZ3_YZID"].ToString().Trim())) Test.Add(Ds.Tables[0].Rows[i]["XLXSJGBYZZ3_YZID"].ToString().Trim(), CMISproConvert.StrToFloat(Ds.Tables[0].Rows[i]["XLXSJGBYZZ3_YZZ"].ToString()));
                }
            }


            // Returns an empty dictionary when the query yields no rows or none qualify.
            return Test;
        }

        /// <summary>
        /// 根据结构吧类型、销售区域、销售汇总ID、最薄壁厚获取材料费用单位价格中各类取值
        /// </summary>
        /// <param name="sJGEJGBID">结构类型</param>
        /// <param name="sXLXHID">线缆型号</param>
        /// <param name="sDYDJID">绝缘厚度等级ID</param>
        /// <param name="sXXJGID">绝缘厚度结果ID</param>
        /// <param name="fZXJM">最薄壁厚</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetValuesByLevelAndRange(string sJGEJGBID, string sXLXHID, string sDYDJID, string sXXJGID, string fZXJM)
        {
            Dictionary<string, double> Test = new Dictionary<string, double>();
            Test.Clear();
            TDatabase DataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DataBase);
            // Same ranking scheme on XLXSJGBYZZ4, here over DYDJID and XXJGID: 1 both set, 2
            // DYDJID only, 3 XXJGID only, 4 neither.
            SQL.Add("select XLXSJGBYZZ4_YZZ,XLXSJGBYZZ4_YZID, ");
            SQL.Add(" case  WHEN XLXSJGBYZZ4_DYDJID<>' ' and XLXSJGBYZZ4_XXJGID<>' ' then 1 ");
            SQL.Add("   WHEN XLXSJGBYZZ4_DYDJID<>' ' and XLXSJGBYZZ4_XXJGID=' ' then 2 ");
            SQL.Add("   WHEN XLXSJGBYZZ4_DYDJID=' ' and XLXSJGBYZZ4_XXJGID<>' ' then 3 ");
            SQL.Add("   WHEN XLXSJGBYZZ4_DYDJID=' ' and XLXSJGBYZZ4_XXJGID=' ' then 4 ");
            SQL.Add("   END AS PX,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID ");
            SQL.Add("   from XLXSJGBYZZ4,XLXSTZYZ ");
            SQL.Add(" where XLXSTZYZ_JGBID=XLXSJGBYZZ4_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZ4_YZID and XLXSTZYZ_MXBH='JZJ'");
            SQL.Add("   and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID =:pJGEJGBID and XLXSJGBYZ_YZID = XLXSTZYZ_YZID)");
            // Unlike the previous method, the model is matched directly in SQL.
            SQL.Add("   and XLXSJGBYZZ4_XLXHID=:pXLXHID ");
            // Range filter: the lower bound ZXJMXX must not exceed ZXJM, and an upper bound ZXJMSX
            // of 0 means no upper limit. Example: a row with XX=1.5, SX=4 matches ZXJM 2.5 but not
            // 6; a row with XX=1.5, SX=0 matches both.
            SQL.Add("   and XLXSJGBYZZ4_ZXJMXX<=:pZXJM and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=:pZXJM) or XLXSJGBYZZ4_ZXJMSX=0)");
            SQL.Add(" order by PX,XLXSJGBYZZ4_YZID");
            SQL.ParamByName("pJGEJGBID").Value = sJGEJGBID;
            SQL.ParamByName("pXLXHID").Value = sXLXHID;
            // fZXJM is converted to a number before binding so the range comparisons are numeric.
            SQL.ParamByName("pZXJM").Value = CMISproConvert.StrToFloat(fZXJM);
            DataSet Ds = (DataBase.OpenDataSet(SQL));

            // First qualifying row per YZID wins, in PX then YZID order, exactly as in
            // GetValuesByModelAndDiscount.
            for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
            {

                if (Ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("1"))
                {
                    // Both DYDJID and XXJGID must equal the arguments as exact strings after
                    // trimming the columns.
                    if (Ds.Tables[0].Rows[i]["XLXSJGBYZZ4_DYDJID"].ToString().Trim().Equals(sDYDJID) && Ds.Tables[0].Rows[i]["XLXSJGBYZZ4_XXJGID"].ToString().Trim().Equals(sXXJGID))
                    {
                        if (!Test.ContainsKey(Ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZID"].ToString().Trim())) Test.Add(Ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZID"].ToString().Trim(), CMISproConvert.StrToFloat(Ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZZ"].ToString()));
                    }
                }
                if (Ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("2"))
                {
                    // DYDJID-only rows ignore XXJGID.
                    if (Ds.Tables[0].Rows[i]["XLXSJGBYZZ4_DYDJID"].ToString().Trim().Equals(sDYDJID))
                    {
                        if (!Test.ContainsKey(Ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZID"].ToString().Trim())) Test.Add(Ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZID"].ToString().Trim(), CMISproConvert.StrToFloat(Ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZZ"].ToString()));
                    }
                }
                if (Ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("3"))
                {
                    // XXJGID-only rows ignore DYDJID.
                    if (Ds.Tables[0].Rows[i]["XLXSJGBYZZ4_XXJGID"].ToString().Trim().Equals(sXXJGID))
                    {
                        if (!Test.ContainsKey(Ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZID"].ToString().Trim())) Test.Add(Ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZID"].ToString().Trim(), CMISproConvert.StrToFloat(Ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZZ"].ToString()));
                    }
                }
                if (Ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("4"))
                {
                    // Fallback row, accepted whenever the factor is still missing.
                    if (!Test.ContainsKey(Ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZID"].ToString().Trim())) Test.Add(Ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZID"].ToString().Trim(), CMISproConvert.StrToFloat(Ds.Tables[0].Rows[i]["XLXSJGBYZZ4_YZZ"].ToString()));
                }
            }


            return Test;
        }

        /// <summary>
        /// 根据结构吧类型、销售区域、销售汇总ID、绝缘芯轴向距离等级ID获取材料费用单位价格中各类取值
        /// </summary>
        /// <param name="sJGEJGBID">结构类型</param>
        /// <param name="sXLXHID">线缆型号</param>
        /// <param name="sXLGGID">绝缘芯轴向距离等级</param>
        /// <param name="sDYDJID">绝缘厚度等级ID</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetValuesBySpecAndLevel(string sJGEJGBID, string sXLXHID, string sXLGGID, string sDYDJID)
        {
            Dictionary<string, double> Test = new Dictionary<string, double>();
            Test.Clear();
            TDatabase DataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DataBase);
            // Ranking on XLXSJGBYZZ9 over XLGGID and DYDJID: 1 both set, 2 XLGGID only, 3 DYDJID
            // only, 4 neither. No numeric range applies in this method.
            SQL.Add("select XLXSJGBYZZ9_YZZ,XLXSJGBYZZ9_YZID, ");
            SQL.Add(" case  WHEN XLXSJGBYZZ9_XLGGID<>' ' and XLXSJGBYZZ9_DYDJID<>' ' then 1 ");
            SQL.Add("   WHEN XLXSJGBYZZ9_XLGGID<>' ' and XLXSJGBYZZ9_DYDJID=' ' then 2 ");
            SQL.Add("   WHEN XLXSJGBYZZ9_XLGGID=' ' and XLXSJGBYZZ9_DYDJID<>' ' then 3 ");
            SQL.Add("   WHEN XLXSJGBYZZ9_XLGGID=' ' and XLXSJGBYZZ9_DYDJID=' ' then 4 ");
            SQL.Add("   END AS PX,XLXSJGBYZZ9_XLGGID,XLXSJGBYZZ9_DYDJID ");
            SQL.Add("   from XLXSJGBYZZ9,XLXSTZYZ ");
            SQL.Add(" where XLXSTZYZ_JGBID=XLXSJGBYZZ9_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZ9_YZID and XLXSTZYZ_MXBH='JZJ'");
            SQL.Add("   and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID =:pJGEJGBID and XLXSJGBYZ_YZID = XLXSTZYZ_YZID)");
            SQL.Add("   and XLXSJGBYZZ9_XLXHID=:pXLXHID ");
            SQL.Add(" order by PX,XLXSJGBYZZ9_YZID");
            SQL.ParamByName("pJGEJGBID").Value = sJGEJGBID;
            SQL.ParamByName("pXLXHID").Value = sXLXHID;
            DataSet Ds = (DataBase.OpenDataSet(SQL));

            // As in the other ranked methods, ContainsKey plus PX ordering keeps the most specific
            // qualifying row per factor.
            for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
            {

                if (Ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("1"))
                {
                    // Spec and level are both compared as exact trimmed strings; sXLGGID is not
                    // '*'-to-'×' converted here, unlike the XLGGB lookups below.
                    if (Ds.Tables[0].Rows[i]["XLXSJGBYZZ9_XLGGID"].ToString().Trim().Equals(sXLGGID) && Ds.Tables[0].Rows[i]["XLXSJGBYZZ9_DYDJID"].ToString().Trim().Equals(sDYDJID))
                    {
                        if (!Test.ContainsKey(Ds.Tables[0].Rows[i]["XLXSJGBYZZ9_YZID"].ToString().Trim())) Test.Add(Ds.Tables[0].Rows[i]["XLXSJGBYZZ9_YZID"].ToString().Trim(), CMISproConvert.StrToFloat(Ds.Tables[0].Rows[i]["XLXSJGBYZZ9_YZZ"].ToString()));
                    }
                }
                if (Ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("2"))
                {
                    // Spec-only rows apply to every DYDJID.
                    if (Ds.Tables[0].Rows[i]["XLXSJGBYZZ9_XLGGID"].ToString().Trim().Equals(sXLGGID))
                    {
                        if (!Test.ContainsKey(Ds.Tables[0].Rows[i]["XLXSJGBYZZ9_YZID"].ToString().Trim())) Test.Add(Ds.Tables[0].Rows[i]["XLXSJGBYZZ9_YZID"].ToString().Trim(), CMISproConvert.StrToFloat(Ds.Tables[0].Rows[i]["XLXSJGBYZZ9_YZZ"].ToString()));
                    }
                }
                if (Ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("3"))
                {
                    // Level-only rows apply to every spec.
                    if (Ds.Tables[0].Rows[i]["XLXSJGBYZZ9_DYDJID"].ToString().Trim().Equals(sDYDJID))
                    {
                        if (!Test.ContainsKey(Ds.Tables[0].Rows[i]["XLXSJGBYZZ9_YZID"].ToString().Trim())) Test.Add(Ds.Tables[0].Rows[i]["XLXSJGBYZZ9_YZID"].ToString().Trim(), CMISproConvert.StrToFloat(Ds.Tables[0].Rows[i]["XLXSJGBYZZ9_YZZ"].ToString()));
                    }
                }
                if (Ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("4"))
                {
                    // Fallback row with neither criterion.
                    if (!Test.ContainsKey(Ds.Tables[0].Rows[i]["XLXSJGBYZZ9_YZID"].ToString().Trim())) Test.Add(Ds.Tables[0].Rows[i]["XLXSJGBYZZ9_YZID"].ToString().Trim(), CMISproConvert.StrToFloat(Ds.Tables[0].Rows[i]["XLXSJGBYZZ9_YZZ"].ToString()));
                }
            }


            return Test;
        }

        /// <summary>
        /// 根据结构吧类型、销售区域、销售汇总ID、绝缘芯轴向距离等级ID获取材料费用单位价格中各类取值
        /// </summary>
        /// <param name="sJGEJGBID">结构类型</param>
        /// <param name="sXLXHID">线缆型号</param>
        /// <param name="sDYDJID">绝缘厚度等级ID</param>
        /// <param name="fZXJM">最薄壁厚</param>
        /// <param name="fGGZXS">规格中心距</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetValuesByLevelAndRates(string sJGEJGBID, string sXLXHID, string sDYDJID, string fZXJM, string fGGZXS)
        {
            Dictionary<string, double> Test = new Dictionary<string, double>();
            Test.Clear();
            TDatabase DataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DataBase);
            // Only two ranks here: 1 when DYDJID is set, 2 when it is a single space.
            SQL.Add("select XLXSJGBYZZ5_YZZ,XLXSJGBYZZ5_YZID, ");
            SQL.Add("   case  WHEN XLXSJGBYZZ5_DYDJID<>' ' then 1  ");
            SQL.Add("   WHEN XLXSJGBYZZ5_DYDJID=' '  then 2 ");
            SQL.Add("   END AS PX,XLXSJGBYZZ5_DYDJID ");
            SQL.Add("   from XLXSJGBYZZ5,XLXSTZYZ ");
            SQL.Add(" where XLXSTZYZ_JGBID=XLXSJGBYZZ5_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZ5_YZID and XLXSTZYZ_MXBH='JZJ'");
            SQL.Add("   and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID =:pJGEJGBID and XLXSJGBYZ_YZID = XLXSTZYZ_YZID)");
            SQL.Add("   and XLXSJGBYZZ5_XLXHID=:pXLXHID ");
            // ZXJM must lie between ZXJMXX and ZXJMSX, with ZXJMSX of 0 meaning no upper limit.
            SQL.Add("   and XLXSJGBYZZ5_ZXJMXX<=:pZXJM and ((XLXSJGBYZZ5_ZXJMSX<>0 and XLXSJGBYZZ5_ZXJMSX>=:pZXJM) or XLXSJGBYZZ5_ZXJMSX=0)");
            // Same open-ended range rule for the centre-distance value ZXS between ZXSXX and
            // ZXSSX; a row must satisfy both ranges to be returned.
            SQL.Add("   and XLXSJGBYZZ5_ZXSXX<=:pZXS and ((XLXSJGBYZZ5_ZXSSX<>0 and XLXSJGBYZZ5_ZXSSX>=:pZXS) or XLXSJGBYZZ5_ZXSSX=0)");
            SQL.Add(" order by PX,XLXSJGBYZZ5_YZID");
            SQL.ParamByName("pJGEJGBID").Value = sJGEJGBID;
            SQL.ParamByName("pXLXHID").Value = sXLXHID;
            SQL.ParamByName("pZXJM").Value = CMISproConvert.StrToFloat(fZXJM);
            // Both range values are converted to numbers before binding.
            SQL.ParamByName("pZXS").Value = CMISproConvert.StrToFloat(fGGZXS);
            DataSet Ds = (DataBase.OpenDataSet(SQL));

            for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
            {

                if (Ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("1"))
                {
                    // Level-specific rows qualify only when DYDJID equals sDYDJID exactly.
                    if (Ds.Tables[0].Rows[i]["XLXSJGBYZZ5_DYDJID"].ToString().Trim().Equals(sDYDJID))
                    {
                        if (!Test.ContainsKey(Ds.Tables[0].Rows[i]["XLXSJGBYZZ5_YZID"].ToString().Trim())) Test.Add(Ds.Tables[0].Rows[i]["XLXSJGBYZZ5_YZID"].ToString().Trim(), CMISproConvert.StrToFloat(Ds.Tables[0].Rows[i]["XLXSJGBYZZ5_YZZ"].ToString()));
                    }
                }
                if (Ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("2"))
                {
                    // Rank 2 rows are taken without further checks, filling any factor that no
                    // level-specific row supplied.
                    if (!Test.ContainsKey(Ds.Tables[0].Rows[i]["XLXSJGBYZZ5_YZID"].ToString().Trim())) Test.Add(Ds.Tables[0].Rows[i]["XLXSJGBYZZ5_YZID"].ToString().Trim(), CMISproConvert.StrToFloat(Ds.Tables[0].Rows[i]["XLXSJGBYZZ5_YZZ"].ToString()));
                }
            }


            return Test;
        }

        /// <summary>
        /// 根据要折扣得到结构吧单位价格中元折扣价值
        /// </summary>
        /// <param name="sYZID">元折扣ID</param>
        /// <returns></returns>
        public static string GetFactorValueById(string sYZID)
        {
            // Returns a single factor value as a trimmed string, or "" when no row matches.
            TDatabase DataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DataBase);
            SQL.Clear();
            SQL.Add("select XLXSJGBYZZ_YZZ from XLXSJGBYZZ ");
            // Although written as a left join, the WHERE conditions on XLXSTZYZ columns drop any
            // XLXSJGBYZZ row without a matching XLXSTZYZ row.
            SQL.Add(" left join XLXSTZYZ on XLXSTZYZ_JGBID=XLXSJGBYZZ_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZ_YZID ");
            // Rows whose XLXSTZYZ_TJYS is '2' are excluded.
            SQL.Add(" where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=:pYZID and XLXSTZYZ_TJYS<>'2' ");
            SQL.ParamByName("pYZID").Value = sYZID;
            DataSet Ds = (DataBase.OpenDataSet(SQL));
            // When several rows match, only the first one returned by the database is used; no
            // ORDER BY fixes which.
            if (Ds.Tables[0].Rows.Count > 0)
            {
                return Ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 根据结构吧类型、绝缘芯轴向距离等级ID、绝缘厚度等级ID获取绝缘芯价格、材料重量（千克/米）
        /// </summary>
        /// <param name="sJGEJGBID">结构类型</param>
        /// <param name="sXLXHID">线缆型号</param>
        /// <param name="sXLGGID">绝缘芯轴向距离等级ID</param>
        /// <param name="sDYDJID">绝缘厚度等级ID</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetWeightedValuesByMaterial(string sJGEJGBID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            // Computes a weighted price per factor from XLXSJGBYZZ8 and the material list weight
            // XLXSCLQD_CLZL.
            TDatabase DataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DataBase);
            SQL.Add("select XLXSJGBYZZ8_YZID,XLXSJGBYZZ8_YZZ,XLXSCLQD_CLZL from XLXSTZYZ,XLXSJGBYZZ8 ");
            // The caller's spec ID is matched against XLXSBJXLGGTHB_XLGGIDCH, reached through
            // XLXSJGBYZZ8_XLGGID, rather than against XLXSJGBYZZ8_XLGGID itself.
            SQL.Add(" left join XLXSBJXLGGTHB XLXSBJXLGGTHB_YZZ8 on XLXSBJXLGGTHB_YZZ8.XLXSBJXLGGTHB_XLGGID=XLXSJGBYZZ8_XLGGID ");
            // The material list row must agree on model, XLBZID, spec and level; without one, CLZL
            // comes back null and the product is computed from whatever StrToFloat returns for an
            // empty string with a second argument of 0.
            SQL.Add(" LEFT JOIN XLXSCLQD ON XLXSCLQD_XLXHID = XLXSJGBYZZ8_XLXHID AND XLXSCLQD_XLBZID = XLXSJGBYZZ8_XLBZID AND XLXSCLQD_XLGGID = XLXSJGBYZZ8_XLGGID AND XLXSCLQD_DYDJID = XLXSJGBYZZ8_DYDJID  ");
            SQL.Add(" where XLXSTZYZ_JGBID=XLXSJGBYZZ8_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZ8_YZID and XLXSTZYZ_MXBH='JZJ'");
            SQL.Add("   and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID =:pJGEJGBID and XLXSJGBYZ_YZID = XLXSTZYZ_YZID)");
            SQL.Add("   and XLXSJGBYZZ8_XLXHID =:pXLXHID  ");
            SQL.Add("   and XLXSBJXLGGTHB_YZZ8.XLXSBJXLGGTHB_XLGGIDCH=:pXLGGID  ");
            SQL.Add("   and XLXSJGBYZZ8_XLBZID =:pXLBZID  ");
            SQL.Add("   and XLXSJGBYZZ8_DYDJID =:pDYDJID  ");
            SQL.Add(" order by XLXSJGBYZZ8_YZID");
            SQL.ParamByName("pJGEJGBID").Value = sJGEJGBID;
            SQL.ParamByName("pXLXHID").Value = sXLXHID;
            // Replacing '*' with '×' lets a spec typed with an asterisk match the stored spec
            // text.
            SQL.ParamByName("pXLGGID").Value = sXLGGID.Replace('*', '×');
            SQL.ParamByName("pXLBZID").Value = sXLBZID;
            SQL.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet Ds = (DataBase.OpenDataSet(SQL));

            Dictionary<string, double> Test = new Dictionary<string, double>();
            // Rows are ordered only by YZID, so if one factor yields several rows, the one kept
            // depends on database order.
            for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
            {
                // Example: YZZ 50 and CLZL 120 give 50 × 120 / 1000 = 6.
                if (!Test.ContainsKey(Ds.Tables[0].Rows[i]["XLXSJGBYZZ8_YZID"].ToString().Trim()))
                {
                    //绝缘芯价格=元折价值*材料清单重量/1000
                    Test.Add(Ds.Tables[0].Rows[i]["XLXSJGBYZZ8_YZID"].ToString().Trim(), CMISproConvert.StrToFloat(Ds.Tables[0].Rows[i]["XLXSJGBYZZ8_YZZ"].ToString(), 0) * CMISproConvert.StrToFloat(Ds.Tables[0].Rows[i]["XLXSCLQD_CLZL"].ToString(), 0) / 1000);
                }
            }

            return Test;
        }

        /// <summary>
        /// 根据线缆型号获取导体材料ID
        /// </summary>
        /// <param name="sXLXHID">线缆型号</param>
        /// <returns></returns>
        public static string GetDTCLIDByXLXHID(string sXLXHID)
        {
            // Stays "" when the model is not found in XLXHB.
            string sDTCLID = "";
            TDatabase DataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DataBase);
            SQL.Clear();
            SQL.Add(" select XLXHB_DTCLID from XLXHB WHERE XLXHB_XLXHID =:pXLXHID ");
            SQL.ParamByName("pXLXHID").Value = sXLXHID;
            DataSet Ds = (DataBase.OpenDataSet(SQL));
            if (Ds.Tables[0].Rows.Count > 0)
            {
                sDTCLID = Ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return sDTCLID;
        }


        /// <summary>
        /// 根据规格ID和线缆型号获取规格表中的导体截面值
        /// </summary>
        /// <param name="sXLGGID">规格ID</param>
        /// <param name="sXLXHID">线缆型号ID</param>
        /// <returns></returns>
        public static string GetZXJMByXLGGID(string sXLGGID, string sXLXHID)
        {
            // sXLGGJDGZ defaults to "0" and keeps that value when the model is missing, so the
            // spec lookup then only finds rows with XLGGJDGZ "0".
            string sZXJM = "";
            string sXLGGJDGZ = "0";
            TDatabase DataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DataBase);
            SQL.Clear();
            // First query: fetch the model's XLGGJDGZ, which is the second key of the XLGGB spec
            // lookup.
            SQL.Add("select XLXHB_XLGGJDGZ from XLXHB WHERE XLXHB_XLXHID=:pXLXHID ");
            SQL.ParamByName("pXLXHID").Value = sXLXHID.Trim();
            DataSet Ds = (DataBase.OpenDataSet(SQL));
            if (Ds.Tables[0].Rows.Count > 0) sXLGGJDGZ = Ds.Tables[0].Rows[0][0].ToString().Trim();
            // Clear empties the builder so the second statement is not appended to the first.
            SQL.Clear();
            SQL.Add("select XLGGB_DTJMZHID from XLGGB WHERE XLGGB_XLGGID=:pXLGGID and XLGGB_XLGGJDGZ=:pXLGGJDGZ ");
            // The spec ID is trimmed and '*' becomes '×' so it matches the stored form.
            SQL.ParamByName("pXLGGID").Value = sXLGGID.Trim().Replace("*", "×");
            SQL.ParamByName("pXLGGJDGZ").Value = sXLGGJDGZ;
            Ds = (DataBase.OpenDataSet(SQL));
            if (Ds.Tables[0].Rows.Count > 0)
            {
                string sTemp = Ds.Tables[0].Rows[0]["XLGGB_DTJMZHID"].ToString().Trim();
                // Keeps the text before the first '/', e.g. "2.5/1.5" gives "2.5"; text without
                // '/' is returned whole.
                if (sTemp.Split('/').Length > 0)
                {
                    sZXJM = sTemp.Split('/')[0];
                }
                else
                {
                    sZXJM = sTemp;
                }
            }

            // Falls back to "0" when the spec row is missing, the column is empty, or the text
            // starts with '/', so callers that convert the result get a number.
            if (sZXJM.Equals(""))
            {
                sZXJM = "0";
            }
            return sZXJM;
        }
        /// <summary>
        /// 根据规格ID和线缆型号获取规格表中的导体截面、绝缘厚度结果ID和规格中心距
        /// </summary>
        /// <param name="sXLGGID"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetXXJGIDByXLGGID(string sXLGGID, string sXLXHID)
        {
            // Same two-step lookup as GetZXJMByXLGGID, returning three values from a single XLGGB
            // row.
            string sZXJM = "";
            string sXXJGID = "";
            string sGGZXS = "";
            string sXLGGJDGZ = "0";
            TDatabase DataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DataBase);
            SQL.Clear();
            // Model lookup supplies XLGGJDGZ, defaulting to "0" when the model is absent.
            SQL.Add("select XLXHB_XLGGJDGZ from XLXHB WHERE XLXHB_XLXHID=:pXLXHID ");
            SQL.ParamByName("pXLXHID").Value = sXLXHID.Trim();
            DataSet Ds = (DataBase.OpenDataSet(SQL));
            if (Ds.Tables[0].Rows.Count > 0) sXLGGJDGZ = Ds.Tables[0].Rows[0][0].ToString().Trim();
            // Clear prevents the spec query from being appended to the model query.
            SQL.Clear();
            SQL.Add("select XLGGB_DTJMZHID,XLGGB_XXJGID,XLGGB_GGZXS from XLGGB WHERE XLGGB_XLGGID=:pXLGGID and XLGGB_XLGGJDGZ=:pXLGGJDGZ ");
            SQL.ParamByName("pXLGGID").Value = sXLGGID.Trim().Replace("*", "×");
            SQL.ParamByName("pXLGGJDGZ").Value = sXLGGJDGZ;
            Ds = (DataBase.OpenDataSet(SQL));
            if (Ds.Tables[0].Rows.Count > 0)
            {
                // ZXJM keeps only the part before the first '/', as in GetZXJMByXLGGID.
                string sTemp = Ds.Tables[0].Rows[0]["XLGGB_DTJMZHID"].ToString().Trim();
                if (sTemp.Split('/').Length > 0)
                {
                    sZXJM = sTemp.Split('/')[0];
                }
                else
                {
                    sZXJM = sTemp;
                }
                // XXJGID and GGZXS stay "" when no spec row is found.
                sXXJGID = Ds.Tables[0].Rows[0]["XLGGB_XXJGID"].ToString().Trim();
                sGGZXS = Ds.Tables[0].Rows[0]["XLGGB_GGZXS"].ToString().Trim();
            }

            // Only ZXJM gets the "0" fallback; the other two values can be returned empty.
            if (sZXJM.Equals(""))
            {
                sZXJM = "0";
            }
            // The dictionary always holds exactly the keys "ZXJM", "XXJGID" and "GGZXS", so
            // callers can index them without ContainsKey checks.
            Dictionary<string, string> Value01 = new Dictionary<string, string>();
            Value01.Add("ZXJM", sZXJM);
            Value01.Add("XXJGID", sXXJGID);
            Value01.Add("GGZXS", sGGZXS);
            return Value01;
        }
    }
}
