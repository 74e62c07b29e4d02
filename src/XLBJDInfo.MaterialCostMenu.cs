/*
 * Drives two toolbar buttons on the quote page, the material-cost button btnCLCB and the
 * material-market button btnLJ, through click, dropdown and menu-item handlers. The click handlers
 * read the quote id, date, category, price table and tax flag from page controls, add fields of
 * the category record from XLBJDUtils.GetBJFLXX, and open a dialog or module dialog with those
 * parameters. The dropdown handlers clear and rebuild their menu nodes from edit rights, active
 * modules and category flags, then call MenuAreaUpdate. The btnCLCB menu handler dispatches on the
 * node value to open dialogs or to run DCWLJCP, which exports zero-price quote lines to an Excel
 * file and starts its download with a hidden iframe.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;

using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.SysEntity;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.MISPROAS;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// 行式产品材料成本
        /// </summary>
        protected void btnCLCB_Click(object sender, EventArgs e)
        {
            // The category record is read once from the selected category, and its fields go
            // unchanged into the dialog parameters of every branch below.
            ComponentCategoryInfo tBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            TPageParams fmPageParams;

            // When CheckCLCB returns false, the outer else branch opens XLBJD_FBJXQList.aspx with
            // a shorter parameter set and no edit flag.
            if (CheckCLCB())
            {
                // blEv becomes true only when all three hold: the workflow is not read-only, the
                // user has the EDIT right, and entity.CanEdit() returns true. It is sent as
                // CANEDIT "Y" or "N". The same expression is repeated in the dropdown handlers and
                // in the GYJDCP menu case.
                bool blEv = false;

                if (!(_CurWorkFlow.ReadOnly || !_CurWorkFlow.WFRights.HasRight(TWFRight.EDIT) || !entity.CanEdit()))
                {
                    blEv = true;
                }
                // A price table for which IsJGEJGB is false opens the cost dialog at once, with no
                // grid row needed and no refresh control passed.
                if (!XLBJDUtils.IsJGEJGB(cbxJGBID.SelectedValue.Trim()))
                {
                    fmPageParams = new TPageParams();
                    fmPageParams.CallAction = TPageCallAction.Dialog;
                    fmPageParams.UrlPath = "XLBJD_CLCBInfo.aspx";
                    fmPageParams.AddString("BJDID", txtBJDID.Text.Trim());
                    fmPageParams.AddString("BJRQ", datQuotationDate.Text.Trim());
                    fmPageParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
                    fmPageParams.AddString("JGBID", cbxJGBID.SelectedValue.Trim());
                    fmPageParams.AddString("JGBIDS", txtJGBIDS.Text.Trim());
                    fmPageParams.AddString("HSBZ", TaxInclusiveCheck.Checked ? "Y" : "N");
                    fmPageParams.AddString("BJDHQLY", tBJFLXX.XLXSBJFL_BJDHQLY);
                    fmPageParams.AddString("TBJCLID", tBJFLXX.XLXSBJFL_TBJCLID);
                    fmPageParams.AddString("LBJCLID", tBJFLXX.XLXSBJFL_LBJCLID);
                    fmPageParams.AddString("TJ", this.txtTJ.Value.ToString());
                    fmPageParams.AddString("LJ", this.txtLJ.Value.ToString());
                    fmPageParams.AddString("JCLLX", tBJFLXX.XLXSBJFL_BJJCLLX);
                    fmPageParams.AddString("LJJCLLX", tBJFLXX.XLXSBJFL_LJJCLLX);
                    fmPageParams.AddString("BJLY", txtBJLY.Text.Trim());
                    fmPageParams.AddString("JSBLFS", txtJSBLFS.Text.Trim());
                    fmPageParams.AddString("CPBJMRXSWS", tBJFLXX.XLXSBJFL_CPBJMRXSWS);
                    fmPageParams.AddString("TZCLHQ", tBJFLXX.XLXSBJFL_TZCLHQ);
                    fmPageParams.AddString("CANEDIT", blEv ? "Y" : "N");
                    fmPageParams.AddString("ZDXJJCLLX", tBJFLXX.XLXSBJFL_ZDXJJCLLX);
                    fmPageParams.AddString("JYF", tBJFLXX.XLXSBJFL_JYF);
                    fmPageParams.AddString("YSJDID", cbxYSJDID.SelectedValue.Trim());
                    fmPageParams.AddString("GYSID", cbxGYSID.SelectedValue.Trim());
                    fmPageParams.AddString("YFWLID", tBJFLXX.XLXSBJFL_YFWLID);
                    fmPageParams.AddString("BJHYF", tBJFLXX.XLXSBJFL_BJHYF);

                    fmPageParams.AddString("JGBTJYS", txtJGBTJYS.Text.Trim());

                    OpenModuleDialog(100860010, fmPageParams);
                }
                else
                {
                    DataSet ds = new DataSet();
                    string sSF = "";

                    // ds is filled by reference for the selected price table, and the next test
                    // reads ds.Tables[0], so the call must leave at least one table in it.
                    XLBJDUtils.GetdsJGBYZ_JGE(cbxJGBID.SelectedValue.Trim(), ref ds);
                    sSF = XLBJDUtils.GetJGBTJYSSByBJFLID(CategoryCombo.SelectedValue.Trim());

                    // Both conditions are required. For example, three rows with sSF "0", or zero
                    // rows with sSF "1", fall through to the per-row trace path below.
                    if (ds.Tables[0].Rows.Count > 0 && sSF.Equals("1"))
                    {
                        fmPageParams = new TPageParams();
                        fmPageParams.CallAction = TPageCallAction.Dialog;
                        fmPageParams.UrlPath = "XLBJD_CLCBInfo.aspx";
                        fmPageParams.AddString("BJDID", txtBJDID.Text.Trim());
                        fmPageParams.AddString("BJRQ", datQuotationDate.Text.Trim());
                        fmPageParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
                        fmPageParams.AddString("JGBID", cbxJGBID.SelectedValue.Trim());
                        fmPageParams.AddString("JGBIDS", txtJGBIDS.Text.Trim());
                        fmPageParams.AddString("HSBZ", TaxInclusiveCheck.Checked ? "Y" : "N");
                        fmPageParams.AddString("BJDHQLY", tBJFLXX.XLXSBJFL_BJDHQLY);
                        fmPageParams.AddString("TBJCLID", tBJFLXX.XLXSBJFL_TBJCLID);
                        fmPageParams.AddString("LBJCLID", tBJFLXX.XLXSBJFL_LBJCLID);
                        fmPageParams.AddString("TJ", this.txtTJ.Value.ToString());
                        fmPageParams.AddString("LJ", this.txtLJ.Value.ToString());
                        fmPageParams.AddString("JCLLX", tBJFLXX.XLXSBJFL_BJJCLLX);
                        fmPageParams.AddString("LJJCLLX", tBJFLXX.XLXSBJFL_LJJCLLX);
                        fmPageParams.AddString("BJLY", txtBJLY.Text.Trim());
                        fmPageParams.AddString("JSBLFS", txtJSBLFS.Text.Trim());
                        fmPageParams.AddString("CPBJMRXSWS", tBJFLXX.XLXSBJFL_CPBJMRXSWS);
                        fmPageParams.AddString("TZCLHQ", tBJFLXX.XLXSBJFL_TZCLHQ);
                        fmPageParams.AddString("CANEDIT", blEv ? "Y" : "N");
                        fmPageParams.AddString("ZDXJJCLLX", tBJFLXX.XLXSBJFL_ZDXJJCLLX);
                        fmPageParams.AddString("JYF", tBJFLXX.XLXSBJFL_JYF);
                        fmPageParams.AddString("YSJDID", cbxYSJDID.SelectedValue.Trim());
                        fmPageParams.AddString("GYSID", cbxGYSID.SelectedValue.Trim());
                        fmPageParams.AddString("YFWLID", tBJFLXX.XLXSBJFL_YFWLID);
                        fmPageParams.AddString("BJHYF", tBJFLXX.XLXSBJFL_BJHYF);

                        fmPageParams.AddString("JGBTJYS", txtJGBTJYS.Text.Trim());

                        // With the category flag TZCLHQ equal to "Y", the client id of
                        // btnRefreshCLHQTZ is passed as a third argument. Otherwise the same
                        // module dialog opens without it.
                        if (tBJFLXX.XLXSBJFL_TZCLHQ.Equals("Y"))
                            OpenModuleDialog(100860010, fmPageParams, btnRefreshCLHQTZ.ClientID);
                        else
                            OpenModuleDialog(100860010, fmPageParams);
                    }
                    else
                    {
                        // The trace path works on one grid row, so a SelectedIndex below zero
                        // stops here with a message and opens nothing.
                        if (grdQuotationItems.SelectedIndex < 0)
                        {
                            ShowMessage("请选择一报价产品！");
                        }
                        else
                        {
                            string sXLXHID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLXHID",
                                                                grdQuotationItems.SelectedIndex).Trim();
                            string sXLGGID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLGGID",
                                                                grdQuotationItems.SelectedIndex).Trim();
                            // The standard value may carry a "|" separator, and only the part
                            // before the first one is sent. For example, "A|B" becomes "A", and
                            // "A" alone stays "A".
                            string sXLBZID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLBZID",
                                                                grdQuotationItems.SelectedIndex).Trim().Split('|')[0].Trim();
                            // The voltage-grade column XLXSBJDMX_DYDJID is read into sXLYSID and
                            // sent under the key DYDJID.
                            string sXLYSID = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_DYDJID",
                                                                grdQuotationItems.SelectedIndex).Trim();
                            string sXH = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH",
                                grdQuotationItems.SelectedIndex).Trim();

                            fmPageParams = new TPageParams();

                            if (XLBJDUtils.IsJGEJGB(cbxJGBID.SelectedValue.Trim()))
                                fmPageParams.UrlPath = "XLBJD_JGECBZSList.aspx";
                            else
                                fmPageParams.UrlPath = "XLBJD_CBZSList.aspx";

                            // Unlike the other dialogs here, this one gets a title but no
                            // CallAction. It also carries the selected row's XH and product ids,
                            // so it targets that single line.
                            fmPageParams.Title = "表价追溯";
                            fmPageParams.AddString("BJDID", txtBJDID.Text.Trim());
                            fmPageParams.AddString("XH", sXH);
                            fmPageParams.AddString("BJRQ", datQuotationDate.Text.Trim());
                            fmPageParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
                            fmPageParams.AddString("JGBID", cbxJGBID.SelectedValue.Trim());
                            fmPageParams.AddString("JGBIDS", txtJGBIDS.Text.Trim());
                            fmPageParams.AddString("HSBZ", TaxInclusiveCheck.Checked ? "Y" : "N");
                            fmPageParams.AddString("XLXHID", sXLXHID);
                            fmPageParams.AddString("XLGGID", sXLGGID);
                            fmPageParams.AddString("XLBZID", sXLBZID);
                            fmPageParams.AddString("DYDJID", sXLYSID);
                            fmPageParams.AddString("BJDHQLY", tBJFLXX.XLXSBJFL_BJDHQLY);
                            fmPageParams.AddString("TBJCLID", tBJFLXX.XLXSBJFL_TBJCLID);
                            fmPageParams.AddString("LBJCLID", tBJFLXX.XLXSBJFL_LBJCLID);
                            fmPageParams.AddString("TJ", this.txtTJ.Value.ToString());
                            fmPageParams.AddString("LJ", this.txtLJ.Value.ToString());
                            fmPageParams.AddString("JCLLX", tBJFLXX.XLXSBJFL_BJJCLLX);
                            fmPageParams.AddString("LJJCLLX", tBJFLXX.XLXSBJFL_LJJCLLX);
                            fmPageParams.AddString("BJLY", txtBJLY.Text.Trim());
                            fmPageParams.AddString("JSBLFS", txtJSBLFS.Text.Trim());
                            fmPageParams.AddString("CPBJMRXSWS", tBJFLXX.XLXSBJFL_CPBJMRXSWS);
                            fmPageParams.AddString("TZCLHQ", tBJFLXX.XLXSBJFL_TZCLHQ);
                            fmPageParams.AddString("CANEDIT", blEv ? "Y" : "N");
                            fmPageParams.AddString("ZDXJJCLLX", tBJFLXX.XLXSBJFL_ZDXJJCLLX);
                            fmPageParams.AddString("JYF", tBJFLXX.XLXSBJFL_JYF);
                            fmPageParams.AddString("YSJDID", cbxYSJDID.SelectedValue.Trim());
                            fmPageParams.AddString("GYSID", cbxGYSID.SelectedValue.Trim());
                            fmPageParams.AddString("YFWLID", tBJFLXX.XLXSBJFL_YFWLID);
                            fmPageParams.AddString("BJHYF", tBJFLXX.XLXSBJFL_BJHYF);

                            fmPageParams.AddString("JGBTJYS", txtJGBTJYS.Text.Trim());
                            // The refresh-control rule matches the one used at the other module
                            // dialog, but it is applied to module 100860044.
                            if (tBJFLXX.XLXSBJFL_TZCLHQ.Equals("Y"))
                                OpenModuleDialog(100860044, fmPageParams, btnRefreshCLHQTZ.ClientID);
                            else
                                OpenModuleDialog(100860044, fmPageParams);
                        }
                    }
                }
            }
            else
            {//分部项行式产品材料成本
                // This branch uses OpenDialog instead of OpenModuleDialog, and it passes neither
                // JGBIDS nor the edit flag.
                fmPageParams = new TPageParams();
                fmPageParams.CallAction = TPageCallAction.Dialog;
                fmPageParams.UrlPath = "XLBJD_FBJXQList.aspx";
                fmPageParams.AddString("BJDID", txtBJDID.Text.Trim());
                fmPageParams.AddString("BJRQ", datQuotationDate.Text.Trim());
                fmPageParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
                fmPageParams.AddString("JGBID", cbxJGBID.SelectedValue.Trim());
                fmPageParams.AddString("HSBZ", TaxInclusiveCheck.Checked ? "Y" : "N");
                fmPageParams.AddString("BJDHQLY", tBJFLXX.XLXSBJFL_BJDHQLY);
                fmPageParams.AddString("TBJCLID", tBJFLXX.XLXSBJFL_TBJCLID);
                fmPageParams.AddString("LBJCLID", tBJFLXX.XLXSBJFL_LBJCLID);
                fmPageParams.AddString("TJ", this.txtTJ.Value.ToString());
                fmPageParams.AddString("LJ", this.txtLJ.Value.ToString());
                OpenDialog(fmPageParams);
            }
        }

        protected void btnCLCB_DropDown(object sender, EventArgs e)
        {
            // Clearing first makes every dropdown rebuild the list, so repeated openings never
            // stack duplicate nodes.
            this.btnCLCB.Nodes.Clear();

            bool blEv = false;

            if (!(_CurWorkFlow.ReadOnly || !_CurWorkFlow.WFRights.HasRight(TWFRight.EDIT) || !entity.CanEdit()))
            {
                blEv = true;
            }

            // The purchase, both export, import and delete-price items appear only for users who
            // may edit. The import node passes "WLJCPBJ" as its third argument, the key of the
            // export node.
            if (blEv)
            {
                btnCLCB.Nodes.Add(new gtTreeNode("WGCPBJ", "外购产品"));
                btnCLCB.Nodes.Add(new gtTreeNode("WBJCPBJ", "导出无表价产品"));
                btnCLCB.Nodes.Add(new gtTreeNode("WLJCPBJ", "导出无料价产品"));
                btnCLCB.Nodes.Add(new gtTreeNode("WLJCPBJ-DR", "导入", "WLJCPBJ"));
                btnCLCB.Nodes.Add(new gtTreeNode("SCBJ", "删除表价"));
            }

            // The process node depends only on module 102585016 being active, not on edit rights.
            // Its menu case works out CanEdit itself and sends it to the dialog.
            if (TableCache.DSActiveModule.IsActiveModule(102585016))//行式产品工艺加点
            { btnCLCB.Nodes.Add(new gtTreeNode("GYJDCP", "工艺加点产品")); }

            

            MenuAreaUpdate();
        }

        protected void btnCLCB_MenuItemClick(object sender, string value)
        {         
        ComponentCategoryInfo tBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());

            // txtPLSZAll records the scope of a batch action. It is "N" when the grid shows
            // checkboxes and at least one row is checked, and "Y" otherwise. Its value and client
            // id both go to the delete dialog.
            if (grdQuotationItems.CheckBox && !string.IsNullOrEmpty(grdQuotationItems.CheckedRows))
            {
                txtPLSZAll.Value = "N";
            }
            else
                txtPLSZAll.Value = "Y";

        // One parameter object is created for every case, but only the SCBJ and GYJDCP cases fill
        // and use it. The other cases hand off to their own methods.
        TPageParams fmPageParams = new TPageParams();
            switch (value)
            {
                case "WGCPBJ"://外购单独建立报价单
                    // The flag passed to HandleCLCBPageParams is the only difference between the
                    // purchased-product case ("Y") and the no-table-price case ("N").
                    HandleCLCBPageParams("Y");
                    break;
                case "WBJCPBJ":
                    HandleCLCBPageParams("N");
                    break;
                case "WLJCPBJ":
                    DCWLJCP(txtBJDID.Text.Trim());
                    break;
                case "WLJCPBJ-DR":
                    this.DRWLJCP(txtBJDID.Text.Trim(), CategoryCombo.SelectedValue.Trim());
                    break;
                case "SCBJ"://删除表价
                    string sBJDXHList = "";
                    // CheckedRows is a comma-separated list of grid row indexes. Each index is
                    // turned into an int and used to read that row's XH value.
                    string[] strBJDXHList = this.grdQuotationItems.CheckedRows.Split(',');

                    foreach (string sXH in strBJDXHList)
                    {
                        int iRow = CMISproConvert.StrToInt(sXH.Trim());
                        string sXHValue = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", iRow);
                        // Rows whose XH is empty or "0" are skipped. For example, checked rows
                        // with XH values "5", "0" and "7" build "5,7,".
                        if (!sXHValue.Equals("") && !sXHValue.Equals("0"))
                        {
                            sBJDXHList = sBJDXHList + sXHValue + ",";
                        }
                    }

                    // This removes the trailing comma, so "5,7," becomes "5,7". With no usable
                    // rows the list stays empty.
                    sBJDXHList = sBJDXHList.TrimEnd(',');
                    fmPageParams.UrlPath = "XLBJD_MX_YZInfo.aspx";
                    fmPageParams.AddString("JGBBJBM", tBJFLXX.XLXSBJFL_JGBBJBM);
                    fmPageParams.AddString("txtBJSLCID", this.txtBJSL.ClientID);
                    fmPageParams.Title = "批量删除表价";
                    fmPageParams.AddString("TZBZ", "SCBJ");
                    // The decimal places of the grid's JGBBJ column are sent, so the dialog can
                    // show the table price with the same precision as the grid.
                    fmPageParams.AddString("JGBBJXSWS", grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").NumberDecimalPlace.ToString());
                    fmPageParams.AddString("TZJGBBJ", tBJFLXX.XLXSBJFL_TZJGBBJ);
                    fmPageParams.AddString("sBJDXHList", sBJDXHList);
                    fmPageParams.AddString("BJDID", txtBJDID.Text.Trim());
                    fmPageParams.AddString("PLSZAll", txtPLSZAll.Value);
                    fmPageParams.AddString("txtPLSZAllCID", txtPLSZAll.ClientID);
                    fmPageParams.AddString("txtJGBBJTZCID", this.txtJGBBJTZ.ClientID);
                    // The dialog receives the client ids of txtBJSL, txtPLSZAll, txtJGBBJTZ and
                    // btnRefreshJGBBJSC, together with TZBZ "SCBJ" and the list of XH values.
                    fmPageParams.AddString("btnRefreshJGBBJSC", this.btnRefreshJGBBJSC.ClientID);
                    OpenDialog(fmPageParams);
                    
                    break;
                case "GYJDCP"://工艺加点
                    #region
                    fmPageParams.UrlPath = "../Components/N_XLBJDTJ/GYCPJDList.aspx";
                    fmPageParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
                    fmPageParams.AddString("BJDID", txtBJDID.Text.Trim());
                    fmPageParams.AddString("BJRQ", datQuotationDate.Text);
                    fmPageParams.AddString("JGBID", cbxJGBID.SelectedValue.Trim());
                    fmPageParams.AddString("JGBIDS", txtJGBIDS.Text.Trim());
                    fmPageParams.AddString("JGBBJBM", tBJFLXX.XLXSBJFL_JGBBJBM);
                    fmPageParams.AddString("JCLLX", tBJFLXX.XLXSBJFL_BJJCLLX);
                    fmPageParams.AddString("LJJCLLX", tBJFLXX.XLXSBJFL_LJJCLLX);
                    fmPageParams.AddString("BJDHQLY", tBJFLXX.XLXSBJFL_BJDHQLY);
                    fmPageParams.AddString("ZDXJJCLLX", tBJFLXX.XLXSBJFL_ZDXJJCLLX);
                    fmPageParams.AddString("BJLY", txtBJLY.Text.Trim());
                    fmPageParams.AddString("JSBLFS", txtJSBLFS.Text.Trim());
                    fmPageParams.AddString("JGBTJYS", txtJGBTJYS.Text.Trim());
                    fmPageParams.AddString("TBJCLID", tBJFLXX.XLXSBJFL_TBJCLID);
                    fmPageParams.AddString("LBJCLID", tBJFLXX.XLXSBJFL_LBJCLID);
                    fmPageParams.AddString("TJ", this.txtTJ.Value.ToString());
                    fmPageParams.AddString("LJ", this.txtLJ.Value.ToString());
                    fmPageParams.AddString("CPBJMRXSWS", tBJFLXX.XLXSBJFL_CPBJMRXSWS);

                    // The edit rights are checked again with the same three conditions. The key
                    // here is "CanEdit", while btnCLCB_Click sends "CANEDIT".
                    bool blEv = false;

                    if (!(_CurWorkFlow.ReadOnly || !_CurWorkFlow.WFRights.HasRight(TWFRight.EDIT) || !entity.CanEdit()))
                    {
                        blEv = true;
                    }

                    if (blEv)
                        fmPageParams.AddString("CanEdit", "Y");
                    else
                        fmPageParams.AddString("CanEdit", "N");

                    // The refresh control is always passed here, with no check of the TZCLHQ flag
                    // as in btnCLCB_Click.
                    OpenModuleDialog(102585016, fmPageParams, btnRefreshCLHQTZ.ClientID);//行式产品工艺加点

                    #endregion
                    break;
                // Any other node value, including the value of a node that was never added, does
                // nothing.
                default:
                    break;
            }
        }


        /// <summary>
        /// 导出无料价产品
        /// </summary>
        private void DCWLJCP(string sBJDID)
        {
            // The file name is the quote id plus a fixed suffix under the temp path. Exporting the
            // same quote again uses the same file name.
            string FileName = sBJDID + "无料价产品报价.xls";
            string filename = FileService.CombineTempPath(FileName);
            // The query runs against the database registered as "DBERP", and the quote id is bound
            // to :XLXSBJDMX_BJDID instead of being joined into the SQL text.
            TDatabase _UserDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(_UserDB);
            tSQL.Clear();

            // Only lines of this quote whose JGBBJ, CLCB and BJDHQCLCB are all zero are selected,
            // ordered by display order and then XH.
            tSQL.Add(" select XLXSBJDMX_XSSX,XLXSBJDMX_XH,XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID," +
            "XLXSBJDMX_XLYSID, ");
            // rtrim and || build "id|name" strings for the standard and the colour. The left joins
            // keep lines that have no matching name row.
            tSQL.Add(" rtrim(XLXSBJDMX_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC)  as XLBZID,");
            tSQL.Add(" rtrim(XLXSBJDMX_XLYSID)||'|'||rtrim(XLYSB_XLYSMC)  as XLYSID, ");

            tSQL.Add(" XLXSBJDMX_BJCP,");//报价产品
            // JGBBJ is returned as the constant 0 and BZ as a single space. The where clause
            // already requires the stored JGBBJ to be 0.
            tSQL.Add(" XLXSBJDMX_JLDW, XLXSBJDMX_BJSL , 0 as XLXSBJDMX_JGBBJ,");
            tSQL.Add(" ' ' as XLXSBJDMX_BZ ");
            tSQL.Add(" from XLXSBJDMX ");
            tSQL.Add(" left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID  ");
            tSQL.Add(" left join XLYSB on XLYSB_XLYSID = XLXSBJDMX_XLYSID  ");
            tSQL.Add(" where 1=1 ");
            tSQL.Add(" and XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID and XLXSBJDMX_JGBBJ=0 and XLXSBJDMX_CLCB=0 and XLXSBJDMX_BJDHQCLCB=0 ");
            tSQL.Add(" order by XLXSBJDMX_XSSX,XLXSBJDMX_XH ");
            tSQL.ParamByName("XLXSBJDMX_BJDID").Value = sBJDID;
            DataSet ds = _UserDB.OpenDataSet(tSQL);

            // The column order fixes the Excel letters used below: A display order, B XH, C model,
            // D spec, and then J quantity, K material price, L table price, M remark. Inserting or
            // moving a column shifts these letters.
            DataSet Outds = new DataSet();
            DataTable OutTable = new DataTable();
            OutTable.TableName = "无料价产品报价";
            OutTable.Columns.Add("显示顺序", Type.GetType("System.Double"));
            OutTable.Columns.Add("序号", Type.GetType("System.Double"));
            OutTable.Columns.Add("型号", Type.GetType("System.String"));
            OutTable.Columns.Add("规格", Type.GetType("System.String"));
            OutTable.Columns.Add("标准", Type.GetType("System.String"));
            OutTable.Columns.Add("电压等级", Type.GetType("System.String"));
            OutTable.Columns.Add("计量单位", Type.GetType("System.String"));
            OutTable.Columns.Add("颜色", Type.GetType("System.String"));
            OutTable.Columns.Add("报价产品", Type.GetType("System.String"));
            OutTable.Columns.Add("报价数量", Type.GetType("System.Double"));
            OutTable.Columns.Add("料价", Type.GetType("System.Double"));
            OutTable.Columns.Add("表价", Type.GetType("System.Double"));
            OutTable.Columns.Add("备注", Type.GetType("System.String"));
            Outds.Tables.Add(OutTable);

            // An empty result creates no file and shows only a message.
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow dr = OutTable.NewRow();
                    // Display order and XH are stored as trimmed strings, and the Double column
                    // type converts them. Quantity and prices go through CMISproConvert.StrToFloat
                    // first.
                    dr["显示顺序"] = ds.Tables[0].Rows[i]["XLXSBJDMX_XSSX"].ToString().Trim();
                    dr["序号"] = ds.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim();
                    dr["型号"] = ds.Tables[0].Rows[i]["XLXSBJDMX_XLXHID"].ToString().Trim();
                    dr["规格"] = ds.Tables[0].Rows[i]["XLXSBJDMX_XLGGID"].ToString().Trim();
                    dr["标准"] = ds.Tables[0].Rows[i]["XLBZID"].ToString().Trim();
                    dr["电压等级"] = ds.Tables[0].Rows[i]["XLXSBJDMX_DYDJID"].ToString().Trim();
                    dr["计量单位"] = ds.Tables[0].Rows[i]["XLXSBJDMX_JLDW"].ToString().Trim();
                    dr["颜色"] = ds.Tables[0].Rows[i]["XLYSID"].ToString().Trim();
                    dr["报价产品"] = ds.Tables[0].Rows[i]["XLXSBJDMX_BJCP"].ToString().Trim();
                    dr["报价数量"] = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSBJDMX_BJSL"].ToString().Trim());
                    // The material price and the table price both come from the query's constant
                    // JGBBJ, so both columns export as 0 for each row.
                    dr["料价"] = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSBJDMX_JGBBJ"].ToString().Trim());
                    dr["表价"] = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["XLXSBJDMX_JGBBJ"].ToString().Trim());
                    dr["备注"] = ds.Tables[0].Rows[i]["XLXSBJDMX_BZ"].ToString().Trim();

                    Outds.Tables[0].Rows.Add(dr);
                }

                string sMsg = "";
                NpoiSheetData shData = new NpoiSheetData();
                shData.ColumnStyle = new Dictionary<string, NpoiColumnStyle>();

                NpoiColumnStyle ncs = new NpoiColumnStyle();
                ncs.DataFormat = "@";
                // Column D, the spec, gets the text format "@", so spreadsheet programs keep
                // values such as leading zeros as text.
                shData.ColumnStyle.Add("D", ncs);

                shData.ColumnType = new Dictionary<string, NpoiColumnType>();
                // Columns J, K and L are marked as numbers, matching quantity, material price and
                // table price in the table above.
                shData.ColumnType.Add("J", NpoiColumnType.Number);
                shData.ColumnType.Add("K", NpoiColumnType.Number);
                shData.ColumnType.Add("L", NpoiColumnType.Number);

                // CreateExcel_NPOI reports failure through sMsg, and an empty sMsg is treated as
                // success.
                TExcelData.CreateExcel_NPOI(filename, Outds, true, null, shData, ref sMsg);
                if (sMsg.Equals(""))
                {
                    FileInfo file = new FileInfo(filename);
                    // The download link goes through TempFileDownload.ashx with the temp file name
                    // and a display name. For example, quote "Q1" writes "Q1无料价产品报价.xls" and
                    // offers it as "无料价产品.xls".
                    string DownUrl = this.Page.ResolveClientUrl("~") + "/N_MODEL/Dialog/TempFileDownload.ashx?TempFileName="
                              + file.Name + "&FileName=无料价产品" + file.Extension;//设定地址
                    // The script appends a zero-size div holding a zero-size iframe that points at
                    // the download URL, so the browser fetches the file without leaving the page.
                    string downloadCpl = "var JLDCDiv = document.createElement('div');" +
                                  "JLDCDiv.style.width=0;JLDCDiv.style.height=0;JLDCDiv.id = 'DivifrDownLoad'; " +
                                  "var ele=document.documentElement||document.body;" +
                                  "ele.appendChild(JLDCDiv);" +
                                  "var iJLDCfrm = document.createElement('iframe');" +
                                  "iJLDCfrm.id = 'iJLDCfrmDownLoad';" +
                                  "iJLDCfrm.src = '" + DownUrl + "';" +
                                  "iJLDCfrm.style.width = 0;iJLDCfrm.style.height = 0; JLDCDiv.appendChild(iJLDCfrm);";
                    // AjaxRunScript sends the script under the key "OPENJLDC", and it runs only
                    // when the file was created without an error message.
                    this.AjaxRunScript("OPENJLDC", downloadCpl);
                }
                else
                {
                    ShowMessage(sMsg);
                }
            }
            else
            {
                ShowMessage("无记录可以导出！");
            }
        }

        /// <summary>
        /// 导入无料价产品
        /// </summary>
        private void DRWLJCP(string sBJDID,string sBJFLID)
        {
            // The import dialog gets the quote and category ids, the YSJDID and GYSID selections,
            // and the client id of btnRefreshCLHQTZ under the key btnRefreshCID.
            TPageParams fmPageParams = new TPageParams();
            fmPageParams.UrlPath = "DRWLJCP.aspx";
            fmPageParams.Title = "导入无料价产品";
            fmPageParams.AddString("BJDID", sBJDID);
            fmPageParams.AddString("BJFLID", sBJFLID);
            fmPageParams.AddString("YSJDID", cbxYSJDID.SelectedValue.Trim());
            fmPageParams.AddString("GYSID", cbxGYSID.SelectedValue.Trim());
            fmPageParams.AddString("btnRefreshCID", btnRefreshCLHQTZ.ClientID);
            OpenDialog(fmPageParams);
        }



        //----材料行情-----------------------------------------------
        protected void btnLJ_Click(object sender, EventArgs e)
        {
            // The category record supplies only BJDHQLY here, and BJDRQHQJCLSX is taken from the
            // option "BJU022" through GetOption.
            ComponentCategoryInfo tBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());

            TPageParams fmPageParams = new TPageParams();
            fmPageParams.CallAction = TPageCallAction.Dialog;
            fmPageParams.UrlPath = "XLBJD_CLHQList.aspx";
            fmPageParams.AddString("JGBID", cbxJGBID.SelectedValue.Trim());
            fmPageParams.AddString("BJRQ", datQuotationDate.Text.Trim());
            fmPageParams.AddString("BJDID", txtBJDID.Text.Trim());
            fmPageParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
            fmPageParams.AddString("BJDHQLY", tBJFLXX.XLXSBJFL_BJDHQLY);
            fmPageParams.AddString("BJDRQHQJCLSX", GetOption("BJU022"));
            // Unlike the material-cost dialogs, this one gets no edit flag and no refresh control.
            OpenModuleDialog(100860024, fmPageParams);
        }

        protected void btnLJ_DropDown(object sender, EventArgs e)
        {
            ComponentCategoryInfo tBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());

            // The node list is cleared before each rebuild, as in btnCLCB_DropDown.
            this.btnLJ.Nodes.Clear();

            bool blEv = false;

            if (!(_CurWorkFlow.ReadOnly || !_CurWorkFlow.WFRights.HasRight(TWFRight.EDIT) || !entity.CanEdit()))
            {
                blEv = true;
            }

            // Adjusting the material market needs both the category flag TZCLHQ "Y" and edit
            // rights.
            if (tBJFLXX.XLXSBJFL_TZCLHQ.Equals("Y") && blEv)
            {
                btnLJ.Nodes.Add(new gtTreeNode("CLHQTZ", "调整材料行情"));
            }
            // The trace nodes need the category check XSBJDHQLJ() and access to module
            // "100860044". The whole-quote export node also needs a price table for which IsJGEJGB
            // is true.
            if (tBJFLXX.XSBJDHQLJ() && CheckModule("100860044"))
            {
                btnLJ.Nodes.Add(new gtTreeNode("BJDHQLJ", "报价单行情料价追溯"));
                if (XLBJDUtils.IsJGEJGB(cbxJGBID.SelectedValue.Trim()))
                    btnLJ.Nodes.Add(new gtTreeNode("BJDHQLJDC", "报价单行情料价整单导出"));
                btnLJ.Nodes.Add(new gtTreeNode("JGQSCL", "价格缺失材料"));
            }

            // The usage-ratio node depends only on the category flag TZYLBL being "Y", with no
            // check of edit rights.
            if (tBJFLXX.XLXSBJFL_TZYLBL.Equals("Y"))
            {
                btnLJ.Nodes.Add(new gtTreeNode("CLYLBL", "调整材料用量比例"));
            }
            MenuAreaUpdate();
        }




    }
}
