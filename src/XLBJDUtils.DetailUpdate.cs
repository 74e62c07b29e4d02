/*
 * Recomputes unit prices, amounts and margin rates of one quotation's detail lines in XLXSBJDMX.
 * It first reads category settings and the rate option, then either lets
 * XLBJDCalcUtils.UpdateQuoteDetailByFormula do the whole job or turns the category's factor rows
 * into SQL text. With factor rows, a MERGE reprices unlocked lines from per-line factor values in
 * XLXSBJDYZZ0, a second MERGE refreshes locked length-unit lines, and an UPDATE re-derives their
 * TZCPBJ. Without factor rows, three plain UPDATEs take these roles. Every statement reuses the
 * caller's SqlBuilder, clearing it first, and repeats the same line filters built from the
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 销售报价单相关 - 公共函数类 XLXSBJ
    /// </summary>
    public partial class XLBJDUtils
    {
        /// <summary>
        /// 更新报价单明细
        /// </summary>
        /// <param name="sBJFLID">报价方案(必填)</param>
        /// <param name="sJCLLX">计差率统一：单位成本、折前成本、成本</param>
        /// <param name="sLJJCLLX">利基率统一：单位成本、折前成本、成本</param>
        public static void UpdateBJDMX(TDatabase dberp, SqlBuilder SQL, string sBJFLID, string sBJDID, int tmpXSWS, string sJCLLX, string sLJJCLLX, string sCPBJMRXSWS, string sXHList, int minBJDXH, bool bYBJ, bool bWG, bool bFWG, string sTLcpList, DateTime  tWHSJCondition,bool bYLZD,int VBJDID)
        {
            // An empty sXSFA selects the factor path; a non-empty one hands the whole update to
            // UpdateQuoteDetailByFormula. sXSFA must not be null, because Equals is called on it.
            // In the factor path, lines whose BJSDBZ is not 'Y' get a new unit price. Length-unit
            // lines with 'Y' keep CPBJ and get amounts and TZCPBJ derived from it. The TZCPBJ
            // update must run last, because it reads the TZQCPBJ written just before it.
            string sXSFA = GetTzqcpBjgsByCategory(sBJFLID);
            // Both are filled from the category row read below, and they pick the JGBBJLJJCL and
            // JSJJCL formulas. Unlike sJCLLX and sLJJCLLX, they are not taken from the caller.
            string sBJLJJCLLX = "";//XLXSBJFL_BJLJJCLLX
            string sJSJJCLLX = "";//XLXSBJFL_JSJJCLLX
            // The session is used here only to read option BJU055.
            CMISproSession cBS = CMISproSessionManager.GetCurrentSession();
            // BJU055 holds a percentage: "13" gives 0.13, and an empty option gives 0. Non-numeric
            // text makes double.Parse throw. The rate goes into the SQL via ToString, so the
            // current culture must print it with a period as the decimal separator.
            double dSe = string.IsNullOrEmpty(cBS.GetOption(100860000,"BJU055"))?0: double.Parse(cBS.GetOption(100860000, "BJU055"))/100;
            // This is an exact comparison with 0, so only an empty option or one that parses to 0
            // sets bSe. An option of 0.5 gives a rate of 0.005 and leaves bSe false.
            bool bSe = dSe == 0;   //税率是否为0
            // bHSFH and bSe together decide whether JJ group terms in the outer formulas, and JJ
            // ids in the first MERGE's TYZZYZID chains, are divided by 1+rate. If either one is
            // true, the values are kept as stored.
            bool bHSFH = IsCostIncluded(sBJDID);
            SQL.Clear();
            SQL.Add("select XLXSBJFL_BJLJJCLLX,XLXSBJFL_JSJJCLLX FROM XLXSBJFL WHERE XLXSBJFL_BJFLID = :pFLID ");
            SQL.ParamByName("pFLID").Value = sBJFLID;

            // Only XLXSBJFL_XSLSBJ of this object is read. When it is "Y", each statement rewrites
            // its base-price references so that LSJGBBJ replaces JGBBJ wherever LSJGBBJ is
            // nonzero.
            ComponentCategoryInfo BJFLM = GetBJFLXX(sBJFLID);

            DataSet tmpSet = dberp.OpenDataSet(SQL);
            // With no category row both settings stay empty. JSJJCL and JGBBJLJJCL are then stored
            // as 0.
            if (tmpSet.Tables[0].Rows.Count > 0)
            {
                // A null column becomes an empty string through ToString. It therefore behaves
                // like an unset setting, and the matching rate is stored as 0.
                sBJLJJCLLX = tmpSet.Tables[0].Rows[0]["XLXSBJFL_BJLJJCLLX"].ToString().Trim();
                sJSJJCLLX = tmpSet.Tables[0].Rows[0]["XLXSBJFL_JSJJCLLX"].ToString().Trim();
            }
            if (!sXSFA.Equals(""))
            {
                // All the SQL below sits in the else part, so none of it runs on this path. The
                // caller's filters and rounding settings, plus sBJLJJCLLX read above, are handed
                // over unchanged.
                XLBJDCalcUtils.UpdateQuoteDetailByFormula(
                    dberp,
                    SQL,
                    sXSFA,
                    sBJDID,
                    sBJFLID,
                    tmpXSWS,
                    sJCLLX,
                    sLJJCLLX,
                    sBJLJJCLLX,
                    sCPBJMRXSWS,
                    sXHList,
                    minBJDXH,
                    bYBJ,
                    bWG,
                    bFWG,
                    sTLcpList,
                    tWHSJCondition,
                    bYLZD,
                    VBJDID);
            }
            else
            {
                // Only the keys are used. They are extra unit names treated as length units in the
                // length-unit filters.
                Dictionary<string, double> tmpLenJLDWTD = GetLenJLDWTD();
                // Each result row is one factor of the category. It carries the factor id, the
                // pricing method JJFS, the group TJYZID, the YZZBT flag as BTYZ (null becomes 'N')
                // and the TYZZYZID chain.
                SQL.Clear();
                SQL.Add("select XLXSBJFLYZ_YZID,XLXSTZYZ_JJFS,XLXSTZYZ_TJYZID,XLXSTZYZ_TJYS,isnull(XLXSTZYZ_YZZBT,'N') as BTYZ,");
                SQL.Add("       XLXSTZYZ_TYZZYZID");
                SQL.Add(" from XLXSBJFLYZ");
                // The WHERE condition on XLXSTZYZ_TJLX drops rows without a matching XLXSTZYZ.
                // Despite the left join, only factors that have a BJD definition take part.
                SQL.Add(" left join XLXSTZYZ on XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_YZID=XLXSBJFLYZ_YZID");
                SQL.Add(" where XLXSBJFLYZ_BJFLID=:pBJFLID");
                // Factors whose BCYTJ is 'Y' are left out, and only rows with TJLX '1' take part.
                SQL.Add(" and isnull(XLXSTZYZ_BCYTJ,'N') <> 'Y' ");
                SQL.Add(" and XLXSTZYZ_TJLX='1'");
                // The grouping loops depend on ORDER BY TJYZID. XSXH and then YZID fix the order
                // of terms within a group, and so decide which row's JJFS names the group.
                SQL.Add(" order by XLXSTZYZ_TJYZID,XLXSTZYZ_XSXH,XLXSBJFLYZ_YZID");
                // The parameter is bound once the text is complete. This DataSet holds only factor
                // definitions; the per-line factor values are read later inside the MERGE source.
                SQL.ParamByName("pBJFLID").Value = sBJFLID;
                DataSet DSet = dberp.OpenDataSet(SQL);
                // With no factor rows the price comes from the base price and the line's own
                // percentage alone.
                if (DSet.Tables[0].Rows.Count > 0)
                {
                    // Multiplicative methods start from 1 and JJ starts from 0, so a method with
                    // no group leaves the price unchanged.
                    string gsssjj = "1";   //基价
                    string gsssKD = "1";   // 扣点
                    string gsssDD = "1";   // 打点
                    string gsssqJJ = "0";   // 加价
                    // MD, MX, DX and SX also start from the literal 1. A method that no group uses
                    // therefore appears in the outer select as, for example, "1 as MDYZZ" and
                    // multiplies by 1.
                    string gsssmd = "1";
                    string gsssmp = "1";   // 贸点
                    string gsssMX = "1";
                    string gsssDX = "1";
                    string gsssSX = "1";
                    // Both strings stay empty unless some factor has BTYZ 'Y'. They are spliced
                    // into several statements below, so empty must mean no change in every one of
                    // those places.
                    string tmpZZYZTJ = "";
                    string tmpZZYZTJBZ = "";



                    // Seeds the first group from row 0, which is why the loop starts at 1.
                    string strYZList = DSet.Tables[0].Rows[0]["XLXSTZYZ_TJYZID"].ToString().Trim();
                    // JJLB always holds the method of the group whose terms are being collected.
                    // It is taken from that group's first row in query order.
                    string JJLB = DSet.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim();
                    // sfzzyz and ztjyz each hold one factor's inner-select expression: its
                    // XLXSBJDYZZ0 column followed by its TYZZYZID chain.
                    string sfzzyz = "";
                    string ztjyz = "";

                    int ix = 1;
                    // This first loop only extends the outer formula strings and adds nothing to
                    // SQL. SQL is filled later from the same rows, in the same order.
                    for (; ix < DSet.Tables[0].Rows.Count; ix++)
                    {
                        // A group ends only where TJYZID changes between neighbouring rows. This
                        // works because the query orders by TJYZID first. Each group's pricing
                        // method is the JJFS of its first row.
                        if (!strYZList.Equals(DSet.Tables[0].Rows[ix]["XLXSTZYZ_TJYZID"].ToString().Trim()))
                        {
                            if (JJLB.Equals("JD"))
                            {
                                // JD with 5 multiplies by 1.05. Each further JD group adds another
                                // multiplier, so groups of 5 and 10 give 1.05*1.10 = 1.155.
                                gsssjj += "*(1+JDYZZ_" + strYZList + "/100.0)";
                            }
                            else if (JJLB.Equals("KD"))
                            {
                                // KD with 20 divides by 0.8, which is a factor of 1.25. DD with 25
                                // divides by 1.25, a factor of 0.8. MD with 20 gives 0.8. MP takes
                                // the value as a percentage, so 95 gives 0.95. MX multiplies by
                                // the raw value.
                                gsssKD += "/(1-KDYZZ_" + strYZList + "/100.0)";
                            }
                            else if (JJLB.Equals("DD"))
                            {
                                gsssDD += "/(1+DDYZZ_" + strYZList + "/100.0)";
                            }
                            else if (JJLB.Equals("MD"))
                            {
                                gsssmd += "*(1-MDYZZ_" + strYZList + "/100.0)";
                            }
                            else if (JJLB.Equals("MP"))
                            {
                                gsssmp += "*(MPYZZ_" + strYZList + "/100.0)";
                            }
                            else if (JJLB.Equals("JJ"))
                            {
                                if (!bHSFH && !bSe)
                                {
                                    // JJ values are divided by 1+rate only when IsCostIncluded is
                                    // false and the rate is nonzero. At rate 0.13 a value of 113
                                    // becomes 100. In every other case they are added unchanged.
                                    gsssqJJ += "+(JJYZZ_" + strYZList + "/(1+" + dSe.ToString() + "))";
                                }
                                else
                                {
                                    gsssqJJ += "+JJYZZ_" + strYZList;
                                }
                            }
                            else if (JJLB.Equals("MX"))
                            {
                                gsssMX += "*(MXYZZ_" + strYZList + ")";
                            }
                            else if (JJLB.Equals("DX"))
                            {
                                // DX divides by the factor value. A value of 0 yields 0 instead of
                                // a division error, which zeroes the whole price.
                                gsssDX += "*(case when DXYZZ_" + strYZList + "= 0 then  0 else 1.0/ DXYZZ_" + strYZList + " end )";
                            }
                            else if (JJLB.Equals("SX"))
                            {
                                // SX with 10 gives 1/(1-0.10) = 1.111. SX with -10 gives 1+(-0.10)
                                // = 0.9.
                                gsssSX += "*(case when SXYZZ_" + strYZList + ">=0 then 1/(1-SXYZZ_" + strYZList + "/100.0) else (1+SXYZZ_" + strYZList + "/100.0) end)";
                            }

                            strYZList = DSet.Tables[0].Rows[ix]["XLXSTZYZ_TJYZID"].ToString().Trim();
                            JJLB = DSet.Tables[0].Rows[ix]["XLXSTZYZ_JJFS"].ToString().Trim();
                        }
                    }

                    // 追加最后一个计价
                    if (JJLB.Equals("JD"))
                    {
                        // The loop closes a group only when the next one begins. The last group,
                        // or the only one when every row shares a TJYZID, is therefore added here
                        // by the same rules. A single JD group yields 1*(1+JDYZZ_<id>/100.0).
                        gsssjj += "*(1+JDYZZ_" + strYZList + "/100.0)";
                    }
                    else if (JJLB.Equals("KD"))
                    {
                        gsssKD += "/(1-KDYZZ_" + strYZList + "/100.0)";
                    }
                    else if (JJLB.Equals("DD"))
                    {
                        gsssDD += "/(1+DDYZZ_" + strYZList + "/100.0)";
                    }
                    else if (JJLB.Equals("MD"))
                    {
                        gsssmd += "*(1-MDYZZ_" + strYZList + "/100.0)";
                    }
                    else if (JJLB.Equals("MP"))
                    {
                        gsssmp += "*(MPYZZ_" + strYZList + "/100.0)";
                    }
                    else if (JJLB.Equals("JJ"))
                    {
                        if (!bHSFH && !bSe)
                        {
                            // These branches must stay identical to the ones inside the loop.
                            // Otherwise the last group would be priced differently from the
                            // others.
                            gsssqJJ += "+(JJYZZ_" + strYZList + "/(1+" + dSe.ToString() + "))";
                        }
                        else
                        {
                            gsssqJJ += "+JJYZZ_" + strYZList;
                        }
                    }
                    else if (JJLB.Equals("MX"))
                    {
                        gsssMX += "*(MXYZZ_" + strYZList + ")";
                    }
                    else if (JJLB.Equals("DX"))
                    {
                        gsssDX += "*(case when DXYZZ_" + strYZList + "= 0 then  0 else 1.0/ DXYZZ_" + strYZList + " end )";
                    }
                    else if (JJLB.Equals("SX"))
                    {
                        gsssSX += "*(case when SXYZZ_" + strYZList + ">=0 then 1/(1-SXYZZ_" + strYZList + "/100.0) else (1+SXYZZ_" + strYZList + "/100.0) end)";
                    }

                    // This pass starts at row 0 because the flag belongs to single factors, not to
                    // groups. Each flagged row adds its own WHEN, so two flagged rows give two
                    // WHENs in one CASE.
                    ix = 0;
                    for (; ix < DSet.Tables[0].Rows.Count; ix++)
                    {
                        // 表调整用的上期调整要素
                        if (DSet.Tables[0].Rows[ix]["BTYZ"].ToString().Trim().Equals("Y"))
                        {
                            // tmpZZYZTJ multiplies the final price by 0 when any factor flagged
                            // YZZBT 'Y' has value 0, and by 1 otherwise. For example, one flagged
                            // factor at 0 turns a unit price of 115.5 into 0.
                            if (tmpZZYZTJ.Equals(""))
                            {
                                tmpZZYZTJ = "*( case ";
                            }
                            // The column name is XLXSBJDYZZ0_YZZ followed by the factor id with
                            // every "BJ" removed. The inner select names its columns by the same
                            // rule, so both places must change together.
                            string tmpYZID = string.Format("XLXSBJDYZZ0_YZZ{0}", DSet.Tables[0].Rows[ix]["XLXSBJFLYZ_YZID"].ToString().Trim().Replace("BJ", ""));
                            tmpZZYZTJ += "when " + tmpYZID + " = 0 then 0 ";
                            // tmpZZYZTJBZ lists the flagged columns, each with a leading comma.
                            // Both select levels pass these columns through, so the update can
                            // reference them by name.
                            tmpZZYZTJBZ += "," + tmpYZID;
                        }
                    }
                    // The case is closed only if at least one flagged factor exists. Otherwise
                    // tmpZZYZTJ stays empty and multiplies nothing.
                    if (!tmpZZYZTJ.Equals(""))
                    {
                        // With flagged factors a and b, the multiplier reads *( case when
                        // XLXSBJDYZZ0_YZZa = 0 then 0 when XLXSBJDYZZ0_YZZb = 0 then 0 else 1 end
                        // ). A zero in either column gives 0.
                        tmpZZYZTJ += " else 1 end )";
                    }

                    // Decides whether JJ is added to the base before the multipliers or after
                    // them.
                    bool bJJFirst = JJFirst_BJDYZ(sBJFLID);
                    // tmpBJDJ is the unit-price expression and tmpCPBJ the amount expression. Both
                    // are plain text, pasted several times into the SET list and the rate
                    // formulas.
                    string tmpCPBJ = "";
                    string tmpBJDJ = "";
                    // MRXSW is the rounding step for the unit price, 10 to the power of minus
                    // sCPBJMRXSWS. For "3" it is "0.001000000", so RoundFix(x/0.001,0)*0.001 turns
                    // 12.34567 into 12.346. The F9 format writes a plain decimal literal into the
                    // SQL instead of exponent notation.
                    string MRXSW = Math.Pow(10, -1 * CMISproConvert.StrToFloat(sCPBJMRXSWS)).ToString("F9");
                    // For the two listed system ids the step becomes 0.01 whatever sCPBJMRXSWS
                    // says, so a setting of "4" still rounds CPBJ to two decimals. TZQCPBJ below
                    // keeps using the larger of sCPBJMRXSWS and tmpXSWS.
                    if (SystemInfoUtils.GetSystem().Id.Trim().Equals("0574000503") ||
                        SystemInfoUtils.GetSystem().Id.Trim().Equals("0574000504"))
                    {
                        // 强制设定含税两位小数
                        MRXSW = Math.Pow(10, -2).ToString("F9");
                    }

                    if (bJJFirst)
                    {
                        // With JJ first, the price is (base + JJ) times the multipliers. With base
                        // 100, JJ 10 and JD 1.05 that is (100+10)*1.05 = 115.5; the other order
                        // gives 100*1.05+10 = 115. Next, (1+TZCPBJ/100) applies the line's own
                        // percentage. A zero base gives 0 even when JJ is nonzero. The result is
                        // then rounded to a multiple of MRXSW.
                        tmpBJDJ = string.Format("RoundFix(((XLXSBJDMX_JGBBJ + isnull(JJYZZ,0)) * isnull(JDYZZ,1.0) * isnull(KDYZZ,1.0)* isnull(DDYZZ,1.0) * isnull(MDYZZ,1.0) * isnull(MPYZZ,1.0) * isnull(MXYZZ,1.0) * isnull(DXYZZ,1.0)*  isnull(SXYZZ,1.0))*(1+XLXSBJDMX_TZCPBJ/100)*(case when XLXSBJDMX_JGBBJ = 0 then 0 else 1 end)/{0},0)*{0}" + tmpZZYZTJ, MRXSW);
                        //先计价在基价
                    }
                    else
                    {
                        // This uses the same factors as the JJ-first text, with MX listed before
                        // MP, which does not change the product. tmpZZYZTJ is appended after the
                        // step rounding, so a flagged zero factor makes the price exactly 0.
                        tmpBJDJ = string.Format("RoundFix((XLXSBJDMX_JGBBJ * isnull(JDYZZ,1.0) * isnull(KDYZZ,1.0) *isnull(DDYZZ,1.0) * isnull(MDYZZ,1.0) * isnull(MXYZZ,1.0) * isnull(MPYZZ,1.0) * isnull(DXYZZ,1.0) * isnull(SXYZZ,1.0) + isnull(JJYZZ,0))*(1+XLXSBJDMX_TZCPBJ/100)*(case when XLXSBJDMX_JGBBJ = 0 then 0 else 1 end)/{0},0)*{0}" + tmpZZYZTJ, MRXSW);
                    }
                    // The line amount is the unit price times the quantity plus the line's TZBJJE,
                    // rounded to 2 decimals. For example, unit 115.5, quantity 2 and TZBJJE -1
                    // give 230.00.
                    tmpCPBJ = string.Format("RoundFix(" + tmpBJDJ + "*XLXSBJDMX_BJSL+XLXSBJDMX_TZBJJE,2)");

                    // The MERGE text is added piece by piece in reading order: outer select, inner
                    // per-group select, source filters, ON clause, then the SET list. A
                    // parenthesis opened in one piece is closed in another, so pieces can only be
                    // moved together.
                    SQL.Clear();
                    SQL.Add(" merge into XLXSBJDMX tar ");
                    SQL.Add(" using (  ");
                    // The outer select folds the inner per-group columns into one factor per
                    // method. For example, JD groups with values 3 and 2 give JDYZZ =
                    // 1*(1+3/100.0)*(1+2/100.0) = 1.0506. A method with no group stays the literal
                    // 1, or 0 for JJ.
                    SQL.Add("select BJDID,XH,"+ gsssjj + " as JDYZZ," + gsssKD + " as KDYZZ," + gsssDD + " as DDYZZ," + gsssmd + " as MDYZZ," + gsssmp + " as MPYZZ," + gsssMX + " as MXYZZ," + gsssDX + " as DXYZZ," + gsssqJJ + " as JJYZZ," + gsssSX + " as SXYZZ ");
                    // Each tmpZZYZTJBZ entry starts with a comma, so appending it after the SXYZZ
                    // column keeps the select list valid. An empty string adds nothing.
                    SQL.Add(tmpZZYZTJBZ);
                    SQL.Add(" from ");
                    SQL.Add("(");

                    // BJDID and XH are the aliases that the outer select passes on and that the ON
                    // clause matches against XLXSBJDMX_XH.
                    SQL.Add(" select XLXSBJDYZZ0_BJDID as BJDID,XLXSBJDYZZ0_XH as XH,");
                    SQL.Add(" (");

                    // This is the first group's first factor. Later factors of the same group are
                    // appended with "+" in the loop below.
                    ztjyz = string.Format("XLXSBJDYZZ0_YZZ{0}", DSet.Tables[0].Rows[0]["XLXSBJFLYZ_YZID"].ToString().Trim().Replace("BJ", ""));
                    if (!DSet.Tables[0].Rows[0]["XLXSTZYZ_TYZZYZID"].ToString().Trim().Equals(""))
                    {
                        // TYZZYZID is a comma-separated list of factor ids that modify this
                        // factor's value in order. JD ids multiply by (1+v/100), KD ids divide by
                        // (1-v/100), and the rest are added.
                        string[] tmpTZ = DSet.Tables[0].Rows[0]["XLXSTZYZ_TYZZYZID"].ToString().Trim().Split(',');
                        // The chain is applied left to right, and the catch-all branch wraps
                        // everything built so far in parentheses, so order matters. Take a first
                        // value of 10, a JD id with 5 and an id of another method with 2. JD first
                        // gives 10*1.05+2 = 12.5, while the other order gives (10+2)*1.05 = 12.6.
                        // A KD value of 100 would make the divisor 0, so the CASE divides by 1
                        // instead.
                        for(int tyz = 0;tyz< tmpTZ.Length;tyz++)
                        {
                            // The ids are used exactly as Split returns them, untrimmed, and "BJ"
                            // is removed before they are appended to the column prefix. The list
                            // must therefore hold bare ids separated by commas alone.
                            if (GetYZXXByYZID(tmpTZ[tyz]).XLXSTZYZ_JJFS == "JD")
                                ztjyz += string.Format("*(1+XLXSBJDYZZ0_YZZ{0}/100.0)", tmpTZ[tyz].Replace("BJ", ""));
                            else if (GetYZXXByYZID(tmpTZ[tyz]).XLXSTZYZ_JJFS == "KD")
                                ztjyz += string.Format("/(case when (1-XLXSBJDYZZ0_YZZ{0}/100.0)=0 then 1 else (1-XLXSBJDYZZ0_YZZ{0}/100.0) end)", tmpTZ[tyz].Replace("BJ", ""));
                            else if (GetYZXXByYZID(tmpTZ[tyz]).XLXSTZYZ_JJFS == "JJ" && !bHSFH && !bSe)
                                ztjyz += string.Format("+ XLXSBJDYZZ0_YZZ{0}/ (1+" + dSe.ToString() + ")", tmpTZ[tyz].Replace("BJ", ""));
                            else
                                ztjyz = "(" + ztjyz + string.Format("+XLXSBJDYZZ0_YZZ{0} )", tmpTZ[tyz].Replace("BJ", ""));

                        }
                    }
                    // The first factor's expression follows the parenthesis opened just above,
                    // which starts the first group's sum.
                    SQL.Add(ztjyz);
                    // The first loop left both variables at the last group. They are reset to row
                    // 0 before the inner select is built in the same order.
                    strYZList = DSet.Tables[0].Rows[0]["XLXSTZYZ_TJYZID"].ToString().Trim();
                    JJLB = DSet.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim();

                    ix = 1;
                    // This loop mirrors the first one but writes to SQL. Each row either extends
                    // the open sum or closes it and opens the next, so there is one inner column
                    // per group.
                    for (; ix < DSet.Tables[0].Rows.Count; ix++)
                    {
                        // Factors that share a TJYZID are summed into one column before their
                        // method is applied. Two JD factors of 3 and 2 in the same group give
                        // 1.05. In two separate groups they would give 1.03*1.02 = 1.0506.
                        if (strYZList.Equals(DSet.Tables[0].Rows[ix]["XLXSTZYZ_TJYZID"].ToString().Trim()))
                        {
                            sfzzyz = string.Format("XLXSBJDYZZ0_YZZ{0}", DSet.Tables[0].Rows[ix]["XLXSBJFLYZ_YZID"].ToString().Trim().Replace("BJ", ""));
                            if (!DSet.Tables[0].Rows[ix]["XLXSTZYZ_TYZZYZID"].ToString().Trim().Equals(""))
                            {
                                string[] tmpTZ = DSet.Tables[0].Rows[ix]["XLXSTZYZ_TYZZYZID"].ToString().Trim().Split(',');
                                for (int tyz = 0; tyz < tmpTZ.Length; tyz++)
                                {
                                    if (GetYZXXByYZID(tmpTZ[tyz]).XLXSTZYZ_JJFS == "JD")
                                        sfzzyz += string.Format("*(1+XLXSBJDYZZ0_YZZ{0}/100.0)", tmpTZ[tyz].Replace("BJ", ""));
                                    else if (GetYZXXByYZID(tmpTZ[tyz]).XLXSTZYZ_JJFS == "KD")
                                        sfzzyz += string.Format("/(case when (1-XLXSBJDYZZ0_YZZ{0}/100.0)=0 then 1 else (1-XLXSBJDYZZ0_YZZ{0}/100.0) end)", tmpTZ[tyz].Replace("BJ", ""));
                                    else if (GetYZXXByYZID(tmpTZ[tyz]).XLXSTZYZ_JJFS == "JJ" && !bHSFH && !bSe)
                                        sfzzyz += string.Format("+ XLXSBJDYZZ0_YZZ{0}/ (1+" + dSe.ToString() + ")", tmpTZ[tyz].Replace("BJ", ""));
                                    else
                                        sfzzyz = "(" + sfzzyz + string.Format("+XLXSBJDYZZ0_YZZ{0} )", tmpTZ[tyz].Replace("BJ", ""));
                                }
                            }
                            // Factors of the same group are joined with "+". A JD group of factors
                            // a and b becomes (XLXSBJDYZZ0_YZZa+XLXSBJDYZZ0_YZZb) as
                            // JDYZZ_<group>.
                            SQL.Add("+"+sfzzyz);
                        }
                        else
                        {
                            // Closing a group names its column <method>YZZ_<TJYZID>. The outer
                            // formulas built above refer to exactly these names, so the prefixes
                            // on both sides must match.
                            if (JJLB.Equals("JD"))
                            {
                                SQL.Add(") as JDYZZ_" + strYZList);
                            }
                            else if (JJLB.Equals("KD"))
                            {
                                SQL.Add(") as KDYZZ_" + strYZList);
                            }
                            else if (JJLB.Equals("DD"))
                            {
                                SQL.Add(") as DDYZZ_" + strYZList);
                            }
                            else if (JJLB.Equals("MD"))
                            {
                                SQL.Add(") as MDYZZ_" + strYZList);
                            }
                            else if (JJLB.Equals("MP"))
                            {
                                SQL.Add(") as MPYZZ_" + strYZList);
                            }
                            else if (JJLB.Equals("JJ"))
                            {
                                SQL.Add(") as JJYZZ_" + strYZList);
                            }
                            else if (JJLB.Equals("MX"))
                            {
                                SQL.Add(") as MXYZZ_" + strYZList);
                            }
                            else if (JJLB.Equals("DX"))
                            {
                                SQL.Add(") as DXYZZ_" + strYZList);
                            }
                            else if (JJLB.Equals("SX"))
                            {
                                SQL.Add(") as SXYZZ_" + strYZList);
                            }

                            strYZList = DSet.Tables[0].Rows[ix]["XLXSTZYZ_TJYZID"].ToString().Trim();
                            JJLB = DSet.Tables[0].Rows[ix]["XLXSTZYZ_JJFS"].ToString().Trim();
                            // Opens the next group's sum with that group's first factor and its
                            // chain.
                            SQL.Add(",(");
                            // The new group's first factor gets its chain by the same rules as row
                            // 0. It has no leading "+" because it opens the sum.
                            sfzzyz = string.Format("XLXSBJDYZZ0_YZZ{0}", DSet.Tables[0].Rows[ix]["XLXSBJFLYZ_YZID"].ToString().Trim().Replace("BJ", ""));
                            if (!DSet.Tables[0].Rows[ix]["XLXSTZYZ_TYZZYZID"].ToString().Trim().Equals(""))
                            {
                                string[] tmpTZ = DSet.Tables[0].Rows[ix]["XLXSTZYZ_TYZZYZID"].ToString().Trim().Split(',');
                                for (int tyz = 0; tyz < tmpTZ.Length; tyz++)
                                {
                                    if (GetYZXXByYZID(tmpTZ[tyz]).XLXSTZYZ_JJFS == "JD")
                                        sfzzyz += string.Format("*(1+XLXSBJDYZZ0_YZZ{0}/100.0)", tmpTZ[tyz].Replace("BJ", ""));
                                    else if (GetYZXXByYZID(tmpTZ[tyz]).XLXSTZYZ_JJFS == "KD")
                                        sfzzyz += string.Format("/(case when (1-XLXSBJDYZZ0_YZZ{0}/100.0)=0 then 1 else (1-XLXSBJDYZZ0_YZZ{0}/100.0) end)", tmpTZ[tyz].Replace("BJ", ""));
                                    else if (GetYZXXByYZID(tmpTZ[tyz]).XLXSTZYZ_JJFS == "JJ" && !bHSFH && !bSe)
                                        sfzzyz += string.Format("+ XLXSBJDYZZ0_YZZ{0}/ (1+" + dSe.ToString() + ")", tmpTZ[tyz].Replace("BJ", ""));
                                    else
                                        sfzzyz = "(" + sfzzyz + string.Format("+XLXSBJDYZZ0_YZZ{0} )", tmpTZ[tyz].Replace("BJ", ""));
                                }
                            }
                            SQL.Add(sfzzyz);
                        }
                    }

                    // Closes the last group, which the loop never closes itself.
                    if (JJLB.Equals("JD"))
                    {
                        SQL.Add(") as JDYZZ_" + strYZList);
                    }
                    else if (JJLB.Equals("KD"))
                    {
                        SQL.Add(") as KDYZZ_" + strYZList);
                    }
                    else if (JJLB.Equals("DD"))
                    {
                        SQL.Add(") as DDYZZ_" + strYZList);
                    }
                    else if (JJLB.Equals("MD"))
                    {
                        SQL.Add(") as MDYZZ_" + strYZList);
                    }
                    else if (JJLB.Equals("MP"))
                    {
                        SQL.Add(") as MPYZZ_" + strYZList);
                    }
                    else if (JJLB.Equals("JJ"))
                    {
                        SQL.Add(") as JJYZZ_" + strYZList);
                    }
                    else if (JJLB.Equals("MX"))
                    {
                        SQL.Add(") as MXYZZ_" + strYZList);
                    }
                    else if (JJLB.Equals("DX"))
                    {
                        SQL.Add(") as DXYZZ_" + strYZList);
                    }
                    else if (JJLB.Equals("SX"))
                    {
                        SQL.Add(") as SXYZZ_" + strYZList);
                    }
                    // The flagged columns are selected raw from XLXSBJDYZZ0 here. The outer select
                    // passes them through under the same names, and the CASE in tmpZZYZTJ reads
                    // them there.
                    SQL.Add(tmpZZYZTJBZ);
                    SQL.Add("   from XLXSBJDYZZ0");
                    // The source is limited to this quotation's factor rows. :pBJDID is bound only
                    // after the whole statement is built.
                    SQL.Add("   where XLXSBJDYZZ0_BJDID=:pBJDID ");
                    // The same line filters appear in the source and in the ON clause, and the two
                    // must be kept in step. With bYLZD set, minBJDXH, VBJDID and sXHList are
                    // ignored.
                    if (bYLZD)
                    {
                        //云联制单
                        SQL.Add(@" and exists( select 1 from XLXSBJYLZD  
                                                left join XLXSBJYLZDMX on XLXSBJYLZD_SQDH=XLXSBJYLZDMX_SQDH
                                                where XLXSBJYLZD_BJDID=:pBJDID and XLXSBJYLZDMX_BJDXH=XLXSBJDYZZ0_XH ) ");
                    }
                    else
                    {
                        // A minBJDXH of 0 means no lower bound on XH.
                        if (minBJDXH != 0)
                        {
                            // With bYLZD false, the lower bound on XH combines with either the
                            // VBJDID set or sXHList.
                            SQL.Add("and  XLXSBJDYZZ0_XH >= :minBJDXH");
                            SQL.ParamByName("minBJDXH").Value = minBJDXH;
                        }
                        // A positive VBJDID takes precedence, and sXHList is then ignored.
                        if (VBJDID > 0)
                        {
                            // A line passes only if V_BJDXH holds a row with ID VBJDID that names
                            // the same quotation and the line's XH.
                            SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = XLXSBJDYZZ0_BJDID and V_BJDXH_BJDXH = XLXSBJDYZZ0_XH) ");
                            SQL.ParamByName("pID").Value = VBJDID;
                        }
                        else
                        {
                            // sXHList is trimmed only for this emptiness test. The untrimmed text
                            // goes to GetWhereEqual.
                            if (!sXHList.Trim().Equals(""))
                            {
                                SQL.Add(" and " + GetWhereEqual("XLXSBJDYZZ0_XH", sXHList));
                            }
                        }
                    }
                    // a names the inner select and sor names the merge source. The ON clause reads
                    // XH through sor.
                    SQL.Add("   ) a");
                    SQL.Add(" )  sor ");
                    SQL.Add(" on( ");
                    // The quotation is matched through the parameter rather than the source's
                    // BJDID column, because the source is already limited to the same quotation.
                    SQL.Add("  XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=XH ");
                    // Lines with BJSDBZ 'Y' are left to the second merge, which keeps their unit
                    // price.
                    SQL.Add("   and XLXSBJDMX_BJSDBZ<>'Y'");
                    if (bYLZD)
                    {
                        //云联制单
                        SQL.Add(@" and exists( select 1 from XLXSBJYLZD  
                                                left join XLXSBJYLZDMX on XLXSBJYLZD_SQDH=XLXSBJYLZDMX_SQDH
                                                where XLXSBJYLZD_BJDID=:pBJDID and XLXSBJYLZDMX_BJDXH=XLXSBJDMX_XH ) ");
                    }
                    else
                    {
                        // The ON clause repeats the source filters on XLXSBJDMX columns, so a line
                        // is updated only when both sides admit it.
                        if (minBJDXH != 0)
                        {
                            SQL.Add("and  XLXSBJDMX_XH >= :minBJDXH");
                            SQL.ParamByName("minBJDXH").Value = minBJDXH;
                        }
                        if (VBJDID > 0)
                        {
                            SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ");
                            SQL.ParamByName("pID").Value = VBJDID;
                        }
                        else
                        {
                            if (!sXHList.Trim().Equals(""))
                            {
                                SQL.Add(" and " + GetWhereEqual("XLXSBJDMX_XH", sXHList));
                            }
                        }
                    }

                    // Setting bWG and bFWG together matches no line. Setting neither applies no
                    // filter.
                    if (bYBJ)
                        SQL.Add(" and XLXSBJDMX_JGBBJ<>0.0");

                    if (bWG)
                        SQL.Add(" and XLXSBJDMX_WGCPBZ='Y'");
                    if (bFWG)
                        SQL.Add(" and XLXSBJDMX_WGCPBZ<>'Y'");

                    // Keeps only lines whose model row in XLXHB has a DTCLID from sTLcpList. The
                    // line's model id is upper-cased before matching.
                    if (!sTLcpList.Equals(""))
                        SQL.Add(" and exists(select 1 from XLXHB where XLXHB_XLXHID=UPPER(XLXSBJDMX_XLXHID) and " + CMISproDataBase.GetWhereEqual("XLXHB_DTCLID", sTLcpList) + ") ");

                    // DateTime.MinValue means no timestamp filter. Otherwise WHSJ must equal the
                    // given value exactly.
                    if (tWHSJCondition != DateTime.MinValue)
                    {
                        // Lines whose WHSJ differs from tWHSJCondition in any part are not matched
                        // and keep all their values.
                        SQL.Add(" and XLXSBJDMX_WHSJ=:pWHSJ");
                        SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
                    }

                    SQL.Add(" ) ");
                    // Only matched lines are updated. A quotation line with no XLXSBJDYZZ0 row
                    // keeps its old prices. The source must yield at most one row per BJDID and
                    // XH, because MERGE rejects updating the same target row twice.
                    SQL.Add(" when matched then update set ");
                    if (bJJFirst)
                    {
                        // TZQCPBJ is the price before the line's TZCPBJ percentage and before step
                        // rounding. It is rounded to the larger of sCPBJMRXSWS and tmpXSWS
                        // decimals, so "4" and 2 give 4 decimals. Flagged zero factors zero it
                        // too.
                        SQL.Add("XLXSBJDMX_TZQCPBJ=RoundFix((XLXSBJDMX_JGBBJ + isnull(JJYZZ,0))* isnull(JDYZZ,1.0) * isnull(KDYZZ,1.0) * isnull(DDYZZ,1.0) * isnull(MDYZZ,1.0) * isnull(MPYZZ,1.0) * isnull(MXYZZ,1.0) * isnull(DXYZZ,1.0) * isnull(SXYZZ,1.0)*(case when XLXSBJDMX_JGBBJ = 0 then 0 else 1 end)," + (CMISproConvert.StrToInt(sCPBJMRXSWS) > tmpXSWS ? CMISproConvert.StrToInt(sCPBJMRXSWS) : tmpXSWS) + ")" + tmpZZYZTJ + ",");
                        // TZQBJJE is the rounded unit price, TZCPBJ included, times the quantity,
                        // without TZBJJE. Base 100, JJ 10, JD 1.05, TZCPBJ 10, step 0.01 and
                        // quantity 2 give 127.05*2 = 254.10. BJJE then adds TZBJJE to the same
                        // product.
                        SQL.Add(string.Format("XLXSBJDMX_TZQBJJE=RoundFix(RoundFix(((XLXSBJDMX_JGBBJ + isnull(JJYZZ,0))* isnull(JDYZZ,1.0) * isnull(KDYZZ,1.0) * isnull(DDYZZ,1.0) * isnull(MDYZZ,1.0) * isnull(MPYZZ,1.0)* isnull(MXYZZ,1.0) * isnull(DXYZZ,1.0) * isnull(SXYZZ,1.0) )*(1+XLXSBJDMX_TZCPBJ/100)*(case when XLXSBJDMX_JGBBJ = 0 then 0 else 1 end)/{0},0)*{0}*XLXSBJDMX_BJSL,2)" + tmpZZYZTJ + ",", MRXSW));
                    }
                    else
                    {
                        // Only JJYZZ needs the zero-base case here, because the product term is
                        // already 0 when the base is 0.
                        SQL.Add("XLXSBJDMX_TZQCPBJ=RoundFix(XLXSBJDMX_JGBBJ * isnull(JDYZZ,1.0) * isnull(KDYZZ,1.0) * isnull(DDYZZ,1.0) * isnull(MDYZZ,1.0) * isnull(MPYZZ,1.0) * isnull(MXYZZ,1.0) * isnull(DXYZZ,1.0)  * isnull(SXYZZ,1.0) + isnull(JJYZZ,0)*(case when XLXSBJDMX_JGBBJ = 0 then 0 else 1 end)," + (CMISproConvert.StrToInt(sCPBJMRXSWS) > tmpXSWS ? CMISproConvert.StrToInt(sCPBJMRXSWS) : tmpXSWS) + ")" + tmpZZYZTJ + ",");
                        // Here JJ comes after the multipliers. Base 100, JD 1.05, JJ 10, TZCPBJ
                        // 10, step 0.01 and quantity 2 give (105+10)*1.1 = 126.50 per unit and
                        // 253.00 in total.
                        SQL.Add(string.Format("XLXSBJDMX_TZQBJJE=RoundFix(RoundFix((XLXSBJDMX_JGBBJ * isnull(JDYZZ,1.0) * isnull(KDYZZ,1.0) * isnull(DDYZZ,1.0) * isnull(MDYZZ,1.0) * isnull(MPYZZ,1.0)* isnull(MXYZZ,1.0) * isnull(DXYZZ,1.0) * isnull(SXYZZ,1.0) + isnull(JJYZZ,0))*(1+XLXSBJDMX_TZCPBJ/100)*(case when XLXSBJDMX_JGBBJ = 0 then 0 else 1 end)/{0},0)*{0}*XLXSBJDMX_BJSL,2)" + tmpZZYZTJ + ",", MRXSW));

                    }
                    // CPBJ gets the full tmpBJDJ text. It therefore includes TZCPBJ, step rounding
                    // and the zero-factor multiplier, while TZQCPBJ above leaves out the first
                    // two.
                    SQL.Add("XLXSBJDMX_CPBJ=" + tmpBJDJ + ",");
                    // Both are reset to 0 on every line this merge updates.
                    SQL.Add(" XLXSBJDMX_BJXJKD = 0, XLXSBJDMX_BJXJJJ = 0, ");
                    // In an UPDATE every right-hand side reads the row's old values. BJJE and the
                    // rate formulas therefore repeat the whole price expression instead of reading
                    // the new CPBJ.
                    SQL.Add("XLXSBJDMX_BJJE=" + tmpCPBJ + ",");

                    // Every XLXSBJDMX_JGBBJ already in the text is rewritten so that LSJGBBJ is
                    // used whenever it is nonzero. That text includes the source and ON filters
                    // (bYBJ among them) and the price assignments above. Rate columns added after
                    // this point, and the copies of tmpCPBJ inside them, still read JGBBJ. Moving
                    // this line therefore changes which base the rates and the filters compare
                    // against.
                    if (BJFLM.XLXSBJFL_XSLSBJ == "Y")
                        SQL.Text = SQL.Text.Replace("XLXSBJDMX_JGBBJ", " case when XLXSBJDMX_LSJGBBJ=0 then XLXSBJDMX_JGBBJ else XLXSBJDMX_LSJGBBJ end ");

                    // Rate of the amount against the base-price total. Take amount 120 and base
                    // total 100: "1" gives 16.67, "2" gives -20, "3" gives 83.33 and "4" gives 20.
                    // A zero denominator stores 0, and any other setting stores 0 for both rate
                    // and difference. JCE is rounded to tmpXSWS decimals.
                    if (sJCLLX.Equals("1"))
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                        // JCE rounds the base total to 2 decimals before taking the difference.
                        // Amount 120 and base total 100 give 20 under "1" and "4", and -20 under
                        // "2".
                        SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + tmpCPBJ + "-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2),"
                            + tmpXSWS + "), ");
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL =case when RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + tmpCPBJ + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                        SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-"
                            + tmpCPBJ + "," + tmpXSWS + "), ");
                    }
                    else if (sJCLLX.Equals("3"))
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                        // Under "3" only the ratio is stored, and the difference is 0.
                        SQL.Add("XLXSBJDMX_JGBBJJCE =0, ");
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL =case when RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                        SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + tmpCPBJ + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2),"
                            + tmpXSWS + "), ");
                    }
                    else
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL=0,");
                        SQL.Add("XLXSBJDMX_JGBBJJCE=0,");
                    }

                    // Rate against cost: "1" uses CLCB, while "2" to "4" use BJDHQCLCB. Take
                    // amount 100 and cost total 80: "1" and "2" give 20, "3" gives 25 and "4"
                    // gives 80. Any other setting stores 0.
                    if (sLJJCLLX.Equals("1"))
                    {
                        SQL.Add("XLXSBJDMX_CLCBJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else if (sLJJCLLX.Equals("2"))
                    {
                        SQL.Add("XLXSBJDMX_CLCBJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else if (sLJJCLLX.Equals("3"))
                    {
                        // Under "3" a zero cost total gives 0 instead of a division by zero. Under
                        // "1", "2" and "4" the guard is a zero amount.
                        SQL.Add("XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end,");
                    }
                    else if (sLJJCLLX.Equals("4"))
                    {
                        SQL.Add("XLXSBJDMX_CLCBJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else
                    {
                        SQL.Add("XLXSBJDMX_CLCBJCL=0,");
                    }
                    // JSJJE is written on every updated line, whatever sJSJJCLLX says. JSJG 40 and
                    // quantity 2 give 80.00.
                    SQL.Add("XLXSBJDMX_JSJJE=RoundFix(XLXSBJDMX_JSJG*XLXSBJDMX_BJSL,2),");
                    // With amount 100 and a JSJG total of 80: "1" gives 20, "2" gives 25 and "3"
                    // gives 80. A zero denominator gives 0.
                    if (sJSJJCLLX.Equals("1"))
                    {
                        SQL.Add("XLXSBJDMX_JSJJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_JSJG*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else if (sJSJJCLLX.Equals("2"))
                    {
                        SQL.Add("XLXSBJDMX_JSJJCL =case when XLXSBJDMX_JSJG*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_JSJG*XLXSBJDMX_BJSL)/(XLXSBJDMX_JSJG*XLXSBJDMX_BJSL),2) end,");
                    }
                    else if (sJSJJCLLX.Equals("3"))
                    {
                        SQL.Add("XLXSBJDMX_JSJJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JSJG*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else
                    {
                        SQL.Add("XLXSBJDMX_JSJJCL=0,");
                    }
                    //利基率统一成本基价累计销售金额
                    if (sBJLJJCLLX.Equals("1"))
                    {
                        // Per-unit margin of the base price over BJDHQCLCB, independent of the
                        // computed price. Base 100 and cost 80 give 20. A zero quantity or zero
                        // base gives 0.
                        SQL.Add("XLXSBJDMX_JGBBJLJJCL =case XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ when 0 then 0 else RoundFix((XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ - XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/ (XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * 100,2) end,");
                    }
                    else
                    {
                        SQL.Add("XLXSBJDMX_JGBBJLJJCL=0,");
                    }

                    // Marks lines priced here. The merge for BJSDBZ 'Y' lines does not set this
                    // mark.
                    SQL.Add("XLXSBJDMX_BJTJCZ='TJYZJS',");
                    // The last SET item has no trailing comma. Every line this statement updates
                    // gets CLCBJCLSDBZ 'N'.
                    SQL.Add("XLXSBJDMX_CLCBJCLSDBZ='N'");
                    // Set once the text is complete, because :pBJDID occurs in the source, the ON
                    // clause and the bYLZD exists clauses.
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    // There is no try block, so an error here leaves the method before the second
                    // MERGE and the TZCPBJ update run.
                    dberp.ExecSQL(SQL);

                    // 更新成品报价单价
                    tmpCPBJ = "RoundFix(XLXSBJDMX_CPBJ*XLXSBJDMX_BJSL,2)+XLXSBJDMX_TZBJJE";

                    // From here on, tmpCPBJ reads the stored CPBJ. The BJSDBZ 'Y' lines keep their
                    // unit price, and only amounts, pre-adjustment values and rates are refreshed.
                    SQL.Clear();
                    // The second MERGE reuses gsssjj to gsssSX and tmpZZYZTJBZ unchanged, so its
                    // source exposes the same columns as the first. Its ON clause instead requires
                    // BJSDBZ 'Y' and a length unit.
                    SQL.Add(" merge into XLXSBJDMX tar ");
                    SQL.Add(" using (  ");
                    SQL.Add("select BJDID,XH," + gsssjj + " as JDYZZ," + gsssKD + " as KDYZZ," + gsssDD + " as DDYZZ," + gsssmd + " as MDYZZ," + gsssmp + " as MPYZZ," + gsssMX + " as MXYZZ," + gsssDX + " as DXYZZ," + gsssqJJ + " as JJYZZ," + gsssSX + " as SXYZZ ");
                    SQL.Add(tmpZZYZTJBZ);
                    SQL.Add(" from ");
                    SQL.Add("(");

                    SQL.Add(" select XLXSBJDYZZ0_BJDID as BJDID,XLXSBJDYZZ0_XH as XH,");
                    SQL.Add(" (");
                    // The chain rules here have no JJ branch. A JJ id in TYZZYZID falls to the
                    // last branch, and its raw value is added even when the rate is nonzero.
                    ztjyz = string.Format("XLXSBJDYZZ0_YZZ{0}", DSet.Tables[0].Rows[0]["XLXSBJFLYZ_YZID"].ToString().Trim().Replace("BJ", ""));
                    if (!DSet.Tables[0].Rows[0]["XLXSTZYZ_TYZZYZID"].ToString().Trim().Equals(""))
                    {
                        string[] tmpTZ = DSet.Tables[0].Rows[0]["XLXSTZYZ_TYZZYZID"].ToString().Trim().Split(',');
                        for (int tyz = 0; tyz < tmpTZ.Length; tyz++)
                        {
                            if (GetYZXXByYZID(tmpTZ[tyz]).XLXSTZYZ_JJFS == "JD")
                                ztjyz += string.Format("*(1+XLXSBJDYZZ0_YZZ{0}/100.0)", tmpTZ[tyz].Replace("BJ", ""));
                            else if (GetYZXXByYZID(tmpTZ[tyz]).XLXSTZYZ_JJFS == "KD")
                                ztjyz += string.Format("/(case when (1-XLXSBJDYZZ0_YZZ{0}/100.0)=0 then 1 else (1-XLXSBJDYZZ0_YZZ{0}/100.0) end)", tmpTZ[tyz].Replace("BJ", ""));
                            else
                                ztjyz = "(" + ztjyz + string.Format("+XLXSBJDYZZ0_YZZ{0} )", tmpTZ[tyz].Replace("BJ", ""));
                        }
                    }
                    SQL.Add(ztjyz);
                    // Both are reset again, because the loop above left them at the last group.
                    strYZList = DSet.Tables[0].Rows[0]["XLXSTZYZ_TJYZID"].ToString().Trim();
                    JJLB = DSet.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim();

                    ix = 1;
                    for (; ix < DSet.Tables[0].Rows.Count; ix++)
                    {
                        if (strYZList.Equals(DSet.Tables[0].Rows[ix]["XLXSTZYZ_TJYZID"].ToString().Trim()))
                        {
                            sfzzyz = string.Format("XLXSBJDYZZ0_YZZ{0}", DSet.Tables[0].Rows[ix]["XLXSBJFLYZ_YZID"].ToString().Trim().Replace("BJ", ""));
                            if (!DSet.Tables[0].Rows[ix]["XLXSTZYZ_TYZZYZID"].ToString().Trim().Equals(""))
                            {
                                string[] tmpTZ = DSet.Tables[0].Rows[ix]["XLXSTZYZ_TYZZYZID"].ToString().Trim().Split(',');
                                for (int tyz = 0; tyz < tmpTZ.Length; tyz++)
                                {
                                    if (GetYZXXByYZID(tmpTZ[tyz]).XLXSTZYZ_JJFS == "JD")
                                        sfzzyz += string.Format("*(1+XLXSBJDYZZ0_YZZ{0}/100.0)", tmpTZ[tyz].Replace("BJ", ""));
                                    else if (GetYZXXByYZID(tmpTZ[tyz]).XLXSTZYZ_JJFS == "KD")
                                        sfzzyz += string.Format("/(case when (1-XLXSBJDYZZ0_YZZ{0}/100.0)=0 then 1 else (1-XLXSBJDYZZ0_YZZ{0}/100.0) end)", tmpTZ[tyz].Replace("BJ", ""));
                                    else
                                        sfzzyz = "(" + sfzzyz + string.Format("+XLXSBJDYZZ0_YZZ{0} )", tmpTZ[tyz].Replace("BJ", ""));
                                }
                            }
                            SQL.Add("+" + sfzzyz);
                        }
                        else
                        {
                            if (JJLB.Equals("JD"))
                            {
                                SQL.Add(") as JDYZZ_" + strYZList);
                            }
                            else if (JJLB.Equals("KD"))
                            {
                                SQL.Add(") as KDYZZ_" + strYZList);
                            }
                            else if (JJLB.Equals("DD"))
                            {
                                SQL.Add(") as DDYZZ_" + strYZList);
                            }
                            else if (JJLB.Equals("MD"))
                            {
                                SQL.Add(") as MDYZZ_" + strYZList);
                            }
                            else if (JJLB.Equals("MP"))
                            {
                                SQL.Add(") as MPYZZ_" + strYZList);
                            }
                            else if (JJLB.Equals("JJ"))
                            {
                                SQL.Add(") as JJYZZ_" + strYZList);
                            }
                            else if (JJLB.Equals("MX"))
                            {
                                SQL.Add(") as MXYZZ_" + strYZList);
                            }
                            else if (JJLB.Equals("DX"))
                            {
                                SQL.Add(") as DXYZZ_" + strYZList);
                            }
                            else if (JJLB.Equals("SX"))
                            {
                                SQL.Add(") as SXYZZ_" + strYZList);
                            }

                            strYZList = DSet.Tables[0].Rows[ix]["XLXSTZYZ_TJYZID"].ToString().Trim();
                            JJLB = DSet.Tables[0].Rows[ix]["XLXSTZYZ_JJFS"].ToString().Trim();
                            SQL.Add(",(");
                            sfzzyz = string.Format("XLXSBJDYZZ0_YZZ{0}", DSet.Tables[0].Rows[ix]["XLXSBJFLYZ_YZID"].ToString().Trim().Replace("BJ", ""));
                            if (!DSet.Tables[0].Rows[ix]["XLXSTZYZ_TYZZYZID"].ToString().Trim().Equals(""))
                            {
                                string[] tmpTZ = DSet.Tables[0].Rows[ix]["XLXSTZYZ_TYZZYZID"].ToString().Trim().Split(',');
                                for (int tyz = 0; tyz < tmpTZ.Length; tyz++)
                                {
                                    if (GetYZXXByYZID(tmpTZ[tyz]).XLXSTZYZ_JJFS == "JD")
                                        sfzzyz += string.Format("*(1+XLXSBJDYZZ0_YZZ{0}/100.0)", tmpTZ[tyz].Replace("BJ", ""));
                                    else if (GetYZXXByYZID(tmpTZ[tyz]).XLXSTZYZ_JJFS == "KD")
                                        sfzzyz += string.Format("/(case when (1-XLXSBJDYZZ0_YZZ{0}/100.0)=0 then 1 else (1-XLXSBJDYZZ0_YZZ{0}/100.0) end)", tmpTZ[tyz].Replace("BJ", ""));
                                    else
                                        sfzzyz = "(" + sfzzyz + string.Format("+XLXSBJDYZZ0_YZZ{0} )", tmpTZ[tyz].Replace("BJ", ""));
                                }
                            }
                            SQL.Add(sfzzyz);
                        }
                    }

                    if (JJLB.Equals("JD"))
                    {
                        SQL.Add(") as JDYZZ_" + strYZList);
                    }
                    else if (JJLB.Equals("KD"))
                    {
                        SQL.Add(") as KDYZZ_" + strYZList);
                    }
                    else if (JJLB.Equals("DD"))
                    {
                        SQL.Add(") as DDYZZ_" + strYZList);
                    }
                    else if (JJLB.Equals("MD"))
                    {
                        SQL.Add(") as MDYZZ_" + strYZList);
                    }
                    else if (JJLB.Equals("MP"))
                    {
                        SQL.Add(") as MPYZZ_" + strYZList);
                    }
                    else if (JJLB.Equals("JJ"))
                    {
                        SQL.Add(") as JJYZZ_" + strYZList);
                    }
                    else if (JJLB.Equals("MX"))
                    {
                        SQL.Add(") as MXYZZ_" + strYZList);
                    }
                    else if (JJLB.Equals("DX"))
                    {
                        SQL.Add(") as DXYZZ_" + strYZList);
                    }
                    else if (JJLB.Equals("SX"))
                    {
                        SQL.Add(") as SXYZZ_" + strYZList);
                    }
                    // As in the first MERGE, the flagged columns are read from XLXSBJDYZZ0 so the
                    // outer select can pass them through.
                    SQL.Add(tmpZZYZTJBZ);
                    SQL.Add(" from XLXSBJDYZZ0");
                    SQL.Add(" where XLXSBJDYZZ0_BJDID=:pBJDID ");
                    if (bYLZD)
                    {
                        //云联制单
                        SQL.Add(@" and exists( select 1 from XLXSBJYLZD  
                                                left join XLXSBJYLZDMX on XLXSBJYLZD_SQDH=XLXSBJYLZDMX_SQDH
                                                where XLXSBJYLZD_BJDID=:pBJDID and XLXSBJYLZDMX_BJDXH=XLXSBJDYZZ0_XH ) ");
                    }
                    else
                    {
                        if (minBJDXH != 0)
                        {
                            SQL.Add("and  XLXSBJDYZZ0_XH >= :minBJDXH");
                            SQL.ParamByName("minBJDXH").Value = minBJDXH;
                        }
                        if (VBJDID > 0)
                        {
                            SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = XLXSBJDYZZ0_BJDID and V_BJDXH_BJDXH = XLXSBJDYZZ0_XH) ");
                            SQL.ParamByName("pID").Value = VBJDID;
                        }
                        else
                        {
                            if (!sXHList.Trim().Equals(""))
                            {
                                SQL.Add(" and " + GetWhereEqual("XLXSBJDYZZ0_XH", sXHList));
                            }
                        }
                    }
                    SQL.Add(" ) a");
                    SQL.Add(") sor ");
                    SQL.Add(" on( ");
                    SQL.Add("  XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=XH ");
                    // Only BJSDBZ 'Y' lines with a length unit are touched. That means the four
                    // fixed names plus the keys from GetLenJLDWTD.
                    SQL.Add("   and XLXSBJDMX_BJSDBZ='Y'");
                    // The four built-in unit names must match exactly. Other spellings count only
                    // when they are keys of tmpLenJLDWTD.
                    SQL.Add("  and (XLXSBJDMX_JLDW in ('Km','M','千米','米') ");

                    // Each key adds one " or XLXSBJDMX_JLDW='key'" inside the parenthesis opened
                    // above. With no keys, only the four names count.
                    foreach (string key in tmpLenJLDWTD.Keys)
                    {
                        // The keys are embedded as literals, and doubling single quotes keeps each
                        // literal intact.
                        string tmpXXLook = key.Replace("'", "''");

                        SQL.Add(string.Format(" or XLXSBJDMX_JLDW='{0}'", tmpXXLook));

                    }

                    SQL.Add("  ) ");

                    if (bYLZD)
                    {
                        //云联制单
                        SQL.Add(@" and exists( select 1 from XLXSBJYLZD  
                                                left join XLXSBJYLZDMX on XLXSBJYLZD_SQDH=XLXSBJYLZDMX_SQDH
                                                where XLXSBJYLZD_BJDID=:pBJDID and XLXSBJYLZDMX_BJDXH=XLXSBJDMX_XH ) ");
                    }
                    else
                    {
                        if (minBJDXH != 0)
                        {
                            SQL.Add("and  XLXSBJDMX_XH >= :minBJDXH");
                            SQL.ParamByName("minBJDXH").Value = minBJDXH;
                        }
                        if (VBJDID > 0)
                        {
                            SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ");
                            SQL.ParamByName("pID").Value = VBJDID;
                        }
                        else
                        {
                            if (!sXHList.Trim().Equals(""))
                            {
                                SQL.Add(" and " + GetWhereEqual("XLXSBJDMX_XH", sXHList));
                            }
                        }
                    }

                    if (bYBJ)
                        SQL.Add(" and XLXSBJDMX_JGBBJ<>0.0");

                    if (bWG)
                        SQL.Add(" and XLXSBJDMX_WGCPBZ='Y'");
                    if (bFWG)
                        SQL.Add(" and XLXSBJDMX_WGCPBZ<>'Y'");

                    if (!sTLcpList.Equals(""))
                        SQL.Add(" and exists(select 1 from XLXHB where XLXHB_XLXHID=UPPER(XLXSBJDMX_XLXHID) and " + CMISproDataBase.GetWhereEqual("XLXHB_DTCLID", sTLcpList) + ") ");

                    if (tWHSJCondition != DateTime.MinValue)
                    {
                        SQL.Add(" and XLXSBJDMX_WHSJ=:pWHSJ");
                        SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
                    }

                    SQL.Add(" ) ");
                    SQL.Add(" when matched then update set ");
                    if (bJJFirst)
                    {
                        // For locked lines TZQCPBJ is still recomputed from the factors, while
                        // CPBJ itself is not in this SET list.
                        SQL.Add("XLXSBJDMX_TZQCPBJ=RoundFix((XLXSBJDMX_JGBBJ + isnull(JJYZZ,0)) * isnull(JDYZZ,1.0) * isnull(KDYZZ,1.0)* isnull(DDYZZ,1.0) * isnull(MDYZZ,1.0) * isnull(MPYZZ,1.0) * isnull(MXYZZ,1.0) * isnull(DXYZZ,1.0) * isnull(SXYZZ,1.0)*(case when XLXSBJDMX_JGBBJ = 0 then 0 else 1 end) ," + (CMISproConvert.StrToInt(sCPBJMRXSWS) > tmpXSWS ? CMISproConvert.StrToInt(sCPBJMRXSWS) : tmpXSWS) + ")" + tmpZZYZTJ + ",");
                    }
                    else
                    {
                        SQL.Add("XLXSBJDMX_TZQCPBJ=RoundFix(XLXSBJDMX_JGBBJ * isnull(JDYZZ,1.0) * isnull(KDYZZ,1.0) * isnull(DDYZZ,1.0) * isnull(MDYZZ,1.0)  * isnull(MPYZZ,1.0) * isnull(MXYZZ,1.0) * isnull(DXYZZ,1.0) * isnull(SXYZZ,1.0)+ isnull(JJYZZ,0)*(case when XLXSBJDMX_JGBBJ = 0 then 0 else 1 end)," + (CMISproConvert.StrToInt(sCPBJMRXSWS) > tmpXSWS ? CMISproConvert.StrToInt(sCPBJMRXSWS) : tmpXSWS) + ")" + tmpZZYZTJ + ",");
                    }
                    // TZQBJJE here is the stored unit price times the quantity, not a recomputed
                    // price.
                    SQL.Add("XLXSBJDMX_TZQBJJE=RoundFix(XLXSBJDMX_CPBJ*XLXSBJDMX_BJSL,2),");
                    // TZBJJE is added after the 2-decimal rounding and is not rounded again. CPBJ
                    // 110.5, quantity 2 and TZBJJE -1 give 220.
                    SQL.Add("XLXSBJDMX_BJJE=" + tmpCPBJ + ",");

                    // Same rule as in the first merge: only text already added uses LSJGBBJ.
                    if (BJFLM.XLXSBJFL_XSLSBJ == "Y")
                        SQL.Text = SQL.Text.Replace("XLXSBJDMX_JGBBJ", " case when XLXSBJDMX_LSJGBBJ=0 then XLXSBJDMX_JGBBJ else XLXSBJDMX_LSJGBBJ end ");


                    // The rates now read the stored price. Amount 220 and base total 200 give 9.09
                    // under "1" and 10 under "4".
                    if (sJCLLX.Equals("1"))
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                        SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + tmpCPBJ + "-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2),"
                            + tmpXSWS + "), ");
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL =case when RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + tmpCPBJ + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                        SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-"
                            + tmpCPBJ + "," + tmpXSWS + "), ");
                    }
                    else if (sJCLLX.Equals("3"))
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                        SQL.Add("XLXSBJDMX_JGBBJJCE =0, ");
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL =case when RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                        SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + tmpCPBJ + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2),"
                            + tmpXSWS + "), ");
                    }
                    else
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL=0,");
                        SQL.Add("XLXSBJDMX_JGBBJJCE=0,");
                    }

                    if (sLJJCLLX.Equals("1"))
                    {
                        SQL.Add("XLXSBJDMX_CLCBJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else if (sLJJCLLX.Equals("2"))
                    {
                        SQL.Add("XLXSBJDMX_CLCBJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else if (sLJJCLLX.Equals("3"))
                    {
                        SQL.Add("XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end,");
                    }
                    else if (sLJJCLLX.Equals("4"))
                    {
                        SQL.Add("XLXSBJDMX_CLCBJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else
                    {
                        SQL.Add("XLXSBJDMX_CLCBJCL=0,");
                    }
                    SQL.Add("XLXSBJDMX_JSJJE=RoundFix(XLXSBJDMX_JSJG*XLXSBJDMX_BJSL,2),");
                    if (sJSJJCLLX.Equals("1"))
                    {
                        SQL.Add("XLXSBJDMX_JSJJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_JSJG*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else if (sJSJJCLLX.Equals("2"))
                    {
                        SQL.Add("XLXSBJDMX_JSJJCL =case when XLXSBJDMX_JSJG*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_JSJG*XLXSBJDMX_BJSL)/(XLXSBJDMX_JSJG*XLXSBJDMX_BJSL),2) end,");
                    }
                    else if (sJSJJCLLX.Equals("3"))
                    {
                        SQL.Add("XLXSBJDMX_JSJJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JSJG*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else
                    {
                        SQL.Add("XLXSBJDMX_JSJJCL=0,");
                    }

                    //利基率统一成本基价累计销售金额
                    if (sBJLJJCLLX.Equals("1"))
                    {
                        SQL.Add("XLXSBJDMX_JGBBJLJJCL =case XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ when 0 then 0 else RoundFix((XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ - XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/ (XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * 100,2) end,");
                    }
                    else
                    {
                        SQL.Add("XLXSBJDMX_JGBBJLJJCL=0,");
                    }

                    // BJTJCZ is not set here, so locked lines keep whatever mark they already had.
                    SQL.Add("XLXSBJDMX_CLCBJCLSDBZ='N'");
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);

                    SQL.Clear();
                    // Reads the TZQCPBJ just written and derives the percentage that the kept
                    // price represents. TZQCPBJ 100 and CPBJ 110 give 10. A zero TZQCPBJ gives 0.
                    // It uses the same line filters as the merge above.
                    SQL.Add("update XLXSBJDMX set XLXSBJDMX_TZCPBJ=(case when XLXSBJDMX_TZQCPBJ=0.0 then 0.0 else 100.0*(XLXSBJDMX_CPBJ-XLXSBJDMX_TZQCPBJ)/XLXSBJDMX_TZQCPBJ end)");
                    // The percentage is stored without RoundFix. TZQCPBJ 3 and CPBJ 3.1 give
                    // 3.333….
                    SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
                    SQL.Add("   and XLXSBJDMX_BJSDBZ='Y'");
                    // Unlike the MERGE, this UPDATE needs no XLXSBJDYZZ0 row. Locked length-unit
                    // lines without one also get TZCPBJ re-derived from the TZQCPBJ they already
                    // held.
                    SQL.Add("  and (XLXSBJDMX_JLDW in ('Km','M','千米','米') ");

                    foreach (string key in tmpLenJLDWTD.Keys)
                    {
                        string tmpXXLook = key.Replace("'", "''");

                        SQL.Add(string.Format(" or XLXSBJDMX_JLDW='{0}'", tmpXXLook));

                    }

                    SQL.Add("  ) ");
                    if (bYLZD)
                    {
                        //云联制单
                        SQL.Add(@" and exists( select 1 from XLXSBJYLZD  
                                                left join XLXSBJYLZDMX on XLXSBJYLZD_SQDH=XLXSBJYLZDMX_SQDH
                                                where XLXSBJYLZD_BJDID=:pBJDID and XLXSBJYLZDMX_BJDXH=XLXSBJDMX_XH ) ");
                    }
                    else
                    {
                        if (minBJDXH != 0)
                        {
                            SQL.Add("and  XLXSBJDMX_XH >= :minBJDXH");
                            SQL.ParamByName("minBJDXH").Value = minBJDXH;
                        }
                        if (VBJDID > 0)
                        {
                            SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ");
                            SQL.ParamByName("pID").Value = VBJDID;
                        }
                        else
                        {
                            if (!sXHList.Trim().Equals(""))
                            {
                                SQL.Add(" and " + GetWhereEqual("XLXSBJDMX_XH", sXHList));
                            }
                        }
                    }

                    // These filters repeat those in the MERGE's ON clause, so both statements
                    // apply the same line conditions.
                    if (bYBJ)
                        SQL.Add(" and XLXSBJDMX_JGBBJ<>0.0");

                    if (bWG)
                        SQL.Add(" and XLXSBJDMX_WGCPBZ='Y'");
                    if (bFWG)
                        SQL.Add(" and XLXSBJDMX_WGCPBZ<>'Y'");

                    if (!sTLcpList.Equals(""))
                        SQL.Add(" and exists(select 1 from XLXHB where XLXHB_XLXHID=UPPER(XLXSBJDMX_XLXHID) and " + CMISproDataBase.GetWhereEqual("XLXHB_DTCLID", sTLcpList) + ") ");

                    if (tWHSJCondition != DateTime.MinValue)
                    {
                        SQL.Add(" and XLXSBJDMX_WHSJ=:pWHSJ");
                        SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
                    }

                    // The parameter is bound once, after the text is complete. The name occurs in
                    // the WHERE clause and in the bYLZD exists clause.
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);

                }
                else
                {
                    // Uses the same rounding step and system override as the factor path.
                    string MRXSW = Math.Pow(10, -1 * CMISproConvert.StrToFloat(sCPBJMRXSWS)).ToString("F9");

                    // The override also applies in this branch, to CPBJ, TZQBJJE and BJJE. TZQCPBJ
                    // still uses the larger of the two decimal settings.
                    if (SystemInfoUtils.GetSystem().Id.Trim().Equals("0574000503") ||
                        SystemInfoUtils.GetSystem().Id.Trim().Equals("0574000504"))
                    {
                        // 强制设定含税两位小数
                        MRXSW = Math.Pow(10, -2).ToString("F9");
                    }

                    // Base 100, TZCPBJ 5, step 0.01, quantity 3 and TZBJJE 2 give a unit price of
                    // 105.00 and an amount of 317.00.
                    string tmpCPBJ = string.Format("RoundFix(RoundFix(XLXSBJDMX_JGBBJ*(1+XLXSBJDMX_TZCPBJ/100)/{0},0)*{0}*XLXSBJDMX_BJSL+XLXSBJDMX_TZBJJE,2)", MRXSW);

                    SQL.Clear();
                    // This first UPDATE reprices unlocked length-unit lines from the base price
                    // and the line's own percentage.
                    SQL.Add("update XLXSBJDMX set ");
                    // With no factors, the pre-adjustment price is just the base rounded to the
                    // larger of the two decimal settings.
                    SQL.Add("XLXSBJDMX_TZQCPBJ=RoundFix(XLXSBJDMX_JGBBJ," + (CMISproConvert.StrToInt(sCPBJMRXSWS) > tmpXSWS ? CMISproConvert.StrToInt(sCPBJMRXSWS) : tmpXSWS) + "),");
                    // Base 100, TZCPBJ 5 and step 0.001 give 105.000. A base of 0 gives 0, since
                    // this branch has no JJ to add.
                    SQL.Add(string.Format("XLXSBJDMX_CPBJ=RoundFix(XLXSBJDMX_JGBBJ*(1+XLXSBJDMX_TZCPBJ/100)/{0},0)*{0},", MRXSW));
                    // TZQBJJE here equals the new unit price times the quantity, rounded to 2
                    // decimals. It differs from BJJE only by TZBJJE.
                    SQL.Add(string.Format("XLXSBJDMX_TZQBJJE=RoundFix(RoundFix(XLXSBJDMX_JGBBJ*(1+XLXSBJDMX_TZCPBJ/100)/{0},0)*{0}*XLXSBJDMX_BJSL,2),", MRXSW));
                    // BJXJKD and BJXJJJ are reset exactly as in the factor MERGE.
                    SQL.Add(" XLXSBJDMX_BJXJKD = 0, XLXSBJDMX_BJXJJJ = 0, ");
                    SQL.Add("XLXSBJDMX_BJJE=" + tmpCPBJ + ",");

                    // Only the text added so far is rewritten, so BJJE uses LSJGBBJ while the
                    // rates added below still read JGBBJ.
                    if (BJFLM.XLXSBJFL_XSLSBJ == "Y")
                        SQL.Text = SQL.Text.Replace("XLXSBJDMX_JGBBJ", " case when XLXSBJDMX_LSJGBBJ=0 then XLXSBJDMX_JGBBJ else XLXSBJDMX_LSJGBBJ end ");

                    // The rate settings behave as in the factor path, with tmpCPBJ as the freshly
                    // computed amount. Amount 317 and base total 300 give 5.36 under "1".
                    if (sJCLLX.Equals("1"))
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL=case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                        SQL.Add("XLXSBJDMX_JGBBJJCE=RoundFix(" + tmpCPBJ + "-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2),"
                            + tmpXSWS + "), ");
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL=case when RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + tmpCPBJ + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                        SQL.Add("XLXSBJDMX_JGBBJJCE=RoundFix(RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-"
                            + tmpCPBJ + "," + tmpXSWS + "), ");
                    }
                    else if (sJCLLX.Equals("3"))
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL=case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                        SQL.Add("XLXSBJDMX_JGBBJJCE=0, ");
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL=case when RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                        SQL.Add("XLXSBJDMX_JGBBJJCE=RoundFix(" + tmpCPBJ + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2),"
                            + tmpXSWS + "), ");
                    }
                    else
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL=0,");
                        SQL.Add("XLXSBJDMX_JGBBJJCE=0,");
                    }

                    if (sLJJCLLX.Equals("1"))
                    {
                        SQL.Add("XLXSBJDMX_CLCBJCL=case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else if (sLJJCLLX.Equals("2"))
                    {
                        SQL.Add("XLXSBJDMX_CLCBJCL=case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else if (sLJJCLLX.Equals("3"))
                    {
                        SQL.Add("XLXSBJDMX_CLCBJCL=case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end,");
                    }
                    else if (sLJJCLLX.Equals("4"))
                    {
                        SQL.Add("XLXSBJDMX_CLCBJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else
                    {
                        SQL.Add("XLXSBJDMX_CLCBJCL=0,");
                    }
                    SQL.Add("XLXSBJDMX_JSJJE=RoundFix(XLXSBJDMX_JSJG*XLXSBJDMX_BJSL,2),");
                    if (sJSJJCLLX.Equals("1"))
                    {
                        SQL.Add("XLXSBJDMX_JSJJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_JSJG*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else if (sJSJJCLLX.Equals("2"))
                    {
                        SQL.Add("XLXSBJDMX_JSJJCL =case when XLXSBJDMX_JSJG*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_JSJG*XLXSBJDMX_BJSL)/(XLXSBJDMX_JSJG*XLXSBJDMX_BJSL),2) end,");
                    }
                    else if (sJSJJCLLX.Equals("3"))
                    {
                        SQL.Add("XLXSBJDMX_JSJJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JSJG*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else
                    {
                        SQL.Add("XLXSBJDMX_JSJJCL=0,");
                    }

                    //利基率统一成本基价累计销售金额
                    if (sBJLJJCLLX.Equals("1"))
                    {
                        SQL.Add("XLXSBJDMX_JGBBJLJJCL =case XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ when 0 then 0 else RoundFix((XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ - XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/ (XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * 100,2) end,");
                    }
                    else
                    {
                        SQL.Add("XLXSBJDMX_JGBBJLJJCL=0,");
                    }

                    // The mark is set here too, even though no factor took part.
                    SQL.Add("XLXSBJDMX_BJTJCZ='TJYZJS',");
                    SQL.Add("XLXSBJDMX_CLCBJCLSDBZ='N'");
                    // Only unlocked lines are changed here. Locked ones are handled by the next
                    // UPDATE.
                    SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
                    SQL.Add("   and XLXSBJDMX_BJSDBZ<>'Y'");
                    // Unlike the factor path, this first update also requires a length unit. Lines
                    // with other units are not recomputed here.
                    SQL.Add("  and (XLXSBJDMX_JLDW in ('Km','M','千米','米') ");

                    foreach (string key in tmpLenJLDWTD.Keys)
                    {
                        string tmpXXLook = key.Replace("'", "''");

                        SQL.Add(string.Format(" or XLXSBJDMX_JLDW='{0}'", tmpXXLook));

                    }

                    SQL.Add("  ) ");
                    if (bYLZD)
                    {
                        //云联制单
                        SQL.Add(@" and exists( select 1 from XLXSBJYLZD  
                                                left join XLXSBJYLZDMX on XLXSBJYLZD_SQDH=XLXSBJYLZDMX_SQDH
                                                where XLXSBJYLZD_BJDID=:pBJDID and XLXSBJYLZDMX_BJDXH=XLXSBJDMX_XH ) ");
                    }
                    else
                    {
                        if (minBJDXH != 0)
                        {
                            SQL.Add("and  XLXSBJDMX_XH >= :minBJDXH");
                            SQL.ParamByName("minBJDXH").Value = minBJDXH;
                        }
                        if (VBJDID > 0)
                        {
                            SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ");
                            SQL.ParamByName("pID").Value = VBJDID;
                        }
                        else
                        {
                            if (!sXHList.Trim().Equals(""))
                            {
                                SQL.Add(" and " + GetWhereEqual("XLXSBJDMX_XH", sXHList));
                            }
                        }
                    }

                    // This WHERE text comes after the LSJGBBJ rewrite, so with XSLSBJ 'Y' the test
                    // still reads JGBBJ. In both MERGEs the filters come before the rewrite.
                    if (bYBJ)
                        SQL.Add(" and XLXSBJDMX_JGBBJ<>0.0");

                    if (bWG)
                        SQL.Add(" and XLXSBJDMX_WGCPBZ='Y'");
                    if (bFWG)
                        SQL.Add(" and XLXSBJDMX_WGCPBZ<>'Y'");

                    if (!sTLcpList.Equals(""))
                        SQL.Add(" and exists(select 1 from XLXHB where XLXHB_XLXHID=UPPER(XLXSBJDMX_XLXHID) and " + CMISproDataBase.GetWhereEqual("XLXHB_DTCLID", sTLcpList) + ") ");

                    if (tWHSJCondition != DateTime.MinValue)
                    {
                        SQL.Add(" and XLXSBJDMX_WHSJ=:pWHSJ");
                        SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
                    }

                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    // From here on only locked lines change. The unlocked ones already hold their
                    // new CPBJ.
                    dberp.ExecSQL(SQL);

                    // 更新成品报价单价
                    tmpCPBJ = "RoundFix(XLXSBJDMX_CPBJ*XLXSBJDMX_BJSL,2)+XLXSBJDMX_TZBJJE";

                    SQL.Clear();
                    // Locked length-unit lines keep CPBJ. Their TZQCPBJ becomes the rounded base,
                    // and amounts and rates follow from the stored price.
                    SQL.Add("update XLXSBJDMX set ");
                    // For BJSDBZ 'Y' lines, only values derived from the kept CPBJ change here.
                    // TZCPBJ is re-derived afterwards.
                    SQL.Add("XLXSBJDMX_TZQCPBJ=RoundFix(XLXSBJDMX_JGBBJ," + (CMISproConvert.StrToInt(sCPBJMRXSWS) > tmpXSWS ? CMISproConvert.StrToInt(sCPBJMRXSWS) : tmpXSWS) + "),");
                    // Stored CPBJ 110.5 and quantity 2 give 221.00.
                    SQL.Add("XLXSBJDMX_TZQBJJE=RoundFix(XLXSBJDMX_CPBJ*XLXSBJDMX_BJSL,2),");
                    SQL.Add("XLXSBJDMX_BJJE=" + tmpCPBJ + ",");

                    // So far only TZQCPBJ refers to JGBBJ, so that is all this rewrite changes.
                    // The rates and the WHERE clause added afterwards keep JGBBJ.
                    if (BJFLM.XLXSBJFL_XSLSBJ == "Y")
                        SQL.Text = SQL.Text.Replace("XLXSBJDMX_JGBBJ", " case when XLXSBJDMX_LSJGBBJ=0 then XLXSBJDMX_JGBBJ else XLXSBJDMX_LSJGBBJ end ");

                    // For the same kept amount of 220 and base total of 200, "2" gives
                    // 100*(200-220)/200 = -10.
                    if (sJCLLX.Equals("1"))
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL=case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                        SQL.Add("XLXSBJDMX_JGBBJJCE=RoundFix(" + tmpCPBJ + "-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2),"
                            + tmpXSWS + "), ");
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL=case when RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + tmpCPBJ + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                        SQL.Add("XLXSBJDMX_JGBBJJCE=RoundFix(RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-"
                            + tmpCPBJ + "," + tmpXSWS + "), ");
                    }
                    else if (sJCLLX.Equals("3"))
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL=case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                        SQL.Add("XLXSBJDMX_JGBBJJCE=0, ");
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL=case when RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                        SQL.Add("XLXSBJDMX_JGBBJJCE=RoundFix(" + tmpCPBJ + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2),"
                            + tmpXSWS + "), ");
                    }
                    else
                    {
                        SQL.Add("XLXSBJDMX_JGBBJJCL=0,");
                        SQL.Add("XLXSBJDMX_JGBBJJCE=0,");
                    }

                    if (sLJJCLLX.Equals("1"))
                    {
                        SQL.Add("XLXSBJDMX_CLCBJCL=case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else if (sLJJCLLX.Equals("2"))
                    {
                        SQL.Add("XLXSBJDMX_CLCBJCL=case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else if (sLJJCLLX.Equals("3"))
                    {
                        SQL.Add("XLXSBJDMX_CLCBJCL=case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end,");
                    }
                    else if (sLJJCLLX.Equals("4"))
                    {
                        SQL.Add("XLXSBJDMX_CLCBJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else
                    {
                        SQL.Add("XLXSBJDMX_CLCBJCL=0,");
                    }
                    SQL.Add("XLXSBJDMX_JSJJE=RoundFix(XLXSBJDMX_JSJG*XLXSBJDMX_BJSL,2),");
                    if (sJSJJCLLX.Equals("1"))
                    {
                        SQL.Add("XLXSBJDMX_JSJJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_JSJG*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else if (sJSJJCLLX.Equals("2"))
                    {
                        SQL.Add("XLXSBJDMX_JSJJCL =case when XLXSBJDMX_JSJG*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + tmpCPBJ + "-XLXSBJDMX_JSJG*XLXSBJDMX_BJSL)/(XLXSBJDMX_JSJG*XLXSBJDMX_BJSL),2) end,");
                    }
                    else if (sJSJJCLLX.Equals("3"))
                    {
                        SQL.Add("XLXSBJDMX_JSJJCL =case when " + tmpCPBJ + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JSJG*XLXSBJDMX_BJSL)/(" + tmpCPBJ + "),2) end,");
                    }
                    else
                    {
                        SQL.Add("XLXSBJDMX_JSJJCL=0,");
                    }
                    //利基率统一成本基价累计销售金额
                    if (sBJLJJCLLX.Equals("1"))
                    {
                        SQL.Add("XLXSBJDMX_JGBBJLJJCL =case XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ when 0 then 0 else RoundFix((XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ - XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/ (XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * 100,2) end,");
                    }
                    else
                    {
                        SQL.Add("XLXSBJDMX_JGBBJLJJCL=0,");
                    }
                    // The last SET item has no comma. BJTJCZ is not set for locked lines.
                    SQL.Add("XLXSBJDMX_CLCBJCLSDBZ='N'");
                    SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
                    SQL.Add("   and XLXSBJDMX_BJSDBZ='Y'");
                    SQL.Add("  and (XLXSBJDMX_JLDW in ('Km','M','千米','米') ");

                    foreach (string key in tmpLenJLDWTD.Keys)
                    {
                        string tmpXXLook = key.Replace("'", "''");

                        SQL.Add(string.Format(" or XLXSBJDMX_JLDW='{0}'", tmpXXLook));

                    }

                    SQL.Add("  ) ");

                    if (bYLZD)
                    {
                        //云联制单
                        SQL.Add(@" and exists( select 1 from XLXSBJYLZD  
                                                left join XLXSBJYLZDMX on XLXSBJYLZD_SQDH=XLXSBJYLZDMX_SQDH
                                                where XLXSBJYLZD_BJDID=:pBJDID and XLXSBJYLZDMX_BJDXH=XLXSBJDMX_XH ) ");
                    }
                    else
                    {
                        if (minBJDXH != 0)
                        {
                            SQL.Add("and  XLXSBJDMX_XH >= :minBJDXH");
                            SQL.ParamByName("minBJDXH").Value = minBJDXH;
                        }
                        if (VBJDID > 0)
                        {
                            SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ");
                            SQL.ParamByName("pID").Value = VBJDID;
                        }
                        else
                        {
                            if (!sXHList.Trim().Equals(""))
                            {
                                SQL.Add(" and " + GetWhereEqual("XLXSBJDMX_XH", sXHList));
                            }
                        }
                    }

                    // As in the first UPDATE of this branch, this filter comes after the rewrite
                    // and tests JGBBJ.
                    if (bYBJ)
                        SQL.Add(" and XLXSBJDMX_JGBBJ<>0.0");

                    if (bWG)
                        SQL.Add(" and XLXSBJDMX_WGCPBZ='Y'");
                    if (bFWG)
                        SQL.Add(" and XLXSBJDMX_WGCPBZ<>'Y'");

                    if (!sTLcpList.Equals(""))
                        SQL.Add(" and exists(select 1 from XLXHB where XLXHB_XLXHID=UPPER(XLXSBJDMX_XLXHID) and " + CMISproDataBase.GetWhereEqual("XLXHB_DTCLID", sTLcpList) + ") ");

                    if (tWHSJCondition != DateTime.MinValue)
                    {
                        SQL.Add(" and XLXSBJDMX_WHSJ=:pWHSJ");
                        SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
                    }

                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);

                    // This runs last in the branch because it reads the TZQCPBJ that the previous
                    // UPDATE set to the rounded base. Base 100 and a kept CPBJ of 95 give -5.
                    SQL.Clear();
                    // As in the factor path, derives TZCPBJ from the kept price. TZQCPBJ 100 and
                    // CPBJ 110 give 10.
                    SQL.Add("update XLXSBJDMX set XLXSBJDMX_TZCPBJ=(case when XLXSBJDMX_TZQCPBJ=0.0 then 0.0 else 100.0*(XLXSBJDMX_CPBJ-XLXSBJDMX_TZQCPBJ)/XLXSBJDMX_TZQCPBJ end)");
                    SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
                    SQL.Add("   and XLXSBJDMX_BJSDBZ='Y'");
                    // It uses the same unit list and filters as the previous UPDATE, so both
                    // statements touch the same locked lines.
                    SQL.Add("  and (XLXSBJDMX_JLDW in ('Km','M','千米','米') ");

                    foreach (string key in tmpLenJLDWTD.Keys)
                    {
                        string tmpXXLook = key.Replace("'", "''");

                        SQL.Add(string.Format(" or XLXSBJDMX_JLDW='{0}'", tmpXXLook));

                    }
                    SQL.Add("  ) ");
                    if (bYLZD)
                    {
                        //云联制单
                        SQL.Add(@" and exists( select 1 from XLXSBJYLZD  
                                                left join XLXSBJYLZDMX on XLXSBJYLZD_SQDH=XLXSBJYLZDMX_SQDH
                                                where XLXSBJYLZD_BJDID=:pBJDID and XLXSBJYLZDMX_BJDXH=XLXSBJDMX_XH ) ");
                    }
                    else
                    {
                        if (minBJDXH != 0)
                        {
                            SQL.Add("and  XLXSBJDMX_XH >= :minBJDXH");
                            SQL.ParamByName("minBJDXH").Value = minBJDXH;
                        }
                        if (VBJDID > 0)
                        {
                            SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ");
                            SQL.ParamByName("pID").Value = VBJDID;
                        }
                        else
                        {
                            if (!sXHList.Trim().Equals(""))
                            {
                                SQL.Add(" and " + GetWhereEqual("XLXSBJDMX_XH", sXHList));
                            }
                        }
                    }

                    if (bYBJ)
                        SQL.Add(" and XLXSBJDMX_JGBBJ<>0.0");

                    if (bWG)
                        SQL.Add(" and XLXSBJDMX_WGCPBZ='Y'");
                    if (bFWG)
                        SQL.Add(" and XLXSBJDMX_WGCPBZ<>'Y'");

                    if (!sTLcpList.Equals(""))
                        SQL.Add(" and exists(select 1 from XLXHB where XLXHB_XLXHID=UPPER(XLXSBJDMX_XLXHID) and " + CMISproDataBase.GetWhereEqual("XLXHB_DTCLID", sTLcpList) + ") ");

                    if (tWHSJCondition != DateTime.MinValue)
                    {
                        SQL.Add(" and XLXSBJDMX_WHSJ=:pWHSJ");
                        SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
                    }

                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);
                }
            }
        }
    }
}
