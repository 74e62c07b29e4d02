// Stand-in for the platform's page bases of the page model: the query form (SingleQueryBase)
// hands its conditions to the list; the list (SingleGridBase) runs its entity's query into the
// grid and opens the card with the selected row's keys in the URL; the card (SingleCardBase)
// loads, shows, checks, saves and deletes one entity row, calling the pages' hooks in order.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;

namespace BraraRia.N_MODEL.Page
{
    /// <summary>Query form: its controls give the named query's conditions, which go to the list.</summary>
    public class SingleQueryBase : PageBase
    {
        public Table CurQueryTable { get; set; }
        public TBaseNamedQuery CurQueryEntity { get; set; }

        public override void InitPage()
        {
            base.InitPage();
            if (CurMaster != null)
            {
                CurMaster.OnStandardQuery -= Master_OnStandardQueryClick;
                CurMaster.OnStandardQuery += Master_OnStandardQueryClick;
                CurMaster.OnStandardBack -= Master_OnBackClick;
                CurMaster.OnStandardBack += Master_OnBackClick;
            }
            if (!IsPostBack) SetComboxItems();
            SetControlState();
            if (!IsPostBack && CurQueryEntity != null && Request.QueryString["Condition"] != null)
            {
                CurQueryEntity.UnSerializeCondition(Request.QueryString["Condition"]);
                foreach (TNamedQueryField f in CurQueryEntity.Fields)
                {
                    System.Web.UI.Control c = QueryControl(f.FieldName);
                    if (c != null && !f.IsEmpty) EntityValues.SetControlText(c, f.Value);
                }
            }
        }

        private static readonly string[] Prefixes = { "cbx", "txt", "dat", "chk", "drp", "num", "hid", "lst", "ddl", "cmb", "rdo", "" };
        private static readonly string[] Suffixes = { "ComboBox", "TextBox", "DropDown", "List", "Box", "Text", "Check", "Date" };

        /// <summary>The control of a condition: the one whose id is a prefix and the field name
        /// (cbxJGBID, txtXLXHID, datBJRQS), else one whose id is the field name and a kind (JgbidComboBox).</summary>
        protected System.Web.UI.Control QueryControl(string fieldName)
        {
            System.Web.UI.Control root = (System.Web.UI.Control)CurQueryTable ?? this;
            // A condition named after its column (TABLE_FIELD) has the control of FIELD.
            int us = fieldName.IndexOf('_');
            string[] names = us > 0 && us < fieldName.Length - 1 ? new[] { fieldName, fieldName.Substring(us + 1) } : new[] { fieldName };
            foreach (string name in names)
                foreach (string prefix in Prefixes)
                {
                    System.Web.UI.Control c = EntityValues.FindControlDeep(root, prefix + name);
                    if (c != null && EntityValues.GetControlText(c) != null) return c;
                }
            return FindBySuffix(root, fieldName);
        }

        private static System.Web.UI.Control FindBySuffix(System.Web.UI.Control root, string fieldName)
        {
            foreach (System.Web.UI.Control c in root.Controls)
            {
                string id = c.ID ?? "";
                foreach (string s in Suffixes)
                    if (id.Length > s.Length && id.EndsWith(s, StringComparison.Ordinal)
                        && string.Equals(id.Substring(0, id.Length - s.Length), fieldName, StringComparison.OrdinalIgnoreCase)
                        && EntityValues.GetControlText(c) != null)
                        return c;
                System.Web.UI.Control found = FindBySuffix(c, fieldName);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Reads each condition from its control.</summary>
        public virtual void InitEntityByCondition()
        {
            if (CurQueryEntity == null) return;
            foreach (TNamedQueryField f in CurQueryEntity.Fields)
            {
                System.Web.UI.Control c = QueryControl(f.FieldName);
                if (c == null) continue;
                // A ticked box is the condition "True" (the lists compare with "True"), else "False".
                CheckBox box = c as CheckBox;
                f.Value = box != null ? box.Checked.ToString() : EntityValues.GetControlText(c) ?? "";
                ListControl l = c as ListControl;
                f.DisplayText = l != null && l.SelectedItem != null ? l.SelectedItem.Text : f.Value;
            }
        }

        /// <summary>The page's own checks of the conditions before the query runs.</summary>
        protected virtual bool QueryLogicValid() { return true; }

        protected virtual void Master_OnQuery()
        {
            InitEntityByCondition();
            if (!QueryLogicValid() || !QueryValid()) return;
            string back = ReturnUrl;
            string cond = CurQueryEntity != null ? CurQueryEntity.SerializeCondition() : "";
            if (back.Length == 0)
            {
                // Opened on its own: the conditions go to the module's list (its entry page).
                BraraRia.N_MISPRO.Mac.ModuleInfo m = BraraRia.N_MISPRO.Mac.Current.Modules.Find(x => x.UMID == UMID && x.EntryPage != null);
                if (m == null) { ShowMessage("未找到模块的列表页面！"); return; }
                back = ResolveUrl(m.EntryPage);
                // A module whose entry is this query form lists in the list page of its name (XLBJD_BJLRInfo -> XLBJD_BJLRList).
                string self = System.IO.Path.GetFileNameWithoutExtension(m.EntryPage);
                string list = System.Text.RegularExpressions.Regex.Replace(self, "(Info|Query)$", "List") + ".aspx";
                if (string.Equals(self + ".aspx", System.IO.Path.GetFileName(Request.Path), StringComparison.OrdinalIgnoreCase)
                    && System.Web.Hosting.HostingEnvironment.VirtualPathProvider.FileExists("~/" + list))
                    back = ResolveUrl("~/" + list);
            }
            string url = RemoveParam(back, "Condition");
            url += (url.Contains("?") ? "&" : "?") + "Condition=" + HttpUtility.UrlEncode(cond);
            Go(url);
        }

        private void Master_OnStandardQueryClick(object sender, EventArgs e) { Master_OnQuery(); }
        private void Master_OnBackClick(object sender, EventArgs e) { GoBack(); }

        internal static string RemoveParam(string url, string name)
        {
            int q = url.IndexOf('?');
            if (q < 0) return url;
            string[] parts = url.Substring(q + 1).Split('&').Where(p => !p.StartsWith(name + "=", StringComparison.OrdinalIgnoreCase)).ToArray();
            return parts.Length == 0 ? url.Substring(0, q) : url.Substring(0, q + 1) + string.Join("&", parts);
        }
    }

    /// <summary>List: the module's records in a grid, with the toolbar to query, add, copy, edit,
    /// view and delete them.</summary>
    public class SingleGridBase : PageBase
    {
        private const string SelField = "__LISTSEL";
        private TPageParams _linkParam = new TPageParams();
        private bool _queried;

        public TGridViewEx ModuleGV { get; set; }
        public EntityManager CurEntity { get; set; }
        public TBaseNamedQuery CurQueryEntity { get; set; }
        /// <summary>The card page the list opens.</summary>
        public string sURLTarget { get; set; } = "";
        /// <summary>The query form the query button opens.</summary>
        public string sQueryURLTarget { get; set; } = "";
        /// <summary>Columns of the query result that identify a row (handed to the card).</summary>
        public string[] DataKeyNames { get; set; }
        /// <summary>Values handed to the query form the query button opens.</summary>
        public TPageParams QueryPageParam { get; set; }

        /// <summary>Whether delete removes the rows whose check boxes are ticked (else the selected row).</summary>
        public bool CanDeleteCheckedRows { get; set; }

        /// <summary>Extra values for the current row's card link, added in RowDataBound.</summary>
        public TPageParams LinkPageParam { get { return _linkParam; } }

        /// <summary>Whether the list queries when it opens: conditions were handed on, it has no query form,
        /// or a page opened it as a dialog to choose from (it clicks the opener's button, ClickBtn, on closing).</summary>
        public bool IsDefaultExecute
        {
            get { return Request.QueryString["Condition"] != null || string.IsNullOrEmpty(sQueryURLTarget) || Request.QueryString["ClickBtn"] != null; }
        }

        /// <summary>Values handed to the card when a record is added (kept over postbacks).</summary>
        public void SetNewFormParam(TPageParams pp) { ViewState["__NewFormParam"] = (pp ?? new TPageParams()).ToQueryString(); }

        private TPageParams NewFormParam
        {
            get { return TPageParams.FromQueryString(HttpUtility.ParseQueryString(ViewState["__NewFormParam"] as string ?? "")); }
        }

        public override void InitPage()
        {
            base.InitPage();
            MasterBase m = CurMaster;
            if (m != null)
            {
                m.OnStandardQuery -= Master_QueryClick; m.OnStandardQuery += Master_QueryClick;
                m.OnStandardRefresh -= Master_RefreshClick; m.OnStandardRefresh += Master_RefreshClick;
                m.OnStandardNew -= Master_NewClick; m.OnStandardNew += Master_NewClick;
                m.OnStandardCopy -= Master_CopyClick; m.OnStandardCopy += Master_CopyClick;
                m.OnStandardEdit -= Master_EditClick; m.OnStandardEdit += Master_EditClick;
                m.OnStandardView -= Master_ViewClick; m.OnStandardView += Master_ViewClick;
                m.OnStandardDelete -= Master_DeleteClick; m.OnStandardDelete += Master_DeleteClick;
                // The toolbar opens the card on the client, with the selected row's link; a page
                // that clears a button's script takes that button's postback over.
                if (!IsPostBack && !string.IsNullOrEmpty(sURLTarget))
                    foreach (KeyValuePair<gtToolButton, string> b in ListButtons(m))
                        if (string.IsNullOrEmpty(b.Key.OnClientClick))
                        {
                            b.Key.OnClientClick = "OpenCardForm('" + b.Value + "');return false;";
                            ViewState["__Script" + b.Value] = true;
                        }
            }
            // The module's list (its entry page) runs the workflow of the module's workflow page on
            // its selected rows: 提交 and 退回 show for every row, the action answers for the row.
            if (WorkFlowId == "" && BraraRia.N_MISPRO.Mac.Current.Modules.Exists(x => x.UMID == UMID && string.Equals(x.EntryPage, PageFile, StringComparison.OrdinalIgnoreCase)))
                WorkFlowId = _curWorkFlow.GetWFID(RegisteredWorkflow(null));
            if (WorkFlowId != "" && m != null) m.EnableWorkflowBtn = true;
            if (ModuleGV != null)
            {
                // A postback keeps the names the rows were bound with (the page's, then the rows'
                // workflow keys …_WFID, …_WFINST), by which the grid gives back each row's keys.
                if (DataKeyNames != null && !(IsPostBack && ModuleGV.DataKeyNames != null && ModuleGV.DataKeyNames.Take(DataKeyNames.Length).SequenceEqual(DataKeyNames)))
                    ModuleGV.DataKeyNames = DataKeyNames;
                ModuleGV.PageIndexChanging -= moduleGV_PageIndexChanging; ModuleGV.PageIndexChanging += moduleGV_PageIndexChanging;
                ModuleGV.RowDataBound -= moduleGV_RowDataBound; ModuleGV.RowDataBound += moduleGV_RowDataBound;
                ModuleGV.Sorting -= moduleGV_Sorting; ModuleGV.Sorting += moduleGV_Sorting;
                ModuleGV.RowDoubleClick -= moduleGV_RowDoubleClick; ModuleGV.RowDoubleClick += moduleGV_RowDoubleClick;
                string sel = Request.Form[SelField];
                int i;
                if (IsPostBack && sel != null && int.TryParse(sel, out i) && i >= 0 && i < ModuleGV.Rows.Count) ModuleGV.SelectedIndex = i;
            }
            if (!IsPostBack && Request.QueryString["Kept"] != null)
            {
                System.Collections.Specialized.NameValueCollection kept = HttpUtility.ParseQueryString(Request.QueryString["Kept"]);
                foreach (string k in kept.AllKeys)
                {
                    HiddenField h = FindControl(k) as HiddenField;
                    if (h != null) h.Value = kept[k];
                }
            }
            if (!IsPostBack && CurQueryEntity != null && Request.QueryString["Condition"] != null)
                CurQueryEntity.UnSerializeCondition(Request.QueryString["Condition"]);
            else if (IsPostBack && CurQueryEntity != null && ViewState["__Condition"] != null)
            {
                // The conditions of the last request, for the fields the page has not set again.
                TBaseNamedQuery kept = new TBaseNamedQuery();
                kept.UnSerializeCondition((string)ViewState["__Condition"]);
                foreach (TNamedQueryField f in kept.Fields)
                {
                    TNamedQueryField cur = CurQueryEntity.FieldByName(f.FieldName);
                    if (cur.IsEmpty) { cur.Value = f.Value; cur.DisplayText = f.DisplayText; }
                }
            }
            RegisterListScript();
        }

        protected override void OnLoadComplete(EventArgs e)
        {
            base.OnLoadComplete(e);
            if (!IsPostBack && !_queried && ModuleGV != null && IsDefaultExecute && CurEntity != null)
                Master_OnStandardQuery(null, null);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // The card is not opened by a double click the page's script took over: the grid posts it back to the page's own handler only.
            if (ModuleGV != null && ModuleGV.OnClientDblClick != "") ModuleGV.RowDoubleClick -= moduleGV_RowDoubleClick;
            if (CurQueryEntity != null) ViewState["__Condition"] = CurQueryEntity.SerializeCondition();
            ClientScript.RegisterHiddenField(SelField, ModuleGV != null ? ModuleGV.SelectedIndex.ToString() : "-1");
            ClientScript.RegisterHiddenField("__LISTNEWURL", CardUrl("Add", NewFormParam));
        }

        /// <summary>Takes the conditions the list was last queried with (kept over postbacks, else
        /// handed on by the query form) into CurQueryEntity.</summary>
        protected void LoadQueryCondition()
        {
            if (CurQueryEntity == null) return;
            string kept = ViewState["__Condition"] as string ?? Request.QueryString["Condition"];
            if (!string.IsNullOrEmpty(kept)) CurQueryEntity.UnSerializeCondition(kept);
        }

        /// <summary>Keeps CurQueryEntity's conditions as the list's conditions for the next requests.</summary>
        protected void UpdateQueryCondition()
        {
            if (CurQueryEntity != null) ViewState["__Condition"] = CurQueryEntity.SerializeCondition();
        }

        /// <summary>The list has no condition controls of its own: the conditions handed on by the
        /// query form (or kept from the last request) were taken into CurQueryEntity by InitPage.</summary>
        public virtual void InitEntityByCondition() { }

        /// <summary>Runs the list's query. A page that overrides this sets its SQL and binds the
        /// grid itself; otherwise the entity's QuerySelSql with the conditions is bound.</summary>
        protected virtual void Master_OnStandardQuery(object sender, EventArgs e)
        {
            _queried = true;
            InitEntityByCondition();
            if (ModuleGV != null) ModuleGV.SelectedIndex = -1;
            if (CurEntity != null && ModuleGV != null && !Overrides("Master_OnStandardQuery", typeof(SingleGridBase)))
            {
                ApplyConditions();
                CurEntity.GridDataBind(ModuleGV, tSession);
            }
        }

        /// <summary>Narrows the entity's QuerySelSql by the handed-on conditions.</summary>
        protected void ApplyConditions()
        {
            if (CurQueryEntity != null && CurEntity != null) CurEntity.ApplyQueryConditions(CurQueryEntity);
        }

        /// <summary>Shows another page of the list: with the SQL the page set (when it overrides
        /// this), else by its own query, else by the entity's query and conditions.</summary>
        protected virtual void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Without an event (the pages call it to refresh) the current page is shown again.
            if (e != null) ModuleGV.PageIndex = e.NewPageIndex;
            ModuleGV.SelectedIndex = -1;
            if (CurEntity == null) return;
            if (Overrides("moduleGV_PageIndexChanging", typeof(SingleGridBase))) CurEntity.GridDataBind(ModuleGV, tSession);
            else if (Overrides("Master_OnStandardQuery", typeof(SingleGridBase))) Master_OnStandardQuery(sender, e);
            else { ApplyConditions(); CurEntity.GridDataBind(ModuleGV, tSession); }
        }

        protected virtual void moduleGV_Sorting(object sender, GridViewSortEventArgs e)
        {
            if (CurEntity == null) return;
            string sql = CurEntity.EntityTable.QuerySelSql ?? "";
            int order = sql.LastIndexOf(" order by ", StringComparison.OrdinalIgnoreCase);
            if (order >= 0) sql = sql.Substring(0, order);
            CurEntity.EntityTable.QuerySelSql = sql + " order by " + e.SortExpression;
            CurEntity.GridDataBind(ModuleGV, tSession);
        }

        /// <summary>Gives each data row the card link of its keys (with LinkPageParam) and the
        /// click that selects it; a double click opens the card.</summary>
        protected virtual void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType != DataControlRowType.DataRow) return;
            Dictionary<string, string> pp = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (ModuleGV.DataKeyNames != null && ModuleGV.DataKeys.Count > e.Row.RowIndex)
                foreach (string k in ModuleGV.DataKeyNames)
                    pp[k] = Convert.ToString(ModuleGV.DataKeys[e.Row.RowIndex][k]).Trim();
            foreach (string k in _linkParam.Names.ToList()) pp[k] = _linkParam.GetString(k);
            // A row the page links to a card of its own (LinkPageParam.UrlPath, and UMID) opens that card.
            string rowCard = string.IsNullOrEmpty(_linkParam.UrlPath) ? "" : _linkParam.UrlPath + "|" + (_linkParam.UMID != 0 ? _linkParam.UMID : UMID);
            _linkParam = new TPageParams();
            string link = string.Join("&", pp.Select(kv => "p." + HttpUtility.UrlEncode(kv.Key) + "=" + HttpUtility.UrlEncode(kv.Value)).ToArray());
            e.Row.Attributes["data-keys"] = link;
            // Kept for the toolbar's and the double click's postbacks, which open the same card.
            KeepRowValue("__RowLinks", e.Row.RowIndex, link);
            KeepRowValue("__RowCards", e.Row.RowIndex, rowCard);
            e.Row.Attributes["onclick"] = "SelectListRow(this," + e.Row.RowIndex + ");";
            e.Row.Style["cursor"] = "pointer";
        }

        /// <summary>Keeps a value of each bound row in the view state list under key (started afresh at row 0).</summary>
        private void KeepRowValue(string key, int row, string value)
        {
            System.Collections.ArrayList list = row == 0 ? null : ViewState[key] as System.Collections.ArrayList;
            if (list == null) list = new System.Collections.ArrayList();
            while (list.Count <= row) list.Add("");
            list[row] = value;
            ViewState[key] = list;
        }

        /// <summary>A double-clicked row opens in the card (editing, or viewing when edit is off),
        /// unless the page's client script took the double click over (the grid's OnClientDblClick).</summary>
        protected virtual void moduleGV_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            if (ModuleGV.OnClientDblClick != "" || string.IsNullOrEmpty(sURLTarget) && SelectedCard() == "") return;
            OpenSelected(CurMaster != null && !CurMaster.EnableEditBtn ? "View" : "Edit");
        }

        private void RegisterListScript()
        {
            string card = sURLTarget.Length > 0 ? ResolveUrl(sURLTarget) : "";
            string back = HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.RawUrl));
            string js = @"
function SelectListRow(tr,i){var f=document.forms[0];var h=f.elements['" + SelField + @"'];if(h)h.value=i;
 var rows=tr.parentNode.rows;for(var r=0;r<rows.length;r++){rows[r].style.backgroundColor='';}tr.style.backgroundColor='#C6DBF7';window.__listKeys=tr.getAttribute('data-keys');}
function OpenCardForm(action){var url='" + HttpUtility.JavaScriptStringEncode(card) + @"';if(!url)return;
 var n=document.forms[0].elements['__LISTNEWURL'];if(action=='INSERT'){location.href=n?n.value:url;return;}
 if(!window.__listKeys){alert('请先选择一条记录！');return;}
 var a=action=='COPY'?'Add&Copy=Y':(action=='VIEW'?'View':'Edit');
 location.href=url+(url.indexOf('?')<0?'?':'&')+window.__listKeys+'&_action='+a+'&UMID=" + UMID + @"&ReturnUrl=" + back + @"'+(n?'&ListNew='+encodeURIComponent(n.value):'');}";
            ClientScript.RegisterClientScriptBlock(typeof(SingleGridBase), "listjs", js, true);
        }

        /// <summary>URL of the card for an action ("Add", "Copy", "Edit", "View"), with the given
        /// values (p.NAME=...) and the way back; a card opened for a record (the list's, or the one
        /// the row links to) is also given the list's 新增 of that card (ListNew).</summary>
        protected string CardUrl(string action, TPageParams pp)
        {
            string card = action == "Add" ? "" : SelectedCard();
            string page = card.Length > 0 ? card.Split('|')[0] : sURLTarget;
            int umid = card.Length > 0 ? int.Parse(card.Split('|')[1]) : UMID;
            string url = CardUrl(action, pp, page, umid);
            return action == "Add" || url == "" ? url : url + "&ListNew=" + HttpUtility.UrlEncode(CardUrl("Add", NewFormParam, page, umid));
        }

        /// <summary>The card the selected row links to ("page|UMID"), empty when it has none of its own.</summary>
        private string SelectedCard()
        {
            System.Collections.ArrayList cards = ViewState["__RowCards"] as System.Collections.ArrayList;
            if (ModuleGV == null || cards == null || ModuleGV.SelectedIndex < 0 || ModuleGV.SelectedIndex >= cards.Count) return "";
            return (string)cards[ModuleGV.SelectedIndex];
        }

        private string CardUrl(string action, TPageParams pp, string sURLTarget, int UMID)
        {
            if (string.IsNullOrEmpty(sURLTarget)) return "";
            TPageParams p = new TPageParams();
            if (pp != null) foreach (string k in pp.Names) p.AddString(k, pp.GetString(k));
            p.CallAction = action == "Edit" ? TPageCallAction.Edit : action == "View" ? TPageCallAction.View : TPageCallAction.Add;
            string url = ResolveUrl(sURLTarget);
            return url + (url.Contains("?") ? "&" : "?") + p.ToQueryString() + (action == "Copy" ? "&Copy=Y" : "")
                + "&UMID=" + UMID + "&ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl);
        }

        /// <summary>The selected row's link as parameters: its keys and the values the page added
        /// in RowDataBound (LinkPageParam).</summary>
        protected TPageParams SelectedKeys()
        {
            if (ModuleGV == null || ModuleGV.SelectedIndex < 0 || ModuleGV.SelectedDataKey == null) return null;
            System.Collections.ArrayList links = ViewState["__RowLinks"] as System.Collections.ArrayList;
            if (links != null && ModuleGV.SelectedIndex < links.Count)
                return TPageParams.FromQueryString(HttpUtility.ParseQueryString((string)links[ModuleGV.SelectedIndex]));
            TPageParams pp = new TPageParams();
            foreach (string k in ModuleGV.DataKeyNames) pp.AddString(k, Convert.ToString(ModuleGV.SelectedDataKey[k]).Trim());
            return pp;
        }

        private void Master_QueryClick(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(sQueryURLTarget)) { Master_OnStandardQuery(sender, e); return; }
            string url = ResolveUrl(sQueryURLTarget);
            string back = SingleQueryBase.RemoveParam(SingleQueryBase.RemoveParam(Request.RawUrl, "Condition"), "Kept");
            // The list's hidden fields (values its buttons and dialogs set) come back with the conditions.
            string kept = string.Join("&", EntityValues.Descendants<HiddenField>(this).Where(h => h.Value != "").Select(h => HttpUtility.UrlEncode(h.UniqueID) + "=" + HttpUtility.UrlEncode(h.Value)).ToArray());
            if (kept != "") back += (back.Contains("?") ? "&" : "?") + "Kept=" + HttpUtility.UrlEncode(kept);
            url += (url.Contains("?") ? "&" : "?") + "ReturnUrl=" + HttpUtility.UrlEncode(back) + "&UMID=" + UMID;
            if (QueryPageParam != null) url += "&" + QueryPageParam.ToQueryString();
            if (CurQueryEntity != null) url += "&Condition=" + HttpUtility.UrlEncode(CurQueryEntity.SerializeCondition());
            Go(url);
        }

        private static Dictionary<gtToolButton, string> ListButtons(MasterBase m)
        {
            return new Dictionary<gtToolButton, string> { { m.StandardNewButton, "INSERT" }, { m.StandardCopyButton, "COPY" },
                { m.StandardEditButton, "EDIT" }, { m.StandardViewButton, "VIEW" } };
        }

        /// <summary>Whether the page cleared the script the list gave the button (its own handler
        /// then acts on the click).</summary>
        private bool PageHandles(object button, string action)
        {
            gtToolButton b = button as gtToolButton;
            return b != null && ViewState["__Script" + action] != null && string.IsNullOrEmpty(b.OnClientClick);
        }

        private void Master_RefreshClick(object sender, EventArgs e) { Master_OnStandardQuery(sender, e); }
        private void Master_NewClick(object sender, EventArgs e) { if (!PageHandles(sender, "INSERT")) Go(CardUrl("Add", NewFormParam)); }
        private void Master_CopyClick(object sender, EventArgs e) { if (!PageHandles(sender, "COPY")) OpenSelected("Copy"); }
        private void Master_EditClick(object sender, EventArgs e) { if (!PageHandles(sender, "EDIT")) OpenSelected("Edit"); }
        private void Master_ViewClick(object sender, EventArgs e) { if (!PageHandles(sender, "VIEW")) OpenSelected("View"); }

        private void OpenSelected(string action)
        {
            TPageParams keys = SelectedKeys();
            if (keys == null) { ShowMessage("请先选择一条记录！"); return; }
            Go(CardUrl(action, keys));
        }

        private void Master_DeleteClick(object sender, EventArgs e)
        {
            List<int> rows = new List<int>();
            if (CanDeleteCheckedRows && ModuleGV != null)
                foreach (string s in ModuleGV.CheckedRowIndexs.Split(','))
                {
                    int i;
                    if (int.TryParse(s.Trim(), out i) && i >= 0 && i < ModuleGV.Rows.Count) rows.Add(i);
                }
            if (rows.Count == 0 && ModuleGV != null && ModuleGV.SelectedIndex >= 0) rows.Add(ModuleGV.SelectedIndex);
            if (ModuleGV != null && rows.Count == 0) { ShowMessage("请先选择一条记录！"); return; }
            TDatabase db = CurEntity.Database;
            db.BeginTrans();
            try
            {
                foreach (int row in rows.Count > 0 ? rows : new List<int> { -1 })
                {
                    if (row >= 0) ModuleGV.SelectedIndex = row;
                    // The page's check runs for each row, with that row selected (pages take its keys there).
                    if (!Master_BeforeDeleteAction(sender, e)) { db.RollbackTrans(); return; }
                    bool done = false;
                    BeforeDelete(db, ref done);
                    if (done)
                    {
                        DeleteWorkflowOf(CurEntity, db);
                        CurEntity.Delete(db);
                        AfterDelete(db, ref done);
                    }
                    if (!done) { db.RollbackTrans(); return; }
                }
                db.CommitTrans();
            }
            catch (Exception ex)
            {
                db.RollbackTrans();
                ShowMessage("删除失败：" + ex.Message);
                return;
            }
            if (ModuleGV != null) { ModuleGV.SelectedIndex = -1; ModuleGV.CheckedRowIndexs = ""; }
            Master_AfterDeleteAction(sender, e);
        }

        /// <summary>The selected row's workflow instance (its …_WFINST key); 0 for a bill that has
        /// none yet, whose submit starts one.</summary>
        protected override double BillWorkFlowInst()
        {
            double inst = 0;
            string key = ModuleGV == null || ModuleGV.DataKeyNames == null ? null
                : ModuleGV.DataKeyNames.FirstOrDefault(k => k.EndsWith("_WFINST", StringComparison.OrdinalIgnoreCase));
            if (key != null && ModuleGV.SelectedDataKey != null) double.TryParse(Convert.ToString(ModuleGV.SelectedDataKey[key]), out inst);
            return inst;
        }

        /// <summary>A list runs a workflow action on each ticked row (else the selected row) in turn,
        /// as the card does on its bill, then lists again to show the rows' new state.</summary>
        protected override bool RunWorkflow(TWFAction action)
        {
            List<int> rows = new List<int>();
            if (ModuleGV != null && ModuleGV.CheckBox)
                foreach (string s in ModuleGV.CheckedRowIndexs.Split(','))
                {
                    int i;
                    if (int.TryParse(s.Trim(), out i) && i >= 0 && i < ModuleGV.Rows.Count) rows.Add(i);
                }
            if (rows.Count == 0 && ModuleGV != null && ModuleGV.SelectedIndex >= 0) rows.Add(ModuleGV.SelectedIndex);
            if (rows.Count == 0) { ShowMessage("请先选择一条记录！"); return false; }
            bool done = false;
            foreach (int row in rows)
            {
                ModuleGV.SelectedIndex = row;
                if (!base.RunWorkflow(action)) break;
                done = true;
            }
            if (done) Master_RefreshClick(null, EventArgs.Empty);
            return done;
        }

        /// <summary>The page's check before a delete; false stops it.</summary>
        protected virtual bool Master_BeforeDeleteAction(object sender, EventArgs e) { return true; }

        /// <summary>In the delete's transaction, before it: the base takes the selected row's keys
        /// into the entity and lets the delete go ahead (ActionIsDone = true).</summary>
        protected virtual void BeforeDelete(TDatabase db, ref bool ActionIsDone)
        {
            if (ModuleGV != null && ModuleGV.SelectedDataKey != null && ModuleGV.DataKeyNames != null)
                foreach (string k in ModuleGV.DataKeyNames)
                {
                    EntityColumn c = CurEntity.ColumnByField(k);
                    if (c != null && !CurEntity.Param.ContainsKey(k)) c.SetValue(CurEntity, ModuleGV.SelectedDataKey[k]);
                }
            ActionIsDone = true;
        }

        /// <summary>In the delete's transaction, after it; ActionIsDone = false rolls it back.</summary>
        protected virtual void AfterDelete(TDatabase db, ref bool ActionIsDone) { }

        /// <summary>After the delete is committed: the base lists again unless the page does.</summary>
        protected virtual bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            if (!Overrides("Master_AfterDeleteAction", typeof(SingleGridBase)))
            {
                if (Overrides("Master_OnStandardQuery", typeof(SingleGridBase))) Master_OnStandardQuery(sender, e);
                else if (CurEntity != null && ModuleGV != null) { ModuleGV.SelectedIndex = -1; CurEntity.GridDataBind(ModuleGV, tSession); }
            }
            return true;
        }
    }

    /// <summary>Record card: shows one entity row for a new record, a copy, editing or viewing,
    /// and saves or deletes it.</summary>
    public class SingleCardBase : PageBase
    {
        public EntityManager CurEntity { get; set; }

        /// <summary>The card's state: new, copy (saved as new), edit or browse (kept over postbacks).</summary>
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
                return TControlState.Edit;
            }
            set { ViewState["__ControlState"] = value; }
        }

        public bool IsInsert { get { return ControlState == TControlState.Add || ControlState == TControlState.Copy; } }
        public bool IsView { get { return ControlState == TControlState.Browse; } }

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
                m.OnStandardEdit -= Master_EditClick; m.OnStandardEdit += Master_EditClick;
            }
            InitQueryString();
            if (!IsPostBack)
            {
                string r = ReturnUrl;
                ControlState = ControlState;
                // The columns whose controls the page's load set before InitPage (a note's field
                // code from its list): each new record of the card keeps them. Filling a combo sets none.
                System.Collections.Hashtable set = new System.Collections.Hashtable();
                if (CurEntity != null && textsBefore != null)
                    foreach (EntityColumn c in CurEntity.Columns)
                    {
                        System.Web.UI.Control ctl = EntityValues.FindControlDeep(this, c.CtrlName);
                        if (ctl != null && !(ctl is ListControl) && textsBefore.ContainsKey(ctl) && EntityValues.GetControlText(ctl) != textsBefore[ctl]) set[c.DbField] = EntityValues.GetControlText(ctl);
                    }
                if (set.Count > 0) ViewState["__PageSet"] = set;
                if (ControlState == TControlState.Add) OnNewRecorder();
                else
                {
                    LoadRecord();
                    if (ControlState == TControlState.Copy) OnCopyRecorder();
                }
                AskCanEdit();
                // The combos are filled for the record shown, after the page's own load (OnLoad):
                // the pages' SetComboxItems read the values OnNewRecorder/LoadRecord set (a view
                // keeps only the current value) and the combos the page fills after InitPage.
                fillCombos = true;
                SetControlState();
            }
            // The state's inputs were set when it began (they keep over postbacks); its toolbar
            // is set again each request.
            else ToolbarState();
        }

        private bool fillCombos;

        /// <summary>The controls' texts before the page's own load (Page_Load) of the first request.</summary>
        private Dictionary<System.Web.UI.Control, string> textsBefore;

        protected override void OnLoad(EventArgs e)
        {
            if (!IsPostBack) textsBefore = EntityValues.Descendants<System.Web.UI.Control>(this).ToDictionary(c => c, EntityValues.GetControlText);
            base.OnLoad(e);
            if (fillCombos)
            {
                fillCombos = false;
                // The record's combos the page fills itself (empty until then), for 修改 on a viewed card.
                ViewState["__PageCombos"] = RecordCombos().Where(p => p.Value.Items.Count == 0).Select(p => p.Key.DbField).ToArray();
                SetComboxItems();
            }
        }

        /// <summary>The combos showing the record's columns.</summary>
        private IEnumerable<KeyValuePair<EntityColumn, ListControl>> RecordCombos()
        {
            if (CurEntity == null) yield break;
            foreach (EntityColumn c in CurEntity.Columns)
            {
                ListControl l = EntityValues.FindControlDeep(this, c.CtrlName) as ListControl;
                if (l is gtComboBox || l is gtCheckedDropDownList) yield return new KeyValuePair<EntityColumn, ListControl>(c, l);
            }
        }


        /// <summary>Takes the values handed in the URL into the entity's columns of the same name.</summary>
        protected void TakeKeysFromParams()
        {
            if (CurEntity == null) return;
            foreach (string k in PageParam.Names)
            {
                EntityColumn c = CurEntity.ColumnByField(k);
                if (c != null) c.SetValue(CurEntity, PageParam.GetString(k));
            }
        }

        /// <summary>Loads the record whose keys the URL hands on and shows it.</summary>
        protected virtual void LoadRecord()
        {
            if (CurEntity == null) return;
            TakeKeysFromParams();
            if (!CurEntity.LoadEntity(CurEntity.Database))
            {
                // A dialog opened with no action and no key of its record has none to miss, nor
                // has an entity that declares no key.
                if (CurEntity.Columns.Any(c => c.IsKey) && (PageParam.CallAction != TPageCallAction.None || CurEntity.Columns.Any(c => c.IsKey && PageParam.ContainsKey(c.DbField))))
                    ShowMessage("记录不存在或已被删除！");
                return;
            }
            CurEntity.SetControlValues(this);
            LoadWorkflowState();
        }

        /// <summary>Shows a new record: defaults, then the values handed in the URL, then those the page set before InitPage.</summary>
        protected virtual void OnNewRecorder()
        {
            if (CurEntity == null) return;
            CurEntity.ClearEntity();
            TakeKeysFromParams();
            if (!OpenedToAdd) ClearOwnKeys(false);
            System.Collections.Hashtable set = ViewState["__PageSet"] as System.Collections.Hashtable;
            if (set != null) foreach (EntityColumn c in CurEntity.Columns.Where(x => set.ContainsKey(x.DbField))) c.SetValue(CurEntity, set[c.DbField]);
            CurEntity.SetControlValues(this);
        }

        /// <summary>After a copied record is shown: it is saved as a new one, so its own number is cleared.</summary>
        protected virtual void OnCopyRecorder()
        {
            if (CurEntity != null) ClearOwnKeys(true);
        }

        /// <summary>Clears the record's own keys (in the entity and their controls); those that tie it
        /// to its parent, as the list's 新增 hands them (a card opened to add was given them), stay,
        /// whether handed by the column's name or by its field's (YZID for TJYZJDKCB_YZID).</summary>
        private void ClearOwnKeys(bool copy)
        {
            string n = ListNewUrl;
            TPageParams ties = n.Length > 0 ? TPageParams.FromQueryString(HttpUtility.ParseQueryString(n.Substring(n.IndexOf('?') + 1))) : new TPageParams();
            List<EntityColumn> own = CurEntity.Columns.Where(x => x.IsKey && !ties.ContainsKey(x.DbField) && !ties.ContainsKey(x.DbField.Substring(x.DbField.IndexOf('_') + 1))).ToList();
            // A copy keeps a key made of several of the record's values (the user changes some of
            // them); a key of one column is the record's number, which a copy does not keep.
            if (!copy || own.Count == 1) EntityValues.ClearColumns(CurEntity, own, this);
        }

        protected virtual void OnNullRecorder() { }

        /// <summary>The record's own workflow instance (its table's …_WFINST column), else WorkFlowInst.</summary>
        protected override double BillWorkFlowInst()
        {
            if (CurEntity != null)
            {
                CurEntity.GetControlValues(this);
                double inst = StoredWorkFlowInst(CurEntity.Database, CurEntity.EntityTable.DbTableName, CurEntity, CurEntity.Columns);
                if (inst != 0) return inst;
            }
            return WorkFlowInst;
        }

        protected override string BillMaker()
        {
            return CurEntity == null ? "" : StoredBillValue(CurEntity.Database, CurEntity.EntityTable.DbTableName, CurEntity, CurEntity.Columns, "SQRGH");
        }

        /// <summary>Shows the record again as stored.</summary>
        public override void RefreshForm()
        {
            if (IsInsert) { OnNewRecorder(); SetControlState(); return; }
            LoadRecord();
            AskCanEdit();
            SetControlState();
        }

        /// <summary>A stored record shown may be changed only as the page's CanEdit allows (a new one always);
        /// one it refuses shows as viewed, whatever the card was opened to do, so the page's rules for
        /// editing do not apply.</summary>
        private void AskCanEdit()
        {
            if (CurMaster == null) return;
            CurMaster.CanEdit = IsInsert || CanEdit();
            if (!CurMaster.CanEdit) ControlState = TControlState.Browse;
        }

        /// <summary>Enables the record's inputs and the toolbar for the card's state (viewing is read-only);
        /// the other inputs start from their enabling in the page's first state, then the page's rules.</summary>
        protected override void SetControlState()
        {
            if (CurMaster == null) return;
            bool edit = ToolbarState();
            EntityValues.EnableAsFirstState(ViewState, this);
            if (CurEntity != null) EntityValues.SetEnabled(CurEntity.Columns, this, edit);
        }


        /// <summary>Hides save when the card is not edited, delete and attach for a new record; true when edited.</summary>
        private bool ToolbarState()
        {
            if (CurMaster == null) return false;
            bool edit = !IsView && CurMaster.CanEdit;
            CurMaster.ClearStateHidden();
            if (!edit) CurMaster.HideForState("Save");
            if (!IsView || !CurMaster.CanEdit) CurMaster.HideForState("Edit");
            if (IsInsert) { CurMaster.HideForState("Delete"); CurMaster.HideForState("Workflow"); CurMaster.HideForState("Attach"); }
            return edit;
        }

        protected virtual bool Master_BeforeSaveAction(object sender, EventArgs e) { return true; }

        /// <summary>In the save's transaction, before it: the base lets it go ahead (ActionIsDone = true).</summary>
        protected virtual void BeforeSave(TDatabase db, ref bool ActionIsDone) { ActionIsDone = true; }

        /// <summary>In the save's transaction, after it; ActionIsDone = false rolls it back.</summary>
        protected virtual void AfterSave(TDatabase db, ref bool ActionIsDone) { ActionIsDone = true; }

        /// <summary>After the save is committed.</summary>
        protected virtual bool Master_AfterSaveAction(object sender, EventArgs e)
        {
            ShowMessage("保存成功！");
            return true;
        }

        /// <summary>Sets the maintainer columns (…_WHR, …_WHRID, …_WHSJ) when the table keeps them.</summary>
        protected void SetMaintainer()
        {
            if (CurEntity == null || !CurEntity.EntityTable.UseWhr) return;
            foreach (EntityColumn c in CurEntity.Columns)
            {
                if (c.DbField.StartsWith("old", StringComparison.OrdinalIgnoreCase)) continue;
                if (c.DbField.EndsWith("_WHRID", StringComparison.OrdinalIgnoreCase)) c.SetValue(CurEntity, tSession.UserId);
                else if (c.DbField.EndsWith("_WHR", StringComparison.OrdinalIgnoreCase)) c.SetValue(CurEntity, tSession.UserName);
                else if (c.DbField.EndsWith("_WHSJ", StringComparison.OrdinalIgnoreCase)) c.SetValue(CurEntity, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        /// <summary>Save: page check, controls into the entity, column checks, page's data check,
        /// then in one transaction BeforeSave, insert or update, AfterSave; then the record is
        /// reloaded and shown, and Master_AfterSaveAction runs.</summary>
        protected virtual bool SaveRecord(object sender, EventArgs e)
        {
            if (CurEntity == null) return false;
            if (!Master_BeforeSaveAction(sender, e)) return false;
            CurEntity.GetControlValues(this);
            string msg = CurEntity.CheckData(this);
            if (msg.Length > 0) { ShowMessage(msg); return false; }
            if (!DataLogicValid()) return false;
            SetMaintainer();
            TDatabase db = CurEntity.Database;
            bool insert = IsInsert;
            db.BeginTrans();
            try
            {
                bool done = false;
                BeforeSave(db, ref done);
                if (!done) { db.RollbackTrans(); return false; }
                if (insert) CurEntity.Insert(db); else CurEntity.Update(db);
                // A new record of the page's workflow starts it as a new bill does (the page's
                // after-action event records it in its row); its workflow columns show it.
                if (insert && WorkFlowId != "")
                {
                    StartWorkflow();
                    foreach (KeyValuePair<string, object> v in WorkflowValues(_curWorkFlow, TWFAction.Start))
                    {
                        EntityColumn c = CurEntity.ColumnByField(CurEntity.EntityTable.DbTableName + "_" + v.Key);
                        if (c != null) c.SetValue(CurEntity, Convert.ToString(v.Value));
                    }
                }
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
            // The saved values become the loaded ones (the old_ copies the next update's WHERE uses).
            foreach (EntityColumn c in CurEntity.Columns)
            {
                if (!c.DbField.StartsWith("old", StringComparison.OrdinalIgnoreCase)) continue;
                string name = c.DbField.Substring(3).TrimStart('_');
                // OLDBJFLID is the copy of XLXSBJFL_BJFLID (a column named after the table's own field).
                EntityColumn cur = CurEntity.ColumnByField(name) ?? CurEntity.ColumnByField(CurEntity.EntityTable.DbTableName + "_" + name);
                if (cur != null) c.SetValue(CurEntity, cur.GetValue(CurEntity));
            }
            CurEntity.SetControlValues(this);
            SetControlState();
            return Master_AfterSaveAction(sender, e);
        }

        protected virtual bool Master_BeforeDeleteAction(object sender, EventArgs e) { return true; }

        protected virtual void BeforeDelete(TDatabase db, ref bool ActionIsDone) { ActionIsDone = true; }

        protected virtual void AfterDelete(TDatabase db, ref bool ActionIsDone) { }

        protected virtual bool Master_AfterDeleteAction(object sender, EventArgs e)
        {
            GoBack();
            return true;
        }

        private void Master_SaveClick(object sender, EventArgs e) { SaveRecord(sender, e); }

        /// <summary>修改 on a viewed card: after the page's check the card is edited, shown as a card
        /// opened to edit shows it: its state, then the combos the page fills start empty again, holding
        /// the record's stored value (the view's items may lack it), and the page fills them for editing.</summary>
        private void Master_EditClick(object sender, EventArgs e)
        {
            if (!IsView || !Master_BeforeEditAction(sender, e)) return;
            ControlState = TControlState.Edit;
            string[] filled = ViewState["__PageCombos"] as string[] ?? new string[0];
            if (CurEntity != null) CurEntity.GetControlValues(this);
            bool loaded = CurEntity != null && CurEntity.LoadEntity(CurEntity.Database);
            foreach (KeyValuePair<EntityColumn, ListControl> p in RecordCombos().Where(x => filled.Contains(x.Key.DbField)))
            {
                string v = loaded ? p.Key.GetText(CurEntity) : p.Value.SelectedValue;
                p.Value.Items.Clear();
                EntityValues.SetControlText(p.Value, v);
            }
            SetControlState();
            SetComboxItems();
        }

        private void Master_DeleteClick(object sender, EventArgs e)
        {
            if (CurEntity == null || IsInsert) return;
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

        /// <summary>A new record, when the page's CanInsert allows it: a card opened by a list's 新增 or for a
        /// record of a list opens as the list's 新增 does; else in place (changeable as any new record, also
        /// where the one shown was not), its combos filled for it as on a card opened to add.</summary>
        private void Master_NewClick(object sender, EventArgs e)
        {
            if (!CanInsert()) { ShowMessage("当前记录不允许新增！"); return; }
            if (ListNewUrl.Length > 0) { Go(ListNewUrl); return; }
            ControlState = TControlState.Add;
            AskCanEdit();
            OnNewRecorder();
            SetComboxItems();
            SetControlState();
        }

        /// <summary>A new record with the values of the one shown: a stored record opens as its list's
        /// 复制 opens it (its combos filled for a copy; one saved on a card opened to add, whose address
        /// hands no keys, is loaded again first, the page's way); a new one stays, its own keys cleared.</summary>
        private void Master_CopyClick(object sender, EventArgs e)
        {
            CurEntity.GetControlValues(this);
            if (!IsInsert) { if (OpenedToAdd) LoadRecord(); Go(CopyUrl(CurEntity)); return; }
            ControlState = TControlState.Copy;
            OnCopyRecorder();
            SetControlState();
        }

        private void Master_BackClick(object sender, EventArgs e) { GoBack(); }

        private void Master_RefreshClick(object sender, EventArgs e) { RefreshForm(); }
    }
}
