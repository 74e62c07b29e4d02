/*
 * A help page that only sets its module id and name and then initializes, calling InitPage and
 * after it base.InitPage.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class H5XLXSJBGCJMX : HelpBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected HiddenField txtGH;

        #region 初始化
        protected void Page_Load(object sender, EventArgs e)
        {
            // The id and name are set before either initialization call runs.
            UMID = 100860098;
            UMName = "线缆销售价格表查询(H5)";

            InitPage();

            base.InitPage();
        }
        #endregion
    }
}
