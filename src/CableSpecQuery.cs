/*
 * Registers three query fields on the TBaseNamedQuery base, pairing each column name with its
 * display label (cable base model, colour and core structure).
 */
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OracleClient;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW;

namespace BraraRia.CableSalesQuote
{
    public class CableSpecQuery : TBaseNamedQuery
    {
        /// <summary>
        /// Each new instance carries all three field definitions as soon as it is constructed.
        /// </summary>
        public CableSpecQuery()
        {
            this.AddFieldDefs("XLXHID", "线缆基本型号");
            this.AddFieldDefs("XLYSID", "颜色");
            this.AddFieldDefs("XXJGID", "芯线结构");
        }
    }
}
