/*
 * Runs a small dialog in which the user picks a quote material from a drop-down and hands the
 * chosen ID back to the page that opened it. Page_Load sets up the shared card base and fills the
 * list once through InitControl. btnQD_Click then returns the selection directly, or for a
 * placeholder entry opens a second dialog and leaves btnRefreshCLMC_Click to reload the list and
 * return the value. The hidden field txtMaterialName is the hand-off point between that second
 * dialog and this page.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.ModelBase;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public class CLWL_PLSZInfo : SingleCardBase
    {
        protected Table ContentTable;
        protected gtToolButton btnConfirm;
        protected gtToolButton btnCancel;
        protected gtButton btnRefreshCLMC;
        protected gtLabel lblQuoteMaterial;
        protected gtComboBox cbxQuoteMaterial;
        protected HiddenField txtMaterialName;

        /// <summary>
        /// Handed to the base class as CurEntity in Page_Load; nothing else on this page reads it.
        /// </summary>
        private QuoteMaterialSettings entity = new QuoteMaterialSettings();
        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860013;
            this.UMName = "线缆销售报价材料物料";

            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 180;
            PageWidth = 420;
            // Every master toolbar button is switched off, so the master toolbar offers no actions
            // in this dialog.
            this.Master.EnableAttachBtn = false;
            this.Master.EnableCancelBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableInsertBtn = false;
            this.Master.EnablePrintBtn = false;

            this.Master.EnableRefreshBtn = false;
            this.Master.EnableSaveBtn = false;
            

            // Runs on every request, after the master and entity above have been assigned.
            base.InitPage();

            // The list is filled only on the first request; InitControl starts with ClearItems, so
            // calling it on a postback would rebuild the list.
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        /// <summary>
        /// 初始化物料信息选择页面
        /// </summary>
        private void InitControl()
        {
            TDatabase dbe = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder cmdSql = new SqlBuilder(dbe);

            cbxQuoteMaterial.ClearItems();

            // 下拉列表中不显示
            cmdSql.Clear();
            cmdSql.Add(" select XLXSBJCL_BJCLID, ");
            cmdSql.Add(" case");
            // Each row's display text joins ID, name and unit with '|', e.g. ID A01 with name
            // Copper gives "A01|Copper|Kg"; a blank name would give "A01|(尚未使用)", while the where
            // clause keeps only rows with a non-blank name that are not flagged Y in
            // XLXSBJCL_TYBZ.
            cmdSql.Add(" when isnull(XLXSBJCL_BJCLMC,' ')=' ' then rtrim(XLXSBJCL_BJCLID)||'|'||'(尚未使用)' else rtrim(XLXSBJCL_BJCLID)||'|'||rtrim(XLXSBJCL_BJCLMC)||'|'||'Kg' end ");
            cmdSql.Add(" from XLXSBJCL");
            cmdSql.Add(" where isnull(XLXSBJCL_BJCLMC,' ')<>' ' and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
            cmdSql.Add(" order by XLXSBJCL_BJCLID");

            DataSet ds = dbe.OpenDataSet(cmdSql);

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Column 1, the display text, becomes the item text and column 0 the item value,
                // so SelectedValue later yields the bare ID.
                this.cbxQuoteMaterial.Items.Add(new ListItem(ds.Tables[0].Rows[i][1].ToString().Trim(),
                                                    ds.Tables[0].Rows[i][0].ToString().Trim()));
            }

            this.cbxQuoteMaterial.ShowValue = false;
        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnQD_Click(object sender, EventArgs e)
        {
            // An empty selection only shows a message and returns nothing to the opener.
            if (this.cbxQuoteMaterial.SelectedValue.Trim().Equals(""))
            {
                this.ShowMessage("报价材料不允许为空！");
            }
            else if (this.cbxQuoteMaterial.SelectedItem.Text.Trim().Equals("(尚未使用)"))
            {
                //查询待新增编号
                this.txtMaterialName.Value = "";
                // The hidden field is cleared first, so btnRefreshCLMC_Click acts only after the
                // second dialog writes a name into it; that dialog gets the field's client ID and
                // the selected material ID, and the refresh button's client ID goes to
                // OpenDialogClickBtn.
                TPageParams pageParam = new TPageParams();
                pageParam.UrlPath = "CLWL_NEWInfo.aspx";
                pageParam.AddString("CLMCClientID", this.txtMaterialName.ClientID);
                pageParam.AddString("BJCL", this.cbxQuoteMaterial.SelectedValue.Trim());
                this.OpenDialogClickBtn(pageParam, this.btnRefreshCLMC.ClientID.ToString());
            }
            else
            {
                DialogOperationScript script = new DialogOperationScript(this.Page);
                // The ID is written into the opener's txtBJCLID before the opener's refresh
                // button, named by the RefreshCtrlID page parameter, is clicked, so the opener
                // refreshes with the new value; the dialog then closes and Execute runs the queued
                // steps.
                script.SetOwnerControlValue("ctl00_CPHForm_txtBJCLID", this.cbxQuoteMaterial.SelectedValue.Trim());
                script.ClickOwnerButton(PageParam.GetRTrimString("RefreshCtrlID"));
                script.CloseSelf();
                script.Execute();
            }
        }

        /// <summary>
        /// 刷新按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnRefreshCLMC_Click(object sender, EventArgs e)
        {
            // A blank hidden field means no name came back, and the click does nothing.
            if (!this.txtMaterialName.Value.Trim().Equals(""))
            {

                // The list is rebuilt from the database so a newly named material appears, then
                // the same hand-back as in btnQD_Click runs.
                this.InitControl();
                this.FormAreaUpdate();

                DialogOperationScript script = new DialogOperationScript(this.Page);
                script.SetOwnerControlValue("ctl00_CPHForm_txtBJCLID", this.cbxQuoteMaterial.SelectedValue.Trim());
                script.ClickOwnerButton(PageParam.GetRTrimString("RefreshCtrlID"));
                script.CloseSelf();
                script.Execute();
            }
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes the dialog without writing any value back to the opener.
            CloseWindow();
        }
        
    }
}
