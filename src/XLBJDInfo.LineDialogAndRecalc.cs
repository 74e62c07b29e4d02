/*
 * Partial page code for a quote form that works on one quote, whose id is read from txtBJDID, and
 * on that quote's detail rows in XLXSBJDMX. The category picked in CategoryCombo decides which
 * template, fee materials and dialog settings are used. GXCPML_Click asks for confirmation across
 * two requests and then rewrites the details' catalog names in one merge. ExportByJGMB fills the
 * category's first template workbook with the details and starts a browser download, while HasJGMB
 * repeats the template lookup just to report whether a file exists. UpdateByJZBJHS (reached from
 * btnCXJS_Click) reloads fee prices and recalculates in one transaction; btnMXOper_Click and
 * OpenCPML open child dialogs, and btnRefreshOper_Click requeries and rebinds the grid.
 */
using System;
using System.Data;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.MISPROAS;
using BraraRia.N_MISPRO.Function;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.TableCache;
using System.Linq;


namespace BraraRia.CableSalesQuote
{
    public partial class XLBJDInfo : BDOBillBase
    {
        /// <summary>
        /// Runs in rounds. On the first call there is no answer yet, so it asks and returns. On a
        /// later call an answer of "N" clears the prompt and stops, and "Y" clears it and goes on
        /// to the merge below.
        /// </summary>
        private void GXCPML_Click()
        {
            string sConfirmMsg = "即将更新所有明细的产品目录，是否继续？";
            // The key "IsQD" ties this registration to the GetValue reads below, so the same key
            // must be used in all of them.
            Confirm.Register("IsQD", sConfirmMsg);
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
            else if (Confirm.GetValue("IsQD").Trim().Equals("Y")) { Confirm.Clear(); }

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(database);
            tSQL.Clear();
            // For each detail row of this quote, the catalog id is taken from mapping A (same
            // model, matching non-blank DYDJID), or from mapping B (same model, blank DYDJID) when
            // A gives none. The CPML subquery pairs each catalog with the smallest name among
            // catalogs whose CPMLIDS list contains its id. Both sides are wrapped in commas, so
            // for CPMLIDS "3,12" the text ",3,12," matches "%,12,%" but not "%,1,%". If no catalog
            // is found, the row keeps its current names, with a blank written for null.
            tSQL.Add(@" merge into XLXSBJDMX tar
                        using(
		                        select XLXSBJDMX_XH as XH,case when CPMLMC is null then isnull(XLXSBJDMX_CPMLMC,' ') else CPMLMC end as CPMLMC,
                                                          case when ZHCPMLMC is null then isnull(XLXSBJDMX_ZHCPMLMC,' ') else ZHCPMLMC end as ZHCPMLMC
		                        from  XLXSBJDMX
		                        left join XLXSBJXHML A on A.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and isnull(A.XLXSBJXHML_DYDJID,' ') <> ' ' and A.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')
		                        left join XLXSBJXHML B on B.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and isnull(B.XLXSBJXHML_DYDJID,' ') = ' '
		                        left join 
                                (select DY.XLXSCPML_CPMLID as CPMLID ,DY.XLXSCPML_CPMLMC as CPMLMC ,min(ZH.XLXSCPML_CPMLMC) as ZHCPMLMC
	                                from XLXSCPML DY 
	                                left join  XLXSCPML ZH  on   ','||rtrim(ZH.XLXSCPML_CPMLIDS)||',' like '%,'||rtrim(DY.XLXSCPML_CPMLID)||',%' 
	                                group by DY.XLXSCPML_CPMLID,DY.XLXSCPML_CPMLMC
                                ) CPML on CPML.CPMLID = case when ISNULL(A.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(B.XLXSBJXHML_CPMLID,' ') else ISNULL(A.XLXSBJXHML_CPMLID,' ') end
	 
		                        where XLXSBJDMX_BJDID=:pBJDID
                        ) sor 
                        on(
	                        tar.XLXSBJDMX_BJDID=:pBJDID
	                        and tar.XLXSBJDMX_XH=sor.XH
                        )
                        when matched then update set tar.XLXSBJDMX_CPMLMC= sor.CPMLMC,tar.XLXSBJDMX_ZHCPMLMC= sor.ZHCPMLMC  ");
            // The one parameter filters the source rows and also restricts the ON clause, so only
            // rows of this quote are updated.
            tSQL.ParamByName("pBJDID").Value = this.txtBJDID.Text.Trim();
            database.ExecSQL(tSQL);


            ShowMessage("更新完成！");
            // Reloads the page so the grid shows the new catalog names.
            btnOnlyRefresh_Click(null, null);
        }


        /// <summary>
        /// Reads the template group id of the selected category and uses the first file in that
        /// group as the workbook template. If the category has no row or the group has no files,
        /// the method returns without any message.
        /// </summary>
        private void ExportByJGMB()
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(database);
            tSQL.Add("select XLXSBJFL_JGMBGRPID from XLXSBJFL where XLXSBJFL_BJFLID=:pBJFLID");
            tSQL.ParamByName("pBJFLID").Value = this.CategoryCombo.SelectedValue.Trim();
            DataSet ds = database.OpenDataSet(tSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The group id column is read as text and converted to a number before it is
                // passed to GetFilesInfo.
                double aGroupId = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJFL_JGMBGRPID"].ToString());
                DocFileInfo[] files = FileService.GetFilesInfo(aGroupId);
                if (files.Length > 0)
                {
                    // The template's file name is reused as the name the browser is offered for
                    // the download.
                    string impDesc = files[0].FileName;
                    // 取得模板表格
                    MemoryStream stream = new MemoryStream();
                    // Copies the template file's content into the in-memory stream that
                    // UpdateExcel_NPOI fills.
                    FileService.GetFile(files[0].FileId, stream);

                    tSQL.Clear();
                    tSQL.Add("select XLXSBJDMX_XLXHID,XLXSBJDMX_XLGGID,XLXSBJDMX_XLBZID,XLXSBJDMX_DYDJID,XLXSBJDMX_JLDW,XLXSBJDMX_BJSL,XLXSBJDMX_CPBJ,:pSJ as UPDTIME");
                    tSQL.Add(" from XLXSBJDMX");
                    tSQL.Add(" where XLXSBJDMX_BJDID=:pBJDID ");
                    // Sheet rows follow the display order XSSX, and rows with the same XSSX are
                    // ordered by line number XH.
                    tSQL.Add(" order by XLXSBJDMX_XSSX,XLXSBJDMX_XH");
                    tSQL.ParamByName("pBJDID").Value = this.txtBJDID.Text.Trim();
                    tSQL.ParamByName("pSJ").Value = DateTime.Now;
                    DataSet data = database.OpenDataSet(tSQL);
                    //      A   B   C   D   E   F   G    H 
                    // A  序号  型号 规格 型材强度等级 厚度 单位 数量 额定单价
                    Dictionary<string, string> StrCol = new Dictionary<string, string>();
                    // key 是输出EXCEL表的列号，value是输入数据表的列号
                    StrCol.Add("B", "XLXSBJDMX_XLXHID");
                    StrCol.Add("C", "XLXSBJDMX_XLGGID");
                    StrCol.Add("D", "XLXSBJDMX_XLBZID");
                    StrCol.Add("E", "XLXSBJDMX_DYDJID");

                    // These columns are taken from the number map and written as cells whose types
                    // are set in npoi.ColumnType below.
                    Dictionary<string, string> NumberCol = new Dictionary<string, string>();
                    NumberCol.Add("F", "XLXSBJDMX_JLDW");
                    NumberCol.Add("G", "XLXSBJDMX_BJSL");
                    NumberCol.Add("H", "XLXSBJDMX_CPBJ");

                    // Sets the cell type for each output column: F (unit) as text, G (quantity)
                    // and H (price) as numbers.
                    NpoiSheetData npoi = new NpoiSheetData();
                    npoi.ColumnType = new Dictionary<string, NpoiColumnType>();
                    npoi.ColumnType.Add("F", NpoiColumnType.String);
                    npoi.ColumnType.Add("G", NpoiColumnType.Number);
                    npoi.ColumnType.Add("H", NpoiColumnType.Number);
                    String excelError = "";
                    // Returns the path of the filled temporary file. Failures are reported through
                    // excelError, and an empty excelError means success.
                    string tmpFullName = TExcelData.UpdateExcel_NPOI(stream, "Sheet1", true, data, StrCol, NumberCol, npoi, true,
                        ref excelError);
                    if (excelError.Equals(""))
                    {
                        FileInfo file = new FileInfo(tmpFullName);
                        // ResolveClientUrl("~") gives the application root as seen by the browser,
                        // so the handler URL works under any virtual directory.
                        string host = this.Page.ResolveClientUrl("~");
                        // Only the temp file's short name is sent, together with the template name
                        // to use as the download name.
                        string tempFileUrl = host + "/N_MODEL/Dialog/TempFileDownload.ashx?TempFileName=" + file.Name + "&FileName=" +
                            impDesc;

                        // Adds a zero-size div holding a zero-size iframe whose src is the
                        // download URL, so the browser fetches the file while the page stays put.
                        string js = "var JLDCDiv = document.createElement('div');JLDCDiv.style.width=0;JLDCDiv.style.height=0;JLDCDiv.id = 'DivifrDownLoad'; var ele=document.documentElement||document.body;ele.appendChild(JLDCDiv);var iJLDCfrm = document.createElement('iframe');iJLDCfrm.id = 'iJLDCfrmDownLoad';iJLDCfrm.src = '"
                                    + tempFileUrl + "';iJLDCfrm.style.width = 0;iJLDCfrm.style.height = 0; JLDCDiv.appendChild(iJLDCfrm);";
                        this.AjaxRunScript("MXDC_EX", js);
                        return;
                    }
                    else
                    {
                        this.ShowMessage("导出数据失败：" + excelError);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Same lookup as ExportByJGMB. Returns true only when the category row exists and its
        /// template group holds at least one file.
        /// </summary>
        private bool HasJGMB()
        {
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(database);
            tSQL.Add("select XLXSBJFL_JGMBGRPID from XLXSBJFL where XLXSBJFL_BJFLID=:pBJFLID");
            tSQL.ParamByName("pBJFLID").Value = this.CategoryCombo.SelectedValue.Trim();
            DataSet ds = database.OpenDataSet(tSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                double aGroupId = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0]["XLXSBJFL_JGMBGRPID"].ToString());
                DocFileInfo[] files = FileService.GetFilesInfo(aGroupId);
                if (files.Length > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// bJZBJHS is the tax-inclusive state the caller passes in. When NeedUpdateHSBZ is true,
        /// the stored flag and the checkbox are set to the opposite of that state first. All writes
        /// share one transaction: on any exception the message is shown and everything is rolled
        /// back, and the page refresh runs only after a commit.
        /// </summary>
        private void UpdateByJZBJHS(bool bJZBJHS,bool NeedUpdateHSBZ)
        {
            ComponentCategoryInfo _aXLXSBJFL = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());
            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(database);
            // An empty id means the category has no material for that fee, and the matching price
            // is then neither reloaded nor written back.
            string TJBJCLID = _aXLXSBJFL.XLXSBJFL_TBJCLID; //通则取费
            string LJBJCLID = _aXLXSBJFL.XLXSBJFL_LBJCLID;  //辅料取费
            string hsbz = bJZBJHS ? "Y" : "N";
            string _aErrorMess = "";
            try
            {
                database.BeginTrans();
                if (NeedUpdateHSBZ)
                {
                    // Flips the flag: passing true stores "N" and unchecks the box. The checkbox
                    // is set from the new value because the price reads below choose their column
                    // from it.
                    hsbz = bJZBJHS ? "N" : "Y";
                    tSQL.Clear();
                    tSQL.Add("update XLXSBJD set XLXSBJD_JZBJHS=:pHSBZ where XLXSBJD_BJDID=:pBJDID ");
                    tSQL.ParamByName("pHSBZ").Value = hsbz;
                    tSQL.ParamByName("pBJDID").Value = this.txtBJDID.Text.Trim();
                    database.ExecSQL(tSQL);
                    this.TaxInclusiveCheck.Checked = (hsbz.Equals("Y"));
                }
                // Skipped when neither fee material is configured, although the recalculation at
                // the end still runs.
                if (!TJBJCLID.Equals("") || !LJBJCLID.Equals(""))
                {
                    tSQL.Clear();
                    // Reads the prices captured on this quote for the two fee materials, both
                    // tax-inclusive (HSJG) and tax-exclusive (WSJG).
                    tSQL.Add("select XLXSBJDCLHQ_BJCLID,XLXSBJDCLHQ_HSJG,XLXSBJDCLHQ_WSJG ");
                    tSQL.Add("  from XLXSBJDCLHQ");
                    tSQL.Add(" where XLXSBJDCLHQ_BJDID=:pBJDID");
                    tSQL.Add(" and (XLXSBJDCLHQ_BJCLID=:pTJBJCLID or XLXSBJDCLHQ_BJCLID=:pLJBJCLID)");
                    tSQL.Add(" order by XLXSBJDCLHQ_BJCLID");
                    tSQL.ParamByName("pBJDID").Value = this.txtBJDID.Text.Trim();
                    tSQL.ParamByName("pTJBJCLID").Value = TJBJCLID;
                    tSQL.ParamByName("pLJBJCLID").Value = LJBJCLID;
                    DataSet data = database.OpenDataSet(tSQL);
                    if (data.Tables[0].Rows.Count > 0)
                    {
                        // Each row goes to TJ or LJ by material id, taking HSJG when the box is
                        // checked and WSJG otherwise; text that can't be parsed becomes 0. If both
                        // ids are equal, the else-if means every row goes to TJ. A field whose
                        // material has no row keeps its current value.
                        for (int i = 0; i < data.Tables[0].Rows.Count; i++)
                        {
                            if (data.Tables[0].Rows[i]["XLXSBJDCLHQ_BJCLID"].ToString().Trim().Equals(TJBJCLID))
                            {
                                if (this.TaxInclusiveCheck.Checked)
                                {
                                    this.txtTJ.Value = CMISproConvert.StrToFloat(data.Tables[0].Rows[i]["XLXSBJDCLHQ_HSJG"].ToString(), 0);
                                }
                                else
                                {
                                    this.txtTJ.Value = CMISproConvert.StrToFloat(data.Tables[0].Rows[i]["XLXSBJDCLHQ_WSJG"].ToString(), 0);
                                }
                            }
                            else if (data.Tables[0].Rows[i]["XLXSBJDCLHQ_BJCLID"].ToString().Trim().Equals(LJBJCLID))
                            {
                                if (this.TaxInclusiveCheck.Checked)
                                {
                                    this.txtLJ.Value = CMISproConvert.StrToFloat(data.Tables[0].Rows[i]["XLXSBJDCLHQ_HSJG"].ToString(), 0);
                                }
                                else
                                {
                                    this.txtLJ.Value = CMISproConvert.StrToFloat(data.Tables[0].Rows[i]["XLXSBJDCLHQ_WSJG"].ToString(), 0);
                                }
                            }

                        }
                    }
                    else
                    {
                        // With no captured rows, both prices come from GetTLJByRQ for the quote
                        // date, category, tax flag and price table. The result must contain the
                        // keys "TJ" and "LJ".
                        Dictionary<string, string> _aTypeValue = GetTLJByRQ(this.datQuotationDate.Text, this.CategoryCombo.SelectedValue.Trim(),
                            this.TaxInclusiveCheck.Checked, this.cbxJGBID.SelectedValue.Trim());


                        this.txtTJ.Value = CMISproConvert.StrToFloat(_aTypeValue["TJ"], 0);
                        this.txtLJ.Value = CMISproConvert.StrToFloat(_aTypeValue["LJ"], 0);
                    }

                    // Each price is written to the quote header only when its material id is
                    // configured, matching the reload rule above.
                    if (!TJBJCLID.Equals(""))
                    {
                        tSQL.Clear();
                        tSQL.Add("update XLXSBJD set XLXSBJD_TJ = :pTJ where 1=1 and XLXSBJD_BJDID=:pBJDID ");
                        tSQL.ParamByName("pBJDID").Value = this.txtBJDID.Text.Trim();
                        tSQL.ParamByName("pTJ").Value = this.txtTJ.Value;
                        database.ExecSQL(tSQL);
                    }
                    if (!LJBJCLID.Equals(""))
                    {
                        tSQL.Clear();
                        tSQL.Add("update XLXSBJD set XLXSBJD_LJ = :pLJ where 1=1 and XLXSBJD_BJDID=:pBJDID ");
                        tSQL.ParamByName("pBJDID").Value = this.txtBJDID.Text.Trim();
                        tSQL.ParamByName("pLJ").Value = this.txtLJ.Value;
                        database.ExecSQL(tSQL);
                    }
                }
                // Recalculates the quote inside the same transaction, using options BJU002, BJU003
                // and BJU018 and the current user. Any error text comes back in _aErrorMess and is
                // added to the message if an exception follows.
                XLBJDCalcUtils.CalcAfterHSBZChange(database, tSQL, this.txtBJDID.Text.Trim(), 1, GetOption("BJU002"), GetOption("BJU003"), GetOption("BJU018"),
                                                 CurSession.UserId, CurSession.UserName, ref _aErrorMess);
                // The commit happens before the refresh so the reload reads the saved values.
                database.CommitTrans();
                btnOnlyRefresh_Click(null, null);
            }
            catch (Exception E)
            {
                ShowMessage(_aErrorMess + " " + E.Message);
                database.RollbackTrans();
            }
        }
        /// <summary>
        /// Recalculates with the current tax-inclusive state and leaves the stored flag unchanged.
        /// </summary>
        protected void btnCXJS_Click(object sender, EventArgs e)
        {
            UpdateByJZBJHS(this.TaxInclusiveCheck.Checked,false);
        }

        /// <summary>
        /// Builds the context for the XLBJD_MXOper.aspx dialog from page controls and category
        /// settings, then opens it together with btnRefreshOper's client id.
        /// </summary>
        protected void btnMXOper_Click(object sender, EventArgs e)
        {
            ComponentCategoryInfo _aXLXSBJFL = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());
            // The hidden-column list depends on the category and on three Y/N hidden fields.
            string HidJSLMList = XLBJDUtils.GetHidJSLMList(this.CategoryCombo.SelectedValue.Trim(), this.IsXJY.Value.Equals("Y"),
                this.IsSJY.Value.Equals("Y"), this.IsHJY.Value.Equals("Y"));

            TPageParams pageParams = new TPageParams();
            pageParams.UrlPath = "XLBJD_MXOper.aspx";
            pageParams.AddString("BJRQ", this.datQuotationDate.Text);
            pageParams.AddString("BJFLID", this.CategoryCombo.SelectedValue.Trim());

            pageParams.AddString("BJDID", this.txtBJDID.Text.Trim());
            pageParams.AddString("JGBID", this.cbxJGBID.SelectedValue.Trim());
            pageParams.AddString("JGCIDS", this.txtJGCIDS.Text.Trim());
            // The JGFID passed to the dialog is derived from the quote date.
            string strJGFID = XLBJDUtils.GetJGFID(this.datQuotationDate.Text.Trim());
            pageParams.AddString("JGFID", strJGFID);
            pageParams.AddString("BJLY", this.txtBJLY.Text.Trim());
            pageParams.AddString("JSBLFS", this.txtJSBLFS.Text.Trim());
            pageParams.AddString("XSQYID", this.cbxXSQYID.SelectedValue.Trim());
            pageParams.AddString("SQRID", this.txtSQRID.Value.Trim());
            pageParams.AddString("HSBZ", this.TaxInclusiveCheck.Checked ? "Y" : "N");
            // The factor lists are loaded from the category only while txtBJDYZ is empty. They are
            // kept in page fields, so later calls reuse them and TZJGBBJ and TZBJDHQLJ are not
            // re-read either.
            if (this.txtBJDYZ.Text.Trim().Equals(""))
            {
                Dictionary<string, string> _aYZWPList = XLBJDUtils.GetBJDYZ(this.CategoryCombo.SelectedValue.Trim());
                this.txtBJDYZ.Text = _aYZWPList["BJDYZ"];
                this.txtTJYSList.Text = _aYZWPList["TJYSList"];
                this.txtYZWPIDList.Text = _aYZWPList["YZWPIDList"];
                this.txtReadOnlyYZ.Text = _aYZWPList["ReadOnlyYZ"];
                this.txtZDWPIDList.Text = _aYZWPList["ZDWPIDList"];
                this.txtPFYZID.Text = _aYZWPList["PFYZ"];
                this.txtBTYZ.Text = _aYZWPList["BTYZ"];
                this.txtXSJEYZ.Text = _aYZWPList["XSJEYZ"];
                this.txtTZJGBBJ.Text = _aXLXSBJFL.XLXSBJFL_TZJGBBJ;
                this.txtTZBJDHQLJ.Text = _aXLXSBJFL.XLXSBJFL_TZBJDHQLJ;
            }
            // Boolean category settings are passed as "Y" or "N" strings.
            pageParams.AddString("XSBJDHQLJ", _aXLXSBJFL.XSBJDHQLJ() ? "Y" : "N");
            pageParams.AddString("XSLJ", _aXLXSBJFL.XSLJ() ? "Y" : "N");
            pageParams.AddString("XSJJ", _aXLXSBJFL.XSJGBJJChecked() ? "Y" : "N");
            pageParams.AddString("XSJCL", _aXLXSBJFL.XSJCL() ? "Y" : "N");
            pageParams.AddString("XSLJJCL", _aXLXSBJFL.XSLJJCL() ? "Y" : "N");
            pageParams.AddString("XSJSJ", _aXLXSBJFL.XSJSJ() ? "Y" : "N");
            pageParams.AddString("JCLLX", _aXLXSBJFL.XLXSBJFL_BJJCLLX);
            pageParams.AddString("LJJCLLX", _aXLXSBJFL.XLXSBJFL_LJJCLLX);
            pageParams.AddString("XSTZJG", _aXLXSBJFL.XLXSBJFL_XSTZCPBJ);
            pageParams.AddString("XSTZZDXJ", _aXLXSBJFL.XLXSBJFL_XSTZZDXJ);
            pageParams.AddString("XSTZJE", _aXLXSBJFL.XLXSBJFL_XSTZBJJE);
            pageParams.AddString("BJDHQLY", _aXLXSBJFL.XLXSBJFL_BJDHQLY);
            pageParams.AddString("XSZDXJ", _aXLXSBJFL.XLXSBJFL_XSZDXJ);
            pageParams.AddString("ZDXJJCLLX", _aXLXSBJFL.XLXSBJFL_ZDXJJCLLX);
                      
            // NeedUpdBJDHQCLCB is added as "Y" only when the category's TZCLHQ is "Y" and this
            // quote already has captured material rows; otherwise the parameter is absent. Single
            // quotes in the id are doubled because it is embedded in literal SQL.
            if (_aXLXSBJFL.XLXSBJFL_TZCLHQ.Equals("Y"))
            {
                if (CMISproDataBase.ExistsRecord("DBERP", string.Format("select top 1 XLXSBJDCLHQ_BJCLID from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='{0}'", this.txtBJDID.Text.Trim().Replace("'", "''"))))
                    pageParams.AddString("NeedUpdBJDHQCLCB", "Y");
            }
            // These values are read after the fill-in above, so a first call already passes the
            // category defaults.
            pageParams.AddString("BJDYZ", this.txtBJDYZ.Text);
            pageParams.AddString("BTYZ", this.txtBTYZ.Text.Trim());
            pageParams.AddString("PJLX", this.cbxPJLX.SelectedValue.Trim());
            pageParams.AddString("FKQXNR", this.cbxFKQXNR.SelectedValue.Trim());
            pageParams.AddString("SYDWID", this.cbxSYDWID.SelectedValue.Trim());
            pageParams.AddString("TJYSList", this.txtTJYSList.Text);
            pageParams.AddString("YZWPIDList", this.txtYZWPIDList.Text);
            pageParams.AddString("ReadOnlyYZ", this.txtReadOnlyYZ.Text);
            pageParams.AddString("WPID", txtWPID.Value);
            pageParams.AddString("TBJCLID", _aXLXSBJFL.XLXSBJFL_TBJCLID);
            pageParams.AddString("LBJCLID", _aXLXSBJFL.XLXSBJFL_LBJCLID);
            // TJ and LJ are passed as whatever the price boxes hold now, which UpdateByJZBJHS may
            // have just reloaded.
            pageParams.AddString("TJ", this.txtTJ.Value.ToString());
            pageParams.AddString("LJ", this.txtLJ.Value.ToString());
            pageParams.AddString("XSJGBBJJCE", _aXLXSBJFL.XSJGBBJJCEChecked() ? "Y" : "N");
            pageParams.AddString("CPBJMRXSWS", _aXLXSBJFL.XLXSBJFL_CPBJMRXSWS);
            pageParams.AddString("JGBIDS", this.txtJGBIDS.Text.Trim());
            pageParams.AddString("JGBTJYS", this.txtJGBTJYS.Text.Trim());
            pageParams.AddString("TZJGBBJ", this.txtTZJGBBJ.Text.Trim());
            pageParams.AddString("TZBJDHQLJ", this.txtTZBJDHQLJ.Text.Trim());
            pageParams.AddString("TZBJ", _aXLXSBJFL.XLXSBJFL_TZBJ);
            pageParams.AddString("CPBJZDWPID", _aXLXSBJFL.XLXSBJFL_CPBJZDWPID);
            pageParams.AddString("JGBBJBM", _aXLXSBJFL.XLXSBJFL_JGBBJBM);
            pageParams.AddString("BJDHQLJBM", _aXLXSBJFL.XLXSBJFL_BJDHQLJBM);
            pageParams.AddString("BJBM", _aXLXSBJFL.XLXSBJFL_BJBM);
            pageParams.AddString("JLRBJCP", _aXLXSBJFL.XLXSBJFL_JLRBJCP);
            pageParams.AddString("HidJSLMList", HidJSLMList);
            pageParams.AddString("XHGGYMHJS", _aXLXSBJFL.XLXSBJFL_XHGGYMHJS);
            pageParams.AddString("PFYZ", this.txtPFYZID.Text.Trim());
            pageParams.AddString("JMBGSYZID", _aXLXSBJFL.XLXSBJFL_JMBGSYZID);
            pageParams.AddString("XSYXJ", _aXLXSBJFL.XLXSBJFL_XSYXJ);
            pageParams.AddString("XSYZ", _aXLXSBJFL.XLXSBJFL_XSYZ);
            pageParams.AddString("XSYSCP", _aXLXSBJFL.XLXSBJFL_XSYSCP);
            pageParams.AddString("XSBH", _aXLXSBJFL.XLXSBJFL_XSFBH);
            pageParams.AddString("XSCPBJXJ", _aXLXSBJFL.XLXSBJFL_XSCPBJXJ);
            pageParams.AddString("BJLJJCLLX", _aXLXSBJFL.XLXSBJFL_BJLJJCLLX);
            pageParams.AddString("XSBJLJJCL", _aXLXSBJFL.XSBJLJJCL() ? "Y" : "N");
            pageParams.AddString("JYF", _aXLXSBJFL.XLXSBJFL_JYF);
            // 增加 验收点 供应商 运费 报价含运费
            pageParams.AddString("YSJDID",this.cbxYSJDID.SelectedValue.Trim());
            pageParams.AddString("GYSID",this.cbxGYSID.SelectedValue.Trim());
            pageParams.AddString("YFWLID", _aXLXSBJFL.XLXSBJFL_YFWLID);
            pageParams.AddString("BJHYF", _aXLXSBJFL.XLXSBJFL_BJHYF);
            // The refresh button's client id is passed with the parameters, tying this dialog to
            // btnRefreshOper_Click.
            base.OpenDialogClickBtn(pageParams,this.btnRefreshOper.ClientID);
        }


        /// <summary>
        /// If the user has insert right on module 101421007, it first adds a blank-catalog mapping
        /// for every model and DYDJID in this quote that has no mapping yet, stamped with the user
        /// and time. It then opens the catalog dialog for the same module whether or not rows were
        /// added.
        /// </summary>
        private void OpenCPML(TPageParams pageParams)
        {
            UserRight aRight = OpRightUtils.GetUserRight(CurSession.UserId, 101421007);
            if (aRight.Insert)
            {
                TDatabase database = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tSQL = new SqlBuilder(database);
                tSQL.Clear();
                tSQL.Add("insert into XLXSBJXHML(XLXSBJXHML_XLXHID,XLXSBJXHML_DYDJID, XLXSBJXHML_CPMLID, ");
                tSQL.Add("                   XLXSBJXHML_WHR,XLXSBJXHML_WHRID,XLXSBJXHML_WHSJ)");
                // A null DYDJID is stored as a blank, the same value the merge in GXCPML_Click
                // treats as the fallback for all grades.
                tSQL.Add(" select distinct XLXSBJDMX_XLXHID as XLXHID,ISNULL(XLXSBJDMX_DYDJID,' ') as DYDJID, ' ' as CPMLID, ");
                tSQL.Add("           :pWHR, :pWHRID, :pWHSJ ");
                tSQL.Add("   from XLXSBJDMX ");
                tSQL.Add("   where 1=1 ");
                tSQL.Add("   and XLXSBJDMX_BJDID = :pBJDID ");
                // A model is skipped when it already has a mapping with the same non-blank DYDJID
                // or any blank-DYDJID mapping. For example, a model that has a blank mapping gets
                // no new rows at any grade.
                tSQL.Add(" and not exists (select 1 from XLXSBJXHML where XLXSBJXHML_XLXHID = ISNULL(XLXSBJDMX_XLXHID,' ') and ");
                tSQL.Add("                                   (     (XLXSBJXHML_DYDJID = ISNULL(XLXSBJDMX_DYDJID,' ')  and XLXSBJXHML_DYDJID <> ' ')  or XLXSBJXHML_DYDJID = ' ')  ) ");
                tSQL.ParamByName("pBJDID").Value = this.txtBJDID.Text.Trim();
                tSQL.ParamByName("pWHR").Value = CurSession.UserName;
                tSQL.ParamByName("pWHRID").Value = CurSession.UserId;
                tSQL.ParamByName("pWHSJ").Value = DateTime.Now;
                database.ExecSQL(tSQL);
            }
            pageParams.UrlPath = "../Components/N_XLJC/CPML_XHMLList.aspx";
            pageParams.Title = "设置产品目录";
            pageParams.AddString("BJDID", this.txtBJDID.Text.Trim());
            // btnRefreshCLHQTZ's client id goes with the dialog, as btnRefreshOper's does in
            // btnMXOper_Click.
            base.OpenModuleDialog(101421007, pageParams, this.btnRefreshCLHQTZ.ClientID.ToString());
        }


        /// <summary>
        /// 整个页面的数据刷新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnRefreshOper_Click(object sender, EventArgs e)
        {
            // The category is read up front, but its only use here is XTCPBJYZ in the final check.
            ComponentCategoryInfo _aXLXSBJFL = XLBJDUtils.GetBJFLXX(this.CategoryCombo.SelectedValue.Trim());
            entity.BJDID = this.txtBJDID.Text.Trim();
            // The pager position and the filter boxes are copied into the detail query so the
            // rebound grid keeps the user's page and filters.
            entity.XLXSBJDMX.curPageIndex = this.pgBar.CurrentPageIndex;
            entity.XLXSBJDMX.curPageSize = this.pgBar.PageSize;
            entity.XLXSBJDMX.sXSSXFilter = this.txtXSSXFilter.Value;
            entity.XLXSBJDMX.sXLXHIDFilter = this.txtXLXHIDFilter.Value;
            entity.XLXSBJDMX.sXLGGIDFilter = this.txtXLGGIDFilter.Value;
            entity.XLXSBJDMX.sXLBZIDFilter = this.txtXLBZIDFilter.Value;
            entity.XLXSBJDMX.sDYDJIDFilter = this.txtDYDJIDFilter.Value;
            entity.XLXSBJDMX.sXLYSIDFilter = this.txtXLYSIDFilter.Value;
            entity.XLXSBJDMX.sBJCPFilter = this.txtBJCPFilter.Value;
            entity.XLXSBJDMX.sCPMLFilter = this.txtCPMLFilter.Value;
            entity.XLXSBJDMX.sZHCPMLFilter = this.txtZHCPMLFilter.Value;
            entity.XLXSBJDMX.sJGBBJFilter = this.txtJGBBJFilter.Value;
            entity.XLXSBJDMX.sZDXJJCLFilter = this.txtZDXJJCLFilter.Value;
            entity.XLXSBJDMX.sBZFilter = txtBZFilter.Value;
            // These two filters come from the page parameters, not from controls.
            entity.XLXSBJDMX.sBZBJDIDFilter = PageParam.GetRTrimString("BZBJDID");
            entity.XLXSBJDMX.sCPCFXLBZ = PageParam.GetRTrimString("CPCFXLBZ");
            entity.XLXSBJDMX.BJDID = this.txtBJDID.Text.Trim();
            entity.XLXSBJDMX.sXSYZJEFilter = this.txtXSJEYZ.Text.Trim();
            entity.XLXSBJDMX.Query();
            this.grdQuotationItems.DataSource = entity.XLXSBJDMX.Entites;
            this.grdQuotationItems.DataBind();
            // The freshly bound rows are marked with no pending save state.
            this.grdQuotationItems.SaveDataInfo.SaveDataFlag = DSaveDataFlag.None;
            // The line-entry and material-cost buttons are enabled only when the grid has rows,
            // and btnAGXJLUHZ follows btnBJLR.
            if (grdQuotationItems.RowCount > 0)
            {
                this.btnBJLR.Enabled = true;
                this.btnCLCB.Enabled = true;
            }
            else
            {
                this.btnBJLR.Enabled = false;
                this.btnCLCB.Enabled = false;
            }
            this.btnAGXJLUHZ.Enabled = this.btnBJLR.Enabled;
            // Reloads the header record, then the form, then the control states.
            LoadRecord();
            RefreshForm();
            SetControlState();
            // Refills cbxPJLX with just the currently selected invoice type. Its name gets the
            // suffix "(停用)" (disabled) when SFPJ_TYBZ is "Y", and quotes in the value are doubled
            // for the literal SQL.
            TComboBox.SetComboBox("DBERP", cbxPJLX, string.Format("select SFPJ_PJLX,case isnull(SFPJ_TYBZ,' ') when 'Y' then rtrim(SFPJ_PJMC)||'(停用)' else SFPJ_PJMC end as Name from SFPJ where SFPJ_PJLX='{0}'", cbxPJLX.SelectedValue.Trim().Replace("'", "''")), true);
            base.MenuAreaUpdate();
            base.FormAreaUpdate();

            //更新材料取定或机构报明细
            InsertCLQDorJGBMX(this.txtBJDID.Text.Trim(), this.cbxJGBID.SelectedValue.Trim(), this.txtJGCIDS.Text.Trim(), CurSession);

            //更新材料成本或加解藕
            InsertCLCBandJJYZ(TControlState.None, this.txtBJDID.Text.Trim(), this.cbxJGBID.SelectedValue.Trim(),
                CurSession.UserId, CurSession.UserName, GetOption("BJU003"), this.TaxInclusiveCheck.Checked);

            TDatabase database = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder tSQL = new SqlBuilder(database);
            // Last step: the quantity check runs on the refreshed data, using a new database
            // handle, option BJU003 and the category's XTCPBJYZ setting.
            ShowBJSLYZZCheckOrZDFX(database, tSQL, this.txtBJDID.Text.Trim(), this.CategoryCombo.SelectedValue.Trim(), GetOption("BJU003"), _aXLXSBJFL.XLXSBJFL_XTCPBJYZ);
        }
    }
}
