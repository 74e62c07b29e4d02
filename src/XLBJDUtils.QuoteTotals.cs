/*
 * Recomputes a quote's header figures from its detail lines and provides static lookup and text
 * helpers for the same partial class. UpdateXLXSBJD reads the category switches and sums XLXSBJDMX
 * in one SQL query. It then derives a profit rate and three percentage adjustments, optionally
 * adds a wholesale amount and freight, writes the results to the XLXSBJD row and finally calls
 * UpdateXLXSBJDJCXJ4. The caller's SqlBuilder is cleared and reused for every statement, so
 * anything it held before is lost. The other helpers each open the DBERP database themselves, run
 * one parameterized query, and return the first row's value, a dictionary or a DataSet. Some
 * instead normalize import text such as spec IDs, voltage codes, lookup values and Excel sheets.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        /// <summary>
        /// 更新报价单的各个合计金额
        /// </summary>
        /// <param name="dberp">数据库连接</param>
        /// <param name="SQL">传入的SQL</param>
        /// <param name="sBJDID">报价单内码</param>
        /// <param name="sJCLLX">净材料类型  1、含材料费的主材费决定  2、签定生产数量的主材费决定</param>
        /// <param name="sLJJCLLX">零基价材料类型 1、含材料费的主材费决定  2、签定生产数量的主材费决定 3、净材料总额大于主材费 4、零基价等于除优惠部分的类别(油漆的形式)</param>
        /// <param name="sZDXJJCLLX">最低限价材料类型   1、零基价种的不含材料费决定  2、最低限价种的使用材料费决定 3、最低限价种的材料费决定 4、净材料总额大于主材费 5、最低限价中的材料费之和 </param>
        /// <param name="sJYF">计运费</param>
        /// <param name="sYSJDID">运输路线</param>
        /// <param name="sGYSID">供应商</param>
        /// <param name="sYFWLID">运费物料</param>
        /// <param name="sBJHYF">报价含运费</param>
        public static void UpdateXLXSBJD(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sJCLLX, string sLJJCLLX, string sZDXJJCLLX, string sJYF, string sYSJDID, string sGYSID, string sYFWLID, string sBJHYF)
        {
            // Full-quote sums taken from the detail aggregate; each stays 0 when the query yields
            // nothing, and dZJE is swapped out and later restored through dZJE_Temp.
            double dZJE = 0;
            double dLRE = 0;
            double dLRL = 0;
            double dZZL = 0;
            double dCPJE = 0;
            double dLJJCLCLTZ = 0;
            double dJGBBJLJJCLJCLTZ = 0;
            double dZDXJJCLCLTZ = 0;
            double dCLCB = 0;
            double dBJDCLCB = 0;
            double dZDXJ = 0;
            double dLJF0ZJE = 0;
            double dPJZJE = 0;
            // The ...QDN twins hold the same sums restricted to lines whose XLXSBJDMX_CLZL is
            // nonzero; they are filled only when at least one category switch is "Y".
            double dZJEQDN = 0;
            double dLREQDN = 0;
            double dCPJEQDN = 0;
            double dCLCBQDN = 0;
            double dBJDCLCBQDN = 0;
            double dZDXJQDN = 0;
            double dLJF0ZJEQDN = 0;

            // Category switches read from XLXSBJFL; they stay empty when the quote has no matching
            // category row, which disables every "Y" branch and the sBJLJLLX == "1" branch below.
            string sBJLJLLX = "";
            string sQDBJRQD = "";
            string sLJJBJRQD = "";
            string sZDXJBJRQD = "";
            // Clearing first matters because the builder comes from the caller and may still hold
            // an earlier statement.
            SQL.Clear();
            SQL.Add(" select XLXSBJFL_BJLJJCLLX,XLXSBJFL_BJJCLBJRQDWCP,XLXSBJFL_LJJCLBJRQDWCP,XLXSBJFL_ZDXJJCLBJRQDWCP ");
            SQL.Add(" FROM XLXSBJFL LEFT JOIN XLXSBJD ON XLXSBJD_BJFLID = XLXSBJFL_BJFLID WHERE XLXSBJD_BJDID = :pBJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet dsBJLJLLX = dberp.OpenDataSet(SQL);
            if (dsBJLJLLX.Tables[0].Rows.Count > 0)
            {
                sBJLJLLX = dsBJLJLLX.Tables[0].Rows[0]["XLXSBJFL_BJLJJCLLX"].ToString().Trim();
                sQDBJRQD = dsBJLJLLX.Tables[0].Rows[0]["XLXSBJFL_BJJCLBJRQDWCP"].ToString().Trim();
                sLJJBJRQD = dsBJLJLLX.Tables[0].Rows[0]["XLXSBJFL_LJJCLBJRQDWCP"].ToString().Trim();
                sZDXJBJRQD = dsBJLJLLX.Tables[0].Rows[0]["XLXSBJFL_ZDXJJCLBJRQDWCP"].ToString().Trim();
            }
            SQL.Clear();
            // An aggregate without GROUP BY returns one row even for a quote with no lines; its
            // sums are then NULL, which reach StrToFloat as empty text with 0 as the second
            // argument.
            SQL.Add("select sum(XLXSBJDMX_BJJE) as ZJE,sum(XLXSBJDMX_JGBBJJCE) as LRE,sum(XLXSBJDMX_PJJE) as PJZJE,");
            SQL.Add("       sum(XLXSBJDMX_CLZL) as ZZL,sum(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL) as CPJE,");
            SQL.Add("       sum(XLXSBJDMX_CLCB*XLXSBJDMX_BJSL) as CLCB,sum(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL) as BJDCLCB,");
            SQL.Add("       sum(XLXSBJDMX_ZDXJ*XLXSBJDMX_BJSL) as ZDXJ ");
            // LJF0ZJE sums line amounts but skips lines with zero cost, and sLJJCLLX picks which
            // cost column is tested: XLXSBJDMX_CLCB for type "1", XLXSBJDMX_BJDHQCLCB for any
            // other value.
            if (sLJJCLLX.Equals("1")) SQL.Add(" ,sum(case when XLXSBJDMX_CLCB = 0 then 0 else XLXSBJDMX_BJJE end) as LJF0ZJE ");
            else SQL.Add(" ,sum(case when XLXSBJDMX_BJDHQCLCB = 0 then 0 else XLXSBJDMX_BJJE end) as LJF0ZJE ");

            #region 全底价计算添加的sql语句
            // The QDN columns are added only when some switch needs them; the CASE factor drops
            // any line whose XLXSBJDMX_CLZL is 0. For example, lines of 600 and 400 where the
            // second has zero CLZL give ZJE 1000 but ZJEQDN 600.
            if (sQDBJRQD.Equals("Y") || sLJJBJRQD.Equals("Y") || sZDXJBJRQD.Equals("Y"))
            {
                SQL.Add("       ,sum(case when XLXSBJDMX_CLZL = 0 then 0 else 1 end * XLXSBJDMX_BJJE ) as ZJEQDN ");
                SQL.Add("       ,sum(case when XLXSBJDMX_CLZL = 0 then 0 else 1 end * XLXSBJDMX_JGBBJJCE ) as LREQDN ");
                SQL.Add("       ,sum(case when XLXSBJDMX_CLZL = 0 then 0 else 1 end * XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL ) as CPJEQDN ");
                SQL.Add("       ,sum(case when XLXSBJDMX_CLZL = 0 then 0 else 1 end * XLXSBJDMX_CLCB*XLXSBJDMX_BJSL ) as CLCBQDN ");
                SQL.Add("       ,sum(case when XLXSBJDMX_CLZL = 0 then 0 else 1 end * XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL ) as BJDCLCBQDN ");
                SQL.Add("       ,sum(case when XLXSBJDMX_CLZL = 0 then 0 else 1 end * XLXSBJDMX_ZDXJ*XLXSBJDMX_BJSL ) as ZDXJQDN ");
                if (sLJJCLLX.Equals("1")) SQL.Add("       ,sum(case when XLXSBJDMX_CLZL = 0 then 0 else 1 end * case when XLXSBJDMX_CLCB = 0 then 0 else XLXSBJDMX_BJJE end ) as LJF0ZJEQDN ");
                else SQL.Add("       ,sum(case when XLXSBJDMX_CLZL = 0 then 0 else 1 end * case when XLXSBJDMX_BJDHQCLCB = 0 then 0 else XLXSBJDMX_BJJE end ) as LJF0ZJEQDN ");
            }
            #endregion


            SQL.Add(" from XLXSBJDMX");
            SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
            // The parameter is set again because Clear reset the builder.
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet dsCLQD = dberp.OpenDataSet(SQL);
            if (dsCLQD.Tables[0].Rows.Count > 0)
            {
                dZJE = CMISproConvert.StrToFloat(dsCLQD.Tables[0].Rows[0]["ZJE"].ToString(), 0);
                dLRE = CMISproConvert.StrToFloat(dsCLQD.Tables[0].Rows[0]["LRE"].ToString(), 0);
                dZZL = CMISproConvert.StrToFloat(dsCLQD.Tables[0].Rows[0]["ZZL"].ToString(), 0);
                dCPJE = CMISproConvert.StrToFloat(dsCLQD.Tables[0].Rows[0]["CPJE"].ToString(), 0);
                dCLCB = CMISproConvert.StrToFloat(dsCLQD.Tables[0].Rows[0]["CLCB"].ToString(), 0);
                dBJDCLCB = CMISproConvert.StrToFloat(dsCLQD.Tables[0].Rows[0]["BJDCLCB"].ToString(), 0);
                dZDXJ = CMISproConvert.StrToFloat(dsCLQD.Tables[0].Rows[0]["ZDXJ"].ToString(), 0);
                dLJF0ZJE = CMISproConvert.StrToFloat(dsCLQD.Tables[0].Rows[0]["LJF0ZJE"].ToString(), 0);
                dPJZJE = CMISproConvert.StrToFloat(dsCLQD.Tables[0].Rows[0]["PJZJE"].ToString(), 0);
                // This uses the same condition as the SELECT branch; reading the QDN columns
                // without it would throw, since they are absent from the result.
                if (sQDBJRQD.Equals("Y") || sLJJBJRQD.Equals("Y") || sZDXJBJRQD.Equals("Y"))
                {
                    dZJEQDN = CMISproConvert.StrToFloat(dsCLQD.Tables[0].Rows[0]["ZJEQDN"].ToString(), 0);
                    dLREQDN = CMISproConvert.StrToFloat(dsCLQD.Tables[0].Rows[0]["LREQDN"].ToString(), 0);
                    dCPJEQDN = CMISproConvert.StrToFloat(dsCLQD.Tables[0].Rows[0]["CPJEQDN"].ToString(), 0);
                    dCLCBQDN = CMISproConvert.StrToFloat(dsCLQD.Tables[0].Rows[0]["CLCBQDN"].ToString(), 0);
                    dBJDCLCBQDN = CMISproConvert.StrToFloat(dsCLQD.Tables[0].Rows[0]["BJDCLCBQDN"].ToString(), 0);
                    dZDXJQDN = CMISproConvert.StrToFloat(dsCLQD.Tables[0].Rows[0]["ZDXJQDN"].ToString(), 0);
                    dLJF0ZJEQDN = CMISproConvert.StrToFloat(dsCLQD.Tables[0].Rows[0]["LJF0ZJEQDN"].ToString(), 0);
                }
            }

            // Keeps the full-quote total, because dZJE is overwritten with the QDN figure for the
            // profit-rate and minimum-price steps and is restored before it is stored.
            double dZJE_Temp = dZJE;

            // With the QD switch on, the profit rate covers only nonzero-weight lines, and dCPJE
            // stays switched for the later steps too.
            if (sQDBJRQD.Equals("Y"))
            {
                dZJE = dZJEQDN;
                dLRE = dLREQDN;
                dCPJE = dCPJEQDN;
            }

            // Profit rate in percent, passed through RoundX with 2. Each type guards its divisor
            // so that zero totals give 0, and any type other than "1" to "4" leaves it at 0.
            // Example for type "1": LRE 150 over ZJE 1000 gives 15.
            if (sJCLLX.Equals("1")) 
            {
                if (dZJE == 0)
                    dLRL = 0;
                else
                    dLRL = NumberUtils.RoundX(dLRE / dZJE * 100, 2);
            }
            else if (sJCLLX.Equals("2")) 
            {
                if (dCPJE == 0)
                    dLRL = 0;
                else
                    dLRL = NumberUtils.RoundX((dLRE / dCPJE) * 100, 2);
            }
            else if (sJCLLX.Equals("3")) 
            {
                // Type "3" measures dCPJE against dZJE rather than the margin, e.g. 900 over 1000
                // gives 90.
                if (dZJE == 0)
                    dLRL = 0;
                 else
                    dLRL = NumberUtils.RoundX((dCPJE / dZJE) * 100, 2);
            }
            else if (sJCLLX.Equals("4")) 
            {
                // Type "4" uses the same formula as type "2".
                if (dCPJE == 0)
                    dLRL = 0;
                else
                    dLRL = NumberUtils.RoundX((dLRE / dCPJE) * 100, 2);
            }

            #region 调整优惠部分是否加入零基价计算
            // With the LJJ switch on, the zero-base adjustment uses the nonzero-weight sums
            // instead of the full ones.
            if (sLJJBJRQD.Equals("Y"))
            {
                dLJF0ZJE = dLJF0ZJEQDN;
                dCLCB = dCLCBQDN;
                dBJDCLCB = dBJDCLCBQDN;
            }

            // Types "1" and "2" give 100 minus the cost share of LJF0ZJE, type "3" gives the
            // markup of LJF0ZJE over BJDCLCB, and type "4" gives the bare share; unknown types
            // leave 0. Type "1" with CLCB 600 and LJF0ZJE 800 gives 100 - 75 = 25; type "3" with
            // LJF0ZJE 900 and BJDCLCB 750 gives 120 - 100 = 20.
            if (sLJJCLLX.Equals("1"))
            {
                if (dLJF0ZJE == 0)
                    dLJJCLCLTZ = 0;
                else
                    dLJJCLCLTZ = 100 - NumberUtils.RoundX(dCLCB / dLJF0ZJE * 100, 2);
            }
            else if (sLJJCLLX.Equals("2"))
            {
                if (dLJF0ZJE == 0)
                    dLJJCLCLTZ = 0;
                else
                    dLJJCLCLTZ = 100 - NumberUtils.RoundX(dBJDCLCB / dLJF0ZJE * 100, 2);
            }
            else if (sLJJCLLX.Equals("3"))
            {
                if (dBJDCLCB == 0)
                    dLJJCLCLTZ = 0;
                else
                    dLJJCLCLTZ = NumberUtils.RoundX(dLJF0ZJE / dBJDCLCB * 100, 2) - 100;
            }
            else if (sLJJCLLX.Equals("4"))
            {
                if (dLJF0ZJE == 0)
                    dLJJCLCLTZ = 0;
                else
                    dLJJCLCLTZ = NumberUtils.RoundX(dBJDCLCB / dLJF0ZJE * 100, 2);
            }
            #endregion

            #region 设置基础值
            // This swap runs after the profit rate, so with only the LJJ switch on, the profit
            // rate used the full dCPJE while the JGBBJLJJCL figure below uses the nonzero-weight
            // one.
            if (sQDBJRQD.Equals("Y") || sLJJBJRQD.Equals("Y"))
            {
                dCPJE = dCPJEQDN;
                dBJDCLCB = dBJDCLCBQDN;
            }
            #endregion

            // Only category type "1" computes this margin share; otherwise 0 is stored. Example:
            // CPJE 1000 and BJDCLCB 700 give 30.
            if (sBJLJLLX.Equals("1")) 
            {
                if (dCPJE == 0)
                    dJGBBJLJJCLJCLTZ = 0;
                else
                    dJGBBJLJJCLJCLTZ = NumberUtils.RoundX((dCPJE - dBJDCLCB) / dCPJE * 100, 2);
            }

            // Session option BJU054 under 100860000, converted to int, is passed to RoundX for the
            // minimum-price figures in place of the fixed 2 used above.
            CMISproSession session = CMISproSessionManager.GetCurrentSession();
            int iCLQDL = CMISproConvert.StrToInt(session.GetOption(100860000, "BJU054"));

            #region 最低限价是否经过全底价调整
            // When the QD switch was on but this one is off, dZJE still holds ZJEQDN from the
            // earlier swap, so the minimum-price ratios use that value.
            if (sZDXJBJRQD.Equals("Y"))
            {
                dZDXJ = dZDXJQDN;
                dZJE = dZJEQDN;
                dBJDCLCB = dBJDCLCBQDN;
            }

            // Type "1" gives 100 minus the minimum-price share of ZJE, "2" the markup of ZJE over
            // ZDXJ, "3" the bare share, "4" 100 minus the cost share of ZDXJ, and "5" ZDXJ over
            // dCPJE times DealCoefficient; each guards its divisor. Type "1" with ZDXJ 850 and ZJE
            // 1000 gives 100 - 85 = 15.
            if (sZDXJJCLLX.Equals("1"))
            {
                if (dZJE == 0)
                    dZDXJJCLCLTZ = 0;
                else
                    dZDXJJCLCLTZ = 100 - NumberUtils.RoundX(dZDXJ / dZJE * 100, iCLQDL);
            }
            else if (sZDXJJCLLX.Equals("2"))
            {
                if (dZDXJ == 0)
                    dZDXJJCLCLTZ = 0;
                else
                    dZDXJJCLCLTZ = NumberUtils.RoundX(dZJE / dZDXJ * 100, iCLQDL) - 100;
            }
            else if (sZDXJJCLLX.Equals("3"))
            {
                if (dZJE == 0)
                    dZDXJJCLCLTZ = 0;
                else
                    dZDXJJCLCLTZ = NumberUtils.RoundX(dZDXJ / dZJE * 100, iCLQDL);
            }
            else if (sZDXJJCLLX.Equals("4"))
            {
                if (dZDXJ == 0)
                    dZDXJJCLCLTZ = 0;
                else
                    dZDXJJCLCLTZ = 100 - NumberUtils.RoundX(dBJDCLCB / dZDXJ * 100, iCLQDL);
            }
            else if (sZDXJJCLLX.Equals("5"))
            {
                if (dCPJE == 0)
                    dZDXJJCLCLTZ = 0;
                else
                    dZDXJJCLCLTZ = NumberUtils.RoundX(dZDXJ / (dCPJE * DealCoefficient) * 100, iCLQDL);
            }
            #endregion

            // Restores the full total, so the stored XLXSBJD_ZJE never uses the QDN figure; weight
            // is rounded with 3 before it feeds the freight lookup.
            dZJE = dZJE_Temp;
            dZJE = NumberUtils.RoundX(dZJE, 2);
            dZZL = NumberUtils.RoundX(dZZL, 3);
            double dYSFY = 0;
            // 计算总金额、运费
            if (sJYF.Equals("Y"))
            {
                // GetYSFY receives the rounded weight, and its result is multiplied by dZZL again
                // when stored, e.g. 0.5 with weight 200 stores 100.
                dYSFY = XLBJDInfo.GetYSFY(sYSJDID, sGYSID, sYFWLID, dZZL);
            }

            #region 更新单项值
            // One statement writes every derived figure to the header row keyed by the quote ID.
            SQL.Clear();
            SQL.Add("update XLXSBJD set XLXSBJD_ZJE=:pZJE,XLXSBJD_YSFY=:pYSFY,XLXSBJD_LRL=:pLRL,XLXSBJD_ZZL=:pZZL,XLXSBJD_CLCBJCL= :pCLCBJCL,  ");
            SQL.Add(" XLXSBJD_JGBBJLJJCL= :pJGBBJLJJCL,XLXSBJD_ZDXJJCL = :pZDXJJCL,XLXSBJD_PJZJE=:pPJZJE ");
            SQL.Add(" where XLXSBJD_BJDID=:pBJDID ");

            // The wholesale amount is added after rounding and before freight, so with both
            // options on, a total of 1000, PJZJE 50 and freight 100 store 1150.
            if (GetQuotationConfig(100860000).WholesaleBidPrice == "Y")
                dZJE += dPJZJE;

            if (sBJHYF.Equals("Y"))
                SQL.ParamByName("pZJE").Value = dZJE + dYSFY * dZZL;
            else
                SQL.ParamByName("pZJE").Value = dZJE;
            // XLXSBJD_YSFY is stored even when sBJHYF keeps it out of the total; it is 0 whenever
            // sJYF is not "Y".
            SQL.ParamByName("pYSFY").Value = dYSFY * dZZL;
            SQL.ParamByName("pLRL").Value = dLRL;
            SQL.ParamByName("pZZL").Value = dZZL;
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pCLCBJCL").Value = dLJJCLCLTZ;
            SQL.ParamByName("pJGBBJLJJCL").Value = dJGBBJLJJCLJCLTZ;
            SQL.ParamByName("pZDXJJCL").Value = dZDXJJCLCLTZ;
            SQL.ParamByName("pPJZJE").Value = dPJZJE;
            dberp.ExecSQL(SQL);
            #endregion

            // Runs only after ExecSQL has written the new header figures, and reuses the same
            // builder.
            UpdateXLXSBJDJCXJ4(dberp, SQL, sBJDID);
        }

        //获取价格称呼对应的ID
        private static string GetJGCID(string sJGCIDS, string sXLXHID, string sXLGGID, string sST, string sDYDJ)
        {
            // Opens its own DBERP handle instead of taking one from the caller.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            // A blank ID list returns "" without querying.
            if (!string.IsNullOrEmpty(sJGCIDS.Trim()))
            {
                SQL.Clear();
                SQL.Add("select XLXSJGBMX_JGBID from XLXSJGBMX");
                SQL.Add("  left join XLXSJGB on XLXSJGB_MXBH='JGC' and XLXSJGB_JGBID=XLXSJGBMX_JGBID");
                // The trimmed ID list goes through CMISproDataBase.GetWhereEqual to form the
                // XLXSJGB_JGBID condition, while the remaining filters are bound as parameters.
                SQL.Add(" where " + CMISproDataBase.GetWhereEqual("XLXSJGB_JGBID", sJGCIDS.Trim()));
                SQL.Add("   and XLXSJGBMX_XLXHID=:pXLXHID and XLXSJGBMX_XLGGID=:pXLGGID");
                SQL.Add("   and XLXSJGBMX_XLBZID=:pXLBZID and isnull(XLXSJGBMX_DYDJID,' ')=:pDYDJID");
                SQL.Add(" order by XLXSJGBMX_JGBID,XLXSJGBMX_XH");
                SQL.ParamByName("pXLXHID").Value = sXLXHID;
                SQL.ParamByName("pXLGGID").Value = sXLGGID;
                SQL.ParamByName("pXLBZID").Value = sST;
                // A blank voltage level becomes a single space, so it matches rows whose
                // XLXSJGBMX_DYDJID is NULL through the isnull on the column side.
                SQL.ParamByName("pDYDJID").Value = (sDYDJ.Trim().Equals("") ? " " : sDYDJ.Trim());
                DataSet dsTemp = dberp.OpenDataSet(SQL);
                // The first row, ordered by JGBID and then XH, wins; no match gives "".
                if (dsTemp.Tables[0].Rows.Count > 0)
                {
                    return (dsTemp.Tables[0].Rows[0]["XLXSJGBMX_JGBID"].ToString().Trim());
                }
                else
                    return "";
            }
            else
                return "";
        }

        /// <summary>
        /// 读取Excel文件（支持xlsx,xls两种格式）
        /// </summary>
        /// <param name="filePath">文件（包括扩展名）</param>
        /// <param name="headerRowIndex">表头行索引</param>
        /// <param name="SheetName">表名</param>
        /// <returns></returns>
        public static DataSet ReadFromExcelFile(string filePath, int headerRowIndex, string SheetName)
        {
            string errorMessage = "";
            // This overload passes the header row index with true as the header flag; any
            // non-blank error text becomes an exception, so a DataSet is returned only when the
            // error text is blank.
            DataSet ds = TExcelData.ReadExcel_NPOI(filePath, SheetName, headerRowIndex, true, out errorMessage);
            if (!errorMessage.Trim().Equals(""))
            {
                throw (new Exception("文件读取失败！具体原因：" + errorMessage));
            }
            return ds;
        }

        /// <summary>
        /// 读取Excel文件（支持xlsx,xls两种格式）
        /// </summary>
        /// <param name="filePath">文件（包括扩展名）</param>
        /// <param name="hasHeaderRow">有无表头</param>
        /// <param name="SheetName">表名</param>
        /// <returns></returns>
        public static DataSet ReadFromExcelFile(string filePath, bool hasHeaderRow, string SheetName)
        {
            string errorMessage = "";
            // Passes 0 as the header row index and forwards the caller's header flag; the same
            // blank-error check applies.
            DataSet ds = TExcelData.ReadExcel_NPOI(filePath, SheetName, 0, hasHeaderRow, out errorMessage);
            if (!errorMessage.Trim().Equals(""))
            {
                throw (new Exception("文件读取失败！具体原因：" + errorMessage));
            }
            return ds;
        }

        public static string GetStaXLGGID(string sXLGGID, string sXLJGU007)
        {
            // Only the exact flag "B" turns '×' into '*'; any other value, "" included, turns '*'
            // into '×'. For example, "3×2.5" under "B" becomes "3*2.5".
            if (sXLJGU007.Equals("B"))
            {
                sXLGGID = sXLGGID.Replace('×', '*');
            }
            else
            {
                sXLGGID = sXLGGID.Replace('*', '×');
            }

            return sXLGGID;
        }

        public static string GetBZXLZBZID(string sValue, string sDefaultXLBZID, Dictionary<string, string> dicXLBZ)
        {
            string sXLBZID = "";

            string sTemp = sValue;
            if (!sTemp.Equals(""))
            {
                // Lookups run in order: an exact key is returned as is, then a value is mapped
                // back to its key, then "ID|name" text yields the part before the first '|'.
                if (dicXLBZ.ContainsKey(sTemp))
                {
                    sXLBZID = sTemp;
                }
                else if (dicXLBZ.ContainsValue(sTemp))
                {
                    // The loop does not stop at a match, so if several keys share the value, the
                    // last one enumerated wins.
                    foreach (string key in dicXLBZ.Keys)
                    {
                        if (dicXLBZ[key].Equals(sTemp))
                        {
                            sXLBZID = key;
                        }
                    }
                }
                else
                {
                    // IndexOf > 0 requires text before the pipe, so "|x" or text without '|'
                    // yields ""; the extracted ID is not checked against the dictionary here.
                    if (sTemp.IndexOf('|') > 0)
                    {
                        sXLBZID = sTemp.Split(new char[] { '|' })[0];
                    }
                }
            }
            else
            {
                // Empty input falls back to sDefaultXLBZID, except that "FirstBZ" yields "".
                if (!sDefaultXLBZID.Equals("FirstBZ"))
                {
                    sXLBZID = sDefaultXLBZID;
                }
            }

            return sXLBZID;
        }

        public static string GetStaDYDJID(string sDYDJID)
        {
            // Trims, then lowercases every 'K' and uppercases every 'v', e.g. " 10Kv " becomes
            // "10kV".
            return sDYDJID.Trim().Replace('K', 'k').Replace('v', 'V');
        }

        public static string GetBZXLYSID(string sValue, Dictionary<string, string> dicXLYS)
        {
            string sXLYSID = "";

            string sTemp = sValue;
            if (!sTemp.Equals(""))
            {
                // Uses the same key, value and "ID|name" order as GetBZXLZBZID, but empty input
                // returns "" with no default.
                if (dicXLYS.ContainsKey(sTemp))
                {
                    sXLYSID = sTemp;
                }
                else if (dicXLYS.ContainsValue(sTemp))
                {
                    // The last matching key wins because the loop does not break.
                    foreach (string key in dicXLYS.Keys)
                    {
                        if (dicXLYS[key].Equals(sTemp))
                        {
                            sXLYSID = key;
                        }
                    }
                }
                else
                {
                    // For example, "R|Red" yields "R" only when dicXLYS has that key, and ""
                    // otherwise.
                    if (sTemp.IndexOf('|') > 0)
                    {
                        sXLYSID = sTemp.Split(new char[] { '|' })[0];

                        //验证IDvalue，如果ID不存在，则赋空置
                        if (!dicXLYS.ContainsKey(sXLYSID))
                            sXLYSID = "";
                    }
                }
            }

            return sXLYSID;
        }

        /// <summary>
        /// 根据指标取腕表条件值
        /// </summary>
        /// <param name="sMXBH">指标编号</param>
        public static Dictionary<string, string> GetTJYZIDXX(string sMXBH)
        {
            Dictionary<string, string> dicTJYZIDXX = new Dictionary<string, string>();

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            SQL.Clear();
            SQL.Add("select XLXSTZYZ_YZID,XLXSTZYZ_TJYZID");
            SQL.Add("  from XLXSTZYZ");
            SQL.Add(" where XLXSTZYZ_MXBH=:pMXBH");
            SQL.Add(" order by XLXSTZYZ_YZID");
            SQL.ParamByName("pMXBH").Value = sMXBH;
            DataSet dsYZ = dberp.OpenDataSet(SQL);
            // Each row maps XLXSTZYZ_YZID to XLXSTZYZ_TJYZID; Dictionary.Add throws if two rows
            // share a trimmed YZID, and no rows give an empty dictionary.
            for (int i = 0; i < dsYZ.Tables[0].Rows.Count; i++)
            {
                string sYZID = dsYZ.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string sTJYZID = dsYZ.Tables[0].Rows[i]["XLXSTZYZ_TJYZID"].ToString().Trim();

                dicTJYZIDXX.Add(sYZID, sTJYZID);
            }
            return dicTJYZIDXX;
        }

        /// <summary>
        /// 根据指标取填值值值
        /// </summary>
        /// <param name="sMXBH">指标编号</param>
        public static Dictionary<string, string> GetTYZZYZIDXX(string sMXBH)
        {
            Dictionary<string, string> dicTYZZYZIDXX = new Dictionary<string, string>();

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            SQL.Clear();
            SQL.Add("select XLXSTZYZ_YZID,XLXSTZYZ_TYZZYZID");
            SQL.Add("  from XLXSTZYZ");
            SQL.Add(" where XLXSTZYZ_MXBH=:pMXBH");
            SQL.Add(" order by XLXSTZYZ_YZID");
            SQL.ParamByName("pMXBH").Value = sMXBH;
            DataSet dsYZ = dberp.OpenDataSet(SQL);
            // Same shape as GetTJYZIDXX but maps to XLXSTZYZ_TYZZYZID, with the same exception on
            // a duplicate YZID.
            for (int i = 0; i < dsYZ.Tables[0].Rows.Count; i++)
            {
                string sYZID = dsYZ.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                string sTJYZID = dsYZ.Tables[0].Rows[i]["XLXSTZYZ_TYZZYZID"].ToString().Trim();

                dicTYZZYZIDXX.Add(sYZID, sTJYZID);
            }

            return dicTYZZYZIDXX;
        }

        public static string SubStringFunc(string Input, int Len)
        {
            // Length is counted in Encoding.Default bytes, so a multi-byte character counts once
            // per byte against Len.
            byte[] bstr = Encoding.Default.GetBytes(Input);           //取字符串的字节数组
            if (bstr.Length <= Len)
                return Input;
            else
            {
                // When the last kept byte is 63, the cut bytes are decoded unchanged; otherwise
                // every trailing '?' in the decoded text is trimmed, which also drops a character
                // cut in half if it decodes as '?'.
                if (Int32.Parse(bstr[Len - 1].ToString()).Equals(63))
                {
                    return Encoding.Default.GetString(bstr, 0, Len);
                }
                else
                {
                    string sOut = Encoding.Default.GetString(bstr, 0, Len);
                    return sOut.TrimEnd(new char[] { '?' });
                }
            }
        }

        public static int GetMaxCLQDL(string sCZBLX, string sJGCZBID, string sJGCZBBBID)
        {
            int qdl = 0;
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            // Returns 0 when nothing matches; each empty filter argument leaves its condition out
            // of the query.
            SQL.Clear();
            SQL.Clear();
            SQL.Add(" select XLJGCZBLM_CLQDL from XLJGCZBLM    ");
            SQL.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID = XLJGCZBLM_JGCZBID    ");
            SQL.Add(" where 1 = 1    ");
            SQL.Add(" and XLJGCZBLM_HLMLX = 'Z'    ");
            SQL.Add(" and XLJGCZBLM_ZDLMLX = '4'    ");
            // The isnull comparison excludes rows whose CLQDL is blank or NULL.
            SQL.Add(" and ISNULL(XLJGCZBLM_CLQDL, ' ') <> ' '    ");
            if (!sCZBLX.Equals(""))
            {
                SQL.Add(" and XLJGCZBML_CZBLX = :pCZBLX    ");
                SQL.ParamByName("pCZBLX").Value = sCZBLX;
            }
            if (!sJGCZBID.Equals(""))
            {
                SQL.Add(" and XLJGCZBLM_JGCZBID = :pJGCZBID   ");
                SQL.ParamByName("pJGCZBID").Value = sJGCZBID;
            }
            if (!sJGCZBBBID.Equals(""))
            {
                SQL.Add(" and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID  ");
                SQL.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
            }
            SQL.Add(" ORDER BY XLJGCZBLM_CLQDL DESC  ");
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (!ds.Tables[0].Rows[0][0].ToString().Trim().Equals(""))
                {
                    // The top row after the descending sort is taken, and 第 and 列 are removed
                    // before conversion, e.g. "第3列" becomes 3.
                    qdl = CMISproConvert.StrToInt(ds.Tables[0].Rows[0][0].ToString().Trim().Replace("第", "").Replace("列", ""));
                }
            }
            return qdl;
        }

        public static string GetPseCode(int i)
        {
            // i = 5 gives "BJCLXX_ID_05"; PadLeft never truncates, so 123 gives "BJCLXX_ID_123".
            return "BJCLXX_ID_" + i.ToString().PadLeft(2, '0');
        }

        // 获取报价分类的价格表推荐要素
        public static string GetJGBTJYSSByBJFLID(string sBJFLID)
        {
            string jgbtjyss = "";
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            SQL.Clear();
            SQL.Add("SELECT XLXSBJFL_JGBTJYSS FROM XLXSBJFL where XLXSBJFL_BJFLID =:pBJFLID ");
            // The ID is bound untrimmed here, unlike the category lookups below; a missing row
            // gives "".
            SQL.ParamByName("pBJFLID").Value = sBJFLID;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                jgbtjyss = ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return jgbtjyss;
        }

        public static string GetJGBBJBM(string sBJFLID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("select XLXSBJFL_JGBBJBM from XLXSBJFL where XLXSBJFL_BJFLID = :pBJFLID ");
            // These XLXSBJFL lookups trim the ID before binding and return "" when the category
            // row is missing.
            SQL.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            DataSet dsT = dberp.OpenDataSet(SQL);
            if (dsT.Tables[0].Rows.Count > 0)
                return dsT.Tables[0].Rows[0]["XLXSBJFL_JGBBJBM"].ToString().Trim();
            else
                return "";
        }

        public static string GetJGBJSGS(string sJGBID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("select XLXSJGB_JSGS ");
            SQL.Add(" from XLXSJGB");
            SQL.Add(" where XLXSJGB_JGBID=:pJGBID");
            // The first row's formula text is returned trimmed; no row gives "".
            SQL.ParamByName("pJGBID").Value = sJGBID;
            DataSet dsT = dberp.OpenDataSet(SQL);
            if (dsT.Tables[0].Rows.Count > 0)
            {
                return dsT.Tables[0].Rows[0]["XLXSJGB_JSGS"].ToString().Trim();
            }
            return "";
        }
        public static string GetBJDHQLJBM(string sBJFLID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("select XLXSBJFL_BJDHQLJBM from XLXSBJFL where XLXSBJFL_BJFLID = :pBJFLID ");
            SQL.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            DataSet dsT = dberp.OpenDataSet(SQL);
            if (dsT.Tables[0].Rows.Count > 0)
                return dsT.Tables[0].Rows[0]["XLXSBJFL_BJDHQLJBM"].ToString().Trim();
            else
                return "";
        }

        /// <summary>
        /// 根据报价分类获取报价编码
        /// </summary>
        public static string GetBJBM(string sBJFLID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("select XLXSBJFL_BJBM from XLXSBJFL where XLXSBJFL_BJFLID = :pBJFLID ");
            SQL.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            DataSet dsT = dberp.OpenDataSet(SQL);
            if (dsT.Tables[0].Rows.Count > 0)
                return dsT.Tables[0].Rows[0]["XLXSBJFL_BJBM"].ToString().Trim();
            else
                return "";
        }

        //判断价格表是否为JGE类型
        public static bool IsJGEJGB(string sJGBID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            // Any row for the trimmed ID whose XLXSJGB_MXBH is 'JGE' makes the result true; a
            // missing table row gives false.
            SQL.Add("select 1 from XLXSJGB where XLXSJGB_JGBID=:pJGBID and XLXSJGB_MXBH='JGE'");
            SQL.ParamByName("pJGBID").Value = sJGBID.Trim();
            DataSet dsT = dberp.OpenDataSet(SQL);
            if (dsT.Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }

        //获取dsJGBYZ_JGE
        public static void GetdsJGBYZ_JGE(string sJGEJGBID, ref DataSet dsJGBYZ)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("select XLXSJGBYZ_YZID,XLXSTZYZ_JJFS,XLXSTZYZ_TJYZID,XLXSTZYZ_TJYS");
            SQL.Add(" from XLXSJGBYZ");
            // The LEFT JOIN keeps every factor of the table even without a 'JZJ' XLXSTZYZ row; in
            // that case the joined columns come back NULL.
            SQL.Add(" left join XLXSTZYZ on XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=XLXSJGBYZ_YZID");
            SQL.Add(" where XLXSJGBYZ_JGBID=:pJGEJGBID ");
            SQL.Add(" order by XLXSTZYZ_TJYZID,XLXSTZYZ_XSXH,XLXSJGBYZ_YZID");
            SQL.ParamByName("pJGEJGBID").Value = sJGEJGBID;
            // Replaces the caller's DataSet reference through ref rather than filling the one
            // passed in.
            dsJGBYZ = dberp.OpenDataSet(SQL);
        }

    }
}
