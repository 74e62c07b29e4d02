/*
 * A single-record card page that edits one mapping from an Excel column name to a quote field
 * code, inside a configuration group identified by PZXH. Page_Load hands the QuoteImportConfig
 * entity and master page to the base card before InitPage runs. LoadRecord keys the record by PZXH
 * plus the Excel column name the record was stored under. DataLogicValid queries XLXSBJDDR to
 * block reused or overlapping field codes in the same group, and the save hooks stamp maintainer
 * and time. The hidden txtOLD_EXCELLM carries the stored Excel column name across postbacks, so it
 * is refreshed after every load and save.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_CONTROL;
    using BraraRia.N_MODEL;
    using BraraRia.N_MODEL.Page;
    using BraraRia.N_MISPRO;
    using BraraRia.N_MISPRO.Utility;
    using System;
    using System.Web.UI.WebControls;

    public class XLBJD_PZGSMXInfo : SingleCardBase
    {
        /// <summary>
        /// Given to the base class as CurEntity; LoadRecord fills its Param with the key values
        /// before the base load runs.
        /// </summary>
        private QuoteImportConfig entity = new QuoteImportConfig();
        protected gtLabel lblEXCELLM;
        protected gtTextBox txtEXCELLM;
        protected gtLabel lblBJLM;
        protected gtComboBox cbxBJLM;
        protected gtLabel lblBZ;
        protected gtTextBox txtBZ;
        protected gtLabel lblWHR;
        protected gtTextBox txtWHR;
        protected gtLabel lblWHSJ;
        protected gtDateTime datWHSJ;
        /// <summary>
        /// Maintainer user ID; it is stamped together with the visible name.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// Configuration group number that scopes every duplicate check and the record key.
        /// </summary>
        protected HiddenField txtPZXH;
        /// <summary>
        /// Excel column name as last loaded or saved, not as currently typed; edit-mode checks use
        /// it to exclude the row being edited.
        /// </summary>
        protected HiddenField txtOLD_EXCELLM;

        /// <summary>
        /// Trims the value and doubles single quotes so it can sit inside a quoted SQL literal;
        /// null becomes empty, e.g. " a'b " becomes "a''b".
        /// </summary>
        private static string SqlText(string value)
        {
            return (value ?? string.Empty).Trim().Replace("'", "''");
        }

        /// <summary>
        /// Field codes 1 to 12 are what get stored; code 10 combines model and specification, and
        /// code 11 combines model, voltage grade and specification.
        /// </summary>
        private void InitControls()
        {
            this.cbxBJLM.ClearItems();
            this.cbxBJLM.Items.Add(new ListItem("型号", "1"));
            this.cbxBJLM.Items.Add(new ListItem("规格", "2"));
            this.cbxBJLM.Items.Add(new ListItem("电压等级", "3"));
            this.cbxBJLM.Items.Add(new ListItem("标准", "4"));
            this.cbxBJLM.Items.Add(new ListItem("颜色", "5"));
            this.cbxBJLM.Items.Add(new ListItem("计量单位", "6"));
            this.cbxBJLM.Items.Add(new ListItem("报价数量", "7"));
            this.cbxBJLM.Items.Add(new ListItem("报价", "8"));
            this.cbxBJLM.Items.Add(new ListItem("调整后报价金额", "9"));
            this.cbxBJLM.Items.Add(new ListItem("型号-规格", "10"));
            this.cbxBJLM.Items.Add(new ListItem("型号-电压等级 规格", "11"));
            this.cbxBJLM.Items.Add(new ListItem("备注", "12"));
        }

        /// <summary>
        /// Insert and copy buttons are disabled, so new rows only come through the paths the base
        /// card still allows; delete asks for confirmation that every format under the current
        /// group is removed.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860000;
            this.UMName = "线缆销售报价单";
            this.CurMaster = this.Master;
            this.CurEntity = this.entity;
            this.PageHeight = 400;
            this.PageWidth = 500;
            this.Master.EnableInsertBtn = false;
            this.Master.EnableCopyBtn = false;
            if (!base.IsPostBack)
            {
                // Built only on the first request, so a postback does not clear the list and lose
                // the user's selection.
                this.InitControls();
            }
            base.ConfirmDelete("将删除当前配置序号下的所有配置格式！");
            base.InitPage();
        }

        /// <summary>
        /// Three rules per group: a field code maps to at most one Excel column; code 10 excludes
        /// codes 1, 2 and 11; code 11 excludes codes 1, 2, 3 and 10. The check runs in both
        /// directions, so a newer combined or single code is rejected whichever was saved first.
        /// </summary>
        protected override bool DataLogicValid()
        {
            if (!base.DataLogicValid())
            {
                return false;
            }
            // New and copied rows are checked against all rows of the group.
            if ((base.ControlState == TControlState.Add) || (base.ControlState == TControlState.Copy))
            {
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDDR where XLXSBJDDR_BJLM='{0}' and XLXSBJDDR_PZXH='{1}'", SqlText(this.cbxBJLM.SelectedValue), SqlText(this.txtPZXH.Value))))
                {
                    base.ShowMessage("当前报价栏目已指定EXCEL栏目，不允许重复指定！");
                    return false;
                }
                // Example: the group already holds code 10 and the user picks 2, so the second
                // query finds the code 10 row and the save is rejected.
                if ((this.cbxBJLM.SelectedValue.Trim().Equals("10") && CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDDR where XLXSBJDDR_BJLM in (1,2,11) and XLXSBJDDR_PZXH='{0}'", SqlText(this.txtPZXH.Value)))) || (((this.cbxBJLM.SelectedValue.Trim().Equals("1") || this.cbxBJLM.SelectedValue.Trim().Equals("2")) || this.cbxBJLM.SelectedValue.Trim().Equals("11")) && CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDDR where XLXSBJDDR_BJLM={1} and XLXSBJDDR_PZXH='{0}'", SqlText(this.txtPZXH.Value), "10"))))
                {
                    base.ShowMessage("型号或规格已指定EXCEL栏目，不允许多次指定！");
                    return false;
                }
                if ((this.cbxBJLM.SelectedValue.Trim().Equals("11") && CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDDR where XLXSBJDDR_BJLM in (1,2,3,10) and XLXSBJDDR_PZXH='{0}'", SqlText(this.txtPZXH.Value)))) || ((((this.cbxBJLM.SelectedValue.Trim().Equals("1") || this.cbxBJLM.SelectedValue.Trim().Equals("2")) || this.cbxBJLM.SelectedValue.Trim().Equals("3")) || this.cbxBJLM.SelectedValue.Trim().Equals("10")) && CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDDR where XLXSBJDDR_BJLM={1} and XLXSBJDDR_PZXH='{0}'", SqlText(this.txtPZXH.Value), "11"))))
                {
                    base.ShowMessage("型号、规格或电压等级已指定EXCEL栏目，不允许多次指定！");
                    return false;
                }
            }
            else
            {
                // Edit mode adds EXCELLM<>old name, so re-saving an unchanged row does not collide
                // with itself.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDDR where XLXSBJDDR_BJLM='{0}' and XLXSBJDDR_PZXH='{1}' and XLXSBJDDR_EXCELLM<>'{2}'", SqlText(this.cbxBJLM.SelectedValue), SqlText(this.txtPZXH.Value), SqlText(this.txtOLD_EXCELLM.Value))))
                {
                    base.ShowMessage("当前报价栏目已指定EXCEL栏目，不允许重复指定！");
                    return false;
                }
                if ((this.cbxBJLM.SelectedValue.Trim().Equals("10") && CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDDR where XLXSBJDDR_BJLM in (1,2,11) and XLXSBJDDR_PZXH='{0}' and XLXSBJDDR_EXCELLM<>'{1}'", SqlText(this.txtPZXH.Value), SqlText(this.txtOLD_EXCELLM.Value)))) || (((this.cbxBJLM.SelectedValue.Trim().Equals("1") || this.cbxBJLM.SelectedValue.Trim().Equals("2")) || this.cbxBJLM.SelectedValue.Trim().Equals("11")) && CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDDR where XLXSBJDDR_BJLM={2} and XLXSBJDDR_PZXH='{0}' and XLXSBJDDR_EXCELLM<>'{1}'", SqlText(this.txtPZXH.Value), SqlText(this.txtOLD_EXCELLM.Value), "10"))))
                {
                    base.ShowMessage("型号或规格已指定EXCEL栏目，不允许多次指定！");
                    return false;
                }
                if ((this.cbxBJLM.SelectedValue.Trim().Equals("11") && CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDDR where XLXSBJDDR_BJLM in (1,2,3,10) and XLXSBJDDR_PZXH='{0}' and XLXSBJDDR_EXCELLM<>'{1}'", SqlText(this.txtPZXH.Value), SqlText(this.txtOLD_EXCELLM.Value)))) || ((((this.cbxBJLM.SelectedValue.Trim().Equals("1") || this.cbxBJLM.SelectedValue.Trim().Equals("2")) || this.cbxBJLM.SelectedValue.Trim().Equals("3")) || this.cbxBJLM.SelectedValue.Trim().Equals("10")) && CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDDR where XLXSBJDDR_BJLM={2} and XLXSBJDDR_PZXH='{0}' and XLXSBJDDR_EXCELLM<>'{1}'", SqlText(this.txtPZXH.Value), SqlText(this.txtOLD_EXCELLM.Value), "11"))))
                {
                    base.ShowMessage("型号、规格或电压等级已指定EXCEL栏目，不允许多次指定！");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The name just saved becomes the key for later edits and reloads; without this, the next
        /// postback would look up the record under the previous name.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            this.txtOLD_EXCELLM.Value = this.txtEXCELLM.Text.Trim();
            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// Stamps maintainer name, ID and time only after the base checks pass, so a rejected save
        /// leaves the stamps as they were.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            if (!base.Master_BeforeSaveAction(sender, e))
            {
                return false;
            }
            this.txtWHR.Text = base.tSession.UserName;
            this.txtWHRID.Value = base.tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
            return true;
        }

        /// <summary>
        /// The first request takes the key from page parameters, and postbacks take it from the
        /// hidden fields, because the user may have changed the visible Excel column name.
        /// </summary>
        protected override void LoadRecord()
        {
            if (!base.IsPostBack)
            {
                this.entity.Param.Add("XLXSBJDDR_PZXH", base.PageParam.GetRTrimString("XLXSBJDDR_PZXH"));
                this.entity.Param.Add("OLD_XLXSBJDDR_EXCELLM", base.PageParam.GetRTrimString("XLXSBJDDR_EXCELLM"));
            }
            else
            {
                this.entity.Param.Add("XLXSBJDDR_PZXH", this.txtPZXH.Value);
                this.entity.Param.Add("OLD_XLXSBJDDR_EXCELLM", this.txtOLD_EXCELLM.Value.Trim());
            }
            base.LoadRecord();
            // Records the loaded name as the key for the next postback.
            this.txtOLD_EXCELLM.Value = this.txtEXCELLM.Text.Trim();
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // A new record gets its group from the parameter PZXH, whereas editing reads
            // XLXSBJDDR_PZXH.
            this.txtPZXH.Value = base.PageParam.GetRTrimString("PZXH");
            this.txtWHR.Text = base.tSession.UserName;
            this.txtWHRID.Value = base.tSession.UserId;
            this.datWHSJ.Text = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// Maintainer and time are filled by code, so the user cannot edit them.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            this.txtWHR.Enabled = false;
            this.datWHSJ.Enabled = false;
        }

        /// <summary>
        /// Typed access to the master page so its button flags can be set.
        /// </summary>
        public BraraRia.N_MODEL.Page.MasterSingleCard Master
        {
            get
            {
                return (BraraRia.N_MODEL.Page.MasterSingleCard) base.Master;
            }
        }
    }
}
