/*
 * Edits one message-definition record on a single-card page, where a column code kept in a hidden
 * field picks the message kind. Page_Load sets the module and entity, resolves the column code on
 * first load only, then calls InitPage on every request. LoadRecord keys the record by number and
 * column code. New and copied records get a number generated from the column code just before
 * saving. The maintainer name, id and time are restamped from the session on new, copy and every
 * save, and stay read-only with the number.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page; 
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;

using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;

 
namespace BraraRia.CableSalesQuote
{
    public class XLBJD_MsgDefInfo : SingleCardBase
    {
        protected gtLabel lblSMID;
        protected gtTextBox txtSMID;
        protected gtLabel ContentLabel;
        protected gtTextBox ContentTextBox;
        protected gtLabel GtLabel18;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel5;
        protected gtDateTime WriteTimeBox;
        protected HiddenField txtWHRID;
        protected HiddenField ColumnCodeField;

        private MessageDefinition entity = new MessageDefinition();
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = WFCS.Data.ModuleCode.XLBJD_MsgDef;
            UMName = "线缆销售报价单";

            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 400;
            PageWidth = 500;
            //每个页面不同的部分
            //控制权限
            Master.EnableAttachBtn = false;

            if (!IsPostBack)
            {
                // InitControls also skips its work when the hidden field already has a value, so
                // the resolved column code is never overwritten.
                InitControls();
            }
            
            // Runs on every request, after InitControls on first load, so the hidden column code
            // is already set by this point.
            InitPage();
            

        }
        protected override void LoadRecord()
        {
            if (!IsPostBack)
            {
                
                // The first load reads the SMID from the URL and the kind from the resolved hidden
                // field. Postbacks read it back from the
                // controls, because the URL key is missing for new records.
                CurEntity.Param.Add("XLXSBJSM_SMID", PageParam.GetRTrimString("XLXSBJSM_SMID"));
                CurEntity.Param.Add("XLXSBJSM_ZDM", ColumnCodeField.Value.Trim());
            } 
            else
            {
                CurEntity.Param.Add("XLXSBJSM_SMID", txtSMID.Text.Trim());
                CurEntity.Param.Add("XLXSBJSM_ZDM", ColumnCodeField.Value.Trim());
            }
           
 
            // The two key params are added before the base call so they are present when it runs.
            base.LoadRecord();
        }

        protected override void OnNewRecorder()
        {
            // The base runs first and the maintainer fields are then overwritten, so a new record
            // starts with the current user and time.
            base.OnNewRecorder();
            //初始化管控字段
            txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            WriteTimeBox.Value = CMISproConvert.ConvertTime(DateTime.Now);
            
        }
        protected override void OnCopyRecorder()
        {
            // A copied record gets the current user and time rather than those of the record it
            // was copied from.
            base.OnCopyRecorder();
            //初始化管控字段
            txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            WriteTimeBox.Value = CMISproConvert.ConvertTime(DateTime.Now);

            
        }

        protected override bool DataLogicValid()
        {
            //信息内容不允许为空
            if (ContentTextBox.Text.Trim().Equals(""))
            {
                ShowMessage("信息内容不允许为空！");
                return false;
            }
            // Content that is only spaces trims to "" and is rejected here, before any base
            // validation runs.
            return base.DataLogicValid();
        }

        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {

            return base.Master_BeforeDeleteAction(sender, e);
        }
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // Only Add and Copy get a fresh number; an edited record keeps its existing SMID.
            if (ControlState == TControlState.Copy || ControlState == TControlState.Add )
            {
                // The number depends on the column code, so FKSM and BZ records are numbered from
                // the hidden field value; an empty field passes "".
                txtSMID.Text = MessageDefinition.getNewBH(this.ColumnCodeField.Value.Trim());
            }
            
            return base.Master_BeforeSaveAction(sender, e);
        }
        /// <summary>
        /// 保存公共区域
        /// </summary>
        protected override void BeforeSave(TDatabase db, ref Boolean ActionIsDone)
        {
            //初始化管控字段
            txtWHR.Text = tSession.UserName;
            // Restamped on every save, edits included, so the stored maintainer and time always
            // reflect the last save.
            this.txtWHRID.Value = tSession.UserId;
            WriteTimeBox.Value = CMISproConvert.ConvertTime(DateTime.Now);
            base.BeforeSave( db, ref ActionIsDone);
        }
        protected override void SetControlState()
        {
            // The three fields are disabled after the base call, so they stay read-only whatever
            // state the base sets.
            base.SetControlState();
            //管控字段不允许修改
            txtWHR.Enabled = false;
            WriteTimeBox.Enabled = false;
            txtSMID.Enabled = false;
        }
        protected override void SetComboxItems()
        {
            base.SetComboxItems();
        }
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            return base.Master_AfterSaveAction(sender, e);
        }


        private void InitControls()
        {
            if (ColumnCodeField.Value.Trim().Equals(""))
            {
                // ZDMFromList wins when non-empty, otherwise XLXSBJSM_ZDM is used; for example
                // ZDMFromList "" and XLXSBJSM_ZDM "BZ" gives "BZ".
                ColumnCodeField.Value = PageParam.GetRTrimString("ZDMFromList").Equals("") ? PageParam.GetRTrimString("XLXSBJSM_ZDM") : PageParam.GetRTrimString("ZDMFromList");

                // Only FKSM and BZ set a page name and a 1500-character content limit; any other
                // code leaves both unchanged.
                if (ColumnCodeField.Value.Equals("FKSM"))
                {
                    PageName = "付款说明信息类助手";
                    ContentTextBox.MaxLength = 1500;
                } 
                else if (ColumnCodeField.Value.Equals("BZ"))
                {
                    PageName = "报价备注信息类助手";
                    ContentTextBox.MaxLength = 1500;
                }
            }
        }
 
        #region


        public MasterSingleCard Master
        {
            // Casts the page's master to MasterSingleCard, so this page must run under that master
            // type or the cast throws.
            get { return (MasterSingleCard)base.Master; }
        }
        #endregion
    }
}
