/*
 * Edits one cable sales quotation category record (table XLXSBJFL) on a single-record card page
 * built on SingleCardBase, by overriding its load, new, copy, validate, save, delete and
 * control-state hooks. Page_Load fills the fixed option lists on the first request. LoadRecord
 * keys the entity by ID, and SetComboxItems loads lookup lists: only the selected rows while
 * browsing, full active lists while editing. Change handlers and SetControlState enable or reset
 * dependent controls, mostly according to whether cbxMXBH is "JGB" or "JGE". The hidden fields
 * txtOLDBJFLID, txtOLD_TBJCLID and txtOLD_LBJCLID carry the stored key and the loaded material IDs
 * across postbacks, so AfterSave can copy child rows and recompute quotation prices when they
 * change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Dialog;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.Caching;
using BraraRia.N_MISPRO.Utility;
namespace BraraRia.CableSalesQuote
{
    public partial class BJFLInfo : SingleCardBase
    {
        /// <summary>
        /// Record entity for this page; Page_Load hands it to the base as CurEntity, and LoadRecord
        /// adds the key parameter to it.
        /// </summary>
        QuotationCategoryEntity entity = new QuotationCategoryEntity();
        /// <summary>
        /// Casts Page.Master to MasterSingleCard; the cast throws InvalidCastException if the page
        /// runs under any other master type.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)this.Page.Master; }

        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // UMID is set on every request. btnAJSYCLM_Click also passes it to
            // OpenFuncModuleDialog.
            this.UMID = 100860023;//线缆销售报价分类
            UMName = "线缆销售报价分类";
            // CurMaster and CurEntity are assigned before base.InitPage further down, so they are
            // already in place when the base initialises the page.
            this.CurMaster = this.Master;
            this.CurEntity = this.entity;
            this.PageHeight = 650;
            this.PageWidth = 750;

            // The fixed option lists are built only on the first request. Postbacks keep whatever
            // items and selections the controls already hold, so a rebuild here would wipe user
            // choices.
            if (!this.IsPostBack)
            {
                //报价明细类型
                cbxMXBH.ClearItems();
                // The two values "JGB" and "JGE" steer most of the page: validation,
                // SetControlState, SetComboxItems, InitcbxJGBIDS, InitcbxCPMLID and
                // cbxMXBH_SelectedIndexChanged all branch on them.
                cbxMXBH.Items.Add(new ListItem("报价价格表", "JGB"));
                cbxMXBH.Items.Add(new ListItem("表价实时计算价格表", "JGE"));

                cbxKJJGLM.ClearItems();
                // chkJLRBJCP_OnCheckedChanged selects "CPBJ,BJJE" here, which names the second and
                // third of these three items.
                cbxKJJGLM.Items.Add(new ListItem("表价", "JGBBJ"));
                cbxKJJGLM.Items.Add(new ListItem("报价", "CPBJ"));
                cbxKJJGLM.Items.Add(new ListItem("报价金额", "BJJE"));
                cbxKJJGLM.ShowValue = false;

                //报价金额价差计算公式
                cbxBJJCLLX.ClearItems();
                // The leading blank item lets a formula be left unset. DataLogicValid tests the
                // related formula combos for an empty value.
                cbxBJJCLLX.Items.Add(new ListItem("", ""));
                cbxBJJCLLX.Items.Add(new ListItem("(调整后报价金额-表价金额)/调整后报价金额*100", "1"));
                cbxBJJCLLX.Items.Add(new ListItem("(表价金额-调整后报价金额)/表价金额*100", "2"));
                cbxBJJCLLX.Items.Add(new ListItem("表价金额/调整后报价金额*100", "3"));
                cbxBJJCLLX.Items.Add(new ListItem("(调整后报价金额-表价金额)/表价金额*100", "4"));

                //送审价/理论价价差计算公式
                cbxLJJCLLX.ClearItems();
                cbxLJJCLLX.Items.Add(new ListItem("", ""));
                cbxLJJCLLX.Items.Add(new ListItem("(调整后报价金额-价格表行情料价金额)/调整后报价金额*100", "1"));
                cbxLJJCLLX.Items.Add(new ListItem("(调整后报价金额-报价单行情料价金额)/调整后报价金额*100", "2"));
                cbxLJJCLLX.Items.Add(new ListItem("(调整后报价金额-报价单行情料价金额)/报价单行情料价金额*100", "3"));

                //自定义项价差公式
                cbxBJLJJCL.ClearItems();
                cbxBJLJJCL.Items.Add(new ListItem("", ""));
                cbxBJLJJCL.Items.Add(new ListItem("(表价金额-报价单行情料价金额)/表价金额*100", "1"));

                cbxZDXJJCLLX.ClearItems();
                cbxZDXJJCLLX.Items.Add(new ListItem("", ""));
                // DataLogicValid ties this combo to chkXSDZXJ: the checkbox and a non-empty
                // formula must be either both present or both absent.
                cbxZDXJJCLLX.Items.Add(new ListItem("(调整后报价金额-最低限价金额)/调整后报价金额*100", "1"));

                cbxYXJJCLLX.ClearItems();
                cbxYXJJCLLX.Items.Add(new ListItem("", ""));
                // Selecting "1" here also requires chkXSDZXJ to be checked before a save passes
                // DataLogicValid.
                cbxYXJJCLLX.Items.Add(new ListItem("(1-最低限价/意向价)*100", "1"));

                cbxTZJGBBJ.ClearItems();
                // Value "1" disables and clears chkTZBJBJBB, both in SetControlState and in
                // OncbxTZJGBBJSelected.
                cbxTZJGBBJ.Items.Add(new ListItem("不允许调整表价", "1"));
                cbxTZJGBBJ.Items.Add(new ListItem("允许调整表价", "2"));
                cbxTZJGBBJ.Items.Add(new ListItem("仅允许调整无清单产品的表价", "3"));
                cbxTZJGBBJ.Items.Add(new ListItem("仅允许调整表价为0的产品的表价", "4"));

                cbxTZBJDHQLJ.ClearItems();
                cbxTZBJDHQLJ.Items.Add(new ListItem("不允许调整报价单行情料价", "1"));
                cbxTZBJDHQLJ.Items.Add(new ListItem("仅允许调整无清单产品的报价单行情料价", "2"));
                cbxTZBJDHQLJ.Items.Add(new ListItem("允许调整报价单材料行情料价", "3"));

                cbxTZBJ.ClearItems();
                cbxTZBJ.Items.Add(new ListItem("不允许调整报价", "1"));
                cbxTZBJ.Items.Add(new ListItem("允许调整报价", "2"));

                // All three colour combos get the same palette from SetColorComboBox. Their values
                // are hex colour strings that Master_BeforeSaveAction copies into hidden fields
                // and LoadRecord reads back.
                SetColorComboBox(cbxBJDYBJTXS);
                SetColorComboBox(cbxBJQSTXS);
                SetColorComboBox(cbxZDXJJCLTXS);

                // cbxKJJGHJ is filled by the workflow helper for process key "XLXSBJ_BJD". It is
                // only editable while chkJLRBJCP is checked.
                WorkFlowUtils.SetCheckedDropDownList_WFPROC("XLXSBJ_BJD", cbxKJJGHJ); //看价节点
                cbxLJJCLPLTJFW.ClearItems();
                cbxLJJCLPLTJFW.Items.Add(new ListItem("无表价", "1"));
            }

            // Runs on every request, after the first-request lists exist, so base initialisation
            // sees populated combos.
            base.InitPage();

            this.Master.EnableAttachBtn = false;
            // The master page's txtDOCGRPID value, when the master has that control, is copied
            // into this page's hidden field before the attachment list is configured from it.
            HiddenField txtDGINGRPID = (HiddenField)((MasterSingleCard)this.CurMaster).FindControl("txtDOCGRPID");
            if (txtDGINGRPID != null)
                this.txtDOCGRPID.Value = txtDGINGRPID.Value;
            // Called on every load, not only the first, so the attachment list carries its doc
            // group, table and key condition on postbacks as well.
            SyncAttachControl();
        }

        protected override void LoadRecord()
        {
            // On the first request the key comes from the page parameter XLXSBJFL_BJFLID. On
            // postbacks it comes from txtOLDBJFLID, which AfterSave sets to the saved ID, so after
            // an ID change a refresh loads the new key.
            if (!this.IsPostBack)
            {
                CurEntity.Param.Add("XLXSBJFL_BJFLID", PageParam.GetRTrimString("XLXSBJFL_BJFLID").Trim());
            }
            else
            {
                CurEntity.Param.Add("XLXSBJFL_BJFLID", this.txtOLDBJFLID.Value);
            }

            // After the base fills the controls, each colour combo is re-selected from its hidden
            // field, and its text is resolved to the colour name through GetColourMCByID.
            base.LoadRecord();

            this.cbxBJDYBJTXS.SelectedValue = txtBJDYBJTXS.Value;
            this.cbxBJDYBJTXS.SelectedText = QuotationCategoryEntity.GetColourMCByID(cbxBJDYBJTXS.SelectedValue);

            this.cbxBJQSTXS.SelectedValue = txtBJQSTXS.Value;
            this.cbxBJQSTXS.SelectedText = QuotationCategoryEntity.GetColourMCByID(cbxBJQSTXS.SelectedValue);

            this.cbxZDXJJCLTXS.SelectedValue = txtZDXJJCLTXS.Value;
            this.cbxZDXJJCLTXS.SelectedText = QuotationCategoryEntity.GetColourMCByID(cbxZDXJJCLTXS.SelectedValue);

            // The hidden fields hold stored formula values; the visible text boxes show the names
            // that GetZDXJGSMC returns for them.
            this.txtZDXJGS.Text = QuotationCategoryEntity.GetZDXJGSMC(this.txtValue.Value.Trim());
            this.txtJSJGS.Text = QuotationCategoryEntity.GetZDXJGSMC(this.txtJSJGSValue.Value.Trim());
            // Snapshot of the loaded material IDs. AfterSave compares the current selections
            // against these to decide whether quotations of this category need their XLXSBJD_TJ or
            // XLXSBJD_LJ recomputed.
            txtOLD_TBJCLID.Value = cbxTBJCLID.SelectedValue.Trim();
            txtOLD_LBJCLID.Value = cbxLBJCLID.SelectedValue.Trim();
        }

        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            // An empty stored key marks the record as unsaved. The attachment condition and the
            // later ID comparisons all read txtOLDBJFLID.
            this.txtOLDBJFLID.Value = "";
            // Doc group "0" becomes DocGroupId 0 in SyncAttachControl, so a new record starts with
            // no attachment group.
            this.txtDOCGRPID.Value = "0";
            SyncAttachControl();
            // Start date and maintainer default to today and the signed-in user;
            // Master_BeforeSaveAction stamps the maintainer fields again on save.
            datQYSJ.Text = CMISproConvert.ConvertDate(DateTime.Now.ToString());
            chkTYBZ.Checked = false;
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            txtZDXJGS.Text = "";
            txtJSJGS.Text = "";
            txtValue.Value = "";
            txtJSJGSValue.Value = "";
            chkMRCKC.Checked = false;
            chkXSJGBJJ.Checked = false;
            chkXSJGBBJJCE.Checked = false;
            chkTZCLHQ.Checked = false;
            chkTZWLHQ.Checked = false;

            // Defaults: table price not adjustable ("1"), market material price not adjustable
            // ("1"), quote adjustable ("2"), and the first formula or source option in each combo.
            cbxTZJGBBJ.SelectedValue = "1";
            cbxTZBJDHQLJ.SelectedValue = "1";
            cbxTZBJ.SelectedValue = "2";
            cbxBJJCLLX.SelectedValue = "1";
            cbxLJJCLLX.SelectedValue = "1";
            cbxBJDHQLY.SelectedValue = "1";
            cbxBJCPFZJS.SelectedValue = "1";
            chkXHABJCSDP.Checked = false;
            chkBABZFGDY.Checked = false;
            chkXSTZCPBJ.Checked = false;
            chkXSTZBJJE.Checked = false;

            chkXSYZ.Checked = false;
            chkXSBH.Checked = false;
            chkXSYSCP.Checked = false;
            chkTLJTZGXQTCL.Checked = false;

            chkJYF.Checked = false;
            chkBJHYF.Checked = false;
            cbxYFWLID.SelectedValue = "";
            chkJJZJGBXH.Checked = false;
            // chkJJZJGBXH starts unchecked and disabled; SetControlState enables it again in
            // editable states whenever the detail type is not "JGE".
            chkJJZJGBXH.Enabled = false;

            // A new record defaults to the "JGB" detail type, so the JGB validation rules apply
            // unless the user switches.
            cbxMXBH.SelectedValue = "JGB";
            // "#FF0000" is the red entry of the SetColorComboBox palette.
            this.cbxBJDYBJTXS.SelectedValue = "#FF0000";
            this.cbxBJQSTXS.SelectedValue = "#FF0000";
            this.cbxZDXJJCLTXS.SelectedValue = "#FF0000";

            this.txtZDXJJCLXX.Text = "0";


            cbxLJJCLPLTJFW.SelectedValue = "1";

            cbxBJYZJY.SelectedValue = "N";

            // The default decimal-places value is read through GetOption with module 100860000 and
            // key "BJU002", then converted with StrToFloat.
            this.txtCPBJMRXSWS.Value = CMISproConvert.StrToFloat(GetOption(100860000, "BJU002"));
            this.FormAreaUpdate();


        }

        protected override void OnCopyRecorder()
        {
            // A copy keeps the copied settings but clears the stored key and attachment group,
            // resets the dates and maintainer, and empties both formulas and the freight settings.
            // Unlike a new record, it also clears the stop date and leaves the other flags as
            // copied.
            base.OnCopyRecorder();
            this.txtOLDBJFLID.Value = "";
            this.txtDOCGRPID.Value = "0";
            SyncAttachControl();
            datQYSJ.Text = CMISproConvert.ConvertDate(DateTime.Now.ToString());
            chkTYBZ.Checked = false;
            datTYSJ.Text = "";
            txtWHR.Text = tSession.UserName;
            txtWHRID.Value = tSession.UserId;
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            txtZDXJGS.Text = "";
            txtJSJGS.Text = "";
            txtValue.Value = "";
            txtJSJGSValue.Value = "";
            chkJYF.Checked = false;
            chkBJHYF.Checked = false;
            cbxYFWLID.SelectedValue = "";
        }

        protected override void BeforeAttach()
        {
            // The attachment action targets the stored row through txtOLDBJFLID, with single
            // quotes doubled inside the literal, rather than through the ID currently typed.
            this.attDoc.WorkTableName = "XLXSBJFL";
            this.attDoc.UpdCondition = string.Format("XLXSBJFL_BJFLID='{0}'", this.txtOLDBJFLID.Value.Trim().Replace("'", "''"));

            base.BeforeAttach();
        }
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }
        /// <summary>
        /// Checks run in order, and the first failing rule shows its message and returns false. The
        /// base validation runs only after every rule here has passed.
        /// </summary>
        protected override bool DataLogicValid()
        {
            string strSQL = "";
            // Trim makes a whitespace-only name count as empty.
            if (txtBJFLMC.Text.Trim().Equals(""))
            {
                ShowMessage("报价分类名称不能为空！");
                return false;
            }

            if (chkJYF.Checked)
            {
                // When freight is charged, a freight material must be chosen.
                // chkJYF_OnCheckedChanged clears the material whenever the box is unchecked.
                if (cbxYFWLID.SelectedValue.Trim().Equals(""))
                {
                    ShowMessage("勾选计运费，运费物料不允许为空！");
                    return false;
                }
            }

            // Factor "3" must stand alone: any value that contains 3 together with other text,
            // such as a combined selection like "1,3", is rejected, while exactly "3" passes.
            if (cbxJGBTJYSS.SelectedValue.Trim().Contains("3") && !cbxJGBTJYSS.SelectedValue.Trim().Equals("3"))
            {
                ShowMessage("价格表调价因素3只能单独使用！");
                return false;
            }

            // With factor "3" the quote market source must be "1", the first option that
            // SetComboxItems adds to cbxBJDHQLY.
            if (cbxJGBTJYSS.SelectedValue.Trim().Equals("3"))
            {
                if (!cbxBJDHQLY.SelectedValue.Trim().Equals("1"))
                {
                    ShowMessage("价格表调价因素3时，报价单行情来源仅能选择“1|价格表行情”！");
                    return false;
                }
            }

            // In Edit, uniqueness is checked only when the ID differs from the stored key, so
            // saving an unchanged ID never matches its own row.
            if (this.ControlState == TControlState.Edit)
            {
                if (!this.txtOLDBJFLID.Value.Trim().Equals(this.txtBJFLID.Text.Trim()))
                {
                    strSQL = string.Format("select XLXSBJFL_BJFLID from XLXSBJFL where XLXSBJFL_BJFLID = '{0}'"
                            , this.txtBJFLID.Text.Trim().Replace("'", "''"));
                    if (CMISproDataBase.ExistsRecord("DBERP", strSQL))
                    {
                        ShowMessage(string.Format("报价分类号'{0}'在线缆销售报价分类中已经存在，请重新输入编码！", this.txtBJFLID.Text.Trim()));
                        return false;
                    }
                    // "--------" is reserved for the built-in demo category. SetControlState locks
                    // that ID in Edit, and Master_BeforeDeleteAction refuses to delete it.
                    if (this.txtBJFLID.Text.Trim().Equals("--------"))
                    {
                        ShowMessage("“--------”为系统内置演示分类号，请修改分类号重新保存！");
                        return false;
                    }
                }
            }

            // Add and Copy always check the ID against every existing category row.
            if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy)
            {
                strSQL = string.Format("select 1 from XLXSBJFL where XLXSBJFL_BJFLID = '{0}'"
                        , this.txtBJFLID.Text.Replace("'", "''"));
                if (CMISproDataBase.ExistsRecord("DBERP", strSQL))
                {
                    ShowMessage(string.Format("报价分类号'{0}'在线缆销售报价分类中已经存在，请重新输入编码！", this.txtBJFLID.Text.Trim()));
                    return false;
                }
                if (this.txtBJFLID.Text.Trim().Equals("--------"))
                {
                    ShowMessage("“--------”为系统内置演示分类号，请修改分类号重新保存！");
                    return false;
                }
            }

            // The order check runs only when both dates are filled. Equal dates pass, and text
            // that Convert.ToDateTime cannot parse throws a FormatException instead of returning
            // false.
            if (this.datQYSJ.Text.Trim() != "" && this.datTYSJ.Text.Trim() != "")
            {
                if (Convert.ToDateTime(datQYSJ.Text.Trim()) > Convert.ToDateTime(datTYSJ.Text.Trim()))
                {
                    ShowMessage("停用日期不允许小于启用日期！");
                    return false;
                }
            }

            // Each detail type has its own required field: "JGB" needs a price-list factor, and
            // "JGE" needs chkJLBJDHQ, which cbxMXBH_SelectedIndexChanged normally checks and
            // locks.
            if (cbxMXBH.SelectedValue.Trim().Equals("JGB") && cbxJGBTJYSS.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("JGB类型下，价格表调价因素不允许为空！");
                return false;
            }

            if (cbxMXBH.SelectedValue.Trim().Equals("JGE") && !chkJLBJDHQ.Checked)
            {
                ShowMessage("JGE类型下，记录报价单行情必须勾选！");
                return false;
            }
            // This rule and the next keep chkXSDZXJ and cbxZDXJJCLLX consistent: either both are
            // set or both are empty.
            if (chkXSDZXJ.Checked && cbxZDXJJCLLX.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("显示最低限价时，最低限价价差率公式不允许为空！");
                return false;
            }

            if (!chkXSDZXJ.Checked && !cbxZDXJJCLLX.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("最低限价价差率公式不为空时，必须勾选显示最低限价！");
                return false;
            }
            if (cbxYXJJCLLX.SelectedValue == "1" && !chkXSDZXJ.Checked)
            {
                ShowMessage("意向价价差率公式为(1-最低限价/意向价)*100，请勾选显示最低限价！");
                return false;
            }
            return base.DataLogicValid();
        }

        /// <summary>
        /// Deletion is refused for the demo ID and for any ID that a quotation in XLXSBJD still
        /// references. The child rows in other tables are removed afterwards by AfterDelete.
        /// </summary>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            if (this.txtBJFLID.Text.Trim().Equals("--------"))
            {
                ShowMessage("演示分类不允许删除！");
                return false;
            }
            string strSQL = string.Format("select 1 from XLXSBJD where XLXSBJD_BJFLID = '{0}'", this.txtBJFLID.Text.Replace("'", "''"));
            if (CMISproDataBase.ExistsRecord("DBERP", strSQL))
            {
                ShowMessage("已被报价单使用，不允许删除！");
                return false;
            }
            return base.Master_BeforeDeleteAction(sender, e);
        }
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            // The maintainer and timestamp are stamped on every save, and each colour combo is
            // copied into the hidden field that LoadRecord reads back.
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            this.txtBJDYBJTXS.Value = this.cbxBJDYBJTXS.SelectedValue;
            this.txtBJQSTXS.Value = this.cbxBJQSTXS.SelectedValue;
            this.txtZDXJJCLTXS.Value = this.cbxZDXJJCLTXS.SelectedValue;

            return base.Master_BeforeSaveAction(sender, e);
        }
        protected override void SetControlState()
        {
            // The base sets the general states first; everything below overrides individual
            // controls, so this must stay after the base call.
            base.SetControlState();

            this.txtWHR.Enabled = false;
            this.datWHSJ.Enabled = false;

            this.chkBJHYF.Enabled = false;
            this.cbxYFWLID.Enabled = false;

            this.chkBJHYF.Enabled = false;
            this.altAttachList.Enabled = true;
            this.altAttachList.ReadOnly = false;

            
            // The factor button btnTJYZ works only on a saved record, so it is disabled while
            // adding, copying or editing and enabled otherwise.
            if (this.ControlState == TControlState.Copy || this.ControlState == TControlState.Add || this.ControlState == TControlState.Edit)
            {
                btnTJYZ.Enabled = false;
                if (chkJYF.Checked)
                {
                    this.chkBJHYF.Enabled = true;
                    this.cbxYFWLID.Enabled = true;
                }
                else
                {
                    this.chkBJHYF.Enabled = false;
                    this.cbxYFWLID.Enabled = false;
                }

                // "JGE" forces the quote-market options through cbxMXBH_SelectedIndexChanged, so
                // here they stay locked. chkJJZJGBXH is also cleared, because it applies only to
                // "JGB".
                if (cbxMXBH.SelectedValue.Trim().Equals("JGE"))
                {
                    chkJLBJDHQ.Enabled = false;
                    chkJJZJGBXH.Checked = false;
                    chkJJZJGBXH.Enabled = false;
                    chkABJDHQJSBJ.Enabled = false;
                }
                else
                {
                    chkJLBJDHQ.Enabled = true;
                    chkJJZJGBXH.Enabled = true;
                    chkABJDHQJSBJ.Enabled = false;
                    // chkABJDHQJSBJ is enabled only for the "JGB" path when the factor is "1" and
                    // chkJLBJDHQ is checked. chkJLBJDHQ_CheckedChanged,
                    // cbxJGBTJYSS_SelectedIndexChanged and cbxMXBH_SelectedIndexChanged repeat the
                    // same rule.
                    if (cbxJGBTJYSS.SelectedValue.Trim() == "1" && chkJLBJDHQ.Checked) chkABJDHQJSBJ.Enabled = true;

                }
                //意向价价差率计算公式
                if (chkXSYXJ.Checked)
                {
                    cbxYXJJCLLX.Enabled = true;
                }
                else
                {
                    // Unchecking chkXSYXJ also clears the selected formula, in the same way as
                    // chkXSYXJ_OnCheckedChanged.
                    cbxYXJJCLLX.Enabled = false;
                    cbxYXJJCLLX.SelectedValue = "";
                }
            }
            else
            {
                btnTJYZ.Enabled = true;
            }


            if (this.ControlState == TControlState.Edit)
            {
                // Once a quotation (XLXSBJD) or a row in XLXSBJFLKH uses this ID, or it is the
                // demo ID, the ID and detail type are locked. Changing them would orphan or
                // reinterpret the rows that depend on them.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJD where XLXSBJD_BJFLID = '{0}'", this.txtBJFLID.Text.Trim().Replace("'", "''"))) ||
                    CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJFLKH where XLXSBJFLKH_BJFLID = '{0}'", this.txtBJFLID.Text.Trim().Replace("'", "''"))) ||
                    this.txtBJFLID.Text.Trim().Equals("--------"))
                {
                    this.txtBJFLID.Enabled = false;
                    cbxMXBH.Enabled = false;
                }
                if (this.txtBJFLID.Text.Trim().Equals("--------"))
                {
                    // The demo category also keeps its name fixed.
                    this.txtBJFLMC.Enabled = false;
                }
            }
            else if (this.ControlState == TControlState.Add || this.ControlState == TControlState.Copy)
            {
                this.txtBJFLID.Enabled = true;
                this.txtBJFLMC.Enabled = true;
            }

            //明细类型
            if (this.ControlState == TControlState.Copy || this.ControlState == TControlState.Add || this.ControlState == TControlState.Edit)
            {
                // The quote market source is locked for "JGE", because
                // cbxMXBH_SelectedIndexChanged sets it to "2". chkTLJTZGXQTCL is offered only for
                // "JGE".
                if (cbxMXBH.SelectedValue.Trim().Equals("JGE"))
                {
                    this.cbxBJDHQLY.Enabled = false; //报价单行情来源
                    this.chkTLJTZGXQTCL.Enabled = true;
                }
                else
                {
                    this.cbxBJDHQLY.Enabled = true; //报价单行情来源
                    this.chkTLJTZGXQTCL.Enabled = false;
                }
                // The material combos and the two adjust checkboxes are usable only while
                // chkJLBJDHQ is checked, matching chkJLBJDHQ_CheckedChanged.
                if (this.chkJLBJDHQ.Checked)
                {
                    this.cbxTBJCLID.Enabled = true;
                    this.cbxLBJCLID.Enabled = true;
                    this.chkTZCLHQ.Enabled = true;
                    this.chkTZWLHQ.Enabled = true;
                }
                else
                {
                    this.cbxTBJCLID.Enabled = false;
                    this.cbxLBJCLID.Enabled = false;
                    this.chkTZCLHQ.Enabled = false;
                    this.chkTZWLHQ.Enabled = false;
                }
                // The three view-price settings follow chkJLRBJCP, mirroring
                // chkJLRBJCP_OnCheckedChanged but without clearing any values.
                if (this.chkJLRBJCP.Checked)
                {
                    cbxLRYZ.Enabled = true;
                    cbxKJJGHJ.Enabled = true;
                    cbxKJJGLM.Enabled = true;
                }
                else
                {
                    cbxLRYZ.Enabled = false;
                    cbxKJJGHJ.Enabled = false;
                    cbxKJJGLM.Enabled = false;
                }
            }

            // Uses the same enable rule as cbxCPMLID_SelectedIndexChanged, but leaves the checked
            // state untouched: the box is enabled only outside Browse, with a catalog chosen and a
            // detail type other than "JGE".
            this.chkSDJGBCLHQFW.Enabled = false;
            if (!(this.ControlState == TControlState.Browse))
            {
                if (!this.cbxCPMLID.SelectedValue.Trim().Equals("") && !cbxMXBH.SelectedValue.Trim().Equals("JGE")) this.chkSDJGBCLHQFW.Enabled = true;
            }

            // The three dialog buttons pass the saved ID and stored formula values, so they are
            // enabled only while browsing a saved record.
            this.btnSZ.Enabled = this.ControlState == TControlState.Browse;
            this.btnJSJGSSZ.Enabled = this.ControlState == TControlState.Browse;
            this.btnAJSYCLM.Enabled = this.ControlState == TControlState.Browse;

            if (this.ControlState == TControlState.Browse || this.ControlState == TControlState.Delete)
            {
                this.altAttachList.ReadOnly = true;
            }

            // Value "1" (table price not adjustable) disables chkTZBJBJBB. OncbxTZJGBBJSelected
            // also clears it when the user picks that value.
            if (this.cbxTZJGBBJ.SelectedValue.Trim().Equals("1"))
            {
                this.chkTZBJBJBB.Enabled = false;
            }
            else
            {
                this.chkTZBJBJBB.Enabled = true;
            }
        }
        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            // Every statement below runs through the db object that the base passes into
            // AfterSave.
            base.AfterSave(db, ref ActionIsDone);

            SqlBuilder SQL;
            //当保存前和保存后的单据分类发生变化
            if (this.ControlState == TControlState.Edit && !this.txtOLDBJFLID.Value.Trim().Equals(this.txtBJFLID.Text.Trim()))
            {
                SQL = new SqlBuilder(db);
                SQL.Clear();
                SQL.Add(@"insert into XLXSBJFLJSLM(XLXSBJFLJSLM_BJFLID,XLXSBJFLJSLM_JSLX,XLXSBJFLJSLM_LMLX,XLXSBJFLJSLM_LMID,XLXSBJFLJSLM_YCBZ,XLXSBJFLJSLM_WHR,XLXSBJFLJSLM_WHRID,XLXSBJFLJSLM_WHSJ)
                            select :pBJFLID,XLXSBJFLJSLM_JSLX,XLXSBJFLJSLM_LMLX,XLXSBJFLJSLM_LMID,XLXSBJFLJSLM_YCBZ,:pWHR,:pWHRID,:pWHSJ
                            from  XLXSBJFLJSLM 
                            where XLXSBJFLJSLM_BJFLID=:pOLDBJFLID ");
                SQL.ParamByName("pBJFLID").Value = this.txtBJFLID.Text.Trim();
                SQL.ParamByName("pOLDBJFLID").Value = this.txtOLDBJFLID.Value.Trim();
                SQL.ParamByName("pWHR").Value = tSession.UserName;
                SQL.ParamByName("pWHRID").Value = tSession.UserId;
                SQL.ParamByName("pWHSJ").Value = DateTime.Now;
                db.ExecSQL(SQL);
            }

            // From here on the stored key is the saved ID. LoadRecord on postback, the attachment
            // condition and the next ID comparison all use it.
            this.txtOLDBJFLID.Value = this.txtBJFLID.Text.Trim();

            #region //更新分类下的明细所使用的基价

            // Runs only when a material selection differs from the snapshot taken in LoadRecord.
            // It rewrites the matching price column of every quotation in this category from that
            // quotation's own material market row, XLXSBJDCLHQ.
            if (!txtOLD_TBJCLID.Value.Equals(this.cbxTBJCLID.SelectedValue.Trim()) || !txtOLD_LBJCLID.Value.Equals(this.cbxLBJCLID.SelectedValue.Trim()))
            {
                bool b = false;
                SQL = new SqlBuilder(db);

                SQL.Clear();
                // Two statements split the quotations by XLXSBJD_JZBJHS: rows with 'Y' take
                // XLXSBJDCLHQ_HSJG, and the others take XLXSBJDCLHQ_WSJG. isnull yields 0 when a
                // quotation has no row for the chosen material.
                SQL.Add(" update XLXSBJD set ");
                if (!txtOLD_TBJCLID.Value.Equals(this.cbxTBJCLID.SelectedValue.Trim()))
                {
                    SQL.Add(@" XLXSBJD_TJ = isnull((select XLXSBJDCLHQ_HSJG from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID=XLXSBJD_BJDID and XLXSBJDCLHQ_BJCLID=:pTBJCLID),0) ");
                    SQL.ParamByName("pTBJCLID").Value = this.cbxTBJCLID.SelectedValue.Trim();
                    b = true;
                }
                if (!this.txtOLD_LBJCLID.Value.Equals(this.cbxLBJCLID.SelectedValue.Trim()))
                {
                    // b records that the TJ assignment was written, so a comma is needed. For
                    // example, if only LBJCLID changed, b stays false and the statement is "update
                    // XLXSBJD set XLXSBJD_LJ = … where …" with no leading comma.
                    if (b)
                    {
                        SQL.Add(" , ");
                    }
                    SQL.Add(@" XLXSBJD_LJ = isnull((select XLXSBJDCLHQ_HSJG from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID=XLXSBJD_BJDID and XLXSBJDCLHQ_BJCLID=:pLBJCLID),0) ");
                    SQL.ParamByName("pLBJCLID").Value = this.cbxLBJCLID.SelectedValue.Trim();
                }
                SQL.Add("where XLXSBJD_JZBJHS='Y' and XLXSBJD_BJFLID=:pBJFLID");
                SQL.ParamByName("pBJFLID").Value = this.txtBJFLID.Text.Trim();
                db.ExecSQL(SQL);

                // The second statement reuses b from the first; both are built under the same two
                // conditions, so the comma decision is the same.
                SQL.Clear();
                SQL.Add(" update XLXSBJD set ");
                if (!txtOLD_TBJCLID.Value.Equals(this.cbxTBJCLID.SelectedValue.Trim()))
                {
                    SQL.Add(@" XLXSBJD_TJ = isnull((select XLXSBJDCLHQ_WSJG from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID=XLXSBJD_BJDID and XLXSBJDCLHQ_BJCLID=:pTBJCLID),0) ");
                    SQL.ParamByName("pTBJCLID").Value = this.cbxTBJCLID.SelectedValue.Trim();
                }
                if (!this.txtOLD_LBJCLID.Value.Equals(this.cbxLBJCLID.SelectedValue.Trim()))
                {
                    if (b)
                    {
                        SQL.Add(" , ");
                    }
                    SQL.Add(@" XLXSBJD_LJ = isnull((select XLXSBJDCLHQ_WSJG from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID=XLXSBJD_BJDID and XLXSBJDCLHQ_BJCLID=:pLBJCLID),0) ");
                    SQL.ParamByName("pLBJCLID").Value = this.cbxLBJCLID.SelectedValue.Trim();
                }
                SQL.Add("where XLXSBJD_JZBJHS<>'Y' and XLXSBJD_BJFLID=:pBJFLID");
                SQL.ParamByName("pBJFLID").Value = this.txtBJFLID.Text.Trim();
                db.ExecSQL(SQL);

                // The snapshot moves to the new selections, so a further save without changes
                // skips the recompute.
                txtOLD_TBJCLID.Value = this.cbxTBJCLID.SelectedValue.Trim();
                txtOLD_LBJCLID.Value = this.cbxLBJCLID.SelectedValue.Trim();
            }
            #endregion

            // Tells the cache layer that XLXSBJF L rows changed; Master_AfterSaveAction sends the
            // same notification again.
            CacheNotify.TableIsUpdated("DBERP", "XLXSBJFL");
        }

        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            // After the base delete, the customer, factor and column rows keyed by the same
            // category ID are removed through the same db object.
            base.AfterDelete(db, ref ActionIsDone);
            db.ExecSQL(string.Format("delete from XLXSBJFLKH where XLXSBJFLKH_BJFLID='{0}'", this.txtBJFLID.Text.Trim().Replace("'", "''")));
            db.ExecSQL(string.Format("delete from XLXSBJFLYZ  where XLXSBJFLYZ_BJFLID='{0}'", this.txtBJFLID.Text.Trim().Replace("'", "''")));
            db.ExecSQL(string.Format("delete from XLXSBJFLJSLM  where XLXSBJFLJSLM_BJFLID='{0}'", this.txtBJFLID.Text.Trim().Replace("'", "''")));
        }

        /// <summary>
        /// Each successful save and delete action reports XLXSBJFL as updated before handing
        /// control back to the base.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            CacheNotify.TableIsUpdated("DBERP", "XLXSBJFL");
            return base.Master_AfterSaveAction(sender, e);
        }
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            CacheNotify.TableIsUpdated("DBERP", "XLXSBJFL");
            return base.Master_AfterDeleteAction(sender, e);
        }
        /// <summary>
        /// The fixed lists are rebuilt on every call. For lookup lists, Browse loads only the rows
        /// matching the current selection, which is enough to show their text. The editable states
        /// load the full active lists that the user can choose from.
        /// </summary>
        protected override void SetComboxItems()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(db);
            //基本参数
            this.cbxBJDHQLY.ClearItems();
            this.cbxBJDHQLY.Items.Add(new ListItem("价格表行情", "1"));
            this.cbxBJDHQLY.Items.Add(new ListItem("报价日行情", "2"));

            this.cbxBJCPFZJS.ClearItems();
            this.cbxBJCPFZJS.Items.Add(new ListItem("先材料清单再价格表检索", "1"));
            this.cbxBJCPFZJS.Items.Add(new ListItem("先价格表再材料清单检索", "2"));

            this.cbxBJYZJY.ClearItems();
            this.cbxBJYZJY.Items.Add(new ListItem("不校验", "N"));
            this.cbxBJYZJY.Items.Add(new ListItem("相同型号+规格+标准+电压报价一致", "Y"));
            this.cbxBJYZJY.Items.Add(new ListItem("相同型号+规格+标准+电压+颜色报价一致", "5"));

            this.cbxBJYZJY.ShowValue = false;

            // The "JGE" type offers only factor "1", the same list that
            // cbxMXBH_SelectedIndexChanged builds for that type.
            if (cbxMXBH.SelectedValue.Trim().Equals("JGE"))
            {
                cbxJGBTJYSS.ClearItems();
                cbxJGBTJYSS.Items.Add(new ListItem("表价(出厂价)=基价(材料价)&调价", "1"));
            }
            else
            {
                cbxJGBTJYSS.ClearItems();
                cbxJGBTJYSS.Items.Add(new ListItem("表价(出厂价)=基价(材料价)&调价", "1"));
                cbxJGBTJYSS.Items.Add(new ListItem("表价(区域价)=基价(出厂价)&调价", "2"));
                cbxJGBTJYSS.Items.Add(new ListItem("表价(现行价)=基价(出厂价+材料价价差)&调价", "3"));
            }

            DataSet DS = new DataSet();
            if (this.ControlState == TControlState.Browse)
            {
                // “销售区域IDS下拉菜单”控件
                SQL.Clear();
                // The region list is limited to the selected IDs through GetWhereEqual, so
                // browsing shows the stored regions even if they have since been disabled.
                SQL.Add("select XSQY_XSQYID,XSQY_XSQYMC from XSQY where 1=1 and " + CMISproDataBase.GetWhereEqual("XSQY_XSQYID", this.cbxXSQYIDS.SelectedValue.Trim()) + " order by XSQY_XSQYID");
                DS = db.OpenDataSet(SQL);
                this.cbxXSQYIDS.ClearItems();
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    this.cbxXSQYIDS.Items.Add(new ListItem(DS.Tables[0].Rows[i]["XSQY_XSQYMC"].ToString().Trim(), DS.Tables[0].Rows[i]["XSQY_XSQYID"].ToString().Trim()));
                }
                // “价格表IDS下拉菜单”控件
                SQL.Clear();
                SQL.Add("select XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC,XLXSJGB_JGBIDS,XLXSJGB_MXBH from XLXSJGB where XLXSJGB_MXBH in ('JGB','JGE') ");
                SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGB_JGBID", this.cbxJGBIDS.SelectedValue.Trim()));
                SQL.Add(" order by XLXSJGB_JGBID desc,isnull(XLXSJGB_CPMLID,' '),XLXSJGB_YXQS,ISNULL(XLXSJGB_YXQZ,'9999-12-31') ");
                DS = db.OpenDataSet(SQL);
                this.cbxJGBIDS.ClearItems();
                string strJGBID = "", dtYXQS = "", dtYXQZ = "", strJGBMC = "", strMXBH = "";
                // "CUR" is always the first entry, before any stored price list.
                this.cbxJGBIDS.Items.Add(new ListItem("CUR|当前有效价格表", "CUR"));
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    strJGBID = DS.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                    dtYXQS = DS.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                    dtYXQZ = DS.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                    strJGBMC = DS.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                    strMXBH = DS.Tables[0].Rows[i]["XLXSJGB_MXBH"].ToString().Trim();
                    // Empty validity dates show as "--". For example, a "JGB" row with ID A01, no
                    // dates and no name is labelled "A01|--至--".
                    if (dtYXQS.Equals(""))
                        dtYXQS = "--";
                    else
                        dtYXQS = CMISproConvert.ConvertDate(dtYXQS);
                    if (dtYXQZ.Equals(""))
                        dtYXQZ = "--";
                    else
                        dtYXQZ = CMISproConvert.ConvertDate(dtYXQZ);
                    // "JGE" rows show only "ID|name" and carry no date range. InitcbxJGBIDS labels
                    // them the same way.
                    if (strMXBH.Equals("JGB"))
                    {
                        if (strJGBMC.Equals(""))
                            this.cbxJGBIDS.Items.Add(new ListItem(strJGBID + "|" + dtYXQS + "至" + dtYXQZ, strJGBID));
                        else
                            this.cbxJGBIDS.Items.Add(new ListItem(strJGBID + "|" + dtYXQS + "至" + dtYXQZ + "|" + strJGBMC, strJGBID));
                    }
                    else
                        this.cbxJGBIDS.Items.Add(new ListItem(strJGBID + "|" + strJGBMC, strJGBID));
                }

                SQL.Clear();
                DS = null;
                SQL.Add(" select XLXSCPML_CPMLID as ID,XLXSCPML_CPMLMC as CODE from XLXSCPML ");
                SQL.Add(" where XLXSCPML_CPMLID = :XLXSCPML_CPMLID ");
                SQL.Add(" order by XLXSCPML_CPMLID");
                SQL.ParamByName("XLXSCPML_CPMLID").Value = this.cbxCPMLID.SelectedValue.Trim();
                DS = db.OpenDataSet(SQL);
                this.cbxCPMLID.ClearItems();
                // The blank first item leaves the catalog optional. Selecting a non-empty catalog
                // is what enables chkSDJGBCLHQFW.
                this.cbxCPMLID.Items.Add(new ListItem("", ""));
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    this.cbxCPMLID.Items.Add(new ListItem(DS.Tables[0].Rows[i]["CODE"].ToString().Trim(), DS.Tables[0].Rows[i]["ID"].ToString().Trim()));
                }



                TComboBox.SetComboBox("DBERP", this.cbxTBJCLID, string.Format("select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC from XLXSBJCL where XLXSBJCL_BJCLID='{0}'", this.cbxTBJCLID.SelectedValue.Trim().Replace("'", "''")), true);
                TComboBox.SetComboBox("DBERP", this.cbxLBJCLID, string.Format("select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC from XLXSBJCL where XLXSBJCL_BJCLID='{0}'", this.cbxLBJCLID.SelectedValue.Trim().Replace("'", "''")), true);
                TComboBox.SetComboBox("DBERP", this.cbxYFWLID, string.Format("select DISTINCT YFWL_WLID,WL_MC from YFWL left join WL on WL_WLID = YFWL_WLID where YFWL_WLID='{0}'", this.cbxYFWLID.SelectedValue.Trim().Replace("'", "''")), true);

                SQL.Clear();
                DS = null;

                SQL.Add("select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC from XLXSBJCL where 1=1 and " + CMISproDataBase.GetWhereEqual("XLXSBJCL_BJCLID", this.cbxZLGZCLS.SelectedValue.Trim()) + " order by XLXSBJCL_BJCLID");
                DS = db.OpenDataSet(SQL);
                this.cbxZLGZCLS.ClearItems();
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    this.cbxZLGZCLS.Items.Add(new ListItem(DS.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim(), DS.Tables[0].Rows[i]["XLXSBJCL_BJCLID"].ToString().Trim()));
                }

                // Only the selected factor IDs that appear in the dictionary are added. A selected
                // ID missing from it leaves the combo empty.
                Dictionary<string, string> dicYZName = XLBJDUtils.GetALLYZIDDic();
                string strJMBGSYZID = this.cbxJMBGSYZID.SelectedValue.Trim(), strLRYZ = this.cbxLRYZ.SelectedValue.Trim();
                this.cbxJMBGSYZID.ClearItems();
                this.cbxLRYZ.ClearItems();
                if (dicYZName.ContainsKey(strJMBGSYZID)) { this.cbxJMBGSYZID.Items.Add(new ListItem(dicYZName[strJMBGSYZID], strJMBGSYZID)); }
                if (dicYZName.ContainsKey(strLRYZ)) { this.cbxLRYZ.Items.Add(new ListItem(dicYZName[strLRYZ], strLRYZ)); }

                TComboBox.SetComboBox("DBERP", this.cbxZDXJQZBJDFL, string.Format("select XLXSBJFL_BJFLID as ID, XLXSBJFL_BJFLMC as NAME from XLXSBJFL where XLXSBJFL_BJFLID='{0}'", this.cbxZDXJQZBJDFL.SelectedValue.Trim().Replace("'", "''")), true);
            }
            else
            {
                // “销售区域IDS下拉菜单”控件
                SQL.Clear();
                // Editable states list only regions whose XSQY_TYBZ is not 'Y'; isnull treats a
                // missing flag as active.
                SQL.Add("select XSQY_XSQYID,XSQY_XSQYMC from XSQY where 1=1 and isnull(XSQY_TYBZ,' ')<>'Y' order by XSQY_XSQYID");
                DS = db.OpenDataSet(SQL);
                this.cbxXSQYIDS.ClearItems();
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    this.cbxXSQYIDS.Items.Add(new ListItem(DS.Tables[0].Rows[i]["XSQY_XSQYMC"].ToString().Trim(), DS.Tables[0].Rows[i]["XSQY_XSQYID"].ToString().Trim()));
                }

                // Both lists depend on the current detail type and factor; their handlers call the
                // same two methods whenever those change.
                this.InitcbxJGBIDS();
                this.InitcbxCPMLID();


                // Only materials with XLXSBJCL_BJHQ='1' that are not disabled can be chosen as
                // either base material.
                TComboBox.SetComboBox("DBERP", this.cbxTBJCLID, "select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC from XLXSBJCL where XLXSBJCL_BJHQ='1' and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' order by XLXSBJCL_BJCLID", true);
                TComboBox.SetComboBox("DBERP", this.cbxLBJCLID, "select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC from XLXSBJCL where XLXSBJCL_BJHQ='1' and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' order by XLXSBJCL_BJCLID", true);
                TComboBox.SetComboBox("DBERP", this.cbxYFWLID, "select DISTINCT YFWL_WLID AS ID,WL_MC AS NAME from YFWL left join WL on WL_WLID = YFWL_WLID order by ID", false);

                SQL.Clear();
                DS = null;
                // The material list for cbxZLGZCLS comes from a different flag, XLXSBJCL_BJJZ='Y',
                // again excluding disabled rows.
                SQL.Add("select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC from XLXSBJCL where XLXSBJCL_BJJZ='Y' and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' order by XLXSBJCL_BJCLID");
                DS = db.OpenDataSet(SQL);
                this.cbxZLGZCLS.ClearItems();
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    this.cbxZLGZCLS.Items.Add(new ListItem(DS.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim(), DS.Tables[0].Rows[i]["XLXSBJCL_BJCLID"].ToString().Trim()));
                }

                // Both factor combos start with a blank item so they can be left unset before the
                // factor rows are appended.
                this.cbxJMBGSYZID.ClearItems();
                this.cbxJMBGSYZID.Items.Add(new ListItem("", ""));

                this.cbxLRYZ.ClearItems();
                this.cbxLRYZ.Items.Add(new ListItem("", ""));



                // Only factors with XLXSTZYZ_TJMDID "0" and an empty XLXSTZYZ_TJYS qualify. All of
                // them go to cbxLRYZ, but cbxJMBGSYZID takes only those whose XLXSTZYZ_JJFS is
                // "JD", "MD" or "MX".
                List<AdjustFactorInfo> lstYZID = XLBJDUtils.GetBJFLYZOrderByXSXH(this.txtBJFLID.Text.Trim());
                foreach (AdjustFactorInfo item in lstYZID)
                {
                    if (item.XLXSTZYZ_TJMDID == "0" && string.IsNullOrEmpty(item.XLXSTZYZ_TJYS.Trim()))
                    {
                        if (item.XLXSTZYZ_JJFS == "JD" || item.XLXSTZYZ_JJFS == "MD" || item.XLXSTZYZ_JJFS == "MX")
                            this.cbxJMBGSYZID.Items.Add(new ListItem(item.XLXSTZYZ_YZMC, item.XLXSTZYZ_YZID));
                        this.cbxLRYZ.Items.Add(new ListItem(item.XLXSTZYZ_YZMC, item.XLXSTZYZ_YZID));
                    }
                }

                // Any category that is not disabled may be chosen here, including the one being
                // edited.
                TComboBox.SetComboBox("DBERP", this.cbxZDXJQZBJDFL, "select XLXSBJFL_BJFLID as ID, XLXSBJFL_BJFLMC as NAME from XLXSBJFL where 1=1 and XLXSBJFL_TYBZ <>'Y' ", true);
            }



            // The base call runs last, after every list has been rebuilt.
            base.SetComboxItems();
        }

        /// <summary>
        /// For "JGB", the list holds "CUR" plus the "JGB" price lists whose XLXSJGB_TJYS matches
        /// the factor; with no factor chosen, only "CUR" remains. For "JGE", it holds every "JGE"
        /// list and no "CUR" entry. For any other type, the items are left as they are.
        /// </summary>
        private void InitcbxJGBIDS()
        {
            if (cbxMXBH.SelectedValue.Trim().Equals("JGB"))
            {
                cbxJGBIDS.ClearItems();
                cbxJGBIDS.Items.Add(new ListItem("CUR|当前有效价格表", "CUR"));

                if (!cbxJGBTJYSS.SelectedValue.Trim().Equals(""))
                {
                    TDatabase SqlDb = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder SQL = new SqlBuilder(SqlDb);
                    SQL.Clear();
                    SQL.Add("select XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC,XLXSJGB_JGBIDS from XLXSJGB where XLXSJGB_MXBH='JGB' ");
                    SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGB_TJYS", this.cbxJGBTJYSS.SelectedValue.Trim()));
                    SQL.Add(" order by XLXSJGB_JGBID desc,isnull(XLXSJGB_CPMLID,' '),XLXSJGB_YXQS,ISNULL(XLXSJGB_YXQZ,'9999-12-31') ");
                    DataSet DS = SqlDb.OpenDataSet(SQL);


                    string strJGBID = "", dtYXQS = "", dtYXQZ = "", strJGBMC = "";
                    for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                    {
                        strJGBID = DS.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                        dtYXQS = DS.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                        dtYXQZ = DS.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                        strJGBMC = DS.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                        if (dtYXQS.Equals(""))
                            dtYXQS = "--";
                        else
                            dtYXQS = CMISproConvert.ConvertDate(dtYXQS);
                        if (dtYXQZ.Equals(""))
                            dtYXQZ = "--";
                        else
                            dtYXQZ = CMISproConvert.ConvertDate(dtYXQZ);
                        if (strJGBMC.Equals(""))
                            cbxJGBIDS.Items.Add(new ListItem(strJGBID + "|" + dtYXQS + "至" + dtYXQZ, strJGBID));
                        else
                            cbxJGBIDS.Items.Add(new ListItem(strJGBID + "|" + dtYXQS + "至" + dtYXQZ + "|" + strJGBMC, strJGBID));
                    }
                }
            }
            else if (cbxMXBH.SelectedValue.Trim().Equals("JGE"))
            {
                TDatabase SqlDb = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(SqlDb);
                SQL.Clear();
                SQL.Add("select XLXSJGB_JGBID,XLXSJGB_JGBMC from XLXSJGB ");
                SQL.Add(" where XLXSJGB_MXBH='JGE' ");
                SQL.Add(" order by XLXSJGB_JGBID desc,isnull(XLXSJGB_CPMLID,' '),XLXSJGB_YXQS,ISNULL(XLXSJGB_YXQZ,'9999-12-31')  ");
                DataSet DS = SqlDb.OpenDataSet(SQL);
                cbxJGBIDS.ClearItems();
                string strJGBID = "", strJGBMC = "";
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    strJGBID = DS.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                    strJGBMC = DS.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                    cbxJGBIDS.Items.Add(new ListItem(strJGBID + "|" + strJGBMC, strJGBID));
                }
            }
        }
        /// <summary>
        /// The catalog list is always cleared first. For "JGE", it loads active catalogs with
        /// XLXSCPML_CPMLLX='Y', ordered by display order. Otherwise it loads the catalogs that
        /// XLXSJGBPZ configures for "JGB" and the chosen factor. With no factor chosen, the list
        /// stays empty.
        /// </summary>
        private void InitcbxCPMLID()
        {
            cbxCPMLID.ClearItems();
            if (cbxMXBH.SelectedValue.Trim().Equals("JGE"))
            {
                string PRO = @"select XLXSCPML_CPMLID as ID,XLXSCPML_CPMLMC as MC from XLXSCPML where XLXSCPML_CPMLLX='Y' and XLXSCPML_TYBZ<>'Y' order by XLXSCPML_XSXH,XLXSCPML_CPMLID";
                TComboBox.SetComboBox("DBERP", cbxCPMLID, PRO, true);
            }
            else if (!cbxJGBTJYSS.SelectedValue.Trim().Equals(""))
            {
                TDatabase SqlDb = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(SqlDb);
                SQL.Clear();
                SQL.Add(" select XLXSJGBPZ_CPMLID as ID,XLXSCPML_CPMLMC as CODE from XLXSJGBPZ left join XLXSCPML on XLXSCPML_CPMLID=XLXSJGBPZ_CPMLID where XLXSJGBPZ_MXBH='JGB' ");
                SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSJGBPZ_TJYS", this.cbxJGBTJYSS.SelectedValue.Trim()));
                SQL.Add(" order by XLXSJGBPZ_CPMLID");
                DataSet DS = SqlDb.OpenDataSet(SQL);
                cbxCPMLID.Items.Add(new ListItem("", ""));
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    cbxCPMLID.Items.Add(new ListItem(DS.Tables[0].Rows[i]["CODE"].ToString().Trim(), DS.Tables[0].Rows[i]["ID"].ToString().Trim()));
                }
            }
        }

        //设置附件面板刷新所需数据
        private void SyncAttachControl()
        {
            // StrToFloat turns the hidden doc group value into the number the attachment list
            // uses; new and copied records set it to "0".
            this.altAttachList.DocGroupId = CMISproConvert.StrToFloat(txtDOCGRPID.Value);
            this.altAttachList.DocGroupField = "XLXSBJFL_JGMBGRPID";
            // The condition uses the stored key, so attachments attach to the row as saved, not to
            // an ID still being typed.
            this.altAttachList.UpdCondition = string.Format("XLXSBJFL_BJFLID='{0}'", this.txtOLDBJFLID.Value.Trim().Replace("'", "''"));
            this.altAttachList.WorkTableName = "XLXSBJFL";
            this.altAttachList.AddAttachFromDocsVisible = false;
            // OneAttach and the hidden add-from-documents option configure the list for a single
            // attachment per category.
            this.altAttachList.OneAttach = true;
        }

        /// <summary>
        /// Builds the colour palette used by the three colour combos: a blank item for no colour,
        /// then fourteen named colours whose values are hex strings.
        /// </summary>
        private void SetColorComboBox(gtColorComboBox p_ComboBox)
        {
            p_ComboBox.ClearItems();
            p_ComboBox.Items.Add(new ListItem("", ""));
            p_ComboBox.Items.Add(new ListItem("白色", "#FFFFFF"));
            p_ComboBox.Items.Add(new ListItem("红色", "#FF0000"));
            p_ComboBox.Items.Add(new ListItem("浅红色", "#FF6262"));
            p_ComboBox.Items.Add(new ListItem("紫红色", "#FF00FF"));
            p_ComboBox.Items.Add(new ListItem("黄色", "#FFFF00"));
            p_ComboBox.Items.Add(new ListItem("浅黄色", "#F5DEB3"));
            p_ComboBox.Items.Add(new ListItem("绿色", "#008000"));
            p_ComboBox.Items.Add(new ListItem("浅绿色", "#00FFFF"));
            p_ComboBox.Items.Add(new ListItem("蓝色", "#0000FF"));
            p_ComboBox.Items.Add(new ListItem("浅蓝色", "#8784F0"));
            p_ComboBox.Items.Add(new ListItem("天蓝色", "#F0FFFF"));
            p_ComboBox.Items.Add(new ListItem("橄榄色", "#808000"));
            p_ComboBox.Items.Add(new ListItem("紫色", "#800080"));
            p_ComboBox.Items.Add(new ListItem("灰色", "#D4D0C8"));
        }
        /// <summary>
        /// Opens BJFLJSLM.aspx as a module dialog under this page's UMID, passing the category ID
        /// and name. The button is enabled only while browsing.
        /// </summary>
        protected void btnAJSYCLM_Click(object sender, EventArgs e)
        {
            string strBJFLID = this.txtBJFLID.Text.Trim();

            TPageParams m_PageParams = new TPageParams();
            m_PageParams.UrlPath = "BJFLJSLM.aspx";
            m_PageParams.AddString("BJFLID", strBJFLID);
            m_PageParams.AddString("BJFLMC", this.txtBJFLMC.Text.Trim());

            this.OpenFuncModuleDialog(UMID, m_PageParams);

        }
        protected void cbxMXBH_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Acts only in editable states. It rebuilds the price-list and catalog combos for the
            // new type, then resets every dependent control to that type's fixed or default
            // settings.
            if (this.ControlState == TControlState.Copy || this.ControlState == TControlState.Add || this.ControlState == TControlState.Edit)
            {
                this.InitcbxJGBIDS();
                this.InitcbxCPMLID();
                if (cbxMXBH.SelectedValue.Trim().Equals("JGE"))
                {
                    cbxJGBTJYSS.ClearItems();
                    cbxJGBTJYSS.Items.Add(new ListItem("表价(出厂价)=基价(材料价)&调价", "1"));
                    // "JGE" price lists carry no "CUR" entry, so the selection is cleared. The
                    // handler is called with null arguments, which it never reads, to re-evaluate
                    // chkSDJGBCLHQFW.
                    cbxJGBIDS.SelectedValue = "";
                    cbxCPMLID_SelectedIndexChanged(null, null);
                    cbxBJDHQLY.SelectedValue = "2";
                    cbxBJDHQLY.Enabled = false; //报价单行情来源
                    cbxTBJCLID.Enabled = true;
                    cbxLBJCLID.Enabled = true;
                    // chkJLBJDHQ is set before its handler is called, because the handler acts on
                    // Checked. Being checked, it enables the material combos and checks
                    // chkABJDHQJSBJ.
                    chkJLBJDHQ.Checked = true;
                    chkJLBJDHQ.Enabled = false;
                    chkJLBJDHQ_CheckedChanged(null, null);
                    chkJJZJGBXH.Checked = false;
                    chkJJZJGBXH.Enabled = false;
                    chkTLJTZGXQTCL.Enabled = true;
                    chkABJDHQJSBJ.Checked = true; chkABJDHQJSBJ.Enabled = false;
                }
                else
                {
                    cbxJGBTJYSS.ClearItems();
                    cbxJGBTJYSS.Items.Add(new ListItem("表价(出厂价)=基价(材料价)&调价", "1"));
                    cbxJGBTJYSS.Items.Add(new ListItem("表价(区域价)=基价(出厂价)&调价", "2"));
                    cbxJGBTJYSS.Items.Add(new ListItem("表价(现行价)=基价(出厂价+材料价价差)&调价", "3"));
                    cbxCPMLID_SelectedIndexChanged(null, null);

                    cbxBJDHQLY.Enabled = true; //报价单行情来源

                    // Switching back to "JGB" clears both materials and unchecks chkJLBJDHQ. The
                    // handler call then disables and clears the material-related controls.
                    cbxTBJCLID.SelectedValue = "";
                    cbxTBJCLID.Enabled = false;
                    cbxLBJCLID.SelectedValue = "";
                    cbxLBJCLID.Enabled = false;
                    chkJLBJDHQ.Checked = false;
                    chkJLBJDHQ.Enabled = true;
                    chkJLBJDHQ_CheckedChanged(null, null);
                    chkJJZJGBXH.Enabled = true;

                    chkTLJTZGXQTCL.Checked = false;
                    chkTLJTZGXQTCL.Enabled = false;
                    chkABJDHQJSBJ.Checked = false; chkABJDHQJSBJ.Enabled = false;
                    if (cbxJGBTJYSS.SelectedValue.Trim() == "1" && chkJLBJDHQ.Checked) chkABJDHQJSBJ.Enabled = true;
                }

            }
        }

        protected void cbxJGBTJYSS_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list rebuild runs only on postbacks. After it, chkABJDHQJSBJ follows the
            // detail-type rule used in SetControlState.
            if (this.IsPostBack)
            {
                this.InitcbxJGBIDS();
                this.InitcbxCPMLID();
                if (cbxMXBH.SelectedValue.Trim().Equals("JGE"))
                {
                    chkABJDHQJSBJ.Checked = true; chkABJDHQJSBJ.Enabled = false;
                }
                else
                {
                    chkABJDHQJSBJ.Checked = false; chkABJDHQJSBJ.Enabled = false;
                    if (cbxJGBTJYSS.SelectedValue.Trim() == "1" && chkJLBJDHQ.Checked) chkABJDHQJSBJ.Enabled = true;
                }
            }
        }

        protected void cbxCPMLID_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Disabled by default. Outside Browse, picking a non-empty catalog on a type other
            // than "JGE" enables and checks the box, and any other combination unchecks it.
            this.chkSDJGBCLHQFW.Enabled = false;
            if (!(this.ControlState == TControlState.Browse))
            {
                if (!this.cbxCPMLID.SelectedValue.Trim().Equals("") && !cbxMXBH.SelectedValue.Trim().Equals("JGE"))
                {
                    this.chkSDJGBCLHQFW.Enabled = true;
                    this.chkSDJGBCLHQFW.Checked = true;
                }
                else
                {
                    this.chkSDJGBCLHQFW.Checked = false;
                }
            }
        }
        protected void chkJYF_OnCheckedChanged(object sender, EventArgs e)
        {
            // Checking freight enables the dependent controls and reloads the freight material
            // list. Unchecking clears both dependent values, so DataLogicValid's freight rule
            // cannot fail on a stale material.
            if (chkJYF.Checked)
            {
                this.chkBJHYF.Enabled = true;
                this.cbxYFWLID.Enabled = true;
                TComboBox.SetComboBox("DBERP", this.cbxYFWLID, "select DISTINCT YFWL_WLID AS ID,WL_MC AS NAME from YFWL left join WL on WL_WLID = YFWL_WLID order by ID", false);
            }
            else
            {
                this.chkBJHYF.Enabled = false;
                this.cbxYFWLID.Enabled = false;
                chkBJHYF.Checked = false;
                cbxYFWLID.SelectedValue = "";
            }
        }

        /// <summary>
        /// btnSZ and btnJSJGSSZ open the same dialog, BJFL_ZDXJGSInfo.aspx. This one passes the
        /// stored value under "ZDXJGS", and both hand over btnRefresh's client ID, whose handler
        /// reloads the record.
        /// </summary>
        protected void btnSZ_Click(object sender, EventArgs e)
        {
            TPageParams m_PageParams = new TPageParams();
            m_PageParams.UrlPath = "BJFL_ZDXJGSInfo.aspx";
            m_PageParams.AddString("BJFLID", this.txtBJFLID.Text.Trim());
            m_PageParams.AddString("MXBH", this.cbxMXBH.SelectedValue.Trim());
            m_PageParams.AddString("ZDXJGS", this.txtValue.Value.Trim());
            m_PageParams.AddString("btnRefreshCID", this.btnRefresh.ClientID);
            this.OpenDialog(m_PageParams);
        }

        protected void btnJSJGSSZ_Click(object sender, EventArgs e)
        {
            TPageParams m_PageParams = new TPageParams();
            m_PageParams.UrlPath = "BJFL_ZDXJGSInfo.aspx";
            m_PageParams.AddString("BJFLID", this.txtBJFLID.Text.Trim());
            // Passes the second formula under "JSJGS" instead of "ZDXJGS"; the other parameters
            // match btnSZ_Click.
            m_PageParams.AddString("JSJGS", this.txtJSJGSValue.Value.Trim());
            m_PageParams.AddString("MXBH", this.cbxMXBH.SelectedValue.Trim());
            m_PageParams.AddString("btnRefreshCID", this.btnRefresh.ClientID);
            this.OpenDialog(m_PageParams);
        }

        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            // Reloads the record from the stored key, then re-applies the form values and control
            // states, and finally refreshes both page areas so the formula text boxes show the
            // current names.
            LoadRecord();

            RefreshForm();
            SetControlState();

            this.FormAreaUpdate();
            this.MenuAreaUpdate();
        }

        protected void chkTYBZ_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the stop flag fills the stop date with today only when it is empty; an
            // existing date is kept.
            if (this.chkTYBZ.Checked)
            {
                if (datTYSJ.Text.Trim().Equals(""))
                {
                    datTYSJ.Text = CMISproConvert.ConvertDate(DateTime.Now.ToString());
                }
            }
            else if (!this.chkTYBZ.Checked)
            {
                // Unchecking the stop flag clears the stop date and also resets the start date to
                // today.
                datQYSJ.Text = CMISproConvert.ConvertDate(DateTime.Now.ToString());
                datTYSJ.Text = "";
            }

        }

        protected void datTYSJ_TextChanged(object sender, EventArgs e)
        {
            // Entering a stop date checks the stop flag, so a non-empty stop date and the flag
            // stay together.
            if (!datTYSJ.Text.Trim().Equals(""))
            {
                if (!this.chkTYBZ.Checked)
                {
                    chkTYBZ.Checked = true;
                }
            }
        }

        /// <summary>
        /// 记录报价单行情料价改变事件，控制材料料价框设值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void chkJLBJDHQ_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkJLBJDHQ.Checked)
            {
                this.cbxTBJCLID.Enabled = true;
                this.cbxLBJCLID.Enabled = true;
                this.chkTZCLHQ.Enabled = true;
                this.chkTZWLHQ.Enabled = true;
                this.chkABJDHQJSBJ.Enabled = false;
                // chkABJDHQJSBJ is enabled only on the "JGB" path with factor "1". On "JGE" it is
                // instead checked and left locked.
                if (cbxJGBTJYSS.SelectedValue.Trim() == "1" && cbxMXBH.SelectedValue.Trim().Equals("JGB")) chkABJDHQJSBJ.Enabled = true;
                if (cbxMXBH.SelectedValue.Trim().Equals("JGE")) chkABJDHQJSBJ.Checked = true;
            }
            else
            {
                this.cbxTBJCLID.Enabled = false;
                this.cbxLBJCLID.Enabled = false;
                this.chkTZCLHQ.Enabled = false;
                this.chkTZWLHQ.Enabled = false;
                // Unchecking clears both material selections, so AfterSave sees a change from the
                // snapshot and recomputes the quotations' TJ and LJ with an empty material ID.
                this.cbxTBJCLID.SelectedValue = "";
                this.cbxLBJCLID.SelectedValue = "";
                this.chkTZCLHQ.Value = "";
                this.chkTZWLHQ.Value = "";
                this.chkABJDHQJSBJ.Enabled = false;
                this.chkABJDHQJSBJ.Checked = false;
            }
        }


        protected void chkXSTZZDXJ_OnCheckedChanged(object sender, EventArgs e)
        {
            //取消前验证调整最低限价因子材料价格使用是否存在调整最低限价材料价格使用
            if (!this.chkXSTZZDXJ.Checked)
            {
                // Unchecking is refused while the stored row's XLXSBJFL_TZQCPBJGS still contains
                // "TZZDXJ". The check looks at the saved value under the ID in txtBJFLID, and the
                // box is re-checked.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJFL where XLXSBJFL_TZQCPBJGS like '%TZZDXJ%' and XLXSBJFL_BJFLID='{0}'", this.txtBJFLID.Text.Trim().Replace("'", "''"))))
                {
                    ShowMessage("请先取消勾选调整最低限价因子！");
                    this.chkXSTZZDXJ.Checked = true;
                }
            }
        }

        /// <summary>
        /// 显示意向价选项更改事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void chkXSYXJ_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkXSYXJ.Checked)
            {
                // Mirrors the chkXSYXJ branch in SetControlState, so the formula combo follows the
                // checkbox immediately.
                cbxYXJJCLLX.Enabled = true;
            }
            else
            {
                cbxYXJJCLLX.Enabled = false;
                cbxYXJJCLLX.SelectedValue = "";
            }
        }

        /// <summary>
        /// 记录报价材料事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void chkJLRBJCP_OnCheckedChanged(object sender, EventArgs e)
        {
            if (chkJLRBJCP.Checked)
            {
                cbxLRYZ.Enabled = true;
                cbxKJJGHJ.Enabled = true;
                cbxKJJGLM.Enabled = true;
                // Checking preselects the CPBJ and BJJE columns. Unchecking clears all three
                // view-price settings along with disabling them.
                cbxKJJGLM.SelectedValue = "CPBJ,BJJE";
            }
            else
            {
                cbxLRYZ.Enabled = false;
                cbxKJJGHJ.Enabled = false;
                cbxKJJGLM.Enabled = false;
                cbxLRYZ.SelectedValue = "";
                cbxKJJGHJ.SelectedValue = "";
                cbxKJJGLM.SelectedValue = "";
            }
        }

        /// <summary>
        /// Opens the factor list dialog BJFL_TJYZList.aspx for the saved category; SetControlState
        /// enables the button only outside the editable states.
        /// </summary>
        protected void btnTJYZ_Click(object sender, EventArgs e)
        {
            string strBJFLID = this.txtBJFLID.Text.Trim();
            TPageParams m_PageParams = new TPageParams();
            m_PageParams.UrlPath = "BJFL_TJYZList.aspx";
            m_PageParams.AddString("BJFLID", strBJFLID);
            this.OpenDialog(m_PageParams);

        }
        /// <summary>
        /// 调整表价、表价0 类型变化时校验
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void OncbxTZJGBBJSelected(object sender, EventArgs e)
        {
            // In editable states, choosing "1" unchecks and disables chkTZBJBJBB, and any other
            // value re-enables it without changing its checked state.
            if (this.ControlState == TControlState.Copy || this.ControlState == TControlState.Add || this.ControlState == TControlState.Edit)
            {
                if (this.cbxTZJGBBJ.SelectedValue.Trim().Equals("1")) //不允许调整表价
                {
                    //不允许调整表价，报价不允许调整表价不相同
                    this.chkTZBJBJBB.Checked = false;
                    this.chkTZBJBJBB.Enabled = false;
                }
                else
                {
                    this.chkTZBJBJBB.Enabled = true;
                }
            }
        }

    }
}
