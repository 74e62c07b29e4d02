/*
 * Edits the quote-configuration record of one module, loaded by the key XLXSBJPZ_MDID, on a
 * single-card page whose module selector cbxMDID is locked after load. The selected module decides
 * which option rows, checkboxes and client-side div blocks are shown, which lookup queries fill
 * the combo boxes, and which save rules apply. Page_Load sets the page parameters and then calls
 * InitPage, and the overridden hooks (LoadRecord, SetComboxItems, SetControlState, DataLogicValid
 * and the save and delete hooks) tailor the base card behaviour. Two hidden fields hold comma
 * lists of option keys; each checkbox handler edits its list and then SetMXKXX or SetPLTJKXX
 * redraws the boxes from it. Saving stamps the current user and time, and saves and deletes both
 * notify the cache that table XLXSBJPZ changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Dialog;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;


namespace BraraRia.CableSalesQuote
{

    /// <summary>
    /// Card page for quote configuration; the protected fields are the server controls declared in
    /// the markup, and the only other state is the entity object handed to the base class as
    /// CurEntity.
    /// </summary>
    public class XSBJYWPZInfo : SingleCardBase
    {
        protected gtLabel GtLabel1;
        protected gtComboBox cbxMDID;
        protected gtLabel GtLabel2;
        protected gtCheckedDropDownList cbx1;
        /// <summary>
        /// Header cell whose inline width SetControlState sets per module: 150px for 100860000,
        /// 110px for 100860061, and left untouched for every other module.
        /// </summary>
        protected HtmlTableCell tdWid;
        protected gtLabel GtLabel8;
        protected gtComboBox cbxKHJSLY;
        protected gtCheckBox chkKHBT;
        protected gtLabel GtLabel3;
        protected gtComboBox cbxXMJSLY;
        protected gtCheckBox chkXMBT;
        protected gtLabel GtLabelKHYQ;
        protected gtComboBox cbxXZKHYQ;
        protected gtLabel GtLabelXMYQ;
        protected gtComboBox cbxXZXMYQ;
        protected gtCheckBox chkSQXMBAGL;
        protected gtLabel lblMRXLBZ;
        protected gtComboBox cbxMRXLBZID;
        protected gtLabel lblMRDYDJ;
        protected gtComboBox cbxMRDYDJ;
        protected gtLabel GtLabelJCJLDWS;
        /// <summary>
        /// Multi-select list of base measuring units; when any selected value contains "自定义",
        /// txtZDYJLDWS becomes editable, otherwise that text box is cleared and disabled.
        /// </summary>
        protected gtCheckedDropDownList cbxJCJLDWS;
        protected gtLabel GtLabelZDYJLDWS;
        protected gtTextBox txtZDYJLDWS;
        protected gtLabel GtLabelBJSFTJFS;
        protected gtComboBox cbxBJSFTJFS;
        protected gtLabel GtLabel25;
        protected gtComboBox cbxBJXFTJFS;
        protected HtmlTableRow trHG1;
        protected gtCheckBox chkSJJLYBJCP;
        protected gtCheckBox chkXSCPML;
        protected HtmlTableRow trHG2;
        protected gtCheckBox chkBQKTZZDXJ;
        protected gtCheckBox chkBQKTZBJ;
        protected HtmlTableRow txttr1;
        protected gtLabel lblFZCZYZ;
        protected gtComboBox cbxFZCHYZZ;
        protected gtButton btnBZTXS;
        protected HtmlTableRow trHG3;
        protected gtLabel lblMXKXX;
        protected gtCheckBox chkZJBJ;
        protected gtCheckBox chkWJDR;
        protected gtCheckBox chkFZDR;
        protected HtmlTableRow trHG4;
        protected gtCheckBox chkQDDR;
        protected gtCheckBox chkWLDR;
        protected gtCheckBox chkWBBJD;
        protected HtmlTableRow trHG5;
        protected gtCheckBox chkWBPIC;
        protected gtCheckBox chkGSDR;
        protected gtCheckBox chkHTDR;
        protected HtmlTableRow tr1;
        protected gtCheckBox chkWXCJD;
        protected gtCheckBox chkGWCP;
        protected gtCheckBox chkBYDCP;
        protected HtmlTableRow trHG8;
        protected gtLabel lblPLTJKXX;
        protected gtCheckBox chkBJSSWR;
        protected gtCheckBox chkBJXF;
        protected gtCheckBox chkBJSF;
        protected HtmlTableRow trHG6;
        protected gtLabel lblZCFJGS;
        protected gtTextBox txtZCFJGS;
        protected HtmlTableRow trHG7;
        protected gtLabel lblAJGBLR;
        protected gtCheckBox chkXHJQSX;
        protected gtCheckBox chkGGJQSX;
        protected gtCheckBox chkMRGXLR;
        protected HtmlTableRow trHG19;
        protected gtLabel lblBMYSLIST;
        /// <summary>
        /// Coding-element list whose three items SetComboxItems adds only when the module is
        /// 100860000 or 100860061.
        /// </summary>
        protected gtCheckedDropDownList cbxBMYSLIST;
        protected gtLabel lblSJY;
        /// <summary>
        /// Role list filled with the same ROLE rows as cbxXJY and cbxHJY when the module is
        /// 100860000; DataLogicValid rejects any role present in two of these three lists.
        /// </summary>
        protected gtCheckedDropDownList cbxSJY;
        protected HtmlTableRow trHG21;
        protected gtLabel lblXJY;
        protected gtCheckedDropDownList cbxXJY;
        protected gtLabel lblHJY;
        protected gtCheckedDropDownList cbxHJY;
        protected gtLabel GtLabel4;
        protected gtCheckedDropDownList cbxCLYLZJFS;
        protected gtLabel lblTBJCLID;
        protected gtComboBox cbxTBJCLID;
        protected gtLabel lblLBJCLID;
        protected gtComboBox cbxLBJCLID;
        protected gtLabel GtLabel27;
        protected gtCheckedDropDownList cbxTJBXYGHJGML;
        protected gtLabel lblCPLJGS;
        protected gtComboBox cbxCPLJGS;
        protected gtCheckBox chkJGBMRBSX;
        protected gtCheckBox chkJLDW;
        protected gtCheckBox chkJGBJJFP;
        protected gtCheckBox chkALMXZBJCL;
        protected gtLabel lblYJTZRYLIST;
        protected gtCheckedDropDownList cbxYJTZRYLIST;
        protected gtLabel lblWBPPZXSX;
        protected gtComboBox cbxWBPPZXSX;
        protected gtLabel lblKSDREJCD;
        protected gtComboBox cbxKSDREJCD;
        protected gtCheckBox chkQYBJCPFZJS;
        protected gtCheckBox chkTHSFTGKBXH;
        protected gtLabel GtLabelDZBM;
        /// <summary>
        /// Department list; in edit states it offers only rows of BM whose BM_TYBZ is not 'Y',
        /// while browse mode lists every department.
        /// </summary>
        protected gtCheckedDropDownList cbxZDBMIDS;
        protected gtLabel lblZDR;
        /// <summary>
        /// Staff list keyed by RSRYJBXX_GH; SetComboxItems fills it, and OncbxZDBMIDS_SelectChanged
        /// refills it when the department choice changes.
        /// </summary>
        protected gtCheckedDropDownList cbxZDRGHS;
        protected gtLabel GtLabel41;
        protected gtComboBox cbxMRZDR;
        protected gtLabel lblSYBJFL;
        /// <summary>
        /// Multi-select category list; for module 102373000 it is mirrored to and from the
        /// single-select cbxSYBJFL during load and save, and its change event fills the two factor
        /// combos.
        /// </summary>
        protected gtComboBox cbxBJFLIDS;
        protected gtCheckBox chkZDZD;
        protected gtCheckBox chkYCJGXGLM;
        protected gtLabel GtLabel42;
        /// <summary>
        /// Automatic collision-check types with codes 1 to 9 and A to F; DataLogicValid refuses any
        /// code whose matching checkbox is unchecked.
        /// </summary>
        protected gtCheckedDropDownList cbxZDZDLX;
        protected gtLabel GtLabel44;
        protected gtNumTextBox txtZDYF;
        protected gtLabel GtLabel45;
        protected gtLabel GtLabel43;
        protected gtCheckedDropDownList cbxZDQRHJ;
        protected gtLabel GtLabel46;
        protected gtCheckedDropDownList cbxBJY;
        protected gtLabel GtLabel10;
        protected gtCheckBox chkKHXSY;
        protected gtCheckBox chkKHLXRCF;
        protected gtCheckBox chkKHMCCF;
        protected gtCheckBox chkLXDHCF;
        protected gtCheckBox chkKHMCXMMCCF;
        protected gtLabel GtLabel9;
        protected gtCheckBox chkXMMCCF;
        protected gtCheckBox chkXMKHMCXZ;
        protected gtButton btnBJYXMSZ;
        protected gtCheckBox chkXMMCCZCF;
        protected gtLabel GtLabel19;
        protected gtNumTextBox txtCZCFGS;
        protected gtButton btnTSCZ;
        protected gtLabel GtLabel6;
        protected gtCheckBox chkCPCF;
        protected gtLabel GtLabel12;
        protected gtNumTextBox txtCPCFBL;
        protected gtLabel GtLabel13;
        protected gtLabel GtLabel14;
        protected gtNumTextBox txtCPCFGS;
        protected gtCheckBox chkCPSLCF;
        protected gtLabel GtLabel15;
        protected gtNumTextBox txtCPSLCFGS;
        protected gtLabel GtLabel47;
        protected gtNumTextBox txtCPSLCFBL;
        protected gtLabel GtLabel48;
        protected gtCheckBox chkJXHGGCF;
        protected gtLabel GtLabel7;
        protected gtNumTextBox txtXHGGCFBL;
        protected gtLabel GtLabel16;
        protected gtLabel GtLabel33;
        protected gtCheckedDropDownList cbxCPCFXLBZ;
        protected gtCheckBox chkCPFDCF;
        protected gtLabel GtLabel32;
        protected gtNumTextBox txtMXTMCBL;
        protected gtLabel GtLabel34;
        protected gtLabel GtLabel37;
        protected gtNumTextBox txtMXFDS;
        protected gtLabel GtLabel39;
        protected gtNumTextBox txtXYFDSCFBL;
        protected gtLabel GtLabel40;
        protected gtLabel GtLabel35;
        protected gtNumTextBox txtDYFDSCFBL;
        protected gtLabel GtLabel36;
        protected gtLabel GtLabel11;
        protected gtCheckBox chkBAXMKHMC;
        protected gtCheckBox chkBAXMMC;
        protected gtCheckBox chkBAXMXSY;
        protected gtLabel GtLabel22;
        /// <summary>
        /// Read-only copy of txtWHR shown after load; SetControlState disables it in every state.
        /// </summary>
        protected gtTextBox diyWHR;
        protected gtLabel GtLabel23;
        /// <summary>
        /// Read-only copy of datWHSJ filled in LoadRecord and always disabled.
        /// </summary>
        protected gtDateTime diyWHSJ;
        protected gtLabel GtLabel24;
        protected gtComboBox cbxXSFS;
        protected gtLabel GtLabel17;
        protected gtCheckedDropDownList cbxCPML;
        protected gtLabel Gtlabel20;
        protected gtCheckedDropDownList cbxTDTGSCLID;
        protected gtLabel Gtlabel21;
        protected gtCheckedDropDownList cbxLDTGSCLID;
        protected gtLabel Gtlabel38;
        protected gtComboBox cbxZBLRGS;
        protected gtLabel GtLabel26;
        /// <summary>
        /// Single-select category combo, used in place of cbxBJFLIDS for module 102373000; its
        /// first item is blank.
        /// </summary>
        protected gtComboBox cbxSYBJFL;
        protected gtLabel GtLabel28;
        protected gtComboBox cbxSYJGB;
        protected gtLabel GtLabel31;
        protected gtComboBox cbxWXHYJGBID;
        protected gtLabel GtLabel29;
        protected gtComboBox cbxBBYSXH;
        protected gtLabel GtLabel30;
        protected gtComboBox cbxMRJSFS;
        protected gtLabel txtYZBLYZ;
        /// <summary>
        /// Factor combo filled together with cbxKSDYZ from the factors of the chosen category in
        /// cbxBJFLIDS_SelectedIndexChanged.
        /// </summary>
        protected gtComboBox cbxTZBLYZ;
        protected gtLabel lblTZBLYZZLX;
        protected gtComboBox cbxTZBLYZZLX;
        protected gtLabel txtKSDYZ;
        protected gtComboBox cbxKSDYZ;
        protected gtLabel lblKSDYZZLX;
        protected gtComboBox cbxKSDYZZLX;
        protected gtCheckBox chkTBFKZ3BB;
        protected gtCheckBox chkFKSZDSCGCXM;
        protected gtLabel lblWLQSTZBM;
        protected gtCheckedDropDownList cbxWLQSTZBM;
        protected gtLabel lblWLQSTZR;
        protected gtCheckedDropDownList cbxWLQSTZR;
        protected gtLabel lblJGPSTZBM;
        protected gtCheckedDropDownList cbxJGPSTZBM;
        protected gtLabel lblJGPSTZR;
        protected gtCheckedDropDownList cbxJGPSTZR;
        protected gtCheckBox chkYXTZCZBFZR;
        protected gtLabel GtLabel18;
        /// <summary>
        /// Cell holding the maintainer field; its width is 312px, 286px or 224px depending on the
        /// module.
        /// </summary>
        protected HtmlTableCell tdWHR;
        /// <summary>
        /// Maintainer name, overwritten with tSession.UserName on new, copy and before every save,
        /// so any typed value is replaced.
        /// </summary>
        protected gtTextBox txtWHR;
        protected gtLabel GtLabel5;
        protected gtDateTime datWHSJ;
        /// <summary>
        /// Holds tSession.UserId, set at the same three points as txtWHR so that name and id always
        /// come from the same session.
        /// </summary>
        protected HiddenField txtWHRID;
        /// <summary>
        /// Module key LoadRecord uses on postbacks instead of the page parameter; AfterSave
        /// refreshes it with the saved cbxMDID value so later reloads fetch the saved record.
        /// </summary>
        protected HiddenField txtOLDMDID;
        /// <summary>
        /// Ordered comma list of import-option keys such as "WJDR,ZJBJ"; the position of a key
        /// decides the circled number SetMXKXX appends to its checkbox text.
        /// </summary>
        protected HiddenField txtXZMXKXX;
        /// <summary>
        /// Comma list of the keys BJSSWR, BJXF and BJSF; only membership matters, so order has no
        /// effect on the checkboxes.
        /// </summary>
        protected HiddenField txtPLTJKXX;

        /// <summary>
        /// Typed access to the page's master; the cast throws InvalidCastException if the master
        /// page is not a MasterSingleCard.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)((System.Web.UI.Page)this).Master; }
        }
        /// <summary>
        /// Entity instance passed to the base class as CurEntity; LoadRecord adds the XLXSBJPZ_MDID
        /// key to its Param collection before loading.
        /// </summary>
        private SalesQuoteConfig entity = new SalesQuoteConfig();      

        /// <summary>
        /// Sets the page identity and size, disables the attach, insert, copy and delete buttons,
        /// fills the module list on the first request only, and finally calls InitPage after every
        /// setting is in place.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //请修改以下参数内容
            //请指定当前UMID(必要参数)
            this.UMID = 100860062;
            //请指定UM名称(必要参数)
            this.UMName = "销售报价业务配置";
            //请指定页面主控件(必要参数)
            this.CurMaster = this.Master;
            //请指定页面主实体对象，如果此页面不基于实体操作，请将此句事代码去掉(必要参数)
            this.CurEntity = entity;
            //请指定页面默认窗口宽度(必要参数)
            this.PageHeight = 500;
            this.PageWidth = 700;
            // The four master buttons are disabled on every request, so records can only be viewed
            // and edited, never added, copied, deleted or given attachments from this card.
            Master.EnableAttachBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            // InitControl fills cbxMDID and cbxCPCFXLBZ only on the first request; postbacks keep
            // the items already present on the controls.
            if (!this.IsPostBack)
            {
                //1.请初始化空间及默认值               
                this.InitControl();
            }
            // The page parameter is read on every request, including postbacks, so opening the
            // card for module 100860068 always retitles it and raises its height from 500 to 550
            // before InitPage runs.
            if (PageParam.GetRTrimString("XLXSBJPZ_MDID").Trim().Equals("100860068"))
            {
                this.Page.Title = "撞单分析";
                this.PageHeight = 550;
                this.PageWidth = 700;
            }
            //上述参数调整完毕，请调用方法InitPage();
            this.InitPage();
        }
        /// <summary>
        /// 公用加载修改记录方法
        /// 业务重载方法，在此方法中写好要传入的参数
        /// </summary>
        protected override void LoadRecord()
        {
            // On the first request the key comes from the page parameter; on a postback it comes
            // from the hidden txtOLDMDID, which AfterSave keeps in step with the last saved
            // module.
            if (!IsPostBack)
                base.CurEntity.Param.Add("XLXSBJPZ_MDID", PageParam.GetRTrimString("XLXSBJPZ_MDID").Trim());
            else
                base.CurEntity.Param.Add("XLXSBJPZ_MDID", this.txtOLDMDID.Value);
            // The base load fills the bound controls, so the copies, option lists and category
            // mirror below must come after it to see the loaded values.
            base.LoadRecord();
            // diyWHR and diyWHSJ mirror the loaded maintainer fields for display only; both are
            // disabled in SetControlState.
            this.diyWHR.Text = this.txtWHR.Text; //不允许用户修改
            this.diyWHSJ.Text = this.datWHSJ.Text;
            // Both calls rebuild checkbox state from the hidden list fields just loaded; each
            // returns without change when its list is empty.
            SetMXKXX();
            SetPLTJKXX();
            // For module 102373000 the editable single-select cbxSYBJFL takes its value from
            // cbxBJFLIDS; Master_BeforeSaveAction copies it back the other way before saving.
            if (this.cbxMDID.SelectedValue.Equals("102373000"))
                this.cbxSYBJFL.SelectedValue = this.cbxBJFLIDS.SelectedValue;
        }
        /// <summary>
        /// After the base has prepared a new record, stamps the current user and time and resets
        /// the two required-field checkboxes, the category-calculation checkbox and the project
        /// source combo.
        /// </summary>
        protected override void OnNewRecorder()
        {
            base.OnNewRecorder();
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);

            this.chkKHBT.Checked = false;
            this.chkXMBT.Checked = false;
            this.chkQYBJCPFZJS.Checked = false;

            // Empty string selects the blank first item that SetComboxItems adds to cbxXMJSLY.
            this.cbxXMJSLY.SelectedValue = "";            
        }

        /// <summary>
        /// A copied record gets the current user and time rather than those of the source record.
        /// </summary>
        protected override void OnCopyRecorder()
        {
            base.OnCopyRecorder();
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
        }

        /// <summary>
        /// Checks, in order, that the inquiry, review and check role lists do not share a role,
        /// that a module is set, that material-append codes are compatible, that module 100452001
        /// has a category, that copper and aluminium materials differ and that collision types
        /// match their checkboxes; it returns false on the first failure after showing its message,
        /// and otherwise defers to the base check.
        /// </summary>
        protected override bool DataLogicValid()
        {
            // Role overlap is tested by exact string match of comma-split entries; an empty list
            // splits into one empty entry, which matches nothing unless the other list also
            // contains an empty entry.
            if (!cbxSJY.SelectedValue.ToString().Trim().Equals(""))
            {
                // Example: cbxXJY "R1,R2" and cbxSJY "R2" share "R2", so the loop below stops at
                // the second entry and returns false.
                string[] XJYlist = this.cbxXJY.SelectedValue.ToString().Trim().Split(',');
                string[] SJYlist = this.cbxSJY.SelectedValue.ToString().Trim().Split(',');
                List<string> list2 = new List<string>(SJYlist);
                for (int i = 0; i < XJYlist.Length; i++)
                {
                    if (list2.Contains(XJYlist[i]))
                    {
                        ShowMessage("询价员和审价员包含同一角色，不允许保存！");
                        return false;
                    }
                }
                // With a review list present, the check list is compared against both the inquiry
                // and review lists; each entry of cbxHJY is tested against the inquiry list first.
                if (!cbxHJY.SelectedValue.ToString().Trim().Equals(""))
                {
                    List<string> list1 = new List<string>(XJYlist);
                    string[] HJYlist = this.cbxHJY.SelectedValue.ToString().Trim().Split(',');

                    for (int j = 0; j < HJYlist.Length; j++)
                    {
                        if (list1.Contains(HJYlist[j]))
                        {
                            ShowMessage("询价员和核价员包含同一角色，不允许保存！");
                            return false;
                        }
                        if (list2.Contains(HJYlist[j]))
                        {
                            ShowMessage("审价员和核价员包含同一角色，不允许保存！");
                            return false;
                        }
                    }
                }             
            }
            else if (!cbxHJY.SelectedValue.ToString().Trim().Equals(""))
            {
                // Reached only when the review list is empty and the check list is not, so only
                // the inquiry and check lists need comparing.
                string[] XJYlist = this.cbxXJY.SelectedValue.ToString().Trim().Split(',');
                string[] HJYlist = this.cbxHJY.SelectedValue.ToString().Trim().Split(',');
                List<string> list1 = new List<string>(HJYlist);
                for (int i = 0; i < XJYlist.Length; i++)
                {
                    if (list1.Contains(XJYlist[i]))
                    {
                        ShowMessage("询价员和核价员包含同一角色，不允许保存！");
                        return false;
                    }
                }
            }
            // cbxMDID is locked in SetControlState, so an empty module means the record was loaded
            // without one.
            if (this.cbxMDID.SelectedValue.Trim().Trim().Equals(""))
            {
                ShowMessage("模块不允许为空！");
                return false;
            }
            // Module 100860064 skips the material-append rule; its branch is deliberately empty so
            // the else carries the rule for every other module.
            if (this.cbxMDID.SelectedValue.Trim().Equals("100860064"))
            {

            }
            else
            {
                // Codes are the single characters "0" to "3", so Contains on the comma list tests
                // membership; for example "0,2" holds "2" and "0" and is rejected, while "2,3"
                // passes both rules.
                if (this.cbxCLYLZJFS.SelectedValue.Trim().Contains("2") && (this.cbxCLYLZJFS.SelectedValue.Trim().Contains("0")
                    || this.cbxCLYLZJFS.SelectedValue.Trim().Contains("1")))
                {
                    ShowMessage("材料用量追加方式2不能和0、1同时存在！");
                    return false;
                }
                if (this.cbxCLYLZJFS.SelectedValue.Trim().Contains("3") && (this.cbxCLYLZJFS.SelectedValue.Trim().Contains("0")
                    || this.cbxCLYLZJFS.SelectedValue.Trim().Contains("1")))
                {
                    ShowMessage("材料用量追加方式3不能和0、1同时存在！");
                    return false;
                }
            }
            // Module 100452001 needs at least one entry in cbxBJFLIDS before saving.
            if (this.cbxMDID.SelectedValue.Trim().Equals("100452001"))
            {
                if (this.cbxBJFLIDS.SelectedValue.Trim().Equals(""))
                {
                    ShowMessage("适用报价分类不允许为空！");
                    return false;
                }
            }
            // Both material combos share the same item list, so choosing the same material in both
            // is possible and is refused here; a blank in either skips the check.
            if (!this.cbxTBJCLID.SelectedValue.Equals("") && !this.cbxLBJCLID.SelectedValue.Trim().Equals(""))
            {
                if (this.cbxTBJCLID.SelectedValue.Trim().Equals(this.cbxLBJCLID.SelectedValue.Trim()))
                {
                    ShowMessage("铜报价材料和铝报价材料不允许一致！");
                    return false;
                }
            }
            // Each unchecked collision checkbox adds its code and label to the dictionary, so the
            // dictionary holds exactly the types that must not appear in cbxZDZDLX; code "F" has
            // no checkbox and is never added.
            Dictionary<string, string> Dic_CFList = new Dictionary<string, string>();
            if (!this.chkKHXSY.Checked) { Dic_CFList.Add("1", "客户+销售员相撞"); }
            if (!this.chkKHMCCF.Checked) { Dic_CFList.Add("2", "客户名称重复"); }
            if (!this.chkXMMCCF.Checked) { Dic_CFList.Add("3", "项目名称重复"); }
            if (!this.chkXMMCCZCF.Checked) { Dic_CFList.Add("4", "项目名称词组重复"); }
            if (!this.chkCPCF.Checked) { Dic_CFList.Add("5", "产品重复"); }
            if (!this.chkCPSLCF.Checked) { Dic_CFList.Add("6", "产品+数量重复"); }
            if (!this.chkJXHGGCF.Checked) { Dic_CFList.Add("7", "仅型号规格重复"); }
            if (!this.chkBAXMKHMC.Checked) { Dic_CFList.Add("8", "备案项目客户名称重复"); }
            if (!this.chkBAXMMC.Checked) { Dic_CFList.Add("9", "备案项目名称重复"); }
            if (!this.chkBAXMXSY.Checked) { Dic_CFList.Add("A", "备案项目名称+销售员重复"); }
            if (!this.chkXMKHMCXZ.Checked) { Dic_CFList.Add("B", "项目与客户名称相撞"); }
            if (!this.chkKHLXRCF.Checked) { Dic_CFList.Add("C", "客户联系人重复"); }
            if (!this.chkLXDHCF.Checked) { Dic_CFList.Add("D", "客户电话重复"); }
            if (!this.chkCPFDCF.Checked) { Dic_CFList.Add("E", "按产品个数区间+分段重复率查产品重复"); }
            string NotCFList = string.Empty;

            // Every disallowed code found in the selection adds its label followed by "、", and the
            // message strips the final "、".
            foreach (String key in Dic_CFList.Keys)
            {
                // Wrapping the list in commas makes whole-code matching work at the ends; for
                // example "1,2" becomes ",1,2,", so with chkKHMCCF unchecked the key "2" matches
                // ",2," and the save is refused.
                string CFList = "," + this.cbxZDZDLX.SelectedValue.Trim() + ",";
                if (CFList.Contains("," + key + ","))
                {
                    NotCFList += Dic_CFList[key] + "、";
                }
            }
            if (!NotCFList.Equals(""))
            {
                ShowMessage("自动撞单类型不允许选择未勾选的" + NotCFList.TrimEnd('、') + "!");
                return false;
            }
            // All rules here passed, so the result is whatever the base validation returns.
            return base.DataLogicValid();
        }

        /// <summary>
        /// Adds nothing to the base check; deletion is already blocked in the UI by disabling the
        /// delete button in Page_Load.
        /// </summary>
        protected override bool Master_BeforeDeleteAction(object sender, EventArgs e)
        {
            return base.Master_BeforeDeleteAction(sender, e);
        }

        /// <summary>
        /// Stamps the saving user and time before the base save so they are stored with the record,
        /// whatever the user typed or the form loaded.
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            this.txtWHR.Text = tSession.UserName;
            this.txtWHRID.Value = tSession.UserId;
            this.datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now);
            // Module 102373000 edits the category in cbxSYBJFL, so its value is copied into
            // cbxBJFLIDS before the base save runs.
            if (this.cbxMDID.SelectedValue.Equals("102373000"))
                this.cbxBJFLIDS.SelectedValue = this.cbxSYBJFL.SelectedValue;
            return base.Master_BeforeSaveAction(sender, e);
        }

        /// <summary>
        /// Runs the base state logic first, then locks the module and maintainer fields, toggles
        /// the edit-only controls, hides option rows by module and sets column widths by module.
        /// </summary>
        protected override void SetControlState()
        {
            base.SetControlState();
            // The module is the record key chosen by the caller, so it is never editable here.
            cbxMDID.Enabled = false;
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
            diyWHR.Enabled = false;
            diyWHSJ.Enabled = false;
            // In Add, Copy and Edit states the configuration controls are enabled and the three
            // dialog buttons disabled; every other state, such as browsing, reverses both, so the
            // dialogs open only from a record that is not being edited.
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy || ControlState == TControlState.Edit)
            {
                this.cbxBJFLIDS.Enabled = true;
                this.cbxKHJSLY.Enabled = true;
                this.chkKHBT.Enabled = true;
                this.cbxXZKHYQ.Enabled = true;
                this.cbxXMJSLY.Enabled = true;
                this.chkXMBT.Enabled = true;
                this.cbxXZXMYQ.Enabled = true;
                cbxCLYLZJFS.Enabled = true;
                chkALMXZBJCL.Enabled = true;
                cbxZDBMIDS.Enabled = true;
                cbxZDRGHS.Enabled = true;
                this.btnTSCZ.Enabled = false;
                this.btnBJYXMSZ.Enabled = false;
                this.btnBZTXS.Enabled = false;
                // Same rule as cbxJCJLDWS_SelectedIndexChanged, repeated here so the custom-unit
                // box matches the loaded selection when editing starts.
                if (this.cbxJCJLDWS.SelectedValue.Trim().Contains("自定义"))
                {
                    this.txtZDYJLDWS.Enabled = true;
                }
                else
                {
                    this.txtZDYJLDWS.Text = "";
                    this.txtZDYJLDWS.Enabled = false;
                }
            }
            else
            {
                // Outside the edit states every configuration control is read-only and the dialog
                // buttons become usable.
                this.cbxBJFLIDS.Enabled = false;
                this.cbxKHJSLY.Enabled = false;
                this.chkKHBT.Enabled = false;
                this.cbxXZKHYQ.Enabled = false;
                this.cbxXMJSLY.Enabled = false;
                this.chkXMBT.Enabled = false;
                this.cbxXZXMYQ.Enabled = false;
                this.cbxCLYLZJFS.Enabled = false;
                this.chkALMXZBJCL.Enabled = false;
                cbxZDBMIDS.Enabled = false;
                cbxZDRGHS.Enabled = false;
                btnTSCZ.Enabled = true;
                btnBJYXMSZ.Enabled = true;
                btnBZTXS.Enabled = true;
            }
            // For module 100860000, hides the ZCFJGS field and its row and shows the two role
            // rows; chkGWCP and chkBYDCP depend on whether modules 102591003 and 102591004 are
            // active according to TableCache.DSActiveModule.
            if (this.cbxMDID.SelectedValue.Equals("100860000"))
            {
                lblZCFJGS.Visible = false;
                txtZCFJGS.Visible = false;
                trHG6.Visible = false;
                trHG19.Visible = true;
                trHG21.Visible = true;
                // The two checkboxes follow module activation on every call, so enabling or
                // disabling those modules changes the card without editing this page.
                if (TableCache.DSActiveModule.IsActiveModule(102591003))
                {
                    chkGWCP.Visible = true;
                }
                else
                {
                    chkGWCP.Visible = false;
                }
                if (TableCache.DSActiveModule.IsActiveModule(102591004))
                {
                    chkBYDCP.Visible = true;
                }
                else
                {
                    chkBYDCP.Visible = false;
                }
            }
            // Module 100860061 hides most quote-form options: project filing, copy reset, import
            // options, batch adjustment options, role lists and their rows.
            if (this.cbxMDID.SelectedValue.Equals("100860061"))
            {
                chkSQXMBAGL.Visible = false;
                txttr1.Visible = false;
                chkSJJLYBJCP.Visible = false;
                lblFZCZYZ.Visible = false;
                cbxFZCHYZZ.Visible = false;
                chkXSCPML.Visible = false;
                chkBQKTZZDXJ.Visible = false;
                chkBQKTZBJ.Visible = false;
                lblAJGBLR.Visible = false;
                chkXHJQSX.Visible = false;
                chkGGJQSX.Visible = false;
                chkMRGXLR.Visible = false;
                // The two adjustment-method combos stay visible for this module but cannot be
                // changed.
                cbxBJXFTJFS.Enabled = false;
                cbxBJSFTJFS.Enabled = false;
                lblMRXLBZ.Visible = false;
                cbxMRXLBZID.Visible = false;
                lblMRDYDJ.Visible = false;
                cbxMRDYDJ.Visible = false;
                chkZJBJ.Visible = false;
                chkWJDR.Visible = false;
                chkFZDR.Visible = false;
                chkQDDR.Visible = false;
                chkWLDR.Visible = false;
                chkWBBJD.Visible = false;
                chkWXCJD.Visible = false;
                chkGWCP.Visible = false;
                chkBYDCP.Visible = false;
                chkWBPIC.Visible = false;
                chkGSDR.Visible = false;
                chkHTDR.Visible = false;
                lblMXKXX.Visible = false;
                chkBJSSWR.Visible = false;
                chkBJXF.Visible = false;
                chkBJSF.Visible = false;
                lblPLTJKXX.Visible = false;

                // Rows are hidden as well as their controls so no empty table rows remain in the
                // layout.
                trHG1.Visible = false;
                trHG2.Visible = false;
                trHG3.Visible = false;
                trHG4.Visible = false;
                trHG5.Visible = false;
                trHG7.Visible = false;
                trHG8.Visible = false;
                trHG19.Visible = false;
                trHG21.Visible = false;

                lblXJY.Visible = false; lblSJY.Visible = false; lblHJY.Visible = false;
                cbxXJY.Visible = false; cbxSJY.Visible = false; cbxHJY.Visible = false;
            }
            // When the display mode value is "1", the product catalogue list is disabled; unlike
            // OncbxXSFS_SelectChanged, this does not clear its selection.
            if (cbxXSFS.SelectedValue.Trim().Equals("1") )
            {
                cbxCPML.Enabled = false;
            }
            // Column widths differ by module: 100860000 uses 150px, 312px and a 281-pixel
            // selector, 100860061 uses 110px, 286px and 254, and every other module keeps tdWid as
            // is with 224px and 190.
            if (this.cbxMDID.SelectedValue.Equals("100860000"))
            {
                tdWid.Style["width"] = "150px";
                tdWHR.Style["width"] = "312px";
                this.cbxMDID.Width = 281;
            }
            else if (this.cbxMDID.SelectedValue.Equals("100860061"))
            {
                tdWid.Style["width"] = "110px";
                tdWHR.Style["width"] = "286px";
                this.cbxMDID.Width = 254;
            }
            else
            {
                tdWHR.Style["width"] = "224px";
                this.cbxMDID.Width = 190;
            }
        }
        /// <summary>
        /// Records the module just saved in txtOLDMDID so that reloads on later postbacks use it as
        /// the key in LoadRecord.
        /// </summary>
        protected override void AfterSave(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterSave(db, ref ActionIsDone);
            this.txtOLDMDID.Value = this.cbxMDID.SelectedValue.Trim();
        }

        /// <summary>
        /// No extra work after delete; the cache notice is sent in Master_AfterSaveAction and
        /// Master_AfterDeleteAction instead.
        /// </summary>
        protected override void AfterDelete(TDatabase db, ref bool ActionIsDone)
        {
            base.AfterDelete(db, ref ActionIsDone);
        }

        /// <summary>
        /// Fills every combo except the module list, reading cbxMDID and ControlState to choose
        /// module-specific lists and whether disabled departments, staff and categories are
        /// offered; it ends by calling the base method.
        /// </summary>
        protected override void SetComboxItems()
        {
            // All lookup queries in this method run on the database named "DBERP" through one
            // SqlBuilder, which is cleared before each new statement.
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DB);

            // Each fixed list is cleared before its items are added, so repeated calls do not
            // duplicate entries; a blank first item means "no choice".
            cbxMRZDR.ClearItems();
            cbxMRZDR.Items.Add(new ListItem("", ""));
            cbxMRZDR.Items.Add(new ListItem("尺重表负责人", "1"));
            cbxMRZDR.Items.Add(new ListItem("产品目录负责人", "2"));

            cbxKHJSLY.ClearItems();
            cbxKHJSLY.Items.Add(new ListItem("", ""));
            cbxKHJSLY.Items.Add(new ListItem("客户", "KH"));
            cbxKHJSLY.Items.Add(new ListItem("售前客户", "KHXX"));
            cbxXZKHYQ.ClearItems();
            cbxXZKHYQ.Items.Add(new ListItem("报价前维护", "Q"));
            cbxXZKHYQ.Items.Add(new ListItem("报价后维护", "H"));

            cbxXMJSLY.ClearItems();
            cbxXMJSLY.Items.Add(new ListItem("", ""));
            cbxXMJSLY.Items.Add(new ListItem("售前项目", "YXXM"));
            cbxXZXMYQ.ClearItems();
            cbxXZXMYQ.Items.Add(new ListItem("报价前维护", "Q"));
            cbxXZXMYQ.Items.Add(new ListItem("报价后维护", "H"));

            // The coding-element list is rebuilt only for modules 100860000 and 100860061; for
            // other modules its items are left as they were.
            if (this.cbxMDID.SelectedValue.Trim().Equals("100860000")
                || this.cbxMDID.SelectedValue.Trim().Equals("100860061"))
            {
                this.cbxBMYSLIST.ClearItems();
                this.cbxBMYSLIST.Items.Add(new ListItem("项目所在地简称", "XZQHID"));
                this.cbxBMYSLIST.Items.Add(new ListItem("报价分类特征码", "BJFLTZM"));
                this.cbxBMYSLIST.Items.Add(new ListItem("销售单位编码", "SYDWID"));
            }

            // The codes 1 to 9 and A to F here must match the keys DataLogicValid builds from the
            // collision checkboxes; "F" has no checkbox there.
            cbxZDZDLX.ClearItems();
            cbxZDZDLX.Items.Add(new ListItem("客户+销售员相撞", "1"));
            cbxZDZDLX.Items.Add(new ListItem("客户名称重复", "2"));
            cbxZDZDLX.Items.Add(new ListItem("项目名称重复", "3"));
            cbxZDZDLX.Items.Add(new ListItem("项目名称词组重复", "4"));
            cbxZDZDLX.Items.Add(new ListItem("产品重复", "5"));
            cbxZDZDLX.Items.Add(new ListItem("产品+数量重复", "6"));
            cbxZDZDLX.Items.Add(new ListItem("仅型号规格重复", "7"));
            cbxZDZDLX.Items.Add(new ListItem("备案项目客户名称重复", "8"));
            cbxZDZDLX.Items.Add(new ListItem("备案项目名称重复", "9"));
            cbxZDZDLX.Items.Add(new ListItem("备案项目名称+销售员重复", "A"));
            cbxZDZDLX.Items.Add(new ListItem("项目与客户名称相撞", "B"));
            cbxZDZDLX.Items.Add(new ListItem("客户联系人重复", "C"));
            cbxZDZDLX.Items.Add(new ListItem("客户电话重复", "D"));
            cbxZDZDLX.Items.Add(new ListItem("按产品个数区间+分段重复率查产品重复", "E"));
            cbxZDZDLX.Items.Add(new ListItem("客户名称、项目名称重复", "F"));

            // Two criteria with codes "1" and "2".
            cbxBJY.ClearItems();
            cbxBJY.Items.Add(new ListItem("客户+销售员相同", "1"));
            cbxBJY.Items.Add(new ListItem("销售员相同", "2"));
            cbxBJY.ShowValue = false; 
            
            // Items come from WorkFlowUtils for the workflow code "XLXSBJ_BJD".
            WorkFlowUtils.SetCheckedDropDownList_WFPROC("XLXSBJ_BJD", cbxZDQRHJ);

            // Stored values equal the display text except "卷(百米)", whose value is "卷"; the "自定义"
            // entry enables txtZDYJLDWS.
            cbxJCJLDWS.ClearItems();
            cbxJCJLDWS.Items.Add(new ListItem("M", "M"));
            cbxJCJLDWS.Items.Add(new ListItem("Km", "Km"));
            cbxJCJLDWS.Items.Add(new ListItem("米", "米"));
            cbxJCJLDWS.Items.Add(new ListItem("千米", "千米"));
            cbxJCJLDWS.Items.Add(new ListItem("百米", "百米"));
            cbxJCJLDWS.Items.Add(new ListItem("卷(百米)", "卷"));
            cbxJCJLDWS.Items.Add(new ListItem("Kg", "Kg"));
            cbxJCJLDWS.Items.Add(new ListItem("T", "T"));
            cbxJCJLDWS.Items.Add(new ListItem("千克", "千克"));
            cbxJCJLDWS.Items.Add(new ListItem("公斤", "公斤"));
            cbxJCJLDWS.Items.Add(new ListItem("吨", "吨"));
            cbxJCJLDWS.Items.Add(new ListItem("自定义", "自定义"));

            // Codes "0" to "3"; DataLogicValid forbids 2 or 3 together with 0 or 1 for every
            // module except 100860064.
            cbxCLYLZJFS.ClearItems();
            cbxCLYLZJFS.Items.Add(new ListItem("销售报价单明细无清单触发", "0"));
            cbxCLYLZJFS.Items.Add(new ListItem("销售价格表明细无清单触发", "1"));
            cbxCLYLZJFS.Items.Add(new ListItem("销售报价单明细无清单人为挑选触发", "2"));
            cbxCLYLZJFS.Items.Add(new ListItem("销售报价单明细无表价人为挑选触发", "3"));

            cbxWBPPZXSX.ClearItems();
            cbxWBPPZXSX.Items.Add(new ListItem("线缆销售材料清单", "A"));
            cbxWBPPZXSX.Items.Add(new ListItem("线缆销售价格表", "B"));
            cbxWBPPZXSX.Items.Add(new ListItem("先材料清单再价格表", "C"));
            cbxWBPPZXSX.Items.Add(new ListItem("先价格表再材料清单", "D"));

            cbxKSDREJCD.ClearItems();
            cbxKSDREJCD.Items.Add(new ListItem("", ""));
            cbxKSDREJCD.Items.Add(new ListItem("型号 规格/型号-电压等级 规格", "1"));

            cbxMRDYDJ.ClearItems();
            cbxMRDYDJ.Items.Add(new ListItem("", ""));
            cbxMRDYDJ.Items.Add(new ListItem("按型号规格标准匹配到的最小电压", "minDY"));

            cbxFZCHYZZ.ClearItems();
            cbxFZCHYZZ.Items.Add(new ListItem("", ""));
            cbxFZCHYZZ.Items.Add(new ListItem("复制仅重置有因素因子值", "Y"));
            cbxFZCHYZZ.Items.Add(new ListItem("复制重置所有因子值", "Z"));

            // The first row is the fixed ID 'FirstBZ' with PX 1, and XLBZ rows follow with PX 2,
            // so ordering by PX then ID keeps the fixed entry right after the blank item.
            sql.Clear();
            sql.Add(" select ID,NAME  ");
            sql.Add(" from ( ");
            sql.Add(" select 'FirstBZ' as ID,'按型号规格匹配到的第一个标准' as NAME,1 as PX ");
            sql.Add(" union all ");
            sql.Add(" select XLBZ_XLBZID as ID,XLBZ_XLBZLXMC as NAME,2 as PX ");
            sql.Add(" from XLBZ ");
            sql.Add(" where 1=1 ");
            sql.Add(" ) a ");
            sql.Add(" order by PX,ID ");
            DataSet ds = DB.OpenDataSet(sql);
            cbxMRXLBZID.ClearItems();
            cbxMRXLBZID.Items.Add(new ListItem("", ""));
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                cbxMRXLBZID.Items.Add(new ListItem(ds.Tables[0].Rows[i]["NAME"].ToString().Trim(), ds.Tables[0].Rows[i]["ID"].ToString().Trim()));
            }
            sql.Clear();
            // Quote materials whose BJHQ is '1', whose JGYBJCLID is null or a single space and
            // which are not disabled; the same rows fill the copper and aluminium combos.
            sql.Add("select XLXSBJCL_BJCLID as CODE,XLXSBJCL_BJCLMC as MESSAGE   ");
            sql.Add("   from XLXSBJCL   ");
            sql.Add("   where XLXSBJCL_BJHQ='1' and isnull(XLXSBJCL_JGYBJCLID,' ') = ' ' and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
            sql.Add("order by XLXSBJCL_BJCLID  ");
            DataSet ds1 = DB.OpenDataSet(sql);
            this.cbxTBJCLID.ClearItems();
            this.cbxLBJCLID.ClearItems();
            this.cbxTBJCLID.Items.Add(new ListItem("", ""));
            this.cbxLBJCLID.Items.Add(new ListItem("", ""));
            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
            {
                this.cbxTBJCLID.Items.Add(new ListItem(ds1.Tables[0].Rows[i]["MESSAGE"].ToString().Trim(), ds1.Tables[0].Rows[i]["CODE"].ToString().Trim()));
                this.cbxLBJCLID.Items.Add(new ListItem(ds1.Tables[0].Rows[i]["MESSAGE"].ToString().Trim(), ds1.Tables[0].Rows[i]["CODE"].ToString().Trim()));
            }
            // Only rows whose XLDTCLB_WLID equals a single space; both lists are multi-select and
            // get no blank item.
            sql.Clear();
            sql.Add("select XLDTCLB_DTCLID as CODE,XLDTCLB_WLMC as MESSAGE   ");
            sql.Add("   from XLDTCLB   ");
            sql.Add("   where 1=1 and XLDTCLB_WLID =' ' ");
            sql.Add("order by XLDTCLB_DTCLID  ");
            DataSet ds2 = DB.OpenDataSet(sql);
            this.cbxTDTGSCLID.ClearItems();
            this.cbxLDTGSCLID.ClearItems();
            for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
            {
                this.cbxTDTGSCLID.Items.Add(new ListItem(ds2.Tables[0].Rows[i]["MESSAGE"].ToString().Trim(), ds2.Tables[0].Rows[i]["CODE"].ToString().Trim()));
                this.cbxLDTGSCLID.Items.Add(new ListItem(ds2.Tables[0].Rows[i]["MESSAGE"].ToString().Trim(), ds2.Tables[0].Rows[i]["CODE"].ToString().Trim()));
            }
            // Single option "1" besides the blank item.
            this.cbxZBLRGS.ClearItems();
            this.cbxZBLRGS.Items.Add(new ListItem("", ""));
            this.cbxZBLRGS.Items.Add(new ListItem("中标金额-最低限价金额", "1"));
            DataSet ds3;
            // Browse mode also lists disabled categories, departments and staff, so stored IDs of
            // entries disabled later still match an item; edit mode offers only active ones.
            if (ControlState == TControlState.Browse)
            {
                sql.Clear();
                sql.Add(" select XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC from XLXSBJFL where 1=1 ");
                // Module 102373000 takes categories with MXBH 'JGB', modules 100860087 and
                // 100860088 take non-disabled categories of any MXBH, and every other module takes
                // MXBH 'JGE'.
                if (this.cbxMDID.SelectedValue.Equals("102373000"))
                    sql.Add(" and XLXSBJFL_MXBH = 'JGB' ");
                else
                    if (this.cbxMDID.SelectedValue.Equals("100860087") || this.cbxMDID.SelectedValue.Equals("100860088"))
                        sql.Add(" and isnull(XLXSBJFL_TYBZ,'N') <> 'Y' ");
                    else
                        sql.Add(" and XLXSBJFL_MXBH = 'JGE' ");
                sql.Add(" order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID");
                ds3 = DB.OpenDataSet(sql);
                this.cbxBJFLIDS.ClearItems();
                this.cbxSYBJFL.ClearItems();
                this.cbxSYBJFL.Items.Add(new ListItem("", ""));
                for (int i = 0; i < ds3.Tables[0].Rows.Count; i++)
                {
                    this.cbxBJFLIDS.Items.Add(new ListItem(ds3.Tables[0].Rows[i]["XLXSBJFL_BJFLMC"].ToString().Trim(),ds3.Tables[0].Rows[i]["XLXSBJFL_BJFLID"].ToString().Trim()));
                    this.cbxSYBJFL.Items.Add(new ListItem(ds3.Tables[0].Rows[i]["XLXSBJFL_BJFLMC"].ToString().Trim(), ds3.Tables[0].Rows[i]["XLXSBJFL_BJFLID"].ToString().Trim()));
                }
                sql.Clear();
                sql.Add("select BM_BMID,BM_MC from BM where 1=1  order by BM_BMID");
                ds3 = DB.OpenDataSet(sql);
                cbxZDBMIDS.ClearItems();
                for (int i = 0; i < ds3.Tables[0].Rows.Count; i++)
                {
                    cbxZDBMIDS.Items.Add(new ListItem(ds3.Tables[0].Rows[i]["BM_MC"].ToString().Trim(), ds3.Tables[0].Rows[i]["BM_BMID"].ToString().Trim()));
                }
                sql.Clear();
                // NAME joins three right-trimmed columns with '|' and appends "(停用)" for disabled
                // staff, for example "PY|Name|0001(停用)"; the ID is the staff number.
                sql.Add(" select RSRYJBXX_GH as ID ,");
                sql.Add(" rtrim(isNull(RSRYJBXX_PYBM,' '))||'|'||rtrim(isNULL(RSRYJBXX_RYMC,' '))||'|'||rtrim(isNUll(RSRYJBXX_GH,' '))||(case isnull(RSRYJBXX_TYBZ,'N') when 'Y' then '(停用)' else '' end) as NAME ");
                sql.Add(" from RSRYJBXX where 1= 1 ");
                // cbxZDBMIDS was cleared and refilled just above, so this filter applies only when
                // a selection is still present on it.
                if (!cbxZDBMIDS.SelectedValue.Trim().Equals(""))
                    sql.Add(" and " + CMISproDataBase.GetWhereEqual("RSRYJBXX_RZBM", cbxZDBMIDS.SelectedValue.Trim()));
                sql.Add(" order by isNull(RSRYJBXX_PYBM,' '),isnull(RSRYJBXX_TYBZ,'N'),RSRYJBXX_GH  ");
                ds3 = DB.OpenDataSet(sql);
                cbxZDRGHS.ClearItems();
                cbxYJTZRYLIST.ClearItems();
                for (int i = 0; i < ds3.Tables[0].Rows.Count; i++)
                {
                    // The person list and the notification list are filled from the same rows and
                    // so always offer the same staff.
                    cbxZDRGHS.Items.Add(new ListItem(ds3.Tables[0].Rows[i]["NAME"].ToString().Trim(),ds3.Tables[0].Rows[i]["ID"].ToString().Trim()));
                    cbxYJTZRYLIST.Items.Add(new ListItem(ds3.Tables[0].Rows[i]["NAME"].ToString().Trim(), ds3.Tables[0].Rows[i]["ID"].ToString().Trim()));
                }
            }
            else
            {
                // Edit mode drops disabled categories and, for staff, also requires RSRYJBXX_USER
                // to be 'Y'.
                sql.Clear();
                sql.Add(" select XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC from XLXSBJFL where 1=1 and isnull(XLXSBJFL_TYBZ,'N')<>'Y' ");
                if (this.cbxMDID.SelectedValue.Equals("102373000"))
                    sql.Add(" and XLXSBJFL_MXBH = 'JGB' ");
                else
                    if (this.cbxMDID.SelectedValue.Equals("100860087") || this.cbxMDID.SelectedValue.Equals("100860088"))
                        sql.Add(" and isnull(XLXSBJFL_TYBZ,'N') <> 'Y' ");
                    else
                        sql.Add(" and XLXSBJFL_MXBH = 'JGE' ");
                sql.Add(" order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID");
                ds3 = DB.OpenDataSet(sql);
                this.cbxBJFLIDS.ClearItems();
                this.cbxSYBJFL.ClearItems();
                this.cbxSYBJFL.Items.Add(new ListItem("", ""));
                for (int i = 0; i < ds3.Tables[0].Rows.Count; i++)
                {
                    this.cbxBJFLIDS.Items.Add(new ListItem(ds3.Tables[0].Rows[i]["XLXSBJFL_BJFLMC"].ToString().Trim(), ds3.Tables[0].Rows[i]["XLXSBJFL_BJFLID"].ToString().Trim()));
                    this.cbxSYBJFL.Items.Add(new ListItem(ds3.Tables[0].Rows[i]["XLXSBJFL_BJFLMC"].ToString().Trim(), ds3.Tables[0].Rows[i]["XLXSBJFL_BJFLID"].ToString().Trim()));
                }
                sql.Clear();
                sql.Add("select BM_BMID,BM_MC from BM where 1=1 and isnull(BM_TYBZ,' ')<>'Y' order by BM_BMID");
                ds3 = DB.OpenDataSet(sql);
                cbxZDBMIDS.ClearItems();
                for (int i = 0; i < ds3.Tables[0].Rows.Count; i++)
                {
                    cbxZDBMIDS.Items.Add(new ListItem(ds3.Tables[0].Rows[i]["BM_MC"].ToString().Trim(), ds3.Tables[0].Rows[i]["BM_BMID"].ToString().Trim()));
                }
                sql.Clear();
                sql.Add(" select RSRYJBXX_GH as ID ,");
                sql.Add(" rtrim(isNull(RSRYJBXX_PYBM,' '))||'|'||rtrim(isNULL(RSRYJBXX_RYMC,' '))||'|'||rtrim(isNUll(RSRYJBXX_GH,' ')) as NAME ");
                sql.Add(" from RSRYJBXX where 1= 1 and isnull(RSRYJBXX_TYBZ,' ')<>'Y' and isnull(RSRYJBXX_USER, 'N') = 'Y' ");
                if (!cbxZDBMIDS.SelectedValue.Trim().Equals(""))
                    sql.Add(" and " + CMISproDataBase.GetWhereEqual("RSRYJBXX_RZBM", cbxZDBMIDS.SelectedValue.Trim()));
                sql.Add(" order by isNull(RSRYJBXX_PYBM,' '),RSRYJBXX_GH  ");
                ds3 = DB.OpenDataSet(sql);
                cbxZDRGHS.ClearItems();
                cbxYJTZRYLIST.ClearItems();
                for (int i = 0; i < ds3.Tables[0].Rows.Count; i++)
                {
                    cbxZDRGHS.Items.Add(new ListItem(ds3.Tables[0].Rows[i]["NAME"].ToString().Trim(), ds3.Tables[0].Rows[i]["ID"].ToString().Trim()));
                    cbxYJTZRYLIST.Items.Add(new ListItem(ds3.Tables[0].Rows[i]["NAME"].ToString().Trim(), ds3.Tables[0].Rows[i]["ID"].ToString().Trim()));
                }
            }
            // Price tables with MXBH 'JGB', shown as ID, validity range and optional name joined
            // by '|'.
            sql.Clear();
            sql.Add("SELECT XLXSJGB_JGBID,XLXSJGB_YXQS,XLXSJGB_YXQZ,XLXSJGB_JGBMC from XLXSJGB ");
            sql.Add("where XLXSJGB_MXBH='JGB' ");
            sql.Add("order by XLXSJGB_JGBID");
            DataSet ds4 = DB.OpenDataSet(sql);
            cbxSYJGB.ClearItems();
            cbxWXHYJGBID.ClearItems();
            cbxSYJGB.Items.Add(new ListItem("", ""));
            cbxWXHYJGBID.Items.Add(new ListItem("", ""));
            for (int i = 0; i < ds4.Tables[0].Rows.Count; i++)
            {
                string tmpJGBID = ds4.Tables[0].Rows[i]["XLXSJGB_JGBID"].ToString().Trim();
                string tmpYXQS = ds4.Tables[0].Rows[i]["XLXSJGB_YXQS"].ToString().Trim();
                string tmpYXQZ = ds4.Tables[0].Rows[i]["XLXSJGB_YXQZ"].ToString().Trim();
                string tmpJGBMC = ds4.Tables[0].Rows[i]["XLXSJGB_JGBMC"].ToString().Trim();
                // An empty start or end date is shown as "--", so a table with ID "J01", no dates
                // and no name reads "J01|--至--".
                if (tmpYXQS.Equals("")) tmpYXQS = "--"; else tmpYXQS = CMISproConvert.ConvertDate(tmpYXQS);
                if (tmpYXQZ.Equals("")) tmpYXQZ = "--"; else tmpYXQZ = CMISproConvert.ConvertDate(tmpYXQZ);
                // The name part and its separator are added only when a name exists; both
                // price-table combos receive identical items.
                if (tmpJGBMC.Equals(""))
                    this.cbxSYJGB.Items.Add(new ListItem(tmpJGBID + "|" + tmpYXQS + "至" + tmpYXQZ, tmpJGBID));
                else
                    this.cbxSYJGB.Items.Add(new ListItem(tmpJGBID + "|" + tmpYXQS + "至" + tmpYXQZ + "|" + tmpJGBMC, tmpJGBID));
                if (tmpJGBMC.Equals(""))
                    this.cbxWXHYJGBID.Items.Add(new ListItem(tmpJGBID + "|" + tmpYXQS + "至" + tmpYXQZ, tmpJGBID));
                else
                    this.cbxWXHYJGBID.Items.Add(new ListItem(tmpJGBID + "|" + tmpYXQS + "至" + tmpYXQZ + "|" + tmpJGBMC, tmpJGBID));
            }
            // Catalogues whose CPMLLX is null or 'N' and whose BJY is 'Y'; this list has no blank
            // item.
            this.cbxCPML.ClearItems();
            sql.Clear();
            sql.Add(" select XLXSCPML_CPMLID,XLXSCPML_CPMLMC from XLXSCPML where ISNULL(XLXSCPML_CPMLLX,'N') = 'N' and XLXSCPML_BJY = 'Y' ");
            DataSet ds5 = DB.OpenDataSet(sql);
            if (ds5.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds5.Tables[0].Rows)
                {
                    this.cbxCPML.Items.Add(new ListItem(dr["XLXSCPML_CPMLMC"].ToString().Trim(), dr["XLXSCPML_CPMLID"].ToString().Trim()));
                }
            }
            // Options are read for UMID 100860000 and form 'XLBJDInfo' whatever module is
            // selected.
            sql.Clear();
            sql.Add(" select BBYS_XH,BBYS_SM from BBYS where BBYS_UMID = 100860000 and BBYS_FORMID = 'XLBJDInfo' order by BBYS_XH ");
            DataSet ds6 = DB.OpenDataSet(sql);
            cbxBBYSXH.ClearItems();
            // The blank item stores "0" rather than an empty string, unlike the other combos.
            cbxBBYSXH.Items.Add(new ListItem("", "0"));
            for (int i = 0; i < ds6.Tables[0].Rows.Count; i++)
            {
                cbxBBYSXH.Items.Add(new ListItem(ds6.Tables[0].Rows[i]["BBYS_SM"].ToString().Trim(), ds6.Tables[0].Rows[i]["BBYS_XH"].ToString().Trim()));
            }
            // Value "1" of this list disables cbxCPML both in SetControlState and in
            // OncbxXSFS_SelectChanged.
            cbxXSFS.ClearItems();
            cbxXSFS.Items.Add(new ListItem("产品用途", "1"));
            cbxXSFS.Items.Add(new ListItem("产品目录", "2"));
            cbxXSFS.ShowValue = false;
            // Upward adjustment offers multiply by (1+points%) with code UM or divide by
            // (1-points%) with code UD; the next list offers the downward pair DM and DD.
            cbxBJSFTJFS.ClearItems();
            cbxBJSFTJFS.Items.Add(new ListItem("乘以(1+点数(%))", "UM"));
            cbxBJSFTJFS.Items.Add(new ListItem("除以(1-点数(%))", "UD"));
            cbxBJSFTJFS.ShowValue = false;
            cbxBJXFTJFS.ClearItems();
            cbxBJXFTJFS.Items.Add(new ListItem("乘以(1-点数(%))", "DM"));
            cbxBJXFTJFS.Items.Add(new ListItem("除以(1+点数(%))", "DD"));
            cbxBJXFTJFS.ShowValue = false;
            // Three fixed formulas with codes "1" to "3", whose display text starts with the code.
            cbxTJBXYGHJGML.ClearItems();
            cbxTJBXYGHJGML.Items.Add(new ListItem("1|表价(出厂价)=基价(材料价)&调价", "1"));
            cbxTJBXYGHJGML.Items.Add(new ListItem("2|表价(区域价)=基价(出厂价)&调价", "2"));
            cbxTJBXYGHJGML.Items.Add(new ListItem("3|表价(现行价)=基价(出厂价+材料价价差)&调价", "3"));
            cbxTJBXYGHJGML.ShowValue = false;
            cbxCPLJGS.ClearItems();
            cbxCPLJGS.Items.Add(new ListItem("1|所依产品料价", "1"));
            cbxCPLJGS.Items.Add(new ListItem("2|所依产品料价*综合加点", "2"));
            cbxCPLJGS.Items.Add(new ListItem("3|按报价单料价加点对照表计算", "3"));
            cbxMRJSFS.ClearItems();
            cbxMRJSFS.Items.Add(new ListItem("乘以(1+加点(%))", "JD"));
            cbxMRJSFS.Items.Add(new ListItem("除以(1-扣点(%))", "KD"));
            cbxMRJSFS.Items.Add(new ListItem("1+加点之和(%)", "01"));
            cbxMRJSFS.ShowValue = false;
            // The three role lists are filled only for module 100860000, the same module for which
            // SetControlState shows their rows.
            if (this.cbxMDID.SelectedValue.Trim().Equals("100860000"))
            {
                sql.Clear();
                sql.Add("select ROID,RONAME from ROLE where ROTYBZ ='N' and ROZYJS ='N' order by ROID");
                DataSet ds7 = DB.OpenDataSet(sql);
                cbxXJY.ClearItems();
                cbxSJY.ClearItems();
                cbxHJY.ClearItems();
                for (int i = 0; i < ds7.Tables[0].Rows.Count; i++)
                {
                    cbxXJY.Items.Add(new ListItem(ds7.Tables[0].Rows[i]["RONAME"].ToString().Trim(), ds7.Tables[0].Rows[i]["ROID"].ToString().Trim()));
                    cbxSJY.Items.Add(new ListItem(ds7.Tables[0].Rows[i]["RONAME"].ToString().Trim(), ds7.Tables[0].Rows[i]["ROID"].ToString().Trim()));
                    cbxHJY.Items.Add(new ListItem(ds7.Tables[0].Rows[i]["RONAME"].ToString().Trim(), ds7.Tables[0].Rows[i]["ROID"].ToString().Trim()));
                }
            }
            // Module 100860046 gets two department and staff pairs, each staff list filtered by
            // its own department selection as in the matching change handlers.
            if (this.cbxMDID.SelectedValue.Trim().Equals("100860046"))
            {
                sql.Clear();
                sql.Add("select BM_BMID,BM_MC from BM where 1=1 and isnull(BM_TYBZ,' ')<>'Y' order by BM_BMID");
                ds3 = DB.OpenDataSet(sql);
                cbxWLQSTZBM.ClearItems();
                for (int i = 0; i < ds3.Tables[0].Rows.Count; i++)
                {
                    cbxWLQSTZBM.Items.Add(new ListItem(ds3.Tables[0].Rows[i]["BM_MC"].ToString().Trim(), ds3.Tables[0].Rows[i]["BM_BMID"].ToString().Trim()));
                }
                sql.Clear();
                sql.Add(" select RSRYJBXX_GH as ID ,");
                sql.Add(" rtrim(isNull(RSRYJBXX_PYBM,' '))||'|'||rtrim(isNULL(RSRYJBXX_RYMC,' '))||'|'||rtrim(isNUll(RSRYJBXX_GH,' ')) as NAME ");
                sql.Add(" from RSRYJBXX where 1= 1 and isnull(RSRYJBXX_TYBZ,' ')<>'Y' and isnull(RSRYJBXX_USER, 'N') = 'Y' ");
                if (!cbxWLQSTZBM.SelectedValue.Trim().Equals(""))
                    sql.Add(" and " + CMISproDataBase.GetWhereEqual("RSRYJBXX_RZBM", cbxWLQSTZBM.SelectedValue.Trim()));
                sql.Add(" order by isNull(RSRYJBXX_PYBM,' '),RSRYJBXX_GH  ");
                ds3 = DB.OpenDataSet(sql);
                cbxWLQSTZR.ClearItems();
                for (int i = 0; i < ds3.Tables[0].Rows.Count; i++)
                {
                    cbxWLQSTZR.Items.Add(new ListItem(ds3.Tables[0].Rows[i]["NAME"].ToString().Trim(), ds3.Tables[0].Rows[i]["ID"].ToString().Trim()));
                }
                sql.Clear();
                sql.Add("select BM_BMID,BM_MC from BM where 1=1 and isnull(BM_TYBZ,' ')<>'Y' order by BM_BMID");
                ds3 = DB.OpenDataSet(sql);
                cbxJGPSTZBM.ClearItems();
                for (int i = 0; i < ds3.Tables[0].Rows.Count; i++)
                {
                    cbxJGPSTZBM.Items.Add(new ListItem(ds3.Tables[0].Rows[i]["BM_MC"].ToString().Trim(), ds3.Tables[0].Rows[i]["BM_BMID"].ToString().Trim()));
                }
                sql.Clear();
                sql.Add(" select RSRYJBXX_GH as ID ,");
                sql.Add(" rtrim(isNull(RSRYJBXX_PYBM,' '))||'|'||rtrim(isNULL(RSRYJBXX_RYMC,' '))||'|'||rtrim(isNUll(RSRYJBXX_GH,' ')) as NAME ");
                sql.Add(" from RSRYJBXX where 1= 1 and isnull(RSRYJBXX_TYBZ,' ')<>'Y' and isnull(RSRYJBXX_USER, 'N') = 'Y' ");
                if (!cbxJGPSTZBM.SelectedValue.Trim().Equals(""))
                    sql.Add(" and " + CMISproDataBase.GetWhereEqual("RSRYJBXX_RZBM", cbxJGPSTZBM.SelectedValue.Trim()));
                sql.Add(" order by isNull(RSRYJBXX_PYBM,' '),RSRYJBXX_GH  ");
                ds3 = DB.OpenDataSet(sql);
                cbxJGPSTZR.ClearItems();
                for (int i = 0; i < ds3.Tables[0].Rows.Count; i++)
                {
                    cbxJGPSTZR.Items.Add(new ListItem(ds3.Tables[0].Rows[i]["NAME"].ToString().Trim(), ds3.Tables[0].Rows[i]["ID"].ToString().Trim()));
                }
            }
            // Both comparison-type combos get the same two options, with values equal to their
            // text.
            cbxTZBLYZZLX.Items.Add(new ListItem("相等", "相等"));
            cbxTZBLYZZLX.Items.Add(new ListItem("相反数", "相反数"));
            cbxKSDYZZLX.Items.Add(new ListItem("相等", "相等"));
            cbxKSDYZZLX.Items.Add(new ListItem("相反数", "相反数"));
            // The base method runs last, after all module-specific items are in place.
            base.SetComboxItems();
        }
        /// <summary>
        /// Builds a client script defining Run(), which hides div blocks by element id according to
        /// the module, then registers it to run; the base OnPreRender is called afterwards.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            // trYXFQFX, divXSHTKHJJS and div46 are hidden for every module first; later branches
            // may set some of them back to 'block'.
            string str = "function Run(){";
            str += "\tdocument.getElementById('trYXFQFX').style.display = 'none';";
            str += "\tdocument.getElementById('divXSHTKHJJS').style.display = 'none';";
            str += "\tdocument.getElementById('div46').style.display = 'none';"; //管理明细界面   
            // Each module branch hides all other module blocks and leaves its own visible; here
            // module 100860014 leaves div14 untouched.
            if (cbxMDID.SelectedValue.Trim().Equals("100860014"))
            {
                str += "\tdocument.getElementById('div00').style.display = 'none';";
                str += "\tdocument.getElementById('div18').style.display = 'none';";
                str += "\tdocument.getElementById('div20').style.display = 'none';";
                str += "\tdocument.getElementById('div43').style.display = 'none';";
                str += "\tdocument.getElementById('div64').style.display = 'none';";
                str += "\tdocument.getElementById('div68').style.display = 'none';";
                str += "\tdocument.getElementById('div33').style.display = 'none';"; //按价格表录入
                str += "\tdocument.getElementById('div63').style.display = 'none';"; //按外部报价单图片导入
                str += "\tdocument.getElementById('div01').style.display = 'none';"; //适用报价分类明细
                str += "\tdocument.getElementById('divS_00').style.display = 'none';"; //适用报价分类页签
                str += "\tdocument.getElementById('div60').style.display = 'none';"; //日常操作
                str += "\tdocument.getElementById('div38').style.display = 'none';"; //管理明细按钮
            }
            else if (cbxMDID.SelectedValue.Trim().Equals("100860018"))
            {
                str += "\tdocument.getElementById('div00').style.display = 'none';";
                str += "\tdocument.getElementById('div14').style.display = 'none';";
                str += "\tdocument.getElementById('div20').style.display = 'none';";
                str += "\tdocument.getElementById('div43').style.display = 'none';";
                str += "\tdocument.getElementById('div64').style.display = 'none';";
                str += "\tdocument.getElementById('div68').style.display = 'none';";
                str += "\tdocument.getElementById('div33').style.display = 'none';";
                str += "\tdocument.getElementById('div63').style.display = 'none';";
                str += "\tdocument.getElementById('div01').style.display = 'none';";
                str += "\tdocument.getElementById('divS_00').style.display = 'none';";
                str += "\tdocument.getElementById('div60').style.display = 'none';";
                str += "\tdocument.getElementById('div38').style.display = 'none';"; //管理明细按钮
            }
            else if (cbxMDID.SelectedValue.Trim().Equals("100860020"))
            {
                str += "\tdocument.getElementById('div00').style.display = 'none';";
                str += "\tdocument.getElementById('div14').style.display = 'none';";
                str += "\tdocument.getElementById('div18').style.display = 'none';";
                str += "\tdocument.getElementById('div43').style.display = 'none';";
                str += "\tdocument.getElementById('div64').style.display = 'none';";
                str += "\tdocument.getElementById('div68').style.display = 'none';";
                str += "\tdocument.getElementById('div33').style.display = 'none';";
                str += "\tdocument.getElementById('div63').style.display = 'none';";
                str += "\tdocument.getElementById('div01').style.display = 'none';";
                str += "\tdocument.getElementById('divS_00').style.display = 'none';";
                str += "\tdocument.getElementById('div60').style.display = 'none';";
                str += "\tdocument.getElementById('div38').style.display = 'none';"; //管理明细按钮
            }
            else if (cbxMDID.SelectedValue.Trim().Equals("100860064"))
            {
                str += "\tdocument.getElementById('div00').style.display = 'none';";
                str += "\tdocument.getElementById('div14').style.display = 'none';";
                str += "\tdocument.getElementById('div18').style.display = 'none';";
                str += "\tdocument.getElementById('div20').style.display = 'none';";
                str += "\tdocument.getElementById('div43').style.display = 'none';";
                str += "\tdocument.getElementById('div68').style.display = 'none';";
                str += "\tdocument.getElementById('div33').style.display = 'none';";
                str += "\tdocument.getElementById('div63').style.display = 'none';";
                str += "\tdocument.getElementById('div01').style.display = 'none';";
                str += "\tdocument.getElementById('divS_00').style.display = 'none';";
                str += "\tdocument.getElementById('div60').style.display = 'none';";
                str += "\tdocument.getElementById('div38').style.display = 'none';"; //管理明细按钮
            }
            else if (cbxMDID.SelectedValue.Trim().Equals("100860068"))//撞单分析
            {
                // Module 100860068 also hides divMK and divWHXX, so the module and maintainer
                // areas disappear and only div68 and common blocks remain.
                str += "\tdocument.getElementById('div00').style.display = 'none';";
                str += "\tdocument.getElementById('div14').style.display = 'none';";
                str += "\tdocument.getElementById('div18').style.display = 'none';";
                str += "\tdocument.getElementById('div20').style.display = 'none';";
                str += "\tdocument.getElementById('div43').style.display = 'none';";
                str += "\tdocument.getElementById('div64').style.display = 'none';";
                str += "\tdocument.getElementById('div33').style.display = 'none';";
                str += "\tdocument.getElementById('div63').style.display = 'none';";
                str += "\tdocument.getElementById('divMK').style.display = 'none';";
                str += "\tdocument.getElementById('divWHXX').style.display = 'none';";
                str += "\tdocument.getElementById('div01').style.display = 'none';"; //适用报价分类明细
                str += "\tdocument.getElementById('divS_00').style.display = 'none';"; //适用报价分类页签
                str += "\tdocument.getElementById('div60').style.display = 'none';"; //日常操作
                str += "\tdocument.getElementById('div38').style.display = 'none';"; //管理明细按钮
            }
            else if (cbxMDID.SelectedValue.Trim().Equals("100860043"))
            {
                str += "\tdocument.getElementById('div00').style.display = 'none';";
                str += "\tdocument.getElementById('div14').style.display = 'none';";
                str += "\tdocument.getElementById('div18').style.display = 'none';";
                str += "\tdocument.getElementById('div20').style.display = 'none';";
                str += "\tdocument.getElementById('div64').style.display = 'none';";
                str += "\tdocument.getElementById('div68').style.display = 'none';";
                str += "\tdocument.getElementById('div33').style.display = 'none';";
                str += "\tdocument.getElementById('div63').style.display = 'none';";
                str += "\tdocument.getElementById('div01').style.display = 'none';";
                str += "\tdocument.getElementById('divS_00').style.display = 'none';";
                str += "\tdocument.getElementById('div60').style.display = 'none';";
                str += "\tdocument.getElementById('div38').style.display = 'none';"; //管理明细按钮
            }
            else if (cbxMDID.SelectedValue.Trim().Equals("100860033") || cbxMDID.SelectedValue.Trim().Equals("100860027"))//销售报价价格表报价手机服务
            {
                str += "\tdocument.getElementById('div00').style.display = 'none';";
                str += "\tdocument.getElementById('div14').style.display = 'none';";
                str += "\tdocument.getElementById('div18').style.display = 'none';";
                str += "\tdocument.getElementById('div20').style.display = 'none';";
                str += "\tdocument.getElementById('div43').style.display = 'none';";
                str += "\tdocument.getElementById('div64').style.display = 'none';";
                str += "\tdocument.getElementById('div68').style.display = 'none';";
                str += "\tdocument.getElementById('div63').style.display = 'none';";
                str += "\tdocument.getElementById('div01').style.display = 'none';";
                str += "\tdocument.getElementById('divS_00').style.display = 'none';";
                str += "\tdocument.getElementById('div60').style.display = 'none';";
                str += "\tdocument.getElementById('div38').style.display = 'none';"; //管理明细按钮
            }
            else if (cbxMDID.SelectedValue.Trim().Equals("100860063"))
            {
                str += "\tdocument.getElementById('div00').style.display = 'none';";
                str += "\tdocument.getElementById('div14').style.display = 'none';";
                str += "\tdocument.getElementById('div18').style.display = 'none';";
                str += "\tdocument.getElementById('div20').style.display = 'none';";
                str += "\tdocument.getElementById('div43').style.display = 'none';";
                str += "\tdocument.getElementById('div64').style.display = 'none';";
                str += "\tdocument.getElementById('div68').style.display = 'none';";
                str += "\tdocument.getElementById('div33').style.display = 'none';";
                str += "\tdocument.getElementById('div01').style.display = 'none';";
                str += "\tdocument.getElementById('divS_00').style.display = 'none';";
                str += "\tdocument.getElementById('div60').style.display = 'none';";
                str += "\tdocument.getElementById('div38').style.display = 'none';"; //管理明细按钮
            }
            else if (cbxMDID.SelectedValue.Trim().Equals("100452001"))
            {
                str += "\tdocument.getElementById('div00').style.display = 'none';";
                str += "\tdocument.getElementById('div14').style.display = 'none';";
                str += "\tdocument.getElementById('div18').style.display = 'none';";
                str += "\tdocument.getElementById('div20').style.display = 'none';";
                str += "\tdocument.getElementById('div43').style.display = 'none';";
                str += "\tdocument.getElementById('div64').style.display = 'none';";
                str += "\tdocument.getElementById('div68').style.display = 'none';";
                str += "\tdocument.getElementById('div33').style.display = 'none';";
                str += "\tdocument.getElementById('div63').style.display = 'none';";
                // Modules 100452001 and 100860087 explicitly show div01 instead of hiding it.
                str += "\tdocument.getElementById('div01').style.display = 'block';";
                str += "\tdocument.getElementById('divS_00').style.display = 'none';";
                str += "\tdocument.getElementById('div60').style.display = 'none';";
                str += "\tdocument.getElementById('div38').style.display = 'none';"; //管理明细按钮
            }
            else if (cbxMDID.SelectedValue.Trim().Equals("100860087"))
            {
                str += "\tdocument.getElementById('div00').style.display = 'none';";
                str += "\tdocument.getElementById('div14').style.display = 'none';";
                str += "\tdocument.getElementById('div18').style.display = 'none';";
                str += "\tdocument.getElementById('div20').style.display = 'none';";
                str += "\tdocument.getElementById('div43').style.display = 'none';";
                str += "\tdocument.getElementById('div64').style.display = 'none';";
                str += "\tdocument.getElementById('div68').style.display = 'none';";
                str += "\tdocument.getElementById('div33').style.display = 'none';";
                str += "\tdocument.getElementById('div63').style.display = 'none';";
                str += "\tdocument.getElementById('div01').style.display = 'block';";
                str += "\tdocument.getElementById('divS_00').style.display = 'none';";
                str += "\tdocument.getElementById('div60').style.display = 'none';";
                str += "\tdocument.getElementById('div38').style.display = 'none';"; //管理明细按钮
            }
            else if (cbxMDID.SelectedValue.Trim().Equals("102373000"))
            {
                // This branch does not touch divS_00, so that block keeps whatever display style
                // the markup gives it.
                str += "\tdocument.getElementById('div00').style.display = 'none';";
                str += "\tdocument.getElementById('div14').style.display = 'none';";
                str += "\tdocument.getElementById('div18').style.display = 'none';";
                str += "\tdocument.getElementById('div20').style.display = 'none';";
                str += "\tdocument.getElementById('div43').style.display = 'none';";
                str += "\tdocument.getElementById('div64').style.display = 'none';";
                str += "\tdocument.getElementById('div68').style.display = 'none';";
                str += "\tdocument.getElementById('div33').style.display = 'none';";
                str += "\tdocument.getElementById('div63').style.display = 'none';";
                str += "\tdocument.getElementById('div01').style.display = 'none';";
                str += "\tdocument.getElementById('div60').style.display = 'none';";
                str += "\tdocument.getElementById('div38').style.display = 'none';"; //管理明细按钮
            } 
            else if (cbxMDID.SelectedValue.Trim().Equals("100860060"))//销售员报价审批服务
            {
                str += "\tdocument.getElementById('div00').style.display = 'none';";
                str += "\tdocument.getElementById('div14').style.display = 'none';";
                str += "\tdocument.getElementById('div18').style.display = 'none';";
                str += "\tdocument.getElementById('div20').style.display = 'none';";
                str += "\tdocument.getElementById('div43').style.display = 'none';";
                str += "\tdocument.getElementById('div64').style.display = 'none';";
                str += "\tdocument.getElementById('div68').style.display = 'none';";
                str += "\tdocument.getElementById('div33').style.display = 'none';";
                str += "\tdocument.getElementById('div63').style.display = 'none';";
                str += "\tdocument.getElementById('div01').style.display = 'none';";
                str += "\tdocument.getElementById('divS_00').style.display = 'none';";
                str += "\tdocument.getElementById('div38').style.display = 'none';"; //管理明细按钮
            }
            else if (cbxMDID.SelectedValue.Trim().Equals("100860038"))//报价单型号加点对照表
            {
                str += "\tdocument.getElementById('div00').style.display = 'none';";
                str += "\tdocument.getElementById('div14').style.display = 'none';";
                str += "\tdocument.getElementById('div18').style.display = 'none';";
                str += "\tdocument.getElementById('div20').style.display = 'none';";
                str += "\tdocument.getElementById('div43').style.display = 'none';";
                str += "\tdocument.getElementById('div64').style.display = 'none';";
                str += "\tdocument.getElementById('div68').style.display = 'none';";
                str += "\tdocument.getElementById('div33').style.display = 'none';";
                str += "\tdocument.getElementById('div63').style.display = 'none';";
                str += "\tdocument.getElementById('div01').style.display = 'none';";
                str += "\tdocument.getElementById('div60').style.display = 'none';";
                str += "\tdocument.getElementById('divS_00').style.display = 'none';";
            }
            else if (cbxMDID.SelectedValue.Trim().Equals("100860088"))//销售合同考核价计算服务
            {
                str += "\tdocument.getElementById('div00').style.display = 'none';";
                str += "\tdocument.getElementById('div14').style.display = 'none';";
                str += "\tdocument.getElementById('div18').style.display = 'none';";
                str += "\tdocument.getElementById('div20').style.display = 'none';";
                str += "\tdocument.getElementById('div43').style.display = 'none';";
                str += "\tdocument.getElementById('div64').style.display = 'none';";
                str += "\tdocument.getElementById('div68').style.display = 'none';";
                str += "\tdocument.getElementById('div33').style.display = 'none';";
                str += "\tdocument.getElementById('div63').style.display = 'none';";
                str += "\tdocument.getElementById('div01').style.display = 'none';";
                str += "\tdocument.getElementById('div60').style.display = 'none';";
                str += "\tdocument.getElementById('divS_00').style.display = 'none';";
                str += "\tdocument.getElementById('div38').style.display = 'none';"; //管理明细按钮
                // div01 was hidden a few lines above; this later statement runs after it in Run(),
                // so div01 ends up shown for module 100860088, together with divXSHTKHJJS.
                str += "\tdocument.getElementById('div01').style.display = 'block';";
                str += "\tdocument.getElementById('divXSHTKHJJS').style.display = 'block';";
            }
            else if (cbxMDID.SelectedValue.Trim().Equals("100860046"))//线缆销售报价反馈
            {
                str += "\tdocument.getElementById('div00').style.display = 'none';";
                str += "\tdocument.getElementById('div14').style.display = 'none';";
                str += "\tdocument.getElementById('div18').style.display = 'none';";
                str += "\tdocument.getElementById('div20').style.display = 'none';";
                str += "\tdocument.getElementById('div43').style.display = 'none';";
                str += "\tdocument.getElementById('div64').style.display = 'none';";
                str += "\tdocument.getElementById('div68').style.display = 'none';";
                str += "\tdocument.getElementById('div33').style.display = 'none';";
                str += "\tdocument.getElementById('div63').style.display = 'none';";
                str += "\tdocument.getElementById('div01').style.display = 'none';";
                str += "\tdocument.getElementById('div60').style.display = 'none';";
                str += "\tdocument.getElementById('divS_00').style.display = 'none';";
                str += "\tdocument.getElementById('div38').style.display = 'none';";
                // Module 100860046 shows div46 again after the common statement at the start hid
                // it.
                str += "\tdocument.getElementById('div46').style.display = 'block';";
            }
            else
            {
                // Any other module, including 100860000 and 100860061, keeps div00 and hides the
                // other module blocks.
                str += "\tdocument.getElementById('div14').style.display = 'none';";
                str += "\tdocument.getElementById('div18').style.display = 'none';";
                str += "\tdocument.getElementById('div20').style.display = 'none';";
                str += "\tdocument.getElementById('div43').style.display = 'none';";
                str += "\tdocument.getElementById('div64').style.display = 'none';";
                str += "\tdocument.getElementById('div68').style.display = 'none';";
                str += "\tdocument.getElementById('div33').style.display = 'none';";
                str += "\tdocument.getElementById('div63').style.display = 'none';";
                str += "\tdocument.getElementById('div01').style.display = 'none';";
                str += "\tdocument.getElementById('divS_00').style.display = 'none';";
                str += "\tdocument.getElementById('div60').style.display = 'none';";
                str += "\tdocument.getElementById('div38').style.display = 'none';"; //管理明细按钮
            }
            // Every statement uses document.getElementById and sets style directly, so each id
            // written here must exist in the page markup or Run() stops with a script error at
            // that line.
            str += "}";
            // The script text and a call to Run() are passed together under the key "JC" to
            // AJAXRunScript.
            AJAXRunScript(null, "JC", str + "Run();");
            base.OnPreRender(e);
        }

        /// <summary>
        /// Runs after a save; the notice names database "DBERP" and table "XLXSBJPZ", matching the
        /// table the page edits.
        /// </summary>
        protected override bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            //最后才通知缓存发生改变
            BraraRia.N_MISPRO.Caching.CacheNotify.TableIsUpdated("DBERP", "XLXSBJPZ");
            return base.Master_AfterSaveAction(sender, e);
        }

        /// <summary>
        /// Same notice as after a save, so a deletion is also reported for table XLXSBJPZ.
        /// </summary>
        protected override bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            //最后才通知缓存发生改变
            BraraRia.N_MISPRO.Caching.CacheNotify.TableIsUpdated("DBERP", "XLXSBJPZ");
            return base.Master_AfterDeleteAction(sender, e);
        }
        /// <summary>
        /// 初始化空间及默认值
        /// </summary>
        private void InitControl()
        {
            // The module list holds eighteen fixed entries; cbxMDID stays disabled, so the loaded
            // record decides which entry is selected.
            this.cbxMDID.ClearItems();
            this.cbxMDID.Items.Add(new ListItem("线缆销售报价单", "100860000"));
            this.cbxMDID.Items.Add(new ListItem("销售员报价申请", "100860061"));
            this.cbxMDID.Items.Add(new ListItem("线缆销售报价材料用量", "100860014"));
            this.cbxMDID.Items.Add(new ListItem("线缆销售报价结构尺重表", "100860020"));
            this.cbxMDID.Items.Add(new ListItem("材料用量制定申请", "100860064"));
            this.cbxMDID.Items.Add(new ListItem("撞单分析", "100860068"));
            this.cbxMDID.Items.Add(new ListItem("按外部报价单导入", "100860043"));
            this.cbxMDID.Items.Add(new ListItem("线缆销售报价价格目录", "100860018"));
            this.cbxMDID.Items.Add(new ListItem("销售报价价格表查询手机服务", "100860027"));
            this.cbxMDID.Items.Add(new ListItem("销售报价价格表报价手机服务", "100860033"));
            this.cbxMDID.Items.Add(new ListItem("线缆销售报价单统计", "100860063"));
            this.cbxMDID.Items.Add(new ListItem("销售订单维护", "100452001"));
            this.cbxMDID.Items.Add(new ListItem("线缆销售报价微信服务", "102373000"));
            this.cbxMDID.Items.Add(new ListItem("销售员报价审批服务", "100860060"));
            this.cbxMDID.Items.Add(new ListItem("报价单型号加点对照表", "100860038"));
            this.cbxMDID.Items.Add(new ListItem("销售合同生成报价单服务", "100860087"));
            this.cbxMDID.Items.Add(new ListItem("销售合同考核价计算服务", "100860088"));
            this.cbxMDID.Items.Add(new ListItem("线缆销售报价反馈", "100860046"));
            // Fills cbxCPCFXLBZ from XLBZ ordered by XLBZ_PX; unlike SetComboxItems this runs only
            // on the first request.
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TSQL7 = new SqlBuilder(DB);

            TSQL7.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC  ");
            TSQL7.Add(" FROM XLBZ ");
            TSQL7.Add(" where 1=1 ORDER BY XLBZ_PX");
            DataSet ds7 = DB.OpenDataSet(TSQL7);          
            this.cbxCPCFXLBZ.ClearItems();
            for (int i = 0; i < ds7.Tables[0].Rows.Count; i++)
            {
                cbxCPCFXLBZ.Items.Add(new ListItem(ds7.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim(), ds7.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim()));
            }

        }
        /// <summary>
        /// Rebuilds the text and checked state of the twelve import-option checkboxes from the
        /// ordered list in txtXZMXKXX; with an empty list nothing is changed.
        /// </summary>
        private void SetMXKXX()
        {
            if (!txtXZMXKXX.Value.Trim().Equals(""))
            {
                // Maps each key to its 1-based position, for example "WJDR,ZJBJ" gives WJDR 1 and
                // ZJBJ 2; keys must be distinct, since Dictionary.Add throws ArgumentException on
                // a repeated key.
                Dictionary<string, int> dic = new Dictionary<string, int>();
                int index = 1;
                foreach (string key in txtXZMXKXX.Value.Trim().Split(','))
                {
                    dic.Add(key, index);
                    index++;
                }
                // A listed key gets its base label plus the circled number of its position and is
                // checked; an unlisted one gets the plain label and is unchecked.
                if (dic.ContainsKey("ZJBJ"))
                {
                    this.chkZJBJ.Text = "按价格表录入" + SpecialS(dic["ZJBJ"]);
                    this.chkZJBJ.Checked = true;
                }
                else
                {
                    this.chkZJBJ.Text = "按价格表录入";
                    this.chkZJBJ.Checked = false;
                }
                if (dic.ContainsKey("WJDR"))
                {
                    this.chkWJDR.Text = "按内置格式导入" + SpecialS(dic["WJDR"]);
                    this.chkWJDR.Checked = true;
                }
                else
                {
                    this.chkWJDR.Text = "按内置格式导入";
                    this.chkWJDR.Checked = false;
                }
                if (dic.ContainsKey("FZDR"))
                {
                    this.chkFZDR.Text = "按复制内容导入" + SpecialS(dic["FZDR"]);
                    this.chkFZDR.Checked = true;
                }
                else
                {
                    this.chkFZDR.Text = "按复制内容导入";
                    this.chkFZDR.Checked = false;
                }
                if (dic.ContainsKey("QDDR"))
                {
                    this.chkQDDR.Text = "按材料清单导入" + SpecialS(dic["QDDR"]);
                    this.chkQDDR.Checked = true;
                }
                else
                {
                    this.chkQDDR.Text = "按材料清单导入";
                    this.chkQDDR.Checked = false;
                }
                if (dic.ContainsKey("WLDR"))
                {
                    this.chkWLDR.Text = "按线缆物料导入" + SpecialS(dic["WLDR"]);
                    this.chkWLDR.Checked = true;
                }
                else
                {
                    this.chkWLDR.Text = "按线缆物料导入";
                    this.chkWLDR.Checked = false;
                }
                if (dic.ContainsKey("WBBJD"))
                {
                    this.chkWBBJD.Text = "按外部报价单导入" + SpecialS(dic["WBBJD"]);
                    this.chkWBBJD.Checked = true;
                }
                else
                {
                    this.chkWBBJD.Text = "按外部报价单导入";
                    this.chkWBBJD.Checked = false;
                }
                if (dic.ContainsKey("WXCJD"))
                {
                    this.chkWXCJD.Text = "按微信查价单导入" + SpecialS(dic["WXCJD"]);
                    this.chkWXCJD.Checked = true;
                }
                else
                {
                    this.chkWXCJD.Text = "按微信查价单导入";
                    this.chkWXCJD.Checked = false;
                }
                // The GWCP and BYDCP boxes are updated here even when SetControlState has hidden
                // them for the current module.
                if (dic.ContainsKey("GWCP"))
                {
                    this.chkGWCP.Text = "按国网产品导入" + SpecialS(dic["GWCP"]);
                    this.chkGWCP.Checked = true;
                }
                else
                {
                    this.chkGWCP.Text = "按国网产品导入";
                    this.chkGWCP.Checked = false;
                }
                if (dic.ContainsKey("BYDCP"))
                {
                    this.chkBYDCP.Text = "按比亚迪产品导入" + SpecialS(dic["BYDCP"]);
                    this.chkBYDCP.Checked = true;
                }
                else
                {
                    this.chkBYDCP.Text = "按比亚迪产品导入";
                    this.chkBYDCP.Checked = false;
                }
                // SpecialS covers positions 1 to 10 only, so a key in position 11 or 12 is checked
                // but gets no number.
                if (dic.ContainsKey("WBPIC"))
                {
                    this.chkWBPIC.Text = "按外部报价单图片导入" + SpecialS(dic["WBPIC"]);
                    this.chkWBPIC.Checked = true;
                }
                else
                {
                    this.chkWBPIC.Text = "按外部报价单图片导入";
                    this.chkWBPIC.Checked = false;
                }
                if (dic.ContainsKey("GSDR"))
                {
                    this.chkGSDR.Text = "按配置格式导入" + SpecialS(dic["GSDR"]);
                    this.chkGSDR.Checked = true;
                }
                else
                {
                    this.chkGSDR.Text = "按配置格式导入";
                    this.chkGSDR.Checked = false;
                }
                if (dic.ContainsKey("HTDR"))
                {
                    this.chkHTDR.Text = "按合同标的价格导入" + SpecialS(dic["HTDR"]);
                    this.chkHTDR.Checked = true;
                }
                else
                {
                    this.chkHTDR.Text = "按合同标的价格导入";
                    this.chkHTDR.Checked = false;
                }
            }
        }
        /// <summary>
        /// Sets the three batch-adjust checkboxes from txtPLTJKXX; an empty list leaves them as
        /// they are.
        /// </summary>
        private void SetPLTJKXX()
        {
            if (!txtPLTJKXX.Value.Trim().Equals(""))
            {
                // Commas are added around the list so each key is matched whole; for example
                // "BJXF" becomes ",BJXF," and only chkBJXF is checked.
                string dic = "," + txtPLTJKXX.Value.Trim() + ",";
                if (dic.Contains(",BJSSWR,")) this.chkBJSSWR.Checked = true; else this.chkBJSSWR.Checked = false;
                if (dic.Contains(",BJXF,")) this.chkBJXF.Checked = true; else this.chkBJXF.Checked = false;
                if (dic.Contains(",BJSF,")) this.chkBJSF.Checked = true; else this.chkBJSF.Checked = false;
            }
        }
        /// <summary>
        /// 特殊符号说明
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        private string SpecialS(int i)
        {
            // Returns the circled digit for 1 to 10 and the empty string for any other value,
            // including 0 and negatives.
            string S = "";
            switch (i)
            {
                case 1:
                    S = "①";
                    break;
                case 2:
                    S = "②";
                    break;
                case 3:
                    S = "③";
                    break;
                case 4:
                    S = "④";
                    break;
                case 5:
                    S = "⑤";
                    break;
                case 6:
                    S = "⑥";
                    break;
                case 7:
                    S = "⑦";
                    break;
                case 8:
                    S = "⑧";
                    break;
                case 9:
                    S = "⑨";
                    break;
                case 10:
                    S = "⑩";
                    break;
            }
            return S;
        }
        /// <summary>
        /// Opens StandardColorListPage.aspx as a dialog with no parameters; the button is usable
        /// only outside edit states.
        /// </summary>
        protected void btnBZTXS_Click(object sender, EventArgs e)
        {
            TPageParams PageParams = new TPageParams();
            PageParams.UrlPath = "StandardColorListPage.aspx";
            OpenDialog(PageParams);
        }
        /// <summary>
        /// Opens XSBJYWPZ_TSCZInfo.aspx in Add mode and passes the current module as XLXSBJPZ_MDID.
        /// </summary>
        protected void btnTSCZ_Click(object sender, EventArgs e)
        {
            TPageParams PageParams = new TPageParams();
            PageParams.UrlPath = "XSBJYWPZ_TSCZInfo.aspx";
            PageParams.CallAction = TPageCallAction.Add;
            PageParams.AddString("XLXSBJPZ_MDID", this.cbxMDID.SelectedValue.Trim());
            OpenDialog(PageParams);
        }

        /// <summary>
        /// Opens SalesQuoteConfigList.aspx with the current module as XLXSBJPZ_MDID; like the other
        /// dialog buttons it is disabled while editing.
        /// </summary>
        protected void btnBJYXMSZ_Click(object sender, EventArgs e)
        {
            TPageParams PageParams = new TPageParams();
            PageParams.UrlPath = "SalesQuoteConfigList.aspx";
            PageParams.AddString("XLXSBJPZ_MDID", this.cbxMDID.SelectedValue.Trim());
            OpenDialog(PageParams);
        }

        /// <summary>
        /// Keeps the custom unit box usable only while "自定义" is among the selected units, clearing
        /// its text otherwise so no stale custom unit is saved.
        /// </summary>
        protected void cbxJCJLDWS_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cbxJCJLDWS.SelectedValue.Trim().Contains("自定义"))
            {
                this.txtZDYJLDWS.Enabled = true;
            }
            else
            {
                this.txtZDYJLDWS.Text = "";
                this.txtZDYJLDWS.Enabled = false;
            }
        }

        /// <summary>
        /// Value "1" clears and disables cbxCPML; any other value, including empty, enables it
        /// again.
        /// </summary>
        protected void OncbxXSFS_SelectChanged(object sender, EventArgs e)
        {
            if (cbxXSFS.SelectedValue.Trim().Equals("1"))
            {
                cbxCPML.SelectedValue = "";
                cbxCPML.Enabled = false;
            }
            else
                cbxCPML.Enabled = true;
        }

        /// <summary>
        /// Reloads the person list for the chosen department with the edit-mode staff query, which
        /// leaves out disabled staff and those whose RSRYJBXX_USER is not 'Y'.
        /// </summary>
        protected void OncbxZDBMIDS_SelectChanged(object sender, EventArgs e)
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DB);
            sql.Clear();
            sql.Add(" select RSRYJBXX_GH as ID ,");
            sql.Add(" rtrim(isNull(RSRYJBXX_PYBM,' '))||'|'||rtrim(isNULL(RSRYJBXX_RYMC,' '))||'|'||rtrim(isNUll(RSRYJBXX_GH,' ')) as NAME ");
            sql.Add(" from RSRYJBXX where 1= 1 and isnull(RSRYJBXX_TYBZ,' ')<>'Y' and isnull(RSRYJBXX_USER, 'N') = 'Y' ");
            // With no department chosen the list holds all active staff; otherwise the condition
            // built by CMISproDataBase.GetWhereEqual on RSRYJBXX_RZBM limits it.
            if (!cbxZDBMIDS.SelectedValue.Trim().Equals(""))
                sql.Add(" and " + CMISproDataBase.GetWhereEqual("RSRYJBXX_RZBM", cbxZDBMIDS.SelectedValue.Trim()));
            sql.Add(" order by isNull(RSRYJBXX_PYBM,' '),RSRYJBXX_GH  ");
            DataSet ds = DB.OpenDataSet(sql);
            // Only cbxZDRGHS is refilled; cbxYJTZRYLIST keeps the staff list loaded in
            // SetComboxItems.
            cbxZDRGHS.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                cbxZDRGHS.Items.Add(new ListItem(ds.Tables[0].Rows[i]["NAME"].ToString().Trim(), ds.Tables[0].Rows[i]["ID"].ToString().Trim()));
            }
        }

        /// <summary>
        /// Same staff reload as for cbxZDBMIDS, applied to the first notification pair, whose lists
        /// SetComboxItems fills for module 100860046.
        /// </summary>
        protected void OncbxWLQSTZBM_SelectChanged(object sender, EventArgs e)
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DB);
            sql.Clear();
            sql.Add(" select RSRYJBXX_GH as ID ,");
            sql.Add(" rtrim(isNull(RSRYJBXX_PYBM,' '))||'|'||rtrim(isNULL(RSRYJBXX_RYMC,' '))||'|'||rtrim(isNUll(RSRYJBXX_GH,' ')) as NAME ");
            sql.Add(" from RSRYJBXX where 1= 1 and isnull(RSRYJBXX_TYBZ,' ')<>'Y' and isnull(RSRYJBXX_USER, 'N') = 'Y' ");
            if (!cbxWLQSTZBM.SelectedValue.Trim().Equals(""))
                sql.Add(" and " + CMISproDataBase.GetWhereEqual("RSRYJBXX_RZBM", cbxWLQSTZBM.SelectedValue.Trim()));
            sql.Add(" order by isNull(RSRYJBXX_PYBM,' '),RSRYJBXX_GH  ");
            DataSet ds = DB.OpenDataSet(sql);
            cbxWLQSTZR.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                cbxWLQSTZR.Items.Add(new ListItem(ds.Tables[0].Rows[i]["NAME"].ToString().Trim(), ds.Tables[0].Rows[i]["ID"].ToString().Trim()));
            }
        }
        /// <summary>
        /// Same staff reload again, for the second notification pair used by module 100860046.
        /// </summary>
        protected void OncbxJGPSTZBM_SelectChanged(object sender, EventArgs e)
        {
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(DB);
            sql.Clear();
            sql.Add(" select RSRYJBXX_GH as ID ,");
            sql.Add(" rtrim(isNull(RSRYJBXX_PYBM,' '))||'|'||rtrim(isNULL(RSRYJBXX_RYMC,' '))||'|'||rtrim(isNUll(RSRYJBXX_GH,' ')) as NAME ");
            sql.Add(" from RSRYJBXX where 1= 1 and isnull(RSRYJBXX_TYBZ,' ')<>'Y' and isnull(RSRYJBXX_USER, 'N') = 'Y' ");
            if (!cbxJGPSTZBM.SelectedValue.Trim().Equals(""))
                sql.Add(" and " + CMISproDataBase.GetWhereEqual("RSRYJBXX_RZBM", cbxJGPSTZBM.SelectedValue.Trim()));
            sql.Add(" order by isNull(RSRYJBXX_PYBM,' '),RSRYJBXX_GH  ");
            DataSet ds = DB.OpenDataSet(sql);
            cbxJGPSTZR.ClearItems();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                cbxJGPSTZR.Items.Add(new ListItem(ds.Tables[0].Rows[i]["NAME"].ToString().Trim(), ds.Tables[0].Rows[i]["ID"].ToString().Trim()));
            }
        }

        /// <summary>
        /// Keeps txtXZMXKXX in step with chkZJBJ: checking appends ZJBJ at the end of the list,
        /// unchecking removes it, and SetMXKXX then renumbers every checkbox.
        /// </summary>
        protected void chkZJBJ_Changed(object sender, EventArgs e)
        {
            if (this.IsPostBack)
            {
                string newValue = this.txtXZMXKXX.Value.Trim();
                if (this.chkZJBJ.Checked)
                {
                    // A comma is added only when the list already has entries, so "" becomes
                    // "ZJBJ" and "WJDR" becomes "WJDR,ZJBJ".
                    if (!newValue.Equals("")) { newValue += ","; }
                    newValue += "ZJBJ";
                }
                else
                {
                    // A trailing comma lets "ZJBJ," match even for the last key; for example
                    // "WJDR,ZJBJ" becomes "WJDR,ZJBJ," then "WJDR," then "WJDR".
                    newValue += ",";
                    newValue = newValue.Replace("ZJBJ,", "");
                    newValue = newValue.TrimEnd(',');
                }
                this.txtXZMXKXX.Value = newValue;
                // Redraws all import checkboxes so the remaining keys move up, for example WJDR
                // changes from ② to ① after ZJBJ is removed from the front.
                SetMXKXX();
            }
        }

        /// <summary>
        /// Same append and remove steps as chkZJBJ_Changed, applied to the WJDR key of txtXZMXKXX.
        /// </summary>
        protected void chkWJDR_Changed(object sender, EventArgs e)
        {
            if (this.IsPostBack)
            {
                string newValue = this.txtXZMXKXX.Value.Trim();
                if (this.chkWJDR.Checked)
                {
                    if (!newValue.Equals("")) { newValue += ","; }
                    newValue += "WJDR";
                }
                else
                {
                    newValue += ",";
                    newValue = newValue.Replace("WJDR,", "");
                    newValue = newValue.TrimEnd(',');
                }
                this.txtXZMXKXX.Value = newValue;
                SetMXKXX();
            }

        }
        /// <summary>
        /// Same append and remove steps for the FZDR key.
        /// </summary>
        protected void chkFZDR_Changed(object sender, EventArgs e)
        {
            if (this.IsPostBack)
            {
                string newValue = this.txtXZMXKXX.Value.Trim();
                if (this.chkFZDR.Checked)
                {
                    if (!newValue.Equals("")) { newValue += ","; }
                    newValue += "FZDR";
                }
                else
                {
                    newValue += ",";
                    newValue = newValue.Replace("FZDR,", "");
                    newValue = newValue.TrimEnd(',');
                }
                this.txtXZMXKXX.Value = newValue;
                SetMXKXX();
            }
        }
        /// <summary>
        /// Same append and remove steps for the QDDR key.
        /// </summary>
        protected void chkQDDR_Changed(object sender, EventArgs e)
        {
            if (this.IsPostBack)
            {
                string newValue = this.txtXZMXKXX.Value.Trim();
                if (this.chkQDDR.Checked)
                {
                    if (!newValue.Equals("")) { newValue += ","; }
                    newValue += "QDDR";
                }
                else
                {
                    newValue += ",";
                    newValue = newValue.Replace("QDDR,", "");
                    newValue = newValue.TrimEnd(',');
                }
                this.txtXZMXKXX.Value = newValue;
                SetMXKXX();
            }
        }
        /// <summary>
        /// Same append and remove steps for the WLDR key.
        /// </summary>
        protected void chkWLDR_Changed(object sender, EventArgs e)
        {
            if (this.IsPostBack)
            {
                string newValue = this.txtXZMXKXX.Value.Trim();
                if (this.chkWLDR.Checked)
                {
                    if (!newValue.Equals("")) { newValue += ","; }
                    newValue += "WLDR";
                }
                else
                {
                    newValue += ",";
                    newValue = newValue.Replace("WLDR,", "");
                    newValue = newValue.TrimEnd(',');
                }
                this.txtXZMXKXX.Value = newValue;
                SetMXKXX();
            }
        }
        /// <summary>
        /// Same append and remove steps for the WBBJD key.
        /// </summary>
        protected void chkWBBJD_Changed(object sender, EventArgs e)
        {
            if (this.IsPostBack)
            {
                string newValue = this.txtXZMXKXX.Value.Trim();
                if (this.chkWBBJD.Checked)
                {
                    if (!newValue.Equals("")) { newValue += ","; }
                    newValue += "WBBJD";
                }
                else
                {
                    newValue += ",";
                    newValue = newValue.Replace("WBBJD,", "");
                    newValue = newValue.TrimEnd(',');
                }
                this.txtXZMXKXX.Value = newValue;
                SetMXKXX();
            }
        }
        /// <summary>
        /// Same append and remove steps for the WXCJD key.
        /// </summary>
        protected void chkWXCJD_Changed(object sender, EventArgs e)
        {
            if (this.IsPostBack)
            {
                string newValue = this.txtXZMXKXX.Value.Trim();
                if (this.chkWXCJD.Checked)
                {
                    if (!newValue.Equals("")) { newValue += ","; }
                    newValue += "WXCJD";
                }
                else
                {
                    newValue += ",";
                    newValue = newValue.Replace("WXCJD,", "");
                    newValue = newValue.TrimEnd(',');
                }
                this.txtXZMXKXX.Value = newValue;
                SetMXKXX();
            }
        }
        /// <summary>
        /// Same append and remove steps for the GWCP key.
        /// </summary>
        protected void chkGWCP_Changed(object sender, EventArgs e)
        {
            if (this.IsPostBack)
            {
                string newValue = this.txtXZMXKXX.Value.Trim();
                if (this.chkGWCP.Checked)
                {
                    if (!newValue.Equals("")) { newValue += ","; }
                    newValue += "GWCP";
                }
                else
                {
                    newValue += ",";
                    newValue = newValue.Replace("GWCP,", "");
                    newValue = newValue.TrimEnd(',');
                }
                this.txtXZMXKXX.Value = newValue;
                SetMXKXX();
            }
        }
        /// <summary>
        /// Same append and remove steps for the BYDCP key.
        /// </summary>
        protected void chkBYDCP_Changed(object sender, EventArgs e)
        {
            if (this.IsPostBack)
            {
                string newValue = this.txtXZMXKXX.Value.Trim();
                if (this.chkBYDCP.Checked)
                {
                    if (!newValue.Equals("")) { newValue += ","; }
                    newValue += "BYDCP";
                }
                else
                {
                    newValue += ",";
                    newValue = newValue.Replace("BYDCP,", "");
                    newValue = newValue.TrimEnd(',');
                }
                this.txtXZMXKXX.Value = newValue;
                SetMXKXX();
            }
        }
        /// <summary>
        /// Same append and remove steps for the WBPIC key.
        /// </summary>
        protected void chkWBPIC_Changed(object sender, EventArgs e)
        {
            if (this.IsPostBack)
            {
                string newValue = this.txtXZMXKXX.Value.Trim();
                if (this.chkWBPIC.Checked)
                {
                    if (!newValue.Equals("")) { newValue += ","; }
                    newValue += "WBPIC";
                }
                else
                {
                    newValue += ",";
                    newValue = newValue.Replace("WBPIC,", "");
                    newValue = newValue.TrimEnd(',');
                }
                this.txtXZMXKXX.Value = newValue;
                SetMXKXX();
            }
        }
        /// <summary>
        /// Same append and remove steps for the GSDR key.
        /// </summary>
        protected void chkGSDR_Changed(object sender, EventArgs e)
        {
            if (this.IsPostBack)
            {
                string newValue = this.txtXZMXKXX.Value.Trim();
                if (this.chkGSDR.Checked)
                {
                    if (!newValue.Equals("")) { newValue += ","; }
                    newValue += "GSDR";
                }
                else
                {
                    newValue += ",";
                    newValue = newValue.Replace("GSDR,", "");
                    newValue = newValue.TrimEnd(',');
                }
                this.txtXZMXKXX.Value = newValue;
                SetMXKXX();
            }
        }
        /// <summary>
        /// Same append and remove steps for the HTDR key, the last of the twelve import options.
        /// </summary>
        protected void chkHTDR_Changed(object sender, EventArgs e)
        {
            if (this.IsPostBack)
            {
                string newValue = this.txtXZMXKXX.Value.Trim();
                if (this.chkHTDR.Checked)
                {
                    if (!newValue.Equals("")) { newValue += ","; }
                    newValue += "HTDR";
                }
                else
                {
                    newValue += ",";
                    newValue = newValue.Replace("HTDR,", "");
                    newValue = newValue.TrimEnd(',');
                }
                this.txtXZMXKXX.Value = newValue;
                SetMXKXX();
            }
        }

        /// <summary>
        /// Keeps txtPLTJKXX in step with chkBJSSWR using the same append and trailing-comma removal
        /// as the import options, then SetPLTJKXX sets the three boxes from the list.
        /// </summary>
        protected void chkBJSSWR_Changed(object sender, EventArgs e)
        {
            if (this.IsPostBack)
            {
                string newValue = this.txtPLTJKXX.Value.Trim();
                if (this.chkBJSSWR.Checked)
                {
                    if (!newValue.Equals("")) { newValue += ","; }
                    newValue += "BJSSWR";
                }
                else
                {
                    newValue += ",";
                    newValue = newValue.Replace("BJSSWR,", "");
                    newValue = newValue.TrimEnd(',');
                }
                this.txtPLTJKXX.Value = newValue;
                SetPLTJKXX();
            }
        }
        /// <summary>
        /// Same list update for the BJXF key of txtPLTJKXX.
        /// </summary>
        protected void chkBJXF_Changed(object sender, EventArgs e)
        {
            if (this.IsPostBack)
            {
                string newValue = this.txtPLTJKXX.Value.Trim();
                if (this.chkBJXF.Checked)
                {
                    if (!newValue.Equals("")) { newValue += ","; }
                    newValue += "BJXF";
                }
                else
                {
                    newValue += ",";
                    newValue = newValue.Replace("BJXF,", "");
                    newValue = newValue.TrimEnd(',');
                }
                this.txtPLTJKXX.Value = newValue;
                SetPLTJKXX();
            }
        }
        /// <summary>
        /// Same list update for the BJSF key of txtPLTJKXX.
        /// </summary>
        protected void chkBJSF_Changed(object sender, EventArgs e)
        {
            if (this.IsPostBack)
            {
                string newValue = this.txtPLTJKXX.Value.Trim();
                if (this.chkBJSF.Checked)
                {
                    if (!newValue.Equals("")) { newValue += ","; }
                    newValue += "BJSF";
                }
                else
                {
                    newValue += ",";
                    newValue = newValue.Replace("BJSF,", "");
                    newValue = newValue.TrimEnd(',');
                }
                this.txtPLTJKXX.Value = newValue;
                SetPLTJKXX();
            }
        }
        /// <summary>
        /// 报价分类发生改变
        ///【1】取因子数据
        /// </summary>
        protected void cbxBJFLIDS_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Loads the factors of the chosen category and fills both factor combos with the same
            // rows, replacing their previous items.
            TDatabase DB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder TSQL = new SqlBuilder(DB);

            TSQL.Clear();
            // The left join keeps factors that have no XLXSTZYZ row with MXBH 'BJD'; their name
            // column is DBNull, which ToString turns into an empty item text.
            TSQL.Add("SELECT XLXSBJFLYZ_YZID,XLXSTZYZ_YZMC FROM XLXSBJFLYZ");
            TSQL.Add("LEFT JOIN XLXSTZYZ ON XLXSBJFLYZ_YZID=XLXSTZYZ_YZID AND XLXSTZYZ_MXBH='BJD' ");
            TSQL.Add("WHERE ISNULL(XLXSTZYZ_TJYS,' ')=' ' AND XLXSBJFLYZ_BJFLID=:pBJFLID ");
            // The category is passed as the bound parameter pBJFLID, not joined into the SQL text.
            TSQL.ParamByName("pBJFLID").Value = cbxBJFLIDS.SelectedValue.ToString().Trim();
            DataSet lResultDataSet = DB.OpenDataSet(TSQL);

            // Neither factor combo gets a blank item, so the first factor of the category is
            // listed first.
            this.cbxTZBLYZ.ClearItems();
            this.cbxKSDYZ.ClearItems();

            for (int i = 0; i < lResultDataSet.Tables[0].Rows.Count; i++)
            {
                this.cbxTZBLYZ.Items.Add(new ListItem(lResultDataSet.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim(),
                    lResultDataSet.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim()));

                this.cbxKSDYZ.Items.Add(new ListItem(lResultDataSet.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim(),
                    lResultDataSet.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim()));
            }
        }
    }
}
