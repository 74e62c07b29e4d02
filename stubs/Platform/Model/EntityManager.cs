// Stand-in for the platform's table entity (EntityManager): the TableMap attribute gives the
// table and its SQL, the ColumnMap attributes give the columns and the controls showing them.
// The entity loads its row with EntitySelSql, shows it in the controls, reads the controls back
// and writes through InsertSql/UpdateSql/DeleteSql (where the map gives none, they are built from
// its table and the columns of that table); each ":name" parameter is bound from Param, else from
// the column whose DbField is that name. Lists run QuerySelSql.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MODEL.Page
{
    /// <summary>A mapped column of an entity: its attribute values and the member holding it.</summary>
    public class EntityColumn
    {
        public string DbField;
        public string CtrlName;
        public string DbTitle;
        public FieldType Type;
        public string DefaultValue;
        public bool IsAllowNull;
        public bool IsKey;
        public int Length;
        public bool PrintVisible = true;
        public MemberInfo Member;

        public Type ValueType
        {
            get { return Member is PropertyInfo p ? p.PropertyType : ((FieldInfo)Member).FieldType; }
        }

        public bool IsNumber { get { return Type == FieldType.Number; } }
        public bool IsDate { get { return Type == FieldType.DateTime; } }
        public bool IsYesNo { get { return Type == FieldType.Boolean; } }

        public object GetValue(object owner)
        {
            PropertyInfo p = Member as PropertyInfo;
            if (p != null) return p.CanRead ? p.GetValue(owner, null) : null;
            return ((FieldInfo)Member).GetValue(owner);
        }

        /// <summary>Stores a value read from the database or a control, converted to the member's type.</summary>
        public void SetValue(object owner, object value)
        {
            PropertyInfo p = Member as PropertyInfo;
            if (p != null && !p.CanWrite) return;
            object v = EntityValues.ConvertTo(value, ValueType);
            if (p != null) p.SetValue(owner, v, null);
            else ((FieldInfo)Member).SetValue(owner, v);
        }

        /// <summary>Member value as text, as a control shows it.</summary>
        public string GetText(object owner)
        {
            return EntityValues.ToText(GetValue(owner));
        }

        /// <summary>The SQL parameter value of the column: numbers and dates typed, an empty
        /// text as the single space the tables store for "none", empty numbers and dates as null.</summary>
        public object ToParamValue(object owner)
        {
            object v = GetValue(owner);
            if (v != null && !(v is string)) return v;
            string s = (string)v ?? "";
            if (s.Trim().Length == 0 && !string.IsNullOrEmpty(DefaultValue) && DefaultValue.Trim().Length > 0)
                s = DefaultValue;
            if (IsNumber)
            {
                decimal d;
                if (s.Trim().Length == 0) return DBNull.Value;
                if (decimal.TryParse(s.Replace(",", "").Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out d)) return d;
                return s;
            }
            if (IsDate)
            {
                DateTime dt;
                if (s.Trim().Length == 0) return DBNull.Value;
                if (DateTime.TryParse(s.Trim(), out dt)) return dt;
                return s;
            }
            if (IsYesNo && s.Trim().Length == 0) return "N";
            if (s.Trim().Length == 0) return " ";
            return s.TrimEnd();
        }
    }

    /// <summary>Conversions between database values, member values and control text.</summary>
    public static class EntityValues
    {
        public static string ToText(object v)
        {
            if (v == null || v == DBNull.Value) return "";
            if (v is DateTime)
            {
                DateTime d = (DateTime)v;
                return d.TimeOfDay == TimeSpan.Zero ? d.ToString("yyyy-MM-dd") : d.ToString("yyyy-MM-dd HH:mm:ss");
            }
            if (v is bool) return (bool)v ? "Y" : "N";
            return Convert.ToString(v, CultureInfo.InvariantCulture).TrimEnd();
        }

        public static object ConvertTo(object value, Type t)
        {
            if (t == typeof(string)) return ToText(value);
            if (t == typeof(object)) return value == DBNull.Value ? null : value;
            Type u = Nullable.GetUnderlyingType(t);
            bool nullable = u != null || !t.IsValueType;
            Type target = u ?? t;
            if (value == null || value == DBNull.Value || (value is string && ((string)value).Trim().Length == 0))
                return nullable ? null : Activator.CreateInstance(target);
            if (target.IsInstanceOfType(value)) return value;
            if (target == typeof(bool))
            {
                string s = ToText(value).Trim().ToUpperInvariant();
                return s == "Y" || s == "1" || s == "TRUE" || s == "T";
            }
            try
            {
                if (value is string) return Convert.ChangeType(((string)value).Replace(",", "").Trim(), target, CultureInfo.InvariantCulture);
                return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return nullable ? null : Activator.CreateInstance(target);
            }
        }

        public static void SetControls(object owner, List<EntityColumn> columns, System.Web.UI.Control root)
        {
            foreach (EntityColumn c in columns)
            {
                System.Web.UI.Control ctl = FindControlDeep(root, c.CtrlName);
                if (ctl != null) SetControlText(ctl, c.GetText(owner));
            }
        }

        /// <summary>Empties the columns in the entity and their controls.</summary>
        public static void ClearColumns(object owner, IEnumerable<EntityColumn> columns, System.Web.UI.Control root)
        {
            foreach (EntityColumn c in columns)
            {
                c.SetValue(owner, "");
                SetControlText(FindControlDeep(root, c.CtrlName), "");
            }
        }

        public static void GetControls(object owner, List<EntityColumn> columns, System.Web.UI.Control root)
        {
            foreach (EntityColumn c in columns)
            {
                string text = GetControlText(FindControlDeep(root, c.CtrlName));
                if (text != null) c.SetValue(owner, text);
            }
        }

        /// <summary>Required columns shown on the page must be filled, texts fit their length,
        /// numbers parse; the message of the first failure, or "". A column of a number kind that
        /// the table keeps as text (storesText) is checked as text: the program maps some text
        /// columns with a number kind (XLXSBJDYZZE_JGBID 'E0000001', XLXSBJDYZZ7_WHR).</summary>
        public static string Check(object owner, List<EntityColumn> columns, System.Web.UI.Control root, Func<EntityColumn, bool> storesText = null)
        {
            foreach (EntityColumn c in columns)
            {
                System.Web.UI.Control ctl = string.IsNullOrEmpty(c.CtrlName) ? null : FindControlDeep(root, c.CtrlName);
                if (ctl == null) continue;
                string v = c.GetText(owner);
                bool number = c.IsNumber && (storesText == null || !storesText(c));
                if (!c.IsAllowNull && v.Trim().Length == 0) return c.DbTitle + "--不允许为空！";
                if (!number && !c.IsDate && c.Length > 0 && v.TrimEnd().Length > c.Length) return c.DbTitle + "--长度不能超过" + c.Length + "！";
                // Only what the user types is checked as a number: a hidden field holds what the page put there.
                if (number && v.Trim().Length > 0 && !(ctl is HiddenField))
                {
                    decimal d;
                    if (!decimal.TryParse(v.Replace(",", "").Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out d)) return c.DbTitle + "--必须是数字！";
                }
            }
            return "";
        }

        /// <summary>Names of the ":name" parameters of a SQL text, outside string literals and "::" casts.</summary>
        public static List<string> ParamNames(string sql)
        {
            List<string> names = new List<string>();
            if (string.IsNullOrEmpty(sql)) return names;
            string noStrings = Regex.Replace(sql, "'([^']|'')*'", "''");
            foreach (Match m in Regex.Matches(noStrings, @"(?<![:\w]):([A-Za-z_][A-Za-z0-9_]*)"))
            {
                string n = m.Groups[1].Value;
                if (!names.Exists(x => string.Equals(x, n, StringComparison.OrdinalIgnoreCase))) names.Add(n);
            }
            return names;
        }

        /// <summary>Finds a control by id anywhere below root (the page, its master and their naming containers).</summary>
        public static System.Web.UI.Control FindControlDeep(System.Web.UI.Control root, string id)
        {
            if (root == null || string.IsNullOrEmpty(id)) return null;
            return FindById(root, id) ?? FindByCtrlName(root, id);
        }

        /// <summary>Enables or disables the controls the columns bind to.</summary>
        public static void SetEnabled(List<EntityColumn> columns, System.Web.UI.Control root, bool enabled)
        {
            foreach (EntityColumn c in columns)
            {
                System.Web.UI.WebControls.WebControl w = FindControlDeep(root, c.CtrlName) as System.Web.UI.WebControls.WebControl;
                if (w != null) w.Enabled = enabled;
            }
        }

        /// <summary>Gives the inputs below root (text, list and check boxes, outside grid rows) the
        /// enabling of the page's first state: the first call notes in state those enabled then,
        /// each later one enables them again, so a lock the page's rules set for one state is not
        /// kept in the next (the inputs the page disabled before its first state stay as they are).</summary>
        public static void EnableAsFirstState(System.Web.UI.StateBag state, System.Web.UI.Control root)
        {
            IEnumerable<System.Web.UI.WebControls.WebControl> inputs = Descendants<System.Web.UI.WebControls.WebControl>(root).Where(c => (c is TextBox || c is ListControl || c is CheckBox) && !(c.NamingContainer is IDataItemContainer));
            string first = state["__FirstStateEnabled"] as string;
            if (first == null) state["__FirstStateEnabled"] = "|" + string.Join("|", inputs.Where(c => c.Enabled).Select(c => c.UniqueID)) + "|";
            else foreach (System.Web.UI.WebControls.WebControl c in inputs) if (first.Contains("|" + c.UniqueID + "|")) c.Enabled = true;
        }

        /// <summary>The controls of type T anywhere below root, in page order.</summary>
        public static IEnumerable<T> Descendants<T>(System.Web.UI.Control root) where T : System.Web.UI.Control
        {
            foreach (System.Web.UI.Control c in root.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T inner in Descendants<T>(c)) yield return inner;
            }
        }

        private static System.Web.UI.Control FindById(System.Web.UI.Control root, string id)
        {
            System.Web.UI.Control c = root.FindControl(id);
            if (c != null) return c;
            foreach (System.Web.UI.Control child in root.Controls)
            {
                if (string.Equals(child.ID, id, StringComparison.Ordinal)) return child;
                c = FindById(child, id);
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>A control the page's code names otherwise than the entity or the named query
        /// does: the markup gives it the name they look for (CtrlName="txtCJBH").</summary>
        private static System.Web.UI.Control FindByCtrlName(System.Web.UI.Control root, string id)
        {
            foreach (System.Web.UI.Control child in root.Controls)
            {
                IAttributeAccessor a = child as IAttributeAccessor;
                if (a != null && string.Equals(a.GetAttribute("CtrlName"), id, StringComparison.Ordinal)) return child;
                System.Web.UI.Control c = FindByCtrlName(child, id);
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>Text a control holds (text boxes, labels, lists, check boxes, hidden fields).</summary>
        public static string GetControlText(System.Web.UI.Control c)
        {
            if (c == null) return null;
            if (c is CheckBox) return ((CheckBox)c).Checked ? "Y" : "N";
            if (c is ListControl)
            {
                ListControl l = (ListControl)c;
                // A checked list refilled by the page keeps its checked values (SelectedValue) until they are checked again.
                if ((l is ListBox || l is CheckBoxList) && !(l is BraraRia.N_CONTROL.gtCheckedDropDownList))
                    return string.Join(",", l.Items.Cast<ListItem>().Where(i => i.Selected).Select(i => i.Value).ToArray());
                return l.SelectedValue;
            }
            if (c is HiddenField) return ((HiddenField)c).Value;
            if (c is ITextControl) return ((ITextControl)c).Text;
            if (c is System.Web.UI.HtmlControls.HtmlInputControl) return ((System.Web.UI.HtmlControls.HtmlInputControl)c).Value;
            if (c is System.Web.UI.HtmlControls.HtmlTextArea) return ((System.Web.UI.HtmlControls.HtmlTextArea)c).Value;
            return null;
        }

        public static void SetControlText(System.Web.UI.Control c, string text)
        {
            text = text ?? "";
            if (c == null) return;
            if (c is CheckBox) { string s = text.Trim().ToUpperInvariant(); ((CheckBox)c).Checked = s == "Y" || s == "1" || s == "TRUE"; return; }
            if (c is ListControl)
            {
                ListControl l = (ListControl)c;
                // A combo not filled yet keeps the value until its items are there.
                if (l.Items.Count == 0 && (l is BraraRia.N_CONTROL.gtComboBox || l is BraraRia.N_CONTROL.gtCheckedDropDownList))
                {
                    l.SelectedValue = text;
                    return;
                }
                if (l is ListBox || l is CheckBoxList)
                {
                    HashSet<string> vals = new HashSet<string>(text.Split(',').Select(x => x.Trim()));
                    foreach (ListItem i in l.Items) i.Selected = vals.Contains(i.Value.Trim());
                    return;
                }
                l.ClearSelection();
                ListItem item = l.Items.Cast<ListItem>().FirstOrDefault(i => i.Value.Trim() == text.Trim());
                if (item != null) item.Selected = true;
                return;
            }
            if (c is HiddenField) { ((HiddenField)c).Value = text; return; }
            if (c is ITextControl) { ((ITextControl)c).Text = text; return; }
            if (c is System.Web.UI.HtmlControls.HtmlInputControl) { ((System.Web.UI.HtmlControls.HtmlInputControl)c).Value = text; return; }
            if (c is System.Web.UI.HtmlControls.HtmlTextArea) ((System.Web.UI.HtmlControls.HtmlTextArea)c).Value = text;
        }
    }

    /// <summary>An entity's parameter values by name: adding a name again replaces its value
    /// (a card reloads its record after a save with the same keys it loaded it with).</summary>
    public class TEntityParams : Dictionary<string, object>
    {
        public TEntityParams() : base(StringComparer.OrdinalIgnoreCase) { }

        public new void Add(string name, object value) { this[name] = value; }
    }

    /// <summary>Base of the table entities a card, list or query page works on.</summary>
    public class EntityManager
    {
        private TableMapAttribute _table;
        private List<EntityColumn> _columns;
        private TEntityParams _param = new TEntityParams();

        public EntityManager()
        {
            TableMapAttribute map = (TableMapAttribute)System.Attribute.GetCustomAttribute(GetType(), typeof(TableMapAttribute), true);
            _table = map != null ? map.Clone() : new TableMapAttribute();
        }

        /// <summary>This entity's own copy of its TableMap (pages replace QuerySelSql and the others).</summary>
        public TableMapAttribute EntityTable { get { return _table; } set { _table = value; } }

        /// <summary>Extra parameter values, bound before the column values.</summary>
        public TEntityParams Param { get { return _param; } }

        public List<EntityColumn> Columns
        {
            get
            {
                if (_columns == null) _columns = ReadColumns(GetType());
                return _columns;
            }
        }

        internal static List<EntityColumn> ReadColumns(Type type)
        {
            List<EntityColumn> list = new List<EntityColumn>();
            foreach (MemberInfo m in type.GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (!(m is PropertyInfo) && !(m is FieldInfo)) continue;
                foreach (ColumnMapAttribute a in m.GetCustomAttributes(typeof(ColumnMapAttribute), true))
                    list.Add(new EntityColumn { DbField = a.DbField, CtrlName = a.CtrlName, DbTitle = a.DbTitle, Type = a.Type, DefaultValue = a.DefaultValue, IsAllowNull = a.IsAllowNull, IsKey = a.IsKey, Length = a.Length, PrintVisible = a.PrintVisible, Member = m });
                foreach (DataMemberAttribute a in m.GetCustomAttributes(typeof(DataMemberAttribute), true))
                    list.Add(new EntityColumn { DbField = a.DbField, CtrlName = a.CtlName, DbTitle = a.DbTitle, Type = a.CtlType, DefaultValue = a.DefValue, IsAllowNull = a.IsNullable, IsKey = a.IsKey, Length = a.Len, PrintVisible = a.PrintVisible, Member = m });
            }
            return list;
        }

        /// <summary>The columns by DbField.</summary>
        public Dictionary<string, EntityColumn> EntityFields
        {
            get
            {
                Dictionary<string, EntityColumn> d = new Dictionary<string, EntityColumn>(StringComparer.OrdinalIgnoreCase);
                foreach (EntityColumn c in Columns) if (!d.ContainsKey(c.DbField)) d[c.DbField] = c;
                return d;
            }
        }

        /// <summary>Whether a list shows its record count (in the grid's footer).</summary>
        public bool ShowRecordCount { get; set; } = true;

        public EntityColumn ColumnByField(string dbField)
        {
            return Columns.FirstOrDefault(c => string.Equals(c.DbField, dbField, StringComparison.OrdinalIgnoreCase));
        }

        public TDatabase Database { get { return TContextDatabases.GetDatabase(string.IsNullOrEmpty(_table.DB) ? "DBERP" : _table.DB); } }

        /// <summary>Builds a statement from a SQL text, binding each ":name" from Param, else from the column named so.</summary>
        public virtual SqlBuilder BuildSql(TDatabase db, string sqlText)
        {
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add(sqlText);
            foreach (string name in EntityValues.ParamNames(sqlText))
            {
                object v;
                if (_param.TryGetValue(name, out v)) { sql.ParamByName(name).Value = v ?? DBNull.Value; continue; }
                EntityColumn col = ColumnByField(name);
                sql.ParamByName(name).Value = col != null ? col.ToParamValue(this) : DBNull.Value;
            }
            return sql;
        }

        /// <summary>The mapped columns of the entity's own table (no OLD_ copies, no columns of joined tables).</summary>
        private List<EntityColumn> TableColumns(TDatabase db) { return TableStatements.Columns(db, _table.DbTableName, Columns); }

        /// <summary>The column keeping a key as loaded: OLD_KEY, OLDKEY, or OLD and the key without its table prefix.</summary>
        private EntityColumn OldColumn(EntityColumn key)
        {
            string shortName = key.DbField.Substring(key.DbField.IndexOf('_') + 1);
            return Columns.FirstOrDefault(c => c != key && c.DbField.StartsWith("old", StringComparison.OrdinalIgnoreCase)
                && (string.Equals(c.DbField.Substring(3).TrimStart('_'), key.DbField, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(c.DbField.Substring(3).TrimStart('_'), shortName, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>The parameter an update or delete finds its row by, per key: the key as loaded
        /// where the card keeps it in OLD_ columns (so the key itself may be changed), else the key.</summary>
        private Func<EntityColumn, string> KeyParam(List<EntityColumn> keys)
        {
            bool loaded = keys.Any(k => { EntityColumn o = OldColumn(k); return o != null && o.GetText(this).Trim().Length > 0; });
            return k => { EntityColumn o = loaded ? OldColumn(k) : null; return o != null ? o.DbField : k.DbField; };
        }

        private static bool Given(string sql) { return !string.IsNullOrWhiteSpace(sql); }

        /// <summary>Fills the columns from the row EntitySelSql (by default the table's row with the
        /// key columns' values) returns; false when there is none.</summary>
        public virtual bool LoadEntity(TDatabase db)
        {
            string sqlText = _table.EntitySelSql;
            if (!Given(sqlText))
            {
                List<EntityColumn> cols = TableColumns(db);
                List<EntityColumn> keys = cols.Where(c => c.IsKey).ToList();
                if (keys.Count == 0) return false;
                sqlText = TableStatements.Select(_table.DbTableName, cols, keys, k => k.DbField);
            }
            DataSet ds = db.OpenDataSet(BuildSql(db, sqlText));
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return false;
            LoadFromRow(ds.Tables[0].Rows[0]);
            return true;
        }

        public void LoadFromRow(DataRow row)
        {
            foreach (EntityColumn c in Columns)
                if (row.Table.Columns.Contains(c.DbField)) c.SetValue(this, row[c.DbField]);
        }

        /// <summary>Sets every column to its default value (a new record).</summary>
        public virtual void ClearEntity()
        {
            foreach (EntityColumn c in Columns) c.SetValue(this, c.DefaultValue);
        }

        /// <summary>Shows each column in the control named by its CtrlName.</summary>
        public virtual void SetControlValues(System.Web.UI.Control root) { EntityValues.SetControls(this, Columns, root); }

        /// <summary>Reads each column back from its control.</summary>
        public virtual void GetControlValues(System.Web.UI.Control root) { EntityValues.GetControls(this, Columns, root); }

        /// <summary>Checks required columns and lengths; returns the message for the first failure, or "".</summary>
        public virtual string CheckData(System.Web.UI.Control root)
        {
            TDatabase db = Database;
            return EntityValues.Check(this, Columns, root, c =>
            {
                // An OLD_ copy (the loaded value an update finds its row by) is of its column's kind.
                string field = Regex.Replace(c.DbField, "^old_?", "", RegexOptions.IgnoreCase);
                string t = db.ColumnType(_table.DbTableName, field);
                return t != null && (t.StartsWith("character") || t == "text");
            });
        }

        /// <summary>Inserts the record: InsertSql, or the table's columns by default.</summary>
        public virtual int Insert(TDatabase db)
        {
            string sqlText = Given(_table.InsertSql) ? _table.InsertSql : TableStatements.Insert(_table.DbTableName, TableColumns(db));
            return db.ExecSQL(BuildSql(db, sqlText));
        }

        /// <summary>Updates the record: UpdateSql, or the table's columns by the key (as loaded).</summary>
        public virtual int Update(TDatabase db)
        {
            if (Given(_table.UpdateSql)) return db.ExecSQL(BuildSql(db, _table.UpdateSql));
            List<EntityColumn> cols = TableColumns(db);
            List<EntityColumn> keys = cols.Where(c => c.IsKey).ToList();
            if (keys.Count == 0) return 0;
            Func<EntityColumn, string> key = KeyParam(keys);
            return db.ExecSQL(BuildSql(db, TableStatements.Update(_table.DbTableName, cols.Where(c => !c.IsKey || key(c) != c.DbField), keys, key)));
        }

        /// <summary>Deletes the record: DeleteSql, or the table's row by the key (as loaded).</summary>
        public virtual int Delete(TDatabase db)
        {
            if (Given(_table.DeleteSql)) return db.ExecSQL(BuildSql(db, _table.DeleteSql));
            List<EntityColumn> keys = TableColumns(db).Where(c => c.IsKey).ToList();
            if (keys.Count == 0) return 0;
            return db.ExecSQL(BuildSql(db, TableStatements.Delete(_table.DbTableName, keys, KeyParam(keys))));
        }

        /// <summary>Narrows QuerySelSql by a query form's conditions: each filled condition whose
        /// name is or ends a column's DbField (…_NAME) adds "and DbField = :qc_NAME", before any order by.</summary>
        public void ApplyQueryConditions(TBaseNamedQuery query)
        {
            string sql = _table.QuerySelSql ?? "";
            System.Text.StringBuilder where = new System.Text.StringBuilder();
            foreach (TNamedQueryField f in query.Fields)
            {
                if (f.IsEmpty) continue;
                EntityColumn col = Columns.FirstOrDefault(c => (string.Equals(c.DbField, f.FieldName, StringComparison.OrdinalIgnoreCase)
                    || c.DbField.EndsWith("_" + f.FieldName, StringComparison.OrdinalIgnoreCase))
                    && !c.DbField.StartsWith("old", StringComparison.OrdinalIgnoreCase));
                if (col == null) continue;
                string p = "qc_" + f.FieldName;
                where.Append(" and ").Append(col.DbField).Append(" = :").Append(p);
                _param[p] = f.Value.Trim();
            }
            if (where.Length == 0) return;
            if (sql.IndexOf(" where ", StringComparison.OrdinalIgnoreCase) < 0) where.Replace(" and ", " where ", 0, 5);
            int order = sql.LastIndexOf(" order by ", StringComparison.OrdinalIgnoreCase);
            _table.QuerySelSql = order >= 0 ? sql.Substring(0, order) + where + sql.Substring(order) : sql + where;
        }

        /// <summary>The list's rows: QuerySelSql with Param (and the columns) bound.</summary>
        public virtual DataSet QueryDataSet(TDatabase db)
        {
            return db.OpenDataSet(BuildSql(db, _table.QuerySelSql));
        }

        /// <summary>Runs QuerySelSql and binds its rows to the grid.</summary>
        public virtual void GridDataBind(GridView grid, CMISproSession session)
        {
            DataSet ds = QueryDataSet(Database);
            DataTable t = ds != null && ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
            GridDataBind(grid, t, t.Rows.Count);
        }

        /// <summary>Binds rows the page fetched itself.</summary>
        public virtual void GridDataBind(GridView grid, DataTable table, int recordCount)
        {
            if (grid == null) return;
            if (grid.AllowPaging && grid.PageSize > 0 && grid.PageIndex * grid.PageSize >= Math.Max(recordCount, 1))
                grid.PageIndex = 0;
            grid.DataSource = table;
            if (ShowRecordCount && grid.ShowFooter)
            {
                GridViewRowEventHandler footer = null;
                footer = (s, ev) =>
                {
                    if (ev.Row.RowType != DataControlRowType.Footer || ev.Row.Cells.Count == 0) return;
                    ev.Row.Cells[0].Text = "共" + recordCount + "条";
                    grid.RowDataBound -= footer;
                };
                grid.RowDataBound += footer;
            }
            grid.DataBind();
        }
    }

    /// <summary>The statements of a table an entity's map gives none of, built from the table and
    /// its mapped columns (EntityManager and EntityObject).</summary>
    internal static class TableStatements
    {
        /// <summary>The mapped columns that are columns of the table, one per name: those the
        /// database knows the table has, else those named after it (TABLE_...).</summary>
        public static List<EntityColumn> Columns(TDatabase db, string table, IEnumerable<EntityColumn> columns)
        {
            if (string.IsNullOrEmpty(table)) return new List<EntityColumn>();
            ICollection<string> known = db.TableColumnNames(table);
            return columns.Where(c => known != null ? known.Contains(c.DbField.ToLowerInvariant()) : c.DbField.StartsWith(table + "_", StringComparison.OrdinalIgnoreCase))
                .GroupBy(c => c.DbField.ToUpperInvariant()).Select(g => g.First()).ToList();
        }

        /// <summary>" where KEY = :param and ..." (the callers write nothing without keys).</summary>
        private static string Where(List<EntityColumn> keys, Func<EntityColumn, string> param)
        {
            return " where " + string.Join(" and ", keys.Select(k => k.DbField + " = :" + param(k)).ToArray());
        }

        public static string Select(string table, List<EntityColumn> cols, List<EntityColumn> keys, Func<EntityColumn, string> param)
        {
            return "select " + string.Join(",", cols.Select(c => c.DbField).ToArray()) + " from " + table + Where(keys, param);
        }

        public static string Insert(string table, List<EntityColumn> cols)
        {
            return "insert into " + table + " (" + string.Join(",", cols.Select(c => c.DbField).ToArray()) + ") values ("
                + string.Join(",", cols.Select(c => ":" + c.DbField).ToArray()) + ")";
        }

        public static string Update(string table, IEnumerable<EntityColumn> set, List<EntityColumn> keys, Func<EntityColumn, string> param)
        {
            return "update " + table + " set " + string.Join(",", set.Select(c => c.DbField + " = :" + c.DbField).ToArray()) + Where(keys, param);
        }

        public static string Delete(string table, List<EntityColumn> keys, Func<EntityColumn, string> param)
        {
            return "delete from " + table + Where(keys, param);
        }
    }
}
