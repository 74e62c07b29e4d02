/*
 * Builds and runs parameterized SQL that fills quote-level item prices from price-list rows,
 * either for the quote itself or for a per-user version of it. InsertMaterialPricesWithCost opens
 * a transaction and rebuilds the quote's rows for items flagged BJHQ='1', with the two passed
 * prices fTJ and fLJ overriding the stored ones. It then calls InsertQuoteItemPrices on the same
 * database handle and SqlBuilder, so the merge into XLXSBJDWLHQ reads the rows just written and
 * commits or rolls back with them. Both merge methods ask HasOrgGoodsPrice which price-list rows
 * to read.
 */
using System;
using System.Data;
using System.Web;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Service;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL.Form;
using BraraRia.N_WORKFLOW.Service;
using BraraRia.N_PUBLIC;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        /// <summary>
        /// Upserts one XLXSBJDWLHQ row per material (WLID) linked to an item with BJHQ='2' and a
        /// non-blank JGYBJCLID, keyed by (sBJDID, WLID). The caller owns the transaction on dberp.
        /// SQL is cleared first, so whatever the caller built in it is discarded.
        /// </summary>
        public static void InsertQuoteItemPrices(TDatabase dberp,SqlBuilder SQL,string sBJDID, string sJGBID,string sBJRQ,string sWHR,string sWHRID)
        {
            SQL.Clear();
            SQL.Add("merge into XLXSBJDWLHQ ");
            SQL.Add("using ");
            SQL.Add("( ");
            SQL.Add("select :pBJDID as BJDID,XLXSBJCLWL_WLID as WLID, ");
            SQL.Add("case when XLXSBJDCLHQ_BJCLID is null then isnull(XLXSWLHQ_WSJG,0) else isnull(XLXSBJDCLHQ_WSJG*XLXSWLHQ_JGBL1,0)+isnull(XLXSWLHQ_WSJGF,0) end as WSJG, ");
            SQL.Add("case when XLXSBJDCLHQ_BJCLID is null then isnull(XLXSWLHQ_HSJG,0) else isnull(XLXSBJDCLHQ_HSJG*XLXSWLHQ_JGBL1,0)+isnull(XLXSWLHQ_HSJGF,0) end as HSJG, ");
            SQL.Add("isnull(XLXSWLHQ_WSJGF,0) as WSJGF,isnull(XLXSWLHQ_HSJGF,0) as HSJGF, ");
            // JGYBJCLID1 falls back to a single space, not null, when the material has no price
            // row.
            SQL.Add("isnull(XLXSBJDCLHQ_WSJG,0) as WSJG1,isnull(XLXSBJDCLHQ_HSJG,0) as HSJG1,isnull(XLXSWLHQ_JGBL1,0) as JGBL1,isnull(XLXSWLHQ_JGYBJCLID1,' ') as JGYBJCLID1 ");
            SQL.Add("from XLXSBJCLWL ");
            SQL.Add("left join ");
            SQL.Add(" (select XLXSWLHQ_WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG,XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF,");
            SQL.Add("         XLXSWLHQ_JGYBJCLID1,XLXSWLHQ_WSJG1,XLXSWLHQ_HSJG1,XLXSWLHQ_JGBL1 ");
            // Picks which XLXSWLHQ rows feed the join. With an organisation price list, only rows
            // of sJGBID are read. Otherwise rows with a blank JGBID are read.
            if (XLBJDUtils.HasOrgGoodsPrice(sJGBID))
            {
                SQL.Add("  from XLXSWLHQ");
                SQL.Add("  where XLXSWLHQ_JGBID= :pJGBID ");
                // Bound only in this branch, because only this text contains :pJGBID.
                SQL.ParamByName("pJGBID").Value = sJGBID;  
            }
            else
            {
                SQL.Add("   from XLXSWLHQ,");
                SQL.Add("   (");
                // For each WLID this takes the latest start date among rows whose validity window
                // covers sBJRQ. An open end (YXQZ null) counts as still valid. The outer filter
                // then keeps the row or rows having that start date.
                SQL.Add("    select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS) as maxYXQS");
                SQL.Add("     from XLXSWLHQ");
                SQL.Add("    where XLXSWLHQ_JGBID=' '");
                SQL.Add("      and XLXSWLHQ_YXQS<=:pBJRQ and(XLXSWLHQ_YXQZ>=:pBJRQ or XLXSWLHQ_YXQZ is null)");  //查当前日期有效区内的
                SQL.Add("     group by XLXSWLHQ_WLID");
                SQL.Add("   ) a ");
                SQL.Add("  where XLXSWLHQ_JGBID=' ' ");
                SQL.Add("  and XLXSWLHQ_WLID=WLID ");
                SQL.Add("  and XLXSWLHQ_YXQS=maxYXQS ");
            }
            SQL.Add(" ) c on XLXSWLHQ_WLID=XLXSBJCLWL_WLID ");
            SQL.Add("left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID ");
            // Joined on XLXSBJCL_JGYBJCLID, not on the material's own item id, so the quote price
            // comes from the linked item.
            SQL.Add("left join XLXSBJDCLHQ on XLXSBJDCLHQ_BJDID=:pBJDID and XLXSBJDCLHQ_BJCLID=XLXSBJCL_JGYBJCLID ");
            SQL.Add("where XLXSBJCL_BJHQ = '2' and isnull(XLXSBJCL_JGYBJCLID,' ') <> ' ' ");
            SQL.Add(") B on (XLXSBJDWLHQ_BJDID=B.BJDID and XLXSBJDWLHQ_WLID=B.WLID) ");
            SQL.Add("when matched then ");
            // For an existing row the stored fee replaces the source fee. Example: source WSJG 105
            // with WSJGF 5 and stored WSJGF 8 gives 108. The fee columns themselves are not
            // updated.
            SQL.Add("update set XLXSBJDWLHQ_WSJG=B.WSJG-B.WSJGF+XLXSBJDWLHQ_WSJGF,XLXSBJDWLHQ_HSJG=B.HSJG-B.HSJGF+XLXSBJDWLHQ_HSJGF, ");
            SQL.Add("           XLXSBJDWLHQ_WSJG1=B.WSJG1,XLXSBJDWLHQ_HSJG1=B.HSJG1,XLXSBJDWLHQ_JGBL1=B.JGBL1,");
            SQL.Add("           XLXSBJDWLHQ_WHR=:pWHR,XLXSBJDWLHQ_WHRID=:pWHRID,XLXSBJDWLHQ_WHSJ=:pWHSJ,XLXSBJDWLHQ_JGYBJCLID1=B.JGYBJCLID1 ");
            // New rows take the source fees, so the WSJG/HSJG written equal B's values unchanged.
            SQL.Add("when not matched then ");
            SQL.Add("insert (XLXSBJDWLHQ_BJDID,XLXSBJDWLHQ_WLID,XLXSBJDWLHQ_WSJG,XLXSBJDWLHQ_HSJG,XLXSBJDWLHQ_WSJGF,XLXSBJDWLHQ_HSJGF,");
            SQL.Add("XLXSBJDWLHQ_JGYBJCLID1,XLXSBJDWLHQ_WSJG1,XLXSBJDWLHQ_HSJG1,XLXSBJDWLHQ_JGBL1,");
            SQL.Add("XLXSBJDWLHQ_WHR,XLXSBJDWLHQ_WHRID,XLXSBJDWLHQ_WHSJ) ");
            SQL.Add("values (B.BJDID,B.WLID,B.WSJG,B.HSJG,B.WSJGF,B.HSJGF,");
            SQL.Add("B.JGYBJCLID1,B.WSJG1,B.HSJG1,B.JGBL1,");
            SQL.Add(":pWHR,:pWHRID,:pWHSJ) ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pBJRQ").Value = sBJRQ;
            SQL.ParamByName("pWHR").Value = sWHR;
            SQL.ParamByName("pWHRID").Value = sWHRID;
            // The maintenance time is the client's DateTime.Now, not the database server time.
            SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
            dberp.ExecSQL(SQL);
        }

        /// <summary>
        /// Same merge as InsertQuoteItemPrices, but into the V_ tables. Quote prices are read only
        /// from version sCLVID, and rows are matched and written under version sWLVID. Both are
        /// scoped to tSession.RYID, so each user's versions stay separate.
        /// </summary>
        public static void InsertVersionedQuoteItemPrices(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sCLVID, string sWLVID, CMISproSession tSession,
            string sJGBID, string sBJRQ, string sWHR, string sWHRID)
        {
            SQL.Clear();
            SQL.Add("merge into V_XLXSBJDWLHQ ");
            SQL.Add("using ");
            SQL.Add("( ");
            SQL.Add("select :pBJDID as BJDID,XLXSBJCLWL_WLID as WLID, ");
            SQL.Add("case when V_XLXSBJDCLHQ_BJCLID is null then isnull(XLXSWLHQ_WSJG,0) else isnull(V_XLXSBJDCLHQ_WSJG*XLXSWLHQ_JGBL1,0)+isnull(XLXSWLHQ_WSJGF,0) end as WSJG, ");
            SQL.Add("case when V_XLXSBJDCLHQ_BJCLID is null then isnull(XLXSWLHQ_HSJG,0) else isnull(V_XLXSBJDCLHQ_HSJG*XLXSWLHQ_JGBL1,0)+isnull(XLXSWLHQ_HSJGF,0) end as HSJG, ");
            SQL.Add("isnull(XLXSWLHQ_WSJGF,0) as WSJGF,isnull(XLXSWLHQ_HSJGF,0) as HSJGF, ");
            SQL.Add("isnull(V_XLXSBJDCLHQ_WSJG,0) as WSJG1,isnull(V_XLXSBJDCLHQ_HSJG,0) as HSJG1,isnull(XLXSWLHQ_JGBL1,0) as JGBL1,isnull(XLXSWLHQ_JGYBJCLID1,' ') as JGYBJCLID1 ");
            SQL.Add("from XLXSBJCLWL ");
            SQL.Add("left join ");
            SQL.Add(" (select XLXSWLHQ_WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG,XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF,");
            SQL.Add("         XLXSWLHQ_JGYBJCLID1,XLXSWLHQ_WSJG1,XLXSWLHQ_HSJG1,XLXSWLHQ_JGBL1 ");
            // Same price-row choice as in the unversioned method, and the same pJGBID binding
            // rule.
            if (XLBJDUtils.HasOrgGoodsPrice(sJGBID))
            {
                SQL.Add("  from XLXSWLHQ");
                SQL.Add("  where XLXSWLHQ_JGBID= :pJGBID ");
                SQL.ParamByName("pJGBID").Value = sJGBID;
            }
            else
            {
                SQL.Add("   from XLXSWLHQ,");
                SQL.Add("   (");
                SQL.Add("    select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS) as maxYXQS");
                SQL.Add("     from XLXSWLHQ");
                SQL.Add("    where XLXSWLHQ_JGBID=' '");
                SQL.Add("      and XLXSWLHQ_YXQS<=:pBJRQ and(XLXSWLHQ_YXQZ>=:pBJRQ or XLXSWLHQ_YXQZ is null)");  //查当前日期有效区内的
                SQL.Add("     group by XLXSWLHQ_WLID");
                SQL.Add("   ) a ");
                SQL.Add("  where XLXSWLHQ_JGBID=' ' ");
                SQL.Add("  and XLXSWLHQ_WLID=WLID ");
                SQL.Add("  and XLXSWLHQ_YXQS=maxYXQS ");
            }
            SQL.Add(" ) c on XLXSWLHQ_WLID=XLXSBJCLWL_WLID ");
            SQL.Add("left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID ");
            // Only the quote prices of version sCLVID saved by the current user are used. Without
            // a match, the material's own price applies as in the case expression above.
            SQL.Add("left join V_XLXSBJDCLHQ on V_XLXSBJDCLHQ_BJDID=:pBJDID and V_XLXSBJDCLHQ_ID=:pCLVID " +
                                            " and V_XLXSBJDCLHQ_TZRYID=:pRYID" +
                                            " and V_XLXSBJDCLHQ_BJCLID=XLXSBJCL_JGYBJCLID ");
            SQL.Add("where XLXSBJCL_BJHQ = '2' and isnull(XLXSBJCL_JGYBJCLID,' ') <> ' ' ");
            // The match key adds version id and user, so the same material in another version or
            // for another user gets its own row.
            SQL.Add(") B on (V_XLXSBJDWLHQ_BJDID=B.BJDID and V_XLXSBJDWLHQ_WLID=B.WLID and V_XLXSBJDWLHQ_ID=:pWLVID " +
                                             " and V_XLXSBJDWLHQ_TZRYID=:pRYID) ");
            SQL.Add("when matched then ");
            SQL.Add("update set V_XLXSBJDWLHQ_WSJG=B.WSJG-B.WSJGF+V_XLXSBJDWLHQ_WSJGF,V_XLXSBJDWLHQ_HSJG=B.HSJG-B.HSJGF+V_XLXSBJDWLHQ_HSJGF, ");
            SQL.Add("           V_XLXSBJDWLHQ_WSJG1=B.WSJG1,V_XLXSBJDWLHQ_HSJG1=B.HSJG1,V_XLXSBJDWLHQ_JGBL1=B.JGBL1,");
            SQL.Add("           V_XLXSBJDWLHQ_WHR=:pWHR,V_XLXSBJDWLHQ_WHRID=:pWHRID,V_XLXSBJDWLHQ_WHSJ=:pWHSJ,V_XLXSBJDWLHQ_JGYBJCLID1=B.JGYBJCLID1 ");
            SQL.Add("when not matched then ");
            SQL.Add("insert (V_XLXSBJDWLHQ_BJDID,V_XLXSBJDWLHQ_WLID,V_XLXSBJDWLHQ_WSJG,V_XLXSBJDWLHQ_HSJG,V_XLXSBJDWLHQ_WSJGF,V_XLXSBJDWLHQ_HSJGF,");
            SQL.Add("V_XLXSBJDWLHQ_JGYBJCLID1,V_XLXSBJDWLHQ_WSJG1,V_XLXSBJDWLHQ_HSJG1,V_XLXSBJDWLHQ_JGBL1,");
            // Inserted rows also record the version id, the user's RYID, UserId and UserName, and
            // a timestamp. On update only the maintenance fields change.
            SQL.Add("V_XLXSBJDWLHQ_ID,V_XLXSBJDWLHQ_TZRYID,V_XLXSBJDWLHQ_TZRYGH,V_XLXSBJDWLHQ_TZRYMC,V_XLXSBJDWLHQ_TIMESTAMP,V_XLXSBJDWLHQ_WHR,V_XLXSBJDWLHQ_WHRID,V_XLXSBJDWLHQ_WHSJ) ");
            SQL.Add("values (B.BJDID,B.WLID,B.WSJG,B.HSJG,B.WSJGF,B.HSJGF,");
            SQL.Add("B.JGYBJCLID1,B.WSJG1,B.HSJG1,B.JGBL1,");
            SQL.Add(":pWLVID,:pRYID,:pRYGH,:pRYMC,:pTIMESTAMP,:pWHR,:pWHRID,:pWHSJ) ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pWLVID").Value = sWLVID;
            SQL.ParamByName("pCLVID").Value = sCLVID;
            // :pRYID appears in both the join and the match condition, and this one binding serves
            // both.
            SQL.ParamByName("pRYID").Value = tSession.RYID;
            SQL.ParamByName("pRYGH").Value = tSession.UserId;
            SQL.ParamByName("pRYMC").Value = tSession.UserName;
            // The version timestamp comes from MISproUtils.GetServerTime, while WHSJ below uses
            // local DateTime.Now.
            SQL.ParamByName("pTIMESTAMP").Value = MISproUtils.GetServerTime();
            SQL.ParamByName("pBJRQ").Value = sBJRQ;
            SQL.ParamByName("pWHR").Value = sWHR;
            SQL.ParamByName("pWHRID").Value = sWHRID;
            SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
            dberp.ExecSQL(SQL);
        }

        //判断供应商是否有维护的物料行情
        public static bool HasOrgGoodsPrice(string sJGBID)
        {                   
            // Returns true only when an XLXSJGB row exists for the trimmed id,
            // MaterialMarketPriceList.NeedBasePriceAllocation() is true, and that row's JJLY
            // trimmed equals "A". A null sJGBID throws at Trim. An unknown id returns false, which
            // sends callers to the blank-JGBID, date-based rows.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("select XLXSJGB_JJLY from XLXSJGB where XLXSJGB_JGBID = :pJGBID ");
            SQL.ParamByName("pJGBID").Value = sJGBID.Trim();
            DataSet ds = dberp.OpenDataSet(SQL);

            // With no row for the id, the NeedBasePriceAllocation check is skipped and false is
            // returned.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Only the first returned row is checked.
                if (MaterialMarketPriceList.NeedBasePriceAllocation() && ds.Tables[0].Rows[0]["XLXSJGB_JJLY"].ToString().Trim().Equals("A"))
                    return true;
            }
            
            return false;
        }



        /// <summary>
        /// Replaces the quote's XLXSBJDCLHQ rows for BJHQ='1' items, then refreshes the dependent
        /// material prices, all in one transaction. fTJ and fLJ are prices given for the items
        /// sTBJCLID and sLBJCLID. bHSBZ says whether those prices include tax.
        /// </summary>
        public static void InsertMaterialPricesWithCost(string sBJDID, string sBJRQ, bool bHSBZ,
                                           string sTBJCLID, string sLBJCLID, double fTJ, double fLJ,
                                           string sWHR, string sWHRID, string sJGBID)
        {
            // Added verbatim as the second argument of each RoundFix call below.
            string permission = BJCLPriceDecimal.ToString().Trim();
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            // Everything up to CommitTrans shares one transaction. A failure in the delete, the
            // insert or the material merge undoes all three.
            try
            {
                dberp.BeginTrans();
                //1、删除原明细表中手工维护的报价数据
                SQL.Clear();
                // Only rows whose item has BJHQ='1' are removed. These are the rows the insert
                // below recreates; other items' quote prices stay.
                SQL.Add("delete from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID=:pBJDID");
                SQL.Add(" and XLXSBJDCLHQ_BJCLID in (select XLXSBJCL_BJCLID from XLXSBJCL where XLXSBJCL_BJHQ='1')");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);

                //2、向明细表插入采购物料行情数据
                SQL.Clear();
                // The select column order must match this column list. CLJG goes into WSJG, HSJG
                // into HSJG, and JGYBJCLID into JGYBJCLID1.
                SQL.Add("insert into XLXSBJDCLHQ(XLXSBJDCLHQ_BJDID,XLXSBJDCLHQ_BJCLID,XLXSBJDCLHQ_WSJG,XLXSBJDCLHQ_HSJG,XLXSBJDCLHQ_WSJGF,XLXSBJDCLHQ_HSJGF,");
                SQL.Add(" XLXSBJDCLHQ_JGYBJCLID1,XLXSBJDCLHQ_WSJG1,XLXSBJDCLHQ_HSJG1,XLXSBJDCLHQ_JGBL1,");
                SQL.Add("                        XLXSBJDCLHQ_WHR,XLXSBJDCLHQ_WHRID,XLXSBJDCLHQ_WHSJ)");
                // Tax-inclusive mode: the hand price is the taxed price and the untaxed price is
                // derived. Example: 113 with ZZSL 13 gives 113/1.13 = 100.
                if (bHSBZ)
                {
                    //含税单价=isnull(限量采购价格,限时采购价格)；
                    //未含税单价=isnull(限量采购价格,限时采购价格)/(1+税率)
                    SQL.Add("        select :pBJDID, BJCLID,");
                    // Cases are tried in order. An item that is itself sTBJCLID or sLBJCLID takes
                    // the hand price even if it also links to the other. If both ids are equal,
                    // fTJ wins. A blank or null item id never matches, even when the passed id is
                    // a single space.
                    SQL.Add(string.Format("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then {0}/(1+ZZSL/100.0)",fTJ));
                    SQL.Add(string.Format("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then {0}/(1+ZZSL/100.0)",fLJ));
                    // An item linked to a hand-priced item gets that price times its JGBL1 plus
                    // its fee. Example: 113 * 2 / 1.13 + 5 = 205 untaxed.
                    SQL.Add(string.Format("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pTBJCLID then {0}*XLXSCLHQ_JGBL1/(1+ZZSL/100.0)+XLXSCLHQ_WSJGF",fTJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pLBJCLID then {0}*XLXSCLHQ_JGBL1/(1+ZZSL/100.0)+XLXSCLHQ_WSJGF", fLJ));
                    SQL.Add("                   else XLXSCLHQ_WSCGJG end," + permission + ") as CLJG,");

                    // The taxed price uses the hand price unchanged for a direct match, or factor
                    // plus HSJGF for a linked item. Items with no match keep the stored HSCGJG.
                    SQL.Add(string.Format("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then {0}",fTJ));
                    SQL.Add(string.Format("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then {0}",fLJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pTBJCLID then {0}*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF",fTJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pLBJCLID then {0}*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF", fLJ));
                    SQL.Add("                   else XLXSCLHQ_HSCGJG end," + permission + ") as HSJG, ");

                    SQL.Add("          XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,JGYBJCLID, ");
                    // WSJG1/HSJG1 hold the base hand price, untaxed and taxed, only for linked
                    // items. All other rows copy the stored WSJG1/HSJG1.
                    SQL.Add(string.Format(" case when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pTBJCLID then {0}/(1+ZZSL/100.0)   ",fTJ));
                    SQL.Add(string.Format("      when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pLBJCLID then {0}/(1+ZZSL/100.0) else XLXSCLHQ_WSJG1 end as WSJG1,   ", fLJ));
                    SQL.Add(string.Format(" case when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pTBJCLID then {0}   ",fTJ));
                    SQL.Add(string.Format("      when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pLBJCLID then {0} else XLXSCLHQ_HSJG1 end as HSJG1,   ", fLJ));
                    SQL.Add("          XLXSCLHQ_JGBL1,:pWHR,:pWHRID,:pWHSJ");
                    SQL.Add("         from XLXSCLHQ,");
                    SQL.Add("              (");
                    SQL.Add("               select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_JGYBJCLID1 as JGYBJCLID,XLXSBJCL_ZZSL as ZZSL,");
                    SQL.Add("                      max(XLXSCLHQ_YXQS) as maxYXQS");
                    SQL.Add("                 from XLXSCLHQ");
                    SQL.Add("                 left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID");
                    // Only rows of the price table 'ZZZZZZZZ' for BJHQ='1' items, valid on sBJRQ,
                    // are read. For each item, link and tax rate, the latest start date is kept.
                    SQL.Add("                where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    SQL.Add("                  and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                    SQL.Add("                  and XLXSBJCL_BJHQ='1'");
                    // ZZSL is grouped on here, so the tax-rate column of XLXSBJCL is available to
                    // the outer case expressions.
                    SQL.Add("                group by XLXSCLHQ_BJCLID,XLXSCLHQ_JGYBJCLID1,XLXSBJCL_ZZSL");
                    SQL.Add("               ) a");
                    SQL.Add("         where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    SQL.Add("           and XLXSCLHQ_BJCLID=BJCLID");
                    SQL.Add("           and XLXSCLHQ_YXQS=maxYXQS");
                }
                else //不含税标志
                {
                    //未含税单价=isnull(限量采购价格,限时采购价格)；
                    //含税单价=isnull(限量采购价格,限时采购价格)*(1+税率);
                    SQL.Add("        select :pBJDID, BJCLID,");

                    // Untaxed mode mirrors the taxed branch, but the hand price goes into CLJG as
                    // is, plus the JGBL1 factor and WSJGF fee for linked items.
                    SQL.Add(string.Format("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then {0}",fTJ));
                    SQL.Add(string.Format("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then {0}",fLJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pTBJCLID then {0}*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF",fTJ ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pLBJCLID then {0}*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF", fLJ));
                    SQL.Add("                   else XLXSCLHQ_WSCGJG end," + permission + ") as CLJG, ");

                    // In untaxed mode the hand prices are taken as tax-exclusive and tax is added.
                    // Example: 100 at 13 percent gives 113. WSJG1 and HSJG1 below likewise take the
                    // hand price as tax-exclusive.
                    SQL.Add(string.Format("RoundFix(case when isnull(BJCLID,' ')<>' ' and BJCLID=:pTBJCLID then {0}*(1+ZZSL/100.0)",fTJ));
                    SQL.Add(string.Format("     when isnull(BJCLID,' ')<>' ' and BJCLID=:pLBJCLID then {0}*(1+ZZSL/100.0)",fLJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pTBJCLID then {0}*XLXSCLHQ_JGBL1*(1+ZZSL/100.0)+XLXSCLHQ_HSJGF",fTJ));
                    SQL.Add(string.Format("     when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pLBJCLID then {0}*XLXSCLHQ_JGBL1*(1+ZZSL/100.0)+XLXSCLHQ_HSJGF", fLJ));
                    SQL.Add("                   else XLXSCLHQ_HSCGJG end," + permission + ") as HSJG, ");

                    SQL.Add("          XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,JGYBJCLID, ");
                    // WSJG1 stores the untaxed hand price unchanged for linked items.
                    SQL.Add(string.Format(" case when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pTBJCLID then {0}   ", fTJ));
                    SQL.Add(string.Format("      when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pLBJCLID then {0} else XLXSCLHQ_WSJG1 end as WSJG1,   ", fLJ));
                    SQL.Add(string.Format(" case when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pTBJCLID then {0}*(1+ZZSL/100.0)   ", fTJ));
                    SQL.Add(string.Format("      when isnull(JGYBJCLID,' ')<>' ' and JGYBJCLID=:pLBJCLID then {0}*(1+ZZSL/100.0) else XLXSCLHQ_HSJG1 end as HSJG1,   ", fLJ));
                    SQL.Add("          XLXSCLHQ_JGBL1,:pWHR,:pWHRID,:pWHSJ");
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
                // Both hand-priced ids are bound for either branch, since each branch references
                // :pTBJCLID and :pLBJCLID.
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pTBJCLID").Value = sTBJCLID;
                SQL.ParamByName("pLBJCLID").Value = sLBJCLID;
                SQL.ParamByName("pBJRQ").Value = sBJRQ;
                SQL.ParamByName("pWHR").Value = sWHR;
                SQL.ParamByName("pWHRID").Value = sWHRID;
                SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                dberp.ExecSQL(SQL);

                //3、把采购行情推送到物料行情中
                InsertQuoteItemPrices(dberp,SQL,sBJDID,sJGBID,sBJRQ, sWHR, sWHRID);

                // Commit comes after the material merge, so the XLXSBJDWLHQ rows computed from the
                // new XLXSBJDCLHQ rows are saved together with them.
                dberp.CommitTrans();
            }
            catch (Exception ex)
            {
                // The transaction is rolled back before rethrowing, and the new exception carries
                // only the original message.
                dberp.RollbackTrans();
                throw new Exception(ex.Message);
            }
        }
    }
}
