/*
 * Sets which price, cost and factor columns of the quotation item grid, which total-amount
 * controls and which toolbar buttons are visible on the quotation page. The inputs are the
 * workflow step id sWPID, the flag sJLRBJCP and a comma list of controls to hide. Category
 * settings from CategoryCombo add a factor column and a set of columns that may be shown again.
 * The blocks run in a fixed order and each later block can undo an earlier one. The step block
 * hides things only when sJLRBJCP is "Y"; otherwise permission checks decide the buttons. Then
 * sHidJSLMList hides more, and a final request-number check sets the feedback and file buttons.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.TD;
using BraraRia.N_MISPRO.DB;
using BraraRia.N_MISPRO.AP;
using System.Web.UI.HtmlControls;
using BraraRia.N_PUBLIC.Utility;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MODEL.APP;
using BraraRia.CableSalesQuote;
using BraraRia.N_MISPRO.Utility;
using TWorkflow_Utils = BraraRia.N_WORKFLOW.TWorkflow.Utils;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// 设置和绑定，报价单的标价
        /// </summary>
        /// <param name="sJLRBJCP"></param>
        /// <param name="sWPID"></param>
        /// <param name="sHidJSLMList"></param>
        private void SetJLRBJCPCol(string sJLRBJCP, string sWPID, string sHidJSLMList)
        {
            // Loads the settings of the selected category; its XSYLRYZID, XSYKJJGHJ and XSYKJJGLM
            // values drive the branches below.
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());

            // Holds the category's factor id only when the query below finds a matching row;
            // otherwise it stays empty and no factor column is shown again.
            String xsylryzid = "";
            if (!bjflxx.XLXSBJFL_XSYLRYZID.Trim().Equals("")) {
                // Matches a XLXSTZYZ row for 'BJD' with this factor id whose WPIDLIST is blank or
                // holds sWPID as a whole comma entry. For example, ",0010,0020," matches
                // '%,0020,%' but not '%,002,%'. Single quotes are doubled so a quote in a value
                // does not end the SQL literal.
                if (CMISproDataBase.ExistsRecord("DBERP", String.Format("SELECT 1 " +
                                                             "FROM XLXSTZYZ WHERE XLXSTZYZ_MXBH='BJD' " +
                                                             "AND XLXSTZYZ_YZID='{0}' " +
                                                             "AND (ISNULL(XLXSTZYZ_WPIDLIST,' ') = ' ' OR (','||rtrim(XLXSTZYZ_WPIDLIST)||',') like '%,{1},%') ",
                                                             bjflxx.XLXSBJFL_XSYLRYZID.Trim().Replace("'", "''"), sWPID.Replace("'", "''")))) {
                    xsylryzid = bjflxx.XLXSBJFL_XSYLRYZID.Trim();
                }
            }
            
            // The total-amount label, colon label and textbox start visible; only the hide
            // branches below and a hidden XLXSBJDMX_BJJE turn them off.
            lblZJE.Visible = true;
            lbllblZJEMH.Visible = true;
            txtZJE.Visible = true;

            // With no step id, hiding happens only when sJLRBJCP is "Y". Step "0010" below hides
            // the same columns, but that branch leaves btnPLTJNEW as it is.
            if (sWPID.Equals(""))
            {
                if (sJLRBJCP.Equals("Y"))
                {
                    // Hides the cost and price columns; the visibility is set directly on the
                    // value FindColumnByFieldName returns, so each named column must exist in the
                    // grid.
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").Visible = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLCB").Visible = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBJJ").Visible = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").Visible = false;

                    // Hides TZYZ_BJ01 to TZYZ_BJ20; PadLeft gives two digits, so j = 7 gives
                    // "TZYZ_BJ07".
                    for (int j = 1; j <= 20; j++) {
                        grdQuotationItems.FindColumnByFieldName("TZYZ_BJ" + j.ToString().Trim().PadLeft(2, '0')).Visible = false;
                    }

                    // Runs after the loop, so a factor id such as "BJ05" makes TZYZ_BJ05 visible
                    // again even though the loop hid it.
                    if (!xsylryzid.Equals(""))
                        grdQuotationItems.FindColumnByFieldName("TZYZ_" + xsylryzid).Visible = true;

                    // Hides the price-before-adjustment, adjusted price, maximum-limit and amount
                    // columns that go with the list price.
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZQCPBJ").Visible = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZCPBJ").Visible = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CPBJ").Visible = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZQZDXJ").Visible = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZZDXJ").Visible = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZQBJJE").Visible = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZBJJE").Visible = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJJE").Visible = false;

                    lblZJE.Visible = false;
                    lbllblZJEMH.Visible = false;
                    txtZJE.Visible = false;


                    // 增加隐藏利润/目标成本的字段
                    grdQuotationItems.FindColumnByFieldName("TZHDJ").Visible = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLZL").Visible = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLCBJCL").Visible = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJLJJCL").Visible = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJJCL").Visible = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJJCE").Visible = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZDXJ").Visible = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZDXJJCL").Visible = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJSDBZ").Visible = false;


                    // 最大限价要特殊处理掉
                    if (!bjflxx.XLXSBJFL_XSYKJJGHJ.Trim().Equals("")) {
                        bool bZZJZDXJS = false;
                        String[] ZZJZDXJSList = (bjflxx.XLXSBJFL_XSYKJJGHJ.Trim()).Split(',');
                        for (int k = 0; k < ZZJZDXJSList.Length; k++) {
                            // Maps one configured step id to its standard step id within the
                            // "XLXSBJ_BJD" workflow, so the check below works on standard steps
                            // and not on the raw ids.
                            String sWPID_ZZJZDXJ = TWorkflow_Utils.WFGetBZSWID("XLXSBJ_BJD", ZZJZDXJSList[k].Trim());
                            if (sWPID_ZZJZDXJ.Equals("0010")) {
                                bZZJZDXJS = true;
                                break;
                            }
                        }
                        if (!bjflxx.XLXSBJFL_XSYKJJGLM.Trim().Equals("") && bZZJZDXJS){
                            // Each name is trimmed before the prefix is added, so "ZDXJ, CLZL"
                            // works; an unknown name would make FindColumnByFieldName give no
                            // column to set.
                            String[] HideColData = bjflxx.XLXSBJFL_XSYKJJGLM.Trim().Split(',');
                            for (int k = 0; k < HideColData.Length; k++) {
                                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_" + HideColData[k].Trim()).Visible = true;
                            }
                        }
                    }

                    btnBJLR.Visible = false;            // 标价录入按钮
                    divBarQY.Visible = false;           // 我要批量提交金额，百分比式子不解析

                    //批量修改按钮隐藏
                    btnCostCalc.Visible = false;
                    //批量调价系数计算价格
                    btnLJ.Visible = false;
                    btnBJ.Visible = false;
                    btnPLTJNEW.Visible = false;
                    btnBDBJ.Visible = false;

                    btnCLCYZD.Visible = false;
                    btnYLZDFP.Visible = false;
                    btnBJFK.Visible = false;        // 标价反馈
                }
            } else {
                // Maps the real step id to its standard step; only standard step "0010" gets the
                // same hiding as the no-step case.
                String tmpBZSWID = TWorkflow_Utils.WFGetBZSWID("XLXSBJ_BJD", sWPID);
                if (tmpBZSWID.Equals("0010"))    //执行新建
                {
                    if(sJLRBJCP.Equals("Y"))
                    {
                        // Hides the same columns and controls as the no-step branch, in the same
                        // order, so the factor column shown again after the loop stays visible.
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").Visible = false;
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLCB").Visible = false;
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBJJ").Visible = false;
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").Visible = false;

                        for (int j = 1; j <= 20; j++) {
                            grdQuotationItems.FindColumnByFieldName("TZYZ_BJ" + j.ToString().Trim().PadLeft(2, '0')).Visible = false;
                        }

                        if (!xsylryzid.Equals(""))
                            grdQuotationItems.FindColumnByFieldName("TZYZ_" + xsylryzid).Visible = true;

                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZQCPBJ").Visible = false;
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZCPBJ").Visible = false;
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CPBJ").Visible = false;
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZQZDXJ").Visible = false;
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZZDXJ").Visible = false;
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZQBJJE").Visible = false;
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZBJJE").Visible = false;
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJJE").Visible = false;

                        lblZJE.Visible = false;
                        lbllblZJEMH.Visible = false;
                        txtZJE.Visible = false;


                        //增加隐藏利润/目标成本的字段
                        grdQuotationItems.FindColumnByFieldName("TZHDJ").Visible = false;
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLZL").Visible = false;
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLCBJCL").Visible = false;
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJLJJCL").Visible = false;
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJJCL").Visible = false;
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJJCE").Visible = false;
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZDXJ").Visible = false;
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZDXJJCL").Visible = false;
                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJSDBZ").Visible = false;


                        // 增加最大限价要特殊处理
                        if (!bjflxx.XLXSBJFL_XSYKJJGHJ.Trim().Equals("")) {
                            bool bZZJZDXJS = false;

                            String[] ZZJZDXJSList = (bjflxx.XLXSBJFL_XSYKJJGHJ.Trim()).Split(',');
                            for (int k = 0; k < ZZJZDXJSList.Length; k++) {
                                String sWPID_ZZJZDXJ = TWorkflow_Utils.WFGetBZSWID("XLXSBJ_BJD", ZZJZDXJSList[k].Trim());
                                if (sWPID_ZZJZDXJ.Equals("0010")) {
                                    bZZJZDXJS = true;
                                    break;
                                }
                            }
                            if (!bjflxx.XLXSBJFL_XSYKJJGLM.Trim().Equals("") && bZZJZDXJS) {
                                String[] HideColData = bjflxx.XLXSBJFL_XSYKJJGLM.Trim().Split(',');
                                for (int k = 0; k < HideColData.Length; k++) {
                                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_" + HideColData[k].Trim()).Visible = true;
                                }
                            }
                        }

                        btnBJLR.Visible = false;            // 标价录入按钮
                        divBarQY.Visible = false;           // 我要批量提交金额，百分比式子不解析

                        //批量修改按钮隐藏
                        btnCostCalc.Visible = false;
                        //批量调价系数计算价格
                        btnLJ.Visible = false;
                        btnBJ.Visible = false;
                        btnBDBJ.Visible = false;

                        btnCLCYZD.Visible = false;
                        btnYLZDFP.Visible = false;
                        btnBJFK.Visible = false;        // 标价反馈
                    }
                }else{
                    // 在归集反馈阶段 只申请人自己可改/录入 标价金额
                    if (txtSQRID.Value.Trim().Equals(CurSession.RYID.Trim()))
                    {
                        // This applies at any other step, and only when the logged-in person is
                        // the applicant in txtSQRID. It hides fewer controls than the branches
                        // above: XLXSBJDMX_TZQBJJE and XLXSBJDMX_BJSDBZ keep their current
                        // visibility.
                        if (sJLRBJCP.Equals("Y")) {
                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").Visible = false;
                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJJE").Visible = false;

                            lblZJE.Visible = false;
                            lbllblZJEMH.Visible = false;
                            txtZJE.Visible = false;
                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CPBJ").Visible = false;


                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").Visible = false;
                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLCB").Visible = false;
                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBJJ").Visible = false;

                            // The same twenty factor columns are hidden here, and then the
                            // category factor column is shown again.
                            for (int j = 1; j <= 20; j++)
                            {
                                grdQuotationItems.FindColumnByFieldName("TZYZ_BJ" + j.ToString().Trim().PadLeft(2, '0')).Visible = false;
                            }

                            if (!xsylryzid.Equals(""))
                                grdQuotationItems.FindColumnByFieldName("TZYZ_" + xsylryzid).Visible = true;

                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZQCPBJ").Visible = false;
                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZCPBJ").Visible = false;
                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZBJJE").Visible = false;
                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZQZDXJ").Visible = false;
                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZZDXJ").Visible = false;

                            //增加隐藏利润/目标成本的字段
                            grdQuotationItems.FindColumnByFieldName("TZHDJ").Visible = false;
                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLZL").Visible = false;
                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLCBJCL").Visible = false;
                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJLJJCL").Visible = false;
                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJJCL").Visible = false;
                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJJCE").Visible = false;
                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZDXJ").Visible = false;
                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZDXJJCL").Visible = false;

                            // Unlike the branches above, these columns are shown again for any
                            // step that reaches here when the category lists no steps. When it
                            // does list steps, they are shown only if sWPID itself is a whole
                            // entry in that list, with no mapping to a standard step.
                            if (bjflxx.XLXSBJFL_XSYKJJGHJ.Trim().Equals("")) {
                                if (!bjflxx.XLXSBJFL_XSYKJJGLM.Trim().Equals("")) {
                                    String[] HideColData = bjflxx.XLXSBJFL_XSYKJJGLM.Trim().Split(',');
                                    for (int k = 0; k < HideColData.Length; k++) {
                                        grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_" + HideColData[k].Trim()).Visible = true;
                                    }
                                }
                            } else { // 有环节
                                // Commas around both sides make the match exact: ",0020,0030,"
                                // contains ",0030," for sWPID "0030" but not for "003".
                                if (("," + bjflxx.XLXSBJFL_XSYKJJGHJ.Trim() + ",").Contains("," + sWPID + ",")) {
                                    if (!bjflxx.XLXSBJFL_XSYKJJGLM.Trim().Equals("")) {
                                        String[] HideColData = bjflxx.XLXSBJFL_XSYKJJGLM.Trim().Split(',');
                                        for (int k = 0; k < HideColData.Length; k++) {
                                            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_" + HideColData[k].Trim()).Visible = true;
                                        }
                                    }
                                }
                            }


                            btnBJLR.Visible = false;            // 标价录入按钮
                            divBarQY.Visible = false;           // 批量提交金额，百分比式子不解析

                            //批量修改按钮隐藏
                            btnCostCalc.Visible = false;
                            //批量调价系数计算价格
                            btnLJ.Visible = false;
                            btnBJ.Visible = false;
                            btnBDBJ.Visible = false;

                            btnCLCYZD.Visible = false;
                            btnYLZDFP.Visible = false;
                            btnBJFK.Visible = false;        // 标价反馈


                        }
                    }
                }
            }



            // When the list price is not hidden, the buttons are set again from permission checks;
            // the step block above changed nothing for this case.
            if (!sJLRBJCP.Equals("Y")) {
                // CheckLL controls list-price entry; when it fails, the batch bar is hidden along
                // with the button.
                if (CheckLL()) {
                    btnBJLR.Visible = true;
                } else {
                    btnBJLR.Visible = false;
                    divBarQY.Visible = false;           // 批量提交金额，百分比式子不解析
                }

                if (CheckLJ()) {
                    btnLJ.Visible = true;
                } else {
                    btnLJ.Visible = false;
                }
                
                // The feedback button is shown when sWPID is one of this workflow's step ids that
                // map to standard step "0030", or when sWPID is "ZZZZ". For example, "0040,0050"
                // allows 0040 and 0050.
                String sBJFK = TWorkflow_Utils.WFGetYHSWID(this.WorkFlowId, "0030");
                if (("," + sBJFK + ",").Contains("," + sWPID + ",") || sWPID.Equals("ZZZZ")) {
                    btnBJFK.Visible = true;
                } else {
                    btnBJFK.Visible = false;
                }

                // Cost calculation and the price button are shown here with no extra check; only
                // the hide list below can remove them.
                btnCostCalc.Visible = true;
                btnBJ.Visible = true;

                // Each button depends on whether CheckModule accepts the given module id.
                if (this.CheckModule("100860156"))
                {
                    btnPLTJNEW.Visible = true;
                }
                else {
                    btnPLTJNEW.Visible = false;
                }

                btnBDBJ.Visible = true;
                // The material buttons need this module; without it both are hidden. btnYLZDFP
                // also depends on CheckYLZDFP.
                if (CheckModule("102579007"))
                {
                    btnCLCYZD.Visible = true;               
                    if(CheckYLZDFP()) btnYLZDFP.Visible = true;
                    else  btnYLZDFP.Visible = false;
                    // When this module is active, the check just above is overridden: btnCLCYZD
                    // stays visible with a new caption, and btnYLZDFP is hidden whatever
                    // CheckYLZDFP returned.
                    if (TableCache.DSActiveModule.IsActiveModule(102109005)) 
                    {
                        btnCLCYZD.Visible = true;
                        btnYLZDFP.Visible = false;
                        btnCLCYZD.Caption = "材料用量认领";
                    }
                }else{
                    btnCLCYZD.Visible = false;
                    btnYLZDFP.Visible = false;
                }
            }

           
            
            

            //根据修改权限隐藏
            if (!sHidJSLMList.Trim().Equals(""))
            {
                // Runs after the permission block, so any name listed here hides its control even
                // if it was shown above. Entries are trimmed one by one; an empty entry between
                // commas falls to the default case.
                String[] JSLMList = sHidJSLMList.Split(',');
                for (int j = 0; j < JSLMList.Length; j++)
                {
                    String tmpQXLM = JSLMList[j].Trim();

                    // Some names stand for more than one control: "btnCLCB" hides btnCostCalc,
                    // "btnBJLR" also hides the batch bar, "btnCLCYZD" also hides btnYLZDFP, and
                    // "txtBZ" also hides its two labels.
                    switch (tmpQXLM)
                    {
                        case "btnBJSM":
                            btnBJSM.Visible = false;
                            break;
                        case "btnMXOper":
                            btnMXOper.Visible = false;
                            break;
                        case "btnCLCB":
                            btnCostCalc.Visible = false;
                            break;
                        case "btnBJLR":
                            btnBJLR.Visible = false;
                            divBarQY.Visible = false;
                            break;
                        case "btnLJ":
                            btnLJ.Visible = false;
                            break;
                        case "btnBJ":
                            btnBJ.Visible = false;
                            break;
                        case "btnPLTJNEW":
                            btnPLTJNEW.Visible = false;
                            break;
                        case "btnBDBJ":
                            btnBDBJ.Visible = false;
                            break;
                        case "btnCLCYZD":
                            btnCLCYZD.Visible = false;
                            btnYLZDFP.Visible = false;
                            break;
                        case "btnZDFX":
                            btnZDFX.Visible = false;
                            break;
                        case "btnBJFK":
                            btnBJFK.Visible = false;
                            break;
                        case "txtBZ":
                            txtBZ.Visible = false;
                            lblBZ.Visible = false;
                            lblBZMH.Visible = false;
                            break;
                        default:
                            // Any other name is treated as a grid field name. Names that match no
                            // column are skipped because of the null check.
                            if (grdQuotationItems.FindColumnByFieldName(tmpQXLM) != null)
                            {
                                grdQuotationItems.FindColumnByFieldName(tmpQXLM).Visible = false;

                                //只允许改价的情况下，只隐藏标价金额，

                                if (tmpQXLM.Equals("XLXSBJDMX_BJJE"))
                                {
                                    // Hiding the list-price amount column also hides the
                                    // total-amount controls, so the total is not shown when the
                                    // per-row amounts are hidden.
                                    lblZJE.Visible = false;
                                    lbllblZJEMH.Visible = false;
                                    txtZJE.Visible = false;
                                }
                            }
                            break;
                    }
                }
            }

            // Copies the final visibility of the list-price entry button, after every rule above,
            // to btnAGXJLUHZ.
            btnAGXJLUHZ.Visible = btnBJLR.Visible;

            // Runs last, so when there is a request number and CheckXSYBJSQ_SS passes, the
            // feedback button is hidden whatever was decided before, and the file button is shown.
            // In any other case the file button is hidden.
            if (txtBJSQDH.Value.Trim().Equals("") == false && CheckXSYBJSQ_SS())
            {
                btnBJFK.Visible = false;
                btnWJGL.Visible = true;
            }else{
                btnWJGL.Visible = false;
            }
        }

    }
}
