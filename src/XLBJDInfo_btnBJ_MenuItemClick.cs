/*
 * Runs the actions of the quotation page's price-adjustment menu: one handler receives the clicked
 * item's value string and sends it down an if/else chain by exact codes and by prefixes. Some
 * branches rewrite the quote's lines or factor values in the DBERP database and then recalculate.
 * Others only open a dialog page, passing it the quote ID, category settings, and the client IDs
 * of hidden fields and refresh buttons on this page. Branches that change data first ask for
 * confirmation through Confirm, returning and running again once the user has answered. The hidden
 * field txtPLSZAll carries the scope choice (whole quote or checked rows) into most dialogs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.MISPROAS;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 线缆销售报价单信息-扩展逻辑
    /// </summary>
	public partial class XLBJDInfo : BDOBillBase
	{		
        #region 事件处理

        /// <summary>
        /// 报价菜单-菜单项点击事件
        /// </summary>
        protected void btnBJ_MenuItemClick(object sender, string value)
        {
            // The settings of the category chosen in CategoryCombo are loaded once, before any
            // branch runs. The YXJBJ, BJPLTJ, table-price, factor and freight branches all read
            // their XLXSBJFL_* fields from this one object.
            ComponentCategoryInfo aBJFLXX = XLBJDUtils.GetBJFLXX(CategoryCombo.SelectedValue.Trim());

            // Because the test ends with IndexOf("BJ") == -1, only values that do not contain "BJ"
            // enter here. Of the explicit exclusions, only PFJE, JMBGS and LJJCLLX lack "BJ", so
            // they are the ones that keep such values out. A prefixed value such as "CZ|…" reaches
            // its branch below only if it contains "BJ" somewhere; otherwise it is routed to
            // TZBJByModule.
            if ((!value.Equals("BJXF")) && (!value.Equals("BJSF")) && (!value.Equals("BJJCLLX")) && (!value.Equals("LJJCLLX")) 
                && (!value.Equals("BJPLTJ")) && (!value.Equals("PFJE"))
                && (!value.Equals("JMBGS")) && (!value.Equals("BJSL")) && (!value.Equals("BJSD")) && (value.IndexOf("BJ") == -1))
            {
                //调价项
                switch (value)
                {
                    // Value "0" runs the rounding adjustment. Every other value here is handed to
                    // TZBJByModule as it stands. Neither path refreshes the page from this method.
                    case "0":
                        Round_TZBJ();
                        break;
                    default:
                        TZBJByModule(value);
                        break;
                }
                // Returning keeps adjustment-item values out of the chain below, which also tests
                // values without "BJ" (PFJE, JMBGS).
                return;
            }

            // Collects the sequence numbers (XH) of the checked grid rows and opens module
            // 100860124 with them and the quote ID.
            if (value.Equals("BJBZPFYZIDCK"))
            {
                string str1 = "";
                // When the grid has no checkbox column or nothing is checked, str1 stays empty and
                // the dialog receives an empty BJDXHList.
                if (grdQuotationItems.CheckBox && !string.IsNullOrEmpty(grdQuotationItems.CheckedRows))
                {
                    // CheckedRows is a comma-separated list of row indexes. Each index is
                    // converted to int and used to read that row's XLXSBJDMX_XH.
                    string[] arr_Rows = grdQuotationItems.CheckedRows.Split(',');
                    foreach (string sRow in arr_Rows)
                    {
                        string iRow = sRow;
                        int iSelectRow = CMISproConvert.StrToInt(iRow.Trim());
                        string BJDXH = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", iSelectRow);
                        // Rows whose XH reads blank or "0" are skipped, so only lines that have a
                        // stored sequence number go into the list.
                        if (BJDXH.Equals("") || BJDXH.Equals("0"))
                            continue;

                        str1 += BJDXH + ",";
                    }
                    // The loop appends a comma after every XH, so the trailing one is trimmed,
                    // e.g. "3,5," becomes "3,5".
                    str1 = str1.TrimEnd(',');
                }

                TPageParams aParams1 = new TPageParams();
                aParams1.UrlPath = "BJCPBZFSCDList.aspx";
                aParams1.AddString("BJDID", txtBJDID.Text.Trim());
                aParams1.AddString("BJDXHList", str1);

                this.OpenModuleDialog(100860124, aParams1);
            }
            else if (value.Equals("BJBZPFYZID"))
            {
                // GetPrimaryNodeKey is read as "key|caption": segment [1] names the target in the
                // prompt and segment [0] becomes the factor value below. A string without '|'
                // makes the [1] index throw IndexOutOfRangeException.
                Confirm.Register("IsQD", string.Format("将更新{0}，是否继续？", XLBJDUtils.GetPrimaryNodeKey(CategoryCombo.SelectedValue.Trim()).Split('|')[1].Trim()));
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                // Confirm works across requests. An empty answer means the question has not been
                // asked yet, so Ask shows it and the handler returns; the same menu value then
                // reaches this handler again with the answer. "N" clears the answer and stops, and
                // "Y" clears it and carries on. Clearing on both answers leaves "IsQD" empty for
                // the next action that registers it.
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                    return;
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return;
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }
                // The DBERP database object and a SqlBuilder bound to it are created here because
                // the recalculation call below needs both.
                TDatabase aDatabase1 = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder aTSQL1 = new SqlBuilder(aDatabase1);
                Dictionary<string, string> syz1 = new Dictionary<string, string>();
                // The single dictionary entry names the element list being set (key
                // "sTJYSListPFBZ") and carries segment [0] of the primary node key as its value.
                syz1.Add("sTJYSListPFBZ", XLBJDUtils.GetPrimaryNodeKey(CategoryCombo.SelectedValue.Trim()).Split('|')[0].Trim());
                string err1 = "";
                // Writes the factor values for this quote and category, with "M" in the fourth
                // argument. Failure comes back as a non-empty err1, which is shown, and the method
                // stops before recalculating.
                XLBJDUtils.AddXLXSBJDYZZ0(aDatabase1, txtBJDID.Text.Trim(), CategoryCombo.SelectedValue.Trim(), "M", syz1, false, "", 0, false, false, false, ref err1);
                if (!err1.Equals(""))
                {
                    ShowMessage(err1);
                    return;
                }
                // Recalculates the quote's lines after the factor change, using options BJU002 and
                // BJU003 and the current user. err1 is reused as the out-message: it is still
                // empty here, because any earlier error already returned.
                XLBJDCalcUtils.CalcAfterBJDYZZChange(aDatabase1, aTSQL1, txtBJDID.Text.Trim(), 1,
                            "", false, false, false,
                            "", System.DateTime.MinValue, GetOption("BJU002"), GetOption("BJU003"), CurSession.UserId, CurSession.UserName, ref err1);
                if (!err1.Equals(""))
                {
                    ShowMessage(err1);
                    return;
                }
                else
                {
                    // On success the page is reloaded through btnOnlyRefresh_Click so the grid
                    // shows the recalculated lines.
                    ShowMessage("更新完成！");
                    btnOnlyRefresh_Click(null, null);
                    return;
                }
            }
            else if (value.Equals("BJCPWJPFYZID"))
            {
                // This branch follows the BJBZPFYZID flow step for step. It differs only in using
                // the secondary node key ("key|caption") and the dictionary key "sTJYSListPFCPWJ".
                Confirm.Register("IsQD", string.Format("将更新{0}，是否继续？", XLBJDUtils.GetSecondaryNodeKey(CategoryCombo.SelectedValue.Trim()).Split('|')[1].Trim()));
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                    return;
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return;
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }
                TDatabase aDatabase1 = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder aTSQL1 = new SqlBuilder(aDatabase1);
                Dictionary<string, string> syz1 = new Dictionary<string, string>();
                // Segment [0] of the secondary node key is the value written under
                // "sTJYSListPFCPWJ".
                syz1.Add("sTJYSListPFCPWJ", XLBJDUtils.GetSecondaryNodeKey(CategoryCombo.SelectedValue.Trim()).Split('|')[0].Trim());
                string err1 = "";
                XLBJDUtils.AddXLXSBJDYZZ0(aDatabase1, txtBJDID.Text.Trim(), CategoryCombo.SelectedValue.Trim(), "M", syz1, false, "", 0, false, false, false, ref err1);
                if (!err1.Equals(""))
                {
                    ShowMessage(err1);
                    return;
                }
                XLBJDCalcUtils.CalcAfterBJDYZZChange(aDatabase1, aTSQL1, txtBJDID.Text.Trim(), 1,
                            "", false, false, false,
                            "", System.DateTime.MinValue, GetOption("BJU002"), GetOption("BJU003"), CurSession.UserId, CurSession.UserName, ref err1);
                if (!err1.Equals(""))
                {
                    ShowMessage(err1);
                    return;
                }
                else
                {
                    ShowMessage("更新完成！");
                    btnOnlyRefresh_Click(null, null);
                    return;
                }
            }
            else if(value.Equals("YXJBJ"))
            {
                // The prompt names the category's quote caption XLXSBJFL_BJBM, or falls back to
                // "报价" when that caption is blank.
                Confirm.Register("IsQD", string.Format("将按意向价更新{0}，是否继续？", aBJFLXX.XLXSBJFL_BJBM.Equals("") ? "报价" : aBJFLXX.XLXSBJFL_BJBM));
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                    return;
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return;
                }
                else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                }          
                
                TDatabase aDatabase1 = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder aTSQL1 = new SqlBuilder(aDatabase1);

                string iBJDID1 = txtBJDID.Text.Trim();
                // The two difference-type codes pick which SET fragments are built below. Codes
                // "1" to "4" each have their own formula, and any other value writes zeros.
                string iJGBBJJCLLXStyles = aBJFLXX.XLXSBJFL_BJJCLLX; //报价价差类型
                string iLJJCLLXStyles = aBJFLXX.XLXSBJFL_LJJCLLX; //料价价差类型
                string iCPBJMRXSWS = aBJFLXX.XLXSBJFL_CPBJMRXSWS; //成品表价默认小数位数
                // Builds the rounding step for difference amounts from the category's default
                // decimal places. For example "2" gives 10^-2, written as "0.010000000", and "0"
                // gives "1.000000000". Format F9 keeps the number a plain decimal literal inside
                // the SQL text, rather than a form such as "1E-05".
                string iBJJEJJAll1 = Math.Pow(10, -1 * CMISproConvert.StrToFloat(iCPBJMRXSWS)).ToString("F9"); //报价金额进舍所用数值
                try
                {
                    // The whole price rewrite is a single UPDATE inside a transaction. An
                    // exception rolls it back in the catch block.
                    aDatabase1.BeginTrans();

                    // The new quote amount is kept as SQL text and pasted into every SET item that
                    // needs it, so the differences are computed from the new amount. Example: BJSL
                    // 10, YXJG 5 and TZBJJE 3 give RoundFix(53,2).
                    string sBJJE1 = "RoundFix(XLXSBJDMX_BJSL*XLXSBJDMX_YXJG+XLXSBJDMX_TZBJJE,2)";
                    aTSQL1.Clear();
                    aTSQL1.Add("update XLXSBJDMX set ");
                    // The product quote price takes the intended price YXJG.
                    aTSQL1.Add("XLXSBJDMX_CPBJ=XLXSBJDMX_YXJG,");
                    // TZCPBJ is the percentage change of YXJG against the pre-adjustment price
                    // TZQCPBJ. For example TZQCPBJ 4 and YXJG 5 give 100*(5-4)/4 = 25. When
                    // TZQCPBJ is 0 the result is 0, which avoids dividing by zero.
                    aTSQL1.Add("XLXSBJDMX_TZCPBJ=RoundFix(case when XLXSBJDMX_TZQCPBJ=0 then 0 else 100*(XLXSBJDMX_YXJG-XLXSBJDMX_TZQCPBJ)/XLXSBJDMX_TZQCPBJ end,15),");
                    // The amount before adjustment is quantity times intended price, without the
                    // TZBJJE adjustment that BJJE adds.
                    aTSQL1.Add("XLXSBJDMX_TZQBJJE=RoundFix(XLXSBJDMX_BJSL*XLXSBJDMX_YXJG,2),");
                    aTSQL1.Add("XLXSBJDMX_BJJE=" + sBJJE1 + ",");
                    // Type "1" measures the gap against the quote amount. Example with BJJE 50,
                    // JGBBJ 6 and BJSL 10 (table amount 60): JCL = 100*(50-60)/50 = -20 and JCE =
                    // -10. A zero quote amount gives JCL 0.
                    if (iJGBBJJCLLXStyles.Equals("1"))
                    {
                        aTSQL1.Add("XLXSBJDMX_JGBBJJCL =case when " + sBJJE1 + "=0.0 then 0.0 else RoundFix(100*(" + sBJJE1 + "-XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sBJJE1 + "),2) end,");
                        // JCE divides the gap by the step, rounds to 0 places and multiplies back.
                        // With step 0.01, a gap of 12.344 gives 1234.4, then 1234, then 12.34.
                        // sBJJE1 is concatenated into the format string, so it must not contain
                        // braces.
                        aTSQL1.Add(string.Format("XLXSBJDMX_JGBBJJCE =RoundFix((" + sBJJE1 + "-RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2))/{0},0)*{0}, ", iBJJEJJAll1));
                    }
                    else if (iJGBBJJCLLXStyles.Equals("2"))
                    {
                        // Type "2" measures the table amount minus the quote amount, over the
                        // table amount. With 60 and 50: JCL = 100*(60-50)/60 = 16.67 and JCE = 10.
                        // A zero table amount gives JCL 0.
                        aTSQL1.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL-" + sBJJE1 + ")/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                        aTSQL1.Add(string.Format("XLXSBJDMX_JGBBJJCE =RoundFix((RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2)-" + sBJJE1 + ")/{0},0)*{0}, ", iBJJEJJAll1));
                    }
                    else if (iJGBBJJCLLXStyles.Equals("3"))
                    {
                        // Type "3" stores a ratio rather than a difference. With 60 and 50: JCL =
                        // 100*60/50 = 120. JCE is fixed at 0.
                        aTSQL1.Add("XLXSBJDMX_JGBBJJCL =case when " + sBJJE1 + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(" + sBJJE1 + "),2) end,");
                        aTSQL1.Add("XLXSBJDMX_JGBBJJCE =0, ");
                    }
                    else if (iJGBBJJCLLXStyles.Equals("4"))
                    {
                        // Type "4" measures the quote amount minus the table amount, over the
                        // table amount. With 50 and 60: JCL = 100*(50-60)/60 = -16.67 and JCE =
                        // -10.
                        aTSQL1.Add("XLXSBJDMX_JGBBJJCL =case when XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sBJJE1 + " - XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL)/(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL),2) end,");
                        aTSQL1.Add(string.Format("XLXSBJDMX_JGBBJJCE =RoundFix((" + sBJJE1 + " - RoundFix(XLXSBJDMX_JGBBJ*XLXSBJDMX_BJSL,2))/{0},0)*{0}, ", iBJJEJJAll1));
                    }
                    else
                    {
                        // Any other or blank type code writes 0 to both table-price difference
                        // columns.
                        aTSQL1.Add("XLXSBJDMX_JGBBJJCL=0,");
                        aTSQL1.Add("XLXSBJDMX_JGBBJJCE=0,");
                    }
                    // The material difference rate follows XLXSBJFL_LJJCLLX. Type "1" uses CLCB
                    // over the quote amount: CLCB 4, BJSL 10 and BJJE 50 give 100*(50-40)/50 = 20.
                    if (iLJJCLLXStyles.Equals("1"))
                    {
                        aTSQL1.Add("XLXSBJDMX_CLCBJCL =case when " + sBJJE1 + "=0.0 then 0.0 else RoundFix(100*(" + sBJJE1 + "-XLXSBJDMX_CLCB*XLXSBJDMX_BJSL)/(" + sBJJE1 + "),2) end,");
                    }
                    else if (iLJJCLLXStyles.Equals("2"))
                    {
                        // Type "2" uses the same formula as type "1", but with the quote-time
                        // material cost BJDHQCLCB in place of CLCB.
                        aTSQL1.Add("XLXSBJDMX_CLCBJCL =case when " + sBJJE1 + "=0.0 then 0.0 else RoundFix(100*(" + sBJJE1 + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sBJJE1 + "),2) end,");
                    }
                    else if (iLJJCLLXStyles.Equals("3"))
                    {
                        // Type "3" divides by the quote-time material amount instead. BJDHQCLCB 4,
                        // BJSL 10 and BJJE 50 give 100*(50-40)/40 = 25, and a zero material amount
                        // gives 0.
                        aTSQL1.Add("XLXSBJDMX_CLCBJCL =case when XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL=0.0 then 0.0 else RoundFix(100*(" + sBJJE1 + "-XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL),2) end,");
                    }
                    else if (iLJJCLLXStyles.Equals("4"))
                    {
                        // Type "4" is a ratio: with the same numbers, 100*40/50 = 80.
                        aTSQL1.Add("XLXSBJDMX_CLCBJCL =case when " + sBJJE1 + "=0.0 then 0.0 else RoundFix(100*(XLXSBJDMX_BJDHQCLCB*XLXSBJDMX_BJSL)/(" + sBJJE1 + "),2) end,");
                    }
                    else
                    {
                        // Any other type code writes a material difference rate of 0.
                        aTSQL1.Add("XLXSBJDMX_CLCBJCL=0,");
                    }
                    //报价调整标记设置为：按意向价报价
                    aTSQL1.Add("XLXSBJDMX_BJTJCZ = 'YXJGBJ',");
                    // This must stay the last SET item: every fragment above ends with a comma and
                    // this one has none. The material-rate lock flag is set back to 'N' on every
                    // updated line.
                    aTSQL1.Add("XLXSBJDMX_CLCBJCLSDBZ='N'");
                    // The update is limited to this quote's lines.
                    aTSQL1.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
                    // Lines whose quote lock flag BJSDBZ is 'Y' (set by the BJSD-SD branch) are
                    // left unchanged.
                    aTSQL1.Add("   and XLXSBJDMX_BJSDBZ<>'Y'");
                    // Lines with no intended price are skipped, so a YXJG of 0 never replaces an
                    // existing quote price.
                    aTSQL1.Add("   and XLXSBJDMX_YXJG<>0.0");
                    aTSQL1.ParamByName("pBJDID").Value = iBJDID1;
                    aDatabase1.ExecSQL(aTSQL1);

                    aDatabase1.CommitTrans();
                }
                catch (Exception ex)
                {
                    // The exception text is appended to the message, and the rollback follows the
                    // message.
                    ShowMessage("批量调价-按意向价报价出现错误，请联系系统管理员！" + ex.Message);
                    aDatabase1.RollbackTrans();
                }
                // The detail grid is refreshed whether the update committed or rolled back.
                btnRefreshDRBJDMX_Click(null, null);
            }
            else if (value.StartsWith("CLBJ"))
            {
                TDatabase aDatabase1 = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder aTSQL1 = new SqlBuilder(aDatabase1);

                aTSQL1.Clear();

                // Replace removes every "CL" in the value, so "CLBJ12" becomes factor ID "BJ12".
                string sYZID1 = value.Replace("CL", "");
                AdjustFactorInfo aYZXX1 = XLBJDUtils.GetYZXXByYZID(sYZID1);
                // An empty XLXSTZYZ_YZID means the factor lookup found nothing. In that case the
                // message at the end of this branch is shown and no data changes.
                if (!string.IsNullOrEmpty(aYZXX1.XLXSTZYZ_YZID))
                {
                    string sItemCaption1 = aYZXX1.XLXSTZYZ_YZMC.Trim();
                    string sJJFS1 = aYZXX1.XLXSTZYZ_JJFS.Trim();
                    // The prompt caption gets "(%)" for the percentage pricing methods JD, KD, DD
                    // and MD, "(元)" for JJ, and no suffix for anything else.
                    if (sJJFS1.Equals("JD") || sJJFS1.Equals("KD") || sJJFS1.Equals("DD") || sJJFS1.Equals("MD"))
                        sItemCaption1 += "(%)";
                    else if (sJJFS1.Equals("JJ"))
                        sItemCaption1 += "(元)";

                    Confirm.Register("IsQD", "即将清空当前记录所有明细的【" + sItemCaption1 + "】是否继续？");
                    Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                    if (Confirm.GetValue("IsQD").Trim().Equals(""))
                    {
                        Confirm.Ask("IsQD");
                        return;
                    }
                    else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                    {
                        Confirm.Clear();
                        return;
                    }
                    else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                    }

                    //清空报价单因子值
                    aTSQL1.Clear();
                    // The column name is derived from the factor ID: "BJ12" has "BJ" removed,
                    // giving XLXSBJDYZZ0_YZZ12. The column is zeroed for every line of the quote.
                    // This statement runs on its own, with no BeginTrans around it.
                    aTSQL1.Add("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ" + sYZID1.Replace("BJ", "") + " = 0 where XLXSBJDYZZ0_BJDID =:pBJDID ");
                    aTSQL1.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                    aDatabase1.ExecSQL(aTSQL1);

                    //重算
                    string err1 = "";

                    // Recalculates the quote after the zeroing, with the same arguments as the
                    // other factor branches.
                    XLBJDCalcUtils.CalcAfterBJDYZZChange(aDatabase1, aTSQL1, txtBJDID.Text.Trim(), 1,
                                "", false, false, false,
                                "", System.DateTime.MinValue, GetOption("BJU002"), GetOption("BJU003"), CurSession.UserId, CurSession.UserName, ref err1);

                    // A non-empty err1 is shown after "更新失败！", but the zeroed column is not
                    // restored. The page is refreshed in both cases.
                    if (err1.Equals(""))
                    {
                        ShowMessage("更新完成！");
                    }
                    else
                        ShowMessage("更新失败！" + err1);

                    btnOnlyRefresh_Click(null, null);
                }
                else
                {
                    ShowMessage("所选调价因子记录已不存在，请关闭页面后重试！");
                }
                // This branch returns whether or not the factor was found.
                return;
            }
            else if (value.StartsWith("BJD_"))
            {
                // Sets the scope flag read by the dialog: "Y" (whole quote) when the grid has no
                // checkbox column or nothing is checked, and "N" (checked rows only) otherwise.
                if (!grdQuotationItems.CheckBox || string.IsNullOrEmpty(grdQuotationItems.CheckedRows))
                    txtPLSZAll.Value = "Y";
                else
                    txtPLSZAll.Value = "N";

                // The factor ID is the value with "BJD_" removed. Its price-table ID JGBID is
                // taken from the factor record, or stays empty when the record has none.
                string sYZID = value.Replace("BJD_", "");
				string sJGBID1="";
				
                AdjustFactorInfo aYZXX1 = XLBJDUtils.GetYZXXByYZID(sYZID);
                if (!string.IsNullOrEmpty(aYZXX1.XLXSTZYZ_JGBID))
					sJGBID1=aYZXX1.XLXSTZYZ_JGBID;

                // TBBJDYZZ_C is called with the quote ID and that JGBID, which may be empty,
                // before the dialog opens.
                TBBJDYZZ_C(txtBJDID.Text.Trim(),sJGBID1);

                TPageParams aParams1 = new TPageParams();
                aParams1.UrlPath = "TZYZBJCList.aspx";
                aParams1.AddString("JGBID", sJGBID1);
                aParams1.AddString("BJDID", txtBJDID.Text.Trim());
                aParams1.AddString("sBJU003", GetOption("BJU003"));
                aParams1.AddString("sBJFLID", CategoryCombo.SelectedValue.Trim());
                aParams1.AddString("sBJU002", GetOption("BJU002"));
                aParams1.AddString("PLSZAll", txtPLSZAll.Value);
                aParams1.AddString("txtTZZCID", txtTZZ.ClientID);
                aParams1.AddString("btnRefreshLJJCL", btnRefreshLJJCL.ClientID);
                aParams1.AddString("txtPLSZAllCID", txtPLSZAll.ClientID);
                // Opens module 100860072 with the quote, category and option values, and the
                // client IDs of txtTZZ, txtPLSZAll and btnRefreshLJJCL. btnRefreshCLHQTZ's client
                // ID goes in as the third argument.
                this.OpenFuncModuleDialog(100860072, aParams1, btnRefreshCLHQTZ.ClientID);
            }
            else if (value.Equals("PFJE") || value.Equals("JGBBJTZ") || value.Equals("JMBGS") || value.Equals("BJXJ")
                || value.Equals("BJXF") || value.Equals("BJSF") || value.Equals("BJJCLLX") || value.Equals("LJJCLLX")
                || value.IndexOf("BJ") >= 0)
            {
                bool bIsYFYZ1 = false;
                // Three lookups classify the raw menu value by the XLXSTZYZ_TJMDID of its factor
                // row: 100860071, 100860080 or 102585000. Single quotes are doubled because the
                // value is placed inside an SQL literal. The flags are computed before any '|'
                // split, and only the final else branch reads them.
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSTZYZ where XLXSTZYZ_TJMDID = 100860071 and XLXSTZYZ_YZID = '{0}' and XLXSTZYZ_MXBH='BJD'", value.Replace("'", "''"))))
                {
                    bIsYFYZ1 = true;
                }
                bool bIsFDYZ1 = false;
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSTZYZ where XLXSTZYZ_TJMDID = 100860080 and XLXSTZYZ_YZID = '{0}' and XLXSTZYZ_MXBH='BJD'", value.Replace("'", "''"))))
                {
                    bIsFDYZ1 = true;
                }
                bool bIsKJYZ1 = false;
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSTZYZ where XLXSTZYZ_TJMDID = 102585000 and XLXSTZYZ_YZID = '{0}' and XLXSTZYZ_MXBH='BJD'", value.Replace("'", "''"))))
                {
                    bIsKJYZ1 = true;
                }

				string sYZID1=value;
                string sBJFLID1 = CategoryCombo.SelectedValue.Trim();

                // Same scope rule as above: "Y" for the whole quote, "N" for checked rows. The
                // BJXF/BJSF branch can still change it to "D".
                if(!grdQuotationItems.CheckBox || string.IsNullOrEmpty(grdQuotationItems.CheckedRows))
                    txtPLSZAll.Value = "Y";
                else
                    txtPLSZAll.Value="N";
                
                // These hidden fields are cleared on every pass, before any sub-branch (even plain
                // BJSD) runs.
                txtPLSZYZList.Value = "";

                txtBJSF.Value = "";
                txtBJXF.Value = "";
                TDatabase aDatabase1 = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder aTSQL1 = new SqlBuilder(aDatabase1);
                // Plain "BJSD" does nothing beyond the resets above.
                if (value.Equals("BJSD"))
                {
                    return;
                }
                // "BJSD-SD" writes 'Y' and "BJSD-JS" writes 'N' to XLXSBJDMX_BJSDBZ. The YXJBJ
                // update skips lines whose flag is 'Y'.
                if (value.Equals("BJSD-SD") || value.Equals("BJSD-JS"))
                {
                    string sBJSDBZ1 = "";
                    if (value.Equals("BJSD-SD"))
                        sBJSDBZ1 = "Y";
                    else
                        sBJSDBZ1 = "N";

                    // In checked-rows mode the XH list is gathered from NewRows through
                    // RowIsChecked, rather than from CheckedRows, and the quote-ID condition is
                    // narrowed by the clause GetWhereEqual builds from that list.
                    if (txtPLSZAll.Value.Trim().Equals("N"))
                    {
                        string sXHList1 = "";
                        foreach (GridViewRow aRow1 in grdQuotationItems.NewRows)
                        {
                            if (grdQuotationItems.RowIsChecked(aRow1))
                            {
								string sXH1=grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", aRow1).Trim();
                                sXHList1 += sXH1 + ",";
                            }
                        }
                        sXHList1 = sXHList1.TrimEnd(',');
                        aTSQL1.Clear();
                        aTSQL1.Add("update XLXSBJDMX set XLXSBJDMX_BJSDBZ = :pSDBZ where XLXSBJDMX_BJDID =:pBJDID ");
                        aTSQL1.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XH", sXHList1));
                        aTSQL1.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                        aTSQL1.ParamByName("pSDBZ").Value = sBJSDBZ1;
                        aDatabase1.ExecSQL(aTSQL1);
                        if (sBJSDBZ1 == "Y")
                            ShowMessage("已将勾选明细报价锁定标记更新为锁定！");
                        else
                            ShowMessage("已将勾选明细报价锁定标记更新为未锁定！");
                    }
                    else
                    {
                        // In whole-quote mode the lock flag is written to every line of the quote.
                        aTSQL1.Clear();
                        aTSQL1.Add("update XLXSBJDMX set XLXSBJDMX_BJSDBZ = :pSDBZ where XLXSBJDMX_BJDID =:pBJDID ");
                        aTSQL1.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                        aTSQL1.ParamByName("pSDBZ").Value = sBJSDBZ1;
                        aDatabase1.ExecSQL(aTSQL1);
                        if (sBJSDBZ1 == "Y")
                            ShowMessage("已将整单明细报价锁定标记更新为锁定！");
                        else
                            ShowMessage("已将整单明细报价锁定标记更新为未锁定！");
                    }
					
                    // The grid is refreshed after either scope so the new lock flags show.
                    btnOnlyRefresh_Click(null, null);
                }
                else if (sYZID1.Equals("BJPLTJ"))
                {
                    // Opens the batch adjustment page with the quote header, category settings,
                    // and the factor configuration cached in hidden text boxes.
                    TPageParams aParams1 = new TPageParams();
                    aParams1.UrlPath = "XLBJD_PLTJList.aspx";

                    aParams1.Title = "批量调价";
                    aParams1.AddString("BJRQ", datQuotationDate.Text);
                    aParams1.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
                    aParams1.AddString("BJDID", txtBJDID.Text.Trim());
                    aParams1.AddString("XMMC", txtXM.Text.Trim());
                    aParams1.AddString("BJDJE", txtZJE.Value.ToString());
                    aParams1.AddString("JGBBJBM", aBJFLXX.XLXSBJFL_JGBBJBM);
                    aParams1.AddString("BJDHQLJBM", aBJFLXX.XLXSBJFL_BJDHQLJBM);
                    aParams1.AddString("JGBID", cbxJGBID.SelectedValue.Trim());
                    aParams1.AddString("JGCIDS", txtJGCIDS.Text.Trim());
                    aParams1.AddString("BJLY", txtBJLY.Text.Trim());
                    aParams1.AddString("JSBLFS", txtJSBLFS.Text.Trim());
                    aParams1.AddString("XSQYID", cbxXSQYID.SelectedValue.Trim());
                    // The category's factor configuration is fetched only while txtBJDYZ is empty,
                    // then kept in the hidden boxes for later clicks. Each of the eight keys is
                    // read with the indexer, so a missing key throws KeyNotFoundException.
                    if (txtBJDYZ.Text.Trim().Equals(""))
                    {
                        Dictionary<string, string> aParams = XLBJDUtils.GetBJDYZ(CategoryCombo.SelectedValue.Trim());
                        txtBJDYZ.Text = aParams["BJDYZ"];
                        txtTJYSList.Text = aParams["TJYSList"];
                        txtYZWPIDList.Text = aParams["YZWPIDList"];
                        txtReadOnlyYZ.Text = aParams["ReadOnlyYZ"];
                        txtZDWPIDList.Text = aParams["ZDWPIDList"];
                        txtPFYZID.Text = aParams["PFYZ"];
                        txtBTYZ.Text = aParams["BTYZ"];
                        txtXSJEYZ.Text = aParams["XSJEYZ"];
                    }
                    // Category display switches are passed as "Y" or "N" strings.
                    aParams1.AddString("XSBJDHQLJ", aBJFLXX.XSBJDHQLJ() ? "Y" : "N");
                    aParams1.AddString("XSLJ", aBJFLXX.XSLJ() ? "Y" : "N");
                    aParams1.AddString("XSJJ", aBJFLXX.XSJGBJJChecked() ? "Y" : "N");
                    aParams1.AddString("XSJCL", aBJFLXX.XSJCL() ? "Y" : "N");
                    aParams1.AddString("XSLJJCL", aBJFLXX.XSLJJCL() ? "Y" : "N");
                    aParams1.AddString("XSJSJ", aBJFLXX.XSJSJ() ? "Y" : "N");
                    aParams1.AddString("JCLLX", aBJFLXX.XLXSBJFL_BJJCLLX);
                    aParams1.AddString("LJJCLLX", aBJFLXX.XLXSBJFL_LJJCLLX);
                    aParams1.AddString("XSTZJG", aBJFLXX.XLXSBJFL_XSTZCPBJ);
                    aParams1.AddString("XSTZZDXJ", aBJFLXX.XLXSBJFL_XSTZZDXJ);
                    aParams1.AddString("XSTZJE", aBJFLXX.XLXSBJFL_XSTZBJJE);
                    aParams1.AddString("YZWPIDList", txtYZWPIDList.Text.Trim());
                    aParams1.AddString("ReadOnlyYZ", txtReadOnlyYZ.Text.Trim());
                    aParams1.AddString("ZDWPIDList", txtZDWPIDList.Text.Trim());
                    aParams1.AddString("WPID", txtWPID.Value.Trim());
                    aParams1.AddString("JYF", aBJFLXX.XLXSBJFL_JYF);
                    aParams1.AddString("YSJDID", cbxYSJDID.SelectedValue.Trim());
                    aParams1.AddString("GYSID", cbxGYSID.SelectedValue.Trim());
                    aParams1.AddString("YFWLID", aBJFLXX.XLXSBJFL_YFWLID);
                    aParams1.AddString("BJHYF", aBJFLXX.XLXSBJFL_BJHYF);
                    aParams1.AddString("ZDXJJCLLX", aBJFLXX.XLXSBJFL_ZDXJJCLLX);
                    aParams1.AddString("XSZDXJ", aBJFLXX.XLXSBJFL_XSZDXJ);
                    aParams1.AddString("JMBGSYZID", aBJFLXX.XLXSBJFL_JMBGSYZID);
                    // NeedUpdBJDHQCLCB is added only when the category has TZCLHQ = "Y" and the
                    // quote has at least one XLXSBJDCLHQ row. Otherwise the parameter is absent,
                    // not "N".
                    if (aBJFLXX.XLXSBJFL_TZCLHQ.Equals("Y"))
                    {
                        if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", txtBJDID.Text.Trim().Replace("'", "''"))))
                            aParams1.AddString("NeedUpdBJDHQCLCB", "Y");
                    }
                    aParams1.AddString("BJDYZ", txtBJDYZ.Text);
                    aParams1.AddString("TJYSList", txtTJYSList.Text);
                    // HiddenPJLX is sent only when the PJLX combo is hidden through an inline
                    // display:none style.
                    if (cbxPJLX.Style["display"] == "none")
                        aParams1.AddString("HiddenPJLX", "Y");

                    aParams1.AddString("CPBJMRXSWS", aBJFLXX.XLXSBJFL_CPBJMRXSWS);
                    // btnRefresh1's client ID is handed over as the button associated with this
                    // dialog.
                    this.OpenDialogClickBtn(aParams1, btnRefresh1.ClientID);
                }
                else if (sYZID1.Equals("JGBBJTZ") || sYZID1.Equals("BJXJ") || sYZID1.Equals("BJSL") || sYZID1.Equals("BJXF") || sYZID1.Equals("BJSF") || sYZID1.Equals("BJJCLLX") || sYZID1.Equals("LJJCLLX"))
                {
                    // For BJXF and BJSF only, whole-quote mode changes to "D" when a grid row is
                    // currently selected. The other codes keep "Y" or "N".
                    if (sYZID1.Equals("BJXF") || sYZID1.Equals("BJSF"))
                    {
                        if (txtPLSZAll.Value == "Y")
                        {
                            if (grdQuotationItems.SelectedIndex >= 0)
                                txtPLSZAll.Value = "D";
                        }
                    }
                    // All seven codes share the XLBJD_MX_YZInfo page; TZBZ tells it which code
                    // opened it. Each code then adds its own title and the client IDs of the
                    // hidden field and refresh button that belong to it.
                    TPageParams aParams1 = new TPageParams();
                    aParams1.UrlPath = "XLBJD_MX_YZInfo.aspx";
                    aParams1.AddString("JGBBJBM", aBJFLXX.XLXSBJFL_JGBBJBM);
                    aParams1.AddString("txtBJSLCID", txtBJSL.ClientID);
                    if (sYZID1.Equals("BJSL"))
                    {
                        aParams1.Title = "批量调整报价数量";
                        aParams1.AddString("TZBZ", sYZID1);
                        aParams1.AddString("PLSZAll", txtPLSZAll.Value);
                        aParams1.AddString("txtPLSZAllCID", txtPLSZAll.ClientID);
                        aParams1.AddString("btnRefreshBJSL", btnRefreshBJSL.ClientID);
                    }
                    else if (sYZID1.Equals("JGBBJTZ"))
                    {
                        // Builds the checked XH list with the same skip rule as elsewhere: blank
                        // or "0" XH values are left out and the trailing comma is trimmed.
                        string sBJDXHList1 = "";
                        string[] arr_Rows = grdQuotationItems.CheckedRows.Split(',');
                        foreach (string sRow in arr_Rows)
                        {
                            string iRow = sRow;
                            int iSelectRow = CMISproConvert.StrToInt(iRow.Trim());
                            string BJDXH = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", iSelectRow);
                            if (BJDXH.Equals("") || BJDXH.Equals("0"))
                                continue;

                            sBJDXHList1 += BJDXH + ",";
                        }
                        sBJDXHList1 = sBJDXHList1.TrimEnd(',');
                        aParams1.Title = "批量调整表价";
                        aParams1.AddString("TZBZ", sYZID1);
                        // The table-price column's decimal places in the grid are passed as a
                        // string.
                        aParams1.AddString("JGBBJXSWS", grdQuotationItems.FindColumnByFieldName("XLXSBJDMX_JGBBJ").NumberDecimalPlace.ToString());
                        aParams1.AddString("TZJGBBJ", aBJFLXX.XLXSBJFL_TZJGBBJ);
                        aParams1.AddString("sBJDXHList", sBJDXHList1);
                        aParams1.AddString("BJDID", txtBJDID.Text.Trim());
                        aParams1.AddString("PLSZAll", txtPLSZAll.Value);
                        aParams1.AddString("txtPLSZAllCID", txtPLSZAll.ClientID);
                        aParams1.AddString("txtJGBBJTZCID", txtJGBBJTZ.ClientID);
                        aParams1.AddString("btnRefreshJGBBJTZ", btnRefreshJGBBJTZ.ClientID);
                    }
                    else if (sYZID1.Equals("BJSF"))
                    {
                        aParams1.Title = "报价上浮%";
                        aParams1.AddString("TZBZ", sYZID1);
                        aParams1.AddString("PLSZAll", txtPLSZAll.Value);
                        aParams1.AddString("txtBJSFCID", txtBJSF.ClientID);
                        aParams1.AddString("txtPLSZAllCID", txtPLSZAll.ClientID);
                        aParams1.AddString("btnRefreshBJSF", btnRefreshBJSF.ClientID);
                    }
                    else if (sYZID1.Equals("BJXF"))
                    {
                        aParams1.Title = "报价下浮%";
                        aParams1.AddString("TZBZ", sYZID1);
                        aParams1.AddString("PLSZAll", txtPLSZAll.Value);
                        aParams1.AddString("txtBJXFCID", txtBJXF.ClientID);
                        aParams1.AddString("txtPLSZAllCID", txtPLSZAll.ClientID);
                        aParams1.AddString("btnRefreshBJXF", btnRefreshBJXF.ClientID);
                    }
                    else if (sYZID1.Equals("BJJCLLX"))
                    {
                        aParams1.Title = "表价价差率%";
                        aParams1.AddString("TZBZ", sYZID1);
                        aParams1.AddString("BJFLID", sBJFLID1);
                        aParams1.AddString("PLSZAll", txtPLSZAll.Value);
                        aParams1.AddString("txtTZZCID", txtTZZ.ClientID);
                        aParams1.AddString("btnRefreshBJJCL", btnRefreshBJJCL.ClientID);
                        aParams1.AddString("txtPLSZAllCID", txtPLSZAll.ClientID);
                    }
                    else if (sYZID1.Equals("LJJCLLX"))
                    {
                        aParams1.Title = "料价价差率%";
                        aParams1.AddString("TZBZ", sYZID1);
                        aParams1.AddString("BJFLID", sBJFLID1);
                        aParams1.AddString("PLSZAll", txtPLSZAll.Value);
                        aParams1.AddString("txtTZZCID", txtTZZ.ClientID);
                        aParams1.AddString("txtPLSZAllCID", txtPLSZAll.ClientID);
                        aParams1.AddString("btnRefreshLJJCL", btnRefreshLJJCL.ClientID);
                    }
                    else if (sYZID1.Equals("BJXJ"))
                    {
                        aParams1.Title = "报价限价";
                        aParams1.AddString("TZBZ", sYZID1);
                        aParams1.AddString("BJFLID", sBJFLID1);
                        aParams1.AddString("PLSZAll", txtPLSZAll.Value);
                        aParams1.AddString("txtTZZCID", txtTZZ.ClientID);
                        aParams1.AddString("txtPLSZAllCID", txtPLSZAll.ClientID);
                        aParams1.AddString("btnRefreshBJXJ", btnRefreshBJXJ.ClientID);
                    }
                    // OpenDialog gets no button argument here; the refresh button's client ID
                    // travels inside the parameters.
                    this.OpenDialog(aParams1);
                }
                else if (value.StartsWith("CZ"))
                {
                    // The value is read as pipe-separated segments: [1] is the factor value, [2]
                    // the caption shown, [3] the suffix of the dictionary key. Example: "CZ|v|n|s"
                    // asks about "n" and writes {"sTJYSLists": "v"}. A value with fewer than four
                    // segments throws IndexOutOfRangeException.
                    string sYZMC1 = value.Split('|')[2];

                    string sMsg1 = string.Format("即将重置当前记录所有明细的【{0}】,是否继续？", sYZMC1);
                        
                    Confirm.Register("IsQD", sMsg1);
                    Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                    if (Confirm.GetValue("IsQD").Trim().Equals(""))
                    {
                        Confirm.Ask("IsQD");
                        return;
                    }
                    else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                    {
                        Confirm.Clear();
                        return;
                    }
                    else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                    }
                    
                    Dictionary<string, string> syz1=new Dictionary<string,string>();
                    syz1.Add("sTJYSList" + value.Split('|')[3].Trim(), value.Split('|')[1].Trim());
                    string err1="";
                    // Unlike the primary and secondary node branches, which pass "M" in the fourth
                    // argument, this call passes the BJU003 option.
                    XLBJDUtils.AddXLXSBJDYZZ0(aDatabase1, txtBJDID.Text.Trim(), sBJFLID1, GetOption("BJU003"), syz1, false, "", 0,false,false,false,ref err1);
                    if(!err1.Equals(""))
                    {
                        ShowMessage(err1);
                        return;
                    }
                    // Recalculates the quote after the reset; a failure is shown and the page is
                    // not refreshed.
                    XLBJDCalcUtils.CalcAfterBJDYZZChange(aDatabase1, aTSQL1, txtBJDID.Text.Trim(), 1,
                                "", false, false, false,
                                "", System.DateTime.MinValue, GetOption("BJU002"), GetOption("BJU003"), CurSession.UserId, CurSession.UserName,ref err1);
                    if (!err1.Equals(""))
                    {
                        ShowMessage(err1);
                        return;
                    }
                    else
                    {
                        ShowMessage("更新完成！");
                        btnOnlyRefresh_Click(null, null);
                        return;
                    }
                }
                else if (sYZID1.Equals("PFJE"))
                {
                    // Opens module 100860080's list page with empty factor ID and name, so it is
                    // not tied to a single factor.
                    TPageParams aPageParams1 = new TPageParams();
                    aPageParams1.UrlPath = "BJPF_FDList.aspx";
                    aPageParams1.AddString("BJDID", txtBJDID.Text.Trim());
                    aPageParams1.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
                    aPageParams1.AddString("YZID", "");
                    aPageParams1.AddString("YZMC", "");
                    aPageParams1.AddString("XTCPBJYZ", aBJFLXX.XLXSBJFL_XTCPBJYZ);
                    this.OpenFuncModuleDialog(100860080, aPageParams1, btnRefreshCLHQTZ.ClientID);
                }
                else if (sYZID1.Equals("JMBGS"))
                {
                    // The left join returns the factor row even when no XLXSBJDYZZ default exists.
                    // The default, minimum and maximum then read as DBNull, which ToString turns
                    // into "".
                    aTSQL1.Clear();
                    aTSQL1.Add("select XLXSBJDYZZ_YZZ,XLXSBJDYZZ_MINC,XLXSBJDYZZ_MAXC,XLXSTZYZ_YZMC,XLXSTZYZ_MRTJFW,XLXSTZYZ_JJFS,XLXSTZYZ_TJYS,isnull(XLXSTZYZ_BCYTJ,'N') as XLXSTZYZ_BCYTJ from XLXSTZYZ");
                    aTSQL1.Add(" left join XLXSBJDYZZ on XLXSBJDYZZ_JGBID=XLXSTZYZ_JGBID and XLXSBJDYZZ_YZID=XLXSTZYZ_YZID");
                    aTSQL1.Add(" where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_YZID=:pYZID ");
                    aTSQL1.ParamByName("pYZID").Value = aBJFLXX.XLXSBJFL_JMBGSYZID;
                    DataSet ds1 = aDatabase1.OpenDataSet(aTSQL1);
                    // When the cross-section formula factor is not found, nothing opens and no
                    // message is shown.
                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        #region 计算截面比

                        // The caption falls back to "截面比公式" unless the category sets its own name
                        // in XLXSBJFL_JMBGSBM.
                        string sCaption1 = "截面比公式";
                        if (!string.IsNullOrEmpty(aBJFLXX.XLXSBJFL_JMBGSBM.Trim()))
                            sCaption1 = aBJFLXX.XLXSBJFL_JMBGSBM.Trim();
                        string sDefYZZ1 = ds1.Tables[0].Rows[0]["XLXSBJDYZZ_YZZ"].ToString().Trim();
                        string sMinYZZ1 = ds1.Tables[0].Rows[0]["XLXSBJDYZZ_MINC"].ToString().Trim();
                        string sMaxYZZ1 = ds1.Tables[0].Rows[0]["XLXSBJDYZZ_MAXC"].ToString().Trim();
                        string sEvalYZSR1 = ds1.Tables[0].Rows[0]["XLXSTZYZ_TJYS"].ToString().Trim();
                        string sEvalYZSR2 = ds1.Tables[0].Rows[0]["XLXSTZYZ_BCYTJ"].ToString().Trim();

                        TPageParams aParams1 = new TPageParams();
                        aParams1.UrlPath = "XLBJD_MX_YZInfo.aspx";
                        aParams1.AddString("JMBGS", "Y");
                        aParams1.AddString("YZID", aBJFLXX.XLXSBJFL_JMBGSYZID);
                        aParams1.AddString("DefYZZ", sDefYZZ1);
                        aParams1.AddString("MinYZZ", sMinYZZ1);
                        aParams1.AddString("MaxYZZ", sMaxYZZ1);
                        aParams1.AddString("YZMC", sCaption1);
                        aParams1.AddString("JJFS", ds1.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim());
                        aParams1.AddString("JGBBJBM", aBJFLXX.XLXSBJFL_JGBBJBM);
                        aParams1.AddString("MRTJFW", ds1.Tables[0].Rows[0]["XLXSTZYZ_MRTJFW"].ToString().Trim());
                        aParams1.AddString("PLSZAll", txtPLSZAll.Value);
                        aParams1.AddString("txtPLSZAllCID", txtPLSZAll.ClientID);
                        aParams1.AddString("txtPLSZJMBGSCID", txtPLSZJMBGS.ClientID);
                        aParams1.AddString("txtPLSZYZListCID", txtPLSZYZList.ClientID);
                        aParams1.AddString("btnRefreshCID", btnRefreshBJDYZ.ClientID);
                        this.OpenDialog(aParams1);
                        #endregion
                    }
                }
                else if (sYZID1.Equals("BJDYZZ-DC") || sYZID1.Equals("BJDYZZ-DR") || sYZID1.Equals("BJDYZZ"))
                {
                    if (sYZID1.Equals("BJDYZZ-DC"))
                    {
                        #region 导出因子值

                        string sFileName1 = "线缆销售报价单因子值导入.xls";
                        // A GUID prefix gives each export its own temp file name while the
                        // download name stays fixed.
                        string sNewFile1 = FileService.CombineTempPath(Guid.NewGuid().ToString() + sFileName1);

                        Dictionary<string, string> aYZID = new Dictionary<string, string>();

                        DataTable aTable1 = new DataTable();
                        aTable1.TableName = "sheet1";
                        // These fixed columns come first; one float column per editable factor is
                        // appended after them.
                        aTable1.Columns.Add("序号", typeof(float));
                        aTable1.Columns.Add("型号", typeof(string));
                        aTable1.Columns.Add("规格", typeof(string));
                        aTable1.Columns.Add("标准", typeof(string));
                        aTable1.Columns.Add("电压等级", typeof(string));
                        aTable1.Columns.Add("颜色", typeof(string));
                        aTable1.Columns.Add("计量单位", typeof(string));
                        aTable1.Columns.Add("报价数量", typeof(float));
                        // Lists the category's factors, leaving out those whose TJMDID is
                        // 100860124, 100860071, 100860080 or 100860162, in display order.
                        aTSQL1.Clear();
                        aTSQL1.Add("select XLXSBJFLYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_JJFS,XLXSTZYZ_TJYS ");
                        aTSQL1.Add(" from XLXSBJFLYZ");
                        aTSQL1.Add(" left join XLXSTZYZ on XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_YZID=XLXSBJFLYZ_YZID");
                        aTSQL1.Add(" where XLXSBJFLYZ_BJFLID=:pBJFLID");
                        aTSQL1.Add(" and XLXSTZYZ_TJMDID <> 100860124 and XLXSTZYZ_TJMDID <> 100860071 and XLXSTZYZ_TJMDID <> 100860080 and XLXSTZYZ_TJMDID <> 100860162 ");
                        aTSQL1.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID ");
                        aTSQL1.ParamByName("pBJFLID").Value = CategoryCombo.SelectedValue.Trim();
                        DataSet ds1 = aDatabase1.OpenDataSet(aTSQL1);
                        if (ds1.Tables[0].Rows.Count > 0)
                        {
                            for (int i3 = 0; i3 < ds1.Tables[0].Rows.Count; i3++)
                            {
                                string sYZID2 = ds1.Tables[0].Rows[i3]["XLXSBJFLYZ_YZID"].ToString().Trim();
                                // Only factors whose "TZYZ_" grid column is visible are exported.
                                // The column's header text becomes the sheet column name, so two
                                // visible factors with the same header would make Columns.Add
                                // throw DuplicateNameException.
                                if(grdQuotationItems.FindColumnByFieldName("TZYZ_" + sYZID2).Visible)
                                {
                                    aTable1.Columns.Add(grdQuotationItems.FindColumnByFieldName("TZYZ_" + sYZID2).HeaderText, typeof(float));
                                    if(!aYZID.ContainsValue(sYZID2))
                                        aYZID.Add(sYZID2, grdQuotationItems.FindColumnByFieldName("TZYZ_" + sYZID2).HeaderText);
                                }
                            }
                        }
                        // With no visible editable factor, no file is written.
                        if (aYZID.Count == 0)
                        {
                            ShowMessage("无可编辑的报价单因子！");
                            return;
                        }
                        aTSQL1.Clear();
                        aTSQL1.Add(" select XLXSBJDMX_XH,XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_DYDJID, ");
                        // Builds the standard text as "id|type name", or a single space when the
                        // line has no standard.
                        aTSQL1.Add(" case when isnull(XLBZ_XLBZID,' ') = ' ' then ' ' else rtrim(XLXSBJDMX_XLBZID) || '|' || XLBZ_XLBZLXMC end as XLBZ, ");
                        aTSQL1.Add(" XLYSB_XLYSMC,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL ");
                        foreach (string sYZID2 in aYZID.Keys)
                        {
                            string sMXYZZField = sYZID2;
                            // Each factor's value column is derived by dropping the ID's first two
                            // characters, e.g. "BJ12" gives XLXSBJDYZZ0_YZZ12. An ID shorter than
                            // two characters makes Substring throw.
                            aTSQL1.Add(" ,XLXSBJDYZZ0_YZZ" + sMXYZZField.Substring(2));
                        }
                        aTSQL1.Add(" from XLXSBJDMX ");
                        aTSQL1.Add(" left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID ");
                        aTSQL1.Add(" left join XLYSB on XLYSB_XLYSID = XLXSBJDMX_XLYSID ");
                        // The left join keeps lines that have no factor-value row. Their values
                        // read as "" and go through StrToFloat.
                        aTSQL1.Add(" left join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID = XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH = XLXSBJDMX_XH ");
                        aTSQL1.Add(" where XLXSBJDMX_BJDID = :pBJDID ");
                        aTSQL1.Add(" order by XLXSBJDMX_XSSX ");
                        aTSQL1.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                        ds1 = aDatabase1.OpenDataSet(aTSQL1);
                        // A quote with no lines still produces a sheet that holds only the header
                        // row.
                        if (ds1.Tables[0].Rows.Count > 0)
                        {
                            for (int i3 = 0; i3 < ds1.Tables[0].Rows.Count; i3++)
                            {
                                DataRow aNewRow1 = aTable1.NewRow();
                                aNewRow1["序号"] = CMISproConvert.StrToFloat(ds1.Tables[0].Rows[i3]["XLXSBJDMX_XH"].ToString().Trim());
                                aNewRow1["型号"] = ds1.Tables[0].Rows[i3]["XLXSBJDMX_XLXHID"].ToString().Trim();
                                aNewRow1["规格"] = ds1.Tables[0].Rows[i3]["XLXSBJDMX_XLGGID"].ToString().Trim();
                                aNewRow1["标准"] = ds1.Tables[0].Rows[i3]["XLBZ"].ToString().Trim();
                                aNewRow1["电压等级"] = ds1.Tables[0].Rows[i3]["XLXSBJDMX_DYDJID"].ToString().Trim();
                                aNewRow1["颜色"] = ds1.Tables[0].Rows[i3]["XLYSB_XLYSMC"].ToString().Trim();
                                aNewRow1["计量单位"] = ds1.Tables[0].Rows[i3]["XLXSBJDMX_JLDW"].ToString().Trim();
                                aNewRow1["报价数量"] = CMISproConvert.StrToFloat(ds1.Tables[0].Rows[i3]["XLXSBJDMX_BJSL"].ToString().Trim());
                                foreach (string sYZID2 in aYZID.Keys)
                                {
                                    string sMXYZZField = sYZID2;
                                    // Each factor value is stored under that factor's header text,
                                    // which is the name its column was given above.
                                    aNewRow1[aYZID[sYZID2]] = CMISproConvert.StrToFloat(ds1.Tables[0].Rows[i3]["XLXSBJDYZZ0_YZZ" + sMXYZZField.Substring(2)].ToString().Trim());
                                }
                                aTable1.Rows.Add(aNewRow1);
                            }
                        }

                        DataSet aDataSet1 = new DataSet();
                        aDataSet1.Tables.Add(aTable1);

                        string err1 = "";
                        NpoiCellData NpoiCellD = new NpoiCellData();
                        NpoiCellD.CellComment = new Dictionary<string, string>();
                        NpoiSheetData NpoiSheetD = new NpoiSheetData();
                        // Freezes the header row of the sheet.
                        NpoiSheetD.FreezePaneRows = 1;
                        // CreateExcel_NPOI reports failure through err1, not by throwing, so an
                        // empty err1 means the file exists.
                        TExcelData.CreateExcel_NPOI(sNewFile1, aDataSet1, true, NpoiCellD, NpoiSheetD, ref err1);
                        if (string.IsNullOrEmpty(err1))
                        {
                            FileInfo aFile1 = new FileInfo(sNewFile1);
                            // The download handler receives the temp file's name plus a display
                            // file name that keeps the generated file's extension.
                            string sPath1 = Page.ResolveClientUrl("~") + "/N_MODEL/Dialog/TempFileDownload.ashx?TempFileName=" + aFile1.Name + "&FileName=线缆销售报价单因子值导入" + aFile1.Extension;
                            // The script appends a zero-size div holding an iframe whose src is
                            // the download URL, so the browser fetches the file without leaving
                            // the page.
                            string sScript1 = "var JLDCDiv = document.createElement('div');"
                                 + "JLDCDiv.style.width=0;JLDCDiv.style.height=0;"
                                 + "JLDCDiv.id = 'DivifrDownLoad'; "
                                 + "var ele=document.documentElement||document.body;"
                                 + "ele.appendChild(JLDCDiv);"
                                 + "var iJLDCfrm = document.createElement('iframe');"
                                 + "iJLDCfrm.id = 'iJLDCfrmDownLoad';"
                                 + "iJLDCfrm.src = '" + sPath1 + "';"
                                 + "iJLDCfrm.style.width = 0;iJLDCfrm.style.height = 0; JLDCDiv.appendChild(iJLDCfrm);";

                            AjaxRunScript("YZZDC", sScript1);
                        }
                        else
                            ShowMessage("导出模板失败！");
                        #endregion
                    }
                    else if (sYZID1.Equals("BJDYZZ-DR"))
                    {
                        #region 导入因子值

                        string sXTCPBJYZ1 = "", sYZID2 = "";
                        aTSQL1.Clear();
                        aTSQL1.Add("select XLXSBJFLYZ_YZID,XLXSTZYZ_YZMC,XLXSTZYZ_JJFS,XLXSTZYZ_TJYS ");
                        aTSQL1.Add(" from XLXSBJFLYZ");
                        aTSQL1.Add(" left join XLXSTZYZ on XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_YZID=XLXSBJFLYZ_YZID");
                        aTSQL1.Add(" where XLXSBJFLYZ_BJFLID=:pBJFLID");
                        // A factor is importable when it is not line-specific (YZZZD 'N'), or when
                        // it is line-specific with a non-blank ZDWPIDLIST that does not contain
                        // the current WPID. Factors with BCYTJ 'Y' and the four excluded TJMDIDs
                        // are left out.
                        aTSQL1.Add(" and (isnull(XLXSTZYZ_YZZZD, 'N')='N' or    ");
                        aTSQL1.Add(" ( isnull(XLXSTZYZ_YZZZD, 'N')='Y' and isnull(XLXSTZYZ_ZDWPIDLIST,' ')<>' ' and ','||rtrim(isnull(XLXSTZYZ_ZDWPIDLIST,' '))||',' not like :pCurWPID )  ");
                        aTSQL1.Add(" )   ");
                        aTSQL1.Add(" and isnull(XLXSTZYZ_BCYTJ,'N') <> 'Y' ");
                        aTSQL1.Add(" and XLXSTZYZ_TJMDID <> 100860124 and XLXSTZYZ_TJMDID <> 100860071 and XLXSTZYZ_TJMDID <> 100860080 and XLXSTZYZ_TJMDID <> 100860162 ");
                        aTSQL1.Add(" order by XLXSTZYZ_XSXH,XLXSTZYZ_YZID");
                        aTSQL1.ParamByName("pBJFLID").Value = CategoryCombo.SelectedValue.Trim();
                        // The list is wrapped in commas and the WPID is matched as ",id,", so only
                        // whole items match. Example: list "3,15" becomes ",3,15,", which does not
                        // match "%,5,%".
                        aTSQL1.ParamByName("pCurWPID").Value = "%," + txtWPID.Value.Trim() + ",%";
                        DataSet ds1 = aDatabase1.OpenDataSet(aTSQL1);
                        if (ds1.Tables[0].Rows.Count > 0)
                        {
                            for (int i3 = 0; i3 < ds1.Tables[0].Rows.Count; i3++)
                            {
                                sYZID2 = ds1.Tables[0].Rows[i3]["XLXSBJFLYZ_YZID"].ToString().Trim();
                                if (grdQuotationItems.FindColumnByFieldName("TZYZ_" + sYZID2).Visible)
                                {
                                    // Entries are built as "id|header" and joined with commas,
                                    // e.g. "BJ12|header1,BJ15|header2". This is the YZID string
                                    // the import page receives.
                                    string sMLInfo1=sYZID2 + "|" + grdQuotationItems.FindColumnByFieldName("TZYZ_" + sYZID2).HeaderText;
                                    if(!string.IsNullOrEmpty(sXTCPBJYZ1))
                                        sXTCPBJYZ1 +=",";
                                    sXTCPBJYZ1 += sMLInfo1;

                                }
                            }
                        }

                        // With no importable visible factor, the import page is not opened.
                        if (string.IsNullOrEmpty(sXTCPBJYZ1))
                        {
                            ShowMessage("无可编辑的报价单因子！");
                            return;
                        }


                        TPageParams aPageParams1 = new TPageParams();
                        aPageParams1.UrlPath = "XLBJD_YZZDRInfo.aspx";
                        aPageParams1.AddString("BJDID", txtBJDID.Text.Trim());
                        aPageParams1.AddString("YZID", sXTCPBJYZ1);
                        this.OpenDialogClickBtn(aPageParams1, btnRefreshCLHQTZ.ClientID);

                        #endregion
                    }
                    // Export, import and plain "BJDYZZ" all end here; plain "BJDYZZ" does nothing.
                    return;
                }
                else
                {
                    // A value with '|' is narrowed to its second segment, e.g. "x|BJ12" becomes
                    // "BJ12". The three type flags above still reflect the whole value.
                    if(sYZID1.Contains("|"))
                        sYZID1=sYZID1.Trim().Split('|')[1];

                    aTSQL1.Clear();
                    // Reads the factor's defaults and limits along with its pricing method and
                    // TJMDID. As with JMBGS, missing defaults read as "".
                    aTSQL1.Add("select XLXSBJDYZZ_YZZ,XLXSBJDYZZ_MINC,XLXSBJDYZZ_MAXC,XLXSTZYZ_YZMC,XLXSTZYZ_TJMDID,XLXSTZYZ_MRTJFW,XLXSTZYZ_JJFS,XLXSTZYZ_TJYS,isnull(XLXSTZYZ_BCYTJ,'N') as XLXSTZYZ_BCYTJ from XLXSTZYZ");
                    aTSQL1.Add(" left join XLXSBJDYZZ on XLXSBJDYZZ_JGBID=XLXSTZYZ_JGBID and XLXSBJDYZZ_YZID=XLXSTZYZ_YZID");
                    aTSQL1.Add(" where XLXSTZYZ_MXBH='BJD' and XLXSTZYZ_YZID=:pYZID ");
                    aTSQL1.ParamByName("pYZID").Value = sYZID1;
					DataSet ds1 = aDatabase1.OpenDataSet(aTSQL1);
                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        // A factor of none of the three special types gets the generic factor
                        // page.
                        if (!bIsYFYZ1 && !bIsFDYZ1 && !bIsKJYZ1)
                        {
                            string sDefYZZ1 = ds1.Tables[0].Rows[0]["XLXSBJDYZZ_YZZ"].ToString().Trim();
                            string sMinYZZ1 = ds1.Tables[0].Rows[0]["XLXSBJDYZZ_MINC"].ToString().Trim();
                            string sMaxYZZ1 = ds1.Tables[0].Rows[0]["XLXSBJDYZZ_MAXC"].ToString().Trim();
                            string sEvalYZSR1 = ds1.Tables[0].Rows[0]["XLXSTZYZ_TJYS"].ToString().Trim();
                            string sEvalYZSR2 = ds1.Tables[0].Rows[0]["XLXSTZYZ_BCYTJ"].ToString().Trim();

                            TPageParams aParams1 = new TPageParams();
                            aParams1.UrlPath = "XLBJD_MX_YZInfo.aspx";
                            // Factors with TJMDID 102577028 use a different page but receive the
                            // same parameters.
                            if (ds1.Tables[0].Rows[0]["XLXSTZYZ_TJMDID"].ToString().Trim().Equals("102577028"))
                            {
                                aParams1.UrlPath = "XLBJD_YZ_ZBFWFInfo.aspx";
                            }
                            aParams1.AddString("YZID", sYZID1);
                            aParams1.AddString("XMMC", txtXM.Text.Trim());
                            aParams1.AddString("BJDJE", txtZJE.Value.ToString());
                            aParams1.AddString("DefYZZ", sDefYZZ1);
                            aParams1.AddString("MinYZZ", sMinYZZ1);
                            aParams1.AddString("MaxYZZ", sMaxYZZ1);
                            string sBJDXHList1 = string.Empty;
                            // The XH list is filled only in checked-rows mode; in whole-quote mode
                            // it is sent empty.
                            if (txtPLSZAll.Value == "N")
                            {
                                string[] arr_Rows = grdQuotationItems.CheckedRows.Split(',');
                                foreach (string sRow in arr_Rows)
                                {
                                    string iRow = sRow;
                                    int iSelectRow = CMISproConvert.StrToInt(iRow.Trim());
                                    string BJDXH = grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", iSelectRow);
                                    if (BJDXH.Equals("") || BJDXH.Equals("0"))
                                        continue;

                                    sBJDXHList1 += BJDXH + ",";
                                }
                                sBJDXHList1 = sBJDXHList1.TrimEnd(',');
                            }
                            aParams1.AddString("BJDXHList", sBJDXHList1);
                            aParams1.AddString("BJDID", txtBJDID.Text.Trim());
                            aParams1.AddString("YZMC", ds1.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim());
                            aParams1.AddString("TJMDID", ds1.Tables[0].Rows[0]["XLXSTZYZ_TJMDID"].ToString().Trim());
                            aParams1.AddString("JJFS", ds1.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim());
                            aParams1.AddString("JGBBJBM", aBJFLXX.XLXSBJFL_JGBBJBM);
                            aParams1.AddString("MRTJFW", ds1.Tables[0].Rows[0]["XLXSTZYZ_MRTJFW"].ToString().Trim());
                            aParams1.AddString("PLSZAll", txtPLSZAll.Value);
                            aParams1.AddString("txtPLSZAllCID", txtPLSZAll.ClientID);
                            aParams1.AddString("txtPLSZYZListCID", txtPLSZYZList.ClientID);
                            aParams1.AddString("btnRefreshCID", btnRefreshBJDYZ.ClientID);
                            this.OpenDialog(aParams1);
                        }
                        else if (bIsYFYZ1)
                        {
                            #region 计算运费
                            // Freight needs the project location (XZQHID); without it the user is
                            // asked to choose one first.
                            string sXZQHID1 = txtXZQHID.Value.Trim();
                            if (sXZQHID1.Equals(""))
                            {
                                ShowMessage("请先指定项目所在地！");
                                return;
                            }
                            // Freight factors must use pricing method JD or KD; any other method
                            // stops here with a message.
                            if (!ds1.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD")
                                && !ds1.Tables[0].Rows[0]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD"))
                            {
                                ShowMessage("运费因子的调价方式必须是：乘以(1+加点(%))、除以(1-扣点(%))！");
                                return;
                            }
                            aTSQL1.Clear();
                            // Looks up the freight rule for the project location. Its YFJSFS value
                            // selects the dialog below.
                            aTSQL1.Add("select XLXSBJDQYFZB_YFJSFS,XLXSBJDQYFZB_TCPBL,XLXSBJDQYFZB_LCPBL ");
                            aTSQL1.Add(" from XLXSBJDQYFZB ");
                            aTSQL1.Add("where XLXSBJDQYFZB_XZQHID=:pXZQHID ");
                            aTSQL1.ParamByName("pXZQHID").Value = sXZQHID1;
                            DataSet ds2 = aDatabase1.OpenDataSet(aTSQL1);
                            if (ds2.Tables[0].Rows.Count > 0)
                            {
                                string sYFJSFS1 = ds2.Tables[0].Rows[0]["XLXSBJDQYFZB_YFJSFS"].ToString().Trim();

                                // Rules "1", "2" and exactly "3" each open their own page. A rule
                                // matching none of the tests opens nothing.
                                if(sYFJSFS1.Equals("1"))
                                {
                                    TPageParams aParams = new TPageParams();
                                    aParams.UrlPath = "BJYF_YJYZTJInfo.aspx";
                                    aParams.AddString("BJDID", txtBJDID.Text.Trim());
                                    aParams.AddString("YZID", sYZID1);
                                    aParams.AddString("YZMC", ds1.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim());
                                    aParams.AddString("MRTJFW", ds1.Tables[0].Rows[0]["XLXSTZYZ_MRTJFW"].ToString().Trim());
                                    aParams.AddString("JGBBJBM", aBJFLXX.XLXSBJFL_JGBBJBM);
                                    aParams.AddString("txtPLSZYZListCID", txtPLSZYZList.ClientID);
                                    aParams.AddString("btnRefreshCID", btnRefreshYFYZ1.ClientID);
                                    this.OpenDialog(aParams);
                                }
                                else if(sYFJSFS1.Equals("2"))
                                {
                                    TPageParams aParams = new TPageParams();
                                    aParams.UrlPath = "BJYF_JEBLTJInfo.aspx";
                                    aParams.AddString("BJDID", txtBJDID.Text.Trim());
                                    aParams.AddString("YZID", sYZID1);
                                    aParams.AddString("YZMC", ds1.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim());
                                    aParams.AddString("MRTJFW", ds1.Tables[0].Rows[0]["XLXSTZYZ_MRTJFW"].ToString().Trim());
                                    aParams.AddString("JGBBJBM", aBJFLXX.XLXSBJFL_JGBBJBM);
                                    aParams.AddString("txtPLSZYZListCID", txtPLSZYZList.ClientID);
                                    aParams.AddString("XZQHID", txtXZQHID.Value.Trim());
                                    aParams.AddString("btnRefreshCID", btnRefreshYFYZ2.ClientID);
                                    this.OpenDialog(aParams);
                                }
                                else if (sYFJSFS1.Equals("3"))
                                {
                                    TPageParams aParams = new TPageParams();
                                    aParams.UrlPath = "BJYF_YZYJTJInfo.aspx";
                                    aParams.AddString("BJDID", txtBJDID.Text.Trim());
                                    aParams.AddString("YZID", sYZID1);
                                    aParams.AddString("YZMC", ds1.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim());
                                    aParams.AddString("txtPLSZYZListCID", txtPLSZYZList.ClientID);
                                    aParams.AddString("XZQHID", txtXZQHID.Value.Trim());
                                    aParams.AddString("YFJSFS", sYFJSFS1);
                                    // Option BJU026 of module 100860071 picks the refresh button:
                                    // a value of 1 uses btnRefreshYFYZ1, and any other number uses
                                    // btnRefreshYFYZ3.
                                    double iYFYZTJMS1 = CMISproConvert.StrToFloat(GetOption(100860071, "BJU026"));
                                    if (iYFYZTJMS1 != 1)
                                        aParams.AddString("btnRefreshCID", btnRefreshYFYZ3.ClientID);
                                    else
                                        aParams.AddString("btnRefreshCID", btnRefreshYFYZ1.ClientID);
                                    this.OpenDialog(aParams);
                                }
                                else if (sYFJSFS1.Contains("3") || sYFJSFS1.Contains("4"))
                                {
                                    TPageParams aParams = new TPageParams();
                                    aParams.UrlPath = "BJYF_YZYJList.aspx";
                                    aParams.AddString("BJDID", txtBJDID.Text.Trim());
                                    aParams.AddString("YZID", sYZID1);
                                    aParams.AddString("YZMC", ds1.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim());
                                    aParams.AddString("txtPLSZYZListCID", txtPLSZYZList.ClientID);
                                    aParams.AddString("XZQHID", txtXZQHID.Value.Trim());
                                    aParams.AddString("YFJSFS", sYFJSFS1);
                                    aParams.AddString("btnRefreshCID", btnRefreshYFYZ1.ClientID);
                                    this.OpenFuncModuleDialog(100860084, aParams);
                                }
                            }
                            else
                                ShowMessage(string.Format("项目所在地【{0}】尚未设置计算运费的规则！", cbxKHSZDPRO.SelectedItem.Text.Trim() + cbxKHSZDCITY.SelectedItem.Text.Trim() + cbxKHSZDCOUNTY.SelectedItem.Text.Trim()));

                            #endregion
                        }
                        else if (bIsFDYZ1)
                        {
                            // FD-type factors open module 100860080's list page for this one
                            // factor.
                            TPageParams aPageParams1 = new TPageParams();
                            aPageParams1.UrlPath = "BJPF_FDList.aspx";
                            aPageParams1.AddString("BJDID", txtBJDID.Text.Trim());
                            aPageParams1.AddString("YZID", sYZID1);
                            aPageParams1.AddString("YZMC", ds1.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim());
                            aPageParams1.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
                            aPageParams1.AddString("XTCPBJYZ", aBJFLXX.XLXSBJFL_XTCPBJYZ);
                            this.OpenFuncModuleDialog(100860080, aPageParams1, btnRefreshCLHQTZ.ClientID);
                        }
                        else if (bIsKJYZ1)
                        {
                            // When option BJU071 of module 100860000 is "2", KJ-type factors open
                            // the import page with KJF=Y. The single "id|name" entry uses the same
                            // format as the import branch. Any other option value opens the
                            // dedicated KJF page.
                            if (base.GetOption(100860000, "BJU071").Equals("2"))
                            {
                                TPageParams aPageParams1 = new TPageParams();
                                aPageParams1.UrlPath = "XLBJD_YZZDRInfo.aspx";
                                aPageParams1.AddString("BJDID", txtBJDID.Text.Trim());
                                aPageParams1.AddString("KJF", "Y");
                                aPageParams1.AddString("YZID", sYZID1.Trim() + "|" + ds1.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim());
                                this.OpenDialogClickBtn(aPageParams1, btnRefreshCLHQTZ.ClientID);
                            }
                            else
                            {
                                TPageParams aPageParams1 = new TPageParams();
                                aPageParams1.UrlPath = "XLBJD_YZ_KJFInfo.aspx";
                                aPageParams1.AddString("BJDID", txtBJDID.Text.Trim());
                                aPageParams1.AddString("YZID", sYZID1);
                                aPageParams1.AddString("YZMC", ds1.Tables[0].Rows[0]["XLXSTZYZ_YZMC"].ToString().Trim());
                                aPageParams1.AddString("BJFLID", CategoryCombo.SelectedValue.Trim());
                                this.OpenDialogClickBtn(aPageParams1, btnRefreshCLHQTZ.ClientID);
                            }
                        }
                    }
                    else
                        ShowMessage("所选调价因子记录已不存在，请关闭页面后重试！");
                }
            }
        }        
        #endregion
    }
}
