/*
 * Two static overloads save an order detail by passing their arguments straight to DoCPJJ on this
 * class. They differ only in whether the caller supplies maxXH or it is fixed at 0.0.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_MISPRO.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL._001FT;
using BraraRia.N_MODEL._001FT.WSWYGL;

namespace BraraRia.CableSalesQuote {
    public partial class MaterialMarketPriceList : OperationBase {
        #region 从报价单中得到相应的值，并且写入相应的列
        public static void SaveOrderDetail(TDatabase dberp, string sMXBH,string sJGBID, bool bInsertXLXSJGBYZZ0, int iXSWS, string sJSBLFS, string sWHRID, string sWHR, string sBJU003) {
            // The two string arguments after the boolean flag are always passed as empty strings,
            // and maxXH is fixed at 0.0.
            MaterialMarketPriceList.DoCPJJ(dberp, sMXBH, sJGBID, bInsertXLXSJGBYZZ0, "", "", iXSWS, sJSBLFS, sWHRID, sWHR, 0.0, sBJU003);
        }
        public static void SaveOrderDetail(TDatabase dberp, string sMXBH, string sJGBID, bool bInsertXLXSJGBYZZ0, int iXSWS, string sJSBLFS, string sWHRID, string sWHR,double maxXH, string sBJU003) {
            // Same call as the other overload, except that the caller's maxXH reaches DoCPJJ
            // unchanged.
            MaterialMarketPriceList.DoCPJJ(dberp, sMXBH, sJGBID, bInsertXLXSJGBYZZ0, "", "", iXSWS, sJSBLFS, sWHRID, sWHR,maxXH, sBJU003);
        }
        #endregion
    }
}
