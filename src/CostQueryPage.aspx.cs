/*
 * Help page that shows the cost option BJU061. On every load, post-backs included, it sets the
 * module id and name, calls InitPage, and then writes the option into the text box.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_CONTROL;
    using BraraRia.N_MODEL.Page;
    using System;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class CostQueryPage : HelpBase
    {
        protected HtmlForm form1;
        protected HtmlHead Head1;
        protected ScriptManager ScriptManager1;
        protected BraraRia.N_CONTROL.gtTextBox CostOptionTextBox;

        protected void Page_Load(object sender, EventArgs e)
        {
            base.UMID = 0x6030101;
            base.UMName = "材料成本查询";
            base.InitPage();
            // Read after InitPage, and rewritten on each post-back, so any edit in the box is
            // replaced.
            this.CostOptionTextBox.Text = base.GetOption("BJU061");
        }
    }
}
