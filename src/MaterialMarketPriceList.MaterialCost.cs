/*
 * Recomputes the material cost totals XLXSCLQD_JGBWSCB and XLXSCLQD_JGBHSCB of cost templates from
 * per-column quantities and prices. When sBJDID is blank, it also carries those totals into the
 * XLXSJGBMX items of sJGBID. UpdateCLCB first settles its flags and a price source from the
 * database, may stop on inconsistent material prices, and then loads the template id/version pairs
 * into ds. Each pair gets a first merge and, when bUseWLHQ, a second pass for BJHQ '2' columns
 * that must follow it; beyond 20 such columns that pass is staged through V_XLXSCLQDWLHQ. The
 * caller's SqlBuilder is cleared and reused for every statement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public partial class MaterialMarketPriceList : BraraRia.N_MODEL.Page.OperationBase
    {
        /// <summary>
        /// Doubles single quotes so the value can sit between quotes in SQL text, and turns null
        /// into an empty string. Example: a'b → a''b.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Only single quotes are doubled and everything else is kept as it is. The result is
            // only usable between single quotes in the SQL text, which is how every caller below
            // writes it.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// For each template id/version, rewrites XLXSCLQD_JGBWSCB and XLXSCLQD_JGBHSCB from
        /// per-column prices. Templates come from sJGCZBID, from the items of sBJDID, or otherwise
        /// from the items of sJGBID. When sBJDID is blank, it then derives the XLXSJGBMX costs of
        /// sJGBID and can rebuild the allocation rows. It throws when a processed material and its
        /// source material carry different prices. Most string arguments are dereferenced via Trim,
        /// Equals or ToUpper and must not be null; blank means not given.
        /// </summary>
        public static void UpdateCLCB(TDatabase dberp, SqlBuilder SQL, string sJGBID, string sJGCZBID, string sJGCZBBBID, int iXSWS, string sJSBLFS
            , string sWHRID, string sWHR, double maxXH, string sJGBID1, string sTBJCLID_JGBBJ, string sLBJCLID_JGBBJ, double dTJ_JGBBJ, double dLJ_JGBBJ
            , string sBJDID, int iMinXH, string sBJDXHList, string sBJU003)
        {
            // Starts false and is only ever set to true. The query looks for any XLXSBJCL row with
            // BJHQ '2' in the whole table, not one tied to sJGBID, sBJDID or the template being
            // priced. A single such material anywhere therefore turns on the consistency check for
            // every call.
            bool HasWLBJ = false;
            // HasWLBJ is true when any XLXSBJCL row has BJHQ '2'. It gates the consistency check
            // and, with isClzjgb, the second pricing pass.
            if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJCL_BJCLID from XLXSBJCL where XLXSBJCL_BJHQ='{0}'", "2")))
                HasWLBJ = true;

            // Stays false whenever sJGBID1 is empty. The difference-pricing sources, the unsigned
            // totals and the signed offset removal therefore apply only when a second price table
            // id is passed and sJGBID is a TJYS '3' table.
            bool isClzjgb = false;

            // Only an empty string skips the lookup. sJGBID1 is not trimmed, so a value made of
            // spaces still runs the TJYS query. It must not be null, because Equals is called on
            // it.
            if (!sJGBID1.Equals(""))
            {
                // Evaluated only when sJGBID1 is given; the test is TJYS '3' on the XLXSJGB row of
                // sJGBID. When true, prices become differences against sJGBID1, and totals are
                // never marked negative.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSJGB where XLXSJGB_JGBID='{0}' and XLXSJGB_TJYS='{1}'", EscapeSqlText(sJGBID), "3")))
                    isClzjgb = true;
            }

            //判断是否挂接价格表价格类型条件
            bool bHasJGBFilter = false;
            // Stays empty unless the CPMLIDS lookup below finds a row. It is read only when
            // bHasJGBFilter is true, in the merge at the end of each template that zeroes the rows
            // outside the list, where it forms the right side of not in.
            string sJGBFilter = string.Empty;

            // The filter is built only when IsJGEJGB(sJGBID) returns true and sBJDID is not empty.
            // sBJDID is not trimmed in this test, so a value of spaces passes it. The zeroing
            // merge that uses the filter still runs only when a CPMLIDS row was found.
            if (XLBJDUtils.IsJGEJGB(sJGBID) && !sBJDID.Equals(""))
            {
                SQL.Clear();
                SQL.Add("select  XLXSCPML_CPMLIDS");
                SQL.Add("                            from XLXSBJD ");
                SQL.Add("                            left join  XLXSBJFL on XLXSBJD_BJFLID=XLXSBJFL_BJFLID");
                SQL.Add("                            left join XLXSCPML on XLXSCPML_CPMLID=XLXSBJFL_CPMLID");
                SQL.Add("                            where XLXSBJD_BJDID=:pBJDID  and isnull(XLXSCPML_CPMLIDS,' ')<>' ' ");
                SQL.ParamByName("pBJDID").Value=sBJDID;
                // The joins can return several rows for one sBJDID, but only the first row's
                // CPMLIDS is used below. The others are ignored.
                DataSet dsCPML = dberp.OpenDataSet(SQL);
                if (dsCPML.Tables[0].Rows.Count > 0)
                {
                    // Rows with blank CPMLIDS were excluded, so the filter is set only when a
                    // non-blank list exists.
                    bHasJGBFilter = true;

                    // The CPMLIDS of the first matching row become an SQL IN list: 'A01,B02' →
                    // ('A01','B02'). Each id is escaped because the list is written into SQL text.
                    string temp = dsCPML.Tables[0].Rows[0][0].ToString().Trim();
                    // Split does not trim the parts, so spaces around commas stay inside the ids:
                    // 'A01, B02' gives ('A01',' B02'). A trailing comma in CPMLIDS yields an empty
                    // part, which is written as ''.
                    string[] tempArr = temp.Split(',');
                    sJGBFilter = "(";

                    for (int i = 0; i < tempArr.Length; i++)
                    {
                        sJGBFilter = sJGBFilter + "'" + EscapeSqlText(tempArr[i]) + "',";
                    }

                    // TrimEnd drops only the comma after the last id, and the closing parenthesis
                    // completes the list. With a single id, 'A01' gives ('A01').
                    sJGBFilter = sJGBFilter.TrimEnd(',') + ")";
                }
            }

            // Header values of sBJDID: the category id, the quote date text, and the TJ and LJ
            // figures. They keep these defaults when sBJDID is blank or has no XLXSBJD row. In the
            // second case, the date-effective query of the consistency check still binds the empty
            // sBJRQ.
            string sBJFLID = ""; string sBJRQ = ""; double TJ = 0; double LJ = 0;
            // Escaped TBJCLID and LBJCLID of the quote's category. They are written as quoted
            // literals into every rebuild of XLXSBJDWLHQ and XLXSWLHQ prices from TJ and LJ, both
            // in the consistency check and in the per-sBJDID BJHQ '2' pricing.
            string sTBJCLID_BJLYBJDD = ""; string sLBJCLID_BJLYBJDD = "";

            // Defaults to 'JGBHQ', meaning prices stored for sJGBID. It changes only when a row
            // for sBJDID is found below.
            string sBJDHQLX = "JGBHQ";
            // Set only inside the sBJDID branch, so it is always false when sBJDID is blank. Its
            // only role is to choose between the two template queries built for sBJDID.
            bool isWLDXGSPZ = false;

            // A blank or all-space sBJDID skips the header lookup and the SYXH test. sBJDHQLX then
            // stays 'JGBHQ', isWLDXGSPZ stays false, and TJ and LJ stay 0.
            if (!sBJDID.Trim().Equals(""))
            {
                #region "获取报价单信息"
                SQL.Clear();
                SQL.Add("select XLXSBJD_BJFLID,XLXSBJD_BJRQ,XLXSBJD_TJ,XLXSBJD_LJ, ");
                SQL.Add("       XLXSBJFL_BJDHQLY,XLXSBJFL_TZCLHQ,XLXSBJFL_TBJCLID,XLXSBJFL_LBJCLID");
                SQL.Add("  from XLXSBJD");
                SQL.Add(" left join XLXSBJFL on XLXSBJFL_BJFLID=XLXSBJD_BJFLID");
                SQL.Add(" where XLXSBJD_BJDID=:pBJDID");
                // The header is looked up by the trimmed sBJDID, so padding in the caller's value
                // does not prevent a match.
                SQL.ParamByName("pBJDID").Value = sBJDID.Trim();

                DataSet dsBJD = dberp.OpenDataSet(SQL);
                // When no XLXSBJD row is found for sBJDID, sBJDHQLX keeps 'JGBHQ', and TJ, LJ and
                // the sTBJCLID/sLBJCLID ids stay 0 and blank.
                if (dsBJD.Tables[0].Rows.Count > 0)
                {
                    sBJFLID = dsBJD.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
                    sBJRQ = dsBJD.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim();
                    // Escaped because these ids are concatenated into SQL text as quoted literals.
                    sTBJCLID_BJLYBJDD = EscapeSqlText(dsBJD.Tables[0].Rows[0]["XLXSBJFL_TBJCLID"].ToString().Trim());
                    sLBJCLID_BJLYBJDD = EscapeSqlText(dsBJD.Tables[0].Rows[0]["XLXSBJFL_LBJCLID"].ToString().Trim());
                    // TJ and LJ are later concatenated into SQL text as numbers.
                    TJ = CMISproConvert.StrToFloat(dsBJD.Tables[0].Rows[0]["XLXSBJD_TJ"].ToString());
                    LJ = CMISproConvert.StrToFloat(dsBJD.Tables[0].Rows[0]["XLXSBJD_LJ"].ToString());

                    // Read trimmed, and only exactly '1' takes the first branch. A null BJDHQLY,
                    // which the left join yields when the quote has no XLXSBJFL row, reads as an
                    // empty string through DBNull.ToString. It therefore takes the else branch and
                    // chooses 'BJRHQ'.
                    string bjdhqly=dsBJD.Tables[0].Rows[0]["XLXSBJFL_BJDHQLY"].ToString().Trim();
                    if (bjdhqly.Equals("1"))//报价类报价日
                    {
                        // With BJDHQLY '1', the value becomes 'BJRCLHQ' when sBJFLID has materials
                        // listed in XLXSBJFLBJRHQCL, and 'JGBHQ' otherwise. In either case, TZCLHQ
                        // 'Y' together with XLXSBJDCLHQ rows for sBJDID switches it to 'BJDHQ'.
                        if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJFLBJRHQCL_BJCLID from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID='{0}'", EscapeSqlText(sBJFLID))))
                        {
                            sBJDHQLX = "BJRCLHQ";
                        }
                        else sBJDHQLX = "JGBHQ";

                        // TZCLHQ is compared after Trim and is case-sensitive. Only an upper-case
                        // 'Y' lets the XLXSBJDCLHQ rows of sBJDID switch the source to 'BJDHQ'.
                        if (dsBJD.Tables[0].Rows[0]["XLXSBJFL_TZCLHQ"].ToString().Trim().Equals("Y"))
                        {
                            if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", EscapeSqlText(sBJDID))))
                                sBJDHQLX = "BJDHQ";
                        }
                    }
                    else
                    {
                        // For any other BJDHQLY value, the date-effective rows apply ('BJRHQ').
                        // Rows for sBJDID in XLXSBJDCLHQ override them here without the TZCLHQ
                        // check.
                        sBJDHQLX = "BJRHQ";

                        if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", EscapeSqlText(sBJDID))))
                            sBJDHQLX = "BJDHQ";
                    }
                }

                // isWLDXGSPZ is set when some item of sJGBID has SYXH > 0.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSJGBMX_XH from XLXSJGBMX where XLXSJGBMX_JGBID='{0}' and XLXSJGBMX_SYXH>{1}", EscapeSqlText(sJGBID), "0.0")))
                {
                    isWLDXGSPZ = true;
                }
                #endregion
            }

            // The material-price pass for BJHQ '2' columns runs only when such materials exist and
            // one of two conditions holds: sJGBID is not a TJYS '3' table, or the per-sBJDID
            // prices apply. Example: HasWLBJ true, isClzjgb true and sBJDHQLX 'BJRHQ' give false.
            // In the non-'B' branch those columns then add nothing.
            bool bUseWLHQ = HasWLBJ && (!isClzjgb || sBJDHQLX.Equals("BJDHQ"));

            // The check runs whenever HasWLBJ is true, even if bUseWLHQ is false and the BJHQ '2'
            // pricing pass is later skipped. An exception thrown here stops the method before any
            // template is rewritten or any item cost is reset.
            if (HasWLBJ)
            {
                #region "物料定项挂设品种"
                SQL.Clear();
                SQL.Add(" select XLXSBJCLWL_WLID,A.WL_MC as WLMC,XLXSBJCLWL_JGYWLID,B.WL_MC as JGYWLMC ");
                SQL.Add(" from XLXSBJCLWL ");
                SQL.Add(" left join WL A on A.WL_WLID = XLXSBJCLWL_WLID ");
                SQL.Add(" left join WL B on B.WL_WLID = XLXSBJCLWL_JGYWLID ");
                // Only pairs whose JGYWLID is not '-' are checked. The two left joins to WL only
                // supply the names used in the error text. A missing WL row leaves a name empty
                // but does not drop the pair.
                SQL.Add(" where XLXSBJCLWL_JGYWLID <> '-' ");

                DataSet dsBJDWLXG = dberp.OpenDataSet(SQL);
                // When there are no such pairs, neither price set is loaded and nothing is
                // compared.
                if (dsBJDWLXG.Tables[0].Rows.Count > 0)
                {
                    // Holds the HS price per WLID, used only by the check below. The first price
                    // added for a WLID is kept, so rows loaded earlier take precedence.
                    Dictionary<string, double> wlCJDic = new Dictionary<string, double>();//加工用物料 行情价
                    // Stays empty without sBJDID, so the error text then ends right after the
                    // request to check the material price data.
                    string sErrMsg = "";

                    if (!sBJDID.Trim().Equals(""))
                    {
                        // Extra hint appended to the error text only when sBJDID is given.
                        sErrMsg += "或更新报价单材料行情";

                        SQL.Clear();
                        SQL.Add(" select XLXSBJDWLHQ_WLID,");
                        // A material processed from the sTBJCLID or sLBJCLID material of this
                        // row's category gets its price rebuilt from TJ or LJ as TJ × JGBL1 + fee.
                        // Example: TJ 60000, JGBL1 1.02 and fee 800 give 62000. Other rows keep
                        // their stored price.
                        SQL.Add("case when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='" + sTBJCLID_BJLYBJDD + "' then " + TJ + "*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_WSJGF");
                        // Mirrors the TJ case for the LBJCLID material, using LJ. When the two ids
                        // are equal, the TJ case wins because SQL takes the first matching when.
                        SQL.Add("     when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='" + sLBJCLID_BJLYBJDD + "' then " + LJ + "*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_WSJGF");
                        // Rows that match neither id keep the stored WSJG. The HSJG column below
                        // follows the same three-way rule, using the HS fee.
                        SQL.Add("              else XLXSBJDWLHQ_WSJG end as WSJG, ");
                        SQL.Add("case when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='" + sTBJCLID_BJLYBJDD + "' then " + TJ + "*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_HSJGF");
                        SQL.Add("     when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='" + sLBJCLID_BJLYBJDD + "' then " + LJ + "*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_HSJGF");
                        SQL.Add("              else XLXSBJDWLHQ_HSJG end as HSJG ");
                        SQL.Add(" from XLXSBJDWLHQ where XLXSBJDWLHQ_BJDID = :pBJDID ");
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        DataSet dsBJDWLHQ = dberp.OpenDataSet(SQL);
                        if (dsBJDWLHQ.Tables[0].Rows.Count > 0)
                        {
                            // Per-sBJDID prices are loaded before the general ones, so they win
                            // over the date-effective price for the same WLID.
                            foreach (DataRow row in dsBJDWLHQ.Tables[0].Rows)
                            {
                                string wlID = row["XLXSBJDWLHQ_WLID"].ToString().Trim();
                                if (!wlCJDic.ContainsKey(wlID))
                                {
                                    wlCJDic.Add(wlID, CMISproConvert.StrToFloat(row["HSJG"].ToString().Trim()));
                                }
                            }
                        }

                        SQL.Clear();
                        SQL.Add(" select WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG ");
                        SQL.Add(" from XLXSWLHQ, ");
                        // Takes the latest price effective on the date. For each WLID it picks the
                        // row with the greatest YXQS not after the date whose YXQZ is on or after
                        // the date or open. Example: open rows starting on days 10 and 40, queried
                        // on day 50, give the day-40 row. Only rows with JGBID ' ' count.
                        SQL.Add(" (select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS ");
                        SQL.Add(" from XLXSWLHQ where XLXSWLHQ_JGBID=' ' ");
                        SQL.Add(" and XLXSWLHQ_YXQS<=:pBJRQ and (XLXSWLHQ_YXQZ>=:pBJRQ or XLXSWLHQ_YXQZ is null) ");
                        SQL.Add(" group by XLXSWLHQ_WLID ");
                        SQL.Add(" ) wlhq ");
                        // Joining back on JGBID ' ', WLID and YXQS = maxYXQS returns every row
                        // with the latest start date. A WLID with two such rows therefore comes
                        // back twice, and the ContainsKey test below keeps the first.
                        SQL.Add(" where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_WLID=WLID and XLXSWLHQ_YXQS=maxYXQS ");
                        // sBJRQ is bound as the text read from XLXSBJD_BJRQ, not as a DateTime.
                        // The same parameter serves as both bounds of the effective-date test.
                        SQL.ParamByName("pBJRQ").Value = sBJRQ;
                        DataSet dsWLHQ = dberp.OpenDataSet(SQL);
                        if (dsWLHQ.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in dsWLHQ.Tables[0].Rows)
                            {
                                string wlID = row["WLID"].ToString().Trim();
                                if (!wlCJDic.ContainsKey(wlID))
                                {
                                    wlCJDic.Add(wlID, CMISproConvert.StrToFloat(row["XLXSWLHQ_HSJG"].ToString().Trim()));
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without sBJDID, only the general prices are loaded. There is then no
                        // per-sBJDID override and no extra hint in the error text.
                        SQL.Clear();
                        SQL.Add(" select WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG ");
                        SQL.Add(" from XLXSWLHQ, ");
                        SQL.Add(" (select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS ");
                        SQL.Add(" from XLXSWLHQ where XLXSWLHQ_JGBID=' ' ");
                        SQL.Add(" and XLXSWLHQ_YXQS<=:pBJRQ and (XLXSWLHQ_YXQZ>=:pBJRQ or XLXSWLHQ_YXQZ is null) ");
                        SQL.Add(" group by XLXSWLHQ_WLID ");
                        SQL.Add(" ) wlhq ");
                        SQL.Add(" where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_WLID=WLID and XLXSWLHQ_YXQS=maxYXQS ");
                        // Without sBJDID, the check uses prices effective today. ToShortDateString
                        // formats the date in the server's current culture.
                        SQL.ParamByName("pBJRQ").Value = System.DateTime.Now.ToShortDateString().Trim();
                        DataSet dsWLHQ = dberp.OpenDataSet(SQL);
                        if (dsWLHQ.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in dsWLHQ.Tables[0].Rows)
                            {
                                string wlID = row["WLID"].ToString().Trim();
                                if (!wlCJDic.ContainsKey(wlID))
                                {
                                    wlCJDic.Add(wlID, CMISproConvert.StrToFloat(row["XLXSWLHQ_HSJG"].ToString().Trim()));
                                }
                            }
                        }
                    }

                    // Both sides of each pair are looked up in the same dictionary. A per-sBJDID
                    // price for one material can therefore be compared with a general price for
                    // the other.
                    foreach (DataRow row in dsBJDWLXG.Tables[0].Rows)
                    {
                        string wlID = row["XLXSBJCLWL_WLID"].ToString().Trim();

                        double clrqHSprice = 0;
                        // A WLID with no price counts as 0, which disables the check for this
                        // pair.
                        if (wlCJDic.ContainsKey(wlID)) clrqHSprice = wlCJDic[wlID];

                        // Trimmed like the dictionary keys, so an id stored with trailing spaces
                        // still finds its price.
                        string jgywlid = row["XLXSBJCLWL_JGYWLID"].ToString().Trim();
                        double jgywlprice = 0;
                        if (wlCJDic.ContainsKey(jgywlid)) jgywlprice = wlCJDic[jgywlid];

                        // A material and the material it is processed from (JGYWLID) must carry
                        // the same HS price. If both are known and differ, the run stops with an
                        // exception naming both, and nothing below is written. A price of 0 or a
                        // missing price on either side skips the check. Example: 52.3 against 0
                        // passes, while 52.3 against 52.4 throws. The comparison is exact on
                        // doubles.
                        if (clrqHSprice != jgywlprice && clrqHSprice != 0 && jgywlprice != 0)
                        {
                            throw new Exception("【" + wlID + "|" + row["WLMC"].ToString().Trim() + "|" + clrqHSprice
                                + "】与【" + row["JGYWLMC"].ToString().Trim() + "|" + jgywlprice + "】存在加工关系，但价格不一致，无法计算，请检查物料行情数据"
                                + sErrMsg + "！");
                        }
                    }
                }
                #endregion
            }

            //查询测价对应价格表内容
            if (!sJGCZBID.Trim().Equals(""))
            {
                SQL.Clear();
                // Returns a single row echoing the given id and version, under the same three
                // column names the other branches return, so the loop below reads every branch the
                // same way.
                SQL.Add("select :pJGCZBID as XLXSCLQD_JGCZBID,:pJGCZBBBID as XLXSCLQD_JGCZBBBID, XLJGCZBML_CZBLX from XLJGCZBML where XLJGCZBML_JGCZBID=:pJGCZBID");
                // One row comes back for each XLJGCZBML row with this id. With no such row, no
                // template is recomputed, although the item costs are still zeroed when sBJDID is
                // blank. This branch ignores sJGBID, sBJDID and maxXH when choosing the pair, but
                // later statements still filter by sBJDID.
                SQL.ParamByName("pJGCZBID").Value=sJGCZBID.Trim();
                SQL.ParamByName("pJGCZBBBID").Value=sJGCZBBBID.Trim();
            }
            else
            {
                // Without an explicit template, pairs come from the items of sJGBID when sBJDID is
                // blank, and from the lines of sBJDID otherwise. Here the sBJDID test trims the
                // value first.
                if (sBJDID.Trim().Equals(""))
                {
                    SQL.Clear();
                    // Without sBJDID, templates come from XLXSCLQD rows with WPID 'ZZZZ' matching
                    // the SYXH 0 items of sJGBID on the four key columns. The select is distinct,
                    // so a template shared by many items is processed once.
                    SQL.Add("select distinct XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLJGCZBML_CZBLX");
                    SQL.Add(" from XLXSJGBMX");
                    SQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID");
                    SQL.Add("                    and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID");
                    SQL.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID=XLXSCLQD_JGCZBID");
                    SQL.Add(" where XLXSJGBMX_JGBID=:pJGBID");
                    SQL.Add("   and isnull(XLXSCLQD_JGCZBID,' ')<>' ' and XLXSCLQD_WPID='ZZZZ'");
                    SQL.Add("   and XLXSJGBMX_SYXH=0 ");

                    if (!sJGCZBID.Trim().Equals(""))
                    {
                        SQL.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID");
                        SQL.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                    }
                    // A version passed without a template id still narrows the pairs to that
                    // version.
                    if (!sJGCZBBBID.Trim().Equals(""))
                    {
                        SQL.Add(" and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                        SQL.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                    }
                    // maxXH 0 means no lower bound on XH.
                    if (maxXH != 0)
                    {
                        // maxXH is bound as a double. With maxXH 120, only items whose XH is above
                        // 120 are considered, including a fractional XH such as 120.5.
                        SQL.Add(" and XLXSJGBMX_XH > :pmaxXH");
                        SQL.ParamByName("pmaxXH").Value = maxXH;
                    }
                    // The distinct list is ordered by template id, so templates are recomputed one
                    // after another in id order.
                    SQL.Add(" order by XLXSCLQD_JGCZBID");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                }
                else
                {
                    if (isWLDXGSPZ)
                    {
                        SQL.Clear();
                        // Templates behind the XLXSBJDMX lines of sBJDID with XH >= iMinXH,
                        // narrowed by sBJDXHList when given. Lines with no template are excluded.
                        SQL.Add("select distinct XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLJGCZBML_CZBLX");
                        SQL.Add(" from XLXSBJDMX");
                        SQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID");
                        SQL.Add("                    and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID");
                        SQL.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID=XLXSCLQD_JGCZBID");
                        SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
                        // sBJDXHList is handed to GetWhereEqual as it stands, and the returned
                        // condition is written into the text. When sBJDXHList is blank, every line
                        // of sBJDID from iMinXH on is considered.
                        if (!sBJDXHList.Trim().Equals("")) SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                        SQL.Add("   and XLXSBJDMX_XH >= :piMinXH");
                        SQL.Add("   and isnull(XLXSCLQD_JGCZBID,' ')<>' '");
                        SQL.Add(" order by XLXSCLQD_JGCZBID");
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        // iMinXH is bound as an int. A value of 0, or any value at or below the
                        // smallest XH, keeps every line.
                        SQL.ParamByName("piMinXH").Value = iMinXH;
                    }
                    else
                    {
                        SQL.Clear();
                        SQL.Add("select distinct XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLJGCZBML_CZBLX");
                        SQL.Add(" from XLXSBJDMX");
                        SQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID");
                        SQL.Add("                    and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID");
                        SQL.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID=XLXSCLQD_JGCZBID");
                        SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
                        if (!sBJDXHList.Trim().Equals("")) SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                        SQL.Add("   and XLXSBJDMX_XH >= :piMinXH");
                        SQL.Add("   and isnull(XLXSCLQD_JGCZBID,' ')<>' '");
                        SQL.Add(" order by XLXSCLQD_JGCZBID");
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        SQL.ParamByName("piMinXH").Value = iMinXH;
                    }
                }
            }

            #region "获取物料信息"
            // Holds prices of the BJCLIDs that other materials are processed from (JGYBJCLID), as
            // stored for sJGBID; filled only when bUseWLHQ. Both dictionaries are added to
            // together, so they always hold the same keys, and the first row for a BJCLID wins.
            Dictionary<string, double> clcjHSPriceDic = new Dictionary<string, double>();
            // Holds the WS prices under the same keys as the HS map. It feeds the WS case in the
            // BJHQ '2' price subqueries, while the HS map feeds the HS case.
            Dictionary<string, double> clcjWSPriceDic = new Dictionary<string, double>();     

            if(bUseWLHQ)
            {
                // A separate builder is needed here. SQL already holds the template query built
                // above and is only executed after this block, so clearing SQL here would lose
                // that query.
                SqlBuilder SQLWL = new SqlBuilder(dberp);
                // JGYBJCLID only filters here. Combined with the not-blank condition below, the
                // left join keeps just the BJCLIDs that some XLXSBJCL row names as its JGYBJCLID.
                SQLWL.Add(" select XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG,isnull(JGYBJCLID,' ') as JGYBJCLID ");
                SQLWL.Add(" from XLXSCLHQ ");
                SQLWL.Add(" left join ( ");
                SQLWL.Add(" select distinct XLXSBJCL_JGYBJCLID as JGYBJCLID  ");
                SQLWL.Add(" from XLXSBJCL where isnull(XLXSBJCL_JGYBJCLID,' ')<>' '");
                SQLWL.Add(" ) a  on JGYBJCLID=XLXSCLHQ_BJCLID");
                SQLWL.Add(" where XLXSCLHQ_JGBID=:pJGBID ");
                SQLWL.Add(" and isnull(JGYBJCLID,' ') <> ' ' ");
                // These are the prices stored under sJGBID, with no date filter. TJ, LJ and
                // per-sBJDID prices do not replace them.
                SQLWL.ParamByName("pJGBID").Value = sJGBID;

                DataSet wlHqDs = dberp.OpenDataSet(SQLWL);
                if (wlHqDs.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in wlHqDs.Tables[0].Rows)
                    {
                        // Escaped because the key is later written into SQL text as a quoted
                        // literal.
                        string sBJCLIDKey = EscapeSqlText(row["XLXSCLHQ_BJCLID"].ToString().Trim());
                        if (!clcjHSPriceDic.ContainsKey(sBJCLIDKey))
                        {
                            clcjHSPriceDic.Add(sBJCLIDKey, CMISproConvert.StrToFloat(row["XLXSCLHQ_HSJG"].ToString().Trim()));
                            clcjWSPriceDic.Add(sBJCLIDKey, CMISproConvert.StrToFloat(row["XLXSCLHQ_WSJG"].ToString().Trim()));
                        }
                    }
                }
            }

            #endregion

            // Runs the template query prepared in whichever branch above applied; every branch
            // leaves SQL filled. Each row is one template id/version pair to recompute. SQL is
            // then reused as scratch for the per-template statements, so ds must be read before
            // anything else clears it.
            DataSet ds = dberp.OpenDataSet(SQL);        

            // One pass per template pair: read its columns, run the merges, then zero the rows
            // outside the CPMLIDS filter when there is one. This all finishes before the next pair
            // starts, and every pair uses the flags and dictionaries computed above.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string XLXSCLQD_JGCZBID = ds.Tables[0].Rows[i]["XLXSCLQD_JGCZBID"].ToString().Trim();//价格表类别
                string XLXSCLQD_JGCZBBBID = ds.Tables[0].Rows[i]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                // CZBLX comes through a left join. A template with no XLJGCZBML row therefore
                // reads as empty and takes the non-'B' branch.
                string CZBLX = ds.Tables[0].Rows[i]["XLJGCZBML_CZBLX"].ToString().Trim();
                // m is reset for every template, because the sign case depends on this template's
                // columns alone.
                int m = 0,n=0;
                string CLQDL = "";
                string BJHQ = "";
                // Scratch strings that are reassigned from dsIn1 before every use in the loops
                // below.
                string BJRCLCB = "";


                SQL.Clear();
                // Columns of the template, ordered by CLQDL. BJHQ defaults to '1' when the
                // column's material has no XLXSBJCL row, and BJRCLCB defaults to 'N'.
                SQL.Add("select XLJGCZBLM_CLQDL,isnull(XLXSBJCL_BJHQ,'1') as XLXSBJCL_BJHQ,isnull(XLJGCZBLM_BJRCLCB,'N') as XLJGCZBLM_BJRCLCB ");
                SQL.Add(" from XLJGCZBLM");
                SQL.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
                SQL.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID");
                SQL.Add("   and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID");
                // Columns with a blank CLQDL are excluded, so they never appear in a pivot, a cost
                // term or a suffix list.
                SQL.Add("   and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                SQL.Add(" order by XLJGCZBLM_CLQDL");
                SQL.ParamByName("pJGCZBID").Value = XLXSCLQD_JGCZBID;
                SQL.ParamByName("pJGCZBBBID").Value = XLXSCLQD_JGCZBBBID;
                // Every loop below reads dsIn1. SQL is cleared right after, so the column list
                // exists only in this DataSet.
                DataSet dsIn1 = dberp.OpenDataSet(SQL);
                // m records whether any column has BJHQ '1', which decides whether the sign case
                // is opened below. The loop stops early once both kinds have been seen.
                for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                {
                    BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                    if (BJHQ.Equals("1"))
                    {
                        m = 1;
                    }
                    if (BJHQ.Equals("2"))
                    {
                        n = 1;
                    }

                    if (1 == m && 1 == n)
                    {
                        break;
                    }
                }
                // Compared after Trim and case-sensitive, so only an upper-case 'B' takes this
                // branch.
                if (CZBLX.Equals("B"))//布类更行
                {
                    // This branch prices every column in one merge whatever its BJHQ. No offset is
                    // added and no second pass follows.
                    SQL.Clear();
                    SQL.Add(" merge into XLXSCLQD a ");
                    SQL.Add(" using  ");
                    SQL.Add(" (");
                    SQL.Add("  select XLJGCZBLM_JGCZBID as JGCZBID, XLJGCZBLM_JGCZBBBID as JGCZBBBID,");

                    // Every column is pivoted here whatever its BJHQ, so the update may refer to
                    // CLJGnn and HSJGnn for any column of the template.
                    for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                    {
                        CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                        // Pivots the template's columns into one row. For column '第03列' this
                        // yields CLJG03 and HSJG03, each the sum of the price on that column's row
                        // and 0 on all others. BJRCLCB 'Y' multiplies the price by 0. The suffix
                        // must match the two-digit XLXSCLQD_SLnn columns it is combined with
                        // below.
                        SQL.Add(string.Format(" sum(case when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSCLHQ_WSJG,0.0) else 0.0 end * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end ) as CLJG{1},", CLQDL, CLQDL.Replace("第", "").Replace("列", "")));
                        // The same pivot over the HS price, giving the HSJGnn values used for the
                        // HS total.
                        SQL.Add(string.Format(" sum(case when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSCLHQ_HSJG,0.0) else 0.0 end * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end ) as HSJG{1},", CLQDL, CLQDL.Replace("第", "").Replace("列", "")));
                    }
                    // A constant column that absorbs the trailing comma left by the last pivot
                    // term.
                    SQL.Add("   ' ' as MJBZ ");
                    // Every price source joined below must expose XLXSCLHQ_WSJG and XLXSCLHQ_HSJG,
                    // because the sums above refer to those names.
                    SQL.Add("  from XLJGCZBLM ");
                    // isClzjgb picks a difference source. Otherwise one of the absolute price
                    // sources further down is joined.
                    if (isClzjgb)
                    {
                        SQL.Add("  left join (");
                        // Passed TBJCLID/LBJCLID figures take priority over the prices of sBJDID
                        // in the difference sources as well.
                        if (!sTBJCLID_JGBBJ.Trim().Equals("") || !sLBJCLID_JGBBJ.Trim().Equals(""))
                        {
                            // Prices here are differences between the sJGBID and sJGBID1 prices of
                            // the same BJCLID. Pairing j1 with j3 drops materials missing from
                            // either table. The sTBJCLID/sLBJCLID materials use
                            // dTJ_JGBBJ/dLJ_JGBBJ in place of the sJGBID price. Example: dTJ_JGBBJ
                            // 70000 against an sJGBID1 price of 68000 gives 2000.
                            SQL.Add("             select j3.XLXSCLHQ_BJCLID as XLXSCLHQ_BJCLID,");
                            SQL.Add("         case when ISNULL(j3.XLXSCLHQ_BJCLID, ' ') = :pTBJCLID then :pTJ - j1.XLXSCLHQ_HSJG ");
                            SQL.Add("         when ISNULL(j3.XLXSCLHQ_BJCLID, ' ') = :pLBJCLID then :pLJ - j1.XLXSCLHQ_HSJG else j3.XLXSCLHQ_HSJG-j1.XLXSCLHQ_HSJG end as XLXSCLHQ_HSJG,");
                            SQL.Add("         case when ISNULL(j3.XLXSCLHQ_BJCLID, ' ') = :pTBJCLID then :pTJ - j1.XLXSCLHQ_WSJG ");
                            SQL.Add("         when ISNULL(j3.XLXSCLHQ_BJCLID, ' ') = :pLBJCLID then :pLJ - j1.XLXSCLHQ_WSJG else j3.XLXSCLHQ_WSJG-j1.XLXSCLHQ_WSJG end as XLXSCLHQ_WSJG ");
                            SQL.ParamByName("pTBJCLID").Value = sTBJCLID_JGBBJ;
                            SQL.ParamByName("pLBJCLID").Value = sLBJCLID_JGBBJ;
                            SQL.ParamByName("pTJ").Value = dTJ_JGBBJ;
                            SQL.ParamByName("pLJ").Value = dLJ_JGBBJ;
                            SQL.Add("               from XLXSCLHQ j1,XLXSCLHQ j3");
                            SQL.Add("              where j1.XLXSCLHQ_JGBID=:pJGBID1 and j3.XLXSCLHQ_JGBID=:pJGBID");
                            SQL.Add("                and j1.XLXSCLHQ_BJCLID=j3.XLXSCLHQ_BJCLID");
                            SQL.Add("             ) jj on XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                            SQL.ParamByName("pJGBID1").Value = sJGBID1;
                            SQL.ParamByName("pJGBID").Value = sJGBID;
                        }
                        else if (sBJDID.Trim().Equals(""))
                        {
                            SQL.Add("             select j3.XLXSCLHQ_BJCLID as XLXSCLHQ_BJCLID,");
                            SQL.Add("           j3.XLXSCLHQ_HSJG-j1.XLXSCLHQ_HSJG as XLXSCLHQ_HSJG,j3.XLXSCLHQ_WSJG-j1.XLXSCLHQ_WSJG as XLXSCLHQ_WSJG");
                            SQL.Add("               from XLXSCLHQ j1,XLXSCLHQ j3");
                            SQL.Add("              where j1.XLXSCLHQ_JGBID=:pJGBID1 and j3.XLXSCLHQ_JGBID=:pJGBID");
                            SQL.Add("                and j1.XLXSCLHQ_BJCLID=j3.XLXSCLHQ_BJCLID");
                            SQL.Add("             ) jj on XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                            SQL.ParamByName("pJGBID1").Value = sJGBID1;
                            SQL.ParamByName("pJGBID").Value = sJGBID;
                        }
                        else
                        {
                            SQL.Add("             select j3.XLXSCLHQ_BJCLID as XLXSCLHQ_BJCLID,");
                            // With sBJDID given, an XLXSBJDCLHQ price of sBJDID replaces the
                            // sJGBID price before the difference is taken.
                            SQL.Add("           case when isnull(XLXSBJDCLHQ_BJCLID,' ')=' ' then (j3.XLXSCLHQ_HSJG-j1.XLXSCLHQ_HSJG) else (XLXSBJDCLHQ_HSJG-j1.XLXSCLHQ_HSJG) end as XLXSCLHQ_HSJG,");
                            SQL.Add("           case when isnull(XLXSBJDCLHQ_BJCLID,' ')=' ' then (j3.XLXSCLHQ_WSJG-j1.XLXSCLHQ_WSJG) else (XLXSBJDCLHQ_WSJG-j1.XLXSCLHQ_WSJG) end as XLXSCLHQ_WSJG ");
                            SQL.Add("               from XLXSCLHQ j1,XLXSCLHQ j3");
                            // The left join keeps materials that have no XLXSBJDCLHQ price for
                            // sBJDID. Those fall back to the plain difference between the two
                            // tables.
                            SQL.Add("              left join XLXSBJDCLHQ on XLXSBJDCLHQ_BJDID=:pBJDIDD and XLXSBJDCLHQ_BJCLID=j3.XLXSCLHQ_BJCLID");
                            SQL.Add("              where j1.XLXSCLHQ_JGBID=:pJGBID1 and j3.XLXSCLHQ_JGBID=:pJGBID");
                            SQL.Add("                and j1.XLXSCLHQ_BJCLID=j3.XLXSCLHQ_BJCLID");
                            SQL.Add("             ) jj on XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                            SQL.ParamByName("pJGBID1").Value = sJGBID1;
                            SQL.ParamByName("pJGBID").Value = sJGBID;
                            SQL.ParamByName("pBJDIDD").Value = sBJDID.Trim();
                        }
                    }
                    else
                    {
                        // Passed sTBJCLID_JGBBJ/sLBJCLID_JGBBJ figures take precedence over the
                        // source chosen in sBJDHQLX.
                        if (!sTBJCLID_JGBBJ.Trim().Equals("") || !sLBJCLID_JGBBJ.Trim().Equals(""))
                        {
                            SQL.Add("  left join (");
                            SQL.Add("  select XLXSCLHQ_BJCLID,");
                            // Order matters here. The sTBJCLID/sLBJCLID material itself takes
                            // TJ/LJ directly, and a material processed from it (JGYBJCLID1) takes
                            // TJ/LJ × JGBL1 + fee. All others keep their stored price.
                            SQL.Add("  case when ISNULL(XLXSCLHQ_BJCLID, ' ') = :pTBJCLID then :pTJ ");
                            SQL.Add("  when isnull(XLXSCLHQ_JGYBJCLID1,' ')=:pTBJCLID then :pTJ*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF");
                            SQL.Add("  when ISNULL(XLXSCLHQ_BJCLID, ' ') = :pLBJCLID then :pLJ ");
                            SQL.Add("  when isnull(XLXSCLHQ_JGYBJCLID1,' ')=:pLBJCLID then :pLJ*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF");
                            SQL.Add("  else XLXSCLHQ_HSJG end as XLXSCLHQ_HSJG,");
                            // The WS price is derived from TJ/LJ using the material's ZZSL and
                            // rounded to BJCLPriceDecimal places. Example: TJ 113000 with ZZSL 13
                            // gives 100000.
                            SQL.Add("  case when ISNULL(XLXSCLHQ_BJCLID, ' ') = :pTBJCLID then roundfix(:pTJ/(1+XLXSBJCL_ZZSL/100.0)," + XLBJDUtils.BJCLPriceDecimal + ") ");
                            // For a processed material, the WS price is derived from the rounded
                            // net TJ, then multiplied by JGBL1 and increased by the WS fee.
                            // Example: TJ 113000, ZZSL 13, JGBL1 1.02 and a WS fee of 500 give
                            // 100000 × 1.02 + 500 = 102500.
                            SQL.Add("  when isnull(XLXSCLHQ_JGYBJCLID1,' ')=:pTBJCLID then roundfix(:pTJ/(1+XLXSBJCL_ZZSL/100.0)," + XLBJDUtils.BJCLPriceDecimal + ")*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF");
                            SQL.Add("  when ISNULL(XLXSCLHQ_BJCLID, ' ') = :pLBJCLID then roundfix(:pLJ/(1+XLXSBJCL_ZZSL/100.0)," + XLBJDUtils.BJCLPriceDecimal + ") ");
                            SQL.Add("  when isnull(XLXSCLHQ_JGYBJCLID1,' ')=:pLBJCLID then roundfix(:pLJ/(1+XLXSBJCL_ZZSL/100.0)," + XLBJDUtils.BJCLPriceDecimal + ")*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF");
                            SQL.Add("  else XLXSCLHQ_WSJG end as XLXSCLHQ_WSJG ");
                            SQL.Add("  from XLXSCLHQ ");
                            // XLXSBJCL supplies ZZSL. A material without an XLXSBJCL row has a
                            // null ZZSL, so its derived WS price is null and becomes 0 through the
                            // isnull in the pivot.
                            SQL.Add("  left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID");
                            // Only rows stored under sJGBID feed this source. The TBJCLID or
                            // LBJCLID material takes TJ or LJ only when sJGBID has a row for it;
                            // otherwise its column is priced at 0.
                            SQL.Add(" where XLXSCLHQ_JGBID=:pJGBID ) jj on  XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                            SQL.ParamByName("pTBJCLID").Value = sTBJCLID_JGBBJ;
                            SQL.ParamByName("pLBJCLID").Value = sLBJCLID_JGBBJ;
                            SQL.ParamByName("pTJ").Value = dTJ_JGBBJ;
                            SQL.ParamByName("pLJ").Value = dLJ_JGBBJ;
                            SQL.ParamByName("pJGBID").Value = sJGBID;
                        }
                        else
                        {
                            // sBJDHQLX chooses the source only when no TBJCLID/LBJCLID figures
                            // were passed. Its value was fixed before the loop, so it is the same
                            // for every template.
                            if (sBJDHQLX.Equals("BJRCLHQ"))
                            {
                                SQL.Add("      left join ");
                                SQL.Add("      (");
                                // For 'BJRCLHQ', materials listed for sBJFLID in XLXSBJFLBJRHQCL
                                // take the 'ZZZZZZZZ' price effective on sBJRQ. All other
                                // materials take the sJGBID price.
                                SQL.Add("               select XLXSBJCL_BJCLID as XLXSCLHQ_BJCLID,");
                                // A listed material with no effective 'ZZZZZZZZ' price gets null
                                // here and 0 in the pivot. It does not fall back to the sJGBID
                                // price.
                                SQL.Add("               case when isnull(XLXSBJFLBJRHQCL_BJCLID,' ')<>' ' then bjrclhq.CLJG else jgbclhq.CLJG end as XLXSCLHQ_WSJG, ");
                                SQL.Add("               case when isnull(XLXSBJFLBJRHQCL_BJCLID,' ')<>' ' then bjrclhq.HSJG else jgbclhq.HSJG end as XLXSCLHQ_HSJG  ");
                                // Driving from XLXSBJCL means that a column whose material has no
                                // XLXSBJCL row finds no price in this source and counts as 0.
                                SQL.Add("               from XLXSBJCL");
                                SQL.Add("               left join XLXSBJFLBJRHQCL on XLXSBJFLBJRHQCL_BJFLID=:pBJFLID and XLXSBJFLBJRHQCL_BJCLID=XLXSBJCL_BJCLID");
                                SQL.Add("               left join (");
                                SQL.Add("                    select BJCLID,XLXSCLHQ_WSJG as CLJG,XLXSCLHQ_HSJG as HSJG");
                                SQL.Add("                    from XLXSCLHQ,");
                                SQL.Add("                    (");
                                SQL.Add("                     select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS)as maxYXQS");
                                SQL.Add("                       from XLXSCLHQ");
                                SQL.Add("                      where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                                // Both date bounds reuse :pBJRQ, which is bound once with the
                                // quote date text.
                                SQL.Add("                        and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                                SQL.Add("                     group by XLXSCLHQ_BJCLID");
                                SQL.Add("                    ) a");
                                SQL.Add("                    where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                                SQL.Add("                    and XLXSCLHQ_BJCLID=BJCLID");
                                SQL.Add("                    and XLXSCLHQ_YXQS=maxYXQS");
                                SQL.Add("               )bjrclhq on bjrclhq.BJCLID=XLXSBJCL_BJCLID");
                                SQL.Add("               left join (");
                                SQL.Add("                    select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_WSJG as CLJG,XLXSCLHQ_HSJG as HSJG");
                                SQL.Add("                    from XLXSCLHQ");
                                // The JGBID <> 'ZZZZZZZZ' test excludes rows only when sJGBID
                                // itself has that value. Every unlisted material then counts as 0.
                                SQL.Add("                    where XLXSCLHQ_JGBID<>'ZZZZZZZZ' and XLXSCLHQ_JGBID=:pJGBID");
                                SQL.Add("               )jgbclhq on jgbclhq.BJCLID=XLXSBJCL_BJCLID");
                                // This source exposes BJCLID next to the two price names, so it is
                                // joined on JGB.BJCLID rather than on XLXSCLHQ_BJCLID.
                                SQL.Add("       ) JGB on JGB.BJCLID=XLJGCZBLM_BJCLID");
                                SQL.ParamByName("pBJFLID").Value = sBJFLID;
                                SQL.ParamByName("pBJRQ").Value = sBJRQ;
                                SQL.ParamByName("pJGBID").Value = sJGBID;
                            }
                            else if (sBJDHQLX.Equals("BJRHQ"))
                            {
                                // For 'BJRHQ', every material takes the 'ZZZZZZZZ' price effective
                                // on sBJRQ. A material without one counts as 0 through the isnull
                                // in the sums.
                                SQL.Add("      left join ");
                                SQL.Add("      (");
                                SQL.Add("                    select XLXSCLHQ_BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG");
                                SQL.Add("                    from XLXSCLHQ,");
                                SQL.Add("                    (");
                                SQL.Add("                     select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS)as maxYXQS");
                                SQL.Add("                       from XLXSCLHQ");
                                SQL.Add("                      where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                                SQL.Add("                        and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                                SQL.Add("                     group by XLXSCLHQ_BJCLID");
                                SQL.Add("                    ) a");
                                SQL.Add("                    where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                                SQL.Add("                    and XLXSCLHQ_BJCLID=BJCLID");
                                SQL.Add("                    and XLXSCLHQ_YXQS=maxYXQS");
                                SQL.Add("       ) JGB on JGB.XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                                SQL.ParamByName("pBJRQ").Value = sBJRQ;
                            }
                            else if (sBJDHQLX.Equals("BJDHQ"))
                            {
                                // For 'BJDHQ', prices come only from the XLXSBJDCLHQ rows of
                                // sBJDID, and missing ones count as 0.
                                SQL.Add("      left join ");
                                SQL.Add("      (");
                                SQL.Add("        select XLXSBJDCLHQ_BJCLID as XLXSCLHQ_BJCLID,XLXSBJDCLHQ_WSJG as XLXSCLHQ_WSJG,XLXSBJDCLHQ_HSJG as XLXSCLHQ_HSJG");
                                SQL.Add("          from XLXSBJDCLHQ");
                                // sBJDID is escaped and written in as a literal; it is not trimmed
                                // here.
                                SQL.Add("         where XLXSBJDCLHQ_BJDID='" + EscapeSqlText(sBJDID) + "'");
                                SQL.Add("       ) JGB on JGB.XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                            }
                            else
                            {
                                // Default: prices stored for sJGBID itself.
                                SQL.Add("  left join XLXSCLHQ on XLXSCLHQ_JGBID=:pJGBID and XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                                SQL.ParamByName("pJGBID").Value = sJGBID;
                            }
                        }
                    }
                    // Grouping by template id and version collapses all columns into the single
                    // pivoted row b.
                    SQL.Add("  where XLJGCZBLM_JGCZBID=:pJGCZBID");
                    SQL.Add("    and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID");
                    SQL.Add("    and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                    // Because the pivot sums, a column whose material joins several price rows
                    // receives the sum of those prices.
                    SQL.Add("  group by XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID");
                    // b has one row, or none when the template has no non-blank columns. In that
                    // case nothing is updated.
                    SQL.Add("   ) b ");
                    SQL.Add(" on( ");
                    // Only XLXSCLQD rows of this template id and version are updated.
                    SQL.Add("  a.XLXSCLQD_JGCZBID=:pJGCZBID and a.XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                    // Matching on both the parameters and the keys of b keeps every other
                    // template's rows out of the update.
                    SQL.Add(" and a.XLXSCLQD_JGCZBID=b.JGCZBID and a.XLXSCLQD_JGCZBBBID=b.JGCZBBBID ");
                    // With sBJDID given, only rows whose four key columns match an XLXSBJDMX line
                    // of sBJDID are recalculated. The lines must have XH >= iMinXH and fall within
                    // sBJDXHList when it is given. Other rows of the template keep their values.
                    if (!sBJDID.Trim().Equals(""))
                    {
                        SQL.Add(" and  exists (");
                        SQL.Add("select 1 ");
                        SQL.Add(" from XLXSBJDMX");
                        SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
                        if (!sBJDXHList.Trim().Equals(""))
                            SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                        SQL.Add("   and XLXSBJDMX_XH >= :piMinXH");
                        SQL.Add("   and XLXSBJDMX_XLXHID=a.XLXSCLQD_XLXHID and XLXSBJDMX_XLGGID=a.XLXSCLQD_XLGGID");
                        SQL.Add("   and XLXSBJDMX_XLBZID=a.XLXSCLQD_XLBZID and XLXSBJDMX_DYDJID=a.XLXSCLQD_DYDJID");
                        SQL.Add(" ) ");
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        SQL.ParamByName("piMinXH").Value = iMinXH;
                    }
                    SQL.Add(" ) ");
                    // Both totals are set in one update from the same pivot row, so they always
                    // come from the same price source.
                    SQL.Add(" when matched then update set a.XLXSCLQD_JGBWSCB= ");
                    if (!isClzjgb)
                    {
                        // The case wrapper is opened only when some column has BJHQ '1' (m),
                        // matching the close below. With isClzjgb the total is never marked
                        // negative.
                        if (1 == m)
                        {
                            SQL.Add(" (case ");
                        }
                        for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                        {
                            CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                            // A column with SLnn > 0 whose WS price came out 0 makes the whole
                            // total negative: the case yields -1, which multiplies the sum. The
                            // magnitude still holds the partial sum. Columns with BJRCLCB 'Y' are
                            // left out because the pivot forces their price to 0, and they would
                            // otherwise always trigger the flag.
                            if (BJHQ.Equals("1") && !BJRCLCB.Equals("Y") )
                            {
                                SQL.Add(string.Format(" when (a.XLXSCLQD_SL{0} > 0 and isnull(b.CLJG{0},0) = 0) then (-1) ", CLQDL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        if (1 == m)
                        {
                            SQL.Add(" else 1 end)*  ");
                        }
                    }
                    // The parentheses make the sign factor multiply the whole sum, not only its
                    // first term.
                    SQL.Add(" ( ");
                    // 'C1' rounds each column up before summing. Any other value, including 'C2'
                    // and 'C3', sums the exact products here; those modes round only at item
                    // level, further down.
                    if (sJSBLFS.Equals("C1"))
                    {                        
                        for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                        {
                            CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();                            
                            // With 'C1', each column is rounded up to iXSWS decimals before
                            // summing. Example with iXSWS 2: 12.341 → 1234.1 → 1235 → 12.35.
                            SQL.Add(string.Format("CEILING(RoundFix(a.XLXSCLQD_SL{0}*b.CLJG{0}*(1+a.XLXSCLQD_SHL{0}/100)*a.XLXSCLQD_CLJGBL{0}*{1},8))/{1}+", CLQDL.Replace("第", "").Replace("列", ""), Math.Pow(10, iXSWS)));
                        }
                    }
                    else
                    {                        
                        for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                        {
                            CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            // Column cost = SLnn × price × (1 + SHLnn/100) × CLJGBLnn. Example: SL
                            // 0.5, price 60, SHL 2 and CLJGBL 1 give 30.6.
                            SQL.Add(string.Format("a.XLXSCLQD_SL{0}*b.CLJG{0}*(1+a.XLXSCLQD_SHL{0}/100)*a.XLXSCLQD_CLJGBL{0}+", CLQDL.Replace("第", "").Replace("列", "")));
                        }
                    }
                    // Each term ends with '+', so the list is closed with 0. A template with no
                    // columns therefore yields 0.
                    SQL.Add("0), ");

                    // The HS total repeats the WS sign test, which still checks the WS price
                    // CLJGnn. A column with an HS price of 0 but a nonzero WS price does not flip
                    // the HS total. A column whose WS price is 0 flips the HS total even when its
                    // HS price is nonzero.
                    SQL.Add("                    a.XLXSCLQD_JGBHSCB=");
                    if (!isClzjgb)
                    {
                        if (1 == m)
                        {
                            SQL.Add(" (case ");
                        }
                        for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                        {
                            CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                            if (BJHQ.Equals("1") && !BJRCLCB.Equals("Y"))
                            {
                                SQL.Add(string.Format(" when (a.XLXSCLQD_SL{0} > 0 and isnull(b.CLJG{0},0) = 0) then (-1) ", CLQDL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        if (1 == m)
                        {
                            SQL.Add(" else 1 end)*  ");
                        }
                    }
                    SQL.Add(" ( ");
                    if (sJSBLFS.Equals("C1"))
                    {                        
                        for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                        {
                            CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            SQL.Add(string.Format("CEILING(RoundFix(a.XLXSCLQD_SL{0}*b.HSJG{0}*(1+a.XLXSCLQD_SHL{0}/100)*a.XLXSCLQD_CLJGBL{0}*{1},8))/{1}+", CLQDL.Replace("第", "").Replace("列", ""), Math.Pow(10, iXSWS)));
                        }
                    }
                    else
                    {
                        for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                        {
                            CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            SQL.Add(string.Format("a.XLXSCLQD_SL{0}*b.HSJG{0}*(1+a.XLXSCLQD_SHL{0}/100)*a.XLXSCLQD_CLJGBL{0}+", CLQDL.Replace("第", "").Replace("列", "")));
                        }
                    }
                    // With no offset, a flagged row whose sum is 0 stays 0, since -1 × 0 is 0. The
                    // flag is therefore not visible on that row.
                    SQL.Add("0) ");
                    SQL.ParamByName("pJGCZBID").Value = XLXSCLQD_JGCZBID;
                    SQL.ParamByName("pJGCZBBBID").Value = XLXSCLQD_JGCZBBBID;
                    // 'B' templates end here. The BJHQ '2' pass exists only in the other branch.
                    dberp.ExecSQL(SQL);
                }
                else
                {
                    // This branch prices only BJHQ '1' columns in the first merge. BJHQ '2'
                    // columns are added by the second pass below when bUseWLHQ, and contribute
                    // nothing otherwise.
                    SQL.Clear();
                    SQL.Add(" merge into XLXSCLQD a ");
                    SQL.Add(" using  ");
                    SQL.Add(" (");
                    SQL.Add("  select XLJGCZBLM_JGCZBID as JGCZBID, XLJGCZBLM_JGCZBBBID as JGCZBBBID,");
                    for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                    {
                        CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                        BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                        // Only BJHQ '1' columns are pivoted, so the update below may refer to
                        // CLJGnn/HSJGnn for those suffixes only.
                        if (BJHQ.Equals("1"))
                        {
                            SQL.Add(string.Format(" sum(case when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSCLHQ_WSJG,0.0) else 0.0 end  * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end ) as CLJG{1},", CLQDL, CLQDL.Replace("第", "").Replace("列", "")));
                            SQL.Add(string.Format(" sum(case when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSCLHQ_HSJG,0.0) else 0.0 end  * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end ) as HSJG{1},", CLQDL, CLQDL.Replace("第", "").Replace("列", "")));
                        }
                    }
                    SQL.Add("   ' ' as MJBZ ");
                    SQL.Add("  from XLJGCZBLM ");
                    if (isClzjgb)
                    {
                        SQL.Add("  left join (");
                        // These price sources repeat the ones in the 'B' branch line for line. A
                        // change to one source has to be made in both branches, or the two
                        // template kinds will be priced differently.
                        if (!sTBJCLID_JGBBJ.Trim().Equals("") || !sLBJCLID_JGBBJ.Trim().Equals(""))
                        {
                            SQL.Add("             select j3.XLXSCLHQ_BJCLID as XLXSCLHQ_BJCLID,");
                            SQL.Add("         case when ISNULL(j3.XLXSCLHQ_BJCLID, ' ') = :pTBJCLID then :pTJ - j1.XLXSCLHQ_HSJG ");
                            SQL.Add("         when ISNULL(j3.XLXSCLHQ_BJCLID, ' ') = :pLBJCLID then :pLJ - j1.XLXSCLHQ_HSJG else j3.XLXSCLHQ_HSJG-j1.XLXSCLHQ_HSJG end as XLXSCLHQ_HSJG,");
                            SQL.Add("         case when ISNULL(j3.XLXSCLHQ_BJCLID, ' ') = :pTBJCLID then :pTJ - j1.XLXSCLHQ_WSJG ");
                            SQL.Add("         when ISNULL(j3.XLXSCLHQ_BJCLID, ' ') = :pLBJCLID then :pLJ - j1.XLXSCLHQ_WSJG else j3.XLXSCLHQ_WSJG-j1.XLXSCLHQ_WSJG end as XLXSCLHQ_WSJG ");
                            SQL.ParamByName("pTBJCLID").Value = sTBJCLID_JGBBJ;
                            SQL.ParamByName("pLBJCLID").Value = sLBJCLID_JGBBJ;
                            SQL.ParamByName("pTJ").Value = dTJ_JGBBJ;
                            SQL.ParamByName("pLJ").Value = dLJ_JGBBJ;
                            SQL.Add("               from XLXSCLHQ j1,XLXSCLHQ j3");
                            SQL.Add("              where j1.XLXSCLHQ_JGBID=:pJGBID1 and j3.XLXSCLHQ_JGBID=:pJGBID");
                            SQL.Add("                and j1.XLXSCLHQ_BJCLID=j3.XLXSCLHQ_BJCLID");
                            SQL.Add("             ) jj on XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                            SQL.ParamByName("pJGBID1").Value = sJGBID1;
                            SQL.ParamByName("pJGBID").Value = sJGBID;
                        }
                        else if (sBJDID.Trim().Equals(""))
                        {
                            SQL.Add("             select j3.XLXSCLHQ_BJCLID as XLXSCLHQ_BJCLID,");
                            SQL.Add("           j3.XLXSCLHQ_HSJG-j1.XLXSCLHQ_HSJG as XLXSCLHQ_HSJG,j3.XLXSCLHQ_WSJG-j1.XLXSCLHQ_WSJG as XLXSCLHQ_WSJG");
                            SQL.Add("               from XLXSCLHQ j1,XLXSCLHQ j3");
                            SQL.Add("              where j1.XLXSCLHQ_JGBID=:pJGBID1 and j3.XLXSCLHQ_JGBID=:pJGBID");
                            SQL.Add("                and j1.XLXSCLHQ_BJCLID=j3.XLXSCLHQ_BJCLID");
                            SQL.Add("             ) jj on XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                            SQL.ParamByName("pJGBID1").Value = sJGBID1;
                            SQL.ParamByName("pJGBID").Value = sJGBID;
                        }
                        else
                        {
                            SQL.Add("             select j3.XLXSCLHQ_BJCLID as XLXSCLHQ_BJCLID,");
                            SQL.Add("           case when isnull(XLXSBJDCLHQ_BJCLID,' ')=' ' then (j3.XLXSCLHQ_HSJG-j1.XLXSCLHQ_HSJG) else (XLXSBJDCLHQ_HSJG-j1.XLXSCLHQ_HSJG) end as XLXSCLHQ_HSJG,");
                            SQL.Add("           case when isnull(XLXSBJDCLHQ_BJCLID,' ')=' ' then (j3.XLXSCLHQ_WSJG-j1.XLXSCLHQ_WSJG) else (XLXSBJDCLHQ_WSJG-j1.XLXSCLHQ_WSJG) end as XLXSCLHQ_WSJG ");
                            SQL.Add("               from XLXSCLHQ j1,XLXSCLHQ j3");
                            SQL.Add("              left join XLXSBJDCLHQ on XLXSBJDCLHQ_BJDID=:pBJDIDD and XLXSBJDCLHQ_BJCLID=j3.XLXSCLHQ_BJCLID");
                            SQL.Add("              where j1.XLXSCLHQ_JGBID=:pJGBID1 and j3.XLXSCLHQ_JGBID=:pJGBID");
                            SQL.Add("                and j1.XLXSCLHQ_BJCLID=j3.XLXSCLHQ_BJCLID");
                            SQL.Add("             ) jj on XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                            SQL.ParamByName("pJGBID1").Value = sJGBID1;
                            SQL.ParamByName("pJGBID").Value = sJGBID;
                            SQL.ParamByName("pBJDIDD").Value = sBJDID.Trim();
                        }
                    }
                    else
                    {
                        if (!sTBJCLID_JGBBJ.Trim().Equals("") || !sLBJCLID_JGBBJ.Trim().Equals(""))
                        {
                            SQL.Add("  left join (");
                            SQL.Add("  select XLXSCLHQ_BJCLID,");
                            SQL.Add("  case when ISNULL(XLXSCLHQ_BJCLID, ' ') = :pTBJCLID then :pTJ ");
                            SQL.Add("  when isnull(XLXSCLHQ_JGYBJCLID1,' ')=:pTBJCLID then :pTJ*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF");
                            SQL.Add("  when ISNULL(XLXSCLHQ_BJCLID, ' ') = :pLBJCLID then :pLJ ");
                            SQL.Add("  when isnull(XLXSCLHQ_JGYBJCLID1,' ')=:pLBJCLID then :pLJ*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF");
                            SQL.Add("  else XLXSCLHQ_HSJG end as XLXSCLHQ_HSJG,");
                            SQL.Add("  case when ISNULL(XLXSCLHQ_BJCLID, ' ') = :pTBJCLID then roundfix(:pTJ/(1+XLXSBJCL_ZZSL/100.0)," + XLBJDUtils.BJCLPriceDecimal + ") ");
                            SQL.Add("  when isnull(XLXSCLHQ_JGYBJCLID1,' ')=:pTBJCLID then roundfix(:pTJ/(1+XLXSBJCL_ZZSL/100.0)," + XLBJDUtils.BJCLPriceDecimal + ")*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF");
                            SQL.Add("  when ISNULL(XLXSCLHQ_BJCLID, ' ') = :pLBJCLID then roundfix(:pLJ/(1+XLXSBJCL_ZZSL/100.0)," + XLBJDUtils.BJCLPriceDecimal + ") ");
                            SQL.Add("  when isnull(XLXSCLHQ_JGYBJCLID1,' ')=:pLBJCLID then roundfix(:pLJ/(1+XLXSBJCL_ZZSL/100.0)," + XLBJDUtils.BJCLPriceDecimal + ")*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF");
                            SQL.Add("  else XLXSCLHQ_WSJG end as XLXSCLHQ_WSJG ");
                            SQL.Add("  from XLXSCLHQ ");
                            SQL.Add("  left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID");
                            SQL.Add(" where XLXSCLHQ_JGBID=:pJGBID ) jj on  XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                            SQL.ParamByName("pTBJCLID").Value = sTBJCLID_JGBBJ;
                            SQL.ParamByName("pLBJCLID").Value = sLBJCLID_JGBBJ;
                            SQL.ParamByName("pTJ").Value = dTJ_JGBBJ;
                            SQL.ParamByName("pLJ").Value = dLJ_JGBBJ;
                            SQL.ParamByName("pJGBID").Value = sJGBID;
                        }
                        else
                        {
                            if (sBJDHQLX.Equals("BJRCLHQ"))
                            {
                                SQL.Add("      left join ");
                                SQL.Add("      (");
                                SQL.Add("               select XLXSBJCL_BJCLID as XLXSCLHQ_BJCLID,");
                                SQL.Add("               case when isnull(XLXSBJFLBJRHQCL_BJCLID,' ')<>' ' then bjrclhq.CLJG else jgbclhq.CLJG end as XLXSCLHQ_WSJG, ");
                                SQL.Add("               case when isnull(XLXSBJFLBJRHQCL_BJCLID,' ')<>' ' then bjrclhq.HSJG else jgbclhq.HSJG end as XLXSCLHQ_HSJG  ");
                                SQL.Add("               from XLXSBJCL");
                                SQL.Add("               left join XLXSBJFLBJRHQCL on XLXSBJFLBJRHQCL_BJFLID=:pBJFLID and XLXSBJFLBJRHQCL_BJCLID=XLXSBJCL_BJCLID");
                                SQL.Add("               left join (");
                                SQL.Add("                    select BJCLID,XLXSCLHQ_WSJG as CLJG,XLXSCLHQ_HSJG as HSJG");
                                SQL.Add("                    from XLXSCLHQ,");
                                SQL.Add("                    (");
                                SQL.Add("                     select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS)as maxYXQS");
                                SQL.Add("                       from XLXSCLHQ");
                                SQL.Add("                      where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                                SQL.Add("                        and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                                SQL.Add("                     group by XLXSCLHQ_BJCLID");
                                SQL.Add("                    ) a");
                                SQL.Add("                    where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                                SQL.Add("                    and XLXSCLHQ_BJCLID=BJCLID");
                                SQL.Add("                    and XLXSCLHQ_YXQS=maxYXQS");
                                SQL.Add("               )bjrclhq on bjrclhq.BJCLID=XLXSBJCL_BJCLID");
                                SQL.Add("               left join (");
                                SQL.Add("                    select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_WSJG as CLJG,XLXSCLHQ_HSJG as HSJG");
                                SQL.Add("                    from XLXSCLHQ");
                                SQL.Add("                    where XLXSCLHQ_JGBID<>'ZZZZZZZZ' and XLXSCLHQ_JGBID=:pJGBID");
                                SQL.Add("               )jgbclhq on jgbclhq.BJCLID=XLXSBJCL_BJCLID");
                                SQL.Add("       ) JGB on JGB.BJCLID=XLJGCZBLM_BJCLID");
                                SQL.ParamByName("pBJFLID").Value = sBJFLID;
                                SQL.ParamByName("pBJRQ").Value = sBJRQ;
                                SQL.ParamByName("pJGBID").Value = sJGBID;
                            }
                            else if (sBJDHQLX.Equals("BJRHQ"))
                            {
                                SQL.Add("      left join ");
                                SQL.Add("      (");
                                SQL.Add("                    select XLXSCLHQ_BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG");
                                SQL.Add("                    from XLXSCLHQ,");
                                SQL.Add("                    (");
                                SQL.Add("                     select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS)as maxYXQS");
                                SQL.Add("                       from XLXSCLHQ");
                                SQL.Add("                      where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                                SQL.Add("                        and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                                SQL.Add("                     group by XLXSCLHQ_BJCLID");
                                SQL.Add("                    ) a");
                                SQL.Add("                    where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                                SQL.Add("                    and XLXSCLHQ_BJCLID=BJCLID");
                                SQL.Add("                    and XLXSCLHQ_YXQS=maxYXQS");
                                SQL.Add("       ) JGB on JGB.XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                                SQL.ParamByName("pBJRQ").Value = sBJRQ;
                            }
                            else if (sBJDHQLX.Equals("BJDHQ"))
                            {
                                SQL.Add("      left join ");
                                SQL.Add("      (");
                                SQL.Add("        select XLXSBJDCLHQ_BJCLID as XLXSCLHQ_BJCLID,XLXSBJDCLHQ_WSJG as XLXSCLHQ_WSJG,XLXSBJDCLHQ_HSJG as XLXSCLHQ_HSJG");
                                SQL.Add("          from XLXSBJDCLHQ");
                                SQL.Add("         where XLXSBJDCLHQ_BJDID='" + EscapeSqlText(sBJDID) + "'");
                                SQL.Add("       ) JGB on JGB.XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                            }
                            else
                            {
                                SQL.Add("  left join XLXSCLHQ on XLXSCLHQ_JGBID=:pJGBID and XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                                SQL.ParamByName("pJGBID").Value = sJGBID;
                            }
                        }
                    }
                    // The source still reads every non-blank column of the template, but only BJHQ
                    // '1' columns were pivoted. Grouping still yields a single row.
                    SQL.Add("  where XLJGCZBLM_JGCZBID=:pJGCZBID");
                    SQL.Add("    and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID");
                    SQL.Add("    and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                    SQL.Add("  group by XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID");
                    SQL.Add("   ) b ");
                    SQL.Add(" on( ");
                    SQL.Add("  a.XLXSCLQD_JGCZBID=:pJGCZBID and a.XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                    SQL.Add(" and a.XLXSCLQD_JGCZBID=b.JGCZBID and a.XLXSCLQD_JGCZBBBID=b.JGCZBBBID ");
                    if (!sBJDID.Trim().Equals(""))
                    {
                        SQL.Add(" and  exists (");
                        SQL.Add("select 1 ");
                        SQL.Add(" from XLXSBJDMX");
                        SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
                        if (!sBJDXHList.Trim().Equals(""))
                            SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                        SQL.Add("   and XLXSBJDMX_XH >= :piMinXH");
                        SQL.Add("   and XLXSBJDMX_XLXHID=a.XLXSCLQD_XLXHID and XLXSBJDMX_XLGGID=a.XLXSCLQD_XLGGID");
                        SQL.Add("   and XLXSBJDMX_XLBZID=a.XLXSCLQD_XLBZID and XLXSBJDMX_DYDJID=a.XLXSCLQD_DYDJID");
                        SQL.Add(" ) ");
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        SQL.ParamByName("piMinXH").Value = iMinXH;
                    }
                    SQL.Add(" ) ");
                    // These references carry no a. or b. prefix. SLnn, SHLnn and CLJGBLnn exist
                    // only in the target and CLJGnn only in b, so each name resolves to exactly
                    // one side.
                    SQL.Add(" when matched then update set a.XLXSCLQD_JGBWSCB= ");
                    if (!isClzjgb)
                    {
                        if (1 == m)
                        {
                            SQL.Add(" (case ");
                        }
                        for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                        {
                            CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                            if (BJHQ.Equals("1") && !BJRCLCB.Equals("Y"))
                            {
                                // BJHQ '2' columns are never tested here. Their missing prices are
                                // flagged in the second pass instead.
                                SQL.Add(string.Format(" when (XLXSCLQD_SL{0} > 0 and isnull(CLJG{0},0) = 0) then (-1) ", CLQDL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        if (1 == m)
                        {
                            SQL.Add(" else 1 end)*  ");
                        }
                    }
                    SQL.Add(" ( ");
                    if (sJSBLFS.Equals("C1"))
                    {
                        for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                        {
                            CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            // Only BJHQ '1' columns contribute to this total. A BJHQ '2' column
                            // adds nothing until the second pass.
                            if (BJHQ.Equals("1"))
                            {
                                // Uses the same per-column rounding up as the 'B' branch,
                                // restricted to BJHQ '1' columns.
                                SQL.Add(string.Format("CEILING(RoundFix(XLXSCLQD_SL{0}*CLJG{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*{1},8))/{1}+", CLQDL.Replace("第", "").Replace("列", ""), Math.Pow(10, iXSWS)));
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                        {
                            CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            if (BJHQ.Equals("1"))
                            {
                                SQL.Add(string.Format("XLXSCLQD_SL{0}*CLJG{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}+", CLQDL.Replace("第", "").Replace("列", "")));
                            }
                        }
                    }
                    // The list is closed with 1.0 instead of 0 when bUseWLHQ, because a second
                    // pass for the BJHQ '2' columns follows. The extra 1 keeps the stored total
                    // nonzero even when every BJHQ '1' column sums to 0, so the -1 sign set by the
                    // case above survives into that pass. The second pass takes abs(total) - 1.0
                    // to get the sum back. Example: columns summing to 250 store 251, or -251 when
                    // a column with SL > 0 had no price.
                    if (bUseWLHQ)
                    {
                        SQL.Add("1.0), ");
                    }
                    else
                        SQL.Add("0), ");

                    SQL.Add(" a.XLXSCLQD_JGBHSCB=");
                    if (!isClzjgb)
                    {
                        if (1 == m)
                        {
                            SQL.Add(" (case ");
                        }
                        for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                        {
                            CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                            if (BJHQ.Equals("1") && !BJRCLCB.Equals("Y"))
                            {
                                SQL.Add(string.Format(" when (XLXSCLQD_SL{0} > 0 and isnull(CLJG{0},0) = 0) then (-1) ", CLQDL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        if (1 == m)
                        {
                            SQL.Add(" else 1 end)*  ");
                        }
                    }
                    SQL.Add(" ( ");
                    if (sJSBLFS.Equals("C1"))
                    {
                        for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                        {
                            CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            if (BJHQ.Equals("1"))
                            {
                                SQL.Add(string.Format("CEILING(RoundFix(XLXSCLQD_SL{0}*HSJG{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*{1},8))/{1}+", CLQDL.Replace("第", "").Replace("列", ""), Math.Pow(10, iXSWS)));
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                        {
                            CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            if (BJHQ.Equals("1"))
                            {
                                SQL.Add(string.Format("XLXSCLQD_SL{0}*HSJG{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}+", CLQDL.Replace("第", "").Replace("列", "")));
                            }
                        }
                    }
                    // Same 1.0 offset for the HS total, stripped again by the second pass.
                    if (bUseWLHQ)
                    {
                        SQL.Add("1.0) ");
                    }
                    else
                        SQL.Add("0) ");
                    SQL.ParamByName("pJGCZBID").Value = XLXSCLQD_JGCZBID;
                    SQL.ParamByName("pJGCZBBBID").Value = XLXSCLQD_JGCZBBBID;
                    // When bUseWLHQ is true, every matched row now holds its sum plus 1.0,
                    // possibly negated. The pass below must run before anything reads these
                    // totals.
                    dberp.ExecSQL(SQL);

                    // The same flag chose the 1.0 closing above, so the offset is added and
                    // stripped under one condition.
                    if (bUseWLHQ)
                    {
                        // Built to count the qualifying columns and, beyond 20, to drive the
                        // staging batches. The single-merge branch walks dsIn1 again instead of
                        // using this list.
                        string sCLQDLWL = string.Empty;
                        // Collects the suffixes of BJHQ '2' columns not excluded by BJRCLCB 'Y',
                        // e.g. '05,07,'. The trailing comma is trimmed below.
                        for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                        {
                            CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                            if (BJHQ.Equals("2") && !BJRCLCB.Equals("Y"))
                                sCLQDLWL += CLQDL.Replace("第", "").Replace("列", "") + ",";
                        }

                        // When no column qualifies, sCLQDLWL is empty. Split still returns one
                        // empty element, so Length is 1 and the single-merge branch below runs. It
                        // has to run even then, because it is the pass that strips the 1.0 offset
                        // from both totals.
                        sCLQDLWL = sCLQDLWL.TrimEnd(',');

                        string[] clqdlWLArr = sCLQDLWL.Split(',');

                        //价格数量多的整体不能一起查询
                        if (clqdlWLArr.Length <= 20)
                        {
                            // Each qualifying column adds its own joined subquery (c{nn}, and
                            // d{nn} for 'BJDHQ'), keyed by its XLXSCLQDWL_WLIDnn.
                            SQL.Clear();
                            SQL.Add(" merge into XLXSCLQD a ");
                            SQL.Add(" using  ");
                            SQL.Add(" (");
                            // b holds one row per XLXSCLQD row of the template. Each row is keyed
                            // by the four item columns and carries WSJGnn and HSJGnn for every
                            // qualifying column.
                            SQL.Add("  select XLXSCLQD_XLXHID as XLXHID,XLXSCLQD_XLGGID as XLGGID,XLXSCLQD_XLBZID as XLBZID, XLXSCLQD_DYDJID as DYDJID, ");

                            for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                            {
                                CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                                BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                                BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                                if (BJHQ.Equals("2") && !BJRCLCB.Equals("Y"))//当前 定项挂设品种 走另外的取价逻辑
                                {
                                    if (sBJDHQLX.Equals("BJDHQ"))
                                    {
                                        // With per-sBJDID material prices, a price in XLXSBJDWLHQ
                                        // (d) wins. Otherwise the general price (c) is used, and 0
                                        // when neither exists.
                                        SQL.Add(string.Format("case when isnull(d{0}.XLXSBJDWLHQ_WLID,' ')<>' ' then isnull(d{0}.WSJG,0) else isnull(c{0}.WSJG,0) end as WSJG{0}, ", CLQDL.Replace("第", "").Replace("列", "")));
                                        SQL.Add(string.Format("case when isnull(d{0}.XLXSBJDWLHQ_WLID,' ')<>' ' then isnull(d{0}.HSJG,0) else isnull(c{0}.HSJG,0) end as HSJG{0}, ", CLQDL.Replace("第", "").Replace("列", "")));
                                    }
                                    else
                                    {
                                        // Otherwise only the general material price subquery c is
                                        // used, and a missing price becomes 0.
                                        SQL.Add(string.Format("  isnull(c{0}.XLXSWLHQ_WSJG,0) as WSJG{0},isnull(c{0}.XLXSWLHQ_HSJG,0) as HSJG{0},", CLQDL.Replace("第", "").Replace("列", "")));
                                    }
                                }
                            }
                            SQL.Add("  ' ' as MJBZ ");
                            // Every XLXSCLQD row of the template appears in b, even without an
                            // XLXSCLQDWL row. Its columns then find no material and are priced at
                            // 0.
                            SQL.Add("  from XLXSCLQD");
                            // XLXSCLQDWL holds the material id of each column (XLXSCLQDWL_WLIDnn)
                            // for the same row, matched on template, version, JGCZBXH and DRHH.
                            SQL.Add("  left join XLXSCLQDWL on XLXSCLQDWL_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQDWL_JGCZBBBID=XLXSCLQD_JGCZBBBID and XLXSCLQDWL_JGCZBXH=XLXSCLQD_JGCZBXH and XLXSCLQDWL_DRHH=XLXSCLQD_DRHH");

                            for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                            {
                                CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                                BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                                BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                                if (BJHQ.Equals("2") && !BJRCLCB.Equals("Y"))//当前 定项挂设品种 走另外的取价逻辑
                                {
                                    // sBJDHQLX is fixed for the whole run, so every qualifying
                                    // column gets the same kind of price join.
                                    if (sBJDHQLX.Equals("BJDHQ"))
                                    {
                                        SQL.Add(" left join ");
                                        SQL.Add(" (");
                                        SQL.Add("  select XLXSBJDWLHQ_WLID,");
                                        // Same rebuild from TJ/LJ as in the consistency check, so
                                        // processed materials are priced here by the same formula.
                                        SQL.Add("case when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='" + sTBJCLID_BJLYBJDD + "' then " + TJ + "*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_WSJGF");
                                        SQL.Add("     when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='" + sLBJCLID_BJLYBJDD + "' then " + LJ + "*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_WSJGF");
                                        SQL.Add("              else XLXSBJDWLHQ_WSJG end as WSJG, ");
                                        SQL.Add("case when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='" + sTBJCLID_BJLYBJDD + "' then " + TJ + "*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_HSJGF");
                                        SQL.Add("     when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='" + sLBJCLID_BJLYBJDD + "' then " + LJ + "*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_HSJGF");
                                        SQL.Add("              else XLXSBJDWLHQ_HSJG end as HSJG ");
                                        SQL.Add("    from XLXSBJDWLHQ");
                                        // These joins add no output columns. A WLID linked to
                                        // several XLXSBJCLWL rows appears once per link.
                                        SQL.Add("    left join XLXSBJCLWL on XLXSBJCLWL_WLID=XLXSBJDWLHQ_WLID");
                                        SQL.Add("    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID");
                                        SQL.Add("   where XLXSBJDWLHQ_BJDID='" + EscapeSqlText(sBJDID) + "'");
                                        // d{nn} joins on this column's own material id, so each
                                        // column can use a different material.
                                        SQL.Add(string.Format(") d{0} on d{0}.XLXSBJDWLHQ_WLID=XLXSCLQDWL_WLID{0} ", CLQDL.Replace("第", "").Replace("列", "")));

                                        SQL.Add(" left join");
                                        SQL.Add(" (");
                                        SQL.Add("  select XLXSWLHQ_WLID,");
                                        SQL.Add("case when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='" + sTBJCLID_BJLYBJDD + "' then " + TJ + "*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF");
                                        SQL.Add("     when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='" + sLBJCLID_BJLYBJDD + "' then " + LJ + "*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF");
                                        SQL.Add("              else XLXSWLHQ_WSJG end as WSJG, ");
                                        SQL.Add("case when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='" + sTBJCLID_BJLYBJDD + "' then " + TJ + "*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF");
                                        SQL.Add("     when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='" + sLBJCLID_BJLYBJDD + "' then " + LJ + "*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF");
                                        SQL.Add("              else XLXSWLHQ_HSJG end as HSJG ");
                                        SQL.Add("    from XLXSWLHQ,");
                                        SQL.Add("    (");
                                        SQL.Add("     select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS");
                                        SQL.Add("       from XLXSWLHQ");
                                        SQL.Add("      where XLXSWLHQ_JGBID=' '");
                                        // :pRQ is shared by every column's subquery. It is bound
                                        // once per qualifying column, always with the same value.
                                        SQL.Add("        and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)");
                                        SQL.Add("      group by XLXSWLHQ_WLID");
                                        // The per-column alias a{nn} lets several copies of this
                                        // subquery sit in one statement.
                                        SQL.Add(string.Format(") a{0} ", CLQDL.Replace("第", "").Replace("列", "")));
                                        SQL.Add("    left join XLXSBJCLWL on XLXSBJCLWL_WLID=WLID");
                                        SQL.Add("    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID");
                                        SQL.Add("  where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_WLID=WLID and XLXSWLHQ_YXQS=maxYXQS");
                                        SQL.Add(string.Format(") c{0} on c{0}.XLXSWLHQ_WLID=XLXSCLQDWL_WLID{0} ", CLQDL.Replace("第", "").Replace("列", "")));
                                        // The general material price is taken as effective on the
                                        // current server date, not on sBJRQ.
                                        SQL.ParamByName("pRQ").Value = System.DateTime.Now.ToShortDateString();
                                    }
                                    else
                                    {
                                        SQL.Add(" left join");
                                        SQL.Add(" (");
                                        SQL.Add("  select XLXSWLHQ_WLID,");
                                        // A material processed from a BJCLID in clcjWSPriceDic
                                        // gets its price rebuilt as that BJCLID's sJGBID price ×
                                        // JGBL1 + fee, with one when-branch per key. The keys were
                                        // escaped when loaded because they are written into the
                                        // SQL as quoted text. With an empty dictionary, the stored
                                        // price is used as is.
                                        if (clcjWSPriceDic.Count > 0)
                                        {
                                            SQL.Add(" case ");
                                            // Each key produces its own when-branch, and a row's
                                            // JGYBJCLID1 can equal at most one key. The order in
                                            // which the dictionary returns the keys therefore does
                                            // not change the price.
                                            foreach (string sJGYBJCLID in clcjWSPriceDic.Keys)
                                            {
                                                SQL.Add(string.Format(" when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF", sJGYBJCLID, clcjWSPriceDic[sJGYBJCLID]));
                                            }
                                            // Rows whose JGYBJCLID1 is blank or matches no key
                                            // keep their stored XLXSWLHQ_WSJG.
                                            SQL.Add(" else XLXSWLHQ_WSJG end as XLXSWLHQ_WSJG, ");
                                        }
                                        else
                                        {
                                            SQL.Add(" XLXSWLHQ_WSJG, ");
                                        }
                                        if (clcjHSPriceDic.Count > 0)
                                        {
                                            SQL.Add(" case ");
                                            foreach (string sJGYBJCLID in clcjHSPriceDic.Keys)
                                            {
                                                SQL.Add(string.Format(" when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF", sJGYBJCLID, clcjHSPriceDic[sJGYBJCLID]));
                                            }
                                            // The HS case uses the HS map and the HS fee, key for
                                            // key like the WS case.
                                            SQL.Add(" else XLXSWLHQ_HSJG end as XLXSWLHQ_HSJG ");
                                        }
                                        else
                                        {
                                            SQL.Add(" XLXSWLHQ_HSJG ");
                                        }
                                        SQL.Add("   from XLXSWLHQ");
                                        SQL.Add("    left join XLXSBJCLWL on XLXSBJCLWL_WLID=XLXSWLHQ_WLID");
                                        SQL.Add("    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID");
                                        // where 1=1 lets both filter variants below start with
                                        // 'and'.
                                        SQL.Add("      where 1=1");
                                        // When NeedBasePriceAllocation() is true, material prices
                                        // come from rows stored for sJGBID. Otherwise they come
                                        // from the general rows (JGBID ' ') effective today.
                                        if (NeedBasePriceAllocation())
                                        {
                                            SQL.Add("    and XLXSWLHQ_JGBID=:pJGBID_JJFP");
                                            SQL.ParamByName("pJGBID_JJFP").Value = sJGBID;
                                        }
                                        else
                                        {
                                            SQL.Add("    and XLXSWLHQ_JGBID=' '");
                                            // Unlike the BJDHQ subquery, no latest-start step is
                                            // applied here. Every general row of the WLID that is
                                            // effective today takes part in the join.
                                            SQL.Add("    and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)");
                                            SQL.ParamByName("pRQ").Value = System.DateTime.Now.ToShortDateString();
                                        }
                                        SQL.Add(string.Format(") c{0} on c{0}.XLXSWLHQ_WLID=XLXSCLQDWL_WLID{0} ", CLQDL.Replace("第", "").Replace("列", "")));
                                    }
                                }
                            }

                            // Rows are selected by template and version only, with no WPID filter.
                            SQL.Add("  where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID ");
                            SQL.Add("   ) b ");
                            SQL.Add(" on( ");
                            SQL.Add("  a.XLXSCLQD_JGCZBID=:pJGCZBID and a.XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            // b holds one row per XLXSCLQD row of the template, joined back on the
                            // four key columns.
                            SQL.Add(" and a.XLXSCLQD_XLXHID=b.XLXHID and a.XLXSCLQD_XLGGID=b.XLGGID ");
                            // The unprefixed XLBZID and DYDJID can only be the aliases of b, and
                            // XLXSCLQD_XLBZID and XLXSCLQD_DYDJID only the target's columns. The
                            // pairing therefore matches the way the other two keys are written.
                            SQL.Add(" and XLBZID=XLXSCLQD_XLBZID and DYDJID=XLXSCLQD_DYDJID ");
                            if (!sBJDID.Trim().Equals(""))
                            {
                                SQL.Add(" and  exists (");
                                SQL.Add("select 1 ");
                                SQL.Add(" from XLXSBJDMX");
                                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
                                if (!sBJDXHList.Trim().Equals(""))
                                    SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                                SQL.Add("   and XLXSBJDMX_XH >= :piMinXH");
                                SQL.Add("   and XLXSBJDMX_XLXHID=a.XLXSCLQD_XLXHID and XLXSBJDMX_XLGGID=a.XLXSCLQD_XLGGID");
                                SQL.Add("   and XLXSBJDMX_XLBZID=a.XLXSCLQD_XLBZID and XLXSBJDMX_DYDJID=a.XLXSCLQD_DYDJID");
                                SQL.Add(" ) ");
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                SQL.ParamByName("piMinXH").Value = iMinXH;
                            }
                            SQL.Add(" ) ");
                            SQL.Add(" when matched then update set a.XLXSCLQD_JGBWSCB= ");
                            // Second pass over values already written by the first merge. A value
                            // that is already negative stays negative, except for isClzjgb, where
                            // the first merge sets no sign. A BJHQ '2' column with SLnn
                            // > 0 and a WS price of 0 also forces -1. Otherwise the sign is +1.
                            SQL.Add(" (case when " + (isClzjgb ? "1=0" : "XLXSCLQD_JGBWSCB < 0") + " then (-1)   ");

                            for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                            {
                                CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                                BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                                BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                                if (BJHQ.Equals("2") && !BJRCLCB.Equals("Y"))
                                {
                                    // The flag here tests each BJHQ '2' column against its own
                                    // WSJGnn.
                                    SQL.Add(string.Format(" when (XLXSCLQD_SL{0} > 0 and isnull(WSJG{0},0) = 0) then (-1) ", CLQDL.Replace("第", "").Replace("列", "")));
                                }
                            }

                            SQL.Add(" else 1 end)*  ");
                            // abs(...) - 1.0 removes the offset added by the first merge before
                            // the BJHQ '2' column costs are added. Example: stored 251 plus 40
                            // from these columns gives 250 + 40 = 290, and stored -251 gives -290.
                            // The pass must run exactly once after the first merge. If it is
                            // skipped the total stays 1 too high, and if it runs twice it loses 1.
                            // For isClzjgb the signed value is used instead of abs(...).
                            SQL.Add(isClzjgb ? " (XLXSCLQD_JGBWSCB-1.0+ " : " (abs(XLXSCLQD_JGBWSCB)-1.0+ ");
                            if (sJSBLFS.Equals("C1"))
                            {
                                for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                                {
                                    CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                                    BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                                    BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                                    if (BJHQ.Equals("2") && !BJRCLCB.Equals("Y"))
                                    {
                                        // Each BJHQ '2' column is rounded up exactly as the first
                                        // merge rounded the BJHQ '1' columns.
                                        SQL.Add(string.Format("CEILING(RoundFix(XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(WSJG{0},0)*{1},8))/{1}+", CLQDL.Replace("第", "").Replace("列", ""), Math.Pow(10, iXSWS)));
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                                {
                                    CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                                    BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                                    BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                                    if (BJHQ.Equals("2") && !BJRCLCB.Equals("Y"))
                                    {
                                        SQL.Add(string.Format("XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(WSJG{0},0)+", CLQDL.Replace("第", "").Replace("列", "")));
                                    }
                                }
                            }
                            // No new offset is added, so the value written here is final. A
                            // template with no qualifying column gets abs(total) - 1.0 + 0.
                            SQL.Add("0), ");

                            SQL.Add(" XLXSCLQD_JGBHSCB=");
                            // The HS sign tests HSJGnn here, whereas the first merge tested the WS
                            // price for both totals.
                            SQL.Add(" (case when " + (isClzjgb ? "1=0" : "XLXSCLQD_JGBHSCB < 0") + " then (-1) ");

                            for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                            {
                                CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                                BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                                BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                                if (BJHQ.Equals("2") && !BJRCLCB.Equals("Y"))
                                {
                                    SQL.Add(string.Format(" when (XLXSCLQD_SL{0} > 0 and isnull(HSJG{0},0) = 0) then (-1) ", CLQDL.Replace("第", "").Replace("列", "")));
                                }
                            }

                            SQL.Add(" else 1 end)*  ");
                            // Same offset removal and sign rule for XLXSCLQD_JGBHSCB, using the HS
                            // prices.
                            SQL.Add(isClzjgb ? " (XLXSCLQD_JGBHSCB-1.0+ " : " (abs(XLXSCLQD_JGBHSCB)-1.0+ ");
                            if (sJSBLFS.Equals("C1"))
                            {
                                for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                                {
                                    CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                                    BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                                    BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                                    if (BJHQ.Equals("2") && !BJRCLCB.Equals("Y"))
                                    {
                                        SQL.Add(string.Format("CEILING(RoundFix(XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(HSJG{0},0)*{1},8))/{1}+", CLQDL.Replace("第", "").Replace("列", ""), Math.Pow(10, iXSWS)));
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                                {
                                    CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                                    BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                                    BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                                    if (BJHQ.Equals("2") && !BJRCLCB.Equals("Y"))
                                    {
                                        SQL.Add(string.Format("XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(HSJG{0},0)+", CLQDL.Replace("第", "").Replace("列", "")));
                                    }
                                }
                            }
                            SQL.Add("0)");
                            SQL.ParamByName("pJGCZBID").Value = XLXSCLQD_JGCZBID;
                            SQL.ParamByName("pJGCZBBBID").Value = XLXSCLQD_JGCZBBBID;
                            dberp.ExecSQL(SQL);
                        }
                        else
                        {
                            #region "数量特别多的情况"

                            // Large column lists are staged in V_XLXSCLQDWLHQ. tempID, a fresh id
                            // from the counter, tags this run's rows, so every later merge and the
                            // final delete touch only them, even with other runs at the same time.
                            // d1 records when they were written.
                            DateTime d1 = MISproUtils.GetServerTime();
                            int tempID = CMISproDataBase.NewID("DBERP", "V_XLXSCLQDWLHQ");
                            SQL.Clear();
                            // First copy of each selected XLXSCLQD row, flagged HSBZ 'N'; it
                            // receives WS prices per column.
                            SQL.Add("insert into V_XLXSCLQDWLHQ(V_XLXSCLQDWLHQ_ID,V_XLXSCLQDWLHQ_TIMESTAMP,V_XLXSCLQDWLHQ_JGCZBID,V_XLXSCLQDWLHQ_JGCZBBBID,V_XLXSCLQDWLHQ_JGCZBXH,V_XLXSCLQDWLHQ_DRHH,V_XLXSCLQDWLHQ_HSBZ)\r\n" +
                                "                                select :pID,:pTime,XLXSCLQD_JGCZBID, XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,:pHSBZ  from XLXSCLQD\r\n" +
                                "                                where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_WPID='ZZZZ'\r\n" +
                                "                                 ");

                            if (!sBJDID.Trim().Equals(""))
                            {
                                SQL.Add(" and  exists (");
                                SQL.Add("select 1 ");
                                SQL.Add(" from XLXSBJDMX");
                                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
                                if (!sBJDXHList.Trim().Equals(""))
                                    SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                                SQL.Add("   and XLXSBJDMX_XH >= :piMinXH");
                                SQL.Add("   and XLXSBJDMX_XLXHID=XLXSCLQD_XLXHID and XLXSBJDMX_XLGGID=XLXSCLQD_XLGGID");
                                SQL.Add("   and XLXSBJDMX_XLBZID=XLXSCLQD_XLBZID and XLXSBJDMX_DYDJID=XLXSCLQD_DYDJID");
                                SQL.Add(" ) ");
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                SQL.ParamByName("piMinXH").Value = iMinXH;
                            }

                            SQL.ParamByName("pID").Value = tempID;
                            SQL.ParamByName("pTime").Value = d1;
                            SQL.ParamByName("pHSBZ").Value = "N";
                            SQL.ParamByName("pJGCZBID").Value = XLXSCLQD_JGCZBID;
                            SQL.ParamByName("pJGCZBBBID").Value = XLXSCLQD_JGCZBBBID;
                            dberp.ExecSQL(SQL);

                            SQL.Clear();
                            // Second copy, flagged HSBZ 'Y', for HS prices. Both copies share
                            // tempID, so HSBZ is the only thing that tells them apart in the
                            // merges below.
                            SQL.Add("insert into V_XLXSCLQDWLHQ(V_XLXSCLQDWLHQ_ID,V_XLXSCLQDWLHQ_TIMESTAMP,V_XLXSCLQDWLHQ_JGCZBID,V_XLXSCLQDWLHQ_JGCZBBBID,V_XLXSCLQDWLHQ_JGCZBXH,V_XLXSCLQDWLHQ_DRHH,V_XLXSCLQDWLHQ_HSBZ)\r\n" +
                                "                                select :pID,:pTime,XLXSCLQD_JGCZBID, XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,:pHSBZ  from XLXSCLQD\r\n" +
                                "                                where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_WPID='ZZZZ'\r\n" +
                                "                                 ");

                            if (!sBJDID.Trim().Equals(""))
                            {
                                SQL.Add(" and  exists (");
                                SQL.Add("select 1 ");
                                SQL.Add(" from XLXSBJDMX");
                                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
                                if (!sBJDXHList.Trim().Equals(""))
                                    SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                                SQL.Add("   and XLXSBJDMX_XH >= :piMinXH");
                                SQL.Add("   and XLXSBJDMX_XLXHID=XLXSCLQD_XLXHID and XLXSBJDMX_XLGGID=XLXSCLQD_XLGGID");
                                SQL.Add("   and XLXSBJDMX_XLBZID=XLXSCLQD_XLBZID and XLXSBJDMX_DYDJID=XLXSCLQD_DYDJID");
                                SQL.Add(" ) ");
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                SQL.ParamByName("piMinXH").Value = iMinXH;
                            }

                            SQL.ParamByName("pID").Value = tempID;
                            SQL.ParamByName("pTime").Value = d1;
                            SQL.ParamByName("pHSBZ").Value = "Y";
                            SQL.ParamByName("pJGCZBID").Value = XLXSCLQD_JGCZBID;
                            SQL.ParamByName("pJGCZBBBID").Value = XLXSCLQD_JGCZBBBID;
                            dberp.ExecSQL(SQL);

                            // The merge is assembled in the order 1, 2, 6, 3, 4, 5: key columns,
                            // per-column price expressions, the from clause, per-column joins, the
                            // on clause, and per-column assignments. Pieces 2, 3 and 5 grow with
                            // each column and are reset after every batch.
                            string sJCLSql1 = " merge into V_XLXSCLQDWLHQ a " +
                            " using ( select XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH, ";
                            string sJCLSql2 = string.Empty;
                            string sJCLSql6 = " ' ' as MJBZ " +
                            "  from XLXSCLQD " +
                            "  left join XLXSCLQDWL on XLXSCLQDWL_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQDWL_JGCZBBBID=XLXSCLQD_JGCZBBBID and XLXSCLQDWL_JGCZBXH=XLXSCLQD_JGCZBXH and XLXSCLQDWL_DRHH=XLXSCLQD_DRHH ";
                            string sJCLSql3 = string.Empty;
                            string sJCLSql4 = "  where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_WPID='ZZZZ'    ) b " +
                                              " on(  V_XLXSCLQDWLHQ_ID=:pID and XLXSCLQD_JGCZBID=V_XLXSCLQDWLHQ_JGCZBID and XLXSCLQD_JGCZBBBID=V_XLXSCLQDWLHQ_JGCZBBBID and XLXSCLQD_JGCZBXH=V_XLXSCLQDWLHQ_JGCZBXH and XLXSCLQD_DRHH=V_XLXSCLQDWLHQ_DRHH and V_XLXSCLQDWLHQ_HSBZ=:pHSBZ   )" +
                                              "  when matched then update set  V_XLXSCLQDWLHQ_HSBZ='Y' ";
                            // Gathers the ',JGnn = HSJGnn' assignments of the current batch.
                            string sJCLSql5 = string.Empty;

                            // Unlike the single-merge path, this loop walks clqdlWLArr directly,
                            // one suffix per entry.
                            for (int j = 0; j < clqdlWLArr.Length; j++)
                            {
                                // sBJDHQLX is fixed for the whole run, so every column of every
                                // batch uses the same kind of join.
                                if (sBJDHQLX.Equals("BJDHQ"))
                                {
                                    // Same choice as the single merge: the d{nn} price when the
                                    // WLID has a per-sBJDID row, otherwise c{nn}, otherwise 0.
                                    sJCLSql2 += string.Format("case when isnull(d{0}.XLXSBJDWLHQ_WLID,' ')<>' ' then isnull(d{0}.WSJG,0) else isnull(c{0}.WSJG,0) end as WSJG{0}, ", clqdlWLArr[j]);
                                    sJCLSql2 += string.Format("case when isnull(d{0}.XLXSBJDWLHQ_WLID,' ')<>' ' then isnull(d{0}.HSJG,0) else isnull(c{0}.HSJG,0) end as HSJG{0}, ", clqdlWLArr[j]);
                                }
                                else
                                {
                                    sJCLSql2 += string.Format("  isnull(c{0}.XLXSWLHQ_WSJG,0) as WSJG{0},isnull(c{0}.XLXSWLHQ_HSJG,0) as HSJG{0},", clqdlWLArr[j]);
                                }

                                if (sBJDHQLX.Equals("BJDHQ"))
                                {
                                    sJCLSql3 += " left join ";
                                    sJCLSql3 += " (";
                                    sJCLSql3 += "  select XLXSBJDWLHQ_WLID,";
                                    sJCLSql3 += "case when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='" + sTBJCLID_BJLYBJDD + "' then " + TJ + "*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_WSJGF";
                                    sJCLSql3 += "     when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='" + sLBJCLID_BJLYBJDD + "' then " + LJ + "*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_WSJGF";
                                    sJCLSql3 += "              else XLXSBJDWLHQ_WSJG end as WSJG, ";
                                    sJCLSql3 += "case when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='" + sTBJCLID_BJLYBJDD + "' then " + TJ + "*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_HSJGF";
                                    sJCLSql3 += "     when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='" + sLBJCLID_BJLYBJDD + "' then " + LJ + "*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_HSJGF";
                                    sJCLSql3 += "              else XLXSBJDWLHQ_HSJG end as HSJG ";
                                    sJCLSql3 += "    from XLXSBJDWLHQ";
                                    sJCLSql3 += "    left join XLXSBJCLWL on XLXSBJCLWL_WLID=XLXSBJDWLHQ_WLID";
                                    sJCLSql3 += "    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID";
                                    sJCLSql3 += "   where XLXSBJDWLHQ_BJDID='" + EscapeSqlText(sBJDID) + "'";
                                    sJCLSql3 += string.Format(") d{0} on d{0}.XLXSBJDWLHQ_WLID=XLXSCLQDWL_WLID{0} ", clqdlWLArr[j]);

                                    sJCLSql3 += " left join";
                                    sJCLSql3 += " (";
                                    sJCLSql3 += "  select XLXSWLHQ_WLID,";
                                    sJCLSql3 += "case when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='" + sTBJCLID_BJLYBJDD + "' then " + TJ + "*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF";
                                    sJCLSql3 += "     when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='" + sLBJCLID_BJLYBJDD + "' then " + LJ + "*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF";
                                    sJCLSql3 += "              else XLXSWLHQ_WSJG end as WSJG, ";
                                    sJCLSql3 += "case when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='" + sTBJCLID_BJLYBJDD + "' then " + TJ + "*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF";
                                    sJCLSql3 += "     when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='" + sLBJCLID_BJLYBJDD + "' then " + LJ + "*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF";
                                    sJCLSql3 += "              else XLXSWLHQ_HSJG end as HSJG ";
                                    sJCLSql3 += "    from XLXSWLHQ,";
                                    sJCLSql3 += "    (";
                                    sJCLSql3 += "     select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS";
                                    sJCLSql3 += "       from XLXSWLHQ";
                                    sJCLSql3 += "      where XLXSWLHQ_JGBID=' '";
                                    sJCLSql3 += "        and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)";
                                    sJCLSql3 += "      group by XLXSWLHQ_WLID";
                                    sJCLSql3 += string.Format(") a{0} ", clqdlWLArr[j]);
                                    sJCLSql3 += "    left join XLXSBJCLWL on XLXSBJCLWL_WLID=WLID";
                                    sJCLSql3 += "    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID";
                                    sJCLSql3 += "  where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_WLID=WLID and XLXSWLHQ_YXQS=maxYXQS";
                                    sJCLSql3 += string.Format(") c{0} on c{0}.XLXSWLHQ_WLID=XLXSCLQDWL_WLID{0} ", clqdlWLArr[j]);
                                }
                                else
                                {
                                    sJCLSql3 += " left join";
                                    sJCLSql3 += " (";
                                    sJCLSql3 += "  select XLXSWLHQ_WLID,";
                                    if (clcjWSPriceDic.Count > 0)
                                    {
                                        sJCLSql3 += " case ";
                                        foreach (string sJGYBJCLID in clcjWSPriceDic.Keys)
                                        {
                                            sJCLSql3 += string.Format(" when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF", sJGYBJCLID, clcjWSPriceDic[sJGYBJCLID]);
                                        }
                                        sJCLSql3 += " else XLXSWLHQ_WSJG end as XLXSWLHQ_WSJG, ";
                                    }
                                    else
                                    {
                                        sJCLSql3 += " XLXSWLHQ_WSJG, ";
                                    }
                                    if (clcjHSPriceDic.Count > 0)
                                    {
                                        sJCLSql3 += " case ";
                                        foreach (string sJGYBJCLID in clcjHSPriceDic.Keys)
                                        {
                                            sJCLSql3 += string.Format(" when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF", sJGYBJCLID, clcjHSPriceDic[sJGYBJCLID]);
                                        }
                                        sJCLSql3 += " else XLXSWLHQ_HSJG end as XLXSWLHQ_HSJG ";
                                    }
                                    else
                                    {
                                        sJCLSql3 += " XLXSWLHQ_HSJG ";
                                    }
                                    sJCLSql3 += "   from XLXSWLHQ";
                                    sJCLSql3 += "    left join XLXSBJCLWL on XLXSBJCLWL_WLID=XLXSWLHQ_WLID";
                                    sJCLSql3 += "    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID";
                                    sJCLSql3 += "      where 1=1";
                                    // The same NeedBasePriceAllocation() call decides this filter
                                    // and which parameter each batch binds, so the two agree for
                                    // every batch.
                                    if (NeedBasePriceAllocation())
                                    {
                                        sJCLSql3 += "    and XLXSWLHQ_JGBID=:pJGBID_JJFP";
                                    }
                                    else
                                    {
                                        sJCLSql3 += "    and XLXSWLHQ_JGBID=' '";
                                        sJCLSql3 += "    and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)";
                                    }
                                    sJCLSql3 += string.Format(") c{0} on c{0}.XLXSWLHQ_WLID=XLXSCLQDWL_WLID{0} ", clqdlWLArr[j]);
                                }

                                // The HS price goes into the staging column with the same suffix,
                                // e.g. JG05 = HSJG05.
                                sJCLSql5 += string.Format(" ,V_XLXSCLQDWLHQ_JG{0} = HSJG{0} ", clqdlWLArr[j]);

                                // Flushes after every 20 columns and after the last one. Example:
                                // 45 columns run as batches of 20, 20 and 5. Every batch updates
                                // the same staging rows, filling only its own JGnn columns.
                                if ((j + 1) % 20 == 0 || j == clqdlWLArr.Length - 1)
                                {
                                    SQL.Clear();
                                    SQL.Add(sJCLSql1);
                                    SQL.Add(sJCLSql2);
                                    SQL.Add(sJCLSql6);
                                    SQL.Add(sJCLSql3);
                                    SQL.Add(sJCLSql4);
                                    SQL.Add(sJCLSql5);
                                    // Only the parameters the batch text refers to are bound. pRQ
                                    // is bound for date-filtered subqueries, and pJGBID_JJFP when
                                    // NeedBasePriceAllocation() chose the sJGBID filter.
                                    if (sBJDHQLX.Equals("BJDHQ"))
                                        SQL.ParamByName("pRQ").Value = System.DateTime.Now.ToShortDateString();
                                    else
                                    {
                                        if (NeedBasePriceAllocation())
                                            SQL.ParamByName("pJGBID_JJFP").Value = sJGBID;
                                        else
                                            SQL.ParamByName("pRQ").Value = System.DateTime.Now.ToShortDateString();
                                    }
                                    SQL.ParamByName("pID").Value = tempID;
                                    SQL.ParamByName("pHSBZ").Value = "Y";
                                    SQL.ParamByName("pJGCZBID").Value = XLXSCLQD_JGCZBID;
                                    SQL.ParamByName("pJGCZBBBID").Value = XLXSCLQD_JGCZBBBID;
                                    // Each batch is one merge over this run's 'Y' copies, filling
                                    // only the JG columns of that batch.
                                    dberp.ExecSQL(SQL);

                                    // Resetting the three growing pieces makes the next batch
                                    // carry only its own columns. Pieces 1, 4 and 6 stay as built.
                                    sJCLSql2 = string.Empty;
                                    sJCLSql3 = string.Empty;
                                    sJCLSql5 = string.Empty;
                                }
                            }

                            // The second round targets the HSBZ 'N' copies and writes WS prices.
                            // Its set list starts by writing 'N' back, for the same reason as in
                            // the first round.
                            sJCLSql1 = " merge into V_XLXSCLQDWLHQ a " +
                            " using ( select XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH, ";
                            // Pieces 1 and 6 are rebuilt unchanged; piece 4 differs only in
                            // writing 'N' back.
                            sJCLSql2 = string.Empty;
                            sJCLSql6 = " ' ' as MJBZ " +
                            "  from XLXSCLQD " +
                            "  left join XLXSCLQDWL on XLXSCLQDWL_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQDWL_JGCZBBBID=XLXSCLQD_JGCZBBBID and XLXSCLQDWL_JGCZBXH=XLXSCLQD_JGCZBXH and XLXSCLQDWL_DRHH=XLXSCLQD_DRHH ";
                            sJCLSql3 = string.Empty;
                            sJCLSql4 = "  where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_WPID='ZZZZ'    ) b " +
                                              " on(   V_XLXSCLQDWLHQ_ID=:pID and XLXSCLQD_JGCZBID=V_XLXSCLQDWLHQ_JGCZBID and XLXSCLQD_JGCZBBBID=V_XLXSCLQDWLHQ_JGCZBBBID and XLXSCLQD_JGCZBXH=V_XLXSCLQDWLHQ_JGCZBXH and XLXSCLQD_DRHH=V_XLXSCLQDWLHQ_DRHH and V_XLXSCLQDWLHQ_HSBZ=:pHSBZ   )" +
                                              "  when matched then update set  V_XLXSCLQDWLHQ_HSBZ='N' ";
                            sJCLSql5 = string.Empty;

                            // Builds the same joins as the first round. Only the assignments and
                            // the bound HSBZ differ.
                            for (int j = 0; j < clqdlWLArr.Length; j++)
                            {
                                if (sBJDHQLX.Equals("BJDHQ"))
                                {
                                    sJCLSql2 += string.Format("case when isnull(d{0}.XLXSBJDWLHQ_WLID,' ')<>' ' then isnull(d{0}.WSJG,0) else isnull(c{0}.WSJG,0) end as WSJG{0}, ", clqdlWLArr[j]);
                                    sJCLSql2 += string.Format("case when isnull(d{0}.XLXSBJDWLHQ_WLID,' ')<>' ' then isnull(d{0}.HSJG,0) else isnull(c{0}.HSJG,0) end as HSJG{0}, ", clqdlWLArr[j]);
                                }
                                else
                                {
                                    sJCLSql2 += string.Format("  isnull(c{0}.XLXSWLHQ_WSJG,0) as WSJG{0},isnull(c{0}.XLXSWLHQ_HSJG,0) as HSJG{0},", clqdlWLArr[j]);
                                }

                                if (sBJDHQLX.Equals("BJDHQ"))
                                {
                                    sJCLSql3 += " left join ";
                                    sJCLSql3 += " (";
                                    sJCLSql3 += "  select XLXSBJDWLHQ_WLID,";
                                    sJCLSql3 += "case when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='" + sTBJCLID_BJLYBJDD + "' then " + TJ + "*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_WSJGF";
                                    sJCLSql3 += "     when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='" + sLBJCLID_BJLYBJDD + "' then " + LJ + "*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_WSJGF";
                                    sJCLSql3 += "              else XLXSBJDWLHQ_WSJG end as WSJG, ";
                                    sJCLSql3 += "case when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='" + sTBJCLID_BJLYBJDD + "' then " + TJ + "*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_HSJGF";
                                    sJCLSql3 += "     when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='" + sLBJCLID_BJLYBJDD + "' then " + LJ + "*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_HSJGF";
                                    sJCLSql3 += "              else XLXSBJDWLHQ_HSJG end as HSJG ";
                                    sJCLSql3 += "    from XLXSBJDWLHQ";
                                    sJCLSql3 += "    left join XLXSBJCLWL on XLXSBJCLWL_WLID=XLXSBJDWLHQ_WLID";
                                    sJCLSql3 += "    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID";
                                    sJCLSql3 += "   where XLXSBJDWLHQ_BJDID='" + EscapeSqlText(sBJDID) + "'";
                                    sJCLSql3 += string.Format(") d{0} on d{0}.XLXSBJDWLHQ_WLID=XLXSCLQDWL_WLID{0} ", clqdlWLArr[j]);

                                    sJCLSql3 += " left join";
                                    sJCLSql3 += " (";
                                    sJCLSql3 += "  select XLXSWLHQ_WLID,";
                                    sJCLSql3 += "case when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='" + sTBJCLID_BJLYBJDD + "' then " + TJ + "*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF";
                                    sJCLSql3 += "     when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='" + sLBJCLID_BJLYBJDD + "' then " + LJ + "*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF";
                                    sJCLSql3 += "              else XLXSWLHQ_WSJG end as WSJG, ";
                                    sJCLSql3 += "case when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='" + sTBJCLID_BJLYBJDD + "' then " + TJ + "*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF";
                                    sJCLSql3 += "     when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='" + sLBJCLID_BJLYBJDD + "' then " + LJ + "*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF";
                                    sJCLSql3 += "              else XLXSWLHQ_HSJG end as HSJG ";
                                    sJCLSql3 += "    from XLXSWLHQ,";
                                    sJCLSql3 += "    (";
                                    sJCLSql3 += "     select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS";
                                    sJCLSql3 += "       from XLXSWLHQ";
                                    sJCLSql3 += "      where XLXSWLHQ_JGBID=' '";
                                    sJCLSql3 += "        and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)";
                                    sJCLSql3 += "      group by XLXSWLHQ_WLID";
                                    sJCLSql3 += string.Format(") a{0} ", clqdlWLArr[j]);
                                    sJCLSql3 += "    left join XLXSBJCLWL on XLXSBJCLWL_WLID=WLID";
                                    sJCLSql3 += "    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID";
                                    sJCLSql3 += "  where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_WLID=WLID and XLXSWLHQ_YXQS=maxYXQS";
                                    sJCLSql3 += string.Format(") c{0} on c{0}.XLXSWLHQ_WLID=XLXSCLQDWL_WLID{0} ", clqdlWLArr[j]);
                                }
                                else
                                {
                                    sJCLSql3 += " left join";
                                    sJCLSql3 += " (";
                                    sJCLSql3 += "  select XLXSWLHQ_WLID,";
                                    if (clcjWSPriceDic.Count > 0)
                                    {
                                        sJCLSql3 += " case ";
                                        foreach (string sJGYBJCLID in clcjWSPriceDic.Keys)
                                        {
                                            sJCLSql3 += string.Format(" when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF", sJGYBJCLID, clcjWSPriceDic[sJGYBJCLID]);
                                        }
                                        sJCLSql3 += " else XLXSWLHQ_WSJG end as XLXSWLHQ_WSJG, ";
                                    }
                                    else
                                    {
                                        sJCLSql3 += " XLXSWLHQ_WSJG, ";
                                    }
                                    if (clcjHSPriceDic.Count > 0)
                                    {
                                        sJCLSql3 += " case ";
                                        foreach (string sJGYBJCLID in clcjHSPriceDic.Keys)
                                        {
                                            sJCLSql3 += string.Format(" when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF", sJGYBJCLID, clcjHSPriceDic[sJGYBJCLID]);
                                        }
                                        sJCLSql3 += " else XLXSWLHQ_HSJG end as XLXSWLHQ_HSJG ";
                                    }
                                    else
                                    {
                                        sJCLSql3 += " XLXSWLHQ_HSJG ";
                                    }
                                    sJCLSql3 += "   from XLXSWLHQ";
                                    sJCLSql3 += "    left join XLXSBJCLWL on XLXSBJCLWL_WLID=XLXSWLHQ_WLID";
                                    sJCLSql3 += "    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID";
                                    sJCLSql3 += "      where 1=1";
                                    if (NeedBasePriceAllocation())
                                    {
                                        sJCLSql3 += "    and XLXSWLHQ_JGBID=:pJGBID_JJFP";
                                    }
                                    else
                                    {
                                        sJCLSql3 += "    and XLXSWLHQ_JGBID=' '";
                                        sJCLSql3 += "    and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)";
                                    }
                                    sJCLSql3 += string.Format(") c{0} on c{0}.XLXSWLHQ_WLID=XLXSCLQDWL_WLID{0} ", clqdlWLArr[j]);
                                }

                                // The WS price goes into the JG column of the 'N' copy.
                                sJCLSql5 += string.Format(" ,V_XLXSCLQDWLHQ_JG{0} = WSJG{0} ", clqdlWLArr[j]);

                                if ((j + 1) % 20 == 0 || j == clqdlWLArr.Length - 1)
                                {
                                    SQL.Clear();
                                    SQL.Add(sJCLSql1);
                                    SQL.Add(sJCLSql2);
                                    SQL.Add(sJCLSql6);
                                    SQL.Add(sJCLSql3);
                                    SQL.Add(sJCLSql4);
                                    SQL.Add(sJCLSql5);
                                    if (sBJDHQLX.Equals("BJDHQ"))
                                        SQL.ParamByName("pRQ").Value = System.DateTime.Now.ToShortDateString();
                                    else
                                    {
                                        if (NeedBasePriceAllocation())
                                            SQL.ParamByName("pJGBID_JJFP").Value = sJGBID;
                                        else
                                            SQL.ParamByName("pRQ").Value = System.DateTime.Now.ToShortDateString();
                                    }
                                    SQL.ParamByName("pID").Value = tempID;
                                    // Binding 'N' makes this round update only the WS copies,
                                    // which the WS total below reads.
                                    SQL.ParamByName("pHSBZ").Value = "N";
                                    SQL.ParamByName("pJGCZBID").Value = XLXSCLQD_JGCZBID;
                                    SQL.ParamByName("pJGCZBBBID").Value = XLXSCLQD_JGCZBBBID;
                                    dberp.ExecSQL(SQL);

                                    sJCLSql2 = string.Empty;
                                    sJCLSql3 = string.Empty;
                                    sJCLSql5 = string.Empty;
                                }
                            }

                            // WS total from the 'N' copies of this run. It applies the same sign
                            // and offset rule as the single-merge path, so the first merge must
                            // already have run.
                            SQL.Clear();
                            SQL.Add(" merge into XLXSCLQD a ");
                            SQL.Add(" using  ");
                            SQL.Add(" (");
                            // b comes from the staging rows and maps back to XLXSCLQD through
                            // template, version, DRHH and JGCZBXH.
                            SQL.Add("  select V_XLXSCLQDWLHQ_ID,V_XLXSCLQDWLHQ_JGCZBID,V_XLXSCLQDWLHQ_JGCZBBBID,V_XLXSCLQDWLHQ_DRHH, ");

                            for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                            {
                                CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                                BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                                BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                                if (BJHQ.Equals("2") && !BJRCLCB.Equals("Y")) 
                                {
                                    // The staged JGnn is exposed as WSJGnn so the update can use
                                    // the same expressions as the single-merge path.
                                    SQL.Add(string.Format(" V_XLXSCLQDWLHQ_JG{0} as WSJG{0}, ", CLQDL.Replace("第", "").Replace("列", "")));
                                }
                            }
                            // JGCZBXH closes the select list after the per-column aliases.
                            SQL.Add("  V_XLXSCLQDWLHQ_JGCZBXH  ");
                            SQL.Add("  from V_XLXSCLQDWLHQ");
                            // HSBZ <> 'Y' picks the WS copies, and the tempID filter ignores rows
                            // of any other run.
                            SQL.Add("  where V_XLXSCLQDWLHQ_JGCZBID=:pJGCZBID and V_XLXSCLQDWLHQ_JGCZBBBID=:pJGCZBBBID and V_XLXSCLQDWLHQ_HSBZ<>'Y' and V_XLXSCLQDWLHQ_ID=:pID ");
                            SQL.Add("   ) b ");
                            SQL.Add(" on( ");
                            SQL.Add("  a.XLXSCLQD_JGCZBID=:pJGCZBID and a.XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                            SQL.Add("  and a.XLXSCLQD_JGCZBID=V_XLXSCLQDWLHQ_JGCZBID and a.XLXSCLQD_JGCZBBBID=V_XLXSCLQDWLHQ_JGCZBBBID ");
                            SQL.Add("  and  a.XLXSCLQD_DRHH=V_XLXSCLQDWLHQ_DRHH and a.XLXSCLQD_JGCZBXH=V_XLXSCLQDWLHQ_JGCZBXH ");
                            if (!sBJDID.Trim().Equals(""))
                            {
                                SQL.Add(" and  exists (");
                                SQL.Add("select 1 ");
                                SQL.Add(" from XLXSBJDMX");
                                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
                                if (!sBJDXHList.Trim().Equals(""))
                                    SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                                SQL.Add("   and XLXSBJDMX_XH >= :piMinXH");
                                SQL.Add("   and XLXSBJDMX_XLXHID=a.XLXSCLQD_XLXHID and XLXSBJDMX_XLGGID=a.XLXSCLQD_XLGGID");
                                SQL.Add("   and XLXSBJDMX_XLBZID=a.XLXSCLQD_XLBZID and XLXSBJDMX_DYDJID=a.XLXSCLQD_DYDJID");
                                SQL.Add(" ) ");
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                SQL.ParamByName("piMinXH").Value = iMinXH;
                            }
                            SQL.Add(" ) ");
                            SQL.Add(" when matched then update set a.XLXSCLQD_JGBWSCB= ");
                            // A total left negative by the first merge keeps its sign, as in the
                            // single-merge path.
                            SQL.Add(" (case when " + (isClzjgb ? "1=0" : "XLXSCLQD_JGBWSCB < 0") + " then (-1)   ");

                            for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                            {
                                CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                                BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                                BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                                if (BJHQ.Equals("2") && !BJRCLCB.Equals("Y"))
                                {
                                    SQL.Add(string.Format(" when (XLXSCLQD_SL{0} > 0 and isnull(WSJG{0},0) = 0) then (-1) ", CLQDL.Replace("第", "").Replace("列", "")));
                                }
                            }

                            SQL.Add(" else 1 end)*  ");
                            SQL.Add(isClzjgb ? " (XLXSCLQD_JGBWSCB-1.0+ " : " (abs(XLXSCLQD_JGBWSCB)-1.0+ ");
                            if (sJSBLFS.Equals("C1"))
                            {
                                for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                                {
                                    CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                                    BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                                    BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                                    if (BJHQ.Equals("2") && !BJRCLCB.Equals("Y"))
                                    {
                                        SQL.Add(string.Format("CEILING(RoundFix(XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(WSJG{0},0)*{1},8))/{1}+", CLQDL.Replace("第", "").Replace("列", ""), Math.Pow(10, iXSWS)));
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                                {
                                    CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                                    BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                                    BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                                    if (BJHQ.Equals("2") && !BJRCLCB.Equals("Y"))
                                    {
                                        SQL.Add(string.Format("XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(WSJG{0},0)+", CLQDL.Replace("第", "").Replace("列", "")));
                                    }
                                }
                            }
                            SQL.Add("0) ");
                            SQL.ParamByName("pID").Value = tempID;
                            SQL.ParamByName("pJGCZBID").Value = XLXSCLQD_JGCZBID;
                            SQL.ParamByName("pJGCZBBBID").Value = XLXSCLQD_JGCZBBBID;
                            dberp.ExecSQL(SQL);

                            // HS total, read from the 'Y' copies.
                            SQL.Clear();
                            SQL.Add(" merge into XLXSCLQD a ");
                            SQL.Add(" using  ");
                            SQL.Add(" (");
                            SQL.Add("  select V_XLXSCLQDWLHQ_ID,V_XLXSCLQDWLHQ_JGCZBID,V_XLXSCLQDWLHQ_JGCZBBBID,V_XLXSCLQDWLHQ_DRHH, ");

                            for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                            {
                                CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                                BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                                BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                                if (BJHQ.Equals("2") && !BJRCLCB.Equals("Y")) 
                                {
                                    SQL.Add(string.Format(" V_XLXSCLQDWLHQ_JG{0} as HSJG{0}, ", CLQDL.Replace("第", "").Replace("列", "")));
                                }
                            }
                            SQL.Add("  V_XLXSCLQDWLHQ_JGCZBXH  ");
                            SQL.Add("  from V_XLXSCLQDWLHQ");
                            // HSBZ = 'Y' picks the HS copies.
                            SQL.Add("  where V_XLXSCLQDWLHQ_JGCZBID=:pJGCZBID and V_XLXSCLQDWLHQ_JGCZBBBID=:pJGCZBBBID and V_XLXSCLQDWLHQ_HSBZ='Y' and V_XLXSCLQDWLHQ_ID=:pID ");
                            SQL.Add("   ) b ");
                            SQL.Add(" on( ");
                            SQL.Add("  a.XLXSCLQD_JGCZBID=:pJGCZBID and a.XLXSCLQD_JGCZBBBID=:pJGCZBBBID  ");
                            SQL.Add("  and a.XLXSCLQD_JGCZBID=V_XLXSCLQDWLHQ_JGCZBID and a.XLXSCLQD_JGCZBBBID=V_XLXSCLQDWLHQ_JGCZBBBID ");
                            SQL.Add("  and  a.XLXSCLQD_DRHH=V_XLXSCLQDWLHQ_DRHH and a.XLXSCLQD_JGCZBXH=V_XLXSCLQDWLHQ_JGCZBXH  ");
                            if (!sBJDID.Trim().Equals(""))
                            {
                                SQL.Add(" and  exists (");
                                SQL.Add("select 1 ");
                                SQL.Add(" from XLXSBJDMX");
                                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
                                if (!sBJDXHList.Trim().Equals(""))
                                    SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                                SQL.Add("   and XLXSBJDMX_XH >= :piMinXH");
                                SQL.Add("   and XLXSBJDMX_XLXHID=a.XLXSCLQD_XLXHID and XLXSBJDMX_XLGGID=a.XLXSCLQD_XLGGID");
                                SQL.Add("   and XLXSBJDMX_XLBZID=a.XLXSCLQD_XLBZID and XLXSBJDMX_DYDJID=a.XLXSCLQD_DYDJID");
                                SQL.Add(" ) ");
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                SQL.ParamByName("piMinXH").Value = iMinXH;
                            }
                            SQL.Add(" ) ");
                            SQL.Add(" when matched then update set a.XLXSCLQD_JGBHSCB= ");
                            // The HS sign tests the staged HS prices.
                            SQL.Add(" (case when " + (isClzjgb ? "1=0" : "XLXSCLQD_JGBHSCB < 0") + " then (-1) ");

                            for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                            {
                                CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                                BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                                BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                                if (BJHQ.Equals("2") && !BJRCLCB.Equals("Y"))
                                {
                                    SQL.Add(string.Format(" when (XLXSCLQD_SL{0} > 0 and isnull(HSJG{0},0) = 0) then (-1) ", CLQDL.Replace("第", "").Replace("列", "")));
                                }
                            }

                            SQL.Add(" else 1 end)*  ");
                            SQL.Add(isClzjgb ? " (XLXSCLQD_JGBHSCB-1.0+ " : " (abs(XLXSCLQD_JGBHSCB)-1.0+ ");
                            if (sJSBLFS.Equals("C1"))
                            {
                                for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                                {
                                    CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                                    BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                                    BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                                    if (BJHQ.Equals("2") && !BJRCLCB.Equals("Y"))
                                    {
                                        SQL.Add(string.Format("CEILING(RoundFix(XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(HSJG{0},0)*{1},8))/{1}+", CLQDL.Replace("第", "").Replace("列", ""), Math.Pow(10, iXSWS)));
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < dsIn1.Tables[0].Rows.Count; j++)
                                {
                                    CLQDL = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                                    BJHQ = dsIn1.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                                    BJRCLCB = dsIn1.Tables[0].Rows[j]["XLJGCZBLM_BJRCLCB"].ToString().Trim();
                                    if (BJHQ.Equals("2") && !BJRCLCB.Equals("Y"))
                                    {
                                        SQL.Add(string.Format("XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(HSJG{0},0)+", CLQDL.Replace("第", "").Replace("列", "")));
                                    }
                                }
                            }
                            SQL.Add("0)");
                            SQL.ParamByName("pID").Value = tempID;
                            SQL.ParamByName("pJGCZBID").Value = XLXSCLQD_JGCZBID;
                            SQL.ParamByName("pJGCZBBBID").Value = XLXSCLQD_JGCZBBBID;
                            dberp.ExecSQL(SQL);

                            SQL.Clear();
                            // Removes only this run's staging rows, by tempID.
                            SQL.Add("delete from V_XLXSCLQDWLHQ where V_XLXSCLQDWLHQ_ID=:pID ");
                            SQL.ParamByName("pID").Value = tempID;
                            // The delete runs only after both totals are written. An exception
                            // anywhere earlier in this path leaves this run's staging rows in
                            // place.
                            dberp.ExecSQL(SQL);

                            #endregion
                        }
                    }
                }

                //不属于本价格表的部位材料清单 不参与计算，置为0
                if (bHasJGBFilter)
                {
                    // Written into the {1} slot. Left empty, the zeroing applies to every line of
                    // sBJDID from iMinXH on.
                    string sBJXH = "";

                    if (!sBJDXHList.Trim().Equals(""))
                        sBJXH = " and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList);

                    // Zeroes both totals of rows whose XLXSBJXHML CPMLID is set but not in
                    // sJGBFilter. The row for the same DYDJID is preferred, else the row with
                    // DYDJID ' '. Rows without a CPMLID keep their values. It runs after the
                    // pricing merges, so it overrides them.
                    SQL.Clear();
                    SQL.Add(string.Format(@"merge into XLXSCLQD tag
                                            using(
		                                            select XLXSCLQD_XLXHID as XLXHID,XLXSCLQD_XLGGID as XLGGID,XLXSCLQD_XLBZID as XLBZID,XLXSCLQD_DYDJID as DYDJID,CPMLID
		                                            from(
		                                            select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,
		                                            case when isnull(A.XLXSBJXHML_CPMLID,' ')<>' ' then A.XLXSBJXHML_CPMLID
		                                            else case when isnull(B.XLXSBJXHML_CPMLID,' ')<>' ' then B.XLXSBJXHML_CPMLID else ' ' end end as CPMLID
		                                            from XLXSCLQD
		                                            left join XLXSBJXHML A on A.XLXSBJXHML_XLXHID=XLXSCLQD_XLXHID and A.XLXSBJXHML_DYDJID <>' ' and A.XLXSBJXHML_DYDJID=XLXSCLQD_DYDJID
		                                            left join XLXSBJXHML B on B.XLXSBJXHML_XLXHID=XLXSCLQD_XLXHID and B.XLXSBJXHML_DYDJID =' '
		                                            where 1=1
		                                            and XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID
		                                            and exists(select top 1 XLXSBJDMX_BJDID 
			                                            from XLXSBJDMX  
				                                            where XLXSBJDMX_BJDID=:pBJDID 
				                                            and XLXSBJDMX_XH >= :piMinXH {1}
				                                            and XLXSBJDMX_XLXHID=XLXSCLQD_XLXHID and XLXSBJDMX_XLGGID=XLXSCLQD_XLGGID
				                                            and XLXSBJDMX_XLBZID=XLXSCLQD_XLBZID and XLXSBJDMX_DYDJID=XLXSCLQD_DYDJID)
		                                            )a
		                                            where CPMLID <>' 'and CPMLID not in {0}
		                                            )sor
		                                            on (tag.XLXSCLQD_XLXHID=sor.XLXHID and tag.XLXSCLQD_XLGGID=sor.XLGGID and tag.XLXSCLQD_XLBZID=sor.XLBZID and tag.XLXSCLQD_DYDJID=sor.DYDJID
		                                            and tag.XLXSCLQD_JGCZBID=:pJGCZBID and tag.XLXSCLQD_JGCZBBBID=:pJGCZBBBID )
		                                            when matched then update set tag.XLXSCLQD_JGBWSCB=0,tag.XLXSCLQD_JGBHSCB=0", sJGBFilter,sBJXH));

                    // The zeroing is limited to rows matching a line of sBJDID, the same scope the
                    // pricing merges used.
                    SQL.ParamByName("pJGCZBID").Value = XLXSCLQD_JGCZBID;
                    SQL.ParamByName("pJGCZBBBID").Value = XLXSCLQD_JGCZBBBID;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    SQL.ParamByName("piMinXH").Value = iMinXH;
                    dberp.ExecSQL(SQL);
                }
            }
            
            //计算报价项目的成本单价
            if (sBJDID.Equals(""))
            {
                // ce stamps every item touched by this run (WHSJ) and the allocation rows
                // (JJFPSJ). The cleanup below finds this run's items by comparing WHSJ with ce, so
                // the same string must be used throughout.
                string ce = MISproUtils.GetServerTime().ToString();

                SQL.Clear();
                // Costs are zeroed first for every item in scope, which also stamps them with ce.
                // Items the merge below cannot match to an XLXSCLQD row then keep 0 instead of an
                // older cost.
                SQL.Add(" update XLXSJGBMX set XLXSJGBMX_WSJJ = 0, XLXSJGBMX_WSBJ = 0, XLXSJGBMX_HSJJ = 0, XLXSJGBMX_HSBJ = 0, ");
                SQL.Add(" XLXSJGBMX_HSJJM = 0,XLXSJGBMX_HSBJM = 0,XLXSJGBMX_WSJJM = 0,XLXSJGBMX_WSBJM = 0 ,");
                SQL.Add(" XLXSJGBMX_WHR=:pWHR,XLXSJGBMX_WHRID=:pWHRID,XLXSJGBMX_WHSJ=:pWHSJ ");
                SQL.Add(" where XLXSJGBMX_JGBID=:pJGBID ");
                // SYXH 0 limits the reset to the items whose templates the template query chose.
                SQL.Add("   and XLXSJGBMX_SYXH=0 ");

                // The scope is narrowed by the template id and by the version, each when given,
                // as the merge below filters on each one separately.
                if (!sJGCZBID.Trim().Equals("") || !sJGCZBBBID.Trim().Equals(""))
                {
                    SQL.Add(" and exists(select 1 from XLXSCLQD where XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID");
                    SQL.Add("            and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID and XLXSCLQD_WPID='ZZZZ'");
                    if (!sJGCZBID.Trim().Equals(""))
                    {
                        SQL.Add("            and XLXSCLQD_JGCZBID=:pJGCZBID");
                        SQL.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                    }
                    if (!sJGCZBBBID.Trim().Equals(""))
                    {
                        SQL.Add("            and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                        SQL.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                    }
                    SQL.Add("            )");
                }
                // maxXH 0 means all items. Otherwise only items with XH above maxXH are included.
                if (maxXH != 0)
                {
                    SQL.Add(" and XLXSJGBMX_XH > :pmaxXH");
                    SQL.ParamByName("pmaxXH").Value = maxXH;

                }
                SQL.ParamByName("pJGBID").Value = sJGBID;
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = ce;
                dberp.ExecSQL(SQL);

                // With no template rows there is nothing to merge, and the items stay at 0.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    string cf = string.Empty;
                    // Factor for the *M columns. M gives 1 and Km gives 0.001. Kg and T follow
                    // sBJU003: 0.001 for KM/千米 and 1 for M/米. Any other unit, or Kg/T with another
                    // sBJU003, gives 0.
                    cf += "        (case when XLXSJGBMX_JLDW in ('M', '米') then 1";
                    cf += "             when  XLXSJGBMX_JLDW in ('Km', '千米') then 0.001  ";
                    // sBJU003 must not be null. ToUpper lets 'km' and 'm' match, while the Chinese
                    // forms are compared as written.
                    if (sBJU003.ToUpper().Equals("KM") || sBJU003.ToUpper().Equals("千米"))
                    {
                        cf += "         when  XLXSJGBMX_JLDW in ('Kg', '千克', '公斤') then 0.001 ";
                        cf += "         when  XLXSJGBMX_JLDW in ('T', '吨') then  0.001";
                    }
                    else if (sBJU003.ToUpper().Equals("米") || sBJU003.ToUpper().Equals("M"))
                    {
                        // Example: with sBJU003 'M', an item in Kg takes factor 1, so its HSJJM
                        // equals the template HS total rounded to 6 decimals.
                        cf += "         when  XLXSJGBMX_JLDW in ('Kg', '千克', '公斤') then 1";
                        cf += "         when  XLXSJGBMX_JLDW in ('T', '吨') then 1 ";
                    }

                    cf += "    else 0 ";
                    cf += "         end ";
                    cf += "        )   ";


                    string cg = string.Empty;
                    // Factor to the item's JLDW. M and Km give 1, Kg gives 1/CLZL and T gives
                    // 1000/CLZL, with CLZL 0 treated as factor 1. Example: CLZL 250 and a total of
                    // 5000 give 20 per Kg and 20000 per T. Any other unit uses 1.
                    cg += "        (case when XLXSJGBMX_JLDW in ('M', '米') then 1";
                    cg += "             when  XLXSJGBMX_JLDW in ('Km', '千米') then 1 ";
                    if (sBJU003.ToUpper().Equals("KM") || sBJU003.ToUpper().Equals("千米"))
                    {
                        cg += "         when  XLXSJGBMX_JLDW in ('Kg', '千克', '公斤') then (case when XLXSCLQD_CLZL = 0 then 1 else 1/XLXSCLQD_CLZL end)";
                        cg += "         when  XLXSJGBMX_JLDW in ('T', '吨') then (case when XLXSCLQD_CLZL = 0 then 1 else 1000/XLXSCLQD_CLZL end)";
                    }
                    else if (sBJU003.ToUpper().Equals("米") || sBJU003.ToUpper().Equals("M"))
                    {
                        cg += "         when  XLXSJGBMX_JLDW in ('Kg', '千克', '公斤') then (case when XLXSCLQD_CLZL = 0 then 1 else 1/XLXSCLQD_CLZL end)";
                        cg += "         when  XLXSJGBMX_JLDW in ('T', '吨') then (case when XLXSCLQD_CLZL = 0 then 1 else 1000/XLXSCLQD_CLZL end)";
                    }

                    cg += "    else 1 ";
                    cg += "         end ";
                    cg += "        )   ";

                    SQL.Clear();
                    // Items are matched on the four key columns with WPID 'ZZZZ'. The filters
                    // repeat those of the reset, so only reset items receive new values.
                    SQL.Add(" merge into XLXSJGBMX a ");
                    SQL.Add(" using XLXSCLQD b ");
                    SQL.Add(" on ( ");
                    SQL.Add(" XLXSJGBMX_JGBID=:pJGBID ");
                    SQL.Add(" and XLXSJGBMX_XLXHID=XLXSCLQD_XLXHID and XLXSJGBMX_XLGGID=XLXSCLQD_XLGGID and XLXSJGBMX_XLBZID=XLXSCLQD_XLBZID and XLXSJGBMX_DYDJID=XLXSCLQD_DYDJID ");
                    SQL.Add(" and XLXSCLQD_WPID='ZZZZ' ");
                    SQL.Add("   and XLXSJGBMX_SYXH=0 ");
                    if (!sJGCZBID.Trim().Equals(""))
                    {
                        SQL.Add(" and XLXSCLQD_JGCZBID=:pJGCZBID");
                        SQL.ParamByName("pJGCZBID").Value = sJGCZBID.Trim();
                    }
                    if (!sJGCZBBBID.Trim().Equals(""))
                    {
                        SQL.Add(" and XLXSCLQD_JGCZBBBID=:pJGCZBBBID");
                        SQL.ParamByName("pJGCZBBBID").Value = sJGCZBBBID.Trim();
                    }
                    if (maxXH != 0)
                    {
                        SQL.Add(" and XLXSJGBMX_XH > :pmaxXH");
                        SQL.ParamByName("pmaxXH").Value = maxXH;
                    }
                    SQL.Add(" ) ");
                    SQL.Add(" when matched then update set ");
                    // For C1, C2 and C3, the JJ values are rounded up to iXSWS decimals. Example
                    // with iXSWS 2: 20.001 becomes 20.01.
                    if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2") || sJSBLFS.Equals("C3"))
                    {
                        // cg is written into each expression, so the unit factor is chosen per
                        // item. Example with iXSWS 2, JLDW 'Kg', CLZL 250 and a total of 5000.2:
                        // 20.0008 → 2000.08 → 2001 → 20.01.
                        SQL.Add("       XLXSJGBMX_WSJJ=CEILING(RoundFix(" + cg + " *isnull(XLXSCLQD_JGBWSCB,0)*" + Math.Pow(10, iXSWS) + ",8))/" + Math.Pow(10, iXSWS) +
                                                        ",XLXSJGBMX_HSJJ=CEILING(RoundFix(" + cg + " *isnull(XLXSCLQD_JGBHSCB,0)*" + Math.Pow(10, iXSWS) + ",8))/" + Math.Pow(10, iXSWS) + ",");
                        // C3 rounds BJ to iXSWS decimals and then up to a multiple of 10. Example:
                        // 1234.5 → 123.45 → 124 → 1240.
                        if(sJSBLFS.Equals("C3"))
                            SQL.Add("   XLXSJGBMX_WSBJ=CEILING(RoundFix(" + cg + " *isnull(XLXSCLQD_JGBWSCB,0),"+iXSWS.ToString().Trim()+")/10)*10" +
                                                        ",XLXSJGBMX_HSBJ=CEILING(RoundFix(" + cg + " *isnull(XLXSCLQD_JGBHSCB,0),"+iXSWS.ToString().Trim()+")/10)*10,");
                        else{
                        // C1 and C2 round BJ up to iXSWS decimals, the same way as JJ.
                        SQL.Add("       XLXSJGBMX_WSBJ=CEILING(RoundFix(" + cg + " *isnull(XLXSCLQD_JGBWSCB,0)*" + Math.Pow(10, iXSWS) + ",8))/" + Math.Pow(10, iXSWS) +
                                                        ",XLXSJGBMX_HSBJ=CEILING(" + cg + " *RoundFix(isnull(XLXSCLQD_JGBHSCB,0)*" + Math.Pow(10, iXSWS) + ",8))/" + Math.Pow(10, iXSWS) + ",");
                        }
                        // The *M columns scale by cf and keep 6 decimals.
                        SQL.Add("       XLXSJGBMX_WSJJM = RoundFix(" + cf + " * XLXSCLQD_JGBWSCB ,6),");
                        // These totals are not wrapped in isnull, so a null total leaves the *M
                        // column null. The other modes write 0 instead.
                        SQL.Add("       XLXSJGBMX_HSJJM = RoundFix(" + cf + " * XLXSCLQD_JGBHSCB ,6),");
                        SQL.Add("       XLXSJGBMX_WSBJM = RoundFix(" + cf + " * XLXSCLQD_JGBWSCB ,6),");
                        SQL.Add("       XLXSJGBMX_HSBJM = RoundFix(" + cf + " * XLXSCLQD_JGBHSCB ,6),");
                    }
                    else
                    {
                        // Other modes round to iXSWS decimals instead of rounding up.
                        SQL.Add("       XLXSJGBMX_WSJJ=RoundFix(" + cg + " *isnull(XLXSCLQD_JGBWSCB,0)," + iXSWS + ")" +
                                                        ",XLXSJGBMX_HSJJ=RoundFix(" + cg + " *isnull(XLXSCLQD_JGBHSCB,0)," + iXSWS + "),");
                        // In these modes BJ takes the same rounded value as JJ.
                        SQL.Add("       XLXSJGBMX_WSBJ=RoundFix(" + cg + " *isnull(XLXSCLQD_JGBWSCB,0)," + iXSWS + ")" +
                                                        ",XLXSJGBMX_HSBJ=RoundFix(" + cg + " *isnull(XLXSCLQD_JGBHSCB,0)," + iXSWS + "),");
                        SQL.Add("       XLXSJGBMX_WSJJM=RoundFix(" + cf + " * isnull(XLXSCLQD_JGBWSCB,0) ,6),");
                        SQL.Add("       XLXSJGBMX_HSJJM=RoundFix(" + cf + " * isnull(XLXSCLQD_JGBHSCB,0) ,6),");
                        SQL.Add("       XLXSJGBMX_WSBJM=RoundFix(" + cf + " * isnull(XLXSCLQD_JGBWSCB,0) ,6),");
                        SQL.Add("       XLXSJGBMX_HSBJM=RoundFix(" + cf + " * isnull(XLXSCLQD_JGBHSCB,0) ,6),");
                    }
                    // Every matched item gets the same WHR, WHRID and WHSJ ce as the reset, which
                    // the allocation rebuild relies on.
                    SQL.Add("       XLXSJGBMX_WHR=:pWHR, ");
                    SQL.Add("       XLXSJGBMX_WHRID=:pWHRID, ");
                    SQL.Add("       XLXSJGBMX_WHSJ=:pWHSJ ");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pWHR").Value = sWHR;
                    SQL.ParamByName("pWHRID").Value = sWHRID;
                    SQL.ParamByName("pWHSJ").Value = ce;
                    dberp.ExecSQL(SQL);
                }

                // Rebuilds allocation rows for items stamped with ce. The deletes must come first,
                // because the inserts skip any item that still has rows. Items not touched by this
                // run keep their existing allocation.
                if (NeedBasePriceAllocation())
                {                    
                    SQL.Clear();
                    // Removes the XLXSJGBCLQD rows of items recalculated in this run.
                    SQL.Add("delete from XLXSJGBCLQD where XLXSJGBCLQD_JGBID=:pJGBID and exists(select 1 from XLXSJGBMX where XLXSJGBMX_JGBID=XLXSJGBCLQD_JGBID and XLXSJGBMX_XH=XLXSJGBCLQD_XH and XLXSJGBMX_WHSJ=:pWHSJ) ");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pWHSJ").Value = ce;
                    dberp.ExecSQL(SQL);

                    SQL.Clear();
                    // Then drops XLXSJGBYLLM rows left without an XLXSJGBCLQD row of the same
                    // template, version and JJFPSJ.
                    SQL.Add("delete from XLXSJGBYLLM where XLXSJGBYLLM_JGBID=:pJGBID and not exists(select 1 from XLXSJGBCLQD where XLXSJGBCLQD_JGBID=XLXSJGBYLLM_JGBID and XLXSJGBYLLM_JGCZBID=XLXSJGBCLQD_JGCZBID and XLXSJGBYLLM_JGCZBBBID=XLXSJGBCLQD_JGCZBBBID and XLXSJGBYLLM_JJFPSJ=XLXSJGBCLQD_JJFPSJ)");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    dberp.ExecSQL(SQL);

                    SQL.Clear();
                    // Removes the per-column material ids of the same items.
                    SQL.Add("delete from XLXSJGBCLQDWL where XLXSJGBCLQDWL_JGBID=:pJGBID and exists(select 1 from XLXSJGBMX where XLXSJGBMX_JGBID=XLXSJGBCLQDWL_JGBID and XLXSJGBMX_XH=XLXSJGBCLQDWL_XH and XLXSJGBMX_WHSJ=:pWHSJ) ");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pWHSJ").Value = ce;
                    dberp.ExecSQL(SQL);

                    // ch gathers the select expressions in the same 01 to 80 order as the column
                    // list, so the two lists line up.
                    string ch = "";
                    SQL.Clear();
                    // Each inserted row carries template, version, JGCZBXH, DRHH and JJFPSJ ce,
                    // followed by ZL01 to ZL80.
                    SQL.Add(" insert into XLXSJGBCLQD ");
                    SQL.Add(" (XLXSJGBCLQD_JGBID,XLXSJGBCLQD_XH,XLXSJGBCLQD_JGCZBID,XLXSJGBCLQD_JGCZBBBID,XLXSJGBCLQD_JGCZBXH,XLXSJGBCLQD_DRHH,XLXSJGBCLQD_JJFPSJ ");
                    // Columns 01 to 80 use two-digit suffixes matching XLXSJGBCLQD_ZLnn and
                    // XLXSCLQD_SLnn. ZLnn = SLnn × CLJGBLnn × (1 + SHLnn/100.0), or 0 when any
                    // part is null. Example: SL 2, CLJGBL 1 and SHL 5 give 2.1.
                    for (int i = 1; i <= 80; i++)
                    {
                        SQL.Add(",XLXSJGBCLQD_ZL" + i.ToString().PadLeft(2, '0'));
                        // PadLeft(2,'0') turns 7 into '07', so the loop yields the suffixes 01 to
                        // 80.
                        ch += string.Format(",isnull(XLXSCLQD_SL{0}*XLXSCLQD_CLJGBL{0}*(1+XLXSCLQD_SHL{0}/100.0),0) as ZL{0}", i.ToString().PadLeft(2, '0'));
                    }
                    SQL.Add(" )");
                    // Items with no matching XLXSCLQD row still get a row, with JGCZBXH and DRHH
                    // set to 0 and all ZL values 0.
                    SQL.Add(" select XLXSJGBMX_JGBID,XLXSJGBMX_XH,XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,isnull(XLXSCLQD_JGCZBXH,0),isnull(XLXSCLQD_DRHH,0),:pJJFPSJ ");
                    SQL.Add(ch);
                    SQL.Add(" from XLXSJGBMX ");
                    SQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID ");
                    SQL.Add(" and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                    // The WPID test sits in the join condition, so an item keeps its row even when
                    // only rows with other WPIDs share its keys.
                    SQL.Add(" and isnull(XLXSCLQD_WPID,' ')='ZZZZ' ");
                    SQL.Add(" where XLXSJGBMX_JGBID = :pJGBID ");
                    // Only items without an XLXSJGBCLQD row are inserted, i.e. those just cleared
                    // and any that never had one.
                    SQL.Add("   and not exists(select 1 from XLXSJGBCLQD where XLXSJGBCLQD_JGBID=XLXSJGBMX_JGBID and XLXSJGBCLQD_XH=XLXSJGBMX_XH)");
                    // ce is written as JJFPSJ, the same value used for WHSJ.
                    SQL.ParamByName("pJJFPSJ").Value = ce;
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    dberp.ExecSQL(SQL);
                  
                    SQL.Clear();
                    // JJFPSJ is set to ce, the value written into XLXSJGBCLQD above, so the
                    // pairing used by the orphan cleanup holds for the rows written now.
                    SQL.Add(" insert into XLXSJGBYLLM(XLXSJGBYLLM_JGBID,XLXSJGBYLLM_JGCZBID,XLXSJGBYLLM_JGCZBBBID,XLXSJGBYLLM_CZBLMBH,XLXSJGBYLLM_HLMLX,XLXSJGBYLLM_JJFPSJ, ");
                    SQL.Add(" XLXSJGBYLLM_CZBLMMC,XLXSJGBYLLM_CLQDL,XLXSJGBYLLM_BJCLID,XLXSJGBYLLM_WHRID,XLXSJGBYLLM_WHR,XLXSJGBYLLM_WHSJ) ");
                    // One XLXSJGBYLLM row per column of each template used by a reset item. All of
                    // them carry the same JJFPSJ ce and maintainer fields.
                    SQL.Add(" select :pJGBID as JGBID,XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID,XLJGCZBLM_CZBLMBH,XLJGCZBLM_HLMLX,:pJJFPSJ, ");
                    SQL.Add(" XLJGCZBLM_CZBLMMC,XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,:pWHRID,:pWHR,:pWHSJ ");
                    SQL.Add(" from XLJGCZBLM ");
                    // Only columns with a CLQDL are copied, matching the columns that were priced.
                    SQL.Add(" where isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
                    SQL.Add(" and exists( ");
                    SQL.Add(" select 1 from XLXSJGBMX ");
                    SQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSJGBMX_XLXHID and XLXSCLQD_XLGGID=XLXSJGBMX_XLGGID ");
                    SQL.Add(" and XLXSCLQD_XLBZID=XLXSJGBMX_XLBZID and XLXSCLQD_DYDJID=XLXSJGBMX_DYDJID ");
                    // Only templates used by items stamped with ce in this run are copied.
                    SQL.Add(" where XLXSJGBMX_JGBID = :pJGBID and XLXSJGBMX_WHSJ=:pWHSJ ");
                    SQL.Add(" and XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBLM_JGCZBBBID=XLXSCLQD_JGCZBBBID ");
                    SQL.Add(" ) ");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    SQL.ParamByName("pWHR").Value = sWHR;
                    SQL.ParamByName("pWHRID").Value = sWHRID;
                    SQL.ParamByName("pJJFPSJ").Value = ce;
                    SQL.ParamByName("pWHSJ").Value = ce;
                    dberp.ExecSQL(SQL);

                    SQL.Clear();

                    // ch is reset so the material-id list does not carry over the ZL expressions.
                    ch = "";
                    // Copies the material ids 01 to 80 for allocation rows that have none. Rows
                    // with no matching XLXSCLQDWL get nulls.
                    SQL.Add(" insert into XLXSJGBCLQDWL(XLXSJGBCLQDWL_JGBID,XLXSJGBCLQDWL_XH ");
                    for (int i = 1; i <= 80; i++)
                    {
                        SQL.Add(",XLXSJGBCLQDWL_WLID" + i.ToString().PadLeft(2, '0'));
                        ch += string.Format(",XLXSCLQDWL_WLID{0}", i.ToString().PadLeft(2, '0'));
                    }
                    SQL.Add(" )");
                    SQL.Add(" select XLXSJGBCLQD_JGBID,XLXSJGBCLQD_XH ");
                    SQL.Add(ch);
                    SQL.Add(" from XLXSJGBCLQD ");
                    SQL.Add(" left join XLXSCLQDWL on XLXSCLQDWL_JGCZBID=XLXSJGBCLQD_JGCZBID and XLXSCLQDWL_JGCZBBBID=XLXSJGBCLQD_JGCZBBBID ");
                    SQL.Add(" and XLXSCLQDWL_JGCZBXH=XLXSJGBCLQD_JGCZBXH and XLXSCLQDWL_DRHH=XLXSJGBCLQD_DRHH ");
                    SQL.Add(" where XLXSJGBCLQD_JGBID = :pJGBID ");
                    // Only allocation rows without material ids are filled, and these include the
                    // rows just recreated.
                    SQL.Add("   and not exists(select 1 from XLXSJGBCLQDWL where XLXSJGBCLQDWL_JGBID=XLXSJGBCLQD_JGBID and XLXSJGBCLQDWL_XH=XLXSJGBCLQD_XH)");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                    dberp.ExecSQL(SQL);                    
                }
            }
        }

    }
}
