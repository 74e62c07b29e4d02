/*
 * Shows a small dialog that takes a scope and a positive markup value and sends the value back to
 * the page that opened it. Page_Load sets the page identity, size and entity, switches off the
 * nine master toolbar flags it names, and fills the scope list only on the first request. On
 * confirm, it writes the value into an opener control and clicks an opener button, both named by
 * page parameters, then closes itself.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.DB;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace BraraRia.CableSalesQuote
{
    public class PriceFactorMarkupBatchPage : SingleCardBase
    {
        protected Table ToolbarTable;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtLabel ScopeLabel;
        protected gtComboBox ScopeComboBox;
        protected HtmlTableRow ScopeRow;
        protected gtLabel FactorIdLabel;
        protected gtNumTextBox txtYZZ;

        /// <summary>
        /// Passed to the base class as CurEntity on every load; nothing else in this page reads it.
        /// </summary>
        private AdjustmentRuleEntity entity = new AdjustmentRuleEntity();
        #region 自动生成请勿修改该区域的代码
        public new BraraRia.N_MODEL.Page.MasterSingleCard Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleCard)base.Master; }
        }

        #endregion
        /// <summary>
        /// 页面加载事件
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            UMID = 100860130;
            UMName = "调价因子加点扩充表";
            //----------------------------------
            CurMaster = Master;
            CurEntity = entity;
            //----------------------------------
            PageHeight = 180;
            PageWidth = 420;

            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            //----------------------------------
            InitPage();
            // InitControl clears the combo box before refilling it, so running it on a postback
            // would reset the user's scope choice.
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        #region 对控件是否可用做处理
        //如果有写就执行ui层的控制覆盖基类的控制
        /// <summary>
        /// 设置控件可用状态
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
        }
        #endregion

        #region 对combox类型的变量的固定值赋值
        //对combox类型的变量的固定值赋值
        /// <summary>
        /// 填充下拉框
        /// </summary>
        protected override void SetComboxItems()
        {
            base.SetComboxItems();
        }
        #endregion

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {
            ScopeComboBox.ClearItems();
            // Example: PLSZAll = "N" gives two items with "N" selected. Any other value, including
            // empty, gives only "Y", which the count check below then selects.
            if(PageParam.GetRTrimString("PLSZAll").Equals("N"))
            {
                ScopeComboBox.Items.Add(new ListItem("勾选记录", "N"));
                ScopeComboBox.SelectedValue = "N";
            }
            ScopeComboBox.Items.Add(new ListItem("所查记录", "Y"));
            if (ScopeComboBox.ItemsCount == 1) ScopeComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// 确认
        /// </summary>   
        protected void btnOK_Click(object sender, System.EventArgs e)
        {
            // Each check shows a message and returns before any script is built, so the opener
            // page is left untouched on bad input.
            if(ScopeComboBox.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价范围--不允许为空！");
                return;
            }
            // Zero and negatives are rejected: 0 stops here, while 0.5 passes.
            if(txtYZZ.Value <= 0)
            {
                ShowMessage("加点值必须大于0！");
                return;
            }
            DialogOperationScript OS = new DialogOperationScript(this);
            // The value is set before the opener's button is clicked, so that click works with the
            // new value; the dialog closes last.
            OS.SetOwnerControlValue(PageParam.GetRTrimString("txtPLTZJDZ"), txtYZZ.Value.ToString().Trim());
            OS.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
            OS.CloseSelf();
            OS.Execute();            
        }
        /// <summary>
        /// 取消
        /// </summary>
        protected void btnQX_Click(object sender, System.EventArgs e)
        {
            // Builds no opener script, so nothing is written back.
            CloseWindow();
        }
    }
}
