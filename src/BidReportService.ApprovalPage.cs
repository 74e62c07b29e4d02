/*
 * Holds the quote helpers and approval-page methods of BidReportService, the class whose other
 * members are in other partial files. Most members read the DBERP database through SqlBuilder, or
 * quotation settings through XLBJDUtils.GetQuotationConfig. Private helpers hand back their
 * results as ref strings or "Y"/"N" flags. The public methods return comma-joined strings or an
 * InfoList of detail rows, and callers split these by position. None of them keeps state between
 * calls apart from the session user read by GetSalesmanInfo.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Web;
using BraraRia.N_MISPRO.Web.Widgets;

using System.Security.Cryptography;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MODEL.ModelItem;

using BraraRia.N_COMPRESS;

using BraraRia.N_PUBLIC;

namespace BraraRia.CableSalesQuote
{
    public partial class BidReportService : BOBase
   {
       /// <summary>
       /// Runs one aggregate query over the XLXSBJDMX rows of sBJDID. The sum of BJSL*JGBBJ (alias
       /// CPJJJE) goes to sJGBZJE and the sum of BJSL*ZDXJ goes to sZDXJZJE. An aggregate without
       /// GROUP BY returns one row, so when no detail matches, both sums are database nulls and
       /// both outputs become empty strings.
       /// </summary>
       private void SumQuoteAmounts(string sBJDID,ref string sZDXJZJE,ref string sJGBZJE)
       {
           TDatabase vDatabase = TContextDatabases.GetDatabase("DBERP");
           SqlBuilder vSQL = new SqlBuilder(vDatabase);
           vSQL.Clear();
           vSQL.Add("select sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) as CPJJJE,sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) as ZDXJZJE ");
           vSQL.Add("from XLXSBJDMX ");      
           vSQL.Add("where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID  ");
           vSQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
           DataSet vDataSet = vDatabase.OpenDataSet(vSQL);
           if (vDataSet.Tables[0].Rows.Count > 0)
           {
               sJGBZJE = vDataSet.Tables[0].Rows[0]["CPJJJE"].ToString().Trim();
               sZDXJZJE = vDataSet.Tables[0].Rows[0]["ZDXJZJE"].ToString().Trim();
           }
       }

       /// <summary>
       /// Reads setting 100860061. Each flag output is "Y" when StaffList contains its code
       /// ("XZQHID" or "BJFLTZM") and "N" otherwise. The two source values and the attachment
       /// filter are copied through as they are.
       /// </summary>
       private void LoadQuoteConfig(ref string sKHLY, ref string sXMLY, ref string sXZQYBH, ref string sBJFLTZM,ref string sFJSCLX)
       {
           BidFormConfig zInfo = XLBJDUtils.GetQuotationConfig(100860061);
           sKHLY = zInfo.CustomerSource;
           sXMLY = zInfo.ProjectSource;
           sXZQYBH = zInfo.StaffList.Contains("XZQHID") ? "Y" : "N";
           sBJFLTZM = zInfo.StaffList.Contains("BJFLTZM") ? "Y" : "N";
           sFJSCLX = zInfo.AttachmentFilter;
       }

       /// <summary>
       /// Sets each output to "Y" when the user found by sGH holds the role named for it in setting
       /// 100860000. Outputs are never set back to "N", so the caller must initialise them. A role
       /// id that is empty in the setting stays an empty string in its query.
       /// </summary>
       private void SetRYJS(string sGH, ref string sIsXJY, ref string sIsSJY, ref string sIsHJY)
       {
           UserInfo zInfo = StaffDirectory.GetRYXXByGH(sGH);
           string zXJY = string.Empty, zSJY = string.Empty, zHJY = string.Empty;
           BidFormConfig yInfo = XLBJDUtils.GetQuotationConfig(100860000);
           if (!string.IsNullOrEmpty(yInfo.SubordinateRoleId))
           {
               zXJY = yInfo.SubordinateRoleId;
           }
           if (!string.IsNullOrEmpty(yInfo.SuperiorRoleId))
           {
               zSJY = yInfo.SuperiorRoleId;
           }
           if (!string.IsNullOrEmpty(yInfo.PeerRoleId))
           {
               zHJY = yInfo.PeerRoleId;
           }
           // The id is put straight into a quoted SQL literal, so single quotes are doubled to
           // keep the statement valid.
           string zUserID = string.Format("{0}", zInfo.RYID).Replace("'", "''");
          
           // The three checks are independent and each costs one query, so a user can get more
           // than one flag.
           if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from USERROLE where URUSERID='{0}' and " + CMISproDataBase.GetWhereEqual("URROLEID", zXJY), zUserID)))
           {
               sIsXJY = "Y";
           }
           if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from USERROLE where URUSERID='{0}' and " + CMISproDataBase.GetWhereEqual("URROLEID", zSJY), zUserID)))
           {
               sIsSJY = "Y";
           }
           if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from USERROLE where URUSERID='{0}' and " + CMISproDataBase.GetWhereEqual("URROLEID", zHJY), zUserID)))
           {
               sIsHJY = "Y";
           }
       }

       /// <summary>
       /// Returns "N" when StaffList is null or empty, so Contains runs only on a real list.
       /// </summary>
       private string getBJFLBMYS()
       {
           string sResult = "N";
           BidFormConfig zInfo = XLBJDUtils.GetQuotationConfig(100860061);
           if(!string.IsNullOrEmpty(zInfo.StaffList))
           {
               sResult = zInfo.StaffList.Contains("BJFLTZM") ? "Y" : "N";
           }
           return sResult;
       }

       /// <summary>
       /// Returns the trimmed name of the category, or an empty string when no row matches. A null
       /// id is sent as an empty-string parameter.
       /// </summary>
       private string getBJFLMC(string sBJFLID)
       {
           string sBJFLMC = string.Empty;
           TDatabase vDatabase = TContextDatabases.GetDatabase("DBERP");
           SqlBuilder vSQL = new SqlBuilder(vDatabase);
           vSQL.Add("select XLXSBJFL_BJFLMC  from XLXSBJFL where XLXSBJFL_BJFLID = :XLXSBJFL_BJFLID");
           vSQL.ParamByName("XLXSBJFL_BJFLID").Value = sBJFLID ?? string.Empty;
           DataSet vDataSet = vDatabase.OpenDataSet(vSQL);
           if (vDataSet.Tables[0].Rows.Count > 0)
           {
               sBJFLMC = vDataSet.Tables[0].Rows[0][0].ToString().Trim();
           }
           return sBJFLMC;
       }


        #region 报价受理、审批界面相关
        /// <summary>
        /// 取销售员信息
        /// </summary>
        public string GetSalesmanInfo()
        {
            // Builds six comma-separated positions: TXY, ZJM, phone, BMID|BM_MC, SYDWID, GSMC. For
            // example, a salesman with no phone and no department gives "A,B,,,,". An empty string
            // is returned when the session user has no active XSY row.
            string sResult = "";
            TDatabase vDataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder vSQL = new SqlBuilder(vDataBase);
            // A null BM_SYDWID becomes 'ZZZZ' so it can be ordered and then recognised below. Only
            // the first row after ordering is used.
            vSQL.Add(" select XSY_TXY,XSY_ZJM,XSY_SJ,XSY_DH,XSY_BMID,BM_MC,isnull(BM_SYDWID,'ZZZZ') as BM_SYDWID,GS_GSMC from XSY ");
            vSQL.Add(" left join BM on BM_BMID = XSY_BMID ");
            vSQL.Add(" left join GS on GS_SYDWID = BM_SYDWID ");
            vSQL.Add(" where 1=1 and ISNULL(XSY_TYBZ,'N') <> 'Y' and XSY_GH = :XSY_GH ");
            vSQL.Add(" order by BM_SYDWID ");
            // Rows are matched on the session user id; a null id is sent as an empty string.
            vSQL.ParamByName("XSY_GH").Value = tSession.UserId ?? string.Empty;
            DataSet vDataSet = vDataBase.OpenDataSet(vSQL);
            if (vDataSet.Tables[0].Rows.Count > 0)
            {
                sResult = vDataSet.Tables[0].Rows[0]["XSY_TXY"].ToString().Trim() + "," + vDataSet.Tables[0].Rows[0]["XSY_ZJM"].ToString().Trim();
                if (!string.IsNullOrEmpty(vDataSet.Tables[0].Rows[0]["XSY_SJ"].ToString().Trim()))
                    sResult += "," + vDataSet.Tables[0].Rows[0]["XSY_SJ"].ToString().Trim() + ",";
                else if (!string.IsNullOrEmpty(vDataSet.Tables[0].Rows[0]["XSY_DH"].ToString().Trim()))
                    sResult += "," + vDataSet.Tables[0].Rows[0]["XSY_DH"].ToString().Trim() + ",";
                else
                    sResult += ",,";
                if (string.IsNullOrEmpty(vDataSet.Tables[0].Rows[0]["XSY_BMID"].ToString().Trim()))
                    sResult += ",";
                else
                    sResult += vDataSet.Tables[0].Rows[0]["XSY_BMID"].ToString().Trim() + "|" + vDataSet.Tables[0].Rows[0]["BM_MC"].ToString().Trim() + ",";
                // 'ZZZZ' is handled like a missing company, so the trailing fields stay empty.
                if (string.IsNullOrEmpty(vDataSet.Tables[0].Rows[0]["BM_SYDWID"].ToString().Trim()) || vDataSet.Tables[0].Rows[0]["BM_SYDWID"].ToString().Trim().Equals("ZZZZ"))
                    sResult +=  ",";
                else
                    sResult += vDataSet.Tables[0].Rows[0]["BM_SYDWID"].ToString().Trim() + "," + vDataSet.Tables[0].Rows[0]["GS_GSMC"].ToString().Trim();
            }
            return sResult;
        }

        /// <summary>
        ///     获取基价表ID
        /// </summary>
        /// <param name="sBJFLID"></param>
        /// <param name="sBJRQ"></param>
        /// <returns></returns>
        public string GetJGBID(string sBJFLID, string sBJRQ)
        {
            // Returns the first key enumerated from the lookup, or an empty string when the
            // dictionary is empty. Any other keys are ignored.
            string sJGBID = "";
            Dictionary<string,string> dKey = XLBJDUtils.GetJGBIDByXSQYID("", sBJFLID, sBJRQ, "");
            foreach (string zVal in dKey.Keys)
            {
                sJGBID = zVal;
                break;
            }
            return sJGBID;
        }

        /// <summary>
        /// Returns "JGBID,TLJ,TJ,LJ". When the category has neither price-material id, only the
        /// table id (possibly empty) is returned. For example, with no table id, only TBJCLID set
        /// and both prices zero, the result is "XXX,TJ,,".
        /// </summary>
        public string BJFLCHanged(string sBJFLID, string sBJRQ,string sJZBJHS)
        {
            string sReslut = "";
            Dictionary<string, string> dKey = XLBJDUtils.GetJGBIDByXSQYID("", sBJFLID, sBJRQ, "");
            foreach (string zVal in dKey.Keys)
            {
                sReslut = zVal;
                break;
            }

            string sTLJ = "";
            ComponentCategoryInfo zInfo = XLBJDUtils.GetBJFLXX(sBJFLID);
            // The code is chosen by which of TBJCLID and LBJCLID is non-empty: both gives "TLJ",
            // only the first gives "TJ", only the second gives "LJ".
            if (!zInfo.XLXSBJFL_TBJCLID.Equals("") && !zInfo.XLXSBJFL_LBJCLID.Equals(""))
                sTLJ = "TLJ";
            else if (!zInfo.XLXSBJFL_TBJCLID.Equals("") && zInfo.XLXSBJFL_LBJCLID.Equals(""))
                sTLJ = "TJ";
            else if (zInfo.XLXSBJFL_TBJCLID.Equals("") && !zInfo.XLXSBJFL_LBJCLID.Equals(""))
                sTLJ = "LJ";

            if (!sTLJ.Equals(""))
            {
                if (sReslut.Trim().Equals(""))
                {
                    // "XXX" holds the first position when no table id was found, so callers can
                    // still split by position.
                    sReslut = sReslut + "XXX," + sTLJ;
                }
                else
                    sReslut = sReslut + "," + sTLJ;
                // The lookup must contain "TJ" and "LJ" keys. sJZBJHS "Y" passes true.
                Dictionary<string, string> dBJCLXX = XLBJDInfo.GetTLJByRQ(sBJRQ, sBJFLID, sJZBJHS.Equals("Y"));
                // A zero or unparsable price gives an empty field. Otherwise the price is rounded
                // to BJCLPriceDecimal places and passed to strPadRight with the same count.
                string sTJ=CMISproConvert.StrToFloat(dBJCLXX["TJ"], 0)==0?"":strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(dBJCLXX["TJ"], 0), XLBJDUtils.BJCLPriceDecimal)), XLBJDUtils.BJCLPriceDecimal);
                string sLJ = CMISproConvert.StrToFloat(dBJCLXX["LJ"], 0) == 0 ? "" : strPadRight(Convert.ToString(NumberUtils.RoundX(CMISproConvert.StrToFloat(dBJCLXX["LJ"], 0), XLBJDUtils.BJCLPriceDecimal)), XLBJDUtils.BJCLPriceDecimal);
                sReslut = sReslut + "," + sTJ + "," + sLJ;
            }
            return sReslut;
        }

        /// <summary>
        /// 根据报价单ID获取报价单明细的信息
        /// </summary>
        /// <param name="sBJDID"></param>
        public BraraRia.N_MODEL.ModelBase.InfoList<QuoteItemInfo> GetXSBJSPMXInfoList(string sBJDID)
        {
            // Maps each detail row of sBJDID to a QuoteItemInfo whose properties are all set as
            // formatted strings.
            BraraRia.N_MODEL.ModelBase.InfoList<QuoteItemInfo> oInfoList = new BraraRia.N_MODEL.ModelBase.InfoList<QuoteItemInfo>();
            string sSQL = "select XLXSBJDMX_BJDID, XLXSBJDMX_XH, XLXSBJDMX_BJCP, XLXSBJDMX_BJSL, XLXSBJDMX_CPBJ,XLXSBJDMX_TZQBJJE,XLXSBJDMX_JLDW,XLXSBJDMX_BZ " +
                          " from XLXSBJDMX where XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID order by XLXSBJDMX_XSSX,XLXSBJDMX_XH";
            // XLXSBJDMX_JLDW is selected but left out of this list; it is only appended to the
            // quantity. Each name here must match a settable string property of QuoteItemInfo.
            string sFieldList = "XLXSBJDMX_BJDID,XLXSBJDMX_XH,XLXSBJDMX_BJCP,XLXSBJDMX_BJSL,XLXSBJDMX_CPBJ,XLXSBJDMX_TZQBJJE,XLXSBJDMX_BZ";

            TDatabase vDataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder vSQL = new SqlBuilder(vDataBase);
            vSQL.Clear();
            vSQL.Add(sSQL);
            vSQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID ?? string.Empty;
            DataSet vDataSet = vDataBase.OpenDataSet(vSQL);
            // Rows arrive ordered by XSSX, then XH, and keep that order in the list.
            for (int zDex = 0; zDex < vDataSet.Tables[0].Rows.Count; zDex++)
            {
                QuoteItemInfo zInfo = new QuoteItemInfo();
                string[] zFields = sFieldList.Split(',');
                foreach (string zFieldName in zFields)
                {
                    string sJLDW = vDataSet.Tables[0].Rows[zDex]["XLXSBJDMX_JLDW"].ToString().Trim();
                    string sFieldValue = vDataSet.Tables[0].Rows[zDex][zFieldName.Trim()].ToString().Trim();
                    if (zFieldName.Trim().Equals("XLXSBJDMX_BJSL"))
                    {
                        // The quantity is formatted by Mround with 3 decimals, and the unit text
                        // follows it with no separator.
                        sFieldValue = Mround(sFieldValue, 3) + sJLDW;
                    }
                    else if (zFieldName.Trim().Equals("XLXSBJDMX_CPBJ"))
                    {
                        sFieldValue = Mround(sFieldValue, 4);
                    }
                    else if (zFieldName.Trim().Equals("XLXSBJDMX_TZQBJJE"))
                    {
                        sFieldValue = Mround(sFieldValue, 2);
                    }
                    // Reflection sets the property named by the field, so renaming a property or a
                    // field breaks this line at run time.
                    zInfo.GetType().GetProperty(zFieldName.Trim()).SetValue(zInfo, sFieldValue, null);
                }
                oInfoList.Infos.Add(zInfo);
            }
            return oInfoList;
        }
        #endregion
    }
}
