/*
 * A picker dialog that chooses a model and a voltage grade and returns them to the opening page.
 * Every master toolbar button is disabled. On the first load ModelDropDown is filled with the
 * XLXHB model IDs that appear in XLXSBJDYZZA. Picking a model refills VoltageDropDown with the
 * voltage IDs XLXSBJDYZZA pairs with that model. OK writes both values into opener controls named
 * by page parameters and closes the dialog, while cancel closes it without returning anything.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public partial class TZYZBJA_PLSZXHInfo : SingleCardBase
    {
        /// <summary>
        /// Handed to the base class as CurEntity; no code here reads it directly.
        /// </summary>
        private PriceRuleManager entity = new PriceRuleManager();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860041;
            UMName = "按型号规格电压等级标准调报价";
            
            CurMaster = Master;
            CurEntity = entity;

            PageHeight = 300;
            PageWidth = 420;

            // All nine master buttons are disabled; OK and cancel are handled by this page's own
            // handlers.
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

        #region Event Handlers

        /// <summary>
        /// Only the model is required; an empty voltage selection is passed to the opener as an
        /// empty value.
        /// </summary>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            if (ModelDropDown.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("请选择适用型号！");
                return;
            }
            DialogOperationScript S = new DialogOperationScript(this);
            S.SetOwnerControlValue(PageParam.GetRTrimString("XLXHIDClientID"), ModelDropDown.SelectedValue.Trim());
            S.SetOwnerControlValue(PageParam.GetRTrimString("DYDJIDClientID"), VoltageDropDown.SelectedValue.Trim());
            S.CloseSelf();
            S.Execute();
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }


        /// <summary>
        /// Items are appended without clearing, which is safe only because this runs on the first
        /// load alone. Each item uses the model ID as both text and value.
        /// </summary>
        private void InitControl()
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            DataSet DataSet1 = DB.OpenDataSet("select XLXHB_XLXHID from XLXHB where XLXHB_XLXHID in (select XLXSBJDYZZA_XLXHID from XLXSBJDYZZA where 1=1) order by XLXHB_XLXHID");

            for (int i = 0; i < DataSet1.Tables[0].Rows.Count; i++)
            {
                ModelDropDown.Items.Add(new ListItem(DataSet1.Tables[0].Rows[i]["XLXHB_XLXHID"].ToString().Trim(), DataSet1.Tables[0].Rows[i]["XLXHB_XLXHID"].ToString().Trim()));
            }

            ModelDropDown.ShowValue = false;

        }

        /// <summary>
        /// Clears the voltage list first, so switching models does not pile up entries. The list
        /// holds distinct voltage IDs present in XLXSBJDYZZA for the selected model, with each ID
        /// used as both text and value.
        /// </summary>
        protected void cbxXLXHID_SelectedIndexChanged(object sender, EventArgs e)
        {
            VoltageDropDown.ClearItems();
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            DataSet DataSet1 = DB.OpenDataSet("select distinct XLDYDJB_DYDJID from XLDYDJB where XLDYDJB_DYDJID in (select XLXSBJDYZZA_DYDJID from XLXSBJDYZZA where " + CMISproDataBase.GetWhereEqual("XLXSBJDYZZA_XLXHID", ModelDropDown.SelectedValue.Trim()) + ") order by XLDYDJB_DYDJID");

            for (int i = 0; i < DataSet1.Tables[0].Rows.Count; i++)
            {
                VoltageDropDown.Items.Add(new ListItem(DataSet1.Tables[0].Rows[i]["XLDYDJB_DYDJID"].ToString().Trim(), DataSet1.Tables[0].Rows[i]["XLDYDJB_DYDJID"].ToString().Trim()));
            }
        }

        #endregion

        #region Web Form Designer generated code


        /// <summary>
        /// Direct cast; a page under a different master type throws InvalidCastException.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)((Page)this).Master; }
        }

        #endregion

    }
}
