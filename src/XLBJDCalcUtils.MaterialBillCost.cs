/*
 * Recomputes the two material cost columns, V_XLXSCLQDCB_WSCLCB and V_XLXSCLQDCB_HSCLCB, for every
 * V_XLXSCLQDCB row with one ID. It does this by generating SQL text and running it through dberp.
 * The quotation named by sBJDID decides which price source feeds the per-column prices: BJRCLHQ,
 * BJRHQ, BJDHQ or the default JGBHQ. For each distinct JGCZBID and version among the rows, a first
 * MERGE writes the summed cost of the columns whose XLXSBJCL_BJHQ is '1' or unmatched. When the
 * group type is not 'B' and some XLXSBJCL row has BJHQ '2', further statements add material-based
 * costs for the BJHQ '2' columns. They carry a 1.0 offset and a negative sign flag until the last
 * of them strips the offset. The caller's SqlBuilder is cleared and refilled before each
 * statement, so afterwards it holds the last statement built.
 */
using N_MISPro = BraraRia.N_MISPRO;
using MISProCDataBase = BraraRia.N_MISPRO.Utility.CMISproDataBase;
using MISProCConvert = BraraRia.N_MISPRO.Utility.CMISproConvert;
using System;
using System.Data;
using System.Collections.Generic;
using MISProCControlManager = BraraRia.F8Control.Manager.CControlManager;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Export;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    //报价单计算类
    public partial class XLBJDCalcUtils
    {
        /// <summary>
        /// Takes the quotation ID sBJDID, where blank means no quotation is read and the default
        /// price source is kept. sJGBID is the price list ID used by the JGBHQ and BJRCLHQ sources.
        /// iVID picks the V_XLXSCLQDCB rows that are written. Nothing is returned; the result
        /// exists only as updated rows.
        /// </summary>
        public static void RecalculateMaterialCosts(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sJGBID, int iVID)
        {
            SQL.Clear();
            // Both cost columns are reset first, so a product row that no later MERGE matches ends
            // at 0 instead of keeping an old value. The first per-group MERGE then overwrites
            // matched rows rather than adding to them.
            SQL.Add("update V_XLXSCLQDCB set V_XLXSCLQDCB_WSCLCB=0,V_XLXSCLQDCB_HSCLCB=0 where V_XLXSCLQDCB_ID=:pVID ");
            SQL.ParamByName("pVID").Value = iVID;                
            dberp.ExecSQL(SQL);

            //根据部件取价格要素价格--------------------------------------------------------------------------------------------
            bool bHasBJCL = false;
            // Checks the whole XLXSBJCL table, not just the components of this quotation, for any
            // row with BJHQ '2'. The result gates the dictionary load and, per group, the second
            // pass over BJHQ '2' columns. This lookup goes through CMISproDataBase with the
            // connection name "DBERP" rather than through dberp.
            if(CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJCL_BJCLID from XLXSBJCL where XLXSBJCL_BJHQ='2'") ))
                bHasBJCL = true;

            //取报价方式和成品价格
            string sBJFSID = "";
            string sBJRQ = "";
            // dTJ and dLJ below stay 0 when no quotation is read. They are only used as
            // multipliers in the quotation material prices of BJDHQ mode, dTJ paired with sTBJCLID
            // and dLJ with sLBJCLID.
            string sTBJCLID = "";
            string sLBJCLID = "";
            double dTJ = 0d;//套价
            double dLJ = 0d;
            // JGBHQ is the fallback. It is kept when sBJDID is blank or the quotation row is not
            // found, and in that case sBJFSID and sBJRQ stay empty as well.
            string sBJCLHQ = "JGBHQ";
            if (!sBJDID.Trim().Equals(""))
            {
                SQL.Clear();
                SQL.Add("select XLXSBJD_BJFLID,XLXSBJD_BJRQ,XLXSBJD_TJ,XLXSBJD_LJ, ");
                SQL.Add("       XLXSBJFL_BJDHQLY,XLXSBJFL_TZCLHQ,XLXSBJFL_TBJCLID,XLXSBJFL_LBJCLID");
                SQL.Add("  from XLXSBJD");
                SQL.Add(" left join XLXSBJFL on XLXSBJFL_BJFLID=XLXSBJD_BJFLID");
                SQL.Add(" where XLXSBJD_BJDID=:pBJDID");
                SQL.ParamByName("pBJDID").Value = sBJDID.Trim();
                DataSet tmpRs = dberp.OpenDataSet(SQL);
                if (tmpRs.Tables[0].Rows.Count > 0)
                {
                    sBJFSID = tmpRs.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
                    sBJRQ = tmpRs.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim();
                    sTBJCLID = tmpRs.Tables[0].Rows[0]["XLXSBJFL_TBJCLID"].ToString().Trim();
                    sLBJCLID = tmpRs.Tables[0].Rows[0]["XLXSBJFL_LBJCLID"].ToString().Trim();
                    // StrToFloat converts the stored TJ and LJ values. They later appear as
                    // literal numbers written into the generated SQL text rather than as
                    // parameters.
                    dTJ = CMISproConvert.StrToFloat(tmpRs.Tables[0].Rows[0]["XLXSBJD_TJ"].ToString());
                    dLJ = CMISproConvert.StrToFloat(tmpRs.Tables[0].Rows[0]["XLXSBJD_LJ"].ToString());
                    // Only the first row is read. The left join to XLXSBJFL leaves the XLXSBJFL_
                    // fields empty when the quotation's BJFLID has no match, and an empty HQLY
                    // sends the choice below to the else branch.
                    string sHQLY = tmpRs.Tables[0].Rows[0]["XLXSBJFL_BJDHQLY"].ToString().Trim();
                    // Mode choice, traced: HQLY '1' with components listed for this BJFLID and
                    // TZCLHQ not 'Y' gives BJRCLHQ. The same with TZCLHQ 'Y' and rows in
                    // XLXSBJDCLHQ gives BJDHQ. Any other HQLY without such rows gives BJRHQ.
                    if (sHQLY.Equals("1"))
                    {
                        // Any XLXSBJFLBJRHQCL row for the quotation's BJFLID switches to BJRCLHQ.
                        // In that mode each component chooses, inside the generated join, between
                        // the dated 'ZZZZZZZZ' price and the sJGBID price.
                        if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJFLBJRHQCL_BJCLID from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID='{0}'", sBJFSID.Replace("'", "''"))))
                        {
                            //报价日汇率不需要录入,只要有部件日汇率就是部件日汇率，否者就是厂部汇率
                            sBJCLHQ = "BJRCLHQ";
                        }
                        else
                            sBJCLHQ = "JGBHQ";
                        // Quotation-level prices override the choice above only when
                        // XLXSBJFL_TZCLHQ is 'Y' and XLXSBJDCLHQ already holds at least one row
                        // for this quotation. Otherwise BJRCLHQ or JGBHQ stays.
                        if (tmpRs.Tables[0].Rows[0]["XLXSBJFL_TZCLHQ"].ToString().Trim().Equals("Y"))
                        {
                            if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", sBJDID.Replace("'", "''"))))
                                sBJCLHQ = "BJDHQ";
                        }
                    }
                    else
                    {
                        // In this branch, quotation-level prices in XLXSBJDCLHQ win whenever
                        // present, with no TZCLHQ check. Without them, the newest dated prices
                        // valid at the quotation date are used.
                        sBJCLHQ = "BJRHQ";
                        if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", sBJDID.Replace("'", "''"))))
                            sBJCLHQ = "BJDHQ";
                    }
                }
            }
            // This value only decides whether the two price dictionaries are loaded. Inside the
            // group loop saveCB is reassigned from the group type and bHasBJCL alone, so the
            // second pass can run in any mode, while the dictionaries are filled only in BJDHQ
            // mode.
            bool saveCB = bHasBJCL && sBJCLHQ.Equals("BJDHQ");

            //取明表产品清单价格与部件列数信息--------------------------------------------------------------------------
            SQL.Clear();
            // Lists each distinct price group (JGCZBID plus JGCZBBBID) used by the product rows of
            // iVID, matched to XLXSCLQD on the four product key columns, with the group type from
            // XLJGCZBML. Rows with a blank JGCZBID or a WPID other than 'ZZZZ' are left out, so
            // their products keep the zero set above.
            SQL.Add("select distinct XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLJGCZBML_CZBLX");
            SQL.Add(" from V_XLXSCLQDCB");
            SQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=V_XLXSCLQDCB_XLXHID and XLXSCLQD_XLGGID=V_XLXSCLQDCB_XLGGID");
            SQL.Add("                    and XLXSCLQD_XLBZID=V_XLXSCLQDCB_XLBZID and XLXSCLQD_DYDJID=V_XLXSCLQDCB_DYDJID");
            SQL.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID=XLXSCLQD_JGCZBID");
            SQL.Add(" where V_XLXSCLQDCB_ID=:pVID");
            SQL.Add("   and isnull(XLXSCLQD_JGCZBID,' ')<>' ' and XLXSCLQD_WPID='ZZZZ'");
            SQL.Add(" order by XLXSCLQD_JGCZBID");
            SQL.ParamByName("pVID").Value = iVID;
            DataSet dsCZB = dberp.OpenDataSet(SQL);
            // Both dictionaries are keyed by component ID and filled together, so they share the
            // same keys. They stay empty outside BJDHQ mode or when bHasBJCL is false, and the
            // material price joins below then use plain XLXSWLHQ prices.
            var dicCPZHQL_HSJG = new Dictionary<string, double>();
            var dicCPZHQL_WSJG = new Dictionary<string, double>();
            if (saveCB)
            {
                //取折合汇率列
                SqlBuilder YCDSQL = new SqlBuilder(dberp);
                // Reads XLXSCLHQ prices, valid at today's date, for components that some XLXSBJCL
                // row names in XLXSBJCL_JGYBJCLID. The left join followed by the non-blank filter
                // on JGYBJCLID drops every other component.
                YCDSQL.Add(" select XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG,XLXSCLHQ_WSJG,isnull(JGYBJCLID,' ') as JGYBJCLID ");
                YCDSQL.Add(" from XLXSCLHQ ");
                YCDSQL.Add(" left join ( ");
                YCDSQL.Add(" select distinct XLXSBJCL_JGYBJCLID as JGYBJCLID  ");
                YCDSQL.Add(" from XLXSBJCL where isnull(XLXSBJCL_JGYBJCLID,' ')<>' '");
                YCDSQL.Add(" ) a  on JGYBJCLID=XLXSCLHQ_BJCLID");
                YCDSQL.Add(" where XLXSCLHQ_JGBID=:pJGBID ");
                YCDSQL.Add(" and isnull(JGYBJCLID,' ') <> ' ' ");
                YCDSQL.Add("  and XLXSCLHQ_YXQS<=:pRQ ");
                YCDSQL.Add("  and (XLXSCLHQ_YXQZ>=:pRQ or XLXSCLHQ_YXQZ is null ) ");
                // pRQ is today's date as a short date string, so validity here is checked against
                // the run date, not against the quotation date sBJRQ.
                YCDSQL.ParamByName("pRQ").Value = DateTime.Now.ToShortDateString();

                // Only the fixed price list 'ZZZZZZZZ' is read, the same one used for the dated
                // prices in the BJRCLHQ and BJRHQ joins.
                YCDSQL.ParamByName("pJGBID").Value = "ZZZZZZZZ";
                DataSet HQL_ds = dberp.OpenDataSet(YCDSQL);
                if (HQL_ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in HQL_ds.Tables[0].Rows)
                    {
                        // If a component has several valid rows, only the first one returned is
                        // kept. The query has no ORDER BY, so which row that is follows the
                        // database's row order.
                        if (!dicCPZHQL_HSJG.ContainsKey(dr["XLXSCLHQ_BJCLID"].ToString().Trim()))
                        {
                            dicCPZHQL_HSJG.Add(dr["XLXSCLHQ_BJCLID"].ToString().Trim(),
                                CMISproConvert.StrToFloat(dr["XLXSCLHQ_HSJG"].ToString().Trim()));
                            dicCPZHQL_WSJG.Add(dr["XLXSCLHQ_BJCLID"].ToString().Trim(),
                                CMISproConvert.StrToFloat(dr["XLXSCLHQ_WSJG"].ToString().Trim()));
                        }
                    }
                }
            }
            // Each price group is handled on its own. Its columns are read, the first MERGE
            // overwrites the costs of its products, and the optional second pass adds to them.
            for (int i = 0; i < dsCZB.Tables[0].Rows.Count; i++)
            {
                //价格组编ID,价格组版本ID，阶梯原因
                string sJGCZBID = dsCZB.Tables[0].Rows[i]["XLXSCLQD_JGCZBID"].ToString().Trim();
                string sJGCZBBBID = dsCZB.Tables[0].Rows[i]["XLXSCLQD_JGCZBBBID"].ToString().Trim();
                string sJGCZBLX = dsCZB.Tables[0].Rows[i]["XLJGCZBML_CZBLX"].ToString().Trim();
                // Type 'B' groups skip the second pass. Any other type runs it exactly when
                // bHasBJCL is true, regardless of the BJDHQ test used for the dictionaries.
                if (sJGCZBLX.Equals("B")) saveCB = false; else saveCB = bHasBJCL;
                // ifirst becomes 1 when the group has at least one BJHQ '1' column, and it
                // controls whether the sign CASE wrapper is emitted. iDirty marks a BJHQ '2'
                // column and only lets the scan below stop early.
                int ifirst = 0;
                int iDirty = 0;
                string sCPZL = "";
                string sBJCLiHQ = "";
                //取明表材料明细信息
                SQL.Clear();
                // Columns whose component has no XLXSBJCL row get BJHQ '1' through isnull, so they
                // are costed in the first MERGE like the '1' columns. Sorting by CLQDL keeps the
                // column order the same across the loops below, which all walk dsClMX in this
                // order.
                SQL.Add("select XLJGCZBLM_CLQDL,isnull(XLXSBJCL_BJHQ,'1') as XLXSBJCL_BJHQ ");
                SQL.Add(" from XLJGCZBLM");
                SQL.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLJGCZBLM_BJCLID");
                SQL.Add(" where XLJGCZBLM_JGCZBID=:pJGCZBID");
                SQL.Add("   and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID");
                SQL.Add("   and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                SQL.Add(" order by XLJGCZBLM_CLQDL");
                SQL.ParamByName("pJGCZBID").Value = sJGCZBID;
                SQL.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                DataSet dsClMX = dberp.OpenDataSet(SQL);
                for (int j = 0; j < dsClMX.Tables[0].Rows.Count; j++)
                {
                    sBJCLiHQ = dsClMX.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                    //1临时卡，2部件卡
                    if (sBJCLiHQ.Equals("1"))
                    {
                        ifirst = 1;
                    }
                    if (sBJCLiHQ.Equals("2"))
                    {
                        iDirty = 1;
                    }
                    // Both flags are settled once each kind has been seen, so the scan stops
                    // there; the later loops reread every row anyway.
                    if (1 == ifirst && 1 == iDirty)
                    {
                        break;
                    }
                }//end for2
                SQL.Clear();
                // Builds MERGE ... USING (select product key, HSCB, WSCB from LMHQ, CLQD) b ...
                // when matched then update. LMHQ is one row of pivoted prices for the group. CLQD
                // holds the product rows with their per-column quantity, SHL and CLJGBL. The comma
                // join of the two is filtered to the same group.
                SQL.Add(" merge into V_XLXSCLQDCB ");
                SQL.Add(" using  ");
                SQL.Add(" (  select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,  ");
                // With at least one BJHQ '1' column, the sum is wrapped as (case ... else 1 end) *
                // (sum), so the stored cost turns negative when any column lacks a price. With
                // none, the result is just (1.0) or (0).
                if (1 == ifirst)
                {
                    SQL.Add(" (case ");
                }
                for (int j = 0; j < dsClMX.Tables[0].Rows.Count; j++)
                {
                    sCPZL = dsClMX.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                    sBJCLiHQ = dsClMX.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                    if (sBJCLiHQ.Equals("1"))
                    {
                        // The column suffix is CLQDL with 第 and 列 removed, e.g. 第3列 gives 3, and
                        // so SL3 and CLJG3. A column with positive quantity and a zero or null
                        // CLJG price sets the factor to -1. The HSCB wrapper tests CLJG too, not
                        // HSJG.
                        SQL.Add(string.Format(" when (SL{0} > 0 and isnull(CLJG{0},0) = 0) then (-1) ", sCPZL.Replace("第", "").Replace("列", "")));
                    }
                }
                if (1 == ifirst)
                {
                    SQL.Add(" else 1 end)*  ");
                }
                SQL.Add(" ( ");
                for (int j = 0; j < dsClMX.Tables[0].Rows.Count; j++)
                {
                    sCPZL = dsClMX.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                    sBJCLiHQ = dsClMX.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                    if (sBJCLiHQ.Equals("1"))
                    {
                        // Each BJHQ '1' column adds quantity × price × (1 + SHL / 100) × CLJGBL,
                        // with a trailing plus that the constant appended below closes. Example:
                        // SL3 2, HSJG3 10, SHL3 5 and CLJGBL3 1 give 2 × 10 × 1.05 × 1 = 21.
                        SQL.Add(string.Format("SL{0}*HSJG{0}*(1+SHL{0}/100)*CLJGBL{0}+", sCPZL.Replace("第", "").Replace("列", "")));
                    }
                }

                // When the second pass will run, 1.0 is added so the value is never exactly zero
                // and a -1 factor survives into that pass, which removes the 1.0 with abs(...) -
                // 1.0. Example: sum 0 with an unpriced column gives -1 × 1.0 = -1.0. Adding
                // component cost 30 then gives -1 × (1.0 - 1.0 + 30) = -30. Without the second
                // pass, 0 is added and the sum is final.
                if (saveCB)
                {
                    SQL.Add("1.0 ) as HSCB, ");
                }
                else
                    SQL.Add(" 0 ) as HSCB,  ");
                // The same CASE wrapper is emitted again for WSCB, which is built like HSCB but
                // multiplies by CLJG instead of HSJG.
                if (1 == ifirst)
                {
                    SQL.Add(" (case ");
                }
                for (int j = 0; j < dsClMX.Tables[0].Rows.Count; j++)
                {
                    sCPZL = dsClMX.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                    sBJCLiHQ = dsClMX.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                    if (sBJCLiHQ.Equals("1"))
                    {
                        SQL.Add(string.Format(" when (SL{0} > 0 and isnull(CLJG{0},0) = 0) then (-1) ", sCPZL.Replace("第", "").Replace("列", "")));
                    }
                }
                if (1 == ifirst)
                {
                    SQL.Add(" else 1 end)*  ");
                }
                SQL.Add(" ( ");
                for (int j = 0; j < dsClMX.Tables[0].Rows.Count; j++)
                {
                    sCPZL = dsClMX.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                    sBJCLiHQ = dsClMX.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                    if (sBJCLiHQ.Equals("1"))
                    {
                        SQL.Add(string.Format("SL{0}*CLJG{0}*(1+SHL{0}/100)*CLJGBL{0}+", sCPZL.Replace("第", "").Replace("列", "")));
                    }
                }

                if (saveCB)
                {
                    SQL.Add("1.0 )as WSCB ");
                }
                else
                    SQL.Add(" 0  )as WSCB  ");
                // LMHQ groups XLJGCZBLM by group and version and turns each BJHQ '1' column's
                // prices into their own CLJGn and HSJGn fields, so the outer select can address
                // prices by column suffix.
                SQL.Add(" from ( ");
                SQL.Add("  select XLJGCZBLM_JGCZBID as JGCZBID, XLJGCZBLM_JGCZBBBID as JGCZBBBID,");
                for (int j = 0; j < dsClMX.Tables[0].Rows.Count; j++)
                {
                    sCPZL = dsClMX.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                    sBJCLiHQ = dsClMX.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                    if (sBJCLiHQ.Equals("1"))
                    {
                        // sum(case ...) pivots rows into fields. Every XLJGCZBLM row with that
                        // CLQDL adds its price, so two components mapped to the same column have
                        // their prices added. A column with no price row gives 0.0.
                        SQL.Add(string.Format(" sum(case when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSCLHQ_WSJG,0.0) else 0.0 end) as CLJG{1},", sCPZL, sCPZL.Replace("第", "").Replace("列", "")));
                        SQL.Add(string.Format(" sum(case when XLJGCZBLM_CLQDL='{0}' then isnull(XLXSCLHQ_HSJG,0.0) else 0.0 end) as HSJG{1},", sCPZL, sCPZL.Replace("第", "").Replace("列", "")));
                    }
                }
                // Each loop leaves a trailing comma. The constant MJBZ field closes the select
                // list, also when no column qualifies.
                SQL.Add("   ' ' as MJBZ ");
                SQL.Add("  from XLJGCZBLM ");
                // BJRCLHQ: for each component, the 'ZZZZZZZZ' price valid at the quotation date is
                // used when the quotation's BJFLID lists that component in XLXSBJFLBJRHQCL.
                // Otherwise the price of list sJGBID is used.
                if (sBJCLHQ.Equals("BJRCLHQ"))
                {
                    //订单价格只能用部件日汇率
                    SQL.Add("      left join ");
                    SQL.Add("      (");
                    SQL.Add("               select XLXSBJCL_BJCLID as XLXSCLHQ_BJCLID,");
                    // A listed component takes the dated price from bjrclhq, and the others take
                    // the sJGBID price from jgbclhq. Either can be null, which the pivot turns
                    // into 0.0.
                    SQL.Add("               case when isnull(XLXSBJFLBJRHQCL_BJCLID,' ')<>' ' then bjrclhq.CLJG else jgbclhq.CLJG end as XLXSCLHQ_WSJG, ");
                    SQL.Add("               case when isnull(XLXSBJFLBJRHQCL_BJCLID,' ')<>' ' then bjrclhq.HSJG else jgbclhq.HSJG end as XLXSCLHQ_HSJG  ");
                    SQL.Add("               from XLXSBJCL");
                    SQL.Add("               left join XLXSBJFLBJRHQCL on XLXSBJFLBJRHQCL_BJFLID=:pBJFLID and XLXSBJFLBJRHQCL_BJCLID=XLXSBJCL_BJCLID");
                    SQL.Add("               left join (");
                    SQL.Add("                    select BJCLID,XLXSCLHQ_WSJG as CLJG,XLXSCLHQ_HSJG as HSJG");
                    SQL.Add("                    from XLXSCLHQ,");
                    SQL.Add("                    (");
                    // For each component, picks the newest XLXSCLHQ_YXQS among 'ZZZZZZZZ' rows
                    // whose validity range contains the quotation date sBJRQ. A null YXQZ counts
                    // as still valid.
                    SQL.Add("                     select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS)as maxYXQS");
                    SQL.Add("                       from XLXSCLHQ");
                    SQL.Add("                      where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    SQL.Add("                        and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                    SQL.Add("                     group by XLXSCLHQ_BJCLID");
                    SQL.Add("                    ) a");
                    SQL.Add("                    where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                    SQL.Add("                    and XLXSCLHQ_BJCLID=BJCLID");
                    SQL.Add("                    and XLXSCLHQ_YXQS=maxYXQS");
                    SQL.Add("               )bjrclhq on bjrclhq.BJCLID=XLXSBJCL_BJCLID");
                    SQL.Add("               left join (");
                    SQL.Add("                    select XLXSCLHQ_BJCLID as BJCLID,XLXSCLHQ_WSJG as CLJG,XLXSCLHQ_HSJG as HSJG");
                    SQL.Add("                    from XLXSCLHQ");
                    // Price list sJGBID is read with no date filter, and only when it is not
                    // 'ZZZZZZZZ' itself.
                    SQL.Add("                    where XLXSCLHQ_JGBID<>'ZZZZZZZZ' and XLXSCLHQ_JGBID=:pJGBID");
                    SQL.Add("               )jgbclhq on jgbclhq.BJCLID=XLXSBJCL_BJCLID");
                    SQL.Add("       ) JGB on JGB.XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                    // pBJFLID is the quotation's BJFLID read earlier, and pBJRQ is its quotation
                    // date.
                    SQL.ParamByName("pBJFLID").Value = sBJFSID;
                    SQL.ParamByName("pBJRQ").Value = sBJRQ;
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                }
                else if (sBJCLHQ.Equals("BJRHQ"))
                {
                    //订单价格计算只能用部件日汇率,部件汇率只用最新价格
                    SQL.Add("      left join ");
                    SQL.Add("      (");
                    SQL.Add("                    select XLXSCLHQ_BJCLID,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG");
                    SQL.Add("                    from XLXSCLHQ,");
                    SQL.Add("                    (");
                    SQL.Add("                     select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS)as maxYXQS");
                    SQL.Add("                       from XLXSCLHQ");
                    SQL.Add("                      where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    SQL.Add("                        and XLXSCLHQ_YXQS<=:pBJRQ and(XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                    SQL.Add("                     group by XLXSCLHQ_BJCLID");
                    SQL.Add("                    ) a");
                    SQL.Add("                    where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                    SQL.Add("                    and XLXSCLHQ_BJCLID=BJCLID");
                    SQL.Add("                    and XLXSCLHQ_YXQS=maxYXQS");
                    SQL.Add("       ) JGB on JGB.XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                    SQL.ParamByName("pBJRQ").Value = sBJRQ;
                }
                else if (sBJCLHQ.Equals("BJDHQ"))
                {
                    // BJDHQ: prices are those stored for this quotation in XLXSBJDCLHQ, renamed to
                    // the XLXSCLHQ column names so the pivot above works unchanged. pBJDID is
                    // bound after the full text is built.
                    SQL.Add("      left join ");
                    SQL.Add("      (");
                    SQL.Add("        select XLXSBJDCLHQ_BJCLID as XLXSCLHQ_BJCLID,XLXSBJDCLHQ_WSJG as XLXSCLHQ_WSJG,XLXSBJDCLHQ_HSJG as XLXSCLHQ_HSJG");
                    SQL.Add("          from XLXSBJDCLHQ");
                    SQL.Add("         where XLXSBJDCLHQ_BJDID=:pBJDID");
                    SQL.Add("       ) JGB on JGB.XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                }
                else
                {
                    // JGBHQ, the default: prices come straight from XLXSCLHQ for list sJGBID, with
                    // no validity date check.
                    SQL.Add("  left join XLXSCLHQ on XLXSCLHQ_JGBID=:pJGBID and XLXSCLHQ_BJCLID=XLJGCZBLM_BJCLID");
                    SQL.ParamByName("pJGBID").Value = sJGBID;
                }
                SQL.Add("  where XLJGCZBLM_JGCZBID=:pJGCZBID");
                SQL.Add("    and XLJGCZBLM_JGCZBBBID=:pJGCZBBBID");
                SQL.Add("    and isnull(XLJGCZBLM_CLQDL,' ')<>' '");
                SQL.Add("  group by XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID");
                SQL.Add("   ) LMHQ, ");
                SQL.Add(" (");
                // CLQD lists the product rows of this group, with one field set per BJHQ '1'
                // column: the scaled quantity, SHL and CLJGBL.
                SQL.Add("  select XLXSCLQD_JGCZBID, XLXSCLQD_JGCZBBBID,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID, ");
                for (int j = 0; j < dsClMX.Tables[0].Rows.Count; j++)
                {
                    sCPZL = dsClMX.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                    sBJCLiHQ = dsClMX.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                    if (sBJCLiHQ.Equals("1"))
                    {
                        // Quantity is scaled by the usage ratio YLBL of the BJDCLYLBL row with the
                        // lowest XH for this quotation and product key. If no such row exists,
                        // SL is 0 and so is that column's term.
                        SQL.Add(string.Format(" isnull(XLXSCLQD_SL{0} * BJDCLYLBL_YLBL{0},0) as SL{0},XLXSCLQD_SHL{0} as SHL{0}, XLXSCLQD_CLJGBL{0} as CLJGBL{0},", sCPZL.Replace("第", "").Replace("列", "")));
                    }
                }
                SQL.Add(" ' ' as MJBZ ");
                SQL.Add("   from XLXSCLQD ");
                // BL finds, per product key, the smallest BJDCLYLBL_XH recorded for this
                // quotation. When the quotation has no such rows, BL is empty and every scaled
                // quantity becomes 0.
                SQL.Add("   left join ( select min(BJDCLYLBL_XH) as YLBLXH,BJDCLYLBL_BJDID as YLBLBJDID, ");
                SQL.Add("   BJDCLYLBL_XLXHID as YLBLXLXHID,BJDCLYLBL_XLGGID as YLBLXLGGID,BJDCLYLBL_XLBZID as YLBLXLBZID,BJDCLYLBL_DYDJID as YLBLDYDJID ");
                SQL.Add("   from BJDCLYLBL where BJDCLYLBL_BJDID = :pBJDID ");
                SQL.Add("   group by BJDCLYLBL_BJDID,BJDCLYLBL_XLXHID,BJDCLYLBL_XLGGID,BJDCLYLBL_XLBZID,BJDCLYLBL_DYDJID ) BL  ");
                SQL.Add("   on YLBLXLXHID = XLXSCLQD_XLXHID and YLBLXLGGID = XLXSCLQD_XLGGID ");
                SQL.Add("   and YLBLXLBZID = XLXSCLQD_XLBZID and YLBLDYDJID = XLXSCLQD_DYDJID ");
                // The second join matches on XH and BJDID only and brings in the ratio fields
                // BJDCLYLBL_YLBLn of that row.
                SQL.Add("   left join BJDCLYLBL on BJDCLYLBL_XH = YLBLXH and BJDCLYLBL_BJDID = YLBLBJDID ");
                SQL.Add("   where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_WPID='ZZZZ'  ");
                // Limits the products to those present in V_XLXSCLQDCB under iVID, so product rows
                // of the same group that belong to other IDs add nothing.
                SQL.Add("   and exists(select 1 from V_XLXSCLQDCB where V_XLXSCLQDCB_ID = :pID ");
                SQL.Add("   and V_XLXSCLQDCB_XLXHID=XLXSCLQD_XLXHID and V_XLXSCLQDCB_XLGGID=XLXSCLQD_XLGGID    ");
                SQL.Add("   and XLXSCLQD_XLBZID=V_XLXSCLQDCB_XLBZID and  XLXSCLQD_DYDJID=V_XLXSCLQDCB_DYDJID )   ");
                SQL.Add("   ) CLQD ");
                SQL.Add("  where JGCZBID=XLXSCLQD_JGCZBID and JGCZBBBID=XLXSCLQD_JGCZBBBID  ");
                SQL.Add("   ) b ");
                // Each target row of iVID is matched by the four product key columns. Only matched
                // rows are updated, and unmatched ones keep the zero set at the start.
                SQL.Add("  on( V_XLXSCLQDCB_XLXHID=XLXSCLQD_XLXHID and V_XLXSCLQDCB_XLGGID=XLXSCLQD_XLGGID and\r\n                                    XLXSCLQD_XLBZID=V_XLXSCLQDCB_XLBZID and  XLXSCLQD_DYDJID=V_XLXSCLQDCB_DYDJID\r\n                                    and V_XLXSCLQDCB_ID =:pID ) ");
                SQL.Add(" when matched then update set V_XLXSCLQDCB_WSCLCB=WSCB,V_XLXSCLQDCB_HSCLCB=HSCB ");
                SQL.ParamByName("pID").Value = iVID;
                SQL.ParamByName("pJGCZBID").Value = sJGCZBID;
                SQL.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                SQL.ParamByName("pRQ").Value = DateTime.Now.Date;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                // After this statement, a product's cost holds the BJHQ '1' total, plus 1.0 when
                // the second pass is due, and is negative if any priced column lacked a price.
                dberp.ExecSQL(SQL);

                // The second pass adds the costs of BJHQ '2' columns, priced per material ID found
                // through XLXSCLQDWL rather than per component.
                if (saveCB)
                {
                    //计算部件物料金额
                    string sDirtyCPZL = string.Empty;
                    // Collects the suffixes of the BJHQ '2' columns as a comma list; e.g. 第2列 and
                    // 第5列 give "2,5".
                    for (int j = 0; j < dsClMX.Tables[0].Rows.Count; j++)
                    {
                        sCPZL = dsClMX.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                        sBJCLiHQ = dsClMX.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                        //1临时卡，2部件卡
                        if (sBJCLiHQ.Equals("2"))
                            sDirtyCPZL += sCPZL.Replace("第", "").Replace("列", "") + ",";
                    }
                    sDirtyCPZL = sDirtyCPZL.TrimEnd(',');
                    // With no BJHQ '2' column the list is empty, and Split returns one empty
                    // element. The single-statement path then still runs, adds nothing and only
                    // removes the 1.0 offset.
                    string[] aDirtyCPZL = sDirtyCPZL.Split(',');
                    // Up to 25 columns are handled by one MERGE. Above that, the work is split
                    // into statements of at most 25 columns each, followed by one update that
                    // removes the offset.
                    if (aDirtyCPZL.Length <= 25)
                    {
                        //部件物料数量
                        SQL.Clear();
                        // In the single MERGE, b holds each product row's BJHQ '2' quantities and
                        // their WSCBn and HSCBn costs. The update adds these to the stored costs
                        // and folds in a sign for any unpriced column.
                        SQL.Add(" merge into V_XLXSCLQDCB a ");
                        SQL.Add(" using  ");
                        SQL.Add(" (");
                        SQL.Add("  select XLXSCLQD_XLXHID as XLXHID,XLXSCLQD_XLGGID as XLGGID,XLXSCLQD_XLBZID as XLBZID, XLXSCLQD_DYDJID as DYDJID, ");
                        for (int j = 0; j < dsClMX.Tables[0].Rows.Count; j++)
                        {
                            sCPZL = dsClMX.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            sBJCLiHQ = dsClMX.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            if (sBJCLiHQ.Equals("2"))
                            {
                                // The raw XLXSCLQD_SLn is selected so that the update's CASE can
                                // test for a positive quantity.
                                SQL.Add(string.Format("  XLXSCLQD_SL{0},", sCPZL.Replace("第", "").Replace("列", "")));
                                if (sBJCLHQ.Equals("BJDHQ"))
                                {
                                    // In BJDHQ mode, the quotation's own material price (dn) wins
                                    // when that material has a row there; otherwise the general
                                    // material price (cn) is used. Quantity is scaled by the ratio
                                    // without isnull here, so a product with no ratio row gets a
                                    // null cost. The update then treats that cost as 0 and, when
                                    // SLn is positive, sets the -1 factor.
                                    SQL.Add(string.Format(" XLXSCLQD_SL{0}* BJDCLYLBL_YLBL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*(case when isnull(d{0}.XLXSBJDWLHQ_WLID,' ')<>' ' then isnull(d{0}.WSJG,0) else isnull(c{0}.XLXSWLHQ_WSJG,0) end ) as WSCB{0}, ", sCPZL.Replace("第", "").Replace("列", "")));
                                    SQL.Add(string.Format(" XLXSCLQD_SL{0}* BJDCLYLBL_YLBL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*(case when isnull(d{0}.XLXSBJDWLHQ_WLID,' ')<>' ' then isnull(d{0}.HSJG,0) else isnull(c{0}.XLXSWLHQ_HSJG,0) end ) as HSCB{0}, ", sCPZL.Replace("第", "").Replace("列", "")));
                                }
                                else
                                {
                                    // Outside BJDHQ mode only the general material price cn is
                                    // used, and a material with no valid price gives 0.
                                    SQL.Add(string.Format(" XLXSCLQD_SL{0}* BJDCLYLBL_YLBL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(c{0}.XLXSWLHQ_WSJG,0) as WSCB{0}, ", sCPZL.Replace("第", "").Replace("列", "")));
                                    SQL.Add(string.Format(" XLXSCLQD_SL{0}* BJDCLYLBL_YLBL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(c{0}.XLXSWLHQ_HSJG,0) as HSCB{0}, ", sCPZL.Replace("第", "").Replace("列", "")));
                                }
                            }
                        }
                        SQL.Add("  ' ' as MJBZ ");
                        SQL.Add("  from XLXSCLQD");
                        SQL.Add("  left join ( select min(BJDCLYLBL_XH) as YLBLXH,BJDCLYLBL_BJDID as YLBLBJDID, ");
                        SQL.Add("  BJDCLYLBL_XLXHID as YLBLXLXHID,BJDCLYLBL_XLGGID as YLBLXLGGID,BJDCLYLBL_XLBZID as YLBLXLBZID,BJDCLYLBL_DYDJID as YLBLDYDJID ");
                        SQL.Add("  from BJDCLYLBL where BJDCLYLBL_BJDID = :pBJDID ");
                        SQL.Add("  group by BJDCLYLBL_BJDID,BJDCLYLBL_XLXHID,BJDCLYLBL_XLGGID,BJDCLYLBL_XLBZID,BJDCLYLBL_DYDJID ) BL  ");
                        SQL.Add("  on YLBLXLXHID = XLXSCLQD_XLXHID and YLBLXLGGID = XLXSCLQD_XLGGID ");
                        SQL.Add("  and YLBLXLBZID = XLXSCLQD_XLBZID and YLBLDYDJID = XLXSCLQD_DYDJID ");
                        SQL.Add("  left join BJDCLYLBL on BJDCLYLBL_XH = YLBLXH and BJDCLYLBL_BJDID = YLBLBJDID ");
                        // XLXSCLQDWL supplies each product row's material ID per column
                        // (XLXSCLQDWL_WLIDn), joined by group, version, JGCZBXH and DRHH.
                        SQL.Add("  left join XLXSCLQDWL on XLXSCLQDWL_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQDWL_JGCZBBBID=XLXSCLQD_JGCZBBBID and XLXSCLQDWL_JGCZBXH=XLXSCLQD_JGCZBXH and XLXSCLQDWL_DRHH=XLXSCLQD_DRHH");
                        for (int j = 0; j < dsClMX.Tables[0].Rows.Count; j++)
                        {
                            sCPZL = dsClMX.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            sBJCLiHQ = dsClMX.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            if (sBJCLiHQ.Equals("2"))
                            {
                                if (sBJCLHQ.Equals("BJDHQ"))
                                {
                                    // dn is this quotation's material prices from XLXSBJDWLHQ,
                                    // with one derived table per column, joined on that column's
                                    // material ID.
                                    SQL.Add(" left join ");
                                    SQL.Add(" (");
                                    SQL.Add("  select XLXSBJDWLHQ_WLID,");
                                    // A material whose JGYBJCLID1 equals sTBJCLID is priced dTJ ×
                                    // JGBL1 + WSJGF, and one equal to sLBJCLID uses dLJ instead.
                                    // Others keep the stored WSJG. Example: dTJ 50000, JGBL1 0.02
                                    // and WSJGF 10 give 50000 × 0.02 + 10 = 1010. If both IDs are
                                    // equal, the first WHEN wins.
                                    SQL.Add(string.Format("case when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='{0}' then {1}*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_WSJGF", sTBJCLID.Replace("'", "''"), dTJ));
                                    SQL.Add(string.Format("     when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='{0}' then {1}*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_WSJGF", sLBJCLID.Replace("'", "''"), dLJ));
                                    SQL.Add("              else XLXSBJDWLHQ_WSJG end as WSJG, ");
                                    SQL.Add(string.Format("case when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='{0}' then {1}*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_HSJGF", sTBJCLID.Replace("'", "''"), dTJ));
                                    SQL.Add(string.Format("     when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='{0}' then {1}*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_HSJGF", sLBJCLID.Replace("'", "''"), dLJ));
                                    SQL.Add("              else XLXSBJDWLHQ_HSJG end as HSJG ");
                                    SQL.Add("    from XLXSBJDWLHQ");
                                    SQL.Add("    left join XLXSBJCLWL on XLXSBJCLWL_WLID=XLXSBJDWLHQ_WLID");
                                    SQL.Add("    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID");
                                    SQL.Add("   where XLXSBJDWLHQ_BJDID=:pBJDID");
                                    SQL.Add(string.Format(") d{0} on d{0}.XLXSBJDWLHQ_WLID=XLXSCLQDWL_WLID{0} ", sCPZL.Replace("第", "").Replace("列", "")));
                                }
                                // cn is the general material prices from XLXSWLHQ valid today,
                                // with one derived table per column.
                                SQL.Add(" left join");
                                SQL.Add(" (");
                                SQL.Add("  select XLXSWLHQ_WLID,");
                                // When the dictionaries were loaded, a material tied through
                                // JGYBJCLID1 to one of their components is priced from that
                                // component's rate as rate × JGBL1 + WSJGF. Example: rate 80,
                                // JGBL1 0.5 and WSJGF 3 give 43. Otherwise the stored
                                // XLXSWLHQ_WSJG is kept.
                                if (dicCPZHQL_WSJG.Count > 0)
                                {
                                    SQL.Add(" case ");
                                    foreach (var sHBZKLCLID in dicCPZHQL_WSJG.Keys)
                                    {
                                        SQL.Add(string.Format(" when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF", sHBZKLCLID.Replace("'", "''"), dicCPZHQL_WSJG[sHBZKLCLID]));
                                    }
                                    SQL.Add(" else XLXSWLHQ_WSJG end as XLXSWLHQ_WSJG, ");
                                }
                                else
                                {
                                    SQL.Add(" XLXSWLHQ_WSJG, ");
                                }
                                // HSJG follows the same rule, using the HSJG dictionary and HSJGF.
                                if (dicCPZHQL_HSJG.Count > 0)
                                {
                                    SQL.Add(" case ");
                                    foreach (var sHBZKLCLID in dicCPZHQL_HSJG.Keys)
                                    {
                                        SQL.Add(string.Format(" when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF", sHBZKLCLID.Replace("'", "''"), dicCPZHQL_HSJG[sHBZKLCLID]));
                                    }
                                    SQL.Add(" else XLXSWLHQ_HSJG end as XLXSWLHQ_HSJG ");
                                }
                                else
                                {
                                    SQL.Add(" XLXSWLHQ_HSJG ");
                                }
                                SQL.Add("   from XLXSWLHQ");
                                SQL.Add("    left join XLXSBJCLWL on XLXSBJCLWL_WLID=XLXSWLHQ_WLID");
                                SQL.Add("    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID");
                                SQL.Add("      where 1=1");
                                // Only rows whose XLXSWLHQ_JGBID is a single space are read, and
                                // only those valid at today's date.
                                SQL.Add("    and XLXSWLHQ_JGBID=' '");
                                SQL.Add("    and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)");
                                // pRQ is set once per column with the same value, so the last
                                // assignment stands.
                                SQL.ParamByName("pRQ").Value = DateTime.Now.ToShortDateString();
                                SQL.Add(string.Format(") c{0} on c{0}.XLXSWLHQ_WLID=XLXSCLQDWL_WLID{0} ", sCPZL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        // The same product filter as the first MERGE applies: this group, WPID
                        // 'ZZZZ', and presence under iVID.
                        SQL.Add("  where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_WPID='ZZZZ' ");
                        SQL.Add("         and exists (select 1 from V_XLXSCLQDCB where V_XLXSCLQDCB_ID = :pID ");
                        SQL.Add("      and V_XLXSCLQDCB_XLXHID=XLXSCLQD_XLXHID and V_XLXSCLQDCB_XLGGID=XLXSCLQD_XLGGID    ");
                        SQL.Add("      and XLXSCLQD_XLBZID=V_XLXSCLQDCB_XLBZID and  XLXSCLQD_DYDJID=V_XLXSCLQDCB_DYDJID )   ");
                        SQL.Add("   ) b ");
                        SQL.Add(" on( ");
                        SQL.Add("  a.V_XLXSCLQDCB_XLXHID=b.XLXHID and a.V_XLXSCLQDCB_XLGGID=b.XLGGID ");
                        SQL.Add(" and XLBZID=V_XLXSCLQDCB_XLBZID and DYDJID=V_XLXSCLQDCB_DYDJID and V_XLXSCLQDCB_ID=:pID ");
                        SQL.Add(" ) ");
                        SQL.Add(" when matched then update set a.V_XLXSCLQDCB_WSCLCB= ");
                        // The sign stays negative if the first MERGE left it negative. It also
                        // turns negative when a BJHQ '2' column has positive quantity but a zero
                        // or null cost.
                        SQL.Add(" (case when V_XLXSCLQDCB_WSCLCB < 0 then (-1)   ");
                        for (int j = 0; j < dsClMX.Tables[0].Rows.Count; j++)
                        {
                            sCPZL = dsClMX.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            sBJCLiHQ = dsClMX.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            if (sBJCLiHQ.Equals("2"))
                            {
                                SQL.Add(string.Format(" when (XLXSCLQD_SL{0} > 0 and isnull(WSCB{0},0) = 0) then (-1) ", sCPZL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        SQL.Add(" else 1 end)*  ");
                        // abs(...) - 1.0 removes the offset added by the first MERGE before each
                        // column's cost is added. Example: stored 22.0 (21 plus the offset), with
                        // costs 30 and 0 where the second column's SL is 0, gives 1 × (22.0 - 1.0
                        // + 30 + 0) = 51.
                        SQL.Add(" (abs(V_XLXSCLQDCB_WSCLCB)-1.0+ ");
                        for (int j = 0; j < dsClMX.Tables[0].Rows.Count; j++)
                        {
                            sCPZL = dsClMX.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            sBJCLiHQ = dsClMX.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            if (sBJCLiHQ.Equals("2"))
                            {
                                SQL.Add(string.Format("isnull(WSCB{0},0)+", sCPZL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        // Closes the trailing plus of the last cost term.
                        SQL.Add("0), ");
                        SQL.Add(" V_XLXSCLQDCB_HSCLCB=");
                        // HSCLCB follows the same rule with HSCBn.
                        SQL.Add(" (case when V_XLXSCLQDCB_HSCLCB < 0 then (-1) ");
                        for (int j = 0; j < dsClMX.Tables[0].Rows.Count; j++)
                        {
                            sCPZL = dsClMX.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            sBJCLiHQ = dsClMX.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            if (sBJCLiHQ.Equals("2"))
                            {
                                SQL.Add(string.Format(" when (XLXSCLQD_SL{0} > 0 and isnull(HSCB{0},0) = 0) then (-1) ", sCPZL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        SQL.Add(" else 1 end)*  ");
                        SQL.Add(" (abs(V_XLXSCLQDCB_HSCLCB)-1.0+ ");
                        for (int j = 0; j < dsClMX.Tables[0].Rows.Count; j++)
                        {
                            sCPZL = dsClMX.Tables[0].Rows[j]["XLJGCZBLM_CLQDL"].ToString().Trim();
                            sBJCLiHQ = dsClMX.Tables[0].Rows[j]["XLXSBJCL_BJHQ"].ToString().Trim();
                            if (sBJCLiHQ.Equals("2"))
                            {
                                SQL.Add(string.Format("isnull(HSCB{0},0)+", sCPZL.Replace("第", "").Replace("列", "")));
                            }
                        }
                        SQL.Add("0)");
                        SQL.ParamByName("pJGCZBID").Value = sJGCZBID;
                        SQL.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                        SQL.ParamByName("pID").Value = iVID;
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        dberp.ExecSQL(SQL);
                    }
                    else
                    {
                        //拆分
                        //部件物料数量
                        string sSQLBase;
                        // Batched path: the statement is assembled from fixed pieces (sSQLBase,
                        // sSQL_2, sSQL_4, sSQL_6, sSQL_8, sSQL_10, sSQL_12) around per-batch
                        // pieces that are refilled for every batch of columns.
                        sSQLBase = " merge into V_XLXSCLQDCB a  using ( select XLXSCLQD_JGCZBID,XLXSCLQD_JGCZBBBID,XLXSCLQD_JGCZBXH,XLXSCLQD_DRHH,XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID, ";
                        string sSQL_1 = string.Empty;
                        // sSQL_2 is the FROM part shared by every batch: the product rows, the
                        // smallest-XH ratio row for this quotation, and XLXSCLQDWL for the
                        // material IDs.
                        string sSQL_2 = " ' ' as MJBZ   from XLXSCLQD   left join ( select min(BJDCLYLBL_XH) as YLBLXH,BJDCLYLBL_BJDID as YLBLBJDID,   BJDCLYLBL_XLXHID as YLBLXLXHID,BJDCLYLBL_XLGGID as YLBLXLGGID,BJDCLYLBL_XLBZID as YLBLXLBZID,BJDCLYLBL_DYDJID as YLBLDYDJID   from BJDCLYLBL where BJDCLYLBL_BJDID = :pBJDID   group by BJDCLYLBL_BJDID,BJDCLYLBL_XLXHID,BJDCLYLBL_XLGGID,BJDCLYLBL_XLBZID,BJDCLYLBL_DYDJID ) BL    on YLBLXLXHID = XLXSCLQD_XLXHID and YLBLXLGGID = XLXSCLQD_XLGGID   and YLBLXLBZID = XLXSCLQD_XLBZID and YLBLDYDJID = XLXSCLQD_DYDJID   left join BJDCLYLBL on BJDCLYLBL_XH = YLBLXH and BJDCLYLBL_BJDID = YLBLBJDID   left join XLXSCLQDWL on XLXSCLQDWL_JGCZBID=XLXSCLQD_JGCZBID and XLXSCLQDWL_JGCZBBBID=XLXSCLQD_JGCZBBBID and XLXSCLQDWL_JGCZBXH=XLXSCLQD_JGCZBXH and XLXSCLQDWL_DRHH=XLXSCLQD_DRHH ";
                        string sSQL_3 = string.Empty;
                        // sSQL_4 closes the source query with the product filter, gives the ON
                        // condition and opens the HSCLCB update. HSCLCB is written before WSCLCB
                        // here, which does not change the result, since both expressions read the
                        // stored values.
                        string sSQL_4 = "  where XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_WPID='ZZZZ'   and exists (select 1 from V_XLXSCLQDCB where V_XLXSCLQDCB_ID = :pID   and V_XLXSCLQDCB_XLXHID=XLXSCLQD_XLXHID and V_XLXSCLQDCB_XLGGID=XLXSCLQD_XLGGID      and XLXSCLQD_XLBZID=V_XLXSCLQDCB_XLBZID and  XLXSCLQD_DYDJID=V_XLXSCLQDCB_DYDJID )     ) b  on(  V_XLXSCLQDCB_ID=:pID and V_XLXSCLQDCB_XLXHID=XLXSCLQD_XLXHID and V_XLXSCLQDCB_XLGGID=XLXSCLQD_XLGGID and\r\n                                                    XLXSCLQD_XLBZID=V_XLXSCLQDCB_XLBZID and  XLXSCLQD_DYDJID=V_XLXSCLQDCB_DYDJID   )  when matched then update set V_XLXSCLQDCB_HSCLCB=(case when V_XLXSCLQDCB_HSCLCB < 0 then (-1)   ";
                        string sSQL_5 = string.Empty;
                        // Unlike the single statement, no 1.0 is subtracted here. Every batch
                        // keeps the offset, and the final update removes it once.
                        string sSQL_6 = "  else 1 end)*( abs(V_XLXSCLQDCB_HSCLCB) ";
                        string sSQL_7 = string.Empty;
                        string sSQL_8 = "  ),V_XLXSCLQDCB_WSCLCB=(case when V_XLXSCLQDCB_WSCLCB < 0 then (-1)   ";
                        string sSQL_9 = string.Empty;
                        string sSQL_10 = "  else 1 end)*(abs(V_XLXSCLQDCB_WSCLCB)  ";
                        string sSQL_11 = string.Empty;
                        string sSQL_12 = " )";
                        // Each column appends its select fields (sSQL_1), price joins (sSQL_3),
                        // sign tests (sSQL_5, sSQL_9) and cost terms (sSQL_7, sSQL_11), using the
                        // same formulas as the single-statement path.
                        for (int j = 0; j < aDirtyCPZL.Length; j++)
                        {
                            string sColumn = aDirtyCPZL[j];
                            sSQL_1 += string.Format("  XLXSCLQD_SL{0},", sColumn);
                            if (sBJCLHQ.Equals("BJDHQ"))
                            {
                                sSQL_1 += string.Format(" XLXSCLQD_SL{0}* BJDCLYLBL_YLBL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*(case when isnull(d{0}.XLXSBJDWLHQ_WLID,' ')<>' ' then isnull(d{0}.WSJG,0) else isnull(c{0}.XLXSWLHQ_WSJG,0) end ) as WSCB{0}, ", sColumn);
                                sSQL_1 += string.Format(" XLXSCLQD_SL{0}* BJDCLYLBL_YLBL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*(case when isnull(d{0}.XLXSBJDWLHQ_WLID,' ')<>' ' then isnull(d{0}.HSJG,0) else isnull(c{0}.XLXSWLHQ_HSJG,0) end ) as HSCB{0}, ", sColumn);
                            }
                            else
                            {
                                sSQL_1 += string.Format(" XLXSCLQD_SL{0}* BJDCLYLBL_YLBL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(c{0}.XLXSWLHQ_WSJG,0) as WSCB{0}, ", sColumn);
                                sSQL_1 += string.Format(" XLXSCLQD_SL{0}* BJDCLYLBL_YLBL{0}*(1+XLXSCLQD_SHL{0}/100)*XLXSCLQD_CLJGBL{0}*isnull(c{0}.XLXSWLHQ_HSJG,0) as HSCB{0}, ", sColumn);
                            }
                            if (sBJCLHQ.Equals("BJDHQ"))
                            {
                                sSQL_3 += " left join ";
                                sSQL_3 += " (";
                                sSQL_3 += "  select XLXSBJDWLHQ_WLID,";
                                sSQL_3 += string.Format("case when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='{0}' then {1}*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_WSJGF", sTBJCLID.Replace("'", "''"), dTJ);
                                sSQL_3 += string.Format("     when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='{0}' then {1}*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_WSJGF", sLBJCLID.Replace("'", "''"), dLJ);
                                sSQL_3 += "              else XLXSBJDWLHQ_WSJG end as WSJG, ";
                                sSQL_3 += string.Format("case when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='{0}' then {1}*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_HSJGF", sTBJCLID.Replace("'", "''"), dTJ);
                                sSQL_3 += string.Format("     when isnull(XLXSBJDWLHQ_JGYBJCLID1,' ')<>' ' and XLXSBJDWLHQ_JGYBJCLID1='{0}' then {1}*XLXSBJDWLHQ_JGBL1+XLXSBJDWLHQ_HSJGF", sLBJCLID.Replace("'", "''"), dLJ);
                                sSQL_3 += "              else XLXSBJDWLHQ_HSJG end as HSJG ";
                                sSQL_3 += "    from XLXSBJDWLHQ";
                                sSQL_3 += "    left join XLXSBJCLWL on XLXSBJCLWL_WLID=XLXSBJDWLHQ_WLID";
                                sSQL_3 += "    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID";
                                sSQL_3 += "   where XLXSBJDWLHQ_BJDID=:pBJDID";
                                sSQL_3 += string.Format(") d{0} on d{0}.XLXSBJDWLHQ_WLID=XLXSCLQDWL_WLID{0} ", sColumn);
                            }
                            sSQL_3 += " left join";
                            sSQL_3 += " (";
                            sSQL_3 += "  select XLXSWLHQ_WLID,";
                            if (dicCPZHQL_WSJG.Count > 0)
                            {
                                sSQL_3 += " case ";
                                foreach (var sHBZKLCLID in dicCPZHQL_WSJG.Keys)
                                {
                                    sSQL_3 += string.Format(" when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF", sHBZKLCLID.Replace("'", "''"), dicCPZHQL_WSJG[sHBZKLCLID]);
                                }
                                sSQL_3 += " else XLXSWLHQ_WSJG end as XLXSWLHQ_WSJG, ";
                            }
                            else
                            {
                                sSQL_3 += " XLXSWLHQ_WSJG, ";
                            }
                            if (dicCPZHQL_HSJG.Count > 0)
                            {
                                sSQL_3 += " case ";
                                foreach (var sHBZKLCLID in dicCPZHQL_HSJG.Keys)
                                {
                                    sSQL_3 += string.Format(" when isnull(XLXSWLHQ_JGYBJCLID1,' ')<>' ' and XLXSWLHQ_JGYBJCLID1='{0}' then {1}*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF", sHBZKLCLID.Replace("'", "''"), dicCPZHQL_HSJG[sHBZKLCLID]);
                                }
                                sSQL_3 += " else XLXSWLHQ_HSJG end as XLXSWLHQ_HSJG ";
                            }
                            else
                            {
                                sSQL_3 += " XLXSWLHQ_HSJG ";
                            }
                            sSQL_3 += "   from XLXSWLHQ";
                            sSQL_3 += "    left join XLXSBJCLWL on XLXSBJCLWL_WLID=XLXSWLHQ_WLID";
                            sSQL_3 += "    left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID";
                            sSQL_3 += "      where 1=1";
                            sSQL_3 += "    and XLXSWLHQ_JGBID=' '";
                            sSQL_3 += "    and XLXSWLHQ_YXQS<=:pRQ and (XLXSWLHQ_YXQZ>=:pRQ or XLXSWLHQ_YXQZ is null)";
                            sSQL_3 += string.Format(") c{0} on c{0}.XLXSWLHQ_WLID=XLXSCLQDWL_WLID{0} ", sColumn);
                            sSQL_5 += string.Format(" when (XLXSCLQD_SL{0} > 0 and isnull(HSCB{0},0) = 0) then (-1) ", sColumn);
                            sSQL_7 += string.Format(" + isnull(HSCB{0},0) ", sColumn);
                            sSQL_9 += string.Format(" when (XLXSCLQD_SL{0} > 0 and isnull(WSCB{0},0) = 0) then (-1) ", sColumn);
                            sSQL_11 += string.Format(" + isnull(WSCB{0},0) ", sColumn);

                            // A batch is sent after every 25th column and after the last one.
                            // Example: 30 columns give one statement for columns 1 to 25 and one
                            // for 26 to 30. A stored 101.0 plus 40 and then 5 becomes 141.0 and
                            // then 146.0, and the final update leaves 145.
                            if ((j + 1) % 25 == 0 || j == aDirtyCPZL.Length - 1)
                            {
                                SQL.Clear();
                                SQL.Add(sSQLBase);
                                SQL.Add(sSQL_1);
                                SQL.Add(sSQL_2);
                                SQL.Add(sSQL_3);
                                SQL.Add(sSQL_4);
                                SQL.Add(sSQL_5);
                                SQL.Add(sSQL_6);
                                SQL.Add(sSQL_7);
                                SQL.Add(sSQL_8);
                                SQL.Add(sSQL_9);
                                SQL.Add(sSQL_10);
                                SQL.Add(sSQL_11);
                                SQL.Add(sSQL_12);
                                // Each batch binds today's date and the same IDs, and all
                                // parameters are set after the full text is added.
                                SQL.ParamByName("pRQ").Value = DateTime.Now.ToShortDateString();
                                SQL.ParamByName("pID").Value = iVID;
                                SQL.ParamByName("pJGCZBID").Value = sJGCZBID;
                                SQL.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                dberp.ExecSQL(SQL);
                                // Clearing the per-batch pieces keeps a batch from repeating the
                                // previous batch's columns and joins; the fixed pieces are reused
                                // unchanged.
                                sSQL_1 = string.Empty;
                                sSQL_3 = string.Empty;
                                sSQL_5 = string.Empty;
                                sSQL_9 = string.Empty;
                                sSQL_7 = string.Empty;
                                sSQL_11 = string.Empty;
                            }
                        }
                        SQL.Clear();
                        // Runs once after all batches, for products of this group under iVID. It
                        // removes the 1.0 offset while keeping the sign, e.g. -146.0 becomes -145
                        // and 146.0 becomes 145.
                        SQL.Add(" update V_XLXSCLQDCB set V_XLXSCLQDCB_WSCLCB=(case when V_XLXSCLQDCB_WSCLCB<0 then -1 else 1 end)*(abs(V_XLXSCLQDCB_WSCLCB)-1) ,V_XLXSCLQDCB_HSCLCB=(case when V_XLXSCLQDCB_HSCLCB<0 then -1 else 1 end)*(abs(V_XLXSCLQDCB_HSCLCB)-1) \r\n                                                    where V_XLXSCLQDCB_ID=:pID and exists(select 1 from XLXSCLQD where V_XLXSCLQDCB_XLXHID=XLXSCLQD_XLXHID and V_XLXSCLQDCB_XLGGID=XLXSCLQD_XLGGID and\r\n                                                                                                        XLXSCLQD_XLBZID=V_XLXSCLQDCB_XLBZID and  XLXSCLQD_DYDJID=V_XLXSCLQDCB_DYDJID and  \r\n                                                                                                        XLXSCLQD_JGCZBID=:pJGCZBID and XLXSCLQD_JGCZBBBID=:pJGCZBBBID and XLXSCLQD_WPID='ZZZZ'  ) ");
                        SQL.ParamByName("pID").Value = iVID;
                        SQL.ParamByName("pJGCZBID").Value = sJGCZBID;
                        SQL.ParamByName("pJGCZBBBID").Value = sJGCZBBBID;
                        dberp.ExecSQL(SQL);
                    }
                }//end if save Cb
            }
        }
    }
}
