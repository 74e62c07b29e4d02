/*
 * Validates a cable sales quote before it is saved, and ends by handing over to the base class
 * check. Header fields are checked first. Database lookups against customer, project and factor
 * tables follow, all through one shared SqlBuilder. Edit-mode and copy-mode questions then go
 * through the Confirm dialog, followed by per-row grid rules and the configurable
 * extra-information fields, which are gathered into entity.sFJXXParams. Each failed check shows
 * one message and returns false, so the user sees problems one at a time. Some side effects happen
 * partway through (the ctrlState code, SetXssxBeforeSave, sFJXXParams) and stay in place even when
 * a later check returns false.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL.BillGrid;
using BraraRia.N_MODEL.Page;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// Returns true only when every check below passes and base.DataLogicValid also passes.
        /// Each false return follows either a ShowMessage or a pending Confirm question.
        /// </summary>
        protected override bool DataLogicValid()
        {
            TDatabase aTDB;
            SqlBuilder aTSQL;
            // One database handle and one SqlBuilder serve every query in the method, so each
            // query begins with aTSQL.Clear() to drop the previous statement text.
            aTDB = TContextDatabases.GetDatabase("DBERP");
            aTSQL = new SqlBuilder(aTDB);

            XLBJD_BDOBill entity = this.entity;
            if (this.cbxJGBID.SelectedValue.Trim().Equals(""))
            {
                this.ShowMessage("价格表--不允许为空！");
                return false;
            }
            // A numeric box counts as empty only when its Value is 0 and its text is blank, so an
            // explicit 0 passes here. Zero copper and aluminium prices are caught later, and only
            // when CanResetJG is Y.
            if (this.txtTJ.Value == 0 && this.txtTJ.Text.Trim().Equals(""))
            {
                this.ShowMessage("铜价--不允许为空！");
                return false;
            }
            if (this.txtLJ.Value == 0 && this.txtLJ.Text.Trim().Equals(""))
            {
                this.ShowMessage("铝价--不允许为空！");
                return false;
            }
            if (this.txtJY.Value == 0 && this.txtJY.Text.Trim().Equals(""))
            {
                this.ShowMessage("净铜--不允许为空！");
                return false;
            }

            if (this.datQuotationDate.Text.Trim().Equals(""))
            {
                this.ShowMessage("报价日期--不允许为空！");
                return false;
            }

            // The sales unit is required only when no customer is chosen in cbxKHID. With a
            // customer chosen it may stay blank.
            if (this.cbxKHID.SelectedValue.Trim().Equals(""))
            {
                if (this.cbxSYDWID.SelectedValue.Trim().Equals(""))
                {
                    this.ShowMessage("销售单位--不允许为空！");
                    return false;
                }

            }
            // If province or city is blank, the location becomes required only when the chosen
            // quote category is linked through XLXSBJFLYZ to an XLXSTZYZ row with the given TJMDID
            // and MXBH 'BJD'. Any returned row blocks the save.
            if (this.cbxKHSZDPRO.SelectedValue.Trim().Equals("") || this.cbxKHSZDCITY.SelectedValue.Trim().Equals(""))
            {
                aTSQL.Clear();
                aTSQL.Add(@"select 1 from XLXSTZYZ    where XLXSTZYZ_TJMDID = 100860071  and XLXSTZYZ_MXBH='BJD'
                                    and exists(select 1 from XLXSBJFLYZ where XLXSBJFLYZ_YZID=XLXSTZYZ_YZID and XLXSBJFLYZ_BJFLID=:pBJFLID  )");
                aTSQL.ParamByName("pBJFLID").Value = this.CategoryCombo.SelectedValue.Trim();
                DataSet aDataSet_SZD = aTDB.OpenDataSet(aTSQL);
                if (aDataSet_SZD.Tables[0].Rows.Count > 0)
                {
                    this.ShowMessage("项目所在地--不允许为空！");
                    return false;
                }
            }

            if (this.GetOption("BJU062").Equals("Y"))
            {

                if (!Regex.IsMatch(this.txtXM.Text.Trim(), "^[\u4e00-\u9fa50-9]*$"))
                {
                    this.ShowMessage("项目名称不合法，只能输入中文和数字！");
                    return false;
                }
            }

            // Ticking chkYZB makes the three date fields below mandatory. When it is unticked,
            // their contents are not checked.
            if (this.chkYZB.Checked)
            {
                if (this.datYZBRQ.Text.Trim().Equals(""))
                {
                    this.ShowMessage("预中标日期--不允许为空！");
                    return false;
                }

                if (this.datJHJHRQS.Text.Trim().Equals(""))
                {
                    this.ShowMessage("计划交货日期始--不允许为空！");
                    return false;
                }

                if (this.datJHJHRQZ.Text.Trim().Equals(""))
                {
                    this.ShowMessage("计划交货日期止--不允许为空！");
                    return false;
                }
            }

            // PZ drives the customer and project rules. A Requirement of Q turns on an existence
            // check against the table named by the Source value, and a Title of Y makes the field
            // mandatory.
            BidFormConfig PZ = XLBJDUtils.GetQuotationConfig(100860000);
            // Existence is checked only for a non-blank customer, matched by exact trimmed name. A
            // blank customer skips straight to the CustomerTitle rule further down.
            if (!this.txtCustomer.Text.Trim().Equals("") && PZ.CustomerRequirement == "Q")
            {

                if (PZ.CustomerSource == "KHXX")
                {
                    aTSQL.Clear();
                    aTSQL.Add("select KHXX_MC from KHXX where KHXX_MC = :pKHXX_MC ");
                    aTSQL.ParamByName("pKHXX_MC").Value = this.txtCustomer.Text.Trim();
                    DataSet aDataSet = aTDB.OpenDataSet(aTSQL);

                    if (aDataSet.Tables[0].Rows.Count == 0)
                    {
                        this.ShowMessage("售前客户信息不存在，不允许保存！");
                        return false;
                    }
                }

                // A CustomerSource other than KHXX or KH runs no lookup, so the customer passes
                // this block.
                if (PZ.CustomerSource == "KH")
                {
                    aTSQL.Clear();
                    aTSQL.Add("select KH_MC from KH where KH_MC = :pKH_MC ");
                    aTSQL.ParamByName("pKH_MC").Value = this.txtCustomer.Text.Trim();
                    DataSet aDataSet = aTDB.OpenDataSet(aTSQL);

                    if (aDataSet.Tables[0].Rows.Count == 0)
                    {
                        this.ShowMessage("客户信息不存在，不允许保存！");
                        return false;
                    }
                }

            }

            if (!this.txtXM.Text.Trim().Equals("") && PZ.ProjectRequirement == "Q")
            {

                // Only the YXXM source is checked. Once the project name is found, a non-blank
                // customer must also be the customer linked to that project.
                if (PZ.ProjectSource == "YXXM")
                {

                    aTSQL.Clear();
                    aTSQL.Add("select YXXM_MC from YXXM where YXXM_MC = :pYXXM_MC ");
                    aTSQL.ParamByName("pYXXM_MC").Value = this.txtXM.Text.Trim();
                    DataSet aDataSet = aTDB.OpenDataSet(aTSQL);

                    if (aDataSet.Tables[0].Rows.Count == 0)
                    {
                        this.ShowMessage("项目信息不存在，不允许保存！");
                        return false;
                    }


                    if (!this.txtCustomer.Text.Trim().Equals("") && aDataSet.Tables[0].Rows.Count > 0)
                    {

                        // Although written as a left join, the KHXX_MC condition in the where
                        // clause means only project rows whose linked KHXX row carries the typed
                        // customer name are counted.
                        aTSQL.Clear();
                        aTSQL.Add("select  1 from YXXM  ");
                        aTSQL.Add("   left join KHXX on KHXX_CRMKHID = YXXM_CRMKHID  ");
                        aTSQL.Add("    where YXXM_MC = :pYXXM_MC and  KHXX_MC =:pKHXX_MC  ");
                        aTSQL.ParamByName("pYXXM_MC").Value = this.txtXM.Text.Trim();
                        aTSQL.ParamByName("pKHXX_MC").Value = this.txtCustomer.Text.Trim();

                        aDataSet = aTDB.OpenDataSet(aTSQL);

                        if (aDataSet.Tables[0].Rows.Count == 0)
                        {
                            this.ShowMessage("项目与客户信息不匹配，不允许保存！");
                            return false;
                        }
                    }

                }

            }
            // These mandatory rules run after the existence checks, which skipped blank values. A
            // blank customer or project is therefore caught only here, and only when the Title
            // flag is Y.
            if (PZ.CustomerTitle == "Y")
            {
                if (this.txtCustomer.Text.Trim().Equals(""))
                {
                    this.ShowMessage("客户不允许为空");
                    return false;
                }
            }

            if (PZ.ProjectTitle == "Y")
            {
                if (this.txtXM.Text.Trim().Equals(""))
                {
                    this.ShowMessage("项目不允许为空");
                    return false;
                }
            }
            string Message = "";
            if (this.ControlState == TControlState.Edit)
            {
              // In edit mode, each grid row is compared with the material usage applications
              // already raised for it, provided the ReserveAutoDetailFlag read into JSJH is Y.
              // YLZDMXMC collects one line per mismatching row so they can all go into a single
              // confirmation.
              string  JSJH = XLBJDUtils.GetQuotationConfig(100860064).ReserveAutoDetailFlag;
              string YLZDMXMC = string.Empty;
                double xh, xssx;
                string XLID, GGID, BZID, DYDJID;
                for (int iRow = 0; iRow < this.grdQuotationItems.NewRows.Count; iRow++)
                {
                    // Message is reused here to hold the row's HasYLDZSQ flag. Y means a usage
                    // application already exists for the row.
                    Message = this.grdQuotationItems.GetValueByFieldName("HasYLDZSQ", this.grdQuotationItems.NewRows[iRow]).Trim();
                    // A row marked for deletion that already has an application stops the save
                    // outright, before any mismatch checks run.
                    if (this.grdQuotationItems.NewRows[iRow].Attributes["EditAction"] == "D")
                    {
                        if (Message.Equals("Y"))
                        {
                            ShowMessage("不允许删除已经生成用量制定申请的记录！");
                            return false;
                        }
                    }
                    // The query looks for a detail row of this quote's application with the same
                    // XH but a different model, spec, standard or voltage ID. A hit means the grid
                    // row's IDs no longer match that application detail.
                    if (JSJH == "Y" && Message.Equals("Y"))
                    {
                        xh = CMISproConvert.StrToFloat(this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XH", this.grdQuotationItems.NewRows[iRow]).Trim());
                        xssx = CMISproConvert.StrToFloat(this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XSSX", this.grdQuotationItems.NewRows[iRow]).Trim());
                        XLID = this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLXHID", this.grdQuotationItems.NewRows[iRow]).Trim();
                        GGID = this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLGGID", this.grdQuotationItems.NewRows[iRow]).Trim();
                        BZID = this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_XLBZID", this.grdQuotationItems.NewRows[iRow]).Trim();
                        DYDJID = this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_DYDJID", this.grdQuotationItems.NewRows[iRow]).Trim();

                        aTSQL.Clear();
                        aTSQL.Add(@" select XLXSBJYLZD_BJDID  from XLXSBJYLZD 
                                            where  XLXSBJYLZD_BJDID=:pBJDID and exists(
                                            select 1 from  XLXSBJYLZDMX 
                                            where (XLXSBJYLZDMX_BJDXLXHID<>:pBJDXLXHID or XLXSBJYLZDMX_BJDXLGGID<>:pBJDXLGGID 
	                                            or XLXSBJYLZDMX_BJDXLBZID<>:pBJDXLBZID or XLXSBJYLZDMX_BJDDYDJID<>:pBJDDYDJID )
	                                            and XLXSBJYLZDMX_SQDH=XLXSBJYLZD_SQDH and XLXSBJYLZDMX_BJDXH=:pBJDXH
                                            )   ");
                        aTSQL.ParamByName("pBJDID").Value = this.txtBJDID.Text.Trim();
                        aTSQL.ParamByName("pBJDXLXHID").Value = XLID;
                        aTSQL.ParamByName("pBJDXLGGID").Value = GGID;
                        aTSQL.ParamByName("pBJDXLBZID").Value = BZID;
                        aTSQL.ParamByName("pBJDDYDJID").Value = DYDJID;
                        aTSQL.ParamByName("pBJDXH").Value = xh;

                        DataSet aDataSet = aTDB.OpenDataSet(aTSQL);

                        if (aDataSet.Tables[0].Rows.Count > 0)
                        {
                            // Example: xssx 3 with IDs A, B, C and D appends "[3] [A    B    C
                            // D]" and a line break, so each mismatch shows on its own line in the
                            // question.
                            YLZDMXMC += string.Format("[{0}] [{1}    {2}    {3}    {4}]\r\n", xssx, XLID, GGID, BZID, DYDJID);
                        }

                    }
                }
                // The Confirm question needs a postback round trip. On the first pass there is no
                // answer yet, so the method asks and returns false. On the next save the answer is
                // read: N aborts, Y continues, and Clear resets the stored answer either way.
                if (!string.IsNullOrEmpty(YLZDMXMC))
                {
                    Confirm.Register("IsQD", "如下报价单明细型号规格标准电压等级与材料用量制定申请明细不一致，是否继续？\r\n" + YLZDMXMC);
                    Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                    if (Confirm.GetValue("IsQD").Trim().Equals(""))
                    {
                        Confirm.Ask("IsQD");
                        return false;
                    }
                    else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                    {
                        Confirm.Clear();
                        return false;
                    }
                    else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                    {
                        Confirm.Clear();
                    }
                }


            } 

            // When the category lists at least two mutually exclusive factors, no kept row may
            // carry a non-zero value in more than one of their TZYZ_ columns. Example: "12;15;"
            // splits into 12 and 15, and a row with TZYZ_12 = 3.5 and TZYZ_15 = 1 gives CYZS 2,
            // which stops the scan at that row.
            Dictionary<string, string> dicYZ = XLBJDUtils.GetBJDYZ(this.CategoryCombo.SelectedValue.Trim());
            int CYZS = 0;
            string YZIDList = dicYZ["HCYZIDList"];
            string YZMCList = dicYZ["HCYZMCList"];
            string[] YZIDArray = YZIDList.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (YZIDArray.Length >= 2)
            {
                // iRow counts only rows not marked for deletion, so the reported row number is the
                // row's position among kept rows.
                int iRow = 0;
                foreach (GridViewRow dr in grdQuotationItems.NewRows)
                {
                    CYZS = 0;
                    if (!dr.Attributes["EditAction"].Equals("D"))
                    {
                        iRow += 1;
                        for (int i = 0; i < YZIDArray.Length; i++)
                        {
                            if (CMISproConvert.StrToFloat(this.grdQuotationItems.GetValueByFieldName("TZYZ_" + YZIDArray[i].Trim(), dr).Trim()) != 0)
                            {
                                CYZS += 1;
                            }
                        }
                        if (CYZS >= 2)
                        {
                            break;
                        }
                    }
                }
               
                // CYZS is reset for every row and the loop breaks at the first row reaching 2. A
                // value of 2 or more here therefore comes from exactly the row that iRow names.
                if (CYZS >= 2)
                {
                    ShowMessage("第" + iRow.ToString() + "行：" + YZMCList + "-不允许同时维护！");
                    return false;
                }
            }

            // In copy mode the user is asked whether to refresh list prices and recalculate, but
            // only when all of the following hold: detail copying is allowed, IsJGEJGB returns
            // false for the price table, the table is the same as the source quote's, and the
            // table has summary items. The answer is kept in txtRefOldJGBBJ as Y or N.
            if (this.ControlState == TControlState.Copy)
            {
                if (CanCopyMX.Value.Equals("Y"))
                {
                    if (!XLBJDUtils.IsJGEJGB(this.cbxJGBID.SelectedValue.Trim()))
                    {
                        if (this.cbxJGBID.SelectedValue.Trim().Equals(this.txtOldJGBID.Value.Trim()))
                        {
                            if (XLBJDUtils.HasSummaryItemForGroup(this.cbxJGBID.SelectedValue.Trim()))
                            {
                                Confirm.Register("IsQD", "是否按价格表最新价刷新表价、重算报价？");
                                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                                {
                                    Confirm.Ask("IsQD");
                                    return false;
                                }
                                else if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                                {
                                    Confirm.Clear();
                                    this.txtRefOldJGBBJ.Value = "N";
                                }
                                else if (Confirm.GetValue("IsQD").Trim().Equals("Y"))
                                {
                                    Confirm.Clear();
                                    this.txtRefOldJGBBJ.Value = "Y";
                                }
                            }
                        }
                    }
                }
            }

            
            if (this.ControlState == TControlState.Copy) { ctrlState.Value = "C"; } else if (this.ControlState == TControlState.Add) { ctrlState.Value = "I"; }
            else if (this.ControlState == TControlState.Edit) { ctrlState.Value = "E"; }



            // SetXssxBeforeSave is skipped in filter state. Otherwise it receives the quote ID
            // plus the current page index and page size of pgBar.
            if (!this.IsFilterState())
            {
                SetXssxBeforeSave(this.txtBJDID.Text.Trim(), this.pgBar.CurrentPageIndex, this.pgBar.PageSize);
            }

            XLBJD_BDOBill BillEntity = this.entity;
            string WarnMessage = "";

            // With CanResetJG set to Y, a zero copper or aluminium price is refused when the
            // category has the matching TBJCLID or LBJCLID. Both can appear in one message, for
            // example "铜价、铝价不允许为0！".
            if (BillEntity.CanResetJG == "Y")
            {
                WarnMessage = "";
                ComponentCategoryInfo aBJFLXX = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());
                if (!aBJFLXX.XLXSBJFL_TBJCLID.Equals(""))
                {
                    if (this.txtTJ.Value == 0)
                        WarnMessage += "铜价";

                }

                if (!aBJFLXX.XLXSBJFL_LBJCLID.Equals(""))
                {
                    if (this.txtLJ.Value == 0)
                    {
                        if (!WarnMessage.Equals(""))
                            WarnMessage += "、";
                        WarnMessage += "铝价";
                    }

                }

                if (!WarnMessage.Equals(""))
                {
                    ShowMessage(WarnMessage + "不允许为0！");
                    return false;
                }
            }
            WarnMessage = "";

            // Runs only when the extra-information panel is visible. Each configuration row from
            // GetControlSettings is tested for applicability, then its value is read from the
            // matching control and stored under XLXSBJKZXX_ plus the row's DYZD.
            if (this.divFJXX.Visible)
            {
                DataSet aDataSet_KZXX = XLBJDUtils.GetControlSettings();

                // Clearing first stops entries from an earlier save attempt surviving into this
                // one.
                entity.sFJXXParams.Clear();
                for (int iRow = 0; iRow < aDataSet_KZXX.Tables[0].Rows.Count; iRow++)
                {
                    #region   行判断维护权限                                     
                    if ((aDataSet_KZXX.Tables[0].Rows[iRow]["XLXSBJKZXXSZ_XSBZ"].ToString().Trim()) != "")  //行显示判断   
                    {
                        // The list is wrapped in commas so matching works on whole items.
                        // ",0010,0020," contains ",0010,", but a value of "10" gives ",10,", which
                        // does not match. A blank txtWPID falls back to 0010.
                        string XSBZ = "," + aDataSet_KZXX.Tables[0].Rows[iRow]["XLXSBJKZXXSZ_XSBZ"].ToString().Trim() + ",";
                        string WPBZ = this.txtWPID.Value.Trim().Equals("") ? "0010" : this.txtWPID.Value.Trim();
                        if (!XSBZ.Contains("," + WPBZ + ","))
                        {
                            continue;
                        }
                    }

                    //产品线 
                    if ((aDataSet_KZXX.Tables[0].Rows[iRow]["XLXSBJKZXXSZ_SYBJFLID"].ToString().Trim()) != "")
                    {
                        string SYBJFL = "," + aDataSet_KZXX.Tables[0].Rows[iRow]["XLXSBJKZXXSZ_SYBJFLID"].ToString().Trim() + ",";
                        string BJFLID = this.CategoryCombo.SelectedValue.Trim();
                        if (!SYBJFL.Contains("," + BJFLID + ","))
                        {
                            continue;
                        }
                    }

                    // A non-blank XSBZ, SYBJFLID or WHBZ list skips the row unless the current
                    // value is in it. A blank list lets the row apply to every value.
                    if ((aDataSet_KZXX.Tables[0].Rows[iRow]["XLXSBJKZXXSZ_WHBZ"].ToString().Trim()) != "")
                    {
                        string WHBZ = "," + aDataSet_KZXX.Tables[0].Rows[iRow]["XLXSBJKZXXSZ_WHBZ"].ToString().Trim() + ",";
                        string WPBZ = this.txtWPID.Value.Trim().Equals("") ? "0010" : this.txtWPID.Value.Trim();
                        if (!WHBZ.Contains("," + WPBZ + ","))
                        {
                            continue;
                        }
                    }

                    #endregion

                    // Control IDs are built from a prefix (txt, cbx or dat, depending on the data
                    // type and input mode) followed by DYZD. When no control is found, Value stays
                    // empty.
                    string DYZD = "XLXSBJKZXX_" + aDataSet_KZXX.Tables[0].Rows[iRow]["XLXSBJKZXXSZ_DYZD"].ToString().Trim();
                    string Value = "";

                    #region 取值
                    // A numeric value of 0 is stored as empty, so a required number set to 0
                    // counts as missing.
                    if (aDataSet_KZXX.Tables[0].Rows[iRow]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("A"))        //数字  
                    {
                        gtNumTextBox aCtrl = (gtNumTextBox)CurMaster.ContentFormControl.FindControl("txt" + DYZD);

                        if (aCtrl != null)
                            Value = aCtrl.Value.ToString();

                        if (Value.Equals("0"))
                            Value = "";
                    }

                    else if (aDataSet_KZXX.Tables[0].Rows[iRow]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("B")) //字符          
                    {
                        if (aDataSet_KZXX.Tables[0].Rows[iRow]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("A"))//手工 
                        {
                            gtTextBox aCtrl = (gtTextBox)CurMaster.ContentFormControl.FindControl("txt" + DYZD);

                            if (aCtrl != null)
                                Value = aCtrl.Text.Trim();
                        }
                        else if (aDataSet_KZXX.Tables[0].Rows[iRow]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("B")) //单选 
                        {
                            gtComboBox aCtrl = (gtComboBox)CurMaster.ContentFormControl.FindControl("cbx" + DYZD);

                            if (aCtrl != null)
                            {
                                Value = aCtrl.SelectedValue.Trim();
                                // getStringByte measures the selected value, and any result above
                                // 250 stops the save with the field's display name.
                                if (getStringByte(Value) > 250)
                                {
                                    ShowMessage(aDataSet_KZXX.Tables[0].Rows[iRow]["XLXSBJKZXXSZ_MC"].ToString().Trim() + "的选项长度已超过250字节，请重新选择！");
                                    return false;
                                }
                            }
                        }
                        else if (aDataSet_KZXX.Tables[0].Rows[iRow]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("C"))//多选   
                        {
                            gtCheckedDropDownList aCtrl = (gtCheckedDropDownList)CurMaster.ContentFormControl.FindControl("cbx" + DYZD);

                            if (aCtrl != null)
                            {
                                Value = aCtrl.SelectedValue.Trim();
                                if (getStringByte(Value) > 250)
                                {
                                    ShowMessage(aDataSet_KZXX.Tables[0].Rows[iRow]["XLXSBJKZXXSZ_MC"].ToString().Trim() + "的选项长度已超过250字节，请重新选择！");
                                    return false;
                                }
                            }
                        }
                    }
                    else if (aDataSet_KZXX.Tables[0].Rows[iRow]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("D")) //长字符串
                    {
                        if (aDataSet_KZXX.Tables[0].Rows[iRow]["XLXSBJKZXXSZ_SRFS"].ToString().Trim().Equals("A")) //手工 
                        {
                            gtTextBox aCtrl = (gtTextBox)CurMaster.ContentFormControl.FindControl("txt" + DYZD);

                            if (aCtrl != null)
                                Value = aCtrl.Text.Trim();
                        }

                    }
                    else if (aDataSet_KZXX.Tables[0].Rows[iRow]["XLXSBJKZXXSZ_SJLX"].ToString().Trim().Equals("C")) //日期         
                    {
                        gtDateTimeTextBox aCtrl = (gtDateTimeTextBox)CurMaster.ContentFormControl.FindControl("dat" + DYZD);

                        if (aCtrl != null)
                            Value = aCtrl.Text.Trim();

                        // Empty dates are stored as null rather than as empty strings.
                        if (Value.Equals(""))
                            Value = null;
                    }
                    #endregion

                    #region 非空判断
                    // 非空判断
                    if ((Value == "" || Value == null) && (aDataSet_KZXX.Tables[0].Rows[iRow]["BT"].ToString().Equals("Y")))
                    {
                        if (DYZD.Contains("KZSZ"))
                        {
                            if (!WarnMessage.Equals("")) WarnMessage += "、";

                            WarnMessage += aDataSet_KZXX.Tables[0].Rows[iRow]["XLXSBJKZXXSZ_MC"].ToString().Trim();
                        }

                        else
                        {
                            ShowMessage(aDataSet_KZXX.Tables[0].Rows[iRow]["XLXSBJKZXXSZ_MC"].ToString().Trim() + "不允许为空！");
                            return false;
                        }
                    }
                    entity.sFJXXParams.Add(DYZD, Value);
                    #endregion
                }
                // The KZSZ warning is only shown, naming every such field in one message; the
                // method carries on with the remaining checks.
                if (!WarnMessage.Equals("")) ShowMessage(WarnMessage + "存入0值！");
            }

            // Rows not marked for deletion whose BJDHQCLCBTZ flag is Y must have a BJDHQCLCB of at
            // least 0.
            for (int iRow = 0; iRow < this.grdQuotationItems.NewRows.Count; iRow++)
            {
                if (this.grdQuotationItems.NewRows[iRow].Attributes["EditAction"] != "D")
                {
                    if (
                    this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJDHQCLCBTZ", this.grdQuotationItems.NewRows[iRow]).Trim().Equals("Y")
                    )
                    {
                        if (CMISproConvert.StrToFloat(this.grdQuotationItems.GetValueByFieldName("XLXSBJDMX_BJDHQCLCB", this.grdQuotationItems.NewRows[iRow]).Trim()) < 0)
                        {
                            ShowMessage("手动调整报价单行情料价不允许小于0！");
                            return false;
                        }
                    } 
                }
            }
            // Reached only when every check above has passed; the base class check then decides
            // the result.
            return base.DataLogicValid();
        }
    }
}
