/*
 * Two event handlers of the quotation page. The tax-inclusive checkbox handler runs only while
 * adding or editing. It either converts the two header prices (txtTJ, txtLJ) between tax-inclusive
 * and tax-exclusive form or reloads them for the quotation date. It then reprices every new row of
 * grdQuotationItems through XLBJDUtils.GetBJDMXBaseJG and CalcRow, writes the results back with
 * EditNewRow and commits once at the end. The sales-manager handler refills the salesperson
 * choices: it hands filter values to acbxTXY when option BJU070 is "Y", and otherwise queries the
 * XSY table and rebuilds cbxTXY.
 */
#region using

using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO;

#endregion
namespace BraraRia.CableSalesQuote
{

    public partial class XLBJDInfo : BraraRia.N_MODEL.Page.BDOBillBase
    {
        #region 事件

        /// <summary>
        /// 是否包含增值税复选框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void chkJZBJHS_CheckedChanged(object sender, EventArgs e)
        {
            // The "Y"/"N" flag is updated in every control state, so it always follows the
            // checkbox even when no recalculation happens below.
            if (TaxInclusiveCheck.Checked)     ////换算成包含增值税/不含增值税
                this.txtJZBJHS.Text = "Y";
            else
                this.txtJZBJHS.Text = "N";
            // In any other control state the prices and grid rows are left untouched.
            if (ControlState == TControlState.Add || ControlState == TControlState.Edit)
            {
                // Both dictionaries are loaded once per event and passed unchanged to CalcRow for
                // every row.
                Dictionary<string, string> TJYZIDXX = XLBJDUtils.GetTJYZIDXX("BJD");
                //提转息编码提起
                Dictionary<string, string> TYZZYZIDXX = XLBJDUtils.GetTYZZYZIDXX("BJD");
                //提转转预转编码提起

                ComponentCategoryInfo oBJFLXX = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());
                // These category fields are forwarded to GetBJDMXBaseJG for each row; TBJCLID and
                // LBJCLID also pick the tax rates used in the conversion below.
                string TZCLHQ = oBJFLXX.XLXSBJFL_TZCLHQ;
                string TBJCLID = oBJFLXX.XLXSBJFL_TBJCLID;
                string LBJCLID = oBJFLXX.XLXSBJFL_LBJCLID;
                string BJDHQLY = oBJFLXX.XLXSBJFL_BJDHQLY;

                // A zero price cannot be recovered by a tax ratio, so if either price is zero both
                // are fetched again for the date, category, price book and the new tax mode, and
                // no conversion is applied.
                if (this.txtTJ.Value == 0 || this.txtLJ.Value == 0)
                {
                    Dictionary<string, string> aList = GetTLJByRQ(this.datQuotationDate.Text, this.CategoryCombo.SelectedValue.Trim(), this.TaxInclusiveCheck.Checked, this.cbxJGBID.SelectedValue.Trim());
                    // aList must contain the keys "TJ" and "LJ"; indexing a missing key throws.
                    this.txtTJ.Value = CMISproConvert.StrToFloat(aList["TJ"],0);
                    this.txtLJ.Value = CMISproConvert.StrToFloat(aList["LJ"], 0);
                }
                else
                {
                    double clslBJ;
                    double clslLJ;
                    // The rates are percentages, divided by 100 below, and the result is rounded
                    // after each toggle, so each toggle works from the already rounded price.
                    clslBJ = GetZZSLByBJCLID(TBJCLID);
                    clslLJ = GetZZSLByBJCLID(LBJCLID);
                    if (TaxInclusiveCheck.Checked)
                    {
                        // Switching to tax-inclusive multiplies: 100 with a rate of 13 becomes 100
                        // * 1.13 = 113.00.
                        txtTJ.Value = NumberUtils.RoundX(txtTJ.Value * (1 + clslBJ / 100d), 2);
                        txtLJ.Value = NumberUtils.RoundX(txtLJ.Value * (1 + clslLJ / 100d), 2);
                    }
                    else
                    {
                        // Switching to tax-exclusive divides: 113 with a rate of 13 becomes 113 /
                        // 1.13 = 100.00.
                        txtTJ.Value = NumberUtils.RoundX(txtTJ.Value / (1 + clslBJ / 100d), 2);
                        txtLJ.Value = NumberUtils.RoundX(txtLJ.Value / (1 + clslLJ / 100d), 2);

                    }
                }
                //取得提升转预转的比价调整值

                List<string> JJYZList = new List<string>();

                TDatabase DB = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder QRY = new SqlBuilder(DB);
                QRY.Clear();
                // Selects the record whose id equals txtBJDYZ and whose JJFS is 'JJ'; the id goes
                // through GetWhereEqual rather than a parameter.
                QRY.Add(" select XLXSTZYZ_YZID,XLXSTZYZ_JJFS from XLXSTZYZ where XLXSTZYZ_JJFS = 'JJ' and  " + CMISproDataBase.GetWhereEqual("XLXSTZYZ_YZID", txtBJDYZ.Text));
                DataSet oDataSet = DB.OpenDataSet(QRY);

                // Only the first matching row is used, so JJYZList holds at most one id.
                if (oDataSet.Tables[0].Rows.Count > 0)
                {
                    JJYZList.Add(oDataSet.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim());
                }


                // Option BJU055 is read as a percentage: "13" gives 0.13. An empty option gives 0,
                // which switches off the per-row TZYZ rescaling further down. A non-numeric value
                // makes double.Parse throw.
                double XSWS = String.IsNullOrEmpty(this.GetOption("BJU055")) ? 0: double .Parse( this.GetOption("BJU055"))/100d;
                //销售税率
                bool XSWSIsZero = XSWS == 0;
               
                // Only rows in NewRows are repriced. For each row the base-price fields are
                // written first, then CalcRow is called with the same row, then its results are
                // written.
                foreach (GridViewRow oRow in grdQuotationItems.NewRows)
                {//循环每行，更新数据
                    string XLXH = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLXHID", oRow).ToString().Trim(); //得到每行的系列型号）
                    string XLGG = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLGGID", oRow).ToString().Trim();   //得到每行的系列规格
                    string XLBZ = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLBZID", oRow).ToString().Trim();   //得到每行的系列编制
                    string DYDJ = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_DYDJID", oRow).ToString().Trim();  //得到每行的电压等级
                    string JLDW = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_JLDW", oRow).ToString().Trim();   //得到每行的计量单位
                    // The row's original quote reason is captured here because it is overwritten
                    // with "JGBBJ" later in this loop.
                    string BJLY = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJLY", oRow).Trim();   //得到每行的报价理由
                    string WGCPBZ = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_WGCPBZ", oRow).Trim();   //得到每行的外购产品标志
                    string JGBBJ = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_JGBBJ", oRow).Trim();   //得到每行的价格本报价
                    string JGBJJ = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_JGBJJ", oRow).Trim();   //得到每行的价格本加价
                    string CLCB = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_CLCB", oRow).Trim();   //得到每行的材料成本
                    string BJDHQCLCB = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJDHQCLCB", oRow).Trim();

                    // Passes the header values together with the row's own fields and returns a
                    // dictionary keyed by column name, which may also hold JZ01 to JZ10.
                    Dictionary<string, double> BJDMXBaseResult = XLBJDUtils.GetBJDMXBaseJG("", this.datQuotationDate.Text.Trim(), this.TaxInclusiveCheck.Checked, DecimalPlaces, this.txtTJ.Value.ToString().Trim(), this.txtLJ.Value.ToString().Trim(), this.GetOption("BJU003"), this.GetOption("BJU018"), this.cbxJGBID.SelectedValue.Trim(), this.txtBJLY.Text.Trim(), this.txtJGCIDS.Text.Trim(), this.CategoryCombo.SelectedValue.Trim(), BJDHQLY, TZCLHQ, TBJCLID, LBJCLID,
                        XLXH, XLGG, XLBZ, DYDJ, JLDW, BJLY, WGCPBZ, JGBBJ, JGBJJ, CLCB, BJDHQCLCB);
                    //所有配置信息参数，通过计算得到基价

                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_JGBBJ", (BJDMXBaseResult["XLXSBJDMX_JGBBJ"]).ToString());

                    // The JGBBJTZ flag is reset to "N" only when the row's reason is neither
                    // "SSJGBBJ" nor "Y" and IsJGEJGB holds for the selected price book; otherwise
                    // it keeps its value.
                    if (!BJLY.Equals("SSJGBBJ") && !BJLY.Equals("Y")
                        && XLBJDUtils.IsJGEJGB(this.cbxJGBID.SelectedValue.Trim()))
                    {
                        grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_JGBBJTZ", "N");
                    }


                    // Stamps the row with the server's current time when its price-book price is
                    // refreshed.
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_JGBBJGXSJ", (MISproUtils.GetServerTime()).ToString().Trim());

                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_JGBJJ", BJDMXBaseResult["XLXSBJDMX_JGBJJ"].ToString());

                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_CLCB", BJDMXBaseResult["XLXSBJDMX_CLCB"].ToString());//计算之后的材料成本
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_BJDHQCLCB", BJDMXBaseResult["XLXSBJDMX_BJDHQCLCB"].ToString());
                    // The BJDHQCLCB adjustment flag is reset to "N" for every repriced row.
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_BJDHQCLCBTZ", "N");

                    // When JZ01 is present, JZ02 to JZ10 are read as well and a missing one would
                    // throw. The result is ten values joined by '|' plus a final "|0", for eleven
                    // segments in all; without JZ01 the column is cleared.
                    if (BJDMXBaseResult.ContainsKey("JZ01"))
                    {
                        grdQuotationItems.EditNewRow(oRow.RowIndex, "UpdJJYZList", BJDMXBaseResult["JZ01"].ToString().Trim() + "|" + BJDMXBaseResult["JZ02"].ToString().Trim() + "|" + BJDMXBaseResult["JZ03"].ToString().Trim() + "|" + BJDMXBaseResult["JZ04"].ToString().Trim() + "|" + BJDMXBaseResult["JZ05"].ToString().Trim() + "|" + BJDMXBaseResult["JZ06"].ToString().Trim() + "|" + BJDMXBaseResult["JZ07"].ToString().Trim() + "|" + BJDMXBaseResult["JZ08"].ToString().Trim() + "|" + BJDMXBaseResult["JZ09"].ToString().Trim() + "|" + BJDMXBaseResult["JZ10"].ToString().Trim() + "|0");
                    }
                    else
                    {
                        grdQuotationItems.EditNewRow(oRow.RowIndex, "UpdJJYZList", "");
                    }

                    // CalcRow also receives the category's CPBJMRXSWS value in addition to the row
                    // and the two dictionaries.
                    Dictionary<string, double> BJDResult = CalcRow(oRow, TJYZIDXX, TYZZYZIDXX, oBJFLXX.XLXSBJFL_CPBJMRXSWS);

                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_BJXJKD", BJDResult["XLXSBJDMX_BJXJKD"].ToString());
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_BJXJJJ", BJDResult["XLXSBJDMX_BJXJJJ"].ToString());
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XJBJCE", BJDResult["XJBJCE"].ToString());
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_TZQCPBJ", BJDResult["XLXSBJDMX_TZQCPBJ"].ToString());
                    // TZCPBJ is written with fixed six decimals ("F6"), while the other results
                    // use the default double formatting.
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_TZCPBJ", BJDResult["XLXSBJDMX_TZCPBJ"].ToString("F6"));
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_CPBJ", BJDResult["XLXSBJDMX_CPBJ"].ToString());
                    // Every repriced row is marked with reason "JGBBJ" and operation "TJYZJS",
                    // replacing the reason read earlier.
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_BJLY", "JGBBJ");
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_BJTJCZ", "TJYZJS");
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_TZQBJJE", BJDResult["XLXSBJDMX_TZQBJJE"].ToString());
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_BJJE", BJDResult["XLXSBJDMX_BJJE"].ToString());
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "TZHDJ", BJDResult["TZHDJ"].ToString());
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_JGBBJJCL", BJDResult["XLXSBJDMX_JGBBJJCL"].ToString());
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_JGBBJJCE", BJDResult["XLXSBJDMX_JGBBJJCE"].ToString());

                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_CLCBJCL", BJDResult["XLXSBJDMX_CLCBJCL"].ToString());
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_JGBBJLJJCL", BJDResult["XLXSBJDMX_JGBBJLJJCL"].ToString());
                    // The CLCBJCL manual flag is reset to "N" so the recomputed value stands.
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_CLCBJCLSDBZ", "N");


                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_TZQZDXJ", BJDResult["XLXSBJDMX_TZQZDXJ"].ToString());
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_TZZDXJ", BJDResult["XLXSBJDMX_TZZDXJ"].ToString());
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_ZDXJ", BJDResult["XLXSBJDMX_ZDXJ"].ToString());
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_JSJG", BJDResult["XLXSBJDMX_JSJG"].ToString());

                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_JSJJE", BJDResult["XLXSBJDMX_JSJJE"].ToString());
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_JSJJCL", BJDResult["XLXSBJDMX_JSJJCL"].ToString());
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_ZDXJJCL", BJDResult["XLXSBJDMX_ZDXJJCL"].ToString());
                    grdQuotationItems.EditNewRow(oRow.RowIndex, "XLXSBJDMX_ZDXJJE", BJDResult["XLXSBJDMX_ZDXJJE"].ToString());


                    //重新计算提转预的含税基价。计算公式含税基价=未税基价*（1+销售税率）


                    if (!XSWSIsZero)
                    {
                        // Each id names a grid column "TZYZ_" + id. The id is taken from before
                        // the first '|', and ids added above contain none, so the whole id is
                        // used.
                        foreach (String TZYZ in JJYZList)
                        {
                            string[] JJYZ = TZYZ.Split('|');
                            if (JJYZ.Length == 0)
                            {
                                continue;
                            }

                            if (!TaxInclusiveCheck.Checked)//不含税
                            {
                                // Tax-exclusive: the cell is divided by 1 + XSWS and rounded to
                                // six decimals, so 113 with XSWS 0.13 becomes 100. An empty or
                                // non-numeric cell makes double.Parse throw.
                                grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + TZYZ.Split('|')[0], NumberUtils.RoundX(double.Parse(grdQuotationItems.GetValueByFieldName("TZYZ_" + TZYZ.Split('|')[0], oRow).ToString().Trim()) / (1 + XSWS), 6).ToString());
                            }
                            else
                            {
                                // Tax-inclusive: the cell is multiplied by 1 + XSWS, so 100
                                // becomes 113.
                                grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + TZYZ.Split('|')[0], NumberUtils.RoundX(double.Parse(grdQuotationItems.GetValueByFieldName("TZYZ_" + TZYZ.Split('|')[0], oRow).ToString().Trim()) * (1 + XSWS), 6).ToString());
                            }
                        }
                    }



                }

                // All row edits stay pending until this single commit after the loop.
                grdQuotationItems.CommitEdit();
            }

        }
        

        /// <summary>
        ///  销售经理选择事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cbxXSJLMC_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With BJU070 set to "Y", the auto-complete control acbxTXY filters by the chosen
            // manager and by the department in option HJU006 instead of loading a list here.
            if (GetOption("BJU070").Trim()=="Y")
            {//按销售经理关联
                acbxTXY.Config["XSJLMC"] = cbxXSJLMC.SelectedValue.Trim();
                acbxTXY.Config["BMID"] = GetOption("HJU006").Trim();
                // A null sender keeps the current text; a real selection change clears it so a
                // salesperson from the old filter is not kept.
                if (sender != null)
                {
                    acbxTXY.Text = "";
                }
            }
            else
            {//固定常规引用
                // Otherwise cbxTXY is rebuilt from the XSY table in DBERP, listing only
                // salespersons whose XSY_TYBZ is not 'Y'.
                TDatabase DB = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder QRY = new SqlBuilder(DB);
                // With no manager selected, all active salespersons are listed.
                if (string.IsNullOrWhiteSpace(cbxXSJLMC.SelectedValue.Trim()))
                {
                    QRY.Clear();
                    QRY.Add("select XSY_TXY,XSY_ZJM,XSY_SJ from XSY where isnull(XSY_TYBZ,' ')<>'Y' ");
                    if (!string.IsNullOrEmpty(this.GetOption("HJU006").Trim()))
                    {
                        // The department filter matches HJU006 or a blank department. The
                        // parenthesis opened here is closed on the next line, so the OR stays
                        // inside the filter and does not bypass the XSY_TYBZ check.
                        QRY.Add(" and (" + CMISproDataBase.GetWhereEqual("XSY_BMID", this.GetOption("HJU006").Trim()));
                        QRY.Add(" or isnull(XSY_BMID, ' ') = ' ')");
                    }
                    QRY.Add(" order by XSY_ZJM,XSY_TXY");
                    DataSet oDataSet = DB.OpenDataSet(QRY);
                    // The list is cleared even when the query returns nothing, and the leading
                    // blank item is added only when there are rows.
                    cbxTXY.ClearItems();
                    if (oDataSet.Tables[0].Rows.Count > 0)
                    {
                        cbxTXY.Items.Add(new ListItem("", ""));
                        for (int i = 0; i < oDataSet.Tables[0].Rows.Count; i++)
                        {
                            string TXY = oDataSet.Tables[0].Rows[i][0].ToString().Trim();
                            string ZJM = oDataSet.Tables[0].Rows[i][1].ToString().Trim();
                            string SJ = oDataSet.Tables[0].Rows[i][2].ToString().Trim();
                            // A salesperson without a stored ZJM gets one derived from the name by
                            // ConvertZJM.
                            if (ZJM.Equals(""))
                                ZJM = CMISproConvert.ConvertZJM(TXY).Trim();
                            // Each item shows "ZJM|TXY|SJ" and carries TXY as its value.
                            cbxTXY.Items.Add(new ListItem(ZJM + "|" + TXY + "|" + SJ, TXY));
                        }
                    }

                }
                else
                {
                    QRY.Clear();
                    // A self-join maps each salesperson's XSY_SJXSYBH to the superior's name, so
                    // the list holds only salespersons whose superior is the selected manager.
                    QRY.Add("select XSY_TXY,XSY_ZJM,XSY_SJ from XSY left join (select XSY_TXY as SJXSYMC, XSY_XSYBH as XSYBH from XSY) SJ on SJ.XSYBH=XSY_SJXSYBH");
                    QRY.Add(" where isnull(XSY_TYBZ,' ')<>'Y' and SJ.SJXSYMC=:pSJXSYMC ");
                    if (!string.IsNullOrEmpty(this.GetOption("HJU006").Trim()))
                    {
                        QRY.Add(" and (" + CMISproDataBase.GetWhereEqual("XSY_BMID", this.GetOption("HJU006").Trim()));
                        QRY.Add(" or isnull(XSY_BMID, ' ') = ' ')");
                    }
                    QRY.Add(" order by XSY_ZJM,XSY_TXY");
                    // The manager name is bound to the pSJXSYMC parameter rather than concatenated
                    // into the SQL.
                    QRY.ParamByName("pSJXSYMC").Value = cbxXSJLMC.SelectedValue.Trim();
                    DataSet oDataSet = DB.OpenDataSet(QRY);
                    cbxTXY.ClearItems();
                    if (oDataSet.Tables[0].Rows.Count > 0)
                    {
                        cbxTXY.Items.Add(new ListItem("", ""));
                        for (int i = 0; i < oDataSet.Tables[0].Rows.Count; i++)
                        {
                            string TXY = oDataSet.Tables[0].Rows[i][0].ToString().Trim();
                            string ZJM = oDataSet.Tables[0].Rows[i][1].ToString().Trim();
                            string SJ = oDataSet.Tables[0].Rows[i][2].ToString().Trim();
                            if (ZJM.Equals(""))
                                ZJM = CMISproConvert.ConvertZJM(TXY).Trim();
                            cbxTXY.Items.Add(new ListItem(ZJM + "|" + TXY + "|" + SJ, TXY));
                        }
                    }
                    }
            }
            
        }
        #endregion
    }
}
