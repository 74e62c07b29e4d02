/*
 * Edits one adjustment factor of one price table, keyed by XLXSJGBYZZ_JGBID and XLXSJGBYZZ_YZID.
 * The insert, copy and delete buttons are switched off, and the ID and name boxes are locked; the
 * pricing-method combo and the value box are not locked here. Loading and saving are left to the
 * base page. This class supplies the record keys, the fixed list of pricing methods and the
 * maintainer stamp.
 */
using System;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;


namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 销售调价因子 - 界面处理单元
    /// </summary>
    public class PriceFactorEditPage : SingleCardBase
    {
        protected gtLabel GtLabel3;
        protected gtTextBox txtYZID;
        protected gtLabel GtLabel7;
        protected gtTextBox txtYZMC;
        protected gtLabel lblJJFS;
        protected gtComboBox cbxJJFS;
        protected gtLabel GtLabel8;
        protected gtNumTextBox txtYZZ;
        protected gtLabel GtLabel5;
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel6;
        protected gtDateTime datWHSJ;
        protected HiddenField txtWHRID;
        protected HiddenField txtJGBID;

        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        private PriceAdjustmentEntity entity = new PriceAdjustmentEntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            //用户的维度ID：用于确定【按钮功能权限】范围
            UMID = 100860004;
            UMName = "线缆销售报价价格表调价因子";
            CurMaster = Master;
            CurEntity = entity;
            PageHeight = 400;
            PageWidth = 500;
            //操作按钮属性定义
            Master.EnableInsertBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            //==============以上代码，开发人员修改时，根据需要进行修改==============
            //初始化页面
            InitPage();
        }

        //根据控制变量的值，设置控件的状态
        protected override void SetControlState()
        {
            base.SetControlState();
            //维护人
            txtWHR.Enabled = false;
            //维护时间
            datWHSJ.Enabled = false;
            //因子ID
            txtYZID.Enabled = false;
            //因子名称
            txtYZMC.Enabled=false;
        }

        //从数据库中取出一条记录
        protected override void LoadRecord()
        {
            // First load takes the keys from the page parameters. On postback they come from the
            // hidden price-table field and the locked ID box, which still hold the loaded record's
            // keys.
            if (!IsPostBack)
            {
                entity.Param.Add("XLXSJGBYZZ_JGBID", PageParam.GetRTrimString("XLXSJGBYZZ_JGBID"));
                entity.Param.Add("XLXSJGBYZZ_YZID", PageParam.GetRTrimString("XLXSJGBYZZ_YZID"));
                
            }
            else
            {
                entity.Param.Add("XLXSJGBYZZ_JGBID", txtJGBID.Value.Trim());
                entity.Param.Add("XLXSJGBYZZ_YZID", txtYZID.Text.Trim());
            }
            //添加基类中（载入记录）
            base.LoadRecord();
        }

        //设置下拉框的选项
        protected override void SetComboxItems()
        {
            cbxJJFS.ClearItems();
            // Four fixed pricing methods, stored as JD, JJ, KD or SX; ShowValue is turned off for
            // this combo.
            cbxJJFS.Items.Add(new ListItem("乘以(1+加点(%))", "JD"));
            cbxJJFS.Items.Add(new ListItem("加价(元)", "JJ"));
            cbxJJFS.Items.Add(new ListItem("除以(1-扣点(%))", "KD"));
            cbxJJFS.Items.Add(new ListItem("上点除、下点乘", "SX"));
            cbxJJFS.ShowValue = false;

            base.SetComboxItems();
        }

        //添加或修改记录时，录入数据的效验  
        protected override bool DataLogicValid()
        {
            // Adds no checks beyond those of the base class.
            if (!base.DataLogicValid())
                return false;
            return true;
        }
        //保存记录前触发
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e))
                return false;
            // Stamps the current user, user ID and time once the base pre-save checks have passed.
            txtWHR.Text = tSession.UserName;
            //维护人ID
            txtWHRID.Value = tSession.UserId;
            //维护时间
            datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return true;
        }

    }
}
