/*
 * Receives pasted rows as a JSON array in a hidden field and writes each one as a new detail row
 * of the quote named by the BJDID page parameter. btnSubmit_Click deserializes the JSON into
 * QuoteItem objects and calls InsertQuoteItems. That method resolves model, spec, standard and
 * level for each row and inserts it with zeroed price fields inside one transaction. After the
 * loop it runs the standard update and the detail calculation for the new block, then commits.
 * GetDefaultPriceLevel supplies a level when a row has none, and ShowAlert reports the outcome in
 * the browser.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class QuoteCopyImportPage : HelpBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HiddenField hdnTableData;
        protected Button btnSubmit;

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "按复制内容导入";
            // InitPage and InitControls run only on first load, so a postback from btnSubmit skips
            // them.
            if (!IsPostBack) InitPage();
            if (!IsPostBack)
            {
                this.InitControls();
            }
        }
        
        private void InitControls()
        {
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                string jsonData = hdnTableData.Value;
                // An empty hidden field means nothing was pasted, so no database work starts.
                if (string.IsNullOrEmpty(jsonData))
                {
                    ShowAlert("没有接收到数据，请先粘贴数据！");
                    return;
                }
                // JavaScriptSerializer fills QuoteItem by property name, so the JSON keys must be
                // ModelId, PriceLevelId, SpecId and QuoteQuantity. A key that is missing leaves
                // its property null.
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                var quoteItems = serializer.Deserialize<List<QuoteItem>>(jsonData);
                // When InsertQuoteItems returns false, it has already rolled back and shown the
                // exception text through ShowMessage; this adds a general alert. Errors raised
                // before the insert, such as malformed JSON, land in the catch below.
                if (InsertQuoteItems(quoteItems))
                {
                    ShowAlert("成功写入 " + quoteItems.Count + " 条报价单数据！");
                    CloseWindow();
                }
                else
                {
                    ShowAlert("写入报价单时发生错误！");
                }
            }
            catch (Exception ex)
            {
                ShowAlert("处理数据时发生错误：" + ex.Message);
            }
        }

        private bool InsertQuoteItems(List<QuoteItem> items)
        {
            // Apart from the four values copied when ExistCLQD succeeds, these locals keep their
            // initial values in this method. Every row therefore gets the same YZ, YSCP, FBH and
            // WGCPBZ values and zero subtotals.
            string sXLXHID = "", sXLGGID = "", sXLBZID = "", sDYDJID = "", sBJCP = "",sWGCPBZ="";
            string sYZ = "", sYSCP = "", sFBH = "";
            string sCPBJXJ = "0";
            string dDYDJ = "0", dBJJEXJ = "0";
            string sBJDID = PageParam.GetRTrimString("BJDID");
            string sBJFLID = PageParam.GetRTrimString("BJFLID");
            string sBJU003 = PageParam.GetRTrimString("BJU003");
            string sBJU002 = PageParam.GetRTrimString("BJU002");
            string sBJU018 = PageParam.GetRTrimString("BJU018"); 

            // GetMaxXH takes its filter as SQL text, so quotes in BJDID are doubled. New rows
            // start one past the returned value: a returned 5 makes the first row XH 6 and the
            // next 7. XH and XSSX are counted separately.
            string sBJDIDSql = (sBJDID ?? "").Replace("'", "''");
            int iXH = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XH", "XLXSBJDMX_BJDID='" + sBJDIDSql + "'") + 1;
            int iXSSX = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XSSX", "XLXSBJDMX_BJDID = '" + sBJDIDSql + "'") + 1;
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            ComponentCategoryInfo stuBJFLXX = XLBJDUtils.GetBJFLXX(sBJFLID);

            string sErrMsg = "";
            int iBJDMXStatus = 0;
            // iBJDMXStatus keeps the first new XH after the counters move on. This tells the calls
            // after the loop where the inserted block starts.
            if (iBJDMXStatus == 0) { iBJDMXStatus = iXH; }
            try
            {
                // All inserts and both follow-up calls share one transaction. Any exception rolls
                // back every row of this paste, and nothing is committed until CalcBJDMXAfterIns
                // has returned.
                db.BeginTrans();
                sql.Clear();
                // The statement text is built once before the loop, and each pass assigns the row
                // parameters again. BJDID is bound only once, for all rows.
                sql.Add(" insert into XLXSBJDMX( ");
                sql.Add("    XLXSBJDMX_BJDID, XLXSBJDMX_XH, XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID, ");
                sql.Add("    XLXSBJDMX_XLBZID,XLXSBJDMX_XDXLBZID,XLXSBJDMX_XDXLXHID, XLXSBJDMX_DYDJID, XLXSBJDMX_XLYSID, XLXSBJDMX_BJCP,XLXSBJDMX_BJCPSD,XLXSBJDMX_WGCPBZ, ");
                sql.Add("    XLXSBJDMX_JLDW, XLXSBJDMX_BJSL, XLXSBJDMX_JGBBJ, XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ,XLXSBJDMX_BJSDBZ,XLXSBJDMX_TZQBJJE, XLXSBJDMX_BJJE, XLXSBJDMX_JGBJJ,XLXSBJDMX_CLCB,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_CLZL, ");
                sql.Add("    XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCBJCL,XLXSBJDMX_JGBBJLJJCL,XLXSBJDMX_YXJG,XLXSBJDMX_YZ,XLXSBJDMX_YSCP,XLXSBJDMX_FBH,XLXSBJDMX_CPBJXJ,XLXSBJDMX_BJJEXJ,XLXSBJDMX_BZ, XLXSBJDMX_DZSC,XLXSBJDMX_WHRID, XLXSBJDMX_WHR, XLXSBJDMX_WHSJ)");
                sql.Add(" values(");
                sql.Add("    :XLXSBJDMX_BJDID, :XLXSBJDMX_XH, :XLXSBJDMX_XSSX, :XLXSBJDMX_XLXHID, :XLXSBJDMX_XLGGID, ");
                sql.Add("    :XLXSBJDMX_XLBZID,:XLXSBJDMX_XDXLBZID,:XLXSBJDMX_XDXLXHID, isnull(:XLXSBJDMX_DYDJID,' '), :XLXSBJDMX_XLYSID, :XLXSBJDMX_BJCP,:XLXSBJDMX_BJCPSD,:XLXSBJDMX_WGCPBZ, ");
                sql.Add("    :XLXSBJDMX_JLDW, :XLXSBJDMX_BJSL, :XLXSBJDMX_JGBBJ, :XLXSBJDMX_TZQCPBJ,:XLXSBJDMX_TZCPBJ,:XLXSBJDMX_CPBJ,:XLXSBJDMX_BJSDBZ,:XLXSBJDMX_TZQBJJE, :XLXSBJDMX_BJJE, :XLXSBJDMX_JGBJJ,:XLXSBJDMX_CLCB,:XLXSBJDMX_JGBBJJCL,:XLXSBJDMX_JGBBJJCE,:XLXSBJDMX_CLZL, ");
                sql.Add("    :XLXSBJDMX_BJDHQCLCB,:XLXSBJDMX_CLCBJCL,:XLXSBJDMX_JGBBJLJJCL,:XLXSBJDMX_YXJG,:XLXSBJDMX_YZ,:XLXSBJDMX_YSCP,:XLXSBJDMX_FBH,isnull(:XLXSBJDMX_CPBJXJ,0),isnull(:XLXSBJDMX_BJJEXJ,0),:XLXSBJDMX_BZ, :XLXSBJDMX_DZSC,:XLXSBJDMX_WHRID, :XLXSBJDMX_WHR, :XLXSBJDMX_WHSJ)");
                sql.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
                foreach (var item in items)
                {
                    
                    string xlxhid = item.ModelId;
                    string xlggid = item.SpecId;
                    // A pasted line has no standard: it takes the configured default standard, as
                    // the other imports do for a blank standard cell ("FirstBZ" gives none, which
                    // ExistCLQD matches with any standard); ExistCLQD may replace the model, spec,
                    // standard and level through its ref arguments.
                    string xlbzid = XLBJDUtils.GetBZXLZBZID("", XLBJDUtils.GetDefaultXLBZID(), null);
                    string xlmrdyid = item.PriceLevelId ?? "";
                    bool bSFXLQD = XLBJDUtils.ExistCLQD(ref xlxhid, ref xlggid, ref xlbzid, ref xlmrdyid);
                    // Both branches bind the same model, spec and standard values; the found
                    // branch also copies them into the method-level variables. The product text
                    // uses the level as it stands before the default lookup below, so model M1,
                    // spec S3 and no level give "M1- S3".
                    if (bSFXLQD)
                    {
                        sXLXHID = xlxhid;
                        sXLGGID = xlggid;
                        sXLBZID = xlbzid;
                        sDYDJID = xlmrdyid;
                        sql.ParamByName("XLXSBJDMX_XLXHID").Value = sXLXHID;
                        sql.ParamByName("XLXSBJDMX_XDXLXHID").Value = sXLXHID;
                        sql.ParamByName("XLXSBJDMX_XLGGID").Value = sXLGGID;
                        sql.ParamByName("XLXSBJDMX_XLBZID").Value = sXLBZID;
                        sql.ParamByName("XLXSBJDMX_XDXLBZID").Value = sXLBZID;
                        if(sBJCP.Equals("")) sql.ParamByName("XLXSBJDMX_BJCP").Value = sXLXHID+"-"+sDYDJID+" "+sXLGGID;  //避免必须字段没有写入空值，时报错
                    }
                    else
                    {
                        sql.ParamByName("XLXSBJDMX_XLXHID").Value = xlxhid;
                        sql.ParamByName("XLXSBJDMX_XDXLXHID").Value = xlxhid;
                        sql.ParamByName("XLXSBJDMX_XLGGID").Value = xlggid;
                        sql.ParamByName("XLXSBJDMX_XLBZID").Value = xlbzid;
                        sql.ParamByName("XLXSBJDMX_XDXLBZID").Value = xlbzid;
                        if(sBJCP.Equals("")) sql.ParamByName("XLXSBJDMX_BJCP").Value = xlxhid+"-"+xlmrdyid +" "+ xlggid;  //避免必须字段没有写入空值，时报错
                    }
                    // An empty level falls back to GetDefaultPriceLevel. That lookup itself
                    // returns an empty string unless exactly one XLXSCLQD row matches.
                    if (xlmrdyid.Trim().Equals(""))
                    {
                        sql.ParamByName("XLXSBJDMX_DYDJID").Value = GetDefaultPriceLevel(xlxhid, xlggid, xlbzid);
                    }
                    else
                    {
                        sql.ParamByName("XLXSBJDMX_DYDJID").Value = xlmrdyid;
                    }
                    // sBJCP stays empty throughout this method, so BJCPSD is "N" for each pasted
                    // row, matching the built product text bound above.
                    if (!sBJCP.Equals(""))
                    {
                        sql.ParamByName("XLXSBJDMX_BJCPSD").Value = "Y"; // 报价产品手动录入
                    }
                    else
                    {
                        sql.ParamByName("XLXSBJDMX_BJCPSD").Value = "N";
                    }
                    // The counters advance at the end of each pass, so the rows of one paste are
                    // numbered consecutively in paste order.
                    sql.ParamByName("XLXSBJDMX_XH").Value = iXH;
                    sql.ParamByName("XLXSBJDMX_XSSX").Value = iXSSX;
                    sql.ParamByName("XLXSBJDMX_XLYSID").Value = XLBJDInfo.GetDefaultYSID(xlxhid, xlggid);
                    sql.ParamByName("XLXSBJDMX_JGBBJ").Value = 0.0;
                    sql.ParamByName("XLXSBJDMX_TZQCPBJ").Value = 0.0;
                    sql.ParamByName("XLXSBJDMX_TZCPBJ").Value = 0;
                    sql.ParamByName("XLXSBJDMX_YXJG").Value = CMISproConvert.StrToFloat(dDYDJ, 0.0);
                    sql.ParamByName("XLXSBJDMX_YZ").Value = sYZ;
                    sql.ParamByName("XLXSBJDMX_YSCP").Value = sYSCP;
                    sql.ParamByName("XLXSBJDMX_FBH").Value = sFBH;
                    sql.ParamByName("XLXSBJDMX_CPBJ").Value = 0;
                    sql.ParamByName("XLXSBJDMX_CPBJXJ").Value = CMISproConvert.StrToFloat(sCPBJXJ, 0.0);
                    sql.ParamByName("XLXSBJDMX_BJJEXJ").Value = CMISproConvert.StrToFloat(dBJJEXJ, 0.0);
                    sql.ParamByName("XLXSBJDMX_BJSDBZ").Value = "N";
                    sql.ParamByName("XLXSBJDMX_JGBJJ").Value = 0.0;
                    sql.ParamByName("XLXSBJDMX_CLCB").Value = 0.0;
                    sql.ParamByName("XLXSBJDMX_BJDHQCLCB").Value = 0.0;
                    sql.ParamByName("XLXSBJDMX_CLZL").Value = 0.0;
                    sql.ParamByName("XLXSBJDMX_BZ").Value = "";
                    sql.ParamByName("XLXSBJDMX_BJJE").Value = 0;
                    // An empty or null quantity is stored as 0.0 instead of being passed to
                    // StrToFloat.
                    sql.ParamByName("XLXSBJDMX_BJSL").Value = string.IsNullOrEmpty(item.QuoteQuantity) ? 0.0 : CMISproConvert.StrToFloat(item.QuoteQuantity, 0.0);
                    sql.ParamByName("XLXSBJDMX_TZQBJJE").Value = 0;
                    // Every pasted row takes the same unit, from the BJU003 page parameter.
                    sql.ParamByName("XLXSBJDMX_JLDW").Value = sBJU003;
                    sql.ParamByName("XLXSBJDMX_JGBBJJCE").Value = 0;
                    sql.ParamByName("XLXSBJDMX_JGBBJJCL").Value = 0;
                    sql.ParamByName("XLXSBJDMX_CLCBJCL").Value = 0;
                    sql.ParamByName("XLXSBJDMX_JGBBJLJJCL").Value = 0;
                    sql.ParamByName("XLXSBJDMX_WGCPBZ").Value = sWGCPBZ;
                    // The check uses the standard after ExistCLQD may have replaced it.
                    if (XLBJDUtils.IsAutoDiscounted(xlbzid)) {
                        sql.ParamByName("XLXSBJDMX_DZSC").Value = "Y";
                    }
                    else
                    {
                        sql.ParamByName("XLXSBJDMX_DZSC").Value = "N";
                    }
                    sql.ParamByName("XLXSBJDMX_WHR").Value = tSession.UserName;
                    sql.ParamByName("XLXSBJDMX_WHRID").Value = tSession.UserId;
                    // Each row gets its own timestamp, taken when that row's parameters are bound.
                    sql.ParamByName("XLXSBJDMX_WHSJ").Value = CMISproConvert.ConvertTime(DateTime.Now);
                    
                    db.ExecSQL(sql);
                    iXH++;
                    iXSSX++;
                }
                // These run once on the whole new block. UpdateXDXLBZID receives the number just
                // before the first new row, and CalcBJDMXAfterIns receives the first new row
                // itself. Only an exception from either call prevents the commit.
                XLBJDUtils.UpdateXDXLBZID(db, sql, sBJDID, "", iBJDMXStatus - 1, ref sErrMsg);
                XLBJDCalcUtils.CalcBJDMXAfterIns(db, sql, sBJDID, iBJDMXStatus, sBJU002, sBJU003, sBJU018, tSession.UserId, tSession.UserName, ref sErrMsg);
                db.CommitTrans();
                return true;
            }
            catch (Exception OH)
            {
                // On any failure the whole paste is rolled back and the exception text is shown;
                // the caller then adds its own alert.
                db.RollbackTrans();
                ShowMessage(OH.Message);
                return false;
            }
        }
        
        private void ShowAlert(string message)
        {
            // The message is encoded as a JavaScript string so it cannot end the string or the
            // script block; the fixed key means only one alert of this kind is registered per
            // response.
            ClientScript.RegisterStartupScript(this.GetType(), "alert", "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');", true);
        }
        
        /// <summary>
        /// Holds one pasted row for JavaScriptSerializer, with each property a plain wrapper over
        /// its field. QuoteQuantity stays text so that an empty cell can be detected before
        /// conversion.
        /// </summary>
        public class QuoteItem
        {
            private string _XLXHID;
            public string ModelId
            {
                get { return _XLXHID; }
                set { _XLXHID = value; }
            }
            private string _DYDJID;
            public string PriceLevelId
            {
                get { return _DYDJID; }
                set { _DYDJID = value; }
            }
            private string _XLGGID;
            public string SpecId
            {
                get { return _XLGGID; }
                set { _XLGGID = value; }
            }
            private string _BJSL;
            public string QuoteQuantity
            {
                get { return _BJSL; }
                set { _BJSL = value; }
            }
        }
        
        /// <summary>
        /// 查询材料清单中的缺省等级
        /// </summary>
        /// <param name="sXLXHID">型号</param>
        /// <param name="sXLGGID">规格</param>
        /// <param name="sXLBZID">标志</param>
        /// <returns></returns>
        public string GetDefaultPriceLevel(string sXLXHID, string sXLGGID, string sXLBZID)
        {
            string sDYDJ = "";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            //别把 XLXSCLQD_MRBZ 这个条件加到where条件, 该字段因其他原因,可能没有数值
            sql.Add("SELECT  XLXSCLQD_DYDJID FROM XLXSCLQD WHERE XLXSCLQD_XLXHID=:pXLXHID AND XLXSCLQD_XLGGID=:pXLGGID and XLXSCLQD_XLBZID=:pXLBZID ");
            sql.ParamByName("pXLXHID").Value = sXLXHID;
            sql.ParamByName("pXLGGID").Value = sXLGGID;
            sql.ParamByName("pXLBZID").Value = sXLBZID;
            DataSet ds = db.OpenDataSet(sql);
            // A single matching row gives its trimmed level. No row, or several rows, give an
            // empty string, so an ambiguous list sets no level.
            if (ds.Tables[0].Rows.Count == 1)
            {
                sDYDJ = ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            return sDYDJ;
        }
    }
}
