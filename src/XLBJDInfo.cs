/*
 * Code-behind for a quotation record page that overrides lifecycle hooks of its base bill page.
 * LoadRecord fills display controls, copies loaded values into hidden "old" fields, resolves the
 * stored region code into province, city and county lists, and sets entity.fCanE from two table
 * checks. OnNewRecorder and OnCopyRecorder reset fields; copying also derives a suffixed id from
 * the source record. Grid_BeforeHeaderMenuClick exports the visible detail columns to an .xls file
 * and starts a hidden-iframe download. InitQueryString picks entity.BJDID and the detail filters,
 * and ReportRecordSetAdd sets sReportTag "Y" so that the next pass skips paging and filters.
 */
namespace BraraRia.CableSalesQuote
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.SessionState;
    using BraraRia.N_CONTROL;
    using BraraRia.N_MISPRO;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MISPRO.MISPROAS;
    using BraraRia.N_MISPRO.Utility;
    using BraraRia.N_WORKFLOW;
    using Newtonsoft.Json;


    public partial class XLBJDInfo : BraraRia.N_MODEL.Page.BDOBillBase
    {
        /// <summary>
        /// 刷新界面
        /// </summary>
        protected override void LoadRecord()
        {
            base.LoadRecord();

            // The workflow step name is looked up from the workflow id and step id stored on the
            // record.
            txtLCZT.Text = _CurWorkFlow.GetWPName(txtWFID.Value.Trim(), txtWPID.Value.Trim());
            // The tax-inclusive checkbox shows the stored "Y" or "N".
            TaxInclusiveCheck.Checked = txtJZBJHS.Text.Trim().Equals("Y");

            // Snapshot of the adjustment and leftover values, customer, price table and project as
            // loaded. txtOLDBJDID is cleared here, while txtOLDBJDID2 keeps the loaded id, which
            // OnCopyRecorder uses as its attachment and extra-info source.
            txtOLDTJ.Value = AdjustmentBox.Value.ToString();
            txtOLDLJ.Value = LeftoverNumBox.Value.ToString();
            txtBGQKHID.Value = txtKHID.Text.ToString();
            txtBGQKH.Value = txtCustomer.Text.ToString();

            cbxFKQXNR.SelectedValue = txtFKQXNR.Text.Trim();
            txtOLDBJDID.Value = "";
            txtOLDBJDID2.Value = txtBJDID.Text.Trim();
            txtOldJGBID.Value = cbxJGBID.SelectedValue.Trim();
            txtOLDXM.Value = txtXM.Text.Trim();

            // A row whose XZQH_FID is "86" selects only the province. A row with no county text is
            // a city whose parent is the province. Any other row is a county: its parent is the
            // city, and a second lookup of that parent supplies the province. For example, a
            // county row with FID C loads row C and takes C's FID as the province.
            TDatabase MyDataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder mSql = new SqlBuilder(MyDataBase);
            mSql.Clear();
            mSql.Add("select XZQH_XZQHID,XZQH_FID,XZQH_PROVINCE,XZQH_CITY,XZQH_COUNTY from XZQH where XZQH_XZQHID = :pXZQHID ");
            mSql.ParamByName("pXZQHID").Value = txtXZQHID.Value.Trim();
            DataSet mDs = MyDataBase.OpenDataSet(mSql);
            // When the region id matches no row, the three lists keep whatever they already held.
            if (mDs.Tables[0].Rows.Count > 0)
            {
                if (mDs.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim().Equals("86"))
                {
                    CustomerProvinceList.SelectedValue = mDs.Tables[0].Rows[0]["XZQH_XZQHID"].ToString().Trim();
                    CustomerCityList.SelectedValue = "";
                    CustomerCountyList.SelectedValue = "";
                }
                else
                {
                    if (mDs.Tables[0].Rows[0]["XZQH_COUNTY"].ToString().Trim().Equals(""))
                    {
                        CustomerProvinceList.SelectedValue = mDs.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim();
                        CustomerCityList.SelectedValue = mDs.Tables[0].Rows[0]["XZQH_XZQHID"].ToString().Trim();
                        CustomerCountyList.SelectedValue = "";
                    }
                    else
                    {
                        CustomerCityList.SelectedValue = mDs.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim();
                        CustomerCountyList.SelectedValue = mDs.Tables[0].Rows[0]["XZQH_XZQHID"].ToString().Trim();

                        mSql.Clear();
                        mSql.Add("select XZQH_XZQHID,XZQH_FID,XZQH_PROVINCE,XZQH_CITY,XZQH_COUNTY from XZQH where XZQH_XZQHID = :pXZQHID ");
                        mSql.ParamByName("pXZQHID").Value = mDs.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim();
                        // If the parent city row is missing, the city and county are set but the
                        // province list is left as it was.
                        DataSet mDs_SJDQ = MyDataBase.OpenDataSet(mSql);
                        if (mDs_SJDQ.Tables[0].Rows.Count > 0)
                        {
                            CustomerProvinceList.SelectedValue = mDs_SJDQ.Tables[0].Rows[0]["XZQH_FID"].ToString().Trim();
                        }
                    }
                }
            }

            // Editing is blocked when any detail row of this id has XLXSBJDMX_BDBZ other than '0'.
            // Failing that, it is blocked when the id exists in BJD. fCanE is true only when both
            // queries return no rows.
            mSql.Clear();
            mSql.Add("select  top 1 XLXSBJDBDMX_BJDID from XLXSBJDBDMX where XLXSBJDBDMX_BJDID = :pBJDID and XLXSBJDBDMX_BDBZ <> '0' ");
            mSql.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
            if (MyDataBase.OpenDataSet(mSql).Tables[0].Rows.Count > 0)
            {
                entity.fCanE = false;
            }
            else
            {
                mSql.Clear();
                mSql.Add("select 1 from BJD where BJD_BJDID = :pBJDID");
                mSql.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                if (MyDataBase.OpenDataSet(mSql).Tables[0].Rows.Count > 0) entity.fCanE = false; else entity.fCanE = true;
            }

            // Only on first render. The alert shows only when config 100860068's AutoConfirmTaskId
            // is non-empty, contains the current step id as a substring, and txtZDZDLX holds text.
            if (!this.IsPostBack)
            {
                string strZDQRWPID;
                strZDQRWPID = XLBJDUtils.GetQuotationConfig(100860068).AutoConfirmTaskId;
                if (!strZDQRWPID.Equals(""))
                {
                    if (strZDQRWPID.Contains(txtWPID.Value.Trim()))
                    {
                        if (!txtZDZDLX.Value.Trim().Equals(""))
                        {
                            // The text is HTML-encoded before it is placed inside the
                            // single-quoted JavaScript literal. The 100 ms timeout delays the
                            // alert until after the page starts rendering.
                            string eMsg = Server.HtmlEncode(txtZDZDLX.Value.Trim());
                            string ScriptText = string.Format("window.setTimeout(function(){{ alert('自动撞单提醒：' + '{0}' + ''); }}, 100);", eMsg);
                            ClientScript.RegisterStartupScript(base.GetType(), "Script_SHowMesage", ScriptText, true);
                        }
                    }
                }
            }

            string strJSLMList;
 
            // On every postback the extra-info panel divFJXX is rebuilt. The category list comes
            // from GetHidJSLMList, using the selected category and the three Y/N flags. The same
            // LoadFJXX/setFJXXControlState pair recurs in the copy ("C"), edit ("E") and
            // empty-record hooks.
            if (IsPostBack)
            {
                strJSLMList = XLBJDUtils.GetHidJSLMList(CategoryCombo.SelectedValue.Trim(), this.IsXJY.Value.Equals("Y"), this.IsSJY.Value.Equals("Y"), this.IsHJY.Value.Equals("Y"));
                LoadFJXX(true, "", txtBJDID.Text, divFJXX, strJSLMList);
                setFJXXControlState(divFJXX, false, txtBJDID.Text, true, "");
            }
            
            // The hidden txtHidKHID is the single source for both the customer id textbox and the
            // customer combo.
            txtKHID.Text = txtHidKHID.Value.Trim();
            cbxKHID.SelectedValue = txtHidKHID.Value.Trim();
            InitLable_TLJ();

            // Only on first render. The standard step id for workflow "XLXSBJ_BJD" at the current
            // step is read. InsertFKMX runs only when config 100860000 has SalesStandardInfo "Y"
            // and that step is "0030" or "ZZZZ".
            string zdsp;
            if (!IsPostBack)
            {
                zdsp=BraraRia.N_WORKFLOW.TWorkflow.Utils.WFGetBZSWID("XLXSBJ_BJD", txtWPID.Value.Trim());
                if (XLBJDUtils.GetQuotationConfig(100860000).SalesStandardInfo == "Y"&&(zdsp == "0030"||zdsp=="ZZZZ"))
                {
                    XLBJDUtils.InsertFKMX(CurSession, txtBJDID.Text.Trim());
                }
            }
            

            // The marker label beside the price-table label follows its visibility.
            lblJGBIDMH.Visible = lblJGBID.Visible;

        }

        /// <summary>
        /// 新建记录完成
        /// </summary>
        protected override void OnNewRecorder()
        {
            // After the base creates a blank record, workflow, snapshot and link fields are
            // cleared. The maintainer becomes the current user, dates become now, and txtFZBZ
            // starts as "N".
            base.OnNewRecorder();

            txtWPID.Value = "";
            txtLCZT.Text = "";
            txtHJXX.Text = "";
            txtOLDBJDID2.Value = "";

            txtWHR.Text = CurSession.UserName.Trim();
            txtWHRID.Value = CurSession.UserId.Trim();
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now.ToString());
            datQuotationDate.Text = CMISproConvert.ConvertDate(DateTime.Now.ToString());


            // The checkbox and txtJZBJHS are set together. LoadRecord re-derives the checkbox from
            // this "Y" text.
            TaxInclusiveCheck.Checked = true;
            txtJZBJHS.Text = "Y";

            cbxFKQXNR.SelectedValue = "";
            txtZT.Value = "";
            txtYBJDIDS.Value = "";

            txtZDZDLX.Value = "";

            txtKHID.Text = "";
            cbxKHID.Text = "";
            txtOLDTJ.Value = "";
            txtOLDLJ.Value = "";
            txtBGQKHID.Value = "";
            txtBGQKH.Value = "";

            txtOLDXM.Value = "";
            txtXMID.Value = "";

            txtFZBZ.Value = "N";
            txtBJSQDH.Value = "";

            // YXXM_XMID
            if (PageParam.ContainsKey("YXXM_XMID"))
            {
                // When opened with a YXXM_XMID parameter, project, customer, name and region come
                // from page parameters. The handler is then called with null arguments so the
                // dependent logic of a manual selection runs too.
                txtXMID.Value = PageParam.GetRTrimString("YXXM_XMID");
                txtCustomer.Text = PageParam.GetRTrimString("KHMC");
                txtXM.Text = PageParam.GetRTrimString("MC");
                CustomerProvinceList.SelectedValue=PageParam.GetRTrimString("SQXM_KHSZDPRO");
                CustomerCityList.SelectedValue = PageParam.GetRTrimString("SQXM_KHSZDCITY");

                SetTXYValue(PageParam.GetRTrimString("SQXM_FZRMC"));
                cbxTXY_SelectedIndexChanged(null, null);
            }
            else
            {

                // Without a project parameter, the current user's XSY_TXY is looked up among rows
                // whose XSY_TYBZ is not 'Y'. It is applied only when exactly one row matches; zero
                // or several rows leave it unset.
                TDatabase MyDataBase = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder mySQL = new SqlBuilder(MyDataBase);
                mySQL.Add(" select XSY_TXY from XSY where 1=1 and ISNULL(XSY_TYBZ,'N') <> 'Y' and XSY_GH = :pXSYGH");
                mySQL.ParamByName("pXSYGH").Value = CurSession.UserId;
                DataSet mDs = MyDataBase.OpenDataSet(mySQL);
                if (mDs.Tables[0].Rows.Count == 1)
                {
                    SetTXYValue(mDs.Tables[0].Rows[0]["XSY_TXY"].ToString().Trim());
                    cbxTXY_SelectedIndexChanged(null, null);
                }
            }

            // Clears the detail-grid filter controls.
            ClearFilterCtrl();
        }
        /// <summary>
        /// 复制记录完成
        /// </summary>
        protected override void OnCopyRecorder()
        {
            // The copy keeps most copied fields but clears workflow state, zeroes the totals,
            // restamps the maintainer, and sets txtFZBZ to "Y" unless a source id below changes
            // it.
            base.OnCopyRecorder();

            txtWPID.Value = "";
            txtZDZDLX.Value = "";
            txtLCZT.Text = "";

            txtZJE.Value = 0;
            txtZZL.Value = 0;
            txtLRL.Value = 0;
            txtYSFY.Value = 0;
            txtWHR.Text = CurSession.UserName.Trim();
            txtWHRID.Value = CurSession.UserId.Trim();

            // Config 100860000 is read once here. Its BidUnitSubtotal flag decides both the date
            // reset and the TJ/LJ refresh further down.
            BidFormConfig mXLXSBJPZXX = XLBJDUtils.GetQuotationConfig(100860000);

            //报价日期默认今日
            if (!mXLXSBJPZXX.BidUnitSubtotal.Equals("Y")) datQuotationDate.Text = DateTime.Now.Date.ToString().Trim();
            datWHSJ.Value = CMISproConvert.ConvertTime(DateTime.Now.ToString());
            txtOLDTJ.Value = "";
            txtOLDLJ.Value = "";
            txtOLDXM.Value = "";
            txtXMID.Value = "";
            txtSQRQ.Value = "";
            txtSQRGH.Value = "";
            txtSQRID.Value = "";
            txtSQRQ.Value = "";
            txtZT.Value = "";
            txtYBJDIDS.Value = "";
            txtFZBZ.Value = "Y";
            txtBJSQDH.Value = "";

                     
            //设置原报价单编号
            if (!this.txtOLDBJDID.Value.Trim().Equals(""))
            {
                
                // When txtOLDBJDID is set, the copy becomes a numbered variant of the root id from
                // GetYBJDID, with txtFZBZ "A" and txtZT "Z".
                string strYBJDID = XLBJDUtils.GetYBJDID(this.txtOLDBJDID.Value.Trim());
                txtFZBZ.Value = "A";
                txtZT.Value = "Z";
               
                txtYBJDIDS.Value = strYBJDID;

                TDatabase MyDataBase = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder mySQL = new SqlBuilder(MyDataBase);
                // Finds the highest existing id of the form root-suffix. The SQL max compares
                // these ids as strings.
                mySQL.Add("select max(XLXSBJD_BJDID) from XLXSBJD where XLXSBJD_BJDID like :pBJDID");
                mySQL.ParamByName("pBJDID").Value = strYBJDID + "-%";
                DataSet mDs = MyDataBase.OpenDataSet(mySQL);
                if (mDs.Tables[0].Rows.Count > 0)
                {
                    string sMaxBJDID = mDs.Tables[0].Rows[0][0].ToString().Trim();
                    // An aggregate returns one row even with no match, so an empty max gives
                    // root-01. Otherwise the text after the last '-' is incremented and
                    // left-padded to two digits. For example, max Q100-07 becomes 7 + 1 = 8, so
                    // Q100-08; max Q100-99 gives Q100-100.
                    if (sMaxBJDID.Equals("")) txtBJDID.Text = strYBJDID + "-01"; else txtBJDID.Text = strYBJDID + "-" + Convert.ToString(CMISproConvert.StrToFloat(sMaxBJDID.Substring(sMaxBJDID.LastIndexOf('-') + 1)) + 1).PadLeft(2, '0');

                }
                else
                {
                    txtBJDID.Text = strYBJDID + "-01";
                }
            }

            // The source record's document group is copied once, with count argument 1. Only the
            // first returned id is written to the master's txtDOCGRPID, and only when that control
            // exists.
            double sOLDDOCGRPID = GetDOCGRPID(txtOLDBJDID2.Value);
             
             //复制附加信息的附件（只复制单条）
             if (sOLDDOCGRPID > 0)
             {
                 HiddenField txtDOCGRPID = (HiddenField)CurMaster.FindControl("txtDOCGRPID");
                 if (null != txtDOCGRPID)
                 {
                     txtDOCGRPID.Value = Convert.ToString(CopyAttach(sOLDDOCGRPID, 1)[0]);
                 }
             }

            // With CopyFromList "Y", the extended copy handler runs as if its button were clicked;
            // otherwise CanCopyMX is set to "N".
            if (PageParam.GetRTrimString("CopyFromList").Equals("Y"))
            {
                btnCopyEx_Click(null, null);
            }
            else CanCopyMX.Value = "N";
            
            // Extra info is loaded in copy mode "C" from the source id held in txtOLDBJDID2, not
            // from the new id.
            string strJSLMList = XLBJDUtils.GetHidJSLMList(CategoryCombo.SelectedValue.Trim(), this.IsXJY.Value.Equals("Y"), this.IsSJY.Value.Equals("Y"), this.IsHJY.Value.Equals("Y"));
            LoadFJXX(true, "C", this.txtOLDBJDID2.Value, divFJXX, strJSLMList);
            //附加信息
            setFJXXControlState(divFJXX, true, this.txtOLDBJDID2.Value, true, "");


            ClearFilterCtrl();
            // When BidUnitSubtotal is not "Y" and the price table passes IsJGEJGB, TJ and LJ are
            // read for the quotation date, category, tax flag and table. StrToFloat receives 0 as
            // the fallback.
            if (!mXLXSBJPZXX.BidUnitSubtotal.Equals("Y"))
            {
                if (XLBJDUtils.IsJGEJGB(this.cbxJGBID.SelectedValue.Trim()))
                {
                    Dictionary<string, string> sTLJ = GetTLJByRQ(datQuotationDate.Text, CategoryCombo.SelectedValue.Trim(), TaxInclusiveCheck.Checked, this.cbxJGBID.SelectedValue.Trim());

                    AdjustmentBox.Value = CMISproConvert.StrToFloat(sTLJ["TJ"], 0);
                    LeftoverNumBox.Value = CMISproConvert.StrToFloat(sTLJ["LJ"], 0);
                }
            }

            string strOption;
            // When option BJU051 is "Y", the category is replaced by the value of option BJU019.
            strOption = GetOption("BJU051");
            if (strOption == "Y")
            {
                CategoryCombo.SelectedValue =GetOption("BJU019");
            }

            

        }
        /// <summary>
        /// 编辑前事件完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        protected override bool Master_BeforeEditAction(object sender, EventArgs e)
        {
            // The panel is rebuilt in edit mode "E" before the base check, so it is rebuilt even
            // when the base refuses the edit.
            string strJSLMList = XLBJDUtils.GetHidJSLMList(CategoryCombo.SelectedValue.Trim(), this.IsXJY.Value.Equals("Y"), this.IsSJY.Value.Equals("Y"), this.IsHJY.Value.Equals("Y"));
            LoadFJXX(true, "E", txtBJDID.Text, divFJXX, strJSLMList);
            setFJXXControlState(divFJXX, true, txtBJDID.Text, true, "");

            if (!base.Master_BeforeEditAction(sender, e)) return false;

            return true;
        }
        /// <summary>
        /// 确定记录集完成
        /// </summary>
        protected override void OnNullRecorder()
        {
            // With no current record, the panel is loaded with the last state flag false.
            base.OnNullRecorder();
            string strJSLMList = XLBJDUtils.GetHidJSLMList(CategoryCombo.SelectedValue.Trim(), this.IsXJY.Value.Equals("Y"), this.IsSJY.Value.Equals("Y"), this.IsHJY.Value.Equals("Y"));
            LoadFJXX(true,"", txtBJDID.Text, divFJXX, strJSLMList);
            setFJXXControlState(divFJXX, false, txtBJDID.Text, false, "");
        }

        /// <summary>
        /// 标记打印
        /// </summary>

        protected override void ReportRecordSetAdd()
        {
            // InitQueryString reads this "Y" once, skips the paging and filter assignment for that
            // pass, then resets it to "N".
            base.ReportRecordSetAdd();
            sReportTag = "Y";
        }

        protected override bool Grid_BeforeHeaderMenuClick(object sender, AjaxGridViewMenuClickEventArgs e)
        {
            // Intercepts the header menu to export. Every path returns false.
            if (!base.Grid_BeforeHeaderMenuClick(sender, e)) return false;

            // Page index and size are set to 0 before SetQuerySql. The filters mirror the ones
            // InitQueryString assigns.
            entity.XLXSBJDMX.curPageIndex = 0;
            entity.XLXSBJDMX.curPageSize = 0;

            //赋值.
            entity.XLXSBJDMX.sXSSXFilter = txtXSSXFilter.Value;
            entity.XLXSBJDMX.sXLXHIDFilter = txtXLXHIDFilter.Value;
            entity.XLXSBJDMX.sXLGGIDFilter = txtXLGGIDFilter.Value;
            entity.XLXSBJDMX.sXLBZIDFilter = txtXLBZIDFilter.Value;
            entity.XLXSBJDMX.sDYDJIDFilter = txtDYDJIDFilter.Value;
            entity.XLXSBJDMX.sXLYSIDFilter = txtXLYSIDFilter.Value;
            entity.XLXSBJDMX.sBJCPFilter = txtBJCPFilter.Value;
            entity.XLXSBJDMX.sCPMLFilter = txtCPMLFilter.Value;
            entity.XLXSBJDMX.sZHCPMLFilter = txtZHCPMLFilter.Value;
            entity.XLXSBJDMX.sJGBBJFilter = txtJGBBJFilter.Value;
            entity.XLXSBJDMX.sZDXJJCLFilter = txtZDXJJCLFilter.Value;
            entity.XLXSBJDMX.sBZFilter = this.txtBZFilter.Value;
            entity.XLXSBJDMX.sBZBJDIDFilter = this.PageParam.GetRTrimString("BZBJDID");
            entity.XLXSBJDMX.sCPCFXLBZ = this.PageParam.GetRTrimString("CPCFXLBZ");

            entity.XLXSBJDMX.BJDID = this.txtBJDID.Text.Trim();

            //线缆预警的过滤条件.
            entity.XLXSBJDMX.sXSYZJEFilter = txtXSJEYZ.Text.Trim();

            TDatabase MyDataBase = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder MySQL = new SqlBuilder(MyDataBase);
            MySQL = entity.XLXSBJDMX.SetQuerySql();
            DataSet MyDataSet = MyDataBase.OpenDataSet(MySQL);

            if (MyDataSet.Tables.Count > 0)
            {
                // Above ExcelUtils.ExportRecords rows the export stops with a message.
                if (MyDataSet.Tables[0].Rows.Count > ExcelUtils.ExportRecords)
                {
                    ShowMessage("记录数大于" + ExcelUtils.ExportRecords + "条，不允许导出！");
                    return false;
                }
                //自定义属性.
                HiddenField HF_CUSTOMINISEZ = (HiddenField)CurMaster.FindControl("txtCustomize");
                string strCurCustomize = "";
                Dictionary<string, Dictionary<string, string>> ComponetCustomize = JavaScriptConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(HF_CUSTOMINISEZ.Value);
                foreach (string key in ComponetCustomize.Keys)
                {
                    if (!key.Trim().Equals("")) { strCurCustomize = key; break; }
                }

                List<Dictionary<string, string>> ListCustomize = JavaScriptConvert.DeserializeObject<List<Dictionary<string, string>>>(ComponetCustomize[strCurCustomize]["V"]);
                string strColfield = "";
                string strColtitle = "";
                string strColwidthb = "";

                // Visible columns are joined with "#@#" into three parallel strings and split back
                // below, so field, caption and width stay aligned by index.
                for (int i = 0; i < ListCustomize.Count; i++)
                {
                    if (ListCustomize[i]["V"].Equals("Y"))
                    {
                        //过滤掉隐藏的列.
                        if (strColfield.Equals("")) strColfield = ListCustomize[i]["F"].Trim(); else strColfield += "#@#" + ListCustomize[i]["F"].Trim();
                        if (strColtitle.Equals("")) strColtitle = ListCustomize[i]["C"].Trim(); else strColtitle += "#@#" + ListCustomize[i]["C"].Trim();
                        if (strColwidthb.Equals("")) strColwidthb = ListCustomize[i]["W"].Trim(); else strColwidthb += "#@#" + ListCustomize[i]["W"].Trim();
                    }
                }
                // Rows are sorted by XLXSBJDMX_XSSX then XLXSBJDMX_XH. Only the visible fields, in
                // layout order, go into a table named Sheet1.
                DataView MyDv = new DataView(MyDataSet.Tables[0], "", "XLXSBJDMX_XSSX,XLXSBJDMX_XH", DataViewRowState.CurrentRows);
                string[] StrColdelArray = Regex.Split(strColfield, "#@#", RegexOptions.IgnoreCase);
                string[] strColtitleArray = Regex.Split(strColtitle, "#@#", RegexOptions.IgnoreCase);
                string[] strColwidthbArray = Regex.Split(strColwidthb, "#@#", RegexOptions.IgnoreCase);
                DataTable MyTable = MyDv.ToTable("Sheet1", false, StrColdelArray);

                //生成Excel
                DataSet ToExcelDataSet = new DataSet();
                ToExcelDataSet.Tables.Add(MyTable);

                DataRow FooterRow = MyTable.NewRow();
                int iXLBZIDPos = -1;
                int iXLYSIDPos = -1;

                bool isRZ = false;
                bool isSL = false;
                bool isJE = false;
                // Records the positions of the XLBZID and XLYSID columns and whether the quantity
                // and amount columns are exported.
                for (int i = 0; i < StrColdelArray.Length; i++)
                {
                    if (StrColdelArray[i].Equals("XLXSBJDMX_XLBZID"))
                    {
                        iXLBZIDPos = i;
                        isRZ = true;
                    }
                    else if (StrColdelArray[i].Equals("XLXSBJDMX_XLYSID"))
                    {
                        iXLYSIDPos = i;
                        isRZ = true;
                    }
                    if (StrColdelArray[i].Equals("XLXSBJDMX_BJSL")) isSL = true;
                    if (StrColdelArray[i].Equals("XLXSBJDMX_BJJE")) isJE = true;
                }

                double dSBJSL = 0;
                double dBJJE = 0;
                // The row loop runs only when an XLBZID or XLYSID column is exported. In it,
                // quantities and amounts are summed and the two id columns are cut.
                if (isRZ)
                {
                    for (int i = 0; i < ToExcelDataSet.Tables[0].Rows.Count; i++)
                    {
                        if (isSL)
                        {
                            double dTemp1 = CMISproConvert.StrToFloat(ToExcelDataSet.Tables[0].Rows[i]["XLXSBJDMX_BJSL"].ToString().Trim());
                            dSBJSL += dTemp1;
                        }
                        if (isJE)
                        {
                            double dTemp2 = CMISproConvert.StrToFloat(ToExcelDataSet.Tables[0].Rows[i]["XLXSBJDMX_BJJE"].ToString().Trim());
                            dBJJE += dTemp2;
                        }

                        if (iXLBZIDPos > -1)
                        {
                            // Values like "A01|Red" become "Red", the text after the first '|'. A
                            // value ending in '|', such as "A01|", stays unchanged.
                            string strTemp = ToExcelDataSet.Tables[0].Rows[i][iXLBZIDPos].ToString().Trim();
                            if (strTemp.Contains("|"))
                            {
                                if (!strTemp.Substring(strTemp.IndexOf("|")).Equals("|"))
                                    ToExcelDataSet.Tables[0].Rows[i][iXLBZIDPos] = strTemp.Substring(strTemp.IndexOf("|") + 1);
                            }
                        }
                        if (iXLYSIDPos > -1)
                        {
                            string strTemp = ToExcelDataSet.Tables[0].Rows[i][iXLYSIDPos].ToString().Trim();
                            if (strTemp.Contains("|"))
                            {
                                if (!strTemp.Substring(strTemp.IndexOf("|")).Equals("|"))
                                    ToExcelDataSet.Tables[0].Rows[i][iXLYSIDPos] = strTemp.Substring(strTemp.IndexOf("|") + 1);
                            }
                        }
                    }
                }
                if (isSL) FooterRow["XLXSBJDMX_BJSL"] = dSBJSL.ToString().Trim();
                if (isJE) FooterRow["XLXSBJDMX_BJJE"] = dBJJE.ToString().Trim();

                // The footer with the sums is added only when a sum column is exported and the row
                // count is strictly below ExportRecords.
                if ((isSL || isJE) && MyDataSet.Tables[0].Rows.Count < ExcelUtils.ExportRecords)
                    ToExcelDataSet.Tables[0].Rows.Add(FooterRow);

                NpoiSheetData SheetData = new NpoiSheetData();
                SheetData.ColumnStyle = new Dictionary<string, NpoiColumnStyle>();
                SheetData.ColumnType = new Dictionary<string, NpoiColumnType>();
                // Each column gets its caption and Excel letter reference, and is matched to the
                // grid column of the same field name to choose its type and format.
                for (int i = 0; i < ToExcelDataSet.Tables[0].Columns.Count; i++)
                {
                    ToExcelDataSet.Tables[0].Columns[i].Caption = strColtitleArray[i];
                    string sColReference = TExcelData.ColIndexToReference(i);
                    string strColName = ToExcelDataSet.Tables[0].Columns[i].ColumnName;
                    gtAjaxGridViewColumn IColumn = grdQuotationItems.FindColumnByFieldName(strColName);
                    NpoiColumnStyle ColumnStyle = new NpoiColumnStyle();
                    if (IColumn.EditType == TEditType.Number)
                    {
                        SheetData.ColumnType.Add(sColReference, NpoiColumnType.Number);
                        if (IColumn.NumberDecimalPlace == 0)
                        {
                            ColumnStyle.DataFormat = "#,##0;-#,##0;#";
                        }
                        else
                        {
                            // Example: two decimal places pads "0" to "00", giving
                            // "#,##0.00;-#,##0.00;#". The third section shows zero values as
                            // blank.
                            string strPlace = "0";
                            strPlace = strPlace.PadLeft(IColumn.NumberDecimalPlace, '0');
                           
                            ColumnStyle.DataFormat = string.Format("#,##0.{0};-#,##0.{0};#", strPlace);
                           
                        }
                        // The saved layout width is used; when it does not parse, the grid column
                        // width is used.
                        ColumnStyle.ColWidth = CMISproConvert.StrToFloat(strColwidthbArray[i], IColumn.Width.Value);
                        SheetData.ColumnStyle.Add(sColReference, ColumnStyle);
                    }
                    else
                    {
                        ColumnStyle.ColWidth = CMISproConvert.StrToFloat(strColwidthbArray[i], IColumn.Width.Value);
                        SheetData.ColumnStyle.Add(sColReference, ColumnStyle);
                    }
                }
                // The display title replaces / \ : ? * " | < > with '-' so the id can be used in a
                // file name.
                string sTitle = "线缆销售报价单 " + txtBJDID.Text.Trim().Replace("/", "-").Replace(@"\", "-").Replace(":", "-")
                    .Replace("?", "-").Replace("*", "-").Replace("\"", "-").Replace("|", "-").Replace("<","-").Replace(">","-");
                // A current-user-plus-GUID prefix keeps temp files of concurrent exports apart.
                string strTempFileName = CurSession.UserId.Trim() + Guid.NewGuid().ToString();
                string strSvrFileName = FileService.CombineTempPath(strTempFileName + sTitle + ".xls");


                string strMsg = "";
                TExcelData.CreateExcel_NPOI(strSvrFileName, ToExcelDataSet, true, null, SheetData, ref strMsg);
                if (strMsg.Equals(""))
                {
                    FileInfo MyFileInfo = new FileInfo(strSvrFileName);
                    // The download handler receives the temp file name and the title shown to the
                    // user, both URL-encoded.
                    string strURL = Page.ResolveClientUrl("~") + "/N_MODEL/Dialog/TempFileDownload.ashx?TempFileName=" + HttpUtility.UrlEncode(MyFileInfo.Name) + "&FileName=" + HttpUtility.UrlEncode(sTitle + MyFileInfo.Extension);


                    string JSCode;
                    // Builds a zero-size div holding an iframe whose source is the download URL,
                    // so the file downloads without leaving the page.
                    JSCode = string.Concat("var JLDCDiv = document.createElement('div');"
                                      , "JLDCDiv.style.width=0;"
                                      , "JLDCDiv.style.height=0;"
                                      , "JLDCDiv.id = 'DivifrDownLoad'; "
                                      , "var ele=document.documentElement||document.body;"
                                      , "ele.appendChild(JLDCDiv);"
                                      , "var iJLDCfrm = document.createElement('iframe');"
                                      , "iJLDCfrm.id = 'iJLDCfrmDownLoad';"
                                      , "iJLDCfrm.src = '{0}';"
                                      , "iJLDCfrm.style.width = 0;"
                                      , "iJLDCfrm.style.height = 0; "
                                      , "JLDCDiv.appendChild(iJLDCfrm);"
                                      , ""
                                      );
                    string ScriptText;
                    // The URL is JavaScript-string-encoded before it is placed in the '{0}'
                    // literal.
                    ScriptText = string.Format(JSCode, HttpUtility.JavaScriptStringEncode(strURL));
                    AjaxRunScript("JLDC_EX", ScriptText);
                }
                else
                {
                    // CreateExcel_NPOI reports failure through strMsg, which is shown as is.
                    ShowMessage(strMsg);
                }

            }

            return false;
        }
        protected override void Grid_OnHeaderMenuClick(object sender, AjaxGridViewMenuClickEventArgs e)
        {
            base.Grid_OnHeaderMenuClick(sender, e);

        }
        
        /// <summary>
        /// 初始化查询参数，由Page_Load调用
        /// </summary>
        protected override void InitQueryString()
        {
            // On first render, when both WFID and WFINST parameters are present, the id is found
            // by workflow instance; no match leaves entity.BJDID unchanged. Otherwise it comes
            // from XLXSBJD_BJDID, or is empty. On postback it comes from the textbox.
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(PageParam.GetRTrimString("WFID")) && !string.IsNullOrEmpty(PageParam.GetRTrimString("WFINST")))
                {

                    TDatabase MyDataBase = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder mySQL = new SqlBuilder(MyDataBase);
                    mySQL.Add("select XLXSBJD_BJDID from XLXSBJD where XLXSBJD_WFID=:XLXSBJD_WFID and XLXSBJD_WFINST=:XLXSBJD_WFINST");
                    mySQL.ParamByName("XLXSBJD_WFID").Value = PageParam.GetRTrimString("WFID");
                    mySQL.ParamByName("XLXSBJD_WFINST").Value = PageParam.GetRTrimString("WFINST");
                    DataSet mDs = MyDataBase.OpenDataSet(mySQL);
                    if (mDs.Tables[0].Rows.Count > 0)
                    {
                        entity.BJDID = mDs.Tables[0].Rows[0][0].ToString().Trim();
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(PageParam.GetRTrimString("XLXSBJD_BJDID")))
                    {
                        entity.BJDID = "";
                    }
                    else
                    {
                        entity.BJDID = PageParam.GetRTrimString("XLXSBJD_BJDID");
                    }
                }
            }
            else
            {
                entity.BJDID = txtBJDID.Text.Trim();
            }

            // Paging and filters are assigned only when no print was flagged by
            // ReportRecordSetAdd.
            if (sReportTag.Equals("N"))
            {
                entity.XLXSBJDMX.curPageIndex = this.pgBar.CurrentPageIndex;
                entity.XLXSBJDMX.curPageSize = this.pgBar.PageSize;
                entity.XLXSBJDMX.sXSSXFilter = txtXSSXFilter.Value;
                entity.XLXSBJDMX.sXLXHIDFilter = txtXLXHIDFilter.Value;
                entity.XLXSBJDMX.sXLGGIDFilter = txtXLGGIDFilter.Value;
                entity.XLXSBJDMX.sXLBZIDFilter = txtXLBZIDFilter.Value;
                entity.XLXSBJDMX.sDYDJIDFilter = txtDYDJIDFilter.Value;
                entity.XLXSBJDMX.sXLYSIDFilter = txtXLYSIDFilter.Value;
                entity.XLXSBJDMX.sBJCPFilter = txtBJCPFilter.Value;
                entity.XLXSBJDMX.sCPMLFilter = txtCPMLFilter.Value;
                entity.XLXSBJDMX.sZHCPMLFilter = txtZHCPMLFilter.Value;
                entity.XLXSBJDMX.sJGBBJFilter = txtJGBBJFilter.Value;
                entity.XLXSBJDMX.sZDXJJCLFilter = txtZDXJJCLFilter.Value;

                entity.XLXSBJDMX.sBZFilter = this.txtBZFilter.Value;
                entity.XLXSBJDMX.sBZBJDIDFilter = this.PageParam.GetRTrimString("BZBJDID");
                entity.XLXSBJDMX.sCPCFXLBZ = this.PageParam.GetRTrimString("CPCFXLBZ");

                //线缆预警的过滤条件.
                entity.XLXSBJDMX.sXSYZJEFilter = txtXSJEYZ.Text.Trim();

            }
            // Resetting to "N" here limits a print flag to a single pass, before the base builds
            // the query.
            sReportTag = "N";
            base.InitQueryString();
        }
    }
}
