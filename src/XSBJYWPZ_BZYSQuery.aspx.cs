/*
 * Query page for the 标准提醒色 function: Page_Load hands its query table and a QuoteStandardQuery
 * entity to SingleQueryBase, then calls InitPage so the base has them when it initialises.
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
using BraraRia.N_MISPRO.Page;
using BraraRia.N_MISPRO.Utility;

using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW.Page;
using BraraRia.N_MISPRO.UserProControl;

namespace BraraRia.CableSalesQuote
{
    public class XSBJYWPZ_BZYSQuery : SingleQueryBase
    {
        protected Table QueryTable;

        private QuoteStandardQuery queryentity = new QuoteStandardQuery();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860062;
            UMName = "标准提醒色";

            CurMaster = Master;
            CurQueryTable = QueryTable;
            CurQueryEntity = queryentity;
            this.InitPage();
        }
        /// <summary>
        /// Typed view of the page's master, so that CurMaster can be given the MasterSingleQuery
        /// instance.
        /// </summary>
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)base.Master; }
        }
    }
}
