// Stand-in for the platform's Excel helpers (TExcelData and its NPOI settings): reading an
// uploaded .xls/.xlsx sheet into a DataSet (first row = column names) and writing data sets to
// .xls/.xlsx files with column types, formats, widths, formulas and comments, through NPOI.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace BraraRia.N_MISPRO.Data
{
    /// <summary>How a column's values are written: as text, as numbers or as whole numbers.</summary>
    public enum NpoiColumnType
    {
        String = 0,
        Number = 1,
        _int = 2,
    }

    /// <summary>Format of a column: Excel number format ("@" for text) and width in characters (0 = default).</summary>
    public class NpoiColumnStyle
    {
        public string DataFormat { get; set; } = "";
        public double ColWidth { get; set; }
    }

    /// <summary>Per-column settings of a written sheet, keyed by column letter ("A", "B", ...).</summary>
    public class NpoiSheetData
    {
        public Dictionary<string, NpoiColumnType> ColumnType { get; set; }
        public Dictionary<string, NpoiColumnStyle> ColumnStyle { get; set; }
        /// <summary>Rows kept in view at the top (0 = none).</summary>
        public int FreezePaneRows { get; set; }
    }

    /// <summary>Fill pattern of a cell (NPOI's FillPattern values).</summary>
    public enum gtFillPattern
    {
        NoFill = 0, SolidForeground = 1, FineDots = 2, AltBars = 3, SparseDots = 4, ThickHorizontalBands = 5,
        ThickVerticalBands = 6, ThickBackwardDiagonals = 7, ThickForwardDiagonals = 8, BigSpots = 9, Bricks = 10,
    }

    /// <summary>Per-cell extras of a written sheet, keyed by cell reference ("D2").</summary>
    public class NpoiCellData
    {
        /// <summary>Fill colour of a cell (an Excel palette index).</summary>
        public Dictionary<string, short> CellColor { get; set; }
        public Dictionary<string, gtFillPattern> CellFillPattern { get; set; }
        /// <summary>Formulas without the leading "=".</summary>
        public Dictionary<string, string> CellFormula { get; set; }
        public Dictionary<string, string> CellComment { get; set; }
    }

    public static class TExcelData
    {
        /// <summary>Column letter of a 0-based column index: 0 -> "A", 26 -> "AA".</summary>
        public static string ColIndexToReference(int index) => CellReference.ConvertNumToColString(index);

        /// <summary>
        /// Reads a sheet (sheetName, or the first sheet when blank) into a DataSet: the first row
        /// gives the column names, each later row one data row of cell texts. Problems are reported
        /// in message (empty when all went well), not thrown.
        /// </summary>
        public static DataSet ReadExcel(string path, string sheetName, string headName, bool allSheets, ref string message)
        {
            DataSet ds = ReadExcel_NPOI(path, sheetName, 0, true, out message);
            if (message != "" || string.IsNullOrWhiteSpace(headName) || ds.Tables.Count == 0) return ds;
            // headName names the columns to read, in their order; a name the sheet lacks is a read error.
            string[] names = headName.Split(',').Select(n => n.Trim()).ToArray();
            string missing = string.Join(",", names.Where(n => !ds.Tables[0].Columns.Contains(n)));
            if (missing != "") message = "缺少列：" + missing;
            else for (int i = 0; i < names.Length; i++) ds.Tables[0].Columns[names[i]].SetOrdinal(i);
            return ds;
        }

        /// <summary>As above; with hasHeaderRow false the first row is read as data (columns Column1, Column2, ...).</summary>
        public static DataSet ReadExcel(string path, string sheetName, string headName, bool allSheets, bool hasHeaderRow, ref string message)
        {
            return ReadExcel_NPOI(path, sheetName, 0, hasHeaderRow, out message);
        }

        public static DataSet ReadExcelByMisProAS(string path, string sheetName, string headName, bool allSheets, ref string message)
        {
            return ReadExcel_NPOI(path, sheetName, 0, true, out message);
        }

        /// <summary>
        /// Reads a sheet into a DataSet. With hasHeaderRow the row at headerRowIndex names the
        /// columns and data starts below it; otherwise columns are named Column1, Column2, ... and
        /// data starts at headerRowIndex. Rows whose cells are all blank at the end are dropped.
        /// </summary>
        public static DataSet ReadExcel_NPOI(string path, string sheetName, int headerRowIndex, bool hasHeaderRow, out string message)
        {
            message = "";
            DataSet ds = new DataSet();
            try
            {
                IWorkbook book;
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    book = WorkbookFactory.Create(fs);
                ISheet sheet = string.IsNullOrWhiteSpace(sheetName) ? book.GetSheetAt(0) : book.GetSheet(sheetName.Trim().TrimEnd('$'));
                if (sheet == null)
                {
                    message = "工作表不存在：" + sheetName;
                    return ds;
                }
                ds.Tables.Add(ReadSheet(sheet, headerRowIndex, hasHeaderRow));
            }
            catch (System.Exception ex)
            {
                message = ex.Message;
            }
            return ds;
        }

        private static DataTable ReadSheet(ISheet sheet, int headerRowIndex, bool hasHeaderRow)
        {
            DataTable t = new DataTable(sheet.SheetName);
            DataFormatter formatter = new DataFormatter(CultureInfo.InvariantCulture);
            IFormulaEvaluator evaluator = sheet.Workbook.GetCreationHelper().CreateFormulaEvaluator();
            int width = 0;
            for (int r = headerRowIndex; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row != null && row.LastCellNum > width) width = row.LastCellNum;
            }
            IRow header = hasHeaderRow ? sheet.GetRow(headerRowIndex) : null;
            for (int c = 0; c < width; c++)
            {
                string name = header == null ? "" : CellText(header.GetCell(c), formatter, evaluator).Trim();
                if (name.Length == 0) name = "Column" + (c + 1);
                string unique = name;
                for (int n = 1; t.Columns.Contains(unique); n++) unique = name + n;
                t.Columns.Add(unique, typeof(string));
            }
            int first = hasHeaderRow ? headerRowIndex + 1 : headerRowIndex;
            for (int r = first; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                DataRow dr = t.NewRow();
                for (int c = 0; c < width; c++)
                    dr[c] = row == null ? "" : CellText(row.GetCell(c), formatter, evaluator);
                t.Rows.Add(dr);
            }
            for (int i = t.Rows.Count - 1; i >= 0 && IsBlank(t.Rows[i]); i--) t.Rows.RemoveAt(i);
            return t;
        }

        private static bool IsBlank(DataRow r)
        {
            foreach (object o in r.ItemArray) if (o.ToString().Trim().Length > 0) return false;
            return true;
        }

        /// <summary>A cell as text: numbers in plain invariant form, dates as yyyy-MM-dd[ HH:mm:ss], formulas by their value.</summary>
        private static string CellText(ICell cell, DataFormatter formatter, IFormulaEvaluator evaluator)
        {
            if (cell == null) return "";
            if (cell.CellType == CellType.Formula)
            {
                try
                {
                    CellValue v = evaluator.Evaluate(cell);
                    switch (v.CellType)
                    {
                        case CellType.Numeric:
                            return DateUtil.IsCellDateFormatted(cell) ? CellText(DateUtil.GetJavaDate(v.NumberValue))
                                : v.NumberValue.ToString("R", CultureInfo.InvariantCulture);
                        case CellType.String: return v.StringValue ?? "";
                        case CellType.Boolean: return v.BooleanValue ? "TRUE" : "FALSE";
                        default: return "";
                    }
                }
                catch (System.Exception)
                {
                    // A formula the evaluator cannot work out is read by the value Excel saved with it.
                }
            }
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    if (DateUtil.IsCellDateFormatted(cell)) return CellText(cell.DateCellValue);
                    return cell.NumericCellValue.ToString("R", CultureInfo.InvariantCulture);
                case CellType.String: return cell.StringCellValue ?? "";
                case CellType.Boolean: return cell.BooleanCellValue ? "TRUE" : "FALSE";
                case CellType.Blank: return "";
                default: return formatter.FormatCellValue(cell, evaluator);
            }
        }

        private static string CellText(DateTime d) =>
            d.TimeOfDay == TimeSpan.Zero ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        /// <summary>Writes the data set to an .xls file (one sheet per table); problems go to message.</summary>
        public static void CreateExcel_NPOI(string path, DataSet ds, bool withHeader, NpoiCellData cellData, NpoiSheetData sheetData, ref string message)
        {
            message = Write(new HSSFWorkbook(), path, ds, withHeader, cellData, sheetData);
        }

        public static void CreateExcel_NPOI(string path, DataSet ds, ref string message)
        {
            message = Write(new HSSFWorkbook(), path, ds, true, null, null);
        }

        /// <summary>Writes the data set to an .xlsx file (one sheet per table); problems go to message.</summary>
        public static void CreateExcel_XLSX_NPOI(string path, DataSet ds, bool withHeader, NpoiCellData cellData, NpoiSheetData sheetData, ref string message)
        {
            message = Write(new XSSFWorkbook(), path, ds, withHeader, cellData, sheetData);
        }

        /// <summary>
        /// Fills a copy of a template workbook: each data row goes to one sheet row below the
        /// header row (withHeader) or from the first row; textColumns and numberColumns map a sheet
        /// column letter to a data column. Returns the path of the filled temp file; problems go to
        /// message.
        /// </summary>
        public static string UpdateExcel_NPOI(Stream template, string sheetName, bool withHeader, DataSet data,
            Dictionary<string, string> textColumns, Dictionary<string, string> numberColumns, NpoiSheetData sheetData,
            bool xlsx, ref string message)
        {
            message = "";
            try
            {
                IWorkbook book = WorkbookFactory.Create(template);
                ISheet sheet = book.GetSheet(sheetName) ?? book.GetSheetAt(0);
                DataTable t = data.Tables[0];
                int first = withHeader ? 1 : 0;
                for (int i = 0; i < t.Rows.Count; i++)
                {
                    IRow row = sheet.GetRow(first + i) ?? sheet.CreateRow(first + i);
                    if (textColumns != null)
                        foreach (var kv in textColumns) SetCell(row, kv.Key, t.Rows[i][kv.Value], NpoiColumnType.String);
                    if (numberColumns != null)
                        foreach (var kv in numberColumns) SetCell(row, kv.Key, t.Rows[i][kv.Value], TypeOf(sheetData, kv.Key, NpoiColumnType.Number));
                }
                string ext = book is XSSFWorkbook ? ".xlsx" : ".xls";
                string path = N_MISPRO.MISPROAS.FileService.CombineTempPath(Guid.NewGuid().ToString("N") + ext);
                using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write)) book.Write(fs);
                return path;
            }
            catch (System.Exception ex)
            {
                message = ex.Message;
                return "";
            }
        }

        private static NpoiColumnType TypeOf(NpoiSheetData sheetData, string letter, NpoiColumnType fallback)
        {
            return sheetData?.ColumnType != null && sheetData.ColumnType.TryGetValue(letter, out NpoiColumnType t) ? t : fallback;
        }

        private static string Write(IWorkbook book, string path, DataSet ds, bool withHeader, NpoiCellData cellData, NpoiSheetData sheetData)
        {
            try
            {
                IDataFormat formats = book.CreateDataFormat();
                foreach (DataTable t in ds.Tables)
                {
                    string name = string.IsNullOrEmpty(t.TableName) || book.GetSheet(t.TableName) != null ? "Sheet" + (book.NumberOfSheets + 1) : t.TableName;
                    ISheet sheet = book.CreateSheet(name);
                    Dictionary<int, ICellStyle> styles = new Dictionary<int, ICellStyle>();
                    for (int c = 0; c < t.Columns.Count; c++)
                    {
                        string letter = ColIndexToReference(c);
                        if (sheetData?.ColumnStyle != null && sheetData.ColumnStyle.TryGetValue(letter, out NpoiColumnStyle cs) && cs != null)
                        {
                            if (!string.IsNullOrEmpty(cs.DataFormat))
                            {
                                ICellStyle style = book.CreateCellStyle();
                                style.DataFormat = formats.GetFormat(cs.DataFormat);
                                styles[c] = style;
                                sheet.SetDefaultColumnStyle(c, style);
                            }
                            if (cs.ColWidth > 0) sheet.SetColumnWidth(c, (int)Math.Min(255 * 256, cs.ColWidth * 256));
                        }
                    }
                    int r = 0;
                    if (withHeader)
                    {
                        IRow head = sheet.CreateRow(r++);
                        for (int c = 0; c < t.Columns.Count; c++)
                            head.CreateCell(c).SetCellValue(string.IsNullOrEmpty(t.Columns[c].Caption) ? t.Columns[c].ColumnName : t.Columns[c].Caption);
                    }
                    foreach (DataRow dr in t.Rows)
                    {
                        IRow row = sheet.CreateRow(r++);
                        for (int c = 0; c < t.Columns.Count; c++)
                        {
                            string letter = ColIndexToReference(c);
                            NpoiColumnType type = TypeOf(sheetData, letter, IsNumeric(t.Columns[c].DataType) ? NpoiColumnType.Number : NpoiColumnType.String);
                            ICell cell = SetCell(row, letter, dr[c], type);
                            if (styles.TryGetValue(c, out ICellStyle style)) cell.CellStyle = style;
                        }
                    }
                    if (cellData?.CellFormula != null)
                        foreach (var kv in cellData.CellFormula) CellAt(sheet, kv.Key).SetCellFormula(kv.Value.TrimStart('='));
                    if (cellData?.CellColor != null)
                        foreach (var kv in cellData.CellColor)
                        {
                            ICell cell = CellAt(sheet, kv.Key);
                            ICellStyle style = book.CreateCellStyle();
                            style.CloneStyleFrom(cell.CellStyle);
                            style.FillForegroundColor = kv.Value;
                            style.FillPattern = cellData.CellFillPattern != null && cellData.CellFillPattern.TryGetValue(kv.Key, out gtFillPattern fp)
                                ? (FillPattern)(int)fp : FillPattern.SolidForeground;
                            cell.CellStyle = style;
                        }
                    if (cellData?.CellComment != null)
                    {
                        IDrawing drawing = sheet.CreateDrawingPatriarch();
                        foreach (var kv in cellData.CellComment)
                        {
                            ICell cell = CellAt(sheet, kv.Key);
                            IComment comment = drawing.CreateCellComment(book.GetCreationHelper().CreateClientAnchor());
                            comment.String = book.GetCreationHelper().CreateRichTextString(kv.Value);
                            cell.CellComment = comment;
                        }
                    }
                    if (sheetData != null && sheetData.FreezePaneRows > 0) sheet.CreateFreezePane(0, sheetData.FreezePaneRows);
                }
                if (book.NumberOfSheets == 0) book.CreateSheet("Sheet1");
                using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write)) book.Write(fs);
                return "";
            }
            catch (System.Exception ex)
            {
                return ex.Message;
            }
        }

        private static ICell CellAt(ISheet sheet, string reference)
        {
            CellReference cr = new CellReference(reference);
            IRow row = sheet.GetRow(cr.Row) ?? sheet.CreateRow(cr.Row);
            return row.GetCell(cr.Col) ?? row.CreateCell(cr.Col);
        }

        private static ICell SetCell(IRow row, string letter, object value, NpoiColumnType type)
        {
            int col = CellReference.ConvertColStringToIndex(letter);
            ICell cell = row.GetCell(col) ?? row.CreateCell(col);
            if (value == null || value is DBNull) { cell.SetCellValue(""); return cell; }
            string text = value is DateTime d
                ? (d.TimeOfDay == TimeSpan.Zero ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture))
                : Convert.ToString(value, CultureInfo.InvariantCulture).TrimEnd();
            if (type != NpoiColumnType.String && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double n))
                cell.SetCellValue(type == NpoiColumnType._int ? Math.Round(n) : n);
            else
                cell.SetCellValue(text);
            return cell;
        }

        private static bool IsNumeric(Type t) =>
            t == typeof(decimal) || t == typeof(double) || t == typeof(float) || t == typeof(int) || t == typeof(long) || t == typeof(short);
    }
}
