/*
 * Writes per-row price adjustment factor values for one price table into XLXSJGBYZZ0, which holds
 * one column per factor for each row of the detail table XLXSJGBMX. AddPriceFactors validates the
 * factor IDs and can seed missing XLXSJGBYZZ0 rows. It then resets the columns of every factor in
 * lists 1, 3, 4, 5, 8 and 9. Each of those lists runs its own passes: a pass stages matched values
 * in V_XLXSBJTJ under one shared ID, merges them into the factor's column, and deletes them. A
 * later pass overwrites an earlier one on any row both match, and for lists 1, 3, 4 and 5 the
 * later passes compare more keys.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using BraraRia.N_MODEL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    public partial class MaterialMarketPriceList : BraraRia.N_MODEL.Page.OperationBase
    {
        /// <summary>
        /// Each list parameter is a comma-separated string of factor IDs, and blank items are
        /// ignored. The digit in a list's name picks the table its values come from: list 1 reads
        /// XLXSJGBYZZ1, list 3 reads XLXSJGBYZZ3, and so on. sTJYSList_ only feeds the seeding
        /// step. Lists 1, 3, 4, 5, 8 and 9 are trimmed unconditionally, so they must not be null
        /// even though the validator skips nulls. maxXH 0 selects every detail row. Any other value
        /// limits every statement to rows with XH above it. All results go to the database; nothing
        /// is returned.
        /// </summary>
        public static void AddPriceFactors(TDatabase dberp, string sMXBH, string sJGBID, string sTJYSList_, string sTJYSList1, string sTJYSList3, string sTJYSList4, string sTJYSList5, string sTJYSList8, string sTJYSList9, bool bInsertXLXSJGBYZZ0, string sJGCZBID, string sJGCZBBBID, double maxXH)
        {
            // The session is read only for UserName, which is written into both maintainer columns
            // of every staging row.
            CMISproSession c = BraraRia.N_MISPRO.CMISproApp.GetSession();

            // Despite its name, this array is the separator passed to every Split below; items are
            // trimmed one by one afterwards.
            char[] trimCharArr = new char[] { ',' };
            // Each array is filled at most twice, once for the reset and once for the passes, from
            // the same string, so both steps see the same items.
            string[] arrTJYSList1;
            string[] arrTJYSList3;
            string[] arrTJYSList4;
            string[] arrTJYSList5 ;
            string[] arrTJYSList8 ;
            string[] arrTJYSList9 ;
            string[] arrTJYSList_;
            // i walks the current list. j holds the reset value of the current factor, either 0 or
            // -9999.
            int i, j;

            // sql builds only the seeding statement. sqlupd is cleared and rebuilt for the reset
            // and every pass. sqltmp is used only for the sales region lookup of list 3.
            SqlBuilder sql = new SqlBuilder(dberp);
            SqlBuilder sqlupd = new SqlBuilder(dberp);
            SqlBuilder sqltmp = new SqlBuilder(dberp);
            // Holds the single-row result of the XLXSJGB lookup made for list 3.
            DataSet dstmp;

            // Runs before any SQL. An ID containing a character other than a letter, digit, _, @,
            // # or $ throws ArgumentException and nothing is written. The check covers all seven
            // lists because each ID, minus every "JZ", is pasted into column names such as
            // XLXSJGBYZZ0_YZZ07 instead of being bound as a parameter.
            CheckFactorColumnNames(sTJYSList_, sTJYSList1, sTJYSList3, sTJYSList4, sTJYSList5, sTJYSList8, sTJYSList9);

            #region 插入明细计算过程表
            // When set, every detail row of this price table (above maxXH if set) that lacks an
            // XLXSJGBYZZ0 row gets one. This matters because every merge below only updates
            // existing rows and never inserts.
            if (bInsertXLXSJGBYZZ0)
                {
                    // Trace calls bracket each main statement so the log shows which step ran
                    // last; they do not touch the data.
                    Mac.MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-InsXLXSJGBYZZ0-Begin"));
                    // With base factors listed, new rows are seeded with those factors' values.
                    // Otherwise the else branch inserts only the two key columns.
                    if (!sTJYSList_.Trim().Equals(""))
                    {   
                        // Blank items from doubled or trailing commas are kept in the array and
                        // skipped by both loops. For example, "JZ01," gives one column, not two.
                        arrTJYSList_ = sTJYSList_.Split(trimCharArr);
                        sql.Clear();
                        // The insert column list and the select list are built from the same items
                        // in the same order and skip the same blanks, so their column counts
                        // always line up.
                        sql.Add("insert into XLXSJGBYZZ0(XLXSJGBYZZ0_JGBID,XLXSJGBYZZ0_XH");
                        for (i = 0; i < arrTJYSList_.Length; i++)
                        {
                            if (arrTJYSList_[i].Trim().Equals("")) continue;
                            // The column suffix is the trimmed ID with every "JZ" removed; for
                            // example, JZ07 targets XLXSJGBYZZ0_YZZ07.
                            sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}", arrTJYSList_[i].Trim().Replace("JZ", "")));
                        }
                        sql.Add(") ");
                        sql.Add("select XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        for (i = 0; i < arrTJYSList_.Length; i++)
                        {
                        if (arrTJYSList_[i].Trim().Equals("")) continue;
                        // This pivots many factor rows into one column per factor. For each
                        // factor, sum adds the values whose YZID equals that factor's parameter
                        // and adds 0 for all other rows. Parameter names use the array index, so
                        // the list "JZ01,,JZ02" binds pYZ0 and pYZ2 and leaves no pYZ1.
                        sql.Add(string.Format(",sum(CASE XLXSTZYZ_YZID WHEN :pYZ{0} THEN XLXSJGBYZZ_YZZ ELSE 0 END) as YZZ{1}", i, arrTJYSList_[i].Trim().Replace("JZ", "")));
                        // Only the column suffix goes into the text; the ID itself is compared
                        // through the parameter.
                        sql.ParamByName("pYZ" + i).Value = arrTJYSList_[i].Trim();
                        }
                        // No condition ties XLXSJGBMX to the factor tables. Each detail row
                        // therefore pairs with every matching factor value, and each detail row
                        // gets the same sums.
                        sql.Add(" from XLXSJGBMX,XLXSTZYZ,XLXSJGBYZZ ");
                        sql.Add("where XLXSJGBMX_JGBID=:pJGBID ");
                        // A maxXH of 0 adds no limit. With maxXH 40, only rows whose XH is above
                        // 40 are seeded.
                        if (maxXH!=0)
                        {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            // Bound only when the clause is added, so a zero maxXH leaves the
                            // parameter out of the statement.
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }
                        // The factor-ID condition is built from the whole trimmed list string,
                        // while the select columns come from the split items.
                        sql.Add("and XLXSTZYZ_MXBH='JZJ' and " + BraraRia.N_MISPRO.Utility.CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", sTJYSList_.Trim()));
                        // Only factors whose TJYS is a single space take part here. Factors typed
                        // '3', '5' or '8' in XLXSTZYZ are filled by the passes further down.
                        sql.Add("and XLXSTZYZ_TJYS=' ' and XLXSJGBYZZ_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ_YZID=XLXSTZYZ_YZID ");
                        // Skips detail rows that already have an XLXSJGBYZZ0 row. Calling again
                        // inserts only rows added since and leaves existing values untouched.
                        sql.Add("and not exists ");
                        sql.Add("( ");
                        sql.Add("select 1 ");
                        sql.Add("from XLXSJGBYZZ0 ");
                        sql.Add("where XLXSJGBYZZ0_JGBID=:pJGBID ");
                        sql.Add("and XLXSJGBYZZ0_XH=XLXSJGBMX_XH ");
                        sql.Add(") ");
                        // Grouping collapses the joined factor rows back to one result per detail
                        // row and JLDW value, which is what the sums are computed over.
                        sql.Add("  group by XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_JLDW");

                        // pJGBID appears twice in the text, in the outer filter and in the
                        // not-exists subquery, and is bound once.
                        sql.ParamByName("pJGBID").Value = sJGBID;
					    dberp.ExecSQL(sql);
                        Mac.MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-InsXLXSJGBYZZ0-调价因素为空1-end"));
                    }
                    else
                    {
                        sql.Clear();
                        // Only keys are inserted, so the factor columns start with whatever
                        // defaults the table defines until the reset below writes them.
                        sql.Add("insert into XLXSJGBYZZ0(XLXSJGBYZZ0_JGBID,XLXSJGBYZZ0_XH) ");
                        sql.Add("select XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add(" from XLXSJGBMX ");
                        sql.Add("where XLXSJGBMX_JGBID=:pJGBID ");
                        if (maxXH!=0)
                        {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }
                        // Same duplicate guard as the first branch, so rows that already exist are
                        // never inserted twice.
                        sql.Add("and not exists ");
                        sql.Add("( ");
                        sql.Add("select 1 ");
                        sql.Add("from XLXSJGBYZZ0 ");
                        sql.Add("where XLXSJGBYZZ0_JGBID=:pJGBID ");
                        sql.Add("and XLXSJGBYZZ0_XH=XLXSJGBMX_XH ");
                        sql.Add(") ");
                        sql.ParamByName("pJGBID").Value = sJGBID;
					    dberp.ExecSQL(sql);
                        Mac.MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-InsXLXSJGBYZZ0-调价因素为空2-end"));
                    }
                }
            #endregion

            // The reset runs only when at least one typed list is non-blank. Factors in sTJYSList_
            // are never reset here, so their seeded values survive.
            if (!sTJYSList1.Trim().Equals("") || 
                !sTJYSList3.Trim().Equals("") || 
                !sTJYSList4.Trim().Equals("") ||
                !sTJYSList5.Trim().Equals("") ||
                !sTJYSList8.Trim().Equals("") ||
                !sTJYSList9.Trim().Equals(""))
            {
                // Only the keys of this dictionary are used. A typed factor whose ID is a key is
                // reset to -9999 below; all others are reset to 0.
                Dictionary<string, string> dic = XLBJDInfo.GetNonStandardProductFactors(sJGBID);

                // All six lists are split even when empty. An empty string splits into one empty
                // item, which the loops skip.
                arrTJYSList1 = sTJYSList1.Split(trimCharArr);
                arrTJYSList3 = sTJYSList3.Split(trimCharArr);
                arrTJYSList4 = sTJYSList4.Split(trimCharArr);
                arrTJYSList5 = sTJYSList5.Split(trimCharArr);
                arrTJYSList8 = sTJYSList8.Split(trimCharArr);
                arrTJYSList9 = sTJYSList9.Split(trimCharArr);
                
                // Becomes true once any SET item has been written, so items from later lists start
                // with a comma. Empty items are skipped, so b1 alone makes that decision.
                bool b1=false;

                #region 清空其他调价因子值
                // Builds a single UPDATE that resets every typed factor's column on the selected
                // rows at once. A row that no later pass matches therefore ends with the reset
                // value rather than an older one.
                sqlupd.Clear();
                sqlupd.Add("update XLXSJGBYZZ0 set ");
                if (!sTJYSList1.Trim().Equals(""))
                {
                    for (i = 0; i < arrTJYSList1.Length; i++)
                    {
                        if (arrTJYSList1[i].Trim().Equals("")) continue;
                        // Worked case: if dic holds the key JZ05, list 1 item JZ05 adds
                        // XLXSJGBYZZ0_YZZ05=-9999. Item JZ06, absent from dic, adds
                        // XLXSJGBYZZ0_YZZ06=0.
                        j = 0;
                        if (dic.ContainsKey(arrTJYSList1[i].Trim()))
                            j = -9999;
                        if (!b1)
                            sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList1[i].Trim().Replace("JZ", ""), j));
                        else
                            sqlupd.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList1[i].Trim().Replace("JZ", ""), j));
                        // Set after the first written item. From then on every item, in this list
                        // and the ones after it, gets a leading comma.
                        b1 = true;
                    }
                }
                // List 3 columns join the same SET clause. b1 may already be true from list 1, in
                // which case even the first list-3 item starts with a comma.
                if (!sTJYSList3.Trim().Equals(""))
                {
                    for (i = 0; i < arrTJYSList3.Length; i++)
                    {
                        if (arrTJYSList3[i].Trim().Equals("")) continue;
                        j = 0;
                        // Same rule as list 1: membership in dic chooses -9999, otherwise 0.
                        if (dic.ContainsKey(arrTJYSList3[i].Trim()))
                            j = -9999;
                        if (b1)
                        {
                            sqlupd.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList3[i].Trim().Replace("JZ", ""), j));
                        }
                        else
                        {
                            if (!b1)
                                sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList3[i].Trim().Replace("JZ", ""), j));
                            else
                                sqlupd.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList3[i].Trim().Replace("JZ", ""), j));
                        }
                        b1 = true;
                    }
                }
                // List 4 columns follow the same comma and reset-value rules, with b1 carried over
                // from lists 1 and 3.
                if (!sTJYSList4.Trim().Equals(""))
                {
                    for (i = 0; i < arrTJYSList4.Length; i++)
                    {
                        if (arrTJYSList4[i].Trim().Equals("")) continue;
                        j = 0;
                        if (dic.ContainsKey(arrTJYSList4[i].Trim()))
                            j = -9999;
                        if (b1)
                        {
                            sqlupd.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList4[i].Trim().Replace("JZ", ""), j));
                        }
                        else
                        {
                            if (!b1)
                                sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList4[i].Trim().Replace("JZ", ""), j));
                            else
                                sqlupd.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList4[i].Trim().Replace("JZ", ""), j));
                        }
                        b1 = true;
                    }
                }
                // List 5 columns follow the same comma and reset-value rules.
                if (!sTJYSList5.Trim().Equals(""))
                {
                    for (i = 0; i < arrTJYSList5.Length; i++)
                    {
                        if (arrTJYSList5[i].Trim().Equals("")) continue;
                        j = 0;
                        if (dic.ContainsKey(arrTJYSList5[i].Trim()))
                            j = -9999;
                        if (b1)
                        {
                            sqlupd.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList5[i].Trim().Replace("JZ", ""), j));
                        }
                        else
                        {
                            if (!b1)
                                sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList5[i].Trim().Replace("JZ", ""), j));
                            else
                                sqlupd.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList5[i].Trim().Replace("JZ", ""), j));
                        }
                        b1 = true;
                    }
                }
                // List 8 columns follow the same comma and reset-value rules.
                if (!sTJYSList8.Trim().Equals(""))
                {
                    for (i = 0; i < arrTJYSList8.Length; i++)
                    {
                        if (arrTJYSList8[i].Trim().Equals("")) continue;
                        j = 0;
                        if (dic.ContainsKey(arrTJYSList8[i].Trim()))
                            j = -9999;
                        if (b1)
                        {
                            sqlupd.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList8[i].Trim().Replace("JZ", ""), j));
                        }
                        else
                        {
                            if (!b1)
                                sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList8[i].Trim().Replace("JZ", ""), j));
                            else
                                sqlupd.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList8[i].Trim().Replace("JZ", ""), j));
                        }
                        b1 = true;
                    }
                }
                // List 9 columns close the SET clause, with the same comma and reset-value rules.
                if (!sTJYSList9.Trim().Equals(""))
                {
                    for (i = 0; i < arrTJYSList9.Length; i++)
                    {
                        if (arrTJYSList9[i].Trim().Equals("")) continue;
                        j = 0;
                        if (dic.ContainsKey(arrTJYSList9[i].Trim()))
                            j = -9999;
                        if (b1)
                        {
                            sqlupd.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList9[i].Trim().Replace("JZ", ""), j));
                        }
                        else
                        {
                            if (!b1)
                                sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList9[i].Trim().Replace("JZ", ""), j));
                            else
                                sqlupd.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", arrTJYSList9[i].Trim().Replace("JZ", ""), j));
                        }
                        b1 = true;
                    }
                }

                // The reset covers exactly the rows the passes can reach: this price table, and
                // rows above maxXH when it is set.
                sqlupd.Add(" where XLXSJGBYZZ0_JGBID=:pJGBID ");
                if (maxXH!=0)
                {
                    sqlupd.Add(" and XLXSJGBYZZ0_XH > :pmaxXH ");
                    sqlupd.ParamByName("pmaxXH").Value = maxXH;
                }

                // With a material list ID, only rows are reset whose detail line maps through
                // XLXSCLQD (model, spec, standard and voltage) to that ID and version. This is the
                // same filter each pass applies.
                if (!sJGCZBID.Trim().Equals(""))
                {
                    sqlupd.Add(" and exists(select 1 from XLXSJGBMX");
                    sqlupd.Add("             left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                    sqlupd.Add("            where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XH=XLXSJGBYZZ0_XH ");
                    sqlupd.Add("              and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                    sqlupd.Add("            )");
                    sqlupd.ParamByName("pJGCZBID").Value =sJGCZBID.Trim();
                    sqlupd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                }

                // Bound last; both the outer filter and the exists subquery use it.
                sqlupd.ParamByName("pJGBID").Value = sJGBID;
                Mac.MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-清空TJYS<>' '的调价因子值-begin"));
                dberp.ExecSQL(sqlupd);
                Mac.MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-清空TJYS<>' '的调价因子值-end"));

                #endregion 清空其他调价因子值
            }

            // One staging ID and one timestamp serve every pass below. Reusing the ID works only
            // because each pass deletes its staging rows right after merging them.
            var id = CMISproDataBase.NewID("DBERP", "V_XLXSBJTJ");
            // pTIMESTAMP receives this server time for every pass, while pWHSJ takes the local
            // clock each time a statement is prepared.
            System.DateTime now = MISproUtils.GetServerTime();
            // Type 1 runs two passes per factor: first with a blank standard, then with the exact
            // standard.
            if (!sTJYSList1.Trim().Equals(""))
            {
                arrTJYSList1 = sTJYSList1.Split(trimCharArr);

                for (i = 0; i < arrTJYSList1.Length; i++)
                {
                    if (!arrTJYSList1[i].Trim().Equals(""))
                    {
                        // Fetches the factor's definition for XLXSTZYZ_JGBID, the price table that
                        // holds this factor's values. The passes read XLXSJGBYZZ1 rows of that
                        // table, not of sJGBID.
                        AdjustFactorInfo zyzxx = XLBJDUtils.GetYZXXByYZID(arrTJYSList1[i].Trim());

                        sqlupd.Clear();
                        // Pass 1 matches model, spec and voltage, but requires the stored row to
                        // have a blank standard (XLBZID ' '). That gives a value that applies to
                        // any standard.
                        sqlupd.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sqlupd.Add("  select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        // The alias YZZxx has no effect on the insert. Values land in the target
                        // columns by position, so V_XLXSBJTJ_YZZ gets the factor value.
                        sqlupd.Add(string.Format(",XLXSJGBYZZ1_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ", arrTJYSList1[i].Trim().Replace("JZ", "")));
                        sqlupd.Add("  from XLXSJGBMX ");
                        // The left join plus the condition added after the where clause acts as a
                        // filter. A detail row without a matching XLXSCLQD entry has null
                        // XLXSCLQD_JGCZBID and fails the equality.
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add("  left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sqlupd.Add("  ,XLXSJGBYZZ1 ");
                        sqlupd.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
                        if (maxXH!=0)
                        {
                            sqlupd.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sqlupd.ParamByName("pmaxXH").Value = maxXH;
                        }
                        // pTJJGBID points at the factor's own price table, found through zyzxx;
                        // pJGBID points at the table being priced.
                        sqlupd.Add("  and XLXSJGBYZZ1_JGBID=:pTJJGBID and XLXSJGBYZZ1_YZID=:pYZID ");
                        sqlupd.Add("  and XLXSJGBYZZ1_XLXHID=XLXSJGBMX_XLXHID and XLXSJGBYZZ1_XLGGID=XLXSJGBMX_XLGGID and XLXSJGBYZZ1_XLBZID=' ' and XLXSJGBYZZ1_DYDJID=XLXSJGBMX_DYDJID ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sqlupd.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sqlupd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sqlupd.ParamByName("pTJJGBID").Value = zyzxx.XLXSTZYZ_JGBID.Trim();
                        sqlupd.ParamByName("pYZID").Value = arrTJYSList1[i].Trim();                            
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        // All staging rows of this statement carry id, which lets the merge and
                        // the delete find exactly them.
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pTIMESTAMP").Value =now;
                        sqlupd.ParamByName("pWHR").Value = c.UserName;
                        sqlupd.ParamByName("pWHRID").Value = c.UserName;
                        sqlupd.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sqlupd);

                        #region 回写
                        sqlupd.Clear();
                        // Copies each staged value into this factor's column on the row with the
                        // same price table and row number. There is only a matched branch, so a
                        // detail row without an XLXSJGBYZZ0 row gets nothing.
                        sqlupd.Add(" merge into XLXSJGBYZZ0 tar ");
                        sqlupd.Add(" using  V_XLXSBJTJ sor ");
                        sqlupd.Add(" on( ");
                        sqlupd.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sqlupd.Add(" ) ");
                        sqlupd.Add(" when matched then update set  ");
                        // Only the current factor's column is updated. Other columns keep their
                        // reset or previously merged values.
                        sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", arrTJYSList1[i].Trim().Replace("JZ", "")));
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        Mac.MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-TJYS=1-begin"));
                        dberp.ExecSQL(sqlupd);
                        Mac.MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-TJYS=1-end"));                            
                        sqlupd.Clear();
                        // Clearing the staging rows is needed before the next pass reuses id.
                        // Without it, the next merge would also read this pass's rows.
                        sqlupd.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sqlupd.ParamByName("pID").Value = id;
                        dberp.ExecSQL(sqlupd);

                        sqlupd.Clear();
                        // Pass 2 requires the standard to equal the detail row's. Its merge runs
                        // after pass 1, so on rows both passes match, the exact-standard value
                        // replaces the blank-standard one.
                        sqlupd.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sqlupd.Add("  select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sqlupd.Add(string.Format(",XLXSJGBYZZ1_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ", arrTJYSList1[i].Trim().Replace("JZ", "")));
                        sqlupd.Add("  from XLXSJGBMX,XLXSJGBYZZ1 ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            // Here XLXSCLQD is joined through the factor row's keys. The where
                            // clause makes those keys equal to the detail row's, so the same
                            // entries are selected.
                            sqlupd.Add("  left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBYZZ1_XLXHID and XLXSCLQD_XLGGID=XLXSJGBYZZ1_XLGGID and XLXSCLQD_XLBZID=XLXSJGBYZZ1_XLBZID and XLXSCLQD_DYDJID=XLXSJGBYZZ1_DYDJID ");
                        }
                        sqlupd.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
                        if (maxXH!=0)
                        {
                            sqlupd.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sqlupd.ParamByName("pmaxXH").Value = maxXH;
                        }
                        sqlupd.Add("  and XLXSJGBYZZ1_JGBID=:pTJJGBID and XLXSJGBYZZ1_YZID=:pYZID ");
                        sqlupd.Add("  and XLXSJGBYZZ1_XLXHID=XLXSJGBMX_XLXHID and XLXSJGBYZZ1_XLGGID=XLXSJGBMX_XLGGID and XLXSJGBYZZ1_XLBZID=XLXSJGBMX_XLBZID and XLXSJGBYZZ1_DYDJID=XLXSJGBMX_DYDJID ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sqlupd.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sqlupd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sqlupd.ParamByName("pTJJGBID").Value = zyzxx.XLXSTZYZ_JGBID.Trim();
                        sqlupd.ParamByName("pYZID").Value = arrTJYSList1[i].Trim();                            
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pTIMESTAMP").Value = now;
                        sqlupd.ParamByName("pWHR").Value = c.UserName;
                        sqlupd.ParamByName("pWHRID").Value = c.UserName;
                        sqlupd.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sqlupd);
                        sqlupd.Clear();
                        sqlupd.Add(" merge into XLXSJGBYZZ0 tar ");
                        sqlupd.Add(" using  V_XLXSBJTJ sor ");
                        sqlupd.Add(" on( ");
                        sqlupd.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sqlupd.Add(" ) ");
                        sqlupd.Add(" when matched then update set  ");
                        sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", arrTJYSList1[i].Trim().Replace("JZ", "")));
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        Mac.MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-TJYS=1-begin"));
                        dberp.ExecSQL(sqlupd);
                        Mac.MacLog.TraceFormat(string.Format("AddXLXSJGBYZZ0-TJYS=1-end"));
                        sqlupd.Clear();
                        sqlupd.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sqlupd.ParamByName("pID").Value = id;
                        dberp.ExecSQL(sqlupd);
                        #endregion
                    }
                }
            }

            // Type 3 values are chosen by sales region, then by conductor material, model and
            // section across four passes per factor.
            if (!sTJYSList3.Trim().Equals(""))
            {
                arrTJYSList3 = sTJYSList3.Split(trimCharArr);

                sqltmp.Clear();
                // Reads the region list of this price table's header. Rows[0] requires a header
                // row for sMXBH and sJGBID; without one the indexing throws before any type 3 pass
                // runs.
                sqltmp.Add("select XLXSJGB_XSQYIDS from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
                sqltmp.ParamByName("pMXBH").Value = sMXBH;
                sqltmp.ParamByName("pJGBID").Value = sJGBID;
                dstmp = dberp.OpenDataSet(sqltmp);
                string xsqyid = dstmp.Tables[0].Rows[0][0].ToString().Trim();
                string[] xsqyidlst = xsqyid.Split(trimCharArr);
                // Only the first listed region is used; for example, a stored "R1,R2" gives "R1".
                xsqyid = xsqyidlst[0].Trim() ;

                for (i = 0; i < arrTJYSList3.Length; i++)
                {
                    if (!arrTJYSList3[i].Trim().Equals(""))
                    {
                        sqlupd.Clear();
                        // Type 3 reads XLXSJGBYZZ3 rows of any price table whose XLXSTZYZ entry
                        // marks the factor as type '3'. Unlike types 1, 4 and 9, no zyzxx lookup
                        // is made.
                        sqlupd.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sqlupd.Add("select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH ");
                        sqlupd.Add(string.Format(",isnull(YZZ,0) as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ",arrTJYSList3[i].Trim().Replace("JZ", "")));
                        sqlupd.Add(" from XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        // XLXHB supplies the model's conductor material DTCLID, which is the only
                        // key of this first pass.
                        sqlupd.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        sqlupd.Add("left join ");
                        sqlupd.Add("( ");
                        sqlupd.Add(" select XLXSJGBYZZ3_XSQYID as XSQYID,XLXSJGBYZZ3_DTCLID as DTCLID,XLXSJGBYZZ3_YZID as YZID,XLXSJGBYZZ3_YZZ as YZZ");
                        sqlupd.Add(" from XLXSJGBYZZ3,XLXSTZYZ");
                        sqlupd.Add(" where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='3' and XLXSJGBYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ3_YZID=XLXSTZYZ_YZID");
                        // Pass 1 of 4 takes rows with a blank model and ZXJM 0, that is, values
                        // keyed by region and conductor material alone.
                        sqlupd.Add(" and XLXSJGBYZZ3_XLXHID=' '");
                        sqlupd.Add(" and XLXSJGBYZZ3_ZXJM=0");
                        sqlupd.Add(" and XLXSJGBYZZ3_XSQYID=:pXSQYID");
                        sqlupd.Add(" and XLXSJGBYZZ3_YZID=:pYZID");
                        sqlupd.Add(" ) a on a.DTCLID=XLXHB_DTCLID");
                        // isnull(YZID,' ')<>' ' drops detail rows the left join did not match, so
                        // they are not staged and keep their reset value. isnull on YZZ only
                        // matters for a matched row whose stored value is null.
                        sqlupd.Add("where XLXSJGBMX_JGBID=:pJGBID and isnull(YZID,' ')<>' '  ");
                        if (maxXH!=0)
                        {
                            sqlupd.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sqlupd.ParamByName("pmaxXH").Value = maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sqlupd.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sqlupd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        // The same first region is used by all four passes and all factors of this
                        // list.
                        sqlupd.ParamByName("pXSQYID").Value = xsqyid;
                        sqlupd.ParamByName("pYZID").Value = arrTJYSList3[i].Trim();
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pTIMESTAMP").Value = now;
                        sqlupd.ParamByName("pWHR").Value = c.UserName;
                        sqlupd.ParamByName("pWHRID").Value = c.UserName;
                        sqlupd.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sqlupd);

                        #region 回写
                        // Merge and delete as for type 1; each of the four passes writes and then
                        // clears its own staging rows.
                        sqlupd.Clear();
                        sqlupd.Add(" merge into XLXSJGBYZZ0 tar ");
                        sqlupd.Add(" using  V_XLXSBJTJ sor ");
                        sqlupd.Add(" on( ");
                        sqlupd.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sqlupd.Add(" ) ");
                        sqlupd.Add(" when matched then update set  ");
                        sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", arrTJYSList3[i].Trim().Replace("JZ", "")));
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sqlupd);

                        sqlupd.Clear();
                        sqlupd.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sqlupd.ParamByName("pID").Value = id;
                        dberp.ExecSQL(sqlupd);

                        sqlupd.Clear();
                        sqlupd.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sqlupd.Add("select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH ");
                        sqlupd.Add(string.Format(",isnull(YZZ,0) as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ", arrTJYSList3[i].Trim().Replace("JZ", "")));
                        sqlupd.Add(" from XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        // Pass 2 adds the section. The spec's replacement from XLXSBJXLGGTHB is
                        // looked up in XLGGB together with the model's XLGGJDGZ, which defaults to
                        // '0'. A spec without a replacement maps to ' ', finds no XLGGB row, and
                        // so gets no value.
                        sqlupd.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB1 on XLXSBJXLGGTHB_JGB1.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        sqlupd.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        sqlupd.Add("left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB1.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sqlupd.Add("left join ");
                        sqlupd.Add("( ");
                        sqlupd.Add(" select XLXSJGBYZZ3_XSQYID as XSQYID,XLXSJGBYZZ3_DTCLID as DTCLID,XLXSJGBYZZ3_ZXJM as ZXJM,XLXSJGBYZZ3_YZID as YZID,XLXSJGBYZZ3_YZZ as YZZ");
                        sqlupd.Add(" from XLXSJGBYZZ3,XLXSTZYZ");
                        sqlupd.Add(" where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='3' and XLXSJGBYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ3_YZID=XLXSTZYZ_YZID");
                        sqlupd.Add(" and XLXSJGBYZZ3_XLXHID=' ' ");
                        // Pass 2 takes stored rows that still have a blank model but carry a
                        // nonzero section ZXJM.
                        sqlupd.Add(" and XLXSJGBYZZ3_ZXJM<>0 ");
                        sqlupd.Add(" and XLXSJGBYZZ3_XSQYID=:pXSQYID");
                        sqlupd.Add(" and XLXSJGBYZZ3_YZID=:pYZID");
                        sqlupd.Add(" ) a on a.DTCLID=XLXHB_DTCLID");
                        // Example: ZXJM 25 matches a DTJMZHID of '25' or '25/16' but not '250'.
                        // rtrim strips the padding of the char conversion, so the pattern becomes
                        // '25/%' rather than '25' followed by blanks.
                        sqlupd.Add("         and ((convert(char,a.ZXJM)=XLGGB_DTJMZHID) or (XLGGB_DTJMZHID like (rtrim(convert(char,a.ZXJM))||'/%'))) ");
                        sqlupd.Add("where XLXSJGBMX_JGBID=:pJGBID and isnull(YZID,' ')<>' '  ");
                        if (maxXH != 0)
                        {
                            sqlupd.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sqlupd.ParamByName("pmaxXH").Value = maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sqlupd.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sqlupd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sqlupd.ParamByName("pXSQYID").Value = xsqyid;
                        sqlupd.ParamByName("pYZID").Value = arrTJYSList3[i].Trim();
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pTIMESTAMP").Value = now;
                        sqlupd.ParamByName("pWHR").Value = c.UserName;
                        sqlupd.ParamByName("pWHRID").Value = c.UserName;
                        sqlupd.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        // Runs after pass 1's rows are deleted, so this merge writes only pass 2
                        // values and overrides pass 1 on rows it matches.
                        dberp.ExecSQL(sqlupd);

                        sqlupd.Clear();
                        sqlupd.Add(" merge into XLXSJGBYZZ0 tar ");
                        sqlupd.Add(" using  V_XLXSBJTJ sor ");
                        sqlupd.Add(" on( ");
                        sqlupd.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sqlupd.Add(" ) ");
                        sqlupd.Add(" when matched then update set  ");
                        sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", arrTJYSList3[i].Trim().Replace("JZ", "")));
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sqlupd);
                        sqlupd.Clear();
                        sqlupd.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sqlupd.ParamByName("pID").Value = id;
                        dberp.ExecSQL(sqlupd);

                        sqlupd.Clear();
                        sqlupd.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sqlupd.Add("select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH ");
                        sqlupd.Add(string.Format(",isnull(YZZ,0) as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ", arrTJYSList3[i].Trim().Replace("JZ", "")));
                        sqlupd.Add(" from XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sqlupd.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        sqlupd.Add("left join ");
                        sqlupd.Add("( ");
                        // Pass 3 keys on conductor material plus the exact model, with ZXJM 0, so
                        // a model-specific value overrides the material-only ones.
                        sqlupd.Add(" select XLXSJGBYZZ3_XSQYID as XSQYID,XLXSJGBYZZ3_DTCLID as DTCLID,XLXSJGBYZZ3_XLXHID as XLXHID,XLXSJGBYZZ3_YZID as YZID,XLXSJGBYZZ3_YZZ as YZZ");
                        sqlupd.Add(" from XLXSJGBYZZ3,XLXSTZYZ");
                        sqlupd.Add(" where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='3' and XLXSJGBYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ3_YZID=XLXSTZYZ_YZID");
                        sqlupd.Add(" and XLXSJGBYZZ3_ZXJM=0");
                        sqlupd.Add(" and XLXSJGBYZZ3_XSQYID=:pXSQYID");
                        sqlupd.Add(" and XLXSJGBYZZ3_YZID=:pYZID");
                        sqlupd.Add(" ) a on a.DTCLID=XLXHB_DTCLID");
                        // Requiring the stored model to equal the detail row's model is what
                        // separates this pass from pass 1.
                        sqlupd.Add("         and a.XLXHID=XLXSJGBMX_XLXHID");
                        sqlupd.Add("where XLXSJGBMX_JGBID=:pJGBID and isnull(YZID,' ')<>' '  ");
                        if (maxXH != 0)
                        {
                            sqlupd.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sqlupd.ParamByName("pmaxXH").Value = maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sqlupd.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sqlupd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sqlupd.ParamByName("pXSQYID").Value = xsqyid;
                        sqlupd.ParamByName("pYZID").Value = arrTJYSList3[i].Trim();
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pTIMESTAMP").Value = now;
                        sqlupd.ParamByName("pWHR").Value = c.UserName;
                        sqlupd.ParamByName("pWHRID").Value = c.UserName;
                        sqlupd.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sqlupd);

                        sqlupd.Clear();
                        sqlupd.Add(" merge into XLXSJGBYZZ0 tar ");
                        sqlupd.Add(" using  V_XLXSBJTJ sor ");
                        sqlupd.Add(" on( ");
                        sqlupd.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sqlupd.Add(" ) ");
                        sqlupd.Add(" when matched then update set  ");
                        sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", arrTJYSList3[i].Trim().Replace("JZ", "")));
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sqlupd);
                        sqlupd.Clear();
                        sqlupd.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sqlupd.ParamByName("pID").Value = id;
                        dberp.ExecSQL(sqlupd);

                        sqlupd.Clear();
                        sqlupd.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sqlupd.Add("select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH ");
                        sqlupd.Add(string.Format(",isnull(YZZ,0) as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ", arrTJYSList3[i].Trim().Replace("JZ", "")));
                        sqlupd.Add(" from XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sqlupd.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        sqlupd.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB2 on XLXSBJXLGGTHB_JGB2.XLXSBJXLGGTHB_XLGGID = XLXSJGBMX_XLGGID left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB2.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sqlupd.Add("left join ");
                        sqlupd.Add("( ");
                        // Pass 4 needs material, model and section together. Its merge runs last,
                        // so it overrides passes 1 to 3 on every row it matches.
                        sqlupd.Add(" select XLXSJGBYZZ3_XSQYID as XSQYID,XLXSJGBYZZ3_DTCLID as DTCLID,XLXSJGBYZZ3_XLXHID as XLXHID,XLXSJGBYZZ3_ZXJM as ZXJM,XLXSJGBYZZ3_YZID as YZID,XLXSJGBYZZ3_YZZ as YZZ");
                        sqlupd.Add(" from XLXSJGBYZZ3,XLXSTZYZ");
                        sqlupd.Add(" where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='3' and XLXSJGBYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ3_YZID=XLXSTZYZ_YZID");
                        sqlupd.Add(" and XLXSJGBYZZ3_ZXJM<>0 ");
                        sqlupd.Add(" and XLXSJGBYZZ3_XSQYID=:pXSQYID");
                        sqlupd.Add(" and XLXSJGBYZZ3_YZID=:pYZID");
                        sqlupd.Add(" ) a on a.DTCLID=XLXHB_DTCLID");
                        sqlupd.Add("         and a.XLXHID=XLXSJGBMX_XLXHID");
                        // Same section test as pass 2: equal to ZXJM or starting with ZXJM and a
                        // slash.
                        sqlupd.Add("         and ((convert(char,a.ZXJM)=XLGGB_DTJMZHID) or (XLGGB_DTJMZHID like (rtrim(convert(char,a.ZXJM))||'/%'))) ");
                        sqlupd.Add("where XLXSJGBMX_JGBID=:pJGBID and isnull(YZID,' ')<>' '  ");
                        if (maxXH != 0)
                        {
                            sqlupd.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sqlupd.ParamByName("pmaxXH").Value = maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sqlupd.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sqlupd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sqlupd.ParamByName("pXSQYID").Value = xsqyid;
                        sqlupd.ParamByName("pYZID").Value = arrTJYSList3[i].Trim();
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pTIMESTAMP").Value = now;
                        sqlupd.ParamByName("pWHR").Value = c.UserName;
                        sqlupd.ParamByName("pWHRID").Value = c.UserName;
                        sqlupd.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sqlupd);

                        sqlupd.Clear();
                        sqlupd.Add(" merge into XLXSJGBYZZ0 tar ");
                        sqlupd.Add(" using  V_XLXSBJTJ sor ");
                        sqlupd.Add(" on( ");
                        sqlupd.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sqlupd.Add(" ) ");
                        sqlupd.Add(" when matched then update set  ");
                        sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", arrTJYSList3[i].Trim().Replace("JZ", "")));
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sqlupd);
                        sqlupd.Clear();
                        sqlupd.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sqlupd.ParamByName("pID").Value = id;
                        dberp.ExecSQL(sqlupd);
                        #endregion
                    }
                }
            }

            // Type 4 chooses a stored value by model and section band, with up to four passes that
            // add voltage and XXJGID matching.
            if (!sTJYSList4.Trim().Equals(""))
            {
                arrTJYSList4 = sTJYSList4.Split(trimCharArr);

                for (i = 0; i < arrTJYSList4.Length; i++)
                {
                    if (!arrTJYSList4[i].Trim().Equals(""))
                    {
                        // The factor's own price table from zyzxx is where the XLXSJGBYZZ4 bands
                        // are read.
                        AdjustFactorInfo zyzxx = XLBJDUtils.GetYZXXByYZID(arrTJYSList4[i].Trim());
                        
                        sqlupd.Clear();
                        sqlupd.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sqlupd.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sqlupd.Add(string.Format(",XLXSJGBYZZ4_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ", arrTJYSList4[i].Trim().Replace("JZ", "")));
                        sqlupd.Add("  from XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sqlupd.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        // The spec's replacement leads to XLGGB, and XLGGB's DTJMZHID leads to
                        // XLDTJMZHB, whose DTJM1 is the section value the bands are tested
                        // against.
                        sqlupd.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB3 on XLXSBJXLGGTHB_JGB3.XLXSBJXLGGTHB_XLGGID = XLXSJGBMX_XLGGID left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB3.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sqlupd.Add("left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        sqlupd.Add("  left join ( ");
                        sqlupd.Add("  select XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_YZZ ");
                        sqlupd.Add("  from XLXSJGBYZZ4 ");
                        sqlupd.Add("  where XLXSJGBYZZ4_JGBID=:pTJJGBID and XLXSJGBYZZ4_YZID=:pYZID  ");
                        // Pass 1 of 4 takes bands that set neither voltage (DYDJID) nor XXJGID.
                        sqlupd.Add("  and XLXSJGBYZZ4_DYDJID=' '");
                        sqlupd.Add("  and XLXSJGBYZZ4_XXJGID=' ' ");
                        sqlupd.Add("  ) a ");
                        sqlupd.Add("  on XLXSJGBYZZ4_XLXHID=XLXSJGBMX_XLXHID ");
                        // A band matches when its lower limit ZXJMXX is at most DTJM1 and its
                        // upper limit ZXJMSX is either 0 (open) or at least DTJM1. A missing DTJM1
                        // counts as 0. Example: DTJM1 35 matches 25..50 and 25..0, but not 50..0.
                        sqlupd.Add("  and XLXSJGBYZZ4_ZXJMXX<= ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ4_ZXJMSX=0)");
                        // XLXSJGBYZZ4_XLXHID<>' ' discards detail rows with no matching band. An
                        // unmatched left join yields null, and null<>' ' is not true, so those
                        // rows are not staged.
                        sqlupd.Add("  where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBYZZ4_XLXHID<>' ' ");
                        if (maxXH!=0)
                        {
                            sqlupd.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sqlupd.ParamByName("pmaxXH").Value = maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sqlupd.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sqlupd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sqlupd.ParamByName("pTJJGBID").Value = zyzxx.XLXSTZYZ_JGBID.Trim();
                        sqlupd.ParamByName("pYZID").Value = arrTJYSList4[i].Trim();
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pTIMESTAMP").Value = now;
                        sqlupd.ParamByName("pWHR").Value = c.UserName;
                        sqlupd.ParamByName("pWHRID").Value = c.UserName;
                        sqlupd.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        // If several bands match one detail row, each produces a staging row for
                        // the same row number, and all of them reach the merge.
                        dberp.ExecSQL(sqlupd);

                        #region 回写
                        sqlupd.Clear();
                        sqlupd.Add(" merge into XLXSJGBYZZ0 tar ");
                        sqlupd.Add(" using  V_XLXSBJTJ sor ");
                        sqlupd.Add(" on( ");
                        sqlupd.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sqlupd.Add(" ) ");
                        sqlupd.Add(" when matched then update set  ");
                        sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", arrTJYSList4[i].Trim().Replace("JZ", "")));
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sqlupd);

                        sqlupd.Clear();
                        sqlupd.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sqlupd.ParamByName("pID").Value = id;
                        dberp.ExecSQL(sqlupd);

                        sqlupd.Clear();
                        sqlupd.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sqlupd.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sqlupd.Add(string.Format(",XLXSJGBYZZ4_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ", arrTJYSList4[i].Trim().Replace("JZ", "")));
                        sqlupd.Add("  from XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sqlupd.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        // Pass 2 gets its own alias for the replacement table; only the band
                        // filter below differs from pass 1.
                        sqlupd.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB4 on XLXSBJXLGGTHB_JGB4.XLXSBJXLGGTHB_XLGGID = XLXSJGBMX_XLGGID left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB4.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sqlupd.Add("left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        sqlupd.Add("  left join ( ");
                        sqlupd.Add("  select XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_YZZ ");
                        sqlupd.Add("  from XLXSJGBYZZ4 ");
                        sqlupd.Add("  where XLXSJGBYZZ4_JGBID=:pTJJGBID and XLXSJGBYZZ4_YZID=:pYZID  ");
                        // Pass 2 keeps voltage blank but requires the band's XXJGID to equal the
                        // replacement spec's XXJGID.
                        sqlupd.Add("  and XLXSJGBYZZ4_DYDJID=' '");
                        sqlupd.Add("  ) a ");
                        sqlupd.Add("  on XLXSJGBYZZ4_XLXHID=XLXSJGBMX_XLXHID ");
                        sqlupd.Add("  and XLXSJGBYZZ4_ZXJMXX<= ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ4_ZXJMSX=0)");
                        // This key is compared in the join, so a band with a different XXJGID
                        // leaves the row unmatched and filtered out.
                        sqlupd.Add("  and XLXSJGBYZZ4_XXJGID=XLGGB_XXJGID ");
                        sqlupd.Add("  where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBYZZ4_XLXHID<>' ' ");
                        if (maxXH!=0)
                        {
                            sqlupd.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sqlupd.ParamByName("pmaxXH").Value = maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sqlupd.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sqlupd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sqlupd.ParamByName("pTJJGBID").Value =zyzxx.XLXSTZYZ_JGBID.Trim();
                        sqlupd.ParamByName("pYZID").Value = arrTJYSList4[i].Trim();
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pTIMESTAMP").Value = now;
                        sqlupd.ParamByName("pWHR").Value = c.UserName;
                        sqlupd.ParamByName("pWHRID").Value = c.UserName;
                        sqlupd.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sqlupd);

                        sqlupd.Clear();
                        sqlupd.Add(" merge into XLXSJGBYZZ0 tar ");
                        sqlupd.Add(" using  V_XLXSBJTJ sor ");
                        sqlupd.Add(" on( ");
                        sqlupd.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sqlupd.Add(" ) ");
                        sqlupd.Add(" when matched then update set  ");
                        sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", arrTJYSList4[i].Trim().Replace("JZ", "")));
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sqlupd);
                        sqlupd.Clear();
                        sqlupd.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sqlupd.ParamByName("pID").Value = id;
                        dberp.ExecSQL(sqlupd);

                        sqlupd.Clear();
                        sqlupd.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sqlupd.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sqlupd.Add(string.Format(",XLXSJGBYZZ4_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ", arrTJYSList4[i].Trim().Replace("JZ", "")));
                        sqlupd.Add("  from XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sqlupd.Add("  left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        sqlupd.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB7 on XLXSBJXLGGTHB_JGB7.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        sqlupd.Add("left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB7.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sqlupd.Add("left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        sqlupd.Add("  left join ( ");
                        sqlupd.Add("  select XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_YZZ ");
                        sqlupd.Add("  from XLXSJGBYZZ4 ");
                        sqlupd.Add("  where XLXSJGBYZZ4_JGBID=:pTJJGBID and XLXSJGBYZZ4_YZID=:pYZID  ");
                        // Pass 3 keeps XXJGID blank and instead requires the band's voltage to
                        // equal the detail row's.
                        sqlupd.Add("  and XLXSJGBYZZ4_XXJGID=' '");
                        sqlupd.Add("  ) a ");
                        sqlupd.Add("  on XLXSJGBYZZ4_XLXHID=XLXSJGBMX_XLXHID ");
                        sqlupd.Add("  and XLXSJGBYZZ4_ZXJMXX<= ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ4_ZXJMSX=0)");
                        sqlupd.Add("  and XLXSJGBYZZ4_DYDJID=XLXSJGBMX_DYDJID ");
                        sqlupd.Add("  where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBYZZ4_XLXHID<>' ' ");
                        if (maxXH != 0)
                        {
                            sqlupd.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sqlupd.ParamByName("pmaxXH").Value = maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sqlupd.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sqlupd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sqlupd.ParamByName("pTJJGBID").Value = zyzxx.XLXSTZYZ_JGBID.Trim();
                        sqlupd.ParamByName("pYZID").Value = arrTJYSList4[i].Trim();
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pTIMESTAMP").Value = now;
                        sqlupd.ParamByName("pWHR").Value = c.UserName;
                        sqlupd.ParamByName("pWHRID").Value = c.UserName;
                        sqlupd.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sqlupd);

                        sqlupd.Clear();
                        sqlupd.Add(" merge into XLXSJGBYZZ0 tar ");
                        sqlupd.Add(" using  V_XLXSBJTJ sor ");
                        sqlupd.Add(" on( ");
                        sqlupd.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sqlupd.Add(" ) ");
                        sqlupd.Add(" when matched then update set  ");
                        sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", arrTJYSList4[i].Trim().Replace("JZ", "")));
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sqlupd);
                        sqlupd.Clear();
                        sqlupd.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sqlupd.ParamByName("pID").Value = id;
                        dberp.ExecSQL(sqlupd);

                        sqlupd.Clear();
                        sqlupd.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sqlupd.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sqlupd.Add(string.Format(",XLXSJGBYZZ4_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ", arrTJYSList4[i].Trim().Replace("JZ", "")));
                        sqlupd.Add("  from XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sqlupd.Add("     left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        sqlupd.Add("   left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB8 on XLXSBJXLGGTHB_JGB8.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        sqlupd.Add("   left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB8.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sqlupd.Add("   left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        sqlupd.Add("  left join ( ");
                        sqlupd.Add("  select XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_YZZ ");
                        sqlupd.Add("  from XLXSJGBYZZ4 ");
                        // Pass 4 reads every band of the factor and relies on the join to demand
                        // both voltage and XXJGID.
                        sqlupd.Add("  where XLXSJGBYZZ4_JGBID=:pTJJGBID and XLXSJGBYZZ4_YZID=:pYZID  ");
                        sqlupd.Add("  ) a ");
                        sqlupd.Add("  on XLXSJGBYZZ4_XLXHID=XLXSJGBMX_XLXHID ");
                        sqlupd.Add("  and XLXSJGBYZZ4_ZXJMXX<= ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ4_ZXJMSX=0)");
                        sqlupd.Add("  and XLXSJGBYZZ4_DYDJID=XLXSJGBMX_DYDJID ");
                        // With both keys required, this pass's values override the three earlier
                        // passes on the rows it reaches.
                        sqlupd.Add("  and XLXSJGBYZZ4_XXJGID=XLGGB_XXJGID");
                        sqlupd.Add("  where XLXSJGBMX_JGBID=:pJGBID  and XLXSJGBYZZ4_XLXHID<>' ' ");
                        if (maxXH!=0)
                        {
                            sqlupd.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sqlupd.ParamByName("pmaxXH").Value =  maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sqlupd.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sqlupd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sqlupd.ParamByName("pTJJGBID").Value = zyzxx.XLXSTZYZ_JGBID.Trim();
                        sqlupd.ParamByName("pYZID").Value = arrTJYSList4[i].Trim();
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pTIMESTAMP").Value = now;
                        sqlupd.ParamByName("pWHR").Value = c.UserName;
                        sqlupd.ParamByName("pWHRID").Value = c.UserName;
                        sqlupd.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sqlupd);

                        sqlupd.Clear();
                        sqlupd.Add(" merge into XLXSJGBYZZ0 tar ");
                        sqlupd.Add(" using  V_XLXSBJTJ sor ");
                        sqlupd.Add(" on( ");
                        sqlupd.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sqlupd.Add(" ) ");
                        sqlupd.Add(" when matched then update set  ");
                        sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", arrTJYSList4[i].Trim().Replace("JZ", "")));
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sqlupd);
                        sqlupd.Clear();
                        sqlupd.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sqlupd.ParamByName("pID").Value = id;
                        dberp.ExecSQL(sqlupd);
                        #endregion
                    }
                }
            }

            // Type 5 adds a second band on the spec's GGZXS and runs two passes per factor: first
            // without voltage, then with it.
            if (!sTJYSList5.Trim().Equals(""))
            {
                arrTJYSList5 = sTJYSList5.Split(trimCharArr);

                for (i = 0; i < arrTJYSList5.Length; i++)
                {
                    if (!arrTJYSList5[i].Trim().Equals(""))
                    {
                        sqlupd.Clear();
                        sqlupd.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sqlupd.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sqlupd.Add(string.Format(",XLXSJGBYZZ5_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ", arrTJYSList5[i].Trim().Replace("JZ", "")));
                        // Like type 3, type 5 reads values through XLXSTZYZ entries marked '5'
                        // instead of a zyzxx lookup. The left joins that follow attach to
                        // XLXSJGBMX, the last table in the comma list.
                        sqlupd.Add("  from XLXSTZYZ,XLXSJGBYZZ5,XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sqlupd.Add("   left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        sqlupd.Add("   left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB9 on XLXSBJXLGGTHB_JGB9.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        sqlupd.Add("   left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB9.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sqlupd.Add("   left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        sqlupd.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
                        if (maxXH!=0)
                        {
                            sqlupd.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sqlupd.ParamByName("pmaxXH").Value = maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sqlupd.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sqlupd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sqlupd.Add("  and XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=:pYZID");
                        sqlupd.Add("  and XLXSTZYZ_TJYS='5' and XLXSJGBYZZ5_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ5_YZID=XLXSTZYZ_YZID ");
                        sqlupd.Add("  and XLXSJGBYZZ5_XLXHID=XLXSJGBMX_XLXHID ");
                        // The section band works as in type 4: the lower limit is at most DTJM1,
                        // and an upper limit of 0 means no limit.
                        sqlupd.Add("  and XLXSJGBYZZ5_ZXJMXX<=ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ5_ZXJMSX<>0 and XLXSJGBYZZ5_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ5_ZXJMSX=0)");
                        // The GGZXS band works the same way: GGZXS 4 fits 3..5 and 3..0, but not
                        // 5..0. A null GGZXS, when no spec row is found, fails the comparison and
                        // nothing is staged for that row.
                        sqlupd.Add("  and XLXSJGBYZZ5_ZXSXX<=XLGGB_GGZXS and ((XLXSJGBYZZ5_ZXSSX<>0 and XLXSJGBYZZ5_ZXSSX>=XLGGB_GGZXS) or XLXSJGBYZZ5_ZXSSX=0)");
                        // Pass 1 takes only values stored without a voltage.
                        sqlupd.Add("  and XLXSJGBYZZ5_DYDJID=' '");
                        sqlupd.ParamByName("pYZID").Value = arrTJYSList5[i].Trim();
                        sqlupd.ParamByName("pJGBID").Value = sJGBID; 
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pTIMESTAMP").Value = now;
                        sqlupd.ParamByName("pWHR").Value = c.UserName;
                        sqlupd.ParamByName("pWHRID").Value = c.UserName;
                        sqlupd.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sqlupd);

                        #region 回写
                        sqlupd.Clear();
                        sqlupd.Add(" merge into XLXSJGBYZZ0 tar ");
                        sqlupd.Add(" using  V_XLXSBJTJ sor ");
                        sqlupd.Add(" on( ");
                        sqlupd.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sqlupd.Add(" ) ");
                        sqlupd.Add(" when matched then update set  ");
                        sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", arrTJYSList5[i].Trim().Replace("JZ", "")));
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sqlupd);
                        sqlupd.Clear();
                        sqlupd.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sqlupd.ParamByName("pID").Value = id;
                        dberp.ExecSQL(sqlupd);
                        sqlupd.Clear();
                        sqlupd.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sqlupd.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sqlupd.Add(string.Format(",XLXSJGBYZZ5_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ", arrTJYSList5[i].Trim().Replace("JZ", "")));
                        sqlupd.Add("  from XLXSTZYZ,XLXSJGBYZZ5,XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sqlupd.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        sqlupd.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB10 on XLXSBJXLGGTHB_JGB10.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        sqlupd.Add("left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB10.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sqlupd.Add("left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        sqlupd.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
                        if (maxXH != 0)
                        {
                            sqlupd.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sqlupd.ParamByName("pmaxXH").Value = maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sqlupd.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sqlupd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sqlupd.Add("  and XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=:pYZID");
                        sqlupd.Add("  and XLXSTZYZ_TJYS='5' and XLXSJGBYZZ5_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ5_YZID=XLXSTZYZ_YZID ");
                        sqlupd.Add("  and XLXSJGBYZZ5_XLXHID=XLXSJGBMX_XLXHID ");
                        sqlupd.Add("  and XLXSJGBYZZ5_ZXJMXX<=ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ5_ZXJMSX<>0 and XLXSJGBYZZ5_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ5_ZXJMSX=0)");
                        sqlupd.Add("  and XLXSJGBYZZ5_ZXSXX<=XLGGB_GGZXS and ((XLXSJGBYZZ5_ZXSSX<>0 and XLXSJGBYZZ5_ZXSSX>=XLGGB_GGZXS) or XLXSJGBYZZ5_ZXSSX=0)");
                        // Pass 2 requires the voltage to equal the detail row's, so its merge
                        // overrides pass 1 wherever both match.
                        sqlupd.Add("  and XLXSJGBYZZ5_DYDJID=XLXSJGBMX_DYDJID ");
                        sqlupd.ParamByName("pYZID").Value = arrTJYSList5[i].Trim();
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pTIMESTAMP").Value = now;
                        sqlupd.ParamByName("pWHR").Value = c.UserName;
                        sqlupd.ParamByName("pWHRID").Value = c.UserName;
                        sqlupd.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sqlupd);
                        sqlupd.Clear();
                        sqlupd.Add(" merge into XLXSJGBYZZ0 tar ");
                        sqlupd.Add(" using  V_XLXSBJTJ sor ");
                        sqlupd.Add(" on( ");
                        sqlupd.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sqlupd.Add(" ) ");
                        sqlupd.Add(" when matched then update set  ");
                        sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", arrTJYSList5[i].Trim().Replace("JZ", "")));
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sqlupd);
                        sqlupd.Clear();
                        sqlupd.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sqlupd.ParamByName("pID").Value = id;
                        dberp.ExecSQL(sqlupd);
                        #endregion
                    }
                }
            }

            // Type 8 is a single pass per factor, and its value is scaled by the material weight.
            if (!sTJYSList8.Trim().Equals(""))
            {
                arrTJYSList8 = sTJYSList8.Split(trimCharArr);
                for (i = 0; i < arrTJYSList8.Length; i++)
                {
                    if (!arrTJYSList8[i].Trim().Equals(""))
                    {
                        sqlupd.Clear();
                        sqlupd.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sqlupd.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        // The value is YZZ8 times the material list weight CLZL divided by 1000.
                        // For example, YZZ8 2.5 with CLZL 800 stages 2.0. Without an XLXSCLQD row
                        // the product is null and 0 is staged.
                        sqlupd.Add(string.Format(",ISNULL(XLXSJGBYZZ8_YZZ * XLXSCLQD_CLZL/1000,0) as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ", arrTJYSList8[i].Trim().Replace("JZ", "")));
                        sqlupd.Add("  from XLXSJGBMX,XLXSTZYZ,XLXSJGBYZZ8 ");
                        // Unlike the other types, XLXSCLQD is joined here whether or not a
                        // material list ID is given, because its CLZL feeds the value. The join
                        // goes through the factor row's four keys.
                        sqlupd.Add("  left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBYZZ8_XLXHID and XLXSCLQD_XLGGID=XLXSJGBYZZ8_XLGGID and XLXSCLQD_XLBZID=XLXSJGBYZZ8_XLBZID and XLXSCLQD_DYDJID=XLXSJGBYZZ8_DYDJID ");
                        sqlupd.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
                        if (maxXH!=0)
                        {
                            sqlupd.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sqlupd.ParamByName("pmaxXH").Value = maxXH;
                        }
                        sqlupd.Add("  and XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=:pYZID");
                        sqlupd.Add("  and XLXSTZYZ_TJYS='8' and XLXSJGBYZZ8_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ8_YZID=XLXSTZYZ_YZID ");
                        // Model, spec, standard and voltage must all match exactly. There is no
                        // fallback pass for type 8.
                        sqlupd.Add("  and XLXSJGBYZZ8_XLXHID=XLXSJGBMX_XLXHID and XLXSJGBYZZ8_XLGGID=XLXSJGBMX_XLGGID and XLXSJGBYZZ8_XLBZID=XLXSJGBMX_XLBZID and XLXSJGBYZZ8_DYDJID=XLXSJGBMX_DYDJID ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sqlupd.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sqlupd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sqlupd.ParamByName("pYZID").Value = arrTJYSList8[i].Trim();
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pTIMESTAMP").Value = now;
                        sqlupd.ParamByName("pWHR").Value = c.UserName;
                        sqlupd.ParamByName("pWHRID").Value = c.UserName;
                        sqlupd.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sqlupd);

                        #region 回写
                        // Merge then delete, as for every other pass, leaving the staging table
                        // empty for the next factor.
                        sqlupd.Clear();
                        sqlupd.Add(" merge into XLXSJGBYZZ0 tar ");
                        sqlupd.Add(" using  V_XLXSBJTJ sor ");
                        sqlupd.Add(" on( ");
                        sqlupd.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sqlupd.Add(" ) ");
                        sqlupd.Add(" when matched then update set  ");
                        sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", arrTJYSList8[i].Trim().Replace("JZ", "")));
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sqlupd);
                        sqlupd.Clear();
                        sqlupd.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sqlupd.ParamByName("pID").Value = id;
                        dberp.ExecSQL(sqlupd);
                        #endregion
                    }
                }
            }

            // Type 9 runs two passes per factor that match model, spec and voltage; the standard
            // is never compared.
            if (!sTJYSList9.Trim().Equals(""))
            {
                arrTJYSList9 = sTJYSList9.Split(trimCharArr);
                for (i = 0; i < arrTJYSList9.Length; i++)
                {
                    if (!arrTJYSList9[i].Trim().Equals(""))
                    {
                        // The factor's own price table from zyzxx selects which XLXSJGBYZZ9 rows
                        // are read.
                        AdjustFactorInfo zyzxx = XLBJDUtils.GetYZXXByYZID(arrTJYSList9[i].Trim());
                        
                        sqlupd.Clear();
                        sqlupd.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sqlupd.Add("  select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sqlupd.Add(string.Format(",XLXSJGBYZZ9_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ", arrTJYSList9[i].Trim().Replace("JZ", "")));
                        sqlupd.Add("  from XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            // This XLXSCLQD join leaves out the standard key that other types use,
                            // so any entry with the same model, spec and voltage can satisfy the
                            // material list filter.
                            sqlupd.Add("  left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sqlupd.Add("  ,XLXSJGBYZZ9 ");
                        sqlupd.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
                        if (maxXH!=0)
                        {
                            sqlupd.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sqlupd.ParamByName("pmaxXH").Value = maxXH;
                        }
                        sqlupd.Add("  and XLXSJGBYZZ9_JGBID=:pTJJGBID and XLXSJGBYZZ9_YZID=:pYZID ");
                        // Values are read from the factor's own price table, matched on three keys
                        // of the detail row.
                        sqlupd.Add("  and XLXSJGBYZZ9_XLXHID=XLXSJGBMX_XLXHID and XLXSJGBYZZ9_XLGGID=XLXSJGBMX_XLGGID and XLXSJGBYZZ9_DYDJID=XLXSJGBMX_DYDJID ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sqlupd.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sqlupd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sqlupd.ParamByName("pTJJGBID").Value = zyzxx.XLXSTZYZ_JGBID.Trim();
                        sqlupd.ParamByName("pYZID").Value = arrTJYSList9[i].Trim();     
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pTIMESTAMP").Value = now;
                        sqlupd.ParamByName("pWHR").Value = c.UserName;
                        sqlupd.ParamByName("pWHRID").Value = c.UserName;
                        sqlupd.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sqlupd);

                        #region 回写
                        sqlupd.Clear();
                        sqlupd.Add(" merge into XLXSJGBYZZ0 tar ");
                        sqlupd.Add(" using  V_XLXSBJTJ sor ");
                        sqlupd.Add(" on( ");
                        sqlupd.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sqlupd.Add(" ) ");
                        sqlupd.Add(" when matched then update set  ");
                        sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", arrTJYSList9[i].Trim().Replace("JZ", "")));
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sqlupd);
                        sqlupd.Clear();
                        sqlupd.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sqlupd.ParamByName("pID").Value = id;
                        dberp.ExecSQL(sqlupd);
                        sqlupd.Clear();
                        // The second pass differs from the first only in joining XLXSCLQD through
                        // the factor row's keys instead of the detail row's.
                        sqlupd.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sqlupd.Add("  select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sqlupd.Add(string.Format(",XLXSJGBYZZ9_YZZ as YZZ{0},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ", arrTJYSList9[i].Trim().Replace("JZ", "")));
                        sqlupd.Add("  from XLXSJGBMX,XLXSJGBYZZ9 ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add("  left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBYZZ9_XLXHID and XLXSCLQD_XLGGID=XLXSJGBYZZ9_XLGGID and XLXSCLQD_DYDJID=XLXSJGBYZZ9_DYDJID ");
                        }
                        sqlupd.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
                        if (maxXH!=0)
                        {
                            sqlupd.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sqlupd.ParamByName("pmaxXH").Value = maxXH;
                        }
                        sqlupd.Add("  and XLXSJGBYZZ9_JGBID=:pTJJGBID and XLXSJGBYZZ9_YZID=:pYZID ");
                        sqlupd.Add("  and XLXSJGBYZZ9_XLXHID=XLXSJGBMX_XLXHID and XLXSJGBYZZ9_XLGGID=XLXSJGBMX_XLGGID  and XLXSJGBYZZ9_DYDJID=XLXSJGBMX_DYDJID ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sqlupd.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sqlupd.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sqlupd.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sqlupd.ParamByName("pTJJGBID").Value = zyzxx.XLXSTZYZ_JGBID.Trim();
                        sqlupd.ParamByName("pYZID").Value =  arrTJYSList9[i].Trim();
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pTIMESTAMP").Value = now;
                        sqlupd.ParamByName("pWHR").Value = c.UserName;
                        sqlupd.ParamByName("pWHRID").Value = c.UserName;
                        sqlupd.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sqlupd);
                        sqlupd.Clear();
                        sqlupd.Add(" merge into XLXSJGBYZZ0 tar ");
                        sqlupd.Add(" using  V_XLXSBJTJ sor ");
                        sqlupd.Add(" on( ");
                        sqlupd.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sqlupd.Add(" ) ");
                        sqlupd.Add(" when matched then update set  ");
                        sqlupd.Add(string.Format("XLXSJGBYZZ0_YZZ{0}=V_XLXSBJTJ_YZZ ", arrTJYSList9[i].Trim().Replace("JZ", "")));
                        sqlupd.ParamByName("pID").Value = id;
                        sqlupd.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sqlupd);
                        sqlupd.Clear();
                        sqlupd.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sqlupd.ParamByName("pID").Value = id;
                        dberp.ExecSQL(sqlupd);
                        #endregion
                    }
                }
            }
        }

        /// <summary>
        /// Throws ArgumentException for the first item that, after trimming and removing every
        /// "JZ", contains a character other than a letter, digit, _, @, # or $.
        /// char.IsLetterOrDigit also accepts non-Latin letters. Null lists are skipped, and empty
        /// items pass, as do items made only of "JZ". Example: "JZ07, JZ-1" fails on '-' with a
        /// message naming JZ-1.
        /// </summary>
        private static void CheckFactorColumnNames(params string[] lists)
        {
            foreach (string list in lists)
            {
                if (list == null)
                    continue;
                // Splits on the same comma as AddPriceFactors, so each item checked is exactly one
                // that becomes a column suffix there.
                foreach (string item in list.Split(','))
                {
                    // Checks the text as it will appear in a column name, after the same Trim and
                    // Replace that AddPriceFactors applies.
                    foreach (char ch in item.Trim().Replace("JZ", ""))
                    {
                        if (!char.IsLetterOrDigit(ch) && ch != '_' && ch != '@' && ch != '#' && ch != '$')
                            throw new ArgumentException("Invalid adjustment factor ID: " + item.Trim());
                    }
                }
            }
        }
    }
}
