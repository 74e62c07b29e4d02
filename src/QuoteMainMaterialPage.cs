/*
 * A dialog card page that adds main-material plans to one quote. On load it disables every master
 * toolbar button and fills two material combo boxes from XLZCWL. When OK is clicked, it calls
 * XLBJCLUtils.InsertXLZCJH once for each combo box that has a selection, passing the quote's BJDID
 * page parameter and a kind code, "T" or "L". It then shows a message and closes the dialog.
 * Cancel closes the dialog without writing anything.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW.Client;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆报价单_主材物料选择 页面文件
    /// </summary>
    public class QuoteMainMaterialPage : SingleCardBase
    {
        protected global::System.Web.UI.WebControls.Table Table1;
        protected global::BraraRia.N_CONTROL.gtToolButton btnOK;
        protected global::BraraRia.N_CONTROL.gtToolButton btnQX;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel5;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxTZCLWL;
        protected global::BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected global::BraraRia.N_CONTROL.gtComboBox cbxLZCLWL;

        /// <summary>
        /// /Master
        /// </summary>
        public new MasterSingleCard Master
        {
            get
            {
                return ((MasterSingleCard)(base.Master));
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860000;
            this.UMName = "线缆销售报价单";
            this.CurMaster = this.Master;
            this.CurEntity = this.entity;
            // All edit, save, print and other toolbar actions are turned off, so the only actions
            // on this page are its own OK and cancel buttons.
            Master.EnableAttachBtn = false;
            this.PageWidth = 500;
            this.PageHeight = 400;
            Master.EnableCopyBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableSaveBtn = false;
            Master.EnablePrintBtn = false;
            base.InitPage();
            // Both combo boxes use the same query, with XLZCWL_ZCWLID as the value and WL_MC as
            // the name. The left join keeps materials that have no WL row, which then appear with
            // no name.
            TComboBox.SetComboBox("DBERP", cbxTZCLWL,"select XLZCWL_ZCWLID,WL_MC from XLZCWL left join WL on WL_WLID=XLZCWL_ZCWLID ",false);
            TComboBox.SetComboBox("DBERP", cbxLZCLWL,"select XLZCWL_ZCWLID,WL_MC from XLZCWL left join WL on WL_WLID=XLZCWL_ZCWLID" ,false);
        }

        private QuoteMainMaterialEntity entity = new QuoteMainMaterialEntity();
        /// <summary>
        /// Each combo box is checked on its own, so zero, one or two plans can be written. An empty
        /// selection is skipped.
        /// </summary>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(cbxTZCLWL.SelectedValue.Trim()))
            {
                BraraRia.N_PUBLIC2.XLBJCLUtils.InsertXLZCJH("XSBJ", PageParam.GetRTrimString("BJDID"), cbxTZCLWL.SelectedValue.Trim(),"T"); 
            }
            if (!string.IsNullOrEmpty(cbxLZCLWL.SelectedValue.Trim()))
            {
                BraraRia.N_PUBLIC2.XLBJCLUtils.InsertXLZCJH("XSBJ", PageParam.GetRTrimString("BJDID"), cbxLZCLWL.SelectedValue.Trim(),"L"); 
            }
            // This message is shown even when neither combo box had a selection.
            ShowMessage("已生成线缆主材计划，并自动提交!");        
            DialogOperationScript ds = new DialogOperationScript(this);
            ds.CloseSelf();
            ds.Execute();
        }

        /// <summary>
        /// Closes the dialog without calling InsertXLZCJH.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            DialogOperationScript ds = new DialogOperationScript(this);
            ds.CloseSelf();
            ds.Execute();
        }
    }
}
