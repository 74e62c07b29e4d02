/*
 * Query page for module 100860097. Each load hands the master page, the QueryTalbe control table
 * and a ProductQuoteQuery entity to SingleQueryBase. It fills the two drop-downs on the first
 * request only, then InitPage sets up the query.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW.Page;
using Newtonsoft.Json;

using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using System.Linq;

namespace BraraRia.CableSalesQuote
{
    public partial class BJCPXDQuery : SingleQueryBase 
    {
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)((System.Web.UI.Page)this).Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860097;
            this.UMName = "报价产品修订";
            base.CurMaster = Master;
            //把列表赋值进来
            base.CurQueryTable = QueryTalbe;
            //调用实体类
            base.CurQueryEntity = (TBaseNamedQuery)queryentity;
            // Only the initial request fills the lists, so postbacks skip these database reads.
            if (!IsPostBack)
            {
                InitControl();
            }

            //以下必须放在最后
            base.InitPage();

        }
        private void InitControl()
        {
            // The line-type list shows XLBZ_XLBZLXMC keyed by XLBZ_XLBZID in XLBZ_PX order. The
            // voltage list uses each distinct voltage id as both value and text.
            TComboBox.SetComboBox("DBERP", cbxST, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ order by XLBZ_PX,XLBZ_XLBZID", true);
            TComboBox.SetComboBox("DBERP", cbxDYDJID, "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where 1=1 order by ID ", true);
        }
        private ProductQuoteQuery queryentity = new ProductQuoteQuery();
    }
}
