/*
 * Imports a spreadsheet of material prices into dated price rows, all inside one database
 * transaction, and then updates the prices of materials and items that are derived from each
 * imported material. Page_Load sets up the dialog and the upload filter. btnQD_Click reads the
 * uploaded file with a reader that depends on the process bitness, checks the header with
 * ExcelColumnValid, and passes the first table to InsertMX; any exception rolls back every row
 * written so far. InsertMX reads option BJU013 once to choose the column layout (0, 1 or 2), calls
 * BJCLXX for each material's rate and source prices, and derives tax-inclusive and tax-exclusive
 * figures. It then updates or inserts today's XLXSCLHQ row, repeats this for materials whose
 * XLXSBJCL_JGYBJCLID names the imported one, and passes the prices on to SetWLHQ for their
 * XLXSWLHQ rows. One SqlBuilder is cleared and reused for every statement, so each statement has
 * to set all of its own parameters after Clear.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPROAS;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL.Page;
using BraraRia.N_MODEL.EntityModel;
using BraraRia.N_PUBLIC;
using BraraRia.CableSalesQuote;
using BraraRia.N_PUBLIC2;

namespace BraraRia.CableSalesQuote
{
    public partial class CLHQ_DRInfo : SingleCardBase
    {
        /// <summary>
        /// Handed to the base class as CurEntity on every load; the import itself never reads or
        /// writes it.
        /// </summary>
        private BidMaterial entity = new BidMaterial();

        #region 返回当前配置页面
        /// <summary>
        /// 返回当前配置页面
        /// </summary>
        public MasterSingleCard Master
        {
            // Casts the page's master to MasterSingleCard; if the page runs under any other master
            // type, this cast throws InvalidCastException.
            get { return (MasterSingleCard)((Page)this).Master; }
        }
        #endregion 返回当前配置页面

        #region 页面加载事件
        /// <summary>
        /// 页面加载
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // These settings are applied on every request, postbacks included, so the base class
            // sees the same identity, master and entity before InitPage runs.
            this.UMID = 100860003;
            this.UMName = "线缆销售报价材料行情";
            this.CurMaster = Master;
            this.CurEntity = this.entity;
            this.PageHeight = 400;
            this.PageWidth = 500;
            // All nine standard toolbar buttons of the master are switched off; the dialog works
            // only through its own import and cancel buttons.
            this.Master.EnableAttachBtn = false;
            this.Master.EnableCancelBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableInsertBtn = false;
            this.Master.EnablePrintBtn = false;
            this.Master.EnableRefreshBtn = false;
            this.Master.EnableSaveBtn = false;
            // The upload is kept as a temporary file, and btnQD_Click reads it back through
            // fupdPost.FilePath.
            fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.Temp;
            // A 32-bit process accepts XLS only, which matches the XLBJDUtils reader that
            // btnQD_Click uses for X86; any other bitness also accepts XLSX and reads the file
            // with TExcelData through ReadWJ.
            if (AppRuntime.BitType == AppBitType.X86)
                fupdPost.Filter = "XLS";
            else
                fupdPost.Filter = "XLS,XLSX";

            // InitPage runs on every request, but InitControls runs only on the first GET, because
            // it sets IncludeTaxCheck to checked and would otherwise overwrite the user's choice
            // on the import postback.
            this.InitPage();
            if (this.IsPostBack == false)
            {
                this.InitControls();
            }
        }
        #endregion 页面加载事件

        #region 确定
        /// <summary>
        /// 确定
        /// </summary>
        protected void btnQD_Click(object sender, EventArgs e)
        {
            // An empty path means nothing was uploaded, so the method shows a message and returns
            // before it opens a database or starts a transaction.
            if (fupdPost.FilePath.Equals(""))
            {
                ShowMessage("请选择需要导入的文件！");
                return;
            }

            // This database and builder are passed to InsertMX, which clears and reuses the same
            // builder for every statement it runs.
            TDatabase DBUSER = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(DBUSER);

            // Reading, header checks and all row writes share this try block, so a read failure, a
            // header mismatch or any SQL error rolls back every row already written in this
            // import.
            try
            {
                // The catch clears this text again, so a failed import does not leave the waiting
                // message on the page.
                lblTitle.Text = "正在导入数据，请稍后...";
                DBUSER.BeginTrans();

                // The empty DataSet is replaced by whichever reader runs; ReadWJ takes it by ref
                // and assigns the result of TExcelData.ReadExcel.
                DataSet ds = new DataSet();
                if (AppRuntime.BitType == AppBitType.X86)
                    ds = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, 0, "");
                else
                    this.ReadWJ(fupdPost.FilePath, ref ds);

                // The header is checked before any row is written; a mismatch throws into the
                // catch below.
                ExcelColumnValid(ds);

                // InsertMX reads only ds.Tables[0]; any other tables returned by the reader are
                // ignored.
                InsertMX(DBUSER, sSQL, ds);
                // The commit comes only after every row has been processed, so the import is all
                // or nothing.
                DBUSER.CommitTrans();

                // Without a callback control id, the user gets a success message and the window
                // closes. With one, the script writes "Y" into the opener's control of that id,
                // closes the dialog and is then emitted by Execute, so the opener can tell that an
                // import happened.
                if (PageParam.GetRTrimString("txtNeedCallBackCID").Equals(""))
                {
                    ShowMessage("导入成功！");
                    CloseWindow();
                }
                else
                {
                    var clientScript = new DialogOperationScript(this);
                    clientScript.SetOwnerControlValue(PageParam.GetRTrimString("txtNeedCallBackCID"), "Y");
                    clientScript.CloseSelf();
                    clientScript.Execute();
                }
            }
            catch (Exception ow)
            {
                // On any failure, the label is cleared, the whole transaction is rolled back and
                // the exception text is shown, so earlier rows of the same file are undone as
                // well.
                lblTitle.Text = "";
                DBUSER.RollbackTrans();
                ShowMessage(ow.Message);
            }
        }
        #endregion 确定

        #region 取消
        /// <summary>
        /// 取消按钮
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            // Closes the dialog without opening the database.
            CloseWindow();
        }
        #endregion 取消

        #region 插入明细数据
        private void InsertMX(TDatabase dberp, SqlBuilder sSQL, DataSet ds)
        {
            // Read once per import. "0" means columns 2, 3 and 4 hold material price, purchase
            // price and fee; "1" means material price and fee; "2" means purchase price and fee.
            // With any other value, all three prices stay 0, so every row is skipped by the zero
            // check below.
            string sParam = GetOption("BJU013").Trim();
            // These four are declared outside the loop, and each time they are refilled from the
            // existing XLXSCLHQ row just before AppendChangeRecord uses them.
            string sBDQK = "";
            string sBDR = tSession.UserName;
            string sHSJG = "";
            string sBDSJ = System.DateTime.Now.ToString().Trim();
            // Column 0 holds the material code; column 1, the name, is checked in the header but
            // never read here.
            foreach (DataRow Row in ds.Tables[0].Rows)
            {
                #region 导入数据逐行处理
                string sBJCLID = Row[0].ToString().Trim();

                sSQL.Clear();
                // A material whose XLXSBJCL_TYBZ is 'Y' is skipped without a message (a null flag
                // counts as 'N'), which matches point 8 of the on-page instructions.
                sSQL.Add(" select 1 from XLXSBJCL where XLXSBJCL_BJCLID = :pBJCLID and isnull(XLXSBJCL_TYBZ,'N') = 'Y' ");
                sSQL.ParamByName("pBJCLID").Value = sBJCLID;
                if (dberp.OpenDataSet(sSQL).Tables[0].Rows.Count > 0)
                {
                    continue;
                }

                sSQL.Clear();
                // A material whose XLXSBJCL_SFQR is 'N' or null is skipped as well. A code that
                // does not exist in XLXSBJCL passes both checks but is dropped after BJCLXX
                // returns bSuccess false.
                sSQL.Add(" select 1 from XLXSBJCL where XLXSBJCL_BJCLID = :pBJCLID and isnull(XLXSBJCL_SFQR,'N') = 'N' ");
                sSQL.ParamByName("pBJCLID").Value = sBJCLID;
                if (dberp.OpenDataSet(sSQL).Tables[0].Rows.Count > 0)
                {
                    continue;
                }


                bool bSuccess = false;
                double dZZSL = 0;
                double dYCLJG = 0;
                double dYCGJG = 0;
                bool bSFJGCL = false;
                double dYZZSL = 0;
                string sJGYBJCLID1 = string.Empty;
                // BJCLXX returns the material's rate and whether it has a source material. For
                // such materials it also returns the source's current material and purchase
                // prices, taken as tax-inclusive or tax-exclusive according to the checkbox, so
                // they share the basis of the file's figures.
                BJCLXX(sBJCLID, IncludeTaxCheck.Checked, ref bSuccess, ref dZZSL, ref bSFJGCL, ref dYCLJG, ref dYCGJG, ref dYZZSL, ref sJGYBJCLID1);
                if (!bSuccess)
                    continue;

                double dWLJG = 0;
                double dCGJG = 0;
                double dJGF = 0;
                // Each layout leaves unused figures at 0: layout 1 has no purchase column, so
                // dCGJG stays 0, and layout 2 has no material column, so dWLJG stays 0.
                if (sParam.Equals("0"))
                {
                    dWLJG = CMISproConvert.StrToFloat(Row[2].ToString().Trim());
                    dCGJG = CMISproConvert.StrToFloat(Row[3].ToString().Trim());
                    dJGF = CMISproConvert.StrToFloat(Row[4].ToString().Trim());
                }
                else if (sParam.Equals("1"))
                {
                    dWLJG = CMISproConvert.StrToFloat(Row[2].ToString().Trim());
                    dJGF = CMISproConvert.StrToFloat(Row[3].ToString().Trim());
                }
                else if (sParam.Equals("2"))
                {
                    dCGJG = CMISproConvert.StrToFloat(Row[2].ToString().Trim());
                    dJGF = CMISproConvert.StrToFloat(Row[3].ToString().Trim());
                }
                // A row is skipped when all three figures are 0 or either price is negative. A
                // negative fee on its own is allowed; for example, price 10 with fee -5 passes,
                // while price -1 is skipped.
                if ((dWLJG == 0 && dCGJG == 0 && dJGF == 0)
                    || (dWLJG < 0 || dCGJG < 0))
                    continue;

                // For materials with a source, a negative fee is accepted only if source price
                // plus fee stays at or above 0 for both prices. For example, a source price of 50
                // with a fee of -60 gives -10, and the row is skipped.
                if ((bSFJGCL && dYCLJG + dJGF < 0) || (bSFJGCL && dYCGJG + dJGF < 0))
                    continue;

                // The file's figures are rounded with NumberUtils.RoundX to BJCLPriceDecimal
                // places before anything is derived from them; the same count is shown in
                // instruction point 7.
                int iDec = XLBJDUtils.BJCLPriceDecimal;
                dWLJG = NumberUtils.RoundX(dWLJG, iDec);
                dCGJG = NumberUtils.RoundX(dCGJG, iDec);
                dJGF = NumberUtils.RoundX(dJGF, iDec);
                // The WS/HS pairs hold material price, purchase price and fee on both tax bases.
                // The pair ending in 1 holds the source material's price alone, and dJGBL stays 1
                // and is stored as XLXSCLHQ_JGBL1 for a material that has a source.
                double dWLHQWSJG = 0;
                double dWLHQWSCGJG = 0;
                double dWLHQWSJGF = 0;
                double dWLHQHSJG = 0;
                double dWLHQHSCGJG = 0;
                double dWLHQHSJGF = 0;
                double dWLHQWSJG1 = 0;
                double dWLHQHSJG1 = 0;
                double dJGBL = 1;
                // When checked, the file's figures and the fetched source prices count as
                // tax-inclusive, and the other basis is found by dividing by (1 + dZZSL / 100);
                // for example, 113 at rate 13 gives 100.
                if (IncludeTaxCheck.Checked)
                {
                    // For a material with a source, the file's material and purchase prices are
                    // ignored and only the fee is added to the source prices. Example with rate 13
                    // and 2 decimals: source 113 and fee 11.3 give an inclusive price of 124.3, an
                    // exclusive fee of 10 and an exclusive price of 100 + 10 = 110; each part is
                    // rounded before the sum.
                    if (bSFJGCL)
                    {
                        dWLHQHSJG = NumberUtils.RoundX(dYCLJG + dJGF, iDec);   //含税物料价
                        dWLHQHSCGJG = NumberUtils.RoundX(dYCGJG + dJGF, iDec); //含税采购价
                        dWLHQHSJGF = NumberUtils.RoundX(dJGF, iDec);//含税加工费
                        dWLHQWSJGF = NumberUtils.RoundX((dWLHQHSJGF / (1 + dZZSL / 100)), iDec);//不含税加工费
                        dWLHQWSJG = NumberUtils.RoundX((dYCLJG / (1 + dZZSL / 100)), iDec) + dWLHQWSJGF;//不含税物料价
                        dWLHQWSCGJG = NumberUtils.RoundX((dYCGJG / (1 + dZZSL / 100)), iDec) + dWLHQWSJGF;//不含税采购价

                        // The pair ending in 1 keeps the source price without the fee;
                        // XLXSCLHQ_WSJG1 and XLXSCLHQ_HSJG1 later feed the recalculation of price
                        // × ratio + fee.
                        dWLHQHSJG1 = NumberUtils.RoundX(dYCLJG, iDec);//含税物料价
                        dWLHQWSJG1 = NumberUtils.RoundX((dYCLJG / (1 + dZZSL / 100)), iDec);//不含税物料价
                    }
                    else
                    {
                        // For a material without a source, the fee is not used. Only the prices
                        // the layout supplies are taken as inclusive and converted; the other pair
                        // stays 0 and is left out of the SQL below.
                        if (sParam.Equals("0"))
                        {
                            dWLHQHSJG = NumberUtils.RoundX(dWLJG, iDec);
                            dWLHQHSCGJG = NumberUtils.RoundX(dCGJG, iDec);
                            dWLHQWSJG = NumberUtils.RoundX(dWLHQHSJG / (1 + dZZSL / 100), iDec);
                            dWLHQWSCGJG = NumberUtils.RoundX(dWLHQHSCGJG / (1 + dZZSL / 100), iDec);
                        }
                        else if (sParam.Equals("1"))
                        {
                            dWLHQHSJG = NumberUtils.RoundX(dWLJG, iDec);
                            dWLHQWSJG = NumberUtils.RoundX(dWLHQHSJG / (1 + dZZSL / 100), iDec);
                        }
                        else if (sParam.Equals("2"))
                        {
                            dWLHQHSCGJG = NumberUtils.RoundX(dCGJG, iDec);
                            dWLHQWSCGJG = NumberUtils.RoundX(dWLHQHSCGJG / (1 + dZZSL / 100), iDec);
                        }
                    }
                }
                else
                {
                    // When unchecked, the figures count as tax-exclusive and the inclusive side is
                    // found by multiplying. Example: source 100, fee 10 and rate 13 give an
                    // exclusive price of 110, an inclusive fee of 11.3 and an inclusive price of
                    // 113 + 11.3 = 124.3.
                    if (bSFJGCL)
                    {
                        dWLHQWSJG = NumberUtils.RoundX(dYCLJG + dJGF, iDec);
                        dWLHQWSCGJG = NumberUtils.RoundX(dYCGJG + dJGF, iDec);
                        dWLHQWSJGF = NumberUtils.RoundX(dJGF, iDec);
                        dWLHQHSJGF = NumberUtils.RoundX((dWLHQWSJGF * (1 + dZZSL / 100)), iDec);
                        dWLHQHSJG = NumberUtils.RoundX((dYCLJG * (1 + dZZSL / 100)), iDec) + dWLHQHSJGF;
                        dWLHQHSCGJG = NumberUtils.RoundX((dYCGJG * (1 + dZZSL / 100)), iDec) + dWLHQHSJGF;

                        dWLHQWSJG1 = NumberUtils.RoundX(dYCLJG, iDec);
                        dWLHQHSJG1 = NumberUtils.RoundX((dYCLJG * (1 + dZZSL / 100)), iDec);
                    }
                    else
                    {
                        // Same layout rules as the inclusive branch, but each exclusive figure
                        // from the file is multiplied by (1 + dZZSL / 100); for example, 100 at
                        // rate 13 gives 113.
                        if (sParam.Equals("0"))
                        {
                            dWLHQWSJG = NumberUtils.RoundX(dWLJG, iDec);
                            dWLHQWSCGJG = NumberUtils.RoundX(dCGJG, iDec);
                            dWLHQHSJG = NumberUtils.RoundX(dWLHQWSJG * (1 + dZZSL / 100), iDec);
                            dWLHQHSCGJG = NumberUtils.RoundX(dWLHQWSCGJG * (1 + dZZSL / 100), iDec);
                        }
                        else if (sParam.Equals("1"))
                        {
                            dWLHQWSJG = NumberUtils.RoundX(dWLJG, iDec);
                            dWLHQHSJG = NumberUtils.RoundX(dWLHQWSJG * (1 + dZZSL / 100), iDec);
                        }
                        else if (sParam.Equals("2"))
                        {
                            dWLHQWSCGJG = NumberUtils.RoundX(dCGJG, iDec);
                            dWLHQHSCGJG = NumberUtils.RoundX(dWLHQWSCGJG * (1 + dZZSL / 100), iDec);
                        }
                    }
                }
                #endregion 导入数据逐行处理

                #region 保存报价材料
                sSQL.Clear();
                // Looks for a row for this material under JGBID 'ZZZZZZZZ' whose start date is
                // today. ToShortDateString followed by StrToDateTime drops the time part, so a
                // second import on the same day updates that row instead of adding another.
                sSQL.Add(" select XLXSCLHQ_YXQS,XLXSCLHQ_BDQK,XLXSCLHQ_HSJG,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ from XLXSCLHQ where XLXSCLHQ_BJCLID =:pBJCLID and  XLXSCLHQ_JGBID ='ZZZZZZZZ' and XLXSCLHQ_YXQS = :pDate");
                sSQL.Add(" order by XLXSCLHQ_YXQS desc ");
                sSQL.ParamByName("pBJCLID").Value = sBJCLID;
                sSQL.ParamByName("pDate").Value = CMISproConvert.StrToDateTime(System.DateTime.Now.ToShortDateString().Trim());
                DataSet ds1 = dberp.OpenDataSet(sSQL);
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    sBDQK = ds1.Tables[0].Rows[0]["XLXSCLHQ_BDQK"].ToString().Trim();
                    sHSJG = ds1.Tables[0].Rows[0]["XLXSCLHQ_HSJG"].ToString().Trim();
                    sBDR = ds1.Tables[0].Rows[0]["XLXSCLHQ_WHR"].ToString().Trim();
                    sBDSJ = ds1.Tables[0].Rows[0]["XLXSCLHQ_WHSJ"].ToString().Trim();
                    // Passes the row's last maintenance time, maintainer and XLXSCLHQ_HSJG value,
                    // and gets sBDQK back by ref; the update below stores the returned text in
                    // XLXSCLHQ_BDQK.
                    CLHQInfo.AppendChangeRecord(sBDSJ, sBDR, sHSJG, ref sBDQK);
                    // The row's own start date is kept as text and converted back for the WHERE
                    // clause, so the update targets exactly the row that was found.
                    string sBZ = ds1.Tables[0].Rows[0]["XLXSCLHQ_YXQS"].ToString().Trim();

                    sSQL.Clear();
                    // XLXSCLHQ_BDQK is always the last fixed column, so every optional column
                    // below is added with a leading comma.
                    sSQL.Add(" update XLXSCLHQ set XLXSCLHQ_WHR =:pWHR,XLXSCLHQ_WHRID = :pWHRID,XLXSCLHQ_WHSJ = :pWHSJ, ");
                    sSQL.Add("     XLXSCLHQ_BDQK=:XLXSCLHQ_BDQK ");
                    sSQL.ParamByName("pWHR").Value = tSession.UserName;
                    sSQL.ParamByName("pWHRID").Value = tSession.UserId;
                    sSQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                    sSQL.ParamByName("XLXSCLHQ_BDQK").Value = sBDQK;

                    // For a material with a source, all eight prices, the source id and the ratio
                    // of 1 are written.
                    if (bSFJGCL)
                    {
                        sSQL.Add(" ,XLXSCLHQ_WSJG = :pWSJG ");
                        sSQL.Add(" ,XLXSCLHQ_HSJG = :pHSJG ");
                        sSQL.Add(" ,XLXSCLHQ_WSCGJG = :pWSCGJG ");
                        sSQL.Add(" ,XLXSCLHQ_HSCGJG = :pHSCGJG ");
                        sSQL.Add(" ,XLXSCLHQ_WSJGF = :pWSJGF ");
                        sSQL.Add(" ,XLXSCLHQ_HSJGF = :pHSJGF ");
                        sSQL.Add(" ,XLXSCLHQ_WSJG1 = :pWSJG1 ");
                        sSQL.Add(" ,XLXSCLHQ_HSJG1 = :pHSJG1 ");
                        sSQL.Add(" ,XLXSCLHQ_JGYBJCLID1 = :pJGYBJCLID1 ");
                        sSQL.Add(" ,XLXSCLHQ_JGBL1 = :pJGBL1 ");

                        sSQL.ParamByName("pWSJG").Value = dWLHQWSJG;
                        sSQL.ParamByName("pHSJG").Value = dWLHQHSJG;
                        sSQL.ParamByName("pWSCGJG").Value = dWLHQWSCGJG;
                        sSQL.ParamByName("pHSCGJG").Value = dWLHQHSCGJG;
                        sSQL.ParamByName("pWSJGF").Value = dWLHQWSJGF;
                        sSQL.ParamByName("pHSJGF").Value = dWLHQHSJGF;
                        sSQL.ParamByName("pWSJG1").Value = dWLHQWSJG1;
                        sSQL.ParamByName("pHSJG1").Value = dWLHQHSJG1;
                        sSQL.ParamByName("pJGYBJCLID1").Value = sJGYBJCLID1;
                        sSQL.ParamByName("pJGBL1").Value = dJGBL;
                    }
                    else
                    {
                        // Only the pairs the layout imports are set, so, for example, layout 1
                        // leaves an existing purchase price on today's row untouched.
                        if (sParam.Equals("0"))
                        {
                            sSQL.Add(" ,XLXSCLHQ_WSJG = :pWSJG ");
                            sSQL.Add(" ,XLXSCLHQ_HSJG = :pHSJG ");
                            sSQL.Add(" ,XLXSCLHQ_WSCGJG = :pWSCGJG ");
                            sSQL.Add(" ,XLXSCLHQ_HSCGJG = :pHSCGJG ");

                            sSQL.ParamByName("pWSJG").Value = dWLHQWSJG;
                            sSQL.ParamByName("pHSJG").Value = dWLHQHSJG;
                            sSQL.ParamByName("pWSCGJG").Value = dWLHQWSCGJG;
                            sSQL.ParamByName("pHSCGJG").Value = dWLHQHSCGJG;
                        }
                        else if (sParam.Equals("1"))
                        {
                            sSQL.Add(" ,XLXSCLHQ_WSJG = :pWSJG ");
                            sSQL.Add(" ,XLXSCLHQ_HSJG = :pHSJG ");

                            sSQL.ParamByName("pWSJG").Value = dWLHQWSJG;
                            sSQL.ParamByName("pHSJG").Value = dWLHQHSJG;
                        }
                        else if (sParam.Equals("2"))
                        {
                            sSQL.Add(" ,XLXSCLHQ_WSCGJG = :pWSCGJG ");
                            sSQL.Add(" ,XLXSCLHQ_HSCGJG = :pHSCGJG ");

                            sSQL.ParamByName("pWSCGJG").Value = dWLHQWSCGJG;
                            sSQL.ParamByName("pHSCGJG").Value = dWLHQHSCGJG;
                        }
                    }
                    // The WHERE clause is added after every SET part, with the start date read
                    // from the row itself.
                    sSQL.Add(" where  XLXSCLHQ_BJCLID =:pBJCLID and  XLXSCLHQ_JGBID ='ZZZZZZZZ' and XLXSCLHQ_YXQS = :pDate ");
                    sSQL.ParamByName("pBJCLID").Value = sBJCLID;
                    sSQL.ParamByName("pDate").Value = CMISproConvert.StrToDateTime(sBZ);
                    dberp.ExecSQL(sSQL);
                }
                else
                {
                    sSQL.Clear();
                    // The column list built here and the value list built below must follow the
                    // same branches in the same order, or values land in the wrong columns. JGBID
                    // and BZ are given as literals in the values part.
                    sSQL.Add(" insert into XLXSCLHQ ( XLXSCLHQ_YXQS,XLXSCLHQ_BZ,XLXSCLHQ_WHRID,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ,XLXSCLHQ_JGBID,XLXSCLHQ_BJCLID,");

                    if (bSFJGCL)
                    {
                        sSQL.Add(" XLXSCLHQ_WSJG1,XLXSCLHQ_HSJG1,XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_JGBL1, ");
                        sSQL.Add(" XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSCGJG,XLXSCLHQ_HSCGJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF ) ");
                    }
                    else
                    {
                        if (sParam.Equals("0"))
                        {
                            sSQL.Add(" XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSCGJG,XLXSCLHQ_HSCGJG  ) ");
                        }
                        else if (sParam.Equals("1"))
                        {
                            sSQL.Add(" XLXSCLHQ_WSJG,XLXSCLHQ_HSJG  ) ");
                        }
                        else if (sParam.Equals("2"))
                        {
                            sSQL.Add(" XLXSCLHQ_WSCGJG,XLXSCLHQ_HSCGJG  ) ");
                        }
                    }
                    // The start date is today without time. XLXSCLHQ_YXQZ is not in the column
                    // list, so the period-closing update that follows can find earlier rows whose
                    // end date is still null.
                    sSQL.Add(" values ( :XLXSCLHQ_YXQS,' ',:XLXSCLHQ_WHRID,:XLXSCLHQ_WHR,:XLXSCLHQ_WHSJ,'ZZZZZZZZ',:XLXSCLHQ_BJCLID,");
                    sSQL.ParamByName("XLXSCLHQ_YXQS").Value = CMISproConvert.StrToDateTime(System.DateTime.Now.ToShortDateString().Trim());
                    sSQL.ParamByName("XLXSCLHQ_WHRID").Value = tSession.UserId;
                    sSQL.ParamByName("XLXSCLHQ_WHR").Value = tSession.UserName;
                    sSQL.ParamByName("XLXSCLHQ_WHSJ").Value = System.DateTime.Now;
                    sSQL.ParamByName("XLXSCLHQ_BJCLID").Value = sBJCLID;

                    if (bSFJGCL)
                    {
                        sSQL.Add(" :XLXSCLHQ_WSJG1,:XLXSCLHQ_HSJG1,:XLXSCLHQ_JGYBJCLID1,:XLXSCLHQ_JGBL1, ");
                        sSQL.Add(" :XLXSCLHQ_WSJG,:XLXSCLHQ_HSJG,:XLXSCLHQ_WSCGJG,:XLXSCLHQ_HSCGJG,:XLXSCLHQ_WSJGF,:XLXSCLHQ_HSJGF ) ");

                        sSQL.ParamByName("XLXSCLHQ_WSJG1").Value = dWLHQWSJG1;
                        sSQL.ParamByName("XLXSCLHQ_HSJG1").Value = dWLHQHSJG1;
                        sSQL.ParamByName("XLXSCLHQ_JGYBJCLID1").Value = sJGYBJCLID1;
                        sSQL.ParamByName("XLXSCLHQ_JGBL1").Value = dJGBL;

                        sSQL.ParamByName("XLXSCLHQ_WSJG").Value = dWLHQWSJG;
                        sSQL.ParamByName("XLXSCLHQ_HSJG").Value = dWLHQHSJG;
                        sSQL.ParamByName("XLXSCLHQ_WSCGJG").Value = dWLHQWSCGJG;
                        sSQL.ParamByName("XLXSCLHQ_HSCGJG").Value = dWLHQHSCGJG;
                        sSQL.ParamByName("XLXSCLHQ_WSJGF").Value = dWLHQWSJGF;
                        sSQL.ParamByName("XLXSCLHQ_HSJGF").Value = dWLHQHSJGF;
                    }
                    else
                    {
                        if (sParam.Equals("0"))
                        {
                            sSQL.Add(" :XLXSCLHQ_WSJG,:XLXSCLHQ_HSJG,:XLXSCLHQ_WSCGJG,:XLXSCLHQ_HSCGJG  ) ");
                            sSQL.ParamByName("XLXSCLHQ_WSJG").Value = dWLHQWSJG;
                            sSQL.ParamByName("XLXSCLHQ_HSJG").Value = dWLHQHSJG;
                            sSQL.ParamByName("XLXSCLHQ_WSCGJG").Value = dWLHQWSCGJG;
                            sSQL.ParamByName("XLXSCLHQ_HSCGJG").Value = dWLHQHSCGJG;
                        }
                        else if (sParam.Equals("1"))
                        {
                            sSQL.Add(" :XLXSCLHQ_WSJG,:XLXSCLHQ_HSJG  ) ");
                            sSQL.ParamByName("XLXSCLHQ_WSJG").Value = dWLHQWSJG;
                            sSQL.ParamByName("XLXSCLHQ_HSJG").Value = dWLHQHSJG;
                        }
                        else if (sParam.Equals("2"))
                        {
                            sSQL.Add(" :XLXSCLHQ_WSCGJG,:XLXSCLHQ_HSCGJG  ) ");
                            sSQL.ParamByName("XLXSCLHQ_WSCGJG").Value = dWLHQWSCGJG;
                            sSQL.ParamByName("XLXSCLHQ_HSCGJG").Value = dWLHQHSCGJG;
                        }
                    }
                    dberp.ExecSQL(sSQL);

                    sSQL.Clear();
                    // Closes the previous period. It takes the latest start date on or before
                    // yesterday and, if that row has no end date yet, sets the end date to
                    // yesterday. Example: a row started on the 3rd and still open gets an end of
                    // the 9th when importing on the 10th. Today's new row is not touched, because
                    // its start date is later than yesterday.
                    sSQL.Add(" update XLXSCLHQ set XLXSCLHQ_YXQZ=dateadd(day,-1,:pYXQS) ");
                    sSQL.Add("  where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                    sSQL.Add("   and XLXSCLHQ_BJCLID=:pBJCLID");
                    sSQL.Add("   and XLXSCLHQ_YXQS=");
                    sSQL.Add("  (");
                    sSQL.Add("       select max(XLXSCLHQ_YXQS) as maxYXQS");
                    sSQL.Add("       from XLXSCLHQ");
                    sSQL.Add("       where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                    sSQL.Add("       and XLXSCLHQ_BJCLID=:pBJCLID");
                    sSQL.Add("       and XLXSCLHQ_YXQS<=dateadd(day,-1,:pYXQS) ");
                    sSQL.Add("   )");
                    sSQL.Add("   and XLXSCLHQ_YXQZ is null ");
                    sSQL.ParamByName("pBJCLID").Value = sBJCLID;
                    sSQL.ParamByName("pYXQS").Value = CMISproConvert.StrToDateTime(System.DateTime.Now.ToShortDateString().Trim());
                    dberp.ExecSQL(sSQL);
                }

                sSQL.Clear();
                // Finds the materials whose XLXSBJCL_JGYBJCLID names the imported material; each
                // of them is repriced from the figures just computed.
                sSQL.Add(" select XLXSBJCL_BJCLID from XLXSBJCL where XLXSBJCL_JGYBJCLID = :pBJCLID  ");
                sSQL.ParamByName("pBJCLID").Value = sBJCLID;
                // Reassigning ds does not disturb the outer foreach, which took its enumerator
                // from the original table when the loop began.
                ds = dberp.OpenDataSet(sSQL);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow Row1 in ds.Tables[0].Rows)
                    {
                        #region 更新加工料行情
                        // Each dependent keeps its own fee and ratio; only its source-derived
                        // prices change.
                        string sJGLID = Row1["XLXSBJCL_BJCLID"].ToString().Trim();

                        sSQL.Clear();
                        sSQL.Add(" select XLXSCLHQ_YXQS,XLXSCLHQ_BDQK,XLXSCLHQ_HSJG,XLXSCLHQ_WHR,XLXSCLHQ_WHSJ from XLXSCLHQ where XLXSCLHQ_BJCLID =:pBJCLID and  XLXSCLHQ_JGBID ='ZZZZZZZZ' and XLXSCLHQ_YXQS = :pDate");
                        sSQL.Add(" order by XLXSCLHQ_YXQS desc ");
                        sSQL.ParamByName("pBJCLID").Value = sJGLID;
                        sSQL.ParamByName("pDate").Value = System.DateTime.Now.ToShortDateString().Trim();
                        DataSet ds2 = dberp.OpenDataSet(sSQL);
                        if (ds2.Tables[0].Rows.Count > 0)
                        {
                            sBDQK = ds2.Tables[0].Rows[0]["XLXSCLHQ_BDQK"].ToString().Trim();
                            sHSJG = ds2.Tables[0].Rows[0]["XLXSCLHQ_HSJG"].ToString().Trim();
                            sBDR = ds2.Tables[0].Rows[0]["XLXSCLHQ_WHR"].ToString().Trim();
                            sBDSJ = ds2.Tables[0].Rows[0]["XLXSCLHQ_WHSJ"].ToString().Trim();
                            // Same change log as for the imported material, built from the
                            // dependent's row of today.
                            CLHQInfo.AppendChangeRecord(sBDSJ, sBDR, sHSJG, ref sBDQK);

                            sSQL.Clear();
                            sSQL.Add(" update XLXSCLHQ set XLXSCLHQ_WHR =:pWHR,XLXSCLHQ_WHRID = :pWHRID,XLXSCLHQ_WHSJ = :pWHSJ, ");
                            sSQL.Add("     XLXSCLHQ_BDQK=:XLXSCLHQ_BDQK ");
                            sSQL.ParamByName("pWHR").Value = tSession.UserName;
                            sSQL.ParamByName("pWHRID").Value = tSession.UserId;
                            sSQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                            sSQL.ParamByName("XLXSCLHQ_BDQK").Value = sBDQK;
                            
                            // The dependent's source price pair takes the imported material's
                            // price pair. The only exception is a material without a source under
                            // layout 2, where dWLHQWSJG and dWLHQHSJG stayed 0.
                            if (bSFJGCL || !sParam.Equals("2"))
                            {
                                sSQL.Add(" ,XLXSCLHQ_WSJG1 = :pWSJG ");
                                sSQL.Add(" ,XLXSCLHQ_HSJG1 = :pHSJG ");
                                sSQL.ParamByName("pWSJG").Value = dWLHQWSJG;
                                sSQL.ParamByName("pHSJG").Value = dWLHQHSJG;
                            }
                            // The dependent's purchase price becomes its own stored fee plus the
                            // imported purchase price, for example fee 10 plus 100 gives 110. This
                            // is skipped for a material without a source under layout 1, where the
                            // purchase pair stayed 0.
                            if (bSFJGCL || !sParam.Equals("1"))
                            {
                                sSQL.Add(" ,XLXSCLHQ_WSCGJG = XLXSCLHQ_WSJGF + :pWSCGJG ");
                                sSQL.Add(" ,XLXSCLHQ_HSCGJG = XLXSCLHQ_HSJGF + :pHSCGJG ");
                                sSQL.ParamByName("pWSCGJG").Value = dWLHQWSCGJG;
                                sSQL.ParamByName("pHSCGJG").Value = dWLHQHSCGJG;
                            }

                            // Updates the dependent's row whose start date is today.
                            sSQL.Add(" where  XLXSCLHQ_BJCLID =:pBJCLID and  XLXSCLHQ_JGBID ='ZZZZZZZZ' and XLXSCLHQ_YXQS = :pDate ");
                            sSQL.ParamByName("pBJCLID").Value = sJGLID;
                            sSQL.ParamByName("pDate").Value = CMISproConvert.StrToDateTime(System.DateTime.Now.ToShortDateString().Trim());
                            dberp.ExecSQL(sSQL);
                        }
                        else
                        {
                            sSQL.Clear();
                            // Insert-select that copies the dependent's latest open row dated on
                            // or before today. If the dependent has no such row, the SELECT
                            // returns nothing and no row is inserted for it.
                            sSQL.Add(" insert into XLXSCLHQ(  ");
                            sSQL.Add("  XLXSCLHQ_BJCLID,XLXSCLHQ_JGBID, XLXSCLHQ_WSJG1,XLXSCLHQ_HSJG1,XLXSCLHQ_WSCGJG,XLXSCLHQ_HSCGJG,XLXSCLHQ_WSJGF,XLXSCLHQ_HSJGF, ");
                            sSQL.Add("  XLXSCLHQ_JGYBJCLID1,XLXSCLHQ_JGBL1,XLXSCLHQ_YXQS,XLXSCLHQ_BZ, XLXSCLHQ_WHRID, XLXSCLHQ_WHR, XLXSCLHQ_WHSJ  )");
                            // A price pair the layout does not import is carried over from that row.
                            if (bSFJGCL || !sParam.Equals("2"))
                                sSQL.Add("   SELECT :pBJCLID,'ZZZZZZZZ', :XLXSCLHQ_WSJG,:XLXSCLHQ_HSJG, ");
                            else
                                sSQL.Add("   SELECT :pBJCLID,'ZZZZZZZZ', XLXSCLHQ_WSJG1,XLXSCLHQ_HSJG1, ");
                            // The purchase pair is the imported purchase price plus the copied
                            // fee; a null fee counts as 0.
                            if (bSFJGCL || !sParam.Equals("1"))
                                sSQL.Add("  :XLXSCLHQ_WSCGJG + isnull(XLXSCLHQ_WSJGF,0),:XLXSCLHQ_HSCGJG + isnull(XLXSCLHQ_HSJGF,0),");
                            else
                                sSQL.Add("  XLXSCLHQ_WSCGJG,XLXSCLHQ_HSCGJG,");
                            // Fee, source id and ratio come from the copied row, with null fee and
                            // ratio turned into 0.
                            sSQL.Add("  isnull(XLXSCLHQ_WSJGF,0),isnull(XLXSCLHQ_HSJGF,0), ");
                            sSQL.Add("  XLXSCLHQ_JGYBJCLID1, isnull(XLXSCLHQ_JGBL1,0), ");
                            sSQL.Add("  :pYXQS,:XLXSCLHQ_BZ, :XLXSCLHQ_WHRID, :XLXSCLHQ_WHR, :XLXSCLHQ_WHSJ from XLXSCLHQ ");
                            sSQL.Add("  where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                            sSQL.Add("   and XLXSCLHQ_BJCLID=:pBJCLID");
                            sSQL.Add("   and XLXSCLHQ_YXQS=");
                            sSQL.Add("  (");
                            sSQL.Add("       select max(XLXSCLHQ_YXQS) as maxYXQS");
                            sSQL.Add("       from XLXSCLHQ");
                            sSQL.Add("       where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                            sSQL.Add("       and XLXSCLHQ_BJCLID=:pBJCLID");
                            sSQL.Add("       and XLXSCLHQ_YXQS<=dateadd(day,0,:pYXQS) ");
                            sSQL.Add("   )");
                            sSQL.Add("   and XLXSCLHQ_YXQZ is null ");
                            // All four price parameters are set, whichever SELECT variant was
                            // chosen above.
                            sSQL.ParamByName("XLXSCLHQ_WSJG").Value = dWLHQWSJG;
                            sSQL.ParamByName("XLXSCLHQ_HSJG").Value = dWLHQHSJG;
                            sSQL.ParamByName("XLXSCLHQ_WSCGJG").Value = dWLHQWSCGJG;
                            sSQL.ParamByName("XLXSCLHQ_HSCGJG").Value = dWLHQHSCGJG;
                            sSQL.ParamByName("pYXQS").Value = CMISproConvert.StrToDateTime(System.DateTime.Now.ToShortDateString().Trim());
                            sSQL.ParamByName("XLXSCLHQ_BZ").Value = "";
                            sSQL.ParamByName("XLXSCLHQ_WHR").Value = tSession.UserName;
                            sSQL.ParamByName("XLXSCLHQ_WHRID").Value = tSession.UserId;
                            sSQL.ParamByName("XLXSCLHQ_WHSJ").Value = System.DateTime.Now;
                            sSQL.ParamByName("pBJCLID").Value = sJGLID;
                            dberp.ExecSQL(sSQL);

                            sSQL.Clear();
                            // Closes the dependent's previous open period at yesterday, using the
                            // same rule as for the imported material.
                            sSQL.Add(" update XLXSCLHQ set XLXSCLHQ_YXQZ=dateadd(day,-1,:pYXQS) ");
                            sSQL.Add("  where XLXSCLHQ_JGBID='ZZZZZZZZ'");
                            sSQL.Add("   and XLXSCLHQ_BJCLID=:pBJCLID");
                            sSQL.Add("   and XLXSCLHQ_YXQS=");
                            sSQL.Add("  (");
                            sSQL.Add("       select max(XLXSCLHQ_YXQS) as maxYXQS");
                            sSQL.Add("       from XLXSCLHQ");
                            sSQL.Add("       where XLXSCLHQ_JGBID='ZZZZZZZZ' ");
                            sSQL.Add("       and XLXSCLHQ_BJCLID=:pBJCLID");
                            sSQL.Add("       and XLXSCLHQ_YXQS<=dateadd(day,-1,:pYXQS) ");
                            sSQL.Add("   )");
                            sSQL.Add("   and XLXSCLHQ_YXQZ is null ");                            
                            sSQL.ParamByName("pBJCLID").Value = sJGLID;
                            sSQL.ParamByName("pYXQS").Value = CMISproConvert.StrToDateTime(System.DateTime.Now.ToShortDateString().Trim());
                            dberp.ExecSQL(sSQL);
                        }

                        sSQL.Clear();
                        // Recomputes the dependent's prices as source price × ratio + fee on both
                        // bases, for example 113 × 1 + 11.3 = 124.3. With a ratio of 0, as copied
                        // from a null, only the fee remains. This runs after both the update and
                        // the insert path.
                        sSQL.Add(" update XLXSCLHQ set XLXSCLHQ_WSJG=XLXSCLHQ_WSJG1*XLXSCLHQ_JGBL1+XLXSCLHQ_WSJGF, ");
                        sSQL.Add(" 					  XLXSCLHQ_HSJG=XLXSCLHQ_HSJG1*XLXSCLHQ_JGBL1+XLXSCLHQ_HSJGF ");
                        sSQL.Add("  where XLXSCLHQ_BJCLID =:pBJCLID and  XLXSCLHQ_JGBID ='ZZZZZZZZ' and XLXSCLHQ_YXQS = :pDate ");
                        sSQL.ParamByName("pBJCLID").Value = sJGLID;
                        sSQL.ParamByName("pDate").Value = System.DateTime.Now.ToShortDateString().Trim();
                        dberp.ExecSQL(sSQL);

                        // Passes the imported material's figures, not the dependent's recomputed
                        // ones, together with the dependent's id.
                        SetWLHQ(dberp, sSQL, sJGLID, dWLHQWSJG, dWLHQHSJG, dWLHQWSCGJG, dWLHQHSCGJG);
                        #endregion 更新加工料行情
                    }
                }
                #endregion 保存报价材料
            }
        }
        #endregion 插入明细数据

        #region 物料行情
        /// <summary>
        /// 物料行情
        /// </summary>
        private void SetWLHQ(TDatabase dberp, SqlBuilder sSQL, string sJGBJCLID, double dWSCLJG, double dHSCLJG, double dWSCGJG, double dHSCGJG)
        {
            // For each item linked to sJGBJCLID in XLXSBJCLWL, this writes today's XLXSWLHQ row
            // (JGBID ' ') with the given prices. It uses the same pattern as XLXSCLHQ: update
            // today's row if one exists, otherwise copy the latest open row, close the older
            // period and recompute price × ratio + fee.
            sSQL.Clear();
            // Conditions on XLXSBJCL in the WHERE clause drop rows without a match, so the left
            // join acts as an inner join. Only items of a material with a nonblank name,
            // XLXSBJCL_BJHQ = '2' and a nonblank source id are returned.
            sSQL.Add(" SELECT XLXSBJCLWL_WLID,XLXSBJCLWL_BJCLID,XLXSBJCL_BJCLMC FROM XLXSBJCLWL ");
            sSQL.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID=XLXSBJCLWL_BJCLID ");
            sSQL.Add(" WHERE 1 = 1 AND isnull(XLXSBJCL_BJCLMC, ' ')<> ' ' and XLXSBJCL_BJHQ = '2' and isnull(XLXSBJCL_JGYBJCLID,' ') <> ' '  and XLXSBJCLWL_BJCLID =:pJGBJCLID ");
            sSQL.ParamByName("pJGBJCLID").Value = sJGBJCLID;
            DataSet jyRow = dberp.OpenDataSet(sSQL);
            if (jyRow.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < jyRow.Tables[0].Rows.Count; i++)
                {
                    string sWLBH = jyRow.Tables[0].Rows[i]["XLXSBJCLWL_WLID"].ToString().Trim();
                    sSQL.Clear();
                    // Checks whether the item already has a row starting today.
                    sSQL.Add("select 1 from XLXSWLHQ where XLXSWLHQ_JGBID =' ' and XLXSWLHQ_YXQS= :pRQ and XLXSWLHQ_WLID = :pWLID    ");
                    sSQL.ParamByName("pRQ").Value = CMISproConvert.StrToDateTime(System.DateTime.Now.ToShortDateString().Trim());
                    sSQL.ParamByName("pWLID").Value = sWLBH;
                    DataSet jw = dberp.OpenDataSet(sSQL);

                    if (jw.Tables[0].Rows.Count > 0)
                    {
                        sSQL.Clear();
                        sSQL.Add(" update XLXSWLHQ ");
                        // The source pair goes into the columns ending in 1, and the purchase pair
                        // becomes the given price plus the row's own fee; the start date is
                        // rewritten with the same date.
                        sSQL.Add(" set XLXSWLHQ_WSJG1 = :XLXSWLHQ_WSJG,XLXSWLHQ_HSJG1=:XLXSWLHQ_HSJG, ");
                        sSQL.Add("  XLXSWLHQ_WSCGJG = (:XLXSWLHQ_WSCGJG + XLXSWLHQ_WSJGF),XLXSWLHQ_HSCGJG=(:XLXSWLHQ_HSCGJG + XLXSWLHQ_HSJGF), ");
                        sSQL.Add("   XLXSWLHQ_YXQS = :XLXSWLHQ_YXQS, XLXSWLHQ_WHRID = :XLXSWLHQ_WHRID, XLXSWLHQ_WHR = :XLXSWLHQ_WHR, XLXSWLHQ_WHSJ = :XLXSWLHQ_WHSJ");
                        sSQL.Add("  where XLXSWLHQ_JGBID =' ' and XLXSWLHQ_YXQS= :pRQ and XLXSWLHQ_WLID = :pWLID ");
                        sSQL.ParamByName("XLXSWLHQ_WSJG").Value = dWSCLJG;
                        sSQL.ParamByName("XLXSWLHQ_HSJG").Value = dHSCLJG;
                        sSQL.ParamByName("XLXSWLHQ_WSCGJG").Value = dWSCGJG;
                        sSQL.ParamByName("XLXSWLHQ_HSCGJG").Value = dHSCGJG;
                        sSQL.ParamByName("XLXSWLHQ_YXQS").Value = CMISproConvert.StrToDateTime(System.DateTime.Now.ToShortDateString().Trim());
                        sSQL.ParamByName("XLXSWLHQ_WHR").Value = tSession.UserName;
                        sSQL.ParamByName("XLXSWLHQ_WHRID").Value = tSession.UserId;
                        sSQL.ParamByName("XLXSWLHQ_WHSJ").Value = System.DateTime.Now;
                        sSQL.ParamByName("pRQ").Value = CMISproConvert.StrToDateTime(System.DateTime.Now.ToShortDateString().Trim());
                        sSQL.ParamByName("pWLID").Value = sWLBH;
                        dberp.ExecSQL(sSQL);
                    }
                    else
                    {
                        sSQL.Clear();
                        // Copies the item's fee, source id and ratio from its latest open row
                        // dated on or before today. If the item has no such row, nothing is
                        // inserted.
                        sSQL.Add(" insert into XLXSWLHQ(  ");
                        sSQL.Add("  XLXSWLHQ_WLID,XLXSWLHQ_JGBID, XLXSWLHQ_WSJG1,XLXSWLHQ_HSJG1, XLXSWLHQ_WSJGF,XLXSWLHQ_HSJGF,XLXSWLHQ_WSCGJG,XLXSWLHQ_HSCGJG,");
                        sSQL.Add("  XLXSWLHQ_JGYBJCLID1,XLXSWLHQ_JGBL1,XLXSWLHQ_YXQS, XLXSWLHQ_YXQZ, XLXSWLHQ_BZ, XLXSWLHQ_WHRID, XLXSWLHQ_WHR, XLXSWLHQ_WHSJ)");
                        sSQL.Add(" SELECT  ");
                        sSQL.Add("  :XLXSWLHQ_WLID,' ', :XLXSWLHQ_WSJG,:XLXSWLHQ_HSJG,");
                        sSQL.Add("  isnull(XLXSWLHQ_WSJGF,0),isnull(XLXSWLHQ_HSJGF,0), ");
                        sSQL.Add("  :XLXSWLHQ_WSCGJG + isnull(XLXSWLHQ_WSJGF,0),:XLXSWLHQ_HSCGJG + isnull(XLXSWLHQ_HSJGF,0),");
                        sSQL.Add("  XLXSWLHQ_JGYBJCLID1,isnull(XLXSWLHQ_JGBL1,0), ");
                        sSQL.Add("  :XLXSWLHQ_YXQS, :XLXSWLHQ_YXQZ, ");
                        sSQL.Add("  :XLXSWLHQ_BZ, :XLXSWLHQ_WHRID, :XLXSWLHQ_WHR, :XLXSWLHQ_WHSJ ");
                        sSQL.Add("   from XLXSWLHQ ");
                        sSQL.Add("  where XLXSWLHQ_JGBID=' '");
                        sSQL.Add("   and XLXSWLHQ_WLID=:XLXSWLHQ_WLID");
                        sSQL.Add("   and XLXSWLHQ_YXQS=");
                        sSQL.Add("  (");
                        sSQL.Add("       select max(XLXSWLHQ_YXQS) as maxYXQS");
                        sSQL.Add("       from XLXSWLHQ");
                        sSQL.Add("       where XLXSWLHQ_JGBID=' ' ");
                        sSQL.Add("       and XLXSWLHQ_WLID=:XLXSWLHQ_WLID");
                        sSQL.Add("       and XLXSWLHQ_YXQS<=dateadd(day,0,:XLXSWLHQ_YXQS) ");
                        sSQL.Add("   )");
                        sSQL.Add("   and XLXSWLHQ_YXQZ is null ");                        
                        sSQL.ParamByName("XLXSWLHQ_WSJG").Value = dWSCLJG;
                        sSQL.ParamByName("XLXSWLHQ_HSJG").Value = dHSCLJG;
                        sSQL.ParamByName("XLXSWLHQ_WSCGJG").Value = dWSCGJG;
                        sSQL.ParamByName("XLXSWLHQ_HSCGJG").Value = dHSCGJG;
                        sSQL.ParamByName("XLXSWLHQ_YXQS").Value = CMISproConvert.StrToDateTime(System.DateTime.Now.ToShortDateString().Trim());
                        // The end-date parameter is cleared rather than given a value.
                        sSQL.ParamByName("XLXSWLHQ_YXQZ").Clear();
                        sSQL.ParamByName("XLXSWLHQ_WHR").Value = tSession.UserName;
                        sSQL.ParamByName("XLXSWLHQ_WHRID").Value = tSession.UserId;
                        sSQL.ParamByName("XLXSWLHQ_WHSJ").Value = System.DateTime.Now;
                        sSQL.ParamByName("XLXSWLHQ_WLID").Value = sWLBH;
                        dberp.ExecSQL(sSQL);

                        sSQL.Clear();
                        // Closes the item's previous open period at yesterday, using the same rule
                        // as for XLXSCLHQ.
                        sSQL.Add(" update XLXSWLHQ set XLXSWLHQ_YXQZ=dateadd(day,-1,:pYXQS) ");
                        sSQL.Add("  where XLXSWLHQ_JGBID=' '");
                        sSQL.Add("   and XLXSWLHQ_WLID=:pWLID");
                        sSQL.Add("   and XLXSWLHQ_YXQS=");
                        sSQL.Add("  (");
                        sSQL.Add("       select max(XLXSWLHQ_YXQS) as maxYXQS");
                        sSQL.Add("       from XLXSWLHQ");
                        sSQL.Add("       where XLXSWLHQ_JGBID=' ' ");
                        sSQL.Add("       and XLXSWLHQ_WLID=:pWLID");
                        sSQL.Add("       and XLXSWLHQ_YXQS<=dateadd(day,-1,:pYXQS) ");
                        sSQL.Add("   )");
                        sSQL.Add("   and XLXSWLHQ_YXQZ is null ");                       
                        sSQL.ParamByName("pWLID").Value = sWLBH;
                        sSQL.ParamByName("pYXQS").Value = CMISproConvert.StrToDateTime(System.DateTime.Now.ToShortDateString().Trim());
                        dberp.ExecSQL(sSQL);
                    }

                    sSQL.Clear();
                    // Recomputes the item's prices as price ending in 1 × ratio + fee for today's
                    // row, on both the update and the insert path.
                    sSQL.Add(" update XLXSWLHQ set XLXSWLHQ_WSJG=XLXSWLHQ_WSJG1*XLXSWLHQ_JGBL1+XLXSWLHQ_WSJGF, ");
                    sSQL.Add(" 					  XLXSWLHQ_HSJG=XLXSWLHQ_HSJG1*XLXSWLHQ_JGBL1+XLXSWLHQ_HSJGF ");
                    sSQL.Add("  where XLXSWLHQ_JGBID =' ' and XLXSWLHQ_YXQS= :pRQ and XLXSWLHQ_WLID = :pWLID  ");
                    sSQL.ParamByName("pRQ").Value = CMISproConvert.StrToDateTime(System.DateTime.Now.ToShortDateString().Trim());
                    sSQL.ParamByName("pWLID").Value = sWLBH;
                    dberp.ExecSQL(sSQL);
                }
            }
        }
        #endregion 物料行情

        #region 报价物料信息
        /// <summary>
        /// 获取物料信息
        /// </summary>
        private void BJCLXX(string sBJCLID, bool SFHS, ref bool bExist, ref double dZZSL, ref bool bSFJGCL, ref double dYCLJG, ref double dYCGJG, ref double dYZZSL, ref string sJGYBJCLID1)
        {
            // The flags and prices are reset first, so a caller that reuses its variables gets
            // false and 0 for a missing material.
            bExist = false;
            dZZSL = 0;
            bSFJGCL = false;
            dYCLJG = 0;
            dYCGJG = 0;

            // It uses its own builder, so the caller's SqlBuilder, which InsertMX reuses for every
            // statement, is not cleared by this lookup.
            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);

            sSQL.Clear();
            sSQL.Add(" select XLXSBJCL_JGYBJCLID,XLXSBJCL_ZZSL from XLXSBJCL where XLXSBJCL_BJCLID= :pBJCLID ");
            sSQL.ParamByName("pBJCLID").Value = sBJCLID.Trim();
            DataSet jyRow = dberp.OpenDataSet(sSQL);
            // No XLXSBJCL row leaves bExist false, and the caller skips the spreadsheet row.
            if (jyRow.Tables[0].Rows.Count > 0)
            {
                bExist = true;
                dZZSL = CMISproConvert.StrToFloat(jyRow.Tables[0].Rows[0]["XLXSBJCL_ZZSL"].ToString().Trim());

                // A nonblank XLXSBJCL_JGYBJCLID marks the material as having a source, and that id
                // is handed back through sJGYBJCLID1.
                if (!string.IsNullOrEmpty(jyRow.Tables[0].Rows[0]["XLXSBJCL_JGYBJCLID"].ToString().Trim()))
                {
                    bSFJGCL = true;
                    string sJGYBJCLID = jyRow.Tables[0].Rows[0]["XLXSBJCL_JGYBJCLID"].ToString().Trim();
                    sJGYBJCLID1 = sJGYBJCLID;

                    sSQL.Clear();
                    // Takes the source's price row current today: the start date is on or before
                    // today, the end date is on or after today or null, and the newest row comes
                    // first. If none exists, the prices stay 0 while bExist is still true, so the
                    // caller prices the material by its fee alone; for example, fee 10 gives 10.
                    sSQL.Add(" select XLXSCLHQ_WSJG,XLXSCLHQ_HSJG,XLXSCLHQ_WSCGJG,XLXSCLHQ_HSCGJG,XLXSBJCL_ZZSL from XLXSCLHQ ");
                    sSQL.Add(" left join XLXSBJCL on XLXSBJCL_BJCLID = XLXSCLHQ_BJCLID ");
                    sSQL.Add(" where XLXSCLHQ_BJCLID =:pYBJCLID and  XLXSCLHQ_JGBID ='ZZZZZZZZ' ");
                    sSQL.Add(" and ( XLXSCLHQ_YXQZ >= :pDate or XLXSCLHQ_YXQZ is null ) ");
                    sSQL.Add(" and XLXSCLHQ_YXQS <= :pDate ");
                    sSQL.Add(" order by XLXSCLHQ_YXQS desc ");
                    sSQL.ParamByName("pYBJCLID").Value = sJGYBJCLID;
                    sSQL.ParamByName("pDate").Value = CMISproConvert.StrToDateTime(System.DateTime.Now.ToShortDateString().Trim());
                    jyRow = dberp.OpenDataSet(sSQL);
                    if (jyRow.Tables[0].Rows.Count > 0)
                    {
                        // The checkbox decides whether the inclusive or exclusive columns are
                        // read, so the source prices share the basis of the file's figures.
                        if (SFHS)
                        {
                            dYCLJG = CMISproConvert.StrToFloat(jyRow.Tables[0].Rows[0]["XLXSCLHQ_HSJG"].ToString().Trim());
                            dYCGJG = CMISproConvert.StrToFloat(jyRow.Tables[0].Rows[0]["XLXSCLHQ_HSCGJG"].ToString().Trim());
                        }
                        else
                        {
                            dYCLJG = CMISproConvert.StrToFloat(jyRow.Tables[0].Rows[0]["XLXSCLHQ_WSJG"].ToString().Trim());
                            dYCGJG = CMISproConvert.StrToFloat(jyRow.Tables[0].Rows[0]["XLXSCLHQ_WSCGJG"].ToString().Trim());
                        }
                        // The source's rate is read into dYZZSL; the calculations in InsertMX use
                        // the material's own dZZSL.
                        dYZZSL = CMISproConvert.StrToFloat(jyRow.Tables[0].Rows[0]["XLXSBJCL_ZZSL"].ToString().Trim());
                    }
                }
            }
        }
        #endregion 报价物料信息

        #region Excel文件栏目校验
        /// <summary>
        /// Excel文件栏目校验
        /// </summary>
        private void ExcelColumnValid(DataSet ds)
        {
            // Expected header text by column position: positions 0 and 1 always, plus two or three
            // more depending on BJU013. With any other option value, only the first two columns
            // are checked.
            Dictionary<string, string> dic = new Dictionary<string, string>();

            dic.Add("0", "材料编码");
            dic.Add("1", "材料名称");

            string sParam = GetOption("BJU013").Trim();
            if (sParam.Equals("0"))
            {
                dic.Add("2", "材料价格");
                dic.Add("3", "采购价格");
                dic.Add("4", "加工费");
            }
            else if (sParam.Equals("1"))
            {
                dic.Add("2", "材料价格");
                dic.Add("3", "加工费");
            }
            else if (sParam.Equals("2"))
            {
                dic.Add("2", "采购价格");
                dic.Add("3", "加工费");
            }

            // Columns 0 and 1 must match exactly, while later columns only need to contain the
            // expected text, so a header such as 材料价格(元/Kg) passes. Columns beyond the expected
            // count are not checked.
            for (int i = 0; i < dic.Count; i++)
            {
                try
                {
                    if (i > 1)
                    {
                        if (!ds.Tables[0].Columns[i].ColumnName.Trim().Contains(dic[i.ToString()].Trim()))
                        {
                            throw new Exception("栏目[" + ds.Tables[0].Columns[i].ColumnName + "]与导入文件要求的栏目格式不一致！");
                        }
                    }
                    else
                    {
                        if (!ds.Tables[0].Columns[i].ColumnName.Trim().Equals(dic[i.ToString()].Trim()))
                        {
                            throw new Exception("栏目[" + ds.Tables[0].Columns[i].ColumnName + "]与导入文件要求的栏目格式不一致！");
                        }
                    }
                }
                catch (Exception ow)
                {
                    // Throws a new Exception carrying only the message, so btnQD_Click shows the
                    // same text for a mismatch or for an index error when the sheet has too few
                    // columns.
                    throw new Exception(ow.Message);
                }
            }
        }
        #endregion Excel文件栏目校验

        #region 读取Excel文件
        /// <summary>
        /// 读取Excel文件
        /// </summary>
        /// <param name="sPath">文件路径</param>
        /// <param name="aDataExcel">返回结果</param>
        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string Error = "";
            // TExcelData reports problems through the Error text instead of throwing. Any nonblank
            // text is turned into an exception, which btnQD_Click's catch shows before rolling
            // back.
            aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref Error);
            if (!(Error.Trim() == ""))
            {
                throw new Exception("文件读取失败！具体原因：" + Error);
            }
        }
        /// <summary>
        /// 去除单元格中的回车和换行字符
        /// </summary>
        private string sGetCellTest(DataRow Row, int ColumnIndex)
        {
            // Trim runs before the replacements, so "A\r\n B" becomes "A B", keeping the space
            // that followed the line break.
            return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }
        #endregion 读取Excel文件

        #region 初始化数据
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControls()
        {
            // The checkbox starts checked on the first load, so prices are read as tax-inclusive
            // unless the user unticks it.
            IncludeTaxCheck.Checked = true;
            int iDec = XLBJDUtils.BJCLPriceDecimal;
            // The decimal count shown in instruction point 7 is written as a Chinese numeral.
            string sDec = NumToChinese(iDec);
            string sParam = GetOption("BJU013").Trim();

            // Each layout gets its own column hint and instruction text. With any other BJU013
            // value, both labels keep whatever the markup gives them.
            if (sParam.Equals("0"))
            {
                ColumnHintLabel.Text = "Excel栏目依次为：材料编码、材料名称、材料价格(元/Kg)、采购价格(元/Kg)、加工费(元/Kg)";
                InstructionsLabel.Text = string.Format(@"1、导入有效期始以当前日期为准。材料价格，采购价格和加工费都为0的不进行更新。<br>
                                  2、加工料：导入后仅更新加工费，如存在材料价格或采购价格，则跳过。<br>
                                  3、非加工料：导入后仅更新材料价格和采购价格。<br>
                                  4、税率依照报价材料税率计算。<br>
                                  5、如果报价材料是加工原料，则会重算加工料的材料价格和采购价格。<br>
                                  6、如果报价材料的加工料存在物料行情，则会更新物料价格。<br>
                                  7、价格仅支持{0}位小数，多出的位数会被忽略。<br>
                                  8、停用的报价材料会被跳过。", sDec);
            }
            else if (sParam.Equals("1"))
            {
                ColumnHintLabel.Text = "Excel栏目依次为：材料编码、材料名称、材料价格(元/Kg)，加工费(元/Kg)";
                InstructionsLabel.Text = string.Format(@"1、导入有效期始以当前日期为准。材料价格，采购价格和加工费都为0的不进行更新。<br>
                                  2、加工料：导入后仅更新加工费，如存在材料价格或采购价格，则跳过。<br>
                                  3、非加工料：导入后仅更新非加工料的材料价格。<br>
                                  4、税率依照报价材料税率计算。<br>
                                  5、如果报价材料是加工原料，则会重算加工料的材料价格和采购价格。<br>
                                  6、如果报价材料的加工料存在物料行情，则会更新物料价格。<br>
                                  7、价格仅支持{0}位小数，多出的位数会被忽略。<br>
                                  8、停用的报价材料会被跳过。", sDec);
            }
            else if (sParam.Equals("2"))
            {
                ColumnHintLabel.Text = "Excel栏目依次为：材料编码、材料名称、采购价格(元/Kg)，加工费(元/Kg)";
                InstructionsLabel.Text = string.Format(@"1、导入有效期始以当前日期为准。材料价格，采购价格和加工费都为0的不进行更新。<br>
                                  2、加工料：导入后仅更新加工费，如存在材料价格或采购价格，则跳过。<br>
                                  3、非加工料：导入后仅支持更新采购价格。<br>
                                  4、税率依照报价材料税率计算。<br>
                                  5、如果报价材料是加工原料，则会重算加工料的材料价格和采购价格。<br>
                                  6、如果报价材料的加工料存在物料行情，则会更新物料价格。<br>
                                  7、价格仅支持{0}位小数，多出的位数会被忽略。<br>
                                  8、停用的报价材料会被跳过。", sDec);
            }
        }
        /// <summary>
        /// 小数位数
        /// </summary>
        private string NumToChinese(int iXSWS)
        {
            // Values 0 to 10 become Chinese numerals; anything else falls back to its digits, so
            // 12 gives "12".
            switch (iXSWS)
            {
                case 0: return "零";
                case 1: return "一";
                case 2: return "二";
                case 3: return "三";
                case 4: return "四";
                case 5: return "五";
                case 6: return "六";
                case 7: return "七";
                case 8: return "八";
                case 9: return "九";
                case 10: return "十";
                default: return iXSWS.ToString();
            }
        }
        #endregion 初始化数据
    }
}
