// Stand-in for the platform's other page bases of the page model: the bill (BDOBillBase: a
// header EntityObject shown in the card's controls, its detail lists in grids), the operation
// page (OperationBase: lists EntityObjects into grids, OK runs the operation), the help page
// (HelpBase) and the tree list (TreeGridBase).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_WORKFLOW;

namespace BraraRia.N_MODEL.Page
{
    /// <summary>A detail list of a page: the entity whose query rows the grid shows.</summary>
    public class ListSet
    {
        public ListSet(string pagerId, object filter, System.Web.UI.Control grid, EntityObject entity, System.Web.UI.Control updatePanel = null)
        {
            PagerId = pagerId;
            Filter = filter;
            Grid = grid;
            Entity = entity;
            UpdatePanel = updatePanel;
        }

        public string PagerId { get; private set; }
        public object Filter { get; private set; }
        public System.Web.UI.Control Grid { get; private set; }
        public EntityObject Entity { get; private set; }
        public System.Web.UI.Control UpdatePanel { get; private set; }

        /// <summary>Queries the entity and binds its rows to the grid.</summary>
        public void Bind()
        {
            DataTable t = Entity.Query();
            BaseDataBoundControl b = Grid as BaseDataBoundControl;
            if (b == null) return;
            b.DataSource = t;
            b.DataBind();
        }
    }

    /// <summary>What the pages with detail lists share.</summary>
    public class ListSetPage : PageBase
    {
        private readonly List<ListSet> _lists = new List<ListSet>();
        private readonly Dictionary<int, ListSet> _map = new Dictionary<int, ListSet>();

        public List<ListSet> ListSets { get { return _lists; } }

        /// <summary>The page's lists by the order they were added.</summary>
        public Dictionary<int, ListSet> CurListSetMap { get { return _map; } }

        /// <summary>The tab control holding the lists.</summary>
        public System.Web.UI.Control Tabs { get; set; }

        /// <summary>Rows a list shows per page (0: the grid's own setting).</summary>
        public int CustomPageSize { get; set; }

        public void AddListSetMap(ListSet set)
        {
            _map[_lists.Count] = set;
            _lists.Add(set);
            // Lists on several tabs: a tab's list is queried when the tab is shown.
            gtPageControl tabs = Tabs as gtPageControl;
            if (tabs != null && _lists.Select(TabOf).Where(i => i >= 0).Distinct().Count() > 1)
            {
                tabs.AutoPostBack = true;
                tabs.ActiveTabChanged -= Tabs_ActiveTabChanged;
                tabs.ActiveTabChanged += Tabs_ActiveTabChanged;
            }
            GridView g = set.Grid as GridView;
            if (g != null)
            {
                g.RowDataBound -= Grid_RowDataBound;
                g.RowDataBound += Grid_RowDataBound;
            }
            gtAjaxGridView a = set.Grid as gtAjaxGridView;
            // The grid offers its header menu where the page handles it.
            if (a != null && (Overrides("Grid_BeforeHeaderMenuClick", typeof(ListSetPage)) || Overrides("Grid_OnHeaderMenuClick", typeof(ListSetPage))))
            {
                a.HeaderMenuClick -= Grid_HeaderMenuClick;
                a.HeaderMenuClick += Grid_HeaderMenuClick;
            }
        }

        private void Grid_HeaderMenuClick(object sender, AjaxGridViewMenuClickEventArgs e)
        {
            if (Grid_BeforeHeaderMenuClick(sender, e)) Grid_OnHeaderMenuClick(sender, e);
        }

        /// <summary>A grid's header menu was clicked: the check, then the page's handling.</summary>
        protected virtual bool Grid_BeforeHeaderMenuClick(object sender, AjaxGridViewMenuClickEventArgs e) { return true; }
        protected virtual void Grid_OnHeaderMenuClick(object sender, AjaxGridViewMenuClickEventArgs e) { }

        /// <summary>The index of the tab of Tabs a list lies on (its PagerId), -1 when none.</summary>
        private int TabOf(ListSet set)
        {
            gtPageControl tabs = Tabs as gtPageControl;
            if (tabs == null || string.IsNullOrEmpty(set.PagerId)) return -1;
            return tabs.Controls.OfType<gtPagePanel>().ToList().FindIndex(p => p.ID == set.PagerId);
        }

        /// <summary>Whether the page's lists lie on several tabs and this one is not on the tab shown.</summary>
        private bool OnHiddenTab(ListSet set)
        {
            gtPageControl tabs = Tabs as gtPageControl;
            int tab = TabOf(set);
            return tabs != null && tabs.AutoPostBack && tab >= 0 && tab != tabs.ActiveTabIndex;
        }

        /// <summary>A tab was chosen: the page's check (else the tab stays), its handling, then the tab's list.</summary>
        private void Tabs_ActiveTabChanged(object sender, EventArgs e)
        {
            gtPageControl tabs = (gtPageControl)sender;
            int chosen = tabs.ActiveTabIndex;
            tabs.ActiveTabIndex = tabs.PreviousTabIndex;
            if (!ActiveTabChanging()) return;
            tabs.ActiveTabIndex = chosen;
            ActiveTabChanged();
            TabListBind();
        }

        /// <summary>Lists the rows of the tab shown.</summary>
        protected virtual void TabListBind() { GridDataBind(); }

        /// <summary>Lists every detail entity into its grid (where the lists lie on several tabs, the shown tab's).</summary>
        protected virtual void GridDataBind()
        {
            foreach (ListSet s in _lists)
            {
                if (OnHiddenTab(s)) continue;
                GridView g = s.Grid as GridView;
                if (g != null && CustomPageSize > 0) { g.AllowPaging = true; g.PageSize = CustomPageSize; }
                s.Bind();
            }
        }

        protected virtual void Grid_RowDataBound(object sender, GridViewRowEventArgs e) { }
    }

    /// <summary>A bill: the header entity in the card's controls, its detail lists in grids,
    /// saved and deleted with the pages' hooks in the card's order.</summary>
    public class BDOBillBase : ListSetPage
    {
        public EntityObject CurEntity { get; set; }

        /// <summary>The bill's state: new, copy, edit, browse or search (kept over postbacks).</summary>
        public TControlState ControlState
        {
            get
            {
                object v = ViewState["__ControlState"];
                if (v != null) return (TControlState)v;
                TPageCallAction a = PageParam.CallAction;
                if (a == TPageCallAction.Add) return Request.QueryString["Copy"] == "Y" ? TControlState.Copy : TControlState.Add;
                if (a == TPageCallAction.TransitReport) return TControlState.Copy;
                if (a == TPageCallAction.View) return TControlState.Browse;
                if (a == TPageCallAction.Query) return TControlState.Query;
                return TControlState.Edit;
            }
            set { ViewState["__ControlState"] = value; }
        }

        public bool IsNewBill { get { return ControlState == TControlState.Add || ControlState == TControlState.Copy; } }

        /// <summary>Whether the detail grids keep the rows the user deleted (marked "D") after the
        /// bill is saved; when false a save drops them from the grids.</summary>
        public bool KeepDeletedRows { get; set; }

        public override void InitPage()
        {
            base.InitPage();
            MasterBase m = CurMaster;
            if (m != null)
            {
                m.OnStandardSave -= Master_SaveClick; m.OnStandardSave += Master_SaveClick;
                m.OnStandardDelete -= Master_DeleteClick; m.OnStandardDelete += Master_DeleteClick;
                m.OnStandardNew -= Master_NewClick; m.OnStandardNew += Master_NewClick;
                m.OnStandardCopy -= Master_CopyClick; m.OnStandardCopy += Master_CopyClick;
                m.OnStandardCancel -= Master_BackClick; m.OnStandardCancel += Master_BackClick;
                m.OnStandardBack -= Master_BackClick; m.OnStandardBack += Master_BackClick;
                m.OnStandardRefresh -= Master_RefreshClick; m.OnStandardRefresh += Master_RefreshClick;
            }
            InitQueryString();
            if (!IsPostBack)
            {
                string r = ReturnUrl;
                ControlState = ControlState;
                if (ControlState == TControlState.Add) OnNewRecorder();
                else
                {
                    LoadRecord();
                    if (ControlState == TControlState.Copy) OnCopyRecorder();
                }
                AskCanEdit();
                // The combos are filled for the record shown: the pages' SetComboxItems read the
                // values OnNewRecorder/LoadRecord set (a view keeps only the current value).
                SetComboxItems();
            }
            // A postback runs the page's rules again for the state going on (its inputs are not
            // set back to the first state's, as when a state begins).
            midState = IsPostBack;
            SetControlState();
            midState = false;
        }

        private bool midState;


        /// <summary>Takes the values handed in the URL into the header's columns of the same name.</summary>
        protected void TakeKeysFromParams()
        {
            if (CurEntity == null) return;
            foreach (string k in PageParam.Names)
            {
                EntityColumn c = CurEntity.Columns.Find(x => string.Equals(x.DbField, k, StringComparison.OrdinalIgnoreCase));
                if (c != null) c.SetValue(CurEntity, PageParam.GetString(k));
            }
        }

        /// <summary>Loads the bill the URL's keys name (on a postback: the keys its controls hold,
        /// e.g. a copy's new number once saved), shows it and lists its details.</summary>
        protected virtual void LoadRecord()
        {
            if (CurEntity == null) return;
            TakeKeysFromParams();
            if (IsPostBack)
                foreach (EntityColumn c in CurEntity.Columns.Where(x => x.IsKey))
                {
                    string v = EntityValues.GetControlText(EntityValues.FindControlDeep(this, c.CtrlName));
                    if (!string.IsNullOrEmpty(v) && v.Trim().Length > 0) c.SetValue(CurEntity, v.Trim());
                }
            if (!CurEntity.QueryByKey()) { OnNullRecorder(); return; }
            CurEntity.SetControlValues(this);
            SetValueBoxes();
            LoadWorkflowState();
            GridDataBind();
        }

        /// <summary>Besides the header's own controls, a bill's load fills the boxes named "txt" and
        /// a column's name after the table's prefix that no column maps: the value box of a column
        /// shown in another control (txtFKQXNR beside cbxFKQXNR) and, for a workflow bill
        /// (EntityType IsWf), those of its row's workflow columns (txtWFID, txtWPID, ...).</summary>
        private void SetValueBoxes()
        {
            string table = CurEntity.EntityType.Table ?? "";
            if (table == "") return;
            Func<string, System.Web.UI.Control> box = n =>
            {
                System.Web.UI.Control c = EntityValues.FindControlDeep(this, "txt" + n);
                return c != null && !CurEntity.Columns.Any(x => string.Equals(x.CtrlName, "txt" + n, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(x.CtrlName, c.ID, StringComparison.OrdinalIgnoreCase)) ? c : null;
            };
            foreach (EntityColumn c in CurEntity.Columns.Where(x => x.DbField.StartsWith(table + "_", StringComparison.OrdinalIgnoreCase)))
            {
                System.Web.UI.Control b = box(c.DbField.Substring(table.Length + 1));
                if (b != null) EntityValues.SetControlText(b, c.GetText(CurEntity));
            }
            if (CurEntity.EntityType.IsWf)
                foreach (string n in WorkflowFields)
                {
                    System.Web.UI.Control b = box(n);
                    if (b != null) EntityValues.SetControlText(b, StoredBillValue(CurEntity.Database, table, CurEntity, CurEntity.Columns, n));
                }
        }

        protected virtual void OnNullRecorder() { ShowMessage("记录不存在或已被删除！"); }

        private bool _reportRecord;

        /// <summary>The print takes the bill's record and its detail lists.</summary>
        protected override void ReportRecordSetAdd() { _reportRecord = true; }

        /// <summary>The bill as stored (its keys from the page's query) as one row of its printable
        /// columns, then each detail list's rows under its grid's column titles.</summary>
        protected override void ReportRecordSetQuery()
        {
            if (!_reportRecord || CurEntity == null) return;
            InitQueryString();
            CurEntity.GetControlValues(this);
            if (!CurEntity.QueryByKey()) return;
            DataTable head = new DataTable(CurEntity.EntityType.Table);
            List<EntityColumn> cols = CurEntity.Columns.Where(c => c.PrintVisible && !string.IsNullOrEmpty(c.DbTitle) && !head.Columns.Contains(c.DbField)).ToList();
            foreach (EntityColumn c in cols) head.Columns.Add(c.DbField).Caption = c.DbTitle;
            head.Rows.Add(cols.Select(c => (object)c.GetText(CurEntity)).ToArray());
            DataSet ds = new DataSet();
            ds.Tables.Add(head);
            AddUserReportDataSet(CurEntity.EntityType.Table, ds);
            foreach (ListSet set in ListSets)
            {
                if (set.Entity == null) continue;
                DataTable rows = set.Entity.Query().Copy();
                GridView g = set.Grid as GridView;
                if (g != null)
                {
                    List<DataColumn> named = new List<DataColumn>();
                    foreach (BoundField f in g.Columns.OfType<BoundField>())
                        if (rows.Columns.Contains(f.DataField) && !string.IsNullOrEmpty(f.HeaderText)) { rows.Columns[f.DataField].Caption = f.HeaderText; named.Add(rows.Columns[f.DataField]); }
                    // A field no column of the list names is not printed.
                    foreach (DataColumn c in rows.Columns.Cast<DataColumn>().Except(named).ToList()) rows.Columns.Remove(c);
                }
                DataSet lines = new DataSet();
                lines.Tables.Add(rows);
                AddUserReportDataSet(set.Entity.EntityType.Table ?? "", lines);
            }
        }

        /// <summary>The bill's own workflow instance (its …_WFINST column), else WorkFlowInst.</summary>
        protected override double BillWorkFlowInst()
        {
            if (CurEntity != null)
            {
                CurEntity.GetControlValues(this);
                EntityColumn c = CurEntity.Columns.Find(x => x.DbField.EndsWith("_WFINST", StringComparison.OrdinalIgnoreCase));
                double inst;
                if (c != null && double.TryParse(c.GetText(CurEntity), out inst) && inst != 0) return inst;
                // A workflow bill (EntityType IsWf) keeps its instance in its table's _WFINST column.
                inst = StoredWorkFlowInst(CurEntity.Database, CurEntity.EntityType.IsWf ? CurEntity.EntityType.Table : "", CurEntity, CurEntity.Columns);
                if (inst != 0) return inst;
            }
            return WorkFlowInst;
        }

        protected override string BillMaker()
        {
            return CurEntity == null ? "" : StoredBillValue(CurEntity.Database, CurEntity.EntityType.IsWf ? CurEntity.EntityType.Table : "", CurEntity, CurEntity.Columns, "SQRGH");
        }

        /// <summary>The key columns of a workflow bill (EntityType IsWf) of its own table; null for
        /// another bill or one without keys.</summary>
        private List<EntityColumn> BillKeys()
        {
            if (CurEntity == null || !CurEntity.EntityType.IsWf || string.IsNullOrEmpty(CurEntity.EntityType.Table)) return null;
            string prefix = CurEntity.EntityType.Table + "_";
            List<EntityColumn> keys = CurEntity.Columns.Where(c => c.IsKey && c.DbField.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                .GroupBy(c => c.DbField.ToUpperInvariant()).Select(g => g.First()).ToList();
            return keys.Count == 0 ? null : keys;
        }

        /// <summary>The workflow columns (WFID, WFINST, WPID, WFAWAITER, WFHANDLER, ACTNAME) the
        /// bill's table has, by their names after the table prefix.</summary>
        private List<string> WorkflowColumns(DataTable shape)
        {
            return WorkflowFields
                .Where(n => shape.Columns.Contains(CurEntity.EntityType.Table + "_" + n)).ToList();
        }

        private DataTable WorkflowShape(TDatabase db)
        {
            return db.OpenDataSet(new SqlBuilder(db) { Text = "select * from " + CurEntity.EntityType.Table + " where 1=0" }).Tables[0];
        }

        /// <summary>A workflow bill (EntityType IsWf) records where its workflow stands in its own
        /// row: the instance, step, awaiters, handlers and last action go to its table's workflow
        /// columns after each action, in the action's transaction (lists filter bills by them).</summary>
        protected override void AfterWorkflowAction(TWorkflow Sender, TWFAction Action)
        {
            // The bill's entity hears of the action too (an entity names a submit Send).
            if (CurEntity != null) { CurEntity.GetControlValues(this); CurEntity.WFAfterAction(Sender, Sender.NamedFor(Action, TWFAction.Send, TWFAction.Back), true); }
            List<EntityColumn> keys = BillKeys();
            if (keys == null) return;
            DataTable shape = WorkflowShape(Sender.dbe);
            List<string> cols = WorkflowColumns(shape);
            if (cols.Count == 0) return;
            string table = CurEntity.EntityType.Table;
            SqlBuilder sql = new SqlBuilder(Sender.dbe);
            sql.Add("update " + table + " set " + string.Join(", ", cols.Select(n => table + "_" + n + " = :p" + n).ToArray())
                + " where " + string.Join(" and ", keys.Select(k => k.DbField + " = :" + k.DbField).ToArray()));
            Dictionary<string, object> values = WorkflowValues(Sender, Action);
            // A text column (an instance kept as varchar) takes the value as text.
            foreach (string n in cols)
                sql.ParamByName("p" + n).Value = shape.Columns[table + "_" + n].DataType == typeof(string) ? Convert.ToString(values[n]) : values[n];
            foreach (EntityColumn k in keys) sql.ParamByName(k.DbField).Value = k.GetText(CurEntity);
            Sender.dbe.ExecSQL(sql);
        }

        /// <summary>After the page's checks, the bill's entity (with the card's values: its keys and
        /// workflow columns) may refuse a submit, showing its own message.</summary>
        protected override bool CanSubmit()
        {
            if (!base.CanSubmit()) return false;
            if (CurEntity == null) return true;
            CurEntity.GetControlValues(this);
            return CurEntity.CanSubmit();
        }

        /// <summary>A workflow action that went through shows the bill again as stored (its new step).</summary>
        protected override bool RunWorkflow(TWFAction action)
        {
            if (!base.RunWorkflow(action)) return false;
            RefreshForm();
            return true;
        }

        /// <summary>Shows the bill again as stored.</summary>
        public override void RefreshForm()
        {
            if (IsNewBill) { OnNewRecorder(); SetControlState(); return; }
            LoadRecord();
            AskCanEdit();
            SetControlState();
        }

        /// <summary>A stored bill shown may be changed only as the page's and its entity's CanEdit allow (a new
        /// one always); one they refuse shows as viewed, whatever the bill was opened to do, so the page's
        /// rules for editing do not apply.</summary>
        private void AskCanEdit()
        {
            if (CurMaster == null) return;
            CurMaster.CanEdit = IsNewBill || (CanEdit() && (CurEntity == null || CurEntity.CanEdit()));
            if (!CurMaster.CanEdit) ControlState = TControlState.Browse;
        }

        protected virtual void OnNewRecorder()
        {
            if (CurEntity == null) return;
            CurEntity.ClearFields();
            CurEntity.NewRecord = "Y";
            TakeKeysFromParams();
            CurEntity.SetControlValues(this);
        }

        /// <summary>A copy is a new bill: it is saved as a new one, and its key columns are cleared
        /// (in the entity and their controls) so the page numbers it anew when it is saved.</summary>
        protected virtual void OnCopyRecorder()
        {
            if (CurEntity == null) return;
            CurEntity.NewRecord = "Y";
            ClearKeys();
        }

        private void ClearKeys()
        {
            EntityValues.ClearColumns(CurEntity, CurEntity.Columns.Where(x => x.IsKey), this);
        }

        /// <summary>Browsing leaves the header read-only and hides save; a new or edited bill starts
        /// from its header enabled and its other inputs as in the page's first state (a lock the page
        /// set for another state is not kept), then the page's rules.</summary>
        protected override void SetControlState()
        {
            if (CurMaster == null) return;
            bool browse = ControlState == TControlState.Browse || !CurMaster.CanEdit;
            CurMaster.ClearStateHidden();
            if (browse) CurMaster.HideForState("Save");
            if (IsNewBill) { CurMaster.HideForState("Delete"); CurMaster.HideForState("Workflow"); CurMaster.HideForState("Attach"); }
            if (!midState) EntityValues.EnableAsFirstState(ViewState, this);
            if (CurEntity != null) EntityValues.SetEnabled(CurEntity.Columns, this, !browse);
        }

        protected virtual bool Master_BeforeSaveAction(object sender, EventArgs e) { return true; }
        protected virtual void BeforeSave(TDatabase db, ref bool ActionIsDone) { ActionIsDone = true; }
        protected virtual void AfterSave(TDatabase db, ref bool ActionIsDone) { ActionIsDone = true; }
        protected virtual bool Master_AfterSaveAction(object sender, EventArgs e) { ShowMessage("保存成功！"); return true; }
        protected virtual bool Master_BeforeDeleteAction(object sender, EventArgs e) { return true; }
        protected virtual void BeforeDelete(TDatabase db, ref bool ActionIsDone) { ActionIsDone = true; }
        protected virtual void AfterDelete(TDatabase db, ref bool ActionIsDone) { }
        protected virtual bool Master_AfterDeleteAction(object sender, EventArgs e) { GoBack(); return true; }

        /// <summary>Save: controls into the header, checks, then in one transaction BeforeSave,
        /// insert or update, AfterSave; the bill becomes an edited one and its details are listed again.</summary>
        protected virtual bool SaveRecord(object sender, EventArgs e)
        {
            if (CurEntity == null) return false;
            if (!Master_BeforeSaveAction(sender, e)) return false;
            CurEntity.GetControlValues(this);
            string msg = CurEntity.CheckData(this);
            if (msg.Length > 0) { ShowMessage(msg); return false; }
            if (!DataLogicValid()) return false;
            TDatabase db = CurEntity.Database;
            bool insert = IsNewBill;
            db.BeginTrans();
            try
            {
                bool done = false;
                BeforeSave(db, ref done);
                if (!done) { db.RollbackTrans(); return false; }
                if (insert) CurEntity.Insert(db); else CurEntity.Update(db);
                // A new workflow bill starts as a draft at its workflow's first step, awaiting its
                // maker, and records it in its row as after any action.
                if (insert && WorkFlowId != "" && BillKeys() != null) StartWorkflow();
                SaveDetailRows(db);
                done = true;
                AfterSave(db, ref done);
                if (!done) { db.RollbackTrans(); return false; }
                db.CommitTrans();
            }
            catch (Exception ex)
            {
                db.RollbackTrans();
                ShowMessage("保存失败：" + ex.Message);
                return false;
            }
            ControlState = TControlState.Edit;
            CurEntity.NewRecord = "N";
            if (!KeepDeletedRows)
                foreach (ListSet set in ListSets)
                {
                    gtAjaxGridView g = set.Grid as gtAjaxGridView;
                    if (g != null) g.AcceptChanges();
                }
            SetControlState();
            GridDataBind();
            return Master_AfterSaveAction(sender, e);
        }

        private void Master_SaveClick(object sender, EventArgs e) { SaveRecord(sender, e); }

        /// <summary>Writes the rows the user appended (A), edited (E) or deleted (D) in each detail
        /// grid into its entity's table: the grid's fields that are columns of that table, the link
        /// to the bill (the detail column named like the bill's key) from the bill, a line number
        /// key left blank (or 0) numbered after the bill's last line. An edited row is found by its key
        /// as loaded (the grid's OLD_ field where it has one).</summary>
        protected void SaveDetailRows(TDatabase db)
        {
            foreach (ListSet set in ListSets)
            {
                gtAjaxGridView grid = set.Grid as gtAjaxGridView;
                string table = set.Entity == null || set.Entity.EntityType == null ? null : set.Entity.EntityType.Table;
                // A detail list of the bill's own table (its row shown as lines) is the page's to write.
                if (grid == null || string.IsNullOrEmpty(table) || string.Equals(table, CurEntity.EntityType.Table, StringComparison.OrdinalIgnoreCase)) continue;
                List<gtAjaxGridViewRow> rows = grid.NewRows.Where(r => r.Attributes["EditAction"] == "A" || r.Attributes["EditAction"] == "E" || r.Attributes["EditAction"] == "D").ToList();
                if (rows.Count == 0) continue;

                SqlBuilder keySql = new SqlBuilder(db) { Text = "select a.attname from pg_index i join pg_attribute a on a.attrelid = i.indrelid and a.attnum = any(i.indkey) where i.indisprimary and i.indrelid = to_regclass(:pTable)" };
                keySql.ParamByName("pTable").Value = table.ToLowerInvariant();
                List<string> keys = db.OpenDataSet(keySql).Tables[0].Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
                if (keys.Count == 0) continue;
                DataTable shape = db.OpenDataSet(new SqlBuilder(db) { Text = "select * from " + table + " where 1=0" }).Tables[0];
                List<string> fields = shape.Columns.Cast<DataColumn>().Select(c => c.ColumnName)
                    .Where(f => grid.FindColumnByFieldName(f) != null).ToList();

                // The link to the bill: a detail column with the suffix of a key column of the bill.
                Dictionary<string, string> link = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                string billTable = CurEntity.EntityType.Table + "_";
                foreach (EntityColumn c in CurEntity.Columns.Where(c => c.IsKey && c.DbField.StartsWith(billTable, StringComparison.OrdinalIgnoreCase)))
                {
                    string detail = table + "_" + c.DbField.Substring(billTable.Length);
                    if (shape.Columns.Contains(detail)) link[shape.Columns[detail].ColumnName] = c.GetText(CurEntity);
                }

                // Only a grid of the table's rows: it carries each key the bill does not give.
                if (keys.Any(k => !link.ContainsKey(k) && !fields.Contains(k, StringComparer.OrdinalIgnoreCase))) continue;

                foreach (gtAjaxGridViewRow row in rows)
                {
                    string action = row.Attributes["EditAction"];
                    // A drop-down cell ("value|text") is stored as its value; any other cell as held (typed cells come trimmed).
                    Func<string, string> value = f =>
                    {
                        if (link.ContainsKey(f)) return link[f];
                        gtAjaxGridViewColumn col = grid.FindColumnByFieldName(f);
                        return col != null && col.EditType == TEditType.DropDownList ? col.Normalize(grid.GetValueByFieldName(f, row)) : grid.GetValueByFieldName(f, row);
                    };
                    Func<string, string> oldValue = f => grid.FindColumnByFieldName("OLD_" + f) != null && grid.GetValueByFieldName("OLD_" + f, row).Trim().Length > 0
                        ? grid.GetValueByFieldName("OLD_" + f, row).Trim() : value(f);
                    SqlBuilder sql = new SqlBuilder(db);
                    string where = string.Join(" and ", keys.Select(k => k + " = :k_" + k).ToArray());
                    if (action == "D")
                    {
                        sql.Add("delete from " + table + " where " + where);
                    }
                    else if (action == "E")
                    {
                        List<string> set2 = fields.Concat(link.Keys).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                        sql.Add("update " + table + " set " + string.Join(",", set2.Select(f => f + " = :v_" + f).ToArray()) + " where " + where);
                        foreach (string f in set2) sql.ParamByName("v_" + f).Value = DetailValue(shape.Columns[f], value(f));
                    }
                    else
                    {
                        List<string> cols = fields.Concat(link.Keys).Concat(keys).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                        double given;
                        foreach (string k in keys.Where(k => !link.ContainsKey(k) && shape.Columns[k].DataType != typeof(string)
                            && (value(k).Length == 0 || double.TryParse(value(k), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out given) && given == 0)))
                        {
                            // A blank (or 0, as a copied line is given) line number: the next after the bill's lines.
                            SqlBuilder next = new SqlBuilder(db) { Text = "select coalesce(max(" + k + "),0)+1 from " + table + " where 1=1" };
                            foreach (KeyValuePair<string, string> l in link) { next.Add(" and " + l.Key + " = :l_" + l.Key); next.ParamByName("l_" + l.Key).Value = l.Value; }
                            string n = Convert.ToString(db.ExecScalar(next), System.Globalization.CultureInfo.InvariantCulture);
                            grid.EditRow(row, k, n);
                        }
                        // A blank number or date is left to the column's default, as an insert naming only its given columns leaves it.
                        Dictionary<string, object> insertValues = cols.ToDictionary(f => f, f => DetailValue(shape.Columns[f], value(f)), StringComparer.OrdinalIgnoreCase);
                        cols = cols.Where(f => insertValues[f] != DBNull.Value).ToList();
                        sql.Add("insert into " + table + " (" + string.Join(",", cols.ToArray()) + ") values (" + string.Join(",", cols.Select(f => ":v_" + f).ToArray()) + ")");
                        foreach (string f in cols) sql.ParamByName("v_" + f).Value = insertValues[f];
                        db.ExecSQL(sql);
                        continue;
                    }
                    foreach (string k in keys) sql.ParamByName("k_" + k).Value = DetailValue(shape.Columns[k], action == "D" || action == "E" ? oldValue(k) : value(k));
                    db.ExecSQL(sql);
                }
            }
        }

        /// <summary>A grid text as the value of a detail column (blank: null for other than text).</summary>
        private static object DetailValue(DataColumn column, string text)
        {
            Type t = column.DataType;
            if (t == typeof(string)) return text;
            if (text.Length == 0) return DBNull.Value;
            System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
            if (t == typeof(DateTime)) return DateTime.Parse(text);
            if (t == typeof(decimal) || t == typeof(double) || t == typeof(float)) return Convert.ChangeType(decimal.Parse(text, System.Globalization.NumberStyles.Any, inv), t, inv);
            if (t == typeof(int) || t == typeof(long) || t == typeof(short)) return Convert.ChangeType(decimal.Parse(text, System.Globalization.NumberStyles.Any, inv), t, inv);
            return text;
        }

        private void Master_DeleteClick(object sender, EventArgs e)
        {
            if (CurEntity == null || IsNewBill) return;
            CurEntity.GetControlValues(this);
            if (!CanDelete()) { ShowMessage("当前记录不允许删除！"); return; }
            if (!Master_BeforeDeleteAction(sender, e)) return;
            double inst = WorkFlowId != "" ? BillWorkFlowInst() : 0;
            TDatabase db = CurEntity.Database;
            db.BeginTrans();
            try
            {
                bool done = false;
                BeforeDelete(db, ref done);
                if (done)
                {
                    CurEntity.Delete(db);
                    DeleteWorkflowInst(inst);
                    AfterDelete(db, ref done);
                }
                if (!done) { db.RollbackTrans(); return; }
                db.CommitTrans();
            }
            catch (Exception ex)
            {
                db.RollbackTrans();
                ShowMessage("删除失败：" + ex.Message);
                return;
            }
            Master_AfterDeleteAction(sender, e);
        }

        /// <summary>A new bill, when the page's CanInsert allows it: a bill opened by a list's 新增 or for a
        /// record of a list opens as the list's 新增 does (ListNewUrl); else in place of the one shown (whose
        /// keys the URL gave: they are cleared, so the page numbers the new bill when it is saved), changeable
        /// as any new bill, also where the one shown was not; its combos are filled for it and its detail
        /// grids list the new bill's lines, none, as on a card opened to add.</summary>
        private void Master_NewClick(object sender, EventArgs e)
        {
            if (!CanInsert()) { ShowMessage("当前记录不允许新增！"); return; }
            if (ListNewUrl.Length > 0) { Go(ListNewUrl); return; }
            if (CurEntity == null) return;
            ControlState = TControlState.Add;
            AskCanEdit();
            OnNewRecorder();
            ClearKeys();
            SetComboxItems();
            GridDataBind();
            SetControlState();
        }

        /// <summary>A copy: a stored bill opens the page's own address for a copy of it as its list's 复制
        /// does (CopyUrl), and the page's own handlers of the button run there (CopyBtn); a bill not stored
        /// yet becomes a new one with its values in place, its combos already holding a new bill's choices
        /// (the page's own handlers of the button then run).</summary>
        private void Master_CopyClick(object sender, EventArgs e)
        {
            if (CurEntity == null || !IsPostBack) return;
            CurEntity.GetControlValues(this);
            if (!IsNewBill) { Go(CopyUrl(CurEntity) + (Request.QueryString["CopyBtn"] == null ? "&CopyBtn=Y" : "")); return; }
            ControlState = TControlState.Copy;
            OnCopyRecorder();
            SetControlState();
        }

        /// <summary>A copy opened by a bill's 复制 (CopyBtn) runs the page's own handlers of the button, as
        /// on the bill the button was pressed on.</summary>
        protected override void OnLoadComplete(EventArgs e)
        {
            base.OnLoadComplete(e);
            if (!IsPostBack && Request.QueryString["CopyBtn"] != null && CurMaster != null) ((IPostBackEventHandler)CurMaster.StandardCopyButton).RaisePostBackEvent("");
        }

        private void Master_BackClick(object sender, EventArgs e) { GoBack(); }

        private void Master_RefreshClick(object sender, EventArgs e) { RefreshForm(); }
    }

    /// <summary>An operation page: its lists are queried into grids, OK runs the page's operation.</summary>
    public class OperationBase : ListSetPage
    {
        public EntityObject CurEntity { get; set; }

        public override void InitPage()
        {
            base.InitPage();
            MasterBase m = CurMaster;
            if (m != null)
            {
                m.OnStandardQuery -= Master_QueryClick; m.OnStandardQuery += Master_QueryClick;
                m.OnStandardOK -= Master_OKClick; m.OnStandardOK += Master_OKClick;
                m.OnStandardCancel -= Master_CancelClick; m.OnStandardCancel += Master_CancelClick;
                m.OnStandardBack -= Master_CancelClick; m.OnStandardBack += Master_CancelClick;
            }
            if (!IsPostBack) SetComboxItems();
            SetControlState();
        }

        private bool _queried, _queryValid;

        /// <summary>A first load is queried once the page's Load is over (the page may read what the
        /// query needs after InitPage), unless the page has bound its lists itself.</summary>
        protected override void OnLoadComplete(EventArgs e)
        {
            base.OnLoadComplete(e);
            if (!IsPostBack && !_queried) Master_QueryClick(null, null);
        }

        /// <summary>Lists the page's entities into their grids.</summary>
        protected override void GridDataBind()
        {
            _queried = true;
            base.GridDataBind();
        }

        /// <summary>The query of the page's entities: their conditions and the check; the pages bind
        /// the lists after it (Master_OnQuery(); GridDataBind();).</summary>
        protected virtual void Master_OnQuery()
        {
            _queryValid = QueryValid();
        }

        /// <summary>The page's check before OK (then its DataLogicValid); false stops it.</summary>
        protected virtual bool Master_OnBeforeOK(object sender, EventArgs e) { return true; }

        /// <summary>The operation OK runs; true closes the page.</summary>
        protected virtual bool Master_OnOK() { return true; }

        private void Master_QueryClick(object sender, EventArgs e) { Master_OnQuery(); if (_queryValid) GridDataBind(); }

        protected override void TabListBind() { Master_QueryClick(null, null); }

        private void Master_OKClick(object sender, EventArgs e)
        {
            if (!Master_OnBeforeOK(sender, e) || !DataLogicValid()) return;
            if (Master_OnOK()) CloseAfterOK();
        }

        private void Master_CancelClick(object sender, EventArgs e) { GoBack(); }
    }

    /// <summary>A help or tool page of a module: session, options and messages.</summary>
    public class HelpBase : PageBase
    {
    }

    /// <summary>A list with a tree beside it (the master's LeftTreeView): the tree picks the rows
    /// the list shows. Populating or choosing a node calls the Before… hook, then the hook itself.</summary>
    public class TreeGridBase : SingleGridBase
    {
        public override void InitPage()
        {
            base.InitPage();
            MasterTreeGrid m = CurMaster as MasterTreeGrid;
            if (m == null) return;
            m.LeftTreeView.TreeNodePopulate -= Tree_Populate; m.LeftTreeView.TreeNodePopulate += Tree_Populate;
            m.LeftTreeView.SelectedNodeChanged -= Tree_Changed; m.LeftTreeView.SelectedNodeChanged += Tree_Changed;
        }

        private void Tree_Populate(object sender, gtTreeViewNodeEventArgs e)
        {
            Master_OnStandardTreeNodeBeforePopulate(sender, e);
            Master_OnStandardTreeNodePopulate(sender, e);
        }

        private void Tree_Changed(object sender, gtTreeViewNodeEventArgs e)
        {
            Master_OnStandardTreeNodeBeforeChanged(sender, e);
            Master_OnStandardTreeNodeChanged(sender, e);
        }

        /// <summary>The tree's selected node.</summary>
        public gtTreeViewNode CurSelectedNote
        {
            get { MasterTreeGrid m = CurMaster as MasterTreeGrid; return m == null ? null : m.LeftTreeView.SelectedNode; }
        }

        protected virtual void Master_OnStandardTreeNodeBeforePopulate(object sender, gtTreeViewNodeEventArgs e) { }
        protected virtual void Master_OnStandardTreeNodePopulate(object sender, gtTreeViewNodeEventArgs e) { }
        protected virtual void Master_OnStandardTreeNodeBeforeChanged(object sender, gtTreeViewNodeEventArgs e) { }
        protected virtual void Master_OnStandardTreeNodeChanged(object sender, gtTreeViewNodeEventArgs e) { }

        /// <summary>Adds a node to the tree (under parent, at the top when null): text shown,
        /// value kept; a leaf has no children to populate; the node may show a check box.</summary>
        protected gtTreeViewNode TreeViewAddNode(gtTreeViewNode parent, string text, string value, string imageUrl, bool isLeaf, bool showCheckBox, bool isChecked)
        {
            gtTreeViewNode node = new gtTreeViewNode(text, value, imageUrl ?? "");
            node.PopulateOnDemand = false;
            node.SelectAction = TreeNodeSelectAction.Select;
            node.ShowCheckBox = showCheckBox;
            node.Checked = isChecked;
            if (!isLeaf) node.Expanded = true;
            if (parent != null) parent.ChildNodes.Add(node);
            else
            {
                MasterTreeGrid m = CurMaster as MasterTreeGrid;
                if (m != null)
                {
                    m.LeftTreeView.Nodes.Add(node);
                    // The tree opens on its first top node.
                    if (m.LeftTreeView.SelectedNode == null) node.Selected = true;
                }
            }
            return node;
        }

        /// <summary>A node was dragged onto another (raised by trees that allow dropping).</summary>
        protected virtual void Master_OnStandardTreeNodeDragDrop(object sender, gtTreeViewDragEventArgs e) { }
    }
}
