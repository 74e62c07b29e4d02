/*
 * Builds price-factor dictionaries (factor id → value) for a quote line, one method per ERP table:
 * XLXSBJDYZZH and XLXSBJDYZZ4 to XLXSBJDYZZ8. Each table is joined to XLXSTZYZ, limited to rows
 * with MXBH 'BJD', and limited to factors that XLXSBJFLYZ links to scheme sBJFLID. Each method
 * reads the session tax option BJU055, and for rows whose JJFS is "JJ" it may multiply by GetHSBL
 * and then remove tax. The methods that compute a PX rank read rows ordered by PX and keep only
 * the first usable row per factor, so the more specific price rows are applied first. Results are
 * seeded from or padded with the keys of InitdicYZZ(sBJFLID, code), so the scheme's factors are
 * present even when no row matched.
 */
using System;
using System.Collections.Generic;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.ShareFiles.ERPtype;
using BraraRia.N_MISPRO.Common;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_MISPRO.DataAccess;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        /// <summary>
        /// 读取【进销项税额】价格政策
        /// </summary>
        /// <param name="sBJFLID">报价方案id</param>
        /// <param name="sXLXHID">系列系号ID</param>
        /// <param name="sDYDJID">地域等级ID</param>
        /// <param name="sXLYSID">色标颜色ID</param>
        /// <param name="fZXJM">中心距II</param>
        /// <param name="fBJSL">表格上用户输入的 数量项形成的（某个商品被选择后的） 和( 即预先同一个商品类型的下的 那些数量框中的值都读出来后相加( 若是非数值类型 那么读为空) )</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZH(string sBJFLID, string sXLXHID, string sDYDJID, string sXLYSID, double fZXJM, double fBJSL, string sBJDJLDW, string sBJU003, string sBJDID)
        {
            // sJSDW decides how values are stored: only "M", "Km" or a key of dicLenJLDWTD gets a
            // per-unit value, and any other unit stores 0 for the factor.
            string sJSDW = GetsJSDW(sBJDJLDW, sBJU003);
            Dictionary<string, double> dicLenJLDWTD = GetLenJLDWTD();
            Dictionary<string, double> dic = new Dictionary<string, double>();
            double fHSL = 1;
            // The initial 1 is always overwritten here; fHSL becomes the multiplier in fYZZ /
            // fBJSL * fHSL below.
            fHSL = GetJLDWHSBL_SL(sJSDW, sBJU003);

            // A color id may arrive as "a|b", and only the part before the first '|' is compared
            // with the rows, so "12|x" is matched as "12".
            if (sXLYSID.Contains("|"))
                sXLYSID = sXLYSID.Split('|')[0];

            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dbERP);

            // A zero quantity skips the query and avoids dividing by zero below; the result then
            // holds only the InitdicYZZ "H" keys, each set to 0.
            if (fBJSL != 0)
            {
                sql.Clear();
                sql.Add("select XLXSBJDYZZH_YZZ,XLXSBJDYZZH_YZID,XLXSBJDYZZH_XLXHID,XLXSBJDYZZH_DYDJID,XLXSBJDYZZH_XLYSID,XLXSTZYZ_JJFS, ");
                // PX ranks a row by specificity: 1 means both region grade and color are set, 2
                // grade only, 3 color only, and 4 neither. isnull maps NULL to ' ', so NULL and
                // blank count the same.
                sql.Add("case  WHEN isnull(XLXSBJDYZZH_DYDJID, ' ') <> ' ' and isnull(XLXSBJDYZZH_XLYSID,' ') <> ' ' then 1 ");
                sql.Add("      WHEN isnull(XLXSBJDYZZH_DYDJID, ' ') <> ' ' and isnull(XLXSBJDYZZH_XLYSID,' ') = ' ' then 2 ");
                sql.Add("      WHEN isnull(XLXSBJDYZZH_DYDJID, ' ') = ' ' and isnull(XLXSBJDYZZH_XLYSID,' ') <> ' ' then 3 ");
                sql.Add("      WHEN isnull(XLXSBJDYZZH_DYDJID, ' ') = ' ' and isnull(XLXSBJDYZZH_XLYSID,' ') = ' ' then 4 end as PX");
                sql.Add(" from XLXSBJDYZZH,XLXSTZYZ");
                sql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZH_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZH_YZID and XLXSTZYZ_MXBH='BJD'");
                sql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
                sql.Add("   and XLXSBJDYZZH_XLXHID=:pXLXHID ");
                // Center distance band: the lower bound is inclusive, the upper bound is
                // inclusive, and an upper bound of 0 means there is no upper limit.
                sql.Add("   and XLXSBJDYZZH_ZXJMXX<=:pZXJM and ((XLXSBJDYZZH_ZXJMSX<>0 and XLXSBJDYZZH_ZXJMSX>=:pZXJM) or XLXSBJDYZZH_ZXJMSX=0)");
                // Quantity band: the lower bound is inclusive and the upper bound is exclusive,
                // with 0 meaning open. With bands 0–100 and 100–0, a quantity of 100 falls only
                // into the second band.
                sql.Add("   and XLXSBJDYZZH_BJSLXX<=:pBJSL and ((XLXSBJDYZZH_BJSLSX<>0 and XLXSBJDYZZH_BJSLSX>:pBJSL) or XLXSBJDYZZH_BJSLSX=0)");
                // Rows come by PX and then factor id, and the loop only adds keys that are absent,
                // so the first usable row in rank order wins for each factor.
                sql.Add(" order by PX,XLXSBJDYZZH_YZID");
                // Only the scheme id is trimmed; the other ids are bound exactly as passed.
                sql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
                sql.ParamByName("pXLXHID").Value = sXLXHID;
                sql.ParamByName("pZXJM").Value = fZXJM;
                sql.ParamByName("pBJSL").Value = fBJSL;
                var ds = dbERP.OpenDataSet(sql);
                var session = CMISproSessionManager.GetCurrentSession();//税率
                // BJU055 holds a percent, so "13" gives 0.13 and an empty option gives 0. A
                // non-numeric option makes double.Parse throw.
                double nssl = String.IsNullOrEmpty(session.GetOption(100860000, "BJU055")) ? 0 : double.Parse(session.GetOption(100860000, "BJU055")) / 100;
                bool flag = nssl == 0;//是否纯销售
                // Tax is removed only when the quote is not cost-included (IsCostIncluded false)
                // and the rate is nonzero.
                bool flag2 = IsCostIncluded(sBJDID);//是否含税报价
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    double fYZZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSBJDYZZH_YZZ"].ToString());
                    // For "JJ" rows the value is divided by (1 + rate) and rounded to 6 decimals:
                    // 113 at 13% gives 100. Rows of other kinds keep the stored value.
                    if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                    {
                        if (!flag2)
                        {
                            if (!flag)
                            {
                                fYZZ = NumberUtils.RoundX(fYZZ / (1 + nssl), 6);
                            }
                        }
                    }
                    // A PX 1 row counts only if both grade and color equal the caller's. A
                    // non-matching row leaves the factor free, so a PX 2–4 row can still fill it
                    // later.
                    if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("1"))
                    {
                        if (ds.Tables[0].Rows[i]["XLXSBJDYZZH_DYDJID"].ToString().Trim().Equals(sDYDJID) && ds.Tables[0].Rows[i]["XLXSBJDYZZH_XLYSID"].ToString().Trim().Equals(sXLYSID))
                        {
                            if (!dic.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZH_YZID"].ToString().Trim()))
                            {
                                // The stored value is per unit: 500 / 1000 × 1 gives 0.5. For a
                                // non-length unit the factor still gets a key with 0, and that key
                                // blocks every later row for the same factor.
                                if (sJSDW.Equals("M") || sJSDW.Equals("Km") || dicLenJLDWTD.ContainsKey(sJSDW))
                                    dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZH_YZID"].ToString().Trim(), NumberUtils.RoundX(fYZZ / fBJSL * fHSL, 6));
                                else
                                    dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZH_YZID"].ToString().Trim(), 0);
                            }
                        }
                    }
                    // PX 2 rows carry only a region grade, so color is not compared.
                    if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("2"))
                    {
                        if (ds.Tables[0].Rows[i]["XLXSBJDYZZH_DYDJID"].ToString().Trim().Equals(sDYDJID))
                        {
                            if (!dic.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZH_YZID"].ToString().Trim()))
                            {
                                if (sJSDW.Equals("M") || sJSDW.Equals("Km") || dicLenJLDWTD.ContainsKey(sJSDW))
                                    dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZH_YZID"].ToString().Trim(), NumberUtils.RoundX(fYZZ / fBJSL * fHSL, 6));
                                else
                                    dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZH_YZID"].ToString().Trim(), 0);
                            }
                        }
                    }
                    // PX 3 rows carry only a color, so region grade is not compared.
                    if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("3"))
                    {
                        if (ds.Tables[0].Rows[i]["XLXSBJDYZZH_XLYSID"].ToString().Trim().Equals(sXLYSID))
                        {
                            if (!dic.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZH_YZID"].ToString().Trim()))
                            {
                                if (sJSDW.Equals("M") || sJSDW.Equals("Km") || dicLenJLDWTD.ContainsKey(sJSDW))
                                    dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZH_YZID"].ToString().Trim(), NumberUtils.RoundX(fYZZ / fBJSL * fHSL, 6));
                                else
                                    dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZH_YZID"].ToString().Trim(), 0);
                            }
                        }
                    }
                    // PX 4 rows are generic and apply to any factor that no earlier row has
                    // filled.
                    if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("4"))
                    {
                        if (!dic.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZH_YZID"].ToString().Trim()))
                        {
                            if (sJSDW.Equals("M") || sJSDW.Equals("Km") || dicLenJLDWTD.ContainsKey(sJSDW))
                                dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZH_YZID"].ToString().Trim(), NumberUtils.RoundX(fYZZ / fBJSL * fHSL, 6));
                            else
                                dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZH_YZID"].ToString().Trim(), 0);
                        }
                    }
                }
            }

            // Factors that InitdicYZZ lists for code "H" and that no row filled are added with 0;
            // factors already filled keep their values.
            foreach (var strYZID in InitdicYZZ(sBJFLID, "H").Keys)
            {
                if (!dic.ContainsKey(strYZID))
                {
                    dic.Add(strYZID, 0);
                }
            }
            return dic;
        }

        /// <summary>
        /// 读取【辅料4】价格政策
        /// </summary>
        /// <param name="sBJFLID">报价方案id</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZ4(string sBJFLID, string sXLXHID, string sBJDJLDW, string sBJU003, string sXLGGID, string sXLBZID, string sDYDJID, string sBJDID)
        {

            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dbERP);

            // There is no PX rank and no range filter: rows are chosen only by scheme and series
            // id.
            sql.Add("select XLXSBJDYZZ4_YZZ,XLXSBJDYZZ4_YZID,XLXSTZYZ_JJFS from XLXSBJDYZZ4,XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZ4_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZ4_YZID and XLXSTZYZ_MXBH='BJD'");
            sql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            sql.Add("   and XLXSBJDYZZ4_XLXHID =:pXLXHID  ");
            sql.Add(" order by XLXSBJDYZZ4_YZID");
            sql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            var ds = dbERP.OpenDataSet(sql);

            // The dictionary starts as InitdicYZZ(sBJFLID, "4"), and query values overwrite those
            // entries.
            Dictionary<string, double> dic = InitdicYZZ(sBJFLID, "4");

            var session = CMISproSessionManager.GetCurrentSession();//税率
            double nssl = String.IsNullOrEmpty(session.GetOption(100860000, "BJU055")) ? 0 : double.Parse(session.GetOption(100860000, "BJU055")) / 100;
            bool flag = nssl == 0;//是否纯销售
            bool flag2 = IsCostIncluded(sBJDID);//是否含税报价
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                double fYZZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSBJDYZZ4_YZZ"].ToString());
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                {
                    // The GetHSBL factor is applied before tax removal, so the 6-decimal rounding
                    // acts on the converted value.
                    fYZZ *= GetHSBL(sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);

                    if (!flag2)
                    {
                        if (!flag)
                        {
                            fYZZ = NumberUtils.RoundX(fYZZ / (1 + nssl), 6);
                        }
                    }
                }
                // Unlike the PX methods, a later row for the same factor overwrites an earlier
                // one, so the last row read wins.
                if (!dic.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZ4_YZID"].ToString().Trim()))
                {
                    dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZ4_YZID"].ToString().Trim(), fYZZ);
                }
                else
                {
                    dic[ds.Tables[0].Rows[i]["XLXSBJDYZZ4_YZID"].ToString().Trim()] = fYZZ;
                }
            }

            return dic;
        }

        /// <summary>
        /// 读取【辅料5】价格政策
        /// </summary>
        /// <param name="sBJFLID">报价方案id</param>
        /// <param name="sXSQYID">销售区域id</param>
        /// <param name="fZXJM">中心距II</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZ5(string sBJFLID, string sXSQYID, string sXLXHID, string sXLBZID, string sDYDJID, double fZXJM, string sBJDJLDW, string sBJU003, string sXLGGID, string sBJDID)
        {
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dbERP);

            Dictionary<string, double> dic = new Dictionary<string, double>();
            sql.Clear();
            sql.Add("select XLXSBJDYZZ5_YZZ,XLXSBJDYZZ5_YZID,XLXSTZYZ_JJFS, ");
            // PX ranks rows by whether sales region and package id are set. The columns are
            // compared with ' ' without isnull, so a row with NULL in either column gets a NULL
            // PX, reads as "", and matches none of the branches below.
            sql.Add("case  WHEN XLXSBJDYZZ5_XSQYID<>' ' and XLXSBJDYZZ5_XLBZID<>' ' then 1 ");
            sql.Add("      WHEN XLXSBJDYZZ5_XSQYID<>' ' and XLXSBJDYZZ5_XLBZID=' ' then 2 ");
            sql.Add("      WHEN XLXSBJDYZZ5_XSQYID=' ' and XLXSBJDYZZ5_XLBZID<>' ' then 3 ");
            sql.Add("      WHEN XLXSBJDYZZ5_XSQYID=' ' and XLXSBJDYZZ5_XLBZID=' ' then 4 ");
            sql.Add("      END AS PX,XLXSBJDYZZ5_XSQYID,XLXSBJDYZZ5_XLBZID ");
            sql.Add("      from XLXSBJDYZZ5,XLXSTZYZ ");
            sql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZ5_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZ5_YZID and XLXSTZYZ_MXBH='BJD'");
            sql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            // Series and region grade must match exactly in SQL, so the grade plays no part in the
            // ranking.
            sql.Add("   and XLXSBJDYZZ5_XLXHID=:pXLXHID and XLXSBJDYZZ5_DYDJID=:pDYDJID");
            // Same center-distance rule as GetBJDYZZH: both bounds are inclusive, and an upper
            // bound of 0 means unbounded.
            sql.Add("   and XLXSBJDYZZ5_ZXJMXX<=:pZXJM and ((XLXSBJDYZZ5_ZXJMSX<>0 and XLXSBJDYZZ5_ZXJMSX>=:pZXJM) or XLXSBJDYZZ5_ZXJMSX=0)");
            sql.Add(" order by PX,XLXSBJDYZZ5_YZID ");
            sql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;
            sql.ParamByName("pZXJM").Value = fZXJM;
            var ds = dbERP.OpenDataSet(sql);

            var session = CMISproSessionManager.GetCurrentSession();//税率
            double nssl = String.IsNullOrEmpty(session.GetOption(100860000, "BJU055")) ? 0 : double.Parse(session.GetOption(100860000, "BJU055")) / 100;
            bool flag = nssl == 0;//是否纯销售
            bool flag2 = IsCostIncluded(sBJDID);//是否含税报价

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                double fYZZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSBJDYZZ5_YZZ"].ToString());
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                {
                    // GetHSBL gets the same arguments on every "JJ" row, so each such row is
                    // scaled by the same ratio.
                    fYZZ *= GetHSBL(sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);

                    if (!flag2)
                    {
                        if (!flag)
                        {
                            fYZZ = NumberUtils.RoundX(fYZZ / (1 + nssl), 6);
                        }
                    }
                }

                // Same first-wins rule: rows come by PX, and a key once added is never replaced.
                if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("1"))
                {
                    // PX 1 needs both the sales region and the package id to match the caller's
                    // values.
                    if (ds.Tables[0].Rows[i]["XLXSBJDYZZ5_XSQYID"].ToString().Trim().Equals(sXSQYID) && ds.Tables[0].Rows[i]["XLXSBJDYZZ5_XLBZID"].ToString().Trim().Equals(sXLBZID))
                    {
                        if (!dic.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZ5_YZID"].ToString().Trim()))
                        {
                            dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZ5_YZID"].ToString().Trim(), fYZZ);
                        }
                    }
                }
                if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("2"))
                {
                    // PX 2 compares only the sales region.
                    if (ds.Tables[0].Rows[i]["XLXSBJDYZZ5_XSQYID"].ToString().Trim().Equals(sXSQYID))
                    {
                        if (!dic.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZ5_YZID"].ToString().Trim()))
                        {
                            dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZ5_YZID"].ToString().Trim(), fYZZ);
                        }
                    }
                }
                if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("3"))
                {
                    // PX 3 compares only the package id.
                    if (ds.Tables[0].Rows[i]["XLXSBJDYZZ5_XLBZID"].ToString().Trim().Equals(sXLBZID))
                    {
                        if (!dic.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZ5_YZID"].ToString().Trim()))
                        {
                            dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZ5_YZID"].ToString().Trim(), fYZZ);
                        }
                    }
                }
                if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("4"))
                {
                    if (!dic.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZ5_YZID"].ToString().Trim()))
                    {
                        dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZ5_YZID"].ToString().Trim(), fYZZ);
                    }
                }
            }

            // Factors that InitdicYZZ lists for code "5" and that no row filled are added with 0.
            Dictionary<string, double> dic5 = InitdicYZZ(sBJFLID, "5");

            foreach (string strYZID in dic5.Keys)
            {
                if (!dic.ContainsKey(strYZID))
                {
                    dic.Add(strYZID, 0);
                }
            }

            return dic;
        }

        /// <summary>
        /// 读取【辅料6】价格政策
        /// </summary>
        /// <param name="sBJFLID">报价方案id</param>
        /// <param name="fBJSL">报价数量</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZ6(string sBJFLID, double fBJSL, string sBJDJLDW, string sBJU003, string sBJDID)
        {
            string sJSDW = GetsJSDW(sBJDJLDW, sBJU003);
            Dictionary<string, double> dicLenJLDWTD = GetLenJLDWTD();

            // The dictionary is seeded from InitdicYZZ(sBJFLID, "6"), and the loop overwrites or
            // extends it.
            Dictionary<string, double> dic = InitdicYZZ(sBJFLID, "6");

            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dbERP);

            sql.Add("select XLXSBJDYZZ6_YZZ,XLXSBJDYZZ6_YZID,XLXSTZYZ_JJFS from XLXSBJDYZZ6,XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZ6_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZ6_YZID and XLXSTZYZ_MXBH='BJD'");
            sql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            // Rows are filtered only by scheme and quantity band. The band's upper bound is
            // exclusive, and 0 means open.
            sql.Add("   and XLXSBJDYZZ6_BJSLXX<=:pBJSL and ((XLXSBJDYZZ6_BJSLSX<>0 and XLXSBJDYZZ6_BJSLSX>:pBJSL) or XLXSBJDYZZ6_BJSLSX=0)");
            sql.Add(" order by XLXSBJDYZZ6_YZID");
            sql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            sql.ParamByName("pBJSL").Value = fBJSL;
            var ds = dbERP.OpenDataSet(sql);

            var session = CMISproSessionManager.GetCurrentSession();//税率
            double nssl = String.IsNullOrEmpty(session.GetOption(100860000, "BJU055")) ? 0 : double.Parse(session.GetOption(100860000, "BJU055")) / 100;
            bool flag = nssl == 0;//是否纯销售
            bool flag2 = IsCostIncluded(sBJDID);//是否含税报价

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                double fYZZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSBJDYZZ6_YZZ"].ToString());

                // Tax removal here has no GetHSBL step: only division by (1 + rate) when the quote
                // is not cost-included and the rate is nonzero.
                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                {
                    if (!flag2)
                    {
                        if (!flag)
                        {
                            fYZZ = NumberUtils.RoundX(fYZZ / (1 + nssl), 6);
                        }
                    }
                }

                // A zero quantity skips every row to avoid dividing by zero, so the seed from
                // InitdicYZZ is returned unchanged even though the query still runs.
                if (!(fBJSL == 0))
                {

                    if (!dic.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZ6_YZID"].ToString().Trim()))
                    {
                        // The value is fYZZ × 100 / fBJSL and is not rounded: 2 × 100 / 400 gives
                        // 0.5. A factor not yet in the seed gets 0 for non-length units.
                        if (sJSDW.Equals("M") || sJSDW.Equals("Km") || dicLenJLDWTD.ContainsKey(sJSDW))
                            dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZ6_YZID"].ToString().Trim(), fYZZ * 100 / fBJSL);
                        else
                            dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZ6_YZID"].ToString().Trim(), 0);
                    }
                    else
                    {
                        // For non-length units an existing seed entry is left as it was, not set
                        // to 0.
                        if (sJSDW.Equals("M") || sJSDW.Equals("Km") || dicLenJLDWTD.ContainsKey(sJSDW))
                            dic[ds.Tables[0].Rows[i]["XLXSBJDYZZ6_YZID"].ToString().Trim()] = fYZZ * 100 / fBJSL;
                    }
                }
            }

            return dic;
        }

        /// <summary>
        /// 读取【辅料7】价格政策
        /// </summary>
        /// <param name="sBJFLID">报价方案id</param>
        /// <param name="sXLXHID">系列系号id</param>
        /// <param name="sDYDJID">地域等级id</param>
        /// <param name="sXXJGID">新效技改id</param>
        /// <param name="fZXJM">中心距II</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZ7(string sBJFLID, string sXLXHID, string sDYDJID, string sXXJGID, double fZXJM, string sBJDJLDW, string sBJU003, string sXLGGID, string sXLBZID, string sBJDID)
        {
            Dictionary<string, double> dic = new Dictionary<string, double>();
            dic.Clear();

            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dbERP);

            sql.Add("select XLXSBJDYZZ7_YZZ,XLXSBJDYZZ7_YZID,XLXSTZYZ_JJFS, ");
            // PX ranks rows by whether region grade and XXJGID are set. As in GetBJDYZZ5, there is
            // no isnull, so a NULL column leaves the row unranked and it is ignored.
            sql.Add(" case  WHEN XLXSBJDYZZ7_DYDJID<>' ' and XLXSBJDYZZ7_XXJGID<>' ' then 1 ");
            sql.Add("   WHEN XLXSBJDYZZ7_DYDJID<>' ' and XLXSBJDYZZ7_XXJGID=' ' then 2 ");
            sql.Add("   WHEN XLXSBJDYZZ7_DYDJID=' ' and XLXSBJDYZZ7_XXJGID<>' ' then 3 ");
            sql.Add("   WHEN XLXSBJDYZZ7_DYDJID=' ' and XLXSBJDYZZ7_XXJGID=' ' then 4 ");
            sql.Add("   END AS PX,XLXSBJDYZZ7_DYDJID,XLXSBJDYZZ7_XXJGID ");
            sql.Add("   from XLXSBJDYZZ7,XLXSTZYZ ");
            sql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZ7_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZ7_YZID and XLXSTZYZ_MXBH='BJD'");
            sql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            // The region grade is not filtered in SQL; the loop compares it per PX rank.
            sql.Add("   and XLXSBJDYZZ7_XLXHID=:pXLXHID ");
            // Center distance band with both bounds inclusive; an upper bound of 0 means
            // unbounded.
            sql.Add("   and XLXSBJDYZZ7_ZXJMXX<=:pZXJM and ((XLXSBJDYZZ7_ZXJMSX<>0 and XLXSBJDYZZ7_ZXJMSX>=:pZXJM) or XLXSBJDYZZ7_ZXJMSX=0)");
            sql.Add(" order by PX,XLXSBJDYZZ7_YZID");
            sql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pZXJM").Value = fZXJM;
            var ds = dbERP.OpenDataSet(sql);

            var session = CMISproSessionManager.GetCurrentSession();//税率
            double nssl = String.IsNullOrEmpty(session.GetOption(100860000, "BJU055")) ? 0 : double.Parse(session.GetOption(100860000, "BJU055")) / 100;
            bool flag = nssl == 0;//是否纯销售
            bool flag2 = IsCostIncluded(sBJDID);//是否含税报价

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                double fYZZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSBJDYZZ7_YZZ"].ToString());

                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                {
                    fYZZ *= GetHSBL(sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);

                    if (!flag2)
                    {
                        if (!flag)
                        {
                            fYZZ = NumberUtils.RoundX(fYZZ / (1 + nssl), 6);
                        }
                    }
                }

                if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("1"))
                {
                    // PX 1 needs both the region grade and XXJGID to equal the caller's; otherwise
                    // a lower rank may fill the factor.
                    if (ds.Tables[0].Rows[i]["XLXSBJDYZZ7_DYDJID"].ToString().Trim().Equals(sDYDJID) && ds.Tables[0].Rows[i]["XLXSBJDYZZ7_XXJGID"].ToString().Trim().Equals(sXXJGID))
                    {
                        if (!dic.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZ7_YZID"].ToString().Trim()))
                        {
                            dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZ7_YZID"].ToString().Trim(), fYZZ);
                        }
                    }
                }
                if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("2"))
                {
                    // PX 2 compares only the region grade.
                    if (ds.Tables[0].Rows[i]["XLXSBJDYZZ7_DYDJID"].ToString().Trim().Equals(sDYDJID))
                    {
                        if (!dic.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZ7_YZID"].ToString().Trim()))
                        {
                            dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZ7_YZID"].ToString().Trim(), fYZZ);
                        }
                    }
                }
                if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("3"))
                {
                    // PX 3 compares only XXJGID.
                    if (ds.Tables[0].Rows[i]["XLXSBJDYZZ7_XXJGID"].ToString().Trim().Equals(sXXJGID))
                    {
                        if (!dic.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZ7_YZID"].ToString().Trim()))
                        {
                            dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZ7_YZID"].ToString().Trim(), fYZZ);
                        }
                    }
                }
                if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("4"))
                {
                    // PX 4 rows apply to any factor that is still missing.
                    if (!dic.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZ7_YZID"].ToString().Trim()))
                    {
                        dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZ7_YZID"].ToString().Trim(), fYZZ);
                    }
                }
            }

            // Factors that InitdicYZZ lists for code "7" and that no row filled are added with 0,
            // so callers can index every listed factor.
            Dictionary<string, double> dic7 = InitdicYZZ(sBJFLID, "7");

            foreach (string strYZID in dic7.Keys)
            {
                if (!dic.ContainsKey(strYZID))
                {
                    dic.Add(strYZID, 0);
                }
            }

            return dic;
        }

        /// <summary>
        /// 读取【辅料8】价格政策
        /// </summary>
        /// <param name="sBJFLID">报价方案id</param>
        /// <param name="sFKQXNR">防开侵犯10回id</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZ8(string sBJFLID, string sFKQXNR, string sBJDJLDW, string sBJU003, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sBJDID)
        {

            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dbERP);

            sql.Add("select XLXSBJDYZZ8_YZZ,XLXSBJDYZZ8_YZID,XLXSTZYZ_JJFS from XLXSBJDYZZ8,XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZ8_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZ8_YZID and XLXSTZYZ_MXBH='BJD'");
            sql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            // Rows are chosen by scheme and an exact match on sFKQXNR; there is no rank and no
            // range.
            sql.Add("   and XLXSBJDYZZ8_FKQXNR =:pFKQXNR  ");
            sql.Add(" order by XLXSBJDYZZ8_YZID");
            sql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            sql.ParamByName("pFKQXNR").Value = sFKQXNR;
            var ds = dbERP.OpenDataSet(sql);

            // The dictionary is seeded from InitdicYZZ(sBJFLID, "8"), so factors that no row
            // matched keep their seed values.
            Dictionary<string, double> dic = InitdicYZZ(sBJFLID, "8");

            var session = CMISproSessionManager.GetCurrentSession();//税率
            double nssl = String.IsNullOrEmpty(session.GetOption(100860000, "BJU055")) ? 0 : double.Parse(session.GetOption(100860000, "BJU055")) / 100;
            bool flag = nssl == 0;//是否纯销售
            bool flag2 = IsCostIncluded(sBJDID);//是否含税报价

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {

                double fYZZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSBJDYZZ8_YZZ"].ToString());

                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                {
                    // The value is scaled by GetHSBL before the optional tax removal, as in
                    // GetBJDYZZ4 and GetBJDYZZ7.
                    fYZZ *= GetHSBL(sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);

                    if (!flag2)
                    {
                        if (!flag)
                        {
                            fYZZ = NumberUtils.RoundX(fYZZ / (1 + nssl), 6);
                        }
                    }
                }

                // A later row for the same factor overwrites the earlier one, so the last row read
                // wins.
                if (!dic.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZ8_YZID"].ToString().Trim()))
                {
                    dic.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZ8_YZID"].ToString().Trim(), fYZZ);
                }
                else
                {
                    dic[ds.Tables[0].Rows[i]["XLXSBJDYZZ8_YZID"].ToString().Trim()] = fYZZ;
                }
            }

            return dic;
        }


    }
}
