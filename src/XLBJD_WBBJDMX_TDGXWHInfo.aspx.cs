/*
 * Maintains one record in XLWBBJDXHGGDZB that maps an external cable's model, spec and
 * voltage-level IDs before replacement to the IDs after replacement. The three before-replacement
 * IDs form the key that LoadRecord uses. On the first request the key comes from page parameters.
 * After that it comes from the hidden Old* boxes, which Master_AfterSaveAction refreshes so that a
 * record whose key was edited can still be found. The maintainer's name, ID and time are stamped
 * on new, copy and save.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Data;



namespace BraraRia.CableSalesQuote
{
    public class ExternalCableProductInfoPage : BraraRia.N_MODEL.Page.SingleCardBase
    {
        protected gtLabel GtLabel2;
        protected gtTextBox ReplacedModelIdBox;
        /// <summary>
        /// Holds the key of the currently loaded record, which can differ from ReplacedModelIdBox
        /// while the user edits it; the spec and voltage Old boxes work the same way.
        /// </summary>
        protected gtTextBox OldReplacedModelIdBox;
        protected gtLabel GtLabel1;
        protected gtTextBox ModelIdBox;
        protected gtLabel GtLabel3;
        protected gtTextBox ReplacedSpecIdBox;
        protected gtTextBox OldReplacedSpecIdBox;
        protected gtLabel GtLabel4;
        protected gtTextBox SpecIdBox;
        protected gtLabel GtLabel5;
        protected gtTextBox ReplacedVoltageIdBox;
        protected gtTextBox OldReplacedVoltageIdBox;
        protected gtLabel GtLabel6;
        protected gtTextBox VoltageIdBox;
        protected gtLabel GtLabel12;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel13;
        protected gtDateTime WriteTimeBox;
        /// <summary>
        /// Hidden, so the user ID goes back with the form without being shown.
        /// </summary>
        protected HiddenField txtWHRID;

        OuterCableEntity entity = new OuterCableEntity();
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)this.Page.Master;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860043;
            this.UMName = "外部线缆产品导入";
            CurMaster = Master;
            CurEntity = (EntityManager)this.entity;

            Master.EnableAttachBtn = false; //允许上传附件按钮
            Master.EnablePrintBtn = false; //允许打印按钮


            PageWidth = 500;
            PageHeight = 400;

            base.InitPage();

            if (!IsPostBack)
            {
                InitControl();
            }
        }

        protected override void LoadRecord()
        {
            // On a postback the page parameters may describe a key the user has since changed, so
            // the Old* boxes are used instead.
            if (!IsPostBack)
            {
                CurEntity.Param.Add("XLWBBJDXHGGDZB_WBXLXHID", PageParam.GetRTrimString("XLWBBJDXHGGDZB_WBXLXHID"));
                CurEntity.Param.Add("XLWBBJDXHGGDZB_WBXLGGID", PageParam.GetRTrimString("XLWBBJDXHGGDZB_WBXLGGID"));
                CurEntity.Param.Add("XLWBBJDXHGGDZB_WBDYDJID", PageParam.GetRTrimString("XLWBBJDXHGGDZB_WBDYDJID"));
            }
            else
            {
                CurEntity.Param.Add("XLWBBJDXHGGDZB_WBXLXHID", OldReplacedModelIdBox.Text.Trim());
                CurEntity.Param.Add("XLWBBJDXHGGDZB_WBXLGGID", OldReplacedSpecIdBox.Text.Trim());
                CurEntity.Param.Add("XLWBBJDXHGGDZB_WBDYDJID", OldReplacedVoltageIdBox.Text.Trim());
            }
            base.LoadRecord();
        }
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            this.txtWHR.Text = tSession.UserName;
            // Stamps the current user and time into the new record; OnCopyRecorder does the same,
            // so a copy does not keep the source's maintainer.
            this.WriteTimeBox.Value = CMISproConvert.ConvertTime(DateTime.Now);
            this.txtWHRID.Value = tSession.UserId;
        }
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            WriteTimeBox.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }

        protected override void SetControlState()
        {
            base.SetControlState();
            // The maintainer name and time are disabled so only the code sets them.
            txtWHR.Enabled = false;
            WriteTimeBox.Enabled = false;

        }

        #region 自定义函数
        //下拉框数据
        protected override void SetComboxItems()
        {
            base.SetComboxItems();
        }


        protected override bool DataLogicValid()
        {
            // Only the before and after model IDs are required; spec and voltage may be blank.
            if (ReplacedModelIdBox.Text.Trim().Equals(""))
            {
                this.ShowMessage("替换前型号不允许为空！");
                return false;
            }
            else if (ModelIdBox.Text.Trim().Equals(""))
            {
                this.ShowMessage("替换后型号不允许为空！");
                return false;
            }
            else
                return base.DataLogicValid();
        }
        //保存提示
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // The maintainer is restamped on every save, so it always names whoever saved last.
            txtWHR.Text = this.tSession.UserName;
            txtWHRID.Value = this.tSession.UserId;
            // Blank before-replacement spec and voltage IDs are set to a single space, so these
            // fields are never submitted empty.
            if (this.ReplacedSpecIdBox.Text.Trim().Equals("")) this.ReplacedSpecIdBox.Text = " ";
            if (this.ReplacedVoltageIdBox.Text.Trim().Equals("")) this.ReplacedVoltageIdBox.Text = " ";
            this.WriteTimeBox.Text = CMISproConvert.ConvertTime(DateTime.Now);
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
            //保存完毕后，把旧的替换前ID使用新保存的数据替换，作为之后加载记录的条件
            this.OldReplacedModelIdBox.Text = this.ReplacedModelIdBox.Text.Trim();
            // These values are trimmed, so a spec or voltage saved as a single space is held here
            // as an empty string.
            this.OldReplacedSpecIdBox.Text = this.ReplacedSpecIdBox.Text.Trim();
            this.OldReplacedVoltageIdBox.Text = this.ReplacedVoltageIdBox.Text.Trim();
            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// Fills the after-replacement spec with the before value each time the before value
        /// changes; the user can still change it afterwards. The voltage handler below works the
        /// same way.
        /// </summary>
        protected void txtWBXLGGID_OnTextChanged(object sender, EventArgs e)
        {
            this.SpecIdBox.Text = this.ReplacedSpecIdBox.Text.Trim();
        }


        protected void txtWBDYDJID_OnTextChanged(object sender, EventArgs e)
        {
            this.VoltageIdBox.Text = this.ReplacedVoltageIdBox.Text.Trim();
        }
        private void InitControl()
        {
        }

    }

    #endregion

}
