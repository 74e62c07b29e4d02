/*
 * Recomputes the price and cost columns of a set of XLXSBJDMX rows for one sBJDID. It copies those
 * rows into the V_XSBJJSJGB staging table under a fresh Id, fills that copy through a long chain
 * of SQL statements, and merges the results back. The arguments pick the path: sMXBH 'JGE' costs
 * rows from UpdateCLCB results; any other value prices them from XLXSJGBMX rows, either row by row
 * or through one of the sTJYS variants, optionally followed by costing from XLXSCLQD. Each step
 * reads columns an earlier one wrote, so their order matters. A last pass converts units and
 * writes XLXSBJDMX; the finally block removes the staged rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

/// <summary>
/// 报价单处理--共用方法
/// </summary>

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDCalcUtils
    {
        #region --计算函数

        //计算报价单--供货厂商
        public static void RecalculateBidCosts(TDatabase dberp, SqlBuilder SQL,
            string sBJDID, int startBJDXH, bool bHSBZ, string sBJRQ,
            string sJGBID, string sMXBH, string sJGBIDS, string sJGCIDS, string sBJLY,
            string sTJYS, string sJSBLFS, string sBJFLID, string sBJDHQLY, string sTZCLHQ, string sJGBTJYSS,
            string sBJU002, 
            string sBJU003,
            string sBJU018,
            string sWHRID, string sWHR, string sBJDXHList, CalcAction Act, string sBLBJCP, ref string sErrMsg)
        {
            // NewID supplies the key that tags every row this run stages in V_XSBJJSJGB. The
            // statements below on that table filter by it together with sBJDID, which keeps this
            // run's rows apart from any others there, and the finally block deletes exactly those
            // rows. These lookups sit before the try, so an exception here goes straight to the
            // caller instead of into sErrMsg, and nothing has been staged yet.
            int Id = CMISproDataBase.NewID("DBERP", "V_XSBJJSJGB");
            // XNBJDWTD maps unit codes to numeric factors. The unit conversion cases further down
            // read each value as the factor for that unit against M or 米: a price per M
            // re-expressed per key unit is multiplied by it, and the reverse direction divides by
            // it. Keys and values are written straight into the SQL text, and every key also
            // becomes a member of the grouped unit list sDJZ.
            Dictionary<string, double> XNBJDWTD = XLBJDUtils.GetLenJLDWTD();//不同计量单位的比例
            // sJGBJJLY is the ReferenceSource of the price record for sJGBID. Its value 'A',
            // combined with the two category flags below, decides whether staged rows start with
            // JGBMXCPBZ 'N' and whether the costing path copies BJDHQCLCB into JGBJJ and JGBBJ.
            string sJGBJJLY = XLBJDUtils.GetPriceRecordById(sJGBID).ReferenceSource;//价格类型
            // Both category flags come from GetBJFLXX(sBJFLID), which is fetched once for each
            // flag. sABJDQCJSBJ 'Y' together with sJGBJJLY 'A' turns on two things: the copy of
            // BJDHQCLCB into the list prices, and the conversion of JGBJJ and JGBBJ alongside
            // BJDHQCLCB in the unit step. sFJGBCPBJSBJ only affects the starting JGBMXCPBZ value
            // of the staged rows.
            string sABJDQCJSBJ = XLBJDUtils.GetBJFLXX(sBJFLID).XLXSBJFL_ABJDHQJSBJ;
            string sFJGBCPBJSBJ = XLBJDUtils.GetBJFLXX(sBJFLID).XLXSBJFL_FJGBCPBJSBJ;
            try
            {
                // For ReCalc, XLXSBJDMX_TZCPBJ is first cleared to 0 and XLXSBJDMX_CLCBJCLSDBZ set
                // to 'N'. This applies over the same XH range the staging insert uses, so values
                // from an earlier run do not carry over. Rows with WGCPBZ or JGFBZ 'Y' are left
                // untouched, and so are rows whose BJLY is 'SSJGBBJ' when sMXBH is 'JGE'.
                if (Act == CalcAction.ReCalc)
                {//重新计算前执行
                    // The single SqlBuilder passed in is reused for every statement in this
                    // method. Each statement therefore begins with Clear before its text and
                    // parameters are added.
                    SQL.Clear();
                    SQL.Add("update XLXSBJDMX set XLXSBJDMX_TZCPBJ=0,XLXSBJDMX_CLCBJCLSDBZ='N' ");
                    SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
                    // A blank sBJDXHList means no XH filter, so every XH from startBJDXH upward is
                    // in scope. Otherwise GetWhereEqual adds a condition on XLXSBJDMX_XH built
                    // from the list, and the XH >= startBJDXH bound still applies on top of it.
                    // The staging insert repeats both filters so that the two statements address
                    // the same row range.
                    if (!sBJDXHList.Trim().Equals(""))
                        SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                    SQL.Add("   and XLXSBJDMX_XH>=:pstartBJDXH");
                    SQL.Add("   and XLXSBJDMX_WGCPBZ<>'Y' and XLXSBJDMX_JGFBZ<>'Y'");
                    if (sMXBH.Equals("JGE"))
                    {
                        // isnull maps a null BJLY to a blank. Null rows therefore pass the <> test
                        // instead of being dropped by SQL's null comparison, and only rows
                        // actually marked 'SSJGBBJ' are excluded.
                        SQL.Add(" and isnull(XLXSBJDMX_BJLY,' ')<>'SSJGBBJ' ");
                    }

                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    SQL.ParamByName("pstartBJDXH").Value = startBJDXH;
                    dberp.ExecSQL(SQL);
                }

                // Server time, not local time, stamps the TIMESTAMP column of the staged rows. The
                // write-back near the end reads a fresh server time for XLXSBJDMX_JGBBJGXSJ.
                DateTime dtNow = MISproUtils.GetServerTime();
                SQL.Clear();
                // Stages one V_XSBJJSJGB row for each selected XLXSBJDMX row under the run's Id,
                // copying XH and the four product ids. WGCPBZ and JGFBZ start as 'N' and are set
                // by later steps, and JGBJLDW starts as sBJU003 until a price row overrides it.
                // CLZL and the XLXSCLQD flag come from a left join to the XLXSCLQD row with WPID
                // 'ZZZZ' for the same four ids. When no such row exists, CLZL is 0.0 and the flag
                // is 'N'.
                SQL.Add("insert into V_XSBJJSJGB(V_XSBJJSJGB_ID,V_XSBJJSJGB_TIMESTAMP,V_XSBJJSJGB_BJDID,V_XSBJJSJGB_BJDXH,V_XSBJJSJGB_XLXHID,V_XSBJJSJGB_XLGGID,V_XSBJJSJGB_XLBZID,V_XSBJJSJGB_DYDJID,V_XSBJJSJGB_WGCPBZ,V_XSBJJSJGB_JGFBZ,V_XSBJJSJGB_CLZL,V_XSBJJSJGB_XLXSCLQD,V_XSBJJSJGB_JGBJLDW,V_XSBJJSJGB_JGBMXCPBZ) ");
                SQL.Add("select :pID,:pTime,XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,'N','N',isnull(XLXSCLQD_CLZL,0.0),case when XLXSCLQD_XLXHID is null then 'N' else 'Y' end as HasCLQD,:pJGBJLDW ");
                // JGBMXCPBZ starts as 'N' only when sABJDQCJSBJ is 'Y', sJGBJJLY is 'A' and
                // sFJGBCPBJSBJ is 'Y'. In that case only rows found by the sTJYS 0/1 price-list
                // merge become 'Y'. In every other case all staged rows start as 'Y', so every
                // later step guarded by JGBMXCPBZ = 'Y' covers every staged row.
                if (sABJDQCJSBJ == "Y" && sJGBJJLY == "A" && sFJGBCPBJSBJ == "Y")
                    SQL.Add(" ,'N' as HasJGBMX ");
                else
                    SQL.Add(" ,'Y' as HasJGBMX ");
                SQL.Add("  from XLXSBJDMX");
                // The join requires all four ids to be equal. A product missing any one of them in
                // XLXSCLQD counts as having no entry, so its CLZL is 0.0 and its flag is 'N'.
                SQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID and XLXSCLQD_WPID='ZZZZ'");
                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
                if (!sBJDXHList.Trim().Equals(""))
                    SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                SQL.Add("   and XLXSBJDMX_XH>=:pstartBJDXH");
                // HSBZChange and Copy also stage rows with WGCPBZ or JGFBZ 'Y', so the write-back
                // refreshes those rows too. Every other action leaves them out of the run
                // entirely, and they keep whatever XLXSBJDMX already holds.
                if (Act != CalcAction.HSBZChange && Act != CalcAction.Copy)
                {
                    SQL.Add("   and XLXSBJDMX_WGCPBZ<>'Y' and XLXSBJDMX_JGFBZ<>'Y'  ");
                }
                // For any action except Insert, rows with BJLY 'SSJGBBJ' are excluded when sMXBH
                // is 'JGE' or the action is Copy. Insert never applies this filter, so newly
                // inserted rows are staged whatever their BJLY.
                if (!(Act == CalcAction.Insert))
                {
                    if (sMXBH.Equals("JGE") || Act == CalcAction.Copy)
                    {
                        SQL.Add(" and isnull(XLXSBJDMX_BJLY,' ')<>'SSJGBBJ' ");
                    }
                }
                // sBLBJCP is read as a set of digit flags. Containing '1' skips rows with JGBBJTZ
                // 'Y', and containing '2' skips rows with WGCPBZ 'Y'. For example, '12' applies
                // both filters, '2' applies only the second, and an empty string applies neither.
                if (!sBLBJCP.Equals(""))
                {
                    if (sBLBJCP.Contains("1"))
                        SQL.Add(" and isnull(XLXSBJDMX_JGBBJTZ,' ') <> 'Y' ");
                    if (sBLBJCP.Contains("2"))
                        SQL.Add(" and isnull(XLXSBJDMX_WGCPBZ,' ') <> 'Y' ");
                }
                // pJGBJLDW fills the staged JGBJLDW with sBJU003, the unit that later fallbacks
                // and conversions treat as the default.
                SQL.ParamByName("pID").Value = Id;
                SQL.ParamByName("pJGBJLDW").Value = sBJU003;
                SQL.ParamByName("pTime").Value = dtNow;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pstartBJDXH").Value = startBJDXH;
                // After this insert the staged set is fixed. Later steps only update staged rows
                // and never add any, so a row left out here is neither priced nor written back by
                // this run.
                dberp.ExecSQL(SQL);

                #region 计价材料价格

                // nDotCLJD is the digit count used by the rounding steps that follow. A null or
                // empty sBJU002 gives 5, and any parsed value is clamped to the range 0 to 8: '12'
                // becomes 8 and '-3' becomes 0. The JGE branch further down passes a fixed 5 to
                // its helpers instead of this value.
                int nDotCLJD = string.IsNullOrEmpty(sBJU002) ? 5 : CMISproConvert.StrToInt(sBJU002);//计算精度默认值5
                if (nDotCLJD < 0) nDotCLJD = 0;
                else if (nDotCLJD > 8) nDotCLJD = 8;
                // bFind decides whether the unit step converts BJDHQCLCB from CLQDJLDW to JGBJLDW;
                // that conversion runs only while bFind is false. Branches that leave CLQDJLDW
                // equal to the price unit, or already in sBJU003 where no conversion is wanted,
                // set it to true. The costing branches set it back to false after filling costs in
                // sBJU003.
                bool bFind = false;//取到计算金额的标志
                // sjejsxsJZ collects, comma separated, the XLXSJGBYZ_YZID values of JGE rows whose
                // XLXSTZYZ_JJFS is 'JJ'. It stays empty unless a JGE calculation runs, and an
                // empty value skips the column conversion near the end.
                string sjejsxsJZ = "";//计价材料列
                #region 6、将价格表中的计算金额项目取到
                // Picks the XLXSJGB list with MXBH 'JGF' whose validity range covers sBJRQ: YXQS
                // on or before it, and YXQZ either null or on or after it. Only the first row is
                // read, so when several lists qualify the ORDER BY makes the lowest JGBID win.
                SQL.Clear();
                SQL.Add("select XLXSJGB_JGBID from XLXSJGB ");
                SQL.Add(" where XLXSJGB_MXBH='JGF' and XLXSJGB_YXQS<=:pBJRQ");
                SQL.Add("   and (XLXSJGB_YXQZ is null or XLXSJGB_YXQZ>=:pBJRQ)");
                SQL.Add(" order by XLXSJGB_JGBID");
                SQL.ParamByName("pBJRQ").Value = sBJRQ;
                DataSet dsJGBJJSFX = dberp.OpenDataSet(SQL);
                // With no valid JGF list, the marking merge is skipped and no staged row gets
                // JGFBZ 'Y' in this run.
                if (dsJGBJJSFX.Tables[0].Rows.Count > 0)
                {
                    string sJGBJJSFX = dsJGBJJSFX.Tables[0].Rows[0]["XLXSJGB_JGBID"].ToString().Trim();


                    // Staged rows whose four product ids match a row of the JGF list take that
                    // row's prices. BJDHQCLCB, CLCB and JGBJJ come from its JJ column, JGBBJ from
                    // its BJ column, both unit columns from its JLDW, and JGFBZ becomes 'Y'. Many
                    // later steps filter on JGFBZ <> 'Y' and leave these rows as set here.
                    SQL.Clear();
                    SQL.Add("merge into V_XSBJJSJGB tar ");
                    SQL.Add("using ");
                    SQL.Add("( ");
                    // With sBJU018 'Y', rows whose JLDW is M, 米, Km or 千米 read the *M price
                    // columns and report their unit as 'M'. Other rows read the plain columns and
                    // keep their own unit. For example, a row in 千米 yields XLXSJGBMX_HSJJM with
                    // unit 'M'. Most of the later price-list merges repeat this pattern.
                    if (sBJU018.Equals("Y"))
                    {
                        SQL.Add(" select XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,");
                        SQL.Add(" case when XLXSJGBMX_JLDW in ('M','米','Km','千米') then XLXSJGBMX_HSJJM else XLXSJGBMX_HSJJ end as XLXSJGBMX_HSJJ,");
                        SQL.Add(" case when XLXSJGBMX_JLDW in ('M','米','Km','千米') then XLXSJGBMX_WSJJM else XLXSJGBMX_WSJJ end as XLXSJGBMX_WSJJ,");
                        SQL.Add(" case when XLXSJGBMX_JLDW in ('M','米','Km','千米') then XLXSJGBMX_HSBJM else XLXSJGBMX_HSBJ end as XLXSJGBMX_HSBJ,");
                        SQL.Add(" case when XLXSJGBMX_JLDW in ('M','米','Km','千米') then XLXSJGBMX_WSBJM else XLXSJGBMX_WSBJ end as XLXSJGBMX_WSBJ,");
                        SQL.Add(" case when XLXSJGBMX_JLDW in ('M','米','Km','千米') then 'M' else XLXSJGBMX_JLDW end as XLXSJGBMX_JLDW ");
                    }
                    else
                    {
                        SQL.Add(" select XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID,");
                        SQL.Add("        XLXSJGBMX_HSJJ,XLXSJGBMX_WSJJ,XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_JLDW");
                    }
                    SQL.Add("   from XLXSJGBMX");
                    SQL.Add("  where XLXSJGBMX_JGBID=:pJGFID");
                    SQL.Add(") sor ");
                    SQL.Add("on (V_XSBJJSJGB_ID=:pID ");
                    SQL.Add("    and V_XSBJJSJGB_BJDID=:pBJDID");
                    SQL.Add("    and V_XSBJJSJGB_XLXHID=XLXSJGBMX_XLXHID");
                    SQL.Add("    and V_XSBJJSJGB_XLGGID=XLXSJGBMX_XLGGID");
                    SQL.Add("    and V_XSBJJSJGB_XLBZID=XLXSJGBMX_XLBZID");
                    SQL.Add("    and V_XSBJJSJGB_DYDJID=XLXSJGBMX_DYDJID");
                    SQL.Add("   ) ");
                    // bHSBZ selects the HS columns when true and the WS columns when false. The
                    // price-list and XLXSCLQD reads below follow the same switch.
                    if (bHSBZ)
                    {
                        SQL.Add("when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSJGBMX_HSJJ,V_XSBJJSJGB_CLQDJLDW=XLXSJGBMX_JLDW, ");
                        SQL.Add("                             V_XSBJJSJGB_CLCB=XLXSJGBMX_HSJJ,V_XSBJJSJGB_JGBJJ=XLXSJGBMX_HSJJ,V_XSBJJSJGB_JGBBJ=XLXSJGBMX_HSBJ,V_XSBJJSJGB_JGBJLDW=XLXSJGBMX_JLDW,");
                        SQL.Add("                             V_XSBJJSJGB_JGFBZ='Y' ");
                    }
                    else
                    {
                        SQL.Add("when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSJGBMX_WSJJ,V_XSBJJSJGB_CLQDJLDW=XLXSJGBMX_JLDW, ");
                        SQL.Add("                             V_XSBJJSJGB_CLCB=XLXSJGBMX_WSJJ,V_XSBJJSJGB_JGBJJ=XLXSJGBMX_WSJJ,V_XSBJJSJGB_JGBBJ=XLXSJGBMX_WSBJ,V_XSBJJSJGB_JGBJLDW=XLXSJGBMX_JLDW,");
                        SQL.Add("                             V_XSBJJSJGB_JGFBZ='Y'");//标记为计价材料
                    }
                    SQL.ParamByName("pJGFID").Value = sJGBJJSFX;
                    SQL.ParamByName("pID").Value = Id;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);
                    // bFind becomes true as soon as a JGF list exists, even if no staged row
                    // matched it. Later branches may set it again.
                    bFind = true;
                }
                #endregion
                #endregion

                #region 7、将非价格表产品标记出来
                // Staged rows whose four ids appear in XLWGCP get WGCPBZ 'Y'. The pricing merges
                // filter on WGCPBZ <> 'Y', and the write-back copies the flag to XLXSBJDMX_WGCPBZ.
                SQL.Clear();
                SQL.Add(@"update V_XSBJJSJGB
                            SET V_XSBJJSJGB_WGCPBZ='Y'
                            WHERE V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID
                            AND EXISTS(SELECT 1 FROM XLWGCP WHERE V_XSBJJSJGB_XLXHID=XLWGCP_XLXHID AND V_XSBJJSJGB_XLGGID=XLWGCP_XLGGID 
                            AND V_XSBJJSJGB_XLBZID=XLWGCP_XLBZID AND V_XSBJJSJGB_DYDJID=XLWGCP_DYDJID)
                        ");
                SQL.ParamByName("pID").Value = Id;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);
                #endregion
                #region 3、计算成本价、报价、标价
                // Every sMXBH except 'JGE' takes this branch and prices rows from price lists.
                // 'JGE' goes to the costing-based branch at the end of this section.
                if (!sMXBH.Equals("JGE"))
                {
                    // If category sBJFLID has any XLXSBJFLBJRHQCL row, prices come from the
                    // per-row helper GetFromJGB_BJRHQ; otherwise the set-based sTJYS variants run.
                    // sBJFLID is embedded in the text with single quotes doubled and null treated
                    // as empty.
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJFLBJRHQCL_BJCLID from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID='{0}'", (sBJFLID ?? "").Replace("'", "''"))))
                    {
                        #region 报价分类设置了取价材料，逐行从价格表取价
                        // Lists the staged rows still open for pricing (neither WGCPBZ nor JGFBZ)
                        // in XH order. Each row carries the JLDW of its matching sJGBID row, or
                        // null when that list has no row for the product.
                        SQL.Clear();
                        SQL.Add("select V_XSBJJSJGB_BJDXH,V_XSBJJSJGB_XLXHID,V_XSBJJSJGB_XLGGID,V_XSBJJSJGB_XLBZID,V_XSBJJSJGB_DYDJID,XLXSJGBMX_JLDW");
                        SQL.Add("  from V_XSBJJSJGB");
                        SQL.Add("  left join XLXSJGBMX on XLXSJGBMX_JGBID=:pJGBID and XLXSJGBMX_XLXHID=V_XSBJJSJGB_XLXHID and XLXSJGBMX_XLGGID=V_XSBJJSJGB_XLGGID and XLXSJGBMX_XLBZID=V_XSBJJSJGB_XLBZID and XLXSJGBMX_DYDJID=V_XSBJJSJGB_DYDJID");
                        SQL.Add(" where V_XSBJJSJGB_ID=:pID");
                        SQL.Add("   and V_XSBJJSJGB_BJDID=:pBJDID");
                        SQL.Add("   and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                        SQL.Add(" order by V_XSBJJSJGB_BJDXH");
                        SQL.ParamByName("pJGBID").Value = sJGBID;
                        SQL.ParamByName("pID").Value = Id;
                        SQL.ParamByName("pBJDID").Value = sBJDID;
                        DataSet dsBJRHQList = dberp.OpenDataSet(SQL);
                        // Each row costs one GetFromJGB_BJRHQ call plus one UPDATE, so the time
                        // taken grows with the number of staged rows rather than being a single
                        // set-based statement.
                        for (int i = 0; i < dsBJRHQList.Tables[0].Rows.Count; i++)
                        {
                            string sBJDXH = dsBJRHQList.Tables[0].Rows[i]["V_XSBJJSJGB_BJDXH"].ToString().Trim();
                            string sXLXHID = dsBJRHQList.Tables[0].Rows[i]["V_XSBJJSJGB_XLXHID"].ToString().Trim();
                            string sXLGGID = dsBJRHQList.Tables[0].Rows[i]["V_XSBJJSJGB_XLGGID"].ToString().Trim();
                            string sXLBZID = dsBJRHQList.Tables[0].Rows[i]["V_XSBJJSJGB_XLBZID"].ToString().Trim();
                            string sDYDJID = dsBJRHQList.Tables[0].Rows[i]["V_XSBJJSJGB_DYDJID"].ToString().Trim();
                            // A null JLDW from the left join becomes an empty string through
                            // DBNull.ToString, which triggers the fallback just below.
                            string sJGBJLDW = dsBJRHQList.Tables[0].Rows[i]["XLXSJGBMX_JLDW"].ToString().Trim();
                            // A product missing from sJGBID, or listed there without a unit, falls
                            // back to sBJU003 as its unit.
                            if (sJGBJLDW.Trim().Equals("")) sJGBJLDW = sBJU003;
                            XLBJDUtils.GetsJSDW(sJGBJLDW, sBJU003);
                            string sJGBBJ = "";
                            string sJGBJJ = "";
                            string sCLCB = "";
                            string sBJDHQCLCB = "";
                            bool bCLCBFS = false;//材料成本取负值
                            // With sBJU018 'Y' and the upper-cased unit in CastUnitList, the digit
                            // count passed is CalcDecimalDigits rather than sBJU002.
                            // GetFromJGB_BJRHQ returns its results through the ref strings and the
                            // bCLCBFS flag.
                            if (sBJU018.Equals("Y") && XLBJDUtils.CastUnitList.Contains(sJGBJLDW.ToUpper()))
                            {
                                XLBJDUtils.GetFromJGB_BJRHQ(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS, sBJRQ, bHSBZ, XLBJDUtils.CalcDecimalDigits.ToString(), sBJFLID, sJGBJLDW, sBJU003, ref sJGBBJ, ref sJGBJJ, ref sCLCB, ref bCLCBFS);
                            }
                            else
                            {
                                XLBJDUtils.GetFromJGB_BJRHQ(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS, sBJRQ, bHSBZ, sBJU002, sBJFLID, sJGBJLDW, sBJU003, ref sJGBBJ, ref sJGBJJ, ref sCLCB, ref bCLCBFS);
                            }
                            // With sBJDHQLY '1', the row's BJDHQCLCB is the returned sCLCB, with
                            // its sign flipped when bCLCBFS is set: '12.5' becomes '-12.5'. Any
                            // other sBJDHQLY stores '0.0'.
                            if (sBJDHQLY.Trim().Equals("1"))
                            {
                                if (bCLCBFS)
                                    sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCB) * -1d);
                                else
                                    sBJDHQCLCB = sCLCB;
                            }
                            else
                                sBJDHQCLCB = "0.0";
                            // Writes the helper's results to the one staged row with this XH.
                            // CLQDJLDW follows the row's price unit when sBJDHQLY is '1' and is
                            // blanked otherwise; in that case BJDHQCLCB is 0.0 anyway.
                            SQL.Clear();
                            SQL.Add("update V_XSBJJSJGB set V_XSBJJSJGB_CLCB=:pCLCB,V_XSBJJSJGB_JGBJJ=:pJGBJJ,V_XSBJJSJGB_JGBBJ=:pJGBBJ,");
                            SQL.Add("                       V_XSBJJSJGB_JGBJLDW=:pJGBJLDW,");
                            if (sBJDHQLY.Equals("1"))
                                SQL.Add("        V_XSBJJSJGB_BJDHQCLCB=:pBJDHQCLCB,V_XSBJJSJGB_CLQDJLDW=:pJGBJLDW");
                            else
                                SQL.Add("        V_XSBJJSJGB_BJDHQCLCB=:pBJDHQCLCB,V_XSBJJSJGB_CLQDJLDW=' '");
                            SQL.Add(" where V_XSBJJSJGB_ID=:pID");
                            SQL.Add("   and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("   and V_XSBJJSJGB_BJDXH=:pBJDXH");
                            SQL.ParamByName("pCLCB").Value = sCLCB;
                            SQL.ParamByName("pJGBJJ").Value = sJGBJJ;
                            SQL.ParamByName("pJGBBJ").Value = sJGBBJ;
                            SQL.ParamByName("pJGBJLDW").Value = sJGBJLDW;
                            SQL.ParamByName("pBJDHQCLCB").Value = sBJDHQCLCB;
                            SQL.ParamByName("pID").Value = Id;
                            SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pBJDXH").Value = sBJDXH;
                            dberp.ExecSQL(SQL);
                            // bFind is set only for sBJDHQLY '1', because only then does CLQDJLDW
                            // already equal the price unit, so the unit step has nothing to
                            // convert.
                            if (sBJDHQLY.Equals("1")) bFind = true;
                        }
                        #endregion
                    }
                    else
                    {
                        #region 11、按配置用价格表计算单价、报价、标价
                        // sTJYS '0' and '1' share three merges. The first chooses which list row
                        // each staged row prices from. The second sets CLCB, and BJDHQCLCB when
                        // sBJDHQLY allows, from that chosen row. The third sets JGBJJ, JGBBJ and
                        // JGBJLDW from the product's own row. A value of sTJYS outside '0' to '3'
                        // runs none of the set-based pricing.
                        if (sTJYS.Equals("0") || sTJYS.Equals("1"))
                        {
                            // sJGA, read from GetCPLJGS, selects how the second merge treats CLCB.
                            // Its values '1', '2' and '3' each get their own update clause.
                            string sJGA = XLBJDUtils.GetCPLJGS();
                            SQL.Clear();
                            SQL.Add("merge into V_XSBJJSJGB tar ");
                            SQL.Add("using ");
                            SQL.Add("(");
                            // SYJGBXH is the row's SYXH, or its own XH when SYXH is 0. A row with
                            // XH 7 and SYXH 0 points to row 7; with SYXH 3 it points to row 3, and
                            // the second merge then takes CLCB from row 3. Zero YSJDZ and
                            // CLCBYSJDZ become 1.0, so later multiplications by them leave values
                            // unchanged instead of zeroing them. Each staged row found here gets
                            // JGBMXCPBZ 'Y'.
                            SQL.Add(" select XLXSJGBMX_JGBID as SYJGBID,case when XLXSJGBMX_SYXH=0 then XLXSJGBMX_XH else XLXSJGBMX_SYXH end as SYJGBXH,case when XLXSJGBMX_YSJDZ=0 then 1.0 else XLXSJGBMX_YSJDZ end as YSJDZ,case when XLXSJGBMX_CLCBYSJDZ=0 then 1.0 else XLXSJGBMX_CLCBYSJDZ end as CLCBYSJDZ,");
                            SQL.Add("        XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID,XLXSJGBMX_XLBZID as XLBZID,XLXSJGBMX_DYDJID as DYDJID");
                            SQL.Add("   from XLXSJGBMX");
                            SQL.Add("   where 1=1");
                            // sBJLY 'C' searches the cost lists in sJGCIDS, and otherwise only
                            // list sJGBID is searched. A product found in several cost lists takes
                            // the row of the lowest list id (then the lowest XH), as GetFromJGB does.
                            if (sBJLY.Equals("C"))
                                SQL.Add("     and " + CostListRowsOnePerProduct(sJGCIDS));
                            else
                            {
                                SQL.Add("     and XLXSJGBMX_JGBID=:pJGBID");
                                // pJGBID is bound only in this branch because the text references
                                // it only here.
                                SQL.ParamByName("pJGBID").Value = sJGBID;
                            }
                            // Only price rows for products staged in this run feed the merge. When
                            // sBJLY is 'C', several lists may be searched, and a product present in
                            // two of them still gives one staged row one source row.
                            SQL.Add("    and exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("                and V_XSBJJSJGB_XLXHID=XLXSJGBMX_XLXHID and V_XSBJJSJGB_XLGGID=XLXSJGBMX_XLGGID");
                            SQL.Add("                and V_XSBJJSJGB_XLBZID=XLXSJGBMX_XLBZID and V_XSBJJSJGB_DYDJID=XLXSJGBMX_DYDJID)");
                            SQL.Add(") sor ");
                            SQL.Add("on (V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("    and V_XSBJJSJGB_XLXHID=XLXHID and V_XSBJJSJGB_XLGGID=XLGGID");
                            SQL.Add("    and V_XSBJJSJGB_XLBZID=XLBZID and V_XSBJJSJGB_DYDJID=DYDJID");
                            SQL.Add(") ");
                            SQL.Add("when matched then update set V_XSBJJSJGB_SYJGBID=SYJGBID,V_XSBJJSJGB_SYJGBXH=SYJGBXH,V_XSBJJSJGB_JGBYSJDZ=YSJDZ,V_XSBJJSJGB_JGBMXCPBZ = 'Y',V_XSBJJSJGB_CLCBYSJDZ=CLCBYSJDZ ");
                            SQL.ParamByName("pID").Value = Id;
                            SQL.ParamByName("pBJDID").Value = sBJDID;
                            dberp.ExecSQL(SQL);

                            // CLCB comes from the JJ column only when the chosen row's own SYXH is
                            // 0, and is 0.0 otherwise, so a row that itself points elsewhere
                            // contributes no cost. Staged rows are matched on the SYJGBID and
                            // SYJGBXH chosen by the first merge, not on the product ids.
                            SQL.Clear();
                            SQL.Add("merge into V_XSBJJSJGB");
                            SQL.Add(" using");
                            SQL.Add(" (");
                            SQL.Add("  select XLXSJGBMX_JGBID as SYJGBID,XLXSJGBMX_XH as JGBXH,XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID,XLXSJGBMX_XLBZID as XLBZID,XLXSJGBMX_DYDJID as DYDJID,");
                            if (sBJU018.Equals("Y"))
                            {
                                SQL.Add(" case when XLXSJGBMX_JLDW in ('M','米','Km','千米') then 'M' else XLXSJGBMX_JLDW end as JLDW, ");
                                if (bHSBZ)
                                {
                                    SQL.Add("  case when XLXSJGBMX_SYXH=0.0 then (case when XLXSJGBMX_JLDW in ('M','米','Km','千米') then XLXSJGBMX_HSJJM else XLXSJGBMX_HSJJ end) else 0.0 end as CLCB,");
                                    SQL.Add("  case when XLXSJGBMX_JLDW in ('M','米','Km','千米') then XLXSJGBMX_HSJJM else XLXSJGBMX_HSJJ end as JGBJJ,");
                                    SQL.Add("  case when XLXSJGBMX_JLDW in ('M','米','Km','千米') then XLXSJGBMX_HSBJM else XLXSJGBMX_HSBJ end as JGBBJ");
                                }
                                else
                                {
                                    SQL.Add("  case when XLXSJGBMX_SYXH=0.0 then (case when XLXSJGBMX_JLDW in ('M','米','Km','千米') then XLXSJGBMX_WSJJM else XLXSJGBMX_WSJJ end) else 0.0 end as CLCB,");
                                    SQL.Add("  case when XLXSJGBMX_JLDW in ('M','米','Km','千米') then XLXSJGBMX_WSJJM else XLXSJGBMX_WSJJ end as JGBJJ,");
                                    SQL.Add("  case when XLXSJGBMX_JLDW in ('M','米','Km','千米') then XLXSJGBMX_WSBJM else XLXSJGBMX_WSBJ end as JGBBJ");
                                }
                            }
                            else
                            {
                                SQL.Add(" XLXSJGBMX_JLDW as JLDW, ");
                                if (bHSBZ)
                                    SQL.Add("  case when XLXSJGBMX_SYXH=0.0 then XLXSJGBMX_HSJJ else 0.0 end as CLCB,XLXSJGBMX_HSJJ as JGBJJ,XLXSJGBMX_HSBJ as JGBBJ");
                                else
                                    SQL.Add("  case when XLXSJGBMX_SYXH=0.0 then XLXSJGBMX_WSJJ else 0.0 end as CLCB,XLXSJGBMX_WSJJ as JGBJJ,XLXSJGBMX_WSBJ as JGBBJ");
                            }
                            SQL.Add("    from XLXSJGBMX");
                            SQL.Add("   where 1=1");
                            // For sBJLY 'C', this source reads every row of the sJGCIDS lists. The
                            // ON clause narrows it to the list and row that each staged row chose
                            // in the first merge.
                            if (sBJLY.Equals("C"))//成本价表
                                SQL.Add("     and " + CMISproDataBase.GetWhereEqual("XLXSJGBMX_JGBID", sJGCIDS));
                            else
                            {
                                SQL.Add("     and XLXSJGBMX_JGBID=:pJGBID");
                                SQL.ParamByName("pJGBID").Value = sJGBID;
                            }
                            SQL.Add("  ) JGB on (V_XSBJJSJGB_ID=:pID ");
                            SQL.Add("            and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("            and V_XSBJJSJGB_SYJGBID=SYJGBID");
                            SQL.Add("            and V_XSBJJSJGB_SYJGBXH=JGBXH");
                            SQL.Add("            and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                            SQL.Add("            )");

                            SQL.Add(" when matched then");
                            // sJGA '1' stores CLCB as read. '2' multiplies it by the row's
                            // JGBYSJDZ, which is 1.0 when the list held 0. '3' stores CLCB but
                            // zeroes BJDHQCLCB and blanks CLQDJLDW. Under '1' and '2', BJDHQCLCB
                            // mirrors CLCB with the list's unit only when sBJDHQLY is '1'. Example
                            // for '2': CLCB 80 with JGBYSJDZ 1.25 gives 100.
                            if (sJGA == "1")
                            {
                                SQL.Add(" update set V_XSBJJSJGB_CLCB=CLCB,");
                                if (sBJDHQLY.Equals("1"))
                                    SQL.Add("        V_XSBJJSJGB_BJDHQCLCB=CLCB,V_XSBJJSJGB_CLQDJLDW=JLDW");
                                else
                                    SQL.Add("        V_XSBJJSJGB_BJDHQCLCB=0.0,V_XSBJJSJGB_CLQDJLDW=' '");
                            }
                            else if (sJGA == "2")
                            {
                                SQL.Add(" update set V_XSBJJSJGB_CLCB=CLCB*V_XSBJJSJGB_JGBYSJDZ,");
                                if (sBJDHQLY.Equals("1"))
                                    SQL.Add("        V_XSBJJSJGB_BJDHQCLCB=CLCB*V_XSBJJSJGB_JGBYSJDZ,V_XSBJJSJGB_CLQDJLDW=JLDW");
                                else
                                    SQL.Add("        V_XSBJJSJGB_BJDHQCLCB=0.0,V_XSBJJSJGB_CLQDJLDW=' '");
                            }
                            else if (sJGA == "3")
                            {
                                SQL.Add(" update set V_XSBJJSJGB_CLCB=CLCB,");
                                SQL.Add("        V_XSBJJSJGB_BJDHQCLCB=0.0,V_XSBJJSJGB_CLQDJLDW=' ' ");
                            }
                            SQL.ParamByName("pID").Value = Id;
                            SQL.ParamByName("pBJDID").Value = sBJDID;
                            dberp.ExecSQL(SQL);

                            // The third merge matches on the four product ids. JGBJJ, JGBBJ and
                            // JGBJLDW therefore come from the product's own list row, even when
                            // its CLCB came from another row through SYXH. For sBJLY 'C', the same
                            // one-row-per-product filter as in the first merge applies.
                            SQL.Clear();
                            SQL.Add("merge into V_XSBJJSJGB");
                            SQL.Add(" using");
                            SQL.Add(" (");
                            SQL.Add("  select XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID,XLXSJGBMX_XLBZID as XLBZID,XLXSJGBMX_DYDJID as DYDJID,");
                            if (sBJU018.Equals("Y"))
                            {
                                SQL.Add(" case when XLXSJGBMX_JLDW in ('M','米','Km','千米') then 'M' else XLXSJGBMX_JLDW end as JLDW, ");
                                if (bHSBZ)
                                {
                                    SQL.Add("  case when XLXSJGBMX_JLDW in ('M','米','Km','千米') then XLXSJGBMX_HSJJM else XLXSJGBMX_HSJJ end as JGBJJ,");
                                    SQL.Add("  case when XLXSJGBMX_JLDW in ('M','米','Km','千米') then XLXSJGBMX_HSBJM else XLXSJGBMX_HSBJ end as JGBBJ");
                                }
                                else
                                {
                                    SQL.Add("  case when XLXSJGBMX_JLDW in ('M','米','Km','千米') then XLXSJGBMX_WSJJM else XLXSJGBMX_WSJJ end as JGBJJ,");
                                    SQL.Add("  case when XLXSJGBMX_JLDW in ('M','米','Km','千米') then XLXSJGBMX_WSBJM else XLXSJGBMX_WSBJ end as JGBBJ");
                                }
                            }
                            else
                            {
                                SQL.Add(" XLXSJGBMX_JLDW as JLDW, ");
                                if (bHSBZ)
                                    SQL.Add("  XLXSJGBMX_HSJJ as JGBJJ,XLXSJGBMX_HSBJ as JGBBJ");
                                else
                                    SQL.Add("  XLXSJGBMX_WSJJ as JGBJJ,XLXSJGBMX_WSBJ as JGBBJ");
                            }
                            SQL.Add("    from XLXSJGBMX");
                            SQL.Add("   where 1=1");
                            if (sBJLY.Equals("C"))//成本价表
                                SQL.Add("     and " + CostListRowsOnePerProduct(sJGCIDS));
                            else
                            {
                                SQL.Add("     and XLXSJGBMX_JGBID=:pJGBID");
                                SQL.ParamByName("pJGBID").Value = sJGBID;
                            }
                            SQL.Add("  ) JGB on (V_XSBJJSJGB_ID=:pID ");
                            SQL.Add("            and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("            and V_XSBJJSJGB_XLXHID=XLXHID");
                            SQL.Add("            and V_XSBJJSJGB_XLGGID=XLGGID");
                            SQL.Add("            and V_XSBJJSJGB_XLBZID=XLBZID");
                            SQL.Add("            and V_XSBJJSJGB_DYDJID=DYDJID");
                            SQL.Add("            and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y'");
                            SQL.Add("            )");
                            SQL.Add(" when matched then");
                            SQL.Add(" update set V_XSBJJSJGB_JGBJJ=JGBJJ,V_XSBJJSJGB_JGBBJ=JGBBJ,");
                            SQL.Add("            V_XSBJJSJGB_JGBJLDW=JLDW ");
                            SQL.ParamByName("pID").Value = Id;
                            SQL.ParamByName("pBJDID").Value = sBJDID;
                            dberp.ExecSQL(SQL);
                            // Set only for sBJDHQLY '1', because only then does CLQDJLDW hold the
                            // list's unit and need no conversion.
                            if (sBJDHQLY.Equals("1")) bFind = true;
                        }
                        else if (sTJYS.Equals("2"))
                        {
                            // sTJYS '2' prices in a single merge. jgb1, the product's row in
                            // sJGBID, gives JGBJJ, JGBBJ and the unit. jgb2, the same product in
                            // the lists named by sJGBIDS, gives CLCB, which is 0.0 when no such
                            // row exists. BJDHQCLCB follows CLCB only for sBJDHQLY '1'.
                            SQL.Clear();
                            SQL.Add("merge into V_XSBJJSJGB");
                            SQL.Add(" using");
                            SQL.Add(" (");
                            SQL.Add("  select jgb1.XLXSJGBMX_XLXHID as XLXHID,jgb1.XLXSJGBMX_XLGGID as XLGGID,jgb1.XLXSJGBMX_XLBZID as XLBZID,jgb1.XLXSJGBMX_DYDJID as DYDJID,");
                            if (sBJU018.Equals("Y"))
                            {
                                SQL.Add(" case when jgb1.XLXSJGBMX_JLDW in ('M','米','Km','千米') then 'M' else jgb1.XLXSJGBMX_JLDW end as JLDW, ");
                                if (bHSBZ)
                                {
                                    SQL.Add("  case when jgb2.XLXSJGBMX_JLDW in ('M','米','Km','千米') then isnull(jgb2.XLXSJGBMX_HSJJM,0.0) else isnull(jgb2.XLXSJGBMX_HSJJ,0.0) end  as CLCB,");
                                    SQL.Add("  case when jgb1.XLXSJGBMX_JLDW in ('M','米','Km','千米') then jgb1.XLXSJGBMX_HSJJM else jgb1.XLXSJGBMX_HSJJ end as JGBJJ,");
                                    SQL.Add("  case when jgb1.XLXSJGBMX_JLDW in ('M','米','Km','千米') then jgb1.XLXSJGBMX_HSBJM else jgb1.XLXSJGBMX_HSBJ end as JGBBJ");
                                }
                                else
                                {
                                    SQL.Add("  case when jgb2.XLXSJGBMX_JLDW in ('M','米','Km','千米') then isnull(jgb2.XLXSJGBMX_WSJJM,0.0) else isnull(jgb2.XLXSJGBMX_WSJJ,0.0) end  as CLCB,");
                                    SQL.Add("  case when jgb1.XLXSJGBMX_JLDW in ('M','米','Km','千米') then jgb1.XLXSJGBMX_WSJJM else jgb1.XLXSJGBMX_WSJJ end as JGBJJ,");
                                    SQL.Add("  case when jgb1.XLXSJGBMX_JLDW in ('M','米','Km','千米') then jgb1.XLXSJGBMX_WSBJM else jgb1.XLXSJGBMX_WSBJ end as JGBBJ");
                                }
                            }
                            else
                            {
                                SQL.Add(" jgb1.XLXSJGBMX_JLDW as JLDW,");
                                if (bHSBZ)
                                    SQL.Add("         isnull(jgb2.XLXSJGBMX_HSJJ,0.0) as CLCB,jgb1.XLXSJGBMX_HSJJ as JGBJJ,jgb1.XLXSJGBMX_HSBJ as JGBBJ");
                                else
                                    SQL.Add("         isnull(jgb2.XLXSJGBMX_WSJJ,0.0) as CLCB,jgb1.XLXSJGBMX_WSJJ as JGBJJ,jgb1.XLXSJGBMX_WSBJ as JGBBJ");
                            }
                            SQL.Add("    from XLXSJGBMX jgb1");
                            // The condition on jgb2's JGBID is produced by GetWhereEqual from
                            // sJGBIDS, in the same way the XH list condition is built earlier.
                            SQL.Add("    left join XLXSJGBMX jgb2 on " + CMISproDataBase.GetWhereEqual("jgb2.XLXSJGBMX_JGBID", sJGBIDS));
                            SQL.Add("                         and jgb2.XLXSJGBMX_XLXHID=jgb1.XLXSJGBMX_XLXHID and jgb2.XLXSJGBMX_XLGGID=jgb1.XLXSJGBMX_XLGGID ");
                            SQL.Add("                         and jgb2.XLXSJGBMX_XLBZID=jgb1.XLXSJGBMX_XLBZID and jgb2.XLXSJGBMX_DYDJID=jgb1.XLXSJGBMX_DYDJID ");
                            SQL.Add("   where jgb1.XLXSJGBMX_JGBID=:pJGBID");
                            SQL.Add("  ) JGB on (V_XSBJJSJGB_ID=:pID ");
                            SQL.Add("            and V_XSBJJSJGB_BJDID=:pBJDID ");
                            SQL.Add("            and V_XSBJJSJGB_XLXHID=XLXHID");
                            SQL.Add("            and V_XSBJJSJGB_XLGGID=XLGGID");
                            SQL.Add("            and V_XSBJJSJGB_XLBZID=XLBZID");
                            SQL.Add("            and V_XSBJJSJGB_DYDJID=DYDJID");
                            SQL.Add("            and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                            SQL.Add("            )");
                            SQL.Add(" when matched then");
                            SQL.Add(" update set V_XSBJJSJGB_CLCB=CLCB,V_XSBJJSJGB_JGBJJ=JGBJJ,V_XSBJJSJGB_JGBBJ=JGBBJ,");
                            SQL.Add("            V_XSBJJSJGB_JGBJLDW=JLDW,");
                            if (sBJDHQLY.Equals("1"))
                                SQL.Add("        V_XSBJJSJGB_BJDHQCLCB=CLCB,V_XSBJJSJGB_CLQDJLDW=JLDW");
                            else
                                SQL.Add("        V_XSBJJSJGB_BJDHQCLCB=0.0,V_XSBJJSJGB_CLQDJLDW=' '");
                            SQL.ParamByName("pID").Value = Id;
                            SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pJGBID").Value = sJGBID;
                            dberp.ExecSQL(SQL);
                            if (sBJDHQLY.Equals("1")) bFind = true;
                        }
                        else if (sTJYS.Equals("3"))
                        {
                            // sTJYS '3' begins by pointing each staged row at a row of sJGBIDS.
                            // SYJGBID becomes sJGBIDS, while SYJGBXH, YSJDZ and CLCBYSJDZ are read
                            // from the product's row in sJGBID with the same zero defaults as
                            // above. CLCB starts as that row's JJ price. The later XLXSJGBCLQD
                            // sums and price additions join on these SYJGBID and SYJGBXH values.
                            SQL.Clear();
                            SQL.Add("merge into V_XSBJJSJGB tar ");
                            SQL.Add("using ");
                            SQL.Add("(");
                            SQL.Add(" select case when XLXSJGBMX_SYXH=0 then XLXSJGBMX_XH else XLXSJGBMX_SYXH end as SYJGBXH,case when XLXSJGBMX_YSJDZ=0 then 1.0 else XLXSJGBMX_YSJDZ end as YSJDZ,case when XLXSJGBMX_CLCBYSJDZ=0 then 1.0 else XLXSJGBMX_CLCBYSJDZ end as CLCBYSJDZ,");
                            if (bHSBZ)
                                SQL.Add(" XLXSJGBMX_HSJJ as JGBJJ,");
                            else
                                SQL.Add(" XLXSJGBMX_WSJJ as JGBJJ,");
                            SQL.Add("        XLXSJGBMX_XLXHID as XLXHID,XLXSJGBMX_XLGGID as XLGGID,XLXSJGBMX_XLBZID as XLBZID,XLXSJGBMX_DYDJID as DYDJID");
                            SQL.Add("   from XLXSJGBMX");
                            SQL.Add("  where XLXSJGBMX_JGBID=:pJGBID3");
                            SQL.Add("    and exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("                and V_XSBJJSJGB_XLXHID=XLXSJGBMX_XLXHID and V_XSBJJSJGB_XLGGID=XLXSJGBMX_XLGGID");
                            SQL.Add("                and V_XSBJJSJGB_XLBZID=XLXSJGBMX_XLBZID and V_XSBJJSJGB_DYDJID=XLXSJGBMX_DYDJID)");
                            SQL.Add(") sor ");
                            SQL.Add("on (V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("    and V_XSBJJSJGB_XLXHID=XLXHID and V_XSBJJSJGB_XLGGID=XLGGID");
                            SQL.Add("    and V_XSBJJSJGB_XLBZID=XLBZID and V_XSBJJSJGB_DYDJID=DYDJID");
                            SQL.Add(") ");
                            SQL.Add("when matched then update set V_XSBJJSJGB_SYJGBID=:pJGBID1,V_XSBJJSJGB_SYJGBXH=SYJGBXH,V_XSBJJSJGB_JGBYSJDZ=YSJDZ,");
                            SQL.Add(" V_XSBJJSJGB_CLCB=JGBJJ,V_XSBJJSJGB_CLCBYSJDZ=CLCBYSJDZ");
                            SQL.ParamByName("pID").Value = Id;
                            SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pJGBID3").Value = sJGBID;
                            SQL.ParamByName("pJGBID1").Value = sJGBIDS;
                            dberp.ExecSQL(SQL);

                            SQL.Clear();
                            // Works out the QD ids each staged row uses to look up XLXSCLQD. They
                            // are the ids of the chosen row in SYJGBID at SYJGBXH, or the row's
                            // own four ids when that row is missing, its XH is 0, or the staged
                            // row has its own XLXSCLQD entry (flag 'Y'). Rows with WGCPBZ or JGFBZ
                            // 'Y' get no QD ids.
                            SQL.Add(" merge into V_XSBJJSJGB tar \r\n                                        using (\r\n\t                                            select V_XSBJJSJGB_ID as ID,V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH\r\n\t                                            ,case when (XLXSJGBMX_JGBID is null or XLXSJGBMX_XH =0  or V_XSBJJSJGB_XLXSCLQD='Y' ) then V_XSBJJSJGB_XLXHID else XLXSJGBMX_XLXHID end as QDXLXHID  \r\n\t                                            ,case when (XLXSJGBMX_JGBID is null or XLXSJGBMX_XH =0  or V_XSBJJSJGB_XLXSCLQD='Y' ) then V_XSBJJSJGB_XLGGID else XLXSJGBMX_XLGGID end as QDXLGGID  \r\n\t                                            ,case when (XLXSJGBMX_JGBID is null or XLXSJGBMX_XH =0  or V_XSBJJSJGB_XLXSCLQD='Y' ) then V_XSBJJSJGB_XLBZID else XLXSJGBMX_XLBZID end as QDXLBZID  \r\n\t                                            ,case when (XLXSJGBMX_JGBID is null or XLXSJGBMX_XH =0  or V_XSBJJSJGB_XLXSCLQD='Y' ) then V_XSBJJSJGB_DYDJID else XLXSJGBMX_DYDJID end as QDDYDJID  \r\n\t                                            from V_XSBJJSJGB\r\n\t                                            left join XLXSJGBMX on V_XSBJJSJGB_SYJGBID=XLXSJGBMX_JGBID and V_XSBJJSJGB_SYJGBXH=XLXSJGBMX_XH\r\n\t                                            where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y'\r\n\r\n                                            ) sor\r\n                                            on(\r\n\t                                            tar.V_XSBJJSJGB_ID=:pID\r\n\t                                            and tar.V_XSBJJSJGB_BJDID=:pBJDID\r\n                                                and tar.V_XSBJJSJGB_WGCPBZ<>'Y'\r\n                                                and tar.V_XSBJJSJGB_JGFBZ<>'Y'\r\n\t                                            and tar.V_XSBJJSJGB_ID =sor.ID\r\n\t                                            and tar.V_XSBJJSJGB_BJDID=sor.BJDID\r\n\t                                            and tar.V_XSBJJSJGB_BJDXH=sor.BJDXH\r\n                                            )\r\n                                            when matched then update set tar.V_XSBJJSJGB_QDXLXHID =sor.QDXLXHID,\r\n\t\t\t\t\t\t\t                                             tar.V_XSBJJSJGB_QDXLGGID =sor.QDXLGGID,\r\n\t\t\t\t\t\t\t                                             tar.V_XSBJJSJGB_QDXLBZID =sor.QDXLBZID,\r\n\t\t\t\t\t\t\t                                             tar.V_XSBJJSJGB_QDDYDJID =sor.QDDYDJID    ");
                            SQL.ParamByName("pID").Value = Id;
                            SQL.ParamByName("pBJDID").Value = sBJDID;
                            dberp.ExecSQL(SQL);

                            SQL.Clear();
                            // Refreshes CLZL from the XLXSCLQD 'ZZZZ' entry of the QD ids, so a
                            // row without its own entry takes the chosen product's value. Rows
                            // whose QD ids have no entry keep the CLZL staged at insert.
                            SQL.Add(" merge into V_XSBJJSJGB tar \r\n                                        using  XLXSCLQD   sor\r\n                                            on(\r\n\t                                            tar.V_XSBJJSJGB_ID=:pID\r\n\t                                            and tar.V_XSBJJSJGB_BJDID=:pBJDID\r\n                                                and tar.V_XSBJJSJGB_QDXLXHID =sor.XLXSCLQD_XLXHID\r\n                                                and tar.V_XSBJJSJGB_QDXLGGID =sor.XLXSCLQD_XLGGID\r\n                                                and tar.V_XSBJJSJGB_QDXLBZID =sor.XLXSCLQD_XLBZID\r\n                                                and tar.V_XSBJJSJGB_QDDYDJID =sor.XLXSCLQD_DYDJID\r\n                                                and sor.XLXSCLQD_WPID='ZZZZ'\r\n                                            )\r\n                                            when matched then update set tar.V_XSBJJSJGB_CLZL =sor.XLXSCLQD_CLZL ");
                            SQL.ParamByName("pID").Value = Id;
                            SQL.ParamByName("pBJDID").Value = sBJDID;
                            dberp.ExecSQL(SQL);

                            #region 8、量替价格组合计算
                            // The loop makes one pass for each distinct JGCZBID, JGCZBBBID and
                            // JJFPSJ combination in the XLXSJGBCLQD of sJGBIDS that some staged
                            // row points to through SYJGBXH. When there are no such combinations,
                            // the loop does nothing.
                            SQL.Clear();
                            SQL.Add("select distinct XLXSJGBCLQD_JGCZBID,XLXSJGBCLQD_JGCZBBBID,XLXSJGBCLQD_JJFPSJ");
                            SQL.Add(" from XLXSJGBCLQD");
                            SQL.Add(" where XLXSJGBCLQD_JGBID=:pJGBID1");
                            SQL.Add("   and exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID");
                            SQL.Add("              and V_XSBJJSJGB_SYJGBID=:pJGBID1 and V_XSBJJSJGB_SYJGBXH=XLXSJGBCLQD_XH)");
                            SQL.Add(" order by XLXSJGBCLQD_JGCZBID,XLXSJGBCLQD_JGCZBBBID,XLXSJGBCLQD_JJFPSJ");
                            SQL.ParamByName("pID").Value = Id;
                            SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pJGBID1").Value = sJGBIDS;
                            DataSet dsJGCZBQDLTLJList = dberp.OpenDataSet(SQL);

                            for (int i = 0; i < dsJGCZBQDLTLJList.Tables[0].Rows.Count; i++)
                            {
                                string sQDLTJGCZBID = dsJGCZBQDLTLJList.Tables[0].Rows[i]["XLXSJGBCLQD_JGCZBID"].ToString().Trim();
                                string sQDLTJGCZBBBID = dsJGCZBQDLTLJList.Tables[0].Rows[i]["XLXSJGBCLQD_JGCZBBBID"].ToString().Trim();
                                string sQDLTJJFPSJ = dsJGCZBQDLTLJList.Tables[0].Rows[i]["XLXSJGBCLQD_JJFPSJ"].ToString().Trim();

                                #region 8-0、取该价格组合的价格列
                                // Reads the CLQDL labels of this combination in label order. Each
                                // label becomes one pair of columns in the sums built below.
                                string sJGCZBJGLQDL = "";
                                SQL.Clear();
                                SQL.Add("select XLXSJGBYLLM_CLQDL,isnull(XLXSBJCL_BJHQ,'1') as XLXSBJCL_BJHQ ");
                                SQL.Add(" from XLXSJGBYLLM");
                                SQL.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSJGBYLLM_BJCLID");
                                SQL.Add(" where XLXSJGBYLLM_JGBID=:pJGBID1");
                                SQL.Add("   and XLXSJGBYLLM_JJFPSJ=:pJJFPSJ");
                                SQL.Add("   and XLXSJGBYLLM_JGCZBID=:pJGCZBID");
                                SQL.Add("   and XLXSJGBYLLM_JGCZBBBID=:pJGCZBBBID");
                                SQL.Add(" order by XLXSJGBYLLM_CLQDL");
                                SQL.ParamByName("pJGBID1").Value = sJGBIDS;
                                SQL.ParamByName("pJJFPSJ").Value = sQDLTJJFPSJ;
                                SQL.ParamByName("pJGCZBID").Value = sQDLTJGCZBID;
                                SQL.ParamByName("pJGCZBBBID").Value = sQDLTJGCZBBBID;
                                DataSet dsJGCZBQDLTLJLQDLList = dberp.OpenDataSet(SQL);
                                #endregion
                                #region 8-1、计算量替价格差
                                // Builds one merge per combination that sets CLCBC on the staged
                                // rows pointing at its XLXSJGBCLQD rows. WSCLCBC and HSCLCBC are
                                // sums over the labels of ZL{n}*CLJG{n} and ZL{n}*HSJG{n}, where
                                // {n} is the label with 第 and 列 removed, so '第3列' gives ZL3 and
                                // CLJG3. Each term ends in '+' and a trailing 0.0 closes the sum,
                                // so an empty label list gives 0.0.
                                SQL.Clear();
                                SQL.Add("merge into V_XSBJJSJGB tar ");
                                SQL.Add("using ");
                                SQL.Add("(");
                                SQL.Add(" select XLXSJGBCLQD_XH as JGBXH,");
                                SQL.Add(" (");
                                // With sJSBLFS 'C1', each term is rounded up to nDotCLJD digits
                                // before summing. At 5 digits, a term of 1.234561 becomes
                                // CEILING(123456.1)/100000 = 1.23457. Every other method sums the
                                // terms unrounded and rounds only the total.
                                if (sJSBLFS.Equals("C1"))
                                {
                                    for (int j = 0; j < dsJGCZBQDLTLJLQDLList.Tables[0].Rows.Count; j++)
                                    {
                                        sJGCZBJGLQDL = dsJGCZBQDLTLJLQDLList.Tables[0].Rows[j]["XLXSJGBYLLM_CLQDL"].ToString().Trim();
                                        SQL.Add(string.Format("CEILING(RoundFix(XLXSJGBCLQD_ZL{0}*CLJG{0}*{1},8))/{1}+", sJGCZBJGLQDL.Replace("第", "").Replace("列", ""), Math.Pow(10d, nDotCLJD)));
                                    }
                                }
                                else
                                {
                                    for (int j = 0; j < dsJGCZBQDLTLJLQDLList.Tables[0].Rows.Count; j++)
                                    {
                                        sJGCZBJGLQDL = dsJGCZBQDLTLJLQDLList.Tables[0].Rows[j]["XLXSJGBYLLM_CLQDL"].ToString().Trim();
                                        SQL.Add(string.Format("XLXSJGBCLQD_ZL{0}*CLJG{0}+", sJGCZBJGLQDL.Replace("第", "").Replace("列", "")));
                                    }
                                }
                                SQL.Add("0.0) as WSCLCBC,");
                                SQL.Add(" (");
                                if (sJSBLFS.Equals("C1"))
                                {
                                    for (int j = 0; j < dsJGCZBQDLTLJLQDLList.Tables[0].Rows.Count; j++)
                                    {
                                        sJGCZBJGLQDL = dsJGCZBQDLTLJLQDLList.Tables[0].Rows[j]["XLXSJGBYLLM_CLQDL"].ToString().Trim();
                                        SQL.Add(string.Format("CEILING(RoundFix(XLXSJGBCLQD_ZL{0}*HSJG{0}*{1},8))/{1}+", sJGCZBJGLQDL.Replace("第", "").Replace("列", ""), Math.Pow(10d, nDotCLJD)));
                                    }
                                }
                                else
                                {
                                    for (int j = 0; j < dsJGCZBQDLTLJLQDLList.Tables[0].Rows.Count; j++)
                                    {
                                        sJGCZBJGLQDL = dsJGCZBQDLTLJLQDLList.Tables[0].Rows[j]["XLXSJGBYLLM_CLQDL"].ToString().Trim();
                                        SQL.Add(string.Format("XLXSJGBCLQD_ZL{0}*HSJG{0}+", sJGCZBJGLQDL.Replace("第", "").Replace("列", "")));
                                    }
                                }
                                SQL.Add("0.0) as HSCLCBC ");
                                SQL.Add("from XLXSJGBCLQD ");
                                // The derived table pivots the price differences into one CLJG{n}
                                // and one HSJG{n} column per label, by summing a CASE per label
                                // over this combination's XLXSJGBYLLM rows. A label without a
                                // price difference contributes 0.0.
                                SQL.Add("left join (");
                                SQL.Add("  select XLXSJGBYLLM_JGBID as JGBID, XLXSJGBYLLM_JJFPSJ as JJFPSJ, XLXSJGBYLLM_JGCZBID as JGCZBID, XLXSJGBYLLM_JGCZBBBID as JGCZBBBID,");
                                for (int j = 0; j < dsJGCZBQDLTLJLQDLList.Tables[0].Rows.Count; j++)
                                {
                                    sJGCZBJGLQDL = dsJGCZBQDLTLJLQDLList.Tables[0].Rows[j]["XLXSJGBYLLM_CLQDL"].ToString().Trim();
                                    SQL.Add(string.Format(" sum(case when XLXSJGBYLLM_CLQDL='{0}' then isnull(XLXSCLHQ_WSJG,0.0) else 0.0 end) as CLJG{1},",
                                        sJGCZBJGLQDL, sJGCZBJGLQDL.Replace("第", "").Replace("列", "")));
                                    SQL.Add(string.Format(" sum(case when XLXSJGBYLLM_CLQDL='{0}' then isnull(XLXSCLHQ_HSJG,0.0) else 0.0 end) as HSJG{1},",
                                        sJGCZBJGLQDL, sJGCZBJGLQDL.Replace("第", "").Replace("列", "")));

                                }
                                // Each generated pair of columns ends with a comma, so this
                                // constant column closes the select list.
                                SQL.Add("   ' ' as MJBZ ");
                                SQL.Add("  from XLXSJGBYLLM ");
                                SQL.Add("  left join (");
                                // Each material's difference is its price in sJGBID (j3) minus its
                                // price in sJGBIDS (j1). When XLXSBJDCLHQ holds a price for this
                                // sBJDID and material, that price replaces the sJGBID price.
                                // Example: 52.0 in sJGBID and 50.0 in sJGBIDS give 2.0, but an
                                // XLXSBJDCLHQ price of 55.0 gives 5.0. A material missing from
                                // either list produces no row, so its difference sums as 0.0.
                                SQL.Add("             select j3.XLXSCLHQ_BJCLID as XLXSCLHQ_BJCLID,");
                                SQL.Add("           case when isnull(XLXSBJDCLHQ_BJCLID,' ')=' ' then (j3.XLXSCLHQ_HSJG-j1.XLXSCLHQ_HSJG) else (XLXSBJDCLHQ_HSJG-j1.XLXSCLHQ_HSJG) end as XLXSCLHQ_HSJG,");
                                SQL.Add("           case when isnull(XLXSBJDCLHQ_BJCLID,' ')=' ' then (j3.XLXSCLHQ_WSJG-j1.XLXSCLHQ_WSJG) else (XLXSBJDCLHQ_WSJG-j1.XLXSCLHQ_WSJG) end as XLXSCLHQ_WSJG ");
                                SQL.Add("               from XLXSCLHQ j1,XLXSCLHQ j3");
                                SQL.Add("              left join XLXSBJDCLHQ on XLXSBJDCLHQ_BJDID=:pBJDID and XLXSBJDCLHQ_BJCLID=j3.XLXSCLHQ_BJCLID");
                                SQL.Add("              where j1.XLXSCLHQ_JGBID=:pJGBID1 and j3.XLXSCLHQ_JGBID=:pJGBID3");
                                SQL.Add("                and j1.XLXSCLHQ_BJCLID=j3.XLXSCLHQ_BJCLID");
                                SQL.Add("             ) jj on XLXSCLHQ_BJCLID=XLXSJGBYLLM_BJCLID");
                                SQL.Add("  where XLXSJGBYLLM_JGBID=:pJGBID1");
                                SQL.Add("    and XLXSJGBYLLM_JJFPSJ=:pJJFPSJ");
                                SQL.Add("    and XLXSJGBYLLM_JGCZBID=:pJGCZBID");
                                SQL.Add("    and XLXSJGBYLLM_JGCZBBBID=:pJGCZBBBID");
                                SQL.Add("  group by XLXSJGBYLLM_JGBID,XLXSJGBYLLM_JJFPSJ,XLXSJGBYLLM_JGCZBID,XLXSJGBYLLM_JGCZBBBID");
                                SQL.Add(") JGCZBCLHQ on JGBID=XLXSJGBCLQD_JGBID and JJFPSJ=XLXSJGBCLQD_JJFPSJ and JGCZBID=XLXSJGBCLQD_JGCZBID and JGCZBBBID=XLXSJGBCLQD_JGCZBBBID ");
                                SQL.Add("where XLXSJGBCLQD_JGBID=:pJGBID1 and XLXSJGBCLQD_JJFPSJ=:pJJFPSJ and XLXSJGBCLQD_JGCZBID=:pJGCZBID and XLXSJGBCLQD_JGCZBBBID=:pJGCZBBBID");
                                SQL.Add("  and exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_SYJGBID=:pJGBID1 and V_XSBJJSJGB_SYJGBXH=XLXSJGBCLQD_XH)");
                                // The merge targets the staged rows whose SYJGBID is sJGBIDS and
                                // whose SYJGBXH equals the XH of the XLXSJGBCLQD row.
                                SQL.Add(") sor on (V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_SYJGBID=:pJGBID1 and V_XSBJJSJGB_SYJGBXH=JGBXH) ");

                                // C1, C2 and C3 round the total up at nDotCLJD digits, and every
                                // other method applies RoundFix at that digit count. Whether
                                // HSCLCBC or WSCLCBC is used follows bHSBZ.
                                if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2") || sJSBLFS.Equals("C3"))
                                {
                                    if (bHSBZ)
                                        SQL.Add(string.Format("when matched then update set V_XSBJJSJGB_CLCBC=CEILING(RoundFix(HSCLCBC*{0},8))/{0}", Math.Pow(10d, nDotCLJD)));
                                    else
                                        SQL.Add(string.Format("when matched then update set V_XSBJJSJGB_CLCBC=CEILING(RoundFix(WSCLCBC*{0},8))/{0}", Math.Pow(10d, nDotCLJD)));
                                }
                                else
                                {
                                    if (bHSBZ)
                                        SQL.Add("when matched then update set V_XSBJJSJGB_CLCBC=RoundFix(HSCLCBC," + nDotCLJD.ToString() + ")");
                                    else
                                        SQL.Add("when matched then update set V_XSBJJSJGB_CLCBC=RoundFix(WSCLCBC," + nDotCLJD.ToString() + ")");
                                }
                                // pJGBID1 binds sJGBIDS for most references, while pJGBID3 binds
                                // sJGBID for the j3 side of the price difference.
                                SQL.ParamByName("pJGBID1").Value = sJGBIDS;
                                SQL.ParamByName("pJJFPSJ").Value = sQDLTJJFPSJ;
                                SQL.ParamByName("pJGCZBID").Value = sQDLTJGCZBID;
                                SQL.ParamByName("pJGCZBBBID").Value = sQDLTJGCZBBBID;
                                SQL.ParamByName("pID").Value = Id;
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                SQL.ParamByName("pJGBID3").Value = sJGBID;
                                dberp.ExecSQL(SQL);
                                #endregion
                            }
                            #endregion
                            #region 8-2、计入量替价格
                            // Adds the CLCBC difference to the chosen sJGBIDS row's prices. The
                            // unit column JLDW is passed through exactly as stored in the list.
                            SQL.Clear();
                            SQL.Add("merge into V_XSBJJSJGB tar ");
                            SQL.Add("using ");
                            SQL.Add("(");
                            SQL.Add("select XLXSJGBMX_XH,XLXSJGBMX_JLDW,");
                            if (sBJU018.Equals("Y"))
                            {
                                // With sBJU018 'Y', M and 米 rows read the *M columns as they are.
                                // Km and 千米 rows multiply them by 1000, giving a per-Km price,
                                // whereas the earlier merges relabelled those units as 'M'.
                                SQL.Add("  case when XLXSJGBMX_JLDW in ('M','米') then XLXSJGBMX_HSBJM when XLXSJGBMX_JLDW in ('Km','千米') then XLXSJGBMX_HSBJM * 1000.0 else XLXSJGBMX_HSBJ end as XLXSJGBMX_HSBJ,");
                                SQL.Add("  case when XLXSJGBMX_JLDW in ('M','米') then XLXSJGBMX_WSBJM when XLXSJGBMX_JLDW in ('Km','千米') then XLXSJGBMX_WSBJM * 1000.0 else XLXSJGBMX_WSBJ end as XLXSJGBMX_WSBJ,");
                                SQL.Add("  case when XLXSJGBMX_JLDW in ('M','米') then XLXSJGBMX_HSJJM when XLXSJGBMX_JLDW in ('Km','千米') then XLXSJGBMX_HSJJM * 1000.0 else XLXSJGBMX_HSJJ end as XLXSJGBMX_HSJJ,");
                                SQL.Add("  case when XLXSJGBMX_JLDW in ('M','米') then XLXSJGBMX_WSJJM when XLXSJGBMX_JLDW in ('Km','千米') then XLXSJGBMX_WSJJM * 1000.0 else XLXSJGBMX_WSJJ end as XLXSJGBMX_WSJJ ");
                            }
                            else
                            {
                                SQL.Add("XLXSJGBMX_HSBJ,XLXSJGBMX_WSBJ,XLXSJGBMX_HSJJ,XLXSJGBMX_WSJJ ");
                            }
                            SQL.Add("from XLXSJGBMX ");
                            SQL.Add("where XLXSJGBMX_JGBID=:pJGBID1 ");
                            SQL.Add("  and exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_SYJGBID=:pJGBID1 and V_XSBJJSJGB_SYJGBXH=XLXSJGBMX_XH)");
                            SQL.Add(") sor on (V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_SYJGBID=:pJGBID1 and V_XSBJJSJGB_SYJGBXH=XLXSJGBMX_XH) ");

                            // In all three variants, CLCB becomes JJ + (CLCB − BJ) of the chosen
                            // row, and both JGBJJ and JGBBJ become BJ + CLCBC. Example: JJ 100, BJ
                            // 120, staged CLCB 130 and CLCBC 5 give CLCB 110 and JGBJJ = JGBBJ =
                            // 125. BJDHQCLCB is JJ + CLCBC, scaled by JGBYSJDZ under GetCPLJGS '2'
                            // or by CLCBYSJDZ under '4' (each treated as 1 when 0), and unscaled
                            // otherwise.
                            if (XLBJDUtils.GetCPLJGS() == "2")
                            {
                                if (bHSBZ)
                                {
                                    SQL.Add("when matched then update set V_XSBJJSJGB_CLCB=XLXSJGBMX_HSJJ+(V_XSBJJSJGB_CLCB-XLXSJGBMX_HSBJ),V_XSBJJSJGB_BJDHQCLCB=(XLXSJGBMX_HSJJ+V_XSBJJSJGB_CLCBC)*(case when V_XSBJJSJGB_JGBYSJDZ=0 then 1 else V_XSBJJSJGB_JGBYSJDZ end ),V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW,");
                                    SQL.Add(" V_XSBJJSJGB_JGBJJ=XLXSJGBMX_HSBJ+V_XSBJJSJGB_CLCBC,V_XSBJJSJGB_JGBBJ=XLXSJGBMX_HSBJ+V_XSBJJSJGB_CLCBC,V_XSBJJSJGB_JGBJLDW=XLXSJGBMX_JLDW");
                                }
                                else
                                {
                                    SQL.Add("when matched then update set V_XSBJJSJGB_CLCB=XLXSJGBMX_WSJJ+(V_XSBJJSJGB_CLCB-XLXSJGBMX_WSBJ),V_XSBJJSJGB_BJDHQCLCB=(XLXSJGBMX_WSJJ+V_XSBJJSJGB_CLCBC)*(case when V_XSBJJSJGB_JGBYSJDZ=0 then 1 else V_XSBJJSJGB_JGBYSJDZ end ),V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW,");
                                    SQL.Add(" V_XSBJJSJGB_JGBJJ=XLXSJGBMX_WSBJ+V_XSBJJSJGB_CLCBC,V_XSBJJSJGB_JGBBJ=XLXSJGBMX_WSBJ+V_XSBJJSJGB_CLCBC,V_XSBJJSJGB_JGBJLDW=XLXSJGBMX_JLDW");
                                }
                            }
                            else if (XLBJDUtils.GetCPLJGS() == "4")
                            {
                                if (bHSBZ)
                                {
                                    SQL.Add("when matched then update set V_XSBJJSJGB_CLCB=XLXSJGBMX_HSJJ+(V_XSBJJSJGB_CLCB-XLXSJGBMX_HSBJ),V_XSBJJSJGB_BJDHQCLCB=(XLXSJGBMX_HSJJ+V_XSBJJSJGB_CLCBC)*(case when V_XSBJJSJGB_CLCBYSJDZ=0 then 1 else V_XSBJJSJGB_CLCBYSJDZ end ),V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW,");
                                    SQL.Add(" V_XSBJJSJGB_JGBJJ=XLXSJGBMX_HSBJ+V_XSBJJSJGB_CLCBC,V_XSBJJSJGB_JGBBJ=XLXSJGBMX_HSBJ+V_XSBJJSJGB_CLCBC,V_XSBJJSJGB_JGBJLDW=XLXSJGBMX_JLDW");
                                }
                                else
                                {
                                    SQL.Add("when matched then update set V_XSBJJSJGB_CLCB=XLXSJGBMX_WSJJ+(V_XSBJJSJGB_CLCB-XLXSJGBMX_WSBJ),V_XSBJJSJGB_BJDHQCLCB=(XLXSJGBMX_WSJJ+V_XSBJJSJGB_CLCBC)*(case when V_XSBJJSJGB_CLCBYSJDZ=0 then 1 else V_XSBJJSJGB_CLCBYSJDZ end ),V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW,");
                                    SQL.Add(" V_XSBJJSJGB_JGBJJ=XLXSJGBMX_WSBJ+V_XSBJJSJGB_CLCBC,V_XSBJJSJGB_JGBBJ=XLXSJGBMX_WSBJ+V_XSBJJSJGB_CLCBC,V_XSBJJSJGB_JGBJLDW=XLXSJGBMX_JLDW");
                                }
                            }
                            else
                            {
                                if (bHSBZ)
                                {
                                    SQL.Add("when matched then update set V_XSBJJSJGB_CLCB=XLXSJGBMX_HSJJ+(V_XSBJJSJGB_CLCB-XLXSJGBMX_HSBJ),V_XSBJJSJGB_BJDHQCLCB=XLXSJGBMX_HSJJ+V_XSBJJSJGB_CLCBC,V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW,");
                                    SQL.Add(" V_XSBJJSJGB_JGBJJ=XLXSJGBMX_HSBJ+V_XSBJJSJGB_CLCBC,V_XSBJJSJGB_JGBBJ=XLXSJGBMX_HSBJ+V_XSBJJSJGB_CLCBC,V_XSBJJSJGB_JGBJLDW=XLXSJGBMX_JLDW");
                                }
                                else
                                {
                                    SQL.Add("when matched then update set V_XSBJJSJGB_CLCB=XLXSJGBMX_WSJJ+(V_XSBJJSJGB_CLCB-XLXSJGBMX_WSBJ),V_XSBJJSJGB_BJDHQCLCB=XLXSJGBMX_WSJJ+V_XSBJJSJGB_CLCBC,V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW,");
                                    SQL.Add(" V_XSBJJSJGB_JGBJJ=XLXSJGBMX_WSBJ+V_XSBJJSJGB_CLCBC,V_XSBJJSJGB_JGBBJ=XLXSJGBMX_WSBJ+V_XSBJJSJGB_CLCBC,V_XSBJJSJGB_JGBJLDW=XLXSJGBMX_JLDW");
                                }
                            }
                            SQL.ParamByName("pID").Value = Id;
                            SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pJGBID1").Value = sJGBIDS;
                            SQL.ParamByName("pCLQDJLDW").Value = sBJU003;
                            dberp.ExecSQL(SQL);
                            #endregion

                            #region 件格计算
                            // When the list has JGE rows, the JGE calculation runs and the 'JJ'
                            // columns are collected. Otherwise AddXLXSBJDJJYZ runs.
                            DataSet dsJGE = new DataSet();
                            // GetdsJGBYZ_JGE fills dsJGE for sJGBID. Its first table is read right
                            // away, so the helper must always add that table, even when it is
                            // empty.
                            XLBJDUtils.GetdsJGBYZ_JGE(sJGBID, ref dsJGE);
                            if (dsJGE.Tables[0].Rows.Count > 0)
                            {
                                CalcUpdateJGBBJ_JGE(dberp, SQL, dsJGE, Id, sBJDID, sMXBH, sJGBID, nDotCLJD, sJSBLFS, sWHRID, sWHR, sJGBIDS);
                                sjejsxsJZ = "";
                                // Each 'JJ' id is followed by a comma, and TrimEnd removes the
                                // last one, so ids A and B give 'A,B'. The column conversion near
                                // the end splits this string and strips 'JZ' from each id to name
                                // the XLXSBJDJJYZ_YZZ column to convert.
                                for (int yz = 0; yz < dsJGE.Tables[0].Rows.Count; yz++)
                                {
                                    if (dsJGE.Tables[0].Rows[yz]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                                    {
                                        sjejsxsJZ += dsJGE.Tables[0].Rows[yz]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                                    }
                                }
                                sjejsxsJZ = sjejsxsJZ.TrimEnd(',');
                            }
                            else
                            {
                                // When sJGBID has no JGE rows, sjejsxsJZ stays empty, and the
                                // XLXSBJDJJYZ column conversion near the end is skipped.
                                AddXLXSBJDJJYZ(dberp, SQL, Id, sBJDID, sMXBH, sJGBID, sJGBIDS, "", "", "", "", "", "");
                            }
                            #endregion

                            #region 标价乘以系数后按计算方式取整
                            // JGBBJ is multiplied by JGBYSJDZ and rounded, but only where JGBYSJDZ
                            // > 0; rows with 0 or null keep their price. C1 and C2 round up at
                            // nDotCLJD digits. C3 rounds to nDotCLJD digits and then up to a
                            // multiple of 10, so 123.4 becomes 12.34, then 13, then 130. Other
                            // methods use RoundFix. This update applies to every staged row of the
                            // run with a positive JGBYSJDZ.
                            if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2"))
                            {
                                SQL.Clear();
                                SQL.Add(string.Format("update V_XSBJJSJGB set V_XSBJJSJGB_JGBBJ=CEILING(RoundFix((V_XSBJJSJGB_JGBBJ*V_XSBJJSJGB_JGBYSJDZ)*{0},8))/{0}", Math.Pow(10d, nDotCLJD)));
                                SQL.Add(" where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID");
                                SQL.Add("   and V_XSBJJSJGB_JGBYSJDZ>0");
                                SQL.ParamByName("pID").Value = Id;
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                dberp.ExecSQL(SQL);
                            }
                            else if (sJSBLFS.Equals("C3"))
                            {
                                SQL.Clear();
                                SQL.Add(string.Format("update V_XSBJJSJGB set V_XSBJJSJGB_JGBBJ=CEILING(RoundFix(V_XSBJJSJGB_JGBBJ*V_XSBJJSJGB_JGBYSJDZ,{0})/10)*10", nDotCLJD.ToString().Trim()));
                                SQL.Add(" where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID");
                                SQL.Add("   and V_XSBJJSJGB_JGBYSJDZ>0");
                                SQL.ParamByName("pID").Value = Id;
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                dberp.ExecSQL(SQL);
                            }
                            else
                            {
                                SQL.Clear();
                                SQL.Add(string.Format("update V_XSBJJSJGB set V_XSBJJSJGB_JGBBJ=RoundFix(V_XSBJJSJGB_JGBBJ*V_XSBJJSJGB_JGBYSJDZ,{0})", nDotCLJD));
                                SQL.Add(" where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID");
                                SQL.Add("   and V_XSBJJSJGB_JGBYSJDZ>0");
                                SQL.ParamByName("pID").Value = Id;
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                dberp.ExecSQL(SQL);
                            }
                            #endregion
                            // After sTJYS '3', bFind is true whatever sBJDHQLY is. The unit step
                            // therefore leaves its BJDHQCLCB alone, since the price-addition merge
                            // already labelled it with CLQDJLDW = sBJU003.
                            bFind = true;
                        }
                        #endregion
                    }

                    #region 报价单材料询价设置
                    // bCJZJBZBS is true only when sTZCLHQ is 'Y' and XLXSBJDCLHQ has at least one
                    // row for sBJDID. sBJDID is embedded in the text with single quotes doubled.
                    bool bCJZJBZBS = false;//报价单有单独的材料询价
                    if (sTZCLHQ.Equals("Y"))
                    {
                        if (BraraRia.N_MISPRO.Utility.CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", (sBJDID ?? "").Replace("'", "''"))))
                            bCJZJBZBS = true;
                    }
                    #endregion
                    #region 按材料询价计算报价单取材料成本
                    // Costing from XLXSCLQD runs when sBJDHQLY is '2' or the record has its own
                    // XLXSBJDCLHQ rows, except under sTJYS '3', which already built its costs from
                    // the price differences. It overwrites BJDHQCLCB after UpdateCLCB has run.
                    if ((sBJDHQLY.Equals("2") || bCJZJBZBS) && (!sTJYS.Equals("3")))
                    {
                        // For sTJYS '1', the lookup uses QD ids computed exactly as in the sTJYS
                        // '3' branch, and CLZL is refreshed from them before any cost is read.
                        if (sTJYS.Equals("1"))
                        {
                            SQL.Clear();
                            SQL.Add(" merge into V_XSBJJSJGB tar \r\n                                        using (\r\n\t                                            select V_XSBJJSJGB_ID as ID,V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH\r\n\t                                            ,case when (XLXSJGBMX_JGBID is null or XLXSJGBMX_XH =0  or V_XSBJJSJGB_XLXSCLQD='Y' ) then V_XSBJJSJGB_XLXHID else XLXSJGBMX_XLXHID end as QDXLXHID  \r\n\t                                            ,case when (XLXSJGBMX_JGBID is null or XLXSJGBMX_XH =0  or V_XSBJJSJGB_XLXSCLQD='Y' ) then V_XSBJJSJGB_XLGGID else XLXSJGBMX_XLGGID end as QDXLGGID  \r\n\t                                            ,case when (XLXSJGBMX_JGBID is null or XLXSJGBMX_XH =0  or V_XSBJJSJGB_XLXSCLQD='Y' ) then V_XSBJJSJGB_XLBZID else XLXSJGBMX_XLBZID end as QDXLBZID  \r\n\t                                            ,case when (XLXSJGBMX_JGBID is null or XLXSJGBMX_XH =0  or V_XSBJJSJGB_XLXSCLQD='Y' ) then V_XSBJJSJGB_DYDJID else XLXSJGBMX_DYDJID end as QDDYDJID  \r\n\t                                            from V_XSBJJSJGB\r\n\t                                            left join XLXSJGBMX on V_XSBJJSJGB_SYJGBID=XLXSJGBMX_JGBID and V_XSBJJSJGB_SYJGBXH=XLXSJGBMX_XH\r\n\t                                            where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y'\r\n\r\n                                            ) sor\r\n                                            on(\r\n\t                                            tar.V_XSBJJSJGB_ID=:pID\r\n\t                                            and tar.V_XSBJJSJGB_BJDID=:pBJDID\r\n                                                and tar.V_XSBJJSJGB_WGCPBZ<>'Y'\r\n                                                and tar.V_XSBJJSJGB_JGFBZ<>'Y'\r\n\t                                            and tar.V_XSBJJSJGB_ID =sor.ID\r\n\t                                            and tar.V_XSBJJSJGB_BJDID=sor.BJDID\r\n\t                                            and tar.V_XSBJJSJGB_BJDXH=sor.BJDXH\r\n                                            )\r\n                                            when matched then update set tar.V_XSBJJSJGB_QDXLXHID =sor.QDXLXHID,\r\n\t\t\t\t\t\t\t                                             tar.V_XSBJJSJGB_QDXLGGID =sor.QDXLGGID,\r\n\t\t\t\t\t\t\t                                             tar.V_XSBJJSJGB_QDXLBZID =sor.QDXLBZID,\r\n\t\t\t\t\t\t\t                                             tar.V_XSBJJSJGB_QDDYDJID =sor.QDDYDJID    ");
                            SQL.ParamByName("pID").Value = Id;
                            SQL.ParamByName("pBJDID").Value = sBJDID;
                            dberp.ExecSQL(SQL);

                            SQL.Clear();
                            SQL.Add(" merge into V_XSBJJSJGB tar \r\n                                        using  XLXSCLQD   sor\r\n                                            on(\r\n\t                                            tar.V_XSBJJSJGB_ID=:pID\r\n\t                                            and tar.V_XSBJJSJGB_BJDID=:pBJDID\r\n                                                and tar.V_XSBJJSJGB_QDXLXHID =sor.XLXSCLQD_XLXHID\r\n                                                and tar.V_XSBJJSJGB_QDXLGGID =sor.XLXSCLQD_XLGGID\r\n                                                and tar.V_XSBJJSJGB_QDXLBZID =sor.XLXSCLQD_XLBZID\r\n                                                and tar.V_XSBJJSJGB_QDDYDJID =sor.XLXSCLQD_DYDJID \r\n                                                and sor.XLXSCLQD_WPID='ZZZZ'\r\n                                            )\r\n                                            when matched then update set tar.V_XSBJJSJGB_CLZL =sor.XLXSCLQD_CLZL ");
                            SQL.ParamByName("pID").Value = Id;
                            SQL.ParamByName("pBJDID").Value = sBJDID;
                            dberp.ExecSQL(SQL);

                            SQL.Clear();
                            // XLXSBJDMX rows carry the QD ids only for the duration of the
                            // UpdateCLCB call; the merge that follows writes the staged rows' own
                            // ids back. The three steps must run in this order. An exception from
                            // UpdateCLCB skips the restoring merge, so the QD ids remain in
                            // XLXSBJDMX while catch records the message.
                            SQL.Add("merge into XLXSBJDMX tar\r\n                                        using (\r\n\t                                        select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH,\r\n\t\t                                           V_XSBJJSJGB_QDXLXHID as QDXLXHID,V_XSBJJSJGB_QDXLGGID as QDXLGGID,V_XSBJJSJGB_QDXLBZID as QDXLBZID,V_XSBJJSJGB_QDDYDJID as QDDYDJID\r\n\t                                        from V_XSBJJSJGB\r\n\t                                        where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y'\r\n                                        )sor\r\n                                        on(\r\n\t                                        XLXSBJDMX_BJDID=:pBJDID\r\n\t                                        and XLXSBJDMX_BJDID=sor.BJDID\r\n\t                                        and XLXSBJDMX_XH =sor.BJDXH\r\n                                        )\r\n                                        when matched then update set XLXSBJDMX_XLXHID =sor.QDXLXHID,\r\n\t\t\t\t\t\t\t                                         XLXSBJDMX_XLGGID =sor.QDXLGGID,\r\n\t\t\t\t\t\t\t                                         XLXSBJDMX_XLBZID =sor.QDXLBZID,\r\n\t\t\t\t\t\t\t                                         XLXSBJDMX_DYDJID =sor.QDDYDJID ");
                            SQL.ParamByName("pID").Value = Id;
                            SQL.ParamByName("pBJDID").Value = sBJDID;
                            dberp.ExecSQL(SQL);

                            MaterialMarketPriceList.UpdateCLCB(dberp, SQL, sJGBID, "", "", nDotCLJD, sJSBLFS, sWHRID, sWHR, 0.0, sJGBIDS, "", "", 0.0, 0.0, sBJDID, startBJDXH, sBJDXHList, sBJU003);//取清单匹配的材料再逐个材料取价

                            SQL.Clear();
                            SQL.Add("merge into XLXSBJDMX tar\r\n                                        using (\r\n\t                                        select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH,\r\n\t\t                                           V_XSBJJSJGB_XLXHID as XLXHID,V_XSBJJSJGB_XLGGID as XLGGID,V_XSBJJSJGB_XLBZID as XLBZID,V_XSBJJSJGB_DYDJID as DYDJID\r\n\t                                        from V_XSBJJSJGB\r\n\t                                        where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y'\r\n                                        )sor\r\n                                        on(\r\n\t                                        XLXSBJDMX_BJDID=:pBJDID\r\n\t                                        and XLXSBJDMX_BJDID=sor.BJDID\r\n\t                                        and XLXSBJDMX_XH =sor.BJDXH\r\n                                        )\r\n                                        when matched then update set XLXSBJDMX_XLXHID =sor.XLXHID,\r\n\t\t\t\t\t\t\t                                         XLXSBJDMX_XLGGID =sor.XLGGID,\r\n\t\t\t\t\t\t\t                                         XLXSBJDMX_XLBZID =sor.XLBZID,\r\n\t\t\t\t\t\t\t                                         XLXSBJDMX_DYDJID =sor.DYDJID ");
                            SQL.ParamByName("pID").Value = Id;
                            SQL.ParamByName("pBJDID").Value = sBJDID;
                            dberp.ExecSQL(SQL);

                            // BJDHQCLCB takes the JGBHSCB or JGBWSCB of the QD ids' XLXSCLQD row,
                            // in unit sBJU003. Under GetCPLJGS '3', only rows with their own
                            // XLXSCLQD entry (flag 'Y') are set here; the '3' block below handles
                            // the remaining rows.
                            SQL.Clear();
                            SQL.Add("merge into V_XSBJJSJGB tar ");
                            SQL.Add("using ");
                            SQL.Add("( ");
                            SQL.Add(" select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_JGBHSCB,XLXSCLQD_JGBWSCB");
                            SQL.Add("   from XLXSCLQD");
                            SQL.Add("  where exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID ");
                            SQL.Add("                  and V_XSBJJSJGB_QDXLXHID=XLXSCLQD_XLXHID and V_XSBJJSJGB_QDXLGGID=XLXSCLQD_XLGGID ");
                            SQL.Add("                  and V_XSBJJSJGB_QDXLBZID=XLXSCLQD_XLBZID and V_XSBJJSJGB_QDDYDJID=XLXSCLQD_DYDJID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                            SQL.Add("               )");
                            SQL.Add(" ) sor ");
                            SQL.Add(" on (V_XSBJJSJGB_ID=:pID ");
                            SQL.Add("     and V_XSBJJSJGB_BJDID=:pBJDID ");
                            SQL.Add("     and sor.XLXSCLQD_XLXHID=V_XSBJJSJGB_QDXLXHID ");
                            SQL.Add("     and sor.XLXSCLQD_XLGGID=V_XSBJJSJGB_QDXLGGID ");
                            SQL.Add("     and sor.XLXSCLQD_XLBZID=V_XSBJJSJGB_QDXLBZID ");
                            SQL.Add("     and sor.XLXSCLQD_DYDJID=V_XSBJJSJGB_QDDYDJID ");
                            SQL.Add("     and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                            if (XLBJDUtils.GetCPLJGS() == "3")
                            {
                                SQL.Add(" and V_XSBJJSJGB_XLXSCLQD='Y' ");
                            }
                            SQL.Add("    ) ");
                            if (bHSBZ)
                                SQL.Add(" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBHSCB,V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                            else
                                SQL.Add(" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBWSCB,V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                            SQL.ParamByName("pID").Value = Id;
                            SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pCLQDJLDW").Value = sBJU003;
                            dberp.ExecSQL(SQL);
                            #region 价格表产品直接用报价单材料成本作为单价、标价
                            // With sABJDQCJSBJ 'Y' and sJGBJJLY 'A', rows flagged JGBMXCPBZ 'Y'
                            // take BJDHQCLCB as both JGBJJ and JGBBJ. The staged ids are then
                            // swapped for the QD ids and the JGE step runs on them. If there are
                            // no JGE rows, JGBBJ becomes JGBJJ × JGBYSJDZ. Finally the ids are
                            // copied back from XLXSBJDMX, which by then holds the original ids
                            // again.
                            if (sABJDQCJSBJ == "Y" && sJGBJJLY == "A")
                            {
                                SQL.Clear();
                                SQL.Add(" update V_XSBJJSJGB set V_XSBJJSJGB_JGBJJ = V_XSBJJSJGB_BJDHQCLCB,V_XSBJJSJGB_JGBBJ= V_XSBJJSJGB_BJDHQCLCB where V_XSBJJSJGB_ID=:pID  and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_JGBMXCPBZ = 'Y' ");
                                SQL.ParamByName("pID").Value = Id;
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                dberp.ExecSQL(SQL);

                                SQL.Clear();
                                SQL.Add("update V_XSBJJSJGB  set V_XSBJJSJGB_XLXHID =V_XSBJJSJGB_QDXLXHID ,V_XSBJJSJGB_XLGGID=V_XSBJJSJGB_QDXLGGID,V_XSBJJSJGB_XLBZID =V_XSBJJSJGB_QDXLBZID,V_XSBJJSJGB_DYDJID=V_XSBJJSJGB_QDDYDJID  ");
                                SQL.Add(" where  V_XSBJJSJGB_ID=:pID  and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' and V_XSBJJSJGB_JGBMXCPBZ = 'Y' ");
                                SQL.ParamByName("pID").Value = Id;
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                dberp.ExecSQL(SQL);

                                DataSet dsJGE = new DataSet();
                                XLBJDUtils.GetdsJGBYZ_JGE(sJGBID, ref dsJGE);//取件格引用表内容
                                // Unlike in the price-list branch, CalcUpdateJGBBJ_JGE is called
                                // here even when dsJGE has no rows, and the multiplier update just
                                // below handles that case.
                                CalcUpdateJGBBJ_JGE(dberp, SQL, dsJGE, Id, sBJDID, sMXBH, sJGBID, nDotCLJD, sJSBLFS, sWHRID, sWHR, sJGBIDS);
                                if (dsJGE.Tables[0].Rows.Count == 0)
                                {
                                    SQL.Clear();
                                    // JGBYSJDZ 0 counts as 1, so such rows keep JGBBJ equal to
                                    // JGBJJ; otherwise, for example, 50 × 1.2 gives 60.
                                    SQL.Add(" update V_XSBJJSJGB set V_XSBJJSJGB_JGBBJ =V_XSBJJSJGB_JGBJJ*(case when V_XSBJJSJGB_JGBYSJDZ = 0 then 1 else V_XSBJJSJGB_JGBYSJDZ end)  where V_XSBJJSJGB_ID=:pID  and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_JGBMXCPBZ = 'Y' ");
                                    SQL.ParamByName("pID").Value = Id;
                                    SQL.ParamByName("pBJDID").Value = sBJDID;
                                    dberp.ExecSQL(SQL);
                                }

                                SQL.Clear();
                                // XLXSBJDMX already holds the original ids here because the
                                // restore after UpdateCLCB ran earlier. This merge puts those ids
                                // back on the flagged staged rows before the write-back.
                                SQL.Add("merge into V_XSBJJSJGB tar\r\n                                        using (\r\n\t                                        select XLXSBJDMX_BJDID as BJDID,XLXSBJDMX_XH as BJDXH,\r\n\t\t                                           XLXSBJDMX_XLXHID as XLXHID,XLXSBJDMX_XLGGID as XLGGID,XLXSBJDMX_XLBZID as XLBZID,XLXSBJDMX_DYDJID as DYDJID\r\n\t                                        from XLXSBJDMX\r\n\t                                        where XLXSBJDMX_BJDID=:pBJDID \r\n                                        )sor\r\n                                        on(\r\n                                            V_XSBJJSJGB_ID=:pID and \r\n\t                                        V_XSBJJSJGB_BJDID=:pBJDID\r\n\t                                        and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' and V_XSBJJSJGB_JGBMXCPBZ = 'Y'\r\n\t                                        and V_XSBJJSJGB_BJDXH =sor.BJDXH\r\n                                        )\r\n                                        when matched then update set V_XSBJJSJGB_XLXHID =sor.XLXHID,\r\n\t\t\t\t\t\t\t                                         V_XSBJJSJGB_XLGGID =sor.XLGGID,\r\n\t\t\t\t\t\t\t                                         V_XSBJJSJGB_XLBZID =sor.XLBZID,\r\n\t\t\t\t\t\t\t                                         V_XSBJJSJGB_DYDJID =sor.DYDJID ");
                                SQL.ParamByName("pID").Value = Id;
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                dberp.ExecSQL(SQL);

                                SQL.Clear();
                                // Deletes the XLXSBJDJJYZ rows belonging to flagged staged rows
                                // whose JGBYSJDZ exceeds 1. Rows with a multiplier of 1 or less
                                // keep theirs.
                                SQL.Add("delete from XLXSBJDJJYZ \r\n                                    where exists(\r\n\t\t\t\t                                    select 1 from V_XSBJJSJGB \r\n\t\t\t\t                                    where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y'  and V_XSBJJSJGB_JGFBZ<>'Y' and V_XSBJJSJGB_JGBMXCPBZ = 'Y'\r\n\t\t\t\t                                    and V_XSBJJSJGB_BJDID=XLXSBJDJJYZ_BJDID and V_XSBJJSJGB_BJDXH =XLXSBJDJJYZ_XH\r\n\t\t\t\t                                    and V_XSBJJSJGB_JGBYSJDZ>1\r\n\t\t\t                                    )");
                                SQL.ParamByName("pID").Value = Id;
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                dberp.ExecSQL(SQL);
                            }
                            #endregion
                            // GetCPLJGS decides how rows without their own XLXSCLQD entry (flag
                            // 'N') get BJDHQCLCB. '2' scales the QD row's cost by JGBYSJDZ, '3'
                            // remaps ids through BJDLJXHDZB and scales by LJJDZ, and '4' scales by
                            // CLCBYSJDZ. Example for '2': JGBHSCB 40 with JGBYSJDZ 1.5 gives 60.
                            // Other values leave the result of the previous merge in place.
                            if (XLBJDUtils.GetCPLJGS() == "2")
                            {
                                SQL.Clear();
                                SQL.Add("merge into V_XSBJJSJGB tar ");
                                SQL.Add("using ");
                                SQL.Add("( ");
                                SQL.Add(" select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_JGBHSCB,XLXSCLQD_JGBWSCB");
                                SQL.Add("   from XLXSCLQD");
                                SQL.Add("  where exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID ");
                                SQL.Add("                  and V_XSBJJSJGB_QDXLXHID=XLXSCLQD_XLXHID and V_XSBJJSJGB_QDXLGGID=XLXSCLQD_XLGGID ");
                                SQL.Add("                  and V_XSBJJSJGB_QDXLBZID=XLXSCLQD_XLBZID and V_XSBJJSJGB_QDDYDJID=XLXSCLQD_DYDJID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                                SQL.Add("               )");
                                SQL.Add(" ) sor ");
                                SQL.Add(" on (V_XSBJJSJGB_ID=:pID ");
                                SQL.Add("     and V_XSBJJSJGB_BJDID=:pBJDID ");
                                SQL.Add("     and sor.XLXSCLQD_XLXHID=V_XSBJJSJGB_QDXLXHID ");
                                SQL.Add("     and sor.XLXSCLQD_XLGGID=V_XSBJJSJGB_QDXLGGID ");
                                SQL.Add("     and sor.XLXSCLQD_XLBZID=V_XSBJJSJGB_QDXLBZID ");
                                SQL.Add("     and sor.XLXSCLQD_DYDJID=V_XSBJJSJGB_QDDYDJID ");
                                SQL.Add("     and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' and V_XSBJJSJGB_XLXSCLQD='N' ");
                                SQL.Add("    ) ");
                                if (bHSBZ)
                                    SQL.Add(@" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBHSCB*V_XSBJJSJGB_JGBYSJDZ  ,
                                                                            V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                                else
                                    SQL.Add(@" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBWSCB*V_XSBJJSJGB_JGBYSJDZ  ,
                                                                            V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                                SQL.ParamByName("pID").Value = Id;
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                SQL.ParamByName("pCLQDJLDW").Value = sBJU003;
                                dberp.ExecSQL(SQL);
                            }
                            else if (XLBJDUtils.GetCPLJGS() == "3")
                            {
                                #region 取型号与部件的对照关系倍数
                                // Maps the staged XLXHID to a QD XLXHID and a multiplier LJJDZ,
                                // using BJDLJXHDZB rows that have no DYDJID; the other three QD
                                // ids copy the row's own ids. Only rows with flag 'N' and neither
                                // WGCPBZ nor JGFBZ change.
                                SQL.Clear();
                                SQL.Add(" merge into V_XSBJJSJGB tag ");
                                SQL.Add(" using (  select BJDLJXHDZB_CLQDXLXHID,BJDLJXHDZB_BJDXLXHID,BJDLJXHDZB_LJJDZ ");
                                SQL.Add(" from BJDLJXHDZB where isnull(BJDLJXHDZB_DYDJID,' ') = ' ' ) sor ");
                                SQL.Add(" on (V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y'  and V_XSBJJSJGB_XLXSCLQD='N' ");
                                SQL.Add(" and V_XSBJJSJGB_XLXHID = sor.BJDLJXHDZB_BJDXLXHID) ");
                                SQL.Add(" when matched then update set ");
                                SQL.Add(" V_XSBJJSJGB_QDXLXHID= sor.BJDLJXHDZB_CLQDXLXHID,V_XSBJJSJGB_LJJDZ = sor.BJDLJXHDZB_LJJDZ, ");
                                SQL.Add(" V_XSBJJSJGB_QDXLGGID= V_XSBJJSJGB_XLGGID, ");
                                SQL.Add(" V_XSBJJSJGB_QDXLBZID= V_XSBJJSJGB_XLBZID, ");
                                SQL.Add(" V_XSBJJSJGB_QDDYDJID= V_XSBJJSJGB_DYDJID");
                                SQL.ParamByName("pID").Value = Id;
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                dberp.ExecSQL(SQL);

                                // This merge runs second, so a BJDLJXHDZB row that names a DYDJID
                                // overrides the generic mapping for staged rows with that DYDJID.
                                // Rows with no mapping at all keep the QD ids computed earlier.
                                SQL.Clear();
                                SQL.Add(" merge into V_XSBJJSJGB tag ");
                                SQL.Add(" using (  select BJDLJXHDZB_CLQDXLXHID,BJDLJXHDZB_BJDXLXHID,isnull(BJDLJXHDZB_DYDJID,' ') as DYDJID,BJDLJXHDZB_LJJDZ ");
                                SQL.Add(" from BJDLJXHDZB where isnull(BJDLJXHDZB_DYDJID,' ') <> ' ' ) sor ");
                                SQL.Add(" on (V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' and V_XSBJJSJGB_XLXSCLQD='N' ");
                                SQL.Add(" and V_XSBJJSJGB_XLXHID = sor.BJDLJXHDZB_BJDXLXHID and V_XSBJJSJGB_DYDJID = sor.DYDJID) ");
                                SQL.Add(" when matched then update set ");
                                SQL.Add(" V_XSBJJSJGB_QDXLXHID= sor.BJDLJXHDZB_CLQDXLXHID,V_XSBJJSJGB_LJJDZ = sor.BJDLJXHDZB_LJJDZ, ");
                                SQL.Add(" V_XSBJJSJGB_QDXLGGID= V_XSBJJSJGB_XLGGID, ");
                                SQL.Add(" V_XSBJJSJGB_QDXLBZID= V_XSBJJSJGB_XLBZID, ");
                                SQL.Add(" V_XSBJJSJGB_QDDYDJID= V_XSBJJSJGB_DYDJID");
                                SQL.ParamByName("pID").Value = Id;
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                dberp.ExecSQL(SQL);

                                // The same bracket as on the sTJYS '1' path: XLXSBJDMX holds the
                                // remapped ids during the UpdateCLCB call, and the merge after it
                                // restores the staged ids. This UpdateCLCB overload receives no
                                // sBJDXHList argument.
                                SQL.Clear();
                                SQL.Add("merge into XLXSBJDMX tar\r\n                                        using (\r\n\t                                        select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH,\r\n\t\t                                           V_XSBJJSJGB_QDXLXHID as QDXLXHID,V_XSBJJSJGB_QDXLGGID as QDXLGGID,V_XSBJJSJGB_QDXLBZID as QDXLBZID,V_XSBJJSJGB_QDDYDJID as QDDYDJID\r\n\t                                        from V_XSBJJSJGB\r\n\t                                        where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y'\r\n                                        )sor\r\n                                        on(\r\n\t                                        XLXSBJDMX_BJDID=:pBJDID\r\n\t                                        and XLXSBJDMX_BJDID=sor.BJDID\r\n\t                                        and XLXSBJDMX_XH =sor.BJDXH\r\n                                        )\r\n                                        when matched then update set XLXSBJDMX_XLXHID =sor.QDXLXHID,\r\n\t\t\t\t\t\t\t                                         XLXSBJDMX_XLGGID =sor.QDXLGGID,\r\n\t\t\t\t\t\t\t                                         XLXSBJDMX_XLBZID =sor.QDXLBZID,\r\n\t\t\t\t\t\t\t                                         XLXSBJDMX_DYDJID =sor.QDDYDJID ");
                                SQL.ParamByName("pID").Value = Id;
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                dberp.ExecSQL(SQL);
                                MaterialMarketPriceList.UpdateCLCB(dberp, SQL, sJGBID, "", "", nDotCLJD, sJSBLFS, sWHRID, sWHR, 0.0, sJGBIDS, "", "", 0.0, 0.0, sBJDID, startBJDXH, sBJU003);
                                SQL.Clear();
                                SQL.Add("merge into XLXSBJDMX tar\r\n                                        using (\r\n\t                                        select V_XSBJJSJGB_BJDID as BJDID,V_XSBJJSJGB_BJDXH as BJDXH,\r\n\t\t                                           V_XSBJJSJGB_XLXHID as XLXHID,V_XSBJJSJGB_XLGGID as XLGGID,V_XSBJJSJGB_XLBZID as XLBZID,V_XSBJJSJGB_DYDJID as DYDJID\r\n\t                                        from V_XSBJJSJGB\r\n\t                                        where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y'\r\n                                        )sor\r\n                                        on(\r\n\t                                        XLXSBJDMX_BJDID=:pBJDID\r\n\t                                        and XLXSBJDMX_BJDID=sor.BJDID\r\n\t                                        and XLXSBJDMX_XH =sor.BJDXH\r\n                                        )\r\n                                        when matched then update set XLXSBJDMX_XLXHID =sor.XLXHID,\r\n\t\t\t\t\t\t\t                                         XLXSBJDMX_XLGGID =sor.XLGGID,\r\n\t\t\t\t\t\t\t                                         XLXSBJDMX_XLBZID =sor.XLBZID,\r\n\t\t\t\t\t\t\t                                         XLXSBJDMX_DYDJID =sor.DYDJID ");
                                SQL.ParamByName("pID").Value = Id;
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                dberp.ExecSQL(SQL);
                                SQL.Clear();
                                SQL.Add("merge into V_XSBJJSJGB tar ");
                                SQL.Add("using ");
                                SQL.Add("( ");
                                SQL.Add(" select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_JGBHSCB,XLXSCLQD_JGBWSCB");
                                SQL.Add("   from XLXSCLQD");
                                SQL.Add("  where exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID ");
                                SQL.Add("                  and V_XSBJJSJGB_QDXLXHID=XLXSCLQD_XLXHID and V_XSBJJSJGB_QDXLGGID=XLXSCLQD_XLGGID ");
                                SQL.Add("                  and V_XSBJJSJGB_QDXLBZID=XLXSCLQD_XLBZID and V_XSBJJSJGB_QDDYDJID=XLXSCLQD_DYDJID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                                SQL.Add("               )");
                                SQL.Add(" ) sor ");
                                SQL.Add(" on (V_XSBJJSJGB_ID=:pID ");
                                SQL.Add("     and V_XSBJJSJGB_BJDID=:pBJDID ");
                                SQL.Add("     and sor.XLXSCLQD_XLXHID=V_XSBJJSJGB_QDXLXHID ");
                                SQL.Add("     and sor.XLXSCLQD_XLGGID=V_XSBJJSJGB_QDXLGGID ");
                                SQL.Add("     and sor.XLXSCLQD_XLBZID=V_XSBJJSJGB_QDXLBZID ");
                                SQL.Add("     and sor.XLXSCLQD_DYDJID=V_XSBJJSJGB_QDDYDJID ");
                                SQL.Add("     and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' and V_XSBJJSJGB_XLXSCLQD='N' ");
                                SQL.Add("    ) ");
                                // The cost is the remapped product's XLXSCLQD cost multiplied by
                                // LJJDZ, so 30 × 2 gives 60, in unit sBJU003.
                                if (bHSBZ)
                                    SQL.Add(@" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBHSCB*V_XSBJJSJGB_LJJDZ  ,
                                                                            V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                                else
                                    SQL.Add(@" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBWSCB*V_XSBJJSJGB_LJJDZ  ,
                                                                            V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                                SQL.ParamByName("pID").Value = Id;
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                SQL.ParamByName("pCLQDJLDW").Value = sBJU003;
                                dberp.ExecSQL(SQL);
                                #endregion
                            }
                            else if (XLBJDUtils.GetCPLJGS() == "4")
                            {
                                SQL.Clear();
                                SQL.Add("merge into V_XSBJJSJGB tar ");
                                SQL.Add("using ");
                                SQL.Add("( ");
                                SQL.Add(" select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_JGBHSCB,XLXSCLQD_JGBWSCB");
                                SQL.Add("   from XLXSCLQD");
                                SQL.Add("  where exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID ");
                                SQL.Add("                  and V_XSBJJSJGB_QDXLXHID=XLXSCLQD_XLXHID and V_XSBJJSJGB_QDXLGGID=XLXSCLQD_XLGGID ");
                                SQL.Add("                  and V_XSBJJSJGB_QDXLBZID=XLXSCLQD_XLBZID and V_XSBJJSJGB_QDDYDJID=XLXSCLQD_DYDJID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                                SQL.Add("               )");
                                SQL.Add(" ) sor ");
                                SQL.Add(" on (V_XSBJJSJGB_ID=:pID ");
                                SQL.Add("     and V_XSBJJSJGB_BJDID=:pBJDID ");
                                SQL.Add("     and sor.XLXSCLQD_XLXHID=V_XSBJJSJGB_QDXLXHID ");
                                SQL.Add("     and sor.XLXSCLQD_XLGGID=V_XSBJJSJGB_QDXLGGID ");
                                SQL.Add("     and sor.XLXSCLQD_XLBZID=V_XSBJJSJGB_QDXLBZID ");
                                SQL.Add("     and sor.XLXSCLQD_DYDJID=V_XSBJJSJGB_QDDYDJID ");
                                SQL.Add("     and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' and V_XSBJJSJGB_XLXSCLQD='N' ");
                                SQL.Add("    ) ");
                                if (bHSBZ)
                                    SQL.Add(@" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBHSCB*V_XSBJJSJGB_CLCBYSJDZ  ,
                                                                            V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                                else
                                    SQL.Add(@" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBWSCB*V_XSBJJSJGB_CLCBYSJDZ  ,
                                                                            V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                                SQL.ParamByName("pID").Value = Id;
                                SQL.ParamByName("pBJDID").Value = sBJDID;
                                SQL.ParamByName("pCLQDJLDW").Value = sBJU003;
                                dberp.ExecSQL(SQL);
                            }
                            // Reset so that the unit step converts BJDHQCLCB from CLQDJLDW, set to
                            // sBJU003 above, into each row's JGBJLDW.
                            bFind = false;
                        }
                        else
                        {
                            // Every other sTJYS runs UpdateCLCB first and then reads XLXSCLQD by
                            // the staged rows' own ids, with no QD remapping and no multiplier.
                            // bFind is cleared afterwards for the same reason as above.
                            MaterialMarketPriceList.UpdateCLCB(dberp, SQL, sJGBID, "", "", nDotCLJD, sJSBLFS, sWHRID, sWHR, 0.0, sJGBIDS, "", "", 0.0, 0.0, sBJDID, startBJDXH, sBJDXHList, sBJU003);

                            SQL.Clear();
                            SQL.Add("merge into V_XSBJJSJGB tar ");
                            SQL.Add("using ");
                            SQL.Add("( ");
                            SQL.Add(" select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_JGBHSCB,XLXSCLQD_JGBWSCB");
                            SQL.Add("   from XLXSCLQD");
                            SQL.Add("  where exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID ");
                            SQL.Add("                  and V_XSBJJSJGB_XLXHID=XLXSCLQD_XLXHID and V_XSBJJSJGB_XLGGID=XLXSCLQD_XLGGID ");
                            SQL.Add("                  and V_XSBJJSJGB_XLBZID=XLXSCLQD_XLBZID and V_XSBJJSJGB_DYDJID=XLXSCLQD_DYDJID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                            SQL.Add("               )");
                            SQL.Add(" ) sor ");
                            SQL.Add(" on (V_XSBJJSJGB_ID=:pID ");
                            SQL.Add("     and V_XSBJJSJGB_BJDID=:pBJDID ");
                            SQL.Add("     and sor.XLXSCLQD_XLXHID=V_XSBJJSJGB_XLXHID ");
                            SQL.Add("     and sor.XLXSCLQD_XLGGID=V_XSBJJSJGB_XLGGID ");
                            SQL.Add("     and sor.XLXSCLQD_XLBZID=V_XSBJJSJGB_XLBZID ");
                            SQL.Add("     and sor.XLXSCLQD_DYDJID=V_XSBJJSJGB_DYDJID ");
                            SQL.Add("     and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                            SQL.Add("    ) ");
                            if (bHSBZ)
                                SQL.Add(" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBHSCB,V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                            else
                                SQL.Add(" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBWSCB,V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW");
                            SQL.ParamByName("pID").Value = Id;
                            SQL.ParamByName("pBJDID").Value = sBJDID;
                            SQL.ParamByName("pCLQDJLDW").Value = sBJU003;
                            dberp.ExecSQL(SQL);
                            bFind = false;
                        }
                    }
                    #endregion
                }
                else
                {
                    //件格表：按材料询价结果计算
                    MaterialMarketPriceList.UpdateCLCB(dberp, SQL, sJGBID, "", "", 5, sJSBLFS, sWHRID, sWHR, 0.0, sJGBIDS, "", "", 0.0, 0.0, sBJDID, startBJDXH, sBJDXHList, sBJU003);

                    // In the JGE branch, UpdateCLCB runs with a fixed 5 digits. This merge then
                    // makes the XLXSCLQD cost the row's BJDHQCLCB, CLCB, JGBJJ and JGBBJ all at
                    // once, with both unit columns set to sBJU003.
                    SQL.Clear();
                    SQL.Add("merge into V_XSBJJSJGB tar ");
                    SQL.Add("using ");
                    SQL.Add("( ");
                    SQL.Add(" select XLXSCLQD_XLXHID,XLXSCLQD_XLGGID,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID,XLXSCLQD_JGBHSCB,XLXSCLQD_JGBWSCB");
                    SQL.Add("   from XLXSCLQD");
                    SQL.Add("  where exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID ");
                    SQL.Add("                  and V_XSBJJSJGB_XLXHID=XLXSCLQD_XLXHID and V_XSBJJSJGB_XLGGID=XLXSCLQD_XLGGID ");
                    SQL.Add("                  and V_XSBJJSJGB_XLBZID=XLXSCLQD_XLBZID and V_XSBJJSJGB_DYDJID=XLXSCLQD_DYDJID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                    SQL.Add("               )");
                    SQL.Add(" ) sor ");
                    SQL.Add(" on (V_XSBJJSJGB_ID=:pID ");
                    SQL.Add("     and V_XSBJJSJGB_BJDID=:pBJDID ");
                    SQL.Add("     and sor.XLXSCLQD_XLXHID=V_XSBJJSJGB_XLXHID ");
                    SQL.Add("     and sor.XLXSCLQD_XLGGID=V_XSBJJSJGB_XLGGID ");
                    SQL.Add("     and sor.XLXSCLQD_XLBZID=V_XSBJJSJGB_XLBZID ");
                    SQL.Add("     and sor.XLXSCLQD_DYDJID=V_XSBJJSJGB_DYDJID ");
                    SQL.Add("     and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                    SQL.Add("    ) ");
                    if (bHSBZ)
                        SQL.Add(@" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBHSCB,V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW,
                                               V_XSBJJSJGB_CLCB=XLXSCLQD_JGBHSCB,V_XSBJJSJGB_JGBJJ=XLXSCLQD_JGBHSCB,V_XSBJJSJGB_JGBBJ=XLXSCLQD_JGBHSCB,V_XSBJJSJGB_JGBJLDW=:pCLQDJLDW");
                    else
                        SQL.Add(@" when matched then update set V_XSBJJSJGB_BJDHQCLCB=XLXSCLQD_JGBWSCB,V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW,
                                               V_XSBJJSJGB_CLCB=XLXSCLQD_JGBWSCB,V_XSBJJSJGB_JGBJJ=XLXSCLQD_JGBWSCB,V_XSBJJSJGB_JGBBJ=XLXSCLQD_JGBWSCB,V_XSBJJSJGB_JGBJLDW=:pCLQDJLDW");
                    SQL.ParamByName("pID").Value = Id;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    SQL.ParamByName("pCLQDJLDW").Value = sBJU003;
                    dberp.ExecSQL(SQL);
                    // bFind is true because both unit columns already equal sBJU003, so the
                    // BJDHQCLCB conversion is skipped.
                    bFind = true;
                    #region 询价计算的件格
                    DataSet dsJGE = new DataSet();
                    XLBJDUtils.GetdsJGBYZ_JGE(sJGBID, ref dsJGE);
                    // The JGE step runs only when rows exist and sJGBTJYSS is '1'. Otherwise
                    // AddXLXSBJDJJYZ runs instead.
                    if ((dsJGE.Tables[0].Rows.Count > 0) && sJGBTJYSS.Equals("1"))
                    {
                        // This call passes 5 digits and an empty sJGBIDS, unlike the call in the
                        // price-list branch.
                        CalcUpdateJGBBJ_JGE(dberp, SQL, dsJGE, Id, sBJDID, sMXBH, sJGBID, 5, sJSBLFS, sWHRID, sWHR, "");
                        sjejsxsJZ = "";
                        for (int yz = 0; yz < dsJGE.Tables[0].Rows.Count; yz++)
                        {
                            if (dsJGE.Tables[0].Rows[yz]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                            {
                                sjejsxsJZ += dsJGE.Tables[0].Rows[yz]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                            }
                        }
                        sjejsxsJZ = sjejsxsJZ.TrimEnd(',');
                    }
                    else
                    {
                        AddXLXSBJDJJYZ(dberp, SQL, Id, sBJDID, sMXBH, sJGBID, sJGBIDS, "", "", "", "", "", "");
                    }
                    #endregion
                }
                #endregion
                #region 66、计量单位换算并更新报价单
                // sDJZ is rebuilt from the XNBJDWTD keys as a SQL list such as ('A','B'). It lets
                // two units from that list convert at 1.0 when no more specific case matched
                // first.
                string sDJZ = "";
                #region 66-1、报价单材料成本换算到价格表计量单位
                // Runs only while bFind is false. BJDHQCLCB is multiplied by HSBL, the factor from
                // CLQDJLDW to JGBJLDW; for example, 5000 per KM with JGBJLDW 'M' gives 5000 ×
                // 0.001 = 5 per M. The first matching WHEN wins, so the specific pairs listed
                // earlier take precedence over the grouped cases. A pair that no case covers gives
                // HSBL 0.0, which zeroes the value.
                if (!bFind)
                {
                    SQL.Clear();
                    SQL.Add("merge into V_XSBJJSJGB tar ");
                    SQL.Add("using ");
                    SQL.Add("( ");
                    SQL.Add(" select V_XSBJJSJGB_BJDXH as BJDXH,V_XSBJJSJGB_BJDHQCLCB as BJDHQCLCB,V_XSBJJSJGB_JGBJJ as JGBJJ,V_XSBJJSJGB_JGBBJ as JGBBJ,");
                    SQL.Add("        (");
                    SQL.Add("        case when upper(V_XSBJJSJGB_CLQDJLDW) in ('KM', '千米') and V_XSBJJSJGB_JGBJLDW in ('M', '米') then 0.001");
                    SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in ('M', '米') and V_XSBJJSJGB_JGBJLDW in ('Km', '千米') then 1000.0");
                    SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in ('M', '米') and V_XSBJJSJGB_JGBJLDW in ('M', '米')    then 1.0");
                    SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in ('KM', '千米') and V_XSBJJSJGB_JGBJLDW in ('Km', '千米') then 1.0");
                    sDJZ = "(";
                    foreach (string sJLDW in XNBJDWTD.Keys)
                    {
                        // For each dictionary unit with factor f: KM to the unit uses 0.001 × f, M
                        // to the unit uses f, the unit to Km uses 1000/f, and the unit to M uses
                        // 1/f.
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) in ('KM', '千米') and V_XSBJJSJGB_JGBJLDW='{0}' then 0.001*{1} ", sJLDW, XNBJDWTD[sJLDW]));
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) in ('M', '米') and V_XSBJJSJGB_JGBJLDW='{0}' then {1} ", sJLDW, XNBJDWTD[sJLDW]));
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) = '{0}' and V_XSBJJSJGB_JGBJLDW in ('Km', '千米') then 1000.0/{1} ", sJLDW, XNBJDWTD[sJLDW]));
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) = '{0}' and V_XSBJJSJGB_JGBJLDW in ('M', '米') then 1.0/{1} ", sJLDW, XNBJDWTD[sJLDW]));
                        sDJZ += "'" + sJLDW + "',";
                    }
                    sDJZ = sDJZ.TrimEnd(',');
                    sDJZ += ")";
                    // In this step two different dictionary units have no direct case, so any pair
                    // of them falls to this grouped case and converts at 1.0.
                    SQL.Add(@"             when upper(V_XSBJJSJGB_CLQDJLDW) in " + sDJZ + " and V_XSBJJSJGB_JGBJLDW in " + sDJZ + " then 1.0");
                    // Weight units convert among themselves by factors of 1000; for example, a
                    // price per T re-expressed per Kg is multiplied by 0.001.
                    SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and V_XSBJJSJGB_JGBJLDW in ('Kg', '千克', '公斤') then 0.001");
                    SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and V_XSBJJSJGB_JGBJLDW in ('T', '吨') then 1000.0");
                    SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and V_XSBJJSJGB_JGBJLDW in ('Kg', '千克', '公斤') then 1.0");
                    SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and V_XSBJJSJGB_JGBJLDW in ('T', '吨') then 1.0");
                    // Length-to-weight cases exist only when sBJU003 is KM or 千米, or M or 米; any
                    // other sBJU003 leaves those pairs at 0.0. Under KM, CLZL acts as Kg per Km:
                    // Kg to Km multiplies by CLZL, so 20 per Kg with CLZL 800 gives 16000 per Km.
                    // Km to Kg divides by CLZL and yields 0 when CLZL is 0.
                    if (sBJU003.ToUpper().Equals("KM") || sBJU003.ToUpper().Equals("千米"))
                    {
                        SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KM', '千米') and V_XSBJJSJGB_JGBJLDW in ('Kg', '千克', '公斤') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else 1.0/V_XSBJJSJGB_CLZL end)");
                        SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('M', '米') and V_XSBJJSJGB_JGBJLDW in ('Kg', '千克', '公斤') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else (1.0/V_XSBJJSJGB_CLZL)*1000.0 end)");
                        SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and V_XSBJJSJGB_JGBJLDW in ('Km', '千米') then V_XSBJJSJGB_CLZL");
                        SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KM', '千米') and V_XSBJJSJGB_JGBJLDW in ('T', '吨') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else (1.0/V_XSBJJSJGB_CLZL)*1000.0 end)");
                        SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('M', '米') and V_XSBJJSJGB_JGBJLDW in ('T', '吨') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else (1.0/V_XSBJJSJGB_CLZL)* 1000.0*1000.0 end)");
                        SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and V_XSBJJSJGB_JGBJLDW in ('Km', '千米') then V_XSBJJSJGB_CLZL");
                        SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and V_XSBJJSJGB_JGBJLDW in ('Km', '千米') then V_XSBJJSJGB_CLZL/1000.0");
                        SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and V_XSBJJSJGB_JGBJLDW in ('M', '米') then V_XSBJJSJGB_CLZL/1000.0");
                        SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and V_XSBJJSJGB_JGBJLDW in ('M', '米') then V_XSBJJSJGB_CLZL/1000.0/1000.0");
                        foreach (string sJLDW in XNBJDWTD.Keys)
                        {
                            SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and V_XSBJJSJGB_JGBJLDW='{0}' then {1}*V_XSBJJSJGB_CLZL/1000.0 ", sJLDW, XNBJDWTD[sJLDW]));
                            SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and V_XSBJJSJGB_JGBJLDW='{0}' then {1}*V_XSBJJSJGB_CLZL/1000.0/1000.0 ", sJLDW, XNBJDWTD[sJLDW]));
                            SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) = '{0}' and V_XSBJJSJGB_JGBJLDW in ('KG', '千克', '公斤') then 1000.0/V_XSBJJSJGB_CLZL/{1} ", sJLDW, XNBJDWTD[sJLDW]));
                            SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) = '{0}' and V_XSBJJSJGB_JGBJLDW in ('T', '吨') then 1000.0*1000.0/V_XSBJJSJGB_CLZL/{1} ", sJLDW, XNBJDWTD[sJLDW]));
                        }
                    }
                    else if (sBJU003.ToUpper().Equals("米") || sBJU003.ToUpper().Equals("M"))
                    {
                        SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KM', '千米') and V_XSBJJSJGB_JGBJLDW in ('Kg', '千克', '公斤') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else (1.0/V_XSBJJSJGB_CLZL)*(1/1000.0) end)");
                        SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('M', '米') and V_XSBJJSJGB_JGBJLDW in ('Kg', '千克', '公斤') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else 1.0/V_XSBJJSJGB_CLZL end)");
                        SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and V_XSBJJSJGB_JGBJLDW in ('Km', '千米') then V_XSBJJSJGB_CLZL*1000.0");
                        SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KM', '千米') and V_XSBJJSJGB_JGBJLDW in ('T', '吨') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else (1.0/V_XSBJJSJGB_CLZL) end)");
                        SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('M', '米') and V_XSBJJSJGB_JGBJLDW in ('T', '吨') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else (1.0/V_XSBJJSJGB_CLZL)*1000.0 end)");
                        SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and V_XSBJJSJGB_JGBJLDW in ('Km', '千米') then V_XSBJJSJGB_CLZL*1000.0");
                        SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and V_XSBJJSJGB_JGBJLDW in ('Km', '千米') then V_XSBJJSJGB_CLZL");
                        SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and V_XSBJJSJGB_JGBJLDW in ('M', '米') then V_XSBJJSJGB_CLZL");
                        SQL.Add("         when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and V_XSBJJSJGB_JGBJLDW in ('M', '米') then V_XSBJJSJGB_CLZL/1000.0");
                        foreach (string sJLDW in XNBJDWTD.Keys)
                        {
                            SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and V_XSBJJSJGB_JGBJLDW='{0}' then {1}*V_XSBJJSJGB_CLZL ", sJLDW, XNBJDWTD[sJLDW]));
                            SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and V_XSBJJSJGB_JGBJLDW='{0}' then {1}*V_XSBJJSJGB_CLZL/1000.0 ", sJLDW, XNBJDWTD[sJLDW]));
                            SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) = '{0}' and V_XSBJJSJGB_JGBJLDW in ('KG', '千克', '公斤') then 1/V_XSBJJSJGB_CLZL/{1} ", sJLDW, XNBJDWTD[sJLDW]));
                            SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) = '{0}' and V_XSBJJSJGB_JGBJLDW in ('T', '吨') then 1000.0/V_XSBJJSJGB_CLZL/{1} ", sJLDW, XNBJDWTD[sJLDW]));
                        }
                    }
                    // Equal units outside the known length and weight names convert at 1.0. The
                    // extra conditions keep dictionary units out of this catch-all, so those units
                    // fall to their own cases or to 0.0.
                    SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW)=upper(V_XSBJJSJGB_JGBJLDW) and upper(V_XSBJJSJGB_CLQDJLDW) not in ('M','KM','米','千米','KG','T','千克','公斤','吨') ");
                    SQL.Add("                  and V_XSBJJSJGB_JGBJLDW not in ('M','Km','米','千米','Kg','T','千克','公斤','吨') ");//防止特例
                    foreach (string sDLDW in XNBJDWTD.Keys)
                    {
                        SQL.Add(string.Format("and V_XSBJJSJGB_JGBJLDW<>'{0}' ", sDLDW));//防止特例
                    }
                    SQL.Add("             then 1.0 else 0.0");
                    SQL.Add("         end ");
                    SQL.Add("        ) as HSBL,V_XSBJJSJGB_CLQDJLDW");
                    SQL.Add("   from V_XSBJJSJGB");
                    SQL.Add("  where V_XSBJJSJGB_ID=:pID");
                    SQL.Add("    and V_XSBJJSJGB_BJDID=:pBJDID ");
                    SQL.Add(" ) sor ");
                    SQL.Add(" on (V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_BJDXH=BJDXH and V_XSBJJSJGB_ID=:pID  )");
                    // BJDHQCLCB is always converted here. JGBJJ and JGBBJ are converted only when
                    // sABJDQCJSBJ is 'Y' and sJGBJJLY is 'A', whose costing path copied BJDHQCLCB
                    // into them before the conversion.
                    SQL.Add(" when matched then update set V_XSBJJSJGB_BJDHQCLCB= BJDHQCLCB*HSBL ");
                    if (sABJDQCJSBJ == "Y" && sJGBJJLY == "A")
                    {
                        SQL.Add(",V_XSBJJSJGB_JGBJJ= JGBJJ*HSBL ");
                        SQL.Add(",V_XSBJJSJGB_JGBBJ= JGBBJ*HSBL ");
                    }
                    SQL.ParamByName("pID").Value = Id;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);
                }
                #endregion
                #region 66-2、批量更新到报价表中
                // Writes every staged row of the run back to its XLXSBJDMX row with the same
                // sBJDID and XH. Prices are converted from JGBJLDW into the row's own
                // XLXSBJDMX_JLDW with an HSBL built like the one above. A staged row whose
                // XLXSBJDMX row no longer exists finds no match and writes nothing.
                SQL.Clear();
                SQL.Add("merge into XLXSBJDMX tar ");
                SQL.Add("using ");
                SQL.Add("( ");
                SQL.Add(" select V_XSBJJSJGB_BJDXH as BJDXH,V_XSBJJSJGB_BJDHQCLCB as BJDHQCLCB,V_XSBJJSJGB_CLCB as CLCB,V_XSBJJSJGB_JGBJJ as JGBJJ,V_XSBJJSJGB_JGBBJ as JGBBJ,V_XSBJJSJGB_WGCPBZ as WGCPBZ,V_XSBJJSJGB_JGFBZ as JGFBZ,");
                SQL.Add("        (");
                SQL.Add("        case when upper(V_XSBJJSJGB_JGBJLDW) in ('KM', '千米') and XLXSBJDMX_JLDW in ('M', '米') then 0.001");
                SQL.Add("             when upper(V_XSBJJSJGB_JGBJLDW) in ('M', '米') and XLXSBJDMX_JLDW in ('Km', '千米') then 1000.0");
                SQL.Add("             when upper(V_XSBJJSJGB_JGBJLDW) in ('M', '米') and XLXSBJDMX_JLDW in ('M', '米')    then 1.0");
                SQL.Add("             when upper(V_XSBJJSJGB_JGBJLDW) in ('KM', '千米') and XLXSBJDMX_JLDW in ('Km', '千米') then 1.0");
                sDJZ = "(";
                foreach (string sJLDW in XNBJDWTD.Keys)
                {
                    SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) in ('KM', '千米') and XLXSBJDMX_JLDW='{0}' then 0.001*{1} ", sJLDW, XNBJDWTD[sJLDW]));
                    SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) in ('M', '米') and XLXSBJDMX_JLDW='{0}' then {1} ", sJLDW, XNBJDWTD[sJLDW]));
                    SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) = '{0}' and XLXSBJDMX_JLDW in ('Km', '千米') then 1000.0/{1} ", sJLDW, XNBJDWTD[sJLDW]));
                    SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) = '{0}' and XLXSBJDMX_JLDW in ('M', '米') then 1.0/{1} ", sJLDW, XNBJDWTD[sJLDW]));
                    sDJZ += "'" + sJLDW + "',";
                }
                sDJZ = sDJZ.TrimEnd(',');
                sDJZ += ")";
                // Unlike in the step above, two different dictionary units convert directly here:
                // from unit A to unit B the factor is f(B)/f(A), so factors 2 and 8 give 4. These
                // cases come before the grouped 1.0 case, so only equal dictionary units still
                // reach it.
                foreach (string sJLDWA in XNBJDWTD.Keys)
                    foreach (string sJLDWB in XNBJDWTD.Keys)
                        if (sJLDWA != sJLDWB)
                            SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) = '{0}' and XLXSBJDMX_JLDW='{1}' then 1.0*{3}/{2} ", sJLDWA, sJLDWB, XNBJDWTD[sJLDWA], XNBJDWTD[sJLDWB]));
                SQL.Add(@"             when upper(V_XSBJJSJGB_JGBJLDW) in " + sDJZ + " and XLXSBJDMX_JLDW in " + sDJZ + " then 1.0");
                SQL.Add("             when upper(V_XSBJJSJGB_JGBJLDW) in ('T', '吨') and XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then 0.001");
                SQL.Add("             when upper(V_XSBJJSJGB_JGBJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW in ('T', '吨') then 1000.0");
                SQL.Add("             when upper(V_XSBJJSJGB_JGBJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then 1.0");
                SQL.Add("             when upper(V_XSBJJSJGB_JGBJLDW) in ('T', '吨') and XLXSBJDMX_JLDW in ('T', '吨') then 1.0");
                if (sBJU003.ToUpper().Equals("KM") || sBJU003.ToUpper().Equals("千米"))
                {
                    SQL.Add("         when upper(V_XSBJJSJGB_JGBJLDW) in ('KM', '千米') and XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else 1.0/V_XSBJJSJGB_CLZL end)");
                    SQL.Add("         when upper(V_XSBJJSJGB_JGBJLDW) in ('M', '米') and XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else (1.0/V_XSBJJSJGB_CLZL)*1000.0 end)");
                    SQL.Add("         when upper(V_XSBJJSJGB_JGBJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW in ('Km', '千米') then V_XSBJJSJGB_CLZL");
                    SQL.Add("         when upper(V_XSBJJSJGB_JGBJLDW) in ('KM', '千米') and XLXSBJDMX_JLDW in ('T', '吨') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else (1.0/V_XSBJJSJGB_CLZL)*1000.0 end)");
                    SQL.Add("         when upper(V_XSBJJSJGB_JGBJLDW) in ('M', '米') and XLXSBJDMX_JLDW in ('T', '吨') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else (1.0/V_XSBJJSJGB_CLZL)* 1000.0*1000.0 end)");
                    SQL.Add("         when upper(V_XSBJJSJGB_JGBJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW in ('Km', '千米') then V_XSBJJSJGB_CLZL");
                    SQL.Add("         when upper(V_XSBJJSJGB_JGBJLDW) in ('T', '吨') and XLXSBJDMX_JLDW in ('Km', '千米') then V_XSBJJSJGB_CLZL/1000.0");
                    SQL.Add("         when upper(V_XSBJJSJGB_JGBJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW in ('M', '米') then V_XSBJJSJGB_CLZL/1000.0");
                    SQL.Add("         when upper(V_XSBJJSJGB_JGBJLDW) in ('T', '吨') and XLXSBJDMX_JLDW in ('M', '米') then V_XSBJJSJGB_CLZL/1000.0/1000.0");
                    foreach (string sJLDW in XNBJDWTD.Keys)
                    {
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW='{0}' then {1}*V_XSBJJSJGB_CLZL/1000.0 ", sJLDW, XNBJDWTD[sJLDW]));
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) in ('T', '吨') and XLXSBJDMX_JLDW='{0}' then {1}*V_XSBJJSJGB_CLZL/1000.0/1000.0 ", sJLDW, XNBJDWTD[sJLDW]));
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) = '{0}' and XLXSBJDMX_JLDW in ('KG', '千克', '公斤') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else 1000.0/V_XSBJJSJGB_CLZL/{1} end) ", sJLDW, XNBJDWTD[sJLDW]));
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) = '{0}' and XLXSBJDMX_JLDW in ('T', '吨') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else 1000.0*1000.0/V_XSBJJSJGB_CLZL/{1} end) ", sJLDW, XNBJDWTD[sJLDW]));
                    }
                }
                else if (sBJU003.ToUpper().Equals("米") || sBJU003.ToUpper().Equals("M"))
                {
                    SQL.Add("         when upper(V_XSBJJSJGB_JGBJLDW) in ('KM', '千米') and XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else (1.0/V_XSBJJSJGB_CLZL)*(1/1000.0) end)");
                    SQL.Add("         when upper(V_XSBJJSJGB_JGBJLDW) in ('M', '米') and XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else 1.0/V_XSBJJSJGB_CLZL end)");
                    SQL.Add("         when upper(V_XSBJJSJGB_JGBJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW in ('Km', '千米') then V_XSBJJSJGB_CLZL*1000.0");
                    SQL.Add("         when upper(V_XSBJJSJGB_JGBJLDW) in ('KM', '千米') and XLXSBJDMX_JLDW in ('T', '吨') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else (1.0/V_XSBJJSJGB_CLZL) end)");
                    SQL.Add("         when upper(V_XSBJJSJGB_JGBJLDW) in ('M', '米') and XLXSBJDMX_JLDW in ('T', '吨') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else (1.0/V_XSBJJSJGB_CLZL)*1000.0 end)");
                    SQL.Add("         when upper(V_XSBJJSJGB_JGBJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW in ('Km', '千米') then V_XSBJJSJGB_CLZL*1000.0");
                    SQL.Add("         when upper(V_XSBJJSJGB_JGBJLDW) in ('T', '吨') and XLXSBJDMX_JLDW in ('Km', '千米') then V_XSBJJSJGB_CLZL");
                    SQL.Add("         when upper(V_XSBJJSJGB_JGBJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW in ('M', '米') then V_XSBJJSJGB_CLZL");
                    SQL.Add("         when upper(V_XSBJJSJGB_JGBJLDW) in ('T', '吨') and XLXSBJDMX_JLDW in ('M', '米') then V_XSBJJSJGB_CLZL/1000.0");
                    foreach (string sJLDW in XNBJDWTD.Keys)
                    {
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW='{0}' then {1}*V_XSBJJSJGB_CLZL ", sJLDW, XNBJDWTD[sJLDW]));
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) in ('T', '吨') and XLXSBJDMX_JLDW='{0}' then {1}*V_XSBJJSJGB_CLZL/1000.0 ", sJLDW, XNBJDWTD[sJLDW]));
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) = '{0}' and XLXSBJDMX_JLDW in ('KG', '千克', '公斤') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else 1/V_XSBJJSJGB_CLZL/{1} end) ", sJLDW, XNBJDWTD[sJLDW]));
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) = '{0}' and XLXSBJDMX_JLDW in ('T', '吨') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else 1000.0/V_XSBJJSJGB_CLZL/{1} end) ", sJLDW, XNBJDWTD[sJLDW]));
                    }
                }
                SQL.Add("             when upper(V_XSBJJSJGB_JGBJLDW)=upper(XLXSBJDMX_JLDW) and upper(V_XSBJJSJGB_JGBJLDW) not in ('M','KM','米','千米','KG','T','千克','公斤','吨') ");
                SQL.Add("                  and XLXSBJDMX_JLDW not in ('M','Km','米','千米','Kg','T','千克','公斤','吨') ");//防止特例
                foreach (string sDLDW in XNBJDWTD.Keys)
                {
                    SQL.Add(string.Format("and XLXSBJDMX_JLDW<>'{0}' ", sDLDW));//防止特例
                }
                SQL.Add("             then 1.0 else 0.0");
                SQL.Add("         end ");
                SQL.Add("        ) as HSBL,V_XSBJJSJGB_JGBJLDW ");
                SQL.Add("   from V_XSBJJSJGB");
                // The left join supplies XLXSBJDMX_JLDW and the adjustment flags for each staged
                // row. The target match then requires that row to exist.
                SQL.Add("   left join XLXSBJDMX on XLXSBJDMX_BJDID=V_XSBJJSJGB_BJDID and XLXSBJDMX_XH=V_XSBJJSJGB_BJDXH");
                SQL.Add("  where V_XSBJJSJGB_ID=:pID");
                SQL.Add("    and V_XSBJJSJGB_BJDID=:pBJDID");
                SQL.Add(" ) sor ");
                SQL.Add(" on (XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=BJDXH)");

                // With sBJU018 'Y', length units and 卷 are multiplied first and then rounded to
                // nDotCLJD digits, while other units are rounded first and then multiplied, so
                // their result can carry more digits. Example at 5 digits with HSBL 1000:
                // 12.345678 gives 12345.678 for a length unit, but 12.34568 × 1000 = 12345.68
                // otherwise. Without sBJU018, every value is rounded first and then multiplied.
                if (sBJU018.Equals("Y"))
                {
                    SQL.Add(@" when matched then update set XLXSBJDMX_CLCB= case when upper(V_XSBJJSJGB_JGBJLDW) in ('M','米','KM','千米','卷') then RoundFix(CLCB*HSBL," + nDotCLJD.ToString() + ") else RoundFix(CLCB," + nDotCLJD.ToString() + ")*HSBL end,");
                    SQL.Add(@"                              XLXSBJDMX_JGBJJ= case when upper(V_XSBJJSJGB_JGBJLDW) in ('M','米','KM','千米','卷') then RoundFix(JGBJJ*HSBL," + nDotCLJD.ToString() + ") else RoundFix(JGBJJ," + nDotCLJD.ToString() + ")*HSBL end ,");
                    SQL.Add(@"                              XLXSBJDMX_JGBBJ= case when upper(V_XSBJJSJGB_JGBJLDW) in ('M','米','KM','千米','卷') then RoundFix(JGBBJ*HSBL," + nDotCLJD.ToString() + ") else RoundFix(JGBBJ," + nDotCLJD.ToString() + ")*HSBL end,");
                    // Every written row gets JGBBJTZ 'N', the current server time in JGBBJGXSJ,
                    // and BJLY 'JGBBJ'.
                    SQL.Add("                              XLXSBJDMX_JGBBJTZ = 'N', XLXSBJDMX_JGBBJGXSJ=:pJGBBJGXSJ,");
                    SQL.Add("                              XLXSBJDMX_BJLY='JGBBJ',");
                    // Outside JGE, a row whose BJDHQCLCBTZ is 'Y' keeps its BJDHQCLCB. Under JGE
                    // the value is always overwritten and BJDHQCLCBTZ is reset to 'N'. In this
                    // clause only M, 米, KM and 千米 count as length units.
                    if (!sMXBH.Equals("JGE"))
                    {
                        SQL.Add(@"                          XLXSBJDMX_BJDHQCLCB= case when isnull(XLXSBJDMX_BJDHQCLCBTZ,'N') = 'Y' THEN XLXSBJDMX_BJDHQCLCB ELSE case when upper(V_XSBJJSJGB_JGBJLDW) in ('M','米','KM','千米') then RoundFix(BJDHQCLCB*HSBL," + nDotCLJD.ToString() + ") else RoundFix(BJDHQCLCB," + nDotCLJD.ToString() + ")*HSBL end END,");
                    }
                    else
                    {
                        SQL.Add(@"                          XLXSBJDMX_BJDHQCLCB= case when upper(V_XSBJJSJGB_JGBJLDW) in ('M','米','KM','千米','卷') then RoundFix(BJDHQCLCB*HSBL," + nDotCLJD.ToString() + ") else RoundFix(BJDHQCLCB," + nDotCLJD.ToString() + ")*HSBL end,");
                        SQL.Add("                          XLXSBJDMX_BJDHQCLCBTZ = 'N',");
                    }
                }
                else
                {
                    SQL.Add(" when matched then update set XLXSBJDMX_CLCB=RoundFix(CLCB," + nDotCLJD.ToString() + ")*HSBL,");
                    SQL.Add("                              XLXSBJDMX_JGBJJ=RoundFix(JGBJJ," + nDotCLJD.ToString() + ")*HSBL,");
                    SQL.Add("                              XLXSBJDMX_JGBBJ=RoundFix(JGBBJ," + nDotCLJD.ToString() + ")*HSBL,");
                    SQL.Add("                              XLXSBJDMX_JGBBJTZ = 'N',XLXSBJDMX_JGBBJGXSJ=:pJGBBJGXSJ,");
                    SQL.Add("                              XLXSBJDMX_BJLY='JGBBJ',");
                    if (!sMXBH.Equals("JGE"))
                    {
                        SQL.Add("                          XLXSBJDMX_BJDHQCLCB=case when isnull(XLXSBJDMX_BJDHQCLCBTZ,'N') = 'Y' THEN XLXSBJDMX_BJDHQCLCB ELSE RoundFix(BJDHQCLCB," + nDotCLJD.ToString() + ")*HSBL END,");
                    }
                    else
                    {
                        SQL.Add("                          XLXSBJDMX_BJDHQCLCB=RoundFix(BJDHQCLCB," + nDotCLJD.ToString() + ")*HSBL,");
                        SQL.Add("                          XLXSBJDMX_BJDHQCLCBTZ = 'N',");
                    }
                }

                // The WGCPBZ and JGFBZ flags found in this run are written back, so a row newly
                // listed in XLWGCP or matched in the JGF list is marked on XLXSBJDMX as well.
                SQL.Add("                              XLXSBJDMX_WGCPBZ=WGCPBZ,");
                SQL.Add("                              XLXSBJDMX_JGFBZ=JGFBZ");

                SQL.ParamByName("pID").Value = Id;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                // A second server-time read, which can differ from dtNow by however long the run
                // took.
                SQL.ParamByName("pJGBBJGXSJ").Value = MISproUtils.GetServerTime();
                dberp.ExecSQL(SQL);
                #endregion
                #region 66-3、件格计算的计价材料列换算
                // Runs only when a JGE calculation collected 'JJ' ids. Each named XLXSBJDJJYZ_YZZ
                // column is multiplied by a factor from sBJU003 to the row's XLXSBJDMX_JLDW. Kg
                // uses 1/CLZL and T uses 1000/CLZL, both 0 when CLZL is 0. Under KM, M uses 0.001
                // and Km uses 1; under M, M uses 1 and Km uses 1000. Any other unit gives 0.0.
                if(!sjejsxsJZ.Trim().Equals(""))
                {
                    SQL.Clear();
                    SQL.Add("merge into XLXSBJDJJYZ tar ");
                    SQL.Add("using ");
                    SQL.Add("( ");
                    SQL.Add(" select V_XSBJJSJGB_BJDXH as BJDXH,");
                    SQL.Add("        (case when XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then (case when V_XSBJJSJGB_CLZL=0 then 0 else 1.0/V_XSBJJSJGB_CLZL end)");
                    SQL.Add("             when XLXSBJDMX_JLDW in ('T', '吨') then (case when V_XSBJJSJGB_CLZL=0 then 0 else (1.0/V_XSBJJSJGB_CLZL)*1000.0 end)");
                    if (sBJU003.ToUpper().Equals("KM") || sBJU003.ToUpper().Equals("千米"))
                    {
                        SQL.Add("         when XLXSBJDMX_JLDW in ('M', '米') then 0.001");
                        SQL.Add("         when XLXSBJDMX_JLDW in ('Km', '千米') then 1.0");
                        foreach (string sDLDW in XNBJDWTD.Keys)
                        {
                            SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then 0.001*{1} ", sDLDW, XNBJDWTD[sDLDW]));
                        }
                    }
                    else if (sBJU003.ToUpper().Equals("米") || sBJU003.ToUpper().Equals("M"))
                    {
                        SQL.Add("         when XLXSBJDMX_JLDW in ('M', '米') then 1.0");
                        SQL.Add("         when XLXSBJDMX_JLDW in ('Km', '千米') then 1000.0");
                        foreach (string sDLDW in XNBJDWTD.Keys)
                        {
                            SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then {1} ", sDLDW, XNBJDWTD[sDLDW]));
                        }
                    }
                    SQL.Add("             else 0.0 ");
                    SQL.Add("         end ");
                    SQL.Add("        ) as HSBL");
                    SQL.Add("   from V_XSBJJSJGB");
                    SQL.Add("   left join XLXSBJDMX on XLXSBJDMX_BJDID=V_XSBJJSJGB_BJDID and XLXSBJDMX_XH=V_XSBJJSJGB_BJDXH");
                    SQL.Add("  where V_XSBJJSJGB_ID=:pID");
                    SQL.Add("    and V_XSBJJSJGB_BJDID=:pBJDID");
                    SQL.Add(" ) sor ");
                    SQL.Add(" on (XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH=BJDXH)");
                    SQL.Add(" when matched then update set ");
                    // Ids become column suffixes once 'JZ' is removed, so 'JZ2,JZ5' updates
                    // XLXSBJDJJYZ_YZZ2 and XLXSBJDJJYZ_YZZ5. The first id is always used, and
                    // later blank entries are skipped.
                    string[] sYZ = sjejsxsJZ.Split(',');
                    SQL.Add(string.Format("XLXSBJDJJYZ_YZZ{0}=XLXSBJDJJYZ_YZZ{0}*HSBL", sYZ[0].Trim().Replace("JZ","")));
                    for (int yz = 1; yz < sYZ.Length; yz++)
                    {
                        if (!sYZ[yz].Trim().Equals(""))
                        {
                            SQL.Add(string.Format(",XLXSBJDJJYZ_YZZ{0}=XLXSBJDJJYZ_YZZ{0}*HSBL", sYZ[yz].Trim().Replace("JZ", "")));
                        }
                    }
                    SQL.ParamByName("pID").Value = Id;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);
                }
                #endregion
                #region 66-4、报价单材料重量
                // Only ReCalc and Copy refresh XLXSBJDMX_CLZL, which becomes BJSL × DWCLZL. DWCLZL
                // is CLZL, rounded to 6 digits, expressed per unit of the row, while Kg gives 1
                // and T gives 1000 regardless of CLZL. Example with sBJU003 'KM': unit M and CLZL
                // 850 give 0.85, and BJSL 200 then gives 170. Units not covered give 0.
                if ((Act == CalcAction.ReCalc) || Act == CalcAction.Copy)
                {
                    SQL.Clear();
                    SQL.Add("merge into XLXSBJDMX tar ");
                    SQL.Add("using ");
                    SQL.Add("( ");
                    SQL.Add(" select V_XSBJJSJGB_BJDXH as BJDXH,");
                    SQL.Add("        (case when XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then 1.0");
                    SQL.Add("             when XLXSBJDMX_JLDW in ('T', '吨') then 1000.0");
                    if (sBJU003.ToUpper().Equals("KM") || sBJU003.ToUpper().Equals("千米"))
                    {
                        SQL.Add("         when XLXSBJDMX_JLDW in ('M', '米') then RoundFix(V_XSBJJSJGB_CLZL,6)*0.001");
                        SQL.Add("         when XLXSBJDMX_JLDW in ('Km', '千米') then RoundFix(V_XSBJJSJGB_CLZL,6)");
                        foreach (string sDLDW in XNBJDWTD.Keys)
                        {
                            SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then RoundFix(V_XSBJJSJGB_CLZL,6)*0.001*{1} ", sDLDW, XNBJDWTD[sDLDW]));
                        }
                    }
                    else if (sBJU003.ToUpper().Equals("米") || sBJU003.ToUpper().Equals("M"))
                    {
                        SQL.Add("         when XLXSBJDMX_JLDW in ('Km', '千米') then RoundFix(V_XSBJJSJGB_CLZL,6)*1000.0");
                        SQL.Add("         when XLXSBJDMX_JLDW in ('M', '米') then RoundFix(V_XSBJJSJGB_CLZL,6)");
                        foreach (string sDLDW in XNBJDWTD.Keys)
                        {
                            SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then RoundFix(V_XSBJJSJGB_CLZL,6)*{1} ", sDLDW, XNBJDWTD[sDLDW]));
                        }
                    }
                    SQL.Add("             else 0.0 ");
                    SQL.Add("         end ");
                    SQL.Add("        ) as DWCLZL");
                    SQL.Add("   from V_XSBJJSJGB");
                    SQL.Add("   left join XLXSBJDMX on XLXSBJDMX_BJDID=V_XSBJJSJGB_BJDID and XLXSBJDMX_XH=V_XSBJJSJGB_BJDXH");
                    SQL.Add("  where V_XSBJJSJGB_ID=:pID");
                    SQL.Add("    and V_XSBJJSJGB_BJDID=:pBJDID");
                    SQL.Add(" ) sor ");
                    SQL.Add(" on (XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=BJDXH)");
                    SQL.Add(" when matched then update set XLXSBJDMX_CLZL=XLXSBJDMX_BJSL*DWCLZL");
                    SQL.ParamByName("pID").Value = Id;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);
                    // CalcQuoteDetailRatios runs for the whole sBJDID after the weights are
                    // written, and only for these two actions.
                    CalcQuoteDetailRatios(dberp, SQL, sBJDID);
                }
                #endregion
                #endregion
            }
            catch (Exception e)
            {
                // An exception inside the try ends up only as its message in sErrMsg, and the
                // method returns normally. Statements executed before the failure are not undone
                // here.
                sErrMsg = e.Message;
            }
            finally
            {
                // Always deletes this run's staged rows, whether the run succeeded or failed. An
                // exception thrown by this delete itself leaves the finally block and reaches the
                // caller.
                SQL.Clear();
                SQL.Add("delete from V_XSBJJSJGB ");
                SQL.Add("  where V_XSBJJSJGB_ID=:pID");
                SQL.Add("    and V_XSBJJSJGB_BJDID=:pBJDID");
                SQL.ParamByName("pID").Value = Id;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);
            }
        }
        #endregion
    }
}
