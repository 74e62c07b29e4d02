/*
 * Edits one ReelUnitWeightEntity record on a single-card page built on SingleCardBase. Page_Load
 * sets the module id, master, entity and page size, then calls InitPage, and the base calls back
 * into the overrides below. The four key values XLXHID, DYDJID, XLGGID and XLBZID are passed to
 * the entity as OLD_ parameters. Four hidden fields carry those values between requests and are
 * refreshed after each load and save, so the entity gets the key values from before the user's
 * edits. The WHR, WHRID and WHSJ fields are filled only by code.
 */
using System;
using System.Linq;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;


using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC.Utility;
using BraraRia.N_MODEL.Utility;


namespace BraraRia.CableSalesQuote
{
    public partial class BJCPPJDWZLInfo : SingleCardBase
    {
        /// <summary>
        /// Handed to the base as CurEntity in Page_Load, so both names refer to this same object.
        /// </summary>
        private ReelUnitWeightEntity entity = new ReelUnitWeightEntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860132;
            this.UMName = "报价产品盘具单位重量";
            CurMaster = this.Master;
            CurEntity = entity;
            PageHeight = 400;
            PageWidth = 500;
            InitPage();
        }
        protected override void LoadRecord()
        {
            // On the first request the old keys come from the trimmed page parameters. On a
            // postback they come from the hidden fields, which hold what the last load or save
            // wrote there.
            if (!IsPostBack)
            {
                CurEntity.Param.Add("OLD_XLBJPJDWZL_XLXHID", PageParam.GetRTrimString("XLBJPJDWZL_XLXHID").ToString().Trim());
                CurEntity.Param.Add("OLD_XLBJPJDWZL_DYDJID", PageParam.GetRTrimString("XLBJPJDWZL_DYDJID").ToString().Trim());
                CurEntity.Param.Add("OLD_XLBJPJDWZL_XLGGID", PageParam.GetRTrimString("XLBJPJDWZL_XLGGID").ToString().Trim());
                CurEntity.Param.Add("OLD_XLBJPJDWZL_XLBZID", PageParam.GetRTrimString("XLBJPJDWZL_XLBZID").ToString().Trim());
            }
            else
            {
                CurEntity.Param.Add("OLD_XLBJPJDWZL_XLXHID", cbxoldXLXHID.Value);
                CurEntity.Param.Add("OLD_XLBJPJDWZL_DYDJID", cbxoldDYDJID.Value);
                CurEntity.Param.Add("OLD_XLBJPJDWZL_XLGGID", txtoldXLGGID.Value);
                CurEntity.Param.Add("OLD_XLBJPJDWZL_XLBZID", cbxoldXLBZID.Value);
            }
            // base.LoadRecord runs only on the first request; postbacks keep whatever the controls
            // posted.
            if (!IsPostBack)
            {
                base.LoadRecord();
            }
            // This runs after the OLD_ parameters were read from the hidden fields. The parameters
            // therefore get the earlier values, while the hidden fields take the current control
            // text for the next request.
            cbxoldXLXHID.Value = cbxXLXHID.Text.Trim();
            cbxoldDYDJID.Value = cbxDYDJID.Text.Trim();
            txtoldXLGGID.Value = txtXLGGID.Text.Trim();
            cbxoldXLBZID.Value = cbxXLBZID.Text.Trim();
        }
        protected override void SetControlState()
        {
            base.SetControlState();
            // WHSJ and WHR are read-only because OnNewRecorder and Master_BeforeSaveAction fill
            // them from the session and the clock.
            datWHSJ.Enabled = false;
            txtWHR.Enabled = false;
        }
        protected override void SetComboxItems()
        {
            base.SetComboxItems();

            TComboBox.SetComboBox("DBERP", cbxXLXHID, "select XLXHB_XLXHID,XLXHB_XLXHMC from XLXHB where 1=1 order by XLXHB_XLXHID", false);
            TComboBox.SetComboBox("DBERP", cbxXLBZID, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 order by XLBZ_XLBZID", false);
            // DYDJID serves as both value and text here, and DISTINCT drops repeated grades.
            TComboBox.SetComboBox("DBERP", cbxDYDJID, "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as NAME from XLDYDJB where 1=1 order by ID", false);
            cbxDYDJID.ShowValue = false;
        }
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // Stamped on every save, overwriting whatever the controls showed, before the base
            // save action runs.
            txtWHRID.Value = tSession.UserId;
            txtWHR.Text = tSession.UserName;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            return base.Master_BeforeSaveAction(sender, e);
        }

        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterSave(db, ref ActionIsDone);
        }
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // After a save, the key values just saved become the OLD_ values for later postbacks.
            cbxoldXLXHID.Value = cbxXLXHID.Text.Trim();
            cbxoldDYDJID.Value = cbxDYDJID.Text.Trim();
            txtoldXLGGID.Value = txtXLGGID.Text.Trim();
            cbxoldXLBZID.Value = cbxXLBZID.Text.Trim();
            return base.Master_AfterSaveAction(sender, e);
        }
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
        }
        protected override bool CanDelete()
        {
            return base.CanDelete();
        }

        public MasterSingleCard Master
        {
            // Throws InvalidCastException if the page's master is not a MasterSingleCard.
            get { return (MasterSingleCard)this.Page.Master; }
        }
    }
}
