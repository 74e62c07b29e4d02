// Stand-in for the platform's confirm box (TConfirm): a page asks a registered question before
// going on with an action, and the repeated postback carries the answer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BraraRia.N_MODEL.Page
{
    /// <summary>A confirm box: Ask shows the registered question, and the postback repeating the
    /// action carries the answer ("Y"/"N") that GetValue returns.</summary>
    public class TConfirm
    {
        public enum cBtnText
        {
            YesNo
        }

        private const string AnswerField = "__CONFIRM_";
        private readonly System.Web.UI.Page _page;
        private readonly Dictionary<string, string> _questions = new Dictionary<string, string>();
        private readonly HashSet<string> _cleared = new HashSet<string>();

        public TConfirm(System.Web.UI.Page page) { _page = page; }

        public cBtnText ShowBtnText { get; set; }

        public void Register(string key, string question) { _questions[key] = question ?? ""; }

        /// <summary>The answer the repeated postback carries for key: "Y", "N" or "".</summary>
        public string GetValue(string key)
        {
            if (_cleared.Contains(key) || _page == null || _page.Request == null) return "";
            return _page.Request.Form[AnswerField + key] ?? "";
        }

        /// <summary>Forgets the answers, so the next action asks again.</summary>
        public void Clear()
        {
            foreach (string k in _questions.Keys) _cleared.Add(k);
        }

        public void Clear(string key) { _cleared.Add(key); }

        /// <summary>Shows the question of key in the browser, then repeats the postback that
        /// raised this action with the answer in a hidden field.</summary>
        public void Ask(string key)
        {
            string question;
            _questions.TryGetValue(key, out question);
            string target = _page.Request.Form["__EVENTTARGET"] ?? "";
            string argument = _page.Request.Form["__EVENTARGUMENT"] ?? "";
            string button = "";
            if (target.Length == 0)
            {
                foreach (string name in _page.Request.Form.AllKeys)
                {
                    if (name == null) continue;
                    System.Web.UI.Control c = _page.FindControl(name);
                    if (c is IButtonControl) { button = name; break; }
                }
            }
            string js = "(function(){var f=document.forms[0];var h=document.createElement('input');h.type='hidden';h.name='"
                + HttpUtility.JavaScriptStringEncode(AnswerField + key) + "';h.value=confirm('" + HttpUtility.JavaScriptStringEncode(question ?? "")
                + "')?'Y':'N';f.appendChild(h);";
            if (button.Length > 0)
                js += "var b=document.getElementsByName('" + HttpUtility.JavaScriptStringEncode(button) + "')[0];if(b){b.click();}";
            else
                js += "__doPostBack('" + HttpUtility.JavaScriptStringEncode(target) + "','" + HttpUtility.JavaScriptStringEncode(argument) + "');";
            js += "})();";
            _page.ClientScript.GetPostBackEventReference(_page, "");
            _page.ClientScript.RegisterStartupScript(typeof(TConfirm), "confirm_" + key, js, true);
        }
    }
}
