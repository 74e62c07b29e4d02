/*
 * Reconfigures the quotation grid's factor columns and several header controls of the quote page
 * from delimited configuration strings. A flag list switches groups of labels, links, combos and
 * text boxes, and two combos are filled by queries filtered on the selected category. A first loop
 * then sets each TZYZ_ column's header, visibility, decimal places and read-only state. A second
 * loop hides columns whose allowed work-item list excludes the current item, and it must run after
 * the first because it overrides visibility. Last, a label dictionary is applied to every grid in
 * CurListSetMap.
 */
namespace BraraRia.CableSalesQuote
{
    using System.Collections.Generic;
    using System.Web.UI.WebControls;
    using BraraRia.N_CONTROL;

    
    
    /// <summary>
    ///XLBJDInfo 的摘要说明
    ///</summary>
    public partial class XLBJDInfo : BraraRia.N_MODEL.Page.BDOBillBase
    {

        #region 重建指标列 ReBuildYZColByBJFL
        /// <summary>
        /// sBJDYZText and sReadOnlyYZ are comma-separated "id|text" entries read by the same index
        /// i. sYZWPIDList and sZDWPIDList are semicolon-separated "id|wpid,wpid" entries. The id
        /// part becomes the grid field suffix.
        /// </summary>
        private void ReBuildYZColByBJFL(string sBJDYZText, string sTJYSList, string sYZWPIDList, string sReadOnlyYZ, string sZDWPIDList)
        {
            // An empty factor text returns at once, leaving all controls and columns as they were,
            // including the visibility toggles below.
            if (sBJDYZText.Equals("")) { return; }

            // Flags are matched with surrounding commas, so sTJYSList must be wrapped as ",1,8,".
            // A bare "1" would not match.
            if (sTJYSList.Contains(",1,"))
            {
                cbxPJLX.Visible = true;
                lblPJLX.Visible = true;
                lblPJLXMH.Visible = true;
                lblFKSM.Visible = false;
                lblFKSMMH.Visible = false;
                txtFKSM.Visible = false;
                // The category value is trimmed and its single quotes doubled before it goes into
                // the SQL literal. Only entries whose factor is linked to that category under
                // 'BJD' are listed.
                N_MISPRO.Utility.TComboBox.SetComboBox("DBERP", cbxPJLX, " select XLXSBJDYZZ1_PJLX,SFPJ_PJMC from XLXSBJDYZZ1 left join SFPJ on SFPJ_PJLX=XLXSBJDYZZ1_PJLX where 1=1 " + " and exists ( select 1 from XLXSTZYZ where XLXSBJDYZZ1_JGBID = XLXSTZYZ_JGBID and XLXSTZYZ_YZID = XLXSBJDYZZ1_YZID and XLXSTZYZ_MXBH ='BJD' " + " and exists ( select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID = '" + CategoryCombo.SelectedValue.Trim().Replace("'", "''") + "' and XLXSBJFLYZ_YZID = XLXSTZYZ_YZID )) " + " order by XLXSBJDYZZ1_PJLX", true);
            }
            else
            {
                cbxPJLX.Visible = false;
                lblPJLX.Visible = false;
                lblPJLXMH.Visible = false;
                lblFKSM.Visible = true;
                lblFKSMMH.Visible = true;
                txtFKSM.Visible = true;
            }

            // Flag 8 shows the combo and link in place of the text box. The extra label depends on
            // CheckFKQXTJB.
            if (sTJYSList.Contains(",8,"))
            {
                lblFKQXNR.Visible = false;
                linkFKQXNR.Visible = true;
                linkFKQXNRMH.Visible = true;
                cbxFKQXNR.Visible = true;
                txtFKQXNR.Visible = false;
                if (CheckFKQXTJB()) { lblFKQXTJB.Visible = true; }
                else { lblFKQXTJB.Visible = false; }
                // The same column serves as ID and NAME, and single-space values are excluded.
                N_MISPRO.Utility.TComboBox.SetComboBox("DBERP", cbxFKQXNR, " select XLXSBJDYZZ8_FKQXNR as ID,XLXSBJDYZZ8_FKQXNR as NAME from XLXSBJDYZZ8 where XLXSBJDYZZ8_FKQXNR<>' ' " + " and exists ( select 1 from XLXSTZYZ where XLXSBJDYZZ8_JGBID = XLXSTZYZ_JGBID and XLXSTZYZ_YZID = XLXSBJDYZZ8_YZID and XLXSTZYZ_MXBH ='BJD' " + " and exists ( select 1 from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID = '" + CategoryCombo.SelectedValue.Trim().Replace("'", "''") + "' and XLXSBJFLYZ_YZID = XLXSTZYZ_YZID )) " + " order by ID", true);
            }
            else
            {
                lblFKQXNR.Visible = true;
                linkFKQXNR.Visible = false;
                linkFKQXNRMH.Visible = false;
                cbxFKQXNR.Visible = false;
                txtFKQXNR.Visible = true;
                lblFKQXTJB.Visible = false;
            }

            // Flag B swaps the plain label for the link pair.
            if (sTJYSList.Contains(",B,"))
            {
                linkSYDWID.Visible = true;
                linkSYDWIDMH.Visible = true;
                lblSYDWID.Visible = false;
            }
            else
            {
                linkSYDWID.Visible = false;
                linkSYDWIDMH.Visible = false;
                lblSYDWID.Visible = true;
            }

            // arrTzwz is only used by the hiding loop after the column setup.
            string[] arrTzwz = sYZWPIDList.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
            string mrWPID = "";

            ListItemCollection wpIDItems = new ListItemCollection();
            // mrWPID is the first item placed in the collection for "XLXSBJ_BJD", or "" if it is
            // empty. It stands in whenever txtWPID is empty.
            N_MODEL.Dialog.WorkFlowUtils.SetListItemCollection_WFYWSW("XLXSBJ_BJD", wpIDItems, false);

            if (wpIDItems.Count > 0)
            {
                mrWPID = wpIDItems[0].Value.Trim();
            }

            string[] arrYZ = sBJDYZText.Split(',');
            // arrReadOnlyYZ is indexed with i from arrYZ, so it needs at least as many entries,
            // each containing '|'.
            string[] arrReadOnlyYZ = sReadOnlyYZ.Split(',');
            string[] arrZDWPID = sZDWPIDList.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < arrYZ.Length; i++)
            {
                // Entries ending in "()" are hidden instead of set up. For example, "A01|Cu(JD)"
                // becomes a visible, calculated column titled "Cu(%)" with 2 decimals.
                if (!arrYZ[i].Trim().EndsWith("()"))
                {
                    // When TJLX is "1", (JJ) becomes (元), (DD), (MD), (SX) and (MP) become (%),
                    // and (MX) and (DX) are dropped. Otherwise (JJ) is removed and only JD, KD and
                    // MP map to (%).
                    if (XLBJDUtils.GetYZXXByYZID(arrYZ[i].Split(new char[] { '|' })[0].Trim()).XLXSTZYZ_TJLX == "1")
                    {
                        grdQuotationItems.FindColumnByFieldName("TZYZ_" + arrYZ[i].Split(new char[] { '|' })[0].Trim()).HeaderText = arrYZ[i].Split(new char[] { '|' })[1].Trim().Replace("()", "").Replace("(JD)", "(%)").Replace("(JJ)", "(元)").Replace("(KD)", "(%)").Replace("(DD)", "(%)").Replace("(MD)", "(%)").Replace("(MX)", "").Replace("(DX)", "").Replace("(SX)", "(%)").Replace("(MP)", "(%)");
                    }
                    else
                    {
                        grdQuotationItems.FindColumnByFieldName("TZYZ_" + arrYZ[i].Split(new char[] { '|' })[0].Trim()).HeaderText = arrYZ[i].Split(new char[] { '|' })[1].Trim().Replace("()", "").Replace("(JD)", "(%)").Replace("(JJ)", "").Replace("(KD)", "(%)").Replace("(MP)", "(%)");
                    }

                    grdQuotationItems.FindColumnByFieldName("TZYZ_" + arrYZ[i].Split(new char[] { '|' })[0].Trim()).Visible = true;
                    grdQuotationItems.FindColumnByFieldName("TZYZ_" + arrYZ[i].Split(new char[] { '|' })[0].Trim()).CalculateField = true;
                    // A trailing (XX) overwrites the header set above and marks it with "(不参与调价)".
                    if (arrYZ[i].Trim().EndsWith("(XX)"))
                    {
                        grdQuotationItems.FindColumnByFieldName("TZYZ_" + arrYZ[i].Split(new char[] { '|' })[0].Trim()).HeaderText = arrYZ[i].Split(new char[] { '|' })[1].Trim().Replace("()", "").Replace("(JD)", "(%)").Replace("(JJ)", "(元)").Replace("(KD)", "(%)").Replace("(DD)", "(%)").Replace("(MD)", "(%)").Replace("(XX)", "(不参与调价)").Replace("(MX)", "").Replace("(DX)", "").Replace("(SX)", "(%)");
                    }

                    // The decimal places come from the suffix: MX or DX gives 4, JJ gives 6 and
                    // anything else gives 2.
                    if (arrYZ[i].Trim().EndsWith("(MX)") || arrYZ[i].Trim().EndsWith("(DX)"))
                    {
                        grdQuotationItems.FindColumnByFieldName("TZYZ_" + arrYZ[i].Split(new char[] { '|' })[0].Trim()).NumberDecimalPlace = 4;
                    }
                    else if (arrYZ[i].Trim().EndsWith("(JJ)"))
                    {
                        grdQuotationItems.FindColumnByFieldName("TZYZ_" + arrYZ[i].Split(new char[] { '|' })[0].Trim()).NumberDecimalPlace = 6;
                    }
                    else
                    {
                        grdQuotationItems.FindColumnByFieldName("TZYZ_" + arrYZ[i].Split(new char[] { '|' })[0].Trim()).NumberDecimalPlace = 2;
                    }

                    // bool1 starts true, so a Y-flagged factor with no matching sZDWPIDList entry
                    // stays read-only. Factors not flagged Y keep their current ReadOnly setting.
                    bool bool1 = true;
                    if (arrReadOnlyYZ[i].Trim().Split(new char[] { '|' })[1].Trim().Equals("Y"))
                    {
                        //设置指定价格指标不可写
                        for (int j = 0; j < arrZDWPID.Length; j++)
                        {
                            string zdglybh = arrZDWPID[j].Split(new char[] { '|' })[0].Trim();
                            if (zdglybh.Equals(arrYZ[i].Split(new char[] { '|' })[0].Trim()))
                            {
                                // Commas wrap both sides so that "12" does not match "112". For
                                // example, list "3,12" with item 12 gives ",3,12," containing
                                // ",12,", so the column is read-only. Item 5 would make it
                                // writable. If several entries match, the last one wins.
                                string wpidList = "," + arrZDWPID[j].Split(new char[] { '|' })[1].Trim() + ",";
                                string wpid = txtWPID.Value.Trim().Equals("") ? mrWPID : txtWPID.Value.Trim();
                                if (wpidList.Contains("," + wpid + ","))
                                {
                                    bool1 = true;
                                }
                                else
                                {
                                    bool1 = false;
                                }

                            }
                        }
                        grdQuotationItems.FindColumnByFieldName("TZYZ_" + arrYZ[i].Split(new char[] { '|' })[0].Trim()).ReadOnly = bool1;
                    }

                    // The TZYZJE_ amount column is shown only when the factor id occurs as a
                    // substring of txtXSJEYZ's text.
                    if (txtXSJEYZ.Text.Trim().Contains(arrYZ[i].Split(new char[] { '|' })[0].Trim()))
                    {
                        grdQuotationItems.FindColumnByFieldName("TZYZJE_" + arrYZ[i].Split(new char[] { '|' })[0].Trim()).Visible = true;
                    }
                }
                else
                {
                    // Hidden factors still get a header, and their amount column is hidden too.
                    grdQuotationItems.FindColumnByFieldName("TZYZ_" + arrYZ[i].Split(new char[] { '|' })[0].Trim()).HeaderText = arrYZ[i].Split(new char[] { '|' })[1].Trim().Replace("()", "").Replace("(JD)", "(%)").Replace("(JJ)", "(元)").Replace("(KD)", "(%)").Replace("(DD)", "(%)").Replace("(MD)", "(%)").Replace("(MX)", "").Replace("(DX)", "").Replace("(SX)", "(%)").Replace("(MP)", "(%)");
                    grdQuotationItems.FindColumnByFieldName("TZYZ_" + arrYZ[i].Split(new char[] { '|' })[0].Trim()).Visible = false;
                    if (txtXSJEYZ.Text.Trim().Contains(arrYZ[i].Split(new char[] { '|' })[0].Trim()))
                    {
                        grdQuotationItems.FindColumnByFieldName("TZYZJE_" + arrYZ[i].Split(new char[] { '|' })[0].Trim()).Visible = false;
                    }
                }

            }

            // This pass only hides columns and never shows them. For example, "A01|5,7" with
            // current item 6 hides TZYZ_A01.
            for (int i = 0; i < arrTzwz.Length; i++)
            {
                string zbbh = arrTzwz[i].Split(new char[] { '|' })[0].Trim();
                string wpID = "," + arrTzwz[i].Split(new char[] { '|' })[1].Trim() + ",";
                string mrWPIDK = txtWPID.Value.Trim().Equals("") ? mrWPID : txtWPID.Value.Trim();
                if (!wpID.Contains("," + mrWPIDK + ","))
                {
                    grdQuotationItems.FindColumnByFieldName("TZYZ_" + zbbh).Visible = false;
                }
            }

            // The dictionary key depends on GtipsVerStr: "8" selects N_XLXSBJ8, and any other
            // value selects N_XLXSBJA.
            string defdw = "N_XLXSBJA";
            if (N_MISPROAS.AppRuntime.GtipsVerStr == "8")
            {
                defdw = "N_XLXSBJ8";
            }
            Dictionary<string, string> bqbmDic = N_MISPRO.TableCache.BQBMUtils.GetBQBMDic(defdw);
            // An empty dictionary skips SetGridBQBM for every grid.
            if (bqbmDic.Count > 0)
            {
                foreach (KeyValuePair<int, N_MODEL.Page.ListSet> item in CurListSetMap)
                {
                    SetGridBQBM(item.Value.Grid, bqbmDic);
                }
            }
        }

        #endregion

    }
}
