/*
 * Computes adjustment-factor values for the XLXSJGBMX lines of one JGBID and stores them in each
 * line's XLXSJGBYZZ0 row, one column per factor ID. The steps run in a fixed order: optional row
 * creation with a base-factor pivot, a reset of every listed column, fills from XLXSJGBYZZ1, 3, 4,
 * 5, 8 and 9, and a final rescale by unit. Each fill stages rows in V_XLXSBJTJ under one shared
 * ID, merges them into XLXSJGBYZZ0 and deletes them, running from generic to specific matches so
 * later passes overwrite earlier ones. All statements reuse one SqlBuilder, cleared before each
 * statement, and all honour the same maxXH limit.
 */
using System;
using System.Data;
using System.Collections.Generic;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPROAS.AS;
using BraraRia.N_MISPROAS.Util;
using BraraRia.N_MISPROAS.Args;


namespace BraraRia.CableSalesQuote
{
    public partial class MaterialMarketPriceList : OperationBase
    {       
        /// <summary>
        /// Rejects a comma-separated factor list if any trimmed entry holds a character other than
        /// a letter, digit or underscore, by throwing ArgumentException with the offending entry.
        /// The entries are later pasted into column names and SELECT aliases, such as
        /// XLXSJGBYZZ0_YZZ07 for "JZ07", so only identifier characters may reach the SQL text. For
        /// example, "JZ01, JZ02" passes, while "JZ01;X" throws and names "JZ01;X".
        /// </summary>
        private static void CheckAdjustFactorIDs(string list)
        {
            // Each entry is trimmed before it is checked, so spaces around commas are allowed. An
            // empty entry, such as the one between the commas in "JZ01,,JZ02", has no characters
            // and passes. A null list throws on Split.
            foreach (string id in list.Split(','))
            {
                foreach (char c in id.Trim())
                {
                    // char.IsLetterOrDigit also accepts non-ASCII letters and digits. Punctuation,
                    // quotes, spaces inside an entry and SQL operators all fail here.
                    if (!char.IsLetterOrDigit(c) && c != '_')
                        throw new ArgumentException("Invalid adjustment factor ID: " + id.Trim());
                }
            }
        }

        /// <summary>
        /// Fills the XLXSJGBYZZ0 factor columns for the lines of sJGBID. sTJYSList_ holds the base
        /// factors, pivoted from XLXSJGBYZZ. sTJYSList1 to sTJYSList9 hold the factors read from
        /// the tables XLXSJGBYZZ1, 3, 4, 5, 8 and 9. When maxXH is nonzero, only lines whose XH is
        /// greater than maxXH are touched. When sJGCZBID is not blank, most steps also require a
        /// matching XLXSCLQD row for sJGCZBID and sJGCZBBBID. sBJU003 selects the unit multiplier
        /// for the final rescale, and sMXBH is used only to read the list-3 region.
        /// </summary>
        public static void AddPriceFactors(TDatabase dberp, string sMXBH, string sJGBID, string sTJYSList_, string sTJYSList1, string sTJYSList3, string sTJYSList4, string sTJYSList5, string sTJYSList8, string sTJYSList9
            , bool bInsertXLXSJGBYZZ0, string sJGCZBID, string sJGCZBBBID,double maxXH,string sBJU003)
        {                                    
            // The session supplies the user name that is written to both the WHR and WHRID columns
            // of every staging row.
            CMISproSession session = CMISproApp.GetSession();
            // Collects the trimmed IDs, each followed by a comma, of the factors whose
            // XLXSTZYZ_JJFS is "JJ". Only these columns are multiplied by the unit ratio at the
            // end. If none is collected, the rescale step is skipped entirely.
            string interestsList = string.Empty;
            // Loaded once here and read only by the final rescale. Its keys are unit names, which
            // are bound as parameters. Its values are written straight into the SQL text as
            // numeric literals.
            Dictionary<string, double> dicJLDWTD = XLBJDUtils.GetLenJLDWTD();

            // All seven lists are checked before any statement runs, so a bad entry throws before
            // the database is changed by this method.
            CheckAdjustFactorIDs(sTJYSList_);
            CheckAdjustFactorIDs(sTJYSList1);
            CheckAdjustFactorIDs(sTJYSList3);
            CheckAdjustFactorIDs(sTJYSList4);
            CheckAdjustFactorIDs(sTJYSList5);
            CheckAdjustFactorIDs(sTJYSList8);
            CheckAdjustFactorIDs(sTJYSList9);

            // One builder serves every statement. Each statement begins with Clear, and its
            // parameters are set by name through ParamByName after the text is added.
            SqlBuilder sql=new SqlBuilder(dberp);
            // Only this branch creates XLXSJGBYZZ0 rows. Every later step updates existing rows or
            // merges with "when matched" only, so with the flag false, lines that have no row yet
            // get no factor values.
            if (bInsertXLXSJGBYZZ0)
            {
                Mac.MacLog.TraceFormat($"AddXLXSJGBYZZ0-InsXLXSJGBYZZ0-Begin");

                // A blank or whitespace-only base list takes the else branch, which creates rows
                // holding only the key columns.
                if (!sTJYSList_.Trim().Equals(""))
                {
                    string[] aryTable = sTJYSList_.Split(',');
                    sql.Clear();
                    sql.Add("insert into XLXSJGBYZZ0(XLXSJGBYZZ0_JGBID,XLXSJGBYZZ0_XH");
                    for (int i = 0; i < aryTable.Length; i++)
                    {
                        // The base-factor IDs are queued for the rescale here, inside the insert
                        // loop. The merge loop below does not queue them a second time.
                        if (XLBJDUtils.GetYZXXByYZID(aryTable[i].Trim()).XLXSTZYZ_JJFS == "JJ")
                            interestsList += aryTable[i].Trim() + ",";
                        // The column name is the trimmed ID with every "JZ" removed. For example,
                        // "JZ07" gives XLXSJGBYZZ0_YZZ07 and "A12" gives XLXSJGBYZZ0_YZZA12. The
                        // SELECT below must produce its columns in this same order.
                        sql.Add($",XLXSJGBYZZ0_YZZ{aryTable[i].Trim().Replace("JZ", "")}");
                    }
                    sql.Add(") ");

                    // Pivots the factor rows into one row per line. Each factor gets a sum of a
                    // CASE that picks only that factor's value. Example: a line with JZ01=5 and
                    // JZ02=3 and the list "JZ01,JZ02" yields YZZ01=5+0=5 and YZZ02=0+3=3.
                    sql.Add("select XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                    for (int i = 0; i < aryTable.Length; i++)
                    {
                        // The parameter name is numbered by position (pCaseYZID0, pCaseYZID1, and
                        // so on) so that each CASE compares against its own factor ID. The ID is
                        // bound as a value rather than written into the SQL.
                        string caseParam = "pCaseYZID" + i;
                        sql.Add($",sum(CASE XLXSTZYZ_YZID WHEN :{caseParam} THEN XLXSJGBYZZ_YZZ ELSE 0 END) as YZZ{aryTable[i].Trim().Replace("JZ", "")}");
                        sql.ParamByName(caseParam).Value = aryTable[i].Trim();
                    }
                    sql.Add(" from XLXSJGBMX,XLXSTZYZ,XLXSJGBYZZ ");                    
                    sql.Add("where XLXSJGBMX_JGBID=:pJGBID ");                    
                    // With maxXH 0, every line of sJGBID is included. With maxXH 120, for example,
                    // only XH 121 and above are included. The same check recurs before every
                    // statement below.
                    if (maxXH != 0) //增量
                    {
                        sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                        sql.ParamByName("pmaxXH").Value = maxXH;
                    }
                    // GetWhereEqual builds the YZID condition from the whole raw list.
                    // XLXSTZYZ_MXBH='JZJ' limits it to factor definitions of that model code.
                    sql.Add("and XLXSTZYZ_MXBH='JZJ' and "+CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", sTJYSList_.Trim()));
                    // A blank XLXSTZYZ_TJYS marks the base factors. The joins tie each factor
                    // value to its definition on both JGBID and YZID.
                    sql.Add("and XLXSTZYZ_TJYS=' ' and XLXSJGBYZZ_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ_YZID=XLXSTZYZ_YZID ");
                    // Skips lines that already have an XLXSJGBYZZ0 row, so a repeated run does not
                    // duplicate rows. The merge below refreshes the existing rows.
                    sql.Add("and not exists ");
                    sql.Add("( ");
                    sql.Add("select 1 ");
                    sql.Add("from XLXSJGBYZZ0 ");
                    sql.Add("where XLXSJGBYZZ0_JGBID=:pJGBID ");
                    sql.Add("and XLXSJGBYZZ0_XH=XLXSJGBMX_XH ");
                    sql.Add(") ");
                    // Lines come from an inner join with the factor rows, so a line with no
                    // matching base-factor value gets no row here. Grouping also by JLDW does not
                    // split a line, because JGBID and XH already identify it.
                    sql.Add("  group by XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_JLDW");
                    sql.ParamByName("pJGBID").Value = sJGBID;
                    dberp.ExecSQL(sql);

                    // Rewrites the base-factor columns of every selected line that has a row, so
                    // the final unit rescale starts from unscaled values on each run.
                    sql.Clear();
                    // Uses the same pivot as the insert but only updates rows that already exist.
                    // A line whose row was created in an earlier run gets the current base values
                    // before the list fills and the rescale below.
                    sql.Add("merge into XLXSJGBYZZ0 using (");
                    sql.Add("select XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                    for (int i = 0; i < aryTable.Length; i++)
                    {
                        string caseParam = "pCaseYZID" + i;
                        sql.Add($",sum(CASE XLXSTZYZ_YZID WHEN :{caseParam} THEN XLXSJGBYZZ_YZZ ELSE 0 END) as YZZ{aryTable[i].Trim().Replace("JZ", "")}");
                        sql.ParamByName(caseParam).Value = aryTable[i].Trim();
                    }
                    sql.Add(" from XLXSJGBMX,XLXSTZYZ,XLXSJGBYZZ ");
                    sql.Add("where XLXSJGBMX_JGBID=:pJGBID ");
                    if (maxXH != 0) //增量
                    {
                        sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                        sql.ParamByName("pmaxXH").Value = maxXH;
                    }
                    sql.Add("and XLXSTZYZ_MXBH='JZJ' and "+CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", sTJYSList_.Trim()));
                    sql.Add("and XLXSTZYZ_TJYS=' ' and XLXSJGBYZZ_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ_YZID=XLXSTZYZ_YZID ");
                    sql.Add("  group by XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSJGBMX_JLDW");
                    // Rows are matched on JGBID and XH, the two key columns the insert above
                    // writes.
                    sql.Add(") sor on (XLXSJGBYZZ0_JGBID=JGBID and XLXSJGBYZZ0_XH=XH) ");
                    sql.Add("when matched then update set ");
                    for (int i = 0; i < aryTable.Length; i++)
                    {
                        // Builds a comma list that starts without a leading comma. For "JZ01,JZ02"
                        // it gives XLXSJGBYZZ0_YZZ01=YZZ01,XLXSJGBYZZ0_YZZ02=YZZ02.
                        sql.Add(string.Format("{0}XLXSJGBYZZ0_YZZ{1}=YZZ{1}", i == 0 ? "" : ",", aryTable[i].Trim().Replace("JZ", "")));
                    }
                    sql.ParamByName("pJGBID").Value = sJGBID;
                    dberp.ExecSQL(sql);
                    Mac.MacLog.TraceFormat($"AddXLXSJGBYZZ0-InsXLXSJGBYZZ0-调价因素为空1-end");
                }
                else
                {
                    // Without base factors there is nothing to pivot, so rows are created with
                    // only JGBID and XH for the selected lines that lack one. Every factor column
                    // starts with the table's default until a fill writes to it.
                    sql.Clear();
                    sql.Add("insert into XLXSJGBYZZ0(XLXSJGBYZZ0_JGBID,XLXSJGBYZZ0_XH) ");

                    sql.Add("select XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                    sql.Add(" from XLXSJGBMX ");
                    sql.Add("where XLXSJGBMX_JGBID=:pJGBID ");
                    if (maxXH != 0) //增量
                    {
                        sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                        sql.ParamByName("pmaxXH").Value = maxXH;
                    }
                    sql.Add("and not exists ");
                    sql.Add("( ");
                    sql.Add("select 1 ");
                    sql.Add("from XLXSJGBYZZ0 ");
                    sql.Add("where XLXSJGBYZZ0_JGBID=:pJGBID ");
                    sql.Add("and XLXSJGBYZZ0_XH=XLXSJGBMX_XH ");
                    sql.Add(") ");
                    sql.ParamByName("pJGBID").Value = sJGBID;
                    dberp.ExecSQL(sql);
                    Mac.MacLog.TraceFormat($"AddXLXSJGBYZZ0-InsXLXSJGBYZZ0-调价因素为空2-end");
                }
            }
            

            // Resets every column named in lists 1 to 9 for the selected lines before the fills.
            // Fills update only the lines that their source rows match, so any other line ends
            // with the reset value rather than a value left from an earlier run. The outer test
            // guarantees that at least one assignment is emitted.
            if (!sTJYSList1.Trim().Equals("") || !sTJYSList3.Trim().Equals("") || !sTJYSList4.Trim().Equals("") || !sTJYSList5.Trim().Equals("") || !sTJYSList8.Trim().Equals("") || !sTJYSList9.Trim().Equals(""))
            {
                // A factor ID found among this dictionary's keys is reset to -9999 instead of 0.
                // Only the keys are read.
                Dictionary<string, string> ddccBjfgqcpYz = XLBJDInfo.GetNonStandardProductFactors(sJGBID);

                string[] varArray1 = sTJYSList1.Split(',');
                string[] varArray3 = sTJYSList3.Split(',');
                string[] varArray4 = sTJYSList4.Split(',');
                string[] varArray5 = sTJYSList5.Split(',');
                string[] varArray8 = sTJYSList8.Split(',');
                string[] varArray9 = sTJYSList9.Split(',');


                // Records whether any assignment is already in the SET list, so that the first
                // assignment overall has no leading comma, whichever list it comes from. Example:
                // list1 empty, list4 "JZ05,JZ06" gives "set
                // XLXSJGBYZZ0_YZZ05=0,XLXSJGBYZZ0_YZZ06=0".
                bool bWhere = false;               

                sql.Clear();
                sql.Add("update XLXSJGBYZZ0 set ");
                if (!sTJYSList1.Trim().Equals(""))
                {
                    for (int i = 0; i < varArray1.Length; i++)
                    {
                        int yzz = 0;
                        if (ddccBjfgqcpYz.ContainsKey(varArray1[i].Trim()))
                            yzz = -9999;

                        // List 1 is emitted first, so nothing precedes it and the position in the
                        // list alone decides the comma.
                        if (i == 0)
                            sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", varArray1[i].Trim().Replace("JZ", ""),yzz));
                        else
                            sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", varArray1[i].Trim().Replace("JZ", ""),yzz));
                        bWhere = true;
                    }
                }
                if (!sTJYSList3.Trim().Equals(""))
                {
                    for (int i = 0; i < varArray3.Length; i++)
                    {
                        int yzz = 0;
                        if (ddccBjfgqcpYz.ContainsKey(varArray3[i].Trim()))
                            yzz = -9999;

                        // Once an earlier list has written an assignment, every entry of this list
                        // needs a leading comma.
                        if (bWhere)
                            sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", varArray3[i].Trim().Replace("JZ", ""),yzz));
                        else
                        {
                            if (i == 0)
                                sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", varArray3[i].Trim().Replace("JZ", ""),yzz));
                            else
                                sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", varArray3[i].Trim().Replace("JZ", ""),yzz));
                        }
                        bWhere = true;
                    }
                }
                if (!sTJYSList4.Trim().Equals(""))
                {
                    for (int i = 0; i < varArray4.Length; i++)
                    {
                        int yzz = 0;
                        if (ddccBjfgqcpYz.ContainsKey(varArray4[i].Trim()))
                            yzz = -9999;

                        if (bWhere)
                            sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", varArray4[i].Trim().Replace("JZ", ""), yzz));
                        else
                        {
                            if (i == 0)
                                sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", varArray4[i].Trim().Replace("JZ", ""), yzz));
                            else
                                sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", varArray4[i].Trim().Replace("JZ", ""), yzz));
                        }
                        bWhere = true;
                    }
                }
                if (!sTJYSList5.Trim().Equals(""))
                {
                    for (int i = 0; i < varArray5.Length; i++)
                    {
                        int yzz = 0;
                        if (ddccBjfgqcpYz.ContainsKey(varArray5[i].Trim()))
                            yzz = -9999;

                        if (bWhere)
                            sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", varArray5[i].Trim().Replace("JZ", ""), yzz));
                        else
                        {
                            if (i == 0)
                                sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", varArray5[i].Trim().Replace("JZ", ""), yzz));
                            else
                                sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", varArray5[i].Trim().Replace("JZ", ""), yzz));
                        }
                        bWhere = true;
                    }
                }
                if (!sTJYSList8.Trim().Equals(""))
                {
                    for (int i = 0; i < varArray8.Length; i++)
                    {
                        int yzz = 0;
                        if (ddccBjfgqcpYz.ContainsKey(varArray8[i].Trim()))
                            yzz = -9999;

                        if (bWhere)
                            sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", varArray8[i].Trim().Replace("JZ", ""), yzz));
                        else
                        {
                            if (i == 0)
                                sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", varArray8[i].Trim().Replace("JZ", ""), yzz));
                            else
                                sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", varArray8[i].Trim().Replace("JZ", ""), yzz));
                        }
                        bWhere = true;
                    }
                }
                if (!sTJYSList9.Trim().Equals(""))
                {
                    for (int i = 0; i < varArray9.Length; i++)
                    {
                        int yzz = 0;
                        if (ddccBjfgqcpYz.ContainsKey(varArray9[i].Trim()))
                            yzz = -9999;

                        if (bWhere)
                            sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", varArray9[i].Trim().Replace("JZ", ""), yzz));
                        else
                        {
                            if (i == 0)
                                sql.Add(string.Format("XLXSJGBYZZ0_YZZ{0}={1}", varArray9[i].Trim().Replace("JZ", ""), yzz));
                            else
                                sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}={1}", varArray9[i].Trim().Replace("JZ", ""), yzz));
                        }
                        bWhere = true;
                    }
                }

                // The reset is limited by JGBID and maxXH in the same way as the fills that
                // follow.
                sql.Add(" where XLXSJGBYZZ0_JGBID=:pJGBID ");
                if (maxXH != 0) //增量
                {
                    sql.Add(" and XLXSJGBYZZ0_XH > :pmaxXH ");
                    sql.ParamByName("pmaxXH").Value = maxXH;
                }
                // With a material filter, a line is reset only if its XLXSCLQD row, joined on the
                // four line keys, carries the given JGCZBID and JGCZBBBID. Lines outside the
                // filter keep their values.
                if (!sJGCZBID.Trim().Equals(""))
                {
                    sql.Add(" and exists(select 1 from XLXSJGBMX");                    
                    sql.Add("             left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                    sql.Add("            where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XH=XLXSJGBYZZ0_XH ");
                    sql.Add("              and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                    sql.Add("            )");
                    sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                    sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                }
                sql.ParamByName("pJGBID").Value = sJGBID;
                Mac.MacLog.TraceFormat($"AddXLXSJGBYZZ0-清空TJYS<>' '的调价因子值-begin");
                dberp.ExecSQL(sql);
                Mac.MacLog.TraceFormat($"AddXLXSJGBYZZ0-清空TJYS<>' '的调价因子值-end");
            }

            // A single new staging ID serves every fill below. Each fill inserts rows under this
            // ID, merges them and deletes them before the next fill. Without the delete, the rows
            // of one factor would be merged into the next factor's column.
            int idsId = CMISproDataBase.NewID("DBERP", "V_XLXSBJTJ");
            // The server time is read once and stamped on all staging rows as TIMESTAMP. WHSJ
            // instead takes the local DateTime.Now at each insert.
            DateTime ts=MISproUtils.GetServerTime();
            // List 1 takes values from XLXSJGBYZZ1 rows keyed by model, spec, standard and voltage
            // ID, in two passes. The first pass uses rows whose XLBZID is blank, and the second
            // pass uses rows whose XLBZID matches the line exactly.
            if (!sTJYSList1.Trim().Equals("")) {
                string[] aryTable = sTJYSList1.Split(',');
                for (int i = 0; i < aryTable.Length; i++)
                {
                    if (!aryTable[i].Trim().Equals(""))
                    {
                        // The factor definition provides XLXSTZYZ_JGBID, which is the table the
                        // values are read from, and the JJFS flag that queues the factor for the
                        // rescale.
                        AdjustFactorInfo mcbtData = XLBJDUtils.GetYZXXByYZID(aryTable[i].Trim());
                        if (mcbtData.XLXSTZYZ_JJFS == "JJ")
                            interestsList += aryTable[i].Trim() + ",";

                        sql.Clear();
                        // Stages one row per matching line: the shared ID, the line keys, the
                        // factor value and the audit columns. The alias YZZnn has no effect on the
                        // insert, which fills V_XLXSBJTJ_YZZ by position.
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add($",XLXSJGBYZZ1_YZZ as YZZ{aryTable[i].Trim().Replace("JZ", "")},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ");
                        sql.Add("  from XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add("  left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sql.Add("  ,XLXSJGBYZZ1 ");
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID ");                        
                        if (maxXH != 0) //增量
                        {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }
                        // pTJJGBID is the factor's own source JGBID, not sJGBID. A blank
                        // XLXSJGBYZZ1_XLBZID makes this pass the generic one, which applies
                        // whatever standard the line has.
                        sql.Add("  and XLXSJGBYZZ1_JGBID=:pTJJGBID and XLXSJGBYZZ1_YZID=:pYZID ");
                        sql.Add("  and XLXSJGBYZZ1_XLXHID=XLXSJGBMX_XLXHID and XLXSJGBYZZ1_XLGGID=XLXSJGBMX_XLGGID and XLXSJGBYZZ1_XLBZID=' ' and XLXSJGBYZZ1_DYDJID=XLXSJGBMX_DYDJID ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sql.ParamByName("pTJJGBID").Value = mcbtData.XLXSTZYZ_JGBID.Trim();
                        sql.ParamByName("pYZID").Value = aryTable[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pTIMESTAMP").Value = ts;
                        sql.ParamByName("pWHR").Value = session.UserName;
                        sql.ParamByName("pWHRID").Value = session.UserName;
                        sql.ParamByName("pWHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sql);

                        // Copies each staged value into the factor's column of the line with the
                        // same JGBID and XH. The staging ID in the ON clause keeps out rows with
                        // any other ID.
                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add($"XLXSJGBYZZ0_YZZ{aryTable[i].Trim().Replace("JZ", "")}=V_XLXSBJTJ_YZZ ");
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        // Empties the staging ID so that the next pass starts with no rows. Every
                        // insert/merge pair below is followed by the same delete.
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = idsId;
                        dberp.ExecSQL(sql);


                        // The specific pass: XLXSJGBYZZ1_XLBZID must equal the line's XLBZID. It
                        // runs after the generic pass, so it wins. Example: generic value 2 and
                        // specific value 5 leave 5, and a line with only a generic row keeps 2.
                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add($",XLXSJGBYZZ1_YZZ as YZZ{aryTable[i].Trim().Replace("JZ", "")},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ");
                        sql.Add("  from XLXSJGBMX,XLXSJGBYZZ1 ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add("  left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBYZZ1_XLXHID and XLXSCLQD_XLGGID=XLXSJGBYZZ1_XLGGID and XLXSCLQD_XLBZID=XLXSJGBYZZ1_XLBZID and XLXSCLQD_DYDJID=XLXSJGBYZZ1_DYDJID ");
                        }
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID ");                        
                        if (maxXH != 0) //增量
                        {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }
                        sql.Add("  and XLXSJGBYZZ1_JGBID=:pTJJGBID and XLXSJGBYZZ1_YZID=:pYZID ");
                        sql.Add("  and XLXSJGBYZZ1_XLXHID=XLXSJGBMX_XLXHID and XLXSJGBYZZ1_XLGGID=XLXSJGBMX_XLGGID and XLXSJGBYZZ1_XLBZID=XLXSJGBMX_XLBZID and XLXSJGBYZZ1_DYDJID=XLXSJGBMX_DYDJID ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sql.ParamByName("pTJJGBID").Value = mcbtData.XLXSTZYZ_JGBID.Trim();
                        sql.ParamByName("pYZID").Value = aryTable[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pTIMESTAMP").Value = ts;
                        sql.ParamByName("pWHR").Value = session.UserName;
                        sql.ParamByName("pWHRID").Value = session.UserName;
                        sql.ParamByName("pWHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add($"XLXSJGBYZZ0_YZZ{aryTable[i].Trim().Replace("JZ", "")}=V_XLXSBJTJ_YZZ ");
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = idsId;
                        dberp.ExecSQL(sql);
                    }
                }
            }   

            // List 3 reads XLXSJGBYZZ3 through XLXSTZYZ with TJYS '3' for one sales region. It
            // runs four passes that are more and more specific, each overwriting the previous one
            // where it matches.
            if (!sTJYSList3.Trim().Equals(""))
            {               
                string[] aryTable = sTJYSList3.Split(',');

                sql.Clear();
                // Requires an XLXSJGB row for sMXBH and sJGBID; with no row, indexing Rows[0]
                // throws. Only the first comma-separated region ID is used. For example, "R01,
                // R02" gives "R01".
                sql.Add("select XLXSJGB_XSQYIDS from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
                sql.ParamByName("pMXBH").Value = sMXBH;
                sql.ParamByName("pJGBID").Value = sJGBID;
                DataSet ds = dberp.OpenDataSet(sql);
                string strxsqyIDs = ds.Tables[0].Rows[0][0].ToString().Trim();
                strxsqyIDs = strxsqyIDs.Split(',')[0].Trim();
                               
                for (int i = 0; i < aryTable.Length; i++)
                {
                    if (!aryTable[i].Trim().Equals(""))
                    {
                        AdjustFactorInfo mcbtData = XLBJDUtils.GetYZXXByYZID(aryTable[i].Trim());
                        if (mcbtData.XLXSTZYZ_JJFS == "JJ")
                            interestsList += aryTable[i].Trim() + ",";

                        // Pass one: region rows with a blank model and ZXJM 0, matched to the line
                        // through the model's DTCLID.
                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH ");
                        sql.Add($",isnull(YZZ,0) as YZZ{aryTable[i].Trim().Replace("JZ", "")},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ");
                        sql.Add(" from XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sql.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("left join ");
                        sql.Add("( ");
                        sql.Add(" select XLXSJGBYZZ3_XSQYID as XSQYID,XLXSJGBYZZ3_DTCLID as DTCLID,XLXSJGBYZZ3_YZID as YZID,XLXSJGBYZZ3_YZZ as YZZ");
                        sql.Add(" from XLXSJGBYZZ3,XLXSTZYZ");
                        sql.Add(" where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='3' and XLXSJGBYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ3_YZID=XLXSTZYZ_YZID");
                        sql.Add(" and XLXSJGBYZZ3_XLXHID=' '");
                        sql.Add(" and XLXSJGBYZZ3_ZXJM=0");                       
                        sql.Add(" and XLXSJGBYZZ3_XSQYID=:pXSQYID");
                        sql.Add(" and XLXSJGBYZZ3_YZID=:pYZID");
                        sql.Add(" ) a on a.DTCLID=XLXHB_DTCLID");
                        // Because of the left join, a line with no matching region row has a null
                        // YZID. Such lines are dropped here, so they are not staged and keep the
                        // value set by the reset or by an earlier pass.
                        sql.Add("where XLXSJGBMX_JGBID=:pJGBID and isnull(YZID,' ')<>' '  ");
                        if (maxXH != 0) //增量
                        {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sql.ParamByName("pXSQYID").Value = strxsqyIDs;
                        sql.ParamByName("pYZID").Value = aryTable[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pTIMESTAMP").Value = ts;
                        sql.ParamByName("pWHR").Value = session.UserName;
                        sql.ParamByName("pWHRID").Value = session.UserName;
                        sql.ParamByName("pWHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add($"XLXSJGBYZZ0_YZZ{aryTable[i].Trim().Replace("JZ", "")}=V_XLXSBJTJ_YZZ");
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = idsId;
                        dberp.ExecSQL(sql);

                        // Pass two: rows with a blank model and a nonzero ZXJM. The spec is taken
                        // from XLXSBJXLGGTHB's replacement spec ID and from the model's XLGGJDGZ,
                        // with '0' when that is null.
                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH ");
                        sql.Add($",isnull(YZZ,0) as YZZ{aryTable[i].Trim().Replace("JZ", "")},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ");
                        sql.Add(" from XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sql.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB11 on XLXSBJXLGGTHB_JGB11.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        sql.Add("left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB11.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sql.Add("left join ");
                        sql.Add("( ");
                        sql.Add(" select XLXSJGBYZZ3_XSQYID as XSQYID,XLXSJGBYZZ3_DTCLID as DTCLID,XLXSJGBYZZ3_ZXJM as ZXJM,XLXSJGBYZZ3_YZID as YZID,XLXSJGBYZZ3_YZZ as YZZ");
                        sql.Add(" from XLXSJGBYZZ3,XLXSTZYZ");
                        sql.Add(" where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='3' and XLXSJGBYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ3_YZID=XLXSTZYZ_YZID");
                        sql.Add(" and XLXSJGBYZZ3_XLXHID=' ' ");
                        sql.Add(" and XLXSJGBYZZ3_ZXJM<>0 ");
                        sql.Add(" and XLXSJGBYZZ3_XSQYID=:pXSQYID");
                        sql.Add(" and XLXSJGBYZZ3_YZID=:pYZID");
                        sql.Add(" ) a on a.DTCLID=XLXHB_DTCLID");
                        // Matches when the spec's DTJMZHID equals ZXJM as text or starts with it
                        // followed by a slash. For example, ZXJM 25 matches "25" and "25/10" but
                        // not "250".
                        sql.Add("         and ((convert(char,a.ZXJM)=XLGGB_DTJMZHID) or (XLGGB_DTJMZHID like (rtrim(convert(char,a.ZXJM))||'/%'))) ");
                        sql.Add("where XLXSJGBMX_JGBID=:pJGBID and isnull(YZID,' ')<>' '  ");
                        if (maxXH != 0) //增量
                        {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sql.ParamByName("pXSQYID").Value = strxsqyIDs;
                        sql.ParamByName("pYZID").Value = aryTable[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pTIMESTAMP").Value = ts;
                        sql.ParamByName("pWHR").Value = session.UserName;
                        sql.ParamByName("pWHRID").Value = session.UserName;
                        sql.ParamByName("pWHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add($"XLXSJGBYZZ0_YZZ{aryTable[i].Trim().Replace("JZ", "")}=V_XLXSBJTJ_YZZ");
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = idsId;
                        dberp.ExecSQL(sql);

                        // Pass three: rows for the line's own model with ZXJM 0, so a
                        // model-specific value overrides the blank-model values of passes one and
                        // two.
                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH ");
                        sql.Add($",isnull(YZZ,0) as YZZ{aryTable[i].Trim().Replace("JZ", "")},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ");
                        sql.Add(" from XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sql.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("left join ");
                        sql.Add("( ");
                        sql.Add(" select XLXSJGBYZZ3_XSQYID as XSQYID,XLXSJGBYZZ3_DTCLID as DTCLID,XLXSJGBYZZ3_XLXHID as XLXHID,XLXSJGBYZZ3_YZID as YZID,XLXSJGBYZZ3_YZZ as YZZ");
                        sql.Add(" from XLXSJGBYZZ3,XLXSTZYZ");
                        sql.Add(" where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='3' and XLXSJGBYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ3_YZID=XLXSTZYZ_YZID");
                        sql.Add(" and XLXSJGBYZZ3_ZXJM=0");
                        sql.Add(" and XLXSJGBYZZ3_XSQYID=:pXSQYID");
                        sql.Add(" and XLXSJGBYZZ3_YZID=:pYZID");
                        sql.Add(" ) a on a.DTCLID=XLXHB_DTCLID");
                        sql.Add("         and a.XLXHID=XLXSJGBMX_XLXHID");
                        sql.Add("where XLXSJGBMX_JGBID=:pJGBID and isnull(YZID,' ')<>' '  ");
                        if (maxXH != 0) //增量
                        {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sql.ParamByName("pXSQYID").Value = strxsqyIDs;
                        sql.ParamByName("pYZID").Value = aryTable[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pTIMESTAMP").Value = ts;
                        sql.ParamByName("pWHR").Value = session.UserName;
                        sql.ParamByName("pWHRID").Value = session.UserName;
                        sql.ParamByName("pWHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add($"XLXSJGBYZZ0_YZZ{aryTable[i].Trim().Replace("JZ", "")}=V_XLXSBJTJ_YZZ");
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = idsId;
                        dberp.ExecSQL(sql);

                        // Pass four, the most specific: the line's own model together with the
                        // ZXJM match on the spec. It runs last, so it takes precedence over passes
                        // one to three.
                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH ");
                        sql.Add($",isnull(YZZ,0) as YZZ{aryTable[i].Trim().Replace("JZ", "")},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ");
                        sql.Add(" from XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sql.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB12 on XLXSBJXLGGTHB_JGB12.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        sql.Add("left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB12.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sql.Add("left join ");
                        sql.Add("( ");
                        sql.Add(" select XLXSJGBYZZ3_XSQYID as XSQYID,XLXSJGBYZZ3_DTCLID as DTCLID,XLXSJGBYZZ3_XLXHID as XLXHID,XLXSJGBYZZ3_ZXJM as ZXJM,XLXSJGBYZZ3_YZID as YZID,XLXSJGBYZZ3_YZZ as YZZ");
                        sql.Add(" from XLXSJGBYZZ3,XLXSTZYZ");
                        sql.Add(" where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='3' and XLXSJGBYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ3_YZID=XLXSTZYZ_YZID");
                        sql.Add(" and XLXSJGBYZZ3_ZXJM<>0 ");
                        sql.Add(" and XLXSJGBYZZ3_XSQYID=:pXSQYID");
                        sql.Add(" and XLXSJGBYZZ3_YZID=:pYZID");
                        sql.Add(" ) a on a.DTCLID=XLXHB_DTCLID");
                        sql.Add("         and a.XLXHID=XLXSJGBMX_XLXHID");
                        sql.Add("         and ((convert(char,a.ZXJM)=XLGGB_DTJMZHID) or (XLGGB_DTJMZHID like (rtrim(convert(char,a.ZXJM))||'/%'))) ");
                        sql.Add("where XLXSJGBMX_JGBID=:pJGBID and isnull(YZID,' ')<>' '  ");
                        if (maxXH != 0) //增量
                        {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sql.ParamByName("pXSQYID").Value = strxsqyIDs;
                        sql.ParamByName("pYZID").Value = aryTable[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pTIMESTAMP").Value = ts;
                        sql.ParamByName("pWHR").Value = session.UserName;
                        sql.ParamByName("pWHRID").Value = session.UserName;
                        sql.ParamByName("pWHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add($"XLXSJGBYZZ0_YZZ{aryTable[i].Trim().Replace("JZ", "")}=V_XLXSBJTJ_YZZ");
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = idsId;
                        dberp.ExecSQL(sql);
                    }
                }
            }

            // List 4 reads XLXSJGBYZZ4 rows for the line's model whose size range contains the
            // spec's DTJM1. It runs four passes on voltage and XXJGID, from both blank to both
            // matched.
            if (!sTJYSList4.Trim().Equals(""))
            {               
                string[] aryTable = sTJYSList4.Split(',');
                for (int i = 0; i < aryTable.Length; i++)
                {
                    if (!aryTable[i].Trim().Equals(""))
                    {
                        AdjustFactorInfo mcbtData = XLBJDUtils.GetYZXXByYZID(aryTable[i].Trim());
                        if (mcbtData.XLXSTZYZ_JJFS == "JJ")
                            interestsList += aryTable[i].Trim() + ",";

                        // Pass one: rows where both DYDJID and XXJGID are blank.
                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add($",XLXSJGBYZZ4_YZZ as YZZ{aryTable[i].Trim().Replace("JZ", "")},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ");
                        sql.Add("  from XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sql.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB13 on XLXSBJXLGGTHB_JGB13.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        sql.Add("left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB13.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        // DTJM1 comes from XLDTJMZHB through the replacement spec. If any join
                        // misses, ISNULL turns the size into 0 for the range test.
                        sql.Add("left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        sql.Add("  left join ( ");
                        sql.Add("  select XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_YZZ ");
                        sql.Add("  from XLXSJGBYZZ4 ");
                        sql.Add("  where XLXSJGBYZZ4_JGBID=:pTJJGBID and XLXSJGBYZZ4_YZID=:pYZID  ");
                        sql.Add("  and XLXSJGBYZZ4_DYDJID=' '");
                        sql.Add("  and XLXSJGBYZZ4_XXJGID=' ' ");
                        sql.Add("  ) a ");
                        sql.Add("  on XLXSJGBYZZ4_XLXHID=XLXSJGBMX_XLXHID ");
                        // ZXJMXX is an inclusive lower bound. ZXJMSX is an inclusive upper bound,
                        // and 0 means no upper bound. Example: DTJM1 35 matches the rows (10,0)
                        // and (10,50) but not (10,25).
                        sql.Add("  and XLXSJGBYZZ4_ZXJMXX<= ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ4_ZXJMSX=0)");
                        // Lines with no matching row have a null XLXSJGBYZZ4_XLXHID, which fails
                        // this test, so they are not staged.
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBYZZ4_XLXHID<>' ' ");
                        if (maxXH != 0) //增量
                        {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sql.ParamByName("pTJJGBID").Value = mcbtData.XLXSTZYZ_JGBID.Trim();
                        sql.ParamByName("pYZID").Value = aryTable[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pTIMESTAMP").Value = ts;
                        sql.ParamByName("pWHR").Value = session.UserName;
                        sql.ParamByName("pWHRID").Value = session.UserName;
                        sql.ParamByName("pWHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add($"XLXSJGBYZZ0_YZZ{aryTable[i].Trim().Replace("JZ", "")}=V_XLXSBJTJ_YZZ");
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = idsId;
                        dberp.ExecSQL(sql);

                        // Pass two: the voltage must be blank, and XXJGID must match the spec's
                        // XLGGB_XXJGID.
                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add($",XLXSJGBYZZ4_YZZ as YZZ{aryTable[i].Trim().Replace("JZ", "")},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ");
                        sql.Add("  from XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sql.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB14 on XLXSBJXLGGTHB_JGB14.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        sql.Add("left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB14.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sql.Add("left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        sql.Add("  left join ( ");
                        sql.Add("  select XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_YZZ ");
                        sql.Add("  from XLXSJGBYZZ4 ");
                        sql.Add("  where XLXSJGBYZZ4_JGBID=:pTJJGBID and XLXSJGBYZZ4_YZID=:pYZID  ");
                        sql.Add("  and XLXSJGBYZZ4_DYDJID=' '");
                        sql.Add("  ) a ");
                        sql.Add("  on XLXSJGBYZZ4_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("  and XLXSJGBYZZ4_ZXJMXX<= ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ4_ZXJMSX=0)");
                        sql.Add("  and XLXSJGBYZZ4_XXJGID=XLGGB_XXJGID ");
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBYZZ4_XLXHID<>' ' ");
                        if (maxXH != 0) //增量
                        {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sql.ParamByName("pTJJGBID").Value = mcbtData.XLXSTZYZ_JGBID.Trim();
                        sql.ParamByName("pYZID").Value = aryTable[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pTIMESTAMP").Value = ts;
                        sql.ParamByName("pWHR").Value = session.UserName;
                        sql.ParamByName("pWHRID").Value = session.UserName;
                        sql.ParamByName("pWHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add($"XLXSJGBYZZ0_YZZ{aryTable[i].Trim().Replace("JZ", "")}=V_XLXSBJTJ_YZZ");
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = idsId;
                        dberp.ExecSQL(sql);

                        // Pass three: XXJGID must be blank, and the voltage must equal the line's
                        // DYDJID.
                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add($",XLXSJGBYZZ4_YZZ as YZZ{aryTable[i].Trim().Replace("JZ", "")},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ");
                        sql.Add("  from XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sql.Add("  left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB16 on XLXSBJXLGGTHB_JGB16.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        sql.Add("left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB16.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sql.Add("left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        sql.Add("  left join ( ");
                        sql.Add("  select XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_YZZ ");
                        sql.Add("  from XLXSJGBYZZ4 ");
                        sql.Add("  where XLXSJGBYZZ4_JGBID=:pTJJGBID and XLXSJGBYZZ4_YZID=:pYZID  ");
                        sql.Add("  and XLXSJGBYZZ4_XXJGID=' '");
                        sql.Add("  ) a ");
                        sql.Add("  on XLXSJGBYZZ4_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("  and XLXSJGBYZZ4_ZXJMXX<= ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ4_ZXJMSX=0)");
                        sql.Add("  and XLXSJGBYZZ4_DYDJID=XLXSJGBMX_DYDJID ");
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID and XLXSJGBYZZ4_XLXHID<>' ' ");
                        if (maxXH != 0) //增量
                        {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sql.ParamByName("pTJJGBID").Value = mcbtData.XLXSTZYZ_JGBID.Trim();
                        sql.ParamByName("pYZID").Value = aryTable[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pTIMESTAMP").Value = ts;
                        sql.ParamByName("pWHR").Value = session.UserName;
                        sql.ParamByName("pWHRID").Value = session.UserName;
                        sql.ParamByName("pWHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add($"XLXSJGBYZZ0_YZZ{aryTable[i].Trim().Replace("JZ", "")}=V_XLXSBJTJ_YZZ ");
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = idsId;
                        dberp.ExecSQL(sql);

                        // Pass four: both voltage and XXJGID must match. With no blank filter in
                        // the subquery, only exact pairs are joined.
                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add($",XLXSJGBYZZ4_YZZ as YZZ{aryTable[i].Trim().Replace("JZ", "")},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ");
                        sql.Add("  from XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sql.Add("     left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");                        
                        sql.Add("   left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB17 on XLXSBJXLGGTHB_JGB17.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        sql.Add("   left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB17.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sql.Add("   left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        sql.Add("  left join ( ");
                        sql.Add("  select XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_YZZ ");
                        sql.Add("  from XLXSJGBYZZ4 ");
                        sql.Add("  where XLXSJGBYZZ4_JGBID=:pTJJGBID and XLXSJGBYZZ4_YZID=:pYZID  ");                        
                        sql.Add("  ) a ");
                        sql.Add("  on XLXSJGBYZZ4_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("  and XLXSJGBYZZ4_ZXJMXX<= ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ4_ZXJMSX=0)");
                        sql.Add("  and XLXSJGBYZZ4_DYDJID=XLXSJGBMX_DYDJID ");
                        sql.Add("  and XLXSJGBYZZ4_XXJGID=XLGGB_XXJGID");
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID  and XLXSJGBYZZ4_XLXHID<>' ' ");
                        if (maxXH != 0) //增量
                        {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sql.ParamByName("pTJJGBID").Value = mcbtData.XLXSTZYZ_JGBID.Trim();
                        sql.ParamByName("pYZID").Value = aryTable[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pTIMESTAMP").Value = ts;
                        sql.ParamByName("pWHR").Value = session.UserName;
                        sql.ParamByName("pWHRID").Value = session.UserName;
                        sql.ParamByName("pWHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add($"XLXSJGBYZZ0_YZZ{aryTable[i].Trim().Replace("JZ", "")}=V_XLXSBJTJ_YZZ ");
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = idsId;
                        dberp.ExecSQL(sql);
                    }
                }
            }

            // List 5 reads XLXSJGBYZZ5 through XLXSTZYZ with TJYS '5' and needs both a size range
            // and a GGZXS range to match. The first pass takes a blank voltage and the second an
            // exact voltage.
            if (!sTJYSList5.Trim().Equals(""))
            {
                string[] aryTable = sTJYSList5.Split(',');
                for (int i = 0; i < aryTable.Length; i++)
                {
                    if (!aryTable[i].Trim().Equals(""))
                    {
                        AdjustFactorInfo mcbtData = XLBJDUtils.GetYZXXByYZID(aryTable[i].Trim());
                        if (mcbtData.XLXSTZYZ_JJFS == "JJ")
                            interestsList += aryTable[i].Trim() + ",";

                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add($",XLXSJGBYZZ5_YZZ as YZZ{aryTable[i].Trim().Replace("JZ", "")},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ");
                        sql.Add("  from XLXSTZYZ,XLXSJGBYZZ5,XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sql.Add("   left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("   left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB18 on XLXSBJXLGGTHB_JGB18.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        sql.Add("   left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB18.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sql.Add("   left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
                        if (maxXH != 0) //增量
                        {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sql.Add("  and XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=:pYZID");
                        sql.Add("  and XLXSTZYZ_TJYS='5' and XLXSJGBYZZ5_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ5_YZID=XLXSTZYZ_YZID ");
                        sql.Add("  and XLXSJGBYZZ5_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("  and XLXSJGBYZZ5_ZXJMXX<=ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ5_ZXJMSX<>0 and XLXSJGBYZZ5_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ5_ZXJMSX=0)");
                        // Uses the same bound rule as the size range, applied to XLGGB_GGZXS.
                        // Example: GGZXS 4 matches ZXSXX 3 with ZXSSX 0 or 5, but not ZXSSX 3.
                        sql.Add("  and XLXSJGBYZZ5_ZXSXX<=XLGGB_GGZXS and ((XLXSJGBYZZ5_ZXSSX<>0 and XLXSJGBYZZ5_ZXSSX>=XLGGB_GGZXS) or XLXSJGBYZZ5_ZXSSX=0)");
                        sql.Add("  and XLXSJGBYZZ5_DYDJID=' '");                       
                        sql.ParamByName("pYZID").Value = aryTable[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pTIMESTAMP").Value = ts;
                        sql.ParamByName("pWHR").Value = session.UserName;
                        sql.ParamByName("pWHRID").Value = session.UserName;
                        sql.ParamByName("pWHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add($"XLXSJGBYZZ0_YZZ{aryTable[i].Trim().Replace("JZ", "")}=V_XLXSBJTJ_YZZ ");
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = idsId;
                        dberp.ExecSQL(sql);

                        // The voltage-specific pass. Running second, it overrides the
                        // blank-voltage values for the lines it matches.
                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add($",XLXSJGBYZZ5_YZZ as YZZ{aryTable[i].Trim().Replace("JZ", "")},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ");
                        sql.Add("  from XLXSTZYZ,XLXSJGBYZZ5,XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sql.Add("left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("left join XLXSBJXLGGTHB XLXSBJXLGGTHB_JGB15 on XLXSBJXLGGTHB_JGB15.XLXSBJXLGGTHB_XLGGID=XLXSJGBMX_XLGGID ");
                        sql.Add("left join XLGGB on XLGGB_XLGGID = isnull(XLXSBJXLGGTHB_JGB15.XLXSBJXLGGTHB_XLGGIDCH,' ') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                        sql.Add("left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
                        if (maxXH != 0) //增量
                        {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sql.Add("  and XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=:pYZID");
                        sql.Add("  and XLXSTZYZ_TJYS='5' and XLXSJGBYZZ5_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ5_YZID=XLXSTZYZ_YZID ");
                        sql.Add("  and XLXSJGBYZZ5_XLXHID=XLXSJGBMX_XLXHID ");
                        sql.Add("  and XLXSJGBYZZ5_ZXJMXX<=ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ5_ZXJMSX<>0 and XLXSJGBYZZ5_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ5_ZXJMSX=0)");
                        sql.Add("  and XLXSJGBYZZ5_ZXSXX<=XLGGB_GGZXS and ((XLXSJGBYZZ5_ZXSSX<>0 and XLXSJGBYZZ5_ZXSSX>=XLGGB_GGZXS) or XLXSJGBYZZ5_ZXSSX=0)");
                        sql.Add("  and XLXSJGBYZZ5_DYDJID=XLXSJGBMX_DYDJID ");
                        sql.ParamByName("pYZID").Value = aryTable[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pTIMESTAMP").Value = ts;
                        sql.ParamByName("pWHR").Value = session.UserName;
                        sql.ParamByName("pWHRID").Value = session.UserName;
                        sql.ParamByName("pWHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add($"XLXSJGBYZZ0_YZZ{aryTable[i].Trim().Replace("JZ", "")}=V_XLXSBJTJ_YZZ ");
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = idsId;
                        dberp.ExecSQL(sql);
                    }
                }
            }

            // List 8 runs a single pass over XLXSJGBYZZ8 rows matched on all four line keys. This
            // loop looks up no factor definition and adds nothing to interestsList, because the
            // CASE below already applies the unit conversion.
            if (!sTJYSList8.Trim().Equals(""))
            {
                string[] aryTable = sTJYSList8.Split(',');
                for (int i = 0; i < aryTable.Length; i++)
                {
                    if (!aryTable[i].Trim().Equals(""))
                    {                        
                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select :pID,XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH,");
                        // Converts by the line's unit. For T the value is kept, for Kg it is
                        // divided by 1000, and for any other unit it becomes value*CLZL/1000.
                        // Example: value 2000 gives 2 for Kg, and 1000 for M with CLZL 500. A
                        // missing value or CLZL gives 0.
                        sql.Add("   case when XLXSJGBMX_JLDW in ('T', '吨') then isnull(XLXSJGBYZZ8_YZZ,0)  ");
                        sql.Add("   when XLXSJGBMX_JLDW in ('Kg', '千克','公斤') then isnull(XLXSJGBYZZ8_YZZ,0)/1000  ");
                        sql.Add($" else ISNULL(XLXSJGBYZZ8_YZZ * XLXSCLQD_CLZL/1000,0) end as YZZ{aryTable[i].Trim().Replace("JZ", "")},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ ");
                        sql.Add("  from XLXSJGBMX,XLXSTZYZ,XLXSJGBYZZ8 ");
                        // Unlike the other lists, this join to XLXSCLQD is always added, because
                        // the CASE reads XLXSCLQD_CLZL even without a material filter.
                        sql.Add("  left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBYZZ8_XLXHID and XLXSCLQD_XLGGID=XLXSJGBYZZ8_XLGGID and XLXSCLQD_XLBZID=XLXSJGBYZZ8_XLBZID and XLXSCLQD_DYDJID=XLXSJGBYZZ8_DYDJID ");
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
                        if (maxXH != 0) //增量
                        {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }
                        sql.Add("  and XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=:pYZID");
                        sql.Add("  and XLXSTZYZ_TJYS='8' and XLXSJGBYZZ8_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ8_YZID=XLXSTZYZ_YZID ");
                        sql.Add("  and XLXSJGBYZZ8_XLXHID=XLXSJGBMX_XLXHID and XLXSJGBYZZ8_XLGGID=XLXSJGBMX_XLGGID and XLXSJGBYZZ8_XLBZID=XLXSJGBMX_XLBZID and XLXSJGBYZZ8_DYDJID=XLXSJGBMX_DYDJID ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sql.ParamByName("pYZID").Value = aryTable[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pTIMESTAMP").Value = ts;
                        sql.ParamByName("pWHR").Value = session.UserName;
                        sql.ParamByName("pWHRID").Value = session.UserName;
                        sql.ParamByName("pWHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add($"XLXSJGBYZZ0_YZZ{aryTable[i].Trim().Replace("JZ", "")}=V_XLXSBJTJ_YZZ ");
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = idsId;
                        dberp.ExecSQL(sql);
                    }
                }
            }

            // List 9 reads XLXSJGBYZZ9 rows from the factor's own JGBID, matched on model, spec
            // and voltage only. It runs in two passes.
            if (!sTJYSList9.Trim().Equals(""))
            {               
                string[] aryTable = sTJYSList9.Split(',');
                for (int i = 0; i < aryTable.Length; i++)
                {
                    if (!aryTable[i].Trim().Equals(""))
                    {
                        AdjustFactorInfo mcbtData = XLBJDUtils.GetYZXXByYZID(aryTable[i].Trim());
                        if (mcbtData.XLXSTZYZ_JJFS == "JJ")
                            interestsList += aryTable[i].Trim() + ",";

                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add($",XLXSJGBYZZ9_YZZ as YZZ{aryTable[i].Trim().Replace("JZ", "")},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ");
                        sql.Add("  from XLXSJGBMX ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add("  left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                        }
                        sql.Add("  ,XLXSJGBYZZ9 ");
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID ");
                        if (maxXH != 0) //增量
                        {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }
                        sql.Add("  and XLXSJGBYZZ9_JGBID=:pTJJGBID and XLXSJGBYZZ9_YZID=:pYZID ");
                        sql.Add("  and XLXSJGBYZZ9_XLXHID=XLXSJGBMX_XLXHID and XLXSJGBYZZ9_XLGGID=XLXSJGBMX_XLGGID and XLXSJGBYZZ9_DYDJID=XLXSJGBMX_DYDJID ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sql.ParamByName("pTJJGBID").Value = mcbtData.XLXSTZYZ_JGBID.Trim();
                        sql.ParamByName("pYZID").Value = aryTable[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pTIMESTAMP").Value = ts;
                        sql.ParamByName("pWHR").Value = session.UserName;
                        sql.ParamByName("pWHRID").Value = session.UserName;
                        sql.ParamByName("pWHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add($"XLXSJGBYZZ0_YZZ{aryTable[i].Trim().Replace("JZ", "")}=V_XLXSBJTJ_YZZ ");
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = idsId;
                        dberp.ExecSQL(sql);



                        // The second pass joins XLXSCLQD through the XLXSJGBYZZ9 keys rather than
                        // the line's keys. The WHERE clause makes those keys equal, and the staged
                        // values are merged exactly as in the first pass.
                        sql.Clear();
                        sql.Add(" insert into V_XLXSBJTJ(V_XLXSBJTJ_ID,V_XLXSBJTJ_JGBID,V_XLXSBJTJ_XH,V_XLXSBJTJ_YZZ,V_XLXSBJTJ_TIMESTAMP,V_XLXSBJTJ_WHR,V_XLXSBJTJ_WHRID,V_XLXSBJTJ_WHSJ) ");
                        sql.Add("  select  :pID,  XLXSJGBMX_JGBID as JGBID,XLXSJGBMX_XH as XH");
                        sql.Add($",XLXSJGBYZZ9_YZZ as YZZ{aryTable[i].Trim().Replace("JZ", "")},:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ");
                        sql.Add("  from XLXSJGBMX,XLXSJGBYZZ9 ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add("  left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBYZZ9_XLXHID and XLXSCLQD_XLGGID=XLXSJGBYZZ9_XLGGID and XLXSCLQD_DYDJID=XLXSJGBYZZ9_DYDJID ");
                        }
                        sql.Add("  where XLXSJGBMX_JGBID=:pJGBID ");                        
                        if (maxXH != 0) //增量
                        {
                            sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                            sql.ParamByName("pmaxXH").Value = maxXH;
                        }
                        sql.Add("  and XLXSJGBYZZ9_JGBID=:pTJJGBID and XLXSJGBYZZ9_YZID=:pYZID ");
                        sql.Add("  and XLXSJGBYZZ9_XLXHID=XLXSJGBMX_XLXHID and XLXSJGBYZZ9_XLGGID=XLXSJGBMX_XLGGID  and XLXSJGBYZZ9_DYDJID=XLXSJGBMX_DYDJID ");
                        if (!sJGCZBID.Trim().Equals(""))
                        {
                            sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                            sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                        }
                        sql.ParamByName("pTJJGBID").Value = mcbtData.XLXSTZYZ_JGBID.Trim();
                        sql.ParamByName("pYZID").Value = aryTable[i].Trim();
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pTIMESTAMP").Value = ts;
                        sql.ParamByName("pWHR").Value = session.UserName;
                        sql.ParamByName("pWHRID").Value = session.UserName;
                        sql.ParamByName("pWHSJ").Value = DateTime.Now;
                        dberp.ExecSQL(sql);

                        sql.Clear();
                        sql.Add(" merge into XLXSJGBYZZ0 tar ");
                        sql.Add(" using  V_XLXSBJTJ sor ");
                        sql.Add(" on( ");
                        sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and V_XLXSBJTJ_ID=:pID and  XLXSJGBYZZ0_JGBID=V_XLXSBJTJ_JGBID   and XLXSJGBYZZ0_XH=V_XLXSBJTJ_XH ");
                        sql.Add(" ) ");
                        sql.Add(" when matched then update set  ");
                        sql.Add($"XLXSJGBYZZ0_YZZ{aryTable[i].Trim().Replace("JZ", "")}=V_XLXSBJTJ_YZZ ");
                        sql.ParamByName("pID").Value = idsId;
                        sql.ParamByName("pJGBID").Value = sJGBID;
                        dberp.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from V_XLXSBJTJ where V_XLXSBJTJ_ID=:pID ");
                        sql.ParamByName("pID").Value = idsId;
                        dberp.ExecSQL(sql);
                    }
                }
            }

            
            // Removes the trailing comma left by the appends. For example, "JZ01,JZ04," becomes
            // "JZ01,JZ04".
            interestsList = interestsList.TrimEnd(',');

            // Multiplies each queued factor column by a ratio HSBL chosen from the target unit
            // sBJU003 and the line's JLDW. The multiplication happens in place, so this merge must
            // run after every fill. The CASE branches are tried in order and the first match wins.
            if (!string.IsNullOrEmpty(interestsList))
            {
                //计量单位换算系数
                sql.Clear();                

                sql.Add("merge into XLXSJGBYZZ0 using( ");
                sql.Add("  select XLXSJGBMX_XH as XH,(");
                // Handles length-to-length pairs. Example: target KM with a line in M gives 0.001,
                // so a factor of 40 becomes 0.04. Target M with a line in Km gives 1000.
                sql.Add("        case when :pBJU003 in ('KM', '千米') and XLXSJGBMX_JLDW in ('M', '米') then 0.001");
                sql.Add("             when :pBJU003 in ('M', '米') and XLXSJGBMX_JLDW in ('Km', '千米') then 1000.0");
                sql.Add("             when :pBJU003 in ('M', '米') and XLXSJGBMX_JLDW in ('M', '米')    then 1.0");
                sql.Add("             when :pBJU003 in ('KM', '千米') and XLXSJGBMX_JLDW in ('Km', '千米') then 1.0");
                // Collects the placeholders of the additional units, for example
                // "(:pJLDW0,:pJLDW1)", to use in the same-group test below.
                string unitList = "(";
                int unitNo = 0;
                // Each additional unit key carries a count of metres. Example: key X with value
                // 100 gives 0.1 for target KM, 100 for target M, 10 for target X over a Km line,
                // and 0.01 for target X over an M line.
                foreach (string dicKey in dicJLDWTD.Keys)
                {
                    string unitParam = "pJLDW" + unitNo++;
                    sql.Add(" when :pBJU003 in ('KM', '千米') and XLXSJGBMX_JLDW=:" + unitParam + " then 0.001*" + dicJLDWTD[dicKey] + " ");
                    sql.Add(" when :pBJU003 in ('M', '米') and XLXSJGBMX_JLDW=:" + unitParam + " then " + dicJLDWTD[dicKey] + " ");
                    sql.Add(" when :pBJU003 = :" + unitParam + " and XLXSJGBMX_JLDW in ('Km', '千米') then 1000.0/" + dicJLDWTD[dicKey] + " ");
                    sql.Add(" when :pBJU003 = :" + unitParam + " and XLXSJGBMX_JLDW in ('M', '米') then 1.0/" + dicJLDWTD[dicKey] + " ");
                    // The unit names are bound as parameters pJLDW0, pJLDW1 and so on. Every later
                    // loop restarts unitNo at 0 and walks the same dictionary, so each name is
                    // bound again to the key at that position.
                    sql.ParamByName(unitParam).Value = dicKey;
                    unitList = unitList + ":" + unitParam + ",";
                }
                unitList = unitList.TrimEnd(',');
                unitList += ")";
                // Two different additional units give 1.0, because any pair of them reaches this
                // branch.
                sql.Add("             when :pBJU003 in " + unitList + " and XLXSJGBMX_JLDW in " + unitList + " then 1.0");
                // Handles weight-to-weight pairs. Example: target T with a line in Kg gives 0.001,
                // and target KG with a line in T gives 1000.
                sql.Add("             when :pBJU003 in ('T', '吨') and XLXSJGBMX_JLDW in ('Kg', '千克', '公斤') then 0.001");
                sql.Add("             when :pBJU003 in ('KG', '千克', '公斤') and XLXSJGBMX_JLDW in ('T', '吨') then 1000.0");
                sql.Add("             when :pBJU003 in ('KG', '千克', '公斤') and XLXSJGBMX_JLDW in ('Kg', '千克', '公斤') then 1.0");
                sql.Add("             when :pBJU003 in ('T', '吨') and XLXSJGBMX_JLDW in ('T', '吨') then 1.0");

                // Length-to-weight ratios are added only when the target is a kilometre or a metre
                // unit, and they use the line's CLZL. The numbers in the two branches differ for
                // the same pair of units.
                if (sBJU003.ToUpper().Equals("KM") || sBJU003.ToUpper().Equals("千米"))
                {
                    // Under the KM branch: target KM over a Kg line gives 1/CLZL. With CLZL 800, a
                    // factor of 1600 becomes 2.
                    sql.Add("         when :pBJU003 in ('KM', '千米') and XLXSJGBMX_JLDW in ('Kg', '千克', '公斤') then (case when XLXSCLQD_CLZL = 0 then 0 else 1.0/XLXSCLQD_CLZL end)");
                    sql.Add("         when :pBJU003 in ('M', '米') and XLXSJGBMX_JLDW in ('Kg', '千克', '公斤') then (case when XLXSCLQD_CLZL = 0 then 0 else (1.0/XLXSCLQD_CLZL)*1000.0 end)");
                    sql.Add("         when :pBJU003 in ('KG', '千克', '公斤') and XLXSJGBMX_JLDW in ('Km', '千米') then XLXSCLQD_CLZL");
                    sql.Add("         when :pBJU003 in ('KM', '千米') and XLXSJGBMX_JLDW in ('T', '吨') then (case when XLXSCLQD_CLZL = 0 then 0 else (1.0/XLXSCLQD_CLZL)*1000.0 end)");
                    sql.Add("         when :pBJU003 in ('M', '米') and XLXSJGBMX_JLDW in ('T', '吨') then (case when XLXSCLQD_CLZL = 0 then 0 else (1.0/XLXSCLQD_CLZL)* 1000.0*1000.0 end)");
                    sql.Add("         when :pBJU003 in ('KG', '千克', '公斤') and XLXSJGBMX_JLDW in ('Km', '千米') then XLXSCLQD_CLZL");//单位为KM
                    sql.Add("         when :pBJU003 in ('T', '吨') and XLXSJGBMX_JLDW in ('Km', '千米') then XLXSCLQD_CLZL/1000.0");//单位为KM
                    sql.Add("         when :pBJU003 in ('KG', '千克', '公斤') and XLXSJGBMX_JLDW in ('M', '米') then XLXSCLQD_CLZL/1000.0");//单位为M
                    sql.Add("         when :pBJU003 in ('T', '吨') and XLXSJGBMX_JLDW in ('M', '米') then XLXSCLQD_CLZL/1000.0/1000.0");//单位为M
                    unitNo = 0;
                    // These are the additional units crossed with weights under the KM branch.
                    // Example: key X with value 100 and CLZL 800 gives 100*800/1000=80 for target
                    // KG.
                    foreach (string dicKey in dicJLDWTD.Keys)
                    {
                        string unitParam = "pJLDW" + unitNo++;
                        sql.Add(" when :pBJU003 in ('KG', '千克', '公斤') and XLXSJGBMX_JLDW=:" + unitParam + " then " + dicJLDWTD[dicKey] + "*XLXSCLQD_CLZL/1000.0 ");
                        sql.Add(" when :pBJU003 in ('T', '吨') and XLXSJGBMX_JLDW=:" + unitParam + " then " + dicJLDWTD[dicKey] + "*XLXSCLQD_CLZL/1000.0/1000.0 ");
                        sql.Add(" when :pBJU003 = :" + unitParam + " and XLXSJGBMX_JLDW in ('KG', '千克', '公斤') then 1000.0/XLXSCLQD_CLZL/" + dicJLDWTD[dicKey] + " ");
                        sql.Add(" when :pBJU003 = :" + unitParam + " and XLXSJGBMX_JLDW in ('T', '吨') then 1000.0*1000.0/XLXSCLQD_CLZL/" + dicJLDWTD[dicKey] + " ");
                        sql.ParamByName(unitParam).Value = dicKey;
                    }
                }
                else if (sBJU003.ToUpper().Equals("米") || sBJU003.ToUpper().Equals("M"))
                {
                    // Under the M branch: target KG over an M line gives CLZL, and target T over
                    // an M line gives CLZL/1000. With CLZL 800 these are 800 and 0.8.
                    sql.Add("         when :pBJU003 in ('KM', '千米') and XLXSJGBMX_JLDW in ('Kg', '千克', '公斤') then (case when XLXSCLQD_CLZL = 0 then 0 else (1.0/XLXSCLQD_CLZL)*(1/1000.0) end)");
                    sql.Add("         when :pBJU003 in ('M', '米') and XLXSJGBMX_JLDW in ('Kg', '千克', '公斤') then (case when XLXSCLQD_CLZL = 0 then 0 else 1.0/XLXSCLQD_CLZL end)");
                    sql.Add("         when :pBJU003 in ('KG', '千克', '公斤') and XLXSJGBMX_JLDW in ('Km', '千米') then XLXSCLQD_CLZL*1000.0");
                    sql.Add("         when :pBJU003 in ('KM', '千米') and XLXSJGBMX_JLDW in ('T', '吨') then (case when XLXSCLQD_CLZL = 0 then 0 else (1.0/XLXSCLQD_CLZL) end)");
                    sql.Add("         when :pBJU003 in ('M', '米') and XLXSJGBMX_JLDW in ('T', '吨') then (case when XLXSCLQD_CLZL = 0 then 0 else (1.0/XLXSCLQD_CLZL)*1000.0 end)");
                    sql.Add("         when :pBJU003 in ('KG', '千克', '公斤') and XLXSJGBMX_JLDW in ('Km', '千米') then XLXSCLQD_CLZL*1000.0");//单位为KM
                    sql.Add("         when :pBJU003 in ('T', '吨') and XLXSJGBMX_JLDW in ('Km', '千米') then XLXSCLQD_CLZL");//单位为KM
                    sql.Add("         when :pBJU003 in ('KG', '千克', '公斤') and XLXSJGBMX_JLDW in ('M', '米') then XLXSCLQD_CLZL");//单位为M
                    sql.Add("         when :pBJU003 in ('T', '吨') and XLXSJGBMX_JLDW in ('M', '米') then XLXSCLQD_CLZL/1000.0");//单位为M
                    unitNo = 0;
                    // The additional units cross with weights without the /1000 used in the KM
                    // branch. Example: key X with value 100 and CLZL 800 gives 80000 for target
                    // KG.
                    foreach (string dicKey in dicJLDWTD.Keys)
                    {
                        string unitParam = "pJLDW" + unitNo++;
                        sql.Add(" when :pBJU003 in ('KG', '千克', '公斤') and XLXSJGBMX_JLDW=:" + unitParam + " then " + dicJLDWTD[dicKey] + "*XLXSCLQD_CLZL ");
                        sql.Add(" when :pBJU003 in ('T', '吨') and XLXSJGBMX_JLDW=:" + unitParam + " then " + dicJLDWTD[dicKey] + "*XLXSCLQD_CLZL/1000.0 ");
                        sql.Add(" when :pBJU003 = :" + unitParam + " and XLXSJGBMX_JLDW in ('KG', '千克', '公斤') then 1/XLXSCLQD_CLZL/" + dicJLDWTD[dicKey] + " ");
                        sql.Add(" when :pBJU003 = :" + unitParam + " and XLXSJGBMX_JLDW in ('T', '吨') then 1000.0/XLXSCLQD_CLZL/" + dicJLDWTD[dicKey] + " ");
                        sql.ParamByName(unitParam).Value = dicKey;
                    }
                }

                // Catches a target equal to the upper-cased line unit when neither is a standard
                // unit. The loop below excludes every additional unit by adding an inequality for
                // each bound key.
                sql.Add("             when :pBJU003=upper(XLXSJGBMX_JLDW) and :pBJU003 not in ('M','KM','米','千米','KG','T','千克','公斤','吨') ");
                sql.Add("                  and XLXSJGBMX_JLDW not in ('M','Km','米','千米','Kg','T','千克','公斤','吨') ");
                // The names are rebound here because this loop runs whichever branch was taken
                // above.
                unitNo = 0;
                foreach (string dicKey in dicJLDWTD.Keys)
                {
                    string unitParam = "pJLDW" + unitNo++;
                    sql.Add("and XLXSJGBMX_JLDW<>:" + unitParam + " ");
                    sql.ParamByName(unitParam).Value = dicKey;
                }
                // Any pair of units that matches no branch gets 1.0, so its values are left
                // unchanged.
                sql.Add("             then 1.0 else 1.0");
                sql.Add("         end ");                
                sql.Add("        ) as HSBL  ");
                sql.Add("        from XLXSJGBMX  ");
                // The left join only picks up the XLXSCLQD row whose WPID is 'ZZZZ' for the line's
                // four keys. That row supplies CLZL.
                sql.Add("        left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID and XLXSCLQD_WPID='ZZZZ'    ");
                // Lines with no such row, or with CLZL 0, produce no source row. Their factor
                // columns are not scaled, even for pure length or weight ratios.
                sql.Add("where XLXSJGBMX_JGBID=:pJGBID and isnull(XLXSCLQD_CLZL,0)<>0  ");
                if (maxXH != 0) //增量
                {
                    sql.Add(" and XLXSJGBMX_XH > :pmaxXH ");
                    sql.ParamByName("pmaxXH").Value = maxXH;
                }
                if (!sJGCZBID.Trim().Equals(""))
                {
                    sql.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                    sql.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                    sql.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                }
                sql.Add(" ) sor ");
                sql.Add(" on( ");
                // Matched on JGBID and XH. The maxXH test is repeated on the target side.
                sql.Add("  XLXSJGBYZZ0_JGBID=:pJGBID and XLXSJGBYZZ0_XH=XH   ");
                if (maxXH != 0) //增量
                {
                    sql.Add(" and XLXSJGBYZZ0_XH > :pmaxXH ");
                    sql.ParamByName("pmaxXH").Value = maxXH;
                }
                sql.Add(" ) ");
                sql.Add(" when matched then update set  ");

                // Values are multiplied in place, so each column must hold an unscaled value when
                // this runs. For lists 1-9, the reset and the fills above write fresh values on
                // every call, using the same maxXH and material filters as this merge. Base-factor
                // columns (sTJYSList_) are rewritten for the selected lines before they are
                // queued.
                string[] aryTable = interestsList.Split(',');
                // Emits one multiplication per queued ID, joined by commas. For "JZ01,JZ04" it
                // gives
                // XLXSJGBYZZ0_YZZ01=XLXSJGBYZZ0_YZZ01*HSBL,XLXSJGBYZZ0_YZZ04=XLXSJGBYZZ0_YZZ04*HSBL.
                for (int i = 0; i < aryTable.Length; i++)
                {
                    if (i == 0)
                        sql.Add(string.Format(" XLXSJGBYZZ0_YZZ{0}=XLXSJGBYZZ0_YZZ{0}*HSBL", aryTable[i].Trim().Replace("JZ","")));
                    else
                        sql.Add(string.Format(",XLXSJGBYZZ0_YZZ{0}=XLXSJGBYZZ0_YZZ{0}*HSBL", aryTable[i].Trim().Replace("JZ", "")));
                }
                sql.ParamByName("pJGBID").Value = sJGBID;
                sql.ParamByName("pBJU003").Value = sBJU003;
                // The target unit is bound once here for every :pBJU003 placeholder in the CASE.
                dberp.ExecSQL(sql);
            }
        }      
    }
}
