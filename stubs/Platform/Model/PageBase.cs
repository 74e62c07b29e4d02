// Stand-in for the platform's page base of the page model: module id and name, the signed-in
// session, the parameters the page was opened with, messages, options, dialogs and the confirm box.
using System;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_WORKFLOW;

namespace BraraRia.N_MODEL.Page
{
    public class PageBase : System.Web.UI.Page
    {
        private CMISproSession _session;
        private TPageParams _pageParam;
        private TConfirm _confirm;

        /// <summary>Module id (Mac's UMID) and name of the page.</summary>
        public int UMID { get; set; }
        public string UMName { get; set; } = "";
        public int PageHeight { get; set; }
        public int PageWidth { get; set; }

        /// <summary>The page's master as the page model's master.</summary>
        public new MasterBase Master { get { return base.Master as MasterBase; } }

        /// <summary>The page's master, set by the page before InitPage.</summary>
        public MasterBase CurMaster { get; set; }

        /// <summary>The signed-in user's session.</summary>
        public CMISproSession tSession
        {
            get
            {
                if (_session == null) _session = CMISproSessionManager.GetCurrentSession();
                return _session;
            }
        }

        public CMISproSession CurSession { get { return tSession; } }

        /// <summary>The values the page was opened with (its query string).</summary>
        public TPageParams PageParam
        {
            get
            {
                if (_pageParam == null) _pageParam = TPageParams.FromQueryString(Request.QueryString);
                return _pageParam;
            }
        }

        public TConfirm Confirm
        {
            get
            {
                if (_confirm == null) _confirm = new TConfirm(this);
                return _confirm;
            }
        }

        /// <summary>Module option opid of module umid (SYSOPTION).</summary>
        public string GetOption(int umid, string opid) { return tSession.GetOption(umid, opid); }

        /// <summary>Option opid of sub-site subWebId (database loginDb).</summary>
        public string GetOption(int subWebId, string loginDb, string opid) { return tSession.GetOption(subWebId, loginDb, opid); }

        /// <summary>Option opid of this page's module.</summary>
        public string GetOption(string opid) { return tSession.GetOption(UMID, opid); }

        /// <summary>Shows a message box in the browser when the page comes back (once: not again when
        /// the browser shows this answer again from its history, as a dialog opened in place going back does).</summary>
        public void ShowMessage(string message)
        {
            string key = "msg" + (++_messages);
            ClientScript.RegisterStartupScript(typeof(PageBase), key, "if((performance.getEntriesByType('navigation')[0]||{}).type!='back_forward')alert('"
                + HttpUtility.JavaScriptStringEncode(message ?? "") + "');", true);
        }
        private int _messages;

        /// <summary>Runs a script in the browser when the page comes back.</summary>
        public void RunScript(string script)
        {
            RunScript("n" + (++_messages), script);
        }

        /// <summary>Client id of the page's refresh button: a dialog opened with OpenDialog clicks
        /// it when it closes, so the page shows what the dialog changed.</summary>
        public string sRefreshClientID { get; set; } = "";

        /// <summary>The page's title as shown in the browser (UMName unless the page sets another).</summary>
        public string PageName
        {
            get { return string.IsNullOrEmpty(Title) ? UMName : Title; }
            set { Title = value; }
        }

        /// <summary>Whether the signed-in user is the system administrator (ADMIN), who may set
        /// things for every user (e.g. the public page size of a pager).</summary>
        public bool isSupervisorUser
        {
            get { return tSession != null && string.Equals((tSession.UserId ?? "").Trim(), "ADMIN", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>The text shown for a label: the site has one language, so the text itself.</summary>
        public string T(string text) { return text ?? ""; }

        /// <summary>True on a control's own callback request (the page is not rebuilt for it).</summary>
        public bool IsGtPostBack { get { return IsCallback; } }

        /// <summary>Shows a message (an error the user has to read) in the browser.</summary>
        public void ShowAboutInfo(string message) { ShowMessage(message); }

        /// <summary>Opens the page pp names in a new window with its parameters; the opened page's
        /// back button returns here.</summary>
        public void OpenDialog(TPageParams pp)
        {
            string full = PageUrl(pp) + "&ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl);
            if (!string.IsNullOrEmpty(sRefreshClientID)) full += "&ClickBtn=" + HttpUtility.UrlEncode(sRefreshClientID);
            OpenWindow(full, sRefreshClientID);
        }

        /// <summary>The address of the page pp names, with its parameters and this module's id.</summary>
        public string PageUrl(TPageParams pp)
        {
            string url = SiteUrl(pp.UrlPath);
            return url + (url.Contains("?") ? "&" : "?") + pp.ToQueryString() + "&UMID=" + UMID;
        }

        /// <summary>The address of a page the program names from its pages' own folder
        /// ("../N_MODEL/Dialog/X.aspx", "../Components/N_XLJC/X.aspx"): taken from the site's root,
        /// where the platform's folders are and the program's pages lie (by their file name).</summary>
        private string SiteUrl(string path)
        {
            path = path ?? "";
            if (!path.StartsWith("../")) return ResolveUrl(path);
            while (path.StartsWith("../")) path = path.Substring(3);
            int q = path.IndexOf('?');
            string file = q < 0 ? path : path.Substring(0, q);
            if (!System.IO.File.Exists(Server.MapPath("~/" + file))) path = System.IO.Path.GetFileName(file) + path.Substring(file.Length);
            return ResolveUrl("~/" + path);
        }

        /// <summary>Goes to another page of the module with the parameters of pp.</summary>
        public void OpenPage(TPageParams pp)
        {
            Go(PageUrl(pp) + "&ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl));
        }

        // ---- workflow of the page's module ----

        /// <summary>The workflow of the page's bill (created by InitPage).</summary>
        protected TWorkflow _curWorkFlow;
        protected TWorkflow _CurWorkFlow;

        /// <summary>The bill's workflow id and instance (kept over postbacks).</summary>
        public string WorkFlowId
        {
            get { return (string)ViewState["__WFID"] ?? ""; }
            set { ViewState["__WFID"] = value; }
        }

        public double WorkFlowInst
        {
            get { object v = ViewState["__WFINST"]; return v == null ? 0 : (double)v; }
            set { ViewState["__WFINST"] = value; }
        }

        /// <summary>Shows the record count in the grid's footer.</summary>
        public void GetLMTJColumn(GridView grid) { grid.ShowFooter = true; }

        /// <summary>Puts the label texts of dict (keyed by column field or header) on the grid's headers.</summary>
        public void SetGridBQBM(System.Web.UI.Control grid, Dictionary<string, string> dict)
        {
            GridView g = grid as GridView;
            if (g == null) return;
            foreach (DataControlField f in g.Columns)
            {
                BoundField b = f as BoundField;
                string label;
                if (b != null && dict.TryGetValue(b.DataField, out label)) f.HeaderText = label;
                else if (dict.TryGetValue(f.HeaderText ?? "", out label)) f.HeaderText = label;
            }
        }

        /// <summary>The question the delete button asks before it deletes.</summary>
        public void ConfirmDelete(string question)
        {
            MasterBase m = CurMaster ?? Master;
            if (m != null)
                m.StandardDeleteButton.OnClientClick = "if(!confirm('" + HttpUtility.JavaScriptStringEncode(question ?? "") + "'))return false;";
        }

        /// <summary>Where the attachment window keeps its files: the bill's table, the row (UpdCondition)
        /// whose attachment count column (FJSFieldName) it updates, and the control showing that count.</summary>
        public class TAttachDoc
        {
            public string WorkTableName { get; set; } = "";
            public string UpdCondition { get; set; } = "";
            public string FJSFieldName { get; set; } = "";
            public string FJSComponentName { get; set; } = "";
            public string Filter { get; set; } = "";
        }

        protected TAttachDoc _AttDoc = new TAttachDoc();
        protected TAttachDoc attDoc { get { return _AttDoc; } }

        // ---- windows ----

        /// <summary>Closes the page: a dialog closes (its opener is told through the callback or
        /// button it was opened with); a page opened in place, also in a dialog's window, goes back.</summary>
        public void CloseWindow()
        {
            string cb = Request.QueryString["CallBack"] ?? "";
            string btn = Request.QueryString["ClickBtn"] ?? "";
            string js = "if(" + IsDialog() + "){";
            js += ShutScript(btn);
            if (cb.Length > 0) js += "try{window.opener['" + HttpUtility.JavaScriptStringEncode(cb) + "']();}catch(e){}";
            else if (btn.Length > 0) js += "var b=window.opener.document.getElementById('" + HttpUtility.JavaScriptStringEncode(btn) + "');if(b)b.click();";
            js += "window.close();}else{" + BackScript() + "}";
            RunScript(js);
        }

        /// <summary>Closes the page without telling its opener.</summary>
        public void CloseWindowNoQuery()
        {
            RunScript("if(" + IsDialog() + "){" + ShutScript(Request.QueryString["ClickBtn"] ?? "") + "window.close();}else{" + BackScript() + "}");
        }

        /// <summary>Closes the page after its OK: a dialog closes, its opener told only by the page's own
        /// close, else by its wait for the button the dialog was opened with; in place it goes back.</summary>
        protected void CloseAfterOK()
        {
            RunScript("__ok", "if(" + IsDialog() + "){window.close();}else{" + BackScript() + "}");
        }

        /// <summary>Script test that the window is a dialog of its opener: its opener shows the page to go
        /// back to (any opener when there is none); a page opened in place in a dialog's window is not.</summary>
        private string IsDialog()
        {
            string r = ReturnUrl;
            return "window.opener&&!window.opener.closed" + (r.Length > 0 ? "&&window.opener.location.href==new URL('" + HttpUtility.JavaScriptStringEncode(r) + "',location.href).href" : "");
        }

        private string BackScript()
        {
            string r = ReturnUrl;
            return r.Length > 0 ? "location.href='" + HttpUtility.JavaScriptStringEncode(r) + "';" : "history.back();";
        }

        /// <summary>Shows the page's record again as stored.</summary>
        public virtual void RefreshForm()
        {
            Go(Request.RawUrl);
        }

        /// <summary>The form, menu and bill areas are sent whole with every postback, so these
        /// have nothing left to do.</summary>
        public void FormAreaUpdate() { }
        public void MenuAreaUpdate() { }
        public void BillAreaUpdate() { }
        public void QueryAreaUpdate() { }
        public void TreeAreaUpdate() { }

        /// <summary>Opens a page as a dialog; when it closes it clicks the button btnClientId here.</summary>
        public void OpenDialogClickBtn(TPageParams pp, string btnClientId)
        {
            OpenWindow(PageUrl(pp) + "&ClickBtn=" + HttpUtility.UrlEncode(btnClientId), btnClientId);
        }

        /// <summary>Opens module umid (pp.UrlPath, else its entry page) as a dialog.</summary>
        public void OpenModuleDialog(int umid, TPageParams pp) { OpenWindow(ModuleUrl(umid, pp)); }

        public void OpenModuleDialog(int umid, TPageParams pp, string btnClientId)
        {
            OpenWindow(ModuleUrl(umid, pp) + "&ClickBtn=" + HttpUtility.UrlEncode(btnClientId), btnClientId);
        }

        public void OpenFuncModuleDialog(int umid, TPageParams pp, string btnClientId) { OpenModuleDialog(umid, pp, btnClientId); }
        public void OpenFuncModuleDialog(int umid, TPageParams pp) { OpenModuleDialog(umid, pp); }

        /// <summary>Opens module umid as a dialog; when it closes it calls function callBack here
        /// (script defines it).</summary>
        public void OpenFuncModuleDialogWithCallBack(int umid, TPageParams pp, string callBack, string script)
        {
            ClientScript.RegisterClientScriptBlock(typeof(PageBase), "cb_" + callBack, script, true);
            OpenWindow(ModuleUrl(umid, pp) + "&CallBack=" + HttpUtility.UrlEncode(callBack));
        }

        /// <summary>Opens module umid as a dialog; when it closes it calls function callBack here.</summary>
        public void OpenModuleDialogWithCallBack(int umid, TPageParams pp, string callBack, string script)
        {
            OpenFuncModuleDialogWithCallBack(umid, pp, callBack, script);
        }

        /// <summary>Opens the page pp names as a dialog; when it closes it calls function callBack
        /// here (script defines it) with the value the dialog hands back.</summary>
        public void OpenDialogWithCallBack(TPageParams pp, string callBack, string script)
        {
            ClientScript.RegisterClientScriptBlock(typeof(PageBase), "cb_" + callBack, script, true);
            OpenWindow(PageUrl(pp) + "&CallBack=" + HttpUtility.UrlEncode(callBack) + "&ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl));
        }

        private string ModuleUrl(int umid, TPageParams pp)
        {
            if (string.IsNullOrEmpty(pp.UrlPath))
            {
                BraraRia.N_MISPRO.Mac.ModuleInfo m = BraraRia.N_MISPRO.Mac.Current.Modules.Find(x => x.UMID == umid && x.EntryPage != null);
                if (m != null) pp.UrlPath = m.EntryPage;
            }
            string url = SiteUrl(pp.UrlPath);
            return url + (url.Contains("?") ? "&" : "?") + pp.ToQueryString() + "&UMID=" + umid
                + "&ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl);
        }

        /// <summary>Opens url in a new window; a dialog opened with a button to click (ClickBtn) clicks it
        /// when its window is closed, also by the user, unless its own close did (ShutScript).</summary>
        private void OpenWindow(string url, string clickBtn = null)
        {
            string open = "window.open('" + HttpUtility.JavaScriptStringEncode(url) + "','_blank','resizable=yes,scrollbars=yes')";
            if (!string.IsNullOrEmpty(clickBtn))
            {
                string b = HttpUtility.JavaScriptStringEncode(clickBtn);
                open = "(function(w){if(!w)return;var t=setInterval(function(){if(!w.closed)return;clearInterval(t);"
                    + "if(window['__shut_" + b + "']){window['__shut_" + b + "']=0;return;}var b=document.getElementById('" + b + "');if(b)b.click();},500);})(" + open + ")";
            }
            RunScript(open + ";");
        }

        /// <summary>Script a dialog runs as it closes itself: its opener leaves the button btn to the
        /// dialog's own close.</summary>
        internal static string ShutScript(string btn)
        {
            return string.IsNullOrEmpty(btn) ? "" : "window.opener['__shut_" + HttpUtility.JavaScriptStringEncode(btn) + "']=1;";
        }

        /// <summary>Runs a script in the browser when the page comes back.</summary>
        public void AjaxRunScript(string key, string script) { RunScript(key, script); }
        public void AjaxRunScript(System.Web.UI.Page page, string key, string script) { RunScript(key, script); }
        public void AJAXRunScript(System.Web.UI.Page page, string key, string script) { RunScript(key, script); }
        /// <summary>Runs a script in the browser for control ctl (keyed by the control, so each control's script runs once).</summary>
        public void AJAXRunScript(System.Web.UI.Control ctl, string key, string script) { RunScript(ctl.ClientID + "_" + key, script); }

        private void RunScript(string key, string script)
        {
            ClientScript.RegisterStartupScript(typeof(PageBase), "js_" + key, script, true);
        }

        // ---- hooks the pages override (the defaults let the action go on) ----

        /// <summary>Fills the page's lists (before a record is shown).</summary>
        protected virtual void SetComboxItems() { }

        /// <summary>Enables the inputs and toolbar for the page's state.</summary>
        protected virtual void SetControlState() { }

        /// <summary>The page's own checks before its data is written.</summary>
        protected virtual bool DataLogicValid() { return true; }

        /// <summary>The page's own checks before its query runs.</summary>
        protected virtual bool QueryValid() { return true; }

        protected virtual bool Master_BeforeEditAction(object sender, EventArgs e) { return true; }
        protected virtual bool SearchSQLSetting(object sender, EventArgs e) { return true; }
        protected virtual void InitQueryString() { }
        protected virtual bool CanInsert() { return true; }
        protected virtual bool CanEdit() { return true; }
        protected virtual bool CanDelete() { return true; }
        protected virtual void ActiveTabChanged() { }
        protected virtual bool ActiveTabChanging() { return true; }

        /// <summary>Before the attachment window opens.</summary>
        protected virtual void BeforeAttach() { }

        /// <summary>The code-help lookup of a control ("!!select ... as CODE, ... as MESSAGE ..."), "" for none.</summary>
        protected virtual string CodeClass(string ComponentID) { return ""; }

        /// <summary>Controls whose values the code-help lookups take as parameters.</summary>
        protected virtual Dictionary<string, System.Web.UI.Control> CodeSQLParam() { return new Dictionary<string, System.Web.UI.Control>(); }

        // ---- workflow hooks ----

        protected virtual bool CanSubmit() { return true; }
        protected virtual bool ConfirmWFAction(TWFAction Action) { return true; }
        /// <summary>Before a workflow action the page runs itself (outside the master's buttons).</summary>
        protected virtual void Master_wfBeforeAction(TWFAction Action) { }
        protected virtual void Master_BeforeAction(TWorkflow Sender, TWFAction Action, ref bool CanAction) { }
        protected virtual void Master_wfAfterActionEvent(TWorkflow Sender, TWFAction Action, bool ActionIsDone) { }
        protected virtual void Master_wfOnGetParamName(ref List<string> ParamList) { }
        protected virtual void Master_wfOnGetParamEvent(TWorkflow Sender, string ParamName, ref string Value, ref bool Succeess) { }

        /// <summary>The workflow instance of the page's bill (WorkFlowInst unless the page's record carries one).</summary>
        protected virtual double BillWorkFlowInst() { return WorkFlowInst; }

        /// <summary>The instance a workflow bill's row keeps in its table's …_WFINST column (0 when
        /// it has none): the row of the entity's key columns of that table.</summary>
        protected static double StoredWorkFlowInst(TDatabase db, string table, object entity, IEnumerable<EntityColumn> columns)
        {
            double inst;
            return double.TryParse(StoredBillValue(db, table, entity, columns, "WFINST"), out inst) ? inst : 0;
        }

        /// <summary>A workflow bill's row's value of its table's …_FIELD column ("" when the table
        /// has no such column or no such row): the row of the entity's key columns of that table.</summary>
        protected static string StoredBillValue(TDatabase db, string table, object entity, IEnumerable<EntityColumn> columns, string field)
        {
            if (string.IsNullOrEmpty(table) || db.ColumnType(table, table + "_" + field) == null) return "";
            List<EntityColumn> keys = new List<EntityColumn>();
            foreach (EntityColumn c in columns)
                if (c.IsKey && c.DbField.StartsWith(table + "_", StringComparison.OrdinalIgnoreCase) && !keys.Exists(k => string.Equals(k.DbField, c.DbField, StringComparison.OrdinalIgnoreCase)))
                    keys.Add(c);
            if (keys.Count == 0) return "";
            SqlBuilder sql = new SqlBuilder(db);
            sql.Add("select " + table + "_" + field + " from " + table + " where " + string.Join(" and ", keys.ConvertAll(k => k.DbField + " = :" + k.DbField).ToArray()));
            foreach (EntityColumn k in keys) sql.ParamByName(k.DbField).Value = k.GetText(entity);
            DataTable t = db.OpenDataSet(sql).Tables[0];
            return t.Rows.Count > 0 ? t.Rows[0][0].ToString().Trim() : "";
        }

        /// <summary>A bill's workflow columns by their names after its table's prefix (…_WFID, …_WPID, ...).</summary>
        protected static readonly string[] WorkflowFields = { "WFID", "WFINST", "WPID", "WFAWAITER", "WFHANDLER", "ACTNAME" };

        /// <summary>What a bill's workflow columns (WorkflowFields) record after an action of wf.</summary>
        protected static Dictionary<string, object> WorkflowValues(TWorkflow wf, TWFAction action)
        {
            return new Dictionary<string, object>
            {
                { "WFID", wf.WFID }, { "WFINST", wf.WFInst }, { "WPID", wf.WPID }, { "WFAWAITER", wf.Awaiter },
                { "WFHANDLER", wf.Handler }, { "ACTNAME", wf.GetWFActionName(action) }
            };
        }

        /// <summary>Who made the page's bill: its table's …_SQRGH column (the maker's user id, written
        /// when the bill is made); "" when the bill records none.</summary>
        protected virtual string BillMaker() { return ""; }

        /// <summary>The page's file name (the name Mac registers it under).</summary>
        protected string PageFile
        {
            get { return VirtualPathUtility.GetFileName(Request.AppRelativeCurrentExecutionFilePath ?? ""); }
        }

        /// <summary>The workflow of the module's workflow page (Mac.AddModulePage kind "W", the
        /// workflow's code last): the page named file, or any page of the module when file is null; "" for none.</summary>
        protected string RegisteredWorkflow(string file)
        {
            Mac.ModulePage p = Mac.Current.Pages.Find(x => x.UMID == UMID && x.Kind == "W" && (file == null || string.Equals(x.Page, file, StringComparison.OrdinalIgnoreCase)));
            return p != null ? p.Table ?? "" : "";
        }

        /// <summary>A loaded bill's workflow state: its instance (the one the page was opened with,
        /// WFINST, when the bill names none) and what the signed-in user may do on it.</summary>
        protected void LoadWorkflowState()
        {
            if (WorkFlowId == "") return;
            double inst = BillWorkFlowInst();
            if (inst == 0) double.TryParse(PageParam.GetString("WFINST"), out inst);
            WorkFlowInst = inst;
            _curWorkFlow.WFInfo(WorkFlowId, inst, tSession.UserId);
            // A bill without an instance yet is its maker's to submit.
            if (CurMaster != null) CurMaster.BillMaker = inst == 0 ? BillMaker() : "";
        }

        /// <summary>Ends the workflow instance of the row an entity's delete statement ("delete from
        /// TABLE where ...") is about to remove, as its table's …_WFID and …_WFINST columns name it
        /// (in the delete's transaction); a list deletes its bills this way.</summary>
        protected void DeleteWorkflowOf(EntityManager entity, TDatabase db)
        {
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(entity.EntityTable.DeleteSql ?? "",
                @"^\s*delete\s+from\s+(\w+)\s+(where\s[^;]*)$", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
            string table = m.Groups[1].Value;
            if (!m.Success || db.ColumnType(table, table + "_WFID") == null || db.ColumnType(table, table + "_WFINST") == null) return;
            foreach (DataRow r in db.OpenDataSet(entity.BuildSql(db, "select " + table + "_WFID, " + table + "_WFINST from " + table + " " + m.Groups[2].Value)).Tables[0].Rows)
            {
                double inst;
                if (double.TryParse(r[1].ToString(), out inst) && inst != 0 && r[0].ToString().Trim() != "") _curWorkFlow.WFDelete(r[0].ToString().Trim(), inst, "");
            }
        }

        /// <summary>Ends the workflow instance of a bill being deleted (in the delete's transaction).</summary>
        protected void DeleteWorkflowInst(double inst)
        {
            if (WorkFlowId != "" && inst != 0) _curWorkFlow.WFDelete(WorkFlowId, inst, "");
        }

        /// <summary>After a workflow action the page ran went through (after the page's
        /// Master_wfAfterActionEvent, in the action's transaction): the base's own bookkeeping.</summary>
        protected virtual void AfterWorkflowAction(TWorkflow Sender, TWFAction Action) { }

        private void Master_WorkflowSubmitClick(object sender, EventArgs e) { RunWorkflow(TWFAction.Submit); }
        private void Master_WorkflowReturnClick(object sender, EventArgs e) { RunWorkflow(TWFAction.Back); }

        /// <summary>Submits the bill to its next step or sends it back: the page's checks
        /// (CanSubmit, ConfirmWFAction), then the workflow action, whose events reach the page's
        /// Master_BeforeAction, Master_wfOnGetParamEvent and Master_wfAfterActionEvent.</summary>
        protected virtual bool RunWorkflow(TWFAction action)
        {
            if (action == TWFAction.Submit && !CanSubmit()) return false;
            if (!ConfirmWFAction(action)) return false;
            TWorkflow wf = WiredWorkflow();
            bool done;
            try
            {
                wf.WFInfo(WorkFlowId, BillWorkFlowInst(), tSession.UserId);
                done = action == TWFAction.Submit ? wf.Submit("", "", "") : wf.Return("", "", "");
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message);
                return false;
            }
            if (!done) { ShowMessage(wf.ErrorMessage); return false; }
            WorkFlowInst = wf.WFInst;
            ShowMessage(action == TWFAction.Submit ? "提交成功！" : "退回成功！");
            return true;
        }
        private bool _wfWired;

        /// <summary>The names the page's Master_wfAfterActionEvent gives a submit and a send-back,
        /// as its markup names them (@Page WorkflowActions="Agree,Reject"); else the engine's.</summary>
        public string WorkflowActions { get; set; }

        private TWFAction PageAction(TWorkflow wf, TWFAction a)
        {
            string[] n = (WorkflowActions ?? "").Split(',');
            return n.Length == 2 ? wf.NamedFor(a, (TWFAction)Enum.Parse(typeof(TWFAction), n[0].Trim()), (TWFAction)Enum.Parse(typeof(TWFAction), n[1].Trim())) : a;
        }

        /// <summary>The page's workflow, its action events wired to the page's.</summary>
        private TWorkflow WiredWorkflow()
        {
            TWorkflow wf = _curWorkFlow;
            if (!_wfWired)
            {
                wf.OnBeforeAction += (TWorkflow s, TWFAction a, ref bool can) => Master_BeforeAction(s, a, ref can);
                wf.OnAfterAction += (s, a, done) => { Master_wfAfterActionEvent(s, PageAction(s, a), done); if (done) AfterWorkflowAction(s, a); };
                wf.OnGetParam += (TWorkflow s, string n, ref string v, ref bool ok) => Master_wfOnGetParamEvent(s, n, ref v, ref ok);
                _wfWired = true;
            }
            return wf;
        }

        /// <summary>A new bill of the page's workflow (its save, in the save's transaction) starts as
        /// a draft at the workflow's first step, awaiting its maker, recorded as after any action.</summary>
        protected void StartWorkflow()
        {
            WiredWorkflow().WFStart(WorkFlowId, tSession.UserId);
            WorkFlowInst = _curWorkFlow.WFInst;
        }

        // ---- print: the page adds its data sets, which are shown as tables to print ----

        private readonly List<KeyValuePair<string, DataSet>> _reportSets = new List<KeyValuePair<string, DataSet>>();

        /// <summary>Adds a data set to the printed report.</summary>
        public void AddUserReportDataSet(string name, DataSet ds) { _reportSets.Add(new KeyValuePair<string, DataSet>(name, ds)); }

        private readonly Dictionary<string, string> _reportTitles = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Names the report column field of data set setName (kind "S" text, "N" number).</summary>
        public void AddUserReportField(string setName, string field, string title, string kind)
        {
            _reportTitles[setName + "." + field] = title;
        }

        /// <summary>Adds the rows of a statement to the report as data set setName.</summary>
        public void AddUserReportSQL(string setName, SqlBuilder sql)
        {
            TDatabase db = sql.Database ?? TContextDatabases.GetDatabase("DBERP");
            AddUserReportDataSet(setName, db.OpenDataSet(sql));
        }

        public void AddUserReportSQL(string setName, string sql)
        {
            AddUserReportDataSet(setName, TContextDatabases.GetDatabase("DBERP").OpenDataSet(sql));
        }

        /// <summary>Adds the list's rows to the report.</summary>
        protected virtual void ReportDataSetAdd() { }

        /// <summary>Adds the record's own data to the report.</summary>
        protected virtual void ReportRecordSetAdd() { }

        /// <summary>Queries the data ReportRecordSetAdd registered, once the page's own ReportRecordSetAdd has set up its query.</summary>
        protected virtual void ReportRecordSetQuery() { }

        /// <summary>Gives the value of a report function the report does not know.</summary>
        protected virtual void OnReportUnknownFunction(string Name, string Params, ref string ValueType, ref string Value, TDatabase db) { }

        /// <summary>Print: collects the page's data sets and writes them as printable tables.</summary>
        protected void PrintReport()
        {
            _reportSets.Clear();
            ReportDataSetAdd();
            ReportRecordSetAdd();
            ReportRecordSetQuery();
            StringBuilder html = new StringBuilder();
            html.Append("<html><head><meta charset=\"utf-8\"><title>").Append(HttpUtility.HtmlEncode(UMName)).Append("</title></head><body onload=\"window.print()\">");
            html.Append("<h3>").Append(HttpUtility.HtmlEncode(UMName)).Append("</h3>");
            foreach (KeyValuePair<string, DataSet> set in _reportSets)
                foreach (DataTable t in set.Value.Tables)
                {
                    // A data set whose fields the page names prints those fields only, under their names.
                    string prefix = set.Key + ".";
                    bool named = _reportTitles.Keys.Any(k => k.StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
                    List<DataColumn> cols = t.Columns.Cast<DataColumn>().Where(c => !named || _reportTitles.ContainsKey(prefix + c.ColumnName)).ToList();
                    html.Append("<table border=\"1\" cellspacing=\"0\" cellpadding=\"2\"><tr>");
                    foreach (DataColumn c in cols)
                    {
                        string title;
                        if (!_reportTitles.TryGetValue(prefix + c.ColumnName, out title)) title = c.Caption;
                        html.Append("<th>").Append(HttpUtility.HtmlEncode(title)).Append("</th>");
                    }
                    html.Append("</tr>");
                    foreach (DataRow r in t.Rows)
                    {
                        html.Append("<tr>");
                        foreach (DataColumn c in cols) html.Append("<td>").Append(HttpUtility.HtmlEncode(EntityValues.ToText(r[c]))).Append("</td>");
                        html.Append("</tr>");
                    }
                    html.Append("</table><br/>");
                }
            html.Append("</body></html>");
            Response.Clear();
            Response.ContentType = "text/html";
            Response.Write(html.ToString());
            Context.ApplicationInstance.CompleteRequest();
            _printed = true;
        }
        private bool _printed;

        /// <summary>Print is offered on pages that supply report data (their own ReportDataSetAdd or
        /// ReportRecordSetAdd), attach on pages that say where their files go (their own
        /// BeforeAttach); the page may still hide them.</summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            MasterBase m = Master;
            if (m != null && (Overrides("ReportDataSetAdd", typeof(PageBase)) || Overrides("ReportRecordSetAdd", typeof(PageBase))))
                m.EnablePrintBtn = true;
            if (m != null && Overrides("BeforeAttach", typeof(PageBase))) m.EnableAttachBtn = true;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!_printed) base.Render(writer);
        }

        /// <summary>Wires the master's toolbar to the page; pages call it from Page_Load after
        /// setting UMID, CurMaster and their entities.</summary>
        public virtual void InitPage()
        {
            if (CurMaster == null) CurMaster = Master;
            if (_curWorkFlow == null) _curWorkFlow = _CurWorkFlow ?? new TWorkflow(tSession, null) { UMID = UMID };
            if (_CurWorkFlow == null) _CurWorkFlow = _curWorkFlow;
            string registered = RegisteredWorkflow(PageFile);
            if (registered != "")
            {
                if (WorkFlowId == "") WorkFlowId = _curWorkFlow.GetWFID(registered);
                if (CurMaster != null) { CurMaster.IsWorkFlow = true; CurMaster.Workflow = _curWorkFlow; }
                // The bill's state for this request (a first request loads it with the record).
                if (IsPostBack && WorkFlowInst != 0) _curWorkFlow.WFInfo(WorkFlowId, WorkFlowInst, tSession.UserId);
            }
            if (!string.IsNullOrEmpty(UMName) && string.IsNullOrEmpty(Title)) Title = UMName;
            if (CurMaster != null)
            {
                CurMaster.OnStandardPrint -= Master_PrintClick;
                CurMaster.OnStandardPrint += Master_PrintClick;
                CurMaster.OnStandardAttach -= Master_AttachClick;
                CurMaster.OnStandardAttach += Master_AttachClick;
                CurMaster.OnStandardWorkflow -= Master_WorkflowSubmitClick;
                CurMaster.OnStandardWorkflow += Master_WorkflowSubmitClick;
                CurMaster.OnStandardWorkflowReturn -= Master_WorkflowReturnClick;
                CurMaster.OnStandardWorkflowReturn += Master_WorkflowReturnClick;
            }
        }

        private void Master_PrintClick(object sender, EventArgs e) { PrintReport(); }

        /// <summary>The attachment window of the platform's file service.</summary>
        public const string AttachPage = "~/N_PUBLIC/AttachList.aspx";

        /// <summary>Attach: the page sets where the files go (BeforeAttach), then the attachment
        /// window opens on the bill's row (its WorkTableName_DOCGRPID group); a list attaches to
        /// its selected row, as its other record buttons act on it.</summary>
        private void Master_AttachClick(object sender, EventArgs e)
        {
            SingleGridBase list = this as SingleGridBase;
            if (list != null && list.ModuleGV != null && list.ModuleGV.SelectedIndex < 0) { ShowMessage("请先选择一条记录！"); return; }
            BeforeAttach();
            BraraRia.N_MODEL.Dialog.TAttachDocDlg dlg = new BraraRia.N_MODEL.Dialog.TAttachDocDlg
            {
                WorkTableName = _AttDoc.WorkTableName ?? "",
                UpdCondition = _AttDoc.UpdCondition ?? "",
                FJSFieldName = _AttDoc.FJSFieldName ?? "",
                FJSComponentName = _AttDoc.FJSComponentName ?? "",
                Filter = _AttDoc.Filter ?? "",
                control = this,
            };
            dlg.Invoke();
        }

        /// <summary>Whether the running page overrides the named virtual method of its base.</summary>
        protected bool Overrides(string method, Type baseType)
        {
            foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (m.Name == method && m.GetBaseDefinition().DeclaringType.IsAssignableFrom(baseType) && m.DeclaringType != baseType && baseType.IsAssignableFrom(m.DeclaringType))
                    return true;
            return false;
        }

        /// <summary>The page to go back to: ReturnUrl of the call, else the referrer.</summary>
        protected string ReturnUrl
        {
            get
            {
                string r = Request.QueryString["ReturnUrl"] ?? "";
                if (r.Length == 0 && ViewState["__ReturnUrl"] != null) r = (string)ViewState["__ReturnUrl"];
                if (r.Length == 0 && Request.UrlReferrer != null && !IsPostBack) r = Request.UrlReferrer.PathAndQuery;
                if (r.Length > 0) ViewState["__ReturnUrl"] = r;
                return r;
            }
        }

        /// <summary>The list's 新增 the page was given when opened for one of the list's records; a page
        /// opened by the list's 新增 is at that address itself.</summary>
        protected string ListNewUrl
        {
            get { return Request.QueryString["ListNew"] ?? (OpenedToAdd ? Request.RawUrl : ""); }
        }

        /// <summary>Whether the page was opened to add a record (not a copy).</summary>
        protected bool OpenedToAdd { get { return PageParam.CallAction == TPageCallAction.Add && Request.QueryString["Copy"] != "Y"; } }

        /// <summary>The page's own address opened for a copy of the entity's record, as its list's 复制
        /// opens it (the list's 新增 handed on): its keys, by field and by short name (BJCLID for
        /// XLXSBJCL_BJCLID), the columns the address names and those the page loaded the record by
        /// (its Param) take the record's values; a column no control shows keeps the address's.</summary>
        protected string CopyUrl(object entity)
        {
            System.Collections.Specialized.NameValueCollection q = HttpUtility.ParseQueryString(Request.Url.Query);
            EntityManager m = entity as EntityManager;
            foreach (EntityColumn c in EntityManager.ReadColumns(entity.GetType()).Where(x => x.IsKey || q["p." + x.DbField] != null || m != null && m.Param.ContainsKey(x.DbField)))
            {
                string v = Convert.ToString(c.GetValue(entity));
                if (v != "") q["p." + c.DbField] = q["p." + c.DbField.Substring(c.DbField.IndexOf('_') + 1)] = v;
            }
            q["_action"] = TPageCallAction.Add.ToString();
            q["Copy"] = "Y";
            q["ListNew"] = ListNewUrl;
            return Request.Path + "?" + q;
        }

        /// <summary>Opens the address in the page's window.</summary>
        protected void Go(string url)
        {
            if (string.IsNullOrEmpty(url)) return;
            Response.Redirect(url, false);
            Context.ApplicationInstance.CompleteRequest();
        }

        /// <summary>Goes back to ReturnUrl; a dialog, whose way back is the page its opener shows, closes
        /// as after its OK instead (a page opened in place in a dialog's window goes back).</summary>
        protected void GoBack()
        {
            RunScript("if(" + IsDialog() + "){window.close();}else{" + BackScript() + "}");
        }
    }
}
