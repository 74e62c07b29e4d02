/*
 * Handles button clicks on the cable quotation bill page: it opens the wholesale policy and
 * wholesale price dialogs, fills memo text, refreshes payment-term choices, and looks up copper
 * and aluminium prices by quotation date. Both wholesale handlers share one guard on the selected
 * grid row: a length unit and a nonzero quantity. After it they open module 100860080 with the
 * bill id, row XH and category parameters. GetTLJByRQ is the central lookup. It reads XLXSCLHQ
 * quotes for the category's T and L materials and returns price and WHSJ strings, which
 * btnRefTLJ_Click writes into txtTJ and txtLJ.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_WORKFLOW;
using BraraRia.N_WORKFLOW.Utils;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Models;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// 批发政策
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPFZP_Click(object sender, EventArgs e)
        {
            // The category record is needed only for its XTCPBJYZ value, which is forwarded to the
            // dialog.
            ComponentCategoryInfo oBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            Dictionary<string, double> oLenJLDW = XLBJDUtils.GetLenJLDWTD();
            // Despite its name, sBJSL holds the row's unit of measure, upper-cased so that "km"
            // compares equal to "KM"; dBJSL holds the quoted quantity.
            string sBJSL = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_JLDW", grdQuotationItems._SelectedIndex).ToUpper();
            double dBJSL = CMISproConvert.StrToFloat(grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJSL", grdQuotationItems._SelectedIndex));
            
            // The unit must be M, KM, 米, 千米 or a key of the GetLenJLDWTD dictionary, and the
            // quantity must not be 0. For example, unit "km" with quantity 500 passes, while unit
            // "KG" or quantity "0" leaves the handler without doing anything.
            if ((sBJSL.Equals("M") || sBJSL.Equals("KM") || sBJSL.Equals("米") || sBJSL.Equals("千米") || oLenJLDW.ContainsKey(sBJSL)) && dBJSL != 0)
            {
                // The policy record is looked up from the id typed in txtPFYZID. An empty
                // XLXSTZYZ_YZID on the result is treated as no policy found, and no dialog opens.
                AdjustFactorInfo oYZXX = XLBJDUtils.GetYZXXByYZID(txtPFYZID.Text.Trim());//政策
                if (!string.IsNullOrEmpty(oYZXX.XLXSTZYZ_YZID))
                {
                    string sYZMC = oYZXX.XLXSTZYZ_YZMC.Trim();
                    TPageParams oParams = new TPageParams();
                    oParams.UrlPath = "BJPF_ZPList.aspx";
                    oParams.AddString("XLXSBJDMX_BJDID", txtBJDID.Text.Trim());
                    oParams.AddString("XLXSBJDMX_XH", grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", grdQuotationItems._SelectedIndex));
                    oParams.AddString("YZID", txtPFYZID.Text.Trim());
                    oParams.AddString("YZMC", sYZMC);
                    oParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
                    oParams.AddString("XTCPBJYZ", oBJFLXX.XLXSBJFL_XTCPBJYZ);
                    // CPQYYF is computed per row from the bill id and the selected row's XH
                    // through GetPrepaymentFlag.
                    oParams.AddString("CPQYYF", GetPrepaymentFlag(txtBJDID.Text.Trim(),grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", grdQuotationItems._SelectedIndex)));
                    // ENABLED is Y when lblZJE is enabled and N otherwise, so the dialog receives
                    // the page's current editability.
                    if (lblZJE.Enabled) oParams.AddString("ENABLED", "Y"); else oParams.AddString("ENABLED", "N");
                    // Opens module 100860080 with these parameters and the client id of
                    // btnRefreshCLHQTZ.
                    OpenFuncModuleDialog(100860080, oParams, btnRefreshCLHQTZ.ClientID);
                }
            }
        }

        /// <summary>
        /// 批发价格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnPFJE_Click(object sender, EventArgs e)
        {
            ComponentCategoryInfo oBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            Dictionary<string, double> oLenJLDW = XLBJDUtils.GetLenJLDWTD();
            string sBJSL = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_JLDW", grdQuotationItems._SelectedIndex).ToUpper();
            double dBJSL = CMISproConvert.StrToFloat(grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJSL", grdQuotationItems._SelectedIndex));

            // This is the same unit and quantity guard as btnPFZP_Click. Unlike that handler, no
            // txtPFYZID lookup is required before opening.
            if ((sBJSL.Equals("M") || sBJSL.Equals("KM") || sBJSL.Equals("米") || sBJSL.Equals("千米") || oLenJLDW.ContainsKey(sBJSL)) && dBJSL != 0)
            {
                TPageParams oParams = new TPageParams();
                oParams.UrlPath = "BJPF_ZPList.aspx";
                oParams.AddString("XLXSBJDMX_BJDID", txtBJDID.Text.Trim());
                oParams.AddString("XLXSBJDMX_XH", grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", grdQuotationItems._SelectedIndex));
                // YZID and YZMC are sent empty, so the same BJPF_ZPList.aspx list opens without a
                // policy selected.
                oParams.AddString("YZID", "");
                oParams.AddString("YZMC", "");
                oParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
                oParams.AddString("XTCPBJYZ", oBJFLXX.XLXSBJFL_XTCPBJYZ);
                oParams.AddString("CPQYYF", GetPrepaymentFlag(txtBJDID.Text.Trim(), grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", grdQuotationItems._SelectedIndex)));
                if (lblZJE.Enabled) oParams.AddString("ENABLED", "Y"); else oParams.AddString("ENABLED", "N");
                OpenFuncModuleDialog(100860080, oParams, btnRefreshCLHQTZ.ClientID);
            }
        }

        /// <summary>
        /// 本单备忘是否要更换为富文本控件显示.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnZDBZ_Click(object sender, EventArgs e)
        {            
            // Only the exact value "Y" in txtIsWebCtrl selects OpenBB; any other value, including
            // empty, goes to OpenFZDRXInfo.
            if (txtIsWebCtrl.Value.Equals("Y"))
            {
                OpenBB();
            }
            else
            {
                OpenFZDRXInfo();
            }
        }

        /// <summary>
        /// 本单显示附件信息.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnShowFJXX_Click(object sender, EventArgs e)
        {
            // bZDXSFJXX is cleared before toggling, so each click flips ShowFJXX between true and
            // false.
            bZDXSFJXX = false;
            if (ShowFJXX)
                ShowFJXX = false;
            else
                ShowFJXX = true;
        }

        /// <summary>
        /// 罗列运输单选备忘对象.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCODECLASS_Click(object sender, EventArgs e)
        {
            // An empty txtZDM means nothing is looked up.
            if (!txtZDM.Value.Equals(""))
            {
                TDatabase oDB = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder oTSQL = new SqlBuilder(oDB);
                oTSQL.Add("select XLXSBJSM_ZDM,XLXSBJSM_SMID,XLXSBJSM_SMNR  ");
                oTSQL.Add("   from XLXSBJSM ");
                // Both ZDM and SMID must match. Only the first returned row is used.
                oTSQL.Add("   where 1=1 and XLXSBJSM_ZDM = :pXLXSBJSM_ZDM and XLXSBJSM_SMID = :pXLXSBJSM_SMID ");
                oTSQL.ParamByName("pXLXSBJSM_ZDM").Value = txtZDM.Value.Trim();
                oTSQL.ParamByName("pXLXSBJSM_SMID").Value = txtSMID.Value.Trim();

                DataSet oDS = oDB.OpenDataSet(oTSQL);
                if (oDS.Tables[0].Rows.Count > 0)
                {
                    // Only ZDM values BZ and FKSM write text, into txtBZ and txtFKSM respectively.
                    // Any other matching ZDM still refreshes the form area but changes no field.
                    if (txtZDM.Value.Equals("BZ"))
                    {
                        txtBZ.Text = oDS.Tables[0].Rows[0]["XLXSBJSM_SMNR"].ToString().Trim();
                    }
                    else if (txtZDM.Value.Equals("FKSM"))
                    {
                        txtFKSM.Text = oDS.Tables[0].Rows[0]["XLXSBJSM_SMNR"].ToString().Trim();
                    }
                    FormAreaUpdate();
                }
            }
        }

        protected void btnRefreshYZZCheck_Click(object sender, EventArgs e)
        {
            // The page is refreshed first, so the consistency check and the auto-analysis below
            // work on freshly loaded data.
            btnOnlyRefresh_Click(null, null);
            ComponentCategoryInfo BJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            // A category whose XTCPBJYZ is "N" skips the same-product price check entirely.
            if (!BJFLXX.XLXSBJFL_XTCPBJYZ.Trim().Equals("N"))
            {
                string sBJDID = txtBJDID.Text.Trim();
                string sXLBJIndexList = "";
                //检查相同报价价格
                XLBJD_BDOBill.JudgeDifBJCP(sBJDID, GetOption("BJU003"), ref sXLBJIndexList, BJFLXX.XLXSBJFL_XTCPBJYZ.Trim());
                if (!sXLBJIndexList.Equals(""))
                {
                    // The message names the compared quantity with BJBM, falling back to "报价" when
                    // BJBM is empty.
                    sXLBJIndexList = string.Format("显示序号为【" + sXLBJIndexList +
                         "】的相同报价产品的{0}不同！",
                          BJFLXX.XLXSBJFL_BJBM.Equals("") ? "报价" : BJFLXX.XLXSBJFL_BJBM);
                    ShowMessage(sXLBJIndexList);
                }
            }

            // Auto analysis runs only when configuration 100860068 has AutoField set to "Y".
            BidFormConfig oPZXX = XLBJDUtils.GetQuotationConfig(100860068);
            TDatabase oDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder oTSQL = new SqlBuilder(oDB);
            
            if (oPZXX.AutoField == "Y")
            {
                oTSQL.Clear();
                // isnull maps a NULL XLXSBJD_ZDQRRGH to ' ', so the row is returned only when that
                // field is NULL or blank. btnZDFX_Click therefore runs only while no ZDQRRGH value
                // has been recorded.
                oTSQL.Add("select XLXSBJD_ZDQRRGH from XLXSBJD where XLXSBJD_BJDID = :pBJDID and isnull(XLXSBJD_ZDQRRGH,' ') = ' ' ");
                oTSQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                DataSet dsTLA = oDB.OpenDataSet(oTSQL);
                if (dsTLA.Tables[0].Rows.Count > 0)
                {
                    btnZDFX_Click(null, null);
                }
            }
        }
        /// <summary>
        /// 刷新付款期限
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnRefreshFKQXTJB_Click(object sender, EventArgs e)
        {
            // Fills cbxFKQXNR with non-blank FKQXNR values used as both ID and NAME. A value is
            // kept only when its JGBID and YZID match an XLXSTZYZ row with MXBH 'BJD' whose YZID
            // is linked to the selected category in XLXSBJFLYZ. The category value is embedded in
            // the SQL with single quotes doubled.
            TComboBox.SetComboBox("DBERP", cbxFKQXNR, " select XLXSBJDYZZ8_FKQXNR as ID,XLXSBJDYZZ8_FKQXNR as NAME from XLXSBJDYZZ8 where XLXSBJDYZZ8_FKQXNR<>' '  and exists ( select 1 from XLXSTZYZ where XLXSBJDYZZ8_JGBID = XLXSTZYZ_JGBID and XLXSTZYZ_YZID = XLXSBJDYZZ8_YZID and XLXSTZYZ_MXBH ='BJD' "
                          + " and exists ( select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID = '"+ CategoryCombo.SelectedValue.Trim().Replace("'", "''") +"'"
                          + " and XLXSBJFLYZ_YZID = XLXSTZYZ_YZID )) order by ID", true);
            FormAreaUpdate();
        }
        //设置报价日期，根据查看表设置铜铝价
        protected void lblTJ_Click(object sender, EventArgs e)
        {
            ComponentCategoryInfo oBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());
            // The dialog receives the bill, the category, the tax flag, the current TJ and LJ
            // values, the price-table fields and many category settings. It also receives the
            // client ids of btnRefreshCLHQTZ and txtNEWBJDID.
            TPageParams oParams = new TPageParams();
            oParams.UrlPath = "XLBJD_TLJInfo.aspx";
            oParams.AddString("BJDID", txtBJDID.Text.Trim());
            oParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
            oParams.AddString("HSBZ", TaxInclusiveCheck.Checked ? "Y" : "N");
            oParams.AddString("TBJCLID", oBJFLXX.XLXSBJFL_TBJCLID);
            oParams.AddString("LBJCLID", oBJFLXX.XLXSBJFL_LBJCLID);
            oParams.AddString("TJ", txtTJ.Value.ToString());
            oParams.AddString("LJ", txtLJ.Value.ToString());
            oParams.AddString("JGBID", cbxJGBID.SelectedValue.Trim());
            oParams.AddString("JGBTJYS", txtJGBTJYS.Text.Trim());
            oParams.AddString("MXBH", oBJFLXX.XLXSBJFL_MXBH);
            oParams.AddString("JGBIDS", txtJGBIDS.Text.Trim());
            oParams.AddString("JSBLFS", txtJSBLFS.Text.Trim());
            oParams.AddString("JCLLX", oBJFLXX.XLXSBJFL_BJJCLLX);
            oParams.AddString("LJJCLLX", oBJFLXX.XLXSBJFL_LJJCLLX);
            oParams.AddString("BJLJJCLLX", oBJFLXX.XLXSBJFL_BJLJJCLLX);
            oParams.AddString("CPBJMRXSWS", oBJFLXX.XLXSBJFL_CPBJMRXSWS);
            oParams.AddString("GYSID", cbxGYSID.SelectedValue.Trim());
            oParams.AddString("ZDXJJCLLX", oBJFLXX.XLXSBJFL_ZDXJJCLLX);
            oParams.AddString("YFWLID", oBJFLXX.XLXSBJFL_YFWLID);
            oParams.AddString("BJHYF", oBJFLXX.XLXSBJFL_BJHYF);
            oParams.AddString("JYF", oBJFLXX.XLXSBJFL_JYF);
            oParams.AddString("YSJDID", cbxYSJDID.SelectedValue.Trim());
            oParams.AddString("btnRefreshCLHQTZ", btnRefreshCLHQTZ.ClientID);
            oParams.AddString("txtNEWBJDID", txtNEWBJDID.ClientID);
            oParams.AddString("BJDHQLY", oBJFLXX.XLXSBJFL_BJDHQLY);
            oParams.AddString("BJRQ", datQuotationDate.Text.Trim());            
            OpenDialog(oParams);
        }

        protected void lblJGBID_Click(object sender, EventArgs e)
        {
            // The price-table dialog opens only while txtTJ is hidden; when the copper price box
            // is visible, the click does nothing.
            if (txtTJ.Visible) return;
            TPageParams oParams = new TPageParams();
            oParams.UrlPath = "XLBJD_JGMLXZ.aspx";
            oParams.AddString("BJDID", txtBJDID.Text.Trim());
            oParams.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
            oParams.AddString("HSBZ", TaxInclusiveCheck.Checked ? "Y" : "N");
            oParams.AddString("BJRQ", datQuotationDate.Text.Trim());
            oParams.AddString("XSQYID", cbxXSQYID.SelectedValue.Trim());
            OpenDialogClickBtn(oParams, btnRefreshCLHQTZ.ClientID);
        }

        /// <summary>
        /// 按照报价日期取得铜铝价
        /// </summary>
        /// <param name="sRQ"></param>
        /// <param name="sBJFLID"></param>
        /// <param name="bHSBZ"></param>
        /// <param name="sJGBID">价格表</param>
        /// <returns></returns>
        public static Dictionary<string, string> GetTLJByRQ(string sRQ, string sBJFLID, bool bHSBZ,string sJGBID)
        {
            // All four keys are pre-seeded with "", so callers can index TJ, LJ, TJWHSJ and LJWHSJ
            // directly. A material with no matching quote keeps "".
            Dictionary<string, string> sTLJ = new Dictionary<string, string>();
            sTLJ.Add("TJ", "");
            sTLJ.Add("LJ", "");
            sTLJ.Add("TJWHSJ", "");
            sTLJ.Add("LJWHSJ", "");

            TDatabase oDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder oTSQL = new SqlBuilder(oDB);
            // The first branch is taken when the category has MXBH JGE, or has MXBH JGB with
            // BJDHQLY '2', or when sJGBID is exactly "ZZZZZZZZ". In that branch only ZZZZZZZZ
            // quotes are read.
            if (CMISproDataBase.ExistsRecord("DBERP", "SELECT 1 FROM XLXSBJFL WHERE (XLXSBJFL_MXBH = 'JGE' OR (XLXSBJFL_MXBH = 'JGB' AND XLXSBJFL_BJDHQLY = '2')) AND XLXSBJFL_BJFLID = '" + (sBJFLID ?? "").Replace("'", "''") + "'") || sJGBID.Equals("ZZZZZZZZ"))
            {
                // For each of the category's TBJCLID and LBJCLID, this takes the quote whose YXQS
                // is the latest one not after sRQ, provided YXQZ is NULL or not before sRQ. If two
                // quotes start before sRQ, the later start wins.
                oTSQL.Add(" select XLXSCLHQ_BJCLID,TL,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WHSJ ");
                oTSQL.Add(" from XLXSCLHQ, ");
                oTSQL.Add(" ( ");
                oTSQL.Add(" select XLXSCLHQ_BJCLID as BJCLID, ");
                // TL tags a row 'T' when its material is the category's TBJCLID and 'L' when it is
                // LBJCLID. Rows tagged ' ' are ignored by the loop below.
                oTSQL.Add("   case when XLXSCLHQ_BJCLID=XLXSBJFL_TBJCLID then 'T' when XLXSCLHQ_BJCLID=XLXSBJFL_LBJCLID then 'L' else ' ' end as TL,");
                oTSQL.Add("   max(XLXSCLHQ_YXQS) as maxYXQS");
                oTSQL.Add(" from XLXSCLHQ,XLXSBJFL ");
                oTSQL.Add(" where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                oTSQL.Add("   and XLXSBJFL_BJFLID=:pBJFLID");
                oTSQL.Add("   and (XLXSCLHQ_BJCLID=XLXSBJFL_TBJCLID or XLXSCLHQ_BJCLID=XLXSBJFL_LBJCLID)");
                oTSQL.Add(" and XLXSCLHQ_YXQS<=:pRQ and (XLXSCLHQ_YXQZ is null or XLXSCLHQ_YXQZ>=:pRQ) ");
                oTSQL.Add(" group by XLXSCLHQ_BJCLID,XLXSBJFL_TBJCLID,XLXSBJFL_LBJCLID ");
                oTSQL.Add(" ) b ");
                oTSQL.Add(" where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                oTSQL.Add(" and XLXSCLHQ_BJCLID=BJCLID ");
                oTSQL.Add(" and XLXSCLHQ_YXQS=maxYXQS ");
                oTSQL.Add(" order by XLXSCLHQ_BJCLID");
                oTSQL.ParamByName("pBJFLID").Value = sBJFLID;
                oTSQL.ParamByName("pRQ").Value = sRQ;
            }
            else
            {
                // In the mixed case, materials listed in XLXSBJFLBJRHQCL for the category take the
                // latest valid ZZZZZZZZ quote, chosen by date as in the first branch.
                oTSQL.Add("    select XLXSCLHQ_BJCLID,TL,XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WHSJ ");
                oTSQL.Add("     from XLXSCLHQ,");
                //先取通用行情
                oTSQL.Add("     (");
                oTSQL.Add("      select XLXSCLHQ_BJCLID as BJCLID,");
                oTSQL.Add("       case when XLXSCLHQ_BJCLID=XLXSBJFL_TBJCLID then 'T' when XLXSCLHQ_BJCLID=XLXSBJFL_LBJCLID then 'L' else ' ' end as TL,");
                oTSQL.Add("             max(XLXSCLHQ_YXQS)as maxYXQS");
                oTSQL.Add("      from XLXSCLHQ,XLXSBJCL,XLXSBJFL");
                oTSQL.Add("      where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                oTSQL.Add("        and XLXSBJFL_BJFLID=:pBJFLID");
                oTSQL.Add("        and (XLXSCLHQ_BJCLID=XLXSBJFL_TBJCLID or XLXSCLHQ_BJCLID=XLXSBJFL_LBJCLID)");
                oTSQL.Add("        and XLXSCLHQ_YXQS<=:pBJRQ");
                oTSQL.Add("        and (XLXSCLHQ_YXQZ>=:pBJRQ or XLXSCLHQ_YXQZ is null)");
                oTSQL.Add("        and XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID");
                oTSQL.Add("        and exists(select 1 from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID=:pBJFLID and XLXSBJFLBJRHQCL_BJCLID=XLXSBJCL_BJCLID)");
                oTSQL.Add("      group by XLXSCLHQ_BJCLID,XLXSBJFL_TBJCLID,XLXSBJFL_LBJCLID ");
                oTSQL.Add("     ) x");
                oTSQL.Add("     where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                oTSQL.Add("       and XLXSCLHQ_BJCLID=BJCLID");
                oTSQL.Add("       and XLXSCLHQ_YXQS=maxYXQS");

                // Materials not listed in XLXSBJFLBJRHQCL take their rows from the sJGBID price
                // table instead, with no date filter applied to that part.
                oTSQL.Add(" union all ");

                oTSQL.Add("    select XLXSCLHQ_BJCLID, ");
                oTSQL.Add("       case when XLXSCLHQ_BJCLID=XLXSBJFL_TBJCLID then 'T' when XLXSCLHQ_BJCLID=XLXSBJFL_LBJCLID then 'L' else ' ' end as TL,");
                oTSQL.Add("    XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WHSJ ");
                oTSQL.Add("     from XLXSCLHQ,XLXSBJCL,XLXSBJFL");
                oTSQL.Add("     where XLXSCLHQ_JGBID<>'ZZZZZZZZ'");
                oTSQL.Add("       and XLXSCLHQ_JGBID=:pJGBID");
                oTSQL.Add("       and XLXSBJFL_BJFLID=:pBJFLID");
                oTSQL.Add("       and (XLXSCLHQ_BJCLID=XLXSBJFL_TBJCLID or XLXSCLHQ_BJCLID=XLXSBJFL_LBJCLID)");
                oTSQL.Add("       and XLXSBJCL_BJCLID=XLXSCLHQ_BJCLID");
                oTSQL.Add("       and not exists(select 1 from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID=:pBJFLID and XLXSBJFLBJRHQCL_BJCLID=XLXSBJCL_BJCLID)");

                oTSQL.ParamByName("pBJFLID").Value = sBJFLID;
                oTSQL.ParamByName("pBJRQ").Value = sRQ;
                oTSQL.ParamByName("pJGBID").Value = sJGBID;
            }

            DataSet oDS = oDB.OpenDataSet(oTSQL);

            // Rows are applied in order, so when several rows carry the same TL tag, the last one
            // overwrites earlier values.
            for (int i = 0; i < oDS.Tables[0].Rows.Count; i++)
            {
                if (oDS.Tables[0].Rows[i]["TL"].ToString().Trim().Equals("T"))
                {
                    sTLJ["TJWHSJ"] = oDS.Tables[0].Rows[i]["XLXSCLHQ_WHSJ"].ToString().Trim();
                    // With bHSBZ false the untaxed WSJG price is used; with true the tax-inclusive
                    // HSJG price is used. WHSJ is copied either way.
                    if (!bHSBZ)//去税标志
                        sTLJ["TJ"] = oDS.Tables[0].Rows[i]["XLXSCLHQ_WSJG"].ToString().Trim();
                    else
                        sTLJ["TJ"] = oDS.Tables[0].Rows[i]["XLXSCLHQ_HSJG"].ToString().Trim();
                }
                if (oDS.Tables[0].Rows[i]["TL"].ToString().Trim().Equals("L"))
                {
                    sTLJ["LJWHSJ"] = oDS.Tables[0].Rows[i]["XLXSCLHQ_WHSJ"].ToString().Trim();
                    if (!bHSBZ)//去税标志
                        sTLJ["LJ"] = oDS.Tables[0].Rows[i]["XLXSCLHQ_WSJG"].ToString().Trim();
                    else
                        sTLJ["LJ"] = oDS.Tables[0].Rows[i]["XLXSCLHQ_HSJG"].ToString().Trim();
                }
            }

            return sTLJ;
        }

        /// <summary>
        /// Passing "ZZZZZZZZ" as sJGBID always forces the first branch through the Equals check,
        /// whatever the category settings are.
        /// </summary>
        public static Dictionary<string, string> GetTLJByRQ(string sRQ, string sBJFLID, bool bHSBZ)
        {
            return GetTLJByRQ(sRQ, sBJFLID, bHSBZ, "ZZZZZZZZ");
        }
        
        /// <summary>
        /// Sets the copper and aluminium label captions from the bill's XLXSBJD_TLJZD value: Y
        /// marks both prices as specified, T only copper, L only aluminium. NULL (turned into 'N'),
        /// any other value, or a missing bill shows the plain captions.
        /// </summary>
        private void InitLable_TLJ()
        {
            TDatabase oDB = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder oTSQL = new SqlBuilder(oDB);
            oTSQL.Clear();
            oTSQL.Add("select isnull(XLXSBJD_TLJZD,'N') as TLJZD from XLXSBJD where XLXSBJD_BJDID = :pBJDID");
            oTSQL.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
            DataSet oDS = oDB.OpenDataSet(oTSQL);
            if (oDS.Tables[0].Rows.Count > 0)
            {
                string sTLJZD = oDS.Tables[0].Rows[0][0].ToString().Trim();
                if (sTLJZD.Equals("Y"))
                {
                    lblTJ.Text = "指定铜价";
                    lblLJ.Text = "指定铝价";
                }
                else if (sTLJZD.Equals("T"))
                {
                    lblTJ.Text = "指定铜价";
                    lblLJ.Text = "铝价";
                }
                else if (sTLJZD.Equals("L"))
                {
                    lblTJ.Text = "铜价";
                    lblLJ.Text = "指定铝价";
                }
                else
                {
                    lblTJ.Text = "铜价";
                    lblLJ.Text = "铝价";
                }
            }
            else
            {
                lblTJ.Text = "铜价";
                lblLJ.Text = "铝价";
            }
        }
        /// <summary>
        /// 按报价日期刷新铜铝价
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnRefTLJ_Click(object sender, EventArgs e)
        {
            // The quotation date text is passed untrimmed, along with the currently selected price
            // table and the tax-inclusive flag.
            Dictionary<string, string> oTLJ = GetTLJByRQ(datQuotationDate.Text, CategoryCombo.SelectedValue.Trim(), TaxInclusiveCheck.Checked, cbxJGBID.SelectedValue.Trim());
            // An empty string from the lookup becomes 0 through the default argument of
            // StrToFloat.
            txtTJ.Value = CMISproConvert.StrToFloat(oTLJ["TJ"], 0);
            txtLJ.Value = CMISproConvert.StrToFloat(oTLJ["LJ"], 0);
            FormAreaUpdate();
            // Runs the copper-price change handler as if the user had edited txtTJ, after the form
            // area has been refreshed.
            txtTJ_TextChanged(null, null);
        }
    }
}
