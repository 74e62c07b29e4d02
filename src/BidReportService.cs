/*
 * Loads bid quote records as XSYBJSPModel objects for paged lists and single-record views, and
 * writes workflow state back to the XLXSBJD table after a workflow action. The three list methods
 * share one path: build a fresh QuotePriceQuery with a fixed "SW" value and the caller's filters,
 * add optional amount bounds as extra SQL text, then call PreQuerySQL, OpenQueryCountSQL,
 * OpenQueryFunctionSQL and SetmoList in turn. Both GetSingleModel overloads read one row, write
 * computed display columns into it (module flags, formatted amounts, visibility flags, price
 * fields), and only then copy the row into the model with SetMO. CurNameQuery, Param and CurMO are
 * instance state shared by these calls, so each query method replaces CurNameQuery before building
 * SQL, and WFAfterActionEvent relies on CurMO already holding the quote being processed.
 */
using System;
using System.Collections.Generic;
//ñ╝▒╝▓╠
//├«ú»╩╣ëãë¯
using System.Data;
//SQLù▓ñ°╬²ô▄
//â╙╛Óû╚╬²╝»
//â╙═°╙ì╬²╝»
//â╙óû╬²╝»
//â╙╗ÓîÕ╬²╝»
//â╙╩§ëì└Ý╬²╝»
//╩§ëì└Ýú¿ãë¯HashTable
//ASPú»ñ°
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MODEL.Page;

//â╙WEB
//â╙WEB//UI
//â╙WEB///Controls
//â╙WEB///secondPage
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2.JSON;
using BraraRia.N_PUBLIC2.WEBEdge;

using BraraRia.N_CONTROL.Utility;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC.QueryCore;

//â╙ÍÚ╗А
using BraraRia.N_WORKFLOW;
using BraraRia.N_WORKFLOW.DAL;
using BraraRia.N_MISPRO.Datasets;
using BraraRia.N_PUBLIC2.ExcelEdge;
using BraraRia.N_PUBLIC2.PDFEdge;
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf;
using System.Web.UI.HtmlControls;
using BraraRia.N_PUBLIC2.WFControls;
using BraraRia.N_MISPRO.Utility.MISPower;
using System.Web.Script.Serialization;
using BraraRia.N_PUBLIC2.DIYControl;
using BraraRia.N_PUBLIC2.ZipEdge;

using BraraRia.N_MISPROAS;

namespace BraraRia.CableSalesQuote
{
    #region êÒâßèÑüþ_ãÄÌÍBO
    /// <summary>
    /// êÒâßèÑüþ_ãÄÌÍBO
    /// </summary>
    public partial class BidReportService : BOBase
    {
        public override ModelBase GetModel()
        {
            // Returns the stored instance itself, so changes the caller makes to it show up in
            // CurMO.
            return this.CurMO;
        }

        public override void SetModel(ModelBase Model)
        {
            // The cast to XSYBJSPModel throws InvalidCastException for any other ModelBase
            // subtype, so only that model type can be set; a null argument passes through both
            // casts and leaves CurMO null.
            this.CurMO = (ModelBase)((XSYBJSPModel)Model);
        }

        /// <summary>
        /// Builds an extra where clause on XLXSBJD_ZJE, or returns "" when the trimmed text does
        /// not parse. Parsing uses NumberStyles.Number with the invariant culture, so "1,234.5"
        /// gives " and XLXSBJD_ZJE &gt;= 1234.5" for the "&gt;=" operator. The number is rendered
        /// again from the parsed decimal, so the raw input text never reaches the clause; a null
        /// sAmount throws at Trim.
        /// </summary>
        private static string AmountCondition(string sAmount, string sOperator)
        {
            decimal dAmount;
            if (!decimal.TryParse(sAmount.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out dAmount))
                return "";
            return " and XLXSBJD_ZJE " + sOperator + " " + dAmount.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit between quotes in a SQL format string,
        /// for example a'b becomes a''b; null becomes an empty string.
        /// </summary>
        private static string SqlText(object oValue)
        {
            return oValue == null ? "" : oValue.ToString().Replace("'", "''");
        }

        public List<XSYBJSPModel> GetWXSYBJSPList(int iStart, int iNum, string BJRQS, string BJRQZ, string BJZJES, string BJZJEZ, string KH, string XM, string BJDID, out int iRowCount)
        {
            // Passes a null SQR, which the full overload stores as an empty string.
            return GetWXSYBJSPList(iStart, iNum, BJRQS, BJRQZ, BJZJES, BJZJEZ, KH, XM, BJDID, out iRowCount, null);
        }

        public List<XSYBJSPModel> GetWXSYBJSPList(int iStart, int iNum, string BJRQS, string BJRQZ, string BJZJES, string BJZJEZ, string KH, string XM, string BJDID, out int iRowCount, string SQR)
        {
            Mac.MacLog.TraceFormat(string.Format("GetWXSYBJSPList-begin"));
            List<XSYBJSPModel> listMO = new List<XSYBJSPModel>();

            // A new query object on every call, so filter values from an earlier search do not
            // carry over into this one.
            this.CurNameQuery = new QuotePriceQuery();
            // "SW" is fixed to "W" here, "H" in GetHXSYBJSPList and "A" in GetAXSYBJSPList. Apart
            // from the trace logging, that value is the only difference between the three list
            // methods.
            this.CurNameQuery.FieldByName("SW").Value = "W";
            this.CurNameQuery.FieldByName("BJRQS").Value = BJRQS;
            this.CurNameQuery.FieldByName("BJRQZ").Value = BJRQZ;
            this.CurNameQuery.FieldByName("KH").Value = KH;
            this.CurNameQuery.FieldByName("XM").Value = XM;
            this.CurNameQuery.FieldByName("BJDID").Value = BJDID;
            this.CurNameQuery.FieldByName("SQR").Value = SQR ?? "";

            // Holds the extra SQL text passed to PreQuerySQL; it stays "" when neither amount
            // bound applies.
            string sWhere = "";
            // â╙⁯╬╞ÎÕ╝Ù▓ì
            if (!BJZJES.Trim().Equals("") && !BJZJES.Trim().Equals("0"))
            {
                // AmountCondition returns "" for text such as "abc", so an unparseable bound is
                // dropped and the search runs without it.
                sWhere = sWhere + AmountCondition(BJZJES, ">=");
            }
            if (!BJZJEZ.Trim().Equals("") && !BJZJEZ.Trim().Equals("0"))
            {
                sWhere = sWhere + AmountCondition(BJZJEZ, "<=");
            }

            Mac.MacLog.TraceFormat(string.Format("PreQuerySQL-before"));
            // The row limit covers every row up to the end of the requested page: iStart 40 with
            // iNum 20 asks for 60 rows. SetmoList then receives iStart and iNum to build the page.
            PreQuerySQL(iStart + iNum, sWhere);
            Mac.MacLog.TraceFormat(string.Format("PreQuerySQL-after"));
            // The count runs on the SQL that PreQuerySQL just prepared, so PreQuerySQL must come
            // first.
            iRowCount = OpenQueryCountSQL();
            Mac.MacLog.TraceFormat(string.Format("iRowCount-after"));
            DataSet dsMO = OpenQueryFunctionSQL();
            // Assumes the data set has at least one table; Tables[0] throws if it has none.
            Mac.MacLog.TraceFormat(string.Format("ds-count:{0}", dsMO.Tables[0].Rows.Count.ToString().Trim()));
            SetmoList(dsMO, iStart, iNum, iRowCount, ref listMO);
            Mac.MacLog.TraceFormat(string.Format("SetmoList-after"));

            return listMO;
        }

        public List<XSYBJSPModel> GetHXSYBJSPList(int iStart, int iNum, string BJRQS, string BJRQZ, string BJZJES, string BJZJEZ, string KH, string XM, string BJDID, out int iRowCount)
        {
            // Same forwarding as the W overload; SQR becomes an empty string.
            return GetHXSYBJSPList(iStart, iNum, BJRQS, BJRQZ, BJZJES, BJZJEZ, KH, XM, BJDID, out iRowCount, null);
        }

        public List<XSYBJSPModel> GetHXSYBJSPList(int iStart, int iNum, string BJRQS, string BJRQZ, string BJZJES, string BJZJEZ, string KH, string XM, string BJDID, out int iRowCount, string SQR)
        {
            List<XSYBJSPModel> listMO = new List<XSYBJSPModel>();

            this.CurNameQuery = new QuotePriceQuery();
            // Same steps as GetWXSYBJSPList, with "H" as the "SW" value and no trace logging.
            this.CurNameQuery.FieldByName("SW").Value = "H";
            this.CurNameQuery.FieldByName("BJRQS").Value = BJRQS;
            this.CurNameQuery.FieldByName("BJRQZ").Value = BJRQZ;
            this.CurNameQuery.FieldByName("KH").Value = KH;
            this.CurNameQuery.FieldByName("XM").Value = XM;
            this.CurNameQuery.FieldByName("BJDID").Value = BJDID;
            this.CurNameQuery.FieldByName("SQR").Value = SQR ?? "";

            string sWhere = "";
            // â╙⁯╬╞ÎÕ╝Ù▓ì
            if (!BJZJES.Trim().Equals("") && !BJZJES.Trim().Equals("0"))
            {
                sWhere = sWhere + AmountCondition(BJZJES, ">=");
            }
            if (!BJZJEZ.Trim().Equals("") && !BJZJEZ.Trim().Equals("0"))
            {
                sWhere = sWhere + AmountCondition(BJZJEZ, "<=");
            }

            PreQuerySQL(iStart + iNum, sWhere);
            iRowCount = OpenQueryCountSQL();
            DataSet dsMO = OpenQueryFunctionSQL();
            SetmoList(dsMO, iStart, iNum, iRowCount, ref listMO);

            return listMO;
        }

        public List<XSYBJSPModel> GetAXSYBJSPList(int iStart, int iNum, string BJRQS, string BJRQZ, string BJZJES, string BJZJEZ, string KH, string XM, string BJDID, out int iRowCount)
        {
            // Same forwarding as the W overload; SQR becomes an empty string.
            return GetAXSYBJSPList(iStart, iNum, BJRQS, BJRQZ, BJZJES, BJZJEZ, KH, XM, BJDID, out iRowCount, null);
        }

        public List<XSYBJSPModel> GetAXSYBJSPList(int iStart, int iNum, string BJRQS, string BJRQZ, string BJZJES, string BJZJEZ, string KH, string XM, string BJDID, out int iRowCount, string SQR)
        {
            List<XSYBJSPModel> listMO = new List<XSYBJSPModel>();

            this.CurNameQuery = new QuotePriceQuery();
            // Same steps as GetWXSYBJSPList, with "A" as the "SW" value and no trace logging.
            this.CurNameQuery.FieldByName("SW").Value = "A";
            this.CurNameQuery.FieldByName("BJRQS").Value = BJRQS;
            this.CurNameQuery.FieldByName("BJRQZ").Value = BJRQZ;
            this.CurNameQuery.FieldByName("KH").Value = KH;
            this.CurNameQuery.FieldByName("XM").Value = XM;
            this.CurNameQuery.FieldByName("BJDID").Value = BJDID;
            this.CurNameQuery.FieldByName("SQR").Value = SQR ?? "";

            string sWhere = "";
            // â╙⁯╬╞ÎÕ╝Ù▓ì
            if (!BJZJES.Trim().Equals("") && !BJZJES.Trim().Equals("0"))
            {
                sWhere = sWhere + AmountCondition(BJZJES, ">=");
            }
            if (!BJZJEZ.Trim().Equals("") && !BJZJEZ.Trim().Equals("0"))
            {
                sWhere = sWhere + AmountCondition(BJZJEZ, "<=");
            }

            PreQuerySQL(iStart + iNum, sWhere);
            iRowCount = OpenQueryCountSQL();
            DataSet dsMO = OpenQueryFunctionSQL();
            SetmoList(dsMO, iStart, iNum, iRowCount, ref listMO);

            return listMO;
        }

        /// <summary>
        /// Takes its filter values from a saved scheme rather than from parameters: iMDID, sNQNAME
        /// and sNQCLASSNAME select the scheme, read for the current session user.
        /// </summary>
        public List<XSYBJSPModel> GetXSYBJSPListByFA(int iStart, int iNum, int iMDID, string sNQNAME, string sNQCLASSNAME, out int iRowCount)
        {
            List<XSYBJSPModel> listMO = new List<XSYBJSPModel>();

            this.CurNameQuery = new QuotePriceQuery();
            this.CurNameQuery.SetValueFromScheme(this.tSession.UserId, iMDID, sNQNAME, sNQCLASSNAME);

            // No extra where text is passed, so amount bounds apply only if the scheme itself sets
            // them.
            PreQuerySQL(iStart + iNum, "");
            DataSet dsMO = OpenQueryFunctionSQL();
            iRowCount = OpenQueryCountSQL();
            SetmoList(dsMO, iStart, iNum, iRowCount, ref listMO);

            return listMO;
        }

        public override ModelBase GetSingleModel(string Key)
        {
            // The attachment settings are reloaded on every single-record read.
            attachmentSettings = LoadAttachmentSettings();
            XSYBJSPModel XLXSBJDMO = new XSYBJSPModel();

            this.CurNameQuery = new QuotePriceQuery();

            // Limits the result to one row and filters on the :pKey placeholder. The parameter is
            // added after PreQuerySQL and before ReplaceParams, and ReplaceParams runs before
            // QueryFunctionSQL is opened.
            PreQuerySQL(1, "   and XLXSBJD_BJDID = :pKey ");
            Param.Add("pKey", Key);
            ReplaceParams();
            DataSet dsMO = dbBO.OpenDataSet(this.QueryFunctionSQL);
            // With no matching row the method returns null rather than an empty model.
            if (dsMO.Tables[0].Rows.Count > 0)
            {
                string sUSEKHLYS = "";
                string sUSEXMLYS = "";
                string sQYXZQY = "";
                string sXZQYBH = "";
                string sQYBJDJC = "";
                string sQYXSHT = "";
                string sFJSCLX = "";
                // The module checks become "Y"/"N" strings because they are written into string
                // columns of the row.
                if (TableCache.DSActiveModule.IsActiveModule(100956005))
                    sQYXZQY = "Y";
                else
                    sQYXZQY = "N";
                if (CheckModule("100860008"))               //â╙╗╙ûû£╗╙ûûíÐ
                    sQYBJDJC = "Y";
                else
                    sQYBJDJC = "N";
                // LoadQuoteConfig fills its five strings through ref.
                LoadQuoteConfig(ref sUSEKHLYS, ref sUSEXMLYS, ref sXZQYBH, ref sQYXSHT, ref sFJSCLX);
                // These columns must exist in the query's result set; the DataRow indexer throws
                // ArgumentException for a column it does not have.
                dsMO.Tables[0].Rows[0]["KHLY"] = sUSEKHLYS;
                dsMO.Tables[0].Rows[0]["XMLY"] = sUSEXMLYS;
                dsMO.Tables[0].Rows[0]["QYXZQY"] = sQYXZQY;
                dsMO.Tables[0].Rows[0]["XZQYBH"] = sXZQYBH;
                dsMO.Tables[0].Rows[0]["QYBJDJC"] = sQYBJDJC;
                dsMO.Tables[0].Rows[0]["FJSCLX"] = sFJSCLX;
                dsMO.Tables[0].Rows[0]["MRDYYS"] = GetMRDYYS();
                // Only when YLDZ is "Y" is a name looked up for this quote and stored in YLZDLC;
                // otherwise YLZDLC keeps whatever the query returned.
                if (dsMO.Tables[0].Rows[0]["YLDZ"].ToString().Trim().Equals("Y"))
                {
                    string sCJZDWPNAME = getYLDZWPNAME(dsMO.Tables[0].Rows[0]["XLXSBJD_BJDID"].ToString().Trim());
                    dsMO.Tables[0].Rows[0]["YLZDLC"] = sCJZDWPNAME;
                }
                string sZDXJZJE = "";
                string sCPJJJE = "";
                string sZJE = dsMO.Tables[0].Rows[0]["XLXSBJD_ZJE"].ToString().Trim();
                string sZDXJJCL = dsMO.Tables[0].Rows[0]["ZDXJJCL"].ToString().Trim();
                string sLRL = dsMO.Tables[0].Rows[0]["XLXSBJD_LRL"].ToString().Trim();
                string sBJDID = dsMO.Tables[0].Rows[0]["XLXSBJD_BJDID"].ToString().Trim();
                // The result of CheckXSHT for this quote id is what gets stored in QYXSHT.
                if (CheckXSHT(sBJDID))
                    sQYXSHT = "Y";
                else
                    sQYXSHT = "N";
                dsMO.Tables[0].Rows[0]["QYXSHT"] = sQYXSHT;
                // Fills sZDXJZJE and sCPJJJE for this quote id through ref; both start as "" in
                // case nothing is assigned.
                SumQuoteAmounts(sBJDID, ref sZDXJZJE, ref sCPJJJE);
                // Zero, empty or unparseable text (StrToFloat falls back to 0) gives an empty
                // display value. Any other value is rounded to 2 places with NumberUtils.RoundX
                // and passed with 2 to strPadRight.
                dsMO.Tables[0].Rows[0]["XLXSBJD_BJZJE"] = CMISproConvert.StrToFloat(sZJE, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sZJE, 0), 2)), 2);
                // The two rate columns use the same formatting and add a trailing "%";
                // XLXSBJD_BJJCL is built from the XLXSBJD_LRL column.
                dsMO.Tables[0].Rows[0]["XLXSBJD_ZDXJJCL"] = CMISproConvert.StrToFloat(sZDXJJCL, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sZDXJJCL, 0), 2)), 2) + "%";
                dsMO.Tables[0].Rows[0]["XLXSBJD_BJJCL"] = CMISproConvert.StrToFloat(sLRL, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sLRL, 0), 2)), 2) + "%";
                dsMO.Tables[0].Rows[0]["XLXSBJD_ZDXJZJE"] = CMISproConvert.StrToFloat(sZDXJZJE, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sZDXJZJE, 0), 2)), 2);
                dsMO.Tables[0].Rows[0]["XLXSBJD_CPJJJE"] = CMISproConvert.StrToFloat(sCPJJJE, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sCPJJJE, 0), 2)), 2);

                string sBJFLID = dsMO.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
                string sTabIndex = "";
                // BJFLMO is used below without a null check, so GetBJFLXX must return an object
                // for this category id.
                ComponentCategoryInfo BJFLMO = XLBJDUtils.GetBJFLXX(sBJFLID);
                string sHavrJSYG = "N";
                string sHavrJSFZR = "N";
                string sHavrJSZR = "N";
                // The three role flags for the current user decide which column names
                // GetHidJSLMList returns as a comma-separated list.
                SetRYJS(tSession.UserId, ref sHavrJSYG, ref sHavrJSFZR, ref sHavrJSZR);
                string sHidJSLMList = XLBJDUtils.GetHidJSLMList(sBJFLID, sHavrJSYG.Equals("Y"), sHavrJSFZR.Equals("Y"), sHavrJSZR.Equals("Y"));
                string sBJBM = BJFLMO.XLXSBJFL_BJBM;
                // Sets the starting visibility flags. XSZJE, XSJGBBJ and XSDCPDF start as "Y",
                // XSZDXJ and XSZDXJJCL start as "Y" only when BJFLMO.XSZDXJ() is true, and XSBJJCL
                // only when XSJCL() is true.
                string sXSZJE = "Y";
                string sXSZDXJ = "N";
                string sXSZDXJJCL = "N";
                if (BJFLMO.XSZDXJ())
                {
                    sXSZDXJ = "Y";
                    sXSZDXJJCL = "Y";
                }
                string sJGBBJBM = BJFLMO.XLXSBJFL_JGBBJBM;
                string sXSJGBBJ = "Y";
                string sXSBJJCL = "N";
                if (BJFLMO.XSJCL())
                    sXSBJJCL = "Y";
                string sXSDCPDF = "Y";

                #region ðÅâ╗ÌÔùø
                // The hidden list can only turn flags off, never on. For example, with XSZDXJ()
                // true and a list of "XLXSBJDMX_ZDXJ, btnAPPDCPDF", XSZDXJ and XSDCPDF become "N"
                // while XSZDXJJCL stays "Y". Names are trimmed, unknown names fall to default, and
                // a duplicate name has no further effect.
                if (!sHidJSLMList.Trim().Equals(""))
                {
                    string[] sHidList = sHidJSLMList.Split(new char[] { ',' });
                    for (int i = 0; i < sHidList.Length; i++)
                    {
                        string sCurHidName = sHidList[i].Trim();
                        switch (sCurHidName)
                        {
                            case "XLXSBJDMX_BJJE":
                                sXSZJE = "N";
                                break;
                            case "XLXSBJDMX_ZDXJ":
                                if (sXSZDXJ.Equals("Y"))
                                    sXSZDXJ = "N";
                                break;
                            case "XLXSBJDMX_ZDXJJCL":
                                if (sXSZDXJJCL.Equals("Y"))
                                    sXSZDXJJCL = "N";
                                break;
                            case "XLXSBJDMX_JGBBJ":
                                if (sXSJGBBJ.Equals("Y"))
                                    sXSJGBBJ = "N";
                                break;
                            case "XLXSBJDMX_JGBBJJCL":
                                if (sXSBJJCL.Equals("Y"))
                                    sXSBJJCL = "N";
                                break;
                            case "btnAPPDCPDF":
                                if (sXSDCPDF.Equals("Y"))
                                    sXSDCPDF = "N";
                                break;
                            default:
                                break;
                        }
                    }
                }
                #endregion
                dsMO.Tables[0].Rows[0]["BJBM"] = sBJBM;
                dsMO.Tables[0].Rows[0]["XSZJE"] = sXSZJE;
                dsMO.Tables[0].Rows[0]["XSZDXJ"] = sXSZDXJ;
                dsMO.Tables[0].Rows[0]["XSZDXJJCL"] = sXSZDXJJCL;
                dsMO.Tables[0].Rows[0]["JGBBJBM"] = sJGBBJBM;
                dsMO.Tables[0].Rows[0]["XSJGBBJ"] = sXSJGBBJ;
                dsMO.Tables[0].Rows[0]["XSBJJCL"] = sXSBJJCL;
                dsMO.Tables[0].Rows[0]["XSDCPDF"] = sXSDCPDF;
                // The two id fields pick the tab: both set gives "TLJ", only TBJCLID gives "TJ",
                // only LBJCLID gives "LJ". With both empty sTabIndex stays "" and the XSTLJ, TJ
                // and LJ columns are left untouched. Either field being null throws at Equals.
                if (!BJFLMO.XLXSBJFL_TBJCLID.Equals("") && !BJFLMO.XLXSBJFL_LBJCLID.Equals(""))
                    sTabIndex = "TLJ";
                else if (!BJFLMO.XLXSBJFL_TBJCLID.Equals("") && BJFLMO.XLXSBJFL_LBJCLID.Equals(""))
                    sTabIndex = "TJ";
                else if (BJFLMO.XLXSBJFL_TBJCLID.Equals("") && !BJFLMO.XLXSBJFL_LBJCLID.Equals(""))
                    sTabIndex = "LJ";
                if (!sTabIndex.Equals(""))
                {
                    dsMO.Tables[0].Rows[0]["XSTLJ"] = sTabIndex;
                    string sTJ = dsMO.Tables[0].Rows[0]["XLXSBJD_TJ"].ToString().Trim();
                    string sLJ = dsMO.Tables[0].Rows[0]["XLXSBJD_LJ"].ToString().Trim();
                    // The stored values are replaced only when both are zero, empty or
                    // unparseable. The replacement comes from GetTLJByRQ for the quote date and
                    // category, and the returned dictionary must contain both "TJ" and "LJ" or a
                    // KeyNotFoundException follows. If either stored value is nonzero, both stored
                    // values are kept.
                    if (CMISproConvert.StrToFloat(sTJ, 0) == 0 && CMISproConvert.StrToFloat(sLJ, 0) == 0)
                    {
                        string sBJRQ = dsMO.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim();
                        string sJZBJHS = dsMO.Tables[0].Rows[0]["XLXSBJD_JZBJHS"].ToString().Trim();
                        Dictionary<string, string> dicTLJ = XLBJDInfo.GetTLJByRQ(sBJRQ, sBJFLID, sJZBJHS.Equals("Y"));
                        sTJ = dicTLJ["TJ"];
                        sLJ = dicTLJ["LJ"];
                    }
                    // Same zero-to-empty rule as the amounts, but rounded and padded to
                    // XLXSBJDUtils.BJCLPriceDecimal places instead of 2.
                    dsMO.Tables[0].Rows[0]["TJ"] = CMISproConvert.StrToFloat(sTJ, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sTJ, 0), XLBJDUtils.BJCLPriceDecimal)), XLBJDUtils.BJCLPriceDecimal);
                    dsMO.Tables[0].Rows[0]["LJ"] = CMISproConvert.StrToFloat(sLJ, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sLJ, 0), XLBJDUtils.BJCLPriceDecimal)), XLBJDUtils.BJCLPriceDecimal);
                }
                // SetMO copies the row into the model, so it must stay after every column write
                // above or those writes would not reach the model.
                SetMO(dsMO.Tables[0].Rows[0], XLXSBJDMO);
            }
            else
                XLXSBJDMO = null;

            return XLXSBJDMO;
        }

        /// <summary>
        /// Works like the Key overload but selects the quote by its workflow id and instance
        /// number.
        /// </summary>
        public override ModelBase GetSingleModel(string sWFID, double dWFINST)
        {
            attachmentSettings = LoadAttachmentSettings();
            XSYBJSPModel XLXSBJDMO = new XSYBJSPModel();

            this.CurNameQuery = new QuotePriceQuery();

            // Both placeholders are bound through Param before ReplaceParams, the same order as
            // the Key overload; dWFINST is added as a double.
            PreQuerySQL(1, "   and XLXSBJD_WFID = :pWFID and XLXSBJD_WFINST = :pWFINST ");
            Param.Add("pWFID", sWFID);
            Param.Add("pWFINST", dWFINST);
            ReplaceParams();
            DataSet dsMO = dbBO.OpenDataSet(this.QueryFunctionSQL);
            // From here the body matches the Key overload step for step, so a change to the
            // derived columns there usually needs the same change here.
            if (dsMO.Tables[0].Rows.Count > 0)
            {
                string sUSEKHLYS = "";
                string sUSEXMLYS = "";
                string sQYXZQY = "";
                string sXZQYBH = "";
                string sQYBJDJC = "";
                string sQYXSHT = "";
                string sFJSCLX = "";
                // Same module flags as the Key overload, stored as "Y"/"N".
                if (TableCache.DSActiveModule.IsActiveModule(100956005))
                    sQYXZQY = "Y";
                else
                    sQYXZQY = "N";
                if (CheckModule("100860008"))               //â╙╗╙ûû£╗╙ûûíÐ
                    sQYBJDJC = "Y";
                else
                    sQYBJDJC = "N";
                LoadQuoteConfig(ref sUSEKHLYS, ref sUSEXMLYS, ref sXZQYBH, ref sQYXSHT, ref sFJSCLX);
                dsMO.Tables[0].Rows[0]["KHLY"] = sUSEKHLYS;
                dsMO.Tables[0].Rows[0]["XMLY"] = sUSEXMLYS;
                dsMO.Tables[0].Rows[0]["QYXZQY"] = sQYXZQY;
                dsMO.Tables[0].Rows[0]["XZQYBH"] = sXZQYBH;
                dsMO.Tables[0].Rows[0]["QYBJDJC"] = sQYBJDJC;
                dsMO.Tables[0].Rows[0]["FJSCLX"] = sFJSCLX;
                dsMO.Tables[0].Rows[0]["MRDYYS"] = GetMRDYYS();
                if (dsMO.Tables[0].Rows[0]["YLDZ"].ToString().Trim().Equals("Y"))
                {
                    string sCJZDWPNAME = getYLDZWPNAME(dsMO.Tables[0].Rows[0]["XLXSBJD_BJDID"].ToString().Trim());
                    dsMO.Tables[0].Rows[0]["YLZDLC"] = sCJZDWPNAME;
                }
                string sZDXJZJE = "";
                string sCPJJJE = "";
                string sZJE = dsMO.Tables[0].Rows[0]["XLXSBJD_ZJE"].ToString().Trim();
                string sZDXJJCL = dsMO.Tables[0].Rows[0]["ZDXJJCL"].ToString().Trim();
                string sLRL = dsMO.Tables[0].Rows[0]["XLXSBJD_LRL"].ToString().Trim();
                string sBJDID = dsMO.Tables[0].Rows[0]["XLXSBJD_BJDID"].ToString().Trim();
                if (CheckXSHT(sBJDID))
                    sQYXSHT = "Y";
                else
                    sQYXSHT = "N";
                dsMO.Tables[0].Rows[0]["QYXSHT"] = sQYXSHT;
                SumQuoteAmounts(sBJDID, ref sZDXJZJE, ref sCPJJJE);
                // Same formatting rule as the Key overload: zero becomes "", otherwise two places,
                // with "%" for the two rate columns.
                dsMO.Tables[0].Rows[0]["XLXSBJD_BJZJE"] = CMISproConvert.StrToFloat(sZJE, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sZJE, 0), 2)), 2);
                dsMO.Tables[0].Rows[0]["XLXSBJD_ZDXJJCL"] = CMISproConvert.StrToFloat(sZDXJJCL, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sZDXJJCL, 0), 2)), 2) + "%";
                dsMO.Tables[0].Rows[0]["XLXSBJD_BJJCL"] = CMISproConvert.StrToFloat(sLRL, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sLRL, 0), 2)), 2) + "%";
                dsMO.Tables[0].Rows[0]["XLXSBJD_ZDXJZJE"] = CMISproConvert.StrToFloat(sZDXJZJE, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sZDXJZJE, 0), 2)), 2);
                dsMO.Tables[0].Rows[0]["XLXSBJD_CPJJJE"] = CMISproConvert.StrToFloat(sCPJJJE, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sCPJJJE, 0), 2)), 2);

                string sBJFLID = dsMO.Tables[0].Rows[0]["XLXSBJD_BJFLID"].ToString().Trim();
                string sTabIndex = "";
                ComponentCategoryInfo BJFLMO = XLBJDUtils.GetBJFLXX(sBJFLID);
                string sHavrJSYG = "N";
                string sHavrJSFZR = "N";
                string sHavrJSZR = "N";
                SetRYJS(tSession.UserId, ref sHavrJSYG, ref sHavrJSFZR, ref sHavrJSZR);
                string sHidJSLMList = XLBJDUtils.GetHidJSLMList(sBJFLID, sHavrJSYG.Equals("Y"), sHavrJSFZR.Equals("Y"), sHavrJSZR.Equals("Y"));
                string sBJBM = BJFLMO.XLXSBJFL_BJBM;
                string sXSZJE = "Y";
                string sXSZDXJ = "N";
                string sXSZDXJJCL = "N";
                if (BJFLMO.XSZDXJ())
                {
                    sXSZDXJ = "Y";
                    sXSZDXJJCL = "Y";
                }
                string sJGBBJBM = BJFLMO.XLXSBJFL_JGBBJBM;
                string sXSJGBBJ = "Y";
                string sXSBJJCL = "N";
                if (BJFLMO.XSJCL())
                    sXSBJJCL = "Y";
                string sXSDCPDF = "Y";

                #region ðÅâ╗ÌÔùø
                // Same rule as the Key overload: the hidden column list can only switch flags off.
                if (!sHidJSLMList.Trim().Equals(""))
                {
                    string[] sHidList = sHidJSLMList.Split(new char[] { ',' });
                    for (int i = 0; i < sHidList.Length; i++)
                    {
                        string sCurHidName = sHidList[i].Trim();
                        switch (sCurHidName)
                        {
                            case "XLXSBJDMX_BJJE":
                                sXSZJE = "N";
                                break;
                            case "XLXSBJDMX_ZDXJ":
                                if (sXSZDXJ.Equals("Y"))
                                    sXSZDXJ = "N";
                                break;
                            case "XLXSBJDMX_ZDXJJCL":
                                if (sXSZDXJJCL.Equals("Y"))
                                    sXSZDXJJCL = "N";
                                break;
                            case "XLXSBJDMX_JGBBJ":
                                if (sXSJGBBJ.Equals("Y"))
                                    sXSJGBBJ = "N";
                                break;
                            case "XLXSBJDMX_JGBBJJCL":
                                if (sXSBJJCL.Equals("Y"))
                                    sXSBJJCL = "N";
                                break;
                            case "btnAPPDCPDF":
                                if (sXSDCPDF.Equals("Y"))
                                    sXSDCPDF = "N";
                                break;
                            default:
                                break;
                        }
                    }
                }
                #endregion
                dsMO.Tables[0].Rows[0]["BJBM"] = sBJBM;
                dsMO.Tables[0].Rows[0]["XSZJE"] = sXSZJE;
                dsMO.Tables[0].Rows[0]["XSZDXJ"] = sXSZDXJ;
                dsMO.Tables[0].Rows[0]["XSZDXJJCL"] = sXSZDXJJCL;
                dsMO.Tables[0].Rows[0]["JGBBJBM"] = sJGBBJBM;
                dsMO.Tables[0].Rows[0]["XSJGBBJ"] = sXSJGBBJ;
                dsMO.Tables[0].Rows[0]["XSBJJCL"] = sXSBJJCL;
                dsMO.Tables[0].Rows[0]["XSDCPDF"] = sXSDCPDF;
                // Same mapping from the two id fields to "TLJ", "TJ", "LJ" or no tab.
                if (!BJFLMO.XLXSBJFL_TBJCLID.Equals("") && !BJFLMO.XLXSBJFL_LBJCLID.Equals(""))
                    sTabIndex = "TLJ";
                else if (!BJFLMO.XLXSBJFL_TBJCLID.Equals("") && BJFLMO.XLXSBJFL_LBJCLID.Equals(""))
                    sTabIndex = "TJ";
                else if (BJFLMO.XLXSBJFL_TBJCLID.Equals("") && !BJFLMO.XLXSBJFL_LBJCLID.Equals(""))
                    sTabIndex = "LJ";
                if (!sTabIndex.Equals(""))
                {
                    dsMO.Tables[0].Rows[0]["XSTLJ"] = sTabIndex;
                    string sTJ = dsMO.Tables[0].Rows[0]["XLXSBJD_TJ"].ToString().Trim();
                    string sLJ = dsMO.Tables[0].Rows[0]["XLXSBJD_LJ"].ToString().Trim();
                    // Stored values are replaced from GetTLJByRQ only when both are zero.
                    if (CMISproConvert.StrToFloat(sTJ, 0) == 0 && CMISproConvert.StrToFloat(sLJ, 0) == 0)
                    {
                        string sBJRQ = dsMO.Tables[0].Rows[0]["XLXSBJD_BJRQ"].ToString().Trim();
                        string sJZBJHS = dsMO.Tables[0].Rows[0]["XLXSBJD_JZBJHS"].ToString().Trim();
                        Dictionary<string, string> dicTLJ = XLBJDInfo.GetTLJByRQ(sBJRQ, sBJFLID, sJZBJHS.Equals("Y"));
                        sTJ = dicTLJ["TJ"];
                        sLJ = dicTLJ["LJ"];
                    }
                    dsMO.Tables[0].Rows[0]["TJ"] = CMISproConvert.StrToFloat(sTJ, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sTJ, 0), XLBJDUtils.BJCLPriceDecimal)), XLBJDUtils.BJCLPriceDecimal);
                    dsMO.Tables[0].Rows[0]["LJ"] = CMISproConvert.StrToFloat(sLJ, 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(sLJ, 0), XLBJDUtils.BJCLPriceDecimal)), XLBJDUtils.BJCLPriceDecimal);
                }
                // Must remain the last step so the model receives every derived column.
                SetMO(dsMO.Tables[0].Rows[0], XLXSBJDMO);
            }
            else
                XLXSBJDMO = null;

            return XLXSBJDMO;
        }

        /// <summary>
        /// â╗ÕÕâËDÔÄÍ¿úú¯ãË
        /// </summary>
        /// <param name="Sender">ÍÚ╗ÔDÞ?</param>
        /// <param name="Action">â▐ÍÚ</param>
        /// <param name="ActionIsDone">â▐ÍÚâ╗ÝÏû┬</param>
        protected override void WFAfterActionEvent(TWorkflow Sender, TWFAction Action, bool ActionIsDone)
        {
            // CurMO must hold an XSYBJSPModel; the as cast gives null for any other type and the
            // property access then throws.
            string sBJDID = (this.CurMO as XSYBJSPModel).XLXSBJD_BJDID;
            TDatabase localDatabase = _curWorkFlow.dbe;
            // Text values are placed between quotes and the instance number is left unquoted,
            // since it is written from WFInst as a number.
            string format = "update XLXSBJD set XLXSBJD_WFID='{0}', XLXSBJD_WPID='{1}', XLXSBJD_WFINST={2}, XLXSBJD_WFAWAITER='{3}', XLXSBJD_WFHANDLER='{4}', XLXSBJD_ACTNAME='{5}' where XLXSBJD_BJDID='{6}' ";
            // Every text value goes through SqlText so an embedded quote is doubled; WFInst is
            // converted with ToString.
            object[] objArray1 = new object[] { SqlText(_curWorkFlow.WFID), SqlText(_curWorkFlow.WPID), _curWorkFlow.WFInst.ToString().Trim(), SqlText(_curWorkFlow.Awaiter), SqlText(_curWorkFlow.Handler), SqlText(_curWorkFlow.GetWFActionName(Action)), SqlText(sBJDID) };
            // The update runs on the workflow's own database object, _curWorkFlow.dbe.
            localDatabase.ExecSQL(string.Format(format, objArray1));//â╗ÌÔý╝
            // The in-memory model is then updated from Sender, so callers holding CurMO see the
            // new workflow position without reloading it.
            this.CurMO.WFID = Sender.WFID;
            this.CurMO.WFINST = Sender.WFInst;
            this.CurMO.WFAWAITER = Sender.Awaiter;
            this.CurMO.WFHANDLER = Sender.Handler;
            this.CurMO.WPID = Sender.WPID;
            // The step name is looked up from the WFID and WPID just assigned, so it must come
            // after those two lines.
            this.CurMO.WPNAME = _curWorkFlow.GetWPName(this.CurMO.WFID, this.CurMO.WPID);
            SqlBuilder localTSQL = new SqlBuilder(Sender.dbe);
            // Maps the current workflow id and step to an id. Only the result "ZZZZ" triggers the
            // record insert below.
            string sWFID = BraraRia.N_WORKFLOW.TWorkflow.Utils.WFGetBZSWID(Sender.WFID, Sender.WPID);
            if (sWFID == "ZZZZ")//ÞîòÎâ╩¡¤•ó▓ÓïÑ║ÑÎ┐ìûÜâÖýûíúöÐÐøôíÒ
            {
                string sBJPSID = "";
                bool bNeedZZZZ = false;
                // InsBJPS reports through ref the new record id and whether a dispatch is needed;
                // DispatchtoZZZZ runs only when bNeedZZZZ comes back true.
                XLBJD_BDOBill.InsBJPS(localTSQL, Sender.dbe, Sender, Action, sBJDID, tSession, "100860061", ref sBJPSID, ref bNeedZZZZ);
                if (bNeedZZZZ)//ÍÚÐÐ▓╩¡¤
                {
                    XLBJD_BDOBill.DispatchtoZZZZ(sBJPSID, tSession);
                }
            }

            // This check is separate from the one above and reads Sender.WPID directly, so one
            // action can trigger both the insert and UpdateQuoteCompletion.
            if (Sender.WPID.Equals("ZZZZ"))//â╗ÌÙ½╗╙
                XLBJDUtils.UpdateQuoteCompletion(sBJDID);
        }
    }
    #endregion
}
