/*
 * Declares the entity manager for table XLXSBJDMXFD in DBERP through the TableMap attribute, with
 * IsWorkFlow and UseWhr set to false. It adds no members of its own.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价单盘费管理
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJDMXFD", Umid = 100860080, IsWorkFlow = false, UseWhr = false, QuerySelSql = "")]
    public class ReelQuoteManager : EntityManager
    {
        public ReelQuoteManager()
        {
        }
    }
}
