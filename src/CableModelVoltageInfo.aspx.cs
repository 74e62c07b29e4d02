/*
 * A small dialog for choosing a cable model and voltage level and handing both back to the page
 * that opened it. The client IDs of the target controls come from page parameters. All standard
 * card buttons are disabled; the model list is filled once from XLXHB, limited to models present
 * in XLXSJGBYZZ1. Picking a model reloads the voltage levels recorded for it. Confirming writes
 * both values to the owner page's controls and closes the dialog.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Page.Workflow;
namespace BraraRia.CableSalesQuote
{
    public class CableModelVoltageInfo : SingleCardBase
    {
        protected Table ButtonTable;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtLabel LabelModel;
        protected gtCheckedDropDownList cbxXLXHID;
        protected gtLabel GtLabel1;
        protected gtCheckedDropDownList cbxDYDJID;

        #region 私有属性

        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)(this.Page.Master); }
        }

        /// <summary>
        /// Set as CurEntity for the card base; no save path exists here, so it is never written.
        /// </summary>
        BatchFactorOrder entity = new BatchFactorOrder();

        #endregion 私有属性

        #region 事件响应

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860017;
            this.UMName = "按型号规格电压等级标准调表价";

            CurMaster = this.Master;
            CurEntity = entity;

            PageHeight = 300;
            PageWidth = 420;
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            this.InitPage();

            if (!this.IsPostBack)
            {
                InitControl();
            }

        }
        /// <summary>
        /// A model is required; the voltage level may be empty and is passed on as it is.
        /// </summary>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            if (cbxXLXHID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("请选择适用型号！");
                return;
            }
            // Both owner values are set and the close is queued before Execute sends the script,
            // so the opener receives the values before the dialog closes.
            DialogOperationScript ds = new DialogOperationScript(this);
            ds.SetOwnerControlValue(PageParam.GetRTrimString("XLXHIDClientID"),cbxXLXHID.SelectedValue.Trim());
            ds.SetOwnerControlValue(PageParam.GetRTrimString("DYDJIDClientID"), cbxDYDJID.SelectedValue.Trim());
            ds.CloseSelf();
            ds.Execute();
        }
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
        #endregion 事件响应

        #region 私有函数

        private void InitControl()
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            String sSQL = "select XLXHB_XLXHID from XLXHB where XLXHB_XLXHID in (select XLXSJGBYZZ1_XLXHID from XLXSJGBYZZ1 where 1=1) order by XLXHB_XLXHID";
            DataSet ds = dberp.OpenDataSet(sSQL);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // Text and value are the same model ID.
                cbxXLXHID.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XLXHB_XLXHID"].ToString().Trim(),ds.Tables[0].Rows[i]["XLXHB_XLXHID"].ToString().Trim()));
            }
            cbxXLXHID.ShowValue = false;
        }

        #endregion 私有函数
        /// <summary>
        /// Clears the voltage list first so levels from the previous model do not remain. It then
        /// loads the distinct levels from XLDYDJB that occur with the selected model in
        /// XLXSJGBYZZ1; the equality condition is built by GetWhereEqual.
        /// </summary>
        protected void cbxXLXHID_SelectedIndexChanged(object sender, EventArgs e)
        {
            cbxDYDJID.ClearItems();
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            String sSQL = "select distinct XLDYDJB_DYDJID from XLDYDJB where XLDYDJB_DYDJID in (select XLXSJGBYZZ1_DYDJID from XLXSJGBYZZ1 where "
                + CMISproDataBase.GetWhereEqual("XLXSJGBYZZ1_XLXHID", cbxXLXHID.SelectedValue.Trim()) + ") order by XLDYDJB_DYDJID";
            DataSet ds = dberp.OpenDataSet(sSQL);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                cbxDYDJID.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XLDYDJB_DYDJID"].ToString().Trim(), ds.Tables[0].Rows[i]["XLDYDJB_DYDJID"].ToString().Trim()));
            }
        }

    }
}
