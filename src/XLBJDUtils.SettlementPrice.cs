/*
 * Computes the JSJ settlement values for quote lines from the formula stored in XLXSBJFL_JSJGS.
 * UpdateJSJGS zeroes JSJG on the selected lines and rewrites the formula into column references. A
 * single MERGE then sets JSJG, JSJJE and, depending on the category's JSJJCLLX, JSJJCL; if it
 * throws, each line is retried through UpdateJSJGSByLine. ComputeSettlementPrice evaluates the
 * same formula in memory for one line from string values, and does so only when a pricing field
 * changed. UpdateYXJJCL derives YXJJCL from ZDXJ and YXJG. The SqlBuilder passed in is shared and
 * is cleared before each statement.
 */
using System;
using System.Data;
using System.Web;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Workflows;
namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        //更新计算公式金额
        public static void UpdateJSJGS(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sBJFLID, string sBJU002, string sBJDXHList, int minBJDXH, bool bYBJ, bool bWBJ, bool bWG, bool bFWG, string sTLcpList, DateTime tWHSJCondition)
        {
            //获取格式化系数
            int iXSWS = string.IsNullOrEmpty(sBJU002) ? 5 : CMISproConvert.StrToInt(sBJU002);
            // The clamped BJU002 value (default 5, range 0..8) only applies when the category's
            // JSJXSWS is 0; a nonzero JSJXSWS replaces it without clamping.
            if (iXSWS < 0)
                iXSWS = 0;
            else if (iXSWS > 8)
                iXSWS = 8;
            // If no category row exists, nothing is reset or recomputed.
            string sJSJGS = "";
            string sMXBH = "";
            SQL.Clear();
            SQL.Add(@" SELECT XLXSBJFL_JSJGS,XLXSBJFL_BJDHQLY,XLXSBJFL_MXBH,XLXSBJFL_JSJXSWS FROM XLXSBJFL where XLXSBJFL_BJFLID = :pXLXSBJFL_BJFLID");
            SQL.ParamByName("pXLXSBJFL_BJFLID").Value = sBJFLID;
            DataSet DsQuery = dberp.OpenDataSet(SQL);
            if (DsQuery.Tables[0].Rows.Count > 0)
            {
                // Example: JSJXSWS "3" sets iXSWS to 3, while "0" keeps the BJU002 digits.
                int tmpXSWS = CMISproConvert.StrToInt(DsQuery.Tables[0].Rows[0]["XLXSBJFL_JSJXSWS"].ToString().Trim());
                if (tmpXSWS != 0) iXSWS = tmpXSWS;
                sJSJGS = DsQuery.Tables[0].Rows[0]["XLXSBJFL_JSJGS"].ToString().Trim();
                //清零
                sMXBH = DsQuery.Tables[0].Rows[0]["XLXSBJFL_MXBH"].ToString().Trim();
                SQL.Clear();
                // Zeroes JSJG on every selected line. Unlike the MERGE below, this reset does not
                // exclude lines with a non-blank ZDXJBJDID, so those lines end with JSJG 0. JSJJE
                // and JSJJCL are not reset here.
                SQL.Add(@" update XLXSBJDMX set XLXSBJDMX_JSJG = 0.0 where XLXSBJDMX_BJDID=:pBJDID ");
                if (!sBJDXHList.Equals(""))
                {
                    SQL.Add("  and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                }
                if (minBJDXH != 0)
                {
                    SQL.Add("and  XLXSBJDMX_XH >= :minBJDXH");
                    SQL.ParamByName("minBJDXH").Value = minBJDXH;
                }
                if (bYBJ) SQL.Add(@" and XLXSBJDMX_JGBBJ<>0.0");
                if (bWBJ) SQL.Add(@" and XLXSBJDMX_JGBBJ=0.0");
                if (bWG) SQL.Add(@" and XLXSBJDMX_WGCPBZ='Y'");
                if (bFWG) SQL.Add(@" and XLXSBJDMX_WGCPBZ<>'Y'");
                if (tWHSJCondition != DateTime.MinValue)
                {
                    SQL.Add(@" and XLXSBJDMX_WHSJ=:pWHSJ");
                    SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
                }
                SQL.ParamByName("pBJDID").Value = sBJDID.Trim();
                dberp.ExecSQL(SQL);

                //根据总价公式更新
                if (!sJSJGS.Equals(""))
                {
                    // The formula may also reference ZDXJ, which maps to the stored
                    // XLXSBJDMX_ZDXJ. Results therefore reflect whatever ZDXJ the lines hold when
                    // this runs. The XXX placeholders keep the "BJ" replacement below from
                    // touching these names.
                    sJSJGS = sJSJGS.Replace("CLCB", "XXX01").Replace("JGBJJ", "XXX02").Replace("JGBBJ", "XXX03").Replace("CPBJ", "XXX04").Replace("ZDXJ", "XXX05").Replace("BJDHQCB", "XXX06");
                    // "BJ01".."BJ20" become the tar.XLXSBJDYZZ0_YZZ columns, for example "BJ05"
                    // becomes "tar.XLXSBJDYZZ0_YZZ05".
                    sJSJGS = sJSJGS.Replace("BJ", "tar.XLXSBJDYZZ0_YZZ");
                    if (sMXBH.Equals("JGE"))
                    {
                        sJSJGS = sJSJGS.Replace("JZ", "tar.XLXSBJDJJYZ_YZZ");
                    }
                    // BJDHQLY "1" reads CLCB from XLXSBJDMX_CLCB and any other value reads it from
                    // XLXSBJDMX_BJDHQCLCB.
                    if (DsQuery.Tables[0].Rows[0]["XLXSBJFL_BJDHQLY"].ToString().Trim().Equals("1"))
                    {
                        sJSJGS = sJSJGS.Replace("XXX01", "sor.XLXSBJDMX_CLCB");
                    }
                    else
                    {
                        sJSJGS = sJSJGS.Replace("XXX01", "sor.XLXSBJDMX_BJDHQCLCB");
                    }
                    sJSJGS = sJSJGS.Replace("XXX02", "sor.XLXSBJDMX_JGBJJ");
                    sJSJGS = sJSJGS.Replace("XXX03", "sor.XLXSBJDMX_JGBBJ");
                    sJSJGS = sJSJGS.Replace("XXX04", "sor.XLXSBJDMX_CPBJ");
                    sJSJGS = sJSJGS.Replace("XXX05", "sor.XLXSBJDMX_ZDXJ");
                    sJSJGS = sJSJGS.Replace("XXX06", "sor.XLXSBJDMX_BJDHQCLCB");
                    // Strips all spaces, turns × into *, and turns a standalone 100 into 100.00,
                    // so "ZDXJ*100" ends as "sor.XLXSBJDMX_ZDXJ*100.00" while 1000 is left alone.
                    sJSJGS = Regex.Replace(sJSJGS.Replace(" ", "").Replace("×", "*"), @"(?<![\w.])100(?![\w.])", "100.00");
                    //增加对round函数的解析
                    sJSJGS = sJSJGS.Replace("round", "roundFix");
                    // Same MERGE shape as the ZDXJ calculation: tar is the selected lines joined
                    // to their factor rows, and the ON clause repeats the filters against sor.
                    SQL.Clear();
                    SQL.Add(@" merge into XLXSBJDMX sor ");
                    SQL.Add(@" using (");
                    SQL.Add(@" select XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCB, XLXSBJDMX_JGBJJ, XLXSBJDMX_JGBBJ, ");
                    SQL.Add(@"   XLXSBJDYZZ0_YZZ01,XLXSBJDYZZ0_YZZ02,XLXSBJDYZZ0_YZZ03,XLXSBJDYZZ0_YZZ04,XLXSBJDYZZ0_YZZ05,     ");
                    SQL.Add(@"   XLXSBJDYZZ0_YZZ06,XLXSBJDYZZ0_YZZ07,XLXSBJDYZZ0_YZZ08,XLXSBJDYZZ0_YZZ09,XLXSBJDYZZ0_YZZ10, ");
                    SQL.Add(@"   XLXSBJDYZZ0_YZZ11,XLXSBJDYZZ0_YZZ12,XLXSBJDYZZ0_YZZ13,XLXSBJDYZZ0_YZZ14,XLXSBJDYZZ0_YZZ15,     ");
                    SQL.Add(@"   XLXSBJDYZZ0_YZZ16,XLXSBJDYZZ0_YZZ17,XLXSBJDYZZ0_YZZ18,XLXSBJDYZZ0_YZZ19,XLXSBJDYZZ0_YZZ20 ");
                    if (sMXBH.Equals("JGE"))
                    {
                        SQL.Add(@"   ,XLXSBJDJJYZ_YZZ01,XLXSBJDJJYZ_YZZ02,XLXSBJDJJYZ_YZZ03,XLXSBJDJJYZ_YZZ04,XLXSBJDJJYZ_YZZ05,     ");
                        SQL.Add(@"   XLXSBJDJJYZ_YZZ06,XLXSBJDJJYZ_YZZ07,XLXSBJDJJYZ_YZZ08,XLXSBJDJJYZ_YZZ09,XLXSBJDJJYZ_YZZ10");
                    }
                    SQL.Add(@"  from XLXSBJDMX ");
                    SQL.Add(@"   left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID = XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH = XLXSBJDMX_XH ");
                    if (sMXBH.Equals("JGE")) SQL.Add(@"   left join XLXSBJDJJYZ on XLXSBJDJJYZ_BJDID = XLXSBJDMX_BJDID and XLXSBJDJJYZ_XH = XLXSBJDMX_XH ");
                    SQL.Add(@" where XLXSBJDMX_BJDID=:pBJDID ");
                    if (!sBJDXHList.Equals(""))
                    {
                        SQL.Add("  and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                    }
                    if (minBJDXH != 0)
                    {
                        SQL.Add("and  XLXSBJDMX_XH >= :minBJDXH");
                        SQL.ParamByName("minBJDXH").Value = minBJDXH;
                    }
                    if (bYBJ) SQL.Add(@" and XLXSBJDMX_JGBBJ<>0.0");
                    if (bWBJ) SQL.Add(@" and XLXSBJDMX_JGBBJ=0.0");
                    if (bWG) SQL.Add(@" and XLXSBJDMX_WGCPBZ='Y'");
                    if (bFWG) SQL.Add(@" and XLXSBJDMX_WGCPBZ<>'Y'");
                    if (tWHSJCondition != DateTime.MinValue)
                    {
                        SQL.Add(@" and XLXSBJDMX_WHSJ=:pWHSJ");
                        SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
                    }
                    SQL.Add(@"       ) tar ");
                    SQL.Add(@" on (  ");
                    SQL.Add(@"       tar.XLXSBJDMX_BJDID = sor.XLXSBJDMX_BJDID  ");
                    SQL.Add(@" and   tar.XLXSBJDMX_XH = sor.XLXSBJDMX_XH  ");
                    SQL.Add(@" and   sor.XLXSBJDMX_BJDID=:pBJDID  ");
                    // Lines with a non-blank ZDXJBJDID are not updated, so they keep the 0 from
                    // the reset.
                    SQL.Add(@" and   isnull(sor.XLXSBJDMX_ZDXJBJDID,' ') = ' '  ");
                    if (!sBJDXHList.Equals(""))
                    {
                        SQL.Add("  and " + CMISproDataBase.GetWhereEqual("sor.XLXSBJDMX_XH", sBJDXHList));
                    }
                    if (minBJDXH != 0)
                    {
                        SQL.Add("and  sor.XLXSBJDMX_XH >= :minBJDXH");
                        SQL.ParamByName("minBJDXH").Value = minBJDXH;
                    }
                    if (bYBJ) SQL.Add(@" and sor.XLXSBJDMX_JGBBJ<>0.0");
                    if (bWBJ) SQL.Add(@" and sor.XLXSBJDMX_JGBBJ=0.0");
                    if (bWG) SQL.Add(@" and isnull(sor.XLXSBJDMX_WGCPBZ,' ')='Y'");
                    if (bFWG) SQL.Add(@" and isnull(sor.XLXSBJDMX_WGCPBZ,' ')<>'Y'");
                    if (tWHSJCondition != DateTime.MinValue)
                    {
                        SQL.Add(@" and XLXSBJDMX_WHSJ=:pWHSJ");
                        SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
                    }
                    SQL.Add(@"       )  ");
                    // JSJG is the formula rounded to iXSWS digits. JSJJE is that rounded value
                    // times BJSL, rounded to 2 digits. For example, a formula value of 12.3456
                    // with iXSWS 2 and BJSL 3 gives JSJG 12.35 and JSJJE 37.05.
                    SQL.Add(@" when matched then update set XLXSBJDMX_JSJG= RoundFix( ");
					SQL.Add(sJSJGS);
                    SQL.Add(@" ," + iXSWS.ToString() + " )");
                    string strJSJE = "RoundFix( RoundFix(" + sJSJGS + "," + iXSWS.ToString() + ")*XLXSBJDMX_BJSL , 2)";
                    SQL.Add(@" , XLXSBJDMX_JSJJE=" + strJSJE);

                    // The mode comes from the category data returned by GetBJFLXX. The JSJJE
                    // expression is repeated inside each JSJJCL expression, so the formula is
                    // evaluated again there. With BJJE 50 and JSJJE 37.05, mode 1 gives
                    // 100×12.95/50 = 25.9. Mode 2 divides by JSJJE instead and gives 34.95, and
                    // mode 3 gives 100×37.05/50 = 74.1. Any other mode leaves JSJJCL unchanged.
                    string sYXJGJSFS = GetBJFLXX(sBJFLID).XLXSBJFL_JSJJCLLX;
                    if (sYXJGJSFS.Equals("1"))
                    {
                        SQL.Add(string.Format(@" , XLXSBJDMX_JSJJCL=case when  XLXSBJDMX_BJJE=0 then 0 else RoundFix(100*(XLXSBJDMX_BJJE-{0})/XLXSBJDMX_BJJE,2) end   ", strJSJE));
                    }
                    else if (sYXJGJSFS.Equals("2"))
                    {
                        SQL.Add(string.Format(@" , XLXSBJDMX_JSJJCL=case when  {0}=0 then 0 else RoundFix(100*(XLXSBJDMX_BJJE-{0})/{0},2) end   ", strJSJE));
                    }
                    else if (sYXJGJSFS.Equals("3"))
                    {
                        SQL.Add(string.Format(@" , XLXSBJDMX_JSJJCL=case when  XLXSBJDMX_BJJE=0 then 0 else RoundFix(100*({0})/XLXSBJDMX_BJJE,2) end   ", strJSJE));
                    }			
                    SQL.ParamByName("pBJDID").Value = sBJDID.Trim();
                    string strSQL = SQL.Text;
                    // A failure of the single statement triggers the per-line retry below.
                    try
                    {
                        dberp.ExecSQL(SQL);
                    }
                    catch
                    {
						//计算公式存在异常时逐行更新
						string sXH = "";
                        SQL.Clear();
                        // Lists the selected lines in XH order, using the same filters as the
                        // reset.
                        SQL.Add(@" select XLXSBJDMX_BJDID, XLXSBJDMX_XH from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID ");
                        if (!sBJDXHList.Equals(""))
                        {
                            SQL.Add("  and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                        }
                        if (minBJDXH != 0)
                        {
                            SQL.Add("and  XLXSBJDMX_XH >= :minBJDXH");
                            SQL.ParamByName("minBJDXH").Value = minBJDXH;
                        }
                        if (bYBJ) SQL.Add(@" and XLXSBJDMX_JGBBJ<>0.0");
                        if (bWBJ) SQL.Add(@" and XLXSBJDMX_JGBBJ=0.0");
                        if (bWG) SQL.Add(@" and XLXSBJDMX_WGCPBZ='Y'");
                        if (bFWG) SQL.Add(@" and XLXSBJDMX_WGCPBZ<>'Y'");
                        if (tWHSJCondition != DateTime.MinValue)
                        {
                            SQL.Add(@" and XLXSBJDMX_WHSJ=:pWHSJ");
                            SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
                        }
                        SQL.Add(@"   order by XLXSBJDMX_XH ");
                        SQL.ParamByName("pBJDID").Value = sBJDID.Trim();
                        DataSet DsExeQuery = dberp.OpenDataSet(SQL);
                        if (DsExeQuery.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < DsExeQuery.Tables[0].Rows.Count; i++)
                            {
                                sXH = DsExeQuery.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim();
                                try
                                {
                                    // Each line is updated alone, and its exception is discarded,
                                    // so a line whose formula fails keeps JSJG 0 and the loop
                                    // continues.
                                    UpdateJSJGSByLine(dberp, SQL, sBJDID, sBJFLID, sJSJGS, iXSWS, sXH, sMXBH);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns sJSJ unchanged unless dicChanedField contains at least one of the pricing field
        /// keys, the category row exists and its formula is non-empty. Only the dictionary's keys
        /// are checked, and it must not be null. The result is the formula evaluated with the given
        /// values, rounded to tmpXSWS digits, or to JSJXSWS when that is nonzero. It is returned as
        /// text, and "0" is returned when evaluation throws.
        /// </summary>
        public static string ComputeSettlementPrice(string sCLCB, string sBJDHQCLCB,string sJGBJJ, string sJGBBJ, string sCPBJ, string sZDXJ,
                                    string sYZZ01, string sYZZ02, string sYZZ03, string sYZZ04, string sYZZ05,
                                    string sYZZ06, string sYZZ07, string sYZZ08, string sYZZ09, string sYZZ10,
                                    string sYZZ11, string sYZZ12, string sYZZ13, string sYZZ14, string sYZZ15,
                                    string sYZZ16, string sYZZ17, string sYZZ18, string sYZZ19, string sYZZ20,
                                    Dictionary<string, string> dicChanedField, string sJSJ, string sBJFLID, int tmpXSWS, string sUpdJJYZList)
        {
            bool bUpdField = false;
            //定价因子发生修改
            string sFactField = "XLXSBJDMX_CLCB,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_JGBJJ,XLXSBJDMX_JGBBJ,XLXSBJDMX_CPBJ,XLXSBJDMX_ZDXJ,TZYZ_BJ01,TZYZ_BJ02,TZYZ_BJ03,TZYZ_BJ04,TZYZ_BJ05,TZYZ_BJ06,TZYZ_BJ07,TZYZ_BJ08,TZYZ_BJ09,TZYZ_BJ10,TZYZ_BJ11,TZYZ_BJ12,TZYZ_BJ13,TZYZ_BJ14,TZYZ_BJ15,TZYZ_BJ16,TZYZ_BJ17,TZYZ_BJ18,TZYZ_BJ19,TZYZ_BJ20";
            string[] arrTemp = sFactField.Split(',');
            foreach (string strField in arrTemp)
            {
                if (dicChanedField.ContainsKey(strField))
                {
                    bUpdField = true;
                    break;
                }
            }
            if (bUpdField)
            {
                // Opens its own "DBERP" database and SqlBuilder instead of taking them from the
                // caller.
                TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(DBERP);
                SQL.Clear();
                SQL.Add(" SELECT XLXSBJFL_JSJGS,XLXSBJFL_BJDHQLY,XLXSBJFL_MXBH,XLXSBJFL_JSJXSWS FROM XLXSBJFL where XLXSBJFL_BJFLID = :pXLXSBJFL_BJFLID");
                SQL.ParamByName("pXLXSBJFL_BJFLID").Value = sBJFLID;
                DataSet DsQuery = DBERP.OpenDataSet(SQL);
                if (DsQuery.Tables[0].Rows.Count > 0)
                {
                    // A zero JSJXSWS keeps the tmpXSWS passed in.
                    int tmpTmpXSWS = CMISproConvert.StrToInt(DsQuery.Tables[0].Rows[0]["XLXSBJFL_JSJXSWS"].ToString().Trim());
                    if (tmpTmpXSWS != 0) tmpXSWS = tmpTmpXSWS;
                    if (!DsQuery.Tables[0].Rows[0]["XLXSBJFL_JSJGS"].ToString().Trim().Equals(""))
                    {
                        // Blank factors become "0" so the expression still has a number in their
                        // place. Other values are inserted as given, so they must be numeric text.
                        // Every factor must be non-null because Trim is called on it.
                        sYZZ01 = sYZZ01.Trim().Equals("") ? "0" : sYZZ01.Trim();
                        sYZZ02 = sYZZ02.Trim().Equals("") ? "0" : sYZZ02.Trim();
                        sYZZ03 = sYZZ03.Trim().Equals("") ? "0" : sYZZ03.Trim();
                        sYZZ04 = sYZZ04.Trim().Equals("") ? "0" : sYZZ04.Trim();
                        sYZZ05 = sYZZ05.Trim().Equals("") ? "0" : sYZZ05.Trim();
                        sYZZ06 = sYZZ06.Trim().Equals("") ? "0" : sYZZ06.Trim();
                        sYZZ07 = sYZZ07.Trim().Equals("") ? "0" : sYZZ07.Trim();
                        sYZZ08 = sYZZ08.Trim().Equals("") ? "0" : sYZZ08.Trim();
                        sYZZ09 = sYZZ09.Trim().Equals("") ? "0" : sYZZ09.Trim();
                        sYZZ10 = sYZZ10.Trim().Equals("") ? "0" : sYZZ10.Trim();
                        sYZZ11 = sYZZ11.Trim().Equals("") ? "0" : sYZZ11.Trim();
                        sYZZ12 = sYZZ12.Trim().Equals("") ? "0" : sYZZ12.Trim();
                        sYZZ13 = sYZZ13.Trim().Equals("") ? "0" : sYZZ13.Trim();
                        sYZZ14 = sYZZ14.Trim().Equals("") ? "0" : sYZZ14.Trim();
                        sYZZ15 = sYZZ15.Trim().Equals("") ? "0" : sYZZ15.Trim();
                        sYZZ16 = sYZZ16.Trim().Equals("") ? "0" : sYZZ16.Trim();
                        sYZZ17 = sYZZ17.Trim().Equals("") ? "0" : sYZZ17.Trim();
                        sYZZ18 = sYZZ18.Trim().Equals("") ? "0" : sYZZ18.Trim();
                        sYZZ19 = sYZZ19.Trim().Equals("") ? "0" : sYZZ19.Trim();
                        sYZZ20 = sYZZ20.Trim().Equals("") ? "0" : sYZZ20.Trim();

                        //获取表达式
                        string strExpress = DsQuery.Tables[0].Rows[0]["XLXSBJFL_JSJGS"].ToString().Trim();
                        // Values are substituted as text, not as column references. BJDHQLY "1"
                        // puts sCLCB in place of CLCB; any other value puts sBJDHQCLCB there.
                        if (DsQuery.Tables[0].Rows[0]["XLXSBJFL_BJDHQLY"].ToString().Trim().Equals("1"))
                        {
                            strExpress = strExpress.Replace("CLCB", sCLCB);
                        }
                        else
                        {                            
                            strExpress = strExpress.Replace("CLCB", sBJDHQCLCB);
                        }
                        // The named fields are replaced before the BJ01..BJ20 tokens, so names
                        // containing "BJ" are already gone when the factor tokens are replaced.
                        strExpress = strExpress.Replace("JGBJJ", sJGBJJ).Replace("JGBBJ", sJGBBJ).Replace("CPBJ", sCPBJ).Replace("ZDXJ", sZDXJ).Replace("BJDHQCB", sBJDHQCLCB);
                        // No 100.00 or roundFix rewrite is done here, because the text is
                        // evaluated by gtExpression rather than by the database.
                        strExpress = strExpress.Replace(" ", "").Replace("×", "*");
                        // Example: "CPBJ*BJ03" with sCPBJ "10" and sYZZ03 "1.2" becomes "10*1.2",
                        // which evaluates to 12.
                        strExpress = strExpress.Replace("BJ01", sYZZ01).Replace("BJ02", sYZZ02).Replace("BJ03", sYZZ03).Replace("BJ04", sYZZ04).Replace("BJ05", sYZZ05);
                        strExpress = strExpress.Replace("BJ06", sYZZ06).Replace("BJ07", sYZZ07).Replace("BJ08", sYZZ08).Replace("BJ09", sYZZ09).Replace("BJ10", sYZZ10);
                        strExpress = strExpress.Replace("BJ11", sYZZ11).Replace("BJ12", sYZZ12).Replace("BJ13", sYZZ13).Replace("BJ14", sYZZ14).Replace("BJ15", sYZZ15);
                        strExpress = strExpress.Replace("BJ16", sYZZ16).Replace("BJ17", sYZZ17).Replace("BJ18", sYZZ18).Replace("BJ19", sYZZ19).Replace("BJ20", sYZZ20);

                        //级差依据默认值加载
                        if (DsQuery.Tables[0].Rows[0]["XLXSBJFL_MXBH"].ToString().Trim().Equals("JGE"))
                        {
                            // For JGE, sUpdJJYZList must carry at least ten values separated by
                            // '|'. These fill JZ01..JZ10 in order, and fewer values throw
                            // IndexOutOfRangeException here, outside the try.
                            string[] arrJJYZ = sUpdJJYZList.Trim().Split('|');
                            strExpress = strExpress.Replace("JZ01", arrJJYZ[0]).Replace("JZ02", arrJJYZ[1]).Replace("JZ03", arrJJYZ[2]).Replace("JZ04", arrJJYZ[3]).Replace("JZ05", arrJJYZ[4]);
                            strExpress = strExpress.Replace("JZ06", arrJJYZ[5]).Replace("JZ07", arrJJYZ[6]).Replace("JZ08", arrJJYZ[7]).Replace("JZ09", arrJJYZ[8]).Replace("JZ10", arrJJYZ[9]);
                        }
                        double iResult = 0;
                        gtExpression arithConvert = new gtExpression();
                        try
                        {
                            // Any evaluation or rounding exception is turned into a result of 0.
                            iResult = NumberUtils.RoundX(arithConvert.Evaluate(strExpress), tmpXSWS);
                        }
                        catch
                        {
                            iResult = 0;
                        }
                        // sJSJ becomes the computed result and is returned at the end.
                        sJSJ = iResult.ToString().Trim();
                    }
                }
            }
            return sJSJ;
        }

        /// <summary>
        /// Runs the batch JSJ MERGE for the XH values in sXHList only, without the other filters.
        /// sJSJGS must already be rewritten into tar./sor. column references. Category data is
        /// looked up again on every call, and exceptions are left for the caller's per-line catch.
        /// </summary>
        private static void UpdateJSJGSByLine(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sBJFLID, string sJSJGS, int iXSWS, string sXHList, string sMXBH)
        {
            SQL.Clear();
            SQL.Add(@" merge into XLXSBJDMX sor ");
            SQL.Add(@" using (");
            SQL.Add(@" select XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCB, XLXSBJDMX_JGBJJ, XLXSBJDMX_JGBBJ, ");
            SQL.Add(@"   XLXSBJDYZZ0_YZZ01,XLXSBJDYZZ0_YZZ02,XLXSBJDYZZ0_YZZ03,XLXSBJDYZZ0_YZZ04,XLXSBJDYZZ0_YZZ05,     ");
            SQL.Add(@"   XLXSBJDYZZ0_YZZ06,XLXSBJDYZZ0_YZZ07,XLXSBJDYZZ0_YZZ08,XLXSBJDYZZ0_YZZ09,XLXSBJDYZZ0_YZZ10, ");
            SQL.Add(@"   XLXSBJDYZZ0_YZZ11,XLXSBJDYZZ0_YZZ12,XLXSBJDYZZ0_YZZ13,XLXSBJDYZZ0_YZZ14,XLXSBJDYZZ0_YZZ15,     ");
            SQL.Add(@"   XLXSBJDYZZ0_YZZ16,XLXSBJDYZZ0_YZZ17,XLXSBJDYZZ0_YZZ18,XLXSBJDYZZ0_YZZ19,XLXSBJDYZZ0_YZZ20 ");
            if (sMXBH.Equals("JGE"))
            {
                SQL.Add(@"   ,XLXSBJDJJYZ_YZZ01,XLXSBJDJJYZ_YZZ02,XLXSBJDJJYZ_YZZ03,XLXSBJDJJYZ_YZZ04,XLXSBJDJJYZ_YZZ05,     ");
                SQL.Add(@"   XLXSBJDJJYZ_YZZ06,XLXSBJDJJYZ_YZZ07,XLXSBJDJJYZ_YZZ08,XLXSBJDJJYZ_YZZ09,XLXSBJDJJYZ_YZZ10");
            }
            SQL.Add(@"  from XLXSBJDMX ");
            SQL.Add(@"   left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID = XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH = XLXSBJDMX_XH ");
            if (sMXBH.Equals("JGE")) SQL.Add(@"   left join XLXSBJDJJYZ on XLXSBJDJJYZ_BJDID = XLXSBJDMX_BJDID and XLXSBJDJJYZ_XH = XLXSBJDMX_XH ");
            SQL.Add(@" where XLXSBJDMX_BJDID=:pBJDID and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sXHList));
            SQL.Add(@"       ) tar ");
            SQL.Add(@" on (  ");
            SQL.Add(@"       tar.XLXSBJDMX_BJDID = sor.XLXSBJDMX_BJDID  ");
            SQL.Add(@" and   tar.XLXSBJDMX_XH = sor.XLXSBJDMX_XH  ");
            SQL.Add(@" and   sor.XLXSBJDMX_BJDID=:pBJDID  ");
            // Same ZDXJBJDID exclusion as the batch MERGE.
            SQL.Add(@" and   isnull(sor.XLXSBJDMX_ZDXJBJDID,' ')=' '  ");
            SQL.Add(@" and  " + CMISproDataBase.GetWhereEqual("sor.XLXSBJDMX_XH", sXHList));
            SQL.Add(@"       )  ");
            SQL.Add(@" when matched then update set XLXSBJDMX_JSJG = RoundFix( ");
            SQL.Add(sJSJGS);
            SQL.Add(@" ," + iXSWS.ToString() + " )");
            // Same JSJG, JSJJE and JSJJCL expressions as the batch statement; changes must be made
            // in both places.
            string strJSJE = "RoundFix( RoundFix(" + sJSJGS + "," + iXSWS.ToString() + ")*XLXSBJDMX_BJSL , 2)";
            SQL.Add(@" , XLXSBJDMX_JSJJE=" + strJSJE);

            string sYXJGJSFS = GetBJFLXX(sBJFLID).XLXSBJFL_JSJJCLLX;
            if (sYXJGJSFS.Equals("1"))
            {
                SQL.Add(string.Format(@" , XLXSBJDMX_JSJJCL=case when  XLXSBJDMX_BJJE=0 then 0 else RoundFix(100*(XLXSBJDMX_BJJE-{0})/XLXSBJDMX_BJJE,2) end   ", strJSJE));
            }
            else if (sYXJGJSFS.Equals("2"))
            {
                SQL.Add(string.Format(@" , XLXSBJDMX_JSJJCL=case when  {0}=0 then 0 else RoundFix(100*(XLXSBJDMX_BJJE-{0})/{0},2) end   ", strJSJE));
            }
            else if (sYXJGJSFS.Equals("3"))
            {
                SQL.Add(string.Format(@" , XLXSBJDMX_JSJJCL=case when  XLXSBJDMX_BJJE=0 then 0 else RoundFix(100*({0})/XLXSBJDMX_BJJE,2) end   ", strJSJE));
            }				
            SQL.ParamByName("pBJDID").Value = sBJDID.Trim();
            dberp.ExecSQL(SQL);
        }
        
		//更新优选级差策略
        public static void UpdateYXJJCL(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sBJFLID, string sBJDXHList, int minBJDXH, bool bYBJ, bool bWBJ, bool bWG, bool bFWG, string sTLcpList, DateTime tWHSJCondition)
        {
            // Returns at once when the category's YXJJCLLX is empty; any non-empty value uses the
            // same calculation.
            string sJSFS = GetBJFLXX(sBJFLID).XLXSBJFL_YXJJCLLX;
            if (sJSFS.Equals("")) return;
            SQL.Clear();
            // YXJJCL is (1 − ZDXJ/YXJG) rounded to 4 digits, times 100, and 0 when YXJG is 0; ZDXJ
            // 80 and YXJG 100 give 20. Lines with a non-blank ZDXJBJDID are skipped, and the
            // selection filters match those used by the ZDXJ update.
            SQL.Add(@" update XLXSBJDMX set XLXSBJDMX_YXJJCL = (case when XLXSBJDMX_YXJG=0 then 0 else round((1-XLXSBJDMX_ZDXJ/XLXSBJDMX_YXJG),4)*100 end) where XLXSBJDMX_BJDID=:pBJDID  and isnull(XLXSBJDMX_ZDXJBJDID,' ') = ' ' ");
            if (!sBJDXHList.Equals(""))
            {
                SQL.Add("  and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
            }
            if (minBJDXH != 0)
            {
                SQL.Add("and  XLXSBJDMX_XH >= :minBJDXH");
                SQL.ParamByName("minBJDXH").Value = minBJDXH;
            }
            if (bYBJ) SQL.Add(@" and XLXSBJDMX_JGBBJ<>0.0");
            if (bWBJ) SQL.Add(@" and XLXSBJDMX_JGBBJ=0.0");
            if (bWG) SQL.Add(@" and XLXSBJDMX_WGCPBZ='Y'");
            if (bFWG) SQL.Add(@" and XLXSBJDMX_WGCPBZ<>'Y'");
            if (tWHSJCondition != DateTime.MinValue)
            {
                SQL.Add(@" and XLXSBJDMX_WHSJ=:pWHSJ");
                SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
            }
            SQL.ParamByName("pBJDID").Value = sBJDID.Trim();
            dberp.ExecSQL(SQL);
        }
    }
}
