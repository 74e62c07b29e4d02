/*
 * Declares the three fields of a named query, each as a field name with its display title: model
 * ID, exact-match flag and sort order.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class ModelPointEntity : TBaseNamedQuery
    {
        public ModelPointEntity()
        {
            AddFieldDefs("XLXHID", "线缆型号");
            AddFieldDefs("XHJQPP", "型号精确匹配");
            AddFieldDefs("PXFS", "排序方式");         
        }
    }
}
