using System;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 标准提醒色: the card of one cable standard's alert colour (XLXSBJBZTXS), opened by
    /// StandardColorListPage with XLXSBJBZTXS_XLBZID; the standard is chosen for a new record only.
    /// </summary>
    public class XSBJYWPZ_BZYSInfo : SingleCardBase
    {
        protected gtComboBox cbxXLBZID;
        protected gtTextBox txtTXS;
        protected gtTextBox txtWHR;
        protected gtDateTime datWHSJ;
        protected System.Web.UI.WebControls.HiddenField txtWHRID;

        private WireStandardAlertEntity entity = new WireStandardAlertEntity();

        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860062;
            this.UMName = "标准提醒色";
            this.CurMaster = Master;
            this.CurEntity = entity;
            this.PageHeight = 300;
            this.PageWidth = 500;
            Master.EnableAttachBtn = false;
            this.InitPage();
        }

        protected override void SetComboxItems()
        {
            TComboBox.SetComboBox("DBERP", cbxXLBZID, "select XLBZ_XLBZID, XLBZ_XLBZLXMC from XLBZ order by XLBZ_XLBZID", false);
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            SetWHR();
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            SetWHR();
        }

        /// <summary>A new record is kept under the current user and time (the entity inserts them, the list shows them).</summary>
        private void SetWHR()
        {
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override void SetControlState()
        {
            base.SetControlState();
            cbxXLBZID.Enabled = IsInsert;
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
        }
    }
}
