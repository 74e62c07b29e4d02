/*
 * Edit card for XLXSBJCPMRBZDY records keyed by model (XLXHID) and spec (XLGGID), backed by a
 * CableSpecMapping entity. Two hidden fields carry the key of the record last loaded or saved
 * across postbacks. LoadRecord reads the key from page parameters on the first request and from
 * these fields afterwards, and both LoadRecord and Master_AfterSaveAction refresh the fields from
 * the controls. An empty key part is held as a single space. Saving checks the spec's
 * multiplication sign against the XLJGU007 option and stamps the maintainer and the time.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Page;

using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW.Page;
using BraraRia.N_MISPRO.Caching;

namespace BraraRia.CableSalesQuote
{
    public class XSBJYWPZ_MRXHDYInfo : SingleCardBase
    {
        protected gtLabel GtLabel3;
        protected gtComboBox cbxXLXHID;
        protected gtLabel GtLabel7;
        protected gtTextBox txtXLGGID;
        protected gtLabel lblTS;
        protected gtLabel GtLabel8;
        protected gtComboBox cbxXLBZID;
        protected gtLabel GtLabel9;
        protected gtComboBox cbxDYDJID;
        protected gtLabel GtLabel18;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel5;
        protected gtDateTime datWHSJ;
        protected HiddenField txtWHRID;
        /// <summary>
        /// Holds the key of the record now shown: " " when empty, and "" after a copy. LoadRecord
        /// uses it on postback to reload that record.
        /// </summary>
        protected HiddenField txtOLDXLXHID;
        protected HiddenField txtOLDXLGGID;

        //				 单据管理实体创建
        private CableSpecMapping entity = new CableSpecMapping();

        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860062;
            base.UMName = "销售报价业务配置";//系统功能中UM_NAME
            this.CurMaster = Master;
            this.CurEntity = entity;

            this.PageHeight = 400;
            this.PageWidth = 500;
            this.Master.EnableAttachBtn = false;

            base.InitPage();
        }
        protected override void LoadRecord()
        {
			if (!this.IsPostBack)
			{
                // A missing or blank parameter is passed as a single space; for example, no
                // XLXSBJCPMRBZDY_XLGGID gives " ". This matches how BeforeSave stores an empty
                // spec.
                this.CurEntity.Param.Add("XLXSBJCPMRBZDY_XLXHID", PageParam.GetRTrimString("XLXSBJCPMRBZDY_XLXHID").Equals("") ? " " : this.PageParam.GetRTrimString("XLXSBJCPMRBZDY_XLXHID"));
                this.CurEntity.Param.Add("XLXSBJCPMRBZDY_XLGGID", PageParam.GetRTrimString("XLXSBJCPMRBZDY_XLGGID").Equals("") ? " " : this.PageParam.GetRTrimString("XLXSBJCPMRBZDY_XLGGID"));
			}
			else
			{
                // On postback the key comes from the hidden fields, not the page parameters. So
                // after a save that changed the model or spec, the card reloads the saved record
                // rather than the one it was opened with.
                this.CurEntity.Param.Add("XLXSBJCPMRBZDY_XLXHID", this.txtOLDXLXHID.Value);
                this.CurEntity.Param.Add("XLXSBJCPMRBZDY_XLGGID", this.txtOLDXLGGID.Value);
			}
            base.LoadRecord();
            // Refreshed after the load so that the next postback finds the record now on screen.
            this.txtOLDXLXHID.Value = this.cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : this.cbxXLXHID.SelectedValue.Trim();
            this.txtOLDXLGGID.Value = this.txtXLGGID.Text.Trim().Equals("") ? " " : this.txtXLGGID.Text.Trim();
        }
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            // Cleared to "" so the copy is no longer tied to the source record's key. The
            // maintainer fields are then restamped for the new record.
            this.txtOLDXLXHID.Value = "";
            this.txtOLDXLGGID.Value = "";
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }
        protected override bool DataLogicValid()
        {
            if ( this.cbxXLXHID.SelectedValue.Trim().Equals("") )
            {
                this.ShowMessage("型号不允许为空！");
                return false;
            }

            // The option value "A" means specs must use ×, and any other value means they must use
            // *. For example, "3*95" is rejected when the option is "A", and "3×95" is rejected
            // when it is not. SetControlState reads the same option to show the hint.
            string vstrISXLGGDYZF = base.GetOption(100860020, "XLJGU007");
            if (vstrISXLGGDYZF.Equals("A"))
            {
                if (this.txtXLGGID.Text.Trim().Contains("*") )
                {
                    this.ShowMessage("“*”号必须更改为“×”号，以规范数据！");
                    return false;
                }
            }
            else
            {
                if (this.txtXLGGID.Text.Trim().Contains("×") )
                {
                    this.ShowMessage("“×”号必须更改为“*”号，以规范数据！");
                    return false;
                }
            }

            return base.DataLogicValid();
        }
        protected override void BeforeSave(TDatabase db, ref bool ActionIsDone)
        {
            // Maintainer and time are overwritten with the current session user on every save, not
            // only for new records.
            this.txtWHR.Text = this.tSession.UserName;
            this.txtWHRID.Value = this.tSession.UserId;
            this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            // An empty spec is saved as a single space, the same form LoadRecord and the hidden
            // fields use for an empty key.
            if ( this.txtXLGGID.Text.Trim().Equals("") )
                this.txtXLGGID.Text = " ";

            base.BeforeSave(db, ref ActionIsDone);
        }
        protected override void SetControlState()
        {
            base.SetControlState();

            string vstrISXLGGDYZF = base.GetOption(100860020, "XLJGU007");
            if (vstrISXLGGDYZF.Equals("A"))
                this.lblTS.Text = "使用×乘";
            else
                this.lblTS.Text = "使用*乘";

            // Maintainer and time are display-only here; OnNewRecorder, OnCopyRecorder and
            // BeforeSave set them in code.
            this.txtWHR.Enabled = false;
            this.datWHSJ.Enabled = false;
        }
        protected override void SetComboxItems()
        {
            // A record shown after a read has each combo cut down to just its current selection,
            // as its twin XSBJYWPZ_BJXDWLInfo does; a new one offers the full lists. The type combo
            // gets the full XLBZ list again; with its "1=1 or" condition the current type is
            // always included.
            if ( this.ControlState == TControlState.Browse )
            {
                this.cbxXLXHID.ClearItems();
                this.cbxXLXHID.Items.Add(new ListItem(this.cbxXLXHID.SelectedValue.Trim(), this.cbxXLXHID.SelectedValue.Trim()));

                this.cbxXLBZID.ClearItems();
                TComboBox.SetComboBox("DBERP", this.cbxXLBZID, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 or XLBZ_XLBZID = '" + this.cbxXLBZID.SelectedValue.Trim().Replace("'", "''") + "' order by XLBZ_PX,XLBZ_XLBZID", false);

                this.cbxDYDJID.ClearItems();
                this.cbxDYDJID.Items.Add(new ListItem(this.cbxDYDJID.SelectedValue.Trim() ,this.cbxDYDJID.SelectedValue.Trim()));
            }
            else
            {
                // Editable lists: models whose XLXHB_TYBZ is not 'Y' (null counts as 'N'), all
                // XLBZ types, and distinct non-blank DYDJ IDs not marked 'Y'.
                TComboBox.SetComboBox("DBERP", cbxXLXHID, "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);
                TComboBox.SetComboBox("DBERP", this.cbxXLBZID, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 order by XLBZ_PX,XLBZ_XLBZID" , false);
                TComboBox.SetComboBox("DBERP", this.cbxDYDJID, "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,' ')<>'Y' and isnull(XLDYDJB_DYDJID,' ')<>' ' order by ID" , true);
            }
            base.SetComboxItems();
        }
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // After a save the hidden keys take the saved values, so the next postback reloads the
            // record under its possibly new key.
            this.txtOLDXLXHID.Value = this.cbxXLXHID.SelectedValue.Trim().Equals("") ? " " : this.cbxXLXHID.SelectedValue.Trim();
            this.txtOLDXLGGID.Value = this.txtXLGGID.Text.Trim().Equals("") ? " " : this.txtXLGGID.Text.Trim();
            return base.Master_AfterSaveAction(sender, e);
        }
    }
}
