/*
 * Imports price-adjustment factor values from an uploaded Excel sheet into table XLXSBJDYZZ7. Each
 * value is keyed by price table (JGBID), model, voltage level, core structure, a main-core
 * cross-section range and the factor picked in the dialog. The DRFS page parameter picks one of
 * three sheet layouts: DRWJ has one range per row, LMDR has one column per single section, and any
 * other value has one column per range. Page_Load fills the factor list, then btnQD_Click reads
 * the file, ExcelColumnValid checks the headers and InsertYZZ7 validates every row and inserts or
 * updates records, all inside one transaction. That transaction is rolled back on the first error.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// Dialog page on SingleCardBase. Page_Load switches off the master's toolbar buttons, so the
    /// only actions defined here are btnQD_Click (import) and btnQX_Click (close).
    /// </summary>
    public class TZYZJJ7_DRInfo : BraraRia.N_MODEL.Page.SingleCardBase
    {
        protected System.Web.UI.WebControls.Table LayoutTable;
        protected BraraRia.N_CONTROL.gtToolButton ConfirmButton;
        protected BraraRia.N_CONTROL.gtToolButton CancelButton;
        protected BraraRia.N_CONTROL.gtLabel GtLabel2;
        protected BraraRia.N_CONTROL.gtComboBox VoltageFactorComboBox;
        protected BraraRia.N_CONTROL.gtLabel FileLabel;
        /// <summary>
        /// Upload control for the sheet. Its FilePath stays empty until a file is chosen, and
        /// btnQD_Click refuses to run in that case.
        /// </summary>
        protected BraraRia.N_CONTROL.gtAsyncFileUpload fupdPost;
        /// <summary>
        /// Set to "Y" on first load. When unchecked, a row whose full key has no exact match in
        /// XLXSBJDYZZ7 is skipped without a message, so only existing records get their values
        /// replaced.
        /// </summary>
        protected BraraRia.N_CONTROL.gtCheckBox AllowInsertCheckBox;
        protected BraraRia.N_CONTROL.gtLabel GtLabel1;
        protected System.Web.UI.WebControls.Label lblTitle;
        /// <summary>
        /// Carries the JGBID page parameter across postbacks. It is written only on the first
        /// request, and every lookup, insert and update in the import filters on it or stores it.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField txtJGBID;

        /// <summary>
        /// Handed to the base page as CurEntity in Page_Load; nothing else in this class uses it.
        /// </summary>
        private WeightSurchargeEntityManager entity = new WeightSurchargeEntityManager();

        protected void Page_Load(object sender, EventArgs e)
        {

            UMID = 100860031;
            UMName = "按型号电压芯线结构主芯截面范围调报价";

            // Master and entity are assigned before InitPage is called further down.
            CurMaster = this.Master;
            CurEntity = entity;

            PageHeight = 210;
            PageWidth = 420;

            this.Master.EnableAttachBtn = false;

            this.Master.EnableCancelBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableInsertBtn = false;

            this.Master.EnablePrintBtn = false;
            this.Master.EnableRefreshBtn = false;
            this.Master.EnableSaveBtn = false;

            // Uploads are saved under the application root and limited to XLS and XLSX files. The
            // saved path is what btnQD_Click reads.
            fupdPost.FileSaveType = BraraRia.N_CONTROL.gtAsyncFileUpload.DFileSaveType.AppRoot;
            fupdPost.Filter = "XLS,XLSX";
            // DRFS is tested the same three ways here, in InsertYZZ7, ExcelColumnValid, ReadWJ and
            // btnQD_Click, so the title, the hint, the reader and the parser agree. A missing or
            // unknown value falls to the range-column layout.
            if (PageParam.GetRTrimString("DRFS").Equals("DRWJ")) this.Page.Title = "按主芯截面范围导入";
            else if (PageParam.GetRTrimString("DRFS").Equals("LMDR")) this.Page.Title = "按主芯截面栏目导入";
            else this.Page.Title = "按主芯截面范围栏目导入";

            this.InitPage();
            // Only the first request fills the hint, the hidden JGBID and the factor list. On
            // postbacks they are not refilled, so the import works from the values posted back
            // with the form.
            if (!IsPostBack)
            {
                if (PageParam.GetRTrimString("DRFS").Equals("DRWJ")) GtLabel1.Text = "Excel栏目依次为：型号、电压等级、芯线结构、主芯截面始、<br />主芯截面止、调价因子";
                else if (PageParam.GetRTrimString("DRFS").Equals("LMDR")) GtLabel1.Text = "Excel栏目依次为：型号、电压等级、芯线结构、主芯截面栏目1、<br />主芯截面栏目2、……";
                else GtLabel1.Text = "Excel栏目依次为：型号、电压等级、芯线结构、主芯截面范围栏目1、<br />主芯截面范围栏目2、……";



                txtJGBID.Value = PageParam.GetRTrimString("JGBID");

                AllowInsertCheckBox.Value = "Y";
                // Loads the factors for this JGBID with model BJD and TJYS '7', ordered by factor
                // id and then display order. These are the only factors the import can target.
                TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sSQL = new SqlBuilder(dberp);
                sSQL.Clear();
                sSQL.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
                sSQL.Add("  from XLXSTZYZ");
                sSQL.Add(" where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_TJYS='7' ");
                sSQL.Add(" and XLXSTZYZ_JGBID = :pJGBID");
                sSQL.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
                sSQL.ParamByName("pJGBID").Value = txtJGBID.Value;
                DataSet dsSZYZ = dberp.OpenDataSet(sSQL);
                VoltageFactorComboBox.ClearItems();
                for (int i = 0; i < dsSZYZ.Tables[0].Rows.Count; i++)
                {
                    // Unit suffix taken from JJFS: JJ adds "(元)", JD or KD adds "(%)", and any
                    // other value adds nothing. For example, a JJ factor named A is listed as
                    // "A(元)". This full text is also the header a DRWJ sheet must carry in its
                    // sixth column.
                    string strYZ = "";
                    if (dsSZYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                    {
                        strYZ = "(元)";
                    }
                    else if (dsSZYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD") || dsSZYZ.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD"))
                    {
                        strYZ = "(%)";
                    }

                    VoltageFactorComboBox.Items.Add(new System.Web.UI.WebControls.ListItem(dsSZYZ.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + strYZ, dsSZYZ.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim()));
                }
                // A single factor is preselected. Otherwise the user must choose one, and
                // btnQD_Click rejects an empty selection.
                if (dsSZYZ.Tables[0].Rows.Count == 1)
                {
                    VoltageFactorComboBox.SelectedValue = dsSZYZ.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();
                }


            }
        }

        /// <summary>
        /// Confirm handler. It checks that a factor and a file were chosen, then runs read, header
        /// check and row import in one transaction. It commits and closes the dialog on success,
        /// and on any exception it rolls back and shows the exception text.
        /// </summary>
        protected void btnQD_Click(object sender, EventArgs e)
        {

            if (VoltageFactorComboBox.SelectedValue.Trim().Equals(""))
            {
                ShowMessage("请选择待设置的调价因子！");
                return;
            }

            if (fupdPost.FilePath.Equals(""))
            {
                ShowMessage("请选择需要导入的文件！");
                return;
            }

            TDatabase dberp = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sSQL = new SqlBuilder(dberp);

            try
            {
                // Progress text is cleared only in the catch block, because on success the dialog
                // closes itself.
                lblTitle.Text = "正在导入数据，请稍后...";
                // The transaction opens before the file is read, so failures while reading,
                // checking headers or importing rows all reach the catch block. That rollback
                // undoes every insert and update made earlier in this import, so the import is all
                // or nothing.
                dberp.BeginTrans();
                DataSet dtset = new DataSet();
                // On a 32-bit runtime the XLBJDUtils reader is used, with a different overload for
                // DRWJ; otherwise ReadWJ reads through TExcelData. In both cases DRWJ later checks
                // column names, while the other layouts read their headers from Rows[0].
                if (AppRuntime.BitType == AppBitType.X86)
                {
                    if (PageParam.GetRTrimString("DRFS").Equals("DRWJ"))
                        dtset = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, 0, "");
                    else
                        dtset = XLBJDUtils.ReadFromExcelFile(fupdPost.FilePath, false, "");
                }
                else
                    ReadWJ(fupdPost.FilePath, ref dtset);

                // Headers are checked before anything is written. A mismatch throws and no
                // database row is touched.
                ExcelColumnValid(dtset);



                InsertYZZ7(dberp, sSQL, dtset);


                // Commit happens only after every sheet row has been processed.
                dberp.CommitTrans();
                ShowMessage("设置完成！");
                BraraRia.N_MODEL.Page.DialogOperationScript dosTwo = new BraraRia.N_MODEL.Page.DialogOperationScript(this);
                dosTwo.CloseSelf();
                dosTwo.Execute();
            }
            catch (Exception ex)
            {
                // For validation failures the shown message is the exception text, which names the
                // sheet row and, in the column layouts, the column.
                lblTitle.Text = "";
                dberp.RollbackTrans();
                ShowMessage(ex.Message);
                return;
            }

        }


        /// <summary>
        /// 插入主芯截面调价因子表
        /// </summary>
        private void InsertYZZ7(TDatabase dberp, SqlBuilder sSQL, DataSet ds)
        {
            // Sheet row number used in error messages; it advances once per DataRow.
            int j;
            // DRWJ layout: each row carries model, voltage, core structure, lower bound, upper
            // bound and value in columns 0 to 5. j starts at 2 because the sheet's first row
            // became the column names, so the first DataRow is sheet row 2.
            if (PageParam.GetRTrimString("DRFS").Equals("DRWJ"))
            {
                j = 2;
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    string aXLXHID = sGetCellTest(dr, 0).Trim();
                    string aDYDJID = sGetCellTest(dr, 1).Trim();
                    // A blank voltage or core structure is stored as a single space, and the same
                    // value is used in every lookup, insert and update, so blank keys match each
                    // other. Because the voltage check below trims first, a blank voltage skips
                    // the XLDYDJB existence test.
                    aDYDJID = aDYDJID.Trim().Equals("") ? " " : aDYDJID.Trim();
                    string aXXJGID = sGetCellTest(dr, 2).Trim();
                    aXXJGID = aXXJGID.Trim().Equals("") ? " " : aXXJGID.Trim();
                    double aSMinNum = CMISproConvert.StrToFloat(sGetCellTest(dr, 3).Trim());
                    double aSMaxNum = CMISproConvert.StrToFloat(sGetCellTest(dr, 4).Trim());
                    double aYZZ = CMISproConvert.StrToFloat(sGetCellTest(dr, 5), 0);

                    // The model is required and must exist in XLXHB with TYBZ not 'Y'. A null TYBZ
                    // counts as 'N', so it passes.
                    if (aXLXHID.Trim().Equals(""))
                    {
                        throw new Exception("第" + j + "行型号为空！");
                    }
                    // Values built into literal SQL text go through EscapeSqlText so an embedded
                    // quote does not end the string.
                    if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXHB where XLXHB_XLXHID='{0}' and ISNULL(XLXHB_TYBZ,'N') <> 'Y' ", EscapeSqlText(aXLXHID))))
                    {
                        throw new Exception("第" + j + "行型号[" + aXLXHID + "]不存在或已停用！");
                    }
                    if (!aDYDJID.Trim().Equals("") && !CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLDYDJB where XLDYDJB_DYDJID='{0}' and ISNULL(XLDYDJB_TYBZ,'N') <> 'Y' ", EscapeSqlText(aDYDJID))))
                    {
                        throw new Exception("第" + j + "行电压等级[" + aDYDJID + "]不存在或已停用！");
                    }
                    // Both bounds must be zero or more. An upper bound of 0 means no upper limit,
                    // so lower ≤ upper is checked only when the upper bound is non-zero. Example:
                    // 240 and 0 passes and stands for 240 and above; 240 and 120 throws.
                    if (aSMinNum < 0)
                    {
                        throw new Exception("第" + j + "行主芯截面下限[" + aSMinNum.ToString().Trim() + "]--不允许为负数！");
                    }
                    if (aSMaxNum < 0)
                    {
                        throw new Exception("第" + j + "行主芯截面上限[" + aSMaxNum.ToString().Trim() + "]--不允许为负数！");
                    }
                    if (aSMaxNum != 0)
                    {
                        if (aSMinNum > aSMaxNum)
                        {
                            throw new Exception("第" + j + "行主芯截面下限[" + aSMinNum.ToString().Trim() + "]不允许超过主芯截面上限[" + aSMaxNum.ToString().Trim() + "]！");
                        }
                    }

                    // Exact match on all seven key fields, both bounds included. A match goes to
                    // the update branch; anything else is a candidate for insert.
                    if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID='{0}' and XLXSBJDYZZ7_XLXHID='{1}' and XLXSBJDYZZ7_DYDJID='{2}' and XLXSBJDYZZ7_XXJGID='{3}' and XLXSBJDYZZ7_ZXJMSX='{4}' and XLXSBJDYZZ7_ZXJMXX='{5}' and XLXSBJDYZZ7_YZID='{6}'", EscapeSqlText(txtJGBID.Value.Trim()), EscapeSqlText(aXLXHID), EscapeSqlText(aDYDJID), EscapeSqlText(aXXJGID), aSMaxNum, aSMinNum, EscapeSqlText(VoltageFactorComboBox.SelectedValue.Trim()))))
                    {
                        // Unchecked means this row is skipped and nothing is written for it.
                        if (AllowInsertCheckBox.Checked)
                        {
                            sSQL.Clear();
                            // Before inserting, looks for existing records of the same table,
                            // factor, model, voltage and core structure whose range overlaps the
                            // new one. Rows inserted earlier in this same transaction are found
                            // too. The OR groups test whether an existing lower bound falls inside
                            // the new range, whether an existing upper bound does, or whether the
                            // existing range encloses the new lower bound. An upper bound of 0 on
                            // either side counts as open-ended.
                            sSQL.Add("select XLXSBJDYZZ7_XLXHID, XLXSBJDYZZ7_DYDJID, XLXSBJDYZZ7_XXJGID, XLXSBJDYZZ7_ZXJMXX,XLXSBJDYZZ7_ZXJMSX ");
                            sSQL.Add("from XLXSBJDYZZ7 ");
                            sSQL.Add("where XLXSBJDYZZ7_JGBID=:pJGBID and XLXSBJDYZZ7_YZID=:pYZID ");
                            sSQL.Add(" and XLXSBJDYZZ7_XLXHID=:pXLXHID and XLXSBJDYZZ7_DYDJID=:pDYDJID ");
                            sSQL.Add(" and XLXSBJDYZZ7_XXJGID=:pXXJGID  ");
                            sSQL.Add(" and ((XLXSBJDYZZ7_ZXJMXX>=:pZXJMXX ");
                            if (aSMaxNum != 0)
                            {
                                sSQL.Add("   and XLXSBJDYZZ7_ZXJMXX<=:pZXJMSX ");
                            }
                            sSQL.Add("        ) ");
                            sSQL.Add("     or (");

                            if (aSMaxNum != 0)
                            {
                                // Worked case: existing 10～25, new 20～35. The first group fails
                                // because 10 < 20, but here 25 > 0, 25 ≥ 20 and 25 ≤ 35, so the
                                // overlap is reported.
                                sSQL.Add("     XLXSBJDYZZ7_ZXJMSX>0 and XLXSBJDYZZ7_ZXJMSX>=:pZXJMXX and XLXSBJDYZZ7_ZXJMSX<=:pZXJMSX ");
                            }
                            else
                            {
                                sSQL.Add("     (XLXSBJDYZZ7_ZXJMSX>0 and XLXSBJDYZZ7_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZ7_ZXJMSX=0) ");
                            }
                            sSQL.Add("        ) ");
                            // Catches an existing range that starts at or below the new lower
                            // bound and either has no upper bound or reaches past the new upper
                            // bound. Example: existing 0～0 (everything) encloses any new range.
                            sSQL.Add("     or (XLXSBJDYZZ7_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZ7_ZXJMSX=0 or XLXSBJDYZZ7_ZXJMSX>=:pZXJMSX))");
                            sSQL.Add("      ) ");
                            sSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                            sSQL.ParamByName("pYZID").Value = VoltageFactorComboBox.SelectedValue.Trim();
                            sSQL.ParamByName("pXLXHID").Value = aXLXHID;
                            sSQL.ParamByName("pDYDJID").Value = aDYDJID;
                            sSQL.ParamByName("pXXJGID").Value = aXXJGID;
                            sSQL.ParamByName("pZXJMXX").Value = aSMinNum;
                            if (aSMaxNum != 0)
                            {
                                sSQL.ParamByName("pZXJMSX").Value = aSMaxNum;
                            }

                            DataSet dsHJT = dberp.OpenDataSet(sSQL);
                            // Only the first overlapping record is reported. Its range prints as
                            // "lower～upper", or "lower～--" when its upper bound is 0.
                            if (dsHJT.Tables[0].Rows.Count > 0)
                            {
                                string strSXQJ = "";
                                string strTSM = "（型号：" + dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_XLXHID"].ToString().Trim() + "，电压等级：" + dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_DYDJID"].ToString().Trim()
                                    + "，芯线结构：" + dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_XXJGID"].ToString().Trim() + "）";
                                if (CMISproConvert.StrToFloat(dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMSX"].ToString()) != 0)
                                    strSXQJ = dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMXX"].ToString().Trim() + "～" + dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMSX"].ToString().Trim();
                                else
                                    strSXQJ = dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMXX"].ToString().Trim() + "～--";

                                // Row number j is concatenated in. {0} is the clashing range, {1}
                                // the selected factor's display text and {2} the clashing key.
                                throw new Exception(string.Format("第" + j + "行因子{1}的记录与已有或上一行主芯截面区间【{0}】{2}的记录有交集！", strSXQJ, VoltageFactorComboBox.SelectedItem.Text.Trim(), strTSM));
                            }

                            //增加
                            sSQL.Clear();
                            // The upper bound goes to ZXJMSX and the lower bound to ZXJMXX,
                            // matching the column order used in the lookups. The maintainer name,
                            // maintainer id and current time are stamped from the session.
                            sSQL.Add("insert into XLXSBJDYZZ7(XLXSBJDYZZ7_JGBID,XLXSBJDYZZ7_XLXHID,XLXSBJDYZZ7_DYDJID,XLXSBJDYZZ7_XXJGID,XLXSBJDYZZ7_ZXJMSX,XLXSBJDYZZ7_ZXJMXX,XLXSBJDYZZ7_YZID,XLXSBJDYZZ7_YZZ,XLXSBJDYZZ7_WHR,XLXSBJDYZZ7_WHRID,XLXSBJDYZZ7_WHSJ)");
                            sSQL.Add(" values(:XLXSBJDYZZ7_JGBID,:XLXSBJDYZZ7_XLXHID,:XLXSBJDYZZ7_DYDJID,:XLXSBJDYZZ7_XXJGID,:XLXSBJDYZZ7_ZXJMSX,:XLXSBJDYZZ7_ZXJMXX,:XLXSBJDYZZ7_YZID,:XLXSBJDYZZ7_YZZ,:XLXSBJDYZZ7_WHR,:XLXSBJDYZZ7_WHRID,:XLXSBJDYZZ7_WHSJ)");
                            sSQL.ParamByName("XLXSBJDYZZ7_JGBID").Value = txtJGBID.Value.Trim();
                            sSQL.ParamByName("XLXSBJDYZZ7_XLXHID").Value = aXLXHID;
                            sSQL.ParamByName("XLXSBJDYZZ7_DYDJID").Value = aDYDJID;
                            sSQL.ParamByName("XLXSBJDYZZ7_XXJGID").Value = aXXJGID;
                            sSQL.ParamByName("XLXSBJDYZZ7_ZXJMSX").Value = aSMaxNum;
                            sSQL.ParamByName("XLXSBJDYZZ7_ZXJMXX").Value = aSMinNum;
                            sSQL.ParamByName("XLXSBJDYZZ7_YZID").Value = VoltageFactorComboBox.SelectedValue.Trim();
                            sSQL.ParamByName("XLXSBJDYZZ7_YZZ").Value = aYZZ;
                            sSQL.ParamByName("XLXSBJDYZZ7_WHR").Value = tSession.UserName;
                            sSQL.ParamByName("XLXSBJDYZZ7_WHRID").Value = tSession.UserId;
                            sSQL.ParamByName("XLXSBJDYZZ7_WHSJ").Value = System.DateTime.Now;
                            dberp.ExecSQL(sSQL);
                        }
                    }
                    else
                    {
                        //用新值覆盖
                        sSQL.Clear();
                        // Only the value and the maintainer fields change. The seven key fields
                        // form the WHERE clause, so the record matched at the exact-key test is
                        // the one updated.
                        sSQL.Add("update XLXSBJDYZZ7 set XLXSBJDYZZ7_YZZ = :pYZZ,XLXSBJDYZZ7_WHR = :pWHR,XLXSBJDYZZ7_WHRID =:pWHRID,XLXSBJDYZZ7_WHSJ =:pWHSJ ");
                        sSQL.Add(" where XLXSBJDYZZ7_JGBID=:XLXSBJDYZZ7_JGBID");
                        sSQL.Add("   and XLXSBJDYZZ7_XLXHID=:XLXSBJDYZZ7_XLXHID");
                        sSQL.Add("   and XLXSBJDYZZ7_DYDJID=:XLXSBJDYZZ7_DYDJID");
                        sSQL.Add("   and XLXSBJDYZZ7_XXJGID=:XLXSBJDYZZ7_XXJGID");
                        sSQL.Add("   and XLXSBJDYZZ7_ZXJMSX=:XLXSBJDYZZ7_ZXJMSX");
                        sSQL.Add("   and XLXSBJDYZZ7_ZXJMXX=:XLXSBJDYZZ7_ZXJMXX");
                        sSQL.Add("   and XLXSBJDYZZ7_YZID=:XLXSBJDYZZ7_YZID");
                        sSQL.ParamByName("XLXSBJDYZZ7_JGBID").Value = txtJGBID.Value.Trim();
                        sSQL.ParamByName("XLXSBJDYZZ7_XLXHID").Value = aXLXHID;
                        sSQL.ParamByName("XLXSBJDYZZ7_DYDJID").Value = aDYDJID;
                        sSQL.ParamByName("XLXSBJDYZZ7_XXJGID").Value = aXXJGID;
                        sSQL.ParamByName("XLXSBJDYZZ7_ZXJMSX").Value = aSMaxNum;
                        sSQL.ParamByName("XLXSBJDYZZ7_ZXJMXX").Value = aSMinNum;
                        sSQL.ParamByName("XLXSBJDYZZ7_YZID").Value = VoltageFactorComboBox.SelectedValue.Trim();
                        sSQL.ParamByName("pYZZ").Value = aYZZ;
                        sSQL.ParamByName("pWHR").Value = tSession.UserName;
                        sSQL.ParamByName("pWHRID").Value = tSession.UserId;
                        sSQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                        dberp.ExecSQL(sSQL);

                    }
                    j++;
                }
            }
            else
            {
                // Column layouts: the first DataRow holds the sheet's header cells. j starts at 1
                // so that row is skipped, and the first data row is reported as row 2.
                j = 1;
                if (PageParam.GetRTrimString("DRFS").Equals("LMDR"))
                {
                    //首先检验栏目区间
                    //验证栏目区间是否合法
                    string yzztj = "";
                    // l is the 1-based column number. Columns from the fourth onward hold
                    // sections, blank header cells are ignored, and each header must parse to a
                    // number above 0. Example: headers 10, blank, 16 give yzztj "10,16".
                    int l = 1;
                    foreach (DataColumn dc in ds.Tables[0].Rows[0].Table.Columns)
                    {
                        if (l > 3)
                        {
                            if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0][dc].ToString().Trim()))
                            {
                                double aNum = CMISproConvert.StrToFloat(ds.Tables[0].Rows[0][dc].ToString().Trim());
                                if (aNum <= 0)
                                    throw new Exception("第" + l.ToString().Trim() + "列主芯截面不合法！");

                                if (!yzztj.Equals(""))
                                    yzztj += ",";
                                yzztj += ds.Tables[0].Rows[0][dc].ToString().Trim();
                            }
                        }
                        l++;
                    }

                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Skips the header row, leaving j at 2 for the first data row.
                        if (j == 1)
                        {
                            j++;
                            continue;
                        }

                        string aXLXHID = sGetCellTest(dr, 0).Trim();
                        string aDYDJID = sGetCellTest(dr, 1).Trim();
                        aDYDJID = aDYDJID.Trim().Equals("") ? " " : aDYDJID.Trim();
                        string aXXJGID = sGetCellTest(dr, 2).Trim();
                        aXXJGID = aXXJGID.Trim().Equals("") ? " " : aXXJGID.Trim();

                        if (aXLXHID.Trim().Equals(""))
                        {
                            throw new Exception("第" + j + "行型号为空！");
                        }
                        if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXHB where XLXHB_XLXHID='{0}' and ISNULL(XLXHB_TYBZ,'N') <> 'Y' ", EscapeSqlText(aXLXHID))))
                        {
                            throw new Exception("第" + j + "行型号[" + aXLXHID + "]不存在或已停用！");
                        }
                        if (!aDYDJID.Trim().Equals("") && !CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLDYDJB where XLDYDJB_DYDJID='{0}' and ISNULL(XLDYDJB_TYBZ,'N') <> 'Y' ", EscapeSqlText(aDYDJID))))
                        {
                            throw new Exception("第" + j + "行电压等级[" + aDYDJID + "]不存在或已停用！");
                        }

                        // The factor value for each listed section is read from the column under
                        // its header (index i-1, starting at 3); blank header columns are passed
                        // over, as they were when the headers were collected above.
                        int i = 4;
                        foreach (string str in yzztj.Split(','))
                        {
                            string strYZ = str;

                            // A single section becomes a range whose lower and upper bounds are
                            // both the header value; for example, header 16 is stored as 16～16.
                            // The header check already rejected 0, so these ranges are never
                            // open-ended.
                            double aSMinNum = CMISproConvert.StrToFloat(strYZ);
                            double aSMaxNum = CMISproConvert.StrToFloat(strYZ);
                            while (i <= ds.Tables[0].Columns.Count && ds.Tables[0].Rows[0][i - 1].ToString().Trim().Equals(""))
                            {
                                i++;
                            }
                            double aYZZ = CMISproConvert.StrToFloat(dr[i - 1].ToString().Trim(), 0);

                            // Same exact-match, overlap, insert or update steps as the DRWJ
                            // branch, run once for each section column of the row.
                            if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID='{0}' and XLXSBJDYZZ7_XLXHID='{1}' and XLXSBJDYZZ7_DYDJID='{2}' and XLXSBJDYZZ7_XXJGID='{3}' and XLXSBJDYZZ7_ZXJMSX='{4}' and XLXSBJDYZZ7_ZXJMXX='{5}' and XLXSBJDYZZ7_YZID='{6}'", EscapeSqlText(txtJGBID.Value.Trim()), EscapeSqlText(aXLXHID), EscapeSqlText(aDYDJID), EscapeSqlText(aXXJGID), aSMaxNum, aSMinNum, EscapeSqlText(VoltageFactorComboBox.SelectedValue.Trim()))))
                            {
                                if (AllowInsertCheckBox.Checked)
                                {
                                    sSQL.Clear();
                                    sSQL.Add("select XLXSBJDYZZ7_XLXHID, XLXSBJDYZZ7_DYDJID, XLXSBJDYZZ7_XXJGID, XLXSBJDYZZ7_ZXJMXX,XLXSBJDYZZ7_ZXJMSX ");
                                    sSQL.Add("from XLXSBJDYZZ7 ");
                                    sSQL.Add("where XLXSBJDYZZ7_JGBID=:pJGBID and XLXSBJDYZZ7_YZID=:pYZID ");
                                    sSQL.Add(" and XLXSBJDYZZ7_XLXHID=:pXLXHID and XLXSBJDYZZ7_DYDJID=:pDYDJID ");
                                    sSQL.Add(" and XLXSBJDYZZ7_XXJGID=:pXXJGID  ");
                                    sSQL.Add(" and ((XLXSBJDYZZ7_ZXJMXX>=:pZXJMXX ");
                                    if (aSMaxNum != 0)
                                    {
                                        sSQL.Add("   and XLXSBJDYZZ7_ZXJMXX<=:pZXJMSX ");
                                    }
                                    sSQL.Add("        ) ");
                                    sSQL.Add("     or (");

                                    if (aSMaxNum != 0)
                                    {
                                        sSQL.Add("     XLXSBJDYZZ7_ZXJMSX>0 and XLXSBJDYZZ7_ZXJMSX>=:pZXJMXX and XLXSBJDYZZ7_ZXJMSX<=:pZXJMSX ");
                                    }
                                    else
                                    {
                                        sSQL.Add("     (XLXSBJDYZZ7_ZXJMSX>0 and XLXSBJDYZZ7_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZ7_ZXJMSX=0) ");
                                    }
                                    sSQL.Add("        ) ");
                                    sSQL.Add("     or (XLXSBJDYZZ7_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZ7_ZXJMSX=0 or XLXSBJDYZZ7_ZXJMSX>=:pZXJMSX))");
                                    sSQL.Add("      ) ");
                                    sSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                                    sSQL.ParamByName("pYZID").Value = VoltageFactorComboBox.SelectedValue.Trim();
                                    sSQL.ParamByName("pXLXHID").Value = aXLXHID;
                                    sSQL.ParamByName("pDYDJID").Value = aDYDJID;
                                    sSQL.ParamByName("pXXJGID").Value = aXXJGID;
                                    sSQL.ParamByName("pZXJMXX").Value = aSMinNum;
                                    if (aSMaxNum != 0)
                                    {
                                        sSQL.ParamByName("pZXJMSX").Value = aSMaxNum;
                                    }

                                    DataSet dsHJT = dberp.OpenDataSet(sSQL);
                                    if (dsHJT.Tables[0].Rows.Count > 0)
                                    {
                                        string strSXQJ = "";
                                        string strTSM = "（型号：" + dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_XLXHID"].ToString().Trim() + "，电压等级：" + dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_DYDJID"].ToString().Trim()
                                            + "，芯线结构：" + dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_XXJGID"].ToString().Trim() + "）";
                                        if (CMISproConvert.StrToFloat(dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMSX"].ToString()) != 0)
                                            strSXQJ = dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMXX"].ToString().Trim() + "～" + dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMSX"].ToString().Trim();
                                        else
                                            strSXQJ = dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMXX"].ToString().Trim() + "～--";

                                        // Names both the sheet row j and the 1-based column i the
                                        // value came from.
                                        throw new Exception(string.Format("第" + j + "行第" + i.ToString().Trim() + "列因子{1}的记录与已有主芯截面区间【{0}】{2}的记录有交集！", strSXQJ, VoltageFactorComboBox.SelectedItem.Text.Trim(), strTSM));
                                    }

                                    //增加
                                    sSQL.Clear();
                                    sSQL.Add("insert into XLXSBJDYZZ7(XLXSBJDYZZ7_JGBID,XLXSBJDYZZ7_XLXHID,XLXSBJDYZZ7_DYDJID,XLXSBJDYZZ7_XXJGID,XLXSBJDYZZ7_ZXJMSX,XLXSBJDYZZ7_ZXJMXX,XLXSBJDYZZ7_YZID,XLXSBJDYZZ7_YZZ,XLXSBJDYZZ7_WHR,XLXSBJDYZZ7_WHRID,XLXSBJDYZZ7_WHSJ)");
                                    sSQL.Add(" values(:XLXSBJDYZZ7_JGBID,:XLXSBJDYZZ7_XLXHID,:XLXSBJDYZZ7_DYDJID,:XLXSBJDYZZ7_XXJGID,:XLXSBJDYZZ7_ZXJMSX,:XLXSBJDYZZ7_ZXJMXX,:XLXSBJDYZZ7_YZID,:XLXSBJDYZZ7_YZZ,:XLXSBJDYZZ7_WHR,:XLXSBJDYZZ7_WHRID,:XLXSBJDYZZ7_WHSJ)");
                                    sSQL.ParamByName("XLXSBJDYZZ7_JGBID").Value = txtJGBID.Value.Trim();
                                    sSQL.ParamByName("XLXSBJDYZZ7_XLXHID").Value = aXLXHID;
                                    sSQL.ParamByName("XLXSBJDYZZ7_DYDJID").Value = aDYDJID;
                                    sSQL.ParamByName("XLXSBJDYZZ7_XXJGID").Value = aXXJGID;
                                    sSQL.ParamByName("XLXSBJDYZZ7_ZXJMSX").Value = aSMaxNum;
                                    sSQL.ParamByName("XLXSBJDYZZ7_ZXJMXX").Value = aSMinNum;
                                    sSQL.ParamByName("XLXSBJDYZZ7_YZID").Value = VoltageFactorComboBox.SelectedValue.Trim();
                                    sSQL.ParamByName("XLXSBJDYZZ7_YZZ").Value = aYZZ;
                                    sSQL.ParamByName("XLXSBJDYZZ7_WHR").Value = tSession.UserName;
                                    sSQL.ParamByName("XLXSBJDYZZ7_WHRID").Value = tSession.UserId;
                                    sSQL.ParamByName("XLXSBJDYZZ7_WHSJ").Value = System.DateTime.Now;
                                    dberp.ExecSQL(sSQL);
                                }
                            }
                            else
                            {
                                //用新值覆盖
                                sSQL.Clear();
                                sSQL.Add("update XLXSBJDYZZ7 set XLXSBJDYZZ7_YZZ = :pYZZ,XLXSBJDYZZ7_WHR = :pWHR,XLXSBJDYZZ7_WHRID =:pWHRID,XLXSBJDYZZ7_WHSJ =:pWHSJ ");
                                sSQL.Add(" where XLXSBJDYZZ7_JGBID=:XLXSBJDYZZ7_JGBID");
                                sSQL.Add("   and XLXSBJDYZZ7_XLXHID=:XLXSBJDYZZ7_XLXHID");
                                sSQL.Add("   and XLXSBJDYZZ7_DYDJID=:XLXSBJDYZZ7_DYDJID");
                                sSQL.Add("   and XLXSBJDYZZ7_XXJGID=:XLXSBJDYZZ7_XXJGID");
                                sSQL.Add("   and XLXSBJDYZZ7_ZXJMSX=:XLXSBJDYZZ7_ZXJMSX");
                                sSQL.Add("   and XLXSBJDYZZ7_ZXJMXX=:XLXSBJDYZZ7_ZXJMXX");
                                sSQL.Add("   and XLXSBJDYZZ7_YZID=:XLXSBJDYZZ7_YZID");
                                sSQL.ParamByName("XLXSBJDYZZ7_JGBID").Value = txtJGBID.Value.Trim();
                                sSQL.ParamByName("XLXSBJDYZZ7_XLXHID").Value = aXLXHID;
                                sSQL.ParamByName("XLXSBJDYZZ7_DYDJID").Value = aDYDJID;
                                sSQL.ParamByName("XLXSBJDYZZ7_XXJGID").Value = aXXJGID;
                                sSQL.ParamByName("XLXSBJDYZZ7_ZXJMSX").Value = aSMaxNum;
                                sSQL.ParamByName("XLXSBJDYZZ7_ZXJMXX").Value = aSMinNum;
                                sSQL.ParamByName("XLXSBJDYZZ7_YZID").Value = VoltageFactorComboBox.SelectedValue.Trim();
                                sSQL.ParamByName("pYZZ").Value = aYZZ;
                                sSQL.ParamByName("pWHR").Value = tSession.UserName;
                                sSQL.ParamByName("pWHRID").Value = tSession.UserId;
                                sSQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                dberp.ExecSQL(sSQL);

                            }
                            // Moves past the column just used, so the next section starts scanning
                            // at the following column.
                            i++;
                        }

                        j++;

                    }
                }
                else
                {
                    //首先检验栏目区间
                    //验证栏目区间是否合法
                    string yzztj = "";
                    int l = 1;
                    foreach (DataColumn dc in ds.Tables[0].Rows[0].Table.Columns)
                    {
                        if (l > 3)
                        {
                            if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0][dc].ToString().Trim()))
                            {
                                // '-' and ',' are turned into '~', so "10-25", "10,25" and "10~25"
                                // all become "10~25". This also keeps commas out of the entries of
                                // the comma-joined yzztj list.
                                string strNum = ds.Tables[0].Rows[0][dc].ToString().Trim();
                                strNum = strNum.Replace('-', '~');
                                strNum = strNum.Replace(',', '~');

                                // Exactly two pieces are required: "10" or "10~25~35" is rejected.
                                // A leading minus adds a piece, so "-5-10" becomes "~5~10" and
                                // fails here before the negative-bound test.
                                if (strNum.Split('~').Length != 2)
                                    throw new Exception("第" + l.ToString().Trim() + "列主芯截面范围不合法！");

                                double aSMinNum = CMISproConvert.StrToFloat(strNum.Split('~')[0].Trim());
                                double aSMaxNum = CMISproConvert.StrToFloat(strNum.Split('~')[1].Trim());

                                // Same bound rules as the DRWJ branch. For example, "240~0" means
                                // 240 and above, and "240~120" is rejected.
                                if (aSMinNum < 0)
                                {
                                    throw new Exception("第" + l.ToString().Trim() + "列主芯截面下限[" + aSMinNum.ToString().Trim() + "]--不允许为负数！");
                                }
                                if (aSMaxNum < 0)
                                {
                                    throw new Exception("第" + l.ToString().Trim() + "列主芯截面上限[" + aSMaxNum.ToString().Trim() + "]--不允许为负数！");
                                }
                                if (aSMaxNum != 0)
                                {
                                    if (aSMinNum > aSMaxNum)
                                    {
                                        throw new Exception("第" + l.ToString().Trim() + "列主芯截面下限[" + aSMinNum.ToString().Trim() + "]不允许超过主芯截面上限[" + aSMaxNum.ToString().Trim() + "]！");
                                    }
                                }

                                if (!yzztj.Equals(""))
                                    yzztj += ",";
                                // Stores the normalized text, for example "10~25,35~50". The row
                                // loop splits it back into bounds.
                                yzztj += strNum;
                            }
                        }
                        l++;
                    }



                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        if (j == 1)
                        {
                            j++;
                            continue;
                        }

                        string aXLXHID = sGetCellTest(dr, 0).Trim();
                        string aDYDJID = sGetCellTest(dr, 1).Trim();
                        aDYDJID = aDYDJID.Trim().Equals("") ? " " : aDYDJID.Trim();
                        string aXXJGID = sGetCellTest(dr, 2).Trim();
                        aXXJGID = aXXJGID.Trim().Equals("") ? " " : aXXJGID.Trim();

                        if (aXLXHID.Trim().Equals(""))
                        {
                            throw new Exception("第" + j + "行型号为空！");
                        }
                        if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXHB where XLXHB_XLXHID='{0}' and ISNULL(XLXHB_TYBZ,'N') <> 'Y' ", EscapeSqlText(aXLXHID))))
                        {
                            throw new Exception("第" + j + "行型号[" + aXLXHID + "]不存在或已停用！");
                        }
                        if (!aDYDJID.Trim().Equals("") && !CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLDYDJB where XLDYDJB_DYDJID='{0}' and ISNULL(XLDYDJB_TYBZ,'N') <> 'Y' ", EscapeSqlText(aDYDJID))))
                        {
                            throw new Exception("第" + j + "行电压等级[" + aDYDJID + "]不存在或已停用！");
                        }

                        // Same column walk as the LMDR branch: i is the 1-based column, and blank
                        // header columns are stepped over so each range reads the value under its
                        // own header.
                        int i = 4;
                        foreach (string str in yzztj.Split(','))
                        {
                            string strYZ = str;

                            // Re-splits each stored "lower~upper" entry. The header loop
                            // guaranteed exactly two pieces.
                            double aSMinNum = CMISproConvert.StrToFloat(strYZ.Split('~')[0].Trim());
                            double aSMaxNum = CMISproConvert.StrToFloat(strYZ.Split('~')[1].Trim());
                            while (i <= ds.Tables[0].Columns.Count && ds.Tables[0].Rows[0][i - 1].ToString().Trim().Equals(""))
                            {
                                i++;
                            }
                            double aYZZ = CMISproConvert.StrToFloat(dr[i - 1].ToString().Trim(), 0);

                            // Same exact-match, overlap, insert or update steps as the other
                            // branches, run once for each range column of the row.
                            if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID='{0}' and XLXSBJDYZZ7_XLXHID='{1}' and XLXSBJDYZZ7_DYDJID='{2}' and XLXSBJDYZZ7_XXJGID='{3}' and XLXSBJDYZZ7_ZXJMSX='{4}' and XLXSBJDYZZ7_ZXJMXX='{5}' and XLXSBJDYZZ7_YZID='{6}'", EscapeSqlText(txtJGBID.Value.Trim()), EscapeSqlText(aXLXHID), EscapeSqlText(aDYDJID), EscapeSqlText(aXXJGID), aSMaxNum, aSMinNum, EscapeSqlText(VoltageFactorComboBox.SelectedValue.Trim()))))
                            {
                                if (AllowInsertCheckBox.Checked)
                                {
                                    sSQL.Clear();
                                    sSQL.Add("select XLXSBJDYZZ7_XLXHID, XLXSBJDYZZ7_DYDJID, XLXSBJDYZZ7_XXJGID, XLXSBJDYZZ7_ZXJMXX,XLXSBJDYZZ7_ZXJMSX ");
                                    sSQL.Add("from XLXSBJDYZZ7 ");
                                    sSQL.Add("where XLXSBJDYZZ7_JGBID=:pJGBID and XLXSBJDYZZ7_YZID=:pYZID ");
                                    sSQL.Add(" and XLXSBJDYZZ7_XLXHID=:pXLXHID and XLXSBJDYZZ7_DYDJID=:pDYDJID ");
                                    sSQL.Add(" and XLXSBJDYZZ7_XXJGID=:pXXJGID  ");
                                    sSQL.Add(" and ((XLXSBJDYZZ7_ZXJMXX>=:pZXJMXX ");
                                    if (aSMaxNum != 0)
                                    {
                                        sSQL.Add("   and XLXSBJDYZZ7_ZXJMXX<=:pZXJMSX ");
                                    }
                                    sSQL.Add("        ) ");
                                    sSQL.Add("     or (");

                                    if (aSMaxNum != 0)
                                    {
                                        sSQL.Add("     XLXSBJDYZZ7_ZXJMSX>0 and XLXSBJDYZZ7_ZXJMSX>=:pZXJMXX and XLXSBJDYZZ7_ZXJMSX<=:pZXJMSX ");
                                    }
                                    else
                                    {
                                        sSQL.Add("     (XLXSBJDYZZ7_ZXJMSX>0 and XLXSBJDYZZ7_ZXJMSX>=:pZXJMXX) or (XLXSBJDYZZ7_ZXJMSX=0) ");
                                    }
                                    sSQL.Add("        ) ");
                                    sSQL.Add("     or (XLXSBJDYZZ7_ZXJMXX<=:pZXJMXX and (XLXSBJDYZZ7_ZXJMSX=0 or XLXSBJDYZZ7_ZXJMSX>=:pZXJMSX))");
                                    sSQL.Add("      ) ");
                                    sSQL.ParamByName("pJGBID").Value = txtJGBID.Value.Trim();
                                    sSQL.ParamByName("pYZID").Value = VoltageFactorComboBox.SelectedValue.Trim();
                                    sSQL.ParamByName("pXLXHID").Value = aXLXHID;
                                    sSQL.ParamByName("pDYDJID").Value = aDYDJID;
                                    sSQL.ParamByName("pXXJGID").Value = aXXJGID;
                                    sSQL.ParamByName("pZXJMXX").Value = aSMinNum;
                                    if (aSMaxNum != 0)
                                    {
                                        sSQL.ParamByName("pZXJMSX").Value = aSMaxNum;
                                    }

                                    DataSet dsHJT = dberp.OpenDataSet(sSQL);
                                    if (dsHJT.Tables[0].Rows.Count > 0)
                                    {
                                        string strSXQJ = "";
                                        string strTSM = "（型号：" + dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_XLXHID"].ToString().Trim() + "，电压等级：" + dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_DYDJID"].ToString().Trim()
                                            + "，芯线结构：" + dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_XXJGID"].ToString().Trim() + "）";
                                        if (CMISproConvert.StrToFloat(dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMSX"].ToString()) != 0)
                                            strSXQJ = dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMXX"].ToString().Trim() + "～" + dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMSX"].ToString().Trim();
                                        else
                                            strSXQJ = dsHJT.Tables[0].Rows[0]["XLXSBJDYZZ7_ZXJMXX"].ToString().Trim() + "～--";

                                        // Names both the sheet row j and the 1-based column i the
                                        // value came from.
                                        throw new Exception(string.Format("第" + j + "行第" + i.ToString().Trim() + "列因子{1}的记录与已有主芯截面区间【{0}】{2}的记录有交集！", strSXQJ, VoltageFactorComboBox.SelectedItem.Text.Trim(), strTSM));
                                    }

                                    //增加
                                    sSQL.Clear();
                                    sSQL.Add("insert into XLXSBJDYZZ7(XLXSBJDYZZ7_JGBID,XLXSBJDYZZ7_XLXHID,XLXSBJDYZZ7_DYDJID,XLXSBJDYZZ7_XXJGID,XLXSBJDYZZ7_ZXJMSX,XLXSBJDYZZ7_ZXJMXX,XLXSBJDYZZ7_YZID,XLXSBJDYZZ7_YZZ,XLXSBJDYZZ7_WHR,XLXSBJDYZZ7_WHRID,XLXSBJDYZZ7_WHSJ)");
                                    sSQL.Add(" values(:XLXSBJDYZZ7_JGBID,:XLXSBJDYZZ7_XLXHID,:XLXSBJDYZZ7_DYDJID,:XLXSBJDYZZ7_XXJGID,:XLXSBJDYZZ7_ZXJMSX,:XLXSBJDYZZ7_ZXJMXX,:XLXSBJDYZZ7_YZID,:XLXSBJDYZZ7_YZZ,:XLXSBJDYZZ7_WHR,:XLXSBJDYZZ7_WHRID,:XLXSBJDYZZ7_WHSJ)");
                                    sSQL.ParamByName("XLXSBJDYZZ7_JGBID").Value = txtJGBID.Value.Trim();
                                    sSQL.ParamByName("XLXSBJDYZZ7_XLXHID").Value = aXLXHID;
                                    sSQL.ParamByName("XLXSBJDYZZ7_DYDJID").Value = aDYDJID;
                                    sSQL.ParamByName("XLXSBJDYZZ7_XXJGID").Value = aXXJGID;
                                    sSQL.ParamByName("XLXSBJDYZZ7_ZXJMSX").Value = aSMaxNum;
                                    sSQL.ParamByName("XLXSBJDYZZ7_ZXJMXX").Value = aSMinNum;
                                    sSQL.ParamByName("XLXSBJDYZZ7_YZID").Value = VoltageFactorComboBox.SelectedValue.Trim();
                                    sSQL.ParamByName("XLXSBJDYZZ7_YZZ").Value = aYZZ;
                                    sSQL.ParamByName("XLXSBJDYZZ7_WHR").Value = tSession.UserName;
                                    sSQL.ParamByName("XLXSBJDYZZ7_WHRID").Value = tSession.UserId;
                                    sSQL.ParamByName("XLXSBJDYZZ7_WHSJ").Value = System.DateTime.Now;
                                    dberp.ExecSQL(sSQL);
                                }
                            }
                            else
                            {
                                //用新值覆盖
                                sSQL.Clear();
                                sSQL.Add("update XLXSBJDYZZ7 set XLXSBJDYZZ7_YZZ = :pYZZ,XLXSBJDYZZ7_WHR = :pWHR,XLXSBJDYZZ7_WHRID =:pWHRID,XLXSBJDYZZ7_WHSJ =:pWHSJ ");
                                sSQL.Add(" where XLXSBJDYZZ7_JGBID=:XLXSBJDYZZ7_JGBID");
                                sSQL.Add("   and XLXSBJDYZZ7_XLXHID=:XLXSBJDYZZ7_XLXHID");
                                sSQL.Add("   and XLXSBJDYZZ7_DYDJID=:XLXSBJDYZZ7_DYDJID");
                                sSQL.Add("   and XLXSBJDYZZ7_XXJGID=:XLXSBJDYZZ7_XXJGID");
                                sSQL.Add("   and XLXSBJDYZZ7_ZXJMSX=:XLXSBJDYZZ7_ZXJMSX");
                                sSQL.Add("   and XLXSBJDYZZ7_ZXJMXX=:XLXSBJDYZZ7_ZXJMXX");
                                sSQL.Add("   and XLXSBJDYZZ7_YZID=:XLXSBJDYZZ7_YZID");
                                sSQL.ParamByName("XLXSBJDYZZ7_JGBID").Value = txtJGBID.Value.Trim();
                                sSQL.ParamByName("XLXSBJDYZZ7_XLXHID").Value = aXLXHID;
                                sSQL.ParamByName("XLXSBJDYZZ7_DYDJID").Value = aDYDJID;
                                sSQL.ParamByName("XLXSBJDYZZ7_XXJGID").Value = aXXJGID;
                                sSQL.ParamByName("XLXSBJDYZZ7_ZXJMSX").Value = aSMaxNum;
                                sSQL.ParamByName("XLXSBJDYZZ7_ZXJMXX").Value = aSMinNum;
                                sSQL.ParamByName("XLXSBJDYZZ7_YZID").Value = VoltageFactorComboBox.SelectedValue.Trim();
                                sSQL.ParamByName("pYZZ").Value = aYZZ;
                                sSQL.ParamByName("pWHR").Value = tSession.UserName;
                                sSQL.ParamByName("pWHRID").Value = tSession.UserId;
                                sSQL.ParamByName("pWHSJ").Value = System.DateTime.Now;
                                dberp.ExecSQL(sSQL);

                            }
                            i++;
                        }

                        j++;

                    }
                }
            }
        }




        /// <summary>
        /// 判断导入文件的格式是否正确
        /// </summary>
        private void ExcelColumnValid(DataSet ds)
        {
            // Expected headers keyed by column index as text. Only the first six entries are used
            // in DRWJ, and only the first three in the other layouts.
            Dictionary<string, string> Dict_File = new Dictionary<string, string>();
            Dict_File.Add("0", "型号");
            Dict_File.Add("1", "电压等级");
            Dict_File.Add("2", "芯线结构");
            Dict_File.Add("3", "主芯截面始");
            Dict_File.Add("4", "主芯截面止");
            // The sixth expected header is the selected factor's display text including its unit
            // suffix, for example "A(元)".
            Dict_File.Add("5", VoltageFactorComboBox.SelectedItem.Text.Trim());
            if (PageParam.GetRTrimString("DRFS").Equals("DRWJ"))
            {
                // DRWJ compares the names of the first six columns. A sheet with fewer columns
                // makes Columns[i] throw, and btnQD_Click shows that exception text.
                for (int i = 0; i < 6; i++)
                {
                    if (!ds.Tables[0].Columns[i].ColumnName.Trim().Equals(Dict_File[i.ToString()].Trim()))
                    {
                        throw new Exception("导入文件的内容格式不正确，Excel栏目依次为：型号、电压等级、芯线结构、主芯截面始、主芯截面止、" + VoltageFactorComboBox.SelectedItem.Text.Trim() + "！");
                    }
                }
            }
            else if (PageParam.GetRTrimString("DRFS").Equals("LMDR"))
            {
                // Column layouts compare the first three cells of Rows[0]. Section and range
                // headers beyond them are validated in InsertYZZ7.
                for (int i = 0; i < 3; i++)
                {
                    if (!ds.Tables[0].Rows[0][i].ToString().Trim().Equals(Dict_File[i.ToString()].Trim()))
                    {
                        throw new Exception("导入文件的内容格式不正确，Excel栏目依次为：型号、电压等级、芯线结构、主芯截面栏目1、主芯截面栏目2、……！");
                    }
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    if (!ds.Tables[0].Rows[0][i].ToString().Trim().Equals(Dict_File[i.ToString()].Trim()))
                    {
                        throw new Exception("导入文件的内容格式不正确，Excel栏目依次为：型号、电压等级、芯线结构、主芯截面范围栏目1、主芯截面范围栏目2、……！");
                    }
                }
            }

        }


        /// <summary>
        /// Closes the dialog without reading or writing anything.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }


        /// <summary>
        /// Reads the uploaded sheet through TExcelData. DRWJ uses one overload, and the other
        /// layouts pass one more false argument before reading their headers from the first row.
        /// </summary>
        private void ReadWJ(string sPath, ref DataSet aDataExcel)
        {
            string ErrMsg = "";
            if (PageParam.GetRTrimString("DRFS").Equals("DRWJ"))
                aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref ErrMsg);
            else
                aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false,false, ref ErrMsg);

            // The reader reports failure through ErrMsg instead of throwing. A non-empty message
            // is turned into an exception so btnQD_Click rolls back and shows the reason.
            if (!ErrMsg.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！具体原因：" + ErrMsg);
            }

        }

        /// <summary>
        /// Cell text by index, trimmed and with CR LF and LF removed. For example, "YJV\r\n22"
        /// becomes "YJV22", so a line break inside a cell does not split a key.
        /// </summary>
        private string sGetCellTest(DataRow Row, int ColumnIndex)
        {
            return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }

        /// <summary>
        /// Doubles each single quote for use inside a quoted SQL literal; "a'b" becomes "a''b".
        /// Null gives an empty string.
        /// </summary>
        private string EscapeSqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Typed view of the master page, used in Page_Load to switch off its toolbar buttons.
        /// </summary>
        public BraraRia.N_MODEL.Page.MasterSingleCard Master
        {
            get { return (BraraRia.N_MODEL.Page.MasterSingleCard)base.Master; }
        }
    }
}
