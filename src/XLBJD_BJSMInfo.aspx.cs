/*
 * A single-card page that shows, picks and saves the XLXSBJD_BJSM text of one XLXSBJD row, found
 * by the BJDID page parameter. On first load, Page_Load sets up the base page and sizes the
 * controls. InitControl then fills RemarkTextBox from that row, or from a default XLXSBJSM entry
 * when the row is missing or its text is empty, and loads CommonRemarkCombo with the XLXSBJSM
 * entries that match KHMC. Picking a combo item copies its text into the box. btnOK stores the
 * typed text as a new XLXSBJSM entry and opens XLBJD_CYSMInfo.aspx, and btnRefresh rebuilds the
 * combo afterwards. btnQR_Click writes the text back to XLXSBJD inside a transaction, and the
 * CanEdit parameter decides whether any of this is editable.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Security;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Workflow;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Runs on the MasterSingleCard master; the base class receives its module id, master and
    /// entity in Page_Load.
    /// </summary>
    public class XLBJD_BJSMInfo : SingleCardBase
    {
        #region 页面控件

        protected Table LayoutTable;
        protected gtToolButton ConfirmButton;
        protected gtToolButton CancelButton;
        protected Button btnOK;
        protected Button btnRefresh;
        protected LinkButton lblCYSM;
        protected gtLabel HeaderLabel;
        protected gtComboBox CommonRemarkCombo;
        protected gtLabel RemarkLabel;
        protected gtTextBox RemarkTextBox;

        #endregion

        #region 声明实体

        /// <summary>
        /// Handed to the base class as CurEntity; this class does not otherwise read it.
        /// </summary>
        private QuoteRemarkEntity entity = new QuoteRemarkEntity();

        #endregion

        #region 重载父类属性

        /// <summary>
        /// Hides the base Master with a typed cast of Page.Master; a master of any other type makes
        /// this getter throw InvalidCastException.
        /// </summary>
        public new MasterSingleCard Master
        {
            get
            {
                return ((MasterSingleCard)(Page.Master));
            }
        }

        #endregion

        #region | 设置页面初始参数 |

        protected void Page_Load(object sender, EventArgs e)
        {

            #region 设置管理单据的初始参数
            // These base settings are assigned on every request, postbacks included, and before
            // InitPage, so the base class always sees them.
            UMID = 100860000;
            UMName = "线缆销售报价单";
            CurMaster = Master;
            CurEntity = entity;
            ///---设置多记录模式页面尺寸
            PageHeight = 400;
            PageWidth = 500;


            // Every toolbar button of the master is switched off, so the page acts only through
            // its own buttons.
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
            if (!Page.IsPostBack)
            {

                // Grows the text box by however far PageHeight exceeds 400, starting from 270px: a
                // PageHeight of 500 gives 370px.
                if (PageHeight > 400)
                    RemarkTextBox.Height = Unit.Parse(Convert.ToString(PageHeight - 400 + 270) + "px");
                if (PageWidth == 500)
                {
                    // The combo width is RemarkTextBox's width value taken as a percentage of
                    // PageWidth minus 80, rounded by RoundX to 0 places. For example, PageWidth
                    // 500 and a width value of 90 give 420 * 90 / 100 = 378, plus 10, so 388px;
                    // any other PageWidth subtracts 7 instead.
                    CommonRemarkCombo.Width = Unit.Parse(Convert.ToString(NumberUtils.RoundX(((PageWidth - 80) * RemarkTextBox.Width.Value / 100), 0) + 10) + "px");
                }
                else
                {
                    CommonRemarkCombo.Width = Unit.Parse(Convert.ToString(NumberUtils.RoundX(((PageWidth - 80) * RemarkTextBox.Width.Value / 100), 0) - 7) + "px");
                }
                
            }

            // Loading only on the first request keeps the user's edits and combo selection across
            // postbacks.
            if (!IsPostBack)
            {
                InitControl();
            }
            #endregion
        }
        #endregion

        #region 设置窗口按钮状态
        /// <summary>
        /// 设置窗口按钮状态
        /// </summary>
        protected override void SetControlState()
        {
            // The base state is applied first, then overridden: only a CanEdit value of exactly
            // "Y" shows Confirm and Cancel and enables both inputs; any other value hides and
            // disables them.
            base.SetControlState();
            if (PageParam.GetRTrimString("CanEdit").Equals("Y"))
            {
                ConfirmButton.Visible = true;
                CancelButton.Visible = true;
                CommonRemarkCombo.Enabled = true;
                RemarkTextBox.Enabled = true;
            }
            else
            {
                ConfirmButton.Visible = false;
                CancelButton.Visible = false;
                CommonRemarkCombo.Enabled = false;
                RemarkTextBox.Enabled = false;
            }
        }

        #endregion

        #region 初始化页面控件值
        /// <summary>
        /// 初始化页面控件值
        /// </summary>
        private void InitControl()
        {
            string strBJDID = PageParam.GetRTrimString("BJDID").Trim();
            string strKHMC = PageParam.GetRTrimString("KHMC").Trim();

            string strSql;
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);

            sql.Clear();
            // Reads the text already stored on the XLXSBJD row for this BJDID.
            sql.Add("select XLXSBJD_BJSM from XLXSBJD where XLXSBJD_BJDID = :pBJDID");
            sql.ParamByName("pBJDID").Value = strBJDID;
            DataSet ds = database.OpenDataSet(sql);

            if (ds.Tables[0].Rows.Count > 0)
            {
                // Stored text that is empty or all spaces counts as absent and falls through to
                // the default-entry lookup.
                if (!ds.Tables[0].Rows[0]["XLXSBJD_BJSM"].ToString().Trim().Equals(""))
                {
                    RemarkTextBox.Text = ds.Tables[0].Rows[0]["XLXSBJD_BJSM"].ToString().Trim();
                }
                else
                {
                    sql.Clear();
                    // Default candidates have MRBZ 'Y' and ZDM 'BJSM', and an XLXSBJSM_KH that is
                    // null, blank or equal to KHMC. Sorting isnull(KH,' ') descending usually puts
                    // rows for this KHMC ahead of blank ones, and row 0 is the one taken.
                    sql.Add(" select XLXSBJSM_SMID,XLXSBJSM_SMZT,XLXSBJSM_SMNR from XLXSBJSM where XLXSBJSM_MRBZ = 'Y' and XLXSBJSM_ZDM = 'BJSM' ");
                    sql.Add(" and (isnull(XLXSBJSM_KH,' ')=' ' or isnull(XLXSBJSM_KH,' ')=:pKHMC) ");
                    sql.Add(" order by isnull(XLXSBJSM_KH,' ') desc ");
                    sql.ParamByName("pKHMC").Value = strKHMC.Trim();
                    ds = database.OpenDataSet(sql);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        CommonRemarkCombo.SelectedValue = ds.Tables[0].Rows[0]["XLXSBJSM_SMID"].ToString().Trim();
                        RemarkTextBox.Text = ds.Tables[0].Rows[0]["XLXSBJSM_SMNR"].ToString().Trim();
                    }
                }
            }
            else
            {
                // The same default lookup is used when no XLXSBJD row matches BJDID.
                sql.Clear();
                sql.Add("select XLXSBJSM_SMID,XLXSBJSM_SMZT,XLXSBJSM_SMNR from XLXSBJSM where XLXSBJSM_MRBZ = 'Y' and XLXSBJSM_ZDM = 'BJSM' ");
                sql.Add(" and (isnull(XLXSBJSM_KH,' ')=' ' or isnull(XLXSBJSM_KH,' ')=:pKHMC) ");
                sql.Add(" order by isnull(XLXSBJSM_KH,' ') desc ");
                sql.ParamByName("pKHMC").Value = strKHMC.Trim();
                ds = database.OpenDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    CommonRemarkCombo.SelectedValue = ds.Tables[0].Rows[0]["XLXSBJSM_SMID"].ToString().Trim();
                    RemarkTextBox.Text = ds.Tables[0].Rows[0]["XLXSBJSM_SMNR"].ToString().Trim();
                }
            }

            // Each item shows as SMID|SMZT, with a fixed placeholder after the bar when SMZT is
            // null or blank. Items are grouped with KHMC-specific ones first and the highest SMID
            // first within each group.
            strSql = " SELECT XLXSBJSM_SMID,case isnull(XLXSBJSM_SMZT,' ') when ' ' then rtrim(XLXSBJSM_SMID)||'|'||'未填写说明主题' else rtrim(XLXSBJSM_SMID)||'|'||XLXSBJSM_SMZT end as SMZT FROM XLXSBJSM ";
            strSql += "where 1=1 and XLXSBJSM_ZDM ='BJSM' ";
            // KHMC is placed as a quoted literal with each single quote doubled, rather than bound
            // as a parameter like the other queries here.
            strSql = strSql + "and (isnull(XLXSBJSM_KH,' ')=' ' or isnull(XLXSBJSM_KH,' ')='" + strKHMC.Trim().Replace("'", "''") + "') ";
            strSql += "order by isnull(XLXSBJSM_KH,' ') desc,XLXSBJSM_SMID desc ";
            TComboBox.SetComboBox("DBERP", CommonRemarkCombo, strSql, true);

        }
        /// <summary>
        /// An empty selection leaves the text box as it is; a selected id that no longer exists
        /// with ZDM 'BJSM' clears it.
        /// </summary>
        protected void cbxCYSM_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);

            if (CommonRemarkCombo.SelectedValue != "")
            {
                sql.Clear();
                sql.Add("select XLXSBJSM_SMID,XLXSBJSM_SMNR from XLXSBJSM where 1=1 AND XLXSBJSM_SMID=:pXLXSBJSM_SMID AND XLXSBJSM_ZDM = 'BJSM'");
                sql.ParamByName("pXLXSBJSM_SMID").Value = CommonRemarkCombo.SelectedValue.Trim();
                DataSet ds = database.OpenDataSet(sql);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    RemarkTextBox.Text = ds.Tables[0].Rows[0]["XLXSBJSM_SMNR"].ToString().Trim();
                }
                else
                {
                    RemarkTextBox.Text = "";
                }
            }

        }
        #endregion

        #region 查阅常用说明
        /// <summary>
        /// 查阅常用说明
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lblCYSM_Click(object sender, EventArgs e)
        {
            // With nothing selected there is no entry to open, so the click does nothing.
            if (CommonRemarkCombo.SelectedValue.Trim().Equals(""))
            {
                return;
            }
            TPageParams objPageParams;

            // 将需要传递的参数封装
            objPageParams = new TPageParams();
            objPageParams.UrlPath = "XLBJD_CYSMInfo.aspx";
            objPageParams.AddString("SMID", CommonRemarkCombo.SelectedValue.Trim());
            objPageParams.AddString("ZDM", "BJSM");
            // Opens XLBJD_CYSMInfo.aspx for the selected SMID with ZDM 'BJSM', using the TAB call
            // action.
            objPageParams.CallAction = TPageCallAction.TAB;

            // 用对话框方式打开这个单据输入界面
            OpenDialog(objPageParams);
        }
        #endregion

        #region 增加报价说明项
        /// <summary>
        /// 增加报价说明项
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        protected void btnOK_OnClick(object Sender, EventArgs e)
        {
            // Blank text is refused with a message, and nothing is inserted.
            if (RemarkTextBox.Text.Trim().Equals(""))
            {
                ShowMessage("报价说明-不允许为空！");
                return;
            }
            // getNewBH("BJSM") supplies the new entry's SMID; the same value is passed to the
            // dialog below.
            String strBH = MessageDefinition.getNewBH("BJSM").Trim();
            String strKHMC = PageParam.GetRTrimString("KHMC").Trim();
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);
            //插入XLXSBJSM
            sql.Clear();
            // SMZT is saved empty, so the combo lists the entry with the placeholder title. KH is
            // set to the current KHMC, so the entry is offered only where that KHMC matches. The
            // WH columns record the user id, user name and current time.
            sql.Add(" insert into XLXSBJSM(XLXSBJSM_ZDM,XLXSBJSM_SMID,XLXSBJSM_SMZT,XLXSBJSM_SMNR,XLXSBJSM_WHR,XLXSBJSM_WHRID,XLXSBJSM_WHSJ,XLXSBJSM_KH)");
            sql.Add(" values(:XLXSBJSM_ZDM,:XLXSBJSM_SMID,:XLXSBJSM_SMZT,:XLXSBJSM_SMNR,:XLXSBJSM_WHR,:XLXSBJSM_WHRID,:XLXSBJSM_WHSJ,:XLXSBJSM_KH)");
            sql.ParamByName("XLXSBJSM_ZDM").Value = "BJSM";
            sql.ParamByName("XLXSBJSM_SMID").Value = strBH;
            sql.ParamByName("XLXSBJSM_SMZT").Value = "";
            sql.ParamByName("XLXSBJSM_SMNR").Value = RemarkTextBox.Text.Trim();
            sql.ParamByName("XLXSBJSM_KH").Value = strKHMC;
            sql.ParamByName("XLXSBJSM_WHRID").Value = tSession.UserId;
            sql.ParamByName("XLXSBJSM_WHR").Value = tSession.UserName;
            sql.ParamByName("XLXSBJSM_WHSJ").Value = DateTime.Now;
            database.ExecSQL(sql);


            TPageParams objPageParams;

            // 将需要传递的参数封装
            objPageParams = new TPageParams();
            objPageParams.UrlPath = "XLBJD_CYSMInfo.aspx";
            objPageParams.AddString("SMID", strBH);
            objPageParams.AddString("ZDM", "BJSM");
            objPageParams.CallAction = TPageCallAction.None;
            // Opens the new entry with no call action and passes btnRefresh's client id, which
            // pairs the dialog with the refresh handler below.
            OpenDialogClickBtn(objPageParams, btnRefresh.ClientID);
        }
        #endregion

        #region 刷新
        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnRefresh_OnClick(object sender, EventArgs e)
        {
            // Set to 1 when the previously selected id is still among the reloaded rows.
            int iLXBZ = 0;
            String strSMID = CommonRemarkCombo.SelectedValue.Trim();

            String strKHMC = PageParam.GetRTrimString("KHMC").Trim();
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);
            sql.Clear();
            // Uses the same filter and order as InitControl's combo query, but binds KHMC as a
            // parameter; SMNR is selected but not read here.
            sql.Add(" SELECT XLXSBJSM_SMID as ID, ");
            sql.Add(" case isnull(XLXSBJSM_SMZT,' ') when ' ' then rtrim(XLXSBJSM_SMID)||'|'||'未填写说明主题' else rtrim(XLXSBJSM_SMID)||'|'||XLXSBJSM_SMZT end as CODE, ");
            sql.Add(" XLXSBJSM_SMNR ");
            sql.Add(" FROM XLXSBJSM ");
            sql.Add(" where 1=1 and XLXSBJSM_ZDM = 'BJSM' ");
            sql.Add(" and (isnull(XLXSBJSM_KH,' ')=' ' or isnull(XLXSBJSM_KH,' ')=:pKHMC) ");
            sql.Add(" order by isnull(XLXSBJSM_KH,' ') desc,XLXSBJSM_SMID desc ");
            sql.ParamByName("pKHMC").Value = strKHMC.Trim();
            DataSet ds = database.OpenDataSet(sql);

            CommonRemarkCombo.ClearItems();
            // The leading blank item makes "" a valid selection, which the fallback below relies
            // on.
            CommonRemarkCombo.Items.Add(new ListItem(""));
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                CommonRemarkCombo.Items.Add(new ListItem(ds.Tables[0].Rows[i]["CODE"].ToString().Trim(), ds.Tables[0].Rows[i]["ID"].ToString().Trim()));
                if (ds.Tables[0].Rows[i]["ID"].ToString().Trim().Equals(strSMID))
                {
                    iLXBZ = 1;
                }
            }

            // If the previously selected id, say one removed in the dialog, is not found, the
            // blank item is selected instead; the text box is left untouched either way.
            if (1 == iLXBZ)
            {
                CommonRemarkCombo.SelectedValue = strSMID;
            }
            else
            {
                CommonRemarkCombo.SelectedValue = "";
            }
            // Called after the list is rebuilt, so the refreshed combo and its selection reach the
            // page.
            FormAreaUpdate();
        }
        #endregion

        #region 确认 ，保存编辑后的说明内容
        /// <summary>
        /// 确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnQR_Click(object sender, EventArgs e)
        {
            String strBJDID = PageParam.GetRTrimString("BJDID");
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(database);
            try
            {
                // The update runs in a transaction. On an exception the exception text is shown,
                // the transaction is rolled back and the window stays open; on success it closes.
                database.BeginTrans();
                sql.Clear();
                sql.Add("update XLXSBJD set XLXSBJD_BJSM= :pBJSM ");
                sql.Add("  where XLXSBJD_BJDID = :pBJDID ");
                sql.ParamByName("pBJSM").Value = RemarkTextBox.Text.Trim();
                sql.ParamByName("pBJDID").Value = strBJDID;
                database.ExecSQL(sql);
                database.CommitTrans();
                CloseWindow();
            }
            catch (Exception exc)
            {
                ShowMessage("填写说明出现异常，请联系系统管理员！错误原因：" + exc);
                database.RollbackTrans();
            }
        }
        #endregion

        #region 取消
        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes without writing anything to XLXSBJD.
            CloseWindow();
        }
        #endregion
    }
}
