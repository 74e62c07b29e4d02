/*
 * Generates a cable sales quotation from a sales contract's lines, identified by a handover id,
 * and deletes such a quotation again. CreateXLXSBJD checks its inputs and refuses a second
 * quotation for the same contract, then hands off to GetXSHTToBJD. GetXSHTToBJD reads the contract
 * lines and, in one ERP transaction, writes the quote header, material price rows and detail rows.
 * It then runs the quote calculations, forces the contract's own prices and factors onto the
 * result, and writes the calculated prices back to the contract lines. All helpers share one
 * TDatabase and one SqlBuilder, and each clears the builder before composing its own statement, so
 * their calls must not interleave. Failures reach the caller as an OperationResult or DeleteResult
 * with Success false, not as exceptions.
 */
using static BraraRia.CableSalesQuote.Mac;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPROAS.Web.AjaxServices;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW.UTILITIES;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_PUBLIC;
using Newtonsoft.Json;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class XSHTKHJGJSService
    {

        /// <summary>
        /// Builds a quotation for handover id sJJDID dated sRQ, using copper price fTJ and
        /// aluminium price fLJ. It returns Success false with a message if an input is empty, a
        /// quotation of type 'HT' already exists for the contract, or any later step throws. After
        /// a successful commit, ErrorMessage may still carry a list of lines with non-positive
        /// prices while Success stays true.
        /// </summary>
        [AjaxMethod(AuthRequried = false)]
        public static OperationResult CreateXLXSBJD(string sJJDID,
                                             string sRQ,
                                             double fTJ,
                                             double fLJ,
                                             string sUserID
            )
        {

            MacLog.TraceFormat(String.Format("销售合同生成报价单服务-------------------"));
            // Logs the operator as "id|name", with the name taken from the staff directory lookup
            // by job number.
            MacLog.TraceFormat(String.Format("操作人:{0}---------------",
                sUserID+"|"+ StaffDirectory.GetRYXXByGH(sUserID).XM));
            MacLog.TraceFormat(String.Format("开始时间:{0}---------------",
                DateTime.Now.ToString().Trim()));

            MacLog.TraceFormat(String.Format("交接单编码:{0}---------------",
                sJJDID));
            MacLog.TraceFormat(String.Format("日期:{0}---------------",
                sRQ));
            MacLog.TraceFormat(String.Format("铜价:{0}---------------",
                fTJ.ToString().Trim()));
            MacLog.TraceFormat(String.Format("铝价:{0}---------------",
                fLJ.ToString().Trim()));
            // Start time for the total elapsed seconds logged just before returning.
            DateTime dKS = DateTime.Now;

            OperationResult objOut = new OperationResult();
            objOut.Success = true;
            objOut.ErrorMessage = "";

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            string sBJDID = "";
            try
            {
                if (sJJDID.Equals(""))
                {
                    throw new Exception("交接单编码为空，不允许生成报价单记录！");
                }

                if (sRQ.Equals(""))
                {
                    throw new Exception("日期为空，不允许生成报价单记录！");
                }

                SQL.Clear();
                // This duplicate check runs before GetXSHTToBJD opens its transaction. One
                // existing header whose business type is 'HT' and whose business number equals the
                // handover id is enough to block generation.
                SQL.Add("select XLXSBJD_BJDID from XLXSBJD where XLXSBJD_YWLX='HT' and XLXSBJD_YWDH=:sJJDID ");
                SQL.ParamByName("sJJDID").Value = sJJDID;
                DataSet dsData = dberp.OpenDataSet(SQL);
                if (dsData.Tables[0].Rows.Count > 0)
                {
                    objOut.Success = false;
                    objOut.ErrorMessage = "当前合同已生成核价记录，不允许重复生成！";
                }
                else
                {
                    // sBJDID is passed by value and is still empty here; the id that GetBJDID
                    // assigns inside the callee is not seen by this method.
                    GetXSHTToBJD(dberp, SQL, objOut,
                        sBJDID,
                        sJJDID,
                        sRQ,
                        fTJ, fLJ, sUserID);

                }
            }
            catch (Exception ex)
            {
                // This catches the validation exceptions and also the rethrown message from
                // GetXSHTToBJD, which has already rolled its transaction back at that point.
                objOut.Success = false;
                objOut.ErrorMessage = ex.Message.Trim();
            }

            DateTime dJS = DateTime.Now;
            TimeSpan dTotal = dJS - dKS;
            double dTotalMM = dTotal.TotalSeconds;
            MacLog.TraceFormat(String.Format("总计耗时：{0}---------------", dTotalMM.ToString().Trim()));

            MacLog.TraceFormat(String.Format("时间1：{0}---------------", dKS.ToString().Trim()));
            MacLog.TraceFormat(String.Format("时间2：{0}---------------", dJS.ToString().Trim()));

            return objOut;


        }

        /// <summary>
        /// Does the actual generation: it loads the contract lines, then inserts and calculates the
        /// quotation inside one transaction, and afterwards reports lines whose price-table price
        /// is not positive. It throws when the contract has no lines, the quotation category or
        /// price table cannot be resolved, the quote id cannot be obtained, or a calculation
        /// reports an error.
        /// </summary>
        private static void GetXSHTToBJD(TDatabase dberp, SqlBuilder SQL, OperationResult objOUT,
                                        string sBJDID,
                                        string sJJDID,
                                        string sRQ,
                                        double fTJ,
                                        double fLJ,
                                        string sUserGH
            )
        {
            // Stage timestamps. Their differences are logged only when every stage succeeds,
            // because any failure rethrows before the timing block runs.
            DateTime dKS = DateTime.Now;
            DateTime dt2 = DateTime.Now;
            DateTime dt3 = DateTime.Now;
            DateTime dt4= DateTime.Now;
            DateTime dt5 = DateTime.Now;
            DateTime dt6= DateTime.Now;
            DateTime dt7 = DateTime.Now;
            DateTime dt8= DateTime.Now;
            dKS = DateTime.Now;

            SQL.Clear();
            SQL.Add("select  ");
            SQL.Add("    HT_KHIDE,KH_MC,HT_XMMC,HT_SYDWID,HT_XZQHID,HT_XSZRR,HT_LXR,HT_LXDH,'HT' as YWLX,HT_JJDID, ");
            SQL.Add("    HTMX_XH,HTMX_WLID,HTMX_XQSL,HTMX_JLDW,");
            // Prefers the replacement model id from XSBJXHTH over the material's own model id.
            // Because isnull maps a missing mapping row to ' ', both null and blank fall back to
            // XLXLB_XLXHID. For example, material model 'A' mapped to 'B' yields 'B', while an
            // unmapped 'A' stays 'A'.
            SQL.Add("    case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end as XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID");
            SQL.Add("from HTMX");
            SQL.Add("left join HT on HT_JJDID=HTMX_JJDID");
            SQL.Add("left join KH on KH_KHID=HT_KHIDE");
            SQL.Add("left join XSY on XSY_TXY=HT_XSZRR");
            SQL.Add("left join XLXLB on XLXLB_WLID=HTMX_WLID");
            SQL.Add("left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID");
            // Filtering on an HT column means that only lines whose contract header exists are
            // returned, even though HT is left joined.
            SQL.Add("where HT_JJDID=:pJJDID");
            SQL.ParamByName("pJJDID").Value = sJJDID;
            DataSet dt1 = dberp.OpenDataSet(SQL);
            MacLog.TraceFormat(String.Format("dt1：{0}---------------", dKS.ToString().Trim()));
            if (dt1.Tables[0].Rows.Count > 0)
            {
                try
                {
                    // The transaction opens only after contract lines are found. Every insert,
                    // calculation and write-back up to CommitTrans succeeds or rolls back
                    // together.
                    dberp.BeginTrans();
                    dt2 = DateTime.Now;
                    MacLog.TraceFormat(String.Format("dt2：{0}---------------", dt2.ToString().Trim()));
                    string sYWLX = "HT";
                    string sYWDH = sJJDID;
                    double dSL = 0;

                    CMISproSession CMISproSession = null;

                    // The converted date serves as the application date, the quote date and the
                    // date used when choosing the price table.
                    string sSQRQ = CMISproConvert.ConvertDate(sRQ);
                    string sBJFLID = GetBJFLID();
                    // The sales region id stays empty; it is passed that way to the price-table
                    // lookup and stored that way in the header.
                    string sXSQYID = "";
                    string sXZQHID = dt1.Tables[0].Rows[0]["HT_XZQHID"].ToString().Trim();
                    string sJGBID = "";
                    string sKH = dt1.Tables[0].Rows[0]["KH_MC"].ToString().Trim();
                    string sXSJLMC = dt1.Tables[0].Rows[0]["HT_XSZRR"].ToString().Trim();
                    string sXSJLMC1 = "";
                    string sXSBMID1 = "";
                    // Resolves the contract's sales owner in XSY. sXSJLMC1 receives the superior's
                    // name and sXSBMID1 the department, and both stay empty when no salesperson
                    // row matches.
                    GetXSYXX(dberp, SQL, sXSJLMC, ref sXSJLMC1, ref sXSBMID1);
                    string sSYDWID = dt1.Tables[0].Rows[0]["HT_SYDWID"].ToString().Trim();

                    if (sBJFLID.Equals(""))
                    {
                        throw new Exception("报价分类为空！请至【100860062|销售报价业务配置】模块进行设置！");
                    }

                    Dictionary<string, string> dicJGB = new Dictionary<string, string>();
                    // Only the first key that the enumeration yields is kept as the price table;
                    // any further keys are ignored. An empty dictionary leaves sJGBID empty and
                    // triggers the exception below.
                    dicJGB = XLBJDUtils.GetJGBIDByXSQYID("", sBJFLID, sSQRQ, sXSQYID);
                    foreach (KeyValuePair<string, string> kvp in dicJGB)
                    {
                        if (sJGBID.Equals(""))
                        {
                            sJGBID = kvp.Key;
                        }
                    }

                    if (sJGBID.Equals(""))
                    {
                        throw new Exception("价格表为空！请至【100860001|线缆销售报价价格表】模块检查是否存在可用价格表！");
                    }

                    string sBJDErr = string.Empty;
                    // Fills sBJDID from the region, category and using unit. A non-empty error
                    // string aborts the whole transaction.
                    XLBJDUtils.GetBJDID(sXZQHID, sBJFLID, sSYDWID, ref sBJDID, ref sBJDErr);
                    if (!string.IsNullOrEmpty(sBJDErr))
                    {
                        throw new Exception(sBJDErr);
                    }

                    dt3 = DateTime.Now;
                    MacLog.TraceFormat(String.Format("dt3：{0}---------------", dt3.ToString().Trim()));

                    // The requester and maintainer fields come from the current web session's
                    // user, not from the job number the caller passed in.
                    CMISproSession = getSession();

                    SQL.Clear();

                    SQL.Add("insert into XLXSBJD ");
                    SQL.Add("       ( ");
                    SQL.Add("           XLXSBJD_BJDID,XLXSBJD_CLHQJGBID,");
                    SQL.Add("           XLXSBJD_BJFLID,XLXSBJD_XSQYID,XLXSBJD_XZQHID,");
                    SQL.Add("           XLXSBJD_SYDWID,XLXSBJD_XSJLMC,XLXSBJD_TXY,XLXSBJD_XSBMID, ");
                    SQL.Add("           XLXSBJD_KHLXR,XLXSBJD_LXDH,XLXSBJD_JZBJHS,");
                    SQL.Add("           XLXSBJD_TJ,XLXSBJD_LJ,");
                    SQL.Add("           XLXSBJD_SQR,XLXSBJD_SQRGH,XLXSBJD_SQRID,XLXSBJD_SQRQ,");
                    SQL.Add("           XLXSBJD_BJRQ, XLXSBJD_JGBID, ");
                    SQL.Add("           XLXSBJD_YWLX,XLXSBJD_YWDH,XLXSBJD_WPID, ");
                    SQL.Add("           XLXSBJD_WHRID,XLXSBJD_WHR,XLXSBJD_WHSJ ,XLXSBJD_XMMC, XLXSBJD_KH");
                    SQL.Add("       ) ");
                    SQL.Add("  values ");
                    SQL.Add("       ( ");
                    SQL.Add("           :XLXSBJD_BJDID,:XLXSBJD_CLHQJGBID,");
                    SQL.Add("           :XLXSBJD_BJFLID,:XLXSBJD_XSQYID,:XLXSBJD_XZQHID,");
                    SQL.Add("           :XLXSBJD_SYDWID,:XLXSBJD_XSJLMC,:XLXSBJD_TXY,:XLXSBJD_XSBMID, ");
                    SQL.Add("           :XLXSBJD_KHLXR,:XLXSBJD_LXDH,:XLXSBJD_JZBJHS,");
                    SQL.Add("           :XLXSBJD_TJ,:XLXSBJD_LJ,");
                    SQL.Add("           :XLXSBJD_SQR,:XLXSBJD_SQRGH,:XLXSBJD_SQRID,:XLXSBJD_SQRQ,");
                    SQL.Add("           :XLXSBJD_BJRQ, :XLXSBJD_JGBID,");
                    SQL.Add("           :XLXSBJD_YWLX,:XLXSBJD_YWDH,'ZZZZ', ");
                    SQL.Add("           :XLXSBJD_WHRID,:XLXSBJD_WHR,:XLXSBJD_WHSJ ,:XLXSBJD_XMMC ,:XLXSBJD_KH");
                    SQL.Add("       ) ");
                    SQL.ParamByName("XLXSBJD_BJDID").Value = sBJDID;
                    // If the category has at least one row in XLXSBJFLBJRHQCL, the header stores a
                    // fixed marker instead of the price table id. Single quotes in the category id
                    // are doubled so the literal stays intact inside the formatted query.
                    if (CMISproDataBase.ExistsRecord("DBERP",
                        string.Format(@"select top 1 XLXSBJFLBJRHQCL_BJCLID from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID='{0}'", sBJFLID.Replace("'", "''"))))
                    {
                        SQL.ParamByName("XLXSBJD_CLHQJGBID").Value = @"ZZZZZZZZ";
                    }
                    else
                    {
                        SQL.ParamByName("XLXSBJD_CLHQJGBID").Value = sJGBID;
                    }
                    SQL.ParamByName("XLXSBJD_BJFLID").Value = sBJFLID;
                    SQL.ParamByName("XLXSBJD_XSQYID").Value = sXSQYID;
                    SQL.ParamByName("XLXSBJD_XZQHID").Value = sXZQHID;
                    SQL.ParamByName("XLXSBJD_SYDWID").Value = sSYDWID;
                    SQL.ParamByName("XLXSBJD_XSJLMC").Value = sXSJLMC1;
                    SQL.ParamByName("XLXSBJD_TXY").Value = sXSJLMC;
                    SQL.ParamByName("XLXSBJD_XSBMID").Value = sXSBMID1;
                    SQL.ParamByName("XLXSBJD_KH").Value = sKH;
                    SQL.ParamByName("XLXSBJD_KHLXR").Value = "";
                    SQL.ParamByName("XLXSBJD_LXDH").Value = "";
                    SQL.ParamByName("XLXSBJD_JZBJHS").Value = "Y";
                    SQL.ParamByName("XLXSBJD_TJ").Value = fTJ;
                    SQL.ParamByName("XLXSBJD_LJ").Value = fLJ;
                    SQL.ParamByName("XLXSBJD_SQR").Value = CMISproSession.UserName;
                    SQL.ParamByName("XLXSBJD_SQRGH").Value = CMISproSession.UserId;
                    // The requester's staff id is looked up by the session user's job number.
                    SQL.ParamByName("XLXSBJD_SQRID").Value = StaffDirectory.GetRYXXByGH(CMISproSession.UserId).RYID;
                    SQL.ParamByName("XLXSBJD_SQRQ").Value = sSQRQ;
                    SQL.ParamByName("XLXSBJD_BJRQ").Value = sSQRQ;
                    SQL.ParamByName("XLXSBJD_JGBID").Value = sJGBID;
                    SQL.ParamByName("XLXSBJD_YWLX").Value = sYWLX;
                    SQL.ParamByName("XLXSBJD_YWDH").Value = sYWDH;
                    SQL.ParamByName("XLXSBJD_WHRID").Value = CMISproSession.UserId;
                    SQL.ParamByName("XLXSBJD_WHR").Value = CMISproSession.UserName;
                    SQL.ParamByName("XLXSBJD_WHSJ").Value = DateTime.Now;
                    SQL.ParamByName("XLXSBJD_XMMC").Value = dt1.Tables[0].Rows[0]["HT_XMMC"].ToString().Trim();
                    dberp.ExecSQL(SQL);
                    dt4 = DateTime.Now;
                    MacLog.TraceFormat(String.Format("dt4：{0}---------------", dt4.ToString().Trim()));


                    // The category object supplies the price source and the copper and aluminium
                    // method ids. These, together with fTJ and fLJ, drive the material price rows
                    // that InsertXLXSBJDCLHQ_WLHQ writes for this quote.
                    QuotationCategory objXLXSBJFL = new QuotationCategory(sBJFLID);
                    XLBJDUtils.InsertXLXSBJDCLHQ_WLHQ(dberp, SQL,
                        objXLXSBJFL.QuotePriceSource, sBJDID,
                        sSQRQ, true,
                        objXLXSBJFL.sTBJCLID, objXLXSBJFL.sLBJCLID,
                        fTJ, fLJ,
                        CMISproSession.UserName, CMISproSession.UserId, sJGBID);

                    dt5 = DateTime.Now;
                    MacLog.TraceFormat(String.Format("dt5：{0}---------------", dt5.ToString().Trim()));

                    string sXLXHID = "";
                    string sXLGGID = "";
                    string sXLBZID = "";
                    string sDYDJID = "";
                    string sJLDW = "";
                    double dXQSL = 0;
                    string sWLID = "";
                    // The same value drives two calls: UpdateXDXLBZID receives iXZBS - 1 (0) and
                    // CalcBJDMXAfterIns receives iXZBS (1).
                    int iXZBS = 1;
                    string sErr = "";

                    // This option is passed to GetStaXLGGID to turn each line's spec id into the
                    // standard spec id stored on the detail row.
                    string VW007 = CMISproSession.GetOption(102579000, "XLJGU007");

                    SQL.Clear();
                    // The insert is built once and re-executed for each contract line. Every
                    // parameter is therefore reassigned on each pass; any one left unset would
                    // silently carry over the previous line's value.
                    SQL.Add(" insert into XLXSBJDMX( ");
                    SQL.Add("      XLXSBJDMX_BJDID, XLXSBJDMX_XH, XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, ");
                    SQL.Add("      XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJDMX_XLYSID,XLXSBJDMX_BJCP,XLXSBJDMX_BJCPSD,XLXSBJDMX_WGCPBZ, ");
                    SQL.Add("      XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSBJDMX_BJSDBZ,XLXSBJDMX_XDXLXHID,XLXSBJDMX_XDXLBZID, ");
                    SQL.Add("      XLXSBJDMX_DZSC,XLXSBJDMX_WHR,XLXSBJDMX_WHRID,XLXSBJDMX_WHSJ,");
                    SQL.Add("      XLXSBJDMX_YWLX,XLXSBJDMX_YWDH,XLXSBJDMX_YWXH,XLXSBJDMX_WLID, ");
                    SQL.Add("      XLXSBJDMX_BZ) ");
                    SQL.Add(" values(");
                    SQL.Add("      :XLXSBJDMX_BJDID, :XLXSBJDMX_XH, :XLXSBJDMX_XSSX, :XLXSBJDMX_XLXHID, :XLXSBJDMX_XLGGID, ");
                    SQL.Add("      :XLXSBJDMX_XLBZID, isnull(:XLXSBJDMX_DYDJID,' '), :XLXSBJDMX_XLYSID, :XLXSBJDMX_BJCP, :XLXSBJDMX_BJCPSD,:XLXSBJDMX_WGCPBZ, ");
                    SQL.Add("      :XLXSBJDMX_JLDW, :XLXSBJDMX_BJSL,:XLXSBJDMX_BJSDBZ,:XLXSBJDMX_XDXLXHID,:XLXSBJDMX_XDXLBZID, ");
                    SQL.Add("      :XLXSBJDMX_DZSC,:XLXSBJDMX_WHR, :XLXSBJDMX_WHRID, :XLXSBJDMX_WHSJ,");
                    SQL.Add("      :XLXSBJDMX_YWLX,:XLXSBJDMX_YWDH,:XLXSBJDMX_YWXH,:XLXSBJDMX_WLID, ");
                    SQL.Add("      :XLXSBJDMX_BZ)");
                    for (int i = 0; i < dt1.Tables[0].Rows.Count; i++)
                    {
                        sXLXHID = dt1.Tables[0].Rows[i]["XLXLB_XLXHID"].ToString().Trim();
                        sXLGGID = XLBJDUtils.GetStaXLGGID(dt1.Tables[0].Rows[i]["XLXLB_XLGGID"].ToString().Trim(), VW007);
                        sXLBZID = dt1.Tables[0].Rows[i]["XLXLB_XLBZID"].ToString().Trim();
                        sDYDJID = dt1.Tables[0].Rows[i]["XLXLB_DYDJID"].ToString().Trim();
                        sJLDW = dt1.Tables[0].Rows[i]["HTMX_JLDW"].ToString().Trim();
                        sWLID = dt1.Tables[0].Rows[i]["HTMX_WLID"].ToString().Trim();
                        dXQSL = CMISproConvert.StrToFloat(dt1.Tables[0].Rows[i]["HTMX_XQSL"].ToString().Trim());
                        // dSL holds the contract line number HTMX_XH, not a quantity. It is stored
                        // as YWXH and is the key that later updates use to join detail rows back
                        // to their contract lines.
                        dSL = CMISproConvert.StrToFloat(dt1.Tables[0].Rows[i]["HTMX_XH"].ToString().Trim());

                        SQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
                        SQL.ParamByName("XLXSBJDMX_XH").Value = i + 1;
                        SQL.ParamByName("XLXSBJDMX_XSSX").Value = i + 1;
                        if (sXLXHID.Equals(""))
                        {
                            SQL.ParamByName("XLXSBJDMX_XLXHID").Value = "/";
                        }
                        else
                        {
                            SQL.ParamByName("XLXSBJDMX_XLXHID").Value = sXLXHID;
                        }

                        if (sXLGGID.Equals(""))
                        {
                            SQL.ParamByName("XLXSBJDMX_XLGGID").Value = "/";
                        }
                        else
                        {
                            SQL.ParamByName("XLXSBJDMX_XLGGID").Value = sXLGGID;
                        }

                        if (sXLXHID.Equals("") || sXLGGID.Equals(""))
                        {
                            SQL.ParamByName("XLXSBJDMX_BZ").Value =
                                @"【" + sYWDH + @"|" + dSL + @"】" + sWLID;
                        }
                        else
                        {
                            SQL.ParamByName("XLXSBJDMX_BZ").Value = "";
                        }

                        // The ordered model copies the value just stored, so it also becomes "/"
                        // when the model is missing.
                        SQL.ParamByName("XLXSBJDMX_XDXLXHID").Value = SQL.ParamByName("XLXSBJDMX_XLXHID").Value;
                        SQL.ParamByName("XLXSBJDMX_XDXLBZID").Value = sXLBZID;
                        SQL.ParamByName("XLXSBJDMX_XLBZID").Value = sXLBZID;
                        SQL.ParamByName("XLXSBJDMX_DYDJID").Value = sDYDJID;
                        SQL.ParamByName("XLXSBJDMX_XLYSID").Value = dt1.Tables[0].Rows[i]["XLXLB_XLYSID"].ToString().Trim();
                        // The product key is built from the raw, possibly empty model and spec
                        // ids, not from the "/" placeholders.
                        SQL.ParamByName("XLXSBJDMX_BJCP").Value = XLBJDUtils.BuildProductGroupKey(sXLXHID, sXLGGID, sDYDJID);
                        SQL.ParamByName("XLXSBJDMX_BJCPSD").Value = "N";
                        SQL.ParamByName("XLXSBJDMX_WGCPBZ").Value = "N";

                        SQL.ParamByName("XLXSBJDMX_JLDW").Value = sJLDW;
                        SQL.ParamByName("XLXSBJDMX_BJSL").Value = dXQSL;
                        SQL.ParamByName("XLXSBJDMX_BJSDBZ").Value = "N";

                        // The per-line discount flag depends only on the line's standard id.
                        if (XLBJDUtils.IsAutoDiscounted(sXLBZID))
                        {
                            SQL.ParamByName("XLXSBJDMX_DZSC").Value = "Y";
                        }
                        else
                        {
                            SQL.ParamByName("XLXSBJDMX_DZSC").Value = "N";
                        }

                        SQL.ParamByName("XLXSBJDMX_WHR").Value = CMISproSession.UserName;
                        SQL.ParamByName("XLXSBJDMX_WHRID").Value = CMISproSession.UserId;
                        SQL.ParamByName("XLXSBJDMX_WHSJ").Value = DateTime.Now;

                        SQL.ParamByName("XLXSBJDMX_YWLX").Value = sYWLX;
                        SQL.ParamByName("XLXSBJDMX_YWDH").Value = sYWDH;
                        SQL.ParamByName("XLXSBJDMX_YWXH").Value = dSL;
                        SQL.ParamByName("XLXSBJDMX_WLID").Value = sWLID;
                        dberp.ExecSQL(SQL);

                    }

                    dt6 = DateTime.Now;
                    MacLog.TraceFormat(String.Format("dt6：{0}---------------", dt6.ToString().Trim()));

                    // These steps run only after every detail row exists. The standard ids are
                    // updated first, then the spec history is synced, then the lines are
                    // calculated. sErr is passed by ref to both UpdateXDXLBZID and the calculation
                    // and is tested once afterwards.
                    XLBJDUtils.UpdateXDXLBZID(dberp, SQL, sBJDID, "", iXZBS - 1, ref sErr);

                    XLBJDUtils.SyncSpecHistoryByQuoteDetail(dberp, CMISproSession, sBJDID);

                    XLBJDCalcUtils.CalcBJDMXAfterIns(dberp, SQL, sBJDID, iXZBS,
                        CMISproSession.GetOption(100860000, "BJU002"), CMISproSession.GetOption(100860000, "BJU003"), CMISproSession.GetOption(100860000, "BJU018"),
                        CMISproSession.UserId, CMISproSession.UserName, ref sErr);

                    if (!sErr.Equals(""))
                    {
                        throw new Exception(@"计算异常！异常信息：" + sErr);
                    }

                    SQL.Clear();
                    // Runs after the calculation so that the contract's price-table price and
                    // tax-inclusive price overwrite the calculated ones. Each line is also marked
                    // with source 'SSJGBBJ' and a locked price, and is matched to its contract
                    // line by handover id and YWXH.
                    SQL.Add("update XLXSBJDMX set XLXSBJDMX_JGBBJ=HTMX_JGBJG,XLXSBJDMX_CPBJ=HTMX_HSJG,XLXSBJDMX_BJLY='SSJGBBJ',XLXSBJDMX_BJSDBZ='Y'");
                    SQL.Add("from XLXSBJDMX");
                    SQL.Add("inner join HTMX on HTMX_JJDID=XLXSBJDMX_YWDH and HTMX_XH= XLXSBJDMX_YWXH");
                    SQL.Add("where XLXSBJDMX_YWLX='HT' ");
                    SQL.Add("  and XLXSBJDMX_YWDH=:pYWDH  ");
                    SQL.ParamByName("pYWDH").Value = sJJDID;
                    dberp.ExecSQL(SQL);

                    BidFormConfig objPZ = XLBJDUtils.GetQuotationConfig(100860088);
                    // Only when the config names a target are the contract's adjustment ratio and
                    // customer discount copied into the quote's factor columns.
                    if (!string.IsNullOrEmpty(objPZ.TargetId))
                    {
                        string sTZBLYZID = objPZ.AdjustRatioValueId;
                        string sTZBLYZZLX = objPZ.AdjustRatioValueType;
                        string sKSDYZID = objPZ.CustomerDiscountValueId;
                        string sKSDYZZLX = objPZ.DiscountValueType;

                        SQL.Clear();
                        SQL.Add("update XLXSBJDYZZ0 set ");
                        if (!string.IsNullOrEmpty(sTZBLYZID))
                        {
                            if (sTZBLYZZLX.Equals("相反数"))
                            {
                                // The factor column name is the configured id with "BJ" removed,
                                // so "BJ05" targets XLXSBJDYZZ0_YZZ05. The type 相反数 stores the
                                // negated value, so a ratio of 0.1 is written as -0.1.
                                SQL.Add(string.Format("XLXSBJDYZZ0_YZZ{0}=(-1)*HTMX_TZBL, ", sTZBLYZID.Replace("BJ", "")));
                            }
                            else
                            {
                                SQL.Add(string.Format("XLXSBJDYZZ0_YZZ{0}=HTMX_TZBL, ", sTZBLYZID.Replace("BJ", "")));
                            }
                        }
                        if (!string.IsNullOrEmpty(sKSDYZID))
                        {
                            if (sKSDYZZLX.Equals("相反数"))
                            {
                                SQL.Add(string.Format("XLXSBJDYZZ0_YZZ{0}=(-1)*HTMX_KSD, ", sKSDYZID.Replace("BJ", "")));
                            }
                            else
                            {
                                SQL.Add(string.Format("XLXSBJDYZZ0_YZZ{0}=HTMX_KSD, ", sKSDYZID.Replace("BJ", "")));
                            }
                        }

                        // This self-assignment ends the SET list, which keeps the statement valid
                        // whether or not either factor id was added with its trailing comma.
                        SQL.Add("XLXSBJDYZZ0_BJDID=XLXSBJDYZZ0_BJDID");
                        SQL.Add("from XLXSBJDYZZ0 ");
                        SQL.Add("    left join XLXSBJDMX on XLXSBJDMX_BJDID=XLXSBJDYZZ0_BJDID and XLXSBJDMX_XH=XLXSBJDYZZ0_XH");
                        SQL.Add("    left join HTMX on HTMX_JJDID=XLXSBJDMX_YWDH and HTMX_XH= XLXSBJDMX_YWXH and XLXSBJDMX_YWLX='HT' ");
                        // The WHERE clause on a detail column limits the update to factor rows
                        // that have a detail line for this contract.
                        SQL.Add(" where XLXSBJDMX_YWDH=:pYWDH ");
                        SQL.ParamByName("pYWDH").Value = sJJDID;
                        dberp.ExecSQL(SQL);

                    }


                    string sYZErr = "";
                    // Recalculates the quote after the factor values changed. It must follow the
                    // factor update, and any error it reports aborts the transaction.
                    XLBJDCalcUtils.CalcAfterBJDYZZChange(dberp, SQL, sBJDID, 1, "",
                        false, false, false,
                        "", DateTime.MinValue, CMISproSession.GetOption(100860000, "BJU002"), CMISproSession.GetOption(100860000, "BJU003"),
                        CMISproSession.UserId, CMISproSession.UserName, ref sYZErr);
                    if (!sYZErr.Equals(""))
                        throw new Exception(sYZErr);

                    SQL.Clear();
                    // Writes the calculated price back onto the contract, with the amount rounded
                    // to 2 places; a price of 12.5 and a quantity of 4 give 50.00. Contract lines
                    // without a matching detail row receive nulls from the left join.
                    SQL.Add("UPDATE HTMX SET HTMX_KHJG=XLXSBJDMX_ZDXJ,HTMX_KHJE=RoundFix(XLXSBJDMX_ZDXJ*HTMX_XQSL,2) ");
                    SQL.Add("FROM HTMX ");
                    SQL.Add("LEFT JOIN XLXSBJDMX ON XLXSBJDMX_YWDH=HTMX_JJDID AND XLXSBJDMX_YWXH=HTMX_XH and XLXSBJDMX_YWLX='HT' ");
                    SQL.Add("WHERE HTMX_JJDID=:pJJDID");
                    SQL.ParamByName("pJJDID").Value = sJJDID;
                    dberp.ExecSQL(SQL);

                    dt7 = DateTime.Now;
                    MacLog.TraceFormat(String.Format("dt7：{0}---------------", dt7.ToString().Trim()));

                    dberp.CommitTrans();
                }
                catch (Exception ex)
                {
                    // Undoes every insert and update made in this transaction, then rethrows with
                    // only the trimmed message, so the caller sees the text but not the original
                    // exception type.
                    dberp.RollbackTrans();
                    throw new Exception(ex.Message.Trim());
                }

                dt8 = DateTime.Now;
                MacLog.TraceFormat(String.Format("dt8：{0}---------------", dt8.ToString().Trim()));
            }
            else
            {
                throw new Exception(@"未找到对应合同信息：" + sJJDID);
            }
            TimeSpan dTotal2 = dt2 - dKS;
            TimeSpan dTotal3 = dt3 - dt2;
            TimeSpan dTotal4 = dt4 - dt3;
            TimeSpan dTotal5 = dt5 - dt4;
            TimeSpan dTotal6 = dt6 - dt5;
            TimeSpan dTotal7 = dt7 - dt6;
            TimeSpan dTotal8 = dt8 - dt7;

            double dTotal2MM = dTotal2.TotalSeconds;
            double dTotal3MM = dTotal3.TotalSeconds;
            double dTotal4MM = dTotal4.TotalSeconds;
            double dTotal5MM = dTotal5.TotalSeconds;
            double dTotal6MM = dTotal6.TotalSeconds;
            double dTotal7MM = dTotal7.TotalSeconds;
            double dTotal8MM = dTotal8.TotalSeconds;
            MacLog.TraceFormat(String.Format("dTotal2耗时：{0}---------------", dTotal2MM.ToString().Trim()));
            MacLog.TraceFormat(String.Format("dTotal3耗时：{0}---------------", dTotal3MM.ToString().Trim()));
            MacLog.TraceFormat(String.Format("dTotal4耗时：{0}---------------", dTotal4MM.ToString().Trim()));
            MacLog.TraceFormat(String.Format("dTotal5耗时：{0}---------------", dTotal5MM.ToString().Trim()));
            MacLog.TraceFormat(String.Format("dTotal6耗时：{0}---------------", dTotal6MM.ToString().Trim()));
            MacLog.TraceFormat(String.Format("dTotal7耗时：{0}---------------", dTotal7MM.ToString().Trim()));
            MacLog.TraceFormat(String.Format("dTotal8耗时：{0}---------------", dTotal8MM.ToString().Trim()));

            // Runs after the commit and only reports problems; the quotation stays saved whatever
            // it finds.
            CheckBJisZoro(dberp, SQL, objOUT, sBJDID);
        }

        /// <summary>
        /// Lists the detail rows of the quote whose price-table price is zero or negative and
        /// writes that list to objOUT.ErrorMessage without touching Success. Rows whose price is
        /// null do not match &lt;= 0 and are not reported.
        /// </summary>
        private static void CheckBJisZoro(TDatabase dberp,SqlBuilder SQL, OperationResult objOUT, string sBJDID)
        {
            SQL.Clear();
            SQL.Add(@" select XLXSBJDMX_YWXH,XLXSBJDMX_JGBBJ,XLXSBJDMX_WLID,XLXSBJDMX_JSYCBZ from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_JGBBJ<=0 ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet dt1 = dberp.OpenDataSet(SQL);
            if (dt1.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, string> dicXHJSYCBZ = new Dictionary<string, string>();
                SQL.Clear();
                // Maps the exception factor ids of module 'JZJ' to their names so that
                // BuildExceptionText can render each row's exception codes readably.
                SQL.Add(@" select XLXSTZYZ_YZID,XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'JZJ' ");
                DataSet dt = dberp.OpenDataSet(SQL);
                if (dt.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Tables[0].Rows)
                    {
                        dicXHJSYCBZ.Add(dr["XLXSTZYZ_YZID"].ToString().Trim(), dr["XLXSTZYZ_YZMC"].ToString().Trim());
                    }
                }
                string sErr = "计算如下物料的价格异常：\n\r";
                foreach (DataRow dr in dt1.Tables[0].Rows)
                {
                    string sItem = "序号" + @dr["XLXSBJDMX_YWXH"].ToString().Trim() + @"，【" + dr["XLXSBJDMX_WLID"].ToString().Trim() + @"】";
                    double dJGBMXBJ = CMISproConvert.StrToFloat(dr["XLXSBJDMX_JGBBJ"].ToString().Trim());
                    // A negative price is explained from the row's stored exception codes, and an
                    // exact zero is reported simply as a zero price.
                    if (dJGBMXBJ < 0)
                    {
                        string sJSYCBZ = dr["XLXSBJDMX_JSYCBZ"].ToString().Trim();
                        sItem = sItem + "\n" + XLBJD_FBJXQList.BuildExceptionText(sJSYCBZ, dicXHJSYCBZ) + "\n\r";
                    }
                    else
                        sItem += "价格为0 \n\r";

                    sErr += sItem;
                }
                MacLog.TraceFormat(String.Format(@"报价单:{0}---------------" + sErr, sBJDID));

                objOUT.ErrorMessage = sErr;
            }

        }
        #region 获取服务器信息
        /// <summary>
        /// 获取当前会话
        /// </summary>
        private static CMISproSession getSession()
        {
            // Returns the session of the current request; its user name, id and options feed the
            // generated rows.
            return CMISproSessionManager.GetCurrentSession();
        }
        /// <summary>
        /// The config's category ids are returned as one string. An empty result makes GetXSHTToBJD
        /// abort before any insert.
        /// </summary>
        private static string GetBJFLID()
        {
            BidFormConfig objPZ = XLBJDUtils.GetQuotationConfig(100860088);
            if (!string.IsNullOrEmpty(objPZ.BidCategoryIds))
                return objPZ.BidCategoryIds;

            return "";
        }

        /// <summary>
        /// Returns the using unit for a job number. A staff row with a blank unit falls back to the
        /// first company row in GS_SYDWID order, and no staff row gives an empty string.
        /// </summary>
        private static string GetSWDWID(TDatabase dberp, SqlBuilder SQL, string sUserGH)
        {
            string sSWDWID = "";
            SQL.Clear();
            SQL.Add("select RSRYJBXX_SYDWID   ");
            SQL.Add("   from RSRYJBXX  ");
            SQL.Add("   where 1=1  ");
            SQL.Add("   and RSRYJBXX_GH = :pGH   ");
            SQL.ParamByName("pGH").Value = sUserGH;
            DataSet dt = dberp.OpenDataSet(SQL);
            if (dt.Tables[0].Rows.Count > 0)
            {
                sSWDWID = dt.Tables[0].Rows[0][0].ToString().Trim();

                if (sSWDWID.Equals(""))
                {
                    SQL.Clear();
                    SQL.Add(" select GS_SYDWID,GS_GSMC from GS where 1=1 order by GS_SYDWID ");
                    dt = dberp.OpenDataSet(SQL);
                    if (dt.Tables[0].Rows.Count > 0)
                    {
                        sSWDWID = dt.Tables[0].Rows[0][0].ToString().Trim();
                    }
                }
            }
            return sSWDWID;
        }

        /// <summary>
        /// Self-joins XSY: row A is the salesperson whose TXY matches sTXY, and row B is that
        /// person's superior found via XSY_SJXSYBH. The ref outputs get B's name and A's department
        /// from the first row, and they keep their incoming values when nothing matches.
        /// </summary>
        private static void GetXSYXX(TDatabase dberp, SqlBuilder SQL, string sTXY, ref string sXSJLMC, ref string sXSBMID)
        {
            SQL.Clear();
            SQL.Add(" select A.XSY_BMID,A.XSY_XSYBH,B.XSY_TXY from XSY A ");
            SQL.Add(" LEFT JOIN XSY B ON B.XSY_XSYBH = A.XSY_SJXSYBH ");
            SQL.Add(" WHERE A.XSY_TXY = :pXSY_TXY ");
            SQL.ParamByName("pXSY_TXY").Value = sTXY;
            DataSet dt = dberp.OpenDataSet(SQL);
            if (dt.Tables[0].Rows.Count > 0)
            {
                sXSJLMC = dt.Tables[0].Rows[0]["XSY_TXY"].ToString().Trim();
                sXSBMID = dt.Tables[0].Rows[0]["XSY_BMID"].ToString().Trim();
            }
        }
        #endregion


        /// <summary>
        /// Deletes the quote header by id and then calls AfterDeleteBJD inside the same
        /// transaction, so both commit or roll back together. An id that matches no header deletes
        /// nothing and still runs AfterDeleteBJD, and any exception comes back as Success false
        /// with its message.
        /// </summary>
        [AjaxMethod(AuthRequried = false)]
        public static DeleteResult DelteXLXSBJD(
                                                string sBJDID
            )
        {
        
            DeleteResult objOut = new DeleteResult();
            objOut.Success = true;
            objOut.ErrorMessage = "";


            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            try
            {
             
                dberp.BeginTrans();

                SQL.Clear();
                SQL.Add("delete from XLXSBJD");
                SQL.Add(" where 1=1");
                SQL.Add("   and XLXSBJD_BJDID = :pBJDID");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);

                // Runs inside the open transaction, so a failure here also restores the header
                // deleted above.
                XLBJDUtils.AfterDeleteBJD(dberp, SQL, sBJDID);

                dberp.CommitTrans();
            }
            catch (Exception ex)
            {
                dberp.RollbackTrans();
                objOut.Success = false;
                objOut.ErrorMessage = ex.Message;
            }

            return objOut;


        }
    }
}
