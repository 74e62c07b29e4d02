/*
 * Runs a small dialog that collects an adjustment range and one factor value, then hands both back
 * to the page that opened it. Page parameters give the factor's ID and name, the initial range,
 * and the client IDs of the opener's two target fields and refresh button. All master toolbar
 * buttons are turned off, so the dialog's own confirm and cancel handlers are the only actions. On
 * confirm, a script writes the values into the opener, clicks its refresh button and closes the
 * dialog.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_JGBYZInfo : SingleCardBase
    {
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)((Page)this).Master; }
        }

        CableQuoteAdjustmentEntity entity = new CableQuoteAdjustmentEntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";

            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 180;
            PageWidth = 420;

            // Every standard card action is switched off, since this card only gathers input and
            // never saves the entity.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            InitPage();

            if (!IsPostBack)
            {
                InitControl();
            }
        }

        private void InitControl()
        {
            cbxSZFW.ClearItems();
            // The "checked records" option (N) is offered only when the opener passed N; the
            // "whole document" option (Y) is always present, so a caller passing Y leaves a single
            // choice.
            if (PageParam.GetRTrimString("PLSZAll").Equals("N"))
                cbxSZFW.Items.Add(new System.Web.UI.WebControls.ListItem("勾选记录", "N"));
            cbxSZFW.Items.Add(new System.Web.UI.WebControls.ListItem("整单记录", "Y"));
            cbxSZFW.SelectedValue = PageParam.GetRTrimString("PLSZAll");

            // The factor's label comes from the YZMC parameter, and its value starts at zero on
            // each first load.
            lblYZID.Text = PageParam.GetRTrimString("YZMC") + "：";
            txtYZZ.Value = 0.00;
        }

        protected void btnOK_Click(object sender, EventArgs e)
        {
            if (cbxSZFW.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价范围--不允许为空！");
                return;
            }

            string PLSZAll = cbxSZFW.SelectedValue.Trim();
            // Builds "factorID|value", so a factor ID of A1 with a value of 1.5 becomes "A1|1.5".
            string PLSZYZList = PageParam.GetRTrimString("YZID") + "|" + txtYZZ.Value.ToString();

            // The script steps run in order: both fields are set before the opener's refresh
            // button is clicked, so the refresh sees the new values, and Execute is called last.
            DialogOperationScript xDialogOperationScript = new DialogOperationScript(this);
            xDialogOperationScript.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZAllCID"), PLSZAll);
            xDialogOperationScript.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZYZListCID"), PLSZYZList);
            xDialogOperationScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
            xDialogOperationScript.CloseSelf();
            xDialogOperationScript.Execute();
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
    }
}
