/*
 * Public parameterless constructor of the partial XLBJDCalcUtils class; it does no initialization
 * here.
 */
using System.Web;  
using System.Web.Security;  
using System.Web.UI;  
using System.Web.UI.WebControls;  
using System.Web.UI.WebControls.WebParts;  
using System.Web.UI.HtmlControls;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
	public partial class XLBJDCalcUtils
	{
		public XLBJDCalcUtils()
		{
		}
	}
}
