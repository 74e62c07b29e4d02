/*
 * Prices a quote's material costs. DoCLCB first copies, into price table sJGBID, each material's
 * currently effective price row from the 'ZZZZZZZZ' rows of XLXSCLHQ, skipping materials the table
 * already has. It then optionally fills base prices, recalculates material costs by one of two
 * routines, prices the project lines, and finally recomputes untaxed prices. All steps share one
 * SqlBuilder and database connection, and each step relies on the rows written before it. The two
 * short UpdateCLCB overloads forward to the full overload with blank strings and zeros.
 */
using System;
using System.IO.Compression;
using System.Data.Odbc;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Collections;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.DbM;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Tools;
using BraraRia.N_MODEL.UI;
using BraraRia.N_MODEL.Collections;
using BraraRia.N_WORKFLOW;
using BraraRia.CableSalesQuote;

namespace BraraRia.CableSalesQuote
{
    public partial class MaterialMarketPriceList : OperationBase
    {
        public static void DoCLCB(TDatabase dberp,
                                   string sMXBH, string sJGBID, string sWHRID, string sWHR,
                                   string sJGCZBID, string sJGCZBBBID, int iXSWS,
                                   string sJSBLFS, string sJGBID1, string sBJU003)
        {
            bool bTJZD = false;
            if (!sJGBID1.Equals(""))
            {
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSJGB where XLXSJGB_JGBID='{0}' and XLXSJGB_TJYS='3'", (sJGBID ?? "").Replace("'", "''"))))
                    bTJZD = true;
            }
            // This one builder is handed to every later step, so each step clears or rebuilds its
            // text before use.
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("insert into XLXSCLHQ(XLXSCLHQ_JGBID,XLXSCLHQ_BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_HSJGF,XLXSCLHQ_WSJGF,");
            SQL.Add("                     XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_HSJG1,XLXSCLHQ_WSJG1,XLXSCLHQ_JGBL1,");
            SQL.Add("                     XLXSCLHQ_YXQS,XLXSCLHQ_YXQZ,XLXSCLHQ_BZ,XLXSCLHQ_WHRID,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ)");
            SQL.Add(" select :pJGBID,XLXSBJCL_BJCLID,isnull(XLXSCLHQ_WSJG,0.0),isnull(XLXSCLHQ_HSJG,0.0),isnull(XLXSCLHQ_HSJGF,0.0),isnull(XLXSCLHQ_WSJGF,0.0),");
            SQL.Add("        isnull(XLXSCLHQ_JGYBJCLID1,' '),isnull(XLXSCLHQ_HSJG1,0.0),isnull(XLXSCLHQ_WSJG1,0.0),isnull(XLXSCLHQ_JGBL1,0.0),");
            // The copied rows get a 1900-01-01 start and end date rather than the template's
            // dates.
            SQL.Add("        convert(datetime, '1900-01-01'),convert(datetime, '1900-01-01'),");
            SQL.Add("        isnull(XLXSCLHQ_BZ,' '),:pWHRID,:pWHR,:pWHSJ " );
            SQL.Add(" from XLXSBJCL,"); 
            SQL.Add("(");
            SQL.Add("select XLXSCLHQ_BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_HSJGF,XLXSCLHQ_WSJGF,");
            SQL.Add("       XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_HSJG1,XLXSCLHQ_WSJG1,XLXSCLHQ_JGBL1,");
            SQL.Add("       XLXSCLHQ_BZ");
            SQL.Add(" from XLXSCLHQ,");
            SQL.Add("(");
            // Picks the latest start date per material among template rows valid today, where a
            // null end date counts as 9999-12-31. For example, rows starting on 01-01 and 03-01
            // that are both still open yield 03-01.
            SQL.Add("select a.XLXSCLHQ_BJCLID as BJCLID,max(a.XLXSCLHQ_YXQS)as maxYXQS");
            SQL.Add(" from XLXSCLHQ a");
            SQL.Add(" where a.XLXSCLHQ_JGBID='ZZZZZZZZ' ");
            SQL.Add(" and a.XLXSCLHQ_YXQS<=:pRQ ");
            SQL.Add(" and isnull(a.XLXSCLHQ_YXQZ,convert(datetime,'9999-12-31'))>=:pRQ ");
            // Materials already priced in sJGBID are skipped, so running this again adds no
            // duplicates.
            SQL.Add(" and not exists");
            SQL.Add("(");
            SQL.Add("select 1 from XLXSCLHQ b where b.XLXSCLHQ_JGBID=:pJGBID and b.XLXSCLHQ_BJCLID=a.XLXSCLHQ_BJCLID");
            SQL.Add(")");
            SQL.Add(" group by a.XLXSCLHQ_BJCLID");
            SQL.Add(") c");
            // Joining back on the maximum start date means two template rows with the same latest
            // start both get copied.
            SQL.Add(" where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
            SQL.Add(" and XLXSCLHQ_BJCLID=BJCLID ");
            SQL.Add(" and XLXSCLHQ_YXQS=maxYXQS");
            SQL.Add(") d");
            SQL.Add(" where XLXSCLHQ_BJCLID=XLXSBJCL_BJCLID");
            // Materials with a blank or null name are left out.
            SQL.Add(" and isnull(XLXSBJCL_BJCLMC,' ')<>' '");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pWHRID").Value = sWHRID;
            SQL.ParamByName("pWHR").Value = sWHR;
            // pWHSJ takes the full timestamp, while pRQ gets only the date as text.
            SQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
            SQL.ParamByName("pRQ").Value = System.DateTime.Now.ToShortDateString();
            dberp.ExecSQL(SQL);

            if (NeedBasePriceAllocation())
            {
                InsertWLPriceFromMaterialPrice(dberp, SQL, sJGBID, System.DateTime.Now.ToShortDateString(), sWHR, sWHRID, false);
            }

            // The TJYS '3' tables use their own update. Every other table gets the general
            // material cost update.
            if (bTJZD)
            {
                XLBJDCalcUtils.UpdateJGBTJYS_3(dberp, SQL, sJGBID, iXSWS, sJSBLFS, sWHRID, sWHR,
                                    sJGBID1, "", 0);
            }
            else
            {
                UpdateCLCB(dberp, SQL, sJGBID, sJGCZBID, sJGCZBBBID, iXSWS, sJSBLFS, sWHRID, sWHR, 
                    0.0, sJGBID1, "", "", 0.0, 0.0, "", 0, sBJU003
                    );
            }


            //计算项目价格
            DoCPJJ(dberp, sMXBH, sJGBID, false,
                                             sJGCZBID, sJGCZBBBID, iXSWS, sJSBLFS,
                                             sWHRID, sWHR, 
                                            0.0, sBJU003);


            // Runs last so untaxed prices reflect the costs and project prices set above.
            ReCalcWSJG(dberp, SQL, sJGBID, sMXBH, iXSWS, 0);

        }

        /// <summary>
        /// Calls the full overload with no cost table IDs and a zero maxXH.
        /// </summary>
        public static void UpdateCLCB(TDatabase dberp, SqlBuilder SQL, string sJGBID, int iXSWS, string sJSBLFS, string sWHRID, string sWHR, string sBJU003)
        {
            UpdateCLCB(dberp, SQL, sJGBID, "", "", iXSWS, sJSBLFS, sWHRID, sWHR, 0, "", "", "", 0, 0, "", 0,sBJU003);
        }

        /// <summary>
        /// Same as the overload above, but it passes maxXH through.
        /// </summary>
        public static void UpdateCLCB(TDatabase dberp, SqlBuilder SQL, string sJGBID, int iXSWS, string sJSBLFS, string sWHRID, string sWHR, double maxXH, string sBJU003)
        {
            UpdateCLCB(dberp, SQL, sJGBID, "", "", iXSWS, sJSBLFS, sWHRID, sWHR, maxXH, "", "", "", 0, 0, "", 0,sBJU003);
        }
    }
}
