/*
 * Imports an uploaded Excel workbook of cable products and per-product material quantities into a
 * structure-weight table held in the DBERP tables XLJGCZBML, XLJGCZBLM, XLJGCZBNR, XLXHJGCZBML and
 * XLXHJGCZBNR. Page_Load builds the import-content list from the user's module rights.
 * chkSheet_CheckedChanged lists the workbook's sheets over OLE DB, and btnImport_Click runs the
 * import for the default sheet or for each chosen sheet. Every sheet is read into a DataSet whose
 * row 0 holds the headers. It then passes through InsertXLXHID, XLCPWH, InsertBJCL,
 * ExcelColumnValid, ValidDRNR and ExecDRSQL in that order, and these share one database object,
 * one SqlBuilder and the material dictionary. The work after BeginTrans is committed once at the
 * end, or rolled back on the first exception, whose message is shown to the user.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL;
using BraraRia.N_PUBLIC.Encrypt;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using System.Data.OleDb;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPRO;
using BraraRia.N_PUBLIC2;
using System.Collections.Generic;
using BraraRia.N_MISPRO.TableCache;
using BraraRia.N_MISPRO.Reporting;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{    
    public class StructureWeightImportPage : SingleCardBase
    {
        #region 页面控件
        protected System.Web.UI.WebControls.Table tblContent;
        protected gtToolButton btnImport;
        protected gtToolButton btnCancel;
        protected gtLabel GtLabel2;
        protected gtComboBox cbxImportContent;
        protected gtLabel lblFileName;
        protected gtAsyncFileUpload fupdPost;
        protected gtCheckBox chkSheet;
        protected gtComboBox cbxSheetList;
        protected gtLabel GtLabel1;
        protected gtLabel lblTitle;
        protected gtLabel GtLabel4;
        protected gtLabel lblMaterialHint;
        /// <summary>
        /// Holds the upload path for which the sheet list was last built. btnImport_Click compares
        /// it with the current path to notice that a different file was uploaded after sheets were
        /// chosen.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField txtLastPath;
        protected System.Web.UI.WebControls.HiddenField txtReturn;
        #endregion

        #region 自定义属性
        /// <summary>
        /// Handed to the base page as CurEntity in Page_Load before InitPage runs.
        /// </summary>
        private CableWeightTableManager entity = new CableWeightTableManager();
        /// <summary>
        /// 获取当前页面的母板
        /// </summary>
        public MasterSingleCard Master
        {
            // Casts the page's master to MasterSingleCard. Page_Load uses the result both as the
            // base page's CurMaster and to switch off every toolbar button.
            get { return (MasterSingleCard)((Page)this).Master; }
        }
        #endregion

        #region 页面事件
        /// <summary>
        /// Runs on every request. It sets the module identity, dialog size, toolbar and upload
        /// settings each time, but fills the import-content list only on the first load, so a
        /// postback keeps the user's choice.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            UMID = 100860020;
            base.UMName = "线缆销售报价结构尺重表";

            base.CurMaster = Master;
            base.CurEntity = entity;
            PageHeight = 200;
            PageWidth = 420;
            // All standard toolbar actions are switched off, so the dialog acts only through
            // btnImport and btnCancel.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;


            // 3600 seconds gives one request room to read the workbook and run the per-row inserts
            // and lookups of the whole import, which all happen inside the click handler.
            Server.ScriptTimeout = 3600;
             
            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.Temp;

            // The allowed extensions follow the same process-bitness test as the readers. In a
            // 32-bit process, files go through XLBJDUtils.ReadFromExcelFile and the Jet provider,
            // so only XLS is offered. Otherwise ReadWJ and the ACE provider are used, and XLSX is
            // accepted too.
            if (AppRuntime.BitType == AppBitType.X86)
                fupdPost.Filter = "XLS";
            else
                fupdPost.Filter = "XLS,XLSX";
            

            // InitPage is called only after CurMaster, CurEntity and the dialog size have been
            // assigned above.
            base.InitPage();

            Server.ScriptTimeout = 3600;

            if (!IsPostBack) 
            {
                cbxImportContent.ClearItems();
                // Three tiers decide which column layout the list describes. Insert right on
                // module 102573000 is the same test DZBZPP applies before it accepts
                // custom-standard columns. Open right on module 101421012 is the test XLCPWH
                // applies before it reads the colour, material-code and outer-diameter columns.
                // Without either, only the four key columns and the material quantities are
                // described. Each item's text lists its columns in order, separated by '|'.
                if (CheckModuleInsert("102573000"))
                {
                    cbxImportContent.Items.Add(new System.Web.UI.WebControls.ListItem("报价产品(Km)=型号|规格|标准|电压等级|颜色|物料编码|外径|最小弯曲倍数|导体结构信息|定制项目|材料用量(Kg)", "YL_Km"));
                    cbxImportContent.Items.Add(new System.Web.UI.WebControls.ListItem("报价产品(M)=型号|规格|标准|电压等级|颜色|物料编码|外径|最小弯曲倍数|导体结构信息|定制项目|材料用量(Kg)", "YL_M"));
                    lblMaterialHint.Text = "外径|最小弯曲倍数|导体结构信息|定制项目栏目可选";
                    lblMaterialHint.Visible = true;
                }
                else if (CheckModule("101421012"))
                {
                    cbxImportContent.Items.Add(new System.Web.UI.WebControls.ListItem("报价产品(Km)=型号|规格|标准|电压等级|颜色|物料编码|外径|最小弯曲倍数|导体结构信息|材料用量(Kg)", "YL_Km"));
                    cbxImportContent.Items.Add(new System.Web.UI.WebControls.ListItem("报价产品(M)=型号|规格|标准|电压等级|颜色|物料编码|外径|最小弯曲倍数|导体结构信息|材料用量(Kg)", "YL_M"));
                    lblMaterialHint.Visible = true;
                }
                else
                {
                    cbxImportContent.Items.Add(new System.Web.UI.WebControls.ListItem("报价产品(Km)=型号|规格|标准|电压等级|材料用量(Kg)", "YL_Km"));
                    cbxImportContent.Items.Add(new System.Web.UI.WebControls.ListItem("报价产品(M)=型号|规格|标准|电压等级|材料用量(Kg)", "YL_M"));
                    lblMaterialHint.Visible = false;
                }                   
                // The CZBJLDW page parameter picks the preselected unit. "1" selects the
                // per-kilometre item YL_Km; any other value, including an empty one, selects the
                // per-metre item YL_M.
                if (PageParam.GetRTrimString("CZBJLDW").Equals("1"))
                    cbxImportContent.SelectedValue = "YL_Km";
                else
                    cbxImportContent.SelectedValue = "YL_M";
                // Sheet choice starts switched off, so an import made without ticking chkSheet
                // reads the workbook's default sheet.
                chkSheet.Checked = false;
                cbxSheetList.Enabled = false;
            }
        }

        /// <summary>
        /// Checks the upload and makes sure a target table exists, asking whether to create one if
        /// none was passed in. It then builds the material dictionary for the chosen import type
        /// and imports each sheet inside one transaction. Finally it hands the import time, the
        /// type and the table id back to the opener window and closes.
        /// </summary>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            // An empty FileName means nothing has been uploaded yet, so there is no path to read.
            if (fupdPost.FileName.Equals(""))
            {
                ShowMessage("请选择需要导入的文件！");
                return;
            }
            // txtLastPath is filled only when a sheet list is built. If the upload path has since
            // changed while sheets are still selected, those names may not exist in the new file.
            // The list is therefore rebuilt for the current file through chkSheet_CheckedChanged,
            // and the user must choose again.
            if (!txtLastPath.Value.Trim().Equals(""))
            {
                if (fupdPost.FilePath!=txtLastPath.Value && !cbxSheetList.SelectedValue.Trim().Equals(""))
                {
                    ShowMessage("导入文件已发生变化，请重新指定导入页面！");
                    chkSheet_CheckedChanged(null, null);
                    return;
                } 
            }  
            // This database object and builder are passed to InsertXLXHID, XLCPWH, InsertBJCL and
            // ExecDRSQL, so their writes go through the transaction begun below.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);


            // JGCZBID names the target structure-weight table. An empty value means the caller
            // chose none, and the user is asked whether one should be created.
            string pJGCZBID = PageParam.GetRTrimString("JGCZBID"); 
            
            if (PageParam.GetRTrimString("JGCZBID").Equals(""))
            {
                // The question spans several clicks. With no answer stored yet, Ask shows it and
                // the handler returns. A later pass that finds "N" clears the answer and stops;
                // one that finds "Y" clears it and goes on to create the header.
                Confirm.Register("IsQD", "当前未选择结构尺重表，是否自动生成尺重表？");
                Confirm.ShowBtnText = TConfirm.cBtnText.YesNo;
                if (Confirm.GetValue("IsQD").Trim().Equals(""))
                {
                    Confirm.Ask("IsQD");
                    return;
                }
                if (Confirm.GetValue("IsQD").Trim().Equals("N"))
                {
                    Confirm.Clear();
                    return;
                }
                if(Confirm.GetValue("IsQD").Trim().Equals("Y"))
                {
                    Confirm.Clear();
                    // The new header row is written before BeginTrans below, so it lies outside
                    // the transaction that the catch block rolls back.
                    pJGCZBID = GetNewID();
                    sSQL.Clear();
                    // The header gets version '1.0', which is also the version ExecDRSQL falls
                    // back to when no JGCZBBBID is passed. Its name is the new id plus a fixed
                    // suffix, and the remaining flag columns take fixed literals.
                    sSQL.Add(
                        @" insert into XLJGCZBML(XLJGCZBML_JGCZBID,XLJGCZBML_JGCZBBBID,XLJGCZBML_JGCZBMC,XLJGCZBML_XLBZBN,XLJGCZBML_DYDJBN,
                                            XLJGCZBML_WHRID,XLJGCZBML_WHR,XLJGCZBML_WHSJ,XLJGCZBML_GGHLX,XLJGCZBML_XLXHBN,XLJGCZBML_CPMLID,
                                            XLJGCZBML_CZBJLDW,XLJGCZBML_CZBLX,XLJGCZBML_FZR,XLJGCZBML_XLGGDW )
                                            values(:pJGCZBID,'1.0',:pJGCZBMC,'Y','Y',:pWHRID,:pWHR,:pWHSJ,'1','Y','ZZ','1','B' ,:pWHR,'mm2' )");
                    sSQL.ParamByName("pJGCZBID").Value = pJGCZBID;
                    sSQL.ParamByName("pJGCZBMC").Value = pJGCZBID+ "|由系统自动生成";
                    sSQL.ParamByName("pWHRID").Value = tSession.UserId;
                    sSQL.ParamByName("pWHR").Value = tSession.UserName;
                    sSQL.ParamByName("pWHSJ").Value = DateTime.Now;
                    dberp.ExecSQL(sSQL);
                }
                
            }
            // DRLX selects how material columns are described: CLQDL, BJCLMC and BJCLMCACT each
            // fill dicCLMC differently below. Any other value leaves the dictionary empty, so only
            // the four key columns are checked and filled.
            string pDRLX = PageParam.GetRTrimString("DRLX");
            string sBJCLList = "";
            // ExcelColumnValid fills this with the material ids of the sheet's header columns, but
            // only for BJCLMCACT. sBJCLList receives the same ids as one comma-separated string.
            List<string> lstBJCL = new List<string>();
            lstBJCL.Clear();
            try
            {
                dberp.BeginTrans();
                // Key and value depend on the mode. CLQDL maps each label from 第01列 to 第80列 to
                // itself. BJCLMC maps those labels, in order, to the names of the first active
                // materials. BJCLMCACT maps each active material name to its id. The dictionary is
                // passed by reference to InsertBJCL, which adds the names it creates, and it is
                // shared by all sheets.
                Dictionary<string, string> dicCLMC = new Dictionary<string, string>();
                if (pDRLX.Equals("CLQDL"))
                {
                    // i runs from 1 to 80, and PadLeft keeps two digits, so i = 7 gives the label
                    // 第07列.
                    for (int i = 1; i < 81; i++)
                    {
                        string sCLMC = "第" + i.ToString().PadLeft(2, '0') + "列";
                        dicCLMC.Add(sCLMC, sCLMC);
                    }
                }
                else if (pDRLX.Equals("BJCLMC"))
                {
                    sSQL.Clear();
                    sSQL.Add("select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC");
                    sSQL.Add(" from XLXSBJCL");
                    // Materials flagged TYBZ = 'Y' are left out. After that filter the first sort
                    // key is the same for every row, so the order comes from XLXSBJCL_BJCLID.
                    sSQL.Add(" where 1=1 and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
                    sSQL.Add(" order by isnull(XLXSBJCL_TYBZ,'N'),XLXSBJCL_BJCLID");
                    DataSet dsBJCL = dberp.OpenDataSet(sSQL);
                    // At most 80 materials get a label. With 95 active materials, only the first
                    // 80 by id are mapped to 第01列 through 第80列; with 30, only 第01列 to 第30列 exist.
                    if (dsBJCL.Tables[0].Rows.Count > 80)
                    {
                        for (int i = 0; i < 80; i++)
                        {
                            string sCLMC = "第" + Convert.ToString(i + 1).PadLeft(2, '0') + "列";
                            dicCLMC.Add(sCLMC, dsBJCL.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim());
                        }
                    }
                    else
                    {
                        for (int i = 0; i < dsBJCL.Tables[0].Rows.Count; i++)
                        {
                            string sCLMC = "第" + Convert.ToString(i + 1).PadLeft(2, '0') + "列";
                             dicCLMC.Add(sCLMC, dsBJCL.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim());
                        }
                    }

                }
                else if (pDRLX.Equals("BJCLMCACT"))
                {
                    sSQL.Clear();
                    sSQL.Add("select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC");
                    sSQL.Add(" from XLXSBJCL");
                    sSQL.Add(" where 1=1 and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
                    sSQL.Add(" order by isnull(XLXSBJCL_TYBZ,'N'),XLXSBJCL_BJCLID");
                    DataSet dsBJCL = dberp.OpenDataSet(sSQL);
                    if (dsBJCL.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < dsBJCL.Tables[0].Rows.Count; i++)
                        {
                            // If two active materials share a name, the first one in id order
                            // keeps the entry. The later one is skipped, so Add cannot throw on a
                            // duplicate key.
                            if (!dicCLMC.ContainsKey(dsBJCL.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim()))
                            {
                                dicCLMC.Add(dsBJCL.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim(), dsBJCL.Tables[0].Rows[i]["XLXSBJCL_BJCLID"].ToString().Trim());
                            }

                        }
                    }

                }
                // One timestamp string is shared by every sheet of this import. ExecDRSQL stores
                // it in XLJGCZBML_DRSJ, and it is passed back to the opener after the commit.
                string DRSJ = DateTime.Now.ToString();
                // With no sheet chosen, the readers get an empty sheet name. The sheet recorded in
                // the header then comes from GetDefaultSheetName, which returns the first table
                // the OLE DB schema lists.
                if (cbxSheetList.SelectedValue.Trim().Equals(""))
                {
                    DataSet aDataExcel= new DataSet();
                    if (AppRuntime.BitType == AppBitType.X86)
                        aDataExcel = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, false, "");
                    else
                        ReadWJ(fupdPost.FilePath, "", ref aDataExcel);

                    // The order is fixed. New cable types are registered first. XLCPWH then strips
                    // the optional columns so that materials start at index 4. InsertBJCL adds
                    // unknown material headers to dicCLMC before ExcelColumnValid checks against
                    // it, and ValidDRNR must pass before ExecDRSQL replaces the stored rows.
                    InsertXLXHID(dberp, sSQL, aDataExcel);
                    XLCPWH(dberp, sSQL, ref aDataExcel);
                    InsertBJCL(dberp, sSQL, aDataExcel, pDRLX, ref dicCLMC);
                    ExcelColumnValid(aDataExcel, dicCLMC, pDRLX, ref lstBJCL, ref sBJCLList);
                    ValidDRNR(pJGCZBID, aDataExcel);
                    ExecDRSQL(dberp, sSQL, aDataExcel, dicCLMC, pJGCZBID, DRSJ, pDRLX, lstBJCL, sBJCLList, fupdPost.FileName, GetDefaultSheetName(fupdPost.FilePath));

                }
                else
                {
                    // The selected value is split on commas, and each name runs the full pipeline.
                    // ExecDRSQL first deletes the table's rows for pJGCZBID, so the rows left
                    // after the loop are those written for the last sheet, and XLJGCZBML_SHEET
                    // names that sheet.
                    string[] SheetList = cbxSheetList.SelectedValue.Split(',');
                    for (int i = 0; i < SheetList.Length; i++)
                    {
                        DataSet aDataExcel = new DataSet();
                        if (AppRuntime.BitType == AppBitType.X86)
                            aDataExcel = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, false, SheetList[i]);
                        else
                            ReadWJ(fupdPost.FilePath, SheetList[i], ref aDataExcel);
                        InsertXLXHID(dberp, sSQL, aDataExcel);
                        XLCPWH(dberp, sSQL, ref aDataExcel);
                        InsertBJCL(dberp, sSQL, aDataExcel, pDRLX, ref dicCLMC);
                        ExcelColumnValid(aDataExcel, dicCLMC, pDRLX, ref lstBJCL, ref sBJCLList);
                        ValidDRNR(pJGCZBID, aDataExcel);
                        ExecDRSQL(dberp, sSQL, aDataExcel, dicCLMC, pJGCZBID, DRSJ, pDRLX, lstBJCL, sBJCLList, fupdPost.FileName, SheetList[i]);
                    }
                    
                }

                // After the commit, the import time and type are written into opener controls
                // whose ids arrive as page parameters. The table id is sent back only when the
                // caller supplied txtCallBackJGCZBIDCID; that id matters when the table was
                // created here.
                dberp.CommitTrans();
                DialogOperationScript ownerScript = new DialogOperationScript(this);
                ownerScript.SetOwnerControlValue(PageParam.GetRTrimString("txtCallBackDRSJCID"), DRSJ);
                ownerScript.SetOwnerControlValue(PageParam.GetRTrimString("txtCallBackFlagCID"), pDRLX);
                if (PageParam.ContainsKey("txtCallBackJGCZBIDCID"))
                    ownerScript.SetOwnerControlValue(PageParam.GetRTrimString("txtCallBackJGCZBIDCID"), pJGCZBID);
                ownerScript.CloseSelf();
                ownerScript.Execute();  
            }
            catch (Exception ex)
            {
                // The helpers raise Exception with a user-facing message. Any such exception
                // undoes the work done since BeginTrans and shows that message, and the dialog
                // stays open.
                dberp.RollbackTrans();
                ShowMessage(ex.Message);
            }

        }
        protected void btnCancel_Click(object sender, EventArgs e)
        {
            base.CloseWindow();
        }
        #endregion

        #region 自定义方法

        /// <summary>
        /// When the box is ticked, opens the uploaded workbook over OLE DB and fills cbxSheetList
        /// with its sheet names. When it is unticked, empties and disables the list.
        /// btnImport_Click also calls this with null arguments to rebuild the list after the upload
        /// changed.
        /// </summary>
        protected void chkSheet_CheckedChanged(object sender, EventArgs e)
        {
            if (chkSheet.Checked)
            {
                // Without an upload there is nothing to list, so the tick is undone.
                if (fupdPost.FileName.Equals(""))
                {
                    ShowMessage("请选择需要导入的文件！");
                    chkSheet.Checked = false;
                    return;
                }
                cbxSheetList.Enabled = true;
                cbxSheetList.ClearItems();
                cbxSheetList.SelectedValue = "";

                string connString = this.GetConnString(fupdPost.FilePath);


                OleDbConnection excelConn = new OleDbConnection(connString);
                excelConn.Open();

                // The fourth restriction limits the schema rows to entries of type TABLE.
                // Rows[0].Table is the schema table itself, so the count below is the number of
                // such entries.
                DataTable tableSchema = excelConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                if (tableSchema.Rows[0].Table.Rows.Count == 1)
                {
                    string strSheet = tableSchema.Rows[0].Table.Rows[0]["TABLE_NAME"].ToString().Trim();
                    // Quotes are stripped before the trailing $. For example, 'Sheet 1$' first
                    // loses its quotes to become Sheet 1$, then loses the $ to become Sheet 1; a
                    // plain Data$ becomes Data.
                    if (strSheet.StartsWith("'") && strSheet.EndsWith("'"))
                    {
                        strSheet = strSheet.TrimStart('\'').TrimEnd('\'');
                    }
                    if (strSheet.EndsWith("$"))
                    {
                        strSheet = strSheet.TrimEnd('$');
                    }
                    // With exactly one sheet, that sheet is also selected, so the import can run
                    // without a further choice.
                    cbxSheetList.Items.Add(new System.Web.UI.WebControls.ListItem(strSheet, strSheet));
                    cbxSheetList.SelectedValue = strSheet;
                }
                else
                {
                    bool blnFind = false;
                    // Preselection happens only when the uploaded file name equals the EXCEL page
                    // parameter. In that case, the sheet equal to the SHEET parameter, with each
                    // '.' turned into '#', becomes the selected value.
                    if (fupdPost.FileName.Equals(PageParam.GetRTrimString("EXCEL")))
                        blnFind = true;
                    for (int i = 0; i < tableSchema.Rows[0].Table.Rows.Count; i++)
                    {
                        string strSheet = tableSchema.Rows[0].Table.Rows[i]["TABLE_NAME"].ToString().Trim();
                        if (strSheet.StartsWith("'") && strSheet.EndsWith("'"))
                        {
                            strSheet = strSheet.TrimStart('\'').TrimEnd('\'');
                        }
                        if (strSheet.EndsWith("$"))
                        {
                            strSheet = strSheet.TrimEnd('$');
                        }
                        cbxSheetList.Items.Add(new System.Web.UI.WebControls.ListItem(strSheet, strSheet));
                        if (blnFind)
                        {
                            if (strSheet.Equals(PageParam.GetRTrimString("SHEET").Replace('.', '#')))
                                cbxSheetList.SelectedValue = strSheet;
                        }
                    }



                }
                // Dispose releases the OLE DB connection to the workbook once the names have been
                // read.
                if (excelConn.State == ConnectionState.Open)
                {
                    excelConn.Dispose();
                    excelConn = null;
                }
                // Records which file this list belongs to, for the change check in
                // btnImport_Click.
                txtLastPath.Value = fupdPost.FilePath;
                base.FormAreaUpdate();

            }
            else
            {
                // An empty selection makes btnImport_Click fall back to the default sheet.
                cbxSheetList.ClearItems();
                cbxSheetList.SelectedValue = "";
                cbxSheetList.Enabled = false;

                base.FormAreaUpdate();
            }

        }

        /// <summary>
        /// Jet only runs in 32-bit processes, so 64-bit hosts use the ACE provider. Jet opens the
        /// file as Excel 8.0, and ACE as Excel 12.0, which also reads XLSX.
        /// </summary>
        private string GetConnString(string sPath)
        {
            // Both chkSheet_CheckedChanged and GetDefaultSheetName get their connection string
            // here, so sheet listing follows the same bitness split as reading. The path is placed
            // into Data Source exactly as given.
            String connString;

            if (AppRuntime.BitType == AppBitType.X86)
            {
                connString =
                         "Provider=Microsoft.Jet.OLEDB.4.0;"
                       + "Data Source=" + sPath + ";"
                       + "Extended Properties=Excel 8.0;";
            }
            else
            {
                connString =
                         "Provider=Microsoft.ACE.OLEDB.12.0;"
                       + "Data Source=" + sPath + ";"
                       + "Extended Properties=Excel 12.0;";
            }

            return connString;
        }
        

        /// <summary>
        /// 执行数据库操作
        /// </summary>
        private void ExecDRSQL(TDatabase dberp,SqlBuilder sSQL,DataSet ds,Dictionary<string,string> dicCLMC, string sJGCZBID, string sDRSJ, string sParamValue, List<string> lstBJCL, string sBJCLList, string sFileName, string sSheetName)
        {
            // Each step below writes a trace line with the user id and the time, so the log shows
            // how far an import got.
            Mac.MacLog.TraceFormat("开始导入尺重表，工号：{0}，时间：{1},行数：{2}", new object[] { tSession.UserId, DateTime.Now, ds.Tables[0].Rows.Count });
            // A missing JGCZBBBID falls back to '1.0', the version given to headers created in
            // btnImport_Click.
            string pJGCZBBBID = PageParam.GetRTrimString("JGCZBBBID");
            if (pJGCZBBBID.Equals(""))
                pJGCZBBBID = "1.0";
            //清空
            sSQL.Clear();
            // Column definitions, content rows and group contents are removed completely.
            // XLXHJGCZBML, however, keeps rows whose JGCZBXH is zero or below. The negative ones
            // are the coverage patterns ValidDRNR checks against, and only the positive ones are
            // rebuilt at the end.
            sSQL.Add("delete from XLJGCZBLM where XLJGCZBLM_JGCZBID=:pJGCZBID");
            sSQL.ParamByName("pJGCZBID").Value = sJGCZBID;
            dberp.ExecSQL(sSQL);
            sSQL.Clear();
            sSQL.Add("delete from XLJGCZBNR where XLJGCZBNR_JGCZBID=:pJGCZBID");
            sSQL.ParamByName("pJGCZBID").Value = sJGCZBID;
            dberp.ExecSQL(sSQL);
            sSQL.Clear();
            sSQL.Add("delete from XLXHJGCZBML where XLXHJGCZBML_JGCZBID=:pJGCZBID and XLXHJGCZBML_JGCZBXH>0");
            sSQL.ParamByName("pJGCZBID").Value = sJGCZBID;
            dberp.ExecSQL(sSQL);
            sSQL.Clear();
            sSQL.Add("delete from XLXHJGCZBNR where XLXHJGCZBNR_JGCZBID=:pJGCZBID");
            sSQL.ParamByName("pJGCZBID").Value = sJGCZBID;
            dberp.ExecSQL(sSQL);
            Mac.MacLog.TraceFormat("清空已导入数据，工号：{0}，时间：{1}", new object[] { tSession.UserId, DateTime.Now });

            sSQL.Clear();
            // The header lies on row 1. Content starts on row 2 and ends on Rows.Count, which
            // counts the header row too. A sheet with a header and 100 data rows gives NRHHZ =
            // 101, matching the last DRHH written below.
            sSQL.Add("update XLJGCZBML set ");
            sSQL.Add("XLJGCZBML_EXCEL=:pEXCEL,");
            sSQL.Add("XLJGCZBML_SHEET=:pSHEET,");
            sSQL.Add("XLJGCZBML_LMHHS=1,");
            sSQL.Add("XLJGCZBML_LMHHZ=1,");
            sSQL.Add("XLJGCZBML_NRHHS=2,");
            sSQL.Add("XLJGCZBML_NRHHZ=:pNRHHZ,");
            sSQL.Add("XLJGCZBML_DRSJ=:pDRSJ");
            sSQL.Add(" where XLJGCZBML_JGCZBID=:pJGCZBID");
            sSQL.ParamByName("pEXCEL").Value = sFileName;
            sSQL.ParamByName("pSHEET").Value = sSheetName;
            sSQL.ParamByName("pNRHHZ").Value = ds.Tables[0].Rows.Count;
            sSQL.ParamByName("pDRSJ").Value = sDRSJ;
            sSQL.ParamByName("pJGCZBID").Value = sJGCZBID;
            dberp.ExecSQL(sSQL);
            Mac.MacLog.TraceFormat("更新XLJGCZBML，工号：{0}，时间：{1}", new object[] { tSession.UserId, DateTime.Now });

            // Column 01 holds 型号. Columns 02 to 04 follow with 规格, 标准 and 电压等级, each with the
            // fixed HLMLX 'Z' and its own ZDLMLX code. These four numbers line up with the content
            // columns LMNR01 to LMNR04 written later.
            sSQL.Clear();
            sSQL.Add("insert into XLJGCZBLM(");
            sSQL.Add("XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID,XLJGCZBLM_CZBLMBH,XLJGCZBLM_CZBLMMC,");
            sSQL.Add("XLJGCZBLM_HLMLX,XLJGCZBLM_ZDLMLX,XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,");
            sSQL.Add("XLJGCZBLM_WHRID,XLJGCZBLM_WHR,XLJGCZBLM_WHSJ) ");
            sSQL.Add("values ");
            // Values are spliced into the text with string.Format. The two ids have their single
            // quotes doubled, so they stay inside their SQL literals.
            sSQL.Add(string.Format(
                         "('{0}','{1}','{2}','{3}','{4}','{5}',null,null,'{6}','{7}','{8}') ",
                         sJGCZBID.Replace("'", "''"),
                         pJGCZBBBID.Replace("'", "''"),
                         "01",
                         "型号",
                         "Z",
                         "2",
                         tSession.UserId,
                         tSession.UserName,
                         DateTime.Now
                         ));
            dberp.ExecSQL(sSQL);
            Mac.MacLog.TraceFormat("插入型号栏目，工号：{0}，时间：{1}", new object[] { tSession.UserId, DateTime.Now });

            sSQL.Clear();
            sSQL.Add("insert into XLJGCZBLM(");
            sSQL.Add("XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID,XLJGCZBLM_CZBLMBH,XLJGCZBLM_CZBLMMC,");
            sSQL.Add("XLJGCZBLM_HLMLX,XLJGCZBLM_ZDLMLX,XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,");
            sSQL.Add("XLJGCZBLM_WHRID,XLJGCZBLM_WHR,XLJGCZBLM_WHSJ) ");
            sSQL.Add("values ");
            sSQL.Add(string.Format(
                       "('{0}','{1}','{2}','{3}','{4}','{5}',null,null,'{6}','{7}','{8}') ",
                       sJGCZBID.Replace("'", "''"),
                       pJGCZBBBID.Replace("'", "''"),
                       "02",
                       "规格",
                       "Z",
                       "3",
                       tSession.UserId,
                       tSession.UserName,
                       DateTime.Now
                       ));
            dberp.ExecSQL(sSQL);
            Mac.MacLog.TraceFormat("插入规格栏目，工号：{0}，时间：{1}", new object[] { tSession.UserId, DateTime.Now });

            sSQL.Clear();
            sSQL.Add("insert into XLJGCZBLM(");
            sSQL.Add("XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID,XLJGCZBLM_CZBLMBH,XLJGCZBLM_CZBLMMC,");
            sSQL.Add("XLJGCZBLM_HLMLX,XLJGCZBLM_ZDLMLX,XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,");
            sSQL.Add("XLJGCZBLM_WHRID,XLJGCZBLM_WHR,XLJGCZBLM_WHSJ) ");
            sSQL.Add("values ");
            sSQL.Add(string.Format(
                       "('{0}','{1}','{2}','{3}','{4}','{5}',null,null,'{6}','{7}','{8}') ",
                       sJGCZBID.Replace("'", "''"),
                       pJGCZBBBID.Replace("'", "''"),
                       "03",
                       "标准",
                       "Z",
                       "0",
                       tSession.UserId,
                       tSession.UserName,
                       DateTime.Now
                       ));
            dberp.ExecSQL(sSQL);
            Mac.MacLog.TraceFormat("插入标准栏目，工号：{0}，时间：{1}", new object[] { tSession.UserId, DateTime.Now });

            sSQL.Clear();
            sSQL.Add("insert into XLJGCZBLM(");
            sSQL.Add("XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID,XLJGCZBLM_CZBLMBH,XLJGCZBLM_CZBLMMC,");
            sSQL.Add("XLJGCZBLM_HLMLX,XLJGCZBLM_ZDLMLX,XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,");
            sSQL.Add("XLJGCZBLM_WHRID,XLJGCZBLM_WHR,XLJGCZBLM_WHSJ) ");
            sSQL.Add("values ");
            sSQL.Add(string.Format(
                       "('{0}','{1}','{2}','{3}','{4}','{5}',null,null,'{6}','{7}','{8}') ",
                       sJGCZBID.Replace("'", "''"),
                       pJGCZBBBID.Replace("'", "''"),
                       "04",
                       "电压等级",
                       "Z",
                       "1",
                       tSession.UserId,
                       tSession.UserName,
                       DateTime.Now
                       ));
            dberp.ExecSQL(sSQL);
            Mac.MacLog.TraceFormat("插入电压等级栏目，工号：{0}，时间：{1}", new object[] { tSession.UserId, DateTime.Now });

            //如果是报价材料增加材料用量栏目
            sSQL.Clear();
            // Material columns are taken from the active materials. For BJCLMCACT the query is
            // narrowed to the ids in sBJCLList, which ExcelColumnValid built from this sheet's
            // headers.
            sSQL.Add("select XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC");
            sSQL.Add(" from XLXSBJCL ");
            sSQL.Add(" where 1=1 and isnull(XLXSBJCL_TYBZ,'N') <> 'Y' ");
            if (sParamValue.Equals("BJCLMCACT"))
            {
                sSQL.Add(" and " + CMISproDataBase.GetWhereEqual("XLXSBJCL_BJCLID", sBJCLList));
            }
            sSQL.Add(" order by isnull(XLXSBJCL_TYBZ,'N'),XLXSBJCL_BJCLID");
            DataSet dsBJCL = dberp.OpenDataSet(sSQL);
            Mac.MacLog.TraceFormat("插入材料用量栏目-查询，工号：{0}，时间：{1}", new object[] { tSession.UserId, DateTime.Now });
            // With no matching material, no material columns are defined. The insert text is built
            // once and reused, and Params.Clear before each execute resets the parameter values.
            if (dsBJCL.Tables[0].Rows.Count>0)
            {
                sSQL.Clear();
                sSQL.Add("insert into XLJGCZBLM(");
                sSQL.Add("XLJGCZBLM_JGCZBID,XLJGCZBLM_JGCZBBBID,XLJGCZBLM_CZBLMBH,XLJGCZBLM_CZBLMMC,");
                sSQL.Add("XLJGCZBLM_HLMLX,XLJGCZBLM_ZDLMLX,XLJGCZBLM_CLQDL,XLJGCZBLM_BJCLID,");
                sSQL.Add("XLJGCZBLM_WHRID,XLJGCZBLM_WHR,XLJGCZBLM_WHSJ) ");
                sSQL.Add("values ( ");
                sSQL.Add(":XLJGCZBLM_JGCZBID,:XLJGCZBLM_JGCZBBBID,:XLJGCZBLM_CZBLMBH,:XLJGCZBLM_CZBLMMC,");
                sSQL.Add(":XLJGCZBLM_HLMLX,:XLJGCZBLM_ZDLMLX,:XLJGCZBLM_CLQDL,:XLJGCZBLM_BJCLID,");
                sSQL.Add(":XLJGCZBLM_WHRID,:XLJGCZBLM_WHR,:XLJGCZBLM_WHSJ ");
                sSQL.Add(") ");

                // Numbering follows the header position, not the query order: the material at
                // lstBJCL position n gets column number n + 5 and label 第(n+1)列. For example, the
                // first material header, at sheet column index 4, has n = 0 and becomes column 05,
                // 第01列, matching LMNR05 in the content rows. A material named in two header
                // columns gets a definition for each position.
                if (sParamValue.Equals("BJCLMCACT"))
                {
                    for (int i = 0; i < dsBJCL.Tables[0].Rows.Count; i++)
                    {
                        for (int n = 0; n < lstBJCL.Count; n++)
                        {
                            if (dsBJCL.Tables[0].Rows[i]["XLXSBJCL_BJCLID"].ToString().Trim().Equals(lstBJCL[n]))
                            {
                                sSQL.Params.Clear();


                                sSQL.ParamByName("XLJGCZBLM_JGCZBID").Value = sJGCZBID;
                                sSQL.ParamByName("XLJGCZBLM_JGCZBBBID").Value = pJGCZBBBID;
                                sSQL.ParamByName("XLJGCZBLM_CZBLMBH").Value = (n + 5).ToString().Trim().PadLeft(2, '0');
                                sSQL.ParamByName("XLJGCZBLM_CZBLMMC").Value = dsBJCL.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim();
                                sSQL.ParamByName("XLJGCZBLM_HLMLX").Value = "Z";
                                sSQL.ParamByName("XLJGCZBLM_ZDLMLX").Value = "4";
                                sSQL.ParamByName("XLJGCZBLM_CLQDL").Value = "第" + (n + 1).ToString().Trim().PadLeft(2, '0') + "列";
                                sSQL.ParamByName("XLJGCZBLM_BJCLID").Value = dsBJCL.Tables[0].Rows[i]["XLXSBJCL_BJCLID"].ToString().Trim();
                                sSQL.ParamByName("XLJGCZBLM_WHRID").Value = tSession.UserId;
                                sSQL.ParamByName("XLJGCZBLM_WHR").Value = tSession.UserName;
                                sSQL.ParamByName("XLJGCZBLM_WHSJ").Value = DateTime.Now;
                                dberp.ExecSQL(sSQL);
                            }
                        }



                    }
                }
                else
                {
                    // Other modes define one column per active material in id order, capped at 80.
                    // Row i gets number i + 5 and label 第(i+1)列, so the first is 05/第01列 and the
                    // eightieth is 84/第80列.
                    for (int i = 0; i < dsBJCL.Tables[0].Rows.Count; i++)
                    {
                        if (i < 80)
                        {
                            sSQL.Params.Clear();
                            sSQL.ParamByName("XLJGCZBLM_JGCZBID").Value = sJGCZBID;
                            sSQL.ParamByName("XLJGCZBLM_JGCZBBBID").Value = pJGCZBBBID;
                            sSQL.ParamByName("XLJGCZBLM_CZBLMBH").Value = Convert.ToString(i + 1 + 4).PadLeft(2, '0');
                            sSQL.ParamByName("XLJGCZBLM_CZBLMMC").Value = dsBJCL.Tables[0].Rows[i]["XLXSBJCL_BJCLMC"].ToString().Trim();
                            sSQL.ParamByName("XLJGCZBLM_HLMLX").Value = "Z";
                            sSQL.ParamByName("XLJGCZBLM_ZDLMLX").Value = "4";
                            sSQL.ParamByName("XLJGCZBLM_CLQDL").Value = "第" + Convert.ToString(i + 1).PadLeft(2, '0') + "列";
                            sSQL.ParamByName("XLJGCZBLM_BJCLID").Value = dsBJCL.Tables[0].Rows[i]["XLXSBJCL_BJCLID"].ToString().Trim();
                            sSQL.ParamByName("XLJGCZBLM_WHRID").Value = tSession.UserId;
                            sSQL.ParamByName("XLJGCZBLM_WHR").Value = tSession.UserName;
                            sSQL.ParamByName("XLJGCZBLM_WHSJ").Value = DateTime.Now;
                            dberp.ExecSQL(sSQL);
                        }
                    }

                }
                Mac.MacLog.TraceFormat("插入材料用量栏目-完成，工号：{0}，时间：{1}", new object[] { tSession.UserId, DateTime.Now });

            }

            // dicIndexName maps sheet column indexes, starting at 4, to the dicCLMC keys in
            // enumeration order. For CLQDL the 80 labels map to indexes 4 to 83.
            Dictionary<int, string> dicIndexName = new Dictionary<int, string>();
            int nIndex = 4;
            // DRHH numbers follow the Excel rows. The header is row 1, so the first data row is
            // stored as 2.
            int nLineNumber = 2;
            string pXLXHID = "";
            string pGGID = "";
            string pBZID = "";
            string pDYDJID = "";
            double pCLYL = 0;
            string pCLYLT = "";
            // The default standard id and the id-to-name map from XLBZ are handed to
            // XLBJDUtils.GetBZXLZBZID. It turns the standard cell into the value stored in LMNR03.
            string pXLBZID = XLBJDUtils.GetDefaultXLBZID();
            string sFLID = "";
            Dictionary<string, string> dicXlbzName = new Dictionary<string, string>();
            dicXlbzName.Clear();
            sSQL.Clear();
            sSQL.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1 = 1 ");
            DataSet ds1= dberp.OpenDataSet(sSQL);
            if (ds1.Tables[0].Rows.Count>0)
            {
                for(int i=0;i<ds1.Tables[0].Rows.Count;i++)
                {
                    dicXlbzName.Add(ds1.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim(), ds1.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim());
                }
            }
            if (sParamValue.Equals("BJCLMCACT"))
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Row 0 holds the headers and is skipped by comparing row references.
                    if (dr.Equals(ds.Tables[0].Rows[0]))
                        continue;
                    pXLXHID = sGetCellTest(dr, 0);
                    // Over-long values are not rejected. The cell is stored as the error text
                    // instead, so the import still completes and the row shows the problem.
                    if (pXLXHID.Length > 60)
                        pXLXHID = "ERROR：内容超长，最多60个字符";
                    pGGID = sGetCellTest(dr, 1);
                    if (pGGID.Length > 60)
                        pGGID = "ERROR：内容超长，最多60个字符";
                    pBZID = XLBJDUtils.GetBZXLZBZID(sGetCellTest(dr, 2), pXLBZID, dicXlbzName);
                    if (pBZID.Length > 60)
                        pBZID = "ERROR：内容超长，最多60个字符";
                    // Voltage text is normalised by turning 'K' into 'k' and 'v' into 'V', so
                    // 0.6/1KV becomes 0.6/1kV and 10kv becomes 10kV. ValidDRNR applies the same
                    // change, so both compare alike. An empty grade is stored as a single space.
                    pDYDJID = sGetCellTest(dr, 3).Replace('K', 'k').Replace('v', 'V');
                    if (pDYDJID.Equals(""))
                        pDYDJID = " ";
                    if (pDYDJID.Length > 60)
                        pDYDJID = "ERROR：内容超长，最多60个字符";

                    sSQL.Clear();
                    sSQL.Add(" insert into XLJGCZBNR(XLJGCZBNR_LMNR01,XLJGCZBNR_LMNR02,XLJGCZBNR_LMNR03,XLJGCZBNR_LMNR04, ");
                    sSQL.Add(" XLJGCZBNR_WHRID,XLJGCZBNR_WHR,XLJGCZBNR_WHSJ, ");

                    // Adds one LMNR column per material header, numbered from 05. With three
                    // materials in lstBJCL, the column list gains LMNR05, LMNR06 and LMNR07, and
                    // the values come from sheet column indexes 4, 5 and 6 (i + 3).
                    for (int i = 1; i <= lstBJCL.Count; i++)
                    {
                        sFLID = Convert.ToString(i + 4).Trim().PadLeft(2, '0');
                        sSQL.Add(string.Format("XLJGCZBNR_LMNR{0},", sFLID));
                    }
                    sSQL.Add("XLJGCZBNR_JGCZBID, XLJGCZBNR_JGCZBBBID, XLJGCZBNR_DRHH) ");
                    sSQL.Add(" values(:pXLXHID,:pXLGGID,:pXLBZID,:pDYDJID,");
                    sSQL.Add(":pWHRID,:pWHR,:pWHSJ,");

                    for (int i = 1; i <= lstBJCL.Count; i++)
                    {
                        // StrToFloat is given 0 as the fallback for a cell it cannot convert. The
                        // number is stored back as text, so 12.50 becomes 12.5. In this loop, i ==
                        // 5 is the fifth material, LMNR09, which is allowed up to 60 characters;
                        // the others are allowed up to 30.
                        pCLYL = CMISproConvert.StrToFloat(sGetCellTest(dr, i + 3), 0);
                        sFLID = Convert.ToString(i + 4).Trim().PadLeft(2, '0');
                        sSQL.Add(string.Format(":XLJGCZBNR_LMNR{0},", sFLID));
                        pCLYLT = pCLYL.ToString().Trim();

                        if (i == 5)
                        {
                            if (pCLYLT.Length > 60)
                                pCLYLT = "ERROR：内容超长，最多60个字符";
                        }
                        else
                        {
                            if (pCLYLT.Length > 30)
                                pCLYLT = "ERROR：内容超长，最多30个字符";
                        }
                        sSQL.ParamByName(string.Format("XLJGCZBNR_LMNR{0}", sFLID)).Value = pCLYLT;

                    }

                    sSQL.Add("    :XLJGCZBNR_JGCZBID, :XLJGCZBNR_JGCZBBBID, :XLJGCZBNR_DRHH)");
                    sSQL.ParamByName("pXLXHID").Value = pXLXHID;
                    sSQL.ParamByName("pXLGGID").Value = pGGID;
                    sSQL.ParamByName("pXLBZID").Value = pBZID;
                    sSQL.ParamByName("pDYDJID").Value = pDYDJID;
                    sSQL.ParamByName("pWHRID").Value = tSession.UserId;
                    sSQL.ParamByName("pWHR").Value = tSession.UserName;
                    sSQL.ParamByName("pWHSJ").Value = DateTime.Now;
                    sSQL.ParamByName("XLJGCZBNR_JGCZBID").Value = sJGCZBID;
                    sSQL.ParamByName("XLJGCZBNR_JGCZBBBID").Value = pJGCZBBBID;
                    sSQL.ParamByName("XLJGCZBNR_DRHH").Value = nLineNumber;
                    dberp.ExecSQL(sSQL);
                    nLineNumber++;
                }
            }


            else
            {
                // For the other modes, the material columns follow dicIndexName, so every row
                // writes one LMNR column per dicCLMC key. ExcelColumnValid has already checked
                // that the sheet has a column for each key, so the cell reads below stay in range.
                foreach (string sKHMC in dicCLMC.Keys)
                {
                    string sCLMC = sKHMC;
                    dicIndexName.Add(nIndex, sCLMC);
                    nIndex++;
                }

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (dr.Equals(ds.Tables[0].Rows[0]))
                        continue;
                    pXLXHID = sGetCellTest(dr, 0);
                    if (pXLXHID.Length > 60)
                        pXLXHID = "ERROR：内容超长，最多60个字符";
                    pGGID = sGetCellTest(dr, 1);
                    if (pGGID.Length > 60)
                        pGGID = "ERROR：内容超长，最多60个字符";
                    pBZID = XLBJDUtils.GetBZXLZBZID(sGetCellTest(dr, 2), pXLBZID, dicXlbzName);
                    if (pBZID.Length > 60)
                        pBZID = "ERROR：内容超长，最多60个字符";
                    pDYDJID = sGetCellTest(dr, 3).Replace('K', 'k').Replace('v', 'V');
                    if (pDYDJID.Equals(""))
                        pDYDJID = " ";
                    if (pDYDJID.Length > 60)
                        pDYDJID = "ERROR：内容超长，最多60个字符";

                    sSQL.Clear();
                    sSQL.Add(" insert into XLJGCZBNR(XLJGCZBNR_LMNR01,XLJGCZBNR_LMNR02,XLJGCZBNR_LMNR03,XLJGCZBNR_LMNR04, ");
                    sSQL.Add(" XLJGCZBNR_WHRID,XLJGCZBNR_WHR,XLJGCZBNR_WHSJ, ");

                    // i restarts at 5 for each row so the column names and parameter names match:
                    // the first key writes LMNR05 from sheet index 4.
                    int i = 5;
                    foreach (int nKey in dicIndexName.Keys)
                    {
                        sSQL.Add(string.Format("XLJGCZBNR_LMNR{0},", i.ToString().PadLeft(2, '0')));
                        i++;
                    }
                    sSQL.Add("XLJGCZBNR_JGCZBID, XLJGCZBNR_JGCZBBBID, XLJGCZBNR_DRHH) ");
                    sSQL.Add(" values(:pXLXHID,:pXLGGID,:pXLBZID,:pDYDJID,");
                    sSQL.Add(":pWHRID,:pWHR,:pWHSJ,");

                    i = 5;
                    foreach (int nKey in dicIndexName.Keys)
                    {
                        int nIndexName = nKey;
                        pCLYL = CMISproConvert.StrToFloat(sGetCellTest(dr, nIndexName), 0);
                        sSQL.Add(string.Format(":XLJGCZBNR_LMNR{0},", i.ToString().PadLeft(2, '0')));
                        pCLYLT = pCLYL.ToString().Trim();

                        // Here i is the LMNR number itself, so only LMNR05 may reach 60
                        // characters; later columns are limited to 30.
                        if (i == 5)
                        {
                            if (pCLYLT.Length > 60)
                                pCLYLT = "ERROR：内容超长，最多60个字符";
                        }
                        else
                        {
                            if (pCLYLT.Length > 30)
                                pCLYLT = "ERROR：内容超长，最多30个字符";
                        }
                        sSQL.ParamByName(string.Format("XLJGCZBNR_LMNR{0}", i.ToString().PadLeft(2, '0'))).Value = pCLYLT;

                        i++;

                    }

                    sSQL.Add("    :XLJGCZBNR_JGCZBID, :XLJGCZBNR_JGCZBBBID, :XLJGCZBNR_DRHH)");
                    sSQL.ParamByName("pXLXHID").Value = pXLXHID;
                    sSQL.ParamByName("pXLGGID").Value = pGGID;
                    sSQL.ParamByName("pXLBZID").Value = pBZID;
                    sSQL.ParamByName("pDYDJID").Value = pDYDJID;
                    sSQL.ParamByName("pWHRID").Value = tSession.UserId;
                    sSQL.ParamByName("pWHR").Value = tSession.UserName;
                    sSQL.ParamByName("pWHSJ").Value = DateTime.Now;
                    sSQL.ParamByName("XLJGCZBNR_JGCZBID").Value = sJGCZBID;
                    sSQL.ParamByName("XLJGCZBNR_JGCZBBBID").Value = pJGCZBBBID;
                    sSQL.ParamByName("XLJGCZBNR_DRHH").Value = nLineNumber;
                    dberp.ExecSQL(sSQL);
                    nLineNumber++;
                }
            }
            Mac.MacLog.TraceFormat("插入XLJGCZBNR，工号：{0}，时间：{1}", new object[] { tSession.UserId, DateTime.Now });

            // Groups the content rows into distinct (type, voltage grade, standard) triples and
            // numbers them from 1 per table in sorted order. Rows A/1kV/S1, A/1kV/S1 and B/1kV/S1
            // give two groups: A is numbered 1 and B is numbered 2. The positive numbers keep
            // these rows apart from the negative pattern rows left in place.
            sSQL.Clear();
            sSQL.Add("insert into XLXHJGCZBML(XLXHJGCZBML_JGCZBID,XLXHJGCZBML_JGCZBXH,XLXHJGCZBML_XLXHID,XLXHJGCZBML_DYDJID,XLXHJGCZBML_XLBZID,");
            sSQL.Add(" XLXHJGCZBML_XLBZBH,XLXHJGCZBML_XYCXJS,XLXHJGCZBML_WHRID,XLXHJGCZBML_WHR,XLXHJGCZBML_WHSJ)");
            sSQL.Add(" select JGCZBID,");
            sSQL.Add(" row_number() over(partition by JGCZBID order by XLXHID,DYDJID,XLBZID) as JGCZBXH,");
            sSQL.Add(" XLXHID,DYDJID,XLBZID,");
            sSQL.Add(" ' ',' ',:pWHRID,:pWHR,:pWHSJ");
            sSQL.Add(" from (select distinct XLJGCZBNR_JGCZBID as JGCZBID,XLJGCZBNR_LMNR01 as XLXHID,");
            sSQL.Add("                       XLJGCZBNR_LMNR04 as DYDJID,XLJGCZBNR_LMNR03 as XLBZID");
            sSQL.Add("        from XLJGCZBNR");
            sSQL.Add("       where XLJGCZBNR_JGCZBID=:pJGCZBID and XLJGCZBNR_JGCZBBBID=:pJGCZBBBID");
            sSQL.Add("      ) a ");
            sSQL.Add(" left join XLJGCZBML on XLJGCZBML_JGCZBID=JGCZBID");
            sSQL.ParamByName("pJGCZBID").Value = sJGCZBID;
            sSQL.ParamByName("pJGCZBBBID").Value = pJGCZBBBID;
            sSQL.ParamByName("pWHRID").Value = tSession.UserId;
            sSQL.ParamByName("pWHR").Value = tSession.UserName;
            sSQL.ParamByName("pWHSJ").Value = DateTime.Now;
            dberp.ExecSQL(sSQL);
            Mac.MacLog.TraceFormat("插入XLXHJGCZBML，工号：{0}，时间：{1}", new object[] { tSession.UserId, DateTime.Now });

            // Links each content row to its group number by joining on the same three values. It
            // records the row number and the specification, with 未处理 as the initial flag.
            sSQL.Clear();
            sSQL.Add("insert into XLXHJGCZBNR(XLXHJGCZBNR_JGCZBID,XLXHJGCZBNR_JGCZBBBID,XLXHJGCZBNR_JGCZBXH,XLXHJGCZBNR_DRHH,XLXHJGCZBNR_XLGGID,XLXHJGCZBNR_CLFLAG)");
            sSQL.Add(" select XLJGCZBNR_JGCZBID,XLJGCZBNR_JGCZBBBID,XLXHJGCZBML_JGCZBXH,XLJGCZBNR_DRHH,XLJGCZBNR_LMNR02,'未处理'");
            sSQL.Add(" from XLJGCZBNR");
            sSQL.Add(" left join XLXHJGCZBML on XLXHJGCZBML_JGCZBID=XLJGCZBNR_JGCZBID and XLXHJGCZBML_XLXHID=XLJGCZBNR_LMNR01 and XLXHJGCZBML_DYDJID=XLJGCZBNR_LMNR04 and XLXHJGCZBML_XLBZID=XLJGCZBNR_LMNR03");
            sSQL.Add(" where XLJGCZBNR_JGCZBID=:pJGCZBID and XLJGCZBNR_JGCZBBBID=:pJGCZBBBID");
            sSQL.ParamByName("pJGCZBID").Value = sJGCZBID;
            sSQL.ParamByName("pJGCZBBBID").Value = pJGCZBBBID;
            dberp.ExecSQL(sSQL);
            Mac.MacLog.TraceFormat("插入XLXHJGCZBNR，工号：{0}，时间：{1}", new object[] { tSession.UserId, DateTime.Now });
            Mac.MacLog.TraceFormat("导入尺重表完成，工号：{0}，时间：{1}", new object[] { tSession.UserId, DateTime.Now });
        }


        /// <summary>
        /// 数据验证
        /// </summary>
        private void ExcelColumnValid(DataSet ds, Dictionary<string, string> dicCLMC, string sDRLX, ref List<string> lstBJCL, ref string sBJCLList)
        {
            int i = 1;
            // Both outputs are reset on every call, so with several sheets they describe only the
            // current one.
            sBJCLList = "";
            string pError = "";
            lstBJCL.Clear();


            if (sDRLX.Equals("BJCLMCACT"))
            {

                // An empty table passes without checks and leaves lstBJCL empty.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The limit is four key columns plus at most 80 materials: 84 columns pass and
                    // 85 fail. The message reports the total column count.
                    if (ds.Tables[0].Columns.Count > 84)
                    {
                        
                        pError = string.Format("当前报价材料列已达{0}列,程序最多支持80列！", ds.Tables[0].Columns.Count.ToString().Trim());
                        throw new Exception(pError);
                    }

                    if (!ds.Tables[0].Rows[0][0].ToString().Trim().Equals("型号"))//1
                    {
                        throw new Exception(string.Format("(1)列标题错误，该列应为(型号)"));
                    }
                    if (!ds.Tables[0].Rows[0][1].ToString().Trim().Equals("规格"))//2
                    {
                        throw new Exception(string.Format("(2)列标题错误，该列应为(规格)"));

                    }
                    if (!ds.Tables[0].Rows[0][2].ToString().Trim().Equals("标准"))//3
                    {
                        throw new Exception(string.Format("(3)列标题错误，该列应为(标准)"));
                    }
                    if (!ds.Tables[0].Rows[0][3].ToString().Trim().Equals("电压等级"))//4
                    {
                        throw new Exception(string.Format("(4)列标题错误，该列应为(电压等级)"));
                    }
                    // Every header from index 4 must be a material name known to dicCLMC, which by
                    // now includes the names InsertBJCL just created. InsertBJCL skips blank
                    // headers, so a blank header cell here is rejected unless dicCLMC already
                    // holds an empty key. The ids go into lstBJCL in sheet order, and into
                    // sBJCLList separated by commas, with no trailing comma.
                    for (i = 4; i < ds.Tables[0].Columns.Count; i++)
                    {
                        if (!dicCLMC.ContainsKey(ds.Tables[0].Rows[0][i].ToString().Trim()))
                        {
                            pError = string.Format("({0})列标题错误，该列标题({1})在报价材料名称中不存在，请检查字母大小写，特殊字符等是否对应！", (i + 1).ToString().Trim(), ds.Tables[0].Rows[0][i].ToString().Trim());
                            throw new Exception(pError);
                        }
                        lstBJCL.Add(dicCLMC[ds.Tables[0].Rows[0][i].ToString().Trim()]);
                        sBJCLList = sBJCLList + dicCLMC[ds.Tables[0].Rows[0][i].ToString().Trim()] + ",";
                    }
                    sBJCLList = sBJCLList.TrimEnd(',');
                }                






            }
            else
            {
                // Other modes expect a fixed layout: the four key headers at indexes 0 to 3, then
                // dicCLMC's values in order from index 4. For CLQDL these headers are literally
                // 第01列 to 第80列; for BJCLMC they are material names. Columns beyond the expected
                // count are not checked, and header text is compared only when the sheet has rows.
                Dictionary<string, string> dicBJCLColumn = new Dictionary<string, string>();
                dicBJCLColumn.Add("0", "型号");
                dicBJCLColumn.Add("1", "规格");
                dicBJCLColumn.Add("2", "标准");
                dicBJCLColumn.Add("3", "电压等级");
                i = 4;
                foreach (string sKHMC in dicCLMC.Keys)
                {
                    dicBJCLColumn.Add(i.ToString(), dicCLMC[sKHMC]);
                    i++;
                }
                for (i = 0; i < dicBJCLColumn.Count; i++)
                {
                    // Columns.Count - 1 is the last index. A sheet with 10 columns therefore fails
                    // at i = 10, and the message names the header expected for that missing
                    // column.
                    if (ds.Tables[0].Columns.Count - 1 < i)
                    {
                        throw new Exception(string.Format("缺少({0})列！", dicBJCLColumn[i.ToString()]));
                    }
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        if (!ds.Tables[0].Rows[0][i].ToString().Trim().Equals(dicBJCLColumn[i.ToString()]))
                        {
                            throw new Exception(string.Format("({0})列标题错误，该列应为({1})", ds.Tables[0].Rows[0][i].ToString().Trim(), dicBJCLColumn[i.ToString()]));
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Rejects rows outside the table's planned coverage. The patterns are XLXHJGCZBML rows
        /// with a negative JGCZBXH and at least one non-blank key, and a blank field in a pattern
        /// matches anything. When the table has no such pattern, every row passes. This method
        /// reads through its own database handle obtained from TContextDatabases.
        /// </summary>
        private void ValidDRNR(string sJGCZBID,DataSet ds)
        {
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);
            sSQL.Add("select XLXHJGCZBML_XLXHID,XLXHJGCZBML_DYDJID,XLXHJGCZBML_XLBZID");
            sSQL.Add(" from XLXHJGCZBML");
            sSQL.Add(" where XLXHJGCZBML_JGCZBID=:pJGCZBID and XLXHJGCZBML_JGCZBXH<0");
            sSQL.Add("   and (isnull(XLXHJGCZBML_XLXHID,' ')<>' ' or isnull(XLXHJGCZBML_DYDJID,' ')<>' ' or isnull(XLXHJGCZBML_XLBZID,' ')<>' ')");
            sSQL.Add(" order by XLXHJGCZBML_JGCZBXH");
            sSQL.ParamByName("pJGCZBID").Value = sJGCZBID;
            DataSet dsNew = dberp.OpenDataSet(sSQL);
            if (dsNew.Tables[0].Rows.Count>0)
            {
                int nLineNumber = 2;
                string pXLGGID = "";
                string pXLBZID = "";
                string pDYDJID = "";
                string pDRHH = "";
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (dr.Equals(ds.Tables[0].Rows[0]))
                        continue;
                    // Column 0, the type, is compared with XLXHID. Column 3, normalised as in
                    // ExecDRSQL, is compared with DYDJID. Column 2, as it stands after XLCPWH, is
                    // compared with XLBZID.
                    pXLGGID = sGetCellTest(dr, 0);
                    pDYDJID = sGetCellTest(dr, 3).Replace('K', 'k').Replace('v', 'V');
                    pXLBZID = sGetCellTest(dr, 2);
                    bool blnFinded = false;
                    for (int i=0;i< dsNew.Tables[0].Rows.Count;i++)
                    {
                        string pYGXLXHID = dsNew.Tables[0].Rows[i]["XLXHJGCZBML_XLXHID"].ToString().Trim();
                        string pYGDYDJID = dsNew.Tables[0].Rows[i]["XLXHJGCZBML_DYDJID"].ToString().Trim();
                        string pYGXLBZID = dsNew.Tables[0].Rows[i]["XLXHJGCZBML_XLBZID"].ToString().Trim();
                        // A pattern matches when each of its fields is blank or equal to the row's
                        // value. For example, a pattern with only XLXHID = T1 accepts every row
                        // whose type is T1, whatever its grade and standard.
                        if(pYGXLXHID.Equals("") || (!pYGXLXHID.Equals("") && pYGXLXHID.Equals(pXLGGID)))
                            if (pYGDYDJID.Equals("") || (!pYGDYDJID.Equals("") && pYGDYDJID.Equals(pDYDJID)))
                                if (pYGXLBZID.Equals("") || (!pYGXLBZID.Equals("") && pYGXLBZID.Equals(pXLBZID)))
                                {
                                    blnFinded = true;
                                }
                            
                    }

                    // Unmatched rows are listed by Excel row number, for example 3,7, and all of
                    // them are reported together in one exception.
                    if (!blnFinded)
                    {
                        pDRHH = pDRHH + nLineNumber.ToString() + ",";
                    }
                    nLineNumber++;
                }
                if (!pDRHH.Equals(""))
                {
                    pDRHH = pDRHH.TrimEnd(',');
                    throw new System.Exception("导入文件中以下行号的型号、标准、电压等级不在规划的尺重表涵盖范围内，请和尺重表负责人联系！\r\n" + pDRHH);
                }
            }
                    
        }
        /// <summary>
        /// Reads one sheet, or the default one for an empty name, through TExcelData.ReadExcel. Any
        /// reported error text is turned into an Exception, which the catch in btnImport_Click
        /// rolls back and shows.
        /// </summary>
        private void ReadWJ(string sPath,string sSheetName,ref DataSet aDataExcel)
        {
            string sError = "";                                                                       //错误信息写入外部变量 
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), sSheetName, "",false, false, ref sError);
            if (!sError.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！失败原因：" + sError.Trim());
                
            }           
        }
        /// <summary>
        /// Returns a cell's text trimmed and with line breaks removed. 'T1\r\n22 ' trims to
        /// 'T1\r\n22' and then becomes 'T122'. Breaks are removed after trimming, so spaces next to
        /// them stay. A DBNull cell gives an empty string.
        /// </summary>
        private string sGetCellTest(DataRow Row, int ColumnIndex)
        {
           return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }
        /// <summary>
        /// Builds a table id from six characters, the four-digit year and the two-digit month, plus
        /// a four-digit sequence. The sequence is one more than characters 7 to 10 of the largest
        /// existing id with that prefix. If that id ends in 0041, the new id ends in 0042; with no
        /// id this month, it ends in 0001.
        /// </summary>
        private string GetNewID()
        {
            string pPrefix = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString().PadLeft(2, '0');
            int pMaxSeqNo = 0;

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(dberp);

            sql.Clear();
            sql.Add("select max(XLJGCZBML_JGCZBID) as MaxID from XLJGCZBML where 1 = 1 ");
            sql.Add("   and XLJGCZBML_JGCZBID like :pXLJGCZBML_JGCZBID  ");
            sql.ParamByName("pXLJGCZBML_JGCZBID").Value = pPrefix + "%";
            DataSet ds = dberp.OpenDataSet(sql);

            if (ds.Tables[0].Rows.Count > 0)
            {
                if (!ds.Tables[0].Rows[0]["MaxID"].ToString().Trim().Equals(""))
                {
                    pMaxSeqNo = BraraRia.N_MISPRO.Utility.CMISproConvert.StrToInt(ds.Tables[0].Rows[0]["MaxID"].ToString().Trim().Substring(6, 4));
                }
            }

            pMaxSeqNo = pMaxSeqNo + 1;
            return pPrefix + pMaxSeqNo.ToString().PadLeft(4, '0');
        }

        /// <summary>
        /// 获取默认导入sheet名称
        /// </summary>
        private string GetDefaultSheetName(string sFilePath)
        {
            // Uses the same connection string as the sheet listing. It takes the first schema
            // table name, strips its quotes and trailing $ as chkSheet_CheckedChanged does, and
            // returns it for XLJGCZBML_SHEET.
            string connString = this.GetConnString(sFilePath);


            OleDbConnection excelConn = new OleDbConnection(connString);
            excelConn.Open();

            DataTable tableSchema = excelConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            string sSheetName = "";
            if (tableSchema.Rows[0].Table.Rows.Count > 0)
            {
                sSheetName = tableSchema.Rows[0].Table.Rows[0]["TABLE_NAME"].ToString().Trim();
                if (sSheetName.StartsWith("'") && sSheetName.EndsWith("'"))
                {
                    sSheetName = sSheetName.TrimStart('\'').TrimEnd('\'');
                }
                if (sSheetName.EndsWith("$"))
                {
                    sSheetName = sSheetName.TrimEnd('$');
                }
            }
            if (excelConn.State == ConnectionState.Open)
            {
                excelConn.Dispose();
                excelConn = null;
            }
     
            return sSheetName;
        }

        /// <summary>
        /// 检查是否有指定模块的权限
        /// </summary>
        private bool CheckModule(string sUMID)
        {
            int nUMID = CMISproConvert.StrToInt(sUMID);
            UserRight dbUserRight = OpRightUtils.GetUserRight(tSession.UserId, nUMID);
            // True only if the module is active and the user's rights on it include Open.
            return DSActiveModule.IsActiveModule(nUMID) && dbUserRight.Open;
        }

        /// <summary>
        /// 检查是否有指定模块的新增权限
        /// </summary>
        private bool CheckModuleInsert(string sUMID)
        {
            int nUMID = CMISproConvert.StrToInt(sUMID);
            UserRight dbUserRight = OpRightUtils.GetUserRight(tSession.UserId, nUMID);
            // True only if the module is active and the user's rights on it include Insert.
            return DSActiveModule.IsActiveModule(nUMID) && dbUserRight.Insert;
        }

        /// <summary>
        /// 对标准、电压等级、型号品牌导入
        /// </summary>
        private void DZBZPP(TDatabase dberp, SqlBuilder sSQL, ref DataSet aDataExcel)
        {
            // Handles custom-standard columns for users with insert right on module 102573000.
            // When the header at nIndex reads 客户代码, the columns 客户代码, 执行标准, 阻燃等级 and 导体材料 are
            // checked. Each data row with any custom value gets its standard cell replaced by a
            // matching or newly created XLBZ id from PPDZBZ. The four columns are then removed.
            if (CheckModuleInsert("102573000"))
            {
                int nIndex = 4; //定制标准起始栏目
                // With open right on module 101421012, the layout places 颜色, 物料编码, 外径, 最小弯曲倍数 and
                // 导体结构信息 at indexes 4 to 8, where XLCPWH reads them. The custom columns therefore
                // start at 9 instead.
                if (CheckModule("101421012"))
                    nIndex = 9;

                // Requiring more than nIndex + 3 columns ensures all four custom columns exist
                // before their headers are read. Without 客户代码 at nIndex, the sheet is left
                // unchanged.
                if (aDataExcel.Tables[0].Columns.Count > nIndex + 3 && aDataExcel.Tables[0].Rows[0][nIndex].ToString().Trim().Equals("客户代码"))
                {
                    if (nIndex == 9)
                    {                        
                        // In the longer layout, the three preceding headers are checked too,
                        // because 外径 and 导体结构信息 feed the standard match.
                        if (!aDataExcel.Tables[0].Rows[0][nIndex - 3].ToString().Trim().Equals("外径"))
                        {
                            throw new Exception(string.Format("{0}列标题错误，该列应为(外径)", nIndex-2));
                        }
                        if (!aDataExcel.Tables[0].Rows[0][nIndex - 2].ToString().Trim().Equals("最小弯曲倍数"))
                        {
                            throw new Exception(string.Format("{0}列标题错误，该列应为(最小弯曲倍数)", nIndex-1));

                        }
                        if (!aDataExcel.Tables[0].Rows[0][nIndex - 1].ToString().Trim().Equals("导体结构信息"))
                        {
                            throw new Exception(string.Format("{0}列标题错误，该列应为(导体结构信息)", nIndex));
                        }
                    }


                    if (!aDataExcel.Tables[0].Rows[0][nIndex].ToString().Trim().Equals("客户代码"))
                    {
                        throw new Exception(string.Format("{0}列标题错误，该列应为(客户代码)", nIndex + 1));
                    }
                    if (!aDataExcel.Tables[0].Rows[0][nIndex + 1].ToString().Trim().Equals("执行标准"))
                    {
                        throw new Exception(string.Format("{0}列标题错误，该列应为(执行标准)", nIndex + 2));
                    }
                    if (!aDataExcel.Tables[0].Rows[0][nIndex + 2].ToString().Trim().Equals("阻燃等级"))
                    {
                        throw new Exception(string.Format("{0}列标题错误，该列应为(阻燃等级)", nIndex + 3));
                    }
                    if (!aDataExcel.Tables[0].Rows[0][nIndex + 3].ToString().Trim().Equals("导体材料"))
                    {
                        throw new Exception(string.Format("{0}列标题错误，该列应为(导体材料)", nIndex + 4));
                    }

                    #region 写入导入数据
                    // Data rows start at index 1. A row whose custom values are all blank keeps
                    // its own standard cell.
                    for (int i = 1; i < aDataExcel.Tables[0].Rows.Count; i++)
                    {
                        DataRow drExcel = aDataExcel.Tables[0].Rows[i];
                        string pWJ = "";
                        string pCPJGXX = "";
                        // Outer diameter and structure text exist only in the longer layout.
                        // Otherwise they stay empty and are matched as empty in PPDZBZ.
                        if (nIndex == 9)
                        {
                            pWJ = sGetCellTest(drExcel, nIndex - 3).Trim();                           
                            pCPJGXX = sGetCellTest(drExcel, nIndex - 1).Trim();
                        }


                        string pKHDM = sGetCellTest(drExcel, nIndex).Trim();
                        string pZXBZ = sGetCellTest(drExcel, nIndex + 1).Trim();
                        string pZRDJ = sGetCellTest(drExcel, nIndex + 2).Trim();
                        string pDTCL = sGetCellTest(drExcel, nIndex + 3).Trim();                        

                        if (!pKHDM.Equals("") || !pZXBZ.Equals("") || !pZRDJ.Equals("") || !pDTCL.Equals("") || !pWJ.Equals("") || !pCPJGXX.Equals(""))
                        {
                            // Column 2 is the standard, so later steps see the matched or
                            // generated standard id in place of the typed text.
                            aDataExcel.Tables[0].Rows[i][2] = PPDZBZ(dberp, sSQL, pKHDM, pZXBZ, pZRDJ, pDTCL, pWJ, pCPJGXX);
                        }
                        
                    }
                    #endregion
                    // Removing from the highest index down keeps the remaining indexes valid. With
                    // nIndex = 4, columns 7, 6, 5 and 4 go, and the first material column moves to
                    // index 4.
                    aDataExcel.Tables[0].Columns.Remove(aDataExcel.Tables[0].Columns[nIndex + 3]);
                    aDataExcel.Tables[0].Columns.Remove(aDataExcel.Tables[0].Columns[nIndex + 2]);
                    aDataExcel.Tables[0].Columns.Remove(aDataExcel.Tables[0].Columns[nIndex + 1]);
                    aDataExcel.Tables[0].Columns.Remove(aDataExcel.Tables[0].Columns[nIndex]);


                }
            }                
        }
        /// <summary>
        /// Runs DZBZPP first. Then, for users with open right on module 101421012 whose sheet has
        /// 外径 at index 6, it validates the product detail columns and saves them through
        /// XLUtils.InsXLXLBXX. It also removes indexes 4 to 8, so the material columns start at
        /// index 4.
        /// </summary>
        private void XLCPWH(TDatabase dberp, SqlBuilder sSQL, ref DataSet aDataExcel)
        {
            DZBZPP(dberp, sSQL, ref aDataExcel);
            if (CheckModule("101421012"))
            {
                DataSet ds1 = new DataSet();
                // With fewer than 7 columns there is no 外径 column, and the sheet is left as it is.
                if (aDataExcel.Tables[0].Columns.Count < 7)
                    return;
                if (aDataExcel.Tables[0].Rows[0][6].ToString().Trim().Equals("外径"))
                {
                    if (!aDataExcel.Tables[0].Rows[0][7].ToString().Trim().Equals("最小弯曲倍数") || !aDataExcel.Tables[0].Rows[0][8].ToString().Trim().Equals("导体结构信息"))
                        throw new Exception("导入栏目“外径”后必须依次为“最小弯曲倍数”、“导体结构信息”");

                    DataTable dt = aDataExcel.Tables[0];
                    // The copy keeps the detail columns for saving while the original loses them.
                    // Columns after index 8 are dropped from the copy, so a 12-column sheet keeps
                    // only indexes 0 to 8 there.
                    DataTable dtCopy = dt.Copy();

                    for (int i = dtCopy.Columns.Count - 1; i > 8; i--)
                    {
                        dtCopy.Columns.RemoveAt(i);
                    }
                    ds1.Tables.Add(dtCopy);

                    // Removed from index 8 down to 4, so each removal leaves the lower indexes in
                    // place.
                    aDataExcel.Tables[0].Columns.Remove(aDataExcel.Tables[0].Columns[8]);
                    aDataExcel.Tables[0].Columns.Remove(aDataExcel.Tables[0].Columns[7]);
                    aDataExcel.Tables[0].Columns.Remove(aDataExcel.Tables[0].Columns[6]);
                    aDataExcel.Tables[0].Columns.Remove(aDataExcel.Tables[0].Columns[5]);
                    aDataExcel.Tables[0].Columns.Remove(aDataExcel.Tables[0].Columns[4]);

                    if (!ds1.Tables[0].Rows[0][0].ToString().Trim().Equals("型号"))//1
                    {
                        throw new Exception(string.Format("(1)列标题错误，该列应为(型号)"));
                    }
                    if (!ds1.Tables[0].Rows[0][1].ToString().Trim().Equals("规格"))//2
                    {
                        throw new Exception(string.Format("(2)列标题错误，该列应为(规格)"));

                    }
                    if (!ds1.Tables[0].Rows[0][2].ToString().Trim().Equals("标准"))//3
                    {
                        throw new Exception(string.Format("(3)列标题错误，该列应为(标准)"));
                    }
                    if (!ds1.Tables[0].Rows[0][3].ToString().Trim().Equals("电压等级"))//4
                    {
                        throw new Exception(string.Format("(4)列标题错误，该列应为(电压等级)"));
                    }
                    if (!ds1.Tables[0].Rows[0][4].ToString().Trim().Equals("颜色"))
                    {
                        throw new Exception(string.Format("(5)列标题错误，该列应为(颜色)"));
                    }
                    if (!ds1.Tables[0].Rows[0][5].ToString().Trim().Equals("物料编码"))
                    {
                        throw new Exception(string.Format("(6)列标题错误，该列应为(物料编码)"));
                    }


                    #region 写入导入数据
                    // Each data row must have a type, specification, standard and voltage grade.
                    // The colour must resolve through XLUtils.GetXLYSID, and colour and material
                    // code must be both given or both blank. The standard, the grade and the
                    // material code must all exist. Messages use Excel row numbers, so index 1 is
                    // reported as row 2.
                    for (int i = 1; i < ds1.Tables[0].Rows.Count; i++)
                    {
                        DataRow drExcel = ds1.Tables[0].Rows[i];
                        string pXLXHID = sGetCellTest(drExcel, 0).Trim();
                        string pXLGGID = sGetCellTest(drExcel, 1).Trim();
                        string pXLBZID = sGetCellTest(drExcel, 2).Trim();
                        string pDYDJID = sGetCellTest(drExcel, 3).Trim();
                        string pYSID = XLUtils.GetXLYSID(sGetCellTest(drExcel, 4).Trim());
                        string pWLBM = sGetCellTest(drExcel, 5).Trim();

                        if(pXLXHID.Equals(""))
                            throw new Exception("第" + (i + 1) + "行" + "型号为空，导入失败！");
                        if (pXLGGID.Equals(""))
                            throw new Exception("第" + (i + 1) + "行" + "规格为空，导入失败！");
                        if (pXLBZID.Equals(""))
                            throw new Exception("第" + (i + 1) + "行" + "标准为空，导入失败！");
                        if (pDYDJID.Equals(""))
                            throw new Exception("第" + (i + 1) + "行" + "电压等级为空，导入失败！");
                        if (!sGetCellTest(drExcel, 4).Trim().Equals("") && pYSID.Equals(""))
                            throw new Exception("第" + (i + 1) + "行" + "颜色不存在，导入失败！");
                        if (pYSID.Equals("") && !pWLBM.Equals(""))
                            throw new Exception("第" + (i + 1) + "行" + "颜色、物料编码应该同时为空或同时不为空，导入失败！");
                        if (!pYSID.Equals("") && pWLBM.Equals(""))
                            throw new Exception("第" + (i + 1) + "行" + "颜色、物料编码应该同时为空或同时不为空，导入失败！");
                        if (!XLBZIDValid(pXLBZID))
                            throw new Exception("第" + (i + 1) + "行" + "标准不存在，导入失败！");
                        if (!DYDJIDValid(pDYDJID))
                            throw new Exception("第" + (i + 1) + "行" + "电压等级不存在，导入失败！");
                        if(!pWLBM.Equals("") && !CMISproDataBase.ExistsRecord("DBERP", "select 1 from WL where WL_WLID='"+ pWLBM.Replace("'", "''") + "'"))
                            throw new Exception("第" + (i + 1) + "行" + "物料编码不存在，导入失败！");
                    }
                    #endregion

                    // The header row is removed from the copy only, just before the copy is handed
                    // to XLUtils.InsXLXLBXX.
                    if (ds1.Tables[0].Rows.Count > 0)
                        ds1.Tables[0].Rows.RemoveAt(0);
                    XLUtils.InsXLXLBXX(dberp, sSQL, ds1, DateTime.Now);
                }
            }
        }
        /// <summary>
        /// True when XLXHB already holds this type id. The value is embedded with its single quotes
        /// doubled.
        /// </summary>
        private bool XLXHIDValid(string sXLXHID)
        {
            if (CMISproDataBase.ExistsRecord("DBERP", "select 1 from XLXHB where XLXHB_XLXHID='" + sXLXHID.Replace("'", "''") + "'"))
                return true;
            else
                return false;

        }
        /// <summary>
        /// Registers every non-empty type in column 0 that XLXHB does not yet hold, with TYBZ 'N',
        /// CPYT 'NNNN' and XLGGJDGZ '0'. It runs before XLCPWH, so the sheet's types exist before
        /// the product details are saved.
        /// </summary>
        private void InsertXLXHID(TDatabase dberp, SqlBuilder sSQL, DataSet aDataExcel)
        {
            for (int i = 1; i < aDataExcel.Tables[0].Rows.Count; i++)
            {
                DataRow drExcel = aDataExcel.Tables[0].Rows[i];
                string pXLXHID = sGetCellTest(drExcel, 0).Trim();
                if (!XLXHIDValid(pXLXHID) && !pXLXHID.Equals(""))
                {
                    sSQL.Clear();
                    sSQL.Add(@" insert into XLXHB(XLXHB_XLXHID,XLXHB_QYRQ,XLXHB_TYBZ,XLXHB_WHR,XLXHB_WHRID,XLXHB_WHSJ,XLXHB_CPYT,XLXHB_XLGGJDGZ)
                                                values(:pXLXHB_XLXHID,:pXLXHB_QYRQ,:pXLXHB_TYBZ,:pXLXHB_WHR,:pXLXHB_WHRID,:pXLXHB_WHSJ,'NNNN',:pXLXHB_XLGGJDGZ)");
                    sSQL.ParamByName("pXLXHB_XLXHID").Value = pXLXHID;
                    sSQL.ParamByName("pXLXHB_QYRQ").Value = DateTime.Now;
                    sSQL.ParamByName("pXLXHB_TYBZ").Value = "N";
                    sSQL.ParamByName("pXLXHB_WHR").Value = tSession.UserName;
                    sSQL.ParamByName("pXLXHB_WHRID").Value = tSession.UserId;
                    sSQL.ParamByName("pXLXHB_WHSJ").Value = DateTime.Now;
                    sSQL.ParamByName("pXLXHB_XLGGJDGZ").Value = "0";
                    dberp.ExecSQL(sSQL);
                }
            }
        }
        /// <summary>
        /// Runs only for BJCLMCACT. Each non-blank header from index 4 that is not yet a known
        /// material name becomes a new XLXSBJCL row, with an id from GetNewBJCLID, and the name is
        /// added to dicCLMC. Because the name is added, ExcelColumnValid accepts the header, and a
        /// name repeated later in the same sheet or in a later sheet is not inserted again.
        /// </summary>
        private void InsertBJCL(TDatabase dberp, SqlBuilder sSQL, DataSet aDataExcel, string sParamValue, ref Dictionary<string,string> dicCLMC)
        {
            if (sParamValue.Equals("BJCLMCACT"))
            {
                for (int i = 4; i < aDataExcel.Tables[0].Columns.Count; i++)
                {
                    if (!dicCLMC.ContainsKey(aDataExcel.Tables[0].Rows[0][i].ToString().Trim()))
                    {
                        if (!aDataExcel.Tables[0].Rows[0][i].ToString().Trim().Equals(""))
                        {  
                            string sBJCLID = GetNewBJCLID();
                            sSQL.Clear();
                            sSQL.Add(@"insert into XLXSBJCL(XLXSBJCL_BJCLID,XLXSBJCL_BJCLMC,XLXSBJCL_BJHQ,XLXSBJCL_BJJZ,XLXSBJCL_JTZ,XLXSBJCL_JLZ,XLXSBJCL_CLHQFD,XLXSBJCL_SFQR,
                                            XLXSBJCL_ZZSL,XLXSBJCL_QYRQ,XLXSBJCL_TYBZ,XLXSBJCL_WHR,XLXSBJCL_WHRID,XLXSBJCL_WHSJ)
                                            values(:pXLXSBJCL_BJCLID,:pXLXSBJCL_BJCLMC,'1','Y','N','N','N','N',13,:pQYRQ,'N',:pXLXSBJCL_WHR,:pXLXSBJCL_WHRID,:pXLXSBJCL_WHSJ)    ");
                            sSQL.ParamByName("pXLXSBJCL_BJCLID").Value = sBJCLID;
                            sSQL.ParamByName("pXLXSBJCL_BJCLMC").Value = aDataExcel.Tables[0].Rows[0][i].ToString().Trim();
                            sSQL.ParamByName("pQYRQ").Value = DateTime.Now;
                            sSQL.ParamByName("pXLXSBJCL_WHR").Value = tSession.UserName;
                            sSQL.ParamByName("pXLXSBJCL_WHRID").Value = tSession.UserId;
                            sSQL.ParamByName("pXLXSBJCL_WHSJ").Value = DateTime.Now;
                            dberp.ExecSQL(sSQL);
                            dicCLMC.Add(aDataExcel.Tables[0].Rows[0][i].ToString().Trim(), sBJCLID);
                        }
                    }                   
                }
            }
        }
        /// <summary>
        /// The new id is BJCL00 plus four digits, one more than the four digits after the prefix in
        /// the largest id with that prefix. BJCL000041 yields 0041, 41 + 1 = 42, and so BJCL000042.
        /// With no such id, the first one is BJCL000000.
        /// </summary>
        private string GetNewBJCLID()
        {
            string pPrefix = "BJCL00";
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder dbsql = new SqlBuilder(dberp);
            dbsql.Add("select max(XLXSBJCL_BJCLID) from XLXSBJCL where XLXSBJCL_BJCLID like :pPrefix");
            dbsql.ParamByName("pPrefix").Value = pPrefix + '%';
            DataSet ds = dberp.OpenDataSet(dbsql);
            if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0][0].ToString().Trim()))
            {
                double data = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0][0].ToString().Trim().Substring(6,4));
                return pPrefix + Convert.ToString(data + 1).PadLeft(4, '0');

            }
            else
            {
                return pPrefix + "0000";
            }
        }
        /// <summary>
        /// True when XLBZ holds this standard id; the value is embedded with its single quotes
        /// doubled.
        /// </summary>
        private bool XLBZIDValid(string sXLBZID)
        {
            if (CMISproDataBase.ExistsRecord("DBERP", "select 1 from XLBZ where XLBZ_XLBZID='" + sXLBZID.Replace("'", "''") + "'"))
                return true;
            else
                return false;

        }

        /// <summary>
        /// True when XLDYDJB holds this voltage grade id; the value is embedded with its single
        /// quotes doubled.
        /// </summary>
        private bool DYDJIDValid(string sDYDJID)
        {
            if (CMISproDataBase.ExistsRecord("DBERP", "select 1 from XLDYDJB where XLDYDJB_DYDJID='" + sDYDJID.Replace("'", "''") + "'"))
                return true;
            else
                return false;

        }

        /// <summary>
        /// Returns the id of an existing standard whose six custom entries equal the given values.
        /// The entries are items 1 to 6, named 客户代码, 执行标准, 阻燃等级, 导体材料, 外径 and 产品结构信息, and with
        /// several matches the first returned row wins. Otherwise it creates a name, an XLBZ row
        /// marked DZSC 'Y' and the six XLDZBZ entries, so the same values are found next time.
        /// </summary>
        private string PPDZBZ(TDatabase dberp, SqlBuilder sSQL, string sKHDM, string sZXBZ, string sZRDJ, string sDTCL, string sWJ,string sCPJGXX)
        {
            sSQL.Clear();
            sSQL.Add(
                @" select XLBZ_XLBZID from XLBZ 
                                left join XLDZBZ a  on XLBZ_XLBZID=a.XLDZBZ_XLBZID and  a.XLDZBZ_XH=1 and a.XLDZBZ_DZSCXM='客户代码' 
                                left join XLDZBZ b  on XLBZ_XLBZID=b.XLDZBZ_XLBZID and  b.XLDZBZ_XH=2 and b.XLDZBZ_DZSCXM='执行标准' 
                                left join XLDZBZ c  on XLBZ_XLBZID=c.XLDZBZ_XLBZID and  c.XLDZBZ_XH=3 and c.XLDZBZ_DZSCXM='阻燃等级' 
                                left join XLDZBZ d  on XLBZ_XLBZID=d.XLDZBZ_XLBZID and  d.XLDZBZ_XH=4 and d.XLDZBZ_DZSCXM='导体材料' 
                                left join XLDZBZ e  on XLBZ_XLBZID=e.XLDZBZ_XLBZID and  e.XLDZBZ_XH=5 and e.XLDZBZ_DZSCXM='外径' 
                                left join XLDZBZ f  on XLBZ_XLBZID=f.XLDZBZ_XLBZID and  f.XLDZBZ_XH=6 and f.XLDZBZ_DZSCXM='产品结构信息' 
                                where a.XLDZBZ_DZSCYQ=:pKHDM and b.XLDZBZ_DZSCYQ=:pZXBZ and c.XLDZBZ_DZSCYQ=:pZRDJ and d.XLDZBZ_DZSCYQ=:pDTCL  and e.XLDZBZ_DZSCYQ=:pWJ and f.XLDZBZ_DZSCYQ=:pCPJGXX  ");
            sSQL.ParamByName("pKHDM").Value = sKHDM;
            sSQL.ParamByName("pZXBZ").Value = sZXBZ;
            sSQL.ParamByName("pZRDJ").Value = sZRDJ;
            sSQL.ParamByName("pDTCL").Value = sDTCL;
            sSQL.ParamByName("pWJ").Value = sWJ;
            sSQL.ParamByName("pCPJGXX").Value = sCPJGXX;
            DataSet ds = dberp.OpenDataSet(sSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][0].ToString().Trim();
            }
            else
            {
                // The name joins the non-empty values with single spaces, and the outer diameter
                // is prefixed by 外径. 客户代码 C01, 阻燃等级 ZA and 外径 12, with the rest blank, give 'C01
                // ZA 外径12'. XLBJDUtils.SubStringFunc then cuts the name to 60 characters.
                string pBZXLZBMC = string.Empty;

                if (!sKHDM.Equals(""))
                {
                    pBZXLZBMC = sKHDM;
                }
                if (!sZXBZ.Equals(""))
                {
                    if (pBZXLZBMC.Equals(""))
                        pBZXLZBMC = pBZXLZBMC + sZXBZ;
                    else
                        pBZXLZBMC = pBZXLZBMC + " " + sZXBZ;
                }
                if (!sZRDJ.Equals(""))
                {
                    if (pBZXLZBMC.Equals(""))
                        pBZXLZBMC = pBZXLZBMC + sZRDJ;
                    else
                        pBZXLZBMC = pBZXLZBMC + " " + sZRDJ;
                }
                if (!sDTCL.Equals(""))
                {
                    if (pBZXLZBMC.Equals(""))
                        pBZXLZBMC = pBZXLZBMC + sDTCL;
                    else
                        pBZXLZBMC = pBZXLZBMC + " " + sDTCL;
                }
                if (!sWJ.Equals(""))
                {
                    if (pBZXLZBMC.Equals(""))
                        pBZXLZBMC = pBZXLZBMC + "外径" + sWJ;
                    else
                        pBZXLZBMC = pBZXLZBMC + " " + "外径" + sWJ;
                }
                if (!sCPJGXX.Equals(""))
                {
                    if (pBZXLZBMC.Equals(""))
                        pBZXLZBMC = pBZXLZBMC + sCPJGXX;
                    else
                        pBZXLZBMC = pBZXLZBMC + " " + sCPJGXX;
                }
                // GetMaxBH derives the new standard id from the existing XLBZ ids.
                string sXLBZID = GetMaxBH();
                pBZXLZBMC = XLBJDUtils.SubStringFunc(pBZXLZBMC, 60);
                sSQL.Clear();
                sSQL.Add(@"insert into XLBZ(XLBZ_XLBZID,XLBZ_XLBZLXMC,XLBZ_DZSC,XLBZ_WHR,XLBZ_WHRID,XLBZ_WHSJ) 
                                       values(:XLBZ_XLBZID,:XLBZ_XLBZLXMC,:XLBZ_DZSC,:XLBZ_WHR,:XLBZ_WHRID,:XLBZ_WHSJ) ");
                sSQL.ParamByName("XLBZ_XLBZID").Value = sXLBZID;
                sSQL.ParamByName("XLBZ_XLBZLXMC").Value = pBZXLZBMC;
                sSQL.ParamByName("XLBZ_DZSC").Value = 'Y';
                sSQL.ParamByName("XLBZ_WHR").Value = tSession.UserName;
                sSQL.ParamByName("XLBZ_WHRID").Value = tSession.UserId;
                sSQL.ParamByName("XLBZ_WHSJ").Value = DateTime.Now;
                dberp.ExecSQL(sSQL);

                sSQL.Clear();
                // All six entries are written even when their value is blank. This keeps the
                // six-item shape that the lookup above joins on.
                sSQL.Add(
                    @" insert into XLDZBZ(XLDZBZ_XLBZID,XLDZBZ_XH, XLDZBZ_DZSCXM, XLDZBZ_DZSCYQ, XLDZBZ_WHR, XLDZBZ_WHRID, XLDZBZ_WHSJ,XLDZBZ_MDID)
                                    values( :XLDZBZ_XLBZID,:XLDZBZ_XH,:XLDZBZ_DZSCXM, :XLDZBZ_DZSCYQ, :XLDZBZ_WHR, :XLDZBZ_WHRID, :XLDZBZ_WHSJ,102573000)   ");
                sSQL.ParamByName("XLDZBZ_XLBZID").Value = sXLBZID;
                sSQL.ParamByName("XLDZBZ_XH").Value = 1;
                sSQL.ParamByName("XLDZBZ_DZSCXM").Value = "客户代码";
                sSQL.ParamByName("XLDZBZ_DZSCYQ").Value = sKHDM;
                sSQL.ParamByName("XLDZBZ_WHR").Value = tSession.UserName;
                sSQL.ParamByName("XLDZBZ_WHRID").Value = tSession.UserId;
                sSQL.ParamByName("XLDZBZ_WHSJ").Value = DateTime.Now;
                dberp.ExecSQL(sSQL);

                sSQL.Clear();
                sSQL.Add(
                    @" insert into XLDZBZ(XLDZBZ_XLBZID,XLDZBZ_XH, XLDZBZ_DZSCXM, XLDZBZ_DZSCYQ, XLDZBZ_WHR, XLDZBZ_WHRID, XLDZBZ_WHSJ,XLDZBZ_MDID)
                                    values( :XLDZBZ_XLBZID,:XLDZBZ_XH,:XLDZBZ_DZSCXM, :XLDZBZ_DZSCYQ, :XLDZBZ_WHR, :XLDZBZ_WHRID, :XLDZBZ_WHSJ,102573000)   ");
                sSQL.ParamByName("XLDZBZ_XLBZID").Value = sXLBZID;
                sSQL.ParamByName("XLDZBZ_XH").Value = 2;
                sSQL.ParamByName("XLDZBZ_DZSCXM").Value = "执行标准";
                sSQL.ParamByName("XLDZBZ_DZSCYQ").Value = sZXBZ;
                sSQL.ParamByName("XLDZBZ_WHR").Value = tSession.UserName;
                sSQL.ParamByName("XLDZBZ_WHRID").Value = tSession.UserId;
                sSQL.ParamByName("XLDZBZ_WHSJ").Value = DateTime.Now;
                dberp.ExecSQL(sSQL);

                sSQL.Clear();
                sSQL.Add(
                    @" insert into XLDZBZ(XLDZBZ_XLBZID,XLDZBZ_XH, XLDZBZ_DZSCXM, XLDZBZ_DZSCYQ, XLDZBZ_WHR, XLDZBZ_WHRID, XLDZBZ_WHSJ,XLDZBZ_MDID)
                                    values( :XLDZBZ_XLBZID,:XLDZBZ_XH,:XLDZBZ_DZSCXM, :XLDZBZ_DZSCYQ, :XLDZBZ_WHR, :XLDZBZ_WHRID, :XLDZBZ_WHSJ,102573000)   ");
                sSQL.ParamByName("XLDZBZ_XLBZID").Value = sXLBZID;
                sSQL.ParamByName("XLDZBZ_XH").Value = 3;
                sSQL.ParamByName("XLDZBZ_DZSCXM").Value = "阻燃等级";
                sSQL.ParamByName("XLDZBZ_DZSCYQ").Value = sZRDJ;
                sSQL.ParamByName("XLDZBZ_WHR").Value = tSession.UserName;
                sSQL.ParamByName("XLDZBZ_WHRID").Value = tSession.UserId;
                sSQL.ParamByName("XLDZBZ_WHSJ").Value = DateTime.Now;
                dberp.ExecSQL(sSQL);

                sSQL.Clear();
                sSQL.Add(
                    @" insert into XLDZBZ(XLDZBZ_XLBZID,XLDZBZ_XH, XLDZBZ_DZSCXM, XLDZBZ_DZSCYQ, XLDZBZ_WHR, XLDZBZ_WHRID, XLDZBZ_WHSJ,XLDZBZ_MDID)
                                    values( :XLDZBZ_XLBZID,:XLDZBZ_XH,:XLDZBZ_DZSCXM, :XLDZBZ_DZSCYQ, :XLDZBZ_WHR, :XLDZBZ_WHRID, :XLDZBZ_WHSJ,102573000)   ");
                sSQL.ParamByName("XLDZBZ_XLBZID").Value = sXLBZID;
                sSQL.ParamByName("XLDZBZ_XH").Value = 4;
                sSQL.ParamByName("XLDZBZ_DZSCXM").Value = "导体材料";
                sSQL.ParamByName("XLDZBZ_DZSCYQ").Value = sDTCL;
                sSQL.ParamByName("XLDZBZ_WHR").Value = tSession.UserName;
                sSQL.ParamByName("XLDZBZ_WHRID").Value = tSession.UserId;
                sSQL.ParamByName("XLDZBZ_WHSJ").Value = DateTime.Now;
                dberp.ExecSQL(sSQL);

                sSQL.Clear();
                sSQL.Add(
                    @" insert into XLDZBZ(XLDZBZ_XLBZID,XLDZBZ_XH, XLDZBZ_DZSCXM, XLDZBZ_DZSCYQ, XLDZBZ_WHR, XLDZBZ_WHRID, XLDZBZ_WHSJ,XLDZBZ_MDID)
                                    values( :XLDZBZ_XLBZID,:XLDZBZ_XH,:XLDZBZ_DZSCXM, :XLDZBZ_DZSCYQ, :XLDZBZ_WHR, :XLDZBZ_WHRID, :XLDZBZ_WHSJ,102573000)   ");
                sSQL.ParamByName("XLDZBZ_XLBZID").Value = sXLBZID;
                sSQL.ParamByName("XLDZBZ_XH").Value = 5;
                sSQL.ParamByName("XLDZBZ_DZSCXM").Value = "外径";
                sSQL.ParamByName("XLDZBZ_DZSCYQ").Value = sWJ;
                sSQL.ParamByName("XLDZBZ_WHR").Value = tSession.UserName;
                sSQL.ParamByName("XLDZBZ_WHRID").Value = tSession.UserId;
                sSQL.ParamByName("XLDZBZ_WHSJ").Value = DateTime.Now;
                dberp.ExecSQL(sSQL);


                sSQL.Clear();
                sSQL.Add(
                    @" insert into XLDZBZ(XLDZBZ_XLBZID,XLDZBZ_XH, XLDZBZ_DZSCXM, XLDZBZ_DZSCYQ, XLDZBZ_WHR, XLDZBZ_WHRID, XLDZBZ_WHSJ,XLDZBZ_MDID)
                                    values( :XLDZBZ_XLBZID,:XLDZBZ_XH,:XLDZBZ_DZSCXM, :XLDZBZ_DZSCYQ, :XLDZBZ_WHR, :XLDZBZ_WHRID, :XLDZBZ_WHSJ,102573000)   ");
                sSQL.ParamByName("XLDZBZ_XLBZID").Value = sXLBZID;
                sSQL.ParamByName("XLDZBZ_XH").Value = 6;
                sSQL.ParamByName("XLDZBZ_DZSCXM").Value = "产品结构信息";
                sSQL.ParamByName("XLDZBZ_DZSCYQ").Value = sCPJGXX;
                sSQL.ParamByName("XLDZBZ_WHR").Value = tSession.UserName;
                sSQL.ParamByName("XLDZBZ_WHRID").Value = tSession.UserId;
                sSQL.ParamByName("XLDZBZ_WHSJ").Value = DateTime.Now;
                dberp.ExecSQL(sSQL);

                return sXLBZID;
            }
        }

        /// <summary>
        /// Derives the next standard id from the largest 10-character XLBZ id and the first custom
        /// standard id shorter than 10 characters. When that short id has two characters, the first
        /// two characters of the largest id are kept and the other eight are incremented. Otherwise
        /// one character is kept and the other nine are incremented. For example, the largest id
        /// AB00000041 with a two-character short id gives 41 + 1 = 42, and so AB00000042.
        /// </summary>
        private string GetMaxBH()
        {
            string sID = "000000000";
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);
            sSQL.Clear();
            sSQL.Add("  select max(XLBZ_XLBZID) as MAXXH from XLBZ where  len(XLBZ_XLBZID)=10 ");
            DataSet ds = dberp.OpenDataSet(sSQL);
            if (ds.Tables[0].Rows.Count > 0)
            {
                string pData = ds.Tables[0].Rows[0][0].ToString().Trim();
                if (!pData.Equals(""))
                {
                    String sBZ = "";
                    TDatabase dberp1 = TContextDatabases.GetDatabase("DBERP");
                    SqlBuilder sSQL1 = new SqlBuilder(dberp1);
                    sSQL1.Clear();
                    sSQL1.Add("  select XLBZ_XLBZID from XLBZ where XLBZ_DZSC ='Y' and len(XLBZ_XLBZID) <10     ");
                    DataSet ds1 = dberp1.OpenDataSet(sSQL1);
                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        sBZ = ds1.Tables[0].Rows[0][0].ToString().Trim();
                    }
                    if (sBZ.Trim().Length == 2)
                    {
                        double dData = CMISproConvert.StrToFloat(pData.Substring(2, pData.Length - 2)) + 1;
                        sID = pData.Substring(0, 2) + dData.ToString().Trim().PadLeft(8, '0');
                    }
                    else
                    {
                        double dData = CMISproConvert.StrToFloat(pData.Substring(1, pData.Length - 1)) + 1;
                        sID = pData.Substring(0, 1) + dData.ToString().Trim().PadLeft(9, '0');
                    }
                }
            }
            // When no 10-character id exists, the first short custom id becomes the prefix. A
            // two-character one gets 00000001 appended, and any other gets 000000001. If there is
            // no short custom id either, 000000000 is returned.
            if (sID.Equals("") || sID.Equals("000000000"))
            {
                sSQL.Clear();
                sSQL.Add("  select XLBZ_XLBZID from XLBZ where XLBZ_DZSC ='Y' and len(XLBZ_XLBZID) <10     ");
                ds = dberp.OpenDataSet(sSQL);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    string sBZ = "";
                    sBZ = ds.Tables[0].Rows[0][0].ToString().Trim();
                    if (sBZ.Trim().Length == 2)
                    {
                        sID = ds.Tables[0].Rows[0][0].ToString().Trim() + "00000001";
                    }
                    else
                    {
                        sID = ds.Tables[0].Rows[0][0].ToString().Trim() + "000000001";
                    }

                }
            }

            return sID;
        }


        #endregion
    }
}
