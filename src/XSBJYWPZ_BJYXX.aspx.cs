/*
 * Query-condition page for the sales quote business configuration; Page_Load binds its module ID,
 * master, condition table and query entity to the shared single-query base page.
 */
using System;
using BraraRia.N_MISPRO.Query;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class SalesQuoteInfoQueryPage : SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected gtLabel lblXM;
        protected gtTextBox txtXM;

        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)Page.Master; }
        }

        /// <summary>
        /// The module ID, name, master, query table and query entity are all handed to the base
        /// class before InitPage is called.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860062; UMName = "销售报价业务配置";
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;
            InitPage();
        }

        private SalesQuoteInfoQueryEntity queryentity = new SalesQuoteInfoQueryEntity();
    }
}
