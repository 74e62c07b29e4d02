/*
 * Builds the rows of a report for one quote document from a single UNION ALL query, then turns
 * each result row into an XSYBJSPJCLInfo. The query returns three kinds of rows: detail lines, one
 * subtotal row per group and one grand-total row. The classification record read from sBJFL
 * decides which of the three ratio texts (XLXSBJDMX_JGBBJJCL, XLXSBJDMX_CLCBJCL,
 * XLXSBJDMX_ZDXJJCL) are shown and which SQL formula each summary ratio uses. The user's role
 * flags and the hidden-column list can switch texts off. sHZFS picks the grouping key, sXSMX and
 * sXSXJ gate the detail and subtotal rows, and the only bound parameter is the document id sBJDID.
 */
using System;
using System.Data;

using BraraRia.N_MISPRO;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPROAS;
using BraraRia.N_WORKFLOW;
 
namespace BraraRia.CableSalesQuote
{
    public partial class BidReportService : BOBase
    {
        /// <summary>
        /// Returns rows in the query's sort order. sHZFS, sXSMX and sXSXJ are compared by calling
        /// Equals on them, so all three must be non-null or a NullReferenceException is thrown.
        /// sHZFS equal to "1" groups by XLXSCLQD_CPMLID; any other value, including an empty
        /// string, groups by XLXHB_CPYT. sXSMX and sXSXJ must be exactly "Y" to include detail rows
        /// and subtotal rows respectively. sBJDID is bound as the SQL parameter.
        /// </summary>
        public InfoList<XSYBJSPJCLInfo> GetXSBJSPJCLInfoList(string sBJDID, string sBJFL, string sHZFS, string sXSMX, string sXSXJ)
        {
            // Every display switch, label and formula mode used below comes from this one record.
            // All of them are read before any SQL is built.
            ComponentCategoryInfo tBJFLXX = XLBJDUtils.GetBJFLXX(sBJFL);
            // The role flags start as "N" and change only if SetRYJS writes them through ref. They
            // are later tested with Equals("Y"), so any value other than exactly "Y" counts as
            // off.
            string sRYJS_RYJS = "N";
            string sRYJS_RYJSLC = "N";
            string sRYJS_RYJSDL = "N";

            SetRYJS(tSession.UserId, ref sRYJS_RYJS, ref sRYJS_RYJSLC, ref sRYJS_RYJSDL);
            // The result is treated below as a comma-separated list of column names. The three
            // booleans pass the role flags in the same order SetRYJS filled them.
            string sHidJSLM = XLBJDUtils.GetHidJSLMList(sBJFL, (sRYJS_RYJS.Equals("Y")), (sRYJS_RYJSLC.Equals("Y")), sRYJS_RYJSDL.Equals("Y"));
            // These two names replace the fixed words inside the ratio labels further down, but
            // only when they are non-empty.
            string sXSYBJBDMC = tBJFLXX.XLXSBJFL_JGBBJBM;
            string sXSYJCLBM = tBJFLXX.XLXSBJFL_BJDHQLJBM;
            // The show/hide switches are kept as "Y"/"N" strings rather than booleans because the
            // hidden-column loop below may reset them to "N". The text-building code after the
            // query then tests them with Equals("Y").
            string sZB_Y_N_XSJCL = "N";
            if (tBJFLXX.XSJCL()) { sZB_Y_N_XSJCL = "Y"; }
            // The four mode strings choose the SQL formula for the summary-row ratios. Unmatched
            // values fall to each chain's final else. For XLXSBJDMX_JGBBJJCL and XLXSBJDMX_ZDXJJCL
            // that else uses a different formula or a constant 0, and for the XLXSBJDMX_JGBBJLJJCL
            // mode every value but "1" yields 0.
            string sXSJCLJSFS = tBJFLXX.XLXSBJFL_BJJCLLX;
            string sZB_Y_N_XSLJJCL = "N";
            if (tBJFLXX.XSLJJCL()) { sZB_Y_N_XSLJJCL = "Y"; }
            string sXSLJJCLJSFS = tBJFLXX.XLXSBJFL_LJJCLLX;
            string sBJLJJCLJSFS = tBJFLXX.XLXSBJFL_BJLJJCLLX;
            string sZB_Y_N_ZDXJ = "N";
            if (tBJFLXX.XSZDXJ()) { sZB_Y_N_ZDXJ = "Y"; }
            string sZDXJJCLJSFS = tBJFLXX.XLXSBJFL_ZDXJJCLLX;
            
            string[] aJSLM = null;
            // An empty or whitespace-only hidden list skips the loop entirely. A null list would
            // throw at Trim, so GetHidJSLMList must return a string.
            if (!(sHidJSLM.Trim().Equals("")))
            {
                // Each entry is trimmed before matching, so spaces after commas are harmless.
                // Names that match no case are ignored, and a duplicated name just clears the same
                // flag again.
                aJSLM = sHidJSLM.Split(new char[] { ',' });
                for (int i = 0; i < aJSLM.Length; i++)
                {
                    string sJSLM = aJSLM[i].Trim();
                    // Hiding a ratio column forces its text off even when the classification
                    // turned it on. The inner if only guards the assignment, so the switch ends as
                    // "N" either way. Hiding never turns a text on.
                    switch (sJSLM)
                    {
                        case "XLXSBJDMX_ZDXJJCL": 
                		    {  
                                if(sZB_Y_N_ZDXJ.Equals("Y")){sZB_Y_N_ZDXJ="N";}
                                break;
                            }
                        case "XLXSBJDMX_JGBBJJCL": 
                		    {  
                                if(sZB_Y_N_XSJCL.Equals("Y")){sZB_Y_N_XSJCL="N";}
                                break;
                            }
                        case "XLXSBJDMX_CLCBJCL": 
                		    {  
                                if(sZB_Y_N_XSLJJCL.Equals("Y")){sZB_Y_N_XSLJJCL="N";}
                                break;
                            }
                    }
                }
            }   
                          
            // Entries are appended in the same order the query sorts its rows.
            InfoList<XSYBJSPJCLInfo> arrXSYBJSPJCLInfoList = new InfoList<XSYBJSPJCLInfo>();
            
            // Eight result columns are copied by reflection into same-named properties. Each name
            // must be both a column of every SELECT in the union and a writable string property of
            // XSYBJSPJCLInfo. XLXSBJDMX_JLDW and the ratio columns are read separately and are not
            // in this list.
            string sJSLM_List = "XLXSBJDMX_BJDID,XLXSBJDMX_XH,HZFS,XLXSBJDMX_BJCP,XLXSBJDMX_BJSL,XLXSBJDMX_CPBJ,XLXSBJDMX_BJJE,XLXSBJDMX_BZ";
            // The whole report, including every correlated subquery, runs as one statement against
            // this single named database.
            TDatabase tDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(tDatabase);
            // Clearing first keeps the builder's text empty before the branch appends the full
            // statement.
            tSQL.Clear();
            // The two branches build the same column list in the same order. They differ only in
            // the grouping key and its joins: the XLXSCLQD/XLXSCPML path here, the XLXHB/XLCPYT
            // path in the else branch. The row-mapping loop below serves both.
            if(sHZFS.Equals("1"))
		    {			
                // Detail rows carry px0 = 0 and px1 = 0. HZFS joins the group id and name with
                // '|'. XLXSBJDMX_XH is also selected as OLD_XLXSBJDMX_XH so both names exist in
                // every SELECT of the union.
                tSQL.Add("select 0 as px0, 0 as px1,XLXSBJDMX_BZ, rtrim(XLXSCLQD_CPMLID) || '|' || rtrim(XLXSCPML_CPMLMC) as HZFS,");
                tSQL.Add(" XLXSBJDMX_BJDID,XLXSBJDMX_XH, XLXSBJDMX_XH as OLD_XLXSBJDMX_XH, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, rtrim(XLXSBJDMX_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC)  as XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID, ");
                tSQL.Add(" rtrim(XLXSBJDMX_XLYSID)||'|'||rtrim(XLYSB_XLYSMC) as XLXSBJDMX_XLYSID,XLXSBJDMX_BJCP,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,");
                // Amount columns are quantity times unit value per line. For example, BJSL 2.5 and
                // JGBBJ 400 give CPJJJE 1000. The stored ratio columns are passed through
                // unchanged for detail rows.
                tSQL.Add(" XLXSBJDMX_JGBBJ, XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ as CPJJJE,XLXSBJDMX_CPBJ,XLXSBJDMX_BJJE, ");
                tSQL.Add(" XLXSBJDMX_CLCB,XLXSBJDMX_BJSL*XLXSBJDMX_CLCB as CLCBJE, XLXSBJDMX_BJDHQCLCB, XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB as BJDHQCLCBJE, XLXSBJDMX_JGBBJJCL, XLXSBJDMX_JGBBJJCE,XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJLJJCL,XLXSBJDMX_ZDXJ,XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ as XLXSBJDMX_ZDXJZJE,XLXSBJDMX_ZDXJJCL ");
                tSQL.Add(" from XLXSBJDMX ");
                tSQL.Add(" left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID  ");
                tSQL.Add(" left join XLYSB on XLYSB_XLYSID = XLXSBJDMX_XLYSID  ");
                // The group lookup matches on four keys at once. Because it is a LEFT JOIN, a line
                // with no matching XLXSCLQD row still appears, with a null group id.
                tSQL.Add(" LEFT JOIN XLXSCLQD on XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID = XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID  ");
                tSQL.Add(" LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = XLXSCLQD_CPMLID ");
                tSQL.Add(" where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID ");
                // The always-false condition removes the detail SELECT's rows without removing the
                // SELECT itself. That keeps the UNION ALL syntax and column layout identical
                // whether or not detail rows are wanted.
                if (!(sXSMX.Equals("Y")))
                {
                    tSQL.Add(" and 1 <> 1 ");
                }
                // UNION ALL matches columns by position. Any column added to or moved in the
                // detail SELECT must be mirrored at the same position in the subtotal and total
                // SELECTs of this branch.
                tSQL.Add(" union all  ");
                // Subtotal rows use px0 = 0 and px1 = 1, with ' ' placeholders and 99999 sequence
                // numbers. ISNULL gives unmatched lines a ' ' group and label instead of a null
                // label. The label is the group text followed by the suffix '(小计)', which the
                // mapping loop later detects.
                tSQL.Add(" select 0 as px0, 1 as px1,' ' AS XLXSBJDMX_BZ,rtrim(isnull(XLXSCLQD_CPMLID,' ')) || '|' || rtrim(isnull(XLXSCPML_CPMLMC,' ')) ||'(小计)' as HZFS,' ' as XLXSBJDMX_BJDID, 99999 as XLXSBJDMX_XH, 99999 as OLD_XLXSBJDMX_XH,  ' ' as XLXSBJDMX_XLXHID, ' ' as XLXSBJDMX_XLGGID, ' '  as XLXSBJDMX_XLBZID,' ' as XLXSBJDMX_DYDJID,   ");
                tSQL.Add("       ' '  as XLXSBJDMX_XLYSID,' ' as XLXSBJDMX_BJCP,' ' as XLXSBJDMX_JLDW, sum(XLXSBJDMX_BJSL) as XLXSBJDMX_BJSL,  ");
                // Unit values such as JGBBJ, CPBJ, CLCB and BJDHQCLCB are added line by line
                // without weighting by quantity. The quantity-weighted totals are the *JE columns.
                // This is why CPBJ is blanked for summary rows in the mapping loop.
                tSQL.Add("       sum(XLXSBJDMX_JGBBJ) as  XLXSBJDMX_JGBBJ,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) as CPJJJE,  ");
                tSQL.Add("       sum(XLXSBJDMX_CPBJ) as XLXSBJDMX_CPBJ,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJJE) as XLXSBJDMX_BJJE,  ");
                tSQL.Add("       sum(XLXSBJDMX_CLCB) as XLXSBJDMX_CLCB,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJSL*XLXSBJDMX_CLCB) as CLCBJE,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJDHQCLCB) as XLXSBJDMX_BJDHQCLCB,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB) as BJDHQCLCBJE,  ");
                // The subtotal ratio cannot be a plain SUM of stored per-line ratios, so it is
                // recomputed from amounts by a subquery correlated to the current group. Mode "1"
                // divides the XLXSBJDMX_JGBBJJCE total by the quote amount; modes "2" and "4"
                // divide it by the JGBBJ amount.
                if (sXSJCLJSFS.Equals("1"))
                {
                    // Worked example: summed JGBBJJCE 50 and summed BJJE 1000 give 50/1000 = 0.05,
                    // passed to RoundFix with 4, then ×100 = 5. A zero denominator yields 0
                    // through the CASE. With no qualifying lines the sum is NULL, no CASE branch
                    // matches 0, and the result is NULL, which is mapped to empty text.
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else RoundFix(sum(XLXSBJDMX_JGBBJJCE)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_JGBBJJCL from XLXSBJDMX   ");
                    tSQL.Add("       LEFT JOIN XLXSCLQD b on XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID = XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID  ");
                    tSQL.Add("       LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = XLXSCLQD_CPMLID  ");
                    // Only the inner table carries alias b, so the unqualified columns here refer
                    // to the subquery's own rows. a.XLXSCLQD_CPMLID is the outer group's key.
                    // Wrapping both sides in ISNULL(...,' ') lets lines without a group match the
                    // ' ' group. Lines with BJJE = 0 are left out of both numerator and
                    // denominator.
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXSCLQD_CPMLID,' ') = ISNULL(b.XLXSCLQD_CPMLID,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_JGBBJJCL,  ");
                    tSQL.Add("       sum(XLXSBJDMX_JGBBJJCE) as XLXSBJDMX_JGBBJJCE,  ");
                }
                else if (sXSJCLJSFS.Equals("2") || sXSJCLJSFS.Equals("4"))
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) when 0 then 0 else RoundFix(sum(XLXSBJDMX_JGBBJJCE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ),4) *100 end as XLXSBJDMX_JGBBJJCL from XLXSBJDMX    ");
                    tSQL.Add("       LEFT JOIN XLXSCLQD b on XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID = XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID  ");
                    tSQL.Add("       LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = XLXSCLQD_CPMLID  ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXSCLQD_CPMLID,' ') = ISNULL(b.XLXSCLQD_CPMLID,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_JGBBJJCL,  ");
                    tSQL.Add("       sum(XLXSBJDMX_JGBBJJCE) as XLXSBJDMX_JGBBJJCE,  ");
                }
                else
                {
                    // In this fallback mode the ratio is the JGBBJ amount over the quote amount.
                    // For example, 800 / 1000 = 0.8, ×100 = 80. Because this mode does not use the
                    // JGBBJJCE column, that column is emitted as a constant 0.
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_JGBBJJCL from XLXSBJDMX   ");
                    tSQL.Add("       LEFT JOIN XLXSCLQD b on XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID = XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID  ");
                    tSQL.Add("       LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = XLXSCLQD_CPMLID  ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXSCLQD_CPMLID,' ') = ISNULL(b.XLXSCLQD_CPMLID,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_JGBBJJCL,  ");
                    tSQL.Add("       0 as XLXSBJDMX_JGBBJJCE,  ");
                }
                // Modes for XLXSBJDMX_CLCBJCL: "1" uses the CLCB amount, "2" and "4" use the
                // BJDHQCLCB amount, and any other value uses the inverse ratio form in the else
                // branch.
                if (sXSLJJCLJSFS.Equals("1"))
                {
                    // Multiplication binds before subtraction, so this reads 100 − (ratio × 100).
                    // For example, a CLCB amount of 800 against a quote amount of 1000 gives 100 −
                    // 0.8 × 100 = 20.
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else 100-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_CLCB)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_CLCBJCL from XLXSBJDMX  ");
                    tSQL.Add("       LEFT JOIN XLXSCLQD c on XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID = XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID  ");
                    tSQL.Add("       LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = XLXSCLQD_CPMLID  ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXSCLQD_CPMLID,' ') = ISNULL(c.XLXSCLQD_CPMLID,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_CLCBJCL,  ");
                }
                else if (sXSLJJCLJSFS.Equals("2"))
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else 100-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_CLCBJCL from XLXSBJDMX  ");
                    tSQL.Add("       LEFT JOIN XLXSCLQD c on XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID = XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID  ");
                    tSQL.Add("       LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = XLXSCLQD_CPMLID  ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXSCLQD_CPMLID,' ') = ISNULL(c.XLXSCLQD_CPMLID,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_CLCBJCL,  ");
                }
                else if (sXSLJJCLJSFS.Equals("4"))
                {
                    // Mode "4" is the same ratio as mode "2" without subtracting from 100. For
                    // example, 800 / 1000 gives 80 rather than 20.
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_CLCBJCL from XLXSBJDMX  ");
                    tSQL.Add("       LEFT JOIN XLXSCLQD c on XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID = XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID  ");
                    tSQL.Add("       LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = XLXSCLQD_CPMLID  ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXSCLQD_CPMLID,' ') = ISNULL(c.XLXSCLQD_CPMLID,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_CLCBJCL,  ");
                }
                else
                {
                    // The fallback inverts the ratio and guards the cost amount instead of the
                    // quote amount. For example, quote amount 1000 over cost amount 800 gives 1.25
                    // × 100 − 100 = 25.
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJJE) / sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB),4) *100 - 100 end as XLXSBJDMX_CLCBJCL from XLXSBJDMX  ");
                    tSQL.Add("       LEFT JOIN XLXSCLQD c on XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID = XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID  ");
                    tSQL.Add("       LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = XLXSCLQD_CPMLID  ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXSCLQD_CPMLID,' ') = ISNULL(c.XLXSCLQD_CPMLID,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_CLCBJCL,  ");
                }
                // Only mode "1" computes XLXSBJDMX_JGBBJLJJCL; any other value gives 0. The result
                // goes to RoundFix with 2, not 4, and is not multiplied afterwards.
                if (sBJLJJCLJSFS.Equals("1"))
                {
                    // Worked example: a JGBBJ amount of 1000 and a BJDHQCLCB amount of 700 give
                    // (1000 − 700) / 1000 × 100 = 30. Unlike the other ratio subqueries, this
                    // WHERE has no BJJE <> 0 filter, so zero-amount lines still count.
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) when 0 then 0 else RoundFix((sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) - sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB))/ sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * 100,2) end  as XLXSBJDMX_JGBBJLJJCL from XLXSBJDMX  ");
                    tSQL.Add("       LEFT JOIN XLXSCLQD c on XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID = XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID  ");
                    tSQL.Add("       LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = XLXSCLQD_CPMLID  ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and ISNULL(a.XLXSCLQD_CPMLID,' ') = ISNULL(c.XLXSCLQD_CPMLID,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_JGBBJLJJCL,  ");
                }
                else
                {
                    tSQL.Add("       0 as XLXSBJDMX_JGBBJLJJCL,  ");
                }
                // ZDXJ is summed per line and also as a quantity-weighted total. The weighted
                // total is what the ratio modes below divide by or into.
                tSQL.Add("       sum(XLXSBJDMX_ZDXJ) as XLXSBJDMX_ZDXJ,sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) as XLXSBJDMX_ZDXJZJE,  ");
                // XLXSBJDMX_ZDXJJCL has five modes, "1" to "5"; any other value gives 0. This
                // entry is the last column of the SELECT, so none of its branches ends with a
                // comma.
                if (sZDXJJCLJSFS.Equals("1"))
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else 100-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    tSQL.Add("       LEFT JOIN XLXSCLQD c on XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID = XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID  ");
                    tSQL.Add("       LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = XLXSCLQD_CPMLID  ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXSCLQD_CPMLID,' ') = ISNULL(c.XLXSCLQD_CPMLID,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else if (sZDXJJCLJSFS.Equals("2"))
                {
                    // Mode "2" divides the quote amount by the ZDXJ amount. For example, 1100 /
                    // 1000 = 1.1, ×100 − 100 = 10.
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJJE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ),4) *100 - 100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    tSQL.Add("       LEFT JOIN XLXSCLQD c on XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID = XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID  ");
                    tSQL.Add("       LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = XLXSCLQD_CPMLID  ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXSCLQD_CPMLID,' ') = ISNULL(c.XLXSCLQD_CPMLID,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else if (sZDXJJCLJSFS.Equals("3"))
                {
                    // Mode "3" is mode "1" without the 100 − step. For example, a ZDXJ amount of
                    // 900 over a quote amount of 1000 gives 90 here, against 10 in mode "1".
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    tSQL.Add("       LEFT JOIN XLXSCLQD c on XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID = XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID  ");
                    tSQL.Add("       LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = XLXSCLQD_CPMLID  ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXSCLQD_CPMLID,' ') = ISNULL(c.XLXSCLQD_CPMLID,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else if (sZDXJJCLJSFS.Equals("4"))
                {
                    // Mode "4" compares the BJDHQCLCB amount against the ZDXJ amount. For example,
                    // 600 / 1000 gives 100 − 60 = 40. The CASE guards the ZDXJ amount because it
                    // is the divisor.
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0 then 0 else 100 - RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    tSQL.Add("       LEFT JOIN XLXSCLQD c on XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID = XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID  ");
                    tSQL.Add("       LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = XLXSCLQD_CPMLID  ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXSCLQD_CPMLID,' ') = ISNULL(c.XLXSCLQD_CPMLID,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else if (sZDXJJCLJSFS.Equals("5"))
                {
                    // The coefficient's ToString() text is written into the SQL as a literal
                    // rather than bound as a parameter. It appears twice, once in the CASE test
                    // and once in the divisor, and both must produce the same number.
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + XLBJDUtils.DealCoefficient.ToString() + ") when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/(sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + XLBJDUtils.DealCoefficient.ToString() + ")),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    tSQL.Add("       LEFT JOIN XLXSCLQD c on XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID = XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID  ");
                    tSQL.Add("       LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = XLXSCLQD_CPMLID  ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXSCLQD_CPMLID,' ') = ISNULL(c.XLXSCLQD_CPMLID,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else
                    tSQL.Add("       0 as XLXSBJDMX_ZDXJJCL  ");
                // This FROM belongs to the subtotal SELECT. Its XLXSCLQD alias a is what every
                // correlated subquery above refers to as a.XLXSCLQD_CPMLID.
                tSQL.Add(" from XLXSBJDMX ");
                tSQL.Add(" LEFT JOIN XLXSCLQD a on XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID = XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID ");
                tSQL.Add(" LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = XLXSCLQD_CPMLID ");
                tSQL.Add(" where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID ");
                // The subtotal rows are suppressed the same way as the detail rows, with an
                // always-false condition that keeps the SELECT in place.
                if (!(sXSXJ.Equals("Y")))
                {
                    tSQL.Add(" and 1 <> 1 ");
                }
                // The group name is listed alongside the id so it can be selected. Lines with no
                // group together form one group whose id is NULL.
                tSQL.Add(" group by XLXSCLQD_CPMLID,XLXSCPML_CPMLMC");
                tSQL.Add(" union all  ");
                // The grand-total row has px0 = 1, so the ORDER BY puts it after every detail and
                // subtotal row. It has no GROUP BY, so SQL always returns exactly one row here,
                // even for an unknown sBJDID. No sXSXJ or sXSMX check applies to it.
                tSQL.Add(" select 1 as px0, 1 as px1,' ' AS XLXSBJDMX_BZ,'合计：' as HZFS,' ' as XLXSBJDMX_BJDID, 99999 as XLXSBJDMX_XH, 99999 as OLD_XLXSBJDMX_XH,  ' ' as XLXSBJDMX_XLXHID, ' ' as XLXSBJDMX_XLGGID, ' '  as XLXSBJDMX_XLBZID,' ' as XLXSBJDMX_DYDJID,   ");
                tSQL.Add("       ' '  as XLXSBJDMX_XLYSID,' ' as XLXSBJDMX_BJCP,' ' as XLXSBJDMX_JLDW, sum(XLXSBJDMX_BJSL) as XLXSBJDMX_BJSL,  ");
                tSQL.Add("       sum(XLXSBJDMX_JGBBJ) as  XLXSBJDMX_JGBBJ,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) as CPJJJE,  ");
                tSQL.Add("       sum(XLXSBJDMX_CPBJ) as XLXSBJDMX_CPBJ,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJJE) as XLXSBJDMX_BJJE,  ");
                tSQL.Add("       sum(XLXSBJDMX_CLCB) as XLXSBJDMX_CLCB,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJSL*XLXSBJDMX_CLCB) as CLCBJE,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJDHQCLCB) as XLXSBJDMX_BJDHQCLCB,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB) as BJDHQCLCBJE,  ");
                if (sXSJCLJSFS.Equals("1"))
                {
                    // Total-row subqueries are not correlated. They cover every line of the
                    // document with BJJE <> 0, so the figures are whole-document ratios rather
                    // than sums of the group ratios.
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else RoundFix(sum(XLXSBJDMX_JGBBJJCE)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_JGBBJJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0) as XLXSBJDMX_JGBBJJCL,  ");
                    tSQL.Add("       sum(XLXSBJDMX_JGBBJJCE) as XLXSBJDMX_JGBBJJCE,  ");
                }
                else if (sXSJCLJSFS.Equals("2") || sXSJCLJSFS.Equals("4"))
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) when 0 then 0 else RoundFix(sum(XLXSBJDMX_JGBBJJCE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ),4) *100 end as XLXSBJDMX_JGBBJJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 ) as XLXSBJDMX_JGBBJJCL,  ");
                    tSQL.Add("       sum(XLXSBJDMX_JGBBJJCE) as XLXSBJDMX_JGBBJJCE,  ");
                }
                else
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_JGBBJJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0) as XLXSBJDMX_JGBBJJCL,  ");
                    tSQL.Add("       0 as XLXSBJDMX_JGBBJJCE,  ");
                }
                // This chain repeats the subtotal CLCBJCL modes over the whole document. Modes
                // other than "1", "2" and "4" fall to the inverse form.
                if (sXSLJJCLJSFS.Equals("1")) tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else 100-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_CLCB)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_CLCBJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0) as XLXSBJDMX_CLCBJCL,  ");
                else if (sXSLJJCLJSFS.Equals("2"))
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else 100-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_CLCBJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 ) as XLXSBJDMX_CLCBJCL, ");
                }
                else if (sXSLJJCLJSFS.Equals("4"))
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_CLCBJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 ) as XLXSBJDMX_CLCBJCL, ");
                }
                else
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJJE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB),4) *100 - 100 end as XLXSBJDMX_CLCBJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 ) as XLXSBJDMX_CLCBJCL, ");
                }
                // The whole-document XLXSBJDMX_JGBBJLJJCL has no BJJE filter, matching its
                // subtotal counterpart.
                if (sBJLJJCLJSFS.Equals("1"))
                    tSQL.Add("        (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) when 0 then 0 else RoundFix((sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) - sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB))/ sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * 100,2) end  as XLXSBJDMX_JGBBJLJJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID) as XLXSBJDMX_JGBBJLJJCL,  ");
                else
                {
                    tSQL.Add("       0 as XLXSBJDMX_JGBBJLJJCL, ");
                }
                tSQL.Add("       sum(XLXSBJDMX_ZDXJ) as XLXSBJDMX_ZDXJ,sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) as XLXSBJDMX_ZDXJZJE,  ");
                // The total-row ZDXJJCL chain mirrors the subtotal one, mode for mode, without
                // correlation. The final branch again ends the column list without a comma.
                if (sZDXJJCLJSFS.Equals("1"))
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else 100-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0) as XLXSBJDMX_ZDXJJCL  ");
                else if (sZDXJJCLJSFS.Equals("2"))
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJJE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ),4) *100 -100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0) as XLXSBJDMX_ZDXJJCL  ");
                else if (sZDXJJCLJSFS.Equals("3"))
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0) as XLXSBJDMX_ZDXJJCL  ");
                else if (sZDXJJCLJSFS.Equals("4"))
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0 then 0 else 100 - RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0) as XLXSBJDMX_ZDXJJCL  ");
                else if (sZDXJJCLJSFS.Equals("5"))
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + XLBJDUtils.DealCoefficient.ToString() + ") when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/(sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + XLBJDUtils.DealCoefficient.ToString() + ")),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0) as XLXSBJDMX_ZDXJJCL  ");
                else
                    tSQL.Add("       0 as XLXSBJDMX_ZDXJJCL  ");
                tSQL.Add(" from XLXSBJDMX ");
                // No alias is needed here because none of the total-row subqueries refers to this
                // outer row.
                tSQL.Add(" LEFT JOIN XLXSCLQD on XLXSCLQD_XLXHID =XLXSBJDMX_XLXHID AND XLXSCLQD_XLGGID = XLXSBJDMX_XLGGID AND XLXSCLQD_XLBZID = XLXSBJDMX_XLBZID AND XLXSCLQD_DYDJID = XLXSBJDMX_DYDJID ");
                tSQL.Add(" LEFT JOIN XLXSCPML ON XLXSCPML_CPMLID = XLXSCLQD_CPMLID ");
                tSQL.Add(" where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID ");
                // Sort keys: px0 puts the total last. HZFS orders the groups, and each subtotal
                // label is its group label with a suffix. px1 places a subtotal after detail rows
                // that carry the same HZFS. XLXSBJDMX_XH orders lines within a group, and summary
                // rows use 99999.
                tSQL.Add(" order by  px0,HZFS, px1, XLXSBJDMX_XH  ");                
            }
            else
            {
                // This branch groups by XLXHB_CPYT. HZFS is built from the XLCPYT code and name,
                // and the column list is identical to the first branch.
                tSQL.Add("select 0 as px0, 0 as px1,XLXSBJDMX_BZ, rtrim(XLCPYT_CPYT) || '|' || rtrim(XLCPYT_CPYTMC) as HZFS,");
                tSQL.Add(" XLXSBJDMX_BJDID,XLXSBJDMX_XH, XLXSBJDMX_XH as OLD_XLXSBJDMX_XH, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, rtrim(XLXSBJDMX_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC)  as XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID, ");
                tSQL.Add(" rtrim(XLXSBJDMX_XLYSID)||'|'||rtrim(XLYSB_XLYSMC) as XLXSBJDMX_XLYSID,XLXSBJDMX_BJCP,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,");
                tSQL.Add(" XLXSBJDMX_JGBBJ, XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ as CPJJJE,XLXSBJDMX_CPBJ,XLXSBJDMX_BJJE, ");
                tSQL.Add(" XLXSBJDMX_CLCB,XLXSBJDMX_BJSL*XLXSBJDMX_CLCB as CLCBJE, XLXSBJDMX_BJDHQCLCB, XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB as BJDHQCLCBJE, XLXSBJDMX_JGBBJJCL, XLXSBJDMX_JGBBJJCE,XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJLJJCL,XLXSBJDMX_ZDXJ,XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ as XLXSBJDMX_ZDXJZJE,XLXSBJDMX_ZDXJJCL  ");
                tSQL.Add(" from XLXSBJDMX ");
                tSQL.Add(" left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID  ");
                tSQL.Add(" left join XLYSB on XLYSB_XLYSID = XLXSBJDMX_XLYSID  ");
                // The group key is reached through the line's XLXSBJDMX_XLXHID alone, not the
                // four-key match of the other branch. A line with no XLXHB row gets a null group.
                tSQL.Add(" LEFT JOIN XLXHB on XLXHB_XLXHID =XLXSBJDMX_XLXHID  ");
                tSQL.Add(" LEFT JOIN XLCPYT ON XLCPYT_CPYT = XLXHB_CPYT ");
                tSQL.Add(" where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID ");
                // The same always-false trick hides detail rows when sXSMX is not "Y".
                if (!(sXSMX.Equals("Y")))
                {
                    tSQL.Add(" and 1 <> 1 ");
                }
                tSQL.Add(" union all  ");
                // The subtotal label uses XLXHB_CPYT, the column the rows are grouped by, with the
                // '(小计)' suffix that the mapping loop checks.
                tSQL.Add(" select 0 as px0, 1 as px1,' ' AS XLXSBJDMX_BZ,rtrim(isnull(XLXHB_CPYT,' ')) || '|' || rtrim(isnull(XLCPYT_CPYTMC,' ')) ||'(小计)' as HZFS,' ' as XLXSBJDMX_BJDID, 99999 as XLXSBJDMX_XH, 99999 as OLD_XLXSBJDMX_XH,  ' ' as XLXSBJDMX_XLXHID, ' ' as XLXSBJDMX_XLGGID, ' '  as XLXSBJDMX_XLBZID,' ' as XLXSBJDMX_DYDJID,   ");
                tSQL.Add("       ' '  as XLXSBJDMX_XLYSID,' ' as XLXSBJDMX_BJCP,' ' as XLXSBJDMX_JLDW, sum(XLXSBJDMX_BJSL) as XLXSBJDMX_BJSL,  ");
                tSQL.Add("       sum(XLXSBJDMX_JGBBJ) as  XLXSBJDMX_JGBBJ,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) as CPJJJE,  ");
                tSQL.Add("       sum(XLXSBJDMX_CPBJ) as XLXSBJDMX_CPBJ,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJJE) as XLXSBJDMX_BJJE,  ");
                tSQL.Add("       sum(XLXSBJDMX_CLCB) as XLXSBJDMX_CLCB,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJSL*XLXSBJDMX_CLCB) as CLCBJE,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJDHQCLCB) as XLXSBJDMX_BJDHQCLCB,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB) as BJDHQCLCBJE,  ");
                // The same three ratio modes apply as in the first branch. Only the correlation
                // changes, to XLXHB_CPYT via aliases a and b.
                if (sXSJCLJSFS.Equals("1"))  
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else RoundFix(sum(XLXSBJDMX_JGBBJJCE)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_JGBBJJCL from XLXSBJDMX   ");
                    tSQL.Add("       LEFT JOIN XLXHB b on XLXHB_XLXHID =XLXSBJDMX_XLXHID  ");
                    tSQL.Add("       LEFT JOIN XLCPYT ON XLCPYT_CPYT = XLXHB_CPYT  ");
                    // ISNULL on both sides lets lines without an XLXHB match pair with the outer '
                    // ' group. Lines with BJJE = 0 are excluded from both sums.
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXHB_CPYT,' ') = ISNULL(b.XLXHB_CPYT,' ')  ");                  
                    tSQL.Add("       ) as XLXSBJDMX_JGBBJJCL,  ");
                    tSQL.Add("       sum(XLXSBJDMX_JGBBJJCE) as XLXSBJDMX_JGBBJJCE,  ");
                }
                else if (sXSJCLJSFS.Equals("2") || sXSJCLJSFS.Equals("4"))
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) when 0 then 0 else RoundFix(sum(XLXSBJDMX_JGBBJJCE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ),4) *100 end as XLXSBJDMX_JGBBJJCL from XLXSBJDMX    ");
                    tSQL.Add("         LEFT JOIN XLXHB b on XLXHB_XLXHID =XLXSBJDMX_XLXHID  ");
                    tSQL.Add("         LEFT JOIN XLCPYT ON XLCPYT_CPYT = XLXHB_CPYT ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXHB_CPYT,' ') = ISNULL(b.XLXHB_CPYT,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_JGBBJJCL,  ");
                    tSQL.Add("       sum(XLXSBJDMX_JGBBJJCE) as XLXSBJDMX_JGBBJJCE,  ");
                }
                else
                {
                    // The fallback again divides the JGBBJ amount by the quote amount and emits 0
                    // for XLXSBJDMX_JGBBJJCE.
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_JGBBJJCL from XLXSBJDMX   ");
                    tSQL.Add("         LEFT JOIN XLXHB b on XLXHB_XLXHID =XLXSBJDMX_XLXHID   ");
                    tSQL.Add("         LEFT JOIN XLCPYT ON XLCPYT_CPYT = XLXHB_CPYT ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXHB_CPYT,' ') = ISNULL(b.XLXHB_CPYT,' ')  ");                    
                    tSQL.Add("       ) as XLXSBJDMX_JGBBJJCL,  ");
                    tSQL.Add("       0 as XLXSBJDMX_JGBBJJCE,  ");
                }
                // The CLCBJCL modes match the first branch; only the group join uses XLXHB alias
                // c.
                if (sXSLJJCLJSFS.Equals("1"))
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else 100-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_CLCB)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_CLCBJCL from XLXSBJDMX  ");
                    tSQL.Add("       LEFT JOIN XLXHB c on XLXHB_XLXHID =XLXSBJDMX_XLXHID  ");
                    tSQL.Add("       LEFT JOIN XLCPYT ON XLCPYT_CPYT = XLXHB_CPYT  ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXHB_CPYT,' ') = ISNULL(c.XLXHB_CPYT,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_CLCBJCL,  ");
                }
                else if (sXSLJJCLJSFS.Equals("2"))
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else 100-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_CLCBJCL from XLXSBJDMX  ");
                    tSQL.Add("         LEFT JOIN XLXHB c on XLXHB_XLXHID =XLXSBJDMX_XLXHID  ");
                    tSQL.Add("         LEFT JOIN XLCPYT ON XLCPYT_CPYT = XLXHB_CPYT ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXHB_CPYT,' ') = ISNULL(c.XLXHB_CPYT,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_CLCBJCL,  ");
                }
                else if (sXSLJJCLJSFS.Equals("4"))
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_CLCBJCL from XLXSBJDMX  ");
                    tSQL.Add("         LEFT JOIN XLXHB c on XLXHB_XLXHID =XLXSBJDMX_XLXHID  ");
                    tSQL.Add("         LEFT JOIN XLCPYT ON XLCPYT_CPYT = XLXHB_CPYT ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXHB_CPYT,' ') = ISNULL(c.XLXHB_CPYT,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_CLCBJCL,  ");
                }
                else
                {
                    // Inverse fallback form: for example, quote amount 1000 over cost amount 800
                    // gives 125 − 100 = 25.
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJJE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB),4) *100-100 end as XLXSBJDMX_CLCBJCL from XLXSBJDMX  ");
                    tSQL.Add("         LEFT JOIN XLXHB c on XLXHB_XLXHID =XLXSBJDMX_XLXHID  ");
                    tSQL.Add("         LEFT JOIN XLCPYT ON XLCPYT_CPYT = XLXHB_CPYT ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXHB_CPYT,' ') = ISNULL(c.XLXHB_CPYT,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_CLCBJCL,  ");
                }
                // As in the first branch, only mode "1" computes XLXSBJDMX_JGBBJLJJCL, without the
                // BJJE <> 0 filter, rounded with 2.
                if (sBJLJJCLJSFS.Equals("1"))
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) when 0 then 0 else RoundFix((sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) - sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB))/ sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * 100,2) end  as XLXSBJDMX_JGBBJLJJCL from XLXSBJDMX  ");
                    tSQL.Add("       LEFT JOIN XLXHB c on XLXHB_XLXHID =XLXSBJDMX_XLXHID  ");
                    tSQL.Add("       LEFT JOIN XLCPYT ON XLCPYT_CPYT = XLXHB_CPYT  ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and ISNULL(a.XLXHB_CPYT,' ') = ISNULL(c.XLXHB_CPYT,' ')  ");                    
                    tSQL.Add("       ) as XLXSBJDMX_JGBBJLJJCL,  ");
                }
                else
                {
                    tSQL.Add("       0 as XLXSBJDMX_JGBBJLJJCL,  ");
                }
                tSQL.Add("       sum(XLXSBJDMX_ZDXJ) as XLXSBJDMX_ZDXJ,sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) as XLXSBJDMX_ZDXJZJE,  ");
                // The five ZDXJJCL modes match the first branch formula for formula, correlated on
                // XLXHB_CPYT.
                if (sZDXJJCLJSFS.Equals("1"))
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else 100-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    tSQL.Add("       LEFT JOIN XLXHB c on XLXHB_XLXHID =XLXSBJDMX_XLXHID   ");
                    tSQL.Add("       LEFT JOIN XLCPYT ON XLCPYT_CPYT = XLXHB_CPYT  ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXHB_CPYT,' ') = ISNULL(c.XLXHB_CPYT,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else if (sZDXJJCLJSFS.Equals("2"))
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJJE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ),4) *100 -100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    tSQL.Add("       LEFT JOIN XLXHB c on XLXHB_XLXHID =XLXSBJDMX_XLXHID   ");
                    tSQL.Add("       LEFT JOIN XLCPYT ON XLCPYT_CPYT = XLXHB_CPYT  ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXHB_CPYT,' ') = ISNULL(c.XLXHB_CPYT,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else if (sZDXJJCLJSFS.Equals("3"))
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    tSQL.Add("       LEFT JOIN XLXHB c on XLXHB_XLXHID =XLXSBJDMX_XLXHID   ");
                    tSQL.Add("       LEFT JOIN XLCPYT ON XLCPYT_CPYT = XLXHB_CPYT  ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXHB_CPYT,' ') = ISNULL(c.XLXHB_CPYT,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else if (sZDXJJCLJSFS.Equals("4"))
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0 then 0 else 100 - RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    tSQL.Add("       LEFT JOIN XLXHB c on XLXHB_XLXHID =XLXSBJDMX_XLXHID   ");
                    tSQL.Add("       LEFT JOIN XLCPYT ON XLCPYT_CPYT = XLXHB_CPYT  ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXHB_CPYT,' ') = ISNULL(c.XLXHB_CPYT,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else if (sZDXJJCLJSFS.Equals("5"))
                {
                    // The coefficient is again concatenated into the SQL text twice, in the guard
                    // and in the divisor.
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + XLBJDUtils.DealCoefficient.ToString() + ") when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/(sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + XLBJDUtils.DealCoefficient.ToString() + ")),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX  ");
                    tSQL.Add("       LEFT JOIN XLXHB c on XLXHB_XLXHID =XLXSBJDMX_XLXHID   ");
                    tSQL.Add("       LEFT JOIN XLCPYT ON XLCPYT_CPYT = XLXHB_CPYT  ");
                    tSQL.Add("       where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 and ISNULL(a.XLXHB_CPYT,' ') = ISNULL(c.XLXHB_CPYT,' ')  ");
                    tSQL.Add("       ) as XLXSBJDMX_ZDXJJCL  ");
                }
                else
                    tSQL.Add("       0 as XLXSBJDMX_ZDXJJCL  ");
                tSQL.Add(" from XLXSBJDMX ");
                // Alias a on this FROM is the outer reference that every correlated subquery of
                // this branch compares against.
                tSQL.Add(" LEFT JOIN XLXHB a on XLXHB_XLXHID =XLXSBJDMX_XLXHID  ");
                tSQL.Add(" LEFT JOIN XLCPYT ON XLCPYT_CPYT = XLXHB_CPYT ");
                tSQL.Add(" where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID ");
                // Subtotal rows are dropped by the always-false condition unless sXSXJ is exactly
                // "Y".
                if (!(sXSXJ.Equals("Y")))
                {
                    tSQL.Add(" and 1 <> 1 ");
                }
                // Grouping on code and name together. Lines without XLXHB form one NULL-keyed
                // group, which is labelled ' | ' plus the suffix.
                tSQL.Add(" group by XLXHB_CPYT,XLCPYT_CPYTMC");
                tSQL.Add(" union all  ");
                // The grand total in this branch is built the same way as in the first: one
                // ungrouped row with px0 = 1, always returned.
                tSQL.Add(" select 1 as px0, 1 as px1,' ' AS XLXSBJDMX_BZ,'合计：' as HZFS,' ' as XLXSBJDMX_BJDID, 99999 as XLXSBJDMX_XH, 99999 as OLD_XLXSBJDMX_XH,  ' ' as XLXSBJDMX_XLXHID, ' ' as XLXSBJDMX_XLGGID, ' '  as XLXSBJDMX_XLBZID,' ' as XLXSBJDMX_DYDJID,   ");
                tSQL.Add("       ' '  as XLXSBJDMX_XLYSID,' ' as XLXSBJDMX_BJCP,' ' as XLXSBJDMX_JLDW, sum(XLXSBJDMX_BJSL) as XLXSBJDMX_BJSL,  ");
                tSQL.Add("       sum(XLXSBJDMX_JGBBJ) as  XLXSBJDMX_JGBBJ,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) as CPJJJE,  ");
                tSQL.Add("       sum(XLXSBJDMX_CPBJ) as XLXSBJDMX_CPBJ,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJJE) as XLXSBJDMX_BJJE,  ");
                tSQL.Add("       sum(XLXSBJDMX_CLCB) as XLXSBJDMX_CLCB,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJSL*XLXSBJDMX_CLCB) as CLCBJE,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJDHQCLCB) as XLXSBJDMX_BJDHQCLCB,  ");
                tSQL.Add("       sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB) as BJDHQCLCBJE,  ");
                if (sXSJCLJSFS.Equals("1"))
                {
                    // The total-row ratios here are not correlated and cover the whole document,
                    // so they match the first branch's totals whenever the modes are the same.
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else RoundFix(sum(XLXSBJDMX_JGBBJJCE)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_JGBBJJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0) as XLXSBJDMX_JGBBJJCL,  ");
                    tSQL.Add("       sum(XLXSBJDMX_JGBBJJCE) as XLXSBJDMX_JGBBJJCE,  ");
                }
                else if (sXSJCLJSFS.Equals("2") || sXSJCLJSFS.Equals("4"))
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) when 0 then 0 else RoundFix(sum(XLXSBJDMX_JGBBJJCE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ),4) *100 end as XLXSBJDMX_JGBBJJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 ) as XLXSBJDMX_JGBBJJCL,  ");
                    tSQL.Add("       sum(XLXSBJDMX_JGBBJJCE) as XLXSBJDMX_JGBBJJCE,  ");
                }
                else
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_JGBBJJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0) as XLXSBJDMX_JGBBJJCL,  ");
                    tSQL.Add("       0 as XLXSBJDMX_JGBBJJCE,  ");
                }
                // The whole-document CLCBJCL chain repeats the same mode rules as the subtotal
                // chain of this branch.
                if (sXSLJJCLJSFS.Equals("1")) { 
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else 100-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_CLCB)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_CLCBJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0) as XLXSBJDMX_CLCBJCL,  "); 
                }
                else if (sXSLJJCLJSFS.Equals("2"))
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else 100-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_CLCBJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 ) as XLXSBJDMX_CLCBJCL, ");
                }
                else if (sXSLJJCLJSFS.Equals("4"))
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_CLCBJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 ) as XLXSBJDMX_CLCBJCL, ");
                }
                else
                {
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJJE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB),4) *100 - 100 end as XLXSBJDMX_CLCBJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0 ) as XLXSBJDMX_CLCBJCL, ");
                }
                if (sBJLJJCLJSFS.Equals("1"))
                    tSQL.Add("        (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) when 0 then 0 else RoundFix((sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) - sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB))/ sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) * 100,2) end  as XLXSBJDMX_JGBBJLJJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID ) as XLXSBJDMX_JGBBJLJJCL,  ");
                else
                {
                    tSQL.Add("       0 as XLXSBJDMX_JGBBJLJJCL, ");
                }
                tSQL.Add("       sum(XLXSBJDMX_ZDXJ) as XLXSBJDMX_ZDXJ,sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) as XLXSBJDMX_ZDXJZJE,  ");
                // The whole-document ZDXJJCL chain closes the total row's column list; unknown
                // modes yield 0.
                if (sZDXJJCLJSFS.Equals("1"))
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else 100-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0) as XLXSBJDMX_ZDXJJCL  ");
                else if (sZDXJJCLJSFS.Equals("2"))
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJJE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ),4) *100 -100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0) as XLXSBJDMX_ZDXJJCL  ");
                else if (sZDXJJCLJSFS.Equals("3"))
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJJE) when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_BJJE),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0) as XLXSBJDMX_ZDXJJCL  ");
                else if (sZDXJJCLJSFS.Equals("4"))
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0 then 0 else 100 - RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0) as XLXSBJDMX_ZDXJJCL  ");
                else if (sZDXJJCLJSFS.Equals("5"))
                    tSQL.Add("       (select case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + XLBJDUtils.DealCoefficient.ToString() + ") when 0 then 0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/(sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + XLBJDUtils.DealCoefficient.ToString() + ")),4) *100 end as XLXSBJDMX_ZDXJJCL from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_BJJE <> 0) as XLXSBJDMX_ZDXJJCL  ");
                else
                    tSQL.Add("       0 as XLXSBJDMX_ZDXJJCL  ");
                tSQL.Add(" from XLXSBJDMX ");
                // This join is not referenced by any subquery. It is kept only for symmetry with
                // the subtotal SELECT.
                tSQL.Add(" LEFT JOIN XLXHB on XLXHB_XLXHID =XLXSBJDMX_XLXHID  ");
                tSQL.Add(" LEFT JOIN XLCPYT ON XLCPYT_CPYT = XLXHB_CPYT ");
                tSQL.Add(" where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID ");
                // Same sort keys as the first branch, so the mapping loop sees detail, subtotal
                // and total rows in the same layout.
                tSQL.Add(" order by px0,HZFS, px1, XLXSBJDMX_XH  ");
            }
            // Every SELECT and subquery uses the one name :XLXSBJDMX_BJDID, and it gets its value
            // once, after the text is complete.
            tSQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
            // Only the first table of the DataSet is read; a single UNION ALL statement produces
            // one table.
            DataSet dataSet = tDatabase.OpenDataSet(tSQL);
            string[] sArrJSLM = null;
            // Row j of the table becomes entry j of the list, so the report keeps the SQL sort
            // order.
            for (int j = 0; j < dataSet.Tables[0].Rows.Count; j++)
            {
                XSYBJSPJCLInfo tXSYBJSPJCLInfo = new XSYBJSPJCLInfo();
                // The column list is split again for each row; the result is always the same eight
                // names.
                sArrJSLM = sJSLM_List.Split(new char[] { ',' });
                foreach(string sJSLM in sArrJSLM)
                {
                    string sBJSL_DW = "";
                    // The unit text is needed only for the XLXSBJDMX_BJSL column. Summary rows
                    // carry ' ', which Trim turns into an empty string.
                    sBJSL_DW = dataSet.Tables[0].Rows[j]["XLXSBJDMX_JLDW"].ToString().Trim();
                    string sJSLM_VALUE = "";
                    // ToString on a DBNull gives an empty string, so NULL sums, NULL ratios and
                    // NULL labels all become "" rather than throwing.
                    sJSLM_VALUE = dataSet.Tables[0].Rows[j][sJSLM.Trim()].ToString().Trim();
                    if(sJSLM.Trim().Equals("XLXSBJDMX_BJSL"))
                    {
                        // The unit is appended directly with no separator. For example, a detail
                        // row gets Mround's output with digits 3 followed by its XLXSBJDMX_JLDW
                        // text, while summary rows get the bare number.
                        sJSLM_VALUE = Mround(sJSLM_VALUE,3)+sBJSL_DW;
                    }
                    else if (sJSLM.Trim().Equals("XLXSBJDMX_CPBJ"))
                    {
                        // Summary rows are detected by label text alone. Their CPBJ is a plain sum
                        // of unit prices, so it is blanked. A detail row whose label itself
                        // contains either marker would also be blanked.
                        if (dataSet.Tables[0].Rows[j]["HZFS"].ToString().Trim().Contains("小计")
                        || dataSet.Tables[0].Rows[j]["HZFS"].ToString().Trim().Contains("合计"))
                        {
                            sJSLM_VALUE="";
                        }
                        else
                        {
                            sJSLM_VALUE=Mround(sJSLM_VALUE,4);
                        }
                    }
                    else if (sJSLM.Trim().Equals("XLXSBJDMX_BJJE"))
                    {
                        // The quote amount uses digits 2, the quantity 3 and the unit price 4.
                        // Other listed columns are copied as trimmed text.
                        sJSLM_VALUE = Mround(sJSLM_VALUE, 2);
                    }
                    // GetProperty returns null when no public property has this exact name, and
                    // the SetValue call would then throw NullReferenceException. The property must
                    // also accept a string value.
                    tXSYBJSPJCLInfo.GetType().GetProperty(sJSLM.Trim()).SetValue(tXSYBJSPJCLInfo, sJSLM_VALUE, null);
                }
                //处理价差率
                string sXSJCL_VALUE="";
                // Each ratio text is included only if its switch is still "Y" after the
                // classification, role and hidden-column steps.
                if(sZB_Y_N_XSJCL.Equals("Y"))
                {
                    string sBJJCL = "表价价差率:";
                    // The configured name replaces the fixed word inside the label. For example, a
                    // configured name "ABC" turns "表价价差率:" into "ABC价差率:". An empty name keeps the
                    // default label.
                    if(!(sXSYBJBDMC.Equals("")))sBJJCL=sBJJCL.Replace("表价",sXSYBJBDMC);
                    // The ratio column's raw text is appended as returned, with no further
                    // rounding or percent sign.
                    sXSJCL_VALUE = sXSJCL_VALUE + sBJJCL + dataSet.Tables[0].Rows[j]["XLXSBJDMX_JGBBJJCL"].ToString().Trim() ;
                }
                if(sZB_Y_N_XSLJJCL.Equals("Y"))
                {
                    string sLJJCL = "料价价差率:";
                    if(!(sXSYJCLBM.Equals("")))sLJJCL=sLJJCL.Replace("料价",sXSYJCLBM);
                    // Two spaces are added only when something precedes this part, so the combined
                    // text never starts with a separator.
                    if (!sXSJCL_VALUE.Equals("")) { sXSJCL_VALUE += "  "; }
                    sXSJCL_VALUE = sXSJCL_VALUE + sLJJCL + dataSet.Tables[0].Rows[j]["XLXSBJDMX_CLCBJCL"].ToString().Trim();
                }
                if (sZB_Y_N_ZDXJ.Equals("Y"))
                {
                    if (!sXSJCL_VALUE.Equals("")) { sXSJCL_VALUE += "  "; }
                    // This label has no configurable name; it is always the fixed text.
                    sXSJCL_VALUE = sXSJCL_VALUE + "限价价差率:" + dataSet.Tables[0].Rows[j]["XLXSBJDMX_ZDXJJCL"].ToString().Trim() ;
                }
                // The combined text is set even when empty, so every entry has XLXSBJDMX_JCL
                // assigned. Detail rows show their stored ratios, and summary rows show the
                // recomputed ones.
                tXSYBJSPJCLInfo.GetType().GetProperty("XLXSBJDMX_JCL").SetValue(tXSYBJSPJCLInfo, sXSJCL_VALUE, null);
                arrXSYBJSPJCLInfoList.Infos.Add(tXSYBJSPJCLInfo);                            
            }
            // The grand-total SELECT always returns one row, so the list is never empty, even when
            // sBJDID matches no lines.
            return arrXSYBJSPJCLInfoList;
        }
    }
}
