/*
 * Sets up a help page by giving it a UMID and a name and then running page initialisation.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class H5XLXSJBGCJ : BraraRia.N_MODEL.Page.HelpBase
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.WebControls.HiddenField txtGH;

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860098;
            UMName = "线缆销售价格表查询(H5)";
            ((BraraRia.N_MODEL.Page.PageBase)this).InitPage();

            // Runs InitPage twice, first through a cast to PageBase and then through base.
            base.InitPage();
        }
    }
}
