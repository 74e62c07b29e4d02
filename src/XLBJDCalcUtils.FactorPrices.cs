/*
 * Recomputes the base price V_XSBJJSJGB_JGBBJ for the rows of one quote from the factors set on a
 * price table. The incoming factor rows are first sorted into comma-joined ID lists by their TJYS
 * code. Those lists, or a direct copy from XLXSJGBYZZ0, fill the per-row factor values in
 * XLXSBJDJJYZ. The same rows are then walked twice more to build SQL text: once for the combined
 * expression of each adjustment mode, and once for one summed column per adjustment group. A
 * single MERGE writes the rounded result back, with the rounding rule chosen by sJSBLFS, the
 * integrated-pricing flag and whether the price table has its own formula.
 */
using System;
using System.Data;
using System.Linq;

using System.Security.Cryptography;
using GSN = BraraRia;
using BraraRia;

using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

using System.Runtime.Serialization.Json;
using Newtonsoft.Json;

using System.Web;
using System.Web.UI;
using BraraRia.N_MODEL;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPROAS;
using BraraRia.N_WORKFLOW;

using MIS = BraraRia.N_MISPROAS;
using MISP = BraraRia.N_MISPRO;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDCalcUtils
    {
        //更新基价表基价及部位
        public static void CalcUpdateJGBBJ_JGE(TDatabase dberp, SqlBuilder SQL, DataSet dsJGBYZ, int VnewID, string sBJDID,
            string sMXBH, string sJGBID, int iXSWS, string sJSBLFS, string sWHRID, string sWHR, string sJGBIDS)
        {
            // With no factor rows, the else branch still calls AddXLXSBJDJJYZ, passing six empty
            // ID lists.
            if (dsJGBYZ.Tables[0].Rows.Count > 0)
            {
                // Reads the quote's category ID; if the quote row is missing, sBJFLID stays empty
                // and is still passed to GetBJFLXX.
                SQL.Clear();
                SQL.Add("select XLXSBJD_BJFLID ");
                SQL.Add(" from XLXSBJD ");
                SQL.Add(" where XLXSBJD_BJDID=:pBJDID");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                DataSet dsBJD = dberp.OpenDataSet(SQL);
                string sBJFLID = "";
                if (dsBJD.Tables[0].Rows.Count > 0)
                {
                    sBJFLID = dsBJD.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
                }
                // A non-empty value is a price-table formula that replaces the built-in mode
                // expressions in every rounding branch below.
                string sJGBJSGS = XLBJDUtils.GetJGBJSGS(sJGBID);
                // The reference source "A", together with the category flag and sMXBH "JGB",
                // selects the integrated path in both the fill step and the MERGE.
                string sJJLY = XLBJDUtils.GetPriceRecordById(sJGBID).ReferenceSource;
                //一体化取价方式
                string sABJDHQJSBJ = XLBJDUtils.GetBJFLXX(sBJFLID).XLXSBJFL_ABJDHQJSBJ;
                //基价取值充集合
                string YZ_JJ = "";
                string YZ_JD = "";
                string YZ_KD_SX = "";
                string YZ_JG = "";
                string YZ_SX = "";
                string YZ_KG = "";
                // Each factor ID is appended with a trailing comma to the list for its TJYS code:
                // empty, 1, 3, 4, 5 or 8. A row with any other code lands in no list.
                for (int i = 0; i < dsJGBYZ.Tables[0].Rows.Count; i++)
                {
                    if (dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals(""))
                    {
                        YZ_JJ += dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("1"))
                    {
                        YZ_JD += dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("3"))
                    {
                        YZ_KD_SX += dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("4"))
                    {
                        YZ_JG += dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("5"))
                    {
                        YZ_SX += dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("8"))
                    {
                        YZ_KG += dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                }

                // Drops the final comma, so a list with no IDs stays an empty string and one ID
                // gives just that ID, for example "JZ01,JZ02," becomes "JZ01,JZ02".
                YZ_JJ = YZ_JJ.TrimEnd(',');
                YZ_JD = YZ_JD.TrimEnd(',');
                YZ_KD_SX = YZ_KD_SX.TrimEnd(',');
                YZ_JG = YZ_JG.TrimEnd(',');
                YZ_SX = YZ_SX.TrimEnd(',');
                YZ_KG = YZ_KG.TrimEnd(',');
                //添加干预
                if (sABJDHQJSBJ == "Y" && sJJLY == "A" && sMXBH == "JGB")
                {
                    // The delete is limited to sequence numbers present in V_XSBJJSJGB for VnewID
                    // and this quote, so other rows of XLXSBJDJJYZ keep their values before the
                    // insert adds fresh ones.
                    SQL.Clear();
                    SQL.Add("delete from XLXSBJDJJYZ where XLXSBJDJJYZ_BJDID=:pBJDID ");
                    SQL.Add(" and exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_BJDXH=XLXSBJDJJYZ_XH)");
                    SQL.ParamByName("pID").Value = VnewID;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);
                    SQL.Clear();
                    // Copies the ten factor values from XLXSJGBYZZ0 by SYJGBXH. The left join with
                    // isnull gives 0 where no factor row exists. Only rows that are not WGCPBZ or
                    // JGFBZ and that have JGBMXCPBZ 'Y' are copied, together with their YSJDZ.
                    SQL.Add("insert into XLXSBJDJJYZ(XLXSBJDJJYZ_BJDID, XLXSBJDJJYZ_XH, XLXSBJDJJYZ_YZZ01,XLXSBJDJJYZ_YZZ02,XLXSBJDJJYZ_YZZ03,XLXSBJDJJYZ_YZZ04,XLXSBJDJJYZ_YZZ05,XLXSBJDJJYZ_YZZ06,XLXSBJDJJYZ_YZZ07,XLXSBJDJJYZ_YZZ08,XLXSBJDJJYZ_YZZ09,XLXSBJDJJYZ_YZZ10,XLXSBJDJJYZ_YSJDZ) ");
                    SQL.Add("select V_XSBJJSJGB_BJDID,V_XSBJJSJGB_BJDXH,isnull(XLXSJGBYZZ0_YZZ01,0),isnull(XLXSJGBYZZ0_YZZ02,0),isnull(XLXSJGBYZZ0_YZZ03,0),isnull(XLXSJGBYZZ0_YZZ04,0),isnull(XLXSJGBYZZ0_YZZ05,0),isnull(XLXSJGBYZZ0_YZZ06,0),isnull(XLXSJGBYZZ0_YZZ07,0),isnull(XLXSJGBYZZ0_YZZ08,0),isnull(XLXSJGBYZZ0_YZZ09,0),isnull(XLXSJGBYZZ0_YZZ10,0),V_XSBJJSJGB_JGBYSJDZ ");
                    SQL.Add("  from V_XSBJJSJGB");
                    SQL.Add("  left join XLXSJGBYZZ0 on XLXSJGBYZZ0_JGBID=:pJGBID and XLXSJGBYZZ0_XH=V_XSBJJSJGB_SYJGBXH");
                    SQL.Add(" where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID ");
                    SQL.Add("   and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' and V_XSBJJSJGB_JGBMXCPBZ = 'Y' ");
                    SQL.ParamByName("pID").Value = VnewID;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    dberp.ExecSQL(SQL);
                }
                else
                {
                    // Outside the integrated path, the helper fills XLXSBJDJJYZ from the six ID
                    // lists instead.
                    AddXLXSBJDJJYZ(dberp, SQL, VnewID, sBJDID, sMXBH, sJGBID, sJGBIDS, YZ_JJ, YZ_JD, YZ_KD_SX, YZ_JG, YZ_SX, YZ_KG);
                }
                //更新表格
                string JDYZZ = "1";
                // JD, KD and SX start at the neutral factor 1 and JJ starts at 0, so a mode with
                // no groups leaves the price unchanged.
                string KDYZZ = "1";
                string JJYZZ = "0";
                string SXYZZ = "1";
                // Rows must arrive with equal TJYZID values next to each other, because a group is
                // closed only when the ID changes. Reading Rows[0] is safe because the count was
                // checked above.
                string cTJYZID = dsJGBYZ.Tables[0].Rows[0]["XLXSTZYZ_TJYZID"].ToString().Trim();
                string cJJFS = dsJGBYZ.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim();
                for (int i = 1; i < dsJGBYZ.Tables[0].Rows.Count; i++)
                {
                    // When the ID changes, the group just ended adds one term to its mode. For
                    // example, rows A(JD), A(JD), B(KD) give JDYZZ "1*(1+JDYZZ_A/100.0)" and KDYZZ
                    // "1/(1-KDYZZ_B/100.0)". A group whose JJFS is not one of the four modes adds
                    // nothing.
                    if (!cTJYZID.Equals(dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim()))
                    {
                        if (cJJFS.Equals("JD"))
                        {
                            JDYZZ += "*(1+JDYZZ_" + cTJYZID + "/100.0)";
                        }
                        else if (cJJFS.Equals("KD"))
                        {
                            KDYZZ += "/(1-KDYZZ_" + cTJYZID + "/100.0)";
                        }
                        else if (cJJFS.Equals("JJ"))
                        {
                            JJYZZ += "+JJYZZ_" + cTJYZID;
                        }
                        else if (cJJFS.Equals("SX"))
                        {
                            // An SX percentage of 5 gives 1/(1-0.05), about 1.0526. A value of -5
                            // gives 1+(-0.05) = 0.95.
                            SXYZZ += "*(case when SXYZZ_" + cTJYZID + ">=0 then 1/(1-SXYZZ_" + cTJYZID + "/100.0) else (1+SXYZZ_" + cTJYZID + "/100.0) end)";
                        }
                        cTJYZID = dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim();
                        cJJFS = dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
                    }
                }
                // The loop only closes a group when the next ID differs, so the last group is
                // added here.
                if (cJJFS.Equals("JD"))
                {
                    JDYZZ += "*(1+JDYZZ_" + cTJYZID + "/100.0)";
                }
                else if (cJJFS.Equals("KD"))
                {
                    KDYZZ += "/(1-KDYZZ_" + cTJYZID + "/100.0)";
                }
                else if (cJJFS.Equals("JJ"))
                {
                    JJYZZ += "+JJYZZ_" + cTJYZID;
                }
                else if (cJJFS.Equals("SX"))
                {
                    SXYZZ += "*(case when SXYZZ_" + cTJYZID + ">=0 then 1/(1-SXYZZ_" + cTJYZID + "/100.0) else (1+SXYZZ_" + cTJYZID + "/100.0) end)";
                }
                // The MERGE source is an outer select that combines the group columns with the
                // mode expressions built above, over an inner select on XLXSBJDJJYZ.
                SQL.Clear();
                SQL.Add(" merge into V_XSBJJSJGB tar ");
                SQL.Add(" using (  ");
                SQL.Add("select BJDID,BJDXH," + JDYZZ + " as JDYZZ," + KDYZZ
                    + " as KDYZZ," + JJYZZ + " as JJYZZ," + SXYZZ
                    + " as SXYZZ,XLXSBJDJJYZ_YZZ01,XLXSBJDJJYZ_YZZ02,XLXSBJDJJYZ_YZZ03,XLXSBJDJJYZ_YZZ04,XLXSBJDJJYZ_YZZ05,XLXSBJDJJYZ_YZZ06,XLXSBJDJJYZ_YZZ07,XLXSBJDJJYZ_YZZ08,XLXSBJDJJYZ_YZZ09,XLXSBJDJJYZ_YZZ10 ");
                SQL.Add(" from ");
                SQL.Add("(");
                SQL.Add(" select XLXSBJDJJYZ_BJDID as BJDID,XLXSBJDJJYZ_XH as BJDXH,XLXSBJDJJYZ_YZZ01,XLXSBJDJJYZ_YZZ02,XLXSBJDJJYZ_YZZ03,XLXSBJDJJYZ_YZZ04,XLXSBJDJJYZ_YZZ05,XLXSBJDJJYZ_YZZ06,XLXSBJDJJYZ_YZZ07,XLXSBJDJJYZ_YZZ08,XLXSBJDJJYZ_YZZ09,XLXSBJDJJYZ_YZZ10,");
                SQL.Add(" (");
                // Each factor ID with "JZ" removed must leave one of the suffixes 01 to 10. For
                // example, "JZ03" gives the column XLXSBJDJJYZ_YZZ03.
                SQL.Add(string.Format("XLXSBJDJJYZ_YZZ{0}", dsJGBYZ.Tables[0].Rows[0]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ", "")));
                cTJYZID = dsJGBYZ.Tables[0].Rows[0]["XLXSTZYZ_TJYZID"].ToString().Trim();
                cJJFS = dsJGBYZ.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim();
                // This second walk must group rows the same way as the first one, so that each
                // alias such as JDYZZ_A used in the outer expressions exists in the inner select.
                for (int i = 1; i < dsJGBYZ.Tables[0].Rows.Count; i++)
                {
                    // Factors in the same adjustment group are summed into one column before the
                    // mode formula is applied to them.
                    if (cTJYZID.Equals(dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim()))
                    {
                        SQL.Add(string.Format("+XLXSBJDJJYZ_YZZ{0}", dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ", "")));
                    }
                    else
                    {
                        // Closes the previous group's parenthesis and names it after its mode and
                        // ID, then opens the next group with its first factor column.
                        if (cJJFS.Equals("JD"))
                            SQL.Add(") as JDYZZ_" + cTJYZID);
                        else if (cJJFS.Equals("KD"))
                            SQL.Add(") as KDYZZ_" + cTJYZID);
                        else if (cJJFS.Equals("JJ"))
                            SQL.Add(") as JJYZZ_" + cTJYZID);
                        else if (cJJFS.Equals("SX"))
                            SQL.Add(") as SXYZZ_" + cTJYZID);
                        cTJYZID = dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim();
                        cJJFS = dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
                        SQL.Add(",(");
                        SQL.Add(string.Format("XLXSBJDJJYZ_YZZ{0}", dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ", "")));
                    }
                }
                // Closes the group still open after the loop.
                if (cJJFS.Equals("JD"))
                    SQL.Add(") as JDYZZ_" + cTJYZID);
                else if (cJJFS.Equals("KD"))
                    SQL.Add(") as KDYZZ_" + cTJYZID);
                else if (cJJFS.Equals("JJ"))
                    SQL.Add(") as JJYZZ_" + cTJYZID);
                else if (cJJFS.Equals("SX"))
                    SQL.Add(") as SXYZZ_" + cTJYZID);
                // Reads XLXSBJDJJYZ, so the delete/insert or AddXLXSBJDJJYZ step above must have
                // run first.
                SQL.Add(" from XLXSBJDJJYZ");
                SQL.Add(" where XLXSBJDJJYZ_BJDID=:pBJDID ");
                SQL.Add(" ) a");
                SQL.Add(" )  sor ");
                SQL.Add(" on( ");
                // Only quote rows that are not WGCPBZ or JGFBZ are matched, so those rows keep
                // their existing JGBBJ.
                SQL.Add("     V_XSBJJSJGB_ID=:pID ");
                SQL.Add(" and V_XSBJJSJGB_BJDID=:pBJDID ");
                SQL.Add(" and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                SQL.Add(" and V_XSBJJSJGB_BJDID=sor.BJDID ");
                SQL.Add(" and V_XSBJJSJGB_BJDXH=BJDXH ");
                SQL.Add(" ) ");
                SQL.Add(" when matched then update set ");
                // On the integrated path, the base price is rounded to iXSWS decimals before use.
                // The result is also multiplied by JGBYSJDZ, with 0 treated as 1. The other path
                // never applies JGBYSJDZ.
                if (sABJDHQJSBJ == "Y" && sJJLY == "A" && sMXBH == "JGB")
                {
                    // C1 and C2 round up to iXSWS decimals. With iXSWS=2, 12.3401 becomes 1234.01,
                    // the ceiling is 1235, and the result is 12.35. RoundFix to 8 places first
                    // stops tiny fractional noise from pushing an exact value up a step.
                    if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2"))
                    {
                        if (sJGBJSGS.Equals(""))
                        {
                            // When JJFirst_JGBYZ is true, the additive JJ is applied before the
                            // multipliers. With base 100, JJ 10 and JD 1.05, that gives
                            // (100+10)*1.05 = 115.5 instead of 100*1.05+10 = 115.
                            if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
                            {
                                SQL.Add("V_XSBJJSJGB_JGBBJ=CEILING(RoundFix((abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)*(case when V_XSBJJSJGB_JGBYSJDZ = 0 then 1 else V_XSBJJSJGB_JGBYSJDZ end)*"
                                    + System.Math.Pow(10, iXSWS) + ",8))/" + System.Math.Pow(10, iXSWS));

                                // The arithmetic works on the absolute price, and this factor
                                // restores its sign, so a negative base stays negative and a zero
                                // base gives 0.
                                SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
                            }
                            else
                            {
                                SQL.Add("V_XSBJJSJGB_JGBBJ=CEILING(RoundFix((abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0))*(case when V_XSBJJSJGB_JGBYSJDZ = 0 then 1 else V_XSBJJSJGB_JGBYSJDZ end)*"
                                    + System.Math.Pow(10, iXSWS) + ",8))/" + System.Math.Pow(10, iXSWS));

                                SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
                            }
                        }
                        else
                        {
                            // In the formula text, "JZ" becomes the XLXSBJDJJYZ_YZZ column prefix
                            // and "JGBJJ" becomes the rounded absolute base price, followed by the
                            // same round-up to iXSWS decimals.
                            SQL.Add(string.Format("V_XSBJJSJGB_JGBBJ=CEILING(RoundFix({0}*{1},8))/{1}", sJGBJSGS.Replace("JZ", "XLXSBJDJJYZ_YZZ").Replace("JGBJJ", "abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))"), System.Math.Pow(10, iXSWS)));

                            SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
                        }  
                    }
                    else if(sJSBLFS.Equals("C3"))
                    {
                        // C3 rounds up to the next multiple of 10. For example, 123.4 divided by
                        // 10 is 12.34, the ceiling is 13, and the result is 130.
                        if (sJGBJSGS.Equals("")){
                            if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
                            {
                                SQL.Add(" V_XSBJJSJGB_JGBBJ=CEILING(RoundFix((abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)*(case when V_XSBJJSJGB_JGBYSJDZ = 0 then 1 else V_XSBJJSJGB_JGBYSJDZ end),"
                                    + iXSWS.ToString().Trim() + ")/10)*10");

                                SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
                            }
                            else
                            {
                                SQL.Add(" V_XSBJJSJGB_JGBBJ=CEILING(RoundFix((abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0))*(case when V_XSBJJSJGB_JGBYSJDZ = 0 then 1 else V_XSBJJSJGB_JGBYSJDZ end),"
                                    + iXSWS.ToString().Trim() + ")/10)*10");

                                SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
                            }
                        }
                        else
                        {
                            // Applies the C3 multiple-of-10 rounding to the price table's formula,
                            // with the same substitutions as the C1/C2 formula branch.
                            SQL.Add(string.Format("V_XSBJJSJGB_JGBBJ=CEILING(RoundFix({0},{1})/10)*10", sJGBJSGS.Replace("JZ", "XLXSBJDJJYZ_YZZ").Replace("JGBJJ", "abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))"), iXSWS.ToString().Trim()));

                            SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
                        }
                    }

                    else
                    {
                        // Any other sJSBLFS value rounds normally to iXSWS decimals. Here JGBYSJDZ
                        // is applied after rounding, so the stored value can carry more decimals.
                        if (sJGBJSGS.Equals(""))
                        {
                            if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
                            {
                                SQL.Add("V_XSBJJSJGB_JGBBJ=(RoundFix((abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),"
                                    + iXSWS + ")*(case when V_XSBJJSJGB_JGBYSJDZ = 0 then 1 else V_XSBJJSJGB_JGBYSJDZ end))");

                                SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
                            }
                            else
                            {
                                SQL.Add("V_XSBJJSJGB_JGBBJ=(RoundFix((abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)),"
                                    + iXSWS + ")*(case when V_XSBJJSJGB_JGBYSJDZ = 0 then 1 else V_XSBJJSJGB_JGBYSJDZ end))");

                                SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
                            }
                        }
                        else
                        {
                            // Only the formula is rounded in this branch; no JGBYSJDZ factor is
                            // added to it.
                            SQL.Add(string.Format("V_XSBJJSJGB_JGBBJ=RoundFix({0},{1})", sJGBJSGS.Replace("JZ", "XLXSBJDJJYZ_YZZ").Replace("JGBJJ", "abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))"), iXSWS));

                            SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
                        }

                    }
                }
                else
                {
                    // This path has no JGBYSJDZ factor.
                    if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2"))
                    {
                        if (sJGBJSGS.Equals(""))
                        {
                            if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
                            {
                                // The C1/C2 and C3 built-in branches of this path take the
                                // absolute base price without rounding it first.
                                SQL.Add("V_XSBJJSJGB_JGBBJ=CEILING(RoundFix((abs(V_XSBJJSJGB_JGBJJ)+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)*"
                                    + System.Math.Pow(10, iXSWS) + ",8))/" + System.Math.Pow(10, iXSWS));

                                SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
                            }
                            else
                            {
                                SQL.Add("V_XSBJJSJGB_JGBBJ=CEILING(RoundFix((abs(V_XSBJJSJGB_JGBJJ)*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0))*"
                                    + System.Math.Pow(10, iXSWS) + ",8))/" + System.Math.Pow(10, iXSWS));

                                SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
                            }
                        }
                        else
                        {
                            // The formula branches of this path build the same text as on the
                            // integrated path.
                            SQL.Add(string.Format("V_XSBJJSJGB_JGBBJ=CEILING(RoundFix({0}*{1},8))/{1}", sJGBJSGS.Replace("JZ", "XLXSBJDJJYZ_YZZ").Replace("JGBJJ", "abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))"), System.Math.Pow(10, iXSWS)));

                            SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
                        }
                    }
                    else if (sJSBLFS.Equals("C3"))
                    {
                        if (sJGBJSGS.Equals(""))
                        {
                            if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
                            {
                                SQL.Add(" V_XSBJJSJGB_JGBBJ=CEILING(RoundFix((abs(V_XSBJJSJGB_JGBJJ)+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),"
                                    + iXSWS.ToString().Trim() + ")/10)*10");

                                SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
                            }
                            else
                            {
                                SQL.Add(" V_XSBJJSJGB_JGBBJ=CEILING(RoundFix((abs(V_XSBJJSJGB_JGBJJ)*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)),"
                                    + iXSWS.ToString().Trim() + ")/10)*10");

                                SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
                            }
                        }
                        else
                        {
                            SQL.Add(string.Format("V_XSBJJSJGB_JGBBJ=CEILING(RoundFix({0},{1})/10)*10", sJGBJSGS.Replace("JZ", "XLXSBJDJJYZ_YZZ").Replace("JGBJJ", "abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))"), iXSWS.ToString().Trim()));

                            SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
                        }
                    }
                    else 
                    {
                        if (sJGBJSGS.Equals(""))
                        {
                            if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
                            {
                                // The fallback mode of this path rounds the base price to iXSWS
                                // decimals before applying the factors.
                                SQL.Add("V_XSBJJSJGB_JGBBJ=RoundFix((abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),"
                                    + iXSWS + ")");

                                SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
                            }
                            else
                            {
                                SQL.Add("V_XSBJJSJGB_JGBBJ=RoundFix(abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)," +
                                    iXSWS + ")");

                                SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
                            }
                        }
                        else
                        {
                            SQL.Add(string.Format("V_XSBJJSJGB_JGBBJ=RoundFix({0},{1})", sJGBJSGS.Replace("JZ", "XLXSBJDJJYZ_YZZ").Replace("JGBJJ", "abs(RoundFix(V_XSBJJSJGB_JGBJJ," + iXSWS + "))"), iXSWS));

                            SQL.Add(" * (case when V_XSBJJSJGB_JGBJJ < 0 then (-1) when V_XSBJJSJGB_JGBJJ = 0 then 0 else 1 end) ");
                        }

                    }
                }
                // Parameters are bound only after the whole statement text is built. The MERGE
                // itself uses just pID and pBJDID.
                SQL.ParamByName("pID").Value = VnewID;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);
            }
            else
            {
                // With no factor rows, no new base price is computed; only the fill helper runs,
                // with empty lists.
                AddXLXSBJDJJYZ(dberp, SQL, VnewID, sBJDID, sMXBH, sJGBID, sJGBIDS, "", "", "", "", "", "");
            }
        }
    }
}
