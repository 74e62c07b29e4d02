/*
 * Rebuilds the material price rows attached to a quote by deleting the existing rows and refilling
 * them with INSERT ... SELECT statements run through the shared SqlBuilder. Prices come from
 * XLXSCLHQ in two ways. The first is the rows of price table 'ZZZZZZZZ' whose validity window
 * contains the quote date, taking the latest start per material. The second applies only to a
 * basic quote: the rows of price table sJGBID for materials listed in XLXSJGBCLHQFD. sBJDHQLY
 * picks the branch: "2" takes the member-quote path and any other value the basic-quote path. The
 * builder is cleared before each statement and its named parameters set again, and each method
 * ends by passing the same database and builder to a follow-up insert.
 */
using System;
using System.Linq;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        /// <summary>
        /// Clears and refills the V_XLXSBJDCLHQ rows for one quote, version sCLVID and the session
        /// user. A member quote prices every current default-table material, replacing the prices
        /// of sTBJCLID and sLBJCLID with fTJ and fLJ and deriving prices of materials linked to
        /// them. Any other source copies default prices except where table sJGBID overrides them,
        /// then prices materials linked to an override.
        /// </summary>
        public static void InsertQuoteMaterialPriceRows(TDatabase dberp, SqlBuilder SQL, string sBJDHQLY, string sBJDID, string sWLVID, string sCLVID, CMISproSession tSession, string sBJRQ, bool bHSBZ, string sTBJCLID, string sLBJCLID, double fTJ, double fLJ, string sWHR, string sWHRID, string sJGBID)
        {
            // BJCLPriceDecimal is turned into text and spliced into every RoundFix call below as
            // its second argument, so all stored prices share one precision; it is part of the SQL
            // text, not a parameter.
            string strBJCLPriceRoundFix = BJCLPriceDecimal.ToString().Trim();

            SQL.Clear();
            // Removes only rows for this quote, this version and the current session user (RYID);
            // other users' and versions' rows stay. Every insert below writes the same BJDID,
            // CLVID and RYID, so running the method again replaces the earlier rows instead of
            // adding duplicates.
            SQL.Add("delete from V_XLXSBJDCLHQ where V_XLXSBJDCLHQ_BJDID=:pBJDID and V_XLXSBJDCLHQ_ID=:pCLVID and V_XLXSBJDCLHQ_TZRYID=:pRYID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pCLVID").Value = sCLVID;
            SQL.ParamByName("pRYID").Value = tSession.RYID;
            dberp.ExecSQL(SQL);

            //删掉后重新新增会员报价信息
            if (sBJDHQLY.Equals("2"))    //会员报价
            {
                // Member quote: every material in default price table 'ZZZZZZZZ' is taken at the
                // quote date, and fTJ and fLJ replace the stored prices for sTBJCLID and sLBJCLID
                // and feed the prices of materials derived from them.
                SQL.Clear();
                SQL.Add(" insert into V_XLXSBJDCLHQ(V_XLXSBJDCLHQ_BJDID,V_XLXSBJDCLHQ_BJCLID,V_XLXSBJDCLHQ_WSJG,V_XLXSBJDCLHQ_HSJG,V_XLXSBJDCLHQ_WSJGF,V_XLXSBJDCLHQ_HSJGF,");
                SQL.Add(" V_XLXSBJDCLHQ_JGYBJCLID1,V_XLXSBJDCLHQ_WSJG1,V_XLXSBJDCLHQ_HSJG1,V_XLXSBJDCLHQ_JGBL1, ");
                SQL.Add(" V_XLXSBJDCLHQ_ID,V_XLXSBJDCLHQ_TZRYID,V_XLXSBJDCLHQ_TZRYGH,V_XLXSBJDCLHQ_TZRYMC,V_XLXSBJDCLHQ_TIMESTAMP,V_XLXSBJDCLHQ_WHR,V_XLXSBJDCLHQ_WHRID,V_XLXSBJDCLHQ_WHSJ)");
                
                // bHSBZ says whether fTJ and fLJ include tax. When true, the tax-exclusive price
                // divides by 1+ZZSL/100 and the inclusive price is the value as given; the other
                // branch multiplies instead. Example with fTJ 100 and ZZSL 13: true gives about
                // 88.4956 excluding and 100 including, false gives 100 excluding and 113
                // including, each then rounded by RoundFix.
                if (bHSBZ)
                {
                    SQL.Add("        select :pBJDID, BJCLID,");
                    // fTJ and fLJ are written into the SQL text with string.Format, so their text
                    // follows the current culture's formatting of a double. CASE arms are tested
                    // in order: a direct BJCLID match wins over a linked-material match, and
                    // sTBJCLID wins over sLBJCLID if the two are equal. The isnull(...,' ')<>' '
                    // guard stops a blank id from matching a blank parameter.
                    SQL.Add(string.Format("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then {0}/(1+ZZSL/100.0)", fTJ));
                    SQL.Add(string.Format("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then {0}/(1+ZZSL/100.0)", fLJ));
                    // A material whose linked material JGYBJCLID1 is a target takes the target's
                    // tax-exclusive price times ratio XLXSCLHQ_JGBL1 plus add-on XLXSCLHQ_WSJGF.
                    // Example: fTJ 113, ZZSL 13, JGBL1 1.5, WSJGF 2 gives 100*1.5+2 = 152 before
                    // rounding; ZZSL is the row's own material's rate.
                    SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pTBJCLID then {0}/(1+ZZSL/100.0)*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF", fTJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pLBJCLID then {0}/(1+ZZSL/100.0)*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF", fLJ));
                    // Rows matching neither target keep their stored tax-exclusive price, rounded.
                    SQL.Add("                   else XLXSCLHQ_WSJG end," + strBJCLPriceRoundFix + ") as CLJG,");
                    SQL.Add(string.Format("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then {0}", fTJ));
                    SQL.Add(string.Format("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then {0}", fLJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pTBJCLID then {0}*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF", fTJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pLBJCLID then {0}*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF", fLJ));
                    SQL.Add("                   else XLXSCLHQ_HSJG end," + strBJCLPriceRoundFix + ") as HSJG, ");
                    SQL.Add("          XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,");
                    SQL.Add("          XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_WSJG1,XLXSCLHQ_HSJG1,XLXSCLHQ_JGBL1, ");
                    SQL.Add("          :pCLVID,:pRYID,:pRYGH,:pRYMC,:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ");
                    SQL.Add("         from XLXSCLHQ,");
                    SQL.Add("              (");
                    // Derived table a finds the latest effective start XLXSCLHQ_YXQS among
                    // default-table rows valid on the quote date, with the material's tax rate
                    // ZZSL; grouping also by JGYBJCLID1 and ZZSL gives one start per such
                    // combination.
                    SQL.Add("               select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_JGYBJCLID1 as JGYBJCLID1,XLXSBJCL_ZZSL as ZZSL,");
                    SQL.Add("                      max(XLXSCLHQ_YXQS) as maxYXQS");
                    SQL.Add("                 from XLXSCLHQ");
                    SQL.Add("                 left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID");
                    SQL.Add("                where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    // A row is valid when it starts on or before pBJRQ and either ends on or after
                    // it or has no end. Example: valid rows starting at S1 and a later S2 give
                    // maxYXQS = S2, so only the S2 row is copied.
                    SQL.Add("                  and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                    // Materials flagged XLXSBJCL_TYBZ = 'Y' are left out; a material with no
                    // XLXSBJCL row passes because the left join yields null, read as 'N'.
                    SQL.Add("                  and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
                    SQL.Add("                group by XLXSCLHQ_BJCLID,XLXSCLHQ_JGYBJCLID1,XLXSBJCL_ZZSL");
                    SQL.Add("               ) a");
                    SQL.Add("         where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    SQL.Add("           and XLXSCLHQ_BJCLID=BJCLID");
                    // Joining back on material and start date fetches the full price row for that
                    // latest start.
                    SQL.Add("           and XLXSCLHQ_YXQS=maxYXQS");
                }
                else
                {
                    // Here fTJ and fLJ are tax-exclusive: the exclusive column uses them as given
                    // and the inclusive column multiplies by 1+ZZSL/100, linked materials adding
                    // XLXSCLHQ_WSJGF or XLXSCLHQ_HSJGF respectively.
                    SQL.Add("        select :pBJDID, BJCLID,");
                    SQL.Add(string.Format("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then {0}", fTJ));
                    SQL.Add(string.Format("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then {0}", fLJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pTBJCLID then {0}*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF", fTJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pLBJCLID then {0}*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF", fLJ));
                    SQL.Add("                   else XLXSCLHQ_WSJG end," + strBJCLPriceRoundFix + ") as CLJG, ");
                    SQL.Add(string.Format("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then {0}*(1+ZZSL/100.0)", fTJ));
                    SQL.Add(string.Format("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then {0}*(1+ZZSL/100.0)", fLJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pTBJCLID then {0}*(1+ZZSL/100.0)*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF", fTJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID1,' ')<>' ' and JGYBJCLID1=:pLBJCLID then {0}*(1+ZZSL/100.0)*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF", fLJ));
                    SQL.Add("                   else XLXSCLHQ_HSJG end," + strBJCLPriceRoundFix + ") as HSJG, ");
                    SQL.Add("          XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,");
                    SQL.Add("          XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_WSJG1,XLXSCLHQ_HSJG1,XLXSCLHQ_JGBL1,");
                    SQL.Add("          :pCLVID,:pRYID,:pRYGH,:pRYMC,:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ");
                    SQL.Add("         from XLXSCLHQ,");
                    SQL.Add("              (");
                    SQL.Add("               select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_JGYBJCLID1 as JGYBJCLID1,XLXSBJCL_ZZSL as ZZSL,");
                    SQL.Add("                      max(XLXSCLHQ_YXQS) as maxYXQS");
                    SQL.Add("                 from XLXSCLHQ");
                    SQL.Add("                 left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID");
                    SQL.Add("                where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    SQL.Add("                  and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                    SQL.Add("                  and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
                    SQL.Add("                group by XLXSCLHQ_BJCLID,XLXSCLHQ_JGYBJCLID1,XLXSBJCL_ZZSL");
                    SQL.Add("               ) a");
                    SQL.Add("         where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    SQL.Add("           and XLXSCLHQ_BJCLID=BJCLID");
                    SQL.Add("           and XLXSCLHQ_YXQS=maxYXQS");
                }
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pCLVID").Value = sCLVID;
                SQL.ParamByName("pRYID").Value = tSession.RYID;
                SQL.ParamByName("pRYGH").Value = tSession.UserId;
                SQL.ParamByName("pRYMC").Value = tSession.UserName;
                // pTIMESTAMP takes server time while pWHSJ takes this process's local clock, so
                // the two columns can differ.
                SQL.ParamByName("pTIMESTAMP").Value = MISproUtils.GetServerTime();
                SQL.ParamByName("pBJRQ").Value = sBJRQ;
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                // Only the member branch binds the two target ids; the basic-quote statements do
                // not reference them.
                SQL.ParamByName("pTBJCLID").Value = sTBJCLID;
                SQL.ParamByName("pLBJCLID").Value = sLBJCLID;
                dberp.ExecSQL(SQL);
            }
            else
            { //基本报价
                SQL.Clear();
                SQL.Add(" insert into V_XLXSBJDCLHQ(V_XLXSBJDCLHQ_BJDID,V_XLXSBJDCLHQ_BJCLID,V_XLXSBJDCLHQ_WSJG,V_XLXSBJDCLHQ_HSJG,V_XLXSBJDCLHQ_WSJGF,V_XLXSBJDCLHQ_HSJGF,");
                SQL.Add(" V_XLXSBJDCLHQ_JGYBJCLID1,V_XLXSBJDCLHQ_WSJG1,V_XLXSBJDCLHQ_HSJG1,V_XLXSBJDCLHQ_JGBL1, ");
                SQL.Add(" V_XLXSBJDCLHQ_ID,V_XLXSBJDCLHQ_TZRYID,V_XLXSBJDCLHQ_TZRYGH,V_XLXSBJDCLHQ_TZRYMC,V_XLXSBJDCLHQ_TIMESTAMP,V_XLXSBJDCLHQ_WHR,V_XLXSBJDCLHQ_WHRID,V_XLXSBJDCLHQ_WHSJ)");
                // Basic quote, first statement: default-table prices for materials table sJGBID
                // does not override, plus table sJGBID's own prices for materials it does
                // override, each rounded, with a null linked id written as ' '.
                SQL.Add(" select :pBJDID,bjdclhq.BJCLID,RoundFix(bjdclhq.XLXSCLHQ_WSJG," + strBJCLPriceRoundFix + "),RoundFix(bjdclhq.XLXSCLHQ_HSJG," + strBJCLPriceRoundFix + "),bjdclhq.XLXSCLHQ_WSJGF,bjdclhq.XLXSCLHQ_HSJGF,");
                SQL.Add("        isnull(bjdclhq.XLXSCLHQ_JGYBJCLID1,' '),RoundFix(bjdclhq.XLXSCLHQ_WSJG1," + strBJCLPriceRoundFix + "),RoundFix(bjdclhq.XLXSCLHQ_HSJG1," + strBJCLPriceRoundFix + "),bjdclhq.XLXSCLHQ_JGBL1, ");
                SQL.Add("        :pCLVID,:pRYID,:pRYGH,:pRYMC,:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ");
                SQL.Add("   from ");
                SQL.Add(" (");
                SQL.Add("select BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF, ");
                SQL.Add("       XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_WSJG1,XLXSCLHQ_HSJG1,XLXSCLHQ_JGBL1 ");
                // First half: the latest default-table row valid on the quote date per material,
                // grouped by material alone.
                SQL.Add(" from XLXSCLHQ," );
                SQL.Add(" (" );
                SQL.Add("  select XLXSCLHQ_BJCLID as BJCLID,");
                SQL.Add("         max(XLXSCLHQ_YXQS)as maxYXQS"); 
                SQL.Add("  from XLXSCLHQ");
                SQL.Add("  left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID ");
                SQL.Add("  where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                SQL.Add("  and XLXSCLHQ_YXQS<=:pBJRQ");
                SQL.Add("  and (XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                SQL.Add("  and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
                // Materials listed in XLXSJGBCLHQFD for this price table and detail kind pMXBH are
                // skipped here because the second half supplies them.
                SQL.Add(" and not exists (select 1 from XLXSJGBCLHQFD where XLXSJGBCLHQFD_BJCLID = XLXSCLHQ_BJCLID and XLXSJGBCLHQFD_MXBH =:pMXBH and XLXSJGBCLHQFD_JGBID = :pJGBID) ");
                // Also skipped are materials whose linked material XLXSBJCL_JGYBJCLID is in that
                // list; the next statement prices them from the linked material.
                SQL.Add(" and not exists  ");
                SQL.Add("(  ");
                SQL.Add("select 1 from XLXSBJCL d where d.XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID and d.XLXSBJCL_JGYBJCLID   ");
                SQL.Add("   in ( select XLXSJGBCLHQFD_BJCLID from XLXSJGBCLHQFD where XLXSJGBCLHQFD_MXBH=:pMXBH and XLXSJGBCLHQFD_JGBID=:pJGBID )  ");
                SQL.Add(")  ");
                SQL.Add("  group by XLXSCLHQ_BJCLID");
                SQL.Add(" ) x");
                SQL.Add(" where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                SQL.Add("   and XLXSCLHQ_BJCLID=BJCLID");
                SQL.Add("   and XLXSCLHQ_YXQS=maxYXQS");
                SQL.Add(" union all ");
                SQL.Add("select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF, ");
                SQL.Add("       XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_WSJG1,XLXSCLHQ_HSJG1,XLXSCLHQ_JGBL1 ");
                SQL.Add(" from XLXSCLHQ");
                SQL.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID ");
                // Second half: rows of table sJGBID for listed materials, with no validity-date
                // filter, so every such row is copied. The <>'ZZZZZZZZ' test means passing the
                // default table's id as sJGBID adds nothing here.
                SQL.Add(" where XLXSCLHQ_JGBID<>'ZZZZZZZZ'"); 
                SQL.Add(" and XLXSCLHQ_JGBID=:pJGBID");
                SQL.Add(" and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
                SQL.Add(" and exists (select 1 from XLXSJGBCLHQFD where XLXSJGBCLHQFD_BJCLID = XLXSCLHQ_BJCLID and XLXSJGBCLHQFD_MXBH =:pMXBH and XLXSJGBCLHQFD_JGBID = :pJGBID) ");
                SQL.Add(" ) bjdclhq ");

                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pCLVID").Value = sCLVID;
                SQL.ParamByName("pRYID").Value = tSession.RYID;
                SQL.ParamByName("pRYGH").Value = tSession.UserId;
                SQL.ParamByName("pRYMC").Value = tSession.UserName;
                SQL.ParamByName("pTIMESTAMP").Value = MISproUtils.GetServerTime();
                SQL.ParamByName("pBJRQ").Value = sBJRQ;
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                SQL.ParamByName("pJGBID").Value = sJGBID;
                // Only override entries of detail kind "JGB" count, here and in the next
                // statement.
                SQL.ParamByName("pMXBH").Value = "JGB";
                dberp.ExecSQL(SQL);

                //得到机构报材料明细
                SQL.Clear();
                // Second statement: materials whose linked material is overridden. The column list
                // puts HSJG before WSJG and HSJGF before WSJGF, matching the select list order.
                SQL.Add(" insert into V_XLXSBJDCLHQ(V_XLXSBJDCLHQ_BJDID,V_XLXSBJDCLHQ_BJCLID,V_XLXSBJDCLHQ_HSJG,V_XLXSBJDCLHQ_WSJG,V_XLXSBJDCLHQ_HSJGF,V_XLXSBJDCLHQ_WSJGF,");
                SQL.Add(" V_XLXSBJDCLHQ_JGYBJCLID1,V_XLXSBJDCLHQ_WSJG1,V_XLXSBJDCLHQ_HSJG1,V_XLXSBJDCLHQ_JGBL1, ");
                SQL.Add(" V_XLXSBJDCLHQ_ID,V_XLXSBJDCLHQ_TZRYID,V_XLXSBJDCLHQ_TZRYGH,V_XLXSBJDCLHQ_TZRYMC,V_XLXSBJDCLHQ_TIMESTAMP,V_XLXSBJDCLHQ_WHR,V_XLXSBJDCLHQ_WHRID,V_XLXSBJDCLHQ_WHSJ)");
                SQL.Add(" select :pBJDID,XLXSBJCL_BJCLID as BJCLID,");
                // Price is the linked material's table-sJGBID price times ratio JGBL1 plus the
                // add-on from the material's own latest default row, any missing value read as 0.
                // Example: linked HSJG 50, JGBL1 1.2, HSJGF 3 gives 63; with no sJGBID row for the
                // linked material only the add-on 3 remains.
                SQL.Add("        RoundFix(isnull(XLXSCLHQ_HSJG,0.0)*isnull(JGBL1,0.0)+isnull(HSJGF,0.0)," + strBJCLPriceRoundFix + ") as HSJG,RoundFix(isnull(XLXSCLHQ_WSJG,0.0)*isnull(JGBL1,0.0)+isnull(WSJGF,0.0)," + strBJCLPriceRoundFix + ") as CLJG,");
                SQL.Add("        isnull(HSJGF,0.0) as HSJGF,isnull(WSJGF,0.0) as WSJGF,");
                // WSJG1 and HSJG1 record the linked material's table-sJGBID prices used in the
                // formula.
                SQL.Add("        isnull(XLXSBJCL_JGYBJCLID,' ') as JGYBJCLID1,RoundFix(isnull(XLXSCLHQ_WSJG,0.0)," + strBJCLPriceRoundFix + ") as WSJG1,RoundFix(isnull(XLXSCLHQ_HSJG,0.0)," + strBJCLPriceRoundFix + ") as HSJG1,isnull(JGBL1,0.0) as JGBL1,");
                SQL.Add("        :pCLVID,:pRYID,:pRYGH,:pRYMC,:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ");
                SQL.Add("   from XLXSBJCL");
                SQL.Add("   left join ");
                SQL.Add("   (");
                SQL.Add("    select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_HSJGF as HSJGF, XLXSCLHQ_WSJGF as WSJGF,XLXSCLHQ_JGBL1 as JGBL1 ");
                SQL.Add("      from XLXSCLHQ, ");
                SQL.Add("      (");
                // This latest-start lookup does not exclude TYBZ materials; that filter is applied
                // to the outer XLXSBJCL row instead.
                SQL.Add("      select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS) as maxYXQS ");
                SQL.Add("        from XLXSCLHQ ");
                SQL.Add("       where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                SQL.Add("         and XLXSCLHQ_YXQS<=:pRQ ");
                SQL.Add("         and (XLXSCLHQ_YXQZ is null or XLXSCLHQ_YXQZ>=:pRQ) ");
                SQL.Add("       group by XLXSCLHQ_BJCLID ");
                SQL.Add("      ) a ");
                SQL.Add("    where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                SQL.Add("      and XLXSCLHQ_BJCLID=BJCLID ");
                SQL.Add("      and XLXSCLHQ_YXQS=maxYXQS ");
                SQL.Add("   ) b on BJCLID=XLXSBJCL_BJCLID ");
                // The left join keeps a material even when table sJGBID has no price for its
                // linked material.
                SQL.Add("   left join XLXSCLHQ on XLXSCLHQ_JGBID=:pJGBID and XLXSCLHQ_BJCLID=XLXSBJCL_JGYBJCLID ");
                // Materials with a blank or null name, or flagged TYBZ = 'Y', get no row.
                SQL.Add(" where isnull(XLXSBJCL_BJCLMC,' ')<>' ' and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
                SQL.Add("   and XLXSBJCL_JGYBJCLID in ( select XLXSJGBCLHQFD_BJCLID from XLXSJGBCLHQFD where XLXSJGBCLHQFD_MXBH=:pMXBH and XLXSJGBCLHQFD_JGBID=:pJGBID) ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pCLVID").Value = sCLVID;
                SQL.ParamByName("pRYID").Value = tSession.RYID;
                SQL.ParamByName("pRYGH").Value = tSession.UserId;
                SQL.ParamByName("pRYMC").Value = tSession.UserName;
                SQL.ParamByName("pTIMESTAMP").Value = MISproUtils.GetServerTime();
                // This statement names the quote date pRQ rather than pBJRQ; both take sBJRQ.
                SQL.ParamByName("pRQ").Value = sBJRQ;
                SQL.ParamByName("pJGBID").Value = sJGBID;
                SQL.ParamByName("pMXBH").Value = "JGB";
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                dberp.ExecSQL(SQL);
            }  

            // Called after either branch with the same builder, passing item version id sWLVID
            // together with the quote, version and price-table ids.
            InsertVersionedQuoteItemPrices(dberp, SQL, sBJDID, sCLVID, sWLVID, tSession, sJGBID, sBJRQ, sWHR, sWHRID);
        }

        /// <summary>
        /// Rebuilds the quote's XLXSBJDCLHQ rows with no version, user scope or substituted prices:
        /// a member quote copies the latest valid default-table rows and any other source copies
        /// every row of table sJGBID. Rows carry only the maintainer fields, not session stamps.
        /// </summary>
        public static void InsertQuoteMaterialPricesWithOrgPrices(TDatabase dberp, SqlBuilder SQL, string sBJDHQLY, string sBJDID, string sBJRQ, string sWHR, string sWHRID, string sJGBID)
        {
            string strBJCLPriceRoundFix = BJCLPriceDecimal.ToString().Trim();

            SQL.Clear();
            // Deletes every price row of the quote regardless of user or version, so the inserts
            // below fully replace them.
            SQL.Add("delete from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID=:pBJDID");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            dberp.ExecSQL(SQL);

            if (sBJDHQLY.Equals("2"))    //会员报价
            {
                SQL.Clear();
                SQL.Add("insert into XLXSBJDCLHQ(XLXSBJDCLHQ_BJDID,XLXSBJDCLHQ_BJCLID,XLXSBJDCLHQ_WSJG,XLXSBJDCLHQ_HSJG,XLXSBJDCLHQ_WSJGF,XLXSBJDCLHQ_HSJGF,");
                SQL.Add("                        XLXSBJDCLHQ_JGYBJCLID1,XLXSBJDCLHQ_WSJG1,XLXSBJDCLHQ_HSJG1,XLXSBJDCLHQ_JGBL1,");
                SQL.Add("                        XLXSBJDCLHQ_WHR,XLXSBJDCLHQ_WHRID,XLXSBJDCLHQ_WHSJ)");
                // Stored prices are copied and rounded; no tax conversion or price substitution
                // happens on this path.
                SQL.Add("        select :pBJDID, BJCLID,RoundFix(XLXSCLHQ_WSJG," + strBJCLPriceRoundFix + ") as CLJG,RoundFix(XLXSCLHQ_HSJG," + strBJCLPriceRoundFix + ") as HSJG, ");
                SQL.Add("          XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,");
                SQL.Add("          XLXSCLHQ_JGYBJCLID1,RoundFix(XLXSCLHQ_WSJG1," + strBJCLPriceRoundFix + ") as WSJG1,RoundFix(XLXSCLHQ_HSJG1," + strBJCLPriceRoundFix + ") as HSJG1,XLXSCLHQ_JGBL1,");
                SQL.Add("          :pWHR,:pWHRID,:pWHSJ");
                SQL.Add("         from XLXSCLHQ,");
                SQL.Add("              (");
                // Derived table a also groups by XLXSBJCL_JGYBJCLID and ZZSL, yet only BJCLID and
                // maxYXQS are read, and TYBZ materials are not excluded here.
                SQL.Add("               select XLXSCLHQ_BJCLID as BJCLID,XLXSBJCL_JGYBJCLID as JGYBJCLID,XLXSBJCL_ZZSL as ZZSL,");
                SQL.Add("                      max(XLXSCLHQ_YXQS) as maxYXQS");
                SQL.Add("                 from XLXSCLHQ");
                SQL.Add("                 left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID");
                SQL.Add("                where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                SQL.Add("                  and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                SQL.Add("                group by XLXSCLHQ_BJCLID,XLXSBJCL_JGYBJCLID,XLXSBJCL_ZZSL");
                SQL.Add("               ) a");
                SQL.Add("         where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                SQL.Add("           and XLXSCLHQ_BJCLID=BJCLID");
                SQL.Add("           and XLXSCLHQ_YXQS=maxYXQS");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pBJRQ").Value = sBJRQ;
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                dberp.ExecSQL(SQL);
            }
            else
            { //基本报价
                SQL.Clear();
                SQL.Add("insert into XLXSBJDCLHQ(XLXSBJDCLHQ_BJDID,XLXSBJDCLHQ_BJCLID,XLXSBJDCLHQ_WSJG,XLXSBJDCLHQ_HSJG,XLXSBJDCLHQ_WSJGF,XLXSBJDCLHQ_HSJGF,");
                SQL.Add("                        XLXSBJDCLHQ_JGYBJCLID1,XLXSBJDCLHQ_WSJG1,XLXSBJDCLHQ_HSJG1,XLXSBJDCLHQ_JGBL1,");
                SQL.Add("                        XLXSBJDCLHQ_WHR,XLXSBJDCLHQ_WHRID,XLXSBJDCLHQ_WHSJ)");
                SQL.Add(" select :pBJDID,bjdclhq.BJCLID,RoundFix(bjdclhq.XLXSCLHQ_WSJG," + strBJCLPriceRoundFix + "),RoundFix(bjdclhq.XLXSCLHQ_HSJG," + strBJCLPriceRoundFix + "),bjdclhq.XLXSCLHQ_WSJGF,bjdclhq.XLXSCLHQ_HSJGF,");
                SQL.Add("        bjdclhq.XLXSCLHQ_JGYBJCLID1,RoundFix(bjdclhq.XLXSCLHQ_WSJG1," + strBJCLPriceRoundFix + "),RoundFix(bjdclhq.XLXSCLHQ_HSJG1," + strBJCLPriceRoundFix + "),bjdclhq.XLXSCLHQ_JGBL1,");
                SQL.Add("        :pWHR,:pWHRID,:pWHSJ");
                SQL.Add("   from ");
                SQL.Add(" (");
                SQL.Add("select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF, ");
                SQL.Add("       XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_WSJG1,XLXSCLHQ_HSJG1,XLXSCLHQ_JGBL1");
                SQL.Add(" from XLXSCLHQ");
                // All rows of table sJGBID are copied with no date filter and no XLXSJGBCLHQFD
                // check; passing 'ZZZZZZZZ' as sJGBID inserts nothing.
                SQL.Add(" where XLXSCLHQ_JGBID<>'ZZZZZZZZ'");
                SQL.Add("   and XLXSCLHQ_JGBID=:pJGBID");
                SQL.Add(" ) bjdclhq ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                SQL.ParamByName("pJGBID").Value = sJGBID;
                dberp.ExecSQL(SQL);
            }

            // Runs after either branch with the quote, price-table id, quote date and maintainer
            // values.
            InsertQuoteItemPrices(dberp, SQL, sBJDID, sJGBID, sBJRQ, sWHR, sWHRID);  
        }

    }
}
