/*
 * Dialog that assigns a maker (ZDRGH) to the material usage detail rows of one quote, given by the
 * BJDID page parameter. The rows are either the whole quote or only the serial numbers passed in
 * XHList. SetComboxItems builds the scope options and fills the maker list from the personnel
 * table, filtered by the quotation config. InitControl fixes the scope from FlagDRMXAll.
 * btnOK_Click validates both choices and runs a parameterised update. On success it clicks the
 * owner page's refresh button and closes itself.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_CONTROL;
    using BraraRia.N_MISPRO;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MISPRO.Utility;
    using BraraRia.N_MODEL.BLL;
    using BraraRia.N_MODEL.Page;
    using System;
    using System.Data;
    using System.Web.UI.WebControls;

    public class CLYLZDSQOper_ZDRInfo : SingleCardBase
    {
        protected BraraRia.N_CONTROL.gtToolButton OkButton;
        protected BraraRia.N_CONTROL.gtToolButton CancelButton;
        /// <summary>
        /// Given to the base as CurEntity; the update in btnOK_Click goes straight to the database
        /// through SQL instead.
        /// </summary>
        private MaterialRequestDetailManager entity = new MaterialRequestDetailManager();
        protected BraraRia.N_CONTROL.gtComboBox ScopeComboBox;
        protected BraraRia.N_CONTROL.gtComboBox MakerComboBox;
        protected BraraRia.N_CONTROL.gtLabel ScopeLabel;
        protected BraraRia.N_CONTROL.gtLabel MakerLabel;
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard) base.Master;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            base.UMID = 0x60300a0;
            base.UMName = "材料用量制定申请";
            base.CurMaster = this.Master;
            base.CurEntity = this.entity;
            base.PageHeight = 180;
            base.PageWidth = 420;
            // The standard card toolbar is switched off entirely, so only the dialog's own OK and
            // Cancel buttons act.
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
            if (!base.IsPostBack)
            {
                // Runs after InitPage, and only on the first load.
                this.InitControl();
            }
        }

        private void InitControl()
        {
            // The scope cannot be changed here; FlagDRMXAll decides it.
            this.ScopeComboBox.Enabled = false;
            // Matches only the exact, case-sensitive text "True"; any other value, including
            // empty, selects "N" (checked records).
            if (base.PageParam.GetRTrimString("FlagDRMXAll").Equals("True"))
            {
                this.ScopeComboBox.SelectedValue = "Y";
            }
            else
            {
                this.ScopeComboBox.SelectedValue = "N";
            }
        }

        protected void btnOK_Click(object sender, EventArgs e)
        {
            DialogOperationScript script;
            if (this.ScopeComboBox.SelectedValue.Trim().Equals(""))
            {
                base.ShowMessage("调价范围--不允许为空！");
            }
            else if (this.MakerComboBox.SelectedValue.Trim().Equals(""))
            {
                base.ShowMessage("制定人--不允许为空！");
            }
            else
            {
                // Sets ZDRGH for every detail row of the quote; the clause added below narrows it
                // when the scope is "N".
                TDatabase database = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tsql = new SqlBuilder(database);
                try
                {
                    tsql.Add("update V_XLXSBJYLZDMX set V_XLXSBJYLZDMX_ZDRGH = :pZDRGH where V_XLXSBJYLZDMX_BJDID = :pBJDID ");
                    tsql.ParamByName("pZDRGH").Value = this.MakerComboBox.SelectedValue.Trim();
                    tsql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID").Trim();
                    if (this.ScopeComboBox.SelectedValue.Trim().Equals("N"))
                    {
                        // XHList is comma separated. A trailing comma is trimmed, e.g. "3,5,8,"
                        // becomes "3,5,8" and then the placeholders :pXH0,:pXH1,:pXH2. A blank
                        // list adds no clause, so the update covers the whole quote.
                        string xHList = base.PageParam.GetRTrimString("XHList");
                        char[] trimChars = new char[] { ',' };
                        string str2 = xHList.TrimEnd(trimChars);
                        if (!str2.Trim().Equals(""))
                        {
                            string[] xhValues = str2.Split(trimChars);
                            string[] xhParams = new string[xhValues.Length];
                            for (int i = 0; i < xhValues.Length; i++)
                            {
                                xhParams[i] = ":pXH" + i;
                            }
                            // Placeholders are added to the SQL before their values are bound by
                            // the same names; each value is trimmed.
                            tsql.Add(" and V_XLXSBJYLZDMX_BJDXH in (" + string.Join(",", xhParams) + ")");
                            for (int i = 0; i < xhValues.Length; i++)
                            {
                                tsql.ParamByName("pXH" + i).Value = xhValues[i].Trim();
                            }
                        }
                    }
                    database.ExecSQL(tsql);
                }
                catch (Exception exception)
                {
                    base.ShowMessage(exception.Message);
                    return;
                }
                // The owner page's refresh button is found by the client id passed in
                // btnRefreshClientID, then the dialog closes; Execute sends both actions.
                script = new DialogOperationScript(this);
                script.ClickOwnerButton(base.PageParam.GetRTrimString("btnRefreshClientID"));
                script.CloseSelf();
                script.Execute();
            }
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes without touching the data.
            base.CloseWindow();
        }

        /// <summary>
        /// The checked-records option ("N") is offered only when XHList is non-blank; the
        /// whole-document option ("Y") is always added after it.
        /// </summary>
        protected override void SetComboxItems()
        {
            string rTrimString = base.PageParam.GetRTrimString("XHList");
            this.ScopeComboBox.ClearItems();
            if (!rTrimString.Trim().Equals(""))
            {
                this.ScopeComboBox.Items.Add(new ListItem("勾选记录", "N"));
            }
            this.ScopeComboBox.Items.Add(new ListItem("整单记录", "Y"));
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tsql = new SqlBuilder(database);
            string str2 = "";
            string str3 = "";
            // Uses the same module id as UMID. FieldDeptIds and AutoAcceptRate each add a filter
            // only when non-empty.
            BidFormConfig config = XLBJDUtils.GetQuotationConfig(0x60300a0);
            if (!string.IsNullOrEmpty(config.FieldDeptIds))
            {
                str2 = config.FieldDeptIds;
            }
            if (!string.IsNullOrEmpty(config.AutoAcceptRate))
            {
                str3 = config.AutoAcceptRate;
            }
            tsql.Clear();
            // ID is the staff number GH. The display text joins PYBM, RYMC and GH with '|', using
            // a space for nulls.
            tsql.Add("select RSRYJBXX_GH as ID, rtrim(isnull(RSRYJBXX_PYBM,' '))||'|'||rtrim(ltrim(isnull(RSRYJBXX_RYMC,' ')))||'|'||rtrim(RSRYJBXX_GH) as CODE ");
            tsql.Add("  from RSRYJBXX ");
            tsql.Add("  where 1=1  ");
            tsql.Add(" and isnull(RSRYJBXX_TYBZ, 'N') <> 'Y'");
            tsql.Add(" and isnull(RSRYJBXX_USER, 'N') = 'Y'");
            // Keeps people whose RZBM matches the configured list or is blank; the parenthesis
            // opened here closes on the next line.
            if (!str2.Equals(""))
            {
                tsql.Add(" and (" + CMISproDataBase.GetWhereEqual("RSRYJBXX_RZBM", str2));
                tsql.Add(" or isnull(RSRYJBXX_RZBM, ' ')=' '    )");
            }
            if (!str3.Equals(""))
            {
                // The AutoAcceptRate value is passed to GetWhereEqual as the set of allowed GH
                // values.
                tsql.Add(" and " + CMISproDataBase.GetWhereEqual("RSRYJBXX_GH", str3));
            }
            tsql.Add(" order by isnull(RSRYJBXX_PYBM,' '),RSRYJBXX_GH");
            DataSet set = database.OpenDataSet(tsql);
            this.MakerComboBox.ClearItems();
            // Each row becomes one item, with the trimmed CODE as text and the trimmed ID as
            // value.
            if (set.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < set.Tables[0].Rows.Count; i++)
                {
                    this.MakerComboBox.Items.Add(new ListItem(set.Tables[0].Rows[i]["CODE"].ToString().Trim(), set.Tables[0].Rows[i]["ID"].ToString().Trim()));
                }
            }
            base.SetComboxItems();
        }

        protected override void SetControlState()
        {
            // Runs after the base sets its state, so a blank XHList always leaves the scope
            // disabled.
            base.SetControlState();
            if (base.PageParam.GetRTrimString("XHList").Trim().Equals(""))
            {
                this.ScopeComboBox.Enabled = false;
            }
        }

        protected System.Web.UI.WebControls.Table LayoutTable;
    }
}
