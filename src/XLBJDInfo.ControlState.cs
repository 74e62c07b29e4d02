/*
 * Sets the enabled, visible, width and color state of the quotation bill page's header fields,
 * detail grid, buttons and links. It decides each control from the current control state (Add,
 * Edit, Browse or Delete), the workflow status and awaiter list, which modules are active, user
 * rights and quotation configuration read from the DBERP database. SetControlState applies its
 * rules one after another, so a later assignment replaces an earlier one for the same control, as
 * happens with btnMXOper, btnLJ and txtCustomer. Many rules only test whether a query returns a
 * row, through ExistsParamRecord. The final block recolors link-style labels from their final
 * Enabled value, so it has to stay after every rule that changes Enabled.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Drawing;        //用来设置字体颜色
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_PUBLIC;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_CONTROL.Button;
using BraraRia.N_CONTROL.Binder;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MODEL;
using BraraRia.CableSalesQuote;
using Newtonsoft.Json.Linq;
using BraraRia.N_MISPROAS;
using BraraRia.N_PUBLIC2;

namespace BraraRia.CableSalesQuote
{
    #region XLBJDInfo类
    public partial class XLBJDInfo : BDOBillBase
    {
        #region  SetControlState过程
        /// <summary>
        /// Page hook that recomputes the whole control state; every property below is reassigned on
        /// each call rather than toggled, so calling it again after a state change gives a
        /// consistent result.
        /// </summary>
        protected override void SetControlState()
        {
            // The base implementation runs first so that every local rule below can override what
            // it set.
            base.SetControlState();
            // In Add and Edit, the workflow's per-field rights for the XLXSBJ_BJD workflow are
            // applied first; any later Enabled assignment in this method for the same control
            // overrides what the workflow rights decided.
            if (ControlState == TControlState.Add
                || ControlState == TControlState.Edit)
            {
                //W.设置栏位权限
                _CurWorkFlow.SetFormRights(Page, _CurWorkFlow.GetWFID("XLXSBJ_BJD"), ControlState);
            }
          
            // The paging bar starts hidden and is only made visible again in Browse.
            pgBar.Visible = false;
            pgBar.Enabled = true;
            if (ControlState == TControlState.Browse)
            {
                pgBar.Visible = true;
                divBarQY.Visible = true;             
                // Passes the bill ID and every filter hidden-field value to SetRecordCount so the
                // paging bar reflects the current filter.
                SetRecordCount(pgBar, txtBJDID.Text, txtXSSXFilter.Value, txtXLXHIDFilter.Value, txtXLGGIDFilter.Value, txtXLBZIDFilter.Value
                    , txtDYDJIDFilter.Value, txtXLYSIDFilter.Value, txtBJCPFilter.Value, txtJGBBJFilter.Value
                    , txtZDXJJCLFilter.Value, txtCPMLFilter.Value, txtZHCPMLFilter.Value, txtBZFilter.Value);
                // Send and cancel-send are usable only while browsing; every other state disables
                // both.
                btnSend.Enabled = true;
                btnQXSend.Enabled = true;
            }
            else
            {
                pgBar.Visible = false;
                divBarQY.Visible = false;
                btnSend.Enabled = false;
                btnQXSend.Enabled = false;
            }
            if (ControlState == TControlState.Browse 
                || ControlState == TControlState.Browse)
            {
                // btnAIZXQK is enabled only in Browse; whether it is shown at all is decided later
                // by a module check.
                btnAIZXQK.Enabled = true;
            }
            else
            {
               btnAIZXQK.Enabled = false;
            }
            // While the page is in filter state the grid may not insert a row at a chosen
            // position.
            if (IsFilterState())
            {
                grdQuotationItems.CanInsertAtIndex = false;
            }
            else grdQuotationItems.CanInsertAtIndex = true;

            // These totals and bookkeeping fields are locked in every state; nothing later in this
            // method re-enables them.
            cbxKHID.Enabled = false;
            txtZJE.Enabled = false;
            txtZZL.Enabled = false;
            txtLRL.Enabled = false;
            txtBJDID.Enabled = false;
            txtFJS.Enabled = false;
            txtWHR.Enabled = false;
            datWHSJ.Enabled = false;
            txtLCZT.Enabled = false;
            txtYSFY.Enabled = false;

            // Locked first and then unlocked below for any state other than Browse or Delete,
            // which in practice means Add or Edit.
            chkYZB.Enabled = false;
            datYZBRQ.Enabled = false;
            datJHJHRQS.Enabled = false;
            datJHJHRQZ.Enabled = false;

            if (ControlState != TControlState.Browse
               && ControlState != TControlState.Delete)
            {
                chkYZB.Enabled = true;
                datYZBRQ.Enabled = true;
                datJHJHRQS.Enabled = true;
                datJHJHRQZ.Enabled = true;
            }

            // One connection and one SqlBuilder are shared by the inline queries below; each use
            // clears the builder first.
            var cnnDB = TContextDatabases.GetDatabase("DBERP");
            var sql = new SqlBuilder(cnnDB);
            String strSQL = "";
            // Workflow status code for this bill's current workflow instance, compared below
            // against fixed codes.
            String strZhuangTai = TWorkflow.Utils.WFGetBZSWID("XLXSBJ_BJD", _CurWorkFlow.GetWPID(WorkFlowId, WorkFlowInst));
            // Wrapping the user ID in commas makes Contains match a whole entry of the
            // comma-separated awaiter list: user "12" matches ",3,12," but not ",112,".
            String strAwaiter = "," + CurSession.UserId.Trim() + ",";
            // In Browse, the detail-operation button depends on the status: it is enabled only at
            // status "0010" and only for a user on the awaiter list. This value is replaced again
            // further down by the check against XLXSBJDBDMX.
            if (ControlState == TControlState.Browse && !strZhuangTai.Trim().Equals("ZZZZ") && !strZhuangTai.Trim().Equals("ZZZY"))
            {
                //根据当前主表单的状态设置从表功能按纽状态
                if (strZhuangTai.Equals("0010"))
                {
                    btnMXOper.Enabled = txtAWAITER.Value.Trim().Contains(strAwaiter);
                }
                else btnMXOper.Enabled = false;

            }
            else
            {
                btnMXOper.Enabled = false;
            }
            // When CheckLL is false, btnBJLR keeps whatever state it already had. Otherwise it is
            // enabled only in Browse with at least one detail row.
            if (CheckLL())
            {
                if (ControlState == TControlState.Browse)
                {
                    if (grdQuotationItems.RowCount > 0)
                    {
                        btnBJLR.Enabled = true;
                    }
                    else
                    {
                        btnBJLR.Enabled = false;
                    }
                }
                else
                {
                    btnBJLR.Enabled = false;
                }
            }
            // btnAGXJLUHZ always mirrors btnBJLR, including the case where CheckLL left btnBJLR
            // untouched.
            btnAGXJLUHZ.Enabled = btnBJLR.Enabled;
            // Same pattern for btnCLCB: untouched when CheckCLCB is false, otherwise enabled only
            // in Browse with detail rows.
            if (CheckCLCB())
            {
                if (ControlState == TControlState.Browse)
                {
                    if (grdQuotationItems.RowCount > 0)
                    {
                        btnCLCB.Enabled = true;
                    }
                    else
                    {
                        btnCLCB.Enabled = false;
                    }
                }
                else
                {
                    btnCLCB.Enabled = false;
                }
            }

            // A new bill keeps its category, price-table and quotation date locked in Add mode.
            if (ControlState == TControlState.Add)
            {
                CategoryCombo.Enabled = false;
                cbxJGBID.Enabled = false;
                // In Add mode the sales area is locked only when the category's JGBTJYSS setting
                // lists the item "2".
                if (("," + XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim()).XLXSBJFL_JGBTJYSS.TrimEnd() + ",").Contains(",2,")) cbxXSQYID.Enabled = false;
                datQuotationDate.Enabled = false;

                //3.行数大于0
                if (grdQuotationItems.RowCount > 0)
                {
                    // Once the grid has any rows, tax inclusion, the TJ and LJ values, payment
                    // term and invoice type are locked in Add mode. The sales unit is also locked
                    // when the comma-wrapped txtTJYSList includes B.
                    TaxInclusiveCheck.Enabled = false;
                    txtTJ.Enabled = false;
                    txtLJ.Enabled = false;
                    cbxFKQXNR.Enabled = false;
                    cbxPJLX.Enabled = false;
                    if (txtTJYSList.Text.Trim().Contains(",B,"))
                    {
                        cbxSYDWID.Enabled = false;
                    }
                }
            }
            // In Edit the tax-inclusive flag is always locked, whatever the row count.
            if (ControlState == TControlState.Edit) TaxInclusiveCheck.Enabled = false;

            // For a category whose XLXSBJFL_MXBH is 'JGB', TJ and LJ are locked in every state.
            // This can also lock them in Edit, where nothing above had locked them.
            if (ExistsParamRecord(cnnDB, "SELECT 1 FROM XLXSBJFL WHERE XLXSBJFL_BJFLID = :pBJFLID AND XLXSBJFL_MXBH = 'JGB'",
                    "pBJFLID", CategoryCombo.SelectedValue.Trim()))
            {
                txtTJ.Enabled = false;
                txtLJ.Enabled = false;
            }
            // btnLJ defaults to disabled and is enabled here only in Browse when CheckLJ passes;
            // the XLXSBJDBDMX check further down reassigns it again.
            btnLJ.Enabled = false;
            if (CheckLJ())
            {
                if (ControlState == TControlState.Browse)
                {
                    btnLJ.Enabled = true;
                }
            }

            // With the module active, province and city pickers are shown, and txtXM narrows to
            // make room. Width 354 drops to 234, or to 174 when the county picker is also shown.
            // The county picker appears only if some XLXSBJDQYFZB row joins to an XZQH row with a
            // non-blank county.
            if (DSActiveModule.IsActiveModule(100956005))
            {
                txtXM.Width = 234;
                cbxKHSZDPRO.Visible = true;
                cbxKHSZDCITY.Visible = true;
                sql.Clear();
                sql.Add(" select 1 from XLXSBJDQYFZB  left join XZQH on XZQH_XZQHID = XLXSBJDQYFZB_XZQHID  ");
                sql.Add(" where isnull(XZQH_COUNTY,' ') <> ' ' ");
                var dataset = cnnDB.OpenDataSet(sql);
                if (dataset.Tables[0].Rows.Count > 0)
                {
                    cbxKHSZDCOUNTY.Visible = true;
                    txtXM.Width = 174;
                }
                else
                {
                    cbxKHSZDCOUNTY.Visible = false;
                    txtXM.Width = 234;
                }
                
            }
            else
            {
                txtXM.Width = 354;
                cbxKHSZDPRO.Visible = false;
                cbxKHSZDCITY.Visible = false;
                cbxKHSZDCOUNTY.Visible = false;
            }
            // btnZDFX is shown only when CheckModule passes for its module number; its Enabled
            // state is set later to Browse only.
            if (CheckModule("100860068"))
            {
                btnZDFX.Visible = true;
            }
            else
            {
                btnZDFX.Visible = false;
            }
            // btnDRCS needs both the active module and CheckAFZNRDRBJCP; failing either hides it.
            if (DSActiveModule.IsActiveModule(100860125))
            {
                if (CheckAFZNRDRBJCP())
                {
                    btnDRCS.Visible = true;
                }
                else
                {
                    btnDRCS.Visible = false;
                }
            }
            else {
                btnDRCS.Visible = false;
            }
            // Each of these buttons starts hidden and is shown only when its module check passes.
            btnAIZXQK.Visible = false;
            if (CheckModule("102849002"))
            {
                btnAIZXQK.Visible = true;
            }
            btnBJCPJX.Visible = false;
            if (CheckModule("100860140"))
            {
                btnBJCPJX.Visible = true;
            }
            btnTBSJKSLR.Visible = false;
            if (CheckModule("100860154"))
            {
                btnTBSJKSLR.Visible = true;
            }

            // The project link and its companion start hidden behind the plain label; the Browse
            // block below may swap them.
            linkXM.Visible = false;
            linkXMMH.Visible = false;
            lblXM.Visible = true;

            String strTempSQL;
            // btnFZGX is shown only with the module active and when some XLXSTZYZ row for BJD with
            // QYGYGXXD 'Y' has an XLXSBJFLYZ entry for the current category.
            if (DSActiveModule.IsActiveModule(100860122))
            {
                strTempSQL = "select 1 from XLXSTZYZ WHERE ISNULL(XLXSTZYZ_QYGYGXXD,'N')='Y' AND XLXSTZYZ_MXBH='BJD' AND EXISTS(SELECT 1 FROM XLXSBJFLYZ ";
                strTempSQL += " where XLXSBJFLYZ_BJFLID=:pBJFLID AND XLXSBJFLYZ_YZID=XLXSTZYZ_YZID) ";
                if (ExistsParamRecord(cnnDB, strTempSQL, "pBJFLID", CategoryCombo.SelectedValue.Trim())) btnFZGX.Visible = true;
                else
                {
                    btnFZGX.Visible = false;
                }
            }
            else
            {
                btnFZGX.Visible = false;
            }

            if (ControlState == TControlState.Browse)
            {
                // In Browse, btnFZGX is enabled and the two pickers are locked; the else branch
                // reverses all three.
                btnFZGX.Enabled = true;
                cbxYSJDID.Enabled = false;
                cbxGYSID.Enabled = false;

                //售前客户的销售员是否与当前的操作员一致, 不一致进行提示告警
                BidFormConfig xlBjPzxx = XLBJDUtils.GetQuotationConfig(100860000);
                // CustomerSource selects which customer table is checked. KH is matched by KH_MC
                // and yields KH_TXY; KHXX is matched by KHXX_MC and yields KHXX_FZR. Only the
                // first matching row is used. If that value and GetTXYValue() are both non-blank
                // and differ, lblTXY turns red and shows the customer's value in its tooltip; a
                // blank on either side raises no warning.
                if (xlBjPzxx.CustomerSource == "KH")
                {
                    sql.Clear();
                    sql.Add(" select KH_TXY from KH where KH_MC = :pMC ");
                    sql.ParamByName("pMC").Value = txtCustomer.Text.Trim();
                    var dataset = cnnDB.OpenDataSet(sql);
                    if (dataset.Tables[0].Rows.Count > 0)
                    {
                        String strTXY = dataset.Tables[0].Rows[0][0].ToString().Trim();
                        if (!GetTXYValue().Equals(strTXY) && !strTXY.Equals("") && !GetTXYValue().Equals(""))
                        {
                            lblTXY.ForeColor = System.Drawing.Color.Red;
                            lblTXY.ToolTip = "客户销售员：" + strTXY;
                        }
                    }
                }
                else if (xlBjPzxx.CustomerSource == "KHXX")
                {
                    sql.Clear();
                    sql.Add(" select KHXX_FZR from KHXX where KHXX_MC = :pKHXX_MC ");
                    sql.ParamByName("pKHXX_MC").Value = txtCustomer.Text.Trim();
                    var dataset = cnnDB.OpenDataSet(sql);
                    if (dataset.Tables[0].Rows.Count > 0)
                    {
                        String strTXY = dataset.Tables[0].Rows[0][0].ToString().Trim();
                        if (!GetTXYValue().Equals(strTXY) && !strTXY.Equals("") && !GetTXYValue().Equals(""))
                        {
                            lblTXY.ForeColor = System.Drawing.Color.Red;
                            lblTXY.ToolTip = "客户销售员：" + strTXY;
                        }
                    }
                }

                // The project link replaces the label in Browse when the bill has a project ID or
                // the configuration's ProjectArchiveLink is "Y".
                if (!txtXMID.Value.Trim().Equals("") || xlBjPzxx.ProjectArchiveLink == "Y")
                {
                    linkXM.Visible = true;
                    linkXMMH.Visible = true;
                    linkXM.Enabled = true;
                    lblXM.Visible = false;

                }
            }
            else
            {
                // Leaving Browse resets the warning color and tooltip that the Browse branch may
                // have set on an earlier call.
                btnFZGX.Enabled = false;
                cbxYSJDID.Enabled = true;
                cbxGYSID.Enabled = true;
                lblTXY.ForeColor = System.Drawing.Color.Black;
                lblTXY.ToolTip = "";
            }

            SetHQJCL();
            
            
            // Any XLXSBJDBDMX row for this bill with BDBZ other than '0' disables the four detail
            // buttons. This overrides the earlier status-based btnMXOper value and the
            // CheckLJ-based btnLJ value.
            strSQL = "select  top 1 XLXSBJDBDMX_BJDID from XLXSBJDBDMX where XLXSBJDBDMX_BJDID = :pBJDID and XLXSBJDBDMX_BDBZ <> '0' ";
            if (ExistsParamRecord(cnnDB, strSQL, "pBJDID", txtBJDID.Text.Trim()))
            {
                btnMXOper.Enabled = false;
                btnLJ.Enabled = false;
                btnBJ.Enabled = false;
                btnPLTJNEW.Enabled = false;
            }
            else
            { 
                // Without such a row, these buttons require Browse, the user on the workflow's
                // comma-wrapped Awaiter list, and Master.CanEdit. For btnMXOper this replaces the
                // earlier status "0010" check.
                btnBJ.Enabled = ControlState == TControlState.Browse && _CurWorkFlow.Awaiter.IndexOf("," + CurSession.UserId + ",") >= 0 && Master.CanEdit;
                btnPLTJNEW.Enabled = ControlState == TControlState.Browse && _CurWorkFlow.Awaiter.IndexOf("," + CurSession.UserId + ",") >= 0 && Master.CanEdit;
                btnMXOper.Enabled = ControlState == TControlState.Browse && _CurWorkFlow.Awaiter.IndexOf("," + CurSession.UserId + ",") >= 0 && Master.CanEdit;
                btnLJ.Enabled = ControlState == TControlState.Browse;
            }
            // The same three-part condition (Browse, awaiting user, Master.CanEdit) gates the
            // buttons and link-style labels below. Their colors are derived from the result at the
            // end of the method.
            btnBJCPJX.Enabled = ControlState == TControlState.Browse && _CurWorkFlow.Awaiter.IndexOf("," + CurSession.UserId + ",") >= 0 && Master.CanEdit;
            btnTBSJKSLR.Enabled = ControlState == TControlState.Browse && _CurWorkFlow.Awaiter.IndexOf("," + CurSession.UserId + ",") >= 0 && Master.CanEdit;
            lblTJ.Enabled = ControlState == TControlState.Browse && _CurWorkFlow.Awaiter.IndexOf("," + CurSession.UserId + ",") >= 0 && Master.CanEdit;
            lblLJ.Enabled = ControlState == TControlState.Browse && _CurWorkFlow.Awaiter.IndexOf("," + CurSession.UserId + ",") >= 0 && Master.CanEdit;
            lblJGBID.Enabled = ControlState == TControlState.Browse && _CurWorkFlow.Awaiter.IndexOf("," + CurSession.UserId + ",") >= 0 && Master.CanEdit;
            linkSYDWID.Enabled = ControlState == TControlState.Browse && _CurWorkFlow.Awaiter.IndexOf("," + CurSession.UserId + ",") >= 0 && Master.CanEdit;
            linkFKQXNR.Enabled = ControlState == TControlState.Browse && _CurWorkFlow.Awaiter.IndexOf("," + CurSession.UserId + ",") >= 0 && Master.CanEdit;
            lblPJLX.Enabled = ControlState == TControlState.Browse && _CurWorkFlow.Awaiter.IndexOf("," + CurSession.UserId + ",") >= 0 && Master.CanEdit;
            lblZJE.Enabled = ControlState == TControlState.Browse && _CurWorkFlow.Awaiter.IndexOf("," + CurSession.UserId + ",") >= 0 && Master.CanEdit;      
            // These notes are editable only in Add or Edit. The Browse-only items below
            // are the reverse.
            lblFKSM.Enabled = ControlState == TControlState.Add || ControlState == TControlState.Edit;
            lblBZ.Enabled = ControlState == TControlState.Add || ControlState == TControlState.Edit;
            // Display-only actions are usable in Browse regardless of the awaiter list.
            lblZLGZCLS.Enabled = ControlState == TControlState.Browse;
            lblBJDID.Enabled = ControlState == TControlState.Browse;
            btnZDFX.Enabled = ControlState == TControlState.Browse;
            btnBJFK.Enabled = ControlState == TControlState.Browse;
            btnBDBJ.Enabled = ControlState == TControlState.Browse;
            btnBJSM.Enabled = ControlState == TControlState.Browse;
            lblFKQXTJB.Enabled = ControlState == TControlState.Add || ControlState == TControlState.Edit;
            linkZZL.Enabled = ControlState == TControlState.Browse;    
            btnZCJH.Enabled = ControlState == TControlState.Browse; //转产建议
            // Both material buttons start disabled. MaterialFeeMethod is comma-wrapped so items
            // match whole: "1,3" becomes ",1,3," and matches ",3,". An empty setting leaves the
            // string empty, so nothing matches and both stay disabled.
            btnCLCYZD.Enabled = false; //材料采用制单
            btnYLZDFP.Enabled = false; //预领制单分配
            BidFormConfig xlxsbjdpzxx = XLBJDUtils.GetQuotationConfig(100860014);
            string strCLYLZJFS = string.Empty;
            if (!string.IsNullOrEmpty(xlxsbjdpzxx.MaterialFeeMethod))
            {
                strCLYLZJFS = "," + xlxsbjdpzxx.MaterialFeeMethod + ",";
            }
            if (strCLYLZJFS.Contains(",2,") || strCLYLZJFS.Contains(",3,") || strCLYLZJFS.Contains(",4,"))
            {
                if (ControlState == TControlState.Browse && _CurWorkFlow.Awaiter.IndexOf("," + CurSession.UserId + ",") >= 0 && Master.CanEdit)
                {
                    btnCLCYZD.Enabled = true;
                    btnYLZDFP.Enabled = true;
                }
            }

            // StaffList is comma-wrapped the same way. When it includes XZQHID, the province and
            // city pickers are locked in Add mode.
            BidFormConfig xlxsbjpzpzxx = XLBJDUtils.GetQuotationConfig(100860000);
            String strBMYSLIST = string.Empty;
            if (!string.IsNullOrEmpty(xlxsbjpzpzxx.StaffList))
            {
                strBMYSLIST = "," + xlxsbjpzpzxx.StaffList + ",";
            }
            if (strBMYSLIST.Contains(",XZQHID,"))
            {
                if (ControlState == TControlState.Add)
                {
                    cbxKHSZDCITY.Enabled = false;
                    cbxKHSZDPRO.Enabled = false;
                }
            }
            btnKHWL.Visible = false;
            // DetailSelectionInfo is tested as a plain substring, without comma wrapping.
            if (xlxsbjpzpzxx.DetailSelectionInfo.Contains("KHWLDR")) btnKHWL.Visible = true;
            btnCXJS.Visible = false;
            // btnCXJS is shown when a supply customer exists, and is enabled only under the same
            // Browse, awaiter and CanEdit condition.
            if (XLBJDUtils.ExistSupplyCustomer()) btnCXJS.Visible = true;
            btnCXJS.Enabled = false;
            if (ControlState == TControlState.Browse && _CurWorkFlow.Awaiter.IndexOf("," + CurSession.UserId + ",") >= 0 && Master.CanEdit)
            {
                btnCXJS.Enabled = true;
            }
            // btnDZ needs DZ in StaffList and workflow status "0010".
            btnDZ.Visible = false;
            if (strBMYSLIST.Contains(",DZ,") && strZhuangTai.Equals("0010"))
            {
                btnDZ.Visible = true;
            }
            // The customer link is used instead of the label only when CheckModule passes and
            // CustomerSource is KHXX.
            linkKH.Visible = false;
            linkKHMH.Visible = false;
            linkKH.Enabled = false;
            lblKH.Visible = true;
            if (CheckModule("100956000"))
            {
                if (xlxsbjpzpzxx.CustomerSource == "KHXX")
                {
                    linkKH.Visible = true;
                    linkKHMH.Visible = true;
                    linkKH.Enabled = true;
                    lblKH.Visible = false;

                }
            }
            linkKHDH.Visible = false;
            linkKHDHMH.Visible = false;
            linkKHDH.Enabled = false;
            lblKHDH.Visible = true;
            // A non-empty GetKHDHURL() replaces the phone label with a link and makes the phone
            // text box read-only.
            if (!GetKHDHURL().Equals(""))
            {
                linkKHDH.Visible = true;
                linkKHDHMH.Visible = true;
                linkKHDH.Enabled = true;
                lblKHDH.Visible = false;
                txtKHDH.Enabled = false;
            }
            // Outside Browse and Delete, the customer name is locked once a BJD row with this bill
            // ID exists, and free otherwise.
            if (ControlState != TControlState.Browse && ControlState != TControlState.Delete)
            { 
                if (ExistsParamRecord(cnnDB, "select 1 from BJD where BJD_BJDID=:pBJDID", "pBJDID", txtBJDID.Text.Trim())) txtCustomer.Enabled = false;
                else txtCustomer.Enabled = true;
            }

          

            // When XSCBXKHID() is false this overrides the txtCustomer.Enabled value set just
            // above: the customer text is always locked and narrowed to make room for txtKHID.
            if (!XSCBXKHID())
            {
                // txtCustomer is narrowed from 354 to 245 pixels here.
                txtKHID.Visible = true;
                cbxKHID.Visible = false;
                txtCustomer.Width = Unit.Pixel(245);
                txtCustomer.Enabled = false;
            }
            else
            {
                txtKHID.Visible = false;
                txtCustomer.Width = Unit.Pixel(354);
                // In Browse or Delete this forces false; otherwise it keeps the value chosen by
                // the BJD check above.
                txtCustomer.Enabled = ControlState != TControlState.Browse && ControlState != TControlState.Delete && txtCustomer.Enabled;
            }

            // In Add mode the grid is fully read-only as soon as any detail row has ZB of P or Y
            // with a nonzero ZBSL.
            if (ControlState == TControlState.Add)
            {
                if (ExistsParamRecord(cnnDB, "select 1 from XLXSBJDMX where XLXSBJDMX_ZB in('P','Y') and XLXSBJDMX_ZBSL<>0 and XLXSBJDMX_BJDID=:pBJDID", "pBJDID", txtBJDID.Text.Trim()))
                {
                    grdQuotationItems.CanDelete = false;
                    grdQuotationItems.CanEdit = false;
                    grdQuotationItems.CanDeleteAll = false;
                    grdQuotationItems.CanInsert = false;
                    grdQuotationItems.CanInsertAtIndex = false;
                }
            }
            
            // The AI button area follows the user's Open right on right 102849000, independent of
            // control state.
            if (OpRightUtils.GetUserRight(CurSession.UserId, 102849000).Open)
            {
                divAiButton.Visible = true;
            }
            else divAiButton.Visible = false;

            // Link-style labels are drawn gray (#6f6f6f) when disabled and blue (#0000ff) when
            // enabled. These lines must run after every Enabled assignment above, or the color
            // would not match the state.
            if (!lblTJ.Enabled) lblTJ.ForeColor = ColorTranslator.FromHtml("#6f6f6f");
            else lblTJ.ForeColor = ColorTranslator.FromHtml("#0000ff");
            
            if (!lblLJ.Enabled) lblLJ.ForeColor = ColorTranslator.FromHtml("#6f6f6f");
            else lblLJ.ForeColor = ColorTranslator.FromHtml("#0000ff");
            
            if (!lblJGBID.Enabled) lblJGBID.ForeColor = ColorTranslator.FromHtml("#6f6f6f");
            else lblJGBID.ForeColor = ColorTranslator.FromHtml("#0000ff");
            
            if (!lblZJE.Enabled) lblZJE.ForeColor = ColorTranslator.FromHtml("#6f6f6f");
            else lblZJE.ForeColor = ColorTranslator.FromHtml("#0000ff");
            
            if (!linkZZL.Enabled) linkZZL.ForeColor = ColorTranslator.FromHtml("#6f6f6f");
            else linkZZL.ForeColor = ColorTranslator.FromHtml("#0000ff");
            
            if (!linkKH.Enabled) linkKH.ForeColor = ColorTranslator.FromHtml("#6f6f6f");
            else linkKH.ForeColor = ColorTranslator.FromHtml("#0000ff");
            
            if (!linkXM.Enabled) linkXM.ForeColor = ColorTranslator.FromHtml("#6f6f6f");
            else linkXM.ForeColor = ColorTranslator.FromHtml("#0000ff");
            
            if (!linkKHDH.Enabled) linkKHDH.ForeColor = ColorTranslator.FromHtml("#6f6f6f");
            else linkKHDH.ForeColor = ColorTranslator.FromHtml("#0000ff");
            
            if (!lblFKSM.Enabled) lblFKSM.ForeColor = ColorTranslator.FromHtml("#6f6f6f");
            else lblFKSM.ForeColor = ColorTranslator.FromHtml("#0000ff");
            
            if (!lblBZ.Enabled) lblBZ.ForeColor = ColorTranslator.FromHtml("#6f6f6f");
            else lblBZ.ForeColor = ColorTranslator.FromHtml("#0000ff");
            
            if (!linkSYDWID.Enabled) linkSYDWID.ForeColor = ColorTranslator.FromHtml("#6f6f6f");
            else linkSYDWID.ForeColor = ColorTranslator.FromHtml("#0000ff");
            
            if (!linkFKQXNR.Enabled) linkFKQXNR.ForeColor = ColorTranslator.FromHtml("#6f6f6f");
            else linkFKQXNR.ForeColor = ColorTranslator.FromHtml("#0000ff");

            if (!lblPJLX.Enabled) lblPJLX.ForeColor = ColorTranslator.FromHtml("#6f6f6f");
            else lblPJLX.ForeColor = ColorTranslator.FromHtml("#0000ff");
          

            // The label texts follow cbxKHID.Visible, which is false whenever XSCBXKHID() is false
            // and otherwise keeps its earlier visibility.
            if (cbxKHID.Visible)
            {
                lblSYDWID.Text = "客户：";
                linkSYDWID.Text = "客户";
                linkSYDWID.ToolTip = "客户调整";
                lblKH.Text = "售前客户：";
                linkKH.Text = "售前客户";
            }
            else
            {
                lblSYDWID.Text = "销售单位：";
                linkSYDWID.Text = "销售单位";
                linkSYDWID.ToolTip = "销售单位调整";
                lblKH.Text = "客户：";
                linkKH.Text = "客户";
            }
            
        }
        #endregion

        /// <summary>
        /// Builds its own SqlBuilder, so the shared builder in SetControlState is not disturbed. It
        /// binds one named parameter and returns true when the first result table has at least one
        /// row. Callers select 1, so only existence matters.
        /// </summary>
        private bool ExistsParamRecord(TDatabase cnnDB, string strSQL, string strParamName, object paramValue)
        {
            var sql = new SqlBuilder(cnnDB);
            sql.Add(strSQL);
            sql.ParamByName(strParamName).Value = paramValue;
            var dataset = cnnDB.OpenDataSet(sql);
            return dataset.Tables[0].Rows.Count > 0;
        }
    }
    #endregion
}
