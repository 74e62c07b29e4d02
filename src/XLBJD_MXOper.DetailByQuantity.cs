/*
 * Builds a new quotation line, or reprices an existing one, from a quantity and a set of pricing
 * factors. First it gathers factor values from up to twenty-one groups, enabled by the TJYSList
 * page parameter. It then resolves dependent factors in two passes over the grid columns. For an
 * existing line it writes only the factors that changed to XLXSBJDYZZ0 and, if any did, rebuilds
 * the unit price from the list price. For a new line it creates the factor row, finds the list
 * price, base price and costs from one of several sources, builds the unit price and inserts
 * XLXSBJDMX. Both paths derive amounts, differences, margins and weight, and return them through
 * dicResultPairs and dicChangedField. They rely on shared page state: QueryGrid's columns,
 * sConColumnsCount, sAddColumnsCount and many PageParam values.
 */
using System;
using BraraRia.N_CONTROL;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;

using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    //报价单明细--操作
    public partial class XLBJD_MXOper : OperationBase
    {
        /// <summary>
        /// Adds a new quotation line or updates an existing one. sBJDXH empty or "0" means a new
        /// line; any other value is the line number of an existing row under the quotation in
        /// PageParam "BJDID". On update, factor values that differ from dicYZZValue are written to
        /// XLXSBJDYZZ0. If any changed, the unit price is rebuilt from dJGBBJ. On insert, the
        /// factor row, the price detail row and the price factor rows are created. Results go both
        /// to dicResultPairs and, through AddChangedField, to dicChangedField. dicResultPairs uses
        /// Add, so the caller must pass it without any of the keys written here.
        /// </summary>
        private void AddDetailByQuantity(TDatabase dberp, SqlBuilder SQL, double dBJSL, string sJLDW,string sXLXHID, string sXLGGID, string sXLBZID, string sDYDJID,
                           string sXLYSID, string sBJFLID, string sPJLX, string sFKQXNR, string sSYDWID,int tmpXSWS,string sCPBJMRXSWS,
                          string sBJDXH, Dictionary<string, string> dicYZZValue,
                          Dictionary<string, string> dicResultPairs, Dictionary<string, string> dicChangedField, double dJGBBJ, double dCLCB, double dCPBJ, double dBJDHQCLCB,
            double dTZQCPBJ, double dTZJG, double dTZJE, string sBJCP, string sWGCPBZ, bool bHSBZ, string sBZ,string sorYZZ01,string sorYZZ02,
            string sorYZZ03,string sorYZZ04,string sorYZZ05,string sorYZZ06,string sorYZZ07,string sorYZZ08,string sorYZZ09,string sorYZZ10,
            string sorYZZ11,string sorYZZ12,string sorYZZ13,string sorYZZ14,string sorYZZ15,string sorYZZ16,string sorYZZ17,string sorYZZ18,
            string sorYZZ19,string sorYZZ20,string sorTZZDXJ, ref int iNewXH, ref bool bNeedUpdateXLXSBJD,string sJGFBZ,string sBJDID)
    {                        

            // sJGBTJYS (option BJU003) is the pricing unit basis. It is passed to every factor
            // lookup and unit conversion below.
            string sJGBTJYS = GetOption("BJU003");
            // Option BJU018 goes to the price-table unit lookup, to the price-group and
            // price-table helpers and to CalculateQuotedPrices. In the insert path, together with
            // a cast price unit, it also decides whether prices are converted before or after
            // rounding.
            string sBJU018 = GetOption("BJU018");

            // Category settings. Only the insert path reads its XLXSBJFL_ABJDHQJSBJ and
            // XLXSBJFL_FJGBCPBJSBJ flags.
            ComponentCategoryInfo objBJFLXX = XLBJDUtils.GetBJFLXX(sBJFLID);            

            // sJJLY is read only in the insert path. There, "A" together with the category flag
            // XLXSBJFL_ABJDHQJSBJ lets the quote-time cost replace the base price.
            string sJJLY = XLBJDUtils.GetPriceRecordById(PageParam.GetRTrimString("JGBID")).ReferenceSource;
            double  dJDHSDW_H = 1;
            // Ratio from the quoted unit sJLDW to the pricing basis. It is used only to scale the
            // quantity for the factor lookups. The insert path sets dJDHSDW_H again before using
            // it for prices.
            dJDHSDW_H = XLBJDUtils.GetJLDWHSBL_SL(sJLDW, sJGBTJYS);
            
            // Quantity in pricing units, used by the quantity-dependent factor lookups. Example:
            // 2.5 in a unit whose ratio is 1000 gives 2500.
            double dBJSL_H = dBJSL * dJDHSDW_H;
            
            // Both "ZXJM" and "XXJGID" must be present in the returned dictionary; the indexers
            // below throw if either is missing.
            Dictionary<string, string> dicZZXID = XLBJDUtils.GetXXJGIDByXLGGID(sXLGGID,sXLXHID);
            // sZXJM is parsed with StrToFloat and passed to groups E, G, H, 5, 7 and C. sXXJGID
            // goes only to groups G, F and 7.
            string sZXJM=dicZZXID["ZXJM"];
            string sXXJGID=dicZZXID["XXJGID"];

            // The salesperson id is replaced by the default for the model and spec only when a new
            // line is added. Existing lines keep the sXLYSID passed in.
            if (!(sBJDXH.Equals("") || sBJDXH.Equals("0")))
            {
            }
            else
            {
                //员工
                sXLYSID = XLBJDInfo.GetDefaultYSID(sXLXHID, sXLGGID);
            }
            
            // XSQYID is used only by group 5.
            string sXSQYID = PageParam.GetRTrimString("XSQYID");
            string tmpTJYSList = PageParam.GetRTrimString("TJYSList");
            // Sets the order of additive (JJ) factors against multiplicative ones when the price
            // is rebuilt; see the worked example at the JJ loop.
            bool bJJFirst=XLBJDUtils.JJFirst_BJDYZ(sBJFLID);

            // Group 0 is always fetched. Every other group is fetched only when its code appears
            // in TJYSList between commas. The list therefore needs a leading and a trailing comma:
            // ",1,2," matches code 2, but "1,2" does not. A group that is not enabled stays an
            // empty dictionary, so it contributes nothing to the loops below.
            Dictionary<string, double> dicBJDYZZ0_0 = XLBJDUtils.GetBJDYZZ0(sBJFLID, sWGCPBZ.Equals("Y"),false, sJLDW, GetOption("BJU003"),
                sXLXHID, sXLGGID, sXLBZID, sDYDJID);
            // Group 1 is the only lookup that receives the price type sPJLX. It takes no quantity,
            // so its values do not move when only the quantity changes.
            Dictionary<string, double> dicBJDYZZ0_1 = new Dictionary<string, double>();
            if (tmpTJYSList.Contains(",1,"))
            {
                dicBJDYZZ0_1 = XLBJDUtils.GetBJDYZZ1(sBJFLID, sPJLX, sJLDW, GetOption("BJU003"), sXLXHID, sXLGGID,
                    sXLBZID, sDYDJID,sBJDID);
            }
            Dictionary<string, double> dicBJDYZZ0_2 = new Dictionary<string, double>();
            if (tmpTJYSList.Contains(",2,"))
            {
                // Group 2 takes the voltage id and the converted quantity dBJSL_H. Like groups 3,
                // E, G, F, H, K and 6, its values can change when only the quantity changes.
                dicBJDYZZ0_2 = XLBJDUtils.GetBJDYZZ2(sBJFLID, sDYDJID, dBJSL_H, sXLXHID, sJLDW, GetOption("BJU003"), sXLGGID,
                    sXLBZID,sBJDID);
            }
            Dictionary<string, double> dicBJDYZZ0_3 = new Dictionary<string, double>();
            if (tmpTJYSList.Contains(",3,"))
            {
                // Group 3 takes the full product key plus dBJSL_H, with the quotation id last.
                dicBJDYZZ0_3 = XLBJDUtils.GetBJDYZZ3(sBJFLID, dBJSL_H, sXLXHID, sXLGGID, sXLBZID,sDYDJID, sJLDW,GetOption("BJU003"),
                    sBJDID);
            }
            Dictionary<string, double> dicBJDYZZ0_E = new Dictionary<string, double>();
            if (tmpTJYSList.Contains(",E,"))
            {
                // Group E combines sZXJM, as a number, with dBJSL_H and the full product key.
                dicBJDYZZ0_E = XLBJDUtils.GetBJDYZZE(sBJFLID, sXLXHID, sDYDJID, CMISproConvert.StrToFloat(sZXJM), dBJSL_H, sJLDW, GetOption("BJU003"),
                    sXLGGID,sXLBZID, sBJDID);
            }
            Dictionary<string, double> dicBJDYZZ0_G = new Dictionary<string, double>();
            if (tmpTJYSList.Contains(",G,"))
            {
                // Group G is keyed by model, voltage, sXXJGID and sZXJM, and not by spec or
                // standard.
                dicBJDYZZ0_G = XLBJDUtils.GetBJDYZZG(sBJFLID, sXLXHID, sDYDJID, sXXJGID, CMISproConvert.StrToFloat(sZXJM), dBJSL_H, sJLDW,
                    GetOption("BJU003"), sBJDID);
            }
            Dictionary<string, double> dicBJDYZZ0_F = new Dictionary<string, double>();
            if (tmpTJYSList.Contains(",F,"))
            {
                // Group F uses sXXJGID and dBJSL_H, but not sZXJM.
                dicBJDYZZ0_F = XLBJDUtils.GetBJDYZZF(sBJFLID, sXLXHID, sDYDJID, sXXJGID, dBJSL_H,
                    sJLDW, GetOption("BJU003"), sBJDID);
            }

            Dictionary<string, double> dicBJDYZZ0_H = new Dictionary<string, double>();
            if (tmpTJYSList.Contains(",H,"))
            {
                // Group H uses sXLYSID. For a new line that id has just been replaced by the
                // default for its model and spec, so a new line's H values follow the default. An
                // existing line keeps the caller's id.
                dicBJDYZZ0_H = XLBJDUtils.GetBJDYZZH(sBJFLID, sXLXHID, sDYDJID, sXLYSID, CMISproConvert.StrToFloat(sZXJM), dBJSL_H,
                    sJLDW, GetOption("BJU003"),sBJDID);
            }
            Dictionary<string, double> dicBJDYZZ0_K = new Dictionary<string, double>();
            if (tmpTJYSList.Contains(",K,"))
            {
                // Group K takes dBJSL_H, so in the update path a quantity change alone can change
                // its values.
                dicBJDYZZ0_K = XLBJDUtils.GetBJDYZZK(sBJFLID, dBJSL_H, sJLDW, GetOption("BJU003"), sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDID);
            }
            Dictionary<string, double> dicBJDYZZ0_4 = new Dictionary<string, double>();
            if (tmpTJYSList.Contains(",4,"))
            {
                // Group 4 gets the product key and the unit, but no quantity.
                dicBJDYZZ0_4 = XLBJDUtils.GetBJDYZZ4(sBJFLID, sXLXHID, sJLDW, GetOption("BJU003"), sXLGGID, sXLBZID,
                    sDYDJID,sBJDID);
            }
            Dictionary<string, double> dicBJDYZZ0_5 = new Dictionary<string, double>();
            if (tmpTJYSList.Contains(",5,"))
            {
                // Group 5 is the only lookup given the XSQYID page parameter.
                dicBJDYZZ0_5 = XLBJDUtils.GetBJDYZZ5(sBJFLID, sXSQYID, sXLXHID, sXLBZID, sDYDJID,
                    CMISproConvert.StrToFloat(sZXJM), sJLDW, GetOption("BJU003"),sXLGGID,sBJDID);
            }
            Dictionary<string, double> dicBJDYZZ0_6 = new Dictionary<string, double>();
            if (tmpTJYSList.Contains(",6,"))
            {
                // Group 6 receives no product ids, only the category, quantity, unit, basis and
                // quotation id.
                dicBJDYZZ0_6 = XLBJDUtils.GetBJDYZZ6(sBJFLID, dBJSL_H, sJLDW, GetOption("BJU003"),sBJDID);
            }
            Dictionary<string, double> dicBJDYZZ0_7 = new Dictionary<string, double>();
            if (tmpTJYSList.Contains(",7,"))
            {
                // Group 7 is keyed like group G, plus spec and standard.
                dicBJDYZZ0_7 = XLBJDUtils.GetBJDYZZ7(sBJFLID, sXLXHID, sDYDJID, sXXJGID, CMISproConvert.StrToFloat(sZXJM),
                    sJLDW, GetOption("BJU003"), sXLGGID, sXLBZID,sBJDID);
            }
            Dictionary<string, double> dicBJDYZZ0_8 = new Dictionary<string, double>();
            if (tmpTJYSList.Contains(",8,"))
            {
                // Group 8 is the only lookup given sFKQXNR.
                dicBJDYZZ0_8 = XLBJDUtils.GetBJDYZZ8(sBJFLID,sFKQXNR, sJLDW, GetOption("BJU003"), sXLXHID, sXLGGID, sXLBZID,
                    sDYDJID,sBJDID);
            }

            Dictionary<string, double> dicBJDYZZ0_9 = new Dictionary<string, double>();
            if (tmpTJYSList.Contains(",9,"))
            {
                // Group 9 uses model, voltage, unit, spec and standard.
                dicBJDYZZ0_9 = XLBJDUtils.GetBJDYZZ9(sBJFLID,sXLXHID, sDYDJID, sJLDW, GetOption("BJU003"), sXLGGID, sXLBZID,sBJDID);
            }

            Dictionary<string, double> dicBJDYZZ0_A = new Dictionary<string, double>();
            if (tmpTJYSList.Contains(",A,"))
            {
                // Group A uses only the full product key and the unit.
                dicBJDYZZ0_A = XLBJDUtils.GetBJDYZZA(sBJFLID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJLDW,GetOption("BJU003"),sBJDID);
            }

            //报价分类配置的材料系数
            Dictionary<string, double> dicBJDYZZ0_BZPF = new Dictionary<string, double>();
            // The BZPF group is filled only when the category has a primary node key. Only the
            // part before the first '|' is used as the rule id.
            if (tmpTJYSList.Contains(",BZPF,"))
            {
                string sSYBZPFYZTXID = XLBJDUtils.GetPrimaryNodeKey(sBJFLID);
                // An empty primary node key leaves the BZPF group empty even when BZPF is listed
                // in TJYSList.
                if (!sSYBZPFYZTXID.Equals(""))
                {
                        sSYBZPFYZTXID = sSYBZPFYZTXID.Split('|')[0];
                        // Passes sJGBTJYS, which already holds option BJU003, instead of reading
                        // the option again.
                        dicBJDYZZ0_BZPF = XLBJDUtils.GetBJDBZPFYZZ(sSYBZPFYZTXID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJLDW, sJGBTJYS,sBJDID);
                }
            }

            Dictionary<string, double> dicBJDYZZ0_CPWJPF = new Dictionary<string, double>();
            // Same pattern as BZPF, using the secondary node key. This is the only lookup that
            // takes the unconverted quantity dBJSL rather than dBJSL_H.
            if (tmpTJYSList.Contains(",CPWJPF,"))
            {
                string sSYCPWJPFYZID = XLBJDUtils.GetSecondaryNodeKey(sBJFLID);
                    // An empty secondary node key leaves the CPWJPF group empty, just as for BZPF.
                    if (!sSYCPWJPFYZID.Equals(""))
                    {
                        sSYCPWJPFYZID = sSYCPWJPFYZID.Split('|')[0];
                        dicBJDYZZ0_CPWJPF = XLBJDUtils.GetBJDCPWJPFYZZ(sSYCPWJPFYZID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJLDW, sJGBTJYS, sBJDID, dBJSL);
                    }
            }


            // Group B is the only lookup keyed by sSYDWID.
            Dictionary<string, double> dicBJDYZZ0_B = new Dictionary<string, double>();
            if (tmpTJYSList.Contains(",B,"))
            {
                //生产单位
                dicBJDYZZ0_B = XLBJDUtils.GetBJDYZZB(sBJFLID, sSYDWID, sJLDW, GetOption("BJU003"), sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJDID);             
            }
            Dictionary<string, double> dicBJDYZZ0_C = new Dictionary<string, double>();
            if (tmpTJYSList.Contains(",C,"))
            {
                // Group C reads the quotation id from PageParam rather than from sBJDID, passes it
                // first and takes no quantity.
                dicBJDYZZ0_C = XLBJDUtils.GetBJDYZZC(PageParam.GetRTrimString("BJDID").Trim(), sBJFLID, sXLXHID,
                    sDYDJID, CMISproConvert.StrToFloat(sZXJM), sJLDW, sJGBTJYS, sXLGGID, sXLBZID);
            }
            Dictionary<string, double> dicBJDYZZ0_D = new Dictionary<string, double>();
            if (tmpTJYSList.Contains(",D,"))
            {
                // Group D uses sXLYSID like group H, so the same new-line default applies to it.
                dicBJDYZZ0_D = XLBJDUtils.GetBJDYZZD(sBJFLID, sXLYSID, sJLDW, GetOption("BJU003"), sXLXHID, sXLGGID, sXLBZID, 
                    sDYDJID,sBJDID);
            }
            // dicTJYZIDXX maps a grid factor key to the id it is summed under. dicTYZZYZIDXX maps
            // a factor key to a dependent-factor id. An empty id means the factor has no
            // dependency.
            Dictionary<string, string> dicTJYZIDXX= XLBJDUtils.GetTJYZIDXX("BJD");
            // The second pass fills this with one effective value per target id. The JJ sum, the
            // tag operations and the BTYZ check later read it by key.
            Dictionary<string, double> dicReal_YZZ = new Dictionary<string, double>();

            // Maps each factor key to the id of the factor it depends on. The same map is also
            // searched for a given id, to tell whether that id is itself a dependency.
            Dictionary<string, string> dicTYZZYZIDXX = XLBJDUtils.GetTYZZYZIDXX("BJD");
            // Holds the raw values of the factors that others depend on. The first pass fills it,
            // and it is read only through GetTYZZ.
            Dictionary<string, double> dicTYZZYZZ = new Dictionary<string, double>();
            
            // First pass: it collects the raw values of the factors that other factors depend on
            // into dicTYZZYZZ, so that GetTYZZ in the second pass can read them. Columns before
            // sConColumnsCount and the last sAddColumnsCount columns are not factor columns.
            // DataField must be longer than five characters; the key is the text after the first
            // five. Each key takes its value from the first group that has it, in this order:
            // CPWJPF, BZPF, 0, 1, 2, 3, E, G, F, H, K, 4, 5, 6, 7, 8, 9, A, B, C, D. A key found
            // in two groups is never counted twice.
            for (int icol = sConColumnsCount; icol < QueryGrid.Columns.Count- sAddColumnsCount; icol++)
            {
                // Example: a DataField made of a five-character prefix followed by "BJ05" gives
                // the key "BJ05".
                string sDataField = QueryGrid.Columns[icol].DataField;
                string sHeaderText = QueryGrid.Columns[icol].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
                if (XLBJDInfo.dicValueContained(dicTYZZYZIDXX,sDataField.Substring(5)))
                {
                    if (dicBJDYZZ0_CPWJPF.ContainsKey(sDataField.Substring(5)))
                    {
                        // Two grid columns with the same key each add the group value. With a
                        // value of 3, the collected value becomes 6.
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_CPWJPF[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_CPWJPF[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_BZPF.ContainsKey(sDataField.Substring(5)))
                    {
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_BZPF[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_BZPF[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_0.ContainsKey(sDataField.Substring(5)))
                    {
                        // Group 0 is consulted only after CPWJPF and BZPF, so those rule-based
                        // groups win for a shared key.
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_0[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_0[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_1.ContainsKey(sDataField.Substring(5)))
                    {
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_1[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_1[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_2.ContainsKey(sDataField.Substring(5)))
                    {
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_2[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_2[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_3.ContainsKey(sDataField.Substring(5)))
                    {
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_3[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_3[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_E.ContainsKey(sDataField.Substring(5)))
                    {
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_E[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_E[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_G.ContainsKey(sDataField.Substring(5)))
                    {
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_G[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_G[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_F.ContainsKey(sDataField.Substring(5)))
                    {
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_F[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_F[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_H.ContainsKey(sDataField.Substring(5)))
                    {
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_H[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_H[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_K.ContainsKey(sDataField.Substring(5)))
                    {
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_K[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_K[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_4.ContainsKey(sDataField.Substring(5)))
                    {
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_4[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_4[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_5.ContainsKey(sDataField.Substring(5)))
                    {
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_5[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_5[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_6.ContainsKey(sDataField.Substring(5)))
                    {
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_6[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_6[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_7.ContainsKey(sDataField.Substring(5)))
                    {
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_7[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_7[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_8.ContainsKey(sDataField.Substring(5)))
                    {
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_8[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_8[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_9.ContainsKey(sDataField.Substring(5)))
                    {
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_9[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_9[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_A.ContainsKey(sDataField.Substring(5)))
                    {
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_A[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_A[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_B.ContainsKey(sDataField.Substring(5)))
                    {
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_B[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_B[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_C.ContainsKey(sDataField.Substring(5)))
                    {
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_C[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_C[sDataField.Substring(5)];
                    }
                    else if (dicBJDYZZ0_D.ContainsKey(sDataField.Substring(5)))
                    {
                        // Group D comes last, so its value is used only when no earlier group has
                        // the key.
                        if (!dicTYZZYZZ.ContainsKey(sDataField.Substring(5))) dicTYZZYZZ.Add(sDataField.Substring(5), dicBJDYZZ0_D[sDataField.Substring(5)]);
                        else dicTYZZYZZ[sDataField.Substring(5)] += dicBJDYZZ0_D[sDataField.Substring(5)];
                    }
                }
            }
            // Second pass: it builds dicReal_YZZ, the effective value per target id sTID. Group
            // precedence is the same as in the first pass. A value is first recomputed through
            // GetTYZZ when it has a dependency. It is then summed into its target, unless the
            // target itself is a dependency id; such ids only feed other factors and never act on
            // the price directly. Several columns with the same sTID add up: two columns valued 3
            // and 2 give 5. Every key in dicTJYZIDXX must also be in dicTYZZYZIDXX, or the indexer
            // throws.
            for (int icol = sConColumnsCount; icol < QueryGrid.Columns.Count - sAddColumnsCount; icol++)
            {
                string sDataField = QueryGrid.Columns[icol].DataField;
                string sHeaderText = QueryGrid.Columns[icol].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
                // A column whose key is not in dicTJYZIDXX has no target id and takes no part in
                // pricing.
                if (dicTJYZIDXX.ContainsKey(sDataField.Substring(5)))
                {
                    string sTID = dicTJYZIDXX[sDataField.Substring(5)];
                    if (dicBJDYZZ0_CPWJPF.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_CPWJPF[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            // GetTYZZ returns the adjusted value, computed from the dependency id,
                            // the raw value and the first-pass collection dicTYZZYZZ.
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        // The skip tests the target sTID, not the column key. A column whose own
                        // key is a dependency can still be summed when its target is not one.
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            // The first column for a target adds it, and later columns accumulate
                            // into it. The keys here are target ids, not column keys.
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_BZPF.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_BZPF[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_0.ContainsKey(sDataField.Substring(5)))
                    {
                        // Group 0 goes through the same three steps as the groups before it: read
                        // the value, adjust it through its dependency, then sum it into its
                        // target.
                        double dBJDYZZ0_0 = dicBJDYZZ0_0[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX,sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_1.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_1[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_2.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_2[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_3.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_3[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_E.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_E[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_G.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_G[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_F.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_F[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_H.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_H[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_K.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_K[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_4.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_4[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_5.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_5[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_6.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_6[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_7.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_7[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_8.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_8[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_9.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_9[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_A.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_A[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_B.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_B[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_C.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_C[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                    else if (dicBJDYZZ0_D.ContainsKey(sDataField.Substring(5)))
                    {
                        double dBJDYZZ0_0 = dicBJDYZZ0_D[sDataField.Substring(5)];
                        string sTYZZYZID = dicTYZZYZIDXX[sDataField.Substring(5)];
                        if (!sTYZZYZID.Equals(""))
                        {
                            dBJDYZZ0_0 = XLBJDInfo.GetTYZZ(sTYZZYZID, dBJDYZZ0_0, dicTYZZYZZ);
                        }
                        if (!XLBJDInfo.dicValueContained(dicTYZZYZIDXX, sTID))
                        {
                            if (!dicReal_YZZ.ContainsKey(sTID)) dicReal_YZZ.Add(sTID, dBJDYZZ0_0);
                            else dicReal_YZZ[sTID] += dBJDYZZ0_0;
                        }
                    }
                }
            }

            // Update path. Each group is compared to the values already on the line. Only changed
            // values are written, and each one marks the price for recalculation.
            if (!(sBJDXH.Equals("") || sBJDXH.Equals("0")))
            {
                // Becomes true when any group value differs from the caller's. Only then is the
                // unit price rebuilt from dJGBBJ. Otherwise dCPBJ and dTZQCPBJ keep the values
                // passed in.
                bool bNeedUpdateBJDYZZ = false;
                
                // Iterates every key of group 0, including hidden columns. The insert loop, by
                // contrast, writes only visible columns.
                foreach (string sKey in dicBJDYZZ0_0.Keys)
                {
                    // The comparison is exact double equality against the parsed grid value, so a
                    // difference only in the last decimal still counts as a change. dicYZZValue
                    // must hold "TZYZ_" + key for every key of every group, or the indexer throws.
                    if (dicBJDYZZ0_0[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        //补正系数(BZXS)及材料系数(CLXS)另行取值，此处不处理
                        string sBJFLBZPFYZ_BZXS = XLBJDUtils.GetPrimaryNodeKey(sBJFLID);
                        // Split on an empty string yields one empty element. Without a primary
                        // node key the id is therefore empty, and the test below does not skip.
                        sBJFLBZPFYZ_BZXS = sBJFLBZPFYZ_BZXS.Split('|')[0];
                        string sBJFLCPWJPF_CLXS = XLBJDUtils.GetSecondaryNodeKey(sBJFLID);
                        sBJFLCPWJPF_CLXS = sBJFLCPWJPF_CLXS.Split('|')[0];

                        // Only the group 0 loop has these two skips. A group 0 key equal to either
                        // rule id is neither written nor returned here.
                        if (!sBJFLBZPFYZ_BZXS.Trim().Equals("")
                            && sKey.Equals(sBJFLBZPFYZ_BZXS))
                            continue;
                        // Either match skips only this key. The loop carries on with the remaining
                        // group 0 keys.
                        if (!sBJFLCPWJPF_CLXS.Trim().Equals("")
                            && sKey.Equals(sBJFLCPWJPF_CLXS))
                            continue;

                        // Every changed-factor block below follows the same pattern: write the
                        // column, record the value in both result dictionaries, and set the flag.
                        // A key present in two groups would be added twice to dicResultPairs, and
                        // Add throws on a duplicate key.
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        // The column is the key with every "BJ" removed. Example: key "BJ07"
                        // writes XLXSBJDYZZ0_YZZ07.
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_0[sKey];
                        // The quotation id comes from PageParam here, not from the sBJDID
                        // argument.
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        // The existing line number is bound as the string that was passed in.
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_0[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey, dicBJDYZZ0_0[sKey].ToString());
                    }
                }

                //技术条费率基于成本
                foreach (string sKey in dicBJDYZZ0_1.Keys)
                {
                    // Group 1 and every later group have no rule-id skip, so each changed key is
                    // written.
                    if (dicBJDYZZ0_1[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_1[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_1[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_1[sKey].ToString());
                    }
                }

                //技术条2
                foreach (string sKey in dicBJDYZZ0_2.Keys)
                {
                    if (dicBJDYZZ0_2[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        // A key without "BJ" is used unchanged as the column suffix, so key "05"
                        // also writes YZZ05.
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_2[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_2[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_2[sKey].ToString());
                    }
                }

                //技术条3
                foreach (string sKey in dicBJDYZZ0_3.Keys)
                {
                    // The grid text is parsed with the one-argument StrToFloat here. The insert
                    // path uses the overload with a 0 fallback.
                    if (dicBJDYZZ0_3[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_3[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_3[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_3[sKey].ToString());
                    }
                }

                //石油税费
                foreach (string sKey in dicBJDYZZ0_E.Keys)
                {
                    // Compares the freshly looked-up value with the text the caller passed in
                    // dicYZZValue, not with the stored row.
                    if (dicBJDYZZ0_E[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_E[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_E[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_E[sKey].ToString());
                    }
                }

                //调整基价的补正因子
                foreach (string sKey in dicBJDYZZ0_G.Keys)
                {
                    // Group G values also depend on sZXJM and sXXJGID from the spec lookup at the
                    // start.
                    if (dicBJDYZZ0_G[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_G[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_G[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_G[sKey].ToString());
                    }
                }

                //调整基价的税率
                foreach (string sKey in dicBJDYZZ0_F.Keys)
                {
                    // Group F values depend on sXXJGID and dBJSL_H.
                    if (dicBJDYZZ0_F[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_F[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_F[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_F[sKey].ToString());
                    }
                }

                //员工
                foreach (string sKey in dicBJDYZZ0_H.Keys)
                {
                    // The update path keeps the caller's sXLYSID, so passing a different id can
                    // change the group H values.
                    if (dicBJDYZZ0_H[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_H[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_H[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_H[sKey].ToString());
                    }
                }

                //材料费率
                foreach (string sKey in dicBJDYZZ0_K.Keys)
                {
                    // Group K depends on dBJSL_H, so changing only the quantity can mark these
                    // values as changed.
                    if (dicBJDYZZ0_K[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_K[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_K[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_K[sKey].ToString());
                    }
                }

                //数量分段
                foreach (string sKey in dicBJDYZZ0_4.Keys)
                {
                    // Group 4 takes no quantity, so here only product, unit or basis changes can
                    // alter it.
                    if (dicBJDYZZ0_4[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_4[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_4[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_4[sKey].ToString());
                    }
                }

                //项目区域
                foreach (string sKey in dicBJDYZZ0_5.Keys)
                {
                    // Group 5 values depend on the XSQYID page parameter.
                    if (dicBJDYZZ0_5[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_5[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_5[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_5[sKey].ToString());
                    }
                }

                //数量
                foreach (string sKey in dicBJDYZZ0_6.Keys)
                {
                    // Group 6 depends only on category, quantity, unit and basis.
                    if (dicBJDYZZ0_6[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_6[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_6[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_6[sKey].ToString());
                    }
                }

                //供应商
                foreach (string sKey in dicBJDYZZ0_7.Keys)
                {
                    // Group 7 depends on sZXJM and sXXJGID as well as the product key.
                    if (dicBJDYZZ0_7[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_7[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_7[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_7[sKey].ToString());
                    }
                }

                //付款条件
                foreach (string sKey in dicBJDYZZ0_8.Keys)
                {
                    // Group 8 values depend on sFKQXNR.
                    if (dicBJDYZZ0_8[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_8[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_8[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_8[sKey].ToString());
                    }
                }

                foreach (string sKey in dicBJDYZZ0_9.Keys)
                {
                    // Group 9 is compared, written and returned like the groups before it.
                    if (dicBJDYZZ0_9[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_9[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_9[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_9[sKey].ToString());
                    }
                }

                //品牌系数
                foreach (string sKey in dicBJDYZZ0_A.Keys)
                {
                    // Group A is compared, written and returned like the groups before it.
                    if (dicBJDYZZ0_A[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_A[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_A[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_A[sKey].ToString());
                    }
                }

                foreach (string sKey in dicBJDYZZ0_BZPF.Keys)
                {
                    // BZPF values are written here even when a key equals the rule id that the
                    // group 0 loop skipped.
                    if (dicBJDYZZ0_BZPF[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_BZPF[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_BZPF[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_BZPF[sKey].ToString());
                    }
                }

                foreach (string sKey in dicBJDYZZ0_CPWJPF.Keys)
                {
                    // CPWJPF values were looked up with the unconverted dBJSL.
                    if (dicBJDYZZ0_CPWJPF[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_CPWJPF[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_CPWJPF[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_CPWJPF[sKey].ToString());
                    }
                }

                //生产单位(SCDW)
                foreach (string sKey in dicBJDYZZ0_B.Keys)
                {
                    // Group B values depend on sSYDWID.
                    if (dicBJDYZZ0_B[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_B[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_B[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_B[sKey].ToString());
                    }
                }

                //定向价(DXJ)
                foreach (string sKey in dicBJDYZZ0_C.Keys)
                {
                    // Group C was looked up with the PageParam quotation id.
                    if (dicBJDYZZ0_C[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_C[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_C[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_C[sKey].ToString());
                    }
                }

                //设计费率
                foreach (string sKey in dicBJDYZZ0_D.Keys)
                {
                    // Group D depends on sXLYSID, like group H.
                    if (dicBJDYZZ0_D[sKey] != CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + sKey]))
                    {
                        bNeedUpdateBJDYZZ = true;
                        SQL.Clear();
                        SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                                              "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                              sKey.Trim().Replace("BJ", "")));
                        SQL.ParamByName("pYZZ").Value = dicBJDYZZ0_D[sKey];
                        SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                        SQL.ParamByName("pXH").Value = sBJDXH;
                        dberp.ExecSQL(SQL);

                        dicResultPairs.Add("TZYZ_" + sKey, dicBJDYZZ0_D[sKey].ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + sKey,
                                        dicBJDYZZ0_D[sKey].ToString());
                    }
                }

                //如果有报价补正因子或报价调整因子变化，则重新计算报价即底价
                if (bNeedUpdateBJDYZZ)
                {
                    // A category with its own formula (sBTYZ) prices through GetTZQCPBJ using the
                    // sorYZZ01..20 values. In that case the grid-driven chain below does not run.
                    string sBTYZ = XLBJDUtils.GetTzqcpBjgsByCategory(sBJFLID);
                    // sBTYZ holds the category's formula name. It is reused later as the loop
                    // variable for the BTYZ list.
                    if (!sBTYZ.Equals(""))
                    {
                        // The list price goes in as text, together with the twenty sor values,
                        // sorTZZDXJ and dicChangedField.
                        dCPBJ = XLBJDUtils.GetTZQCPBJ(dJGBBJ.ToString(), sorYZZ01, sorYZZ02, sorYZZ03, sorYZZ04, sorYZZ05, sorYZZ06, sorYZZ07, sorYZZ08, sorYZZ09,
                            sorYZZ10, sorYZZ11, sorYZZ12, sorYZZ13, sorYZZ14, sorYZZ15, sorYZZ16, sorYZZ17, sorYZZ18, sorYZZ19, sorYZZ20, dicChangedField, sBTYZ,sorTZZDXJ);
                    }
                    else
                    {
                        dCPBJ = dJGBBJ;
                        // A zero list price skips the whole factor chain, so the price stays 0.
                        if (dCPBJ != 0)
                        {
                            // JJ factors are summed and added in one step. With bJJFirst the sum
                            // is added before the percentage factors, otherwise after them.
                            // Example: price 100, JJ 10, JD 5: first gives (100+10)*1.05 = 115.5;
                            // after gives 100*1.05+10 = 115.
                            double dTJYZ = 0;                                
                            // This loop only sums the JJ values. dCPBJ is not touched until the
                            // sum is added.
                            for (int icol = sConColumnsCount; icol < QueryGrid.Columns.Count - sAddColumnsCount; icol++)
                            {
                                string sDataField = QueryGrid.Columns[icol].DataField;
                                string sHeaderText = QueryGrid.Columns[icol].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
                                // A column takes part only when BJDYZ contains "key|header(JJ)".
                                // The header is trimmed and loses the "()", "(%)" and "(元)"
                                // suffixes, so it must match BJDYZ exactly after that cleaning.
                                if (PageParam.GetRTrimString("BJDYZ").Contains(sDataField.Substring(5) + "|" + sHeaderText + "(JJ)"))
                                {
                                    // The lookup uses the column's own key, so a value is found
                                    // only when a target id equals that key. A JJ column without
                                    // such a value adds nothing.
                                    if (dicReal_YZZ.ContainsKey(sDataField.Substring(5))) dTJYZ += dicReal_YZZ[sDataField.Substring(5)];
                                }
                            }
                            if (bJJFirst)
                            {
                                dCPBJ += dTJYZ;
                            }

                            // Each column applies at most one operation, picked from the tag in
                            // BJDYZ in the order shown. Values are percents except for MX and DX.
                            // Example with price 100 and value 20: JD gives 120, KD 125, DD 83.33,
                            // MD 80, MP 20, MX 2000, DX 5. SX gives 125 for 20 and 80 for -20.
                            for (int icol = sConColumnsCount; icol < QueryGrid.Columns.Count - sAddColumnsCount; icol++)
                            {
                                string sDataField = QueryGrid.Columns[icol].DataField;
                                string sHeaderText = QueryGrid.Columns[icol].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
                                if (PageParam.GetRTrimString("BJDYZ").Contains(sDataField.Substring(5) + "|" + sHeaderText + "(JD)"))
                                {
                                    // Example: a price of 200 with JD 10 becomes 220.
                                    if (dicReal_YZZ.ContainsKey(sDataField.Substring(5))) dCPBJ *= (1 + dicReal_YZZ[sDataField.Substring(5)] / 100);
                                }
                                else if (PageParam.GetRTrimString("BJDYZ").Contains(sDataField.Substring(5) + "|" + sHeaderText + "(KD)"))
                                {
                                    // A KD or SX value of exactly 100 divides by zero and gives an
                                    // infinite price.
                                    if (dicReal_YZZ.ContainsKey(sDataField.Substring(5))) dCPBJ /= (1 - dicReal_YZZ[sDataField.Substring(5)] / 100);
                                }
                                else if (PageParam.GetRTrimString("BJDYZ").Contains(sDataField.Substring(5) + "|" + sHeaderText + "(DD)"))
                                {
                                    // Example: a price of 110 with DD 10 becomes 100.
                                    if (dicReal_YZZ.ContainsKey(sDataField.Substring(5))) dCPBJ /= (1 + dicReal_YZZ[sDataField.Substring(5)] / 100);
                                }
                                else if (PageParam.GetRTrimString("BJDYZ").Contains(sDataField.Substring(5) + "|" + sHeaderText + "(MD)"))
                                {
                                    // Example: a price of 100 with MD 20 becomes 80.
                                    if (dicReal_YZZ.ContainsKey(sDataField.Substring(5))) dCPBJ *= (1 - dicReal_YZZ[sDataField.Substring(5)] / 100);
                                }
                                else if (PageParam.GetRTrimString("BJDYZ").Contains(sDataField.Substring(5) + "|" + sHeaderText + "(MP)"))
                                {
                                    // MP keeps that percent of the price, so an MP of 0 makes the
                                    // price 0.
                                    if (dicReal_YZZ.ContainsKey(sDataField.Substring(5))) dCPBJ *= (dicReal_YZZ[sDataField.Substring(5)] / 100);
                                }
                                else if (PageParam.GetRTrimString("BJDYZ").Contains(sDataField.Substring(5) + "|" + sHeaderText + "(MX)"))
                                {
                                    // MX multiplies by the raw value, not by a percent.
                                    if (dicReal_YZZ.ContainsKey(sDataField.Substring(5))) dCPBJ *= (dicReal_YZZ[sDataField.Substring(5)]);
                                }
                                else if (PageParam.GetRTrimString("BJDYZ").Contains(sDataField.Substring(5) + "|" + sHeaderText + "(DX)"))
                                {
                                    if (dicReal_YZZ.ContainsKey(sDataField.Substring(5)))
                                    {
                                        // A DX value of zero sets the price to 0 instead of
                                        // dividing by zero.
                                        if (dicReal_YZZ[sDataField.Substring(5)] != 0)
                                        {
                                            // DX divides by the raw value. Example: 100 with DX 4
                                            // gives 25.
                                            dCPBJ /= dicReal_YZZ[sDataField.Substring(5)];
                                        }
                                        else
                                        {
                                            dCPBJ *= 0;                                        
                                        }
                                    }
                                }
                                else if (PageParam.GetRTrimString("BJDYZ").Contains(sDataField.Substring(5) + "|" + sHeaderText + "(SX)"))
                                {
                                    if (dicReal_YZZ.ContainsKey(sDataField.Substring(5)))
                                    {
                                        // SX is asymmetric. A non-negative value divides like KD,
                                        // and a negative one multiplies like JD with the negative
                                        // percent.
                                        if (dicReal_YZZ[sDataField.Substring(5)] >= 0)
                                        {
                                            dCPBJ /= (1 - dicReal_YZZ[sDataField.Substring(5)] / 100);
                                        }
                                        else
                                        {
                                            // Example: 100 with SX -20 gives 100 * 0.8 = 80.
                                            dCPBJ *= (1 + dicReal_YZZ[sDataField.Substring(5)] / 100);
                                        }
                                    }
                                }
                            }

                            // When bJJFirst is false, the JJ sum is added only after all tag
                            // operations.
                            if (!bJJFirst)
                            {
                                dCPBJ += dTJYZ;
                            }
                        }
                    }

                    // BTYZ lists factor ids that must not be zero. If any of them is zero in
                    // dicReal_YZZ, the price becomes 0. Math.Abs keeps the result a positive zero
                    // even when the price was negative. Each listed id must be a key in
                    // dicReal_YZZ, or the indexer throws.
                    string sBTYZList = PageParam.GetRTrimString("BTYZ");

                    // An empty BTYZ list skips the required-factor check.
                    if (!sBTYZList.Equals(""))
                    {
                        // Entries are used exactly as split, without trimming, so each must match
                        // a dicReal_YZZ key exactly. Example: "T1,T2" looks up "T1" and "T2".
                        string[] sBTYZArray = sBTYZList.Split(',');
                        for (int I = 0; I < sBTYZArray.Length; I++)
                        {
                            // The category formula name is no longer needed at this point, so
                            // sBTYZ is reused as the loop variable.
                            sBTYZ = sBTYZArray[I];
                            double dBTYZ = dicReal_YZZ[sBTYZ];
                            // Only an exact 0 counts, and the first one found ends the loop.
                            if (dBTYZ == 0)
                            {
                                dCPBJ = Math.Abs(dCPBJ) * 0;
                                break;
                            }
                        }
                    }

                    // Rounded to the larger of the category default decimals and tmpXSWS. Example:
                    // defaults "4" and tmpXSWS 2 give 4 places.
                    dCPBJ = NumberUtils.RoundX(dCPBJ,
                        CMISproConvert.StrToInt(sCPBJMRXSWS) > tmpXSWS ? CMISproConvert.StrToInt(sCPBJMRXSWS) : tmpXSWS);

                    // The price before the line adjustment is kept as TZQCPBJ. The final price
                    // applies the adjustment percent dTZJG to it. Example: 200 with dTZJG 5 gives
                    // 210.
                    dTZQCPBJ = dCPBJ;
                    dicResultPairs.Add("XLXSBJDMX_TZQCPBJ", dTZQCPBJ.ToString().Trim());

                    AddChangedField(dicChangedField, "XLXSBJDMX_TZQCPBJ", dTZQCPBJ.ToString().Trim());
                    // The final price is rounded with only the category default decimals, not the
                    // larger value used for TZQCPBJ. Example: defaults "2" and tmpXSWS 4 keep
                    // TZQCPBJ at 4 places and round CPBJ to 2.
                    dCPBJ = XLBJDUtils.RoundSZ(dCPBJ * (1 + dTZJG / 100), CMISproConvert.StrToInt(sCPBJMRXSWS));

                    dicResultPairs.Add("XLXSBJDMX_CPBJ", dCPBJ.ToString());

                    AddChangedField(dicChangedField, "XLXSBJDMX_CPBJ", dCPBJ.ToString().Trim());
                }

                //计算报价金额和调整金额、折合单价
                double dBTTJE = NumberUtils.RoundX(dBJSL * dCPBJ, 2);
                // The fixed adjustment dTZJE is added after rounding. Example: quantity 3 at 33.3
                // gives 99.9, and dTZJE 5 makes it 104.9. When no factor changed, dCPBJ is still
                // the caller's value.
                double dBJJE = dBTTJE + dTZJE;

                //绝对价格差
                double dJLDJBJ = 0;
                // JCLLX picks the sign of the absolute difference against the list amount. Modes 1
                // and 4 use quote minus list, and mode 2 uses list minus quote. Any other mode,
                // including 3, leaves it 0. This figure uses the list amount rounded to 2 places,
                // but dDJCZ below does not, so the two can differ in the last cent.
                if (PageParam.GetRTrimString("JCLLX").Equals("1")) dJLDJBJ = dBJJE - NumberUtils.RoundX(dJGBBJ * dBJSL, 2);
                else if (PageParam.GetRTrimString("JCLLX").Equals("2")) dJLDJBJ = NumberUtils.RoundX(dJGBBJ * dBJSL, 2) - dBJJE;
                else if (PageParam.GetRTrimString("JCLLX").Equals("4")) dJLDJBJ = dBJJE - NumberUtils.RoundX(dJGBBJ * dBJSL, 2);

                // The unrounded difference feeds only the percentages below.
                double dDJCZ = 0;
                if (PageParam.GetRTrimString("JCLLX").Equals("1")) dDJCZ = dBJJE - dJGBBJ * dBJSL;
                else if (PageParam.GetRTrimString("JCLLX").Equals("2")) dDJCZ = dJGBBJ * dBJSL - dBJJE;
                else if (PageParam.GetRTrimString("JCLLX").Equals("4")) dDJCZ = dBJJE - dJGBBJ * dBJSL;

                // The list amount is the divisor for modes 2 and 4 and the numerator for mode 3.
                double dJGBBJJE = dJGBBJ * dBJSL;

                // Percent difference. Mode 1 divides by the quote amount, modes 2 and 4 by the
                // list amount, and mode 3 is list as a percent of quote. Example: quote 90 and
                // list 100 give mode 1 -11.11, mode 2 11.11, mode 3 111.11 and mode 4 -10. A zero
                // divisor leaves the result at 0.
                double dJLDZJBJ = 0;
                if (PageParam.GetRTrimString("JCLLX").Equals("1"))
                {
                    if (dBJJE != 0) dJLDZJBJ = NumberUtils.RoundX(dDJCZ * 100 / dBJJE, 2);
                }
                else if (PageParam.GetRTrimString("JCLLX").Equals("2")) { if (dJGBBJJE != 0) dJLDZJBJ = NumberUtils.RoundX(dDJCZ * 100 / dJGBBJJE, 2); }
                else if (PageParam.GetRTrimString("JCLLX").Equals("3")) { if (dBJJE != 0) dJLDZJBJ = NumberUtils.RoundX(dJGBBJJE * 100 / dBJJE, 2); }
                else if (PageParam.GetRTrimString("JCLLX").Equals("4")) { if (dJGBBJJE != 0) dJLDZJBJ = NumberUtils.RoundX(dDJCZ * 100 / dJGBBJJE, 2); }

                // Cost margin, chosen by LJJCLLX. Mode 1 is on material cost dCLCB. Modes 2 and 3
                // are on quote-time cost dBJDHQCLCB, over the quote amount and over the cost
                // respectively. Mode 4 is the quote-time cost amount as a percent of the quote
                // amount. Example: quote 100, cost 80: mode 1 or 2 gives 20, mode 3 gives 25, mode
                // 4 gives 80.
                double dGLDJBJ = 0;
                // Holds the margin amount before it becomes a percent. Only the percent is
                // returned and stored.
                double dGLDJBJH = 0;
                if (PageParam.GetRTrimString("LJJCLLX").Equals("1"))
                {
                    dGLDJBJH = dBJJE - dCLCB * dBJSL;
                    if (dBJJE != 0) dGLDJBJ = NumberUtils.RoundX(dGLDJBJH * 100 / dBJJE, 2);
                }
                else if (PageParam.GetRTrimString("LJJCLLX").Equals("2"))
                {
                    dGLDJBJH = dBJJE - dBJDHQCLCB * dBJSL;
                    if (dBJJE != 0) dGLDJBJ = NumberUtils.RoundX(dGLDJBJH * 100 / dBJJE, 2);
                }
                else if (PageParam.GetRTrimString("LJJCLLX").Equals("3"))
                {
                    dGLDJBJH = dBJJE - dBJDHQCLCB * dBJSL;
                    if (dBJDHQCLCB * dBJSL != 0) dGLDJBJ = NumberUtils.RoundX(dGLDJBJH * 100 / (dBJDHQCLCB * dBJSL), 2);
                }
                else if (PageParam.GetRTrimString("LJJCLLX").Equals("4"))
                {
                    dGLDJBJH = dBJDHQCLCB * dBJSL;
                    if (dBJJE != 0) dGLDJBJ = NumberUtils.RoundX(dGLDJBJH * 100 / dBJJE, 2);
                }

                // These keys are added on every update call, so the caller's dictionary must not
                // already hold them, even when no factor changed.
                dicResultPairs.Add("XLXSBJDMX_JGBBJJCL", dJLDZJBJ.ToString());
                dicResultPairs.Add("XLXSBJDMX_JGBBJJCE", dJLDJBJ.ToString());
                dicResultPairs.Add("XLXSBJDMX_CLCBJCL", dGLDJBJ.ToString());
                AddChangedField(dicChangedField, "XLXSBJDMX_JGBBJJCL", dJLDZJBJ.ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_JGBBJJCE", dJLDJBJ.ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_CLCBJCL", dGLDJBJ.ToString().Trim());

                // This is the per-unit product weight. It is replaced entirely when the quoted
                // unit is a weight unit.
                double dCLZL = XLBJDUtils.GetCLZL(sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                double dBJDJLDWHSBL_ZL = 1;
                // When the quoted unit is itself a weight unit, the weight is the quantity times
                // that unit's weight ratio. Otherwise it is the per-unit product weight times the
                // quantity times the unit ratio.
                if (!(XLBJDUtils.sJCJLDWList_Weg.IndexOf(sJLDW.ToUpper()) < 0))
                {
                    dBJDJLDWHSBL_ZL = XLBJDUtils.GetCLZL_BJDJLDW(sJLDW);
                    // Example: quantity 2 in a weight unit whose ratio is 1000 gives 2000.
                    dCLZL = dBJSL * dBJDJLDWHSBL_ZL;
                }
                else
                {
                    // Example: per-unit weight 0.5, quantity 100 and unit ratio 1 give 50.
                    dBJDJLDWHSBL_ZL = XLBJDUtils.GetJLDWHSBL_JG(sJGBTJYS, sJLDW);
                    dCLZL *= dBJSL;
                    dCLZL *= dBJDJLDWHSBL_ZL;
                }
                // The weight is returned and stored without rounding.
                dicResultPairs.Add("XLXSBJDMX_CLZL", dCLZL.ToString());
                AddChangedField(dicChangedField, "XLXSBJDMX_CLZL", dCLZL.ToString().Trim());

                SQL.Clear();
                SQL.Add("update XLXSBJDMX ");
                // BJTJCZ = 'TJYZJS' marks the row as priced through the factor rules. BJXJKD and
                // BJXJJJ are reset to 0, and the cost margin's manual flag CLCBJCLSDBZ is cleared
                // to 'N', so the margin written here is the one that applies.
                SQL.Add("   set XLXSBJDMX_BJSL = :XLXSBJDMX_BJSL,XLXSBJDMX_TZQCPBJ=:XLXSBJDMX_TZQCPBJ,XLXSBJDMX_CPBJ=:XLXSBJDMX_CPBJ,XLXSBJDMX_BJTJCZ = 'TJYZJS',XLXSBJDMX_TZQBJJE=:XLXSBJDMX_TZQBJJE, ");
                SQL.Add("       XLXSBJDMX_BJJE = :XLXSBJDMX_BJJE,XLXSBJDMX_JGBBJJCL=:XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE=:XLXSBJDMX_JGBBJJCE,XLXSBJDMX_CLZL=:XLXSBJDMX_CLZL,XLXSBJDMX_JLDW=:XLXSBJDMX_JLDW, ");
                SQL.Add(" XLXSBJDMX_BJXJKD = 0, XLXSBJDMX_BJXJJJ = 0, ");
                SQL.Add("       XLXSBJDMX_CLCBJCL=:XLXSBJDMX_CLCBJCL,XLXSBJDMX_CLCBJCLSDBZ='N' ");
                SQL.Add(" where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_XH = :XLXSBJDMX_XH ");
                // The quantity and unit are written too, so this update also stores a changed
                // quantity or unit.
                SQL.ParamByName("XLXSBJDMX_BJSL").Value = dBJSL;
                SQL.ParamByName("XLXSBJDMX_JLDW").Value = sJLDW;
                // When no factor changed, TZQCPBJ and CPBJ are the caller's values written back.
                SQL.ParamByName("XLXSBJDMX_TZQCPBJ").Value = dTZQCPBJ;
                SQL.ParamByName("XLXSBJDMX_CPBJ").Value = dCPBJ;
                SQL.ParamByName("XLXSBJDMX_TZQBJJE").Value = dBTTJE;
                SQL.ParamByName("XLXSBJDMX_BJJE").Value = dBJJE;
                SQL.ParamByName("XLXSBJDMX_JGBBJJCL").Value = dJLDZJBJ;
                SQL.ParamByName("XLXSBJDMX_JGBBJJCE").Value = dJLDJBJ;
                SQL.ParamByName("XLXSBJDMX_CLZL").Value = dCLZL;
                SQL.ParamByName("XLXSBJDMX_CLCBJCL").Value = dGLDJBJ;
                // The row is found by the PageParam quotation id and the existing line number
                // sBJDXH.
                SQL.ParamByName("XLXSBJDMX_BJDID").Value = PageParam.GetRTrimString("BJDID");
                SQL.ParamByName("XLXSBJDMX_XH").Value = sBJDXH;
                // This runs even when no factor changed, so every update call rewrites the
                // amounts, margins and weight.
                dberp.ExecSQL(SQL);

                // Tells the caller to recompute the quotation header.
                bNeedUpdateXLXSBJD = true;
                // The update path always adds TZQBJJE, BJJE and TZHDJ here. CPBJ and TZQCPBJ were
                // added only when a factor changed.
                dicResultPairs.Add("XLXSBJDMX_TZQBJJE", dBTTJE.ToString());
                dicResultPairs.Add("XLXSBJDMX_BJJE", dBJJE.ToString());
                // The converted unit price is the amount over the quantity, or 0 for a zero
                // quantity.
                dicResultPairs.Add("TZHDJ", (dBJSL == 0 ? 0 : dBJJE / dBJSL).ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_TZQBJJE", dBTTJE.ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_BJJE", dBJJE.ToString().Trim());
                AddChangedField(dicChangedField, "TZHDJ", (dBJSL == 0 ? 0 : dBJJE / dBJSL).ToString().Trim());
            }
            else
            {
                //新增报价单明细
                string sJGBBJ = "";
                // The four price strings are set by whichever source branch runs below. Each is
                // parsed with a 0 fallback afterwards.
                string sJGBJJ = "";
                string sCLCB = "";
                string sBJDHQCLCB = "";
                // Set when a cost came with a zero price. It negates the quote-time cost and, in
                // the JGE case, the other prices and costs on the row.
                bool bJGEIsZero = false;
                // Filled only in the JGE branch, and read again after the line is inserted.
                DataSet dsJGBMXData = new DataSet();
                // The category basis is set only in the JGE branch. A value of "1" enables the
                // list-price formula and the detailed factor rows after the insert.
                string sJGBTJYSS = "";
                // Factor values and product keys for the JGE helpers. Both are cleared and rebuilt
                // after the insert.
                Dictionary<string, string> dicJGBTZYZ = new Dictionary<string, string>();
                Dictionary<string, string> dicJGBMXZB = new Dictionary<string, string>();
                string sJGBID = PageParam.GetRTrimString("JGBID");
                // This is the unit of the price-table entry for this product. Its ratio to the
                // quoted unit drives most of the conversions below.
                string sJGBJLDW = XLBJDUtils.GetJGBJLDW(sJGBID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBTJYS, sBJU018);
                // The pricing unit, derived from sJGBJLDW and the basis. Whether it is in
                // BaseUnitList selects the detailed conversions and cost lookups.
                string sJSDW = XLBJDUtils.GetsJSDW(sJGBJLDW, sJGBTJYS);
                // The insert path sets the unit ratio again in each pricing branch below. It stays
                // 1 where no branch changes it.
                dJDHSDW_H = 1;

                // The new line number and display order are each one past the current maximum for
                // this quotation. The id is quote-escaped because it is placed into the filter
                // text.
                iNewXH = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XH", "XLXSBJDMX_BJDID='" + PageParam.GetRTrimString("BJDID").Replace("'", "''") + "'") + 1;
                // The display order comes from XSSX separately, so it need not equal iNewXH.
                int iNewXSSX = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XSSX", "XLXSBJDMX_BJDID = '" + PageParam.GetRTrimString("BJDID").Replace("'", "''") + "'") + 1;

                // Both stay empty when the model id is empty.
                string sXXJGFLID = string.Empty;
                string sCPMLMC = string.Empty;
                if (!(sXLXHID.Equals("")))
                {
                    // Fills the shared CpmlDictionary by reference for this model and voltage.
                    XLBJDUtils.GetDefaultCPMLDic(sXLXHID, sDYDJID,ref CpmlDictionary);
                    // The product catalogue entry is looked up first by "MODEL|voltage", then by
                    // "MODEL|" alone. A value that is found must contain '|', because the name is
                    // the second segment.
                    if (!CpmlDictionary.TryGetValue(sXLXHID.ToUpper() + "|" + sDYDJID, out sXXJGFLID))
                    {
                        CpmlDictionary.TryGetValue(sXLXHID.ToUpper() + "|", out sXXJGFLID);
                    }
                    // TryGetValue sets the out value to null when the key is missing. Null
                    // therefore means neither key was found, and sCPMLMC stays empty.
                    if (sXXJGFLID != null)
                    {
                        // Example: a value "A|Name" gives "Name".
                        sCPMLMC = sXXJGFLID.Split('|')[1].Trim();
                    }
                }

                SQL.Clear();
                // The factor row must exist before the loop below, since each visible factor
                // column is written with an UPDATE on this row.
                SQL.Add("insert into XLXSBJDYZZ0(XLXSBJDYZZ0_BJDID,XLXSBJDYZZ0_XH) ");
                SQL.Add("values(:pBJDID,:pXH)");
                SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                SQL.ParamByName("pXH").Value = iNewXH;
                dberp.ExecSQL(SQL);

                // Both are reused for each column: the key, and the value written for it.
                string YZZ0 = "";
                double dBJDYZZ0 = 0;
                // Walks the same factor columns as the two passes above.
                for (int icol = sConColumnsCount; icol < QueryGrid.Columns.Count - sAddColumnsCount; icol++)
                {
                    // Hidden columns are not written and keep the column default. A visible column
                    // gets the grid value, which a group value overrides when that group has the
                    // key. Group precedence is the same as in the passes above.
                    if (!QueryGrid.Columns[icol].Visible)
                    {
                        continue;
                    }
                    // The key also names the factor column, with "BJ" removed, as in the update
                    // path.
                    YZZ0 = QueryGrid.Columns[icol].DataField.Substring(5);
                    // The second argument is the fallback used when the grid text does not parse.
                    dBJDYZZ0 = CMISproConvert.StrToFloat(dicYZZValue["TZYZ_" + YZZ0].ToString(), 0);
                    // Here BZPF is checked before CPWJPF, while the two passes above check CPWJPF
                    // first. For a key in both groups, the stored value is therefore BZPF's, while
                    // pricing used CPWJPF's.
                    if (dicBJDYZZ0_BZPF.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_BZPF[YZZ0];
                        // Only a value that came from a group is returned to the caller. A grid
                        // value kept as it is gets written, but is not added to either dictionary.
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_CPWJPF.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_CPWJPF[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_0.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_0[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_1.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_1[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_2.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_2[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_3.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_3[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_E.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_E[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_G.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_G[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_F.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_F[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_H.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_H[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_K.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_K[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_4.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_4[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_5.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_5[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_6.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_6[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_7.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_7[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_8.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_8[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_9.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_9[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_A.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_A[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_B.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_B[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_C.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_C[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }
                    else if (dicBJDYZZ0_D.ContainsKey(YZZ0))
                    {
                        dBJDYZZ0 = dicBJDYZZ0_D[YZZ0];
                        dicResultPairs.Add("TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                        AddChangedField(dicChangedField, "TZYZ_" + YZZ0, dBJDYZZ0.ToString());
                    }

                    // Every visible factor column gets an UPDATE, even when its value equals the
                    // grid value.
                    SQL.Clear();
                    SQL.Add(string.Format("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ{0}=:pYZZ " +
                             "where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH",
                                YZZ0.Trim().Replace("BJ", "")));
                    SQL.ParamByName("pYZZ").Value = dBJDYZZ0;
                    SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                    SQL.ParamByName("pXH").Value = iNewXH;
                    dberp.ExecSQL(SQL);
                }

                //新增报价单明细时，XLXSBJDMX_BJTJCZ写入"TJYZJS"，表示该行通过条费率重新计算入库
                SQL.Clear();
                // BJLY is fixed to 'JGBBJ' and BJTJCZ to 'TJYZJS' in the VALUES list below.
                SQL.Add(" insert into XLXSBJDMX( ");
                SQL.Add("    XLXSBJDMX_BJDID, XLXSBJDMX_XH,XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSBJDMX_CPMLMC,XLXSBJDMX_XDXLXHID,XLXSBJDMX_XDXLBZID, ");
                SQL.Add("    XLXSBJDMX_XLBZID, XLXSBJDMX_DYDJID, XLXSBJDMX_XLYSID, XLXSBJDMX_BJCP,XLXSBJDMX_GYKH,XLXSBJDMX_WGCPBZ,XLXSBJDMX_BJLY,XLXSBJDMX_BJTJCZ, ");
                SQL.Add("    XLXSBJDMX_JLDW, XLXSBJDMX_BJSL, XLXSBJDMX_JGBBJ,XLXSBJDMX_JGBBJGXSJ, XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ, XLXSBJDMX_TZQBJJE,XLXSBJDMX_TZBJJE,XLXSBJDMX_BJJE, XLXSBJDMX_JGBJJ,XLXSBJDMX_CLCB,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_CLZL, ");
                SQL.Add("    XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJLJJCL,XLXSBJDMX_BZ, XLXSBJDMX_DZSC,XLXSBJDMX_JGFBZ,XLXSBJDMX_WHRID, XLXSBJDMX_WHR, XLXSBJDMX_WHSJ)");

                SQL.Add(" values(");
                SQL.Add("    :XLXSBJDMX_BJDID, :XLXSBJDMX_XH, :XLXSBJDMX_XSSX, :XLXSBJDMX_XLXHID, :XLXSBJDMX_XLGGID,:XLXSBJDMX_CPMLMC,:XLXSBJDMX_XDXLXHID,:XLXSBJDMX_XDXLBZID, ");
                SQL.Add("    :XLXSBJDMX_XLBZID, isnull(:XLXSBJDMX_DYDJID,' '), :XLXSBJDMX_XLYSID, :XLXSBJDMX_BJCP,:XLXSBJDMX_GYKH,:XLXSBJDMX_WGCPBZ,'JGBBJ','TJYZJS', ");
                SQL.Add("    :XLXSBJDMX_JLDW, :XLXSBJDMX_BJSL, :XLXSBJDMX_JGBBJ,:XLXSBJDMX_JGBBJGXSJ, :XLXSBJDMX_TZQCPBJ,:XLXSBJDMX_TZCPBJ,:XLXSBJDMX_CPBJ, :XLXSBJDMX_TZQBJJE,:XLXSBJDMX_TZBJJE,:XLXSBJDMX_BJJE, :XLXSBJDMX_JGBJJ,:XLXSBJDMX_CLCB,:XLXSBJDMX_JGBBJJCL,:XLXSBJDMX_JGBBJJCE,:XLXSBJDMX_CLZL, ");
                SQL.Add("    :XLXSBJDMX_BJDHQCLCB,:XLXSBJDMX_CLCBJCL,:XLXSBJDMX_JGBBJLJJCL,:XLXSBJDMX_BZ, :XLXSBJDMX_DZSC,:XLXSBJDMX_JGFBZ,:XLXSBJDMX_WHRID, :XLXSBJDMX_WHR, :XLXSBJDMX_WHSJ)");

                // Parameters are bound in stages: product fields here, prices after the source
                // branch, and amounts and margins later. The statement runs only after all of them
                // are bound.
                SQL.ParamByName("XLXSBJDMX_BJDID").Value = PageParam.GetRTrimString("BJDID");


                SQL.ParamByName("XLXSBJDMX_XH").Value = iNewXH;
                SQL.ParamByName("XLXSBJDMX_XSSX").Value = iNewXSSX;
                SQL.ParamByName("XLXSBJDMX_XLXHID").Value = sXLXHID;
                SQL.ParamByName("XLXSBJDMX_XLGGID").Value = sXLGGID;
                SQL.ParamByName("XLXSBJDMX_XLBZID").Value = sXLBZID;
                // An empty voltage id is stored as a single space. The product list query further
                // down matches it the same way.
                SQL.ParamByName("XLXSBJDMX_DYDJID").Value = (sDYDJID.Equals("") ? " " : sDYDJID);
                // XDXLXHID stores the quoted model id itself, while XDXLBZID comes from
                // GetReplacementStandardId.
                SQL.ParamByName("XLXSBJDMX_XDXLXHID").Value = sXLXHID;
                SQL.ParamByName("XLXSBJDMX_XDXLBZID").Value = XLBJDUtils.GetReplacementStandardId(sXLXHID, sDYDJID, sXLGGID, sXLBZID);
                SQL.ParamByName("XLXSBJDMX_XLYSID").Value = sXLYSID;
                SQL.ParamByName("XLXSBJDMX_BJCP").Value = sBJCP;
                SQL.ParamByName("XLXSBJDMX_JLDW").Value = sJLDW;
                SQL.ParamByName("XLXSBJDMX_BJSL").Value = dBJSL;
                SQL.ParamByName("XLXSBJDMX_WGCPBZ").Value = sWGCPBZ;
                SQL.ParamByName("XLXSBJDMX_JGFBZ").Value = sJGFBZ;
                SQL.ParamByName("XLXSBJDMX_CPMLMC").Value = sCPMLMC;
           
                // GYKH gets a code only when ExistSupplyCustomer is true, and an empty string
                // otherwise.
                if (XLBJDUtils.ExistSupplyCustomer())
                {
                    SQL.ParamByName("XLXSBJDMX_GYKH").Value = XLBJDUtils.GetSupplierCustomerCode(sXLBZID);
                }
                else
                {
                    SQL.ParamByName("XLXSBJDMX_GYKH").Value = "";
                }

                // DZSC is "Y" when IsAutoDiscounted is true for the standard, and "N" otherwise.
                if (XLBJDUtils.IsAutoDiscounted(sXLBZID))
                {
                    SQL.ParamByName("XLXSBJDMX_DZSC").Value = "Y";
                }
                else
                {
                    SQL.ParamByName("XLXSBJDMX_DZSC").Value = "N";
                }


                // The quote date is passed as text to the price-group and cost lookups.
                string tmpBJRQ = PageParam.GetRTrimString("BJRQ");

                // Stays 1 unless one of the JGE factor checks below sets it to -1.
                int iSlFlg = 1;

                // The price source has three cases. With JGFBZ = "Y", rates come from the price
                // group. A purchased product (WGCPBZ "Y") has every price and cost 0. Otherwise
                // the prices come from the price table.
                if (sJGFBZ.Equals("Y"))
                {
                    // The price-group rates are fetched for the quote date and the full product
                    // key.
                    double dJGFDJ = 0;
                    double dBJDJSDWHSBL = 0;
                    string sJGFJSDW = "";
                    // Fills the two rates and the rate unit sJGFJSDW by reference.
                    XLBJDUtils.GetPriceGroupRates(tmpBJRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID, bHSBZ, sBJU018, ref dJGFDJ, ref dBJDJSDWHSBL, ref sJGFJSDW);

                    // The detailed conversion, which depends on model, spec, standard and voltage,
                    // is used only when both units are base units. Otherwise the plain
                    // unit-to-unit ratio is used.
                    if (XLBJDUtils.BaseUnitList.IndexOf(sJGFJSDW.ToUpper()) >= 0 &&
                        XLBJDUtils.BaseUnitList.IndexOf(sJLDW.ToUpper()) >= 0)
                    {
                        dJDHSDW_H = XLBJDUtils.GetJLDWHSBL_JG(sJGFJSDW, sJLDW, sJGBTJYS, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                    }
                    else
                    {
                        dJDHSDW_H = XLBJDUtils.GetJLDWHSBL_JG(sJGFJSDW, sJLDW);
                    }

                    // In this branch the list price takes the second rate returned, while the base
                    // price and both costs take the first.
                    sJGBBJ = dBJDJSDWHSBL.ToString().Trim();
                    sJGBJJ = dJGFDJ.ToString().Trim();
                    sCLCB = dJGFDJ.ToString().Trim();
                    sBJDHQCLCB = dJGFDJ.ToString().Trim();
                }
                else if (sWGCPBZ.Equals("Y"))
                {
                    //外购产品不需要换算到计价单位
                    dJDHSDW_H = 1;
                    // All four values are "0". Because the base price is zero, the list price is
                    // also forced to 0 later.
                    sJGBBJ = "0";
                    sJGBJJ = "0";
                    sCLCB = "0";
                    sBJDHQCLCB = "0";
                }
                else
                {
                    // IsJGEJGB chooses between the ordinary price-table branch and the JGE branch
                    // at the end.
                    if (!XLBJDUtils.IsJGEJGB(PageParam.GetRTrimString("JGBID")))
                    {
                        // Same unit-ratio choice as in the price-group case, here with the table
                        // units sJSDW and sJGBJLDW.
                        if (XLBJDUtils.BaseUnitList.IndexOf(sJSDW.ToUpper()) >= 0 &&
                        XLBJDUtils.BaseUnitList.IndexOf(sJLDW.ToUpper()) >= 0)
                        {
                            dJDHSDW_H = XLBJDUtils.GetJLDWHSBL_JG(sJSDW, sJLDW, sJGBTJYS, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                        }
                        else
                        {
                            dJDHSDW_H = XLBJDUtils.GetJLDWHSBL_JG(sJGBJLDW, sJLDW);
                        }

                        string sJGCIDS = PageParam.GetRTrimString("JGCIDS");
                        // A BJLY of "D" or "C" reads the table and then, for a base unit, the cost
                        // from GetCLCB_BJHQ. Any other value takes the quote-date materials path.
                        string sBJLY = PageParam.GetRTrimString("BJLY");
                        // A BJDHQLY of "1" takes the quote-time cost from the material cost. Any
                        // other value looks it up by quote date.
                        string sBJDHQLY = PageParam.GetRTrimString("BJDHQLY");

                        // Price-table basis "3" computes all four prices in one call. The
                        // base-price factors it returns under JZ01..JZ10 and YSJDZ must all be
                        // present.
                        if (PageParam.GetRTrimString("JGBTJYS").Equals("3"))
                        {
                            // These four parameters are passed only to CalculateQuotedPrices here,
                            // and to GetCLCB_JGE in the JGE branch.
                            string sTBJCLID = PageParam.GetRTrimString("TBJCLID");
                            string sLBJCLID = PageParam.GetRTrimString("LBJCLID");
                            string sTJ = PageParam.GetRTrimString("TJ");
                            string sLJ = PageParam.GetRTrimString("LJ");
                            Dictionary<string, double> dicTZYZ = new Dictionary<string, double>();

                            // Fills all four price strings and dicTZYZ by reference, from the
                            // quotation, the date, the price tables and the TBJCLID, LBJCLID, TJ
                            // and LJ parameters.
                            XLBJDUtils.CalculateQuotedPrices(sXLXHID, sXLGGID, sXLBZID, sDYDJID, PageParam.GetRTrimString("BJDID"),
                                PageParam.GetRTrimString("BJRQ"), bHSBZ, tmpXSWS, sJGBID,
                                PageParam.GetRTrimString("JGBIDS"), sJLDW, sJGBTJYS, sBJU018, PageParam.GetRTrimString("JSBLFS"),
                                sTBJCLID, sLBJCLID, sTJ, sLJ,
                                PageParam.GetRTrimString("NeedUpdBJDHQCLCB").Equals("Y"),
                                ref sJGBBJ, ref sJGBJJ, ref sBJDHQCLCB, ref sCLCB, ref dicTZYZ);

                            // The delete before the insert means the line never holds two
                            // base-price factor rows, even if an earlier attempt left one behind.
                            SqlBuilder rsSQL = new SqlBuilder(dberp);
                            rsSQL.Clear();
                            rsSQL.Add("delete from XLXSBJDJJYZ where XLXSBJDJJYZ_BJDID=:pBJDID  and XLXSBJDJJYZ_XH =:pXH ");
                            rsSQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                            rsSQL.ParamByName("pXH").Value = iNewXH;
                            dberp.ExecSQL(rsSQL);

                            rsSQL.Clear();

                            rsSQL.Add(
                            "insert into XLXSBJDJJYZ(XLXSBJDJJYZ_BJDID, XLXSBJDJJYZ_XH, XLXSBJDJJYZ_YZZ01,XLXSBJDJJYZ_YZZ02,XLXSBJDJJYZ_YZZ03,XLXSBJDJJYZ_YZZ04,XLXSBJDJJYZ_YZZ05,XLXSBJDJJYZ_YZZ06,XLXSBJDJJYZ_YZZ07,XLXSBJDJJYZ_YZZ08,XLXSBJDJJYZ_YZZ09,XLXSBJDJJYZ_YZZ10,XLXSBJDJJYZ_YSJDZ)");
                            rsSQL.Add(
                            " values(:pBJDID,:pXH,:pYZZ01,:pYZZ02,:pYZZ03,:pYZZ04,:pYZZ05,:pYZZ06,:pYZZ07,:pYZZ08,:pYZZ09,:pYZZ10,:pYSJDZ)");
                            rsSQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                            rsSQL.ParamByName("pXH").Value = iNewXH;
                            // Each factor is written as the trimmed text of its double value.
                            rsSQL.ParamByName("pYZZ01").Value = dicTZYZ["JZ01"].ToString().Trim();
                            rsSQL.ParamByName("pYZZ02").Value = dicTZYZ["JZ02"].ToString().Trim();
                            rsSQL.ParamByName("pYZZ03").Value = dicTZYZ["JZ03"].ToString().Trim();
                            rsSQL.ParamByName("pYZZ04").Value = dicTZYZ["JZ04"].ToString().Trim();
                            rsSQL.ParamByName("pYZZ05").Value = dicTZYZ["JZ05"].ToString().Trim();
                            rsSQL.ParamByName("pYZZ06").Value = dicTZYZ["JZ06"].ToString().Trim();
                            rsSQL.ParamByName("pYZZ07").Value = dicTZYZ["JZ07"].ToString().Trim();
                            rsSQL.ParamByName("pYZZ08").Value = dicTZYZ["JZ08"].ToString().Trim();
                            rsSQL.ParamByName("pYZZ09").Value = dicTZYZ["JZ09"].ToString().Trim();
                            rsSQL.ParamByName("pYZZ10").Value = dicTZYZ["JZ10"].ToString().Trim();
                            rsSQL.ParamByName("pYSJDZ").Value = dicTZYZ["YSJDZ"].ToString().Trim();
                            dberp.ExecSQL(rsSQL);

                            //修正价格单位换算：当前价格单位 -> 文件价格单位 -> 报价单位
                            double dHsbl = XLBJDUtils.GetJLDWHSBL_JG(sJLDW, sJGBJLDW);
                            // dHsbl converts from the quoted unit to the table unit, and dJDHSDW_H
                            // is applied again in the final conversion. Example: with both ratios
                            // at 1000, a price of 2 becomes 2000 here and 2000000 after the final
                            // conversion.
                            sJGBBJ = System.Convert.ToString(CMISproConvert.StrToFloat(sJGBBJ, 0) * dHsbl);
                            sJGBJJ = System.Convert.ToString(CMISproConvert.StrToFloat(sJGBJJ, 0) * dHsbl);
                            sBJDHQCLCB = System.Convert.ToString(CMISproConvert.StrToFloat(sBJDHQCLCB, 0) * dHsbl);
                            sCLCB = System.Convert.ToString(CMISproConvert.StrToFloat(sCLCB, 0) * dHsbl);
                        }
                        else
                        {
                            // The temporaries keep the quoted ids so they can be restored after a
                            // shared row's ids are borrowed.
                            string sTmpXLXHID = sXLXHID;
                            string sTmpXLGGID = sXLGGID;
                            string sTmpXLBZID = sXLBZID;
                            string sTmpDYDJID = sDYDJID;
                            int ilXH = 0;
                            // Price and quantity ratios of the shared row. Both stay 1 when no
                            // shared row is found.
                            double dJGBHSBL = 1;
                            double dJGBSLBL = 1;
                            bool bStandSY = false;
                            
                            if (PageParam.GetRTrimString("JGBTJYS").Equals("1"))
                            {
                                // Only basis "1" looks for a shared price-table row. When one is
                                // found, ilXH and the two ratios describe it, and the product ids
                                // are temporarily swapped to that row's ids for the cost lookups.
                                bStandSY = XLBJDUtils.ExistedSYJGBMX(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, ref ilXH, ref dJGBHSBL, ref dJGBSLBL);
                            }
                            if (sBJLY.Equals("D") || sBJLY.Equals("C"))
                            {
                                // GetFromJGB fills the list price, base price and cost from the
                                // table. For a base-unit price, the cost is then replaced below.
                                XLBJDInfo.GetFromJGB(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS, bHSBZ, sBJU018, ref sJGBBJ, ref sJGBJJ, ref sCLCB);
                                if (!(XLBJDUtils.BaseUnitList.IndexOf(sJSDW.ToUpper()) < 0))
                                {
                                    // The shared row's ids are borrowed for the cost lookup only
                                    // when a shared row was found.
                                    if (bStandSY) XLBJDUtils.GetPriceDetailByOrdinal(sJGBID, ilXH, ref sXLXHID, ref sXLGGID, ref sXLBZID, ref sDYDJID);
                                    // Looks up the cost by quote date, with the possibly borrowed
                                    // ids and the table unit.
                                    Dictionary<string, double> dic = XLBJDUtils.GetCLCB_BJHQ(sBJFLID, sJGBID,tmpBJRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBJLDW, sJGBTJYS);
                                    // The ids are restored right after the cost lookup, so the
                                    // rest of this branch works with the quoted product again.
                                    if (bStandSY)
                                    {
                                        sXLXHID = sTmpXLXHID;
                                        sXLGGID = sTmpXLGGID;
                                        sXLBZID = sTmpXLBZID;
                                        sDYDJID = sTmpDYDJID;
                                    }
                                    // JgIsZero == 1 marks a cost with a zero price. Such a cost is
                                    // later stored as a negative value.
                                    bJGEIsZero = (dic["JgIsZero"] == 1 ? true : false);
                                    // bHSBZ picks CLCB or WSCLCB from the returned dictionary.
                                    if (bHSBZ)
                                        sCLCB = dic["CLCB"].ToString();
                                    else
                                        sCLCB = dic["WSCLCB"].ToString();
                                }
                            }
                            else
                            {
                                if (!(XLBJDUtils.BaseUnitList.IndexOf(sJSDW.ToUpper()) < 0))
                                {
                                    // The quote-date material cost lookup is used only when the
                                    // category has quote-date materials configured. Otherwise the
                                    // plain price table is read.
                                    if (CMISproDataBase.ExistsRecord("DBERP",
                                        string.Format("select top 1 XLXSBJFLBJRHQCL_BJCLID from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID='{0}'", sBJFLID.Replace("'", "''"))))
                                    {
                                        // A cast unit with BJU018 "Y" passes
                                        // XLBJDUtils.CalcDecimalDigits as the decimals. Otherwise
                                        // option BJU002 of module 100860000 is passed.
                                        if (sBJU018.Equals("Y") && XLBJDUtils.CastUnitList.Contains(sJGBJLDW.ToUpper()))
                                        {
                                            XLBJDUtils.GetFromJGB_BJRHQ(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS,
                                                                PageParam.GetRTrimString("BJRQ"), bHSBZ, 
                                                                XLBJDUtils.CalcDecimalDigits.ToString().Trim(),
                                                                 sBJFLID, sJGBJLDW, sJGBTJYS, ref sJGBBJ, ref sJGBJJ, ref sCLCB, ref bJGEIsZero);
                                        }
                                        else
                                        {
                                            XLBJDUtils.GetFromJGB_BJRHQ(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS,
                                                                PageParam.GetRTrimString("BJRQ"), bHSBZ,
                                                                GetOption(100860000,"BJU002"), sBJFLID, sJGBJLDW, sJGBTJYS, ref sJGBBJ,
                                                                ref sJGBJJ, ref sCLCB, ref bJGEIsZero);
                                        }
                                    }
                                    else
                                    {
                                        // Without quote-date materials for the category, the plain
                                        // table values are used.
                                        XLBJDInfo.GetFromJGB(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS,
                                             bHSBZ, sBJU018, ref sJGBBJ, ref sJGBJJ, ref sCLCB);
                                    }
                                }
                                else
                                {
                                    // A pricing unit outside BaseUnitList also uses the plain
                                    // table values.
                                    XLBJDInfo.GetFromJGB(sXLXHID, sXLGGID, sXLBZID, sDYDJID, sJGBID, sJGCIDS,
                                        bHSBZ, sBJU018, ref sJGBBJ, ref sJGBJJ, ref sCLCB);
                                }
                            }


                            // A product with a "ZZZZ" row in XLXSCLQD counts as self-extended. For
                            // it, no substitute price-table row is used; model and spec ratios
                            // apply instead.
                            bool bSelfExtand = false;
                            // The four ids are quote-escaped because they are placed into the SQL
                            // text. An empty voltage id is matched as a single space.
                            string strSQL =
                                string.Format(
                                    "select 1 from XLXSCLQD where XLXSCLQD_WPID='ZZZZ' and XLXSCLQD_XLXHID='{0}' and XLXSCLQD_XLGGID='{1}' and XLXSCLQD_XLBZID='{2}' and XLXSCLQD_DYDJID='{3}'",
                                    sXLXHID.Replace("'", "''"), sXLGGID.Replace("'", "''"), sXLBZID.Replace("'", "''"),
                                    sDYDJID.Equals("") ? " " : sDYDJID.Replace("'", "''"));
                            //自扩展产品不走标准计量单位，走型号系数和规格系数
                            if (CMISproDataBase.ExistsRecord("DBERP", strSQL))
                            {
                                bSelfExtand = true;
                            }

                            // Only a shared-row product that is not self-extended borrows the
                            // shared row's ids for the cost lookups below.
                            if (bStandSY && !bSelfExtand)
                            {
                                sTmpXLXHID = sXLXHID;
                                sTmpXLGGID = sXLGGID;
                                sTmpXLBZID = sXLBZID;
                                sTmpDYDJID = sDYDJID;
                                // From here until the restore further down, the product ids are
                                // the shared row's ids.
                                XLBJDUtils.GetPriceDetailByOrdinal(sJGBID, ilXH, ref sXLXHID, ref sXLGGID, ref sXLBZID, ref sDYDJID);
                            }

                            // BJDHQLY "1" takes the quote-time cost from the material cost just
                            // found, negated when the price was zero. Any other value reads the
                            // quote-date cost and converts it to the price-table unit.
                            if (sBJDHQLY.Trim().Equals("1"))
                            {
                                // Example: a cost of 12.5 with a zero price gives -12.5.
                                if (bJGEIsZero)
                                    sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCB) * -1);
                                else
                                    sBJDHQCLCB = sCLCB;
                            }
                            else
                            {
                                // Reads the quote-date cost by tmpBJRQ and the product ids, which
                                // may be the borrowed ids at this point.
                                Dictionary<string, double> dic =
                                    XLBJDUtils.GetCLCB_BJRHQ(tmpBJRQ, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                                bJGEIsZero = (dic["JgIsZero"] == 1 ? true : false);
                                // A zero price negates the cost for either tax variant.
                                if (bJGEIsZero)
                                {
                                    if (bHSBZ)
                                        sBJDHQCLCB = Convert.ToString(dic["CLCB"] * -1);
                                    else
                                        sBJDHQCLCB = Convert.ToString(dic["WSCLCB"] * -1);
                                }
                                else
                                {
                                    if (bHSBZ)
                                        sBJDHQCLCB = dic["CLCB"].ToString();
                                    else
                                        sBJDHQCLCB = dic["WSCLCB"].ToString();
                                }

                                // Converts the cost from the basis to the table unit. Example: 2.5
                                // with a ratio of 1000 gives 2500.
                                double dChexsj = XLBJDUtils.GetJLDWHSBL_JG
                                    (sJGBTJYS, sJGBJLDW, sJGBTJYS, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                                sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sBJDHQCLCB) * dChexsj);
                            }

                            //报价单存储备选成本
                            if (PageParam.GetRTrimString("NeedUpdBJDHQCLCB").Equals("Y"))
                            {
                                // With NeedUpdBJDHQCLCB "Y", the quote-time cost is read again for
                                // this quotation. It replaces the value from the two cases above.
                                Dictionary<string, double> dic = XLBJDUtils.GetCLCB_BJDHQ(PageParam.GetRTrimString("BJDID"), PageParam.GetRTrimString("BJRQ"),
                                  sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                                if (bHSBZ)
                                    sBJDHQCLCB = dic["CLCB"].ToString();
                                else
                                    sBJDHQCLCB = dic["WSCLCB"].ToString();

                                double dChexsj = XLBJDUtils.GetJLDWHSBL_JG(sJGBTJYS, sJGBJLDW, sJGBTJYS, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                                
                                // Both conditions must hold: the category flag XLXSBJFL_ABJDHQJSBJ
                                // is "Y", and the reference source read at the start is "A".
                                if (objBJFLXX.XLXSBJFL_ABJDHQJSBJ == "Y" && sJJLY == "A")
                                {
                                    // The base price becomes the quote-time cost, and the list
                                    // price is derived from it, only when the product is in the
                                    // price table or the category allows pricing outside it. Both
                                    // are rounded to tmpXSWS before conversion.
                                    if (XLBJDUtils.ISExistJGBMX(sJGBID, sJGCIDS, sXLXHID, sXLGGID, sXLBZID, sDYDJID) || objBJFLXX.XLXSBJFL_FJGBCPBJSBJ == "N")
                                    { 
                                        sJGBJJ = sBJDHQCLCB;
                                        // Example: a cost of 12.3456 with tmpXSWS 2 goes in as
                                        // 12.35. The returned price is rounded to 2 places and
                                        // multiplied by dJGBHSBL.
                                        sJGBBJ = Convert.ToString(NumberUtils.RoundX(XLBJDUtils.GetCPJJbyCLCB(
                                            NumberUtils.RoundX(CMISproConvert.StrToFloat(sJGBJJ), tmpXSWS), PageParam.GetRTrimString("JGBID"),
                                            PageParam.GetRTrimString("JGCIDS"), sXLXHID, sXLGGID, sXLBZID, sDYDJID), tmpXSWS) * dJGBHSBL);
                                        // Both prices are then converted with dChexsj, the same
                                        // ratio applied to the quote-time cost below.
                                        sJGBJJ = Convert.ToString(CMISproConvert.StrToFloat(sJGBJJ) * dChexsj);
                                        sJGBBJ = Convert.ToString(CMISproConvert.StrToFloat(sJGBBJ) * dChexsj);
                                    }
                                }

                                // The cost is converted only after its use as the base price, so
                                // GetCPJJbyCLCB received the unconverted cost.
                                sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sBJDHQCLCB) * dChexsj);
                            }

                            // This setting is read once. "2" and "4" scale the costs after a
                            // shared row, "3" replaces the quote-time cost, and any other value
                            // changes nothing.
                            string CPLJGS = XLBJDUtils.GetCPLJGS();

                            // The product ids are restored after a substitute row was used. Cost
                            // scaling then follows CPLJGS: "2" applies the price ratio and "4"
                            // applies the quantity ratio.
                            if (bStandSY && !bSelfExtand)
                            {
                                sXLXHID = sTmpXLXHID;
                                sXLGGID = sTmpXLGGID;
                                sXLBZID = sTmpXLBZID;
                                sDYDJID = sTmpDYDJID;
                                if (CPLJGS == "2")
                                {
                                    // Example: a cost of 80 with dJGBHSBL 1.2 gives 96.
                                    sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sBJDHQCLCB) * dJGBHSBL);
                                    sCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCB) * dJGBHSBL);
                                }
                                if (CPLJGS == "4")
                                {
                                    // Example: a cost of 80 with dJGBSLBL 0.5 gives 40.
                                    sBJDHQCLCB = Convert.ToString(CMISproConvert.StrToFloat(sBJDHQCLCB) * dJGBSLBL);
                                    sCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCB) * dJGBSLBL);
                                }
                            }
                            // With CPLJGS "3", a non-self-extended product takes its quote-time
                            // cost straight from the quoted cost value, overriding all of the
                            // above.
                            if (!bSelfExtand && CPLJGS == "3")
                            {
                                // Uses the quoted ids, which were restored above when a shared row
                                // was used.
                                double dCLQDJD = XLBJDUtils.GetQuoteCostValue(PageParam.GetRTrimString("BJDID"), PageParam.GetRTrimString("BJRQ"),
                                    sXLXHID, sXLGGID, sXLBZID, sDYDJID, bHSBZ, sJGBJLDW, sJGBTJYS);
                                // This replaces every earlier quote-time cost, including the one
                                // read for NeedUpdBJDHQCLCB.
                                sBJDHQCLCB = Convert.ToString(dCLQDJD);
                            }
                        }
                    }
                    else
                    {
                        // In the JGE branch, the ratio runs from the basis sJGBTJYS to the quoted
                        // unit.
                        if (XLBJDUtils.BaseUnitList.IndexOf(sJSDW.ToUpper()) >= 0 && XLBJDUtils.BaseUnitList.IndexOf(sJLDW.ToUpper()) >= 0)
                        {
                            dJDHSDW_H = XLBJDUtils.GetJLDWHSBL_JG(sJGBTJYS, sJLDW, sJGBTJYS, sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                        }
                        else
                        {
                            dJDHSDW_H = XLBJDUtils.GetJLDWHSBL_JG(sJGBTJYS, sJLDW);
                        }

                        string sTBJCLID = PageParam.GetRTrimString("TBJCLID");
                        string sLBJCLID = PageParam.GetRTrimString("LBJCLID");
                        string sTJ = PageParam.GetRTrimString("TJ");
                        string sLJ = PageParam.GetRTrimString("LJ");

                        // In the JGE price-table case, both the base price and the cost are the
                        // material cost.
                        Dictionary<string, double> dicCLCB_JGE = XLBJDUtils.GetCLCB_JGE(PageParam.GetRTrimString("BJRQ"), sXLXHID, sXLGGID, sXLBZID, sDYDJID,
                            sTBJCLID, sLBJCLID, sTJ, sLJ,bHSBZ,PageParam.GetRTrimString("NeedUpdBJDHQCLCB").Equals("Y"), PageParam.GetRTrimString("BJDID"));
                        // JgIsZero marks a zero price. The cost stays positive here and is negated
                        // together with the list price and base price further down.
                        bJGEIsZero = (dicCLCB_JGE["JgIsZero"] == 1 ? true : false);
                        sCLCB = dicCLCB_JGE["CLCB"].ToString();
                        sJGBJJ = sCLCB;
                        if (bJGEIsZero)
                            sBJDHQCLCB = Convert.ToString(dicCLCB_JGE["CLCB"] * -1);
                        else
                            sBJDHQCLCB = sCLCB;

                        // The product keys and the unit ratio let GetJGBTZYZ_JGE return this
                        // product's factor values. It runs with "0" here and with "1" after the
                        // insert.
                        dicJGBMXZB.Clear();
                        dicJGBMXZB.Add("XLXHID", sXLXHID);
                        dicJGBMXZB.Add("XLGGID", sXLGGID);
                        dicJGBMXZB.Add("XLBZID", sXLBZID);
                        dicJGBMXZB.Add("DYDJID", sDYDJID);
                        dicJGBMXZB.Add("BJDJLDWHSBL", dJDHSDW_H.ToString().Trim());
                        // Fills dsJGBMXData by reference. It is read again after the insert.
                        XLBJDUtils.GetdsJGBYZ_JGE(PageParam.GetRTrimString("JGBID"), ref dsJGBMXData);
                        sJGBTJYSS = XLBJDUtils.GetJGBTJYSSByBJFLID(sBJFLID);
                        // Mode "0" fetches the factor values before the line exists. The later "1"
                        // call also passes the line number and the quotation id.
                        dicJGBTZYZ = XLBJDUtils.GetJGBTZYZ_JGE(PageParam.GetRTrimString("JGBID"), "0", dsJGBMXData, dicJGBMXZB);

                        //必填因子为0时价格取负
                        Dictionary<string, string> dicJGBBTYZ = XLBJDInfo.GetJGBBTYZ(PageParam.GetRTrimString("JGBID"));
                        // If a required price-table factor is zero, the list price is forced
                        // negative further down (iSlFlg -1). A factor of -9999 in the second list
                        // has the same effect. dicJGBTZYZ must hold every listed key.
                        if (dicJGBBTYZ.Count > 0)
                        {
                            foreach (string sKey in dicJGBBTYZ.Keys)
                            {
                                // Factor values are text and are parsed here. Only an exact 0 sets
                                // the flag, and the first one found ends the loop.
                                if (CMISproConvert.StrToFloat(dicJGBTZYZ[sKey]) == 0)
                                {
                                    iSlFlg = -1;
                                    break;
                                }
                            }
                        }
                        Dictionary<string, string> dicJGBFGQCPYZ = XLBJDInfo.GetJGBFGQCPYZ(PageParam.GetRTrimString("JGBID"));
                        if (dicJGBFGQCPYZ.Count > 0)
                        {
                            foreach (string sKey in dicJGBFGQCPYZ.Keys)
                            {
                                // The parsed value is compared with -9999 exactly.
                                if (CMISproConvert.StrToFloat(dicJGBTZYZ[sKey]) == -9999)
                                {
                                    iSlFlg = -1;
                                    break;
                                }
                            }
                        }

                        // The cost is rounded to tmpXSWS before it goes into the formula text, so
                        // the formula never sees more digits than are shown.
                        string strFormatJGBBJ = NumberUtils.RoundX(CMISproConvert.StrToFloat(sCLCB),tmpXSWS).ToString().Trim();

                        // The list price starts as the rounded cost, so with a basis other than
                        // "1" it equals the cost.
                        double dtempJGBBJ = NumberUtils.RoundX(CMISproConvert.StrToFloat(strFormatJGBBJ), tmpXSWS);

                        // With basis "1", the list price comes from a formula. The default form is
                        // (cost+JJ)*(JD)*(KD)*(SX) when JJ comes first, or
                        // cost*(JD)*(KD)*(SX)+(JJ) otherwise. Example: cost 100, JJ 5, JD 1.1, KD
                        // 1, SX 1 gives "(100+5)*(1.1)*(1)*(1)" = 115.5. A custom JSGS formula
                        // replaces the token JGBJJ with the cost.
                        if (sJGBTJYSS.Equals("1"))
                        {
                            string strZJ = "";
                            // JSGS is trimmed. An empty formula selects one of the two default
                            // forms.
                            string strJSGS = dicJGBTZYZ["JSGS"].Trim();
                            if (strJSGS.Equals(""))
                            {
                                if (dicJGBTZYZ["JJFirst"].Equals("1"))
                                {
                                    strZJ = "(" + strFormatJGBBJ + "+" + dicJGBTZYZ["JJ"] + ")*("
                                        + dicJGBTZYZ["JD"] + ")*(" + dicJGBTZYZ["KD"] + ")*("
                                        + dicJGBTZYZ["SX"] + ")";
                                }
                                else
                                {
                                    // Example of this form: cost 100, JD 1.1, KD 1, SX 1 and JJ 5
                                    // give "100*(1.1)*(1)*(1)+(5)" = 115.
                                    strZJ = strFormatJGBBJ + "*(" + dicJGBTZYZ["JD"] + ")*("
                                        + dicJGBTZYZ["KD"] + ")*(" + dicJGBTZYZ["SX"] + ")+("
                                         + dicJGBTZYZ["JJ"] + ")";
                                }
                            }
                            else
                            {
                                // Example: the formula "JGBJJ*1.2" with a cost of 100 becomes
                                // "100*1.2", which evaluates to 120.
                                strZJ = strJSGS.Replace("JGBJJ", strFormatJGBBJ);
                            }

                            //公式引擎解析计算价格
                            gtExpression ge = new gtExpression();
                            try
                            {
                                // If evaluating the formula throws, the list price becomes 0.
                                dtempJGBBJ = NumberUtils.RoundX(ge.Evaluate(strZJ), 15);
                            }
                            catch
                            {
                                dtempJGBBJ = 0;
                            }
                        }

                        // For a zero price, the list price, cost and base price are negated here.
                        // The quote-time cost was already negated above.
                        if (bJGEIsZero)
                        {
                            sJGBBJ = Convert.ToString(dtempJGBBJ * -1);
                            sCLCB = Convert.ToString(CMISproConvert.StrToFloat(sCLCB) * -1);
                            sJGBJJ = Convert.ToString(CMISproConvert.StrToFloat(sJGBJJ) * -1);
                        }
                        else
                        {
                            sJGBBJ = dtempJGBBJ.ToString().Trim();
                        }
                    }
                }

                // Each string is parsed with a 0 fallback, so an empty string from any branch
                // becomes 0.
                double dJGBBJL = CMISproConvert.StrToFloat(sJGBBJ, 0);
                double dJGBJJL = CMISproConvert.StrToFloat(sJGBJJ, 0);
                // From here on, dCLCB and dBJDHQCLCB replace the values passed in by the caller.
                dCLCB = CMISproConvert.StrToFloat(sCLCB, 0);
                dBJDHQCLCB = CMISproConvert.StrToFloat(sBJDHQCLCB, 0);

                // The order of conversion and rounding depends on the unit. For a cast unit with
                // BJU018 "Y", the value is converted first and then rounded. Otherwise it is
                // rounded first and then converted. Example: 1.2345 with ratio 1000 and 2 decimals
                // gives 1234.5 the first way and 1230 the second.
                if (sBJU018.Equals("Y") && XLBJDUtils.CastUnitList.Contains(sJGBJLDW.ToUpper()))
                {
                    dJGBBJL = dJGBBJL * dJDHSDW_H;
                    dJGBJJL = dJGBJJL * dJDHSDW_H;
                    dCLCB = dCLCB * dJDHSDW_H;
                    dBJDHQCLCB = dBJDHQCLCB * dJDHSDW_H;
                    
                    dJGBBJL = NumberUtils.RoundX(dJGBBJL, tmpXSWS);
                    dJGBJJL = NumberUtils.RoundX(dJGBJJL, tmpXSWS);
                    dCLCB = NumberUtils.RoundX(dCLCB, tmpXSWS);
                    dBJDHQCLCB = NumberUtils.RoundX(dBJDHQCLCB, tmpXSWS);                    
                }
                else
                {
                    dJGBBJL = NumberUtils.RoundX(dJGBBJL, tmpXSWS);
                    dJGBJJL = NumberUtils.RoundX(dJGBJJL, tmpXSWS);
                    dCLCB = NumberUtils.RoundX(dCLCB, tmpXSWS);
                    dBJDHQCLCB = NumberUtils.RoundX(dBJDHQCLCB, tmpXSWS);
                    dJGBBJL = dJGBBJL * dJDHSDW_H;
                    dJGBJJL = dJGBJJL * dJDHSDW_H;
                    dCLCB = dCLCB * dJDHSDW_H;
                    dBJDHQCLCB = dBJDHQCLCB * dJDHSDW_H;                
                }

                // A forced-negative list price keeps its size but flips the sign. Example: 50
                // becomes -50.
                if (iSlFlg == -1)
                    dJGBBJL = Math.Abs(dJGBBJL) * -1;

                // A zero base price always zeroes the list price. This check comes after the sign
                // rule, so the result is 0, not -0.
                if (dJGBJJL == 0)
                    dJGBBJL = 0;

                // The prices are bound now. The margin code below reads them back from the
                // builder.
                SQL.ParamByName("XLXSBJDMX_JGBBJ").Value = dJGBBJL;
                // The list-price update time is taken from the server.
                SQL.ParamByName("XLXSBJDMX_JGBBJGXSJ").Value = MISproUtils.GetServerTime();
                // The base price, both costs and the list price are bound as rounded and converted
                // values.
                SQL.ParamByName("XLXSBJDMX_JGBJJ").Value = dJGBJJL;
                SQL.ParamByName("XLXSBJDMX_CLCB").Value = dCLCB;
                SQL.ParamByName("XLXSBJDMX_BJDHQCLCB").Value = dBJDHQCLCB;

                // From here on the unit price is built the same way as in the update path above,
                // starting from the new list price dJGBBJL.
                string sBTYZ = XLBJDUtils.GetTzqcpBjgsByCategory(sBJFLID);
                // As in the update path, a category formula name selects GetTZQCPBJ. Here it is
                // fed the new list price dJGBBJL.
                if (!sBTYZ.Equals(""))
                {
                    dCPBJ = XLBJDUtils.GetTZQCPBJ(dJGBBJL.ToString(), sorYZZ01, sorYZZ02, sorYZZ03, sorYZZ04, sorYZZ05, sorYZZ06, sorYZZ07, sorYZZ08, sorYZZ09,
                            sorYZZ10, sorYZZ11, sorYZZ12, sorYZZ13, sorYZZ14, sorYZZ15, sorYZZ16, sorYZZ17, sorYZZ18, sorYZZ19, sorYZZ20, dicChangedField, sBTYZ,sorTZZDXJ);
                }
                else
                {
                    dCPBJ = dJGBBJL;
                    // A zero list price skips the whole factor chain, as in the update path.
                    if (dCPBJ != 0)
                    {
                        double dTJYZ = 0;                        
                        for (int icol = sConColumnsCount; icol < QueryGrid.Columns.Count - sAddColumnsCount; icol++)
                        {
                            string sDataField = QueryGrid.Columns[icol].DataField;
                            string sHeaderText = QueryGrid.Columns[icol].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
                            if (PageParam.GetRTrimString("BJDYZ").Contains(sDataField.Substring(5) + "|" + sHeaderText + "(JJ)"))
                            {
                                if (dicReal_YZZ.ContainsKey(sDataField.Substring(5))) dTJYZ += dicReal_YZZ[sDataField.Substring(5)];
                            }
                        }
                        if (bJJFirst)
                        {
                            dCPBJ += dTJYZ;
                        }

                        // The same tag operations as in the update path, applied to the new list
                        // price.
                        for (int icol = sConColumnsCount; icol < QueryGrid.Columns.Count - sAddColumnsCount; icol++)
                        {
                            string sDataField = QueryGrid.Columns[icol].DataField;
                            string sHeaderText = QueryGrid.Columns[icol].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
                            if (PageParam.GetRTrimString("BJDYZ").Contains(sDataField.Substring(5) + "|" + sHeaderText + "(JD)"))
                            {
                                if (dicReal_YZZ.ContainsKey(sDataField.Substring(5))) dCPBJ *= (1 + dicReal_YZZ[sDataField.Substring(5)] / 100);
                            }
                            else if (PageParam.GetRTrimString("BJDYZ").Contains(sDataField.Substring(5) + "|" + sHeaderText + "(KD)"))
                            {
                                if (dicReal_YZZ.ContainsKey(sDataField.Substring(5))) dCPBJ /= (1 - dicReal_YZZ[sDataField.Substring(5)] / 100);
                            }
                            else if (PageParam.GetRTrimString("BJDYZ").Contains(sDataField.Substring(5) + "|" + sHeaderText + "(DD)"))
                            {
                                if (dicReal_YZZ.ContainsKey(sDataField.Substring(5))) dCPBJ /= (1 + dicReal_YZZ[sDataField.Substring(5)] / 100);
                            }
                            else if (PageParam.GetRTrimString("BJDYZ").Contains(sDataField.Substring(5) + "|" + sHeaderText + "(MD)"))
                            {
                                if (dicReal_YZZ.ContainsKey(sDataField.Substring(5))) dCPBJ *= (1 - dicReal_YZZ[sDataField.Substring(5)] / 100);
                            }
                            else if (PageParam.GetRTrimString("BJDYZ").Contains(sDataField.Substring(5) + "|" + sHeaderText + "(MP)"))
                            {
                                if (dicReal_YZZ.ContainsKey(sDataField.Substring(5))) dCPBJ *= (dicReal_YZZ[sDataField.Substring(5)] / 100);
                            }
                            else if (PageParam.GetRTrimString("BJDYZ").Contains(sDataField.Substring(5) + "|" + sHeaderText + "(MX)"))
                            {
                                if (dicReal_YZZ.ContainsKey(sDataField.Substring(5))) dCPBJ *= (dicReal_YZZ[sDataField.Substring(5)]);
                            }
                            else if (PageParam.GetRTrimString("BJDYZ").Contains(sDataField.Substring(5) + "|" + sHeaderText + "(DX)"))
                            {
                                if (dicReal_YZZ.ContainsKey(sDataField.Substring(5)))
                                {
                                    if (dicReal_YZZ[sDataField.Substring(5)] != 0)
                                    {
                                        dCPBJ /= dicReal_YZZ[sDataField.Substring(5)];
                                    }
                                    else
                                    {
                                        dCPBJ *= 0;
                                    }
                                }
                            }
                            else if (PageParam.GetRTrimString("BJDYZ").Contains(sDataField.Substring(5) + "|" + sHeaderText + "(SX)"))
                            {
                                if (dicReal_YZZ.ContainsKey(sDataField.Substring(5)))
                                {
                                    if (dicReal_YZZ[sDataField.Substring(5)] >= 0)
                                    {
                                        dCPBJ /= (1 - dicReal_YZZ[sDataField.Substring(5)] / 100);
                                    }
                                    else
                                    {
                                        dCPBJ *= (1 + dicReal_YZZ[sDataField.Substring(5)] / 100);
                                    }
                                }
                            }
                        }

                        if (!bJJFirst)
                        {
                            dCPBJ += dTJYZ;
                        }
                    }
                }

                string sBTYZList = PageParam.GetRTrimString("BTYZ");

                if (!sBTYZList.Equals(""))
                {
                    string[] sBTYZArray = sBTYZList.Split(',');
                    for (int I = 0; I < sBTYZArray.Length; I++)
                    {
                        sBTYZ = sBTYZArray[I];
                        // Each listed id must be a key of dicReal_YZZ, as in the update path.
                        double dBTYZ = dicReal_YZZ[sBTYZ];
                        if (dBTYZ == 0)
                        {
                            dCPBJ = Math.Abs(dCPBJ) * 0;
                            break;
                        }
                    }
                }

                dCPBJ = NumberUtils.RoundX(dCPBJ,
                    CMISproConvert.StrToInt(sCPBJMRXSWS) > tmpXSWS ? CMISproConvert.StrToInt(sCPBJMRXSWS) : tmpXSWS);
                // The rounded price before adjustment is bound as TZQCPBJ.
                SQL.ParamByName("XLXSBJDMX_TZQCPBJ").Value = dCPBJ;
                dicResultPairs.Add("XLXSBJDMX_TZQCPBJ", dCPBJ.ToString().Trim());

                AddChangedField(dicChangedField, "XLXSBJDMX_TZQCPBJ", dCPBJ.ToString().Trim());
                // The final price is rounded with only the category decimals, as in the update
                // path.
                dCPBJ = XLBJDUtils.RoundSZ(dCPBJ * (1 + dTZJG / 100), CMISproConvert.StrToInt(sCPBJMRXSWS));

                // For a new line, TZCPBJ stores the adjustment percent dTZJG and TZBJJE stores the
                // fixed adjustment dTZJE.
                SQL.ParamByName("XLXSBJDMX_TZCPBJ").Value = dTZJG;
                // CPBJ holds the adjusted price after RoundSZ.
                SQL.ParamByName("XLXSBJDMX_CPBJ").Value = dCPBJ;

                //计算报价金额和调整金额、折合单价
                double dBTTJE = NumberUtils.RoundX(dBJSL * dCPBJ, 2);
                // Example: quantity 10 at 12.34 gives 123.4, and with dTZJE -3.4 the amount
                // becomes 120.
                double dBJJE = dBTTJE + dTZJE;

                // TZQBJJE is the rounded amount before dTZJE. TZBJJE is the fixed adjustment
                // itself.
                SQL.ParamByName("XLXSBJDMX_TZQBJJE").Value = dBTTJE;
                SQL.ParamByName("XLXSBJDMX_TZBJJE").Value = dTZJE;
                SQL.ParamByName("XLXSBJDMX_BJJE").Value = dBJJE;

                //绝对价格差
                double dJLDJBJ = 0;
                // The list price is read back from the bound parameter so that these differences
                // use exactly the stored value. Modes work as in the update path.
                if (PageParam.GetRTrimString("JCLLX").Equals("1")) dJLDJBJ = dBJJE - NumberUtils.RoundX(CMISproConvert.StrToFloat(SQL.ParamByName("XLXSBJDMX_JGBBJ").Value.ToString(), 0) * dBJSL, 2);
                else if (PageParam.GetRTrimString("JCLLX").Equals("2")) dJLDJBJ = NumberUtils.RoundX(CMISproConvert.StrToFloat(SQL.ParamByName("XLXSBJDMX_JGBBJ").Value.ToString(), 0) * dBJSL, 2) - dBJJE;
                else if (PageParam.GetRTrimString("JCLLX").Equals("4")) dJLDJBJ = dBJJE - NumberUtils.RoundX(CMISproConvert.StrToFloat(SQL.ParamByName("XLXSBJDMX_JGBBJ").Value.ToString(), 0) * dBJSL, 2);

                double dDJCZ = 0;
                // The list price read back is the bound dJGBBJL, after any sign flip and zeroing.
                if (PageParam.GetRTrimString("JCLLX").Equals("1")) dDJCZ = dBJJE - CMISproConvert.StrToFloat(SQL.ParamByName("XLXSBJDMX_JGBBJ").Value.ToString(), 0) * dBJSL;
                else if (PageParam.GetRTrimString("JCLLX").Equals("2")) dDJCZ = CMISproConvert.StrToFloat(SQL.ParamByName("XLXSBJDMX_JGBBJ").Value.ToString(), 0) * dBJSL - dBJJE;
                else if (PageParam.GetRTrimString("JCLLX").Equals("4")) dDJCZ = dBJJE - CMISproConvert.StrToFloat(SQL.ParamByName("XLXSBJDMX_JGBBJ").Value.ToString(), 0) * dBJSL;

                // The list amount, taken from the bound list price. It is the divisor in modes 2
                // and 4.
                double dJGBBJJE = CMISproConvert.StrToFloat(SQL.ParamByName("XLXSBJDMX_JGBBJ").Value.ToString(), 0) * dBJSL;

                double dJLDZJBJ = 0;
                if (PageParam.GetRTrimString("JCLLX").Equals("1"))
                {
                    if (dBJJE != 0) dJLDZJBJ = NumberUtils.RoundX(dDJCZ * 100 / dBJJE, 2);
                }
                else if (PageParam.GetRTrimString("JCLLX").Equals("2")) { if (dJGBBJJE != 0) dJLDZJBJ = NumberUtils.RoundX(dDJCZ * 100 / dJGBBJJE, 2); }
                else if (PageParam.GetRTrimString("JCLLX").Equals("3")) { if (dBJJE != 0) dJLDZJBJ = NumberUtils.RoundX(dJGBBJJE * 100 / dBJJE, 2); }
                else if (PageParam.GetRTrimString("JCLLX").Equals("4")) { if (dJGBBJJE != 0) dJLDZJBJ = NumberUtils.RoundX(dDJCZ * 100 / dJGBBJJE, 2); }

                double dGLDJBJ = 0;
                double dGLDJBJH = 0;
                if (PageParam.GetRTrimString("LJJCLLX").Equals("1"))
                {
                    // Mode 1 uses the bound CLCB, which is already negative when a JGE zero price
                    // was found.
                    dGLDJBJH = dBJJE - CMISproConvert.StrToFloat(SQL.ParamByName("XLXSBJDMX_CLCB").Value.ToString(), 0) * dBJSL;

                    if (dBJJE != 0) dGLDJBJ = NumberUtils.RoundX(dGLDJBJH * 100 / dBJJE, 2);
                }
                else if (PageParam.GetRTrimString("LJJCLLX").Equals("2"))
                {
                    dGLDJBJH = dBJJE - CMISproConvert.StrToFloat(SQL.ParamByName("XLXSBJDMX_BJDHQCLCB").Value.ToString(), 0) * dBJSL;

                    if (dBJJE != 0) dGLDJBJ = NumberUtils.RoundX(dGLDJBJH * 100 / dBJJE, 2);
                }
                else if (PageParam.GetRTrimString("LJJCLLX").Equals("3"))
                {
                    // A zero cost amount leaves the mode 3 percent at 0.
                    double dBJDHQCLCBJE = CMISproConvert.StrToFloat(SQL.ParamByName("XLXSBJDMX_BJDHQCLCB").Value.ToString(), 0) * dBJSL;
                    dGLDJBJH = dBJJE - dBJDHQCLCBJE;

                    if (dBJDHQCLCBJE != 0) dGLDJBJ = NumberUtils.RoundX(dGLDJBJH * 100 / dBJDHQCLCBJE, 2);
                }
                else if (PageParam.GetRTrimString("LJJCLLX").Equals("4"))
                {
                    dGLDJBJH = CMISproConvert.StrToFloat(SQL.ParamByName("XLXSBJDMX_BJDHQCLCB").Value.ToString(), 0) * dBJSL;
                    if (dBJJE != 0) dGLDJBJ = NumberUtils.RoundX(dGLDJBJH * 100 / dBJJE, 2);
                }

                SQL.ParamByName("XLXSBJDMX_JGBBJJCE").Value = dJLDJBJ;
                SQL.ParamByName("XLXSBJDMX_JGBBJJCL").Value = dJLDZJBJ;
                SQL.ParamByName("XLXSBJDMX_CLCBJCL").Value = dGLDJBJ;

                // This margin against the list price uses the new list price dJGBBJL and the
                // dBJDHQCLCB value as they stand at this point. It is 0 when the list amount is 0.
                // Example: quantity 10, price 100, cost 80 gives 20.
                double dJGBBJLJJCL = 0;
                if (dBJSL * dJGBBJL != 0)
                {
                    dJGBBJLJJCL = NumberUtils.RoundX((dBJSL * dJGBBJL - dBJSL * dBJDHQCLCB) / (dBJSL * dJGBBJL) * 100, 2);
                }
                // Only the insert path computes and stores JGBBJLJJCL. The update statement does
                // not set it.
                SQL.ParamByName("XLXSBJDMX_JGBBJLJJCL").Value = dJGBBJLJJCL;

                // The weight is computed the same way as in the update path.
                double dCLZL = XLBJDUtils.GetCLZL(sXLXHID, sXLGGID, sXLBZID, sDYDJID);
                double dBJDJLDWHSBL_ZL = 1;
                if (!(XLBJDUtils.sJCJLDWList_Weg.IndexOf(sJLDW.ToUpper()) < 0))
                {
                    dBJDJLDWHSBL_ZL = XLBJDUtils.GetCLZL_BJDJLDW(sJLDW);
                    dCLZL = dBJSL * dBJDJLDWHSBL_ZL;
                }
                else
                {
                    dBJDJLDWHSBL_ZL = XLBJDUtils.GetJLDWHSBL_JG(sJGBTJYS, sJLDW);
                    dCLZL *= dBJSL;
                    dCLZL *= dBJDJLDWHSBL_ZL;
                }

                SQL.ParamByName("XLXSBJDMX_CLZL").Value = dCLZL;
                // The remark sBZ is stored only on insert.
                SQL.ParamByName("XLXSBJDMX_BZ").Value = sBZ;

                SQL.ParamByName("XLXSBJDMX_WHR").Value = CurSession.UserName;
                SQL.ParamByName("XLXSBJDMX_WHRID").Value = CurSession.UserId;
                // The maintenance time is converted with ConvertTime. The update statement binds
                // no time.
                SQL.ParamByName("XLXSBJDMX_WHSJ").Value = CMISproConvert.ConvertTime(DateTime.Now);
                // Inserts the line row with all the values bound above.
                dberp.ExecSQL(SQL);

                // Runs after the line row exists, using the quoted spec id.
                XLBJDUtils.SyncSpecHistoryOne(dberp, sXLGGID, CurSession);

                // For JGE price tables, the base-price factor rows are written after the line
                // exists, because the helpers update the line row itself. When there is no detail
                // data or the basis is not "1", default factor rows are written instead.
                if (XLBJDUtils.IsJGEJGB(PageParam.GetRTrimString("JGBID")))
                {
                    // Price-group lines and purchased lines always get default factor rows, even
                    // on a JGE table.
                    if (!sJGFBZ.Equals("Y") && !sWGCPBZ.Equals("Y"))
                    {
                        // Detailed factor rows need factor data rows and a category basis of "1".
                        if (dsJGBMXData.Tables[0].Rows.Count > 0 && sJGBTJYSS.Equals("1"))
                        {
                            dicJGBMXZB.Clear();
                            dicJGBTZYZ.Clear();
                            dicJGBMXZB.Add("XLXHID", sXLXHID);
                            dicJGBMXZB.Add("XLGGID", sXLGGID);
                            dicJGBMXZB.Add("XLBZID", sXLBZID);
                            dicJGBMXZB.Add("DYDJID", sDYDJID);
                            // XSWS, XH and BJDID are added for the after-insert helpers, which
                            // work on the new row.
                            dicJGBMXZB.Add("XSWS", tmpXSWS.ToString().Trim());
                            dicJGBMXZB.Add("XH", iNewXH.ToString().Trim());
                            dicJGBMXZB.Add("BJDID", PageParam.GetRTrimString("BJDID"));
                            dicJGBMXZB.Add("BJDJLDWHSBL", dJDHSDW_H.ToString().Trim());
                            // Mode "1" recomputes the factor values for the new line.
                            dicJGBTZYZ = XLBJDUtils.GetJGBTZYZ_JGE(PageParam.GetRTrimString("JGBID"), "1", dsJGBMXData, dicJGBMXZB);

                            // The factor rows are inserted first. The line's list price is then
                            // updated from them.
                            XLBJDUtils.InsertXLXSBJDJJYZ_JGE(dberp, SQL, dsJGBMXData, dicJGBMXZB, dicJGBTZYZ);
                            XLBJDUtils.UpdateXLXSBJDMX_JGBBJ_JGE(dberp, SQL, dsJGBMXData, dicJGBMXZB, dicJGBTZYZ);
                        }
                        else
                        {
                            // Writes default factor rows for the new line.
                            XLBJDUtils.InsertXLXSBJDJJYZ_JGEDef(dberp, SQL, PageParam.GetRTrimString("BJDID"), iNewXH.ToString().Trim());
                        }
                       
                        // A zero-price cost is applied last by negating every stored price and
                        // cost, so that the helper updates above cannot overwrite the sign. TZCPBJ
                        // is kept positive.
                        if (bJGEIsZero)
                        {
                            SQL.Clear();
                            SQL.Add(@"update XLXSBJDMX set 
                                                    XLXSBJDMX_JGBBJ=ABS(XLXSBJDMX_JGBBJ)*(-1),
                                                    XLXSBJDMX_TZQCPBJ=ABS(XLXSBJDMX_TZQCPBJ)*(-1),
                                                    XLXSBJDMX_TZCPBJ=ABS(XLXSBJDMX_TZCPBJ),
                                                    XLXSBJDMX_CPBJ=ABS(XLXSBJDMX_CPBJ)*(-1),
                                                    XLXSBJDMX_JGBJJ=ABS(XLXSBJDMX_JGBJJ)*(-1),
                                                    XLXSBJDMX_CLCB = ABS(XLXSBJDMX_CLCB)*(-1),
                                                    XLXSBJDMX_BJDHQCLCB = ABS(XLXSBJDMX_BJDHQCLCB)*(-1)
                                                    where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_XH=:pXH");
                            SQL.ParamByName("pBJDID").Value = PageParam.GetRTrimString("BJDID");
                            SQL.ParamByName("pXH").Value = iNewXH;
                            dberp.ExecSQL(SQL);
                        }
                    }
                    else
                    {
                        // Writes default factor rows for a price-group or purchased line.
                        XLBJDUtils.InsertXLXSBJDJJYZ_JGEDef(dberp, SQL, PageParam.GetRTrimString("BJDID"), iNewXH.ToString().Trim());                       
                    }
                }

                
                // The result pairs of a new line also carry the new line number, the list price
                // and the costs. The costs are the unrounded strings computed above, not the
                // rounded values stored on the row.
                bNeedUpdateXLXSBJD = true;
                dicResultPairs.Add("XLXSBJDMX_XH", iNewXH.ToString());
                dicResultPairs.Add("XLXSBJDMX_TZQBJJE", dBTTJE.ToString());
                dicResultPairs.Add("XLXSBJDMX_BJJE", dBJJE.ToString());
                dicResultPairs.Add("TZHDJ", (dBJSL == 0 ? 0 : dBJJE / dBJSL).ToString().Trim());
                // dJGBBJL and dCPBJ are the values computed in this method. The JGE helpers and
                // the sign update act on the stored row, not on these variables.
                dicResultPairs.Add("XLXSBJDMX_JGBBJ", dJGBBJL.ToString());
                dicResultPairs.Add("XLXSBJDMX_CPBJ", dCPBJ.ToString());
                dicResultPairs.Add("XLXSBJDMX_JGBJJ", sJGBJJ);
                dicResultPairs.Add("XLXSBJDMX_CLCB", sCLCB);
                dicResultPairs.Add("XLXSBJDMX_BJDHQCLCB", sBJDHQCLCB);
                dicResultPairs.Add("XLXSBJDMX_JGBBJJCL", dJLDZJBJ.ToString());
                dicResultPairs.Add("XLXSBJDMX_JGBBJJCE", dJLDJBJ.ToString());
                dicResultPairs.Add("XLXSBJDMX_CLCBJCL", dGLDJBJ.ToString());
                dicResultPairs.Add("XLXSBJDMX_JGBBJLJJCL", dJGBBJLJJCL.ToString());
                dicResultPairs.Add("XLXSBJDMX_CLZL", dCLZL.ToString());


                // dicChangedField receives the same keys through AddChangedField.
                AddChangedField(dicChangedField, "XLXSBJDMX_XH", iNewXH.ToString());
                AddChangedField(dicChangedField, "XLXSBJDMX_TZQBJJE", dBTTJE.ToString());
                AddChangedField(dicChangedField, "XLXSBJDMX_BJJE", dBJJE.ToString());
                AddChangedField(dicChangedField, "TZHDJ", (dBJSL == 0 ? 0 : dBJJE / dBJSL).ToString().Trim());
                AddChangedField(dicChangedField, "XLXSBJDMX_JGBBJ", dJGBBJL.ToString());
                AddChangedField(dicChangedField, "XLXSBJDMX_CPBJ", dCPBJ.ToString());
                AddChangedField(dicChangedField, "XLXSBJDMX_JGBJJ", sJGBJJ);
                AddChangedField(dicChangedField, "XLXSBJDMX_CLCB", sCLCB);
                AddChangedField(dicChangedField, "XLXSBJDMX_BJDHQCLCB", sBJDHQCLCB);
                AddChangedField(dicChangedField, "XLXSBJDMX_JGBBJJCL", dJLDZJBJ.ToString());
                AddChangedField(dicChangedField, "XLXSBJDMX_JGBBJJCE", dJLDJBJ.ToString());
                AddChangedField(dicChangedField, "XLXSBJDMX_CLCBJCL", dGLDJBJ.ToString());
                AddChangedField(dicChangedField, "XLXSBJDMX_JGBBJLJJCL", dJGBBJLJJCL.ToString());
                AddChangedField(dicChangedField, "XLXSBJDMX_CLZL", dCLZL.ToString());
            }
        }
    }
}
