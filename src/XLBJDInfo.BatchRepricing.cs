/*
 * Runs two batch repricing operations over the detail rows of one quote in table XLXSBJDMX, each
 * inside one transaction on the "DBERP" database. BatchUpdateCostRatio sets a new
 * XLXSBJDMX_CLCBJCL rate and rebuilds the line amount from it in one UPDATE. A second UPDATE then
 * rounds the unit price to a decimal step and back-computes the amount and rates.
 * BatchUpdateQuotePrice derives the unit price from XLXSBJDMX_CPBJXJ in a single UPDATE. Both
 * methods reuse one SqlBuilder for their own statements and the XLBJDUtils follow-up calls, and
 * report failure only through sErrorMsg after a rollback.
 */
using System;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Base;
using BraraRia.N_MISPRO;
using BraraRia.N_WORKFLOW;
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL.Pub;
using BraraRia.N_MODEL.Page;
namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {

        #region "批量调价-料价价差率"
        /// <summary>
        /// Builds the new rate as the parameter dCLCBLR plus a base chosen from sCLCBLX and sCZLM,
        /// then turns that rate into a new amount with the sLJJCLLX formula. sJCLLX selects how the
        /// XLXSBJDMX_JGBBJ variance columns are derived. sBJDXHList, VnewID, bWBJ and bFWG narrow
        /// which rows of quote sBJDID are touched; rows with XLXSBJDMX_BJSDBZ = 'Y' are always
        /// skipped.
        /// </summary>
        public static void BatchUpdateCostRatio(string sBJDXHList, int VnewID,string sBJDID, string sBJFLID, double dCLCBLR, string sCLCBLX, string sCZLM, string sJCLLX, string sLJJCLLX, string sZDXJJCLLX, string sJYF, string sYFWLID, string sBJHYF, string sCPBJMRXSWS, int tmpXSWS, string sBJU002, bool bWBJ, bool bFWG, ref string sErrorMsg)
        {
            // The same DB and SQL objects are handed to the XLBJDUtils helpers below, so their
            // writes join this transaction.
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            try
            {
                DB.BeginTrans();
                string sFormula = "0";
                //1更新此XLXSBJDMX_CLCBJCL为pUpdCLCBLRL+XLXSBJDMX_CLCBJCL 
                string sCLCBLRL = "";
                // Base added to dCLCBLR: "GDZ" adds 0.0, so the rate becomes exactly the
                // parameter. "LJ" adds the row's current XLXSBJDMX_CLCBJCL, which increments it.
                // Anything else picks a YZZ column from derived table a: "BJ3" strips "BJ",
                // converts to 3 and yields a.XLXSBJDYZZ0_YZZ03.
                if (sCLCBLX.Equals("GDZ"))
                {
                    sCLCBLRL = "0.0";
                }
                else
                {
                    if (!sCZLM.Equals("LJ"))
                    {
                        sCLCBLRL = string.Format("a.XLXSBJDYZZ0_YZZ{0}", CMISproConvert.StrToInt(sCZLM.Replace("BJ", "")).ToString("00"));
                    }
                    else
                    {
                        sCLCBLRL = "XLXSBJDMX_CLCBJCL";
                    }
                }

                // sFormula is the new total amount. Worked numbers with a total rate of 20 and
                // XLXSBJDMX_BJSL of 10: type 1 with CLCB 80 gives 800/(1-0.2) = 1000. Type 3 with
                // BJDHQCLCB 80 gives 800*1.2 = 960. Type 4 gives 800/0.2 = 4000.
                if (sLJJCLLX.Equals("1"))
                {
                    sFormula = "RoundFix(case WHEN (:pUpdCLCBLRL + " + sCLCBLRL + ") = 100  OR XLXSBJDMX_BJSL=0 THEN 0 else XLXSBJDMX_CLCB*XLXSBJDMX_BJSL/(1-(:pUpdCLCBLRL + " + sCLCBLRL + ")/100.0) END,2)";
                }
                else if (sLJJCLLX.Equals("2"))
                {
                    sFormula = "RoundFix(case WHEN (:pUpdCLCBLRL + " + sCLCBLRL + ") = 100  OR XLXSBJDMX_BJSL=0 THEN 0 else XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL/(1-(:pUpdCLCBLRL + " + sCLCBLRL + ")/100.0) END,2)";
                }
                else if (sLJJCLLX.Equals("3"))
                {
                    sFormula = "RoundFix(case WHEN XLXSBJDMX_BJSL=0 THEN 0 else XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL*(1+(:pUpdCLCBLRL + " + sCLCBLRL + ")/100.0) END,2)";
                }
                else if (sLJJCLLX.Equals("4"))
                {                   
                    // Type 4 divides by the rate itself, so it guards a zero rate instead of a
                    // rate of 100; any other type value makes the amount 0.
                    sFormula = "RoundFix(case WHEN (:pUpdCLCBLRL + " + sCLCBLRL + ") = 0 THEN 0 else XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL/((:pUpdCLCBLRL + " + sCLCBLRL + ")/100.0) END,2)";
                }
                else
                {
                    sFormula = "0";
                }

                // First UPDATE writes the raw amount into XLXSBJDMX_BJJE. It splits off
                // XLXSBJDMX_TZBJJE to get the pre-adjustment total and the per-unit price. Zero
                // quantities are guarded in each division.
                SQL.Add(" update XLXSBJDMX set ");
                SQL.Add(" XLXSBJDMX_CLCBJCL = :pUpdCLCBLRL + " + sCLCBLRL + ",");
                SQL.Add(" XLXSBJDMX_CLCBJCLSDBZ='Y',");
                SQL.Add(" XLXSBJDMX_TZQBJJE=RoundFix(" + sFormula + " - XLXSBJDMX_TZBJJE,2),");
                // Unit price decimals are the larger of sCPBJMRXSWS and tmpXSWS. For example "4"
                // and 2 give RoundFix(...,4).
                SQL.Add(" XLXSBJDMX_CPBJ=case when XLXSBJDMX_BJSL = 0 then 0 else RoundFix((" + sFormula + " - XLXSBJDMX_TZBJJE)/XLXSBJDMX_BJSL," + ((CMISproConvert.StrToInt(sCPBJMRXSWS) > tmpXSWS) ? CMISproConvert.StrToInt(sCPBJMRXSWS) : tmpXSWS) + " ) end, ");
                // Percentage change of the new unit price against XLXSBJDMX_TZQCPBJ, kept to 15
                // decimals; 0 when the old price or quantity is 0.
                SQL.Add(" XLXSBJDMX_TZCPBJ=RoundFix(case when XLXSBJDMX_TZQCPBJ=0 or XLXSBJDMX_BJSL = 0 then 0 else 100*((" + sFormula + " - XLXSBJDMX_TZBJJE)/XLXSBJDMX_BJSL-XLXSBJDMX_TZQCPBJ)/XLXSBJDMX_TZQCPBJ end,15),");
                SQL.Add(" XLXSBJDMX_BJJE=" + sFormula + ",");

                SQL.Add("XLXSBJDMX_BJTJCZ = 'LJJCLTZ',");

                // XLXSBJDMX_BJLY is only written for types 1 to 4; other types leave it as it was.
                if (sLJJCLLX.Equals("1"))
                {
                    SQL.Add("XLXSBJDMX_BJLY = 'JGBHQLJ',");//标价来源为加工表回取得料
                }
                else if (sLJJCLLX.Equals("2") || sLJJCLLX.Equals("3") || sLJJCLLX.Equals("4"))
                {
                    SQL.Add("XLXSBJDMX_BJLY = 'BJDHQLJ',");
                }

                #region 计算加工后,加工差额
                // Variance against XLXSBJDMX_JGBBJ*BJSL. For type 1 with amount 1000, JGBBJ 90 and
                // quantity 10: JGBBJJCL = 100*(1000-900)/1000 = 10 and JGBBJJCE = 100. The last
                // SET item here has no trailing comma because the FROM clause follows.
                if (sJCLLX.Equals("1"))//加工成本
                {
                    SQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sFormula + "=0.0 then 0.0 else RoundFix(100*(" + sFormula + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sFormula + "),2) end,");
                    SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sFormula + "-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + tmpXSWS + ")  ");
                }
                else if (sJCLLX.Equals("2"))//报价定额
                {
                    SQL.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + sFormula + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-" + sFormula + "," + tmpXSWS + ") ");
                }
                else if (sJCLLX.Equals("3"))//0
                {
                    SQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sFormula + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sFormula + "),2) end,");
                    SQL.Add("XLXSBJDMX_JGBBJJCE =0  ");
                }
                else if (sJCLLX.Equals("4"))//料价总价
                {
                    SQL.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sFormula + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sFormula + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + tmpXSWS + ") ");
                }
                else
                {
                    SQL.Add("XLXSBJDMX_JGBBJJCL=0,");
                    SQL.Add("XLXSBJDMX_JGBBJJCE=0 ");
                }
                #endregion


                // UPDATE ... FROM a derived table joins each detail row to its XLXSBJDYZZ0 row, so
                // the a.XLXSBJDYZZ0_YZZnn column picked above can be read. Rows without such a row
                // are not updated by this statement.
                SQL.Add(" from ");
                SQL.Add(" ( ");
                SQL.Add(" SELECT XLXSBJDYZZ0_BJDID,XLXSBJDYZZ0_XH as XH,XLXSBJDYZZ0_YZZ01,XLXSBJDYZZ0_YZZ02,XLXSBJDYZZ0_YZZ03, ");
                SQL.Add(" 	XLXSBJDYZZ0_YZZ04,XLXSBJDYZZ0_YZZ05,XLXSBJDYZZ0_YZZ06,XLXSBJDYZZ0_YZZ07,XLXSBJDYZZ0_YZZ08,XLXSBJDYZZ0_YZZ09,XLXSBJDYZZ0_YZZ10,  ");
                SQL.Add("   XLXSBJDYZZ0_YZZ11,XLXSBJDYZZ0_YZZ12,XLXSBJDYZZ0_YZZ13, ");
                SQL.Add(" 	XLXSBJDYZZ0_YZZ14,XLXSBJDYZZ0_YZZ15,XLXSBJDYZZ0_YZZ16,XLXSBJDYZZ0_YZZ17,XLXSBJDYZZ0_YZZ18,XLXSBJDYZZ0_YZZ19,XLXSBJDYZZ0_YZZ20  ");
                SQL.Add("  FROM XLXSBJDYZZ0");
                SQL.Add("   LEFT JOIN XLXSBJDMX ON XLXSBJDMX_BJDID = XLXSBJDYZZ0_BJDID AND XLXSBJDMX_XH = XLXSBJDYZZ0_XH ");
                SQL.Add("	WHERE 1 = 1   ");
                SQL.Add("   and XLXSBJDMX_BJDID=XLXSBJDYZZ0_BJDID ");
                SQL.Add("   and XLXSBJDMX_XH=XLXSBJDYZZ0_XH ");
                SQL.Add("   and XLXSBJDYZZ0_BJDID=:pBJDID ");
                SQL.Add("   and XLXSBJDMX_BJSDBZ<>'Y'");
                if (bWBJ)
                {
                    SQL.Add("   and XLXSBJDMX_JGBBJ = 0");
                }
                if (bFWG)
                {
                    SQL.Add("   and isnull(XLXSBJDMX_WGCPBZ,'N') = 'N'");
                }
                SQL.Add(" ) a ");
                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID  ");
                SQL.Add(" and a.XH=XLXSBJDMX_XH ");
                // An empty list adds no sequence restriction, so every eligible row of the quote
                // is processed.
                if (!sBJDXHList.Equals(""))
                    SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));

                // A positive VnewID keeps only sequence numbers listed in V_BJDXH under that ID;
                // the integer is spliced into the text rather than bound.
                if (VnewID > 0)
                {
                    SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = " + VnewID.ToString().Trim() + " and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ");
                }

                SQL.Add("   and XLXSBJDMX_BJSDBZ<>'Y'");
                if (bWBJ)
                {
                    SQL.Add("   and XLXSBJDMX_JGBBJ = 0");
                }
                if (bFWG)
                {
                    SQL.Add("   and isnull(XLXSBJDMX_WGCPBZ,'N') = 'N'");
                }

                // Parameters are bound after the full statement text exists, because ParamByName
                // looks up names already in the SQL.
                SQL.ParamByName("pUpdCLCBLRL").Value = dCLCBLR;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                DB.ExecSQL(SQL);

                //2更新标价,标价调整税前
                string sSXS = Math.Pow(10, -1 * CMISproConvert.StrToFloat(sCPBJMRXSWS)).ToString("F9");
                // Amount rebuilt from the stepped price: a price of 12.3456 becomes
                // RoundFix(1234.56,0)*0.01 = 12.35. With quantity 10 that gives 123.50, plus
                // XLXSBJDMX_TZBJJE.
                string sBJZBanExp = string.Format("(RoundFix(RoundFix(XLXSBJDMX_CPBJ/{0},0)*{0}*XLXSBJDMX_BJSL,2)+XLXSBJDMX_TZBJJE)", sSXS);
                SQL.Clear();
                // Second UPDATE reads the values left by the first one. SET expressions see the
                // row's pre-update values, so the rounding is repeated inline rather than reading
                // the new XLXSBJDMX_CPBJ.
                SQL.Add(" update XLXSBJDMX set ");
                SQL.Add(string.Format(" XLXSBJDMX_CPBJ=RoundFix(XLXSBJDMX_CPBJ/{0},0)*{0},", sSXS));
                SQL.Add(string.Format(" XLXSBJDMX_TZCPBJ=case when XLXSBJDMX_TZQCPBJ=0 then 0 else 100*RoundFix((RoundFix(XLXSBJDMX_CPBJ/{0},0)*{0}-XLXSBJDMX_TZQCPBJ)/XLXSBJDMX_TZQCPBJ,15) end,", sSXS));
                SQL.Add(string.Format(" XLXSBJDMX_TZQBJJE=RoundFix(RoundFix(XLXSBJDMX_CPBJ/{0},0)*{0}*XLXSBJDMX_BJSL,2),", sSXS));

                // Clears the two values that BatchUpdateQuotePrice stores, since this price no
                // longer comes from the ceiling.
                SQL.Add(" XLXSBJDMX_BJXJKD = 0, XLXSBJDMX_BJXJJJ = 0, ");
                SQL.Add(" XLXSBJDMX_BJJE=" + sBJZBanExp + ",");

                SQL.Add("XLXSBJDMX_BJTJCZ = 'LJJCLTZ',");

                if (sLJJCLLX.Equals("1"))
                {
                    SQL.Add("XLXSBJDMX_BJLY = 'JGBHQLJ',");//标价来源为加工表回取得料
                }
                else if (sLJJCLLX.Equals("2") || sLJJCLLX.Equals("3") || sLJJCLLX.Equals("4"))
                {
                    SQL.Add("XLXSBJDMX_BJLY = 'BJDHQLJ',");
                }

                #region 计算加工后,加工差额
                // Same variance branches as above, but on the rounded amount, and each ends with a
                // comma because XLXSBJDMX_CLCBJCL is appended after them.
                if (sJCLLX.Equals("1"))//加工成本
                {
                    SQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sBJZBanExp + "=0.0 then 0.0 else RoundFix(100*(" + sBJZBanExp + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sBJZBanExp + "),2) end,");
                    SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sBJZBanExp + "-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + tmpXSWS + "), ");
                }
                else if (sJCLLX.Equals("2"))//报价定额
                {
                    SQL.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + sBJZBanExp + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-" + sBJZBanExp + "," + tmpXSWS + "), ");
                }
                else if (sJCLLX.Equals("3"))//0
                {
                    SQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sBJZBanExp + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sBJZBanExp + "),2) end,");
                    SQL.Add("XLXSBJDMX_JGBBJJCE =0, ");
                }
                else if (sJCLLX.Equals("4"))//料价总价
                {
                    SQL.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sBJZBanExp + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    SQL.Add("XLXSBJDMX_JGBBJJCE =RoundFix(" + sBJZBanExp + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)," + tmpXSWS + "), ");
                }
                else
                {
                    SQL.Add("XLXSBJDMX_JGBBJJCL=0,");
                    SQL.Add("XLXSBJDMX_JGBBJJCE=0,");
                }
                #endregion

                //根据价差率反算(标准成本一单价等于价差率)
                if (sLJJCLLX.Equals("1"))//【报价】=加工成本/(1-加工料价价差率/100)
                {
                    // Rate back-computed from the rounded amount, so the stored rate matches the
                    // final price. If rounding moves 1000 to 1002 with CLCB 80 and quantity 10,
                    // the rate is 100*(1002-800)/1002 = 20.16.
                    SQL.Add("XLXSBJDMX_CLCBJCL =case when " + sBJZBanExp + "=0.0 then 0.0 else RoundFix(100*(" + sBJZBanExp + "-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(" + sBJZBanExp + "),2) end");
                }
                else if (sLJJCLLX.Equals("2"))//【报价】= 报价定额/（1-加工料价价差率/100)
                {
                    SQL.Add("XLXSBJDMX_CLCBJCL =case when " + sBJZBanExp + "=0.0 then 0.0 else RoundFix(100*(" + sBJZBanExp + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sBJZBanExp + "),2) end");
                }
                else if (sLJJCLLX.Equals("3"))//【报价】=临时料价×（1+加工料价价差率／100）
                {
                    // Type 3 divides by the material amount rather than the quote amount,
                    // inverting its multiplicative formula: 100*(960-800)/800 = 20.
                    SQL.Add("XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sBJZBanExp + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end");
                }
                else if (sLJJCLLX.Equals("4"))//【报价】= 加工料价金额*100/加工料价价差率(百分比)
                {
                    // Type 4 inverts its division: 100*800/4000 = 20.
                    SQL.Add("XLXSBJDMX_CLCBJCL =case when " + sBJZBanExp + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sBJZBanExp + "),2) end");
                }
                else
                {
                    // Unknown types reset the rate to 0, matching the zero amount the first UPDATE
                    // gave them.
                    SQL.Add("XLXSBJDMX_CLCBJCL=0");
                }

                // No derived table here, so this statement filters only on the detail table's own
                // columns.
                SQL.Add(" from XLXSBJDMX");
                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID  ");
                if (!sBJDXHList.Equals(""))
                    SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));

                if (VnewID > 0)
                {
                    SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = " + VnewID.ToString().Trim() + " and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ");
                }

                SQL.Add("   and XLXSBJDMX_BJSDBZ<>'Y'");

                if (bWBJ)
                {
                    SQL.Add("   and XLXSBJDMX_JGBBJ = 0");
                }
                if (bFWG)
                {
                    SQL.Add("   and isnull(XLXSBJDMX_WGCPBZ,'N') = 'N'");
                }

                // Only pBJDID is bound; pUpdCLCBLRL does not appear in this statement.
                SQL.ParamByName("pBJDID").Value = sBJDID;
                DB.ExecSQL(SQL);

                // Follow-up recalculations run in this order inside the transaction, reusing DB
                // and SQL. The quote-level update comes last, after the detail rows are final.
                XLBJDUtils.UpdateSpecifiedPrices(DB, SQL, sBJDID, sBJFLID, sBJU002, sBJDXHList, 1, false, bWBJ, false, bFWG, "");
                XLBJDUtils.UpdateJSJGS(DB, SQL, sBJDID, sBJFLID, sBJU002, sBJDXHList, 1, false, bWBJ, false, bFWG, "");

                XLBJDUtils.UpdateXLXSBJD(DB, SQL, sBJDID, sJCLLX, sLJJCLLX, sZDXJJCLLX, sJYF, "", "", sYFWLID, sBJHYF);

                // Commit happens only after both UPDATEs and all three helper calls succeed.
                DB.CommitTrans();
            }
            catch (Exception e)
            {
                // The exception is not rethrown; the caller must check sErrorMsg, which is left
                // unchanged on success.
                sErrorMsg = "批量调价-料价价差率出现错误，请联系系统管理员！" + e.Message;
                DB.RollbackTrans();
            }
        }

        #endregion

        #region "批量调价-报价限价"
        /// <summary>
        /// Sets each eligible row's unit price to XLXSBJDMX_CPBJXJ reduced by dKDYZ percent and
        /// then increased by dJJYZ. With a ceiling of 100, dKDYZ 5 and dJJYZ 2 that is 100*0.95+2 =
        /// 97. With quantity 10 and TZBJJE 3 the amount is 973.
        /// </summary>
        public static void BatchUpdateQuotePrice(string sBJDXHList, int VnewID, string sBJDID, string sBJFLID, string sJCLLX, string sLJJCLLX, string sZDXJJCLLX, string sJYF, string sYFWLID, string sBJHYF, string sCPBJBLXSWS, string sBJU002, string sJTZBJXJWF, double dKDYZ, double dJJYZ, ref string sErrorMsg)
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DB);
            try
            {
                DB.BeginTrans();
                // Normalised to integer text because it is spliced into RoundFix as the decimal
                // count.
                sCPBJBLXSWS = CMISproConvert.StrToInt(sCPBJBLXSWS).ToString();
                string sFormula = "";
                string sCPBJXJ = "";
                sCPBJXJ = "(XLXSBJDMX_CPBJXJ*(1-:pKDYZ/100.0)+:pJJYZ)";//品牌报价限价*(1-(现品牌联动品牌跌幅/100))+联动跌幅价

                // Final amount: quantity times the rounded unit price plus XLXSBJDMX_TZBJJE,
                // rounded to 2 decimals.
                sFormula = string.Format("RoundFix(XLXSBJDMX_BJSL*RoundFix({1},{0})+XLXSBJDMX_TZBJJE,2)", sCPBJBLXSWS, sCPBJXJ);//最终标价

                SQL.Clear();
                SQL.Add("update XLXSBJDMX set ");
                // Stores the two parameters on the row; BatchUpdateCostRatio sets both back to 0.
                SQL.Add("     XLXSBJDMX_BJXJKD=:pKDYZ,XLXSBJDMX_BJXJJJ=:pJJYZ,    ");
                // The price expression is repeated in each SET item because SET expressions read
                // the old XLXSBJDMX_CPBJ, not the value assigned here.
                SQL.Add(string.Format("XLXSBJDMX_CPBJ=RoundFix(" + sCPBJXJ + ",{0}),", sCPBJBLXSWS));
                SQL.Add(string.Format("XLXSBJDMX_TZCPBJ=RoundFix(case when XLXSBJDMX_TZQCPBJ=0 then 0 else 100*(RoundFix(" + sCPBJXJ + ",{0})-XLXSBJDMX_TZQCPBJ)/XLXSBJDMX_TZQCPBJ end,15),", sCPBJBLXSWS));
                SQL.Add(string.Format("XLXSBJDMX_TZQBJJE=RoundFix(XLXSBJDMX_BJSL*RoundFix(" + sCPBJXJ + ",{0}),2),", sCPBJBLXSWS));
                SQL.Add("XLXSBJDMX_BJJE=" + sFormula + ",");

                #region 计算加工后,加工差额
                if (sJCLLX.Equals("1"))//加工成本
                {
                    SQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sFormula + "=0.0 then 0.0 else RoundFix(100*(" + sFormula + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sFormula + "),2) end,");
                    // Unlike BatchUpdateCostRatio, the difference is rounded to the unit price
                    // decimals sCPBJBLXSWS.
                    SQL.Add(string.Format("XLXSBJDMX_JGBBJJCE =RoundFix(" + sFormula + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2),{0}), ", sCPBJBLXSWS));
                }
                else if (sJCLLX.Equals("2"))//报价定额
                {
                    SQL.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + sFormula + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    SQL.Add(string.Format("XLXSBJDMX_JGBBJJCE =RoundFix(RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-" + sFormula + ",{0}), ", sCPBJBLXSWS));
                }
                else if (sJCLLX.Equals("3"))//0
                {
                    SQL.Add("XLXSBJDMX_JGBBJJCL =case when " + sFormula + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sFormula + "),2) end,");
                    SQL.Add("XLXSBJDMX_JGBBJJCE =0, ");
                }
                else if (sJCLLX.Equals("4"))//料价总价
                {
                    SQL.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sFormula + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                    SQL.Add(string.Format("XLXSBJDMX_JGBBJJCE =RoundFix(" + sFormula + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2),{0}), ", sCPBJBLXSWS));
                }
                else
                {
                    SQL.Add("XLXSBJDMX_JGBBJJCL=0,");
                    SQL.Add("XLXSBJDMX_JGBBJJCE=0,");
                }
                #endregion

                //根据价差率反算(标准成本一单价等于价差率)
                if (sLJJCLLX.Equals("1"))//【报价】=加工成本/(1-加工料价价差率/100)
                {
                    // Same back-computation as in BatchUpdateCostRatio, using the ceiling-based
                    // amount.
                    SQL.Add("XLXSBJDMX_CLCBJCL =case when " + sFormula + "=0.0 then 0.0 else RoundFix(100*(" + sFormula + "-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(" + sFormula + "),2) end,");
                }
                else if (sLJJCLLX.Equals("2"))//【报价】= 报价定额/（1-加工料价价差率/100)
                {
                    SQL.Add("XLXSBJDMX_CLCBJCL =case when " + sFormula + "=0.0 then 0.0 else RoundFix(100*(" + sFormula + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sFormula + "),2) end,");
                }
                else if (sLJJCLLX.Equals("3"))//【报价】=临时料价×（1+加工料价价差率／100）
                {
                    SQL.Add("XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sFormula + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end,");
                }
                else if (sLJJCLLX.Equals("4"))//【报价】= 加工料价金额*100/加工料价价差率(百分比)
                {
                    SQL.Add("XLXSBJDMX_CLCBJCL =case when " + sFormula + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sFormula + "),2) end,");
                }
                else
                {
                    SQL.Add("XLXSBJDMX_CLCBJCL=0,");
                }
                // Marks the adjustment type and sets the rate lock flag to 'N', the opposite of
                // the 'Y' written by BatchUpdateCostRatio; XLXSBJDMX_BJLY is not touched.
                SQL.Add("XLXSBJDMX_BJTJCZ = 'BJXJ',");
                SQL.Add("XLXSBJDMX_CLCBJCLSDBZ='N'");

                // Plain single-table UPDATE, so no XLXSBJDYZZ0 row is needed.
                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
                if (!sBJDXHList.Trim().Equals(""))
                    SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));

                if (VnewID > 0)
                {
                    SQL.Add(" and exists(select 1 from V_BJDXH where V_BJDXH_ID = " + VnewID.ToString().Trim() + " and V_BJDXH_BJDID = XLXSBJDMX_BJDID and V_BJDXH_BJDXH = XLXSBJDMX_XH) ");
                }

                SQL.Add("   and XLXSBJDMX_BJSDBZ<>'Y'");
                // With "Y", only rows whose current unit price exceeds the ceiling are repriced.
                if (sJTZBJXJWF.Equals("Y"))
                    SQL.Add("   and (XLXSBJDMX_CPBJXJ - XLXSBJDMX_CPBJ)<0 ");
                SQL.ParamByName("pKDYZ").Value = dKDYZ;
                SQL.ParamByName("pJJYZ").Value = dJJYZ;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                DB.ExecSQL(SQL);

                // Unlike BatchUpdateCostRatio, the flag arguments are fixed here: false where that
                // method passes bWBJ and true where it passes bFWG.
                XLBJDUtils.UpdateSpecifiedPrices(DB, SQL, sBJDID, sBJFLID, sBJU002, sBJDXHList, 1, false, false, false, true, "");
                XLBJDUtils.UpdateJSJGS(DB, SQL, sBJDID, sBJFLID, sBJU002, sBJDXHList, 1, false, false, false, true, ""); //msg：计算价格系数生效
                XLBJDUtils.UpdateXLXSBJD(DB, SQL, sBJDID, sJCLLX, sLJJCLLX, sZDXJJCLLX, sJYF, "", "", sYFWLID, sBJHYF);

                DB.CommitTrans();
            }
            catch (Exception e)
            {
                // Appends the whole exception via its ToString rather than e.Message, so the type
                // name is included as well as the message.
                sErrorMsg = "批量调价-报价限价出现错误，请联系系统管理员！" + e;
                DB.RollbackTrans();
            }
        }
        #endregion
    }
}
