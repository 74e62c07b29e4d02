// Stand-in for the platform's page base of the page model: module id and name, the signed-in
// session, the parameters the page was opened with, messages, options, dialogs and the confirm box.
using System;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO;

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

        /// <summary>Option opid of this page's module.</summary>
        public string GetOption(string opid) { return tSession.GetOption(UMID, opid); }

        /// <summary>Shows a message box in the browser when the page comes back.</summary>
        public void ShowMessage(string message)
        {
            string key = "msg" + (++_messages);
            ClientScript.RegisterStartupScript(typeof(PageBase), key, "alert('" + HttpUtility.JavaScriptStringEncode(message ?? "") + "');", true);
        }
        private int _messages;

        /// <summary>Runs a script in the browser when the page comes back.</summary>
        public void RunScript(string script)
        {
            ClientScript.RegisterStartupScript(typeof(PageBase), "js" + (++_messages), script, true);
        }

        /// <summary>Opens the page pp names in a new window with its parameters; the opened page's
        /// back button returns here.</summary>
        public void OpenDialog(TPageParams pp)
        {
            string full = PageUrl(pp) + "&ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl);
            RunScript("window.open('" + HttpUtility.JavaScriptStringEncode(full) + "','_blank','resizable=yes,scrollbars=yes');");
        }

        /// <summary>The address of the page pp names, with its parameters and this module's id.</summary>
        public string PageUrl(TPageParams pp)
        {
            string url = ResolveUrl(pp.UrlPath);
            return url + (url.Contains("?") ? "&" : "?") + pp.ToQueryString() + "&UMID=" + UMID;
        }

        /// <summary>Goes to another page of the module with the parameters of pp.</summary>
        public void OpenPage(TPageParams pp)
        {
            Response.Redirect(PageUrl(pp) + "&ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl), false);
            Context.ApplicationInstance.CompleteRequest();
        }

        /// <summary>Wires the master's toolbar to the page; pages call it from Page_Load after
        /// setting UMID, CurMaster and their entities.</summary>
        public virtual void InitPage()
        {
            if (CurMaster == null) CurMaster = Master as MasterBase;
            if (!string.IsNullOrEmpty(UMName) && string.IsNullOrEmpty(Title)) Title = UMName;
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

        protected void GoBack()
        {
            string r = ReturnUrl;
            if (r.Length > 0) { Response.Redirect(r, false); Context.ApplicationInstance.CompleteRequest(); }
            else RunScript("if(window.opener){window.close();}else{history.back();}");
        }
    }
}
