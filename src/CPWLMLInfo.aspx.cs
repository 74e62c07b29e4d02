/*
 * Drives a single-record edit card for one XLXSCPWLML row, keyed by XLXSCPWLML_CPWLMLID. The
 * hidden field txtOldXLXSCPWLML_CPWLMLID holds the key as it was last loaded or saved, and it ties
 * the steps together. LoadRecord reads that key on postbacks. DataLogicValid compares it with the
 * edited key to decide whether to run the duplicate check. The delete hook uses it to remove
 * XLXSCPWLMX detail rows, and the save and new/copy hooks refresh or clear it. Maintainer name, id
 * and time are stamped from the session on new, copy and every save.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.CableSalesQuote;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    public class CPWLMLInfo : BraraRia.N_MODEL.Page.SingleCardBase
    {
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected BraraRia.N_CONTROL.gtTextBox txtXLXSCPWLML_CPWLMLID;
        protected BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected BraraRia.N_CONTROL.gtTextBox txtXLXSCPWLML_CPWLMLMC;
        protected BraraRia.N_CONTROL.gtLabel GtLabel3;
        protected BraraRia.N_CONTROL.gtTextBox txtXLXSCPWLML_BZ;
        protected BraraRia.N_CONTROL.gtLabel GtLabel16;
        protected BraraRia.N_CONTROL.gtTextBox txtXLXSCPWLML_WHR;
        protected BraraRia.N_CONTROL.gtLabel GtLabel12;
        protected BraraRia.N_CONTROL.gtDateTime datXLXSCPWLML_WHSJ;
        protected System.Web.UI.WebControls.HiddenField txtXLXSCPWLML_WHRID;
        protected System.Web.UI.WebControls.HiddenField txtOldXLXSCPWLML_CPWLMLID;

        private CPWLML entity = new CPWLML();

        public BraraRia.N_MODEL.Page.MasterSingleCard Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleCard)this.Page.Master; }
        }

        /// <summary>
        /// InitPage runs last, so the ids, entity, master and size set here must already be in
        /// place when the base class initialises.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860045;
            UMName = "产品物料材料用量汇总";
            CurMaster = Master;
            CurEntity = entity;
            Master.EnableAttachBtn = false;
            PageWidth = 500;
            PageHeight = 400;
            InitPage();
        }

        protected override void LoadRecord()
        {
            // On the first request the key comes from the page parameter. On postbacks it comes
            // from the hidden field, so a record can be reloaded even when the key text box has
            // been edited but not saved.
            if (!IsPostBack)
            {
                CurEntity.Param.Add("XLXSCPWLML_CPWLMLID", PageParam.GetRTrimString("XLXSCPWLML_CPWLMLID"));
            }
            else
            {

                CurEntity.Param.Add("XLXSCPWLML_CPWLMLID", txtOldXLXSCPWLML_CPWLMLID.Value.Trim());
            }
            base.LoadRecord();

            // Remembers the key as loaded, so later validation and delete steps can tell whether
            // it has changed.
            txtOldXLXSCPWLML_CPWLMLID.Value = txtXLXSCPWLML_CPWLMLID.Text.Trim();
        }
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // With the remembered key empty, DataLogicValid always runs the duplicate check for a
            // new record.
            txtOldXLXSCPWLML_CPWLMLID.Value = string.Empty;
            txtXLXSCPWLML_WHR.Text = tSession.UserName;
            txtXLXSCPWLML_WHRID.Value = tSession.UserId;
            datXLXSCPWLML_WHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            // A copy is saved as a new row, so the remembered key is cleared and the copied key is
            // checked for duplicates.
            txtOldXLXSCPWLML_CPWLMLID.Value = string.Empty;
            txtXLXSCPWLML_WHR.Text = tSession.UserName.ToString().Trim();
            txtXLXSCPWLML_WHRID.Value = tSession.UserId;
            datXLXSCPWLML_WHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override bool DataLogicValid()
        {

            // The check is skipped while the key matches the remembered one. For example, old
            // "A01" and text "A01 " trim to equal values, so no query runs, while old "" and text
            // "A01" triggers it.
            if (!txtOldXLXSCPWLML_CPWLMLID.Value.Equals(txtXLXSCPWLML_CPWLMLID.Text.Trim()))
            {
                // Single quotes are doubled so a key such as O'B stays inside the SQL literal.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSCPWLML where XLXSCPWLML_CPWLMLID='{0}'", txtXLXSCPWLML_CPWLMLID.Text.Trim().Replace("'", "''"))))
                {
                    ShowMessage("目录编码不允许重复！");
                    return false;
                }
            }

            return base.DataLogicValid();
        }
        protected override void SetControlState()
        {
            base.SetControlState();

            // Once any XLXSCPWLMX row refers to this key, the key box is locked so it cannot drift
            // away from its detail rows.
            if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSCPWLMX where XLXSCPWLMX_CPWLMLID='{0}'", txtXLXSCPWLML_CPWLMLID.Text.Trim().Replace("'", "''"))))
            {

                txtXLXSCPWLML_CPWLMLID.Enabled = false;//只读
            }
            else
            {
                txtXLXSCPWLML_CPWLMLID.Enabled = true;
            }

            txtXLXSCPWLML_WHR.Enabled = false;
            datXLXSCPWLML_WHSJ.Enabled = false;
        }
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            //删除配置明细
            TContextDatabases.GetDatabase("DBERP").ExecSQL("delete from XLXSCPWLMX where XLXSCPWLMX_CPWLMLID = '" + txtOldXLXSCPWLML_CPWLMLID.Value.Trim().Replace("'", "''") + "'");

            // Detail rows are removed first, using the remembered key rather than the possibly
            // edited text box.
            return base.Master_BeforeDeleteAction(sender, e);
        }

        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // The maintainer and time are restamped on every save, so they reflect the last saver
            // and not the creator.
            txtXLXSCPWLML_WHR.Text = tSession.UserName;
            txtXLXSCPWLML_WHRID.Value = tSession.UserId;
            datXLXSCPWLML_WHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            return base.Master_BeforeSaveAction(sender, e);
        }
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // After a save the stored key becomes the remembered key, so saving again without
            // changes skips the duplicate check.
            txtOldXLXSCPWLML_CPWLMLID.Value = txtXLXSCPWLML_CPWLMLID.Text.Trim();

            return base.Master_AfterSaveAction(sender, e);
        }
    }
}
