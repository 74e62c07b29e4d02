/*
 * Dialog that edits the XLXSBJPZ_XMMCTSCZ text of one XLXSBJPZ row, identified by MDID. All of the
 * master toolbar's buttons are turned off. btnQD writes the text to the table with a direct
 * update, tells the cache the table changed and closes the dialog, while btnQX closes it without
 * saving. LoadRecord loads the entity, then overlays the text box and the hidden MDID with values
 * from the quotation config for that MDID.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Caching;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Page;
using BraraRia.N_MISPRO.Utility;

using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW.Page;

namespace BraraRia.CableSalesQuote
{
    public class XSBJYWPZ_TSCZInfo : SingleCardBase
    {
        protected Table ContentTable;
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected gtLabel GtLabel2;
        protected gtTextBox txtTSCZ;
        protected HiddenField txtMDID;

        //				 单据管理实体创建
        private XMMCTSCZEntity entity = new XMMCTSCZEntity();

        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860062;
            base.UMName = "项目名称特殊词组";//系统功能中UM_NAME
            this.CurMaster = Master;

            this.CurEntity = entity;

            this.PageHeight = 210;
            this.PageWidth = 420;

            this.Master.EnableAttachBtn = false;
            this.Master.EnableCancelBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableInsertBtn = false;
            this.Master.EnablePrintBtn = false;
            this.Master.EnableRefreshBtn = false;
            this.Master.EnableSaveBtn = false;
            base.InitPage();
        }
        protected override void LoadRecord()
        {
            if (!this.IsPostBack)
            {
                // MDID comes from the page parameter on the first request and from the hidden
                // field on postback. LoadRecord itself fills that field from the config.
                this.CurEntity.Param.Add("XLXSBJPZ_MDID", PageParam.GetRTrimString("XLXSBJPZ_MDID").Trim());
            }
            else
            {
                this.CurEntity.Param.Add("XLXSBJPZ_MDID", txtMDID.Value);
            }
            base.LoadRecord();
            // The page parameter is parsed again for the config lookup, giving 0 when it is not a
            // number; for example, "12" gives 12 and "" gives 0.
            int mdid = CMISproConvert.StrToInt(PageParam.GetRTrimString("XLXSBJPZ_MDID").Trim(), 0);
            BidFormConfig tempXLXSBJPZXX = XLBJDUtils.GetQuotationConfig(mdid);
            // Config values overwrite the controls only when non-empty, so an empty
            // ProjectNameSpecialSurcharge or TargetId leaves what base.LoadRecord put there.
            if (!string.IsNullOrEmpty(tempXLXSBJPZXX.ProjectNameSpecialSurcharge))
                txtTSCZ.Text = tempXLXSBJPZXX.ProjectNameSpecialSurcharge;
            if (!string.IsNullOrEmpty(tempXLXSBJPZXX.TargetId))
                txtMDID.Value = tempXLXSBJPZXX.TargetId;
        }
        protected void btnQD_Click(object sender, EventArgs e)
        {
            TDatabase ERPData = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(ERPData);
            try
            {
                SQL.Clear();
                // Only this one column is updated, in the row whose MDID matches the hidden field;
                // if no row matches, nothing is changed.
                SQL.Add(" update XLXSBJPZ set XLXSBJPZ_XMMCTSCZ=:PXMMCTSCZ where XLXSBJPZ_MDID=:pMDID ");
                SQL.ParamByName("PXMMCTSCZ").Value = this.txtTSCZ.Text.Trim();
                SQL.ParamByName("pMDID").Value = this.txtMDID.Value.Trim();
                ERPData.ExecSQL(SQL);

                this.ShowMessage("设置完成！");
                // This is reached only when ExecSQL did not throw, so the cache hears that
                // XLXSBJPZ changed only after a successful update.
                CacheNotify.TableIsUpdated("DBERP", "XLXSBJPZ");
                DialogOperationScript dos = new DialogOperationScript(this);
                dos.CloseSelf();
                dos.Execute();
            }
            catch (Exception ex)
            {
                ERPData.RollbackTrans();
                // On failure the exception message is shown and the dialog stays open.
                this.ShowMessage(ex.Message);
            }
        }
        protected void btnQX_Click(object sender, EventArgs e)
        {
            this.CloseWindow();
        }
    }
}
