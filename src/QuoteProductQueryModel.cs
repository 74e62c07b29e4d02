/*
 * Declares a named query that filters quote products by cable model, voltage grade, specification
 * and standard. Every key carries the XLBJPJDWZL_ column prefix, matching that table's column
 * names.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class QuoteProductQueryModel : TBaseNamedQuery
    {
        public QuoteProductQueryModel()
        {
            AddFieldDefs("XLBJPJDWZL_XLXHID", "线缆型号");
            AddFieldDefs("XLBJPJDWZL_DYDJID", "电压等级");
            AddFieldDefs("XLBJPJDWZL_XLGGID", "线缆规格");
            AddFieldDefs("XLBJPJDWZL_XLBZID", "线缆标准");
        }
    }
}
