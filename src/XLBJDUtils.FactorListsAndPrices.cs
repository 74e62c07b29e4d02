/*
 * Reads and writes cable quote pricing data in the DBERP database. InsertQuotedMaterialPrices
 * rebuilds a quote's material price rows for the current user inside one transaction. It takes
 * each material's latest effective price and overrides it with two caller-supplied prices where a
 * material or its price source matches. GetBJDYZ and GetHidJSLMList turn factor and
 * settlement-column configuration into delimited strings for callers. GetCategoryMaterialPrices
 * and GetCategoryMaterialIds read the material ID list configured for a classification's product
 * catalog. The UpdateSpecifiedPrices and UpdateZDXJGS overloads fill in defaults and hand off to
 * the full UpdateZDXJGS overload, opening DBERP themselves unless the caller passes its own
 * database and builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        /// <summary>
        /// Replaces the V_XLXSBJDCLHQ rows of quote sBJDID, version sCLVID and the session user for
        /// materials flagged BJHQ='1', fills them from the dated price table XLXSCLHQ, then writes
        /// the versioned item prices, all in one transaction. sTBJCLID/fTJ and sLBJCLID/fLJ are two
        /// material/price pairs, and bHSBZ says whether those two prices include tax.
        /// </summary>
        public static void InsertQuotedMaterialPrices(string sBJDID
            , string sWLVID, 
            string sCLVID, CMISproSession tSession,
                string sBJRQ, bool bHSBZ, string sTBJCLID, string sLBJCLID, double fTJ, double fLJ, string sWHR, string sWHRID, string sJGBID)
        {
            // The decimal count is concatenated into the SQL text as RoundFix's second argument,
            // not bound as a parameter, so both rounded price columns use it.
            string sBJCLPriceDecimal = BJCLPriceDecimal.ToString().Trim();
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            try
            {
                // Everything up to CommitTrans, including InsertVersionedQuoteItemPrices, runs in
                // this transaction; any exception rolls all of it back in the catch.
                dberp.BeginTrans();
                SQL.Clear();
                // Deleting first makes a rerun replace this user's rows for the quote and version
                // instead of adding a second set; rows of other users, or of materials not flagged
                // BJHQ='1', stay.
                SQL.Add("delete from V_XLXSBJDCLHQ where V_XLXSBJDCLHQ_BJDID=:pBJDID and V_XLXSBJDCLHQ_ID=:pCLVID and V_XLXSBJDCLHQ_TZRYID=:pRYID ");
                SQL.Add(" and V_XLXSBJDCLHQ_BJCLID in (select XLXSBJCL_BJCLID from XLXSBJCL where XLXSBJCL_BJHQ='1')");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pCLVID").Value = sCLVID;
                SQL.ParamByName("pRYID").Value = tSession.RYID;
                dberp.ExecSQL(SQL);
                SQL.Clear();
                // The select below lists its values in this column order, so the CLJG alias lands
                // in V_XLXSBJDCLHQ_WSJG and HSJG in V_XLXSBJDCLHQ_HSJG; changing the column list
                // needs the same change in both branches.
                SQL.Add(" insert into V_XLXSBJDCLHQ(V_XLXSBJDCLHQ_BJDID,V_XLXSBJDCLHQ_BJCLID,V_XLXSBJDCLHQ_WSJG,V_XLXSBJDCLHQ_HSJG,V_XLXSBJDCLHQ_WSJGF,V_XLXSBJDCLHQ_HSJGF,");
                SQL.Add(" V_XLXSBJDCLHQ_JGYBJCLID1,V_XLXSBJDCLHQ_WSJG1,V_XLXSBJDCLHQ_HSJG1,V_XLXSBJDCLHQ_JGBL1,");
                SQL.Add(" V_XLXSBJDCLHQ_ID,V_XLXSBJDCLHQ_TZRYID,V_XLXSBJDCLHQ_TZRYGH,V_XLXSBJDCLHQ_TZRYMC,V_XLXSBJDCLHQ_TIMESTAMP,V_XLXSBJDCLHQ_WHR,V_XLXSBJDCLHQ_WHRID,V_XLXSBJDCLHQ_WHSJ)");
                // With bHSBZ true, fTJ and fLJ are tax-inclusive: HSJG takes them as they are and
                // WSJG divides by 1+ZZSL/100. Example: fTJ=113, ZZSL=13 gives WSJG 113/1.13=100
                // and HSJG 113.
                if (bHSBZ)
                {
                    SQL.Add("        select :pBJDID, BJCLID,");
                    // Case order matters: a direct BJCLID match beats a JGYBJCLID match, and the T
                    // pair is tested before the L pair, so if sTBJCLID equals sLBJCLID only fTJ is
                    // used. Rows matching neither keep the stored XLXSCLHQ price.
                    SQL.Add("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then :pTJ/(1+ZZSL/100.0)");
                    SQL.Add("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then :pLJ/(1+ZZSL/100.0)");
                    // A material priced from a source material takes the source price times
                    // XLXSCLHQ_JGBL1 plus its fixed fee. Example: fTJ=113, ZZSL=13, JGBL1=0.5,
                    // WSJGF=2 gives 113*0.5/1.13+2=52.
                    SQL.Add("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pTBJCLID then :pTJ*XLXSCLHQ_JGBL1/(1+ZZSL/100.0)+XLXSCLHQ_WSJGF");
                    SQL.Add("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pLBJCLID then :pLJ*XLXSCLHQ_JGBL1/(1+ZZSL/100.0)+XLXSCLHQ_WSJGF");
                    SQL.Add("                   else XLXSCLHQ_WSCGJG end,"+ sBJCLPriceDecimal+") as CLJG,");

                    SQL.Add("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then :pTJ"); ///含税
                    SQL.Add("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then :pLJ");
                    SQL.Add("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pTBJCLID then :pTJ*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF");
                    SQL.Add("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pLBJCLID then :pLJ*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF");
                    SQL.Add("                   else XLXSCLHQ_HSCGJG end,"+ sBJCLPriceDecimal+") as HSJG, ");              
                    SQL.Add("          XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,JGYBJCLID, ");
                    // WSJG1 and HSJG1 record the source material's own price, without the JGBL1
                    // ratio or fee, and fall back to the stored values when no pair matches;
                    // unlike CLJG and HSJG they are not rounded.
                    SQL.Add(" case when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pTBJCLID then :pTJ/(1+ZZSL/100.0)   ");
                    SQL.Add("      when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pLBJCLID then :pLJ/(1+ZZSL/100.0) else XLXSCLHQ_WSJG1 end as WSJG1,   ");
                    SQL.Add(" case when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pTBJCLID then :pTJ   ");
                    SQL.Add("      when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pLBJCLID then :pLJ else XLXSCLHQ_HSJG1 end as HSJG1,   ");
                    SQL.Add("          XLXSCLHQ_JGBL1,:pCLVID,:pRYID,:pRYGH,:pRYMC,:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ");
                    SQL.Add("         from XLXSCLHQ,");
                    SQL.Add("              (");
                    // Subquery a finds, for each material, source material and tax rate group, the
                    // latest start date XLXSCLHQ_YXQS among rows whose period covers sBJRQ (an
                    // open end date counts). The outer query joins back on material and that start
                    // date to fetch the full price row.
                    SQL.Add("               select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_JGYBJCLID1 as JGYBJCLID,XLXSBJCL_ZZSL as ZZSL,");
                    SQL.Add("                      max(XLXSCLHQ_YXQS) as maxYXQS");
                    SQL.Add("                 from XLXSCLHQ");
                    SQL.Add("                 left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID");
                    SQL.Add("                where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    SQL.Add("                  and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                    SQL.Add("                  and XLXSBJCL_BJHQ='1'");
                    SQL.Add("                group by XLXSCLHQ_BJCLID,XLXSCLHQ_JGYBJCLID1,XLXSBJCL_ZZSL");
                    SQL.Add("               ) a");
                    SQL.Add("         where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    SQL.Add("           and XLXSCLHQ_BJCLID=BJCLID");
                    SQL.Add("           and XLXSCLHQ_YXQS=maxYXQS");
                }
                else
                {
                    //不含税
                    SQL.Add("        select :pBJDID, BJCLID,");
                    // With bHSBZ false, fTJ and fLJ are tax-exclusive: WSJG takes them as they are
                    // and HSJG multiplies by 1+ZZSL/100. Example: fTJ=100, ZZSL=13 gives HSJG 113.
                    SQL.Add("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then :pTJ");///不含税
                    SQL.Add("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then :pLJ");
                    SQL.Add("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pTBJCLID then :pTJ*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF");
                    SQL.Add("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pLBJCLID then :pLJ*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF");
                    SQL.Add("                   else XLXSCLHQ_WSCGJG end," + sBJCLPriceDecimal + ") as CLJG, ");

                    SQL.Add("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then :pTJ*(1+ZZSL/100.0)");///含税
                    SQL.Add("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then :pLJ*(1+ZZSL/100.0)");
                    // Example: fTJ=100, JGBL1=0.5, ZZSL=13, HSJGF=2 gives HSJG
                    // 100*0.5*1.13+2=58.5, while WSJG is 100*0.5 plus WSJGF.
                    SQL.Add("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pTBJCLID then :pTJ*XLXSCLHQ_JGBL1*(1+ZZSL/100.0)+XLXSCLHQ_HSJGF");
                    SQL.Add("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pLBJCLID then :pLJ*XLXSCLHQ_JGBL1*(1+ZZSL/100.0)+XLXSCLHQ_HSJGF");
                    SQL.Add("                   else XLXSCLHQ_HSCGJG end," + sBJCLPriceDecimal + ") as HSJG, ");
                    SQL.Add("          XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,JGYBJCLID, ");
                    SQL.Add(" case when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pTBJCLID then :pTJ   ");
                    SQL.Add("      when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pLBJCLID then :pLJ else XLXSCLHQ_WSJG1 end as WSJG1,   ");
                    SQL.Add(" case when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pTBJCLID then :pTJ*(1+ZZSL/100.0)   ");
                    SQL.Add("      when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pLBJCLID then :pLJ*(1+ZZSL/100.0) else XLXSCLHQ_HSJG1 end as HSJG1,   ");
                    SQL.Add("          XLXSCLHQ_JGBL1,:pCLVID,:pRYID,:pRYGH,:pRYMC,:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ");
                    SQL.Add("         from XLXSCLHQ,");
                    SQL.Add("              (");
                    SQL.Add("               select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_JGYBJCLID1 as JGYBJCLID,XLXSBJCL_ZZSL as ZZSL,");
                    SQL.Add("                      max(XLXSCLHQ_YXQS) as maxYXQS");
                    SQL.Add("                 from XLXSCLHQ");
                    SQL.Add("                 left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID");
                    SQL.Add("                where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    SQL.Add("                  and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                    SQL.Add("                  and XLXSBJCL_BJHQ='1'");
                    SQL.Add("                group by XLXSCLHQ_BJCLID,XLXSCLHQ_JGYBJCLID1,XLXSBJCL_ZZSL");
                    SQL.Add("               ) a");
                    SQL.Add("         where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    SQL.Add("           and XLXSCLHQ_BJCLID=BJCLID");
                    SQL.Add("           and XLXSCLHQ_YXQS=maxYXQS");
                }

                // Both branches use the same parameter names, so this one set of bindings covers
                // whichever text was built.
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pCLVID").Value = sCLVID;
                SQL.ParamByName("pRYID").Value = tSession.RYID;
                SQL.ParamByName("pRYGH").Value = tSession.UserId;
                SQL.ParamByName("pRYMC").Value = tSession.UserName;
                // The timestamp comes from MISproUtils.GetServerTime, while pWHSJ below uses the
                // local DateTime.Now, so the two values can differ.
                SQL.ParamByName("pTIMESTAMP").Value = MISproUtils.GetServerTime();
                SQL.ParamByName("pBJRQ").Value = sBJRQ;
                SQL.ParamByName("pTBJCLID").Value = sTBJCLID;
                SQL.ParamByName("pLBJCLID").Value = sLBJCLID;
                SQL.ParamByName("pTJ").Value = fTJ;
                SQL.ParamByName("pLJ").Value = fLJ;
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                dberp.ExecSQL(SQL);
                // Receives the same dberp and SQL and runs before CommitTrans, so if it throws,
                // the delete and insert above are rolled back too. sWLVID is used only here.
                InsertVersionedQuoteItemPrices(dberp, SQL, sBJDID, sCLVID, sWLVID, tSession, sJGBID, sBJRQ, sWHR, sWHRID);
                dberp.CommitTrans();
            }
            catch (Exception ex)
            {
                // Rolls back, then rethrows a new Exception that carries only the message text of
                // the original.
                dberp.RollbackTrans();
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// Builds a dictionary of delimited strings describing every factor with
        /// XLXSTZYZ_MXBH='BJD', in XSXH then YZID order. When sBJFLID is blank, every factor counts
        /// as used (SY='Y'); otherwise only factors linked to that classification in XLXSBJFLYZ do.
        /// sBJFLID must not be null because it is trimmed. All thirteen keys are always present and
        /// hold an empty string when nothing qualifies.
        /// </summary>
        public static Dictionary<string, string> GetBJDYZ(string sBJFLID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            // isnull turns missing flag values into 'N' before the Y/N checks below.
            SQL.Add("select XLXSTZYZ_YZID,XLXSTZYZ_YZMC,isnull(XLXSTZYZ_YZZBT,'N') as BTYZ,isnull(XLXSTZYZ_XSYZJE,'N') as XSJE,isnull(XLXSTZYZ_BJSDTZFSYZZ,'N') as FSYZ, ");//YZZBT 20151102
            if (!sBJFLID.Trim().Equals("")) SQL.Add(" case when XLXSBJFLYZ_YZID is null then 'N' else 'Y' end as SY,");
            else SQL.Add(" 'Y' as SY,");
            SQL.Add("  XLXSTZYZ_JJFS,XLXSTZYZ_TJYS,XLXSTZYZ_BCYTJ,XLXSTZYZ_WPIDLIST,XLXSTZYZ_ZDWPIDLIST,XLXSTZYZ_HCBZ,XLXSTZYZ_YZZZD,XLXSTZYZ_TJMDID ");
            SQL.Add("  from XLXSTZYZ ");
            if (!sBJFLID.Trim().Equals("")) SQL.Add(" left join XLXSBJFLYZ on XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID");
            SQL.Add(" where XLXSTZYZ_MXBH = 'BJD' ");
            SQL.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID");
            if (!sBJFLID.Trim().Equals("")) SQL.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            DataSet Data = dberp.OpenDataSet(SQL);
            string lyz = "";
            string ls = "";
            string lwpids = "";
            string lzdwpids = "";
            string lhcyzids = "";
            string lhcyzmcs = "";
            string lreadonly = "";
            string lpfyz = "";
            string lbzpfyz = "";
            string lcpwjpfyz = "";
            string lbtyz = "";
            string lxsjeyz = "";
            string lfsyz = "";
            for (int i = 0; i < Data.Tables[0].Rows.Count; i++)
            {
                string szyzlx = "";
                if (Data.Tables[0].Rows[i]["SY"].ToString().Trim().Equals("Y"))
                {

                    if (!Data.Tables[0].Rows[i]["XLXSTZYZ_BCYTJ"].ToString().Trim().Equals("Y"))
                    {
                        szyzlx = Data.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
                    }
                    else
                    {
                        szyzlx = "XX";
                    }
                }
                // BJDYZ entries have the form YZID|YZMC(type), where type is XLXSTZYZ_JJFS for a
                // used factor, 'XX' when BCYTJ is 'Y', and empty for an unused factor; for example
                // F1|Name(XX).
                lyz = lyz + Data.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + Data.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + "(" + szyzlx + "),";
                if (Data.Tables[0].Rows[i]["SY"].ToString().Trim().Equals("Y"))
                {
                    string stjys = Data.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim();
                    string stjmdid = Data.Tables[0].Rows[i]["XLXSTZYZ_TJMDID"].ToString().Trim();
                    // TJYSList collects the distinct grouping values of used factors as ',A,B,'.
                    // The first entry gets a leading comma and each entry a trailing comma, so
                    // Contains(",X,") matches only a whole entry. Rows with TJMDID 100860124 or
                    // 100860162 add the fixed tokens BZPF or CPWJPF instead of their TJYS.
                    if (stjmdid.Equals("100860124"))///打包判断
                    {
                        if (ls.Equals(""))
                            ls = ",BZPF,";//如果为空加“,”是因为怕替换时把打包费替换成自动测算的包装费  
                        else
                        {
                            if (!ls.Contains(",BZPF,")) ls = ls + "BZPF,";
                        }
                    }
                    else if (stjmdid.Equals("100860162"))
                    {
                        if (ls.Equals(""))
                            ls = ",CPWJPF,";
                        else
                        {
                            if (!ls.Contains(",CPWJPF,")) ls = ls + "CPWJPF,";
                        }
                    }
                    else
                    {
                        // An empty TJYS is stored as the literal 空 so it still forms a token.
                        if (stjys.Equals("")) stjys = "空";
                        if (ls.Equals(""))
                            ls = "," + stjys + ",";//如果为空加“,”是因为怕替换时把裙子的替换成裙子一口价
                        else
                        {
                            if (!ls.Contains("," + stjys + ",")) ls = ls + stjys + ",";
                        }
                    }
                }
                if (!Data.Tables[0].Rows[i]["XLXSTZYZ_WPIDLIST"].ToString().Trim().Equals(""))
                    lwpids = lwpids + Data.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + Data.Tables[0].Rows[i]["XLXSTZYZ_WPIDLIST"].ToString().Trim() + ";";
                if (!Data.Tables[0].Rows[i]["XLXSTZYZ_ZDWPIDLIST"].ToString().Trim().Equals(""))
                    lzdwpids = lzdwpids + Data.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + Data.Tables[0].Rows[i]["XLXSTZYZ_ZDWPIDLIST"].ToString().Trim() + ";";
                // Here BCYTJ must equal 'N' exactly, whereas the type test above only requires it
                // not to be 'Y'; a blank BCYTJ therefore gets a type but no HCYZIDList entry.
                if (Data.Tables[0].Rows[i]["SY"].ToString().Trim().Equals("Y") && Data.Tables[0].Rows[i]["XLXSTZYZ_HCBZ"].ToString().Trim().Equals("Y") && Data.Tables[0].Rows[i]["XLXSTZYZ_BCYTJ"].ToString().Trim().Equals("N"))
                {
                    lhcyzids = lhcyzids + Data.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + ";";
                    lhcyzmcs = lhcyzmcs + Data.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + "、";
                }

                // ReadOnlyYZ pairs every factor, used or not, with its XLXSTZYZ_YZZZD value as
                // YZID|value.
                lreadonly = lreadonly + Data.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + "|" + Data.Tables[0].Rows[i]["XLXSTZYZ_YZZZD"].ToString().Trim() + ",";

                // The three TJMDID-based lists include unused factors too, because they do not
                // test SY.
                if (Data.Tables[0].Rows[i]["XLXSTZYZ_TJMDID"].ToString().Trim().Equals("100860080"))
                {
                    lpfyz = lpfyz + Data.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + ",";//批发一口价
                }
                if (Data.Tables[0].Rows[i]["XLXSTZYZ_TJMDID"].ToString().Trim().Equals("100860124"))
                {
                    lbzpfyz = lbzpfyz + Data.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + ",";//包装批发一口价
                }
                if (Data.Tables[0].Rows[i]["XLXSTZYZ_TJMDID"].ToString().Trim().Equals("100860162"))
                {
                    lcpwjpfyz = lcpwjpfyz + Data.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + ",";//成品外件价
                }

                if (Data.Tables[0].Rows[i]["BTYZ"].ToString().Trim().Equals("Y") && Data.Tables[0].Rows[i]["SY"].ToString().Trim().Equals("Y"))///必填判断
                {
                    lbtyz = lbtyz + Data.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + ",";
                }
                // XSJEYZ likewise does not test SY.
                if (Data.Tables[0].Rows[i]["XSJE"].ToString().Trim().Equals("Y"))///显示金额的判断
                {
                    lxsjeyz = lxsjeyz + Data.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim() + ",";
                }
                // FSYZ is overwritten, not appended, so it holds the last used flagged factor in
                // query order, or stays empty.
                if (Data.Tables[0].Rows[i]["FSYZ"].ToString().Trim().Equals("Y") && Data.Tables[0].Rows[i]["SY"].ToString().Trim().Equals("Y"))
                {
                    lfsyz = Data.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();
                }
            }
            // Trailing separators are trimmed from every list except TJYSList, which keeps its
            // surrounding commas for the whole-entry matching described above.
            Dictionary<string, string> lAllyz = new Dictionary<string, string>();
            lAllyz.Add("BJDYZ", lyz.TrimEnd(','));
            lAllyz.Add("TJYSList", ls);
            lAllyz.Add("YZWPIDList", lwpids.TrimEnd(';'));
            lAllyz.Add("ZDWPIDList", lzdwpids.TrimEnd(';'));
            lAllyz.Add("HCYZIDList", lhcyzids.TrimEnd(';'));
            lAllyz.Add("HCYZMCList", lhcyzmcs.TrimEnd('、'));
            lAllyz.Add("ReadOnlyYZ", lreadonly.TrimEnd(','));
            lAllyz.Add("PFYZ", lpfyz.TrimEnd(','));
            lAllyz.Add("BZPFYZ", lbzpfyz.TrimEnd(','));
            lAllyz.Add("CPWJPF", lcpwjpfyz.TrimEnd(','));
            lAllyz.Add("BTYZ", lbtyz.TrimEnd(','));
            lAllyz.Add("XSJEYZ", lxsjeyz.TrimEnd(','));
            lAllyz.Add("FSYZ", lfsyz);
            return lAllyz;
        }
        /// <summary>
        /// Returns the comma-separated IDs of hidden (YCBZ='Y') settlement columns for the
        /// classification. If any of bXJY, bSJY or bHJY is set, it takes columns whose JSLX is X, S
        /// or H for each flag that is set. With all three false, it takes only JSLX 'Q' columns.
        /// Returns an empty string when none qualify.
        /// </summary>
        public static string GetHidJSLMList(string sBJFLID, bool bXJY, bool bSJY, bool bHJY)
        {
            string shidJSLMs = "";
            List<ClassificationCalcItem> lBJFLJSLMXXList = GetSettlementItems(sBJFLID);
            foreach (ClassificationCalcItem mXLXSBJFLJSLM in lBJFLJSLMXXList)
            {
                // Prefixing the list with a comma lets each ID be found at its start: with
                // shidJSLMs 'A1,B2,' the search text is ',A1,B2,', so a repeated B2 is skipped.
                if (("," + shidJSLMs).Contains("," + mXLXSBJFLJSLM.XLXSBJFLJSLM_LMID)) continue;///对于隐藏策略列可能重复的处理
                if (mXLXSBJFLJSLM.XLXSBJFLJSLM_YCBZ == "Y")
                {
                    if (bXJY || bSJY || bHJY)
                    {
                        if (bXJY && mXLXSBJFLJSLM.XLXSBJFLJSLM_JSLX == "X")
                        {
                            shidJSLMs = shidJSLMs + mXLXSBJFLJSLM.XLXSBJFLJSLM_LMID + ",";
                        }
                        if (bSJY && mXLXSBJFLJSLM.XLXSBJFLJSLM_JSLX == "S")
                        {
                            shidJSLMs = shidJSLMs + mXLXSBJFLJSLM.XLXSBJFLJSLM_LMID + ",";
                        }
                        if (bHJY && mXLXSBJFLJSLM.XLXSBJFLJSLM_JSLX == "H")
                        {
                            shidJSLMs = shidJSLMs + mXLXSBJFLJSLM.XLXSBJFLJSLM_LMID + ",";
                        }
                    }
                    else
                    {
                        if (mXLXSBJFLJSLM.XLXSBJFLJSLM_JSLX == "Q")
                        {
                            shidJSLMs = shidJSLMs + mXLXSBJFLJSLM.XLXSBJFLJSLM_LMID + ",";
                        }
                    }
                }
            }
            shidJSLMs = shidJSLMs.TrimEnd(',');
            return shidJSLMs;
        }
        /// <summary>
        /// Returns tax-inclusive prices (XLXSCLHQ_HSJG), keyed by material ID, for the materials
        /// configured on the classification's product catalog as of date sBJRQ. The dictionary is
        /// empty unless a catalog row exists, XLXSBJFL_SDJGBCLHQFW is 'Y' and its ID list is
        /// non-blank.
        /// </summary>
        public static Dictionary<string, double> GetCategoryMaterialPrices(string sBJFLID, string sBJRQ)///获取报价线的产品目录的设计 部件的材料行情
        {        
            Dictionary<string, double> dictionaryList = new Dictionary<string, double>();
           
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            //判断产品目录启用
            SQL.Clear();
            SQL.Add("select XLXSJGBPZ_BJCLIDS");
            SQL.Add(" from XLXSJGBPZ");
            // Although this is a left join, the where clause on XLXSBJFL columns drops configs
            // that have no matching classification; only the first row returned is read.
            SQL.Add(" left join XLXSBJFL on XLXSBJFL_CPMLID=XLXSJGBPZ_CPMLID");
            SQL.Add(" where XLXSBJFL_BJFLID=:pBJFLID");
            SQL.Add("   and isnull(XLXSBJFL_SDJGBCLHQFW,' ')='Y'");
            SQL.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            DataSet BJFLData = dberp.OpenDataSet(SQL);
            if (BJFLData.Tables[0].Rows.Count > 0)
            {
                string sBJCLIDS = BJFLData.Tables[0].Rows[0]["XLXSJGBPZ_BJCLIDS"].ToString().Trim();
                if (!sBJCLIDS.Equals(""))
                {                   
                    SQL.Clear();
                    SQL.Add("select XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG");
                    SQL.Add(" from XLXSCLHQ,");
                    SQL.Add(" (select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS) as maxYXQS");
                    SQL.Add("  from XLXSCLHQ");
                    SQL.Add("  where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    SQL.Add("    and XLXSCLHQ_YXQS<=:pRQ and (XLXSCLHQ_YXQZ is null or XLXSCLHQ_YXQZ>=:pRQ)");
                    SQL.Add("  group by XLXSCLHQ_BJCLID");
                    SQL.Add(" ) a");
                    SQL.Add(" where XLXSCLHQ_JGBID='ZZZZZZZZ' and XLXSCLHQ_BJCLID=BJCLID and XLXSCLHQ_YXQS=maxYXQS");
                    // The ID filter is built by CMISproDataBase.GetWhereEqual from the stored
                    // XLXSJGBPZ_BJCLIDS text and appended as SQL text.
                    SQL.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSCLHQ_BJCLID", sBJCLIDS));
                    SQL.Add(" order by XLXSCLHQ_BJCLID");
                    SQL.ParamByName("pRQ").Value = sBJRQ;
                    DataSet CLHQData = dberp.OpenDataSet(SQL);
                    for (int i = 0; i < CLHQData.Tables[0].Rows.Count; i++)
                    {                       
                        // Dictionary.Add throws if two selected rows share a material ID, for
                        // example two price rows with the same latest start date.
                        dictionaryList.Add(CLHQData.Tables[0].Rows[i]["XLXSCLHQ_BJCLID"].ToString().Trim(), CMISproConvert.StrToFloat(CLHQData.Tables[0].Rows[i]["XLXSCLHQ_HSJG"].ToString().Trim()));                       
                    }
                }
            }
            return dictionaryList;
        }
        /// <summary>
        /// Returns the trimmed XLXSJGBPZ_BJCLIDS of the first catalog config for the
        /// classification, or an empty string when there is none. It skips the SDJGBCLHQFW check
        /// that GetCategoryMaterialPrices applies.
        /// </summary>
        public static string GetCategoryMaterialIds(string sBJFLID)///获取报价线的产品目录的设计 部件
        {
            string sBJCLIDS = "";
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            //判断产品目录启用
            SQL.Clear();
            SQL.Add("select XLXSJGBPZ_BJCLIDS");
            SQL.Add(" from XLXSJGBPZ");
            SQL.Add(" left join XLXSBJFL on XLXSBJFL_CPMLID=XLXSJGBPZ_CPMLID");
            SQL.Add(" where XLXSBJFL_BJFLID=:pBJFLID");
            SQL.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            DataSet BJFLData = dberp.OpenDataSet(SQL);
            if (BJFLData.Tables[0].Rows.Count > 0)
            {
                sBJCLIDS = BJFLData.Tables[0].Rows[0]["XLXSJGBPZ_BJCLIDS"].ToString().Trim();
            }
            return sBJCLIDS;
        }
        /// <summary>
        /// Covers the whole quote by passing an empty item list and 0 as the minimum item number.
        /// </summary>
        public static void UpdateSpecifiedPrices(string sBJDID, string sBJFLID,string sBJU002)
        {
            UpdateSpecifiedPrices(sBJDID, sBJFLID,sBJU002, "", 0);
        }

        /// <summary>
        /// Opens DBERP and a fresh SqlBuilder for the caller; no transaction is begun here.
        /// </summary>
        public static void UpdateSpecifiedPrices(string sBJDID, string sBJFLID, string sBJU002,string sBJDXHList, int minBJDXH)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            UpdateSpecifiedPrices(dberp, SQL, sBJDID, sBJFLID, sBJU002, sBJDXHList, minBJDXH);
        }
        /// <summary>
        /// Leaves bYBJ, bWBJ, bWG and bFWG false and sTLcpList empty.
        /// </summary>
        public static void UpdateSpecifiedPrices(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sBJFLID, string sBJU002,string sBJDXHList, int minBJDXH)
        {
            UpdateSpecifiedPrices(dberp, SQL, sBJDID, sBJFLID, sBJU002, sBJDXHList, minBJDXH,false,false,false,false,"");
        }
        /// <summary>
        /// Hands every argument to the full UpdateZDXJGS overload and adds DateTime.MinValue as its
        /// last argument; callers that need another date must call that overload directly.
        /// </summary>
        public static void UpdateSpecifiedPrices(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sBJFLID, string sBJU002,string sBJDXHList, int minBJDXH,bool bYBJ,bool bWBJ,bool bWG,bool bFWG,string sTLcpList)
        {
            UpdateZDXJGS(dberp, SQL, sBJDID, sBJFLID, sBJU002, sBJDXHList, minBJDXH, bYBJ, bWBJ, bWG, bFWG, sTLcpList, DateTime.MinValue);
        }

        #region 最低限价公式
        /// <summary>更新最低限价公式：自开DBERP，全部明细</summary>
        public static void UpdateZDXJGS(string sBJDID, string sBJFLID, string sBJU002)
        {
            // Goes through the UpdateSpecifiedPrices chain, so it ends in the same full
            // UpdateZDXJGS call with default flags and DateTime.MinValue.
            UpdateSpecifiedPrices(sBJDID, sBJFLID, sBJU002);
        }

        /// <summary>更新最低限价公式：自开DBERP，sBJDXHList/minBJDXH 限定明细</summary>
        public static void UpdateZDXJGS(string sBJDID, string sBJFLID, string sBJU002, string sBJDXHList, int minBJDXH)
        {
            // Same chain, but it keeps the caller's item list and minimum item number.
            UpdateSpecifiedPrices(sBJDID, sBJFLID, sBJU002, sBJDXHList, minBJDXH);
        }

        /// <summary>更新最低限价公式：在调用方的数据库与事务中</summary>
        public static void UpdateZDXJGS(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sBJFLID, string sBJU002, string sBJDXHList, int minBJDXH)
        {
            // Passes the caller's dberp and SQL through unchanged.
            UpdateSpecifiedPrices(dberp, SQL, sBJDID, sBJFLID, sBJU002, sBJDXHList, minBJDXH);
        }
        #endregion
    }
}
