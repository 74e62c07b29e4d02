/*
 * Handles batch actions on the quotation grid: opening a component module dialog with the
 * quotation's context, and applying factor, quantity and base-price changes to detail rows. Each
 * batch handler reads its parameters from pipe- and comma-delimited strings in hidden fields
 * (txtPLSZYZList, txtBJSL, txtJGBBJTZ). When txtPLSZAll is "N", the handler builds a
 * comma-separated list of XLXSBJDMX_XH values from the grid's checked rows; otherwise the list
 * stays empty, and in the UPDATEs here an empty list adds no XH filter. The work then goes to
 * XLBJDCalcUtils, PLTJ_BJDYZ or direct UPDATEs on XLXSBJDMX. Any text returned through the ref
 * sMessage is shown, and every handler ends by calling btnOnlyRefresh_Click.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_CONTROL;
    using BraraRia.N_MISPRO;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MISPRO.Utility;
    using BraraRia.N_MISPROAS.SysData;
    using BraraRia.N_MODEL.Page;
    using System;
    using System.Collections.Generic;
    using System.Web.UI.WebControls;

    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// Opens the module dialog whose id is parsed from value, passing the header fields, the
        /// checked rows' XH values and the category settings as page parameters, together with
        /// btnRefresh1's client ID.
        /// </summary>
        private void TZBJByModule(string value)
        {
            // CheckedRows is a comma-separated string; each entry is converted to an int and used
            // to read that row's XLXSBJDMX_XH value.
            string sBJDXHList = this.grdQuotationItems.CheckedRows;
            string[] aBJDXHArray = sBJDXHList.Split(',');

            string sBJDXHList2 = "";
            for (int i = 0; i < aBJDXHArray.Length; i++)
            {
                int iBJDXH = CMISproConvert.StrToInt(aBJDXHArray[i].Trim());
                string BJDXH = this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", iBJDXH);

                // Empty and "0" values are dropped, so checked entries yielding "5", "", "0" and
                // "8" build "5,8,", which the TrimEnd below turns into "5,8".
                if (!BJDXH.Equals("") && !BJDXH.Equals("0"))
                {
                    sBJDXHList2 += BJDXH + ",";
                }
            }
            sBJDXHList2 = sBJDXHList2.TrimEnd(',');

            string url = "../components/";
            // The URL becomes "../components/" + ClassId + "/" + PageFile; if the module or its
            // MacInfo is missing, the method returns without opening anything.
            ModuleInfo moduleInfo = MacInfoUtils.GetModuleInfo(CMISproConvert.StrToInt(value));
            if (moduleInfo != null && moduleInfo.MacInfo != null)
            {
                url = url + moduleInfo.MacInfo.ClassId + "/" + moduleInfo.PageFile;
            }
            else
            {
                return;
            }

            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = url;
            pageParams.AddString("BJDID",this.txtBJDID.Text.Trim());
            // The decimal-place count comes from the static XLBJDInfo.DecimalPlaces, not from the
            // category.
            pageParams.AddInt("iXSWS", XLBJDInfo.DecimalPlaces);
            pageParams.AddString("BJDXH", sBJDXHList2);
            pageParams.AddString("BJFLID", this.CategoryCombo.SelectedValue.Trim());
            pageParams.AddString("JGBID", this.cbxJGBID.SelectedValue.Trim());
            pageParams.AddString("BJRQ", this.datQuotationDate.Text);
            pageParams.AddString("JGCIDS", this.txtJGCIDS.Text.Trim());
            pageParams.AddString("BJLY", this.txtBJLY.Text.Trim());
            pageParams.AddString("JSBLFS", this.txtJSBLFS.Text.Trim());
            pageParams.AddString("XSQYID", this.cbxXSQYID.SelectedValue.Trim());
            pageParams.AddString("PJLX", this.cbxPJLX.SelectedValue.Trim());
            pageParams.AddString("FKQXNR", this.cbxFKQXNR.SelectedValue.Trim());
            // The tax-inclusive checkbox is sent as "Y" or "N".
            pageParams.AddString("HSBZ", this.TaxInclusiveCheck.Checked ? "Y" : "N");

            // The category record supplies every bjflxx flag and value sent further down.
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());

            // The factor boxes are filled from GetBJDYZ only while txtBJDYZ is empty, so later
            // calls reuse the box values. The dictionary must contain every key read here, because
            // a missing key makes the indexer throw KeyNotFoundException.
            if (this.txtBJDYZ.Text.Trim().Equals(""))
            {
                Dictionary<string, string> BJDYZ = XLBJDUtils.GetBJDYZ(this.CategoryCombo.SelectedValue.Trim());
                this.txtBJDYZ.Text = BJDYZ["BJDYZ"];
                this.txtTJYSList.Text = BJDYZ["TJYSList"];
                this.txtYZWPIDList.Text = BJDYZ["YZWPIDList"];
                this.txtReadOnlyYZ.Text = BJDYZ["ReadOnlyYZ"];
                this.txtZDWPIDList.Text = BJDYZ["ZDWPIDList"];
                this.txtPFYZID.Text = BJDYZ["PFYZ"];
                this.txtBTYZ.Text = BJDYZ["BTYZ"];
                this.txtXSJEYZ.Text = BJDYZ["XSJEYZ"];
            }

            // These are read after the fill above, so a first call sends the looked-up values
            // rather than empty boxes.
            pageParams.AddString("BJDYZ", this.txtBJDYZ.Text.Trim());
            
            pageParams.AddString("TJYSList", this.txtTJYSList.Text.Trim());
            pageParams.AddString("YZWPIDList", this.txtYZWPIDList.Text.Trim());

            // Boolean category settings are sent as "Y"/"N", and string settings are passed
            // through unchanged.
            pageParams.AddString("XSLJ",bjflxx.XSLJ() ? "Y" : "N");
            pageParams.AddString("XSJJ",bjflxx.XSJGBJJChecked() ? "Y" : "N");
            pageParams.AddString("XSJCL", bjflxx.XSJCL() ? "Y" : "N");
            pageParams.AddString("JCLLX", bjflxx.XLXSBJFL_BJJCLLX);
            pageParams.AddString("TZCLHQ",bjflxx.XLXSBJFL_TZCLHQ);
            pageParams.AddString("XSBJDHQLJ",bjflxx.XSBJDHQLJ() ? "Y" : "N");
            pageParams.AddString("XSLJJCL",bjflxx.XSLJJCL() ? "Y" : "N");
            pageParams.AddString("XSJSJ",bjflxx.XSJSJ() ? "Y" : "N");
            pageParams.AddString("LJJCLLX",bjflxx.XLXSBJFL_LJJCLLX);
            pageParams.AddString("XSTZJG",bjflxx.XLXSBJFL_XSTZCPBJ);
            pageParams.AddString("XSTZZDXJ",bjflxx.XLXSBJFL_XSTZZDXJ);
            pageParams.AddString("XSTZJE",bjflxx.XLXSBJFL_XSTZBJJE);
            pageParams.AddString("BJDHQLY", bjflxx.XLXSBJFL_BJDHQLY);
            pageParams.AddString("TBJCLID", bjflxx.XLXSBJFL_TBJCLID);
            pageParams.AddString("LBJCLID", bjflxx.XLXSBJFL_LBJCLID);

            // TJ and LJ carry the ToString() of the adjustment and leftover boxes' Value.
            pageParams.AddString("TJ",this.AdjustmentBox.Value.ToString());
            pageParams.AddString("LJ",this.LeftoverNumBox.Value.ToString());
            pageParams.AddString("CPBJMRXSWS",bjflxx.XLXSBJFL_CPBJMRXSWS);
            pageParams.AddString("JYF",bjflxx.XLXSBJFL_JYF);
            pageParams.AddString("YSJDID",this.cbxYSJDID.SelectedValue.Trim());
            pageParams.AddString("GYSID", this.cbxGYSID.SelectedValue.Trim());
            pageParams.AddString("YFWLID", bjflxx.XLXSBJFL_YFWLID);
            pageParams.AddString("BJHYF", bjflxx.XLXSBJFL_BJHYF);

            // The module id is parsed from value a second time for the dialog call itself.
            base.OpenModuleDialog(CMISproConvert.StrToInt(value), pageParams, this.btnRefresh1.ClientID);
        }

        /// <summary>
        /// Applies the markup and markdown refreshes first when their boxes hold a value other than
        /// "" or "0", then replays every factor triple stored in txtPLSZYZList.
        /// </summary>
        protected void btnRefreshBJPLTJ_Click(object sender, EventArgs e)
        {
            // The full list is captured before the loop because the loop overwrites txtPLSZYZList
            // with one triple at a time.
            string sTemp = this.txtPLSZYZList.Value;

            //如果有输入上浮价，则直接来刷新报价上浮
            if (!this.txtBJSF.Value.Equals("") && !this.txtBJSF.Value.Equals("0"))
            {
                this.btnRefreshBJSF_Click(null, null);
            }
            //如果有输入下调价，则直接来刷新报价下调
            if (!this.txtBJXF.Value.Equals("") && !this.txtBJXF.Value.Equals("0"))
            {
                this.btnRefreshBJXF_Click(null, null);
            }

            if (!sTemp.Equals(""))
            {
                // Entries are taken in groups of three. For "A|1|Y|B|2|N", i=3 sets "A|1|Y" and
                // i=6 sets "B|2|N", and each is applied by btnRefreshBJDYZ_Click. Entries past the
                // last full group are never applied, and afterwards the box holds the last triple.
                string[] aTemp = sTemp.Split(new Char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 1; i <= aTemp.Length; i++)
                {
                    if (i % 3 == 0)
                    {
                        this.txtPLSZYZList.Value = aTemp[i - 3] + "|" + aTemp[i - 2] + "|" + aTemp[i - 1];
                        btnRefreshBJDYZ_Click(null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the single triple in txtPLSZYZList. When txtPLSZAll is "N", it is limited to
        /// checked rows and returns if none yield an XH other than "" or "0"; otherwise an empty
        /// list is passed on.
        /// </summary>
        protected void btnRefreshBJDYZ_Click(object sender, EventArgs e)
        {
            if (this.txtPLSZYZList.Value.Trim().Equals("")) return;

            string sBJDXHList = "";

            if (this.txtPLSZAll.Value.Trim().Equals("N"))
            {
                string sTemp = this.grdQuotationItems.CheckedRows;
                string[] aTemp = sTemp.Split(',');

                for (int i = 0; i < aTemp.Length; i++)
                {
                    int iTemp = CMISproConvert.StrToInt(aTemp[i].Trim());
                    string sValue = this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", iTemp);

                    if (!sValue.Equals("") && !sValue.Equals("0"))
                    {
                        sBJDXHList += sValue + ",";
                    }
                }
                sBJDXHList = sBJDXHList.TrimEnd(',');
                if (sBJDXHList.Equals(""))
                    return;
            }

            // bTLCP is false here, so the value part of the triple is parsed as one number.
            DoRefreshBJDYZClick(sBJDXHList, false);
        }

        /// <summary>
        /// Applies the current triple with an empty row list and a plain numeric value.
        /// </summary>
        protected void btnRefreshYFYZ1_Click(object sender, EventArgs e)
        {
            if (this.txtPLSZYZList.Value.Trim().Equals("")) return;

            this.DoRefreshBJDYZClick("", false);
        }

        /// <summary>
        /// Applies the triple with an empty row list and bTLCP true, so the value part must be
        /// "dCPDJ;dTLJ".
        /// </summary>
        protected void btnRefreshYFYZ2_Click(object sender, EventArgs e)
        {
            if (this.txtPLSZYZList.Value.Trim().Equals("")) return;

            this.DoRefreshBJDYZClick("", true);
        }

        /// <summary>
        /// Makes the same call as btnRefreshYFYZ2_Click.
        /// </summary>
        protected void btnRefreshYFYZ3_Click(object sender, EventArgs e)
        {
            if (this.txtPLSZYZList.Value.Trim().Equals("")) return;
            this.DoRefreshBJDYZClick("", true);
        }
        /// <summary>
        /// Parses txtPLSZYZList as "factorId|value|flags" and calls PLTJ_BJDYZ for the given rows.
        /// When bTLCP is true, value holds two numbers separated by ';' instead of one.
        /// </summary>
        private void DoRefreshBJDYZClick(String sBJDXHList,bool bTLCP)
        {
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(database);

            string sBJDID = this.txtBJDID.Text.Trim();
            string sYZ = this.txtPLSZYZList.Value.Trim();
            // aYZ must have at least three parts, or aYZ[2] below throws IndexOutOfRangeException.
            string[] aYZ = sYZ.Split('|');

            string sYZID = aYZ[0].Trim();
            double dYZSZ = 0;
            double dCPDJ = 0;
            double dTLJ = 0;
            string sTDTGSCLID = "";
            string sLDTGSCLID = "";
            string sTGSCLIDList = "";
            if (bTLCP)
            {
                // For "12.5;3", dCPDJ is 12.5 and dTLJ is 3; both parts must be present.
                dCPDJ = CMISproConvert.StrToFloat(aYZ[1].Split(';')[0]);
                dTLJ = CMISproConvert.StrToFloat(aYZ[1].Split(';')[1]);
                // A config record looked up by a fixed id supplies the two material ids, and an id
                // left empty there stays "".
                BidFormConfig xlxsbjpzxx = XLBJDUtils.GetQuotationConfig(100860063);
                if(!String.IsNullOrEmpty(xlxsbjpzxx.DirectSupplyMaterialId)) sTDTGSCLID = xlxsbjpzxx.DirectSupplyMaterialId;
                if (!String.IsNullOrEmpty(xlxsbjpzxx.IndirectSupplyMaterialId)) sLDTGSCLID = xlxsbjpzxx.IndirectSupplyMaterialId;

                // Joining and trimming gives "A,B" when both ids are set, "B" when only the second
                // is set, "A" when only the first is set, and "" when neither is set.
                sTGSCLIDList = sTDTGSCLID + "," + sLDTGSCLID;
                sTGSCLIDList = sTGSCLIDList.TrimStart(',').TrimEnd(',');
            }
            else
            {
                dYZSZ = CMISproConvert.StrToFloat(aYZ[1]);
            }
            // The first flag sets bTradeinVehicle. If there is more than one flag, the second and
            // third are both read, so exactly two flags throw. "Y,N,Y" gives true, false, true,
            // and "N" leaves the other two false.
            string sFunctionEnable = aYZ[2].Trim();
            bool bTradeinVehicle = (sFunctionEnable.Split(',')[0].Equals("Y") ? true:false);
            bool bTradeinCP = false;
            bool bOnlyLDCP =  false ;
            if(sFunctionEnable.Split(',').Length > 1 )
            {
                bTradeinCP = (sFunctionEnable.Split(',')[1].Equals("Y") ? true : false);
                bOnlyLDCP = (sFunctionEnable.Split(',')[2].Equals("Y") ? true : false);
            }
            string sMessage = "";

            // With a JMBGS value entered, it is written first through UpdateJMBGS, and PLTJ_BJDYZ
            // then receives "" where the other branch passes the category's XLXSBJFL_JMBGSYZID.
            if (!this.txtPLSZJMBGS.Value.Equals(""))
            {
                XLBJDUtils.UpdateJMBGS(sBJDID,sBJDXHList,this.txtPLSZJMBGS.Value);

                PLTJ_BJDYZ(sBJDXHList, 0, sBJDID, sYZID, dYZSZ, bTLCP, sTGSCLIDList, sTDTGSCLID, dCPDJ, sLDTGSCLID, dTLJ,
                                    bTradeinVehicle, bTradeinCP, bOnlyLDCP, "", CurSession.UserId, CurSession.UserName, base.GetOption("BJU002"), base.GetOption("BJU003"), ref sMessage);
            }
            else
            {
                PLTJ_BJDYZ(sBJDXHList, 0, sBJDID, sYZID, dYZSZ, bTLCP, sTGSCLIDList, sTDTGSCLID, dCPDJ, sLDTGSCLID, dTLJ,
                                    bTradeinVehicle, bTradeinCP, bOnlyLDCP, bjflxx.XLXSBJFL_JMBGSYZID, CurSession.UserId, CurSession.UserName, base.GetOption("BJU002"), base.GetOption("BJU003"), ref sMessage);
            }
            // A message does not stop the grid refresh that follows.
            if (!sMessage.Equals(""))
            {
                base.ShowMessage(sMessage);
            }
            this.btnOnlyRefresh_Click(null, null);
        }
        /// <summary>
        /// Applies a quantity change to all rows or to the checked rows, delegating the
        /// recalculation to XLBJDCalcUtils.CalcWithBJSLChange.
        /// </summary>
        protected void btnRefreshBJSL_Click(object sender, EventArgs e)
        {
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());

            string sBJDID = this.txtBJDID.Text.Trim();
            string sBJFLID = this.CategoryCombo.SelectedValue.Trim();

            // txtBJSL is "quantity|XJYK,WGCP,JXBGCP", and all three Y/N flags must be
            // present.
            string sBJSL_JJ = this.txtBJSL.Value.Trim();
            // For "100|Y,N,N", sBJSL is "100", bXJYK is true and bWGCP and bJXBGCP are false. A
            // value without '|' or with fewer than three flags throws IndexOutOfRangeException.
            string sBJSL = sBJSL_JJ.Split('|')[0];
            string sBTJJ = this.txtBJSL.Value.Trim().Split('|')[1];
            bool bXJYK = (sBTJJ.Split(',')[0].Equals("Y") ? true : false);
            bool bWGCP = (sBTJJ.Split(',')[1].Equals("Y") ? true : false);
            bool bJXBGCP = (sBTJJ.Split(',')[2].Equals("Y") ? true : false);

            string sBJJCLLX = bjflxx.XLXSBJFL_BJJCLLX;//报价单价处理类型
            string sLJJCLLX = bjflxx.XLXSBJFL_LJJCLLX;//零件单价处理类型

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(database);

            string sBJDXHList = "";

            if (this.txtPLSZAll.Value.Trim().Equals("N"))
            {
                // In selected mode it returns when the grid has no checkboxes or nothing is
                // checked. Unlike the factor path, "" and "0" XH values are not filtered out of
                // the list.
                if (!this.grdQuotationItems.CheckBox || String.IsNullOrEmpty(this.grdQuotationItems.CheckedRows))
                {
                    return;
                }
                string sTemp = this.grdQuotationItems.CheckedRows;
                string[] aTemp = sTemp.Split(',');

                for (int i = 0; i < aTemp.Length; i++)
                {
                    int iTemp = CMISproConvert.StrToInt(aTemp[i].Trim());
                    string sValue = this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", iTemp);
                   
                    sBJDXHList += sValue + ",";
                }
                sBJDXHList = sBJDXHList.TrimEnd(',');
            }

            string sMessage = "";
            // The quantity text is converted with StrToFloat, and the shared database and
            // SqlBuilder are handed to the calculation.
            XLBJDCalcUtils.CalcWithBJSLChange(database, SQL, CMISproConvert.StrToFloat(sBJSL), sBJDID, 0, sBJDXHList, bXJYK, bWGCP, bJXBGCP, base.GetOption("BJU002"), base.GetOption("BJU003"), CurSession.UserId, CurSession.UserName, ref sMessage);
            if (!sMessage.Equals(""))
            {
                base.ShowMessage(sMessage);
            }
            this.btnOnlyRefresh_Click(null, null);
        }
        /// <summary>
        /// Adds the entered amount to XLXSBJDMX_JGBBJ on the matched rows, stamps the change time
        /// and the JGBBJTZ flag, recalculates, and then marks the same filter's rows with BJTJCZ
        /// 'JGBBJTZ'.
        /// </summary>
        protected void btnRefreshJGBBJTZ_Click(object sender, EventArgs e)
        {
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());

            string sBJDID = this.txtBJDID.Text.Trim();
            string sBJFLID = this.CategoryCombo.SelectedValue.Trim();

            // txtJGBBJTZ is "amount|XJYK,WGCP,JXBGCP", and all three Y/N flags must be
            // present.
            string sBJSL_JJ = this.txtJGBBJTZ.Value.Trim();
            string sBJSL = sBJSL_JJ.Split('|')[0];
            string sBTJJ = this.txtJGBBJTZ.Value.Trim().Split('|')[1];
            bool bXJYK = (sBTJJ.Split(',')[0].Equals("Y") ? true : false);
            bool bWGCP = (sBTJJ.Split(',')[1].Equals("Y") ? true : false);
            bool bJXBGCP = (sBTJJ.Split(',')[2].Equals("Y") ? true : false);

            string sBJJCLLX = bjflxx.XLXSBJFL_BJJCLLX;//报价单价处理类型
            string sLJJCLLX = bjflxx.XLXSBJFL_LJJCLLX;//零件单价处理类型

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(database);

            string sBJDXHList = "";

            if (this.txtPLSZAll.Value.Trim().Equals("N"))
            {
                if (!this.grdQuotationItems.CheckBox || String.IsNullOrEmpty(this.grdQuotationItems.CheckedRows))
                {
                    return;
                }
                string sTemp = this.grdQuotationItems.CheckedRows;
                string[] aTemp = sTemp.Split(',');

                for (int i = 0; i < aTemp.Length; i++)
                {
                    int iTemp = CMISproConvert.StrToInt(aTemp[i].Trim());
                    string sValue = this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", iTemp);

                    sBJDXHList += sValue + ",";
                }
                sBJDXHList = sBJDXHList.TrimEnd(',');
            }

            SQL.Clear();
            // The amount is added to the existing value, so a base price of 50 with "-5" becomes
            // 45. XH>=0 with start 0 keeps every row of the quotation before the optional XH list
            // applies.
            SQL.Add(" UPDATE XLXSBJDMX SET XLXSBJDMX_JGBBJ=:pJGBBJ + XLXSBJDMX_JGBBJ,XLXSBJDMX_JGBBJGXSJ=:pJGBBJGXSJ,XLXSBJDMX_JGBBJTZ='Y' ");
            SQL.Add("  where XLXSBJDMX_BJDID=:pBJDID");
            SQL.Add("    and XLXSBJDMX_XH>=:pstartBJDXH");
            if (!sBJDXHList.Equals(""))
                SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
            // XJYK keeps only rows whose base price is nonzero before the update. WGCP keeps only
            // WGCPBZ='Y' and JXBGCP keeps only the rest, so setting both matches no row.
            if (bXJYK) SQL.Add(" and XLXSBJDMX_JGBBJ<>0.0");
            if (bWGCP) SQL.Add(" and XLXSBJDMX_WGCPBZ='Y'");
            if (bJXBGCP) SQL.Add(" and XLXSBJDMX_WGCPBZ<>'Y' ");

            SQL.ParamByName("pJGBBJ").Value = CMISproConvert.StrToFloat(sBJSL);
            SQL.ParamByName("pJGBBJGXSJ").Value = MISproUtils.GetServerTime();
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pstartBJDXH").Value = 0;

            database.ExecSQL(SQL);

            string sMessage = "";
            // Runs after the UPDATE so the recalculation reads the adjusted base prices.
            XLBJDCalcUtils.CalcAfterBJDYZZChange(database, SQL, sBJDID, 1, sBJDXHList, bXJYK, bWGCP, bJXBGCP, "", DateTime.MinValue, base.GetOption("BJU002"), base.GetOption("BJU003"), CurSession.UserId, CurSession.UserName, ref sMessage);
            
            if (!sMessage.Equals(""))
            {
                base.ShowMessage(sMessage);
            }

            // This UPDATE rebuilds the same filter, but the XJYK test now sees the adjusted value:
            // a row at 5 adjusted by -5 reaches 0 and is not marked.
            SQL.Clear();
            SQL.Add(" UPDATE XLXSBJDMX SET XLXSBJDMX_BJTJCZ='JGBBJTZ' ");
            SQL.Add("  where XLXSBJDMX_BJDID=:pBJDID");
            SQL.Add("    and XLXSBJDMX_XH>=:pstartBJDXH");
            if (!sBJDXHList.Equals(""))
                SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
            if (bXJYK) SQL.Add(" and XLXSBJDMX_JGBBJ<>0.0");
            if (bWGCP) SQL.Add(" and XLXSBJDMX_WGCPBZ='Y'");
            if (bJXBGCP) SQL.Add(" and XLXSBJDMX_WGCPBZ<>'Y' ");

            SQL.ParamByName("pJGBBJ").Value = CMISproConvert.StrToFloat(sBJSL);
            SQL.ParamByName("pJGBBJGXSJ").Value = MISproUtils.GetServerTime();
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pstartBJDXH").Value = 0;

            database.ExecSQL(SQL);
            
            this.btnOnlyRefresh_Click(null, null);
        }
        /// <summary>
        /// Clears XLXSBJDMX_JGBBJ to zero on the matched rows, recalculates, and marks the cleared
        /// rows with BJTJCZ 'JGBBJTZ'.
        /// </summary>
        protected void btnRefreshJGBBJSC_Click(object sender, EventArgs e)
        {
            ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());

            string sBJDID = this.txtBJDID.Text.Trim();
            string sBJFLID = this.CategoryCombo.SelectedValue.Trim();

            // Index 1 of the split must exist, so txtJGBBJTZ still needs the "amount|flags" shape
            // even though the amount is unused.
            string sBJSL_JJ = this.txtJGBBJTZ.Value.Trim();
            string sBTJJ = sBJSL_JJ.Split('|')[1];
            bool bXJYK = (sBTJJ.Split(',')[0].Equals("Y") ? true : false);
            bool bWGCP = (sBTJJ.Split(',')[1].Equals("Y") ? true : false);
            bool bJXBGCP = (sBTJJ.Split(',')[2].Equals("Y") ? true : false);

            string sBJJCLLX = bjflxx.XLXSBJFL_BJJCLLX;//报价单价处理类型
            string sLJJCLLX = bjflxx.XLXSBJFL_LJJCLLX;//零件单价处理类型

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(database);

            string sBJDXHList = "";

            if (this.txtPLSZAll.Value.Trim().Equals("N"))
            {
                if (!this.grdQuotationItems.CheckBox || String.IsNullOrEmpty(this.grdQuotationItems.CheckedRows))
                {
                    return;
                }
                string sTemp = this.grdQuotationItems.CheckedRows;
                string[] aTemp = sTemp.Split(',');

                for (int i = 0; i < aTemp.Length; i++)
                {
                    int iTemp = CMISproConvert.StrToInt(aTemp[i].Trim());
                    string sValue = this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", iTemp);

                    sBJDXHList += sValue + ",";
                }
                sBJDXHList = sBJDXHList.TrimEnd(',');
            }

            SQL.Clear();
            // Unlike the adjustment, this sets the base price to zero. Only the flag part of
            // txtJGBBJTZ is read, and the amount part is ignored.
            SQL.Add(" UPDATE XLXSBJDMX SET XLXSBJDMX_JGBBJ=0.0,XLXSBJDMX_JGBBJGXSJ=:pJGBBJGXSJ,XLXSBJDMX_JGBBJTZ='Y' ");
            SQL.Add("  where XLXSBJDMX_BJDID=:pBJDID");
            SQL.Add("    and XLXSBJDMX_XH>=:pstartBJDXH");
            if (!sBJDXHList.Equals(""))
                SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
            // With XJYK, only rows whose base price was nonzero before clearing are zeroed and
            // stamped.
            if (bXJYK) SQL.Add(" and XLXSBJDMX_JGBBJ<>0.0");
            if (bWGCP) SQL.Add(" and XLXSBJDMX_WGCPBZ='Y'");
            if (bJXBGCP) SQL.Add(" and XLXSBJDMX_WGCPBZ<>'Y' ");

            // One server time is captured and used in both UPDATEs, so the second can match the
            // rows stamped by the first.
            var dtJGBBJGXSJ = MISproUtils.GetServerTime();
            SQL.ParamByName("pJGBBJGXSJ").Value = dtJGBBJGXSJ;
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pstartBJDXH").Value = 0;

            database.ExecSQL(SQL);

            string sMessage = "";
            XLBJDCalcUtils.CalcAfterBJDYZZChange(database, SQL, sBJDID, 1, sBJDXHList, bXJYK, bWGCP, bJXBGCP, "", DateTime.MinValue, base.GetOption("BJU002"), base.GetOption("BJU003"), CurSession.UserId, CurSession.UserName, ref sMessage);
            
            if (!sMessage.Equals(""))
            {
                base.ShowMessage(sMessage);
            }

            SQL.Clear();
            SQL.Add(" UPDATE XLXSBJDMX SET XLXSBJDMX_BJTJCZ='JGBBJTZ' ");
            SQL.Add("  where XLXSBJDMX_BJDID=:pBJDID");
            SQL.Add("    and XLXSBJDMX_XH>=:pstartBJDXH");
            if (!sBJDXHList.Equals(""))
                SQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sBJDXHList));
            // Because the first UPDATE left XJYK rows at 0.0 with this exact stamp, a row cleared
            // in this click matches here, while a row that was already 0 and excluded above
            // carries a different stamp and is skipped.
            if (bXJYK) SQL.Add(" and XLXSBJDMX_JGBBJ=0.0 and XLXSBJDMX_JGBBJGXSJ=:pJGBBJGXSJ");
            if (bWGCP) SQL.Add(" and XLXSBJDMX_WGCPBZ='Y'");
            if (bJXBGCP) SQL.Add(" and XLXSBJDMX_WGCPBZ<>'Y' ");

            SQL.ParamByName("pJGBBJGXSJ").Value = dtJGBBJGXSJ;
            SQL.ParamByName("pBJDID").Value = sBJDID;
            SQL.ParamByName("pstartBJDXH").Value = 0;

            database.ExecSQL(SQL);

            // The grid is redrawn after both UPDATEs and the recalculation.
            this.btnOnlyRefresh_Click(null, null);
        }
    }
}
