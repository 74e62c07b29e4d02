/*
 * Computes material cost totals for one product row of XLXSCLQD, keyed by XLXHID, XLGGID, XLBZID
 * and DYDJ, and turns them into rounded string outputs. GetFromJGB_BJRHQ reads the price table's
 * TJYS from XLXSJGB, takes raw costs from GetCLCB_BJHQ and passes them through GetCPJJbyCLCB once
 * or, for type 2, twice. GetCLCB_BJDHQ builds its SQL at run time, summing
 * SL*(1+SHL/100)*CLJGBL*price over each material column in WS and HS variants, with prices taken
 * from a quote sheet either directly or as differences against another price table. Both methods
 * look up the DBERP database themselves and reuse one SqlBuilder per call, clearing it before each
 * statement.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        /// <summary>
        /// Fills the ref outputs for one product and price table sJGBID. If no XLXSJGB row exists
        /// or its TJYS is not 0, 1 or 2, sJJ and sCLCB come back as "0" and JgIsZero keeps the
        /// caller's value. sDYDJ must not be null, since Trim is called on it on the type 2 path.
        /// </summary>
        public static void GetFromJGB_BJRHQ(string sXLXHID, string sXLGGID, string sST, string sDYDJ, string sJGBID, string sJGCIDS, string sBJRQ, bool bHSBZ, string sBJU002, string sBJFLID, string sJGBJLDW,string sBJU003, ref string sCPJJ,ref string sJJ, ref string sCLCB, ref bool JgIsZero)
        {
            TDatabase pDBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder pSQLERP = new SqlBuilder(pDBERP);

            // dblHSBJJ becomes sCLCB, dblBJJ becomes sJJ and dblCPJJ becomes sCPJJ; all three stay
            // 0 when neither branch below runs.
            double dblHSBJJ = 0;
            double dblBJJ = 0;
            double dblCPJJ = 0;

            // iZSXS is the digit count handed to NumberUtils.RoundX: 5 when sBJU002 is null or
            // empty, otherwise its integer value clamped to 0..8, so "12" gives 8 and "-3" gives
            // 0.
            int iZSXS = String.IsNullOrEmpty(sBJU002) ? 5 : CMISproConvert.StrToInt(sBJU002);
            if (iZSXS < 0)
                iZSXS = 0;
            else
            {
                if (iZSXS > 8)
                    iZSXS = 8;
            }

            pSQLERP.Clear();
            // Only the first matching row is examined. Its TJYS decides whether sJGBID's costs are
            // taken directly (0 or 1) or through one of the ids listed in its JGBIDS column (2).
            pSQLERP.Add("select XLXSJGB_TJYS,XLXSJGB_JGBIDS from XLXSJGB where XLXSJGB_MXBH='JGB' and XLXSJGB_JGBID=:pJGBID ");
            pSQLERP.ParamByName("pJGBID").Value = sJGBID;
            DataSet DSJGB = pDBERP.OpenDataSet(pSQLERP);
            if (DSJGB.Tables[0].Rows.Count > 0)
            {
                if (DSJGB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("0")
                    || DSJGB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("1"))
                {
                    // With bHSBZ set, both values take the CLCB entry; otherwise dblBJJ takes
                    // WSCLCB while dblHSBJJ still takes CLCB, so on this path sCLCB always carries
                    // CLCB. JgIsZero becomes true only when the returned entry equals exactly 1.
                    Dictionary<string, double> dic;
                    if (bHSBZ)// 含税标志
                    {
                        dic = GetCLCB_BJHQ(sBJFLID, sJGBID, sBJRQ, sXLXHID, sXLGGID, sST, sDYDJ, sJGBJLDW,  sBJU003);
                        dblBJJ = dic["CLCB"];
                        dblHSBJJ = dic["CLCB"];
                        JgIsZero = dic["JgIsZero"] == 1 ? true : false;
                    }
                    else
                    {
                        dic = GetCLCB_BJHQ(sBJFLID, sJGBID, sBJRQ, sXLXHID, sXLGGID, sST, sDYDJ, sJGBJLDW,  sBJU003);
                        dblBJJ = dic["WSCLCB"];
                        dblHSBJJ = dic["CLCB"];
                        JgIsZero = dic["JgIsZero"] == 1 ? true : false;
                    }
                    // Rounding comes before GetCPJJbyCLCB, so the derived price starts from the
                    // same rounded dblBJJ that is returned in sJJ.
                    dblHSBJJ = NumberUtils.RoundX(dblHSBJJ, iZSXS);//重量成本
                    dblBJJ = NumberUtils.RoundX(dblBJJ, iZSXS);//未税总成本
                    // sJGCIDS is passed only on this path; the type 2 path passes an empty string
                    // instead.
                    dblCPJJ = GetCPJJbyCLCB(dblBJJ, sJGBID, sJGCIDS, sXLXHID, sXLGGID, sST, sDYDJ);
                }
                else if (DSJGB.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("2"))
                {
                    // sJGBIDS is the candidate id list that CMISproDataBase.GetWhereEqual turns
                    // into the condition on XLXSJGBMX_JGBID.
                    string sJGBIDS = DSJGB.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();

                    pSQLERP.Clear();
                    pSQLERP.Add("select XLXSJGBMX_JGBID ");
                    pSQLERP.Add("from XLXSJGBMX ");
                    pSQLERP.Add("where " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBIDS));
                    // The DYDJ column is compared through isnull(...,' '), and a blank sDYDJ is
                    // sent as a single space, so a stored null matches an empty input.
                    pSQLERP.Add(" and XLXSJGBMX_XLXHID=:pXLXHID and XLXSJGBMX_XLGGID=:pXLGGID and XLXSJGBMX_XLBZID=:pXLBZID and isnull(XLXSJGBMX_DYDJID,' ')=:pDYDJID");
                    pSQLERP.Add(" order by XLXSJGBMX_JGBID");
                    pSQLERP.ParamByName("pXLXHID").Value = sXLXHID;
                    pSQLERP.ParamByName("pXLGGID").Value = sXLGGID;
                    pSQLERP.ParamByName("pXLBZID").Value = sST;
                    pSQLERP.ParamByName("pDYDJID").Value = sDYDJ.Trim().Equals("") ? " " : sDYDJ.Trim();
                    DataSet DSJGBMX = pDBERP.OpenDataSet(pSQLERP);
                    if (DSJGBMX.Tables[0].Rows.Count > 0)
                    {
                        // Ordering by JGBID means that when several listed ids cover this product,
                        // the first in sort order is used. With no match, all outputs stay 0.
                        string sJGBIDMX = DSJGBMX.Tables[0].Rows[0]["XLXSJGBMX_JGBID"].ToString().Trim();
                        double dblBJJMX = 0;
                        // Unlike the type 0/1 branch, without bHSBZ both dblBJJMX and dblHSBJJ
                        // take WSCLCB here, so on this path sCLCB carries WSCLCB.
                        Dictionary<string, double> dic;
                        if (bHSBZ)// 含税标志
                        {
                            dic = GetCLCB_BJHQ(sBJFLID, sJGBIDMX, sBJRQ, sXLXHID, sXLGGID, sST, sDYDJ, sJGBJLDW, sBJU003);

                            dblBJJMX = dic["CLCB"];
                            dblHSBJJ = dic["CLCB"];
                            JgIsZero = dic["JgIsZero"] == 1 ? true : false;
                        }
                        else
                        {
                            dic = GetCLCB_BJHQ(sBJFLID, sJGBIDMX, sBJRQ, sXLXHID, sXLGGID, sST, sDYDJ, sJGBJLDW,  sBJU003);


                            dblBJJMX = dic["WSCLCB"];
                            dblHSBJJ = dic["WSCLCB"];
                            JgIsZero = dic["JgIsZero"] == 1 ? true : false;
                        }
                        dblHSBJJ = NumberUtils.RoundX(dblHSBJJ, iZSXS);//重量成本
                        // GetCPJJbyCLCB runs twice. First the matched id sJGBIDMX turns the raw
                        // cost into dblBJJ, which is rounded. Then the outer sJGBID is applied to
                        // that rounded figure to get dblCPJJ. Both calls pass an empty string in
                        // place of sJGCIDS.
                        dblBJJ = GetCPJJbyCLCB(dblBJJMX, sJGBIDMX, "", sXLXHID, sXLGGID, sST, sDYDJ);
                        dblBJJ = NumberUtils.RoundX(dblBJJ, iZSXS);
                        dblCPJJ = GetCPJJbyCLCB(dblBJJ, sJGBID, "", sXLXHID, sXLGGID, sST, sDYDJ);

                    }
                }
            }
            // Only sCPJJ is rounded here, because dblCPJJ has not been rounded before; sJJ and
            // sCLCB were already rounded inside the branches. double.ToString uses the current
            // culture's number format.
            sCPJJ = NumberUtils.RoundX(dblCPJJ, iZSXS).ToString();
            sJJ = dblBJJ.ToString();
            sCLCB =  dblHSBJJ.ToString();
        }


        /// <summary>
        /// Passes an empty sJGBID1, which selects the quote sheet prices as they are, with no
        /// subtraction, and lets a zero-price hit negate the result.
        /// </summary>
        public static Dictionary<string, double> GetCLCB_BJDHQ(string sBJDID, string sBJRQ, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            return GetCLCB_BJDHQ(sBJDID, sBJRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID, "");
        }
        /// <summary>
        /// 报价单重量成本
        /// </summary>
        public static Dictionary<string, double> GetCLCB_BJDHQ(string sBJDID, string sBJRQ, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sJGBID1)
        {
            // The result has only the CLCB and WSCLCB keys, each the sum of a column-priced pass
            // and a material-priced pass. Both are 0 when the product has no XLXSCLQD row with
            // WPID 'ZZZZ'.
            double dblWSCLCB = 0;
            double dblCLCB = 0;
            double dblWSCLCB1 = 0;
            double dblCLCB1 = 0;
            bool bJgIsZero = false;

            TDatabase pDBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder pSQLERP = new SqlBuilder(pDBERP);

            pSQLERP.Clear();
            // Finds the product's XLXSCLQD row with WPID 'ZZZZ' to learn which JGCZBID and
            // JGCZBBBID pair lists its material columns; only the first row is used.
            pSQLERP.Add("select XLXSCLQD_JGCZBID, XLXSCLQD_JGCZBBBID from XLXSCLQD where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            pSQLERP.Add(" and XLXSCLQD_WPID='ZZZZ'");

            pSQLERP.ParamByName("pXLXHID").Value = sXLXHID;
            pSQLERP.ParamByName("pXLGGID").Value = sXLGGID;
            pSQLERP.ParamByName("pXLBZID").Value = sXLBZID;
            // Here the DYDJ column is compared without isnull, so a blank input matches only a
            // stored single space. sDYDJID must not be null, because Trim is called on it.
            pSQLERP.ParamByName("pDYDJID").Value = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim();

            DataSet DSQD = pDBERP.OpenDataSet(pSQLERP); 
            if (DSQD.Tables[0].Rows.Count > 0)
            {
                string sJGCZBID = DSQD.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();
                string sJGCZBBBID = DSQD.Tables[0].Rows[0]["XLXSCLQD_JGCZBBBID"].ToString().Trim();

                pSQLERP.Clear();
                // Reads each column label (CLQDL) with its material id, that material's BJHQ, the
                // table's CZBLX and the BJRCLCB flag, which defaults to 'N'; rows with a blank or
                // null label are skipped.
                pSQLERP.Add("select XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,XLXSBJCL_BJHQ,XLJGCZBML_CZBLX,isnull(XLJGCZBLM_BJRCLCB,'N') as XLJGCZBLM_BJRCLCB from XLJGCZBLM");
                pSQLERP.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
                pSQLERP.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID=XLJGCZBLM_JGCZBID");
                pSQLERP.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID");
                pSQLERP.Add(" and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                pSQLERP.Add(" order by XLJGCZBLM_CLQDL");
                pSQLERP.ParamByName("pJGCZBID").Value = sJGCZBID;
                pSQLERP.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;

                DataSet DSCZBLM = pDBERP.OpenDataSet(pSQLERP);
                Dictionary<string, string> dic1 = new Dictionary<string, string>();
                Dictionary<string, string> dic2 = new Dictionary<string, string>();
                Dictionary<string, string> dicBJRCLCB = new Dictionary<string, string>();
                // When the table's CZBLX is 'B', every label goes to dic1; otherwise BJHQ '2'
                // labels go to dic2 and the rest to dic1. A label flagged 'Y' also goes into
                // dicBJRCLCB. Only the keys are read later, and Add throws ArgumentException if a
                // label comes back twice.
                for (int i = 0; i < DSCZBLM.Tables[0].Rows.Count; i++)
                {
                    if (DSCZBLM.Tables[0].Rows[i]["XLJGCZBML_CZBLX"].ToString().Trim().Equals("B"))
                    {
                        dic1.Add(DSCZBLM.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), DSCZBLM.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());
                    }
                    else
                    {
                        if (DSCZBLM.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("2"))
                        {
                            dic2.Add(DSCZBLM.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), DSCZBLM.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());
                        }
                        else
                        {
                            dic1.Add(DSCZBLM.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), DSCZBLM.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());
                        }
                    }
                    if (DSCZBLM.Tables[0].Rows[i]["XLJGCZBLM_BJRCLCB"].ToString().Trim().Equals("Y"))
                    {
                        dicBJRCLCB.Add(DSCZBLM.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), DSCZBLM.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim());
                    }
                }

                pSQLERP.Clear();
                pSQLERP.Add("select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,");
                // A label such as 第07列 is stripped to 07 and yields
                // XLXSCLQD_SL07*CLJG07*(1+XLXSCLQD_SHL07/100)*XLXSCLQD_CLJGBL07+. The closing 0
                // ends the trailing plus, so an empty dic1 yields 0. Example: SL 10, CLJG 5, SHL 2
                // and CLJGBL 1 give 10*5*1.02*1 = 51.
                foreach (string sClqdl in dic1.Keys)
                {
                    pSQLERP.Add(string.Format("XLXSCLQD_SL{0}*CLJG{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}+",
                         sClqdl.Replace("第", "").Replace("列", "")));
                }
                pSQLERP.Add("0 as WSCLCB, ");
                // The same sum again, using the HSJG prices and aliased CLCB.
                foreach (string sClqdl in dic1.Keys)
                {
                    pSQLERP.Add(string.Format("XLXSCLQD_SL{0}*HSJG{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}+",
                         sClqdl.Replace("第", "").Replace("列", "")));
                }
                pSQLERP.Add("0 as CLCB, ");
                // The JgIsZero CASE is built only when dic1 has columns outside dicBJRCLCB;
                // otherwise the flag is a fixed 'N'.
                if (dic1.Keys.Any(k => !dicBJRCLCB.ContainsKey(k)))
                {
                    pSQLERP.Add("case ");
                    foreach (string sClqdl in dic1.Keys)
                    {
                        // Flagged labels add no WHEN clause. Each other label yields 'Y' when its
                        // quantity is positive but its HSJG price is 0, so one such column marks
                        // the whole row.
                        if (dicBJRCLCB.ContainsKey(sClqdl))
                        {
                        }
                        else
                            pSQLERP.Add(string.Format(" when (XLXSCLQD_SL{0}>0 and HSJG{0}=0) then 'Y' ",
                          sClqdl.Replace("第", "").Replace("列", "")));
                    }
                    pSQLERP.Add(" else 'N' end as JgIsZero ");
                }
                else
                {
                    pSQLERP.Add(" 'N' as JgIsZero ");
                }
                pSQLERP.Add("from XLXSCLQD ");
                pSQLERP.Add("  left join");
                pSQLERP.Add("  (");
                pSQLERP.Add("  select JGCZBID,JGCZBBBID,");
                // Subquery c pivots XLJGCZBLM rows into CLJG01..CLJG80 and HSJG01..HSJG80, summed
                // per table id pair so that it gives one row per pair. Numbers 1 to 79 carry
                // trailing commas, and 80 is written separately without one.
                for (int i = 1; i < 80; i++)
                {
                    pSQLERP.Add(string.Format(" sum(CLJG{0}) as CLJG{0},sum(HSJG{0}) as HSJG{0},", i.ToString().PadLeft(2, '0')));
                }
                pSQLERP.Add("  sum(CLJG80) as CLJG80,sum(HSJG80) as HSJG80");
                pSQLERP.Add("  from");
                pSQLERP.Add("      (");
                pSQLERP.Add("      select XLJGCZBLM_JGCZBID as JGCZBID,XLJGCZBLM_JGCZBBBID as JGCZBBBID,");
                for (int i = 1; i < 80; i++)
                {
                    // Each source row puts its price into the column matching its own label and
                    // 0.0 into every other. A BJRCLCB 'Y' row is multiplied by 0, so flagged
                    // labels add nothing even when priced, and a missing price becomes 0.0 through
                    // isnull.
                    pSQLERP.Add(string.Format(" case when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSBJDCLHQ_WSJG,0.0) else 0.0 end * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end as CLJG{1},",
                        "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                    pSQLERP.Add(string.Format(" case when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSBJDCLHQ_HSJG,0.0) else 0.0 end * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end as HSJG{1},",
                        "第" + i.ToString().PadLeft(2, '0') + "列", i.ToString().PadLeft(2, '0')));
                }
                pSQLERP.Add("      case when XLJGCZBLM_CLQDL='第80列' then isnull(XLXSBJDCLHQ_WSJG,0.0) else 0.0 end * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end as CLJG80,");
                pSQLERP.Add("      case when XLJGCZBLM_CLQDL='第80列' then isnull(XLXSBJDCLHQ_HSJG,0.0) else 0.0 end * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end as HSJG80 ");
                pSQLERP.Add("      from XLJGCZBLM");
                // With sJGBID1 set, each price is the quote sheet's price minus the XLXSCLHQ price
                // of table sJGBID1 for the same material id. A material found in only one of the
                // two gets no row and counts as 0. Example: quote HSJG 50 and table HSJG 42 give
                // 8.
                if (!sJGBID1.Equals(""))
                {
                    pSQLERP.Add("  left join (");
                    pSQLERP.Add("             select j3.XLXSBJDCLHQ_BJCLID as XLXSBJDCLHQ_BJCLID,");
                    pSQLERP.Add("                    j3.XLXSBJDCLHQ_HSJG-j1.XLXSCLHQ_HSJG as XLXSBJDCLHQ_HSJG,j3.XLXSBJDCLHQ_WSJG-j1.XLXSCLHQ_WSJG as XLXSBJDCLHQ_WSJG");
                    pSQLERP.Add("               from XLXSCLHQ j1,XLXSBJDCLHQ j3");
                    pSQLERP.Add("              where j1.XLXSCLHQ_JGBID=:pJGBID1 and j3.XLXSBJDCLHQ_BJDID=:pBJDID");
                    pSQLERP.Add("                and j1.XLXSCLHQ_BJCLID=j3.XLXSBJDCLHQ_BJCLID");
                    pSQLERP.Add("             ) jj on XLXSBJDCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                    pSQLERP.ParamByName("pJGBID1").Value = sJGBID1;
                }
                else
                {
                    // Without sJGBID1, the quote sheet's own prices are joined directly by
                    // material id.
                    pSQLERP.Add("      left join XLXSBJDCLHQ on XLXSBJDCLHQ_BJDID=:pBJDID and XLXSBJDCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                }
                pSQLERP.Add("       where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID ");
                pSQLERP.Add("      ) b");
                pSQLERP.Add("  group by JGCZBID,JGCZBBBID");
                // c joins back on the table id pair, which gives the product row its pivoted
                // prices.
                pSQLERP.Add("  ) c on JGCZBID=XLXSCLQD_JGCZBID and JGCZBBBID=XLXSCLQD_JGCZBBBID ");
                pSQLERP.Add("where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");

                pSQLERP.ParamByName("pBJDID").Value = sBJDID;
                pSQLERP.ParamByName("pXLXHID").Value = sXLXHID;
                pSQLERP.ParamByName("pXLGGID").Value = sXLGGID;
                pSQLERP.ParamByName("pXLBZID").Value = sXLBZID;
                pSQLERP.ParamByName("pDYDJID").Value = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim();
                pSQLERP.ParamByName("pJGCZBID").Value = sJGCZBID;
                pSQLERP.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;

                DataSet DSBJ = pDBERP.OpenDataSet(pSQLERP);
                if (DSBJ.Tables[0].Rows.Count > 0)
                {
                    // The locals are named opposite to the SQL aliases: dblWSCLCB holds the CLCB
                    // column and dblCLCB holds WSCLCB. The final Add calls swap them back, so the
                    // returned CLCB is the SQL CLCB and WSCLCB is the SQL WSCLCB. Only the first
                    // row is read.
                    dblWSCLCB = CMISproConvert.StrToFloat(DSBJ.Tables[0].Rows[0]["CLCB"].ToString());
                    dblCLCB = CMISproConvert.StrToFloat(DSBJ.Tables[0].Rows[0]["WSCLCB"].ToString());
                    if (DSBJ.Tables[0].Rows[0]["JgIsZero"].ToString().Trim().Equals("Y"))
                        bJgIsZero = true;
                }

                //取拉伸件管不在重量价格表里的单价数据
                if (dic2.Keys.Count > 0)
                {

                    // The material-priced query is split into eleven parts. The per-label parts 1,
                    // 3, 5, 7 and 9 are flushed and reset in batches, while the fixed parts are
                    // reused unchanged.
                    string sqlLSQD = "select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,";
                    string sqlLSQD1 = string.Empty;
                    string sqlLSQD2 = " 0 as WSCLCB,";
                    string sqlLSQD3 = string.Empty;
                    // The CASE is opened unconditionally, but a batch runs only in an iteration
                    // that has just added a WHEN clause, so the CASE is never empty.
                    string sqlLSQD4 = " 0 as CLCB, case ";
                    string sqlLSQD5 = string.Empty;
                    string sqlLSQD6 = " else 'N' end as JgIsZero from XLXSCLQD  left join (  select XLXSCLQDWL_JGCZBID as JGCZBID,XLXSCLQDWL_JGCZBBBID as JGCZBBBID,XLXSCLQDWL_DRHH as DRHH, XLXSCLQDWL_JGCZBXH as JGCZBXH, ";
                    string sqlLSQD7 = string.Empty;
                    // The constant MJBZ column absorbs the trailing comma left by the last
                    // sqlLSQD7 entry.
                    string sqlLSQD8 = " ' ' as MJBZ from XLXSCLQDWL ";
                    string sqlLSQD9 = string.Empty;
                    // d has one row per XLXSCLQDWL entry and is matched to the product row on the
                    // table id pair plus JGCZBXH and DRHH.
                    string sqlLSQD10 = " ) d on JGCZBID=XLXSCLQD_JGCZBID and JGCZBBBID= XLXSCLQD_JGCZBBBID and JGCZBXH= XLXSCLQD_JGCZBXH and DRHH=XLXSCLQD_DRHH  where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID";

                    // iNum counts every dic2 position, flagged or not, and drives both the batch
                    // test and the Skip below.
                    int iNum = 0;
                    foreach (string sClqdl in dic2.Keys)
                    {
                        if (dicBJRCLCB.ContainsKey(sClqdl))
                        { 
                            iNum++;
                            continue;
                        }
                        // For label NN, this adds SL*(1+SHL/100)*CLJGBL*price to the WS and HS
                        // sums, using d's WSJGNN or HSJGNN. It also adds a WHEN clause that sets
                        // JgIsZero when the quantity is positive and the HS price is 0 or null.
                        sqlLSQD1 = sqlLSQD1 + string.Format("XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(WSJG{0},0)+", sClqdl.Replace("第", "").Replace("列", ""));
                        sqlLSQD3 = sqlLSQD3 + string.Format("XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(HSJG{0},0)+", sClqdl.Replace("第", "").Replace("列", ""));
                        sqlLSQD5 = sqlLSQD5 + string.Format(" when (XLXSCLQD_SL{0}>0 and isnull(HSJG{0},0)=0) then 'Y' ", sClqdl.Replace("第", "").Replace("列", ""));
                        sqlLSQD7 = sqlLSQD7 + string.Format(" isnull(c{0}.WSJG,0) as WSJG{0},isnull(c{0}.HSJG,0) as HSJG{0}, ", sClqdl.Replace("第", "").Replace("列", ""));
                        // Each label adds its own join c{NN}. The inner aliases a{NN} and
                        // WLJGB{NN} carry the same suffix, so repeated joins in one statement keep
                        // distinct names.
                        sqlLSQD9 = sqlLSQD9 + " left join";
                        sqlLSQD9 = sqlLSQD9 + " (";
                        sqlLSQD9 = sqlLSQD9 + "  select XLXSBJCLWL_WLID,";
                        // With sJGBID1 set, a material's price is the quote sheet price minus the
                        // current standard price, or 0 when the quote sheet has no entry for it.
                        // Without it, the quote sheet price is used when present and the standard
                        // price otherwise.
                        if (!sJGBID1.Equals(""))
                        {
                            sqlLSQD9 = sqlLSQD9 + "    case when isnull(XLXSBJDWLHQ_WLID,' ')=' ' then 0 else XLXSBJDWLHQ_WSJG-XLXSWLHQ_WSJG end as WSJG,";
                            sqlLSQD9 = sqlLSQD9 + "    case when isnull(XLXSBJDWLHQ_WLID,' ')=' ' then 0 else XLXSBJDWLHQ_HSJG-XLXSWLHQ_HSJG end as HSJG ";
                        }
                        else
                        {
                            sqlLSQD9 = sqlLSQD9 + "    case when isnull(XLXSBJDWLHQ_WLID,' ')=' ' then XLXSWLHQ_WSJG else XLXSBJDWLHQ_WSJG end as WSJG,";
                            sqlLSQD9 = sqlLSQD9 + "    case when isnull(XLXSBJDWLHQ_WLID,' ')=' ' then XLXSWLHQ_HSJG else XLXSBJDWLHQ_HSJG end as HSJG ";
                        }
                        sqlLSQD9 = sqlLSQD9 + "  from XLXSBJCLWL ";
                        sqlLSQD9 = sqlLSQD9 + "left join XLXSBJDWLHQ on XLXSBJDWLHQ_BJDID=:pBJDID and XLXSBJDWLHQ_WLID=XLXSBJCLWL_WLID";
                        sqlLSQD9 = sqlLSQD9 + "  left join";
                        sqlLSQD9 = sqlLSQD9 + "  (";
                        sqlLSQD9 = sqlLSQD9 + "   select WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG";
                        sqlLSQD9 = sqlLSQD9 + "     from XLXSWLHQ,";
                        sqlLSQD9 = sqlLSQD9 + "     (";
                        // The standard price comes from the XLXSWLHQ row with blank JGBID whose
                        // validity window covers pRQ (start on or before it, end on or after it or
                        // open) and whose start is the latest among those. Two rows sharing that
                        // start would both join.
                        sqlLSQD9 = sqlLSQD9 + "      select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS";
                        sqlLSQD9 = sqlLSQD9 + "        from XLXSWLHQ";
                        sqlLSQD9 = sqlLSQD9 + "       where XLXSWLHQ_JGBID=' '";
                        sqlLSQD9 = sqlLSQD9 + "         and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)";
                        sqlLSQD9 = sqlLSQD9 + "      group by XLXSWLHQ_WLID";
                        sqlLSQD9 = sqlLSQD9 + string.Format(") a{0} ", sClqdl.Replace("第", "").Replace("列", ""));
                        sqlLSQD9 = sqlLSQD9 + "     where XLXSWLHQ_JGBID=' '";
                        sqlLSQD9 = sqlLSQD9 + "       and XLXSWLHQ_WLID=WLID";
                        sqlLSQD9 = sqlLSQD9 + "       and XLXSWLHQ_YXQS=maxYXQS";
                        sqlLSQD9 = sqlLSQD9 + string.Format(") WLJGB{0} on WLJGB{0}.WLID=XLXSBJCLWL_WLID", sClqdl.Replace("第", "").Replace("列", ""));
                        // c{NN} is matched to the material id stored in column NN of the
                        // XLXSCLQDWL row, so each label reads the price of the material assigned
                        // there.
                        sqlLSQD9 = sqlLSQD9 + string.Format(") c{0} on c{0}.XLXSBJCLWL_WLID=XLXSCLQDWL_WLID{0} ", sClqdl.Replace("第", "").Replace("列", ""));

                        iNum++;

                        //25个一次更新
                        if (iNum % 25 == 0 || !dic2.Keys.Skip(iNum).Any(k => !dicBJRCLCB.ContainsKey(k)))
                        {
                            // A batch runs when iNum reaches a multiple of 25 or when no unflagged
                            // label remains after position iNum. Flagged labels also advance iNum,
                            // so a multiple of 25 that lands on one is passed over and the batch
                            // grows. Example: with labels 01..03 and 03 flagged, iNum is 2 after
                            // 02 and only flagged 03 remains, so the batch of 01 and 02 runs.
                            pSQLERP.Clear();
                            pSQLERP.Add(sqlLSQD);
                            pSQLERP.Add(sqlLSQD1);
                            pSQLERP.Add(sqlLSQD2);
                            pSQLERP.Add(sqlLSQD3);
                            pSQLERP.Add(sqlLSQD4);
                            pSQLERP.Add(sqlLSQD5);
                            pSQLERP.Add(sqlLSQD6);
                            pSQLERP.Add(sqlLSQD7);
                            pSQLERP.Add(sqlLSQD8);
                            pSQLERP.Add(sqlLSQD9);
                            pSQLERP.Add(sqlLSQD10);

                            // pRQ is the quote date sBJRQ, passed as a string and used twice per
                            // label in the validity test.
                            pSQLERP.ParamByName("pRQ").Value = sBJRQ;
                            pSQLERP.ParamByName("pBJDID").Value = sBJDID;
                            pSQLERP.ParamByName("pXLXHID").Value = sXLXHID;
                            pSQLERP.ParamByName("pXLGGID").Value = sXLGGID;
                            pSQLERP.ParamByName("pXLBZID").Value = sXLBZID;
                            pSQLERP.ParamByName("pDYDJID").Value = sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim();

                            DataSet DSBJ1 = pDBERP.OpenDataSet(pSQLERP);
                            if (DSBJ1.Tables[0].Rows.Count > 0)
                            {
                                // Batch results accumulate with the same name swap as above. Any
                                // batch reporting 'Y' sets bJgIsZero, and no later batch clears
                                // it.
                                dblWSCLCB1 += CMISproConvert.StrToFloat(DSBJ1.Tables[0].Rows[0]["CLCB"].ToString());
                                dblCLCB1 += CMISproConvert.StrToFloat(DSBJ1.Tables[0].Rows[0]["WSCLCB"].ToString());
                                if (DSBJ1.Tables[0].Rows[0]["JgIsZero"].ToString().Trim().Equals("Y"))
                                    bJgIsZero = true;
                            }

                            // Only the per-label parts are reset; the fixed parts stay for the
                            // next batch.
                            sqlLSQD1 = string.Empty;
                            sqlLSQD3 = string.Empty;
                            sqlLSQD5 = string.Empty;
                            sqlLSQD7 = string.Empty;
                            sqlLSQD9 = string.Empty;
                        }
                    }
                }
            }

            Dictionary<string, double> dicRet = new Dictionary<string, double>();

            //报价单成本 = 报价单成本(含料头工装) - 料头工装价格
            if (!sJGBID1.Equals(""))
            {

                // With sJGBID1 set, the sums are returned as they are, whatever bJgIsZero says.
                dicRet.Add("CLCB", dblWSCLCB + dblWSCLCB1);
                dicRet.Add("WSCLCB", dblCLCB + dblCLCB1);
            }
            else
            {
                // Without sJGBID1, a zero-price hit negates both totals, so 120 and 105 become
                // -120 and -105. The flag itself is not returned, so the sign is the only trace of
                // it.
                if (bJgIsZero)
                { 
                    dicRet.Add("CLCB", (dblWSCLCB + dblWSCLCB1)*-1);
                    dicRet.Add("WSCLCB", (dblCLCB + dblCLCB1) * -1);
                }
                else
                {
                    dicRet.Add("CLCB", dblWSCLCB + dblWSCLCB1);
                    dicRet.Add("WSCLCB", dblCLCB + dblCLCB1);
                }
             }
            return dicRet;
        }
    }
}
