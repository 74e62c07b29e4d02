// Stand-in for the platform's editable grid (BraraRia.N_CONTROL): a GridView whose bound values are
// kept per row in view state, drawn as input boxes, and taken back when posted. Each row carries an
// edit action (N unchanged, E edited, A appended, D deleted) that the pages read through NewRows.
// A changed cell of a CalculateField column raises CalculateField, whose ResultPairs are written
// back into the row; the toolbar appends (NewRecord), copies (CopyRecord) and deletes rows (the
// clicked row is the selected row). The header menu's export raises HeaderMenuClick with the
// grid's column layout in the master's txtCustomize. An ajax grid that generates its columns (and
// has none of its own) takes them from the bound data, with a tick box before each row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using WC = System.Web.UI.WebControls;

namespace BraraRia.N_CONTROL
{
    /// <summary>A column of the editable grid.</summary>
    public class gtAjaxGridViewColumn : WC.BoundField
    {
        /// <summary>A field the bound rows do not carry shows blank (the grid holds columns the
        /// page fills in itself, e.g. computed amounts), as the grid's own row values do.</summary>
        protected override object GetValue(System.Web.UI.Control controlContainer)
        {
            DataRowView row = DataBinder.GetDataItem(controlContainer) as DataRowView;
            // In this stub a field the bound row lacks gives null, and so a blank cell. ASP.NET's
            // own BoundField.GetValue instead throws an HttpException when the data item has no
            // field or property of that name.
            if (row != null && !string.IsNullOrEmpty(DataField) && !row.Row.Table.Columns.Contains(DataField)) return null;
            return base.GetValue(controlContainer);
        }

        public TEditType EditType
        {
            get { return (TEditType)(ViewState["EditType"] ?? TEditType.Text); }
            set { ViewState["EditType"] = value; }
        }

        /// <summary>Places a number cell keeps; -1 keeps the number as typed.</summary>
        public int NumberDecimalPlace
        {
            get { return (int)(ViewState["NumberDecimalPlace"] ?? -1); }
            set { ViewState["NumberDecimalPlace"] = value; }
        }

        public bool NumberIsQuantity
        {
            get { return (bool)(ViewState["NumberIsQuantity"] ?? false); }
            set { ViewState["NumberIsQuantity"] = value; }
        }

        public TDateTimeEditKinds DateTimeEditKind
        {
            get { return (TDateTimeEditKinds)(ViewState["DateTimeEditKind"] ?? TDateTimeEditKinds.Date); }
            set { ViewState["DateTimeEditKind"] = value; }
        }

        /// <summary>A change of this column's cell raises the grid's CalculateField.</summary>
        public bool CalculateField
        {
            get { return (bool)(ViewState["CalculateField"] ?? false); }
            set { ViewState["CalculateField"] = value; }
        }

        /// <summary>The column takes part in the grid's filter row (unless the page turns it off).</summary>
        public bool FilterColumn
        {
            get { return (bool)(ViewState["FilterColumn"] ?? true); }
            set { ViewState["FilterColumn"] = value; }
        }

        public TSearchModle SearchModle
        {
            get { return (TSearchModle)(ViewState["SearchModle"] ?? TSearchModle.Like); }
            set { ViewState["SearchModle"] = value; }
        }

        public WC.Unit Width
        {
            get { return ItemStyle.Width; }
            set { ItemStyle.Width = value; HeaderStyle.Width = value; }
        }

        protected override WC.DataControlField CreateField()
        {
            return new gtAjaxGridViewColumn();
        }

        /// <summary>A typed value as the column keeps it (numbers rounded to NumberDecimalPlace, a drop-down's value).</summary>
        public string Normalize(string value)
        {
            string s = (value ?? "").Trim();
            if (EditType == TEditType.Number && s != "")
            {
                double d;
                if (!double.TryParse(s.Replace(",", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return s;
                return NumberDecimalPlace < 0 ? d.ToString(CultureInfo.InvariantCulture)
                    : Math.Round(d, Math.Min(NumberDecimalPlace, 15), MidpointRounding.AwayFromZero).ToString("F" + Math.Min(NumberDecimalPlace, 15), CultureInfo.InvariantCulture);
            }
            if (EditType == TEditType.DateTime) return gtDateTime.Normalize(s, DateTimeEditKind);
            // A drop-down cell may hold its choice as "value|text" (as the pages fill it): the value is kept.
            if (EditType == TEditType.DropDownList) return s.Split('|')[0].Trim();
            return s;
        }
    }

    /// <summary>The bound field of any grid column ("" for a column bound to no field).</summary>
    public static class DataControlFieldExtensions
    {
        extension(WC.DataControlField column)
        {
            public string DataField => column is WC.BoundField bound ? bound.DataField ?? "" : "";
        }
    }

    /// <summary>A row of the editable grid as NewRows gives it; it reads as its row index where an int is wanted.</summary>
    public class gtAjaxGridViewRow : WC.GridViewRow
    {
        public gtAjaxGridViewRow(int rowIndex)
            : base(rowIndex, rowIndex, WC.DataControlRowType.DataRow, WC.DataControlRowState.Normal)
        {
        }

        public static implicit operator int(gtAjaxGridViewRow row)
        {
            return row == null ? -1 : row.RowIndex;
        }
    }

    /// <summary>Which rows the editable grid keeps for saving.</summary>
    [Serializable]
    public class TSaveDataInfo
    {
        public DSaveDataFlag SaveDataFlag { get; set; }
    }

    /// <summary>Values of one grid row and of the page's input controls, given to grid event handlers.</summary>
    public class AjaxGridEventArgs : EventArgs
    {
        public AjaxGridEventArgs()
        {
            RowData = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            MasterDataSet = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            ResultPairs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            EventFieldName = "";
            EventFieldValue = "";
        }

        /// <summary>The row's values by field name.</summary>
        public Dictionary<string, string> RowData { get; private set; }
        /// <summary>The page's input controls' values by control ID.</summary>
        public Dictionary<string, string> MasterDataSet { get; private set; }
        /// <summary>Values the handler writes back into the row, by field name.</summary>
        public Dictionary<string, string> ResultPairs { get; private set; }
        public string EventFieldName { get; set; }
        public string EventFieldValue { get; set; }
        public int RowIndex { get; set; }
    }

    public class CalculateFieldEventArgs : AjaxGridEventArgs { }
    public class NewRecordEventArgs : AjaxGridEventArgs { }
    public class CopyRecordEventArgs : AjaxGridEventArgs { }
    public class AjaxGridCellDoubleClickEventArgs : AjaxGridEventArgs { }

    /// <summary>Asks for the choices of a drop-down cell.</summary>
    public class GetDropDownColumnItemsEventArgs : AjaxGridEventArgs
    {
        public GetDropDownColumnItemsEventArgs()
        {
            DropDownItems = new WC.ListItemCollection();
        }

        public WC.ListItemCollection DropDownItems { get; private set; }
    }

    public class GetDropListColumnItemsEventArgs : GetDropDownColumnItemsEventArgs { }

    /// <summary>The filter row's cells (one per column) when the filter is applied.</summary>
    public class ColumnFilterEventArgs : EventArgs
    {
        public ColumnFilterEventArgs(WC.GridViewRow filterRow)
        {
            FilterRow = filterRow;
        }

        public WC.GridViewRow FilterRow { get; private set; }
    }

    /// <summary>A choice from a column header's menu.</summary>
    public class AjaxGridViewMenuClickEventArgs : EventArgs
    {
        public AjaxGridViewMenuClickEventArgs(string fieldName, string menuValue)
        {
            EventFieldName = fieldName;
            MenuValue = menuValue;
        }

        public string EventFieldName { get; private set; }
        public string MenuValue { get; private set; }
    }

    public delegate void CalculateFieldEventHandler(object sender, CalculateFieldEventArgs e);
    public delegate void NewRecordEventHandler(object sender, NewRecordEventArgs e);
    public delegate void CopyRecordEventHandler(object sender, CopyRecordEventArgs e);
    public delegate void AjaxGridCellDoubleClickEventHandler(object sender, AjaxGridCellDoubleClickEventArgs e);
    public delegate void GetDropDownColumnItemsEventHandler(object sender, GetDropDownColumnItemsEventArgs e);
    public delegate void GetDropListColumnItemsEventHandler(object sender, GetDropListColumnItemsEventArgs e);
    public delegate void ColumnFilterEventHandler(object sender, ColumnFilterEventArgs e);
    public delegate void AjaxGridViewMenuClickEventHandler(object sender, AjaxGridViewMenuClickEventArgs e);

    /// <summary>The editable grid.</summary>
    public class gtAjaxGridView : TGridViewEx
    {
        private const string ActionInsert = "Insert", ActionCopy = "Copy", ActionDelete = "Delete", ActionDeleteAll = "DeleteAll", ActionFilter = "Filter";
        private const string CellDoubleClickPrefix = "CellDbl$", HeaderMenuPrefix = "HeaderMenu$";

        private List<string[]> values;
        private List<string> actions;
        private string[] fields;
        private List<gtAjaxGridViewRow> newRows;
        private readonly List<KeyValuePair<int, string>> changedCells = new List<KeyValuePair<int, string>>();
        private bool rebinding;
        private int updateLevel;
        private NameValueCollection postedOnLoad;
        private bool boundOnLoad;

        public event CalculateFieldEventHandler CalculateField;
        public event NewRecordEventHandler NewRecord;
        public event CopyRecordEventHandler CopyRecord;
        public event AjaxGridCellDoubleClickEventHandler AjaxGridCellDoubleClick;
        public event GetDropDownColumnItemsEventHandler GetDropDownColumnItems;
        public event GetDropListColumnItemsEventHandler GetDropListColumnItems;
        public event ColumnFilterEventHandler ColumnFilter;
        public event AjaxGridViewMenuClickEventHandler HeaderMenuClick;

        private bool Flag(string name, bool dflt) { return (bool)(ViewState[name] ?? dflt); }

        public bool CanInsert { get { return Flag("CanInsert", true); } set { ViewState["CanInsert"] = value; } }
        public bool CanInsertAtIndex { get { return Flag("CanInsertAtIndex", true); } set { ViewState["CanInsertAtIndex"] = value; } }
        public bool CanEdit { get { return Flag("CanEdit", true); } set { ViewState["CanEdit"] = value; } }
        public bool CanDelete { get { return Flag("CanDelete", true); } set { ViewState["CanDelete"] = value; } }
        public bool CanDeleteAll { get { return Flag("CanDeleteAll", false); } set { ViewState["CanDeleteAll"] = value; } }
        public bool ReadOnly { get { return Flag("ReadOnly", false); } set { ViewState["ReadOnly"] = value; } }
        public bool EnabledToolBar { get { return Flag("EnabledToolBar", true); } set { ViewState["EnabledToolBar"] = value; } }
        public bool EnabledFilterRow { get { return Flag("EnabledFilterRow", false); } set { ViewState["EnabledFilterRow"] = value; } }
        public bool ShowPager { get { return AllowPaging; } set { AllowPaging = value; } }
        public bool ShowRecordCount { get { return Flag("ShowRecordCount", true); } set { ViewState["ShowRecordCount"] = value; } }

        /// <summary>When true the posted cell values are not taken back on this request.</summary>
        public bool SkipPostDataProcessing { get; set; }

        private TSaveDataInfo saveDataInfo;
        public TSaveDataInfo SaveDataInfo
        {
            get { return saveDataInfo ?? (saveDataInfo = (ViewState["SaveDataInfo"] as TSaveDataInfo) ?? new TSaveDataInfo()); }
        }

        /// <summary>Indexes of the ticked rows, comma separated.</summary>
        public string CheckedRows
        {
            get { return CheckedRowIndexs; }
            set { CheckedRowIndexs = value; }
        }

        public bool RowIsChecked(WC.GridViewRow row)
        {
            return row != null && CheckedRowIndexs.Split(',').Any(s => s.Trim() == row.RowIndex.ToString());
        }

        /// <summary>The selected row index (the row last clicked).</summary>
        public int _SelectedIndex
        {
            get { return SelectedIndex; }
        }

        /// <summary>Number of rows the grid holds, deleted rows included.</summary>
        public int RowCount
        {
            get { EnsureStore(); return values.Count; }
        }

        public new gtAjaxGridViewColumn FindColumnByFieldName(string fieldName)
        {
            return base.FindColumnByFieldName(fieldName) as gtAjaxGridViewColumn;
        }

        public void BeginUpdate() { updateLevel++; }
        public void EndUpdate() { if (updateLevel > 0) updateLevel--; }

        // ---- the row store -------------------------------------------------------------------

        private string[] Fields
        {
            get
            {
                if (fields == null)
                    fields = Columns.OfType<WC.BoundField>().Select(c => c.DataField ?? "").ToArray();
                return fields;
            }
        }

        private int FieldIndex(string fieldName)
        {
            return Array.FindIndex(Fields, f => string.Equals(f, fieldName, StringComparison.OrdinalIgnoreCase));
        }

        private void EnsureStore()
        {
            if (values != null) return;
            values = new List<string[]>();
            actions = new List<string>();
            object[] saved = ViewState["AjaxValues"] as object[];
            string[] savedActions = ViewState["AjaxActions"] as string[];
            string[] savedFields = ViewState["AjaxFields"] as string[];
            if (saved != null && savedActions != null)
            {
                if (savedFields != null) fields = savedFields;
                foreach (object row in saved) values.Add((string[])row);
                actions.AddRange(savedActions);
            }
        }

        private void StoreChanged()
        {
            newRows = null;
        }

        protected override object SaveViewState()
        {
            if (values != null)
            {
                ViewState["AjaxValues"] = values.Cast<object>().ToArray();
                ViewState["AjaxActions"] = actions.ToArray();
                ViewState["AjaxFields"] = Fields;
            }
            if (saveDataInfo != null) ViewState["SaveDataInfo"] = saveDataInfo;
            return base.SaveViewState();
        }

        protected override void OnDataBinding(EventArgs e)
        {
            if (!rebinding && AutoGenerateColumns && Columns.Count == 0) GenerateColumns();
            if (!rebinding)
            {
                EnsureStore();
                boundOnLoad = postedOnLoad != null;
                fields = null;
                // A row also holds the bound fields no column shows, which the row's events read (RowData).
                DataTable t = BoundTable();
                if (t != null) fields = Fields.Concat(t.Columns.Cast<DataColumn>().Select(c => c.ColumnName).Where(n => FieldIndex(n) < 0)).ToArray();
                values.Clear();
                actions.Clear();
                StoreChanged();
            }
            base.OnDataBinding(e);
        }

        protected override void OnRowDataBound(WC.GridViewRowEventArgs e)
        {
            if (!rebinding && e.Row.RowType == WC.DataControlRowType.DataRow)
            {
                string[] row = new string[Fields.Length];
                for (int i = 0; i < Fields.Length; i++)
                {
                    object v = null;
                    if (Fields[i] != "")
                    {
                        try { v = DataBinder.Eval(e.Row.DataItem, Fields[i]); }
                        catch (HttpException) { v = null; }
                    }
                    row[i] = v == null || v is DBNull ? "" : Convert.ToString(v, CultureInfo.InvariantCulture);
                }
                values.Add(row);
                actions.Add("N");
            }
            base.OnRowDataBound(e);
        }

        /// <summary>The columns of the bound data as the grid's own (kept over postbacks): the
        /// values the query adds for the user to set, numbers and Y/N (a tick box), are editable;
        /// the record's own fields (TABLE_FIELD) and texts are shown. Each row gets a tick box.</summary>
        private void GenerateColumns()
        {
            DataTable t = BoundTable();
            if (t == null) return;
            AutoGenerateColumns = false;
            CheckBox = true;
            foreach (DataColumn c in t.Columns)
            {
                bool number = c.DataType != typeof(string) && c.DataType != typeof(DateTime) && c.DataType != typeof(bool) && c.DataType.IsPrimitive || c.DataType == typeof(decimal);
                bool yesNo = c.DataType == typeof(string) && t.Rows.Count > 0
                    && t.Rows.Cast<DataRow>().All(r => { string v = Convert.ToString(r[c]).Trim(); return v == "Y" || v == "N"; });
                Columns.Add(new gtAjaxGridViewColumn
                {
                    DataField = c.ColumnName,
                    HeaderText = c.Caption,
                    ReadOnly = c.ColumnName.Contains("_") || !number && !yesNo,
                    EditType = number ? TEditType.Number : yesNo ? TEditType.CheckBox : TEditType.Text,
                });
            }
        }

        private DataTable BoundTable()
        {
            return DataSource as DataTable ?? (DataSource as DataView)?.Table
                ?? ((DataSource as DataSet)?.Tables.Count > 0 ? ((DataSet)DataSource).Tables[0] : null);
        }

        /// <summary>Binds the grid to the rows it holds (after rows were appended).</summary>
        private void Rebind()
        {
            DataTable table = new DataTable();
            foreach (string f in Fields)
                table.Columns.Add(f == "" || table.Columns.Contains(f) ? "_c" + table.Columns.Count : f);
            foreach (string[] row in values) table.Rows.Add(row.Cast<object>().ToArray());
            // The held rows are the rows shown, so they are bound as one page.
            bool paging = AllowPaging;
            rebinding = true;
            try
            {
                AllowPaging = false;
                DataSource = table;
                base.DataBind();
            }
            finally
            {
                rebinding = false;
                AllowPaging = paging;
            }
            StoreChanged();
        }

        private string[] AppendRow(string action)
        {
            EnsureStore();
            string[] row = Enumerable.Repeat("", Fields.Length).ToArray();
            values.Add(row);
            actions.Add(action);
            return row;
        }

        /// <summary>Appends the rows of the first table of a data set as new rows.</summary>
        public void InsertRows(DataSet data)
        {
            if (data == null || data.Tables.Count == 0) return;
            EnsureStore();
            foreach (DataRow dr in data.Tables[0].Rows)
            {
                string[] row = AppendRow("A");
                for (int i = 0; i < Fields.Length; i++)
                    if (Fields[i] != "" && dr.Table.Columns.Contains(Fields[i]))
                        row[i] = dr[Fields[i]] is DBNull ? "" : Convert.ToString(dr[Fields[i]], CultureInfo.InvariantCulture);
            }
            Rebind();
        }

        /// <summary>
        /// The rows as the page edited them, one GridViewRow per row with a cell per bound column and
        /// the row's edit action in Attributes["EditAction"].
        /// </summary>
        public List<gtAjaxGridViewRow> NewRows
        {
            get
            {
                if (newRows != null) return newRows;
                EnsureStore();
                newRows = new List<gtAjaxGridViewRow>();
                for (int r = 0; r < values.Count; r++)
                {
                    gtAjaxGridViewRow row = new gtAjaxGridViewRow(r);
                    foreach (string v in values[r]) row.Cells.Add(new WC.TableCell { Text = v });
                    row.Attributes["EditAction"] = actions[r];
                    newRows.Add(row);
                }
                return newRows;
            }
        }

        /// <summary>A row's value of a field: the held value for the grid's own rows, else the cell text.</summary>
        public string GetValueByFieldName(string fieldName, WC.GridViewRow row)
        {
            if (row == null) return "";
            EnsureStore();
            int f = FieldIndex(fieldName);
            if (f < 0) return "";
            if (row.RowIndex >= 0 && row.RowIndex < values.Count && (row.NamingContainer == this || row is gtAjaxGridViewRow))
                return values[row.RowIndex][f];
            WC.TableCell cell = row.Cells.Count > f ? row.Cells[f] : null;
            return cell == null ? "" : HttpUtility.HtmlDecode(cell.Text);
        }

        public string GetValueByFieldName(string fieldName, gtAjaxGridViewRow row)
        {
            return GetValueByFieldName(fieldName, (WC.GridViewRow)row);
        }

        /// <summary>The cell of the field in a row of NewRows.</summary>
        public WC.TableCell GetCellByFieldName(string fieldName, gtAjaxGridViewRow row)
        {
            int f = FieldIndex(fieldName);
            return row != null && f >= 0 && f < row.Cells.Count ? row.Cells[f] : new WC.TableCell();
        }

        public string GetValueByFieldName(string fieldName, int rowIndex)
        {
            EnsureStore();
            int f = FieldIndex(fieldName);
            if (f < 0 || rowIndex < 0 || rowIndex >= values.Count) return "";
            return values[rowIndex][f];
        }

        /// <summary>Sets a field of a row and marks the row edited (an appended row stays appended).</summary>
        public void EditNewRow(int rowIndex, string fieldName, string value)
        {
            EnsureStore();
            int f = FieldIndex(fieldName);
            if (f < 0 || rowIndex < 0 || rowIndex >= values.Count) return;
            values[rowIndex][f] = value ?? "";
            if (actions[rowIndex] == "N") actions[rowIndex] = "E";
            if (newRows != null && rowIndex < newRows.Count)
            {
                if (newRows[rowIndex].Cells.Count > f) newRows[rowIndex].Cells[f].Text = value ?? "";
                newRows[rowIndex].Attributes["EditAction"] = actions[rowIndex];
            }
        }

        public void EditRow(WC.GridViewRow row, string fieldName, string value)
        {
            if (row != null) EditNewRow(row.RowIndex, fieldName, value);
        }

        /// <summary>Takes the edits made to the rows (EditNewRow) into the grid as it is shown; each row keeps
        /// its edit action (appended, edited, deleted), which the save reads.</summary>
        public void CommitEdit()
        {
            EnsureStore();
            for (int r = 0; r < values.Count; r++)
                if (newRows != null && r < newRows.Count && newRows[r].Attributes["EditAction"] == "D") actions[r] = "D";
            Rebind();
        }

        /// <summary>Takes the rows as they stand as saved: deleted rows go, the rest become unchanged.</summary>
        public void AcceptChanges()
        {
            EnsureStore();
            for (int r = values.Count - 1; r >= 0; r--)
            {
                if (newRows != null && r < newRows.Count && newRows[r].Attributes["EditAction"] == "D") actions[r] = "D";
                if (actions[r] == "D")
                {
                    values.RemoveAt(r);
                    actions.RemoveAt(r);
                }
                else actions[r] = "N";
            }
            Rebind();
        }

        // ---- taking back posted values --------------------------------------------------------

        private string CellName(int row, int field) { return UniqueID + "$v" + row + "_" + field; }
        private string ActionName(int row) { return UniqueID + "$a" + row; }
        private string SelectedName { get { return UniqueID + "$sel"; } }

        /// <summary>Rows the page binds afresh while it loads take the cells posted for them, as the
        /// controls a page makes in its Load take their posted values.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (boundOnLoad)
            {
                changedCells.Clear();
                LoadPostData(UniqueID, postedOnLoad);
            }
            postedOnLoad = null;
            boundOnLoad = false;
        }

        protected override bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            postedOnLoad = postCollection;
            base.LoadPostData(postDataKey, postCollection);
            TakeFilterTexts(postCollection);
            EnsureStore();
            int selected;
            if (int.TryParse(postCollection[SelectedName], out selected) && selected < values.Count) SelectedIndex = selected;
            if (SkipPostDataProcessing) return false;
            WC.BoundField[] bound = Columns.OfType<WC.BoundField>().ToArray();
            for (int r = 0; r < values.Count; r++)
            {
                string action = postCollection[ActionName(r)];
                if (action == "D" && actions[r] != "D") actions[r] = "D";
                for (int f = 0; f < values[r].Length && f < bound.Length; f++)
                {
                    string posted = postCollection[CellName(r, f)];
                    if (posted == null) continue;
                    gtAjaxGridViewColumn col = bound[f] as gtAjaxGridViewColumn;
                    string v = col != null ? col.Normalize(posted) : posted.Trim();
                    string held = col != null ? col.Normalize(values[r][f]) : values[r][f].Trim();
                    if (v == held) continue;
                    values[r][f] = v;
                    if (actions[r] == "N") actions[r] = "E";
                    changedCells.Add(new KeyValuePair<int, string>(r, Fields[f]));
                }
            }
            StoreChanged();
            return changedCells.Count > 0;
        }

        private string FilterName(int column) { return UniqueID + "$f" + column; }

        /// <summary>The filter row's texts by column index, as last posted.</summary>
        private string[] FilterTexts
        {
            get { return ViewState["FilterTexts"] as string[] ?? new string[0]; }
            set { ViewState["FilterTexts"] = value; }
        }

        private void TakeFilterTexts(NameValueCollection postCollection)
        {
            if (!EnabledFilterRow || postCollection[FilterName(0)] == null) return;
            string[] texts = new string[Columns.Count];
            for (int c = 0; c < texts.Length; c++) texts[c] = (postCollection[FilterName(c)] ?? "").Trim();
            FilterTexts = texts;
        }

        protected override void RaisePostDataChangedEvent()
        {
            for (int i = 0; i < changedCells.Count; i++)
            {
                KeyValuePair<int, string> cell = changedCells[i];
                gtAjaxGridViewColumn col = FindColumnByFieldName(cell.Value);
                if (col == null || !col.CalculateField || CalculateField == null) continue;
                CalculateFieldEventArgs e = FillArgs(new CalculateFieldEventArgs(), cell.Key);
                e.EventFieldName = cell.Value;
                e.EventFieldValue = values[cell.Key][FieldIndex(cell.Value)];
                CalculateField(this, e);
                // Cells are edited one at a time: a cell of the row changed in the same post and not yet calculated keeps its posted value.
                foreach (KeyValuePair<int, string> later in changedCells.Skip(i + 1)) if (later.Key == cell.Key) e.ResultPairs.Remove(later.Value);
                ApplyResults(cell.Key, e.ResultPairs);
            }
            changedCells.Clear();
        }

        private T FillArgs<T>(T e, int rowIndex) where T : AjaxGridEventArgs
        {
            e.RowIndex = rowIndex;
            if (rowIndex >= 0 && rowIndex < values.Count)
                for (int f = 0; f < Fields.Length; f++)
                    if (Fields[f] != "") e.RowData[Fields[f]] = values[rowIndex][f];
            if (Page != null) CollectInputs(Page, e.MasterDataSet);
            return e;
        }

        /// <summary>The values of the page's input controls, by control ID (and by the other name
        /// the markup gives a control the code knows under that name: CtrlName="cbxBJFLID").</summary>
        private void CollectInputs(System.Web.UI.Control parent, Dictionary<string, string> into)
        {
            foreach (System.Web.UI.Control c in parent.Controls)
            {
                if (c == this) continue;
                IAttributeAccessor a = c as IAttributeAccessor;
                foreach (string name in new[] { c.ID, a != null ? a.GetAttribute("CtrlName") : null })
                {
                    if (string.IsNullOrEmpty(name) || into.ContainsKey(name)) continue;
                    if (c is WC.CheckBox) into[name] = ((WC.CheckBox)c).Checked ? "Y" : "N";
                    else if (c is WC.ListControl) into[name] = ((WC.ListControl)c).SelectedValue ?? "";
                    else if (c is WC.HiddenField) into[name] = ((WC.HiddenField)c).Value ?? "";
                    else if (c is WC.TextBox) into[name] = ((WC.TextBox)c).Text ?? "";
                }
                if (c.HasControls()) CollectInputs(c, into);
            }
        }

        private void ApplyResults(int rowIndex, Dictionary<string, string> results)
        {
            foreach (KeyValuePair<string, string> pair in results)
            {
                int f = FieldIndex(pair.Key);
                if (f < 0) continue;
                gtAjaxGridViewColumn col = FindColumnByFieldName(pair.Key);
                values[rowIndex][f] = col != null ? col.Normalize(pair.Value) : (pair.Value ?? "");
            }
            if (results.Count > 0 && actions[rowIndex] == "N") actions[rowIndex] = "E";
            StoreChanged();
        }

        protected override void RaisePostBackEvent(string eventArgument)
        {
            EnsureStore();
            if (eventArgument == ActionInsert || eventArgument == ActionCopy)
            {
                if (ReadOnly || !CanInsert) return;
                int source = SelectedIndex;
                AjaxGridEventArgs e;
                if (eventArgument == ActionCopy && source >= 0 && source < values.Count)
                {
                    CopyRecordEventArgs copy = FillArgs(new CopyRecordEventArgs(), source);
                    string[] row = AppendRow("A");
                    Array.Copy(values[source], row, row.Length);
                    if (CopyRecord != null) CopyRecord(this, copy);
                    e = copy;
                }
                else
                {
                    NewRecordEventArgs add = FillArgs(new NewRecordEventArgs(), -1);
                    AppendRow("A");
                    if (NewRecord != null) NewRecord(this, add);
                    e = add;
                }
                ApplyResults(values.Count - 1, e.ResultPairs);
                Rebind();
                return;
            }
            if (eventArgument == ActionDelete || eventArgument == ActionDeleteAll)
            {
                if (ReadOnly || !(eventArgument == ActionDelete ? CanDelete : CanDeleteAll)) return;
                IEnumerable<int> rows = eventArgument == ActionDeleteAll ? Enumerable.Range(0, values.Count)
                    : CheckedRowIndexs != "" ? CheckedRowIndexs.Split(',').Select(s => { int i; return int.TryParse(s, out i) ? i : -1; })
                    : new[] { SelectedIndex };
                foreach (int r in rows)
                    if (r >= 0 && r < values.Count) actions[r] = "D";
                StoreChanged();
                return;
            }
            if (eventArgument == ActionFilter)
            {
                // The filter row as a grid row: one cell per column holding its filter text.
                WC.GridViewRow filterRow = new WC.GridViewRow(-1, -1, WC.DataControlRowType.DataRow, WC.DataControlRowState.Normal);
                string[] texts = FilterTexts;
                for (int c = 0; c < Columns.Count; c++) filterRow.Cells.Add(new WC.TableCell { Text = c < texts.Length ? texts[c] : "" });
                if (ColumnFilter != null) ColumnFilter(this, new ColumnFilterEventArgs(filterRow));
                return;
            }
            if (eventArgument != null && eventArgument.StartsWith(HeaderMenuPrefix, StringComparison.Ordinal))
            {
                string[] parts = eventArgument.Substring(HeaderMenuPrefix.Length).Split('$');
                WriteLayout();
                if (HeaderMenuClick != null) HeaderMenuClick(this, new AjaxGridViewMenuClickEventArgs(parts[0], parts.Length > 1 ? parts[1] : ""));
                return;
            }
            if (eventArgument != null && eventArgument.StartsWith(CellDoubleClickPrefix, StringComparison.Ordinal))
            {
                string[] parts = eventArgument.Substring(CellDoubleClickPrefix.Length).Split('$');
                int r, f;
                if (parts.Length == 2 && int.TryParse(parts[0], out r) && int.TryParse(parts[1], out f)
                    && r >= 0 && r < values.Count && f >= 0 && f < Fields.Length)
                {
                    SelectedIndex = r;
                    AjaxGridCellDoubleClickEventArgs e = FillArgs(new AjaxGridCellDoubleClickEventArgs(), r);
                    e.EventFieldName = Fields[f];
                    e.EventFieldValue = values[r][f];
                    if (AjaxGridCellDoubleClick != null) AjaxGridCellDoubleClick(this, e);
                    else OnRowDoubleClick(new RowDoubleClickEventArgs(r));
                    ApplyResults(r, e.ResultPairs);
                }
                return;
            }
            base.RaisePostBackEvent(eventArgument);
        }

        /// <summary>Writes the grid's column layout into the master's txtCustomize, as the pages
        /// read it: {"grid": {"V": "[{F: field, C: caption, W: width (0: not set), V: Y|N visible}, ...]"}}.</summary>
        private void WriteLayout()
        {
            WC.HiddenField customize = (Page != null && Page.Master != null ? Page.Master.FindControl("txtCustomize") : null) as WC.HiddenField;
            if (customize == null) return;
            StringBuilder cols = new StringBuilder("[");
            foreach (WC.BoundField c in Columns.OfType<WC.BoundField>().Where(c => !string.IsNullOrEmpty(c.DataField)))
            {
                if (cols.Length > 1) cols.Append(',');
                cols.Append("{\"F\":\"").Append(HttpUtility.JavaScriptStringEncode(c.DataField))
                    .Append("\",\"C\":\"").Append(HttpUtility.JavaScriptStringEncode(c.HeaderText ?? ""))
                    .Append("\",\"W\":\"").Append(c.ItemStyle.Width.Value.ToString(CultureInfo.InvariantCulture))
                    .Append("\",\"V\":\"").Append(c.Visible ? "Y" : "N").Append("\"}");
            }
            cols.Append(']');
            customize.Value = "{\"" + HttpUtility.JavaScriptStringEncode(ID ?? "") + "\":{\"V\":\"" + HttpUtility.JavaScriptStringEncode(cols.ToString()) + "\"}}";
        }

        // ---- drawing --------------------------------------------------------------------------

        protected override bool PostsRowDoubleClick
        {
            get { return false; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            EnsureStore();
            if (EnabledToolBar && !ReadOnly) RenderToolBar(writer);
            if (HeaderMenuClick != null)
            {
                writer.Write("<div class=\"gridHeaderMenu\">");
                ToolLink(writer, HeaderMenuPrefix + "$Excel", "导出Excel");
                writer.Write("</div>");
            }
            writer.Write("<input type=\"hidden\" name=\"" + SelectedName + "\" value=\"" + SelectedIndex + "\" />");
            string select = "document.getElementsByName('" + SelectedName + "')[0].value=this.getAttribute('data-row');"
                + "var rs=this.parentNode.rows;for(var i=0;i<rs.length;i++)rs[i].style.backgroundColor='';this.style.backgroundColor='#cde';";
            if (EnabledFilterRow) RenderFilterRow(writer);
            WC.BoundField[] bound = Columns.OfType<WC.BoundField>().ToArray();
            int offset = CheckBox ? 1 : 0;
            // A cell double-click posts back only when the page handles it.
            bool dblClick = AjaxGridCellDoubleClick != null || Events[RowDoubleClickKey] != null;
            foreach (WC.GridViewRow row in Rows)
            {
                int r = row.RowIndex;
                if (row.RowType != WC.DataControlRowType.DataRow || r < 0 || r >= values.Count) continue;
                if (actions[r] == "D") row.Style["display"] = "none";
                row.Attributes["data-row"] = r.ToString();
                row.Attributes["onclick"] = select;
                if (r == SelectedIndex) row.Style["background-color"] = "#cde";
                for (int f = 0; f < bound.Length && f < values[r].Length; f++)
                {
                    int cellIndex = Columns.IndexOf(bound[f]) + offset;
                    if (cellIndex >= row.Cells.Count || !bound[f].Visible) continue;
                    WC.TableCell cell = row.Cells[cellIndex];
                    gtAjaxGridViewColumn col = bound[f] as gtAjaxGridViewColumn;
                    bool editable = !ReadOnly && CanEdit && !bound[f].ReadOnly && (col == null || col.EditType != TEditType.ReadOnly);
                    string v = values[r][f];
                    if (editable) cell.Text = InputHtml(r, f, col, v);
                    else if (actions[r] != "N") cell.Text = HttpUtility.HtmlEncode(v);
                    if (dblClick) cell.Attributes["ondblclick"] = Page.ClientScript.GetPostBackEventReference(this, CellDoubleClickPrefix + r + "$" + f) + ";";
                }
            }
            base.Render(writer);
            // Each row's edit action (beside the table: a row's last cell may be a hidden column's).
            for (int r = 0; r < actions.Count; r++)
                writer.Write("<input type=\"hidden\" name=\"" + ActionName(r) + "\" value=\"" + actions[r] + "\" />");
            if (ShowRecordCount)
                writer.Write("<div class=\"gridRecordCount\">" + actions.Count(a => a != "D") + "</div>");
        }

        private string InputHtml(int r, int f, gtAjaxGridViewColumn col, string value)
        {
            string name = HttpUtility.HtmlAttributeEncode(CellName(r, f));
            TEditType type = col == null ? TEditType.Text : col.EditType;
            if (type == TEditType.DropDownList && col != null)
            {
                GetDropDownColumnItemsEventArgs e = FillArgs(new GetDropListColumnItemsEventArgs(), r);
                e.EventFieldName = col.DataField;
                if (GetDropDownColumnItems != null) GetDropDownColumnItems(this, e);
                if (GetDropListColumnItems != null) GetDropListColumnItems(this, (GetDropListColumnItemsEventArgs)e);
                StringBuilder sb = new StringBuilder("<select name=\"" + name + "\">");
                string held = col.Normalize(value);
                // A held value the items do not offer (e.g. blank) stays the cell's choice, so posting the row changes nothing.
                if (!e.DropDownItems.Cast<WC.ListItem>().Any(i => i.Value == held))
                    sb.Append("<option value=\"").Append(HttpUtility.HtmlAttributeEncode(held)).Append("\" selected=\"selected\">")
                      .Append(HttpUtility.HtmlEncode(held)).Append("</option>");
                foreach (WC.ListItem item in e.DropDownItems)
                    sb.Append("<option value=\"").Append(HttpUtility.HtmlAttributeEncode(item.Value)).Append('"')
                      .Append(item.Value == held ? " selected=\"selected\"" : "").Append('>')
                      .Append(HttpUtility.HtmlEncode(item.Text)).Append("</option>");
                return sb.Append("</select>").ToString();
            }
            if (type == TEditType.CheckBox)
                return "<input type=\"hidden\" name=\"" + name + "\" value=\"" + HttpUtility.HtmlAttributeEncode(value) + "\" />"
                    + "<input type=\"checkbox\"" + (value == "Y" || value == "1" ? " checked=\"checked\"" : "")
                    + " onclick=\"this.previousSibling.value=this.checked?'Y':'N';\" />";
            string style = type == TEditType.Number ? " style=\"text-align:right;width:95%\"" : " style=\"width:95%\"";
            return "<input type=\"text\" name=\"" + name + "\" value=\"" + HttpUtility.HtmlAttributeEncode(value) + "\"" + style + " />";
        }

        private void RenderFilterRow(HtmlTextWriter writer)
        {
            string[] texts = FilterTexts;
            writer.Write("<div class=\"gridFilterRow\">");
            for (int c = 0; c < Columns.Count; c++)
            {
                gtAjaxGridViewColumn col = Columns[c] as gtAjaxGridViewColumn;
                string text = c < texts.Length ? texts[c] : "";
                if (col == null || !col.FilterColumn || !col.Visible)
                {
                    writer.Write("<input type=\"hidden\" name=\"" + FilterName(c) + "\" value=\"" + HttpUtility.HtmlAttributeEncode(text) + "\" />");
                    continue;
                }
                writer.Write(HttpUtility.HtmlEncode(col.HeaderText) + " <input type=\"text\" size=\"8\" name=\"" + FilterName(c) + "\" value=\""
                    + HttpUtility.HtmlAttributeEncode(text) + "\" /> ");
            }
            ToolLink(writer, ActionFilter, "筛选");
            writer.Write("</div>");
        }

        private void RenderToolBar(HtmlTextWriter writer)
        {
            writer.Write("<div class=\"gridToolBar\">");
            if (CanInsert)
            {
                ToolLink(writer, ActionInsert, "新增");
                ToolLink(writer, ActionCopy, "复制");
            }
            if (CanDelete) ToolLink(writer, ActionDelete, "删除");
            if (CanDeleteAll) ToolLink(writer, ActionDeleteAll, "全部删除");
            writer.Write("</div>");
        }

        private void ToolLink(HtmlTextWriter writer, string action, string text)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:" + Page.ClientScript.GetPostBackEventReference(this, action));
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.WriteEncodedText(text);
            writer.RenderEndTag();
            writer.Write("&nbsp;");
        }
    }
}
