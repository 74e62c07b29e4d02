/*
 * Registers a query page with the base query class. Page_Load sets the module id and name, the
 * master, the query entity and QueryTalbe as the criteria table, then calls base.InitPage last so
 * that the setup sees all of these values.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class ExternalWireImportQuery : SingleQueryBase
    {
        protected Table QueryTalbe;
        protected gtLabel lbl1;
        protected gtTextBox txtYCLLX;
        protected gtLabel lbl2;
        protected gtTextBox txtYCLGZ;

        private ExternalWireImportModel queryentity = new ExternalWireImportModel();

        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)Page.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = Master;
            CurQueryEntity = queryentity;
            CurQueryTable = QueryTalbe;
            base.InitPage();
        }
    }
}
