/*
 * Runs a small dialog in which the user picks one base price table from the XLXSJGB rows selected
 * by the JGCIDS_A page parameter. Page_Load configures the card and hides every master toolbar
 * button, then fills the combo box on the first request only. Confirm requires a choice and writes
 * its ID into the opener's control named by the JGCID_AClientID parameter, while cancel writes an
 * empty string there. Both then close the dialog through one client script.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility.ExtendedAttribute;
using BraraRia.N_PUBLIC.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW.BLL;

namespace BraraRia.CableSalesQuote
{
    #region CLYLZDSQ_SelJGBInfo
    public class CLYLZDSQ_SelJGBInfo : SingleCardBase
    {
        protected System.Web.UI.WebControls.Table PriceTableLayout;
        protected gtToolButton BtnConfirm;
        protected gtToolButton BtnCancel;
        protected gtLabel LblPriceTable;
        protected gtComboBox CbxPriceTable;

        /// <summary>
        /// Entity handed to the card base as CurEntity; its table mapping comes from the attribute
        /// on MaterialUsageRequest below.
        /// </summary>
        private MaterialUsageRequest entity = new MaterialUsageRequest();
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860064;
            this.UMName = "材料用量制定申请";

            this.CurMaster = Master;
            this.CurEntity = entity;

            this.PageHeight = 180;
            this.PageWidth = 420;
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

            // Items are added only on the first request; refilling on every postback would append
            // the same rows again.
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        protected void btnOK_Click(object sender, EventArgs e)
        {
            // The value is trimmed, so a blank or space-only selection counts as no choice and the
            // dialog stays open with a message.
            if (CbxPriceTable.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("基价价格表--不允许为空！");
                return;
            }

            // Sets the opener's field to the chosen ID, then closes the dialog, with Execute
            // called last as in the cancel handler.
            DialogOperationScript script = new DialogOperationScript(this);
            script.SetOwnerControlValue(PageParam.GetRTrimString("JGCID_AClientID"), CbxPriceTable.SelectedValue.Trim());
            script.CloseSelf();
            script.Execute();
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            DialogOperationScript script = new DialogOperationScript(this);
            // Cancel clears the opener's field with an empty string instead of leaving its old
            // value.
            script.SetOwnerControlValue(PageParam.GetRTrimString("JGCID_AClientID"), "");
            script.CloseSelf();
            script.Execute();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {
            string sJGCIDS_A = PageParam.GetRTrimString("JGCIDS_A");
            // Reads ID and name of the price tables matching the JGCIDS_A parameter from the DBERP
            // database, ordered by ID.
            string sql = "select XLXSJGB_JGBID,XLXSJGB_JGBMC from XLXSJGB where " + CMISproDataBase.GetWhereEqual("XLXSJGB_JGBID", sJGCIDS_A) + " order by XLXSJGB_JGBID";
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            DataSet ds = db.OpenDataSet(sql);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // The name is the visible text and the ID is the value that confirm sends back;
                // both are trimmed.
                CbxPriceTable.Items.Add(new ListItem(ds.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim(), ds.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim()));
            }
        }

    }
    #endregion
    #region MaterialUsageRequest
    /// <summary>
    /// Maps the entity to table XLXSBJYLZD in DBERP under the same module ID 100860064 that
    /// Page_Load sets, with no workflow.
    /// </summary>
    [TableMap(DB = "DBERP", DbTableName = "XLXSBJYLZD", Umid = 100860064, IsWorkFlow = false)]
    public class MaterialUsageRequest : EntityManager
    {
    }

    #endregion
}
