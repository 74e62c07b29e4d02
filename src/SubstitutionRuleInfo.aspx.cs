/*
 * Edit card for one XLXHTHGZ substitution rule, backed by a SubstitutionRule entity. Page_Load
 * assigns the module id, master, entity and page size before calling InitPage. LoadRecord takes
 * the record key from the query string on first load and from the disabled sequence box on
 * postbacks. New and copied records are prefilled with the current user and time, and validation
 * requires both the before and after values. Every save re-stamps the maintainer, and new or
 * copied records also receive the next sequence number.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;

namespace BraraRia.CableSalesQuote
{
    public class SubstitutionRuleInfo : SingleCardBase
    {
        protected gtLabel GtLabel2;
        protected gtNumTextBox txtXH;
        protected gtLabel GtLabel1;
        protected gtTextBox txtTHQ;
        protected gtLabel GtLabel3;
        protected gtTextBox txtTHH;
        protected gtLabel GtLabel4;
        protected gtTextBox txtBZ;
        protected gtLabel GtLabel12;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel13;
        protected gtDateTime datWHSJ;
        protected HiddenField txtWHRID;

        private SubstitutionRule entity = new SubstitutionRule();

        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Same module id as the entity's TableMap and the list pages.
            UMID = 100860043;
            UMName = "外部线缆产品导入";

            CurMaster = Master;
            CurEntity = entity;
            Master.EnableAttachBtn = false;
            Master.EnablePrintBtn = false;
            PageWidth = 500;
            PageHeight = 400;
            InitPage();

            if (!IsPostBack)
            {
                InitControl();
            }
        }

        protected override void LoadRecord()
        {
            // On first load the key comes from the XLXHTHGZ_XH query-string parameter; on
            // postbacks the value shown in txtXH is used instead.
            if (!IsPostBack)
            {
                CurEntity.Param.Add("XLXHTHGZ_XH", PageParam.GetRTrimString("XLXHTHGZ_XH"));
            }
            else
            {
                CurEntity.Param.Add("XLXHTHGZ_XH", txtXH.Value.ToString().Trim());
            }
            base.LoadRecord();
        }

        protected override void OnNewRecorder()
        {
            // The base call runs first so that the stamps below are applied last.
            base.OnNewRecorder();
            txtWHR.Text = tSession.UserName;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            txtWHRID.Value = tSession.UserId;
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override void SetControlState()
        {
            base.SetControlState();
            // Set after the base call so these stay read-only in every state; the sequence number
            // is assigned only on save.
            txtXH.Enabled = false;
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
        }


        protected override void SetComboxItems() {
            base.SetComboxItems();
        }

        protected override bool DataLogicValid()
        {
            // Whitespace-only input counts as empty. The before value is checked first, so only
            // one message shows per attempt.
            if (txtTHQ.Text.Trim().Equals(""))
            {
                ShowMessage("替换前---不允许为空！");
                return false;
            }
            if (txtTHH.Text.Trim().Equals(""))
            {
                ShowMessage("替换后---不允许为空！");
                return false;
            }
            return base.DataLogicValid();
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // Only Add and Copy get a new key. For example, if the current maximum XLXHTHGZ_XH is
            // 41, the record is saved as 42; edited records keep their key.
            if ((this.ControlState == N_MISPRO.TControlState.Add) || (this.ControlState == N_MISPRO.TControlState.Copy))
                txtXH.Value = (double)(CMISproDataBase.GetMaxXH("DBERP", "XLXHTHGZ", "XLXHTHGZ_XH", "") + 1);
            // The stamps are refreshed on every save, so they name the last user who saved the
            // record.
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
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
            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// Called only on first load, and its body is empty.
        /// </summary>
        private void InitControl()
        {
        }


    }
}
