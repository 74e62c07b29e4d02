// Stand-in for the platform's dialog operation script: a page opened as a dialog collects what
// it does to the page that opened it (set a control's value, click a button, close) and sends it
// to the browser with Execute. A page opened in place (no opener) goes back instead of closing.
using System.Text;
using System.Web;

namespace BraraRia.N_MODEL.Page
{
    public class DialogOperationScript
    {
        private readonly System.Web.UI.Page _page;
        private readonly StringBuilder _script = new StringBuilder();
        private string _callbackArgument;
        private bool _ownerButtonClicked;

        public DialogOperationScript(System.Web.UI.Page page) { _page = page; }

        private static string Js(string s) { return HttpUtility.JavaScriptStringEncode(s ?? ""); }

        /// <summary>The opener's control of that client id. Pages name the platform's form area
        /// in it (ctl00_CPHForm_txtBJCLID); the stand-in's masters hold the control in another
        /// placeholder, so the control of that id in any placeholder of the opener is taken.</summary>
        private static string OwnerControl(string clientId)
        {
            const string FormArea = "ctl00_CPHForm_";
            string js = "window.opener.document.getElementById('" + Js(clientId) + "')";
            if (clientId != null && clientId.StartsWith(FormArea, System.StringComparison.Ordinal))
                js = "(" + js + "||window.opener.document.querySelector('[id^=\\'ctl00_\\'][id$=\\'_" + Js(clientId.Substring(FormArea.Length)) + "\\']'))";
            return js;
        }

        /// <summary>Sets the value of the opener's control clientId.</summary>
        public void SetOwnerControlValue(string clientId, string value)
        {
            _script.Append("if(window.opener&&!window.opener.closed){var c=").Append(OwnerControl(clientId))
                .Append(";if(c){c.value='").Append(Js(value)).Append("';}}");
        }

        /// <summary>Clicks the opener's button clientId (it posts back there).</summary>
        public void ClickOwnerButton(string clientId)
        {
            _ownerButtonClicked = true;
            _script.Append("if(window.opener&&!window.opener.closed){var b=").Append(OwnerControl(clientId))
                .Append(";if(b){b.click();}}");
        }

        /// <summary>The argument the opener's callback (named in the dialog's CallBack parameter) gets when this closes.</summary>
        public void SetCallbackArgument(string argument) { _callbackArgument = argument; }

        /// <summary>The callback's argument as script (none when not set).</summary>
        private string CallbackArgument() { return _callbackArgument == null ? "" : "'" + Js(_callbackArgument) + "'"; }

        public void AddScript(string script) { _script.Append(script); }

        public void ShowMessage(string message) { _script.Append("alert('").Append(Js(message)).Append("');"); }

        /// <summary>Closes this dialog (calling the opener's callback first, else clicking the opener's
        /// button it was opened with when the script clicks none itself, while the opener is open);
        /// in place it goes back.</summary>
        public void CloseSelf()
        {
            string cb = _page.Request.QueryString["CallBack"] ?? "";
            string btn = _page.Request.QueryString["ClickBtn"] ?? "";
            string back = _page.Request.QueryString["ReturnUrl"] ?? "";
            _script.Append("if(window.opener&&!window.opener.closed){").Append(PageBase.ShutScript(btn));
            if (cb.Length > 0)
                _script.Append("try{window.opener['").Append(Js(cb)).Append("'](").Append(CallbackArgument()).Append(");}catch(e){}");
            else if (btn.Length > 0 && !_ownerButtonClicked)
                _script.Append("var b=window.opener.document.getElementById('").Append(Js(btn)).Append("');if(b)b.click();");
            _script.Append("window.close();}else if(window.opener){window.close();}else{")
                .Append(back.Length > 0 ? "location.href='" + Js(back) + "';" : "history.back();").Append("}");
        }

        /// <summary>Closes the window that opened this dialog, telling its own opener first as its own close
        /// would: the callback named in its CallBack parameter gets the argument set here.</summary>
        public void CloseOwner()
        {
            _script.Append("if(window.opener&&!window.opener.closed){var o=window.opener,m=/[?&]CallBack=([^&]*)/.exec(o.location.search);")
                .Append("if(m&&o.opener&&!o.opener.closed){try{o.opener[decodeURIComponent(m[1])](").Append(CallbackArgument()).Append(");}catch(e){}}window.opener.close();}");
        }

        /// <summary>Sends the collected script to the browser.</summary>
        public void Execute()
        {
            _page.ClientScript.RegisterStartupScript(typeof(DialogOperationScript), "dlg" + _page.GetHashCode() + "_" + _script.GetHashCode(), _script.ToString(), true);
            _script.Clear();
        }
    }
}
