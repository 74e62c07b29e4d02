/*
 * Recomputes the prices of one quote's detail rows in the database from a pricing formula.
 * UpdateQuoteDetailByFormula turns the formula text into a SQL expression over each row's list
 * price and factor values, then runs three statements in order. A merge reprices the unlocked rows
 * and rewrites their totals and difference rates. A second merge keeps the locked unit price of
 * rows priced by length while refreshing their pre-adjustment price and totals. A final update
 * derives the adjustment percent of those locked rows. All three share the same row filters and
 * one SqlBuilder, which is cleared before each statement.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.CableSalesQuote;


namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDCalcUtils
    {
        /// <summary>
        /// Row selection: with bYLZD, only rows named in this quote's XLXSBJYLZD details are
        /// touched. Otherwise, VBJDID &gt; 0 limits the rows to those listed in V_BJDXH under that
        /// ID, and failing that a nonblank sXHList limits them to those item numbers. bYBJ, bWG,
        /// bFWG, sTLcpList and a tWHSJCondition other than MinValue narrow the rows further.
        /// sJCLLX, sLJJCLLX and sBJLJJCLLX choose the difference-rate formulas, and any value they
        /// don't cover writes 0.
        /// </summary>
        public static void UpdateQuoteDetailByFormula(
            TDatabase dberp, SqlBuilder SQL,
            string sTZQCPBJGS, string sBJDID, string sBJFLID, int tmpXSWS,
            string sJCLLX, string sLJJCLLX, string sBJLJJCLLX,
            string sCPBJMRXSWS, string sXHList, int minBJDXH,
            bool bYBJ, bool bWG, bool bFWG, string sTLcpList,
            DateTime tWHSJCondition, bool bYLZD,int VBJDID)
        {
            // Only the keys are used: each one is an extra unit that the locked-row statements
            // treat as a length unit, alongside Km, M, 千米 and 米.
            Dictionary<string, double> jsxsDict = XLBJDUtils.GetLenJLDWTD();
            ComponentCategoryInfo tParam = XLBJDUtils.GetBJFLXX(sBJFLID);
            // The settlement-difference mode is taken from the category record, not from a
            // parameter.
            string tSJJCLLX = XLBJDUtils.GetBJFLXX(sBJFLID).XLXSBJFL_JSJJCLLX;

            //根据组价公式更新标价单明细的投资前原单价
            sTZQCPBJGS = sTZQCPBJGS.Replace("JGBBJ", "XXX01");
            // Factor tokens become factor columns, so BJ01 turns into tar.XLXSBJDYZZ0_YZZ01. JGBBJ
            // is held as XXX01 across the BJ replace so that its own BJ is left alone, and it is
            // then mapped to the row's list price.
            sTZQCPBJGS = sTZQCPBJGS.Replace("BJ", "tar.XLXSBJDYZZ0_YZZ");
            sTZQCPBJGS = sTZQCPBJGS.Replace("XXX01", "sor.XLXSBJDMX_JGBBJ");
            // Spaces are dropped and × becomes *. A standalone 100 becomes the decimal literal
            // 100.00, so a/100 turns into a/100.00, while 1000 or 100.5 are left as they are.
            sTZQCPBJGS = System.Text.RegularExpressions.Regex.Replace(sTZQCPBJGS.Replace(" ", "").Replace("×", "*"), @"(?<![\w.])100(?![\w.])", "100.00");
            sTZQCPBJGS = sTZQCPBJGS.Replace("round", "roundFix");//round在sqlsever中是算数进位方式，而roundFix是自定义的
            sTZQCPBJGS = sTZQCPBJGS.Replace("TZZDXJ", "sor.XLXSBJDMX_TZZDXJ");//自定义小计
            // A blank formula prices a row at its list price. Otherwise, the parentheses make the
            // factor multiplier and the adjustments below apply to the whole formula.
            if (sTZQCPBJGS.Trim().Equals("")) sTZQCPBJGS = "sor.XLXSBJDMX_JGBBJ";
            else sTZQCPBJGS = "(" + sTZQCPBJGS + ")";

            string sWhere = "";
            SQL.Clear();
            // Lists this category's factors that XLXSTZYZ flags with YZZBT = 'Y' for BJD; each of
            // them can zero the formula.
            SQL.Add("select XLXSBJFLYZ_YZID ");
            SQL.Add(" from XLXSBJFLYZ");
            SQL.Add(" left join XLXSTZYZ on XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_YZID=XLXSBJFLYZ_YZID");
            SQL.Add(" where XLXSBJFLYZ_BJFLID=:pBJFLID");
            SQL.Add(" and isnull(XLXSTZYZ_YZZBT,'N') = 'Y' ");
            SQL.Add(" order by XLXSTZYZ_TJYZID,XLXSTZYZ_XSXH,XLXSBJFLYZ_YZID");
            SQL.ParamByName("pBJFLID").Value = sBJFLID;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    if (sWhere.Equals("")) sWhere = "*( case ";
                    // The factor ID without BJ names its column: BJ03 gives tar.XLXSBJDYZZ0_YZZ03.
                    string sBJKey = string.Format("tar.XLXSBJDYZZ0_YZZ{0}", ds.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim().Replace("BJ", ""));
                    sWhere += "when " + sBJKey + " = 0 then 0 ";
                }
                // With factors BJ01 and BJ03, this appends *( case when ...YZZ01 = 0 then 0 when
                // ...YZZ03 = 0 then 0 else 1 end ), so the formula yields 0 whenever any flagged
                // factor is 0.
                if (!sWhere.Equals("")) sWhere += " else 1 end )";
                sTZQCPBJGS += sWhere;
            }

            // Turns the count of default decimals into a rounding step: "2" gives 10^-2, written
            // as 0.010000000.
            string xswsstr = Math.Pow(10, -1d*CMISproConvert.StrToFloat(sCPBJMRXSWS)).ToString("F9");//cpbjwei按小数保留位，处理后为取整公式准备
            // The quote amount: formula F raised by TZCPBJ percent, snapped to the step, times the
            // quantity, plus the adjustment amount. With F = 12.345, TZCPBJ = 10 and step 0.01:
            // 13.5795 / 0.01 = 1357.95 rounds to 1358, which gives 13.58. With BJSL 100 that is
            // 1358, and with TZBJJE 5 the amount is 1363.00.
            string sCPBJJSGS = string.Format("RoundFix(RoundFix((" + sTZQCPBJGS + "*(1+XLXSBJDMX_TZCPBJ/100))/{0},0)*{0}*XLXSBJDMX_BJSL+XLXSBJDMX_TZBJJE,2)", xswsstr);

            SQL.Clear();
            // Reprices only unlocked rows (BJSDBZ <> 'Y'). The source tar joins each detail row to
            // its factor values so that the formula can read tar.XLXSBJDYZZ0_YZZnn; a row with no
            // factor row gets nulls there.
            SQL.Add(" merge into XLXSBJDMX sor ");
            SQL.Add(" using (");
            SQL.Add(" select XLXSBJDMX_BJDID,XLXSBJDMX_XH,");
            SQL.Add("   XLXSBJDYZZ0_YZZ01,XLXSBJDYZZ0_YZZ02,XLXSBJDYZZ0_YZZ03,XLXSBJDYZZ0_YZZ04,XLXSBJDYZZ0_YZZ05,     ");
            SQL.Add("   XLXSBJDYZZ0_YZZ06,XLXSBJDYZZ0_YZZ07,XLXSBJDYZZ0_YZZ08,XLXSBJDYZZ0_YZZ09,XLXSBJDYZZ0_YZZ10, ");
            SQL.Add("   XLXSBJDYZZ0_YZZ11,XLXSBJDYZZ0_YZZ12,XLXSBJDYZZ0_YZZ13,XLXSBJDYZZ0_YZZ14,XLXSBJDYZZ0_YZZ15,     ");
            SQL.Add("   XLXSBJDYZZ0_YZZ16,XLXSBJDYZZ0_YZZ17,XLXSBJDYZZ0_YZZ18,XLXSBJDYZZ0_YZZ19,XLXSBJDYZZ0_YZZ20 from XLXSBJDMX ");
            SQL.Add("   left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID = XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH = XLXSBJDMX_XH ");
            SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
            SQL.Add("   and XLXSBJDMX_BJSDBZ<>'Y'");
            if (bYLZD)
            {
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
                if (VBJDID > 0)//视屏查询计算
                {
                    SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ");
                    SQL.ParamByName("pID").Value = VBJDID;
                }
                else
                {
                    if (!sXHList.Trim().Equals(""))
                    {
                        SQL.Add(" and " + XLBJDUtils.GetWhereEqual("XLXSBJDMX_XH", sXHList));
                    }
                }
            }
            // bYBJ keeps rows that have a list price, bWG keeps only WGCPBZ = 'Y' rows and bFWG
            // keeps the others, so setting both bWG and bFWG matches nothing.
            if (bYBJ) SQL.Add(" and XLXSBJDMX_JGBBJ<>0.0");
            if (bWG) SQL.Add(" and XLXSBJDMX_WGCPBZ='Y'");
            if (bFWG) SQL.Add(" and XLXSBJDMX_WGCPBZ<>'Y'  ");
            // Keeps rows whose model in XLXHB, matched on the upper-cased model ID, has its DTCLID
            // in sTLcpList.
            if (!sTLcpList.Equals(""))
                SQL.Add(" and exists(select 1 from XLXHB where XLXHB_XLXHID=UPPER(XLXSBJDMX_XLXHID) and " +
                    CMISproDataBase.GetWhereEqual("XLXHB_DTCLID", sTLcpList) + ") ");
            // DateTime.MinValue means no time filter; any other value keeps only rows whose WHSJ
            // equals it exactly.
            if (tWHSJCondition != DateTime.MinValue)
            {
                SQL.Add(" and XLXSBJDMX_WHSJ=:pWHSJ");
                SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
            }
            SQL.Add("       ) tar ");
            // The ON clause repeats the source filters against sor, so only rows of this quote
            // that pass the same filters are updated.
            SQL.Add(" on (  ");
            SQL.Add("       tar.XLXSBJDMX_BJDID = sor.XLXSBJDMX_BJDID  ");
            SQL.Add(" and   tar.XLXSBJDMX_XH = sor.XLXSBJDMX_XH  ");
            SQL.Add(" and   sor.XLXSBJDMX_BJDID=:pBJDID  ");
            SQL.Add(" and   sor.XLXSBJDMX_BJSDBZ<>'Y'");
            if (bYLZD)
            {
                SQL.Add(@" and exists( select 1 from XLXSBJYLZD  
                                                left join XLXSBJYLZDMX on XLXSBJYLZD_SQDH=XLXSBJYLZDMX_SQDH
                                                where XLXSBJYLZD_BJDID=:pBJDID and XLXSBJYLZDMX_BJDXH=sor.XLXSBJDMX_XH ) ");
            }
            else
            {
                if (VBJDID > 0)//视屏查询计算
                {
                    SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = sor.XLXSBJDMX_BJDID and V_BJDXH_BJDXH = sor.XLXSBJDMX_XH) ");
                    SQL.ParamByName("pID").Value = VBJDID;
                }
                else
                {
                    if (!sXHList.Equals(""))
                    {
                        SQL.Add("  and " + XLBJDUtils.GetWhereEqual("sor.XLXSBJDMX_XH", sXHList));
                    }
                }
            }
            // Unlike in the source query, this lower bound applies here even when bYLZD is set, so
            // in this merge both limits hold together.
            if (minBJDXH != 0)
            {
                SQL.Add("and  sor.XLXSBJDMX_XH >= :minBJDXH");
                SQL.ParamByName("minBJDXH").Value = minBJDXH;
            }
            if (bYBJ) SQL.Add(" and sor.XLXSBJDMX_JGBBJ<>0.0");
            if (bWG) SQL.Add(" and sor.XLXSBJDMX_WGCPBZ='Y'");
            if (bFWG) SQL.Add(" and sor.XLXSBJDMX_WGCPBZ<>'Y'  ");
            if (!sTLcpList.Equals(""))
                SQL.Add(" and exists(select 1 from XLXHB where XLXHB_XLXHID=UPPER(sor.XLXSBJDMX_XLXHID) and " +
                    CMISproDataBase.GetWhereEqual("XLXHB_DTCLID", sTLcpList) + ") ");
            if (tWHSJCondition != DateTime.MinValue)
            {
                SQL.Add(" and XLXSBJDMX_WHSJ=:pWHSJ");
                SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
            }
            SQL.Add("       )  ");
            SQL.Add(" when matched then update set ");
            // The pre-adjustment price keeps the larger of the two decimal counts: with
            // sCPBJMRXSWS "4" and tmpXSWS 2 it is rounded to 4 places.
            SQL.Add("XLXSBJDMX_TZQCPBJ=RoundFix(" + sTZQCPBJGS + ","  +
                (BraraRia.N_MISPRO.Utility.CMISproConvert.StrToInt(sCPBJMRXSWS) > tmpXSWS
                        ? BraraRia.N_MISPRO.Utility.CMISproConvert.StrToInt(sCPBJMRXSWS)
                        : tmpXSWS) + "),");
            // The unit price is snapped to the step, and the pre-adjustment amount is that unit
            // price times the quantity, without TZBJJE.
            SQL.Add(string.Format("XLXSBJDMX_CPBJ=RoundFix((" + sTZQCPBJGS + "*(1+XLXSBJDMX_TZCPBJ/100))/{0},0)*{0},", xswsstr));
            SQL.Add(string.Format("XLXSBJDMX_TZQBJJE=RoundFix(RoundFix((" + sTZQCPBJGS + "*(1+XLXSBJDMX_TZCPBJ/100))/{0},0)*{0}*XLXSBJDMX_BJSL,2),", xswsstr));
            SQL.Add("XLXSBJDMX_BJJE=" + sCPBJJSGS + ",");

            // When the category uses the LSJGBBJ price, a nonzero LSJGBBJ replaces the list price.
            // Only text already added is rewritten: the formula in the price clauses and the ON
            // clause. Clauses appended afterwards keep sor.XLXSBJDMX_JGBBJ and XLXSBJDMX_JGBBJ as
            // they are.
            if(tParam.XLXSBJFL_XSLSBJ=="Y")SQL.Text = SQL.Text.Replace("sor.XLXSBJDMX_JGBBJ", "  case when sor.XLXSBJDMX_LSJGBBJ=0 then sor.XLXSBJDMX_JGBBJ else sor.XLXSBJDMX_LSJGBBJ end ");
            // Mode 1 is the share of the quote amount above the list total. With an amount of
            // 1363, a list price of 12 and a quantity of 100, the rate is 100*(1363-1200)/1363 =
            // 11.96 and the difference is 163. Mode 2 measures the list total against the amount,
            // mode 3 is a plain ratio with no difference, and mode 4 gives the amount's gain over
            // the list total. Each mode yields 0 when its divisor is 0.
            if (sJCLLX.Equals("1"))
            {
                SQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sCPBJJSGS + "=0.0 then 0.0 else RoundFix(100*(" + sCPBJJSGS + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sCPBJJSGS + "),2) end,");
                SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sCPBJJSGS + "-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + tmpXSWS + "), ");
            }
            else if (sJCLLX.Equals("2"))
            {
                SQL.Add("XLXSBJDMX_JGBBJJCL =case when RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + sCPBJJSGS + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-" + sCPBJJSGS + "," + tmpXSWS + "), ");
            }
            else if (sJCLLX.Equals("3"))
            {
                SQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sCPBJJSGS + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sCPBJJSGS + "),2) end,");
                SQL.Add("XLXSBJDMX_JGBBJJCE =0, ");
            }
            else if (sJCLLX.Equals("4"))
            {
                SQL.Add("XLXSBJDMX_JGBBJJCL =case when RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)=0.0 then 0.0 else RoundFix(100*(" + sCPBJJSGS + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sCPBJJSGS + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + tmpXSWS + "), ");
            }
            else
            {
                SQL.Add("XLXSBJDMX_JGBBJJCL=0,");
                SQL.Add("XLXSBJDMX_JGBBJJCE=0,");
            }

            // Material-cost rate: modes 1 and 2 compare the amount with CLCB or BJDHQCLCB totals
            // over the amount, mode 3 divides by the cost total, and mode 4 is the cost-to-amount
            // ratio.
            if (sLJJCLLX.Equals("1"))
            {
                SQL.Add("XLXSBJDMX_CLCBJCL =case when " + sCPBJJSGS + "=0.0 then 0.0 else RoundFix(100*(" + sCPBJJSGS + "-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(" + sCPBJJSGS + "),2) end,");
            }
            else if (sLJJCLLX.Equals("2"))
            {
                SQL.Add("XLXSBJDMX_CLCBJCL =case when " + sCPBJJSGS + "=0.0 then 0.0 else RoundFix(100*(" + sCPBJJSGS + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sCPBJJSGS + "),2) end,");
            }
            else if (sLJJCLLX.Equals("3"))
            {
                SQL.Add("XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sCPBJJSGS + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end,");
            }
            else if (sLJJCLLX.Equals("4"))
            {
                SQL.Add("XLXSBJDMX_CLCBJCL =case when " + sCPBJJSGS + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sCPBJJSGS + "),2) end,");
            }
            else
            {
                SQL.Add("XLXSBJDMX_CLCBJCL=0,");
            }

            // The settlement amount is always refreshed; its rate follows the category mode, with
            // 1 over the amount, 2 over the settlement total and 3 as a ratio.
            SQL.Add("XLXSBJDMX_JSJJE=RoundFix(XLXSBJDMX_JSJG*XLXSBJDMX_BJSL,2),");
            if (tSJJCLLX.Equals("1"))
            {
                SQL.Add("XLXSBJDMX_JSJJCL =case when " + sCPBJJSGS + "=0.0 then 0.0 else RoundFix(100*(" + sCPBJJSGS + "-XLXSBJDMX_JSJG*XLXSBJDMX_BJSL)/(" + sCPBJJSGS + "),2) end,");
            }
            else if (tSJJCLLX.Equals("2"))
            {
                SQL.Add("XLXSBJDMX_JSJJCL =case when XLXSBJDMX_JSJG*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sCPBJJSGS + "-XLXSBJDMX_JSJG*XLXSBJDMX_BJSL)/(XLXSBJDMX_JSJG*XLXSBJDMX_BJSL),2) end,");
            }
            else if (tSJJCLLX.Equals("3"))
            {
                SQL.Add("XLXSBJDMX_JSJJCL =case when " + sCPBJJSGS + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JSJG*XLXSBJDMX_BJSL)/(" + sCPBJJSGS + "),2) end,");
            }
            else
            {
                SQL.Add("XLXSBJDMX_JSJJCL=0,");
            }

            // List-price margin over BJDHQCLCB, as a percent of the list total, and 0 when that
            // total is 0.
            if (sBJLJJCLLX.Equals("1"))
            {
                SQL.Add("XLXSBJDMX_JGBBJLJJCL =case XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ when 0 then 0 else RoundFix((XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ - XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/ (XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * 100,2) end,");
            }
            else
            {
                SQL.Add("XLXSBJDMX_JGBBJLJJCL=0,");
            }

            // Marks the rows as repriced by this path. The CLCBJCLSDBZ assignment must stay last,
            // because every earlier clause ends with a comma.
            SQL.Add("XLXSBJDMX_BJTJCZ='TJYZJS',");
            SQL.Add("XLXSBJDMX_CLCBJCLSDBZ='N'");

            // Every :pBJDID in the source, the ON clause and the exists subqueries takes this one
            // quote ID.
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            // Locked rows keep their stored unit price, so their amount is rebuilt from CPBJ
            // instead of from the formula.
            sCPBJJSGS = "RoundFix(XLXSBJDMX_CPBJ*XLXSBJDMX_BJSL,2)+XLXSBJDMX_TZBJJE";
            SQL.Clear();
            // Second pass: locked rows (BJSDBZ = 'Y') whose unit is Km, M, 千米, 米 or a key of
            // jsxsDict. The formula still refreshes their pre-adjustment price.
            SQL.Add(" merge into XLXSBJDMX sor ");
            SQL.Add(" using (");
            SQL.Add(" select XLXSBJDMX_BJDID,XLXSBJDMX_XH,");
            SQL.Add("   XLXSBJDYZZ0_YZZ01,XLXSBJDYZZ0_YZZ02,XLXSBJDYZZ0_YZZ03,XLXSBJDYZZ0_YZZ04,XLXSBJDYZZ0_YZZ05,     ");
            SQL.Add("   XLXSBJDYZZ0_YZZ06,XLXSBJDYZZ0_YZZ07,XLXSBJDYZZ0_YZZ08,XLXSBJDYZZ0_YZZ09,XLXSBJDYZZ0_YZZ10, ");
            SQL.Add("   XLXSBJDYZZ0_YZZ11,XLXSBJDYZZ0_YZZ12,XLXSBJDYZZ0_YZZ13,XLXSBJDYZZ0_YZZ14,XLXSBJDYZZ0_YZZ15,     ");
            SQL.Add("   XLXSBJDYZZ0_YZZ16,XLXSBJDYZZ0_YZZ17,XLXSBJDYZZ0_YZZ18,XLXSBJDYZZ0_YZZ19,XLXSBJDYZZ0_YZZ20 from XLXSBJDMX ");
            SQL.Add("   left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID = XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH = XLXSBJDMX_XH ");
            SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
            SQL.Add("   and XLXSBJDMX_BJSDBZ='Y'");
            SQL.Add("  and (XLXSBJDMX_JLDW in ('Km','M','千米','米') ");
            foreach(string sJDWKey in jsxsDict.Keys)
            {
                // Doubling single quotes keeps a unit key intact as a SQL literal.
                string sJDW = sJDWKey.Replace("'", "''");
                SQL.Add(string.Format(@" or XLXSBJDMX_JLDW='{0}'",sJDW)); 
            }
            SQL.Add("  ) ");
            if (bYLZD)
            {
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
                if (VBJDID > 0)//视屏查询计算
                {
                    SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ");
                    SQL.ParamByName("pID").Value = VBJDID;
                }
                else
                {
                    if (!sXHList.Trim().Equals(""))
                    {
                        SQL.Add(" and " + XLBJDUtils.GetWhereEqual("XLXSBJDMX_XH", sXHList));
                    }
                }
            }
            if (bYBJ) SQL.Add(" and XLXSBJDMX_JGBBJ<>0.0");
            if (bWG) SQL.Add(" and XLXSBJDMX_WGCPBZ='Y'");
            if (bFWG) SQL.Add(" and XLXSBJDMX_WGCPBZ<>'Y'  ");
            if (!sTLcpList.Equals(""))
                SQL.Add(" and exists(select 1 from XLXHB where XLXHB_XLXHID=UPPER(XLXSBJDMX_XLXHID) and " +
                    CMISproDataBase.GetWhereEqual("XLXHB_DTCLID", sTLcpList) + ") ");
            if (tWHSJCondition != DateTime.MinValue)
            {
                SQL.Add(" and XLXSBJDMX_WHSJ=:pWHSJ");
                SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
            }
            SQL.Add("       ) tar ");
            SQL.Add(" on (  ");
            SQL.Add("       tar.XLXSBJDMX_BJDID = sor.XLXSBJDMX_BJDID  ");
            SQL.Add(" and   tar.XLXSBJDMX_XH = sor.XLXSBJDMX_XH  ");
            SQL.Add(" and   sor.XLXSBJDMX_BJDID=:pBJDID  ");
            SQL.Add(" and   sor.XLXSBJDMX_BJSDBZ='Y'");
            SQL.Add(" and (sor.XLXSBJDMX_JLDW in ('Km','M','千米','米') ");
            foreach (string sJDWKey in jsxsDict.Keys)
            {
                string sJDW = sJDWKey.Replace("'", "''");
                SQL.Add(string.Format(@" or sor.XLXSBJDMX_JLDW='{0}'", sJDW)); 
            }
            SQL.Add("  ) ");
            if (bYLZD)
            {
                SQL.Add(@" and exists( select 1 from XLXSBJYLZD  
                                                left join XLXSBJYLZDMX on XLXSBJYLZD_SQDH=XLXSBJYLZDMX_SQDH
                                                where XLXSBJYLZD_BJDID=:pBJDID and XLXSBJYLZDMX_BJDXH=sor.XLXSBJDMX_XH ) ");
            }
            else
            {
                // Here the lower bound applies only when bYLZD is false, in the ON clause as in
                // the source.
                if (minBJDXH != 0)
                {
                    SQL.Add("and  sor.XLXSBJDMX_XH >= :minBJDXH");
                    SQL.ParamByName("minBJDXH").Value = minBJDXH;
                }
                if (VBJDID > 0)//视屏查询计算
                {
                    SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = sor.XLXSBJDMX_BJDID and V_BJDXH_BJDXH = sor.XLXSBJDMX_XH) ");
                    SQL.ParamByName("pID").Value = VBJDID;
                }
                else
                {
                    if (!sXHList.Equals(""))
                    {
                        SQL.Add("  and " + XLBJDUtils.GetWhereEqual("sor.XLXSBJDMX_XH", sXHList));
                    }
                }
            }

            if (bYBJ) SQL.Add(" and sor.XLXSBJDMX_JGBBJ<>0.0");
            if (bWG) SQL.Add(" and sor.XLXSBJDMX_WGCPBZ='Y'");
            if (bFWG) SQL.Add(" and sor.XLXSBJDMX_WGCPBZ<>'Y'   ");
            if (!sTLcpList.Equals(""))
                SQL.Add(" and exists(select 1 from XLXHB where XLXHB_XLXHID=UPPER(sor.XLXSBJDMX_XLXHID) and " +
                    CMISproDataBase.GetWhereEqual("XLXHB_DTCLID", sTLcpList) + ") ");
            if (tWHSJCondition != DateTime.MinValue)
            {
                SQL.Add(" and XLXSBJDMX_WHSJ=:pWHSJ");
                SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
            }
            SQL.Add("       )  ");
            SQL.Add(" when matched then update set ");
            SQL.Add("XLXSBJDMX_TZQCPBJ=RoundFix(" + sTZQCPBJGS + "," +
                    (BraraRia.N_MISPRO.Utility.CMISproConvert.StrToInt(sCPBJMRXSWS) > tmpXSWS
                        ? BraraRia.N_MISPRO.Utility.CMISproConvert.StrToInt(sCPBJMRXSWS)
                        : tmpXSWS) + "),");
            // CPBJ is not written in this pass; both totals come from the stored unit price.
            SQL.Add(string.Format("XLXSBJDMX_TZQBJJE=RoundFix(XLXSBJDMX_CPBJ*XLXSBJDMX_BJSL,2),"));
            SQL.Add("XLXSBJDMX_BJJE=" + sCPBJJSGS + ",");
            // The formula now appears only in the TZQCPBJ clause, so this swap affects that clause
            // and the ON clause filters.
            if (tParam.XLXSBJFL_XSLSBJ == "Y") SQL.Text = SQL.Text.Replace("sor.XLXSBJDMX_JGBBJ", "  case when sor.XLXSBJDMX_LSJGBBJ=0 then sor.XLXSBJDMX_JGBBJ else sor.XLXSBJDMX_LSJGBBJ end ");
            if (sJCLLX.Equals("1"))
            {
                SQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sCPBJJSGS + "=0.0 then 0.0 else RoundFix(100*(" + sCPBJJSGS + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sCPBJJSGS + "),2) end,");
                SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sCPBJJSGS + "-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + tmpXSWS + "), ");
            }
            else if (sJCLLX.Equals("2"))
            {
                SQL.Add("XLXSBJDMX_JGBBJJCL =case when RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + sCPBJJSGS + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-" + sCPBJJSGS + "," + tmpXSWS + "), ");
            }
            else if (sJCLLX.Equals("3"))
            {
                SQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sCPBJJSGS + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sCPBJJSGS + "),2) end,");
                SQL.Add("XLXSBJDMX_JGBBJJCE =0, ");
            }
            else if (sJCLLX.Equals("4"))
            {
                SQL.Add("XLXSBJDMX_JGBBJJCL =case when RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)=0.0 then 0.0 else RoundFix(100*(" + sCPBJJSGS + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sCPBJJSGS + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + tmpXSWS + "), ");
            }
            else
            {
                SQL.Add("XLXSBJDMX_JGBBJJCL=0,");
                SQL.Add("XLXSBJDMX_JGBBJJCE=0,");
            }

            if (sLJJCLLX.Equals("1"))
            {
                SQL.Add("XLXSBJDMX_CLCBJCL =case when " + sCPBJJSGS + "=0.0 then 0.0 else RoundFix(100*(" + sCPBJJSGS + "-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(" + sCPBJJSGS + "),2) end,");
            }
            else if (sLJJCLLX.Equals("2"))
            {
                SQL.Add("XLXSBJDMX_CLCBJCL =case when " + sCPBJJSGS + "=0.0 then 0.0 else RoundFix(100*(" + sCPBJJSGS + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sCPBJJSGS + "),2) end,");
            }
            else if (sLJJCLLX.Equals("3"))
            {
                SQL.Add("XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sCPBJJSGS + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end,");
            }
            else if (sLJJCLLX.Equals("4"))
            {
                SQL.Add("XLXSBJDMX_CLCBJCL =case when " + sCPBJJSGS + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sCPBJJSGS + "),2) end,");
            }
            else
            {
                SQL.Add("XLXSBJDMX_CLCBJCL=0,");
            }

            SQL.Add("XLXSBJDMX_JSJJE=RoundFix(XLXSBJDMX_JSJG*XLXSBJDMX_BJSL,2),");
            if (tSJJCLLX.Equals("1"))
            {
                SQL.Add("XLXSBJDMX_JSJJCL =case when " + sCPBJJSGS + "=0.0 then 0.0 else RoundFix(100*(" + sCPBJJSGS + "-XLXSBJDMX_JSJG*XLXSBJDMX_BJSL)/(" + sCPBJJSGS + "),2) end,");
            }
            else if (tSJJCLLX.Equals("2"))
            {
                SQL.Add("XLXSBJDMX_JSJJCL =case when XLXSBJDMX_JSJG*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sCPBJJSGS + "-XLXSBJDMX_JSJG*XLXSBJDMX_BJSL)/(XLXSBJDMX_JSJG*XLXSBJDMX_BJSL),2) end,");
            }
            else if (tSJJCLLX.Equals("3"))
            {
                SQL.Add("XLXSBJDMX_JSJJCL =case when " + sCPBJJSGS + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JSJG*XLXSBJDMX_BJSL)/(" + sCPBJJSGS + "),2) end,");
            }
            else
            {
                SQL.Add("XLXSBJDMX_JSJJCL=0,");
            }
            if (sBJLJJCLLX.Equals("1"))
            {
                SQL.Add("XLXSBJDMX_JGBBJLJJCL =case XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ when 0 then 0 else RoundFix((XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ - XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/ (XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * 100,2) end,");
            }
            else
            {
                SQL.Add("XLXSBJDMX_JGBBJLJJCL=0,");
            }

            // This pass sets no BJTJCZ marker, and CLCBJCLSDBZ is again the last, comma-free
            // assignment.
            SQL.Add("XLXSBJDMX_CLCBJCLSDBZ='N'");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            //防止投资前单价为0的情况下发生计算错误.
            SQL.Clear();
            // Derives the adjustment percent of the same locked rows from the two prices: TZQCPBJ
            // 12.5 and CPBJ 13.75 give 100*1.25/12.5 = 10.0. It must run after the second merge,
            // which refreshes TZQCPBJ.
            SQL.Add("update XLXSBJDMX set XLXSBJDMX_TZCPBJ=(case when XLXSBJDMX_TZQCPBJ=0.0 then 0.0 else 100.0*(XLXSBJDMX_CPBJ-XLXSBJDMX_TZQCPBJ)/XLXSBJDMX_TZQCPBJ end)");
            SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");  
            SQL.Add("   and XLXSBJDMX_BJSDBZ='Y'");
            SQL.Add("  and (XLXSBJDMX_JLDW in ('Km','M','千米','米') ");
            foreach (string sJDWKey in jsxsDict.Keys)
            {
                string sJDW = sJDWKey.Replace("'", "''");
                SQL.Add(string.Format(@" or XLXSBJDMX_JLDW='{0}'", sJDW));
            }
            SQL.Add("  ) ");
            if (bYLZD)
            {
                SQL.Add(@" and exists( select 1 from XLXSBJYLZD  
                                                left join XLXSBJYLZDMX on XLXSBJYLZD_SQDH=XLXSBJYLZDMX_SQDH
                                                where XLXSBJYLZD_BJDID=:pBJDID and XLXSBJYLZDMX_BJDXH=XLXSBJDMX_XH ) ");
            }
            else
            {
                // As in the second merge, the lower bound applies only when bYLZD is false.
                if (minBJDXH != 0)
                {
                    SQL.Add("and  XLXSBJDMX_XH >= :minBJDXH");
                    SQL.ParamByName("minBJDXH").Value = minBJDXH;
                }
                if (VBJDID > 0)//视屏查询计算
                {
                    SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = :pID and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ");
                    SQL.ParamByName("pID").Value = VBJDID;
                }
                else
                {
                    if (!sXHList.Trim().Equals(""))
                    {
                        SQL.Add(" and " + XLBJDUtils.GetWhereEqual("XLXSBJDMX_XH", sXHList));
                    }
                }
            }
            if (bYBJ) SQL.Add(" and XLXSBJDMX_JGBBJ<>0.0");
            if (bWG) SQL.Add(" and XLXSBJDMX_WGCPBZ='Y'");
            if (bFWG) SQL.Add(" and XLXSBJDMX_WGCPBZ<>'Y'  ");
            if (!sTLcpList.Equals(""))
                SQL.Add(" and exists(select 1 from XLXHB where XLXHB_XLXHID=UPPER(XLXSBJDMX_XLXHID) and " +
                    CMISproDataBase.GetWhereEqual("XLXHB_DTCLID", sTLcpList) + ") ");
            if (tWHSJCondition != DateTime.MinValue)
            {
                SQL.Add(" and XLXSBJDMX_WHSJ=:pWHSJ");
                SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
            }
            SQL.ParamByName("pBJDID").Value = sBJDID;
            // The three statements run one after another with no shared transaction shown here, so
            // an error in a later one leaves the earlier updates in place.
            dberp.ExecSQL(SQL);
        }
    }
}
