/*
 * Computes cable-quote price figures by putting prices and factor values into formula text and
 * evaluating it with gtExpression: an adjusted cost price, a minimum price read from a category
 * formula, and several percentage ratios returned as text. It also groups a category's factor ids
 * by adjustment-condition code, and recalculates the stored factor values of quote detail rows.
 * GetDicTJYZList fills a map keyed "sTJYSList" plus a condition code. The AddXLXSBJDYZZ0 overloads
 * pass that map to the full version, which reads the filtered detail rows, can first insert
 * missing factor rows, and then writes one update per row. Formula failures become 0, and database
 * failures in the recalculation go into sErrorNum.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace BraraRia.CableSalesQuote
{
    using System.Data.OleDb;
    using BraraRia.N_MISPRO;
    using BraraRia.N_MISPRO.N_Common;
    using BraraRia.N_MISPRO.Utility;
    using BraraRia.N_MISPRO.N_Page;
    using BraraRia.N_MISPRO.Web;
    using BraraRia.N_MISPRO.Upload;
    using BraraRia.N_MISPRO.N_Query;
    using BraraRia.N_MISPRO.N_Frame;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MISPRO.Audit;
    using BraraRia.N_MISPRO.N_Workflow;

    public partial class XLBJDUtils
    {
        /// <summary>
        /// 调整或取成本价
        /// </summary>
        /// <param name="sJGBBJ"></param>
        /// <param name="sorYZZ01"></param>
        /// <param name="sorYZZ02"></param>
        /// <param name="sorYZZ03"></param>
        /// <param name="sorYZZ04"></param>
        /// <param name="sorYZZ05"></param>
        /// <param name="sorYZZ06"></param>
        /// <param name="sorYZZ07"></param>
        /// <param name="sorYZZ08"></param>
        /// <param name="sorYZZ09"></param>
        /// <param name="sorYZZ10"></param>
        /// <param name="sorYZZ11"></param>
        /// <param name="sorYZZ12"></param>
        /// <param name="sorYZZ13"></param>
        /// <param name="sorYZZ14"></param>
        /// <param name="sorYZZ15"></param>
        /// <param name="sorYZZ16"></param>
        /// <param name="sorYZZ17"></param>
        /// <param name="sorYZZ18"></param>
        /// <param name="sorYZZ19"></param>
        /// <param name="sorYZZ20"></param>
        /// <param name="dicChangedField"></param>
        /// <param name="sTZQCPBJGS"></param>
        /// <param name="sorTZZDXJ"></param>
        /// <returns></returns>
        public static double GetTZQCPBJ(string sJGBBJ,
                                        string sorYZZ01, string sorYZZ02, string sorYZZ03, string sorYZZ04, string sorYZZ05, string sorYZZ06, string sorYZZ07, string sorYZZ08, string sorYZZ09, string sorYZZ10,
                                        string sorYZZ11, string sorYZZ12, string sorYZZ13, string sorYZZ14, string sorYZZ15, string sorYZZ16, string sorYZZ17, string sorYZZ18, string sorYZZ19, string sorYZZ20,
                                        Dictionary<string, string> dicChangedField, string sTZQCPBJGS, string sorTZZDXJ)
        {
            // A base price of "0" or blank returns 0 before any formula work. A null base price
            // throws here.
            if (sJGBBJ.Trim().Equals("0") || sJGBBJ.Trim().Equals(""))
            {
                return 0;
            }

            // Copies the twenty factor values and the total into locals. The map overrides and the
            // blank-to-zero pass then work on one set of variables, and the caller's arguments are
            // not reassigned.
            string sTZYZ_BJ01 = sorYZZ01, sTZYZ_BJ02 = sorYZZ02, sTZYZ_BJ03 = sorYZZ03, sTZYZ_BJ04 = sorYZZ04, sTZYZ_BJ05 = sorYZZ05,
                   sTZYZ_BJ06 = sorYZZ06, sTZYZ_BJ07 = sorYZZ07, sTZYZ_BJ08 = sorYZZ08, sTZYZ_BJ09 = sorYZZ09, sTZYZ_BJ10 = sorYZZ10,
                   sTZYZ_BJ11 = sorYZZ11, sTZYZ_BJ12 = sorYZZ12, sTZYZ_BJ13 = sorYZZ13, sTZYZ_BJ14 = sorYZZ14, sTZYZ_BJ15 = sorYZZ15,
                   sTZYZ_BJ16 = sorYZZ16, sTZYZ_BJ17 = sorYZZ17, sTZYZ_BJ18 = sorYZZ18, sTZYZ_BJ19 = sorYZZ19, sTZYZ_BJ20 = sorYZZ20,
                   sTZZDXJ = sorTZZDXJ;

            // Values in the changed-field map win over the passed ones. The total uses key
            // XLXSBJDMX_TZZDXJ rather than the TZYZ_ prefix.
            if (dicChangedField.ContainsKey("TZYZ_BJ01")) { sTZYZ_BJ01 = dicChangedField["TZYZ_BJ01"]; }
            if (dicChangedField.ContainsKey("TZYZ_BJ02")) { sTZYZ_BJ02 = dicChangedField["TZYZ_BJ02"]; }
            if (dicChangedField.ContainsKey("TZYZ_BJ03")) { sTZYZ_BJ03 = dicChangedField["TZYZ_BJ03"]; }
            if (dicChangedField.ContainsKey("TZYZ_BJ04")) { sTZYZ_BJ04 = dicChangedField["TZYZ_BJ04"]; }
            if (dicChangedField.ContainsKey("TZYZ_BJ05")) { sTZYZ_BJ05 = dicChangedField["TZYZ_BJ05"]; }
            if (dicChangedField.ContainsKey("TZYZ_BJ06")) { sTZYZ_BJ06 = dicChangedField["TZYZ_BJ06"]; }
            if (dicChangedField.ContainsKey("TZYZ_BJ07")) { sTZYZ_BJ07 = dicChangedField["TZYZ_BJ07"]; }
            if (dicChangedField.ContainsKey("TZYZ_BJ08")) { sTZYZ_BJ08 = dicChangedField["TZYZ_BJ08"]; }
            if (dicChangedField.ContainsKey("TZYZ_BJ09")) { sTZYZ_BJ09 = dicChangedField["TZYZ_BJ09"]; }
            if (dicChangedField.ContainsKey("TZYZ_BJ10")) { sTZYZ_BJ10 = dicChangedField["TZYZ_BJ10"]; }
            if (dicChangedField.ContainsKey("TZYZ_BJ11")) { sTZYZ_BJ11 = dicChangedField["TZYZ_BJ11"]; }
            if (dicChangedField.ContainsKey("TZYZ_BJ12")) { sTZYZ_BJ12 = dicChangedField["TZYZ_BJ12"]; }
            if (dicChangedField.ContainsKey("TZYZ_BJ13")) { sTZYZ_BJ13 = dicChangedField["TZYZ_BJ13"]; }
            if (dicChangedField.ContainsKey("TZYZ_BJ14")) { sTZYZ_BJ14 = dicChangedField["TZYZ_BJ14"]; }
            if (dicChangedField.ContainsKey("TZYZ_BJ15")) { sTZYZ_BJ15 = dicChangedField["TZYZ_BJ15"]; }
            if (dicChangedField.ContainsKey("TZYZ_BJ16")) { sTZYZ_BJ16 = dicChangedField["TZYZ_BJ16"]; }
            if (dicChangedField.ContainsKey("TZYZ_BJ17")) { sTZYZ_BJ17 = dicChangedField["TZYZ_BJ17"]; }
            if (dicChangedField.ContainsKey("TZYZ_BJ18")) { sTZYZ_BJ18 = dicChangedField["TZYZ_BJ18"]; }
            if (dicChangedField.ContainsKey("TZYZ_BJ19")) { sTZYZ_BJ19 = dicChangedField["TZYZ_BJ19"]; }
            if (dicChangedField.ContainsKey("TZYZ_BJ20")) { sTZYZ_BJ20 = dicChangedField["TZYZ_BJ20"]; }
            // Override values are taken as stored. A null value under any of these keys would
            // throw at the Trim calls below, because those calls sit outside the try.
            if (dicChangedField.ContainsKey("XLXSBJDMX_TZZDXJ")) { sTZZDXJ = dicChangedField["XLXSBJDMX_TZZDXJ"]; }

            // Blanks become "0" so the formula stays parseable: "JGBBJ*BJ03" with BJ03 blank
            // evaluates as "...*0", not "...*".
            sTZYZ_BJ01 = sTZYZ_BJ01.Trim().Equals("") ? "0" : sTZYZ_BJ01.Trim();
            sTZYZ_BJ02 = sTZYZ_BJ02.Trim().Equals("") ? "0" : sTZYZ_BJ02.Trim();
            sTZYZ_BJ03 = sTZYZ_BJ03.Trim().Equals("") ? "0" : sTZYZ_BJ03.Trim();
            sTZYZ_BJ04 = sTZYZ_BJ04.Trim().Equals("") ? "0" : sTZYZ_BJ04.Trim();
            sTZYZ_BJ05 = sTZYZ_BJ05.Trim().Equals("") ? "0" : sTZYZ_BJ05.Trim();
            sTZYZ_BJ06 = sTZYZ_BJ06.Trim().Equals("") ? "0" : sTZYZ_BJ06.Trim();
            sTZYZ_BJ07 = sTZYZ_BJ07.Trim().Equals("") ? "0" : sTZYZ_BJ07.Trim();
            sTZYZ_BJ08 = sTZYZ_BJ08.Trim().Equals("") ? "0" : sTZYZ_BJ08.Trim();
            sTZYZ_BJ09 = sTZYZ_BJ09.Trim().Equals("") ? "0" : sTZYZ_BJ09.Trim();
            sTZYZ_BJ10 = sTZYZ_BJ10.Trim().Equals("") ? "0" : sTZYZ_BJ10.Trim();
            sTZYZ_BJ11 = sTZYZ_BJ11.Trim().Equals("") ? "0" : sTZYZ_BJ11.Trim();
            sTZYZ_BJ12 = sTZYZ_BJ12.Trim().Equals("") ? "0" : sTZYZ_BJ12.Trim();
            sTZYZ_BJ13 = sTZYZ_BJ13.Trim().Equals("") ? "0" : sTZYZ_BJ13.Trim();
            sTZYZ_BJ14 = sTZYZ_BJ14.Trim().Equals("") ? "0" : sTZYZ_BJ14.Trim();
            sTZYZ_BJ15 = sTZYZ_BJ15.Trim().Equals("") ? "0" : sTZYZ_BJ15.Trim();
            sTZYZ_BJ16 = sTZYZ_BJ16.Trim().Equals("") ? "0" : sTZYZ_BJ16.Trim();
            sTZYZ_BJ17 = sTZYZ_BJ17.Trim().Equals("") ? "0" : sTZYZ_BJ17.Trim();
            sTZYZ_BJ18 = sTZYZ_BJ18.Trim().Equals("") ? "0" : sTZYZ_BJ18.Trim();
            sTZYZ_BJ19 = sTZYZ_BJ19.Trim().Equals("") ? "0" : sTZYZ_BJ19.Trim();
            sTZYZ_BJ20 = sTZYZ_BJ20.Trim().Equals("") ? "0" : sTZYZ_BJ20.Trim();
            // TZZDXJ gets the same blank-to-zero treatment. Its value only matters when the
            // formula holds the TZZDXJ token.
            sTZZDXJ = sTZZDXJ.Trim().Equals("") ? "0" : sTZZDXJ.Trim();

            // Tokens are plain substring replacements in this order. BJ01 to BJ20 all have two
            // digits, so BJ01 cannot consume part of BJ10.
            sTZQCPBJGS = sTZQCPBJGS.Replace("JGBBJ", sJGBBJ);
            // Spaces are removed and "×" becomes "*" so the evaluator sees ASCII multiplication.
            sTZQCPBJGS = sTZQCPBJGS.Replace(" ", "").Replace("×", "*");
            // JGBBJ has already been replaced by the base price, so these BJnn passes only see the
            // factor tokens and the numbers already put in. For example, "JGBBJ × (1+BJ01)" with
            // base price "100" and BJ01 "0.05" becomes "100*(1+0.05)".
            sTZQCPBJGS = sTZQCPBJGS.Replace("BJ01", sTZYZ_BJ01).Replace("BJ02", sTZYZ_BJ02).Replace("BJ03", sTZYZ_BJ03).Replace("BJ04", sTZYZ_BJ04).Replace("BJ05", sTZYZ_BJ05);
            sTZQCPBJGS = sTZQCPBJGS.Replace("BJ06", sTZYZ_BJ06).Replace("BJ07", sTZYZ_BJ07).Replace("BJ08", sTZYZ_BJ08).Replace("BJ09", sTZYZ_BJ09).Replace("BJ10", sTZYZ_BJ10);
            sTZQCPBJGS = sTZQCPBJGS.Replace("BJ11", sTZYZ_BJ11).Replace("BJ12", sTZYZ_BJ12).Replace("BJ13", sTZYZ_BJ13).Replace("BJ14", sTZYZ_BJ14).Replace("BJ15", sTZYZ_BJ15);
            sTZQCPBJGS = sTZQCPBJGS.Replace("BJ16", sTZYZ_BJ16).Replace("BJ17", sTZYZ_BJ17).Replace("BJ18", sTZYZ_BJ18).Replace("BJ19", sTZYZ_BJ19).Replace("BJ20", sTZYZ_BJ20);
            // TZZDXJ is replaced last. No earlier token overlaps its letters, so its place in the
            // order does not change the result.
            sTZQCPBJGS = sTZQCPBJGS.Replace("TZZDXJ", sTZZDXJ);

            // Starts at 0 so the catch and the normal path both leave a defined value to return.
            double dVal = 0;
            // A new evaluator is built on each call, so no parsed state carries over between
            // formulas.
            gtExpression exp = new gtExpression();
            // Only the evaluation and rounding are guarded. Null inputs fail earlier, outside this
            // try.
            try
            {
                // Any evaluation error, such as a malformed formula or a token left unreplaced,
                // gives 0, which looks the same as a real zero.
                dVal = NumberUtils.RoundX(exp.Evaluate(sTZQCPBJGS), 15);//解析、验算该公式并获取计算结果。
            }
            catch
            {
                // Resets to 0 so a failed formula returns 0.
                dVal = 0;
            }

            // Returned unformatted. Callers decide how to show or round it further.
            return dVal;
        }

        /// <summary>
        /// 计算最低限价
        /// </summary>
        /// <param name="sCLCB"></param>
        /// <param name="sBJDHQCLCB"></param>
        /// <param name="sJGBJJ"></param>
        /// <param name="sJGBBJ"></param>
        /// <param name="sCPBJ"></param>
        /// <param name="sYZZ01"></param>
        /// <param name="sYZZ02"></param>
        /// <param name="sYZZ03"></param>
        /// <param name="sYZZ04"></param>
        /// <param name="sYZZ05"></param>
        /// <param name="sYZZ06"></param>
        /// <param name="sYZZ07"></param>
        /// <param name="sYZZ08"></param>
        /// <param name="sYZZ09"></param>
        /// <param name="sYZZ10"></param>
        /// <param name="sYZZ11"></param>
        /// <param name="sYZZ12"></param>
        /// <param name="sYZZ13"></param>
        /// <param name="sYZZ14"></param>
        /// <param name="sYZZ15"></param>
        /// <param name="sYZZ16"></param>
        /// <param name="sYZZ17"></param>
        /// <param name="sYZZ18"></param>
        /// <param name="sYZZ19"></param>
        /// <param name="sYZZ20"></param>
        /// <param name="dicChanedField"></param>
        /// <param name="sZDXJ"></param>
        /// <param name="sBJFLID"></param>
        /// <param name="tmpXSWS"></param>
        /// <param name="sZDXJBJDID"></param>
        /// <param name="sUpdJJYZList">浮动价YZZ0值List 1|2|3|4|...|10</param>
        /// <returns></returns>
        public static string GetZDXJ(string sCLCB, string sBJDHQCLCB, string sJGBJJ, string sJGBBJ, string sCPBJ,
                                     string sYZZ01, string sYZZ02, string sYZZ03, string sYZZ04, string sYZZ05, string sYZZ06, string sYZZ07, string sYZZ08, string sYZZ09, string sYZZ10,
                                     string sYZZ11, string sYZZ12, string sYZZ13, string sYZZ14, string sYZZ15, string sYZZ16, string sYZZ17, string sYZZ18, string sYZZ19, string sYZZ20,
                                     Dictionary<string, string> dicChanedField, string sZDXJ, string sBJFLID, int tmpXSWS, string sZDXJBJDID, string sUpdJJYZList)
        {
            // A non-empty minimum-price quote id returns the passed price untouched, even when
            // fields changed.
            if (!sZDXJBJDID.Trim().Equals("")) { return sZDXJ; }

            // Stays false unless one of the listed field names appears as a key in dicChanedField.
            bool bChanged = false;
            // Recalculation runs only when one of these keys is in the changed-field map, so a
            // change to TZZDXJ alone does not trigger it. The factor values come from the
            // parameters, not from the map.
            string sFieldList = "XLXSBJDMX_CLCB,XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_JGBJJ,XLXSBJDMX_JGBBJ,XLXSBJDMX_CPBJ,TZYZ_BJ01,TZYZ_BJ02,TZYZ_BJ03,TZYZ_BJ04,TZYZ_BJ05,"
                              + "TZYZ_BJ06,TZYZ_BJ07,TZYZ_BJ08,TZYZ_BJ09,TZYZ_BJ10,TZYZ_BJ11,TZYZ_BJ12,TZYZ_BJ13,TZYZ_BJ14,TZYZ_BJ15,"
                              + "TZYZ_BJ16,TZYZ_BJ17,TZYZ_BJ18,TZYZ_BJ19,TZYZ_BJ20";
            // The list splits into 25 names: five price fields and the twenty TZYZ_BJ factors. The
            // first one found stops the search.
            foreach (string sField in sFieldList.Split(','))
            {
                // Only the presence of the key is tested. The value stored under it is never read
                // here.
                if (dicChanedField.ContainsKey(sField))
                {
                    bChanged = true;
                    break;
                }
            }

            // Without a relevant change, the database is not queried and the passed sZDXJ comes
            // back as is.
            if (bChanged)
            {
                // Opens the database registered under the name "DBERP" for the category lookup.
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(dberp);

                SQL.Clear();
                // One query reads three columns of the category row: the minimum-price formula,
                // the cost-source flag, and the model code that enables the JZ tokens.
                SQL.Add(" SELECT XLXSBJFL_ZDXJGS,XLXSBJFL_BJDHQLY,XLXSBJFL_MXBH FROM XLXSBJFL where XLXSBJFL_BJFLID = :pXLXSBJFL_BJFLID");
                // The category id is bound as a parameter rather than pasted into the SQL text.
                SQL.ParamByName("pXLXSBJFL_BJFLID").Value = sBJFLID;
                // Only the first row of the result is used below. Extra rows for the same id are
                // ignored.
                DataSet dsTemp = dberp.OpenDataSet(SQL);
                // No category row, or a blank formula, leaves sZDXJ as passed in.
                if (dsTemp.Tables[0].Rows.Count > 0)
                {
                    // A blank formula leaves the price unchanged, so the category decides whether
                    // a minimum price is ever computed.
                    if (!dsTemp.Tables[0].Rows[0]["XLXSBJFL_ZDXJGS"].ToString().Trim().Equals(""))
                    {
                        // Blank factors become "0", as in GetTZQCPBJ. A null factor would throw
                        // here, outside the try.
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

                        // The formula is read again after the blank check, already trimmed, and
                        // becomes the working copy for the replacements.
                        string sZDXJExp = dsTemp.Tables[0].Rows[0]["XLXSBJFL_ZDXJGS"].ToString().Trim();
                        // Source flag "1" feeds CLCB from sCLCB. Any other value uses sBJDHQCLCB,
                        // which the BJDHQCB token always takes.
                        if (dsTemp.Tables[0].Rows[0]["XLXSBJFL_BJDHQLY"].ToString().Trim().Equals("1"))
                        {
                            // With flag "1", CLCB takes sCLCB. For example, "CLCB*(1+BJ01)" with
                            // sCLCB "50" and BJ01 "0.2" becomes "50*(1+0.2)", which evaluates to
                            // 60.
                            sZDXJExp = sZDXJExp.Replace("CLCB", sCLCB);
                        }
                        else
                        {
                            // With any other flag, including blank, CLCB takes the same value that
                            // the BJDHQCB token receives further down.
                            sZDXJExp = sZDXJExp.Replace("CLCB", sBJDHQCLCB);
                        }
                        // The price tokens are replaced before the spaces are stripped and before
                        // the BJnn tokens. Values are put in as given: the price strings are not
                        // trimmed, and blanks are not turned into zero.
                        sZDXJExp = sZDXJExp.Replace("JGBJJ", sJGBJJ)
                            .Replace("JGBBJ", sJGBBJ)
                            .Replace("CPBJ", sCPBJ)
                            .Replace("BJDHQCB", sBJDHQCLCB);
                        // Spaces are stripped after the values are put in, so any spaces inside
                        // those values go too.
                        sZDXJExp = sZDXJExp.Replace(" ", "").Replace("×", "*");
                        // The BJnn passes run after the price tokens are gone. Each token has two
                        // digits, so BJ01 cannot consume part of BJ10.
                        sZDXJExp = sZDXJExp.Replace("BJ01", sYZZ01).Replace("BJ02", sYZZ02).Replace("BJ03", sYZZ03).Replace("BJ04", sYZZ04).Replace("BJ05", sYZZ05);
                        sZDXJExp = sZDXJExp.Replace("BJ06", sYZZ06).Replace("BJ07", sYZZ07).Replace("BJ08", sYZZ08).Replace("BJ09", sYZZ09).Replace("BJ10", sYZZ10);
                        sZDXJExp = sZDXJExp.Replace("BJ11", sYZZ11).Replace("BJ12", sYZZ12).Replace("BJ13", sYZZ13).Replace("BJ14", sYZZ14).Replace("BJ15", sYZZ15);
                        sZDXJExp = sZDXJExp.Replace("BJ16", sYZZ16).Replace("BJ17", sYZZ17).Replace("BJ18", sYZZ18).Replace("BJ19", sYZZ19).Replace("BJ20", sYZZ20);
                        // Only the model code "JGE" brings in the JZ tokens. In every other
                        // category, JZ text stays in the formula and makes the evaluation fail,
                        // which yields 0.
                        if (dsTemp.Tables[0].Rows[0]["XLXSBJFL_MXBH"].ToString().Trim().Equals("JGE"))
                        {
                            // For category model JGE the list must hold at least ten
                            // pipe-separated values, or the indexing throws outside the try below.
                            // "1|2|3|4|5|6|7|8|9|10" sets JZ01 to 1 through JZ10 to 10. Entries go
                            // in untrimmed, and blanks are not turned into "0".
                            string[] arr = sUpdJJYZList.Trim().Split('|');
                            // arr[0] to arr[9] map to JZ01 to JZ10. Entries past the tenth are
                            // ignored.
                            sZDXJExp = sZDXJExp.Replace("JZ01", arr[0]).Replace("JZ02", arr[1]).Replace("JZ03", arr[2]).Replace("JZ04", arr[3]).Replace("JZ05", arr[4]);
                            sZDXJExp = sZDXJExp.Replace("JZ06", arr[5]).Replace("JZ07", arr[6]).Replace("JZ08", arr[7]).Replace("JZ09", arr[8]).Replace("JZ10", arr[9]);
                        }

                        // Starts at 0 so a caught failure leaves 0 in place.
                        double dVal = 0;
                        // A fresh evaluator is used for each recalculation.
                        gtExpression exp = new gtExpression();
                        try
                        {
                            // The result is rounded to tmpXSWS places. An evaluation failure
                            // yields "0" rather than keeping the old price.
                            dVal = NumberUtils.RoundX(exp.Evaluate(sZDXJExp), tmpXSWS);
                        }
                        catch
                        {
                            // The catch sets 0 explicitly, and the 0 then replaces the incoming
                            // price.
                            dVal = 0;
                        }
                        // The recalculated number is turned back into text with double.ToString
                        // and becomes the new return value.
                        sZDXJ = dVal.ToString().Trim();
                    }
                }
            }

            // Returns the price as passed when nothing relevant changed, the category had no row
            // or formula, or the quote id was set. Otherwise it returns the recalculated text.
            return sZDXJ;
        }

        /// <summary>
        /// 计算最低限价差率(标底也会用到这个公式)
        /// </summary>
        /// <param name="sZDXJJCLLX"></param>
        /// <param name="sZDXJ"></param>
        /// <param name="sBJSL"></param>
        /// <param name="sBJJE"></param>
        /// <param name="stBJDHQCLCB"></param>
        /// <param name="sJGBBJ"></param>
        /// <returns></returns>
        public static string GetZDXJJCL(string sZDXJJCLLX, string sZDXJ, string sBJSL, string sBJJE, string stBJDHQCLCB, string sJGBBJ)
        {
            // The current session supplies the option that sets the rounding precision for every
            // type below.
            CMISproSession session = CMISproSessionManager.GetCurrentSession();
            // Precision is option BJU054 plus two because the rounded ratio is then scaled by 100.
            // With the option at 2, a ratio of 0.85234 rounds to 0.8523 and yields 85.23.
            int iJGJS = CMISproConvert.StrToInt(session.GetOption(100860000, "BJU054")) + 2;
            // This "0" is returned for unknown types and when a type's zero guard fails.
            string sZDXJJCL = "0";
            // Each type builds a ratio, rounds it to iJGJS places, then turns it into a
            // percentage. An unknown type returns "0".
            if (sZDXJJCLLX.Equals("1"))
            {
                if (!sBJJE.Equals("0") && !sBJJE.Equals("0.00"))
                {
                    // Type 1 is 100 - sZDXJ*sBJSL/sBJJE*100. sZDXJ 8, sBJSL 10 and sBJJE 100 give
                    // 0.8, so 20. Only the exact strings "0" and "0.00" are screened out.
                    string sExp = sZDXJ + "*" + sBJSL + "/" + sBJJE;
                    // Reset for each type branch. If the evaluation throws, this 0 goes into the
                    // percentage conversion.
                    double dVal = 0;
                    gtExpression exp = new gtExpression();
                    try
                    {
                        // Only the ratio is rounded. The later "100 - dVal * 100" step is not
                        // rounded again.
                        dVal = NumberUtils.RoundX(exp.Evaluate(sExp), iJGJS);
                    }
                    catch
                    { }

                    // On an evaluation error dVal stays 0, so type 1 returns 100 rather than 0.
                    dVal = 100 - dVal * 100;
                    // The percentage goes back as text with default double formatting.
                    sZDXJJCL = dVal.ToString().Trim();
                }
            }
            else if (sZDXJJCLLX.Equals("2"))
            {
                // Type 2 guards the divisor parts sZDXJ and sBJSL, but only as the exact strings
                // "0" and "0.00". Values such as "0.0" pass the guard.
                if (!sZDXJ.Equals("0") && !sZDXJ.Equals("0.00") && !sBJSL.Equals("0") && !sBJSL.Equals("0.00"))
                {
                    // Type 2: sBJJE 100 over 8*10 gives 1.25, so 25.
                    string sExp = sBJJE + "/(" + sZDXJ + "*" + sBJSL + ")";
                    // The parentheses make sBJJE divide by the whole product sZDXJ*sBJSL, not by
                    // sZDXJ alone.
                    double dVal = 0;
                    gtExpression exp = new gtExpression();
                    try
                    {
                        // Rounded to iJGJS places before it is scaled to a percentage.
                        dVal = NumberUtils.RoundX(exp.Evaluate(sExp), iJGJS);
                    }
                    catch
                    { }

                    // On an evaluation error dVal stays 0, so type 2 returns -100.
                    dVal = dVal * 100 - 100;
                    sZDXJJCL = dVal.ToString().Trim();
                }
            }
            else if (sZDXJJCLLX.Equals("3"))//最低限价/标底单价*100%
            {
                // The guard screens sZDXJ, sBJSL and sBJJE against the exact strings "0" and
                // "0.00", so other spellings of zero reach the evaluator.
                if (!sZDXJ.Equals("0") && !sBJSL.Equals("0.00") && !sZDXJ.Equals("0") && !sBJSL.Equals("0.00") && !sBJJE.Equals("0") && !sBJJE.Equals("0.00"))
                {
                    // Type 3: 8*10/100 gives 0.8, so 80.
                    string sExp = "(" + sZDXJ + "*" + sBJSL + ")/(" + sBJJE + ")";
                    // Type 3 expresses the minimum-price total as a share of sBJJE.
                    double dVal = 0;
                    gtExpression exp = new gtExpression();
                    try
                    {
                        // An exception here leaves dVal at 0, which type 3 turns into a result of
                        // "0".
                        dVal = NumberUtils.RoundX(exp.Evaluate(sExp), iJGJS);
                    }
                    catch
                    { }

                    // Type 3 has no offset from 100, so the result is the share itself, such as 80
                    // for a ratio of 0.8.
                    dVal = dVal * 100;
                    sZDXJJCL = dVal.ToString().Trim();
                }
            }
            else if (sZDXJJCLLX.Equals("4"))
            {
                // stBJDHQCLCB is not screened, so a blank value there produces a malformed
                // expression, and type 4 then returns 100.
                if (!sZDXJ.Equals("0") && !sBJSL.Equals("0.00") && !sZDXJ.Equals("0") && !sBJSL.Equals("0.00"))
                {
                    // sBJSL cancels out: 10*6/(8*10) is 0.75, so type 4 gives 25. On an evaluation
                    // error it gives 100.
                    string sExp = "(" + sBJSL + "*" + stBJDHQCLCB + ")/(" + sZDXJ + "*" + sBJSL + ")";
                    // The same sBJSL appears above and below the fraction line, so only
                    // stBJDHQCLCB/sZDXJ affects the value, apart from rounding.
                    double dVal = 0;
                    gtExpression exp = new gtExpression();
                    try
                    {
                        // Rounded to iJGJS places like the other types.
                        dVal = NumberUtils.RoundX(exp.Evaluate(sExp), iJGJS);
                    }
                    catch
                    { }

                    dVal = 100 - dVal * 100;
                    sZDXJJCL = dVal.ToString().Trim();
                }
            }
            else if (sZDXJJCLLX.Equals("5"))//(最低限价/工程本部价)
            {
                // Type 5 guards sZDXJ, sBJSL and sJGBBJ against "0" and "0.00". sBJSL is checked
                // even though it does not appear in the expression.
                if (!sZDXJ.Equals("0") && !sBJSL.Equals("0.00") && !sZDXJ.Equals("0") && !sBJSL.Equals("0.00") && !sJGBBJ.Equals("0") && !sJGBBJ.Equals("0.00"))
                {
                    // DealCoefficient is inserted through ToString. sZDXJ 8 over sJGBBJ 10 with a
                    // coefficient of 1 gives 80.
                    string sExp = "(" + sZDXJ + ")/(" + sJGBBJ + "*" + DealCoefficient.ToString() + ")";
                    // Starts at 0 so an evaluation failure makes type 5 return "0".
                    double dVal = 0;
                    gtExpression exp = new gtExpression();
                    try
                    {
                        // Rounding happens before scaling, so the final value has iJGJS - 2
                        // meaningful decimals.
                        dVal = NumberUtils.RoundX(exp.Evaluate(sExp), iJGJS);
                    }
                    catch
                    { }

                    // Type 5 is the plain share, like type 3, with no offset from 100.
                    dVal = dVal * 100;
                    sZDXJJCL = dVal.ToString().Trim();
                }
            }
            // Always text. "0" covers unknown types and skipped guards, so the caller cannot tell
            // those apart from a real zero.
            return sZDXJJCL;
        }

        /// <summary>
        /// 更新有效投标人文件的展示价差率
        /// </summary>
        /// <param name="sYXJJCLLX"></param>
        /// <param name="sZDXJ"></param>
        /// <param name="sYXJ"></param>
        /// <returns></returns>
        public static string GetDiscountPercent(string sYXJJCLLX, string sZDXJ, string sYXJ)
        {
            // Default result for every type other than "1" and for a zero sYXJ.
            string sYXJJCL = "0";
            // Only the exact string "1" selects a calculation. Other types return "0".
            if (sYXJJCLLX.Equals("1"))
            {
                // A zero or unparsable sYXJ skips the calculation and returns "0".
                if (CMISproConvert.StrToFloat(sYXJ, 0) != 0)
                {
                    // Only type 1 is computed, rounded to 4 places. sZDXJ 90 and sYXJ 100 give 10.
                    string sYXJJCLExp = string.Format("(1-{0}/{1})*100", sZDXJ, sYXJ);
                    // Starts at 0. An evaluation failure returns "0", not 100.
                    double dVal = 0;
                    gtExpression exp = new gtExpression();
                    try
                    {
                        // Unlike GetZDXJJCL, this rounds the final percentage rather than the
                        // ratio, to a fixed 4 places.
                        dVal = NumberUtils.RoundX(exp.Evaluate(sYXJJCLExp), 4);
                    }
                    catch
                    { }
                    // The rounded percentage is returned as text.
                    sYXJJCL = dVal.ToString().Trim();
                }
            }
            // Returns "0" when the type is not "1", when sYXJ converts to 0, or when the
            // evaluation fails.
            return sYXJJCL;
        }

        /// <summary>
        /// 计算结算价差率
        /// </summary>
        /// <param name="sJSJJCLLX"></param>
        /// <param name="sJSJJE"></param>
        /// <param name="sBJJE"></param>
        /// <returns></returns>
        public static string GetSettlementMarkup(string sJSJJCLLX, string sJSJJE, string sBJJE)
        {
            // Default "0" covers the zero-divisor cases and evaluation failures.
            string sJSJJCL = "0";
            // Types 1 and 3 divide by sBJJE. Every other type, blank included, divides by sJSJJE.
            if (sJSJJCLLX.Equals("1") || sJSJJCLLX.Equals("3"))
            {
                // When sBJJE converts to 0, the division is skipped and the result stays "0".
                if (CMISproConvert.StrToFloat(sBJJE, 0) != 0)
                {
                    // Type 1: sJSJJE 95 and sBJJE 100 give 5. Type 3 gives 95.
                    string sJSJJCLExp = string.Format("(1-{0}/{1})*100", sJSJJE, sBJJE);
                    // Type 3 replaces the difference form with the plain share.
                    if (sJSJJCLLX.Equals("3"))
                    {
                        // Type 3 has no "1-", so 95 over 100 gives 95 rather than 5.
                        sJSJJCLExp = string.Format("({0}/{1})*100", sJSJJE, sBJJE);
                    }
                    double dVal = 0;
                    gtExpression exp = new gtExpression();
                    try
                    {
                        // The final percentage is rounded to 4 places, as in GetDiscountPercent.
                        dVal = NumberUtils.RoundX(exp.Evaluate(sJSJJCLExp), 4);
                    }
                    catch
                    { }
                    // The result is stored as text only when the guard passed.
                    sJSJJCL = dVal.ToString().Trim();
                }
            }
            else
            {
                // In this branch the divisor is sJSJJE, so that value is the one checked for zero.
                if (CMISproConvert.StrToFloat(sJSJJE, 0) != 0)
                {
                    // sBJJE 100 over sJSJJE 95 gives 5.2632 after rounding to 4 places.
                    string sJSJJCLExp = string.Format("({0}/{1}-1)*100", sBJJE, sJSJJE);
                    // This is the markup of sBJJE over sJSJJE, the inverse of the type 1 form.
                    double dVal = 0;
                    gtExpression exp = new gtExpression();
                    try
                    {
                        // Rounding to 4 places gives the 5.2632 shown in the example above.
                        dVal = NumberUtils.RoundX(exp.Evaluate(sJSJJCLExp), 4);
                    }
                    catch
                    { }
                    // An evaluation failure leaves dVal at 0, so this branch returns "0".
                    sJSJJCL = dVal.ToString().Trim();
                }
            }
            // Always returns text, never null.
            return sJSJJCL;
        }

        /// <summary>
        /// 获取调价条件集合
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <param name="sBJFLID"></param>
        /// <param name="dicTJYZList"></param>
        public static void GetDicTJYZList(TDatabase dberp, SqlBuilder SQL, string sBJFLID, string sJMBGSYZID, ref Dictionary<string, string> dicTJYZList)
        {
            // The map is cleared first so the caller's dictionary holds only this category's
            // groups.
            dicTJYZList.Clear();

            // The caller's SqlBuilder is reused. Clearing it drops any statement the caller had
            // left in it.
            SQL.Clear();
            // Each row pairs a factor id of the category with its condition code from XLXSTZYZ.
            SQL.Add(" SELECT XLXSBJFLYZ_YZID,XLXSTZYZ_TJYS FROM XLXSBJFLYZ ");
            // The left join keeps factors that have no BJD row. Their blank TJYS puts them in the
            // "sTJYSList_" group.
            SQL.Add("  LEFT JOIN XLXSTZYZ on XLXSTZYZ_YZID = XLXSBJFLYZ_YZID and XLXSTZYZ_MXBH = 'BJD' ");
            // "where 1=1" lets the optional exclusion below start with "and".
            SQL.Add(" where 1=1 and XLXSBJFLYZ_BJFLID = :pBJFLID ");
            // The raw id is compared with "" untrimmed, but the bound value is trimmed.
            if (!sJMBGSYZID.Equals(""))
            {
                // One factor id can be excluded. This is skipped when the id is empty.
                SQL.Add(" and XLXSBJFLYZ_YZID <> :pJMBGSYZID ");
                SQL.ParamByName("pJMBGSYZID").Value = sJMBGSYZID.Trim();
            }
            // The category id is bound after the optional clause. The order of binding does not
            // matter as long as it precedes OpenDataSet.
            SQL.ParamByName("pBJFLID").Value = sBJFLID;
            DataSet dsTemp = dberp.OpenDataSet(SQL);
            // With no rows, the map stays empty, and the PFBZ and PFCPWJ keys are not added
            // either.
            if (dsTemp.Tables[0].Rows.Count > 0)
            {
                // The first pipe-separated segment of each key is the factor id kept out of the
                // blank-condition group and stored under its own entry.
                string sPFBZTJYSYZID = GetPrimaryNodeKey(sBJFLID);
                // Like the primary key, only its first pipe-separated segment is used.
                string sPFCPWJTJYSYZID = GetSecondaryNodeKey(sBJFLID);

                // Reused for each j. It holds the code being compared against the row's condition.
                string sTJYSNum = "";
                // Rows are taken in query order, which sets the order of ids inside each comma
                // list.
                for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                {
                    // Condition codes are matched against the 36 values int10Convert36 gives for 0
                    // to 35. A code matching none of them is left out of every group.
                    for (int j = 0; j <= 35; j++)
                    {
                        // For example, j = 10 gives whatever code int10Convert36 returns for 10.
                        // The code is compared as text with the trimmed TJYS.
                        sTJYSNum = MaterialQuoteExpansionPage.int10Convert36(j);
                        // A blank condition does not depend on j, so blank rows are handled in the
                        // j = 0 pass unless a continue pushes them through every j.
                        if (dsTemp.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals(""))
                        {
                            // Once the blank group exists, new ids are appended. Otherwise the
                            // first id creates the entry below.
                            if (dicTJYZList.ContainsKey("sTJYSList_"))
                            {
                                // The secondary key is tested only when the primary one is empty.
                                // With both set, a row matching the secondary key still joins the
                                // list.
                                if (!sPFBZTJYSYZID.Equals(""))
                                {
                                    // Only the first segment of the key is compared with the row's
                                    // factor id, after trimming both.
                                    if (sPFBZTJYSYZID.Split('|')[0].Trim().Equals(dsTemp.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim()))
                                    {
                                        // continue advances j, not the row. The same test repeats
                                        // for every j, so a matching row is dropped once j passes
                                        // 35 and never reaches the list.
                                        continue;
                                    }
                                }
                                else if (!sPFCPWJTJYSYZID.Equals(""))
                                {
                                    // This test is reached only when the primary key is empty.
                                    if (sPFCPWJTJYSYZID.Split('|')[0].Trim().Equals(dsTemp.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim()))
                                    {
                                        // As above, this moves to the next j, so the excluded row
                                        // is checked again until the j loop ends.
                                        continue;
                                    }
                                }
                                // Ids are appended comma-separated in query row order.
                                dicTJYZList["sTJYSList_"] = dicTJYZList["sTJYSList_"] + "," + dsTemp.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim();
                            }
                            else
                            {
                                // Same exclusion tests as the append branch, applied before the
                                // first id is added.
                                if (!sPFBZTJYSYZID.Equals(""))
                                {
                                    // A first blank row matching the primary id is dropped. The
                                    // key stays absent, so the next blank row takes this Add path.
                                    if (sPFBZTJYSYZID.Split('|')[0].Trim().Equals(dsTemp.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim()))
                                    {
                                        // Skips to the next j, which ends with the row dropped.
                                        continue;
                                    }
                                }
                                else if (!sPFCPWJTJYSYZID.Equals(""))
                                {
                                    // Checked only when the primary key is empty, as in the append
                                    // branch.
                                    if (sPFCPWJTJYSYZID.Split('|')[0].Trim().Equals(dsTemp.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim()))
                                    {
                                        // Same effect: the row is dropped after the j loop.
                                        continue;
                                    }
                                }
                                // Add is safe here because the ContainsKey test above found no
                                // "sTJYSList_" entry.
                                dicTJYZList.Add("sTJYSList_", dsTemp.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim());
                            }
                            // Ends the j loop after a blank row has been handled, so the row is
                            // added at most once.
                            break;
                        }
                        else
                        {
                            // Codes compare case-sensitively as text, so a lower-case code would
                            // match none of the 36 values.
                            if (dsTemp.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals(sTJYSNum))
                            {
                                // Rows are grouped under "sTJYSList" plus the matched code.
                                if (dicTJYZList.ContainsKey("sTJYSList" + sTJYSNum))
                                {
                                    // Later rows with the same code extend the comma list, for
                                    // example "BJ01" then "BJ01,BJ05".
                                    dicTJYZList["sTJYSList" + sTJYSNum] = dicTJYZList["sTJYSList" + sTJYSNum] + "," + dsTemp.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim();
                                }
                                else
                                {
                                    // The first row with a given code creates its key. For code
                                    // "3" the key is "sTJYSList3".
                                    dicTJYZList.Add("sTJYSList" + sTJYSNum, dsTemp.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim());
                                }
                                // Stops at the first matching code, so each row lands in at most
                                // one group.
                                break;
                            }
                        }
                    }
                }

                // Stored under a separate key so the recalculation can pass it to the PFBZ branch
                // in GetBJDYZZByTJYS.
                if (!sPFBZTJYSYZID.Equals(""))
                {
                    // Add cannot collide, because these keys are written only here after the
                    // clear. Both are added only when the query returned rows.
                    dicTJYZList.Add("sTJYSListPFBZ", sPFBZTJYSYZID.Split('|')[0]);
                }
                // Added independently of the primary key, so both entries can exist together.
                if (!sPFCPWJTJYSYZID.Equals(""))
                {
                    // Only the id before the first "|" is kept.
                    dicTJYZList.Add("sTJYSListPFCPWJ", sPFCPWJTJYSYZID.Split('|')[0]);
                }
            }
        }

        /// <summary>
        /// Short form for callers that exclude no factor.
        /// </summary>
        public static void GetDicTJYZList(TDatabase dberp, SqlBuilder SQL, string sBJFLID, ref Dictionary<string, string> dicTJYZList)
        {
            // An empty id means no factor is excluded.
            GetDicTJYZList(dberp, SQL, sBJFLID, "", ref dicTJYZList);
        }

        /// <param name="dberp"></param>
        /// <param name="sBJDID"></param>
        /// <param name="sBJFLID"></param>
        /// <param name="sBJU003"></param>
        /// <param name="dicTJYZList"></param>
        /// <param name="bInsertXLXSBJDYZZ0"></param>
        /// <param name="sBJDXHList"></param>
        /// <param name="minBJDXH"></param>
        /// <param name="sErrorNum"></param>
        public static void AddXLXSBJDYZZ0(TDatabase dberp, string sBJDID, string sBJFLID, string sBJU003, Dictionary<string, string> dicTJYZList,
                                          bool bInsertXLXSBJDYZZ0, string sBJDXHList, double minBJDXH, ref string sErrorNum)
        {
            // Defaults: VnewID 0, the three flags false, and DateTime.MinValue for tWHSJCondition.
            AddXLXSBJDYZZ0(dberp, sBJDID, sBJFLID, sBJU003, dicTJYZList, bInsertXLXSBJDYZZ0, sBJDXHList, minBJDXH, false, false, false, ref sErrorNum);
        }

        /// <summary>
        /// Adds the three detail filters to the shortest form. It still takes neither a
        /// calculation-set id nor a maintenance time.
        /// </summary>
        public static void AddXLXSBJDYZZ0(TDatabase dberp, string sBJDID, string sBJFLID, string sBJU003, Dictionary<string, string> dicTJYZList,
                                          bool bInsertXLXSBJDYZZ0, string sBJDXHList, double minBJDXH, bool bYBJ, bool bWG, bool bFWG, ref string sErrorNum)
        {
            // Defaults: VnewID 0 and DateTime.MinValue for tWHSJCondition.
            AddXLXSBJDYZZ0(dberp, sBJDID, sBJFLID, sBJU003, dicTJYZList, bInsertXLXSBJDYZZ0, sBJDXHList, minBJDXH, 0, bYBJ, bWG, bFWG, DateTime.MinValue, ref sErrorNum);
        }
        /// <summary>
        /// Form for callers that give a calculation-set id but no maintenance time.
        /// </summary>
        public static void AddXLXSBJDYZZ0(TDatabase dberp, string sBJDID, string sBJFLID, string sBJU003, Dictionary<string, string> dicTJYZList,
                                            bool bInsertXLXSBJDYZZ0, string sBJDXHList, double minBJDXH, int VnewID, bool bYBJ, bool bWG, bool bFWG, ref string sErrorNum)
        {
            // Default: DateTime.MinValue for tWHSJCondition.
            AddXLXSBJDYZZ0(dberp, sBJDID, sBJFLID, sBJU003, dicTJYZList, bInsertXLXSBJDYZZ0, sBJDXHList, minBJDXH, VnewID, bYBJ, bWG, bFWG, DateTime.MinValue, ref sErrorNum);
        }
        /// <summary>
        /// Form for callers that filter by maintenance time without a calculation-set id.
        /// </summary>
        public static void AddXLXSBJDYZZ0(TDatabase dberp, string sBJDID, string sBJFLID, string sBJU003, Dictionary<string, string> dicTJYZList,
                                           bool bInsertXLXSBJDYZZ0, string sBJDXHList, double minBJDXH, bool bYBJ, bool bWG, bool bFWG, DateTime tWHSJCondition, ref string sErrorNum)
        {
            // Default: VnewID 0.
            AddXLXSBJDYZZ0(dberp, sBJDID, sBJFLID, sBJU003, dicTJYZList, bInsertXLXSBJDYZZ0, sBJDXHList, minBJDXH, 0, bYBJ, bWG, bFWG, tWHSJCondition, ref sErrorNum);
        }

        #region 报价单因子值按调价条件重算
        /// <summary>
        /// 按调价条件集合重算报价单明细的因子值XLXSBJDYZZ0。dicTJYZList 由 GetDicTJYZList 得到：
        /// 键 "sTJYSList"+条件(0-9、A-Z，空条件为"_") 对应逗号分隔的因子ID，只重算其中列出的因子；
        /// "sTJYSListPFBZ"/"sTJYSListPFCPWJ" 对应标准盘费/产品外径盘费因子ID。
        /// bInsertXLXSBJDYZZ0 为真时给没有因子行的明细先插入空行；明细按 sBJDXHList（序号列表）、
        /// 序号大于 minBJDXH、计算集 VnewID、已报价/外购/非外购与维护时间过滤。出错时写 sErrorNum。
        /// </summary>
        public static void AddXLXSBJDYZZ0(TDatabase dberp, string sBJDID, string sBJFLID, string sBJU003, Dictionary<string, string> dicTJYZList,
                                          bool bInsertXLXSBJDYZZ0, string sBJDXHList, double minBJDXH, int VnewID, bool bYBJ, bool bWG, bool bFWG, DateTime tWHSJCondition, ref string sErrorNum)
        {
            // One try covers the select, the insert and every row update. The first exception
            // stops the loop, and updates already executed are not undone here.
            try
            {
                // A single builder is reused for the select, the insert and each update, with
                // Clear between uses.
                SqlBuilder SQL = new SqlBuilder(dberp);
                SQL.Clear();
                // Reads the detail columns that GetBJDYZZByTJYS needs: quantity, model,
                // specification, standard, voltage grade, unit, the WGCPBZ flag and XLYSID.
                SQL.Add("select XLXSBJDMX_XH,XLXSBJDMX_BJSL,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,");
                // The XLXSBJD header columns XSQYID, PJLX, FKQXNR and SYDWID feed conditions 5, 1,
                // 8 and B.
                SQL.Add("       XLXSBJDMX_JLDW,XLXSBJDMX_WGCPBZ,XLXSBJDMX_XLYSID,XLXSBJD_XSQYID,XLXSBJD_PJLX,XLXSBJD_FKQXNR,XLXSBJD_SYDWID");
                SQL.Add("  from XLXSBJDMX");
                // With a left join, a detail row without a header row still comes back, with blank
                // header fields.
                SQL.Add("  left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID");
                // AddBJDMXFilter binds pBJDID and appends the optional filters after this line.
                SQL.Add(" where XLXSBJDMX_BJDID = :pBJDID");
                AddBJDMXFilter(SQL, sBJDID, sBJDXHList, minBJDXH, VnewID, bYBJ, bWG, bFWG, tWHSJCondition);
                // Rows are updated in ascending XH order.
                SQL.Add(" order by XLXSBJDMX_XH");
                // The selected rows are fixed here. The insert below does not change which rows
                // get updated.
                DataSet dsMX = dberp.OpenDataSet(SQL);
                // Returns before any insert when no detail row passes the filters, and sErrorNum
                // is left untouched.
                if (dsMX.Tables[0].Rows.Count == 0) return;

                // The insert is needed because the later statements are updates, which would find
                // no XLXSBJDYZZ0 row to change.
                if (bInsertXLXSBJDYZZ0)
                {
                    SQL.Clear();
                    // Only the quote id and XH are inserted. The factor columns start with
                    // whatever defaults the table gives them.
                    SQL.Add("insert into XLXSBJDYZZ0(XLXSBJDYZZ0_BJDID,XLXSBJDYZZ0_XH)");
                    SQL.Add("select XLXSBJDMX_BJDID,XLXSBJDMX_XH from XLXSBJDMX where XLXSBJDMX_BJDID = :pBJDID");
                    // The same filter as the select keeps the inserted rows in step with the rows
                    // being updated.
                    AddBJDMXFilter(SQL, sBJDID, sBJDXHList, minBJDXH, VnewID, bYBJ, bWG, bFWG, tWHSJCondition);
                    // The not-exists test keeps existing rows from being duplicated when the
                    // method runs again.
                    SQL.Add("   and not exists(select 1 from XLXSBJDYZZ0 where XLXSBJDYZZ0_BJDID = XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH = XLXSBJDMX_XH)");
                    // Runs once, before any update.
                    dberp.ExecSQL(SQL);
                }

                // Each detail row gets its own set of values and its own update statement.
                foreach (DataRow dr in dsMX.Tables[0].Rows)
                {
                    // 一个因子只属于一个调价条件；盘费因子与其他条件同名时以后列出的为准
                    Dictionary<string, double> dicYZZ = new Dictionary<string, double>();
                    // Every group in the map is evaluated for each row, so the cost grows with
                    // rows times groups.
                    foreach (string sKey in dicTJYZList.Keys)
                    {
                        // Keys without the prefix are ignored, so other entries in the map do no
                        // harm.
                        if (!sKey.StartsWith("sTJYSList")) continue;
                        // "sTJYSList_" gives "_", "sTJYSList3" gives "3" and "sTJYSListPFBZ" gives
                        // "PFBZ".
                        string sTJYS = sKey.Substring("sTJYSList".Length);
                        // The group's comma list is passed through so only its listed factors come
                        // back.
                        Dictionary<string, double> dicTJ = GetBJDYZZByTJYS(sTJYS, dicTJYZList[sKey], sBJFLID, sBJDID, sBJU003, dr);
                        // dicYZZ[sYZID] = assignment lets a later group overwrite a factor that an
                        // earlier group produced.
                        foreach (string sYZID in dicTJ.Keys)
                            dicYZZ[sYZID] = dicTJ[sYZID];
                    }
                    // A row with no values from any group gets no update.
                    if (dicYZZ.Count == 0) continue;

                    // Clearing here also clears the text of the previous row's update.
                    SQL.Clear();
                    SQL.Add("update XLXSBJDYZZ0 set ");
                    // Counts the columns written. It decides the leading comma and whether any
                    // update runs.
                    int iCol = 0;
                    // Each factor id from the merged map becomes a candidate column.
                    foreach (string sYZID in dicYZZ.Keys)
                    {
                        // 因子 "BJ12" 写 XLXSBJDYZZ0_YZZ12；不是 BJ+数字 的因子没有对应列
                        string sCol = sYZID.Trim().Replace("BJ", "");
                        // Ids that do not reduce to digits, such as "X5", are skipped rather than
                        // producing an invalid column name.
                        if (!System.Text.RegularExpressions.Regex.IsMatch(sCol, "^[0-9]+$")) continue;
                        // The column name comes from the digits kept after the check above, and
                        // the value is bound as a parameter.
                        SQL.Add((iCol == 0 ? "" : ",") + "XLXSBJDYZZ0_YZZ" + sCol + " = :pYZZ" + sCol);
                        // The value is passed as a double parameter, not as text in the SQL.
                        SQL.ParamByName("pYZZ" + sCol).Value = dicYZZ[sYZID];
                        iCol++;
                    }
                    // If every id was skipped, no update runs for this row.
                    if (iCol == 0) continue;
                    // Keyed on quote id and XH, the same pair the insert above uses.
                    SQL.Add(" where XLXSBJDYZZ0_BJDID = :pBJDID and XLXSBJDYZZ0_XH = :pXH");
                    // Bound again because Clear started a new statement.
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    // XH is bound as a float converted from the row's text value.
                    SQL.ParamByName("pXH").Value = CMISproConvert.StrToFloat(dr["XLXSBJDMX_XH"].ToString());
                    // One statement per row, run immediately.
                    dberp.ExecSQL(SQL);
                }
            }
            catch (Exception ex)
            {
                // Only the first error is reported, prefixed with the method name. The rows
                // processed before it keep their updates.
                sErrorNum = "AddXLXSBJDYZZ0_Error:" + ex.Message;
            }
        }

        /// <summary>报价单明细的过滤条件（参数 pBJDID 由此赋值）</summary>
        private static void AddBJDMXFilter(SqlBuilder SQL, string sBJDID, string sBJDXHList, double minBJDXH, int VnewID,
                                           bool bYBJ, bool bWG, bool bFWG, DateTime tWHSJCondition)
        {
            // Binds pBJDID, which the statement text added before this call refers to. Both
            // callers add ":pBJDID" first.
            SQL.ParamByName("pBJDID").Value = sBJDID;
            // Leading and trailing commas are trimmed, so " 1,2,3," is passed as "1,2,3".
            if (!sBJDXHList.Trim().Equals(""))
                SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList.Trim().Trim(',')));
            // A bound of 0 disables the filter, so 0 itself cannot be used as a lower bound.
            if (minBJDXH != 0)
            {
                // Strictly greater, so the row at minBJDXH is excluded.
                SQL.Add(" and XLXSBJDMX_XH > :pMinXH");
                // Bound as a parameter so the value is not written into the SQL text.
                SQL.ParamByName("pMinXH").Value = minBJDXH;
            }
            // 0 means no calculation-set filter.
            if (VnewID != 0)
            {
                // Keeps only detail rows that appear in V_XSBJJSJGB for this id, matched by quote
                // id and XH.
                SQL.Add(" and exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID = :pID and V_XSBJJSJGB_BJDID = XLXSBJDMX_BJDID and V_XSBJJSJGB_BJDXH = XLXSBJDMX_XH)");
                // The id is bound as an integer parameter.
                SQL.ParamByName("pID").Value = VnewID;
            }
            // Keeps only rows whose JGBBJ is not zero.
            if (bYBJ) SQL.Add(" and XLXSBJDMX_JGBBJ <> 0.0");
            // Combined with bFWG, this filter makes the two conditions exclude each other and no
            // row remains.
            if (bWG) SQL.Add(" and XLXSBJDMX_WGCPBZ = 'Y'");
            // isnull maps a null flag to ' ', so null rows count as not 'Y'.
            if (bFWG) SQL.Add(" and isnull(XLXSBJDMX_WGCPBZ,' ') <> 'Y'");
            // DateTime.MinValue means no time filter.
            if (tWHSJCondition != DateTime.MinValue)
            {
                // Exact equality on XLXSBJDMX_WHSJ, so only rows stamped with exactly this time
                // pass.
                SQL.Add(" and XLXSBJDMX_WHSJ = :pWHSJ");
                // The time is bound as a parameter value.
                SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
            }
        }

        /// <summary>
        /// 一行明细某一调价条件下的因子值，只保留 sYZIDList 中列出的因子（盘费因子除外）
        /// </summary>
        public static Dictionary<string, double> GetBJDYZZByTJYS(string sTJYS, string sYZIDList, string sBJFLID, string sBJDID, string sBJU003, DataRow dr)
        {
            // All identifying fields are read trimmed from the detail row and passed on as text.
            string sXLXHID = dr["XLXSBJDMX_XLXHID"].ToString().Trim();
            string sXLGGID = dr["XLXSBJDMX_XLGGID"].ToString().Trim();
            string sXLBZID = dr["XLXSBJDMX_XLBZID"].ToString().Trim();
            string sDYDJID = dr["XLXSBJDMX_DYDJID"].ToString().Trim();
            string sJLDW = dr["XLXSBJDMX_JLDW"].ToString().Trim();
            string sXLYSID = dr["XLXSBJDMX_XLYSID"].ToString().Trim();
            // The quantity is read once and used in two forms: raw for the PFCPWJ path, and
            // converted for the quantity-based conditions.
            double fBJSL = CMISproConvert.StrToFloat(dr["XLXSBJDMX_BJSL"].ToString());
            // 数量换算成结算单位
            double fBJSLJS = fBJSL * GetJLDWHSBL_SL(sJLDW, sBJU003);
            // Stays empty for condition codes that have no case below.
            Dictionary<string, double> dic = new Dictionary<string, double>();

            // The two PF groups come from the separate keys written by GetDicTJYZList.
            if (sTJYS.Equals("PFBZ") || sTJYS.Equals("PFCPWJ"))
            {
                // Only the id before the first "|" is used.
                string sPFYZID = sYZIDList.Split('|')[0].Trim();
                // An empty id returns the empty map, so the row gets no PF value.
                if (sPFYZID.Equals("")) return dic;
                // The helper's map is returned directly, skipping the list filter at the end.
                // PFCPWJ receives the raw quantity fBJSL, not fBJSLJS.
                return sTJYS.Equals("PFBZ")
                    ? GetBJDBZPFYZZ(sPFYZID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJLDW, sBJU003, sBJDID)
                    : GetBJDCPWJPFYZZ(sPFYZID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJLDW, sBJU003, sBJDID, fBJSL);
            }

            // Filled only for the cases that need the smallest cross-section and the
            // core-structure id.
            Dictionary<string, string> dicXXJG = null;
            // Codes without a case, such as "I" or "Z", leave dic empty, so that group adds
            // nothing to the row.
            switch (sTJYS)
            {
                // "_" is the blank-condition group. It is handled the same way as code "0".
                case "_": case "0":
                    // Passes true when the row's WGCPBZ flag is "Y".
                    dic = GetBJDYZZ0(sBJFLID, dr["XLXSBJDMX_WGCPBZ"].ToString().Trim().Equals("Y"), false, sJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDID); break;
                case "1":
                    dic = GetBJDYZZ1(sBJFLID, dr["XLXSBJD_PJLX"].ToString().Trim(), sJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDID); break;
                case "2":
                    dic = GetBJDYZZ2(sBJFLID, sDYDJID, fBJSLJS, sXLXHID, sJLDW, sBJU003, sXLGGID, sXLBZID, sBJDID); break;
                case "3":
                    dic = GetBJDYZZ3(sBJFLID, fBJSLJS, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJLDW, sBJU003, sBJDID); break;
                case "4":
                    dic = GetBJDYZZ4(sBJFLID, sXLXHID, sJLDW, sBJU003, sXLGGID, sXLBZID, sDYDJID, sBJDID); break;
                case "6":
                    dic = GetBJDYZZ6(sBJFLID, fBJSLJS, sJLDW, sBJU003, sBJDID); break;
                case "8":
                    dic = GetBJDYZZ8(sBJFLID, dr["XLXSBJD_FKQXNR"].ToString().Trim(), sJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDID); break;
                case "9":
                    dic = GetBJDYZZ9(sBJFLID, sXLXHID, sDYDJID, sJLDW, sBJU003, sXLGGID, sXLBZID, sBJDID); break;
                case "A":
                    dic = GetBJDYZZA(sBJFLID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJLDW, sBJU003, sBJDID); break;
                case "B":
                    dic = GetBJDYZZB(sBJFLID, dr["XLXSBJD_SYDWID"].ToString().Trim(), sJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDID); break;
                case "D":
                    dic = GetBJDYZZD(sBJFLID, sXLYSID, sJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDID); break;
                case "K":
                    dic = GetBJDYZZK(sBJFLID, fBJSLJS, sJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDID); break;
                // All seven codes share a single lookup of cross-section and structure before
                // their helper is chosen.
                case "5": case "7": case "C": case "E": case "F": case "G": case "H":
                    // 这些条件按规格的最小截面/线芯结构取值
                    dicXXJG = GetXXJGIDByXLGGID(sXLGGID, sXLXHID);
                    // ZXJM is converted to a number and XXJGID is kept as text. Both are read from
                    // the lookup result.
                    double fZXJM = CMISproConvert.StrToFloat(dicXXJG["ZXJM"]);
                    string sXXJGID = dicXXJG["XXJGID"];
                    // Code "5" also uses the header's XSQYID.
                    if (sTJYS.Equals("5")) dic = GetBJDYZZ5(sBJFLID, dr["XLXSBJD_XSQYID"].ToString().Trim(), sXLXHID, sXLBZID, sDYDJID, fZXJM, sJLDW, sBJU003, sXLGGID, sBJDID);
                    else if (sTJYS.Equals("7")) dic = GetBJDYZZ7(sBJFLID, sXLXHID, sDYDJID, sXXJGID, fZXJM, sJLDW, sBJU003, sXLGGID, sXLBZID, sBJDID);
                    else if (sTJYS.Equals("C")) dic = GetBJDYZZC(sBJDID, sBJFLID, sXLXHID, sDYDJID, fZXJM, sJLDW, sBJU003, sXLGGID, sXLBZID);
                    else if (sTJYS.Equals("E")) dic = GetBJDYZZE(sBJFLID, sXLXHID, sDYDJID, fZXJM, fBJSLJS, sJLDW, sBJU003, sXLGGID, sXLBZID, sBJDID);
                    else if (sTJYS.Equals("F")) dic = GetBJDYZZF(sBJFLID, sXLXHID, sDYDJID, sXXJGID, fBJSLJS, sJLDW, sBJU003, sBJDID);
                    else if (sTJYS.Equals("G")) dic = GetBJDYZZG(sBJFLID, sXLXHID, sDYDJID, sXXJGID, fZXJM, fBJSLJS, sJLDW, sBJU003, sBJDID);
                    else dic = GetBJDYZZH(sBJFLID, sXLXHID, sDYDJID, sXLYSID, fZXJM, fBJSLJS, sJLDW, sBJU003, sBJDID);
                    // The if chain covers codes 5, 7, C, E, F and G explicitly. Code "H" falls to
                    // the final else.
                    break;
            }

            // 只留下本条件列出的因子
            string sList = "," + sYZIDList.Replace(" ", "") + ",";
            // A new map holds only the ids that pass the filter, with trimmed keys.
            Dictionary<string, double> dicRet = new Dictionary<string, double>();
            // Every value the helper returned is tested against the group list.
            foreach (string sYZID in dic.Keys)
            {
                // Wrapping the list and the id in commas forces whole-id matches: ",BJ1,BJ12,"
                // contains ",BJ1," but not ",BJ2,".
                if (sList.Contains("," + sYZID.Trim() + ","))
                    dicRet[sYZID.Trim()] = dic[sYZID];
            }
            // Returns only the listed factors that the helper produced. A listed factor the helper
            // did not produce is simply absent.
            return dicRet;
        }
        #endregion
    }
}
