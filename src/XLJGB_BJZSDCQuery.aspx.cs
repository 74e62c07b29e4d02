/*
 * Query page for list-price trace export that registers UMID 100860001 and passes its query entity
 * and table to the base class before InitPage.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    public partial class XLJGB_BJZSDCQuery : SingleQueryBase
    {
        private QuoteDisplayFields queryentity = new QuoteDisplayFields();
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860001;
            UMName = "表价追溯导出 ";
            CurMaster = this.Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;
            InitPage();
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        /// <summary>
        /// Runs only on the first request and has an empty body.
        /// </summary>
        private void InitControl()
        {

        }
        public MasterSingleQuery Master 	//   (必须)
        {
            get { return (MasterSingleQuery)base.Master; }
        }
        protected Table QueryTalbe;	// (必须)
        protected TableCell TableCell1;
        protected gtCheckBox chkZSBJZC;
        /// <summary>
        /// Declared as a TableCell despite its lbl prefix. The four check boxes are the only input
        /// controls on the page.
        /// </summary>
        protected TableCell lblZSJJZC;
        protected gtCheckBox chkZSJJZC;
        protected TableCell TableCell3;
        protected gtCheckBox chkBXSCLCB;
        protected TableCell TableCell2;
        protected gtCheckBox chkHSBJ;
    }
}
