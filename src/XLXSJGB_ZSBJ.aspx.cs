/*
 * Defines a named query whose constructor registers four field definitions on the TBaseNamedQuery
 * base, each a code paired with a Chinese caption.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_RELATION;
using System.Web.UI.HtmlControls;
using BraraRia.N_COMPRESS;
using BraraRia.N_WORKFLOW;
using Newtonsoft.Json.Linq;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线路销售价格单价组成表
    /// </summary>
    public class QuoteDisplayFields : TBaseNamedQuery
    {
        /// <summary>
        /// 线路销售价格单展示组成
        /// </summary>
        public QuoteDisplayFields()
        {
            // The fields are registered in the order shown, and nothing else is configured, so the
            // base class decides how these definitions are used.
            AddFieldDefs("ZSBJZC", "展示表价组成");
            AddFieldDefs("ZSJJZC", "展示基价组成");
            AddFieldDefs("XSCLCB", "显示材料成本");
            AddFieldDefs("HSBZ", "含税价格");
        }
    }
}
