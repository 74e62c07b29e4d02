/*
 * Imports quote detail lines from an uploaded Excel sheet into the XLXSBJDMX table for the quote
 * whose id arrives as the BJDID page parameter. The id is kept in a hidden field across postbacks.
 * The confirm handler opens a DBERP transaction and reads the sheet with a reader chosen by
 * process bitness. It then checks the header row against a template built from the same
 * XSYSCP/XSYXJ/XSYZ/XSBH/XSCPBJXJ flags that Page_Load uses for the option label, and inserts one
 * line per usable row. Inserts and follow-up calls share one SqlBuilder inside that transaction,
 * so any exception rolls every inserted line back. On success the dialog either closes with a
 * message or sets a caller control to Y.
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
using BraraRia.N_WORKFLOW;
using System.Collections.Generic;
using BraraRia.N_MODEL;
using BraraRia.N_WORKFLOW.Base;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS;


namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Excel导入
    /// </summary>
    public class QuoteImportPage : SingleCardBase
    {
        protected Table ImportTable;
        protected gtToolButton ImportButton;
        protected gtToolButton CancelButton;
        protected gtLabel FileLabel;
        protected gtAsyncFileUpload fupdPost;
        protected gtLabel GtLabel1;
        protected gtLabel OptionsLabel;
        protected Label lblTitle;
        protected HiddenField txtBJDID;

        QuoteBuiltInImportEntity entity = new QuoteBuiltInImportEntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860000;
            this.UMName = "线缆销售报价单";
            this.CurMaster = this.Master;
            this.CurEntity = entity;
            this.PageHeight = 180;
            this.PageWidth = 420;

            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            // Uploads are saved as temp files; fupdPost.FilePath is what btnQD_Click reads, and an
            // empty path means nothing was uploaded.
            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.Temp;
            // The 32-bit process accepts only XLS because btnQD_Click then reads with
            // XLBJDUtils.ReadFromExcelFile; otherwise XLSX is also accepted and read through
            // TExcelData in ReadWJ, so this filter and that branch must stay in step.
            if (AppRuntime.BitType == AppBitType.X86)
                fupdPost.Filter = "XLS";
            else
                fupdPost.Filter = "XLS,XLSX";

            InitPage();

            // Each enabled optional column is appended in the same order that ExcelColumnValid and
            // InsertMXByExcel assign column positions, so the label shows the user the expected
            // column sequence.
            if (PageParam.GetRTrimString("XSYSCP") == "Y")
                OptionsLabel.Text = OptionsLabel.Text.Trim() + "、原始产品";

            if (PageParam.GetRTrimString("XSYXJ") == "Y")
                OptionsLabel.Text = OptionsLabel.Text.Trim() + "、意向价";

            if ( PageParam.GetRTrimString("XSYZ") == "Y")
                OptionsLabel.Text = OptionsLabel.Text.Trim() + "、印字";

            if (PageParam.GetRTrimString("XSBH") == "Y")
                OptionsLabel.Text = OptionsLabel.Text.Trim() + "、包号";

            if (PageParam.GetRTrimString("XSCPBJXJ") == "Y")
                OptionsLabel.Text = OptionsLabel.Text.Trim() + "、产品报价限价、报价金额限价";
           

            // Set only on the first request; the hidden field carries the quote id through the
            // confirm postback, and every insert and max-number lookup uses it.
            if (!IsPostBack)
            {
                txtBJDID.Value = PageParam.GetRTrimString("BJDID");
            }

        }

        //点击确定
        protected void btnQD_Click(object sender, EventArgs e)
        {
            if (fupdPost.FilePath.Equals(""))
            {
                ShowMessage("请选择需要导入的文件！"); return;
            }

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);

            try
            {
                lblTitle.Text = "正在导入数据，请稍后...";
                // The transaction starts before the file is read, so a read failure, a header
                // mismatch or any insert error all land in the catch and are rolled back together.
                dberp.BeginTrans();

                DataSet ds = new DataSet();
                // Reader choice mirrors the filter set in Page_Load: XLS through XLBJDUtils on
                // 32-bit, otherwise ReadWJ, which throws if TExcelData reports an error.
                if (AppRuntime.BitType == AppBitType.X86)
                    ds = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, 0, "");
                else
                    ReadWJ(fupdPost.FilePath, ref ds);

                //判断Excel文件中的栏目是否符合要求
                ExcelColumnValid(ds);
                //插入明细记录
                InsertMXByExcel(dberp, sSQL, ds);

                // Commit comes only after InsertMXByExcel has also run its follow-up calls, so the
                // inserted lines and their later updates are saved as one unit.
                dberp.CommitTrans();

                // With no txtNeedCallBackCID parameter the dialog reports success and closes;
                // otherwise it writes Y into that control of the opener and closes itself.
                if (PageParam.GetRTrimString("txtNeedCallBackCID").Equals(""))
                {
                    ShowMessage("导入成功！");
                    this.CloseWindow();
                }
                else
                {
                    DialogOperationScript script = new DialogOperationScript(this); ;
                    script.SetOwnerControlValue(PageParam.GetRTrimString("txtNeedCallBackCID"), "Y");
                    script.CloseSelf();
                    script.Execute();
                }

            }
            catch (Exception ex)
            {

                // Clears the progress text set before the import, then rolls back every line
                // inserted so far; the exception message, including header-mismatch text, is shown
                // as is.
                lblTitle.Text = "";

                dberp.RollbackTrans();
                ShowMessage(ex.Message);
            }

        }


        protected void btnQX_Click(object sender, EventArgs e)
        {
            this.CloseWindow();
        }

        /// <summary>
        /// 插入明细记录
        /// </summary>
        private void InsertMXByExcel(TDatabase dberp, SqlBuilder sSQL, DataSet ds)
        {
            string sBJLYResult = "";
            string sXLXHID, sXLGGID, sXLBZID, sDYDJID, sBJCP, sJLDW, sYSCP, sFBH;
            int iXH = 0, iXSSX = 0;
            int iStartXH = 0;
            bool bHaveRecord = false;
            int BJS = string.IsNullOrEmpty(GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(GetOption("BJU002"));
            if (BJS < 0)
                BJS = 0;
            else if (BJS > 8)
                BJS = 8;
            // Display mode for the multiplication sign in specs, read from another module's
            // options; only the values A and B change the spec text below.
            string sBZXLZBZXS = GetOption(102579000, "XLJGU007");
            // Unit used when a row leaves its unit cell blank; it is also passed to the
            // recalculation after the loop.
            string sJLDWDefaultValue = GetOption("BJU003");

            string sXSQYID = PageParam.GetRTrimString("XSQYID");             //销售区域
            string sBJLY = PageParam.GetRTrimString("BJLY");                 //报价来源
            string sBJFLID = PageParam.GetRTrimString("BJFLID");             //报价分类
            string sBJDHQLY = PageParam.GetRTrimString("BJDHQLY");           //报价定货期来源
            string sBJRQ = PageParam.GetRTrimString("BJRQ");                 //报价日期
            string sCPBJMRXSWS = PageParam.GetRTrimString("CPBJMRXSWS");     //产品报价默认显示位数

            // Handed to GetBZXLZBZID together with each row's standard cell and the lookup built
            // below.
            string sDefaultXLBZID = XLBJDUtils.GetDefaultXLBZID();

            // Columns 0 to 6 are fixed (model, spec, standard, voltage, unit, quantity, quoted
            // product), and each enabled option takes the next position in this fixed order.
            // Example: with only XSYXJ and XSBH set, indexXSJ is 7 and indexFBH is 8, while the
            // other indexes stay -1.
            int col = 6;
            int indexYSCP = -1, indexXSJ = -1, indexYZ = -1, indexFBH = -1, indexCPBJXJ = -1, indexBJJEXJ = -1;
            //col指向栏目序号
            if (PageParam.GetRTrimString("XSYSCP") == "Y")
            {
                col++;
                indexYSCP = col;
            }
            if (PageParam.GetRTrimString("XSYXJ") == "Y")
            {
                col++;
                indexXSJ = col;
            }
            if (PageParam.GetRTrimString("XSYZ") == "Y")
            {
                col++;
                indexYZ = col;
            }
            if (PageParam.GetRTrimString("XSBH") == "Y")
            {
                col++;
                indexFBH = col;
            }
            if (PageParam.GetRTrimString("XSCPBJXJ") == "Y")
            {
                col++;
                indexCPBJXJ = col;
                // The two limit columns share one flag, so they are always enabled together and
                // take consecutive positions.
                col++;
                indexBJJEXJ = col;
            }

            //将XLBZ的系列对应关系加载到哈希中，减少后面频繁的读取操作
            Dictionary<string, string> hashXLXH_XLBZ = new Dictionary<string, string>();
            hashXLXH_XLBZ.Clear();
            sSQL.Clear();
            // Loads every XLBZ id with its type name once, so standards can be resolved per row
            // without a query each time.
            sSQL.Add("select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1 = 1 ");
            DataSet tempds = dberp.OpenDataSet(sSQL);
            if (tempds.Tables[0].Rows.Count > 0)
            {
                for (var i = 0; i < tempds.Tables[0].Rows.Count; i++)
                {
                    // Dictionary.Add throws on an XLBZ_XLBZID that repeats after trimming; that
                    // exception ends the import and rolls it back.
                    hashXLXH_XLBZ.Add(tempds.Tables[0].Rows[i]["XLBZ_XLBZID"].ToString().Trim(), tempds.Tables[0].Rows[i]["XLBZ_XLBZLXMC"].ToString().Trim());
                }
            }

            // Only the first table of the data set is used, and each row becomes at most one
            // detail line.
            foreach (DataRow Row in ds.Tables[0].Rows)
            {
                // Rows whose model or spec cell is blank are skipped without error, which also
                // passes over trailing empty rows.
                if (!Row[0].ToString().Trim().Equals("") && !Row[1].ToString().Trim().Equals(""))
                {
                    sXLXHID = sGetCellTest(Row, 0).Trim();
                    sXLGGID = sGetCellTest(Row, 1).Trim();
                    //通过标准（如GB、IEC、UL、MIL等）对规格型号进行格式化处理。
                    if (sBZXLZBZXS.Equals("A"))
                    {
                        // Mode A turns every x, X or * into ×: 3x95 becomes 3X95, then 3*95, then
                        // 3×95. Mode B turns x, X and × into *, so 3x95 and 3×95 both become 3*95.
                        sXLGGID = sXLGGID.Replace("x", "X").Replace("X", "*").Replace("*", "×");
                    }
                    else if (sBZXLZBZXS.Equals("B"))
                    {
                        sXLGGID = sXLGGID.Replace("x", "X").Replace("X", "*").Replace("×", "*");
                    }

                    sXLBZID = XLBJDUtils.GetBZXLZBZID(sGetCellTest(Row, 2).Trim(), sDefaultXLBZID, hashXLXH_XLBZ);
                    sDYDJID = sGetCellTest(Row, 3).Trim();


                    if (sXLXHID.Equals("") || sXLGGID.Equals(""))
                        continue;

                    //处理订货信息表中XLXHID,XLGGID在电线电缆产品档案表、常规主线芯型号表和铝导体主线芯型号表中的合法性判断
                    //若本类记录不存在，则由系统自动追加，且记录中录入数据于规格型号以外的其他栏目均为空。补充的电线电缆产品档案表默认系列classid别为“external”。
                    XLBJDUtils.ExistCLQD(ref sXLXHID, ref sXLGGID, ref sXLBZID, ref sDYDJID);


                    //取得序号最大值和销售顺序最大值
                    iXH = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XH", "XLXSBJDMX_BJDID='" + txtBJDID.Value.Trim().Replace("'", "''") + "'") + 1;

                    iXSSX = CMISproDataBase.GetMaxXH("DBERP", "XLXSBJDMX", "XLXSBJDMX_XSSX", "XLXSBJDMX_BJDID = '" + txtBJDID.Value.Trim().Replace("'", "''") + "'") + 1;

                    // Remembers the sequence number of the first inserted line for the calls after
                    // the loop; it stays 0 when no row is inserted, so iStartXH - 1 is then -1.
                    if (iStartXH == 0)
                    {
                        iStartXH = iXH;
                    }

                    // A blank unit takes the option default, km and m in any case become Km and M,
                    // and anything else is stored as typed.
                    sJLDW = sGetCellTest(Row, 4);
                    if (sJLDW.Equals(""))
                    {
                        sJLDW = sJLDWDefaultValue;
                    }
                    //统一采用大写的米，千米
                    else if (sJLDW.ToUpper().Equals("KM"))
                    {
                        sJLDW = "Km";
                    }
                    else if (sJLDW.ToUpper().Equals("M"))
                    {
                        sJLDW = "M";
                    }
                    // Quantities that can't be parsed become 0, and negative quantities are raised
                    // to 0.
                    double dBJSL = CMISproConvert.StrToFloat(sGetCellTest(Row, 5), 0);
                    if (dBJSL < 0)
                        dBJSL = 0;

                    //报价产品
                    sBJCP = "";
                    // Reading a column the sheet doesn't have throws, and the catch turns that
                    // into an empty value.
                    try
                    {
                        sBJCP = sGetCellTest(Row, 6);
                    }
                    catch
                    {
                        sBJCP = "";
                    }

                    //原始产品
                    sYSCP = "";
                    // When an option is disabled its index stays -1, so Row[-1] throws and the
                    // catch leaves the field empty, or 0 for the numeric ones.
                    try
                    {
                        sYSCP = sGetCellTest(Row, indexYSCP);
                    }
                    catch
                    {
                        sYSCP = "";
                    }

                    //意向价
                    double dYXJ = 0;
                    try
                    {
                        dYXJ = CMISproConvert.StrToFloat(sGetCellTest(Row, indexXSJ), 0);
                        if (dYXJ < 0)
                            dYXJ = 0;
                    }
                    catch
                    {
                        dYXJ = 0;
                    }

                    //印字
                    string sYZ = "";
                    try
                    {
                        sYZ = sGetCellTest(Row, indexYZ);
                    }
                    catch
                    {
                        sYZ = "";
                    }

                    //包号
                    sFBH = "";
                    try
                    {
                        sFBH = sGetCellTest(Row, indexFBH);
                    }
                    catch
                    {
                        sFBH = "";
                    }

                    //产品报价限价
                    double dCPBJXJ = 0;
                    try
                    {
                        dCPBJXJ = CMISproConvert.StrToFloat(sGetCellTest(Row, indexCPBJXJ), 0);
                        if (dCPBJXJ < 0)
                            dCPBJXJ = 0;
                    }
                    catch
                    {
                        dCPBJXJ = 0;
                    }

                    //报价金额限价
                    double dBJJEXJ = 0;
                    try
                    {
                        dBJJEXJ = CMISproConvert.StrToFloat(sGetCellTest(Row, indexBJJEXJ), 0);
                        if (dBJJEXJ < 0)
                            dBJJEXJ = 0;
                    }
                    catch
                    {
                        dBJJEXJ = 0;
                    }

                    sSQL.Clear();
                    sSQL.Add(" insert into XLXSBJDMX( ");
                    sSQL.Add("    XLXSBJDMX_BJDID, XLXSBJDMX_XH, XLXSBJDMX_XSSX, XLXSBJDMX_XLXHID, XLXSBJDMX_XLGGID,XLXSBJDMX_XDXLXHID,XLXSBJDMX_XDXLBZID, ");
                    sSQL.Add("    XLXSBJDMX_XLBZID, XLXSBJDMX_DYDJID, XLXSBJDMX_XLYSID,XLXSBJDMX_YSCP, XLXSBJDMX_BJCP,XLXSBJDMX_BJCPSD,XLXSBJDMX_WGCPBZ, ");
                    sSQL.Add("    XLXSBJDMX_JLDW, XLXSBJDMX_BJSL, XLXSBJDMX_JGBBJ, XLXSBJDMX_TZQCPBJ,XLXSBJDMX_TZCPBJ,XLXSBJDMX_CPBJ, XLXSBJDMX_TZQBJJE,XLXSBJDMX_BJJE, XLXSBJDMX_JGBJJ,XLXSBJDMX_CLCB,XLXSBJDMX_JGBBJLJJCL,XLXSBJDMX_JGBBJJCL,XLXSBJDMX_JGBBJJCE,XLXSBJDMX_CLZL, ");
                    sSQL.Add("    XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_CLCBJCL,XLXSBJDMX_YXJG,XLXSBJDMX_YZ,XLXSBJDMX_FBH,XLXSBJDMX_CPBJXJ,XLXSBJDMX_BJJEXJ,XLXSBJDMX_BZ,XLXSBJDMX_DZSC, XLXSBJDMX_WHRID, XLXSBJDMX_WHR, XLXSBJDMX_WHSJ)");
                    sSQL.Add(" values(");
                    sSQL.Add("    :XLXSBJDMX_BJDID, :XLXSBJDMX_XH, :XLXSBJDMX_XSSX,  :XLXSBJDMX_XLXHID, :XLXSBJDMX_XLGGID,:XLXSBJDMX_XDXLXHID,:XLXSBJDMX_XDXLBZID, ");
                    sSQL.Add("    :XLXSBJDMX_XLBZID, isnull(:XLXSBJDMX_DYDJID,' '), :XLXSBJDMX_XLYSID,:XLXSBJDMX_YSCP, :XLXSBJDMX_BJCP,:XLXSBJDMX_BJCPSD,:XLXSBJDMX_WGCPBZ, ");
                    sSQL.Add("    :XLXSBJDMX_JLDW, :XLXSBJDMX_BJSL, :XLXSBJDMX_JGBBJ, :XLXSBJDMX_TZQCPBJ,:XLXSBJDMX_TZCPBJ,:XLXSBJDMX_CPBJ, :XLXSBJDMX_TZQBJJE,:XLXSBJDMX_BJJE, :XLXSBJDMX_JGBJJ,:XLXSBJDMX_CLCB,:XLXSBJDMX_JGBBJLJJCL,:XLXSBJDMX_JGBBJJCL,:XLXSBJDMX_JGBBJJCE,:XLXSBJDMX_CLZL, ");
                    sSQL.Add("    :XLXSBJDMX_BJDHQCLCB,:XLXSBJDMX_CLCBJCL,:XLXSBJDMX_YXJG,:XLXSBJDMX_YZ,:XLXSBJDMX_FBH,:XLXSBJDMX_CPBJXJ,:XLXSBJDMX_BJJEXJ,:XLXSBJDMX_BZ,:XLXSBJDMX_DZSC, :XLXSBJDMX_WHRID, :XLXSBJDMX_WHR, :XLXSBJDMX_WHSJ)");

                    sSQL.ParamByName("XLXSBJDMX_BJDID").Value = txtBJDID.Value.Trim();
                    sSQL.ParamByName("XLXSBJDMX_XH").Value = iXH;
                    sSQL.ParamByName("XLXSBJDMX_XSSX").Value = iXSSX;
                    sSQL.ParamByName("XLXSBJDMX_XLXHID").Value = sXLXHID;
                    sSQL.ParamByName("XLXSBJDMX_XLGGID").Value = sXLGGID;
                    sSQL.ParamByName("XLXSBJDMX_XLBZID").Value = sXLBZID;
                    sSQL.ParamByName("XLXSBJDMX_DYDJID").Value = sDYDJID;
                    sSQL.ParamByName("XLXSBJDMX_XDXLXHID").Value = sXLXHID;
                    sSQL.ParamByName("XLXSBJDMX_XDXLBZID").Value = sXLBZID;
                    sSQL.ParamByName("XLXSBJDMX_XLYSID").Value = XLBJDInfo.GetDefaultYSID(sXLXHID, sXLGGID);
                    // A quoted product taken from the sheet is kept and flagged Y. Otherwise one
                    // is built from model, voltage and spec and flagged N: YJV, 0.6/1kV and 3×95
                    // give YJV-0.6/1kV 3×95, or YJV 3×95 when there is no voltage.
                    if (!sBJCP.Trim().Equals(""))
                    {
                        sSQL.ParamByName("XLXSBJDMX_BJCP").Value = sBJCP;
                        sSQL.ParamByName("XLXSBJDMX_BJCPSD").Value = "Y";
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(sDYDJID))
                            sSQL.ParamByName("XLXSBJDMX_BJCP").Value = sXLXHID + " " + sXLGGID;
                        else
                            sSQL.ParamByName("XLXSBJDMX_BJCP").Value = sXLXHID + "-" + sDYDJID + " " + sXLGGID;
                        sSQL.ParamByName("XLXSBJDMX_BJCPSD").Value = "N";
                    }
                    sSQL.ParamByName("XLXSBJDMX_JLDW").Value = sJLDW;
                    sSQL.ParamByName("XLXSBJDMX_BJSL").Value = dBJSL;
                    sSQL.ParamByName("XLXSBJDMX_YXJG").Value = dYXJ;
                    sSQL.ParamByName("XLXSBJDMX_YZ").Value = sYZ;
                    sSQL.ParamByName("XLXSBJDMX_YSCP").Value = sYSCP;
                    // All price, cost and weight fields start at zero on insert.
                    sSQL.ParamByName("XLXSBJDMX_JGBBJ").Value = 0.00;
                    sSQL.ParamByName("XLXSBJDMX_TZQCPBJ").Value = 0.00;
                    sSQL.ParamByName("XLXSBJDMX_TZCPBJ").Value = 0;
                    sSQL.ParamByName("XLXSBJDMX_CPBJ").Value = 0.00;
                    sSQL.ParamByName("XLXSBJDMX_JGBJJ").Value = 0.00;
                    sSQL.ParamByName("XLXSBJDMX_CLCB").Value = 0.00;
                    sSQL.ParamByName("XLXSBJDMX_BJDHQCLCB").Value = 0.00;
                    sSQL.ParamByName("XLXSBJDMX_CLZL").Value = 0.00;
                    // The amount is quantity times CPBJ, rounded to 2 places; since CPBJ was just
                    // set to 0 it is 0 here, and the pre-adjustment amount copies it.
                    sSQL.ParamByName("XLXSBJDMX_BJJE").Value = NumberUtils.RoundX(dBJSL * CMISproConvert.StrToFloat(sSQL.ParamByName("XLXSBJDMX_CPBJ").Value.ToString(), 0), 2).ToString();
                    sSQL.ParamByName("XLXSBJDMX_TZQBJJE").Value = sSQL.ParamByName("XLXSBJDMX_BJJE").Value;
                    sSQL.ParamByName("XLXSBJDMX_JGBBJJCE").Value = 0;
                    sSQL.ParamByName("XLXSBJDMX_JGBBJJCL").Value = 0;
                    sSQL.ParamByName("XLXSBJDMX_JGBBJLJJCL").Value = 0;
                    sSQL.ParamByName("XLXSBJDMX_CLCBJCL").Value = 0;
                    sSQL.ParamByName("XLXSBJDMX_FBH").Value = sFBH;
                    sSQL.ParamByName("XLXSBJDMX_CPBJXJ").Value = dCPBJXJ;
                    sSQL.ParamByName("XLXSBJDMX_BJJEXJ").Value = dBJJEXJ;
                    sSQL.ParamByName("XLXSBJDMX_WGCPBZ").Value = "N";
                    sSQL.ParamByName("XLXSBJDMX_BZ").Value = "";
                    if (XLBJDUtils.IsAutoDiscounted(sXLBZID))
                        sSQL.ParamByName("XLXSBJDMX_DZSC").Value = "Y";
                    else
                        sSQL.ParamByName("XLXSBJDMX_DZSC").Value = "N";
                    //记各修改动作的执行人和执行时间
                    sSQL.ParamByName("XLXSBJDMX_WHR").Value = tSession.UserName;
                    sSQL.ParamByName("XLXSBJDMX_WHRID").Value = tSession.UserId;
                    //为了避免各平台所用服务器的时区不一致校准而导致的差异，服务器时间存储到数据库中应当一律采用北京时间
                    //对于海外平台来说，在显示和取值时具体情况具体对待（此时在client得到的datetime不是本地时间，需要调整方可获得真正的日期和时间）
                    sSQL.ParamByName("XLXSBJDMX_WHSJ").Value = CMISproConvert.ConvertTime(DateTime.Now);


                    //执行SQL语句
                    dberp.ExecSQL(sSQL);

                    // Set only after an insert succeeds; the recalculation below runs only when at
                    // least one line went in.
                    bHaveRecord = true;
                }
            }

            // Both calls run even when no row was inserted, with -1 as the number in that case;
            // sBJLYResult is shared by reference with the recalculation.
            XLBJDUtils.UpdateXDXLBZID(dberp, sSQL, txtBJDID.Value.Trim(), "", iStartXH - 1, ref sBJLYResult);
            XLBJDUtils.SyncXLXSBJXLGGTHB_ByXLXSBJDMX_Batch(dberp, tSession, txtBJDID.Value.Trim(), "", iStartXH - 1);

            if (bHaveRecord)
            {
                XLBJDCalcUtils.CalcBJDMXAfterIns(dberp, sSQL, txtBJDID.Value.Trim(), iStartXH, GetOption("BJU002"), sJLDWDefaultValue, GetOption("BJU018"), tSession.UserId, tSession.UserName, ref sBJLYResult);
            }
        }



        /// <summary>
        /// 判断Excel文件中的栏目是否符合要求
        /// </summary>
        /// <param name="ds"></param>
        private void ExcelColumnValid(DataSet ds)
        {
            //型号-0	规格-1	标准-2	电压等级-3	计量单位-4	报价数量-5	报价产品-6	原始产品-7	意向价-8	印字-9	包号-10	产品报价限价-11	报价金额限价-12

            /*
                型号	规格	标准	电压等级	计量单位	报价数量	报价产品

                型号	规格	标准	电压等级	计量单位	报价数量	报价产品	原始产品    

                型号	规格	标准	电压等级	计量单位	报价数量	报价产品	原始产品	意向价

                型号	规格	标准	电压等级	计量单位	报价数量	报价产品	原始产品	意向价	印字

                型号	规格	标准	电压等级	计量单位	报价数量	报价产品	原始产品	意向价	印字	包号

                型号	规格	标准	电压等级	计量单位	报价数量	报价产品	原始产品	意向价	印字	包号	产品报价限价	报价金额限价

                型号	规格	标准	电压等级	计量单位	报价数量	报价产品    原始产品 意向价 包号 产品报价限价  报价金额限价
             */
            //Dictionary<模板列和顺序号，模板表头列中文名>
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Keys are column positions as strings. The fixed seven columns come first, then each
            // enabled option in the same order that InsertMXByExcel uses, so a change to one order
            // must be made in both places.
            dic.Add("0", "型号");
            dic.Add("1", "规格");
            dic.Add("2", "标准");
            dic.Add("3", "电压等级");
            dic.Add("4", "计量单位");
            dic.Add("5", "报价数量");
            dic.Add("6", "报价产品");
            int index = 6;

            if (PageParam.GetRTrimString("XSYSCP") == "Y")
            {
                index++;
                dic.Add(index.ToString(), "原始产品");
            }
            if (PageParam.GetRTrimString("XSYXJ") == "Y")
            {
                index++;
                dic.Add(index.ToString(), "意向价");
            }
            if (PageParam.GetRTrimString("XSYZ") == "Y")
            {
                index++;
                dic.Add(index.ToString(), "印字");
            }
            if (PageParam.GetRTrimString("XSBH") == "Y")
            {
                index++;
                dic.Add(index.ToString(), "包号");
            }
            if (PageParam.GetRTrimString("XSCPBJXJ") == "Y")
            {
                index++;
                dic.Add(index.ToString(), "产品报价限价");
            }
            if (PageParam.GetRTrimString("XSCPBJXJ") == "Y")
            {
                index++;
                dic.Add(index.ToString(), "报价金额限价");
            }

            // Headers are compared by position, after trimming, only up to the smaller of the
            // template length and the sheet's column count; the first mismatch throws with the
            // sheet's header name.
            for (int i = 0; i < dic.Count && i < ds.Tables[0].Columns.Count; i++)
            {
                try
                {
                    //比较Excel单元格列名和模板列名
                    if (!ds.Tables[0].Columns[i].ColumnName.Trim().Equals(dic[i.ToString()].Trim()))
                    {
                        throw new Exception("栏目[" + ds.Tables[0].Columns[i].ColumnName + "]与导入文件要求的栏目格式不一致！");
                    }
                }
                catch (Exception e)
                {
                    // Rethrows with only the message, which btnQD_Click shows after the rollback.
                    throw new Exception(e.Message);
                }
            }
        }

        /// <summary>
        /// 读取文件，返回数据集
        /// </summary>
        /// <param name="sPath">文件路径</param>
        /// <param name="aDataExcel">返回数据集</param>
        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string sErrMsg = "";
            // TExcelData reports problems through sErrMsg; a nonempty message is turned into an
            // exception so that the caller's rollback runs.
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref sErrMsg);
            if (!sErrMsg.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！具体原因：" + sErrMsg);
            }
        }


        public MasterSingleCard Master
        {
            // Casts the page's master to MasterSingleCard so Page_Load can switch its toolbar
            // buttons off.
            get { return (MasterSingleCard)base.Master; }
        }

        /// <summary>
        /// 比对Excel单元格
        /// </summary>
        /// <param name="Row"></param>
        /// <param name="ColumnIndex"></param>
        /// <returns></returns>
        private string sGetCellTest(DataRow Row, int ColumnIndex)
        {
            // Trims, then removes CRLF and LF, so a wrapped cell such as YJV, CRLF, 22 reads as
            // YJV22; a lone CR inside the text is kept.
            return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }
    }
}
