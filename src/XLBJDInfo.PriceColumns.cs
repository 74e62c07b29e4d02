/*
 * Configures the quotation page's price area for the category selected in CategoryCombo. It loads
 * that category's configuration plus one quotation configuration, then sets the visibility,
 * enabled and read-only flags, widths, decimal places, search modes and header texts of the header
 * controls and the grdQuotationItems columns. Its inputs are the category flags, the page's
 * ControlState, the row count, the current user, txtWPID and the four arguments. The steps run in
 * a fixed order because later blocks overwrite what earlier ones set, such as the read-only flag
 * of XLXSBJDMX_ZDXJ and the header of XLXSBJDMX_BJJE. The method ends by handing the label
 * dictionary to SetGridBQBM for every grid in CurListSetMap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPROAS;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// The method below sets this button's width and caption from the category's price-table
        /// label, or from the default literal when that label is blank.
        /// </summary>
        protected gtToolButton btnCostCalc;
        protected LinkButton lblTopLink;
        protected gtLabel lblTopLabel;
        /// <summary>
        /// AdjustmentBox and LeftoverNumBox are each shown or hidden together with their link and
        /// label. On Add they are filled from the "TJ" and "LJ" entries that GetTLJByRQ returns.
        /// </summary>
        protected gtNumTextBox AdjustmentBox;
        protected LinkButton lblLowLink;
        protected gtLabel lblLowLabel;
        protected gtNumTextBox LeftoverNumBox;
        /// <summary>
        /// XLXSBJFL_JYF decides whether this row is shown. When the row is hidden, cbxYSJDID,
        /// cbxGYSID and txtYSFY are cleared, so no stale values stay behind it.
        /// </summary>
        protected HtmlTableRow rowSupplierUnit;
        protected gtComboBox AcceptanceStageBox;
        protected gtComboBox SupplierBox;

        //重建价格列
        private void ReBuildJJColByBJFL(string sTZJGBBJ, string sTZBJDHQLJ, int iXSWS, string sHidJSLMList)
        {
            // sTZJGBBJ and sTZBJDHQLJ lock two price columns when they equal "1". iXSWS is the
            // lowest decimal count allowed on the two product-price columns. sHidJSLMList is
            // passed through unchanged to SetJLRBJCPCol.
            ComponentCategoryInfo oBJFLXX = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());
            // The quotation configuration is fetched by a fixed id. Only its DetailSelectionInfo
            // and SalesStandardInfo are read further down.
            BidFormConfig oXLXSBJPZXX = XLBJDUtils.GetQuotationConfig(100860000);

            // The top link, box and label are shown only when XLXSBJFL_TBJCLID is non-blank after
            // trimming.
            if (!oBJFLXX.XLXSBJFL_TBJCLID.Trim().Equals(""))
            {
                this.lblTopLink.Visible = true;
                this.AdjustmentBox.Visible = true;
                this.lblTopLabel.Visible = true;
            }
            else
            {
                this.lblTopLink.Visible = false;
                this.AdjustmentBox.Visible = false;
                this.lblTopLabel.Visible = false;
            }

            // The low link, box and label follow the same rule, driven by XLXSBJFL_LBJCLID.
            if (!oBJFLXX.XLXSBJFL_LBJCLID.Trim().Equals(""))
            {
                this.lblLowLink.Visible = true;
                this.LeftoverNumBox.Visible = true;
                this.lblLowLabel.Visible = true;
            }
            else
            {
                this.lblLowLink.Visible = false;
                this.LeftoverNumBox.Visible = false;
                this.lblLowLabel.Visible = false;
            }

            // The two links are disabled only when TZCLHQ is not "Y" and MXBH is "JGB". Nothing in
            // this method sets Enabled back to true, so a link disabled on an earlier call stays
            // disabled.
            if (!oBJFLXX.XLXSBJFL_TZCLHQ.Equals("Y")
                && oBJFLXX.XLXSBJFL_MXBH.Equals("JGB"))
            {
                this.lblTopLink.Enabled = false;
                this.lblLowLink.Enabled = false;
            }

            // With ControlState None, the boxes' Enabled flags are left untouched. In Browse with
            // at least one grid row, both boxes are locked. In Browse with zero rows, Add, Edit or
            // any other state, they are enabled unless MXBH is "JGB".
            if (ControlState != TControlState.None)
            {
                if (this.grdQuotationItems.RowCount > 0 && ControlState == TControlState.Browse)
                {
                    this.AdjustmentBox.Enabled = false;
                    this.LeftoverNumBox.Enabled = false;
                }
                else
                {
                    if (oBJFLXX.XLXSBJFL_MXBH.Equals("JGB"))
                    {
                        this.AdjustmentBox.Enabled = false;
                        this.LeftoverNumBox.Enabled = false;
                    }
                    else
                    {
                        this.AdjustmentBox.Enabled = true;
                        this.LeftoverNumBox.Enabled = true;
                    }
                }
            }
            // With neither box shown, the price table combo takes the full 358 width. It shrinks
            // to 242 when one box is shown and to 128 when both are.
            if (oBJFLXX.XLXSBJFL_TBJCLID.Trim().Equals("")
                && oBJFLXX.XLXSBJFL_LBJCLID.Trim().Equals(""))
            {
                // aRefTLJ is hidden whenever neither box is shown, whatever the ControlState.
                this.aRefTLJ.Style["display"] = "none";
                this.cbxJGBID.Width = 358;
            }
            else
            {
                if (!oBJFLXX.XLXSBJFL_TBJCLID.Trim().Equals("")
                    && !oBJFLXX.XLXSBJFL_LBJCLID.Trim().Equals(""))
                    this.cbxJGBID.Width = 128;
                else
                    this.cbxJGBID.Width = 242;
                // aRefTLJ is shown only while adding or editing.
                if (ControlState == TControlState.Add || ControlState == TControlState.Edit)
                    this.aRefTLJ.Style["display"] = "block";
                else
                    this.aRefTLJ.Style["display"] = "none";

                // Only a new quotation gets default values. GetTLJByRQ is called with the
                // quotation date text, the category, the tax-inclusive flag and cbxJGBID's current
                // selection, so cbxJGBID must already hold the intended value. The returned
                // dictionary must contain both "TJ" and "LJ", or the indexer throws.
                if (ControlState == TControlState.Add)
                {
                    Dictionary<string, string> dicTLJ = GetTLJByRQ(this.datQuotationDate.Text, this.CategoryCombo.SelectedValue.Trim(), this.TaxInclusiveCheck.Checked,
                        this.cbxJGBID.SelectedValue.Trim());
                    this.AdjustmentBox.Value = CMISproConvert.StrToFloat(dicTLJ["TJ"], 0);
                    this.LeftoverNumBox.Value = CMISproConvert.StrToFloat(dicTLJ["LJ"], 0);
                }
            }

            // When XLXSBJFL_JYF is "Y", both combos are reloaded from DBERP on every call. The
            // queries skip rows whose disable flag is 'Y', and ISNULL treats a null flag as
            // enabled.
            if (oBJFLXX.XLXSBJFL_JYF.Equals("Y"))
            {
                this.rowSupplierUnit.Visible = true;
                TComboBox.SetComboBox("DBERP", this.cbxYSJDID, "select YSJD_YSJDID as ID,rtrim(YSJD_ZJM) || '|'|| rtrim(YSJD_YSJDMC) as NAME from YSJD WHERE ISNULL(YSJD_TYBZ, 'N') <> 'Y' ORDER BY YSJD_ZJM ", true);
                TComboBox.SetComboBox("DBERP", this.cbxGYSID, "select YSDW_GYSID AS ID,GYS_MC AS NAME from YSDW left join GYS on GYS_GYSID = YSDW_GYSID WHERE ISNULL(YSDW_TYBZ, 'N') <> 'Y' ORDER BY ID ", true);
            }
            else
            {
                this.rowSupplierUnit.Visible = false;
                this.cbxYSJDID.SelectedValue = "";
                this.cbxGYSID.SelectedValue = "";
                this.txtYSFY.Value = 0;
            }
            // This block has no else branch. When the check is false, XLBZ_XLBZMS and
            // XLXSBJDMX_XLBZID keep whatever visibility they already had.
            if (oBJFLXX.XSXLBZMS())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLBZ_XLBZMS").Visible = true;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_XLBZID").Visible = false;
            }
            // From here on, each check sets its column's visibility both ways. Re-running the
            // method after a category change therefore resets those columns fully.
            if (oBJFLXX.XSBJDHQLJ())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").Visible = true;
            }
            else
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").Visible = false;
            if (oBJFLXX.XSLJ())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLCB").Visible = true;
            }
            else
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLCB").Visible = false;

            if (oBJFLXX.XSJGBJJChecked())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBJJ").Visible = true;
            }
            else
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBJJ").Visible = false;

            if (oBJFLXX.XSJCL())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJJCL").Visible = true;
            }
            else
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJJCL").Visible = false;

            if (oBJFLXX.XLXSBJFL_XSLSBJ == "Y")
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_LSJGBBJ").Visible = true;
            else
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_LSJGBBJ").Visible = false;

            if (oBJFLXX.XSLJJCL())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLCBJCL").Visible = true;
            }
            else
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLCBJCL").Visible = false;

            // XLXSBJDMX_ZDXJJE is always read-only when shown. XLXSBJDMX_ZDXJJCL appears only if
            // XLXSBJFL_ZDXJJCLLX is non-blank; with XSZDXJ false, all three columns are hidden.
            if (oBJFLXX.XSZDXJ())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZDXJ").Visible = true;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZDXJJE").Visible = true;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZDXJJE").ReadOnly = true;
                if(!oBJFLXX.XLXSBJFL_ZDXJJCLLX.Trim().Equals(""))
                    this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZDXJJCL").Visible = true; 
                else
                    this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZDXJJCL").Visible = false; 
            }
            else
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZDXJ").Visible = false;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZDXJJE").Visible = false;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZDXJJCL").Visible = false;
            }

            if (oBJFLXX.XSJSJ())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JSJG").Visible = true;
            }
            else
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JSJG").Visible = false;
            }
            // The amount and rate columns need both XSJSJ and a non-empty XLXSBJFL_JSJJCLLX. For
            // example, with XSJSJ true and JSJJCLLX "", only XLXSBJDMX_JSJG is shown.
            if (oBJFLXX.XSJSJ() && !oBJFLXX.XLXSBJFL_JSJJCLLX.Equals(""))
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JSJJE").Visible = true;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JSJJCL").Visible = true;
            }
            else
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JSJJE").Visible = false;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JSJJCL").Visible = false;
            }

            // This uses the same XSBJDHQLJ check as XLXSBJDMX_BJDHQCLCB above, so the two columns
            // appear and disappear together.
            if (oBJFLXX.XSBJDHQLJ())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLCBJCLSDBZ").Visible = true;
            }
            else
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLCBJCLSDBZ").Visible = false;

            if (oBJFLXX.XSTZCPBJChecked())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZCPBJ").Visible = true;
            }
            else
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZCPBJ").Visible = false;

            // This block decides whether XLXSBJDMX_ZDXJ is read-only and overrides nothing else.
            // CalculateField is set to true here but never reset in the else branch.
            if (oBJFLXX.XSTZZDXJ())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZZDXJ").Visible = true;
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZDXJ").ReadOnly = false;
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZDXJ").CalculateField = true;
            }
            else
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZZDXJ").Visible = false;
                grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZDXJ").ReadOnly = true;
            }

            // The XLXSBJDMX_BJJE header set here is overwritten further down whenever
            // XLXSBJFL_BJBM is non-blank.
            if (oBJFLXX.XSTZBJJEChecked())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZQBJJE").Visible = true;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZBJJE").Visible = true;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJJE").HeaderText = "调整后报价金额";
                this.grdQuotationItems.FindColumnByFieldName("TZHDJ").Visible = true;
            }
            else
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZQBJJE").Visible = false;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZBJJE").Visible = false;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJJE").HeaderText = "报价金额";
                this.grdQuotationItems.FindColumnByFieldName("TZHDJ").Visible = false;
            }

            if (oBJFLXX.XSJGBBJJCEChecked())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJJCE").Visible = true;
            }
            else
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJJCE").Visible = false;
            }
            // XLXSBJDMX_JMBGS is visible exactly when XLXSBJFL_JMBGSYZID is non-empty, compared
            // without trimming.
            if (!oBJFLXX.XLXSBJFL_JMBGSYZID.Equals(""))
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JMBGS").Visible = true;
            }
            else
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JMBGS").Visible = false;
            }

            // XLXSBJDMX_YXJG takes its decimal places from the category's default product-price
            // decimals.
            if (oBJFLXX.XSYXJChecked())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_YXJG").Visible = true;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_YXJG").NumberDecimalPlace = CMISproConvert.StrToInt(oBJFLXX.XLXSBJFL_CPBJMRXSWS);
            }
            else
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_YXJG").Visible = false;

            // This column's visibility depends only on XLXSBJFL_YXJJCLLX, not on XSYXJChecked. It
            // can therefore show while XLXSBJDMX_YXJG is hidden, always with 2 decimals.
            if (!oBJFLXX.XLXSBJFL_YXJJCLLX.Equals(""))
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_YXJJCL").Visible = true;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_YXJJCL").NumberDecimalPlace = 2;
            }
            else
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_YXJJCL").Visible = false;

            if (oBJFLXX.XSBJLJJCL())
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJLJJCL").Visible = true;
            else
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJLJJCL").Visible = false;

            // Each of the two columns gets the larger of the category default and iXSWS. For
            // example, a default of "1" with iXSWS 3 gives 3, and "4" with iXSWS 2 gives 4.
            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZQCPBJ").NumberDecimalPlace = CMISproConvert.StrToInt(oBJFLXX.XLXSBJFL_CPBJMRXSWS) > iXSWS ? CMISproConvert.StrToInt(oBJFLXX.XLXSBJFL_CPBJMRXSWS) : iXSWS;
            grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CPBJ").NumberDecimalPlace = CMISproConvert.StrToInt(oBJFLXX.XLXSBJFL_CPBJMRXSWS) > iXSWS ? CMISproConvert.StrToInt(oBJFLXX.XLXSBJFL_CPBJMRXSWS) : iXSWS;

            if (oBJFLXX.XSYZChecked())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_YZ").Visible = true;
            }
            else
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_YZ").Visible = false;

            if (oBJFLXX.XSYSCPChecked())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_YSCP").Visible = true;
            }
            else
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_YSCP").Visible = false;

            // This is a substring test on DetailSelectionInfo, so any value containing "KHWLDR"
            // shows the column.
            if (oXLXSBJPZXX.DetailSelectionInfo.Contains("KHWLDR"))
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_KHWLID").Visible = true;
            else
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_KHWLID").Visible = false;

            if (oBJFLXX.XSBHChecked())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_FBH").Visible = true;
            }
            else
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_FBH").Visible = false;

            // XSCPBJXJChecked shows or hides these five columns together.
            if (oBJFLXX.XSCPBJXJChecked())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CPBJXJ").Visible = true;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJXJKD").Visible = true;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJXJJJ").Visible = true;
                this.grdQuotationItems.FindColumnByFieldName("XJBJCE").Visible = true;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJJEXJ").Visible = true;
            }
            else
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CPBJXJ").Visible = false;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJXJKD").Visible = false;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJXJJJ").Visible = false;
                this.grdQuotationItems.FindColumnByFieldName("XJBJCE").Visible = false;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJJEXJ").Visible = false;
            }

            // The five material and quantity columns are shown together only when
            // SalesStandardInfo is exactly "Y".
            if (oXLXSBJPZXX.SalesStandardInfo == "Y")
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_WLID").Visible = true;
                this.grdQuotationItems.FindColumnByFieldName("WLXX").Visible = true;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZB").Visible = true;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZBSL").Visible = true;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZBJE").Visible = true;
            }
            else
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_WLID").Visible = false;
                this.grdQuotationItems.FindColumnByFieldName("WLXX").Visible = false;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZB").Visible = false;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZBSL").Visible = false;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_ZBJE").Visible = false;
            }

            // For a salesperson or dealer, the price-table column is locked only when option
            // BJU049 is "N". Otherwise that branch leaves its ReadOnly flag as it was. For all
            // other users, sTZJGBBJ and the category's item list decide.
            if (XLBJDUtils.IsSalesperson(CurSession.UserId.Trim())
                || XLBJDUtils.IsDealer(CurSession.UserId.Trim()))
            {
                if (GetOption("BJU049") == "N")
                    this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").ReadOnly = true;
            }
            else
            {
                if (sTZJGBBJ.Trim().Equals("1"))
                {
                    this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").ReadOnly = true;
                }
                else
                {
                    if (!oBJFLXX.XLXSBJFL_JGBBJZDWPID.Equals(""))
                    {
                        // The list and the item id are both wrapped in commas so that only whole
                        // entries match. For example, "A1,B2" becomes ",A1,B2,", which matches
                        // ",B2," but not ",B,". A blank txtWPID is tested as "0010".
                        string s = "," + oBJFLXX.XLXSBJFL_JGBBJZDWPID + ",";
                        string s2 = this.txtWPID.Value.Trim().Equals("") ? "0010" : this.txtWPID.Value.Trim();
                        if (s.Contains("," + s2 + ","))
                            this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").ReadOnly = true;
                        else
                            this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").ReadOnly = false;
                    }
                    else
                        this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").ReadOnly = false;
                }
            }

            // XLXSBJDMX_BJDHQCLCB is locked exactly when the caller passes "1".
            if (sTZBJDHQLJ.Trim().Equals("1"))
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").ReadOnly = true;
            else
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").ReadOnly = false;


            // XLXSBJFL_TZBJ "1" locks the product-price column for every item. Otherwise the same
            // comma-wrapped membership test runs against XLXSBJFL_CPBJZDWPID.
            if (oBJFLXX.XLXSBJFL_TZBJ.Equals("1"))
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CPBJ").ReadOnly = true;
            else
            {
                if (!oBJFLXX.XLXSBJFL_CPBJZDWPID.Equals(""))
                {
                    string s = "," + oBJFLXX.XLXSBJFL_CPBJZDWPID + ",";
                    string s2 = this.txtWPID.Value.Trim().Equals("") ? "0010" : this.txtWPID.Value.Trim();
                    if (s.Contains("," + s2 + ","))
                        this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CPBJ").ReadOnly = true;
                    else
                        this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CPBJ").ReadOnly = false;
                }
                else
                    this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CPBJ").ReadOnly = false;
            }

            // Both rate columns become editable only under XSTZCPBJChecked, the same check that
            // shows XLXSBJDMX_TZCPBJ above.
            if (oBJFLXX.XSTZCPBJChecked())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLCBJCL").ReadOnly = false;
            }
            else
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLCBJCL").ReadOnly = true;

            if (oBJFLXX.XSTZCPBJChecked())
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJJCL").ReadOnly = false;
            }
            else
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJJCL").ReadOnly = true;
            //重设tools表价列
            string sJGBBJBM = oBJFLXX.XLXSBJFL_JGBBJBM.Trim().Equals("") ? "表价" : oBJFLXX.XLXSBJFL_JGBBJBM;
            // sJGBBJBM is passed by ref, so the caption and headers below use its value after
            // GetBtnLength returns.
            this.btnCostCalc.Width = XLBJDUtils.GetBtnLength(ref sJGBBJBM, true);
            this.btnCostCalc.Caption = sJGBBJBM;
            this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").HeaderText = sJGBBJBM;
            // This template's "报价" part is replaced by XLXSBJFL_BJBM when that label is set.
            // Otherwise the literal is not applied to any header.
            string sAnyikayi = "按料价价差率算报价";

            // The three price-table rate and difference headers are built by prefixing the trimmed
            // label to fixed suffixes.
            if (!string.IsNullOrEmpty(sJGBBJBM.Trim()))
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJLJJCL").HeaderText = sJGBBJBM.Trim() + "料价价差率(%)";
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJJCL").HeaderText = sJGBBJBM.Trim() + "价差率(%)";
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJJCE").HeaderText = sJGBBJBM.Trim() + "价差额";
            }
            if (!string.IsNullOrEmpty(oBJFLXX.XLXSBJFL_BJDHQLJBM.Trim()))
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJDHQCLCB").HeaderText = oBJFLXX.XLXSBJFL_BJDHQLJBM.Trim();
            }
            // A non-blank XLXSBJFL_BJBM renames four headers. This includes XLXSBJDMX_BJJE,
            // replacing the text chosen by the XSTZBJJEChecked block.
            if (!string.IsNullOrEmpty(oBJFLXX.XLXSBJFL_BJBM.Trim()))
            {
                sAnyikayi = sAnyikayi.Replace("报价", oBJFLXX.XLXSBJFL_BJBM);
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLCBJCLSDBZ").HeaderText = sAnyikayi;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CPBJ").HeaderText = oBJFLXX.XLXSBJFL_BJBM.Trim();
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJJE").HeaderText = oBJFLXX.XLXSBJFL_BJBM.Trim() + "金额";
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_BJSDBZ").HeaderText = oBJFLXX.XLXSBJFL_BJBM.Trim() + "锁定";
            }
            // A non-blank XLXSBJFL_JSJBM renames the XLXSBJDMX_JSJG, XLXSBJDMX_JSJJE and
            // XLXSBJDMX_JSJJCL headers. Without it, they keep their current texts.
            if (!string.IsNullOrEmpty(oBJFLXX.XLXSBJFL_JSJBM.Trim()))
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JSJG").HeaderText = oBJFLXX.XLXSBJFL_JSJBM;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JSJJE").HeaderText = oBJFLXX.XLXSBJFL_JSJBM + "金额";
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JSJJCL").HeaderText = oBJFLXX.XLXSBJFL_JSJBM + "价差率(%)";
            }
            if (!string.IsNullOrEmpty(oBJFLXX.XLXSBJFL_JMBGSBM.Trim()))
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JMBGS").HeaderText = oBJFLXX.XLXSBJFL_JMBGSBM.Trim();
            }

            // With XLXSBJFL_XHGGYMHJS set to "Y", the XLXSBJDMX_XLXHID and XLXSBJDMX_XLGGID
            // columns search with Like. Any other value switches them to Full.
            if (oBJFLXX.XLXSBJFL_XHGGYMHJS.Equals("Y"))
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_XLXHID").SearchModle = TSearchModle.Like;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_XLGGID").SearchModle = TSearchModle.Like;
            }
            else
            {
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_XLXHID").SearchModle = TSearchModle.Full;
                this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_XLGGID").SearchModle = TSearchModle.Full;
            }

            // These four visibility settings apply whatever the category says. XLXSBJDMX_TZQCPBJ
            // always ends hidden, even though its decimal places were set above.
            this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").Visible = true;
            this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CPBJ").Visible = true;
            this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_CLZL").Visible = true;
            this.grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_TZQCPBJ").Visible = false;

            // SetJLRBJCPCol gets the trimmed txtWPID as it is, without the "0010" fallback used in
            // the membership tests above.
            SetJLRBJCPCol(oBJFLXX.XLXSBJFL_JLRBJCP, txtWPID.Value.Trim(), sHidJSLMList);

            // The page code for the label dictionary switches to the version-8 code only when
            // GtipsVerStr is exactly "8".
            string sPageCode = "N_XLXSBJA";
            if (AppRuntime.GtipsVerStr == "8")
            {
                sPageCode = "N_XLXSBJ8";
            }
            // When the dictionary is non-empty, it is applied to each grid in CurListSetMap. This
            // runs after every header text in this method has been assigned.
            Dictionary<string, string> oBQBMDic = BQBMUtils.GetBQBMDic(sPageCode);
            if (oBQBMDic.Count > 0)
            {
                foreach (KeyValuePair<int, ListSet> de in CurListSetMap)
                {
                    this.SetGridBQBM(de.Value.Grid, oBQBMDic);
                }
            }


        }
    }
}
