using System;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 型号替换 query form of XLBJD_WBBJDMX_XHTHList: the outside model and the system model it is
    /// replaced by (XLBJD_WBBJDMX_XHTH_M).
    /// </summary>
    public class XLBJD_WBBJDMX_XHTHQuery : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtTextBox txtWBXLXHID;
        protected gtTextBox txtXTXLXHID;

        private XLBJD_WBBJDMX_XHTH_M queryentity = new XLBJD_WBBJDMX_XHTH_M();

        public new MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = Master;
            CurQueryTable = QueryTalbe;
            CurQueryEntity = queryentity;
            InitPage();
        }
    }
}
