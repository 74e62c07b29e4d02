/*
 * Static Ajax entry points for the cable product quoting page. Each method makes a new
 * PriceQuoteService, passes its arguments on and returns the result, so nothing is kept between
 * calls. The lookup methods return product uses, models, paged specifications, history
 * specifications, structure tables and quote categories. The quoting methods build a price string
 * from the chosen product and materials, rebuild it after adjustment factors change, and load the
 * adjustment-factor grid. GetXLGGInfoList is the only method with logic of its own: it lowers the
 * record index and wraps each row with edit and delete rights.
 */
using System.Web;
using System.Collections;
using BraraRia.N_MISPROAS.Web.AjaxServices;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.UI;
using BraraRia.N_MISPRO.Data;
using System.Web.Security;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS.Web;
using System.Web.SessionState;
using System.Data.SqlClient;

using BraraRia.N_MODEL.ModelBase;
using System.Collections.Generic;
using System.Web.Services;
using BraraRia.N_MISPROAS.Caching;


namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 销售报价系统-》线缆报价系统-》《产品报价因子树表》
    /// </summary>
    public class XSBJBJService : ServiceBase
    {

        #region 获取产品需要用到的方法

        /// <summary>
        /// 线缆报价系统-->线缆报价-->线缆产品报价[获取产品用途列表]
        /// </summary>
        /// <returns></returns>
        [AjaxMethod()]
        public static List<CPYTInfo> GetCPYTInfoList()
        {
            List<CPYTInfo> infolists = new List<CPYTInfo>();
            PriceQuoteService ymBO = new PriceQuoteService();
            // The list made just above is replaced by the service's result, so the caller gets
            // exactly what the service returns.
            infolists = ymBO.GetCPYTInfoList();
            return infolists;
        }

        /// <summary>
        /// 线缆报价系统-->线缆报价-->线缆产品报价[获取产品型号列表]
        /// </summary>
        /// <returns></returns>
        [AjaxMethod()]
        public static List<ModelInfo> GetXLXHInfoList(string sCPYT,string sXLXHID,string isMHCX)
        {
            List<ModelInfo> infolists = new List<ModelInfo>();
            PriceQuoteService ymBO = new PriceQuoteService();
            // All three strings, including the isMHCX switch, go to the service as received.
            infolists = ymBO.GetXLXHInfoList(sCPYT, sXLXHID,isMHCX);
            return infolists;
        }

        /// <summary>
        /// 线缆报价系统-->线缆报价-->线缆产品报价[获取产品规格分页列表]
        /// </summary>
        /// <returns></returns>
        [AjaxMethod()]
        public static InfoList<XLCPInfo> GetXLGGInfoList(int iNUM, int iRec, string sXLXH, string sDYDJ, string sXLGGID, string sJGBID,string isMHCX,string sCPML,string sBJFLID)
        {
            // iRec is lowered by one before any use. A client value of 11 reaches the service as
            // 10, and the range test below also uses 10.
            iRec--;
            InfoList<XLCPInfo> infolists = new InfoList<XLCPInfo>();
            int totalnum;
            PriceQuoteService ymbo = new PriceQuoteService();
            // The service takes iRec before iNUM, the reverse of this method's parameter order. It
            // sets totalnum through the out parameter.
            List<XLGGInfo> MOInfo = ymbo.GetXLGGInfoList(iRec, iNUM, sXLXH, sDYDJ, sXLGGID, sJGBID,isMHCX,sCPML,sBJFLID, out totalnum);
            // The total is set before the range test, so even an out-of-range request tells the
            // client how many records exist.
            infolists.TotalInfos = totalnum;//获取当前的总记录数
            // For example, with totalnum 25 and a lowered iRec of 30, the method returns
            // TotalInfos 25 and no rows.
            if (iRec >= totalnum) return infolists; //如果当前记录数大于总记录数则返回空值
            foreach (XLGGInfo s in MOInfo)
            {
                // CanEdit and CanDelete are asked of the service for each row separately, so rows
                // can carry different rights.
                XLCPInfo Info = new XLCPInfo(s, ymbo.CanEdit(s), ymbo.CanDelete(s));
                infolists.Infos.Add(Info);//将符合条件的信息添加到返回列表中
            }
            return infolists; 
        }

        /// <summary>
        /// 线缆报价系统-->线缆报价-->线缆产品报价[获取历史产品规格信息]
        /// </summary>
        /// <returns></returns>
        [AjaxMethod()]
        public static List<XLGGInfo> GetLSXLGGInfoList(string sXLXHGGlist,string sXLXH, string sXLGGID, string sJGBID)
        {
            List<XLGGInfo> infolists = new List<XLGGInfo>();
            PriceQuoteService ymbo = new PriceQuoteService();
            // All four filter strings are passed through unchanged.
            infolists = ymbo.GetLSXLGGInfoList(sXLXHGGlist,sXLXH, sXLGGID, sJGBID);
            return infolists;
        }

        /// <summary>
        /// 线缆报价系统-->线缆报价-->线缆产品报价[获取结构表列表]
        /// </summary>
        /// <returns></returns>
        [AjaxMethod()]
        public static List<JGBInfo> GetJGBInfoListbyBJFLID(string sBJFLID)
        {
            List<JGBInfo> infolists = new List<JGBInfo>();
            PriceQuoteService ymBO = new PriceQuoteService();
            infolists = ymBO.GetJGBInfoList(sBJFLID);
            return infolists;
        }

        /// <summary>
        /// 线缆报价系统-->线缆报价-->线缆产品报价[获取报价分类列表]
        /// </summary>
        /// <returns></returns>
        [AjaxMethod()]
        public static string[] GetBJFLlist()
        {
            string[] BJFLlist ;
            PriceQuoteService ymBO = new PriceQuoteService();
            // The service's array is returned as it is.
            BJFLlist = ymBO.GetBJFLlist();
            return BJFLlist;
        }
        #endregion

        #region 报价需要用到的方法

        /// <summary>
        /// 线缆报价系统-->线缆报价-->线缆产品报价[客户端生成报价]
        /// </summary>
        /// <returns></returns>
        [AjaxMethod()]
        public static string GetYZZ(string cs_SL, string cs_XLXHID, string cs_XLGGID, string cs_DYDJID
                                , string cs_XLBZID,string cs_WGCP, string cs_BJFLID,string cs_BJ,string cs_JGBID
                                , string cs_TBJCLID, string cs_TJ, string cs_LBJCLID, string cs_LJ)
        {
            
            string yzz = "";
            PriceQuoteService ymBO = new PriceQuoteService();
            // All thirteen inputs are strings and pass to the service in this method's own order.
            yzz = ymBO.GetYZZ(cs_SL, cs_XLXHID, cs_XLGGID, cs_DYDJID
                             , cs_XLBZID, cs_WGCP ,cs_BJFLID,cs_BJ,cs_JGBID
                              , cs_TBJCLID, cs_TJ, cs_LBJCLID, cs_LJ);
            return yzz;
        }

        /// <summary>
        /// 线缆报价系统-->线缆报价-->线缆产品报价[客户端更改调价因子后再次生成报价]
        /// </summary>
        /// <returns></returns>
        [AjaxMethod()]
        public static string GetYZZbyTJYZ(string cs_XLXHID, string cs_XLGGID, string cs_XLBZID, string cs_DYDJID, string cs_WGCP
                                        , string cs_BJDFL, string cs_YZID, string cs_YZZ, string cs_sTJYZChangelist
                                        , string cs_BJ, string cs_SL, string cs_JGBID, string cs_TBJCLID, string cs_TJ
                                        , string cs_LBJCLID, string cs_LJ)
        {
            string yzz = "";
            PriceQuoteService ymBO = new PriceQuoteService();
            // This calls ComputeAdjustedPriceByRule with sixteen strings. Their order differs from
            // GetYZZ: cs_XLBZID comes before cs_DYDJID and cs_SL comes late, so callers must match
            // each signature separately.
            yzz = ymBO.ComputeAdjustedPriceByRule(cs_XLXHID, cs_XLGGID, cs_XLBZID, cs_DYDJID, cs_WGCP
                                          , cs_BJDFL, cs_YZID, cs_YZZ, cs_sTJYZChangelist
                                          , cs_BJ, cs_SL, cs_JGBID, cs_TBJCLID, cs_TJ
                                          , cs_LBJCLID, cs_LJ);
            return yzz;
        }

        /// <summary>
        /// 线缆报价系统-->线缆报价-->线缆产品报价[初始化调价因子数据服务端]
        /// </summary>
        /// <returns></returns>
        [AjaxMethod()]
        public static ArrayList InitGrid(string sBJDFL)
        {
            ArrayList yzzInfo = new ArrayList();
            PriceQuoteService ymBO = new PriceQuoteService();
            // The empty list made above is discarded, and the untyped ArrayList that the service
            // builds for sBJDFL is returned.
            yzzInfo = ymBO.InitGrid(sBJDFL); 
            return yzzInfo;
        }

        

        #endregion
    }
}
