/*
 * Sets up a single-query page: every load passes the module id, title, master page, query table
 * and a MaterialCostQuery entity to the base class and calls InitPage. Only on the first request
 * does it hide some controls.
 */
using BraraRia.N_MODEL.Page;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_CLCBQuery : N_MODEL.Page.SingleQueryBase
    {
        protected Table QueryTalbe;
        protected TableCell TableCell2;
        protected gtCheckBox chkXSFBJYY;
        protected TableCell TableCell1;
        protected gtCheckBox chkZSBJZC;
        protected TableCell lblZSJJZC;
        protected gtCheckBox chkZSJJZC;
        protected TableCell TableCell3;
        protected gtCheckBox chkBXSCLCB;
        protected TableRow tbrXSGYBZ;
        protected TableCell TableCell4;
        protected gtCheckBox chkXSGYBZ;
        protected gtLabel GtLabel3;
        protected gtTextBox txtJGBLX;

        /// <summary>
        /// A new entity per page instance, handed to the base as CurQueryEntity.
        /// </summary>
        private MaterialCostQuery queryentity = new MaterialCostQuery();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            this.UMID = 100860010;       //机能树分配模块号
            this.UMName = "线缆销售报价单表价 ";
            this.CurMaster = this.Master;
            this.CurQueryTable = this.QueryTalbe;
            this.CurQueryEntity = queryentity;
            this.InitPage();
            // Postbacks skip InitControl, so the visibility changes are made only once.
            if (!this.IsPostBack)
            {
                this.InitControl();
            }
        }
        private void InitControl()
        {
            // Only the exact text N after trimming hides these two controls.
            if (txtJGBLX.Text.Trim().Equals("N"))
            {
                lblZSJJZC.Visible = false;
                chkZSJJZC.Visible = false;
            }
            // The whole row is hidden when module 102109001 is not active.
            if (!N_MISPRO.TableCache.DSActiveModule.IsActiveModule(102109001))
            {
                tbrXSGYBZ.Visible = false;
            }

        }
        /// <summary>
        /// Replaces the inherited Master property with a cast to MasterSingleQuery, which throws if
        /// the page uses another master type.
        /// </summary>
        public MasterSingleQuery Master
        {
            get { return (MasterSingleQuery)this.Page.Master; }
        }

    }
}
