/*
 * Recomputes the price columns WSBJ, HSBJ, WSBJM and HSBJM of one price table's detail rows in
 * XLXSJGBMX. It uses each row's base price and the factor values stored for that row in
 * XLXSJGBYZZ0, with one MERGE statement per call. ApplyCostAllocation first reads the table's
 * factors with their adjustment group, method and category, and hands the factor ids, grouped by
 * category, to AddPriceFactors. It then builds SQL text in one of two ways: from per-group
 * multipliers and an additive term, or by putting factor columns into the table's stored formula.
 * Both ways share one SqlBuilder, the same rounding modes and sign rules, and the same maintainer
 * columns.
 */
using System;
using System.Collections.Generic;
using static BraraRia.CableSalesQuote.Mac;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Model;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_WORKFLOW.Base;
using BraraRia.N_WORKFLOW.Base.Info;

namespace BraraRia.CableSalesQuote
{
	public partial class MaterialMarketPriceList
        : OperationBase
	{
        //构建使用基价
        public static void ApplyCostAllocation(TDatabase dberp, string sMXBH, string sJGBID, bool bInsertXLXSJGBYZZ0, string sJGCZBID, string sJGCZBBBID, int iXSWS, String sJSBLFS, String sWHRID, String sWHR, double maxXH)
        {
            // sJGBID selects the price table. When sJGCZBID and sJGCZBBBID are not blank, only
            // detail rows whose XLXSCLQD entry has that id and version are updated. A non-zero
            // maxXH limits the update to rows with a higher XH. iXSWS is the number of decimals
            // for WSBJ and HSBJ, sJSBLFS picks the rounding mode, and sWHR and sWHRID go to the
            // maintainer columns. sMXBH and bInsertXLXSJGBYZZ0 are only passed on to
            // AddPriceFactors.
            SqlBuilder sql = new SqlBuilder(dberp);

            sql.Clear();
            // Returns one row per factor of the table. The left joins keep factors that have no
            // XLXSTZYZ entry under MXBH 'JZJ'. For those factors the group, method and category
            // columns come back as DBNull, which ToString turns into an empty string. XLXSJGB_JSGS
            // comes from the table header, so every row carries the same value.
            sql.Add("select XLXSJGBYZ_YZID,XLXSTZYZ_JJFS,XLXSTZYZ_TJYZID,XLXSTZYZ_TJYS,XLXSJGB_JSGS ");
            sql.Add(" from XLXSJGBYZ");
            sql.Add(" left join XLXSJGB on XLXSJGB_JGBID = XLXSJGBYZ_JGBID ");
            sql.Add(" left join XLXSTZYZ on XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=XLXSJGBYZ_YZID");
            sql.Add(" where XLXSJGBYZ_JGBID=:pJGBID");
            // Sorting by XLXSTZYZ_TJYZID first puts all factors of one adjustment group next to
            // each other. Both group walks below detect a new group only when TJYZID differs from
            // the previous row. In any other order a group would be split into several terms that
            // share the same alias.
            sql.Add(" order by XLXSTZYZ_TJYZID,XLXSTZYZ_XSXH,XLXSJGBYZ_YZID");
            sql.ParamByName("pJGBID").Value = sJGBID;
            DataSet dsJGJDYZ = dberp.OpenDataSet(sql);
            // With no factor rows, only the final else branch runs: it calls AddPriceFactors, and
            // no price is recomputed.
            if (dsJGJDYZ.Tables[0].Rows.Count > 0)
            {
                // An empty JSGS selects the group-multiplier path; any other text is treated as a
                // formula and evaluated in SQL.
                string sJSGS = dsJGJDYZ.Tables[0].Rows[0]["XLXSJGB_JSGS"].ToString().Trim();
                // Seven comma-separated lists of factor ids, one for each XLXSTZYZ_TJYS category,
                // all handed to AddPriceFactors.
                string sUserJDYZID = "";
                string sUserKDYZID = "";
                string sUserJJYZID = "";
                string sUserSXYZID = "";
                string sUserZJYZID = "";
                string sUserCJJZ1ID = "";
                string sUserCJJZ2ID = "";
                for (int i = 0; i < dsJGJDYZ.Tables[0].Rows.Count; i++)
                {
                    // Rows are sorted by TJYS. An empty value, which includes factors without an
                    // XLXSTZYZ row, goes to the JD list; 1 goes to KD, 3 to JJ, 4 to SX, 5 to ZJ,
                    // 8 to CJJZ1 and 9 to CJJZ2. Any other value is left out of every list. Each
                    // id is followed by a comma, so ids JZ01 and JZ03 in the empty category build
                    // "JZ01,JZ03,".
                    if (dsJGJDYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals(""))
                    {
                        sUserJDYZID = sUserJDYZID + dsJGJDYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsJGJDYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("1"))
                    {
                        sUserKDYZID = sUserKDYZID + dsJGJDYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsJGJDYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("3"))
                    {
                        sUserJJYZID = sUserJJYZID + dsJGJDYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsJGJDYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("4"))
                    {
                        sUserSXYZID = sUserSXYZID + dsJGJDYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsJGJDYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("5"))
                    {
                        sUserZJYZID = sUserZJYZID + dsJGJDYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsJGJDYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("8"))
                    {
                        sUserCJJZ1ID = sUserCJJZ1ID + dsJGJDYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsJGJDYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("9"))
                    {
                        sUserCJJZ2ID = sUserCJJZ2ID + dsJGJDYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }                    
                }
                // Removes the trailing comma, so "JZ01,JZ03," becomes "JZ01,JZ03"; a category that
                // received no ids stays an empty string.
                sUserJDYZID = sUserJDYZID.TrimEnd(',');
                sUserKDYZID = sUserKDYZID.TrimEnd(',');
                sUserJJYZID = sUserJJYZID.TrimEnd(',');
                sUserSXYZID = sUserSXYZID.TrimEnd(',');
                sUserZJYZID = sUserZJYZID.TrimEnd(',');
                sUserCJJZ1ID = sUserCJJZ1ID.TrimEnd(',');
                sUserCJJZ2ID = sUserCJJZ2ID.TrimEnd(',');

                //添加各级系数值
                MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-Begin"));
                // Runs before either MERGE below, and both of them read XLXSJGBYZZ0 rows of this
                // table. The caller's flag, material list id, version and maxXH are passed on as
                // they are.
                AddPriceFactors(dberp, sMXBH, sJGBID, sUserJDYZID, sUserKDYZID, sUserJJYZID, sUserSXYZID, sUserZJYZID, sUserCJJZ1ID, sUserCJJZ2ID, bInsertXLXSJGBYZZ0, sJGCZBID, sJGCZBBBID, maxXH);
                MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-End"));

                // In the group-multiplier path, four SQL expressions are built up, one per method.
                // WSBJJG multiplies (1+v/100) over JD groups, HSBJJG multiplies 1/(1-v/100) over
                // KD groups, ZJYZJG adds v over JJ groups and CJJZJG multiplies an SX term over SX
                // groups. Here v is the group's summed factor column.
                if (sJSGS.Trim().Equals(""))
                {
                    // The seeds 1, 1, 0 and 1 are the neutral values of a product or a sum, so a
                    // method with no groups leaves the base unchanged.
                    string WSBJJG = "1";
                    string HSBJJG = "1";
                    string ZJYZJG = "0";
                    string CJJZJG = "1";

                    // The rows are walked as runs of equal TJYZID, and each run's method is taken
                    // from its first row. A term for the previous run is added only when the id
                    // changes. Example: runs A with JD and B with KD give WSBJJG
                    // "1*(1+JDYZZ_A/100.0)" and HSBJJG "1/(1-KDYZZ_B/100.0)". A run whose method
                    // is not one of the four adds no term.
                    string oldId = dsJGJDYZ.Tables[0].Rows[0]["XLXSTZYZ_TJYZID"].ToString().Trim();
                    string jjfs = dsJGJDYZ.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim();
                    for (int i = 1; i < dsJGJDYZ.Tables[0].Rows.Count; i++)
                    {
                        if (!oldId.Equals(dsJGJDYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim()))
                        {
                            // The SX term depends on the sign of the group value v: v of zero or
                            // more gives 1/(1-v/100), a negative v gives 1+v/100. So 20 yields
                            // 1.25 and -20 yields 0.8.
                            if (jjfs.Equals("JD"))
                                WSBJJG = WSBJJG + "*(1+JDYZZ_" + oldId + "/100.0)";
                            else if (jjfs.Equals("KD"))
                                HSBJJG = HSBJJG + "/(1-KDYZZ_" + oldId + "/100.0)";
                            else if (jjfs.Equals("JJ"))
                                ZJYZJG = ZJYZJG + "+JJYZZ_" + oldId;
                            else if (jjfs.Equals("SX"))
                                CJJZJG = CJJZJG + "*(case when SXYZZ_" + oldId + ">=0 then 1/(1-SXYZZ_" + oldId + "/100.0) else (1+SXYZZ_" + oldId + "/100.0) end)";
                            // The current row starts the next run; its id and method are used when
                            // that run is closed.
                            oldId = dsJGJDYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim();
                            jjfs = dsJGJDYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
                        }
                    }
                    // Adds the term for the last run, which the loop never closes because no later
                    // row changes the id.
                    if (jjfs.Equals("JD"))
                        WSBJJG = WSBJJG + "*(1+JDYZZ_" + oldId + "/100.0)";
                    else if (jjfs.Equals("KD"))
                        HSBJJG = HSBJJG + "/(1-KDYZZ_" + oldId + "/100.0)";
                    else if (jjfs.Equals("JJ"))
                        ZJYZJG = ZJYZJG + "+JJYZZ_" + oldId;
                    else if (jjfs.Equals("SX"))
                        CJJZJG = CJJZJG + "*(case when SXYZZ_" + oldId + ">=0 then 1/(1-SXYZZ_" + oldId + "/100.0) else (1+SXYZZ_" + oldId + "/100.0) end)";

                    // Two dictionaries of factor codes for the table. If either one is non-empty,
                    // each source row gets a flag JSYCBZ, and rows whose flag is not 'S' get
                    // negative prices further down.
                    Dictionary<string, string> jgb_btyz = XLBJDInfo.GetBaseTermFactors(sJGBID);
                    Dictionary<string, string> jgb_fgqcpyz = XLBJDInfo.GetNonStandardProductFactors(sJGBID);

                    {
                        // MERGE source sor has one row for each XLXSJGBYZZ0 row of the table,
                        // aliased JGBID and XH. It carries the four method results as JDYZZ,
                        // KDYZZ, JJYZZ and SXYZZ, and these are computed from the per-group sums
                        // that subquery a returns.
                        sql.Clear();
                        sql.Add(" merge into XLXSJGBMX tar ");
                        sql.Add(" using (  ");
                        // The four expressions name group columns such as JDYZZ_A, which subquery
                        // a creates. Both sides come from the same row walk with the same
                        // prefixes, so a prefix changed on one side only leaves a column name that
                        // does not exist.
                        sql.Add("select JGBID,XH," + WSBJJG + " as JDYZZ," + HSBJJG + " as KDYZZ," + ZJYZJG + " as JJYZZ," + CJJZJG + " as SXYZZ");
                        if (jgb_btyz.Count > 0 || jgb_fgqcpyz.Count > 0)
                            sql.Add(",JSYCBZ");
                        sql.Add(" from ");
                        sql.Add("(");
                        sql.Add(" select XLXSJGBYZZ0_JGBID as JGBID,XLXSJGBYZZ0_XH as XH,");
                        if (jgb_btyz.Count > 0 || jgb_fgqcpyz.Count > 0)
                        {
                            // SQL CASE returns the first WHEN that matches, so the zero checks for
                            // GetBaseTermFactors codes win over the -9999 checks. Each code has JZ
                            // removed to name its column, and its fourth character becomes the
                            // flag: JZ01 tests XLXSJGBYZZ0_YZZ01 and yields '1'. A code shorter
                            // than four characters makes Substring throw.
                            sql.Add(" case ");
                            if (jgb_btyz.Count > 0)
                            {
                                foreach (string code in jgb_btyz.Keys)
                                {
                                    string sYZCode = code;
                                    sql.Add(string.Format(" when XLXSJGBYZZ0_YZZ" + sYZCode.Replace("JZ", "") + " = 0 then '{0}' ", sYZCode.Substring(3, 1)));
                                }
                            }
                            if (jgb_fgqcpyz.Count > 0)
                            {
                                foreach (string code in jgb_fgqcpyz.Keys)
                                {
                                    string sYZCode = code;
                                    sql.Add(string.Format(" when XLXSJGBYZZ0_YZZ" + sYZCode.Replace("JZ", "") + " = -9999 then '{0}' ", sYZCode.Substring(3, 1)));
                                }
                            }
                            // Rows that match no marker get 'S'. The trailing comma is needed
                            // because the group sums follow in the same select list.
                            sql.Add(" else 'S' ");
                            sql.Add(" end as JSYCBZ, ");
                        }

                        //同一调价因子下的系数值相加
                        sql.Add(" (");
                        // Sums the factor columns of each TJYZID run into one column named after
                        // the method prefix and the group id. Rows (G1,JZ01), (G1,JZ02) and
                        // (G2,JZ05), with G1 as JD and G2 as KD, produce
                        // "(XLXSJGBYZZ0_YZZ01+XLXSJGBYZZ0_YZZ02) as JDYZZ_G1,(XLXSJGBYZZ0_YZZ05)
                        // as KDYZZ_G2". A method outside the four gets the alias YZZ_ plus the id,
                        // which the outer expressions never use.
                        sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}", dsJGJDYZ.Tables[0].Rows[0]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ", "")));
                        // oldId and jjfs go back to the first row, because the earlier walk left
                        // them at the last group.
                        oldId = dsJGJDYZ.Tables[0].Rows[0]["XLXSTZYZ_TJYZID"].ToString().Trim();
                        jjfs = dsJGJDYZ.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim();
                        for (int i = 1; i < dsJGJDYZ.Tables[0].Rows.Count; i++)
                        {
                            if (oldId.Equals(dsJGJDYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim()))
                            {
                                // Same group: the column is added to the open sum, with no new
                                // alias.
                                sql.Add(string.Format("+XLXSJGBYZZ0_YZZ{0}", dsJGJDYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ", "")));
                            }
                            else
                            {
                                // The group changed, so the open sum is closed under the previous
                                // group's alias, using the prefix that matches its method.
                                if (jjfs.Equals("JD"))
                                    sql.Add(") as JDYZZ_" + oldId);
                                else if (jjfs.Equals("KD"))
                                    sql.Add(") as KDYZZ_" + oldId);
                                else if (jjfs.Equals("JJ"))
                                    sql.Add(") as JJYZZ_" + oldId);
                                else if (jjfs.Equals("SX"))
                                    sql.Add(") as SXYZZ_" + oldId);
                                else
                                    sql.Add(") as YZZ_" + oldId);
                                oldId = dsJGJDYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim();
                                jjfs = dsJGJDYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
                                // The comma separates the new group's sum from the alias just
                                // written.
                                sql.Add(",(");
                                sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}", dsJGJDYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ", "")));
                            }
                        }
                        // Closes the sum of the last group, which the loop leaves open.
                        if (jjfs.Equals("JD"))
                            sql.Add(") as JDYZZ_" + oldId);
                        else if (jjfs.Equals("KD"))
                            sql.Add(") as KDYZZ_" + oldId);
                        else if (jjfs.Equals("JJ"))
                            sql.Add(") as JJYZZ_" + oldId);
                        else if (jjfs.Equals("SX"))
                            sql.Add(") as SXYZZ_" + oldId);
                        else
                            sql.Add(") as YZZ_" + oldId);

                        // Every factor row of the table is a candidate; the filters below narrow
                        // the set.
                        sql.Add(" from XLXSJGBYZZ0");

                        // When a material list id is given, each factor row is joined to its
                        // detail row, and that row to its XLXSCLQD entry by XLXHID, XLGGID, XLBZID
                        // and DYDJID. The WHERE conditions on XLXSCLQD then remove every row that
                        // has no matching entry, so in effect the left joins act as filters.
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" left join XLXSJGBMX on XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XH=XLXSJGBYZZ0_XH");
                            sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sql.Add(" where XLXSJGBYZZ0_JGBID=:pJGBID ");

                        // The id and version parameters are bound only when their conditions are
                        // in the text, and they are trimmed the same way as the test above.
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" and XLXSCLQD_JGCZBID = :pJGCZBID");
                            sql.Add(" and XLXSCLQD_JGCZBBBID = :pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }

                        //添加最大xh条件
                        if (maxXH != 0)
                        {
                            // A non-zero maxXH limits the update to rows with a higher XH: 120
                            // leaves rows 121 and up. Zero means no limit.
                            sql.Add(" and XLXSJGBYZZ0_XH > :pmaxXH");
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }

                        sql.Add(" ) a");
                        sql.Add(" )  sor ");
                        // Only existing detail rows of this table with the same XH and SYXH 0 are
                        // updated. There is no WHEN NOT MATCHED part, so a source row without such
                        // a detail row changes nothing.
                        sql.Add(" on( ");
                        sql.Add(" XLXSJGBMX_JGBID=:pJGBID ");
                        sql.Add(" and XLXSJGBMX_JGBID=sor.JGBID ");
                        sql.Add(" and XLXSJGBMX_XH=XH ");
                        sql.Add(" and XLXSJGBMX_SYXH=0 ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set ");

                        //加价因子先加后乘，否则先乘后加
                        bool bJJFirst = XLBJDUtils.JJFirst_JGBYZ(sJGBID);
                        // Nulls fall back to defaults: 1 for a product and 0 for the additive
                        // term. A null group sum inside a product makes the whole product null, so
                        // that method falls back to 1. bJJFirst sets the order of steps. With base
                        // 100, JDYZZ 1.1 and JJYZZ 5, true gives (100+5)*1.1 = 115.5 and false
                        // gives 100*1.1+5 = 115.
                        string sFactors = "*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)";
                        // For the per-unit prices WSJJM and HSJJM, the additive term depends on
                        // XLXSJGBMX_JLDW. 'Km' or '千米' scales JJYZZ by 0.001, 'M' or '米' keeps it,
                        // and any other unit drops it. With JJYZZ 5, a Km row adds 0.005.
                        string sJLDWJJ = " case when XLXSJGBMX_JLDW in ('Km','千米') then 0.001 when XLXSJGBMX_JLDW in ('M','米') then 1 else 0 end * isnull(JJYZZ,0)";
                        string sWSJJ, sHSJJ, sWSJJM, sHSJJM;
                        if (bJJFirst)
                        {
                            // The base is used as its absolute value; its sign is applied again
                            // when the price is assigned.
                            sWSJJ = "(abs(isnull(XLXSJGBMX_WSJJ,0))+isnull(JJYZZ,0))" + sFactors;
                            sHSJJ = "(abs(isnull(XLXSJGBMX_HSJJ,0))+isnull(JJYZZ,0))" + sFactors;
                            sWSJJM = "(abs(isnull(XLXSJGBMX_WSJJM,0))+" + sJLDWJJ + ")" + sFactors;
                            sHSJJM = "(abs(isnull(XLXSJGBMX_HSJJM,0))+" + sJLDWJJ + ")" + sFactors;
                        }
                        else
                        {
                            sWSJJ = "(abs(isnull(XLXSJGBMX_WSJJ,0))" + sFactors + "+isnull(JJYZZ,0))";
                            sHSJJ = "(abs(isnull(XLXSJGBMX_HSJJ,0))" + sFactors + "+isnull(JJYZZ,0))";
                            sWSJJM = "(abs(isnull(XLXSJGBMX_WSJJM,0))" + sFactors + "+" + sJLDWJJ + ")";
                            sHSJJM = "(abs(isnull(XLXSJGBMX_HSJJM,0))" + sFactors + "+" + sJLDWJJ + ")";
                        }

                        string sWSBJ, sHSBJ;
                        // C1 and C2 round up to iXSWS decimals. With iXSWS 2, the value is
                        // multiplied by 100, RoundFix to 8 places is applied, CEILING goes up to
                        // the next integer, and the result is divided by 100, so 12.341 becomes
                        // 12.35. Math.Pow returns a double, which appears in the SQL text as 100.
                        if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2"))
                        {
                            sWSBJ = string.Format("CEILING(RoundFix({0}*{1},8))/{1}", sWSJJ, Math.Pow(10, iXSWS));
                            sHSBJ = string.Format("CEILING(RoundFix({0}*{1},8))/{1}", sHSJJ, Math.Pow(10, iXSWS));
                        }
                        else if (sJSBLFS.Equals("C3"))
                        {
                            // C3 rounds up to a multiple of ten after RoundFix to iXSWS places:
                            // 123.4 gives CEILING(12.34)*10 = 130.
                            sWSBJ = string.Format(" CEILING(RoundFix({0},{1})/10)*10", sWSJJ, iXSWS.ToString().Trim());
                            sHSBJ = string.Format(" CEILING(RoundFix({0},{1})/10)*10", sHSJJ, iXSWS.ToString().Trim());
                        }
                        else
                        {
                            // Any other mode, including an empty one, applies only RoundFix to
                            // iXSWS places.
                            sWSBJ = "RoundFix(" + sWSJJ + "," + iXSWS + ")";
                            sHSBJ = "RoundFix(" + sHSJJ + "," + iXSWS + ")";
                        }
                        // Per-unit prices always use six places, whatever the mode.
                        string sWSBJM = "RoundFix(" + sWSJJM + ",6) ";
                        string sHSBJM = "RoundFix(" + sHSJJM + ",6) ";

                        //某些JSYCBZ取值不是S的条目设置为负值
                        if (jgb_btyz.Count > 0 || jgb_fgqcpyz.Count > 0)
                        {
                            // Each price is multiplied by the sign of its base column, because the
                            // base entered the calculation as an absolute value. WSJJ -100 with a
                            // result of 110 gives -110, and a zero or null base gives 0 even when
                            // an additive term applies. Rows whose JSYCBZ is not 'S' get the
                            // negated absolute value instead, so they are stored as zero or
                            // negative.
                            sql.Add("XLXSJGBMX_WSBJ=");
                            sql.Add(" case when JSYCBZ='S' then ");
                            sql.Add(sWSBJ);
                            sql.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                            sql.Add("else ABS(");
                            sql.Add(sWSBJ);
                            sql.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                            sql.Add(" )*-1  end ,");

                            sql.Add("XLXSJGBMX_HSBJ=");
                            sql.Add(" case when JSYCBZ='S' then ");
                            sql.Add(sHSBJ);
                            sql.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                            sql.Add("else ABS(");
                            sql.Add(sHSBJ);
                            sql.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                            sql.Add(" )*-1  end ,");

                            sql.Add("XLXSJGBMX_WSBJM=");
                            sql.Add(" case when JSYCBZ='S' then ");
                            sql.Add(sWSBJM);
                            sql.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ");
                            sql.Add("else ABS(");
                            sql.Add(sWSBJM);
                            sql.Add(" )*-1  end ,");

                            sql.Add("XLXSJGBMX_HSBJM=");
                            sql.Add(" case when JSYCBZ='S' then ");
                            sql.Add(sHSBJM);
                            sql.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ");
                            sql.Add("else ABS(");
                            sql.Add(sHSBJM);
                            sql.Add(" )*-1  end ,");
                        }
                        else
                        {
                            // With no marker factors, every row takes the signed result directly.
                            // Each assignment ends with a comma because the maintainer columns
                            // follow.
                            sql.Add("XLXSJGBMX_WSBJ=" + sWSBJ);
                            sql.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ,");
                            sql.Add("XLXSJGBMX_HSBJ=" + sHSBJ);
                            sql.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ,");
                            sql.Add("XLXSJGBMX_WSBJM=" + sWSBJM);
                            sql.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ,");
                            sql.Add("XLXSJGBMX_HSBJM=" + sHSBJM);
                            sql.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ,");
                        }

                        // The maintainer columns are set on every updated row. WHSJ receives the
                        // local time as text, formatted by the current culture.
                        sql.Add("       XLXSJGBMX_WHR=:pWHR, ");
                        sql.Add("       XLXSJGBMX_WHRID=:pWHRID, ");
                        sql.Add("       XLXSJGBMX_WHSJ=:pWHSJ ");
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pWHR").Value = sWHR;
                        sql.ParamByName("pWHRID").Value = sWHRID;
                        sql.ParamByName("pWHSJ").Value = DateTime.Now.ToString();
                        string shecheng = sql.Text;
                        MacLog.TraceFormat(string.Format("DoCPJJ-merge-Begin"));
                        // The whole update runs as one statement. Nothing here catches an error,
                        // so a failure reaches the caller.
                        dberp.ExecSQL(sql);
                        MacLog.TraceFormat(string.Format("DoCPJJ-merge-End"));
                    }
                }
                //构建其他基价
                else
                {
                    // In the formula path, jgb_jjao maps formula codes to a method. Codes whose
                    // method is JJ are rewritten in two copies of the formula: RSHL multiplies
                    // them by 0.001 and QZ by 0. So "JGBJJ*JZ01+JZ02" with JZ02 as JJ gives RSHL
                    // "JGBJJ*JZ01+0.001 * JZ02" and QZ "JGBJJ*JZ01+0 * JZ02". sJSGS keeps the
                    // unchanged formula.
                    Dictionary<string, string> jgb_jjao = GetItemSettlementMethods(sJGBID);
                    Dictionary<string, string> jgb_btyz = XLBJDInfo.GetBaseTermFactors(sJGBID);
                    Dictionary<string, string> jgb_fgqcpyz = XLBJDInfo.GetNonStandardProductFactors(sJGBID);

                    string RSHL = sJSGS;
                    string QZ = sJSGS;

                    //公式里有建安比例系数则变相乘
                    foreach (string code in jgb_jjao.Keys)
                    {
                        if (jgb_jjao[code].Equals("JJ"))
                        {
                            RSHL = RSHL.Replace(code, string.Format("{0} * {1}", "0.001", code));
                            QZ = QZ.Replace(code, string.Format("{0} * {1}", "0", code));
                        }
                    }

                    {
                        // The source selects the ten fixed columns XLXSJGBYZZ0_YZZ01 to YZZ10 as
                        // they are, so the formula can use only JZ01 to JZ10. The optional JSYCBZ
                        // flag follows the same first-match rules as in the other path.
                        sql.Clear();
                        sql.Add(" merge into XLXSJGBMX tar ");
                        sql.Add(" using (  ");
                        sql.Add("select JGBID,XH,XLXSJGBYZZ0_YZZ01,XLXSJGBYZZ0_YZZ02,XLXSJGBYZZ0_YZZ03,XLXSJGBYZZ0_YZZ04,XLXSJGBYZZ0_YZZ05,XLXSJGBYZZ0_YZZ06,XLXSJGBYZZ0_YZZ07,XLXSJGBYZZ0_YZZ08,XLXSJGBYZZ0_YZZ09,XLXSJGBYZZ0_YZZ10 ");
                        if (jgb_btyz.Count > 0 || jgb_fgqcpyz.Count > 0)
                            sql.Add(",JSYCBZ");
                        sql.Add(" from ");
                        sql.Add("(");
                        sql.Add(" select XLXSJGBYZZ0_JGBID as JGBID,XLXSJGBYZZ0_XH as XH,XLXSJGBYZZ0_YZZ01,XLXSJGBYZZ0_YZZ02,XLXSJGBYZZ0_YZZ03,XLXSJGBYZZ0_YZZ04,XLXSJGBYZZ0_YZZ05,XLXSJGBYZZ0_YZZ06,XLXSJGBYZZ0_YZZ07,XLXSJGBYZZ0_YZZ08,XLXSJGBYZZ0_YZZ09,XLXSJGBYZZ0_YZZ10 ");
                        if (jgb_btyz.Count > 0 || jgb_fgqcpyz.Count > 0)
                        {
                            // The leading comma is needed here because the column list before it
                            // ends without one.
                            sql.Add(" , case ");
                            if (jgb_btyz.Count > 0)
                            {
                                foreach (string code in jgb_btyz.Keys)
                                {
                                    string sYZCode = code;
                                    sql.Add(string.Format(" when XLXSJGBYZZ0_YZZ" + sYZCode.Replace("JZ", "") + " = 0 then '{0}' ", sYZCode.Substring(3, 1)));
                                }
                            }
                            if (jgb_fgqcpyz.Count > 0)
                            {
                                foreach (string code in jgb_fgqcpyz.Keys)
                                {
                                    string sYZCode = code;
                                    sql.Add(string.Format(" when XLXSJGBYZZ0_YZZ" + sYZCode.Replace("JZ", "") + " = -9999 then '{0}' ", sYZCode.Substring(3, 1)));
                                }
                            }
                            sql.Add(" else 'S' ");
                            sql.Add(" end as JSYCBZ ");
                        }
                        sql.Add(" from XLXSJGBYZZ0");

                        // The same optional material-list filter as in the other path: left joins
                        // plus WHERE conditions on the XLXSCLQD id and version.
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" left join XLXSJGBMX on XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XH=XLXSJGBYZZ0_XH");
                            sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }

                        sql.Add(" where XLXSJGBYZZ0_JGBID=:pJGBID ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" and XLXSCLQD_JGCZBID = :pJGCZBID");
                            sql.Add(" and XLXSCLQD_JGCZBBBID = :pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        //添加最大xh条件
                        if (maxXH != 0)
                        {
                            // The same XH limit: only rows above a non-zero maxXH are updated.
                            sql.Add(" and XLXSJGBYZZ0_XH > :pmaxXH");
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }
                        sql.Add(" ) a");
                        sql.Add(" )  sor ");
                        sql.Add(" on( ");
                        sql.Add(" XLXSJGBMX_JGBID=:pJGBID ");
                        sql.Add(" and XLXSJGBMX_JGBID=sor.JGBID ");
                        sql.Add(" and XLXSJGBMX_XH=XH ");
                        sql.Add(" and XLXSJGBMX_SYXH=0 ");
                        // Unlike the other path, only detail rows whose unit is 'M', 'Km', '米' or
                        // '千米' are updated; rows in any other unit keep their prices.
                        sql.Add(" and XLXSJGBMX_JLDW in ('M','Km','米','千米') ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set ");
                        // In each formula, JZ becomes XLXSJGBYZZ0_YZZ and JGBJJ becomes the
                        // absolute base of the column being set. For WSBJ, "JGBJJ*(1+JZ01/100)"
                        // becomes "abs(isnull(XLXSJGBMX_WSJJ,0))*(1+XLXSJGBYZZ0_YZZ01/100)".
                        // Rounding, sign restoration and the negative flag work as in the other
                        // path.
                        if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2"))
                        {
                            if (jgb_btyz.Count > 0 || jgb_fgqcpyz.Count > 0)
                            {
                                sql.Add("XLXSJGBMX_WSBJ=");
                                sql.Add(" case when JSYCBZ='S' then ");
                                sql.Add(string.Format("CEILING(RoundFix({0}*{1},8))/{1}",
                                                        sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))")
                                                        , Math.Pow(10, iXSWS)));
                                sql.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                                sql.Add("else ABS(");
                                sql.Add(string.Format("CEILING(RoundFix({0}*{1},8))/{1}",
                                                        sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))")
                                                        , Math.Pow(10, iXSWS)));
                                sql.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                                sql.Add(" )*-1  end ,");

                                sql.Add("XLXSJGBMX_HSBJ=");
                                sql.Add(" case when JSYCBZ='S' then ");
                                sql.Add(string.Format("CEILING(RoundFix({0}*{1},8))/{1}",
                                                        sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))")
                                                        , Math.Pow(10, iXSWS)));
                                sql.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                                sql.Add("else ABS(");
                                sql.Add(string.Format("CEILING(RoundFix({0}*{1},8))/{1}",
                                                        sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))")
                                                        , Math.Pow(10, iXSWS)));
                                sql.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                                sql.Add(" )*-1  end ,");

                                sql.Add("XLXSJGBMX_WSBJM=");
                                sql.Add(" case when JSYCBZ='S' then ");
                                // Per-unit prices choose the formula copy by unit. Km rows use
                                // RSHL, so JJ codes count one thousandth; M rows use the plain
                                // formula; any other unit uses QZ, where JJ codes count zero. The
                                // result is rounded to six places.
                                sql.Add(string.Format("RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ",
                                                         RSHL.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"),
                                                         sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"),
                                                         QZ.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                                sql.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ");
                                sql.Add("else ABS(");
                                sql.Add(string.Format("RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ",
                                                        RSHL.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"),
                                                        sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"),
                                                        QZ.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                                sql.Add(" )*-1  end ,");

                                sql.Add("XLXSJGBMX_HSBJM=");
                                sql.Add(" case when JSYCBZ='S' then ");
                                sql.Add(string.Format("RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ",
                                                         RSHL.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"),
                                                         sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"),
                                                         QZ.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))")));
                                sql.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ");
                                sql.Add("else ABS(");
                                sql.Add(string.Format("RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ",
                                                         RSHL.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"),
                                                         sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"),
                                                         QZ.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))")));
                                sql.Add(" )*-1  end ,");
                            }
                            else
                            {
                                // With no marker factors, the same expressions are assigned
                                // directly, each multiplied by the sign of its base column.
                                sql.Add(string.Format("XLXSJGBMX_WSBJ=CEILING(RoundFix({0}*{1},8))/{1}",
                                                        sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))")
                                                        , Math.Pow(10, iXSWS)));
                                sql.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ,");
                                sql.Add(string.Format("XLXSJGBMX_HSBJ=CEILING(RoundFix({0}*{1},8))/{1}",
                                                        sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))")
                                                        , Math.Pow(10, iXSWS)));
                                sql.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ,");
                                sql.Add(string.Format("XLXSJGBMX_WSBJM=RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ",
                                                         RSHL.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"),
                                                         sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"),
                                                         QZ.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                                sql.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end), ");
                                sql.Add(string.Format("XLXSJGBMX_HSBJM=RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ",
                                                         RSHL.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"),
                                                         sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"),
                                                         QZ.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))")));
                                sql.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end), ");
                            }
                        }
                        else if (sJSBLFS.Equals("C3"))
                        {
                            // C3 rounds each WSBJ and HSBJ result up to a multiple of ten, as in
                            // the other path; per-unit prices still use six places.
                            if (jgb_btyz.Count > 0 || jgb_fgqcpyz.Count > 0)
                            {
                                sql.Add("XLXSJGBMX_WSBJ=");
                                sql.Add(" case when JSYCBZ='S' then ");
                                sql.Add(string.Format("CEILING(RoundFix({0},{1})/10)*10",
                                                        sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))"), iXSWS.ToString().Trim()));
                                sql.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                                sql.Add("else ABS(");
                                sql.Add(string.Format("CEILING(RoundFix({0},{1})/10)*10",
                                                        sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))"), iXSWS.ToString().Trim()));
                                sql.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                                sql.Add(" )*-1  end ,");

                                sql.Add("XLXSJGBMX_HSBJ=");
                                sql.Add(" case when JSYCBZ='S' then ");
                                sql.Add(string.Format("CEILING(RoundFix({0},{1})/10)*10",
                                                        sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))"), iXSWS.ToString().Trim()));
                                sql.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                                sql.Add("else ABS(");
                                sql.Add(string.Format("CEILING(RoundFix({0},{1})/10)*10",
                                                        sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))"), iXSWS.ToString().Trim()));
                                sql.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                                sql.Add(" )*-1  end ,");

                                sql.Add("XLXSJGBMX_WSBJM=");
                                sql.Add(" case when JSYCBZ='S' then ");
                                sql.Add(string.Format("RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ",
                                                         RSHL.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"), sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"), QZ.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                                sql.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ");
                                sql.Add("else ABS(");
                                sql.Add(string.Format("RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ",
                                                        RSHL.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"), sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"), QZ.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                                sql.Add(" )*-1  end ,");

                                sql.Add("XLXSJGBMX_HSBJM=");
                                sql.Add(" case when JSYCBZ='S' then ");
                                sql.Add(string.Format("RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ",
                                                         RSHL.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"), sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"), QZ.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))")));
                                sql.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ");
                                sql.Add("else ABS(");
                                sql.Add(string.Format("RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ",
                                                         RSHL.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"), sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"), QZ.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))")));
                                sql.Add(" )*-1  end ,");
                            }
                            else
                            {
                                sql.Add(string.Format("XLXSJGBMX_WSBJ = CEILING(RoundFix({0},{1})/10)*10",
                                                         sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))"), iXSWS.ToString().Trim()));
                                sql.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ,");
                                sql.Add(string.Format("XLXSJGBMX_HSBJ = CEILING(RoundFix({0},{1})/10)*10",
                                                        sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))"), iXSWS.ToString().Trim()));
                                sql.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ,");
                                sql.Add(string.Format("XLXSJGBMX_WSBJM=RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ",
                                                         RSHL.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"),
                                                         sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"),
                                                         QZ.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                                sql.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) , ");
                                sql.Add(string.Format("XLXSJGBMX_HSBJM=RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ",
                                                         RSHL.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"),
                                                         sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"),
                                                         QZ.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"))); sql.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end), ");
                            }
                        }
                        else
                        {
                            // Any other mode rounds WSBJ and HSBJ to iXSWS places with RoundFix
                            // only, and per-unit prices to six.
                            if (jgb_btyz.Count > 0 || jgb_fgqcpyz.Count > 0)
                            {
                                sql.Add("XLXSJGBMX_WSBJ=");
                                sql.Add(" case when JSYCBZ='S' then ");
                                sql.Add(string.Format("RoundFix({0},{1})",
                                                         sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))"), iXSWS));
                                sql.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                                sql.Add("else ABS(");
                                sql.Add(string.Format("RoundFix({0},{1})",
                                                        sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))"), iXSWS));
                                sql.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                                sql.Add(" )*-1  end ,");

                                sql.Add("XLXSJGBMX_HSBJ=");
                                sql.Add(" case when JSYCBZ='S' then ");
                                sql.Add(string.Format("RoundFix({0},{1})",
                                                         sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))"), iXSWS));
                                sql.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                                sql.Add("else ABS(");
                                sql.Add(string.Format("RoundFix({0},{1})",
                                                         sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))"), iXSWS));
                                sql.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                                sql.Add(" )*-1  end , ");

                                sql.Add("XLXSJGBMX_WSBJM=");
                                sql.Add(" case when JSYCBZ='S' then ");
                                sql.Add(string.Format("RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ",
                                                         RSHL.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"), sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"), QZ.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                                sql.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ");
                                sql.Add("else ABS(");
                                sql.Add(string.Format("RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ",
                                                        RSHL.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"), sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"), QZ.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                                sql.Add(" )*-1  end ,");

                                sql.Add("XLXSJGBMX_HSBJM=");
                                sql.Add(" case when JSYCBZ='S' then ");
                                sql.Add(string.Format("RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ",
                                                         RSHL.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"), sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"), QZ.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))")));
                                sql.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ");
                                sql.Add("else ABS(");
                                sql.Add(string.Format("RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ",
                                                         RSHL.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"), sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"), QZ.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))")));
                                sql.Add(" )*-1  end ,");
                            }
                            else
                            {
                                sql.Add(string.Format("XLXSJGBMX_WSBJ=RoundFix({0},{1})",
                                                        sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))"), iXSWS));
                                sql.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ,");
                                sql.Add(string.Format("XLXSJGBMX_HSBJ=RoundFix({0},{1})",
                                                         sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))"), iXSWS));
                                sql.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ,");
                                sql.Add(string.Format("XLXSJGBMX_WSBJM=RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ",
                                                         RSHL.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"),
                                                         sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))"),
                                                         QZ.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                                sql.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end), ");
                                sql.Add(string.Format("XLXSJGBMX_HSBJM=RoundFix(case when XLXSJGBMX_JLDW in ('Km','千米') then {0} when XLXSJGBMX_JLDW in ('M','米') then {1} else {2} end,6) ",
                                                        RSHL.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"),
                                                        sJSGS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"),
                                                        QZ.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))"))); 
                                sql.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end), ");
                            }
                        }
                        // The same maintainer columns as in the other path, set on every updated
                        // row.
                        sql.Add("       XLXSJGBMX_WHR=:pWHR, ");
                        sql.Add("       XLXSJGBMX_WHRID=:pWHRID, ");
                        sql.Add("       XLXSJGBMX_WHSJ=:pWHSJ ");
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pWHR").Value = sWHR;
                        sql.ParamByName("pWHRID").Value = sWHRID;
                        sql.ParamByName("pWHSJ").Value = DateTime.Now.ToString();
                        string shecheng = sql.Text;
                        MacLog.TraceFormat(string.Format("DoCPJJ-merge-Begin"));
                        // Runs the formula-path update as one statement; errors reach the caller.
                        dberp.ExecSQL(sql);
                        MacLog.TraceFormat(string.Format("DoCPJJ-merge-End"));
                    }
                }
            }
            else
            {
                //添加各级系数值
                MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-Begin"));                
                // With no factor rows, AddPriceFactors gets empty category lists and always true
                // for bInsertXLXSJGBYZZ0, whatever the caller passed. No MERGE runs, so XLXSJGBMX
                // prices stay as they are.
                AddPriceFactors(dberp, sMXBH, sJGBID, "", "", "", "", "", "", "",true,sJGCZBID,sJGCZBBBID, maxXH);
                MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-End"));
            }
        }
	}
}
