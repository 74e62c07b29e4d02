/*
 * Imports rows from an uploaded Excel sheet into the XLXSJGBXHDZB table through a pop-up page.
 * Page_Load sets up the page and the upload control. btnUnDis_Click reads the file, then
 * ExcelColumnValid checks the header row and works out which extra numeric fields the sheet
 * carries. InsertDRJL then checks and inserts each row inside one DBERP transaction. Rows that
 * fail a check are skipped and listed in one message, while any exception, including the overlap
 * check at the end of InsertDRJL, rolls back the whole import; GetJSFS, ExistedXHID and
 * ExistedDYDJID serve InsertDRJL.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Web.Services;

using System.Data;
using System.Collections.Generic;

using Newtonsoft.Json;

using BraraRia.N_MISPROAS;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MODEL.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.UI;
using BraraRia.N_MODEL.Workflow;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_WORKFLOW.GWF;

namespace BraraRia.CableSalesQuote
{
    public class XHJDDZB_DR : SingleCardBase
    {
        protected Table tbl1;
        protected gtToolButton btnQD;
        protected gtToolButton btnQX;
        protected gtToolButton btnUn;
        protected gtLabel lblWJ;
        protected gtAsyncFileUpload fupdPost;
        protected Label lblTitle;

        /// <summary>
        /// Casts base.Master to MasterSingleCard, so the page throws InvalidCastException if it is
        /// ever hosted under a different master type.
        /// </summary>
        public MasterSingleCard Master
        {
            get { return (MasterSingleCard)base.Master; }
        }

        /// <summary>
        /// Handed to the base class as CurEntity in Page_Load; this page never reads or writes it
        /// directly.
        /// </summary>
        XHJDDZB_DREntity entity = new XHJDDZB_DREntity();

        protected void Page_Load(object sender, EventArgs e)
        {
            // The same UMID value is passed to XLBJDUtils.GetQuotationConfig in GetJSFS(), so both
            // must change together.
            UMID = 100860038;
            UMName = "报价单型号加点对照表";

            CurMaster = Master;
            CurEntity = (EntityManager)entity;

            PageHeight = 180;
            PageWidth = 420;

            // Every standard card button is turned off, leaving only the page's own upload,
            // confirm and cancel controls.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            // Long timeout because the whole sheet is read, checked and inserted row by row within
            // this single request.
            Server.ScriptTimeout = 3600;

            // On 32-bit hosts only XLS is accepted, matching the different reader btnUnDis_Click
            // uses there (XLBJDUtils.ReadFromExcelFile instead of ReadWJ).
            fupdPost.FileSaveType = BraraRia.N_CONTROL.gtAsyncFileUpload.DFileSaveType.AppRoot;
            if (AppRuntime.BitType == AppBitType.X86)
                fupdPost.Filter = "XLS";
            else
                fupdPost.Filter = "XLS,XLSX";

            InitPage();

            Server.ScriptTimeout = 3600;

            //隐藏刷新按钮
            btnUn.Style["display"] = "none";
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindowNoQuery();
        }

        protected void btnUnDis_Click(object sender, EventArgs e)
        {
            // The same TDatabase instance carries the transaction and is passed to InsertDRJL, so
            // every insert and the final overlap query run inside it.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder SQL = new SqlBuilder(dberp);

            try
            {
                lblTitle.Text = "正在导入数据，请稍后...";

                // The transaction opens before the file is read, so a read or header error also
                // ends in RollbackTrans in the catch block.
                dberp.BeginTrans();

                string sDRXXMessage = string.Empty;   //导入信息提示

                DataSet dsDRXX = new DataSet();

                if (AppRuntime.BitType == AppBitType.X86)
                {
                    dsDRXX = XLBJDUtils.ReadFromExcelFile(this.fupdPost.FilePath, 0, "");    //32位服务器
                }
                else
                {
                    ReadWJ(this.fupdPost.FilePath, ref dsDRXX);
                }

                string sJDfields = string.Empty;
                bool hasZHJD = false;
                int JSFSIndex = -1;
                // Must run before InsertDRJL: it fills sJDfields, hasZHJD and JSFSIndex, which
                // decide where InsertDRJL reads each value and which parameters it binds. A
                // missing or misnamed header throws here.
                ExcelColumnValid(dsDRXX, ref sJDfields, ref hasZHJD, ref JSFSIndex);
                InsertDRJL(dberp, SQL, dsDRXX, sJDfields, ref sDRXXMessage, hasZHJD, JSFSIndex);

                // Rows rejected by InsertDRJL's checks do not throw; they are only collected in
                // sDRXXMessage, so the commit still happens and the good rows are kept.
                dberp.CommitTrans();

                if (!sDRXXMessage.Trim().Equals(""))
                {
                    ShowMessage("导入完成！\r\n存在如下数据未成功导入：\r\n" + sDRXXMessage.ToString());
                }
                else
                {
                    ShowMessage("导入成功！");
                }

                // After success, clicks the opener's button whose ID arrives in the btnRefreshCID
                // page parameter, then closes this window.
                DialogOperationScript dos = new DialogOperationScript(this.Page);
                dos.ClickOwnerButton(PageParam.GetRTrimString("btnRefreshCID"));
                dos.CloseSelf();
                dos.Execute();
            }
            catch (Exception ex)
            {
                lblTitle.Text = "";

                dberp.RollbackTrans();
                ShowMessage(ex.Message);
            }
            finally
            {
                // Runs on success and on failure, so the uploaded file never stays on the server
                // after an attempt.
                System.IO.File.Delete(fupdPost.FilePath.Trim());

            }

            CloseWindowNoQuery();
        }

        /// <summary>
        /// 导入数据
        /// </summary>
        /// <param name="dberp"></param>
        /// <param name="SQL"></param>
        /// <param name="ds"></param>
        /// <param name="sJDfields"></param>
        /// <param name="sDRXXMessage"></param>
        private void InsertDRJL(TDatabase dberp, SqlBuilder SQL, DataSet ds, string sJDfields, ref string sDRXXMessage, bool hasZHJD, int JSFSIndex)
        {
            // Index of the first extra numeric column: 7 when the sheet has no 综合加点 column, moved
            // to 8 below when hasZHJD is true. It must agree with hasZHJDIndex in
            // ExcelColumnValid.
            int nIndex = 7;   //数据开始列 默认从7开始  第一列价格表型号列索引为0 
            string sJSFS = "";
            string sXLXHJDS = sJDfields;
            // Example: sJDfields ",XLXSJGBXHDZB_ZA,XLXSJGBXHDZB_R" gives the parameter names
            // ["XLXSJGBXHDZB_ZA","XLXSJGBXHDZB_R"] here and ",:XLXSJGBXHDZB_ZA,:XLXSJGBXHDZB_R"
            // for the VALUES list in sJDList.
            string[] sXLXHJDArray = sXLXHJDS.TrimStart(new char[] { ',' }).Split(new char[] { ',' });
            string sJDList = sJDfields.Replace(",", ",:");
            Dictionary<string, List<string>> dicJDConfig = new Dictionary<string, List<string>>();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // sJSFS is declared outside the loop. Without a 计算方式 column, the first row sets
                // the configured default and later rows keep it.
                if (JSFSIndex > -1)
                    sJSFS = GetJSFS(ds.Tables[0].Rows[i][JSFSIndex].ToString().Trim());

                if (string.IsNullOrEmpty(sJSFS.Trim()))
                    sJSFS = GetJSFS();   //校验导入时，如果为空就为默认值，此处同样处理下，不然校验通过，数据库保存时报红

                string sJGBXLXHID = ds.Tables[0].Rows[i][0].ToString().Trim();
                string sBJDXLXHID = ds.Tables[0].Rows[i][1].ToString().Trim();
                // Blank cells become a single space before storing; the checks below trim it, so
                // such a value still counts as empty.
                string sDYDJID = ds.Tables[0].Rows[i][2].ToString().Trim() == "" ? " " : ds.Tables[0].Rows[i][2].ToString().Trim();
                string sXXJGID = ds.Tables[0].Rows[i][3].ToString().Trim() == "" ? " " : ds.Tables[0].Rows[i][3].ToString().Trim();
                double dYZZMin = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][4].ToString().Trim(), 0);
                double dYZZMax = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][5].ToString().Trim(), 0);
                string sDZHDYDJID = ds.Tables[0].Rows[i][6].ToString().Trim() == "" ? " " : ds.Tables[0].Rows[i][6].ToString().Trim();

                //插入数据也要转换数据,将比例数据转换为因子
                double dYZZ = 0;
                // A non-zero value in the 综合加点 column is stored as the factor unchanged; zero or a
                // blank cell falls through to the calculation below.
                if (hasZHJD)   //Excel导入时有综合加点
                {
                    dYZZ = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][7].ToString().Trim(), 0);
                    nIndex = 8;
                }

                if (dYZZ == 0)   //有可能Excel导入的数据无综合加点列数据或为0  sql实现导入也重新验证下，合同表保存等地方也会验证
                {
                    dYZZ = 1;
                    // Example for JD with 10 and 5 in the extra columns: 1 × 1.10 × 1.05 = 1.155.
                    if (sJSFS == "JD")
                    {
                        for (int jd = nIndex; jd < ds.Tables[0].Columns.Count; jd++)
                        {
                            double dZZ = (1.0 + CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][jd].ToString().Trim(), 0) / 100);
                            dYZZ = dYZZ * dZZ;
                        }
                    }
                    else if (sJSFS == "KD")
                    {
                        for (int kd = nIndex; kd < ds.Tables[0].Columns.Count; kd++)
                        {
                            double dZZ = (1.0 - CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][kd].ToString().Trim(), 0) / 100);
                            dYZZ = dYZZ / dZZ;
                        }
                    }
                    else if (sJSFS == "01")
                    {
                        double dZZH = 0;
                        for (int jd = nIndex; jd < ds.Tables[0].Columns.Count; jd++)
                        {
                            if (jd == JSFSIndex)
                                continue;
                            dZZH += CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][jd].ToString().Trim(), 0);
                        }
                        dYZZ = dYZZ * (1.0 + dZZH / 100);
                    }
                    else if (sJSFS == "KH")
                    {
                        double dZZH = 0;
                        for (int jd = nIndex; jd < ds.Tables[0].Columns.Count; jd++)
                        {
                            dZZH += CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][jd].ToString().Trim(), 0) / 100;
                        }

                        if (dZZH != 1)
                        {
                            dYZZ = dYZZ / (1 - dZZH);
                        }
                    }
                }

                // Checks run in this order and only the first failure is reported for a row. The
                // row number is i + 1, counted from the first DataTable row.
                if (string.IsNullOrEmpty(sJGBXLXHID))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，" + "原因：价格表线缆型号不允许为空！。\r\n";
                }
                else if (!ExistedXHID(sJGBXLXHID))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，" + "原因：价格表线缆型号【" + sJGBXLXHID + "】不存在或已停用！。\r\n";
                }
                else if (string.IsNullOrEmpty(sBJDXLXHID))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，" + "原因：报价单线缆型号不允许为空！。\r\n";
                }
                else if (!ExistedXHID(sBJDXLXHID))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，" + "原因：报价单线缆型号【" + sBJDXLXHID + "】不存在或已停用！。\r\n";
                }
                else if (dYZZMin < 0)
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，" + "原因：主芯截面下限--不允许为负数！。\r\n";
                }
                else if (dYZZMax < 0)
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，" + "原因：主芯截面上限--不允许为负数！。\r\n";
                }
                else if (dYZZMax > 0 && dYZZMin > dYZZMax)
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，" + "原因：主芯截面下限不允许超过主芯截面上限！。\r\n";
                }
                else if (string.IsNullOrEmpty(sDYDJID.Trim()) && !string.IsNullOrEmpty(sDZHDYDJID.Trim()))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，" + "原因：电压等级为空时，对照后电压等级必须为空！。\r\n";
                }
                else if (!string.IsNullOrEmpty(sDYDJID.Trim()) && !ExistedDYDJID(sDYDJID))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，" + "原因：电压等级【" + sDYDJID + "】不存在或已停用！。\r\n";
                }
                else if (!string.IsNullOrEmpty(sDZHDYDJID.Trim()) && !ExistedDYDJID(sDZHDYDJID))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，" + "原因：对照后电压等级【" + sDZHDYDJID + "】不存在或已停用！。\r\n";
                }
                else if ((string.IsNullOrEmpty(sDZHDYDJID.Trim()) || sDZHDYDJID.Trim().Equals(sDYDJID.Trim())) && sJGBXLXHID.Equals(sBJDXLXHID))
                {
                    sDRXXMessage += "第" + (i + 1) + "行数据未成功导入，" + "原因：价格表线缆型号与报价单线缆型号不允许一致！。\r\n";
                }
                else
                {
                    SQL.Clear();
                    SQL.Add(
                        "insert into XLXSJGBXHDZB" +
                        "(XLXSJGBXHDZB_JGBXLXHID,XLXSJGBXHDZB_BJDXLXHID,XLXSJGBXHDZB_ZXJMXX,XLXSJGBXHDZB_ZXJMSX,XLXSJGBXHDZB_DYDJID,XLXSJGBXHDZB_DZHDYDJID,XLXSJGBXHDZB_XXJGID,XLXSJGBXHDZB_YZZ,XLXSJGBXHDZB_YZZJSFS ");

                    // Appends the extra column names in header order, so the values bound below
                    // from nIndex + j line up with them.
                    SQL.Add(sJDfields);

                    SQL.Add(",XLXSJGBXHDZB_WHR,XLXSJGBXHDZB_WHRID,XLXSJGBXHDZB_WHSJ) ");
                    SQL.Add("   values(:XLXSJGBXHDZB_JGBXLXHID,:XLXSJGBXHDZB_BJDXLXHID,:XLXSJGBXHDZB_ZXJMXX,:XLXSJGBXHDZB_ZXJMSX,:XLXSJGBXHDZB_DYDJID,:XLXSJGBXHDZB_DZHDYDJID,:XLXSJGBXHDZB_XXJGID,:XLXSJGBXHDZB_YZZ,:XLXSJGBXHDZB_YZZJSFS");

                    SQL.Add(sJDList);

                    SQL.Add(",:XLXSJGBXHDZB_WHR,:XLXSJGBXHDZB_WHRID,:XLXSJGBXHDZB_WHSJ) ");
                    SQL.ParamByName("XLXSJGBXHDZB_JGBXLXHID").Value = sJGBXLXHID;
                    SQL.ParamByName("XLXSJGBXHDZB_BJDXLXHID").Value = sBJDXLXHID;
                    SQL.ParamByName("XLXSJGBXHDZB_ZXJMXX").Value = dYZZMin;
                    SQL.ParamByName("XLXSJGBXHDZB_ZXJMSX").Value = dYZZMax;
                    SQL.ParamByName("XLXSJGBXHDZB_DYDJID").Value = sDYDJID;
                    SQL.ParamByName("XLXSJGBXHDZB_DZHDYDJID").Value = sDZHDYDJID;
                    SQL.ParamByName("XLXSJGBXHDZB_XXJGID").Value = sXXJGID;
                    SQL.ParamByName("XLXSJGBXHDZB_YZZ").Value = dYZZ;
                    SQL.ParamByName("XLXSJGBXHDZB_YZZJSFS").Value = sJSFS;
                    // Binds each extra field from the column at the same position it had in the
                    // sheet header, starting at nIndex.
                    for (int j = 0; j < sXLXHJDArray.Length; j++)
                    {
                        SQL.ParamByName(sXLXHJDArray[j]).Value = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i][nIndex + j].ToString().Trim(), 0);
                    }
                    SQL.ParamByName("XLXSJGBXHDZB_WHR").Value = tSession.UserName;
                    SQL.ParamByName("XLXSJGBXHDZB_WHRID").Value = tSession.UserId;
                    SQL.ParamByName("XLXSJGBXHDZB_WHSJ").Value = System.DateTime.Now;

                    dberp.ExecSQL(SQL);
                }
            }

            //导入如果存在重叠则提示
            SQL.Clear();
            // Pairs rows with the same key columns whose [lower, upper] ranges intersect, with
            // upper 0 treated as open-ended. Pairs with identical bounds are excluded, which also
            // keeps a row from matching itself.
            SQL.Add(
                @"  SELECT TOP 1 XLXSJGBXHDZB_JGBXLXHID,XLXSJGBXHDZB_BJDXLXHID,XLXSJGBXHDZB_XXJGID,XLXSJGBXHDZB_DYDJID,XLXSJGBXHDZB_ZXJMXX,XLXSJGBXHDZB_ZXJMSX
                        FROM XLXSJGBXHDZB A
                        WHERE EXISTS (
                            SELECT 1
                            FROM XLXSJGBXHDZB B
                            WHERE 
                                A.XLXSJGBXHDZB_JGBXLXHID =B.XLXSJGBXHDZB_JGBXLXHID
                                AND A.XLXSJGBXHDZB_BJDXLXHID = B.XLXSJGBXHDZB_BJDXLXHID
                                AND A.XLXSJGBXHDZB_XXJGID = B.XLXSJGBXHDZB_XXJGID
	                            AND A.XLXSJGBXHDZB_DYDJID=B.XLXSJGBXHDZB_DYDJID
	                            AND A.XLXSJGBXHDZB_DZHDYDJID=B.XLXSJGBXHDZB_DZHDYDJID
                                AND (
                                       (A.XLXSJGBXHDZB_ZXJMXX BETWEEN B.XLXSJGBXHDZB_ZXJMXX AND B.XLXSJGBXHDZB_ZXJMSX)
                                       OR (B.XLXSJGBXHDZB_ZXJMXX BETWEEN A.XLXSJGBXHDZB_ZXJMXX AND A.XLXSJGBXHDZB_ZXJMSX)
                                       OR (A.XLXSJGBXHDZB_ZXJMSX = 0 AND B.XLXSJGBXHDZB_ZXJMXX >= A.XLXSJGBXHDZB_ZXJMXX)
                                       OR (B.XLXSJGBXHDZB_ZXJMSX = 0 AND A.XLXSJGBXHDZB_ZXJMXX >= B.XLXSJGBXHDZB_ZXJMXX)
                                )
                                AND (A.XLXSJGBXHDZB_ZXJMXX <> B.XLXSJGBXHDZB_ZXJMXX or A.XLXSJGBXHDZB_ZXJMSX <> B.XLXSJGBXHDZB_ZXJMSX)
                        ) ");
            DataSet dsSW = dberp.OpenDataSet(SQL);
            if (dsSW.Tables[0].Rows.Count > 0)
            {
                string sJGBXLXHID = dsSW.Tables[0].Rows[0]["XLXSJGBXHDZB_JGBXLXHID"].ToString().Trim();
                string sBJDXLXHID = dsSW.Tables[0].Rows[0]["XLXSJGBXHDZB_BJDXLXHID"].ToString().Trim();
                string sXXJGID = dsSW.Tables[0].Rows[0]["XLXSJGBXHDZB_XXJGID"].ToString().Trim();
                string sDYDJID = dsSW.Tables[0].Rows[0]["XLXSJGBXHDZB_DYDJID"].ToString().Trim();
                string sZXJMSX = dsSW.Tables[0].Rows[0]["XLXSJGBXHDZB_ZXJMXX"].ToString().Trim();
                string sZXJMSX1 = dsSW.Tables[0].Rows[0]["XLXSJGBXHDZB_ZXJMSX"].ToString().Trim();

                throw new Exception(string.Format("导入后存在重叠数据{0} {1} {2} {3} {4}，请检查！", sJGBXLXHID, sBJDXLXHID, sXXJGID, sDYDJID, "【" + sZXJMSX + "-" + sZXJMSX1 + "】"));
            }
        }

        /// <summary>
        /// excel列校验
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="sJDfields"></param>
        private void ExcelColumnValid(DataSet ds, ref string sJDfields, ref bool hasZHJD, ref int JSFSIndex)
        {
            // First column after the fixed headers: 8 when column 7 is 综合加点, else 7. The sheet
            // must have at least eight columns, or the Columns[7] lookup below throws.
            int hasZHJDIndex = 8;

            Dictionary<string, string> dicColumn = new Dictionary<string, string>();
            dicColumn.Clear();
            dicColumn.Add("0", "价格表线缆型号");
            dicColumn.Add("1", "报价单线缆型号");
            dicColumn.Add("2", "电压等级");
            dicColumn.Add("3", "芯线结构");
            dicColumn.Add("4", "主芯截面 >= ");
            dicColumn.Add("5", "主芯截面 <=");
            dicColumn.Add("6", "对照后电压等级");
            if (ds.Tables[0].Columns[7].ColumnName.Trim().Equals("综合加点"))
            {
                dicColumn.Add("7", "综合加点");
                hasZHJD = true;
            }
            else
            {
                hasZHJD = false;
                hasZHJDIndex = 7;
            }
            Dictionary<string, string> dicJDColumn = new Dictionary<string, string>();
            dicJDColumn.Clear();
            dicJDColumn.Add("型号(%)", "XLXSJGBXHDZB_XLXHJD");
            dicJDColumn.Add("阻燃A级(%)", "XLXSJGBXHDZB_ZA");
            dicJDColumn.Add("阻燃B级(%)", "XLXSJGBXHDZB_ZB");
            dicJDColumn.Add("阻燃C级(%)", "XLXSJGBXHDZB_ZC");
            dicJDColumn.Add("软导体(%)", "XLXSJGBXHDZB_R");
            dicJDColumn.Add("绞型(%)", "XLXSJGBXHDZB_S");
            dicJDColumn.Add("低烟无卤(%)", "XLXSJGBXHDZB_WDZ");
            dicJDColumn.Add("低毒(%)", "XLXSJGBXHDZB_U");
            dicJDColumn.Add("防蚁(%)", "XLXSJGBXHDZB_FY");
            dicJDColumn.Add("防鼠(%)", "XLXSJGBXHDZB_FS");
            dicJDColumn.Add("防水(%)", "XLXSJGBXHDZB_FSJD");
            dicJDColumn.Add("七芯(%)", "XLXSJGBXHDZB_QX");
            dicJDColumn.Add("耐温90℃(%)", "XLXSJGBXHDZB_90");
            dicJDColumn.Add("耐温105(%)", "XLXSJGBXHDZB_105");
            dicJDColumn.Add("B1/B2(%)", "XLXSJGBXHDZB_B1B2");
            dicJDColumn.Add("阻水(%)", "XLXSJGBXHDZB_ZS");
            dicJDColumn.Add("耐火(%)", "XLXSJGBXHDZB_NH");
            dicJDColumn.Add("22铠装(%)", "XLXSJGBXHDZB_22KZ");
            dicJDColumn.Add("屏蔽(%)", "XLXSJGBXHDZB_P");
            dicJDColumn.Add("辐照(%)", "XLXSJGBXHDZB_F");
            dicJDColumn.Add("本安(%)", "XLXSJGBXHDZB_IA");
            dicJDColumn.Add("62铠装(%)", "XLXSJGBXHDZB_62KZ");
            dicJDColumn.Add("材料成本加点", "XLXSJGBXHDZB_CLCBYSJDZ");

            // Each fixed column must carry exactly the expected title at its position; the first
            // mismatch throws with the found title and the expected one.
            foreach (var item in dicColumn)
            {
                //判断模板列标题是否正确
                if (!ds.Tables[0].Columns[CMISproConvert.StrToInt(item.Key.Trim())].ColumnName.Trim().Equals(item.Value.Trim()))
                {
                    throw new Exception(string.Format("({0})列标题错误，该列为({1})", ds.Tables[0].Columns[CMISproConvert.StrToInt(item.Key.Trim())].ColumnName.Trim(), item.Value.Trim()));
                }
            }

            // Reads trailing headers left to right. A known title appends its mapped field name
            // with a leading comma. 计算方式 records JSFSIndex and stops, and 维护人 or 维护时间 also stop.
            // Any other title throws. Example: 型号(%), 防水(%), 计算方式 gives
            // ",XLXSJGBXHDZB_XLXHJD,XLXSJGBXHDZB_FSJD".
            if (ds.Tables[0].Columns.Count > hasZHJDIndex)
            {
                for (int i = hasZHJDIndex; i < ds.Tables[0].Columns.Count; i++)
                {
                    //判断各加点是否正确
                    if (!dicJDColumn.ContainsKey(ds.Tables[0].Columns[i].ColumnName.Trim()))
                    {
                        if (ds.Tables[0].Columns[i].ColumnName.Trim() == "计算方式")
                        {
                            JSFSIndex = i;
                            break;
                        }
                        else if (ds.Tables[0].Columns[i].ColumnName.Trim() == "维护人" || ds.Tables[0].Columns[i].ColumnName.Trim() == "维护时间")
                        {
                            break;
                        }
                        else
                        {
                            throw new Exception(string.Format("({0})列标题错误)", ds.Tables[0].Columns[i].ColumnName.Trim()));
                        }
                    }
                    sJDfields += "," + dicJDColumn[ds.Tables[0].Columns[i].ColumnName.Trim()];
                }
            }
        }
        /// <summary>
        /// 读取价格表WJ
        /// </summary>
        /// <param name="sPath"></param>
        /// <returns></returns>
        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string sDRXXMessage = "";

            // The reader reports problems through sDRXXMessage instead of throwing. Any non-empty
            // message is turned into one generic exception, and the reader's own text is not
            // passed on.
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref sDRXXMessage);
            if (!sDRXXMessage.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！");
            }
        }

        /// <summary>
        /// Returns the DefaultCalcMode from the configuration for this page's UMID, or "JD" when
        /// that setting is empty.
        /// </summary>
        private string GetJSFS()
        {
            //默认加点
            string strResult = "JD";
            BidFormConfig xBJBXX = XLBJDUtils.GetQuotationConfig(100860038);
            if (!string.IsNullOrEmpty(xBJBXX.DefaultCalcMode))
                strResult = xBJBXX.DefaultCalcMode;

            return strResult;
        }

        /// <summary>
        /// Matches by substring in the fixed order 01, JD, KD, KH, so a cell containing both "01"
        /// and "JD" yields "01". No match returns "", which makes InsertDRJL fall back to the
        /// default.
        /// </summary>
        private string GetJSFS(string sJSFS)
        {
            if (sJSFS.Contains("01"))
                return "01";
            else if (sJSFS.Contains("JD"))
                return "JD";
            else if (sJSFS.Contains("KD"))
                return "KD";
            else if (sJSFS.Contains("KH"))
                return "KH";
            else return "";
        }

        //判断型号是否存在
        private bool ExistedXHID(string sXHID)
        {
            // Single quotes are doubled before the value is placed in the literal. Rows whose
            // XLXHB_TYBZ is 'Y' count as missing, and a NULL flag counts as 'N'.
            string sql = string.Format(@"select top 1 XLXHB_XLXHID from XLXHB where isnull(XLXHB_TYBZ,'N')<>'Y' and XLXHB_XLXHID ='{0}'", sXHID.Replace("'", "''"));

            return CMISproDataBase.ExistsRecord("DBERP", sql);
        }

        //判断电压等级是否存在
        private bool ExistedDYDJID(string sDYDJID)
        {
            // Same pattern as ExistedXHID, against XLDYDJB and its XLDYDJB_TYBZ flag.
            string sql = string.Format(@"select top 1 XLDYDJB_DYDJID from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' and XLDYDJB_DYDJID ='{0}'", sDYDJID.Replace("'", "''"));

            return CMISproDataBase.ExistsRecord("DBERP", sql);
        }
    }


}
