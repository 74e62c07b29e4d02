/*
 * Sets this page's module number and title, copies a non-blank BJDID page parameter into txtBJDID,
 * and only then calls InitPage, so the base page sets up with that box already filled.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Newtonsoft.Json;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
	//投标数据快速录入[100860154]
	public class QuoteQuickEntryHelp : HelpBase
	{
		protected HtmlHead Head1;
		protected HtmlForm form1;
		protected ScriptManager ScriptManager1;
		protected gtTextBox txtBJDID;

		protected void Page_Load(object sender, EventArgs e)
		{
            UMID = 100860154;
            UMName = "投标数据快速录入";
            if (PageParam.ContainsKey("BJDID"))
            {
                string sBJDID = PageParam.GetRTrimString("BJDID").Trim();
                // A blank value leaves the box untouched.
                if (!sBJDID.Equals("")) txtBJDID.Text = sBJDID;                
            } 
			InitPage();
		}
	}
}
