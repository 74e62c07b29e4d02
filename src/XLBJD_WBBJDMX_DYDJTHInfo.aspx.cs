/*
 * Code-behind for a single-record card that edits one external-to-system voltage-level mapping.
 * Page_Load binds the mapping entity as CurEntity under the same module ID as its TableMap, then
 * calls InitPage. The base card then calls the overridden hooks: LoadRecord picks the key,
 * SetComboxItems fills the system-level list and DataLogicValid checks the input. The save hooks
 * stamp the maintainer and, once the save is done, copy the saved keys into the old_ controls.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;


namespace BraraRia.CableSalesQuote
{
    public partial class XLBJD_WBBJDMX_DYDJTHInfo : SingleCardBase
    {
        XLBJD_WBBJDMX_DYDJTH entity = new XLBJD_WBBJDMX_DYDJTH();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Same value as the Umid in the entity's TableMap.
            UMID = 100860043;
            UMName = "外部线缆产品导入";
            CurMaster = this.Master;
            CurEntity = (EntityManager)entity;

            Master.EnableAttachBtn = false;
            Master.EnablePrintBtn = false;

            PageWidth = 500;
            PageHeight = 400;


            InitPage();

            //如果没有回发(首次加载页面)
            if (IsPostBack == false)
            {
                InitControl();
            }
        }

        protected override void LoadRecord()
        {
            // On first load the key comes from the right-trimmed page parameters. On postback it
            // comes from the old_ controls, because the visible key fields may have been edited
            // and no longer match the stored row.
            if (!IsPostBack)
            {
                CurEntity.Param.Add("XLWBBJDDYDZB_WBDYDJID", PageParam.GetRTrimString("XLWBBJDDYDZB_WBDYDJID"));
                CurEntity.Param.Add("XLWBBJDDYDZB_DYDJID", PageParam.GetRTrimString("XLWBBJDDYDZB_DYDJID"));
            }
            else
            {
                CurEntity.Param.Add("XLWBBJDDYDZB_WBDYDJID", txtOLDWBDYDJID.Text.Trim());
                CurEntity.Param.Add("XLWBBJDDYDZB_DYDJID", txtOLDDYDJID.Text.Trim());
            }

            base.LoadRecord();
        }

        //添加操作后需要的处理
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();

            //增加状态
            txtWHR.Text = tSession.UserName;
            datWHSJ.Value = CMISproConvert.ConvertTime(System.DateTime.Now);
            txtWHRID.Value = tSession.UserId;
        }

        //复制操作后需要的处理
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();

            //增加状态
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = (tSession.UserId);

            datWHSJ.Value = CMISproConvert.ConvertTime(System.DateTime.Now);
        }

        override protected void SetControlState()
        {
            base.SetControlState();

            // Maintainer and time are shown but not editable; Master_BeforeSaveAction overwrites
            // them on every save.
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
        }

        /// <summary>
        /// Fills cbxDYDJID with distinct XLDYDJB_DYDJID values, using each as both ID and name.
        /// Rows whose XLDYDJB_TYBZ is 'Y' are skipped, and a null flag counts as 'N'.
        /// </summary>
        protected override void SetComboxItems()
        {
            //设置下拉框取值sql
            TComboBox.SetComboBox("DBERP", cbxDYDJID, "select distinct XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by ID ", false);
            base.SetComboxItems();
        }

        protected override bool DataLogicValid()
        {
            //逻辑校验
            //判断外部电压等级不允许为空
            if (txtWBDYDJID.Text.Trim().Equals(""))
            {
                ShowMessage("外部电压等级不允许为空！");
                return false;
            }
            //判断系统电压等级不允许为空
            if (cbxDYDJID.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("系统电压等级不允许为空！");
                return false;
            }

            //判断电压等级是否存在
            string sql;

            // Uniqueness is checked on the external ID alone, so one external level can map to
            // only one system level. Single quotes are doubled for the literal, so O'K is searched
            // as 'O''K'.
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                sql = $@"select 1 from XLWBBJDDYDZB where XLWBBJDDYDZB_WBDYDJID = '{txtWBDYDJID.Text.Trim().Replace("'", "''")}' ";
                if (CMISproDataBase.ExistsRecord("DBERP", sql))
                {
                    ShowMessage("外部电压等级已经存在，不允许重复替换！");
                    return false;
                }
            }
            else  //修改
            {
                // When editing, the check runs only if the external ID changed, compared trimmed
                // and case-insensitively. Changing "abc" to "ABC", or changing only the system
                // level, skips it.
                if (!txtOLDWBDYDJID.Text.Trim().ToUpper().Equals(txtWBDYDJID.Text.Trim().ToUpper()))
                {
                    sql = $@"select 1 from XLWBBJDDYDZB where XLWBBJDDYDZB_WBDYDJID = '{txtWBDYDJID.Text.Trim().Replace("'", "''")}' ";
                    if (CMISproDataBase.ExistsRecord("DBERP", sql))
                    {
                        ShowMessage("外部电压等级已经存在，不允许重复替换！");
                        return false;
                    }
                }
            }

            return base.DataLogicValid();
        }

        override protected bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // Restamps the maintainer name, ID and time at every save, replacing the values set by
            // new or copy.
            txtWHR.Text = tSession.UserName;            //维护人
            txtWHRID.Value = (tSession.UserId);        //维护人工号

            datWHSJ.Text = (CMISproConvert.ConvertTime(System.DateTime.Now));  //维护时间

            return base.Master_BeforeSaveAction(sender, e);
        }

        /// <summary>
        /// Only delegates to the base implementation, as does AfterSave below.
        /// </summary>
        override protected void BeforeSave(BraraRia.N_MISPRO.Data.TDatabase db, ref bool ActionIsDone)
        {
            base.BeforeSave(db, ref ActionIsDone);
        }

        override protected void AfterSave(BraraRia.N_MISPRO.Data.TDatabase db, ref bool ActionIsDone)
        {
            base.AfterSave(db, ref ActionIsDone);
        }

        override protected bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            // After saving, the old_ controls take the keys as now stored. The next postback's
            // LoadRecord and the UpdateSql WHERE clause then target this row.
            txtOLDWBDYDJID.Text = txtWBDYDJID.Text.Trim();
            txtOLDDYDJID.Text = cbxDYDJID.SelectedValue.Trim();
            return base.Master_AfterSaveAction(sender, e);
        }

        private void InitControl()
        {
        }

        /// <summary>
        /// The cast throws if the page's master is not a MasterSingleCard.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)Page.Master; }
        }
    }
}
