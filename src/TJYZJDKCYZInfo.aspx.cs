/*
 * Edit page for one record of the PriceFactorMarkupEntity entity. Insert, copy and delete are
 * switched off on every request, so the page only edits a record that already exists. On the first
 * request the record is found through MXBH and YZID page parameters, and on postbacks through the
 * hidden txtMXBH and the txtYZID box. Before saving, validation requires a calculation method, and
 * then the maintainer fields are stamped with the current user and time. A toolbar button opens a
 * list dialog for the same MXBH and YZID.
 */
using System;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public partial class TJYZJDKCYZInfo : SingleCardBase
    {
        /// <summary>
        /// 母版页
        /// </summary>
        public MasterSingleCard Master
        {
            // This is a direct cast, so the master must be a MasterSingleCard or the getter throws
            // InvalidCastException.
            get { return (MasterSingleCard)this.Page.Master; }
        }

        /// <summary>
        /// 后台的实体类
        /// </summary>
        private PriceFactorMarkupEntity entity = new PriceFactorMarkupEntity();

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860130;
            this.UMName = @"调价因子加点扩充表";
            this.CurMaster = Master;
            this.CurEntity = entity;

            // Size and button settings are set again on every request, not only the first.
            PageHeight = 350;
            PageWidth = 550;
            Master.EnableInsertBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            if (!IsPostBack)
            {
                InitControls();
            }
            InitPage();
        }


        protected override void SetControlState()
        {
            base.SetControlState();
            // The key, name, maintainer, markup method and factor fields are display-only. The
            // maintainer is filled in by Master_BeforeSaveAction.
            txtYZID.Enabled = false;
            txtYZMC.Enabled = false;
            txtWHR.Enabled = false;

            cbxJJFS.Enabled = false;
            cbxTJYZID.Enabled = false;
        }


        protected override void LoadRecord()
        {
            // On the first request the keys come from page parameters, and a missing parameter
            // becomes "". On postbacks they are read back from the form, so both keys must be set
            // before base.LoadRecord runs.
            if (!IsPostBack)
            {
                if (string.IsNullOrEmpty(PageParam.GetRTrimString("XLXSTZYZ_MXBH")))
                {
                    entity.Param.Add("XLXSTZYZ_MXBH", "");
                }
                else
                {
                    entity.Param.Add("XLXSTZYZ_MXBH", PageParam.GetRTrimString("XLXSTZYZ_MXBH"));
                }

                if (string.IsNullOrEmpty(PageParam.GetRTrimString("XLXSTZYZ_YZID")))
                {
                    entity.Param.Add("XLXSTZYZ_YZID", "");
                }
                else
                {
                    entity.Param.Add("XLXSTZYZ_YZID", PageParam.GetRTrimString("XLXSTZYZ_YZID"));
                }
            }
            else
            {
                entity.Param.Add("XLXSTZYZ_MXBH", this.txtMXBH.Value);
                entity.Param.Add("XLXSTZYZ_YZID", this.txtYZID.Text.Trim());
            }

            base.LoadRecord();

        }


        /// <summary>
        /// 数据保存前逻辑性检查
        /// </summary>
        /// <returns></returns>
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid())
            {
                return false;
            }


            // This runs only after the base checks pass. A blank selected value blocks the save.
            if (cbxYZZJDKCJSFS.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("“因子值计算方式不允许为空！");
                return false;
            }

            return true;
        }
        /// <summary>
        /// 保存前操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // When the base check fails, the maintainer fields are left as they were.
            if (!base.Master_BeforeSaveAction(sender, e))
                return false;

            //维护人赋值
            this.txtWHR.Text = tSession.UserName;
            // The user ID goes into a hidden field, so it is saved without being shown.
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return true;
        }

        protected override void SetComboxItems()
        {
            base.SetComboxItems();
        }


        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControls()
        {
            cbxJJFS.ClearItems();
            // The stored codes are JD, JJ, KD and SX. ShowValue is false, so only the labels are
            // shown.
            cbxJJFS.Items.Add(new ListItem("乘以(1+加点(%))", "JD"));
            cbxJJFS.Items.Add(new ListItem("加价(元)", "JJ"));
            cbxJJFS.Items.Add(new ListItem("除以(1-扣点(%))", "KD"));
            cbxJJFS.Items.Add(new ListItem("上点除、下点乘", "SX"));
            cbxJJFS.ShowValue = false;

            cbxYZZJDKCJSFS.ClearItems();
            cbxYZZJDKCJSFS.Items.Add(new ListItem("乘以", "M"));
            cbxYZZJDKCJSFS.Items.Add(new ListItem("除以", "D"));
            cbxYZZJDKCJSFS.Items.Add(new ListItem("等于", "E"));
            // Factors are listed in XLXSTZYZ_XSXH order, then by ID, and the ID is used as both
            // value and text.
            TComboBox.SetComboBox("DBERP",cbxTJYZID, @"select XLXSTZYZ_YZID as ID,XLXSTZYZ_YZID as Name from XLXSTZYZ where 1=1 order by XLXSTZYZ_XSXH,ID", false);
        }

        protected void btnTJYZJDKCB_Click(object sender, EventArgs e)
        {
            // The dialog gets the current record's MXBH and YZID, trimmed, as string parameters.
            TPageParams pars = new TPageParams();
            pars.UrlPath = "TJYZJDKCBList.aspx";
            pars.AddString("MXBH", this.txtMXBH.Value.Trim());
            pars.AddString("YZID", this.txtYZID.Text.Trim());
            OpenDialog( pars);


        }
        


    }

}
