/*
 * Recalculates the prices on a quote's detail rows after factor values or the quoted quantity
 * change, and finds detail rows that share the same product attributes. GetMultiYSList returns the
 * sequence numbers of rows whose four product IDs match a reference row. CalcAfterBJDYZZChange
 * reads the quote header, resets adjustment columns on the filtered rows, and calls UpdateBJDMX.
 * Depending on the category formulas it then calls UpdateZDXJGS and UpdateJSJGS, and it finishes
 * with the header update UpdateXLXSBJD. CalcWithBJSLChange first writes the new quantity and
 * material weight through a MERGE, then either re-adds factor values and delegates to
 * CalcAfterBJDYZZChange, or runs the detail and header updates directly. Both calculation methods
 * use a caller-owned connection and SqlBuilder, clear the builder before each statement they
 * build, and rethrow any failure with its message copied into sErrMsg.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using System.Data;
using System.Web;
namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDCalcUtils
    {
        #region GetMultiYSList

        /// <summary>
        /// 获取与指定序号明细同型号、规格、包装、电压等级的明细序号列表（逗号分隔）
        /// </summary>
        public static string GetMultiYSList(string sBJDID, string sXH)
        {

            // Sequence numbers are appended with a trailing comma, which is trimmed at the end;
            // when no row matches, the result is an empty string.
            string resultXH = "";

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");

            SqlBuilder SQL = new SqlBuilder(dberp);

            SQL.Clear();
            // The rows picked by GetWhereEqual on sXH act as the reference. Any row of the same
            // quote that matches a reference row's model, spec, packaging and voltage-level IDs is
            // returned, including the reference row itself. Because SQL equality never matches
            // NULL, a row with a null value in any of those four IDs is never returned.
            SQL.Add(" select XLXSBJDMX_XH from XLXSBJDMX a where a.XLXSBJDMX_BJDID = :pBJDID ");
            SQL.Add(" and exists(select 1 from XLXSBJDMX b where b.XLXSBJDMX_BJDID = :pBJDID ");
            SQL.Add(" and " + CMISproDataBase.GetWhereEqual("b.XLXSBJDMX_XH", sXH));
            SQL.Add(" and b.XLXSBJDMX_XLXHID = a.XLXSBJDMX_XLXHID and b.XLXSBJDMX_XLGGID = a.XLXSBJDMX_XLGGID ");
            SQL.Add(" and b.XLXSBJDMX_XLBZID = a.XLXSBJDMX_XLBZID and b.XLXSBJDMX_DYDJID = a.XLXSBJDMX_DYDJID ) ");


            // Only the quote ID is bound as a parameter; the sXH condition is already embedded in
            // the text by GetWhereEqual.
            SQL.ParamByName("pBJDID").Value = sBJDID;

            DataSet ds = dberp.OpenDataSet(SQL);

            if (ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Example: matching rows with sequence numbers 1, 3 and 4 build "1,3,4,",
                    // which the TrimEnd below turns into "1,3,4". The query has no ORDER BY, so
                    // the order is whatever the database returns.
                    resultXH = resultXH + dr["XLXSBJDMX_XH"].ToString().Trim() + ",";
                }
            }

            resultXH = resultXH.TrimEnd(',');

            return resultXH;
        }


        #endregion

        #region CalcAfterBJDYZZChange
        //因子变化后重新计算明细价格，并按需重新计算最低限价公式和结算价公式
        public static void CalcAfterBJDYZZChange(TDatabase dberp, SqlBuilder SQL,
                                string sBJDID, int startBJDXH, string sBJDXHList, bool bYBJ, bool bWG, bool bFWG,
                                string sTLcpList, System.DateTime tWHSJCondition,
                                string sBJU002, string sBJU003,
                                string sWHRID, string sWHR, ref string sErrMsg)
        {
            try
            {
                // Reads the quote header joined to its price table and its category. When the
                // quote ID has no header row, the method returns without touching any detail row.
                // Only the first row of the result is used.
                SQL.Clear();
                SQL.Add("select XLXSBJD_JGBID,XLXSJGB_MXBH,XLXSJGB_JGBIDS,XLXSJGB_JGCIDS,XLXSJGB_BJLY,XLXSJGB_TJYS,XLXSJGB_JSBLFS,XLXSBJFL_XSTZZDXJ, ");
                SQL.Add(" XLXSBJD_BJFLID,XLXSBJFL_BJDHQLY,XLXSBJFL_TZCLHQ,XLXSBJFL_JGBTJYSS,XLXSBJFL_BJJCLLX,XLXSBJFL_LJJCLLX,XLXSBJFL_CPBJMRXSWS,");
                SQL.Add(" XLXSBJFL_ZDXJJCLLX,XLXSBJFL_JYF,XLXSBJFL_YFWLID,XLXSBJFL_BJHYF,XLXSBJFL_ZDXJGS,XLXSBJFL_JSJGS,");
                SQL.Add(" XLXSBJD_JZBJHS,XLXSBJD_BJRQ");
                SQL.Add(" from XLXSBJD ");
                SQL.Add(" left join XLXSJGB on XLXSJGB_JGBID=XLXSBJD_JGBID ");
                SQL.Add(" left join XLXSBJFL on XLXSBJFL_BJFLID=XLXSBJD_BJFLID");
                SQL.Add(" where XLXSBJD_BJDID=:pBJDID");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                DataSet dsX = dberp.OpenDataSet(SQL);
                if (dsX.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                // Parses sBJU002 as an integer, with 5 as the default when it is empty, and clamps
                // it to 0..8. For example "12" becomes 8 and "-1" becomes 0. Only UpdateBJDMX
                // receives this clamped value; the formula updates below get the raw sBJU002
                // string.
                int iBJS = string.IsNullOrEmpty(sBJU002) ? 5 : CMISproConvert.StrToInt(sBJU002);
                if (iBJS < 0) iBJS = 0;
                else if (iBJS > 8) iBJS = 8;

                bool bJZBJHS = dsX.Tables[0].Rows[0]["XLXSBJD_JZBJHS"].ToString().Trim().Equals("Y");
                string sBJRQ = dsX.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim();

                string sJGBID = dsX.Tables[0].Rows[0]["XLXSBJD_JGBID"].ToString().Trim();
                string sXSDXE = dsX.Tables[0].Rows[0]["XLXSJGB_MXBH"].ToString().Trim();
                string sJGBIDS = dsX.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
                string sJGCIDS = dsX.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                string sBJLY = dsX.Tables[0].Rows[0]["XLXSJGB_BJLY"].ToString().Trim();
                string sTJYS = dsX.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim();
                string sJSBLFS = dsX.Tables[0].Rows[0]["XLXSJGB_JSBLFS"].ToString().Trim();

                // These category settings supply the arguments for the detail, formula and header
                // update calls made below.
                string sBJFLID = dsX.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
                string sBJDHQLY = dsX.Tables[0].Rows[0]["XLXSBJFL_BJDHQLY"].ToString().Trim();
                string sJGBTJYSS = dsX.Tables[0].Rows[0]["XLXSBJFL_JGBTJYSS"].ToString().Trim();
                string sBJJCLLX = dsX.Tables[0].Rows[0]["XLXSBJFL_BJJCLLX"].ToString().Trim();
                string sLJJCLLX = dsX.Tables[0].Rows[0]["XLXSBJFL_LJJCLLX"].ToString().Trim();
                string sCPBJMRXSWS = dsX.Tables[0].Rows[0]["XLXSBJFL_CPBJMRXSWS"].ToString().Trim();
                string sZDXJJCLLX = dsX.Tables[0].Rows[0]["XLXSBJFL_ZDXJJCLLX"].ToString().Trim();
                string sJYF = dsX.Tables[0].Rows[0]["XLXSBJFL_JYF"].ToString().Trim();
                string sYFWLID = dsX.Tables[0].Rows[0]["XLXSBJFL_YFWLID"].ToString().Trim();
                string sBJHYF = dsX.Tables[0].Rows[0]["XLXSBJFL_BJHYF"].ToString().Trim();
                string sZDXJGS = dsX.Tables[0].Rows[0]["XLXSBJFL_ZDXJGS"].ToString().Trim();
                string sXSTZZDXJ = dsX.Tables[0].Rows[0]["XLXSBJFL_XSTZZDXJ"].ToString().Trim();
                string sJSJGS = dsX.Tables[0].Rows[0]["XLXSBJFL_JSJGS"].ToString().Trim();


                // Resets CLCBJCLSDBZ to 'N' on every selected row. TZCPBJ and TZZDXJ are also
                // zeroed unless the quotation config flags PeriodAdjustPrice or PeriodAdjustMin
                // are "Y", in which case those stored adjustments are kept.
                SQL.Clear();
                SQL.Add("update XLXSBJDMX set XLXSBJDMX_CLCBJCLSDBZ='N' ");
                if (XLBJDUtils.GetQuotationConfig(100860000).PeriodAdjustPrice != "Y")
                {
                    SQL.Add(" ,XLXSBJDMX_TZCPBJ=0");
                }
                if (XLBJDUtils.GetQuotationConfig(100860000).PeriodAdjustMin != "Y")
                {
                    SQL.Add(" ,XLXSBJDMX_TZZDXJ=0");
                }
                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
                // The lower bound on sequence number and the optional filters below select the
                // rows to recalculate. The same filters are passed to UpdateBJDMX so that it works
                // on exactly the rows reset here.
                SQL.Add("   and XLXSBJDMX_XH>=:pstartBJDXH");
                // An empty sBJDXHList means the rows are not restricted to a list of sequence
                // numbers.
                if (!sBJDXHList.Equals("")) SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                if (bYBJ) SQL.Add(" and XLXSBJDMX_JGBBJ<>0.0");
                // The bWG and bFWG conditions exclude each other, so when both flags are set no
                // row passes the filter.
                if (bWG) SQL.Add(" and XLXSBJDMX_WGCPBZ='Y'");
                if (bFWG) SQL.Add(" and XLXSBJDMX_WGCPBZ<>'Y' ");
                if (!sTLcpList.Equals(""))
                {
                    // Keeps only rows whose upper-cased model ID appears in XLXHB with a DTCLID
                    // taken from sTLcpList.
                    SQL.Add(" and exists(select 1 from XLXHB where XLXHB_XLXHID=UPPER(XLXSBJDMX_XLXHID) and " +
                           CMISproDataBase.GetWhereEqual("XLXHB_DTCLID", sTLcpList) + ") ");
                }
                // DateTime.MinValue means no time filter; any other value keeps only rows whose
                // WHSJ equals it exactly.
                if (tWHSJCondition != DateTime.MinValue)
                {
                    SQL.Add(" and XLXSBJDMX_WHSJ=:pWHSJ");
                    SQL.ParamByName("pWHSJ").Value = tWHSJCondition;
                }

                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pstartBJDXH").Value = startBJDXH;

                dberp.ExecSQL(SQL);
                // On the Oracle driver the open transaction is committed and a new one is started,
                // so this reset is durable before the next step. It also means a later failure
                // cannot roll back this reset or anything the caller did earlier in the same
                // transaction.
                if (dberp.DriverName == "ORACLE")
                {
                    if (dberp.InTransaction)
                    {
                        dberp.CommitTrans();
                        dberp.BeginTrans();
                    }
                }




                // Recomputes the detail prices with the clamped iBJS and the same row filters,
                // including the model-list and time filters.
                XLBJDUtils.UpdateBJDMX(dberp, SQL, sBJFLID, sBJDID,
                    iBJS, sBJJCLLX, sLJJCLLX, sCPBJMRXSWS,
                    sBJDXHList, startBJDXH, bYBJ, bWG, bFWG, sTLcpList, tWHSJCondition);
                if (dberp.DriverName == "ORACLE")
                {
                    if (dberp.InTransaction)
                    {
                        dberp.CommitTrans();
                        dberp.BeginTrans();
                    }
                }

                // The minimum-price formula is recalculated only when its text contains one of the
                // tokens BJ01..BJ20 or CPBJ, or when the category's XSTZZDXJ flag is "Y". The test
                // is a plain substring search, so a formula like "CPBJ*0.9" qualifies. An empty
                // formula does not qualify unless the flag is set.
                bool bNextZDXJJS = false;
                if (sZDXJGS.Contains("BJ01")
                    || sZDXJGS.Contains("BJ02")
                    || sZDXJGS.Contains("BJ03")
                    || sZDXJGS.Contains("BJ04")
                    || sZDXJGS.Contains("BJ05")
                    || sZDXJGS.Contains("BJ06")
                    || sZDXJGS.Contains("BJ07")
                    || sZDXJGS.Contains("BJ08")
                    || sZDXJGS.Contains("BJ09")
                    || sZDXJGS.Contains("BJ10")
                    || sZDXJGS.Contains("BJ11")
                    || sZDXJGS.Contains("BJ12")
                    || sZDXJGS.Contains("BJ13")
                    || sZDXJGS.Contains("BJ14")
                    || sZDXJGS.Contains("BJ15")
                    || sZDXJGS.Contains("BJ16")
                    || sZDXJGS.Contains("BJ17")
                    || sZDXJGS.Contains("BJ18")
                    || sZDXJGS.Contains("BJ19")
                    || sZDXJGS.Contains("BJ20")
                    || sZDXJGS.Contains("CPBJ") || sXSTZZDXJ.Equals("Y"))
                {
                    // The fourth boolean argument is always false here, whatever the caller
                    // passed.
                    XLBJDUtils.UpdateZDXJGS(dberp, SQL,
                           sBJDID, sBJFLID,
                           sBJU002,
                           sBJDXHList, startBJDXH,
                           bYBJ, false, bWG,
                           bFWG,
                           sTLcpList, tWHSJCondition);

                    // Setting this flag makes a recalculated minimum-price formula force the
                    // settlement formula below to be recalculated too, even when sJSJGS contains
                    // none of the tokens.
                    bNextZDXJJS = true;
                }
                if (sJSJGS.Contains("BJ01")
                    || sJSJGS.Contains("BJ02")
                    || sJSJGS.Contains("BJ03")
                    || sJSJGS.Contains("BJ04")
                    || sJSJGS.Contains("BJ05")
                    || sJSJGS.Contains("BJ06")
                    || sJSJGS.Contains("BJ07")
                    || sJSJGS.Contains("BJ08")
                    || sJSJGS.Contains("BJ09")
                    || sJSJGS.Contains("BJ10")
                    || sJSJGS.Contains("BJ11")
                    || sJSJGS.Contains("BJ12")
                    || sJSJGS.Contains("BJ13")
                    || sJSJGS.Contains("BJ14")
                    || sJSJGS.Contains("BJ15")
                    || sJSJGS.Contains("BJ16")
                    || sJSJGS.Contains("BJ17")
                    || sJSJGS.Contains("BJ18")
                    || sJSJGS.Contains("BJ19")
                    || sJSJGS.Contains("BJ20")
                    || sJSJGS.Contains("CPBJ") || sXSTZZDXJ.Equals("Y")
                    || bNextZDXJJS)
                {
                    // Recalculates the settlement formula with the same filters and arguments that
                    // UpdateZDXJGS received.
                    XLBJDUtils.UpdateJSJGS(dberp, SQL,
                           sBJDID, sBJFLID,
                           sBJU002,
                           sBJDXHList, startBJDXH,
                           bYBJ, false, bWG,
                           bFWG,
                           sTLcpList, tWHSJCondition);

                }

                // The header-level update runs last, after all detail-row changes. The two empty
                // strings are passed for positional parameters that this method does not set.
                XLBJDUtils.UpdateXLXSBJD(dberp, SQL,
                sBJDID,
                sBJJCLLX, sLJJCLLX, sZDXJJCLLX, sJYF,
                "", "", sYFWLID, sBJHYF);
            }
            catch (Exception ex)
            {
                // Any failure, including one from the nested update calls, has its message copied
                // to sErrMsg and is rethrown as a plain Exception carrying only that message; the
                // original exception type is not carried.
                sErrMsg = ex.Message;
                throw new Exception(sErrMsg);
            }
        }

        #endregion

        #region CalcWithBJSLChange
        /// <summary>
        /// 报价数量变化后重新计算（材料重量随之变化，价格同时重新计算）
        /// </summary>
        public static void CalcWithBJSLChange(TDatabase dberp, SqlBuilder SQL,
                              double fBJSL,
                              string sBJDID, int startBJDXH, string sBJDXHList,
                              bool bYBJ, bool bWG, bool bFWG,
                              string sBJU002, string sBJU003, string sWHRID,
                              string sWHR, ref string sErrMsg)
        {
            try
            {
                // Performs the same header read as CalcAfterBJDYZZChange, but without the
                // settlement-formula and XSTZZDXJ columns. Those are re-read when the factor
                // branch below calls that method.
                SQL.Clear();
                SQL.Add("select XLXSBJD_JGBID,XLXSJGB_MXBH,XLXSJGB_JGBIDS,XLXSJGB_JGCIDS,XLXSJGB_BJLY,XLXSJGB_TJYS,XLXSJGB_JSBLFS, ");
                SQL.Add(" XLXSBJD_BJFLID,XLXSBJFL_BJDHQLY,XLXSBJFL_TZCLHQ,XLXSBJFL_JGBTJYSS,XLXSBJFL_BJJCLLX,XLXSBJFL_LJJCLLX,XLXSBJFL_CPBJMRXSWS,");
                SQL.Add(" XLXSBJFL_ZDXJJCLLX,XLXSBJFL_JYF,XLXSBJFL_YFWLID,XLXSBJFL_BJHYF,XLXSBJFL_ZDXJGS,");
                SQL.Add(" XLXSBJD_JZBJHS,XLXSBJD_BJRQ");
                SQL.Add(" from XLXSBJD ");
                SQL.Add(" left join XLXSJGB on XLXSJGB_JGBID=XLXSBJD_JGBID ");
                SQL.Add(" left join XLXSBJFL on XLXSBJFL_BJFLID=XLXSBJD_BJFLID");
                SQL.Add(" where XLXSBJD_BJDID=:pBJDID");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                DataSet dsX = dberp.OpenDataSet(SQL);
                if (dsX.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                // Applies the same parsing as before: default 5, clamped to 0..8.
                int iBJS = string.IsNullOrEmpty(sBJU002) ? 5 : CMISproConvert.StrToInt(sBJU002);
                if (iBJS < 0) iBJS = 0;
                else if (iBJS > 8) iBJS = 8;

                bool bJZBJHS = dsX.Tables[0].Rows[0]["XLXSBJD_JZBJHS"].ToString().Trim().Equals("Y");
                string sBJRQ = dsX.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim();

                string sJGBID = dsX.Tables[0].Rows[0]["XLXSBJD_JGBID"].ToString().Trim();
                string sXSDXE = dsX.Tables[0].Rows[0]["XLXSJGB_MXBH"].ToString().Trim();
                string sJGBIDS = dsX.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
                string sJGCIDS = dsX.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                string sBJLY = dsX.Tables[0].Rows[0]["XLXSJGB_BJLY"].ToString().Trim();
                string sTJYS = dsX.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim();
                string sJSBLFS = dsX.Tables[0].Rows[0]["XLXSJGB_JSBLFS"].ToString().Trim();

                string sBJFLID = dsX.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
                string sBJDHQLY = dsX.Tables[0].Rows[0]["XLXSBJFL_BJDHQLY"].ToString().Trim();
                string sJGBTJYSS = dsX.Tables[0].Rows[0]["XLXSBJFL_JGBTJYSS"].ToString().Trim();
                string sBJJCLLX = dsX.Tables[0].Rows[0]["XLXSBJFL_BJJCLLX"].ToString().Trim();
                string sLJJCLLX = dsX.Tables[0].Rows[0]["XLXSBJFL_LJJCLLX"].ToString().Trim();
                string sCPBJMRXSWS = dsX.Tables[0].Rows[0]["XLXSBJFL_CPBJMRXSWS"].ToString().Trim();
                string sZDXJJCLLX = dsX.Tables[0].Rows[0]["XLXSBJFL_ZDXJJCLLX"].ToString().Trim();
                string sJYF = dsX.Tables[0].Rows[0]["XLXSBJFL_JYF"].ToString().Trim();
                string sYFWLID = dsX.Tables[0].Rows[0]["XLXSBJFL_YFWLID"].ToString().Trim();
                string sBJHYF = dsX.Tables[0].Rows[0]["XLXSBJFL_BJHYF"].ToString().Trim();
                string sZDXJGS = dsX.Tables[0].Rows[0]["XLXSBJFL_ZDXJGS"].ToString().Trim();

                Dictionary<string, double> dicDWJLDWTD;
                // Maps extra length-unit names to multipliers. Each entry becomes one CASE branch
                // in the MERGE below.
                dicDWJLDWTD = XLBJDUtils.GetLenJLDWTD();


                SQL.Clear();
                // For each selected row, the subquery works out the material weight per quote unit
                // (DWCLZL), and the update sets CLZL to fBJSL multiplied by that value. Rows
                // measured in Kg get 1.0 and rows measured in T get 1000.0, so their CLZL is
                // simply the quantity scaled by the unit.
                SQL.Add("merge into XLXSBJDMX tar ");
                SQL.Add("using ");
                SQL.Add("( ");
                SQL.Add(" select XLXSBJDMX_XH as BJDXH,");
                SQL.Add("        (case when XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then 1.0");
                SQL.Add("             when XLXSBJDMX_JLDW in ('T', '吨') then 1000.0");

                // sBJU003 chooses how the material-list weight is scaled for length units. If it
                // is neither a kilometre nor a metre unit, no length branch is added, and
                // length-unit rows fall through to 0.0 and get a CLZL of 0.
                if (sBJU003.ToUpper().Equals("KM") || sBJU003.ToUpper().Equals("千米"))
                {
                    // Example in kilometre mode: a list weight of 250 on a row measured in M gives
                    // a DWCLZL of 0.25. A quantity of 400 then stores a CLZL of 100.
                    SQL.Add("         when XLXSBJDMX_JLDW in ('M', '米') then RoundFix(isnull(XLXSCLQD_CLZL,0.0),6)*0.001");
                    SQL.Add("         when XLXSBJDMX_JLDW in ('Km', '千米') then RoundFix(isnull(XLXSCLQD_CLZL,0.0),6)");

                    foreach (string sLen in dicDWJLDWTD.Keys)
                    {
                        // Single quotes in the unit name are doubled before it is embedded in the
                        // SQL text. These branches follow the built-in M/Km branches, and CASE
                        // takes the first branch that matches, so a dictionary key equal to a
                        // built-in unit name never takes effect.
                        SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then RoundFix(isnull(XLXSCLQD_CLZL,0.0),6)*0.001*{1} ", sLen.Replace("'", "''"), dicDWJLDWTD[sLen]));
                    }

                }
                else if (sBJU003.ToUpper().Equals("米") || sBJU003.ToUpper().Equals("M"))
                {
                    SQL.Add("         when XLXSBJDMX_JLDW in ('Km', '千米') then RoundFix(isnull(XLXSCLQD_CLZL,0.0),6)*1000.0");
                    SQL.Add("         when XLXSBJDMX_JLDW in ('M', '米') then RoundFix(isnull(XLXSCLQD_CLZL,0.0),6)");

                    foreach (string sLen in dicDWJLDWTD.Keys)
                    {
                        // In metre mode the multiplier is applied directly, while kilometre mode
                        // adds an extra 0.001. The dictionary values therefore act as metres per
                        // unit in both modes.
                        SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then RoundFix(isnull(XLXSCLQD_CLZL,0.0),6)*{1} ", sLen.Replace("'", "''"), dicDWJLDWTD[sLen]));
                    }

                }
                SQL.Add("             else 0.0 ");
                SQL.Add("         end ");
                SQL.Add("        ) as DWCLZL");
                SQL.Add("   from XLXSBJDMX");
                // The join takes material-list rows that match all four product IDs with WPID
                // 'ZZZZ'. A row with no such entry gets NULL, which isnull turns into a DWCLZL of
                // 0.0.
                SQL.Add("   left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID and XLXSCLQD_WPID='ZZZZ'");
                SQL.Add("  where XLXSBJDMX_BJDID=:pBJDID");
                SQL.Add("    and XLXSBJDMX_XH>=:pstartBJDXH");
                // Uses the same sequence-number, list, priced and WG filters as the price
                // recalculation, but without the model-list or time filters.
                if (!sBJDXHList.Equals("")) SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                if (bYBJ) SQL.Add(" and XLXSBJDMX_JGBBJ<>0.0");
                if (bWG) SQL.Add(" and XLXSBJDMX_WGCPBZ='Y'");
                if (bFWG) SQL.Add(" and XLXSBJDMX_WGCPBZ<>'Y' ");
                SQL.Add(" ) sor ");
                SQL.Add(" on (XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=BJDXH)");
                // Every selected row gets the same quantity fBJSL.
                SQL.Add(" when matched then update set XLXSBJDMX_BJSL=:pBJSL,XLXSBJDMX_CLZL=:pBJSL*DWCLZL");

                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pstartBJDXH").Value = startBJDXH;
                SQL.ParamByName("pBJSL").Value = fBJSL;

                dberp.ExecSQL(SQL);
                // The ratio calculation runs after the MERGE so that it sees the new quantities
                // and weights.
                CalcQuoteDetailRatios(dberp, SQL, sBJDID);

                //==============材料重量变化涉及价格变化，同时重新计算

                Dictionary<string, string> dicTJYZ, dicTJYZ2;
                // dicTJYZ holds the category's full factor list. Only the entries under the keys
                // 2, 3, 6, E, F, G, H and K are copied, trimmed, into dicTJYZ2. Any other keys are
                // ignored.
                dicTJYZ = new Dictionary<string, string>();
                dicTJYZ2 = new Dictionary<string, string>();

                //提价因子处理
                XLBJDUtils.GetDicTJYZList(dberp, SQL, sBJFLID, ref dicTJYZ);
                if (dicTJYZ.ContainsKey("sTJYSList2"))
                {
                    dicTJYZ2.Add("sTJYSList2", dicTJYZ["sTJYSList2"].Trim());
                }
                if (dicTJYZ.ContainsKey("sTJYSList3"))
                {
                    dicTJYZ2.Add("sTJYSList3", dicTJYZ["sTJYSList3"].Trim());
                }
                if (dicTJYZ.ContainsKey("sTJYSList6"))
                {
                    dicTJYZ2.Add("sTJYSList6", dicTJYZ["sTJYSList6"].Trim());
                }
                if (dicTJYZ.ContainsKey("sTJYSListE"))
                {
                    dicTJYZ2.Add("sTJYSListE", dicTJYZ["sTJYSListE"].Trim());
                }
                if (dicTJYZ.ContainsKey("sTJYSListF"))
                {
                    dicTJYZ2.Add("sTJYSListF", dicTJYZ["sTJYSListF"].Trim());
                }
                if (dicTJYZ.ContainsKey("sTJYSListG"))
                {
                    dicTJYZ2.Add("sTJYSListG", dicTJYZ["sTJYSListG"].Trim());
                }
                if (dicTJYZ.ContainsKey("sTJYSListH"))
                {
                    dicTJYZ2.Add("sTJYSListH", dicTJYZ["sTJYSListH"].Trim());
                }
                if (dicTJYZ.ContainsKey("sTJYSListK"))
                {
                    dicTJYZ2.Add("sTJYSListK", dicTJYZ["sTJYSListK"].Trim());
                }

                // When at least one of those factor lists exists, the factor values are re-added
                // and checked. The full recalculation, with no model-list or time filter, then
                // runs and also covers the detail and header updates.
                if (dicTJYZ2.Keys.Count > 0)
                {
                    XLBJDUtils.AddXLXSBJDYZZ0(dberp, sBJDID, sBJFLID, sBJU003, dicTJYZ2, false,
                          sBJDXHList, startBJDXH - 1, bYBJ, bWG, bFWG, ref sErrMsg);

                    Check_UpdBJSLYZZ(dberp, SQL, sBJDID, sBJFLID, sBJU002, sBJU003);

                    // This nested call re-reads the header, resets the adjustment columns, and
                    // re-evaluates the minimum-price and settlement formulas on the same rows.
                    XLBJDCalcUtils.CalcAfterBJDYZZChange(dberp, SQL,
                        sBJDID, startBJDXH, sBJDXHList, bYBJ, bWG, bFWG,
                        "", DateTime.MinValue, sBJU002, sBJU003,
                        sWHRID, sWHR, ref sErrMsg);

                }
                else
                {
                    // With none of those factor lists present, only the detail prices and the
                    // header are recomputed. The adjustment-column reset and the formula
                    // recalculation are skipped.
                    XLBJDUtils.UpdateBJDMX(dberp, SQL, sBJFLID, sBJDID,
                        iBJS, sBJJCLLX, sLJJCLLX, sCPBJMRXSWS,
                        sBJDXHList, startBJDXH, bYBJ, bWG, bFWG, "");

                    XLBJDUtils.UpdateXLXSBJD(dberp, SQL,
                        sBJDID,
                        sBJJCLLX, sLJJCLLX, sZDXJJCLLX, sJYF,
                        "", "", sYFWLID, sBJHYF);

                }



            }
            catch (Exception ex)
            {
                // A failure inside the nested CalcAfterBJDYZZChange arrives here already rewrapped
                // and is wrapped again, keeping the same message in sErrMsg.
                sErrMsg = ex.Message;
                throw new Exception(sErrMsg);
            }
        }
        #endregion

    }
}
