/*
 * Runs a small dialog that assigns a maker, identified by staff number, to detail rows of a
 * material usage request. The page parameter XHList controls the scope choices. When it is
 * present, both "checked records" (N) and "whole request" (Y) are offered and N is preselected.
 * When it is absent, only Y is offered and the scope box is disabled. SetComboxItems fills the
 * maker list from staff records, filtered by the quotation config. btnOK_Click updates
 * XLXSBJYLZDMX for request SQDH, then clicks the owner page's refresh button and closes the
 * dialog.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Common;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Dialog;
using BraraRia.N_PUBLIC;
using System.Data;


namespace BraraRia.CableSalesQuote
{
    public class CLYLZDSQ_MX_ZDRInfo : SingleCardBase
    {
        protected Table ResultTable;
        protected gtToolButton OkButton;
        protected gtToolButton CancelButton;
        protected gtLabel ScopeLabel;
        protected gtComboBox ScopeComboBox;
        protected gtLabel MakerLabel;
        protected gtComboBox MakerComboBox;

        /// <summary>
        /// Entity handed to the base class as CurEntity in Page_Load.
        /// </summary>
        MaterialRequestDetailManager entity = new MaterialRequestDetailManager();

        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860064;
            UMName = "材料用量制定申请";

            CurMaster = Master;
            CurEntity = entity;

            // Sizes the dialog to 420×180 and switches off every master toolbar button, so
            // OkButton and CancelButton are the only actions.
            this.PageHeight = 180;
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

            InitPage();

            if (!IsPostBack)
            {
                InitControl();
            }
        }

        /// <summary>
        /// With no XHList, the only scope item is Y, so the box is disabled rather than left open
        /// for choice.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();

            string tmpXHList = PageParam.GetRTrimString("XHList");
            if (tmpXHList.Trim().Equals(""))
                ScopeComboBox.Enabled = false;
        }

        /// <summary>
        /// 设置combox的列表项
        /// </summary>
        protected override void SetComboxItems()
        {
            // The N item is added before Y, and only when XHList is non-blank.
            string tmpXHList = PageParam.GetRTrimString("XHList");
            ScopeComboBox.ClearItems();
            if (!tmpXHList.Trim().Equals(""))
                ScopeComboBox.Items.Add(new ListItem("勾选记录","N"));
            ScopeComboBox.Items.Add(new ListItem("整单记录", "Y"));

            var tmpDB = TContextDatabases.GetDatabase("DBERP");
            var tmpSQL = new SqlBuilder(tmpDB);

            //*************制定部门人员设定
            string tmpZDBM = "";   //制定部门
            string tmpZDRZGH = "";  //制定人工号
            // The config is read for module 100860064, the same id as UMID. A blank field leaves
            // its filter below switched off.
            BidFormConfig tmpXLXSBJPZ = XLBJDUtils.GetQuotationConfig(100860064);
            if (!string.IsNullOrEmpty(tmpXLXSBJPZ.FieldDeptIds))
                tmpZDBM = tmpXLXSBJPZ.FieldDeptIds;
            if (!string.IsNullOrEmpty(tmpXLXSBJPZ.AutoAcceptRate))
                tmpZDRZGH = tmpXLXSBJPZ.AutoAcceptRate;

            tmpSQL.Clear();
            // ID is the staff number. CODE joins pinyin code, name and staff number with '|',
            // blanking null parts.
            tmpSQL.Add("select RSRYJBXX_GH as ID, rtrim(isnull(RSRYJBXX_PYBM,' '))||'|'||rtrim(ltrim(isnull(RSRYJBXX_RYMC,' ')))||'|'||rtrim(RSRYJBXX_GH) as CODE ");
            tmpSQL.Add("  from RSRYJBXX ");
            tmpSQL.Add("  where 1=1  ");
            // Keeps staff who are not flagged as disabled and whose user flag is 'Y'.
            tmpSQL.Add(" and isnull(RSRYJBXX_TYBZ, 'N') <> 'Y'");
            tmpSQL.Add(" and isnull(RSRYJBXX_USER, 'N') = 'Y'");

            if (!tmpZDBM.Equals(""))
            {
                // The department filter also admits staff whose department is blank.
                tmpSQL.Add(" and (" + CMISproDataBase.GetWhereEqual("RSRYJBXX_RZBM", tmpZDBM));
                tmpSQL.Add(" or isnull(RSRYJBXX_RZBM, ' ')=' '    )");
            }

            if (!tmpZDRZGH.Equals(""))
            {
                tmpSQL.Add(" and " + CMISproDataBase.GetWhereEqual("RSRYJBXX_GH", tmpZDRZGH));
            }

            tmpSQL.Add(" order by isnull(RSRYJBXX_PYBM,' '),RSRYJBXX_GH");
            DataSet tmpDataSet = tmpDB.OpenDataSet(tmpSQL);

            MakerComboBox.ClearItems();
            // If no staff match, the maker list stays empty and btnOK_Click rejects the blank
            // selection.
            if (tmpDataSet.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < tmpDataSet.Tables[0].Rows.Count; i++)
                {
                    MakerComboBox.Items.Add(new ListItem(tmpDataSet.Tables[0].Rows[i]["CODE"].ToString().Trim(),
                        tmpDataSet.Tables[0].Rows[i]["ID"].ToString().Trim()));
                }
            }
            
            base.SetComboxItems();
        }

        /// <summary>
        /// The default scope matches the items SetComboxItems offers: N when XHList exists, Y
        /// otherwise.
        /// </summary>
        private void InitControl()
        {
            string tmpXHList = PageParam.GetRTrimString("XHList");
            if (tmpXHList.Trim().Equals(""))
                ScopeComboBox.SelectedValue = "Y";
            else
                ScopeComboBox.SelectedValue = "N";
        }

        protected void btnOK_Click(object sender, EventArgs e)
        {
            // Both selections are checked before any database work. Each failure shows its message
            // and leaves the dialog open.
            if (ScopeComboBox.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("调价范围--不允许为空！");
                return;
            }

            if (MakerComboBox.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("制定人--不允许为空！");
                return;
            }

            var tmpDB = TContextDatabases.GetDatabase("DBERP");
            var tmpSQL = new SqlBuilder(tmpDB);
            string tmpXHList = "";
            try
            {
                // The parameters are bound before the optional XH clause is appended; the clause
                // only adds a condition and no parameter.
                tmpSQL.Add("update XLXSBJYLZDMX set XLXSBJYLZDMX_ZDRGH = :pZDRGH where XLXSBJYLZDMX_SQDH = :pSQDH ");
                tmpSQL.ParamByName("pZDRGH").Value = MakerComboBox.SelectedValue.Trim();
                tmpSQL.ParamByName("pSQDH").Value = PageParam.GetRTrimString("SQDH").Trim();
                // Scope N narrows the update to the XH values in XHList. If XHList is blank, every
                // detail row of the request is updated.
                if (ScopeComboBox.SelectedValue.Trim().Equals("N"))
                {
                    tmpXHList = PageParam.GetRTrimString("XHList");
                    if (!tmpXHList.Trim().Equals(""))
                        tmpSQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJYLZDMX_XH", tmpXHList));
                }
                tmpDB.ExecSQL(tmpSQL);
            }
            catch (Exception E)
            {
                // On failure the message is shown and the method returns, so the owner page is not
                // refreshed and the dialog stays open.
                ShowMessage(E.Message);
                return;
            }

            // The owner's refresh button id comes from a page parameter. The script clicks it and
            // then closes this dialog; Execute sends both steps.
            DialogOperationScript dialogOperationScript = new DialogOperationScript(this);
            dialogOperationScript.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshClientID"));
            dialogOperationScript.CloseSelf();
            dialogOperationScript.Execute();
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Cancel closes the dialog without changing any row.
            CloseWindow();
        }
        /// <summary>
        /// Typed view of the master page; the cast throws InvalidCastException if the master is not
        /// a MasterSingleCard.
        /// </summary>
        public new MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

    }
}
