using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;


namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价规则维护: the card of one replacement scheme (XLWBBJDANXX) the Excel import of outside
    /// quotes applies, opened by XLBJD_WBBJDANXXList with the button type as FromANLX; the scheme
    /// is chosen from XLBJD_WBBJDANXX.GetAnxxReplaceRules of that type.
    /// </summary>
    public class XLBJD_WBBJDANXXInfo : SingleCardBase
    {
        protected gtTextBox txtANLX;
        protected gtComboBox cbxANXX;
        protected gtNumTextBox txtXSSX;
        protected gtTextBox txtWHR;
        protected gtDateTime datWHSJ;
        protected HiddenField txtOLDANXX;
        protected HiddenField txtWHRID;

        XLBJD_WBBJDANXX entity = new XLBJD_WBBJDANXX();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = this.Master;
            CurEntity = (EntityManager)entity;

            Master.EnableAttachBtn = false;
            Master.EnablePrintBtn = false;

            PageWidth = 500;
            PageHeight = 300;

            InitPage();
        }

        protected override void LoadRecord()
        {
            if (IsPostBack)
            {
                // On postback the record is found by its stored key, which a save may have changed.
                CurEntity.Param.Add("XLWBBJDANXX_ANLX", txtANLX.Text.Trim());
                CurEntity.Param.Add("XLWBBJDANXX_ANXX", txtOLDANXX.Value.Trim());
            }

            base.LoadRecord();
        }

        //添加操作后需要的处理
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();

            //增加状态
            txtANLX.Text = PageParam.GetRTrimString("FromANLX");
            SetMaintainerBoxes();
        }

        //复制操作后需要的处理
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            SetMaintainerBoxes();
        }

        override protected void SetControlState()
        {
            base.SetControlState();

            // The button type is the opener's (FromANLX); the options are those of that type.
            txtANLX.Enabled = false;
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
        }

        protected override void SetComboxItems()
        {
            cbxANXX.Items.Clear();
            foreach (KeyValuePair<string, string> kv in XLBJD_WBBJDANXX.GetAnxxReplaceRules(PageParam.GetRTrimString("FromANLX")))
            {
                cbxANXX.Items.Add(new ListItem(kv.Value, kv.Key));
            }
            base.SetComboxItems();
        }

        override protected bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            SetMaintainerBoxes();
            return base.Master_BeforeSaveAction(sender, e);
        }

        /// <summary>维护人, 工号 and 维护时间: the user and now (the base sets them only for a table with UseWhr, which this entity is not).</summary>
        private void SetMaintainerBoxes()
        {
            txtWHR.Text = tSession.UserName;            //维护人
            txtWHRID.Value = tSession.UserId;           //维护人工号
            datWHSJ.Value = CMISproConvert.ConvertTime(System.DateTime.Now);  //维护时间
        }

        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }
    }
}
