using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Encrypt;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 销售报价单
    /// </summary>
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// 使用单位编号
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">触发对象参数</param>
        protected void cbxSYDWID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                return;
            }

            // Only an existing bill is recalculated. A bill still being created is left as it is.
            if (ControlState == TControlState.Add)
            {
                return;
            }

            ComponentCategoryInfo oBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());

            TDatabase oDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder oTSQL = new SqlBuilder(oDatabase);

            // Lists BJD factors of kind B that belong to the selected quote category. The left
            // join yields 0 for a factor the using unit has no stored value for, so every such
            // factor is written into every line.
            oTSQL.Add("select XLXSTZYZ_YZID,isnull(XLXSBJDYZZB_YZZ,0) as YZZ from XLXSTZYZ");
            oTSQL.Add(" left join XLXSBJDYZZB on XLXSBJDYZZB_JGBID=XLXSTZYZ_JGBID and XLXSBJDYZZB_YZID=XLXSTZYZ_YZID and XLXSBJDYZZB_SYDWID=:pSYDWID");
            oTSQL.Add(" where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='B'");
            oTSQL.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            oTSQL.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID");
            oTSQL.ParamByName("pSYDWID").Value = cbxSYDWID.SelectedValue.Trim();
            oTSQL.ParamByName("pBJFLID").Value = CategoryCombo.SelectedValue.Trim();
            DataSet oDataSet = oDatabase.OpenDataSet(oTSQL);
            // With no applicable factors, nothing is recalculated and no message is shown.
            if (oDataSet.Tables[0].Rows.Count > 0)
            {
                // 开启贸易报价模式
                string strA_BJU003_TYBJMS = GetOption("BJU003");

                bool isEvent = false;
                bool hasDatas = false;

                foreach (GridViewRow oGridViewRow in grdQuotationItems.NewRows)
                {
                    // Any new row marked edited, added or deleted means the grid holds unsaved
                    // changes, so the recalculation runs on the grid's pending rows. Otherwise the
                    // lines are reloaded from the database, and any other pending state in the
                    // grid would be replaced.
                    if (oGridViewRow.Attributes["EditAction"].Equals("E") || oGridViewRow.Attributes["EditAction"].Equals("A") || oGridViewRow.Attributes["EditAction"].Equals("D"))
                    {
                        isEvent = true;
                    }
                }
                if (isEvent)
                {
                    for (int i = 0; i < oDataSet.Tables[0].Rows.Count; i++)
                    {
                        string strA_YZID = oDataSet.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();

                        string strA_YZZ = oDataSet.Tables[0].Rows[i]["YZZ"].ToString().Trim();

                        // Factor values are written into each row's TZYZ_ column before the rows
                        // are recalculated below. Reordering these two loops would price rows with
                        // the old unit's factors.
                        foreach (GridViewRow oGridViewRow in grdQuotationItems.NewRows)
                        {
                            grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "TZYZ_" + strA_YZID, strA_YZZ);
                        }
                    }

                    // Lookups are fetched once, not per row.
                    Dictionary<string, string> oDictionaryA_TJYZID = XLBJDUtils.GetTJYZIDXX("BJD");
                    Dictionary<string, string> oDictionaryA_TYZZYZID = XLBJDUtils.GetTYZZYZIDXX("BJD");

                    foreach (GridViewRow oGridViewRow in grdQuotationItems.NewRows)
                    {
                        hasDatas = true;
                        Dictionary<string, double> oDictionary = CalcRow(oGridViewRow, oDictionaryA_TJYZID,
                            oDictionaryA_TYZZYZID, oBJFLXX.XLXSBJFL_CPBJMRXSWS);

                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_BJXJKD", oDictionary["XLXSBJDMX_BJXJKD"].ToString());
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_BJXJJJ", oDictionary["XLXSBJDMX_BJXJJJ"].ToString());
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XJBJCE", oDictionary["XJBJCE"].ToString());
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_TZQCPBJ", oDictionary["XLXSBJDMX_TZQCPBJ"].ToString());
                        // This value is fixed to six decimals. The other values use default
                        // formatting.
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_TZCPBJ", oDictionary["XLXSBJDMX_TZCPBJ"].ToString("F6"));
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_CPBJ", oDictionary["XLXSBJDMX_CPBJ"].ToString());
                        // Marks the line as priced by adjustment factors.
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_BJTJCZ", "TJYZJS");
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_TZQBJJE", oDictionary["XLXSBJDMX_TZQBJJE"].ToString());
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_BJJE", oDictionary["XLXSBJDMX_BJJE"].ToString());
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "TZHDJ", oDictionary["TZHDJ"].ToString());
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_JGBBJJCL", oDictionary["XLXSBJDMX_JGBBJJCL"].ToString());
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_JGBBJJCE", oDictionary["XLXSBJDMX_JGBBJJCE"].ToString());
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_CLCBJCL", oDictionary["XLXSBJDMX_CLCBJCL"].ToString());
                        // Resets the manual flag so the recalculated cost difference is kept.
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_CLCBJCLSDBZ", "N");
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_TZQZDXJ", oDictionary["XLXSBJDMX_TZQZDXJ"].ToString());
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_TZZDXJ", oDictionary["XLXSBJDMX_TZZDXJ"].ToString());
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_ZDXJ", oDictionary["XLXSBJDMX_ZDXJ"].ToString());
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_JSJG", oDictionary["XLXSBJDMX_JSJG"].ToString());
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_JSJJE", oDictionary["XLXSBJDMX_JSJJE"].ToString());
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_JSJJCL", oDictionary["XLXSBJDMX_JSJJCL"].ToString());
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_ZDXJJCL", oDictionary["XLXSBJDMX_ZDXJJCL"].ToString());
                        grdQuotationItems.EditNewRow(oGridViewRow.RowIndex, "XLXSBJDMX_ZDXJJE", oDictionary["XLXSBJDMX_ZDXJJE"].ToString());
                    }
                    // Edits stay pending in the grid until committed here, after all rows are
                    // updated.
                    grdQuotationItems.CommitEdit();
                }
                else
                {
                    // The detail lines are reloaded from the bill number, so values come from the
                    // database, not the grid.
                    DataSet oDataSetA_BJDMX = GetBJDMX(txtBJDID.Text.Trim());

                    for (int i = 0; i < oDataSet.Tables[0].Rows.Count; i++)
                    {
                        string strA_YZID = oDataSet.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim();

                        string strA_YZZ = oDataSet.Tables[0].Rows[i]["YZZ"].ToString().Trim();

                        foreach (DataRow oDataRow in oDataSetA_BJDMX.Tables[0].Rows)
                        {
                            oDataRow["TZYZ_" + strA_YZID] = strA_YZZ;
                        }
                    }

                    string strA_BJU017_YSJGHQ = oBJFLXX.XLXSBJFL_TZCLHQ;
                    string strA_BJU018_TBJCLHQ = oBJFLXX.XLXSBJFL_TBJCLID;
                    string strA_BJU019_LBJCLHQ = oBJFLXX.XLXSBJFL_LBJCLID;

                    // 报价单回取逻辑
                    string strA_BJU013_BJDHQLY = oBJFLXX.XLXSBJFL_BJDHQLY;

                    foreach (DataRow oDataRow in oDataSetA_BJDMX.Tables[0].Rows)
                    {
                        string strA_XLXHID = oDataRow["XLXSBJDMX_XLXHID"].ToString().Trim();

                        string strA_XLGGID = oDataRow["XLXSBJDMX_XLGGID"].ToString().Trim();

                        // Standard and voltage values may be stored as "id|text". Only the part
                        // before the first '|' is used, and a value without '|' is used whole.
                        string strA_XLBZID = oDataRow["XLXSBJDMX_XLBZID"].ToString().Trim().Split('|')[0].Trim();

                        string strA_DYDJID = oDataRow["XLXSBJDMX_DYDJID"].ToString().Trim().Split('|')[0].Trim();

                        string strA_JLDW = oDataRow["XLXSBJDMX_JLDW"].ToString().Trim();

                        string strA_BJLY = oDataRow["XLXSBJDMX_BJLY"].ToString().Trim();

                        string strA_WGCPBZ = oDataRow["XLXSBJDMX_WGCPBZ"].ToString().Trim();

                        string strA_JGBB = oDataRow["XLXSBJDMX_JGBBJ"].ToString().Trim();

                        string strA_JGBJ = oDataRow["XLXSBJDMX_JGBJJ"].ToString().Trim();

                        string strA_CLCB = oDataRow["XLXSBJDMX_CLCB"].ToString().Trim();

                        string strA_BJDHQCLCB = oDataRow["XLXSBJDMX_BJDHQCLCB"].ToString().Trim();

                        // Base prices are fetched again from the current header fields, so the
                        // recalculation also reflects date, tax, price group and category as they
                        // stand now.
                        Dictionary<string, double> oDictionary = XLBJDUtils.GetQuoteItemBasePrices(txtBJDID.Text.Trim(),
                            datQuotationDate.Text.Trim(), TaxInclusiveCheck.Checked, DecimalPlaces, AdjustmentBox.Value.ToString().Trim(), LeftoverNumBox.Value.ToString().Trim(),
                             GetOption("BJU003"), GetOption("BJU018"), cbxJGBID.SelectedValue.Trim(), txtBJLY.Text.Trim(), txtJGCIDS.Text.Trim(),
                             CategoryCombo.SelectedValue.Trim(), strA_BJU013_BJDHQLY, strA_BJU017_YSJGHQ, strA_BJU018_TBJCLHQ, strA_BJU019_LBJCLHQ,
                             strA_XLXHID, strA_XLGGID, strA_XLBZID, strA_DYDJID, strA_JLDW, strA_BJLY, strA_WGCPBZ,
                             strA_JGBB, strA_JGBJ, strA_CLCB, strA_BJDHQCLCB);

                        oDataRow["XLXSBJDMX_CLCB"] = oDictionary["XLXSBJDMX_CLCB"];

                        oDataRow["XLXSBJDMX_JGBJJ"] = oDictionary["XLXSBJDMX_JGBJJ"];

                        oDataRow["XLXSBJDMX_JGBBJ"] = oDictionary["XLXSBJDMX_JGBBJ"];

                        // The price table adjusted flag is cleared only when the source is neither
                        // SSJGBBJ nor Y and the price group passes IsJGEJGB. Otherwise it keeps
                        // its stored value.
                        if (!strA_BJLY.Equals("SSJGBBJ") && !strA_BJLY.Equals("Y") && (XLBJDUtils.IsJGEJGB(cbxJGBID.SelectedValue.Trim())))
                        {
                            oDataRow["XLXSBJDMX_JGBBJTZ"] = 'N';
                        }

                        // The text form of the time follows the server's current culture.
                        oDataRow["XLXSBJDMX_JGBBJGXSJ"] = MISproUtils.GetServerTime().ToString().Trim();

                        oDataRow["XLXSBJDMX_BJDHQCLCB"] = oDictionary["XLXSBJDMX_BJDHQCLCB"];

                        oDataRow["XLXSBJDMX_BJDHQCLCBTZ"] = 'N';

                        // 获取上一次询价记录
                        if (oDictionary.ContainsKey("JZ01"))
                        {
                            // Ten values JZ01 to JZ10 are joined with '|' and a trailing "|0",
                            // giving eleven fields. When JZ01 is present, JZ02 to JZ10 must also
                            // be present or the lookup throws. When JZ01 is absent, the list is
                            // left empty.
                            oDataRow["UpdJJYZList"] = oDictionary["JZ01"].ToString().Trim() + "|" + oDictionary["JZ02"].ToString().Trim()
                                + "|" + oDictionary["JZ03"].ToString().Trim() + "|" + oDictionary["JZ04"].ToString().Trim()
                                + "|" + oDictionary["JZ05"].ToString().Trim() + "|" + oDictionary["JZ06"].ToString().Trim()
                                + "|" + oDictionary["JZ07"].ToString().Trim() + "|" + oDictionary["JZ08"].ToString().Trim()
                                + "|" + oDictionary["JZ09"].ToString().Trim() + "|" + oDictionary["JZ10"].ToString().Trim() + "|0";
                        }
                        else
                        {
                            oDataRow["UpdJJYZList"] = "";
                        }
                    }

                    Dictionary<string, string> oDictionaryA_TJYZID = XLBJDUtils.GetTJYZIDXX("BJD");
                    Dictionary<string, string> oDictionaryA_TYZZYZID = XLBJDUtils.GetTYZZYZIDXX("BJD");

                    // This runs after the base price loop so each row is recalculated from the
                    // refreshed cost and price values.
                    foreach (DataRow oDataRow in oDataSetA_BJDMX.Tables[0].Rows)
                    {
                        hasDatas = true;
                        Dictionary<string, double> oDictionary = CalcRow(oDataRow, oDictionaryA_TJYZID,
                            oDictionaryA_TYZZYZID, oBJFLXX.XLXSBJFL_CPBJMRXSWS);

                        oDataRow["XLXSBJDMX_BJXJKD"] = oDictionary["XLXSBJDMX_BJXJKD"].ToString();
                        oDataRow["XLXSBJDMX_BJXJJJ"] = oDictionary["XLXSBJDMX_BJXJJJ"].ToString();
                        oDataRow["XJBJCE"] = oDictionary["XJBJCE"].ToString();
                        oDataRow["XLXSBJDMX_TZQCPBJ"] = oDictionary["XLXSBJDMX_TZQCPBJ"].ToString();
                        oDataRow["XLXSBJDMX_TZCPBJ"] = oDictionary["XLXSBJDMX_TZCPBJ"].ToString("F6");
                        oDataRow["XLXSBJDMX_CPBJ"] = oDictionary["XLXSBJDMX_CPBJ"].ToString();
                        oDataRow["XLXSBJDMX_BJTJCZ"] = "TJYZJS";
                        oDataRow["XLXSBJDMX_TZQBJJE"] = oDictionary["XLXSBJDMX_TZQBJJE"].ToString();
                        oDataRow["XLXSBJDMX_BJJE"] = oDictionary["XLXSBJDMX_BJJE"].ToString();
                        oDataRow["TZHDJ"] = oDictionary["TZHDJ"].ToString();
                        oDataRow["XLXSBJDMX_JGBBJJCL"] = oDictionary["XLXSBJDMX_JGBBJJCL"].ToString();
                        oDataRow["XLXSBJDMX_JGBBJJCE"] = oDictionary["XLXSBJDMX_JGBBJJCE"].ToString();
                        oDataRow["XLXSBJDMX_CLCBJCL"] = oDictionary["XLXSBJDMX_CLCBJCL"].ToString();
                        oDataRow["XLXSBJDMX_CLCBJCLSDBZ"] = "N";
                        oDataRow["XLXSBJDMX_TZQZDXJ"] = oDictionary["XLXSBJDMX_TZQZDXJ"].ToString();
                        oDataRow["XLXSBJDMX_TZZDXJ"] = oDictionary["XLXSBJDMX_TZZDXJ"].ToString();
                        oDataRow["XLXSBJDMX_ZDXJ"] = oDictionary["XLXSBJDMX_ZDXJ"].ToString();
                        oDataRow["XLXSBJDMX_JSJG"] = oDictionary["XLXSBJDMX_JSJG"].ToString();
                        oDataRow["XLXSBJDMX_JSJJE"] = oDictionary["XLXSBJDMX_JSJJE"].ToString();
                        oDataRow["XLXSBJDMX_JSJJCL"] = oDictionary["XLXSBJDMX_JSJJCL"].ToString();
                        oDataRow["XLXSBJDMX_ZDXJJCL"] = oDictionary["XLXSBJDMX_ZDXJJCL"].ToString();
                        oDataRow["XLXSBJDMX_ZDXJJE"] = oDictionary["XLXSBJDMX_ZDXJJE"].ToString();
                    }

                    // 将得到的报价单数据绑定到对应报价单明细中
                    grdQuotationItems.DataSource = oDataSetA_BJDMX;
                    // Rebinding replaces the grid contents with the recalculated rows.
                    grdQuotationItems.DataBind();
                }

                // The message appears only when at least one line was recalculated.
                if (hasDatas)
                {
                    ShowMessage("已根据所选销售单位重新计算了报价！");
                }
            }
        }

        /// <summary>
        /// 运输季度号
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">触发对象参数</param>
        protected void cbxYSJDID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                return;
            }

            if (ControlState == TControlState.Add)
            {
                return;
            }

            ComponentCategoryInfo oBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());

            string strA_YSXL_YSXLID = "";
            TDatabase oDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder oTSQL = new SqlBuilder(oDatabase);

            // 根据销售区域与季度名称查询运输期号信息
            oTSQL.Clear();
            // Selects enabled routes whose detail rows all name the selected season: at least one
            // detail row matches it and none names another season. The join repeats a route once
            // per detail row, but only the first row is read.
            oTSQL.Add(" select YSXL_YSXLID from YSXL ");
            oTSQL.Add(" left join YSXLMX on YSXLMX_YSXLID = YSXL_YSXLID  ");
            oTSQL.Add(" where isnull(YSXL_TYBZ,'N') <> 'Y' ");
            oTSQL.Add(" and exists(select 1 from YSXLMX where YSXLMX_YSXLID = YSXL_YSXLID and YSXLMX_YSJDID = :pYSXLMX_YSJDID) ");
            oTSQL.Add(" and not exists(select 1 from YSXLMX where YSXLMX_YSXLID = YSXL_YSXLID and YSXLMX_YSJDID <> :pYSXLMX_YSJDID) ");
            oTSQL.Add(" order by YSXL_YSXLID");
            // The same season value is used for both conditions, so a route mixing seasons is
            // never chosen.
            oTSQL.ParamByName("pYSXLMX_YSJDID").Value = cbxYSJDID.SelectedValue.Trim();
            DataSet oDataSet = oDatabase.OpenDataSet(oTSQL);
            if (oDataSet.Tables[0].Rows.Count > 0)
            {
                // When several routes qualify, the lowest route id wins because of the ordering.
                strA_YSXL_YSXLID = oDataSet.Tables[0].Rows[0][0].ToString().Trim();
                oTSQL.Clear();
                oTSQL.Add(" select CHJJJGBMX_JGBBH from CHJJJGBMX ");
                oTSQL.Add(" left join CHJJJGB on CHJJJGB_JGBLX = CHJJJGBMX_JGBLX and CHJJJGB_JGBBH = CHJJJGBMX_JGBBH and CHJJJGB_JGBQH = CHJJJGBMX_JGBQH  ");
                oTSQL.Add("  where CHJJJGBMX_JGBLX = 'YF' ");
                oTSQL.Add("   and CHJJJGBMX_WLID =:pCHJJJGBMX_WLID and  CHJJJGBMX_JJPC like :pCHJJJGBMX_JJPC   ");
                // Only price lists valid now are matched. A null end date counts as open-ended.
                // This date comes from the web server clock, not from MISproUtils.GetServerTime.
                oTSQL.Add("    and CHJJJGB_KSRQ<=:pRQ and IsNull(CHJJJGB_JSRQ,Convert(DateTime,'9999-12-31'))>=:pRQ ");
                oTSQL.Add(" order by CHJJJGBMX_JGBBH");
                oTSQL.ParamByName("pCHJJJGBMX_WLID").Value = oBJFLXX.XLXSBJFL_YFWLID;
                // Prefix match on route id and season id, each padded to 10 characters. For
                // example, route R1 and season S2 give "R1        S2        %". PadRight never
                // truncates, so an id longer than 10 characters shifts the season part.
                oTSQL.ParamByName("pCHJJJGBMX_JJPC").Value = strA_YSXL_YSXLID.PadRight(10, ' ') + cbxYSJDID.SelectedValue.Trim().PadRight(10, ' ') + "%";
                oTSQL.ParamByName("pRQ").Value = DateTime.Now;
                oDataSet = oDatabase.OpenDataSet(oTSQL);
                if (oDataSet.Tables[0].Rows.Count > 0)
                {
                    // The lowest matching price list number wins. If no route or no price list is
                    // found, the current selection is kept.
                    cbxGYSID.SelectedValue = oDataSet.Tables[0].Rows[0][0].ToString().Trim();
                }
            }
        }

        /// <summary>
        /// 省改变
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">触发对象参数</param>
        protected void cbxKHSZDPRO_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                return;
            }
            // Child lists are cleared first so no city or county from the previous province
            // remains.
            CustomerCityList.ClearItems();
            CustomerCountyList.ClearItems();
            CustomerCountyList.SelectedValue = "";
            if (!CustomerProvinceList.SelectedValue.Trim().Equals(""))
            {
                TDatabase oDatabase = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder oTSQL = new SqlBuilder(oDatabase);
                oTSQL.Clear();
                oTSQL.Add(" select XZQH_XZQHID,XZQH_CITY from XZQH where XZQH_FID = :pFID ");
                oTSQL.Add(" order by XZQH_XZQHID ");
                oTSQL.ParamByName("pFID").Value = CustomerProvinceList.SelectedValue.Trim();
                DataSet oDataSet = oDatabase.OpenDataSet(oTSQL);
                // A blank first item leaves no city chosen unless one is picked or auto-selected.
                CustomerCityList.Items.Add(new ListItem("", ""));
                if (oDataSet.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < oDataSet.Tables[0].Rows.Count; i++)
                    {
                        // Regions without a city name are skipped.
                        if (!oDataSet.Tables[0].Rows[i]["XZQH_CITY"].ToString().Trim().Equals(""))
                        {
                            CustomerCityList.Items.Add(new ListItem(oDataSet.Tables[0].Rows[i]["XZQH_CITY"].ToString().Trim(),
                                oDataSet.Tables[0].Rows[i]["XZQH_XZQHID"].ToString().Trim()));
                        }
                    }
                    if (CustomerCityList.Items.Count == 2)
                    {
                        CustomerCityList.SelectedIndex = 1;
                        // With exactly one real city after the blank item, it is selected and
                        // counties are loaded at once. The county handler ignores its arguments,
                        // so null is passed.
                        cbxKHSZDCITY_OnSelectedIndexChanged(null, null);
                    }
                }
            }
            else
            {
                // An empty province also clears the city selection.
                CustomerCityList.SelectedValue = "";
            }
        }

        /// <summary>
        /// 市改变
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">触发对象参数</param>
        protected void cbxKHSZDCITY_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                return;
            }
            // Only counties are cleared here. The city choice stays as selected.
            CustomerCountyList.ClearItems();
            if (!CustomerCityList.SelectedValue.Trim().Equals(""))
            {
                TDatabase oDatabase = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder oTSQL = new SqlBuilder(oDatabase);
                oTSQL.Clear();
                oTSQL.Add(" select XZQH_XZQHID,XZQH_COUNTY from XZQH where XZQH_FID = :pFID ");
                oTSQL.Add(" order by XZQH_XZQHID ");
                oTSQL.ParamByName("pFID").Value = CustomerCityList.SelectedValue.Trim();
                DataSet oDataSet = oDatabase.OpenDataSet(oTSQL);
                // A blank first item leaves no county chosen by default.
                CustomerCountyList.Items.Add(new ListItem("", ""));
                if (oDataSet.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < oDataSet.Tables[0].Rows.Count; i++)
                    {
                        if (!oDataSet.Tables[0].Rows[i]["XZQH_COUNTY"].ToString().Trim().Equals(""))
                        {
                            CustomerCountyList.Items.Add(new ListItem(oDataSet.Tables[0].Rows[i]["XZQH_COUNTY"].ToString().Trim(),
                                oDataSet.Tables[0].Rows[i]["XZQH_XZQHID"].ToString().Trim()));
                        }
                    }
                    // A single real county is selected automatically. Nothing further cascades
                    // from it.
                    if (CustomerCountyList.Items.Count == 2)
                    {
                        CustomerCountyList.SelectedIndex = 1;
                    }
                }
            }
            else
            {
                CustomerCountyList.SelectedValue = "";
            }
        }
    }
}
