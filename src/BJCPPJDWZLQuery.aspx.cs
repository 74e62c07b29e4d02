/*
 * Sets up a single-query page for the UMID shown. Every load hands the page's identity, master,
 * query table QueryTalbe and query entity to the SingleQueryBase members. The three filter combo
 * boxes are filled from DBERP only on the first request, and InitPage runs on every request,
 * postbacks included.
 */
using System;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public partial class BJCPPJDWZLQuery : SingleQueryBase
    {
        /// <summary>
        /// 母版页
        /// </summary>
        public MasterSingleQuery Master
        {
            // This is a direct cast, so if the page's master is not a MasterSingleQuery the getter
            // throws InvalidCastException.
            get { return (MasterSingleQuery)this.Page.Master; }
        }

        /// <summary>
        /// 后台的实体类
        /// </summary>
        private QuoteProductQueryModel queryentity = new QuoteProductQueryModel();

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860132;
            this.UMName = @"报价产品盘具单位重量";
            this.CurMaster = Master;
            this.CurQueryTable = QueryTalbe;
            this.CurQueryEntity = queryentity;
            if (!IsPostBack)
            {
                InitControls();
            }
            InitPage();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControls()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            // Each query's first column becomes the item value and its second the text. The DYDJID
            // combo selects the same column for both, and distinct drops repeated IDs.
            TComboBox.SetComboBox("DBERP",cbxXLXHID, @"select XLXHB_XLXHID,XLXHB_XLXHMC from XLXHB where 1=1 order by XLXHB_XLXHID", false);
            TComboBox.SetComboBox("DBERP",cbxXLBZID, @"select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 order by XLBZ_XLBZID", false);
            TComboBox.SetComboBox("DBERP",cbxDYDJID, @"select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as NAME from XLDYDJB where 1=1 order by ID", false);
        }

       
    }
}
