/*
 * Adds a static UpdateCLCB overload to the MaterialMarketPriceList partial class that takes one
 * argument fewer and forwards to a longer overload.
 */
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Attr;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Workflow;
namespace BraraRia.CableSalesQuote
{
    public partial class MaterialMarketPriceList : OperationBase
    {
        /// <summary>
        /// Every parameter passes through unchanged and in the same order, and this method neither
        /// opens nor disposes the database or SQL builder.
        /// </summary>
        public static void UpdateCLCB(TDatabase dberp, SqlBuilder SQL, string sJGBID, string sJGCZBID, string sJGCZBBBID, int iXSWS, string sJSBLFS, string sWHRID, string sWHR, double maxXH, string sJGBID1, string sTBJCLID_JGBBJ, string sLBJCLID_JGBBJ, double dTJ_JGBBJ, double dLJ_JGBBJ, string sBJDID, int iMinXH, string sBJU003)
        {
            // An empty string fills the extra slot between iMinXH and sBJU003, and any exception
            // from the target overload reaches the caller.
            UpdateCLCB(dberp, SQL, sJGBID, sJGCZBID, sJGCZBBBID, iXSWS, sJSBLFS, sWHRID, sWHR, maxXH, sJGBID1, sTBJCLID_JGBBJ, sLBJCLID_JGBBJ, dTJ_JGBBJ, dLJ_JGBBJ, sBJDID, iMinXH, "", sBJU003);
        }
    }
}
