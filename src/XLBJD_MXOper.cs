/*
 * Recalculates one quote detail row after a single grid field is edited, and writes the results
 * both to the grid and to XLXSBJDMX and its side tables. QueryGrid_CalculateField reads page
 * parameters and options once, then branches on e.EventFieldName. Selecting a row or setting
 * XLXSBJDMX_BJSL adds the row through AddDetailByQuantity or deletes it. Factor and unit edits
 * re-derive the price from the TZYZ columns, and edits to an amount, price or rate back-solve the
 * other values. Every branch reports values through e.ResultPairs and the changedFields
 * dictionary, which the closing step reads before e.RowData when it recomputes XLXSBJDMX_ZDXJ and
 * XLXSBJDMX_JSJG. If any branch wrote or deleted a detail row, XLBJDUtils.UpdateXLXSBJD runs last
 * for the BJDID.
 */
namespace BraraRia.CableSalesQuote
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using BraraRia.N_CONTROL;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MISPRO.Utility;
    using BraraRia.N_MODEL.Page;

    public partial class XLBJD_MXOper : OperationBase
    {
        /// <summary>
        /// Handles one edit. e.EventFieldName and e.EventFieldValue name the edited field and its
        /// new text, and e.RowData holds the rest of the row. Values the grid should show go into
        /// e.ResultPairs. At most one of the event branches below matches a given field name,
        /// because the SELDR test, the long else-if chain and the closing JGBBJJCL test use
        /// different names. The limit recalculation and the header update then run for every event.
        /// The only exception is the SELDR early return, which skips all of it.
        /// </summary>
        protected void QueryGrid_CalculateField(object sender, CalculateFieldEventArgs e)
        {
            // Every query and update in this method shares this database and the single SqlBuilder
            // below. That is why each statement starts with sql.Clear() before its text and
            // parameters are added.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder sql = new SqlBuilder(db);
            // hsdw is the unit that factor bounds are expressed in. GetHSBL converts between it
            // and the row's unit before the minimum and maximum factor values are fetched.
            string hsdw = base.GetOption("BJU003");
            // These page parameters are trimmed once and reused by every branch. sBJDID goes to
            // AddDetailByQuantity, while the SQL statements read BJDID from PageParam again at
            // each use.
            string sBJFLID = base.PageParam.GetRTrimString("BJFLID");
            string sPJLX = base.PageParam.GetRTrimString("PJLX");
            string sFKQXNR = base.PageParam.GetRTrimString("FKQXNR");
            string sSYDWID = base.PageParam.GetRTrimString("SYDWID");
            string sBJDID = base.PageParam.GetRTrimString("BJDID");
            // Option BJU002 sets the decimal places for XLXSBJDMX_ZDXJ and the lower bound for
            // rounding the pre-adjustment price. An empty option means 5, and the result is
            // clamped into 0..8. For example, "12" becomes 8 and "-3" becomes 0.
            int intZZDWS = string.IsNullOrEmpty(base.GetOption("BJU002")) ? 5 : CMISproConvert.StrToInt(base.GetOption("BJU002"));
            if (intZZDWS < 0)
            {
                intZZDWS = 0;
            }
            else if (intZZDWS > 8)
            {
                intZZDWS = 8;
            }
            // CPBJMRXSWS is the number of digits RoundSZ uses for XLXSBJDMX_CPBJ and for every
            // back-solved unit price.
            string CPBJMRXSWS = base.PageParam.GetRTrimString("CPBJMRXSWS");
            // sJCLLX selects one of the formula sets "1" to "4" for XLXSBJDMX_JGBBJJCE and
            // XLXSBJDMX_JGBBJJCL. sLJJCLLX does the same for XLXSBJDMX_CLCBJCL. Any other value
            // leaves those results at 0.
            string sJCLLX = base.PageParam.GetRTrimString("JCLLX");
            string sLJJCLLX = base.PageParam.GetRTrimString("LJJCLLX");
            // Snapshot of TZYZ_BJ01 through TZYZ_BJ20 as they stood in the row on entry.
            // ToString("00") pads the index, so k = 0 reads TZYZ_BJ01 and k = 19 reads TZYZ_BJ20.
            // These are passed positionally to AddDetailByQuantity and GetTZQCPBJ. Values replaced
            // during this call, such as a clamped factor, never reach this array.
            string[] rowFactors = new string[20];
            for (int k = 0; k < 20; k++)
            {
                rowFactors[k] = e.RowData["TZYZ_BJ" + (k + 1).ToString("00")].ToString().Trim();
            }
            // Starts as the row's XLXSBJDMX_TZZDXJ. The factor branch may replace it with a newly
            // derived percentage or with "0" before it is handed to GetTZQCPBJ.
            string tzzdxj = e.RowData["XLXSBJDMX_TZZDXJ"].ToString().Trim();
            // Set to true by every branch that updates or deletes an XLXSBJDMX row, and possibly
            // by AddDetailByQuantity through its ref parameter. The header refresh at the very end
            // runs only when it is true.
            bool detailChanged = false;
            // AddDetailByQuantity may return a row number here. When it is nonzero, the closing
            // update targets that number instead of the XLXSBJDMX_XH in the grid row, which may
            // still be "0" for a row added in this call.
            int newXH = 0;
            // Collects field names and their new values during this call. The closing step prefers
            // these entries over e.RowData, so it sees values computed here rather than the ones
            // the grid sent.
            Dictionary<string, string> changedFields = new Dictionary<string, string>();
            // Seeded with the edited field first, so a typed value is visible to the closing step
            // even when no branch touches it. Later calls pass replacement values for some names,
            // such as a clamped factor.
            this.AddChangedField(changedFields, e.EventFieldName, e.EventFieldValue);

            // Working variables shared by the branches. Each branch assigns the ones it uses
            // before reading them, so no value passes from one branch into another.
            int i;
            double bjsl;
            Dictionary<string, string> factorValues;
            Dictionary<string, string> resultValues;
            string defaultUnit;
            string unit;
            DataSet ds;
            double conversionRate;
            string minYZZ;
            string maxYZZ;
            string clampedFactor;
            string clampedValue;
            string tzqzdxj;
            string zdxj;
            string tzzdxjText;
            Dictionary<string, string> tjzz;
            Dictionary<string, double> factorTotals;
            Dictionary<string, string> tyzz;
            Dictionary<string, double> tyzzTotals;
            string colName;
            string columnHeaderText;
            string targetFactor;
            double factorValue;
            string tyzzFormula;
            double clcb;
            double price;
            double hqclcb;
            double jgbbj;
            double savedClcb;
            double savedHqclcb;
            string tzqcpbjgs;
            bool jjFirst;
            double addedAmount;
            string pBTYZ;
            double tzqcpbj;
            double tzcpbj;
            double tzqbjje;
            double tzbjje;
            double bjje;
            double jce;
            double jceRaw;
            double costAmount;
            double jcl;
            double clcbjcl;
            double clcbjce;
            double ljjcl;
            bool updateClcbjcl;
            bool updateLjjcl;
            bool recalcLimit;

            // SELDR switches a row in or out. "Y" adds it with quantity 1 unless it already has a
            // quantity. Any other value clears the quantity and removes the stored detail. Only
            // this comparison trims the field name.
            if (e.EventFieldName.Trim().Equals("SELDR"))
            {
                if (e.EventFieldValue.Equals("Y"))
                {
                    // A row that already has a quantity is left as it is. The comparison is
                    // textual, so "0.0" counts as a quantity. The return also skips the limit
                    // recalculation and the header update, so e.ResultPairs stays empty.
                    if (!(e.RowData["XLXSBJDMX_BJSL"].Trim().Equals("") || e.RowData["XLXSBJDMX_BJSL"].Trim().Equals("0")))
                    {
                        return;
                    }
                    // A newly selected row gets quantity 1. It is reported to the grid and
                    // recorded in changedFields, so the closing step reads 1 instead of the blank
                    // row value.
                    bjsl = 1.0;
                    e.ResultPairs.Add("XLXSBJDMX_BJSL", bjsl.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_BJSL", bjsl.ToString());
                    // Gathers every column from sConColumnsCount to the end of Columns whose
                    // DataField starts with TZYZ_BJ, keyed by that DataField. This loop runs to
                    // Columns.Count, while the loops that zero or sum factors stop
                    // sAddColumnsCount columns earlier.
                    factorValues = new Dictionary<string, string>();
                    for (i = this.sConColumnsCount; i < QueryGrid.Columns.Count; i++)
                    {
                        if (QueryGrid.Columns[i].DataField.StartsWith("TZYZ_BJ"))
                        {
                            factorValues.Add(QueryGrid.Columns[i].DataField, e.RowData[QueryGrid.Columns[i].DataField]);
                        }
                    }
                    // AddDetailByQuantity fills resultValues with the columns it computes. The
                    // loop after the call copies each entry into e.ResultPairs unchanged.
                    resultValues = new Dictionary<string, string>();
                    // The unit is the first '|'-separated part of JLDW, so "A|B" gives "A". A
                    // nonempty default unit from GetMRJLDWByJBXH for the row's XLXHID replaces it.
                    defaultUnit = XLBJDInfo.GetMRJLDWByJBXH(e.RowData["XLXHID"].ToString().Trim());
                    unit = e.RowData["JLDW"].ToString().Trim().Split(new char[] { '|' })[0].Trim();
                    if (!defaultUnit.Equals(""))
                    {
                        unit = defaultUnit;
                    }
                    // Passes the quantity, the resolved unit and the key ids (with XLBZID also cut
                    // at '|'). It also passes the page context, rounding digits and current XH,
                    // plus the row's prices, tax flag, remark and the twenty snapshot factors. By
                    // ref it reports a new row number and whether the detail changed. Its grid
                    // results come back in resultValues.
                    this.AddDetailByQuantity(db, sql, bjsl, unit, e.RowData["XLXHID"].ToString().Trim(), e.RowData["XLGGID"].ToString().Trim(), e.RowData["XLBZID"].ToString().Trim().Split(new char[] { '|' })[0].Trim(), e.RowData["DYDJID"].ToString().Trim(), e.RowData["XLYSID"].ToString().Trim(), sBJFLID, sPJLX, sFKQXNR, sSYDWID, intZZDWS, CPBJMRXSWS, e.RowData["XLXSBJDMX_XH"].ToString().Trim(), factorValues, resultValues, changedFields, CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_JGBBJ"].ToString(), 0.0), CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_CLCB"].ToString().Trim()), CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_CPBJ"].ToString().Trim()), CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJDHQCLCB"].ToString().Trim()), CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZQCPBJ"].ToString().Trim()), CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZCPBJ"].ToString().Trim(), 0.0), CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZBJJE"].ToString().Trim()), e.RowData["XLXSBJDMX_BJCP"].ToString().Trim(), e.RowData["XLXSBJDMX_WGCPBZ"].ToString().Trim(), e.MasterDataSet["TaxIncludedBox"].Trim().Equals("Y"), e.RowData["XLXSBJDMX_BZ"].ToString().Trim(), rowFactors[0], rowFactors[1], rowFactors[2], rowFactors[3], rowFactors[4], rowFactors[5], rowFactors[6], rowFactors[7], rowFactors[8], rowFactors[9], rowFactors[10], rowFactors[11], rowFactors[12], rowFactors[13], rowFactors[14], rowFactors[15], rowFactors[16], rowFactors[17], rowFactors[18], rowFactors[19], tzzdxj, ref newXH, ref detailChanged, e.RowData["XLXSBJDMX_JGFBZ"].ToString().Trim(), sBJDID);
                    foreach (string key in resultValues.Keys)
                    {
                        colName = key;
                        e.ResultPairs.Add(colName, resultValues[colName]);
                    }
                }
                else
                {
                    // Deselecting always clears the quantity in the grid, even when the row was
                    // never stored.
                    e.ResultPairs.Add("XLXSBJDMX_BJSL", "0");
                    // Only a row with a stored XH other than "0" has database rows to remove. An
                    // unsaved row just gets its grid values reset below.
                    if (!(e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("") || e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("0")))
                    {
                        // The display order of the row is read before the delete. Once the row is
                        // gone, there is no XSSX left to close the gap at.
                        sql.Clear();
                        sql.Add(" SELECT XLXSBJDMX_XSSX FROM XLXSBJDMX WHERE XLXSBJDMX_BJDID = :pBJDID AND XLXSBJDMX_XH = :pXH ");
                        sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                        sql.ParamByName("pXH").Value = e.RowData["XLXSBJDMX_XH"].ToString().Trim();
                        ds = db.OpenDataSet(sql);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            // Moves every later row of the same BJDID up by one so the order has
                            // no gap. For example, with orders 1, 2, 3, 4 and row 2 removed, rows
                            // 3 and 4 become 2 and 3. The removed row itself is not greater than
                            // its own order, so this statement does not change it.
                            sql.Clear();
                            sql.Add(" update XLXSBJDMX set XLXSBJDMX_XSSX = XLXSBJDMX_XSSX- 1 where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_XSSX >:pXSSX ");
                            sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                            sql.ParamByName("pXSSX").Value = ds.Tables[0].Rows[0][0].ToString().Trim();
                            db.ExecSQL(sql);
                        }
                        // Deletes the detail row and marks the detail as changed, so the header is
                        // refreshed at the end.
                        sql.Clear();
                        sql.Add("delete from XLXSBJDMX where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_XH = :pXH ");
                        sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                        sql.ParamByName("pXH").Value = e.RowData["XLXSBJDMX_XH"].ToString().Trim();
                        db.ExecSQL(sql);
                        detailChanged = true;
                        // The rows in XLXSBJDYZZ0 and XLXSBJDJJYZ share the same BJDID and XH key,
                        // so they are removed together with the detail row.
                        sql.Clear();
                        sql.Add("delete from XLXSBJDYZZ0 where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH = :pXH ");
                        sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                        sql.ParamByName("pXH").Value = e.RowData["XLXSBJDMX_XH"].ToString().Trim();
                        db.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from XLXSBJDJJYZ where XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH = :pXH ");
                        sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                        sql.ParamByName("pXH").Value = e.RowData["XLXSBJDMX_XH"].ToString().Trim();
                        db.ExecSQL(sql);
                        // Zeroes each factor column between sConColumnsCount and Columns.Count
                        // minus sAddColumnsCount. The name is rebuilt as "TZYZ_" plus the
                        // DataField after its first five characters, so TZYZ_BJ03 stays TZYZ_BJ03.
                        for (i = this.sConColumnsCount; i < (QueryGrid.Columns.Count - this.sAddColumnsCount); i++)
                        {
                            e.ResultPairs.Add("TZYZ_" + QueryGrid.Columns[i].DataField.Substring(5), "0");
                            this.AddChangedField(changedFields, "TZYZ_" + QueryGrid.Columns[i].DataField.Substring(5), "0");
                        }
                    }
                    // XH "0" returns the row to the unsaved state that every later branch checks
                    // for. The amounts, prices and rates are blanked to match.
                    e.ResultPairs.Add("XLXSBJDMX_XH", "0");
                    e.ResultPairs.Add("XLXSBJDMX_BZ", "");
                    e.ResultPairs.Add("XLXSBJDMX_TZQBJJE", "0");
                    e.ResultPairs.Add("XLXSBJDMX_TZBJJE", "0");
                    e.ResultPairs.Add("XLXSBJDMX_BJJE", "0");
                    e.ResultPairs.Add("TZHDJ", "0");
                    e.ResultPairs.Add("XLXSBJDMX_TZQCPBJ", "0");
                    e.ResultPairs.Add("XLXSBJDMX_TZCPBJ", "0");
                    e.ResultPairs.Add("XLXSBJDMX_CPBJ", "0");
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJJCL", "0");
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJJCE", "0");
                    e.ResultPairs.Add("XLXSBJDMX_CLCBJCL", "0");
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJLJJCL", "0");
                    e.ResultPairs.Add("XLXSBJDMX_CLZL", "0");
                }
            }
            // A separate if, not part of the SELDR test. A nonempty quantity other than "0" adds
            // or rebuilds the row with that quantity. "" or "0" removes it like a deselect. The
            // "0" pair for BJSL is not added here, because the grid already holds the edited
            // value.
            if (e.EventFieldName == "XLXSBJDMX_BJSL")
            {
                // Only the exact texts "" and "0" take the removal path. "0.00" is nonzero text
                // and goes to AddDetailByQuantity.
                if (!(e.EventFieldValue.Equals("") || e.EventFieldValue.Equals("0")))
                {
                    // Same factor gathering as in the selection branch, running across the whole
                    // column list.
                    factorValues = new Dictionary<string, string>();
                    for (i = this.sConColumnsCount; i < QueryGrid.Columns.Count; i++)
                    {
                        if (QueryGrid.Columns[i].DataField.StartsWith("TZYZ_BJ"))
                        {
                            factorValues.Add(QueryGrid.Columns[i].DataField, e.RowData[QueryGrid.Columns[i].DataField]);
                        }
                    }
                    // Same unit resolution as in the selection branch: the first JLDW part,
                    // overridden by a nonempty default unit for the XLXHID.
                    resultValues = new Dictionary<string, string>();
                    defaultUnit = XLBJDInfo.GetMRJLDWByJBXH(e.RowData["XLXHID"].ToString().Trim());
                    unit = e.RowData["JLDW"].ToString().Trim().Split(new char[] { '|' })[0].Trim();
                    if (!defaultUnit.Equals(""))
                    {
                        unit = defaultUnit;
                    }
                    // Same call as in the selection branch, except the quantity is parsed from the
                    // edited value instead of being 1.
                    this.AddDetailByQuantity(db, sql, CMISproConvert.StrToFloat(e.EventFieldValue), unit, e.RowData["XLXHID"].ToString().Trim(), e.RowData["XLGGID"].ToString().Trim(), e.RowData["XLBZID"].ToString().Trim().Split(new char[] { '|' })[0].Trim(), e.RowData["DYDJID"].ToString().Trim(), e.RowData["XLYSID"].ToString().Trim(), sBJFLID, sPJLX, sFKQXNR, sSYDWID, intZZDWS, CPBJMRXSWS, e.RowData["XLXSBJDMX_XH"].ToString().Trim(), factorValues, resultValues, changedFields, CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_JGBBJ"].ToString(), 0.0), CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_CLCB"].ToString().Trim()), CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_CPBJ"].ToString().Trim()), CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJDHQCLCB"].ToString().Trim()), CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZQCPBJ"].ToString().Trim()), CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZCPBJ"].ToString().Trim(), 0.0), CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZBJJE"].ToString().Trim()), e.RowData["XLXSBJDMX_BJCP"].ToString().Trim(), e.RowData["XLXSBJDMX_WGCPBZ"].ToString().Trim(), e.MasterDataSet["TaxIncludedBox"].Trim().Equals("Y"), e.RowData["XLXSBJDMX_BZ"].ToString().Trim(), rowFactors[0], rowFactors[1], rowFactors[2], rowFactors[3], rowFactors[4], rowFactors[5], rowFactors[6], rowFactors[7], rowFactors[8], rowFactors[9], rowFactors[10], rowFactors[11], rowFactors[12], rowFactors[13], rowFactors[14], rowFactors[15], rowFactors[16], rowFactors[17], rowFactors[18], rowFactors[19], tzzdxj, ref newXH, ref detailChanged, e.RowData["XLXSBJDMX_JGFBZ"].ToString().Trim(), sBJDID);
                    foreach (string key in resultValues.Keys)
                    {
                        colName = key;
                        e.ResultPairs.Add(colName, resultValues[colName]);
                    }
                }
                else
                {
                    // Removal for a stored row is identical to the deselect path. The order is
                    // closed up, the detail and its two side tables are deleted, and the factors
                    // are zeroed.
                    if (!(e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("") || e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("0")))
                    {
                        sql.Clear();
                        sql.Add(" SELECT XLXSBJDMX_XSSX FROM XLXSBJDMX WHERE XLXSBJDMX_BJDID = :pBJDID AND XLXSBJDMX_XH = :pXH ");
                        sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                        sql.ParamByName("pXH").Value = e.RowData["XLXSBJDMX_XH"].ToString().Trim();
                        ds = db.OpenDataSet(sql);
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            sql.Clear();
                            sql.Add(" update XLXSBJDMX set XLXSBJDMX_XSSX = XLXSBJDMX_XSSX- 1 where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_XSSX >:pXSSX ");
                            sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                            sql.ParamByName("pXSSX").Value = ds.Tables[0].Rows[0][0].ToString().Trim();
                            db.ExecSQL(sql);
                        }
                        sql.Clear();
                        sql.Add("delete from XLXSBJDMX where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_XH = :pXH ");
                        sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                        sql.ParamByName("pXH").Value = e.RowData["XLXSBJDMX_XH"].ToString().Trim();
                        db.ExecSQL(sql);
                        detailChanged = true;
                        sql.Clear();
                        sql.Add("delete from XLXSBJDYZZ0 where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH = :pXH ");
                        sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                        sql.ParamByName("pXH").Value = e.RowData["XLXSBJDMX_XH"].ToString().Trim();
                        db.ExecSQL(sql);
                        sql.Clear();
                        sql.Add("delete from XLXSBJDJJYZ where XLXSBJDJJYZ_BJDID=:pBJDID and XLXSBJDJJYZ_XH = :pXH ");
                        sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                        sql.ParamByName("pXH").Value = e.RowData["XLXSBJDMX_XH"].ToString().Trim();
                        db.ExecSQL(sql);
                        for (i = this.sConColumnsCount; i < (QueryGrid.Columns.Count - this.sAddColumnsCount); i++)
                        {
                            e.ResultPairs.Add("TZYZ_" + QueryGrid.Columns[i].DataField.Substring(5), "0");
                            this.AddChangedField(changedFields, "TZYZ_" + QueryGrid.Columns[i].DataField.Substring(5), "0");
                        }
                    }
                    // Resets the grid row to the unsaved state with zero amounts and rates, as in
                    // the deselect path.
                    e.ResultPairs.Add("XLXSBJDMX_XH", "0");
                    e.ResultPairs.Add("XLXSBJDMX_BZ", "");
                    e.ResultPairs.Add("XLXSBJDMX_TZQBJJE", "0");
                    e.ResultPairs.Add("XLXSBJDMX_TZBJJE", "0");
                    e.ResultPairs.Add("XLXSBJDMX_BJJE", "0");
                    e.ResultPairs.Add("TZHDJ", "0");
                    e.ResultPairs.Add("XLXSBJDMX_TZQCPBJ", "0");
                    e.ResultPairs.Add("XLXSBJDMX_TZCPBJ", "0");
                    e.ResultPairs.Add("XLXSBJDMX_CPBJ", "0");
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJJCL", "0");
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJJCE", "0");
                    e.ResultPairs.Add("XLXSBJDMX_CLCBJCL", "0");
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJLJJCL", "0");
                    e.ResultPairs.Add("XLXSBJDMX_CLZL", "0");
                }
            }
            else if ((e.EventFieldName.IndexOf("TZYZ_") != -1) || ((e.EventFieldName == "XLXSBJDMX_TZZDXJ") || ((e.EventFieldName == "XLXSBJDMX_ZDXJ") || (e.EventFieldName == "JLDW"))))
            {
                // Every field containing "TZYZ_", the two ZDXJ fields and JLDW share this branch.
                // An edited TZZDXJ is echoed back and recorded first, so the closing step uses the
                // typed percentage.
                if (e.EventFieldName.Equals("XLXSBJDMX_TZZDXJ"))
                {
                    e.ResultPairs.Add("XLXSBJDMX_TZZDXJ", e.EventFieldValue.Trim());
                    this.AddChangedField(changedFields, "XLXSBJDMX_TZZDXJ", e.EventFieldValue.Trim());
                }
                // Unit resolution: the row's JLDW, then the edited JLDW when that is the field
                // that changed, and finally a nonempty default unit for the XLXHID, which wins
                // over both.
                unit = e.RowData["JLDW"].ToString().Trim().Split(new char[] { '|' })[0].Trim();
                if (e.EventFieldName == "JLDW")
                {
                    unit = e.EventFieldValue.Split(new char[] { '|' })[0].Trim();
                }
                defaultUnit = XLBJDInfo.GetMRJLDWByJBXH(e.RowData["XLXHID"].ToString().Trim());
                if (!defaultUnit.Equals(""))
                {
                    unit = defaultUnit;
                }
                // Ratio between the resolved unit and hsdw for this model, spec, standard and
                // voltage-class combination. GetMinYZZ and GetMaxYZZ use it to express factor
                // bounds in the row's unit.
                conversionRate = XLBJDUtils.GetHSBL(unit, hsdw, e.RowData["XLXHID"].ToString().Trim(), e.RowData["XLGGID"].ToString().Trim(), e.RowData["XLBZID"].ToString().Trim().Split(new char[] { '|' })[0].Trim(), e.RowData["DYDJID"].ToString().Trim());
                // The factor id is the edited name without "TZYZ_". Factors whose XLXSTZYZ_TJYS is
                // "B" replace the general bounds with bounds specific to sSYDWID.
                minYZZ = XLBJDUtils.GetMinYZZ(e.EventFieldName.Replace("TZYZ_", ""), conversionRate);
                maxYZZ = XLBJDUtils.GetMaxYZZ(e.EventFieldName.Replace("TZYZ_", ""), conversionRate);
                if (XLBJDUtils.GetYZXXByYZID(e.EventFieldName.Replace("TZYZ_", "")).XLXSTZYZ_TJYS == "B")
                {
                    minYZZ = XLBJDUtils.GetMinYZZB(sSYDWID, e.EventFieldName.Replace("TZYZ_", ""), conversionRate);
                    maxYZZ = XLBJDUtils.GetMaxYZZB(sSYDWID, e.EventFieldName.Replace("TZYZ_", ""), conversionRate);
                }
                // Stay empty unless a bound is applied. Later sums use clampedValue for that
                // factor instead of the value in e.RowData.
                clampedFactor = "";
                clampedValue = "";
                // An empty bound means no limit on that side. Both tests compare the original
                // edited value. For example, with bounds 0 and 50, typing 60 replaces the field
                // with 50, and 50 is what enters the totals and XLXSBJDYZZ0.
                if (!minYZZ.Equals("") && (CMISproConvert.StrToFloat(e.EventFieldValue) < CMISproConvert.StrToFloat(minYZZ, 0.0)))
                {
                    e.ResultPairs.Add(e.EventFieldName, minYZZ);
                    this.AddChangedField(changedFields, e.EventFieldName, minYZZ);
                    clampedFactor = e.EventFieldName.Replace("TZYZ_", "");
                    clampedValue = minYZZ;
                }
                // The upper bound works the same way. When it applies, clampedFactor and
                // clampedValue now name the maximum instead of any minimum set just above.
                if (!maxYZZ.Equals("") && (CMISproConvert.StrToFloat(e.EventFieldValue) > CMISproConvert.StrToFloat(maxYZZ, 0.0)))
                {
                    e.ResultPairs.Add(e.EventFieldName, maxYZZ);
                    this.AddChangedField(changedFields, e.EventFieldName, maxYZZ);
                    clampedFactor = e.EventFieldName.Replace("TZYZ_", "");
                    clampedValue = maxYZZ;
                }
                // An edited ZDXJ becomes a percentage of the base in XLXSBJDMX_TZQZDXJ. For
                // example, a base of 100 and a new value of 110 give (110 / 100 − 1) × 100 = 10.
                // With a base of 0, the row's current TZZDXJ text is kept instead.
                if (e.EventFieldName.Equals("XLXSBJDMX_ZDXJ"))
                {
                    tzqzdxj = e.RowData["XLXSBJDMX_TZQZDXJ"].ToString().Trim();
                    zdxj = e.EventFieldValue.Trim();
                    double newZdxj = CMISproConvert.StrToFloat(zdxj);
                    double baseZdxj = CMISproConvert.StrToFloat(tzqzdxj);
                    tzzdxjText = e.RowData["XLXSBJDMX_TZZDXJ"].ToString().Trim();
                    if (baseZdxj != 0.0)
                    {
                        // Fifteen places keep the ratio close to exact, so the closing step can
                        // rebuild ZDXJ from base × (1 + percentage / 100) with almost no drift.
                        tzzdxjText = NumberUtils.RoundX((double) (((newZdxj / baseZdxj) - 1.0) * 100.0), 15).ToString();
                    }
                    e.ResultPairs.Add("XLXSBJDMX_TZZDXJ", tzzdxjText);
                    this.AddChangedField(changedFields, "XLXSBJDMX_TZZDXJ", tzzdxjText);
                    e.ResultPairs.Add("XLXSBJDMX_ZDXJ", zdxj);
                    this.AddChangedField(changedFields, "XLXSBJDMX_ZDXJ", zdxj);
                    e.ResultPairs.Add("XLXSBJDMX_TZQZDXJ", tzqzdxj);
                    // tzzdxj now carries the derived percentage, and GetTZQCPBJ below receives it
                    // instead of the entry value.
                    tzzdxj = tzzdxjText;
                }
                // A factor or unit edit resets the ZDXJ percentage to 0 unless PeriodAdjustMin is
                // "Y" in the quotation config fetched with 100860000. Edits to either ZDXJ field
                // keep it.
                if (!e.EventFieldName.Equals("XLXSBJDMX_TZZDXJ") && !e.EventFieldName.Equals("XLXSBJDMX_ZDXJ"))
                {
                    if (XLBJDUtils.GetQuotationConfig(100860000).PeriodAdjustMin != "Y")
                    {
                        e.ResultPairs.Add("XLXSBJDMX_TZZDXJ", "0");
                        this.AddChangedField(changedFields, "XLXSBJDMX_TZZDXJ", "0");
                        tzzdxj = "0";
                    }
                }
                // tjzz maps a factor id (a column name after "TZYZ_") to the target id its value
                // is added to. tyzz maps a factor id to a formula string. Both are read for "BJD".
                tjzz = XLBJDUtils.GetTJYZIDXX("BJD");
                factorTotals = new Dictionary<string, double>();
                tyzz = XLBJDUtils.GetTYZZYZIDXX("BJD");
                tyzzTotals = new Dictionary<string, double>();
                // First pass: builds tyzzTotals, keyed by factor id, from the columns that pass
                // XLBJDInfo.dicValueContained(tyzz, id). The clamped value replaces the row value
                // for the edited factor. An id that appears in more than one column accumulates.
                for (i = this.sConColumnsCount; i < (QueryGrid.Columns.Count - this.sAddColumnsCount); i++)
                {
                    colName = QueryGrid.Columns[i].DataField;
                    if (XLBJDInfo.dicValueContained(tyzz, colName.Substring(5)))
                    {
                        if (!tyzzTotals.ContainsKey(colName.Substring(5)))
                        {
                            if (colName.Substring(5).Trim().Equals(clampedFactor))
                            {
                                tyzzTotals.Add(colName.Substring(5), CMISproConvert.StrToFloat(clampedValue, 0.0));
                            }
                            else
                            {
                                tyzzTotals.Add(colName.Substring(5), CMISproConvert.StrToFloat(e.RowData[colName].ToString().Trim(), 0.0));
                            }
                        }
                        else if (colName.Substring(5).Trim().Equals(clampedFactor))
                        {
                            tyzzTotals[colName.Substring(5)] += CMISproConvert.StrToFloat(clampedValue, 0.0);
                        }
                        else
                        {
                            tyzzTotals[colName.Substring(5)] += CMISproConvert.StrToFloat(e.RowData[colName].ToString().Trim(), 0.0);
                        }
                    }
                }
                // Second pass. Each column whose id is a key of tjzz contributes its value,
                // clamped where needed, to its target in factorTotals. Targets are summed, so BJ01
                // = 3 and BJ02 = 2 both mapped to the same target give a total of 5 for it.
                for (i = this.sConColumnsCount; i < (QueryGrid.Columns.Count - this.sAddColumnsCount); i++)
                {
                    colName = QueryGrid.Columns[i].DataField;
                    if (tjzz.ContainsKey(colName.Substring(5)))
                    {
                        targetFactor = tjzz[colName.Substring(5)];
                        factorValue = 0.0;
                        if (colName.Substring(5).Trim().Equals(clampedFactor))
                        {
                            factorValue = CMISproConvert.StrToFloat(clampedValue, 0.0);
                        }
                        else
                        {
                            factorValue = CMISproConvert.StrToFloat(e.RowData[colName].ToString().Trim(), 0.0);
                        }
                        // A column that has its own formula in tyzz is transformed by GetTYZZ
                        // before it is summed. GetTYZZ receives the totals from the first pass,
                        // which is why that pass must run first.
                        tyzzFormula = "";
                        if (tyzz.ContainsKey(colName.Substring(5)))
                        {
                            tyzzFormula = tyzz[colName.Substring(5)];
                        }
                        if (!tyzzFormula.Equals(""))
                        {
                            factorValue = XLBJDInfo.GetTYZZ(tyzzFormula, factorValue, tyzzTotals);
                        }
                        // A target that passes the same dicValueContained test on tyzz is not
                        // summed into factorTotals, so that factor never feeds the price operators
                        // below.
                        if (!XLBJDInfo.dicValueContained(tyzz, targetFactor))
                        {
                            if (!factorTotals.ContainsKey(targetFactor))
                            {
                                factorTotals.Add(targetFactor, factorValue);
                            }
                            else
                            {
                                factorTotals[targetFactor] += factorValue;
                            }
                        }
                    }
                }
                // The price, amounts and margins below are computed and stored only for a saved
                // row. An unsaved row gets only the bound and ZDXJ results above.
                if (!(e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("") || e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("0")))
                {
                    // The pre-adjustment price is computed from XLXSBJDMX_JGBBJ. jgbbj, savedClcb
                    // and savedHqclcb keep the values written back to the row, before any factor
                    // changes price.
                    clcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_CLCB"].ToString().Trim());
                    price = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_JGBBJ"].ToString(), 0.0);
                    hqclcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJDHQCLCB"].ToString().Trim());
                    jgbbj = price;
                    savedClcb = clcb;
                    savedHqclcb = hqclcb;
                    // A unit change rescales the base price, CLCB and BJDHQCLCB by the ratio from
                    // OLDJLDW to the new unit, each rounded to 5 places. For example, with a ratio
                    // of 1000, 0.012 becomes 12. OLDJLDW is then set to the new unit, so the next
                    // change converts from it.
                    if (e.EventFieldName == "JLDW")
                    {
                        string newUnit = e.EventFieldValue.Split(new char[] { '|' })[0];
                        string oldUnit = e.RowData["OLDJLDW"].ToString().Split(new char[] { '|' })[0];
                        string xlxhid = e.RowData["XLXHID"].ToString().Trim();
                        string xlggid = e.RowData["XLGGID"].ToString().Trim();
                        string xlbzid = e.RowData["XLBZID"].ToString().Trim().Split(new char[] { '|' })[0].Trim();
                        string dydjid = e.RowData["DYDJID"].ToString().Trim();
                        price = NumberUtils.RoundX((double) (price * XLBJDUtils.GetHSBL(newUnit, oldUnit, xlxhid, xlggid, xlbzid, dydjid)), 5);
                        clcb = NumberUtils.RoundX((double) (clcb * XLBJDUtils.GetHSBL(newUnit, oldUnit, xlxhid, xlggid, xlbzid, dydjid)), 5);
                        hqclcb = NumberUtils.RoundX((double) (hqclcb * XLBJDUtils.GetHSBL(newUnit, oldUnit, xlxhid, xlggid, xlbzid, dydjid)), 5);
                        jgbbj = price;
                        savedClcb = clcb;
                        savedHqclcb = hqclcb;
                        e.ResultPairs.Add("OLDJLDW", e.EventFieldValue.Split(new char[] { '|' })[0]);
                        e.ResultPairs.Add("XLXSBJDMX_JGBBJ", price.ToString());
                        e.ResultPairs.Add("XLXSBJDMX_CLCB", clcb.ToString());
                        e.ResultPairs.Add("XLXSBJDMX_BJDHQCLCB", hqclcb.ToString());
                        this.AddChangedField(changedFields, "XLXSBJDMX_JGBBJ", price.ToString());
                        this.AddChangedField(changedFields, "XLXSBJDMX_CLCB", clcb.ToString());
                        this.AddChangedField(changedFields, "XLXSBJDMX_BJDHQCLCB", hqclcb.ToString());
                    }
                    // A nonempty formula for the category makes GetTZQCPBJ compute the price from
                    // the base price, the twenty snapshot factors, changedFields and the ZDXJ
                    // percentage. The operator loops below are then skipped.
                    tzqcpbjgs = XLBJDUtils.GetTzqcpBjgsByCategory(sBJFLID);
                    if (!tzqcpbjgs.Equals(""))
                    {
                        price = XLBJDUtils.GetTZQCPBJ(price.ToString(), rowFactors[0], rowFactors[1], rowFactors[2], rowFactors[3], rowFactors[4], rowFactors[5], rowFactors[6], rowFactors[7], rowFactors[8], rowFactors[9], rowFactors[10], rowFactors[11], rowFactors[12], rowFactors[13], rowFactors[14], rowFactors[15], rowFactors[16], rowFactors[17], rowFactors[18], rowFactors[19], changedFields, tzqcpbjgs, tzzdxj);
                    }
                    else if (price != 0.0)
                    {
                        // Without a category formula, the BJDYZ page parameter drives the price.
                        // It is searched for "id|header(OP)" entries, where OP is a two-letter
                        // operator. A zero base price skips this block, so the price stays 0.
                        jjFirst = XLBJDUtils.JJFirst_BJDYZ(sBJFLID);
                        addedAmount = 0.0;
                        for (i = this.sConColumnsCount; i < (QueryGrid.Columns.Count - this.sAddColumnsCount); i++)
                        {
                            colName = QueryGrid.Columns[i].DataField;
                            // The header is trimmed and its bracketed suffixes "()", "(%)" and
                            // "(元)" are removed, so it matches the header text stored in the BJDYZ
                            // entries.
                            columnHeaderText = QueryGrid.Columns[i].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
                            // JJ factors are added to the price as amounts. The edited factor uses
                            // its clamped value directly, and the others use their summed totals
                            // from factorTotals.
                            if (base.PageParam.GetRTrimString("BJDYZ").Contains(colName.Substring(5) + "|" + columnHeaderText + "(JJ)"))
                            {
                                if (colName.Substring(5).Trim().Equals(clampedFactor))
                                {
                                    addedAmount += CMISproConvert.StrToFloat(clampedValue, 0.0);
                                }
                                else if (factorTotals.ContainsKey(colName.Substring(5)))
                                {
                                    addedAmount += factorTotals[colName.Substring(5)];
                                }
                            }
                        }
                        // jjFirst decides whether the JJ amount is added before or after the
                        // percentage operators. For example, with price 100, JJ 5 and a JD of 10,
                        // adding first gives (100 + 5) × 1.1 = 115.5, and adding last gives 100 ×
                        // 1.1 + 5 = 115.
                        if (jjFirst)
                        {
                            price += addedAmount;
                        }
                        // Applies one operator per listed column, in column order. Only the first
                        // code that matches a column is used, and factors without a total are
                        // ignored. The examples below use price 100 and a total of 10.
                        for (i = this.sConColumnsCount; i < (QueryGrid.Columns.Count - this.sAddColumnsCount); i++)
                        {
                            colName = QueryGrid.Columns[i].DataField;
                            columnHeaderText = QueryGrid.Columns[i].HeaderText.Trim().Replace("()", "").Replace("(%)", "").Replace("(元)", "");
                            if (base.PageParam.GetRTrimString("BJDYZ").Contains(colName.Substring(5) + "|" + columnHeaderText + "(JD)"))
                            {
                                if (factorTotals.ContainsKey(colName.Substring(5)))
                                {
                                    // JD raises by the percentage: 100 × (1 + 10 / 100) = 110.
                                    price *= 1.0 + (factorTotals[colName.Substring(5)] / 100.0);
                                }
                            }
                            else if (base.PageParam.GetRTrimString("BJDYZ").Contains(colName.Substring(5) + "|" + columnHeaderText + "(KD)"))
                            {
                                if (factorTotals.ContainsKey(colName.Substring(5)))
                                {
                                    // KD divides by the remaining share: 100 / (1 − 0.10) ≈
                                    // 111.11. A total of 100 divides by zero.
                                    price /= 1.0 - (factorTotals[colName.Substring(5)] / 100.0);
                                }
                            }
                            else if (base.PageParam.GetRTrimString("BJDYZ").Contains(colName.Substring(5) + "|" + columnHeaderText + "(DD)"))
                            {
                                if (factorTotals.ContainsKey(colName.Substring(5)))
                                {
                                    // DD removes a markup: 100 / 1.10 ≈ 90.91.
                                    price /= 1.0 + (factorTotals[colName.Substring(5)] / 100.0);
                                }
                            }
                            else if (base.PageParam.GetRTrimString("BJDYZ").Contains(colName.Substring(5) + "|" + columnHeaderText + "(MD)"))
                            {
                                if (factorTotals.ContainsKey(colName.Substring(5)))
                                {
                                    // MD takes off the percentage: 100 × (1 − 0.10) = 90.
                                    price *= 1.0 - (factorTotals[colName.Substring(5)] / 100.0);
                                }
                            }
                            else if (base.PageParam.GetRTrimString("BJDYZ").Contains(colName.Substring(5) + "|" + columnHeaderText + "(MP)"))
                            {
                                if (factorTotals.ContainsKey(colName.Substring(5)))
                                {
                                    // MP sets the price to that percentage of itself: 100 × 10 /
                                    // 100 = 10.
                                    price *= factorTotals[colName.Substring(5)] / 100.0;
                                }
                            }
                            else if (base.PageParam.GetRTrimString("BJDYZ").Contains(colName.Substring(5) + "|" + columnHeaderText + "(MX)"))
                            {
                                if (factorTotals.ContainsKey(colName.Substring(5)))
                                {
                                    // MX multiplies by the raw total: 100 × 10 = 1000.
                                    price *= factorTotals[colName.Substring(5)];
                                }
                            }
                            else if (base.PageParam.GetRTrimString("BJDYZ").Contains(colName.Substring(5) + "|" + columnHeaderText + "(DX)"))
                            {
                                if (factorTotals.ContainsKey(colName.Substring(5)))
                                {
                                    // DX divides by the raw total (100 / 10 = 10). A zero total
                                    // makes the price 0 instead of dividing by zero.
                                    if (factorTotals[colName.Substring(5)] != 0.0)
                                    {
                                        price /= factorTotals[colName.Substring(5)];
                                    }
                                    else
                                    {
                                        price *= 0.0;
                                    }
                                }
                            }
                            else if (base.PageParam.GetRTrimString("BJDYZ").Contains(colName.Substring(5) + "|" + columnHeaderText + "(SX)"))
                            {
                                if (factorTotals.ContainsKey(colName.Substring(5)))
                                {
                                    // SX acts like KD for totals of 0 or more, so 10 gives 100 /
                                    // 0.9 ≈ 111.11. For a negative total it multiplies by (1 +
                                    // total / 100), so −10 gives 90.
                                    if (factorTotals[colName.Substring(5)] >= 0.0)
                                    {
                                        price /= 1.0 - (factorTotals[colName.Substring(5)] / 100.0);
                                    }
                                    else
                                    {
                                        price *= 1.0 + (factorTotals[colName.Substring(5)] / 100.0);
                                    }
                                }
                            }
                        }
                        // When JJ is not first, the JJ amount is added after all the
                        // multiplicative operators.
                        if (!jjFirst)
                        {
                            price += addedAmount;
                        }
                    }
                    // BTYZ is a comma-separated list of factor ids. The first listed factor whose
                    // total is exactly 0 sets the price to 0 and ends the check.
                    pBTYZ = base.PageParam.GetRTrimString("BTYZ");
                    if (!pBTYZ.Equals(""))
                    {
                        foreach (string factor in pBTYZ.Split(new char[] { ',' }))
                        {
                            if (factorTotals[factor] == 0.0)
                            {
                                price = Math.Abs(price) * 0.0;
                                break;
                            }
                        }
                    }
                    // Rounds to whichever is larger, CPBJMRXSWS or the BJU002 digits. For example,
                    // 2 and 5 round to 5 places, so 111.111111 becomes 111.11111. The result is
                    // the pre-adjustment price, XLXSBJDMX_TZQCPBJ.
                    price = NumberUtils.RoundX((double) price, (CMISproConvert.StrToInt(CPBJMRXSWS) > intZZDWS) ? CMISproConvert.StrToInt(CPBJMRXSWS) : intZZDWS);
                    tzqcpbj = price;
                    e.ResultPairs.Add("XLXSBJDMX_TZQCPBJ", tzqcpbj.ToString().Trim());
                    this.AddChangedField(changedFields, "XLXSBJDMX_TZQCPBJ", tzqcpbj.ToString().Trim());
                    // The row's price percentage is kept only for ZDXJ edits, or when
                    // PeriodAdjustPrice is "Y" in the same config. Otherwise it is reset to 0 in
                    // the grid and in the data.
                    tzcpbj = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZCPBJ"].ToString().Trim(), 0.0);
                    if (!e.EventFieldName.Equals("XLXSBJDMX_TZZDXJ") && !e.EventFieldName.Equals("XLXSBJDMX_ZDXJ"))
                    {
                        if (XLBJDUtils.GetQuotationConfig(100860000).PeriodAdjustPrice != "Y")
                        {
                            tzcpbj = 0.0;
                            e.ResultPairs.Add("XLXSBJDMX_TZCPBJ", "0");
                            this.AddChangedField(changedFields, "XLXSBJDMX_TZCPBJ", "0");
                        }
                    }
                    // XLXSBJDMX_CPBJ is the pre-adjustment price raised by the percentage and
                    // rounded with CPBJMRXSWS digits. For example, 115.5 with 4 gives 120.12.
                    price = XLBJDUtils.RoundSZ(price * (1.0 + (tzcpbj / 100.0)), CMISproConvert.StrToInt(CPBJMRXSWS));
                    e.ResultPairs.Add("XLXSBJDMX_CPBJ", price.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_CPBJ", price.ToString().Trim());
                    // The pre-adjustment amount is quantity × CPBJ rounded to 2 places. The manual
                    // adjustment XLXSBJDMX_TZBJJE is added on top to give XLXSBJDMX_BJJE. For
                    // example, 100 × 12.345 = 1234.5, plus 10 gives 1244.5.
                    bjsl = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim());
                    tzqbjje = NumberUtils.RoundX((double) (bjsl * price), 2);
                    tzbjje = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZBJJE"].ToString().Trim());
                    bjje = tzqbjje + tzbjje;
                    e.ResultPairs.Add("XLXSBJDMX_TZQBJJE", tzqbjje.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_BJJE", bjje.ToString());
                    // TZHDJ is BJJE divided by the quantity, and is 0 when the quantity is 0.
                    e.ResultPairs.Add("TZHDJ", ((bjsl == 0.0) ? ((double) 0) : (bjje / bjsl)).ToString().Trim());
                    this.AddChangedField(changedFields, "XLXSBJDMX_TZQBJJE", tzqbjje.ToString().Trim());
                    this.AddChangedField(changedFields, "XLXSBJDMX_BJJE", bjje.ToString().Trim());
                    this.AddChangedField(changedFields, "TZHDJ", ((bjsl == 0.0) ? ((double) 0) : (bjje / bjsl)).ToString().Trim());
                    // Margin amount against JGBBJ. Types "1" and "4" use BJJE minus cost, type "2"
                    // uses cost minus BJJE, and type "3" leaves it at 0. Cost is JGBBJ × quantity
                    // rounded to 2 places. For example, BJJE 1200 with cost 1000 gives 200, or
                    // −200 for type "2".
                    jce = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        jce = bjje - NumberUtils.RoundX((double) (jgbbj * bjsl), 2);
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        jce = NumberUtils.RoundX((double) (jgbbj * bjsl), 2) - bjje;
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        jce = bjje - NumberUtils.RoundX((double) (jgbbj * bjsl), 2);
                    }
                    // The same difference without rounding the cost. Only the margin rate uses it.
                    jceRaw = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        jceRaw = bjje - (jgbbj * bjsl);
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        jceRaw = (jgbbj * bjsl) - bjje;
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        jceRaw = bjje - (jgbbj * bjsl);
                    }
                    // Margin rate in percent. Type "1" divides by BJJE, types "2" and "4" divide
                    // by cost, and type "3" is cost / BJJE. With BJJE 1200 and cost 1000, this
                    // gives 16.67, −20, 83.33 and 20. A zero divisor leaves the rate at 0.
                    costAmount = jgbbj * bjsl;
                    jcl = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        if (bjje != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / bjje), 2);
                        }
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        if (costAmount != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / costAmount), 2);
                        }
                    }
                    else if (sJCLLX.Equals("3"))
                    {
                        if (bjje != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((costAmount * 100.0) / bjje), 2);
                        }
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        if (costAmount != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / costAmount), 2);
                        }
                    }
                    // Rate against CLCB or BJDHQCLCB. Type "1" uses (BJJE − CLCB × qty) / BJJE,
                    // and "2" uses the same with BJDHQCLCB. Type "3" divides by BJDHQCLCB × qty,
                    // and "4" uses BJDHQCLCB × qty / BJJE. With BJJE 1200 and a cost of 800, types
                    // "2", "3" and "4" give 33.33, 50 and 66.67.
                    clcbjcl = 0.0;
                    if (sLJJCLLX.Equals("1"))
                    {
                        clcbjce = bjje - (clcb * bjsl);
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("2"))
                    {
                        clcbjce = bjje - (hqclcb * bjsl);
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("3"))
                    {
                        clcbjce = bjje - (hqclcb * bjsl);
                        if ((hqclcb * bjsl) != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / (hqclcb * bjsl)), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("4"))
                    {
                        clcbjce = hqclcb * bjsl;
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJJCE", jce.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJJCL", jcl.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_CLCBJCL", clcbjcl.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_JGBBJJCE", jce.ToString().Trim());
                    this.AddChangedField(changedFields, "XLXSBJDMX_JGBBJJCL", jcl.ToString().Trim());
                    this.AddChangedField(changedFields, "XLXSBJDMX_CLCBJCL", clcbjcl.ToString().Trim());
                    // Stores every recomputed value on the row. BJTJCZ is set to 'TJYZJS', BJXJKD
                    // and BJXJJJ are reset to 0, and CLCBJCLSDBZ is set to 'N'. CLCB, BJDHQCLCB
                    // and JGBBJ are written as saved before any factor changed the price, which
                    // only a unit change rescales.
                    sql.Clear();
                    sql.Add("update XLXSBJDMX set XLXSBJDMX_TZQCPBJ=:pTZQCPBJ,XLXSBJDMX_TZCPBJ = :pTZCPBJ,XLXSBJDMX_CPBJ = :pCPBJ,XLXSBJDMX_BJTJCZ='TJYZJS',XLXSBJDMX_TZQBJJE=:pTZQBJJE,XLXSBJDMX_BJJE=:pBJJE,XLXSBJDMX_JGBBJJCL=:pLRL,XLXSBJDMX_JGBBJJCE=:pLRE, ");
                    sql.Add(" XLXSBJDMX_BJXJKD = 0, XLXSBJDMX_BJXJJJ = 0,XLXSBJDMX_JLDW = :XLXSBJDMX_JLDW,XLXSBJDMX_CLCB=:XLXSBJDMX_CLCB,XLXSBJDMX_BJDHQCLCB=:XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_JGBBJ=:XLXSBJDMX_JGBBJ, ");
                    sql.Add("                     XLXSBJDMX_CLCBJCL=:pCLCBLRL,XLXSBJDMX_CLCBJCLSDBZ='N' ");
                    sql.Add(" where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_XH = :pXH");
                    sql.ParamByName("pTZQCPBJ").Value = tzqcpbj;
                    // The stored unit is the resolved one, so a nonempty default unit overrides
                    // what the user picked.
                    sql.ParamByName("XLXSBJDMX_JLDW").Value = unit;
                    sql.ParamByName("pTZCPBJ").Value = tzcpbj;
                    sql.ParamByName("pCPBJ").Value = price;
                    sql.ParamByName("XLXSBJDMX_CLCB").Value = savedClcb;
                    sql.ParamByName("XLXSBJDMX_BJDHQCLCB").Value = savedHqclcb;
                    sql.ParamByName("XLXSBJDMX_JGBBJ").Value = jgbbj;
                    sql.ParamByName("pTZQBJJE").Value = tzqbjje;
                    sql.ParamByName("pBJJE").Value = bjje;
                    sql.ParamByName("pLRL").Value = jcl;
                    sql.ParamByName("pLRE").Value = jce;
                    sql.ParamByName("pCLCBLRL").Value = clcbjcl;
                    sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                    sql.ParamByName("pXH").Value = e.RowData["XLXSBJDMX_XH"].ToString().Trim();
                    db.ExecSQL(sql);
                    detailChanged = true;
                    // An edited factor column is also stored in its numbered XLXSBJDYZZ0 column.
                    // ZDXJ, TZZDXJ and JLDW edits are excluded because they are not factors.
                    if (((e.EventFieldName != "XLXSBJDMX_TZZDXJ")
                        && (e.EventFieldName != "XLXSBJDMX_ZDXJ"))
                        && (e.EventFieldName != "JLDW"))
                    {
                        // The number is the name after its first five characters with "BJ"
                        // removed. For example, TZYZ_BJ07 becomes "07" and writes
                        // XLXSBJDYZZ0_YZZ07.
                        string yzzNo = e.EventFieldName.Substring(5).Trim().Replace("BJ", "");
                        // The column name is built into the SQL text, so the statement runs only
                        // when the suffix is made of letters and digits alone.
                        if (yzzNo.All(char.IsLetterOrDigit))
                        {
                            // The clamped value is stored when a bound applied. Otherwise the
                            // typed value is stored.
                            double yzzValue;
                            if (!clampedFactor.Equals(""))
                            {
                                yzzValue = CMISproConvert.StrToFloat(clampedValue, 0.0);
                            }
                            else
                            {
                                yzzValue = CMISproConvert.StrToFloat(e.EventFieldValue, 0.0);
                            }
                            sql.Clear();
                            sql.Add("update XLXSBJDYZZ0 set XLXSBJDYZZ0_YZZ" + yzzNo + "=:pYZZ where XLXSBJDYZZ0_BJDID=:pBJDID and XLXSBJDYZZ0_XH=:pXH");
                            sql.ParamByName("pYZZ").Value = yzzValue;
                            sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                            sql.ParamByName("pXH").Value = e.RowData["XLXSBJDMX_XH"].ToString().Trim();
                            db.ExecSQL(sql);
                        }
                    }
                }
            }
            else if (e.EventFieldName == "XLXSBJDMX_BZ")
            {
                // A remark edit on a saved row updates only XLXSBJDMX_BZ. It does not set
                // detailChanged, so the header is not refreshed for it.
                if (!(e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("") || e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("0")))
                {
                    sql.Clear();
                    sql.Add("update XLXSBJDMX set XLXSBJDMX_BZ = :pBZ where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_XH = :pXH ");
                    sql.ParamByName("pBZ").Value = e.RowData["XLXSBJDMX_BZ"].ToString().Trim();
                    sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                    sql.ParamByName("pXH").Value = e.RowData["XLXSBJDMX_XH"].ToString().Trim();
                    db.ExecSQL(sql);
                }
            }
            else if (e.EventFieldName == "XLXSBJDMX_BJCP")
            {
                // Same as the remark case, for XLXSBJDMX_BJCP.
                if (!(e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("") || e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("0")))
                {
                    sql.Clear();
                    sql.Add("update XLXSBJDMX set XLXSBJDMX_BJCP = :pBJCP where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_XH = :pXH ");
                    sql.ParamByName("pBJCP").Value = e.RowData["XLXSBJDMX_BJCP"].ToString().Trim();
                    sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                    sql.ParamByName("pXH").Value = e.RowData["XLXSBJDMX_XH"].ToString().Trim();
                    db.ExecSQL(sql);
                }
            }
            else if (e.EventFieldName == "XLXSBJDMX_TZBJJE")
            {
                // A manual amount adjustment is added to the unchanged pre-adjustment amount to
                // form BJJE. For example, 1000 + 50 = 1050. The margins are then recomputed
                // against that total.
                if (!(e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("") || e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("0")))
                {
                    tzqbjje = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZQBJJE"].ToString().Trim());
                    tzbjje = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZBJJE"].ToString().Trim());
                    bjje = tzqbjje + tzbjje;
                    bjsl = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0.0);
                    // rowBjsl feeds the margin formulas, and bjsl, parsed with an explicit 0.0
                    // default, feeds TZHDJ.
                    double rowBjsl = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim());
                    jgbbj = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_JGBBJ"].ToString().Trim());
                    clcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_CLCB"].ToString().Trim());
                    hqclcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJDHQCLCB"].ToString().Trim());
                    jce = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        jce = bjje - NumberUtils.RoundX((double) (jgbbj * rowBjsl), 2);
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        jce = NumberUtils.RoundX((double) (jgbbj * rowBjsl), 2) - bjje;
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        jce = bjje - NumberUtils.RoundX((double) (jgbbj * rowBjsl), 2);
                    }
                    jceRaw = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        jceRaw = bjje - (jgbbj * rowBjsl);
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        jceRaw = (jgbbj * rowBjsl) - bjje;
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        jceRaw = bjje - (jgbbj * rowBjsl);
                    }
                    costAmount = jgbbj * rowBjsl;
                    jcl = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        if (bjje != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / bjje), 2);
                        }
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        if (costAmount != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / costAmount), 2);
                        }
                    }
                    else if (sJCLLX.Equals("3"))
                    {
                        if (bjje != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((costAmount * 100.0) / bjje), 2);
                        }
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        if (costAmount != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / costAmount), 2);
                        }
                    }
                    clcbjcl = 0.0;
                    if (sLJJCLLX.Equals("1"))
                    {
                        clcbjce = bjje - (clcb * rowBjsl);
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("2"))
                    {
                        clcbjce = bjje - (hqclcb * rowBjsl);
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("3"))
                    {
                        clcbjce = bjje - (hqclcb * rowBjsl);
                        if ((hqclcb * rowBjsl) != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / (hqclcb * rowBjsl)), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("4"))
                    {
                        clcbjce = hqclcb * rowBjsl;
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    // Only the adjustment, BJJE and the margins change. CPBJ and the
                    // pre-adjustment amount stay as stored.
                    sql.Clear();
                    sql.Add("update XLXSBJDMX set XLXSBJDMX_TZBJJE=:pTZJE,XLXSBJDMX_BJJE=:pBJJE,XLXSBJDMX_JGBBJJCE=:pLRE,XLXSBJDMX_JGBBJJCL=:pLRL,");
                    sql.Add(" XLXSBJDMX_CLCBJCL=:pCLCBLRL,XLXSBJDMX_CLCBJCLSDBZ='N' ");
                    sql.Add(" where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_XH = :pXH ");
                    sql.ParamByName("pTZJE").Value = tzbjje;
                    sql.ParamByName("pBJJE").Value = bjje;
                    sql.ParamByName("pLRE").Value = jce;
                    sql.ParamByName("pLRL").Value = jcl;
                    sql.ParamByName("pCLCBLRL").Value = clcbjcl;
                    sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                    sql.ParamByName("pXH").Value = e.RowData["XLXSBJDMX_XH"].ToString().Trim();
                    db.ExecSQL(sql);
                    detailChanged = true;
                    e.ResultPairs.Add("XLXSBJDMX_BJJE", bjje.ToString());
                    e.ResultPairs.Add("TZHDJ", ((bjsl == 0.0) ? ((double) 0) : (bjje / bjsl)).ToString().Trim());
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJJCE", jce.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJJCL", jcl.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_CLCBJCL", clcbjcl.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_BJJE", bjje.ToString());
                    this.AddChangedField(changedFields, "TZHDJ", ((bjsl == 0.0) ? ((double) 0) : (bjje / bjsl)).ToString().Trim());
                    this.AddChangedField(changedFields, "XLXSBJDMX_JGBBJJCE", jce.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_JGBBJJCL", jcl.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_CLCBJCL", clcbjcl.ToString());
                }
            }
            else if (e.EventFieldName == "XLXSBJDMX_BJJE")
            {
                // Editing the total keeps the pre-adjustment amount and puts the difference into
                // the manual adjustment. For example, BJJE 1050 with a pre-adjustment amount of
                // 1000 gives TZBJJE 50.
                if (!(e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("") || e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("0")))
                {
                    bjsl = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim());
                    bjje = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJJE"].ToString().Trim());
                    tzqbjje = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZQBJJE"].ToString().Trim());
                    tzbjje = bjje - tzqbjje;
                    jgbbj = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_JGBBJ"].ToString().Trim());
                    clcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_CLCB"].ToString().Trim());
                    hqclcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJDHQCLCB"].ToString().Trim());
                    jce = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        jce = bjje - NumberUtils.RoundX((double) (jgbbj * bjsl), 2);
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        jce = NumberUtils.RoundX((double) (jgbbj * bjsl), 2) - bjje;
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        jce = bjje - NumberUtils.RoundX((double) (jgbbj * bjsl), 2);
                    }
                    jceRaw = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        jceRaw = bjje - (jgbbj * bjsl);
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        jceRaw = (jgbbj * bjsl) - bjje;
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        jceRaw = bjje - (jgbbj * bjsl);
                    }
                    costAmount = jgbbj * bjsl;
                    jcl = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        if (bjje != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / bjje), 2);
                        }
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        if (costAmount != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / costAmount), 2);
                        }
                    }
                    else if (sJCLLX.Equals("3"))
                    {
                        if (bjje != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((costAmount * 100.0) / bjje), 2);
                        }
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        if (costAmount != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / costAmount), 2);
                        }
                    }
                    clcbjcl = 0.0;
                    if (sLJJCLLX.Equals("1"))
                    {
                        clcbjce = bjje - (clcb * bjsl);
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("2"))
                    {
                        clcbjce = bjje - (hqclcb * bjsl);
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("3"))
                    {
                        clcbjce = bjje - (hqclcb * bjsl);
                        if ((hqclcb * bjsl) != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / (hqclcb * bjsl)), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("4"))
                    {
                        clcbjce = hqclcb * bjsl;
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    sql.Clear();
                    sql.Add("update XLXSBJDMX set XLXSBJDMX_TZBJJE=:pTZJE,XLXSBJDMX_BJJE=:pBJJE,XLXSBJDMX_JGBBJJCE=:pLRE,XLXSBJDMX_JGBBJJCL=:pLRL,");
                    sql.Add(" XLXSBJDMX_CLCBJCL=:pCLCBLRL,XLXSBJDMX_CLCBJCLSDBZ='N' ");
                    sql.Add(" where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_XH = :pXH ");
                    sql.ParamByName("pTZJE").Value = tzbjje;
                    sql.ParamByName("pBJJE").Value = bjje;
                    sql.ParamByName("pLRE").Value = jce;
                    sql.ParamByName("pLRL").Value = jcl;
                    sql.ParamByName("pCLCBLRL").Value = clcbjcl;
                    sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                    sql.ParamByName("pXH").Value = e.RowData["XLXSBJDMX_XH"].ToString().Trim();
                    db.ExecSQL(sql);
                    detailChanged = true;
                    // The derived adjustment goes back to the grid so the visible columns still
                    // add up to BJJE.
                    e.ResultPairs.Add("XLXSBJDMX_TZBJJE", tzbjje.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJJCE", jce.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJJCL", jcl.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_CLCBJCL", clcbjcl.ToString());
                    e.ResultPairs.Add("TZHDJ", ((bjsl == 0.0) ? ((double) 0) : (bjje / bjsl)).ToString().Trim());
                    this.AddChangedField(changedFields, "XLXSBJDMX_TZBJJE", tzbjje.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_JGBBJJCE", jce.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_JGBBJJCL", jcl.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_CLCBJCL", clcbjcl.ToString());
                    this.AddChangedField(changedFields, "TZHDJ", ((bjsl == 0.0) ? ((double) 0) : (bjje / bjsl)).ToString().Trim());
                }
            }
            else if (e.EventFieldName == "XLXSBJDMX_CPBJ")
            {
                if (!(e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("") || e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("0")))
                {
                    // A typed unit price becomes a percentage over the pre-adjustment price. For
                    // example, CPBJ 104 over 100 gives 4. With a zero pre-adjustment price, the
                    // percentage is 0.
                    price = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_CPBJ"].ToString().Trim());
                    tzqcpbj = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZQCPBJ"].ToString().Trim());
                    tzcpbj = 0.0;
                    if (tzqcpbj != 0.0)
                    {
                        tzcpbj = (100.0 * (price - tzqcpbj)) / tzqcpbj;
                    }
                    e.ResultPairs.Add("XLXSBJDMX_TZCPBJ", tzcpbj.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_TZCPBJ", tzcpbj.ToString());
                    bjsl = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim());
                    tzqbjje = NumberUtils.RoundX((double) (price * bjsl), 2);
                    tzbjje = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZBJJE"].ToString().Trim());
                    bjje = tzqbjje + tzbjje;
                    // The rounded margin amount uses rowJgbbj, taken from the trimmed text. The
                    // raw difference and the rate use jgbbj, parsed with an explicit 0.0 default.
                    double rowJgbbj = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_JGBBJ"].ToString().Trim());
                    jgbbj = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_JGBBJ"].ToString(), 0.0);
                    clcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_CLCB"].ToString().Trim());
                    hqclcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJDHQCLCB"].ToString().Trim());
                    jce = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        jce = bjje - NumberUtils.RoundX((double) (rowJgbbj * bjsl), 2);
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        jce = NumberUtils.RoundX((double) (rowJgbbj * bjsl), 2) - bjje;
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        jce = bjje - NumberUtils.RoundX((double) (rowJgbbj * bjsl), 2);
                    }
                    jceRaw = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        jceRaw = bjje - (jgbbj * bjsl);
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        jceRaw = (jgbbj * bjsl) - bjje;
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        jceRaw = bjje - (jgbbj * bjsl);
                    }
                    costAmount = jgbbj * bjsl;
                    jcl = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        if (bjje != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / bjje), 2);
                        }
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        if (costAmount != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / costAmount), 2);
                        }
                    }
                    else if (sJCLLX.Equals("3"))
                    {
                        if (bjje != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((costAmount * 100.0) / bjje), 2);
                        }
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        if (costAmount != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / costAmount), 2);
                        }
                    }
                    clcbjcl = 0.0;
                    if (sLJJCLLX.Equals("1"))
                    {
                        clcbjce = bjje - (clcb * bjsl);
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("2"))
                    {
                        clcbjce = bjje - (hqclcb * bjsl);
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("3"))
                    {
                        clcbjce = bjje - (hqclcb * bjsl);
                        if ((hqclcb * bjsl) != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / (hqclcb * bjsl)), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("4"))
                    {
                        clcbjce = hqclcb * bjsl;
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    // A typed price is marked 'SSBJ' in BJTJCZ, and BJXJKD and BJXJJJ are reset as
                    // in the factor path. XLXSBJDMX_TZQCPBJ is left unchanged.
                    sql.Clear();
                    sql.Add("update XLXSBJDMX set XLXSBJDMX_TZQBJJE=:pTZQBJJE,XLXSBJDMX_BJJE = :pBJJE,XLXSBJDMX_JGBBJJCE=:pLRE,XLXSBJDMX_JGBBJJCL=:pLRL,");
                    sql.Add(" XLXSBJDMX_BJXJKD = 0, XLXSBJDMX_BJXJJJ = 0, ");
                    sql.Add("XLXSBJDMX_TZCPBJ=:pTZJG,XLXSBJDMX_CPBJ=:pCPBJ,XLXSBJDMX_BJTJCZ='SSBJ',XLXSBJDMX_CLCBJCL=:pCLCBLRL,XLXSBJDMX_CLCBJCLSDBZ='N' ");
                    sql.Add(" where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_XH = :pXH ");
                    sql.ParamByName("pTZJG").Value = tzcpbj;
                    sql.ParamByName("pCPBJ").Value = price;
                    sql.ParamByName("pTZQBJJE").Value = tzqbjje;
                    sql.ParamByName("pBJJE").Value = bjje;
                    sql.ParamByName("pLRE").Value = jce;
                    sql.ParamByName("pLRL").Value = jcl;
                    sql.ParamByName("pCLCBLRL").Value = clcbjcl;
                    sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                    sql.ParamByName("pXH").Value = e.RowData["XLXSBJDMX_XH"].ToString().Trim();
                    db.ExecSQL(sql);
                    detailChanged = true;
                    e.ResultPairs.Add("XLXSBJDMX_TZQBJJE", tzqbjje.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_BJJE", bjje.ToString());
                    e.ResultPairs.Add("TZHDJ", ((bjsl == 0.0) ? ((double) 0) : (bjje / bjsl)).ToString().Trim());
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJJCE", jce.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJJCL", jcl.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_CLCBJCL", clcbjcl.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_TZQBJJE", tzqbjje.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_BJJE", bjje.ToString());
                    this.AddChangedField(changedFields, "TZHDJ", ((bjsl == 0.0) ? ((double) 0) : (bjje / bjsl)).ToString().Trim());
                    this.AddChangedField(changedFields, "XLXSBJDMX_JGBBJJCE", jce.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_JGBBJJCL", jcl.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_CLCBJCL", clcbjcl.ToString());
                }
            }
            else if (e.EventFieldName == "XLXSBJDMX_TZCPBJ")
            {
                if (!(e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("") || e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("0")))
                {
                    // The reverse of the unit-price edit: CPBJ is the pre-adjustment price raised
                    // by the typed percentage and rounded with CPBJMRXSWS digits. For example, 100
                    // with 4 gives 104.
                    tzcpbj = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZCPBJ"].ToString().Trim());
                    tzqcpbj = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZQCPBJ"].ToString().Trim());
                    price = XLBJDUtils.RoundSZ(tzqcpbj * (1.0 + (tzcpbj / 100.0)), CMISproConvert.StrToInt(CPBJMRXSWS));
                    e.ResultPairs.Add("XLXSBJDMX_CPBJ", price.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_CPBJ", price.ToString());
                    bjsl = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim());
                    tzqbjje = NumberUtils.RoundX((double) (price * bjsl), 2);
                    tzbjje = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZBJJE"].ToString().Trim());
                    bjje = tzqbjje + tzbjje;
                    // The same split between rowJgbbj and jgbbj as in the unit-price case. The
                    // amount, margin and SQL steps below match that case.
                    double rowJgbbj = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_JGBBJ"].ToString().Trim());
                    jgbbj = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_JGBBJ"].ToString(), 0.0);
                    clcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_CLCB"].ToString().Trim());
                    hqclcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJDHQCLCB"].ToString().Trim());
                    jce = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        jce = bjje - NumberUtils.RoundX((double) (rowJgbbj * bjsl), 2);
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        jce = NumberUtils.RoundX((double) (rowJgbbj * bjsl), 2) - bjje;
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        jce = bjje - NumberUtils.RoundX((double) (rowJgbbj * bjsl), 2);
                    }
                    jceRaw = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        jceRaw = bjje - (jgbbj * bjsl);
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        jceRaw = (jgbbj * bjsl) - bjje;
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        jceRaw = bjje - (jgbbj * bjsl);
                    }
                    costAmount = jgbbj * bjsl;
                    jcl = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        if (bjje != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / bjje), 2);
                        }
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        if (costAmount != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / costAmount), 2);
                        }
                    }
                    else if (sJCLLX.Equals("3"))
                    {
                        if (bjje != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((costAmount * 100.0) / bjje), 2);
                        }
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        if (costAmount != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / costAmount), 2);
                        }
                    }
                    clcbjcl = 0.0;
                    if (sLJJCLLX.Equals("1"))
                    {
                        clcbjce = bjje - (clcb * bjsl);
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("2"))
                    {
                        clcbjce = bjje - (hqclcb * bjsl);
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("3"))
                    {
                        clcbjce = bjje - (hqclcb * bjsl);
                        if ((hqclcb * bjsl) != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / (hqclcb * bjsl)), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("4"))
                    {
                        clcbjce = hqclcb * bjsl;
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    sql.Clear();
                    sql.Add("update XLXSBJDMX set XLXSBJDMX_TZQBJJE=:pTZQBJJE,XLXSBJDMX_BJJE = :pBJJE,XLXSBJDMX_JGBBJJCE=:pLRE,XLXSBJDMX_JGBBJJCL=:pLRL,");
                    sql.Add(" XLXSBJDMX_BJXJKD = 0, XLXSBJDMX_BJXJJJ = 0, ");
                    sql.Add("XLXSBJDMX_TZCPBJ=:pTZJG,XLXSBJDMX_CPBJ=:pCPBJ,XLXSBJDMX_BJTJCZ='SSBJ',XLXSBJDMX_CLCBJCL=:pCLCBLRL,XLXSBJDMX_CLCBJCLSDBZ='N'");
                    sql.Add(" where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_XH = :pXH ");
                    sql.ParamByName("pTZJG").Value = tzcpbj;
                    sql.ParamByName("pCPBJ").Value = price;
                    sql.ParamByName("pTZQBJJE").Value = tzqbjje;
                    sql.ParamByName("pBJJE").Value = bjje;
                    sql.ParamByName("pLRE").Value = jce;
                    sql.ParamByName("pLRL").Value = jcl;
                    sql.ParamByName("pCLCBLRL").Value = clcbjcl;
                    sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                    sql.ParamByName("pXH").Value = e.RowData["XLXSBJDMX_XH"].ToString().Trim();
                    db.ExecSQL(sql);
                    detailChanged = true;
                    e.ResultPairs.Add("XLXSBJDMX_TZQBJJE", tzqbjje.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_BJJE", bjje.ToString());
                    e.ResultPairs.Add("TZHDJ", ((bjsl == 0.0) ? ((double) 0) : (bjje / bjsl)).ToString().Trim());
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJJCE", jce.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJJCL", jcl.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_CLCBJCL", clcbjcl.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_TZQBJJE", tzqbjje.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_BJJE", bjje.ToString());
                    this.AddChangedField(changedFields, "TZHDJ", ((bjsl == 0.0) ? ((double) 0) : (bjje / bjsl)).ToString().Trim());
                    this.AddChangedField(changedFields, "XLXSBJDMX_JGBBJJCE", jce.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_JGBBJJCL", jcl.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_CLCBJCL", clcbjcl.ToString());
                }
            }
            else if (e.EventFieldName.Equals("XLXSBJDMX_BJDHQCLCB"))
            {
                // A new BJDHQCLCB changes only the rates that depend on it. Type "1" of LJJCLLX
                // uses CLCB, so no rate is recomputed for it.
                if (!(e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("") || e.RowData["XLXSBJDMX_XH"].ToString().Trim().Equals("0")))
                {
                    updateClcbjcl = false;
                    updateLjjcl = false;
                    hqclcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJDHQCLCB"].ToString().Trim(), 0.0);
                    clcbjcl = 0.0;
                    ljjcl = 0.0;
                    if (sLJJCLLX.Equals("2"))
                    {
                        bjsl = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0.0);
                        bjje = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJJE"].ToString().Trim(), 0.0);
                        clcbjce = bjje - (hqclcb * bjsl);
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                        updateClcbjcl = true;
                        e.ResultPairs.Add("XLXSBJDMX_CLCBJCL", clcbjcl.ToString());
                        this.AddChangedField(changedFields, "XLXSBJDMX_CLCBJCL", clcbjcl.ToString());
                    }
                    else if (sLJJCLLX.Equals("3"))
                    {
                        bjsl = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0.0);
                        bjje = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJJE"].ToString().Trim(), 0.0);
                        clcbjce = bjje - (hqclcb * bjsl);
                        if ((hqclcb * bjsl) != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / (hqclcb * bjsl)), 2);
                        }
                        updateClcbjcl = true;
                        e.ResultPairs.Add("XLXSBJDMX_CLCBJCL", clcbjcl.ToString());
                        this.AddChangedField(changedFields, "XLXSBJDMX_CLCBJCL", clcbjcl.ToString());
                    }
                    else if (sLJJCLLX.Equals("4"))
                    {
                        bjsl = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0.0);
                        bjje = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJJE"].ToString().Trim(), 0.0);
                        clcbjce = hqclcb * bjsl;
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                        updateClcbjcl = true;
                        e.ResultPairs.Add("XLXSBJDMX_CLCBJCL", clcbjcl.ToString());
                        this.AddChangedField(changedFields, "XLXSBJDMX_CLCBJCL", clcbjcl.ToString());
                    }
                    // When BJLJJCLLX is "1", XLXSBJDMX_JGBBJLJJCL is the share of the JGBBJ amount
                    // left after BJDHQCLCB. For example, JGBBJ 10 and BJDHQCLCB 8 give (10 − 8) /
                    // 10 × 100 = 20. A zero product leaves it at 0.
                    if (base.PageParam.GetRTrimString("BJLJJCLLX").Equals("1"))
                    {
                        bjsl = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0.0);
                        jgbbj = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_JGBBJ"].ToString().Trim(), 0.0);
                        if ((bjsl * jgbbj) != 0.0)
                        {
                            ljjcl = NumberUtils.RoundX((double) ((((bjsl * jgbbj) - (bjsl * hqclcb)) / (bjsl * jgbbj)) * 100.0), 2);
                        }
                        updateLjjcl = true;
                        e.ResultPairs.Add("XLXSBJDMX_JGBBJLJJCL", ljjcl.ToString());
                        this.AddChangedField(changedFields, "XLXSBJDMX_JGBBJLJJCL", ljjcl.ToString());
                    }
                    // The SET list is built up piece by piece. The rate columns are added only
                    // when they were recomputed, so a rate that does not depend on BJDHQCLCB keeps
                    // its stored value. BJDHQCLCBTZ = 'Y' marks the cost as edited.
                    sql.Clear();
                    sql.Add(" update XLXSBJDMX set XLXSBJDMX_BJDHQCLCB=:XLXSBJDMX_BJDHQCLCB,XLXSBJDMX_BJDHQCLCBTZ = 'Y' ");
                    if (updateClcbjcl)
                    {
                        sql.Add(" ,XLXSBJDMX_CLCBJCL=:XLXSBJDMX_CLCBJCL ");
                        sql.ParamByName("XLXSBJDMX_CLCBJCL").Value = clcbjcl;
                    }
                    if (updateLjjcl)
                    {
                        sql.Add(" ,XLXSBJDMX_JGBBJLJJCL=:XLXSBJDMX_JGBBJLJJCL ");
                        sql.ParamByName("XLXSBJDMX_JGBBJLJJCL").Value = ljjcl;
                    }
                    sql.Add(" where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_XH = :pXH ");
                    sql.ParamByName("XLXSBJDMX_BJDHQCLCB").Value = hqclcb;
                    sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                    sql.ParamByName("pXH").Value = e.RowData["XLXSBJDMX_XH"].ToString().Trim();
                    db.ExecSQL(sql);
                    detailChanged = true;
                    e.ResultPairs.Add("XLXSBJDMX_BJDHQCLCBTZ", "Y");
                    this.AddChangedField(changedFields, "XLXSBJDMX_BJDHQCLCBTZ", "Y");
                    this.AddChangedField(changedFields, "XLXSBJDMX_BJDHQCLCB ", hqclcb.ToString());
                }
            }
            else if (e.EventFieldName == "XLXSBJDMX_CLCBJCL")
            {
                // Typing a CLCBJCL rate back-solves BJJE, then the price and the other margins.
                // Unlike most branches, this one has no XH check and depends only on a nonzero
                // quantity.
                clcbjcl = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_CLCBJCL"].ToString().Trim(), 0.0);
                tzbjje = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZBJJE"].ToString().Trim(), 0.0);
                bjsl = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0.0);
                tzqcpbj = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZQCPBJ"].ToString().Trim(), 0.0);
                jgbbj = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_JGBBJ"].ToString().Trim(), 0.0);
                if (bjsl != 0.0)
                {
                    bjje = 0.0;
                    // Each type inverts its forward formula. With quantity 100 and a cost of 8 per
                    // unit (800 in total) at a rate of 20: type "1" or "2" gives 800 / 0.8 = 1000,
                    // and type "3" gives 800 × 1.2 = 960. At a rate of 80, type "4" gives 800 /
                    // 0.8 = 1000. A rate of 100 for types "1" and "2", or 0 for type "4", leaves
                    // BJJE at 0.
                    if (sLJJCLLX.Equals("1"))
                    {
                        clcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_CLCB"].ToString().Trim(), 0.0);
                        if (clcbjcl != 100.0)
                        {
                            bjje = NumberUtils.RoundX((double) ((bjsl * clcb) / (1.0 - (clcbjcl / 100.0))), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("2"))
                    {
                        hqclcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJDHQCLCB"].ToString().Trim(), 0.0);
                        if (clcbjcl != 100.0)
                        {
                            bjje = NumberUtils.RoundX((double) ((bjsl * hqclcb) / (1.0 - (clcbjcl / 100.0))), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("3"))
                    {
                        hqclcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJDHQCLCB"].ToString().Trim(), 0.0);
                        bjje = NumberUtils.RoundX((double) ((bjsl * hqclcb) * (1.0 + (clcbjcl / 100.0))), 2);
                    }
                    else if (sLJJCLLX.Equals("4"))
                    {
                        hqclcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJDHQCLCB"].ToString().Trim(), 0.0);
                        if (clcbjcl != 0.0)
                        {
                            bjje = NumberUtils.RoundX((double) ((bjsl * hqclcb) / (clcbjcl / 100.0)), 2);
                        }
                    }
                    // The manual adjustment is taken out, and the remainder is turned into a unit
                    // price rounded with CPBJMRXSWS digits. The amounts are then rebuilt from that
                    // price. For example, BJJE 1000 at quantity 3 gives 333.33 and a
                    // pre-adjustment amount of 999.99, so BJJE becomes 999.99.
                    tzqbjje = bjje - tzbjje;
                    price = tzqbjje / bjsl;
                    price = XLBJDUtils.RoundSZ(price, CMISproConvert.StrToInt(CPBJMRXSWS));
                    tzqbjje = NumberUtils.RoundX((double) (price * bjsl), 2);
                    bjje = tzqbjje + tzbjje;
                    // The rate is recomputed from the rebuilt BJJE. Because of the price rounding,
                    // the stored rate can differ slightly from the typed one.
                    if (sLJJCLLX.Equals("1"))
                    {
                        clcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_CLCB"].ToString().Trim(), 0.0);
                        clcbjce = bjje - (clcb * bjsl);
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("2"))
                    {
                        hqclcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJDHQCLCB"].ToString().Trim(), 0.0);
                        clcbjce = bjje - (hqclcb * bjsl);
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("3"))
                    {
                        hqclcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJDHQCLCB"].ToString().Trim(), 0.0);
                        clcbjce = bjje - (hqclcb * bjsl);
                        if ((hqclcb * bjsl) != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / (hqclcb * bjsl)), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("4"))
                    {
                        hqclcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJDHQCLCB"].ToString().Trim(), 0.0);
                        clcbjce = hqclcb * bjsl;
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    e.ResultPairs.Add("XLXSBJDMX_CLCBJCL", clcbjcl.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_CLCBJCL", clcbjcl.ToString());
                    // The new price is expressed as a percentage over the stored pre-adjustment
                    // price, as in the unit-price edit.
                    tzcpbj = 0.0;
                    if (tzqcpbj != 0.0)
                    {
                        tzcpbj = (100.0 * (price - tzqcpbj)) / tzqcpbj;
                    }
                    jce = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        jce = bjje - NumberUtils.RoundX((double) (jgbbj * bjsl), 2);
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        jce = NumberUtils.RoundX((double) (jgbbj * bjsl), 2) - bjje;
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        jce = bjje - NumberUtils.RoundX((double) (jgbbj * bjsl), 2);
                    }
                    jceRaw = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        jceRaw = bjje - (jgbbj * bjsl);
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        jceRaw = (jgbbj * bjsl) - bjje;
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        jceRaw = bjje - (jgbbj * bjsl);
                    }
                    costAmount = jgbbj * bjsl;
                    jcl = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        if (bjje != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / bjje), 2);
                        }
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        if (costAmount != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / costAmount), 2);
                        }
                    }
                    else if (sJCLLX.Equals("3"))
                    {
                        if (bjje != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((costAmount * 100.0) / bjje), 2);
                        }
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        if (costAmount != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / costAmount), 2);
                        }
                    }
                    // CLCBJCLSDBZ is set to 'Y' only here, where the rate was typed. Every other
                    // branch writes 'N'. BJLY records which cost the rate used: type "1" gives
                    // 'JGBHQLJ', and types "2" to "4" give 'BJDHQLJ'.
                    sql.Clear();
                    sql.Add("update XLXSBJDMX set XLXSBJDMX_BJJE = :pBJJE,XLXSBJDMX_TZQBJJE=:pTZQBJJE,");
                    sql.Add(" XLXSBJDMX_BJXJKD = 0, XLXSBJDMX_BJXJJJ = 0, ");
                    sql.Add("XLXSBJDMX_TZCPBJ=:pTZJG,XLXSBJDMX_CPBJ=:pCPBJ,XLXSBJDMX_CLCBJCL=:pCLCBLRL,XLXSBJDMX_CLCBJCLSDBZ='Y',XLXSBJDMX_JGBBJJCE=:pLRE,XLXSBJDMX_JGBBJJCL=:pLRL,XLXSBJDMX_BJTJCZ='LJJCLTZ'");
                    if (sLJJCLLX.Equals("1"))
                    {
                        sql.Add(",XLXSBJDMX_BJLY = 'JGBHQLJ' ");
                    }
                    else if ((sLJJCLLX.Equals("2") || sLJJCLLX.Equals("3")) || sLJJCLLX.Equals("4"))
                    {
                        sql.Add(",XLXSBJDMX_BJLY = 'BJDHQLJ' ");
                    }
                    sql.Add(" where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_XH = :pXH ");
                    sql.ParamByName("pBJJE").Value = bjje;
                    sql.ParamByName("pTZQBJJE").Value = tzqbjje;
                    sql.ParamByName("pTZJG").Value = tzcpbj;
                    sql.ParamByName("pCPBJ").Value = price;
                    sql.ParamByName("pLRE").Value = jce;
                    sql.ParamByName("pLRL").Value = jcl;
                    sql.ParamByName("pCLCBLRL").Value = clcbjcl;
                    sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                    sql.ParamByName("pXH").Value = e.RowData["XLXSBJDMX_XH"].ToString().Trim();
                    db.ExecSQL(sql);
                    detailChanged = true;
                    e.ResultPairs.Add("XLXSBJDMX_BJJE", bjje.ToString());
                    e.ResultPairs.Add("TZHDJ", ((bjsl == 0.0) ? ((double) 0) : (bjje / bjsl)).ToString().Trim());
                    e.ResultPairs.Add("XLXSBJDMX_TZQBJJE", tzqbjje.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_CPBJ", price.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_TZCPBJ", tzcpbj.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJJCL", jcl.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJJCE", jce.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_BJJE", bjje.ToString());
                    this.AddChangedField(changedFields, "TZHDJ", ((bjsl == 0.0) ? ((double) 0) : (bjje / bjsl)).ToString().Trim());
                    this.AddChangedField(changedFields, "XLXSBJDMX_TZQBJJE", tzqbjje.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_CPBJ", price.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_TZCPBJ", tzcpbj.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_JGBBJJCL", jcl.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_JGBBJJCE", jce.ToString());
                }
            }
            // A separate if after the chain. Typing a JGBBJJCL rate back-solves BJJE from the
            // JGBBJ cost, then the price and CLCBJCL.
            if (e.EventFieldName.Equals("XLXSBJDMX_JGBBJJCL"))
            {
                jcl = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_JGBBJJCL"].ToString().Trim(), 0.0);
                tzbjje = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZBJJE"].ToString().Trim(), 0.0);
                bjsl = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0.0);
                tzqcpbj = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_TZQCPBJ"].ToString().Trim(), 0.0);
                jgbbj = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_JGBBJ"].ToString().Trim(), 0.0);
                clcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_CLCB"].ToString().Trim(), 0.0);
                hqclcb = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJDHQCLCB"].ToString().Trim(), 0.0);
                if (bjsl != 0.0)
                {
                    bjje = 0.0;
                    // Each type inverts its forward rate. With a cost of 1000 and a rate of 20,
                    // types "1" to "4" give 1250, 800, 5000 and 1200. Feeding each back through
                    // its forward formula yields 20 again. Type "1" at a rate of 100, type "2" at
                    // 100, and type "3" at 0 all leave BJJE at 0.
                    if (sJCLLX.Equals("1"))
                    {
                        if (jcl != 100.0)
                        {
                            bjje = NumberUtils.RoundX((double) ((bjsl * jgbbj) / (1.0 - (jcl / 100.0))), 2);
                        }
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        if (jcl != 100.0)
                        {
                            bjje = NumberUtils.RoundX((double) ((bjsl * jgbbj) * (1.0 - (jcl / 100.0))), 2);
                        }
                    }
                    else if (sJCLLX.Equals("3"))
                    {
                        if (jcl != 0.0)
                        {
                            bjje = NumberUtils.RoundX((double) ((bjsl * jgbbj) / (jcl / 100.0)), 2);
                        }
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        bjje = NumberUtils.RoundX((double) ((bjsl * jgbbj) * (1.0 + (jcl / 100.0))), 2);
                    }
                    // The same rounding round trip as in the CLCBJCL branch. The rate below is
                    // recomputed from the rounded amount, so it can move slightly from the typed
                    // value.
                    tzqbjje = bjje - tzbjje;
                    price = tzqbjje / bjsl;
                    price = XLBJDUtils.RoundSZ(price, CMISproConvert.StrToInt(CPBJMRXSWS));
                    tzqbjje = NumberUtils.RoundX((double) (price * bjsl), 2);
                    bjje = tzqbjje + tzbjje;
                    jce = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        jce = bjje - NumberUtils.RoundX((double) (jgbbj * bjsl), 2);
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        jce = NumberUtils.RoundX((double) (jgbbj * bjsl), 2) - bjje;
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        jce = bjje - NumberUtils.RoundX((double) (jgbbj * bjsl), 2);
                    }
                    jceRaw = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        jceRaw = bjje - (jgbbj * bjsl);
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        jceRaw = (jgbbj * bjsl) - bjje;
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        jceRaw = bjje - (jgbbj * bjsl);
                    }
                    costAmount = jgbbj * bjsl;
                    // The rate is reset and recomputed from the rebuilt BJJE, so the grid and data
                    // hold the rate that matches the stored amounts.
                    jcl = 0.0;
                    if (sJCLLX.Equals("1"))
                    {
                        if (bjje != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / bjje), 2);
                        }
                    }
                    else if (sJCLLX.Equals("2"))
                    {
                        if (costAmount != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / costAmount), 2);
                        }
                    }
                    else if (sJCLLX.Equals("3"))
                    {
                        if (bjje != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((costAmount * 100.0) / bjje), 2);
                        }
                    }
                    else if (sJCLLX.Equals("4"))
                    {
                        if (costAmount != 0.0)
                        {
                            jcl = NumberUtils.RoundX((double) ((jceRaw * 100.0) / costAmount), 2);
                        }
                    }
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJJCL", jcl.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_JGBBJJCL", jcl.ToString());
                    tzcpbj = 0.0;
                    if (tzqcpbj != 0.0)
                    {
                        tzcpbj = (100.0 * (price - tzqcpbj)) / tzqcpbj;
                    }
                    clcbjcl = 0.0;
                    if (sLJJCLLX.Equals("1"))
                    {
                        clcbjce = bjje - (clcb * bjsl);
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("2"))
                    {
                        clcbjce = bjje - (hqclcb * bjsl);
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("3"))
                    {
                        clcbjce = bjje - (hqclcb * bjsl);
                        if ((hqclcb * bjsl) != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / (hqclcb * bjsl)), 2);
                        }
                    }
                    else if (sLJJCLLX.Equals("4"))
                    {
                        clcbjce = hqclcb * bjsl;
                        if (bjje != 0.0)
                        {
                            clcbjcl = NumberUtils.RoundX((double) ((clcbjce * 100.0) / bjje), 2);
                        }
                    }
                    // This rate change is marked 'BJJCLTZ'. CLCBJCLSDBZ goes back to 'N' because
                    // CLCBJCL was derived here, not typed.
                    sql.Clear();
                    sql.Add("update XLXSBJDMX set XLXSBJDMX_BJJE = :pBJJE,XLXSBJDMX_TZQBJJE=:pTZQBJJE,");
                    sql.Add(" XLXSBJDMX_BJXJKD = 0, XLXSBJDMX_BJXJJJ = 0, ");
                    sql.Add("XLXSBJDMX_TZCPBJ=:pTZJG,XLXSBJDMX_CPBJ=:pCPBJ,XLXSBJDMX_BJTJCZ='BJJCLTZ',XLXSBJDMX_CLCBJCL=:pCLCBLRL,XLXSBJDMX_CLCBJCLSDBZ='N',XLXSBJDMX_JGBBJJCE=:pLRE,XLXSBJDMX_JGBBJJCL=:pLRL");
                    sql.Add(" where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_XH = :pXH ");
                    sql.ParamByName("pBJJE").Value = bjje;
                    sql.ParamByName("pTZQBJJE").Value = tzqbjje;
                    sql.ParamByName("pTZJG").Value = tzcpbj;
                    sql.ParamByName("pCPBJ").Value = price;
                    sql.ParamByName("pLRE").Value = jce;
                    sql.ParamByName("pLRL").Value = jcl;
                    sql.ParamByName("pCLCBLRL").Value = clcbjcl;
                    sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                    sql.ParamByName("pXH").Value = e.RowData["XLXSBJDMX_XH"].ToString().Trim();
                    db.ExecSQL(sql);
                    detailChanged = true;
                    e.ResultPairs.Add("XLXSBJDMX_BJJE", bjje.ToString());
                    e.ResultPairs.Add("TZHDJ", ((bjsl == 0.0) ? ((double) 0) : (bjje / bjsl)).ToString().Trim());
                    e.ResultPairs.Add("XLXSBJDMX_TZQBJJE", tzqbjje.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_CPBJ", price.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_TZCPBJ", tzcpbj.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_JGBBJJCE", jce.ToString());
                    e.ResultPairs.Add("XLXSBJDMX_CLCBJCL", clcbjcl.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_BJJE", bjje.ToString());
                    this.AddChangedField(changedFields, "TZHDJ", ((bjsl == 0.0) ? ((double) 0) : (bjje / bjsl)).ToString().Trim());
                    this.AddChangedField(changedFields, "XLXSBJDMX_TZQBJJE", tzqbjje.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_CPBJ", price.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_TZCPBJ", tzcpbj.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_JGBBJJCE", jce.ToString());
                    this.AddChangedField(changedFields, "XLXSBJDMX_CLCBJCL", clcbjcl.ToString());
                }
            }
            // Decides whether ZDXJ, JSJG and ZDXJJCL are recomputed or zeroed. A nonzero quantity
            // edit, a selection of "Y" and either ZDXJ edit always recompute. Every other event
            // recomputes only when the row's current quantity is nonzero.
            recalcLimit = false;
            if (e.EventFieldName == "XLXSBJDMX_BJSL")
            {
                if (!e.EventFieldValue.Equals("") && !e.EventFieldValue.Equals("0"))
                {
                    recalcLimit = true;
                }
            }
            else if (e.EventFieldName == "SELDR")
            {
                if (e.EventFieldValue.Equals("Y"))
                {
                    recalcLimit = true;
                }
            }
            else if ((e.EventFieldName == "XLXSBJDMX_TZZDXJ") || (e.EventFieldName == "XLXSBJDMX_ZDXJ"))
            {
                recalcLimit = true;
            }
            else
            {
                // This else also covers a deselect, since SELDR other than "Y" matches the earlier
                // test and leaves recalcLimit false.
                bjsl = CMISproConvert.StrToFloat(e.RowData["XLXSBJDMX_BJSL"].ToString().Trim(), 0.0);
                if (bjsl != 0.0)
                {
                    recalcLimit = true;
                }
            }
            if (recalcLimit)
            {
                // Each input prefers the value computed during this call and falls back to the
                // grid row. For example, a JGBBJ rescaled by a unit change is used instead of the
                // stale one.
                string pCLCB = changedFields.ContainsKey("XLXSBJDMX_CLCB") ? changedFields["XLXSBJDMX_CLCB"] : e.RowData["XLXSBJDMX_CLCB"].ToString().Trim();
                string pBJDHQCLCB = changedFields.ContainsKey("XLXSBJDMX_BJDHQCLCB") ? changedFields["XLXSBJDMX_BJDHQCLCB"] : e.RowData["XLXSBJDMX_BJDHQCLCB"].ToString().Trim();
                string pJGBJJ = changedFields.ContainsKey("XLXSBJDMX_JGBJJ") ? changedFields["XLXSBJDMX_JGBJJ"] : e.RowData["XLXSBJDMX_JGBJJ"].ToString().Trim();
                string pJGBBJ = changedFields.ContainsKey("XLXSBJDMX_JGBBJ") ? changedFields["XLXSBJDMX_JGBBJ"] : e.RowData["XLXSBJDMX_JGBBJ"].ToString().Trim();
                string pCPBJ = changedFields.ContainsKey("XLXSBJDMX_CPBJ") ? changedFields["XLXSBJDMX_CPBJ"] : e.RowData["XLXSBJDMX_CPBJ"].ToString().Trim();
                string[] factors = new string[20];
                for (int k = 0; k < 20; k++)
                {
                    string factorKey = "TZYZ_BJ" + (k + 1).ToString("00");
                    factors[k] = changedFields.ContainsKey(factorKey) ? changedFields[factorKey] : e.RowData[factorKey].ToString().Trim();
                }
                zdxj = changedFields.ContainsKey("XLXSBJDMX_ZDXJ") ? changedFields["XLXSBJDMX_ZDXJ"] : e.RowData["XLXSBJDMX_ZDXJ"].ToString().Trim();
                string jsjg = changedFields.ContainsKey("XLXSBJDMX_JSJG") ? changedFields["XLXSBJDMX_JSJG"] : e.RowData["XLXSBJDMX_JSJG"].ToString().Trim();
                string pBJSL = changedFields.ContainsKey("XLXSBJDMX_BJSL") ? changedFields["XLXSBJDMX_BJSL"] : e.RowData["XLXSBJDMX_BJSL"].ToString().Trim();
                string pBJJE = changedFields.ContainsKey("XLXSBJDMX_BJJE") ? changedFields["XLXSBJDMX_BJJE"] : e.RowData["XLXSBJDMX_BJJE"].ToString().Trim();
                tzzdxjText = changedFields.ContainsKey("XLXSBJDMX_TZZDXJ") ? changedFields["XLXSBJDMX_TZZDXJ"] : e.RowData["XLXSBJDMX_TZZDXJ"].ToString().Trim();
                tzqzdxj = e.RowData["XLXSBJDMX_TZQZDXJ"].ToString().Trim();
                // A row created by AddDetailByQuantity in this call is addressed by its new
                // number. Otherwise the grid's XH is used.
                string rowXH = (newXH == 0) ? e.RowData["XLXSBJDMX_XH"].ToString().Trim() : newXH.ToString();
                // GetUpdJJYZList receives the BJDID and the row number as an integer. Its result
                // goes to both GetZDXJ and ComputeSettlementPrice.
                string jjyzList = this.GetUpdJJYZList(base.PageParam.GetRTrimString("BJDID"), CMISproConvert.StrToInt(rowXH));
                // For a typed ZDXJ this recomputation is skipped, so the value entered above is
                // kept along with the TZQZDXJ from the row.
                if (!e.EventFieldName.Equals("XLXSBJDMX_ZDXJ"))
                {
                    double oldZdxj = CMISproConvert.StrToFloat(zdxj);
                    // The base ZDXJ is rebuilt from the cost fields, the prices, the twenty
                    // factors and changedFields, with 8 digits. XLXSBJDMX_ZDXJBJDID is passed as
                    // well.
                    tzqzdxj = XLBJDUtils.GetZDXJ(pCLCB, pBJDHQCLCB, pJGBJJ, pJGBBJ, pCPBJ, factors[0], factors[1], factors[2], factors[3], factors[4], factors[5], factors[6], factors[7], factors[8], factors[9], factors[10], factors[11], factors[12], factors[13], factors[14], factors[15], factors[16], factors[17], factors[18], factors[19], changedFields, tzqzdxj, sBJFLID, 8, e.RowData["XLXSBJDMX_ZDXJBJDID"].ToString().Trim(), jjyzList);
                    // ZDXJ is the base raised by the percentage and rounded with the BJU002
                    // digits. For example, a base of 100 with 10 and 5 digits gives 110.
                    zdxj = NumberUtils.RoundX((double) (CMISproConvert.StrToFloat(tzqzdxj) * (1.0 + (CMISproConvert.StrToFloat(tzzdxjText) / 100.0))), intZZDWS).ToString();
                    // Records the new ZDXJ in changedFields only when its numeric value changed,
                    // so ComputeSettlementPrice reads it from there.
                    if (CMISproConvert.StrToFloat(zdxj) != oldZdxj)
                    {
                        this.AddChangedField(changedFields, "XLXSBJDMX_ZDXJ", zdxj);
                    }
                    e.ResultPairs.Add("XLXSBJDMX_TZQZDXJ", tzqzdxj);
                    e.ResultPairs.Add("XLXSBJDMX_ZDXJ", zdxj);
                }
                // JSJG is computed from the same inputs plus the final ZDXJ.
                jsjg = XLBJDUtils.ComputeSettlementPrice(pCLCB, pBJDHQCLCB, pJGBJJ, pJGBBJ, pCPBJ, zdxj, factors[0], factors[1], factors[2], factors[3], factors[4], factors[5], factors[6], factors[7], factors[8], factors[9], factors[10], factors[11], factors[12], factors[13], factors[14], factors[15], factors[16], factors[17], factors[18], factors[19], changedFields, jsjg, sBJFLID, 8, jjyzList);
                e.ResultPairs.Add("XLXSBJDMX_JSJG", jsjg);
                // ZDXJJCL is computed by the formula type in ZDXJJCLLX, from ZDXJ, quantity, BJJE,
                // BJDHQCLCB and JGBBJ.
                string zdxjjcl = XLBJDUtils.GetZDXJJCL(base.PageParam.GetRTrimString("ZDXJJCLLX"), zdxj, pBJSL, pBJJE, pBJDHQCLCB, pJGBBJ);
                sql.Clear();
                sql.Add(" update XLXSBJDMX set XLXSBJDMX_ZDXJ = :pZDXJ,XLXSBJDMX_JSJG = :pJSJ,XLXSBJDMX_ZDXJJCL=:pZDXJJCL,XLXSBJDMX_TZZDXJ = :pTZZDXJ,XLXSBJDMX_TZQZDXJ = :pTZQZDXJ ");
                // The stored row changes only while XLXSBJDMX_ZDXJBJDID is blank or a single
                // space. For other rows the recomputed values still go to the grid, but the
                // database keeps its own.
                sql.Add(" where XLXSBJDMX_BJDID = :pBJDID and XLXSBJDMX_XH = :pXH and isnull(XLXSBJDMX_ZDXJBJDID,' ') = ' ' ");
                sql.ParamByName("pBJDID").Value = base.PageParam.GetRTrimString("BJDID");
                sql.ParamByName("pXH").Value = rowXH;
                sql.ParamByName("pZDXJ").Value = zdxj;
                sql.ParamByName("pJSJ").Value = jsjg;
                sql.ParamByName("pZDXJJCL").Value = zdxjjcl;
                sql.ParamByName("pTZZDXJ").Value = tzzdxjText;
                sql.ParamByName("pTZQZDXJ").Value = tzqzdxj;
                db.ExecSQL(sql);
                e.ResultPairs.Add("XLXSBJDMX_ZDXJJCL", zdxjjcl);
            }
            else
            {
                // With no quantity, the grid shows zero for the base, ZDXJ and its rate. No
                // database update is made here.
                e.ResultPairs.Add("XLXSBJDMX_TZQZDXJ", "0");
                e.ResultPairs.Add("XLXSBJDMX_ZDXJ", "0");
                e.ResultPairs.Add("XLXSBJDMX_ZDXJJCL", "0");
            }
            // Runs last, and only when a branch wrote or deleted a detail row. It receives the
            // BJDID, the three rate types and further header page parameters.
            if (detailChanged)
            {
                XLBJDUtils.UpdateXLXSBJD(db, sql, base.PageParam.GetRTrimString("BJDID"), base.PageParam.GetRTrimString("JCLLX"), base.PageParam.GetRTrimString("LJJCLLX"), base.PageParam.GetRTrimString("ZDXJJCLLX"), base.PageParam.GetRTrimString("JYF"), base.PageParam.GetRTrimString("YSJDID"), base.PageParam.GetRTrimString("GYSID"), base.PageParam.GetRTrimString("YFWLID"), base.PageParam.GetRTrimString("BJHYF"));
            }
        }
    }
}
