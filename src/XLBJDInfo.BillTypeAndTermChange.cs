/*
 * Reprices the quotation's detail rows when cbxPJLX or cbxFKQXNR changes, after loading the factor
 * values that belong to the new selection. Both handlers first query the factors linked to the
 * current category. If any pending new row in grdQuotationItems carries an E, A or D action, the
 * factor values are written into those pending rows and each row is repriced in place. Otherwise
 * the stored detail is reloaded through GetBJDMX, its base prices are refreshed with
 * XLBJDUtils.GetBJDMXBaseJG, each row is repriced, and the grid is rebound. The two handlers
 * differ in the factor table and its matching column, the TJYS code, and the message text.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    using System.Web.UI.WebControls;

    using BraraRia.N_CONTROL;
    using BraraRia.N_MISPRO;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MISPRO.Utility;
    using BraraRia.N_WORKFLOW;

    public partial class XLBJDInfo : BDOBillBase
    {
        // 选择【票据类型】
        protected void cbxPJLX_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nothing happens on the first page load; only a postback reprices.
            if (!IsPostBack) return;
            // While ControlState is None the selection change is ignored and prices stay as they
            // are.
            if (ControlState == TControlState.None) return;

            // The category settings are read once per event. XLXSBJFL_CPBJMRXSWS goes to every
            // CalcRow call, and in the reload path TZCLHQ, TBJCLID, LBJCLID and BJDHQLY go to the
            // base-price lookup.
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder dbQuery = new SqlBuilder(dbERP);
            // Lists each BJD factor with TJYS '1' that XLXSBJFLYZ links to the selected category,
            // ordered by XSXH and then YZID. The left join picks the value stored for the chosen
            // cbxPJLX under the same JGBID, and isnull turns a missing match into 0, so every
            // listed factor still yields a value.
            dbQuery.Add("select XLXSTZYZ_YZID,isnull(XLXSBJDYZZ1_YZZ,0) as YZZ from XLXSTZYZ");
            dbQuery.Add(" left join XLXSBJDYZZ1 on XLXSBJDYZZ1_JGBID=XLXSTZYZ_JGBID and XLXSBJDYZZ1_YZID=XLXSTZYZ_YZID and XLXSBJDYZZ1_PJLX=:pPJLX");
            dbQuery.Add(" where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='1'");
            dbQuery.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            dbQuery.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID");
            dbQuery.ParamByName("pPJLX").Value = cbxPJLX.SelectedValue.Trim();
            dbQuery.ParamByName("pBJFLID").Value = CategoryCombo.SelectedValue.Trim();
            DataSet data = dbERP.OpenDataSet(dbQuery);
            // If the category has no such factors, the handler ends with no repricing and no
            // message.
            if (data.Tables[0].Rows.Count > 0)
            {
                // bRecalc selects the path. bRecalcRW records only whether any row was repriced,
                // and it gates the message at the end.
                bool bRecalc = false;
                bool bRecalcRW = false;

                // One pending row flagged E, A or D is enough to patch the pending rows in place
                // instead of reloading the stored detail.
                foreach (GridViewRow gr in grdQuotationItems.NewRows)
                {
                    if (gr.Attributes["EditAction"].Equals("E") || gr.Attributes["EditAction"].Equals("A") || gr.Attributes["EditAction"].Equals("D"))
                        bRecalc = true;
                }
                if (bRecalc)
                {
                    // Each factor's value goes into the column TZYZ_ plus its YZID on every
                    // pending row. For example, a factor with YZID X and value 0.02 sets TZYZ_X to
                    // "0.02". This is done for all factors before CalcRow is called on any row.
                    for (int k = 0; k < data.Tables[0].Rows.Count; k++)
                    {
                        string strYZID = data.Tables[0].Rows[k]["XLXSTZYZ_YZID"].ToString().Trim();
                        string strYZZ = data.Tables[0].Rows[k]["YZZ"].ToString().Trim();
                        foreach (GridViewRow gr in grdQuotationItems.NewRows)
                        {
                            grdQuotationItems.EditNewRow(gr.RowIndex, "TZYZ_" + strYZID, strYZZ);
                        }
                    }
                    // Both lookups are loaded once per event and shared by every CalcRow call
                    // below.
                    Dictionary<string, string> dicTJ = XLBJDUtils.GetTJYZIDXX("BJD");
                    Dictionary<string, string> dicYZZY = XLBJDUtils.GetTYZZYZIDXX("BJD");

                    foreach (GridViewRow gr in grdQuotationItems.NewRows)
                    {
                        bRecalcRW = true;
                        // CalcRow returns values keyed by column name. Each key read below must be
                        // present, or the dictionary indexer throws KeyNotFoundException.
                        Dictionary<string, double> dic = CalcRow(gr, dicTJ, dicYZZY, bjflxx.XLXSBJFL_CPBJMRXSWS);
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_BJXJKD", dic["XLXSBJDMX_BJXJKD"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_BJXJJJ", dic["XLXSBJDMX_BJXJJJ"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XJBJCE", dic["XJBJCE"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_TZQCPBJ", dic["XLXSBJDMX_TZQCPBJ"].ToString());
                        // Only TZCPBJ is fixed to six decimals; for example, 3.14159265 becomes
                        // "3.141593". The other doubles use the default ToString formatting.
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_TZCPBJ", dic["XLXSBJDMX_TZCPBJ"].ToString("F6"));
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_CPBJ", dic["XLXSBJDMX_CPBJ"].ToString());
                        // On each repriced row, BJTJCZ is stamped "TJYZJS" and CLCBJCLSDBZ is
                        // reset to "N", whatever they held before.
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_BJTJCZ", "TJYZJS");
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_TZQBJJE", dic["XLXSBJDMX_TZQBJJE"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_BJJE", dic["XLXSBJDMX_BJJE"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "TZHDJ", dic["TZHDJ"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_JGBBJJCL", dic["XLXSBJDMX_JGBBJJCL"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_JGBBJJCE", dic["XLXSBJDMX_JGBBJJCE"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_CLCBJCL", dic["XLXSBJDMX_CLCBJCL"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_JGBBJLJJCL", dic["XLXSBJDMX_JGBBJLJJCL"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_CLCBJCLSDBZ", "N");

                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_TZQZDXJ", dic["XLXSBJDMX_TZQZDXJ"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_TZZDXJ", dic["XLXSBJDMX_TZZDXJ"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_ZDXJ", dic["XLXSBJDMX_ZDXJ"].ToString());

                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_JSJG", dic["XLXSBJDMX_JSJG"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_JSJJE", dic["XLXSBJDMX_JSJJE"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_JSJJCL", dic["XLXSBJDMX_JSJJCL"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_ZDXJJCL", dic["XLXSBJDMX_ZDXJJCL"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_ZDXJJE", dic["XLXSBJDMX_ZDXJJE"].ToString());
                    }
                    // Called once, after the EditNewRow calls for all rows, not once per row.
                    grdQuotationItems.CommitEdit();
                }
                else
                {
                    // Reload path: the detail for the current txtBJDID is read fresh from GetBJDMX
                    // and edited as DataRows, then bound back to the grid at the end.
                    DataSet newdata = GetBJDMX(txtBJDID.Text.Trim());
                    for (int k = 0; k < data.Tables[0].Rows.Count; k++)
                    {
                        string strYZID = data.Tables[0].Rows[k]["XLXSTZYZ_YZID"].ToString().Trim();
                        string strYZZ = data.Tables[0].Rows[k]["YZZ"].ToString().Trim();
                        // This is the same factor assignment as the in-place path, but into
                        // DataRow columns. Each TZYZ_ column must exist in the loaded table, or
                        // the DataRow indexer throws.
                        foreach (DataRow dr in newdata.Tables[0].Rows)
                        {
                            dr["TZYZ_" + strYZID] = strYZZ;
                        }
                    }
                    // These category settings are the same for every row, so they are read once,
                    // outside the row loop.
                    string strBJDHQCLCB = bjflxx.XLXSBJFL_TZCLHQ;
                    string strTBJCLID = bjflxx.XLXSBJFL_TBJCLID;
                    string strLBJCLID = bjflxx.XLXSBJFL_LBJCLID;
                    string strBJDHQLY = bjflxx.XLXSBJFL_BJDHQLY;
                    foreach (DataRow dr in newdata.Tables[0].Rows)
                    {
                        string strXLXHID = dr["XLXSBJDMX_XLXHID"].ToString().Trim();
                        string strXLGGID = dr["XLXSBJDMX_XLGGID"].ToString().Trim();
                        // XLBZID and DYDJID keep only the text before the first '|'. For example,
                        // "B12|x" becomes "B12", while a value without '|' is kept whole.
                        string strXLBZID = dr["XLXSBJDMX_XLBZID"].ToString().Trim().Split('|')[0].Trim();
                        string strDYDJID = dr["XLXSBJDMX_DYDJID"].ToString().Trim().Split('|')[0].Trim();
                        string strJLDW = dr["XLXSBJDMX_JLDW"].ToString().Trim();
                        string strBJLY = dr["XLXSBJDMX_BJLY"].ToString().Trim();
                        string strWGCPBZ = dr["XLXSBJDMX_WGCPBZ"].ToString().Trim();
                        string strJGBBJ = dr["XLXSBJDMX_JGBBJ"].ToString().Trim();
                        string strJGBJJ = dr["XLXSBJDMX_JGBJJ"].ToString().Trim();
                        string strCLCB = dr["XLXSBJDMX_CLCB"].ToString().Trim();
                        string strBJDHQCLCB2 = dr["XLXSBJDMX_BJDHQCLCB"].ToString().Trim();

                        // Recomputes the row's base prices from header fields (ID, date, tax flag,
                        // decimal places, txtTJ, txtLJ, options BJU003 and BJU018, JGBID, BJLY,
                        // JGCIDS, category) plus the category settings and the row's own
                        // identifiers and current prices. The returned values overwrite CLCB,
                        // JGBJJ, JGBBJ and BJDHQCLCB.
                        Dictionary<string, double> dicC = XLBJDUtils.GetBJDMXBaseJG(txtBJDID.Text.Trim(), datQuotationDate.Text.Trim(), TaxInclusiveCheck.Checked, DecimalPlaces,
                            txtTJ.Value.ToString().Trim(), txtLJ.Value.ToString().Trim(), GetOption("BJU003"), GetOption("BJU018"), cbxJGBID.SelectedValue.Trim(), txtBJLY.Text.Trim(), txtJGCIDS.Text.Trim(), 
                            CategoryCombo.SelectedValue.Trim(), strBJDHQLY, strBJDHQCLCB, strTBJCLID, strLBJCLID, strXLXHID, strXLGGID, strXLBZID, strDYDJID,
                            strJLDW, strBJLY, strWGCPBZ, strJGBBJ, strJGBJJ, strCLCB, strBJDHQCLCB2);
                        dr["XLXSBJDMX_CLCB"] = dicC["XLXSBJDMX_CLCB"];
                        dr["XLXSBJDMX_JGBJJ"] = dicC["XLXSBJDMX_JGBJJ"];
                        dr["XLXSBJDMX_JGBBJ"] = dicC["XLXSBJDMX_JGBBJ"];
                        // JGBBJTZ is set to 'N' only when the row's BJLY is neither "SSJGBBJ" nor
                        // "Y" and IsJGEJGB holds for the selected JGBID. Otherwise the loaded
                        // value is kept.
                        if (!strBJLY.Equals("SSJGBBJ") && !strBJLY.Equals("Y") && XLBJDUtils.IsJGEJGB(cbxJGBID.SelectedValue.Trim()))
                            dr["XLXSBJDMX_JGBBJTZ"] = 'N';
                        // Every reloaded row gets the current server time, as text, in JGBBJGXSJ.
                        dr["XLXSBJDMX_JGBBJGXSJ"] = MISproUtils.GetServerTime().ToString().Trim();

                        dr["XLXSBJDMX_BJDHQCLCB"] = dicC["XLXSBJDMX_BJDHQCLCB"];
                        // BJDHQCLCBTZ is cleared to 'N' on every row right after BJDHQCLCB is
                        // refreshed.
                        dr["XLXSBJDMX_BJDHQCLCBTZ"] = 'N';

                        // When JZ01 is returned, JZ01 through JZ10 are joined with '|' and "|0" is
                        // appended, giving eleven fields such as "1|2|3|4|5|6|7|8|9|10|0". In that
                        // case JZ02 to JZ10 must also be present. Without JZ01, the list becomes
                        // an empty string.
                        if (dicC.ContainsKey("JZ01"))
                            dr["UpdJJYZList"] = dicC["JZ01"].ToString().Trim() + "|" + dicC["JZ02"].ToString().Trim() + "|" + dicC["JZ03"].ToString().Trim()
                                + "|" + dicC["JZ04"].ToString().Trim() + "|" + dicC["JZ05"].ToString().Trim() + "|" + dicC["JZ06"].ToString().Trim() + 
                                "|" + dicC["JZ07"].ToString().Trim() + "|" + dicC["JZ08"].ToString().Trim() + "|" + dicC["JZ09"].ToString().Trim() + 
                                "|" + dicC["JZ10"].ToString().Trim() + "|0";
                        else
                            dr["UpdJJYZList"] = "";
                    }
                    Dictionary<string, string> dicTJ = XLBJDUtils.GetTJYZIDXX("BJD");
                    Dictionary<string, string> dicYZZY = XLBJDUtils.GetTYZZYZIDXX("BJD");

                    // Pricing runs as a second loop, so it starts only after every row's base
                    // prices and flags have been rewritten above.
                    foreach (DataRow dr in newdata.Tables[0].Rows)
                    {
                        bRecalcRW = true;
                        // Uses the DataRow overload of CalcRow. The results are stored straight
                        // into the row with the same columns, constants and TZCPBJ formatting as
                        // the in-place path.
                        Dictionary<string, double> dic = CalcRow(dr, dicTJ, dicYZZY, bjflxx.XLXSBJFL_CPBJMRXSWS);
                        dr["XLXSBJDMX_BJXJKD"] = dic["XLXSBJDMX_BJXJKD"].ToString();
                        dr["XLXSBJDMX_BJXJJJ"] = dic["XLXSBJDMX_BJXJJJ"].ToString();
                        dr["XJBJCE"] = dic["XJBJCE"].ToString();
                        dr["XLXSBJDMX_TZQCPBJ"] = dic["XLXSBJDMX_TZQCPBJ"].ToString();
                        dr["XLXSBJDMX_TZCPBJ"] = dic["XLXSBJDMX_TZCPBJ"].ToString("F6");
                        dr["XLXSBJDMX_CPBJ"] = dic["XLXSBJDMX_CPBJ"].ToString();
                        dr["XLXSBJDMX_BJTJCZ"] = "TJYZJS";
                        dr["XLXSBJDMX_TZQBJJE"] = dic["XLXSBJDMX_TZQBJJE"].ToString();
                        dr["XLXSBJDMX_BJJE"] = dic["XLXSBJDMX_BJJE"].ToString();
                        dr["TZHDJ"] = dic["TZHDJ"].ToString();
                        dr["XLXSBJDMX_JGBBJJCL"] = dic["XLXSBJDMX_JGBBJJCL"].ToString();
                        dr["XLXSBJDMX_JGBBJJCE"] = dic["XLXSBJDMX_JGBBJJCE"].ToString();
                        dr["XLXSBJDMX_CLCBJCL"] = dic["XLXSBJDMX_CLCBJCL"].ToString();
                        dr["XLXSBJDMX_CLCBJCLSDBZ"] = "N";

                        dr["XLXSBJDMX_TZQZDXJ"] = dic["XLXSBJDMX_TZQZDXJ"].ToString();
                        dr["XLXSBJDMX_TZZDXJ"] = dic["XLXSBJDMX_TZZDXJ"].ToString();
                        dr["XLXSBJDMX_ZDXJ"] = dic["XLXSBJDMX_ZDXJ"].ToString();

                        dr["XLXSBJDMX_JSJG"] = dic["XLXSBJDMX_JSJG"].ToString();
                        dr["XLXSBJDMX_JSJJCL"] = dic["XLXSBJDMX_JSJJCL"].ToString();
                        dr["XLXSBJDMX_JSJJE"] = dic["XLXSBJDMX_JSJJE"].ToString();
                        dr["XLXSBJDMX_ZDXJJCL"] = dic["XLXSBJDMX_ZDXJJCL"].ToString();
                        dr["XLXSBJDMX_ZDXJJE"] = dic["XLXSBJDMX_ZDXJJE"].ToString();
                    }
                    // The grid is rebound to the reloaded, repriced table.
                    grdQuotationItems.DataSource = newdata;
                    grdQuotationItems.DataBind();
                }
                // bRecalcRW is set whenever at least one row was repriced. In the in-place path
                // that always holds, since bRecalc needs a pending row. In the reload path, an
                // empty detail set gives no message.
                if (bRecalcRW)
                    ShowMessage("已根据所选付款方式重新计算了报价！");
            }
        }

        // 选择【付款期限明细】
        protected void cbxFKQXNR_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same guards as the cbxPJLX handler: skip the initial load and the None control
            // state.
            if (!IsPostBack) return;
            if (ControlState == TControlState.None) return;

            // Category settings are read once and used exactly as in the other handler.
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            TDatabase dbERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder dbQuery = new SqlBuilder(dbERP);
            // Lists the category's BJD factors with TJYS '8'. Their values come from XLXSBJDYZZ8,
            // matched on JGBID, YZID and the selected cbxFKQXNR, and default to 0 when no row
            // matches.
            dbQuery.Add("select XLXSTZYZ_YZID,isnull(XLXSBJDYZZ8_YZZ,0) as YZZ from XLXSTZYZ");
            dbQuery.Add(" left join XLXSBJDYZZ8 on XLXSBJDYZZ8_JGBID=XLXSTZYZ_JGBID and XLXSBJDYZZ8_YZID=XLXSTZYZ_YZID and XLXSBJDYZZ8_FKQXNR=:pFKQXNR");
            dbQuery.Add(" where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_TJYS='8'");
            dbQuery.Add("   and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID=:pBJFLID and XLXSBJFLYZ_YZID=XLXSTZYZ_YZID)");
            dbQuery.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID");
            dbQuery.ParamByName("pFKQXNR").Value = cbxFKQXNR.SelectedValue.Trim();
            dbQuery.ParamByName("pBJFLID").Value = CategoryCombo.SelectedValue.Trim();
            DataSet data = dbERP.OpenDataSet(dbQuery);
            // An empty factor list ends the handler silently.
            if (data.Tables[0].Rows.Count > 0)
            {
                bool bRecalc = false;
                bool bRecalcRW = false;

                // Any pending row flagged E, A or D sends the handler down the in-place path.
                foreach (GridViewRow gr in grdQuotationItems.NewRows)
                {
                    if (gr.Attributes["EditAction"].Equals("E") || gr.Attributes["EditAction"].Equals("A") || gr.Attributes["EditAction"].Equals("D"))
                        bRecalc = true;
                }
                if (bRecalc)
                {
                    // Every factor value is written into its TZYZ_ column on all pending rows
                    // before any row is repriced.
                    for (int k = 0; k < data.Tables[0].Rows.Count; k++)
                    {
                        string strYZID = data.Tables[0].Rows[k]["XLXSTZYZ_YZID"].ToString().Trim();
                        string strYZZ = data.Tables[0].Rows[k]["YZZ"].ToString().Trim();
                        foreach (GridViewRow gr in grdQuotationItems.NewRows)
                        {
                            grdQuotationItems.EditNewRow(gr.RowIndex, "TZYZ_" + strYZID, strYZZ);
                        }
                    }
                    // These lookups are shared across all rows of this event.
                    Dictionary<string, string> dicTJ = XLBJDUtils.GetTJYZIDXX("BJD");
                    Dictionary<string, string> dicYZZY = XLBJDUtils.GetTYZZYZIDXX("BJD");

                    foreach (GridViewRow gr in grdQuotationItems.NewRows)
                    {
                        bRecalcRW = true;
                        // Every key read from the result must exist, or the indexer throws.
                        Dictionary<string, double> dic = CalcRow(gr, dicTJ, dicYZZY, bjflxx.XLXSBJFL_CPBJMRXSWS);
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_BJXJKD", dic["XLXSBJDMX_BJXJKD"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_BJXJJJ", dic["XLXSBJDMX_BJXJJJ"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XJBJCE", dic["XJBJCE"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_TZQCPBJ", dic["XLXSBJDMX_TZQCPBJ"].ToString());
                        // TZCPBJ gets six decimals, as in the other handler; the rest use default
                        // formatting.
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_TZCPBJ", dic["XLXSBJDMX_TZCPBJ"].ToString("F6"));
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_CPBJ", dic["XLXSBJDMX_CPBJ"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_BJTJCZ", "TJYZJS");
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_TZQBJJE", dic["XLXSBJDMX_TZQBJJE"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_BJJE", dic["XLXSBJDMX_BJJE"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "TZHDJ", dic["TZHDJ"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_JGBBJJCL", dic["XLXSBJDMX_JGBBJJCL"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_JGBBJJCE", dic["XLXSBJDMX_JGBBJJCE"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_CLCBJCL", dic["XLXSBJDMX_CLCBJCL"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_CLCBJCLSDBZ", "N");

                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_TZQZDXJ", dic["XLXSBJDMX_TZQZDXJ"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_TZZDXJ", dic["XLXSBJDMX_TZZDXJ"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_ZDXJ", dic["XLXSBJDMX_ZDXJ"].ToString());

                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_JSJG", dic["XLXSBJDMX_JSJG"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_JSJJE", dic["XLXSBJDMX_JSJJE"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_JSJJCL", dic["XLXSBJDMX_JSJJCL"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_ZDXJJCL", dic["XLXSBJDMX_ZDXJJCL"].ToString());
                        grdQuotationItems.EditNewRow(gr.RowIndex, "XLXSBJDMX_ZDXJJE", dic["XLXSBJDMX_ZDXJJE"].ToString());
                    }
                    // A single CommitEdit follows all the row edits.
                    grdQuotationItems.CommitEdit();
                }
                else
                {
                    // With no pending edits, the stored detail is reloaded, given the new factor
                    // values, rebased, repriced and rebound.
                    DataSet newdata = GetBJDMX(txtBJDID.Text.Trim());
                    for (int k = 0; k < data.Tables[0].Rows.Count; k++)
                    {
                        string strYZID = data.Tables[0].Rows[k]["XLXSTZYZ_YZID"].ToString().Trim();
                        string strYZZ = data.Tables[0].Rows[k]["YZZ"].ToString().Trim();
                        foreach (DataRow dr in newdata.Tables[0].Rows)
                        {
                            dr["TZYZ_" + strYZID] = strYZZ;
                        }
                    }
                    string strBJDHQCLCB = bjflxx.XLXSBJFL_TZCLHQ;
                    string strTBJCLID = bjflxx.XLXSBJFL_TBJCLID;
                    string strLBJCLID = bjflxx.XLXSBJFL_LBJCLID;
                    string strBJDHQLY = bjflxx.XLXSBJFL_BJDHQLY;
                    foreach (DataRow dr in newdata.Tables[0].Rows)
                    {
                        string strXLXHID = dr["XLXSBJDMX_XLXHID"].ToString().Trim();
                        string strXLGGID = dr["XLXSBJDMX_XLGGID"].ToString().Trim();
                        // Only the part before the first '|' is passed on.
                        string strXLBZID = dr["XLXSBJDMX_XLBZID"].ToString().Trim().Split('|')[0].Trim();
                        string strDYDJID = dr["XLXSBJDMX_DYDJID"].ToString().Trim().Split('|')[0].Trim();
                        string strJLDW = dr["XLXSBJDMX_JLDW"].ToString().Trim();
                        string strBJLY = dr["XLXSBJDMX_BJLY"].ToString().Trim();
                        string strWGCPBZ = dr["XLXSBJDMX_WGCPBZ"].ToString().Trim();
                        string strJGBBJ = dr["XLXSBJDMX_JGBBJ"].ToString().Trim();
                        string strJGBJJ = dr["XLXSBJDMX_JGBJJ"].ToString().Trim();
                        string strCLCB = dr["XLXSBJDMX_CLCB"].ToString().Trim();
                        string strBJDHQCLCB2 = dr["XLXSBJDMX_BJDHQCLCB"].ToString().Trim();

                        // Base prices are refreshed per row from the header fields and row
                        // identifiers. The results overwrite CLCB, JGBJJ, JGBBJ and BJDHQCLCB.
                        Dictionary<string, double> dicC = XLBJDUtils.GetBJDMXBaseJG(txtBJDID.Text.Trim(), datQuotationDate.Text.Trim(), TaxInclusiveCheck.Checked, DecimalPlaces,
                            txtTJ.Value.ToString().Trim(), txtLJ.Value.ToString().Trim(), GetOption("BJU003"), GetOption("BJU018"), cbxJGBID.SelectedValue.Trim(), txtBJLY.Text.Trim(), txtJGCIDS.Text.Trim(), 
                            CategoryCombo.SelectedValue.Trim(), strBJDHQLY, strBJDHQCLCB, strTBJCLID, strLBJCLID, strXLXHID, strXLGGID, strXLBZID, strDYDJID,
                            strJLDW, strBJLY, strWGCPBZ, strJGBBJ, strJGBJJ, strCLCB, strBJDHQCLCB2);
                        dr["XLXSBJDMX_CLCB"] = dicC["XLXSBJDMX_CLCB"];
                        dr["XLXSBJDMX_JGBJJ"] = dicC["XLXSBJDMX_JGBJJ"];
                        dr["XLXSBJDMX_JGBBJ"] = dicC["XLXSBJDMX_JGBBJ"];
                        // Same condition for clearing JGBBJTZ as in the cbxPJLX handler.
                        if (!strBJLY.Equals("SSJGBBJ") && !strBJLY.Equals("Y") && XLBJDUtils.IsJGEJGB(cbxJGBID.SelectedValue.Trim()))
                            dr["XLXSBJDMX_JGBBJTZ"] = 'N';
                        dr["XLXSBJDMX_JGBBJGXSJ"] = MISproUtils.GetServerTime().ToString().Trim();

                        dr["XLXSBJDMX_BJDHQCLCB"] = dicC["XLXSBJDMX_BJDHQCLCB"];
                        dr["XLXSBJDMX_BJDHQCLCBTZ"] = 'N';

                        // Builds an eleven-field '|' list ending in "0" when JZ01 is present, and
                        // an empty string otherwise.
                        if (dicC.ContainsKey("JZ01"))
                            dr["UpdJJYZList"] = dicC["JZ01"].ToString().Trim() + "|" + dicC["JZ02"].ToString().Trim() + "|" + dicC["JZ03"].ToString().Trim()
                                + "|" + dicC["JZ04"].ToString().Trim() + "|" + dicC["JZ05"].ToString().Trim() + "|" + dicC["JZ06"].ToString().Trim() + 
                                "|" + dicC["JZ07"].ToString().Trim() + "|" + dicC["JZ08"].ToString().Trim() + "|" + dicC["JZ09"].ToString().Trim() + 
                                "|" + dicC["JZ10"].ToString().Trim() + "|0";
                        else
                            dr["UpdJJYZList"] = "";
                    }
                    Dictionary<string, string> dicTJ = XLBJDUtils.GetTJYZIDXX("BJD");
                    Dictionary<string, string> dicYZZY = XLBJDUtils.GetTYZZYZIDXX("BJD");

                    // Rows are repriced only after all base prices in the table have been
                    // refreshed.
                    foreach (DataRow dr in newdata.Tables[0].Rows)
                    {
                        bRecalcRW = true;
                        Dictionary<string, double> dic = CalcRow(dr, dicTJ, dicYZZY, bjflxx.XLXSBJFL_CPBJMRXSWS);
                        dr["XLXSBJDMX_BJXJKD"] = dic["XLXSBJDMX_BJXJKD"].ToString();
                        dr["XLXSBJDMX_BJXJJJ"] = dic["XLXSBJDMX_BJXJJJ"].ToString();
                        dr["XJBJCE"] = dic["XJBJCE"].ToString();
                        dr["XLXSBJDMX_TZQCPBJ"] = dic["XLXSBJDMX_TZQCPBJ"].ToString();
                        dr["XLXSBJDMX_TZCPBJ"] = dic["XLXSBJDMX_TZCPBJ"].ToString("F6");
                        dr["XLXSBJDMX_CPBJ"] = dic["XLXSBJDMX_CPBJ"].ToString();
                        dr["XLXSBJDMX_BJTJCZ"] = "TJYZJS";
                        dr["XLXSBJDMX_TZQBJJE"] = dic["XLXSBJDMX_TZQBJJE"].ToString();
                        dr["XLXSBJDMX_BJJE"] = dic["XLXSBJDMX_BJJE"].ToString();
                        dr["TZHDJ"] = dic["TZHDJ"].ToString();
                        dr["XLXSBJDMX_JGBBJJCL"] = dic["XLXSBJDMX_JGBBJJCL"].ToString();
                        dr["XLXSBJDMX_JGBBJJCE"] = dic["XLXSBJDMX_JGBBJJCE"].ToString();
                        dr["XLXSBJDMX_CLCBJCL"] = dic["XLXSBJDMX_CLCBJCL"].ToString();
                        dr["XLXSBJDMX_CLCBJCLSDBZ"] = "N";

                        dr["XLXSBJDMX_TZQZDXJ"] = dic["XLXSBJDMX_TZQZDXJ"].ToString();
                        dr["XLXSBJDMX_TZZDXJ"] = dic["XLXSBJDMX_TZZDXJ"].ToString();
                        dr["XLXSBJDMX_ZDXJ"] = dic["XLXSBJDMX_ZDXJ"].ToString();

                        dr["XLXSBJDMX_JSJG"] = dic["XLXSBJDMX_JSJG"].ToString();
                        dr["XLXSBJDMX_JSJJCL"] = dic["XLXSBJDMX_JSJJCL"].ToString();
                        dr["XLXSBJDMX_JSJJE"] = dic["XLXSBJDMX_JSJJE"].ToString();
                        dr["XLXSBJDMX_ZDXJJCL"] = dic["XLXSBJDMX_ZDXJJCL"].ToString();
                        dr["XLXSBJDMX_ZDXJJE"] = dic["XLXSBJDMX_ZDXJJE"].ToString();
                    }
                    // The grid now shows the reloaded table.
                    grdQuotationItems.DataSource = newdata;
                    grdQuotationItems.DataBind();
                }
                // The message appears only when at least one row was repriced.
                if (bRecalcRW)
                    ShowMessage("已根据所选付款期限重新计算了报价！");
            }
        }
    }
}
