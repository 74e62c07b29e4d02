/*
 * Declares a TBaseNamedQuery with two fields: JGBID labelled 调价表 and CPMLID labelled 产品目录. Only
 * JGBID passes the extra false argument to AddFieldDefs, and all lookup behaviour comes from the
 * base class.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// AdjustmentTableQuery 的摘要说明
    /// 功能：调价因子外部查询器：从调价表的调价因子中选择。
    /// </summary>
    public class AdjustmentTableQuery : TBaseNamedQuery
    {
        public AdjustmentTableQuery()
        {
            this.AddFieldDefs("JGBID", "调价表", false);
            this.AddFieldDefs("CPMLID", "产品目录");
        }
    }
}
