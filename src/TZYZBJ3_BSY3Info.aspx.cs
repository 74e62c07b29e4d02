/*
 * Card page for one XLXSBJDYZZ3BSY3 record, keyed by the base model id chosen in cbxXLJBXHID. The
 * base card class drives load, new, copy and save through the overridden hooks. LoadRecord
 * supplies the key, OnNewRecorder and OnCopyRecorder fill the maintainer fields from the session,
 * and DataLogicValid blocks a key the table already holds. The hidden txtOLDXLJBXHID is set after
 * each save and cleared on copy, so postbacks reload the right record and validation can tell
 * whether the key changed.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.TOOLS;//通用数据处理
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public class TZYZBJ3_BSY3Info : SingleCardBase
    {
        protected gtLabel GtLabel2;
        protected gtComboBox cbxXLJBXHID;
        protected gtLabel GtLabel18;
        protected gtTextBox txtBZ;
        protected gtLabel GtLabel12;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel13;
        protected gtDateTime datWHSJ;
        protected HiddenField txtWHRID;
        protected HiddenField txtOLDXLJBXHID;

        private BasicModelPriceEntity entity = new BasicModelPriceEntity();
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }
        public TZYZBJ3_BSY3Info()
        {

        }
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860022;
            UMName = "按产品用途电压等级分类报价数量区间调报价";

            CurMaster = Master;
            CurEntity = entity;

            Master.EnableAttachBtn = false;       //附件按钮不显示                 
            PageWidth = 500;
            PageHeight = 400;
            InitPage();

            if (!Page.IsPostBack)
            {
                InitControl();
            }
        }

        /// <summary>
        /// On the first request the key comes from the page parameter; on postbacks it comes from
        /// txtOLDXLJBXHID. Because Master_AfterSaveAction updates that field, a record saved under
        /// a changed key is reloaded under its new key.
        /// </summary>
        protected override void LoadRecord()
        {
            if (!Page.IsPostBack)
            {
                CurEntity.Param.Add("XLXSBJDYZZ3BSY3_XLJBXHID", PageParam.GetRTrimString("XLXSBJDYZZ3BSY3_XLJBXHID"));
            }
            else
            {
                CurEntity.Param.Add("XLXSBJDYZZ3BSY3_XLJBXHID", txtOLDXLJBXHID.Value);
            }
            base.LoadRecord();
        }
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            txtWHR.Text = tSession.UserName;
            datWHSJ.Value = CMISproConvert.ConvertTime(System.DateTime.Now);
            txtWHRID.Value = tSession.UserId;
        }
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            // Clearing the old key makes the first check in DataLogicValid skip, so the Copy-state
            // check decides instead.
            txtOLDXLJBXHID.Value = "";
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Value = CMISproConvert.ConvertTime(System.DateTime.Now);
        }
        protected override void SetControlState()
        {
            base.SetControlState();
            // Maintainer name and time are filled by code and stay read-only for the user.
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
        }

        protected override void SetComboxItems()
        {
            // Lists only base models, meaning XLXHB rows whose XLXHID equals their XLJBXHID, that
            // are not flagged Y in XLXHB_TYBZ (a null flag counts as N); the id is both value and
            // text.
            TComboBox.SetComboBox("DBERP", cbxXLJBXHID, "select XLXHB_XLXHID,XLXHB_XLXHID as Text from XLXHB where XLXHB_XLXHID=XLXHB_XLJBXHID and isnull(XLXHB_TYBZ,'N') <> 'Y' order by XLXHB_XLXHID", false);
            base.SetComboxItems();
        }

        /// <summary>
        /// Runs two duplicate checks: one when an existing record's key changes (old key non-empty
        /// and different) and one on every Add or Copy. Example: with old key A, selecting B when B
        /// is already stored gives the message, while reselecting A skips the first check.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!txtOLDXLJBXHID.Value.Trim().Equals(cbxXLJBXHID.SelectedValue.Trim()) && !txtOLDXLJBXHID.Value.Equals(""))
            {
                if (BasicModelExists(cbxXLJBXHID.SelectedValue.Trim()))
                {
                    ShowMessage("此基本型号已经指定为不适用产品，请重新选择！");
                    return false;
                }
            }
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                if (BasicModelExists(cbxXLJBXHID.SelectedValue.Trim()))
                {
                    ShowMessage("此基本型号已经指定为不适用产品，请重新选择！");
                    return false;
                }
            }
            return base.DataLogicValid();
        }

        /// <summary>
        /// Returns true when any XLXSBJDYZZ3BSY3 row already uses the given base model id.
        /// </summary>
        private bool BasicModelExists(string basicModelId)
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select 1 from XLXSBJDYZZ3BSY3 where  XLXSBJDYZZ3BSY3_XLJBXHID = :XLJBXHID");
            sql.ParamByName("XLJBXHID").Value = basicModelId;
            return db.OpenDataSet(sql).Tables[0].Rows.Count > 0;
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            return base.Master_BeforeSaveAction(sender, e);
        }
        protected override void BeforeSave(TDatabase db, ref bool ActionIsDone)
        {
            base.BeforeSave(db, ref ActionIsDone);
        }

        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterSave(db, ref ActionIsDone);                  
        }
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // Stores the saved key so later postbacks load by it and compare against it.
            txtOLDXLJBXHID.Value = cbxXLJBXHID.SelectedValue.Trim();
            return base.Master_AfterSaveAction(sender, e);
        }

        private void InitControl()
        {
            
        }
    }
}
