/*
 * Builds a cable-sales quote from an existing sales order, and deletes such quotes. Both are
 * exposed as Ajax methods that report their outcome through small Success/ErrorMessage result
 * objects. CreateXLXSBJD validates its input, refuses a quote ID that already exists, then hands
 * off to GetXSDDToBJD. That method reads the order lines, resolves category, price table, unit and
 * salesperson, and inserts one header row plus one detail row per order line in one transaction
 * before calling the pricing helpers. Afterwards CreateXLXSBJD rereads the committed detail rows
 * and lists those whose price came out zero or negative.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BraraRia.N_MISPROAS.Web.AjaxServices;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC;
using static BraraRia.CableSalesQuote.Mac;
namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Every member is static, and each public entry point opens its own database handle and
    /// SqlBuilder, so nothing is kept between calls.
    /// </summary>
    public class XSDDSCBJDService
    {
        #region 线缆销售-报价单-销售订单生成报价单
        /// <summary>
        /// The quote ID is sSOID + "_" + sJGLX, e.g. "SO1001" and "A" give "SO1001_A", so one order
        /// can hold one quote per price type. Success true with a non-empty ErrorMessage means the
        /// quote was saved but some lines priced badly. Success false means validation or the
        /// duplicate check stopped it, or a later step threw.
        /// </summary>
        [AjaxMethod(AuthRequried = false)]
        public static XSDDSCBJDData CreateXLXSBJD(string sSOID, double fTJ, double fLJ, string sJGLX, string sUserID)
        {
            MacLog.TraceFormat(string.Format("销售订单生成报价单服务-------------------"));
            // Runs before the try block, so a failure while looking up the operator's name
            // propagates to the caller instead of becoming ErrorMessage.
            MacLog.TraceFormat(string.Format("操作人:{0}---------------", sUserID + "|" + StaffDirectory.GetRYXXByGH(sUserID).XM));
            MacLog.TraceFormat(string.Format("开始时间:{0}---------------", DateTime.Now.ToString().Trim()));
            MacLog.TraceFormat(string.Format("报价单号:{0}---------------", sSOID+"_"+sJGLX));
            MacLog.TraceFormat(string.Format("铜价:{0}---------------", fTJ.ToString().Trim()));
            MacLog.TraceFormat(string.Format("铝价:{0}---------------", fLJ.ToString().Trim()));
            // Start of the total duration logged at the end, measured whether or not a quote is
            // created.
            DateTime dStart = DateTime.Now;
            XSDDSCBJDData objOUT = new XSDDSCBJDData();
            objOUT.Success = true;
            objOUT.ErrorMessage = "";

            //数据库及SQL语句引用
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            // This builder is passed into GetXSDDToBJD and reused for every statement there, so
            // each step clears it before adding new text.
            SqlBuilder SQL = new SqlBuilder(dberp);
            string sBJDID = "";

            try
            {
                // A null sSOID or sJGLX throws a NullReferenceException here, which the catch
                // below also turns into Success false with that message.
                if (sSOID.Equals(""))
                {
                    throw new Exception("订单号为空，不允许生成报价单记录！");
                }
                if (sJGLX.Equals(""))
                {
                    throw new Exception("价格类型为空，不允许生成报价单记录！");
                }

                //拼装报价单ID
                sBJDID = sSOID + "_" + sJGLX;

                //检查当前报价单是否已存在
                SQL.Clear();
                // The duplicate check runs outside any transaction; the insert in GetXSDDToBJD
                // does not repeat it.
                SQL.Add("select XLXSBJD_BJDID from XLXSBJD where XLXSBJD_BJDID = :pBJDID ");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                DataSet ds = dberp.OpenDataSet(SQL);
                // An existing quote is reported as a failure and nothing further is read or
                // written.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    objOUT.Success = false;
                    objOUT.ErrorMessage = "已存在当前报价单号的记录，不允许重复生成！";
                }
                else
                {
                    //报价信息插入
                    GetXSDDToBJD(dberp, SQL, objOUT, sBJDID, sSOID, fTJ, fLJ, sJGLX, sUserID);

                    //检查是否有计算异常的物料，若有，则返回异常物料
                    SQL.Clear();
                    // Runs after GetXSDDToBJD has committed, so it reads the saved detail rows.
                    // When the sales order returned no lines nothing was inserted, this finds no
                    // rows, and the result stays Success true with an empty message.
                    SQL.Add(" select XLXSBJDMX_YWXH,XLXSBJDMX_JGBBJ,XLXSBJDMX_WLID,XLXSBJDMX_JSYCBZ from XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_JGBBJ<=0 ");
                    SQL.ParamByName("pBJDID").Value = sBJDID;
                    DataSet ds1 = dberp.OpenDataSet(SQL);
                    // The quote stays saved in this case; Success remains true and only
                    // ErrorMessage carries the list of lines.
                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        //获取报价单计算异常说明选项表
                        Dictionary<string, string> hasTable = new Dictionary<string, string>();
                        SQL.Clear();
                        // Loads the ID-to-name options with MXBH 'JZJ', which are passed with each
                        // line's stored XLXSBJDMX_JSYCBZ value to
                        // XLBJD_FBJXQList.BuildExceptionText.
                        SQL.Add(" select XLXSTZYZ_YZID,XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'JZJ' ");
                        DataSet dsJSYC = dberp.OpenDataSet(SQL);
                        if (dsJSYC.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in dsJSYC.Tables[0].Rows)
                            {
                                // Dictionary.Add throws on a repeated XLXSTZYZ_YZID; the outer
                                // catch then sets Success false even though the quote is already
                                // committed.
                                hasTable.Add(dr["XLXSTZYZ_YZID"].ToString().Trim(), dr["XLXSTZYZ_YZMC"].ToString().Trim());
                            }
                        }

                        string sYCWL = "计算如下物料的价格异常：" + "\n\r";
                        foreach (DataRow dr1 in ds1.Tables[0].Rows)
                        {
                            string sMXXX = "序号" + dr1["XLXSBJDMX_YWXH"].ToString().Trim() + "，【" + dr1["XLXSBJDMX_WLID"].ToString().Trim() + "】";


                            double fJGBBJ = CMISproConvert.StrToFloat(dr1["XLXSBJDMX_JGBBJ"].ToString().Trim());
                            // A negative value gets a text built from the line's XLXSBJDMX_JSYCBZ;
                            // exactly zero gets the fixed "价格为0" note instead.
                            if(fJGBBJ<0)
                            {
                                string sJSYCVALUE = dr1["XLXSBJDMX_JSYCBZ"].ToString().Trim();
                                sMXXX = sMXXX + "\n" + XLBJD_FBJXQList.BuildExceptionText(sJSYCVALUE, hasTable) + "\n\r";
                            }
                            else
                            {
                                sMXXX = sMXXX  + "价格为0 " + "\n\r";
                            }
                           
                       


                            sYCWL += sMXXX;
                        }
                        
                        // sYCWL is appended to the format string itself rather than passed as an
                        // argument.
                        MacLog.TraceFormat(string.Format("报价单:{0}---------------" + sYCWL, sBJDID));


                        objOUT.ErrorMessage =sYCWL;
                    }
                }

            }
            catch (Exception e)
            {
                // Exceptions from validation, the duplicate check, GetXSDDToBJD (already rolled
                // back there) and the report building all end up here as a trimmed message.
                objOUT.Success = false;
                objOUT.ErrorMessage = e.Message.Trim();
            }

            // Timing runs after the catch, so it is logged on success and failure alike.
            DateTime dEnd = DateTime.Now;
            TimeSpan tst = dEnd - dStart;
            double fTotal = tst.TotalSeconds;
            MacLog.TraceFormat(string.Format("总计耗时：{0}---------------", fTotal.ToString().Trim()));
            MacLog.TraceFormat(string.Format("时间1：{0}---------------", dStart.ToString().Trim()));
            MacLog.TraceFormat(string.Format("时间2：{0}---------------", dEnd.ToString().Trim()));


            return objOUT;

        }
        #endregion



        #region 获取销售订单的信息->报价单信息
        /// <summary>
        /// Reads all order lines, then in one transaction inserts the header, the price-source data
        /// and every detail line, and runs the recalculation helpers. Any failure rolls the whole
        /// set back and rethrows a new Exception carrying only the message. If the order query
        /// returns no rows, nothing is inserted and no error is raised. sUserGH drives only the
        /// unit lookup; applicant and maintainer fields come from the current session.
        /// </summary>
        private static void GetXSDDToBJD(TDatabase dberp, SqlBuilder SQL, XSDDSCBJDData objOUT, string sBJDID, string sSOID, double fTJ, double fLJ, string sJGLX, string sUserGH)
        {
            // All stamps start at the same moment, so a skipped step, e.g. when the order has no
            // lines, logs a near-zero duration.
            DateTime dStart2 = DateTime.Now;
            DateTime dStart3 = DateTime.Now;
            DateTime dStart4 = DateTime.Now;
            DateTime dStart5 = DateTime.Now;
            DateTime dStart6 = DateTime.Now;
            DateTime dStart7 = DateTime.Now;
            DateTime dStart8 = DateTime.Now;
            DateTime dStart9 = DateTime.Now;
            //获取销售订单信息
            dStart2 = DateTime.Now;
            SQL.Clear();
            SQL.Add(" select  ");
            SQL.Add("   SOMX_SOID,SOMX_SOXH,SOMX_WLID,SOMX_XQSL,SOMX_JLDW, ");
            SQL.Add("   SO_DDRQ,SO_TXY,SO_BMID,SO_XSQYID,SO_LXR,SO_LXDH, ");
            // Uses the mapped model from XSBJXHTH when one exists, otherwise the material's own
            // model. isnull(...,' ') = ' ' treats NULL, empty and blank values alike, because SQL
            // Server ignores trailing spaces when comparing strings.
            SQL.Add("   case when isnull(XSBJXHTH_BJXLXHID,' ') = ' ' then XLXLB_XLXHID else XSBJXHTH_BJXLXHID end as XLXLB_XLXHID,XLXLB_XLGGID,XLXLB_XLBZID,XLXLB_DYDJID,XLXLB_XLYSID ");
            SQL.Add("   from SOMX  ");
            SQL.Add(" left join SO on SO_SOID = SOMX_SOID  ");
            SQL.Add(" left join XLXLB on XLXLB_WLID = SOMX_WLID  ");
            // Because these are left joins, a material with no XLXLB row still yields a line with
            // empty model fields. Several XSBJXHTH rows for one model yield one result row per
            // match, and each becomes its own detail line.
            SQL.Add(" left join XSBJXHTH on XSBJXHTH_XLXHID=XLXLB_XLXHID  ");
            SQL.Add(" where 1=1   ");
            // Filtering on SO_SOID rather than SOMX_SOID limits the result to lines whose order
            // header exists.
            SQL.Add("and  SO_SOID =:pSOID ");
            SQL.ParamByName("pSOID").Value = sSOID;
            DataSet ds = dberp.OpenDataSet(SQL);
            MacLog.TraceFormat(string.Format("dt1：{0}---------------", dStart2.ToString().Trim()));

            // Header values such as SO_DDRQ, SO_TXY and the contacts are read from the first row;
            // every row joins to the same order.
            if (ds.Tables[0].Rows.Count > 0)
            {
                try
                {
                    // The transaction covers every write below; the order read above runs outside
                    // it.
                    dberp.BeginTrans();
                    dStart3 = DateTime.Now;
                    MacLog.TraceFormat(string.Format("dt2：{0}---------------", dStart3.ToString().Trim()));
                    //获取基本参数
                    string sBJDLXID = "SO";
                    string sBJYWDH = sSOID;
                    double fBJYWXH = 0;
                    CMISproSession session = null;
                    // The order date serves both as the price date for the price-table lookup and
                    // as the application and quote dates on the header.
                    string sJGRQ = CMISproConvert.ConvertDate(ds.Tables[0].Rows[0]["SO_DDRQ"].ToString().Trim()); ;
                    // GetBJFLID returns "" when the configuration has no category; the check below
                    // turns that into an error before anything is written.
                    string sBJFLID = GetBJFLID();
                    string sXSQYID = ds.Tables[0].Rows[0]["SO_XSQYID"].ToString().Trim();
                    string sJGBID = ""; //价格表ID;
                    string sTXY = ds.Tables[0].Rows[0]["SO_TXY"].ToString().Trim();
                    string sXSJLMC = "";
                    string sXSJLBMID = "";

                    //获取实际使用单位ID
                    string sSJSYDWID = "";

                    //根据通讯员获取所属的人员ID
                    GetXSYXX(dberp, SQL, sTXY, ref sXSJLMC, ref sXSJLBMID);

                    //调用获取报价单使用单位的协助方法
                    sSJSYDWID = GetSWDWID(dberp, SQL, sUserGH);

                    if (sBJFLID.Equals(""))
                    {
                        throw new Exception("报价分类为空！请至【100860062|销售报价业务配置】模块进行设置！");
                    }

                    //判断客户报价期间是否有客户的专属价格表，若无则取全价格表   
                    Dictionary<string, string> hasTable = new Dictionary<string, string>();
                    // Only the keys of the returned dictionary are used; the loop keeps the first
                    // key the enumeration yields and ignores the rest.
                    hasTable = XLBJDUtils.GetJGBIDByXSQYID("", sBJFLID, sJGRQ, sXSQYID);
                    foreach (KeyValuePair<string, string> kvp in hasTable)
                    {
                        if (sJGBID.Equals(""))
                        {
                            sJGBID = kvp.Key;
                        }
                    }
                    // Thrown before any write, so the rollback in the catch has nothing to undo
                    // yet.
                    if (sJGBID.Equals(""))
                    {
                        throw new Exception("价格表为空！请至【100860001|线缆销售报价价格表】模块检查是否存在可用价格表！");
                    }

                    dStart4 = DateTime.Now;
                    MacLog.TraceFormat(string.Format("dt3：{0}---------------", dStart4.ToString().Trim()));
                    //插入报价单表头
                    session = getSession();
                    SQL.Clear();
                    SQL.Add("insert into XLXSBJD ");
                    SQL.Add("       ( ");
                    SQL.Add("           XLXSBJD_BJDID,XLXSBJD_CLHQJGBID,");
                    SQL.Add("           XLXSBJD_BJFLID,XLXSBJD_XSQYID,");
                    SQL.Add("           XLXSBJD_SYDWID,XLXSBJD_XSJLMC,XLXSBJD_TXY,XLXSBJD_XSBMID, ");
                    SQL.Add("           XLXSBJD_KHLXR,XLXSBJD_LXDH,XLXSBJD_JZBJHS,");
                    SQL.Add("           XLXSBJD_TJ,XLXSBJD_LJ,");
                    SQL.Add("           XLXSBJD_SQR,XLXSBJD_SQRGH,XLXSBJD_SQRID,XLXSBJD_SQRQ,");
                    SQL.Add("           XLXSBJD_BJRQ, XLXSBJD_JGBID, ");
                    SQL.Add("           XLXSBJD_YWLX,XLXSBJD_YWDH,XLXSBJD_WPID, ");
                    SQL.Add("           XLXSBJD_WHRID,XLXSBJD_WHR,XLXSBJD_WHSJ ");
                    SQL.Add("       ) ");
                    SQL.Add("  values ");
                    SQL.Add("       ( ");
                    SQL.Add("           :XLXSBJD_BJDID,:XLXSBJD_CLHQJGBID,");
                    SQL.Add("           :XLXSBJD_BJFLID,:XLXSBJD_XSQYID,");
                    SQL.Add("           :XLXSBJD_SYDWID,:XLXSBJD_XSJLMC,:XLXSBJD_TXY,:XLXSBJD_XSBMID, ");
                    SQL.Add("           :XLXSBJD_KHLXR,:XLXSBJD_LXDH,:XLXSBJD_JZBJHS,");
                    SQL.Add("           :XLXSBJD_TJ,:XLXSBJD_LJ,");
                    SQL.Add("           :XLXSBJD_SQR,:XLXSBJD_SQRGH,:XLXSBJD_SQRID,:XLXSBJD_SQRQ,");
                    SQL.Add("           :XLXSBJD_BJRQ, :XLXSBJD_JGBID,");
                    SQL.Add("           :XLXSBJD_YWLX,:XLXSBJD_YWDH,'ZZZZ', ");
                    SQL.Add("           :XLXSBJD_WHRID,:XLXSBJD_WHR,:XLXSBJD_WHSJ ");
                    SQL.Add("       ) ");
                    SQL.ParamByName("XLXSBJD_BJDID").Value = sBJDID;
                    // When the category has any row in XLXSBJFLBJRHQCL, the fixed value "ZZZZZZZZ"
                    // is stored instead of the resolved price table ID. This check builds its SQL
                    // by string formatting, so apostrophes in sBJFLID are doubled.
                    if(CMISproDataBase.ExistsRecord("DBERP",String.Format("select top 1 XLXSBJFLBJRHQCL_BJCLID from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID='{0}'",sBJFLID.Replace("'", "''"))))
                    {
                        SQL.ParamByName("XLXSBJD_CLHQJGBID").Value = "ZZZZZZZZ";
                    }else
                    {
                        SQL.ParamByName("XLXSBJD_CLHQJGBID").Value = sJGBID;
                    }
                    SQL.ParamByName("XLXSBJD_BJFLID").Value = sBJFLID;
                    SQL.ParamByName("XLXSBJD_XSQYID").Value = sXSQYID;
                    SQL.ParamByName("XLXSBJD_SYDWID").Value = sSJSYDWID;
                    SQL.ParamByName("XLXSBJD_XSJLMC").Value = sXSJLMC;
                    SQL.ParamByName("XLXSBJD_TXY").Value = sTXY;
                    SQL.ParamByName("XLXSBJD_XSBMID").Value = sXSJLBMID;
                    SQL.ParamByName("XLXSBJD_KHLXR").Value = ds.Tables[0].Rows[0]["SO_LXR"].ToString().Trim();
                    SQL.ParamByName("XLXSBJD_LXDH").Value = ds.Tables[0].Rows[0]["SO_LXDH"].ToString().Trim();
                    // "Y" is written for every quote generated here.
                    SQL.ParamByName("XLXSBJD_JZBJHS").Value = "Y";//默认加无铜价核算
                    SQL.ParamByName("XLXSBJD_TJ").Value = fTJ;
                    SQL.ParamByName("XLXSBJD_LJ").Value = fLJ;
                    SQL.ParamByName("XLXSBJD_SQR").Value = session.UserName;
                    SQL.ParamByName("XLXSBJD_SQRGH").Value = session.UserId;
                    // Resolves the person record from the session user ID, while SQRGH stores that
                    // ID itself.
                    SQL.ParamByName("XLXSBJD_SQRID").Value = StaffDirectory.GetRYXXByGH(session.UserId).RYID;
                    SQL.ParamByName("XLXSBJD_SQRQ").Value = sJGRQ;
                    SQL.ParamByName("XLXSBJD_BJRQ").Value = sJGRQ;
                    SQL.ParamByName("XLXSBJD_JGBID").Value = sJGBID;
                    SQL.ParamByName("XLXSBJD_YWLX").Value = sBJDLXID;
                    SQL.ParamByName("XLXSBJD_YWDH").Value = sBJYWDH;
                    SQL.ParamByName("XLXSBJD_WHRID").Value = session.UserId;
                    SQL.ParamByName("XLXSBJD_WHR").Value = session.UserName;
                    SQL.ParamByName("XLXSBJD_WHSJ").Value = DateTime.Now;
                    // The header must exist before the detail rows and the helper calls below,
                    // which all key on sBJDID.
                    dberp.ExecSQL(SQL);
                    dStart5 = DateTime.Now;
                    MacLog.TraceFormat(string.Format("dt4：{0}---------------", dStart5.ToString().Trim()));
                    //获取报价分类获取方式
                    QuotationCategory objBJFL = new QuotationCategory(sBJFLID);
                    // Writes the quote's price-source data from the category's settings and the
                    // caller's copper and aluminium prices, using the resolved price table.
                    XLBJDUtils.InsertXLXSBJDCLHQ_WLHQ(dberp, SQL, objBJFL.QuotePriceSource, sBJDID, sJGRQ, true, objBJFL.sTBJCLID, objBJFL.sLBJCLID, fTJ, fLJ,session.UserName, session.UserId,sJGBID);
                    dStart6 = DateTime.Now;
                    MacLog.TraceFormat(string.Format("dt5：{0}---------------", dStart6.ToString().Trim()));


                    string sXLXHID = "";
                    string sXLGGID = "";
                    string sXLBZID = "";
                    string sDYDJID = "";
                    double fQDSL = 0;
                    string sWLID = "";
                    // iSXH is never changed, so UpdateXDXLBZID receives 0 and CalcBJDMXAfterIns
                    // receives 1.
                    int iSXH = 1;
                    // Passed by ref to both helpers below; whatever text it holds after them is
                    // treated as a calculation error.
                    string sXDXLBZID = "";
                    //获取系统参数中包含的线缆规格代码
                    string sSXLGG = session.GetOption(102579000, "XLJGU007");

                    //插入报价单表体
                    SQL.Clear();
                    // The statement text is built once; the loop only reassigns parameters and
                    // re-executes it for each line.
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
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        //拼装参数
                        sXLXHID = ds.Tables[0].Rows[i]["XLXLB_XLXHID"].ToString().Trim();
                        sXLGGID = XLBJDUtils.GetStaXLGGID(ds.Tables[0].Rows[i]["XLXLB_XLGGID"].ToString().Trim(), sSXLGG);
                        sXLBZID = ds.Tables[0].Rows[i]["XLXLB_XLBZID"].ToString().Trim();
                        sDYDJID = ds.Tables[0].Rows[i]["XLXLB_DYDJID"].ToString().Trim();
                        fQDSL = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["SOMX_XQSL"].ToString().Trim());
                        fBJYWXH = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["SOMX_SOXH"].ToString().Trim());
                        sWLID = ds.Tables[0].Rows[i]["SOMX_WLID"].ToString().Trim();

                        //循环插入表体
                        SQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
                        // XH and XSSX are 1-based positions in the query result, not the order's
                        // own line numbers, which go into YWXH.
                        SQL.ParamByName("XLXSBJDMX_XH").Value = i + 1;
                        SQL.ParamByName("XLXSBJDMX_XSSX").Value = i + 1;
                        // A missing model or spec is stored as "/" instead of blank.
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
                            SQL.ParamByName("XLXSBJDMX_BZ").Value = "【" + sBJYWDH + "|" + fBJYWXH + "】" + sWLID;
                        }
                        else
                        {
                            SQL.ParamByName("XLXSBJDMX_BZ").Value = "";
                        }
                        // Copies the value already set above, so a missing model also yields "/"
                        // here.
                        SQL.ParamByName("XLXSBJDMX_XDXLXHID").Value = SQL.ParamByName("XLXSBJDMX_XLXHID").Value;
                        SQL.ParamByName("XLXSBJDMX_XLBZID").Value = sXLBZID;
                        SQL.ParamByName("XLXSBJDMX_XDXLBZID").Value = sXLBZID;
                        SQL.ParamByName("XLXSBJDMX_DYDJID").Value = sDYDJID;
                        SQL.ParamByName("XLXSBJDMX_XLYSID").Value = ds.Tables[0].Rows[i]["XLXLB_XLYSID"].ToString().Trim();
                        // Built from the raw model and spec values, before any "/" substitution.
                        SQL.ParamByName("XLXSBJDMX_BJCP").Value = XLBJDUtils.BuildProductGroupKey(sXLXHID, sXLGGID, sDYDJID);
                        SQL.ParamByName("XLXSBJDMX_BJCPSD").Value = "N";
                        SQL.ParamByName("XLXSBJDMX_WGCPBZ").Value = "N";
                        SQL.ParamByName("XLXSBJDMX_JLDW").Value = ds.Tables[0].Rows[i]["SOMX_JLDW"].ToString().Trim();
                        SQL.ParamByName("XLXSBJDMX_BJSL").Value = fQDSL; //销售订单的需求数量
                        SQL.ParamByName("XLXSBJDMX_BJSDBZ").Value = "N";
                        // DZSC is "Y" only when IsAutoDiscounted accepts the line's XLBZID.
                        if (XLBJDUtils.IsAutoDiscounted(sXLBZID))
                        {
                            SQL.ParamByName("XLXSBJDMX_DZSC").Value = "Y";
                        }
                        else
                        {
                            SQL.ParamByName("XLXSBJDMX_DZSC").Value = "N";
                        }
                        SQL.ParamByName("XLXSBJDMX_WHR").Value = session.UserName;
                        SQL.ParamByName("XLXSBJDMX_WHRID").Value = session.UserId;
                        SQL.ParamByName("XLXSBJDMX_WHSJ").Value = DateTime.Now;
                        SQL.ParamByName("XLXSBJDMX_YWLX").Value = sBJDLXID;
                        SQL.ParamByName("XLXSBJDMX_YWDH").Value = sBJYWDH;
                        SQL.ParamByName("XLXSBJDMX_YWXH").Value = fBJYWXH;
                        SQL.ParamByName("XLXSBJDMX_WLID").Value = sWLID;
                        dberp.ExecSQL(SQL);
                    }
                    dStart7 = DateTime.Now;
                    MacLog.TraceFormat(string.Format("dt6：{0}---------------", dStart7.ToString().Trim()));
                    //维护对应线路R规格至报价单
                    XLBJDUtils.UpdateXDXLBZID(dberp, SQL, sBJDID, "", iSXH - 1, ref sXDXLBZID);
                    XLBJDUtils.SyncSpecHistoryByQuoteDetail(dberp, session, sBJDID);
                    //调用更新订单项金额的源程序
                    XLBJDCalcUtils.CalcBJDMXAfterIns(dberp, SQL, sBJDID, iSXH, session.GetOption(100860000, "BJU002"), session.GetOption(100860000, "BJU003"), session.GetOption(100860000, "BJU018"), session.UserId, session.UserName, ref sXDXLBZID);
                    // Checks the value left in sXDXLBZID after both helper calls; any text aborts
                    // and rolls back the header and all lines.
                    if (!sXDXLBZID.Equals(""))
                    {
                        throw new Exception("计算异常！异常信息：" + sXDXLBZID);
                    }
                    dStart8 = DateTime.Now;
                    MacLog.TraceFormat(string.Format("dt7：{0}---------------", dStart8.ToString().Trim()));
                    // Commits only after every insert and calculation has succeeded; CreateXLXSBJD
                    // reads the detail rows after this point.
                    dberp.CommitTrans();
                }
                catch (Exception e)
                {
                    // The new Exception keeps the message but not the original type or stack
                    // trace.
                    dberp.RollbackTrans();
                    throw new Exception(e.Message.Trim());
                }
                dStart9 = DateTime.Now;
                MacLog.TraceFormat(string.Format("dt8：{0}---------------", dStart9.ToString().Trim()));
            }


            // Each span is the gap between two consecutive stamps.
            TimeSpan tst2 = dStart3 - dStart2;
            TimeSpan tst3 = dStart4 - dStart3;
            TimeSpan tst4 = dStart5 - dStart4;
            TimeSpan tst5 = dStart6 - dStart5;
            TimeSpan tst6 = dStart7 - dStart6;
            TimeSpan tst7 = dStart8 - dStart7;
            TimeSpan tst8 = dStart9 - dStart8;
            double fdTotal2 = tst2.TotalSeconds;
            double fdTotal3 = tst3.TotalSeconds;
            double fdTotal4 = tst4.TotalSeconds;
            double fdTotal5 = tst5.TotalSeconds;
            double fdTotal6 = tst6.TotalSeconds;
            double fdTotal7 = tst7.TotalSeconds;
            double fdTotal8 = tst8.TotalSeconds;

            MacLog.TraceFormat(string.Format("dTotal2耗时：{0}---------------", fdTotal2.ToString().Trim()));
            MacLog.TraceFormat(string.Format("dTotal3耗时：{0}---------------", fdTotal3.ToString().Trim()));
            MacLog.TraceFormat(string.Format("dTotal4耗时：{0}---------------", fdTotal4.ToString().Trim()));
            MacLog.TraceFormat(string.Format("dTotal5耗时：{0}---------------", fdTotal5.ToString().Trim()));
            MacLog.TraceFormat(string.Format("dTotal6耗时：{0}---------------", fdTotal6.ToString().Trim()));
            MacLog.TraceFormat(string.Format("dTotal7耗时：{0}---------------", fdTotal7.ToString().Trim()));
            MacLog.TraceFormat(string.Format("dTotal8耗时：{0}---------------", fdTotal8.ToString().Trim()));

        }
        #endregion

        #region 获取当前会话
        /// <summary>
        /// 获取当前会话
        /// </summary>
        /// <returns></returns>
        private static CMISproSession getSession()
        {
            // All session fields used while building the quote come from this object.
            return CMISproSessionManager.GetCurrentSession();
        }
        #endregion

        #region 获取报价分类
        private static string GetBJFLID()
        {
            // The returned BidCategoryIds string is used as-is as the single category ID.
            BidFormConfig objXXX = XLBJDUtils.GetQuotationConfig(100452001);
            if (!string.IsNullOrEmpty(objXXX.BidCategoryIds))
            {
                return objXXX.BidCategoryIds;
            }
            else
            { 
                return "";
            }
        }
        #endregion

        #region 获取报价单的使用单位ID
        /// <summary>
        /// Looks up the person's unit by job number. If that unit is blank, it falls back to the
        /// first unit in GS ordered by GS_SYDWID. No matching person yields "".
        /// </summary>
        private static string GetSWDWID(TDatabase dberp, SqlBuilder SQL, string sUserGH)
        {
            string sSYDWID = "";
            SQL.Clear();
            SQL.Add("select RSRYJBXX_SYDWID   ");
            SQL.Add("   from RSRYJBXX  ");
            SQL.Add("   where 1=1  ");
            SQL.Add("   and RSRYJBXX_GH = :pGH   ");
            SQL.ParamByName("pGH").Value = sUserGH;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                sSYDWID = ds.Tables[0].Rows[0][0].ToString().Trim();
                if (sSYDWID.Equals(""))
                {
                    SQL.Clear();
                    SQL.Add(" select GS_SYDWID,GS_GSMC from GS where 1=1 order by GS_SYDWID ");
                    ds = dberp.OpenDataSet(SQL);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        sSYDWID = ds.Tables[0].Rows[0][0].ToString().Trim();
                    }
                }
            }
            return sSYDWID;
        }
        #endregion

        #region 根据通讯员获取销售人的信息
        /// <summary>
        /// Fills both ref values from the first match on A.XSY_TXY. The name is B.XSY_TXY of the
        /// superior linked through A.XSY_SJXSYBH, so a salesperson without a superior gets "". With
        /// no match, both keep what the caller passed.
        /// </summary>
        private static void GetXSYXX(TDatabase dberp, SqlBuilder SQL, string sTXY, ref string sXSJLMC, ref string sXSBMID)
        {
            SQL.Clear();
            SQL.Add(" select A.XSY_BMID,A.XSY_XSYBH,B.XSY_TXY from XSY A ");
            SQL.Add(" LEFT JOIN XSY B ON B.XSY_XSYBH = A.XSY_SJXSYBH ");
            SQL.Add(" WHERE A.XSY_TXY = :pXSY_TXY ");
            SQL.ParamByName("pXSY_TXY").Value = sTXY;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                sXSJLMC = ds.Tables[0].Rows[0]["XSY_TXY"].ToString().Trim();
                sXSBMID = ds.Tables[0].Rows[0]["XSY_BMID"].ToString().Trim();
            }
        }
        #endregion
        #region 删除报价单
        /// <summary>
        /// Deletes only the header row here; AfterDeleteBJD runs in the same transaction, so a
        /// failure there also restores the header.
        /// </summary>
        [AjaxMethod]
        public static XSDDSCBJDDel DelteXLXSBJD(string sBJDID)
        {
            XSDDSCBJDDel objOUT = new XSDDSCBJDDel();
            objOUT.Success = true;
            objOUT.ErrorMessage = "";

            //数据库及SQL语句引用
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            try
            {
                dberp.BeginTrans();
                //删除当前报价单头
                SQL.Clear();
                SQL.Add("delete from XLXSBJD");
                SQL.Add(" where 1=1");
                SQL.Add("   and XLXSBJD_BJDID = :pBJDID");
                SQL.ParamByName("pBJDID").Value = sBJDID;
                dberp.ExecSQL(SQL);

                //调用解冻库存的公用方法
                XLBJDUtils.AfterDeleteBJD(dberp, SQL, sBJDID);

                dberp.CommitTrans();
            }
            catch (Exception e)
            {
                // Unlike the create path, the original message is kept without trimming.
                dberp.RollbackTrans();
                objOUT.Success = false;
                objOUT.ErrorMessage = e.Message;
            }

            return objOUT;

        }
        #endregion
    }

    #region 报价分类的实体
    /// <summary>
    /// Loads one category's price-source settings in its constructor; the fields are plain public
    /// strings that default to "".
    /// </summary>
    public class QuotationCategory
    {
        //报价单的获取方式，简称获取方式
        public string QuotePriceSource = "";
        //铜报价从什么渠道获取
        public string sTBJCLID = "";
        //铝报价从什么渠道获取
        public string sLBJCLID = "";
        #region 构造函数
        public QuotationCategory(string sBJFLID)
        {
            // Opens its own database handle and builder instead of taking the caller's.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);
            SQL.Clear();
            SQL.Add("select XLXSBJFL_BJDHQLY,XLXSBJFL_TBJCLID,XLXSBJFL_LBJCLID ");
            SQL.Add("from XLXSBJFL ");
            SQL.Add("where XLXSBJFL_BJFLID = :pXLXSBJFL_BJFLID ");
            SQL.ParamByName("pXLXSBJFL_BJFLID").Value = sBJFLID;
            DataSet ds = dberp.OpenDataSet(SQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                QuotePriceSource = ds.Tables[0].Rows[0]["XLXSBJFL_BJDHQLY"].ToString().Trim();
                sTBJCLID = ds.Tables[0].Rows[0]["XLXSBJFL_TBJCLID"].ToString().Trim();
                sLBJCLID = ds.Tables[0].Rows[0]["XLXSBJFL_LBJCLID"].ToString().Trim();
            }
        }
        #endregion
    }
    #endregion


    /// <summary>
    /// 线缆销售报价单生成报价单用到的WebService结果集数据
    /// </summary>
    public class XSDDSCBJDData
    {
        /// <summary>
        /// 生成成功
        /// </summary>
        public bool Success
        {
            get { return _Success; }
            set { _Success = value; }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set { _ErrorMessage = value; }
        }

        /// <summary>
        /// These defaults mean a new result reads as success with no message until a caller changes
        /// it.
        /// </summary>
        private bool _Success = true;
        private string _ErrorMessage = string.Empty;
    }

    /// <summary>
    /// 线缆销售报价单删除报价单用到的WebService结果集数据
    /// </summary>
    public class XSDDSCBJDDel
    {
        /// <summary>
        /// 删除成功
        /// </summary>
        public bool Success
        {
            get { return _Success; }
            set { _Success = value; }
        }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage
        {
            get { return _ErrorMessage; }
            set { _ErrorMessage = value; }
        }

        /// <summary>
        /// Same defaults as the create result: success with an empty message until a failure is
        /// recorded.
        /// </summary>
        private bool _Success = true;
        private string _ErrorMessage = string.Empty;
    }
}
