/*
 * Turns a price table's adjustment factors into price formulas and uses them to recompute quote
 * line prices. GetJGBTZYZ_JGE collects factor values from several lookup sources, builds the JD,
 * KD, JJ and SX formula texts per factor group, and can fold the summed values into them.
 * InsertXLXSBJDJJYZ_JGE stores the ten JZ slot values for a quote line in XLXSBJDJJYZ.
 * UpdateXLXSBJDMX_JGBBJ_JGE then merges from that table into XLXSBJDMX to set the price, so all
 * three need the same factor rows in the same order. The remaining helpers convert values between
 * units and normalize or look up unit names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        //参数求解
        #region 参数求解

        public static Dictionary<string, string> GetJGBTZYZ_JGE(string sJGEJGBID, string flag, DataSet dsJGBYZ, Dictionary<string, string> dicXLJBXX)
        {
            // Resolves the factors of price table sJGEJGBID and returns one string dictionary. It
            // holds the JD, KD, JJ and SX formula texts, every factor id with its value, JJFirst,
            // and JSGS. dicJGBByz maps factor ids such as JZ01 to values, and dicJJZHByz maps
            // group ids to their summed values.
            Dictionary<string, double> dicJGBByz = new Dictionary<string, double> { };
            Dictionary<string, double> dicJJZHByz = new Dictionary<string, double> { };
            Dictionary<string, string> dicJGBTZYZGS = new Dictionary<string, string> { };

            // These are neutral start values. JD, KD and SX are multipliers starting at 1 and JJ
            // is an addend starting at 0, so a kind with no groups leaves the price unchanged.
            string sJD = "1";
            string sKD = "1";
            string sJJ = "0";
            string sSX = "1";

            // Each list collects factor ids by their XLXSTZYZ_TJYS source code. Below, each list
            // is only tested for emptiness to decide whether its lookup runs.
            string sYZZ0 = "";
            string sYZZ1 = "";
            string sYZZ3 = "";
            string sYZZ4 = "";
            string sYZZ5 = "";
            string sYZZ8 = "";
            string sYZZ9 = "";

            int i;
            string sXSJTZYZID, sXSJTZYZFS;
            // With no rows, no formula gets a term and no lookup runs, so only the JZ slot
            // defaults further down fill dicJGBByz.
            if (dsJGBYZ.Tables[0].Rows.Count > 0)
            {
                for (i = 0; i < dsJGBYZ.Tables[0].Rows.Count; i++)
                {
                    // A row whose TJYS matches none of these codes triggers no lookup, but it
                    // still takes part in grouping and summing.
                    if (dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals(""))
                    {
                        sYZZ0 = sYZZ0 + dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("1"))
                    {
                        sYZZ1 = sYZZ1 + dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("3"))
                    {
                        sYZZ3 = sYZZ3 + dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("4"))
                    {
                        sYZZ4 = sYZZ4 + dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("5"))
                    {
                        sYZZ5 = sYZZ5 + dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("8"))
                    {
                        sYZZ8 = sYZZ8 + dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                    else if (dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("9"))
                    {
                        sYZZ9 = sYZZ9 + dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                    }
                }

                sYZZ0 = sYZZ0.TrimEnd(',');
                sYZZ1 = sYZZ1.TrimEnd(',');
                sYZZ3 = sYZZ3.TrimEnd(',');
                sYZZ4 = sYZZ4.TrimEnd(',');
                sYZZ5 = sYZZ5.TrimEnd(',');
                sYZZ8 = sYZZ8.TrimEnd(',');
                sYZZ9 = sYZZ9.TrimEnd(',');

                // Grouping walks the rows in order and closes a group whenever TJYZID changes, so
                // the rows of one group must be adjacent; a group id that comes back later gets a
                // second term. Each closed group adds one term by its JJFS: JD multiplies by
                // (1+v/100.0), KD divides by (1-v/100.0), JJ adds v, and SX picks by sign. For
                // example, JD groups A and B give "1*(1+JDYZZ_A/100.0)*(1+JDYZZ_B/100.0)".
                sXSJTZYZID = dsJGBYZ.Tables[0].Rows[0]["XLXSTZYZ_TJYZID"].ToString().Trim();
                sXSJTZYZFS = dsJGBYZ.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim();
                if (!dicJJZHByz.ContainsKey(sXSJTZYZID))
                {
                    // Every group id gets a zero entry, either here or inside the loop, so the
                    // summing loop further down can index dicJJZHByz without a missing key.
                    dicJJZHByz.Add(sXSJTZYZID, 0);
                }

                for (i = 1; i < dsJGBYZ.Tables[0].Rows.Count; i++)
                {
                    if (!sXSJTZYZID.Equals(dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim()))
                    {
                        // A JJFS other than JD, KD, JJ or SX adds no term, but its group still
                        // keeps a sum entry.
                        if (sXSJTZYZFS.Equals("JD")) sJD = sJD + "*(1+JDYZZ_" + sXSJTZYZID + "/100.0)";
                        else if (sXSJTZYZFS.Equals("KD")) sKD = sKD + "/(1-KDYZZ_" + sXSJTZYZID + "/100.0)";
                        else if (sXSJTZYZFS.Equals("JJ")) sJJ = sJJ + "+JJYZZ_" + sXSJTZYZID;
                        else if (sXSJTZYZFS.Equals("SX")) sSX = sSX + "*(case when SXYZZ_" + sXSJTZYZID + ">=0 then 1/(1-SXYZZ_" + sXSJTZYZID + "/100.0) else (1+SXYZZ_" + sXSJTZYZID + "/100.0) end)";

                        sXSJTZYZID = dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim();
                        sXSJTZYZFS = dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
                    }
                    if (!dicJJZHByz.ContainsKey(sXSJTZYZID))
                    {
                        dicJJZHByz.Add(sXSJTZYZID, 0);
                    }
                }
                // The last group never meets an id change inside the loop, so its term is emitted
                // here, in the same form as the terms of earlier groups.
                if (sXSJTZYZFS.Equals("JD"))
                {
                    sJD = sJD + "*(1+JDYZZ_" + sXSJTZYZID + "/100.0)";
                }
                else if (sXSJTZYZFS.Equals("KD"))
                {
                    sKD = sKD + "/(1-KDYZZ_" + sXSJTZYZID + "/100.0)";
                }
                else if (sXSJTZYZFS.Equals("JJ"))
                {
                    sJJ = sJJ + "+JJYZZ_" + sXSJTZYZID;
                }
                else if (sXSJTZYZFS.Equals("SX"))
                {
                    sSX = sSX + "*(case when SXYZZ_" + sXSJTZYZID + ">=0 then 1/(1-SXYZZ_" + sXSJTZYZID + "/100.0) else (1+SXYZZ_" + sXSJTZYZID + "/100.0) end)";
                }

                // The spec lookup supplies ZXJM, XXJGID and GGZXS, which serve as inputs to the
                // type 3, 4 and 5 lookups.
                Dictionary<string, string> dicXXJG = GetXXJGIDByXLGGID(dicXLJBXX["XLGGID"], dicXLJBXX["XLXHID"]);
                string sZXJM = dicXXJG["ZXJM"];
                string sXXJGID = dicXXJG["XXJGID"];
                string sGGZXS = dicXXJG["GGZXS"];

                Dictionary<string, double> dicJGBZYZ0 = new Dictionary<string, double> { };
                if (!sYZZ0.Equals(""))
                {
                    dicJGBZYZ0 = GetJGBYZZ0(sJGEJGBID);
                }

                Dictionary<string, double> dicJGBZYZ1 = new Dictionary<string, double> { };
                if (!sYZZ1.Equals(""))
                {
                    dicJGBZYZ1 = GetJGBYZZ1(sJGEJGBID, dicXLJBXX["XLXHID"], dicXLJBXX["XLGGID"], dicXLJBXX["XLBZID"], dicXLJBXX["DYDJID"]);
                }

                Dictionary<string, double> dicJGBZYZ3 = new Dictionary<string, double> { };
                if (!sYZZ3.Equals(""))
                {
                    dicJGBZYZ3 = GetValuesByModelAndDiscount(sJGEJGBID, "", dicXLJBXX["XLXHID"], sZXJM);
                }

                Dictionary<string, double> dicJGBZYZ4 = new Dictionary<string, double> { };
                if (!sYZZ4.Equals(""))
                {
                    dicJGBZYZ4 = GetValuesByLevelAndRange(sJGEJGBID, dicXLJBXX["XLXHID"], dicXLJBXX["DYDJID"], sXXJGID, sZXJM);
                }

                Dictionary<string, double> dicJGBZYZ5 = new Dictionary<string, double> { };
                if (!sYZZ5.Equals(""))
                {
                    dicJGBZYZ5 = GetValuesByLevelAndRates(sJGEJGBID, dicXLJBXX["XLXHID"], dicXLJBXX["DYDJID"], sZXJM, sGGZXS);
                }

                Dictionary<string, double> dicJGBZYZ8 = new Dictionary<string, double> { };
                if (!sYZZ8.Equals(""))
                {
                    dicJGBZYZ8 = GetWeightedValuesByMaterial(sJGEJGBID, dicXLJBXX["XLXHID"], dicXLJBXX["XLGGID"], dicXLJBXX["XLBZID"], dicXLJBXX["DYDJID"]);
                }

                Dictionary<string, double> dicJGBZYZ9 = new Dictionary<string, double> { };
                if (!sYZZ9.Equals(""))
                {
                    dicJGBZYZ9 = GetValuesBySpecAndLevel(sJGEJGBID, dicXLJBXX["XLXHID"], dicXLJBXX["XLGGID"], dicXLJBXX["DYDJID"]);
                }

                // Sources are merged in the order 0, 1, 3, 4, 5, 8, 9, and a key keeps its first
                // value. When two sources return the same factor id, the earlier source wins.
                foreach (string s0 in dicJGBZYZ0.Keys)
                {
                    string sKey = s0;
                    if (!dicJGBByz.ContainsKey(sKey))
                    {
                        dicJGBByz.Add(sKey, dicJGBZYZ0[sKey]);
                    }
                }
                foreach (string s1 in dicJGBZYZ1.Keys)
                {
                    string sKey = s1;
                    if (!dicJGBByz.ContainsKey(sKey))
                    {
                        dicJGBByz.Add(sKey, dicJGBZYZ1[sKey]);
                    }
                }
                foreach (string s3 in dicJGBZYZ3.Keys)
                {
                    string sKey = s3;
                    if (!dicJGBByz.ContainsKey(sKey))
                    {
                        dicJGBByz.Add(sKey, dicJGBZYZ3[sKey]);
                    }
                }
                foreach (string s4 in dicJGBZYZ4.Keys)
                {
                    string sKey = s4;
                    if (!dicJGBByz.ContainsKey(sKey))
                    {
                        dicJGBByz.Add(sKey, dicJGBZYZ4[sKey]);
                    }
                }
                foreach (string s5 in dicJGBZYZ5.Keys)
                {
                    string sKey = s5;
                    if (!dicJGBByz.ContainsKey(sKey))
                    {
                        dicJGBByz.Add(sKey, dicJGBZYZ5[sKey]);
                    }
                }
                foreach (string s8 in dicJGBZYZ8.Keys)
                {
                    string sKey = s8;
                    if (!dicJGBByz.ContainsKey(sKey))
                    {
                        dicJGBByz.Add(sKey, dicJGBZYZ8[sKey]);
                    }
                }
                foreach (string s9 in dicJGBZYZ9.Keys)
                {
                    string sKey = s9;
                    if (!dicJGBByz.ContainsKey(sKey))
                    {
                        dicJGBByz.Add(sKey, dicJGBZYZ9[sKey]);
                    }
                }
            }

            // Every slot JZ01..JZ10 ends up in dicJGBByz, which InsertXLXSBJDJJYZ_JGE relies on. A
            // slot with no value gets 0, or -9999 when GetJGBFGQCPYZ lists that slot for this
            // table. PadLeft makes the keys JZ01 rather than JZ1.
            Dictionary<string, string> dicFGQYZ = XLBJDInfo.GetJGBFGQCPYZ(sJGEJGBID);
            for (int iJZ = 1; iJZ <= 10; iJZ++)
            {
                if (!dicJGBByz.ContainsKey("JZ" + iJZ.ToString().PadLeft(2, '0')))
                {
                    if (dicFGQYZ.Count > 0 && dicFGQYZ.ContainsKey("JZ" + iJZ.ToString().PadLeft(2, '0')))
                        dicJGBByz.Add("JZ" + iJZ.ToString().PadLeft(2, '0'), -9999);
                    else
                        dicJGBByz.Add("JZ" + iJZ.ToString().PadLeft(2, '0'), 0);
                }
            }

            string sJGBYZ = "";
            string sYZZID = "";
            // JSGS is the price table's own calculation formula. It is fetched even when empty and
            // returned with its factor ids replaced by their values.
            string sJSGS = GetJGBJSGS(sJGEJGBID);
            // Only flag "0" puts numbers into the four formulas. Any other flag leaves names like
            // JDYZZ_id in place, and UpdateXLXSBJDMX_JGBBJ_JGE defines those names as SQL column
            // aliases summed from the stored slots.
            if (flag.Trim().Equals("0"))
            {
                for (i = 0; i < dsJGBYZ.Tables[0].Rows.Count; i++)
                {
                    sJGBYZ = dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim();
                    sYZZID = dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim();
                    // A factor id found in no source adds nothing to its group. For example, group
                    // G with JZ01=2 and JZ02=3 sums to 5.
                    if (dicJGBByz.ContainsKey(sJGBYZ))
                    {
                        dicJJZHByz[sYZZID] = dicJJZHByz[sYZZID] + dicJGBByz[sJGBYZ];
                    }
                }
                // Each group's placeholder is swapped for the sum of its factor values. For SX, the
                // case expression turns a sum of 5 into 1/(1-5/100.0), about 1.0526, and a sum of
                // -5 into (1+(-5)/100.0) = 0.95.
                foreach (KeyValuePair<string, double> kvp in dicJJZHByz.OrderByDescending(k => k.Key.Length))
                {
                    // Plain string Replace matches prefixes, so longer group ids are replaced first;
                    // otherwise replacing JDYZZ_1 would also rewrite the start of JDYZZ_12.
                    sJD = sJD.Replace("JDYZZ_" + kvp.Key, kvp.Value.ToString().Trim());
                    sKD = sKD.Replace("KDYZZ_" + kvp.Key, kvp.Value.ToString().Trim());
                    sJJ = sJJ.Replace("JJYZZ_" + kvp.Key, kvp.Value.ToString().Trim());
                    // Only SX wraps a negative value in parentheses, because the value lands after
                    // a minus in "1-SXYZZ_id". The result is "1-(-5)" rather than "1--5", which
                    // SQL would read as the start of a comment.
                    if (kvp.Value >= 0)
                        sSX = sSX.Replace("SXYZZ_" + kvp.Key, kvp.Value.ToString().Trim());
                    else
                        sSX = sSX.Replace("SXYZZ_" + kvp.Key, "(" + kvp.Value.ToString().Trim() + ")");
                }
            }

            // Add throws on a duplicate key, so no factor id may equal JD, KD, JJ, SX, JJFirst or
            // JSGS.
            dicJGBTZYZGS.Add("JD", sJD);
            dicJGBTZYZGS.Add("KD", sKD);
            dicJGBTZYZGS.Add("JJ", sJJ);
            dicJGBTZYZGS.Add("SX", sSX);
            foreach (KeyValuePair<string, double> kvp in dicJGBByz)
            {
                dicJGBTZYZGS.Add(kvp.Key, kvp.Value.ToString().Trim());
                // Each factor id in JSGS becomes its value text. For example, JGBJJ*(1+JZ01/100)
                // with JZ01=5 becomes JGBJJ*(1+5/100), and the update later rewrites the 100.
                sJSGS = sJSGS.Replace(kvp.Key, kvp.Value.ToString().Trim());
            }
            // JJFirst records whether the JJ addend is applied before the multipliers or after
            // them; the merge in UpdateXLXSBJDMX_JGBBJ_JGE branches on it.
            if (JJFirst_JGBYZ(sJGEJGBID))
            {
                dicJGBTZYZGS.Add("JJFirst", "1");
            }
            else
            {
                dicJGBTZYZGS.Add("JJFirst", "0");
            }
            dicJGBTZYZGS.Add("JSGS", sJSGS);

            return dicJGBTZYZGS;
        }

        /// <summary>
        /// Saves the ten slot values for one quote line (BJDID, XH) by deleting and reinserting its
        /// XLXSBJDJJYZ row. dicJGBTZYZGS must come from GetJGBTZYZ_JGE so that every JZnn key
        /// exists.
        /// </summary>
        public static void InsertXLXSBJDJJYZ_JGE(TDatabase dberp, SqlBuilder SQL, DataSet dsJGBYZ, Dictionary<string, string> dicXLJBXX, Dictionary<string, string> dicJGBTZYZGS)
        {
            // BJDJLDWHSBL is the unit conversion ratio, and it is applied only to additive factor
            // values.
            double dGGYLXS = CMISproConvert.StrToFloat(dicXLJBXX["BJDJLDWHSBL"]);

            string sJJYZList = "";
            int i;
            string sJGBYZ, sYZZID;
            // Collects the ids of factors whose JJFS is JJ. Only these are scaled, because JJ
            // amounts are added straight to the price, while JD, KD and SX values are divided by
            // 100 and used as percentages.
            for (i = 0; i < dsJGBYZ.Tables[0].Rows.Count; i++)
            {
                sJGBYZ = dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim();
                sYZZID = dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
                if (sYZZID.Equals("JJ")) sJJYZList = sJJYZList + sJGBYZ + ",";
            }
            sJJYZList = sJJYZList.TrimEnd(',');

            SQL.Clear();
            // Deleting first leaves at most one row per BJDID and XH, so a repeated call replaces
            // the row rather than adding another.
            SQL.Add("delete from XLXSBJDJJYZ where XLXSBJDJJYZ_BJDID=:pBJDID  and XLXSBJDJJYZ_XH =:pXH ");
            SQL.ParamByName("pBJDID").Value = dicXLJBXX["BJDID"];
            SQL.ParamByName("pXH").Value = dicXLJBXX["XH"];
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("insert into XLXSBJDJJYZ(XLXSBJDJJYZ_BJDID, ");
            // The column list and the parameter list come from the same 1..10 loop, so slot nn
            // always pairs with :pXLXSBJDJJYZ_YZZnn.
            for (int iJZ = 1; iJZ <= 10; iJZ++)
            {
                SQL.Add(String.Format(" XLXSBJDJJYZ_YZZ{0}, ", iJZ.ToString().Trim().PadLeft(2, '0')));
            }
            SQL.Add(" XLXSBJDJJYZ_XH)");
            SQL.Add("values(:pBJDID, ");
            for (int iJZ = 1; iJZ <= 10; iJZ++)
            {
                SQL.Add(String.Format(" :pXLXSBJDJJYZ_YZZ{0}, ", iJZ.ToString().Trim().PadLeft(2, '0')));
            }
            SQL.Add(" :pXH)");

            SQL.ParamByName("pBJDID").Value = dicXLJBXX["BJDID"];
            SQL.ParamByName("pXH").Value = dicXLJBXX["XH"];

            for (int iJZ = 1; iJZ <= 10; iJZ++)
            {
                // Membership is a substring test on the comma list. For example, JZ03 = "2.5" in
                // the JJ list with ratio 1000 stores 2500, while a JD slot stores its text
                // unchanged.
                if (sJJYZList.Contains("JZ" + iJZ.ToString().PadLeft(2, '0')))
                    SQL.ParamByName(String.Format("pXLXSBJDJJYZ_YZZ{0}", iJZ.ToString().Trim().PadLeft(2, '0'))).Value = CMISproConvert.StrToFloat(dicJGBTZYZGS["JZ" + iJZ.ToString().PadLeft(2, '0')]) * dGGYLXS;
                else
                    SQL.ParamByName(String.Format("pXLXSBJDJJYZ_YZZ{0}", iJZ.ToString().Trim().PadLeft(2, '0'))).Value = dicJGBTZYZGS["JZ" + iJZ.ToString().PadLeft(2, '0')];
            }
            dberp.ExecSQL(SQL);
        }

        //InsertXLXSBJDJJYZ_JGEDef直接插入默认参数值
        public static void InsertXLXSBJDJJYZ_JGEDef(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sBJDXH)
        {
            // Replaces the line's slot row with one that sets only BJDID and XH, so the slot
            // columns take the table defaults. If those are NULL, group sums read from the slots
            // are NULL, and the update's isnull calls fall back to 1.0 for multipliers and 0 for
            // the addend.
            SQL.Clear();
            SQL.Add("delete from XLXSBJDJJYZ where XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH =:pXH ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pXH").Value = sBJDXH;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("insert into XLXSBJDJJYZ(XLXSBJDJJYZ_BJDID,XLXSBJDJJYZ_XH) ");
            SQL.Add("values(:pBJDID,:pXH) ");

            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pXH").Value = sBJDXH;

            dberp.ExecSQL(SQL);
        }

        #endregion

        /// <summary>
        /// Recomputes XLXSBJDMX_JGBBJ from the base price JGBJJ with a single MERGE from
        /// XLXSBJDJJYZ. It covers the lines of quote BJDID: one line when XH is given, all lines
        /// otherwise. The branch taken depends on whether the price table has its own JSGS formula.
        /// </summary>
        public static void UpdateXLXSBJDMX_JGBBJ_JGE(TDatabase dberp, SqlBuilder SQL, DataSet dsJGBYZ, Dictionary<string, string> dicXLJBXX, Dictionary<string, string> dicJGBTZYZGS)
        {
            string sXSJTZYZID, sXSJTZYZFS;

            // Without JSGS, the inner query sums slot columns per group, e.g.
            // "(XLXSBJDJJYZ_YZZ01+XLXSBJDJJYZ_YZZ02) as JDYZZ_G". The outer query then evaluates
            // the JD, KD, JJ and SX formulas over those aliases. This needs at least one factor
            // row, since row 0 is read, and the same row order as GetJGBTZYZ_JGE, so that every
            // alias a formula names is defined.
            if (dicJGBTZYZGS["JSGS"].Trim().Equals(""))
            {
                SQL.Clear();
                SQL.Add(" merge into XLXSBJDMX tar ");
                SQL.Add(" using (  ");
                SQL.Add("select BJDID,XH,"
                    + dicJGBTZYZGS["JD"] + " as JDYZZ,"
                    + dicJGBTZYZGS["KD"] + " as KDYZZ,"
                    + dicJGBTZYZGS["JJ"] + " as JJYZZ,"
                    + dicJGBTZYZGS["SX"] + " as SXYZZ");
                SQL.Add(" from ");
                SQL.Add("(");
                SQL.Add(" select XLXSBJDJJYZ_BJDID as BJDID,XLXSBJDJJYZ_XH as XH,");
                SQL.Add(" (");
                // The slot column comes from the factor id with "JZ" removed, so JZ03 reads
                // XLXSBJDJJYZ_YZZ03.
                SQL.Add(String.Format("XLXSBJDJJYZ_YZZ{0}",
                    dsJGBYZ.Tables[0].Rows[0]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ", "")));
                sXSJTZYZID = dsJGBYZ.Tables[0].Rows[0]["XLXSTZYZ_TJYZID"].ToString().Trim();
                sXSJTZYZFS = dsJGBYZ.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim();
                for (int i = 1; i < dsJGBYZ.Tables[0].Rows.Count; i++)
                {
                    if (sXSJTZYZID.Equals(dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim()))
                    {
                        SQL.Add(String.Format("+XLXSBJDJJYZ_YZZ{0}",
                            dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ", "")));
                    }
                    else
                    {
                        // On a group change, the open parenthesis is closed with the group's alias
                        // and a new sum starts. The last group is closed after the loop, in the
                        // same way.
                        if (sXSJTZYZFS.Equals("JD")) SQL.Add(") as JDYZZ_" + sXSJTZYZID);
                        else if (sXSJTZYZFS.Equals("KD")) SQL.Add(") as KDYZZ_" + sXSJTZYZID);
                        else if (sXSJTZYZFS.Equals("JJ")) SQL.Add(") as JJYZZ_" + sXSJTZYZID);
                        else if (sXSJTZYZFS.Equals("SX")) SQL.Add(") as SXYZZ_" + sXSJTZYZID);

                        sXSJTZYZID = dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim();
                        sXSJTZYZFS = dsJGBYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
                        SQL.Add(",(");
                        SQL.Add(String.Format("XLXSBJDJJYZ_YZZ{0}",
                            dsJGBYZ.Tables[0].Rows[i]["XLXSJGBYZ_YZID"].ToString().Trim().Replace("JZ", "")));
                    }
                }
                if (sXSJTZYZFS.Equals("JD")) SQL.Add(") as JDYZZ_" + sXSJTZYZID);
                else if (sXSJTZYZFS.Equals("KD")) SQL.Add(") as KDYZZ_" + sXSJTZYZID);
                else if (sXSJTZYZFS.Equals("JJ")) SQL.Add(") as JJYZZ_" + sXSJTZYZID);
                else if (sXSJTZYZFS.Equals("SX")) SQL.Add(") as SXYZZ_" + sXSJTZYZID);

                SQL.Add(" from XLXSBJDJJYZ");
                SQL.Add("   where 1 = 1 and XLXSBJDJJYZ_BJDID = :pBJDID ");
                // An empty XH leaves the source on all lines of the quote. GetWhereEqual builds
                // the text of the XH condition.
                if (!dicXLJBXX["XH"].Trim().Equals(""))
                {
                    SQL.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSBJDJJYZ_XH", dicXLJBXX["XH"]));
                }
                SQL.Add(" ) a");
                SQL.Add(" )  sor ");
                SQL.Add(" on( ");
                SQL.Add(" XLXSBJDMX_BJDID=:pBJDID ");
                if (!dicXLJBXX["XH"].Trim().Equals(""))
                {
                    SQL.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", dicXLJBXX["XH"]));
                }
                SQL.Add(" and XLXSBJDMX_BJDID=sor.BJDID ");
                SQL.Add(" and XLXSBJDMX_XH=XH ");
                SQL.Add(" ) ");

                SQL.Add(" when matched then update set ");
                // With JJFirst=1 the price is round((base+JJ)*JD*KD*SX); otherwise it is
                // round(base*JD*KD*SX+JJ), each to XSWS decimals. For base 100, JJ 10 and JD 1.05,
                // that gives 115.5 versus 115.
                if (dicJGBTZYZGS["JJFirst"].Equals("1"))
                {
                    SQL.Add(" tar.XLXSBJDMX_JGBBJGXSJ = :pJGBBJGXSJ,XLXSBJDMX_JGBBJTZ = 'N',");
                    SQL.Add(" tar.XLXSBJDMX_JGBBJ = RoundFix((isnull(tar.XLXSBJDMX_JGBJJ,0)+isnull(sor.JJYZZ,0))" +
                        "*isnull(sor.JDYZZ,1.0)*isnull(sor.KDYZZ,1.0)*isnull(sor.SXYZZ,1.0) ");
                    // The trailing case makes a zero or null base price give 0, whatever the
                    // addend.
                    SQL.Add(" , " + CMISproConvert.StrToInt(dicXLJBXX["XSWS"]) + ") * case when isnull(tar.XLXSBJDMX_JGBJJ,0) = 0 then 0 else 1 end ");
                }
                else
                {
                    SQL.Add(" tar.XLXSBJDMX_JGBBJGXSJ = :pJGBBJGXSJ,XLXSBJDMX_JGBBJTZ = 'N',");
                    SQL.Add(" tar.XLXSBJDMX_JGBBJ = RoundFix(isnull(tar.XLXSBJDMX_JGBJJ,0)" +
                        "*isnull(sor.JDYZZ,1.0)*isnull(sor.KDYZZ,1.0)*isnull(sor.SXYZZ,1.0)+isnull(sor.JJYZZ,0)");
                    SQL.Add(" , " + CMISproConvert.StrToInt(dicXLJBXX["XSWS"]) + ") * case when isnull(tar.XLXSBJDMX_JGBJJ,0) = 0 then 0 else 1 end ");
                }
                SQL.ParamByName("pBJDID").Value = dicXLJBXX["BJDID"];
                // The recompute time comes from the server clock, and JGBBJTZ is reset to 'N' on
                // every recompute.
                SQL.ParamByName("pJGBBJGXSJ").Value = MISproUtils.GetServerTime();
                dberp.ExecSQL(SQL);
            }
            else
            {
                // With JSGS, the source exposes all ten slot columns, so any JZnn left in the
                // formula resolves to a column.
                SQL.Clear();
                SQL.Add(" merge into XLXSBJDMX tar ");
                SQL.Add(" using (  ");
                SQL.Add("select XLXSBJDJJYZ_BJDID AS BJDID,XLXSBJDJJYZ_XH AS XH,XLXSBJDJJYZ_YZZ01,XLXSBJDJJYZ_YZZ02,XLXSBJDJJYZ_YZZ03,XLXSBJDJJYZ_YZZ04,XLXSBJDJJYZ_YZZ05,XLXSBJDJJYZ_YZZ06,XLXSBJDJJYZ_YZZ07,XLXSBJDJJYZ_YZZ08,XLXSBJDJJYZ_YZZ09,XLXSBJDJJYZ_YZZ10 ");
                SQL.Add(" from XLXSBJDJJYZ");
                SQL.Add("   where 1 = 1 and XLXSBJDJJYZ_BJDID = :pBJDID ");

                if (!dicXLJBXX["XH"].Trim().Equals(""))
                {
                    SQL.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSBJDJJYZ_XH", dicXLJBXX["XH"]));
                }
                SQL.Add(" )  sor ");
                SQL.Add(" on( ");
                SQL.Add(" XLXSBJDMX_BJDID=:pBJDID ");
                if (!dicXLJBXX["XH"].Trim().Equals(""))
                {
                    SQL.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", dicXLJBXX["XH"]));
                }
                SQL.Add(" and XLXSBJDMX_BJDID=sor.BJDID ");
                SQL.Add(" and XLXSBJDMX_XH=XH ");
                SQL.Add(" ) ");
                SQL.Add(" when matched then update set ");
                SQL.Add(" tar.XLXSBJDMX_JGBBJGXSJ = :pJGBBJGXSJ,XLXSBJDMX_JGBBJTZ = 'N',");
                // The formula is turned into SQL by text replacement: JGBJJ becomes the base
                // price, JZnn becomes the matching slot column, and every "100" becomes "100.0" to
                // avoid integer division. That last replacement touches only the standalone
                // number 100.
                SQL.Add(String.Format(" tar.XLXSBJDMX_JGBBJ = RoundFix({0} ", Regex.Replace(dicJGBTZYZGS["JSGS"].Trim()
                    .Replace("JGBJJ", "isnull(tar.XLXSBJDMX_JGBJJ,0)")
                    .Replace("JZ", "XLXSBJDJJYZ_YZZ"),
                    @"(?<![\w.])100(?![\w.])", "100.0")));
                // This applies the same XSWS rounding and zero-base rule as the first branch.
                SQL.Add(" , " + CMISproConvert.StrToInt(dicXLJBXX["XSWS"]) + ") * case when isnull(tar.XLXSBJDMX_JGBJJ,0) = 0 then 0 else 1 end ");

                SQL.ParamByName("pBJDID").Value = dicXLJBXX["BJDID"];
                SQL.ParamByName("pJGBBJGXSJ").Value = MISproUtils.GetServerTime();
                dberp.ExecSQL(SQL);
            }
        }

        //计量单位换算
        public static void ChangeJLDW_1(string sSource, string sTarget, int iXSWS, ref string sValueA)
        {
            // Converts sValueA in place from unit sSource to sTarget by multiplying it by the
            // ratio from GetJLDWHSBL_JG. With iXSWS >= 0 the product is rounded by
            // NumberUtils.RoundX to that many decimals; a negative iXSWS keeps full precision. For
            // example, "1234.5" with ratio 0.001 and iXSWS 2 gives 1.2345 rounded to two places.
            double dGGYLXS = GetJLDWHSBL_JG(sSource, sTarget);

            if (iXSWS >= 0)
            {
                sValueA = NumberUtils.RoundX(CMISproConvert.StrToFloat(sValueA) * dGGYLXS, iXSWS).ToString().Trim();
            }
            else
            {
                sValueA = (CMISproConvert.StrToFloat(sValueA) * dGGYLXS).ToString().Trim();
            }
        }

        public static void ChangeJLDW_1(string sSource, string sTarget, int iXSWS, string sBJU003,
            string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, ref string sValueA)
        {
            // Performs the same conversion, but the ratio lookup also receives sBJU003 and the
            // model, spec, standard and voltage ids, so the ratio can depend on the product.
            double dGGYLXS = GetJLDWHSBL_JG(sSource, sTarget, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);

            if (iXSWS >= 0)
            {
                sValueA = NumberUtils.RoundX(CMISproConvert.StrToFloat(sValueA) * dGGYLXS, iXSWS).ToString().Trim();
            }
            else
            {
                sValueA = (CMISproConvert.StrToFloat(sValueA) * dGGYLXS).ToString().Trim();
            }
        }

        public static void ChangeJLDW_4(string sSource, string sTarget, int iXSWS,
            ref string sValueA, ref string sValueB, ref string sValueC, ref string sValueD)
        {
            // Converts four values in place, with a separate ratio lookup for each value, all
            // using the same arguments.
            ChangeJLDW_1(sSource, sTarget, iXSWS, ref sValueA);
            ChangeJLDW_1(sSource, sTarget, iXSWS, ref sValueB);
            ChangeJLDW_1(sSource, sTarget, iXSWS, ref sValueC);
            ChangeJLDW_1(sSource, sTarget, iXSWS, ref sValueD);
        }

        public static void ChangeJLDW_4(string sSource, string sTarget, int iXSWS, string sBJU003,
            string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID,
            ref string sValueA, ref string sValueB, ref string sValueC, ref string sValueD)
        {
            // Converts four values in place with the product-aware overload, again with one lookup
            // per value.
            ChangeJLDW_1(sSource, sTarget, iXSWS, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID, ref sValueA);
            ChangeJLDW_1(sSource, sTarget, iXSWS, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID, ref sValueB);
            ChangeJLDW_1(sSource, sTarget, iXSWS, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID, ref sValueC);
            ChangeJLDW_1(sSource, sTarget, iXSWS, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID, ref sValueD);
        }

        #region 公共方法

        //获取标准化后的计算单位
        public static string GetsJSDW(string sJLDW, string sBJU003)
        {
            // Normalizes unit text to M, Km, T or Kg. Latin codes match after trimming regardless
            // of case, so " km " gives Km, while the Chinese names must match exactly after
            // trimming. Any other non-empty text is returned as passed, untrimmed.
            string sJSDW = sJLDW;

            if (sJLDW.Trim().ToUpper().Equals("M") || sJLDW.Trim().Equals("米"))
            {
                sJSDW = "M";
            }
            else if (sJLDW.Trim().ToUpper().Equals("KM") || sJLDW.Trim().Equals("千米"))
            {
                sJSDW = "Km";
            }
            else if (sJLDW.Trim().ToUpper().Equals("T") || sJLDW.Trim().Equals("吨"))
            {
                sJSDW = "T";
            }
            else if (sJLDW.Trim().ToUpper().Equals("KG") || sJLDW.Trim().Equals("千克") || sJLDW.Trim().Equals("公斤"))
            {
                sJSDW = "Kg";
            }
            else if (sJLDW.Trim().Equals(""))
            {
                // An empty unit falls back to sBJU003, mapping only the metre and kilometre names;
                // any other fallback text is returned unchanged.
                if (sBJU003.Equals("米")) sJSDW = "M";
                else if (sBJU003.Equals("千米")) sJSDW = "Km";
                else sJSDW = sBJU003;
            }

            return sJSDW;
        }

        //获取构件计量单位
        public static string GetJGBJLDW(string sJGBID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID,
            string sBJU003, string sBJU018)
        {
            // Returns sBJU003 when no price table detail row matches. The method opens its own
            // DBERP connection rather than taking one from the caller.
            string sJLDW = sBJU003;
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            SQL.Clear();
            // DYDJID is compared through isnull(...,' '), and an empty id is sent as a single
            // space, so an empty voltage id matches rows whose DYDJID is NULL.
            SQL.Add("select XLXSJGBMX_JLDW from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XLXHID=:pXLXHID " +
                "and XLXSJGBMX_XLGGID=:pXLGGID and XLXSJGBMX_XLBZID=:pXLBZID and isnull(XLXSJGBMX_DYDJID,' ')=:pDYDJID ");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pXLXHID").Value = sXLXHID;
            SQL.ParamByName("pXLGGID").Value = sXLGGID;
            SQL.ParamByName("pXLBZID").Value = sXLBZID;
            SQL.ParamByName("pDYDJID").Value = (sDYDJID.Trim().Equals("")) ? " " : sDYDJID.Trim();
            DataSet ds0 = db.OpenDataSet(SQL);
            if (ds0.Tables[0].Rows.Count > 0)
            {
                // Only the first matching row is used.
                sJLDW = ds0.Tables[0].Rows[0]["XLXSJGBMX_JLDW"].ToString().Trim();
                // When sBJU018 is "Y", a unit found upper-cased in CastUnitList is reported as M.
                if (sBJU018.Equals("Y") && CastUnitList.Contains(sJLDW.ToUpper()))
                {
                    sJLDW = "M";
                }
            }

            return sJLDW;
        }

        #endregion
    }
}
