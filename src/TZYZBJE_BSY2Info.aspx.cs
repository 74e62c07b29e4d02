/*
 * Edits a single XLXSBJDYZZEBSY2 row, keyed by a base model picked from a drop-down list; the
 * overridden members are hooks of SingleCardBase. Page_Load hands the entity and master to the
 * base class and calls InitPage. The hidden OriginalBaseModel field carries the saved key across
 * postbacks. LoadRecord reads it on postback, DataLogicValid compares it with the current
 * selection, and Master_AfterSaveAction refreshes it after a save. On new and copy, the maintainer
 * name, id and update time are filled from the session.
 */
#region Using Directives

using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using System.Data.Common;

#endregion

namespace BraraRia.CableSalesQuote
{
    public class TZYZBJE_BSY2Info : SingleCardBase
    {
        protected gtLabel GtLabel2;
        protected gtComboBox BaseModelList;
        protected gtLabel GtLabel18;
        protected gtTextBox RemarkText;
        protected gtLabel GtLabel12;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel13;
        protected gtDateTime UpdateTime;
        protected HiddenField txtWHRID;
        protected HiddenField OriginalBaseModel;

        /// <summary>
        /// Passed to the base class as CurEntity; LoadRecord adds its key parameter before loading.
        /// </summary>
        private TZYZBJE_BSY2 entity = new TZYZBJE_BSY2();

        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)this.Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860086;
            this.UMName = "按型号电压主芯截面范围报价数量区间调报价";
            this.CurMaster = Master;
            this.CurEntity = entity;
            Master.EnableAttachBtn = false;
            PageWidth = 500;
            PageHeight = 400;
            // CurMaster and CurEntity are assigned first so they are in place when InitPage runs
            // on every request.
            this.InitPage();
            if (!this.IsPostBack)
            {
                this.InitControl();

            }
        }

        protected override void LoadRecord()
        {
            // On first load the key comes from the page parameter. On postback it comes from
            // OriginalBaseModel, which a save sets to the chosen model and a copy clears.
            if (!this.IsPostBack)
            {
                this.CurEntity.Param.Add("XLXSBJDYZZEBSY2_XLJBXHID", this.PageParam.GetRTrimString("XLXSBJDYZZEBSY2_XLJBXHID"));
            }
            else
            {
                this.CurEntity.Param.Add("XLXSBJDYZZEBSY2_XLJBXHID", OriginalBaseModel.Value);
            }
            base.LoadRecord();
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            this.txtWHR.Text = this.tSession.UserName;
            this.UpdateTime.Value = CMISproConvert.ConvertTime(DateTime.Now);
            this.txtWHRID.Value = this.tSession.UserId;
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            // Clearing the saved key makes the copy count as unsaved, so DataLogicValid skips the
            // key-change check and applies the Add/Copy duplicate check instead.
            this.OriginalBaseModel.Value = "";
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.UpdateTime.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override void SetControlState()
        {
            base.SetControlState();
            // Maintainer and time are filled in code, so the user cannot edit them.
            this.txtWHR.Enabled = false;
            this.UpdateTime.Enabled = false;
        }

        protected override void SetComboxItems()
        {
            string strSql = "";

            // Lists only rows whose model id equals their base model id, skipping rows flagged
            // TYBZ = 'Y' (a null flag counts as 'N'); the id serves as both value and text.
            strSql = "select XLXHB_XLXHID,XLXHB_XLXHID as Text from XLXHB where XLXHB_XLXHID=XLXHB_XLJBXHID and isnull(XLXHB_TYBZ,'N') <> 'Y' order by XLXHB_XLXHID";
            TComboBox.SetComboBox("DBERP", this.BaseModelList, strSql, false);

            base.SetComboxItems();
        }

        protected override bool DataLogicValid()
        {
            // Runs when a saved record's key was changed; both sides are trimmed. For example,
            // with original "A" and selection "B", the save is refused if a row keyed "B" already
            // exists.
            if((!OriginalBaseModel.Value.Trim().Equals(this.BaseModelList.SelectedValue.Trim()))&&!OriginalBaseModel.Value.Equals(""))
            {
            if (CMISproDataBase.ExistsRecord("DBERP",string.Format("select 1 from XLXSBJDYZZEBSY2 where  XLXSBJDYZZEBSY2_XLJBXHID = '{0}'", BaseModelList.SelectedValue.Trim().Replace("'", "''"))))
            {
                this.ShowMessage("此基本型号已经指定为不适用产品，请重新选择！");
                return false;
            }
            }
            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy)
            {
                // New and copied records are always refused if the selected key already exists;
                // single quotes are doubled so the value stays a valid SQL literal.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDYZZEBSY2 where  XLXSBJDYZZEBSY2_XLJBXHID = '{0}'", BaseModelList.SelectedValue.Trim().Replace("'", "''"))))
                {
                    this.ShowMessage("此基本型号已经指定为不适用产品，请重新选择！");
                    return false;
                }
            }
            return base.DataLogicValid();
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            return base.Master_BeforeSaveAction(sender, e);
        }

        #region 保存数据到数据库
        protected override void BeforeSave(BraraRia.N_MISPRO.Data.TDatabase db, ref bool ActionIsDone)
        {
            base.BeforeSave(db, ref ActionIsDone);

        }

        protected override void AfterSave(BraraRia.N_MISPRO.Data.TDatabase db, ref bool ActionIsDone)
        {
            base.AfterSave(db, ref ActionIsDone);

        }

        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // Stores the saved key so the next postback's LoadRecord and DataLogicValid compare
            // against it.
            OriginalBaseModel.Value = this.BaseModelList.SelectedValue.Trim();
            return base.Master_AfterSaveAction(sender, e);
        }
      #endregion


        #region Event
        /// <summary>
        /// Called only on the first, non-postback load.
        /// </summary>
        private void InitControl()
        {

        }
        #endregion
    }
}
