/*
 * Builds a quote record (header in XLXSBJD, detail rows in XLXSBJDMX) from one sales contract, and
 * deletes such a record with its dependants. CreateXLXSBJD validates input and refuses a contract
 * that already has a record, then GetXSHTToBJD reads the contract lines and writes header,
 * material-source rows and details inside one transaction before running the recalculation
 * helpers. After the commit, CheckBJisZoro reports any detail whose computed price is zero or
 * negative. A single SqlBuilder is passed down through every helper, and each helper clears it
 * before building its own statement. Errors come back to the Ajax caller as Success and
 * ErrorMessage on the result object, not as exceptions.
 */
using System;
using System.Data;
using System.Collections.Generic;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS.Web.AjaxServices;
using BraraRia.N_PUBLIC;
using static BraraRia.CableSalesQuote.Mac;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 销售合同生成报价单
    /// </summary>
    public class XSHTSCBJDService
    {
        /// <summary>
        /// Ajax entry point. It returns a result object in every case it handles: argument, lookup
        /// and database failures inside the try become ErrorMessage with Success false.
        /// </summary>
        [AjaxMethod(AuthRequried = false)]
        public static XSDDSCBJDData CreateXLXSBJD(string sJJDID, string sRQ, double fTJ, double fLJ, string sUserID)
        {
            MacLog.TraceFormat(string.Format("销售合同生成报价单服务-------------------"));
            // This lookup runs before the try block, so a failure while resolving the operator's
            // name is not turned into ErrorMessage and reaches the Ajax caller as an exception.
            MacLog.TraceFormat(string.Format("操作人:{0}---------------", sUserID + "|" + StaffDirectory.GetRYXXByGH(sUserID).XM));
            MacLog.TraceFormat(string.Format("开始时间:{0}---------------", System.DateTime.Now.ToString().Trim()));
            MacLog.TraceFormat(string.Format("交接单编码:{0}---------------", sJJDID));
            MacLog.TraceFormat(string.Format("日期:{0}---------------", sRQ));
            MacLog.TraceFormat(string.Format("铜价:{0}---------------", fTJ.ToString().Trim()));
            MacLog.TraceFormat(string.Format("铝价:{0}---------------", fLJ.ToString().Trim()));
            //记录当前时间
            System.DateTime dTotal1 = System.DateTime.Now;
            // Defaults to success. Later steps either set Success false, or leave it true and put
            // a price warning into ErrorMessage.
            XSDDSCBJDData objOUT = new XSDDSCBJDData();
            objOUT.Success = true;
            objOUT.ErrorMessage = "";
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            // The same builder is reused by the duplicate check, GetXSHTToBJD and all of its
            // helpers. Each use starts with Clear, so nothing may rely on its contents surviving a
            // helper call.
            SqlBuilder SQL = new SqlBuilder(dberp);
            // Stays empty here because the generated ID is produced inside GetXSHTToBJD and is
            // never passed back to this method.
            string sBJDID = "";

            try
            {
                // A null argument makes Equals throw a NullReferenceException inside the try, so
                // it also ends up as ErrorMessage rather than escaping.
                if (sJJDID.Equals(""))
                {
                    throw (new System.Exception("交接单编码为空，不允许生成报价单记录！"));
                }
                if (sRQ.Equals(""))
                {
                    throw (new System.Exception("日期为空，不允许生成报价单记录！"));
                }
                //检查是否已生成报价单，已生成，就报错。未生成，继续生成
                SQL.Clear();
                // A contract counts as already quoted when any header has business type 'HT' and
                // its business number equals this contract ID. That pair is exactly what
                // GetXSHTToBJD writes into XLXSBJD_YWLX and XLXSBJD_YWDH.
                SQL.Add("select XLXSBJD_BJDID from XLXSBJD where XLXSBJD_YWLX='HT' and XLXSBJD_YWDH=:sJJDID ");
                SQL.ParamByName("sJJDID").Value = sJJDID;
                DataSet rds = dberp.OpenDataSet(SQL);
                // A duplicate is reported without throwing, so nothing is written and the timing
                // log below still runs.
                if (rds.Tables[0].Rows.Count > 0)
                {
                    objOUT.Success = false;
                    objOUT.ErrorMessage = "当前合同已生成比价记录，不允许重复生成！";
                }
                else
                {
                    // Any exception from generation, including the rethrow after rollback, is
                    // caught below, and only its trimmed message is kept.
                    GetXSHTToBJD(dberp, SQL, objOUT, sBJDID, sJJDID, sRQ, fTJ, fLJ, sUserID);
                }
                
            }
            catch (Exception e)
            {
                objOUT.Success = false;
                objOUT.ErrorMessage = e.Message.Trim();
            }
            //记录当前时间（结束）
            System.DateTime dTotal2 = System.DateTime.Now;
            // Elapsed seconds for the whole request, logged together with both timestamps.
            TimeSpan dSUB = dTotal2 - dTotal1;
            double dTotal = dSUB.TotalSeconds;
            MacLog.TraceFormat(string.Format("总计耗时：{0}---------------", dTotal.ToString().Trim()));
            MacLog.TraceFormat(string.Format("时间1：{0}---------------", dTotal1.ToString().Trim()));
            MacLog.TraceFormat(string.Format("时间2：{0}---------------", dTotal2.ToString().Trim()));
            return objOUT;
        }

        /// <summary>
        /// 根据合同信息生成比价单
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <param name="objOUT"></param>
        /// <param name="sBJDID"></param>
        /// <param name="sJJDID"></param>
        /// <param name="sRQ"></param>
        /// <param name="fTJ"></param>
        /// <param name="fLJ"></param>
        /// <param name="sUserGH"></param>
        private static void GetXSHTToBJD(TDatabase dberp, SqlBuilder SQL, XSDDSCBJDData objOUT, string sBJDID, string sJJDID, String sRQ, double fTJ, double fLJ, string sUserGH)
        {
            //记录当前时间
            System.DateTime dTotal1 = System.DateTime.Now;
            // Every stage timestamp starts at the method's start time, so the stage durations
            // logged at the end are measured from the moments each stage actually reached.
            System.DateTime dTotal2 = System.DateTime.Now;
            System.DateTime dTotal3 = System.DateTime.Now;
            System.DateTime dTotal4 = System.DateTime.Now;
            System.DateTime dTotal5 = System.DateTime.Now;
            System.DateTime dTotal6 = System.DateTime.Now;
            System.DateTime dTotal7 = System.DateTime.Now;
            System.DateTime dTotal8 = System.DateTime.Now;

            // Query one returns one row per HTMX line of the contract. Header-level values such as
            // customer, region and salesperson are read from row 0 only, because every row joins
            // to the same HT record.
            dTotal1 = System.DateTime.Now;
            //情况1：根据销售合同交接单主表获取对应的信息
            SQL.Clear();
            SQL.Add("select  ");
            SQL.Add("    HT_KHIDE,KH_MC,HT_XMMC,HT_SYDWID,HT_XZQHID,HT_XSZRR,HT_LXR,HT_LXDH,'HT' as YWLX,HT_JJDID, ");
            SQL.Add("    HTMX_XH,HTMX_WLID,HTMX_XQSL,HTMX_JLDW,");
            // A non-blank replacement model from XSBJXHTH overrides the model on the material's
            // XLXLB row. Null is mapped to ' ' first, so a missing mapping falls back to
            // XLXLB_XLXHID.
            SQL.Add("    case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end as XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID");
            SQL.Add("from HTMX");
            SQL.Add("left join HT on HT_JJDID=HTMX_JJDID");
            SQL.Add("left join KH on KH_KHID=HT_KHIDE");
            SQL.Add("left join XSY on XSY_TXY=HT_XSZRR");
            // These are left joins, so a line whose material has no XLXLB row still appears, with
            // null model and spec columns. ToString turns those into empty strings, and the detail
            // loop later replaces them with "/".
            SQL.Add("left join XLXLB on XLXLB_WLID=HTMX_WLID");
            SQL.Add("left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID");
            SQL.Add("where HT_JJDID=:pJJDID");
            SQL.ParamByName("pJJDID").Value = sJJDID;
            DataSet rds = dberp.OpenDataSet(SQL);

            MacLog.TraceFormat(string.Format("dt1：{0}---------------", dTotal1.ToString().Trim()));

            // No HTMX rows for the contract means no transaction is opened and the "not found"
            // exception at the end of this branch is thrown.
            if (rds.Tables[0].Rows.Count > 0)
            {
                try
                {
                    //开启事务
                    dberp.BeginTrans();
                    //记录当前时间
                    dTotal2 = System.DateTime.Now;
                    MacLog.TraceFormat(string.Format("dt2：{0}---------------", dTotal2.ToString().Trim()));

                    string sYWLX = "HT";
                    string sYWDH = sJJDID;
                    //变量定义
                    double fXH = 0;
                    CMISproSession ss = null;
                    // The converted date is stored as both the application date and the quote
                    // date, and it drives the price-table lookup below.
                    string sRQID = CMISproConvert.ConvertDate(sRQ);

                    string sBJFLID = GetBJFLID(dberp, SQL);    //2019年11月12日14:54:50定制需求：根据环境变量获取报价分类
                    string sXSQYID = string.Empty;  //销售区域可不选，默认为空
                    // Taken from the first row only, which is valid because all rows share one HT
                    // header.
                    string sXZQHID = rds.Tables[0].Rows[0]["HT_XZQHID"].ToString().Trim();
                    string sJGBID = "";
                    string sXM = rds.Tables[0].Rows[0]["KH_MC"].ToString().Trim();

                    string sTXY = rds.Tables[0].Rows[0]["HT_XSZRR"].ToString().Trim();
                    string sXSJLMC = "";
                    string sXSBMID = "";
                    // Fills sXSJLMC and sXSBMID only when the salesperson is found; otherwise both
                    // stay empty and are inserted as empty strings.
                    GetXSYXX(dberp, SQL, sTXY, ref sXSJLMC, ref sXSBMID);

                    string sSYDWID = rds.Tables[0].Rows[0]["HT_SYDWID"].ToString().Trim();
                    // An empty category means GetBJFLID found no configuration row, or found a
                    // blank value.
                    if (sBJFLID.Equals(""))
                    {
                        throw (new System.Exception("报价分类为空！请至【100860062|销售报价业务配置】模块进行设置！"));
                    }
                    // 根据报价分类获取价格表ID                          
                    Dictionary<string, string> dicJGB = new Dictionary<string, string>();
                    // Region ID is passed as empty, which is also what the header stores in
                    // XLXSBJD_XSQYID.
                    dicJGB = XLBJDUtils.GetJGBIDByXSQYID("", sBJFLID, sRQID, sXSQYID);
                    // Keeps the first key the dictionary yields and ignores any others, so when
                    // several price tables qualify only one is used.
                    foreach (KeyValuePair<string, string> kvp in dicJGB)
                    {
                        if (sJGBID.Equals(""))
                        {
                            sJGBID = kvp.Key;
                        }
                    }
                    if (sJGBID.Equals(""))
                    {
                        throw (new System.Exception("价格表为空！请至【100860001|线缆销售报价价格表】模块检查是否存在可用价格表！"));
                    }
                    string ep = string.Empty;
                    // Produces the new header ID through sBJDID. A non-empty ep signals failure
                    // and aborts the transaction through the throw below.
                    XLBJDUtils.GetBJDID(sXZQHID, sBJFLID, sSYDWID, ref sBJDID, ref ep);
                    if (!string.IsNullOrEmpty(ep))
                    {
                        throw (new System.Exception(ep));
                    }
                    //记录当前时间
                    dTotal3 = System.DateTime.Now;
                    MacLog.TraceFormat(string.Format("dt3：{0}---------------", dTotal3.ToString().Trim()));
                    // The session supplies the user name and ID for every audit column and the
                    // option values read later, so it must be fetched before the inserts.
                    ss = getSession();
                    //插入报价单主表数据（XLXSBJD）
                    SQL.Clear();
                    SQL.Add("insert into XLXSBJD ");
                    SQL.Add("       ( ");
                    SQL.Add("           XLXSBJD_BJDID,XLXSBJD_CLHQJGBID,");
                    SQL.Add("           XLXSBJD_BJFLID,XLXSBJD_XSQYID,XLXSBJD_XZQHID,");
                    SQL.Add("           XLXSBJD_SYDWID,XLXSBJD_XSJLMC,XLXSBJD_TXY,XLXSBJD_XSBMID, ");
                    //XLXSBJD_KHLXR,XLXSBJD_LXDH 前端不再赋值，插入默认值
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
                    // This helper takes raw SQL text rather than parameters, so the category ID is
                    // embedded with single quotes doubled.
                    if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJFLBJRHQCL_BJCLID from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID='{0}'", sBJFLID.Replace("'", "''"))))
                    {//如果存在比价类型参数，则销售报价比价获取方式ID暂时赋值为“ZZZZZZZZ（默认就没有任何报价获取方式）”
                        SQL.ParamByName("XLXSBJD_CLHQJGBID").Value = "ZZZZZZZZ";
                    }
                    else {//如果不存在比价类型参数，则销售报价比价获取方式ID暂时直接用报价价格表id赋值
                        SQL.ParamByName("XLXSBJD_CLHQJGBID").Value = sJGBID;
                    }
                    SQL.ParamByName("XLXSBJD_BJFLID").Value = sBJFLID;
                    SQL.ParamByName("XLXSBJD_XSQYID").Value = sXSQYID;
                    SQL.ParamByName("XLXSBJD_XZQHID").Value = sXZQHID;
                    SQL.ParamByName("XLXSBJD_SYDWID").Value = sSYDWID;
                    SQL.ParamByName("XLXSBJD_XSJLMC").Value = sXSJLMC;
                    SQL.ParamByName("XLXSBJD_TXY").Value = sTXY;
                    SQL.ParamByName("XLXSBJD_XSBMID").Value = sXSBMID;
                    SQL.ParamByName("XLXSBJD_KH").Value = sXM;
                    SQL.ParamByName("XLXSBJD_KHLXR").Value = "";
                    SQL.ParamByName("XLXSBJD_LXDH").Value = "";
                    SQL.ParamByName("XLXSBJD_JZBJHS").Value = "Y";
                    SQL.ParamByName("XLXSBJD_TJ").Value = fTJ;
                    SQL.ParamByName("XLXSBJD_LJ").Value = fLJ;
                    SQL.ParamByName("XLXSBJD_SQR").Value = ss.UserName;
                    SQL.ParamByName("XLXSBJD_SQRGH").Value = ss.UserId;
                    // Resolves the staff record from the session user's ID, not from the sUserID
                    // argument that CreateXLXSBJD logged.
                    SQL.ParamByName("XLXSBJD_SQRID").Value = StaffDirectory.GetRYXXByGH(ss.UserId).RYID;
                    SQL.ParamByName("XLXSBJD_SQRQ").Value = sRQID;
                    SQL.ParamByName("XLXSBJD_BJRQ").Value = sRQID;
                    SQL.ParamByName("XLXSBJD_JGBID").Value = sJGBID;
                    SQL.ParamByName("XLXSBJD_YWLX").Value = sYWLX;
                    SQL.ParamByName("XLXSBJD_YWDH").Value = sYWDH;
                    SQL.ParamByName("XLXSBJD_WHRID").Value = ss.UserId;
                    SQL.ParamByName("XLXSBJD_WHR").Value = ss.UserName;
                    SQL.ParamByName("XLXSBJD_WHSJ").Value = System.DateTime.Now;
                    SQL.ParamByName("XLXSBJD_XMMC").Value = rds.Tables[0].Rows[0]["HT_XMMC"].ToString().Trim();
                    dberp.ExecSQL(SQL);

                    //记录当前时间
                    dTotal4 = System.DateTime.Now;
                    MacLog.TraceFormat(string.Format("dt4：{0}---------------", dTotal4.ToString().Trim()));
                    //生成主表材料获取方式（线缆价格参数明细）
                    QuotationCategory objXBJFLObj = new QuotationCategory(sBJFLID);
                    // Writes the header's material price-source rows from the category's
                    // configured source and the copper and aluminium prices. The flag true is
                    // passed through to the helper unchanged.
                    XLBJDUtils.InsertXLXSBJDCLHQ_WLHQ(dberp, SQL, objXBJFLObj.QuotePriceSource, sBJDID, sRQID, true
                        , objXBJFLObj.sTBJCLID, objXBJFLObj.sLBJCLID,
                        fTJ, fLJ, ss.UserName, ss.UserId, sJGBID);
                    //记录当前时间
                    dTotal5 = System.DateTime.Now;
                    MacLog.TraceFormat(string.Format("dt5：{0}---------------", dTotal5.ToString().Trim()));
                    //生成主表的物料明细信息（XLXSBJDMX）（2019年11月9日15:59:46定制需求）
                    string sXLXHID = "";
                    string sXLGGDM = "";
                    string sXLBZDM = "";
                    string sDYDJID = "";
                    string sJLDW = "";
                    double fBJSL = 0;
                    string sWLID = "";
                    int ibj = 1;
                    string sError = "";

                    // Read once before the loop; the same option value is handed to GetStaXLGGID
                    // for every line's spec.
                    string texp = ss.GetOption(102579000, "XLJGU007");
                    // The insert text is built once and only its parameters are rebound per row.
                    // Every parameter is therefore assigned on every pass; a new column must be
                    // too, or it would silently keep the previous row's value.
                    SQL.Clear();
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
                    for (int idx = 0; idx < rds.Tables[0].Rows.Count; idx++)
                    {
                        sXLXHID = rds.Tables[0].Rows[idx]["XLXLB_XLXHID"].ToString().Trim();
                        sXLGGDM = XLBJDUtils.GetStaXLGGID(rds.Tables[0].Rows[idx]["XLXLB_XLGGID"].ToString().Trim(), texp);
                        sXLBZDM = rds.Tables[0].Rows[idx]["XLXLB_XLBZID"].ToString().Trim();
                        sDYDJID = rds.Tables[0].Rows[idx]["XLXLB_DYDJID"].ToString().Trim();
                        sJLDW = rds.Tables[0].Rows[idx]["HTMX_JLDW"].ToString().Trim();
                        sWLID = rds.Tables[0].Rows[idx]["HTMX_WLID"].ToString().Trim();
                        // Quantity and line number are parsed from text, so a null column becomes
                        // an empty string before conversion.
                        fBJSL = CMISproConvert.StrToFloat(rds.Tables[0].Rows[idx]["HTMX_XQSL"].ToString().Trim());
                        fXH = CMISproConvert.StrToFloat(rds.Tables[0].Rows[idx]["HTMX_XH"].ToString().Trim());
                        SQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
                        SQL.ParamByName("XLXSBJDMX_XH").Value = idx + 1;
                        SQL.ParamByName("XLXSBJDMX_XSSX").Value = idx + 1;
                        // "/" stands in for a missing model or spec so the detail row still has a
                        // value in those columns.
                        if (sXLXHID.Equals(""))
                        {
                            SQL.ParamByName("XLXSBJDMX_XLXHID").Value = "/";
                        }
                        else
                        {
                            SQL.ParamByName("XLXSBJDMX_XLXHID").Value = sXLXHID;
                        }
                        if (sXLGGDM.Equals(""))
                        {
                            SQL.ParamByName("XLXSBJDMX_XLGGID").Value = "/";
                        }
                        else
                        {
                            SQL.ParamByName("XLXSBJDMX_XLGGID").Value = sXLGGDM;
                        }
                        if (sXLXHID.Equals("") || sXLGGDM.Equals(""))
                        {//需要在明细备注处标上物料ID，以及对应的序号标注【合同编号|序号】
                            SQL.ParamByName("XLXSBJDMX_BZ").Value = "【" + sYWDH + "|" + fXH + "】" + sWLID;
                        }
                        else
                        {
                            SQL.ParamByName("XLXSBJDMX_BZ").Value = "";
                        }
                        // Copies the value already bound above, so the conductor model also
                        // becomes "/" when the model is blank.
                        SQL.ParamByName("XLXSBJDMX_XDXLXHID").Value = SQL.ParamByName("XLXSBJDMX_XLXHID").Value;
                        SQL.ParamByName("XLXSBJDMX_XDXLBZID").Value = sXLBZDM;
                        SQL.ParamByName("XLXSBJDMX_XLBZID").Value = sXLBZDM;
                        SQL.ParamByName("XLXSBJDMX_DYDJID").Value = sDYDJID;
                        SQL.ParamByName("XLXSBJDMX_XLYSID").Value = rds.Tables[0].Rows[idx]["XLXLB_XLYSID"].ToString().Trim();
                        // Built from the raw model and spec values, before any "/" substitution.
                        SQL.ParamByName("XLXSBJDMX_BJCP").Value = XLBJDUtils.BuildProductGroupKey(sXLXHID, sXLGGDM, sDYDJID);
                        SQL.ParamByName("XLXSBJDMX_BJCPSD").Value = "N";
                        SQL.ParamByName("XLXSBJDMX_WGCPBZ").Value = "N";
                        SQL.ParamByName("XLXSBJDMX_JLDW").Value = sJLDW;
                        SQL.ParamByName("XLXSBJDMX_BJSL").Value = fBJSL;
                        SQL.ParamByName("XLXSBJDMX_BJSDBZ").Value = "N";
                        // The auto flag depends only on the line's XLXLB_XLBZID value.
                        if (XLBJDUtils.IsAutoDiscounted(sXLBZDM))
                        {
                            SQL.ParamByName("XLXSBJDMX_DZSC").Value = "Y";
                        }
                        else
                        {
                            SQL.ParamByName("XLXSBJDMX_DZSC").Value = "N";
                        }
                        SQL.ParamByName("XLXSBJDMX_WHR").Value = ss.UserName;
                        SQL.ParamByName("XLXSBJDMX_WHRID").Value = ss.UserId;
                        SQL.ParamByName("XLXSBJDMX_WHSJ").Value = System.DateTime.Now;
                        SQL.ParamByName("XLXSBJDMX_YWLX").Value = sYWLX;
                        SQL.ParamByName("XLXSBJDMX_YWDH").Value = sYWDH;
                        SQL.ParamByName("XLXSBJDMX_YWXH").Value = fXH;
                        SQL.ParamByName("XLXSBJDMX_WLID").Value = sWLID;
                        dberp.ExecSQL(SQL);
                    }
                    //记录当前时间
                    dTotal6 = System.DateTime.Now;
                    MacLog.TraceFormat(string.Format("dt6：{0}---------------", dTotal6.ToString().Trim()));
                    //20170803 根据电缆生产标志同步修改导线型号
                    XLBJDUtils.UpdateXDXLBZID(dberp, SQL, sBJDID, "", ibj - 1, ref sError);
                    //同步价格表线型规格更换表
                    XLBJDUtils.SyncSpecHistoryByQuoteDetail(dberp, ss, sBJDID);
                    //20170803 计算新增物料的导体结构
                    XLBJDCalcUtils.CalcBJDMXAfterIns(dberp, SQL, sBJDID, ibj, ss.GetOption(100860000, "BJU002"), ss.GetOption(100860000, "BJU003")
                        , ss.GetOption(100860000, "BJU018"), ss.UserId, ss.UserName, ref sError);

                    if (!sError.Equals(""))
                    {
                        throw (new System.Exception("计算异常！异常信息：" + sError));
                    }
                    //记录当前时间
                    dTotal7 = System.DateTime.Now;
                    MacLog.TraceFormat(string.Format("dt7：{0}---------------", dTotal7.ToString().Trim()));
                    //20200629 生成的过程中，合同的物料相同的情况下，调价系数不一致情况下，需要同步调价系数到报价单注意此时应该关联到合同主表再关联合同明细
                    SQL.Clear();
                    SQL.Add(" merge into XLXSBJDYZZ0 tar ");
                    SQL.Add(" using ");
                    SQL.Add(" ( ");
                    SQL.Add("     select XLXSBJDMX_XH as BJDXH,XLXSBJDYZZ0_YZZ01 as YZZ01,XLXSBJDYZZ0_YZZ02 as YZZ02,XLXSBJDYZZ0_YZZ03 as YZZ03,XLXSBJDYZZ0_YZZ04 as YZZ04, ");
                    SQL.Add(" XLXSBJDYZZ0_YZZ05 as YZZ05,XLXSBJDYZZ0_YZZ06 as YZZ06,XLXSBJDYZZ0_YZZ07 as YZZ07,XLXSBJDYZZ0_YZZ08 as YZZ08,XLXSBJDYZZ0_YZZ09 as YZZ09,XLXSBJDYZZ0_YZZ10 as YZZ10, ");
                    SQL.Add(" XLXSBJDYZZ0_YZZ11 as YZZ11,XLXSBJDYZZ0_YZZ12 as YZZ12,XLXSBJDYZZ0_YZZ13 as YZZ13,XLXSBJDYZZ0_YZZ14 as YZZ14, ");
                    SQL.Add(" XLXSBJDYZZ0_YZZ15 as YZZ15,XLXSBJDYZZ0_YZZ16 as YZZ16,XLXSBJDYZZ0_YZZ17 as YZZ17,XLXSBJDYZZ0_YZZ18 as YZZ18,XLXSBJDYZZ0_YZZ19 as YZZ19,XLXSBJDYZZ0_YZZ20 as YZZ20 ");
                    SQL.Add(" from HTMX ");//这里应该是报价单明细里面，现在改成了关联合同明细表
                    SQL.Add(" left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID=HTMX_BJDID and XLXSBJDYZZ0_XH=HTMX_BJDXH ");
                    SQL.Add(" left join XLXSBJDMX on XLXSBJDMX_BJDID=:sBJDID and XLXSBJDMX_YWDH=HTMX_JJDID and XLXSBJDMX_YWXH=HTMX_XH and XLXSBJDMX_YWLX='HT' ");
                    // Only contract lines that actually have a previous coefficient row take part.
                    SQL.Add(" where HTMX_JJDID=:sJJDID and isnull(XLXSBJDYZZ0_BJDID,' ')<>' ' ");
                    SQL.Add("     ) sor on (XLXSBJDYZZ0_BJDID=:sBJDID and XLXSBJDYZZ0_XH=BJDXH) ");
                    // There is only a WHEN MATCHED branch, so detail numbers that have no
                    // XLXSBJDYZZ0 row under the new ID are left untouched rather than created.
                    SQL.Add(" when matched then update set XLXSBJDYZZ0_YZZ01=YZZ01,XLXSBJDYZZ0_YZZ02=YZZ02,XLXSBJDYZZ0_YZZ03=YZZ03,XLXSBJDYZZ0_YZZ04=YZZ04,XLXSBJDYZZ0_YZZ05=YZZ05, ");
                    SQL.Add("     XLXSBJDYZZ0_YZZ06=YZZ06,XLXSBJDYZZ0_YZZ07=YZZ07,XLXSBJDYZZ0_YZZ08=YZZ08,XLXSBJDYZZ0_YZZ09=YZZ09,XLXSBJDYZZ0_YZZ10=YZZ10, ");
                    SQL.Add("     XLXSBJDYZZ0_YZZ11=YZZ11,XLXSBJDYZZ0_YZZ12=YZZ12,XLXSBJDYZZ0_YZZ13=YZZ13,XLXSBJDYZZ0_YZZ14=YZZ14,XLXSBJDYZZ0_YZZ15=YZZ15, ");
                    SQL.Add("     XLXSBJDYZZ0_YZZ16=YZZ16,XLXSBJDYZZ0_YZZ17=YZZ17,XLXSBJDYZZ0_YZZ18=YZZ18,XLXSBJDYZZ0_YZZ19=YZZ19,XLXSBJDYZZ0_YZZ20=YZZ20 ");
                    SQL.ParamByName("sBJDID").Value = sBJDID;
                    SQL.ParamByName("sJJDID").Value = sJJDID;
                    dberp.ExecSQL(SQL);
                    //记录当前时间
                    dTotal7 = System.DateTime.Now;
                    MacLog.TraceFormat(string.Format("dt7：{0}---------------", dTotal7.ToString().Trim()));
                    //20170803 主表调价系数变更后计算每天明细 20210625 针对更新调价系数的明细进行计算，否则补有在明细中赋值1的问题
                    string sEXP = "";
                    // Recalculates details after the merged coefficients and must therefore follow
                    // the merge. A non-empty sEXP aborts and rolls back everything written above.
                    XLBJDCalcUtils.CalcAfterBJDYZZChange(dberp, SQL, sBJDID, 1, "", false, false, false, "", DateTime.MinValue
                            , ss.GetOption(100860000, "BJU002"), ss.GetOption(100860000, "BJU003"), ss.UserId, ss.UserName, ref sEXP);

                    if (!sEXP.Equals(""))
                        throw (new System.Exception(sEXP));
                    dberp.CommitTrans();
                }
                catch (Exception e)
                {
                    // Rolls back every write since BeginTrans, then rethrows only the message
                    // text, which CreateXLXSBJD places into ErrorMessage.
                    dberp.RollbackTrans();
                    throw (new Exception(e.Message.Trim()));
                }
                //记录当前时间
                dTotal8 = System.DateTime.Now;
                MacLog.TraceFormat(string.Format("dt8：{0}---------------", dTotal8.ToString().Trim()));


            }
            else
            {
                // Reached only when the contract has no HTMX rows; nothing has been written at
                // this point.
                throw (new Exception("未找到对应合同信息：" + sJJDID));
            }
            //记录当前时间（结束）
            TimeSpan dSUB2 = dTotal2 - dTotal1;
            TimeSpan dSUB3 = dTotal3 - dTotal2;
            TimeSpan dSUB4 = dTotal4 - dTotal3;
            TimeSpan dSUB5 = dTotal5 - dTotal4;
            TimeSpan dSUB6 = dTotal6 - dTotal5;
            TimeSpan dSUB7 = dTotal7 - dTotal6;
            TimeSpan dSUB8 = dTotal8 - dTotal7;
            double dTotal1t2 = dSUB2.TotalSeconds;
            double dTotal2t3 = dSUB3.TotalSeconds;
            double dTotal3t4 = dSUB4.TotalSeconds;
            double dTotal4t5 = dSUB5.TotalSeconds;
            double dTotal5t6 = dSUB6.TotalSeconds;
            double dTotal6t7 = dSUB7.TotalSeconds;
            double dTotal7t8 = dSUB8.TotalSeconds;
            MacLog.TraceFormat(string.Format("dTotal2耗时：{0}---------------", dTotal1t2.ToString().Trim()));
            MacLog.TraceFormat(string.Format("dTotal3耗时：{0}---------------", dTotal2t3.ToString().Trim()));
            MacLog.TraceFormat(string.Format("dTotal4耗时：{0}---------------", dTotal3t4.ToString().Trim()));
            MacLog.TraceFormat(string.Format("dTotal5耗时：{0}---------------", dTotal4t5.ToString().Trim()));
            MacLog.TraceFormat(string.Format("dTotal6耗时：{0}---------------", dTotal5t6.ToString().Trim()));
            MacLog.TraceFormat(string.Format("dTotal7耗时：{0}---------------", dTotal6t7.ToString().Trim()));
            MacLog.TraceFormat(string.Format("dTotal8耗时：{0}---------------", dTotal7t8.ToString().Trim()));
            
            //返回物料价格异常的检查结果
            CheckBJisZoro(dberp, SQL, objOUT, sBJDID);

        }

        /// <summary>
        /// 检查报价价格是否全部有值
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <param name="objOUT"></param>
        /// <param name="sBJDID"></param>
        private static void CheckBJisZoro(TDatabase dberp, SqlBuilder SQL, XSDDSCBJDData objOUT, string sBJDID)
        {
            // Selects details whose table price is zero or negative. Negative and zero values are
            // reported differently below.
            SQL.Clear();
            SQL.Add(" select XLXSBJDMX_YWXH,XLXSBJDMX_JGBBJ,XLXSBJDMX_WLID,XLXSBJDMX_JSYCBZ from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_JGBBJ<=0 ");
            SQL.ParamByName("pBJDID").Value = sBJDID;
            DataSet rRds = dberp.OpenDataSet(SQL);
            // When no price is zero or negative, ErrorMessage keeps the empty value that
            // CreateXLXSBJD set.
            if (rRds.Tables[0].Rows.Count > 0)
            {
                Dictionary<string, string> dicYZ = new Dictionary<string, string>();
                SQL.Clear();
                // Builds an ID-to-name lookup for the 'JZJ' factors, used to turn stored exception
                // codes into readable text. Add throws on a duplicate ID, which would abort this
                // check.
                SQL.Add(" select XLXSTZYZ_YZID,XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'JZJ' ");
                DataSet rds = dberp.OpenDataSet(SQL);
                if (rds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in rds.Tables[0].Rows)
                    {
                        dicYZ.Add(dr["XLXSTZYZ_YZID"].ToString().Trim(), dr["XLXSTZYZ_YZMC"].ToString().Trim());
                    }
                }
                string sXQ = "计算如下物料的价格异常：\n\r";
                foreach (DataRow dr in rRds.Tables[0].Rows)
                {
                    string sTemp = "序号" + dr["XLXSBJDMX_YWXH"].ToString().Trim() + "，【" + dr["XLXSBJDMX_WLID"].ToString().Trim() + "】";
                    double fJGBBJ = CMISproConvert.StrToFloat(dr["XLXSBJDMX_JGBBJ"].ToString().Trim());
                    if (fJGBBJ < 0)
                    {
                        string sJSYCBZ= dr["XLXSBJDMX_JSYCBZ"].ToString().Trim();
                        sTemp = sTemp + "\n" + XLBJD_FBJXQList.BuildExceptionText(sJSYCBZ, dicYZ) + "\n\r";
                    }
                    else
                    {
                        sTemp = sTemp + "价格为0 \n\r";
                    }
                    sXQ = sXQ + sTemp;
                }
                MacLog.TraceFormat(string.Format("报价单:{0}---------------" + sXQ, sBJDID));
                // Success is left true, so the caller receives a saved record together with this
                // warning text.
                objOUT.ErrorMessage = sXQ;
            }

        }

        /// <summary>
        /// Returns the session the request is running under. Its user name and ID fill the audit
        /// columns of every row written.
        /// </summary>
        private static CMISproSession getSession()
        {
            return BraraRia.N_MISPRO.CMISproSessionManager.GetCurrentSession();
        }

        /// <summary>
        /// 根据环境变量获取报价分类
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <returns></returns>
        private static string GetBJFLID(TDatabase dberp, SqlBuilder SQL)
        {
            // Returns the first column of the first row for the fixed module ID, or an empty
            // string when no configuration row exists. The caller turns an empty result into an
            // error.
            SQL.Clear();
            SQL.Add("select XLXSBJPZ_BJFLIDS  ");
            SQL.Add("   from XLXSBJPZ  ");
            SQL.Add("   where 1=1  ");
            SQL.Add("   and XLXSBJPZ_MDID = 100860087  ");
            DataSet rds = dberp.OpenDataSet(SQL);
            if (rds.Tables[0].Rows.Count > 0)
            {
                return rds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return "";
        }
        /// <summary>
        /// 获取受益单位ID
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <returns></returns>
        private static string GetSWDWID(TDatabase dberp, SqlBuilder SQL, string sUserGH)
        {
            // Looks up the staff member's unit by staff number. When the staff row exists but its
            // unit is blank, it falls back to the lowest GS_SYDWID; when no staff row exists, it
            // returns an empty string.
            string sRET = "";
            SQL.Clear();
            SQL.Add("select RSRYJBXX_SYDWID   ");
            SQL.Add("   from RSRYJBXX  ");
            SQL.Add("   where 1=1  ");
            SQL.Add("   and RSRYJBXX_GH = :pGH   ");
            SQL.ParamByName("pGH").Value = sUserGH;
            DataSet rds = dberp.OpenDataSet(SQL);
            if (rds.Tables[0].Rows.Count > 0)
            {
                sRET = rds.Tables[0].Rows[0][0].ToString().Trim();

                if (sRET.Equals(""))
                {
                    SQL.Clear();
                    SQL.Add(" select GS_SYDWID,GS_GSMC from GS where 1=1 order by GS_SYDWID ");
                    rds = dberp.OpenDataSet(SQL);
                    if (rds.Tables[0].Rows.Count > 0)
                    {
                        sRET = rds.Tables[0].Rows[0][0].ToString().Trim();
                    }
                }
            }
            return sRET;
        }
        /// <summary>
        /// 获取销售经理、销售部门
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <param name="sXSJLMC"></param>
        /// <param name="sXSBMID"></param>
        private static void GetXSYXX(TDatabase dberp, SqlBuilder SQL, string sTXY, ref string sXSJLMC, ref string sXSBMID)
        {
            // The self-join finds the salesperson's superior through XSY_SJXSYBH. XSY_TXY is read
            // from the superior, and the department from the salesperson.
            SQL.Clear();
            SQL.Add(" select A.XSY_BMID,A.XSY_XSYBH,B.XSY_TXY from XSY A ");
            SQL.Add(" LEFT JOIN XSY B ON B.XSY_XSYBH = A.XSY_SJXSYBH ");
            SQL.Add(" WHERE A.XSY_TXY = :pXSY_TXY ");
            SQL.ParamByName("pXSY_TXY").Value = sTXY;
            DataSet rds = dberp.OpenDataSet(SQL);
            // When the salesperson is not found, both ref values keep whatever the caller passed
            // in. When there is no superior, the left join yields null and the manager name
            // becomes empty.
            if (rds.Tables[0].Rows.Count > 0)
            {
                sXSJLMC = rds.Tables[0].Rows[0]["XSY_TXY"].ToString().Trim();
                sXSBMID = rds.Tables[0].Rows[0]["XSY_BMID"].ToString().Trim();
            }
        }

        /// <summary>
        /// Deletes a record's header and then lets AfterDeleteBJD handle dependent data, both in
        /// one transaction, so a failure in either step restores both.
        /// </summary>
        [AjaxMethod]
        public static XSDDSCBJDDel DelteXLXSBJD(string sBJDID)
        {
            XSDDSCBJDDel objOUT = new XSDDSCBJDDel();
            objOUT.Success = true;
            objOUT.ErrorMessage = "";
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
                // An ID with no header deletes nothing and does not throw here, so Success stays
                // true unless AfterDeleteBJD fails.
                dberp.ExecSQL(SQL);
                XLBJDUtils.AfterDeleteBJD(dberp, SQL, sBJDID);
                dberp.CommitTrans();
            }
            catch (Exception e)
            {
                // Rolls back both steps and reports the untrimmed exception message.
                dberp.RollbackTrans();
                objOUT.Success = false;
                objOUT.ErrorMessage = e.Message;
            }
            return objOUT;
        }
    }
}
