/*
 * Recalculates the detail data of one XLXSBJD record, either after rows are inserted
 * (CalcBJDMXAfterIns) or after a change that calls for a recalculation (the CalcAfter methods).
 * Each full method first reads one joined row of XLXSBJD, XLXSJGB and XLXSBJFL settings by sBJDID
 * and clamps a digit count taken from sBJU002. It then runs a fixed chain of steps: cost
 * calculation, CLCB/JJYZ data, detail rows, prices and finally the XLXSBJD header. The shorter
 * overloads only fill in a CalcAction, an empty sBLBJCP or an empty sJMBGSYZID and forward.
 * Failures are reported twice: in the ref sErrMsg and as a rethrown Exception carrying the same
 * message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Utility;
using BraraRia.N_PUBLIC.Remote;
using BraraRia.N_WORKFLOW.Defines;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MODEL;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.XLXSBJ;
using BraraRia.N_MODEL.ZDCWZB;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDCalcUtils
    {
        /// <summary>
        /// Full insert path. Unlike the CalcAfter methods, it throws when the XLXSBJD row is
        /// missing and always runs both price steps. It also adds steps the recalc paths lack: the
        /// YZZ0 rows, InsertCostLinesAndPriceItems, UpdateBJDMX_CPMLMC and Check_UpdBJSLYZZ. On
        /// ORACLE it commits twice part way through.
        /// </summary>
        public static void CalcBJDMXAfterIns(TDatabase dberp, SqlBuilder SQL, String sBJDID, int startBJDXH, String sBJU002, String sBJU003, String sBJU018, String sWHRID, String sWHR, String sJMBGSYZID, ref String sErrMsg)
        {
            try
            {
                // SQL is shared with every helper that receives it, so it is cleared here before
                // this method's own query is built.
                SQL.Clear();
                // Left joins keep the XLXSBJD row even when its XLXSJGB or XLXSBJFL row is absent.
                // The missing columns come back as DBNull, whose ToString gives "", so every
                // setting read below is then an empty string.
                SQL.Add("select XLXSBJD_JGBID,XLXSJGB_MXBH,XLXSJGB_JGBIDS,XLXSJGB_JGCIDS,XLXSJGB_BJLY,XLXSJGB_TJYS,XLXSJGB_JSBLFS, ");
                SQL.Add(" XLXSBJD_BJFLID,XLXSBJFL_BJDHQLY,XLXSBJFL_TZCLHQ,XLXSBJFL_JGBTJYSS,XLXSBJFL_BJJCLLX,XLXSBJFL_LJJCLLX,XLXSBJFL_CPBJMRXSWS,XLXSBJFL_ZDXJJCLLX,XLXSBJFL_JYF,XLXSBJFL_YFWLID,XLXSBJFL_BJHYF,");
                SQL.Add(" XLXSBJD_JZBJHS,XLXSBJD_BJRQ,XLXSBJFL_TZYLBL ");
                SQL.Add(" from XLXSBJD ");
                SQL.Add(" left join XLXSJGB on XLXSJGB_JGBID=XLXSBJD_JGBID ");
                SQL.Add(" left join XLXSBJFL on XLXSBJFL_BJFLID=XLXSBJD_BJFLID");
                SQL.Add(" where XLXSBJD_BJDID=:pBJDID");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                DataSet D = dberp.OpenDataSet(SQL);
                // A missing XLXSBJD row is an error on insert, whereas the CalcAfter methods
                // return quietly in the same case. This throw lands in the catch below, which
                // copies the message into sErrMsg.
                if (D.Tables[0].Rows.Count == 0)
                {
                    throw new Exception("报价单记录不存在！");
                }
                // An empty or null sBJU002 defaults to 5; any other value is parsed and clamped to
                // 0..8. For example, "12" becomes 8 and "-3" becomes 0.
                int iSXDW = String.IsNullOrEmpty(sBJU002) ? 5 : CMISproConvert.StrToInt(sBJU002);
                if (iSXDW < 0) iSXDW = 0; else if (iSXDW > 8) iSXDW = 8;
                // Only the first row is read. Flags compare the trimmed text with "Y" exactly, so
                // "y" or "" count as false.
                bool bJZBJHS = D.Tables[0].Rows[0]["XLXSBJD_JZBJHS"].ToString().Trim().Equals("Y");
                String sBJRQ = D.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim();
                String sJGBID = D.Tables[0].Rows[0]["XLXSBJD_JGBID"].ToString().Trim();
                String sMXBH = D.Tables[0].Rows[0]["XLXSJGB_MXBH"].ToString().Trim();
                String sJGBIDS = D.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
                String sJGCIDS = D.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                String sBJLY = D.Tables[0].Rows[0]["XLXSJGB_BJLY"].ToString().Trim();
                String sTJYS = D.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim();
                String sJSBLFS = D.Tables[0].Rows[0]["XLXSJGB_JSBLFS"].ToString().Trim();
                String sBJFLID = D.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
                String sBJDHQLY = D.Tables[0].Rows[0]["XLXSBJFL_BJDHQLY"].ToString().Trim();
                String sTZCLHQ = D.Tables[0].Rows[0]["XLXSBJFL_TZCLHQ"].ToString().Trim();
                String sJGBTJYSS = D.Tables[0].Rows[0]["XLXSBJFL_JGBTJYSS"].ToString().Trim();
                String sBJJCLLX = D.Tables[0].Rows[0]["XLXSBJFL_BJJCLLX"].ToString().Trim();
                String sLJJCLLX = D.Tables[0].Rows[0]["XLXSBJFL_LJJCLLX"].ToString().Trim();
                String sCPBJMRXSWS = D.Tables[0].Rows[0]["XLXSBJFL_CPBJMRXSWS"].ToString().Trim();
                String sZDXJJCLLX = D.Tables[0].Rows[0]["XLXSBJFL_ZDXJJCLLX"].ToString().Trim();
                String sJYF = D.Tables[0].Rows[0]["XLXSBJFL_JYF"].ToString().Trim();
                String sYFWLID = D.Tables[0].Rows[0]["XLXSBJFL_YFWLID"].ToString().Trim();
                String sBJHYF = D.Tables[0].Rows[0]["XLXSBJFL_BJHYF"].ToString().Trim();
                String sTZYLBL = D.Tables[0].Rows[0]["XLXSBJFL_TZYLBL"].ToString().Trim();
                // When the TZYLBL flag is set, the BJDCLYLBL rows are inserted before the cost
                // calculation. On this insert path the calculation call that follows is the same
                // whether or not the flag is set.
                if (sTZYLBL.Equals("Y")) XLBJDUtils.InsertIntoBJDCLYLBL(dberp, sBJDID, sBJFLID);
                // The cost calculation runs with CalcAction.Insert. Any text it leaves in sErrMsg
                // is turned into an exception right after.
                CalcBJDHQCLCB_CLCB_JGBJJ_JGBBJ(dberp, SQL, sBJDID, startBJDXH, bJZBJHS, sBJRQ, sJGBID, sMXBH, sJGBIDS, sJGCIDS, sBJLY, sTJYS, sJSBLFS, sBJFLID, sBJDHQLY, sTZCLHQ, sJGBTJYSS, sBJU002, sBJU003, sBJU018, sWHRID, sWHR, CalcAction.Insert, ref sErrMsg);
                if (!sErrMsg.Equals(""))
                {
                    throw new Exception(sErrMsg);
                }
                // Filled through ref by GetDicTJYZList from sBJFLID and sJMBGSYZID, then handed to
                // AddXLXSBJDYZZ0.
                Dictionary<String, String> DicYSList = new Dictionary<String, String>();
                XLBJDUtils.GetDicTJYZList(dberp, SQL, sBJFLID, sJMBGSYZID, ref DicYSList);
                // startBJDXH - 1 marks the last sequence number before the new rows. The update
                // below uses the same bound with ">", so with startBJDXH = 11 it touches rows
                // whose XH is 11 or more.
                XLBJDUtils.AddXLXSBJDYZZ0(dberp, sBJDID, sBJFLID, sBJU003, DicYSList, true, "", startBJDXH - 1, ref sErrMsg);
                // Runs only when the trimmed system id equals one of the two listed ids. For every
                // other system, YZZ02 keeps whatever AddXLXSBJDYZZ0 wrote.
                if (SystemInfoUtils.GetSystem().Id.Trim().Equals("0574000503") || SystemInfoUtils.GetSystem().Id.Trim().Equals("0574000504"))
                {
                    SQL.Clear();
                    // Sets YZZ02 to YZZ01 minus YZZ03 on each matching row; for example, 100 and
                    // 30 give 70.
                    SQL.Add(" update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ02 = XLXSBJDYZZ0_YZZ01 - XLXSBJDYZZ0_YZZ03 where XLXSBJDYZZ0_BJDID = :pBJDID and XLXSBJDYZZ0_XH > :pBJDXH ");
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    SQL.ParamByName("pBJDXH").Value = startBJDXH - 1;
                    dberp.ExecSQL(SQL);
                }
                // Checks the message left by AddXLXSBJDYZZ0. The system-specific update
                // above runs before this check.
                if (!sErrMsg.Equals(""))
                {
                    throw new Exception(sErrMsg);
                }
                // Writes the CLCB and JJYZ data in Add state, dated with the stored sBJRQ.
                XLBJDInfo.InsertCLCBandJJYZ(dberp, SQL, TControlState.Add, sBJDID, sJGBID, sBJRQ, sWHRID, sWHR, sBJU003, bJZBJHS);

                // On ORACLE with an open transaction, the work done so far is committed and a new
                // transaction is begun. From here on, a later failure cannot roll back the steps
                // above. Other drivers get no intermediate commit.
                if (dberp.DriverName == "ORACLE")
                {
                    if (dberp.InTransaction)
                    {
                        dberp.CommitTrans();
                        dberp.BeginTrans();
                    }
                }

                // Detail update with the clamped digit count, "" as the row list and startBJDXH as
                // the first row.
                XLBJDUtils.UpdateBJDMX(dberp, SQL, sBJFLID, sBJDID, iSXDW, sBJJCLLX, sLJJCLLX, sCPBJMRXSWS, "", startBJDXH);
                XLBJDInfo.InsertCostLinesAndPriceItems(dberp, SQL, sBJDID, sJGBID, sJGBIDS, CMISproSessionManager.GetCurrentSession());
                // UpdateBJDMX_CPMLMC runs only when ExistXSCPML returns true. Its result is
                // reported through sErrMsg, which is checked right after.
                if (XLBJDUtils.ExistXSCPML())
                {
                    XLBJDUtils.UpdateBJDMX_CPMLMC(sBJDID, "", startBJDXH - 1, true, ref sErrMsg);
                    if (!sErrMsg.Equals(""))
                    {
                        throw new Exception(sErrMsg);
                    }
                }
                // Second intermediate commit, so the cost lines and price items written above are
                // kept even if a price step below fails.
                if (dberp.DriverName == "ORACLE")
                {
                    if (dberp.InTransaction)
                    {
                        dberp.CommitTrans();
                        dberp.BeginTrans();
                    }
                }
                // Insert always runs both UpdateSpecifiedPrices and UpdateJSJGS. The CalcAfter
                // methods run them only when the ZDXJGS or JSJGS settings name one of the cost
                // tokens.
                XLBJDUtils.UpdateSpecifiedPrices(dberp, SQL, sBJDID, sBJFLID, sBJU002, "", startBJDXH);
                XLBJDUtils.UpdateJSJGS(dberp, SQL, sBJDID, sBJFLID, sBJU002, "", startBJDXH);
                Check_UpdBJSLYZZ(dberp, SQL, sBJDID, sBJFLID, sBJU002, sBJU003);
                // The header update comes last, after every detail step has run.
                XLBJDUtils.UpdateXLXSBJD(dberp, SQL, sBJDID, sBJJCLLX, sLJJCLLX, sZDXJJCLLX, sJYF, "", "", sYFWLID, sBJHYF);
            }
            catch (Exception err)
            {
                // Overwrites any earlier sErrMsg text with the caught message and throws a new
                // plain Exception with it. The original exception's type and stack trace are not
                // carried along.
                sErrMsg = err.Message;
                throw new Exception(sErrMsg);
            }
        }

        /// <summary>
        /// Same as the full insert method, with an empty sJMBGSYZID.
        /// </summary>
        public static void CalcBJDMXAfterIns(TDatabase dberp, SqlBuilder SQL, String sBJDID, int startBJDXH, String sBJU002, String sBJU003, String sBJU018, String sWHRID, String sWHR, ref String sErrMsg)
        {
            CalcBJDMXAfterIns(dberp, SQL, sBJDID, startBJDXH, sBJU002, sBJU003, sBJU018, sWHRID, sWHR, "", ref sErrMsg);
        }

        /// <summary>
        /// Recalculates with CalcAction.ReCalc and an empty sBLBJCP, going through the overload
        /// that takes Act.
        /// </summary>
        public static void CalcAfterJGBChange(TDatabase dberp, SqlBuilder SQL, String sBJDID, int startBJDXH, String sBJU002, String sBJU003, String sBJU018, String sWHRID, String sWHR, ref String sErrMsg)
        {
            CalcAfterBJDHQChange(dberp, SQL, sBJDID, startBJDXH, sBJU002, sBJU003, sBJU018, sWHRID, sWHR, CalcAction.ReCalc, ref sErrMsg);
        }

        /// <summary>
        /// Same route as CalcAfterJGBChange, but passes CalcAction.HSBZChange.
        /// </summary>
        public static void CalcAfterHSBZChange(TDatabase dberp, SqlBuilder SQL, String sBJDID, int startBJDXH, String sBJU002, String sBJU003, String sBJU018, String sWHRID, String sWHR, ref String sErrMsg)
        {
            CalcAfterBJDHQChange(dberp, SQL, sBJDID, startBJDXH, sBJU002, sBJU003, sBJU018, sWHRID, sWHR, CalcAction.HSBZChange, ref sErrMsg);
        }

        /// <summary>
        /// Default form of the recalculation: CalcAction.ReCalc and an empty sBLBJCP.
        /// </summary>
        public static void CalcAfterBJDHQChange(TDatabase dberp, SqlBuilder SQL, String sBJDID, int startBJDXH, String sBJU002, String sBJU003, String sBJU018, String sWHRID, String sWHR, ref String sErrMsg)
        {
            CalcAfterBJDHQChange(dberp, SQL, sBJDID, startBJDXH, sBJU002, sBJU003, sBJU018, sWHRID, sWHR, CalcAction.ReCalc, "", ref sErrMsg);
        }

        /// <summary>
        /// Forwards the given action with an empty sBLBJCP.
        /// </summary>
        public static void CalcAfterBJDHQChange(TDatabase dberp, SqlBuilder SQL, String sBJDID, int startBJDXH, String sBJU002, String sBJU003, String sBJU018, String sWHRID, String sWHR, CalcAction Act, ref String sErrMsg)
        {
            CalcAfterBJDHQChange(dberp, SQL, sBJDID, startBJDXH, sBJU002, sBJU003, sBJU018, sWHRID, sWHR, Act, "", ref sErrMsg);
        }

        /// <summary>
        /// Main recalc path. It reads the same settings as insert plus ZDXJGS and JSJGS, then
        /// recalculates costs and refreshes CLCB/JJYZ and the detail rows from startBJDXH. It runs
        /// the price steps only when the settings call for them and finishes with the header. Act
        /// and sBLBJCP reach only the branch taken when TZYLBL is not "Y".
        /// </summary>
        public static void CalcAfterBJDHQChange(TDatabase dberp, SqlBuilder SQL, String sBJDID, int startBJDXH, String sBJU002, String sBJU003, String sBJU018, String sWHRID, String sWHR, CalcAction Act, String sBLBJCP, ref String sErrMsg)
        {
            try
            {
                SQL.Clear();
                SQL.Add("select XLXSBJD_JGBID,XLXSJGB_MXBH,XLXSJGB_JGBIDS,XLXSJGB_JGCIDS,XLXSJGB_BJLY,XLXSJGB_TJYS,XLXSJGB_JSBLFS, ");
                SQL.Add(" XLXSBJD_BJFLID,XLXSBJFL_BJDHQLY,XLXSBJFL_TZCLHQ,XLXSBJFL_JGBTJYSS,XLXSBJFL_BJJCLLX,XLXSBJFL_LJJCLLX,XLXSBJFL_CPBJMRXSWS,");
                SQL.Add(" XLXSBJFL_ZDXJJCLLX,XLXSBJFL_JYF,XLXSBJFL_YFWLID,XLXSBJFL_BJHYF,XLXSBJFL_ZDXJGS,XLXSBJFL_JSJGS,XLXSBJFL_TZYLBL,");
                SQL.Add(" XLXSBJD_JZBJHS,XLXSBJD_BJRQ");
                SQL.Add(" from XLXSBJD ");
                SQL.Add(" left join XLXSJGB on XLXSJGB_JGBID=XLXSBJD_JGBID ");
                SQL.Add(" left join XLXSBJFL on XLXSBJFL_BJFLID=XLXSBJD_BJFLID");
                SQL.Add(" where XLXSBJD_BJDID=:pBJDID");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                DataSet D = dberp.OpenDataSet(SQL);
                if (D.Tables[0].Rows.Count == 0)
                {//record has no data, deleted
                    // Nothing is written and sErrMsg is left as passed in, so the caller sees
                    // neither an error nor a change.
                    return;
                }
                int iSXDW = String.IsNullOrEmpty(sBJU002) ? 5 : CMISproConvert.StrToInt(sBJU002);
                if (iSXDW < 0) iSXDW = 0; else if (iSXDW > 8) iSXDW = 8;
                bool bJZBJHS = D.Tables[0].Rows[0]["XLXSBJD_JZBJHS"].ToString().Trim().Equals("Y");
                String sBJRQ = D.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim();
                String sJGBID = D.Tables[0].Rows[0]["XLXSBJD_JGBID"].ToString().Trim();
                String sMXBH = D.Tables[0].Rows[0]["XLXSJGB_MXBH"].ToString().Trim();
                String sJGBIDS = D.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
                String sJGCIDS = D.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                String sBJLY = D.Tables[0].Rows[0]["XLXSJGB_BJLY"].ToString().Trim();
                String sTJYS = D.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim();
                String sJSBLFS = D.Tables[0].Rows[0]["XLXSJGB_JSBLFS"].ToString().Trim();
                String sBJFLID = D.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
                String sBJDHQLY = D.Tables[0].Rows[0]["XLXSBJFL_BJDHQLY"].ToString().Trim();
                String sTZCLHQ = D.Tables[0].Rows[0]["XLXSBJFL_TZCLHQ"].ToString().Trim();
                String sJGBTJYSS = D.Tables[0].Rows[0]["XLXSBJFL_JGBTJYSS"].ToString().Trim();
                String sBJJCLLX = D.Tables[0].Rows[0]["XLXSBJFL_BJJCLLX"].ToString().Trim();
                String sLJJCLLX = D.Tables[0].Rows[0]["XLXSBJFL_LJJCLLX"].ToString().Trim();
                String sCPBJMRXSWS = D.Tables[0].Rows[0]["XLXSBJFL_CPBJMRXSWS"].ToString().Trim();
                String sZDXJJCLLX = D.Tables[0].Rows[0]["XLXSBJFL_ZDXJJCLLX"].ToString().Trim();
                String sJYF = D.Tables[0].Rows[0]["XLXSBJFL_JYF"].ToString().Trim();
                String sYFWLID = D.Tables[0].Rows[0]["XLXSBJFL_YFWLID"].ToString().Trim();
                String sBJHYF = D.Tables[0].Rows[0]["XLXSBJFL_BJHYF"].ToString().Trim();
                String sZDXJGS = D.Tables[0].Rows[0]["XLXSBJFL_ZDXJGS"].ToString().Trim();
                String sJSJGS = D.Tables[0].Rows[0]["XLXSBJFL_JSJGS"].ToString().Trim();
                String sTZYLBL = D.Tables[0].Rows[0]["XLXSBJFL_TZYLBL"].ToString().Trim();
                // With TZYLBL "Y", the BJDCLYLBL rows are inserted first. The shorter
                // RecalculateBidCosts overload is then used, without JGCIDS, BJLY, TJYS, BJDHQLY,
                // TZCLHQ, the action or sBLBJCP, and with an empty row list. Otherwise the longer
                // overload receives all of them.
                if (sTZYLBL.Equals("Y"))
                {
                    XLBJDUtils.InsertIntoBJDCLYLBL(dberp, sBJDID, sBJFLID);
                    RecalculateBidCosts(dberp, SQL, sBJDID, startBJDXH, bJZBJHS,
                       sBJRQ, sJGBID, sMXBH, sJGBIDS, sJSBLFS, sBJFLID, sJGBTJYSS, sBJU002, sBJU003, sBJU018, sWHRID, sWHR,
                       "", ref sErrMsg);
                }
                else
                    RecalculateBidCosts(dberp, SQL, sBJDID, startBJDXH, bJZBJHS,
                    sBJRQ, sJGBID, sMXBH, sJGBIDS, sJGCIDS, sBJLY, sTJYS, sJSBLFS, sBJFLID, sBJDHQLY, sTZCLHQ,
                    sJGBTJYSS, sBJU002, sBJU003, sBJU018, sWHRID, sWHR, "", Act, sBLBJCP, ref sErrMsg);
                // Turns a failure reported through sErrMsg by either RecalculateBidCosts call into
                // an exception.
                if (!sErrMsg.Equals(""))
                {
                    throw new Exception(sErrMsg);
                }
                // This path has no intermediate ORACLE commit, so the remaining steps run in
                // whatever transaction is open.
                XLBJDInfo.InsertCLCBandJJYZ(dberp, SQL, TControlState.Add, sBJDID, sJGBID, sBJRQ, sWHRID, sWHR, sBJU003, bJZBJHS);
                XLBJDUtils.UpdateBJDMX(dberp, SQL, sBJFLID, sBJDID, iSXDW, sBJJCLLX, sLJJCLLX, sCPBJMRXSWS, "", startBJDXH);
                // bChanged makes UpdateJSJGS follow whenever UpdateSpecifiedPrices ran, even if
                // JSJGS names no token.
                bool bChanged = false;

                // Contains is a substring test, so any text holding CLCB, JGBJJ, JGBBJ or CPBJ
                // matches. For example, ZDXJGS "CPBJ*1.05" with an empty JSJGS runs both steps. An
                // empty ZDXJGS with "JGBJJ+2" in JSJGS runs only UpdateJSJGS, and both empty runs
                // neither.
                if (sZDXJGS.Contains("CLCB") || sZDXJGS.Contains("JGBJJ") || sZDXJGS.Contains("JGBBJ") || sZDXJGS.Contains("CPBJ"))
                {
                    XLBJDUtils.UpdateSpecifiedPrices(dberp, SQL, sBJDID, sBJFLID, sBJU002, "", startBJDXH);
                    bChanged = true;
                }

                if (sJSJGS.Contains("CLCB") || sJSJGS.Contains("JGBJJ") || sJSJGS.Contains("JGBBJ") || sJSJGS.Contains("CPBJ") || bChanged)
                {
                    XLBJDUtils.UpdateJSJGS(dberp, SQL, sBJDID, sBJFLID, sBJU002, "", startBJDXH);
                }

                // The header update runs on every path, whether or not any price step ran.
                XLBJDUtils.UpdateXLXSBJD(dberp, SQL, sBJDID, sBJJCLLX, sLJJCLLX, sZDXJJCLLX, sJYF, "", "", sYFWLID, sBJHYF);
            }
            catch (Exception err)
            {
                sErrMsg = err.Message;
                throw new Exception(sErrMsg);
            }
        }

        /// <summary>
        /// Like the main recalc path, but the CLCB/JJYZ step uses sLJRQ in place of the stored
        /// sBJRQ when bQLJRQJ is true; the cost calculation itself still receives sBJRQ. When
        /// TZYLBL is not "Y", it calls CalcBJDHQCLCB_CLCB_JGBJJ_JGBBJ with Act instead of
        /// RecalculateBidCosts. There is no sBLBJCP here, and sErrMsg comes before the two date
        /// parameters.
        /// </summary>
        public static void CalcAfterBJDHQChange(TDatabase dberp, SqlBuilder SQL, String sBJDID, int startBJDXH, String sBJU002, String sBJU003, String sBJU018, String sWHRID, String sWHR, CalcAction Act, ref String sErrMsg, String sLJRQ, bool bQLJRQJ) //是否强制价日期
        {
            try
            {
                SQL.Clear();
                SQL.Add("select XLXSBJD_JGBID,XLXSJGB_MXBH,XLXSJGB_JGBIDS,XLXSJGB_JGCIDS,XLXSJGB_BJLY,XLXSJGB_TJYS,XLXSJGB_JSBLFS, ");
                SQL.Add(" XLXSBJD_BJFLID,XLXSBJFL_BJDHQLY,XLXSBJFL_TZCLHQ,XLXSBJFL_JGBTJYSS,XLXSBJFL_BJJCLLX,XLXSBJFL_LJJCLLX,XLXSBJFL_CPBJMRXSWS,");
                SQL.Add(" XLXSBJFL_ZDXJJCLLX,XLXSBJFL_JYF,XLXSBJFL_YFWLID,XLXSBJFL_BJHYF,XLXSBJFL_ZDXJGS,XLXSBJFL_JSJGS,XLXSBJFL_TZYLBL,");
                SQL.Add(" XLXSBJD_JZBJHS,XLXSBJD_BJRQ");
                SQL.Add(" from XLXSBJD ");
                SQL.Add(" left join XLXSJGB on XLXSJGB_JGBID=XLXSBJD_JGBID ");
                SQL.Add(" left join XLXSBJFL on XLXSBJFL_BJFLID=XLXSBJD_BJFLID");
                SQL.Add(" where XLXSBJD_BJDID=:pBJDID");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                DataSet D = dberp.OpenDataSet(SQL);
                if (D.Tables[0].Rows.Count == 0)
                {//record has no data, deleted
                    return;
                }
                int iSXDW = String.IsNullOrEmpty(sBJU002) ? 5 : CMISproConvert.StrToInt(sBJU002);
                if (iSXDW < 0) iSXDW = 0; else if (iSXDW > 8) iSXDW = 8;
                bool bJZBJHS = D.Tables[0].Rows[0]["XLXSBJD_JZBJHS"].ToString().Trim().Equals("Y");
                String sBJRQ = D.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim();
                String sJGBID = D.Tables[0].Rows[0]["XLXSBJD_JGBID"].ToString().Trim();
                String sMXBH = D.Tables[0].Rows[0]["XLXSJGB_MXBH"].ToString().Trim();
                String sJGBIDS = D.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
                String sJGCIDS = D.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                String sBJLY = D.Tables[0].Rows[0]["XLXSJGB_BJLY"].ToString().Trim();
                String sTJYS = D.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim();
                String sJSBLFS = D.Tables[0].Rows[0]["XLXSJGB_JSBLFS"].ToString().Trim();
                String sBJFLID = D.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
                String sBJDHQLY = D.Tables[0].Rows[0]["XLXSBJFL_BJDHQLY"].ToString().Trim();
                String sTZCLHQ = D.Tables[0].Rows[0]["XLXSBJFL_TZCLHQ"].ToString().Trim();
                String sJGBTJYSS = D.Tables[0].Rows[0]["XLXSBJFL_JGBTJYSS"].ToString().Trim();
                String sBJJCLLX = D.Tables[0].Rows[0]["XLXSBJFL_BJJCLLX"].ToString().Trim();
                String sLJJCLLX = D.Tables[0].Rows[0]["XLXSBJFL_LJJCLLX"].ToString().Trim();
                String sCPBJMRXSWS = D.Tables[0].Rows[0]["XLXSBJFL_CPBJMRXSWS"].ToString().Trim();
                String sZDXJJCLLX = D.Tables[0].Rows[0]["XLXSBJFL_ZDXJJCLLX"].ToString().Trim();
                String sJYF = D.Tables[0].Rows[0]["XLXSBJFL_JYF"].ToString().Trim();
                String sYFWLID = D.Tables[0].Rows[0]["XLXSBJFL_YFWLID"].ToString().Trim();
                String sBJHYF = D.Tables[0].Rows[0]["XLXSBJFL_BJHYF"].ToString().Trim();
                String sZDXJGS = D.Tables[0].Rows[0]["XLXSBJFL_ZDXJGS"].ToString().Trim();
                String sJSJGS = D.Tables[0].Rows[0]["XLXSBJFL_JSJGS"].ToString().Trim();
                String sTZYLBL = D.Tables[0].Rows[0]["XLXSBJFL_TZYLBL"].ToString().Trim();
                // The TZYLBL branch matches the other recalc overload. The other branch uses the
                // same calculation step as insert, but passes the caller's Act instead of
                // CalcAction.Insert.
                if (sTZYLBL.Equals("Y"))
                {
                    XLBJDUtils.InsertIntoBJDCLYLBL(dberp, sBJDID, sBJFLID);
                    RecalculateBidCosts(dberp, SQL, sBJDID, startBJDXH, bJZBJHS,
                       sBJRQ, sJGBID, sMXBH, sJGBIDS, sJSBLFS, sBJFLID, sJGBTJYSS, sBJU002, sBJU003, sBJU018, sWHRID, sWHR,
                       "", ref sErrMsg);
                }
                else
                    CalcBJDHQCLCB_CLCB_JGBJJ_JGBBJ(dberp, SQL, sBJDID, startBJDXH, bJZBJHS,
                    sBJRQ, sJGBID, sMXBH, sJGBIDS, sJGCIDS, sBJLY, sTJYS, sJSBLFS, sBJFLID, sBJDHQLY, sTZCLHQ,
                    sJGBTJYSS, sBJU002, sBJU003, sBJU018, sWHRID, sWHR, 
                    Act, ref sErrMsg);
                if (!sErrMsg.Equals(""))
                {
                    throw new Exception(sErrMsg);
                }
                // With bQLJRQJ true, the given sLJRQ is written even when it differs from sBJRQ.
                // With false, sLJRQ is ignored entirely.
                if (bQLJRQJ)
                    XLBJDInfo.InsertCLCBandJJYZ(dberp, SQL, TControlState.Add, sBJDID, sJGBID, sLJRQ, sWHRID, sWHR, sBJU003, bJZBJHS);
                else
                    XLBJDInfo.InsertCLCBandJJYZ(dberp, SQL, TControlState.Add, sBJDID, sJGBID, sBJRQ, sWHRID, sWHR, sBJU003, bJZBJHS);
                XLBJDUtils.UpdateBJDMX(dberp, SQL, sBJFLID, sBJDID, iSXDW, sBJJCLLX, sLJJCLLX, sCPBJMRXSWS, "", startBJDXH);
                bool bChanged = false;
                // Same token tests as in the other recalc overload; bChanged again forces
                // UpdateJSJGS after UpdateSpecifiedPrices.
                if (sZDXJGS.Contains("CLCB") || sZDXJGS.Contains("JGBJJ") || sZDXJGS.Contains("JGBBJ") || sZDXJGS.Contains("CPBJ"))
                {
                    XLBJDUtils.UpdateSpecifiedPrices(dberp, SQL, sBJDID, sBJFLID, sBJU002, "", startBJDXH);
                    bChanged = true;
                }

                if (sJSJGS.Contains("CLCB") || sJSJGS.Contains("JGBJJ") || sJSJGS.Contains("JGBBJ") || sJSJGS.Contains("CPBJ") || bChanged)
                {
                    XLBJDUtils.UpdateJSJGS(dberp, SQL, sBJDID, sBJFLID, sBJU002, "", startBJDXH);
                }
                // The header is refreshed with the same arguments as on the other paths.
                XLBJDUtils.UpdateXLXSBJD(dberp, SQL, sBJDID, sBJJCLLX, sLJJCLLX, sZDXJJCLLX, sJYF, "", "", sYFWLID, sBJHYF);
            }
            catch (Exception err)
            {
                sErrMsg = err.Message;
                throw new Exception(sErrMsg);
            }
        }

        /// <summary>
        /// Recalculation after a YLBL change. It expands sXHList and always uses the short
        /// RecalculateBidCosts overload, whatever TZYLBL holds. It neither inserts BJDCLYLBL rows
        /// nor writes CLCB/JJYZ data. The expanded list is passed to each later detail and price
        /// step where the other paths pass "".
        /// </summary>
        public static void CalcAfterYLBLChange(TDatabase dberp, SqlBuilder SQL, String sBJDID, int startBJDXH, String sXHList, String sBJU002, String sBJU003, String sBJU018, String sWHRID, String sWHR, ref String sErrMsg)
        {
            try
            {
                SQL.Clear();
                SQL.Add("select XLXSBJD_JGBID,XLXSJGB_MXBH,XLXSJGB_JGBIDS,XLXSJGB_JGCIDS,XLXSJGB_BJLY,XLXSJGB_TJYS,XLXSJGB_JSBLFS, ");
                SQL.Add(" XLXSBJD_BJFLID,XLXSBJFL_BJDHQLY,XLXSBJFL_TZCLHQ,XLXSBJFL_JGBTJYSS,XLXSBJFL_BJJCLLX,XLXSBJFL_LJJCLLX,XLXSBJFL_CPBJMRXSWS,");
                SQL.Add(" XLXSBJFL_ZDXJJCLLX,XLXSBJFL_JYF,XLXSBJFL_YFWLID,XLXSBJFL_BJHYF,XLXSBJFL_ZDXJGS,XLXSBJFL_JSJGS,XLXSBJFL_TZYLBL,");
                SQL.Add(" XLXSBJD_JZBJHS,XLXSBJD_BJRQ");
                SQL.Add(" from XLXSBJD ");
                SQL.Add(" left join XLXSJGB on XLXSJGB_JGBID=XLXSBJD_JGBID ");
                SQL.Add(" left join XLXSBJFL on XLXSBJFL_BJFLID=XLXSBJD_BJFLID");
                SQL.Add(" where XLXSBJD_BJDID=:pBJDID");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                DataSet D = dberp.OpenDataSet(SQL);
                if (D.Tables[0].Rows.Count == 0)
                {//record has no data, deleted
                    return;
                }
                int iSXDW = String.IsNullOrEmpty(sBJU002) ? 5 : CMISproConvert.StrToInt(sBJU002);
                if (iSXDW < 0) iSXDW = 0; else if (iSXDW > 8) iSXDW = 8;
                bool bJZBJHS = D.Tables[0].Rows[0]["XLXSBJD_JZBJHS"].ToString().Trim().Equals("Y");
                String sBJRQ = D.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim();
                String sJGBID = D.Tables[0].Rows[0]["XLXSBJD_JGBID"].ToString().Trim();
                String sMXBH = D.Tables[0].Rows[0]["XLXSJGB_MXBH"].ToString().Trim();
                String sJGBIDS = D.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
                String sJGCIDS = D.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                String sBJLY = D.Tables[0].Rows[0]["XLXSJGB_BJLY"].ToString().Trim();
                String sTJYS = D.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim();
                String sJSBLFS = D.Tables[0].Rows[0]["XLXSJGB_JSBLFS"].ToString().Trim();
                String sBJFLID = D.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
                String sBJDHQLY = D.Tables[0].Rows[0]["XLXSBJFL_BJDHQLY"].ToString().Trim();
                String sTZCLHQ = D.Tables[0].Rows[0]["XLXSBJFL_TZCLHQ"].ToString().Trim();
                String sJGBTJYSS = D.Tables[0].Rows[0]["XLXSBJFL_JGBTJYSS"].ToString().Trim();
                String sBJJCLLX = D.Tables[0].Rows[0]["XLXSBJFL_BJJCLLX"].ToString().Trim();
                String sLJJCLLX = D.Tables[0].Rows[0]["XLXSBJFL_LJJCLLX"].ToString().Trim();
                String sCPBJMRXSWS = D.Tables[0].Rows[0]["XLXSBJFL_CPBJMRXSWS"].ToString().Trim();
                String sZDXJJCLLX = D.Tables[0].Rows[0]["XLXSBJFL_ZDXJJCLLX"].ToString().Trim();
                String sJYF = D.Tables[0].Rows[0]["XLXSBJFL_JYF"].ToString().Trim();
                String sYFWLID = D.Tables[0].Rows[0]["XLXSBJFL_YFWLID"].ToString().Trim();
                String sBJHYF = D.Tables[0].Rows[0]["XLXSBJFL_BJHYF"].ToString().Trim();
                String sZDXJGS = D.Tables[0].Rows[0]["XLXSBJFL_ZDXJGS"].ToString().Trim();
                String sJSJGS = D.Tables[0].Rows[0]["XLXSBJFL_JSJGS"].ToString().Trim();
                String sTZYLBL = D.Tables[0].Rows[0]["XLXSBJFL_TZYLBL"].ToString().Trim();

                // GetMultiYSList receives the caller's list and returns the list actually used
                // from here on. sXHList is not a ref parameter, so the caller's own string is
                // unchanged.
                sXHList = GetMultiYSList(sBJDID, sXHList);

                // Short overload with sXHList in the slot the other paths fill with "".
                RecalculateBidCosts(dberp, SQL, sBJDID, startBJDXH, bJZBJHS,
                    sBJRQ, sJGBID, sMXBH, sJGBIDS, sJSBLFS, sBJFLID, sJGBTJYSS,
                    sBJU002, sBJU003, sBJU018, sWHRID, sWHR, sXHList, ref sErrMsg);

                // A message left by the recalculation stops the method before any detail or price
                // step runs.
                if (!sErrMsg.Equals(""))
                {
                    throw new Exception(sErrMsg);
                }
                // UpdateBJDMX receives both sXHList and startBJDXH, unlike the other paths, which
                // pass "" for the list.
                XLBJDUtils.UpdateBJDMX(dberp, SQL, sBJFLID, sBJDID, iSXDW, sBJJCLLX, sLJJCLLX, sCPBJMRXSWS, sXHList, startBJDXH);
                bool bChanged = false;
                // Same token tests as the recalc paths, with sXHList passed to both price steps.
                if (sZDXJGS.Contains("CLCB") || sZDXJGS.Contains("JGBJJ") || sZDXJGS.Contains("JGBBJ") || sZDXJGS.Contains("CPBJ"))
                {
                    XLBJDUtils.UpdateSpecifiedPrices(dberp, SQL, sBJDID, sBJFLID, sBJU002, sXHList, startBJDXH);
                    bChanged = true;
                }

                if (sJSJGS.Contains("CLCB") || sJSJGS.Contains("JGBJJ") || sJSJGS.Contains("JGBBJ") || sJSJGS.Contains("CPBJ") || bChanged)
                {
                    XLBJDUtils.UpdateJSJGS(dberp, SQL, sBJDID, sBJFLID, sBJU002, sXHList, startBJDXH);
                }

                // The header update takes no row list; it gets the same "" arguments as every
                // other path.
                XLBJDUtils.UpdateXLXSBJD(dberp, SQL, sBJDID, sBJJCLLX, sLJJCLLX, sZDXJJCLLX, sJYF, "", "", sYFWLID, sBJHYF);
            }
            catch (Exception err)
            {
                // As on the other paths, the message is copied to sErrMsg and rethrown in a new
                // Exception.
                sErrMsg = err.Message;
                throw new Exception(sErrMsg);
            }
        }
    }
}
