/*
 * Recomputes the cost and price columns of the XLXSBJDMX lines of one sBJDID, using a scratch
 * table, V_XSBJJSJGB, whose rows for this call share the id nID. Selected lines are reset and
 * copied into the scratch table with their CLZL. They are then priced from the first JGF price
 * table valid on sBJRQ and flagged against XLWGCP. Lines carrying neither flag are priced from
 * V_XLXSCLQDCB, after RecalculateMaterialCosts has run on a second scratch set keyed by nVID and a
 * timestamp. After CalcUpdateJGBBJ_JGE or AddXLXSBJDJJYZ, each scratch price is converted from its
 * price unit to the line's own unit by a generated SQL CASE ratio, rounded, and merged back, and
 * XLXSBJDJJYZ values are rescaled the same way. Failures come back through sErrMsg instead of
 * being thrown, and the nID scratch rows are deleted in finally.
 */
using System;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using System.Collections.Generic;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDCalcUtils
    {
        /// <summary>
        /// Every step reuses the one SqlBuilder, so each one Clears it and rebinds its parameters
        /// before ExecSQL. A non-blank sBJDXHList and a non-zero startBJDXH narrow the lines
        /// touched. sBJU003 is the unit every scratch price is first expressed in, sBJU002 gives
        /// the rounding digits, and sBJU018 'Y' selects metre-column pricing and a different
        /// rounding order.
        /// </summary>
        public static void RecalculateBidCosts(TDatabase dberp, SqlBuilder SQL, string sBJDID, int startBJDXH, bool bHSBZ, string sBJRQ,
            string sJGBID, string sMXBH, string sJGBIDS, string sJSBLFS, string sBJFLID, string sJGBTJYSS,
            string sBJU002, string sBJU003, string sBJU018, string sWHRID, string sWHR, string sBJDXHList,
            ref string sErrMsg)
        {
            // Tags every scratch row this call writes. Each later statement on V_XSBJJSJGB filters
            // by nID together with sBJDID, so rows under other ids are left alone, and finally
            // deletes by the same pair.
            int nID = CMISproDataBase.NewID("DBERP", "V_XSBJJSJGB");
            // Custom length units with multipliers: in the generated CASE branches, a per-metre
            // price times the value gives the price for that unit. Keys get single quotes doubled
            // because string.Format pastes them into SQL string literals.
            Dictionary<string, double> dictCLDW = new Dictionary<string, double>();
            foreach (KeyValuePair<string, double> kvCLDW in XLBJDUtils.GetLenJLDWTD())
                dictCLDW[kvCLDW.Key.Replace("'", "''")] = kvCLDW.Value;
            // sJJLY and sABJDHQJSBJ are read only by the condition that decides whether the
            // optional BJDHQCLCB rescale also changes JGBJJ and JGBBJ.
            string sJJLY = XLBJDUtils.GetPriceRecordById(sJGBID).ReferenceSource;
            string sABJDHQJSBJ = XLBJDUtils.GetBJFLXX(sBJFLID).XLXSBJFL_ABJDHQJSBJ;
            try
            {
                #region 去除特种品及进过计算的线缆
                // Resets TZCPBJ and CLCBJCLSDBZ on the selected lines; lines already flagged
                // WGCPBZ or JGFBZ keep their values.
                SQL.Clear();
                SQL.Add("update XLXSBJDMX set XLXSBJDMX_TZCPBJ=0,XLXSBJDMX_CLCBJCLSDBZ='N' ");
                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
                if (!sBJDXHList.Trim().Equals(""))
                    SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                // A startBJDXH of 0 means no lower bound on the line number.
                if (startBJDXH != 0)
                {
                    SQL.Add("   and XLXSBJDMX_XH>=:pstartBJDXH");
                    SQL.ParamByName("pstartBJDXH").Value = startBJDXH;
                }
                SQL.Add("   and XLXSBJDMX_WGCPBZ<>'Y' and XLXSBJDMX_JGFBZ<>'Y'");
                if (sMXBH.Equals("JGE"))
                {//切换机构时，为了给人工改价免予查询之用
                    SQL.Add(" and isnull(XLXSBJDMX_BJLY,' ')<>'SSJGBBJ' ");
                }
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);
                #endregion

                #region 取出单价，存处至单价文件(需根据机构表中的线型、单位、品种这些因子来取单价)
                // Server time stored as the timestamp of each scratch row.
                DateTime dDT = MISproUtils.GetServerTime();
                SQL.Clear();
                // Copies each selected line into the scratch table, keyed by its line number and
                // four ids, with both flags 'N' and unit sBJU003. The left join to XLXSCLQD under
                // WPID 'ZZZZ' supplies CLZL (0.0 when nothing matches) and the Y/N column. A line
                // matching several XLXSCLQD rows yields one scratch row per match.
                SQL.Add("insert into V_XSBJJSJGB(V_XSBJJSJGB_ID,V_XSBJJSJGB_TIMESTAMP,V_XSBJJSJGB_BJDID,V_XSBJJSJGB_BJDXH,V_XSBJJSJGB_XLXHID,V_XSBJJSJGB_XLGGID,V_XSBJJSJGB_XLBZID,V_XSBJJSJGB_DYDJID,V_XSBJJSJGB_WGCPBZ,V_XSBJJSJGB_JGFBZ,V_XSBJJSJGB_CLZL,V_XSBJJSJGB_XLXSCLQD,V_XSBJJSJGB_JGBJLDW) ");
                SQL.Add("select :pID,:pTime,XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,'N','N',isnull(XLXSCLQD_CLZL,0.0),case when XLXSCLQD_XLXHID is null then 'N' else 'Y' end as HasCLQD,:pJGBJLDW ");
                SQL.Add("  from XLXSBJDMX");
                SQL.Add(" left join XLXSCLQD on XLXSCLQD_XLXHID=XLXSBJDMX_XLXHID and XLXSCLQD_XLGGID=XLXSBJDMX_XLGGID and XLXSCLQD_XLBZID=XLXSBJDMX_XLBZID and XLXSCLQD_DYDJID=XLXSBJDMX_DYDJID and XLXSCLQD_WPID='ZZZZ'");
                SQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
                if (!sBJDXHList.Trim().Equals(""))
                    SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
                if (startBJDXH != 0)
                {
                    SQL.Add("   and XLXSBJDMX_XH>=:pstartBJDXH");
                    SQL.ParamByName("pstartBJDXH").Value = startBJDXH;
                }
                SQL.Add("   and XLXSBJDMX_WGCPBZ<>'Y' and XLXSBJDMX_JGFBZ<>'Y'  ");
                // Unlike the reset above, the copy excludes SSJGBBJ lines whatever sMXBH is. So
                // outside JGE those lines are reset but not repriced.
                SQL.Add(" and isnull(XLXSBJDMX_BJLY,' ')<>'SSJGBBJ' ");
                SQL.ParamByName("pID").Value = nID;
                SQL.ParamByName("pJGBJLDW").Value = sBJU003;
                SQL.ParamByName("pTime").Value = dDT;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);

                // Number of digits passed to RoundFix. A blank sBJU002 gives 5, and parsed values
                // are clamped into 0..8, so "12" gives 8 and "-3" gives 0.
                int nBZXS = string.IsNullOrEmpty(sBJU002) ? 5 : CMISproConvert.StrToInt(sBJU002);
                if (nBZXS < 0) nBZXS = 0;
                else if (nBZXS > 8) nBZXS = 8;

                // bHSWSBZ gates the optional rescale further down. sJZYZM collects the YZID values
                // whose XLXSBJDJJYZ columns are rescaled at the end.
                bool bHSWSBZ = false;
                string sJZYZM = "";

                #region 报价规则标记为F时，计算规格分价
                SQL.Clear();
                // Finds JGF price tables valid on sBJRQ: start on or before it, end empty or on or
                // after it. If several qualify, only the first row, the lowest JGBID, is used.
                SQL.Add("select XLXSJGB_JGBID from XLXSJGB ");
                SQL.Add(" where XLXSJGB_MXBH='JGF' and XLXSJGB_YXQS<=:pBJRQ");
                SQL.Add("   and (XLXSJGB_YXQZ is null or XLXSJGB_YXQZ>=:pBJRQ)");
                SQL.Add(" order by XLXSJGB_JGBID");
                SQL.ParamByName("pBJRQ").Value = sBJRQ;
                DataSet dsTmp = dberp.OpenDataSet(SQL);
                if (dsTmp.Tables[0].Rows.Count > 0)
                {
                    string sJGFID = dsTmp.Tables[0].Rows[0]["XLXSJGB_JGBID"].ToString().Trim();
                    SQL.Clear();
                    SQL.Add("merge into V_XSBJJSJGB tar ");
                    SQL.Add("using ");
                    SQL.Add("( ");
                    // With sBJU018 'Y', detail rows in M, 米, Km or 千米 read the M-suffixed price
                    // columns and report unit 'M', so the later conversion treats them as metre
                    // prices. Other units keep the plain columns and their own unit.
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
                    // The match covers only this run's scratch rows for sBJDID with the same four
                    // ids, so every line of that combination receives the same price.
                    SQL.Add("on (V_XSBJJSJGB_ID=:pID ");
                    SQL.Add("    and V_XSBJJSJGB_BJDID=:pBJDID");
                    SQL.Add("    and V_XSBJJSJGB_XLXHID=XLXSJGBMX_XLXHID");
                    SQL.Add("    and V_XSBJJSJGB_XLGGID=XLXSJGBMX_XLGGID");
                    SQL.Add("    and V_XSBJJSJGB_XLBZID=XLXSJGBMX_XLBZID");
                    SQL.Add("    and V_XSBJJSJGB_DYDJID=XLXSJGBMX_DYDJID");
                    SQL.Add("   ) ");
                    // bHSBZ selects the HS columns, otherwise the WS ones. The JJ value goes into
                    // BJDHQCLCB, CLCB and JGBJJ, the BJ value into JGBBJ, and the table's unit
                    // into both unit columns.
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
                        SQL.Add("                             V_XSBJJSJGB_JGFBZ='Y'");
                    }
                    SQL.ParamByName("pJGFID").Value = sJGFID;
                    SQL.ParamByName("pID").Value = nID;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);

                    bHSWSBZ = true;
                }

                #region 计算物规
                // Flags scratch rows whose four ids appear in XLWGCP. This step is independent of
                // the JGF step, so a row can carry both flags, and either flag keeps it out of the
                // V_XLXSCLQDCB pricing below.
                SQL.Clear();
                SQL.Add(@"update V_XSBJJSJGB
                            SET V_XSBJJSJGB_WGCPBZ='Y'
                            WHERE V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID
                            AND EXISTS(SELECT 1 FROM XLWGCP WHERE V_XSBJJSJGB_XLXHID=XLWGCP_XLXHID AND V_XSBJJSJGB_XLGGID=XLWGCP_XLGGID 
                            AND V_XSBJJSJGB_XLBZID=XLWGCP_XLBZID AND V_XSBJJSJGB_DYDJID=XLWGCP_DYDJID)
                        ");
                SQL.ParamByName("pID").Value = nID;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);
                #endregion

                #endregion

                #endregion

                DateTime dTime = MISproUtils.GetServerTime();
                // The second scratch set uses the largest existing id plus one and the time dTime.
                // The merge and the delete below match on both values.
                int nVID = CMISproDataBase.GetMaxXH("DBERP", "V_XLXSCLQDCB", "V_XLXSCLQDCB_ID", "") + 1;
                SQL.Clear();
                // distinct leaves one row per id combination, however many lines share it.
                SQL.Add(@"insert into V_XLXSCLQDCB(V_XLXSCLQDCB_ID,V_XLXSCLQDCB_TIMESTAMP,V_XLXSCLQDCB_XLXHID,V_XLXSCLQDCB_XLGGID,V_XLXSCLQDCB_XLBZID,V_XLXSCLQDCB_DYDJID)
                                select distinct :pVID,:pTIME,V_XSBJJSJGB_XLXHID,V_XSBJJSJGB_XLGGID,V_XSBJJSJGB_XLBZID,V_XSBJJSJGB_DYDJID
                                from V_XSBJJSJGB
                                where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID= :pBJDID ");
                SQL.ParamByName("pVID").Value = nVID;
                SQL.ParamByName("pTIME").Value = dTime;
                SQL.ParamByName("pID").Value = nID;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);

                // The merge below reads HSCLCB and WSCLCB from the rows keyed by nVID and dTime,
                // so this call has to come between the insert and that merge.
                RecalculateMaterialCosts(dberp, SQL, sBJDID, sJGBID, nVID);

                // Writes the V_XLXSCLQDCB cost into scratch rows with neither WGCPBZ nor JGFBZ
                // set. Both the subquery and the ON clause repeat that test, so prices set from
                // JGF or flagged by XLWGCP are not overwritten. All four price columns get the
                // same HS or WS cost, and both unit columns get sBJU003.
                SQL.Clear();
                SQL.Add("merge into V_XSBJJSJGB tar ");
                SQL.Add("using ");
                SQL.Add("( ");
                SQL.Add(" select V_XLXSCLQDCB_XLXHID,V_XLXSCLQDCB_XLGGID,V_XLXSCLQDCB_XLBZID,V_XLXSCLQDCB_DYDJID,V_XLXSCLQDCB_HSCLCB,V_XLXSCLQDCB_WSCLCB");
                SQL.Add("   from V_XLXSCLQDCB");
                SQL.Add(@"  where V_XLXSCLQDCB_ID = :pVID and V_XLXSCLQDCB_TIMESTAMP =:pTIME and exists(select 1 from V_XSBJJSJGB where V_XSBJJSJGB_ID=:pID and V_XSBJJSJGB_BJDID=:pBJDID 
                                                  and V_XSBJJSJGB_XLXHID=V_XLXSCLQDCB_XLXHID and V_XSBJJSJGB_XLGGID=V_XLXSCLQDCB_XLGGID 
                                                  and V_XSBJJSJGB_XLBZID=V_XLXSCLQDCB_XLBZID and V_XSBJJSJGB_DYDJID=V_XLXSCLQDCB_DYDJID and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' 
                                               )");
                SQL.Add(") sor ");
                SQL.Add(" on (V_XSBJJSJGB_ID=:pID ");
                SQL.Add("     and V_XSBJJSJGB_BJDID=:pBJDID ");
                SQL.Add("     and sor.V_XLXSCLQDCB_XLXHID=V_XSBJJSJGB_XLXHID ");
                SQL.Add("     and sor.V_XLXSCLQDCB_XLGGID=V_XSBJJSJGB_XLGGID ");
                SQL.Add("     and sor.V_XLXSCLQDCB_XLBZID=V_XSBJJSJGB_XLBZID ");
                SQL.Add("     and sor.V_XLXSCLQDCB_DYDJID=V_XSBJJSJGB_DYDJID ");
                SQL.Add("     and V_XSBJJSJGB_WGCPBZ<>'Y' and V_XSBJJSJGB_JGFBZ<>'Y' ");
                SQL.Add("    ) ");
                // Same HS or WS choice as in the JGF merge, driven by bHSBZ.
                if (bHSBZ)
                {
                    SQL.Add(" when matched then update set V_XSBJJSJGB_BJDHQCLCB=V_XLXSCLQDCB_HSCLCB,V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW,");
                    SQL.Add("               V_XSBJJSJGB_CLCB=V_XLXSCLQDCB_HSCLCB,V_XSBJJSJGB_JGBJJ=V_XLXSCLQDCB_HSCLCB,V_XSBJJSJGB_JGBBJ=V_XLXSCLQDCB_HSCLCB,V_XSBJJSJGB_JGBJLDW=:pCLQDJLDW");
                }
                else
                {
                    SQL.Add(" when matched then update set V_XSBJJSJGB_BJDHQCLCB=V_XLXSCLQDCB_WSCLCB,V_XSBJJSJGB_CLQDJLDW=:pCLQDJLDW,");
                    SQL.Add("               V_XSBJJSJGB_CLCB=V_XLXSCLQDCB_WSCLCB,V_XSBJJSJGB_JGBJJ=V_XLXSCLQDCB_WSCLCB,V_XSBJJSJGB_JGBBJ=V_XLXSCLQDCB_WSCLCB,V_XSBJJSJGB_JGBJLDW=:pCLQDJLDW");
                }
                SQL.ParamByName("pVID").Value = nVID;
                SQL.ParamByName("pTIME").Value = dTime;
                SQL.ParamByName("pID").Value = nID;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                SQL.ParamByName("pCLQDJLDW").Value = sBJU003;
                dberp.ExecSQL(SQL);

                bHSWSBZ = true;

                SQL.Clear();
                // Removes the second scratch set right after use; pID here carries nVID, not nID.
                SQL.Add("delete from V_XLXSCLQDCB where V_XLXSCLQDCB_ID=:pID and V_XLXSCLQDCB_TIMESTAMP=:pTIME ");
                SQL.ParamByName("pID").Value = nVID;
                SQL.ParamByName("pTIME").Value = dTime;
                dberp.ExecSQL(SQL);

                // The JGE path runs only when sJGBID yields rows and sJGBTJYSS is "1". Otherwise
                // AddXLXSBJDJJYZ is called with blank trailing arguments and sJZYZM stays empty.
                DataSet dstmpJGBYZ_JGE = new DataSet();
                XLBJDUtils.GetdsJGBYZ_JGE(sJGBID, ref dstmpJGBYZ_JGE);
                if (dstmpJGBYZ_JGE.Tables[0].Rows.Count > 0 && sJGBTJYSS.Equals("1"))
                {
                    // Called before the write-back, so any change it makes to the nID scratch rows
                    // of sBJDID is carried into XLXSBJDMX.
                    CalcUpdateJGBBJ_JGE(dberp, SQL, dstmpJGBYZ_JGE, nID, sBJDID, sMXBH, sJGBID, nBZXS, sJSBLFS, sWHRID, sWHR, "");
                    sJZYZM = "";
                    // Builds a comma list of YZID for rows whose JJFS is "JJ". For example, rows
                    // JZ1 (JJ), JZ2 (other) and JZ5 (JJ) give "JZ1,JZ5", and TrimEnd drops the
                    // trailing comma.
                    for (int m = 0; m < dstmpJGBYZ_JGE.Tables[0].Rows.Count; m++)
                    {
                        if (dstmpJGBYZ_JGE.Tables[0].Rows[m]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                        {
                            sJZYZM = sJZYZM + dstmpJGBYZ_JGE.Tables[0].Rows[m]["XLXSJGBYZ_YZID"].ToString().Trim() + ",";
                        }
                    }
                    sJZYZM = sJZYZM.TrimEnd(',');
                }
                else
                {
                    AddXLXSBJDJJYZ(dberp, SQL, nID, sBJDID, sMXBH, sJGBID, sJGBIDS, "", "", "", "", "", "");
                }
                #region 按航化差重新折算:底价管理中对分离出来的底价单独做处理
                string sHSBL = "";
                string[] aClDW;
                string sClDW;

                // When bHSWSBZ is false, rescales each scratch row's BJDHQCLCB by a ratio from
                // CLQDJLDW to JGBJLDW. The CASE layout is the same as in the write-back below, and
                // pairs that match no branch get 0.0.
                if (!bHSWSBZ)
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
                    sHSBL = "(";
                    foreach (string sCLDW in dictCLDW.Keys)
                    {
                        sClDW = sCLDW;
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) in ('KM', '千米') and V_XSBJJSJGB_JGBJLDW='{0}' then 0.001*{1} ", sClDW, dictCLDW[sClDW]));
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) in ('M', '米') and V_XSBJJSJGB_JGBJLDW='{0}' then {1} ", sClDW, dictCLDW[sClDW]));
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) = '{0}' and V_XSBJJSJGB_JGBJLDW in ('Km', '千米') then 1000.0/{1} ", sClDW, dictCLDW[sClDW]));
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) = '{0}' and V_XSBJJSJGB_JGBJLDW in ('M', '米') then 1.0/{1} ", sClDW, dictCLDW[sClDW]));
                        sHSBL = sHSBL + "'" + sClDW + "'" + ",";
                    }
                    sHSBL = sHSBL.TrimEnd(',');
                    sHSBL += ")";
                    SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in " + sHSBL + " and V_XSBJJSJGB_JGBJLDW in " + sHSBL + " then 1.0");

                    SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and V_XSBJJSJGB_JGBJLDW in ('Kg', '千克', '公斤') then 0.001");
                    SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and V_XSBJJSJGB_JGBJLDW in ('T', '吨') then 1000.0");
                    SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and V_XSBJJSJGB_JGBJLDW in ('Kg', '千克', '公斤') then 1.0");
                    SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and V_XSBJJSJGB_JGBJLDW in ('T', '吨') then 1.0");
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
                        foreach (string sCLDW in dictCLDW.Keys)
                        {
                            sClDW = sCLDW;
                            SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and V_XSBJJSJGB_JGBJLDW='{0}' then {1}*V_XSBJJSJGB_CLZL/1000.0 ", sClDW, dictCLDW[sClDW]));
                            SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and V_XSBJJSJGB_JGBJLDW='{0}' then {1}*V_XSBJJSJGB_CLZL/1000.0/1000.0 ", sClDW, dictCLDW[sClDW]));
                            SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) = '{0}' and V_XSBJJSJGB_JGBJLDW in ('KG', '千克', '公斤') then 1000.0/V_XSBJJSJGB_CLZL/{1} ", sClDW, dictCLDW[sClDW]));
                            SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) = '{0}' and V_XSBJJSJGB_JGBJLDW in ('T', '吨') then 1000.0*1000.0/V_XSBJJSJGB_CLZL/{1} ", sClDW, dictCLDW[sClDW]));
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
                        foreach (string sCLDW in dictCLDW.Keys)
                        {
                            sClDW = sCLDW;
                            SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) in ('KG', '千克', '公斤') and V_XSBJJSJGB_JGBJLDW='{0}' then {1}*V_XSBJJSJGB_CLZL ", sClDW, dictCLDW[sClDW]));
                            SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) in ('T', '吨') and V_XSBJJSJGB_JGBJLDW='{0}' then {1}*V_XSBJJSJGB_CLZL/1000.0 ", sClDW, dictCLDW[sClDW]));
                            SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) = '{0}' and V_XSBJJSJGB_JGBJLDW in ('KG', '千克', '公斤') then 1/V_XSBJJSJGB_CLZL/{1} ", sClDW, dictCLDW[sClDW]));
                            SQL.Add(string.Format(" when upper(V_XSBJJSJGB_CLQDJLDW) = '{0}' and V_XSBJJSJGB_JGBJLDW in ('T', '吨') then 1000.0/V_XSBJJSJGB_CLZL/{1} ", sClDW, dictCLDW[sClDW]));
                        }
                    }
                    SQL.Add("             when upper(V_XSBJJSJGB_CLQDJLDW)=upper(V_XSBJJSJGB_JGBJLDW) and upper(V_XSBJJSJGB_CLQDJLDW) not in ('M','KM','米','千米','KG','T','千克','公斤','吨') ");
                    SQL.Add("                  and V_XSBJJSJGB_JGBJLDW not in ('M','Km','米','千米','Kg','T','千克','公斤','吨') ");
                    foreach (string sCLDW in dictCLDW.Keys)
                    {
                        sClDW = sCLDW;
                        SQL.Add(string.Format("and V_XSBJJSJGB_JGBJLDW<>'{0}' ", sClDW));
                    }
                    SQL.Add("             then 1.0 else 0.0");
                    SQL.Add("         end ");
                    SQL.Add("        ) as HSBL,V_XSBJJSJGB_CLQDJLDW");
                    SQL.Add("   from V_XSBJJSJGB");
                    SQL.Add("  where V_XSBJJSJGB_ID=:pID");
                    SQL.Add("    and V_XSBJJSJGB_BJDID=:pBJDID");
                    SQL.Add(" ) sor ");
                    SQL.Add(" on (V_XSBJJSJGB_BJDID=:pBJDID and V_XSBJJSJGB_BJDXH=BJDXH and V_XSBJJSJGB_ID=:pID  )");
                    SQL.Add(" when matched then update set V_XSBJJSJGB_BJDHQCLCB= BJDHQCLCB*HSBL ");
                    //符合条件加上更新基价和不基价
                    if (sABJDHQJSBJ == "Y" && sJJLY == "A")
                    {
                        SQL.Add(",V_XSBJJSJGB_JGBJJ= JGBJJ*HSBL ");
                        SQL.Add(",V_XSBJJSJGB_JGBBJ= JGBBJ*HSBL ");
                    }
                    SQL.ParamByName("pID").Value = nID;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);
                }
                #endregion

                #region 取出来的单价存处到报价单线缆材料中

                // Writes the scratch prices back to XLXSBJDMX, converting each from
                // V_XSBJJSJGB_JGBJLDW to the line's XLXSBJDMX_JLDW by the ratio HSBL. The left
                // join brings the line's unit into the source row. A CASE takes its first matching
                // WHEN, so the order of the generated branches decides the ratio.
                SQL.Clear();
                SQL.Add("merge into XLXSBJDMX tar ");
                SQL.Add("using ");
                SQL.Add("( ");
                SQL.Add(" select V_XSBJJSJGB_BJDXH as BJDXH,V_XSBJJSJGB_BJDHQCLCB as BJDHQCLCB,V_XSBJJSJGB_CLCB as CLCB,V_XSBJJSJGB_JGBJJ as JGBJJ,V_XSBJJSJGB_JGBBJ as JGBBJ,V_XSBJJSJGB_WGCPBZ as WGCPBZ,V_XSBJJSJGB_JGFBZ as JGFBZ,");
                SQL.Add("        (");
                // Length pairs: a per-km price becomes a per-metre price at 0.001, so 2500 per km
                // gives 2.5 per metre; the reverse direction uses 1000.
                SQL.Add("        case when upper(V_XSBJJSJGB_JGBJLDW) in ('KM', '千米') and XLXSBJDMX_JLDW in ('M', '米') then 0.001");
                SQL.Add("             when upper(V_XSBJJSJGB_JGBJLDW) in ('M', '米') and XLXSBJDMX_JLDW in ('Km', '千米') then 1000.0");
                SQL.Add("             when upper(V_XSBJJSJGB_JGBJLDW) in ('M', '米') and XLXSBJDMX_JLDW in ('M', '米')    then 1.0");
                SQL.Add("             when upper(V_XSBJJSJGB_JGBJLDW) in ('KM', '千米') and XLXSBJDMX_JLDW in ('Km', '千米') then 1.0");
                sHSBL = "(";
                // For each custom unit, km to unit is 0.001 times its multiplier and metre to unit
                // is the multiplier itself; the reverse directions divide by it. sHSBL gathers the
                // quoted keys into a SQL list such as ('A','B') for the catch-all below.
                foreach (string sCLDW in dictCLDW.Keys)
                {
                    sClDW = sCLDW;
                    SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) in ('KM', '千米') and XLXSBJDMX_JLDW='{0}' then 0.001*{1} ", sClDW, dictCLDW[sClDW]));
                    SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) in ('M', '米') and XLXSBJDMX_JLDW='{0}' then {1} ", sClDW, dictCLDW[sClDW]));
                    SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) = '{0}' and XLXSBJDMX_JLDW in ('Km', '千米') then 1000.0/{1} ", sClDW, dictCLDW[sClDW]));
                    SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) = '{0}' and XLXSBJDMX_JLDW in ('M', '米') then 1.0/{1} ", sClDW, dictCLDW[sClDW]));
                    sHSBL = sHSBL + "'" + sClDW + "'" + ",";
                }
                sHSBL = sHSBL.TrimEnd(',');
                sHSBL += ")";
                // Two different custom units convert by the ratio of their own factors. The same
                // custom unit on both sides converts at 1.
                foreach (string sCLDWA in dictCLDW.Keys)
                    foreach (string sCLDWB in dictCLDW.Keys)
                        if (sCLDWA != sCLDWB)
                            SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) = '{0}' and XLXSBJDMX_JLDW='{1}' then 1.0*{3}/{2} ", sCLDWA, sCLDWB, dictCLDW[sCLDWA], dictCLDW[sCLDWB]));
                // Comes after the custom pair branches, which for multipliers 100 on the price
                // side and 50 on the line side give 50/100 = 0.5. Placed earlier, this branch
                // would give 1.0 to every custom pair; here it only decides same-unit pairs.
                SQL.Add("             when upper(V_XSBJJSJGB_JGBJLDW) in " + sHSBL + " and XLXSBJDMX_JLDW in " + sHSBL + " then 1.0");

                // Weight pairs: tonne to kilogram is 0.001, kilogram to tonne 1000, and equal
                // weight units 1.0.
                SQL.Add("             when upper(V_XSBJJSJGB_JGBJLDW) in ('T', '吨') and XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then 0.001");
                SQL.Add("             when upper(V_XSBJJSJGB_JGBJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW in ('T', '吨') then 1000.0");
                SQL.Add("             when upper(V_XSBJJSJGB_JGBJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then 1.0");
                SQL.Add("             when upper(V_XSBJJSJGB_JGBJLDW) in ('T', '吨') and XLXSBJDMX_JLDW in ('T', '吨') then 1.0");
                // Length-to-weight pairs depend on CLZL and sBJU003. In this branch a per-km price
                // divided by CLZL gives the per-kg price: 5000 per km with CLZL 250 gives HSBL
                // 0.004, so 20 per kg. CLZL 0 yields ratio 0 on the guarded branches.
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
                    foreach (string sCLDW in dictCLDW.Keys)
                    {
                        sClDW = sCLDW;
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW='{0}' then {1}*V_XSBJJSJGB_CLZL/1000.0 ", sClDW, dictCLDW[sClDW]));
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) in ('T', '吨') and XLXSBJDMX_JLDW='{0}' then {1}*V_XSBJJSJGB_CLZL/1000.0/1000.0 ", sClDW, dictCLDW[sClDW]));
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) = '{0}' and XLXSBJDMX_JLDW in ('KG', '千克', '公斤') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else 1000.0/V_XSBJJSJGB_CLZL/{1} end) ", sClDW, dictCLDW[sClDW]));
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) = '{0}' and XLXSBJDMX_JLDW in ('T', '吨') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else 1000.0*1000.0/V_XSBJJSJGB_CLZL/{1} end) ", sClDW, dictCLDW[sClDW]));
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
                    foreach (string sCLDW in dictCLDW.Keys)
                    {
                        sClDW = sCLDW;
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) in ('KG', '千克', '公斤') and XLXSBJDMX_JLDW='{0}' then {1}*V_XSBJJSJGB_CLZL ", sClDW, dictCLDW[sClDW]));
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) in ('T', '吨') and XLXSBJDMX_JLDW='{0}' then {1}*V_XSBJJSJGB_CLZL/1000.0 ", sClDW, dictCLDW[sClDW]));
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) = '{0}' and XLXSBJDMX_JLDW in ('KG', '千克', '公斤') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else 1/V_XSBJJSJGB_CLZL/{1} end) ", sClDW, dictCLDW[sClDW]));
                        SQL.Add(string.Format(" when upper(V_XSBJJSJGB_JGBJLDW) = '{0}' and XLXSBJDMX_JLDW in ('T', '吨') then (case when V_XSBJJSJGB_CLZL = 0 then 0 else 1000.0/V_XSBJJSJGB_CLZL/{1} end) ", sClDW, dictCLDW[sClDW]));
                    }
                }
                // Last branch: identical units that are neither standard length or weight
                // spellings nor dictCLDW keys keep 1.0. Every other unmatched pair gets 0.0, which
                // zeroes the written prices.
                SQL.Add("             when upper(V_XSBJJSJGB_JGBJLDW)=upper(XLXSBJDMX_JLDW) and upper(V_XSBJJSJGB_JGBJLDW) not in ('M','KM','米','千米','KG','T','千克','公斤','吨') ");
                SQL.Add("                  and XLXSBJDMX_JLDW not in ('M','Km','米','千米','Kg','T','千克','公斤','吨') ");
                foreach (string sCLDW in dictCLDW.Keys)
                {
                    sClDW = sCLDW;
                    SQL.Add(string.Format("and XLXSBJDMX_JLDW<>'{0}' ", sClDW));
                }
                SQL.Add("             then 1.0 else 0.0");
                SQL.Add("         end ");
                SQL.Add("        ) as HSBL,V_XSBJJSJGB_JGBJLDW ");
                SQL.Add("   from V_XSBJJSJGB");
                SQL.Add("   left join XLXSBJDMX on XLXSBJDMX_BJDID=V_XSBJJSJGB_BJDID and XLXSBJDMX_XH=V_XSBJJSJGB_BJDXH");
                SQL.Add("  where V_XSBJJSJGB_ID=:pID");
                SQL.Add("    and V_XSBJJSJGB_BJDID=:pBJDID");
                SQL.Add(" ) sor ");
                // Each scratch row updates the detail line with the same XH in sBJDID.
                SQL.Add(" on (XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=BJDXH)");
                // With sBJU018 'Y', prices whose scratch unit is a length go through RoundFix(…,
                // nBZXS) after multiplying by HSBL. All other units are passed through RoundFix
                // first and then multiplied, so a factor such as 1000 is applied to the
                // already-rounded value.
                if (sBJU018.Equals("Y"))
                {
                    SQL.Add(" when matched then update set XLXSBJDMX_CLCB= case when upper(V_XSBJJSJGB_JGBJLDW) in ('M','米','KM','千米') then RoundFix(CLCB*HSBL," + nBZXS.ToString() + ") else RoundFix(CLCB," + nBZXS.ToString() + ")*HSBL end,");
                    SQL.Add("                              XLXSBJDMX_JGBJJ= case when upper(V_XSBJJSJGB_JGBJLDW) in ('M','米','KM','千米') then RoundFix(JGBJJ*HSBL," + nBZXS.ToString() + ") else RoundFix(JGBJJ," + nBZXS.ToString() + ")*HSBL end ,");
                    SQL.Add("                              XLXSBJDMX_JGBBJ= case when upper(V_XSBJJSJGB_JGBJLDW) in ('M','米','KM','千米') then RoundFix(JGBBJ*HSBL," + nBZXS.ToString() + ") else RoundFix(JGBBJ," + nBZXS.ToString() + ")*HSBL end,");
                    SQL.Add("                              XLXSBJDMX_JGBBJTZ = 'N', XLXSBJDMX_JGBBJGXSJ=:pJGBBJGXSJ,");
                    SQL.Add("                              XLXSBJDMX_BJLY='JGBBJ',");
                    // Outside JGE, a BJDHQCLCB whose BJDHQCLCBTZ is 'Y' keeps its current value.
                    // On JGE it is overwritten and the flag is reset to 'N'.
                    if (!sMXBH.Equals("JGE"))
                    {
                        SQL.Add("                          XLXSBJDMX_BJDHQCLCB= case when isnull(XLXSBJDMX_BJDHQCLCBTZ,'N') = 'Y' THEN XLXSBJDMX_BJDHQCLCB ELSE case when upper(V_XSBJJSJGB_JGBJLDW) in ('M','米','KM','千米') then RoundFix(BJDHQCLCB*HSBL," + nBZXS.ToString() + ") else RoundFix(BJDHQCLCB," + nBZXS.ToString() + ")*HSBL end END,");
                    }
                    else
                    {
                        SQL.Add("                          XLXSBJDMX_BJDHQCLCB= case when upper(V_XSBJJSJGB_JGBJLDW) in ('M','米','KM','千米') then RoundFix(BJDHQCLCB*HSBL," + nBZXS.ToString() + ") else RoundFix(BJDHQCLCB," + nBZXS.ToString() + ")*HSBL end,");
                        SQL.Add("                          XLXSBJDMX_BJDHQCLCBTZ = 'N',");
                    }
                }
                else
                {
                    // Without sBJU018 'Y', every price is passed through RoundFix first and then
                    // multiplied by HSBL, whatever its unit.
                    SQL.Add(" when matched then update set XLXSBJDMX_CLCB=RoundFix(CLCB," + nBZXS.ToString() + ")*HSBL,");
                    SQL.Add("                              XLXSBJDMX_JGBJJ=RoundFix(JGBJJ," + nBZXS.ToString() + ")*HSBL,");
                    SQL.Add("                              XLXSBJDMX_JGBBJ=RoundFix(JGBBJ," + nBZXS.ToString() + ")*HSBL,");
                    SQL.Add("                              XLXSBJDMX_JGBBJTZ = 'N',XLXSBJDMX_JGBBJGXSJ=:pJGBBJGXSJ,");
                    SQL.Add("                              XLXSBJDMX_BJLY='JGBBJ',");
                    if (!sMXBH.Equals("JGE"))
                    {
                        SQL.Add("                          XLXSBJDMX_BJDHQCLCB=case when isnull(XLXSBJDMX_BJDHQCLCBTZ,'N') = 'Y' THEN XLXSBJDMX_BJDHQCLCB ELSE RoundFix(BJDHQCLCB," + nBZXS.ToString() + ")*HSBL END,");
                    }
                    else
                    {
                        SQL.Add("                          XLXSBJDMX_BJDHQCLCB=RoundFix(BJDHQCLCB," + nBZXS.ToString() + ")*HSBL,");
                        SQL.Add("                          XLXSBJDMX_BJDHQCLCBTZ = 'N',");
                    }
                }
                // Copies the scratch WGCPBZ and JGFBZ flags to the line, and the reset and copy at
                // the top skip lines with either flag set to 'Y'.
                SQL.Add("                              XLXSBJDMX_WGCPBZ=WGCPBZ,");
                SQL.Add("                              XLXSBJDMX_JGFBZ=JGFBZ");
                SQL.ParamByName("pID").Value = nID;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                // JGBBJGXSJ takes a new server time read here rather than dDT.
                SQL.ParamByName("pJGBBJGXSJ").Value = MISproUtils.GetServerTime();
                dberp.ExecSQL(SQL);
                #endregion

                #region 计算技价原值
                // Runs only when the JGE path found at least one JJ entry. It rescales XLXSBJDJJYZ
                // values from sBJU003 to each line's unit.
                if (!sJZYZM.Trim().Equals(""))
                {//计算技价原值
                    SQL.Clear();
                    SQL.Add("merge into XLXSBJDJJYZ tar ");
                    SQL.Add("using ");
                    SQL.Add("( ");
                    SQL.Add(" select V_XSBJJSJGB_BJDXH as BJDXH,");
                    // Kg and T lines divide by CLZL, with CLZL 0 giving 0, and length lines follow
                    // sBJU003. With KM, a metre line gets 0.001 and a custom unit gets 0.001 times
                    // its multiplier; unmatched units get 0.0.
                    SQL.Add("        (case when XLXSBJDMX_JLDW in ('Kg', '千克', '公斤') then (case when V_XSBJJSJGB_CLZL=0 then 0 else 1.0/V_XSBJJSJGB_CLZL end)");
                    SQL.Add("             when XLXSBJDMX_JLDW in ('T', '吨') then (case when V_XSBJJSJGB_CLZL=0 then 0 else (1.0/V_XSBJJSJGB_CLZL)*1000.0 end)");
                    if (sBJU003.ToUpper().Equals("KM") || sBJU003.ToUpper().Equals("千米"))
                    {
                        SQL.Add("         when XLXSBJDMX_JLDW in ('M', '米') then 0.001");
                        SQL.Add("         when XLXSBJDMX_JLDW in ('Km', '千米') then 1.0");
                        foreach (string sCLDW in dictCLDW.Keys)
                        {
                            sClDW = sCLDW;
                            SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then 0.001*{1} ", sClDW, dictCLDW[sClDW]));
                        }
                    }
                    else if (sBJU003.ToUpper().Equals("米") || sBJU003.ToUpper().Equals("M"))
                    {
                        SQL.Add("         when XLXSBJDMX_JLDW in ('M', '米') then 1.0");
                        SQL.Add("         when XLXSBJDMX_JLDW in ('Km', '千米') then 1000.0");
                        foreach (string sCLDW in dictCLDW.Keys)
                        {
                            sClDW = sCLDW;
                            SQL.Add(string.Format(" when XLXSBJDMX_JLDW='{0}' then {1} ", sClDW, dictCLDW[sClDW]));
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
                    // Updates the XLXSBJDJJYZ row with the same sBJDID and line number.
                    SQL.Add(" on (XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH=BJDXH)");
                    SQL.Add(" when matched then update set ");

                    // Each entry names a column once "JZ" is removed, so "JZ5" sets
                    // XLXSBJDJJYZ_YZZ5 to itself times HSBL. The first entry opens the SET list
                    // without a comma, and later blank entries are skipped.
                    aClDW = sJZYZM.Split(',');
                    SQL.Add(string.Format("XLXSBJDJJYZ_YZZ{0}=XLXSBJDJJYZ_YZZ{0}*HSBL", aClDW[0].Trim().Replace("JZ", "")));
                    for (int m = 1; m < aClDW.Length; m++)
                    {
                        if (!aClDW[m].Trim().Equals(""))
                        {
                            SQL.Add(string.Format(",XLXSBJDJJYZ_YZZ{0}=XLXSBJDJJYZ_YZZ{0}*HSBL", aClDW[m].Trim().Replace("JZ", "")));
                        }
                    }
                    SQL.ParamByName("pID").Value = nID;
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    dberp.ExecSQL(SQL);
                }
                #endregion

            }
            catch (Exception E)
            {
                // Nothing is rethrown, so the caller learns of a failure only through sErrMsg;
                // later steps are skipped but the cleanup below still runs.
                sErrMsg = E.Message;
            }
            finally
            {
                // Runs on success and failure alike, so the call leaves no V_XSBJJSJGB rows for
                // nID and sBJDID.
                SQL.Clear();
                SQL.Add("delete from V_XSBJJSJGB ");
                SQL.Add("  where V_XSBJJSJGB_ID=:pID");
                SQL.Add("    and V_XSBJJSJGB_BJDID=:pBJDID");
                SQL.ParamByName("pID").Value = nID;
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);
            }
        }
	}
}
