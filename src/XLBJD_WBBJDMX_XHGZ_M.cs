/*
 * Declares two query fields, THQ and THH, each with its display caption.
 */
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_WBBJDMX_XHGZ_M : TBaseNamedQuery
    {
        public XLBJD_WBBJDMX_XHGZ_M()
        {
            AddFieldDefs("THQ", "替换前");
            AddFieldDefs("THH", "替换后");
        }
    }

}
