/*
 * Rebuilds the per-line factor values of one quote in XLXSBJDJJYZ from the quote lines that
 * V_XSBJJSJGB lists for a given result ID. The single method first deletes the quote's existing
 * factor rows. It then either copies all ten values from one fixed price table, or creates rows
 * (with summed base values or keys only) and fills single columns with merge statements, one
 * statistic method after another. Non-standard factors are stamped with -9999 before the merges
 * run, so a merge overwrites that marker wherever a price row matches. Lines flagged as purchased
 * products or processing fees get key-only rows at the end, and every statement reuses the
 * caller's SqlBuilder, clearing it first.
 */
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using System.Collections.Generic;
using System.Data;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDCalcUtils
    {
        /// <summary>
        /// Statements run in a fixed order: delete, row creation, -9999 marking, merges for
        /// statistic methods 1, 3, 4, 5 and 8, then rows for flagged lines. The merges only update
        /// existing rows, so the rows must be created before them. Each list is a comma-separated
        /// set of factor IDs, and a factor's column is found by removing "JZ" from its ID, so
        /// "JZ07" writes XLXSBJDJJYZ_YZZ07. VnewID selects the line set in V_XSBJJSJGB and sBJDID
        /// the quote. The string lists are local copies, so clearing them later does not reach the
        /// caller.
        /// </summary>
        public static void AddXLXSBJDJJYZ(TDatabase dberp, SqlBuilder SQL, int VnewID, string sBJDID, string sMXBH,
            string sJGBID, string sJGBIDS, string sTJYSList_, string sTJYSList1, string sTJYSList3, string sTJYSList4, string sTJYSList5, string sTJYSList8)
        {
            #region 先删除已有因子值
            // Removes the rows of every line in the selected set, flagged or not. The final insert
            // re-creates the flagged lines and the branch below re-creates the others. The exists
            // clause pairs factor rows with lines by XH = BJDXH, so rows of this quote whose line
            // is not in the set stay.
            SQL.Clear(); SQL.Add("delete from XLXSBJDJJYZ where XLXSBJDJJYZ_BJDID=:pBJDID ");
            SQL.Add(" and exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_BJDXH=XLXSBJDJJYZ_XH)");
            SQL.ParamByName("pID").Value = VnewID; SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            #endregion

            #region 根据适用价格表或统计方式，重新统计因子值
            // A non-empty sJGBIDS selects the fixed-table path: lines whose applicable table ID
            // equals sJGBIDS get all ten values from XLXSJGBYZZ0. Lines with any other applicable
            // table ID get no row in this branch.
            if (!sJGBIDS.Equals(""))
            {
                SQL.Clear(); SQL.Add("insert into XLXSBJDJJYZ(XLXSBJDJJYZ_BJDID, XLXSBJDJJYZ_XH, XLXSBJDJJYZ_YZZ01,XLXSBJDJJYZ_YZZ02,XLXSBJDJJYZ_YZZ03,XLXSBJDJJYZ_YZZ04,XLXSBJDJJYZ_YZZ05,XLXSBJDJJYZ_YZZ06,XLXSBJDJJYZ_YZZ07,XLXSBJDJJYZ_YZZ08,XLXSBJDJJYZ_YZZ09,XLXSBJDJJYZ_YZZ10,XLXSBJDJJYZ_YSJDZ) ");
                // isnull turns a missing XLXSJGBYZZ0 row from the left join into 0 for each of the
                // ten values, so a line without a match still gets a row of zeros. The eleventh
                // value is copied from the view's JGBYSJDZ column as it is.
                SQL.Add("select V_XSBJJSJGB_BJDID,V_XSBJJSJGB_BJDXH,isnull(XLXSJGBYZZ0_YZZ01,0),isnull(XLXSJGBYZZ0_YZZ02,0),isnull(XLXSJGBYZZ0_YZZ03,0),isnull(XLXSJGBYZZ0_YZZ04,0),isnull(XLXSJGBYZZ0_YZZ05,0),isnull(XLXSJGBYZZ0_YZZ06,0),isnull(XLXSJGBYZZ0_YZZ07,0),isnull(XLXSJGBYZZ0_YZZ08,0),isnull(XLXSJGBYZZ0_YZZ09,0),isnull(XLXSJGBYZZ0_YZZ10,0),V_XSBJJSJGB_JGBYSJDZ ");
                SQL.Add("  from V_XSBJJSJGB");
                // The value row is looked up in table sJGBID by the line's applicable-table row
                // number (SYJGBXH), while the lines themselves are chosen by the applicable table
                // ID sJGBIDS.
                SQL.Add("  left join XLXSJGBYZZ0 on XLXSJGBYZZ0_JGBID=:pJGBID3 and XLXSJGBYZZ0_XH=V_XSBJJSJGB_SYJGBXH");
                SQL.Add(" where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_SYJGBID=:pJGBID1");
                // Flagged lines are skipped here and only get their rows from the final insert.
                SQL.Add("   and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                SQL.ParamByName("pID").Value = VnewID; SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pJGBID3").Value = sJGBID;
                SQL.ParamByName("pJGBID1").Value = sJGBIDS;
                dberp.ExecSQL(SQL);

                // Clearing the lists makes each statistic section below skip, because each one
                // starts with a blank-list test.
                sTJYSList_ = "";
                sTJYSList1 = "";
                sTJYSList3 = "";
                sTJYSList4 = "";
                sTJYSList5 = "";
                sTJYSList8 = "";
            }
            else
            {
                #region 统计基准材料费
                // Without a fixed table, sTJYSList_ names base factors whose values come from
                // XLXSJGBYZZ rows with a blank statistic method. When the list is blank, only key
                // rows are created and every value is left to the merges.
                if (!sTJYSList_.Trim().Equals(""))
                {
                    // Each entry becomes one insert column and one select expression in the same
                    // order. For "JZ01,JZ03" the insert lists XLXSBJDJJYZ_YZZ01 and
                    // XLXSBJDJJYZ_YZZ03.
                    string[] arrYZID = sTJYSList_.Split(',');
                    SQL.Clear(); SQL.Add("insert into XLXSBJDJJYZ(XLXSBJDJJYZ_BJDID,XLXSBJDJJYZ_XH");
                    for (int ii = 0; ii < arrYZID.Length; ii++)
                    {
                        SQL.Add(string.Format(",XLXSBJDJJYZ_YZZ{0}", arrYZID[ii].Trim().Replace("JZ", "")));
                    }
                    SQL.Add(") ");
                    // The quote ID and row number come first, lining up with the two key columns
                    // at the head of the insert list.
                    SQL.Add("select V_XSBJJSJGB_BJDID,V_XSBJJSJGB_BJDXH"); 
                    for (int ii = 0; ii < arrYZID.Length; ii++)
                    { 
                            // Pivots factor rows into columns: each sum keeps only the rows whose
                            // YZID equals that factor. With rows JZ01=2.5 and JZ03=4, the line
                            // gets YZZ01=2.5 and YZZ03=4. A factor with no row of its own sums to
                            // 0 as long as another listed factor has rows.
                            SQL.Add(string.Format(",sum(CASE XLXSTZYZ_YZID WHEN '{0}' THEN XLXSJGBYZZ_YZZ ELSE 0 END) as YZZ{1}", arrYZID[ii].Trim(), arrYZID[ii].Trim().Replace("JZ", "")));
                         
                    }
                    // These tables are cross-joined with the quote lines, and only the factor
                    // tables are linked to each other. Every line therefore gets the same sums. If
                    // no factor row matches, the insert after this one adds rows with only the key
                    // columns, so the later merges (update only) still find every line.
                    SQL.Add(" from V_XSBJJSJGB,XLXSTZYZ,XLXSJGBYZZ ");
                    SQL.Add("where V_XSBJJSJGB_ID=:pID ");
                    SQL.Add("  and V_XSBJJSJGB_BJDID=:pBJDID");
                    SQL.Add("  and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                    // XLXSTZYZ rows of model JZJ define the factors, and GetWhereEqual builds the
                    // factor-ID condition from the whole list. The price table of each value row
                    // comes from its factor definition, not from sJGBID.
                    SQL.Add("and XLXSTZYZ_MXBH='JZJ' and " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", sTJYSList_.Trim()));
                    SQL.Add("and XLXSTZYZ_TJYS=' ' and XLXSJGBYZZ_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ_YZID=XLXSTZYZ_YZID ");
                    // Grouping by quote and row number yields one row per line, so XLXSBJDJJYZ
                    // holds a single row for each quote row number.
                    SQL.Add("  group by V_XSBJJSJGB_BJDID,V_XSBJJSJGB_BJDXH");
                    SQL.ParamByName("pID").Value = VnewID; SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);

                    SQL.Clear(); SQL.Add("insert into XLXSBJDJJYZ(XLXSBJDJJYZ_BJDID,XLXSBJDJJYZ_XH) ");
                    SQL.Add("select V_XSBJJSJGB_BJDID,V_XSBJJSJGB_BJDXH");
                    SQL.Add(" from V_XSBJJSJGB ");
                    SQL.Add("where V_XSBJJSJGB_ID=:pID ");
                    SQL.Add("  and V_XSBJJSJGB_BJDID=:pBJDID");
                    SQL.Add("  and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                    SQL.Add("  and not exists(select 1 from XLXSBJDJJYZ where XLXSBJDJJYZ_BJDID=V_XSBJJSJGB_BJDID and XLXSBJDJJYZ_XH=V_XSBJJSJGB_BJDXH)");
                    SQL.ParamByName("pID").Value = VnewID; SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);
                }
                else
                {
                    // With no base factors, every unflagged line gets a key-only row, so each
                    // merge below has a target.
                    SQL.Clear(); SQL.Add("insert into XLXSBJDJJYZ(XLXSBJDJJYZ_BJDID,XLXSBJDJJYZ_XH) ");
                    SQL.Add("select V_XSBJJSJGB_BJDID,V_XSBJJSJGB_BJDXH");
                    SQL.Add(" from V_XSBJJSJGB ");
                    SQL.Add("where V_XSBJJSJGB_ID=:pID ");
                    SQL.Add("  and V_XSBJJSJGB_BJDID=:pBJDID");
                    SQL.Add("  and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                    SQL.ParamByName("pID").Value = VnewID; SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);

                }
                #endregion
            }

                #region 非标产品因子标记

                // Only the keys of the returned map are used. A key is marked when it occurs as a
                // substring of any of lists 1, 3, 4, 5 and 8. Base factors in sTJYSList_ are not
                // checked.
                Dictionary<string, string> mapYZ = XLBJDInfo.GetNonStandardProductFactors(sJGBID);
                if (mapYZ.Count > 0)
                {
                    List<string> lstYZ = new List<string>();
                    foreach (string key in mapYZ.Keys)
                    {
                        if (sTJYSList1.Contains(key) || sTJYSList3.Contains(key) || sTJYSList4.Contains(key)
                            || sTJYSList5.Contains(key) || sTJYSList8.Contains(key))
                        {
                            lstYZ.Add(key);
                        }
                    }

                    if (lstYZ.Count > 0)
                    {
                        // Every selected factor column is set to -9999 in one update. The merges
                        // below run afterwards and overwrite the marker wherever a price row
                        // matches the line, so -9999 survives only on lines that find no price row
                        // for that factor.
                        SQL.Clear(); SQL.Add(" update XLXSBJDJJYZ set ");
                        foreach (string key in lstYZ)
                            SQL.Add(string.Format("XLXSBJDJJYZ_YZZ{0}=-9999,", key.Replace("JZ", "")));
                        // Assigning the key to itself is a no-op that absorbs the comma the loop
                        // leaves behind. With keys JZ02 and JZ05 the clause reads: set
                        // XLXSBJDJJYZ_YZZ02=-9999,XLXSBJDJJYZ_YZZ05=-9999,
                        // XLXSBJDJJYZ_BJDID=:pBJDID.
                        SQL.Add(" XLXSBJDJJYZ_BJDID=:pBJDID  ");
                        SQL.Add(" where XLXSBJDJJYZ_BJDID=:pBJDID  ");
                        // Limits the marking to the unflagged lines of the selected set, the same
                        // lines the merges touch.
                        SQL.Add(" and exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' and  V_XSBJJSJGB_BJDID=XLXSBJDJJYZ_BJDID  and V_XSBJJSJGB_BJDXH=XLXSBJDJJYZ_XH ) ");
                        SQL.ParamByName("pBJDID").Value = sBJDID; SQL.ParamByName("pID").Value = VnewID;
                        dberp.ExecSQL(SQL);


                    }
                }

                #endregion

                #region 统计方式1

                // Method 1 looks each factor up in XLXSJGBYZZ1 by the line's exact model, spec,
                // standard and voltage IDs.
                if (!sTJYSList1.Trim().Equals(""))
                {
                    // Blank entries, such as the one after a trailing comma, are skipped by the
                    // check below.
                    string[] arrYZID1 = sTJYSList1.Split(',');
                    for (int ii = 0; ii < arrYZID1.Length; ii++)
                    {
                        if (!arrYZID1[ii].Trim().Equals(""))
                        {
                            // The factor's own price table ID comes from GetYZXXByYZID, so each
                            // factor in the list can read a different table; sJGBID plays no part
                            // here.
                            AdjustFactorInfo mode = XLBJDUtils.GetYZXXByYZID(arrYZID1[ii].Trim()); 
                            SQL.Clear(); SQL.Add(" merge into XLXSBJDJJYZ tar ");
                            SQL.Add(" using   ");
                            SQL.Add(" (");
                            SQL.Add("  select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH");
                            // The alias is built from the same stripped ID as the target column,
                            // so the update clause can pair them by name.
                            SQL.Add(string.Format(",XLXSJGBYZZ1_YZZ as YZZ{0}", arrYZID1[ii].Trim().Replace("JZ", "")));
                            SQL.Add("  from V_XSBJJSJGB,XLXSJGBYZZ1 ");
                            SQL.Add("  where V_XSBJJSJGB_ID=:pID ");
                            SQL.Add("    and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("    and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                            SQL.Add("  and XLXSJGBYZZ1_JGBID=:pTJJGBID and XLXSJGBYZZ1_YZID=:pYZID ");
                            // Each of the four keys must equal the line's. Unlike methods 3 to 5,
                            // there is no fallback to rows with blank keys.
                            SQL.Add("  and XLXSJGBYZZ1_XLXHID=V_XSBJJSJGB_XLXHID and XLXSJGBYZZ1_XLGGID=V_XSBJJSJGB_XLGGID and XLXSJGBYZZ1_XLBZID=V_XSBJJSJGB_XLBZID and XLXSJGBYZZ1_DYDJID=V_XSBJJSJGB_DYDJID ");
                            SQL.Add(" ) sor ");
                            SQL.Add(" on( ");
                            SQL.Add("  XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH=BJDXH  ");
                            SQL.Add(" ) ");
                            // The merge only updates. Lines with no exact match keep whatever the
                            // column already holds, such as a base sum or the -9999 marker, and no
                            // row is ever inserted.
                            SQL.Add(" when matched then update set  ");
                            SQL.Add(string.Format("XLXSBJDJJYZ_YZZ{0}=YZZ{0}", arrYZID1[ii].Trim().Replace("JZ", ""))); 
                            SQL.ParamByName("pID").Value = VnewID; SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pTJJGBID").Value = mode.XLXSTZYZ_JGBID.Trim();
                            SQL.ParamByName("pYZID").Value = arrYZID1[ii].Trim() ;
                            dberp.ExecSQL(SQL);
                        }
                    }

                }
                #endregion

                #region 统计方式3

                // Method 3 prices each line by sales region and conductor material, optionally
                // refined by model and by nominal cross-section.
                if (!sTJYSList3.Trim().Equals(""))
                {
                    string[] arrYZID13 = sTJYSList3.Split(',');

                    // The region comes from the price table row for sMXBH and sJGBID. Only the
                    // first row is read, and only the first comma-separated entry of its region
                    // list is used, so a list "A,B" prices every line for region A.
                    SQL.Clear(); SQL.Add("select XLXSJGB_XSQYIDS from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID");
                    SQL.ParamByName("pMXBH").Value = sMXBH;
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    DataSet ds13 = dberp.OpenDataSet(SQL);
                    string sQYID13 = ds13.Tables[0].Rows[0][0].ToString().Trim();
                    sQYID13 = sQYID13.Split(',')[0].Trim();

                    // Four merges run for each factor, and each overwrites what the earlier ones
                    // set on the lines it matches, so the last match wins. The order is material
                    // alone, material plus cross-section, material plus model, then all three. A
                    // model match therefore outranks a cross-section-only match.
                    for (int ii = 0; ii < arrYZID13.Length; ii++)
                    {
                        if (!arrYZID13[ii].Trim().Equals(""))
                        {
                            // Generic rows have a blank model and ZXJM 0 and are matched only on
                            // the conductor material of the line's model.
                            SQL.Clear(); SQL.Add(" merge into XLXSBJDJJYZ tar ");
                            SQL.Add(" using (  ");
                            SQL.Add("select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH ");
                            SQL.Add(string.Format(",isnull(YZZ,0) as YZZ{0}", arrYZID13[ii].Trim().Replace("JZ", "")));
                            SQL.Add(" from V_XSBJJSJGB ");
                            SQL.Add("left join XLXHB on XLXHB_XLXHID=V_XSBJJSJGB_XLXHID ");
                            SQL.Add("left join ");
                            SQL.Add("( ");
                            SQL.Add(" select XLXSJGBYZZ3_XSQYID as XSQYID,XLXSJGBYZZ3_DTCLID as DTCLID,XLXSJGBYZZ3_YZID as YZID,XLXSJGBYZZ3_YZZ as YZZ");
                            SQL.Add(" from XLXSJGBYZZ3,XLXSTZYZ");
                            SQL.Add(" where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='3' and XLXSJGBYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ3_YZID=XLXSTZYZ_YZID");
                            SQL.Add(" and XLXSJGBYZZ3_XLXHID=' '");
                            SQL.Add(" and XLXSJGBYZZ3_ZXJM=0");
                            SQL.Add(" and XLXSJGBYZZ3_XSQYID=:pXSQYID");
                            SQL.Add(" and XLXSJGBYZZ3_YZID=:pYZID");
                            // XLXHB supplies the conductor material of the line's model. A line
                            // whose model is missing from XLXHB has no material and matches
                            // nothing.
                            SQL.Add(" ) a on a.DTCLID=XLXHB_DTCLID ");
                            SQL.Add("where V_XSBJJSJGB_ID=:pID  ");
                            SQL.Add("  and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("  and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                            // Drops lines with no matching price row, so only matched lines reach
                            // the update; isnull then covers only a null value inside a matched
                            // row.
                            SQL.Add("  and isnull(YZID,' ')<>' '");
                            SQL.Add(" ) sor ");
                            SQL.Add(" on( ");
                            SQL.Add("  XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH=BJDXH  ");
                            SQL.Add(" ) ");
                            SQL.Add(" when matched then update set  ");
                            SQL.Add(string.Format("XLXSBJDJJYZ_YZZ{0}=YZZ{0}", arrYZID13[ii].Trim().Replace("JZ", ""))); 
                            SQL.ParamByName("pID").Value = VnewID; SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pXSQYID").Value = sQYID13;
                            SQL.ParamByName("pYZID").Value = arrYZID13[ii].Trim();
                            dberp.ExecSQL(SQL); 

                            // Cross-section rows with a blank model; a match here overwrites the
                            // material-only value.
                            SQL.Clear(); SQL.Add(" merge into XLXSBJDJJYZ tar ");
                            SQL.Add(" using (  ");
                            SQL.Add("select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH ");
                            SQL.Add(string.Format(",isnull(YZZ,0) as YZZ{0}", arrYZID13[ii].Trim().Replace("JZ", "")));
                            SQL.Add(" from V_XSBJJSJGB ");
                            SQL.Add("left join XLXHB on XLXHB_XLXHID=V_XSBJJSJGB_XLXHID ");
                            // The line's spec ID has '*' replaced with '×' before the XLGGB
                            // lookup, together with the model's spec rule column, which defaults
                            // to '0' when the model has none. This lookup supplies the
                            // cross-section combination ID used in the join condition.
                            SQL.Add("left join XLGGB on XLGGB_XLGGID = REPLACE(V_XSBJJSJGB_XLGGID , '*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                            SQL.Add("left join ");
                            SQL.Add("( ");
                            SQL.Add(" select XLXSJGBYZZ3_XSQYID as XSQYID,XLXSJGBYZZ3_DTCLID as DTCLID,XLXSJGBYZZ3_ZXJM as ZXJM,XLXSJGBYZZ3_YZID as YZID,XLXSJGBYZZ3_YZZ as YZZ");
                            SQL.Add(" from XLXSJGBYZZ3,XLXSTZYZ");
                            SQL.Add(" where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='3' and XLXSJGBYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ3_YZID=XLXSTZYZ_YZID");
                            SQL.Add(" and XLXSJGBYZZ3_XLXHID=' ' ");
                            SQL.Add(" and XLXSJGBYZZ3_ZXJM<>0 ");
                            SQL.Add(" and XLXSJGBYZZ3_XSQYID=:pXSQYID");
                            SQL.Add(" and XLXSJGBYZZ3_YZID=:pYZID");
                            SQL.Add(" ) a on a.DTCLID=XLXHB_DTCLID");
                            // A row matches when the spec's combination ID equals the number, or
                            // begins with it followed by '/'. For a ZXJM whose text is 95, "95"
                            // and "95/50" match but "950" does not.
                            SQL.Add("         and ((convert(char,a.ZXJM)=XLGGB_DTJMZHID) or (XLGGB_DTJMZHID like (rtrim(convert(char,a.ZXJM))||'/%'))) ");
                            SQL.Add("where V_XSBJJSJGB_ID=:pID ");
                            SQL.Add("  and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("  and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                            SQL.Add("  and isnull(YZID,' ')<>' ' ");
                            SQL.Add(" ) sor ");
                            SQL.Add(" on( ");
                            SQL.Add("  XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH=BJDXH  ");
                            SQL.Add(" ) ");
                            SQL.Add(" when matched then update set ");
                            SQL.Add(string.Format("XLXSBJDJJYZ_YZZ{0}=YZZ{0}", arrYZID13[ii].Trim().Replace("JZ", ""))); 
                            SQL.ParamByName("pID").Value = VnewID; SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pXSQYID").Value = sQYID13;
                            SQL.ParamByName("pYZID").Value = arrYZID13[ii].Trim();
                            dberp.ExecSQL(SQL);

                            // Model-specific rows without a cross-section: the price row's model
                            // must equal the line's model.
                            SQL.Clear(); SQL.Add(" merge into XLXSBJDJJYZ tar ");
                            SQL.Add(" using ( ");
                            SQL.Add("select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH ");
                            SQL.Add(string.Format(",isnull(YZZ,0) as YZZ{0}", arrYZID13[ii].Trim().Replace("JZ", "")));
                            SQL.Add(" from V_XSBJJSJGB ");
                            SQL.Add("left join XLXHB on XLXHB_XLXHID=V_XSBJJSJGB_XLXHID ");
                            SQL.Add("left join ");
                            SQL.Add("( ");
                            SQL.Add(" select XLXSJGBYZZ3_XSQYID as XSQYID,XLXSJGBYZZ3_DTCLID as DTCLID,XLXSJGBYZZ3_XLXHID as XLXHID,XLXSJGBYZZ3_YZID as YZID,XLXSJGBYZZ3_YZZ as YZZ");
                            SQL.Add(" from XLXSJGBYZZ3,XLXSTZYZ");
                            SQL.Add(" where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='3' and XLXSJGBYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ3_YZID=XLXSTZYZ_YZID");
                            SQL.Add(" and XLXSJGBYZZ3_ZXJM=0");
                            SQL.Add(" and XLXSJGBYZZ3_XSQYID=:pXSQYID");
                            SQL.Add(" and XLXSJGBYZZ3_YZID=:pYZID");
                            SQL.Add(" ) a on a.DTCLID=XLXHB_DTCLID");
                            SQL.Add("         and a.XLXHID=V_XSBJJSJGB_XLXHID ");
                            SQL.Add("where V_XSBJJSJGB_ID=:pID ");
                            SQL.Add("  and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("  and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                            SQL.Add("  and isnull(YZID,' ')<>' ' ");
                            SQL.Add(" ) sor ");
                            SQL.Add(" on( ");
                            SQL.Add("  XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH=BJDXH  ");
                            SQL.Add(" ) ");
                            SQL.Add(" when matched then update set  ");
                            SQL.Add(string.Format("XLXSBJDJJYZ_YZZ{0}=YZZ{0}", arrYZID13[ii].Trim().Replace("JZ", ""))); 
                            SQL.ParamByName("pID").Value = VnewID; SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pXSQYID").Value = sQYID13;
                            SQL.ParamByName("pYZID").Value = arrYZID13[ii].Trim();
                            dberp.ExecSQL(SQL);

                            // Most specific case, run last so it wins: material, model and
                            // cross-section all match.
                            SQL.Clear(); SQL.Add(" merge into XLXSBJDJJYZ tar ");
                            SQL.Add(" using ( ");
                            SQL.Add("select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH ");
                            SQL.Add(string.Format(",isnull(YZZ,0) as YZZ{0}", arrYZID13[ii].Trim().Replace("JZ", "")));
                            SQL.Add(" from V_XSBJJSJGB ");
                            SQL.Add("left join XLXHB on XLXHB_XLXHID=V_XSBJJSJGB_XLXHID ");
                            SQL.Add("left join XLGGB on XLGGB_XLGGID = REPLACE(V_XSBJJSJGB_XLGGID , '*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                            SQL.Add("left join ");
                            SQL.Add("( ");
                            SQL.Add(" select XLXSJGBYZZ3_XSQYID as XSQYID,XLXSJGBYZZ3_DTCLID as DTCLID,XLXSJGBYZZ3_XLXHID as XLXHID,XLXSJGBYZZ3_ZXJM as ZXJM,XLXSJGBYZZ3_YZID as YZID,XLXSJGBYZZ3_YZZ as YZZ");
                            SQL.Add(" from XLXSJGBYZZ3,XLXSTZYZ");
                            SQL.Add(" where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_TJYS='3' and XLXSJGBYZZ3_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ3_YZID=XLXSTZYZ_YZID");
                            SQL.Add(" and XLXSJGBYZZ3_ZXJM<>0 ");
                            SQL.Add(" and XLXSJGBYZZ3_XSQYID=:pXSQYID");
                            SQL.Add(" and XLXSJGBYZZ3_YZID=:pYZID");
                            SQL.Add(" ) a on a.DTCLID=XLXHB_DTCLID");
                            SQL.Add("         and a.XLXHID=V_XSBJJSJGB_XLXHID");
                            SQL.Add("         and ((convert(char,a.ZXJM)=XLGGB_DTJMZHID) or (XLGGB_DTJMZHID like (rtrim(convert(char,a.ZXJM))||'/%'))) ");
                            SQL.Add("where V_XSBJJSJGB_ID=:pID ");
                            SQL.Add("  and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("  and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                            SQL.Add("  and isnull(YZID,' ')<>' ' ");
                            SQL.Add("       ) sor ");
                            SQL.Add(" on( ");
                            SQL.Add("  XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH=BJDXH  ");
                            SQL.Add("   ) ");
                            SQL.Add(" when matched then update set  ");
                            SQL.Add(string.Format("XLXSBJDJJYZ_YZZ{0}=YZZ{0}", arrYZID13[ii].Trim().Replace("JZ", ""))); 
                            SQL.ParamByName("pID").Value = VnewID; SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pXSQYID").Value = sQYID13;
                            SQL.ParamByName("pYZID").Value = arrYZID13[ii].Trim();
                            dberp.ExecSQL(SQL);
                        }
                    }
                }
                #endregion

                #region 统计方式4

                // Method 4 matches on model and on a cross-section range. XLDTJMZHB_DTJM1, which
                // is 0 when the spec or combination is missing, must lie between ZXJMXX and
                // ZXJMSX, and an upper bound of 0 means no upper limit. With bounds 16 and 95, a
                // cross-section of 50 matches; with bounds 120 and 0, any value from 120 up
                // matches.
                if (!sTJYSList4.Trim().Equals(""))
                {
                    string[] arrYZID14 = sTJYSList4.Split(',');
                    // Four merges per factor go from generic to specific, and later ones overwrite
                    // earlier ones. The order is blank voltage and structure, matching structure,
                    // matching voltage, then both. Voltage therefore outranks structure when only
                    // one of them matches.
                    for (int ii = 0; ii < arrYZID14.Length; ii++)
                    {
                        if (!arrYZID14[ii].Trim().Equals(""))
                        {
                            SQL.Clear(); SQL.Add("merge into XLXSBJDJJYZ tar ");
                            SQL.Add(" using (");
                            SQL.Add("  select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH");
                            SQL.Add(string.Format(",XLXSJGBYZZ4_YZZ as YZZ{0}", arrYZID14[ii].Trim().Replace("JZ", "")));
                            SQL.Add("  from V_XSBJJSJGB ");
                            SQL.Add(" left join XLXHB on XLXHB_XLXHID=V_XSBJJSJGB_XLXHID ");
                            SQL.Add(" left join XLGGB on XLGGB_XLGGID = REPLACE(V_XSBJJSJGB_XLGGID , '*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                            // XLDTJMZHB turns the spec's cross-section combination ID into the
                            // numeric DTJM1 that is compared with the range bounds.
                            SQL.Add(" left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                            SQL.Add("  left join ( ");
                            SQL.Add("  select XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_YZZ ");
                            SQL.Add("  from XLXSJGBYZZ4 ");
                            // Price rows are chosen through XLXSTZYZ: every table that defines
                            // this factor under model JZJ with method 4 contributes, and sJGBID is
                            // not used.
                            SQL.Add("  where exists(select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=:pYZID and XLXSTZYZ_TJYS='4' ");
                            SQL.Add("  and XLXSTZYZ_JGBID=XLXSJGBYZZ4_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZ4_YZID )");
                            // Generic rows have a blank voltage and a blank structure, so only the
                            // model and the range decide.
                            SQL.Add("  and XLXSJGBYZZ4_DYDJID=' '");
                            SQL.Add("  and XLXSJGBYZZ4_XXJGID=' ' ");
                            SQL.Add("  ) a ");
                            SQL.Add("  on XLXSJGBYZZ4_XLXHID=V_XSBJJSJGB_XLXHID ");
                            SQL.Add("  and XLXSJGBYZZ4_ZXJMXX<= ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ4_ZXJMSX=0)");
                            // The non-blank model test also drops lines the left join left
                            // unmatched, because a null never compares true; only matched lines
                            // are updated.
                            SQL.Add("  where V_XSBJJSJGB_ID=:pID and XLXSJGBYZZ4_XLXHID<>' '");
                            SQL.Add("  and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("  and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                            SQL.Add(" ) sor ");
                            SQL.Add(" on (XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH=BJDXH )");
                            SQL.Add("  when matched then update set ");
                            SQL.Add(string.Format("XLXSBJDJJYZ_YZZ{0}=YZZ{0}", arrYZID14[ii].Trim().Replace("JZ", ""))); 
                            SQL.ParamByName("pID").Value = VnewID; SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pYZID").Value = arrYZID14[ii].Trim();
                            dberp.ExecSQL(SQL);

                            // Structure-specific rows have a blank voltage and a structure equal
                            // to the spec's XXJGID.
                            SQL.Clear(); SQL.Add("merge into XLXSBJDJJYZ tar ");
                            SQL.Add(" using (");
                            SQL.Add("  select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH");
                            SQL.Add(string.Format(",XLXSJGBYZZ4_YZZ as YZZ{0}", arrYZID14[ii].Trim().Replace("JZ", "")));
                            SQL.Add("  from V_XSBJJSJGB ");
                            SQL.Add(" left join XLXHB on XLXHB_XLXHID=V_XSBJJSJGB_XLXHID ");
                            SQL.Add(" left join XLGGB on XLGGB_XLGGID = REPLACE(V_XSBJJSJGB_XLGGID , '*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                            SQL.Add(" left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                            SQL.Add("  left join ( ");
                            SQL.Add("  select XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_YZZ ");
                            SQL.Add("  from XLXSJGBYZZ4 ");
                            SQL.Add("  where exists(select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=:pYZID and XLXSTZYZ_TJYS='4' ");
                            SQL.Add("  and XLXSTZYZ_JGBID=XLXSJGBYZZ4_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZ4_YZID )");
                            SQL.Add("  and XLXSJGBYZZ4_DYDJID=' '");
                            SQL.Add("  ) a ");
                            SQL.Add("  on XLXSJGBYZZ4_XLXHID=V_XSBJJSJGB_XLXHID ");
                            SQL.Add("  and XLXSJGBYZZ4_ZXJMXX<= ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ4_ZXJMSX=0)");
                            SQL.Add("  and XLXSJGBYZZ4_XXJGID=XLGGB_XXJGID");
                            SQL.Add("  where V_XSBJJSJGB_ID=:pID and XLXSJGBYZZ4_XLXHID<>' ' ");
                            SQL.Add("  and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("  and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                            SQL.Add(" ) sor ");
                            SQL.Add(" on (XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH=BJDXH )");
                            SQL.Add("  when matched then update set ");
                            SQL.Add(string.Format("XLXSBJDJJYZ_YZZ{0}=YZZ{0}", arrYZID14[ii].Trim().Replace("JZ", ""))); 
                            SQL.ParamByName("pID").Value = VnewID; SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pYZID").Value = arrYZID14[ii].Trim();
                            dberp.ExecSQL(SQL);

                            // Voltage-specific rows have a blank structure and a voltage equal to
                            // the line's.
                            SQL.Clear(); SQL.Add("merge into XLXSBJDJJYZ tar ");
                            SQL.Add(" using (");
                            SQL.Add("  select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH");
                            SQL.Add(string.Format(",XLXSJGBYZZ4_YZZ as YZZ{0}", arrYZID14[ii].Trim().Replace("JZ", "")));
                            SQL.Add("  from V_XSBJJSJGB ");
                            SQL.Add(" left join XLXHB on XLXHB_XLXHID=V_XSBJJSJGB_XLXHID ");
                            SQL.Add(" left join XLGGB on XLGGB_XLGGID = REPLACE(V_XSBJJSJGB_XLGGID , '*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                            SQL.Add(" left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                            SQL.Add("  left join ( ");
                            SQL.Add("  select XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_YZZ ");
                            SQL.Add("  from XLXSJGBYZZ4 ");
                            SQL.Add("  where exists(select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=:pYZID and XLXSTZYZ_TJYS='4' ");
                            SQL.Add("  and XLXSTZYZ_JGBID=XLXSJGBYZZ4_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZ4_YZID )");
                            SQL.Add("  and XLXSJGBYZZ4_XXJGID=' '");
                            SQL.Add("  ) a ");
                            SQL.Add("  on XLXSJGBYZZ4_XLXHID=V_XSBJJSJGB_XLXHID ");
                            SQL.Add("  and XLXSJGBYZZ4_ZXJMXX<= ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ4_ZXJMSX=0)");
                            SQL.Add("  and XLXSJGBYZZ4_DYDJID=V_XSBJJSJGB_DYDJID");
                            SQL.Add("  where V_XSBJJSJGB_ID=:pID and XLXSJGBYZZ4_XLXHID<>' ' ");
                            SQL.Add("  and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("  and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                            SQL.Add(" ) sor ");
                            SQL.Add(" on (XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH=BJDXH )");
                            SQL.Add("  when matched then update set ");
                            SQL.Add(string.Format("XLXSBJDJJYZ_YZZ{0}=YZZ{0}", arrYZID14[ii].Trim().Replace("JZ", "")));
                            SQL.ParamByName("pID").Value = VnewID; SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pYZID").Value = arrYZID14[ii].Trim();
                            dberp.ExecSQL(SQL);

                            // No blank filters here: only rows whose voltage and structure both
                            // equal the line's can match.
                            SQL.Clear(); SQL.Add("merge into XLXSBJDJJYZ tar ");
                            SQL.Add(" using (");
                            SQL.Add("  select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH");
                            SQL.Add(string.Format(",XLXSJGBYZZ4_YZZ as YZZ{0}", arrYZID14[ii].Trim().Replace("JZ", "")));
                            SQL.Add("  from V_XSBJJSJGB ");
                            SQL.Add(" left join XLXHB on XLXHB_XLXHID=V_XSBJJSJGB_XLXHID ");
                            SQL.Add(" left join XLGGB on XLGGB_XLGGID = REPLACE(V_XSBJJSJGB_XLGGID , '*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                            SQL.Add(" left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                            SQL.Add("  left join ( ");
                            SQL.Add("  select XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_YZZ ");
                            SQL.Add("  from XLXSJGBYZZ4 ");
                            SQL.Add("  where exists(select 1 from XLXSTZYZ where XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=:pYZID and XLXSTZYZ_TJYS='4' ");
                            SQL.Add("  and XLXSTZYZ_JGBID=XLXSJGBYZZ4_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZ4_YZID )");
                            SQL.Add("  ) a ");
                            SQL.Add("  on XLXSJGBYZZ4_XLXHID=V_XSBJJSJGB_XLXHID ");
                            SQL.Add("  and XLXSJGBYZZ4_ZXJMXX<= ISNULL(XLDTJMZHB_DTJM1,0) and ((XLXSJGBYZZ4_ZXJMSX<>0 and XLXSJGBYZZ4_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ4_ZXJMSX=0)");
                            SQL.Add("  and XLXSJGBYZZ4_DYDJID=V_XSBJJSJGB_DYDJID");
                            SQL.Add("  and XLXSJGBYZZ4_XXJGID=XLGGB_XXJGID");
                            SQL.Add("  where V_XSBJJSJGB_ID=:pID and XLXSJGBYZZ4_XLXHID<>' ' ");
                            SQL.Add("  and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("  and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                            SQL.Add(" ) sor ");
                            SQL.Add(" on (XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH=BJDXH )");
                            SQL.Add("  when matched then update set ");
                            SQL.Add(string.Format("XLXSBJDJJYZ_YZZ{0}=YZZ{0}", arrYZID14[ii].Trim().Replace("JZ", "")));
                            SQL.ParamByName("pID").Value = VnewID; SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pYZID").Value = arrYZID14[ii].Trim();
                            dberp.ExecSQL(SQL);
                        }
                    }
                }
                #endregion

                #region 统计方式5

                // Method 5 adds a core-count range to method 4's cross-section range: XLGGB_GGZXS
                // must lie between ZXSXX and ZXSSX, again with 0 as an open upper bound. Bounds 3
                // and 5 accept a 4-core spec. A spec missing from XLGGB gives a null count that
                // fails the test, so that line is not updated.
                if (!sTJYSList5.Trim().Equals(""))
                {
                    string[] arrYZID15 = sTJYSList5.Split(',');

                    for (int ii = 0; ii < arrYZID15.Length; ii++)
                    {
                        if (!arrYZID15[ii].Trim().Equals(""))
                        {
                            SQL.Clear(); SQL.Add("merge into XLXSBJDJJYZ tar ");
                            SQL.Add(" using (");
                            SQL.Add("  select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH");
                            SQL.Add(string.Format(",XLXSJGBYZZ5_YZZ as YZZ{0}", arrYZID15[ii].Trim().Replace("JZ", "")));
                            // Comma joins act as inner joins, so only lines with a matching price
                            // row for this factor reach the merge; the left joins only supply spec
                            // data.
                            SQL.Add("  from XLXSTZYZ,XLXSJGBYZZ5,V_XSBJJSJGB ");
                            SQL.Add(" left join XLXHB on XLXHB_XLXHID=V_XSBJJSJGB_XLXHID ");
                            SQL.Add(" left join XLGGB on XLGGB_XLGGID = REPLACE(V_XSBJJSJGB_XLGGID , '*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                            SQL.Add(" left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                            SQL.Add("  where V_XSBJJSJGB_ID=:pID ");
                            SQL.Add("  and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("  and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                            SQL.Add("  and XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=:pYZID");
                            SQL.Add("  and XLXSTZYZ_TJYS='5' and XLXSJGBYZZ5_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ5_YZID=XLXSTZYZ_YZID ");
                            SQL.Add("  and XLXSJGBYZZ5_XLXHID=V_XSBJJSJGB_XLXHID ");
                            SQL.Add("  and XLXSJGBYZZ5_ZXJMXX<=ISNULL(XLDTJMZHB_DTJM1,0)  and ((XLXSJGBYZZ5_ZXJMSX<>0 and XLXSJGBYZZ5_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ5_ZXJMSX=0)");
                            SQL.Add("  and XLXSJGBYZZ5_ZXSXX<=XLGGB_GGZXS and ((XLXSJGBYZZ5_ZXSSX<>0 and XLXSJGBYZZ5_ZXSSX>=XLGGB_GGZXS) or XLXSJGBYZZ5_ZXSSX=0)");
                            SQL.Add("  and XLXSJGBYZZ5_DYDJID=' '");
                            SQL.Add(" ) a ");
                            SQL.Add(" on (XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH=BJDXH )");
                            SQL.Add("  when matched then update set ");
                            SQL.Add(string.Format("XLXSBJDJJYZ_YZZ{0}=YZZ{0}", arrYZID15[ii].Trim().Replace("JZ", "")));
                            SQL.ParamByName("pID").Value = VnewID; SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pYZID").Value = arrYZID15[ii].Trim();
                            dberp.ExecSQL(SQL);

                            // Second pass: rows for the line's voltage overwrite the blank-voltage
                            // value written by the first pass.
                            SQL.Clear(); SQL.Add("merge into XLXSBJDJJYZ tar ");
                            SQL.Add(" using (");
                            SQL.Add("  select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH");
                            SQL.Add(string.Format(",XLXSJGBYZZ5_YZZ as YZZ{0}", arrYZID15[ii].Trim().Replace("JZ", "")));
                            SQL.Add("  from XLXSTZYZ,XLXSJGBYZZ5,V_XSBJJSJGB ");
                            SQL.Add(" left join XLXHB on XLXHB_XLXHID=V_XSBJJSJGB_XLXHID ");
                            SQL.Add(" left join XLGGB on XLGGB_XLGGID = REPLACE(V_XSBJJSJGB_XLGGID , '*','×') and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                            SQL.Add(" left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID ");
                            SQL.Add("  where V_XSBJJSJGB_ID=:pID ");
                            SQL.Add("  and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("  and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                            SQL.Add("  and XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=:pYZID");
                            SQL.Add("  and XLXSTZYZ_TJYS='5' and XLXSJGBYZZ5_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ5_YZID=XLXSTZYZ_YZID ");
                            SQL.Add("  and XLXSJGBYZZ5_XLXHID=V_XSBJJSJGB_XLXHID ");
                            SQL.Add("  and XLXSJGBYZZ5_ZXJMXX<=ISNULL(XLDTJMZHB_DTJM1,0)  and ((XLXSJGBYZZ5_ZXJMSX<>0 and XLXSJGBYZZ5_ZXJMSX>=ISNULL(XLDTJMZHB_DTJM1,0)) or XLXSJGBYZZ5_ZXJMSX=0)");
                            SQL.Add("  and XLXSJGBYZZ5_ZXSXX<=XLGGB_GGZXS and ((XLXSJGBYZZ5_ZXSSX<>0 and XLXSJGBYZZ5_ZXSSX>=XLGGB_GGZXS) or XLXSJGBYZZ5_ZXSSX=0)");
                            SQL.Add("  and XLXSJGBYZZ5_DYDJID=V_XSBJJSJGB_DYDJID ");
                            SQL.Add(" ) a ");
                            SQL.Add(" on (XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH=BJDXH )");
                            SQL.Add("  when matched then update set ");
                            SQL.Add(string.Format("XLXSBJDJJYZ_YZZ{0}=YZZ{0}", arrYZID15[ii].Trim().Replace("JZ", "")));
                            SQL.ParamByName("pID").Value = VnewID; SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pYZID").Value = arrYZID15[ii].Trim();
                            dberp.ExecSQL(SQL);
                        }
                    }
                }

                #endregion

                #region 统计方式8
                // Method 8 scales a price by material weight: value = XLXSJGBYZZ8_YZZ *
                // XLXSCLQD_CLZL / 1000, so 50 and 200 give 10.
                if (!sTJYSList8.Trim().Equals(""))
                {
                    string[] arrYZID18 = sTJYSList8.Split(',');
                    for (int ii = 0; ii < arrYZID18.Length; ii++)
                    {
                        if (!arrYZID18[ii].Trim().Equals(""))
                        {
                            // A single merge per factor with no generic fallback: a match needs
                            // all four line keys.
                            SQL.Clear(); SQL.Add(" merge into XLXSBJDJJYZ tar ");
                            SQL.Add(" using   ");
                            SQL.Add(" (");
                            SQL.Add("  select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH");
                            SQL.Add(string.Format(",ISNULL(XLXSJGBYZZ8_YZZ * XLXSCLQD_CLZL/1000,0) as YZZ{0}", arrYZID18[ii].Trim().Replace("JZ", "")));
                            SQL.Add("  from V_XSBJJSJGB,XLXSTZYZ,XLXSJGBYZZ8 ");
                            // The material list row is matched on the price row's four IDs. When
                            // there is none, the product is null and ISNULL writes 0, which
                            // replaces any -9999 marker on that line.
                            SQL.Add("  LEFT JOIN XLXSCLQD ON XLXSCLQD_XLXHID = XLXSJGBYZZ8_XLXHID AND XLXSCLQD_XLGGID = XLXSJGBYZZ8_XLGGID AND XLXSCLQD_XLBZID = XLXSJGBYZZ8_XLBZID AND XLXSCLQD_DYDJID = XLXSJGBYZZ8_DYDJID ");
                            SQL.Add("  where V_XSBJJSJGB_ID=:pID ");
                            SQL.Add("    and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("    and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                            SQL.Add("  and XLXSTZYZ_MXBH='JZJ' and XLXSTZYZ_YZID=:pYZID");
                            SQL.Add("  and XLXSTZYZ_TJYS='8' and XLXSJGBYZZ8_JGBID=XLXSTZYZ_JGBID and XLXSJGBYZZ8_YZID=XLXSTZYZ_YZID ");
                            // Unlike methods 3 to 5, the spec ID is compared as stored, without
                            // replacing '*'.
                            SQL.Add("  and XLXSJGBYZZ8_XLXHID=V_XSBJJSJGB_XLXHID and XLXSJGBYZZ8_XLGGID=V_XSBJJSJGB_XLGGID and XLXSJGBYZZ8_XLBZID=V_XSBJJSJGB_XLBZID and XLXSJGBYZZ8_DYDJID=V_XSBJJSJGB_DYDJID ");
                            SQL.Add(" ) sor ");
                            SQL.Add(" on( ");
                            SQL.Add("  XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH=BJDXH  ");
                            SQL.Add(" ) ");
                            SQL.Add(" when matched then update set  ");
                            SQL.Add(string.Format("XLXSBJDJJYZ_YZZ{0}=YZZ{0}", arrYZID18[ii].Trim().Replace("JZ", ""))); 
                            SQL.ParamByName("pID").Value = VnewID; SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pYZID").Value = arrYZID18[ii].Trim();
                            dberp.ExecSQL(SQL);
                        }
                    }

                }
                #endregion
            #endregion

            #region 外购产品及加工费行插入空因子记录
            // Flagged lines (purchased product or processing fee) were deleted at the start but
            // excluded by every earlier insert and merge. They get key-only rows here and no
            // factor values.
            SQL.Clear(); SQL.Add("insert into XLXSBJDJJYZ(XLXSBJDJJYZ_BJDID,XLXSBJDJJYZ_XH) ");
            SQL.Add("select V_XSBJJSJGB_BJDID,V_XSBJJSJGB_BJDXH");
            SQL.Add(" from V_XSBJJSJGB ");
            SQL.Add("where V_XSBJJSJGB_ID=:pID ");
            SQL.Add("  and V_XSBJJSJGB_BJDID=:pBJDID");
            SQL.Add("  and (V_XSBJJSJGB_WGCPBZ='Y' or V_XSBJJSJGB_JGFBZ='Y') ");
            SQL.ParamByName("pID").Value = VnewID; SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);
            #endregion
        }

    }
}
