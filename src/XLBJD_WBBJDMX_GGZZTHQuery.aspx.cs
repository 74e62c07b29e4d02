/*
 * Query page whose Page_Load registers the master, a SpecReplaceQuery entity and the QueryTalbe
 * layout with SingleQueryBase before calling InitPage. txtTHQGG and txtTHHGG are its two input
 * boxes. It shares the module id and name of the card page.
 */
using System;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
	/// <summary>
	/// XLBJD_WBBJDMX_GGZZTHQuery 规格置换查询
	/// </summary>
	public class XLBJD_WBBJDMX_GGZZTHQuery : SingleQueryBase
	{
        protected Table QueryTalbe;
        protected gtLabel GtLabel6;
        protected gtTextBox txtTHQGG;
        protected gtLabel GtLabel1;
        protected gtTextBox txtTHHGG;

        private SpecReplaceQuery queryentity = new SpecReplaceQuery();

        public MasterSingleQuery Master
		{
            get { return (MasterSingleQuery)Page.Master; }
		}

		/// <summary>
		/// 页面载入处理过程
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			UMID = 100860043;
			UMName = "外部线缆产品导入";
			this.CurMaster = Master;
			this.CurQueryEntity = queryentity;
			this.CurQueryTable = QueryTalbe;
			this.InitPage();
		}

	}
}
