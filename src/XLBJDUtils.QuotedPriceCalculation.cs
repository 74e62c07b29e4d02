/*
 * Works out the prices for one cable quote line from a sales price table and returns them through
 * ref parameters. GetXLXSJGBMX_YS3 supplies the sequence numbers and discount factors, and
 * GetCLCBC_JGBID3 supplies an adjustment that is added to every price. The price detail row for
 * that sequence then gives the base price (sJGBJJ), the product minimum price (sJGBBJ) and two
 * cost values. After that, ChangeJLDW_1 converts three of the results to the quote unit. Last, the
 * table's ten discount items and YSJDZ are written into dicJJYZList. A single database handle and
 * SqlBuilder serve every query, and the builder is cleared before each one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        #region 原始方式：获得报价单后生成销领线上销售价格表的价格
        /// <summary>
        /// Every result goes out through a ref parameter, and nothing is returned. On every path,
        /// dicJJYZList gets eleven keys through Dictionary.Add, which throws ArgumentException on a
        /// duplicate key, so the caller must pass a dictionary that does not already hold JZ01 to
        /// JZ10 or YSJDZ. sCLCB is written only when a price detail row exists, so otherwise the
        /// caller's value is left as it was.
        /// </summary>
        public static void CalculateQuotedPrices(string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sBJDID, string sBJRQ, bool bHSBZ, int tmpXSWS,
            string sJGBID, string sJGBIDS, string sJLDW, string sBJU003, string sBJU018, string sJSBLFS, string sTBJCLID, string sLBJCLID, string sTJ, string sLJ, bool bExistBJDHQ,
            ref string sJGBBJ, ref string sJGBJJ, ref string sBJDHQCLCB, ref string sCLCB,
            ref Dictionary<string, double> dicJJYZList) //报价程序计算折让
        {
            // This one handle and builder are reused for both queries below, so each query calls
            // Clear first to drop the previous SQL text and parameters.
            TDatabase dbJG = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sqlJG = new SqlBuilder(dbJG);

            // The "0" defaults are used when GetXLXSJGBMX_YS3 finds nothing, so both queries then
            // look up sequence "0" and every discount value parses as 0.
            string JGBXH1 = "0";
            string JGBXH3 = "0";
            string sYSJDZ = "0";
            string sCLCBYSJDZ = "0";
            string dHSJJ = "0";
            string dWSJJ = "0";
            string dHSBJ = "0";
            string dWSBJ = "0";
            string dHSJJM = "0";
            string dWSJJM = "0";
            string dHSBJM = "0";
            string dWSBJM = "0";

            //价格表明细里判断其价格表序号及值
            Dictionary<string, string> dHZ = new Dictionary<string, string>();
            // dHZ is filled through ref; if it holds any entry, the block below expects all twelve
            // keys, and a missing one throws KeyNotFoundException.
            GetXLXSJGBMX_YS3(dbJG, sqlJG, sJGBID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, ref dHZ);

            //把取得的序号和折扣赋值
            if (dHZ.Count > 0)
            {
                JGBXH1 = dHZ["JGBXH1"];
                JGBXH3 = dHZ["JGBXH3"];
                sYSJDZ = dHZ["YSJDZ"];
                sCLCBYSJDZ = dHZ["CLCBYSJDZ"];

                dHSJJ = dHZ["HSJJ"];
                dWSJJ = dHZ["WSJJ"];
                dHSBJ = dHZ["HSBJ"];
                dWSBJ = dHZ["WSBJ"];
                dHSJJM = dHZ["HSJJM"];
                dWSJJM = dHZ["WSJJM"];
                dHSBJM = dHZ["HSBJM"];
                dWSBJM = dHZ["WSBJM"];
            }

            //取得采顶扣减折让值
            double cldk = GetCLCBC_JGBID3(sJGBID, sJGBIDS, JGBXH1, sBJDID, sTBJCLID, sLBJCLID, sTJ, sLJ, bHSBZ, bExistBJDHQ, sJSBLFS, tmpXSWS);

            //按照计算方式取舍小数位数
            if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2") || sJSBLFS.Equals("C3"))
            {
                // C1, C2 and C3 always round the adjustment up, e.g. cldk 1.234 with tmpXSWS 2
                // gives Ceiling(123.4) = 124, then 124 / 100 = 1.24. Other modes go through
                // NumberUtils.RoundX with the same digit count.
                cldk = Math.Ceiling(cldk * Math.Pow(10, tmpXSWS)) / Math.Pow(10, tmpXSWS);
            }
            else
            {
                cldk = NumberUtils.RoundX(cldk, tmpXSWS);
            }

            // The detail row is read from the table identified by sJGBIDS at sequence JGBXH1,
            // while the discount items further down are read using sJGBID.
            string sSQL2 = "select XLXSJGBMX_WSJJ,XLXSJGBMX_HSJJ,XLXSJGBMX_WSBJ,XLXSJGBMX_HSBJ,XLXSJGBMX_JLDW,XLXSJGBMX_WSJJM,XLXSJGBMX_HSJJM,XLXSJGBMX_WSBJM,XLXSJGBMX_HSBJM, " +
                           "       XLXSJGBMX_XLXHID,XLXSJGBMX_XLGGID,XLXSJGBMX_XLBZID,XLXSJGBMX_DYDJID " +
                           "from XLXSJGBMX " +
                           "where XLXSJGBMX_JGBID=:pJGBID1" +
                           " and XLXSJGBMX_XH=:pJGBXH1";
            sqlJG.Clear();
            sqlJG.Add(sSQL2);
            sqlJG.ParamByName("pJGBID1").Value = sJGBIDS;
            sqlJG.ParamByName("pJGBXH1").Value = JGBXH1;
            DataSet dsTemp2 = dbJG.OpenDataSet(sqlJG);
            // Only the first returned row is used, and any extra rows are ignored.
            if (dsTemp2.Tables[0].Rows.Count > 0)
            {
                string sXLXHID_Temp = dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_XLXHID"].ToString().Trim();
                string sXLGGID_Temp = dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_XLGGID"].ToString().Trim();
                string sXLBZID_Temp = dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_XLBZID"].ToString().Trim();
                string sDYDJID_Temp = dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_DYDJID"].ToString().Trim();

                string JGBDW = dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_JLDW"].ToString().Trim();
                
                //禁止采顶价转换的计量单位改按米计价
                bool bTTemp = false;
                // When sBJU018 is "Y" and the row's unit, upper-cased, is in CastUnitList, the
                // unit becomes "M" and every price read below comes from the M-suffixed columns.
                // tmpXSWS is then replaced by CalcDecimalDigits for all later rounding and for the
                // ChangeJLDW_1 calls, even though cldk was already rounded with the old digit
                // count.
                if (sBJU018.Equals("Y") && CastUnitList.Contains(JGBDW.ToUpper()))
                {
                    JGBDW = "M";
                    bTTemp = true;

                    //保留位数改变
                    tmpXSWS = CalcDecimalDigits;
                }

                // mndj is the factor that multiplies every price column read from the row below;
                // cldk is added after the multiplication and is not scaled.
                double mndj = GetJLDWHSBL_JG(JGBDW, sBJU003);

                // bHSBZ chooses the HS columns over the WS columns, and bTTemp chooses the
                // M-suffixed column of that pair, so the four branches differ only in which column
                // is read.
                if (bHSBZ)
                {
                    if (bTTemp)
                    {
                        sJGBJJ = Convert.ToString(CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSBJM"].ToString().Trim()) * mndj + cldk);
                    }
                    else
                    {
                        sJGBJJ = Convert.ToString(CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSBJ"].ToString().Trim()) * mndj + cldk);
                    }
                }
                else
                {
                    if (bTTemp)
                    {
                        sJGBJJ = Convert.ToString(CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSBJM"].ToString().Trim()) * mndj + cldk);
                    }
                    else
                    {
                        sJGBJJ = Convert.ToString(CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSBJ"].ToString().Trim()) * mndj + cldk);
                    }
                }

                //取得产品的最低采顶价
                double dCpCDJ = GetCPJJbyCLCB(CMISproConvert.StrToFloat(sJGBJJ), sJGBID, "", sXLXHID_Temp, sXLGGID_Temp, sXLBZID_Temp, sDYDJID_Temp);
                //按照计算方式取舍小数位数
                if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2"))
                {
                    // C3 rounds to tmpXSWS digits and then up to the next multiple of 10, e.g.
                    // 123.456 with 2 digits gives 123.46, then 12.346, then Ceiling gives 13, so
                    // the result is 130.
                    dCpCDJ = Math.Ceiling(dCpCDJ * Math.Pow(10, tmpXSWS)) / Math.Pow(10, tmpXSWS);
                }
                else if (sJSBLFS.Equals("C3"))
                {
                    dCpCDJ = Math.Ceiling(NumberUtils.RoundX(dCpCDJ, tmpXSWS) / 10) * 10;
                }
                else
                {
                    dCpCDJ = NumberUtils.RoundX(dCpCDJ, tmpXSWS);
                }

                // sJGBBJ starts as the rounded minimum price and is replaced only when YSJDZ is
                // positive. A zero or unparsable factor leaves the undiscounted price.
                sJGBBJ = dCpCDJ.ToString();
                //取产品配置的折扣ysjdz
                if (CMISproConvert.StrToFloat(sYSJDZ) > 0)
                {
                    // The factor multiplies the already rounded price, which is rounded again in
                    // the same mode, e.g. 130 × 0.95 = 123.5 under C1 with 2 digits stays 123.5,
                    // while under C3 it becomes 12.35, then Ceiling gives 13, so the result is 130
                    // again.
                    if (sJSBLFS.Equals("C1") || sJSBLFS.Equals("C2"))
                    {
                        sJGBBJ = Convert.ToString(Math.Ceiling(CMISproConvert.StrToFloat(sJGBBJ, 0) * CMISproConvert.StrToFloat(sYSJDZ) * Math.Pow(10, tmpXSWS)) / Math.Pow(10, tmpXSWS));
                    }
                    else if (sJSBLFS.Equals("C3"))
                    {
                        sJGBBJ = Convert.ToString(Math.Ceiling(NumberUtils.RoundX(CMISproConvert.StrToFloat(sJGBBJ, 0) * CMISproConvert.StrToFloat(sYSJDZ), tmpXSWS) / 10) * 10);
                    }
                    else
                    {
                        sJGBBJ = NumberUtils.RoundX(CMISproConvert.StrToFloat(sJGBBJ, 0) * CMISproConvert.StrToFloat(sYSJDZ), tmpXSWS).ToString();
                    }
                }

                //依据设置求报价单毛利
                if (GetCPLJGS() == "2" && CMISproConvert.StrToFloat(sYSJDZ) > 0)
                {
                    if (bHSBZ)
                    {
                        if (bTTemp)
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sYSJDZ) * (CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim()) * mndj + cldk));
                            // sCLCB has the same formula in all three branches, (row JJ + dHZ JJ −
                            // row BJ) × mndj, with no cldk and no factor. For example, 100 + 5 −
                            // 90 with mndj 1 gives 15.
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim()) + CMISproConvert.StrToFloat(dHSJJM) - CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSBJM"].ToString().Trim())) * mndj);
                        }
                        else
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sYSJDZ) * (CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim()) * mndj + cldk));
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim()) + CMISproConvert.StrToFloat(dHSJJ) - CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSBJ"].ToString().Trim())) * mndj);
                        }
                    }
                    else
                    {
                        if (bTTemp)
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sYSJDZ) * (CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim()) * mndj + cldk));
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim()) + CMISproConvert.StrToFloat(dWSJJM) - CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSBJM"].ToString().Trim())) * mndj);
                        }
                        else
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sYSJDZ) * (CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim()) * mndj + cldk));
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim()) + CMISproConvert.StrToFloat(dWSJJ) - CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSBJ"].ToString().Trim())) * mndj);
                        }
                    }
                }
                else if (GetCPLJGS() == "4" && CMISproConvert.StrToFloat(sCLCBYSJDZ) > 0) //成本折扣系数
                {
                    // This branch matches the "2" branch except that CLCBYSJDZ replaces YSJDZ as
                    // the factor on sBJDHQCLCB.
                    if (bHSBZ)
                    {
                        if (bTTemp)
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCBYSJDZ) * (CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim()) * mndj + cldk));
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim()) + CMISproConvert.StrToFloat(dHSJJM) - CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSBJM"].ToString().Trim())) * mndj);
                        }
                        else
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCBYSJDZ) * (CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim()) * mndj + cldk));
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim()) + CMISproConvert.StrToFloat(dHSJJ) - CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSBJ"].ToString().Trim())) * mndj);
                        }
                    }
                    else
                    {
                        if (bTTemp)
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCBYSJDZ) * (CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim()) * mndj + cldk));
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim()) + CMISproConvert.StrToFloat(dWSJJM) - CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSBJM"].ToString().Trim())) * mndj);
                        }
                        else
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCBYSJDZ) * (CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim()) * mndj + cldk));
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim()) + CMISproConvert.StrToFloat(dWSJJ) - CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSBJ"].ToString().Trim())) * mndj);
                        }
                    }
                }
                else
                {
                    // No factor applies here, so sBJDHQCLCB is just the JJ column × mndj + cldk.
                    if (bHSBZ)
                    {
                        if (bTTemp)
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim()) * mndj + cldk);
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSJJM"].ToString().Trim()) + CMISproConvert.StrToFloat(dHSJJM) - CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSBJM"].ToString().Trim())) * mndj);
                        }
                        else
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim()) * mndj + cldk);
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSJJ"].ToString().Trim()) + CMISproConvert.StrToFloat(dHSJJ) - CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_HSBJ"].ToString().Trim())) * mndj);
                        }
                    }
                    else
                    {
                        if (bTTemp)
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim()) * mndj + cldk);
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSJJM"].ToString().Trim()) + CMISproConvert.StrToFloat(dWSJJM) - CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSBJM"].ToString().Trim())) * mndj);
                        }
                        else
                        {
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim()) * mndj + cldk);
                            sCLCB = Convert.ToString((CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSJJ"].ToString().Trim()) + CMISproConvert.StrToFloat(dWSJJ) - CMISproConvert.StrToFloat(dsTemp2.Tables[0].Rows[0]["XLXSJGBMX_WSBJ"].ToString().Trim())) * mndj);
                        }
                    }
                }

                //将金额都变换为实际单位            
                ChangeJLDW_1(sBJU003, sJLDW, tmpXSWS, ref sBJDHQCLCB);
                // Only sBJDHQCLCB, sJGBJJ and sJGBBJ go through unit conversion. sCLCB stays in
                // the price table's unit basis scaled by mndj.
                ChangeJLDW_1(sBJU003, sJLDW, tmpXSWS, ref sJGBJJ);
                ChangeJLDW_1(sBJU003, sJLDW, tmpXSWS, ref sJGBBJ);
            }
            else
            {
                // With no detail row, the three price outputs become "0" and sCLCB keeps whatever
                // the caller passed in.
                sBJDHQCLCB = "0";
                sJGBJJ = "0";
                sJGBBJ = "0";
            }

            //获取价格表的折让折扣项目

            string sZZSQL = "select XLXSJGBYZZ0_YZZ01,XLXSJGBYZZ0_YZZ02,XLXSJGBYZZ0_YZZ03,XLXSJGBYZZ0_YZZ04,XLXSJGBYZZ0_YZZ05,XLXSJGBYZZ0_YZZ06,XLXSJGBYZZ0_YZZ07,XLXSJGBYZZ0_YZZ08,XLXSJGBYZZ0_YZZ09,XLXSJGBYZZ0_YZZ10" +
                             " from XLXSJGBYZZ0" +
                             " where XLXSJGBYZZ0_JGBID=:pJGBID3 and XLXSJGBYZZ0_XH=:pJGBXH1";
            // The discount-item query uses sJGBID and the same sequence JGBXH1. The parameter name
            // pJGBXH1 can be reused only because Clear ran first.
            sqlJG.Clear();
            sqlJG.Add(sZZSQL);
            sqlJG.ParamByName("pJGBID3").Value = sJGBID;
            sqlJG.ParamByName("pJGBXH1").Value = JGBXH1;
            DataSet dsJJYZS = dbJG.OpenDataSet(sqlJG);
            if (dsJJYZS.Tables[0].Rows.Count > 0)
            {
                // Each of the ten item columns is parsed with 0 as the fallback, so an empty or
                // non-numeric value becomes 0 and not an error.
                dicJJYZList.Add("JZ01", CMISproConvert.StrToFloat(dsJJYZS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ01"].ToString(), 0));
                dicJJYZList.Add("JZ02", CMISproConvert.StrToFloat(dsJJYZS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ02"].ToString(), 0));
                dicJJYZList.Add("JZ03", CMISproConvert.StrToFloat(dsJJYZS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ03"].ToString(), 0));
                dicJJYZList.Add("JZ04", CMISproConvert.StrToFloat(dsJJYZS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ04"].ToString(), 0));
                dicJJYZList.Add("JZ05", CMISproConvert.StrToFloat(dsJJYZS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ05"].ToString(), 0));
                dicJJYZList.Add("JZ06", CMISproConvert.StrToFloat(dsJJYZS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ06"].ToString(), 0));
                dicJJYZList.Add("JZ07", CMISproConvert.StrToFloat(dsJJYZS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ07"].ToString(), 0));
                dicJJYZList.Add("JZ08", CMISproConvert.StrToFloat(dsJJYZS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ08"].ToString(), 0));
                dicJJYZList.Add("JZ09", CMISproConvert.StrToFloat(dsJJYZS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ09"].ToString(), 0));
                dicJJYZList.Add("JZ10", CMISproConvert.StrToFloat(dsJJYZS.Tables[0].Rows[0]["XLXSJGBYZZ0_YZZ10"].ToString(), 0));
                // YSJDZ is added on both paths, so callers can always read it, and it is 0 when
                // GetXLXSJGBMX_YS3 returned nothing.
                dicJJYZList.Add("YSJDZ", CMISproConvert.StrToFloat(sYSJDZ, 0));
            }
            else
            {
                // With no discount-item row, all ten items are set to 0, so the dictionary has the
                // same eleven keys as when a row exists.
                dicJJYZList.Add("JZ01", 0);
                dicJJYZList.Add("JZ02", 0);
                dicJJYZList.Add("JZ03", 0);
                dicJJYZList.Add("JZ04", 0);
                dicJJYZList.Add("JZ05", 0);
                dicJJYZList.Add("JZ06", 0);
                dicJJYZList.Add("JZ07", 0);
                dicJJYZList.Add("JZ08", 0);
                dicJJYZList.Add("JZ09", 0);
                dicJJYZList.Add("JZ10", 0);
                dicJJYZList.Add("YSJDZ", CMISproConvert.StrToFloat(sYSJDZ, 0));
            }
        }
        #endregion
    }
}
