/*
 * A dialog that sets one value on many quote lines at once. The value is either a quote standard
 * picked from XLBZ or a typed customer material, and the scope is either the checked lines or the
 * whole quote. Page_Load picks the mode from the page parameters and fills the lists on first load
 * only. btnQD_Click saves nothing itself: it writes the value and scope into the opener's
 * controls, whose ids come from the page parameters, then clicks the opener's refresh button and
 * closes.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价明细的报价标准（txtPLSZBZID）或客户物料（txtPLSZKHWLID）批量设置：选定的值与调整范围（勾选记录、整单记录）
    /// 写回报价单的控件，再点击它的刷新按钮（btnRefreshPLTZBZ、btnRefreshKHWL），由报价单更新明细
    /// </summary>
    public class XLBJD_MX_BJCPInfo : SingleCardBase
    {
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected Table BJCPTable;
        protected gtLabel lblTJFW;
        protected gtComboBox cbxTJFW;
        protected TableRow trXLBZID;
        protected gtLabel lblXLBZID;
        protected gtComboBox cbxXLBZID;
        protected TableRow trKHWLID;
        protected gtLabel lblKHWLID;
        protected gtTextBox txtKHWLID;

        /// <summary>
        /// Only handed to the base page as CurEntity; no record is loaded or saved through it here.
        /// </summary>
        ErpTableRecord entity = new ErpTableRecord();

        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)this.Page.Master; }
        }

        /// <summary>设置报价标准（否则为客户物料）</summary>
        private bool IsBZ
        {
            // The mode depends only on whether the opener passed txtPLSZBZID. The value of that
            // parameter, or of txtPLSZKHWLID, is the id of the opener control that receives the
            // result.
            get { return PageParam.ContainsKey("txtPLSZBZID"); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860000;
            UMName = "线缆销售报价单";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 200;
            PageWidth = 400;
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
            // Only one input row is visible, and btnQD_Click reads the same IsBZ test, so the
            // hidden input is never used.
            trXLBZID.Visible = IsBZ;
            trKHWLID.Visible = !IsBZ;
            if (!IsPostBack)
            {
                cbxTJFW.ClearItems();
                // The checked-records scope is offered only when PLSZAll is exactly N. Otherwise
                // the whole quote is the only choice, so index 0 selects whichever item comes
                // first.
                if (PageParam.GetRTrimString("PLSZAll").Equals("N")) cbxTJFW.Items.Add(new ListItem("勾选记录", "N"));
                cbxTJFW.Items.Add(new ListItem("整单记录", "Y"));
                cbxTJFW.SelectedIndex = 0;
                cbxXLBZID.ClearItems();
                TDatabase db = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(db);
                SQL.Add("select XLBZ_XLBZID,XLBZ_XLBZMS from XLBZ order by XLBZ_PX,XLBZ_XLBZID ");
                // Each standard shows its description, or its id when the description is blank;
                // the item value is always the trimmed id.
                foreach (DataRow dr in db.OpenDataSet(SQL).Tables[0].Rows)
                    cbxXLBZID.Items.Add(new ListItem(dr["XLBZ_XLBZMS"].ToString().Trim().Equals("") ? dr["XLBZ_XLBZID"].ToString().Trim() : dr["XLBZ_XLBZMS"].ToString().Trim(), dr["XLBZ_XLBZID"].ToString().Trim()));
            }
        }

        protected void btnQD_Click(object sender, EventArgs e)
        {
            string sValue = IsBZ ? cbxXLBZID.SelectedValue.Trim() : txtKHWLID.Text.Trim();
            // An empty value stops here with a message, so the opener is never touched.
            if (sValue.Equals(""))
            {
                ShowMessage(IsBZ ? "报价标准--不允许为空！" : "客户物料--不允许为空！");
                return;
            }
            // Steps queue in order: the value, then the scope, then the click, so the opener's
            // refresh runs after both controls are filled; Execute sends the queue.
            DialogOperationScript s = new DialogOperationScript(this);
            s.SetOwnerControlValue(PageParam.GetRTrimString(IsBZ ? "txtPLSZBZID" : "txtPLSZKHWLID"), sValue);
            s.SetOwnerControlValue(PageParam.GetRTrimString("txtPLSZAllCID"), cbxTJFW.SelectedValue.Trim());
            s.ClickOwnerButton(PageParam.GetRTrimString(IsBZ ? "btnRefreshPLTZBZ" : "btnRefreshKHWL"));
            s.CloseSelf();
            s.Execute();
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
    }
}
