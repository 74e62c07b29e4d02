/*
 * Works out the material cost of one cable item and whether any used column lacks a price, and
 * returns both in a dictionary under "CLCB" and "JgIsZero". GetCLCB_JGE may stop early with a cost
 * of 0 when sBJDID is set, the XLXSCPML_CPMLIDS list linked to that quote is non-blank, and the
 * item's XLXSBJXHML_CPMLID is not in that list. Otherwise it finds the item's JGCZBID and version
 * in XLXSCLQD and reads that table's columns. It splits them into columns priced directly through
 * material prices and columns priced per XLXSCLQDWL entry through item prices, and sums SL × price
 * × (1 + SHL/100) × CLJGBL for each group in SQL. Prices come from the tables stored for sBJDID
 * when bExistBJDHQ is set, otherwise from the latest general price valid on sBJRQ, and the two
 * caller-given prices sTJ and sLJ override or feed derived prices. All statements share one
 * SqlBuilder, which is cleared before each new statement is built.
 */
using System;
using System.Data;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        /// <summary>
        /// Every path returns a new dictionary with exactly two keys. CLCB is the direct cost plus
        /// the item-list cost. JgIsZero is 1 or 0. sTBJCLID and sLBJCLID are material ids matched
        /// inside the price CASE expressions, and sTJ and sLJ are their prices. bHSBZ selects the
        /// HSJG/HSJGF price columns instead of WSJG/WSJGF. bExistBJDHQ selects prices stored for
        /// sBJDID instead of dated general prices chosen by sBJRQ.
        /// </summary>
        public static Dictionary<string, double> GetCLCB_JGE(string sBJRQ, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sTBJCLID, string sLBJCLID, 
        string sTJ, string sLJ, bool bHSBZ, bool bExistBJDHQ, string sBJDID)
        {
            // dCLCB_C receives the cost of the directly priced columns from a single query.
            // dCLCB_WL accumulates the item-list cost over one or more batched queries. Both stay
            // 0 on any early exit, so those exits report a cost of 0.
            double dCLCB_C = 0;
            double dCLCB_WL = 0;
            // Set when any query returns JgIsZero 'Y' and never reset afterwards, so one flagged
            // query is enough to make the final JgIsZero 1.
            bool bJgIsZero = false;

            // Doubling single quotes lets these ids sit inside the quoted literals that the CASE
            // branches below build with string.Format. A null id is left null.
            if (sTBJCLID != null)
                sTBJCLID = sTBJCLID.Replace("'", "''");
            if (sLBJCLID != null)
                sLBJCLID = sLBJCLID.Replace("'", "''");
            double dTJ;
            // The price text is parsed with the invariant culture and written back the same way,
            // so the text spliced into SQL is a plain number. For example "12.5" stays "12.5" and
            // " 1e3 " becomes "1000". Unparsable or null text becomes "0", which then acts as an
            // override price of 0.
            if (!double.TryParse(sTJ, NumberStyles.Float, CultureInfo.InvariantCulture, out dTJ))
                dTJ = 0;
            sTJ = dTJ.ToString(CultureInfo.InvariantCulture);
            double dLJ;
            if (!double.TryParse(sLJ, NumberStyles.Float, CultureInfo.InvariantCulture, out dLJ))
                dLJ = 0;
            sLJ = dLJ.ToString(CultureInfo.InvariantCulture);

            // Every statement below runs on the database obtained under the name "DBERP".
            TDatabase XSCBDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder XSCBSQL = new SqlBuilder(XSCBDB);

            // The XLXSCPML_CPMLIDS check runs only when sBJDID is non-empty. With "" the cost is
            // computed without it.
            if (!sBJDID.Equals(""))
            {
                // Looks up the item's CPMLID by model and voltage id, or by model with a blank ' '
                // voltage id. Sorting DYDJID descending normally puts the exact voltage row ahead
                // of the ' ' row, because a single space sorts low in common collations, and only
                // row 0 is used.
                XSCBSQL.Clear();
                XSCBSQL.Add("select XLXSBJXHML_CPMLID");
                XSCBSQL.Add(" from XLXSBJXHML");
                XSCBSQL.Add(" where (XLXSBJXHML_XLXHID=:pXLXHID and XLXSBJXHML_DYDJID=:pDYDJID) or (XLXSBJXHML_XLXHID=:pXLXHID and XLXSBJXHML_DYDJID=' ') ");
                XSCBSQL.Add(" order by XLXSBJXHML_XLXHID,XLXSBJXHML_DYDJID desc");
                XSCBSQL.ParamByName("pXLXHID").Value = sXLXHID;
                XSCBSQL.ParamByName("pDYDJID").Value = sDYDJID;

                DataSet dsXSCB01 = XSCBDB.OpenDataSet(XSCBSQL);
                if (dsXSCB01.Tables[0].Rows.Count > 0)
                {
                    // A blank CPMLID skips the restriction entirely.
                    string sCPMLID = dsXSCB01.Tables[0].Rows[0]["XLXSBJXHML_CPMLID"].ToString().Trim();
                    //判断限制存品目录
                    if (!string.IsNullOrEmpty(sCPMLID))
                    {
                        // The quote's list is wrapped in commas and tested against "%,id,%" so
                        // that only whole entries match. With the list "A01,B02", the id "B02"
                        // matches, no row comes back, and the computation continues. The id "B0"
                        // does not match, a row comes back, and the method stops. A blank or
                        // missing list never yields a row.
                        XSCBSQL.Clear();
                        XSCBSQL.Add("select  XLXSCPML_CPMLIDS");
                        XSCBSQL.Add("from XLXSBJD ");
                        XSCBSQL.Add("left join  XLXSBJFL on XLXSBJD_BJFLID=XLXSBJFL_BJFLID");
                        XSCBSQL.Add("left join XLXSCPML on XLXSCPML_CPMLID=XLXSBJFL_CPMLID");
                        XSCBSQL.Add("where XLXSBJD_BJDID=:pBJDID  and isnull(XLXSCPML_CPMLIDS,' ')<>' ' and ','||rtrim(ltrim(XLXSCPML_CPMLIDS))||',' not like :pCPMLID ");
                        XSCBSQL.ParamByName("pBJDID").Value = sBJDID;
                        XSCBSQL.ParamByName("pCPMLID").Value = "%," + sCPMLID + ",%";

                        DataSet dsXSCB03 = XSCBDB.OpenDataSet(XSCBSQL);
                        if (dsXSCB03.Tables[0].Rows.Count > 0)
                        {
                            // Early result: both partial costs are still 0 at this point, so this
                            // returns CLCB 0 and JgIsZero 0.
                            Dictionary<string, double> returnJson = new Dictionary<string, double>();
                            returnJson.Add("CLCB", dCLCB_C + dCLCB_WL);
                            returnJson.Add("JgIsZero", 0);
                            return returnJson;
                        }
                    }
                }
            }

            // The row with XLXSCLQD_WPID 'ZZZZ' names the JGCZBID and JGCZBBBID for this item. A
            // blank sDYDJID is sent as a single space, the same ' ' form the lookup above uses,
            // and this conversion is repeated wherever pDYDJID is bound. If no row is found,
            // everything below is skipped and the result is CLCB 0 and JgIsZero 0.
            XSCBSQL.Clear();
            XSCBSQL.Add("select XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID from XLXSCLQD where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
            XSCBSQL.Add(" and XLXSCLQD_WPID='ZZZZ'");
            XSCBSQL.ParamByName("pXLXHID").Value = sXLXHID;
            XSCBSQL.ParamByName("pXLGGID").Value = sXLGGID;
            XSCBSQL.ParamByName("pXLBZID").Value = sXLBZID;
            XSCBSQL.ParamByName("pDYDJID").Value = (sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim());
            DataSet dsXSCB1 = XSCBDB.OpenDataSet(XSCBSQL);
            if (dsXSCB1.Tables[0].Rows.Count > 0)
            {
                // Only the first matching row supplies the table id and version.
                string sJGCZBID = dsXSCB1.Tables[0].Rows[0]["XLXSCLQD_JGCZBID"].ToString().Trim();
                string sJGCZBBBID = dsXSCB1.Tables[0].Rows[0]["XLXSCLQD_JGCZBBBID"].ToString().Trim();

                // Reads the columns of that table version: each column's label (such as 第05列), its
                // material id, that material's XLXSBJCL_BJHQ, the table's XLJGCZBML_CZBLX, and the
                // XLJGCZBLM_BJRCLCB flag, which defaults to 'N'. Rows with a blank label are
                // dropped, because the label's number is what selects the SL, SHL and CLJGBL
                // columns later.
                XSCBSQL.Clear();
                XSCBSQL.Add("select XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,XLXSBJCL_BJHQ,XLJGCZBML_CZBLX,isnull(XLJGCZBLM_BJRCLCB,'N') as XLJGCZBLM_BJRCLCB from XLJGCZBLM");
                XSCBSQL.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
                XSCBSQL.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID=XLJGCZBLM_JGCZBID");
                XSCBSQL.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID");
                XSCBSQL.Add(" and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                XSCBSQL.Add(" order by XLJGCZBLM_CLQDL");
                XSCBSQL.ParamByName("pJGCZBID").Value = sJGCZBID;
                XSCBSQL.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                DataSet dsXSCB2 = XSCBDB.OpenDataSet(XSCBSQL);
                //计算材料量的数据
                Dictionary<string,string> dicCLQD = new Dictionary<string, string>();
                //计算物料量的数据
                Dictionary<string, string> dicWLCB = new Dictionary<string, string>();
                //不计入材料成本的列
                Dictionary<string, string> dicBJRCLCB = new Dictionary<string, string>();
                // When CZBLX is "B", every column goes to dicCLQD and is priced directly.
                // Otherwise a column whose material has BJHQ "2" goes to dicWLCB and is priced per
                // item, and the rest go to dicCLQD. Keys are labels and values are material ids. A
                // label that repeats within one dictionary makes Dictionary.Add throw
                // ArgumentException.
                for (int i = 0; i < dsXSCB2.Tables[0].Rows.Count; i++)
                {
                    if (dsXSCB2.Tables[0].Rows[i]["XLJGCZBML_CZBLX"].ToString().Trim().Equals("B"))
                    {
                        dicCLQD.Add(dsXSCB2.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), dsXSCB2.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());
                    }
                    else
                    {
                        if (dsXSCB2.Tables[0].Rows[i]["XLXSBJCL_BJHQ"].ToString().Trim().Equals("2"))
                        {
                            dicWLCB.Add(dsXSCB2.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), dsXSCB2.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());
                        }
                        else
                        {
                            dicCLQD.Add(dsXSCB2.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), dsXSCB2.Tables[0].Rows[i]["XLJGCZBLM_BJCLID"].ToString().Trim());
                        }
                    }


                    // Columns flagged 'Y' are also recorded in dicBJRCLCB. They stay in the direct
                    // sum, where their price comes out as 0, but they are left out of the
                    // zero-price check and add nothing to the item-list query.
                    if (dsXSCB2.Tables[0].Rows[i]["XLJGCZBLM_BJRCLCB"].ToString().Trim().Equals("Y"))
                    {
                        dicBJRCLCB.Add(dsXSCB2.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim(), dsXSCB2.Tables[0].Rows[i]["XLJGCZBLM_CLQDL"].ToString().Trim());
                    }
                }

                // Builds the direct cost expression. Each label is stripped of 第 and 列 to its
                // two-digit number, so 第05列 gives
                // XLXSCLQD_SL05*CLJG05*(1+XLXSCLQD_SHL05/100)*XLXSCLQD_CLJGBL05+, using HSJG05
                // when bHSBZ is set. The trailing plus is closed by "0 as CLCB", so an empty
                // dicCLQD gives 0. Example: SL 100, price 20, SHL 2 and CLJGBL 1 give
                // 100*20*1.02*1 = 2040.
                XSCBSQL.Clear();
                XSCBSQL.Add("select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,");
                foreach (string key in dicCLQD.Keys)
                {
                    string sCLQDKey = key;

                    if (bHSBZ)
                        XSCBSQL.Add(string.Format("XLXSCLQD_SL{0}*HSJG{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}+",sCLQDKey.Replace("第","").Replace("列","")));
                    else
                        XSCBSQL.Add(string.Format("XLXSCLQD_SL{0}*CLJG{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}+",sCLQDKey.Replace("第","").Replace("列","")));
                }
                XSCBSQL.Add("0 as CLCB, ");


                // With no directly priced column outside dicBJRCLCB, the flag is the constant 'N'.
                if (dicCLQD.Keys.Any(k => !dicBJRCLCB.ContainsKey(k)))
                {
                    // Each unflagged direct column with a positive SL and a summed price of 0 sets
                    // the flag to 'Y'. Several WHEN branches may match, but they all yield the
                    // same 'Y'.
                    XSCBSQL.Add("case ");
                    foreach (string key in dicCLQD.Keys)
                    {
                        string sCLQDKey = key;
                        if (dicBJRCLCB.ContainsKey(sCLQDKey))
                        {
                            continue;
                        }
                        if (bHSBZ)
                            XSCBSQL.Add(string.Format(" when (XLXSCLQD_SL{0}>0 and HSJG{0}=0) then 'Y' ",sCLQDKey.Replace("第","").Replace("列","")));
                        else
                            XSCBSQL.Add(string.Format(" when (XLXSCLQD_SL{0}>0 and CLJG{0}=0) then 'Y' ",sCLQDKey.Replace("第","").Replace("列","")));
                    }
                    XSCBSQL.Add(" else 'N' end as JgIsZero ");
                }
                else
                {
                    // A CASE with no WHEN branch would not be valid SQL, so a constant takes its
                    // place here.
                    XSCBSQL.Add(" 'N' as JgIsZero ");
                }

                // Subquery c turns the table's column rows into one row per JGCZBID and version,
                // with 80 price columns numbered 01 through 80. Each column is the SUM of the
                // prices of the rows carrying that label. Labels must therefore lie between 第01列
                // and 第80列 for the outer column references to resolve. The first 79 columns carry
                // a trailing comma, and the 80th is added separately without one.
                XSCBSQL.Add("from XLXSCLQD ");
                XSCBSQL.Add("  left join");
                XSCBSQL.Add("  (");
                XSCBSQL.Add("  select JGCZBID,JGCZBBBID,");
                for (int i = 1; i < 80; i++)
                {
                    if (bHSBZ)
                        XSCBSQL.Add(string.Format(" sum(HSJG{0}) as HSJG{0},", i.ToString().PadLeft(2,'0')));
                    else
                        XSCBSQL.Add(string.Format(" sum(CLJG{0}) as CLJG{0},", i.ToString().PadLeft(2,'0')));
                }
                if (bHSBZ)
                    XSCBSQL.Add("  sum(HSJG80) as HSJG80");
                else
                    XSCBSQL.Add("  sum(CLJG80) as CLJG80");
                XSCBSQL.Add("  from");
                XSCBSQL.Add("      (");
                XSCBSQL.Add("      select XLJGCZBLM_JGCZBID as JGCZBID,XLJGCZBLM_JGCZBBBID as JGCZBBBID,");
                // In the inner rows b, each row puts its price only into the column matching its
                // label, reading a NULL price as 0.0. A row flagged BJRCLCB 'Y' is multiplied by
                // 0, which is how flagged columns add nothing to the direct cost. Labels are
                // rebuilt as "第" + two-digit number + "列", matching the stripped keys used in the
                // outer expression.
                for (int i = 1; i < 80; i++)
                {
                    if (bHSBZ)
                        XSCBSQL.Add(string.Format(" case when XLJGCZBLM_CLQDL='{0}' then isnull(HSJG,0.0) else 0.0 end * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end as HSJG{1},", "第" + i.ToString().PadLeft(2,'0') + "列",i.ToString().PadLeft(2,'0')));
                    else
                        XSCBSQL.Add(string.Format(" case when XLJGCZBLM_CLQDL='{0}' then isnull(CLJG,0.0) else 0.0 end * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end as CLJG{1},", "第" + i.ToString().PadLeft(2,'0') + "列",i.ToString().PadLeft(2,'0')));
                }
                if (bHSBZ)
                    XSCBSQL.Add("      case when XLJGCZBLM_CLQDL='第80列' then isnull(HSJG,0.0) else 0.0 end * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end as HSJG80 ");
                else
                    XSCBSQL.Add("      case when XLJGCZBLM_CLQDL='第80列' then isnull(CLJG,0.0) else 0.0 end * case when isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' then 0 else 1 end as CLJG80 ");
                XSCBSQL.Add("      from XLJGCZBLM");
                // JGB supplies one price per material id and is joined on XLJGCZBLM_BJCLID. With
                // bHSBZ it reads the HSJG/HSJGF columns and names the result HSJG. Otherwise it
                // reads WSJG/WSJGF and names the result CLJG.
                if (bHSBZ)
                {
                    // Uses the prices stored for this quote in XLXSBJDCLHQ. The order of the CASE
                    // branches decides the price. A material equal to sTBJCLID takes sTJ;
                    // otherwise one equal to sLBJCLID takes sLJ, so sTJ wins if the two ids are
                    // equal. A material whose JGYBJCLID1 is one of these ids gets that price ×
                    // JGBL1 + HSJGF, for example 50000*0.3+200 = 15200. Any other material keeps
                    // its stored HSJG.
                    if (bExistBJDHQ)
                    {
                        XSCBSQL.Add("      left join ");
                        XSCBSQL.Add("      (");
                        XSCBSQL.Add("        select XLXSBJDCLHQ_BJCLID as BJCLID,");
                        XSCBSQL.Add(string.Format("case when isnull(XLXSBJDCLHQ_BJCLID,' ')<>' ' and XLXSBJDCLHQ_BJCLID='{0}' then {1}", sTBJCLID.Trim(), sTJ));
                        XSCBSQL.Add(string.Format("     when isnull(XLXSBJDCLHQ_BJCLID,' ')<>' ' and XLXSBJDCLHQ_BJCLID='{0}' then {1}", sLBJCLID.Trim(), sLJ));
                        XSCBSQL.Add(string.Format("     when isnull(XLXSBJDCLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDCLHQ_JGYBJCLID1='{0}' then {1}*XLXSBJDCLHQ_JGBL1+XLXSBJDCLHQ_HSJGF", sTBJCLID.Trim(), sTJ));
                        XSCBSQL.Add(string.Format("     when isnull(XLXSBJDCLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDCLHQ_JGYBJCLID1='{0}' then {1}*XLXSBJDCLHQ_JGBL1+XLXSBJDCLHQ_HSJGF", sLBJCLID.Trim(), sLJ));
                        XSCBSQL.Add("                   else XLXSBJDCLHQ_HSJG end as HSJG ");
                        XSCBSQL.Add("         from XLXSBJDCLHQ");
                        XSCBSQL.Add("         where XLXSBJDCLHQ_BJDID=:pBJDID");
                        XSCBSQL.Add("       ) JGB on JGB.BJCLID=XLJGCZBLM_BJCLID");
                        // Each parameter is bound only in the branch whose text contains it:
                        // pBJDID here, pBJRQ in the dated branches.
                        XSCBSQL.ParamByName("pBJDID").Value = sBJDID;
                    }
                    else
                    {
                        // Without quote prices, the general XLXSCLHQ list under JGBID 'ZZZZZZZZ'
                        // is used. Subquery a finds, per material and JGYBJCLID1, the latest YXQS
                        // not after sBJRQ among rows whose YXQZ is on or after sBJRQ or is null.
                        // The outer filter then keeps the price rows that start on that date, and
                        // the same CASE overrides apply to them.
                        XSCBSQL.Add("      left join ");
                        XSCBSQL.Add("      (");
                        XSCBSQL.Add("        select BJCLID,");
                        XSCBSQL.Add(string.Format("case when isnull(BJCLID,' ')<>' ' and BJCLID='{0}' then {1}", sTBJCLID.Trim(), sTJ));
                        XSCBSQL.Add(string.Format("     when isnull(BJCLID,' ')<>' ' and BJCLID='{0}' then {1}", sLBJCLID.Trim(), sLJ));
                        XSCBSQL.Add(string.Format("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID='{0}' then {1}*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF", sTBJCLID.Trim(), sTJ));
                        XSCBSQL.Add(string.Format("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID='{0}' then {1}*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF", sLBJCLID.Trim(), sLJ));
                        XSCBSQL.Add("                   else XLXSCLHQ_HSJG end as HSJG ");
                        XSCBSQL.Add("         from XLXSCLHQ,");
                        XSCBSQL.Add("              (");
                        XSCBSQL.Add("               select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_JGYBJCLID1 as JGYBJCLID,");
                        XSCBSQL.Add("                      max(XLXSCLHQ_YXQS) as maxYXQS");
                        XSCBSQL.Add("                 from XLXSCLHQ");
                        XSCBSQL.Add("                where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                        XSCBSQL.Add("                  and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                        XSCBSQL.Add("                group by XLXSCLHQ_BJCLID,XLXSCLHQ_JGYBJCLID1 ");
                        XSCBSQL.Add("               ) a");
                        XSCBSQL.Add("         where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                        XSCBSQL.Add("           and XLXSCLHQ_BJCLID=BJCLID");
                        XSCBSQL.Add("           and XLXSCLHQ_YXQS=maxYXQS");
                        XSCBSQL.Add("       ) JGB on JGB.BJCLID=XLJGCZBLM_BJCLID");
                        XSCBSQL.ParamByName("pBJRQ").Value = sBJRQ;
                    }
                }
                else
                {
                    // Mirrors the bHSBZ branches but reads WSJG/WSJGF and exposes the price as
                    // CLJG, which matches the CLJG columns summed in c.
                    if (bExistBJDHQ)
                    {
                        XSCBSQL.Add("      left join ");
                        XSCBSQL.Add("      (");
                        XSCBSQL.Add("        select XLXSBJDCLHQ_BJCLID as BJCLID,");
                        XSCBSQL.Add(string.Format("case when isnull(XLXSBJDCLHQ_BJCLID,' ')<>' ' and XLXSBJDCLHQ_BJCLID='{0}' then {1}", sTBJCLID.Trim(), sTJ));
                        XSCBSQL.Add(string.Format("     when isnull(XLXSBJDCLHQ_BJCLID,' ')<>' ' and XLXSBJDCLHQ_BJCLID='{0}' then {1}", sLBJCLID.Trim(), sLJ));
                        XSCBSQL.Add(string.Format("     when isnull(XLXSBJDCLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDCLHQ_JGYBJCLID1='{0}' then {1}*XLXSBJDCLHQ_JGBL1+XLXSBJDCLHQ_WSJGF", sTBJCLID.Trim(), sTJ));
                        XSCBSQL.Add(string.Format("     when isnull(XLXSBJDCLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDCLHQ_JGYBJCLID1='{0}' then {1}*XLXSBJDCLHQ_JGBL1+XLXSBJDCLHQ_WSJGF", sLBJCLID.Trim(), sLJ));
                        XSCBSQL.Add("                   else XLXSBJDCLHQ_WSJG end as CLJG ");
                        XSCBSQL.Add("         from XLXSBJDCLHQ");
                        XSCBSQL.Add("         where XLXSBJDCLHQ_BJDID=:pBJDID");
                        XSCBSQL.Add("       ) JGB on JGB.BJCLID=XLJGCZBLM_BJCLID");
                        XSCBSQL.ParamByName("pBJDID").Value = sBJDID;
                    }
                    else
                    {
                        XSCBSQL.Add("      left join ");
                        XSCBSQL.Add("      (");
                        XSCBSQL.Add("        select BJCLID,");
                        XSCBSQL.Add(string.Format("case when isnull(BJCLID,' ')<>' ' and BJCLID='{0}' then {1}", sTBJCLID.Trim(), sTJ));
                        XSCBSQL.Add(string.Format("     when isnull(BJCLID,' ')<>' ' and BJCLID='{0}' then {1}", sLBJCLID.Trim(), sLJ));
                        XSCBSQL.Add(string.Format("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID='{0}' then {1}*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF", sTBJCLID.Trim(), sTJ));
                        XSCBSQL.Add(string.Format("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID='{0}' then {1}*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF", sLBJCLID.Trim(), sLJ));
                        XSCBSQL.Add("                   else XLXSCLHQ_WSJG end as CLJG ");
                        XSCBSQL.Add("         from XLXSCLHQ,");
                        XSCBSQL.Add("              (");
                        XSCBSQL.Add("               select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_JGYBJCLID1 as JGYBJCLID,");
                        XSCBSQL.Add("                      max(XLXSCLHQ_YXQS) as maxYXQS");
                        XSCBSQL.Add("                 from XLXSCLHQ");
                        XSCBSQL.Add("                where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                        XSCBSQL.Add("                  and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                        XSCBSQL.Add("                group by XLXSCLHQ_BJCLID,XLXSCLHQ_JGYBJCLID1 ");
                        XSCBSQL.Add("               ) a");
                        XSCBSQL.Add("         where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                        XSCBSQL.Add("           and XLXSCLHQ_BJCLID=BJCLID");
                        XSCBSQL.Add("           and XLXSCLHQ_YXQS=maxYXQS");
                        XSCBSQL.Add("       ) JGB on JGB.BJCLID=XLJGCZBLM_BJCLID");
                        XSCBSQL.ParamByName("pBJRQ").Value = sBJRQ;
                    }
                }
                // Limits the pivot to the table id and version found earlier; c then joins back to
                // XLXSCLQD on both.
                XSCBSQL.Add("       where XLJGCZBLM_JGCZBID=:pJGCZBID and  XLJGCZBLM_JGCZBBBID=:pJGCZBBBID");
                XSCBSQL.Add("      ) b");
                XSCBSQL.Add("  group by JGCZBID,JGCZBBBID");
                XSCBSQL.Add("  ) c on JGCZBID=XLXSCLQD_JGCZBID and JGCZBBBID= XLXSCLQD_JGCZBBBID ");
                XSCBSQL.Add("where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                XSCBSQL.ParamByName("pXLXHID").Value = sXLXHID;
                XSCBSQL.ParamByName("pXLGGID").Value = sXLGGID;
                XSCBSQL.ParamByName("pXLBZID").Value = sXLBZID;
                XSCBSQL.ParamByName("pDYDJID").Value = (sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim());
                XSCBSQL.ParamByName("pJGCZBID").Value = sJGCZBID;
                XSCBSQL.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                DataSet dsXSCB3 = XSCBDB.OpenDataSet(XSCBSQL);
                // Only row 0 is read. Its CLCB becomes dCLCB_C, and a 'Y' in JgIsZero sets the
                // shared flag.
                if (dsXSCB3.Tables[0].Rows.Count > 0)
                {
                    dCLCB_C = CMISproConvert.StrToFloat(dsXSCB3.Tables[0].Rows[0]["CLCB"].ToString());

                    if (dsXSCB3.Tables[0].Rows[0]["JgIsZero"].ToString().Trim().Equals("Y"))
                        bJgIsZero = true;
                }

                // The item-list cost statement is assembled from nine parts. Parts 1, 3, 5, 7 and
                // 9 are fixed text. Parts 2 (cost terms), 4 (WHEN branches), 6 (price columns) and
                // 8 (price joins) grow by one column at a time and are emptied after each run. The
                // trailing "+" of part 2 is closed by " 0 as CLCB", and the trailing comma of part
                // 6 is closed by "' ' as MJBZ".
                if (dicWLCB.Keys.Count > 0)
                {
                    string sSql1 = " select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,";
                    string sSql2 = string.Empty;
                    string sSql3 = " 0 as CLCB,  case ";
                    string sSql4 = string.Empty;
                    // Subquery e exposes the rows of XLXSCLQDWL with one price column per
                    // item-list column. It joins back to XLXSCLQD on the table id, version,
                    // JGCZBXH and DRHH.
                    string sSql5 = " else 'N' end as JgIsZero from XLXSCLQD  left join ( select XLXSCLQDWL_JGCZBID as JGCZBID,XLXSCLQDWL_JGCZBBBID as JGCZBBBID,XLXSCLQDWL_DRHH as DRHH, XLXSCLQDWL_JGCZBXH as JGCZBXH,";
                    string sSql6 = string.Empty;
                    string sSql7 = "  ' ' as MJBZ from XLXSCLQDWL ";
                    string sSql8 = string.Empty;
                    string sSql9 = " ) e on JGCZBID=XLXSCLQD_JGCZBID and JGCZBBBID=XLXSCLQD_JGCZBBBID and JGCZBXH=XLXSCLQD_JGCZBXH and DRHH=XLXSCLQD_DRHH  where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID ";



                    // iCount counts every key visited, flagged or not, while iLast holds the
                    // 1-based position of the last unflagged key. Both loops walk the same
                    // unchanged dictionary, so their positions agree. If every key is flagged,
                    // iLast stays 0, no query runs, and dCLCB_WL stays 0.
                    int iCount = 0;
                    int iLast = 0;
                    int iIdx = 0;
                    foreach (string key in dicWLCB.Keys)
                    {
                        iIdx++;
                        if (!dicBJRCLCB.ContainsKey(key))
                            iLast = iIdx;
                    }
                    foreach (string key in dicWLCB.Keys)
                    {

                        string sCLQDKey = key;

                        // A flagged column still advances the position count but adds no SQL.
                        if (dicBJRCLCB.ContainsKey(sCLQDKey))
                        {

                            iCount++;
                            continue;
                        }

                        // For 第07列 the cost term is
                        // XLXSCLQD_SL07*(1+XLXSCLQD_SHL07/100)*XLXSCLQD_CLJGBL07*isnull(HSJG07,0)+,
                        // with WSJG07 when bHSBZ is false. The zero check uses the same isnull, so
                        // an item without a price counts as a price of 0.
                        if (bHSBZ)
                            sSql2 += string.Format("XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(HSJG{0},0)+", sCLQDKey.Replace("第","").Replace("列",""));
                        else
                            sSql2 += string.Format("XLXSCLQD_SL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(WSJG{0},0)+", sCLQDKey.Replace("第","").Replace("列",""));

                        if (bHSBZ)
                            sSql4 += string.Format(" when (XLXSCLQD_SL{0}>0 and isnull(HSJG{0},0)=0) then 'Y' ", sCLQDKey.Replace("第","").Replace("列",""));
                        else
                            sSql4 += string.Format(" when (XLXSCLQD_SL{0}>0 and isnull(WSJG{0},0)=0) then 'Y' ", sCLQDKey.Replace("第","").Replace("列",""));

                        //物料价格列
                        if (bExistBJDHQ)
                        {
                            // With quote prices, column n takes d{n}'s price when d{n} matched an
                            // item id, and c{n}'s price otherwise. Suffixing the aliases a{n},
                            // c{n} and d{n} with the column number keeps the joins of different
                            // columns in one batch apart.
                            if (bHSBZ)
                            {
                                sSql6 += string.Format("case when isnull(d{0}.XLXSBJDWLHQ_WLID,' ')<>' ' then isnull(d{0}.HSJG,0) else isnull(c{0}.HSJG,0) end as HSJG{0}, ", sCLQDKey.Replace("第","").Replace("列",""));
                            }
                            else
                            {
                                sSql6 += string.Format("case when isnull(d{0}.XLXSBJDWLHQ_WLID,' ')<>' ' then isnull(d{0}.WSJG,0) else isnull(c{0}.WSJG,0) end as WSJG{0}, ", sCLQDKey.Replace("第","").Replace("列",""));
                            }
                        }
                        else
                        {
                            if (bHSBZ)
                            {
                                sSql6 += string.Format("isnull(c{0}.HSJG,0) as HSJG{0}, ", sCLQDKey.Replace("第","").Replace("列",""));
                            }
                            else
                            {
                                sSql6 += string.Format("isnull(c{0}.WSJG,0) as WSJG{0}, ", sCLQDKey.Replace("第","").Replace("列",""));
                            }
                        }


                        // d{n} reads this quote's XLXSBJDWLHQ and is joined on XLXSCLQDWL_WLID{n}.
                        // An item whose JGYBJCLID1 equals sTBJCLID, or failing that sLBJCLID, is
                        // priced at that override × JGBL1 + the fixed part. Any other item keeps
                        // its stored price.
                        if (bExistBJDHQ)
                        {
                            sSql8 += " left join ";
                            sSql8 += " (";
                            sSql8 += "  select XLXSBJDWLHQ_WLID,";
                            if (bHSBZ)
                            {
                                sSql8 += string.Format("case when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='{0}' then {1}*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_HSJGF", sTBJCLID.Trim(),sTJ);
                                sSql8 += string.Format("     when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='{0}' then {1}*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_HSJGF", sLBJCLID.Trim(),sLJ);
                                sSql8 += "              else XLXSBJDWLHQ_HSJG end as HSJG ";
                            }
                            else
                            {
                                sSql8 += string.Format("case when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='{0}' then {1}*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_WSJGF", sTBJCLID.Trim(),sTJ);
                                sSql8 += string.Format("     when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='{0}' then {1}*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_WSJGF", sLBJCLID.Trim(),sLJ);
                                sSql8 += "              else XLXSBJDWLHQ_WSJG end as WSJG ";
                            }
                            sSql8 += "    from XLXSBJDWLHQ";
                            sSql8 += "    left join XLXSBJCLWL on XLXSBJCLWL_WLID=XLXSBJDWLHQ_WLID";
                            sSql8 += "    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID";
                            sSql8 += "   where XLXSBJDWLHQ_BJDID=:pBJDID";

                            sSql8 += string.Format(") d{0} on d{0}.XLXSBJDWLHQ_WLID=XLXSCLQDWL_WLID{0} ", sCLQDKey.Replace("第","").Replace("列",""));
                            // c{n} takes the XLXSWLHQ price under JGBID ' ' whose YXQS is the
                            // latest one not after pRQ, among rows whose YXQZ is on or after pRQ
                            // or null. It applies the same JGYBJCLID1 overrides as d{n}.
                            sSql8 += " left join";
                            sSql8 += " (";
                            sSql8 += "  select XLXSWLHQ_WLID as WLID,";
                            if (bHSBZ)
                            {
                                sSql8 += string.Format("case when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF", sTBJCLID.Trim(), sTJ);
                                sSql8 += string.Format("     when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF", sLBJCLID.Trim(), sLJ);
                                sSql8 += "              else XLXSWLHQ_HSJG end as HSJG ";
                            }
                            else
                            {
                                sSql8 += string.Format("case when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF", sTBJCLID.Trim(), sTJ);
                                sSql8 += string.Format("     when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF", sLBJCLID.Trim(), sLJ);
                                sSql8 += "              else XLXSWLHQ_WSJG end as WSJG ";
                            }
                            sSql8 += "    from XLXSWLHQ,";
                            sSql8 += "    (";
                            sSql8 += "     select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS";
                            sSql8 += "       from XLXSWLHQ";
                            sSql8 += "      where XLXSWLHQ_JGBID=' '";
                            sSql8 += "        and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)";
                            sSql8 += "      group by XLXSWLHQ_WLID";
                            sSql8 += string.Format(") a{0} ", sCLQDKey.Replace("第","").Replace("列",""));
                            sSql8 += "    left join XLXSBJCLWL on XLXSBJCLWL_WLID=WLID";
                            sSql8 += "    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID";
                            sSql8 += "  where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_WLID=WLID and XLXSWLHQ_YXQS=maxYXQS";
                            sSql8 += string.Format(") c{0} on c{0}.WLID=XLXSCLQDWL_WLID{0} ", sCLQDKey.Replace("第","").Replace("列",""));
                        }
                        else
                        {
                            // Without quote prices, only c{n} is joined, built exactly as in the
                            // branch above.
                            sSql8 += " left join";
                            sSql8 += " (";
                            sSql8 += "  select XLXSWLHQ_WLID as WLID,";
                            if (bHSBZ)
                            {
                                sSql8 += string.Format("case when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF", sTBJCLID.Trim(), sTJ);
                                sSql8 += string.Format("     when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF", sLBJCLID.Trim(), sLJ);
                                sSql8 += "              else XLXSWLHQ_HSJG end as HSJG ";
                            }
                            else
                            {
                                sSql8 += string.Format("case when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF", sTBJCLID.Trim(), sTJ);
                                sSql8 += string.Format("     when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF", sLBJCLID.Trim(), sLJ);
                                sSql8 += "              else XLXSWLHQ_WSJG end as WSJG ";
                            }
                            sSql8 += "    from XLXSWLHQ,";
                            sSql8 += "    (";
                            sSql8 += "     select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS";
                            sSql8 += "       from XLXSWLHQ";
                            sSql8 += "      where XLXSWLHQ_JGBID=' '";
                            sSql8 += "        and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)";
                            sSql8 += "      group by XLXSWLHQ_WLID";
                            sSql8 += string.Format(") a{0} ", sCLQDKey.Replace("第","").Replace("列",""));
                            sSql8 += "    left join XLXSBJCLWL on XLXSBJCLWL_WLID=WLID";
                            sSql8 += "    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID";
                            sSql8 += "  where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_WLID=WLID and XLXSWLHQ_YXQS=maxYXQS";
                            sSql8 += string.Format(") c{0} on c{0}.WLID=XLXSCLQDWL_WLID{0} ", sCLQDKey.Replace("第","").Replace("列",""));
                        }

                        // A query runs when iCount reaches a multiple of 25 or reaches the last
                        // unflagged key. A flagged key never reaches this check, so a batch can
                        // exceed 25 terms. For example, with 30 keys where only the 25th is
                        // flagged, nothing runs at 25, and one query with 29 columns runs at key
                        // 30. A run always follows an unflagged key, so part 4 always has at least
                        // one WHEN.
                        iCount++;

                        //每25列或最后一列执行一次查询
                        if (iCount % 25 == 0 || iCount == iLast)
                        {
                            XSCBSQL.Clear();
                            XSCBSQL.Add(sSql1);
                            XSCBSQL.Add(sSql2);
                            XSCBSQL.Add(sSql3);
                            XSCBSQL.Add(sSql4);
                            XSCBSQL.Add(sSql5);
                            XSCBSQL.Add(sSql6);
                            XSCBSQL.Add(sSql7);
                            XSCBSQL.Add(sSql8);
                            XSCBSQL.Add(sSql9);
                            // Binds the parameters this batch's text uses; pBJDID is bound only
                            // when the d{n} joins that refer to it are present.
                            XSCBSQL.ParamByName("pRQ").Value = sBJRQ;
                            if (bExistBJDHQ)
                                XSCBSQL.ParamByName("pBJDID").Value = sBJDID;
                            XSCBSQL.ParamByName("pXLXHID").Value = sXLXHID;
                            XSCBSQL.ParamByName("pXLGGID").Value = sXLGGID;
                            XSCBSQL.ParamByName("pXLBZID").Value = sXLBZID;
                            XSCBSQL.ParamByName("pDYDJID").Value = (sDYDJID.Trim().Equals("") ? " " : sDYDJID.Trim());
                            DataSet dsXSCB4 = XSCBDB.OpenDataSet(XSCBSQL);
                            if (dsXSCB4.Tables[0].Rows.Count > 0)
                            {
                                // Costs add up across batches, and any batch returning 'Y' sets
                                // the shared flag. The growing parts are then emptied so the next
                                // batch starts fresh.
                                dCLCB_WL += CMISproConvert.StrToFloat(dsXSCB4.Tables[0].Rows[0]["CLCB"].ToString());

                                if (dsXSCB4.Tables[0].Rows[0]["JgIsZero"].ToString().Trim().Equals("Y"))
                                    bJgIsZero = true;
                            }

                            sSql2 = string.Empty;
                            sSql4 = string.Empty;
                            sSql6 = string.Empty;
                            sSql8 = string.Empty;
                        }
                    }
                }
            }


            
            // CLCB is the direct cost plus the summed item-list cost. JgIsZero is 1 when any query
            // found a positive quantity with a zero price, and 0 otherwise.
            Dictionary<string, double> json = new Dictionary<string,double>();
            json.Add("CLCB",dCLCB_C + dCLCB_WL);

            if (bJgIsZero)
                json.Add("JgIsZero",1);
            else
                json.Add("JgIsZero",0);

            return json;
        }
    }
}
