/*
 * Handles header field events and detail-grid paging for the page in the DBERP database. Customer,
 * contact and project text changes look up tables chosen by quotation config settings and fill the
 * related header fields. The TXY value changes only while it still matches the previously chosen
 * customer. Button handlers refresh imported detail rows, open the cost attachment and main
 * material dialogs, and prepare the grid for pasting. On a page change, SetRecordCount recounts
 * rows using the filter boxes, then the page and filters go into entity.XLXSBJDMX before the grid
 * is rebound. SetXssxBeforeSave and SetXssxAfterSave rewrite the XLXSBJDMX_XSSX display order
 * around a save.
 */
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Log;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MODEL;
using BraraRia.N_MODEL.Dialog;
using BraraRia.N_MODEL.Page;
using BraraRia.N_PUBLIC;
using BraraRia.N_WORKFLOW;
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// Prepares a value for embedding inside a single-quoted SQL literal by doubling each
        /// quote, so "a'b" becomes "a''b"; null is treated as an empty string instead of throwing.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        protected void txtKH_TextChanged(object sender, EventArgs e)
        {
            // Stays empty when the config has no customer source, in which case neither branch
            // below matches and the handler does nothing.
            string KH_JSLY = "";
            var paramEntity = XLBJDUtils.GetQuotationConfig(100860000);
            if (!string.IsNullOrEmpty(paramEntity.CustomerSource))
                KH_JSLY = paramEntity.CustomerSource;

            TDatabase PublicDb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder xsbjsql = new SqlBuilder(PublicDb);
            DataSet Dds;
            // The configured source picks the lookup table: "KH" reads the KH table directly,
            // "KHXX" reads KHXX plus its KHLXR contacts; any other value does nothing.
            if (KH_JSLY.Equals("KH"))
            { 
                xsbjsql.Clear();
                // Disabled customers (KH_TYBZ = 'Y') are skipped, and duplicates by name are
                // resolved by taking the lowest KH_KHID because only row 0 is read.
                xsbjsql.Add("select KH_LXR,KH_TEL,KH_TXY from KH where KH_MC=:pKHMC and isnull(KH_TYBZ,'N') <> 'Y' order by KH_KHID");
                xsbjsql.ParamByName("pKHMC").Value = txtCustomer.Text.Trim();
                Dds = PublicDb.OpenDataSet(xsbjsql);
                // With no match the contact fields and txtBGQKH keep their previous values.
                if (Dds.Tables[0].Rows.Count > 0)
                {
                    //联系人
                    txtKHLXR.Text = Dds.Tables[0].Rows[0]["KH_LXR"].ToString().Trim();
                    // Contact and phone are always overwritten from the matched customer, even if
                    // the user had typed them.
                    txtLXDH.Text = Dds.Tables[0].Rows[0]["KH_TEL"].ToString().Trim();
                    //客户名称与统战调整一致
                    if (CMISproDataBase.ExistsRecord("DBERP", $"select 1 from KH where KH_TXY = '{EscapeSqlLiteral(GetTXYValue())}' and KH_MC = '{EscapeSqlLiteral(txtBGQKH.Value.Trim())}' ") || txtBGQKH.Value.Trim().Equals(""))
                    {
                        // A blank KH_TXY on the new customer never clears the current TXY value.
                        string _KH_TXY = Dds.Tables[0].Rows[0]["KH_TXY"].ToString().Trim();
                        //统战修改判断
                        if (!_KH_TXY.Equals(""))
                        {
                            SetTXYValue(_KH_TXY);
                            // Called directly with null arguments so the dependent logic of the
                            // TXY selector runs as if the user had picked the value.
                            cbxTXY_SelectedIndexChanged(null, null);
                        }
                    }
                    // Updated only after the comparison above, because that check needs the
                    // previous customer name; this becomes the baseline for the next change.
                    txtBGQKH.Value = txtCustomer.Text.Trim();
                }
            }
            else if (KH_JSLY.Equals("KHXX"))
            {
                xsbjsql.Clear();
                xsbjsql.Add(" select KHXX_FZRID,KHXX_FZRGH,KHXX_FZR,KHXX_CRMKHID from KHXX");
                xsbjsql.Add(" where 1=1 ");
                xsbjsql.Add("and KHXX_MC = :pKHMC ");
                xsbjsql.ParamByName("pKHMC").Value = txtCustomer.Text.Trim();
                Dds = PublicDb.OpenDataSet(xsbjsql);
                // Requires exactly one KHXX row; zero or several matches leave every field,
                // including txtBGQKH, untouched.
                if (Dds.Tables[0].Rows.Count == 1) 
                {
                    // In this source the TXY value comes from KHXX_FZR, and the consistency check
                    // below compares against KHXX_FZR for the previous customer.
                    string _KH_TXY = Dds.Tables[0].Rows[0]["KHXX_FZR"].ToString().Trim();
                    //客户名称与统战调整一致
                    if (CMISproDataBase.ExistsRecord("DBERP", $"select 1 from KHXX where KHXX_FZR = '{EscapeSqlLiteral(GetTXYValue())}' and KHXX_MC = '{EscapeSqlLiteral(txtBGQKH.Value.Trim())}' ") || txtBGQKH.Value.Trim().Equals(""))
                    {
                        //统战修改判断
                        if (!_KH_TXY.Equals(""))
                        {
                            SetTXYValue(_KH_TXY);
                            cbxTXY_SelectedIndexChanged(null, null);
                        }
                    }

                    // The CRM id is read from Dds before Dds is reassigned to the contact query on
                    // the next lines, so this order must be kept.
                    xsbjsql.Clear();
                    xsbjsql.Add(" SELECT KHLXR_LXRID,KHLXR_BB,KHLXR_XM,KHLXR_CW,KHLXR_YDDH FROM KHLXR ");
                    // Voided contacts (KHLXR_YZF = 'Y') are excluded.
                    xsbjsql.Add(" WHERE KHLXR_CRMKHID = :pCRMKHID and isnull(KHLXR_YZF,'N') = 'N' ");
                    xsbjsql.Add(" order by KHLXR_LXRID desc ");
                    xsbjsql.ParamByName("pCRMKHID").Value = Dds.Tables[0].Rows[0]["KHXX_CRMKHID"].ToString().Trim();
                    Dds = PublicDb.OpenDataSet(xsbjsql);
                    // Contact and phone are filled only when the customer has exactly one active
                    // contact row; with several, the user must pick the contact, which triggers
                    // txtKHLXR_OnTextChanged.
                    if (Dds.Tables[0].Rows.Count == 1)
                    {
                        //联系人
                        if (!Dds.Tables[0].Rows[0]["KHLXR_XM"].ToString().Trim().Equals(""))
                        {
                            txtKHLXR.Text = Dds.Tables[0].Rows[0]["KHLXR_XM"].ToString().Trim();
                        }
                        else 
                        {
                            // Falls back to KHLXR_CW when the contact's KHLXR_XM is blank.
                            txtKHLXR.Text = Dds.Tables[0].Rows[0]["KHLXR_CW"].ToString().Trim();
                        }
                        txtLXDH.Text = Dds.Tables[0].Rows[0]["KHLXR_YDDH"].ToString().Trim();
                    }
                    // Set even when the contact count was not one, so the TXY comparison on the
                    // next change uses this customer.
                    txtBGQKH.Value = txtCustomer.Text.Trim();
                }
            }

        }

        protected void txtXM_OnTextChanged(object sender, EventArgs e)
        {
            var paramEntity = XLBJDUtils.GetQuotationConfig(100860000);
            // Project lookup runs only when the config flag is exactly "Y"; otherwise txtXMID
            // keeps whatever it held.
            if (paramEntity.ProjectArchiveLink == "Y")
            {
                TDatabase PublicDb = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder xsbjsql = new SqlBuilder(PublicDb);

                xsbjsql.Clear();
                xsbjsql.Add("select YXXM_XMID,YXXM_MC from YXXM where YXXM_MC=:pMC order by YXXM_XMID");
                xsbjsql.ParamByName("pMC").Value = txtXM.Text.Trim();
                DataSet Dds = PublicDb.OpenDataSet(xsbjsql);
                // Several projects with the same name resolve to the lowest YXXM_XMID; no match
                // clears the hidden id so a stale id is not kept.
                if (Dds.Tables[0].Rows.Count > 0)
                {
                    txtXMID.Value = Dds.Tables[0].Rows[0]["YXXM_XMID"].ToString().Trim();
                }
                else
                {
                    txtXMID.Value = "";
                }
            }
        }

        protected void txtKHLXR_OnTextChanged(object sender, EventArgs e)
        {
            string KH_JSLY = "";
            var paramEntity = XLBJDUtils.GetQuotationConfig(100860000);
            if (!string.IsNullOrEmpty(paramEntity.CustomerSource))
                KH_JSLY = paramEntity.CustomerSource;

            TDatabase PublicDb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder xsbjsql = new SqlBuilder(PublicDb);

            // Only the KHXX source supports contact-to-phone lookup; with the KH source this
            // handler does nothing.
            if (KH_JSLY.Equals("KHXX"))
            {
                xsbjsql.Clear();
                xsbjsql.Add(" select KHXX_FZRID,KHXX_FZRGH,KHXX_FZR,KHXX_CRMKHID from KHXX");
                xsbjsql.Add(" where 1=1 ");
                xsbjsql.Add("and KHXX_MC = :pKHMC ");
                xsbjsql.ParamByName("pKHMC").Value = txtCustomer.Text.Trim();
                
                DataSet Dds = PublicDb.OpenDataSet(xsbjsql);
                // The customer must match exactly one KHXX row, mirroring txtKH_TextChanged.
                if (Dds.Tables[0].Rows.Count == 1)
                {
                    xsbjsql.Clear();
                    xsbjsql.Add(" select KHLXR_YDDH  ");
                    xsbjsql.Add(" from KHLXR A ");
                    xsbjsql.Add(" left join KHXX on KHXX_CRMKHID=A.KHLXR_CRMKHID ");
                    xsbjsql.Add(" where  1=1 ");
                    xsbjsql.Add("   and KHXX_CRMKHID = :pCRMKHID ");
                    // The typed contact is matched against either KHLXR_XM or KHLXR_CW, the same
                    // two columns txtKH_TextChanged uses to show the contact.
                    xsbjsql.Add("   and (A.KHLXR_XM = :pXM  or KHLXR_CW = :pXM)");
                    // For each contact id only the row with the highest KHLXR_BB among its
                    // non-voided rows is kept, so older versions of the same contact do not
                    // produce extra matches.
                    xsbjsql.Add("   and A.KHLXR_BB=(select max(KHLXR_BB) as BB  ");
                    xsbjsql.Add("              from KHLXR B ");
                    xsbjsql.Add("              where B.KHLXR_CRMKHID=A.KHLXR_CRMKHID and B.KHLXR_LXRID=A.KHLXR_LXRID ");
                    xsbjsql.Add("                 and isnull(B.KHLXR_YZF,'N')<>'Y') ");
                    xsbjsql.Add("order by isnull(A.KHLXR_YZF,'N'), A.KHLXR_LXRID ");
                    xsbjsql.ParamByName("pCRMKHID").Value = Dds.Tables[0].Rows[0]["KHXX_CRMKHID"].ToString().Trim();
                    xsbjsql.ParamByName("pXM").Value = txtKHLXR.Text.Trim();

                    Dds = PublicDb.OpenDataSet(xsbjsql);
                    // The phone is replaced only on a single match; no match or an ambiguous match
                    // leaves the phone as it was.
                    if (Dds.Tables[0].Rows.Count == 1)
                    {
                        //联系电话
                        txtLXDH.Text = Dds.Tables[0].Rows[0]["KHLXR_YDDH"].ToString().Trim();
                    }
                    // Runs whenever the customer was found, even if the phone was not changed.
                    FormAreaUpdate();
                }
            }
        }

        /// <summary>
        /// 刷新外部报价单
        /// </summary>
        protected void btnRefreshWBBJD_Click(object sender, EventArgs e)
        {
            // Checks for detail rows of this bill whose XLXSBJDMX_WHSJ is later than the time in
            // txtDRSJ; a refresh happens only if at least one exists.
            TDatabase PublicDb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder Latestsql = new SqlBuilder(PublicDb);
            Latestsql.Clear();
            Latestsql.Add(" select top  1 XLXSBJDMX_XH  from  XLXSBJDMX where XLXSBJDMX_BJDID=:pBJDID and XLXSBJDMX_WHSJ > :pWHSJ  ");
            Latestsql.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
            // txtDRSJ is parsed by CMISproConvert.StrToDateTime; the refresh decision rests on
            // that parsed time.
            Latestsql.ParamByName("pWHSJ").Value = CMISproConvert.StrToDateTime(txtDRSJ.Text.Trim());

            if (PublicDb.OpenDataSet(Latestsql).Tables[0].Rows.Count > 0)
            {
                //刷新数据
                btnOnlyRefresh_Click(null, null);
                //智钻勾选
                BidFormConfig PZentity = XLBJDUtils.GetQuotationConfig(100860068);
                // Config 100860068 decides whether the follow-up action below may run at all; it
                // runs only after btnOnlyRefresh_Click has reloaded the data.
                if (PZentity.AutoField == "Y")
                {
                    Latestsql.Clear();
                    // isnull(...,' ') = ' ' selects headers whose XLXSBJD_ZDQRRGH is null or
                    // blank. A row is returned only while that field is still unset.
                    Latestsql.Add("select XLXSBJD_ZDQRRGH from XLXSBJD where XLXSBJD_BJDID = :pBJDID and isnull(XLXSBJD_ZDQRRGH,' ') = ' ' ");
                    Latestsql.ParamByName("pBJDID").Value = txtBJDID.Text.Trim();
                    //有无引入，说明还没点击 智钻修复菜单
                    DataSet dataSet = PublicDb.OpenDataSet(Latestsql);
                    // btnZDFX_Click is triggered only while the header field is still unset, so a
                    // repeated refresh does not run it again once the field is filled.
                    if (dataSet.Tables[0].Rows.Count > 0)
                    {
                        //执行智钻修复菜单
                        btnZDFX_Click(null, null);
                    }

                }
            }
        }

        /// <summary>
        /// 打开客户单号详细
        /// </summary>
        protected void linkKHDH_Click(object sender, EventArgs e)
        {
            // The URL from GetKHDHURL is placed between single quotes in a window.open call and
            // sent to the browser under the script key "linkKHDHOPen".
            string KHDH_URL = GetKHDHURL();
            string script = "window.open('" + KHDH_URL + "');";
            AjaxRunScript("linkKHDHOPen", script);
        }

        //调用计算成本附件控件
        protected void btnJSCQFJ_Click(object sender, EventArgs e)
        {
            // Configures the shared attachment dialog against the XLXSBJD table's
            // XLXSBJD_JSCQDOCGRPID group column.
            TAttachDocDlg Dlg = new TAttachDocDlg();
            Dlg.AutoFillData = true;
            Dlg.IsWorkDB = false;
            Dlg.WorkTableName = "XLXSBJD";
            Dlg.GRPIDFieldName = "XLXSBJD_JSCQDOCGRPID";
            // A non-numeric or empty hidden value gives group id 0.
            Dlg.GRPID = CMISproConvert.StrToFloat(txtJSCQDOCGRPID.Value, 0);
            Dlg.Permission = "DEIXPVUSR";
            Dlg.control = btnJSCQFJ;
            // The header row to update is selected by bill id, with quotes in the id doubled by
            // EscapeSqlLiteral.
            Dlg.UpdCondition = string.Format(" XLXSBJD_BJDID='{0}'", EscapeSqlLiteral(txtBJDID.Text.Trim()));
            // The client ids let the dialog write the new group id and attachment count back into
            // these two page fields.
            Dlg.GRPIDComponentName = txtJSCQDOCGRPID.ClientID;
            Dlg.FJSComponentName = txtJSCQFJS.ClientID;
            Dlg.Invoke();
        }
        protected void btnZCJH_Click(object sender, EventArgs e)
        {
            // The dialog opens only when the header row for this bill has XLXSBJD_YZBSP = 'Y'; any
            // other value, or no row, shows the message instead.
            if (!CMISproDataBase.ExistsRecord("DBERP", "select 1 from XLXSBJD where XLXSBJD_BJDID='" + EscapeSqlLiteral(txtBJDID.Text.Trim()) + "' and XLXSBJD_YZBSP='Y'"))
            {
                ShowMessage("当前报价单预中标审批未通过，不允许生成主材计划！");
            }
            else
            {

                TPageParams Params = new TPageParams();
                Params.UrlPath = "../components/N_XLXSBJ/XLBJD_ZCWLXZInfo.aspx";
                Params.Title = "主材物料指定";
                // The bill id is the only parameter passed to the material assignment dialog.
                Params.AddString("BJDID", txtBJDID.Text.Trim());
                OpenDialog(Params);
            }
        }
        private void pgBar_PageSizeChanged(object sender, EventArgs e)
        {
            // The chosen page size is stored per user, UMID and page name, and only when the
            // session has a database id.
            if (CurSession.DbId != "")
            {
                TGtPager.SavePageSize(TContextDatabases.GetDatabase("DBERP"), CurSession.UserId, UMID, "XLBJDInfo.aspx", pgBar);
            }
        }

        private void pgBar_PageChanged(object sender, EventArgs e)
        {
            // Clamps a user-entered page size to the pager's maximum before counting and querying.
            if (pgBar.PageSize > pgBar.MaxPageSize) pgBar.PageSize = pgBar.MaxPageSize;
            // Recounts with the current filter boxes so the pager's RecordCount is set before the
            // page is queried and bound.
            SetRecordCount(pgBar, txtBJDID.Text.Trim(), txtXSSXFilter.Value, txtXLXHIDFilter.Value, txtXLGGIDFilter.Value, txtXLBZIDFilter.Value, txtDYDJIDFilter.Value, txtXLYSIDFilter.Value, txtBJCPFilter.Value, txtJGBBJFilter.Value,
              txtZDXJJCLFilter.Value, txtCPMLFilter.Value, txtZHCPMLFilter.Value, txtBZFilter.Value
              );
            // The page index, page size and every filter value are copied onto entity.XLXSBJDMX,
            // because its Query works only from these fields.
            entity.XLXSBJDMX.curPageIndex = pgBar.CurrentPageIndex;
            entity.XLXSBJDMX.curPageSize = pgBar.PageSize;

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
            entity.XLXSBJDMX.sBZFilter = txtBZFilter.Value;
            // These two filters come from the page parameters rather than from filter boxes.
            entity.XLXSBJDMX.sBZBJDIDFilter = PageParam.GetRTrimString("BZBJDID");
            entity.XLXSBJDMX.sCPCFXLBZ = PageParam.GetRTrimString("CPCFXLBZ");

            entity.XLXSBJDMX.BJDID = txtBJDID.Text.Trim();

            // The amount filter is taken from txtXSJEYZ; it is not passed to SetRecordCount.
            entity.XLXSBJDMX.sXSYZJEFilter = txtXSJEYZ.Text.Trim();

            entity.XLXSBJDMX.Query();
            grdQuotationItems.DataSource = entity.XLXSBJDMX.Entites;
            // Clears any row selection carried over from the previous page.
            grdQuotationItems.CheckedRows = "";
            grdQuotationItems.DataBind();
            // After rebinding, the grid is marked as having no pending changes, so freshly loaded
            // rows are not treated as edits.
            grdQuotationItems.SaveDataInfo.SaveDataFlag = DSaveDataFlag.None;
        }


        /// <summary>
        /// Counts the bill's detail rows that match every non-empty filter and writes the total to
        /// pgr.RecordCount. Each empty filter adds no condition, so with all filters empty this is
        /// the bill's full row count.
        /// </summary>
        private void SetRecordCount(gtPager pgr, string sBJDID, string sXSSXFilter, string sXLXHIDFilter, string sXLGGIDFilter, string sXLBZIDFilter, string sDYDJIDFilter, string sXLYSIDFilter, string sBJCPFilter, string sJGBBJFilter,
            string sZDXJJCLFilter, string sCPMLFilter, string sZHCPMLFilter, string sBZFilter)
        {
            TDatabase PublicDb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder xsbjsql = new SqlBuilder(PublicDb);
            xsbjsql.Add("select count(1) as JLS from XLXSBJDMX ");
            // Always joined because the XLGG range filter below refers to XLXSBJXLGGTHB_XLGGIDCH
            // in its subquery.
            xsbjsql.Add("left join XLXSBJXLGGTHB on XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ");
            // XLBZ and XLYSB are joined only when their filters are used, since only those filter
            // clauses refer to their name columns.
            if (!sXLBZIDFilter.Equals("")) xsbjsql.Add("left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID ");
            if (!sXLYSIDFilter.Equals("")) xsbjsql.Add("left join XLYSB on XLYSB_XLYSID = XLXSBJDMX_XLYSID ");
            xsbjsql.Add("where XLXSBJDMX_BJDID=:pBJDID ");
            xsbjsql.ParamByName("pBJDID").Value = sBJDID;

            if (!sXSSXFilter.Equals(""))
            {
                xsbjsql.Add("   and XLXSBJDMX_XSSX=:pXSSX");
                xsbjsql.ParamByName("pXSSX").Value = CMISproConvert.StrToFloat(sXSSXFilter, 0);
            }
            // Text filters share one rule. An empty value is skipped before Substring, so a
            // one-character value is the shortest handled. A leading or trailing % switches from
            // equality to LIKE, and the value is passed unchanged as the pattern. The L, A and R
            // types differ only in name, since just E versus the rest changes the SQL. For
            // example, "%" alone counts as type A and matches everything.
            if (!sXLXHIDFilter.Equals(""))
            {
                string FilterType = "E";
                string FirstChar = sXLXHIDFilter.Substring(0, 1);
                string LastChar = sXLXHIDFilter.Substring(sXLXHIDFilter.Length - 1, 1);
                if (FirstChar.Equals("%"))
                {
                    FilterType = "L";
                    if (LastChar.Equals("%")) FilterType = "A";
                }
                else
                {
                    if (LastChar.Equals("%")) FilterType = "R";
                }
                if (FilterType.Equals("E"))
                {
                    xsbjsql.Add("   and XLXSBJDMX_XLXHID=:pXLXHID");
                }
                else
                {
                    xsbjsql.Add("   and XLXSBJDMX_XLXHID like :pXLXHID");
                }
                xsbjsql.ParamByName("pXLXHID").Value = sXLXHIDFilter;
            }
            if (!sXLGGIDFilter.Equals(""))
            {


                // A value containing '-' is read as a numeric range on XLDTJMZHB_DTJM1 instead of
                // a pattern. For example, "10-25" gives 10 to 25, "10-" gives no upper bound
                // because the empty end parses to 0, and "-5" starts at 0. Only the first two
                // parts are used.
                if (sXLGGIDFilter.Split('-').Length>1)
                {
                    string xlggStart = sXLGGIDFilter.Split('-')[0];
                    string xlggEnd = sXLGGIDFilter.Split('-')[1];
                    double dxlggStart = CMISproConvert.StrToFloat(xlggStart, 0), dxlggEnd = CMISproConvert.StrToFloat(xlggEnd, 0);
                    xsbjsql.Add(@" and exists(select 1 from XLGGB
                                            left join XLDTJMZHB on XLDTJMZHB_DTJMZHID=XLGGB_DTJMZHID 
                                            where XLGGB_XLGGID=XLXSBJXLGGTHB_XLGGIDCH 
                                            and XLDTJMZHB_DTJM1>=:pStartNum  ");
                    // An end of 0, including an unparseable end, leaves the range open at the top.
                    if (dxlggEnd != 0)
                    {
                        xsbjsql.Add(@" and  XLDTJMZHB_DTJM1<=:pEndNum ");
                        xsbjsql.ParamByName("pEndNum").Value = dxlggEnd;
                    }
                    xsbjsql.Add(")");
                    xsbjsql.ParamByName("pStartNum").Value = dxlggStart;
                }
              else
                {
                    string FilterType = "E";
                    string FirstChar = sXLGGIDFilter.Substring(0, 1);
                    string LastChar = sXLGGIDFilter.Substring(sXLGGIDFilter.Length - 1, 1);
                    if (FirstChar.Equals("%"))
                    {
                        FilterType = "L";
                        if (LastChar.Equals("%")) FilterType = "A";
                    }
                    else
                    {
                        if (LastChar.Equals("%")) FilterType = "R";
                    }
                    if (FilterType.Equals("E"))
                    {
                        xsbjsql.Add("   and XLXSBJDMX_XLGGID=:pXLGGID");
                    }
                    else
                    {
                        xsbjsql.Add("   and XLXSBJDMX_XLGGID like :pXLGGID");
                    }
                    xsbjsql.ParamByName("pXLGGID").Value = sXLGGIDFilter;
                }
            }
            if (!sXLBZIDFilter.Equals(""))
            {
                string FilterType = "E";
                string FirstChar = sXLBZIDFilter.Substring(0, 1);
                string LastChar = sXLBZIDFilter.Substring(sXLBZIDFilter.Length - 1, 1);
                if (FirstChar.Equals("%"))
                {
                    FilterType = "L";
                    if (LastChar.Equals("%")) FilterType = "A";
                }
                else
                {
                    if (LastChar.Equals("%")) FilterType = "R";
                }
                if (FilterType.Equals("E"))
                {
                    // The same pXLBZ parameter is compared with both the stored id and the XLBZ
                    // type name, so the user may type either.
                    xsbjsql.Add("   and ( XLXSBJDMX_XLBZID=:pXLBZ or XLBZ_XLBZLXMC=:pXLBZ )");
                }
                else
                {
                    xsbjsql.Add("   and ( XLXSBJDMX_XLBZID like :pXLBZ or XLBZ_XLBZLXMC like :pXLBZ )");
                }
                xsbjsql.ParamByName("pXLBZ").Value = sXLBZIDFilter;
            }

            if (!sDYDJIDFilter.Equals(""))
            {
                string FilterType = "E";
                string FirstChar = sDYDJIDFilter.Substring(0, 1);
                string LastChar = sDYDJIDFilter.Substring(sDYDJIDFilter.Length - 1, 1);
                if (FirstChar.Equals("%"))
                {
                    FilterType = "L";
                    if (LastChar.Equals("%")) FilterType = "A";
                }
                else
                {
                    if (LastChar.Equals("%")) FilterType = "R";
                }
                if (FilterType.Equals("E"))
                {
                    xsbjsql.Add("   and XLXSBJDMX_DYDJID=:pDYDJID");
                }
                else
                {
                    xsbjsql.Add("   and XLXSBJDMX_DYDJID like :pDYDJID");
                }
                xsbjsql.ParamByName("pDYDJID").Value = sDYDJIDFilter;
            }

            if (!sXLYSIDFilter.Equals(""))
            {
                string FilterType = "E";
                string FirstChar = sXLYSIDFilter.Substring(0, 1);
                string LastChar = sXLYSIDFilter.Substring(sXLYSIDFilter.Length - 1, 1);
                if (FirstChar.Equals("%"))
                {
                    FilterType = "L";
                    if (LastChar.Equals("%")) FilterType = "A";
                }
                else
                {
                    if (LastChar.Equals("%")) FilterType = "R";
                }
                if (FilterType.Equals("E"))
                {
                    // As with XLBZ, the value matches either the stored id or the XLYSB name.
                    xsbjsql.Add("   and ( XLXSBJDMX_XLYSID=:pXLYS or XLYSB_XLYSMC=:pXLYS )");
                }
                else
                {
                    xsbjsql.Add("   and ( XLXSBJDMX_XLYSID like :pXLYS or XLYSB_XLYSMC like :pXLYS )");
                }
                xsbjsql.ParamByName("pXLYS").Value = sXLYSIDFilter;
            }

            if (!sBJCPFilter.Equals(""))
            {
                string FilterType = "E";
                string FirstChar = sBJCPFilter.Substring(0, 1);
                string LastChar = sBJCPFilter.Substring(sBJCPFilter.Length - 1, 1);
                if (FirstChar.Equals("%"))
                {
                    FilterType = "L";
                    if (LastChar.Equals("%")) FilterType = "A";
                }
                else
                {
                    if (LastChar.Equals("%")) FilterType = "R";
                }
                if (FilterType.Equals("E"))
                {
                    xsbjsql.Add("   and XLXSBJDMX_BJCP=:pBJCP");
                }
                else
                {
                    xsbjsql.Add("   and XLXSBJDMX_BJCP like :pBJCP");
                }
                xsbjsql.ParamByName("pBJCP").Value = sBJCPFilter;
            }
            if (!sJGBBJFilter.Equals(""))
            {
                xsbjsql.Add("   and XLXSBJDMX_JGBBJ=:pJGBBJ");
                // Exact numeric match only; no pattern or operator syntax for this column.
                xsbjsql.ParamByName("pJGBBJ").Value = CMISproConvert.StrToFloat(sJGBBJFilter);
            }
            if (!sZDXJJCLFilter.Equals(""))
            {
                // Every comparison sign is stripped to get the number, and the original prefix
                // then picks the operator. For example, "<=3.5" parses to 3.5 and takes the <=
                // branch. ">=" and "<=" are tested before ">" and "<" because the shorter prefixes
                // would also match them.
                string StrZDXJJCL = sZDXJJCLFilter.Replace(">=", "").Replace(">", "").Replace("<=", "").Replace("<", "").Replace("=", "");
                double dbZDXJJCL = CMISproConvert.StrToFloat(StrZDXJJCL, -999);
                // When the stripped text does not parse, the -999 default is kept and an equality
                // test against it is used.
                if (dbZDXJJCL == -999)
                {
                    xsbjsql.Add("   and XLXSBJDMX_ZDXJJCL=:pZDXJJCL");
                    xsbjsql.ParamByName("pZDXJJCL").Value = dbZDXJJCL;
                }
                else if (sZDXJJCLFilter.StartsWith(">="))
                {
                    xsbjsql.Add("   and XLXSBJDMX_ZDXJJCL>=:pZDXJJCL");
                    xsbjsql.ParamByName("pZDXJJCL").Value = dbZDXJJCL;
                }
                else if (sZDXJJCLFilter.StartsWith(">"))
                {
                    xsbjsql.Add("   and XLXSBJDMX_ZDXJJCL>:pZDXJJCL");
                    xsbjsql.ParamByName("pZDXJJCL").Value = dbZDXJJCL;
                }
                else if (sZDXJJCLFilter.StartsWith("<="))
                {
                    xsbjsql.Add("   and XLXSBJDMX_ZDXJJCL<=:pZDXJJCL");
                    xsbjsql.ParamByName("pZDXJJCL").Value = dbZDXJJCL;
                }
                else if (sZDXJJCLFilter.StartsWith("<"))
                {
                    xsbjsql.Add("   and XLXSBJDMX_ZDXJJCL<:pZDXJJCL");
                    xsbjsql.ParamByName("pZDXJJCL").Value = dbZDXJJCL;
                }
                else if (sZDXJJCLFilter.StartsWith("="))
                {
                    xsbjsql.Add("   and XLXSBJDMX_ZDXJJCL=:pZDXJJCL");
                    xsbjsql.ParamByName("pZDXJJCL").Value = dbZDXJJCL;
                }
                else
                {
                    // A bare number with no sign is an equality test.
                    xsbjsql.Add("   and XLXSBJDMX_ZDXJJCL=:pZDXJJCL");
                    xsbjsql.ParamByName("pZDXJJCL").Value = dbZDXJJCL;
                }
            }

            if (!sCPMLFilter.Equals(""))
            {
                // The literal 空 selects rows whose product category name is null or blank instead
                // of using it as a pattern.
                if (sCPMLFilter.Equals("空"))
                {
                    xsbjsql.Add(" and isnull(XLXSBJDMX_CPMLMC,' ')=' ' ");
                }
                else
                {
                    string FilterType = "E";
                    string FirstChar = sCPMLFilter.Substring(0, 1);
                    string LastChar = sCPMLFilter.Substring(sCPMLFilter.Length - 1, 1);
                    if (FirstChar.Equals("%"))
                    {
                        FilterType = "L";
                        if (LastChar.Equals("%")) FilterType = "A";
                    }
                    else
                    {
                        if (LastChar.Equals("%")) FilterType = "R";
                    }
                    if (FilterType.Equals("E"))
                    {
                        xsbjsql.Add("   and XLXSBJDMX_CPMLMC=:pCPMLMC");
                    }
                    else
                    {
                        xsbjsql.Add("   and XLXSBJDMX_CPMLMC like :pCPMLMC");
                    }
                    xsbjsql.ParamByName("pCPMLMC").Value = sCPMLFilter;
                }
            }
            if (!sZHCPMLFilter.Equals(""))
            {
                // Same 空 handling as the category filter above, applied to the combined category
                // name.
                if (sZHCPMLFilter.Equals("空"))
                {
                    xsbjsql.Add(" and isnull(XLXSBJDMX_ZHCPMLMC,' ')=' ' ");
                }
                else
                {
                    string FilterType = "E";
                    string FirstChar = sZHCPMLFilter.Substring(0, 1);
                    string LastChar = sZHCPMLFilter.Substring(sZHCPMLFilter.Length - 1, 1);
                    if (FirstChar.Equals("%"))
                    {
                        FilterType = "L";
                        if (LastChar.Equals("%")) FilterType = "A";
                    }
                    else
                    {
                        if (LastChar.Equals("%")) FilterType = "R";
                    }
                    if (FilterType.Equals("E"))
                    {
                        xsbjsql.Add("   and XLXSBJDMX_ZHCPMLMC=:pZHCPMLMC");
                    }
                    else
                    {
                        xsbjsql.Add("   and XLXSBJDMX_ZHCPMLMC like :pZHCPMLMC");
                    }
                    xsbjsql.ParamByName("pZHCPMLMC").Value = sZHCPMLFilter;
                }
            }
            if (!sBZFilter.Equals(""))
            {
                string FilterType = "E";
                string FirstChar = sBZFilter.Substring(0, 1);
                string LastChar = sBZFilter.Substring(sBZFilter.Length - 1, 1);
                if (FirstChar.Equals("%"))
                {
                    FilterType = "L";
                    if (LastChar.Equals("%")) FilterType = "A";
                }
                else
                {
                    if (LastChar.Equals("%")) FilterType = "R";
                }
                if (FilterType.Equals("E"))
                {
                    xsbjsql.Add("   and XLXSBJDMX_BZ=:pBZ");
                }
                else
                {
                    xsbjsql.Add("   and XLXSBJDMX_BZ like :pBZ");
                }
                xsbjsql.ParamByName("pBZ").Value = sBZFilter;
            }
            DataSet Countds = PublicDb.OpenDataSet(xsbjsql);
            // The query always returns one count row, so row 0 exists even when nothing matches,
            // giving 0.
            pgr.RecordCount = CMISproConvert.StrToInt(Countds.Tables[0].Rows[0]["JLS"].ToString());

        }
        /// <summary>
        /// Ranks the bill's rows by XSSX then XH and multiplies XSSX by 10000 for every row ranked
        /// at or after the first row of the current page. Rows on earlier pages keep their small
        /// values. For example, page size 20 and page index 1 give start row 21, so rows ranked 21
        /// onward are scaled; index 0 gives start row 1 and scales every row.
        /// </summary>
        private void SetXssxBeforeSave(string sBJDID, int curPageIndex, int curPageSize)
        {
            TDatabase PublicDb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder xsbjsql = new SqlBuilder(PublicDb);

            xsbjsql.Add(" merge into XLXSBJDMX tag ");
            xsbjsql.Add(" using ");
            xsbjsql.Add(" ( ");
            xsbjsql.Add(" select ROW_NUMBER()over(order by XLXSBJDMX_XSSX,XLXSBJDMX_XH) as RNum,XLXSBJDMX_XH as BJDXH,XLXSBJDMX_BJDID as BJDID ");
            xsbjsql.Add(" from XLXSBJDMX ");
            xsbjsql.Add(" where XLXSBJDMX_BJDID = :pBJDID ");
            xsbjsql.Add(" ) sor ");
            xsbjsql.Add(" on (tag.XLXSBJDMX_BJDID = sor.BJDID ");
            xsbjsql.Add(" and tag.XLXSBJDMX_XH = sor.BJDXH ");
            xsbjsql.Add(" and tag.XLXSBJDMX_BJDID = :pBJDID ");
            xsbjsql.Add(" and sor.RNum>= :pStartRow ) ");
            xsbjsql.Add(" when matched then update set tag.XLXSBJDMX_XSSX = tag.XLXSBJDMX_XSSX*10000 ");

            xsbjsql.ParamByName("pBJDID").Value = sBJDID;
            // Assumes a zero-based page index: the first row of page curPageIndex is curPageSize *
            // curPageIndex + 1.
            xsbjsql.ParamByName("pStartRow").Value = curPageSize * curPageIndex + 1;
            PublicDb.ExecSQL(xsbjsql);
        }
        /// <summary>
        /// Renumbers XSSX to 1..N for the whole bill in the current XSSX, XH order, with XH
        /// breaking ties. This collapses the scaled values left by SetXssxBeforeSave back into a
        /// dense sequence. The integer from ExecSQL is returned to the caller.
        /// </summary>
        private int SetXssxAfterSave(string sBJDID)
        {
            TDatabase PublicDb = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder xsbjsql = new SqlBuilder(PublicDb);

            xsbjsql.Add(" merge into XLXSBJDMX tag ");
            xsbjsql.Add(" using ");
            xsbjsql.Add(" ( ");
            xsbjsql.Add(" select ROW_NUMBER()over(order by XLXSBJDMX_XSSX,XLXSBJDMX_XH) as RNum,XLXSBJDMX_XH as BJDXH,XLXSBJDMX_BJDID as BJDID ");
            xsbjsql.Add(" from XLXSBJDMX ");
            xsbjsql.Add(" where XLXSBJDMX_BJDID = :pBJDID ");
            xsbjsql.Add(" ) sor ");
            xsbjsql.Add(" on (tag.XLXSBJDMX_BJDID = sor.BJDID ");
            xsbjsql.Add(" and tag.XLXSBJDMX_XH = sor.BJDXH ");
            xsbjsql.Add(" and tag.XLXSBJDMX_BJDID = :pBJDID )");
            // Each row takes its rank from the source query; for example, values 3, 40000 and
            // 50000 become 1, 2 and 3.
            xsbjsql.Add(" when matched then update set tag.XLXSBJDMX_XSSX = sor.RNum ");

            xsbjsql.ParamByName("pBJDID").Value = sBJDID;

            return PublicDb.ExecSQL(xsbjsql);
        }

        //从粘贴板粘贴excel数据
        protected void btnCopyEx_Click(object sender, EventArgs e)
        {
            // Empties the grid so pasted clipboard rows start from a blank grid.
            grdQuotationItems.DataSource = null;//强制设为空
            grdQuotationItems.DataBind();
            grdQuotationItems.EnabledToolBar = false;;//选中的时候隐藏工具栏
            // The hidden flag tells the page that pasting of detail rows is now allowed.
            CanCopyMX.Value = "Y";
            
        }
    }
}
