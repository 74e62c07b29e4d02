/*
 * Recalculates and stores the factor values for one quote line, clears a deleted quote's data from
 * its related tables, and forwards a set of recalculation overloads. InsertBJDCostItems rebuilds
 * one XLXSBJDYZZ0 row for a quote line. It deletes the old row, inserts a bare key row, reads
 * which factor categories the quote category uses, calls one lookup per category in use, merges
 * their key/value results into one dictionary, and writes them as columns in a single update.
 * AfterDeleteBJD removes or unlinks rows keyed by a quote ID across many tables. The UpdateBJDMX
 * overloads fill in default arguments and hand off, step by step, to a longer overload. Every
 * method reuses the caller's SqlBuilder, clears it before each statement, and runs each statement
 * through the given TDatabase.
 */
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价单常用方法
    /// </summary>
    public partial class XLBJDUtils
    {
        #region 报价单因子值的维护
        /// <summary>
        /// 保存报价单明细的因子值
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="sSQL"></param>
        /// <param name="sBJFLID"></param>
        /// <param name="sBJDID"></param>
        /// <param name="iXH"></param>
        /// <param name="fBJSL"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <param name="sXLDYDJ"></param>
        /// <param name="sXSQYID"></param>
        /// <param name="sPJLX"></param>
        /// <param name="sFKQXNR"></param>
        /// <param name="sSYDWID"></param>
        /// <param name="sJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <param name="sWGCPBZ"></param>
        /// <param name="sXLYSID"></param>
        public static void InsertBJDCostItems(TDatabase dberp, SqlBuilder sSQL, string sBJFLID, string sBJDID, int iXH, double fBJSL, string sXLXHID, string sXLGGID, string sXLBZID, string sXLDYDJ,
            string sXSQYID, string sPJLX, string sFKQXNR, string sSYDWID, string sJLDW, string sBJU003, string sWGCPBZ, string sXLYSID)
        {
            // Deleting the row and then inserting a bare key row means the final update always has
            // exactly this row to hit. Any factor column not set by this call keeps whatever the
            // insert gave it, not a value left over from an earlier save of the same line.
            sSQL.Clear();
            sSQL.Add("delete from XLXSBJDYZZ0 where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH =:pXH ");
            sSQL.ParamByName("pBJDID").Value = sBJDID;
            sSQL.ParamByName("pXH").Value = iXH;
            dberp.ExecSQL(sSQL);

            // The insert sets only the quote ID and the line number. Factor columns are filled
            // later by one update, and only if some lookup returned values.
            sSQL.Clear();
            sSQL.Add("insert into XLXSBJDYZZ0(XLXSBJDYZZ0_BJDID,XLXSBJDYZZ0_XH) ");
            sSQL.Add("values(:pBJDID,:pXH) ");
            sSQL.ParamByName("pBJDID").Value = sBJDID;
            sSQL.ParamByName("pXH").Value = iXH;
            dberp.ExecSQL(sSQL);

            //直接从表里读取相应类别的。
            Dictionary<string, double> dictYZZ = new Dictionary<string, double>();
            // Reads the XLXSTZYZ_TJYS value of every factor linked to the quote category, joining
            // only XLXSTZYZ rows whose XLXSTZYZ_MXBH is 'BJD'. Because of the left join, a factor
            // with no matching XLXSTZYZ row still returns a row, with a null value.
            sSQL.Clear();
            sSQL.Add(@"select XLXSTZYZ_TJYS from XLXSBJFLYZ");
            sSQL.Add(@" left join XLXSTZYZ on XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_YZID=XLXSBJFLYZ_YZID");
            sSQL.Add(@" where XLXSBJFLYZ_BJFLID=:pBJFLID");
            sSQL.Add(@" order by XLXSTZYZ_XSXH,XLXSBJFLYZ_YZID");
            // The category ID is trimmed before it is bound here. The lookups further down receive
            // sBJFLID untrimmed.
            sSQL.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            DataSet dataSetTemp = dberp.OpenDataSet(sSQL);
            // sYZZList collects the distinct values wrapped in commas; for example, rows 1, E, 1
            // give ",1,E,". The surrounding commas make the Contains checks below match whole
            // codes, so ",1," is not found inside ",10,". If the query returns no rows, the list
            // stays empty and no conditional lookup runs.
            string sYZZList = "";
            for (int iTemp = 0; iTemp < dataSetTemp.Tables[0].Rows.Count; iTemp++)
            {
                string sTJYS = dataSetTemp.Tables[0].Rows[iTemp]["XLXSTZYZ_TJYS"].ToString().Trim();
                // Null and blank values both become 空. They enter the list, but no Contains check
                // below looks for 空, so they start no lookup.
                if (sTJYS.Equals(""))
                    sTJYS = "空";

                if (sYZZList.Equals(""))
                    sYZZList = "," + sTJYS + ",";
                else
                {
                    // Skips a code that is already listed, so each code appears once however many
                    // factors share it.
                    if (!sYZZList.Contains("," + sTJYS + ","))
                        sYZZList = sYZZList + sTJYS + ",";
                }
            }

            // fBJSLJS is the quote quantity multiplied by the ratio that GetJLDWHSBL_SL returns
            // for sJLDW and sBJU003. For example, a quantity of 2 with a ratio of 1000 gives 2000.
            // The initial 1 is overwritten at once.
            double iJLXSXS = 1;
            //转换成结算单位,用来计算结算工程量
            iJLXSXS = GetJLDWHSBL_SL(sJLDW, sBJU003);
            double fBJSLJS = fBJSL * iJLXSXS;

            //需要价格的
            var dictTempDJ = GetXXJGIDByXLGGID(sXLGGID, sXLXHID);
            // sZXJM is kept as text and converted with CMISproConvert.StrToFloat at each lookup
            // that needs a number. sXXJGID is passed on unchanged to the F, 7 and G lookups.
            string sZXJM = dictTempDJ["ZXJM"];
            string sXXJGID = dictTempDJ["XXJGID"];
            // The 0 lookup runs for every line whatever sYZZList holds. The flag passed from
            // sWGCPBZ is true only when it equals "Y" exactly, which is an ordinal, case-sensitive
            // comparison.
            Dictionary<string, double> dictYZZ0 = GetBJDYZZ0(sBJFLID, sWGCPBZ.Equals("Y"), false, sJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sXLDYDJ, sBJDID);
            // Each category dictionary starts empty, so a category absent from sYZZList adds
            // nothing to the merge, and the merge loops need no null checks.
            Dictionary<string, double> dictYZZ1 = new Dictionary<string, double>();
            if (sYZZList.Contains(",1,"))
            {
                dictYZZ1 = GetBJDYZZ1(sBJFLID, sPJLX, sJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sXLDYDJ, sBJDID);
            }
            Dictionary<string, double> dictYZZ2 = new Dictionary<string, double>();
            if (sYZZList.Contains(",2,"))
            {
                // Categories 2, 3, 6, E, F, G, H and K receive the converted quantity fBJSLJS.
                dictYZZ2 = GetBJDYZZ2(sBJFLID, sXLDYDJ, fBJSLJS, sXLXHID, sJLDW, sBJU003, sXLGGID, sXLBZID, sBJDID);
            }

            Dictionary<string, double> dictYZZ3 = new Dictionary<string, double>();
            if (sYZZList.Contains(",3,"))
            {
                dictYZZ3 = GetBJDYZZ3(sBJFLID, fBJSLJS, sXLXHID, sXLGGID, sXLBZID, sXLDYDJ, sJLDW, sBJU003, sBJDID);
            }
            Dictionary<string, double> dictYZZE = new Dictionary<string, double>();
            if (sYZZList.Contains(",E,"))
            {
                // Categories E, 5, 7, C, G and H receive the numeric ZXJM value.
                dictYZZE = GetBJDYZZE(sBJFLID, sXLXHID, sXLDYDJ, CMISproConvert.StrToFloat(sZXJM), fBJSLJS, sJLDW, sBJU003, sXLGGID, sXLBZID, sBJDID);
            }
            Dictionary<string, double> dictYZZF = new Dictionary<string, double>();
            if (sYZZList.Contains(",F,"))
            {
                dictYZZF = GetBJDYZZF(sBJFLID, sXLXHID, sXLDYDJ, sXXJGID, fBJSLJS, sJLDW, sBJU003, sBJDID);
            }
            Dictionary<string, double> dictYZZ4 = new Dictionary<string, double>();
            if (sYZZList.Contains(",4,"))
            {
                dictYZZ4 = GetBJDYZZ4(sBJFLID, sXLXHID, sJLDW, sBJU003, sXLGGID, sXLBZID, sXLDYDJ, sBJDID);
            }
            Dictionary<string, double> dictYZZ5 = new Dictionary<string, double>();
            if (sYZZList.Contains(",5,"))
            {
                dictYZZ5 = GetBJDYZZ5(sBJFLID, sXSQYID, sXLXHID, sXLBZID, sXLDYDJ, CMISproConvert.StrToFloat(sZXJM), sJLDW, sBJU003, sXLGGID, sBJDID);
            }
            Dictionary<string, double> dictYZZ6 = new Dictionary<string, double>();
            if (sYZZList.Contains(",6,"))
            {
                dictYZZ6 = GetBJDYZZ6(sBJFLID, fBJSLJS, sJLDW, sBJU003, sBJDID);
            }
            Dictionary<string, double> dictYZZ7 = new Dictionary<string, double>();
            if (sYZZList.Contains(",7,"))
            {
                dictYZZ7 = GetBJDYZZ7(sBJFLID, sXLXHID, sXLDYDJ, sXXJGID, CMISproConvert.StrToFloat(sZXJM), sJLDW, sBJU003, sXLGGID, sXLBZID, sBJDID);
            }
            Dictionary<string, double> dictYZZ8 = new Dictionary<string, double>();
            if (sYZZList.Contains(",8,"))
            {
                dictYZZ8 = GetBJDYZZ8(sBJFLID, sFKQXNR, sJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sXLDYDJ, sBJDID);
            }
            Dictionary<string, double> dictYZZ9 = new Dictionary<string, double>();
            if (sYZZList.Contains(",9,"))
            {
                dictYZZ9 = GetBJDYZZ9(sBJFLID, sXLXHID, sXLDYDJ, sJLDW, sBJU003, sXLGGID, sXLBZID, sBJDID);
            }
            Dictionary<string, double> dictYZZA = new Dictionary<string, double>();
            if (sYZZList.Contains(",A,"))
            {
                dictYZZA = GetBJDYZZA(sBJFLID, sXLXHID, sXLGGID, sXLBZID, sXLDYDJ, sJLDW, sBJU003, sBJDID);
            }

            Dictionary<string, double> dictYZZBZPFYZ = new Dictionary<string, double>();
            if (sYZZList.Contains(",BZPF,"))
            {
                // An empty key skips the lookup and leaves this category empty. Otherwise only the
                // text before the first '|' is used as the factor ID; for example, "A|B" gives
                // "A", and a key without '|' is used whole.
                string sBZPFYZID = GetPrimaryNodeKey(sBJFLID);
                if (!sBZPFYZID.Equals(""))
                {
                    sBZPFYZID = sBZPFYZID.Split('|')[0];
                    dictYZZBZPFYZ = GetBJDBZPFYZZ(sBZPFYZID, sXLXHID, sXLGGID, sXLBZID, sXLDYDJ, sJLDW, sBJU003, sBJDID);
                }
            }

            Dictionary<string, double> dictYZZCPWJPFYZ = new Dictionary<string, double>();
            if (sYZZList.Contains(",CPWJPF,"))
            {
                // Handled the same way as the BZPF branch, but the key comes from
                // GetSecondaryNodeKey. This lookup receives the unconverted quantity fBJSL rather
                // than fBJSLJS.
                string sCPWJPFYZID = GetSecondaryNodeKey(sBJFLID);
                if (!sCPWJPFYZID.Equals(""))
                {
                    sCPWJPFYZID = sCPWJPFYZID.Split('|')[0];
                    dictYZZCPWJPFYZ = GetBJDCPWJPFYZZ(sCPWJPFYZID, sXLXHID, sXLGGID, sXLBZID, sXLDYDJ, sJLDW, sBJU003, sBJDID, fBJSL);
                }
            }

            Dictionary<string, double> dictYZZB = new Dictionary<string, double>();
            if (sYZZList.Contains(",B,"))
            {
                dictYZZB = GetBJDYZZB(sBJFLID, sSYDWID, sJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sXLDYDJ, sBJDID);
            }
            Dictionary<string, double> dictYZZC = new Dictionary<string, double>();
            if (sYZZList.Contains(",C,"))
            {
                // GetBJDYZZC takes the quote ID as its first argument, whereas most other lookups
                // take it last.
                dictYZZC = GetBJDYZZC(sBJDID, sBJFLID, sXLXHID, sXLDYDJ, CMISproConvert.StrToFloat(sZXJM), sJLDW, sBJU003, sXLGGID, sXLBZID);
            }

            Dictionary<string, double> dictYZZD = new Dictionary<string, double>();
            if (sYZZList.Contains(",D,"))
            {
                dictYZZD = GetBJDYZZD(sBJFLID, sXLYSID, sJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sXLDYDJ, sBJDID);
            }

            Dictionary<string, double> dictYZZG = new Dictionary<string, double>();
            if (sYZZList.Contains(",G,"))
            {
                dictYZZG = GetBJDYZZG(sBJFLID, sXLXHID, sXLDYDJ, sXXJGID, CMISproConvert.StrToFloat(sZXJM), fBJSLJS, sJLDW, sBJU003, sBJDID);
            }

            Dictionary<string, double> dictYZZH = new Dictionary<string, double>();
            if (sYZZList.Contains(",H,"))
            {
                dictYZZH = GetBJDYZZH(sBJFLID, sXLXHID, sXLDYDJ, sXLYSID, CMISproConvert.StrToFloat(sZXJM), fBJSLJS, sJLDW, sBJU003, sBJDID);
            }

            Dictionary<string, double> dictYZZK = new Dictionary<string, double>();
            if (sYZZList.Contains(",K,"))
            {
                dictYZZK = GetBJDYZZK(sBJFLID, fBJSLJS, sJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sXLDYDJ, sBJDID);
            }

            // The merges run in a fixed order: 0, 1, 2, 3, E, F, 4–A, BZPF, CPWJPF, B, C, D, G, H,
            // K. When two categories return the same key, the later one wins. Reordering these
            // loops changes the stored values.
            foreach (string sKey in dictYZZ0.Keys)
            {
                // dictYZZ uses the default case-sensitive string comparer. Keys that differ only
                // in case stay separate entries and become separate SET items in the update.
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZ0[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZ0[sTmpKey]);
            }
            foreach (string sKey in dictYZZ1.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZ1[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZ1[sTmpKey]);
            }
            foreach (string sKey in dictYZZ2.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZ2[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZ2[sTmpKey]);
            }
            foreach (string sKey in dictYZZ3.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZ3[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZ3[sTmpKey]);
            }
            foreach (string sKey in dictYZZE.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZE[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZE[sTmpKey]);
            }
            foreach (string sKey in dictYZZF.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZF[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZF[sTmpKey]);
            }
            foreach (string sKey in dictYZZ4.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZ4[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZ4[sTmpKey]);
            }
            foreach (string sKey in dictYZZ5.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZ5[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZ5[sTmpKey]);
            }
            foreach (string sKey in dictYZZ6.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZ6[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZ6[sTmpKey]);
            }
            foreach (string sKey in dictYZZ7.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZ7[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZ7[sTmpKey]);
            }
            foreach (string sKey in dictYZZ8.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZ8[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZ8[sTmpKey]);
            }
            foreach (string sKey in dictYZZ9.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZ9[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZ9[sTmpKey]);
            }
            foreach (string sKey in dictYZZA.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZA[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZA[sTmpKey]);
            }

            foreach (string sKey in dictYZZBZPFYZ.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZBZPFYZ[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZBZPFYZ[sTmpKey]);
            }

            foreach (string sKey in dictYZZCPWJPFYZ.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZCPWJPFYZ[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZCPWJPFYZ[sTmpKey]);
            }

            foreach (string sKey in dictYZZB.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZB[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZB[sTmpKey]);
            }
            foreach (string sKey in dictYZZC.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZC[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZC[sTmpKey]);
            }

            foreach (string sKey in dictYZZD.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZD[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZD[sTmpKey]);
            }

            foreach (string sKey in dictYZZG.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZG[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZG[sTmpKey]);
            }

            foreach (string sKey in dictYZZH.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZH[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZH[sTmpKey]);
            }

            foreach (string sKey in dictYZZK.Keys)
            {
                string sTmpKey = sKey;
                if (dictYZZ.ContainsKey(sTmpKey))
                    dictYZZ[sTmpKey] = dictYZZK[sTmpKey];
                else
                    dictYZZ.Add(sTmpKey, dictYZZK[sTmpKey]);
            }

            // With no merged values the update is skipped, and the row inserted above keeps only
            // its two key columns.
            if (dictYZZ.Keys.Count > 0)
            {
                sSQL.Clear();
                sSQL.Add("update XLXSBJDYZZ0 set ");
                bool bFirstYZZ = true;
                foreach (string sKey in dictYZZ.Keys)
                {
                    // The column name is the key, trimmed and with every "BJ" removed; for
                    // example, key "BJ12" writes XLXSBJDYZZ0_YZZ12. The value goes into the SQL
                    // text as string.Format renders the double, not as a bound parameter.
                    if (bFirstYZZ)
                        sSQL.Add(string.Format("XLXSBJDYZZ0_YZZ{0}={1} ", sKey.Trim().Replace("BJ", ""), dictYZZ[sKey]));
                    else
                        sSQL.Add(string.Format(",XLXSBJDYZZ0_YZZ{0}={1} ", sKey.Trim().Replace("BJ", ""), dictYZZ[sKey]));

                    // After the first SET item, every later item is prefixed with a comma, so the
                    // list has no leading comma.
                    bFirstYZZ = false;
                }
                // The key parameters are bound again after the Clear, as in each earlier
                // statement, so the update targets the row inserted at the start.
                sSQL.Add("where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH ");
                sSQL.ParamByName("pBJDID").Value = sBJDID;
                sSQL.ParamByName("pXH").Value = iXH;
                dberp.ExecSQL(sSQL);
            }
        }
        #endregion

        #region 报价单-删除后处理报价单相关表的数据
        /// <summary>
        /// 删除后处理报价单相关表的数据
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <param name="sBJDID"></param>
        public static void AfterDeleteBJD(TDatabase dberp, SqlBuilder SQL, string sBJDID)
        {
            // Each statement clears the shared builder, binds the quote ID and runs on its own.
            // The detail table XLXSBJDMX goes first, then the factor table that InsertBJDCostItems
            // fills, then the remaining related tables.
            SQL.Clear();
            SQL.Add("delete from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID");
            SQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("delete from XLXSBJDYZZ0 where XLXSBJDYZZ0_BJDID = :XLXSBJDYZZ0_BJDID ");
            SQL.ParamByName("XLXSBJDYZZ0_BJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("delete from XLXSBJDMXFD where XLXSBJDMXFD_BJDID = :XLXSBJDMXFD_BJDID ");
            SQL.ParamByName("XLXSBJDMXFD_BJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("delete from XLXSBJDMXZP where XLXSBJDMXZP_BJDID = :XLXSBJDMXZP_BJDID ");
            SQL.ParamByName("XLXSBJDMXZP_BJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("delete from XLXSBJDCLCB where XLXSBJDCLCB_BJDID = :XLXSBJDCLCB_BJDID ");
            SQL.ParamByName("XLXSBJDCLCB_BJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("delete from XLXSBJDJJYZ where XLXSBJDJJYZ_BJDID = :XLXSBJDJJYZ_BJDID ");
            SQL.ParamByName("XLXSBJDJJYZ_BJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("delete from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID = :XLXSBJDCLHQ_BJDID");
            SQL.ParamByName("XLXSBJDCLHQ_BJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("delete from XLXSBJDWLHQ where XLXSBJDWLHQ_BJDID = :XLXSBJDWLHQ_BJDID");
            SQL.ParamByName("XLXSBJDWLHQ_BJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            // From here on the placeholder is named pBJDID rather than after the column. The name
            // only has to match the placeholder within the same statement.
            SQL.Add("delete from XLXSBJDBDMX where XLXSBJDBDMX_BJDID=:pBJDID");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("delete from XLWBBJDML where XLWBBJDML_BJDID=:pBJDID");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("delete from XLWBBJDLM where XLWBBJDLM_BJDID=:pBJDID");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("delete from XLWBBJDNR where XLWBBJDNR_BJDID=:pBJDID");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("delete from XLWBBJDMX where XLWBBJDMX_BJDID=:pBJDID");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("delete from XLWBBJDMXYZZ where XLWBBJDMXYZZ_BJDID=:pBJDID");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("delete from XLXSBJDYZZC where XLXSBJDYZZC_BJDID=:pBJDID");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("delete from XLXSBJZDCZ where XLXSBJZDCZ_BJDID = :pBJDID");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("delete from XLXSBJKZXX where XLXSBJKZXX_BJDID = :pBJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("delete from XLXSBJDGYJD where XLXSBJDGYJD_BJDID = :pBJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("delete from XLXSBJFKCFMX where XLXSBJFKCFMX_BJDID = :pBJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("delete from BJDCLYLBL where BJDCLYLBL_BJDID = :pBJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("delete from CLYLZDFP where CLYLZDFP_BJDID = :pBJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            // Rows in XLXSBJAIWDJXRW and in XLXSBJAIWD below are not deleted. They stay, and only
            // their quote link column is set to an empty string.
            SQL.Add("update XLXSBJAIWDJXRW set XLXSBJAIWDJXRW_BJDID = '' where XLXSBJAIWDJXRW_BJDID = :pBJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            SQL.Add("update XLXSBJAIWD set XLXSBJAIWD_BJDID = '' where XLXSBJAIWD_BJDID = :pBJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            // BJDLJZSBJRCBLM rows are removed by quote ID like the other tables above.
            SQL.Add("delete from BJDLJZSBJRCBLM where BJDLJZSBJRCBLM_BJDID=:pBJDID");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            SQL.Clear();
            // Here the quote ID is matched against XLJXMX_XLJXDH, and only rows whose
            // XLJXMX_XLJXDJ is 'XSBJ' are deleted. Rows of other document kinds with the same
            // number stay.
            SQL.Add("delete from XLJXMX where XLJXMX_XLJXDH = :pBJDID and XLJXMX_XLJXDJ='XSBJ'");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);
        }
        #endregion

        #region 重新计算报价单明细
        /// <summary>
        /// 重新计算报价单明细
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <param name="sBJFLID"></param>
        /// <param name="sBJDID"></param>
        /// <param name="tmpXSWS"></param>
        /// <param name="sJCLLX"></param>
        /// <param name="sLJJCLLX"></param>
        /// <param name="sCPBJMRXSWS"></param>
        public static void UpdateBJDMX(TDatabase dberp, SqlBuilder SQL, string sBJFLID, string sBJDID, int tmpXSWS, string sJCLLX, string sLJJCLLX, string sCPBJMRXSWS)
        {
            // The shortest form passes an empty sXHList and a minBJDXH of 0, then picks up the
            // next overload's defaults: false for bYBJ, bWG and bFWG; an empty sTLcpList;
            // DateTime.MinValue for tWHSJCondition; false for bYLZD; and 0 as the final argument.
            UpdateBJDMX(dberp, SQL, sBJFLID, sBJDID,tmpXSWS,sJCLLX,sLJJCLLX, sCPBJMRXSWS,"",0);
        }

        /// <summary>
        /// Uses the same defaults as the shortest form but takes a caller-supplied tWHSJCondition.
        /// It skips the intermediate overloads and calls the fifteen-argument overload directly.
        /// </summary>
        public static void UpdateBJDMX(TDatabase dberp, SqlBuilder SQL, string sBJFLID, string sBJDID, int tmpXSWS, string sJCLLX, string sLJJCLLX, string sCPBJMRXSWS, DateTime tWHSJCondition)
        {
            UpdateBJDMX(dberp, SQL, sBJFLID, sBJDID, tmpXSWS, sJCLLX, sLJJCLLX, sCPBJMRXSWS, "", 0, false, false, false, "", tWHSJCondition);
        }

        /// <summary>
        /// Adds line selection through sXHList and minBJDXH, and defaults bYBJ, bWG and bFWG to
        /// false and sTLcpList to an empty string.
        /// </summary>
        public static void UpdateBJDMX(TDatabase dberp, SqlBuilder SQL, string sBJFLID, string sBJDID, int tmpXSWS, string sJCLLX, string sLJJCLLX, string sCPBJMRXSWS,string sXHList,int minBJDXH)
        { 
            UpdateBJDMX(dberp, SQL, sBJFLID, sBJDID, tmpXSWS, sJCLLX, sLJJCLLX, sCPBJMRXSWS, sXHList, minBJDXH,false ,false,false ,"");
        }

        public static void UpdateBJDMX(TDatabase dberp, SqlBuilder SQL, string sBJFLID, string sBJDID, int tmpXSWS, string sJCLLX, string sLJJCLLX, string sCPBJMRXSWS,
            string sXHList, int minBJDXH, bool bYBJ, bool bWG, bool bFWG,string sTLcpList)
        {
            // tWHSJCondition defaults to DateTime.MinValue when the caller does not give one.
            UpdateBJDMX(dberp, SQL, sBJFLID, sBJDID, tmpXSWS, sJCLLX, sLJJCLLX, sCPBJMRXSWS,
               sXHList, minBJDXH, bYBJ, bWG,  bFWG, sTLcpList, DateTime.MinValue);
        }

        public static void UpdateBJDMX(TDatabase dberp, SqlBuilder SQL, string sBJFLID, string sBJDID, int tmpXSWS, string sJCLLX, string sLJJCLLX, string sCPBJMRXSWS, 
            string sXHList, int minBJDXH,bool bYBJ ,bool bWG ,bool bFWG,string sTLcpList, DateTime tWHSJCondition)
        {
            // bYLZD defaults to false. This overload, like the others here, only forwards and has
            // no logic of its own.
            UpdateBJDMX(dberp, SQL, sBJFLID, sBJDID,tmpXSWS,sJCLLX,sLJJCLLX, sCPBJMRXSWS,sXHList,minBJDXH,bYBJ,bWG,bFWG,sTLcpList,tWHSJCondition,false);
        }

        public static void UpdateBJDMX(TDatabase dberp, SqlBuilder SQL, string sBJFLID, string sBJDID, int tmpXSWS, string sJCLLX, string sLJJCLLX, string sCPBJMRXSWS,
            string sXHList, int minBJDXH, bool bYBJ, bool bWG, bool bFWG, string sTLcpList, DateTime tWHSJCondition,bool bYLZD)
        {
            // Every overload above ends here, and this one passes 0 as one more trailing argument
            // to the longest UpdateBJDMX overload.
            UpdateBJDMX(dberp, SQL, sBJFLID, sBJDID, tmpXSWS, sJCLLX, sLJJCLLX, sCPBJMRXSWS,
               sXHList, minBJDXH, bYBJ, bWG,bFWG, sTLcpList, tWHSJCondition, bYLZD, 0);
        }
        #endregion
    }
}
