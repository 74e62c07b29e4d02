/*
 * Builds the data for sales quotations: a default model for a new quote, display-ready list models
 * for a page of existing quote rows, and a required-field check for a quote's extension fields.
 * OnNewRecorder and SetmoList follow the same steps. They read module and option flags, look up
 * the quote category through XLBJDUtils.GetBJFLXX, and set column-visibility flags to defaults.
 * They then switch a flag to "N" for each column named in the hidden-column list for the user's
 * role flags. Both store the attachment settings in the shared attachmentSettings field, and the
 * overridden SetMO reads that field, so it must be loaded before SetMO runs. Amounts are rounded
 * and given fixed decimals by strPadRight, with zero shown as an empty string.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Interface;
using BraraRia.N_MODEL.ModelBase;
using static BraraRia.CableSalesQuote.Mac;
using BraraRia.N_PUBLIC2;

namespace BraraRia.CableSalesQuote
{
    public partial class BidReportService : BOBase
    {
        /// <summary>
        /// Returns a new quote model filled with defaults from options, module checks, the session
        /// and the first quote category; nothing is saved here.
        /// </summary>
        public XSYBJSPModel OnNewRecorder()
        {
            XSYBJSPModel modelNew = new XSYBJSPModel();

            string sKHLY = "";
            string sXMLY = "";
            string sQYXZQY = "";
            string sXZQYBH = "";
            string sQuoteOption = "";
            string sQYBJDJC = "";
            string sFJSCLX = "";

            // KZZXU003 and HJU006 hold comma lists that later restrict the salesman's unit and
            // department; an empty option means no restriction.
            string sBJXZ_KG = GetOption("BJU012");
            string sKZZXU003 = GetOption("KZZXU003");
            string sHJU006 = GetOption("HJU006");

            // Both module checks become "Y"/"N" strings, because the model stores flags as text.
            if (TableCache.DSActiveModule.IsActiveModule(100956005)) sQYXZQY = "Y"; else sQYXZQY = "N";
            if (CheckModule("100860008")) sQYBJDJC = "Y"; else sQYBJDJC = "N";

            // LoadQuoteConfig fills the ref strings, which are then copied onto the model.
            LoadQuoteConfig(ref sKHLY, ref sXMLY, ref sXZQYBH, ref sQuoteOption, ref sFJSCLX);

            modelNew.CustomerSource = sKHLY;
            modelNew.XMLY = sXMLY;
            modelNew.EnterpriseRegion = sQYXZQY;
            modelNew.RegionCode = sXZQYBH;
            modelNew.BidShortName = sQYBJDJC;
            modelNew.AttachmentUploadType = sFJSCLX;
            modelNew.DefaultQuoteTemplate = GetMRDYYS();

            modelNew.ListAttachmentInfo = "";
            modelNew.EnterpriseContract = "N";
            // The quote date is today's short date string, and the rate lookup and GetJGBID below
            // both receive it, so new quotes price against today.
            modelNew.XLXSBJD_BJRQ = DateTime.Now.ToShortDateString().Trim();
            modelNew.BuildingQuoteCount = "Y";

            // The first category in the list becomes the default. On an empty list, the category
            // fields, visibility flags and route values are left unset, and GetJGBID still runs
            // with the model's unset category ID.
            List<CodeInfo> biaoJiaoFenLei = GetBJFLList();
            if (biaoJiaoFenLei.Count > 0)
            {
                modelNew.XLXSBJD_BJFLID = biaoJiaoFenLei[0].CodeID;
                modelNew.BJFL = biaoJiaoFenLei[0].CodeMC;

                string sTLJTYPE = "";
                ComponentCategoryInfo objHSBJFL = XLBJDUtils.GetBJFLXX(modelNew.XLXSBJD_BJFLID);
                string sISCPSHOW = "N";
                string sISZLSHOW = "N";
                string sISGLSHOW = "N";
                // SetRYJS sets three role flags for the current user, and these decide which
                // columns GetHidJSLMList reports as hidden.
                SetRYJS(tSession.UserId, ref sISCPSHOW, ref sISZLSHOW, ref sISGLSHOW);
                string sHidJSLMList = XLBJDUtils.GetHidJSLMList(modelNew.XLXSBJD_BJFLID, sISCPSHOW.Equals("Y"), sISZLSHOW.Equals("Y"), sISGLSHOW.Equals("Y"));

                string sXSBJ_BJBM = objHSBJFL.XLXSBJFL_BJBM;
                // Defaults: total amount, price list and PDF export start visible. Minimum price
                // and its note start visible only when XSZDXJ() is true, and the bid note only
                // when XSJCL() is true. The hidden list below can only turn flags off.
                string sBJJE = "Y";
                string sZDXJ = "N";
                string sZDXJJCL = "N";
                if (objHSBJFL.XSZDXJ())
                {
                    sZDXJ = "Y";
                    sZDXJJCL = "Y";
                }
                string sXSBJ_JGBBJBM = objHSBJFL.XLXSBJFL_JGBBJBM;
                string sXSBJ_JGBBJ = "Y";
                string sXSBJ_BJJCL = "N";
                if (objHSBJFL.XSJCL()) sXSBJ_BJJCL = "Y";
                string sXSBJ_DCPDF = "Y";
                if (!sHidJSLMList.Trim().Equals(""))
                {
                    // Each entry is trimmed before matching. For example, "XLXSBJDMX_BJJE,
                    // btnAPPDCPDF" sets the total-amount and PDF flags to "N"; names that match no
                    // case are ignored.
                    string[] arrHidJSLMList = sHidJSLMList.Split(',');
                    for (int i = 0; i < arrHidJSLMList.Length; i++)
                    {
                        string sJSLM = arrHidJSLMList[i].Trim();
                        switch (sJSLM)
                        {
                            case "XLXSBJDMX_BJJE":
                                sBJJE = "N";
                                break;
                            case "XLXSBJDMX_ZDXJ":
                                if (sZDXJ.Equals("Y")) sZDXJ = "N";
                                break;
                            case "XLXSBJDMX_ZDXJJCL":
                                if (sZDXJJCL.Equals("Y")) sZDXJJCL = "N";
                                break;
                            case "XLXSBJDMX_JGBBJ":
                                if (sXSBJ_JGBBJ.Equals("Y")) sXSBJ_JGBBJ = "N";
                                break;
                            case "XLXSBJDMX_JGBBJJCL":
                                if (sXSBJ_BJJCL.Equals("Y")) sXSBJ_BJJCL = "N";
                                break;
                            case "btnAPPDCPDF":
                                if (sXSBJ_DCPDF.Equals("Y")) sXSBJ_DCPDF = "N";
                                break;
                        }
                    }
                }
                // The visibility flags go to the model as "Y"/"N" strings, together with the
                // category's bid code and price-list code.
                modelNew.BidCode = sXSBJ_BJBM;
                modelNew.SalesTotalAmount = sBJJE;
                modelNew.SalesMinPrice = sZDXJ;
                modelNew.SalesMinPriceNote = sZDXJJCL;
                modelNew.PriceListCode = sXSBJ_JGBBJBM;
                modelNew.SalesPriceFlag = sXSBJ_JGBBJ;
                modelNew.SalesBidNote = sXSBJ_BJJCL;
                modelNew.SalesProductFile = sXSBJ_DCPDF;

                // The route type depends on which of the two category IDs are non-empty: both
                // gives "TLJ", only TBJCLID gives "TJ", only LBJCLID gives "LJ". Neither leaves it
                // empty, and no route or rate lookup happens.
                if (!objHSBJFL.XLXSBJFL_TBJCLID.Equals("") && !objHSBJFL.XLXSBJFL_LBJCLID.Equals("")) sTLJTYPE = "TLJ";
                else if (!objHSBJFL.XLXSBJFL_TBJCLID.Equals("") && objHSBJFL.XLXSBJFL_LBJCLID.Equals("")) sTLJTYPE = "TJ";
                else if (objHSBJFL.XLXSBJFL_TBJCLID.Equals("") && !objHSBJFL.XLXSBJFL_LBJCLID.Equals("")) sTLJTYPE = "LJ";
                if (!sTLJTYPE.Equals(""))
                {
                    modelNew.SalesRoute = sTLJTYPE;
                    // The result is read at keys "TJ" and "LJ", and a Dictionary indexer throws
                    // KeyNotFoundException if either key is absent.
                    Dictionary<String, String> result = XLBJDInfo.GetTLJByRQ(modelNew.XLXSBJD_BJRQ, modelNew.XLXSBJD_BJFLID, true);

                    string sTJ = result["TJ"];
                    string sLJ = result["LJ"];

                    // A zero or unparsable value (StrToFloat falls back to 0) shows as empty. Any
                    // other value is rounded to BJCLPriceDecimal places and padded; for example,
                    // 3.5 with 2 decimals becomes "3.50".
                    modelNew.Statistics = (CMISproConvert.StrToFloat(sTJ, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sTJ, 0), XLBJDUtils.BJCLPriceDecimal)), XLBJDUtils.BJCLPriceDecimal));
                    modelNew.Accumulated = (CMISproConvert.StrToFloat(sLJ, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sLJ, 0), XLBJDUtils.BJCLPriceDecimal)), XLBJDUtils.BJCLPriceDecimal));
                }
            }

            modelNew.XLXSBJD_JGBID = GetJGBID(modelNew.XLXSBJD_BJFLID, modelNew.XLXSBJD_BJRQ);

            // The salesman info is a comma-separated string. Field 3 carries the department as
            // "id|name", and fields 4 and 5 carry the unit ID and unit name.
            string sKHMCInfo = GetSalesmanInfo();
            if (sKHMCInfo.Split(',').Length > 4)
            {
                modelNew.XLXSBJD_TXY = sKHMCInfo.Split(',')[0];
                modelNew.XSYZJM = sKHMCInfo.Split(',')[1];
                modelNew.XSYLXFS = sKHMCInfo.Split(',')[2];
                modelNew.XSYGSBM = sKHMCInfo.Split(',')[3];
                modelNew.XLXSBJD_SYDWID = sKHMCInfo.Split(',')[4];
                modelNew.XSDWMC = sKHMCInfo.Split(',')[5];
                if (!sKZZXU003.Equals(""))
                {
                    // Wrapping both sides in commas makes "12" match only a whole entry, not
                    // "120". A unit missing from the option list clears both the unit ID and the
                    // unit name.
                    if (!("," + sKZZXU003 + ",").Contains("," + modelNew.XLXSBJD_SYDWID + ","))
                    {
                        modelNew.XLXSBJD_SYDWID = "";
                        modelNew.XSDWMC = "";
                    }
                }
                // The department ID is the part of field 3 before '|', and the name is read only
                // when a '|' part exists.
                modelNew.XLXSBJD_XSBMID = sKHMCInfo.Split(',')[3].Split('|')[0];
                if (sKHMCInfo.Split(',')[3].Split('|').Length > 1)
                    modelNew.BJGSBMMC = sKHMCInfo.Split(',')[3].Split('|')[1];
                // The department is checked against the HJU006 list the same way the unit was
                // checked against KZZXU003.
                if (!sHJU006.Equals(""))
                {
                    if (!("," + sHJU006 + ",").Contains("," + modelNew.XLXSBJD_XSBMID + ","))
                    {
                        modelNew.XLXSBJD_XSBMID = "";
                        modelNew.BJGSBMMC = "";
                    }
                }

            }

            // Storing into the shared field keeps the settings available to the later SetMO calls,
            // which read attachmentSettings.
            attachmentSettings = LoadAttachmentSettings();
            string sExistFJXX = "N";
            if (attachmentSettings.Tables[0].Rows.Count > 0)
            {
                // This fixed code is compared with each setting's XSBZ list here, while SetMO
                // compares the row's WPID instead.
                string sSessionRYCJBMID = "0010";

                for (int i = 0; i < attachmentSettings.Tables[0].Rows.Count; i++)
                {
                    // A setting applies when its XSBZ list is empty or contains the code, and its
                    // category list is empty or contains the default category. ExistFJXX becomes
                    // "Y" as soon as one setting applies.
                    bool bFJXXBT = true;
                    string sXSBZ = attachmentSettings.Tables[0].Rows[i]["XSBZ"].ToString().Trim();
                    string sCheckXSBZ = "," + sXSBZ + ",";
                    if (!sXSBZ.Equals("") && !sCheckXSBZ.Contains("," + sSessionRYCJBMID + ","))
                        bFJXXBT = false;
                    string sSYBJFLID = attachmentSettings.Tables[0].Rows[i]["XLXSBJKZXXSZ_SYBJFLID"].ToString().Trim();
                    string sCheckSYBJFLID = "," + sSYBJFLID + ",";
                    if (!sSYBJFLID.Equals("") && !sCheckSYBJFLID.Contains("," + modelNew.XLXSBJD_BJFLID + ","))
                        bFJXXBT = false;

                    if (sExistFJXX.Equals("N") && bFJXXBT)
                        sExistFJXX = "Y";
                }
            }
            modelNew.ExistFJXX = sExistFJXX;

            TLogicContext objLC = TLogicContext.Current;
            // The module ID from the current logic context is set on the workflow object before
            // GetWFID, so the workflow ID is resolved for that module.
            _curWorkFlow.UMID = objLC.RefUmId;
            modelNew.WFID = _curWorkFlow.GetWFID("XLXSBJ_BJD");
            // File count and document group start at zero, and the maintainer fields take the
            // session user and the current time.
            modelNew.FJS = 0;
            modelNew.DOCGRPID = 0;
            modelNew.WHR = tSession.UserName;
            modelNew.WHRID = tSession.UserId;
            modelNew.WHSJ = CMISproConvert.ConvertTime(DateTime.Now);

            return modelNew;
        }

        /// <summary>
        /// Turns rows iStart up to iStart+iNum of table 0 into models appended to moList, first
        /// writing derived display columns into each row. The end is clamped to iRowCount; for
        /// example, iStart 20, iNum 10 and iRowCount 25 process rows 20 to 24.
        /// </summary>
        private void SetmoList(System.Data.DataSet ds, int iStart, int iNum, int iRowCount, ref System.Collections.Generic.List<XSYBJSPModel> moList)
        {
            MacLog.TraceFormat(string.Format("SetmoList-begin"));
            // The settings must be loaded before the loop, because SetMO, called once per row,
            // reads attachmentSettings.
            attachmentSettings = LoadAttachmentSettings();
            MacLog.TraceFormat(string.Format("dsFJXXSZ-after"));
            int iEnd = iStart + iNum;
            if (iEnd > iRowCount) iEnd = iRowCount;


            string sKHLY = "";
            string sXMLY = "";
            string sQYXZQY = "";
            string sXZQYBH = "";
            string sQuoteOption = "";
            string sQYBJDJC = "";
            string sFJSCLX = "";
            string sXSHTBZ = "";

            // Module flags, config values and role flags are computed once per page and then
            // written into every row.
            if (TableCache.DSActiveModule.IsActiveModule(100956005)) sQYXZQY = "Y"; else sQYXZQY = "N";
            MacLog.TraceFormat(string.Format("IsActiveModule(100956005)-after"));
            if (CheckModule("100860008")) sQYBJDJC = "Y"; else sQYBJDJC = "N";
            MacLog.TraceFormat(string.Format("CheckModule(100860008)-after"));
            LoadQuoteConfig(ref sKHLY, ref sXMLY, ref sXZQYBH, ref sQuoteOption, ref sFJSCLX);

            string sISCPSHOW = "N";
            string sISZLSHOW = "N";
            string sISGLSHOW = "N";
            SetRYJS(tSession.UserId, ref sISCPSHOW, ref sISZLSHOW, ref sISGLSHOW);

            MacLog.TraceFormat(string.Format("SetKHXMLY-after"));
            DataRow dRow;
            for (int iLoop = iStart; iLoop < iEnd; iLoop++)
            {
                // Only rows flagged YLDZ = "Y" get their YLZDLC column set to the workflow step
                // text, and each such row costs one query in getYLDZWPNAME.
                if (ds.Tables[0].Rows[iLoop]["YLDZ"].ToString().Trim().Equals("Y"))
                {
                    String yldzwp = getYLDZWPNAME(ds.Tables[0].Rows[iLoop]["XLXSBJD_BJDID"].ToString().Trim());
                    ds.Tables[0].Rows[iLoop]["YLZDLC"] = yldzwp;
                    MacLog.TraceFormat(string.Format("sYLDZWPNAME-after{0}", iLoop.ToString().Trim()));
                }


                dRow = ds.Tables[0].Rows[iLoop];
                dRow["KHLY"] = sKHLY;
                dRow["XMLY"] = sXMLY;
                dRow["QYXZQY"] = sQYXZQY;
                dRow["XZQYBH"] = sXZQYBH;
                dRow["QYBJDJC"] = sQYBJDJC;
                dRow["FJSCLX"] = sFJSCLX;
                dRow["MRDYYS"] = GetMRDYYS();
                MacLog.TraceFormat(string.Format("XSYBJSPModel-before"));
                XSYBJSPModel MO = new XSYBJSPModel();

                MacLog.TraceFormat(string.Format("XSYBJSPModel-after"));
                string sXZJE = "";
                string sXZCPJJJE = "";
                string sJGJSMR = ds.Tables[0].Rows[iLoop]["XLXSBJD_ZJE"].ToString().Trim();
                string sZDXJJCLRate = ds.Tables[0].Rows[iLoop]["ZDXJJCL"].ToString().Trim();
                string sLRL = ds.Tables[0].Rows[iLoop]["XLXSBJD_LRL"].ToString().Trim();
                // The quote ID keys the per-row lookups below: contract check, amount totals and,
                // for flagged rows, the workflow step.
                string sBJDID = ds.Tables[0].Rows[iLoop]["XLXSBJD_BJDID"].ToString().Trim();


                // The contract flag is recomputed for every row, so the previous row's value never
                // carries over.
                if (CheckXSHT(sBJDID)) sXSHTBZ = "Y";
                else sXSHTBZ = "N";

                MacLog.TraceFormat(string.Format("CheckXSHT-after"));
                dRow["QYXSHT"] = sXSHTBZ;
                // SumQuoteAmounts fills the minimum-price total and the product amount for this
                // quote, and both are formatted below.
                SumQuoteAmounts(sBJDID, ref sXZJE, ref sXZCPJJJE);

                MacLog.TraceFormat(string.Format("CXZJE-after"));
                // Each amount is rounded to 2 decimals, and the two rate columns also get a "%"
                // suffix; for example, 12.5 becomes "12.50%". A zero value becomes an empty string
                // without "%".
                dRow["XLXSBJD_BJZJE"] = (CMISproConvert.StrToFloat(sJGJSMR, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sJGJSMR, 0), 2)), 2));
                dRow["XLXSBJD_ZDXJJCL"] = (CMISproConvert.StrToFloat(sZDXJJCLRate, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sZDXJJCLRate, 0), 2)), 2) + "%");
                dRow["XLXSBJD_BJJCL"] = (CMISproConvert.StrToFloat(sLRL, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sLRL, 0), 2)), 2) + "%");
                dRow["XLXSBJD_ZDXJZJE"] = (CMISproConvert.StrToFloat(sXZJE, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sXZJE, 0), 2)), 2));
                dRow["XLXSBJD_CPJJJE"] = (CMISproConvert.StrToFloat(sXZCPJJJE, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sXZCPJJJE, 0), 2)), 2));

                // Each row uses its own category ID, unlike OnNewRecorder, which uses the first
                // category in the list, so flags can differ between rows.
                string biaoJiaoFenLeiId = dRow["XLXSBJD_BJFLID"].ToString().Trim();
                string sTLJTYPE = "";
                ComponentCategoryInfo objHSBJFL = XLBJDUtils.GetBJFLXX(biaoJiaoFenLeiId);
                string sHidJSLMList = XLBJDUtils.GetHidJSLMList(biaoJiaoFenLeiId, sISCPSHOW.Equals("Y"), sISZLSHOW.Equals("Y"), sISGLSHOW.Equals("Y"));
                string sXSBJ_BJBM = objHSBJFL.XLXSBJFL_BJBM;
                string sBJJE = "Y";
                string sZDXJ = "N";
                string sZDXJJCL = "N";
                if (objHSBJFL.XSZDXJ())
                {
                    sZDXJ = "Y";
                    sZDXJJCL = "Y";
                }
                string sXSBJ_JGBBJBM = objHSBJFL.XLXSBJFL_JGBBJBM;
                string sXSBJ_JGBBJ = "Y";
                string sXSBJ_BJJCL = "N";
                if (objHSBJFL.XSJCL()) sXSBJ_BJJCL = "Y";
                string sXSBJ_DCPDF = "Y";
                if (!sHidJSLMList.Trim().Equals(""))
                {
                    string[] arrHidJSLMList = sHidJSLMList.Split(',');
                    for (int i = 0; i < arrHidJSLMList.Length; i++)
                    {
                        string sJSLM = arrHidJSLMList[i].Trim();
                        switch (sJSLM)
                        {
                            case "XLXSBJDMX_BJJE":
                                sBJJE = "N";
                                break;
                            case "XLXSBJDMX_ZDXJ":
                                if (sZDXJ.Equals("Y")) sZDXJ = "N";
                                break;
                            case "XLXSBJDMX_ZDXJJCL":
                                if (sZDXJJCL.Equals("Y")) sZDXJJCL = "N";
                                break;
                            case "XLXSBJDMX_JGBBJ":
                                if (sXSBJ_JGBBJ.Equals("Y")) sXSBJ_JGBBJ = "N";
                                break;
                            case "XLXSBJDMX_JGBBJJCL":
                                if (sXSBJ_BJJCL.Equals("Y")) sXSBJ_BJJCL = "N";
                                break;
                            case "btnAPPDCPDF":
                                if (sXSBJ_DCPDF.Equals("Y")) sXSBJ_DCPDF = "N";
                                break;
                        }
                    }
                }
                dRow["BJBM"] = sXSBJ_BJBM;
                dRow["XSZJE"] = sBJJE;
                dRow["XSZDXJ"] = sZDXJ;
                dRow["XSZDXJJCL"] = sZDXJJCL;
                dRow["JGBBJBM"] = sXSBJ_JGBBJBM;
                dRow["XSJGBBJ"] = sXSBJ_JGBBJ;
                dRow["XSBJJCL"] = sXSBJ_BJJCL;
                dRow["XSDCPDF"] = sXSBJ_DCPDF;

                MacLog.TraceFormat(string.Format("GetBJFLXX-after"));
                if (!objHSBJFL.XLXSBJFL_TBJCLID.Equals("") && !objHSBJFL.XLXSBJFL_LBJCLID.Equals("")) sTLJTYPE = "TLJ";
                else if (!objHSBJFL.XLXSBJFL_TBJCLID.Equals("") && objHSBJFL.XLXSBJFL_LBJCLID.Equals("")) sTLJTYPE = "TJ";
                else if (objHSBJFL.XLXSBJFL_TBJCLID.Equals("") && !objHSBJFL.XLXSBJFL_LBJCLID.Equals("")) sTLJTYPE = "LJ";
                if (!sTLJTYPE.Equals(""))
                {
                    dRow["XSTLJ"] = sTLJTYPE;
                    string sTJ = ds.Tables[0].Rows[iLoop]["XLXSBJD_TJ"].ToString().Trim();
                    string sLJ = ds.Tables[0].Rows[iLoop]["XLXSBJD_LJ"].ToString().Trim();
                    // Stored TJ/LJ values are kept if either is nonzero. Only when both are zero
                    // are they looked up by the row's quote date. Here the third argument comes
                    // from XLXSBJD_JZBJHS == "Y", while OnNewRecorder passes true.
                    if (CMISproConvert.StrToFloat(sTJ, 0) == 0 && CMISproConvert.StrToFloat(sLJ, 0) == 0)
                    {
                        string sBJRQ = ds.Tables[0].Rows[iLoop]["XLXSBJD_BJRQ"].ToString().Trim();
                        string sZJBJHS = ds.Tables[0].Rows[iLoop]["XLXSBJD_JZBJHS"].ToString().Trim();
                        Dictionary<String, String> result = XLBJDInfo.GetTLJByRQ(sBJRQ, biaoJiaoFenLeiId, sZJBJHS.Equals("Y"));
                        MacLog.TraceFormat(string.Format("GetTLJByRQ-after"));

                        sTJ = result["TJ"];
                        sLJ = result["LJ"];
                    }

                    dRow["TJ"] = (CMISproConvert.StrToFloat(sTJ, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sTJ, 0), XLBJDUtils.BJCLPriceDecimal)), XLBJDUtils.BJCLPriceDecimal));
                    dRow["LJ"] = (CMISproConvert.StrToFloat(sLJ, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sLJ, 0), XLBJDUtils.BJCLPriceDecimal)), XLBJDUtils.BJCLPriceDecimal));
                }
                MacLog.TraceFormat(string.Format("SetMO-before"));

                // SetMO runs after all the column writes above, so the row it receives already
                // carries the derived columns.
                SetMO(ds.Tables[0].Rows[iLoop], MO);
                MacLog.TraceFormat(string.Format("SetMO-after"));
                moList.Add(MO);
                MacLog.TraceFormat(string.Format("moList.Add(MO);-after"));
            }
        }

        /// <summary>
        /// Runs after the base handling of the row. It blanks the extension slots of attachment
        /// settings that do not apply to this row, then sets ExistFJXX, TonnageRate and LoadRate
        /// through reflection. It needs attachmentSettings loaded first.
        /// </summary>
        protected override void SetMO(DataRow dr, ModelBase MO)
        {
            base.SetMO(dr, MO);

            string sBJDID = dr["XLXSBJD_BJDID"].ToString().Trim();
            string sWPID = dr["WPID"].ToString().Trim();
            string sBJFLID = dr["XLXSBJD_BJFLID"].ToString().Trim();
            string sExistFJXX = "N";
            if (attachmentSettings.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < attachmentSettings.Tables[0].Rows.Count; i++)
                {
                    bool bFJXXBT = true;
                    string sXSBZ = attachmentSettings.Tables[0].Rows[i]["XSBZ"].ToString().Trim();
                    string sCheckXSBZ = "," + sXSBZ + ",";
                    // Here a setting's XSBZ list is matched against the row's WPID, using the same
                    // comma-wrapped whole-entry test.
                    if (!sXSBZ.Equals("") && !sCheckXSBZ.Contains("," + sWPID + ","))
                        bFJXXBT = false;
                    string sSYBJFLID = attachmentSettings.Tables[0].Rows[i]["XLXSBJKZXXSZ_SYBJFLID"].ToString().Trim();
                    string sCheckSYBJFLID = "," + sSYBJFLID + ",";
                    if (!sSYBJFLID.Equals("") && !sCheckSYBJFLID.Contains("," + sBJFLID + ","))
                        bFJXXBT = false;

                    // SJLX chooses the slot family and count. "A" sets numeric slots KZSZ01-05 to
                    // 0d. "B" sets KZZF01-10, "C" sets KZRQ01-05 and "D" sets KZWB01-05, each to
                    // "". Settings with any other SJLX clear nothing.
                    if (attachmentSettings.Tables[0].Rows[i]["SJLX"].ToString().Trim().Equals("A"))
                    {
                        for (int j = 1; j <= 5; j++)
                        {
                            // The match is a substring test on DYZD, so "KZSZ01,KZSZ03" selects
                            // slots 1 and 3; j is zero-padded to two digits to build "KZSZ03".
                            if (attachmentSettings.Tables[0].Rows[i]["DYZD"].ToString().Trim()
                                .IndexOf("KZSZ" + j.ToString().PadLeft(2, '0').Trim()) < 0) continue;

                            // The slots are set by reflection from the built name: the model's
                            // field "_" + name behind its ExtendNumber01 ... properties.
                            if (!bFJXXBT) MO.GetType().GetField("_KZSZ" + j.ToString().PadLeft(2, '0').Trim(), BindingFlags.NonPublic | BindingFlags.Instance).SetValue(MO, 0d);
                        }
                    }
                    else if (attachmentSettings.Tables[0].Rows[i]["SJLX"].ToString().Trim().Equals("B"))
                    {
                        for (int j = 1; j <= 10; j++)
                        {
                            if (attachmentSettings.Tables[0].Rows[i]["DYZD"].ToString().Trim()
                                .IndexOf("KZZF" + j.ToString().PadLeft(2, '0').Trim()) < 0) continue;

                            // Each built name must be a private instance field on the model's
                            // runtime type, because GetField returns null when no such field
                            // exists.
                            if (!bFJXXBT) MO.GetType().GetField("_KZZF" + j.ToString().PadLeft(2, '0').Trim(), BindingFlags.NonPublic | BindingFlags.Instance).SetValue(MO, "");
                        }
                    }
                    else if (attachmentSettings.Tables[0].Rows[i]["SJLX"].ToString().Trim().Equals("C"))
                    {
                        for (int j = 1; j <= 5; j++)
                        {
                            if (attachmentSettings.Tables[0].Rows[i]["DYZD"].ToString().Trim()
                                .IndexOf("KZRQ" + j.ToString().PadLeft(2, '0').Trim()) < 0) continue;

                            if (!bFJXXBT) MO.GetType().GetField("_KZRQ" + j.ToString().PadLeft(2, '0').Trim(), BindingFlags.NonPublic | BindingFlags.Instance).SetValue(MO, "");
                        }
                    }
                    else if (attachmentSettings.Tables[0].Rows[i]["SJLX"].ToString().Trim().Equals("D"))
                    {
                        for (int j = 1; j <= 5; j++)
                        {
                            if (attachmentSettings.Tables[0].Rows[i]["DYZD"].ToString().Trim()
                                .IndexOf("KZWB" + j.ToString().PadLeft(2, '0').Trim()) < 0) continue;

                            if (!bFJXXBT) MO.GetType().GetField("_KZWB" + j.ToString().PadLeft(2, '0').Trim(), BindingFlags.NonPublic | BindingFlags.Instance).SetValue(MO, "");
                        }
                    }

                    if (sExistFJXX.Equals("N") && bFJXXBT)
                        sExistFJXX = "Y";
                }
            }
            // ExistFJXX is "Y" when at least one setting applies to this row, the same rule
            // OnNewRecorder uses for a new quote.
            MO.GetType().GetProperty("ExistFJXX").SetValue(MO, sExistFJXX, null);

            string sPTLZL = "0";
            string sPLLZL = "0";
            // Both weight values start as "0", CXTLLWeight overwrites them through ref, and they
            // are stored as TonnageRate and LoadRate.
            CXTLLWeight(sBJDID, ref sPTLZL, ref sPLLZL);

            MO.GetType().GetProperty("TonnageRate").SetValue(MO, sPTLZL, null);
            MO.GetType().GetProperty("LoadRate").SetValue(MO, sPLLZL, null);


        }

        /// <summary>
        /// Returns an empty string when every applicable required extension field of the quote is
        /// filled. Otherwise it returns the first failing field's label joined to a message that
        /// the value must not be 0 (numeric type "A") or must not be empty.
        /// </summary>
        public static string ValidateAttachmentRequiredFields(string sBJDID)
        {
            string sResult = "";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder querySQL = new SqlBuilder(db);
            string sWPID = "";
            string sBJFLID = "";

            querySQL.Clear();
            // If the quote is not found, WPID and category stay empty, so settings with a
            // non-empty XSBZ or category list are skipped below.
            querySQL.Add(" select XLXSBJD_WPID,XLXSBJD_BJFLID from XLXSBJD where XLXSBJD_BJDID = :pBJDID ");
            querySQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = db.OpenDataSet(querySQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                sWPID = ds.Tables[0].Rows[0]["XLXSBJD_WPID"].ToString().Trim();
                sBJFLID = ds.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
            }
            querySQL.Clear();
            // Only settings whose BT flag is 'Y' are loaded, ordered by BJSX, and that order sets
            // both the column order of the next query and the order of the checks.
            querySQL.Add(" select XLXSBJKZXXSZ_DYZD,XLXSBJKZXXSZ_MC,XLXSBJKZXXSZ_SJLX,XLXSBJKZXXSZ_XSBZ as XSBZ,XLXSBJKZXXSZ_WHBZ as WHBZ,XLXSBJKZXXSZ_SYBJFLID from XLXSBJKZXXSZ where isnull(XLXSBJKZXXSZ_BT,'N') = 'Y' order by XLXSBJKZXXSZ_BJSX ");
            ds = db.OpenDataSet(querySQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                querySQL.Clear();
                // Column 0 is the quote ID and each setting adds the column named by its DYZD, so
                // setting i is read from column i+1.
                querySQL.Add(" select XLXSBJKZXX_BJDID");
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    querySQL.Add(",XLXSBJKZXX_" + ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_DYZD"].ToString().Trim());
                }
                querySQL.Add(" from XLXSBJKZXX where XLXSBJKZXX_BJDID = :pBJDID ");
                querySQL.ParamByName("pBJDID").Value = sBJDID;
                DataSet ds1 = db.OpenDataSet(querySQL);

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string sXSBZ = ds.Tables[0].Rows[i]["XSBZ"].ToString().Trim();
                    string sCheckXSBZ = "," + sXSBZ + ",";
                    if (!sXSBZ.Equals("") && !sCheckXSBZ.Contains("," + sWPID + ","))
                        continue;
                    string sSYBJFLID = ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SYBJFLID"].ToString().Trim();
                    string sCheckSYBJFLID = "," + sSYBJFLID + ",";
                    if (!sSYBJFLID.Equals("") && !sCheckSYBJFLID.Contains("," + sBJFLID + ","))
                        continue;

                    string sLabelName = ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_MC"].ToString().Trim();
                    string sLableType = ds.Tables[0].Rows[i]["XLXSBJKZXXSZ_SJLX"].ToString().Trim();
                    // With no extension row, the first applicable required setting fails at once:
                    // type "A" gets the zero message and every other type gets the empty message.
                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        string sLableValue = ds1.Tables[0].Rows[0][i + 1].ToString().Trim();
                        if (sLableType.Equals("A"))
                        {
                            // A numeric value that is 0 or cannot be parsed counts as missing.
                            double dbLableValue = CMISproConvert.StrToFloat(sLableValue);
                            if (dbLableValue == 0)
                            {
                                sResult = sLabelName + "不允许为0！";
                                return sResult;
                            }
                        }
                        else
                        {
                            if (sLableValue.Equals(""))
                            {
                                sResult = sLabelName + "不允许为空！";
                                return sResult;
                            }
                        }
                    }
                    else
                    {
                        if (sLableType.Equals("A"))
                        {
                            sResult = sLabelName + "不允许为0！";
                            return sResult;
                        }
                        sResult = sLabelName + "不允许为空！";
                        return sResult;
                    }

                }
            }
            return sResult;
        }

        /// <summary>
        /// Returns the workflow step text for the quote's earliest application (lowest SQDH), or an
        /// empty string when the quote is not found.
        /// </summary>
        private string getYLDZWPNAME(string sBJDID)
        {
            string sYLDZWPName = "";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder querySQL = new SqlBuilder(db);
            querySQL.Clear();
            querySQL.Add(" select XLXSBJYLZD_WPID,XLXSBJYLZD_WFID,XLXSBJYLZD_WFAWAITER from XLXSBJD ");
            // The subquery picks the smallest application number per quote and the second join
            // fetches that application row. The left joins keep the quote even with no
            // application, leaving those columns empty.
            querySQL.Add(" left join (select min(XLXSBJYLZD_SQDH) as YLZDSQDH,XLXSBJYLZD_BJDID from XLXSBJYLZD where 1=1 group by XLXSBJYLZD_BJDID  ) YLZDSQ ");
            querySQL.Add(" on XLXSBJYLZD_BJDID = XLXSBJD_BJDID ");
            querySQL.Add(" left join XLXSBJYLZD on XLXSBJYLZD_SQDH = YLZDSQDH ");
            querySQL.Add(" where XLXSBJD_BJDID = :pBJDID ");
            querySQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet ds = db.OpenDataSet(querySQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                string WP = ds.Tables[0].Rows[0]["XLXSBJYLZD_WPID"].ToString().Trim();
                string WF = ds.Tables[0].Rows[0]["XLXSBJYLZD_WFID"].ToString().Trim();
                string WFAWAITER = ds.Tables[0].Rows[0]["XLXSBJYLZD_WFAWAITER"].ToString().Trim();

                // For these two step codes only the step name is returned. For any other code, the
                // names of the users it waits on are put in brackets before the step name.
                if (WP.Equals("ZZZZ") || WP.Equals("ZZZY"))
                    sYLDZWPName = _curWorkFlow.GetWPName(WF, WP);
                else
                    sYLDZWPName = "待【" + _curWorkFlow.UserInfo.GetUserNames(WFAWAITER) + "】" + _curWorkFlow.GetWPName(WF, WP);

            }

            return sYLDZWPName;
        }
        /// <summary>
        /// Pads the fractional part of a number string with zeros to at least x digits, for example
        /// ("3.5", 2) gives "3.50" and ("7", 2) gives "7.00". An existing fractional part is never
        /// shortened, so ("1.234", 2) stays "1.234", and ("7", 0) returns "7".
        /// </summary>
        private string strPadRight(string s, int x)
        {
            string numsafter = s;
            if (numsafter.Split('.').Length == 2)
            {
                numsafter = numsafter.Split('.')[0] + "." + numsafter.Split('.')[1].PadRight(x, '0');
            }
            else
            {
                // xx starts as "0" and PadRight(x) widens it to exactly x zeros when x is at least
                // 1; for example, x = 3 gives "000".
                string xx = "0";
                if (x > 0)
                {
                    xx = xx.PadRight(x, '0');
                    numsafter = numsafter + "." + xx;
                }
            }
            return numsafter;
        }
    }
}
