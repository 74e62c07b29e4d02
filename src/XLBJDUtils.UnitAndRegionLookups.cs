/*
 * Computes conversion factors between the quote's length and weight units, picks the price lists
 * that apply to a quote category, date and sales region, and reads the first matching price-list
 * detail row for a cable product. The conversion methods first pass both units through GetsJSDW.
 * They then compare the results against the spellings KM, M, KG and T, and against the extra
 * length units that GetLenJLDWTD maps to numeric factors. The weight-aware overload also pulls a
 * per-product weight from GetCLZL. GetJGBIDByXSQYID builds its SQL step by step on one SqlBuilder
 * with named parameters and returns a dictionary keyed by XLXSJGB_JGBID; GetXLXSJGBMX_YS3 reads
 * detail rows filtered by one such id.
 */
using System;
using System.Data;
using System.Web;
using System.Collections.Generic;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        /// <summary>
        /// 获取计量单位转换比例
        /// </summary>
        /// <param name="sSource">源计量单位（千米）</param>
        /// <param name="sBJU003">目标计量单位（米）</param>
        /// <returns></returns>
        public static double GetJLDWHSBL_SL(string sSource, string sBJU003)
        {
            // The factor starts at 1, so identical units and any pair not matched below both
            // return 1.
            Double dResult = 1;
            string sSourceJSDW = GetsJSDW(sSource, sBJU003);
            string sTargetJSDW = GetsJSDW(sBJU003, sBJU003);
            Dictionary<string, double> dicLENJLDWTD = GetLenJLDWTD();
            // Fixed length pair: source KM to target M gives 1000 and M to KM gives 0.001; the
            // comparisons ignore case.
            if (sSourceJSDW.ToUpper().Equals("KM") && sTargetJSDW.ToUpper().Equals("M"))
            {
                dResult = 1000;
            }
            else if (sSourceJSDW.ToUpper().Equals("M") && sTargetJSDW.ToUpper().Equals("KM"))
            {
                dResult = 0.001;
            }

            // The extra-unit lookup runs after the fixed pair and overrides it, and its key is
            // matched exactly as GetsJSDW returned it, without upper-casing. Example: if the
            // dictionary maps the source unit to 500, target M gives 500 and target KM gives 0.5.
            if (dicLENJLDWTD.ContainsKey(sSourceJSDW) && sTargetJSDW.ToUpper().Equals("M"))
            {
                dResult = dicLENJLDWTD[sSourceJSDW];
            }
            else if (dicLENJLDWTD.ContainsKey(sSourceJSDW) && sTargetJSDW.ToUpper().Equals("KM"))
            {
                dResult = 0.001 * dicLENJLDWTD[sSourceJSDW];
            }
            return dResult;
        }

        /// <summary>
        /// 获取计量单位转换比例
        /// </summary>
        /// <param name="sSource">源计量单位（千米）</param>
        /// <param name="sTarget">目标计量单位（千克）</param>
        /// <returns></returns>
        public static double GetJLDWHSBL_JG(string sSource, string sTarget, string sBJU003, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            // Stays 0 for any unit pair not listed below, so an unknown pair, or a length/weight
            // pair with no product weight, returns 0.
            double dTBLU008Temp = 0.000;
            string sSourceJSDW = GetsJSDW(sSource, sTarget);
            string sTargetJSDW = GetsJSDW(sTarget, sTarget);
            double dXLGGXLXHBLU008Temp = 0.000;
            // The product weight is fetched only when either unit appears in sJCJLDWList_Weg;
            // IndexOf is a substring test on the upper-cased unit. Otherwise the weight stays 0
            // and every length/weight branch below is skipped.
            if (sJCJLDWList_Weg.IndexOf(sSourceJSDW.ToUpper()) >= 0 || sJCJLDWList_Weg.IndexOf(sTargetJSDW.ToUpper()) >= 0)
            {
                dXLGGXLXHBLU008Temp = GetCLZL(sXLXHID, sXLGGID, sXLBZID, sDYDJID, false);
            }
            // sBJU003 sets the basis the weight is read against; 千米 and 米 are accepted beside KM
            // and M, and ToUpper leaves them unchanged. Any other quote unit skips both blocks, so
            // only the same-kind pairs at the end can set a factor.
            if (sBJU003.ToUpper().Equals("KM") || sBJU003.ToUpper().Equals("千米"))
            {
                // The zero check keeps the divisions below from producing infinity.
                if (dXLGGXLXHBLU008Temp != 0)
                {
                    // Length-to-weight factors divide by the weight, and weight-to-length ones
                    // multiply by it. Example with weight 2.5: KM to KG gives 1/2.5 = 0.4, M to KG
                    // gives 400, KG to KM gives 2.5, T to M gives 2.5/1000000.
                    if (sSourceJSDW.ToUpper().Equals("KM")) { if (sTargetJSDW.ToUpper().Equals("KG")) { dTBLU008Temp = 1 / (dXLGGXLXHBLU008Temp); } }
                    if (sSourceJSDW.ToUpper().Equals("M") ) { if (sTargetJSDW.ToUpper().Equals("KG")) { dTBLU008Temp = 1 / (dXLGGXLXHBLU008Temp) * 1000; } }
                    if (sSourceJSDW.ToUpper().Equals("KG")) { if (sTargetJSDW.ToUpper().Equals("KM")) { dTBLU008Temp = (dXLGGXLXHBLU008Temp); } }
                    if (sSourceJSDW.ToUpper().Equals("KM")) { if (sTargetJSDW.ToUpper().Equals("T"))  { dTBLU008Temp = 1 / (dXLGGXLXHBLU008Temp) * 1000; } }
                    if (sSourceJSDW.ToUpper().Equals("M"))  { if (sTargetJSDW.ToUpper().Equals("T"))  { dTBLU008Temp = 1 / (dXLGGXLXHBLU008Temp) * 1000 * 1000; } }
                    if (sSourceJSDW.ToUpper().Equals("KG")) { if (sTargetJSDW.ToUpper().Equals("KM")) { dTBLU008Temp = (dXLGGXLXHBLU008Temp); } }
                    if (sSourceJSDW.ToUpper().Equals("T"))  { if (sTargetJSDW.ToUpper().Equals("KM")) { dTBLU008Temp = (dXLGGXLXHBLU008Temp) / 1000; } }
                    if (sSourceJSDW.ToUpper().Equals("KG")) { if (sTargetJSDW.ToUpper().Equals("M"))  { dTBLU008Temp = (dXLGGXLXHBLU008Temp) / 1000; } }
                    if (sSourceJSDW.ToUpper().Equals("T"))  { if (sTargetJSDW.ToUpper().Equals("M"))  { dTBLU008Temp = (dXLGGXLXHBLU008Temp) / 1000 / 1000; } }
                }
            }
            else if (sBJU003.ToUpper().Equals("米") || sBJU003.ToUpper().Equals("M"))
            {
                if (dXLGGXLXHBLU008Temp != 0)
                {
                    // These are the same pairs in the M basis. Length-to-weight factors are 1000
                    // times smaller than in the KM basis, and weight-to-length ones 1000 times
                    // larger. Example with weight 2.5: KM to KG gives 0.0004, M to KG gives 0.4,
                    // KG to KM gives 2500.
                    if (sSourceJSDW.ToUpper().Equals("KM")) { if (sTargetJSDW.ToUpper().Equals("KG")) { dTBLU008Temp = 1 / (dXLGGXLXHBLU008Temp) * 0.001; } }
                    if (sSourceJSDW.ToUpper().Equals("M"))  { if (sTargetJSDW.ToUpper().Equals("KG")) { dTBLU008Temp = 1 / (dXLGGXLXHBLU008Temp); } }
                    if (sSourceJSDW.ToUpper().Equals("KG")) { if (sTargetJSDW.ToUpper().Equals("KM")) { dTBLU008Temp = (dXLGGXLXHBLU008Temp) * 1000; } }
                    if (sSourceJSDW.ToUpper().Equals("KM")) { if (sTargetJSDW.ToUpper().Equals("T")) { dTBLU008Temp = 1 / (dXLGGXLXHBLU008Temp); } }
                    if (sSourceJSDW.ToUpper().Equals("M"))  { if (sTargetJSDW.ToUpper().Equals("T")) { dTBLU008Temp = 1 / (dXLGGXLXHBLU008Temp) * 1000; } }
                    if (sSourceJSDW.ToUpper().Equals("KG")) { if (sTargetJSDW.ToUpper().Equals("KM")) { dTBLU008Temp = (dXLGGXLXHBLU008Temp) * 1000; } }
                    if (sSourceJSDW.ToUpper().Equals("T"))  { if (sTargetJSDW.ToUpper().Equals("KM")) { dTBLU008Temp = (dXLGGXLXHBLU008Temp); } }
                    if (sSourceJSDW.ToUpper().Equals("KG")) { if (sTargetJSDW.ToUpper().Equals("M")) { dTBLU008Temp = (dXLGGXLXHBLU008Temp); } }
                    if (sSourceJSDW.ToUpper().Equals("T"))  { if (sTargetJSDW.ToUpper().Equals("M")) { dTBLU008Temp = (dXLGGXLXHBLU008Temp) / 1000; } }
                }
            }
            // Same-kind pairs are set last, independent of sBJU003 and of the weight, and override
            // anything above. Here KM to M is 0.001 and M to KM is 1000, the reverse direction of
            // GetJLDWHSBL_SL; for weight, T to KG is 0.001 and KG to T is 1000.
            if (sSourceJSDW.ToUpper().Equals("KM")) { if (sTargetJSDW.ToUpper().Equals("M")) { dTBLU008Temp = 0.001; } }
            if (sSourceJSDW.ToUpper().Equals("M"))  { if (sTargetJSDW.ToUpper().Equals("KM")) { dTBLU008Temp = 1000; } }
            if (sSourceJSDW.ToUpper().Equals("M"))  { if (sTargetJSDW.ToUpper().Equals("M")) { dTBLU008Temp = 1; } }
            if (sSourceJSDW.ToUpper().Equals("KM")) { if (sTargetJSDW.ToUpper().Equals("KM")) { dTBLU008Temp = 1; } }
            if (sSourceJSDW.ToUpper().Equals("T"))  { if (sTargetJSDW.ToUpper().Equals("KG")) { dTBLU008Temp = 0.001; } }
            if (sSourceJSDW.ToUpper().Equals("KG")) { if (sTargetJSDW.ToUpper().Equals("T")) { dTBLU008Temp = 1000; } }
            if (sSourceJSDW.ToUpper().Equals("KG")) { if (sTargetJSDW.ToUpper().Equals("KG")) { dTBLU008Temp = 1; } }
            if (sSourceJSDW.ToUpper().Equals("T"))  { if (sTargetJSDW.ToUpper().Equals("T")) { dTBLU008Temp = 1; } }
            dTBLU008Temp = NumberUtils.RoundX(dTBLU008Temp, 15);
            return dTBLU008Temp;
        }
        /// <summary>
        /// 获取计量单位转换比例
        /// </summary>
        /// <param name="sSource">源计量单位（千米）</param>
        /// <param name="sTarget">目标计量单位（千克）</param>
        /// <returns></returns>
        public static double GetJLDWHSBL_JG(string sSource, string sTarget)
        {
            // This overload uses no product weight, so any pair mixing a length unit with a
            // non-length unit returns 0. A unit counts as length here when it equals "Km" or "M"
            // exactly (the Equals test is case-sensitive) or is a key of GetLenJLDWTD.
            Dictionary<string, double> dicLENJLDWTD = GetLenJLDWTD();
            // The default 1 covers equal units and any length pair not matched by the chain below,
            // such as two extra units.
            double dTBLU008 = 1;
            string sSourceJSDW = GetsJSDW(sSource, sTarget);
            string sTargetJSDW = GetsJSDW(sTarget, sTarget);
            // When the target is not a length unit, a length source gives 0 and a different
            // non-length source also gives 0. Only the same non-length unit on both sides keeps 1;
            // if neither unit is a length unit, KG to KG gives 1 and KG to T gives 0.
            if ((!sTargetJSDW.Equals("Km")) && (!sTargetJSDW.Equals("M")) && (!dicLENJLDWTD.ContainsKey(sTargetJSDW)))
            {
                if ((sSourceJSDW.Equals("Km")) || (sSourceJSDW.Equals("M")) || (dicLENJLDWTD.ContainsKey(sSourceJSDW)))
                {
                    dTBLU008 = 0;
                }
                else
                {
                    if (!sTargetJSDW.Equals(sSourceJSDW))
                    {
                        dTBLU008 = 0;
                    }
                }
            }
            else  if ((!sSourceJSDW.Equals("Km")) && (!sSourceJSDW.Equals("M")) && (!dicLENJLDWTD.ContainsKey(sSourceJSDW)))
            {
                // The target is a length unit but the source is not, so no factor exists.
                dTBLU008 = 0;
            }
            else
            {
                // Both units are length units, and the factors run in the same direction as the
                // overload above (KM to M is 0.001). With an extra unit whose dictionary value is
                // 3: KM to it gives 0.003, M to it gives 3, it to M gives 1/3, and it to KM gives
                // 1000/3, about 333.33.
                if (sSourceJSDW.ToUpper().Equals("KM") && sTargetJSDW.ToUpper().Equals("M"))
                {
                    dTBLU008 = 0.001;
                }
                else if (sSourceJSDW.ToUpper().Equals("M") && sTargetJSDW.ToUpper().Equals("KM"))
                {
                    dTBLU008 = 1000;
                }
                else if (sSourceJSDW.ToUpper().Equals("KM") && dicLENJLDWTD.ContainsKey(sTargetJSDW))
                {
                    dTBLU008 = 0.001 * dicLENJLDWTD[sTargetJSDW];
                }
                else if (sSourceJSDW.ToUpper().Equals("M") && dicLENJLDWTD.ContainsKey(sTargetJSDW))
                {
                    dTBLU008 = dicLENJLDWTD[sTargetJSDW];
                }
                else if (dicLENJLDWTD.ContainsKey(sSourceJSDW) && sTargetJSDW.ToUpper().Equals("M"))
                {
                    dTBLU008 = 1 / dicLENJLDWTD[sSourceJSDW];
                }
                else if (dicLENJLDWTD.ContainsKey(sSourceJSDW) && sTargetJSDW.ToUpper().Equals("KM"))
                {
                    dTBLU008 = 1 / dicLENJLDWTD[sSourceJSDW] * 1000;
                }
            }
            return dTBLU008;
        }

        /// <summary>
        /// 根据报价计量单位获取对应的重量系数（千克为1，吨为1000）
        /// </summary>
        /// <param name="sBJDJLDW"></param>
        /// <returns></returns>
        public static double GetCLZL_BJDJLDW(string sBJDJLDW)
        {
            // Both lists are matched with IndexOf, a substring test on the upper-cased input, and
            // the KG list is checked first. A fragment such as "G" or "公" therefore counts as
            // kilograms, and a null input throws on ToUpper.
            string sJLDWList_Weight_KG = "KG、千克、公斤";
            string sJLDWList_Weight_T = "T、吨";
            // Units found in neither list return the same 1 as kilograms.
            double dResult = 1;
            if (sJLDWList_Weight_KG.IndexOf(sBJDJLDW.ToUpper()) >= 0)
            {
                dResult = 1;
            }
            else if (sJLDWList_Weight_T.IndexOf(sBJDJLDW.ToUpper()) >= 0)
            {
                dResult = 1000;
            }
            return dResult;
        }

        /// <summary>
        /// 235-[手机端价格表报价]获取影响的报价价格表条件生效
        /// </summary>
        /// <param name="flag">报价价格表类型</param>
        /// <param name="sBJFLID">报价分类ID</param>
        /// <param name="sBJRQ">报价日期</param>
        /// <param name="sXSQYID">销售区域ID</param>
        /// <returns></returns>
        public static Dictionary<string, string> GetJGBIDByXSQYID(string flag, string sBJFLID, string sBJRQ, string sXSQYID)
        {
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DBERP);
            Dictionary<string, string> dicJGBINFOTemp = new Dictionary<string, string>();
            dicJGBINFOTemp.Clear();
            DataSet dsTemp = new DataSet();
            CMISproSession session = CMISproSessionManager.GetCurrentSession();
            // Material prices for the category on the quote date, keyed by material id; each one
            // later becomes a price-band filter.
            Dictionary<string, double> dicTEMPBJCLHQ = GetCategoryMaterialPrices(sBJFLID, sBJRQ);
            // Comma-separated material ids of the category; each gets a left-joined alias that is
            // used only for sorting by that material's band start.
            string sBJFLBJCLIDS = GetCategoryMaterialIds(sBJFLID);
            // Single quotes are doubled because this id is formatted straight into the two
            // ExistsRecord queries instead of being bound; null becomes empty.
            string sBJFLIDSafe = (sBJFLID ?? "").Replace("'", "''");
            // A category whose MXBH is JGE takes a simpler listing, with no date, catalogue or
            // material checks.
            if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJFL where XLXSBJFL_BJFLID='{0}' and XLXSBJFL_MXBH='JGE'", sBJFLIDSafe)))
            {
                SQL.Clear();
                SQL.Add("select XLXSJGB_JGBID,XLXSJGB_JGBMC from XLXSJGB ");
                SQL.Add(" where XLXSJGB_MXBH='JGE' ");
                SQL.Add(" and exists(select 1 from XLXSBJFL where XLXSBJFL_BJFLID=:pBJFLID");
                // The category's JGBIDS limits the lists: blank allows every JGE list, otherwise
                // the list id must appear in the comma list. Wrapping both sides in commas stops
                // id 12 from matching inside 112.
                SQL.Add("               and (isnull(XLXSBJFL_JGBIDS,' ')=' ' or ','||rtrim(XLXSBJFL_JGBIDS)||',' like '%,'||rtrim(XLXSJGB_JGBID)||',%'))");
                SQL.Add(" order by XLXSJGB_JGBID ");
                SQL.ParamByName("pBJFLID").Value = sBJFLID;
                dsTemp = DBERP.OpenDataSet(SQL);
                for (Int32 i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                {
                    string sTemp_JGBID = dsTemp.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                    string sTemp_JGBMC = dsTemp.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                    // Values in this branch are "id|name". Add is used, so a second row with the
                    // same id would throw.
                    dicJGBINFOTemp.Add(sTemp_JGBID, sTemp_JGBID + "|" + sTemp_JGBMC);
                }
            }
            else
            {
                SQL.Clear();
                SQL.Add("select XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC,XLXSJGB_TJYS, XLXSJGB_JGBIDS from XLXSJGB ");
                // Aliases are A0, A1, ... with parameters pBJCLID0, pBJCLID1, ..., numbered in
                // split order. The ORDER BY loops further down rebuild the same alias names from
                // the same split, so this loop and those loops must stay in step.
                if (!sBJFLBJCLIDS.Equals(""))
                {
                    Int32 k = 0;
                    foreach (string sTemp in sBJFLBJCLIDS.Split(','))
                    {
                        string sBJCLID = sTemp;
                        string sTemp_A = "A" + k.ToString().Trim();
                        //183-优化报价价格表查询性能
                        SQL.Add("left join XLXSJGBCLHQFD " + sTemp_A);
                        SQL.Add(" on " + sTemp_A + ".XLXSJGBCLHQFD_MXBH=XLXSJGB_MXBH ");
                        SQL.Add(" and " + sTemp_A + ".XLXSJGBCLHQFD_JGBID=XLXSJGB_JGBID ");
                        SQL.Add(" and " + sTemp_A + ".XLXSJGBCLHQFD_BJCLID=:pBJCLID" + k.ToString().Trim() + " ");
                        SQL.ParamByName("pBJCLID" + k.ToString().Trim()).Value = sBJCLID;
                        k = k + 1;
                    }
                }
                // Lists with no start date count as started on 1900-01-01, so they pass any quote
                // date.
                SQL.Add(" where XLXSJGB_MXBH='JGB' and isnull(XLXSJGB_YXQS, convert(datetime, '1900-01-01')) <= :pBJRQ ");
                SQL.ParamByName("pBJRQ").Value = sBJRQ;
                // When option BJU016 under 100860018 is set, only lists with no catalogue or with
                // that catalogue remain; the value goes in through GetWhereEqual.
                if (!session.GetOption(100860018, "BJU016").Equals(""))
                {
                    SQL.Add(" and (isnull(XLXSJGB_CPMLID,' ')=' ' or " + CMISproDataBase.GetWhereEqual("XLXSJGB_CPMLID", session.GetOption(100860018, "BJU016")) + ") ");//182-限制产品目录
                }
                //自动报价时  判断选择的方案是否可以选择当前产品目录的价格表
                SQL.Add(" and exists(select 1 from XLXSBJFL where XLXSBJFL_BJFLID=:pBJFLID and XLXSBJFL_JGBTJYSS like '%'||rtrim(XLXSJGB_TJYS)||'%'");
                // The list's TJYS must occur inside the category's JGBTJYSS as a plain substring.
                // The list must also be allowed by JGBIDS: it is blank, names the list, or
                // contains CUR while the list's end date (blank read as 9999-12-31) is not before
                // today. Today's date is written into the SQL in the current culture's short date
                // format.
                SQL.Add("     and (isnull(XLXSBJFL_JGBIDS,' ')=' ' or ','||rtrim(XLXSBJFL_JGBIDS)||',' like '%,'||rtrim(XLXSJGB_JGBID)||',%' ");
                SQL.Add("         or (','||rtrim(XLXSBJFL_JGBIDS)||',' like '%,CUR,%' and  isnull(XLXSJGB_YXQZ, convert(datetime, '9999-12-31')) >= '" + DateTime.Now.ToShortDateString() + "') ");
                SQL.Add("         )");
                SQL.Add("     and (isnull(XLXSBJFL_CPMLID,' ')=' ' or XLXSBJFL_CPMLID=XLXSJGB_CPMLID)");
                SQL.Add("           )");
                Int32 m = 0;
                // Each priced material adds a band check: the list survives only if it has a band
                // row for that material whose start is at most the price and whose end is 0 (open)
                // or at least the price. Example with price 52000: bands 50000–55000 and 50000–0
                // pass, while 53000–0 and 45000–50000 fail. The price is formatted into the SQL
                // text; the material id is bound as pBJRCLID plus its index.
                foreach (string sBJRCLID in dicTEMPBJCLHQ.Keys)
                {
                    SQL.Add(" and exists(select 1 from XLXSJGBCLHQFD where XLXSJGBCLHQFD_MXBH=XLXSJGB_MXBH and XLXSJGBCLHQFD_JGBID=XLXSJGB_JGBID");
                    SQL.Add(string.Format("            and XLXSJGBCLHQFD_BJCLID=:pBJRCLID{0} and XLXSJGBCLHQFD_HSJGS<={1} and (XLXSJGBCLHQFD_HSJGZ=0 or XLXSJGBCLHQFD_HSJGZ>={1})"
                        , m, dicTEMPBJCLHQ[sBJRCLID]));
                    SQL.ParamByName("pBJRCLID" + m.ToString().Trim()).Value = sBJRCLID;
                    SQL.Add("           ) ");
                    m = m + 1;
                }
                SQL.ParamByName("pBJFLID").Value = sBJFLID;
                // The mobile price-table quote sorts by TJYS, then by each alias's band start
                // descending, then newest start date, then id. Dictionary values in this branch
                // are bare list names.
                if (flag.ToUpper().Equals("手机端价格表报价"))
                {
                    SQL.Add(" order by XLXSJGB_TJYS, ");
                    if (!sBJFLBJCLIDS.Equals(""))
                    {
                        Int32 k = 0;
                        foreach (string sTemp in sBJFLBJCLIDS.Split(','))
                        {
                            string sBJCLID = sTemp;
                            string sTemp_A = "A" + k.ToString().Trim();
                            SQL.Add(sTemp_A + ".XLXSJGBCLHQFD_HSJGS desc,");
                            k = k + 1;
                        }
                    }
                    SQL.Add(" XLXSJGB_YXQS desc, XLXSJGB_JGBID");
                    dsTemp = DBERP.OpenDataSet(SQL);
                    if (dsTemp.Tables[0].Rows.Count > 0)
                    {
                        // bhas records whether any TJYS 1 list was found.
                        bool bhas = false;
                        // First pass: every TJYS 0 list goes in first, in query order.
                        for (Int32 i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                        {
                            if (dsTemp.Tables[0].Rows[i]["XLXSJGB_TJYS"].ToString().Trim().Equals("0"))
                            {
                                string sTemp_JGBID = dsTemp.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                                string sTemp_JGBMC = dsTemp.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                                dicJGBINFOTemp[sTemp_JGBID] = sTemp_JGBMC;
                            }
                        }
                        // Second pass takes the TJYS 1 lists in query order.
                        for (Int32 i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                        {
                            if (dsTemp.Tables[0].Rows[i]["XLXSJGB_TJYS"].ToString().Trim().Equals("1"))
                            {
                                string sTemp_JGBID = dsTemp.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                                string sTemp_JGBMC = dsTemp.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                                dicJGBINFOTemp[sTemp_JGBID] = sTemp_JGBMC;
                                bhas = true;
                                // Each TJYS 1 list is followed by the TJYS 2 lists whose JGBIDS
                                // name it. A repeated id keeps its first place, so a TJYS 2 list
                                // naming two TJYS 1 lists appears once, after the first.
                                for (Int32 j = 0; j < dsTemp.Tables[0].Rows.Count; j++)
                                {
                                    if (dsTemp.Tables[0].Rows[j]["XLXSJGB_TJYS"].ToString().Trim().Equals("2"))
                                    {
                                        if (("," + dsTemp.Tables[0].Rows[j]["XLXSJGB_JGBIDS"].ToString().Trim() + ",").IndexOf(
                                            "," + dsTemp.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim() + ",") >= 0)
                                        {
                                            dicJGBINFOTemp[dsTemp.Tables[0].Rows[j]["XLXSJGB_JGBID"].ToString().Trim()] = dsTemp.Tables[0].Rows[j]["XLXSJGB_JGBMC"].ToString().Trim();
                                        }
                                    }
                                }
                            }
                        }
                        // With no TJYS 1 list, every TJYS 2 list is added after the TJYS 0 lists,
                        // whatever their JGBIDS name.
                        if (!bhas)
                        {
                            for (Int32 j = 0; j < dsTemp.Tables[0].Rows.Count; j++)
                            {
                                if (dsTemp.Tables[0].Rows[j]["XLXSJGB_TJYS"].ToString().Trim().Equals("2"))
                                {
                                    dicJGBINFOTemp[dsTemp.Tables[0].Rows[j]["XLXSJGB_JGBID"].ToString().Trim()] = dsTemp.Tables[0].Rows[j]["XLXSJGB_JGBMC"].ToString().Trim();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // For other flags, a JGB category whose JGBTJYSS comma list contains 2 narrows
                    // by sales region when one is given. Only TJYS 2 lists whose XSQYIDS comma
                    // list contains the region remain, so TJYS 0 and 1 lists drop out. An empty
                    // region adds no filter; a null one throws on Equals.
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJFL where XLXSBJFL_BJFLID='{0}' and XLXSBJFL_MXBH='JGB' and ',' || rtrim(XLXSBJFL_JGBTJYSS) || ',' like '%,2,%'", sBJFLIDSafe)))
                    {
                        if (!sXSQYID.Equals(""))
                        { SQL.Add(" and ','|| rtrim(XLXSJGB_XSQYIDS) ||',' like :pXSQYID and  XLXSJGB_TJYS='2' ");SQL.ParamByName("pXSQYID").Value = "%," + sXSQYID + ",%"; }
                    }
                    // Newest lists come first: band starts descending, then start date, end date
                    // (blank read as 9999-12-31) and id, all descending.
                    SQL.Add(" order by ");
                    if (!sBJFLBJCLIDS.Equals(""))
                    {
                        Int32 k = 0;
                        foreach (string sTemp in sBJFLBJCLIDS.Split(','))
                        {
                            string sBJCLID = sTemp;
                            string sTemp_A = "A" + k.ToString().Trim();
                            SQL.Add(sTemp_A + ".XLXSJGBCLHQFD_HSJGS desc,");
                            k = k + 1;
                        }
                    }
                    SQL.Add(" XLXSJGB_YXQS desc,ISNULL(XLXSJGB_YXQZ,'9999-12-31') desc, XLXSJGB_JGBID desc");
                    dsTemp = DBERP.OpenDataSet(SQL);
                    for (Int32 i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                    {
                        string sTemp_JGBID = dsTemp.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                        string sTemp_YXQS = dsTemp.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                        string sTemp_YXQZ = dsTemp.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                        string sTemp_JGBMC = dsTemp.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                        // Blank dates show as "--", and others go through
                        // CMISproConvert.ConvertDate. Example: list J1 named N with no dates gives
                        // "J1|--至--|N"; without a name the last part is dropped.
                        if (sTemp_YXQS.Equals("")) sTemp_YXQS = "--"; else sTemp_YXQS = CMISproConvert.ConvertDate(sTemp_YXQS);
                        if (sTemp_YXQZ.Equals("")) sTemp_YXQZ = "--"; else sTemp_YXQZ = CMISproConvert.ConvertDate(sTemp_YXQZ);
                        if (sTemp_JGBMC.Equals(""))
                        {
                            dicJGBINFOTemp[sTemp_JGBID] = sTemp_JGBID + "|" + sTemp_YXQS + "至" + sTemp_YXQZ;
                        }
                        else
                            dicJGBINFOTemp[sTemp_JGBID] = sTemp_JGBID + "|" + sTemp_YXQS + "至" + sTemp_YXQZ + "|" + sTemp_JGBMC;
                    }
                }
            }
            // An empty dictionary is returned when nothing matches. Keys are trimmed list ids, and
            // the value format depends on the branch taken.
            return dicJGBINFOTemp;
        }

        #region
        /// <summary>
        /// 根据整数大小来补足小数位数,不要小数点
        /// </summary>
        /// <param name="s">数字</param>
        /// <param name="x">补足后的小数位数</param>
        /// <returns></returns>
        public static string strPadRight(string s, int x)
        {
            // Example: ("12.5", 3) gives "12.500" and ("12", 2) gives "12.00". ("12.3456", 2)
            // stays "12.3456", because PadRight never shortens a string.
            string szResult = s;
            // Only a string with exactly one dot is padded in place; a string with no dot, or with
            // more than one, gets a new "." and x zeros appended.
            if (szResult.Split('.').Length == 2)
            {
                szResult = szResult.Split('.')[0] + "." + szResult.Split('.')[1].PadRight(x, '0');
            }
            else
            {
                // With x of 0 or less, a dotless input comes back unchanged; in the dotted branch
                // a negative x makes PadRight throw.
                string sm = "0";
                if (x > 0)
                {
                    // Padding "0" to width x gives exactly x zeros for any x of 1 or more.
                    sm = sm.PadRight(x, '0');
                    szResult = szResult + "." + sm;
                }
            }
            return szResult;
        }

        /// <summary>
        /// 根据价格表及线缆型号、规格、包装、电压等级查询价格表明细的价格数据
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <param name="sJGBID"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <param name="sDYDJID"></param>
        /// <param name="dicTmpBJCP"></param>
        public static void GetXLXSJGBMX_YS3(TDatabase dberp, SqlBuilder SQL, string sJGBID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, ref Dictionary<string, string> dicTmpBJCP)
        {

            // The caller's dictionary and SqlBuilder are both cleared first, so their earlier
            // content is discarded, and no matching row leaves the dictionary empty.
            dicTmpBJCP.Clear();
            SQL.Clear();
            SQL.Add("select XLXSJGBMX_XH,XLXSJGBMX_HSJJ,XLXSJGBMX_WSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_HSJJM,XLXSJGBMX_WSJJM,XLXSJGBMX_HSBJM,XLXSJGBMX_WSBJM, ");
            // SYJGBXH falls back to the row's own XH when SYXH is 0.
            SQL.Add(" case when XLXSJGBMX_SYXH=0 then XLXSJGBMX_XH else XLXSJGBMX_SYXH end as SYJGBXH,XLXSJGBMX_YSJDZ,XLXSJGBMX_CLCBYSJDZ ");
            SQL.Add("from XLXSJGBMX ");
            SQL.Add("where  XLXSJGBMX_JGBID = :pJGBID");
            SQL.Add(" and XLXSJGBMX_XLXHID=:pXLXHID and XLXSJGBMX_XLGGID=:pXLGGID and XLXSJGBMX_XLBZID=:pXLBZID and XLXSJGBMX_DYDJID=:pDYDJID");
            // Rows come sorted by XH and only the first is read, so with several matches the
            // lowest XH wins.
            SQL.Add(" order by XLXSJGBMX_XH");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pXLXHID").Value = sXLXHID;
            SQL.ParamByName("pXLGGID").Value = sXLGGID;
            SQL.ParamByName("pXLBZID").Value = sXLBZID;
            SQL.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet dsTemp = dberp.OpenDataSet(SQL);
            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                // JGBXH3 holds the row's XH and JGBXH1 its SYJGBXH. All values are trimmed
                // strings, and a database null becomes an empty string through ToString.
                dicTmpBJCP.Add("JGBXH3", dsTemp.Tables[0].Rows[0]["XLXSJGBMX_XH"].ToString().Trim());
                dicTmpBJCP.Add("JGBXH1", dsTemp.Tables[0].Rows[0]["SYJGBXH"].ToString().Trim());
                dicTmpBJCP.Add("YSJDZ", dsTemp.Tables[0].Rows[0]["XLXSJGBMX_YSJDZ"].ToString().Trim());
                dicTmpBJCP.Add("CLCBYSJDZ", dsTemp.Tables[0].Rows[0]["XLXSJGBMX_CLCBYSJDZ"].ToString().Trim());
                dicTmpBJCP.Add("HSJJ", dsTemp.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim());
                dicTmpBJCP.Add("WSJJ", dsTemp.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim());
                dicTmpBJCP.Add("HSBJ", dsTemp.Tables[0].Rows[0]["XLXSJGBMX_HSBJ"].ToString().Trim());
                dicTmpBJCP.Add("WSBJ", dsTemp.Tables[0].Rows[0]["XLXSJGBMX_WSBJ"].ToString().Trim());
                dicTmpBJCP.Add("HSJJM", dsTemp.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim());
                dicTmpBJCP.Add("WSJJM", dsTemp.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim());
                dicTmpBJCP.Add("HSBJM", dsTemp.Tables[0].Rows[0]["XLXSJGBMX_HSBJM"].ToString().Trim());
                dicTmpBJCP.Add("WSBJM", dsTemp.Tables[0].Rows[0]["XLXSJGBMX_WSBJM"].ToString().Trim());

            }
        }
        #endregion
    }
}
