/*
 * Builds a single-table query page. Page_Load attaches the VoltageLevelMappingQuery entity and the
 * QueryTalbe layout table to the base query page. On the first request it also fills the cbxDYDJID
 * drop-down, then calls InitPage.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.CableSalesQuote;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_WBBJDMX_DYDJTHQuery : BraraRia.N_MODEL.Page.SingleQueryBase
    {
        protected System.Web.UI.WebControls.Table QueryTalbe;
        protected BraraRia.N_CONTROL.gtLabel GtLabel6;
        protected BraraRia.N_CONTROL.gtTextBox txtWBDYDJ;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected BraraRia.N_CONTROL.gtComboBox cbxDYDJID;

        private VoltageLevelMappingQuery queryentity = new VoltageLevelMappingQuery();

        public BraraRia.N_MODEL.Page.MasterSingleQuery Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleQuery)this.Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = Master;
            CurQueryEntity = queryentity;
            CurQueryTable = QueryTalbe;
            // The combo is filled only on the first request, and postbacks do not rebuild its
            // list.
            if (!IsPostBack)
            {
                InitControls();
            }
            InitPage();
        }

        private void InitControls()
        {
            // Lists each distinct XLDYDJB_DYDJID once, using the id as both value and text, sorted
            // by id. Rows whose XLDYDJB_TYBZ is 'Y' are left out, and a null flag counts as 'N',
            // so those rows stay listed.
            TComboBox.SetComboBox("DBERP", cbxDYDJID,
             @"select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by ID ", true);

        }
    }
}
