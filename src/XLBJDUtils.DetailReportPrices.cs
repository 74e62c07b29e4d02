/*
 * Works out the unit price figures and material weight for one detail line of a cable sales quote.
 * UpdateBjdDetailCosts reads its settings from a string dictionary and picks a price source: a
 * grouped price entry, a fixed zero for outsourced products, or the price table, with a separate
 * formula path for tables that IsJGEJGB flags. Each source yields string amounts that are
 * converted between units, rounded and returned through ref parameters. The private
 * ExistsRecordByParam helper runs existence checks against the DBERP database. The other public
 * helpers query the adjustment-factor order and a category setting, or build OR/AND filter text
 * from a comma-separated list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.WorkFlow;
using BraraRia.N_MISPRO.DataBuffer;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDUtils
    {
        /// <summary>
        /// 更新报价单明细_价格报表价
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <param name="sBJDID"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sXLBZID"></param>
        /// <param name="sDYDJID"></param>
        /// <param name="dic"></param>
        /// <param name="dCPJJ"></param>
        /// <param name="dJJ"></param>
        /// <param name="dCLCB"></param>
        /// <param name="dBJDHQCLCB"></param>
        /// <param name="fCLZL"></param>
        /// <param name="dicJJYZList_JGE"></param>
        /// <param name="sWGCPBZ"></param>
        public static void UpdateBjdDetailCosts(TDatabase dberp, SqlBuilder SQL, string sBJDID, string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID
            , Dictionary<string, string> dic
            , ref double dCPJJ, ref double dJJ, ref double dCLCB, ref double dBJDHQCLCB, ref double fCLZL, ref Dictionary<string, double> dicJJYZList_JGE
            , ref string sWGCPBZ, ref string sJGFBZ)
        {
            // All five numeric outputs are zeroed before any lookup. dicJJYZList_JGE, sWGCPBZ and
            // sJGFBZ are not reset here: sWGCPBZ and sJGFBZ are only ever set to "Y", in their own
            // branches, and otherwise keep whatever value the caller passed in.
            dCPJJ = 0;
            dJJ = 0;
            dCLCB = 0;
            dBJDHQCLCB = 0;
            fCLZL = 0;

            //是否价格调整为零
            bool bIsJGTZWLS = false;

            // Each setting is read from the caller's dictionary by a fixed key. The names the
            // local variables use stay close to those keys.
            string sCLXH = "";
            dic.TryGetValue("sXH", out sCLXH);
            string sBJSL = "0";
            dic.TryGetValue("fBJSL", out sBJSL);
            string sBJSLDW = "";
            dic.TryGetValue("sJLDW", out sBJSLDW);
            //2013-12-16 模板取整位数fQZWS
            string sXSWS = "5";
            dic.TryGetValue("iXSWS", out sXSWS);
            // The decimal-place count is clamped to the range 0 to 8 before it is used for
            // rounding. For example, "12" becomes 8 and "-3" becomes 0.
            int iXSWS = CMISproConvert.StrToInt(sXSWS);
            if (iXSWS < 0) iXSWS = 0;
            else if (iXSWS > 8) iXSWS = 8;

            //2013-05-31取BJD.sXSQYID
            string sXSQYID = "";
            dic.TryGetValue("sXSQYID", out sXSQYID);
            //2013-06-11取BJFLID
            string sBJFLID = "";
            dic.TryGetValue("sBJFLID", out sBJFLID);

            string sJGBID = "";
            dic.TryGetValue("sJGBID", out sJGBID);

            //2013-5-23
            string sBJDHQLY = "1";
            dic.TryGetValue("sBJDHQLY", out sBJDHQLY);

            //2013-7-5 报价日期
            string sBJRQ = "";
            dic.TryGetValue("sBJRQ", out sBJRQ);

            //2013-9-24  价格表ids
            string sJGBIDS = "";
            dic.TryGetValue("sJGBIDS", out sJGBIDS);

            string sJZBJHS = "Y";
            dic.TryGetValue("fJZBJHS", out sJZBJHS);
            // The tax flag is true only for an exact, case-sensitive "Y". It chooses the CLCB
            // column over the WSCLCB column in every cost dictionary read later.
            bool bJZBJHS = sJZBJHS.Equals("Y") ? true : false;

            string sLJJCLLX = "";
            dic.TryGetValue("sLJJCLLX", out sLJJCLLX);

            string sJCLLX = "";
            dic.TryGetValue("sJCLLX", out sJCLLX);

            string sBJLY = "";
            dic.TryGetValue("sBJLY", out sBJLY);

            string sTZCLHQ = "";
            dic.TryGetValue("sTZCLHQ", out sTZCLHQ);


            string sJGCIDS = "";
            dic.TryGetValue("sJGCIDS", out sJGCIDS);

            string sJGBTJYS = "";
            dic.TryGetValue("sJGBTJYS", out sJGBTJYS);

            string sTBJCLID = "";
            dic.TryGetValue("sTBJCLID", out sTBJCLID);

            string sLBJCLID = "";
            dic.TryGetValue("sLBJCLID", out sLBJCLID);

            string sTJ = "0";
            dic.TryGetValue("sTJ", out sTJ);
            if (sTJ.Equals("")) sTJ = "0";

            string sLJ = "0";
            dic.TryGetValue("sLJ", out sLJ);
            if (sLJ.Equals("")) sLJ = "0";
            //2013-12-04 传引数判断 values(@pXLXSBJD_BJU003,@pXLXSBJD_BJU018)
            string sBJU003 = "";
            dic.TryGetValue("sBJU003", out sBJU003);

            string sBJU018 = "";
            dic.TryGetValue("sBJU018", out sBJU018);

            // This flag splits the main branch in two. It also decides whether the ten JZ factor
            // slots below get created at all.
            bool bIsJGEJGB = IsJGEJGB(sJGBID.Trim());

            // Dictionary.Add throws when a key already exists, so the caller must pass a
            // dictionary that holds none of JZ01 to JZ10 whenever the table qualifies. Each slot
            // starts at zero and is overwritten only when the expression path below runs.
            if (bIsJGEJGB)
            {
                dicJJYZList_JGE.Add("JZ01", 0);
                dicJJYZList_JGE.Add("JZ02", 0);
                dicJJYZList_JGE.Add("JZ03", 0);
                dicJJYZList_JGE.Add("JZ04", 0);
                dicJJYZList_JGE.Add("JZ05", 0);
                dicJJYZList_JGE.Add("JZ06", 0);
                dicJJYZList_JGE.Add("JZ07", 0);
                dicJJYZList_JGE.Add("JZ08", 0);
                dicJJYZList_JGE.Add("JZ09", 0);
                dicJJYZList_JGE.Add("JZ10", 0);
            }

            // The amounts travel as strings through the branches and are parsed to double once,
            // near the end. A branch that assigns nothing leaves an empty string, which is parsed
            // with a default of 0.
            string sCPJJ = "";
            string sJJ = "";
            string sCLCB = "";
            string sBJDHQCLCB = "";
            // The quote-unit conversion ratio defaults to 1, and the outsourced branch keeps it at
            // 1. At the end it multiplies all four price outputs.
            double fBJDJLDWHSBL = 1;

            //2013-12-04 传引数判断 values(@pXLXSBJD_BJU003,@pXLXSBJD_BJU018)
            string sJLDW = GetJGBJLDW(sJGBID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJU003, sBJU018);

            string sJsDw = GetsJSDW(sJLDW, sBJU003);

            //取得报价分类信息
            ComponentCategoryInfo BJFLXXInfo = GetBJFLXX(sBJFLID);
            //取得价格表类型，目前只有A型有BJDHQ价格调整
            string sJGBLX = GetPriceRecordById(sJGBID).ReferenceSource; ;

            // Three mutually exclusive sources are tried in order. A grouped price entry for the
            // quote date comes first, then an outsourced product, and only after that the
            // price-table logic.
            if (IsPriceGroupItem(sBJRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID))
            {
                //如果是分价格表的规格模式系列型号
                //1.从价格表文本明细查出价格信息
                sJGFBZ = "Y";
                double fCPJJ = 0;
                double fCLCB = 0;
                string sJGFL = "";
                // Fills the unit cost, the price and the price unit (sJGFL) from the group entry.
                // That unit, rather than the table unit, is then converted to the quote unit.
                GetPriceGroupRates(sBJRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID,
                    bJZBJHS, sBJU018, ref fCPJJ, ref fCLCB, ref sJGFL);
                // The detailed conversion overload, which also receives the product keys, is used
                // only when both units are in BaseUnitList. Otherwise the plain two-unit overload
                // is used.
                if (BaseUnitList.IndexOf(sJGFL.ToUpper()) >= 0 && BaseUnitList.IndexOf(sBJSLDW.ToUpper()) >= 0)
                {
                    fBJDJLDWHSBL = GetJLDWHSBL_JG(sJGFL, sBJSLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                }
                else
                {
                    fBJDJLDWHSBL = GetJLDWHSBL_JG(sJGFL, sBJSLDW);
                }

                sCPJJ = System.Convert.ToString(fCLCB).Trim();
                sJJ = System.Convert.ToString(fCPJJ).Trim();
                sCLCB = System.Convert.ToString(fCPJJ).Trim();
                sBJDHQCLCB = System.Convert.ToString(fCPJJ).Trim();
            }
            else if (IsOutsourcedProduct(sXLXHID,sXLGGID,sXLBZID,sDYDJID))
            {
                //4.2.3网格药剂的丝网规格处理  取0
                sWGCPBZ = "Y";
                // Outsourced products get all four amounts at "0" and a ratio of 1, so every
                // output ends as zero.
                fBJDJLDWHSBL = 1;
                sCPJJ = "0";
                sJJ = "0";
                sCLCB = "0";
                sBJDHQCLCB = "0";
            }
            else
            {

                #region


                // Price tables that are not flagged by IsJGEJGB take their prices from table rows
                // and from the various material-cost sources. Flagged tables go to the formula
                // branch further down.
                if (!bIsJGEJGB)
                {

                    //1.2.2是否存在计量单位换算
                    if (BaseUnitList.IndexOf(sJsDw.ToUpper()) >= 0 && BaseUnitList.IndexOf(sBJSLDW.ToUpper()) >= 0)
                    {
                        // Uses the calculation unit derived from sJLDW and sBJU003 when both units
                        // are base units, and the raw table unit otherwise.
                        fBJDJLDWHSBL = GetJLDWHSBL_JG(sJsDw, sBJSLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                    }
                    else
                    {
                        fBJDJLDWHSBL = GetJLDWHSBL_JG(sJLDW, sBJSLDW);
                    }


                    // A lookup mode of "3" reads the table prices directly. It recalculates them
                    // only when this quote has its own material-cost records.
                    if (sJGBTJYS.Trim().Equals("3"))
                    {
                        XLBJDInfo.GetFromJGB(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS, bJZBJHS, sBJU018,
                            ref sCPJJ, ref sJJ, ref sCLCB);
                        // The quote-level cost starts as a copy of the table material cost.
                        // CalculateQuotedPrices may overwrite it below.
                        sBJDHQCLCB = sCLCB;
                        bool bchk = false;
                        // bchk becomes true only when the material-cost override flag is "Y", the
                        // quote ID is not blank after trimming, and at least one XLXSBJDCLHQ row
                        // exists for this quote.
                        if (sTZCLHQ.Equals("Y"))
                        {
                            if (!sBJDID.Trim().Equals(""))
                            {

                                if (ExistsRecordByParam("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID=:pBJDID", "pBJDID", sBJDID))
                                {
                                    bchk = true;
                                }
                            }
                        }
                        if (bchk)
                        {
                            if (BaseUnitList.IndexOf(sJsDw.ToUpper()) >= 0)
                            {
                                Dictionary<string, double> dicJJYZList = new Dictionary<string, double>();
                                // The recalculation also needs a base calculation unit. Its factor
                                // results are collected in a local dictionary that this method
                                // does not read again.
                                CalculateQuotedPrices(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDID, sBJRQ,
                                    bJZBJHS, iXSWS, sJGBID, sJGBIDS, sBJSLDW, sBJU003, sBJU018, dic["sJSBLFS"], sTBJCLID, sLBJCLID,
                                    sTJ, sLJ, bchk, ref sCPJJ, ref sJJ, ref sBJDHQCLCB, ref sCLCB, ref dicJJYZList);
                            }
                        }
                    }
                    else
                    {
                        // GetPriceDetailByOrdinal rewrites the four product keys through ref. The
                        // originals are saved here so they can be put back afterwards, because the
                        // keys are used again for the ZZZZ check, the weight and the returned
                        // rounding.
                        string tempXLXHID = sXLXHID, tempXLGGID = sXLGGID, tempXLBZID = sXLBZID, tempDYDJID = sDYDJID;
                        int iTOPSYXH = 0;
                        // The two scale factors default to 1, so they change nothing unless
                        // ExistedSYJGBMX supplies other values.
                        double fQADJ = 1;
                        double fLADJ = 1;
                        bool bExistedSYJGBMX = false;
                        // Only lookup mode "1" checks for a substitute table row. With any other
                        // mode bExistedSYJGBMX stays false and the keys are never swapped.
                        if (sJGBTJYS.Trim().Equals("1"))
                        {
                            bExistedSYJGBMX = ExistedSYJGBMX(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, ref iTOPSYXH, ref fQADJ, ref fLADJ);
                        }
                        // For sources "D" and "C", table prices are read first. When the
                        // calculation unit is a base unit, the material cost is then replaced by
                        // the quote-date material cost, looked up under the substitute keys when a
                        // substitute row exists.
                        if (sBJLY.Equals("D") || sBJLY.Equals("C"))
                        {
                            XLBJDInfo.GetFromJGB(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS, bJZBJHS, sBJU018,
                             ref sCPJJ, ref sJJ, ref sCLCB);
                            if (BaseUnitList.IndexOf(sJsDw.ToUpper()) >= 0)
                            {
                                // The keys are swapped only for this one lookup. They are restored
                                // straight after it, so the rest of this branch works on the
                                // original product.
                                if (bExistedSYJGBMX) GetPriceDetailByOrdinal(sJGBID, iTOPSYXH, ref sXLXHID, ref sXLGGID, ref sXLBZID, ref sDYDJID);
                                var dictmp = GetCLCB_BJHQ(sBJFLID, sJGBID, sBJRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJLDW, sBJU003);
                                if (bExistedSYJGBMX)
                                {
                                    sXLXHID = tempXLXHID; sXLGGID = tempXLGGID; sXLBZID = tempXLBZID; sDYDJID = tempDYDJID;
                                }
                                // The zero-price flag comes from the JgIsZero entry, and only the
                                // exact value 1 counts as true. The flag later flips the sign of
                                // the quote-level cost.
                                bIsJGTZWLS = dictmp["JgIsZero"] == 1 ? true : false;
                                if (bJZBJHS)
                                {
                                    sCLCB = dictmp["CLCB"].ToString();
                                }
                                else
                                {
                                    sCLCB = dictmp["WSCLCB"].ToString();
                                }
                            }
                        }
                        // 计量单位核算
                        else
                        {
                            // For other sources with a base calculation unit, the quote-date
                            // material cost is used if the category has any XLXSBJFLBJRHQCL rows.
                            // Otherwise the code falls back to the plain table read.
                            if (BaseUnitList.IndexOf(sJsDw.ToUpper()) >= 0)
                            {
                                //取价格表引用BJFLID=sBJFLID ,RQ (<=sBJRQ)  最大一天型系列报价单回亲成本 
                                if (ExistsRecordByParam("select top 1 XLXSBJFLBJRHQCL_BJCLID from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID=:pBJFLID", "pBJFLID", sBJFLID))
                                {
                                    /*
                                     * 【只对JB放开取重取整】220428
                                     * 系列选配商，当材料为 可以查询到 对应报价分类配置的 报价日回亲成本时，
                                                如果 报价单需要 取重取整，并且 计量单位（即数量“个”）属于 可取整计量单位  
                                     * （报价单 是否取整 和 计量单位 不涉及 在引用报价日回亲成本时，进行取整）。
                                     */
                                    if (sBJU018.Equals("Y") && CastUnitList.Contains(sJLDW.ToUpper()))
                                    {
                                        // With rounding by cast unit switched on ("Y") and a unit
                                        // in CastUnitList, the digits passed are
                                        // CalcDecimalDigits. This keeps the intermediate value
                                        // unrounded, because the final step multiplies by the
                                        // ratio before it rounds.
                                        GetFromJGB_BJRHQ(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS, sBJRQ,
                                          bJZBJHS, CalcDecimalDigits.ToString(), sBJFLID, sJLDW, sBJU003, ref sCPJJ, ref sJJ, ref sCLCB, ref bIsJGTZWLS);
                                    }
                                    else
                                    {
                                        // In every other case the template's clamped place count
                                        // is passed as text.
                                        GetFromJGB_BJRHQ(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS, sBJRQ,
                                       bJZBJHS, iXSWS.ToString(), sBJFLID, sJLDW, sBJU003, ref sCPJJ, ref sJJ, ref sCLCB, ref bIsJGTZWLS);
                                    }
                                }
                                else
                                {
                                    XLBJDInfo.GetFromJGB(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID
                                        , sJGCIDS
                                        , bJZBJHS, sBJU018,
                                     ref sCPJJ, ref sJJ, ref sCLCB);
                                }
                            }
                            else
                            {
                                XLBJDInfo.GetFromJGB(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS, bJZBJHS, sBJU018,
                                    ref sCPJJ, ref sJJ, ref sCLCB);
                            }
                        }

                        string sExst_CLQD_ZZZZ = "N";
                        // Checks for a material-list row with item ZZZZ for the current keys. When
                        // such a row exists, the substitute keys and the QADJ/LADJ scaling below
                        // are not used, and neither is the list-total source for mode "3".
                        string sSQL_Exst_CLQD_ZZZZ = "select 1 from XLXSCLQD where XLXSCLQD_XLXHID=:pXLXHID and XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID and XLXSCLQD_DYDJID=:pDYDJID and XLXSCLQD_WPID='ZZZZ' ";
                        if (ExistsRecordByParam(sSQL_Exst_CLQD_ZZZZ, "pXLXHID", sXLXHID, "pXLGGID", sXLGGID, "pXLBZID", sXLBZID, "pDYDJID", sDYDJID)) sExst_CLQD_ZZZZ = "Y";

                        // The keys are swapped again, this time across the whole cost block that
                        // follows. The restore happens where sPLDCLFL is tested.
                        if (bExistedSYJGBMX && sExst_CLQD_ZZZZ.Equals("N"))
                        {

                            tempXLXHID = sXLXHID; tempXLGGID = sXLGGID; tempXLBZID = sXLBZID; tempDYDJID = sDYDJID;
                            GetPriceDetailByOrdinal(sJGBID, iTOPSYXH, ref sXLXHID, ref sXLGGID, ref sXLBZID, ref sDYDJID);
                        }

                        // Source "1" takes the quote-level cost from the material cost. The sign
                        // is flipped when the zero-price flag is set, so a cost of 12.5 becomes
                        // -12.5.
                        if (sBJDHQLY.Trim().Equals("1"))
                        {
                            if (bIsJGTZWLS)
                            {
                                sBJDHQCLCB = System.Convert.ToString(CMISproConvert.StrToFloat(sCLCB) * (-1));
                            }
                            else
                            {
                                sBJDHQCLCB = sCLCB;
                            }
                        }

                        else
                        {
                            //引用报价分类的导入规则成本
                            var dictgz = GetCLCB_BJRHQ(sBJRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                            // Any other source takes the category's import-rule cost for the quote
                            // date. It then applies the same sign rule and the same tax-column
                            // choice.
                            bIsJGTZWLS = dictgz["JgIsZero"] == 1 ? true : false;
                            if (bIsJGTZWLS)
                            {
                                if (bJZBJHS)
                                {
                                    sBJDHQCLCB = System.Convert.ToString(dictgz["CLCB"] * (-1));
                                }
                                else
                                {
                                    sBJDHQCLCB = System.Convert.ToString(dictgz["WSCLCB"] * (-1));
                                }
                            }
                            else
                            {
                                if (bJZBJHS)
                                {
                                    sBJDHQCLCB = dictgz["CLCB"].ToString();
                                }
                                else
                                {
                                    sBJDHQCLCB = dictgz["WSCLCB"].ToString();
                                }
                            }
                            //2013-7-26丝网到计量单位的换算倍数
                            double dJLDWHSBL_WgWnToDJLDW = GetJLDWHSBL_JG(sBJU003, sJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                            // Converts the rule cost from the sBJU003 unit to the price-table
                            // unit. For example, a cost of 3 with a ratio of 0.5 gives 1.5.
                            sBJDHQCLCB = System.Convert.ToString(CMISproConvert.StrToFloat(sBJDHQCLCB) * dJLDWHSBL_WgWnToDJLDW);
                        }

                        // A quote-specific material-cost record overrides whatever quote-level
                        // cost was chosen above. This happens only when the override flag is "Y"
                        // and XLXSBJDCLHQ rows exist for the quote.
                        if (sTZCLHQ.Equals("Y"))
                        {
                            if (!sBJDID.Equals(""))
                            {
                                if (ExistsRecordByParam("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID=:pBJDID", "pBJDID", sBJDID))
                                {
                                    var dictgz = GetCLCB_BJDHQ(sBJDID, sBJRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                                    if (bJZBJHS)
                                    {
                                        sBJDHQCLCB = dictgz["CLCB"].ToString();
                                    }
                                    else
                                    {
                                        sBJDHQCLCB = dictgz["WSCLCB"].ToString();
                                    }
                                    //2013-7-26丝网到计量单位的换算倍数
                                    double dJLDWHSBL_WgWnToDJLDW = GetJLDWHSBL_JG(sBJU003, sJLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                                    // The price fields are rebuilt from the quote-level cost only
                                    // when the category flag ABJDHQJSBJ is "Y" and the table type
                                    // is "A". In addition, either a matching table detail must
                                    // exist or the category flag FJGBCPBJSBJ must be "N".
                                    if (BJFLXXInfo.XLXSBJFL_ABJDHQJSBJ == "Y" && sJGBLX == "A")
                                    {
                                        if (ISExistJGBMX(sJGBID, sJGCIDS, sXLXHID, sXLGGID, sXLBZID, sDYDJID)
                                            || BJFLXXInfo.XLXSBJFL_FJGBCPBJSBJ == "N")
                                        {
                                            sJJ = sBJDHQCLCB;
                                            // The cost is rounded first, then turned into a
                                            // product price by GetCPJJbyCLCB, rounded again and
                                            // scaled by fQADJ. Both values are taken before the
                                            // unit conversion.
                                            sCPJJ = System.Convert.ToString(NumberUtils.RoundX(GetCPJJbyCLCB(NumberUtils.RoundX(CMISproConvert.StrToFloat(sJJ), iXSWS), sJGBID, sJGCIDS, sXLXHID, sXLGGID, sXLBZID, sDYDJID), iXSWS) * fQADJ);
                                            sJJ = CMISproConvert.StrToFloat(sJJ) * dJLDWHSBL_WgWnToDJLDW + "";
                                            // Both prices are converted with the same ratio, and
                                            // the next statement converts the quote-level cost by
                                            // that ratio as well. The amounts therefore stay in
                                            // the same unit.
                                            sCPJJ = CMISproConvert.StrToFloat(sCPJJ) * dJLDWHSBL_WgWnToDJLDW + "";
                                        }
                                    }
                                    //2013-12-31当价格表底呱呱转成计量单位的时候 乘以面积
                                    sBJDHQCLCB = CMISproConvert.StrToFloat(sBJDHQCLCB) * dJLDWHSBL_WgWnToDJLDW + "";
                                }
                            }
                        }

                        // The global material-cost mode decides what happens next. "2" scales by
                        // fQADJ, "4" scales by fLADJ, and "3" replaces the quote-level cost with
                        // the list total.
                        string sPLDCLFL = GetCPLJGS();

                        if (bExistedSYJGBMX && sExst_CLQD_ZZZZ.Equals("N"))
                        {
                            // The original product keys are restored here, before the scaling. The
                            // list-total lookup below therefore always uses the original product.
                            sXLXHID = tempXLXHID; sXLGGID = tempXLGGID; sXLBZID = tempXLBZID; sDYDJID = tempDYDJID;
                            if (sPLDCLFL == "2")
                            {
                                // For example, with fQADJ 1.2 and a material cost of 10, both the
                                // quote-level cost and the material cost become 12.
                                sBJDHQCLCB = System.Convert.ToString(CMISproConvert.StrToFloat(sBJDHQCLCB) * fQADJ);
                                sCLCB = System.Convert.ToString(CMISproConvert.StrToFloat(sCLCB) * fQADJ);
                            }
                            if (sPLDCLFL == "4")
                            {
                                sBJDHQCLCB = System.Convert.ToString(CMISproConvert.StrToFloat(sBJDHQCLCB) * fLADJ);
                                sCLCB = System.Convert.ToString(CMISproConvert.StrToFloat(sCLCB) * fLADJ);
                            }
                        }

                        // This applies whether or not a substitute row exists, as long as no ZZZZ
                        // row does. The price fields keep their earlier values.
                        if (sExst_CLQD_ZZZZ.Equals("N") && sPLDCLFL == "3")//取清单集单材料回亲
                        {
                            double fCLTJ = GetQuoteCostValue(sBJDID, sBJRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID, bJZBJHS, sJLDW, sBJU003);
                            sBJDHQCLCB = System.Convert.ToString(fCLTJ);
                        }
                    }
                }
                else if (bIsJGEJGB)
                {
                    //2013-2-26修改此处取计量单位
                    if (BaseUnitList.IndexOf(sJsDw.ToUpper()) >= 0 && BaseUnitList.IndexOf(sBJSLDW.ToUpper()) >= 0)
                    {
                        // Flagged tables convert from the sBJU003 unit rather than from the table
                        // unit.
                        fBJDJLDWHSBL = GetJLDWHSBL_JG(sBJU003, sBJSLDW, sBJU003, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                    }
                    else
                    {
                        fBJDJLDWHSBL = GetJLDWHSBL_JG(sBJU003, sBJSLDW);
                    }

                    // Works out the same per-quote override condition as the mode "3" path and
                    // passes it to the cost lookup.
                    bool bchk = false;
                    if (sTZCLHQ.Equals("Y"))
                    {
                        if (!sBJDID.Equals(""))
                        {

                            if (ExistsRecordByParam("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID=:pBJDID", "pBJDID", sBJDID))
                            {
                                bchk = true;
                            }
                        }
                    }

                    // One rule-cost lookup supplies the material cost for all three price fields.
                    // It uses the two material IDs and the two amounts read from sTJ and sLJ.
                    Dictionary<string, double> dicGZ = GetCLCB_JGE(sBJRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID
                        , sTBJCLID, sLBJCLID, sTJ, sLJ, bJZBJHS, bchk
                        , sBJDID);

                    bIsJGTZWLS = dicGZ["JgIsZero"] == 1 ? true : false;
                    sCLCB = dicGZ["CLCB"].ToString();//计量材料成本
                    sCPJJ = sCLCB;//计量材料成本
                    sJJ = sCLCB;//计量材料成本

                    // The zero-price flag makes the quote-level cost negative. The other three
                    // amounts get the same treatment after the formula step.
                    if (bIsJGTZWLS)
                    {
                        sBJDHQCLCB = System.Convert.ToString(dicGZ["CLCB"] * (-1));
                    }
                    else
                    {
                        sBJDHQCLCB = sCLCB;//计量材料成本
                    }

                    DataSet dsetXLXSJGBYZ;
                    string sJGBTJYSS;
                    Dictionary<string, string> dicInput;
                    Dictionary<string, string> dicJGBTZYZ;

                    dsetXLXSJGBYZ = new DataSet();
                    sJGBTJYSS = "";
                    dicInput = new Dictionary<string, string>();
                    dicJGBTZYZ = new Dictionary<string, string>();

                    // Loads the table's adjustment-factor rows and the category's lookup mode. A
                    // mode of "1" switches on the expression calculation below.
                    GetdsJGBYZ_JGE(sJGBID.Trim(), ref dsetXLXSJGBYZ);
                    sJGBTJYSS = GetJGBTJYSSByBJFLID(sBJFLID);

                    dicInput.Clear();
                    dicInput.Add("XLXHID", sXLXHID);
                    dicInput.Add("XLGGID", sXLGGID);
                    dicInput.Add("XLBZID", sXLBZID);
                    dicInput.Add("DYDJID", sDYDJID);
                    dicInput.Add("BJDJLDWHSBL", fBJDJLDWHSBL.ToString().Trim());
                    // Builds the adjustment values for this product from the loaded factor rows.
                    // The inputs are the product keys and the conversion ratio. The result holds
                    // the JSGS, JJFirst, JJ, JD, KD and SX entries along with the JZ slots.
                    dicJGBTZYZ = GetJGBTZYZ_JGE(sJGBID.Trim(), "0", dsetXLXSJGBYZ, dicInput);

                    // The base price is the material cost rounded to the template places. If no
                    // expression runs, it becomes the product price unchanged.
                    string sCPJJTemp = NumberUtils.RoundX(CMISproConvert.StrToFloat(sCLCB), iXSWS).ToString().Trim();
                    double cJJDJ = NumberUtils.RoundX(CMISproConvert.StrToFloat(sCPJJTemp), iXSWS);

                    if (sJGBTJYSS.Equals("1"))
                    {
                        //表达式计算
                        string csJJDJ = "";

                        string sJSGS = dicJGBTZYZ["JSGS"].Trim();
                        if (sJSGS.Equals(""))
                        {
                            // Without a custom formula, the JJFirst flag decides where the
                            // addition happens. With cost 10, JJ 2, JD 1.1, KD 1 and SX 1, JJFirst
                            // "1" gives (10+2)*1.1 = 13.2, and any other value gives 10*1.1+2 =
                            // 13.
                            if (dicJGBTZYZ["JJFirst"].Equals("1"))
                            {
                                csJJDJ = "(" + sCPJJTemp + "+" + dicJGBTZYZ["JJ"] + ")*(" + dicJGBTZYZ["JD"] + ")*(" + dicJGBTZYZ["KD"] + ")*(" + dicJGBTZYZ["SX"] + ")";
                            }
                            else
                            {
                                csJJDJ = sCPJJTemp + "*(" + dicJGBTZYZ["JD"] + ")*(" + dicJGBTZYZ["KD"] + ")*(" + dicJGBTZYZ["SX"] + ")+(" + dicJGBTZYZ["JJ"] + ")";
                            }
                        }
                        else
                        {
                            // A custom formula gets every JGBJJ token replaced by the rounded base
                            // price before it is evaluated.
                            csJJDJ = sJSGS.Replace("JGBJJ", sCPJJTemp);
                        }

                        gtExpression exp = new gtExpression();
                        try
                        {
                            // The evaluated result is rounded to 15 places. Any exception from the
                            // evaluator sets the price to 0 instead of being passed on.
                            cJJDJ = NumberUtils.RoundX(exp.Evaluate(csJJDJ), 15);
                        }
                        catch
                        {
                            cJJDJ = 0;
                        }

                        //读取价格表引用额外价格，同时进行计量单位换算
                        Dictionary<string, double> dicJHB_JLDWHSBLList = new Dictionary<string, double>();
                        //2013-3-21:1 价格表引用JJ合并处理办法会导致明细在价格表引用方式下不发生换算，暂仅在此采用倍数叠加方式解决
                        //计量单位转化
                        int iJZBJJJYZCSJYHS = 0;
                        // Gives each factor row a multiplier. Rows whose method is "JJ" get the
                        // quote-unit ratio, and the rest get 1.
                        for (; iJZBJJJYZCSJYHS < dsetXLXSJGBYZ.Tables[0].Rows.Count; iJZBJJJYZCSJYHS++)
                        {
                            string backRuleID = dsetXLXSJGBYZ.Tables[0].Rows[iJZBJJJYZCSJYHS]["XLXSJGBYZ_YZID"].ToString().Trim();
                            string backRuleDoneType = dsetXLXSJGBYZ.Tables[0].Rows[iJZBJJJYZCSJYHS]["XLXSTZYZ_JJFS"].ToString().Trim();

                            if (backRuleDoneType.Equals("JJ") && !dicJHB_JLDWHSBLList.ContainsKey(backRuleID))
                            {
                                dicJHB_JLDWHSBLList.Add(backRuleID, fBJDJLDWHSBL);
                            }
                            else
                            {
                                dicJHB_JLDWHSBLList.Add(backRuleID, 1);
                            }
                        }

                        int j = 1;
                        // Multiplies each of JZ01 to JZ10 that has both a value and a multiplier.
                        // For example, JZ03 = "0.5" with a ratio of 1000 becomes "500".
                        for (; j <= 10; j++)//价格表计量单位倍数叠加
                        {
                            string myZYZNum = "JZ" + j.ToString().PadLeft(2, '0');
                            if (dicJGBTZYZ.ContainsKey(myZYZNum) && dicJHB_JLDWHSBLList.ContainsKey(myZYZNum))
                            {
                                double fTmp = CMISproConvert.StrToFloat(dicJGBTZYZ[myZYZNum].Trim(), 0) * dicJHB_JLDWHSBLList[myZYZNum];
                                dicJGBTZYZ[myZYZNum] = fTmp.ToString();
                            }
                        }

                        // Copies the ten converted factors into the caller's dictionary. Text that
                        // cannot be parsed becomes 0.
                        dicJJYZList_JGE["JZ01"] = CMISproConvert.StrToFloat(dicJGBTZYZ["JZ01"], 0);
                        dicJJYZList_JGE["JZ02"] = CMISproConvert.StrToFloat(dicJGBTZYZ["JZ02"], 0);
                        dicJJYZList_JGE["JZ03"] = CMISproConvert.StrToFloat(dicJGBTZYZ["JZ03"], 0);
                        dicJJYZList_JGE["JZ04"] = CMISproConvert.StrToFloat(dicJGBTZYZ["JZ04"], 0);
                        dicJJYZList_JGE["JZ05"] = CMISproConvert.StrToFloat(dicJGBTZYZ["JZ05"], 0);
                        dicJJYZList_JGE["JZ06"] = CMISproConvert.StrToFloat(dicJGBTZYZ["JZ06"], 0);
                        dicJJYZList_JGE["JZ07"] = CMISproConvert.StrToFloat(dicJGBTZYZ["JZ07"], 0);
                        dicJJYZList_JGE["JZ08"] = CMISproConvert.StrToFloat(dicJGBTZYZ["JZ08"], 0);
                        dicJJYZList_JGE["JZ09"] = CMISproConvert.StrToFloat(dicJGBTZYZ["JZ09"], 0);
                        dicJJYZList_JGE["JZ10"] = CMISproConvert.StrToFloat(dicJGBTZYZ["JZ10"], 0);
                    }

                    if (bIsJGTZWLS)
                    {
                        // The zero-price flag negates the formula price, the material cost and the
                        // price. Otherwise only the product price takes the formula result.
                        sCPJJ = System.Convert.ToString(cJJDJ * (-1));
                        sCLCB = System.Convert.ToString(CMISproConvert.StrToFloat(sCLCB) * (-1));
                        sJJ = System.Convert.ToString(CMISproConvert.StrToFloat(sJJ) * (-1));
                    }
                    else
                    {
                        sCPJJ = cJJDJ.ToString().Trim();
                    }
                    #endregion

                }
            }

            //赋值
            dCPJJ = CMISproConvert.StrToFloat(sCPJJ, 0);
            dJJ = CMISproConvert.StrToFloat(sJJ, 0);
            dCLCB = CMISproConvert.StrToFloat(sCLCB, 0);
            dBJDHQCLCB = CMISproConvert.StrToFloat(sBJDHQCLCB, 0);
            //定额取选配取整fQZWS(iXSWS)
            if (sBJU018.Equals("Y") && CastUnitList.Contains(sJLDW.ToUpper()))
            {
                // The order of rounding and conversion depends on cast-unit rounding. When it is
                // active ("Y" and a CastUnitList unit), the code converts first and then rounds.
                // Assuming RoundX rounds to the given number of places, 1.234567 with two places
                // and a ratio of 1000 gives 1234.57 this way.
                dCPJJ = dCPJJ * fBJDJLDWHSBL;
                dJJ = dJJ * fBJDJLDWHSBL;
                dCLCB = dCLCB * fBJDJLDWHSBL;
                dBJDHQCLCB = dBJDHQCLCB * fBJDJLDWHSBL;

                dCPJJ = NumberUtils.RoundX(dCPJJ, iXSWS);
                dJJ = NumberUtils.RoundX(dJJ, iXSWS);
                dCLCB = NumberUtils.RoundX(dCLCB, iXSWS);
                dBJDHQCLCB = NumberUtils.RoundX(dBJDHQCLCB, iXSWS);
            }
            else
            {
                // In all other cases the code rounds first and then converts. The same inputs give
                // 1.23 × 1000 = 1230, so the converted value is not rounded again.
                dCPJJ = NumberUtils.RoundX(dCPJJ, iXSWS);
                dJJ = NumberUtils.RoundX(dJJ, iXSWS);
                dCLCB = NumberUtils.RoundX(dCLCB, iXSWS);
                dBJDHQCLCB = NumberUtils.RoundX(dBJDHQCLCB, iXSWS);

                dCPJJ = dCPJJ * fBJDJLDWHSBL;
                dJJ = dJJ * fBJDJLDWHSBL;
                dCLCB = dCLCB * fBJDJLDWHSBL;
                dBJDHQCLCB = dBJDHQCLCB * fBJDJLDWHSBL;
            }



            //计算材料重量
            //'删除产品材料重量为0的数量
            if (!(CMISproConvert.StrToFloat(sBJSL) == 0))
            {
                // A quantity of zero, or a quantity that parses to zero, forces the weight to 0.
                // Any other quantity starts from the product's unit material weight.
                fCLZL = GetCLZL(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID);

                double dJLDWHSBL = 1;


                // For weight-based quote units, the weight is the quantity times the unit's weight
                // ratio, and the looked-up unit weight is ignored.
                if (sJCJLDWList_Weg.IndexOf(sBJSLDW.ToUpper()) >= 0)
                {
                    dJLDWHSBL = GetCLZL_BJDJLDW(sBJSLDW);
                    fCLZL = CMISproConvert.StrToFloat(sBJSL) * dJLDWHSBL;
                }
                else
                {
                    // Other units multiply the unit weight by the quantity and then by the ratio
                    // from sBJU003 to the quote unit. For example, 0.25 × 40 × 1 = 10.
                    dJLDWHSBL = GetJLDWHSBL_JG(sBJU003, sBJSLDW);

                    fCLZL = fCLZL * CMISproConvert.StrToFloat(sBJSL);
                    fCLZL = fCLZL * dJLDWHSBL;
                }

            }
            else
            {
                fCLZL = 0;
            }

            // The weight is always rounded to 6 places, however many places the price template
            // uses.
            fCLZL = NumberUtils.RoundX(fCLZL, 6);
        }

        /// <summary>
        /// Runs an existence query on the DBERP database. The variable arguments are read as
        /// name/value pairs, so an odd trailing name is ignored and a null value is bound as an
        /// empty string. The result is true only when the first result table has at least one row.
        /// </summary>
        private static bool ExistsRecordByParam(string sSQL, params string[] sNameValues)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add(sSQL);
            for (int i = 0; i + 1 < sNameValues.Length; i += 2)
            {
                SQL.ParamByName(sNameValues[i]).Value = sNameValues[i + 1] ?? "";
            }
            DataSet ds = dberp.OpenDataSet(SQL);
            return ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// Returns true only when the factor with the lowest XSXH among those linked to the
        /// category and not marked BCYTJ "Y" has method "JJ". No rows gives false.
        /// </summary>
        public static bool JJFirst_BJDYZ(string sBJFLID)
        {
            bool bJJxx = false;
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("select XLXSTZYZ_JJFS from XLXSBJFLYZ ");
            SQL.Add("left join XLXSTZYZ on XLXSTZYZ_YZID = XLXSBJFLYZ_YZID ");
            SQL.Add("where XLXSBJFLYZ_BJFLID =:pBJFLID ");
            SQL.Add("and isnull(XLXSTZYZ_BCYTJ,'N') <> 'Y' ");
            SQL.Add("order by XLXSTZYZ_XSXH ");
            SQL.ParamByName("pBJFLID").Value = sBJFLID;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0][0].ToString().Trim().Equals("JJ"))
                {
                    bJJxx = true;
                }
                else
                {
                    bJJxx = false;
                }
            }
            return bJJxx;
        }
        /// <summary>
        /// Does the same for the factors linked to a price table instead of a category.
        /// </summary>
        public static bool JJFirst_JGBYZ(string sJGBID)
        {
            bool bJJxx = false;
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("select XLXSTZYZ_JJFS from XLXSJGBYZ ");
            SQL.Add("left join XLXSTZYZ on XLXSTZYZ_YZID = XLXSJGBYZ_YZID ");
            SQL.Add("where XLXSJGBYZ_JGBID =:pJGBID ");
            SQL.Add("and isnull(XLXSTZYZ_BCYTJ,'N') <> 'Y' ");
            SQL.Add("order by XLXSTZYZ_XSXH ");
            SQL.ParamByName("pJGBID").Value = sJGBID;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0][0].ToString().Trim().Equals("JJ"))
                {
                    bJJxx = true;
                }
                else
                {
                    bJJxx = false;
                }
            }
            return bJJxx;
        }



        /// <summary>
        /// 获取相等数据数组
        /// </summary>
        /// <param name="p_FieldName">数据库字段名</param>
        /// <param name="p_Values">字段值，多个的话用','分隔</param>
        /// <returns>返回只有逗号分隔的相等数组</returns>
        public static string GetWhereEqual(string p_FieldName, string p_Values)
        {
            // Turns a comma list into an OR of equality tests. For field A and values "1,2" the
            // result is (A='1' or A='2'). The values are pasted into the text as they are, not
            // bound as parameters.
            p_Values = p_Values.Replace(",", "' or " + p_FieldName + "='");
            p_Values = p_FieldName + "='" + p_Values + "'";
            p_Values = "(" + p_Values + ")";
            return p_Values;
        }

        /// <summary>
        /// 获取不相等数据数组
        /// </summary>
        /// <param name="p_FieldName">数据库字段名</param>
        /// <param name="p_Values">字段值，多个的话用','分隔</param>
        /// <returns>返回只有逗号分隔的不相等数组</returns>
        public static string GetWhereNotEqual(string p_FieldName, string p_Values)
        {
            // Does the same with AND and <> tests. For field A and values "1,2" the result is
            // (A<>'1' and A<>'2').
            p_Values = p_Values.Replace(",", "' and " + p_FieldName + "<>'");
            p_Values = p_FieldName + "<>'" + p_Values + "'";
            p_Values = "(" + p_Values + ")";
            return p_Values;
        }

        /// <summary>
        /// Reads one category setting and returns its trimmed text. It returns an empty string when
        /// the category has no row.
        /// </summary>
        public static string GetTzqcpBjgsByCategory(string sBJFLID)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("select XLXSBJFL_TZQCPBJGS from XLXSBJFL where XLXSBJFL_BJFLID=:pBJFLID");
            SQL.ParamByName("pBJFLID").Value = sBJFLID;
            DataSet ds = dberp.OpenDataSet(SQL);
            string sTZQCPBJGS = "";
            if (ds.Tables[0].Rows.Count > 0)
            {
                sTZQCPBJGS = ds.Tables[0].Rows[0]["XLXSBJFL_TZQCPBJGS"].ToString().Trim();
            }
            return sTZQCPBJGS;
        }
    }
}
