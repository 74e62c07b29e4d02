/*
 * Code-behind for the cable sales quote page. Two static lookups fill bank name and account values
 * from the newest HT row, and the customer lookup falls back to the KH table. A pair of helpers
 * reads and writes the TXY value through either a text control or a dropdown, chosen by option
 * BJU070. Two buttons send the current quote with DataSendFS or cancel that send. The
 * category-change handler first stores the new category's factor configuration in hidden text
 * boxes, then reads those boxes back to rebuild grid columns, recalculate TZYZ_ factor values on
 * new rows, and adjust header columns, the extra-info section and line-entry permissions, so the
 * write must come before the reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Model;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Biz.Page;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;


namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        #region Static Methods

        /// <summary>
        /// Sets sKHYH and sYHZH from the HT row with the highest HT_JJDID for the given unit id. If
        /// no row qualifies, both ref values keep whatever the caller passed in, so the caller must
        /// initialise them first.
        /// </summary>
        public static void GetYHXX(string sSYDWID, ref string sKHYH, ref string sYHZH)
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder oTSQL = new SqlBuilder(database);

            oTSQL.Clear();
            // ISNULL maps nulls to a blank, so a row is skipped only when both columns are null or
            // blank. TOP 1 with ORDER BY HT_JJDID DESC picks the newest qualifying row.
            oTSQL.Add(@"SELECT TOP 1 HT_YHZH, HT_KHYH FROM HT 
             WHERE (ISNULL(HT_YHZH, ' ') <> ' ' OR ISNULL(HT_KHYH, ' ') <> ' ') 
             AND HT_SYDWID = :pSWYDID ORDER BY HT_JJDID DESC");
            oTSQL.ParamByName("pSWYDID").Value = sSYDWID;

            DataSet dtSet = database.OpenDataSet(oTSQL);
            // Only the first table is read. An empty result leaves the ref arguments untouched
            // rather than clearing them.
            if (dtSet.Tables[0].Rows.Count > 0)
            {
                // A DBNull column becomes an empty string through ToString, so a row where only
                // one of the two columns is filled returns an empty string for the other.
                sKHYH = dtSet.Tables[0].Rows[0]["HT_KHYH"].ToString();
                sYHZH = dtSet.Tables[0].Rows[0]["HT_YHZH"].ToString();
            }
        }

        /// <summary>
        /// Looks up the customer's bank name and account, first from the newest HT row for the
        /// customer that has either value filled, and otherwise from the customer's own KH record.
        /// When neither query returns a row, the ref values stay as passed in.
        /// </summary>
        public static void GetKHYHXX(string sKHID, ref string sKHKHYH, ref string sKHYHZH)
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder oTSQL = new SqlBuilder(database);

            oTSQL.Clear();
            oTSQL.Add(@"SELECT TOP 1 HT_KHYHZH, HT_KHKHYH FROM HT 
             WHERE (ISNULL(HT_KHYHZH, ' ') <> ' ' OR ISNULL(HT_KHKHYH, ' ') <> ' ') 
             AND HT_KHIDE = :pKHIDE ORDER BY HT_JJDID DESC");
            oTSQL.ParamByName("pKHIDE").Value = sKHID;

            DataSet dtSet = database.OpenDataSet(oTSQL);
            if (dtSet.Tables[0].Rows.Count > 0)
            {
                sKHKHYH = dtSet.Tables[0].Rows[0]["HT_KHKHYH"].ToString();
                sKHYHZH = dtSet.Tables[0].Rows[0]["HT_KHYHZH"].ToString();
            }
            else
            {
                // Clear is needed because the same builder is reused. Without it the second
                // statement would be appended to the first query's text.
                oTSQL.Clear();
                // Fallback to the customer master. It takes the first returned row for the id,
                // with no ordering.
                oTSQL.Add(@"SELECT KH_YH, KH_YHZH FROM KH WHERE KH_KHID = :pKHID");
                oTSQL.ParamByName("pKHID").Value = sKHID;

                dtSet = database.OpenDataSet(oTSQL);
                if (dtSet.Tables[0].Rows.Count > 0)
                {
                    sKHKHYH = dtSet.Tables[0].Rows[0]["KH_YH"].ToString();
                    sKHYHZH = dtSet.Tables[0].Rows[0]["KH_YHZH"].ToString();
                }
            }
        }
        #endregion

        /// <summary>
        /// Option BJU070 is re-read on every call and picks which control holds the value. In "Y"
        /// mode the whole trimmed text is returned, with no split on the "|" that SetTXYValue
        /// inserts.
        /// </summary>
        private string GetTXYValue()
        {
            if (GetOption("BJU070").Trim() == "Y")
                return acbxTXY.Text.Trim();
            else
                return cbxTXY.SelectedValue.Trim();
        }

        /// <summary>
        /// In "Y" mode this writes "code|name", with the name looked up by GetTXYMC. For example,
        /// value "T01" with no matching N_XSY row gives "T01|". A null or empty value clears the
        /// text. In the other mode the value goes straight into the dropdown selection.
        /// </summary>
        private void SetTXYValue(string value)
        {
            if (GetOption("BJU070").Trim() == "Y")
            {
                if (!string.IsNullOrEmpty(value))
                {
                    acbxTXY.Text = value + "|" + GetTXYMC(value);
                }
                else
                {
                    acbxTXY.Text = "";
                }
            }
            else
            {
                cbxTXY.SelectedValue = value;
            }
        }

        /// <summary>
        /// Returns the trimmed XSY_MC of the first N_XSY row whose XSY_TXY equals the argument. It
        /// returns an empty string for empty input or when nothing matches, and it queries the
        /// database on every non-empty call.
        /// </summary>
        private string GetTXYMC(string TXY)
        {
            if (string.IsNullOrEmpty(TXY))
                return "";
            else
            {
                TDatabase database = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder oTSQL = new SqlBuilder(database);
                oTSQL.Clear();
                oTSQL.Add("select XSY_MC as NAME from N_XSY where XSY_TXY = :pTXY");
                oTSQL.ParamByName("pTXY").Value = TXY;
                DataSet dataSet = database.OpenDataSet(oTSQL);
                // The null check on the DataSet comes before the row count is read. When several
                // rows match, the first one returned is used.
                if(dataSet != null && dataSet.Tables[0].Rows.Count>0)
                {
                    return dataSet.Tables[0].Rows[0]["NAME"].ToString().Trim();
                }
                return "";
            }
        }
        /// <summary>
        /// Sends the current quote id through DataSendFS with the fixed code 102551000 and
        /// operation flag "I". The first ResultObject is replaced by the call's return value, and
        /// the user sees either a success message or a failure message followed by ErrorMessage.
        /// </summary>
        protected void btnSend_Click(object sender, EventArgs e)
        {
            ResultObject resO = new ResultObject();
            RestClientUtils restClient = new RestClientUtils();


            // The cancel handler below makes the same call with the same code and trailing "1",
            // differing only in the operation flag.
            resO = restClient.DataSendFS(102551000, "I", txtBJDID.Text.Trim(),"", "", "", "1");
            if (resO.Success)
            {
                ShowMessage("发送成功！");
            }
            else
            {
                ShowMessage("发送失败！原因如下："+resO.ErrorMessage);
            }
        }

        /// <summary>
        /// Counterpart of btnSend_Click that passes operation flag "D" for the same quote id. It
        /// reports the outcome the same way.
        /// </summary>
        protected void btnQXSend_Click(object sender, EventArgs e)
        {
            ResultObject resO = new ResultObject();
            RestClientUtils restClient = new RestClientUtils();


            resO = restClient.DataSendFS(102551000, "D", txtBJDID.Text.Trim(), "", "", "", "1");
            if (resO.Success)
            {
                ShowMessage("取消发送成功！");
            }
            else
            {
                ShowMessage("取消发送失败！原因如下：" + resO.ErrorMessage);
            }
        }

        /// <summary>
        /// The lookup uses the category and the text of datQuotationDate, not the sender. When it
        /// returns any entries, the price-table list is refreshed. When it returns none, the
        /// price-table selection handler is re-run instead.
        /// </summary>
        protected void datBJRQ_TextChanged(object sender, EventArgs e)
        {
            Dictionary<string, double> keyValuePairCPMLBJ = XLBJDUtils.GetCPMLBJCL_BJRCLHQ(CategoryCombo.SelectedValue.Trim(), datQuotationDate.Text);
            if (keyValuePairCPMLBJ.Keys.Count > 0)
            {
                //更新价格表
                SetcbxJGBID();

            }
            else
            {
                // The handler is called with null sender and null event args, so it must not
                // depend on either.
                cbxJGBID_SelectedIndexChanged(null, null);
            }
        }

        /// <summary>
        /// Refills the region list on every call, including the first load. All category-dependent
        /// recalculation runs only on postback. SetcbxJGBID and MenuAreaUpdate run at the end in
        /// both cases.
        /// </summary>
        protected void cbxBJFLID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Lists regions not flagged XSQY_TYBZ = 'Y' that the category allows. An empty
            // XLXSBJFL_XSQYIDS allows every region; otherwise the id must appear in the comma
            // list. Wrapping both sides in commas stops partial matches: list "01,10" becomes
            // ",01,10,", and region "1" tests ",1,", which fails. Single quotes in the category
            // value are doubled before it is formatted into the literal.
            TComboBox.SetComboBox("DBERP", cbxXSQYID,
                string.Format(@"select XSQY_XSQYID,XSQY_XSQYMC from XSQY where isnull(XSQY_TYBZ,' ')<>'Y' 
                                                and exists(select 1 from XLXSBJFL where XLXSBJFL_BJFLID='{0}'
                                                          and (isnull(XLXSBJFL_XSQYIDS,' ')=' ' or ','||rtrim(XLXSBJFL_XSQYIDS)||',' like '%,'||rtrim(XSQY_XSQYID)||',%')
                                                          ) order by XSQY_XSQYID", CategoryCombo.SelectedValue.Trim().Replace("'", "''")), true);

            // The steps below replace hidden configuration and grid columns, so they are limited
            // to postbacks caused by a user changing the category.
            if (IsPostBack)
            {
                //标价分类修改
                Dictionary<string, string> keyValuePairBJD = XLBJDUtils.GetBJDYZ(CategoryCombo.SelectedValue.Trim());

                //保存隐藏域新的值   保存到控件txtBJDYZ txtTJYSList txtYZWPIDList  txtReadOnlyYZ txtZDWPIDList txtPFYZID txtBZPFYZID txtBTYZ txtXSJEYZ  txtFSYZ
                txtBJDYZ.Text = keyValuePairBJD["BJDYZ"];
                // Each indexer throws KeyNotFoundException if GetBJDYZ omits that key. These
                // hidden fields must be written before ReBuildYZColByBJFL and the row loop, which
                // read txtBJDYZ, txtTJYSList and txtXSJEYZ.
                txtTJYSList.Text = keyValuePairBJD["TJYSList"];
                txtYZWPIDList.Text = keyValuePairBJD["YZWPIDList"];
                txtReadOnlyYZ.Text = keyValuePairBJD["ReadOnlyYZ"];
                txtZDWPIDList.Text = keyValuePairBJD["ZDWPIDList"];
                txtPFYZID.Text = keyValuePairBJD["PFYZ"];
                txtBZPFYZID.Text = keyValuePairBJD["BZPFYZ"];
                txtBTYZ.Text = keyValuePairBJD["BTYZ"];
                txtXSJEYZ.Text = keyValuePairBJD["XSJEYZ"];
                txtFSYZ.Text = keyValuePairBJD["FSYZ"];

                //重新设置报价单的要素列
                ReBuildYZColByBJFL(txtBJDYZ.Text.Trim(), txtTJYSList.Text.Trim(), txtYZWPIDList.Text.Trim(), txtReadOnlyYZ.Text.Trim(), txtZDWPIDList.Text.Trim());

                // Only new, unsaved grid rows are recalculated, and only in Add or Copy state.
                // Rows in Edit or view state keep their stored factor values. All edits are
                // committed once after the loop.
                if (grdQuotationItems.NewRows.Count > 0 
                    && (ControlState == TControlState.Add || ControlState == TControlState.Copy))
                {
                    foreach (GridViewRow oRow in grdQuotationItems.NewRows)
                    {
                        string sWGCPBZ = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_WGCPBZ", oRow).Trim();
                        string sJLDWID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_JLDW", oRow).ToString().Trim();
                        // The BJU003 option is the same for every row and is passed to each lookup
                        // as sBJU003.
                        string sXSDWID = GetOption("BJU003");
                        string sXLXHID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLXHID", oRow).ToString().Trim();
                        string sXLGGID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLGGID", oRow).ToString().Trim();
                        string sXLBZID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLBZID", oRow).ToString().Trim();
                        string sDYDJID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_DYDJID", oRow).ToString().Trim();
                        // This value may hold several "|"-separated parts. Step 7 (code H) passes
                        // it whole, while step 20 (code D) uses only the part before the first
                        // "|".
                        string sYSID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLYSID", oRow).ToString().Trim(); //多颜色替换
                        // An unparsable or empty quantity becomes 0. That skips every step guarded
                        // by dBJSL != 0: codes 2, 3, E, G, F, H, K and 6.
                        double dBJSL = CMISproConvert.StrToFloat(grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJSL", oRow).ToString().Trim(), 0);

                        // Each txtBJDYZ entry has the form "id|…". Every TZYZ_id column is first
                        // reset to "0", so a factor that no step below produces ends as 0 instead
                        // of keeping the previous category's value.
                        string[] _BJDYZ = txtBJDYZ.Text.Split(',');
                        foreach (string sYZID in _BJDYZ)
                        {
                            grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID.Split('|')[0],"0");
                        }

                        //1、获得调整要素 
                        Dictionary<string, double> keyValuePairs = new Dictionary<string, double>();
                        // txtTJYSList is a comma-wrapped list of step codes, and a step runs only
                        // if ",code," occurs in it. For example, ",1,2,A," runs steps 1, 2 and A.
                        // Steps run in this fixed order, so a later step writing the same TZYZ_
                        // column overwrites an earlier one.
                        if (txtTJYSList.Text.Trim().Contains(",空,"))
                        {
                            // The product flag is true only when XLXSBJDMX_WGCPBZ is exactly "Y",
                            // and the next argument is always false here.
                            keyValuePairs = XLBJDUtils.GetBJDYZZ0(CategoryCombo.SelectedValue.Trim(), sWGCPBZ.Equals("Y"), false,
                                    sJLDWID, sXSDWID, sXLXHID, sXLGGID, sXLBZID, sDYDJID, txtBJDID.Text.Trim());
                                foreach (string sYZID in keyValuePairs.Keys)
                                    grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs[sYZID].ToString());
                        
                        }
                            

                        //1.1、获得调整要素常规要素
                        Dictionary<string, double> keyValuePairs1 = new Dictionary<string, double>();
                        if (txtTJYSList.Text.Trim().Contains(",1,"))
                        {
                            // Code 1 is the only step that depends on the pricing type selected in
                            // cbxPJLX.
                            keyValuePairs1 = XLBJDUtils.GetBJDYZZ1(CategoryCombo.SelectedValue.Trim(), cbxPJLX.SelectedValue.Trim(),
                                sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sXLXHID: sXLXHID, sXLGGID: sXLGGID, sXLBZID: sXLBZID, sDYDJID: sDYDJID, sBJDID: txtBJDID.Text.Trim());
                            foreach (string sYZID in keyValuePairs1.Keys)
                                    grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs1[sYZID].ToString());
                        }

                        //2、获得调整要素余米数
                        Dictionary<string, double> keyValuePairs2 = new Dictionary<string, double>();
                        if (txtTJYSList.Text.Trim().Contains(",2,"))
                        {
                            // Quantity-based steps are skipped when the quantity is 0, so their
                            // TZYZ_ columns stay at the reset value of 0.
                            if (dBJSL != 0)
                            {
                                keyValuePairs2 = XLBJDUtils.GetBJDYZZ2(CategoryCombo.SelectedValue.Trim(), sDYDJID, dBJSL, sXLXHID,
                                       sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sXLGGID: sXLGGID, sXLBZID: sXLBZID, sBJDID: txtBJDID.Text.Trim());
                                foreach (string sYZID in keyValuePairs2.Keys)
                                        grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs2[sYZID].ToString());
                            }

                        }

                        //3、获得调整要素循环销售单位颜色
                        Dictionary<string, double> keyValuePairs3 = new Dictionary<string, double>();
                        if (txtTJYSList.Text.Trim().Contains(",3,"))
                        {
                            if (dBJSL != 0)
                            {
                                keyValuePairs3 = XLBJDUtils.GetBJDYZZ3(CategoryCombo.SelectedValue.Trim(), dBJSL, sXLXHID, sXLGGID, sXLBZID, sDYDJID,
                                       sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sBJDID: txtBJDID.Text.Trim());
                                foreach (string sYZID in keyValuePairs3.Keys)
                                        grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs3[sYZID].ToString());
                            }
                        }

                        //4、获得调整要素克重
                        Dictionary<string, double> keyValuePairs4 = new Dictionary<string, double>();
                        if (txtTJYSList.Text.Trim().Contains(",E,"))
                        {
                            if (dBJSL != 0)
                            {
                                // GetXXJGIDByXLGGID is called afresh in each step that needs it
                                // (codes E, G, F, H, 7 and C). A missing "ZXJM" key throws
                                // KeyNotFoundException.
                                Dictionary<string, string> dicJGID = XLBJDUtils.GetXXJGIDByXLGGID(sXLGGID, sXLXHID);

                                keyValuePairs4 = XLBJDUtils.GetBJDYZZE(CategoryCombo.SelectedValue.Trim(), sXLXHID, sDYDJID, CMISproConvert.StrToFloat(dicJGID["ZXJM"]), dBJSL,
                                       sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sXLGGID: sXLGGID, sXLBZID: sXLBZID, sBJDID: txtBJDID.Text.Trim());
                                foreach (string sYZID in keyValuePairs4.Keys)
                                        grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs4[sYZID].ToString());
                            }
                        }

                        //5、获得调整要素价格结果
                        Dictionary<string, double> keyValuePairs5 = new Dictionary<string, double>();
                        if (txtTJYSList.Text.Trim().Contains(",G,"))
                        {
                            if (dBJSL != 0)
                            {
                                Dictionary<string, string> dicJGID = XLBJDUtils.GetXXJGIDByXLGGID(sXLGGID, sXLXHID);

                                // Code G needs both XXJGID and ZXJM from the same lookup, plus the
                                // quantity.
                                keyValuePairs5 = XLBJDUtils.GetBJDYZZG(CategoryCombo.SelectedValue.Trim(), sXLXHID, sDYDJID, dicJGID["XXJGID"],
                                       CMISproConvert.StrToFloat(dicJGID["ZXJM"]), dBJSL,
                                       sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sBJDID: txtBJDID.Text.Trim());
                                foreach (string sYZID in keyValuePairs5.Keys)
                                        grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs5[sYZID].ToString());
                            }

                        }

                        //6、获得调整要素结果
                        Dictionary<string, double> keyValuePairs6 = new Dictionary<string, double>();
                        if (txtTJYSList.Text.Trim().Contains(",F,"))
                        {
                            if (dBJSL != 0)
                            {
                                Dictionary<string, string> dicJGID = XLBJDUtils.GetXXJGIDByXLGGID(sXLGGID, sXLXHID);

                                // Code F uses XXJGID and the quantity but not ZXJM.
                                keyValuePairs6 = XLBJDUtils.GetBJDYZZF(CategoryCombo.SelectedValue.Trim(), sXLXHID, sDYDJID, dicJGID["XXJGID"], dBJSL,
                                       sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sBJDID: txtBJDID.Text.Trim());
                                foreach (string sYZID in keyValuePairs6.Keys)
                                        grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs6[sYZID].ToString());
                            }
                        }

                        //7、获得调整要素其他
                        Dictionary<string, double> keyValuePairs7 = new Dictionary<string, double>();
                        if (txtTJYSList.Text.Trim().Contains(",H,"))
                        {
                            if (dBJSL != 0)
                            {
                                Dictionary<string, string> dicJGID = XLBJDUtils.GetXXJGIDByXLGGID(sXLGGID, sXLXHID);

                                // Code H is the only step that receives the raw color value
                                // together with ZXJM.
                                keyValuePairs7 = XLBJDUtils.GetBJDYZZH(CategoryCombo.SelectedValue.Trim(), sXLXHID, sDYDJID, sYSID,
                                       CMISproConvert.StrToFloat(dicJGID["ZXJM"]), dBJSL,
                                       sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sBJDID: txtBJDID.Text.Trim());
                                foreach (string sYZID in keyValuePairs7.Keys)
                                        grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs7[sYZID].ToString());
                            }
                        }

                        //8、获得调整要素表面函数
                        Dictionary<string, double> keyValuePairs8 = new Dictionary<string, double>();
                        if (txtTJYSList.Text.Trim().Contains(",K,"))
                        {

                            if (dBJSL != 0)
                            {
                                // Code K is driven by the quantity and the row's product keys.
                                keyValuePairs8 = XLBJDUtils.GetBJDYZZK(CategoryCombo.SelectedValue.Trim(), dBJSL,
                                        sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sXLXHID: sXLXHID, sXLGGID: sXLGGID, sXLBZID: sXLBZID, sDYDJID: sDYDJID, sBJDID: txtBJDID.Text.Trim());
                                foreach (string sYZID in keyValuePairs8.Keys)
                                        grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs8[sYZID].ToString());
                            }

                        }

                        //9、获得调整要素明细组
                        Dictionary<string, double> keyValuePairs9 = new Dictionary<string, double>();
                        if (txtTJYSList.Text.Trim().Contains(",4,"))
                        {
                            // Code 4 has no quantity guard, so it also runs when the quantity is
                            // 0.
                            keyValuePairs9 = XLBJDUtils.GetBJDYZZ4(CategoryCombo.SelectedValue.Trim(), sXLXHID,
                                       sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sXLGGID: sXLGGID, sXLBZID: sXLBZID, sDYDJID: sDYDJID, sBJDID: txtBJDID.Text.Trim());
                            foreach (string sYZID in keyValuePairs9.Keys)
                                    grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs9[sYZID].ToString());
                        }

                        //10、获得调整要素克重区间
                        Dictionary<string, double> keyValuePairs10 = new Dictionary<string, double>();
                        if (txtTJYSList.Text.Trim().Contains(",5,"))
                        {

                            // Code 5 reads ZXJM through GetZXJMByXLGGID rather than the dictionary
                            // lookup. It also uses the region selection from cbxXSQYID, which was
                            // refilled from the new category above.
                            string sZXJM = XLBJDUtils.GetZXJMByXLGGID(sXLGGID, sXLXHID);

                            keyValuePairs10 = XLBJDUtils.GetBJDYZZ5(CategoryCombo.SelectedValue.Trim(), cbxXSQYID.SelectedValue.Trim(),
                                   sXLXHID, sXLBZID, sDYDJID, CMISproConvert.StrToFloat(sZXJM),
                                   sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sXLGGID: sXLGGID, sBJDID: txtBJDID.Text.Trim());
                            foreach (string sYZID in keyValuePairs10.Keys)
                                    grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs10[sYZID].ToString());
                        }

                        //11、循环明细 数量
                        Dictionary<string, double> keyValuePairs11 = new Dictionary<string, double>();
                        if (txtTJYSList.Text.Trim().Contains(",6,"))
                        {
                            if (dBJSL != 0)
                            {
                                // Code 6 passes only the category, the quantity and the unit keys.
                                keyValuePairs11 = XLBJDUtils.GetBJDYZZ6(CategoryCombo.SelectedValue.Trim(), dBJSL,
                                       sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sBJDID: txtBJDID.Text.Trim());
                                foreach (string sYZID in keyValuePairs11.Keys)
                                        grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs11[sYZID].ToString());
                            }

                        }

                        //12、循环明细 牵扯到价格=0，则相应得额要素值需要重置
                        Dictionary<string, double> keyValuePairs12 = new Dictionary<string, double>();
                        if (txtTJYSList.Text.Trim().Contains(",7,"))
                        {
                            // Code 7 has no quantity guard but needs XXJGID and ZXJM.
                            Dictionary<string, string> dicJGID = XLBJDUtils.GetXXJGIDByXLGGID(sXLGGID, sXLXHID);

                            keyValuePairs12 = XLBJDUtils.GetBJDYZZ7(CategoryCombo.SelectedValue.Trim(), sXLXHID, sDYDJID, dicJGID["XXJGID"],
                                   CMISproConvert.StrToFloat(dicJGID["ZXJM"]),
                                   sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sXLGGID: sXLGGID, sXLBZID: sXLBZID, sBJDID: txtBJDID.Text.Trim());
                            foreach (string sYZID in keyValuePairs12.Keys)
                                    grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs12[sYZID].ToString());
                        }

                        //13、循环明细 其他要素及多个自定义要素 非系列产品使用
                        Dictionary<string, double> keyValuePairs13 = new Dictionary<string, double>();
                        if (txtTJYSList.Text.Trim().Contains(",8,"))
                        {
                            // Code 8 is the only step that uses the payment-term selection in
                            // cbxFKQXNR.
                            keyValuePairs13 = XLBJDUtils.GetBJDYZZ8(CategoryCombo.SelectedValue.Trim(), cbxFKQXNR.SelectedValue.Trim(),
                                    sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sXLXHID: sXLXHID, sXLGGID: sXLGGID, sXLBZID: sXLBZID,
                                    sDYDJID: sDYDJID, sBJDID: txtBJDID.Text.Trim());
                            foreach (string sYZID in keyValuePairs13.Keys)
                                    grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs13[sYZID].ToString());

                        }
                        //14、循环明细 其他要素及多个自定义要素 针对系列的其他要素

                        Dictionary<string, double> keyValuePairs14 = new Dictionary<string, double>();
                        if (txtTJYSList.Text.Trim().Contains(",9,"))
                        {
                            // Code 9 uses the row's product keys, without the quantity.
                            keyValuePairs14 = XLBJDUtils.GetBJDYZZ9(CategoryCombo.SelectedValue.Trim(), sXLXHID, sDYDJID,
                                    sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sXLGGID: sXLGGID, sXLBZID: sXLBZID, sBJDID: txtBJDID.Text.Trim());
                            foreach (string sYZID in keyValuePairs14.Keys)
                                    grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs14[sYZID].ToString());

                        }
                        //15、循环明细 对原始价格/产品名称/原始成本/系统参考价调整和以下要素价格的调整：执行标准/AQL/抽样方案/整柜方式；对应调整金额为要素金额*销售数量。
                        Dictionary<string, double> keyValuePairs15 = new Dictionary<string, double>();
                        if (txtTJYSList.Text.Trim().Contains(",A,"))
                        {
                            // Besides TZYZ_, code A writes TZYZJE_ as the factor times the
                            // quantity, rounded to 2 places, for factor ids found in txtXSJEYZ.
                            // For example, 1.5 × 40 gives "60". The Contains check is a plain
                            // substring test on the raw text, not a comma-delimited match.
                            keyValuePairs15 = XLBJDUtils.GetBJDYZZA(CategoryCombo.SelectedValue.Trim(), sXLXHID,
                                    sXLGGID, sXLBZID, sDYDJID, sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sBJDID: txtBJDID.Text.Trim());
                            foreach (string sYZID in keyValuePairs15.Keys)
                            {
                                grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs15[sYZID].ToString());

                                //循环判断调整后要素金额 要显示
                                if (txtXSJEYZ.Text.Trim().Contains(sYZID))
                                {
                                    grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZJE_" + sYZID, NumberUtils.RoundX(keyValuePairs15[sYZID] * dBJSL, 2).ToString().Trim());
                                }
                            }

                        }

                        //16、循环明细 默认/不传但是在报价单上存在的要素步骤9的要素金额=步骤9的要素金额+“销售单位备注费用项目配置”费用项目所属可变要素对应的单价*销售数量
                        Dictionary<string, double> keyValuePairs16 = new Dictionary<string, double>();
                        // Steps 16 and 17 are not gated by txtTJYSList. Each runs whenever its key
                        // lookup returns a non-empty string, and only the part before the first
                        // "|" is used as the id.
                        string sSYBZPFYZID = XLBJDUtils.GetPrimaryNodeKey(CategoryCombo.SelectedValue.Trim());
                        if (!sSYBZPFYZID.Equals(""))
                        {
                            sSYBZPFYZID = sSYBZPFYZID.Split('|')[0];
                            keyValuePairs16 = XLBJDUtils.GetBJDBZPFYZZ(sSYBZPFYZID, sXLXHID, sXLGGID, sXLBZID, sDYDJID,
                                    sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sBJDID: txtBJDID.Text.Trim());
                            foreach (string sYZID in keyValuePairs16.Keys)
                                    grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs16[sYZID].ToString());
                        }

                        //17、循环明细 默认/不传但是在报价单上存在的要素步骤16的要素金额=步骤16的要素金额+“测试文件配置”费用项目所属可变要素对应的单价*销售数量
                        Dictionary<string, double> keyValuePairs17 = new Dictionary<string, double>();
                        // Unlike step 16, this lookup also receives the quantity as fBJSL.
                        string sSYCPWJPFYZID = XLBJDUtils.GetSecondaryNodeKey(CategoryCombo.SelectedValue.Trim());
                        if (!sSYCPWJPFYZID.Equals(""))
                        {
                            sSYCPWJPFYZID = sSYCPWJPFYZID.Split('|')[0];
                            keyValuePairs17 = XLBJDUtils.GetBJDCPWJPFYZZ(sSYCPWJPFYZID, sXLXHID, sXLGGID, sXLBZID, sDYDJID,
                                    sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sBJDID: txtBJDID.Text.Trim(), fBJSL: dBJSL);
                            foreach (string sYZID in keyValuePairs17.Keys)
                                    grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs17[sYZID].ToString());
                        }

                        //18、循环明细 豁免调整要素B类
                        Dictionary<string, double> keyValuePairs18 = new Dictionary<string, double>();
                        if (txtTJYSList.Text.Trim().Contains(",B,"))
                        {
                            // Code B is the only step that uses the selected unit in cbxSYDWID.
                            keyValuePairs18 = XLBJDUtils.GetBJDYZZB(CategoryCombo.SelectedValue.Trim(), cbxSYDWID.SelectedValue.Trim(),
                                   sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sXLXHID: sXLXHID, sXLGGID: sXLGGID, sXLBZID: sXLBZID,
                                   sDYDJID: sDYDJID, sBJDID: txtBJDID.Text.Trim());
                            foreach (string sYZID in keyValuePairs18.Keys)
                                    grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs18[sYZID].ToString());
                        }

                        //19、循环明细 

                        Dictionary<string, double> keyValuePairs19 = new Dictionary<string, double>();
                        if (txtTJYSList.Text.Trim().Contains(",C,"))
                        {
                            Dictionary<string, string> dicJGID = XLBJDUtils.GetXXJGIDByXLGGID(sXLGGID, sXLXHID);

                            // Code C takes the quote id as its first positional argument, unlike
                            // the other steps.
                            keyValuePairs19 = XLBJDUtils.GetBJDYZZC(txtBJDID.Text.Trim(), CategoryCombo.SelectedValue.Trim(), sXLXHID, sDYDJID,
                                   CMISproConvert.StrToFloat(dicJGID["ZXJM"]),
                                   sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sXLGGID: sXLGGID, sXLBZID: sXLBZID);

                            foreach (string sYZID in keyValuePairs19.Keys)
                                    grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs19[sYZID].ToString());
                        }


                        //20、循环明细 

                        Dictionary<string, double> keyValuePairs20 = new Dictionary<string, double>();
                        if (txtTJYSList.Text.Trim().Contains(",D,"))
                        {
                            // Code D receives only the first "|"-separated part of the color
                            // value, trimmed.
                            keyValuePairs20 = XLBJDUtils.GetBJDYZZD(CategoryCombo.SelectedValue.Trim(), sYSID.Split('|')[0].Trim(),
                                   sBJDJLDW: sJLDWID, sBJU003: sXSDWID, sXLXHID: sXLXHID, sXLGGID: sXLGGID, sXLBZID: sXLBZID,
                                   sDYDJID: sDYDJID, sBJDID: txtBJDID.Text.Trim());
                            foreach (string sYZID in keyValuePairs20.Keys)
                                    grdQuotationItems.EditNewRow(oRow.RowIndex, "TZYZ_" + sYZID, keyValuePairs20[sYZID].ToString());
                        }
                    }
                    // Committing once after all rows applies every EditNewRow change together.
                    grdQuotationItems.CommitEdit();
                }


                //调整单头参数 
                ComponentCategoryInfo oBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
                // The three hidden flags each count as set only when equal to "Y". The resulting
                // list drives the rebuilt price columns, the control-settings filter below and
                // LoadFJXX.
                string strYZList = XLBJDUtils.GetHidJSLMList(CategoryCombo.SelectedValue.Trim(),
                    IsXJY.Value.Equals("Y"), IsSJY.Value.Equals("Y"), IsHJY.Value.Equals("Y"));
                // The header text boxes are filled from the category record first, because
                // ReBuildJJColByBJFL reads them back.
                txtTZJGBBJ.Text = oBJFLXX.XLXSBJFL_TZJGBBJ;
                txtTZBJDHQLJ.Text = oBJFLXX.XLXSBJFL_TZBJDHQLJ;
                ReBuildJJColByBJFL(txtTZJGBBJ.Text.Trim(), txtTZBJDHQLJ.Text.Trim(), DecimalPlaces, strYZList);

                // Exactly one of the two labels is shown: lblZLGZCLS when the category has a
                // non-empty XLXSBJFL_ZLGZCLS, otherwise lblKB1.
                if (!oBJFLXX.XLXSBJFL_ZLGZCLS.Equals(""))
                {
                    lblZLGZCLS.Visible = true;
                    lblKB1.Visible = false;
                }
                else
                {
                    lblZLGZCLS.Visible = false;
                    lblKB1.Visible = true;
                }

                //++判断显示显示附加信息 显示 类型显示 有销售区域 保存上销售区域 xml 构建
                bool bShowFJXX = false;
                // bExistBJFLID becomes true only if a control row examined before the loop ends
                // has a category restriction. It decides whether the extra-info section is touched
                // at all.
                bool bExistBJFLID = false;

                // Rows are checked in order, and the first applicable row sets bShowFJXX and stops
                // the loop. Rows whose XLXSBJKZXXSZ_DYZD occurs in the hidden-factor list are
                // skipped first, using a substring test.
                DataSet dataSetKZXX = XLBJDUtils.GetControlSettings();
                if (dataSetKZXX.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dataRow in dataSetKZXX.Tables[0].Rows)
                    {
                        //1.0 判断是否要素是隐藏的要素 优先级最低
                        if (strYZList.Trim().Contains(dataRow["XLXSBJKZXXSZ_DYZD"].ToString().Trim()))
                            continue;

                        //2.1 循环控制数据配置
                        string sXSBZ = dataRow["XLXSBJKZXXSZ_XSBZ"].ToString().Trim();
                        // An empty txtWPID is treated as "0010" when matching against
                        // XLXSBJKZXXSZ_XSBZ.
                        string sWPID = txtWPID.Value.Trim().Equals("") ? "0010" : txtWPID.Value.Trim();
                        string sSYBJFLID = dataRow["XLXSBJKZXXSZ_SYBJFLID"].ToString().Trim();
                        if (!sSYBJFLID.Equals(""))
                            bExistBJFLID = true;

                        string sBJFLID = CategoryCombo.SelectedValue.Trim();

                        //2.2 判断销售标志 销售标志不存在 或者存满足卡相 使用者的 适用性
                        if ((!sXSBZ.Equals("") && !("," + sXSBZ + ",").Contains("," + sWPID + ","))
                           || (!sSYBJFLID.Equals("") && !("," + sSYBJFLID + ",").Contains("," + sBJFLID + ",")))
                            continue;

                        bShowFJXX = true;

                        // ShowFJXX is set only when bZDXSFJXX is already true. Otherwise only the
                        // local flag changes.
                        if (bZDXSFJXX)
                            ShowFJXX = true;
                        break;
                    }
                }

                // When no examined row carried a category restriction, the section's visibility
                // and contents are left as they were.
                if (bExistBJFLID)
                {
                    Mac.MacLog.TraceFormat("cbxBJFLID_SelectedIndexChanged：{0}", bShowFJXX ? "Y" : "N");

                    divFJXXLabel.Visible = bShowFJXX;
                    divFJXX.Visible = bShowFJXX;

                    // The mode letter passed to LoadFJXX follows the control state. Copy loads
                    // from the old quote id in txtOLDBJDID2. Only the final view-state branch
                    // passes false to setFJXXControlState.
                    if (ControlState == TControlState.Add)
                    {
                        LoadFJXX(true, "A", txtBJDID.Text, divFJXX, strYZList.Trim());
                        setFJXXControlState(divFJXX, true, txtBJDID.Text, false, "");
                    }
                    else if (ControlState == TControlState.Copy)
                    {
                        LoadFJXX(true, "C", txtOLDBJDID2.Value, divFJXX, strYZList.Trim());
                        setFJXXControlState(divFJXX, true, txtBJDID.Text, false, "");
                    }
                    else if (ControlState == TControlState.Edit)
                    {
                        LoadFJXX(true, "E", txtBJDID.Text, divFJXX, strYZList.Trim());
                        setFJXXControlState(divFJXX, true, txtBJDID.Text, false, "");
                    }
                    else
                    {
                        LoadFJXX(true, "", txtBJDID.Text, divFJXX, strYZList.Trim());
                        setFJXXControlState(divFJXX, false, txtBJDID.Text, false, "");
                    }
                }

                //设置明细录入控制
                if (!YXLRBJCP(oBJFLXX.XLXSBJFL_LRBJCPWPID, txtWPID.Value.Trim()))
                {
                    // When YXLRBJCP rejects the current WPID for the category, inserting rows is
                    // disabled and the product identity columns become read-only. When it accepts,
                    // these grid settings are left unchanged.
                    grdQuotationItems.CanInsert = false;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_XLXHID").ReadOnly = true;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_XLGGID").ReadOnly = true;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_XLBZID").ReadOnly = true;
                    grdQuotationItems.FindColumnByFieldName("XLBZ_XLBZMS").ReadOnly = true;
                    grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_DYDJID").ReadOnly = true;
                }
            }

            // Runs on every call, including the first load, so the price-table list always matches
            // the current category.
            SetcbxJGBID();

            // The menu area is refreshed last, after the grid and header have been changed.
            MenuAreaUpdate();
        }
    }
}
