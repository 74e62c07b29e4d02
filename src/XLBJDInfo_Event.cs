/*
 * Reacts to selection changes on a quotation page and refills dependent fields from the DBERP
 * database. When cbxJGBID changes, the handler loads that row's header values into text boxes. In
 * Edit state it also recomputes base prices and every derived amount for each new grid row, then
 * commits the grid once. When the TXY value changes, a sales record lookup fills cbxXSJLMC and
 * cbxXSBMID, and sometimes cbxXSQYID, before the cbxXSJLMC handler runs. The cbxXSQYID handler,
 * gated by option BJU067 and the category's JGBTJYSS list, rebuilds cbxJGBID through SetcbxJGBID.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Web ;
using BraraRia.N_WORKFLOW;
using BraraRia.N_CONTROL;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPROAS;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_COMPRESS;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BraraRia.N_MODEL.Page.BDOBillBase
    {
        #region ---事件处理-------------------------------

        /// <summary>
        /// Refreshes the header fields for the chosen cbxJGBID value and, in Edit state, reprices
        /// every new detail row against it.
        /// </summary>
        protected void cbxJGBID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing first means a selection with no matching XLXSJGB row leaves these five
            // boxes blank rather than holding the previous selection's values.
            txtJGCIDS.Text = "";
            txtBJLY.Text = "";
            txtJGBIDS.Text = "";
            txtJGBTJYS.Text = "";
            txtJSBLFS.Text = "";

            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(DBERP);
            // The left join keeps the XLXSJGB row even without an XLXSCPML match; the null CPMLLX
            // then turns into "" through ToString, so the "Y" test fails and txtJGCIDS stays
            // empty.
            SQL.Add("select XLXSJGB_CPMLID,XLXSCPML_CPMLLX,XLXSJGB_JGCIDS,XLXSJGB_BJLY,XLXSJGB_JGBIDS,XLXSJGB_TJYS,XLXSJGB_JSBLFS ");
            SQL.Add("from XLXSJGB ");
            SQL.Add("left join XLXSCPML on XLXSCPML_CPMLID=XLXSJGB_CPMLID ");
            SQL.Add("where XLXSJGB_MXBH='JGB' and XLXSJGB_JGBID=:pJGBID ");
            SQL.ParamByName("pJGBID").Value = (object)cbxJGBID.SelectedValue.Trim();
            DataSet DataSetTemp = DBERP.OpenDataSet(SQL);

            // Only the first returned row is read; any further matches are ignored.
            if (DataSetTemp.Tables[0].Rows.Count > 0)
            {
                if (DataSetTemp.Tables[0].Rows[0]["XLXSCPML_CPMLLX"].ToString().Trim().Equals("Y"))
                {
                    txtJGCIDS.Text=DataSetTemp.Tables[0].Rows[0]["XLXSJGB_JGCIDS"].ToString().Trim();
                }
                txtBJLY.Text = DataSetTemp.Tables[0].Rows[0]["XLXSJGB_BJLY"].ToString().Trim();
                txtJGBIDS.Text = DataSetTemp.Tables[0].Rows[0]["XLXSJGB_JGBIDS"].ToString().Trim();
                txtJGBTJYS.Text = DataSetTemp.Tables[0].Rows[0]["XLXSJGB_TJYS"].ToString().Trim();
                txtJSBLFS.Text = DataSetTemp.Tables[0].Rows[0]["XLXSJGB_JSBLFS"].ToString().Trim();
            }


            // Outside Edit state only the header boxes change and no grid row is touched.
            if (this.ControlState == TControlState.Edit)
            {
                    
                // Both lookup dictionaries are built once here and handed unchanged to CalcRow for
                // every row.
                Dictionary<string, string> TJYZIDXX = XLBJDUtils.GetTJYZIDXX("BJD");
                Dictionary<string, string> TYZZYZIDXX = XLBJDUtils.GetTYZZYZIDXX("BJD");

                ComponentCategoryInfo BJFLXXTemp = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim()); //获取当前报价分类信息

                string XLXSBJFL_TZCLHQ = BJFLXXTemp.XLXSBJFL_TZCLHQ;
                string XLXSBJFL_TBJCLID = BJFLXXTemp.XLXSBJFL_TBJCLID;
                string XLXSBJFL_LBJCLID = BJFLXXTemp.XLXSBJFL_LBJCLID;
                string XLXSBJFL_BJDHQLY = BJFLXXTemp.XLXSBJFL_BJDHQLY;
                
                // The TJ and LJ boxes must be set before the loop, because each row's
                // GetBJDMXBaseJG call reads txtTJ.Value and txtLJ.Value back as strings.
                Dictionary<string, string> TLJ = GetTLJByRQ(datQuotationDate.Text, CategoryCombo.SelectedValue.Trim(), TaxInclusiveCheck.Checked, cbxJGBID.SelectedValue.Trim());
                txtTJ.Value = CMISproConvert.StrToFloat(TLJ["TJ"], 0);
                txtLJ.Value = CMISproConvert.StrToFloat(TLJ["LJ"], 0);
                InitLable_TLJ();

                // Only rows in NewRows are repriced; other rows keep their stored values.
                foreach (GridViewRow rowTemp in grdQuotationItems.NewRows)
                {
                    string XLXHID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLXHID", rowTemp).ToString().Trim();
                    string XLGGID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLGGID", rowTemp).ToString().Trim();
                    string XLBZID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLBZID", rowTemp).ToString().Trim();
                    string DYDJID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_DYDJID", rowTemp).ToString().Trim();
                    string JLDW = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_JLDW", rowTemp).ToString().Trim();
                    // BJLY is captured before the row's source is overwritten with "JGBBJ" further
                    // down, so the test below sees the row's previous source.
                    string BJLY = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJLY", rowTemp).Trim();
                    string WGCPBZ = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_WGCPBZ", rowTemp).Trim();
                    string JGBBJ = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_JGBBJ", rowTemp).Trim();
                    string JGBJJ = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_JGBJJ", rowTemp).Trim();
                    string CLCB = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_CLCB", rowTemp).Trim();
                    string BJDHQCLCB = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJDHQCLCB", rowTemp).Trim();

                    
                    // The row's current JGBBJ, JGBJJ, CLCB and BJDHQCLCB go in alongside the
                    // header and category values; the returned map supplies the replacements
                    // written below.
                    Dictionary<string, double> mapJGBMX = XLBJDUtils.GetBJDMXBaseJG("", datQuotationDate.Text.Trim(), TaxInclusiveCheck.Checked, XLBJDInfo.DecimalPlaces,
                        txtTJ.Value.ToString().Trim(), txtLJ.Value.ToString().Trim(), GetOption("BJU003"), GetOption("BJU018"),
                        cbxJGBID.SelectedValue.Trim(), txtBJLY.Text.Trim(), txtJGCIDS.Text.Trim(), CategoryCombo.SelectedValue.Trim(), XLXSBJFL_BJDHQLY, XLXSBJFL_TZCLHQ, XLXSBJFL_TBJCLID, XLXSBJFL_LBJCLID,
                        XLXHID, XLGGID, XLBZID, DYDJID, JLDW, BJLY, WGCPBZ, JGBBJ, JGBJJ, CLCB, BJDHQCLCB);
                    
                    // These base-price writes are made before CalcRow is called on the same row.
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_JGBBJ", mapJGBMX["XLXSBJDMX_JGBBJ"].ToString());

                    // The JGBBJTZ flag is reset to "N" only when the previous source was neither
                    // "SSJGBBJ" nor "Y" and IsJGEJGB holds for the selected ID; otherwise the flag
                    // is left as it was.
                    if (!BJLY.Equals("SSJGBBJ") && !BJLY.Equals("Y") && XLBJDUtils.IsJGEJGB(cbxJGBID.SelectedValue.Trim()))
                    {
                        grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_JGBBJTZ", "N");
                    }

                    // Stamps the row with the server's current time as a string.
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_JGBBJGXSJ", MISproUtils.GetServerTime().ToString().Trim());
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_JGBJJ", mapJGBMX[("XLXSBJDMX_JGBJJ")].ToString());
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_CLCB", mapJGBMX["XLXSBJDMX_CLCB"].ToString());
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_BJDHQCLCB", mapJGBMX["XLXSBJDMX_BJDHQCLCB"].ToString());
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_BJDHQCLCBTZ", "N");

                    // When JZ01 is present, JZ02 through JZ10 are read as well, and a missing one
                    // throws KeyNotFoundException. The result has eleven fields with a fixed
                    // trailing 0, e.g. 1.5 and then 2 for every other key gives
                    // "1.5|2|2|2|2|2|2|2|2|2|0".
                    if (mapJGBMX.ContainsKey("JZ01"))
                    {
                        grdQuotationItems.EditNewRow(rowTemp.RowIndex, "UpdJJYZList", mapJGBMX["JZ01"].ToString().Trim() + "|"
                            + mapJGBMX["JZ02"].ToString().Trim() + "|"
                            + mapJGBMX["JZ03"].ToString().Trim() + "|"
                            + mapJGBMX["JZ04"].ToString().Trim() + "|"
                            + mapJGBMX["JZ05"].ToString().Trim() + "|"
                            + mapJGBMX["JZ06"].ToString().Trim() + "|"
                            + mapJGBMX["JZ07"].ToString().Trim() + "|"
                            + mapJGBMX["JZ08"].ToString().Trim() + "|"
                            + mapJGBMX["JZ09"].ToString().Trim() + "|"
                            + mapJGBMX["JZ10"].ToString().Trim() + "|0");
                    }
                    else
                    {
                        // Without the JZ keys the list is cleared, so values from an earlier
                        // pricing do not linger on the row.
                        grdQuotationItems.EditNewRow(rowTemp.RowIndex, "UpdJJYZList", "");
                    }
                    
                    // CalcRow receives the category's XLXSBJFL_CPBJMRXSWS together with the two
                    // dictionaries and returns every derived amount written below.
                    Dictionary<String, double> mapBase = CalcRow(rowTemp, TJYZIDXX, TYZZYZIDXX, BJFLXXTemp.XLXSBJFL_CPBJMRXSWS);
                                

                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_BJXJKD", mapBase["XLXSBJDMX_BJXJKD"].ToString());
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_BJXJJJ", mapBase["XLXSBJDMX_BJXJJJ"].ToString());
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XJBJCE", mapBase["XJBJCE"].ToString());
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_TZQCPBJ", mapBase["XLXSBJDMX_TZQCPBJ"].ToString());

                    // "F6" always gives six decimals, e.g. 12.3456789 becomes "12.345679", while
                    // the other fields use the default double format.
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_TZCPBJ", mapBase["XLXSBJDMX_TZCPBJ"].ToString("F6"));//特殊产品可能超过6位小数
                    
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_CPBJ", mapBase["XLXSBJDMX_CPBJ"].ToString());
                    // After repricing, the row's source is "JGBBJ" and its BJTJCZ is "TJYZJS",
                    // whatever they were before.
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_BJLY", "JGBBJ");

                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_BJTJCZ", "TJYZJS"); 

                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_TZQBJJE", mapBase["XLXSBJDMX_TZQBJJE"].ToString());
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_BJJE", mapBase["XLXSBJDMX_BJJE"].ToString());
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "TZHDJ", mapBase["TZHDJ"].ToString());
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_JGBBJJCL", mapBase["XLXSBJDMX_JGBBJJCL"].ToString());
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_JGBBJJCE", mapBase["XLXSBJDMX_JGBBJJCE"].ToString());
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_CLCBJCL", mapBase["XLXSBJDMX_CLCBJCL"].ToString());
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_JGBBJLJJCL", mapBase["XLXSBJDMX_JGBBJLJJCL"].ToString());
                    // The manual-set flag for CLCBJCL is reset to "N" because the value was just
                    // recomputed.
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_CLCBJCLSDBZ", "N");

                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_TZQZDXJ", mapBase["XLXSBJDMX_TZQZDXJ"].ToString());
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_TZZDXJ", mapBase["XLXSBJDMX_TZZDXJ"].ToString());
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_ZDXJ", mapBase["XLXSBJDMX_ZDXJ"].ToString());
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_JSJG", mapBase["XLXSBJDMX_JSJG"].ToString());
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_JSJJE", mapBase["XLXSBJDMX_JSJJE"].ToString());
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_JSJJCL", mapBase["XLXSBJDMX_JSJJCL"].ToString());

                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_ZDXJJCL", mapBase["XLXSBJDMX_ZDXJJCL"].ToString());
                    grdQuotationItems.EditNewRow(rowTemp.RowIndex, "XLXSBJDMX_ZDXJJE", mapBase["XLXSBJDMX_ZDXJJE"].ToString());

                    
                }
                grdQuotationItems.CommitEdit();//单价都算完了才统一提交
            }
        }
        #endregion

        /// <summary>
        /// Does nothing unless option BJU067 is "Y", and then rebuilds cbxJGBID only for a
        /// qualifying category; sender and e are not read, so callers pass null.
        /// </summary>
        protected void cbxXSQYID_SelectedIndexChanged(object sender, EventArgs e)
        {
            
        //选项二定价，根据销售区域设置价格表
            if (GetOption("BJU067").Equals("Y"))
            {
                TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(DBERP);
                // Wrapping the trimmed list in commas lets like '%,2,%' match 2 only as a whole
                // element: "1,2,3" becomes ",1,2,3," and matches, while "12" becomes ",12," and
                // does not.
                SQL.Add("select 1 from XLXSBJFL where XLXSBJFL_BJFLID=:pBJFLID and XLXSBJFL_MXBH='JGB' and ',' || rtrim(XLXSBJFL_JGBTJYSS) || ',' like '%,2,%'");
                SQL.ParamByName("pBJFLID").Value = (object)CategoryCombo.SelectedValue.Trim();
                // Any returned row means the current category qualifies.
                if (DBERP.OpenDataSet(SQL).Tables[0].Rows.Count > 0)
                {
                    SetcbxJGBID();
                }
            }     
        }
        //通销员自动赋值
        protected void acbxTXY_SelectedIndexChanged(object sender, string Value)
        {
            // Forwards to the cbxTXY handler, so both controls share one code path.
            cbxTXY_SelectedIndexChanged(sender, EventArgs.Empty);
        }

        /// <summary>
        /// Fills cbxXSJLMC, cbxXSBMID and, when allowed, cbxXSQYID from the sales record matching
        /// the TXY value, and always finishes with the cbxXSJLMC handler unless the guard below
        /// returns early.
        /// </summary>
        protected void cbxTXY_SelectedIndexChanged(object sender, EventArgs e)
        {
            // && binds tighter than ||, so this returns when the page is not a postback and the
            // state is not Edit, or whenever the state is Delete or Browse.
            if (((System.Web.UI.Page)this).IsPostBack == false && this.ControlState != TControlState.Edit || this.ControlState == TControlState.Delete || this.ControlState == TControlState.Browse)
                return;

            // Category info is read before branching because both branches test its JGBTJYSS list.
            ComponentCategoryInfo BJFLXXTemp = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            if (!GetTXYValue().Equals(""))
            {
                TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(DBERP);
                SQL.Clear();
                // A is the record whose XSY_TXY equals the chosen value, and B is the record named
                // by A's XSY_SJXSYBH. XSY_TXY is taken from B, so cbxXSJLMC receives that linked
                // record's value, or "" when there is none.
                SQL.Add(" select A.XSY_BMID,A.XSY_XSYBH,A.XSY_XSQYID,B.XSY_TXY from XSY A " );
                SQL.Add(" LEFT JOIN XSY B ON B.XSY_XSYBH = A.XSY_SJXSYBH "); 
                SQL.Add(" WHERE A.XSY_TXY = :pXSY_TXY ");
                SQL.ParamByName("pXSY_TXY").Value = (object)GetTXYValue();
                DataSet DataSetTemp = DBERP.OpenDataSet(SQL);
                // If nothing matches, the three combos keep their current values.
                if (DataSetTemp.Tables[0].Rows.Count > 0)
                {
                    cbxXSJLMC.SelectedValue = DataSetTemp.Tables[0].Rows[0]["XSY_TXY"].ToString().Trim();
                    cbxXSBMID.SelectedValue = DataSetTemp.Tables[0].Rows[0]["XSY_BMID"].ToString().Trim();

                    // Same whole-element test as the SQL above: the list is trimmed at the end and
                    // comma-wrapped, so ",1,2," contains ",2," and the region is then not taken
                    // from the record.
                    if (!("," + BJFLXXTemp.XLXSBJFL_JGBTJYSS.TrimEnd() + ",").Contains(",2,"))
                    { 
                        //选项二定价，不关联通销员的销售区域
                        cbxXSQYID.SelectedValue = DataSetTemp.Tables[0].Rows[0]["XSY_XSQYID"].ToString().Trim();
                        // The region handler runs directly so the BJU067 rule applies to the newly
                        // set region.
                        cbxXSQYID_SelectedIndexChanged(null, null);
                    }
                }
            }
            else
            {
                // An empty TXY value clears the dependent combos, and the region too unless the
                // category's list contains 2.
                cbxXSJLMC.SelectedValue = "";
                cbxXSBMID.SelectedValue = "";
                if (!("," + BJFLXXTemp.XLXSBJFL_JGBTJYSS.TrimEnd() + ",").Contains(",2,"))
                {
                    cbxXSQYID.SelectedValue = "";
                    cbxXSQYID_SelectedIndexChanged(null, null);
                }
            }
            // This runs whether or not a record was found, so the cbxXSJLMC dependents always
            // follow the value left above.
            cbxXSJLMC_SelectedIndexChanged(null, null);

        }

    }
}
