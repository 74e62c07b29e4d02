/*
 * Computes the four base prices of a quote detail line (price-table quote, price-table base price,
 * material cost and quote-market material cost), and also keeps product-catalog names and category
 * material prices for quotes. GetQuoteItemBasePrices picks one of several pricing routes from the
 * price table's format and settings and then ends with one shared rounding and unit-conversion
 * step; GetBJDMXBaseJG and the other thin wrappers pass their arguments straight on to it or to
 * other members of the class. The catalog helpers read the mapping tables to build lookup
 * dictionaries and names, or write the names into detail rows with one MERGE statement. The
 * category helpers list the materials used by a category's catalog and fetch each material's price
 * in force on a quote date. The only shared state is the DBERP database and the static lists
 * BaseUnitList and CastUnitList; queries are built either with SqlBuilder parameters or with
 * string.Format and values passed through EscapeSqlLiteral.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        /// <summary>
        /// 获取报价单明细的基准价格
        /// </summary>
        public static Dictionary<string, double> GetQuoteItemBasePrices(string sBJDID, string sBJRQ, bool bJZBJHS, int iXSWS, string sTJ, string sLJ, string sBJU003, string sBJU018,
                                    string sJGBID, string sBJLY, string sJGCIDS, string sBJFLID, string sBJDHQLY, string sTZCLHQ, string sTBJCLID, string sLBJCLID,
                                    string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sJLDW, string sBJDBJLY, string sWGCPBZ,
                                    string sOldJGBBJ, string sOldJGBJJ, string sOldCLCB, string sOldBJDHQCLCB)
        {
            #region 获取单位及价格表信息
            // The price table's pricing unit for this specification; the unit-ratio calls, the
            // BJRHQ decimal choice and the final rounding order all depend on it.
            string sJGBJLDW = GetJGBJLDW(sJGBID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJU003, sBJU018);

            // Derived unit that decides below whether a value must be converted into a base price
            // (it must be in BaseUnitList).
            string sJSDW = GetsJSDW(sJGBJLDW, sBJU003);
            string sJGBBJ = "";
            string sJGBJJ = "";
            string sCLCB = "";
            string sBJDHQCLCB = "";

            // Stays 1 unless a route sets it; it is the ratio that all four prices are multiplied
            // by at the end.
            Double dJLDWHSBL = 1;
            // The price record is fetched four times, once for each field it needs: the related
            // price-table IDs, the ratio mode, the adjustment rule that picks the route, and the
            // reference source.
            string sJGBID_G = GetPriceRecordById(sJGBID).PriceTableIds;
            string sJGBSSFS = GetPriceRecordById(sJGBID).CalcRatioMode;
            string sJGBSSTJYS = GetPriceRecordById(sJGBID).AdjustRule;
            ComponentCategoryInfo modelBJFLXX = GetBJFLXX(sBJFLID);
            string sJGBJJLY = GetPriceRecordById(sJGBID).ReferenceSource;
            // This decides whether the category has BJRHQ materials. If it does, structure pricing
            // (GetFromJGB_BJRHQ) is used instead of a plain price table read.
            bool bBJRHQESISet = CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJFLBJRHQCL_BJCLID from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID='{0}'", EscapeSqlLiteral(sBJFLID)));

            // Set only by cost lookups that report JgIsZero = 1; after that the affected costs are
            // stored negated, e.g. 12.5 becomes -12.5.
            bool bJGIsZero = false;
            
            // True for structure-format price tables. Only those tables get the ten JZ entries,
            // which start at 0 and are overwritten only when the category's adjustment mode is
            // "1".
            bool bJGEJGB = IsJGEJGB(sJGBID.Trim());

            Dictionary<string, Double> dicBJDMX_JG = new Dictionary<string, Double>();

            //结构价格表价格值
            if (bJGEJGB)
            {
                dicBJDMX_JG.Add("JZ01", 0);
                dicBJDMX_JG.Add("JZ02", 0);
                dicBJDMX_JG.Add("JZ03", 0);
                dicBJDMX_JG.Add("JZ04", 0);
                dicBJDMX_JG.Add("JZ05", 0);
                dicBJDMX_JG.Add("JZ06", 0);
                dicBJDMX_JG.Add("JZ07", 0);
                dicBJDMX_JG.Add("JZ08", 0);
                dicBJDMX_JG.Add("JZ09", 0);
                dicBJDMX_JG.Add("JZ10", 0);
            }
            #endregion

            #region 获取基准价格
            // Matrix-format price group: the rates and their own pricing unit come from
            // GetPriceGroupRates instead of the price table.
            if (IsPriceGroupItem(sBJRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID))   //结构价格表矩阵格式
            {
                Double dJGBBJ = 0, dJGBJJ = 0;
                string sJGBJLDW_JGF = "";
                GetPriceGroupRates(sBJRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID, bJZBJHS, sBJU018, ref dJGBBJ, ref dJGBJJ, ref sJGBJLDW_JGF);
                // When both units are base units, the seven-argument ratio overload also receives
                // the product's specification; otherwise the two-argument overload converts by
                // units alone.
                if (BaseUnitList.IndexOf(sJGBJLDW_JGF.ToUpper()) >= 0 && BaseUnitList.IndexOf(sJLDW.ToUpper()) >= 0)
                {
                    dJLDWHSBL = GetJLDWHSBL_JG(sJGBJLDW_JGF, sJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                }
                else
                {
                    dJLDWHSBL = GetJLDWHSBL_JG(sJGBJLDW_JGF, sJLDW);
                }
                
                sJGBBJ = dJGBJJ.ToString().Trim();
                sJGBJJ = dJGBBJ.ToString().Trim();
                sCLCB = dJGBBJ.ToString().Trim();
                sBJDHQCLCB = dJGBBJ.ToString().Trim();
            }
            else
            {
                // Non-structure price tables; the structure-format route is the else branch
                // further down.
                if (!bJGEJGB)
                {
                    // Ratio from the price-table unit to the line's unit, using the specification
                    // only when both units are base units.
                    if (BaseUnitList.IndexOf(sJSDW.ToUpper()) >= 0 && BaseUnitList.IndexOf(sJLDW.ToUpper()) >= 0)
                    {
                        dJLDWHSBL = GetJLDWHSBL_JG(sJGBJLDW, sJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                    }
                    else
                    {
                        dJLDWHSBL = GetJLDWHSBL_JG(sJGBJLDW, sJLDW);
                    }

                    // Adjustment rule "3" lets CalculateQuotedPrices produce all four values in
                    // one call; rules "1" and others go through the cost lookups in the else
                    // branch.
                    if (sJGBSSTJYS.Equals("3"))
                    {
                        //查询是否有报价单
                        bool bFromXLXSBJDCLHQ = false;
                        // Quote-level market prices are used only when sTZCLHQ is "Y", the quote
                        // ID is not blank and the quote already has XLXSBJDCLHQ rows.
                        if (sTZCLHQ.Equals("Y"))
                        {
                            if (!sBJDID.Trim().Equals(""))
                            {
                                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", EscapeSqlLiteral(sBJDID))))
                                {
                                    bFromXLXSBJDCLHQ = true;
                                }
                            }
                        }
                        Dictionary<string, Double> dicTempCL = new Dictionary<string, Double>();

                        CalculateQuotedPrices(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDID, sBJRQ, bJZBJHS, iXSWS, sJGBID, sJGBID_G, sJLDW, sBJU003, sBJU018,
                            sJGBSSFS, sTBJCLID, sLBJCLID, sTJ, sLJ, bFromXLXSBJDCLHQ, ref sJGBBJ, ref sJGBJJ, ref sBJDHQCLCB, ref sCLCB, ref dicTempCL);

                        // The units are passed in the order sJLDW then sJGBJLDW here, the reverse
                        // of the dJLDWHSBL calls above. This ratio is applied at once, and
                        // dJLDWHSBL is applied again in the final step.
                        Double dJLDWHSBLJG = GetJLDWHSBL_JG(sJLDW, sJGBJLDW);//计量单位换算比例

                        // The default 0 means a value that does not parse is treated as zero
                        // before scaling.
                        sJGBBJ = Convert.ToString(CMISproConvert.StrToFloat(sJGBBJ, 0) * dJLDWHSBLJG);
                        sJGBJJ = Convert.ToString(CMISproConvert.StrToFloat(sJGBJJ, 0) * dJLDWHSBLJG);
                        sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sBJDHQCLCB, 0) * dJLDWHSBLJG);
                        sCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCB, 0) * dJLDWHSBLJG); 
                    }
                    else
                    {
                        //取成本价
                        string sXLXHIDItemBak = sXLXHID, sXLGGIDItemBak = sXLGGID, sXLBZIDItemBak = sXLBZID, sDYDJIDItemBak = sDYDJID;
                        // Defaults used when no SYJGBMX detail exists: ordinal 0 and multipliers
                        // 1, so the scaling later by dXLBZCPIP or dXLBZCPQT changes nothing.
                        Int32 iXLBZXH = 0;
                        Double dXLBZCPIP = 1, dXLBZCPQT = 1;
                        bool bIsSYJGBMX = false;
                        // Only adjustment rule "1" looks for an SYJGBMX detail; when one is found
                        // it fills the ordinal and both multipliers.
                        if (sJGBSSTJYS.Equals("1"))
                        {
                            bIsSYJGBMX = ExistedSYJGBMX(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, ref iXLBZXH, ref dXLBZCPIP, ref dXLBZCPQT);
                        }

                        //基准价格
                        if (sBJLY.Trim().Equals("D") || sBJLY.Trim().Equals("C"))   //基准价格取自结构价格表
                        {
                            XLBJDInfo.GetFromJGB(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS, bJZBJHS, sBJU018, ref sJGBBJ, ref sJGBJJ, ref sCLCB);
                            if (BaseUnitList.IndexOf(sJSDW.ToUpper()) >= 0)      //需转成基准价格
                            {
                                // The cost lookup must see the specification of the referenced
                                // price-table detail (found by ordinal), not the line's own
                                // specification.
                                if (bIsSYJGBMX)
                                    GetPriceDetailByOrdinal(sJGBID, iXLBZXH, ref sXLXHID, ref sXLGGID, ref sXLBZID, ref sDYDJID);

                                Dictionary<string, Double> dic = GetCLCB_BJHQ(sBJFLID, sJGBID, sBJRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBJLDW, sBJU003);
                                // The flag from this lookup controls whether the quote-market cost
                                // is negated when sBJDHQLY is "1".
                                bJGIsZero = dic["JgIsZero"] == 1;

                                // Restores the line's own specification so that the later checks
                                // and lookups use it again.
                                if (bIsSYJGBMX)
                                {
                                    sXLXHID = sXLXHIDItemBak;
                                    sXLGGID = sXLGGIDItemBak;
                                    sXLBZID = sXLBZIDItemBak;
                                    sDYDJID = sDYDJIDItemBak;
                                }

                                // bJZBJHS chooses the tax-inclusive cost (CLCB) over the
                                // tax-exclusive one (WSCLCB); every cost lookup below makes the
                                // same choice.
                                if (bJZBJHS)
                                    sCLCB = dic["CLCB"].ToString();
                                else
                                    sCLCB = dic["WSCLCB"].ToString();
                            }
                        }
                        else
                        {
                            if (BaseUnitList.IndexOf(sJSDW.ToUpper()) >= 0)      //需转成基准价格
                            {
                                // Structure pricing from BJRHQ materials runs only when the
                                // category has such materials; otherwise a plain price-table read
                                // is done.
                                if (bBJRHQESISet)
                                {
                                    // Same condition as the final convert-then-round step. In that
                                    // case the structure price is computed with CalcDecimalDigits
                                    // instead of the line's iXSWS, so that the rounding to iXSWS
                                    // happens only after conversion.
                                    if (sBJU018.Equals("Y") && CastUnitList.Contains(sJGBJLDW.ToUpper()))
                                    {
                                        GetFromJGB_BJRHQ(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS, sBJRQ, bJZBJHS, CalcDecimalDigits.ToString()
                                                , sBJFLID, sJGBJLDW, sBJU003, ref sJGBBJ, ref sJGBJJ, ref sCLCB, ref bJGIsZero);
                                    }
                                    else
                                    {
                                        GetFromJGB_BJRHQ(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS, sBJRQ, bJZBJHS, iXSWS.ToString()
                                                , sBJFLID, sJGBJLDW, sBJU003, ref sJGBBJ, ref sJGBJJ, ref sCLCB, ref bJGIsZero);
                                    }
                                }
                                else
                                {
                                    XLBJDInfo.GetFromJGB(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS, bJZBJHS, sBJU018, ref sJGBBJ, ref sJGBJJ, ref sCLCB);
                                }
                            }
                            else
                            {
                                XLBJDInfo.GetFromJGB(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS, bJZBJHS, sBJU018, ref sJGBBJ, ref sJGBJJ, ref sCLCB);
                            }
                        }

                        //进销存系列公共项 定额项不用比较
                        string sLXCFlag = "N";
                        // sLXCFlag becomes "Y" when XLXSCLQD holds a 'ZZZZ' row for this
                        // specification. An empty voltage-grade ID is sent as a single space to
                        // match how blank IDs are stored. A "Y" skips the switch to the mapped
                        // specification and the CPLJGS adjustments below.
                        if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSCLQD where XLXSCLQD_WPID='ZZZZ' and XLXSCLQD_XLXHID='{0}' and XLXSCLQD_XLGGID='{1}' and XLXSCLQD_XLBZID='{2}' and XLXSCLQD_DYDJID='{3}'"
                                , EscapeSqlLiteral(sXLXHID), EscapeSqlLiteral(sXLGGID), EscapeSqlLiteral(sXLBZID), EscapeSqlLiteral(sDYDJID.Equals("") ? " " : sDYDJID))))
                        {
                            sLXCFlag = "Y";
                        }

                        // From here until the restore, the cost lookups use the mapped price-table
                        // specification; the line's own IDs are saved first.
                        if (bIsSYJGBMX && sLXCFlag.Equals("N"))
                        {
                            sXLXHIDItemBak = sXLXHID;
                            sXLGGIDItemBak = sXLGGID;
                            sXLBZIDItemBak = sXLBZID;
                            sDYDJIDItemBak = sDYDJID;
                            GetPriceDetailByOrdinal(sJGBID, iXLBZXH, ref sXLXHID, ref sXLGGID, ref sXLBZID, ref sDYDJID);
                        }

                        //基准报价来源
                        if (sBJDHQLY.Trim().Equals("1"))
                        {
                            if (bJGIsZero)
                                sCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCB) * -1);
                            sBJDHQCLCB = sCLCB;
                        }
                        else
                        {
                            // Any other source reads the market cost by quote date, negates it
                            // when that lookup reports JgIsZero, and then scales it from the
                            // sBJU003 unit to the price-table unit.
                            Dictionary<string, Double> dic = GetCLCB_BJRHQ(sBJRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                            bJGIsZero = dic["JgIsZero"] == 1;

                            if (bJGIsZero)
                            {
                                if (bJZBJHS)
                                    sBJDHQCLCB = Convert.ToString(dic["CLCB"] * -1);
                                else
                                    sBJDHQCLCB = Convert.ToString(dic["WSCLCB"] * -1);
                            }
                            else
                            {
                                if (bJZBJHS)
                                    sBJDHQCLCB = dic["CLCB"].ToString();
                                else
                                    sBJDHQCLCB = dic["WSCLCB"].ToString();
                            }
                            // The seven-argument ratio with sBJU003 passed both as source unit and
                            // as the specification unit argument.
                            Double dJLDWHSBLItem = GetJLDWHSBL_JG(sBJU003, sJGBJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                            sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sBJDHQCLCB) * dJLDWHSBLItem);
                        }

                        //临时从报价单中取成本
                        if (sTZCLHQ.Trim().Equals("Y"))
                        {
                            // Unlike the check at the rule "3" route, this one does not trim
                            // sBJDID before testing for empty.
                            if (!sBJDID.Equals(""))
                            {
                                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", EscapeSqlLiteral(sBJDID))))
                                {
                                    // Quote-level market prices replace the quote-market cost
                                    // computed above.
                                    Dictionary<string, Double> dic = GetCLCB_BJDHQ(sBJDID, sBJRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID);

                                    if (bJZBJHS)
                                    {
                                        sBJDHQCLCB = dic["CLCB"].ToString();
                                    }
                                    else
                                    {
                                        sBJDHQCLCB = dic["WSCLCB"].ToString();
                                    }

                                    Double dJLDWHSBLItem = GetJLDWHSBL_JG(sBJU003, sJGBJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);

                                    // When the category asks for a recalculated quote and the
                                    // reference source is "A", the base price and quote price are
                                    // rebuilt from the quote-market cost. This happens only if the
                                    // price table has a detail for this specification or the
                                    // category's FJGBCPBJSBJ flag is "N".
                                    if (modelBJFLXX.XLXSBJFL_ABJDHQJSBJ == "Y" && sJGBJJLY == "A")  //系统参数：报价单行成本后始终静算
                                    {
                                        if (ISExistJGBMX(sJGBID, sJGCIDS, sXLXHID, sXLGGID, sXLBZID, sDYDJID)
                                            || modelBJFLXX.XLXSBJFL_FJGBCPBJSBJ == "N")
                                        {
                                            sJGBJJ = sBJDHQCLCB;

                                            // Worked example: cost 10.456 with iXSWS 2 is rounded
                                            // to 10.46 and passed to GetCPJJbyCLCB. Its result is
                                            // rounded to 2 digits again and multiplied by
                                            // dXLBZCPIP, which is 1 unless ExistedSYJGBMX set it.
                                            sJGBBJ = Convert.ToString(
                                                 NumberUtils.RoundX(GetCPJJbyCLCB(
                                                    NumberUtils.RoundX(CMISproConvert.StrToFloat(sJGBJJ),
                                                    iXSWS)
                                                , sJGBID, sJGCIDS, sXLXHID, sXLGGID, sXLBZID, sDYDJID)
                                                    , iXSWS) * dXLBZCPIP);

                                            // sJGBJJ still holds the unscaled cost from above, so
                                            // both prices get the sBJU003-to-price-table unit
                                            // ratio exactly once.
                                            sJGBJJ = Convert.ToString(CMISproConvert.StrToFloat(sJGBJJ) * dJLDWHSBLItem);
                                            sJGBBJ = Convert.ToString(CMISproConvert.StrToFloat(sJGBBJ) * dJLDWHSBLItem);
                                        }
                                    }

                                    // Applied after the block above, because that block needs the
                                    // cost before unit scaling.
                                    sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sBJDHQCLCB) * dJLDWHSBLItem);
                                }
                            }
                        } 

                        // Read once per call; "2" and "4" scale the costs by the SYJGBMX
                        // multipliers, and "3" replaces the quote-market cost with the quota-based
                        // cost.
                        string sCPLJGS = GetCPLJGS();
                        //取基准定额时对报价单的基价进行处理
                        if (bIsSYJGBMX && sLXCFlag.Equals("N"))
                        {
                            // Puts the line's own specification back before the quota-based
                            // lookup, which must run on the line's IDs.
                            sXLXHID = sXLXHIDItemBak;
                            sXLGGID = sXLGGIDItemBak;
                            sXLBZID = sXLBZIDItemBak;
                            sDYDJID = sDYDJIDItemBak;

                            if (sCPLJGS == "2")
                            {
                                // Example: a cost of 20 with dXLBZCPIP 1.5 becomes 30; both the
                                // quote-market cost and the material cost are scaled.
                                sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sBJDHQCLCB) * dXLBZCPIP);
                                sCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCB) * dXLBZCPIP);
                            }

                            if (sCPLJGS == "4")
                            {
                                sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sBJDHQCLCB) * dXLBZCPQT);
                                sCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCB) * dXLBZCPQT);
                            }
                        }

                        //取定额基准成本时
                        if (sLXCFlag.Equals("N") && sCPLJGS == "3")
                        {
                            Double dCLQDJDSJCLCB = GetQuoteCostValue(sBJDID, sBJRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID, bJZBJHS, sJGBJLDW, sBJU003);
                            sBJDHQCLCB = Convert.ToString(dCLQDJDSJCLCB);
                        }
                    }
                }
                else//结构价格表类型为结构格式
                {
                    if (BaseUnitList.IndexOf(sJSDW.ToUpper()) >= 0 && BaseUnitList.IndexOf(sJLDW.ToUpper()) >= 0)
                    {
                        // The structure route converts from the sBJU003 unit rather than from the
                        // price-table unit. This ratio is also passed to GetJGBTZYZ_JGE and
                        // applied to the JJ-type factors.
                        dJLDWHSBL = GetJLDWHSBL_JG(sBJU003, sJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                    }
                    else
                    {
                        dJLDWHSBL = GetJLDWHSBL_JG(sBJU003, sJLDW);
                    }

                    if (sBJDBJLY.Equals("SSJGBBJ") || sWGCPBZ.Equals("Y"))     //网关产品不用取价，自动带出原报价单价格；双色网关也不取价
                    {
                        sJGBBJ = sOldJGBBJ;
                        sJGBJJ = sOldJGBJJ;
                        sCLCB = sOldCLCB;
                        sBJDHQCLCB = sOldBJDHQCLCB;
                    }
                    else
                    {
                        // Normalises the copper and aluminium prices to StrToFloat's numeric text
                        // before they are passed to GetCLCB_JGE.
                        sTJ = CMISproConvert.StrToFloat(sTJ).ToString();
                        sLJ = CMISproConvert.StrToFloat(sLJ).ToString();

                        bool bFromXLXSBJDCLHQ = false;
                        if (sTZCLHQ.Equals("Y"))
                        {
                            // Unlike the rule "3" route, there is no blank-ID check before this
                            // query.
                            if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", EscapeSqlLiteral(sBJDID))))
                                bFromXLXSBJDCLHQ = true;
                        }

                        // Structure cost from the copper and aluminium prices or from the quote's
                        // own market prices. The base price takes the cost as is, and only the
                        // quote-market cost carries the negation.
                        Dictionary<string, Double> dic = GetCLCB_JGE(sBJRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sTBJCLID, sLBJCLID, sTJ, sLJ, bJZBJHS, bFromXLXSBJDCLHQ, sBJDID);
                        bJGIsZero = dic["JgIsZero"] == 1;

                        sCLCB = dic["CLCB"].ToString();
                        sJGBJJ = sCLCB;
                        if (bJGIsZero)
                        {
                            sBJDHQCLCB = Convert.ToString(dic["CLCB"] * -1);
                        }
                        else
                        {
                            sBJDHQCLCB = sCLCB;
                        }

                        DataSet ds = new DataSet();
                        string sJGBTJYSS = "";
                        Dictionary<string, string> dic1 = new Dictionary<string, string>();
                        Dictionary<string, string> dic2 = new Dictionary<string, string>();
                        // ds holds the price table's adjustment factor rows; it is read again
                        // below to decide which factors get unit-scaled.
                        GetdsJGBYZ_JGE(sJGBID.Trim(), ref ds);
                        // The category's adjustment mode; only "1" applies the formula and the JZ
                        // factors, and any other value leaves the quote price at the rounded cost.
                        sJGBTJYSS = GetJGBTJYSSByBJFLID(sBJFLID);
                        dic2.Clear();
                        // dic2 passes the specification and the unit ratio to GetJGBTZYZ_JGE. Its
                        // result dic1 supplies JSGS, JJFirst, JJ, JD, KD, SX and the JZ entries
                        // read below.
                        dic2.Add("XLXHID", sXLXHID);
                        dic2.Add("XLGGID", sXLGGID);
                        dic2.Add("XLBZID", sXLBZID);
                        dic2.Add("DYDJID", sDYDJID);
                        dic2.Add("BJDJLDWHSBL", dJLDWHSBL.ToString().Trim());
                        dic1 = GetJGBTZYZ_JGE(sJGBID.Trim(), "0", ds, dic2);

                        // The rounded cost as text, which is substituted into the formula; dTmp is
                        // the value kept when no formula is applied.
                        string sTmp = NumberUtils.RoundX(CMISproConvert.StrToFloat(sCLCB), iXSWS).ToString().Trim();

                        double dTmp = NumberUtils.RoundX(CMISproConvert.StrToFloat(sTmp), iXSWS);

                        #region 基准报价计算

                        if (sJGBTJYSS.Equals("1"))
                        {
                            string sJSGS = dic1["JSGS"].Trim();

                            string sFormula = "";

                            // With no custom formula the default one is built. Example with cost
                            // 10, JJ 2, JD 1.1, KD 1, SX 1: JJFirst "1" gives (10+2)*(1.1)*(1)*(1)
                            // = 13.2, otherwise 10*(1.1)*(1)*(1)+(2) = 13.
                            if (sJSGS.Equals(""))
                            {
                                if (dic1["JJFirst"].Equals("1"))
                                {
                                    sFormula = "(" + sTmp + "+" + dic1["JJ"] + ")*(" + dic1["JD"] + ")*(" + dic1["KD"] + ")*(" + dic1["SX"] + ")";
                                }
                                else
                                {
                                    sFormula = sTmp + "*(" + dic1["JD"] + ")*(" + dic1["KD"] + ")*(" + dic1["SX"] + ")+(" + dic1["JJ"] + ")";
                                }
                            }
                            else
                            {
                                // Custom formulas refer to the cost by the token JGBJJ, e.g.
                                // "JGBJJ*1.05" with cost 10 becomes "10*1.05".
                                sFormula = sJSGS.Replace("JGBJJ", sTmp);
                            }

                            gtExpression exp = new gtExpression();
                            try
                            {
                                // Rounded to 15 digits only here; the rounding to iXSWS happens in
                                // the final step. Any evaluation error turns the quote price into
                                // 0.
                                dTmp = NumberUtils.RoundX(exp.Evaluate(sFormula), 15);
                            }
                            catch
                            {
                                dTmp = 0;
                            }

                            //预算调整值以计量单位换算比例进行调整
                            Dictionary<string, Double> dicYSDHSBL = new Dictionary<string, double>();
                            // The first row seen for each factor ID decides its multiplier: the
                            // unit ratio when its JJFS is "JJ", otherwise 1.
                            for (int j = 0; j < ds.Tables[0].Rows.Count; j++)
                            {
                                string yzid = ds.Tables[0].Rows[j]["XLXSJGBYZ_YZID"].ToString().Trim();
                                string jjfs = ds.Tables[0].Rows[j]["XLXSTZYZ_JJFS"].ToString().Trim();
                                if (jjfs.Equals("JJ") && !dicYSDHSBL.ContainsKey(yzid))
                                    dicYSDHSBL.Add(yzid, dJLDWHSBL);
                                else if (!dicYSDHSBL.ContainsKey(yzid))
                                    dicYSDHSBL.Add(yzid, 1);
                            }
                            // Example: JZ03 = "4" whose factor row has JJFS "JJ" and ratio 1000
                            // becomes "4000"; entries with no factor row are left as they are.
                            for (int j = 1; j <= 10; j++)
                            {
                                string jzid = "JZ" + j.ToString().PadLeft(2, '0');
                                if (dic1.ContainsKey(jzid) && dicYSDHSBL.ContainsKey(jzid))
                                {
                                    Double dPrice = CMISproConvert.StrToFloat(dic1[jzid].Trim(),0) * dicYSDHSBL[jzid];
                                    dic1[jzid] = dPrice.ToString();
                                }
                            }
                            // The indexer assignments overwrite the zeros added at the start; text
                            // that does not parse becomes 0.
                            dicBJDMX_JG["JZ01"] = CMISproConvert.StrToFloat(dic1["JZ01"], 0);
                            dicBJDMX_JG["JZ02"] = CMISproConvert.StrToFloat(dic1["JZ02"], 0);
                            dicBJDMX_JG["JZ03"] = CMISproConvert.StrToFloat(dic1["JZ03"], 0);
                            dicBJDMX_JG["JZ04"] = CMISproConvert.StrToFloat(dic1["JZ04"], 0);
                            dicBJDMX_JG["JZ05"] = CMISproConvert.StrToFloat(dic1["JZ05"], 0);
                            dicBJDMX_JG["JZ06"] = CMISproConvert.StrToFloat(dic1["JZ06"], 0);
                            dicBJDMX_JG["JZ07"] = CMISproConvert.StrToFloat(dic1["JZ07"], 0);
                            dicBJDMX_JG["JZ08"] = CMISproConvert.StrToFloat(dic1["JZ08"], 0);
                            dicBJDMX_JG["JZ09"] = CMISproConvert.StrToFloat(dic1["JZ09"], 0);
                            dicBJDMX_JG["JZ10"] = CMISproConvert.StrToFloat(dic1["JZ10"], 0);
                        }

                        // The quote price is negated under the same JgIsZero flag as the
                        // quote-market cost.
                        if (bJGIsZero)
                        {
                            sJGBBJ = Convert.ToString(dTmp * -1);
                        }
                        else
                        {
                            sJGBBJ = dTmp.ToString().Trim();
                        }
                        #endregion
                    }
                }
            }
            #endregion

            // The default 0 again makes any unparsed or empty price count as zero in the final
            // step.
            Double sJGBBJ_Double = CMISproConvert.StrToFloat(sJGBBJ, 0);
            Double sJGBJJ_Double = CMISproConvert.StrToFloat(sJGBJJ, 0);
            Double sCLCB_Double = CMISproConvert.StrToFloat(sCLCB, 0);
            Double sBJDHQCLCB_Double = CMISproConvert.StrToFloat(sBJDHQCLCB, 0);
            // Convert first, then round. With 1.234, ratio 1000 and iXSWS 2 this gives 1234.00,
            // where rounding first would give 1.23 * 1000 = 1230. The condition matches the one
            // that chooses CalcDecimalDigits over iXSWS in GetFromJGB_BJRHQ.
            if (sBJU018.Equals("Y") && CastUnitList.Contains(sJGBJLDW.ToUpper()))  //键前采单键前产生报价单行
            {
                //先转再四舍五入
                sJGBBJ_Double *= dJLDWHSBL;
                sJGBJJ_Double *= dJLDWHSBL;
                sCLCB_Double *= dJLDWHSBL;
                sBJDHQCLCB_Double *= dJLDWHSBL;

                sJGBBJ_Double = NumberUtils.RoundX(sJGBBJ_Double, iXSWS);
                sJGBJJ_Double = NumberUtils.RoundX(sJGBJJ_Double, iXSWS);
                sCLCB_Double = NumberUtils.RoundX(sCLCB_Double, iXSWS);
                sBJDHQCLCB_Double = NumberUtils.RoundX(sBJDHQCLCB_Double, iXSWS);
            }
            else
            {   //先四舍五入再转
                // Round then convert: with 1.234, ratio 1000 and iXSWS 2 this yields 1.23 * 1000 =
                // 1230, so the converted value can carry more digits than iXSWS.
                sJGBBJ_Double = NumberUtils.RoundX(sJGBBJ_Double, iXSWS);
                sJGBJJ_Double = NumberUtils.RoundX(sJGBJJ_Double, iXSWS);
                sCLCB_Double = NumberUtils.RoundX(sCLCB_Double, iXSWS);
                sBJDHQCLCB_Double = NumberUtils.RoundX(sBJDHQCLCB_Double, iXSWS);

                //转换            
                sJGBBJ_Double *= dJLDWHSBL;
                sJGBJJ_Double *= dJLDWHSBL;
                sCLCB_Double *= dJLDWHSBL;
                sBJDHQCLCB_Double *= dJLDWHSBL;
            }
            // Add throws on a duplicate key, which is why the JZ keys and these four keys must
            // stay distinct.
            dicBJDMX_JG.Add("XLXSBJDMX_JGBBJ", sJGBBJ_Double);
            dicBJDMX_JG.Add("XLXSBJDMX_JGBJJ", sJGBJJ_Double);
            dicBJDMX_JG.Add("XLXSBJDMX_CLCB", sCLCB_Double);
            dicBJDMX_JG.Add("XLXSBJDMX_BJDHQCLCB", sBJDHQCLCB_Double);

            return dicBJDMX_JG;
        }

        /// <summary>
        /// True when XLXSCLQD has a 'ZZZZ' row for the specification; this is the same test that
        /// sets sLXCFlag inside GetQuoteItemBasePrices.
        /// </summary>
        public static bool ExistsClearanceRecord(string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID)
        {
            bool bExists = false;
            // A blank or whitespace-only voltage-grade ID is sent as a single space, which is how
            // blank IDs are compared in these tables.
            sDYDJID = sDYDJID.Trim().Equals("") ? " " : sDYDJID;
            if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSCLQD where XLXSCLQD_WPID='ZZZZ' and XLXSCLQD_XLXHID='{0}' and XLXSCLQD_XLGGID='{1}' and XLXSCLQD_XLBZID='{2}' and XLXSCLQD_DYDJID='{3}'"
                                , EscapeSqlLiteral(sXLXHID), EscapeSqlLiteral(sXLGGID), EscapeSqlLiteral(sXLBZID), EscapeSqlLiteral(sDYDJID))))
            {
                bExists = true;
            }

            return bExists;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'B
        /// becomes O''B; null is returned as null.
        /// </summary>
        private static string EscapeSqlLiteral(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        #region 报价单成品目录

        /// <summary>
        /// 获取默认品目映射
        /// </summary>
        public static void GetDefaultCPMLDic(string sXLXHID, string sDYDJID, ref Dictionary<string, string> dicCPML)
        {
            // The caller's dictionary is emptied first, so it ends up holding only this query's
            // mappings.
            dicCPML.Clear();

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();

            SQL.Add(" select XLXSBJXHML_XLXHID,XLXSBJXHML_DYDJID,XLXSBJXHML_CPMLID,XLXSCPML_CPMLMC from XLXSBJXHML  ");
            SQL.Add(" left join XLXSCPML on XLXSCPML_CPMLID = isnull(XLXSBJXHML_CPMLID,' ')   ");
            SQL.Add(" where 1=1  ");

            // An empty model ID means no filter at all; the voltage-grade filter is added only
            // when a model ID is given.
            if (!sXLXHID.Equals(""))
            {
                // The model comparison ignores case because both sides are upper-cased, but the
                // dictionary keys keep the stored spelling.
                SQL.Add(" and UPPER(XLXSBJXHML_XLXHID) =:pXLXHID ");
                SQL.ParamByName("pXLXHID").Value = sXLXHID.ToUpper();

                if (!sDYDJID.Equals(""))
                {
                    // Rows with a blank voltage grade are generic mappings that apply to any
                    // grade, so they are matched as well.
                    SQL.Add(" and (XLXSBJXHML_DYDJID =:pDYDJID or XLXSBJXHML_DYDJID = ' ') ");
                    SQL.ParamByName("pDYDJID").Value = sDYDJID;
                }
            }

            SQL.Add(" order by XLXSBJXHML_XLXHID,XLXSBJXHML_DYDJID ");

            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                string sKey = "";
                string sValue = "";
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Key "model|grade" and value "catalogID|catalogName", trimmed, so a blank
                    // grade gives a key ending in "|". When keys repeat, the first row in the
                    // ORDER BY order is kept.
                    sKey = ds.Tables[0].Rows[i]["XLXSBJXHML_XLXHID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSBJXHML_DYDJID"].ToString().Trim();
                    sValue = ds.Tables[0].Rows[i]["XLXSBJXHML_CPMLID"].ToString().Trim() + "|" + ds.Tables[0].Rows[i]["XLXSCPML_CPMLMC"].ToString().Trim();

                    if (!dicCPML.ContainsKey(sKey))
                    {
                        dicCPML.Add(sKey, sValue);
                    }
                }
            }
        }

        /// <summary>
        /// 报价单产品目录名称
        /// </summary>
        public static string GetChineseCategoryName(string sCPMLID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            // Wrapping the ID list in commas makes the LIKE match whole list items only: ",A1,B2,"
            // matches ",B2," but not ",B," when the ID is "B".
            SQL.Add("select XLXSCPML_CPMLMC from XLXSCPML where ','||rtrim(XLXSCPML_CPMLIDS)||',' like :pCPMLID ");
            SQL.ParamByName("pCPMLID").Value = "%," + sCPMLID.Trim() + ",%";
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Only the first matching row is used; an empty string means that no catalog lists
                // this ID.
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }

            return "";
        }

        /// <summary>
        /// 更新报价单明细的文本类型 成品目录名称 
        /// </summary>
        /// <param name="sBJDXHList">报价单明细序号列表，不传时，取MinXH以上的明细;</param>
        /// <param name="minBJDXH">报价单明细序号必须大于 minBJDXH; </param>
        /// <param name="CPMLMCisNULL">CPMLMC为NULL</param>
        public static void UpdateBJDMX_CPMLMC(string sBJDID, string sBJDXHList, Double minBJDXH, bool CPMLMCisNULL, ref string sErrorNum)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();

            // One MERGE writes both names into each selected detail row of the quote; rows that do
            // not match are left unchanged.
            SQL.Add(" merge into XLXSBJDMX tar ");

            SQL.Add(" using (  ");
            SQL.Add("    SELECT  XLXSBJDMX_BJDID, XLXSBJDMX_XH,");
            SQL.Add("           isnull(CPMLMC,' ') as CPMLMC,isnull(ZHCPMLMC,' ') as ZHCPMLMC    ");
            SQL.Add("       from XLXSBJDMX   ");
            // A maps the model with the row's own voltage grade and B the model with a blank
            // grade. The CASE below uses A's catalog and falls back to B's when A's is blank.
            SQL.Add("               left join XLXSBJXHML A on A.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and A.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')   ");
            SQL.Add("               left join XLXSBJXHML B on B.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and B.XLXSBJXHML_DYDJID = ' '    ");

            // For the chosen catalog ID, CPMLMC is that catalog's own name and ZHCPMLMC is the
            // smallest name among the catalogs whose CPMLIDS list contains it. A missing name is
            // written as a single space.
            SQL.Add(@" left join 
                        (select DY.XLXSCPML_CPMLID as CPMLID ,DY.XLXSCPML_CPMLMC as CPMLMC ,min(ZH.XLXSCPML_CPMLMC) as ZHCPMLMC
	                        from XLXSCPML DY 
	                        left join  XLXSCPML ZH  on   ','||rtrim(ZH.XLXSCPML_CPMLIDS)||',' like '%,'||rtrim(DY.XLXSCPML_CPMLID)||',%' 
	                        group by DY.XLXSCPML_CPMLID,DY.XLXSCPML_CPMLMC
                        ) CPML on CPML.CPMLID = case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end ");

            SQL.Add("       where  1=1  ");

            SQL.Add("       and XLXSBJDMX_BJDID = :pBJDID  ");
            // An empty list means no restriction by line number, and minBJDXH 0 means no lower
            // bound. Both filters are added to the source and to the ON clause, and the parameter
            // is bound only when the clause is present.
            if (!sBJDXHList.Equals(""))
            {
                SQL.Add("   and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
            }
            if (minBJDXH != 0)
            {
                SQL.Add("   and  XLXSBJDMX_XH > :minBJDXH");
            }
            SQL.Add(" ) sor ");
            SQL.Add(" on( ");
            SQL.Add("  1=1   ");
            SQL.Add("  and sor.XLXSBJDMX_BJDID = tar.XLXSBJDMX_BJDID   ");
            SQL.Add("  and sor.XLXSBJDMX_XH = tar.XLXSBJDMX_XH   ");
            // With CPMLMCisNULL only rows whose two names are both null or blank are updated, so
            // names already filled in are kept.
            if (CPMLMCisNULL)
            {
                SQL.Add("  and (isnull(tar.XLXSBJDMX_CPMLMC, ' ')= ' ' and isnull(tar.XLXSBJDMX_ZHCPMLMC, ' ')= ' ' )  ");
            }
            if (!sBJDXHList.Equals(""))
            {
                SQL.Add("   and " + CMISproDataBase.GetWhereEqual("tar.XLXSBJDMX_XH", sBJDXHList));
            }
            if (minBJDXH != 0)
            {
                SQL.Add("and  tar.XLXSBJDMX_XH > :minBJDXH");
            }
            SQL.Add(" ) ");
            SQL.Add(" when matched then update set  ");
            SQL.Add(" XLXSBJDMX_CPMLMC = sor.CPMLMC, ");
            SQL.Add(" XLXSBJDMX_ZHCPMLMC = sor.ZHCPMLMC ");

            if (minBJDXH != 0)
            {
                SQL.ParamByName("minBJDXH").Value = minBJDXH;
            }
            SQL.ParamByName("pBJDID").Value = sBJDID;

            // A failure of the statement is not thrown; it is reported through sErrorNum with a
            // fixed error code, and sErrorNum is left untouched on success.
            try
            {
                dberp.ExecSQL(SQL);
            }
            catch
            {
                sErrorNum = "UpdateBJDMX_CPMLMC_Error_1-1";
            }
        }

        /// <summary>
        /// 更新定作型录标志
        /// </summary>
        /// <param name="sBJDXHList">报价单明细序号列表，不传时，取MinXH以上的明细;</param>
        /// <param name="minBJDXH">报价单明细序号必须大于 minBJDXH; </param>
        public static void UpdateXDXLBZID(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sBJDXHList, int minBJDXH, ref string sErrorNum)
        {
            // Forwards to the overload that takes one more argument, passing 0 for it.
            UpdateXDXLBZID(dberp, SQL, sBJDID, sBJDXHList, minBJDXH, 0, ref sErrorNum);
        }
        #endregion

        #region 报价单明细基价、行情
        /// <summary>按表头与报价分类的当前设置重取一行明细的价格表报价、价格表基价、材料成本与报价单行情材料成本</summary>
        public static Dictionary<string, double> GetBJDMXBaseJG(string sBJDID, string sBJRQ, bool bJZBJHS, int iXSWS, string sTJ, string sLJ, string sBJU003, string sBJU018,
                                    string sJGBID, string sBJLY, string sJGCIDS, string sBJFLID, string sBJDHQLY, string sTZCLHQ, string sTBJCLID, string sLBJCLID,
                                    string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID, string sJLDW, string sBJDBJLY, string sWGCPBZ,
                                    string sOldJGBBJ, string sOldJGBJJ, string sOldCLCB, string sOldBJDHQCLCB)
        {
            // Passes all 27 arguments in the same order.
            return GetQuoteItemBasePrices(sBJDID, sBJRQ, bJZBJHS, iXSWS, sTJ, sLJ, sBJU003, sBJU018, sJGBID, sBJLY, sJGCIDS, sBJFLID, sBJDHQLY, sTZCLHQ,
                sTBJCLID, sLBJCLID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJLDW, sBJDBJLY, sWGCPBZ, sOldJGBBJ, sOldJGBJJ, sOldCLCB, sOldBJDHQCLCB);
        }

        /// <summary>按报价单表头填写的铜价、铝价更新报价单的铜、铝材料行情</summary>
        public static void UpdateBJDHQByTLJ(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sTBJCLID, string sLBJCLID, double fTJ, double fLJ, bool bHSBZ, string sWHRID, string sWHR)
        {
            // Passes the copper and aluminium prices and the maintainer to UpdateQuotePrices
            // unchanged.
            UpdateQuotePrices(dberp, SQL, sBJDID, sTBJCLID, sLBJCLID, fTJ, fLJ, bHSBZ, sWHRID, sWHR);
        }

        /// <summary>按报价日期与价格表生成报价单材料行情、物料行情</summary>
        public static void InsertXLXSBJDCLHQ_WLHQ_WithJGBHQ(TDatabase dberp, SqlBuilder SQL, string sBJDHQLY, string sBJDID, string sBJRQ, string sWHR, string sWHRID, string sJGBID)
        {
            // Passes the arguments unchanged; its order is sBJDHQLY, quote ID, date, then
            // maintainer name before maintainer ID.
            InsertQuoteMaterialPricesWithOrgPrices(dberp, SQL, sBJDHQLY, sBJDID, sBJRQ, sWHR, sWHRID, sJGBID);
        }
        #endregion

        #region 报价分类产品目录的报价材料
        /// <summary>
        /// 报价分类产品目录（XLXSBJFL_CPMLID）下结构表用到的报价材料，逗号分隔；分类没有产品目录时为空
        /// </summary>
        public static string GetCPMLBJCL(string sBJFLID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            // Joins the structure table rows to the catalog of the given category through the
            // catalog ID; rows with a blank catalog or material are left out, and DISTINCT removes
            // repeats.
            SQL.Add("select distinct XLJGCZBLM_BJCLID from XLJGCZBLM");
            SQL.Add("  join XLJGCZBML on XLJGCZBML_JGCZBID = XLJGCZBLM_JGCZBID and XLJGCZBML_JGCZBBBID = XLJGCZBLM_JGCZBBBID");
            SQL.Add("  join XLXSBJFL on XLXSBJFL_CPMLID = XLJGCZBML_CPMLID");
            SQL.Add(" where XLXSBJFL_BJFLID = :pBJFLID and isnull(XLXSBJFL_CPMLID,' ') <> ' ' and isnull(XLJGCZBLM_BJCLID,' ') <> ' '");
            SQL.Add(" order by XLJGCZBLM_BJCLID");
            SQL.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            DataSet ds = dberp.OpenDataSet(SQL);
            string sList = "";
            // Builds a sorted comma list such as "M1,M2" with no trailing comma; it stays empty
            // when nothing matches.
            foreach (DataRow dr in ds.Tables[0].Rows)
                sList += (sList.Equals("") ? "" : ",") + dr[0].ToString().Trim();
            return sList;
        }

        /// <summary>
        /// 报价分类的报价日行情材料（XLXSBJFLBJRHQCL）在报价日期的基础行情（含税价），键为报价材料ID；
        /// 分类有产品目录时只取目录结构表用到的材料
        /// </summary>
        public static Dictionary<string, double> GetCPMLBJCL_BJRCLHQ(string sBJFLID, string sBJRQ)
        {
            Dictionary<string, double> dic = new Dictionary<string, double>();
            DateTime tBJRQ;
            // A date that does not parse returns an empty dictionary without querying.
            if (!DateTime.TryParse(sBJRQ, out tBJRQ)) return dic;
            // Wrapped in commas for whole-item matching; ",," means the category has no catalog
            // materials, and then every material is kept.
            string sCPMLBJCL = "," + GetCPMLBJCL(sBJFLID) + ",";

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Add("select XLXSCLHQ_BJCLID,XLXSCLHQ_HSJG from XLXSCLHQ,");
            // For each of the category's XLXSBJFLBJRHQCL materials, the inner query finds the
            // latest start date among the 'ZZZZZZZZ' price rows in force on the date (start on or
            // before it, end on or after it or open). The outer query then reads the rows with
            // that start date.
            SQL.Add(" (select XLXSCLHQ_BJCLID as BJCLID,max(XLXSCLHQ_YXQS) as maxYXQS from XLXSCLHQ");
            SQL.Add("   where XLXSCLHQ_JGBID = 'ZZZZZZZZ' and XLXSCLHQ_YXQS <= :pBJRQ and (XLXSCLHQ_YXQZ >= :pBJRQ or XLXSCLHQ_YXQZ is null)");
            SQL.Add("     and exists(select 1 from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID = :pBJFLID and XLXSBJFLBJRHQCL_BJCLID = XLXSCLHQ_BJCLID)");
            SQL.Add("   group by XLXSCLHQ_BJCLID) x");
            SQL.Add(" where XLXSCLHQ_JGBID = 'ZZZZZZZZ' and XLXSCLHQ_BJCLID = BJCLID and XLXSCLHQ_YXQS = maxYXQS");
            SQL.ParamByName("pBJRQ").Value = tBJRQ;
            SQL.ParamByName("pBJFLID").Value = sBJFLID.Trim();
            DataSet ds = dberp.OpenDataSet(SQL);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string sBJCLID = dr["XLXSCLHQ_BJCLID"].ToString().Trim();
                // Skips materials outside the catalog list only when that list is not empty.
                if (!sCPMLBJCL.Equals(",,") && !sCPMLBJCL.Contains("," + sBJCLID + ",")) continue;
                // The indexer overwrites on a repeated material, so if two rows share the latest
                // start date the last one read wins.
                dic[sBJCLID] = CMISproConvert.StrToFloat(dr["XLXSCLHQ_HSJG"].ToString());
            }
            return dic;
        }
        #endregion
    }
}
