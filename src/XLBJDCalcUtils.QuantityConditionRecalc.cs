/*
 * Recomputes a stored cable quotation after some of its quantity-condition presets change. The
 * caller passes seven comma-separated id lists, one for each condition type code (2, 3, 6, E, F,
 * G, H). The quotation's price-table and category settings are read once. Every detail line
 * matched by any listed condition then has its adjusted price cleared, and each id's preset column
 * in XLXSBJDYZZ0 is refilled from the condition query that XLBJD_YZZCheck.GetBJSLTJYS_SQL builds,
 * with values of types F and H converted between metres and kilometres. Line prices are recomputed
 * through XLBJDUtils, then the subtotal and settlement formulas, and optionally the header, in
 * that order, sharing one SqlBuilder that is cleared before each statement and one server
 * timestamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.SqlTypes;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆报价单结果计算共用类
    /// </summary>
    public partial class XLBJDCalcUtils
    {
        /// <summary>
        /// 检查报价数量条件预置值并重新计算报价单结果
        /// </summary>
        /// <param name="bUpdXLBJD">是否更新线缆报价单本身的预置值和报价方式</param>
        public static void CalcWithBJSLYZZCheck(TDatabase dberp, SqlBuilder SQL, string sBJDID, string strYZIDList2, string strYZIDList3, string strYZIDList6, string strYZIDListE, string strYZIDListF, string strYZIDListG, string strYZIDListH, string sBJU002, string sBJU003, bool bUpdXLBJD)
        {
            // Everything from the early returns to the header update runs inside this try, so a
            // failure in any step, including the helper calls, reaches the caller as a plain
            // Exception rather than as its own type.
            try
            {
                // Nothing is recomputed when no preset list names an id. The lists must not be
                // null, since Equals is called on each one.
                if (strYZIDList2.Equals("") && strYZIDList3.Equals("") && strYZIDList6.Equals("") && strYZIDListE.Equals("") && strYZIDListF.Equals("") && strYZIDListG.Equals("") && strYZIDListH.Equals(""))
                    return;
                // Empty entries are dropped, so "BJ01,,BJ02," yields two ids and an empty list
                // yields none.
                string[] ayYZIDList2 = strYZIDList2.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                string[] ayYZIDList3 = strYZIDList3.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                string[] ayYZIDList6 = strYZIDList6.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                string[] ayYZIDListE = strYZIDListE.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                string[] ayYZIDListF = strYZIDListF.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                string[] ayYZIDListG = strYZIDListG.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                string[] ayYZIDListH = strYZIDListH.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // The caller's SqlBuilder is reused for every statement here; Clear drops whatever
                // text it held, and on return it still holds the last statement built.
                SQL.Clear();
                // One row joins the quotation header to its price table and its quote category;
                // both joins are left joins, so a missing price table or category still yields the
                // row, with those columns as DBNull.
                SQL.Add("select XLXSBJD_JGBID,XLXSJGB_MXBH,XLXSJGB_JGBIDS,XLXSJGB_JGCIDS,XLXSJGB_BJLY,XLXSJGB_TJYS,XLXSJGB_JSBLFS,XLXSBJFL_XSTZZDXJ, ");
                SQL.Add(" XLXSBJD_BJFLID,XLXSBJFL_BJDHQLY,XLXSBJFL_TZCLHQ,XLXSBJFL_JGBTJYSS,XLXSBJFL_BJJCLLX,XLXSBJFL_LJJCLLX,XLXSBJFL_CPBJMRXSWS,");
                SQL.Add(" XLXSBJFL_ZDXJJCLLX,XLXSBJFL_JYF,XLXSBJFL_YFWLID,XLXSBJFL_BJHYF,XLXSBJFL_ZDXJGS,XLXSBJFL_JSJGS,");
                SQL.Add(" XLXSBJD_JZBJHS,XLXSBJD_BJRQ");
                SQL.Add(" from XLXSBJD ");
                SQL.Add(" left join XLXSJGB on XLXSJGB_JGBID=XLXSBJD_JGBID ");
                SQL.Add(" left join XLXSBJFL on XLXSBJFL_BJFLID=XLXSBJD_BJFLID");
                // Here the quotation id is bound as a parameter; the marking merge and every
                // preset merge below bind the same :pBJDID name again after their own Clear.
                SQL.Add(" where XLXSBJD_BJDID=:pBJDID");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                // Only Tables[0] of the returned set is read, and only its first row is used even
                // if several come back.
                DataSet dsXLXSBJD = dberp.OpenDataSet(SQL);
                // An unknown quotation id ends the call without writing anything.
                if (dsXLXSBJD.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                // A blank level defaults to 5, and any parsed value is clamped to 0..8. For
                // example, "12" becomes 8 and "-3" becomes 0. This clamped value is passed to
                // UpdateBJDMX.
                int nBJECDJLLX = string.IsNullOrEmpty(sBJU002) ? 5 : CMISproConvert.StrToInt(sBJU002);
                if (nBJECDJLLX < 0)
                    nBJECDJLLX = 0;
                else if (nBJECDJLLX > 8)
                    nBJECDJLLX = 8;
                // Each field is read as trimmed text; DBNull.ToString() gives "", so a missing
                // joined row reads as empty strings, and this flag is true only for an exact "Y".
                bool bXLBJDYZZLRLY_BJDHQLY = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJD_JZBJHS"].ToString().Trim().Equals("Y");
                string sXLBJDBJRQ = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim();
                string sJGBID = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJD_JGBID"].ToString().Trim();
                string sJGBMXBH = dsXLXSBJD.Tables[0].Rows[0]["XLXSJGB_MXBH"].ToString().Trim();
                string sJGBIDS = dsXLXSBJD.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
                string sJGCIDS = dsXLXSBJD.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                string sJGBLY = dsXLXSBJD.Tables[0].Rows[0]["XLXSJGB_BJLY"].ToString().Trim();
                string sTJYS = dsXLXSBJD.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim();
                string sJSBLFS = dsXLXSBJD.Tables[0].Rows[0]["XLXSJGB_JSBLFS"].ToString().Trim();
                // The category id is the key passed to every condition query below and to each
                // recompute call at the end.
                string sBJFLID = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
                string sBJFLBJDHQLY = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJFL_BJDHQLY"].ToString().Trim();
                string sBJFLJGBTJYSS = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJFL_JGBTJYSS"].ToString().Trim();
                // These three category settings are handed unchanged to UpdateBJDMX and, when the
                // header is rewritten, to UpdateXLXSBJD as well.
                string sBJFLBJJCLLX = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJFL_BJJCLLX"].ToString().Trim();
                string sBJFLLJJCLLX = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJFL_LJJCLLX"].ToString().Trim();
                string sBJFLCPBJMRXSWS = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJFL_CPBJMRXSWS"].ToString().Trim();
                string sBJFLZDXJJCLLX = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJFL_ZDXJJCLLX"].ToString().Trim();
                string sBJFLJYF = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJFL_JYF"].ToString().Trim();
                string sBJFLYFWLID = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJFL_YFWLID"].ToString().Trim();
                string sBJFLBJHYF = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJFL_BJHYF"].ToString().Trim();
                // The subtotal formula text, the sales-adjustment flag and the settlement formula
                // text decide further down which formula recomputes run.
                string sBJFLZDXJGS = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJFL_ZDXJGS"].ToString().Trim();
                string sBJFLXSTZZDXJ = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJFL_XSTZZDXJ"].ToString().Trim();
                string sBJFLJSJGS = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJFL_JSJGS"].ToString().Trim();
                // A single server timestamp is used for every maintenance-time write in this run.
                DateTime TDNow = MISproUtils.GetServerTime();
                // The first statement marks lines: the merge source lists the line numbers of this
                // quotation for which at least one EXISTS clause holds, and each target row is
                // found again by quotation id and line number.
                SQL.Clear();
                SQL.Add("merge into XLXSBJDMX tar ");
                SQL.Add("using ");
                SQL.Add("( ");
                SQL.Add(" select XLXSBJDMX_XH as BJDXH");
                SQL.Add("   from XLXSBJDMX cur");
                // The alias cur is what every EXISTS subquery correlates with, so each preset
                // condition is tested against one line at a time.
                SQL.Add("  where XLXSBJDMX_BJDID=:pBJDID");
                // The EXISTS clauses from all seven lists are joined with "or", so a line is
                // flagged if any single preset condition matches it. The first clause gets no
                // leading "or".
                bool bFirstExist = true;
                // The parenthesis groups all the ORed clauses into a single AND term next to the
                // quotation filter; without it, any clause after an "or" would also pick lines of
                // other quotations.
                SQL.Add("     and (");
                for (int i = 0; i < ayYZIDList2.Length; i++)
                {
                    if (!bFirstExist)
                        SQL.Add("  or ");
                    bFirstExist = false;
                    SQL.Add("   exists (");
                    // In "exists" mode the helper writes the subquery body for one condition; the
                    // four match conditions that follow refer to its alias tmp, so that body must
                    // expose tmp with those four columns.
                    XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "2", ayYZIDList2[i], sBJU003, "exists");
                    // A condition row matches a line on model id (case-insensitive), spec and
                    // standard. Voltage grade is compared with null mapped to ' ', so two missing
                    // grades count as equal.
                    SQL.Add("          and upper(cur.XLXSBJDMX_XLXHID)=upper(tmp.XLXSBJDMX_XLXHID)");
                    SQL.Add("          and cur.XLXSBJDMX_XLGGID=tmp.XLXSBJDMX_XLGGID");
                    SQL.Add("          and cur.XLXSBJDMX_XLBZID=tmp.XLXSBJDMX_XLBZID");
                    SQL.Add("          and isnull(cur.XLXSBJDMX_DYDJID,' ')=isnull(tmp.XLXSBJDMX_DYDJID,' ')");
                    SQL.Add("              ) ");
                }
                // Same clause as for list 2, with type code 3; the seven loops differ only in list
                // and code, so a change to the matching columns has to be made in all of them.
                for (int i = 0; i < ayYZIDList3.Length; i++)
                {
                    if (!bFirstExist)
                        SQL.Add("  or ");
                    bFirstExist = false;
                    SQL.Add("   exists (");
                    XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "3", ayYZIDList3[i], sBJU003, "exists");
                    SQL.Add("          and upper(cur.XLXSBJDMX_XLXHID)=upper(tmp.XLXSBJDMX_XLXHID)");
                    SQL.Add("          and cur.XLXSBJDMX_XLGGID=tmp.XLXSBJDMX_XLGGID");
                    SQL.Add("          and cur.XLXSBJDMX_XLBZID=tmp.XLXSBJDMX_XLBZID");
                    SQL.Add("          and isnull(cur.XLXSBJDMX_DYDJID,' ')=isnull(tmp.XLXSBJDMX_DYDJID,' ')");
                    SQL.Add("              ) ");
                }
                for (int i = 0; i < ayYZIDList6.Length; i++)
                {
                    if (!bFirstExist)
                        SQL.Add("  or ");
                    bFirstExist = false;
                    SQL.Add("   exists (");
                    XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "6", ayYZIDList6[i], sBJU003, "exists");
                    SQL.Add("          and upper(cur.XLXSBJDMX_XLXHID)=upper(tmp.XLXSBJDMX_XLXHID)");
                    SQL.Add("          and cur.XLXSBJDMX_XLGGID=tmp.XLXSBJDMX_XLGGID");
                    SQL.Add("          and cur.XLXSBJDMX_XLBZID=tmp.XLXSBJDMX_XLBZID");
                    SQL.Add("          and isnull(cur.XLXSBJDMX_DYDJID,' ')=isnull(tmp.XLXSBJDMX_DYDJID,' ')");
                    SQL.Add("              ) ");
                }
                for (int i = 0; i < ayYZIDListE.Length; i++)
                {
                    if (!bFirstExist)
                        SQL.Add("  or ");
                    bFirstExist = false;
                    SQL.Add("   exists (");
                    XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "E", ayYZIDListE[i], sBJU003, "exists");
                    SQL.Add("          and upper(cur.XLXSBJDMX_XLXHID)=upper(tmp.XLXSBJDMX_XLXHID)");
                    SQL.Add("          and cur.XLXSBJDMX_XLGGID=tmp.XLXSBJDMX_XLGGID");
                    SQL.Add("          and cur.XLXSBJDMX_XLBZID=tmp.XLXSBJDMX_XLBZID");
                    SQL.Add("          and isnull(cur.XLXSBJDMX_DYDJID,' ')=isnull(tmp.XLXSBJDMX_DYDJID,' ')");
                    SQL.Add("              ) ");
                }
                // Lists F and H take part in marking exactly like the others; only their value
                // rewrite further down differs.
                for (int i = 0; i < ayYZIDListF.Length; i++)
                {
                    if (!bFirstExist)
                        SQL.Add("  or ");
                    bFirstExist = false;
                    SQL.Add("   exists (");
                    XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "F", ayYZIDListF[i], sBJU003, "exists");
                    SQL.Add("          and upper(cur.XLXSBJDMX_XLXHID)=upper(tmp.XLXSBJDMX_XLXHID)");
                    SQL.Add("          and cur.XLXSBJDMX_XLGGID=tmp.XLXSBJDMX_XLGGID");
                    SQL.Add("          and cur.XLXSBJDMX_XLBZID=tmp.XLXSBJDMX_XLBZID");
                    SQL.Add("          and isnull(cur.XLXSBJDMX_DYDJID,' ')=isnull(tmp.XLXSBJDMX_DYDJID,' ')");
                    SQL.Add("              ) ");
                }
                for (int i = 0; i < ayYZIDListG.Length; i++)
                {
                    if (!bFirstExist)
                        SQL.Add("  or ");
                    bFirstExist = false;
                    SQL.Add("   exists (");
                    XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "G", ayYZIDListG[i], sBJU003, "exists");
                    SQL.Add("          and upper(cur.XLXSBJDMX_XLXHID)=upper(tmp.XLXSBJDMX_XLXHID)");
                    SQL.Add("          and cur.XLXSBJDMX_XLGGID=tmp.XLXSBJDMX_XLGGID");
                    SQL.Add("          and cur.XLXSBJDMX_XLBZID=tmp.XLXSBJDMX_XLBZID");
                    SQL.Add("          and isnull(cur.XLXSBJDMX_DYDJID,' ')=isnull(tmp.XLXSBJDMX_DYDJID,' ')");
                    SQL.Add("              ) ");
                }
                // List H adds the last clause; the OR chain is closed only by the parenthesis
                // appended after this loop.
                for (int i = 0; i < ayYZIDListH.Length; i++)
                {
                    if (!bFirstExist)
                        SQL.Add("  or ");
                    bFirstExist = false;
                    SQL.Add("   exists (");
                    XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "H", ayYZIDListH[i], sBJU003, "exists");
                    SQL.Add("          and upper(cur.XLXSBJDMX_XLXHID)=upper(tmp.XLXSBJDMX_XLXHID)");
                    SQL.Add("          and cur.XLXSBJDMX_XLGGID=tmp.XLXSBJDMX_XLGGID");
                    SQL.Add("          and cur.XLXSBJDMX_XLBZID=tmp.XLXSBJDMX_XLBZID");
                    SQL.Add("          and isnull(cur.XLXSBJDMX_DYDJID,' ')=isnull(tmp.XLXSBJDMX_DYDJID,' ')");
                    SQL.Add("              ) ");
                }
                // Closes the grouping parenthesis opened before the loops, then the source
                // subquery named sor.
                SQL.Add("         )");
                SQL.Add(" ) sor ");
                // The quotation id is repeated in the join so only rows of this quotation can
                // match; BJDXH is the line number the source selected.
                SQL.Add(" on (XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=BJDXH)");
                // Every matched line has its adjusted product price zeroed and its flag set to
                // 'N', stamped with the shared time. This happens before the preset values are
                // rewritten and before UpdateBJDMX runs on the quotation.
                SQL.Add(" when matched then update set XLXSBJDMX_TZCPBJ=0,XLXSBJDMX_CLCBJCLSDBZ='N',XLXSBJDMX_WHSJ=:pWHSJ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pWHSJ").Value = TDNow;
                // ExecSQL runs the whole marking merge as one statement; lines that match no
                // condition keep their adjusted price, flag and maintenance time.
                dberp.ExecSQL(SQL);
                // Each id of list 2 gets its own merge; with mode "selectBJDXH" the helper emits a
                // select whose columns include BJDXH and YZZ, which the join and the update clause
                // read.
                for (int i = 0; i < ayYZIDList2.Length; i++)
                {
                    SQL.Clear();
                    SQL.Add("merge into XLXSBJDYZZ0 tar ");
                    SQL.Add("using ");
                    SQL.Add("( ");
                    XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "2", ayYZIDList2[i], sBJU003, "selectBJDXH");
                    SQL.Add(" ) sor ");
                    // There is no "when not matched" branch, so a line without an existing
                    // XLXSBJDYZZ0 row gets nothing inserted; only rows already present are
                    // updated.
                    SQL.Add(" on (XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=BJDXH)");
                    // The target column is named by the preset id with "BJ" removed. For example,
                    // "BJ07" updates XLXSBJDYZZ0_YZZ07. Each id therefore writes only its own
                    // column, row by row, for the lines returned by the "selectBJDXH" query.
                    SQL.Add(string.Format(" when matched then update set XLXSBJDYZZ0_YZZ{0}=YZZ", ayYZIDList2[i].Replace("BJ", "")));
                    // Only pBJDID is bound for these lists, while F and H also bind their unit
                    // parameters.
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);
                }
                // Lists 3, 6, E and G repeat the list-2 merge with their own type code, copying
                // the value without unit conversion.
                for (int i = 0; i < ayYZIDList3.Length; i++)
                {
                    SQL.Clear();
                    SQL.Add("merge into XLXSBJDYZZ0 tar ");
                    SQL.Add("using ");
                    SQL.Add("( ");
                    XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "3", ayYZIDList3[i], sBJU003, "selectBJDXH");
                    SQL.Add(" ) sor ");
                    SQL.Add(" on (XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=BJDXH)");
                    SQL.Add(string.Format(" when matched then update set XLXSBJDYZZ0_YZZ{0}=YZZ", ayYZIDList3[i].Replace("BJ", "")));
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);
                }
                for (int i = 0; i < ayYZIDList6.Length; i++)
                {
                    SQL.Clear();
                    SQL.Add("merge into XLXSBJDYZZ0 tar ");
                    SQL.Add("using ");
                    SQL.Add("( ");
                    XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "6", ayYZIDList6[i], sBJU003, "selectBJDXH");
                    SQL.Add(" ) sor ");
                    SQL.Add(" on (XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=BJDXH)");
                    SQL.Add(string.Format(" when matched then update set XLXSBJDYZZ0_YZZ{0}=YZZ", ayYZIDList6[i].Replace("BJ", "")));
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);
                }
                for (int i = 0; i < ayYZIDListE.Length; i++)
                {
                    SQL.Clear();
                    SQL.Add("merge into XLXSBJDYZZ0 tar ");
                    SQL.Add("using ");
                    SQL.Add("( ");
                    XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "E", ayYZIDListE[i], sBJU003, "selectBJDXH");
                    SQL.Add(" ) sor ");
                    SQL.Add(" on (XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=BJDXH)");
                    SQL.Add(string.Format(" when matched then update set XLXSBJDYZZ0_YZZ{0}=YZZ", ayYZIDListE[i].Replace("BJ", "")));
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);
                }
                // List G is the last list copied as it is; F and H, which leave this pattern,
                // follow after the unit lookup.
                for (int i = 0; i < ayYZIDListG.Length; i++)
                {
                    SQL.Clear();
                    SQL.Add("merge into XLXSBJDYZZ0 tar ");
                    SQL.Add("using ");
                    SQL.Add("( ");
                    XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "G", ayYZIDListG[i], sBJU003, "selectBJDXH");
                    SQL.Add(" ) sor ");
                    SQL.Add(" on (XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=BJDXH)");
                    SQL.Add(string.Format(" when matched then update set XLXSBJDYZZ0_YZZ{0}=YZZ", ayYZIDListG[i].Replace("BJ", "")));
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);
                }
                // Lists F and H hold length-dependent values, so they are rewritten in the line's
                // own unit, converted to the unit derived from sBJU003. Lists 2, 3, 6, E and G
                // above are copied as they are.
                string strJSDW = XLBJDUtils.GetsJSDW(sBJU003, sBJU003);
                // The dictionary maps extra length-unit names to factors; it is walked both when
                // writing the CASE branches and when binding their parameters, so it must stay
                // unchanged between the two walks.
                Dictionary<string, double> dicSJDW = XLBJDUtils.GetLenJLDWTD();
                for (int i = 0; i < ayYZIDListF.Length; i++)
                {
                    SQL.Clear();
                    SQL.Add("merge into XLXSBJDYZZ0 tar ");
                    SQL.Add("using ");
                    SQL.Add("( ");
                    XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "F", ayYZIDListF[i], sBJU003, "selectBJDXH");
                    SQL.Add(" ) sor ");
                    SQL.Add(" on (XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=BJDXH)");
                    // The quoting unit picks the CASE expression: "M" converts each line's value
                    // up to metres, "Km" converts it down to kilometres.
                    if (strJSDW.Equals("M"))
                    {
                        // Quoting in metres: a line kept in kilometres gets 1000*YZZ, so 2.5
                        // becomes 2500. Other units listed in dicSJDW are multiplied by their
                        // factor. All results are rounded to 6 decimals, and units not listed keep
                        // YZZ unchanged.
                        SQL.Add(string.Format(" when matched then update set XLXSBJDYZZ0_YZZ{0}= (case when XLXSBJDMX_JLDW in('Km','千米') then RoundFix(1000*YZZ,6)  ", ayYZIDListF[i].Replace("BJ", "")));
                        // Numbering restarts at 0 for every id, because each id builds a fresh
                        // statement after SQL.Clear.
                        int nDW = 0;
                        foreach (string strSJDW in dicSJDW.Keys)
                        {
                            // Each extra length unit gets a numbered parameter pJLDW0, pJLDW1, …
                            // in dictionary key order. The binding loop further down walks the
                            // same dictionary instance again, so each name receives the unit it
                            // was built for. Both loops must keep the same enumeration and
                            // numbering.
                            SQL.Add(string.Format(" when XLXSBJDMX_JLDW=:pJLDW{0} then  RoundFix(YZZ*{1},6) ", nDW, dicSJDW[strSJDW]));
                            nDW++;
                        }
                        SQL.Add(" else YZZ end)");
                    }
                    else if (strJSDW.Equals("Km"))
                    {
                        // Quoting in kilometres: a line kept in metres gets 0.001*YZZ, so 2500
                        // becomes 2.5. Units listed in dicSJDW are divided by their factor instead
                        // of multiplied. This is the inverse of the metre branch.
                        SQL.Add(string.Format(" when matched then update set XLXSBJDYZZ0_YZZ{0}= (case when XLXSBJDMX_JLDW in('M','米') then  RoundFix(0.001*YZZ,6)  ", ayYZIDListF[i].Replace("BJ", "")));
                        int nDW = 0;
                        foreach (string strSJDW in dicSJDW.Keys)
                        {
                            // Example: with the same factor 100, a value of 250 becomes
                            // RoundFix(250/100,6), which is 2.5.
                            SQL.Add(string.Format(" when XLXSBJDMX_JLDW=:pJLDW{0} then  RoundFix(YZZ/{1},6) ", nDW, dicSJDW[strSJDW]));
                            nDW++;
                        }
                        SQL.Add(" else YZZ end)");
                    }
                    // pBJDID is bound whatever the quoting unit is, since the source and the join
                    // both use it.
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    // Binding runs under the same condition as the CASE branches, so pJLDW names
                    // are bound only when the statement text contains them.
                    if (strJSDW.Equals("M") || strJSDW.Equals("Km"))
                    {
                        int nDW = 0;
                        foreach (string strSJDW in dicSJDW.Keys)
                        {
                            // The unit name goes in as a string parameter, while its factor was
                            // written into the text as a number.
                            SQL.ParamByName("pJLDW" + nDW).Value = strSJDW;
                            nDW++;
                        }
                    }
                    dberp.ExecSQL(SQL);
                }
                // List H repeats the F logic exactly, unit parameters included, so any change to
                // the conversion rules must be made in both loops.
                for (int i = 0; i < ayYZIDListH.Length; i++)
                {
                    SQL.Clear();
                    SQL.Add("merge into XLXSBJDYZZ0 tar ");
                    SQL.Add("using ");
                    SQL.Add("( ");
                    XLBJD_YZZCheck.GetBJSLTJYS_SQL(SQL, sBJDID, sBJFLID, "H", ayYZIDListH[i], sBJU003, "selectBJDXH");
                    SQL.Add(" ) sor ");
                    SQL.Add(" on (XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=BJDXH)");
                    if (strJSDW.Equals("M"))
                    {
                        SQL.Add(string.Format(" when matched then update set XLXSBJDYZZ0_YZZ{0}= (case when XLXSBJDMX_JLDW in('Km','千米') then RoundFix(1000*YZZ,6)  ", ayYZIDListH[i].Replace("BJ", "")));
                        int nDW = 0;
                        foreach (string strSJDW in dicSJDW.Keys)
                        {
                            SQL.Add(string.Format(" when XLXSBJDMX_JLDW=:pJLDW{0} then  RoundFix(YZZ*{1},6) ", nDW, dicSJDW[strSJDW]));
                            nDW++;
                        }
                        SQL.Add(" else YZZ end)");
                    }
                    else if (strJSDW.Equals("Km"))
                    {
                        SQL.Add(string.Format(" when matched then update set XLXSBJDYZZ0_YZZ{0}= (case when XLXSBJDMX_JLDW in('M','米') then  RoundFix(0.001*YZZ,6)  ", ayYZIDListH[i].Replace("BJ", "")));
                        int nDW = 0;
                        foreach (string strSJDW in dicSJDW.Keys)
                        {
                            SQL.Add(string.Format(" when XLXSBJDMX_JLDW=:pJLDW{0} then  RoundFix(YZZ/{1},6) ", nDW, dicSJDW[strSJDW]));
                            nDW++;
                        }
                        SQL.Add(" else YZZ end)");
                    }
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    if (strJSDW.Equals("M") || strJSDW.Equals("Km"))
                    {
                        int nDW = 0;
                        foreach (string strSJDW in dicSJDW.Keys)
                        {
                            SQL.ParamByName("pJLDW" + nDW).Value = strSJDW;
                            nDW++;
                        }
                    }
                    dberp.ExecSQL(SQL);
                }
                // Line prices are refreshed only after all preset columns above have been
                // rewritten, so they see the new values.
                XLBJDUtils.UpdateBJDMX(dberp, SQL, sBJFLID, sBJDID, nBJECDJLLX, sBJFLBJJCLLX, sBJFLLJJCLLX, sBJFLCPBJMRXSWS, TDNow);
                // Set once subtotals have been recomputed, and read by the settlement test below.
                bool bHaveChange = false;
                // Subtotals are re-evaluated only when the subtotal formula text contains a preset
                // code BJ01..BJ20 or CPBJ, or when the sales-adjustment subtotal flag is 'Y'.
                // Matching is by substring.
                if (sBJFLZDXJGS.Contains("BJ01") || sBJFLZDXJGS.Contains("BJ02") || sBJFLZDXJGS.Contains("BJ03") || sBJFLZDXJGS.Contains("BJ04") || sBJFLZDXJGS.Contains("BJ05")
                    || sBJFLZDXJGS.Contains("BJ06") || sBJFLZDXJGS.Contains("BJ07") || sBJFLZDXJGS.Contains("BJ08") || sBJFLZDXJGS.Contains("BJ09") || sBJFLZDXJGS.Contains("BJ10")
                    || sBJFLZDXJGS.Contains("BJ11") || sBJFLZDXJGS.Contains("BJ12") || sBJFLZDXJGS.Contains("BJ13") || sBJFLZDXJGS.Contains("BJ14") || sBJFLZDXJGS.Contains("BJ15")
                    || sBJFLZDXJGS.Contains("BJ16") || sBJFLZDXJGS.Contains("BJ17") || sBJFLZDXJGS.Contains("BJ18") || sBJFLZDXJGS.Contains("BJ19") || sBJFLZDXJGS.Contains("BJ20") || sBJFLZDXJGS.Contains("CPBJ")
                    ||sBJFLXSTZZDXJ.Equals("Y"))
                {
                    // Unlike UpdateBJDMX, this call gets sBJU002 as unclamped text, together with
                    // the shared timestamp.
                    XLBJDUtils.UpdateZDXJGS(dberp, SQL, sBJDID, sBJFLID, sBJU002, "", 1, false, false, false, false, "",TDNow);
                    bHaveChange = true;
                }
                // The settlement formula is also re-evaluated whenever subtotals were, because it
                // can depend on them. bHaveChange carries that dependency.
                if (sBJFLJSJGS.Contains("BJ01") || sBJFLJSJGS.Contains("BJ02") || sBJFLJSJGS.Contains("BJ03") || sBJFLJSJGS.Contains("BJ04") || sBJFLJSJGS.Contains("BJ05")
                    || sBJFLJSJGS.Contains("BJ06") || sBJFLJSJGS.Contains("BJ07") || sBJFLJSJGS.Contains("BJ08") || sBJFLJSJGS.Contains("BJ09") || sBJFLJSJGS.Contains("BJ10")
                    || sBJFLJSJGS.Contains("BJ11") || sBJFLJSJGS.Contains("BJ12") || sBJFLJSJGS.Contains("BJ13") || sBJFLJSJGS.Contains("BJ14") || sBJFLJSJGS.Contains("BJ15")
                    || sBJFLJSJGS.Contains("BJ16") || sBJFLJSJGS.Contains("BJ17") || sBJFLJSJGS.Contains("BJ18") || sBJFLJSJGS.Contains("BJ19") || sBJFLJSJGS.Contains("BJ20") || sBJFLJSJGS.Contains("CPBJ")
                    || sBJFLXSTZZDXJ.Equals("Y") || bHaveChange)
                {
                    // Takes the same arguments as the subtotal call; when both run, this one comes
                    // second and so sees the subtotals just written.
                    XLBJDUtils.UpdateJSJGS(dberp, SQL, sBJDID, sBJFLID, sBJU002, "", 1, false, false, false, false, "",TDNow);
                }
                // The quotation header is rewritten only when the caller asks for it. Its empty
                // arguments are passed as "".
                if (bUpdXLBJD)
                {
                    // The category settings passed here come from the row read at the start; they
                    // are not read again after the updates above.
                    XLBJDUtils.UpdateXLXSBJD(dberp, SQL, sBJDID, sBJFLBJJCLLX, sBJFLLJJCLLX, sBJFLZDXJJCLLX, sBJFLJYF, "", "", sBJFLYFWLID, sBJFLBJHYF);
                }
            }
            catch (Exception e)
            {
                // Only the message text of the caught exception is carried into the new exception.
                throw new Exception(e.Message);
            }
        }
    }
}
