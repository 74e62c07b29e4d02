/*
 * Backs the H5 cable sales price table query page. On every load it sets the module id and display
 * title, then runs page initialization twice: first through the PageBase version and then through
 * the HelpBase base. The page declares no other state than its head, form, script manager and one
 * hidden field.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.CableSalesQuote;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPROAS.Model;
using BraraRia.N_MISPROAS.Model.Entity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BraraRia.N_WORKFLOW;

namespace  BraraRia.CableSalesQuote
{
    public class H5CablePriceQueryPage : HelpBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected HiddenField txtGH;

        protected void Page_Load(object sender, EventArgs e)
        {
        	base.UMID = 100860098;
            this.UMName = "线缆销售价格表查询(H5)";
            ((PageBase)this).InitPage();
            base.InitPage();
        }
    }
}
