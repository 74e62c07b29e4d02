/*
 * Keeps a per-user working copy of material quotes for one price table in V_XLXSCLHQ and moves
 * rows between it and XLXSCLHQ. InsertVHQB clears the session user's working rows for the price
 * table, takes a new ID and stores it in MarketQuoteIdField, then copies the saved XLXSCLHQ rows
 * under that ID. InsertHQB copies one working set back and deletes it. btnUpdCLHQ_Click refreshes
 * the set named by MarketQuoteIdField from the latest 'ZZZZZZZZ' quotes valid today and may then
 * merge XLXSWLHQ through InsertWLPriceFromMaterialPrice. btnSZHQ_Click gathers the selected grid
 * row's values and opens a dialog page with them, and ReCalcWSJG rewrites four columns of
 * XLXSJGBMX from their HS counterparts under one rule combination.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using System.Web.UI.WebControls.WebParts;
using BraraRia;
using BraraRia.N_MISPRO.WebBase;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.BaseInfo;
using BraraRia.N_MODEL;
using System.Data.SqlClient;

namespace BraraRia.CableSalesQuote
{
    public partial class MaterialMarketPriceList : OperationBase
    {
        /// <summary>
        /// Returns without touching the database unless the price record for sJGBID and sMXBH has
        /// AdjustRule "1", ReferenceSource "A", QuoteSource "J" and UnsetPriceSource "2". Otherwise
        /// it sets XLXSJGBMX_WSJJ, _WSJJM, _WSBJ and _WSBJM from the matching HS columns times (1 -
        /// pZZSL/100). Example: HSJJ 113 with pZZSL 13 gives 113 * 0.87 = 98.31 before rounding.
        /// </summary>
        public static void ReCalcWSJG(TDatabase dberp, SqlBuilder SQL,string sJGBID,string sMXBH,int iXSWS,double maxXH)
        {
            PriceTableRecord jg = XLBJDUtils.GetPriceRecord(sJGBID, sMXBH);

            if (!(jg.AdjustRule== "1" && jg.ReferenceSource == "A" && jg.QuoteSource == "J" && jg.UnsetPriceSource =="2"))
            {
                return;
            }

            SQL.Clear();
            // iXSWS is formatted into the text as the rounding digits for WSJJ and WSBJ, while
            // both M columns round to 6 digits. Only rows with XLXSJGBMX_XH strictly greater than
            // maxXH change, so rows at or below maxXH keep their values.
            SQL.Add(string.Format(@"update XLXSJGBMX set XLXSJGBMX_WSJJ = roundfix(XLXSJGBMX_HSJJ*(1-:pZZSL/100),{0}),
                                            XLXSJGBMX_WSJJM = roundfix(XLXSJGBMX_HSJJM*(1- :pZZSL/100),6),
                                            XLXSJGBMX_WSBJ = roundfix(XLXSJGBMX_HSBJ*(1- :pZZSL/100),{0}),
                                            XLXSJGBMX_WSBJM = roundfix(XLXSJGBMX_HSBJM*(1- :pZZSL/100),6)
                            where XLXSJGBMX_JGBID = :pJGBID and XLXSJGBMX_XH > :pMaxXH ", iXSWS));

            // pZZSL is read from jg.MakeQuantity. At 0 the factor is 1 and each WS column becomes
            // the rounded HS value.
            SQL.ParamByName("pZZSL").Value = CMISproConvert.StrToFloat(jg.MakeQuantity, 0);
            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pMaxXH").Value = maxXH;

            dberp.ExecSQL(SQL);
        }


        /// <summary>
        /// Starts a fresh working set for sJGBID. It deletes the session user's V_XLXSCLHQ rows for
        /// this price table, then copies every XLXSCLHQ row of sJGBID into V_XLXSCLHQ under one new
        /// ID, stamped with the session's RYID, UserId and UserName. The ID is also written to
        /// MarketQuoteIdField, which both button handlers read to find this set.
        /// </summary>
        private void InsertVHQB(String sJGBID)
        {
            //先将可更新的临时记录删除      
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            SQL.Clear();
            // Deleting first drops any earlier working set this user had for the price table,
            // whatever its ID.
            SQL.Add(" delete from V_XLXSCLHQ where V_XLXSCLHQ_TZRYID = :pTZRYID and V_XLXSCLHQ_JGBID = :pJGBID ");
            SQL.ParamByName("pTZRYID").Value = CurSession.RYID;
            SQL.ParamByName("pJGBID").Value = sJGBID;

            dberp.ExecSQL(SQL);


            // The ID is the largest V_XLXSCLHQ_ID in the table plus one, taken before the insert;
            // for example, a maximum of 41 gives 42. Every row copied below shares this one ID.
            int iVCLHQID = CMISproDataBase.GetMaxXH("DBERP","V_XLXSCLHQ" ,"V_XLXSCLHQ_ID","")+1;
            MarketQuoteIdField.Value = iVCLHQID.ToString().Trim();

            SQL.Clear();
            SQL.Add(" insert into V_XLXSCLHQ(V_XLXSCLHQ_JGBID,V_XLXSCLHQ_BJCLID,V_XLXSCLHQ_WSJG,V_XLXSCLHQ_HSJG,V_XLXSCLHQ_WSJGF,V_XLXSCLHQ_HSJGF,V_XLXSCLHQ_BZ, ");
            SQL.Add(" V_XLXSCLHQ_JGYBJCLID1,V_XLXSCLHQ_HSJG1,V_XLXSCLHQ_WSJG1,V_XLXSCLHQ_JGBL1, ");
            SQL.Add(" V_XLXSCLHQ_ID,V_XLXSCLHQ_YXQS,V_XLXSCLHQ_TZRYID,V_XLXSCLHQ_TZRYGH,V_XLXSCLHQ_TZRYMC,V_XLXSCLHQ_WHR,V_XLXSCLHQ_WHRID,V_XLXSCLHQ_WHSJ)");
            // WHR, WHRID and WHSJ keep the saved row's values. Only the ID and the TZRY columns
            // come from parameters.
            SQL.Add(" select XLXSCLHQ_JGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,XLXSCLHQ_BZ, ");
            SQL.Add(" XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_HSJG1,XLXSCLHQ_WSJG1,XLXSCLHQ_JGBL1, ");
            SQL.Add(" :V_XLXSCLHQ_ID,XLXSCLHQ_YXQS,:V_XLXSCLHQ_TZRYID,:V_XLXSCLHQ_TZRYGH,:V_XLXSCLHQ_TZRYMC,XLXSCLHQ_WHR,XLXSCLHQ_WHRID,XLXSCLHQ_WHSJ ");
            SQL.Add(" from XLXSCLHQ where XLXSCLHQ_JGBID = :pJGBID ");

            SQL.ParamByName("V_XLXSCLHQ_ID").Value = MarketQuoteIdField.Value;
            SQL.ParamByName("V_XLXSCLHQ_TZRYID").Value = CurSession.RYID;
            SQL.ParamByName("V_XLXSCLHQ_TZRYGH").Value = CurSession.UserId;
            SQL.ParamByName("V_XLXSCLHQ_TZRYMC").Value = CurSession.UserName;
            SQL.ParamByName("pJGBID").Value = sJGBID;

            dberp.ExecSQL(SQL);
        }

        /// <summary>
        /// Writes one user's working set back to XLXSCLHQ and then removes it. Rows of V_XLXSCLHQ
        /// matching sJGBID, sTZRYID and sCLVID are inserted with XLXSCLHQ_YXQZ set to a fixed
        /// 1900-01-01 datetime. The insert has to come first, because the delete that follows uses
        /// the same filter and would leave nothing to copy.
        /// </summary>
        private void InsertHQB(TDatabase dberp,String sJGBID ,String sTZRYID,String sCLVID)
        {
            SqlBuilder SQL = new SqlBuilder(dberp);
            
            //------存在可比对的材料行情，将数据插入
            SQL.Clear();
            SQL.Add(" insert into XLXSCLHQ(XLXSCLHQ_JGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF,XLXSCLHQ_BZ,  ");
            SQL.Add(" XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_HSJG1,XLXSCLHQ_WSJG1,XLXSCLHQ_JGBL1, ");
            SQL.Add(" XLXSCLHQ_YXQS,XLXSCLHQ_YXQZ,XLXSCLHQ_WHR,XLXSCLHQ_WHRID,XLXSCLHQ_WHSJ)");
            SQL.Add(" select V_XLXSCLHQ_JGBID,V_XLXSCLHQ_BJCLID,V_XLXSCLHQ_WSJG,V_XLXSCLHQ_HSJG,V_XLXSCLHQ_WSJGF,V_XLXSCLHQ_HSJGF,V_XLXSCLHQ_BZ, ");                
            SQL.Add(" V_XLXSCLHQ_JGYBJCLID1,V_XLXSCLHQ_HSJG1,V_XLXSCLHQ_WSJG1,V_XLXSCLHQ_JGBL1, ");
            SQL.Add(" V_XLXSCLHQ_YXQS,convert(datetime,'1900-01-01 00:00:00') as V_XLXSCLHQ_YXQZ,V_XLXSCLHQ_WHR,V_XLXSCLHQ_WHRID,V_XLXSCLHQ_WHSJ ");
            SQL.Add(" from V_XLXSCLHQ where V_XLXSCLHQ_JGBID = :pJGBID and V_XLXSCLHQ_TZRYID = :pTZRYID and V_XLXSCLHQ_ID = :pCLVID ");

            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pTZRYID").Value = sTZRYID;
            SQL.ParamByName("pCLVID").Value = sCLVID;

            dberp.ExecSQL(SQL);

            //最后将数据从行情中间表中删除
            SQL.Clear();
            SQL.Add(" delete from V_XLXSCLHQ where V_XLXSCLHQ_TZRYID = :pTZRYID and V_XLXSCLHQ_JGBID = :pJGBID and V_XLXSCLHQ_ID = :pCLVID ");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pTZRYID").Value = sTZRYID;
            SQL.ParamByName("pCLVID").Value = sCLVID;

            dberp.ExecSQL(SQL);

            
        }

        /// <summary>
        /// Returns the trimmed V_XLXSCLHQ_ID of the first row the query gives for this user and
        /// price table, or an empty string when there is none.
        /// </summary>
        private String GetVID(String sJGBID,String sTZRYID)
        {
            String sVID = "";
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder SQL = new SqlBuilder(dberp);

            SQL.Clear();
            SQL.Add(" select V_XLXSCLHQ_ID from V_XLXSCLHQ where V_XLXSCLHQ_TZRYID = :pTZRYID and V_XLXSCLHQ_JGBID = :pJGBID ");
            SQL.ParamByName("pTZRYID").Value = sTZRYID;
            SQL.ParamByName("pJGBID").Value = sJGBID;

            DataSet dsQuery = dberp.OpenDataSet(SQL);

            if (dsQuery.Tables[0].Rows.Count > 0)
            {
                sVID = dsQuery.Tables[0].Rows[0]["V_XLXSCLHQ_ID"].ToString().Trim();
            }

            return sVID;

        }
        


        /// <summary>
        /// Refreshes the working set named by MarketQuoteIdField with the newest material quotes.
        /// After a confirmation round trip and a check that the price table exists under the page's
        /// MXBH, it deletes working rows not covered by XLXSJGBCLHQFD and refills those materials
        /// from current quotes. It then recomputes rows whose parent material is covered and, when
        /// HasOrgGoodsPrice allows, merges XLXSWLHQ. The page is requeried and rebound afterwards.
        /// </summary>
        protected void btnUpdCLHQ_Click(object sender, EventArgs e)
        {
            String sJGBID = PageParam.GetRTrimString("XLXSJGBMX_JGBID");

            // An empty JGBID from the page parameters ends the handler with no message.
            if (sJGBID.Equals("")) return;

            String sVCLHQID = MarketQuoteIdField.Value;
            String sRYID = CurSession.RYID;

            //------先询问是否继续
            Confirm.Register("IsQD", "将使用当前最新的材料行情进行更新，是否继续？");

            // The handler passes here at least twice. With no answer it asks and returns. On a
            // later postback, "N" clears and stops, while "Y" clears and continues. Any other
            // non-empty answer also continues, but without clearing.
            if (Confirm.GetValue("IsQD").Trim().Equals(""))
            {
                Confirm.Ask("IsQD");
                return;
            }
            else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
            {
                Confirm.Clear();
                return;
            }
            else
            {
                if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }
            }

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            //看是否又行情明途报价单           
            SQL.Clear();
            // Stops silently unless XLXSJGB has a row for this JGBID with the page's MXBH.
            SQL.Add("select 1 from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID ");
            SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
            SQL.ParamByName("pJGBID").Value = sJGBID;

            DataSet ds = dberp.OpenDataSet(SQL);

            if (ds.Tables[0].Rows.Count <= 0)
            {
                return;
            }

            //------先删除当前报价单中存在记录对应材料代码但是没有存在于行情明细的明细
            SQL.Clear();
            // Deletes this user's rows in this working set whose material is listed in
            // XLXSJGBCLHQFD for the MXBH and JGBID neither directly nor through its
            // XLXSBJCL_JGYBJCLID. The insert below uses the same two conditions, so it refills
            // those uncovered materials that have a non-blank XLXSBJCL_BJCLMC, while covered rows
            // stay for the merge.
            SQL.Add("delete from V_XLXSCLHQ where V_XLXSCLHQ_JGBID = :pJGBID and V_XLXSCLHQ_ID = :pVID and V_XLXSCLHQ_TZRYID = :pRYID ");
            SQL.Add(" and not exists (select 1 from XLXSJGBCLHQFD where XLXSJGBCLHQFD_BJCLID = V_XLXSCLHQ_BJCLID and XLXSJGBCLHQFD_MXBH =:pMXBH and XLXSJGBCLHQFD_JGBID = :pJGBID) ");
            SQL.Add(" and not exists  ");
            SQL.Add("(  ");
            SQL.Add("select 1 from XLXSBJCL d where d.XLXSBJCL_BJCLID=V_XLXSCLHQ_BJCLID and d.XLXSBJCL_JGYBJCLID   ");
            SQL.Add("   in ( select XLXSJGBCLHQFD_BJCLID from XLXSJGBCLHQFD where XLXSJGBCLHQFD_MXBH=:pMXBH and XLXSJGBCLHQFD_JGBID=:pJGBID )  ");
            SQL.Add(")  ");
            SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pVID").Value = sVCLHQID;
            SQL.ParamByName("pRYID").Value = sRYID;

            dberp.ExecSQL(SQL);

            //------将报价单中存在的记录对应的材料行情插入到中间记录明细表
            SQL.Clear();
            SQL.Add("insert into V_XLXSCLHQ(V_XLXSCLHQ_JGBID,V_XLXSCLHQ_BJCLID,V_XLXSCLHQ_HSJG,V_XLXSCLHQ_WSJG,V_XLXSCLHQ_HSJGF,V_XLXSCLHQ_WSJGF, ");
            SQL.Add("V_XLXSCLHQ_JGYBJCLID1,V_XLXSCLHQ_HSJG1,V_XLXSCLHQ_WSJG1,V_XLXSCLHQ_JGBL1, ");
            SQL.Add("V_XLXSCLHQ_YXQS,V_XLXSCLHQ_YXQZ,V_XLXSCLHQ_BZ,V_XLXSCLHQ_ID,V_XLXSCLHQ_TZRYID,V_XLXSCLHQ_TZRYGH,V_XLXSCLHQ_TZRYMC,V_XLXSCLHQ_WHRID,V_XLXSCLHQ_WHR,V_XLXSCLHQ_WHSJ) ");
            // For each named material, subquery b takes the XLXSCLHQ row under JGBID 'ZZZZZZZZ'
            // whose YXQS is the latest not after today and whose YXQZ is null or not before today.
            // For example, with rows starting on days 1 and 10 and today the 5th, the day-1 row is
            // used if it is still valid. The left join keeps materials with no such row, and
            // isnull turns their prices into 0.0 and JGYBJCLID1 into a space.
            SQL.Add("select :pJGBID as JGBID,XLXSBJCL_BJCLID as BJCLID,isnull(HSJG,0.0) as HSJG,isnull(CLJG,0.0) as CLJG,isnull(HSJGF,0.0) as HSJGF,isnull(WSJGF,0.0) as WSJGF, ");            
            SQL.Add(" isnull(JGYBJCLID1,' ') as JGYBJCLID1,isnull(HSJG1,0.0) as HSJG1,isnull(WSJG1,0.0) as WSJG1,isnull(JGBL1,0.0) as JGBL1, ");
            // YXQS and YXQZ are both fixed at 1900-01-01 and BZ is a single space. WHRID and WHR
            // come from the session's UserId and UserName, and WHSJ is the current time.
            SQL.Add("convert(datetime,'1900-01-01 00:00:00') as YXQS,convert(datetime,'1900-01-01 00:00:00') as YXQZ,' ' as BZ,:V_XLXSCLHQ_ID,:V_XLXSCLHQ_TZRYID,:V_XLXSCLHQ_TZRYGH,:V_XLXSCLHQ_TZRYMC,:pWHRID as WHRID,:pWHR as WHR,:pWHSJ as WHSJ ");
            SQL.Add("from XLXSBJCL left join ");
            SQL.Add("(");
            SQL.Add("select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_HSJG as HSJG,XLXSCLHQ_WSJG as CLJG, XLXSCLHQ_HSJGF as HSJGF, XLXSCLHQ_WSJGF as WSJGF, ");
            SQL.Add("XLXSCLHQ_JGYBJCLID1 as JGYBJCLID1,XLXSCLHQ_HSJG1 as HSJG1,XLXSCLHQ_WSJG1 as WSJG1,XLXSCLHQ_JGBL1 as JGBL1");
            SQL.Add("from XLXSCLHQ, ");
            SQL.Add("(");
            SQL.Add("select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS) as maxYXQS ");
            SQL.Add("from XLXSCLHQ ");
            SQL.Add("where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
            SQL.Add("and XLXSCLHQ_YXQS<=:pRQ ");
            SQL.Add("and (XLXSCLHQ_YXQZ is null or XLXSCLHQ_YXQZ>=:pRQ) ");
            SQL.Add("group by XLXSCLHQ_BJCLID ");
            SQL.Add(") a ");
            SQL.Add("where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
            SQL.Add("and XLXSCLHQ_BJCLID=BJCLID ");
            SQL.Add("and XLXSCLHQ_YXQS=maxYXQS ");
            SQL.Add(") b on BJCLID=XLXSBJCL_BJCLID ");
            SQL.Add("where isnull(XLXSBJCL_BJCLMC,' ')<>' ' ");
            SQL.Add(" and not exists (select 1 from XLXSJGBCLHQFD where XLXSJGBCLHQFD_BJCLID = XLXSBJCL.XLXSBJCL_BJCLID and XLXSJGBCLHQFD_MXBH =:pMXBH and XLXSJGBCLHQFD_JGBID = :pJGBID) ");
            SQL.Add(" and not exists  ");
            SQL.Add("(  ");
            SQL.Add("select 1 from XLXSBJCL d where d.XLXSBJCL_BJCLID=XLXSBJCL.XLXSBJCL_BJCLID and d.XLXSBJCL_JGYBJCLID   ");
            SQL.Add("   in ( select XLXSJGBCLHQFD_BJCLID from XLXSJGBCLHQFD where XLXSJGBCLHQFD_MXBH=:pMXBH and XLXSJGBCLHQFD_JGBID=:pJGBID )  ");
            SQL.Add(")  ");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("V_XLXSCLHQ_ID").Value = sVCLHQID;
            SQL.ParamByName("V_XLXSCLHQ_TZRYID").Value = CurSession.RYID;
            SQL.ParamByName("V_XLXSCLHQ_TZRYGH").Value = CurSession.UserId;
            SQL.ParamByName("V_XLXSCLHQ_TZRYMC").Value = CurSession.UserName;
            SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
            SQL.ParamByName("pWHRID").Value = CurSession.UserId;
            SQL.ParamByName("pWHR").Value = CurSession.UserName;
            SQL.ParamByName("pWHSJ").Value = DateTime.Now;
            // pRQ is today's date without time, formatted by ToShortDateString under the current
            // culture.
            SQL.ParamByName("pRQ").Value = DateTime.Now.ToShortDateString();

            dberp.ExecSQL(SQL);

            //------将贸易商换算倍数后更新行情，重新用最新的贸易换算倍数更新行情
            SQL.Clear();
            SQL.Add(" merge into V_XLXSCLHQ tar ");
            SQL.Add(" using ( ");
            SQL.Add(" select XLXSBJCL_BJCLID as BJCLID,");
            // Recomputes working rows for materials whose XLXSBJCL_JGYBJCLID is listed in
            // XLXSJGBCLHQFD. It uses HSJG = HSJG1 * JGBL1 + HSJGF and CLJG, stored in WSJG, =
            // WSJG1 * JGBL1 + WSJGF, taken from the latest valid 'ZZZZZZZZ' quote chosen as in the
            // insert. Example: HSJG1 50, JGBL1 1.2 and HSJGF 3 give 63. A material with no quote
            // computes 0.
            SQL.Add("        isnull(HSJG1,0.0)*isnull(JGBL1,0.0)+isnull(HSJGF,0.0) as HSJG,isnull(WSJG1,0.0)*isnull(JGBL1,0.0)+isnull(WSJGF,0.0) as CLJG,");
            SQL.Add("        isnull(HSJGF,0.0) as HSJGF,isnull(WSJGF,0.0) as WSJGF,");
            SQL.Add("        isnull(HSJG1,0.0) as HSJG1,isnull(WSJG1,0.0) as WSJG1,isnull(JGBL1,0.0) as JGBL1");
            SQL.Add("   from XLXSBJCL");
            SQL.Add("   left join ");
            SQL.Add("   (");
            SQL.Add("    select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_HSJGF as HSJGF, XLXSCLHQ_WSJGF as WSJGF, ");
            SQL.Add("           XLXSCLHQ_HSJG1 as HSJG1,XLXSCLHQ_WSJG1 as WSJG1,XLXSCLHQ_JGBL1 as JGBL1");
            SQL.Add("      from XLXSCLHQ, ");
            SQL.Add("      (");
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
            SQL.Add(" where isnull(XLXSBJCL_BJCLMC,' ')<>' ' ");
            SQL.Add("   and XLXSBJCL_JGYBJCLID in (select XLXSJGBCLHQFD_BJCLID from XLXSJGBCLHQFD where XLXSJGBCLHQFD_MXBH=:pMXBH and XLXSJGBCLHQFD_JGBID=:pJGBID) ");
            SQL.Add(" ) sor ");
            // The match also requires this user and this working-set ID, so other sets stay
            // unchanged. There is no "when not matched" branch, so a material without a working
            // row gets none here.
            SQL.Add(" on(V_XLXSCLHQ_JGBID=:pJGBID and V_XLXSCLHQ_ID = :pVID and V_XLXSCLHQ_TZRYID = :pRYID and V_XLXSCLHQ_BJCLID=sor.BJCLID )   ");
            SQL.Add(" when matched then update set ");
            SQL.Add("    V_XLXSCLHQ_HSJG=HSJG,V_XLXSCLHQ_WSJG=CLJG,V_XLXSCLHQ_HSJGF=HSJGF,V_XLXSCLHQ_WSJGF=WSJGF,");
            SQL.Add("    V_XLXSCLHQ_HSJG1=HSJG1,V_XLXSCLHQ_WSJG1=WSJG1,V_XLXSCLHQ_JGBL1=JGBL1,");
            SQL.Add("    V_XLXSCLHQ_WHRID=:pWHRID,V_XLXSCLHQ_WHR=:pWHR,V_XLXSCLHQ_WHSJ=:pWHSJ ");
            SQL.ParamByName("pJGBID").Value=sJGBID;
            SQL.ParamByName("pVID").Value = sVCLHQID;
            SQL.ParamByName("pRYID").Value = sRYID;
            SQL.ParamByName("pMXBH").Value = PageParam.GetRTrimString("MXBH");
            SQL.ParamByName("pWHRID").Value = CurSession.UserId;
            SQL.ParamByName("pWHR").Value = CurSession.UserName;
            SQL.ParamByName("pWHSJ").Value = DateTime.Now;
            SQL.ParamByName("pRQ").Value = DateTime.Now.ToShortDateString();
                
            dberp.ExecSQL(SQL);

            //若当前报价单对应基价有外购件行情，则需要根据当前更新的行情更新外购件行情
            if (XLBJDUtils.HasOrgGoodsPrice(sJGBID))
            {
                // bCanUpdate is true here, so existing XLXSWLHQ rows of this price table are
                // overwritten as well as missing ones inserted.
                InsertWLPriceFromMaterialPrice(dberp, SQL, sJGBID, DateTime.Now.ToShortDateString(), CurSession.UserName, CurSession.UserId, true);
            }
            
            // Requery, rebind and form refresh run only after all the statements above have been
            // executed.
            Master_OnQuery();
            GridDataBind();
            FormAreaUpdate();
            ShowMessage("更新完成！");
        }

        /// <summary>
        /// Merges XLXSWLHQ rows for sJGBID from the XLXSBJCLWL items whose material has
        /// XLXSBJCL_BJHQ '2'. Each item starts from its latest XLXSWLHQ row under XLXSWLHQ_JGBID '
        /// ' that is valid on sRQ. WSJG and HSJG are derived from the price table's own quote when
        /// one applies, and otherwise copied. When bCanUpdate is false, existing rows are kept and
        /// only missing ones are inserted.
        /// </summary>
        public static void InsertWLPriceFromMaterialPrice(TDatabase dberp, SqlBuilder SQL, string sJGBID, string sRQ, string sWHR, string sWHRID, bool bCanUpdate)
        {
            SQL.Clear();
            SQL.Add("merge into XLXSWLHQ ");
            SQL.Add("using ");
            SQL.Add("( ");
            SQL.Add("select :pJGBID as JGBID,XLXSBJCLWL_WLID as WLID, ");
            // The formula branch applies only when the material has a JGYBJCLID and a matching
            // XLXSCLHQ row was joined. Example: XLXSCLHQ_WSJG 40, JGBL1 1.5 and WSJGF 2 give 40 *
            // 1.5 + 2 = 62. If JGBL1 is null the product is null, isnull turns it into 0, and WSJG
            // becomes just WSJGF.
            SQL.Add("case when XLXSCLHQ_BJCLID is not null and isnull(XLXSBJCL_JGYBJCLID,' ') <> ' ' then isnull(XLXSCLHQ_WSJG*XLXSWLHQ_JGBL1,0)+isnull(XLXSWLHQ_WSJGF,0) else isnull(XLXSWLHQ_WSJG,0) end as WSJG,  ");
            SQL.Add("case when XLXSCLHQ_BJCLID is not null and isnull(XLXSBJCL_JGYBJCLID,' ') <> ' ' then isnull(XLXSCLHQ_HSJG*XLXSWLHQ_JGBL1,0)+isnull(XLXSWLHQ_HSJGF,0) else isnull(XLXSWLHQ_HSJG,0) end as HSJG,  ");
            SQL.Add("isnull(XLXSWLHQ_WSJGF,0) as WSJGF,isnull(XLXSWLHQ_HSJGF,0) as HSJGF, ");
            SQL.Add("isnull(XLXSWLHQ_WSJG1,0.0) as WSJG1,isnull(XLXSWLHQ_HSJG1,0.0) as HSJG1,isnull(XLXSWLHQ_JGBL1,0.0) as JGBL1,isnull(XLXSWLHQ_JGYBJCLID1,' ') as JGYBJCLID1");
            SQL.Add("from XLXSBJCLWL ");
            SQL.Add("left join ");
            SQL.Add(" (select XLXSWLHQ_WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG,XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF,");
            SQL.Add("         XLXSWLHQ_JGYBJCLID1,XLXSWLHQ_WSJG1,XLXSWLHQ_HSJG1,XLXSWLHQ_JGBL1");
            SQL.Add("   from XLXSWLHQ,");
            SQL.Add("   (");
            SQL.Add("    select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS) as maxYXQS");
            SQL.Add("     from XLXSWLHQ");
            SQL.Add("    where XLXSWLHQ_JGBID=' '");
            SQL.Add("      and XLXSWLHQ_YXQS<=:pRQ and(XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)");
            SQL.Add("     group by XLXSWLHQ_WLID");
            SQL.Add("   ) a ");
            SQL.Add("  where XLXSWLHQ_JGBID=' ' ");
            SQL.Add("  and XLXSWLHQ_WLID=WLID ");
            SQL.Add("  and XLXSWLHQ_YXQS=maxYXQS ");
            SQL.Add(" ) c on XLXSWLHQ_WLID=XLXSBJCLWL_WLID ");
            SQL.Add("left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID ");
            // Joins the XLXSCLHQ row of sJGBID itself for the material named in
            // XLXSBJCL_JGYBJCLID. It does not read the working copy V_XLXSCLHQ or the 'ZZZZZZZZ'
            // rows.
            SQL.Add("left join XLXSCLHQ on XLXSCLHQ_JGBID=:pJGBID and XLXSCLHQ_BJCLID=XLXSBJCL_JGYBJCLID ");
            // The left join gives a null BJHQ for items with no XLXSBJCL row, so this condition
            // drops them.
            SQL.Add("where XLXSBJCL_BJHQ = '2' ");
            SQL.Add(") B on (XLXSWLHQ_JGBID=B.JGBID and XLXSWLHQ_WLID=B.WLID) ");
            // The update branch is appended only when bCanUpdate is true; the insert branch is
            // always appended.
            if (bCanUpdate)
            {
                SQL.Add("when matched then ");
                SQL.Add("update set XLXSWLHQ_WSJG=B.WSJG,XLXSWLHQ_HSJG=B.HSJG,XLXSWLHQ_WSJGF=B.WSJGF,XLXSWLHQ_HSJGF=B.HSJGF, ");
                SQL.Add("           XLXSWLHQ_WSJG1=B.WSJG1,XLXSWLHQ_HSJG1=B.HSJG1,XLXSWLHQ_JGBL1=B.JGBL1,");
                SQL.Add("           XLXSWLHQ_WHR=:pWHR,XLXSWLHQ_WHRID=:pWHRID,XLXSWLHQ_WHSJ=:pWHSJ ");
                
            }
            SQL.Add("when not matched then ");
            SQL.Add("insert (XLXSWLHQ_JGBID,XLXSWLHQ_WLID,XLXSWLHQ_YXQS,XLXSWLHQ_YXQZ,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG,XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF,");
            SQL.Add("        XLXSWLHQ_JGYBJCLID1,XLXSWLHQ_HSJG1,XLXSWLHQ_WSJG1,XLXSWLHQ_JGBL1,");
            SQL.Add("        XLXSWLHQ_WHR,XLXSWLHQ_WHRID,XLXSWLHQ_WHSJ) ");
            // New rows get YXQS and YXQZ fixed at 1900-01-01, the maintenance fields from sWHR and
            // sWHRID, and the current time.
            SQL.Add("values (B.JGBID,B.WLID,convert(datetime,'1900-01-01 00:00:00'),convert(datetime,'1900-01-01 00:00:00'),B.WSJG,B.HSJG,B.WSJGF,B.HSJGF,");
            SQL.Add("        B.JGYBJCLID1,B.HSJG1,B.WSJG1,B.JGBL1,");
            SQL.Add("        :pWHR,:pWHRID,:pWHSJ) ");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pRQ").Value = sRQ;
            SQL.ParamByName("pWHR").Value = sWHR;
            SQL.ParamByName("pWHRID").Value = sWHRID;
            SQL.ParamByName("pWHSJ").Value = DateTime.Now;
            dberp.ExecSQL(SQL);
        }



        /// <summary>
        /// Opens XLJGB_JGFLDInfo.aspx for the selected grid row. It first checks that the material
        /// takes part in a JGYBJCLID link, either as the parent of another material or as a
        /// material with its own non-blank JGYBJCLID. When the row has JGYBJCLID1, JGBL1 is read
        /// and the grid row for that ID supplies JCCLJG and JCHSJG. Otherwise all three are passed
        /// empty.
        /// </summary>
        protected void btnSZHQ_Click(object sender, EventArgs e)
        {
            if (DetailGrid.SelectedIndex < 0)
            {
                ShowMessage("请选择需要处理的记录！");
                return;
            }

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            // Values come from DetailGrid.NewRows at SelectedIndex and are trimmed. The grid's
            // XLXSCLHQ_WSJG is passed on as CLJG.
            String sBJCLID = DetailGrid.GetValueByFieldName("XLXSCLHQ_BJCLID", DetailGrid.NewRows[DetailGrid.SelectedIndex]).Trim();
            String sCLJG = DetailGrid.GetValueByFieldName("XLXSCLHQ_WSJG", DetailGrid.NewRows[DetailGrid.SelectedIndex]).Trim();
            String sHSJG = DetailGrid.GetValueByFieldName("XLXSCLHQ_HSJG", DetailGrid.NewRows[DetailGrid.SelectedIndex]).Trim();
            String sZZSL = DetailGrid.GetValueByFieldName("XLXSBJCL_ZZSL", DetailGrid.NewRows[DetailGrid.SelectedIndex]).Trim();
            String sWSJGF = DetailGrid.GetValueByFieldName("XLXSCLHQ_WSJGF", DetailGrid.NewRows[DetailGrid.SelectedIndex]).Trim();
            String sHSJGF = DetailGrid.GetValueByFieldName("XLXSCLHQ_HSJGF", DetailGrid.NewRows[DetailGrid.SelectedIndex]).Trim();
            String sJGYBJCLID1 = DetailGrid.GetValueByFieldName("XLXSCLHQ_JGYBJCLID1", DetailGrid.NewRows[DetailGrid.SelectedIndex]).Trim();

            String sJCCLJG = "";
            String sJCHSJG = "";
            String sJGBL1 = "";

            SQL.Clear();
            // This matches when some material lists sBJCLID as its JGYBJCLID, or when sBJCLID
            // itself has a non-blank JGYBJCLID.
            SQL.Add(" select 1 from XLXSBJCL where XLXSBJCL_JGYBJCLID = :pBJCLID or (XLXSBJCL_BJCLID = :pBJCLID and isnull(XLXSBJCL_JGYBJCLID,' ') <>' ' ) ");
            SQL.ParamByName("pBJCLID").Value = sBJCLID;

            if (dberp.OpenDataSet(SQL).Tables[0].Rows.Count <= 0)
            {
                ShowMessage("当前报价材料非加工料或加工原料！");
                return;
            }
                             
            if (!sJGYBJCLID1.Trim().Equals(""))
            {
                sJGBL1 = DetailGrid.GetValueByFieldName("XLXSCLHQ_JGBL1", DetailGrid.NewRows[DetailGrid.SelectedIndex]).Trim();
                // The loop scans every row without stopping, so if several rows carry that BJCLID
                // the last one wins. With no match, JCCLJG and JCHSJG stay empty.
                foreach (GridViewRow gr in DetailGrid.NewRows)
                {
                    if (DetailGrid.GetValueByFieldName("XLXSCLHQ_BJCLID", gr).ToString().Trim().Equals(sJGYBJCLID1.Trim()))
                    {
                        sJCCLJG = DetailGrid.GetValueByFieldName("XLXSCLHQ_WSJG", gr).ToString().Trim();
                        sJCHSJG = DetailGrid.GetValueByFieldName("XLXSCLHQ_HSJG", gr).ToString().Trim();
                    }
                }
            }

            TPageParams PageP = new TPageParams();
            PageP.UrlPath = "XLJGB_JGFLDInfo.aspx";
            PageP.Title = "设置加工料/加工原料行情";

            PageP.AddString("BJCLID", sBJCLID);
            PageP.AddString("CLJG", sCLJG);
            PageP.AddString("HSJG", sHSJG);
            PageP.AddString("ZZSL", sZZSL);
            PageP.AddString("WSJGF", sWSJGF);
            PageP.AddString("HSJGF", sHSJGF);
            PageP.AddString("JCCLJG", sJCCLJG);
            PageP.AddString("JCHSJG", sJCHSJG);
            PageP.AddString("JGYBJCLID1", sJGYBJCLID1);
            PageP.AddString("JGBL1", sJGBL1);

            PageP.AddString("MXBH", PageParam.GetRTrimString("MXBH"));
            PageP.AddString("BJLY", PageParam.GetRTrimString("BJLY"));
            PageP.AddString("XLXSJGBMX_JGBID", PageParam.GetRTrimString("XLXSJGBMX_JGBID"));
            // CLVID carries the working-set ID from MarketQuoteIdField and CallBackCtrlID carries
            // btnCallBack's client ID, both passed to the dialog page.
            PageP.AddString("CLVID", MarketQuoteIdField.Value);
                  
            PageP.AddString("CallBackCtrlID", btnCallBack.ClientID.Trim());

            OpenDialog(PageP);
        }
    }
}
