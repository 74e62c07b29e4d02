/*
 * Builds and runs SQL against the XLXSJGBMX detail rows of one XLXSJGBID: it expands rows into new
 * spec IDs through the XLXSJGBDXKCB table, copies or merges prices from other IDs given as a
 * comma-separated list, and zeroes prices. The static writers work on a TDatabase the caller
 * passes in. Every writer except TBCLCB_ClearJG ends by calling
 * XLBJDUtils.SyncSpecHistoryByPriceGroup for the target ID, so that call always sees the rows just
 * written. The private instance helpers open the "DBERP" database themselves. The page handlers
 * first work out the current ID from the text field, the query entity and the page parameters,
 * then either rewrite product IDs inside a transaction or open a dialog.
 */
using System;
using System.Collections.Generic; 
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_COMPRESS;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.List;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.CmisproAttr;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_MISPROAS;
using static BraraRia.CableSalesQuote.Mac;

namespace BraraRia.CableSalesQuote
{
    public partial class PriceDetailList : SingleGridBase
    {
        /// <summary>
        /// Inserts, for every detail row of sJGBID that has a matching XLXSJGBDXKCB entry, a copy
        /// with a rewritten spec ID and prices scaled by XLXSJGBDXKCB_KCXS. sJSBLFS selects the
        /// rounding rule, sBJU002 sets the decimal places, and sXLJGU007 selects the separator. The
        /// rows go into the same ID they were read from.
        /// </summary>
        public static void ExpandByEquivalentCore(TDatabase dberp, SqlBuilder SQL, string sJGBID, string sWHR, string sWHRID, string sJSBLFS, string sBJU002, string sXLJGU007)
        {
            // Stays 1 when the max query returns no rows. New sequence numbers are curXH plus
            // row_number, so they start one above this value.
            int curXH = 1;
            // Decimal places for WSBJ and HSBJ. An empty sBJU002 means 5. Any other value is
            // clamped to the range 0..8, so "12" becomes 8 and "-3" becomes 0.
            int iDecCWS = CMISproConvert.StrToInt(sBJU002);
            if (string.IsNullOrEmpty(sBJU002))
            {
                iDecCWS = 5;
            }
            if (iDecCWS < 0)
                iDecCWS = 0;

            if (iDecCWS > 8)
                iDecCWS = 8;
            //1.获取最大的序号
            SQL.Clear();
            // Reads the highest existing sequence number for this ID, so that the inserted rows
            // are numbered after it.
            SQL.Add("select max(XLXSJGBMX_XH) as maxXH from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID ");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A null max on an empty table reads back as an empty string and keeps curXH at 1.
                // The first new row is then numbered 2, while a table whose max is 7 gets 8, 9 and
                // so on.
                if (ds.Tables[0].Rows[0][0].ToString().Trim().Equals(""))
                {
                    curXH = 1;
                }
                else
                {
                    curXH = CMISproConvert.StrToInt(ds.Tables[0].Rows[0][0].ToString().Trim());
                }
            } 
            //2.增加到价格表中，并重计算XH
            SQL.Clear();
			// One INSERT ... SELECT writes all expanded rows. The source rows are read from the
			// same table under the same ID before any of the new rows are added.
			SQL.Add(" insert into XLXSJGBMX  ");
			SQL.Add("   ( ");
			SQL.Add("       XLXSJGBMX_JGBID,  ");
			SQL.Add("       XLXSJGBMX_XH,  ");
            SQL.Add("       XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,  ");
			SQL.Add("       XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,  ");
			SQL.Add("       XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJ,XLXSJGBMX_WSJJM,XLXSJGBMX_HSJJM,   ");
			SQL.Add("       XLXSJGBMX_WSBJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJM,XLXSJGBMX_HSBJM,  ");
			SQL.Add("       XLXSJGBMX_BZ, XLXSJGBMX_SYXH,XLXSJGBMX_YSJDZ,XLXSJGBMX_CLCBYSJDZ,XLXSJGBMX_JLDW, ");
			SQL.Add("       XLXSJGBMX_WHRID,XLXSJGBMX_WHR,XLXSJGBMX_WHSJ  ");
			SQL.Add("    )  ");
			// Numbering follows model, spec, XLBZID, XLDYDJB_XH and then DYDJID, so each model's
			// new rows are numbered together and in voltage-table order.
			SQL.Add(" select XLXSJGBMX_JGBID,:maxXH + row_number()over(order by XLXSJGBMX_JGBID,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLDYDJB_XH,XLXSJGBMX_DYDJID)as XH,");
			SQL.Add("        XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_XLXHID,");
            // The core-size separator in spec IDs is '×' for "A" and '*' for "B" or any other
            // sXLJGU007 value, so the NewXLGGID column is always present.
            if (sXLJGU007.Equals("A"))
                SQL.Add("         replace(XLXSJGBMX_XLGGID,rtrim(XLXSJGBDXKCB_XXJGID) || '×',rtrim(XLXSJGBDXKCB_KCHXXJGID) || '×')  as NewXLGGID ," );
            else
                SQL.Add("         replace(XLXSJGBMX_XLGGID,rtrim(XLXSJGBDXKCB_XXJGID) || '*',rtrim(XLXSJGBDXKCB_KCHXXJGID) || '*')  as NewXLGGID ,");
			SQL.Add("        XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,");
			// Rows with XLXSJGBMX_SYXH > 0 carry their own JJ columns forward. Every other row
			// uses its BJ columns as the new JJ values.
			SQL.Add("        case when XLXSJGBMX_SYXH > 0 then XLXSJGBMX_WSJJ else XLXSJGBMX_WSBJ end as WSJJ,");
			SQL.Add("        case when XLXSJGBMX_SYXH > 0 then XLXSJGBMX_HSJJ else XLXSJGBMX_HSBJ end as HSJJ,");
			SQL.Add("        case when XLXSJGBMX_SYXH > 0 then XLXSJGBMX_WSJJM else XLXSJGBMX_WSBJM end as WSJJM,");
            SQL.Add("        case when XLXSJGBMX_SYXH > 0 then XLXSJGBMX_HSJJM else XLXSJGBMX_HSBJM end as HSJJM,");
            // C1 and C2 round WSBJ and HSBJ up at iDecCWS places. With 2 places, a WSBJ of 10.123
            // and a KCXS of 1.1 give 11.1353 * 100 = 1113.53, which ceils to 1114 and then divides
            // back to 11.14. The ROUNDFIX to 8 places is applied before CEILING.
            if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2"))
            {
                SQL.Add("           CEILING( ROUNDFIX( ");
                // Math.Pow(10, iDecCWS) is written into the SQL as a literal. For 5 places it is
                // 100000, and the clamp keeps it at 100000000 or less.
                SQL.Add(string.Format("        XLXSJGBMX_WSBJ * XLXSJGBDXKCB_KCXS*{0},8))/{0} as WSBJ, ", Math.Pow(10, iDecCWS)));
                SQL.Add("           CEILING( ROUNDFIX( ");
                SQL.Add(string.Format("        XLXSJGBMX_HSBJ * XLXSJGBDXKCB_KCXS*{0},8))/{0} as HSBJ, ", Math.Pow(10,iDecCWS )));
                SQL.Add("           ROUNDFIX( ");
                SQL.Add("        XLXSJGBMX_WSBJM * XLXSJGBDXKCB_KCXS,6)as WSBJM, ");
                SQL.Add("           ROUNDFIX( ");
                SQL.Add("        XLXSJGBMX_HSBJM * XLXSJGBDXKCB_KCXS ,6) as HSBJM, ");
                
            }
            else if (sJSBLFS.Equals("C3"))
            {
                // C3 rounds the scaled price at iDecCWS places and then rounds it up to the next
                // multiple of 10. For example, 123.4 / 10 = 12.34, which ceils to 13, giving 130.
                SQL.Add("          CEILING(RoundFix( ");
                SQL.Add("        XLXSJGBMX_WSBJ * XLXSJGBDXKCB_KCXS," + iDecCWS.ToString().Trim() + ")/10)*10 as WSBJ, ");
                SQL.Add("          CEILING(RoundFix( ");
                SQL.Add("        XLXSJGBMX_HSBJ * XLXSJGBDXKCB_KCXS," + iDecCWS.ToString().Trim() + ")/10)*10 as HSBJ, ");
                SQL.Add("           ROUNDFIX( ");
                SQL.Add("        XLXSJGBMX_WSBJM * XLXSJGBDXKCB_KCXS,6)as WSBJM, ");
                SQL.Add("           ROUNDFIX( ");
                SQL.Add("        XLXSJGBMX_HSBJM * XLXSJGBDXKCB_KCXS ,6) as HSBJM, ");
            }
            else {
                // Any other sJSBLFS, including an empty one, only applies ROUNDFIX at iDecCWS
                // places. The per-unit M columns are always rounded to 6 places, whatever the
                // mode.
                SQL.Add("           ROUNDFIX( ");
                SQL.Add("        XLXSJGBMX_WSBJ * XLXSJGBDXKCB_KCXS, " + iDecCWS +")as WSBJ, ");
                SQL.Add("           ROUNDFIX( ");
                SQL.Add("        XLXSJGBMX_HSBJ * XLXSJGBDXKCB_KCXS ," + iDecCWS +") as HSBJ, ");
                SQL.Add("           ROUNDFIX( ");
                SQL.Add("        XLXSJGBMX_WSBJM * XLXSJGBDXKCB_KCXS,6)as WSBJM, ");
                SQL.Add("           ROUNDFIX( ");
                SQL.Add("        XLXSJGBMX_HSBJM * XLXSJGBDXKCB_KCXS ,6) as HSBJM, ");
            }
            
			// The note appends a fixed text and the KCXS factor. Rows with SYXH > 0 keep their
			// existing note in front of it, and other rows get the fixed text alone.
			SQL.Add("        case when XLXSJGBMX_SYXH > 0 then rtrim(XLXSJGBMX_BZ) || '按等芯扩充表扩充，加点：' || CONVERT(CHAR,XLXSJGBDXKCB_KCXS) ");
			SQL.Add("        else  '按等芯扩充表扩充，加点：' ||  CONVERT(CHAR,XLXSJGBDXKCB_KCXS) end as BZ, ");
			// The new row points back to a sequence number: the source's SYXH if it already has
			// one, otherwise the source's own XH. A new row therefore never has SYXH 0.
			SQL.Add("        case when XLXSJGBMX_SYXH > 0 then XLXSJGBMX_SYXH else XLXSJGBMX_XH end as SYXH, ");
			// The factors compound when SYXH > 0. A row already at 1.2 that is expanded with a
			// KCXS of 1.1 stores 1.32. Other rows store KCXS itself.
			SQL.Add("        case when XLXSJGBMX_SYXH > 0 then XLXSJGBMX_YSJDZ * XLXSJGBDXKCB_KCXS else XLXSJGBDXKCB_KCXS end as YSJDZ, ");
			SQL.Add("        case when XLXSJGBMX_SYXH > 0 then XLXSJGBMX_CLCBYSJDZ * XLXSJGBDXKCB_KCXS else XLXSJGBDXKCB_KCXS end as CLCBYSJDZ, ");
			SQL.Add("        XLXSJGBMX_JLDW,:pWHRID,:pWHR,:pWHSJ ");
			SQL.Add("        from XLXSJGBMX ");
			SQL.Add("        left join XLXHB on XLXHB_XLXHID=XLXSJGBMX_XLXHID ");
            // Maps the row's spec to a replacement spec, then to XLGGB, but only where
            // XLGGB_XLGGJDGZ equals the model's XLGGJDGZ, or '0' when the model has none.
            SQL.Add("        left join XLXSBJXLGGTHB XLXSBJXLGGTHB_DXKC on XLXSBJXLGGTHB_DXKC.XLXSBJXLGGTHB_XLGGID = XLXSJGBMX_XLGGID ");
            SQL.Add("        left join XLGGB on XLGGB_XLGGID = XLXSBJXLGGTHB_DXKC.XLXSBJXLGGTHB_XLGGIDCH and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
            // The expansion entry is matched on the model and on the XXJGID of the replacement
            // spec. Several matching entries produce several inserted rows for one source row.
            SQL.Add("                        left join XLXSJGBDXKCB on XLXSJGBDXKCB_XLXHID = XLXSJGBMX_XLXHID and XLGGB_XXJGID = XLXSJGBDXKCB_XXJGID ");
			SQL.Add("                        left join XLDYDJB on XLDYDJB_DYDJID=XLXSJGBMX_DYDJID ");
			// Rows with no expansion entry, or with a blank target KCHXXJGID, are filtered out.
			// This makes the last left joins act as inner joins for the inserted set.
			SQL.Add("                        where XLXSJGBMX_JGBID = :pJGBID and  isnull(XLXSJGBDXKCB_KCHXXJGID,' ') <> ' ' ");
            // WHSJ is stamped with the application server's clock, not the database's.
            SQL.ParamByName("maxXH").Value = curXH;
            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pWHRID").Value = sWHRID;
            SQL.ParamByName("pWHR").Value = sWHR;
            SQL.ParamByName("pWHSJ").Value = DateTime.Now; 
            dberp.ExecSQL(SQL);            

            // Runs only after the insert, so the sync sees the new rows.
            XLBJDUtils.SyncSpecHistoryByPriceGroup(dberp, CMISproSessionManager.GetCurrentSession(), sJGBID);
        }
        /// <summary>
        /// Returns the trimmed XLXSJGB_TJYS of the header row whose MXBH is 'JGB' for this ID, or
        /// "" when there is no such row.
        /// </summary>
        private string GetPriceTableCondition(string sJGBID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("select XLXSJGB_TJYS from XLXSJGB where XLXSJGB_MXBH = 'JGB' and XLXSJGB_JGBID = :pJGBID ");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
                return ds.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim();
            return "";
        }
        /// <summary>
        /// Overwrites the prices of sJGBID rows with the BJ prices of matching rows in each ID
        /// listed in sJGBIDS. Source rows with no match in the target are not inserted. An empty
        /// list does nothing, not even the sync.
        /// </summary>
        public static void MergeDetailPrices(TDatabase dberp, CMISproSession tSession, string sJGBID,string sJGBIDS)
        {
            Dictionary<string, string> dictJGBIDS = new Dictionary<string, string>();
            if (!sJGBIDS.Equals(""))
            {
                string[] strJGBIDS = sJGBIDS.Split(',');
                // The list is walked from its end, so a repeated ID is added only once, taken from
                // its last position.
                for (int i = strJGBIDS.Length - 1; i >= 0; i--)
                {
                    string strKey = strJGBIDS[i];
                    if (!dictJGBIDS.ContainsKey(strKey))
                        dictJGBIDS.Add(strKey, strKey);
                }
            }
            if (dictJGBIDS.Count > 0)
            {
                SqlBuilder SQL = new SqlBuilder(dberp);
                SQL.Clear();
                // A match needs all four product IDs to be equal. Both the JJ and the BJ columns
                // of the target receive the source's BJ values.
                SQL.Add(" merge into XLXSJGBMX tar ");
                SQL.Add(" using   ");
                SQL.Add("           (select b.XLXSJGBMX_XLXHID,b.XLXSJGBMX_XLGGID,b.XLXSJGBMX_XLBZID,b.XLXSJGBMX_DYDJID, b.XLXSJGBMX_WSBJ,b.XLXSJGBMX_HSBJ,");
                SQL.Add("           b.XLXSJGBMX_WSBJM,b.XLXSJGBMX_HSBJM,b.XLXSJGBMX_JLDW from XLXSJGBMX b where 1 = 1  ");
                SQL.Add("                and b.XLXSJGBMX_JGBID = :pKey ");
                SQL.Add("            ) sor  ");
                SQL.Add(" on( ");
                SQL.Add("           tar.XLXSJGBMX_JGBID=:pJGBID ");
                SQL.Add("           and tar.XLXSJGBMX_XLXHID=sor.XLXSJGBMX_XLXHID ");
                SQL.Add("           and tar.XLXSJGBMX_XLGGID=sor.XLXSJGBMX_XLGGID ");
                SQL.Add("           and tar.XLXSJGBMX_XLBZID=sor.XLXSJGBMX_XLBZID ");
                SQL.Add("           and tar.XLXSJGBMX_DYDJID=sor.XLXSJGBMX_DYDJID ");
                SQL.Add(" ) ");
                // The statement has no WHEN NOT MATCHED branch, so only existing target products
                // change. When several listed IDs hold the same product, the one executed last
                // wins.
                SQL.Add(" when matched then update set tar.XLXSJGBMX_WSJJ = sor.XLXSJGBMX_WSBJ, tar.XLXSJGBMX_HSJJ = sor.XLXSJGBMX_HSBJ, ");
                SQL.Add(" tar.XLXSJGBMX_WSBJ = sor.XLXSJGBMX_WSBJ, tar.XLXSJGBMX_HSBJ = sor.XLXSJGBMX_HSBJ,");
                SQL.Add(" tar.XLXSJGBMX_WSJJM =  sor.XLXSJGBMX_WSBJM, tar.XLXSJGBMX_HSJJM=sor.XLXSJGBMX_HSBJM,");
                SQL.Add(" tar.XLXSJGBMX_WSBJM =  sor.XLXSJGBMX_WSBJM, tar.XLXSJGBMX_HSBJM=sor.XLXSJGBMX_HSBJM,");
                SQL.Add(" tar.XLXSJGBMX_JLDW = sor.XLXSJGBMX_JLDW,tar.XLXSJGBMX_WHR = :XLXSJGBMX_WHR, tar.XLXSJGBMX_WHRID = :XLXSJGBMX_WHRID, tar.XLXSJGBMX_WHSJ=:XLXSJGBMX_WHSJ ");
                SQL.ParamByName("pJGBID").Value = sJGBID;
                SQL.ParamByName("XLXSJGBMX_WHR").Value = tSession.UserName;
                SQL.ParamByName("XLXSJGBMX_WHRID").Value = tSession.UserId;
                SQL.ParamByName("XLXSJGBMX_WHSJ").Value = CMISproConvert.ConvertTime(DateTime.Now);
                
                // The same statement text is reused for each listed ID. Only the pKey parameter
                // changes between executions.
                foreach (string strKEY in dictJGBIDS.Keys)
                {
                    MacLog.TraceFormat(string.Format("TBCLCB_CCJasJJ-Merge-Begin"));
                    SQL.ParamByName("pKey").Value = strKEY;
                    dberp.ExecSQL(SQL);
                    MacLog.TraceFormat(string.Format("TBCLCB_CCJasJJ-Merge-End"));
                }
                XLBJDUtils.SyncSpecHistoryByPriceGroup(dberp, tSession, sJGBID);
            }
 
        }
        /// <summary>
        /// Copies into sJGBID the rows of each listed ID whose four-ID product key is not yet
        /// present in the target, and sets both the JJ and BJ prices from the source BJ prices.
        /// Existing target rows are left unchanged.
        /// </summary>
        public static void InsertCLCB_CCJasJJ(TDatabase dberp, CMISproSession tSession, string sJGBID, string sJGBIDS)
        {
            Dictionary<string, string> dictJGBIDS = new Dictionary<string, string>();
            if (!sJGBIDS.Equals(""))
            {
                string[] strJGBIDS = sJGBIDS.Split(',');
                // Keys are deduplicated in list order, keeping the first occurrence.
                foreach (string strKey in strJGBIDS)
                    if (!dictJGBIDS.ContainsKey(strKey))
                        dictJGBIDS.Add(strKey, strKey);
            }
            if (dictJGBIDS.Count > 0)
            {
                SqlBuilder SQL = new SqlBuilder(dberp);
                SQL.Clear();
                SQL.Add("  insert into XLXSJGBMX( XLXSJGBMX_JGBID,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,XLXSJGBMX_XH, ");
                SQL.Add("  XLXSJGBMX_YXQS,XLXSJGBMX_YXQZ,XLXSJGBMX_JLDW, XLXSJGBMX_WHR, XLXSJGBMX_WHRID, XLXSJGBMX_WHSJ, ");
                SQL.Add("  XLXSJGBMX_HSJJ, XLXSJGBMX_WSJJ,XLXSJGBMX_HSBJ, XLXSJGBMX_WSBJ,XLXSJGBMX_HSJJM,XLXSJGBMX_HSBJM,XLXSJGBMX_WSJJM,XLXSJGBMX_WSBJM) ");
                SQL.Add("  select :pXLXSJGBMX_JGBID,a.XLXSJGBMX_XLXHID,a.XLXSJGBMX_XLGGID,a.XLXSJGBMX_XLBZID,a.XLXSJGBMX_DYDJID, ");
                // New rows are numbered after the target's current max, in source XH order. For
                // example, a max of 12 and 3 new rows give 13, 14 and 15.
                SQL.Add("  :pMaxXH + row_number() over(order by a.XLXSJGBMX_XH) as XH,");
                SQL.Add("  a.XLXSJGBMX_YXQS,a.XLXSJGBMX_YXQZ,a.XLXSJGBMX_JLDW, :XLXSJGBMX_WHR, :XLXSJGBMX_WHRID, :XLXSJGBMX_WHSJ,  ");
                SQL.Add("  a.XLXSJGBMX_HSBJ, a.XLXSJGBMX_WSBJ,a.XLXSJGBMX_HSBJ, a.XLXSJGBMX_WSBJ,a.XLXSJGBMX_HSBJM,a.XLXSJGBMX_HSBJM,a.XLXSJGBMX_WSBJM,a.XLXSJGBMX_WSBJM");
                SQL.Add("  from XLXSJGBMX a ");
                SQL.Add("  left join  XLXSJGBMX b  ");
                SQL.Add("  on  b.XLXSJGBMX_JGBID= :pXLXSJGBMX_JGBID   ");
                SQL.Add("  and b.XLXSJGBMX_XLXHID=a.XLXSJGBMX_XLXHID   ");
                SQL.Add("  and b.XLXSJGBMX_XLGGID=a.XLXSJGBMX_XLGGID   ");
                SQL.Add("  and b.XLXSJGBMX_XLBZID=a.XLXSJGBMX_XLBZID   ");
                SQL.Add("  and b.XLXSJGBMX_DYDJID=a.XLXSJGBMX_DYDJID   ");
                SQL.Add("  where 1 = 1  ");
                // The left join on the target with "b ... is null" keeps only source products
                // missing from sJGBID.
                SQL.Add("  and a.XLXSJGBMX_JGBID = :pJGBID and b.XLXSJGBMX_JGBID is null ");
                SQL.ParamByName("pXLXSJGBMX_JGBID").Value = sJGBID;
                SQL.ParamByName("XLXSJGBMX_WHR").Value = tSession.UserName;
                SQL.ParamByName("XLXSJGBMX_WHRID").Value = tSession.UserId;
                SQL.ParamByName("XLXSJGBMX_WHSJ").Value = CMISproConvert.ConvertTime(DateTime.Now);

                SqlBuilder QSQL = new SqlBuilder(dberp);
                // The max is queried again for each listed ID. Rows inserted from one ID therefore
                // shift the numbering of the next, and their products are skipped when the next ID
                // holds them too.
                foreach (string strKEY in dictJGBIDS.Keys)
                {
                    QSQL.Clear();
                    // isnull turns an empty target into 0, so its first copied row is numbered 1.
                    QSQL.Add("select isnull(max(XLXSJGBMX_XH),0.0) from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID");
                    QSQL.ParamByName("pJGBID").Value = sJGBID;
                    DataSet ante = dberp.OpenDataSet(QSQL);
                    double  iMaxXH = 0;
                    if(ante.Tables[0].Rows.Count>0)
                    {
                        iMaxXH=CMISproConvert.StrToFloat(ante.Tables[0].Rows[0][0].ToString(),0);
                    }
                    SQL.ParamByName("pMaxXH").Value = iMaxXH;
                    SQL.ParamByName("pJGBID").Value = strKEY;
                    MacLog.TraceFormat(string.Format("InsertCLCB_CCJasJJ-MaxXH:{0}-Begin",iMaxXH ));
                    dberp.ExecSQL(SQL);
                    MacLog.TraceFormat(string.Format("InsertCLCB_CCJasJJ-MaxXH:{0}-End", iMaxXH));
                }
                XLBJDUtils.SyncSpecHistoryByPriceGroup(dberp, tSession, sJGBID);
            }
   
        }
        /// <summary>
        /// Zeroes all eight price columns of every row under sJGBID whose SYXH is 0. Rows with SYXH
        /// &gt; 0 keep their prices. No history sync follows.
        /// </summary>
        public static void TBCLCB_ClearJG(TDatabase dberp, string sJGBID)
        {
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add(" update XLXSJGBMX set XLXSJGBMX_WSJJ = 0,XLXSJGBMX_HSJJ = 0,XLXSJGBMX_WSBJ = 0,XLXSJGBMX_HSBJ = 0, ");
            SQL.Add(" XLXSJGBMX_WSJJM = 0,XLXSJGBMX_HSJJM = 0,XLXSJGBMX_WSBJM = 0,XLXSJGBMX_HSBJM = 0 ");
            SQL.Add(" where XLXSJGBMX_JGBID = :pJGBID and XLXSJGBMX_SYXH=0 ");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            dberp.ExecSQL(SQL);
        }
        /// <summary>
        /// Returns the trimmed XLXSJGB_JGBIDS of the header matching both the ID and sMXBH, or ""
        /// when there is none. That is the comma-separated form the merge and copy methods split.
        /// </summary>
        private string  GetJGBIDS(string sJGBID,string sMXBH)
        {
            string sJGBIDS = "";
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add(" select XLXSJGB_JGBIDS from XLXSJGB where XLXSJGB_JGBID = :pJGBID and XLXSJGB_MXBH = :pMXBH ");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            SQL.ParamByName("pMXBH").Value = sMXBH;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
                sJGBIDS = ds.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
            return sJGBIDS;
        }

        /// <summary>
        /// True only when the module is active and the session user's right on it has Open set. A
        /// non-numeric sUMID is passed on as whatever StrToInt returns.
        /// </summary>
        private bool CheckModule(string sUMID)
        {
            int iUMID = CMISproConvert.StrToInt(sUMID);
            UserRight _userRight = OpRightUtils.GetUserRight(tSession.UserId, iUMID);
            return DSActiveModule.IsActiveModule(iUMID) && _userRight.Open;
        }

        /// <summary>
        /// Each button is shown exactly when CheckModule passes for its module ID.
        /// </summary>
        private void SetBtnVisble()
        {
            if (CheckModule("100860091"))
                PriceBindingButton.Visible = true;
            else
                PriceBindingButton.Visible = false; 

            if (CheckModule("100860097"))
                ReviseProductButton.Visible = true;
            else
                ReviseProductButton.Visible = false; 
        }

        /// <summary>
        /// Returns a conversion factor between two unit names, or 0 when the pair is not listed,
        /// such as a length paired with a weight.
        /// </summary>
        private double GetHSBL(string sSource, string sTarget)
        {
            double Rslt = 0;
            // Chinese unit names are normalized first to M, Km, T and Kg, so that either spelling
            // matches the table below. The comparisons are case-sensitive, so "KM" is not
            // recognized.
            if (sSource.Equals("米")) sSource = "M";
            if (sSource.Equals("千米")) sSource = "Km";
            if (sTarget.Equals("米")) sTarget = "M";
            if (sTarget.Equals("千米")) sTarget = "Km";

            if (sSource.Equals("吨")) sSource = "T";
            if (sSource.Equals("千克")|| sSource.Equals("公斤")) sSource = "Kg";
            if (sTarget.Equals("吨")) sTarget = "T";
            if (sTarget.Equals("千克") || sTarget.Equals("公斤")) sTarget = "Kg";

            // Fixed pairs: M to Km and Kg to T give 1000, and their reverses give 0.001. 卷 pairs
            // with M at 0.01 and 100, and with Km at 10 and 0.1.
            if (sSource.Equals("M") && sTarget.Equals("Km"))
            {
                Rslt = 1000;
            }

            if (sSource.Equals("Km") && sTarget.Equals("M"))
            {
                Rslt = 0.001;
            }

            if (sSource.Equals("Kg") && sTarget.Equals("T"))
            {
                Rslt = 1000;
            }

            if (sSource.Equals("T") && sTarget.Equals("Kg"))
            {
                Rslt = 0.001;
            }
            if (sSource.Equals("卷") && sTarget.Equals("M"))
            {
                Rslt = 0.01;
            }
            if (sSource.Equals("M") && sTarget.Equals("卷"))
            {
                Rslt = 100;
            }
            if (sSource.Equals("Km") && sTarget.Equals("卷"))
            {
                Rslt = 0.1;
            }

            if (sSource.Equals("卷") && sTarget.Equals("Km"))
            {
                Rslt = 10;
            }
            // Checked last, so identical units give 1 even when the name is not one of those
            // listed.
            if (sSource.Equals(sTarget))
            {
                Rslt = 1;
            }
            return Rslt;
        }
        /// <summary>
        /// Rewrites the product IDs of the current detail rows using the mapping rows of
        /// XLXSBJYLZDMX, and rolls everything back if the rewrite leaves two rows with the same
        /// product.
        /// </summary>
        protected void btnBJCPXD_Click(object sender, EventArgs e)
        {
            string strMXBH = DetailCodeField.Value.Trim();
            string strJGBID = txtJGBID.Value.Trim();
            // When the text field is empty, the ID comes from the query entity, and a non-empty
            // JGBID page parameter overrides that.
            if (strJGBID.Equals(""))
            {
                InitEntityByCondition();
                string strNEWJGBID = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                string strNEWMXBH = CurQueryEntity.FieldByName("MXBH").Value.Trim();
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
                {
                    strNEWJGBID = PageParam.GetRTrimString("JGBID");
                    strNEWMXBH = PageParam.GetRTrimString("MXBH");
                }
                strMXBH = strNEWMXBH;
                strJGBID = strNEWJGBID;
            }

            if (strJGBID.Equals(""))
            {
                ShowMessage("请先查询价格表！");
                return;
            }
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            // The merge, the duplicate check and the sync share one transaction. Any exception in
            // them undoes all three.
            dberp.BeginTrans();
            try
            {
                SQL.Clear();
                // Each target row whose four product IDs match a mapping row's BJD columns takes
                // the mapping's plain XLXHID, XLGGID, XLBZID and DYDJID.
                SQL.Add(@"merge into XLXSJGBMX tar
                                using (select XLXSBJYLZDMX_BJDXLXHID as BJDXLXHID,XLXSBJYLZDMX_BJDXLGGID as BJDXLGGID,
							                                  XLXSBJYLZDMX_BJDXLBZID as BJDXLBZID,XLXSBJYLZDMX_BJDDYDJID as BJDDYDJID,
							                                  XLXSBJYLZDMX_XLXHID as XLXHID,XLXSBJYLZDMX_XLGGID as XLGGID,
							                                  XLXSBJYLZDMX_XLBZID as XLBZID,XLXSBJYLZDMX_DYDJID as DYDJID
                                from XLXSBJYLZDMX
                                where XLXSBJYLZDMX_SQDH='0000000000' )sor on 
                                (
	                                tar.XLXSJGBMX_JGBID=:pJGBID
	                                and XLXSJGBMX_XLXHID=sor.BJDXLXHID
	                                and XLXSJGBMX_XLGGID=sor.BJDXLGGID
	                                and XLXSJGBMX_DYDJID=sor.BJDDYDJID
	                                and XLXSJGBMX_XLBZID=sor.BJDXLBZID
                                )
                                when matched then update set XLXSJGBMX_XLXHID=sor.XLXHID,XLXSJGBMX_XLGGID=sor.XLGGID,XLXSJGBMX_DYDJID=sor.DYDJID,XLXSJGBMX_XLBZID=sor.XLBZID");
                SQL.ParamByName("pJGBID").Value = strJGBID;
                dberp.ExecSQL(SQL);
                SQL.Clear();
                // Looks for any product key now held by more than one row. Only the first such
                // group is read.
                SQL.Add(@"select top 1 XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID 
                           from XLXSJGBMX where XLXSJGBMX_JGBID=:pJGBID 
                          group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID
                          having (count(1)>1)");
                SQL.ParamByName("pJGBID").Value = strJGBID;
                DataSet dsRepw = dberp.OpenDataSet(SQL);
                if (dsRepw.Tables[0].Rows.Count > 0)
                {
                    string strXLXH=dsRepw.Tables[0].Rows[0]["XLXSJGBMX_XLXHID"].ToString().Trim();
                    string strXLGG=dsRepw.Tables[0].Rows[0]["XLXSJGBMX_XLGGID"].ToString().Trim();
                    string strXLBZ=dsRepw.Tables[0].Rows[0]["XLXSJGBMX_XLBZID"].ToString().Trim();
                    string strDYDJ=dsRepw.Tables[0].Rows[0]["XLXSJGBMX_DYDJID"].ToString().Trim();
                    // Throwing sends control to the catch block, so the rewrite is rolled back and
                    // the message names the four IDs.
                    throw new Exception(string.Format("修订后将产生重复产品{0}、{1}、{2}、{3}!", strXLXH, strXLGG, strXLBZ, strDYDJ));
                }
                // The sync runs before the commit and is undone with everything else if the commit
                // is never reached.
                XLBJDUtils.SyncSpecHistoryByPriceGroup(dberp, tSession, strJGBID);
                dberp.CommitTrans();
                ShowMessage("报价产品修订成功！");
                btnRefresh_Click(null, null);
            }
            catch (Exception ex)
            {
                // The exception's message is shown to the user and the grid is not refreshed.
                dberp.RollbackTrans();
                ShowMessage(ex.Message);
            }
        }
        /// <summary>
        /// Opens module 100860091, the same ID that decides whether PriceBindingButton is shown,
        /// passing MXBH and JGBID.
        /// </summary>
        protected void btnJGBBD_Click(object sender, EventArgs e)
        { 
            InitEntityByCondition();
            TPageParams tParam = new TPageParams();
            tParam.UrlPath = "XLXSJGBBDList.aspx";
            string strNEWJGBID = CurQueryEntity.FieldByName("JGBID").Value.Trim();
            string strNEWMXBH  = CurQueryEntity.FieldByName("MXBH").Value.Trim();
            // Unlike the other handlers, this one ignores the text field and always starts from
            // the query entity.
            if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
            {
                strNEWJGBID = PageParam.GetRTrimString("JGBID");
                strNEWMXBH  = PageParam.GetRTrimString("MXBH");
            }
            tParam.AddString("MXBH", strNEWMXBH);
            tParam.AddString("JGBID", strNEWJGBID);
            OpenModuleDialog(100860091, tParam);
        }
        /// <summary>
        /// Opens the XLJGB_PLSZList page for the current ID together with its JSBLFS mode.
        /// </summary>
        protected void btnPLSZ_Click(object sender, EventArgs e)
        {

            string strMXBH = DetailCodeField.Value.Trim();
            string strJGBID = txtJGBID.Value.Trim();
            if (strJGBID.Equals(""))
            {
                InitEntityByCondition();
                string strNEWJGBID = CurQueryEntity.FieldByName("JGBID").Value.Trim();
                string strNEWMXBH = CurQueryEntity.FieldByName("MXBH").Value.Trim();
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("JGBID")))
                {
                    strNEWJGBID = PageParam.GetRTrimString("JGBID");
                    strNEWMXBH = PageParam.GetRTrimString("MXBH");
                }
                strMXBH = strNEWMXBH;
                strJGBID = strNEWJGBID;
            }

            if (strJGBID.Equals(""))
            {
                ShowMessage("请先查询价格表！");
                return;
            }

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            // Both MXBH and the ID must match a header row.
            SQL.Add("select XLXSJGB_TJYS,XLXSJGB_JGBIDS,XLXSJGB_JSBLFS as JSBLFS from XLXSJGB where XLXSJGB_MXBH=:pMXBH and XLXSJGB_JGBID=:pJGBID ");
            SQL.ParamByName("pMXBH").Value = strMXBH;
            SQL.ParamByName("pJGBID").Value = strJGBID;
            DataSet ds = dberp.OpenDataSet(SQL);
            // When no header row matches, the handler returns without opening anything and without
            // showing a message.
            if (ds.Tables[0].Rows.Count > 0)
            {
                TPageParams tParam = new TPageParams();
                tParam.UrlPath = "XLJGB_PLSZList.aspx";
                tParam.AddString("XLXSJGBMX_JGBID", strJGBID);
                tParam.AddString("JSBLFS", ds.Tables[0].Rows[0]["JSBLFS"].ToString().Trim());
                // Passes the refresh button's client ID to the dialog page.
                tParam.AddString("btnRefresh1CID", btnRefresh.ClientID);
                OpenDialog(tParam);
            }
        }
    }
}
