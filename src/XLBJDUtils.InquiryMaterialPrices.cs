/*
 * Rebuilds the material price snapshot in XLXSBJDCLHQ for one quote ID from the price rows in
 * XLXSCLHQ that are valid on the quote date. Existing snapshot rows for the quote are deleted
 * first. When the source flag is "2", the latest rows of the 'ZZZZZZZZ' list are copied, with two
 * given material IDs overridden by passed-in prices and converted between tax-inclusive and
 * tax-exclusive using each material's ZZSL rate. Otherwise the 'ZZZZZZZZ' list is merged with the
 * rows of list sJGBID, and rows are added for materials whose JGYBJCLID points at a material
 * listed for sJGBID. One SqlBuilder is cleared and refilled for each statement, and
 * InsertQuoteItemPrices runs last.
 */
using System;
using System.Linq;

using BraraRia;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_WORKFLOW;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.N_TITEM;
using BraraRia.N_PUBLIC.N_TBARCODE;
using BraraRia.N_PUBLIC.N_TFJ;
using BraraRia.N_CONTROL;
using BraraRia.N_CONTROL.N_TTABLEQUERY;
using Newtonsoft.Json.Linq;

using System.Data.SqlTypes;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        #region 产品询价通用方法
        /// <summary>
        /// sTBJCLID, sLBJCLID, fTJ, fLJ and bHSBZ are read only when sBJDHQLY is "2". sJGBID is
        /// used by the other branch and is always passed on to InsertQuoteItemPrices. sBJRQ is
        /// bound as a string and compared with the YXQS/YXQZ validity columns.
        /// </summary>
        public static void InsertXLXSBJDCLHQ_WLHQ(TDatabase dberp, SqlBuilder SQL, 
                                                  string sBJDHQLY, string sBJDID, string sBJRQ, bool bHSBZ,
                                                  string sTBJCLID, String sLBJCLID, double fTJ, double fLJ,
                                                  string sWHR, string sWHRID, string sJGBID)
        {
            // The decimal-place count is pasted into the SQL text as the second argument of every
            // RoundFix call, so all stored prices share one precision.
            string sPriceDecimal = XLBJDUtils.BJCLPriceDecimal.ToString().Trim();

            // Clearing drops any text and parameters left by the caller. Because the delete runs
            // first, calling this twice for the same quote leaves only the rows from the last run.
            SQL.Clear();
            SQL.Add("delete from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID=:pBJDID");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);
            // Any value other than "2", including "1" or an empty string, takes the else branch. A
            // null sBJDHQLY throws here because Equals is called on it.
            if (sBJDHQLY.Equals("2"))//包含了：1-需求产品，2-询价物料
            {
                SQL.Clear();
                SQL.Add("insert into XLXSBJDCLHQ(XLXSBJDCLHQ_BJDID,XLXSBJDCLHQ_BJCLID,XLXSBJDCLHQ_WSJG,XLXSBJDCLHQ_HSJG,XLXSBJDCLHQ_WSJGF,XLXSBJDCLHQ_HSJGF,");
                SQL.Add("                        XLXSBJDCLHQ_JGYBJCLID1,XLXSBJDCLHQ_WSJG1,XLXSBJDCLHQ_HSJG1,XLXSBJDCLHQ_JGBL1, ");
                SQL.Add("                        XLXSBJDCLHQ_WHR,XLXSBJDCLHQ_WHRID,XLXSBJDCLHQ_WHSJ)");

                //取询价单配置的 1-产品，0-物料，BHSBZ 是否含税
                if (bHSBZ)//含税单价
                {
                    // With bHSBZ set, fTJ and fLJ are treated as tax-inclusive prices, and the
                    // exclusive CLJG is derived by dividing by 1+ZZSL/100. For example, fTJ=113
                    // with ZZSL=13 gives 113/1.13=100, which is then rounded.
                    SQL.Add("        select :pBJDID, BJCLID,");
                    // The CASE order means a direct BJCLID match wins over a match through
                    // JGYBJCLID1. The isnull(...,' ')<>' ' tests stop a blank or null ID from
                    // matching a blank parameter. Prices go in as literal text, while the IDs are
                    // bound parameters.
                    SQL.Add(string.Format("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then {0}/(1+ZZSL/100.0)", fTJ));
                    SQL.Add(string.Format("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then {0}/(1+ZZSL/100.0)", fLJ));
                    // A material linked to an overridden one gets base × JGBL1 + WSJGF. With
                    // fTJ=113, ZZSL=13, JGBL1=1.05 and WSJGF=2 this is 100×1.05+2=107. Rows that
                    // match neither ID keep their stored XLXSCLHQ_WSJG.
                    SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pTBJCLID then {0}/(1+ZZSL/100.0)*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF", fTJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pLBJCLID then {0}/(1+ZZSL/100.0)*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF", fLJ));
                    SQL.Add("                   else XLXSCLHQ_WSJG end,"+ sPriceDecimal+") as CLJG,");


                    // HSJG uses the given price unchanged. Linked rows add HSJGF instead of WSJGF,
                    // for example 113×1.05+HSJGF.
                    SQL.Add(string.Format("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then {0}", fTJ));
                    SQL.Add(string.Format("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then {0}", fLJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pTBJCLID then {0}*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF", fTJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pLBJCLID then {0}*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF", fLJ));
                    SQL.Add("                   else XLXSCLHQ_HSJG end," + sPriceDecimal + ") as HSJG, ");
                    // Adders, link ID, base prices and ratio are copied from the price row as
                    // stored, so WSJG1/HSJG1 keep the list values even when the computed price was
                    // overridden.
                    SQL.Add("          XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,");

                    SQL.Add("          XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_WSJG1,XLXSCLHQ_HSJG1,XLXSCLHQ_JGBL1, ");
                    SQL.Add("          :pWHR,:pWHRID,:pWHSJ");
                    SQL.Add("         from XLXSCLHQ,");
                    SQL.Add("              (");
                    // Subquery a finds, for each material, link and tax rate, the latest start
                    // date among rows valid on pBJRQ, skipping materials flagged TYBZ='Y'. The
                    // left join keeps materials with no XLXSBJCL row, but their ZZSL is null, so a
                    // formula that uses it evaluates to null.
                    SQL.Add("               select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_JGYBJCLID1 as JGYBJCLID1,XLXSBJCL_ZZSL as ZZSL,");
                    SQL.Add("                      max(XLXSCLHQ_YXQS) as maxYXQS");
                    SQL.Add("                 from XLXSCLHQ");
                    SQL.Add("                 left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID");
                    SQL.Add("                where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    SQL.Add("                  and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null) and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");

                    SQL.Add("                group by XLXSCLHQ_BJCLID,XLXSCLHQ_JGYBJCLID1,XLXSBJCL_ZZSL");
                    SQL.Add("               ) a");
                    // Joining back on BJCLID and YXQS=maxYXQS selects the price row that took
                    // effect most recently as of the quote date.
                    SQL.Add("         where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    SQL.Add("           and XLXSCLHQ_BJCLID=BJCLID");
                    SQL.Add("           and XLXSCLHQ_YXQS=maxYXQS");
                }
                else
                {
                    // Without bHSBZ, fTJ and fLJ are tax-exclusive. CLJG takes them directly, and
                    // HSJG is derived by multiplying, for example 100 with ZZSL=13 gives 113.
                    SQL.Add("        select :pBJDID, BJCLID,");
                    SQL.Add(string.Format("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then {0}", fTJ));
                    SQL.Add(string.Format("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then {0}", fLJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pTBJCLID then {0}*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF", fTJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pLBJCLID then {0}*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF", fLJ));


                    SQL.Add("                   else XLXSCLHQ_WSJG end,"+ sPriceDecimal+") as CLJG, ");

                    // Linked materials scale the tax-inclusive base by JGBL1 and add HSJGF, for
                    // example 100×1.13×1.05+HSJGF.
                    SQL.Add(string.Format("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then {0}*(1+ZZSL/100.0)", fTJ));
                    SQL.Add(string.Format("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then {0}*(1+ZZSL/100.0)", fLJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pTBJCLID then {0}*(1+ZZSL/100.0)*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF", fTJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pLBJCLID then {0}*(1+ZZSL/100.0)*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF", fLJ));
                    SQL.Add("                   else XLXSCLHQ_HSJG end,"+ sPriceDecimal +") as HSJG, ");
                    SQL.Add("          XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,");

                    SQL.Add("          XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_WSJG1,XLXSCLHQ_HSJG1,XLXSCLHQ_JGBL1,");
                    SQL.Add("          :pWHR,:pWHRID,:pWHSJ");
                    SQL.Add("         from XLXSCLHQ,");
                    SQL.Add("              (");
                    SQL.Add("               select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_JGYBJCLID1 as JGYBJCLID1,XLXSBJCL_ZZSL as ZZSL,");
                    SQL.Add("                      max(XLXSCLHQ_YXQS) as maxYXQS");
                    SQL.Add("                 from XLXSCLHQ");
                    SQL.Add("                 left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID");
                    SQL.Add("                where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    SQL.Add("                  and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null) and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");

                    SQL.Add("                group by XLXSCLHQ_BJCLID,XLXSCLHQ_JGYBJCLID1,XLXSBJCL_ZZSL");
                    SQL.Add("               ) a");
                    SQL.Add("         where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    SQL.Add("           and XLXSCLHQ_BJCLID=BJCLID");
                    SQL.Add("           and XLXSCLHQ_YXQS=maxYXQS");
                }
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pBJRQ").Value = sBJRQ;
                SQL.ParamByName("pTBJCLID").Value = sTBJCLID;
                SQL.ParamByName("pLBJCLID").Value = sLBJCLID;

                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                // The timestamp is taken when the parameter is bound, so the inserts in the other
                // branch may carry slightly different WHSJ values.
                SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                dberp.ExecSQL(SQL);
            }
            else
            {
                // This branch inserts the merged 'ZZZZZZZZ' and sJGBID price rows first. A second
                // insert then adds the derived rows for materials linked to materials listed for
                // sJGBID.
                SQL.Clear();
                SQL.Add("insert into XLXSBJDCLHQ(XLXSBJDCLHQ_BJDID,XLXSBJDCLHQ_BJCLID,XLXSBJDCLHQ_WSJG,XLXSBJDCLHQ_HSJG,XLXSBJDCLHQ_WSJGF,XLXSBJDCLHQ_HSJGF,");
                SQL.Add("                        XLXSBJDCLHQ_JGYBJCLID1,XLXSBJDCLHQ_WSJG1,XLXSBJDCLHQ_HSJG1,XLXSBJDCLHQ_JGBL1, ");
                SQL.Add("                        XLXSBJDCLHQ_WHR,XLXSBJDCLHQ_WHRID,XLXSBJDCLHQ_WHSJ)");

                //用户的，取全部的

                SQL.Add(" select :pBJDID,bjdclhq.BJCLID,RoundFix(bjdclhq.XLXSCLHQ_WSJG," + sPriceDecimal + "),RoundFix(bjdclhq.XLXSCLHQ_HSJG," + sPriceDecimal + "),bjdclhq.XLXSCLHQ_WSJGF,bjdclhq.XLXSCLHQ_HSJGF,");
                SQL.Add("        isnull(bjdclhq.XLXSCLHQ_JGYBJCLID1,' '),RoundFix(bjdclhq.XLXSCLHQ_WSJG1," + sPriceDecimal + "),RoundFix(bjdclhq.XLXSCLHQ_HSJG1," + sPriceDecimal + "),bjdclhq.XLXSCLHQ_JGBL1, ");
                SQL.Add("        :pWHR,:pWHRID,:pWHSJ");
                SQL.Add("   from ");
                SQL.Add(" (");
                //取 jgbid='ZZZZZZZZ' 的
                SQL.Add("select BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF, ");
                SQL.Add("       XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_WSJG1,XLXSCLHQ_HSJG1,XLXSCLHQ_JGBL1 ");
                SQL.Add(" from XLXSCLHQ,");
                SQL.Add(" (");
                // Part one of the union takes the latest valid 'ZZZZZZZZ' row per material, but
                // only for active materials not handled by list sJGBID.
                SQL.Add("  select XLXSCLHQ_BJCLID as BJCLID,");
                SQL.Add("         max(XLXSCLHQ_YXQS)as maxYXQS");
                SQL.Add("  from XLXSCLHQ");
                SQL.Add("  left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID ");
                SQL.Add("  where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                SQL.Add("  and XLXSCLHQ_YXQS<=:pBJRQ");
                SQL.Add("  and (XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                SQL.Add("  and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
                // A material is skipped when XLXSJGBCLHQFD lists it for sJGBID under MXBH 'JGB',
                // since part two of the union supplies its price from sJGBID instead.
                SQL.Add(" and not exists (select 1 from XLXSJGBCLHQFD where XLXSJGBCLHQFD_BJCLID = XLXSCLHQ_BJCLID and XLXSJGBCLHQFD_MXBH =:pMXBH and XLXSJGBCLHQFD_JGBID = :pJGBID) ");
                SQL.Add(" and not exists  ");
                SQL.Add("(  ");
                // A material is also skipped when its JGYBJCLID is one of the listed materials,
                // because the second insert below computes its price from that base material.
                SQL.Add("select 1 from XLXSBJCL d where d.XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID and d.XLXSBJCL_JGYBJCLID   ");
                SQL.Add("   in ( select XLXSJGBCLHQFD_BJCLID from XLXSJGBCLHQFD where XLXSJGBCLHQFD_MXBH=:pMXBH and XLXSJGBCLHQFD_JGBID=:pJGBID )  ");
                SQL.Add(")  ");
                SQL.Add("  group by XLXSCLHQ_BJCLID");
                SQL.Add(" ) x");
                SQL.Add(" where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                SQL.Add("   and XLXSCLHQ_BJCLID=BJCLID");
                SQL.Add("   and XLXSCLHQ_YXQS=maxYXQS");
                SQL.Add(" union all ");
                // Part two copies the rows of list sJGBID for listed, active materials. No
                // validity-date filter is applied here.
                SQL.Add("select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF, ");
                SQL.Add("       XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_WSJG1,XLXSCLHQ_HSJG1,XLXSCLHQ_JGBL1 ");
                SQL.Add(" from XLXSCLHQ");
                SQL.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID ");
                // This condition makes part two return nothing when sJGBID is 'ZZZZZZZZ' itself,
                // which leaves only part one.
                SQL.Add(" where XLXSCLHQ_JGBID<>'ZZZZZZZZ'");
                SQL.Add(" and XLXSCLHQ_JGBID=:pJGBID");
                SQL.Add(" and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
                SQL.Add(" and exists (select 1 from XLXSJGBCLHQFD where XLXSJGBCLHQFD_BJCLID = XLXSCLHQ_BJCLID and XLXSJGBCLHQFD_MXBH =:pMXBH and XLXSJGBCLHQFD_JGBID = :pJGBID) ");
                SQL.Add(" ) bjdclhq ");  
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pBJRQ").Value = sBJRQ;
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                SQL.ParamByName("pJGBID").Value = sJGBID;
                // The detail type is fixed to "JGB" in both statements that read XLXSJGBCLHQFD.
                SQL.ParamByName("pMXBH").Value = "JGB";
                dberp.ExecSQL(SQL);
                //部件价格加工
                SQL.Clear();
                // The column list puts HSJG before WSJG to match the select below, where HSJG
                // precedes CLJG.
                SQL.Add("insert into XLXSBJDCLHQ(XLXSBJDCLHQ_BJDID,XLXSBJDCLHQ_BJCLID,XLXSBJDCLHQ_HSJG,XLXSBJDCLHQ_WSJG,XLXSBJDCLHQ_HSJGF,XLXSBJDCLHQ_WSJGF,");
                SQL.Add("                        XLXSBJDCLHQ_JGYBJCLID1,XLXSBJDCLHQ_WSJG1,XLXSBJDCLHQ_HSJG1,XLXSBJDCLHQ_JGBL1, ");
                SQL.Add("                        XLXSBJDCLHQ_WHR,XLXSBJDCLHQ_WHRID,XLXSBJDCLHQ_WHSJ)");
                // For each named, active material whose JGYBJCLID is listed for sJGBID, the price
                // is the base material's sJGBID price × JGBL1 + adder. JGBL1 and the adders come
                // from the material's own latest valid 'ZZZZZZZZ' row. For example, a base HSJG of
                // 200 with JGBL1=1.1 and HSJGF=5 gives 225.
                SQL.Add(" select :pBJDID,XLXSBJCL_BJCLID as BJCLID,");
                // Missing values count as 0, so a material with no 'ZZZZZZZZ' ratio row gets a
                // price of 0 regardless of its base price.
                SQL.Add("        RoundFix(isnull(XLXSCLHQ_HSJG,0.0)*isnull(JGBL1,0.0)+isnull(HSJGF,0.0)," + sPriceDecimal + ") as HSJG,RoundFix(isnull(XLXSCLHQ_WSJG,0.0)*isnull(JGBL1,0.0)+isnull(WSJGF,0.0)," + sPriceDecimal + ") as CLJG,");
                SQL.Add("        isnull(HSJGF,0.0) as HSJGF,isnull(WSJGF,0.0) as WSJGF,");
                SQL.Add("        isnull(XLXSBJCL_JGYBJCLID,' ') as JGYBJCLID1,RoundFix(isnull(XLXSCLHQ_WSJG,0.0)," + sPriceDecimal + ") as WSJG1,RoundFix(isnull(XLXSCLHQ_HSJG,0.0)," + sPriceDecimal + ") as HSJG1,isnull(JGBL1,0.0) as JGBL1,");
                SQL.Add("        :pWHR,:pWHRID,:pWHSJ");
                SQL.Add("   from XLXSBJCL");
                SQL.Add("   left join ");
                SQL.Add("   (");
                SQL.Add("    select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_HSJGF as HSJGF, XLXSCLHQ_WSJGF as WSJGF,XLXSCLHQ_JGBL1 as JGBL1 ");
                SQL.Add("      from XLXSCLHQ, ");
                SQL.Add("      (");
                SQL.Add("      select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS) as maxYXQS ");
                SQL.Add("        from XLXSCLHQ ");
                SQL.Add("       where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                // pRQ carries the same quote date as pBJRQ. Unlike the queries above, this
                // subquery does not filter on TYBZ.
                SQL.Add("         and XLXSCLHQ_YXQS<=:pRQ ");
                SQL.Add("         and (XLXSCLHQ_YXQZ is null or XLXSCLHQ_YXQZ>=:pRQ) ");
                SQL.Add("       group by XLXSCLHQ_BJCLID ");
                SQL.Add("      ) a ");
                SQL.Add("    where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                SQL.Add("      and XLXSCLHQ_BJCLID=BJCLID ");
                SQL.Add("      and XLXSCLHQ_YXQS=maxYXQS ");
                SQL.Add("   ) b on BJCLID=XLXSBJCL_BJCLID ");
                // The base price comes from the sJGBID rows of the linked material. If no such row
                // exists, XLXSCLHQ_HSJG and XLXSCLHQ_WSJG are null and are treated as 0.
                SQL.Add("   left join XLXSCLHQ on XLXSCLHQ_JGBID=:pJGBID and XLXSCLHQ_BJCLID=XLXSBJCL_JGYBJCLID ");
                // Rows with a blank or null material name are excluded, as are disabled materials.
                SQL.Add(" where isnull(XLXSBJCL_BJCLMC,' ')<>' ' and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
                SQL.Add("   and XLXSBJCL_JGYBJCLID in ( select XLXSJGBCLHQFD_BJCLID from XLXSJGBCLHQFD where XLXSJGBCLHQFD_MXBH=:pMXBH and XLXSJGBCLHQFD_JGBID=:pJGBID) ");

                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pRQ").Value = sBJRQ;
                SQL.ParamByName("pJGBID").Value = sJGBID;
                SQL.ParamByName("pMXBH").Value = "JGB";
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                dberp.ExecSQL(SQL);
            }



            // Runs in both branches, only after all snapshot rows for sBJDID have been inserted,
            // and reuses the same connection and builder.
            InsertQuoteItemPrices(dberp, SQL, sBJDID, sJGBID, sBJRQ, sWHR, sWHRID);
        }

        #endregion

    }
}
