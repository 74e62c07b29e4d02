/*
 * Handles the quote form's menu and button events. Each handler reads values from the form's
 * controls and from the selected quote category's settings, packs them into a TPageParams, and
 * opens a dialog or module. Handlers often pass client IDs of hidden fields and refresh buttons
 * along with the data. btnOnlyRefresh_Click reloads the record and can take a replacement quote ID
 * from txtNEWBJDID. btnBJ_DropDown rebuilds the quote button's menu tree on every drop-down. It
 * draws on module rows, a rights string, category flags and adjustment-factor rows, and the order
 * of its Add calls sets the menu order.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BraraRia.N_MODEL;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO;
using BraraRia.N_PUBLIC;
using BraraRia.N_PUBLIC2;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价单维护类
    /// </summary>
    public partial class XLBJDInfo : BDOBillBase
    {
        #region 重载基类方法
        /// <summary>
        /// 报价菜单项点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="value"></param>
        protected void btnLJ_MenuItemClick(Object sender, string value)
        {
            // The category settings are looked up from the trimmed selected category on every
            // click. Only the CLHQTZ and BJDHQLJ branches read them.
            ComponentCategoryInfo yNBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            // value is the key of the clicked menu item. A key that matches no branch does
            // nothing.
            if (value == "CLHQTZ")
            {
                // Opens the list page with the full pricing context of the quote. The string keys
                // must match the names the opened page reads.
                TPageParams yTPageParams = new TPageParams();
                yTPageParams.UrlPath = "XLBJD_CLHQTZList.aspx";
                yTPageParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
                yTPageParams.AddString("JGBBJBM", yNBJFLXX.XLXSBJFL_JGBBJBM);
                yTPageParams.AddString("BJDHQLJBM", yNBJFLXX.XLXSBJFL_BJDHQLJBM);
                yTPageParams.AddString("BJBM", yNBJFLXX.XLXSBJFL_BJBM);
                yTPageParams.AddString("BJDID", txtBJDID.Text.Trim());
                yTPageParams.AddString("BJRQ", datQuotationDate.Text);
                yTPageParams.AddString("JGBID", cbxJGBID.SelectedValue.Trim());
                yTPageParams.AddString("JGBIDS", txtJGBIDS.Text.Trim());
                // The tax-inclusive checkbox is sent as "Y" or "N" rather than a bool.
                yTPageParams.AddString("HSBZ", TaxInclusiveCheck.Checked ? "Y" : "N");
                yTPageParams.AddString("JCLLX", yNBJFLXX.XLXSBJFL_BJJCLLX);
                yTPageParams.AddString("LJJCLLX", yNBJFLXX.XLXSBJFL_LJJCLLX);
                yTPageParams.AddString("BJLJJCLLX", yNBJFLXX.XLXSBJFL_BJLJJCLLX);
                yTPageParams.AddString("BJDHQLY", yNBJFLXX.XLXSBJFL_BJDHQLY);
                yTPageParams.AddString("TBJCLID", yNBJFLXX.XLXSBJFL_TBJCLID);
                yTPageParams.AddString("LBJCLID", yNBJFLXX.XLXSBJFL_LBJCLID);
                yTPageParams.AddString("ZDXJJCLLX", yNBJFLXX.XLXSBJFL_ZDXJJCLLX);
                yTPageParams.AddString("BJLY", txtBJLY.Text.Trim());
                // TJ and LJ are sent through Value.ToString(), so their text form follows that
                // control's Value type.
                yTPageParams.AddString("TJ", txtTJ.Value.ToString());
                yTPageParams.AddString("LJ", txtLJ.Value.ToString());
                yTPageParams.AddString("JSBLFS", txtJSBLFS.Text.Trim());
                yTPageParams.AddString("CPBJMRXSWS", yNBJFLXX.XLXSBJFL_CPBJMRXSWS);
                yTPageParams.AddString("JYF", yNBJFLXX.XLXSBJFL_JYF);
                yTPageParams.AddString("JGBTJYS", txtJGBTJYS.Text.Trim());
                yTPageParams.AddString("YSJDID", cbxYSJDID.SelectedValue.Trim());
                yTPageParams.AddString("GYSID", cbxGYSID.SelectedValue.Trim());
                yTPageParams.AddString("YFWLID", yNBJFLXX.XLXSBJFL_YFWLID);
                yTPageParams.AddString("BJHYF", yNBJFLXX.XLXSBJFL_BJHYF);
                // Sends the client IDs of the refresh button and of txtNEWBJDID.
                // btnOnlyRefresh_Click reads txtNEWBJDID.Value as a replacement quote ID.
                yTPageParams.AddString("btnRefreshCID", btnRefreshCLHQTZ.ClientID);
                yTPageParams.AddString("txtNEWBJDID", txtNEWBJDID.ClientID);
                OpenDialog(yTPageParams);
            }
            else if (value == "BJDHQLJ")
            {
                // A negative SelectedIndex means no row is selected. The trace needs exactly one
                // product row, so the handler stops with a message.
                if (grdQuotationItems.SelectedIndex < 0)
                {
                    ShowMessage("请选择一条需要追溯的报价产品！");
                    return;
                }
                string vXLXHID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLXHID", grdQuotationItems.SelectedIndex).Trim();
                string vXLGGID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLGGID", grdQuotationItems.SelectedIndex).Trim();
                // Only the part before the first '|' of the stored value is sent. For example,
                // "A1|text" becomes "A1". A value without '|' is sent whole.
                string vXLBZID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLBZID", grdQuotationItems.SelectedIndex).Trim().Split('|')[0].Trim();
                string vDYDJID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_DYDJID", grdQuotationItems.SelectedIndex).Trim();
                string vXH = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", grdQuotationItems.SelectedIndex).Trim();
                // CANEDIT is true only when the workflow is not read-only, the user holds the save
                // right, and the entity allows editing. It reaches the dialog as "Y" or "N".
                bool vCANEDIT = ((!_CurWorkFlow.ReadOnly) && _CurWorkFlow.WFRights.HasRight(TWFRight.wfrSave) && entity.CanEdit());
                TPageParams yTPageParams = new TPageParams();
                // Price tables for which IsJGEJGB returns true open a different trace list page.
                // The parameters are the same either way.
                if (XLBJDUtils.IsJGEJGB(cbxJGBID.SelectedValue.Trim()))
                    yTPageParams.UrlPath = "XLBJD_JGECBZSList.aspx";
                else
                    yTPageParams.UrlPath = "XLBJD_CBZSList.aspx";
                yTPageParams.Title = "报价单行情料价追溯";
                yTPageParams.AddString("BJDID", txtBJDID.Text.Trim());
                yTPageParams.AddString("XH", vXH);
                yTPageParams.AddString("BJRQ", datQuotationDate.Text.Trim());
                yTPageParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
                yTPageParams.AddString("JGBID", cbxJGBID.SelectedValue.Trim());
                yTPageParams.AddString("JGBIDS", txtJGBIDS.Text.Trim());
                yTPageParams.AddString("HSBZ", TaxInclusiveCheck.Checked ? "Y" : "N");
                yTPageParams.AddString("XLXHID", vXLXHID);
                yTPageParams.AddString("XLGGID", vXLGGID);
                yTPageParams.AddString("XLBZID", vXLBZID);
                yTPageParams.AddString("DYDJID", vDYDJID);
                yTPageParams.AddString("BJDHQLY", yNBJFLXX.XLXSBJFL_BJDHQLY);
                yTPageParams.AddString("TBJCLID", yNBJFLXX.XLXSBJFL_TBJCLID);
                yTPageParams.AddString("LBJCLID", yNBJFLXX.XLXSBJFL_LBJCLID);
                yTPageParams.AddString("TJ", txtTJ.Value.ToString());
                yTPageParams.AddString("LJ", txtLJ.Value.ToString());
                yTPageParams.AddString("JCLLX", yNBJFLXX.XLXSBJFL_BJJCLLX);
                yTPageParams.AddString("LJJCLLX", yNBJFLXX.XLXSBJFL_LJJCLLX);
                yTPageParams.AddString("BJLY", txtBJLY.Text.Trim());
                yTPageParams.AddString("JSBLFS", txtJSBLFS.Text.Trim());
                yTPageParams.AddString("CPBJMRXSWS", yNBJFLXX.XLXSBJFL_CPBJMRXSWS);
                yTPageParams.AddString("TZCLHQ", yNBJFLXX.XLXSBJFL_TZCLHQ);
                yTPageParams.AddString("CANEDIT", vCANEDIT ? "Y" : "N");
                yTPageParams.AddString("ZDXJJCLLX", yNBJFLXX.XLXSBJFL_ZDXJJCLLX);
                yTPageParams.AddString("JYF", yNBJFLXX.XLXSBJFL_JYF);
                yTPageParams.AddString("YSJDID", cbxYSJDID.SelectedValue.Trim());
                yTPageParams.AddString("GYSID", cbxGYSID.SelectedValue.Trim());
                yTPageParams.AddString("YFWLID", yNBJFLXX.XLXSBJFL_YFWLID);
                yTPageParams.AddString("BJHYF", yNBJFLXX.XLXSBJFL_BJHYF);
                yTPageParams.AddString("JGBTJYS", txtJGBTJYS.Text.Trim());
                // The refresh button's client ID is passed to the module only when the category's
                // TZCLHQ flag is exactly "Y".
                if (yNBJFLXX.XLXSBJFL_TZCLHQ.Equals("Y"))
                    OpenModuleDialog(100860044, yTPageParams, btnRefreshCLHQTZ.ClientID);
                else
                    OpenModuleDialog(100860044, yTPageParams);
            }
            else if(value == "BJDHQLJDC")
            {
                // The export runs directly, without opening a dialog or collecting parameters.
                ExportMaterialCostByPrice();
            }
            else if(value == "JGQSCL")
            {
                // The missing-price material list needs only the quote ID.
                TPageParams yTPageParams = new TPageParams();
                yTPageParams.UrlPath = "XLBJD_JGQSCLList.aspx";
                yTPageParams.Title = "价格缺失材料";
                yTPageParams.AddString("BJDID", txtBJDID.Text.Trim());
                OpenModuleDialog(100860044, yTPageParams);
            }
            else if (value == "CLYLBL")
            {
                // The handler goes on if a row is selected or CheckedRows is a non-empty string.
                // Otherwise it shows a message.
                if (grdQuotationItems.SelectedIndex >= 0 ||
                    !grdQuotationItems.CheckedRows.Equals(""))
                {
                    string vXH = "";
                    // Builds a comma-joined list of the XH values of the checked rows in NewRows.
                    // For example, checked rows with XH 3 and 5 give "3,5" once the trailing comma
                    // is trimmed.
                    foreach (GridViewRow yGridViewRow in grdQuotationItems.NewRows){
                        if (grdQuotationItems.RowIsChecked(yGridViewRow)){
                            string vXH_ = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", yGridViewRow).Trim();
                            vXH += vXH_ + ",";
                        }
                    }
                    vXH = vXH.TrimEnd(',');
                    // If no checked row added a value, the handler falls back to the selected
                    // row's XH alone.
                    if (vXH.Equals(""))
                        vXH = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", grdQuotationItems.SelectedIndex).Trim();
                    TPageParams yTPageParams = new TPageParams();
                    yTPageParams.UrlPath = "XLBJD_CLYLBLList.aspx";
                    yTPageParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
                    yTPageParams.AddString("BJDID", txtBJDID.Text.Trim());
                    yTPageParams.AddString("XH", vXH);
                    yTPageParams.AddString("btnRefreshCID", btnRefreshCLHQTZ.ClientID);
                    OpenDialog(yTPageParams);
                }
                else
                {
                    ShowMessage("请选择一条需要调整的报价产品！");
                    return;
                }
            }
        }

        /// <summary>
        /// 刷新按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnOnlyRefresh_Click(object sender, EventArgs e)
        {
            // A non-empty txtNEWBJDID holds a quote ID to switch to. It becomes the current ID
            // before loading.
            if (!string.IsNullOrEmpty(txtNEWBJDID.Value))
            {
                txtBJDID.Text = txtNEWBJDID.Value;
                // Clearing the field stops a later refresh from switching IDs again.
                txtNEWBJDID.Value = "";
            }
            // The record is loaded first, because the form, control state, combo items and both
            // update areas are refreshed from it in this order.
            LoadRecord();
            RefreshForm();
            SetControlState();
            SetComboxItems();
            MenuAreaUpdate();
            FormAreaUpdate();
        }
        /// <summary>
        /// 批量调价、线缆报价深度解析导入、投标数据快速录入：打开各自的模块，带上报价单ID，关闭后刷新明细
        /// </summary>
        protected void btnPLTJNEW_Click(object sender, EventArgs e) { OpenBJDModule(100860156); }
        protected void btnBJCPJX_Click(object sender, EventArgs e) { OpenBJDModule(100860140); }
        protected void btnTBSJKSLR_Click(object sender, EventArgs e) { OpenBJDModule(100860154); }

        /// <summary>
        /// Passes only the quote ID, plus the refresh button's client ID, to the given module.
        /// </summary>
        private void OpenBJDModule(int iUMID)
        {
            TPageParams yTPageParams = new TPageParams();
            yTPageParams.AddString("BJDID", txtBJDID.Text.Trim());
            OpenModuleDialog(iUMID, yTPageParams, btnRefreshCLHQTZ.ClientID);
        }

        /// <summary>
        /// 报价按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnBJ_Click(Object sender, EventArgs e)
        {
            ComponentCategoryInfo yNBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            // PLSZAll is "Y" when the grid has no checkboxes or none are checked, so batch
            // settings cover every row. Otherwise it is "N" and they cover the checked rows only.
            if (!grdQuotationItems.CheckBox || string.IsNullOrEmpty(grdQuotationItems.CheckedRows))
            {
                txtPLSZAll.Value = "Y"; //批量设置选中范围重置
            }
            else
                txtPLSZAll.Value = "N";

            // These hidden fields are cleared before their client IDs go to the dialog, so values
            // from an earlier run do not remain.
            txtBJSF.Value = "";
            txtBJXF.Value = "";
            txtPLSZYZList.Value = "";
            TPageParams yTPageParams = new TPageParams();
            yTPageParams.UrlPath = "XLBJD_MX_YZSInfo.aspx";
            // The factor lists are loaded only while txtBJDYZ is empty. After that, the values
            // already held in the text boxes are reused. The dictionary must contain all eight
            // keys, or the indexer throws KeyNotFoundException.
            if (txtBJDYZ.Text.Trim().Equals(""))
            {
                Dictionary<string, string> yDictionary = XLBJDUtils.GetBJDYZ(CategoryCombo.SelectedValue.Trim());
                txtBJDYZ.Text = yDictionary["BJDYZ"];
                txtTJYSList.Text = yDictionary["TJYSList"];
                txtYZWPIDList.Text = yDictionary["YZWPIDList"];
                txtReadOnlyYZ.Text = yDictionary["ReadOnlyYZ"];
                txtZDWPIDList.Text = yDictionary["ZDWPIDList"];
                txtPFYZID.Text = yDictionary["PFYZ"];
                txtBTYZ.Text = yDictionary["BTYZ"];
                txtXSJEYZ.Text = yDictionary["XSJEYZ"];
            }
            // The dialog receives the cached factor lists, the current WPID and the selected
            // category.
            yTPageParams.AddString("JGBBJBM", yNBJFLXX.XLXSBJFL_JGBBJBM);
            yTPageParams.AddString("YZWPIDList", txtYZWPIDList.Text.Trim());
            yTPageParams.AddString("ReadOnlyYZ", txtReadOnlyYZ.Text.Trim());
            yTPageParams.AddString("ZDWPIDList", txtZDWPIDList.Text.Trim());
            yTPageParams.AddString("WPID", txtWPID.Value.Trim());
            yTPageParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
            yTPageParams.AddString("PLSZAll", txtPLSZAll.Value);
            yTPageParams.AddString("txtBJSFCID", txtBJSF.ClientID);
            yTPageParams.AddString("txtBJXFCID", txtBJXF.ClientID);
            yTPageParams.AddString("txtPLSZYZListCID", txtPLSZYZList.ClientID);
            yTPageParams.AddString("txtPLSZAllCID", txtPLSZAll.ClientID);
            // The client ID of btnRefreshBJPLTJ is passed so the dialog has a refresh target for
            // the batch settings.
            yTPageParams.AddString("btnRefreshBJPLTJ", btnRefreshBJPLTJ.ClientID);

            OpenDialog(yTPageParams);
        }

        /// <summary>
        /// 报价模块下拉框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnBJ_DropDown(Object sender, EventArgs e)
        {
            // Category settings used below for the table-price and cross-section formula items.
            ComponentCategoryInfo yNBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            TDatabase vTDatabase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder vTSQL = new SqlBuilder(vTDatabase);
            DataSet vDataSet = null;
            string vWPID = txtWPID.Value.Trim();
            // Nodes are cleared first so each drop-down rebuilds the whole menu. Without this,
            // items would repeat.
            btnBJ.Nodes.Clear();
            vTSQL.Clear();
            // Reads modules whose AMSTDMD is 100860050, plus one module by ID, ordered by AMID.
            vTSQL.Add(" select AMID,AMNAME from ACTIVEMODULE ");
            vTSQL.Add(" where (AMSTDMD=100860050 or AMID = 100892076) ");
            vTSQL.Add(" order by AMID ");
            vDataSet = vTDatabase.OpenDataSet(vTSQL);
            if (vDataSet != null && vDataSet.Tables.Count > 0 && vDataSet.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < vDataSet.Tables[0].Rows.Count; i++)
                {
                    // A module appears only if CheckModule accepts its ID.
                    if (CheckModule(vDataSet.Tables[0].Rows[i][0].ToString().Trim()))
                    {
                        btnBJ.Nodes.Add(new gtTreeNode(vDataSet.Tables[0].Rows[i][0].ToString().Trim(), vDataSet.Tables[0].Rows[i][1].ToString().Trim()));
                    }
                }
            }

            // The rights string is tested with Contains(",CODE,"), so each code must sit between
            // commas. For example, ",BJXF,BJSF," matches ",BJSF," but ",BJSFX," does not.
            string vAllRight = XLBJDUtils.GetPLTJKXX();
            btnBJ.Nodes.Add(new gtTreeNode("BJPLTJ", "按型号电压筛选明细"));
            // Table-price adjustment shows only when the JGBBJ grid column is visible and
            // editable, and the category's TZBJBJBB flag is not "Y".
            if (grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").Visible &&
                !grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").ReadOnly && !yNBJFLXX.XLXSBJFL_TZBJBJBB.Equals("Y"))
                btnBJ.Nodes.Add(new gtTreeNode("JGBBJTZ", "表价调整"));
            if (vAllRight.Contains(",BJSSWR,"))
                btnBJ.Nodes.Add(new gtTreeNode("0", "报价四舍五入"));
            btnBJ.Nodes.Add(new gtTreeNode("BJSL", "报价数量"));
            btnBJ.Nodes.Add(new gtTreeNode("BJSD", "报价锁定"));
            // The third argument is the parent key, so "BJSD-SD" and "BJSD-JS" nest under "BJSD".
            btnBJ.Nodes.Add(new gtTreeNode("BJSD-SD", "锁定", "BJSD"));
            btnBJ.Nodes.Add(new gtTreeNode("BJSD-JS", "解锁", "BJSD"));
            string vBJFLID = CategoryCombo.SelectedValue.Trim();
            //报价表价价差调整
            vTSQL.Clear();
            // Reads the selected category's row. ISNULL turns a null TYBZ into 'N', so only
            // categories marked 'Y' are skipped.
            vTSQL.Add("select XLXSBJFL_BJJCLLX,XLXSBJFL_XSTZCPBJ,XLXSBJFL_LJJCLLX,XLXSBJFL_XSYXJ from XLXSBJFL where XLXSBJFL_BJFLID = :pBJFLID  and ISNULL(XLXSBJFL_TYBZ,'N') <>'Y' ");
            vTSQL.ParamByName("pBJFLID").Value = vBJFLID;
            vDataSet = vTDatabase.OpenDataSet(vTSQL);
            if (vDataSet != null && vDataSet.Tables.Count > 0 && vDataSet.Tables[0].Rows.Count > 0)
            {
                // Only the first returned row is checked, for the XSYXJ flag.
                if (vDataSet.Tables[0].Rows[0]["XLXSBJFL_XSYXJ"].ToString().Trim().Equals("Y"))
                {
                    btnBJ.Nodes.Add(new gtTreeNode("YXJBJ", "按意向价报价"));
                }
            }
            if (vAllRight.Contains(",BJXF,"))
                btnBJ.Nodes.Add(new gtTreeNode("BJXF", "报价下浮%"));
            if (vAllRight.Contains(",BJSF,"))
                btnBJ.Nodes.Add(new gtTreeNode("BJSF", "报价上浮%"));
            // This still reads the category query's result, because no query has replaced vDataSet
            // since then. A new query placed in between would change what these checks read.
            if (vDataSet != null && vDataSet.Tables.Count > 0 && vDataSet.Tables[0].Rows.Count > 0)
            {
                // Table-price spread rate shows only when BJJCLLX is non-blank and XSTZCPBJ is
                // "Y". Material-price spread needs only a non-blank LJJCLLX.
                if (!vDataSet.Tables[0].Rows[0]["XLXSBJFL_BJJCLLX"].ToString().Trim().Equals("") &&
                    vDataSet.Tables[0].Rows[0]["XLXSBJFL_XSTZCPBJ"].ToString().Trim().Equals("Y"))
                {
                    btnBJ.Nodes.Add(new gtTreeNode("BJJCLLX", "表价价差率%"));
                }
                if (!vDataSet.Tables[0].Rows[0]["XLXSBJFL_LJJCLLX"].ToString().Trim().Equals(""))
                {
                    btnBJ.Nodes.Add(new gtTreeNode("LJJCLLX", "料价价差率%"));
                }
            }
            // GetBJFLXX is called again here instead of reusing yNBJFLXX.
            if (XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim()).XSCPBJXJChecked())
                btnBJ.Nodes.Add(new gtTreeNode("BJXJ", "产品报价限价"));

            //盘具筛选
            if (XLBJDUtils.GetQuotationConfig(100860000).WholesaleBidPrice == "Y")
            {
                btnBJ.Nodes.Add(new gtTreeNode("PFJE", "盘具金额"));
            }

            //报价标准盘具筛选因子
            if (!XLBJDUtils.GetPrimaryNodeKey(vBJFLID).Equals(""))
            {
                // The primary key string must contain '|'. The text after the first '|' is the
                // caption. For example, "K|Reel" gives the caption "Reel".
                btnBJ.Nodes.Add(new gtTreeNode("BJBZPFYZID", XLBJDUtils.GetPrimaryNodeKey(vBJFLID).Split('|')[1]));
                btnBJ.Nodes.Add(new gtTreeNode("BJBZPFYZIDCK", "查看", "BJBZPFYZID"));
            }

            //产品外径盘具筛选因子
            if (!XLBJDUtils.GetSecondaryNodeKey(vBJFLID).Equals(""))
            {
                // The secondary key follows the same "key|caption" form. No "查看" child is added.
                btnBJ.Nodes.Add(new gtTreeNode("BJCPWJPFYZID", XLBJDUtils.GetSecondaryNodeKey(vBJFLID).Split('|')[1]));
            }

            //截面比公式
            if (!XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim()).XLXSBJFL_JMBGSYZID.Equals(""))
            {
                // The default caption is used unless the category's JMBGSBM is non-blank.
                string vJmbgsbm = "截面比公式";
                if (!string.IsNullOrEmpty(yNBJFLXX.XLXSBJFL_JMBGSBM.Trim()))
                    vJmbgsbm = yNBJFLXX.XLXSBJFL_JMBGSBM.Trim();
                btnBJ.Nodes.Add(new gtTreeNode("JMBGS",vJmbgsbm));
            }

            // Counts the visible factors that allow import and export of factor values.
            int vBJDYZCount = 0;
            vTSQL.Clear();
            // Ranks factors as SY 1 when TJYS is a blank space or BCYTJ is 'Y', and SY 2
            // otherwise. Ordering by SY first puts SY 1 factors ahead.
            vTSQL.Add("select XLXSBJFLYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_JJFS,XLXSTZYZ_TJYS,XLXSTZYZ_TJMDID, ");
            vTSQL.Add(" case when (XLXSTZYZ_TJYS=' ' or isnull(XLXSTZYZ_BCYTJ,'N') = 'Y' ) then 1 else 2 end as SY");
            vTSQL.Add(" from XLXSBJFLYZ");
            vTSQL.Add(" left join XLXSTZYZ on XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_YZID=XLXSBJFLYZ_YZID");
            vTSQL.Add(" where XLXSBJFLYZ_BJFLID=:pBJFLID");
            vTSQL.Add(" and (isnull(XLXSTZYZ_YZZZD, 'N')='N' or    ");
            // A factor marked YZZZD 'Y' stays only if its ZDWPIDLIST is non-blank and does not
            // contain the current WPID.
            vTSQL.Add("                       ( isnull(XLXSTZYZ_YZZZD, 'N')='Y' and isnull(XLXSTZYZ_ZDWPIDLIST,' ')<>' ' and ','||rtrim(isnull(XLXSTZYZ_ZDWPIDLIST,' '))||',' not like :pCurWPID )  ");
            vTSQL.Add("       )   ");
            // Factors with either of these two TJMDID values never appear in the menu.
            vTSQL.Add(" and XLXSTZYZ_TJMDID <> 100860124 and XLXSTZYZ_TJMDID <> 100860162 ");
            vTSQL.Add(" order by SY,XLXSTZYZ_XSXH,XLXSTZYZ_YZID");
            vTSQL.ParamByName("pBJFLID").Value = vBJFLID;
            // The pattern wraps WPID in commas to match the comma-wrapped list in the SQL. For
            // example, WPID 7 against ",3,7," matches "%,7,%", so that factor is excluded.
            vTSQL.ParamByName("pCurWPID").Value = "%," + vWPID + ",%";
            vDataSet = vTDatabase.OpenDataSet(vTSQL);
            // Unlike the earlier queries, this loop reads Tables[0] without a null or count check.
            for (int i = 0; i < vDataSet.Tables[0].Rows.Count; i++)
            {
                string vYZID = vDataSet.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim();
                string vYZMC = vDataSet.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim();
                string vJJFS = vDataSet.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim();
                string vJSYZYS = vDataSet.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim(); //计数因子判断因素
                string vBtnID = vYZID;
                // A factor gets a node only when its "TZYZ_" grid column is visible.
                if (grdQuotationItems.FindColumnByFieldName("TZYZ_" + vYZID).Visible)
                {
                    int vYZIDInt = CMISproConvert.StrToInt(vDataSet.Tables[0].Rows[i]["XLXSBJFLYZ_YZID"].ToString().Trim());
                    //其他特殊因子不计数
                    if (vYZIDInt != 100860071 && vYZIDInt != 100860080)
                        vBJDYZCount++;

                    string vYZMCNew = vYZMC;
                    // Modes JD, KD, DD and MD get a "(%)" suffix. Mode JJ gets "(元)" only when the
                    // factor's TJLX is "1".
                    if (vJJFS.Equals("JD") || vJJFS.Equals("KD") ||
                        vJJFS.Equals("DD") || vJJFS.Equals("MD"))
                    {
                        vYZMCNew += "(%)";
                    }
                    else if (vJJFS.Equals("JJ"))
                    {
                        if (XLBJDUtils.GetYZXXByYZID(vYZID).XLXSTZYZ_TJLX == "1")
                            vYZMCNew += "(元)";
                    }
                    // An SY 2 factor whose TJYS is not "C" becomes a parent "Root|id" node. It
                    // gets a reset child when TJYS is non-empty, and always gets a clear child
                    // keyed "CL" plus the id.
                    if (vDataSet.Tables[0].Rows[i]["SY"].ToString().Trim().Equals("2") &&
                        !vDataSet.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("C"))
                    {
                        btnBJ.Nodes.Add(new gtTreeNode("Root|" + vYZID, vYZMCNew));
                        if (!string.IsNullOrEmpty(vJSYZYS))
                            btnBJ.Nodes.Add(new gtTreeNode("CZ|" + vYZID + "|" + vYZMCNew + "|" + vJSYZYS, "重置", "Root|" + vYZID));
                        vBtnID = "CL" + vBtnID;
                        btnBJ.Nodes.Add(new gtTreeNode(vBtnID, "清空", "Root|" + vYZID));
                    }
                    else if (vDataSet.Tables[0].Rows[i]["XLXSTZYZ_TJYS"].ToString().Trim().Equals("C"))
                    {
                        if (CheckModule("100860072"))
                        {
                            vBtnID = "BJD_" + vBtnID;
                            btnBJ.Nodes.Add(new gtTreeNode(vBtnID, vYZMCNew));
                        }
                        else
                        {
                            if (vDataSet.Tables[0].Rows[i]["SY"].ToString().Trim().Equals("2"))
                            {
                                btnBJ.Nodes.Add(new gtTreeNode("Root|" + vYZID, vYZMCNew));
                                if (!string.IsNullOrEmpty(vJSYZYS))
                                    btnBJ.Nodes.Add(new gtTreeNode("CZ|" + vYZID + "|" + vYZMCNew + "|" + vJSYZYS, "重置", "Root|" + vYZID));
                                vBtnID = "CL" + vBtnID;
                                btnBJ.Nodes.Add(new gtTreeNode(vBtnID, "清空", "Root|" + vYZID));
                            }
                        }
                    }
                    else
                    {
                        // Every other case, meaning SY 1 factors whose TJYS is not "C", gets a
                        // plain node keyed by the factor ID.
                        btnBJ.Nodes.Add(new gtTreeNode(vYZID, vYZMCNew));
                    }
                }
            }
            // The factor-value node with its export and import children appears only when at least
            // one counted factor was shown.
            if (vBJDYZCount > 0)
            {
                btnBJ.Nodes.Add(new gtTreeNode("BJDYZZ", "报价单因子值"));
                btnBJ.Nodes.Add(new gtTreeNode("BJDYZZ-DC", "导出", "BJDYZZ"));
                btnBJ.Nodes.Add(new gtTreeNode("BJDYZZ-DR", "导入", "BJDYZZ"));
            }
            // Refreshes the menu area so the rebuilt nodes are displayed.
            MenuAreaUpdate();
        }
        #endregion           
    }
}
