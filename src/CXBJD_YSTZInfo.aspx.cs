/*
 * Lets a user change the colour of one or more detail rows of a cable sales quote in XLXSBJDMX. On
 * first load it fills the colour list from XLYSB and preselects the current colour of the row
 * given by the BJDID and BJDXH page parameters. When the SZFW parameter is present, a read-only
 * scope selector shows whether the change covers that row, the checked rows or every row of the
 * quote. Confirm writes the colour and the maintainer's name, id and time inside one transaction,
 * then clicks the opener's refresh button and closes the dialog.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 颜色调整
    /// </summary>
    public class CXBJD_YSTZInfo : SingleCardBase
    {
        protected Table TableLayout;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected gtLabel PriceLabel;
        protected gtComboBox ScopeComboBox;
        protected gtLabel GtLabel1;
        protected gtComboBox ColorComboBox;
        protected HiddenField txtBJDID;
        protected HiddenField LineNoField;

        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        /// <summary>
        /// Handed to the base page as CurEntity; its TableMap ties it to XLXSBJDMX under the same
        /// UMID set in Page_Load.
        /// </summary>
        QuoteFeedbackEntity entity = new QuoteFeedbackEntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860046;
            UMName = "线缆销售报价反馈";
            this.CurMaster = this.Master;
            this.CurEntity = entity;
            this.PageHeight = 180;
            this.PageWidth = 420;

            // Every master toolbar button is switched off, so the dialog acts only through its own
            // confirm and cancel buttons.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;


            // InitPage runs on every request after the base properties above are set; InitControl
            // runs only on first load, so a postback keeps the user's chosen colour.
            InitPage();
            if (!IsPostBack)
            {
                InitControl();
            }

        }

        protected override void SetControlState()
        {
            base.SetControlState();

            // An empty SZFW means single-row mode, so the scope label and selector are hidden.
            if (PageParam.GetRTrimString("SZFW").Equals(""))
            {
                PriceLabel.Visible = false;
                ScopeComboBox.Visible = false;
            }
            else
            {
                PriceLabel.Visible = true;
                ScopeComboBox.Visible = true;
            }
        }

        private void InitControl()
        {
            txtBJDID.Value = PageParam.GetRTrimString("BJDID");
            // The row number goes through a float parse with fallback 0, so "3" is stored as "3"
            // and a non-numeric value as "0".
            LineNoField.Value = CMISproConvert.StrToFloat(PageParam.GetRTrimString("BJDXH"), 0).ToString();

            //颜色
            ColorComboBox.ClearItems();
            TComboBox.SetComboBox("DBERP", ColorComboBox, "select XLYSB_XLYSID,XLYSB_XLYSMC from XLYSB where 1=1 order by XLYSB_XSXH,XLYSB_XLYSID", false);

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);
            sSQL.Clear();
            sSQL.Add("select XLXSBJDMX_XLYSID ");
            sSQL.Add(" from XLXSBJDMX");
            sSQL.Add(" where XLXSBJDMX_BJDID=:pBJDID");
            sSQL.Add("   and XLXSBJDMX_XH=:pXH");
            sSQL.ParamByName("pBJDID").Value = txtBJDID.Value;
            sSQL.ParamByName("pXH").Value = LineNoField.Value;
            DataSet ds = dberp.OpenDataSet(sSQL);
            // With no matching row, no colour is preselected.
            if (ds.Tables[0].Rows.Count > 0)
                ColorComboBox.SelectedValue = ds.Tables[0].Rows[0]["XLXSBJDMX_XLYSID"].ToString().Trim();

            //设置范围
            ScopeComboBox.ClearItems();
            ScopeComboBox.Items.Add(new ListItem("所选记录", "S"));
            ScopeComboBox.Items.Add(new ListItem("勾选记录", "C"));
            ScopeComboBox.Items.Add(new ListItem("所查记录", "A"));
            if (!PageParam.GetRTrimString("SZFW").Equals(""))
                ScopeComboBox.SelectedValue = PageParam.GetRTrimString("SZFW");
            // The selector is display only; the update reads the scope from the SZFW page
            // parameter, not from this control.
            ScopeComboBox.Enabled = false;
        }

        protected void btnQR_Click(object sender, EventArgs e)
        {

            // An empty colour is rejected before any database work.
            if (ColorComboBox.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("颜色--不允许为空！"); return;
            }

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);
            try
            {
                dberp.BeginTrans();

                sSQL.Clear();
                sSQL.Add(" update XLXSBJDMX set ");
                sSQL.Add(" XLXSBJDMX_XLYSID=:XLXSBJDMX_XLYSID, ");
                sSQL.Add(" XLXSBJDMX_WHR=:XLXSBJDMX_WHR, ");
                sSQL.Add(" XLXSBJDMX_WHRID=:XLXSBJDMX_WHRID, ");
                sSQL.Add(" XLXSBJDMX_WHSJ=:XLXSBJDMX_WHSJ ");
                sSQL.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
                // "C" filters on the row numbers in BJDXHList, "S" or an empty SZFW on the single
                // row, and "A" adds no row filter, so every detail row of the quote is updated.
                if (!PageParam.GetRTrimString("SZFW").Equals(""))
                {
                    if (PageParam.GetRTrimString("SZFW").Equals("C"))
                        sSQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", PageParam.GetRTrimString("BJDXHList")));
                    else if (PageParam.GetRTrimString("SZFW").Equals("S"))
                        sSQL.Add(" and XLXSBJDMX_XH=:pXH ");
                }
                else
                {
                    //提交修改内容
                    sSQL.Add(" and XLXSBJDMX_XH=:pXH ");
                }
                sSQL.ParamByName("XLXSBJDMX_XLYSID").Value = ColorComboBox.SelectedValue.Trim();
                sSQL.ParamByName("XLXSBJDMX_WHR").Value = tSession.UserName;
                sSQL.ParamByName("XLXSBJDMX_WHRID").Value = tSession.UserId;
                sSQL.ParamByName("XLXSBJDMX_WHSJ").Value = System.DateTime.Now;
                sSQL.ParamByName("pBJDID").Value = txtBJDID.Value;
                // pXH is bound only in the cases where the statement above contains it.
                if (PageParam.GetRTrimString("SZFW").Equals("") || PageParam.GetRTrimString("SZFW").Equals("S"))
                    sSQL.ParamByName("pXH").Value = LineNoField.Value;
                dberp.ExecSQL(sSQL);

                // The commit is reached only after the update succeeds; on an exception the
                // message is shown, the transaction is rolled back and the dialog stays open
                // without refreshing the parent.
                dberp.CommitTrans();
            }
            catch (Exception ex)
            {
                this.ShowMessage(ex.Message);
                dberp.RollbackTrans();
                return;
            }

            //刷新上级页面
            DialogOperationScript script = new DialogOperationScript(this);
            // RefreshCtrlID names a button on the opener page; clicking it reloads the parent
            // before this dialog closes.
            script.ClickOwnerButton(PageParam.GetRTrimString("RefreshCtrlID"));
            script.CloseSelf();
            script.Execute();

        }

        /// <summary>
        /// Cancel closes the dialog without writing anything.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            this.CloseWindow();
        }

    }
}
