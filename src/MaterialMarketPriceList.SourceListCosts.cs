/*
 * Reads and rewrites rows of the XLXSJGBMX price detail table on a TDatabase connection.
 * GetItemSettlementMethods maps each XLXSJGBYZ_YZID linked to one JGBID to its XLXSTZYZ_JJFS
 * value. TryUpdateCostPrices first rejects source tables with repeated item keys, then copies
 * quoted prices into the JJ price columns of one target table and calls SaveOrderDetail.
 * UpdateCLCB_TJYS adds one table's quoted prices onto another table's matching rows. All the
 * merges match rows on the same four ids: XLXHID, XLGGID, XLBZID and DYDJID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC.N_HTML;
using BraraRia.N_CONTROL.N_WINFORM;
using System.Windows.Forms;
using System.Security.Cryptography;
using BraraRia.N_PUBLIC.N_COMMON;
using BraraRia.N_MISPRO.N_FORM;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;

namespace BraraRia.CableSalesQuote
{
    public partial class MaterialMarketPriceList : OperationBase
    {
        /// <summary>
        /// 取母价格表要转入的价格方式
        /// </summary>
        public static Dictionary<string, string> GetItemSettlementMethods(string sJGBID)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            // This method opens its own DBERP connection, unlike the other two, which take one
            // from the caller.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SqlString = new SqlBuilder(dberp);

            SqlString.Clear();
            SqlString.Add(" SELECT XLXSJGBYZ_YZID,XLXSTZYZ_JJFS  ");
            SqlString.Add(" FROM XLXSJGBYZ ");
            // The LEFT JOIN keeps ids that have no JZJ row in XLXSTZYZ; their JJFS column is
            // DBNull, which ToString turns into an empty string in the result.
            SqlString.Add(" LEFT JOIN XLXSTZYZ ON XLXSTZYZ_YZID = XLXSJGBYZ_YZID AND XLXSTZYZ_MXBH='JZJ'  ");
            SqlString.Add(" WHERE XLXSJGBYZ_JGBID = :pJGBID ");
            SqlString.ParamByName("pJGBID").Value = sJGBID;

            DataSet dltemp = dberp.OpenDataSet(SqlString);
            result.Clear();

            for (int iRow = 0; iRow < dltemp.Tables[0].Rows.Count; iRow++)
            {
                // Keys are trimmed, and if an id appears more than once, the first row's value is
                // kept and later rows are skipped, so Add never throws on a duplicate key.
                if (result.ContainsKey(dltemp.Tables[0].Rows[iRow]["XLXSJGBYZ_YZID"].ToString().Trim()) == false) result.Add(dltemp.Tables[0].Rows[iRow]["XLXSJGBYZ_YZID"].ToString().Trim(), dltemp.Tables[0].Rows[iRow]["XLXSTZYZ_JJFS"].ToString().Trim());
            }
            return result;
        }



        /// <summary>
        /// 把报价的结果导入成本。
        /// </summary>
        public static bool TryUpdateCostPrices(TDatabase dberp, string sMXBH, string sJGBID, string sJGBIDS, int iXSWS, string sJSBLFS, string sWHRID, string sWHR, string sBJU003)
        {
            //判断结果里是否有重复项
            SqlBuilder SqlString = new SqlBuilder(dberp);

            SqlString.Clear();
            // Any four-id key that occurs more than once among the rows selected by the sJGBIDS
            // condition shows up here, whether the repeats come from one table or from several.
            SqlString.Add("    select XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID ");
            SqlString.Add("        from XLXSJGBMX ");
            SqlString.Add("        where 1 = 1 AND " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGBIDS));
            SqlString.Add("            group by XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID ");
            SqlString.Add("            having count(XLXSJGBMX_XLXHID)>1 ");

            DataSet dltemp = dberp.OpenDataSet(SqlString);
            // A repeated key stops the method before anything is written, because the merge below
            // would then match one target row against several source rows and fail.
            if (dltemp.Tables[0].Rows.Count > 0)
            {
                return false;
            }
            else
            {
                try
                {
                    SqlString.Clear();
                    SqlString.Add(" merge into XLXSJGBMX tar ");
                    SqlString.Add(" using   ");
                    SqlString.Add("           (select b.XLXSJGBMX_XLXHID,b.XLXSJGBMX_XLGGID,b.XLXSJGBMX_XLBZID,b.XLXSJGBMX_DYDJID, b.XLXSJGBMX_WSBJ,b.XLXSJGBMX_HSBJ,");
                    SqlString.Add("           b.XLXSJGBMX_HSBJM,b.XLXSJGBMX_WSBJM from XLXSJGBMX b where 1 = 1  ");
                    SqlString.Add("                AND " + CMISproDataBase.GetWhereEqual("b.XLXSJGBMX_JGBID", sJGBIDS));
                    SqlString.Add("            ) sor  ");
                    SqlString.Add(" on(  ");
                    // Only rows of the single target table sJGBID are updated, while the source
                    // may span every table in sJGBIDS.
                    SqlString.Add(" tar.XLXSJGBMX_JGBID=:pJGBID ");
                    SqlString.Add("           and tar.XLXSJGBMX_XLXHID=sor.XLXSJGBMX_XLXHID ");
                    SqlString.Add("           and tar.XLXSJGBMX_XLGGID=sor.XLXSJGBMX_XLGGID ");
                    SqlString.Add("           and tar.XLXSJGBMX_XLBZID=sor.XLXSJGBMX_XLBZID ");
                    SqlString.Add("           and tar.XLXSJGBMX_DYDJID=sor.XLXSJGBMX_DYDJID ");
                    SqlString.Add(" )  ");
                    // Quoted prices (BJ, BJM) become the JJ and JJM prices. Target rows with no
                    // matching source keep their old values, and no rows are inserted.
                    SqlString.Add(" when matched then update set XLXSJGBMX_WSJJ =  sor.XLXSJGBMX_WSBJ, XLXSJGBMX_HSJJ=sor.XLXSJGBMX_HSBJ, XLXSJGBMX_WSJJM =  sor.XLXSJGBMX_WSBJM, XLXSJGBMX_HSJJM=sor.XLXSJGBMX_HSBJM");
                    SqlString.ParamByName("pJGBID").Value = sJGBID;
                    dberp.ExecSQL(SqlString);

                    // SaveOrderDetail runs only after the merge succeeds. An exception from either
                    // call is caught below and reported as false, the same result as a duplicate.
                    SaveOrderDetail(dberp, sMXBH, sJGBID, false, iXSWS, sJSBLFS, sWHRID, sWHR, sBJU003);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 修改更改成本的拼单价格，把明细的报价加起来
        /// </summary>
        public static void UpdateCLCB_TJYS(TDatabase dberp, string sMXBH, string sJGBID, string sJGBIDS, string sTJYS)
        {
            SqlBuilder SqlString = new SqlBuilder(dberp);

            SqlString.Clear();
            SqlString.Clear();
            SqlString.Add(" merge into XLXSJGBMX tar ");
            SqlString.Add(" using  ");
            SqlString.Add(" (");
            SqlString.Add("  select XLXSJGBMX_JGBID,XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID, ");
            SqlString.Add("  XLXSJGBMX_HSJJ,XLXSJGBMX_WSJJ,XLXSJGBMX_WSBJM,XLXSJGBMX_HSBJM, ");
            SqlString.Add("  XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ from XLXSJGBMX ");
            // Here sJGBIDS is bound as one equality parameter, not passed to GetWhereEqual as in
            // TryUpdateCostPrices.
            SqlString.Add("  where XLXSJGBMX_JGBID=:pOLDJGBID");
            SqlString.Add("   ) sor ");
            SqlString.Add(" on( ");
            SqlString.Add("  tar.XLXSJGBMX_JGBID = :pNEWJGBID ");
            SqlString.Add("  and sor.XLXSJGBMX_XLXHID = tar.XLXSJGBMX_XLXHID ");
            SqlString.Add("  and sor.XLXSJGBMX_XLGGID = tar.XLXSJGBMX_XLGGID ");
            SqlString.Add("  and sor.XLXSJGBMX_XLBZID = tar.XLXSJGBMX_XLBZID ");
            SqlString.Add("  and sor.XLXSJGBMX_DYDJID = tar.XLXSJGBMX_DYDJID ");
            // Only target rows with SYXH equal to 0 are changed.
            SqlString.Add("  and tar.XLXSJGBMX_SYXH=0 ");
            SqlString.Add(" ) ");
            SqlString.Add(" when matched then update set ");
            // Right-hand sides use pre-update values, so each JJ column and its BJ column receive
            // the same sum. Example: target HSBJ 10, source HSBJ 5 gives HSJJ 15 and HSBJ 15. A
            // second run adds 5 again, giving 20, and a NULL on either side makes the sum NULL.
            SqlString.Add(" tar.XLXSJGBMX_HSJJ = tar.XLXSJGBMX_HSBJ + sor.XLXSJGBMX_HSBJ,    ");
            SqlString.Add(" tar.XLXSJGBMX_WSJJ = tar.XLXSJGBMX_WSBJ + sor.XLXSJGBMX_WSBJ,    ");
            SqlString.Add(" tar.XLXSJGBMX_HSBJ = tar.XLXSJGBMX_HSBJ + sor.XLXSJGBMX_HSBJ,    ");
            SqlString.Add(" tar.XLXSJGBMX_WSBJ = tar.XLXSJGBMX_WSBJ + sor.XLXSJGBMX_WSBJ,    ");
            SqlString.Add(" tar.XLXSJGBMX_HSJJM = tar.XLXSJGBMX_HSBJM + sor.XLXSJGBMX_HSBJM,    ");
            SqlString.Add(" tar.XLXSJGBMX_WSJJM = tar.XLXSJGBMX_WSBJM + sor.XLXSJGBMX_WSBJM,    ");
            SqlString.Add(" tar.XLXSJGBMX_HSBJM = tar.XLXSJGBMX_HSBJM + sor.XLXSJGBMX_HSBJM,    ");
            SqlString.Add(" tar.XLXSJGBMX_WSBJM = tar.XLXSJGBMX_WSBJM + sor.XLXSJGBMX_WSBJM     ");

            SqlString.ParamByName("pOLDJGBID").Value = sJGBIDS;
            SqlString.ParamByName("pNEWJGBID").Value = sJGBID;
            dberp.ExecSQL(SqlString);
        }
    }
}
