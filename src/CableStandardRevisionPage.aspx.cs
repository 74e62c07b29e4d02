/*
 * Sets the revision standard XLBZID on detail rows of the application whose number arrives in page
 * parameter SQDH. The scope box chooses between the rows listed in page parameter XHList ('N') and
 * the whole application ('Y'). The 'N' choice is offered, and the box enabled, only when XHList is
 * not empty. After a successful update it clicks the calling page's refresh button, named by
 * btnRefreshClientID, and closes itself.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_PUBLIC2.PublicControl;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC2.PublicFunction;
using BraraRia.N_PUBLIC2.PublicDataTable;
using BraraRia.N_WORKFLOW.N_WFEntityManager;

namespace BraraRia.CableSalesQuote
{
    public class CableStandardRevisionPage : BraraRia.N_MODEL.Page.SingleCardBase
    {
        protected System.Web.UI.WebControls.Table FormTable;
        protected BraraRia.N_CONTROL.gtToolButton OkButton;
        protected BraraRia.N_CONTROL.gtToolButton CancelButton;
        protected BraraRia.N_CONTROL.gtLabel ScopeLabel;
        protected BraraRia.N_CONTROL.gtComboBox ScopeComboBox;
        protected BraraRia.N_CONTROL.gtLabel StandardLabel;
        protected BraraRia.N_CONTROL.gtComboBox RevisionStandardComboBox;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;

        private CableStandardRevisionEntity entity = new CableStandardRevisionEntity();

        /// <summary>
        /// 重写Master
        /// </summary>
        public new BraraRia.N_MODEL.Page.MasterSingleCard Master
        {
            get { return base.Master as BraraRia.N_MODEL.Page.MasterSingleCard; }
        }

        /// <summary>
        /// 页面初始设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860064;
            this.UMName = "材料用量制定申请";

            this.CurMaster = Master;
            this.CurEntity = entity;
            this.PageHeight = 180;
            this.PageWidth = 420;

            //设置主页面按钮
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            this.InitPage();
            // InitControl runs on the first load only and selects 'Y' or 'N', values that must
            // already exist as scope items.
            if (!this.IsPostBack)
            {                
                InitControl();
            }
        }

        /// <summary>
        /// 界面控件状态设置
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();

            // Without XHList the only scope item is the whole application, so the box is locked.
            string XHList = PageParam.GetRTrimString("XHList");
            if (XHList.Trim().Equals(""))
                ScopeComboBox.Enabled = false;
        }

        /// <summary>
        /// 界面控件Items设置
        /// </summary>
        protected override void SetComboxItems()
        {
            string XHList = PageParam.GetRTrimString("XHList");
            ScopeComboBox.ClearItems();
            if (!XHList.Trim().Equals(""))
                ScopeComboBox.Items.Add(new ListItem("勾选记录", "N"));
            ScopeComboBox.Items.Add(new ListItem("整单记录", "Y"));


            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);
            sSQL.Clear();
            // Standards are listed by XLBZ_PX, then id, showing XLBZ_XLBZLXMC and keeping
            // XLBZ_XLBZID as the value written in btnOK_Click.
            sSQL.Add(" select XLBZ_XLBZID as ID,XLBZ_XLBZLXMC  as CODE from XLBZ ");
            sSQL.Add(" where 1=1  ");
            sSQL.Add(" order by XLBZ_PX,XLBZ_XLBZID");
            DataSet ds = dberp.OpenDataSet(sSQL);

            RevisionStandardComboBox.ClearItems();
            if (ds.Tables[0].Rows.Count > 0)
            {
                for(int i=0;i< ds.Tables[0].Rows.Count;i++)
                {
                    RevisionStandardComboBox.Items.Add(new ListItem(ds.Tables[0].Rows[i]["CODE"].ToString().Trim(), ds.Tables[0].Rows[i]["ID"].ToString().Trim()));
                }
            }


            base.SetComboxItems();
        }

        private void InitControl()
        {            
            string XHList = PageParam.GetRTrimString("XHList");
            // Defaults to the selected rows whenever some are passed in, otherwise to the whole
            // application.
            if (XHList.Trim().Equals(""))
                ScopeComboBox.SelectedValue = "Y";
            else
                ScopeComboBox.SelectedValue = "N";
        }

        /// <summary>
        /// 确定事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOK_Click(object sender, System.EventArgs e)
        {
            if(ScopeComboBox.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价范围--不允许为空！");
                return;
            }
            if (RevisionStandardComboBox.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("修订标准--不允许为空！");
                return;
            }
                      

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);
            try
            {                
                // Rows whose XLXSBJYLZDMX_DZSC is anything but 'N' are left unchanged; a null flag
                // counts as 'N'.
                sSQL.Add(" update XLXSBJYLZDMX set XLXSBJYLZDMX_XLBZID = :pXLBZID ");
                sSQL.Add(" where XLXSBJYLZDMX_SQDH = :pSQDH and isnull(XLXSBJYLZDMX_DZSC,'N')='N' ");

                sSQL.ParamByName("pXLBZID").Value = RevisionStandardComboBox.SelectedValue.Trim();
                sSQL.ParamByName("pSQDH").Value = PageParam.GetRTrimString("SQDH").Trim();

                // The row filter is appended after the parameters are bound, which works because
                // they are bound by name. If scope is 'N' but XHList is empty, no filter is added
                // and every eligible row of the application is updated.
                if(ScopeComboBox.SelectedValue.Trim().Equals("N"))
                {
                    string XHList = PageParam.GetRTrimString("XHList");
                    if (!XHList.Trim().Equals(""))
                        sSQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJYLZDMX_XH", XHList));
                }

                // A failure shows the message and returns, so the dialog stays open and the owner
                // page is not refreshed; the update is a single statement with no explicit
                // transaction.
                dberp.ExecSQL(sSQL);
            }
            catch (System.Exception err)
            {
                ShowMessage(err.Message);
                return;
            }


            // The script first refreshes the owner page, then closes this dialog, and is sent by
            // Execute.
            BraraRia.N_MODEL.Page.DialogOperationScript dos = new BraraRia.N_MODEL.Page.DialogOperationScript(this);
            dos.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshClientID"));
            dos.CloseSelf();
            dos.Execute();
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            this.CloseWindow();
        }
    }
}
