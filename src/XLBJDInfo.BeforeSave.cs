/*
 * Prepares a quotation bill before it is saved, then checks each detail row's price against rules
 * read from the DBERP database. For new or copied bills it fills in the bill number, the applicant
 * fields and a price-list id; on every save it records the maintainer, clears hidden controls and
 * renumbers the detail rows. When the XLXSBJPZ setting is present, each new grid row is checked:
 * the amount must equal price times quantity, and the price must match a figure rebuilt from the
 * list price and the factor columns. Any failed check logs the row, shows a message and returns
 * false, so the base save never runs.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
namespace BraraRia.CableSalesQuote
{
    public  partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// 保存前处理：补全主档信息，重排明细顺序，校验明细报价
        /// </summary>
        protected override bool Master_BeforeSaveAction(object sender, EventArgs e)
        {
            //行政区划取最细一级
            if (!cbxKHSZDCOUNTY.SelectedValue.Trim().Equals(""))
                txtXZQHID.Value = cbxKHSZDCOUNTY.SelectedValue.Trim();
            else if (!cbxKHSZDCITY.SelectedValue.Trim().Equals(""))
                txtXZQHID.Value = cbxKHSZDCITY.SelectedValue.Trim();
            else if (!cbxKHSZDPRO.SelectedValue.Trim().Equals(""))
                txtXZQHID.Value = cbxKHSZDPRO.SelectedValue.Trim();
            else
                txtXZQHID.Value = "";

            // Bill numbering, applicant data and the price-list choice run only when a bill is
            // first created (Add or Copy); edits keep their stored values.
            if (ControlState == TControlState.Add || ControlState == TControlState.Copy)
            {
                //生成报价单号
                if (txtBJDID.Text.Trim().Equals(""))
                {
                    // GetBJDID reports back through these two ref strings; a non-empty errMsg
                    // means no usable number was made.
                    string newBillId = string.Empty;
                    string errMsg = string.Empty;
                    XLBJDUtils.GetBJDID(txtXZQHID.Value.Trim(), CategoryCombo.SelectedValue.Trim(), cbxSYDWID.SelectedValue.Trim(), 100860000, txtTJ.Value, ref newBillId, ref errMsg);
                    if (!string.IsNullOrEmpty(errMsg))
                    {
                        // Returning false here stops the save before any other field is touched,
                        // so a failed numbering leaves the form as the user filled it.
                        ShowMessage(errMsg);
                        return false;
                    }
                    txtBJDID.Text = newBillId;
                }

                //申请人信息
                txtSQR.Value = CurSession.UserName;
                // Applicant name, id and date come from the current session, so whoever creates or
                // copies the bill becomes the applicant.
                txtSQRGH.Value = CurSession.UserId;
                txtSQRID.Value = CurSession.RYID;
                txtSQRQ.Value = DateTime.Now.ToString().Trim();

                // Single quotes are doubled because the value is placed inside a quoted SQL
                // literal below.
                string escapedCategoryId = CategoryCombo.SelectedValue.Trim().Replace("'", "''");
                // If the category has at least one row in XLXSBJFLBJRHQCL, a fixed marker is
                // stored; otherwise the price list picked in cbxJGBID is used.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJFLBJRHQCL_BJCLID from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID='{0}'", escapedCategoryId)))
                    txtCLHQJGBID.Value = "ZZZZZZZZ";
                else
                    txtCLHQJGBID.Value = cbxJGBID.SelectedValue.Trim();
            }

            //维护人信息
            txtWHR.Text = CurSession.UserName.Trim();
            // Maintainer fields are set on every save, new or edited, unlike the applicant fields
            // above.
            txtWHRID.Value = CurSession.UserId.Trim();
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now.ToString());
            // The bill number is copied into the entity after any new number has been generated
            // above, so the entity never keeps an empty number for a new bill.
            entity.BJDID = txtBJDID.Text;

            //隐藏的控件清空取值
            if (!cbxFKQXNR.Visible)
                cbxFKQXNR.SelectedValue = "";
            else
                txtFKQXNR.Text = cbxFKQXNR.SelectedValue;
            // Like the terms box above, a hidden control is reset so that a value the user can't
            // see is not saved.
            if (!cbxPJLX.Visible)
                cbxPJLX.SelectedValue = "";
            // Numeric boxes are reset to 0 rather than to an empty value.
            if (!txtTJ.Visible)
                txtTJ.Value = 0;
            if (!txtLJ.Visible)
                txtLJ.Value = 0;

            // Rows are numbered from the first position of the current page, e.g. page size 20 on
            // page 3 starts at 20*2+1 = 41. If the page index is 0 the start is negative and the
            // check below skips renumbering.
            int displayOrder = pgBar.PageSize * (pgBar.CurrentPageIndex - 1) + 1;
            // Grid edits from here on are grouped between BeginUpdate and EndUpdate.
            grdQuotationItems.BeginUpdate();
            // Each entry in txtBJDYZ is read as "id|header" followed by a suffix in brackets, such
            // as (JJ) or (JD); entries ending in "()" are the ones set to zero below.
            string[] quoteFactors = txtBJDYZ.Text.Trim().Split(',');
            foreach (GridViewRow row in grdQuotationItems.NewRows)
            {
                //无取值的因子默认置0
                if (!row.Attributes["EditAction"].Equals("D"))
                {
                    // Every TZYZ_ column is matched against the factor list. For an entry
                    // "BJ01|name()", column TZYZ_BJ01 is set to "0" whatever it held before.
                    for (int col = 0; col < grdQuotationItems.Columns.Count; col++)
                    {
                        string field = grdQuotationItems.Columns[col].DataField;
                        if (!field.StartsWith("TZYZ_"))
                            continue;
                        foreach (string factor in quoteFactors)
                        {
                            if (field.Equals("TZYZ_" + factor.Split('|')[0]) && factor.EndsWith("()"))
                                grdQuotationItems.EditRow(row, field, "0");
                        }
                    }
                }

                //重排显示顺序
                if (!IsFilterState() && !row.Attributes["EditAction"].Equals("D") && displayOrder > 0)
                    grdQuotationItems.EditRow(row, "XLXSBJDMX_XSSX", Convert.ToString(displayOrder++));
            }

            // The customer id comes from whichever customer input is visible, the text box or the
            // drop-down.
            if (txtKHID.Visible)
                txtHidKHID.Value = txtKHID.Text.Trim();
            else
                txtHidKHID.Value = cbxKHID.SelectedValue.Trim();

            // EndUpdate closes the edit block opened before the row loop; State then takes the
            // current ControlState.
            grdQuotationItems.EndUpdate();
            State = ControlState;

            //报价参数校验
            if (CMISproDataBase.ExistsRecord("DBERP", "select 1 from XLXSBJPZ where XLXSBJPZ_MDID=100860000 and isnull(XLXSBJPZ_BJCSJYLM,' ')<>' ' "))
            {
                // Category data, formula, factor groups and source factors are loaded once and
                // reused for every row.
                string categoryId = CategoryCombo.SelectedValue.Trim();
                ComponentCategoryInfo category = XLBJDUtils.GetBJFLXX(categoryId);
                string priceFormula = XLBJDUtils.GetTzqcpBjgsByCategory(categoryId);
                Dictionary<string, string> factorGroups = XLBJDUtils.GetTJYZIDXX("BJD");
                Dictionary<string, string> sourceFactors = XLBJDUtils.GetTYZZYZIDXX("BJD");
                string defaultDecimals = category.XLXSBJFL_CPBJMRXSWS.Trim();
                string factorText = txtBJDYZ.Text;

                foreach (GridViewRow row in grdQuotationItems.NewRows)
                {
                    // Only new rows of the grid are checked; rowOrder is shown in messages, and
                    // rowNo is written to the log.
                    string rowNo = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", row).Trim();
                    string rowOrder = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XSSX", row).Trim();
                    // Collects TZYZ_BJ01 to TZYZ_BJ20 in order; (k+1).ToString("00") pads the
                    // number, so k = 0 reads TZYZ_BJ01.
                    string[] bjValues = new string[20];
                    for (int k = 0; k < bjValues.Length; k++)
                        bjValues[k] = grdQuotationItems.GetValueByFieldName("TZYZ_BJ" + (k + 1).ToString("00"), row).Trim();
                    string specialSubtotal = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_TZZDXJ", row).Trim();
                    // Numbers that can't be parsed count as 0.
                    double price = CMISproConvert.StrToFloat(grdQuotationItems.GetValueByFieldName("XLXSBJDMX_CPBJ", row), 0);
                    double quantity = CMISproConvert.StrToFloat(grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJSL", row), 0);
                    double amount = CMISproConvert.StrToFloat(grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJJE", row), 0);
                    string adjustMode = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJTJCZ", row).Trim();
                    double adjustRate = CMISproConvert.StrToFloat(grdQuotationItems.GetValueByFieldName("XLXSBJDMX_TZCPBJ", row), 0);

                    //报价金额 = 报价 * 报价数量
                    if (Math.Abs(NumberUtils.RoundX(price * quantity, 2) - NumberUtils.RoundX(amount, 2)) > 0.01
                        && CMISproDataBase.ExistsRecord("DBERP", "select 1 from XLXSBJPZ where XLXSBJPZ_MDID=100860000 and isnull(XLXSBJPZ_BJCSJYLM,' ') like '%报价数量%' "))
                    {
                        // The failed row is logged under the bill number before the message is
                        // shown, and the save is cancelled.
                        InsBJCSYCRZ(txtBJDID.Text.Trim(), CMISproConvert.StrToFloat(rowNo), "报价金额和报价*报价数量计算结果不一致");
                        ShowMessage("显示顺序【" + rowOrder + "】的明细报价金额和报价*报价数量计算结果不一致，请重新检查！");
                        return false;
                    }

                    // Rows in SSBJ mode pass the amount check but skip the rebuilt-price check.
                    if (adjustMode == "SSBJ")
                        continue;

                    Dictionary<string, string> formulaValues = new Dictionary<string, string>();
                    double calcPrice = 0;
                    string skipFactors = txtXSJEYZ.Text.Trim();
                    double listPrice = CMISproConvert.StrToFloat(grdQuotationItems.GetValueByFieldName("XLXSBJDMX_JGBBJ", row), 0);

                    // A non-empty category formula is run by GetTZQCPBJ with the list price and
                    // the twenty values. Without a formula, the price is rebuilt here from the
                    // factor columns, and only when the list price is not zero; otherwise
                    // calcPrice stays 0 and the final check is skipped.
                    if (!priceFormula.Equals(""))
                    {
                        calcPrice = XLBJDUtils.GetTZQCPBJ(listPrice.ToString(), bjValues[0], bjValues[1], bjValues[2], bjValues[3], bjValues[4],
                            bjValues[5], bjValues[6], bjValues[7], bjValues[8], bjValues[9], bjValues[10], bjValues[11], bjValues[12],
                            bjValues[13], bjValues[14], bjValues[15], bjValues[16], bjValues[17], bjValues[18], bjValues[19],
                            formulaValues, priceFormula, specialSubtotal);
                    }
                    else if (listPrice != 0)
                    {
                        // Factor columns lie between sConColumnsCount and the last
                        // sAddColumnsCount columns; Substring(5) drops the five-character "TZYZ_"
                        // prefix to get the factor id.
                        int lastColumn = grdQuotationItems.Columns.Count - sAddColumnsCount;
                        Dictionary<string, double> groupValues = new Dictionary<string, double>();
                        Dictionary<string, double> sourceValues = new Dictionary<string, double>();

                        //汇总来源因子取值
                        for (int col = sConColumnsCount; col < lastColumn; col++)
                        {
                            string field = grdQuotationItems.Columns[col].DataField;
                            string factorId = field.Substring(5);
                            // First pass: the values of columns that dicValueContained finds in
                            // sourceFactors are added up per factor id, to be used in the second
                            // pass.
                            if (dicValueContained(sourceFactors, factorId))
                            {
                                double value = CMISproConvert.StrToFloat(grdQuotationItems.GetValueByFieldName(field, row), 0);
                                if (sourceValues.ContainsKey(factorId))
                                    sourceValues[factorId] += value;
                                else
                                    sourceValues.Add(factorId, value);
                            }
                            // A column whose id appears anywhere in txtXSJEYZ (substring match)
                            // makes the loop also skip the next column. All four loops do the
                            // same, so they visit the same columns.
                            if (skipFactors.Contains(field.Replace("TZYZ_", "")))
                                col++;
                        }

                        //按调价因子分组汇总
                        for (int col = sConColumnsCount; col < lastColumn; col++)
                        {
                            string field = grdQuotationItems.Columns[col].DataField;
                            string factorId = field.Substring(5);
                            // Both dictionary lookups use the indexer, so every factor column in
                            // the range needs an entry in both dictionaries or a
                            // KeyNotFoundException is thrown.
                            string groupId = factorGroups[factorId];
                            double value = CMISproConvert.StrToFloat(grdQuotationItems.GetValueByFieldName(field, row), 0);
                            string sourceId = sourceFactors[factorId];
                            if (!sourceId.Equals(""))
                                value = GetTYZZ(sourceId, value, sourceValues);
                            // Values are totalled per group id, except for groups that are
                            // themselves source factors.
                            if (!dicValueContained(sourceFactors, groupId))
                            {
                                if (groupValues.ContainsKey(groupId))
                                    groupValues[groupId] += value;
                                else
                                    groupValues.Add(groupId, value);
                            }
                            if (skipFactors.Contains(field.Replace("TZYZ_", "")))
                                col++;
                        }

                        // addFirst decides when the (JJ) add-on total is applied. With list 100,
                        // add-on 10 and a (JD) 10 factor, adding first gives (100+10)*1.1 = 121;
                        // adding last gives 100*1.1+10 = 120.
                        bool addFirst = XLBJDUtils.JJFirst_BJDYZ(categoryId);
                        calcPrice = listPrice;

                        //加价合计
                        double addAmount = 0;
                        for (int col = sConColumnsCount; col < lastColumn; col++)
                        {
                            string field = grdQuotationItems.Columns[col].DataField;
                            string factorId = field.Substring(5);
                            string header = grdQuotationItems.Columns[col].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
                            // Only columns tagged (JJ) in the factor text that have a group total
                            // add to the add-on amount.
                            if (factorText.Contains(factorId + "|" + header + "(JJ)") && groupValues.ContainsKey(factorId))
                                addAmount += groupValues[factorId];
                            if (skipFactors.Contains(field.Replace("TZYZ_", "")))
                                col++;
                        }
                        if (addFirst)
                            calcPrice += addAmount;

                        //按因子类型调整报价
                        for (int col = sConColumnsCount; col < lastColumn; col++)
                        {
                            string field = grdQuotationItems.Columns[col].DataField;
                            string factorId = field.Substring(5);
                            string header = grdQuotationItems.Columns[col].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
                            string factorKey = factorId + "|" + header;
                            double groupValue;
                            bool hasValue = groupValues.TryGetValue(factorId, out groupValue);

                            // The first matching suffix decides the step, and a column without a
                            // group total leaves the price as it is. With price 100 and value 10:
                            // JD gives 110, KD gives 111.11, DD gives 90.91, MD gives 90, MP gives
                            // 10, MX gives 1000, DX gives 10.
                            if (factorText.Contains(factorKey + "(JD)"))
                            {
                                if (hasValue) calcPrice *= 1 + groupValue / 100;
                            }
                            else if (factorText.Contains(factorKey + "(KD)"))
                            {
                                if (hasValue) calcPrice /= 1 - groupValue / 100;
                            }
                            else if (factorText.Contains(factorKey + "(DD)"))
                            {
                                if (hasValue) calcPrice /= 1 + groupValue / 100;
                            }
                            else if (factorText.Contains(factorKey + "(MD)"))
                            {
                                if (hasValue) calcPrice *= 1 - groupValue / 100;
                            }
                            else if (factorText.Contains(factorKey + "(MP)"))
                            {
                                if (hasValue) calcPrice *= groupValue / 100;
                            }
                            else if (factorText.Contains(factorKey + "(MX)"))
                            {
                                if (hasValue) calcPrice *= groupValue;
                            }
                            else if (factorText.Contains(factorKey + "(DX)"))
                            {
                                // Dividing by a value of 0 gives 0 instead of an infinite result.
                                if (hasValue) calcPrice = groupValue != 0 ? calcPrice / groupValue : calcPrice * 0;
                            }
                            else if (factorText.Contains(factorKey + "(SX)"))
                            {
                                // SX uses the sign of the value: 10 turns 100 into 111.11, and -10
                                // turns it into 90.
                                if (hasValue) calcPrice = groupValue >= 0 ? calcPrice / (1 - groupValue / 100) : calcPrice * (1 + groupValue / 100);
                            }

                            if (skipFactors.Contains(field.Replace("TZYZ_", "")))
                                col++;
                        }
                        if (!addFirst)
                            calcPrice += addAmount;
                    }

                    //必填因子为0时报价为0
                    string requiredFactors = txtBTYZ.Text.Trim();
                    if (!requiredFactors.Equals(""))
                    {
                        foreach (string requiredFactor in requiredFactors.Split(','))
                        {
                            double requiredValue = CMISproConvert.StrToFloat(grdQuotationItems.GetValueByFieldName("TZYZ_" + requiredFactor, row).Trim(), 0);
                            if (requiredValue == 0)
                            {
                                calcPrice = Math.Abs(calcPrice) * 0;
                                break;
                            }
                        }
                    }

                    // The price is rounded to the smaller of the category's default digits and
                    // DecimalPlaces. The row's TZCPBJ percentage is then applied and the result
                    // rounded to 2 places, e.g. 123.46 with 5 gives 129.63.
                    int categoryDecimals = CMISproConvert.StrToInt(defaultDecimals);
                    calcPrice = XLBJDUtils.RoundSZ(calcPrice, categoryDecimals < DecimalPlaces ? categoryDecimals : DecimalPlaces);
                    calcPrice = XLBJDUtils.RoundSZ(calcPrice * (1 + adjustRate / 100), 2);

                    //报价 = 表价 * 上点系数
                    if (calcPrice != 0 && Math.Abs(XLBJDUtils.RoundSZ(price, 2) - calcPrice) > 0.01
                        && CMISproDataBase.ExistsRecord("DBERP", "select 1 from XLXSBJPZ where XLXSBJPZ_MDID=100860000 and isnull(XLXSBJPZ_BJCSJYLM,' ') like '%调价因子%' "))
                    {
                        InsBJCSYCRZ(txtBJDID.Text.Trim(), CMISproConvert.StrToFloat(rowNo), "报价和表价*上点系数计算结果不一致");
                        ShowMessage("显示顺序【" + rowOrder + "】的明细报价和表价*上点系数计算结果不一致，请重新检查！");
                        return false;
                    }
                }
            }

            // The base save runs only after every row has passed, or when the checks are switched
            // off.
            return base.Master_BeforeSaveAction(sender, e);
        }
    }
}
