// Stand-in for the platform's master pages of the page model: the toolbar (query, new, copy,
// edit, view, delete, save, cancel, refresh, print, attach, workflow, OK, back) whose buttons
// raise the events the page bases handle, the query and bill panels, and the Enable*/Btn*Visible
// switches the pages set. The markup files are under stubs/Web/Public/MasterPage and
// stubs/Web/MasterControl (their panels pnlToolbar, PnlQuery and PnlBill are used when present).
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;

namespace BraraRia.N_MODEL.Page
{
    /// <summary>What the masters of the page model share: toolbar, panels, events.</summary>
    public class MasterBase : System.Web.UI.MasterPage
    {
        private readonly Dictionary<string, gtToolButton> _buttons = new Dictionary<string, gtToolButton>();
        private Panel _toolbar;
        private Panel _pnlQuery;
        private Panel _pnlBill;

        public event EventHandler OnStandardQuery;
        public event EventHandler OnStandardNew;
        public event EventHandler OnStandardCopy;
        public event EventHandler OnStandardEdit;
        public event EventHandler OnStandardView;
        public event EventHandler OnStandardDelete;
        public event EventHandler OnStandardSave;
        public event EventHandler OnStandardCancel;
        public event EventHandler OnStandardRefresh;
        public event EventHandler OnStandardPrint;
        public event EventHandler OnStandardAttach;
        public event EventHandler OnStandardWorkflow;
        public event EventHandler OnStandardWorkflowReturn;
        public event EventHandler OnStandardOK;
        public event EventHandler OnStandardBack;

        public MasterBase()
        {
            AddButton("Query", "查询", (s, e) => Raise(OnStandardQuery, s, e));
            AddButton("New", "新增", (s, e) => Raise(OnStandardNew, s, e));
            AddButton("Copy", "复制", (s, e) => Raise(OnStandardCopy, s, e));
            AddButton("Edit", "修改", (s, e) => Raise(OnStandardEdit, s, e));
            AddButton("View", "查看", (s, e) => Raise(OnStandardView, s, e));
            AddButton("Delete", "删除", (s, e) => Raise(OnStandardDelete, s, e));
            AddButton("Save", "保存", (s, e) => Raise(OnStandardSave, s, e));
            AddButton("Cancel", "取消", (s, e) => Raise(OnStandardCancel, s, e));
            AddButton("Refresh", "刷新", (s, e) => Raise(OnStandardRefresh, s, e));
            AddButton("Print", "打印", (s, e) => Raise(OnStandardPrint, s, e));
            AddButton("Attach", "附件", (s, e) => Raise(OnStandardAttach, s, e));
            AddButton("Workflow", "提交", (s, e) => Raise(OnStandardWorkflow, s, e));
            AddButton("WFReturn", "退回", (s, e) => Raise(OnStandardWorkflowReturn, s, e));
            AddButton("OK", "确定", (s, e) => Raise(OnStandardOK, s, e));
            AddButton("Back", "返回", (s, e) => Raise(OnStandardBack, s, e));
            AddButton("Help", "帮助", (s, e) => { });
            _buttons["Help"].Nodes.Add(new gtTreeNode("1", "帮助"));
            _buttons["Delete"].OnClientClick = "if(!confirm('确定要删除吗？'))return false;";
            foreach (string n in new[] { "Save", "Cancel", "OK", "Workflow", "WFReturn", "Print", "Attach", "View", "Refresh", "Help" })
                _buttons[n].Visible = false;
            _pnlQuery = new Panel { ID = "PnlQuery" };
            _pnlBill = new Panel { ID = "PnlBill" };
        }

        private void AddButton(string name, string text, EventHandler click)
        {
            // The copy button is the master's "btnCopy": a bill page finds it by that ID to hook its own copy;
            // the attach button is "btnAttach", as the quote card names its postback.
            gtToolButton b = new gtToolButton { ID = name == "Copy" ? "btnCopy" : name == "Attach" ? "btnAttach" : "btnStd" + name, Text = text, CssClass = "toolbutton", CausesValidation = false };
            b.Click += click;
            _buttons[name] = b;
        }

        private static void Raise(EventHandler h, object s, EventArgs e)
        {
            if (h != null) h(s, e);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            _toolbar = FindControl("pnlToolbar") as Panel;
            if (_toolbar == null)
            {
                _toolbar = new Panel { ID = "pnlToolbar", CssClass = "toolbar" };
                FormControl.Controls.AddAt(0, _toolbar);
            }
            int i = 0;
            foreach (gtToolButton b in _buttons.Values) _toolbar.Controls.AddAt(i++, b);
            // The column layout of the page's grids (an editable grid writes its own there).
            if (FindControl("txtCustomize") == null) _toolbar.Controls.Add(new HiddenField { ID = "txtCustomize" });
            _pnlQuery = FindControl("PnlQuery") as Panel ?? _pnlQuery;
            _pnlBill = FindControl("PnlBill") as Panel ?? _pnlBill;
        }

        /// <summary>The form of the page (the master's form1, or the one a simple master's page brings).</summary>
        private System.Web.UI.Control FormControl
        {
            get
            {
                System.Web.UI.Control f = FindControl("form1");
                if (f != null) return f;
                // A simple master's page brings its own form inside its content.
                if (Page != null && Page.Form != null) return Page.Form;
                foreach (System.Web.UI.Control c in Controls) if (c is HtmlForm) return c;
                return this;
            }
        }

        /// <summary>The pages' content: FindControl on it finds a control of any content
        /// placeholder (each placeholder is a naming container of its own).</summary>
        public System.Web.UI.Control ContentFormControl
        {
            get { return _content ?? (_content = new ContentFinder(this)); }
        }
        private System.Web.UI.Control _content;

        private sealed class ContentFinder : System.Web.UI.Control
        {
            private readonly MasterBase _master;

            public ContentFinder(MasterBase master) { _master = master; }

            public override System.Web.UI.Control FindControl(string id)
            {
                System.Web.UI.Control c = _master.FindControl(id);
                if (c != null) return c;
                foreach (ContentPlaceHolder ph in EntityValues.Descendants<ContentPlaceHolder>(_master))
                {
                    c = ph.FindControl(id);
                    if (c != null) return c;
                }
                return EntityValues.FindControlDeep(_master, id);
            }
        }

        public gtToolButton Btn(string name) { return _buttons[name]; }

        public gtToolButton StandardQueryButton { get { return _buttons["Query"]; } }
        public gtToolButton StandardNewButton { get { return _buttons["New"]; } }
        public gtToolButton StandardCopyButton { get { return _buttons["Copy"]; } }
        public gtToolButton StandardEditButton { get { return _buttons["Edit"]; } }
        public gtToolButton StandardViewButton { get { return _buttons["View"]; } }
        public gtToolButton StandardDeleteButton { get { return _buttons["Delete"]; } }
        public gtToolButton StandardSaveButton { get { return _buttons["Save"]; } }
        public gtToolButton StandardCancelButton { get { return _buttons["Cancel"]; } }
        public gtToolButton StandardRefreshButton { get { return _buttons["Refresh"]; } }
        public gtToolButton StandardPrintButton { get { return _buttons["Print"]; } }
        public gtToolButton StandardAttachButton { get { return _buttons["Attach"]; } }
        public gtToolButton StandardWorkflowButton { get { return _buttons["Workflow"]; } }
        public gtToolButton StandardBackButton { get { return _buttons["Back"]; } }
        public gtToolButton BtnQuery { get { return _buttons["Query"]; } }
        /// <summary>The help button; its Nodes are the help menu.</summary>
        public gtToolButton StandardHelpButton { get { return _buttons["Help"]; } }
        public gtToolButton BtnOK { get { return _buttons["OK"]; } }
        public gtToolButton BtnCancel { get { return _buttons["Cancel"]; } }

        public Panel PnlQuery { get { return _pnlQuery; } }
        public Panel PnlBill { get { return _pnlBill; } }

        public bool EnableQueryBtn { get { return Vis("Query"); } set { SetVis("Query", value); } }
        public bool EnableNewBtn { get { return Vis("New"); } set { SetVis("New", value); } }
        public bool EnableInsertBtn { get { return Vis("New"); } set { SetVis("New", value); } }
        public bool EnableCopyBtn { get { return Vis("Copy"); } set { SetVis("Copy", value); } }
        public bool EnableEditBtn { get { return Vis("Edit"); } set { SetVis("Edit", value); } }
        public bool EnableViewBtn { get { return Vis("View"); } set { SetVis("View", value); } }
        public bool EnableDeleteBtn { get { return Vis("Delete"); } set { SetVis("Delete", value); } }
        public bool EnableSaveBtn { get { return Vis("Save"); } set { SetVis("Save", value); } }
        public bool EnableCancelBtn { get { return Vis("Cancel"); } set { SetVis("Cancel", value); } }
        public bool EnableRefreshBtn { get { return Vis("Refresh"); } set { SetVis("Refresh", value); } }
        public bool EnablePrintBtn { get { return Vis("Print"); } set { SetVis("Print", value); } }
        public bool EnableAttachBtn { get { return Vis("Attach"); } set { SetVis("Attach", value); } }
        /// <summary>The workflow buttons: submit to the next step, send back.</summary>
        public bool EnableWorkflowBtn { get { return Vis("Workflow"); } set { SetVis("Workflow", value); SetVis("WFReturn", value); } }
        public bool EnableBackBtn { get { return Vis("Back"); } set { SetVis("Back", value); } }

        public bool BtnQueryVisible { get { return Vis("Query"); } set { SetVis("Query", value); } }
        public bool BtnNewVisible { get { return Vis("New"); } set { SetVis("New", value); } }
        public bool BtnCopyVisible { get { return Vis("Copy"); } set { SetVis("Copy", value); } }
        public bool BtnEditVisible { get { return Vis("Edit"); } set { SetVis("Edit", value); } }
        public bool BtnDeleteVisible { get { return Vis("Delete"); } set { SetVis("Delete", value); } }
        public bool BtnSaveVisible { get { return Vis("Save"); } set { SetVis("Save", value); } }
        public bool BtnCancelVisible { get { return Vis("Cancel"); } set { SetVis("Cancel", value); } }
        public bool BtnReportVisible { get { return Vis("Print"); } set { SetVis("Print", value); } }

        /// <summary>The user's rights on the module (a button shows only when both enabled and allowed).</summary>
        public bool RightNewBtn { get; set; } = true;
        public bool RightCopyBtn { get; set; } = true;
        public bool RightEditBtn { get; set; } = true;
        public bool RightViewBtn { get; set; } = true;
        public bool RightDeleteBtn { get; set; } = true;

        /// <summary>Whether the card may be edited (save shown, inputs enabled); kept over postbacks.</summary>
        public bool CanEdit { get { return ViewState["CanEdit"] as bool? ?? true; } set { ViewState["CanEdit"] = value; } }
        /// <summary>A module's workflow page: its 提交 and 退回 show as the bill's workflow allows.</summary>
        public bool IsWorkFlow { get; set; }
        /// <summary>The workflow of the bill a workflow page shows (its state loaded with the bill).</summary>
        public BraraRia.N_WORKFLOW.TWorkflow Workflow { get; set; }
        /// <summary>The maker of a workflow page's bill that has no instance yet ("" when it records none).</summary>
        public string BillMaker { get { return (string)ViewState["BillMaker"] ?? ""; } set { ViewState["BillMaker"] = value ?? ""; } }

        private readonly HashSet<string> _stateHidden = new HashSet<string>();

        /// <summary>Hides a toolbar button for the page's current state (this request only; the
        /// page's own Enable* switch is kept).</summary>
        public void HideForState(string name) { _stateHidden.Add(name); }

        /// <summary>Shows again the buttons hidden for the previous state.</summary>
        public void ClearStateHidden() { _stateHidden.Clear(); }

        private bool Vis(string n) { return _buttons[n].Visible; }
        private void SetVis(string n, bool v) { _buttons[n].Visible = v; }

        /// <summary>Rights and the state's hidden buttons apply at render time only, so they are
        /// not kept in view state and the next state shows the buttons again.</summary>
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            Dictionary<string, bool> shown = new Dictionary<string, bool>();
            foreach (KeyValuePair<string, gtToolButton> b in _buttons) shown[b.Key] = b.Value.Visible;
            if (!RightNewBtn) _buttons["New"].Visible = false;
            if (!RightCopyBtn) _buttons["Copy"].Visible = false;
            if (!RightEditBtn) _buttons["Edit"].Visible = false;
            if (!RightViewBtn) _buttons["View"].Visible = false;
            if (!RightDeleteBtn) _buttons["Delete"].Visible = false;
            if (IsWorkFlow && Workflow != null)
            {
                // 提交 and 退回 to the bill's current awaiter (退回 past the first step), 提交 also
                // to its maker while the bill has no instance yet: submitting starts one.
                bool awaiting = Workflow.WPID != "" && Workflow.IsAwaiter(Workflow.CurUserID) && !Workflow.IsFinished;
                bool maker = BillMaker == "" || string.Equals(BillMaker, Workflow.CurUserID, StringComparison.OrdinalIgnoreCase);
                _buttons["Workflow"].Visible = awaiting || Workflow.WPID == "" && maker;
                _buttons["WFReturn"].Visible = awaiting && Workflow.WFRights.HasRight(BraraRia.N_WORKFLOW.TWFRight.BACK);
            }
            foreach (string n in _stateHidden) _buttons[n].Visible = false;
            base.Render(writer);
            foreach (KeyValuePair<string, bool> b in shown) _buttons[b.Key].Visible = b.Value;
        }
    }

    /// <summary>Master of the query forms: query and back.</summary>
    public class MasterSingleQuery : MasterBase
    {
        public MasterSingleQuery()
        {
            foreach (string n in new[] { "New", "Copy", "Edit", "Delete" }) Btn(n).Visible = false;
        }
    }

    /// <summary>Master of the lists: query, new, copy, edit, view, delete, refresh.</summary>
    public class MasterSingleGrid : MasterBase
    {
        public MasterSingleGrid()
        {
            Btn("Back").Visible = false;
            Btn("View").Visible = true;
            Btn("Refresh").Visible = true;
        }
    }

    /// <summary>Base of the masters of pages that show one current record (cards and bills).</summary>
    public class IDBCurBase : MasterBase
    {
    }

    /// <summary>Master of the record cards: new, copy, edit (a viewed card), save, delete, cancel, back.</summary>
    public class MasterSingleCard : IDBCurBase
    {
        public MasterSingleCard()
        {
            Btn("Query").Visible = false;
            Btn("Save").Visible = true;
            Btn("Cancel").Visible = true;
            Btn("Refresh").Visible = true;
        }
    }

    /// <summary>Master of the bills (header and detail grid): like the card, with workflow.</summary>
    public class MasterBDOBill : MasterSingleCard
    {
        public MasterBDOBill()
        {
            Btn("Edit").Visible = false;
        }
    }

    /// <summary>Master of the operation pages: query, OK and cancel.</summary>
    public class MasterOperation : MasterBase
    {
        public MasterOperation()
        {
            foreach (string n in new[] { "New", "Copy", "Edit", "Delete", "Back" }) Btn(n).Visible = false;
            Btn("OK").Visible = true;
            Btn("Cancel").Visible = true;
        }
    }

    /// <summary>Master of the tree lists: a tree on the left (pnlLeft), the list on the right.</summary>
    public class MasterTreeGrid : MasterSingleGrid
    {
        private readonly gtAjaxTreeView _tree = new gtAjaxTreeView { ID = "LeftTreeView" };

        public gtAjaxTreeView LeftTreeView { get { return _tree; } }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            System.Web.UI.Control left = FindControl("pnlLeft") ?? FindControl("form1") ?? this;
            left.Controls.Add(_tree);
        }
    }
}
