/*
 * Edits the product type and model code of one XLXHB row in a small dialog, keyed by the XLXHID
 * page parameter. On the first request InitControls fills the product-type combo and copies the
 * row's stored values into the form. btnQD_Click writes the form back with a parameterized update,
 * asks the opener to click its refresh button, and closes the dialog. VoltageLevelEntity is
 * declared only through its TableMap attribute on XLDYDJB.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Authen;
using BraraRia.N_MODEL.Authen.Tree;
using BraraRia.N_MODEL.Authen.Navigation;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class CableModelOperationPage : BraraRia.N_MODEL.Page.SingleCardBase
    {
        protected Table ButtonTable;
        protected gtToolButton ConfirmButton;
        protected gtLabel GtLabel2;
        protected gtTextBox ModelIdInput;
        protected gtLabel ProductTypeLabel;
        protected gtComboBox ProductTypeCombo;
        protected gtLabel GtLabel1;
        protected gtTextBox ModelCodeBox;

        /// <summary>
        /// Handed to the base page as CurEntity; the shown code saves through its own SQL in
        /// btnQD_Click rather than through this entity.
        /// </summary>
        SerialNumberEntity entity = new SerialNumberEntity();
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)this.Page.Master;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860000;
            this.UMName = "线缆销售报价单";
            CurMaster = Master;
            CurEntity = (EntityManager)this.entity;
            PageHeight = 180;
            PageWidth = 420;

            // Every standard toolbar action is switched off, so the confirm button is the only way
            // this dialog changes data.
            Master.EnableAttachBtn = false; //允许上传附件按钮
            Master.EnableCancelBtn = false; //允许取消按钮
            Master.EnableCopyBtn = false; //允许复制按钮
            Master.EnableDeleteBtn = false; //允许删除按钮
            Master.EnableEditBtn = false; //允许编辑按钮
            Master.EnableInsertBtn = false; //允许新增按钮
            Master.EnablePrintBtn = false; //允许打印按钮
            Master.EnableRefreshBtn = false; //允许刷新按钮
            Master.EnableSaveBtn = false; //允许保存按钮

            base.InitPage();
            // Page_Load runs before click handlers, so reloading on a postback would overwrite the
            // user's edits before btnQD_Click reads them.
            if (!IsPostBack)
            {
                InitControls();

            }

        }


        private void InitControls()
        {
            // The combo is filled before the row is read so that setting SelectedValue below can
            // match one of its items.
            TComboBox.SetComboBox("DBERP", ProductTypeCombo, "select XLCPYT_CPYT,XLCPYT_CPYTMC from XLCPYT where 1=1 order by XLCPYT_XSSX,XLCPYT_CPYT", true);
            TDatabase db1 = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql1 = new SqlBuilder(db1);

            tSql1.Clear();
            tSql1.Add("select XLXHB_CPYT,XLXHB_XLXHBH from XLXHB where XLXHB_XLXHID=:pXLXHID");
            tSql1.ParamByName("pXLXHID").Value = PageParam.GetRTrimString("XLXHID");
            DataSet ds = db1.OpenDataSet(tSql1);
            this.ModelIdInput.Text = PageParam.GetRTrimString("XLXHID");
            // When no row has this ID, the ID is still shown but the type and code keep their
            // defaults.
            if (ds.Tables[0].Rows.Count > 0)
            {
                this.ProductTypeCombo.SelectedValue = ds.Tables[0].Rows[0]["XLXHB_CPYT"].ToString().Trim();
                this.ModelCodeBox.Text = ds.Tables[0].Rows[0]["XLXHB_XLXHBH"].ToString().Trim();
            }
        }

        protected void btnQD_Click(object sender, EventArgs e)
        {
            TDatabase db1 = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSql1 = new SqlBuilder(db1);
            // The WHERE clause uses the same XLXHID page parameter as the load, so the update
            // touches only the row that was shown, or no row if it does not exist.
            tSql1.Add("update XLXHB set XLXHB_CPYT=:pCPYT,XLXHB_XLXHBH=:pXLXHBH where XLXHB_XLXHID=:pXLXHID");
            tSql1.ParamByName("pCPYT").Value = ProductTypeCombo.SelectedValue.Trim();
            tSql1.ParamByName("pXLXHBH").Value = this.ModelCodeBox.Text.Trim();
            tSql1.ParamByName("pXLXHID").Value = PageParam.GetRTrimString("XLXHID");
            db1.ExecSQL(tSql1);
            // Queues actions for the opener: click the button whose ID arrived as RefreshCtrlID so
            // the caller can reload, then close this dialog.
            DialogOperationScript dos = new DialogOperationScript(Page);
            dos.ClickOwnerButton(PageParam.GetRTrimString("RefreshCtrlID"));
            dos.CloseSelf();
            dos.Execute();
        }

    }
    [TableMap(DB = "DBERP", DbTableName = "XLDYDJB",
Umid = 100860000, IsWorkFlow = false, UseWhr = false, IsAttach = false, QuerySelSql = "",
EntitySelSql = "", UpdateSql = "", InsertSql = " ")]
    public class VoltageLevelEntity : EntityManager
    {
    }
}
