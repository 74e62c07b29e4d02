/*
 * Builds and refreshes the material-cost rows (XLXSBJDCLCB) and the pricing-factor rows
 * (XLXSBJDJJYZ) for one quotation, and provides small lookups for price factors, the quotation
 * date and factor limits. InsertCLCBandJJYZ does the work in a fixed order: it reads the
 * price-list flags, prunes stale rows when editing, then either flags factor exceptions (for the
 * "JGE" price list) or inserts missing factor rows. Next, when editing, it refreshes material
 * prices and inserts cost rows for detail lines that have none. Last, it records the cost column
 * per line. All statements reuse the caller's SqlBuilder, and each step clears it before adding
 * new SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Policy;
using System.Web;
using BraraRia.N_COMPRESS;
using BraraRia.N_CONTROL.Page;
using BraraRia.N_CONTROL.Win;
using BraraRia.N_CONTROL.Win.Dialog;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC.Serialize;
using BraraRia.N_WORKFLOW;
using System.Data.SqlClient;
using Newtonsoft.Json;
namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// Runs entirely on the caller's dberp connection and SQL builder. sBJRQ is the quotation
        /// date used to pick valid material prices, and bHSBZ tells whether the detail prices
        /// already include tax. Only detail lines (by BJDID plus XH) without existing cost or
        /// factor rows get new ones, so calling again in Edit state inserts only what the pruning
        /// step removed or what is new.
        /// </summary>
        public static void InsertCLCBandJJYZ(TDatabase dberp, SqlBuilder SQL, TControlState tmpState, string sBJDID, string sJGBID, string sBJRQ, string sUserID, string sUserMC, string sBJU003, bool bHSBZ)
        {
            //删除多余记录
            SQL.Clear();
            // Only the first returned row is read; if the price list is not found, both flags stay
            // false and the normal (non-JGE) path runs.
            SQL.Add("select XLXSJGB_MXBH,XLXSJGB_TJYS from XLXSJGB where XLXSJGB_JGBID=:pJGBID");
            SQL.ParamByName("pJGBID").Value = sJGBID.Trim();
            DataSet dsMxbh = dberp.OpenDataSet(SQL);
            bool bCPJGB = false;//创品价格表,JGE价格表
            bool bTJYS = false;//豁免开单判断因子
            if (dsMxbh.Tables[0].Rows.Count > 0)
            {
                bCPJGB = dsMxbh.Tables[0].Rows[0]["XLXSJGB_MXBH"].ToString().Trim().Equals("JGE");
                bTJYS = dsMxbh.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim().Equals("3");
            }

            // When the price list's TJYS value is "3", nothing is deleted, flagged or inserted for
            // this quotation.
            if (bTJYS)
            {
                return;
            }

            // Pruning runs only when editing an existing quotation; a new quotation has no rows to
            // remove.
            if (tmpState == TControlState.Edit)
            {
                SQL.Clear();
                // A cost row survives only if a detail line with the same XH still exists and its
                // price-list timestamp is unchanged, so an edited line's cost is rebuilt by the
                // insert further down.
                SQL.Add("delete from XLXSBJDCLCB where XLXSBJDCLCB_BJDID=:pBJDID ");
                SQL.Add(" and not exists(select 1 from XLXSBJDMX where XLXSBJDCLCB_BJDID=XLXSBJDMX_BJDID and XLXSBJDCLCB_XH=XLXSBJDMX_XH ");
                // Both null timestamps are mapped to the same sentinel date so that two nulls
                // compare as equal instead of failing the comparison.
                SQL.Add(" and isnull(XLXSBJDCLCB_JGBBJGXSJ, convert(datetime, '1900-01-01')) = isnull(XLXSBJDMX_JGBBJGXSJ, convert(datetime, '1900-01-01')) ) ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);

                // Must run after the cost-row delete: factor rows are removed whenever their cost
                // row is gone, so the two tables stay paired per XH.
                if (!bCPJGB)
                {
                    SQL.Clear();
                    SQL.Add("delete from XLXSBJDJJYZ where XLXSBJDJJYZ_BJDID=:pBJDID ");
                    SQL.Add(" and not exists(select 1 from XLXSBJDCLCB where XLXSBJDCLCB_BJDID=XLXSBJDJJYZ_BJDID and XLXSBJDCLCB_XH=XLXSBJDJJYZ_XH) ");
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);
                }

            }

            // The JGE path stores no factor rows. Instead it marks detail lines whose cost or
            // factors fall outside expected values and makes their list price negative.
            if (bCPJGB)
            {//创品价格表
                SQL.Clear();
                // The flag is cleared first, and any price made negative earlier is made positive
                // again, so lines that no longer qualify lose their mark before the merge re-marks
                // the ones that still qualify.
                SQL.Add("update XLXSBJDMX set XLXSBJDMX_JSYCBZ = ' ',XLXSBJDMX_JGBBJ=abs(XLXSBJDMX_JGBBJ)  where XLXSBJDMX_BJDID =:pBJDID and isnull(XLXSBJDMX_JSYCBZ,' ')<>' ' ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);

                // Both dictionaries are keyed by factor ID such as "JZ03"; removing "JZ" gives the
                // column suffix, so "JZ03" addresses XLXSBJDJJYZ_YZZ03.
                Dictionary<string, string> dicBBTYZ = GetBaseTermFactors(sJGBID);
                Dictionary<string, string> dicFGQCPYZ = GetNonStandardProductFactors(sJGBID);
                SQL.Clear();
                SQL.Add(" merge into XLXSBJDMX tar ");
                SQL.Add(" using ( ");
                SQL.Add(" select XLXSBJDJJYZ_BJDID,XLXSBJDJJYZ_XH , ");
                // Builds a comma-terminated list of exception codes per line, starting with "A,"
                // when the quote-level material cost is negative.
                SQL.Add(" case when XLXSBJDMX_BJDHQCLCB<0  then 'A,' else ' ' end ");
                foreach (string sKeyID in dicBBTYZ.Keys)
                {
                    string sTwoNumber = sKeyID;
                    // A base-term factor whose value is 0 adds its code, e.g. key "JZ03" tests
                    // YZZ03 = 0 and appends "3,"; key "JZ10" appends "0,".
                    SQL.Add(" || case when XLXSBJDJJYZ_YZZ" + sTwoNumber.Replace("JZ", "") + " = 0 then '" + GetPriceFactorCode(sTwoNumber) + ",' else ' ' end ");
                }
                foreach (string sKeyID in dicFGQCPYZ.Keys)
                {
                    string sTwoNumber = sKeyID;
                    // A non-standard-product factor with value -9999 adds its code followed by F,
                    // e.g. "JZ05" appends "5F,".
                    SQL.Add(" || case when XLXSBJDJJYZ_YZZ" + sTwoNumber.Replace("JZ", "") + " = -9999 then '" + GetPriceFactorCode(sTwoNumber) + "F,' else ' ' end ");
                }
                SQL.Add(" as JSYCBZ ");
                SQL.Add(" from XLXSBJDJJYZ ");
                SQL.Add(" left join XLXSBJDMX on XLXSBJDMX_BJDID = XLXSBJDJJYZ_BJDID and XLXSBJDMX_XH = XLXSBJDJJYZ_XH ");
                SQL.Add(" where XLXSBJDJJYZ_BJDID = :pBJDID ");
                // The OR list mirrors the CASE tests above, so only lines with at least one
                // exception reach the merge. With empty dictionaries, only the negative-cost test
                // remains.
                SQL.Add(" and ( XLXSBJDMX_BJDHQCLCB < 0 ");
                foreach (string sKeyID in dicBBTYZ.Keys)
                {
                    string sTwoNumber = sKeyID;
                    SQL.Add(" or XLXSBJDJJYZ_YZZ" + sTwoNumber.Replace("JZ", "") + " = 0 ");
                }
                foreach (string sKeyID in dicFGQCPYZ.Keys)
                {
                    string sTwoNumber = sKeyID;
                    SQL.Add(" or XLXSBJDJJYZ_YZZ" + sTwoNumber.Replace("JZ", "") + " = -9999 ");
                }
                SQL.Add(" ) ");
                SQL.Add(" ) sor");
                SQL.Add(" on (");
                SQL.Add(" XLXSBJDMX_BJDID =:pBJDID ");
                SQL.Add(" and XLXSBJDMX_BJDID = XLXSBJDJJYZ_BJDID ");
                // Lines sourced as 'SSJGBBJ', or flagged JGFBZ or WGCPBZ, are left unmarked even
                // when they have exceptions.
                SQL.Add(" and XLXSBJDMX_XH = XLXSBJDJJYZ_XH and XLXSBJDMX_BJLY<>'SSJGBBJ' ");
                SQL.Add(" and isnull(XLXSBJDMX_JGFBZ,'N') <> 'Y' and isnull(XLXSBJDMX_WGCPBZ,'N') <>  'Y' ");
                SQL.Add(" ) ");
                // The price is forced negative with ABS(...) * -1, so running this twice does not
                // flip it back to positive.
                SQL.Add(" when matched then update set XLXSBJDMX_JSYCBZ = JSYCBZ ,XLXSBJDMX_JGBBJ = ABS(XLXSBJDMX_JGBBJ) * -1 ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);
            }
            // For other price lists, each detail line without factor rows gets one copied from the
            // matching price-list entry.
            if (!bCPJGB)
            {
                SQL.Clear();
                SQL.Add("insert into XLXSBJDJJYZ(XLXSBJDJJYZ_BJDID, XLXSBJDJJYZ_XH, XLXSBJDJJYZ_YZZ01,XLXSBJDJJYZ_YZZ02,XLXSBJDJJYZ_YZZ03,XLXSBJDJJYZ_YZZ04,XLXSBJDJJYZ_YZZ05,XLXSBJDJJYZ_YZZ06,XLXSBJDJJYZ_YZZ07,XLXSBJDJJYZ_YZZ08,XLXSBJDJJYZ_YZZ09,XLXSBJDJJYZ_YZZ10,XLXSBJDJJYZ_YSJDZ) ");
                SQL.Add("select XLXSBJDMX_BJDID,XLXSBJDMX_XH,isnull(XLXSJGBYZZ0_YZZ01,0),isnull(XLXSJGBYZZ0_YZZ02,0),isnull(XLXSJGBYZZ0_YZZ03,0),isnull(XLXSJGBYZZ0_YZZ04,0),isnull(XLXSJGBYZZ0_YZZ05,0),isnull(XLXSJGBYZZ0_YZZ06,0),isnull(XLXSJGBYZZ0_YZZ07,0),isnull(XLXSJGBYZZ0_YZZ08,0),isnull(XLXSJGBYZZ0_YZZ09,0),isnull(XLXSJGBYZZ0_YZZ10,0),isnull(XLXSJGBMX_YSJDZ,0) ");
                SQL.Add(" from XLXSBJDMX ");
                // The price-list entry is matched on model, specification, standard and
                // voltage-level IDs. When nothing matches, the left joins yield nulls and all ten
                // factors and YSJDZ are stored as 0.
                SQL.Add(" left join XLXSJGBMX on XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XLXHID=XLXSBJDMX_XLXHID and XLXSJGBMX_XLGGID=XLXSBJDMX_XLGGID and XLXSJGBMX_XLBZID=XLXSBJDMX_XLBZID and XLXSJGBMX_DYDJID=XLXSBJDMX_DYDJID");
                SQL.Add(" left join XLXSJGBYZZ0 on XLXSJGBYZZ0_JGBID=:pJGBID and XLXSJGBYZZ0_XH=XLXSJGBMX_XH");
                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
                SQL.Add(" and not exists(select 1 from XLXSBJDJJYZ where XLXSBJDJJYZ_BJDID=XLXSBJDMX_BJDID and XLXSBJDJJYZ_XH=XLXSBJDMX_XH) ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pJGBID").Value = sJGBID;
                dberp.ExecSQL(SQL);
            }
            else
            {//创品价格表不需要保存判断因子
            }

            // Prices are refreshed before the cost insert below, because that insert reads
            // material prices from XLXSBJDCLHQ and XLXSBJDWLHQ.
            if (tmpState == TControlState.Edit)
            {//更新列
                SQL.Clear();
                SQL.Add("select XLXSBJD_BJFLID,XLXSBJD_TJ,XLXSBJD_LJ,XLXSBJFL_JLBJDHQ, ");
                SQL.Add(" XLXSBJFL_BJDHQLY,XLXSBJFL_TZCLHQ,XLXSBJFL_TBJCLID,XLXSBJFL_LBJCLID");
                SQL.Add(" from XLXSBJD");
                SQL.Add(" left join XLXSBJFL on XLXSBJFL_BJFLID=XLXSBJD_BJFLID");
                SQL.Add(" where XLXSBJD_BJDID=:pBJDID");
                SQL.ParamByName("pBJDID").Value = sBJDID.Trim();
                DataSet dsXLXSBJD = dberp.OpenDataSet(SQL);
                if (dsXLXSBJD.Tables[0].Rows.Count > 0)
                {
                    string tmpTZCLHQ = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJFL_TZCLHQ"].ToString().Trim();
                    // Prices are fetched again unless the category's TZCLHQ is "Y" and the
                    // quotation already has material price rows; in that case the existing prices
                    // are kept.
                    if (!tmpTZCLHQ.Equals("Y") || !CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", sBJDID.Replace("'", "''"))))
                    {//不存在投资材料，或不存在投资材料已经价格取合，提取最新价格
                        string tmpBJFLID = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
                        string tmpBJDHQLY = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJFL_BJDHQLY"].ToString().Trim();
                        string tmpTBJCLID = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJFL_TBJCLID"].ToString().Trim();
                        string tmpLBJCLID = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJFL_LBJCLID"].ToString().Trim();
                        double tmpTJ = CMISproConvert.StrToFloat(dsXLXSBJD.Tables[0].Rows[0]["XLXSBJD_TJ"].ToString().Trim());
                        double tmpLJ = CMISproConvert.StrToFloat(dsXLXSBJD.Tables[0].Rows[0]["XLXSBJD_LJ"].ToString().Trim());
                        string tmpJLBJDHQ = dsXLXSBJD.Tables[0].Rows[0]["XLXSBJFL_JLBJDHQ"].ToString().Trim();
                        // The JGE price-list path always refetches prices. The category path
                        // refetches only when JLBJDHQ is "Y".
                        if (XLBJDUtils.IsJGEJGB(sJGBID))
                        {
                            //异形报价单和JGE价格表固定一套因子，和价格表的价格取合逻辑一样
                            //借用价格表提取价格的方法，根据材料价格取合提取价格
                            XLBJDUtils.InsertXLXSBJDCLHQ_WLHQ(dberp, SQL, tmpBJDHQLY, sBJDID, sBJRQ, bHSBZ, tmpTBJCLID, tmpLBJCLID, tmpTJ, tmpLJ, sUserMC, sUserID, sJGBID);
                        }
                        else
                        { //按报价分类表的配置
                            // The inserted material prices feed UpdateQuotePrices, so the insert
                            // must come first.
                            if (tmpJLBJDHQ.Equals("Y"))
                            {
                                XLBJDUtils.InsertQuoteMaterialPricesWithOrgPrices(dberp, SQL, tmpBJDHQLY, sBJDID, sBJRQ, sUserMC, sUserID, sJGBID);
                                XLBJDUtils.UpdateQuotePrices(dberp, SQL, sBJDID, tmpTBJCLID, tmpLBJCLID, tmpTJ, tmpLJ, bHSBZ, sUserID, sUserMC);
                            }
                        }

                    }
                }
            }

            //判断获取最大列数
            int imaxlie = 80;
            SQL.Clear();
            // Finds the highest material-list column used by this quotation's lines. Column labels
            // take the form '第NN列' with two-digit numbers, so ordering the strings in descending
            // order gives the highest number first.
            SQL.Add(" select top 1 XLJGCZBLM_CLQDL ");
            SQL.Add(" from XLXSBJDMX ");
            SQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=isnull(XLXSBJDMX_DYDJID,' ') ");
            SQL.Add(" left join XLJGCZBLM on XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBLM_JGCZBBBID=XLXSCLQD_JGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
            SQL.Add(" where XLXSBJDMX_BJDID= :pBJDID and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
            SQL.Add(" order by XLJGCZBLM_CLQDL desc ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet dsmax = dberp.OpenDataSet(SQL);
            if (dsmax.Tables[0].Rows.Count > 0) {
                // Stripping the two label characters leaves the number, e.g. '第35列' becomes "35"
                // and imaxlie becomes 35. If no line has a labelled column, imaxlie stays 80.
                string smax = dsmax.Tables[0].Rows[0]["XLJGCZBLM_CLQDL"].ToString().Trim();
                string smax1 = smax.Replace("第", "").Replace("列", "");
                imaxlie = CMISproConvert.StrToInt(smax1);

            }
            SQL.Clear();
            // The column list has to line up position by position with the select list built
            // below, including the number and order of the generated columns.
            SQL.Add("insert into XLXSBJDCLCB(XLXSBJDCLCB_BJDID, XLXSBJDCLCB_XH, XLXSBJDCLCB_XLXHID,XLXSBJDCLCB_XLGGID,XLXSBJDCLCB_XLBZID,XLXSBJDCLCB_DYDJID,XLXSBJDCLCB_XLYSID,XLXSBJDCLCB_BJCP,XLXSBJDCLCB_JLDW, ");
            SQL.Add("            XLXSBJDCLCB_BJSL,XLXSBJDCLCB_HSJGBBJ,XLXSBJDCLCB_WSJGBBJ,XLXSBJDCLCB_HSJGBJJ,XLXSBJDCLCB_WSJGBJJ");
            // Columns 1 to imaxlie get quantity, material ID and unit price, e.g. with imaxlie 35:
            // CLSL01, CLID01, CLDJ01 up to CLDJ35.
            for (int i = 1; i <= imaxlie; i++)
            {
                SQL.Add(string.Format(",XLXSBJDCLCB_CLSL{0}", i.ToString().PadLeft(2, '0').Trim()));
                SQL.Add(string.Format(",XLXSBJDCLCB_CLID{0}", i.ToString().PadLeft(2, '0').Trim()));
                SQL.Add(string.Format(",XLXSBJDCLCB_CLDJ{0}", i.ToString().PadLeft(2, '0').Trim()));
            }
            // Columns above imaxlie up to 80 receive only a material ID, filled with ' ' by the
            // matching select block, so they hold a blank instead of null.
            if (imaxlie < 80)
            {
                for (int i = imaxlie + 1; i <= 80; i++)
                {
                    SQL.Add(string.Format(",XLXSBJDCLCB_CLID{0}", i.ToString().PadLeft(2, '0').Trim()));
                }
            }
            SQL.Add("           ,XLXSBJDCLCB_JGBBJGXSJ,XLXSBJDCLCB_WHRID,XLXSBJDCLCB_WHR,XLXSBJDCLCB_WHSJ) ");
            SQL.Add("select XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJDMX_XLYSID,XLXSBJDMX_BJCP,XLXSBJDMX_JLDW,");
            SQL.Add("       XLXSBJDMX_BJSL,");
            // ZZSL is the VAT percent. With tax included, a price of 113 at 13% gives 113 / (1 +
            // 13/100) = 100 without tax. A null rate counts as 0, so both values come out equal.
            if (bHSBZ)
            {
                SQL.Add("       XLXSBJDMX_JGBBJ as HSCPJJ,XLXSBJDMX_JGBBJ/(1+isnull(ZZSL,0.0)/100.0) as WSCPJJ,");
                SQL.Add("       XLXSBJDMX_JGBJJ as HSCLCB,XLXSBJDMX_JGBJJ/(1+isnull(ZZSL,0.0)/100.0) as WSCLCB ");
            }
            else
            {
                // With tax excluded, the stored price is the net value and the gross value is
                // derived, e.g. 100 * 1.13 = 113.
                SQL.Add("       XLXSBJDMX_JGBBJ*(1+isnull(ZZSL,0.0)/100.0) as HSCPJJ,XLXSBJDMX_JGBBJ as WSCPJJ,");
                SQL.Add("       XLXSBJDMX_JGBJJ*(1+isnull(ZZSL,0.0)/100.0) as HSCLCB,XLXSBJDMX_JGBJJ as WSCLCB ");
            }
            for (int i = 1; i <= imaxlie; i++)
            {
                // Quantity = quantity × price ratio × (1 + loss percent/100), e.g. 2 × 0.5 × 1.04
                // = 1.04. It is not aggregated, so these three source columns are repeated in the
                // GROUP BY.
                SQL.Add(string.Format(",isnull(XLXSCLQD_SL{0},0)*isnull(XLXSCLQD_CLJGBL{0},0)*(1+isnull(XLXSCLQD_SHL{0},0)/100.0) as SL{0}", i.ToString().PadLeft(2, '0').Trim()));
                //计算材料成本时，同一个材料ID可能出现多条(材料ID，数量)，按 BJCLID|CLID 拼结取 MAX
                SQL.Add(string.Format(",max(case when (CLQDL='第{0}列' and BJHQ='1') then BJCLID when (CLQDL='第{0}列' and BJHQ='2') then BJCLID||'|'||CLID else ' ' end)  as CLID{0}", i.ToString().PadLeft(2, '0').Trim()));
                // Unit price per column: type '1' takes the quotation material price. Type '2'
                // takes the quotation item price when one exists, otherwise the latest valid
                // general price from b. Only tax-inclusive prices (HSJG) are summed, and unmatched
                // cases add 0.
                SQL.Add(string.Format(",sum(isnull(case when (CLQDL='第{0}列' and BJHQ='1') then XLXSBJDCLHQ_HSJG when (CLQDL='第{0}列' and BJHQ='2' and isnull(XLXSBJDWLHQ_WLID,' ')<>' ') then XLXSBJDWLHQ_HSJG when (CLQDL='第{0}列' and BJHQ='2' and isnull(XLXSBJDWLHQ_WLID,' ')=' ') then b.XLXSWLHQ_HSJG else 0 end,0)) as CLDJ{0}", i.ToString().PadLeft(2, '0').Trim()));
            }
            // Emits blank IDs for columns imaxlie+1 to 80, matching the extra column names listed
            // in the insert.
            if (imaxlie < 80)
            {
                for (int i = imaxlie + 1; i <= 80; i++)
                {
                    SQL.Add(string.Format(",' ' as CLID{0} ", i.ToString().PadLeft(2, '0').Trim()));
                }
            }
            SQL.Add("        ,XLXSBJDMX_JGBBJGXSJ,:pWHRID,:pWHR,:pWHSJ ");
            SQL.Add("from XLXSBJDMX");
            SQL.Add(" left join (");
            // Subquery a yields one row per detail line and labelled column. BJHQ defaults to '1'
            // when the material has no XLXSBJCL row.
            SQL.Add(" select XLXSBJDMX_BJDID as BJDID,XLXSBJDMX_XH as BJDXH,XLJGCZBLM_CLQDL as CLQDL,isnull(XLXSBJCL_BJHQ,'1') as BJHQ,rtrim(isnull(XLJGCZBLM_BJCLID,' ')) as BJCLID,");
            SQL.Add(" case when isnull(XLXSBJCL_BJHQ,'1')='1' then isnull(XLJGCZBLM_BJCLID,' ') ");
            for (int i = 1; i <= imaxlie; i++)
            {
                // For type '2', the item ID is taken from the XLXSCLQDWL column whose number
                // matches the row's column label, e.g. '第07列' reads XLXSCLQDWL_WLID07.
                SQL.Add(string.Format(" when isnull(XLXSBJCL_BJHQ,'1')='2' and isnull(XLJGCZBLM_CLQDL,' ')='第{0}列' then isnull(XLXSCLQDWL_WLID{0},' ') ", i.ToString().PadLeft(2, '0').Trim()));
            }
            SQL.Add(" else ' ' end as CLID ");
            SQL.Add(" from XLXSBJDMX ");
            SQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=isnull(XLXSBJDMX_DYDJID,' ') ");
            SQL.Add(" left join XLXSCLQDWL on XLXSCLQDWL_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQDWL_JGCZBBBID=XLXSCLQD_JGCZBBBID and XLXSCLQDWL_JGCZBXH=XLXSCLQD_JGCZBXH and XLXSCLQDWL_DRHH=XLXSCLQD_DRHH ");
            SQL.Add(" left join XLJGCZBLM on XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBLM_JGCZBBBID=XLXSCLQD_JGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
            SQL.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID ");
            SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
            SQL.Add(" ) a on BJDID=XLXSBJDMX_BJDID and BJDXH=XLXSBJDMX_XH ");
            SQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=isnull(XLXSBJDMX_DYDJID,' ') ");
            // The quotation-level price tables are joined by material ID (BJCLID) and item ID
            // (CLID) respectively, so each column of a line can pick up its own price.
            SQL.Add(" left join XLXSBJDCLHQ on XLXSBJDCLHQ_BJDID=:pBJDID and XLXSBJDCLHQ_BJCLID=BJCLID ");
            SQL.Add(" left join XLXSBJDWLHQ on XLXSBJDWLHQ_BJDID=:pBJDID and XLXSBJDWLHQ_WLID=CLID ");
            //同一材料存在多条价格时，取有效期内最近的材料单价
            SQL.Add(" left join ( ");
            // Subquery b keeps, for each item, the price row with the latest start date among rows
            // valid on the quotation date; an open end date (null) counts as still valid.
            SQL.Add(" select WLID,XLXSWLHQ_WSJG,XLXSWLHQ_HSJG ");
            SQL.Add(" from XLXSWLHQ, ");
            SQL.Add(" (select XLXSWLHQ_WLID as WLID,max(XLXSWLHQ_YXQS)as maxYXQS ");
            // Only rows with a blank JGBID are used, so prices tied to a specific price list are
            // excluded here.
            SQL.Add(" from XLXSWLHQ where XLXSWLHQ_JGBID=' ' ");
            SQL.Add(" and XLXSWLHQ_YXQS<=:pBJRQ and (XLXSWLHQ_YXQZ>=:pBJRQ or XLXSWLHQ_YXQZ is null) ");
            SQL.Add(" group by XLXSWLHQ_WLID ");
            SQL.Add(" ) wlhq ");
            SQL.Add(" where XLXSWLHQ_JGBID=' ' and XLXSWLHQ_WLID=WLID and XLXSWLHQ_YXQS=maxYXQS ");
            SQL.Add(" ) b on b.WLID=CLID ");
            // The VAT rate is the maximum ZZSL over all XLXSBJCL rows, joined to every line as one
            // value.
            SQL.Add(",(select max(XLXSBJCL_ZZSL) as ZZSL from XLXSBJCL where 1=1) SL  ");
            SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
            // Lines that already have a cost row are skipped, so rows kept by the Edit pruning
            // keep their earlier values.
            SQL.Add(" and not exists(select 1 from XLXSBJDCLCB where XLXSBJDCLCB_BJDID=XLXSBJDMX_BJDID and XLXSBJDCLCB_XH=XLXSBJDMX_XH) ");
            // Every non-aggregated select expression must appear here, including ZZSL and the
            // per-column quantity inputs added in the loop below.
            SQL.Add(" group by XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJDMX_XLYSID,XLXSBJDMX_BJCP,XLXSBJDMX_JLDW, ");
            SQL.Add("  XLXSBJDMX_BJSL,XLXSBJDMX_JGBBJ,XLXSBJDMX_JGBBJGXSJ,XLXSBJDMX_JGBJJ,ZZSL ");
            for (int i = 1; i <= imaxlie; i++)
            {
                SQL.Add(string.Format(",XLXSCLQD_SL{0}", i.ToString().PadLeft(2, '0').Trim()));
                SQL.Add(string.Format(",XLXSCLQD_CLJGBL{0}", i.ToString().PadLeft(2, '0').Trim()));
                SQL.Add(string.Format(",XLXSCLQD_SHL{0}", i.ToString().PadLeft(2, '0').Trim()));
            }
            SQL.ParamByName("pWHRID").Value = sUserID;
            SQL.ParamByName("pWHR").Value = sUserMC;
            // The maintenance time is taken from the application server clock at the moment of
            // execution.
            SQL.ParamByName("pWHSJ").Value = DateTime.Now;
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pBJRQ").Value = sBJRQ;
            dberp.ExecSQL(SQL);

            //记录报价单报价列对应的材料成本判断因子
            if (CMISproDataBase.ExistsRecord("DBERP", "select 1 from XLJGCZBLM where isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' and isnull(XLJGCZBLM_CLQDL,' ')<>' ' "))
            {
                SQL.Clear();
                // The table is rebuilt from scratch for the quotation instead of being merged, so
                // lines no longer matching are dropped.
                SQL.Add(" delete from BJDLJZSBJRCBLM where BJDLJZSBJRCBLM_BJDID = :pBJDID ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);

                SQL.Clear();
                SQL.Add(" insert into BJDLJZSBJRCBLM(BJDLJZSBJRCBLM_BJDID,BJDLJZSBJRCBLM_XH,BJDLJZSBJRCBLM_BJDCLCBLMH) ");
                // Stores the two digits of the column label, e.g. '第07列' becomes "07", for each
                // line whose column is marked BJRCLCB 'Y'.
                SQL.Add(" select XLXSBJDMX_BJDID,XLXSBJDMX_XH, substring(isnull(XLJGCZBLM_CLQDL,' '),2,2) from XLXSBJDMX ");
                SQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=isnull(XLXSBJDMX_DYDJID,' ') ");
                SQL.Add(" left join XLJGCZBLM on XLJGCZBLM_JGCZBID=XLXSCLQD_JGCZBID and XLJGCZBLM_JGCZBBBID=XLXSCLQD_JGCZBBBID and isnull(XLJGCZBLM_CLQDL,' ')<>' ' ");
                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID and isnull(XLJGCZBLM_BJRCLCB,'N') = 'Y' ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);
            }
        }

        /// <summary>
        /// Turns a factor ID into its one-character code: "JZ10" gives "0" and "JZ03" gives "3";
        /// any other form, such as "JZ11", is returned unchanged.
        /// </summary>
        public static string GetPriceFactorCode(string sYZID)
        {
            if (sYZID.Equals("JZ10")) return "0";
            return sYZID.Replace("JZ0", "");
        }

        //获取报价标题阴影因子
        public static Dictionary<String, String> GetBaseTermFactors(string sJGBID)
        {
            //存储输入判定因子
            Dictionary<String, String> dicBBTYZ = new Dictionary<String, String>();
            // Keeps the order returned by GetPriceGroupProcessesSorted. Two factors with the same
            // trimmed ID make Dictionary.Add throw ArgumentException.
            List<AdjustFactorInfo> tmpListTZYZXX = XLBJDUtils.GetPriceGroupProcessesSorted(sJGBID);
            foreach (AdjustFactorInfo tZYZXX in tmpListTZYZXX)
            {
                // Only an exact "Y" counts; a padded or lowercase value is not matched.
                if (tZYZXX.XLXSTZYZ_YZZBT == "Y") dicBBTYZ.Add(tZYZXX.XLXSTZYZ_YZID.Trim(), tZYZXX.XLXSTZYZ_YZMC.Trim());
            }
            return dicBBTYZ;
        }

        //获取报价单右侧阴影因子
        public static Dictionary<String, String> GetNonStandardProductFactors(string sJGBID)
        {
            //存储输入判定因子
            Dictionary<String, String> dicFGQCPYZ = new Dictionary<String, String>();
            List<AdjustFactorInfo> tmpListTZYZXX = XLBJDUtils.GetPriceGroupProcessesSorted(sJGBID);
            foreach (AdjustFactorInfo tZYZXX in tmpListTZYZXX)
            {
                // Same selection as GetBaseTermFactors but on the FGQCP flag; these factors are
                // tested against -9999 in the JGE merge.
                if (tZYZXX.XLXSTZYZ_FGQCP == "Y") dicFGQCPYZ.Add(tZYZXX.XLXSTZYZ_YZID.Trim(), tZYZXX.XLXSTZYZ_YZMC.Trim());
            }
            return dicFGQCPYZ;
        }

        /// <summary>
        /// Opens its own DBERP connection, so it can be called without a caller-supplied database.
        /// </summary>
        public static string GetQuotationDate(string sBJDID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add(" select XLXSBJD_BJRQ from XLXSBJD where XLXSBJD_BJDID = :pBJDID ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The date string is formatted with the current culture's short date pattern.
                return CMISproConvert.StrToDateTime(ds.Tables[0].Rows[0][0].ToString().Trim()).ToShortDateString().Trim();
            }
            // An unknown quotation ID gives an empty string instead of an error.
            return "";
        }

        /// <summary>
        /// Replaces the contents of conditionRules with the limit values of every BJD-model factor,
        /// keyed by factor ID.
        /// </summary>
        public void LoadTJYZData()
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add(" SELECT XLXSTZYZ_YZID, XLXSTZYZ_TJBZDYZZ, XLXSTZYZ_TJBZXYZZ FROM XLXSTZYZ WHERE XLXSTZYZ_MXBH = 'BJD' ");
            DataSet ds = dberp.OpenDataSet(SQL);
            // Cleared before the query result is checked, so an empty result leaves conditionRules
            // empty.
            conditionRules.Clear();
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                TJYZEntity en;
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    en = new TJYZEntity();
                    en.YZID = dr["XLXSTZYZ_YZID"].ToString().Trim();
                    en.TJBZDYZZ = Convert.ToDouble(dr["XLXSTZYZ_TJBZDYZZ"]);
                    en.TJBZXYZZ = Convert.ToDouble(dr["XLXSTZYZ_TJBZXYZZ"]);
                    // When a factor ID repeats, the first row read is kept and later ones are
                    // ignored.
                    if (!conditionRules.ContainsKey(en.YZID))
                    {
                        conditionRules.Add(en.YZID, en);
                    }
                }
            }
        }
    }
}
