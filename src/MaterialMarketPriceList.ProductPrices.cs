/*
 * Recomputes the quoted prices on the line items of one price table (XLXSJGBMX rows for sJGBID)
 * from each line's base price and the per-line factor values in XLXSJGBYZZ0. DoCPJJ first reads
 * the table's factors with their group (TJYZID), pricing mode (JJFS) and category (TJYS). It sorts
 * their IDs into category lists and passes them to AddPriceFactors, and only after that call does
 * it build one MERGE statement. When the table has no formula, the MERGE combines factor groups
 * into multiplier and additive terms. When it has one, columns are substituted into the formula
 * text. Both paths round according to sJSBLFS and iXSWS and stamp the maintainer fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Data;
using BraraRia.N_MISPRO.Reflection;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public partial class MaterialMarketPriceList : OperationBase
    {
        /// <summary>
        /// 获取成品价格
        /// </summary>
        public static void DoCPJJ(TDatabase dberp, string sMXBH, string sJGBID, bool bInsertXLXSJGBYZZ0,
                                  string sJGCZBID, string sJGCZBBBID, int iXSWS, string sJSBLFS,
                                  string sWHRID, string sWHR, double maxXH, string sBJU003)
        {
            // One SqlBuilder is reused, first for the factor query and then for the MERGE. Each
            // use starts with Clear, and each parameter here is set after the text that names it
            // has been added.
            SqlBuilder sqlStr = new SqlBuilder(dberp);
            sqlStr.Clear();
            // Reads every factor attached to price table sJGBID. The left joins keep factors that
            // have no XLXSTZYZ row under MXBH 'JZJ'. For those factors TJYZID, JJFS and TJYS come
            // back as DBNull, whose ToString is an empty string. They therefore fall into the
            // blank-category list and form a group with an empty TJYZID. XLXSJGB_JSGS repeats on
            // every row because it is joined by JGBID.
            sqlStr.Add("select XLXSJGBYZ_YZID,XLXSTZYZ_JJFS,XLXSTZYZ_TJYZID,XLXSTZYZ_TJYS,XLXSJGB_JSGS ");
            sqlStr.Add(" from XLXSJGBYZ");
            sqlStr.Add(" left join XLXSJGB on XLXSJGB_JGBID = XLXSJGBYZ_JGBID ");
            sqlStr.Add(" left join XLXSTZYZ on XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=XLXSJGBYZ_YZID");
            sqlStr.Add(" where XLXSJGBYZ_JGBID=:pJGBID");
            // Ordering by TJYZID keeps the factors of one group next to each other. Both grouping
            // loops further down rely on this, because they only close a group when TJYZID changes
            // from one row to the next. Row 0 also seeds those loops, so this order decides which
            // group comes first.
            sqlStr.Add(" order by XLXSTZYZ_TJYZID,XLXSTZYZ_XSXH,XLXSJGBYZ_YZID");
            sqlStr.ParamByName("pJGBID").Value = sJGBID;
            var dsYZJGB = dberp.OpenDataSet(sqlStr);
            // With no factor rows, only the else branch at the end runs: it calls AddPriceFactors
            // with empty lists and performs no price update.
            if (dsYZJGB.Tables[0].Rows.Count > 0)
            {
                // JSGS is the table's own price formula. An empty value selects the grouped-factor
                // path, and any other text selects the formula-substitution path further down.
                string sPXSFS = dsYZJGB.Tables[0].Rows[0]["XLXSJGB_JSGS"].ToString().Trim();//计算系统中科学公式的处理方式
                // These are comma-separated factor ID lists, one per TJYS category. Each one
                // carries a trailing comma while the loop builds it and is trimmed after the loop.
                string sJDYZ = "";
                string sKDYZ = "";
                string sJJYZ = "";
                string sJJYZYZWJSD = "";
                string sSXYZ = "";
                string sHSYZ = "";
                string sWSYZ = "";

                for (int gi = 0; gi < dsYZJGB.Tables[0].Rows.Count; gi++)
                {
                    // Sorts each factor ID by TJYS: blank goes to sJDYZ, '1' to sKDYZ, '3' to
                    // sJJYZ, '4' to sJJYZYZWJSD, '5' to sSXYZ, '8' to sHSYZ and '9' to sWSYZ. Any
                    // other category value is left out of every list. For rows (A, blank), (B,
                    // '1') and (C, blank), sJDYZ becomes 'A,C,' and sKDYZ becomes 'B,' before
                    // trimming.
                    if (dsYZJGB.Tables[0].Rows[gi]["XLXSTZYZ_TJYS"].ToString().Trim().Equals(""))
                    {
                        sJDYZ = sJDYZ + dsYZJGB.Tables[0].Rows[gi]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsYZJGB.Tables[0].Rows[gi]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("1"))
                    {
                        sKDYZ = sKDYZ + dsYZJGB.Tables[0].Rows[gi]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsYZJGB.Tables[0].Rows[gi]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("3"))
                    {
                        sJJYZ = sJJYZ + dsYZJGB.Tables[0].Rows[gi]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsYZJGB.Tables[0].Rows[gi]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("4"))
                    {
                        sJJYZYZWJSD = sJJYZYZWJSD + dsYZJGB.Tables[0].Rows[gi]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsYZJGB.Tables[0].Rows[gi]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("5"))
                    {
                        sSXYZ = sSXYZ + dsYZJGB.Tables[0].Rows[gi]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsYZJGB.Tables[0].Rows[gi]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("8"))
                    {
                        sHSYZ = sHSYZ + dsYZJGB.Tables[0].Rows[gi]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsYZJGB.Tables[0].Rows[gi]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("9"))
                    {
                        sWSYZ = sWSYZ + dsYZJGB.Tables[0].Rows[gi]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                }
                // Removes the trailing separator the loop leaves behind. A list that received no
                // IDs stays an empty string, the same value the no-factor call at the end passes
                // explicitly.
                sJDYZ = sJDYZ.TrimEnd(',');
                sKDYZ = sKDYZ.TrimEnd(',');
                sJJYZ = sJJYZ.TrimEnd(',');
                sJJYZYZWJSD = sJJYZYZWJSD.TrimEnd(',');
                sSXYZ = sSXYZ.TrimEnd(',');
                sHSYZ = sHSYZ.TrimEnd(',');
                sWSYZ = sWSYZ.TrimEnd(',');

                Mac.MacLog.TraceFormat("AddXLXSJGBYZZ0-Begin");
                // Receives the seven category lists plus the insert flag, price-version IDs, maxXH
                // and quote unit. It runs before either MERGE is built, and both MERGE statements
                // read XLXSJGBYZZ0 rows for this JGBID.
                AddPriceFactors(dberp, sMXBH, sJGBID, sJDYZ, sKDYZ, sJJYZ, sJJYZYZWJSD, sSXYZ, sHSYZ, sWSYZ, bInsertXLXSJGBYZZ0,
                               sJGCZBID, sJGCZBBBID, maxXH, sBJU003);
                Mac.MacLog.TraceFormat("AddXLXSJGBYZZ0-End");

                // Builds a SQL CASE that turns a line item's unit (XLXSJGBMX_JLDW) into a factor.
                // That factor is applied to additive amounts in the per-unit price columns. A
                // metre line gives 1 and a kilometre line gives 0.001, whatever the quote unit.
                // Kilogram and tonne lines use the material weight XLXSCLQD_CLZL and depend on
                // sBJU003. Units not listed give 0, which removes the additive part for that line.
                string sJS_CJLY = string.Empty;
                sJS_CJLY += "        (case when XLXSJGBMX_JLDW in ('M', '米') then 1";
                sJS_CJLY += "             when  XLXSJGBMX_JLDW in ('Km', '千米') then 0.001  ";
                // Quote unit in kilometres: a kilogram line gives CLZL/1000 and a tonne line gives
                // CLZL/1000000.0, so CLZL 2000000 on a tonne line yields 2. A weight of 0 gives 1
                // instead of 0. sBJU003 must be non-null, since ToUpper is called on it.
                if (sBJU003.ToUpper().Equals("KM") || sBJU003.ToUpper().Equals("千米"))
                {
                    sJS_CJLY += "         when  XLXSJGBMX_JLDW in ('Kg', '千克', '公斤') then (case when XLXSCLQD_CLZL = 0 then 1 else XLXSCLQD_CLZL/1000 end)";
                    sJS_CJLY += "         when  XLXSJGBMX_JLDW in ('T', '吨') then (case when XLXSCLQD_CLZL = 0 then 1 else XLXSCLQD_CLZL/1000000.0 end)";
                }
                else if (sBJU003.ToUpper().Equals("米") || sBJU003.ToUpper().Equals("M"))
                {
                    // Quote unit in metres: kilogram lines take CLZL itself and tonne lines take
                    // CLZL/1000, and CLZL 0 again gives 1. If sBJU003 is neither a metre nor a
                    // kilometre spelling, no weight branch is added, so kilogram and tonne lines
                    // fall to the else value of 0.
                    sJS_CJLY += "         when  XLXSJGBMX_JLDW in ('Kg', '千克', '公斤') then (case when XLXSCLQD_CLZL = 0 then 1 else XLXSCLQD_CLZL end)";
                    sJS_CJLY += "         when  XLXSJGBMX_JLDW in ('T', '吨') then (case when XLXSCLQD_CLZL = 0 then 1 else XLXSCLQD_CLZL/1000 end)";
                }
                // Closes the CASE and wraps it in parentheses, so it can be multiplied into the
                // price expressions as a single operand.
                sJS_CJLY += "    else 0 ";
                sJS_CJLY += "         end ";
                sJS_CJLY += "        )   ";
                //低级价格计算逻辑
                if (sPXSFS.Trim().Equals(""))
                {
                    // Starting values of the four combined terms. The JD, KD and SX chains start
                    // at 1 and the additive JJ sum starts at 0. A pricing mode that has no group
                    // therefore leaves its outer column at a neutral 1 or 0.
                    string sJS_JDYZ = "1";
                    string sJS_KDYZ = "1";
                    string sJS_JJYZ = "0";
                    string sJS_Fz = "1";
                    // Seeds the current group from row 0. The loop then starts at row 1 and
                    // compares each row's TJYZID with this one.
                    string sYZ = dsYZJGB.Tables[0].Rows[0]["XLXSTZYZ_TJYZID"].ToString().Trim();
                    string sJJLB = dsYZJGB.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim();

                    for (int i = 1; i < dsYZJGB.Tables[0].Rows.Count; i++)
                    {
                        // A change of TJYZID closes the previous group and appends its term
                        // according to JJFS. JD multiplies by (1+JDYZZ_g/100.0), KD divides by
                        // (1-KDYZZ_g/100.0) and JJ adds JJYZZ_g. SX multiplies by 1/(1-v/100.0)
                        // when v is at least 0, otherwise by (1+v/100.0). Other modes add nothing.
                        // Rows A(JD), A(JD), B(KD) give sJS_JDYZ '1*(1+JDYZZ_A/100.0)' when row 2
                        // is reached.
                        if (!sYZ.Equals(dsYZJGB.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim()))
                        {
                            if (sJJLB.Equals("JD")) sJS_JDYZ = sJS_JDYZ + "*(1+JDYZZ_" + sYZ + "/100.0)";
                            else if (sJJLB.Equals("KD")) sJS_KDYZ = sJS_KDYZ + "/(1-KDYZZ_" + sYZ + "/100.0)";
                            else if (sJJLB.Equals("JJ")) sJS_JJYZ = sJS_JJYZ + "+JJYZZ_" + sYZ;
                            else if (sJJLB.Equals("SX"))
                            {
                                sJS_Fz = sJS_Fz + "*(case when SXYZZ_" + sYZ + ">=0 then 1/(1-SXYZZ_" + sYZ + "/100.0) else (1+SXYZZ_" + sYZ + "/100.0) end)";
                            }

                            // Only the first row of a group sets its TJYZID and JJFS here. Later
                            // rows of the same group are passed over in this loop and only add
                            // their columns in the SELECT loop below.
                            sYZ = dsYZJGB.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim();
                            sJJLB = dsYZJGB.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
                        }

                    }

                    // Closes the last open group, since the loop never sees its TJYZID change.
                    // Continuing the example, group B(KD) yields sJS_KDYZ '1/(1-KDYZZ_B/100.0)'.
                    // With a single factor row the loop body never runs, and this statement alone
                    // emits that row's term.
                    if (sJJLB.Equals("JD")) sJS_JDYZ = sJS_JDYZ + "*(1+JDYZZ_" + sYZ + "/100.0)";
                    else if (sJJLB.Equals("KD")) sJS_KDYZ = sJS_KDYZ + "/(1-KDYZZ_" + sYZ + "/100.0)";
                    else if (sJJLB.Equals("JJ")) sJS_JJYZ = sJS_JJYZ + "+JJYZZ_" + sYZ;
                    else if (sJJLB.Equals("SX"))
                    {
                        sJS_Fz = sJS_Fz + "*(case when SXYZZ_" + sYZ + ">=0 then 1/(1-SXYZZ_" + sYZ + "/100.0) else (1+SXYZZ_" + sYZ + "/100.0) end)";
                    }


                    // These two dictionaries decide whether the MERGE source carries a JSYCBZ
                    // flag. When both are empty, the flag column and every CASE that tests it are
                    // left out of the statement.
                    Dictionary<string, string> btyz = XLBJDInfo.GetBaseTermFactors(sJGBID);
                    Dictionary<string, string> fgqcpyz = XLBJDInfo.GetNonStandardProductFactors(sJGBID);

                    //更新项目明细 成品计价
                    #region 更新项目明细 成品计价
                    sqlStr.Clear();
                    sqlStr.Add(" merge into XLXSJGBMX tar ");
                    sqlStr.Add(" using (  ");
                    // Outer SELECT of the MERGE source. It turns the per-group aliases from the
                    // inner query (JDYZZ_g, KDYZZ_g, JJYZZ_g, SXYZZ_g) into the combined values
                    // JDYZZ, KDYZZ, JJYZZ and SXYZZ, using the expressions built above. The SET
                    // clauses refer only to these four names, the weight and the flag.
                    sqlStr.Add(string.Format("select XLXSCLQD_CLZL,JGBID,XH,{0} as JDYZZ,{1} as KDYZZ,{2} as JJYZZ,{3} as SXYZZ", sJS_JDYZ, sJS_KDYZ, sJS_JJYZ, sJS_Fz));
                    if (btyz.Count > 0 || fgqcpyz.Count > 0)
                        sqlStr.Add(",JSYCBZ");
                    sqlStr.Add(" from ");
                    sqlStr.Add("(");
                    // Inner SELECT: one row per XLXSJGBYZZ0 line of this table, carrying its line
                    // number XH and the material weight. The weight is 0 where the XLXSCLQD join
                    // finds nothing.
                    sqlStr.Add(" select isnull(XLXSCLQD_CLZL,0) as XLXSCLQD_CLZL,XLXSJGBYZZ0_JGBID as JGBID,XLXSJGBYZZ0_XH as XH ,");
                    if (btyz.Count > 0 || fgqcpyz.Count > 0)
                    {
                        // JSYCBZ is a one-character flag computed per line, and the first matching
                        // WHEN wins. A base-term factor whose column equals 0, or a
                        // non-standard-product factor whose column equals -9999, gives a character
                        // taken from the dictionary key. Otherwise the flag is 'S'.
                        sqlStr.Add("case ");
                        if (btyz.Count > 0)
                        {
                            foreach (string key in btyz.Keys)
                            {
                                string lsys = key;
                                // The column name is the key with every 'JZ' removed, and the flag
                                // is the key's fourth character. Each key therefore needs at least
                                // four characters, or Substring throws. A key 'JZ07' would test
                                // XLXSJGBYZZ0_YZZ07 = 0 and yield '7'.
                                sqlStr.Add(string.Format(" when XLXSJGBYZZ0_YZZ" + lsys.Replace("JZ", "") + " = 0 then '{0}' ", lsys.Substring(3, 1)));
                            }
                        }
                        if (fgqcpyz.Count > 0)
                        {
                            foreach (string key in fgqcpyz.Keys)
                            {
                                string lsys = key;
                                // Same pattern for the non-standard-product keys, tested against
                                // -9999 instead of 0. These WHENs come after the base-term ones,
                                // so a line matching both gets the base-term character.
                                sqlStr.Add(string.Format(" when XLXSJGBYZZ0_YZZ" + lsys.Replace("JZ", "") + " = -9999 then '{0}' ", lsys.Substring(3, 1)));
                            }
                        }
                        sqlStr.Add(" else 'S' ");
                        // The trailing comma separates the flag from the group sums that follow.
                        sqlStr.Add(" end as JSYCBZ, ");
                    }
                    sqlStr.Add(" (");
                    // Opens the first group's sum with row 0's factor column, named
                    // XLXSJGBYZZ0_YZZ followed by the factor ID with 'JZ' removed.
                    sqlStr.Add(string.Format("XLXSJGBYZZ0_YZZ{0}", dsYZJGB.Tables[0].Rows[0]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ", "")));
                    sYZ = dsYZJGB.Tables[0].Rows[0]["XLXSTZYZ_TJYZID"].ToString().Trim();
                    sJJLB = dsYZJGB.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim();
                    for (int i = 1; i < dsYZJGB.Tables[0].Rows.Count; i++)
                    {
                        // Rows in the same group add their column inside the open parenthesis. A
                        // new TJYZID closes it with an alias prefixed by the group's JJFS and
                        // opens the next. IDs A1 and A2 in JD group A and B1 in KD group B give
                        // '(..YZZA1+..YZZA2) as JDYZZ_A,(..YZZB1) as KDYZZ_B'.
                        if (sYZ.Equals(dsYZJGB.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim()))
                        {
                            sqlStr.Add(string.Format("+XLXSJGBYZZ0_YZZ{0}", dsYZJGB.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ", "")));
                        }
                        else
                        {
                            // A group whose JJFS is none of JD, KD, JJ or SX is aliased YZZ_g. No
                            // outer expression uses that prefix, so those values do not reach the
                            // prices.
                            if (sJJLB.Equals("JD")) sqlStr.Add(") as JDYZZ_" + sYZ);
                            else if (sJJLB.Equals("KD")) sqlStr.Add(") as KDYZZ_" + sYZ);
                            else if (sJJLB.Equals("JJ")) sqlStr.Add(") as JJYZZ_" + sYZ);
                            else if (sJJLB.Equals("SX")) sqlStr.Add(") as SXYZZ_" + sYZ);
                            else sqlStr.Add(") as YZZ_" + sYZ);


                            sYZ = dsYZJGB.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim();
                            sJJLB = dsYZJGB.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
                            // The comma and new parenthesis start the next group's sum. The final
                            // group is closed after the loop.
                            sqlStr.Add(",(");
                            sqlStr.Add(string.Format("XLXSJGBYZZ0_YZZ{0}", dsYZJGB.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ", "")));
                        }
                    }
                    // Closes the last group's sum, in the same way the term loop's final step
                    // closes its last group.
                    if (sJJLB.Equals("JD")) sqlStr.Add(") as JDYZZ_" + sYZ);
                    else if (sJJLB.Equals("KD")) sqlStr.Add(") as KDYZZ_" + sYZ);
                    else if (sJJLB.Equals("JJ")) sqlStr.Add(") as JJYZZ_" + sYZ);
                    else if (sJJLB.Equals("SX")) sqlStr.Add(") as SXYZZ_" + sYZ);
                    else sqlStr.Add(") as YZZ_" + sYZ);
                    sqlStr.Add(" from XLXSJGBYZZ0");
                    // Joins each factor line to the line item with the same XH in this table. It
                    // then joins to XLXSCLQD on the four ID columns XLXHID, XLGGID, XLBZID and
                    // DYDJID, which supplies CLZL.
                    sqlStr.Add(" left join XLXSJGBMX on XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XH=XLXSJGBYZZ0_XH");
                    sqlStr.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                    sqlStr.Add(" where XLXSJGBYZZ0_JGBID=:pJGBID ");
                    // With a price-version ID, only lines whose XLXSCLQD row carries that JGCZBID
                    // and JGCZBBBID are kept. Because the condition sits in WHERE on the
                    // left-joined table, lines with no XLXSCLQD match are dropped too. With an
                    // empty ID no filter is added. sJGCZBID must be non-null, since Trim is called
                    // on it.
                    if (!sJGCZBID.Trim().Equals(""))
                    {
                        sqlStr.Add(" and XLXSCLQD_JGCZBID = :pJGCZBID");
                        sqlStr.Add(" and XLXSCLQD_JGCZBBBID = :pJGCZBBBID");
                        sqlStr.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                        sqlStr.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                    }
                    // A nonzero maxXH limits the update to lines numbered above it, so lines up to
                    // maxXH keep their current prices. A value of 0 means every line is updated.
                    if (maxXH != 0)
                    {
                        sqlStr.Add(" and XLXSJGBYZZ0_XH > :pmaxXH");
                        sqlStr.ParamByName("pmaxXH").Value = maxXH;
                    }
                    sqlStr.Add(" ) a");
                    sqlStr.Add(" )  sor ");
                    // Matches only line items of this table with the same XH and SYXH 0. Other
                    // line items are left as they are. There is no WHEN NOT MATCHED clause, so
                    // nothing is inserted.
                    sqlStr.Add(" on( ");
                    sqlStr.Add(" XLXSJGBMX_JGBID=:pJGBID ");
                    sqlStr.Add(" and XLXSJGBMX_JGBID=sor.JGBID ");
                    sqlStr.Add(" and XLXSJGBMX_XH=XH ");
                    sqlStr.Add(" and XLXSJGBMX_SYXH=0 ");
                    sqlStr.Add(" ) ");
                    sqlStr.Add(" when matched then update set ");
                    // sJSBLFS picks how WSBJ and HSBJ are rounded. C1 or C2 rounds up to iXSWS
                    // decimals, C3 rounds up to a multiple of ten, and any other value uses
                    // RoundFix with iXSWS digits. WSBJM and HSBJM use RoundFix with 6 digits in
                    // every branch.
                    if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2"))
                    {
                        //单价公式
                        if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
                        {
                            // JJFirst_JGBYZ decides whether the additive JJYZZ is applied before
                            // or after the multipliers. With base 100, JJYZZ 10, JDYZZ 1.1 and the
                            // rest neutral, adding first gives (100+10)*1.1 = 121. Adding last
                            // gives 100*1.1+10 = 120.
                            if (btyz.Count > 0 || fgqcpyz.Count > 0)
                            {
                                sqlStr.Add("XLXSJGBMX_WSBJ=");
                                // Lines flagged 'S' get the computed price with the base price's
                                // sign. Any other flag forces the result negative through
                                // ABS(...)*-1, so 55 becomes -55 and 0 stays 0.
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                // Rounds up to iXSWS decimals: the value is multiplied by
                                // 10^iXSWS, passed through RoundFix with 8 digits, raised with
                                // CEILING and divided back. With iXSWS 2, 12.3401 becomes 1234.01,
                                // then 1235, then 12.35. Math.Pow returns a double, which
                                // string.Format writes as 100 for two decimals.
                                sqlStr.Add(string.Format("CEILING(RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)*{0},8))/{0}", (Math.Pow(10, iXSWS))));
                                // The price is computed on abs of the base and then multiplied by
                                // the base's sign. A negative base stays negative, and a zero or
                                // null base gives 0.
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add(string.Format("CEILING(RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)*{0},8))/{0}", (Math.Pow(10, iXSWS))));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add(" )*-1  end ,");

                                // HSBJ uses the same expression as WSBJ, with HSJJ as its base.
                                sqlStr.Add("XLXSJGBMX_HSBJ=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                sqlStr.Add(string.Format("CEILING(RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)*{0},8))/{0}", (Math.Pow(10, iXSWS))));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add(string.Format("CEILING(RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)*{0},8))/{0}", (Math.Pow(10, iXSWS))));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add(" )*-1  end ,");

                                sqlStr.Add("XLXSJGBMX_WSBJM=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))+ " + sJS_CJLY + "* isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))+ " + sJS_CJLY + "* isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6) ");
                                sqlStr.Add(" )*-1  end ,");

                                sqlStr.Add("XLXSJGBMX_HSBJM=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))+ " + sJS_CJLY + "* isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))+ " + sJS_CJLY + "* isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6) ");
                                sqlStr.Add(" )*-1  end ,");
                            }
                            else
                            {
                                // Without base-term or non-standard keys there is no JSYCBZ, so
                                // each column is assigned the signed expression directly.
                                sqlStr.Add(string.Format("XLXSJGBMX_WSBJ=CEILING(RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)*{0},8))/{0}", (Math.Pow(10, iXSWS))));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ,");

                                sqlStr.Add(string.Format("XLXSJGBMX_HSBJ=CEILING(RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)*{0},8))/{0}", (Math.Pow(10, iXSWS))));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ,");

                                sqlStr.Add("XLXSJGBMX_WSBJM=RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))+ " + sJS_CJLY + "* isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ,");

                                sqlStr.Add("XLXSJGBMX_HSBJM=RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))+ " + sJS_CJLY + "* isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ,");
                            }
                        }
                        else
                        {
                            if (btyz.Count > 0 || fgqcpyz.Count > 0)
                            {
                                sqlStr.Add("XLXSJGBMX_WSBJ=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                // Multipliers are applied first, and JJYZZ is added inside the
                                // CEILING. The sign and flag handling match the add-first branch
                                // above.
                                sqlStr.Add(string.Format("CEILING(RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0))*{0},8))/{0}", (Math.Pow(10, iXSWS))));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add(string.Format("CEILING(RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0))*{0},8))/{0}", (Math.Pow(10, iXSWS))));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add(" )*-1  end ,");

                                sqlStr.Add("XLXSJGBMX_HSBJ=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                sqlStr.Add(string.Format("CEILING(RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0))*{0},8))/{0}", (Math.Pow(10, iXSWS))));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add(string.Format("CEILING(RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0))*{0},8))/{0}", (Math.Pow(10, iXSWS))));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add(" )*-1  end ,");

                                sqlStr.Add("XLXSJGBMX_WSBJM=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                // Here the unit-scaled JJYZZ is added after the multipliers.
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ " + sJS_CJLY + "* isnull(JJYZZ,0)),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ " + sJS_CJLY + "* isnull(JJYZZ,0)),6) ");
                                sqlStr.Add(" )*-1  end ,");

                                sqlStr.Add("XLXSJGBMX_HSBJM=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ " + sJS_CJLY + "* isnull(JJYZZ,0)),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ " + sJS_CJLY + "* isnull(JJYZZ,0)),6) ");
                                sqlStr.Add(" )*-1  end ,");
                            }
                            else
                            {
                                sqlStr.Add(string.Format("XLXSJGBMX_WSBJ=CEILING(RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0))*{0},8))/{0}", (Math.Pow(10, iXSWS))));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ,");

                                sqlStr.Add(string.Format("XLXSJGBMX_HSBJ=CEILING(RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0))*{0},8))/{0}", (Math.Pow(10, iXSWS))));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ,");

                                sqlStr.Add("XLXSJGBMX_WSBJM=RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ " + sJS_CJLY + "* isnull(JJYZZ,0)),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ,");

                                sqlStr.Add("XLXSJGBMX_HSBJM=RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ " + sJS_CJLY + "* isnull(JJYZZ,0)),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ,");
                            }
                        }
                    }
                    else if (sJSBLFS.Equals("C3"))
                    {
                        //单价公式
                        if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
                        {
                            if (btyz.Count > 0 || fgqcpyz.Count > 0)
                            {
                                sqlStr.Add("XLXSJGBMX_WSBJ=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                // C3 rounding: RoundFix with iXSWS digits, divide by 10, CEILING,
                                // then multiply by 10. So 123.4 becomes 12.34, then 13, then 130,
                                // while 120 stays 120.
                                sqlStr.Add(string.Format(" CEILING(RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),{0})/10)*10", iXSWS.ToString().Trim()));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add(string.Format(" CEILING(RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),{0})/10)*10", iXSWS.ToString().Trim()));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add(" )*-1  end ,");

                                sqlStr.Add("XLXSJGBMX_HSBJ=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                sqlStr.Add(string.Format(" CEILING(RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),{0})/10)*10", iXSWS.ToString().Trim()));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add(string.Format(" CEILING(RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),{0})/10)*10", iXSWS.ToString().Trim()));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add(" )*-1  end ,");

                                sqlStr.Add("XLXSJGBMX_WSBJM=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))+ " + sJS_CJLY + "* isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))+ " + sJS_CJLY + "* isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6) ");
                                sqlStr.Add(" )*-1  end ,");

                                sqlStr.Add("XLXSJGBMX_HSBJM=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))+ " + sJS_CJLY + "* isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))+ " + sJS_CJLY + "* isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6) ");
                                sqlStr.Add(" )*-1  end ,");
                            }
                            else
                            {
                                sqlStr.Add(string.Format("XLXSJGBMX_WSBJ = CEILING(RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),{0})/10)*10", iXSWS.ToString().Trim()));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ,");

                                sqlStr.Add(string.Format("XLXSJGBMX_HSBJ = CEILING(RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),{0})/10)*10", iXSWS.ToString().Trim()));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ,");

                                sqlStr.Add("XLXSJGBMX_WSBJM=RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))+ " + sJS_CJLY + "* isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ,");

                                sqlStr.Add("XLXSJGBMX_HSBJM=RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))+ " + sJS_CJLY + "* isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ,");
                            }
                        }
                        else
                        {
                            if (btyz.Count > 0 || fgqcpyz.Count > 0)
                            {
                                sqlStr.Add("XLXSJGBMX_WSBJ=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                // C3 with the multipliers applied before JJYZZ. The per-unit
                                // columns keep the same 6-digit form as in every branch.
                                sqlStr.Add(string.Format(" CEILING(RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)),{0})/10)*10", iXSWS.ToString().Trim()));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add(string.Format(" CEILING(RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)),{0})/10)*10", iXSWS.ToString().Trim()));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add(" )*-1  end ,");

                                sqlStr.Add("XLXSJGBMX_HSBJ=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                sqlStr.Add(string.Format(" CEILING(RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)),{0})/10)*10", iXSWS.ToString().Trim()));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add(string.Format(" CEILING(RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)),{0})/10)*10", iXSWS.ToString().Trim()));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add(" )*-1  end ,");

                                sqlStr.Add("XLXSJGBMX_WSBJM=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ " + sJS_CJLY + "* isnull(JJYZZ,0)),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ " + sJS_CJLY + "* isnull(JJYZZ,0)),6) ");
                                sqlStr.Add(" )*-1  end ,");

                                sqlStr.Add("XLXSJGBMX_HSBJM=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ " + sJS_CJLY + "* isnull(JJYZZ,0)),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ " + sJS_CJLY + "* isnull(JJYZZ,0)),6) ");
                                sqlStr.Add(" )*-1  end ,");
                            }
                            else
                            {
                                sqlStr.Add(string.Format("XLXSJGBMX_WSBJ = CEILING(RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)),{0})/10)*10", iXSWS.ToString().Trim()));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ,");

                                sqlStr.Add(string.Format("XLXSJGBMX_HSBJ = CEILING(RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)),{0})/10)*10", iXSWS.ToString().Trim()));
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ,");

                                sqlStr.Add("XLXSJGBMX_WSBJM=RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ " + sJS_CJLY + "* isnull(JJYZZ,0)),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ,");

                                sqlStr.Add("XLXSJGBMX_HSBJM=RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ " + sJS_CJLY + "* isnull(JJYZZ,0)),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ,");
                            }
                        }
                    }
                    else
                    {
                        //单价公式
                        if (XLBJDUtils.JJFirst_JGBYZ(sJGBID))
                        {
                            if (btyz.Count > 0 || fgqcpyz.Count > 0)
                            {
                                sqlStr.Add("XLXSJGBMX_WSBJ=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                // Default rounding: RoundFix with iXSWS digits and no CEILING.
                                // iXSWS is concatenated into the SQL as an integer literal.
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)," + iXSWS + ")");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)," + iXSWS + ")");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add(" )*-1  end ,");

                                sqlStr.Add("XLXSJGBMX_HSBJ=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)," + iXSWS + ")");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)," + iXSWS + ")");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add(" )*-1  end , ");

                                sqlStr.Add("XLXSJGBMX_WSBJM=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))+ " + sJS_CJLY + "* isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))+ " + sJS_CJLY + "* isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6) ");
                                sqlStr.Add(" )*-1  end ,");

                                sqlStr.Add("XLXSJGBMX_HSBJM=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))+ " + sJS_CJLY + "* isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))+ " + sJS_CJLY + "* isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6) ");
                                sqlStr.Add(" )*-1  end ,");
                            }
                            else
                            {
                                sqlStr.Add("XLXSJGBMX_WSBJ=RoundFix((abs(isnull(XLXSJGBMX_WSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)," + iXSWS + ")");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ,");

                                sqlStr.Add("XLXSJGBMX_HSBJ=RoundFix((abs(isnull(XLXSJGBMX_HSJJ,0))+isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)," + iXSWS + ")");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ,");

                                sqlStr.Add("XLXSJGBMX_WSBJM=RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))+ " + sJS_CJLY + "* isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ,");

                                sqlStr.Add("XLXSJGBMX_HSBJM=RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))+ " + sJS_CJLY + "* isnull(JJYZZ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ,");
                            }
                        }
                        else
                        {
                            if (btyz.Count > 0 || fgqcpyz.Count > 0)
                            {
                                sqlStr.Add("XLXSJGBMX_WSBJ=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                // abs(base)*multipliers+JJYZZ is rounded as one expression.
                                // Operator precedence applies the products before the addition.
                                sqlStr.Add("RoundFix(abs(isnull(XLXSJGBMX_WSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)," + iXSWS + ")");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add("RoundFix(abs(isnull(XLXSJGBMX_WSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)," + iXSWS + ")");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add(" )*-1  end ,");

                                sqlStr.Add("XLXSJGBMX_HSBJ=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                sqlStr.Add("RoundFix(abs(isnull(XLXSJGBMX_HSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)," + iXSWS + ")");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add("RoundFix(abs(isnull(XLXSJGBMX_HSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)," + iXSWS + ")");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add(" )*-1  end ,");

                                sqlStr.Add("XLXSJGBMX_WSBJM=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ " + sJS_CJLY + "* isnull(JJYZZ,0)),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ " + sJS_CJLY + "* isnull(JJYZZ,0)),6) ");
                                sqlStr.Add(" )*-1  end ,");

                                sqlStr.Add("XLXSJGBMX_HSBJM=");
                                sqlStr.Add(" case when JSYCBZ='S' then ");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ " + sJS_CJLY + "* isnull(JJYZZ,0)),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ");
                                sqlStr.Add("else ABS(");
                                sqlStr.Add("RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ " + sJS_CJLY + "* isnull(JJYZZ,0)),6) ");
                                sqlStr.Add(" )*-1  end ,");
                            }
                            else
                            {
                                sqlStr.Add("XLXSJGBMX_WSBJ=RoundFix(abs(isnull(XLXSJGBMX_WSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)," + iXSWS + ")");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ,");

                                sqlStr.Add("XLXSJGBMX_HSBJ=RoundFix(abs(isnull(XLXSJGBMX_HSJJ,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+isnull(JJYZZ,0)," + iXSWS + ")");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ,");

                                sqlStr.Add("XLXSJGBMX_WSBJM=RoundFix((abs(isnull(XLXSJGBMX_WSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ " + sJS_CJLY + "* isnull(JJYZZ,0)),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ,");

                                sqlStr.Add("XLXSJGBMX_HSBJM=RoundFix((abs(isnull(XLXSJGBMX_HSJJM,0))*isnull(JDYZZ,1.0)*isnull(KDYZZ,1.0)*isnull(SXYZZ,1.0)+ " + sJS_CJLY + "* isnull(JJYZZ,0)),6) ");
                                sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ,");
                            }
                        }
                    }
                    // Every matched row gets the maintainer name, ID and time, whichever rounding
                    // branch was taken. Each branch ends its last assignment with a comma so that
                    // these follow.
                    sqlStr.Add("       XLXSJGBMX_WHR=:pWHR, ");
                    sqlStr.Add("       XLXSJGBMX_WHRID=:pWHRID, ");
                    sqlStr.Add("       XLXSJGBMX_WHSJ=:pWHSJ ");
                    // pJGBID is used in the source's join and WHERE and again in the ON clause.
                    sqlStr.ParamByName("pJGBID").Value = sJGBID;
                    sqlStr.ParamByName("pWHR").Value = sWHR;
                    sqlStr.ParamByName("pWHRID").Value = sWHRID;
                    // The maintenance time is sent as DateTime.Now in its default string form for
                    // the current culture.
                    sqlStr.ParamByName("pWHSJ").Value = DateTime.Now.ToString();
                    Mac.MacLog.TraceFormat("DoCPJJ-merge-Begin");
                    // Runs the whole MERGE as one statement. The trace calls around it mark its
                    // start and end in the log.
                    dberp.ExecSQL(sqlStr);
                    Mac.MacLog.TraceFormat("DoCPJJ-merge-End");
                    #endregion
                }
                else
                {
                    //将公式替换

                    Dictionary<string, string> dicBK = GetItemSettlementMethods(sJGBID);
                    // Same key sets as in the grouped path. Here too they decide whether JSYCBZ is
                    // computed.
                    Dictionary<string, string> btyz = XLBJDInfo.GetBaseTermFactors(sJGBID);
                    Dictionary<string, string> fgqcpyz = XLBJDInfo.GetNonStandardProductFactors(sJGBID);
                    // sPXSFS_New is the formula used for the per-unit columns. The unscaled sPXSFS
                    // is kept for WSBJ and HSBJ.
                    string sPXSFS_New = sPXSFS;
                    // Each dicBK key whose value is 'JJ' is replaced in the formula by the unit
                    // CASE times that key. Additive terms are thus converted per unit before the
                    // column substitution. Replace acts on every occurrence of the key text in the
                    // formula.
                    foreach (var v in dicBK.Keys)
                    {
                        if (dicBK[v].Equals("JJ"))
                        {
                            sPXSFS_New = sPXSFS_New.Replace(v, sJS_CJLY + " * " + v);
                        }
                    }

                    //更新项目明细 成品计价
                    #region 更新项目明细 成品计价
                    sqlStr.Clear();
                    sqlStr.Add(" merge into XLXSJGBMX tar ");
                    sqlStr.Add(" using (  ");
                    // The formula path passes the ten fixed factor columns YZZ01 to YZZ10 through
                    // the source, so a formula can only refer to those.
                    sqlStr.Add("select XLXSCLQD_CLZL,JGBID,XH,XLXSJGBYZZ0_YZZ01,XLXSJGBYZZ0_YZZ02,XLXSJGBYZZ0_YZZ03,XLXSJGBYZZ0_YZZ04,XLXSJGBYZZ0_YZZ05,XLXSJGBYZZ0_YZZ06,XLXSJGBYZZ0_YZZ07,XLXSJGBYZZ0_YZZ08,XLXSJGBYZZ0_YZZ09,XLXSJGBYZZ0_YZZ10 ");
                    if (btyz.Count > 0 || fgqcpyz.Count > 0)
                        sqlStr.Add(",JSYCBZ");
                    sqlStr.Add(" from ");
                    sqlStr.Add("(");
                    sqlStr.Add(" select isnull(XLXSCLQD_CLZL,0) as XLXSCLQD_CLZL,XLXSJGBYZZ0_JGBID as JGBID,XLXSJGBYZZ0_XH as XH,XLXSJGBYZZ0_YZZ01,XLXSJGBYZZ0_YZZ02,XLXSJGBYZZ0_YZZ03,XLXSJGBYZZ0_YZZ04,XLXSJGBYZZ0_YZZ05,XLXSJGBYZZ0_YZZ06,XLXSJGBYZZ0_YZZ07,XLXSJGBYZZ0_YZZ08,XLXSJGBYZZ0_YZZ09,XLXSJGBYZZ0_YZZ10 ");
                    if (btyz.Count > 0 || fgqcpyz.Count > 0)
                    {
                        // The leading comma is needed here because the inner SELECT list ends with
                        // YZZ10 rather than with a comma.
                        sqlStr.Add(" ,case ");
                        if (btyz.Count > 0)
                        {
                            foreach (string key in btyz.Keys)
                            {
                                string lsys = key;
                                // Same flag construction as in the grouped path: the key minus
                                // 'JZ' names the column, and the key's fourth character becomes
                                // the flag.
                                sqlStr.Add(string.Format(" when XLXSJGBYZZ0_YZZ" + lsys.Replace("JZ", "") + " = 0 then '{0}' ", lsys.Substring(3, 1)));
                            }
                        }
                        if (fgqcpyz.Count > 0)
                        {
                            foreach (string key in fgqcpyz.Keys)
                            {
                                string lsys = key;
                                sqlStr.Add(string.Format(" when XLXSJGBYZZ0_YZZ" + lsys.Replace("JZ", "") + " = -9999 then '{0}' ", lsys.Substring(3, 1)));
                            }
                        }
                        sqlStr.Add(" else 'S' ");
                        sqlStr.Add(" end as JSYCBZ ");
                    }
                    sqlStr.Add(" from XLXSJGBYZZ0");
                    sqlStr.Add(" left join XLXSJGBMX on XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XH=XLXSJGBYZZ0_XH");
                    sqlStr.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                    sqlStr.Add(" where XLXSJGBYZZ0_JGBID=:pJGBID ");
                    // Same price-version filter as in the grouped path. Lines without a matching
                    // XLXSCLQD row drop out when an ID is given.
                    if (!sJGCZBID.Trim().Equals(""))
                    {
                        sqlStr.Add(" and XLXSCLQD_JGCZBID = :pJGCZBID");
                        sqlStr.Add(" and XLXSCLQD_JGCZBBBID = :pJGCZBBBID");
                        sqlStr.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                        sqlStr.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                    }
                    // Same maxXH rule: a nonzero value updates only lines numbered above it.
                    if (maxXH != 0)
                    {
                        sqlStr.Add(" and XLXSJGBYZZ0_XH > :pmaxXH");
                        sqlStr.ParamByName("pmaxXH").Value = maxXH;
                    }
                    sqlStr.Add(" ) a");
                    sqlStr.Add(" )  sor ");
                    sqlStr.Add(" on( ");
                    sqlStr.Add(" XLXSJGBMX_JGBID=:pJGBID ");
                    sqlStr.Add(" and XLXSJGBMX_JGBID=sor.JGBID ");
                    sqlStr.Add(" and XLXSJGBMX_XH=XH ");
                    sqlStr.Add(" and XLXSJGBMX_SYXH=0 ");
                    // Unlike the grouped path, this ON clause also limits the update to line items
                    // whose unit is a metre or kilometre spelling. Kilogram and tonne lines keep
                    // their prices on this path.
                    sqlStr.Add(" and XLXSJGBMX_JLDW in ('M','Km','米','千米') ");
                    sqlStr.Add(" ) ");
                    sqlStr.Add(" when matched then update set ");
                    // Same three rounding modes as in the grouped path, applied to the substituted
                    // formula.
                    if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2"))
                    {
                        if (btyz.Count > 0 || fgqcpyz.Count > 0)
                        {
                            sqlStr.Add("XLXSJGBMX_WSBJ=");
                            sqlStr.Add(" case when JSYCBZ='S' then ");
                            // Formula text becomes SQL by replacing 'JZ' with 'XLXSJGBYZZ0_YZZ'
                            // and then 'JGBJJ' with abs of the base price. A formula
                            // 'JGBJJ*(1+JZ01/100)' becomes
                            // 'abs(isnull(XLXSJGBMX_WSJJ,0))*(1+XLXSJGBYZZ0_YZZ01/100)'. It is
                            // then scaled, raised and divided as in C1/C2 rounding.
                            sqlStr.Add(string.Format("CEILING(RoundFix({0}*{1},8))/{1}",
                                                     sPXSFS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))"),
                                                     (Math.Pow(10, iXSWS))));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                            sqlStr.Add("else ABS(");
                            sqlStr.Add(string.Format("CEILING(RoundFix({0}*{1},8))/{1}",
                                                     sPXSFS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))"),
                                                     (Math.Pow(10, iXSWS))));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                            sqlStr.Add(" )*-1  end ,");

                            // HSBJ uses the same formula with HSJJ substituted for JGBJJ.
                            sqlStr.Add("XLXSJGBMX_HSBJ=");
                            sqlStr.Add(" case when JSYCBZ='S' then ");
                            sqlStr.Add(string.Format("CEILING(RoundFix({0}*{1},8))/{1}",
                                                     sPXSFS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))"),
                                                     (Math.Pow(10, iXSWS))));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                            sqlStr.Add("else ABS(");
                            sqlStr.Add(string.Format("CEILING(RoundFix({0}*{1},8))/{1}",
                                                     sPXSFS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))"),
                                                     (Math.Pow(10, iXSWS))));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                            sqlStr.Add(" )*-1  end ,");

                            sqlStr.Add("XLXSJGBMX_WSBJM=");
                            sqlStr.Add(" case when JSYCBZ='S' then ");
                            // Per-unit columns use sPXSFS_New, in which the 'JJ' keys are already
                            // scaled by the unit CASE, and round with 6 digits.
                            sqlStr.Add(string.Format("RoundFix({0} ,6) ",
                                                     sPXSFS_New.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ");
                            sqlStr.Add("else ABS(");
                            sqlStr.Add(string.Format("RoundFix({0},6) ",
                                                     sPXSFS_New.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                            sqlStr.Add(" )*-1  end ,");

                            sqlStr.Add("XLXSJGBMX_HSBJM=");
                            sqlStr.Add(" case when JSYCBZ='S' then ");
                            sqlStr.Add(string.Format("RoundFix({0},6) ",
                                                     sPXSFS_New.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))")));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ");
                            sqlStr.Add("else ABS(");
                            sqlStr.Add(string.Format("RoundFix({0},6) ",
                                                     sPXSFS_New.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))")));
                            sqlStr.Add(" )*-1  end ,");
                        }
                        else
                        {
                            // No flag column, so the signed formula value is assigned directly.
                            sqlStr.Add(string.Format("XLXSJGBMX_WSBJ=CEILING(RoundFix({0}*{1},8))/{1}",
                                                     sPXSFS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))"),
                                                     (Math.Pow(10, iXSWS))));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ,");

                            sqlStr.Add(string.Format("XLXSJGBMX_HSBJ=CEILING(RoundFix({0}*{1},8))/{1}",
                                                     sPXSFS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))"),
                                                     (Math.Pow(10, iXSWS))));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ,");

                            sqlStr.Add(string.Format("XLXSJGBMX_WSBJM=RoundFix({0},6) ",
                                                     sPXSFS_New.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end), ");

                            sqlStr.Add(string.Format("XLXSJGBMX_HSBJM=RoundFix({0},6) ",
                                                     sPXSFS_New.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))")));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end), ");
                        }
                    }
                    else if (sJSBLFS.Equals("C3"))
                    {
                        if (btyz.Count > 0 || fgqcpyz.Count > 0)
                        {
                            sqlStr.Add("XLXSJGBMX_WSBJ=");
                            sqlStr.Add(" case when JSYCBZ='S' then ");
                            // C3 rounding of the formula: RoundFix with iXSWS digits, then up to
                            // the next multiple of ten.
                            sqlStr.Add(string.Format("CEILING(RoundFix({0},{1})/10)*10",
                                                     sPXSFS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))"),
                                                     iXSWS.ToString().Trim()));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                            sqlStr.Add("else ABS(");
                            sqlStr.Add(string.Format("CEILING(RoundFix({0},{1})/10)*10",
                                                     sPXSFS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))"),
                                                     iXSWS.ToString().Trim()));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                            sqlStr.Add(" )*-1  end ,");

                            sqlStr.Add("XLXSJGBMX_HSBJ=");
                            sqlStr.Add(" case when JSYCBZ='S' then ");
                            sqlStr.Add(string.Format("CEILING(RoundFix({0},{1})/10)*10",
                                                     sPXSFS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))"),
                                                     iXSWS.ToString().Trim()));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                            sqlStr.Add("else ABS(");
                            sqlStr.Add(string.Format("CEILING(RoundFix({0},{1})/10)*10",
                                                     sPXSFS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))"),
                                                     iXSWS.ToString().Trim()));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                            sqlStr.Add(" )*-1  end ,");

                            sqlStr.Add("XLXSJGBMX_WSBJM=");
                            sqlStr.Add(" case when JSYCBZ='S' then ");
                            sqlStr.Add(string.Format("RoundFix({0},6) ",
                                                     sPXSFS_New.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ");
                            sqlStr.Add("else ABS(");
                            sqlStr.Add(string.Format("RoundFix({0},6) ",
                                                     sPXSFS_New.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                            sqlStr.Add(" )*-1  end ,");

                            sqlStr.Add("XLXSJGBMX_HSBJM=");
                            sqlStr.Add(" case when JSYCBZ='S' then ");
                            sqlStr.Add(string.Format("RoundFix({0},6) ",
                                                     sPXSFS_New.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))")));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ");
                            sqlStr.Add("else ABS(");
                            sqlStr.Add(string.Format("RoundFix({0},6) ",
                                                     sPXSFS_New.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))")));
                            sqlStr.Add(" )*-1  end ,");
                        }
                        else
                        {
                            sqlStr.Add(string.Format("XLXSJGBMX_WSBJ = CEILING(RoundFix({0},{1})/10)*10",
                                                     sPXSFS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))"),
                                                     iXSWS.ToString().Trim()));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ,");

                            sqlStr.Add(string.Format("XLXSJGBMX_HSBJ = CEILING(RoundFix({0},{1})/10)*10",
                                                     sPXSFS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))"),
                                                     iXSWS.ToString().Trim()));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ,");


                            sqlStr.Add(string.Format("XLXSJGBMX_WSBJM=RoundFix({0},6) ",
                                                     sPXSFS_New.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) , ");

                            sqlStr.Add(string.Format("XLXSJGBMX_HSBJM=RoundFix({0},6) ",
                                                     sPXSFS_New.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))")));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end), ");
                        }
                    }
                    else
                    {
                        if (btyz.Count > 0 || fgqcpyz.Count > 0)
                        {
                            sqlStr.Add("XLXSJGBMX_WSBJ=");
                            sqlStr.Add(" case when JSYCBZ='S' then ");
                            // Default rounding: RoundFix of the formula with iXSWS digits, sign
                            // restored from the base price.
                            sqlStr.Add(string.Format("RoundFix({0},{1})", sPXSFS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))"), iXSWS));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                            sqlStr.Add("else ABS(");
                            sqlStr.Add(string.Format("RoundFix({0},{1})", sPXSFS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))"), iXSWS));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ");
                            sqlStr.Add(" )*-1  end ,");

                            sqlStr.Add("XLXSJGBMX_HSBJ=");
                            sqlStr.Add(" case when JSYCBZ='S' then ");
                            sqlStr.Add(string.Format("RoundFix({0},{1})", sPXSFS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))"), iXSWS));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                            sqlStr.Add("else ABS(");
                            sqlStr.Add(string.Format("RoundFix({0},{1})", sPXSFS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))"), iXSWS));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ");
                            sqlStr.Add(" )*-1  end , ");

                            sqlStr.Add("XLXSJGBMX_WSBJM=");
                            sqlStr.Add(" case when JSYCBZ='S' then ");
                            // Per-unit columns again use the unit-scaled formula with 6 digits.
                            sqlStr.Add(string.Format("RoundFix({0},6) ", sPXSFS_New.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end) ");
                            sqlStr.Add("else ABS(");
                            sqlStr.Add(string.Format("RoundFix({0},6) ", sPXSFS_New.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                            sqlStr.Add(" )*-1  end ,");

                            sqlStr.Add("XLXSJGBMX_HSBJM=");
                            sqlStr.Add(" case when JSYCBZ='S' then ");
                            sqlStr.Add(string.Format("RoundFix({0},6) ", sPXSFS_New.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))")));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end) ");
                            sqlStr.Add("else ABS(");
                            sqlStr.Add(string.Format("RoundFix({0},6) ", sPXSFS_New.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))")));
                            sqlStr.Add(" )*-1  end ,");
                        }
                        else
                        {
                            sqlStr.Add(string.Format("XLXSJGBMX_WSBJ=RoundFix({0},{1})", sPXSFS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJ,0))"), iXSWS));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJ,0) = 0 then 0 else 1 end) ,");

                            sqlStr.Add(string.Format("XLXSJGBMX_HSBJ=RoundFix({0},{1})", sPXSFS.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJ,0))"), iXSWS));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJ,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJ,0) = 0 then 0 else 1 end) ,");


                            sqlStr.Add(string.Format("XLXSJGBMX_WSBJM=RoundFix({0},6) ", sPXSFS_New.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_WSJJM,0))")));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_WSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_WSJJM,0) = 0 then 0 else 1 end), ");

                            sqlStr.Add(string.Format("XLXSJGBMX_HSBJM=RoundFix({0},6) ", sPXSFS_New.Replace("JZ", "XLXSJGBYZZ0_YZZ").Replace("JGBJJ", "abs(isnull(XLXSJGBMX_HSJJM,0))")));
                            sqlStr.Add(" * (case when isnull(XLXSJGBMX_HSJJM,0) < 0 then (-1) when isnull(XLXSJGBMX_HSJJM,0) = 0 then 0 else 1 end), ");
                        }
                    }
                    // Maintainer fields are stamped last, after the comma that ends each rounding
                    // branch.
                    sqlStr.Add("       XLXSJGBMX_WHR=:pWHR, ");
                    sqlStr.Add("       XLXSJGBMX_WHRID=:pWHRID, ");
                    sqlStr.Add("       XLXSJGBMX_WHSJ=:pWHSJ ");
                    sqlStr.ParamByName("pJGBID").Value = sJGBID;
                    sqlStr.ParamByName("pWHR").Value = sWHR;
                    sqlStr.ParamByName("pWHRID").Value = sWHRID;
                    sqlStr.ParamByName("pWHSJ").Value = DateTime.Now.ToString();
                    Mac.MacLog.TraceFormat("DoCPJJ-merge-Begin");
                    // Executes the formula-path MERGE, bracketed by the same trace calls as the
                    // grouped path.
                    dberp.ExecSQL(sqlStr);
                    Mac.MacLog.TraceFormat("DoCPJJ-merge-End");
                    #endregion
                }
            }
            else
            {
                Mac.MacLog.TraceFormat("AddXLXSJGBYZZ0-Begin");
                // No factors: AddPriceFactors receives seven empty lists and an insert flag of
                // true regardless of bInsertXLXSJGBYZZ0. No MERGE follows.
                AddPriceFactors(dberp, sMXBH, sJGBID, "", "", "", "", "", "", "", true,
                               sJGCZBID, sJGCZBBBID, maxXH, sBJU003);
                Mac.MacLog.TraceFormat("AddXLXSJGBYZZ0-End");
            }
        }        
    }
}
