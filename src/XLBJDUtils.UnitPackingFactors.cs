/*
 * Computes per-unit factor values for a quote line, looks up factor bounds, and reads price-table
 * factor values, all by querying the DBERP database through SqlBuilder and reading the first table
 * of each returned DataSet. GetBJDYZZK, GetBJDBZPFYZZ and GetBJDCPWJPFYZZ each return a dictionary
 * keyed by factor ID. In GetBJDYZZK only factors priced with method "JJ" are converted, while the
 * other two always convert. Conversion multiplies by the ratio from GetHSBL, then divides by one
 * plus the session option BJU055 read as a percentage, but only when IsCostIncluded is false for
 * the quote and that option is nonzero. GetMinYZZ, GetMaxYZZ and their B variants return bounds as
 * strings, empty when absent. GetJGBYZZ0 and GetJGBYZZ1 read price-table factor values with no
 * conversion.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        /// <summary>
        /// 计算报价单基本单元的因子值
        /// </summary>
        public static Dictionary<string, double> GetBJDYZZK(string sBJFLID, double fBJSL, string sBJDJLDW, string sBJU003, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sBJDID)
        {
            // Starts from the dictionary InitdicYZZ builds for the quote category; if the model
            // lookup below finds no row, that dictionary is returned unchanged.
            Dictionary<string, double> dicYZZ = InitdicYZZ(sBJFLID, "K");


            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DBERP);
            sql.Clear();
            sql.Add("select XLXHB_DTCLID from XLXHB where XLXHB_XLXHID=:pXLXHID  ");
            sql.ParamByName("pXLXHID").Value = sXLXHID;

            DataSet dset = DBERP.OpenDataSet(sql);
            CMISproSession session = CMISproSessionManager.GetCurrentSession();
            // The option is read as a percentage, so a value of 13 gives 0.13. An empty option
            // gives 0, which sets isHJ and skips the division further down. double.Parse throws on
            // a non-numeric option.
            double fYJSLV = string.IsNullOrEmpty(session.GetOption(100860000, "BJU055")) ? 0 : double.Parse(session.GetOption(100860000, "BJU055")) / 100;
            bool isHJ = fYJSLV == 0;
            // isBJDHS and isHJ together gate the division in both loops: it runs only when
            // IsCostIncluded is false and the rate is nonzero.
            bool isBJDHS = IsCostIncluded(sBJDID);
            if (dset.Tables[0].Rows.Count > 0)
            {
                // The first column of the first model row is matched against XLXSBJDYZZK_DTLX in
                // both factor queries below.
                string sDTLX = dset.Tables[0].Rows[0][0].ToString().Trim();
                // Stays 0 when XLXSCLQD has no matching row, which makes every factor value
                // produced by the two loops 0.
                double fZLpKG = 0;
                sql.Clear();
                sql.Add("select XLXSCLQD_CLZL from XLXSCLQD where XLXSCLQD_WPID='ZZZZ' and  XLXSCLQD_XLXHID=:pXLXHID  and  XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID");
                sql.ParamByName("pXLXHID").Value = sXLXHID;
                sql.ParamByName("pXLGGID").Value = sXLGGID;
                sql.ParamByName("pXLBZID").Value = sXLBZID;
                sql.ParamByName("pDYDJID").Value = sDYDJID;

                dset = DBERP.OpenDataSet(sql);

                if (dset.Tables[0].Rows.Count > 0)
                    fZLpKG = CMISproConvert.StrToFloat(dset.Tables[0].Rows[0][0].ToString().Trim());

                sql.Clear();
                // First pass: factor rows whose DYDJID is a single space, limited to BJD entries
                // of XLXSTZYZ and to factors linked to the quote category through XLXSBJFLYZ.
                sql.Add("select XLXSBJDYZZK_YZZ,XLXSBJDYZZK_YZID,XLXSTZYZ_JJFS from XLXSBJDYZZK,XLXSTZYZ");
                sql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZK_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZK_YZID and XLXSTZYZ_MXBH='BJD'");
                sql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
                sql.Add("   and XLXSBJDYZZK_DTLX =:pDTLX  and XLXSBJDYZZK_DYDJID =' ' ");
                sql.Add(" order by XLXSBJDYZZK_YZID");
                sql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
                sql.ParamByName("pDTLX").Value = sDTLX;

                dset = DBERP.OpenDataSet(sql);
                for (int i = 0; i < dset.Tables[0].Rows.Count; i++)
                {
                    // The stored value times fZLpKG, rounded to 6 decimals; for example 2.5 × 1.2
                    // = 3.0.
                    double fYZZ = NumberUtils.RoundX(CMISproConvert.StrToFloat(dset.Tables[0].Rows[i]["XLXSBJDYZZK_YZZ"].ToString()) * fZLpKG, 6);
                    //---20190414 Add 在计算单位之间的转换的时候基本单元的详细价格采用计量单位换算的方式计算
                    if (dset.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                    {
                        // Only JJ factors get the unit ratio and the optional division; for
                        // example 3.0 × ratio 1000 = 3000, and with a rate of 0.13 this becomes
                        // 3000 / 1.13 ≈ 2654.867257.
                        fYZZ *= GetHSBL(sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                        if (!isBJDHS && !isHJ)
                        {
                            fYZZ = NumberUtils.RoundX(fYZZ / (1 + fYJSLV), 6);
                        }
                    }
                    // Existing keys are overwritten, so a later row with the same factor ID
                    // replaces an earlier value, including one seeded by InitdicYZZ.
                    if (dicYZZ.ContainsKey(dset.Tables[0].Rows[i]["XLXSBJDYZZK_YZID"].ToString().Trim()))
                    {
                        dicYZZ[dset.Tables[0].Rows[i]["XLXSBJDYZZK_YZID"].ToString().Trim()] = fYZZ;
                    }
                    else
                    {
                        dicYZZ.Add(dset.Tables[0].Rows[i]["XLXSBJDYZZK_YZID"].ToString().Trim(), fYZZ);
                    }
                }

                // The second pass repeats the query for the quote's own DYDJID. Because it runs
                // after the blank-DYDJID pass, its values overwrite the general ones for the same
                // factor ID; swapping the two passes would reverse that precedence.
                sql.Clear();
                sql.Add("select XLXSBJDYZZK_YZZ,XLXSBJDYZZK_YZID,XLXSTZYZ_JJFS from XLXSBJDYZZK,XLXSTZYZ");
                sql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZK_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZK_YZID and XLXSTZYZ_MXBH='BJD'");
                sql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
                sql.Add("   and XLXSBJDYZZK_DTLX =:pDTLX  and XLXSBJDYZZK_DYDJID =:pDYDJID ");
                sql.Add(" order by XLXSBJDYZZK_YZID");
                sql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
                sql.ParamByName("pDTLX").Value = sDTLX;
                sql.ParamByName("pDYDJID").Value = sDYDJID;

                dset = DBERP.OpenDataSet(sql);
                for (int i = 0; i < dset.Tables[0].Rows.Count; i++)
                {
                    double fYZZ = NumberUtils.RoundX(CMISproConvert.StrToFloat(dset.Tables[0].Rows[i]["XLXSBJDYZZK_YZZ"].ToString()) * fZLpKG, 6);
                    //---20190414 Add 在计算单位之间的转换的时候基本单元的详细价格采用计量单位换算的方式计算
                    if (dset.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                    {
                        fYZZ *= GetHSBL(sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                        if (!isBJDHS && !isHJ)
                        {
                            fYZZ = NumberUtils.RoundX(fYZZ / (1 + fYJSLV), 6);
                        }
                    }
                    if (dicYZZ.ContainsKey(dset.Tables[0].Rows[i]["XLXSBJDYZZK_YZID"].ToString().Trim()))
                    {
                        dicYZZ[dset.Tables[0].Rows[i]["XLXSBJDYZZK_YZID"].ToString().Trim()] = fYZZ;
                    }
                    else
                    {
                        dicYZZ.Add(dset.Tables[0].Rows[i]["XLXSBJDYZZK_YZID"].ToString().Trim(), fYZZ);
                    }
                }
            }
            return dicYZZ;
        }

        /// <summary>
        /// Returns a one-entry dictionary for sBZPFYZID, holding 0 unless the query below yields a
        /// row.
        /// </summary>
        public static Dictionary<string, double> GetBJDBZPFYZZ(string sBZPFYZID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sBJDJLDW, string sBJU003, string sBJDID)
        {
            // The passed unit is replaced, so GetHSBL here always converts from "M".
            sBJU003 = "M";
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DBERP);
            sql.Clear();
            // For each material row, the highest currently valid price of the matching price class
            // is divided by the numeric DHMC value (0 when that value is 0 or null), rounded to 6
            // decimals, and the minimum is taken; for example, prices 12 over 4 and 10 over 2 give
            // 3 and 5, so 3. Grouping by the four filtered columns yields at most one row.
            sql.Add(
                " SELECT isnull(MIN(ROUND(CASE WHEN ISNULL(CONVERT(FLOAT,ISNULL(XLBMYSMX_DHMC,'0')),0)=0 THEN 0 ELSE PJJG/CONVERT(FLOAT,ISNULL(XLBMYSMX_DHMC,'0')) END,6)),0) AS YZZ" +
                " FROM XLXSCLQD " +
                " LEFT JOIN XLXHJGCZBNR ON XLXHJGCZBNR_JGCZBID=XLXSCLQD_JGCZBID AND XLXHJGCZBNR_JGCZBBBID=XLXSCLQD_JGCZBBBID " +
                " AND XLXHJGCZBNR_JGCZBXH=XLXSCLQD_JGCZBXH AND XLXHJGCZBNR_DRHH=XLXSCLQD_DRHH" +
                " LEFT JOIN XLBMYSMX ON XLBMYSMX_YSBM='DC' AND  XLBMYSMX_YSID=XLXHJGCZBNR_DC" +
                " LEFT JOIN XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSCLQD_XLGGID" +
                " LEFT JOIN (SELECT XLZPPJFL_PJFLMC,MAX(XLZPPJJG_PJJG) AS PJJG FROM XLZPPJFL" +
                " LEFT JOIN XLZPPJJG ON XLZPPJJG_PJCZ=XLZPPJFL_PJFLID" +
                " WHERE 1=1 and XLZPPJJG_YXQS <= :pDtNow and (XLZPPJJG_YXQZ>=:pDtNow or XLZPPJJG_YXQZ is null) " +
                " GROUP BY XLZPPJFL_PJFLMC) PJ ON RTRIM(XLZPPJFL_PJFLMC)=RTRIM(XLXHJGCZBNR_BZFS)" +
                " WHERE XLXSCLQD_XLXHID=:pXLXHID AND XLXSBJXLGGTHB_XLGGIDCH=:pXLGGID" +
                " AND XLXSCLQD_XLBZID = :pXLBZID AND XLXSCLQD_DYDJID=:pDYDJID" +
                " GROUP BY XLXSCLQD_XLXHID,XLXSBJXLGGTHB_XLGGIDCH,XLXSCLQD_XLBZID,XLXSCLQD_DYDJID ");

            sql.ParamByName("pXLXHID").Value = sXLXHID;
            // '*' in the spec ID is swapped for '×' before matching XLXSBJXLGGTHB_XLGGIDCH; the
            // GetHSBL call below still receives the unswapped ID.
            sql.ParamByName("pXLGGID").Value = sXLGGID.Replace('*', '×');
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;
            // One timestamp bounds both ends of the price validity window.
            sql.ParamByName("pDtNow").Value = DateTime.Now;
            DataSet dsetTemp = DBERP.OpenDataSet(sql);
            Dictionary<string, double> dicRetv = new Dictionary<string, double>();
            CMISproSession session = CMISproSessionManager.GetCurrentSession();
            double fYJSLV = string.IsNullOrEmpty(session.GetOption(100860000, "BJU055")) ? 0 : double.Parse(session.GetOption(100860000, "BJU055")) / 100;
            bool isHJ = fYJSLV == 0;
            bool isBJDHS = IsCostIncluded(sBJDID);
            // Seeded with 0 so the key exists even when the query returns no row.
            dicRetv.Add(sBZPFYZID, 0);
            for (int i = 0; i < dsetTemp.Tables[0].Rows.Count; i++)
            {
                // Each row overwrites the entry, so with several rows the last one wins.
                double fYZZ = CMISproConvert.StrToFloat(dsetTemp.Tables[0].Rows[i]["YZZ"].ToString());
                //---20190414 Add 在计算单位之间的转换的时候基本单元的详细价格采用计量单位换算的方式计算
                fYZZ *= GetHSBL(sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                if (!isBJDHS && !isHJ)
                {
                    fYZZ = NumberUtils.RoundX(fYZZ / (1 + fYJSLV), 6);
                }
                dicRetv[sBZPFYZID] = fYZZ;
            }
            return dicRetv;
        }

        /// <summary>
        /// Computes a per-unit cost for sBZPFYZID from the product's outer diameter and the quoted
        /// quantity fBJSL; every early return leaves the seeded 0.
        /// </summary>
        public static Dictionary<string, double> GetBJDCPWJPFYZZ(string sBZPFYZID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sBJDJLDW, string sBJU003, string sBJDID, double fBJSL)
        {
            // As in GetBJDBZPFYZZ, the unit argument is fixed to "M"; sJSDW is derived from it and
            // sBJDJLDW.
            sBJU003 = "M";
            string sJSDW = GetsJSDW(sBJDJLDW, sBJU003);
            Dictionary<string, double> dicLenJLDWTD = GetLenJLDWTD();
            // The quantity is scaled before range matching: a Km unit multiplies it by 1000 (2 Km
            // becomes 2000), and any other unit found in GetLenJLDWTD multiplies it by 100.
            if (sJSDW.Equals("Km") || sJSDW.Equals("千米"))
            {
                fBJSL *= 1000;
            }
            else if (dicLenJLDWTD.ContainsKey(sJSDW))
            {
                fBJSL *= 100;
            }
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            Dictionary<string, double> dicRetv = new Dictionary<string, double>();
            dicRetv.Add(sBZPFYZID, 0);

            CMISproSession session = CMISproSessionManager.GetCurrentSession();
            double fYJSLV = string.IsNullOrEmpty(session.GetOption(100860000, "BJU055")) ? 0 : double.Parse(session.GetOption(100860000, "BJU055")) / 100;
            bool isHJ = fYJSLV == 0;

            bool isBJDHS = IsCostIncluded(sBJDID);
            double fCPWJ = 0;

            //第一步，先取产品的外径
            SqlBuilder sql = new SqlBuilder(DBERP);
            sql.Clear();
            sql.Add(
                " SELECT XLXLB_WJ\r\n                         FROM XLXLB\r\n                        WHERE XLXLB_XLXHID=:pXLXHID AND XLXLB_XLGGID=:pXLGGID\r\n                          AND XLXLB_XLBZID=:pXLBZID AND XLXLB_DYDJID=:pDYDJID ");

            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pXLGGID").Value = sXLGGID.Replace('*', '×');
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet dset = DBERP.OpenDataSet(sql);
            // Without an outer diameter no range can be chosen, so 0 is returned.
            if (dset.Tables.Count == 0 || dset.Tables[0].Rows.Count == 0)
            {
                return dicRetv;
            }
            // Only the first row's diameter is used if several match.
            fCPWJ = CMISproConvert.StrToFloat(dset.Tables[0].Rows[0]["XLXLB_WJ"].ToString());

            //第二步，根据产品的外径和报价数量在区间表中找出符合条件的ID
            sql.Clear();
            // Candidate ranges are those whose diameter bounds contain fCPWJ. They are ordered by
            // lower, then upper quantity bound, so the loop below takes the lowest matching range
            // first.
            sql.Add(
                " SELECT XLXSBJPJWJSLQJ_CPWJXX,XLXSBJPJWJSLQJ_CPWJSX,XLXSBJPJWJSLQJ_BJSLXX,XLXSBJPJWJSLQJ_BJSLSX,XLXSBJPJWJSLQJ_PJWLID\r\n                         FROM XLXSBJPJWJSLQJ\r\n                        WHERE :pCPWJ >= XLXSBJPJWJSLQJ_CPWJXX AND :pCPWJ <= XLXSBJPJWJSLQJ_CPWJSX\r\n                        ORDER BY XLXSBJPJWJSLQJ_BJSLXX,XLXSBJPJWJSLQJ_BJSLSX ");
            sql.ParamByName("pCPWJ").Value = fCPWJ;
            dset = DBERP.OpenDataSet(sql);
            if (dset.Tables.Count == 0 || dset.Tables[0].Rows.Count == 0)
            {
                return dicRetv;
            }

            DataRow foundDR = null;
            //最大匹配信息标记
            bool isGreaterMaxPJX = false;
            //最大匹配数量区间
            double fMaxPJSLQJ = 0;
            for (int i = 0; i < dset.Tables[0].Rows.Count; i++)
            {
                double dBJSLXX = CMISproConvert.StrToFloat(dset.Tables[0].Rows[i]["XLXSBJPJWJSLQJ_BJSLXX"].ToString());
                double dBJSLSX = CMISproConvert.StrToFloat(dset.Tables[0].Rows[i]["XLXSBJPJWJSLQJ_BJSLSX"].ToString());
                // Both bounds are inclusive; for example, with ranges 0–1000 and 1001–3000, a
                // quantity of 2500 picks the second.
                if (fBJSL >= dBJSLXX && fBJSL <= dBJSLSX)
                {
                    foundDR = dset.Tables[0].Rows[i];
                    break;
                }
            }
            // No range contains the quantity. Below the first row's lower bound, the first row is
            // used. Above the last row's upper bound, the last row is used and that bound is kept
            // for the block formula. A quantity in a gap between ranges (for example 1000.5 above)
            // returns 0.
            if (foundDR == null)
            {
                double dPJXXMIN = CMISproConvert.StrToFloat(dset.Tables[0].Rows[0]["XLXSBJPJWJSLQJ_BJSLXX"].ToString());
                double dPJXXMAX = CMISproConvert.StrToFloat(dset.Tables[0].Rows[dset.Tables[0].Rows.Count - 1]["XLXSBJPJWJSLQJ_BJSLSX"].ToString());
                if (fBJSL < dPJXXMIN)
                {
                    foundDR = dset.Tables[0].Rows[0];
                }
                else if (fBJSL > dPJXXMAX)
                {
                    foundDR = dset.Tables[0].Rows[dset.Tables[0].Rows.Count - 1];
                    fMaxPJSLQJ = dPJXXMAX;
                    isGreaterMaxPJX = true;
                }
                else
                {
                    return dicRetv;
                }
            }
            // A matched range with a blank item ID yields 0.
            string sPJWLID = foundDR["XLXSBJPJWJSLQJ_PJWLID"].ToString().Trim();
            if (string.IsNullOrEmpty(sPJWLID))
            {
                return dicRetv;
            }
            //第三步，根据PJWLID到XLZPPJ中取出价格，再用数量进行折算
            sql.Clear();
            // Picks the price for the matched item: not flagged 'Y' in TYBZ, already started,
            // within its validity window, and with dimension columns equal after nulls become 0.
            // Descending YXQS puts the most recently started price first, and only that row is
            // read.
            sql.Add(
                " SELECT ISNULL(JG.XLZPPJJG_PJJG,0) AS PJJG\r\n                           FROM XLZPPJ PJ\r\n                           INNER JOIN XLZPPJJG JG ON JG.XLZPPJJG_PJCZ = PJ.XLZPPJ_PJCZ\r\n                               AND ISNULL(JG.XLZPPJJG_PJWJ,0) = ISNULL(PJ.XLZPPJ_PJWJ,0)\r\n                               AND ISNULL(JG.XLZPPJJG_PJNJ,0) = ISNULL(PJ.XLZPPJ_PJNJ,0)\r\n                               AND ISNULL(JG.XLZPPJJG_PJKD,0) = ISNULL(PJ.XLZPPJ_PJKD,0)\r\n                          WHERE PJ.XLZPPJ_PJWLID=:pPJWLID\r\n                            AND ISNULL(PJ.XLZPPJ_TYBZ,'N')<>'Y'\r\n                            AND (PJ.XLZPPJ_QYRQ IS NULL OR PJ.XLZPPJ_QYRQ <= :pDtNow)\r\n                            AND JG.XLZPPJJG_YXQS <= :pDtNow\r\n                            AND (JG.XLZPPJJG_YXQZ >= :pDtNow OR JG.XLZPPJJG_YXQZ IS NULL)\r\n                          ORDER BY JG.XLZPPJJG_YXQS DESC ");
            sql.ParamByName("pPJWLID").Value = sPJWLID;
            sql.ParamByName("pDtNow").Value = DateTime.Now;
            dset = DBERP.OpenDataSet(sql);
            if (dset.Tables.Count == 0 || dset.Tables[0].Rows.Count == 0)
            {
                return dicRetv;
            }
            double fPJJG = CMISproConvert.StrToFloat(dset.Tables[0].Rows[0]["PJJG"].ToString());
            // A zero or negative price, or a zero or negative quantity, returns 0; the quantity
            // check also keeps the divisions below from dividing by zero.
            if (fPJJG <= 0)
            {
                return dicRetv;
            }
            if (fBJSL <= 0)
            {
                return dicRetv;
            }
            double dCalRetv = 0;
            // Above the largest range, the price is charged once per started block of fMaxPJSLQJ:
            // quantity 5000 with bound 3000 gives Ceiling(5000/3000) = 2 blocks, so 2 × price /
            // 5000. Otherwise one price is spread over the quantity: price 50 for 2000 gives
            // 0.025.
            if (isGreaterMaxPJX)
            {
                // Guards the block division against a zero or negative upper bound.
                if (fMaxPJSLQJ <= 0)
                {
                    return dicRetv;
                }
                double fBZSL = Math.Ceiling(fBJSL / fMaxPJSLQJ);
                dCalRetv = fBZSL * fPJJG / fBJSL;
            }
            else
            {
                dCalRetv = fPJJG / fBJSL;
            }
            //---20190414 Add 在计算单位之间的转换的时候基本单元的详细价格采用计量单位换算的方式计算
            dCalRetv *= GetHSBL(sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
            if (!isBJDHS && !isHJ)
            {
                dCalRetv = NumberUtils.RoundX(dCalRetv / (1 + fYJSLV), 6);
            }
            dicRetv[sBZPFYZID] = dCalRetv;
            return dicRetv;
        }

        /// <summary>
        /// Reads the lower bound of a BJD factor whose TJYS is a single space. Returns "" when no
        /// row exists or the bound is blank. Otherwise returns the number, multiplied by dHSBL only
        /// for JJ factors and formatted with the current culture; only the first row is read.
        /// </summary>
        public static string GetMinYZZ(string sYZID, double dHSBL)
        {
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DBERP);
            sql.Clear();
            sql.Add("select XLXSBJDYZZ_MINC,XLXSTZYZ_JJFS from XLXSBJDYZZ ");
            sql.Add(" left join XLXSTZYZ on XLXSTZYZ_JGBID=XLXSBJDYZZ_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZ_YZID");
            sql.Add(" where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_YZID=:pYZID and XLXSTZYZ_TJYS=' '");
            sql.ParamByName("pYZID").Value = sYZID;

            DataSet dset = DBERP.OpenDataSet(sql);
            if (dset.Tables[0].Rows.Count > 0)
            {
                if (string.IsNullOrEmpty(dset.Tables[0].Rows[0][0].ToString().Trim()))
                    return "";
                else
                {
                    double dret = CMISproConvert.StrToFloat(dset.Tables[0].Rows[0][0].ToString().Trim());
                    if (dset.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                        dret *= dHSBL;
                    return dret.ToString();
                }
            }
            else
                return "";
        }

        /// <summary>
        /// Mirrors GetMinYZZ but reads the MAXC column, with the same empty-string and JJ rules.
        /// </summary>
        public static string GetMaxYZZ(string sYZID, double dHSBL)
        {
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DBERP);
            sql.Clear();
            sql.Add("select XLXSBJDYZZ_MAXC,XLXSTZYZ_JJFS from XLXSBJDYZZ ");
            sql.Add(" left join XLXSTZYZ on XLXSTZYZ_JGBID=XLXSBJDYZZ_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZ_YZID");
            sql.Add(" where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_YZID=:pYZID and XLXSTZYZ_TJYS=' '");
            sql.ParamByName("pYZID").Value = sYZID;

            DataSet dset = DBERP.OpenDataSet(sql);
            if (dset.Tables[0].Rows.Count > 0)
            {
                if (string.IsNullOrEmpty(dset.Tables[0].Rows[0][0].ToString().Trim()))
                    return "";
                else
                {
                    double dret = CMISproConvert.StrToFloat(dset.Tables[0].Rows[0][0].ToString().Trim());
                    if (dset.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                        dret *= dHSBL;
                    return dret.ToString();
                }
            }
            else
                return "";
        }

        /// <summary>
        /// Variant of GetMinYZZ for factors whose TJYS is 'B', reading XLXSBJDYZZB rows that are
        /// also filtered by sSYDWID.
        /// </summary>
        public static string GetMinYZZB(string sSYDWID, string sYZID, double dHSBL)
        {
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DBERP);
            sql.Clear();
            sql.Add("select XLXSBJDYZZB_MINC,XLXSTZYZ_JJFS from XLXSBJDYZZB ");
            sql.Add(" left join XLXSTZYZ on XLXSTZYZ_JGBID=XLXSBJDYZZB_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZB_YZID");
            sql.Add(" where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_YZID=:pYZID and XLXSTZYZ_TJYS='B' and XLXSBJDYZZB_SYDWID=:pSYDWID ");
            sql.ParamByName("pYZID").Value = sYZID;
            sql.ParamByName("pSYDWID").Value = sSYDWID;

            DataSet dset = DBERP.OpenDataSet(sql);
            if (dset.Tables[0].Rows.Count > 0)
            {
                if (string.IsNullOrEmpty(dset.Tables[0].Rows[0][0].ToString().Trim()))
                    return "";
                else
                {
                    double dret = CMISproConvert.StrToFloat(dset.Tables[0].Rows[0][0].ToString().Trim());
                    if (dset.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                        dret *= dHSBL;
                    return dret.ToString();
                }
            }
            else
                return "";
        }

        /// <summary>
        /// Upper-bound counterpart of GetMinYZZB, with the same TJYS 'B' and sSYDWID filters.
        /// </summary>
        public static string GetMaxYZZB(string sSYDWID, string sYZID, double dHSBL)
        {
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DBERP);
            sql.Clear();
            sql.Add("select XLXSBJDYZZB_MAXC,XLXSTZYZ_JJFS from XLXSBJDYZZB ");
            sql.Add(" left join XLXSTZYZ on XLXSTZYZ_JGBID=XLXSBJDYZZB_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZB_YZID ");
            sql.Add(" where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_YZID=:pYZID and XLXSTZYZ_TJYS='B' and XLXSBJDYZZB_SYDWID=:pSYDWID ");
            sql.ParamByName("pYZID").Value = sYZID;
            sql.ParamByName("pSYDWID").Value = sSYDWID;

            DataSet dset = DBERP.OpenDataSet(sql);
            if (dset.Tables[0].Rows.Count > 0)
            {
                if (string.IsNullOrEmpty(dset.Tables[0].Rows[0][0].ToString().Trim()))
                    return "";
                else
                {
                    double dret = CMISproConvert.StrToFloat(dset.Tables[0].Rows[0][0].ToString().Trim());
                    if (dset.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                        dret *= dHSBL;
                    return dret.ToString();
                }
            }
            else
                return "";
        }

        /// <summary>
        /// Picks the conversion overload. With no model ID, or when either unit is missing from
        /// BaseUnitList (compared upper-cased), only the two units are passed. When both are base
        /// units, the product identifiers are passed as well.
        /// </summary>
        public static double GetHSBL(string sBJDJLDW, string sBJU003, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            double hsbl = 1d;
            if (sXLXHID.Equals(""))
            {
                hsbl = GetJLDWHSBL_JG(sBJU003, sBJDJLDW);
            }
            else if (BaseUnitList.IndexOf(sBJU003.ToUpper()) >= 0 && BaseUnitList.IndexOf(sBJDJLDW.ToUpper()) >= 0)
            {
                hsbl = GetJLDWHSBL_JG(sBJU003, sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
            }
            else
            {
                hsbl = GetJLDWHSBL_JG(sBJU003, sBJDJLDW);
            }
            // A ratio of 0 becomes 1, so callers that multiply by the result never zero a value
            // through a failed lookup.
            return hsbl == 0 ? 1 : hsbl;
        }

        /// <summary>
        /// 取价格表的固定因子值
        /// </summary>
        /// <param name="sJGEJGBID">价格表ID</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetJGBYZZ0(string sJGEJGBID)
        {
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DBERP);

            // Values of factors attached to the price table through XLXSJGBYZ and marked JZJ in
            // XLXSTZYZ.
            sql.Add("select XLXSJGBYZZ_YZID,XLXSJGBYZZ_YZZ from XLXSJGBYZZ,XLXSTZYZ ");
            sql.Add(" where XLXSTZYZ_JGBID=XLXSJGBYZZ_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZ_YZID and XLXSTZYZ_MXBH='JZJ' ");
            sql.Add(" and exists ( select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID =:pJGEJGBID and XLXSJGBYZ_YZID = XLXSTZYZ_YZID) ");
            sql.Add(" order by XLXSJGBYZZ_YZID");
            sql.ParamByName("pJGEJGBID").Value = sJGEJGBID;

            DataSet dset = DBERP.OpenDataSet(sql);
            Dictionary<string, double> dicYZZ = new Dictionary<string, double>();
            for (int i = 0; i < dset.Tables[0].Rows.Count; i++)
            {
                // The first row returned for a factor ID is kept and later duplicates are ignored,
                // unlike GetBJDYZZK, where later rows overwrite.
                if (!dicYZZ.ContainsKey(dset.Tables[0].Rows[i]["XLXSJGBYZZ_YZID"].ToString().Trim()))
                {
                    dicYZZ.Add(dset.Tables[0].Rows[i]["XLXSJGBYZZ_YZID"].ToString().Trim(), CMISproConvert.StrToFloat(dset.Tables[0].Rows[i]["XLXSJGBYZZ_YZZ"].ToString()));
                }
            }

            return dicYZZ;
        }

        /// <summary>
        /// 按型号、规格取价格表的因子值
        /// </summary>
        /// <param name="sJGEJGBID">价格表ID</param>
        /// <param name="sXLXHID">型号ID</param>
        /// <param name="sXLGGID">规格ID</param>
        /// <param name="sXLBZID">标准ID</param>
        /// <param name="sDYDJID">电压等级ID</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetJGBYZZ1(string sJGEJGBID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DBERP);

            // Spec matching goes through XLXSBJXLGGTHB: the stored spec ID maps to XLGGIDCH, which
            // is compared with the caller's ID after '*' becomes '×'. Rows with no mapping have a
            // null XLGGIDCH and so are dropped by the WHERE filter despite the left join.
            sql.Add("select XLXSJGBYZZ1_YZID,XLXSJGBYZZ1_YZZ from XLXSJGBYZZ1");
            sql.Add(" left join XLXSBJXLGGTHB XLXSBJXLGGTHB_YZZ1 on XLXSBJXLGGTHB_YZZ1.XLXSBJXLGGTHB_XLGGID=XLXSJGBYZZ1_XLGGID");
            sql.Add(" ,XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_JGBID=XLXSJGBYZZ1_JGBID and XLXSTZYZ_YZID=XLXSJGBYZZ1_YZID and XLXSTZYZ_MXBH='JZJ'");
            sql.Add("   and exists(select 1 from XLXSJGBYZ where XLXSJGBYZ_JGBID =:pJGEJGBID and XLXSJGBYZ_YZID = XLXSTZYZ_YZID)");
            sql.Add("   and XLXSJGBYZZ1_XLXHID =:pXLXHID  ");
            sql.Add("   and XLXSBJXLGGTHB_YZZ1.XLXSBJXLGGTHB_XLGGIDCH=:pXLGGID  ");
            sql.Add("   and XLXSJGBYZZ1_XLBZID =:pXLBZID  ");
            sql.Add("   and XLXSJGBYZZ1_DYDJID =:pDYDJID  ");
            sql.Add(" order by XLXSJGBYZZ1_YZID");
            sql.ParamByName("pJGEJGBID").Value = sJGEJGBID;
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pXLGGID").Value = sXLGGID.Replace('*', '×');
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;


            DataSet dset = DBERP.OpenDataSet(sql);
            Dictionary<string, double> dicYZZ = new Dictionary<string, double>();
            for (int i = 0; i < dset.Tables[0].Rows.Count; i++)
            {
                // As in GetJGBYZZ0, the first value per factor ID is kept.
                if (!dicYZZ.ContainsKey(dset.Tables[0].Rows[i]["XLXSJGBYZZ1_YZID"].ToString().Trim()))
                {
                    dicYZZ.Add(dset.Tables[0].Rows[i]["XLXSJGBYZZ1_YZID"].ToString().Trim(), CMISproConvert.StrToFloat(dset.Tables[0].Rows[i]["XLXSJGBYZZ1_YZZ"].ToString()));
                }
            }

            // Empty when nothing matches; no unit conversion or division is applied here.
            return dicYZZ;
        }
    }
}
