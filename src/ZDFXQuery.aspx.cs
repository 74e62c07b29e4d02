/*
 * Query page for quotation collision analysis: each load registers the permission id, master page,
 * condition entity and query table with SingleQueryBase, and on the first request it fills the
 * collision-type lists from the quotation configuration. Conditions serialized into the master
 * page's DefaultCondition hidden field are restored into queryentity. When the restored SFYXXG
 * condition is "N", the collided quote number is taken from the condition and its text box is
 * disabled; SetControlState puts it back after base.SetControlState runs. QueryLogicValid refuses
 * any query without that number. The codes of the enabled collision types are gathered in sZDYY
 * and copied into HidZDYY by HidControls.
 */
using System;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.Dialog;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    public class ZDFXQuery : SingleQueryBase
    {
        /// <summary>
        /// Given to the base as CurQueryTable on every load; the field name must match the control
        /// ID in the page markup.
        /// </summary>
        protected Table QueryTalbe;
        protected gtLabel GtLabel7;
        /// <summary>
        /// Receives one item per enabled collision type, with codes 1 to 16 as values.
        /// </summary>
        protected gtCheckedDropDownList cbxZDLX;
        protected gtLabel GtLabel3;
        protected gtTextBox txtBZBJDH;
        protected gtLabel GtLabel1;
        protected gtTextBox txtZCBJDH;
        protected gtLabel GtLabel10;
        /// <summary>
        /// Filled by WorkFlowUtils with the workflow states for XLXSBJ_BJD.
        /// </summary>
        protected gtCheckedDropDownList cbxWFState;
        protected gtLabel lblJ;
        protected gtNumTextBox txtND;
        protected gtLabel lblN;
        protected gtLabel GtLabel2;
        protected gtDateTimeTextBox datBJRQS;
        protected gtLabel GtLabel4;
        protected gtDateTimeTextBox datBJRQZ;
        protected gtLabel GtLabel5;
        protected gtTextBox txtKH;
        protected gtLabel GtLabel11;
        protected gtTextBox txtKHLXR;
        protected gtLabel GtLabel13;
        protected gtTextBox txtKHDH;
        protected gtLabel GtLabel6;
        protected gtTextBox txtXM;
        protected gtLabel GtLabel8;
        protected gtTextBox txtTXY;
        protected gtLabel GtLabel12;
        protected gtComboBox cbxBJFL;
        /// <summary>
        /// This row and the two below are hidden when none of the types from 8 to 15 is enabled.
        /// </summary>
        protected TableRow tdBAXMKH;
        protected gtLabel lblBAXMKH;
        protected gtTextBox txtBAXMKH;
        protected TableRow tdBACKRQ;
        protected gtLabel lblBACKRQ;
        protected gtDateTimeTextBox datBACKRQ;
        protected TableRow tdBAXMXSY;
        protected gtLabel lblBAXMTXY;
        protected gtTextBox txtBAXMTXY;
        protected gtCheckBox chkPCXTBJD;
        protected gtLabel GtLabel9;
        protected gtCheckedDropDownList chkBJY;
        protected gtCheckBox chkBJRQDX;
        protected gtLabel GtLabel14;
        /// <summary>
        /// Gets the same items as cbxZDLX, except types 8, 9 and 10.
        /// </summary>
        protected gtCheckedDropDownList chkPXYXJ;
        protected gtCheckBox chkYFK;
        protected gtLabel lblSFYXXG;
        /// <summary>
        /// Carries the SFYXXG condition and is hidden on every load.
        /// </summary>
        protected gtTextBox HidBJDSFYXXG;
        protected gtLabel lblZDYY;
        protected gtTextBox HidZDYY;

        /// <summary>
        /// A new instance on each request; it is shared with the base as CurQueryEntity and
        /// refilled from DefaultCondition, so FieldByName reads the serialized condition.
        /// </summary>
        CollisionQuery queryentity = new CollisionQuery();
        /// <summary>
        /// 默认主表单位
        /// </summary>
        public MasterSingleQuery Master
        {
            // The cast throws if the page runs under a master of another type.
            get { return (MasterSingleQuery)Page.Master; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            //权限ID
            UMID = 100860068;
            //功能名称
            UMName = "查询";
            //当前的主表单
            CurMaster = Master;//当前的主表单
            //当前的查询条件实体
            CurQueryEntity = queryentity;
            //当前查询表格
            CurQueryTable = QueryTalbe;

            // Dropdown items and sZDYY are built only on the first request.
            if (!IsPostBack)
            {
                //初始化查询系统
                InitControls();
            }
            // Hidden by style rather than by Visible=false, so these boxes are still rendered and
            // their values go to the client and come back.
            lblSFYXXG.Style["display"] = "none";
            HidBJDSFYXXG.Style["display"] = "none";

            lblZDYY.Style["display"] = "none";
            HidZDYY.Style["display"] = "none";

            InitPage();
            // Assumes the master holds a HiddenField with the ID DefaultCondition; otherwise the
            // cast or the Value read fails.
            HiddenField DefaultCondition = (HiddenField)this.Master.FindControl("DefaultCondition");
            string scondition = DefaultCondition.Value.ToString();
            // An empty value means no saved condition, and the entity keeps its fresh state.
            if(scondition!="")
            {
                queryentity.UnSerializeCondition(scondition);
            }

            HidBJDSFYXXG.Text = queryentity.FieldByName("SFYXXG").Value;
            // Case-sensitive and untrimmed, while HidControls trims before comparing; a value of "
            // N" locks the box there but is not copied here.
            if (HidBJDSFYXXG.Text.Equals("N"))
            {
                txtBZBJDH.Text = queryentity.FieldByName("BZBJDH").Value;
                // Kept so that SetControlState can restore the number after the base has run.
                sBZBJDH = txtBZBJDH.Text;
            }
            
                
            if (!IsPostBack)
            {
                HidControls();
            }
        }
        
        /// <summary>
        /// Runs before the base checks; a number made only of spaces counts as empty.
        /// </summary>
        protected override bool QueryLogicValid()
        {

            if (txtBZBJDH.Text.Trim().Equals(""))
            {
                ShowMessage("报价单号(被撞)不允许为空！");
                return false;
            }

            return base.QueryLogicValid();
        }

        protected override void SetControlState()
        {
            base.SetControlState();
            // sBZBJDH is non-empty only when SFYXXG was "N" on this request.
            if (!sBZBJDH.Trim().Equals(""))
            {
                txtBZBJDH.Text = sBZBJDH;
                HidControls();
            }
        }

        private void InitControls()
        {
            // Becomes true when any type from 8 to 15 is enabled; it decides whether the filing
            // rows are shown.
            bool flag = false; ;
            WorkFlowUtils.SetCheckedDropDownList_WFPROC("XLXSBJ_BJD", cbxWFState);

            // Uses the same number as UMID to read the quotation configuration.
            BidFormConfig tModel = XLBJDUtils.GetQuotationConfig(100860068);
            // Only cbxZDLX is cleared here.
            cbxZDLX.ClearItems();
            if (tModel.CustomerNotificationRule == "Y")
            {
                cbxZDLX.Items.Add(new System.Web.UI.WebControls.ListItem("客户+销售员相撞", "1"));
                chkPXYXJ.Items.Add(new System.Web.UI.WebControls.ListItem("客户+销售员相撞", "1"));
                // Each code is appended with a trailing comma, e.g. types 1, 2 and 5 give
                // "1,2,5,".
                sZDYY = sZDYY + "1,";
            }
            if (tModel.CustomerNameSurcharge == "Y")
            {
                cbxZDLX.Items.Add(new System.Web.UI.WebControls.ListItem("客户名称重复", "2"));
                chkPXYXJ.Items.Add(new System.Web.UI.WebControls.ListItem("客户名称重复", "2"));
                sZDYY = sZDYY + "2,";
            }
            if (tModel.ProjectNameSurcharge == "Y")
            {
                cbxZDLX.Items.Add(new System.Web.UI.WebControls.ListItem("项目名称重复", "3"));
                chkPXYXJ.Items.Add(new System.Web.UI.WebControls.ListItem("项目名称重复", "3"));
                sZDYY = sZDYY + "3,";
            }
            if (tModel.ProjectNameAdditionalSurcharge == "Y")
            {
                cbxZDLX.Items.Add(new System.Web.UI.WebControls.ListItem("项目名称词组重复", "4"));
                chkPXYXJ.Items.Add(new System.Web.UI.WebControls.ListItem("项目名称词组重复", "4"));
                sZDYY = sZDYY + "4,";
            }
            if (tModel.ProductSurcharge == "Y")
            {
                cbxZDLX.Items.Add(new System.Web.UI.WebControls.ListItem("产品重复", "5"));
                chkPXYXJ.Items.Add(new System.Web.UI.WebControls.ListItem("产品重复", "5"));
                sZDYY = sZDYY + "5,";
            }
            if (tModel.ProductFloatSurcharge == "Y")
            {
                // Code 14 is added between 5 and 6, so list order follows this code, not the
                // numbers.
                cbxZDLX.Items.Add(new System.Web.UI.WebControls.ListItem("按产品个数区间+分段重复率查产品重复", "14"));
                chkPXYXJ.Items.Add(new System.Web.UI.WebControls.ListItem("按产品个数区间+分段重复率查产品重复", "14"));
                sZDYY = sZDYY + "14,";
            }
            if (tModel.ProductQuantitySurcharge == "Y")
            {
                cbxZDLX.Items.Add(new System.Web.UI.WebControls.ListItem("产品+数量重复", "6"));
                chkPXYXJ.Items.Add(new System.Web.UI.WebControls.ListItem("产品+数量重复", "6"));
                sZDYY = sZDYY + "6,";
            }
            // Type 16 depends on ZDFXPZHelper rather than on the configuration object.
            if (ZDFXPZHelper.IsGGSLCFEnabled())
            {
                cbxZDLX.Items.Add(new System.Web.UI.WebControls.ListItem("规格+数量重复", "16"));
                chkPXYXJ.Items.Add(new System.Web.UI.WebControls.ListItem("规格+数量重复", "16"));
                sZDYY = sZDYY + "16,";
            }
            if (tModel.SpecSurcharge == "Y")
            {
                cbxZDLX.Items.Add(new System.Web.UI.WebControls.ListItem("仅型号规格重复", "7"));
                chkPXYXJ.Items.Add(new System.Web.UI.WebControls.ListItem("仅型号规格重复", "7"));
                sZDYY = sZDYY + "7,";
            }
            // Types 8 to 10 go to cbxZDLX only, not to chkPXYXJ.
            if (tModel.SimilarItemCustomerNameSurcharge == "Y")
            {
                cbxZDLX.Items.Add(new System.Web.UI.WebControls.ListItem("备案项目客户名称重复", "8"));
                flag = true;
                sZDYY = sZDYY + "8,";
            }
            if (tModel.SimilarItemNameSurcharge == "Y")
            {
                cbxZDLX.Items.Add(new System.Web.UI.WebControls.ListItem("备案项目名称重复", "9"));
                flag = true;
                sZDYY = sZDYY + "9,";
            }
            if (tModel.SimilarItemNameSameSurcharge == "Y")
            {
                cbxZDLX.Items.Add(new System.Web.UI.WebControls.ListItem("备案项目名称+销售员重复", "10"));
                flag = true;
                sZDYY = sZDYY + "10,";
            }
            // Types 11, 12, 13 and 15 also set flag, so the filing rows stay visible for them.
            if (tModel.ProjectCustomerNameLimit == "Y")
            {
                cbxZDLX.Items.Add(new System.Web.UI.WebControls.ListItem("项目与客户名称相撞", "11"));
                chkPXYXJ.Items.Add(new System.Web.UI.WebControls.ListItem("项目与客户名称相撞", "11"));
                flag = true;
                sZDYY = sZDYY + "11,";
            }
            if (tModel.ContactSurcharge == "Y")
            {
                cbxZDLX.Items.Add(new System.Web.UI.WebControls.ListItem("客户联系人重复", "12"));
                chkPXYXJ.Items.Add(new System.Web.UI.WebControls.ListItem("客户联系人重复", "12"));
                flag = true;
                sZDYY = sZDYY + "12,";
            }
            if (tModel.PhoneSurcharge == "Y")
            {
                cbxZDLX.Items.Add(new System.Web.UI.WebControls.ListItem("客户电话重复", "13"));
                chkPXYXJ.Items.Add(new System.Web.UI.WebControls.ListItem("客户电话重复", "13"));
                flag = true;
                sZDYY = sZDYY + "13,";
            }
            if (tModel.CustomerNameItemSurcharge == "Y")
            {
                cbxZDLX.Items.Add(new System.Web.UI.WebControls.ListItem("客户名称、项目名称重复", "15"));
                chkPXYXJ.Items.Add(new System.Web.UI.WebControls.ListItem("客户名称、项目名称重复", "15"));
                flag = true;
                sZDYY = sZDYY + "15,";
            }

            cbxZDLX.ShowValue = false;
            if (!flag)
            {
                tdBACKRQ.Visible = false;
                tdBAXMKH.Visible = false;
                tdBAXMXSY.Visible = false;
            }
            // Two fixed choices that do not depend on the configuration.
            chkBJY.ClearItems();
            chkBJY.Items.Add(new System.Web.UI.WebControls.ListItem("客户+销售员相同", "1"));
            chkBJY.Items.Add(new System.Web.UI.WebControls.ListItem("销售员相同", "2"));
            chkBJY.ShowValue = false;


            string sSql = "select XLXSBJFL_BJFLID,XLXSBJFL_BJFLMC from XLXSBJFL where 1=1 ";
            // When the BJU012 option is not blank, the category list is limited to the ID it
            // holds.
            if (!string.IsNullOrEmpty(GetOption("BJU012").Trim()))
            {
                sSql = sSql + " and " + CMISproDataBase.GetWhereEqual("XLXSBJFL_BJFLID", GetOption("BJU012").Trim());
            }
            // Sorted by display order first, with the category ID breaking ties.
            sSql += "  order by XLXSBJFL_XSXH,XLXSBJFL_BJFLID ";
            TComboBox.SetComboBox("DBERP", cbxBJFL, sSql, true);

        }
        private void HidControls()
        {
            // Locks the collided quote number when the restored condition forbids changing it.
            if (HidBJDSFYXXG.Text.Trim() == "N")
            {
                txtBZBJDH.Enabled = false;
            }
            else
            {
                txtBZBJDH.Enabled = true;
            }

            // sZDYY is filled only in InitControls, so it is empty when this runs on a postback.
            HidZDYY.Text = sZDYY;
        }
        private string sZDYY="";
        private string sBZBJDH = "";
    }
}
