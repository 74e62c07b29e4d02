/*
 * Works out which factor IDs of a quote category pass a quantity-based check, and then hands the
 * passing IDs to the quote calculation. Check_UpdBJSLYZZ calls BJSLYZZCheck, which reads the
 * category's flagged factors, groups them by the condition-type lists from
 * XLBJDUtils.GetDicTJYZList, and asks one Check* method per type whether each factor applies. Each
 * Check* method has XLBJD_YZZCheck.GetBJSLTJYS_SQL build an "exists" query and treats any returned
 * row as a pass. Every step shares the caller's SqlBuilder and clears it before reuse, so its
 * earlier content is lost and these calls must not run in parallel on one builder.
 */
using System;
using System.Collections.Generic;
using System.Data;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.CDO;
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL;
using BraraRia.N_PUBLIC2;

using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDCalcUtils
    {
        /// <summary>
        /// Runs the check for one quote and category, and recalculates only when at least one
        /// factor passed; otherwise it changes nothing and returns.
        /// </summary>
        public static void Check_UpdBJSLYZZ(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sBJFLID, string sBJU002, string sBJU003)
        {
            // The result maps a list name such as "sTJYSList2" to a comma-joined string of passing
            // factor IDs; a key is present only if its list has at least one pass.
            Dictionary<String, String> backValue = BJSLYZZCheck(dberp, SQL, sBJDID, sBJFLID, sBJU003);
            if (backValue.Count > 0)
            {
                // A type with no passing factor stays an empty string, so CalcWithBJSLYZZCheck
                // always receives all seven lists.
                String sTJYSList2 = "";
                String sTJYSList3 = "";
                String sTJYSList6 = "";
                String sTJYSListE = "";
                String sTJYSListF = "";
                String sTJYSListG = "";
                String sTJYSListH = "";

                if (backValue.ContainsKey("sTJYSList2")) sTJYSList2 = backValue["sTJYSList2"];
                if (backValue.ContainsKey("sTJYSList3")) sTJYSList3 = backValue["sTJYSList3"];
                if (backValue.ContainsKey("sTJYSList6")) sTJYSList6 = backValue["sTJYSList6"];
                if (backValue.ContainsKey("sTJYSListE")) sTJYSListE = backValue["sTJYSListE"];
                if (backValue.ContainsKey("sTJYSListF")) sTJYSListF = backValue["sTJYSListF"];
                if (backValue.ContainsKey("sTJYSListG")) sTJYSListG = backValue["sTJYSListG"];
                if (backValue.ContainsKey("sTJYSListH")) sTJYSListH = backValue["sTJYSListH"];

                // sBJU002 is not used by the check itself and is only passed on here; the trailing
                // false is passed as is.
                CalcWithBJSLYZZCheck(dberp, SQL, sBJDID, sTJYSList2, sTJYSList3, sTJYSList6,
                    sTJYSListE, sTJYSListF, sTJYSListG, sTJYSListH, sBJU002, sBJU003, false);
            }
        }

        /// <summary>
        /// Returns an empty dictionary when the category has no factor flagged for this check;
        /// otherwise it returns one entry per condition type that has passing factors.
        /// </summary>
        public static Dictionary<String, String> BJSLYZZCheck(TDatabase dberp, SqlBuilder SQL, String sBJDID, String sBJFLID, String sBJU003)
        {
            Dictionary<String, String> backValue = new Dictionary<String, String>();

            // The shared builder is cleared first so that text left by the caller is not sent with
            // this query.
            SQL.Clear();
            SQL.Add("select XLXSBJFLYZ_YZID from XLXSBJFLYZ");
            // The left join limits the matched settings to the 'BJD' module, and the flag filter
            // keeps only factors whose setting marks them for this check.
            SQL.Add("  left join XLXSTZYZ on XLXSTZYZ_YZID=XLXSBJFLYZ_YZID and XLXSTZYZ_MXBH='BJD'");
            SQL.Add(" where XLXSBJFLYZ_BJFLID=:pBJFLID");
            // A factor with no matching setting row gets a null flag, which isnull turns into 'N',
            // so it is left out.
            SQL.Add("   and isnull(XLXSTZYZ_ABJCPJYYZZ,'N')='Y'");
            SQL.Add(" order by XLXSTZYZ_XSXH,XLXSBJFLYZ_YZID");
            SQL.ParamByName("pBJFLID").Value = sBJFLID;
            DataSet ds = dberp.OpenDataSet(SQL);
            // Used only as a set of eligible IDs; the values are always empty strings.
            Dictionary<String, String> dicYZID = new Dictionary<String, String>();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Dictionary.Add throws ArgumentException if the same trimmed ID comes back in two
                // rows.
                dicYZID.Add(ds.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim(), "");
            }

            // With no eligible factor there is nothing to test, so the lists are not loaded and no
            // check queries run.
            if (dicYZID.Keys.Count == 0)
            {
                return backValue;
            }

            Dictionary<String, String> dic = new Dictionary<String, String>();
            // Fills dic with comma-separated factor ID lists keyed by condition type; this reuses
            // SQL, which is safe because the query above has already been read into ds.
            XLBJDUtils.GetDicTJYZList(dberp, SQL, sBJFLID, ref dic);
            
            // Each type block below follows the same pattern: split the list, trim each ID, skip
            // any ID that is not in dicYZID, run that type's check, and append each pass. For
            // example, "A, B,C" with A and C eligible and both passing gives "A,C".
            if (dic.ContainsKey("sTJYSList2"))
            {
                String[] ls = dic["sTJYSList2"].Split(',');
                for (int i = 0; i < ls.Length; i++)
                {
                    string sYZID = ls[i].Trim();
                    if (dicYZID.ContainsKey(sYZID))
                    {
                        bool bChk = CheckBJDTJYS2(dberp, SQL, sBJDID, sBJFLID, sYZID, sBJU003);
                        if (bChk)
                        {
                            // The first pass creates the entry and later passes append ",ID", so
                            // the order of IDs follows the order of dic's list.
                            if (!backValue.ContainsKey("sTJYSList2")) backValue.Add("sTJYSList2", sYZID);
                            else
                                backValue["sTJYSList2"] = backValue["sTJYSList2"] + "," + sYZID;
                        }
                    }
                }
            }

            // Type 3 uses the same filter and append steps, but runs the type-3 query.
            if (dic.ContainsKey("sTJYSList3"))
            {
                String[] ls = dic["sTJYSList3"].Split(',');
                for (int i = 0; i < ls.Length; i++)
                {
                    string sYZID = ls[i].Trim();
                    if (dicYZID.ContainsKey(sYZID))
                    {
                        bool bChk = CheckBJDTJYS3(dberp, SQL, sBJDID, sBJFLID, sYZID, sBJU003);
                        if (bChk)
                        {
                            if (!backValue.ContainsKey("sTJYSList3")) backValue.Add("sTJYSList3", sYZID);
                            else
                                backValue["sTJYSList3"] = backValue["sTJYSList3"] + "," + sYZID;
                        }
                    }
                }
            }

            // Type 6 uses the same filter and append steps, but runs the type-6 query.
            if (dic.ContainsKey("sTJYSList6"))
            {
                String[] ls = dic["sTJYSList6"].Split(',');
                for (int i = 0; i < ls.Length; i++)
                {
                    string sYZID = ls[i].Trim();
                    if (dicYZID.ContainsKey(sYZID))
                    {
                        bool bChk = CheckBJDTJYS6(dberp, SQL, sBJDID, sBJFLID, sYZID, sBJU003);
                        if (bChk)
                        {
                            if (!backValue.ContainsKey("sTJYSList6")) backValue.Add("sTJYSList6", sYZID);
                            else
                                backValue["sTJYSList6"] = backValue["sTJYSList6"] + "," + sYZID;
                        }
                    }
                }
            }

            // Type E uses the same filter and append steps, but runs the type-E query.
            if (dic.ContainsKey("sTJYSListE"))
            {
                String[] ls = dic["sTJYSListE"].Split(',');
                for (int i = 0; i < ls.Length; i++)
                {
                    string sYZID = ls[i].Trim();
                    if (dicYZID.ContainsKey(sYZID))
                    {
                        bool bChk = CheckBJDTJYSE(dberp, SQL, sBJDID, sBJFLID, sYZID, sBJU003);
                        if (bChk)
                        {
                            if (!backValue.ContainsKey("sTJYSListE")) backValue.Add("sTJYSListE", sYZID);
                            else
                                backValue["sTJYSListE"] = backValue["sTJYSListE"] + "," + sYZID;
                        }
                    }
                }
            }

            // Type G is checked before F; this order affects only the order of the queries,
            // because each type writes its own key.
            if (dic.ContainsKey("sTJYSListG"))
            {
                String[] ls = dic["sTJYSListG"].Split(',');
                for (int i = 0; i < ls.Length; i++)
                {
                    string sYZID = ls[i].Trim();
                    if (dicYZID.ContainsKey(sYZID))
                    {
                        bool bChk = CheckBJDTJYSG(dberp, SQL, sBJDID, sBJFLID, sYZID, sBJU003);
                        if (bChk)
                        {
                            if (!backValue.ContainsKey("sTJYSListG")) backValue.Add("sTJYSListG", sYZID);
                            else
                                backValue["sTJYSListG"] = backValue["sTJYSListG"] + "," + sYZID;
                        }
                    }
                }
            }

            // Type F is checked through CheckBjdTjysF, whose name is spelled differently from the
            // other check methods but which follows the same pattern.
            if (dic.ContainsKey("sTJYSListF"))
            {
                String[] ls = dic["sTJYSListF"].Split(',');
                for (int i = 0; i < ls.Length; i++)
                {
                    string sYZID = ls[i].Trim();
                    if (dicYZID.ContainsKey(sYZID))
                    {
                        bool bChk = CheckBjdTjysF(dberp, SQL, sBJDID, sBJFLID, sYZID, sBJU003);
                        if (bChk)
                        {
                            if (!backValue.ContainsKey("sTJYSListF")) backValue.Add("sTJYSListF", sYZID);
                            else
                                backValue["sTJYSListF"] = backValue["sTJYSListF"] + "," + sYZID;
                        }
                    }
                }
            }

            // Type H is the last list and uses the same filter and append steps as the others.
            if (dic.ContainsKey("sTJYSListH"))
            {
                String[] ls = dic["sTJYSListH"].Split(',');
                for (int i = 0; i < ls.Length; i++)
                {
                    string sYZID = ls[i].Trim();
                    if (dicYZID.ContainsKey(sYZID))
                    {
                        bool bChk = CheckBJDTJYSH(dberp, SQL, sBJDID, sBJFLID, sYZID, sBJU003);
                        if (bChk)
                        {
                            if (!backValue.ContainsKey("sTJYSListH")) backValue.Add("sTJYSListH", sYZID);
                            else
                                backValue["sTJYSListH"] = backValue["sTJYSListH"] + "," + sYZID;
                        }
                    }
                }
            }

            // An ID can appear under more than one key if dic lists it under several types and it
            // passes each of those checks.
            return backValue;
        }

        /// <summary>
        /// Tests one factor against condition type "2" for the given quote; the whole test is
        /// whether the built "exists" query returns any row.
        /// </summary>
        public static bool CheckBJDTJYS2(TDatabase dberp, SqlBuilder SQL, 
            String sBJDID, String sBJFLID, String sYZID, String sBJU003)
        {
            SQL.Clear();
            XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "2", sYZID, sBJU003, "exists");
            DataSet ds = dberp.OpenDataSet(SQL);
            // Only the row count matters; no column of the result is read.
            if (ds.Tables[0].Rows.Count > 0) return true;
            else return false;
        }

        /// <summary>
        /// Same as CheckBJDTJYS2, but with condition type "3" passed to the SQL builder.
        /// </summary>
        public static bool CheckBJDTJYS3(TDatabase dberp, SqlBuilder SQL,
            String sBJDID, String sBJFLID, String sYZID, String sBJU003)
        {
            SQL.Clear();
            XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "3", sYZID, sBJU003, "exists");
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0) return true;
            else return false;
        }

        /// <summary>
        /// Same as CheckBJDTJYS2, but with condition type "6" passed to the SQL builder.
        /// </summary>
        public static bool CheckBJDTJYS6(TDatabase dberp, SqlBuilder SQL,
            String sBJDID, String sBJFLID, String sYZID, String sBJU003)
        {
            SQL.Clear();
            XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "6", sYZID, sBJU003, "exists");
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0) return true;
            else return false;
        }        

        /// <summary>
        /// Same as CheckBJDTJYS2, but with condition type "E" passed to the SQL builder.
        /// </summary>
        public static bool CheckBJDTJYSE(TDatabase dberp, SqlBuilder SQL,
            String sBJDID, String sBJFLID, String sYZID, String sBJU003)
        {
            SQL.Clear();
            XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "E", sYZID, sBJU003, "exists");
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0) return true;
            else return false;
        }

        /// <summary>
        /// Same as CheckBJDTJYS2, but with condition type "G" passed to the SQL builder.
        /// </summary>
        public static bool CheckBJDTJYSG(TDatabase dberp, SqlBuilder SQL,
            String sBJDID, String sBJFLID, String sYZID, String sBJU003)
        {
            SQL.Clear();
            XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "G", sYZID, sBJU003, "exists");
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0) return true;
            else return false;
        }

        /// <summary>
        /// Same as CheckBJDTJYS2, but with condition type "F" passed to the SQL builder.
        /// </summary>
        public static bool CheckBjdTjysF(TDatabase dberp, SqlBuilder SQL,
            String sBJDID, String sBJFLID, String sYZID, String sBJU003)
        {
            SQL.Clear();
            XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "F", sYZID, sBJU003, "exists");
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0) return true;
            else return false;
        }

        /// <summary>
        /// Same as CheckBJDTJYS2, but with condition type "H" passed to the SQL builder.
        /// </summary>
        public static bool CheckBJDTJYSH(TDatabase dberp, SqlBuilder SQL,
            String sBJDID, String sBJFLID, String sYZID, String sBJU003)
        {
            SQL.Clear();
            // The type code and the "exists" mode are the only inputs that differ from one check
            // method to the next; the builder receives all the other values unchanged.
            XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "H", sYZID, sBJU003, "exists");
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0) return true;
            else return false;
        }
    }
}
