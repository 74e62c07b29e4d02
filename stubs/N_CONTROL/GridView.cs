// Stand-in for the platform's list grid (BraraRia.N_CONTROL): a GridView that binds rows and pages
// as GridView does, formats columns described in ColumnsEx, posts a row double-click back as
// RowDoubleClick (the row becomes the selected row first) and takes back the ticked rows of its
// multi-select column as CheckedRowIndexs.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using WC = System.Web.UI.WebControls;

namespace BraraRia.N_CONTROL
{
    /// <summary>Raised when a grid row is double-clicked; the grid's SelectedIndex is that row.</summary>
    public class RowDoubleClickEventArgs : EventArgs
    {
        public RowDoubleClickEventArgs(int rowIndex)
        {
            RowIndex = rowIndex;
        }

        public int RowIndex { get; private set; }
    }

    public delegate void RowDoubleClickEventHandler(object sender, RowDoubleClickEventArgs e);

    /// <summary>How a grid column's filter compares.</summary>
    public enum TSearchModle
    {
        Like = 0,
        Full = 1,
        Null = 2,
    }

    /// <summary>How a list grid shows one of its bound columns.</summary>
    [Serializable]
    public class gtGridView_Column
    {
        public gtGridView_Column()
        {
            DataField = "";
            NumberDecimalPlace = -1;
            ShowZero = true;
        }

        public string DataField { get; set; }
        public TEditType EditType { get; set; }
        /// <summary>Places a number column shows; -1 shows the number as it is.</summary>
        public int NumberDecimalPlace { get; set; }
        public bool NumberIsQuantity { get; set; }
        public TDateTimeEditKinds DateTimeEditKins { get; set; }
        /// <summary>Shows the whole text as the cell's tool tip.</summary>
        public bool ShowHint { get; set; }
        public string HintTitle { get; set; }
        /// <summary>When false a zero number shows as an empty cell.</summary>
        public bool ShowZero { get; set; }
        /// <summary>Groups the integer digits of a number column by thousands.</summary>
        public bool ShowSubBit { get; set; }

        /// <summary>Names shown for the column's codes (code -> name); a code not listed shows as it is.</summary>
        public Dictionary<string, string> Items { get; } = new Dictionary<string, string>();

        /// <summary>The cell text of a bound value.</summary>
        internal string FormatValue(string text)
        {
            string s = (text ?? "").Trim();
            if (s == "&nbsp;") s = "";
            string name;
            if (Items.Count > 0 && Items.TryGetValue(s, out name)) return name;
            switch (EditType)
            {
                case TEditType.Number:
                    double d;
                    if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return s;
                    if (d == 0 && !ShowZero) return "";
                    if (NumberDecimalPlace < 0) return ShowSubBit ? d.ToString("#,0.##########", CultureInfo.InvariantCulture) : s;
                    return d.ToString((ShowSubBit ? "N" : "F") + Math.Min(NumberDecimalPlace, 15), CultureInfo.InvariantCulture);
                case TEditType.DateTime:
                    return gtDateTime.Normalize(s, DateTimeEditKins);
                case TEditType.CheckBox:
                    bool on = s == "1" || s.Equals("Y", StringComparison.OrdinalIgnoreCase) || s.Equals("true", StringComparison.OrdinalIgnoreCase);
                    return on ? "&#10004;" : "";
                default:
                    return s;
            }
        }
    }

    /// <summary>
    /// The list grid base: a GridView with the multi-select tick column (CheckBox, CheckedRowIndexs)
    /// and row double-click.
    /// </summary>
    public class TGridViewEx : WC.GridView, IPostBackDataHandler
    {
        internal const string DoubleClickPrefix = "RowDblClick$";
        private static readonly object EventRowDoubleClick = new object();

        internal static object RowDoubleClickKey
        {
            get { return EventRowDoubleClick; }
        }

        /// <summary>The form field name of the row tick boxes; each box posts its row index.</summary>
        public string CheckBoxFieldName
        {
            get { return UniqueID + "$chk"; }
        }

        /// <summary>Shows a tick box in front of each row for picking several rows.</summary>
        public bool CheckBox
        {
            get { return (bool)(ViewState["CheckBox"] ?? false); }
            set { ViewState["CheckBox"] = value; }
        }

        /// <summary>Indexes of the ticked rows, comma separated ("" when none).</summary>
        public string CheckedRowIndexs
        {
            get { return (string)ViewState["CheckedRowIndexs"] ?? ""; }
            set { ViewState["CheckedRowIndexs"] = value ?? ""; }
        }

        /// <summary>Client script run on a row double-click in place of the list's own action ("return false;":
        /// none); the double click still posts back as RowDoubleClick when the page handles it.</summary>
        public string OnClientDblClick
        {
            get { return (string)ViewState["OnClientDblClick"] ?? ""; }
            set { ViewState["OnClientDblClick"] = value; }
        }

        /// <summary>ASP.NET reads a grid's DataSource only when the grid is bound; Mono reads it at Load
        /// as well, where a DataSet with no tables (a page's "nothing to show") fails: it is kept as none.</summary>
        public override object DataSource
        {
            get { return base.DataSource; }
            set { System.Data.DataSet set = value as System.Data.DataSet; base.DataSource = set != null && set.Tables.Count == 0 ? null : value; }
        }

        /// <summary>Mono names each row's DataKey entries by the column's own spelling; pages read
        /// them by the spelling of DataKeyNames (as ASP.NET does), so those columns take it first.</summary>
        protected override void PerformDataBinding(System.Collections.IEnumerable data)
        {
            System.Data.DataView view = data as System.Data.DataView;
            if (view != null && DataKeyNames != null)
            {
                foreach (string k in DataKeyNames)
                {
                    System.Data.DataColumn c = view.Table.Columns[k];
                    if (c != null && c.ColumnName != k) c.ColumnName = k;
                }
                // A workflow table's rows also carry their flow and instance (TABLE_WFID,
                // TABLE_WFINST) as keys when the data has them; the lists read them by name.
                List<string> keys = new List<string>(DataKeyNames);
                foreach (string k in DataKeyNames)
                {
                    int us = k.IndexOf('_');
                    if (us <= 0) continue;
                    foreach (string wf in new[] { "_WFID", "_WFINST" })
                    {
                        string name = k.Substring(0, us) + wf;
                        if (view.Table.Columns.Contains(name) && !keys.Exists(x => string.Equals(x, name, StringComparison.OrdinalIgnoreCase)))
                            keys.Add(name);
                    }
                }
                if (keys.Count != DataKeyNames.Length) DataKeyNames = keys.ToArray();
            }
            base.PerformDataBinding(data);
        }

        public event RowDoubleClickEventHandler RowDoubleClick
        {
            add { Events.AddHandler(EventRowDoubleClick, value); }
            remove { Events.RemoveHandler(EventRowDoubleClick, value); }
        }

        protected virtual void OnRowDoubleClick(RowDoubleClickEventArgs e)
        {
            RowDoubleClickEventHandler handler = (RowDoubleClickEventHandler)Events[EventRowDoubleClick];
            if (handler != null) handler(this, e);
        }

        /// <summary>The first column bound to the field (BoundField.DataField or a column of that header).</summary>
        public WC.DataControlField FindColumnByFieldName(string fieldName)
        {
            foreach (WC.DataControlField field in Columns)
            {
                WC.BoundField bound = field as WC.BoundField;
                if (bound != null && string.Equals(bound.DataField, fieldName, StringComparison.OrdinalIgnoreCase)) return field;
            }
            foreach (WC.DataControlField field in Columns)
                if (string.Equals(field.SortExpression, fieldName, StringComparison.OrdinalIgnoreCase)) return field;
            return null;
        }

        /// <summary>The index in Columns of the field's column, or -1.</summary>
        public int GetIndexByFieldName(string fieldName)
        {
            WC.DataControlField field = FindColumnByFieldName(fieldName);
            return field == null ? -1 : Columns.IndexOf(field);
        }

        /// <summary>The cell of the field's column in a row.</summary>
        public WC.TableCell GetCellByFieldName(string fieldName, WC.GridViewRow row)
        {
            int index = GetIndexByFieldName(fieldName);
            if (index >= 0 && CheckBox) index++;
            if (row == null || index < 0 || index >= row.Cells.Count) return new WC.TableCell();
            return row.Cells[index];
        }

        /// <summary>The cell of the field's column in the row of that index.</summary>
        public WC.TableCell GetCellByFieldName(string fieldName, int rowIndex)
        {
            return rowIndex >= 0 && rowIndex < Rows.Count ? GetCellByFieldName(fieldName, Rows[rowIndex]) : new WC.TableCell();
        }

        // Columns the code adds at run time come back from view state, so that a postback that
        // does not build them again still shows them; when the code builds its columns again (a
        // query, a refresh, a page change), the new ones take the place of those carried over.
        private int declaredColumns;
        private List<WC.DataControlField> loadedColumns;
        private List<WC.DataControlField> carriedColumns;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (Page != null) Page.RegisterRequiresPostBack(this);
            declaredColumns = Columns.Count;
            Columns.FieldsChanged += OnColumnsChanged;
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            loadedColumns = Columns.Cast<WC.DataControlField>().ToList();
            carriedColumns = loadedColumns.Skip(declaredColumns).ToList();
        }

        private void OnColumnsChanged(object sender, EventArgs e)
        {
            if (carriedColumns == null || carriedColumns.Count == 0) return;
            if (!Columns.Cast<WC.DataControlField>().Any(f => !loadedColumns.Contains(f))) return;
            List<WC.DataControlField> carried = carriedColumns;
            carriedColumns = null;
            foreach (WC.DataControlField field in carried) Columns.Remove(field);
        }

        protected override void OnRowCreated(WC.GridViewRowEventArgs e)
        {
            if (CheckBox && (e.Row.RowType == WC.DataControlRowType.DataRow || e.Row.RowType == WC.DataControlRowType.Footer))
                e.Row.Cells.AddAt(0, new WC.TableCell());
            else if (CheckBox && e.Row.RowType == WC.DataControlRowType.Header)
                e.Row.Cells.AddAt(0, new WC.TableHeaderCell());
            base.OnRowCreated(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            HashSet<string> ticked = new HashSet<string>(CheckedRowIndexs.Split(',').Select(s => s.Trim()));
            foreach (WC.GridViewRow row in Rows)
            {
                if (row.RowType != WC.DataControlRowType.DataRow) continue;
                if (!PostsRowDoubleClick)
                {
                    if (CheckBox && row.Cells.Count > 0) row.Cells[0].Text = TickBox(row.RowIndex, ticked);
                    continue;
                }
                string post = Page.ClientScript.GetPostBackEventReference(this, DoubleClickPrefix + row.RowIndex) + ";";
                string script = OnClientDblClick == "" ? post
                    : Events[EventRowDoubleClick] != null ? "(function(){" + OnClientDblClick + "}).call(this);" + post : OnClientDblClick;
                row.Attributes["ondblclick"] = script;
                if (CheckBox && row.Cells.Count > 0) row.Cells[0].Text = TickBox(row.RowIndex, ticked);
            }
            base.Render(writer);
        }

        /// <summary>Whether a row double-click posts back as RowDoubleClick.</summary>
        protected virtual bool PostsRowDoubleClick
        {
            get { return true; }
        }

        internal string TickBox(int rowIndex, HashSet<string> ticked)
        {
            return "<input type=\"checkbox\" name=\"" + CheckBoxFieldName + "\" value=\"" + rowIndex + "\""
                + (ticked.Contains(rowIndex.ToString()) ? " checked=\"checked\"" : "") + " />";
        }

        protected override void RaisePostBackEvent(string eventArgument)
        {
            if (eventArgument != null && eventArgument.StartsWith(DoubleClickPrefix, StringComparison.Ordinal))
            {
                int index;
                if (int.TryParse(eventArgument.Substring(DoubleClickPrefix.Length), out index) && index >= 0 && index < Rows.Count)
                {
                    SelectedIndex = index;
                    OnSelectedIndexChanged(EventArgs.Empty);
                    OnRowDoubleClick(new RowDoubleClickEventArgs(index));
                }
                return;
            }
            base.RaisePostBackEvent(eventArgument);
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            return LoadPostData(postDataKey, postCollection);
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
            RaisePostDataChangedEvent();
        }

        /// <summary>Takes back the ticked rows.</summary>
        protected virtual bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            CheckedRowIndexs = postCollection[CheckBoxFieldName] ?? "";
            return false;
        }

        protected virtual void RaisePostDataChangedEvent()
        {
        }
    }

    /// <summary>The list grid of the pages.</summary>
    public class gtGridView : TGridViewEx
    {
        private List<gtGridView_Column> columnsEx;

        /// <summary>How bound columns show their values, by DataField.</summary>
        public List<gtGridView_Column> ColumnsEx
        {
            get { return columnsEx ?? (columnsEx = new List<gtGridView_Column>()); }
        }

        /// <summary>How the column of fieldName shows its values (added for the field when it has none yet).</summary>
        public gtGridView_Column FindColumnExByFieldName(string fieldName)
        {
            gtGridView_Column c = ColumnExOf(fieldName);
            if (c == null)
            {
                c = new gtGridView_Column { DataField = fieldName ?? "" };
                ColumnsEx.Add(c);
            }
            return c;
        }

        private gtGridView_Column ColumnExOf(string fieldName)
        {
            return ColumnsEx.FirstOrDefault(x => string.Equals(x.DataField, fieldName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Back colour of the cells of the column being added (import layouts shade alternate columns).</summary>
        public Color ImportCellColor
        {
            get { return (Color)(ViewState["ImportCellColor"] ?? Color.Empty); }
            set { ViewState["ImportCellColor"] = value; }
        }

        protected override void OnRowDataBound(WC.GridViewRowEventArgs e)
        {
            if (e.Row.RowType == WC.DataControlRowType.DataRow && columnsEx != null && columnsEx.Count > 0)
            {
                int offset = CheckBox ? 1 : 0;
                for (int i = 0; i < Columns.Count && i + offset < e.Row.Cells.Count; i++)
                {
                    WC.BoundField bound = Columns[i] as WC.BoundField;
                    if (bound == null) continue;
                    gtGridView_Column ex = FindColumnExByFieldName(bound.DataField);
                    if (ex == null) continue;
                    WC.TableCell cell = e.Row.Cells[i + offset];
                    string raw = System.Web.HttpUtility.HtmlDecode(cell.Text);
                    string shown = ex.FormatValue(raw);
                    cell.Text = ex.EditType == TEditType.CheckBox ? shown : System.Web.HttpUtility.HtmlEncode(shown);
                    if (ex.ShowHint) cell.ToolTip = string.IsNullOrEmpty(ex.HintTitle) ? raw : ex.HintTitle + raw;
                }
            }
            base.OnRowDataBound(e);
        }

        /// <summary>A column's names shown for its codes hold for the rows shown, whether the page
        /// gives them before or after it binds the grid.</summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (columnsEx == null) return;
            int offset = CheckBox ? 1 : 0;
            foreach (WC.GridViewRow row in Rows)
            {
                if (row.RowType != WC.DataControlRowType.DataRow) continue;
                for (int i = 0; i < Columns.Count && i + offset < row.Cells.Count; i++)
                {
                    WC.BoundField bound = Columns[i] as WC.BoundField;
                    gtGridView_Column ex = bound == null ? null : ColumnExOf(bound.DataField);
                    string name;
                    if (ex != null && ex.Items.TryGetValue(System.Web.HttpUtility.HtmlDecode(row.Cells[i + offset].Text).Trim(), out name))
                        row.Cells[i + offset].Text = System.Web.HttpUtility.HtmlEncode(name);
                }
            }
        }
    }
}

namespace BraraRia.N_CONTROL
{
    /// <summary>A grid column bound to a field (DbFieldName names the field in the database; ControlType
    /// is the edit control the platform's column editor would use), aligned as HorizontalAlign says.</summary>
    public class gtFieldEx : WC.BoundField
    {
        public string DbFieldName { get; set; }
        public int ControlType { get; set; }

        public WC.HorizontalAlign HorizontalAlign
        {
            get { return ItemStyle.HorizontalAlign; }
            set { ItemStyle.HorizontalAlign = value; }
        }
    }
}
