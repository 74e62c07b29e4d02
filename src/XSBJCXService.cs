/*
 * Exposes quotation lookups as static Ajax methods, each of which creates a new QuotationBusiness
 * and returns what it yields. Most pass the business result through unchanged. GetXLGGInfoList
 * adds paging: it converts the start record, reports the total, and wraps each row with its edit
 * and delete permissions.
 */
using System.Collections.Generic;
using System.Web;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MISPROAS.Web.AjaxServices;
using BraraRia.N_WORKFLOW.Model;

namespace BraraRia.CableSalesQuote
{
    ///<summary>
    /// XSBJCXService
    ///</summary>
    public class XSBJCXService : ServiceBase
    {
        #region 相关Ajax方式调用函数
        /// <summary>
        /// 获取产品用途信息
        /// </summary>
        /// <returns></returns>
        [AjaxMethodAttribute]
        public static List<CPYTInfo> GetCPYTInfoList()
        {
            // The new list is replaced by the business result, so the caller gets exactly what
            // GetCPYTInfoList returns.
            List<CPYTInfo> list = new List<CPYTInfo>();
            QuotationBusiness XLCPYTBO = new QuotationBusiness();
            list = XLCPYTBO.GetCPYTInfoList();
            return list;
        }
        #endregion

        #region 系列相关Ajax方式调用
        /// <summary>
        /// 通过ajax方式获取系列列表
        /// </summary>
        /// <param name="sCPYT"></param>
        /// <param name="sXLXHID"></param>
        /// <param name="isMHCX"></param>
        /// <returns></returns>
        [AjaxMethodAttribute]
        public static List<ModelInfo> GetXLXHInfoList(string sCPYT, string sXLXHID, string isMHCX)
        {
            List<ModelInfo> list = new List<ModelInfo>();
            QuotationBusiness XLBJCXBO = new QuotationBusiness();
            list = XLBJCXBO.GetXLXHInfoList(sCPYT, sXLXHID, isMHCX);
            return list;
        }


        #endregion

        #region 规格相关
        /// <summary>
        /// 产品目录码表数据筛选
        /// </summary>
        /// <param name="iNUM">页面数:10/20</param>
        /// <param name="iRec">当前的记录数</param>
        /// <param name="sXLXH">系列序号</param>
        /// <param name="sDYDJ">调价段</param>
        /// <param name="sXLGGID">系列规格ID</param>
        /// <param name="sJGBID">价格表编号</param>
        /// <param name="isMHCX">是否模糊查询</param>
        /// <returns></returns>
        [AjaxMethodAttribute]
        public static InfoList<XLCPInfo> GetXLGGInfoList(int iNUM, int iRec, string sXLXH, 
            string sDYDJ, string sXLGGID, string sJGBID, string isMHCX, string sCPML)
        {
            // iRec arrives 1-based and becomes a 0-based offset, which is passed before the page
            // size iNUM. Example: iRec 21 with iNUM 10 asks for records starting at offset 20.
            iRec = iRec - 1;
            InfoList<XLCPInfo> list = new InfoList<XLCPInfo>();

            int totalsize;

            QuotationBusiness XLCPBO = new QuotationBusiness();
            List<XLGGInfo> alist = XLCPBO.GetXLGGInfoList(iRec, iNUM,
                sXLXH, sDYDJ, sXLGGID, sJGBID, isMHCX, sCPML, out totalsize);

            // TotalInfos takes totalsize from the business call and is set even when no rows
            // follow.
            list.TotalInfos = totalsize;

            // An offset at or past the total returns an empty page that still reports the total.
            // Example: a total of 25 with iRec 26 gives offset 25, so nothing is added.
            if (iRec >= totalsize)
                return list;
            XLCPInfo cpInfo;

            foreach (XLGGInfo g in alist)
            {
                // Each row is wrapped with CanEdit and CanDelete evaluated for that row, so both
                // checks run once per returned row.
                cpInfo = new XLCPInfo(
                    g,
                    XLCPBO.CanEdit(g),
                    XLCPBO.CanDelete(g));
                   list.Infos.Add(cpInfo);
            }
            return list;
        }
        /// <summary>
        /// 获取历史报价单规格信息
        /// </summary>
        /// <param name="sXLXHGGlist"></param>
        /// <param name="sXLXH"></param>
        /// <param name="sXLGGID"></param>
        /// <param name="sJGBID"></param>
        /// <returns></returns>
        [AjaxMethodAttribute]
        public static List<XLGGInfo> GetLSXLGGInfoList(string sXLXHGGlist, string sXLXH,string sXLGGID, string sJGBID)
        {
            List<XLGGInfo> list = new List<XLGGInfo>();
            QuotationBusiness MXBackOrder = new QuotationBusiness();
            // Passes all four arguments through unchanged and in the same order.
            list = MXBackOrder.GetLSXLGGInfoList(sXLXHGGlist, sXLXH, sXLGGID, sJGBID);
            return list;
        }
        #endregion

        #region 价格表相关
        /// <summary>
        /// 获取价格表信息
        /// </summary>
        /// <returns></returns>
        [AjaxMethodAttribute]
        public static List<JGBInfo> GetJGBInfoList()
        {
            List<JGBInfo> list = new List<JGBInfo>();
            QuotationBusiness XLBJCXBO = new QuotationBusiness();
            list = XLBJCXBO.GetJGBInfoList();
            return list;
        }
        #endregion
    }
}
