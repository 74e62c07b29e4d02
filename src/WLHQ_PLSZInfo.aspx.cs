/*
 * A small dialog that takes one number and passes it back to the page that opened it. Page_Load
 * registers the master and the WLHQ_PLSZ entity, turns off every master toolbar button, sets the
 * number box's decimal places and, on the first request, picks the label text from the FLAG
 * parameter. OK writes FLAG and the number into the owner's controls, whose ids arrive as page
 * parameters, clicks the owner's callback button and closes the dialog. Cancel only closes it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Source;
using BraraRia.N_MISPRO.Utility;

using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
namespace BraraRia.CableSalesQuote
{
    public class WLHQ_PLSZInfo : SingleCardBase
    {
        protected Table ContentTable;
        protected gtToolButton OkButton;
        protected gtToolButton CancelButton;
        protected gtLabel ValueLabel;
        protected gtNumTextBox txtNumValue;
        protected gtLabel GtLabel1;

        private WLHQ_PLSZ entity = new WLHQ_PLSZ();

        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)Page.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860032;
            UMName = "线缆销售报价物料行情";

            this.CurMaster = this.Master;
            this.CurEntity = entity;

            PageHeight = 180;
            PageWidth = 420;
            // Every master toolbar button is turned off, so the dialog acts only through
            // btnOK_Click and btnQX_Click.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            // Decimal places follow XLBJDUtils.BJCLPriceDecimal and are set on every request,
            // before InitPage.
            this.txtNumValue.DecimalPlaces = XLBJDUtils.BJCLPriceDecimal;

            this.InitPage();

            if (!IsPostBack)
            {
                this.InitControl();
            }
        }

        private void InitControl()
        {
            // FLAG CLJG or CGJG chooses the label text; any other value keeps the label as it is.
            if (this.PageParam.GetRTrimString("FLAG").Equals("CLJG"))
            {
                this.ValueLabel.Text = "含税材料价格：";
            }
            else if (this.PageParam.GetRTrimString("FLAG").Equals("CGJG"))
            {
                this.ValueLabel.Text = "含税采购价格：";
            }
        }

        protected void btnOK_Click(object sender, EventArgs e)
        {
            DialogOperationScript script = new DialogOperationScript(Page);
            // Both values are written to the owner's controls before its button is clicked, so the
            // owner's callback handler can read FLAG and the number. Execute is called after all
            // steps are added.
            script.SetOwnerControlValue(PageParam.GetRTrimString("txtCallBackFlagCID"), PageParam.GetRTrimString("FLAG"));
            script.SetOwnerControlValue(PageParam.GetRTrimString("txtCallBackNumCID"), this.txtNumValue.Value.ToString().Trim());
            script.ClickOwnerButton(PageParam.GetRTrimString("btnCallBackCID"));
            script.CloseSelf();
            script.Execute();
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            this.CloseWindow();
        }
    }
}
