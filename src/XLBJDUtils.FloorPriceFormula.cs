/*
 * Recomputes the ZDXJ price and its ratio column ZDXJJCL for the selected lines (XLXSBJDMX rows)
 * of one quote, using a formula stored on the quote's category row in XLXSBJFL. UpdateZDXJGS reads
 * that formula and zeroes ZDXJ on the selected lines. It then rewrites the formula's tokens into
 * column references and runs two MERGE statements: the first sets TZQZDXJ and ZDXJ, the second
 * derives ZDXJJCL from the new ZDXJ. If either statement throws, both are rerun one line at a time
 * through UpdateZDXJGSByLine, so a failing line is skipped and the others are still updated. The
 * single SqlBuilder passed in is cleared and refilled before every statement, so its contents
 * never outlive a step.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价单-智能先机工具方法
    /// 智能先机和先机独立开
    /// </summary>
    public partial class XLBJDUtils
    {
        /// <summary>
        /// Every filter argument narrows the same set of lines, and all filters are combined with
        /// AND. sBJDXHList limits the lines to the listed XH values, and a nonzero minBJDXH keeps
        /// XH &gt;= minBJDXH. bYBJ/bWBJ keep lines with JGBBJ nonzero or zero, and bWG/bFWG keep
        /// lines with WGCPBZ 'Y' or not 'Y'. Any tWHSJCondition other than DateTime.MinValue must
        /// equal WHSJ exactly. Setting both flags of a pair selects no lines. sTLcpList is only
        /// passed on to UpdateYXJJCL.
        /// </summary>
        public static void UpdateZDXJGS(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sBJFLID, string sBJU002,
          string sBJDXHList, int minBJDXH, bool bYBJ, bool bWBJ, bool bWG, bool bFWG, string sTLcpList, DateTime tWHSJCondition)
        {
            // SQL为SQL字符串
            int iXSWS = string.IsNullOrEmpty(sBJU002) ? 5 : CMISproConvert.StrToInt(sBJU002);
            // Digit count for the final ZDXJ rounding: an empty sBJU002 gives 5, and other values
            // are clamped to 0..8, so "12" becomes 8 and "-1" becomes 0.
            if (iXSWS < 0)
            {
                iXSWS = 0;
            }
            else if (iXSWS > 8)
            {
                iXSWS = 8;
            }
            // These three values stay empty when the category row is missing; in that case only
            // UpdateXLXSBJDJCXJ4 at the end runs.
            string sZDXJGS = "";
            string sZDXJJCLLX = "";
            string sMXBH = "";
            SQL.Clear();
            // XLXSBJFL_ZDXJGS is the formula text, BJDHQLY picks the source column for CLCB,
            // ZDXJJCLLX picks the ratio mode, and MXBH "JGE" turns on the extra XLXSBJDJJYZ
            // factors.
            SQL.Add(" SELECT XLXSBJFL_ZDXJGS,XLXSBJFL_BJDHQLY,XLXSBJFL_ZDXJJCLLX,XLXSBJFL_MXBH FROM XLXSBJFL where XLXSBJFL_BJFLID = :pXLXSBJFL_BJFLID");
            SQL.ParamByName("pXLXSBJFL_BJFLID").Value = sBJFLID;
            DataSet dsXLXSBJFL = dberp.OpenDataSet(SQL);
            if (dsXLXSBJFL.Tables[0].Rows.Count > 0)
            {
                sZDXJGS = dsXLXSBJFL.Tables[0].Rows[0]["XLXSBJFL_ZDXJGS"].ToString().Trim();
                sZDXJJCLLX = dsXLXSBJFL.Tables[0].Rows[0]["XLXSBJFL_ZDXJJCLLX"].ToString().Trim();
                sMXBH = dsXLXSBJFL.Tables[0].Rows[0]["XLXSBJFL_MXBH"].ToString().Trim();
                //2.3)根据明细分录设置中智能先机相关内容计算本单的材料合计/配件合计/工时合计/总价/优惠前总价
                //sBJDXHList,bYBJ ,tWHSJCondition 事先清空自定义先机价格
                SQL.Clear();
                // Resets ZDXJ before anything is recomputed, so lines the MERGE cannot fill, or
                // every line when the formula is empty, end at 0 instead of keeping an old price.
                // Lines with a non-blank ZDXJBJDID are excluded here and in the first MERGE, so
                // they keep their value. The filters below are repeated in every later statement
                // so the reset, the recalculation and the ratio all touch the same lines.
                SQL.Add(" update XLXSBJDMX set XLXSBJDMX_ZDXJ = 0.0 where XLXSBJDMX_BJDID=:pBJDID  and isnull(XLXSBJDMX_ZDXJBJDID,' ') = ' ' ");
                if (!sBJDXHList.Equals(""))
                {
                    SQL.Add("  and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                }
                if (minBJDXH != 0)
                {
                    SQL.Add("and  XLXSBJDMX_XH >= :minBJDXH");
                    SQL.ParamByName("minBJDXH").Value = minBJDXH;
                }
                if (bYBJ) SQL.Add(" and XLXSBJDMX_JGBBJ<>0.0");
                if (bWBJ) SQL.Add(" and XLXSBJDMX_JGBBJ=0.0");
                if (bWG) SQL.Add(" and XLXSBJDMX_WGCPBZ='Y'");
                if (bFWG) SQL.Add(" and XLXSBJDMX_WGCPBZ<>'Y'");
                if (tWHSJCondition != DateTime.MinValue)
                {
                    SQL.Add(" and XLXSBJDMX_WHSJ=:pWHSJ");
                    SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
                }
                SQL.ParamByName("pBJDID").Value = sBJDID.Trim();
                dberp.ExecSQL(SQL);
                // With an empty formula, ZDXJ stays 0 from the reset, ZDXJJCL is not touched, and
                // only UpdateYXJJCL still runs.
                if (!sZDXJGS.Equals(""))
                {
                    // BJ**  为 YZZ 相关 JZ** YZZ
                    sZDXJGS = sZDXJGS.Replace("CLCB", "XXX01")
                        .Replace("JGBJJ", "XXX02")
                        .Replace("JGBBJ", "XXX03")
                        .Replace("CPBJ", "XXX04")
                        .Replace("BJDHQCB", "XXX05")
                        ;
                    // The field names rewritten above contain "BJ", so they are first parked as
                    // XXX01..XXX05; this blanket replacement then reaches only the factor tokens.
                    // For example, "BJ03" becomes "tar.XLXSBJDYZZ0_YZZ03", which reads factor 03
                    // from the source subquery.
                    sZDXJGS = sZDXJGS.Replace("BJ", "tar.XLXSBJDYZZ0_YZZ");
                    if (sMXBH.Equals("JGE"))
                    {
                        // JZ tokens are mapped only for JGE, which matches the extra columns and
                        // join that the source subquery adds in that case.
                        sZDXJGS = sZDXJGS.Replace("JZ", "tar.XLXSBJDJJYZ_YZZ");
                    }
                    // BJDHQLY "1" maps CLCB to the XLXSBJDMX_CLCB column and any other value maps
                    // it to XLXSBJDMX_BJDHQCLCB; BJDHQCB always maps to XLXSBJDMX_BJDHQCLCB.
                    if (dsXLXSBJFL.Tables[0].Rows[0]["XLXSBJFL_BJDHQLY"].ToString().Trim().Equals("1"))
                    {
                        sZDXJGS = sZDXJGS.Replace("XXX01", "sor.XLXSBJDMX_CLCB");
                    }
                    else
                    {
                        sZDXJGS = sZDXJGS.Replace("XXX01", "sor.XLXSBJDMX_BJDHQCLCB");
                    }
                    // Named fields resolve to the target alias sor, while the factor columns
                    // resolve to the source alias tar.
                    sZDXJGS = sZDXJGS.Replace("XXX02", "sor.XLXSBJDMX_JGBJJ");
                    sZDXJGS = sZDXJGS.Replace("XXX03", "sor.XLXSBJDMX_JGBBJ");
                    sZDXJGS = sZDXJGS.Replace("XXX04", "sor.XLXSBJDMX_CPBJ");
                    sZDXJGS = sZDXJGS.Replace("XXX05", "sor.XLXSBJDMX_BJDHQCLCB");
                    // Removes every space, turns × into *, and rewrites a standalone 100 as the
                    // decimal literal 100.00. The lookarounds leave 1000, 100.5 or YZZ100 as they
                    // are, so "CPBJ/100" ends as "sor.XLXSBJDMX_CPBJ/100.00". Spaces are removed
                    // only after the column names are inserted; those names contain none.
                    sZDXJGS = Regex.Replace(sZDXJGS.Replace(" ", "").Replace("×", "*"), @"(?<![\w.])100(?![\w.])", "100.00");
                    // Any round call written in the formula is sent to the database as roundFix.
                    sZDXJGS = sZDXJGS.Replace("round", "roundFix");
                    //merge							
                    SQL.Clear();
                    // The source subquery tar holds the selected lines left-joined to XLXSBJDYZZ0
                    // by BJDID and XH, so a line without a factor row gets null factors.
                    SQL.Add(" merge into XLXSBJDMX sor ");
                    SQL.Add(" using (");   // 注意这个括号                                    
                    //重新计算自动先机价格，这里是要根据所有单身行重新计算
                    SQL.Add(" select XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCB, XLXSBJDMX_JGBJJ, XLXSBJDMX_JGBBJ, ");
                    SQL.Add("   XLXSBJDYZZ0_YZZ01,XLXSBJDYZZ0_YZZ02,XLXSBJDYZZ0_YZZ03,XLXSBJDYZZ0_YZZ04,XLXSBJDYZZ0_YZZ05,     ");
                    SQL.Add("   XLXSBJDYZZ0_YZZ06,XLXSBJDYZZ0_YZZ07,XLXSBJDYZZ0_YZZ08,XLXSBJDYZZ0_YZZ09,XLXSBJDYZZ0_YZZ10, ");
                    SQL.Add("   XLXSBJDYZZ0_YZZ11,XLXSBJDYZZ0_YZZ12,XLXSBJDYZZ0_YZZ13,XLXSBJDYZZ0_YZZ14,XLXSBJDYZZ0_YZZ15,     ");
                    SQL.Add("   XLXSBJDYZZ0_YZZ16,XLXSBJDYZZ0_YZZ17,XLXSBJDYZZ0_YZZ18,XLXSBJDYZZ0_YZZ19,XLXSBJDYZZ0_YZZ20 ");
                    // The JGE columns and join must stay in step with the JZ replacement above, or
                    // the formula would name columns that tar does not expose.
                    if (sMXBH.Equals("JGE"))
                    {
                        SQL.Add("   ,XLXSBJDJJYZ_YZZ01,XLXSBJDJJYZ_YZZ02,XLXSBJDJJYZ_YZZ03,XLXSBJDJJYZ_YZZ04,XLXSBJDJJYZ_YZZ05,     ");
                        SQL.Add("   XLXSBJDJJYZ_YZZ06,XLXSBJDJJYZ_YZZ07,XLXSBJDJJYZ_YZZ08,XLXSBJDJJYZ_YZZ09,XLXSBJDJJYZ_YZZ10");
                    }
                    SQL.Add("  from XLXSBJDMX ");
                    SQL.Add("   left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID = XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH = XLXSBJDMX_XH ");
                    if (sMXBH.Equals("JGE"))
                        SQL.Add("   left join XLXSBJDJJYZ on XLXSBJDJJYZ_BJDID = XLXSBJDMX_BJDID and XLXSBJDJJYZ_XH = XLXSBJDMX_XH ");
                    SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
                    if (!sBJDXHList.Equals(""))
                    {
                        SQL.Add("  and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                    }
                    if (minBJDXH != 0)
                    {
                        SQL.Add("and  XLXSBJDMX_XH >= :minBJDXH");
                        SQL.ParamByName("minBJDXH").Value = minBJDXH;
                    }
                    if (bYBJ) SQL.Add(" and XLXSBJDMX_JGBBJ<>0.0");
                    if (bWBJ) SQL.Add(" and XLXSBJDMX_JGBBJ=0.0");
                    if (bWG) SQL.Add(" and XLXSBJDMX_WGCPBZ='Y'");
                    if (bFWG) SQL.Add(" and XLXSBJDMX_WGCPBZ<>'Y'");
                    if (tWHSJCondition != DateTime.MinValue)
                    {
                        SQL.Add(" and XLXSBJDMX_WHSJ=:pWHSJ");
                        SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
                    }
                    SQL.Add("       ) tar ");
                    // The ON clause repeats the filters against sor and adds the blank-ZDXJBJDID
                    // rule, so only the lines zeroed earlier are updated. Here isnull makes a null
                    // WGCPBZ count as not 'Y'.
                    SQL.Add(" on (  ");
                    SQL.Add("       tar.XLXSBJDMX_BJDID = sor.XLXSBJDMX_BJDID  ");
                    SQL.Add(" and   tar.XLXSBJDMX_XH = sor.XLXSBJDMX_XH  ");
                    SQL.Add(" and   sor.XLXSBJDMX_BJDID=:pBJDID  ");
                    SQL.Add(" and   isnull(sor.XLXSBJDMX_ZDXJBJDID,' ') = ' '  ");
                    if (!sBJDXHList.Equals(""))
                    {
                        SQL.Add("  and " + CMISproDataBase.GetWhereEqual("sor.XLXSBJDMX_XH", sBJDXHList));
                    }
                    if (minBJDXH != 0)
                    {
                        SQL.Add("and  sor.XLXSBJDMX_XH >= :minBJDXH");
                        SQL.ParamByName("minBJDXH").Value = minBJDXH;
                    }
                    if (bYBJ) SQL.Add(" and sor.XLXSBJDMX_JGBBJ<>0.0");
                    if (bWBJ) SQL.Add(" and sor.XLXSBJDMX_JGBBJ=0.0");
                    if (bWG) SQL.Add(" and isnull(sor.XLXSBJDMX_WGCPBZ,' ')='Y'");
                    if (bFWG) SQL.Add(" and isnull(sor.XLXSBJDMX_WGCPBZ,' ')<>'Y'");
                    if (tWHSJCondition != DateTime.MinValue)
                    {
                        SQL.Add(" and XLXSBJDMX_WHSJ=:pWHSJ");
                        SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
                    }
                    SQL.Add("       )  ");
                    // The formula is spliced in twice. TZQZDXJ gets the formula value rounded to 8
                    // digits. ZDXJ gets that value scaled by TZZDXJ percent and rounded to iXSWS
                    // digits. For example, a formula value of 12.3456789, TZZDXJ 10 and iXSWS 2
                    // give 12.3456789 × 1.1 = 13.58024679, which rounds to 13.58.
                    SQL.Add(" when matched then update set XLXSBJDMX_TZQZDXJ = RoundFix( ");
                    SQL.Add(sZDXJGS);
                    // 智能先机公式要可能用到round函数
                    SQL.Add(" , 8)");
                    SQL.Add(" ,XLXSBJDMX_ZDXJ=RoundFix(RoundFix(");
                    SQL.Add(sZDXJGS);
                    SQL.Add(",8) *(1+XLXSBJDMX_TZZDXJ/100)," + iXSWS + ")");
                    SQL.ParamByName("pBJDID").Value = sBJDID.Trim();
                    // The try covers the option lookup and both MERGE statements; a failure in any
                    // of them sends every selected line through the per-line path, which reruns
                    // both statements.
                    try
                    {
                        CMISproSession mySession = CMISproSessionManager.GetCurrentSession();
                        // Ratios are rounded to iXSWS_JJZD + 2 digits and then multiplied by 100,
                        // so the percentage keeps iXSWS_JJZD decimals. With 2, a ratio of 0.12345
                        // rounds to 0.1235 and is stored as 12.35.
                        int iXSWS_JJZD = CMISproConvert.StrToInt(mySession.GetOption(100860000, "BJU054"));
                        dberp.ExecSQL(SQL);
                        //2.5)根据明细分录设置中智能先机相关内容计算本单的智能先机价格
                        SQL.Clear();
                        SQL.Add(" merge into XLXSBJDMX sor ");
                        SQL.Add(" using (");   // 注意这个括号
                                               // 要考虑到显示机划线先的问题
                        SQL.Add(" select XLXSBJDMX_BJDID,XLXSBJDMX_XH, ");
                        // Mode 1 stores 100 minus the rounded BJSL×ZDXJ/BJJE × 100; BJSL 10, ZDXJ
                        // 8 and BJJE 100 give 100 − 80 = 20. Mode 2 stores BJJE/(BJSL×ZDXJ) × 100
                        // − 100, mode 3 stores BJSL×ZDXJ/BJJE × 100, and mode 4 stores 100 −
                        // BJDHQCLCB/ZDXJ × 100. Mode 5 stores BJSL×ZDXJ over
                        // BJSL×JGBBJ×DealCoefficient, times 100. Each mode returns 0 when its
                        // guard expression is 0, and any other mode value stores 0.
                        if (sZDXJJCLLX.Equals("1"))      //1.进价/先机价
                            SQL.Add(" case XLXSBJDMX_BJJE when 0 then 0 else 100- RoundFix(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ/XLXSBJDMX_BJJE," + (iXSWS_JJZD + 2).ToString() + ") *100 end as ZDXJJCL ");
                        else if (sZDXJJCLLX.Equals("2")) //2.先机价/进价
                            SQL.Add(" case (XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0 then 0 else RoundFix(XLXSBJDMX_BJJE/(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)," + (iXSWS_JJZD + 2).ToString() + ") *100 -100 end as ZDXJJCL ");
                        else if (sZDXJJCLLX.Equals("3")) //3.进价/先机价
                            SQL.Add(" case XLXSBJDMX_BJJE when 0 then 0 else  RoundFix(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ/XLXSBJDMX_BJJE," + (iXSWS_JJZD + 2).ToString() + ") *100 end as ZDXJJCL ");
                        else if (sZDXJJCLLX.Equals("4")) //4.(零售价-优惠价)/零售价
                            SQL.Add(" case (XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0 then 0 else 100 - RoundFix(XLXSBJDMX_BJDHQCLCB/XLXSBJDMX_ZDXJ," + (iXSWS_JJZD + 2).ToString() + ") *100 end as ZDXJJCL ");
                        else if (sZDXJJCLLX.Equals("5"))
                            SQL.Add(" case (XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + DealCoefficient + ") when 0 then 0 else RoundFix(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ/(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + DealCoefficient + ")," + (iXSWS_JJZD + 2).ToString() + ") *100 end as ZDXJJCL ");
                        else
                            SQL.Add(" 0 as ZDXJJCL ");
                        // This source reads the ZDXJ just written by the first MERGE, so the two
                        // statements must run in this order.
                        SQL.Add(" from XLXSBJDMX ");
                        SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
                        if (!sBJDXHList.Equals(""))
                        {
                            SQL.Add("  and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                        }
                        if (minBJDXH != 0)
                        {
                            SQL.Add("and  XLXSBJDMX_XH >= :minBJDXH");
                            SQL.ParamByName("minBJDXH").Value = minBJDXH;
                        }
                        if (bYBJ) SQL.Add(" and XLXSBJDMX_JGBBJ<>0.0");
                        if (bWBJ) SQL.Add(" and XLXSBJDMX_JGBBJ=0.0");
                        if (bWG) SQL.Add(" and XLXSBJDMX_WGCPBZ='Y'");
                        if (bFWG) SQL.Add(" and XLXSBJDMX_WGCPBZ<>'Y'");
                        if (tWHSJCondition != DateTime.MinValue)
                        {
                            SQL.Add(" and XLXSBJDMX_WHSJ=:pWHSJ");
                            SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
                        }
                        SQL.Add(" ) tar ");
                        SQL.Add(" on (  ");
                        SQL.Add("       tar.XLXSBJDMX_BJDID = sor.XLXSBJDMX_BJDID  ");
                        SQL.Add(" and   tar.XLXSBJDMX_XH = sor.XLXSBJDMX_XH  ");
                        // This ON clause has no ZDXJBJDID condition, so selected lines with a
                        // non-blank ZDXJBJDID also get ZDXJJCL recomputed from the ZDXJ they kept.
                        SQL.Add(" and   sor.XLXSBJDMX_BJDID=:pBJDID  ");
                        if (!sBJDXHList.Equals(""))
                        {
                            SQL.Add("  and " + CMISproDataBase.GetWhereEqual("sor.XLXSBJDMX_XH", sBJDXHList));
                        }
                        if (minBJDXH != 0)
                        {
                            SQL.Add("and  sor.XLXSBJDMX_XH >= :minBJDXH");
                            SQL.ParamByName("minBJDXH").Value = minBJDXH;
                        }
                        if (bYBJ) SQL.Add(" and sor.XLXSBJDMX_JGBBJ<>0.0");
                        if (bWBJ) SQL.Add(" and sor.XLXSBJDMX_JGBBJ=0.0");
                        if (bWG) SQL.Add(" and isnull(sor.XLXSBJDMX_WGCPBZ,' ')='Y'");
                        if (bFWG) SQL.Add(" and isnull(sor.XLXSBJDMX_WGCPBZ,' ')<>'Y'");
                        if (tWHSJCondition != DateTime.MinValue)
                        {
                            SQL.Add(" and XLXSBJDMX_WHSJ=:pWHSJ");
                            SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
                        }
                        SQL.Add("       )  ");
                        SQL.Add(" when matched then update set XLXSBJDMX_ZDXJJCL = tar.ZDXJJCL ");
                        SQL.ParamByName("pBJDID").Value = sBJDID.Trim();
                        dberp.ExecSQL(SQL);
                    }
                    catch
                    {
                        //一个行更新出错，可能是因为一个行上列值错误，需要一行行执行，把出错的行剔掉，处理简洁些
                        string sErrXH = "";
                        // Fallback path: it lists the selected lines in XH order and retries each
                        // one on its own.
                        SQL.Clear();
                        SQL.Add(" select XLXSBJDMX_BJDID, XLXSBJDMX_XH from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID ");
                        if (!sBJDXHList.Equals(""))
                        {
                            SQL.Add("  and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                        }
                        if (minBJDXH != 0)
                        {
                            SQL.Add("and  XLXSBJDMX_XH >= :minBJDXH");
                            SQL.ParamByName("minBJDXH").Value = minBJDXH;
                        }
                        if (bYBJ) SQL.Add(" and XLXSBJDMX_JGBBJ<>0.0");
                        if (bWBJ) SQL.Add(" and XLXSBJDMX_JGBBJ=0.0");
                        if (bWG) SQL.Add(" and XLXSBJDMX_WGCPBZ='Y'");
                        if (bFWG) SQL.Add(" and XLXSBJDMX_WGCPBZ<>'Y'");
                        if (tWHSJCondition != DateTime.MinValue)
                        {
                            SQL.Add(" and XLXSBJDMX_WHSJ=:pWHSJ");
                            SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
                        }
                        SQL.Add("   order by XLXSBJDMX_XH ");
                        SQL.ParamByName("pBJDID").Value = sBJDID.Trim();
                        DataSet dsBJDMX = dberp.OpenDataSet(SQL);
                        if (dsBJDMX.Tables[0].Rows.Count > 0)
                        {
                            for (int j = 0; j < dsBJDMX.Tables[0].Rows.Count; j++)
                            {
                                // A single XH is passed as the one-element list, so each retry is
                                // limited to that line.
                                sErrXH = dsBJDMX.Tables[0].Rows[j]["XLXSBJDMX_XH"].ToString().Trim();
                                try
                                {
                                    // sZDXJGS is already rewritten at this point, which is the
                                    // form UpdateZDXJGSByLine expects. An exception from one line
                                    // is discarded, so that line keeps the ZDXJ of 0 set by the
                                    // reset and the loop moves on.
                                    UpdateZDXJGSByLine(dberp, SQL,
                                        sBJDID,
                                        sZDXJGS,
                                        sZDXJJCLLX,
                                        iXSWS,
                                        sErrXH,
                                        sMXBH);
                                }
                                catch
                                {

                                }

                            }
                        }
                    }
                }
                // Runs whenever the category row exists, even when the formula is empty.
                UpdateYXJJCL(dberp, SQL, sBJDID, sBJFLID, sBJDXHList, minBJDXH, bYBJ, bWBJ, bWG, bFWG, sTLcpList, tWHSJCondition);
            }
            // Runs in every case, including when no category row was found.
            UpdateXLXSBJDJCXJ4(dberp, SQL, sBJDID);
        }


        /// <summary>
        /// Runs the same two MERGE statements as the batch path but only for the XH values in
        /// sXHList, without the other filters. sZDXJGS must already hold the rewritten formula with
        /// tar./sor. references and roundFix. Exceptions are not caught here; they reach the
        /// caller's per-line catch.
        /// </summary>
        private static void UpdateZDXJGSByLine(TDatabase dberp, SqlBuilder SQL,
            string sBJDID,
            string sZDXJGS,
            string sZDXJJCLLX,
            int iXSWS,
            string sXHList,
            string sMXBH)
        {
            SQL.Clear();
            SQL.Add(" merge into XLXSBJDMX sor ");
            SQL.Add(" using (");   // 注意这个括号                                    
            //重新计算自动先机价格，这里是要根据所有单身行重新计算
            SQL.Add(" select XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCB, XLXSBJDMX_JGBJJ, XLXSBJDMX_JGBBJ, ");
            SQL.Add("   XLXSBJDYZZ0_YZZ01,XLXSBJDYZZ0_YZZ02,XLXSBJDYZZ0_YZZ03,XLXSBJDYZZ0_YZZ04,XLXSBJDYZZ0_YZZ05,     ");
            SQL.Add("   XLXSBJDYZZ0_YZZ06,XLXSBJDYZZ0_YZZ07,XLXSBJDYZZ0_YZZ08,XLXSBJDYZZ0_YZZ09,XLXSBJDYZZ0_YZZ10, ");
            SQL.Add("   XLXSBJDYZZ0_YZZ11,XLXSBJDYZZ0_YZZ12,XLXSBJDYZZ0_YZZ13,XLXSBJDYZZ0_YZZ14,XLXSBJDYZZ0_YZZ15,     ");
            SQL.Add("   XLXSBJDYZZ0_YZZ16,XLXSBJDYZZ0_YZZ17,XLXSBJDYZZ0_YZZ18,XLXSBJDYZZ0_YZZ19,XLXSBJDYZZ0_YZZ20 ");
            if (sMXBH.Equals("JGE"))
            {
                SQL.Add("   ,XLXSBJDJJYZ_YZZ01,XLXSBJDJJYZ_YZZ02,XLXSBJDJJYZ_YZZ03,XLXSBJDJJYZ_YZZ04,XLXSBJDJJYZ_YZZ05,     ");
                SQL.Add("   XLXSBJDJJYZ_YZZ06,XLXSBJDJJYZ_YZZ07,XLXSBJDJJYZ_YZZ08,XLXSBJDJJYZ_YZZ09,XLXSBJDJJYZ_YZZ10");
            }
            SQL.Add("  from XLXSBJDMX ");
            SQL.Add("   left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID = XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH = XLXSBJDMX_XH ");
            if (sMXBH.Equals("JGE"))
                SQL.Add("   left join XLXSBJDJJYZ on XLXSBJDJJYZ_BJDID = XLXSBJDMX_BJDID and XLXSBJDJJYZ_XH = XLXSBJDMX_XH ");
            // The XH list is applied both in the source subquery and in the ON clause below, as in
            // the batch statement.
            SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sXHList));
            SQL.Add("       ) tar ");
            SQL.Add(" on (  ");
            SQL.Add("       tar.XLXSBJDMX_BJDID = sor.XLXSBJDMX_BJDID  ");
            SQL.Add(" and   tar.XLXSBJDMX_XH = sor.XLXSBJDMX_XH  ");
            SQL.Add(" and   sor.XLXSBJDMX_BJDID=:pBJDID  ");
            SQL.Add(" and   isnull(sor.XLXSBJDMX_ZDXJBJDID,' ')=' '  ");
            SQL.Add(" and  " + CMISproDataBase.GetWhereEqual("sor.XLXSBJDMX_XH", sXHList));
            SQL.Add("       )  ");
            // TZQZDXJ and ZDXJ use the same 8-digit and iXSWS rounding as the batch statement.
            SQL.Add(" when matched then update set XLXSBJDMX_TZQZDXJ = RoundFix( ");
            SQL.Add(sZDXJGS);
            // 智能先机公式要可能用到round函数
            SQL.Add(" , 8)");
            SQL.Add(" ,XLXSBJDMX_ZDXJ=RoundFix(RoundFix(");
            SQL.Add(sZDXJGS);
            SQL.Add(",8) *(1+XLXSBJDMX_TZZDXJ/100),"+iXSWS+")");
            SQL.ParamByName("pBJDID").Value = sBJDID.Trim();
            dberp.ExecSQL(SQL);
            //2.5)根据明细分录设置中智能先机相关内容计算本单的智能先机价格
            CMISproSession mySession = CMISproSessionManager.GetCurrentSession();
            // The option is read again on every per-line call.
            int iXSWS_JJZD = CMISproConvert.StrToInt(mySession.GetOption(100860000, "BJU054"));
            SQL.Clear();
            SQL.Add(" merge into XLXSBJDMX sor ");
            SQL.Add(" using (");   // 注意这个括号                                    
            // 要考虑到显示机划线先的问题
            SQL.Add(" select XLXSBJDMX_BJDID,XLXSBJDMX_XH, ");
            // The ratio modes are identical to the batch statement; both copies must be changed
            // together.
            if (sZDXJJCLLX.Equals("1"))      //1.进价/先机价
                SQL.Add(" case XLXSBJDMX_BJJE when 0 then 0 else 100- RoundFix(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ/XLXSBJDMX_BJJE," + (iXSWS_JJZD + 2).ToString() + ") *100 end as ZDXJJCL ");
            else if (sZDXJJCLLX.Equals("2")) //2.先机价/进价
                SQL.Add(" case (XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0 then 0 else RoundFix(XLXSBJDMX_BJJE/(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)," + (iXSWS_JJZD + 2).ToString() + ") *100 -100 end as ZDXJJCL ");
            else if (sZDXJJCLLX.Equals("3")) //3.进价/先机价
                SQL.Add(" case XLXSBJDMX_BJJE when 0 then 0 else RoundFix(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ/XLXSBJDMX_BJJE," + (iXSWS_JJZD + 2).ToString() + ") *100 end as ZDXJJCL ");
            else if (sZDXJJCLLX.Equals("4")) //4.(零售价-优惠价)/零售价
                SQL.Add(" case (XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0 then 0 else 100 - RoundFix(XLXSBJDMX_BJDHQCLCB/XLXSBJDMX_ZDXJ," + (iXSWS_JJZD + 2).ToString() + ") *100 end as ZDXJJCL ");
            else if (sZDXJJCLLX.Equals("5"))
                SQL.Add(" case (XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + DealCoefficient + ") when 0 then 0 else RoundFix(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ/(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + DealCoefficient + ")," + (iXSWS_JJZD + 2).ToString() + ") *100 end as ZDXJJCL ");
            else
                SQL.Add(" 0 as ZDXJJCL ");
            SQL.Add(" from XLXSBJDMX ");
            SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sXHList));
            SQL.Add(" ) tar ");
            SQL.Add(" on (  ");
            SQL.Add("       tar.XLXSBJDMX_BJDID = sor.XLXSBJDMX_BJDID  ");
            SQL.Add(" and   tar.XLXSBJDMX_XH = sor.XLXSBJDMX_XH  ");
            SQL.Add(" and   sor.XLXSBJDMX_BJDID=:pBJDID  ");
            SQL.Add(" and  " + CMISproDataBase.GetWhereEqual("sor.XLXSBJDMX_XH", sXHList));
            SQL.Add("       )  ");
            SQL.Add(" when matched then update set XLXSBJDMX_ZDXJJCL = tar.ZDXJJCL ");
            SQL.ParamByName("pBJDID").Value = sBJDID.Trim();
            dberp.ExecSQL(SQL);
        }



    }
}
