/*
 * Runs a dialog page that imports an Excel sheet of prices into the detail lines of one quote.
 * btnQD_Click reads the uploaded temporary file, checks its header row with ExcelColumnValid, and
 * then calls UpdateJGBBJ. UpdateJGBBJ writes each sheet row into XLXSBJDMX, collects the affected
 * line numbers and hands them to the XLBJDUtils recalculation helpers. All of this runs inside one
 * DBERP transaction, so any exception undoes every row. The quote ID and the mode flag WGCPTZBZ
 * are read from page parameters in Page_Load, which ASP.NET runs before the button click events,
 * so both are set whenever a handler uses them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;

using BraraRia.N_MODEL.Page;
using BraraRia.N_MISPROAS;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_CONTROL;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Dialog card page. Every data change it makes is scoped to the single quote whose ID arrives
    /// in the BJDID page parameter.
    /// </summary>
    public class XLBJD_WGCPBJDRInfo : SingleCardBase
    {
        protected Table tbl1;
        /// <summary>
        /// Confirm button; its click runs the whole import.
        /// </summary>
        protected gtToolButton btnQD;
        /// <summary>
        /// Cancel button; it closes the dialog and writes nothing.
        /// </summary>
        protected gtToolButton btnQX;
        protected gtLabel lblWJ;
        /// <summary>
        /// Upload control. Page_Load makes it save the file as a temporary file, and btnQD_Click
        /// reads that file's FilePath.
        /// </summary>
        protected gtAsyncFileUpload fupdPost;
        protected gtLabel GtLabel1;
        protected Label lblTitle;
        protected HiddenField txtBJDID;

        /// <summary>
        /// Registered as the base class's current entity in Page_Load.
        /// </summary>
        private XLBJD_WGCPCLCB_DREntity entity = new XLBJD_WGCPCLCB_DREntity();
        /// <summary>
        /// Set on every load from the BJDID parameter. It is bound into every UPDATE and SELECT
        /// below, so only that quote's lines change.
        /// </summary>
        private String sBJDID = "";
        /// <summary>
        /// Mode flag from the WGCPTZBZ parameter. Only the exact value "N" takes the
        /// non-purchased-product path. Any other value, including empty, takes the
        /// purchased-product path, which only touches lines flagged XLXSBJDMX_WGCPBZ = 'Y'.
        /// </summary>
        private String sWGCPTZBZ = "";

        /// <summary>
        /// 获取当前绑定的主master
        /// </summary>
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            base.UMID = 100860000;  
            this.UMName = "线缆销售报价单";

            // The master and entity are assigned to the base class before base.InitPage is called
            // further down.
            base.CurMaster = Master;
            base.CurEntity = this.entity;
            
            PageHeight = 180;
            PageWidth = 420;
            // Every standard card toolbar button is turned off, so the confirm and cancel buttons
            // are the page's only actions.
            Master.EnableAttachBtn = false;
            Master.EnableCancelBtn = false;
            Master.EnableCopyBtn = false;
            Master.EnableDeleteBtn = false;
            Master.EnableEditBtn = false;
            Master.EnableInsertBtn = false;
            Master.EnablePrintBtn = false;
            Master.EnableRefreshBtn = false;
            Master.EnableSaveBtn = false;

            this.fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.Temp;
            
            // The allowed file types follow the reader that btnQD_Click picks on the same check.
            // x86 uses XLBJDUtils.ReadFromExcelFile and accepts only XLS. Other builds use
            // TExcelData and also accept XLSX.
            if (AppRuntime.BitType == AppBitType.X86)
            {
                this.fupdPost.Filter = "XLS";
            }
            else
            {
                this.fupdPost.Filter = "XLS,XLSX";
            }

            base.InitPage();

            // Read on postbacks too, so the click handlers see the quote ID and the mode flag.
            this.sBJDID = this.PageParam.GetRTrimString("BJDID");
            this.sWGCPTZBZ = this.PageParam.GetRTrimString("WGCPTZBZ");

        }

        protected void btnQD_Click(object sender, EventArgs e)
        {
            // With no uploaded file, this branch only shows a message and opens no transaction.
            if (this.fupdPost.FilePath.Equals(""))
            {
                this.ShowMessage("请选择需要导入的文件！");
            }
            else
            {
                // One database object carries the transaction through both helpers. One SqlBuilder
                // is reused for every statement, and each use clears it first.
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder SQL = new SqlBuilder(dberp);
                DataSet dsExcel = new DataSet();
                
                try
                {
                    this.lblTitle.Text = "正在导入数据，请稍后...";

                    // The transaction also covers reading and header validation. A bad header or a
                    // failure on any row rolls back the updates already made for earlier rows.
                    dberp.BeginTrans();

                    //读取数据到DataSet
                    if (AppRuntime.BitType == AppBitType.X86)
                    {
                        dsExcel = XLBJDUtils.ReadFromExcelFile(this.fupdPost.FilePath, 0, "");
                    }
                    else
                    {
                        this.ReadWJ(this.fupdPost.FilePath, ref dsExcel);
                    }

                    //数据栏目验证
                    this.ExcelColumnValid(dsExcel);

                    //根据EXCEL更新表价
                    this.UpdateJGBBJ(dberp, SQL, dsExcel);

                    // Commits only after every row and all the follow-up recalculation have
                    // succeeded.
                    dberp.CommitTrans();

                    // Uses the same WGCPTZBZ test as UpdateJGBBJ to choose the success message.
                    if (this.sWGCPTZBZ == "N")
                        this.ShowMessage("已完成无表价产品表价的更新！");
                    else
                        this.ShowMessage("已完成外购产品表价的更新！");

                    // The refresh must be triggered before the close. It clicks the owner window's
                    // button whose client ID came in btnRefreshCID, then closes this dialog.
                    // Execute emits both steps as one script.
                    DialogOperationScript dos = new DialogOperationScript(this);
                    dos.ClickOwnerButton(this.PageParam.GetRTrimString("btnRefreshCID"));
                    dos.CloseSelf();
                    dos.Execute();
                }
                catch (Exception ex)
                {
                    // Any exception, including a header mismatch or a read error, clears the
                    // progress text, rolls back and shows the exception message.
                    this.lblTitle.Text = "";
                    dberp.RollbackTrans();
                    this.ShowMessage(ex.Message);
                }
            }
        }

        protected void btnQX_Click(object sender, EventArgs e)
        {
            this.CloseWindow();
        }

        /// <summary>
        /// 根据照EXCEL更新报价人员录入的表价
        /// </summary>
        private void UpdateJGBBJ(TDatabase dberp, SqlBuilder SQL, DataSet ds)
        {
            // Per-row holders. Each pass of the loop below overwrites them. dXH keeps its value
            // only when the sheet has no 序号 column, in which case it stays 0.
            String sXLXHID = "";
            String sXLGGID = "";
            String sXLBZID = "";
            String sDYDJID = "";
            String sJLDW = "";
            String sXLYSID = "";
            String sBJSL = "";
            String sJGBBJ = "";
            String sBZ = "";
            Double dXH = 0;
            String sBJDXDisplay = "";
            // Rounding digits come from option BJU002, default 5 when it is empty, clamped to
            // 0..8. Examples: "12" becomes 8, and "-1" becomes 0.
            Int32 iXSWS = (String.IsNullOrEmpty(this.GetOption("BJU002")) == true) ? 5 : CMISproConvert.StrToInt(this.GetOption("BJU002"));

            if (iXSWS < 0) iXSWS = 0;
            if (iXSWS > 8) iXSWS = 8;

            String sBJFLID = this.PageParam.GetRTrimString("BJFLID");
            String sCPBJMRXSWS = this.PageParam.GetRTrimString("CPBJMRXSWS");
            String sJCLLX = this.PageParam.GetRTrimString("JCLLX");
            String sLJJCLLX = this.PageParam.GetRTrimString("LJJCLLX");

            // Captured once before the loop. Every "N"-mode update stamps it into XLXSBJDMX_WHSJ,
            // and the later SELECT filters on that exact value to find the lines this run touched.
            DateTime dWHSJCondition = MISproUtils.GetServerTime();

            // Parameter bag for UpdateBjdDetailCosts; it is cleared and refilled for each row that
            // gets recalculated.
            Dictionary<String, String> XLGGTHB = new Dictionary<String, String>();

            #region 计算概算表预算单参数
            // Declared once and passed by ref into UpdateBjdDetailCosts. Their values after that
            // call are what the cost update writes.
            Double fZHZLZL = 0, fZHJJZJ = 0, fZHZLCB = 0, fZHSLCB = 0, fZHZJ = 0;
            Int32 i = 0;
            #endregion

            for (i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                //获取EXCEL中的值
                sXLXHID = ds.Tables[0].Rows[i]["型号"].ToString().Trim();
                sXLGGID = ds.Tables[0].Rows[i]["规格"].ToString().Trim();
                // Keeps only the text before the first '|': "A|B" becomes "A", and a value without
                // '|' is kept whole. The colour column at 187 gets the same treatment.
                sXLBZID = ds.Tables[0].Rows[i]["标准"].ToString().Trim().Split('|')[0];
                sDYDJID = ds.Tables[0].Rows[i]["电压等级"].ToString().Trim();
                sJLDW = ds.Tables[0].Rows[i]["计量单位"].ToString().Trim();
                sXLYSID = ds.Tables[0].Rows[i]["颜色"].ToString().Trim().Split('|')[0];
                // The quantity is not written directly. It goes to the recalculation as a string.
                sBJSL = ds.Tables[0].Rows[i]["报价数量"].ToString().Trim();
                sJGBBJ = ds.Tables[0].Rows[i]["表价"].ToString().Trim();
                sBZ = ds.Tables[0].Rows[i]["备注"].ToString().Trim();
                // 序号 is optional and not among the validated headers. A nonzero value matches a
                // line by its number. A missing or zero value matches by the six attribute
                // columns, which can hit several lines.
                if (ds.Tables[0].Columns.Contains("序号"))
                    dXH = CMISproConvert.StrToFloat(ds.Tables[0].Rows[i]["序号"].ToString().Trim());

                //只更新未填表价栏的记录
                SQL.Clear();

                if (this.sWGCPTZBZ == "N")
                {
                    // Attribute match: every line of this quote with the same model, spec,
                    // standard, voltage level, unit and colour gets the price.
                    if (dXH == 0)
                    {
                        #region 非外购产品通知表价
                        SQL.Add("update XLXSBJDMX set XLXSBJDMX_JGBBJ =:pJGBBJ, XLXSBJDMX_JGBBJTZ = 'Y', XLXSBJDMX_JGBBJGXSJ = :pJGBBJGXSJ,XLXSBJDMX_BZ = XLXSBJDMX_BZ||:pBZ,XLXSBJDMX_BJLY='SSJGBBJ' ");
                        SQL.Add(",XLXSBJDMX_WHR=:pWHR,XLXSBJDMX_WHRID=:pWHRID,XLXSBJDMX_WHSJ=:tWHSJCondition ");
                        SQL.Add("where 1=1 ");
                        SQL.Add(" and XLXSBJDMX_XLXHID =:pXLXHID ");
                        SQL.Add(" and XLXSBJDMX_XLGGID =:pXLGGID ");
                        SQL.Add(" and XLXSBJDMX_XLBZID =:pXLBZID ");
                        SQL.Add(" and XLXSBJDMX_DYDJID =:pDYDJID ");
                        SQL.Add(" and XLXSBJDMX_JLDW =:pJLDW ");
                        SQL.Add(" and XLXSBJDMX_XLYSID =:pXLYSID ");

                        SQL.ParamByName("pXLXHID").Value = sXLXHID;
                        SQL.ParamByName("pXLGGID").Value = sXLGGID;
                        SQL.ParamByName("pXLBZID").Value = sXLBZID;
                        SQL.ParamByName("pDYDJID").Value = XLBJDUtils.FetEmptyStr(sDYDJID);
                        SQL.ParamByName("pJLDW").Value = sJLDW;
                        SQL.ParamByName("pXLYSID").Value = sXLYSID;
                        #endregion
                    }
                    else
                    {
                        #region 非外购产品通知表价，通过序号
                        // The line-number match also overwrites the line's model, spec, standard
                        // and voltage IDs with the sheet's values.
                        SQL.Add("update XLXSBJDMX set XLXSBJDMX_JGBBJ =:pJGBBJ, XLXSBJDMX_JGBBJTZ = 'Y', XLXSBJDMX_JGBBJGXSJ = :pJGBBJGXSJ,XLXSBJDMX_BZ = XLXSBJDMX_BZ||:pBZ,XLXSBJDMX_BJLY='SSJGBBJ' ");
                        SQL.Add(",XLXSBJDMX_WHR=:pWHR,XLXSBJDMX_WHRID=:pWHRID,XLXSBJDMX_WHSJ=:tWHSJCondition ");
                        SQL.Add(",XLXSBJDMX_XLXHID =:pXLXHID,XLXSBJDMX_XLGGID =:pXLGGID,XLXSBJDMX_XLBZID =:pXLBZID,XLXSBJDMX_DYDJID =:pDYDJID ");
                        SQL.Add("where 1=1 ");
                        SQL.Add(" and XLXSBJDMX_XH=:pXH");

                        SQL.ParamByName("pXH").Value = dXH;
                        SQL.ParamByName("pXLXHID").Value = sXLXHID;
                        SQL.ParamByName("pXLGGID").Value = sXLGGID;
                        SQL.ParamByName("pXLBZID").Value = sXLBZID;
                        SQL.ParamByName("pDYDJID").Value = XLBJDUtils.FetEmptyStr(sDYDJID);
                        #endregion
                    }

                    // Both branches get these guards. A line changes only if its price is still 0
                    // and it has no XLXSBJYLZDMX record for this quote and line number. Lines
                    // priced by an earlier import are therefore skipped when the same file is
                    // imported again.
                    SQL.Add(" and XLXSBJDMX_JGBBJ = 0 ");
                    SQL.Add(" and  not exists (select 1 from XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH where XLXSBJYLZD_BJDID = XLXSBJDMX_BJDID and XLXSBJYLZDMX_BJDXH = XLXSBJDMX_XH ) ");
                    SQL.Add(" and XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID ");

                    // The price is parsed with StrToFloat. The remark is appended to the existing
                    // XLXSBJDMX_BZ text with ||, not replacing it.
                    SQL.ParamByName("pJGBBJ").Value = CMISproConvert.StrToFloat(sJGBBJ);
                    SQL.ParamByName("pJGBBJGXSJ").Value = MISproUtils.GetServerTime();
                    SQL.ParamByName("pBZ").Value = sBZ;
                    // Maintainer name and ID come from the session. They are set only in "N" mode.
                    SQL.ParamByName("pWHR").Value = this.tSession.UserName;
                    SQL.ParamByName("pWHRID").Value = this.tSession.UserId;
                    SQL.ParamByName("tWHSJCondition").Value = dWHSJCondition;
                    SQL.ParamByName("XLXSBJDMX_BJDID").Value = this.sBJDID;

                    dberp.ExecSQL(SQL);

                    #region 重新计算明细成本等信息
                    if (CMISproConvert.StrToFloat(sJGBBJ) == 0 && dXH > 0)
                    {
                        XLGGTHB.Clear();
                        // The values are raw strings taken from the row, page parameters and
                        // options, and they are read by UpdateBjdDetailCosts.
                        XLGGTHB.Add("sXH", dXH.ToString());
                        XLGGTHB.Add("fBJSL", sBJSL);
                        XLGGTHB.Add("sJLDW", sJLDW);
                        XLGGTHB.Add("iXSWS", iXSWS.ToString().Trim());
                        XLGGTHB.Add("sXSQYID", this.PageParam.GetRTrimString("XSQYID"));
                        XLGGTHB.Add("sBJFLID", this.PageParam.GetRTrimString("BJFLID"));
                        XLGGTHB.Add("sJGBID", this.PageParam.GetRTrimString("JGBID"));
                        XLGGTHB.Add("sBJDHQLY", this.PageParam.GetRTrimString("BJDHQLY"));
                        XLGGTHB.Add("sBJRQ", this.PageParam.GetRTrimString("BJRQ"));
                        XLGGTHB.Add("sJGBIDS", this.PageParam.GetRTrimString("JGBIDS"));
                        XLGGTHB.Add("fJZBJHS", this.PageParam.GetRTrimString("HSBZ"));
                        XLGGTHB.Add("sLJJCLLX", this.PageParam.GetRTrimString("LJJCLLX"));
                        XLGGTHB.Add("sJCLLX", this.PageParam.GetRTrimString("JCLLX"));
                        XLGGTHB.Add("sBJLY", this.PageParam.GetRTrimString("BJLY"));
                        XLGGTHB.Add("sJSBLFS", this.PageParam.GetRTrimString("JSBLFS"));
                        XLGGTHB.Add("sTZCLHQ", this.PageParam.GetRTrimString("TZCLHQ"));
                        XLGGTHB.Add("sJGCIDS", this.PageParam.GetRTrimString("JGCIDS"));
                        XLGGTHB.Add("sJGBTJYS", this.PageParam.GetRTrimString("JGBTJYS"));
                        XLGGTHB.Add("sTBJCLID", this.PageParam.GetRTrimString("TBJCLID"));
                        XLGGTHB.Add("sLBJCLID", this.PageParam.GetRTrimString("LBJCLID"));
                        XLGGTHB.Add("sTJ", this.PageParam.GetRTrimString("TJ"));
                        XLGGTHB.Add("sLJ", this.PageParam.GetRTrimString("LJ"));
                        XLGGTHB.Add("sBJU003", this.GetOption("BJU003"));
                        XLGGTHB.Add("sBJU018", this.GetOption("BJU018"));

                        // Both flags start as "N" and may be changed by the helper through ref.
                        // They are then written to XLXSBJDMX_WGCPBZ and XLXSBJDMX_JGFBZ.
                        String sWGCPBZ = "N", sJGFBZ = "N";
                        Dictionary<String, Double> XLGGJGS = new Dictionary<String, Double>();

                        XLBJDUtils.UpdateBjdDetailCosts(dberp, SQL, this.sBJDID, sXLXHID, sXLGGID, sXLBZID, sDYDJID,
                            XLGGTHB, ref fZHZJ, ref fZHJJZJ, ref fZHSLCB, ref fZHZLCB, ref fZHZLZL, ref XLGGJGS,
                            ref sWGCPBZ, ref sJGFBZ);

                        #region 更新预算单加价验证参数
                        // Runs only if the helper filled XLGGJGS. Once the dictionary is nonempty,
                        // this block reads keys JZ01 to JZ10 directly, so all ten must be present.
                        if (XLGGJGS.Count > 0)
                        {
                            SQL.Clear();
                            SQL.Add("update XLXSBJDJJYZ set XLXSBJDJJYZ_YZZ01=:pYZZ01,XLXSBJDJJYZ_YZZ02=:pYZZ02,XLXSBJDJJYZ_YZZ03=:pYZZ03,XLXSBJDJJYZ_YZZ04=:pYZZ04,XLXSBJDJJYZ_YZZ05=:pYZZ05,");
                            SQL.Add("                       XLXSBJDJJYZ_YZZ06=:pYZZ06,XLXSBJDJJYZ_YZZ07=:pYZZ07,XLXSBJDJJYZ_YZZ08=:pYZZ08,XLXSBJDJJYZ_YZZ09=:pYZZ09,XLXSBJDJJYZ_YZZ10=:pYZZ10 ");
                            SQL.Add(" where XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH=:pBJDXH");

                            SQL.ParamByName("pBJDID").Value = this.sBJDID;
                            SQL.ParamByName("pBJDXH").Value = dXH;
                            SQL.ParamByName("pYZZ01").Value = XLGGJGS["JZ01"];
                            SQL.ParamByName("pYZZ02").Value = XLGGJGS["JZ02"];
                            SQL.ParamByName("pYZZ03").Value = XLGGJGS["JZ03"];
                            SQL.ParamByName("pYZZ04").Value = XLGGJGS["JZ04"];
                            SQL.ParamByName("pYZZ05").Value = XLGGJGS["JZ05"];
                            SQL.ParamByName("pYZZ06").Value = XLGGJGS["JZ06"];
                            SQL.ParamByName("pYZZ07").Value = XLGGJGS["JZ07"];
                            SQL.ParamByName("pYZZ08").Value = XLGGJGS["JZ08"];
                            SQL.ParamByName("pYZZ09").Value = XLGGJGS["JZ09"];
                            SQL.ParamByName("pYZZ10").Value = XLGGJGS["JZ10"];

                            dberp.ExecSQL(SQL);
                        }
                        #endregion 更新预算单加价验证参数

                        #region 保存各项分值计算结果
                        // Stores the computed totals with XLXSBJDMX_JGBBJTZ = 'N', unlike the 'Y'
                        // set by direct sheet prices. It repeats the zero-price and no-record
                        // guards.
                        SQL.Clear();
                        SQL.Add("update XLXSBJDMX set ");
                        SQL.Add("   XLXSBJDMX_JGBBJ = :pJGBBJ, ");
                        SQL.Add("   XLXSBJDMX_JGBBJTZ = 'N', ");
                        SQL.Add("   XLXSBJDMX_JGBBJGXSJ=:pJGBBJGXSJ,");
                        SQL.Add("   XLXSBJDMX_JGBJJ = :pJGBJJ, ");
                        SQL.Add("   XLXSBJDMX_CLCB = :pCLCB, ");
                        SQL.Add("   XLXSBJDMX_BJDHQCLCB = :pBJDHQCLCB, ");
                        SQL.Add("   XLXSBJDMX_BJDHQCLCBTZ = 'N', ");
                        SQL.Add("   XLXSBJDMX_WGCPBZ = :pWGCPBZ, ");
                        SQL.Add("   XLXSBJDMX_JGFBZ = :pJGBZ, ");
                        SQL.Add("   XLXSBJDMX_CLZL = :pCLZL ");
                        SQL.Add(" where 1=1 ");
                        SQL.Add("   and XLXSBJDMX_BJDID = :pBJDID ");
                        SQL.Add("   and XLXSBJDMX_XH = :pXH ");
                        SQL.Add("   and XLXSBJDMX_JGBBJ = 0 ");
                        SQL.Add("   and not exists (select 1 from XLXSBJYLZDMX left join XLXSBJYLZD on XLXSBJYLZD_SQDH = XLXSBJYLZDMX_SQDH where XLXSBJYLZD_BJDID = XLXSBJDMX_BJDID and XLXSBJYLZDMX_BJDXH = XLXSBJDMX_XH ) ");

                        SQL.ParamByName("pJGBBJ").Value = fZHZJ;
                        SQL.ParamByName("pJGBBJGXSJ").Value = MISproUtils.GetServerTime();
                        SQL.ParamByName("pJGBJJ").Value = fZHJJZJ;
                        SQL.ParamByName("pCLCB").Value = fZHSLCB;
                        SQL.ParamByName("pBJDHQCLCB").Value = fZHZLCB;
                        SQL.ParamByName("pCLZL").Value = fZHZLZL;
                        SQL.ParamByName("pWGCPBZ").Value = sWGCPBZ;
                        SQL.ParamByName("pJGBZ").Value = sJGFBZ;
                        SQL.ParamByName("pBJDID").Value = this.sBJDID;
                        SQL.ParamByName("pXH").Value = dXH;

                        dberp.ExecSQL(SQL);
                        #endregion 保存各项分值计算结果
                    }
                    #endregion
                }
                else
                {
                    #region 外购产品通知表价，通过表价调整记录ID
                    // Purchased-product path. It sets price, flag, time, remark and source, but
                    // not the maintainer fields or WHSJ, and never recalculates costs.
                    SQL.Clear();
                    SQL.Add("update XLXSBJDMX set XLXSBJDMX_JGBBJ =:pJGBBJ, XLXSBJDMX_JGBBJTZ = 'Y', XLXSBJDMX_JGBBJGXSJ = :pJGBBJGXSJ,XLXSBJDMX_BZ = XLXSBJDMX_BZ||:pBZ,XLXSBJDMX_BJLY='SSJGBBJ' ");
                    SQL.Add("where 1=1 ");
                    if (dXH == 0)
                    {
                        SQL.Add(" and XLXSBJDMX_XLXHID =:pXLXHID ");
                        SQL.Add(" and XLXSBJDMX_XLGGID =:pXLGGID ");
                        SQL.Add(" and XLXSBJDMX_XLBZID =:pXLBZID ");
                        SQL.Add(" and XLXSBJDMX_DYDJID =:pDYDJID ");
                        SQL.Add(" and XLXSBJDMX_JLDW =:pJLDW ");
                        SQL.Add(" and XLXSBJDMX_XLYSID =:pXLYSID ");

                        SQL.ParamByName("pXLXHID").Value = sXLXHID;
                        SQL.ParamByName("pXLGGID").Value = sXLGGID;
                        SQL.ParamByName("pXLBZID").Value = sXLBZID;
                        SQL.ParamByName("pDYDJID").Value = XLBJDUtils.FetEmptyStr(sDYDJID);
                        SQL.ParamByName("pJLDW").Value = sJLDW;
                        SQL.ParamByName("pXLYSID").Value = sXLYSID;
                    }
                    else
                    {
                        SQL.Add(" and XLXSBJDMX_XH=:pXH");

                        SQL.ParamByName("pXH").Value = dXH;
                    }
                    // isnull counts a null flag as 'N', so only lines explicitly flagged 'Y'
                    // change.
                    SQL.Add(" and isnull(XLXSBJDMX_WGCPBZ,'N') = 'Y' ");
                    SQL.Add(" and XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID ");

                    SQL.ParamByName("pJGBBJ").Value = CMISproConvert.StrToFloat(sJGBBJ);
                    SQL.ParamByName("pJGBBJGXSJ").Value = MISproUtils.GetServerTime();
                    SQL.ParamByName("pBZ").Value = sBZ;
                    SQL.ParamByName("XLXSBJDMX_BJDID").Value = this.sBJDID;

                    dberp.ExecSQL(SQL);
                    #endregion
                }
            }

            #region 更新线缆规格通用表，交由批量接口处理
            // Runs once after all rows, on the whole quote.
            XLBJDUtils.SyncSpecHistoryByQuoteDetail(dberp, this.tSession, this.sBJDID);
            #endregion

            #region 更新材料结构表

            // Lines to recalculate. In "N" mode these are lines whose WHSJ equals this run's
            // timestamp. Otherwise they are all purchased-product lines of the quote, whether or
            // not a row changed them.
            SQL.Clear();
            SQL.Add("select XLXSBJDMX_XH from XLXSBJDMX ");
            SQL.Add(" where 1=1 ");
            SQL.Add(" and XLXSBJDMX_BJDID = :XLXSBJDMX_BJDID ");
            if (this.sWGCPTZBZ == "N")
                SQL.Add(" and XLXSBJDMX_WHSJ=:tWHSJCondition");
            else
                SQL.Add(" and isnull(XLXSBJDMX_WGCPBZ,'N') = 'Y' ");
            if (this.sWGCPTZBZ == "N")
                SQL.ParamByName("tWHSJCondition").Value = dWHSJCondition;
            SQL.ParamByName("XLXSBJDMX_BJDID").Value = this.sBJDID;

            DataSet dsMX = dberp.OpenDataSet(SQL);

            // Builds ",1,4" and then trims the commas, giving "1,4". An empty list skips all
            // recalculation below.
            for (i = 0; i < dsMX.Tables[0].Rows.Count; i++)
            {
                sBJDXDisplay = sBJDXDisplay + "," + dsMX.Tables[0].Rows[i]["XLXSBJDMX_XH"].ToString().Trim();
            }
            sBJDXDisplay = sBJDXDisplay.TrimStart(',').TrimEnd(',');

            //将修改值写入明细表
            if (!sBJDXDisplay.Equals(""))
            {
                // Only "N" mode passes the extra arguments, including the run timestamp.
                if (this.sWGCPTZBZ == "N")
                    XLBJDUtils.UpdateBJDMX(dberp, SQL, sBJFLID, this.sBJDID, iXSWS, sJCLLX, sLJJCLLX, sCPBJMRXSWS, sBJDXDisplay, 0, false, false, false, "", dWHSJCondition);
                else
                    XLBJDUtils.UpdateBJDMX(dberp, SQL, sBJFLID, this.sBJDID, iXSWS, sJCLLX, sLJJCLLX, sCPBJMRXSWS, sBJDXDisplay, 0);
                // These two helpers get the raw BJU002 option, not the clamped iXSWS.
                XLBJDUtils.UpdateZDXJGS(this.sBJDID, sBJFLID, this.GetOption("BJU002"));
                XLBJDUtils.UpdateJSJGS(this.sBJDID, sBJFLID, this.GetOption("BJU002"));

                #region 更新预算单信息
                // The quote header is updated last, from page parameters, after all the line
                // recalculations.
                XLBJDUtils.UpdateXLXSBJD(dberp, SQL, this.sBJDID, sJCLLX, sLJJCLLX,
                    this.PageParam.GetRTrimString("ZDXJJCLLX"), this.PageParam.GetRTrimString("JYF"),
                    this.PageParam.GetRTrimString("YSJDID"), this.PageParam.GetRTrimString("GYSID"),
                    this.PageParam.GetRTrimString("YFWLID"), this.PageParam.GetRTrimString("BJHYF"));
                #endregion 更新预算单信息
            }
            #endregion
        }

        #region 验证读取文件栏目格式是否一致
        /// <summary>
        /// Compares the first eleven columns by position with the expected headers, both trimmed
        /// and in order. Columns after the eleventh are not checked. A mismatch raises an error
        /// naming the sheet's header, which makes btnQD_Click roll back.
        /// </summary>
        private void ExcelColumnValid(DataSet ds)
        {
            // The keys are column positions as strings, looked up with i.ToString().
            Dictionary<String, String> sTemp = new Dictionary<String, String>();
            sTemp.Add("0", "显示顺序");
            sTemp.Add("1", "型号");
            sTemp.Add("2", "规格");
            sTemp.Add("3", "标准");
            sTemp.Add("4", "电压等级");
            sTemp.Add("5", "计量单位");
            sTemp.Add("6", "颜色");
            sTemp.Add("7", "报价产品");
            sTemp.Add("8", "报价数量");
            sTemp.Add("9", "表价");
            sTemp.Add("10", "备注");
            for (Int32 i = 0; i < sTemp.Count; i++)
            {
                try
                {
                    // Columns[i] also throws if the sheet has fewer than eleven columns.
                    if (!ds.Tables[0].Columns[i].ColumnName.Trim().Equals(sTemp[i.ToString()].Trim()))
                    {
                        throw new Exception("栏目[" + ds.Tables[0].Columns[i].ColumnName + "]与导入文件要求的栏目格式不一致！");
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            
        }
        #endregion

        #region 读取文件
        /// <summary>
        /// 读取文件到Data
        /// </summary>
        /// <param name="aDataExcel">返回的EXCEL对应的数据集</param>
        private void ReadWJ(String sPath, ref DataSet aDataExcel)
        {
            // TExcelData reports a failure through sErrMsg. A non-empty message is turned into an
            // exception, so the caller rolls back and shows it.
            String sErrMsg = "";
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref sErrMsg);
            if (!sErrMsg.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！具体原因：" + sErrMsg);
            }
        }

        /// <summary>
        /// 读取列数据
        /// </summary>
        /// <param name="Row">记录</param>
        /// <param name="ColumnIndex">列号</param>
        /// <returns>返回列值</returns>
        private String sGetCellTest(DataRow Row, Int32 ColumnIndex)
        {
            // Returns the trimmed cell text with "\r\n" and "\n" removed: "a\r\nb" becomes "ab". A
            // lone "\r" is kept.
            return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }
        #endregion
    }
}
