/*
 * Builds, for one quote line, a dictionary from factor ID (YZID) to factor value under five
 * pricing schemes: 9, A, B, C and D. Each method opens the DBERP database and runs a parameterized
 * query. The query keeps only factors that XLXSBJFLYZ links to the given BJFLID and that have an
 * XLXSTZYZ entry under MXBH 'BJD'. Rows whose JJFS is "JJ" are multiplied by GetHSBL and, unless
 * IsCostIncluded reports the quote as tax-included, divided by one plus the VAT rate read from the
 * session option. Schemes 9 and C rank rows by a computed priority PX and keep the first accepted
 * row per factor, then add a zero for each InitdicYZZ key still missing. Schemes A, B and D start
 * from InitdicYZZ and let query rows overwrite those entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;


namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价单计算的工具函数类
    /// </summary>
    public partial class XLBJDUtils
    {
        #region 计算运值值：原车价
        /// <summary>
        /// 计算运值值：原车价 
        /// 从车型库获取的已经是含税价格，如果设置不含税计算，需要处理。
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sDYDJID"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <param name="sBJDID">判断是否含税</param>
        /// <returns>运值与运值值</returns>
        public static Dictionary<string, double> GetBJDYZZ9(string sBJFLID, string sXLXHID, string sDYDJID, string sBJDJLDW, string sBJU003, string sXLGGID, string sXLBZID, string sBJDID)
        {
            // These stay empty when the XLXHB or XLDYDJB lookup finds no row, and are then used as
            // they are for matching and as the pDTCLID parameter.
            string sDTCLID = "";
            string sCPYT = "";
            string sXLTXID = "";
            string sDYDJFL = "";

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);
            sql.Clear();

            // Only the first returned row is read, and its fields are taken by column position, so
            // the order of the selected columns must match the indexes 0, 1 and 2 below.
            sql.Add(" select XLXHB_DTCLID,XLXHB_CPYT,XLXHB_XLTXID from XLXHB WHERE XLXHB_XLXHID =:pXLXHID ");
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            DataSet dsXLXHB = database.OpenDataSet(sql);
            if (dsXLXHB.Tables[0].Rows.Count > 0)
            {
                sDTCLID = dsXLXHB.Tables[0].Rows[0][0].ToString().Trim();
                sCPYT = dsXLXHB.Tables[0].Rows[0][1].ToString().Trim();
                sXLTXID = dsXLXHB.Tables[0].Rows[0][2].ToString().Trim();
            }

            sql.Clear();
            // Gets the DYDJFL of the requested DYDJID, which the priority matching below compares
            // with each row's XLXSBJDYZZ9_DYDJFL.
            sql.Add("select XLDYDJB_DYDJFL from XLDYDJB WHERE XLDYDJB_DYDJID =:pDYDJID ");
            sql.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet dsXLDYDJB = database.OpenDataSet(sql);
            if (dsXLDYDJB.Tables[0].Rows.Count > 0)
            {
                sDYDJFL = dsXLDYDJB.Tables[0].Rows[0][0].ToString().Trim();
            }


            // The sql builder is reused, so Clear must run before each new statement or the
            // earlier text would stay in front of it.
            sql.Clear();           
            // PX ranks a row by how many of its three keys (CPYT, DYDJFL, XLTXID) are filled,
            // meaning not a single space: three filled gives 1, two gives 2, one gives 3, none
            // gives 4. For example CPYT 'A', DYDJFL ' ', XLTXID 'T' gets PX 2. Ordering by PX
            // first brings the most specific rows to the front.
            sql.Add("select XLXSBJDYZZ9_YZZ,XLXSBJDYZZ9_YZID,XLXSTZYZ_JJFS, ");
            sql.Add("case  WHEN XLXSBJDYZZ9_CPYT<>' ' and XLXSBJDYZZ9_DYDJFL<>' ' and XLXSBJDYZZ9_XLTXID <> ' ' then 1 ");
            sql.Add("      WHEN ( ");
            sql.Add("       \t\t(XLXSBJDYZZ9_CPYT <>' ' and XLXSBJDYZZ9_DYDJFL<>' ' and XLXSBJDYZZ9_XLTXID = ' ')   ");
            sql.Add("       \t or (XLXSBJDYZZ9_CPYT = ' ' and XLXSBJDYZZ9_DYDJFL<>' ' and XLXSBJDYZZ9_XLTXID <> ' ')   ");
            sql.Add("       \t or (XLXSBJDYZZ9_CPYT <> ' ' and XLXSBJDYZZ9_DYDJFL=' ' and XLXSBJDYZZ9_XLTXID <> ' ')   ");
            sql.Add("       \t) then 2 ");
            sql.Add("      WHEN ( ");
            sql.Add("       \t\t(XLXSBJDYZZ9_CPYT <>' ' and XLXSBJDYZZ9_DYDJFL=' ' and XLXSBJDYZZ9_XLTXID = ' ')   ");
            sql.Add("       \t or (XLXSBJDYZZ9_CPYT = ' ' and XLXSBJDYZZ9_DYDJFL<>' ' and XLXSBJDYZZ9_XLTXID = ' ')   ");
            sql.Add("       \t or (XLXSBJDYZZ9_CPYT = ' ' and XLXSBJDYZZ9_DYDJFL=' ' and XLXSBJDYZZ9_XLTXID <> ' ')   ");
            sql.Add("       \t) then 3 ");
            sql.Add("      WHEN XLXSBJDYZZ9_CPYT=' ' and XLXSBJDYZZ9_DYDJFL=' ' and XLXSBJDYZZ9_XLTXID = ' ' then 4 ");
            sql.Add("      END AS PX,XLXSBJDYZZ9_CPYT,XLXSBJDYZZ9_DYDJFL,XLXSBJDYZZ9_XLTXID ");           
            sql.Add("      from XLXSBJDYZZ9,XLXSTZYZ ");
            // The inner join drops price rows without an XLXSTZYZ entry for the same JGBID and
            // YZID, and the exists clause limits YZIDs to those linked to the BJFLID.
            sql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZ9_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZ9_YZID and XLXSTZYZ_MXBH='BJD'");
            sql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            sql.Add("   and XLXSBJDYZZ9_DTCLID=:pDTCLID ");
            sql.Add(" order by PX,XLXSBJDYZZ9_YZID ");
            // Rows are also narrowed to the model's DTCLID found above; the model and DYDJFL keys
            // are matched in C# rather than in SQL.
            sql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            sql.ParamByName("pDTCLID").Value = sDTCLID;
            DataSet dsSource = database.OpenDataSet(sql);

            Dictionary<string, double> dicYZZ9 = new Dictionary<string, double>();
            
            // The option holds a percentage, so "13" becomes 0.13. A null or empty option gives a
            // rate of 0, while a non-numeric value makes double.Parse throw.
            CMISproSession session = CMISproSessionManager.GetCurrentSession();
            double d增值税率 = string.IsNullOrEmpty(session.GetOption(100860000, "BJU055")) ? 0 : double.Parse(session.GetOption(100860000, "BJU055")) / 100;
            // With a zero rate the division below is skipped, since dividing by 1 + 0 would change
            // nothing.
            bool bNoTax = d增值税率 == 0;

            // When this is true the JJ values are kept as they are; when false and a rate is set
            // they are divided by 1 + rate.
            bool bHSBZ = IsCostIncluded(sBJDID);// 含税标识

            for (int i = 0; i < dsSource.Tables[0].Rows.Count; i++)
            {
                // The stored value arrives as text and is converted before any scaling.
                double dYZZ9 = CMISproConvert.StrToFloat(dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_YZZ"].ToString());

                // Only JJ rows are scaled and tax-adjusted; other rows keep the stored value.
                // Example: YZZ 1000, GetHSBL 2, rate 0.13, not tax-included gives 2000 / 1.13,
                // rounded to 6 places as 1769.911504.
                if (dsSource.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                {
                    // GetHSBL is called again for each JJ row, with the same arguments every time.
                    dYZZ9 = dYZZ9 * GetHSBL(sBJDJLDW,sBJU003,sXLXHID,sXLGGID,sXLBZID,sDYDJID);

                    if(!bHSBZ && !bNoTax)
                        dYZZ9 = NumberUtils.RoundX(dYZZ9 / (1 + d增值税率), 6);
                }

                //优先级处理
                //1
                if (dsSource.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("1"))
                {
                    // A PX 1 row is accepted only when all three keys equal the model's trimmed
                    // CPYT, DYDJFL and XLTXID.
                    if (dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_CPYT"].ToString().Trim().Equals(sCPYT)
                        && dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_DYDJFL"].ToString().Trim().Equals(sDYDJFL)
                        && dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_XLTXID"].ToString().Trim().Equals(sXLTXID))
                    {
                        // Rows arrive ordered by PX, so the first accepted row for a YZID is the
                        // most specific one; later rows for the same factor are skipped rather
                        // than overwriting it.
                        if (!dicYZZ9.ContainsKey(dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_YZID"].ToString().Trim()))
                        {
                            dicYZZ9.Add(dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_YZID"].ToString().Trim(), dYZZ9);
                        } 
                    }
                }

                //2
                if (dsSource.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("2"))
                {
                    // && binds tighter than ||, so a PX 2 row is accepted when any one pair of
                    // keys both match: CPYT with DYDJFL, CPYT with XLTXID, or DYDJFL with XLTXID.
                    if (dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_CPYT"].ToString().Trim().Equals(sCPYT)
                        && dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_DYDJFL"].ToString().Trim().Equals(sDYDJFL)
                        || dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_CPYT"].ToString().Trim().Equals(sCPYT)
                        && dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_XLTXID"].ToString().Trim().Equals(sXLTXID)
                        || dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_DYDJFL"].ToString().Trim().Equals(sDYDJFL)
                        && dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_XLTXID"].ToString().Trim().Equals(sXLTXID)
                        )
                    {
                        // A factor already set by a PX 1 row keeps that value.
                        if (!dicYZZ9.ContainsKey(dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_YZID"].ToString().Trim()))
                        {
                            dicYZZ9.Add(dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_YZID"].ToString().Trim(), dYZZ9);
                        }
                    }
                }

                //3
                if (dsSource.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("3"))
                {
                    // A PX 3 row is accepted when any one key matches, but each match also needs
                    // the model's own value to be non-empty. A trimmed blank column therefore
                    // can't match an empty model value.
                    if (dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_CPYT"].ToString().Trim().Equals(sCPYT)
                        && !sCPYT.Equals("")
                        || dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_DYDJFL"].ToString().Trim().Equals(sDYDJFL)
                        && !sDYDJFL.Equals("")
                        || dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_XLTXID"].ToString().Trim().Equals(sXLTXID)
                        && !sXLTXID.Equals("")
                        )
                    {
                        // A factor already set by a PX 1 or 2 row keeps that value.
                        if (!dicYZZ9.ContainsKey(dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_YZID"].ToString().Trim()))
                        {
                            dicYZZ9.Add(dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_YZID"].ToString().Trim(), dYZZ9);
                        }
                    }
                }

                //4
                if (dsSource.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("4"))
                {
                    // PX 4 rows have all three keys blank and need no match, so they give the
                    // value for any factor that no more specific row has set.
                    if (!dicYZZ9.ContainsKey(dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_YZID"].ToString().Trim()))
                    {
                        dicYZZ9.Add(dsSource.Tables[0].Rows[i]["XLXSBJDYZZ9_YZID"].ToString().Trim(), dYZZ9);
                    }
                }
            }

            // InitdicYZZ gives the factor keys for this BJFLID and scheme "9"; any key no row
            // filled is added with value 0.
            Dictionary<string, double> dic = InitdicYZZ(sBJFLID, "9");

            foreach (string key in dic.Keys)
            {
                if (!dicYZZ9.ContainsKey(key))
                {
                    dicYZZ9.Add(key, 0);
                }
            }

            return dicYZZ9;
        }
        #endregion


        #region 计算运值值：一口价
        /// <summary>
        /// 计算运值值：一口价
        /// 如果设置不含税计算，需要处理。
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <param name="sDYDJID"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <param name="sBJDID">判断是否含税</param>
        /// <returns>运值与运值值</returns>
        public static Dictionary<string, double> GetBJDYZZA(string sBJFLID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sBJDJLDW, string sBJU003, string sBJDID)
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");

            // This switch decides how the XLGGID of a row is compared with sXLGGID: through the
            // XLXSBJXLGGTHB mapping, or by a direct text comparison.
            bool bXLXSBJXLGGTHB = IsSpecHistorySyncEnabled();

            SqlBuilder sql = new SqlBuilder(database);
            // Although XLXSTZYZ is left-joined, the exists clause compares XLXSBJFLYZ_YZID with
            // XLXSTZYZ_YZID. A row with no XLXSTZYZ match has NULL there and fails that test, so
            // such rows are dropped.
            sql.Add("select XLXSBJDYZZA_YZZ,XLXSBJDYZZA_YZID,XLXSTZYZ_JJFS from XLXSBJDYZZA");
            sql.Add(" left join XLXSTZYZ on XLXSTZYZ_JGBID=XLXSBJDYZZA_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZA_YZID and XLXSTZYZ_MXBH='BJD'");
            if (bXLXSBJXLGGTHB)
            {
                // The mapping table is joined only when the switch is on, since the where clause
                // below refers to it only in that case.
                sql.Add(" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB.XLXSBJXLGGTHB_XLGGID = XLXSBJDYZZA_XLGGID");
            }

            sql.Add("  where exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            sql.Add("   and XLXSBJDYZZA_XLXHID =:pXLXHID  ");
            if (bXLXSBJXLGGTHB)
            {
                // A row with no mapping entry is compared as a single space, so it matches only
                // when pXLGGID is a single space.
                sql.Add("   and isnull(XLXSBJXLGGTHB.XLXSBJXLGGTHB_XLGGIDCH,' ') =:pXLGGID  ");
            }
            else
            {
                // '*' in the stored XLGGID is turned into '×' so that, with the same change on the
                // parameter, "3*2.5" and "3×2.5" compare equal.
                sql.Add("   and REPLACE(XLXSBJDYZZA_XLGGID,'*','×') =:pXLGGID  ");
            }
            sql.Add("   and XLXSBJDYZZA_XLBZID =:pXLBZID  ");
            sql.Add("   and XLXSBJDYZZA_DYDJID =:pDYDJID  ");
            sql.Add(" order by XLXSBJDYZZA_YZID");
            sql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            sql.ParamByName("pXLXHID").Value = sXLXHID;            
            // The parameter is changed from '*' to '×' in both branches, so in the mapping branch
            // XLGGIDCH is compared with the changed text.
            sql.ParamByName("pXLGGID").Value = sXLGGID.Replace('*','×');
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            sql.ParamByName("pDYDJID").Value = sDYDJID;
            DataSet ds = database.OpenDataSet(sql);

            // The dictionary is seeded before the loop, so each InitdicYZZ key for scheme "A" is
            // present even without a matching row.
            Dictionary<string, double> dicYZZA = InitdicYZZ(sBJFLID, "A");

            CMISproSession session = CMISproSessionManager.GetCurrentSession();
            double d增值税率 = string.IsNullOrEmpty(session.GetOption(100860000, "BJU055")) ? 0 : double.Parse(session.GetOption(100860000, "BJU055")) / 100;
            bool bNoTax = d增值税率 == 0;

            bool bHSBZ = IsCostIncluded(sBJDID);// 含税标识

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                double dYZZA = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSBJDYZZA_YZZ"].ToString());

                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                {
                    // Same JJ scaling and tax rule as the other schemes: multiply by GetHSBL, then
                    // divide by 1 + rate unless tax-included or the rate is zero.
                    dYZZA = dYZZA * GetHSBL(sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);

                    if (!bHSBZ && !bNoTax)
                        dYZZA = NumberUtils.RoundX(dYZZA / (1 + d增值税率), 6);
                }

                // Every matching row writes its value, so when several rows share a YZID the last
                // one returned wins; the ORDER BY on YZID alone doesn't fix their order among
                // themselves.
                if (!dicYZZA.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZA_YZID"].ToString().Trim()))
                {
                    dicYZZA.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZA_YZID"].ToString().Trim(), dYZZA);
                }
                else
                {
                    dicYZZA[ds.Tables[0].Rows[i]["XLXSBJDYZZA_YZID"].ToString().Trim()] = dYZZA;
                }
            }

            return dicYZZA;

        }
        #endregion


        #region 计算运值值：订三包
        /// <summary>
        /// 计算运值值：订三包
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sSYDWID"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <param name="sDYDJID"></param>
        /// <param name="sBJDID">判断是否含税</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZB(string sBJFLID, string sSYDWID, string sBJDJLDW, string sBJU003, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sBJDID)
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);
            // Rows are chosen by SYDWID only; the model, spec and other arguments are used only
            // for the GetHSBL scaling.
            sql.Add("select XLXSBJDYZZB_YZZ,XLXSBJDYZZB_YZID,XLXSTZYZ_JJFS from XLXSBJDYZZB,XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZB_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZB_YZID and XLXSTZYZ_MXBH='BJD'");
            sql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            sql.Add("   and XLXSBJDYZZB_SYDWID =:pSYDWID  ");
            sql.Add(" order by XLXSBJDYZZB_YZID");
            sql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            sql.ParamByName("pSYDWID").Value = sSYDWID;
            DataSet ds = database.OpenDataSet(sql);

            // Seeding from InitdicYZZ with "B" makes each such factor key present, with its seeded
            // value kept when no row matches it.
            Dictionary<string, double> dicYZZB = InitdicYZZ(sBJFLID, "B");

            CMISproSession session = CMISproSessionManager.GetCurrentSession();
            double d增值税率 = string.IsNullOrEmpty(session.GetOption(100860000, "BJU055")) ? 0 : double.Parse(session.GetOption(100860000, "BJU055")) / 100;
            bool bNoTax = d增值税率 == 0;

            bool bHSBZ = IsCostIncluded(sBJDID);// 含税标识

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                double dYZZB = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSBJDYZZB_YZZ"].ToString());

                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                {
                    dYZZB = dYZZB * GetHSBL(sBJDJLDW,sBJU003,sXLXHID,sXLGGID,sXLBZID,sDYDJID);

                    if (!bHSBZ && !bNoTax)
                        dYZZB = NumberUtils.RoundX(dYZZB / (1 + d增值税率), 6);
                }

                // A row whose YZID is already present, whether seeded or from an earlier row,
                // overwrites it, so the last row per factor wins.
                if (!dicYZZB.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZB_YZID"].ToString().Trim()))
                {
                    dicYZZB.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZB_YZID"].ToString().Trim(), dYZZB);
                }
                else
                {
                    dicYZZB[ds.Tables[0].Rows[i]["XLXSBJDYZZB_YZID"].ToString().Trim()] = dYZZB;
                }
            }

            return dicYZZB;

        }
        #endregion


        #region 计算运值值：项目明细
        /// <summary>
        /// 计算运值值：项目明细
        /// </summary>
        /// <param name="sBJDID"></param>
        /// <param name="sBJFLID"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sDYDJID"></param>
        /// <param name="fZXJM"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZC(string sBJDID, string sBJFLID, string sXLXHID, string sDYDJID, double fZXJM, string sBJDJLDW, string sBJU003, string sXLGGID, string sXLBZID)
        {
            // Starts empty, unlike A, B and D; missing factors are filled with zero after the
            // loop.
            Dictionary<string, double> dicYZZC = new Dictionary<string, double>();

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);
            sql.Add("select XLXSBJDYZZC_YZID,XLXSTZYZ_JJFS, ");
            // YZZ adds to CPMLYZZ an extra amount for each model feature that is set: RDTYZZ when
            // RDT is 'Y', PBYZZ when FPCLID or PBCLID is filled, and NHYZZ when NHTX is 'Y'.
            // Example: 10 + 2 (RDT 'Y') + 0 + 4 (NHTX 'Y') = 16.
            sql.Add(" XLXSBJDYZZC_CPMLYZZ + ");
            sql.Add(" (case when XLXHB_RDT='Y' then XLXSBJDYZZC_RDTYZZ else 0 end) + ");
            sql.Add(" (case when isnull(XLXHB_FPCLID,' ')<>' ' or isnull(XLXHB_PBCLID,' ')<>' ' then XLXSBJDYZZC_PBYZZ else 0 end) + ");
            sql.Add(" (case when XLXHB_NHTX='Y' then XLXSBJDYZZC_NHYZZ else 0 end) as YZZ, ");
            // PX ranks rows by specificity: a set DYDJID with a set BJDID gives 1, DYDJID only
            // gives 2, BJDID only gives 3, both blank gives 4.
            sql.Add(" case when XLXSBJXHML_DYDJID<>' ' and XLXSBJDYZZC_BJDID<>' ' then 1  ");
            sql.Add("   when XLXSBJXHML_DYDJID<>' ' and XLXSBJDYZZC_BJDID=' ' then 2 ");
            sql.Add("   when XLXSBJXHML_DYDJID=' ' and XLXSBJDYZZC_BJDID<>' ' then 3 ");
            sql.Add("   when XLXSBJXHML_DYDJID=' ' and XLXSBJDYZZC_BJDID=' ' then 4  ");
            sql.Add("   end as PX,XLXSBJXHML_DYDJID,XLXSBJDYZZC_BJDID ");
            sql.Add("   from XLXSBJDYZZC,XLXSTZYZ,XLXSBJXHML,XLXHB ");
            // Besides the JGBID, YZID and MXBH 'BJD' match, only XLXSTZYZ entries with TJYS 'C'
            // are used.
            sql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZC_JGBID  and XLXSTZYZ_TJYS='C' and XLXSTZYZ_YZID=XLXSBJDYZZC_YZID and XLXSTZYZ_MXBH='BJD' ");
            // A row either applies to every quote (BJDID blank) or to this quote alone; the same
            // rule holds for DYDJID at the next condition but one.
            sql.Add(" and (XLXSBJDYZZC_BJDID=' ' or XLXSBJDYZZC_BJDID=:pBJDID) ");
            sql.Add(" and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            sql.Add(" and XLXSBJXHML_CPMLID=XLXSBJDYZZC_CPMLID and XLXSBJXHML_XLXHID=XLXHB_XLXHID ");
            sql.Add(" and (XLXSBJXHML_DYDJID=' ' or XLXSBJXHML_DYDJID=:pDYDJID) ");
            sql.Add(" and XLXHB_XLXHID=:pXLXHID ");
            // The ZXJM range includes both bounds, and an upper bound of 0 means no upper limit.
            // XX 10, SX 50 matches 10 through 50, and XX 10, SX 0 matches any value from 10 up.
            sql.Add("   and XLXSBJDYZZC_ZXJMXX<=:pZXJM and ((XLXSBJDYZZC_ZXJMSX<>0 and XLXSBJDYZZC_ZXJMSX>=:pZXJM) or XLXSBJDYZZC_ZXJMSX=0)");            
            sql.Add(" order by PX,XLXSBJDYZZC_YZID");
            sql.ParamByName("pBJDID").Value = sBJDID.Trim();
            sql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            sql.ParamByName("pDYDJID").Value = sDYDJID.Trim();
            sql.ParamByName("pXLXHID").Value = sXLXHID;            
            // fZXJM is bound to pZXJM once and used by both the lower and upper bound tests.
            sql.ParamByName("pZXJM").Value = fZXJM;
            DataSet ds = database.OpenDataSet(sql);

            CMISproSession session = CMISproSessionManager.GetCurrentSession();
            double d增值税率 = string.IsNullOrEmpty(session.GetOption(100860000, "BJU055")) ? 0 : double.Parse(session.GetOption(100860000, "BJU055")) / 100;
            bool bNoTax = d增值税率 == 0;

            bool bHSBZ = IsCostIncluded(sBJDID);// 含税标识

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // YZZ is the summed column computed in the select, not a stored field.
                double dYZZC = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["YZZ"].ToString());

                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                {
                    dYZZC = dYZZC * GetHSBL(sBJDJLDW,sBJU003,sXLXHID,sXLGGID,sXLBZID,sDYDJID);

                    if (!bHSBZ && !bNoTax)
                        dYZZC = NumberUtils.RoundX(dYZZC / (1 + d增值税率), 6);
                }

                // A PX 1 row also has to match both sDYDJID and sBJDID in C#, with the row values
                // trimmed before the comparison.
                if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("1"))
                {
                    if (ds.Tables[0].Rows[i]["XLXSBJXHML_DYDJID"].ToString().Trim().Equals(sDYDJID)
                        && ds.Tables[0].Rows[i]["XLXSBJDYZZC_BJDID"].ToString().Trim().Equals(sBJDID))
                    {
                        // Rows are ordered by PX, so the first accepted row per YZID is the most
                        // specific and later ones are skipped.
                        if (!dicYZZC.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZC_YZID"].ToString().Trim()))
                        {
                            dicYZZC.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZC_YZID"].ToString().Trim(), dYZZC);
                        }
                    }
                }

                // A PX 2 row has a blank BJDID, so only its DYDJID is checked.
                if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("2"))
                {
                    if (ds.Tables[0].Rows[i]["XLXSBJXHML_DYDJID"].ToString().Trim().Equals(sDYDJID))
                    {
                        if (!dicYZZC.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZC_YZID"].ToString().Trim()))
                        {
                            dicYZZC.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZC_YZID"].ToString().Trim(), dYZZC);
                        }
                    }
                }

                // A PX 3 row has a blank DYDJID, so only its BJDID is checked.
                if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("3"))
                {
                    if (ds.Tables[0].Rows[i]["XLXSBJDYZZC_BJDID"].ToString().Trim().Equals(sBJDID))
                    {
                        if (!dicYZZC.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZC_YZID"].ToString().Trim()))
                        {
                            dicYZZC.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZC_YZID"].ToString().Trim(), dYZZC);
                        }
                    }
                }

                // A PX 4 row is blank on both keys and is used only when no more specific row has
                // set that factor.
                if (ds.Tables[0].Rows[i]["PX"].ToString().Trim().Equals("4"))
                {
                    if (!dicYZZC.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZC_YZID"].ToString().Trim()))
                    {
                        dicYZZC.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZC_YZID"].ToString().Trim(), dYZZC);
                    }
                }
            }

            // Factors listed by InitdicYZZ for scheme "C" that got no accepted row are added with
            // value 0.
            Dictionary<string, double> dic = InitdicYZZ(sBJFLID, "C");
            foreach (string key in dic.Keys)
            {
                if (!dicYZZC.ContainsKey(key))
                {
                    dicYZZC.Add(key, 0);
                }
            }


            return dicYZZC;

        }
        #endregion


        #region 计算运值值：分期付款
        /// <summary>
        /// 计算运值值：分期付款
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sXLYSID"></param>
        /// <param name="sBJDJLDW"></param>
        /// <param name="sBJU003"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <param name="sDYDJID"></param>
        /// <param name="sBJDID">判断是否含税</param>
        /// <returns></returns>
        public static Dictionary<string, double> GetBJDYZZD(string sBJFLID, string sXLYSID, string sBJDJLDW,string sBJU003,string sXLXHID,string sXLGGID,string sXLBZID,string sDYDJID,string sBJDID)
        {
            // The model spec's ZXJM comes from this lookup; if the returned dictionary has no
            // "ZXJM" key, the indexer below throws KeyNotFoundException.
            Dictionary<string, string> dic车型规格 = GetXXJGIDByXLGGID(sXLGGID, sXLXHID);

            double fZXJM = CMISproConvert.StrToFloat(dic车型规格["ZXJM"]);

            // Seeding before the query makes each scheme "D" factor key present, with rows then
            // overwriting their entries.
            Dictionary<string, double> dicYZZD = InitdicYZZ(sBJFLID, "D");

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);
            sql.Clear();
            sql.Add("select XLXSBJDYZZD_YZZ,XLXSBJDYZZD_YZID,XLXSTZYZ_JJFS from XLXSBJDYZZD,XLXSTZYZ");
            sql.Add(" where XLXSTZYZ_JGBID=XLXSBJDYZZD_JGBID and XLXSTZYZ_YZID=XLXSBJDYZZD_YZID and XLXSTZYZ_MXBH='BJD'");
            sql.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            // Rows are chosen by XLYSID and by the spec's ZXJM falling in the row's range.
            sql.Add("   and XLXSBJDYZZD_XLYSID =:pXLYSID  ");
            // Same range rule as scheme C: both bounds count, and an upper bound of 0 means
            // unbounded.
            sql.Add("   and XLXSBJDYZZD_ZXJMXX<=:pZXJM and ((XLXSBJDYZZD_ZXJMSX<>0 and XLXSBJDYZZD_ZXJMSX>=:pZXJM) or XLXSBJDYZZD_ZXJMSX=0)");            
            sql.Add(" order by XLXSBJDYZZD_YZID");
            sql.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            sql.ParamByName("pXLYSID").Value = sXLYSID;
            sql.ParamByName("pZXJM").Value = fZXJM;
            DataSet ds = database.OpenDataSet(sql);

            CMISproSession session = CMISproSessionManager.GetCurrentSession();
            double d增值税率 = string.IsNullOrEmpty(session.GetOption(100860000, "BJU055")) ? 0 : double.Parse(session.GetOption(100860000, "BJU055")) / 100;
            bool bNoTax = d增值税率 == 0;

            bool bHSBZ = IsCostIncluded(sBJDID);// 含税标识

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                double dYZZD = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSBJDYZZD_YZZ"].ToString());

                if (ds.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim() == "JJ")
                {
                    dYZZD = dYZZD * GetHSBL(sBJDJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);

                    if (!bHSBZ && !bNoTax)
                        dYZZD = NumberUtils.RoundX(dYZZD / (1 + d增值税率), 6);
                }

                // A row whose factor is already present overwrites it, so a later row for the same
                // YZID replaces an earlier one.
                if (dicYZZD.ContainsKey(ds.Tables[0].Rows[i]["XLXSBJDYZZD_YZID"].ToString().Trim()))
                {
                    dicYZZD[ds.Tables[0].Rows[i]["XLXSBJDYZZD_YZID"].ToString().Trim()] = dYZZD;
                }
                else
                {
                    dicYZZD.Add(ds.Tables[0].Rows[i]["XLXSBJDYZZD_YZID"].ToString().Trim(), dYZZD);
                }
            }

            return dicYZZD;
        }
        #endregion
    }
}
