/*
 * A query page that sets its module id and title and binds a ModelReplacementQuery entity and the
 * QueryTalbe table to the master before InitPage. The two text boxes are the only inputs declared.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;


namespace BraraRia.CableSalesQuote
{
    public class XLBJD_WBBJDMX_XHZZTHQuery : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel GtLabel6;
        protected gtTextBox txtTHQXH;
        protected gtLabel GtLabel1;
        protected gtTextBox txtTHHXH;

        private ModelReplacementQuery queryentity = new ModelReplacementQuery();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = Master;
            CurQueryEntity = queryentity;
            CurQueryTable = QueryTalbe;
            InitPage();
        }

        #region "页面克隆属性"
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)this.Page.Master; }
        }

        #endregion
    }
}
