/*
 * Sets up the batch price adjustment page. Page_Load sets the module number and title, copies a
 * BJDID page parameter into txtBJDID when one is passed, then calls InitPage.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class BatchPriceAdjustPage : HelpBase
    {
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected gtTextBox txtBJDID;

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860156;
            UMName = "批量调价";
            if(PageParam.ContainsKey("BJDID"))
            {
                string sBJDID = PageParam.GetRTrimString("BJDID").Trim();
                // A BJDID that is blank after trimming leaves the text box unchanged.
                if (!sBJDID.Equals("")) txtBJDID.Text = sBJDID;
            }
            InitPage();
        }
    }
}
