/*
 * Shows a small dialog in which the user picks one value, then writes that value back into a
 * control on the page that opened it and closes. The mode comes from which page parameter key is
 * present: txtXLXHID, then txtXLBZID, then txtDZSC. InitControl and btnQR_Click check these keys
 * in the same order, so only one mode is ever active. Page_Load configures the page and disables
 * every master toolbar button. It fills the combos only on the first request. btnQR_Click
 * validates the choice and queues the write-back through DialogOperationScript, and btnQX_Click
 * closes without writing anything.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价明细化信息
    /// </summary>
    public partial class CXBJD_PLSZXDXHInfo : SingleCardBase
    {

        /// <summary>
        /// 申明实体
        /// </summary>
        CXBJD_PLSZXDXH entity = new CXBJD_PLSZXDXH();

        /// <summary>
        /// 定义自己页面的Master
        /// </summary>
        new public MasterSingleCard Master { get { return (MasterSingleCard)base.Master; } }

        /// <summary>
        /// 页面的Load事件,进行初始化操作
        /// </summary>
        /// <param name="sender">系统固定参数</param>
        /// <param name="e">系统固定参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //页面初始化
            UMID = 100860046;
            UMName = "线缆销售报价反馈";
            //表格头赋值，页面会自动从Master取CurMaster
            CurMaster = Master;
            CurEntity = entity;
            //设置当前页面高度、宽度
            PageHeight = 180;//高度
            PageWidth = 420;//宽度
            // Every standard toolbar button of the master is turned off. The page's own btnQR and
            // btnQX handlers are the only actions this class defines.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;
            //初始化单据卡
            InitPage(); //初始化单据卡
            // The lists and preselection are built only on the first request, so a postback does
            // not reset the user's pick back to the values from PageParam.
            if (!IsPostBack)
            {
                InitControl();
            }
        }

        protected override void SetControlState()
        {
            base.SetControlState();
        }

        private void InitControl()
        {
            // The quote ID passed in by the caller is kept in the hidden field txtBJDID.
            txtBJDID.Value = PageParam.GetRTrimString("BJDID");
            // The scope combo offers S, C and A, is preselected from the SZFW parameter and is
            // then disabled, so it only displays the scope chosen by the caller.
            cbxSZFW.ClearItems();
            cbxSZFW.Items.Add(new System.Web.UI.WebControls.ListItem("所选记录", "S"));
            cbxSZFW.Items.Add(new System.Web.UI.WebControls.ListItem("勾选记录", "C"));
            cbxSZFW.Items.Add(new System.Web.UI.WebControls.ListItem("所查记录", "A"));
            cbxSZFW.SelectedValue = PageParam.GetRTrimString("SZFW");
            cbxSZFW.Enabled = false;

            if (PageParam.ContainsKey("txtXLXHID"))
            {
                lblXDXH.Text = "下单型号：";
                // Lists XLXHB IDs as both value and text, leaving out rows whose XLXHB_TYBZ is
                // 'Y'. A null XLXHB_TYBZ counts as 'N' and is kept.
                BraraRia.N_MISPRO.Utility.TComboBox.SetComboBox("DBERP", cbxXDXH,
                    "select XLXHB_XLXHID as ID,XLXHB_XLXHID as Name from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' order by ID ", false);
            }
            else if (PageParam.ContainsKey("txtXLBZID"))
            {
                lblXDXH.Text = "下单标准：";
                // The display text is the trimmed ID and XLBZ_XLBZLXMC joined by '|'. A standard
                // is listed if XLBZ_DZSC is not 'Y', or if some XLXLB row with XLXLB_TYBZ other
                // than 'Y' refers to it. Under SQL null rules a null XLBZ_DZSC fails the first
                // test, so such a standard appears only through the second.
                BraraRia.N_MISPRO.Utility.TComboBox.SetComboBox("DBERP", cbxXDXH,
                "select  XLBZ_XLBZID as ID,rtrim(XLBZ_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC) as Name from XLBZ where XLBZ_DZSC <> 'Y' or ( XLBZ_XLBZID in (select distinct XLXLB_XLBZID from XLXLB where isnull(XLXLB_TYBZ,'N') <> 'Y' )) order by XLBZ_PX,ID ", false);
            }
            else if (PageParam.ContainsKey("txtDZSC"))
            {
                lblXDXH.Text = "生产类型：";
                // This mode needs no query: the two fixed choices carry the values Y and N.
                cbxXDXH.ClearItems();
                cbxXDXH.Items.Add(new System.Web.UI.WebControls.ListItem("定制生产", "Y"));
                cbxXDXH.Items.Add(new System.Web.UI.WebControls.ListItem("非定制生产", "N"));
            }
        }

        protected void btnQR_Click(object sender, EventArgs e)
        {
            // An empty trimmed selection in the active mode shows a message and returns before
            // anything is queued for the opener. If none of the three keys is present, no check is
            // made.
            if (PageParam.ContainsKey("txtXLXHID"))
            {
                if (cbxXDXH.SelectedValue.Trim().Equals(""))
                {
                    ShowMessage("下单型号不允许为空！");
                    return;
                }
            }
            else if (PageParam.ContainsKey("txtXLBZID"))
            {
                if (cbxXDXH.SelectedValue.Trim().Equals(""))
                {
                    ShowMessage("下单标准不允许为空！");
                    return;
                }
            }
            else if (PageParam.ContainsKey("txtDZSC"))
            {
                if (cbxXDXH.SelectedValue.Trim().Equals(""))
                {
                    ShowMessage("生产类型不允许为空！");
                    return;
                }
            }
            DialogOperationScript dialogOp = new DialogOperationScript(this);
            // The parameter value under the mode key names the opener's control that receives the
            // choice; the value sent is the trimmed selected value.
            if (PageParam.ContainsKey("txtXLXHID")) dialogOp.SetOwnerControlValue(PageParam.GetRTrimString("txtXLXHID"), cbxXDXH.SelectedValue.Trim());
            else if (PageParam.ContainsKey("txtXLBZID")) dialogOp.SetOwnerControlValue(PageParam.GetRTrimString("txtXLBZID"), cbxXDXH.SelectedValue.Trim());
            else if (PageParam.ContainsKey("txtDZSC")) dialogOp.SetOwnerControlValue(PageParam.GetRTrimString("txtDZSC"), cbxXDXH.SelectedValue.Trim());
            // Independently of the mode, when txtXDXHXH is passed, the BJDXH parameter is also
            // written into the opener control it names.
            if (PageParam.ContainsKey("txtXDXHXH")) dialogOp.SetOwnerControlValue(PageParam.GetRTrimString("txtXDXHXH"), PageParam.GetRTrimString("BJDXH"));
            dialogOp.CloseSelf();
            // Execute is called last, after the value writes and the close have been queued.
            dialogOp.Execute();
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Cancel closes the dialog without writing anything back to the opener.
            CloseWindow();
        }
    }
}
