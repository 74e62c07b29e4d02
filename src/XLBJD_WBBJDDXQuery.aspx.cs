/*
 * Query page whose search panel offers before and after fields for model, specification and
 * voltage grade, plus a remark box, bound to a ReplacementQuery definition. Page_Load registers
 * UMID 100860043, the same number the CableSubstitutionManager table map carries. On every request
 * it hands the query entity and the QueryTalbe table to the base class before calling InitPage.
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
using BraraRia.N_MISPRO.Utility;
using Newtonsoft.Json;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_WBBJDDXQuery : SingleQueryBase
    {
        private ReplacementQuery queryentity = new ReplacementQuery();
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = this.Master;
            CurQueryEntity = queryentity;
            CurQueryTable = QueryTalbe;
            InitPage();
        }

        public MasterSingleQuery Master 	//   (必须)
        {
            get { return (MasterSingleQuery)base.Master; }
        }
        protected Table QueryTalbe;	// (必须)
        protected gtLabel lblTHQXH;
        protected gtTextBox txtTHQXH;
        protected gtLabel lblTHHXH;
        protected gtTextBox txtTHHXH;
        protected gtLabel lblTHQGG;
        protected gtTextBox txtTHQGG;
        protected gtLabel lblTHHGG;
        protected gtTextBox txtTHHGG;
        protected gtLabel lblTHQDYDJ;
        protected gtTextBox txtTHQDYDJ;
        protected gtLabel lblTHHDYDJ;
        protected gtTextBox txtTHHDYDJ;
        protected gtLabel lblTHBZ;
        protected gtTextBox txtTHBZ;
    }
}
