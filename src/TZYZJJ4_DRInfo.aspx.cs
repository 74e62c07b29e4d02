/*
 * Imports cable price-adjustment factor values from an uploaded Excel file into XLXSJGBYZZ4 for
 * the price table id held in txtJGBID. Page_Load fills the factor combo from XLXSTZYZ on the first
 * request. btnQD_Click reads the file, checks its headers with ExcelColumnValid, then lets
 * InsertYZZ4 walk the sheet and call SaveFactorValue for each value, all inside one transaction.
 * The request parameter DRFS picks the layout: DRWJ has one row per range, LMDR has single
 * sections in a header row, and any other value has "lower~upper" ranges in a header row. Any
 * exception rolls the transaction back and shows its message.
 */
namespace BraraRia.CableSalesQuote
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using BraraRia.N_CONTROL;
    using BraraRia.N_MISPRO;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MISPRO.Utility;
    using BraraRia.N_MISPROAS;
    using BraraRia.N_MODEL.Page;

    public partial class TZYZJJ4_DRInfo : SingleCardBase
    {
        /// <summary>
        /// Handed to the base class as CurEntity in Page_Load; nothing else here reads it.
        /// </summary>
        private CableFactorEntity entity = new CableFactorEntity();

        /// <summary>
        /// Hides the base Master with a typed cast so Page_Load can switch off the master's toolbar
        /// buttons.
        /// </summary>
        public MasterSingleCard Master
        {
            get
            {
                return (MasterSingleCard)base.Master;
            }
        }

        protected void btnQD_Click(object sender, EventArgs e)
        {
            // A factor must be chosen first, because ExcelColumnValid and SaveFactorValue both
            // read the combo's selected value and text.
            if (this.AdjustFactorCombo.SelectedValue.Trim().Equals(""))
            {
                base.ShowMessage("请选择待设置的调价因子！");
            }
            else if (this.fupdPost.FilePath.Equals(""))
            {
                base.ShowMessage("请选择需要导入的文件！");
            }
            else
            {
                // One database object and one SqlBuilder serve the whole import, so every update
                // and insert runs in the transaction begun below.
                TDatabase dBERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder sSQL = new SqlBuilder(dBERP);
                try
                {
                    this.lblTitle.Text = "正在导入数据，请稍后...";
                    dBERP.BeginTrans();
                    DataSet aDataExcel = new DataSet();
                    // ExcelColumnValid reads DRWJ headers from column names and the other layouts'
                    // headers from the first data row, so each reader call picks its overload by
                    // DRFS to match.
                    if (AppRuntime.BitType == AppBitType.X86)
                    {
                        if (PageParam.GetRTrimString("DRFS").Equals("DRWJ"))
                        {
                            aDataExcel = XLBJDUtils.ReadFromExcelFile(this.fupdPost.FilePath, 0, "");
                        }
                        else
                        {
                            aDataExcel = XLBJDUtils.ReadFromExcelFile(this.fupdPost.FilePath, false, "");
                        }
                    }
                    else
                    {
                        this.ReadWJ(this.fupdPost.FilePath, ref aDataExcel);
                    }
                    // Headers are checked before any row is written, so a wrong layout fails
                    // before any database change.
                    this.ExcelColumnValid(aDataExcel);
                    this.InsertYZZ4(dBERP, sSQL, aDataExcel);
                    // Commit happens only after every row has passed its checks; then the dialog
                    // closes itself.
                    dBERP.CommitTrans();
                    base.ShowMessage("设置完成！");
                    DialogOperationScript script = new DialogOperationScript(this);
                    script.CloseSelf();
                    script.Execute();
                }
                catch (Exception exception)
                {
                    this.lblTitle.Text = "";
                    // Rolling back undoes every update and insert from earlier rows, so a failure
                    // leaves the import all-or-nothing.
                    dBERP.RollbackTrans();
                    base.ShowMessage(exception.Message);
                }
            }
        }

        /// <summary>
        /// Closes the dialog without touching the database.
        /// </summary>
        protected void btnQX_Click(object sender, EventArgs e)
        {
            base.CloseWindow();
        }

        /// <summary>
        /// Turns the read sheet into factor records; the DRWJ branch reads ranges per row, while
        /// the column layouts first collect section headers, then read one value per header cell.
        /// </summary>
        private void InsertYZZ4(TDatabase dberp, SqlBuilder sSQL, DataSet ds)
        {
            if (PageParam.GetRTrimString("DRFS").Equals("DRWJ"))
            {
                // Starts at 2 because the header is spreadsheet row 1, so messages name the row
                // the user sees: the first DataRow is reported as row 2.
                int rowNo = 2;
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    string xlxhId = this.sGetCellTest(row, 0).Trim();
                    // Blank voltage level or core structure becomes a single space, which is what
                    // is then checked, compared and stored.
                    string dydjId = this.GetCodeOrBlank(row, 1);
                    string xxjgId = this.GetCodeOrBlank(row, 2);
                    double lower = CMISproConvert.StrToFloat(this.sGetCellTest(row, 3).Trim());
                    double upper = CMISproConvert.StrToFloat(this.sGetCellTest(row, 4).Trim());
                    double factorValue = CMISproConvert.StrToFloat(this.sGetCellTest(row, 5), 0d);
                    // Codes are checked, then the range, then the value is saved; the first
                    // failure throws and aborts the import.
                    this.CheckRowCodes(rowNo, xlxhId, dydjId);
                    this.CheckSectionRange(rowNo, "行", lower, upper);
                    // {0}, {1} and {2} are filled by SaveFactorValue with the clashing range, the
                    // factor's display text and the clashing record's codes.
                    this.SaveFactorValue(dberp, sSQL, xlxhId, dydjId, xxjgId, lower, upper, factorValue,
                        "第" + rowNo + "行因子{1}的记录与已有或上一行主芯截面区间【{0}】{2}的记录有交集！");
                    rowNo++;
                }
                return;
            }

            // LMDR means single-section columns; any DRFS value other than DRWJ and LMDR is
            // treated as range columns.
            bool byColumns = PageParam.GetRTrimString("DRFS").Equals("LMDR");
            string sections = "";
            int columnNo = 1;
            // columnNo is 1-based; columns 1 to 3 hold the codes and columns with a blank header
            // are skipped, so only section headers are collected into a comma-joined list.
            foreach (DataColumn column in ds.Tables[0].Columns)
            {
                if (columnNo > 3 && !string.IsNullOrEmpty(ds.Tables[0].Rows[0][column].ToString().Trim()))
                {
                    string header = ds.Tables[0].Rows[0][column].ToString().Trim();
                    if (byColumns)
                    {
                        // A section header must be a positive number; it later serves as both
                        // lower and upper bound.
                        if (CMISproConvert.StrToFloat(header) <= 0d)
                        {
                            throw new Exception("第" + columnNo.ToString().Trim() + "列主芯截面不合法！");
                        }
                    }
                    else
                    {
                        // '-' and ',' are normalised to '~', so "10-25", "10,25" and "10~25" all
                        // give 10 and 25; removing commas also keeps the comma-joined list below
                        // splitting correctly.
                        header = header.Replace('-', '~');
                        header = header.Replace(',', '~');
                        string[] parts = header.Split(new char[] { '~' });
                        if (parts.Length != 2)
                        {
                            throw new Exception("第" + columnNo.ToString().Trim() + "列主芯截面范围不合法！");
                        }
                        double rangeLower = CMISproConvert.StrToFloat(parts[0].Trim());
                        double rangeUpper = CMISproConvert.StrToFloat(parts[1].Trim());
                        this.CheckSectionRange(columnNo, "列", rangeLower, rangeUpper);
                    }
                    if (!sections.Equals(""))
                    {
                        sections += ",";
                    }
                    sections += header;
                }
                columnNo++;
            }

            // Second pass over the same rows; lineNo 1 is the header row and is skipped, so lineNo
            // matches the spreadsheet row.
            int lineNo = 1;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (lineNo == 1)
                {
                    lineNo++;
                    continue;
                }
                string xlxhId = this.sGetCellTest(row, 0).Trim();
                string dydjId = this.GetCodeOrBlank(row, 1);
                string xxjgId = this.GetCodeOrBlank(row, 2);
                this.CheckRowCodes(lineNo, xlxhId, dydjId);
                // columnIndex is 1-based and starts at the first section column; for each section
                // it skips blank-header columns so the value read lines up with its header.
                // Example: column 4 blank, column 5 "10~25" gives the first section's value from
                // column 5.
                int columnIndex = 4;
                foreach (string section in sections.Split(new char[] { ',' }))
                {
                    double lower;
                    double upper;
                    if (byColumns)
                    {
                        // A single section is stored as a degenerate range, e.g. header "25" gives
                        // lower 25 and upper 25.
                        lower = CMISproConvert.StrToFloat(section);
                        upper = CMISproConvert.StrToFloat(section);
                    }
                    else
                    {
                        lower = CMISproConvert.StrToFloat(section.Split(new char[] { '~' })[0].Trim());
                        upper = CMISproConvert.StrToFloat(section.Split(new char[] { '~' })[1].Trim());
                    }
                    while (columnIndex <= ds.Tables[0].Columns.Count && ds.Tables[0].Rows[0][columnIndex - 1].ToString().Trim().Equals(""))
                    {
                        columnIndex++;
                    }
                    // columnIndex - 1 converts the 1-based column to the DataRow's 0-based index.
                    double factorValue = CMISproConvert.StrToFloat(row[columnIndex - 1].ToString().Trim(), 0d);
                    this.SaveFactorValue(dberp, sSQL, xlxhId, dydjId, xxjgId, lower, upper, factorValue,
                        "第" + lineNo.ToString().Trim() + "行第" + columnIndex.ToString().Trim() + "列因子{1}的记录与已有主芯截面区间【{0}】{2}的记录有交集！");
                    // Moves past the column just read, so the next section searches from the
                    // following column.
                    columnIndex++;
                }
                lineNo++;
            }
        }

        /// <summary>
        /// Returns the trimmed cell text, or a single space when it is blank, so blank codes are
        /// stored and matched as " ".
        /// </summary>
        private string GetCodeOrBlank(DataRow row, int columnIndex)
        {
            string value = this.sGetCellTest(row, columnIndex).Trim();
            return value.Trim().Equals("") ? " " : value.Trim();
        }

        /// <summary>
        /// Doubles single quotes for values placed inside quoted SQL literals built with
        /// string.Format; null is returned unchanged.
        /// </summary>
        private string EscapeSql(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// The model code is required and must exist in XLXHB with its stop flag not 'Y' (null
        /// counts as 'N'). Voltage level is optional: " " trims to empty and skips its check. Core
        /// structure is not checked.
        /// </summary>
        private void CheckRowCodes(int rowNo, string xlxhId, string dydjId)
        {
            if (xlxhId.Trim().Equals(""))
            {
                throw new Exception("第" + rowNo + "行型号为空！");
            }
            if (!CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLXHB where XLXHB_XLXHID='{0}' and ISNULL(XLXHB_TYBZ,'N') <> 'Y' ", this.EscapeSql(xlxhId))))
            {
                throw new Exception("第" + rowNo + "行型号[" + xlxhId + "]不存在或已停用！");
            }
            if (!dydjId.Trim().Equals("") && !CMISproDataBase.ExistsRecord("DBERP", string.Format("select 1 from XLDYDJB where XLDYDJB_DYDJID='{0}' and ISNULL(XLDYDJB_TYBZ,'N') <> 'Y' ", this.EscapeSql(dydjId))))
            {
                throw new Exception("第" + rowNo + "行电压等级[" + dydjId + "]不存在或已停用！");
            }
        }

        /// <summary>
        /// unit is "行" or "列" from the caller, for the message. An upper bound of 0 means
        /// open-ended, so lower &gt; upper is not checked then: lower 50 with upper 0 passes and
        /// means 50 and above.
        /// </summary>
        private void CheckSectionRange(int number, string unit, double lower, double upper)
        {
            if (lower < 0d)
            {
                throw new Exception("第" + number + unit + "主芯截面下限[" + lower.ToString().Trim() + "]--不允许为负数！");
            }
            if (upper < 0d)
            {
                throw new Exception("第" + number + unit + "主芯截面上限[" + upper.ToString().Trim() + "]--不允许为负数！");
            }
            if (upper != 0d && lower > upper)
            {
                throw new Exception("第" + number + unit + "主芯截面下限[" + lower.ToString().Trim() + "]不允许超过主芯截面上限[" + upper.ToString().Trim() + "]！");
            }
        }

        /// <summary>
        /// The record key is price table, model, voltage level, core structure, upper, lower and
        /// factor id. An exact key match updates the value and maintainer fields. Otherwise, only
        /// when InsertCheckBox is checked, an overlap query runs and then the insert; unchecked,
        /// new keys are skipped silently.
        /// </summary>
        private void SaveFactorValue(TDatabase dberp, SqlBuilder sSQL, string xlxhId, string dydjId, string xxjgId, double lower, double upper, double factorValue, string overlapFormat)
        {
            // Bounds are written as quoted literals with default double formatting, while the
            // update below binds them as parameters.
            string existsSql = string.Format(
                "select 1 from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID='{0}' and XLXSJGBYZZ4_XLXHID='{1}' and XLXSJGBYZZ4_DYDJID='{2}' and XLXSJGBYZZ4_XXJGID='{3}' and XLXSJGBYZZ4_ZXJMSX='{4}' and XLXSJGBYZZ4_ZXJMXX='{5}' and XLXSJGBYZZ4_YZID='{6}'",
                this.EscapeSql(this.txtJGBID.Value.Trim()), this.EscapeSql(xlxhId), this.EscapeSql(dydjId), this.EscapeSql(xxjgId), upper, lower, this.EscapeSql(this.AdjustFactorCombo.SelectedValue.Trim()));
            if (!CMISproDataBase.ExistsRecord("DBERP", existsSql))
            {
                if (this.InsertCheckBox.Checked)
                {
                    sSQL.Clear();
                    sSQL.Add("select XLXSJGBYZZ4_XLXHID, XLXSJGBYZZ4_DYDJID, XLXSJGBYZZ4_XXJGID, XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_ZXJMSX ");
                    sSQL.Add("from XLXSJGBYZZ4 ");
                    sSQL.Add("where XLXSJGBYZZ4_JGBID=:pJGBID and XLXSJGBYZZ4_YZID=:pYZID ");
                    sSQL.Add(" and XLXSJGBYZZ4_XLXHID=:pXLXHID and XLXSJGBYZZ4_DYDJID=:pDYDJID ");
                    sSQL.Add(" and XLXSJGBYZZ4_XXJGID=:pXXJGID  ");
                    // Finds existing ranges for the same key columns that overlap the new one: a
                    // lower inside the new range, an upper inside it (or any open-ended row when
                    // the new upper is 0), or a range enclosing it. Example: existing 10~25 and
                    // new 20~30 match because 25 lies in [20,30]; existing 30~0 and new 10~20 do
                    // not match.
                    sSQL.Add(" and ((XLXSJGBYZZ4_ZXJMXX>=:pZXJMXX ");
                    // The upper-bound text and the pZXJMSX binding below both depend on upper !=
                    // 0, so the parameter is set only when it appears in the SQL.
                    if (upper != 0d)
                    {
                        sSQL.Add("   and XLXSJGBYZZ4_ZXJMXX<=:pZXJMSX ");
                    }
                    sSQL.Add("        ) ");
                    sSQL.Add("     or (");
                    if (upper != 0d)
                    {
                        sSQL.Add("     XLXSJGBYZZ4_ZXJMSX>0 and XLXSJGBYZZ4_ZXJMSX>=:pZXJMXX and XLXSJGBYZZ4_ZXJMSX<=:pZXJMSX ");
                    }
                    else
                    {
                        sSQL.Add("     (XLXSJGBYZZ4_ZXJMSX>0 and XLXSJGBYZZ4_ZXJMSX>=:pZXJMXX) or (XLXSJGBYZZ4_ZXJMSX=0) ");
                    }
                    sSQL.Add("        ) ");
                    sSQL.Add("     or (XLXSJGBYZZ4_ZXJMXX<=:pZXJMXX and (XLXSJGBYZZ4_ZXJMSX=0 or XLXSJGBYZZ4_ZXJMSX>=:pZXJMSX))");
                    sSQL.Add("      ) ");
                    sSQL.ParamByName("pJGBID").Value = this.txtJGBID.Value.Trim();
                    sSQL.ParamByName("pYZID").Value = this.AdjustFactorCombo.SelectedValue.Trim();
                    sSQL.ParamByName("pXLXHID").Value = xlxhId;
                    sSQL.ParamByName("pDYDJID").Value = dydjId;
                    sSQL.ParamByName("pXXJGID").Value = xxjgId;
                    sSQL.ParamByName("pZXJMXX").Value = lower;
                    if (upper != 0d)
                    {
                        sSQL.ParamByName("pZXJMSX").Value = upper;
                    }
                    DataSet overlap = dberp.OpenDataSet(sSQL);
                    if (overlap.Tables[0].Rows.Count > 0)
                    {
                        // Only the first overlapping row is reported; an open-ended one shows as
                        // "lower～--".
                        DataRow found = overlap.Tables[0].Rows[0];
                        string range = "";
                        string recordInfo = "（型号：" + found["XLXSJGBYZZ4_XLXHID"].ToString().Trim()
                            + "，电压等级：" + found["XLXSJGBYZZ4_DYDJID"].ToString().Trim()
                            + "，芯线结构：" + found["XLXSJGBYZZ4_XXJGID"].ToString().Trim() + "）";
                        if (CMISproConvert.StrToFloat(found["XLXSJGBYZZ4_ZXJMSX"].ToString()) != 0d)
                        {
                            range = found["XLXSJGBYZZ4_ZXJMXX"].ToString().Trim() + "～" + found["XLXSJGBYZZ4_ZXJMSX"].ToString().Trim();
                        }
                        else
                        {
                            range = found["XLXSJGBYZZ4_ZXJMXX"].ToString().Trim() + "～--";
                        }
                        // Throwing here ends the import, and btnQD_Click rolls back everything
                        // written so far.
                        throw new Exception(string.Format(overlapFormat, range, this.AdjustFactorCombo.SelectedItem.Text.Trim(), recordInfo));
                    }
                    sSQL.Clear();
                    sSQL.Add("insert into XLXSJGBYZZ4(XLXSJGBYZZ4_JGBID,XLXSJGBYZZ4_XLXHID,XLXSJGBYZZ4_DYDJID,XLXSJGBYZZ4_XXJGID,XLXSJGBYZZ4_ZXJMSX,XLXSJGBYZZ4_ZXJMXX,XLXSJGBYZZ4_YZID,XLXSJGBYZZ4_YZZ,XLXSJGBYZZ4_WHR,XLXSJGBYZZ4_WHRID,XLXSJGBYZZ4_WHSJ)");
                    sSQL.Add(" values(:XLXSJGBYZZ4_JGBID,:XLXSJGBYZZ4_XLXHID,:XLXSJGBYZZ4_DYDJID,:XLXSJGBYZZ4_XXJGID,:XLXSJGBYZZ4_ZXJMSX,:XLXSJGBYZZ4_ZXJMXX,:XLXSJGBYZZ4_YZID,:XLXSJGBYZZ4_YZZ,:XLXSJGBYZZ4_WHR,:XLXSJGBYZZ4_WHRID,:XLXSJGBYZZ4_WHSJ)");
                    sSQL.ParamByName("XLXSJGBYZZ4_JGBID").Value = this.txtJGBID.Value.Trim();
                    sSQL.ParamByName("XLXSJGBYZZ4_XLXHID").Value = xlxhId;
                    sSQL.ParamByName("XLXSJGBYZZ4_DYDJID").Value = dydjId;
                    sSQL.ParamByName("XLXSJGBYZZ4_XXJGID").Value = xxjgId;
                    sSQL.ParamByName("XLXSJGBYZZ4_ZXJMSX").Value = upper;
                    sSQL.ParamByName("XLXSJGBYZZ4_ZXJMXX").Value = lower;
                    sSQL.ParamByName("XLXSJGBYZZ4_YZID").Value = this.AdjustFactorCombo.SelectedValue.Trim();
                    sSQL.ParamByName("XLXSJGBYZZ4_YZZ").Value = factorValue;
                    // Maintainer name, id and current time are stamped on inserts and on updates.
                    sSQL.ParamByName("XLXSJGBYZZ4_WHR").Value = tSession.UserName;
                    sSQL.ParamByName("XLXSJGBYZZ4_WHRID").Value = tSession.UserId;
                    sSQL.ParamByName("XLXSJGBYZZ4_WHSJ").Value = DateTime.Now;
                    dberp.ExecSQL(sSQL);
                }
            }
            else
            {
                // Only the value and maintainer fields change; the WHERE uses the same key columns
                // as the existence check above.
                sSQL.Clear();
                sSQL.Add("update XLXSJGBYZZ4 set XLXSJGBYZZ4_YZZ = :pYZZ,XLXSJGBYZZ4_WHR = :pWHR,XLXSJGBYZZ4_WHRID =:pWHRID,XLXSJGBYZZ4_WHSJ =:pWHSJ ");
                sSQL.Add(" where XLXSJGBYZZ4_JGBID=:XLXSJGBYZZ4_JGBID");
                sSQL.Add("   and XLXSJGBYZZ4_XLXHID=:XLXSJGBYZZ4_XLXHID");
                sSQL.Add("   and XLXSJGBYZZ4_DYDJID=:XLXSJGBYZZ4_DYDJID");
                sSQL.Add("   and XLXSJGBYZZ4_XXJGID=:XLXSJGBYZZ4_XXJGID");
                sSQL.Add("   and XLXSJGBYZZ4_ZXJMSX=:XLXSJGBYZZ4_ZXJMSX");
                sSQL.Add("   and XLXSJGBYZZ4_ZXJMXX=:XLXSJGBYZZ4_ZXJMXX");
                sSQL.Add("   and XLXSJGBYZZ4_YZID=:XLXSJGBYZZ4_YZID");
                sSQL.ParamByName("XLXSJGBYZZ4_JGBID").Value = this.txtJGBID.Value.Trim();
                sSQL.ParamByName("XLXSJGBYZZ4_XLXHID").Value = xlxhId;
                sSQL.ParamByName("XLXSJGBYZZ4_DYDJID").Value = dydjId;
                sSQL.ParamByName("XLXSJGBYZZ4_XXJGID").Value = xxjgId;
                sSQL.ParamByName("XLXSJGBYZZ4_ZXJMSX").Value = upper;
                sSQL.ParamByName("XLXSJGBYZZ4_ZXJMXX").Value = lower;
                sSQL.ParamByName("XLXSJGBYZZ4_YZID").Value = this.AdjustFactorCombo.SelectedValue.Trim();
                sSQL.ParamByName("pYZZ").Value = factorValue;
                sSQL.ParamByName("pWHR").Value = tSession.UserName;
                sSQL.ParamByName("pWHRID").Value = tSession.UserId;
                sSQL.ParamByName("pWHSJ").Value = DateTime.Now;
                dberp.ExecSQL(sSQL);
            }
        }

        /// <summary>
        /// Checks the header against expected names keyed by position as strings. DRWJ needs the
        /// first six column names to match exactly; the sixth is the selected factor's display
        /// text, including any "(元)" or "(%)" suffix. The other layouts need only the first three
        /// cells of the first row to be the code headers.
        /// </summary>
        private void ExcelColumnValid(DataSet ds)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            dictionary.Add("0", "型号");
            dictionary.Add("1", "电压等级");
            dictionary.Add("2", "芯线结构");
            dictionary.Add("3", "主芯截面始");
            dictionary.Add("4", "主芯截面止");
            dictionary.Add("5", this.AdjustFactorCombo.SelectedItem.Text.Trim());
            if (PageParam.GetRTrimString("DRFS").Equals("DRWJ"))
            {
                for (int i = 0; i < 6; i++)
                {
                    if (!ds.Tables[0].Columns[i].ColumnName.Trim().Equals(dictionary[i.ToString()].Trim()))
                    {
                        throw new Exception("导入文件的内容格式不正确，Excel栏目依次为：型号、电压等级、芯线结构、主芯截面始、主芯截面止、" + this.AdjustFactorCombo.SelectedItem.Text.Trim() + "！");
                    }
                }
            }
            else if (PageParam.GetRTrimString("DRFS").Equals("LMDR"))
            {
                for (int i = 0; i < 3; i++)
                {
                    if (!ds.Tables[0].Rows[0][i].ToString().Trim().Equals(dictionary[i.ToString()].Trim()))
                    {
                        throw new Exception("导入文件的内容格式不正确，Excel栏目依次为：型号、电压等级、芯线结构、主芯截面栏目1、主芯截面栏目2、……！");
                    }
                }
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    if (!ds.Tables[0].Rows[0][i].ToString().Trim().Equals(dictionary[i.ToString()].Trim()))
                    {
                        throw new Exception("导入文件的内容格式不正确，Excel栏目依次为：型号、电压等级、芯线结构、主芯截面范围栏目1、主芯截面范围栏目2、……！");
                    }
                }
            }
        }

        /// <summary>
        /// Every request sets module id, size and title by DRFS, disables all master toolbar
        /// buttons and limits uploads to XLS and XLSX. Only the first request sets the
        /// instructions, reads JGBID from the request, ticks the insert checkbox and loads the
        /// factor list.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.UMID = 100860047;
            this.UMName = "按型号电压芯线结构主芯截面范围调表价";
            this.CurMaster = this.Master;
            this.CurEntity = this.entity;
            this.PageHeight = 210;
            this.PageWidth = 420;
            this.Master.EnableAttachBtn = false;
            this.Master.EnableCancelBtn = false;
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableInsertBtn = false;
            this.Master.EnablePrintBtn = false;
            this.Master.EnableRefreshBtn = false;
            this.Master.EnableSaveBtn = false;
            this.fupdPost.FileSaveType = gtAsyncFileUpload.DFileSaveType.AppRoot;
            this.fupdPost.Filter = "XLS,XLSX";
            if (PageParam.GetRTrimString("DRFS").Equals("DRWJ"))
            {
                base.Page.Title = "按主芯截面范围导入";
            }
            else if (PageParam.GetRTrimString("DRFS").Equals("LMDR"))
            {
                base.Page.Title = "按主芯截面栏目导入";
            }
            else
            {
                base.Page.Title = "按主芯截面范围栏目导入";
            }
            this.InitPage();
            if (!base.IsPostBack)
            {
                if (PageParam.GetRTrimString("DRFS").Equals("DRWJ"))
                {
                    this.GtLabel1.Text = "Excel栏目依次为：型号、电压等级、芯线结构、主芯截面始、<br />主芯截面止、调价因子";
                }
                else if (PageParam.GetRTrimString("DRFS").Equals("LMDR"))
                {
                    this.GtLabel1.Text = "Excel栏目依次为：型号、电压等级、芯线结构、主芯截面栏目1、<br />主芯截面栏目2、……";
                }
                else
                {
                    this.GtLabel1.Text = "Excel栏目依次为：型号、电压等级、芯线结构、主芯截面范围栏目1、<br />主芯截面范围栏目2、……";
                }
                this.txtJGBID.Value = PageParam.GetRTrimString("JGBID");
                this.InsertCheckBox.Value = "Y";
                TDatabase dBERP = TContextDatabases.GetDatabase("DBERP");
                SqlBuilder tsql = new SqlBuilder(dBERP);
                tsql.Clear();
                tsql.Add("select XLXSTZYZ_YZID, XLXSTZYZ_YZMC, XLXSTZYZ_JJFS ");
                tsql.Add("  from XLXSTZYZ");
                // Only factors of model 'JZJ' with adjustment type '4' for this price table are
                // offered.
                tsql.Add(" where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_TJYS='4' ");
                tsql.Add(" and XLXSTZYZ_JGBID = :pJGBID");
                tsql.Add("order by XLXSTZYZ_YZID,XLXSTZYZ_XSXH");
                tsql.ParamByName("pJGBID").Value = this.txtJGBID.Value;
                DataSet dataSet = dBERP.OpenDataSet(tsql);
                this.AdjustFactorCombo.ClearItems();
                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                {
                    string text2 = "";
                    // JJ adds "(元)", JD or KD adds "(%)", and other codes add nothing; the suffix
                    // becomes part of the header text DRWJ files must carry.
                    if (dataSet.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JJ"))
                    {
                        text2 = "(元)";
                    }
                    else if (dataSet.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("JD") || dataSet.Tables[0].Rows[i]["XLXSTZYZ_JJFS"].ToString().Trim().Equals("KD"))
                    {
                        text2 = "(%)";
                    }
                    this.AdjustFactorCombo.Items.Add(new ListItem(dataSet.Tables[0].Rows[i]["XLXSTZYZ_YZMC"].ToString().Trim() + text2, dataSet.Tables[0].Rows[i]["XLXSTZYZ_YZID"].ToString().Trim()));
                }
                // With exactly one factor it is preselected, so the user need not choose.
                if (dataSet.Tables[0].Rows.Count == 1)
                {
                    this.AdjustFactorCombo.SelectedValue = dataSet.Tables[0].Rows[0]["XLXSTZYZ_YZID"].ToString().Trim();
                }
            }
        }

        /// <summary>
        /// Reader used off x86. DRWJ and the column layouts use different overloads, and any
        /// reported error becomes an exception, so btnQD_Click rolls back.
        /// </summary>
        private void ReadWJ(string sPath, ref System.Data.DataSet aDataExcel)
        {
            string aErrMsg = "";
            if (PageParam.GetRTrimString("DRFS").Equals("DRWJ"))
            {
                aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, ref aErrMsg);
            }
            else
            {
                aDataExcel = TExcelData.ReadExcel(sPath.Trim(), "", "", false, false, ref aErrMsg);
            }
            if (!aErrMsg.Trim().Equals(""))
            {
                throw new Exception("文件读取失败！具体原因：" + aErrMsg);
            }
        }

        /// <summary>
        /// Trims the cell and removes CRLF and LF, e.g. "YJV\r\n" becomes "YJV"; a lone '\r' is
        /// kept.
        /// </summary>
        private string sGetCellTest(DataRow Row, int ColumnIndex)
        {
            return Row[ColumnIndex].ToString().Trim().Replace("\r\n", "").Replace("\n", "");
        }

        /// <summary>
        /// Swaps the two values when MinNum is larger, e.g. (25, 10) becomes (10, 25).
        /// </summary>
        private void SortNum(ref double MinNum, ref double MaxNum)
        {
            if (MinNum > MaxNum)
            {
                double num = MinNum;
                MinNum = MaxNum;
                MaxNum = num;
            }
        }
    }
}
