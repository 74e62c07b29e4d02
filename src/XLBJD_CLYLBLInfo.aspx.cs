/*
 * A small dialog that edits a material usage ratio for an owner page: it starts from the CLYLBL
 * page parameter, accepts only values above 0 and at most 1, then writes the value into the
 * owner's control and clicks the owner's callback button. All standard master toolbar buttons are
 * disabled, and btnQD and btnQX drive the dialog.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class XLBJD_CLYLBLInfo : SingleCardBase
    {
        protected Table tbl1;
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected gtLabel lblCLYLBL;
        protected gtNumTextBox txtCLYLBL;

        private BatchSettings entity = new BatchSettings();                    //定义要显示的实体名称

        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)((Page)this).Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860010;
            UMName = "线缆销售报价单表价";

            this.CurMaster = Master;                                            //页面框架
            this.CurEntity = (EntityManager)entity;               				//显示在页面的实体

            this.PageHeight = 180;                                              //设置页面高度
            this.PageWidth = 420;                                               //设置页面宽度

            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            InitPage();

            // The ratio is loaded only on the first request so that a value typed before a
            // postback is not overwritten.
            if (!IsPostBack)
            {
                txtCLYLBL.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("CLYLBL"));
            }
        }

        protected void btnQD_Click(object sender, EventArgs e)
        {
            // The accepted range is 0 < value ≤ 1: for example 0 and 1.2 are rejected with a
            // message, while 0.35 and 1 pass.
            if (txtCLYLBL.Value <= 0)
            {
                ShowMessage("材料用量比例不允许小于等于0！");
                return;
            }

            if (txtCLYLBL.Value > 1)
            {
                ShowMessage("材料用量比例不允许大于1！");
                return;
            }

            // The owner's control and button IDs come from the txtCLYLBLCID and btnCallBackCID
            // page parameters; the value is set before the click so the owner's callback reads the
            // new ratio.
            DialogOperationScript script = new DialogOperationScript(this);

            script.SetOwnerControlValue(PageParam.GetRTrimString("txtCLYLBLCID"), txtCLYLBL.Value.ToString());
            script.ClickOwnerButton(PageParam.GetRTrimString("btnCallBackCID"));
            script.CloseSelf();
            script.Execute();
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }
    }
}
