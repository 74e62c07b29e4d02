/*
 * Registers module id 100860043, its title, the master page, the query table and a
 * MaterialReplacementQuery entity with the single-query base class, then calls InitPage on every
 * request. The class adds no handlers or validation of its own, and the label and text box fields
 * are only declared here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    ///<summary>
    ///外部线缆产品导入查询页面
    ///</summary>
    public class XLBJD_WBBJDMX_TDGXWHQuery : BraraRia.N_MODEL.Page.SingleQueryBase
    {

        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected BraraRia.N_CONTROL.gtLabel GtLabel6;
        protected BraraRia.N_CONTROL.gtTextBox txtTHQXH;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected BraraRia.N_CONTROL.gtTextBox txtTHQGG;
        protected BraraRia.N_CONTROL.gtLabel GtLabel4;
        protected BraraRia.N_CONTROL.gtTextBox GtTextBox1;
        protected BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected BraraRia.N_CONTROL.gtTextBox txtTHHXH;
        protected BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected BraraRia.N_CONTROL.gtTextBox txtTHHGG;
        protected BraraRia.N_CONTROL.gtLabel GtLabel5;
        protected BraraRia.N_CONTROL.gtTextBox GtTextBox2;

        public BraraRia.N_MODEL.Page.MasterSingleQuery Master { get { return (BraraRia.N_MODEL.Page.MasterSingleQuery)base.Master; } }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = Master;

            CurQueryEntity = queryentity;
            CurQueryTable = QueryTalbe;
            // Unlike the other query page, this one sets no page size and has no first-request
            // branch before InitPage.
            InitPage();
        }

        /// <summary>
        /// A new entity is made with each page instance, so it does not carry over between
        /// requests.
        /// </summary>
        private MaterialReplacementQuery queryentity = new MaterialReplacementQuery();

    }


}
