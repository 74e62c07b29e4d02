// Stand-in for the platform's field-bag entity (EntityObject): values kept by column name
// (GetField/SetField), DataMember attributes naming the columns and their controls, and the
// statements the entity builds itself (SetQuerySql, SetQuerySqlByKey, SetInsertSql,
// SetUpdateSql, SetDeleteSql) with hooks before and after each; a query's rows go to Entites.
// Also TreeEntityManager (an EntityManager listing a tree) and RequestNamedQuery.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_WORKFLOW;

namespace BraraRia.N_MODEL.Page
{
    public class EntityObject
    {
        private readonly Dictionary<string, object> _fields = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly EntityTypeAttribute _type;
        private List<EntityColumn> _columns;

        public EntityObject()
        {
            _type = (EntityTypeAttribute)System.Attribute.GetCustomAttribute(GetType(), typeof(EntityTypeAttribute), true) ?? new EntityTypeAttribute();
            Entites = new DataTable();
        }

        public EntityTypeAttribute EntityType { get { return _type; } }

        /// <summary>The rows the last query gave.</summary>
        public DataTable Entites { get; set; }

        /// <summary>"Y" while the bill is a new one (its details are new rows too).</summary>
        public string NewRecord { get; set; } = "N";

        public List<EntityColumn> Columns
        {
            get { return _columns ?? (_columns = EntityManager.ReadColumns(GetType())); }
        }

        public TDatabase Database { get { return TContextDatabases.GetDatabase(string.IsNullOrEmpty(_type.Db) ? "DBERP" : _type.Db); } }

        /// <summary>The value of a column ("" when unset, never null).</summary>
        public object GetField(string name)
        {
            object v;
            return _fields.TryGetValue(name, out v) && v != null && v != DBNull.Value ? v : "";
        }

        public void SetField(string name, object value) { _fields[name] = value; }

        /// <summary>The row of Entites the entity's values are read from: setting it takes that
        /// row's columns into the fields (a detail list is checked row by row this way).</summary>
        public int ActIndex
        {
            get { return _actIndex; }
            set
            {
                _actIndex = value;
                if (value < 0 || Entites == null || value >= Entites.Rows.Count) return;
                DataRow row = Entites.Rows[value];
                if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached) return;
                foreach (DataColumn dc in Entites.Columns)
                    SetField(dc.ColumnName, row[dc] is string ? ((string)row[dc]).TrimEnd() : row[dc]);
            }
        }
        private int _actIndex = -1;

        public void ClearFields()
        {
            _fields.Clear();
            foreach (EntityColumn c in Columns) c.SetValue(this, c.DefaultValue);
        }

        public virtual SqlBuilder SetQuerySql() { return new SqlBuilder(Database); }
        public virtual SqlBuilder SetQuerySqlByKey() { return new SqlBuilder(Database); }
        public virtual SqlBuilder SetInsertSql() { return new SqlBuilder(Database); }
        public virtual SqlBuilder SetUpdateSql() { return new SqlBuilder(Database); }
        public virtual SqlBuilder SetDeleteSql() { return new SqlBuilder(Database); }

        /// <summary>Hooks around the statements; false from a hook before a statement skips it.</summary>
        public virtual bool Querying(SqlBuilder sql) { return true; }
        public virtual bool Queried(SqlBuilder sql) { return true; }
        public virtual bool QueryingByKey(SqlBuilder sql) { return true; }
        public virtual bool QueriedByKey(SqlBuilder SQL) { return true; }
        public virtual bool Inserting(SqlBuilder sql) { return true; }
        public virtual bool Inserted(SqlBuilder sql) { return true; }
        public virtual bool Updating(SqlBuilder sql) { return true; }
        public virtual bool Updated(SqlBuilder SQL) { return true; }
        public virtual bool Deleting(SqlBuilder sql) { return true; }
        public virtual bool Deleted(SqlBuilder sql) { return true; }

        /// <summary>Binds each ":name" of the statement that has no value yet from the column named so.</summary>
        protected void BindColumns(SqlBuilder sql)
        {
            foreach (string name in EntityValues.ParamNames(sql.ToString()))
            {
                if (sql.Params.Find(name) != null) continue;
                EntityColumn c = Columns.FirstOrDefault(x => string.Equals(x.DbField, name, StringComparison.OrdinalIgnoreCase));
                if (c != null) sql.ParamByName(name).Value = c.ToParamValue(this);
            }
        }

        private List<EntityColumn> TableColumns(TDatabase db) { return TableStatements.Columns(db, _type.Table, Columns); }

        /// <summary>Runs SetQuerySql into Entites.</summary>
        public virtual DataTable Query()
        {
            SqlBuilder sql = SetQuerySql();
            if (!Querying(sql)) return Entites;
            if (sql.ToString().Trim().Length == 0) return Entites;
            BindColumns(sql);
            DataSet ds = Database.OpenDataSet(sql);
            Entites = ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
            Queried(sql);
            return Entites;
        }

        /// <summary>Loads the record SetQuerySqlByKey finds (default: the table's row with the key
        /// columns' values); false when there is none.</summary>
        public virtual bool QueryByKey()
        {
            SqlBuilder sql = SetQuerySqlByKey();
            if (sql.ToString().Trim().Length == 0)
            {
                List<EntityColumn> cols = TableColumns(Database);
                List<EntityColumn> keys = cols.Where(c => c.IsKey).ToList();
                if (keys.Count == 0) return false;
                sql.Add(TableStatements.Select(_type.Table, cols, keys, k => k.DbField));
            }
            if (!QueryingByKey(sql)) return false;
            BindColumns(sql);
            DataSet ds = Database.OpenDataSet(sql);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) return false;
            DataRow row = ds.Tables[0].Rows[0];
            foreach (DataColumn dc in row.Table.Columns) SetField(dc.ColumnName, row[dc] is string ? ((string)row[dc]).TrimEnd() : row[dc]);
            return QueriedByKey(sql);
        }

        private int Run(TDatabase db, SqlBuilder sql, Func<SqlBuilder, bool> before, Func<SqlBuilder, bool> after)
        {
            if (!before(sql)) return 0;
            BindColumns(sql);
            sql.Database = db;
            int n = db.ExecSQL(sql);
            after(sql);
            return n;
        }

        /// <summary>Inserts the record: SetInsertSql, or the table's columns by default.</summary>
        public virtual int Insert(TDatabase db)
        {
            SqlBuilder sql = SetInsertSql();
            if (sql.ToString().Trim().Length == 0)
            {
                sql.Add(TableStatements.Insert(_type.Table, TableColumns(db)));
            }
            return Run(db, sql, Inserting, Inserted);
        }

        /// <summary>Updates the record: SetUpdateSql, or the table's non-key columns by the key columns.</summary>
        public virtual int Update(TDatabase db)
        {
            SqlBuilder sql = SetUpdateSql();
            if (sql.ToString().Trim().Length == 0)
            {
                List<EntityColumn> cols = TableColumns(db);
                List<EntityColumn> keys = cols.Where(c => c.IsKey).ToList();
                if (keys.Count == 0) return 0;
                sql.Add(TableStatements.Update(_type.Table, cols.Where(c => !c.IsKey), keys, k => k.DbField));
            }
            return Run(db, sql, Updating, Updated);
        }

        /// <summary>Deletes the record: SetDeleteSql, or the table's row by the key columns.</summary>
        public virtual int Delete(TDatabase db)
        {
            SqlBuilder sql = SetDeleteSql();
            if (sql.ToString().Trim().Length == 0)
            {
                List<EntityColumn> keys = TableColumns(db).Where(c => c.IsKey).ToList();
                if (keys.Count == 0) return 0;
                sql.Add(TableStatements.Delete(_type.Table, keys, k => k.DbField));
            }
            return Run(db, sql, Deleting, Deleted);
        }

        /// <summary>Shows a message on the page that is running.</summary>
        public void ShowMessage(string message)
        {
            PageBase page = System.Web.HttpContext.Current == null ? null : System.Web.HttpContext.Current.Handler as PageBase;
            if (page != null) page.ShowMessage(message);
        }

        /// <summary>The workflow of the entity's bill.</summary>
        protected TWorkflow _CurWorkFlow = new TWorkflow(CMISproSessionManager.GetCurrentSession(), null);

        /// <summary>Whether the record may be edited or submitted by the current user.</summary>
        public virtual bool CanEdit() { return true; }
        public virtual bool CanSubmit() { return true; }

        /// <summary>Workflow hooks: after an action on the record, and the values of workflow parameters.</summary>
        public virtual void WFAfterAction(TWorkflow Sender, TWFAction Action, bool ActionIsDone) { }
        public virtual void WFOnGetParam(TWorkflow Sender, string ParamName, ref string Value, ref bool Succeess) { }
        public virtual void WFOnGetParamName(ref List<string> ParamList) { }

        public virtual void SetControlValues(System.Web.UI.Control root) { EntityValues.SetControls(this, Columns, root); }
        public virtual void GetControlValues(System.Web.UI.Control root) { EntityValues.GetControls(this, Columns, root); }
        public virtual string CheckData(System.Web.UI.Control root) { return EntityValues.Check(this, Columns, root); }
    }

    /// <summary>An EntityManager listing a tree: TreeQuerySelSql gives the nodes.</summary>
    public class TreeEntityManager : EntityManager
    {
        public string TreeQuerySelSql
        {
            get { return EntityTable.TreeQuerySelSql; }
            set { EntityTable.TreeQuerySelSql = value; }
        }

        /// <summary>The tree's nodes: TreeQuerySelSql with Param bound.</summary>
        public DataSet TreeDataSet(TDatabase db)
        {
            return db.OpenDataSet(BuildSql(db, EntityTable.TreeQuerySelSql));
        }
    }

    /// <summary>Conditions of the material usage request lists: todo or done (SW), awaiter, step,
    /// quotation and the request date range.</summary>
    public class RequestNamedQuery : TBaseNamedQuery
    {
        public RequestNamedQuery()
        {
            AddFieldDefs("SW", "待办/已办");
            AddFieldDefs("WFAWAITER", "待处理人");
            AddFieldDefs("WPID", "流程节点");
            AddFieldDefs("BJDID", "报价单号");
            AddFieldDefs("SQRQS", "申请日期始");
            AddFieldDefs("SQRQZ", "申请日期止");
        }
    }
}
