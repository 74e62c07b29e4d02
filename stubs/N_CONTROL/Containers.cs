// Stand-in for the platform's tab control, tab page and pager (BraraRia.N_CONTROL). The tab control
// shows one gtPagePanel at a time and posts the shown tab back as ActiveTabIndex (at once, as
// ActiveTabChanged, with AutoPostBack); the pager posts a page or page-size choice back as
// PageChanged / PageSizeChanged.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using WC = System.Web.UI.WebControls;

namespace BraraRia.N_CONTROL
{
    /// <summary>A tab page of a gtPageControl.</summary>
    public class gtPagePanel : WC.Panel
    {
        /// <summary>The tab's caption.</summary>
        public string HeaderText
        {
            get { return (string)ViewState["HeaderText"] ?? ID; }
            set { ViewState["HeaderText"] = value; }
        }
    }

    /// <summary>Tabs: the gtPagePanel children, one shown at a time.</summary>
    public class gtPageControl : WC.Panel, IPostBackDataHandler
    {
        public int ActiveTabIndex
        {
            get { return (int)(ViewState["ActiveTabIndex"] ?? 0); }
            set { ViewState["ActiveTabIndex"] = value; }
        }

        /// <summary>Choosing a tab posts back (ActiveTabChanged), for pages that list a tab's rows when it is shown.</summary>
        public bool AutoPostBack
        {
            get { return (bool)(ViewState["AutoPostBack"] ?? false); }
            set { ViewState["AutoPostBack"] = value; }
        }

        /// <summary>The tab shown before the one a postback chose.</summary>
        public int PreviousTabIndex { get; private set; }

        public event EventHandler ActiveTabChanged;

        private gtPagePanel[] Pages
        {
            get { return Controls.OfType<gtPagePanel>().ToArray(); }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (Page != null) Page.RegisterRequiresPostBack(this);
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            int index;
            if (int.TryParse(postCollection[UniqueID + "$tab"], out index) && index != ActiveTabIndex)
            {
                PreviousTabIndex = ActiveTabIndex;
                ActiveTabIndex = index;
                return true;
            }
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
            if (ActiveTabChanged != null) ActiveTabChanged(this, EventArgs.Empty);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            gtPagePanel[] pages = Pages;
            string field = ClientID + "_tab";
            writer.Write("<input type=\"hidden\" id=\"" + field + "\" name=\"" + UniqueID + "$tab\" value=\"" + ActiveTabIndex + "\" />");
            writer.Write("<div class=\"tabHeaders\">");
            for (int i = 0; i < pages.Length; i++)
            {
                if (!pages[i].Visible) continue;
                // Switching tabs is done in the browser; the hidden field tells the server which tab shows.
                string script = "var h=document.getElementById('" + field + "');h.value='" + i + "';"
                    + "for(var k=0;k<" + pages.Length + ";k++){var p=document.getElementById('" + ClientID + "_p'+k);"
                    + "if(p){p.style.display=(k==" + i + ")?'':'none';}"
                    + "var t=document.getElementById('" + ClientID + "_t'+k);if(t){t.className=(k==" + i + ")?'tabActive':'tab';}}"
                    + (AutoPostBack ? Page.ClientScript.GetPostBackEventReference(this, "") + ";" : "") + "return false;";
                writer.Write("<a href=\"#\" id=\"" + ClientID + "_t" + i + "\" class=\"" + (i == ActiveTabIndex ? "tabActive" : "tab")
                    + "\" onclick=\"" + HttpUtility.HtmlAttributeEncode(script) + "\">" + HttpUtility.HtmlEncode(pages[i].HeaderText) + "</a> ");
            }
            writer.Write("</div>");
            for (int i = 0; i < pages.Length; i++)
            {
                writer.Write("<div id=\"" + ClientID + "_p" + i + "\"" + (i == ActiveTabIndex ? "" : " style=\"display:none\"") + ">");
                pages[i].RenderControl(writer);
                writer.Write("</div>");
            }
            foreach (System.Web.UI.Control c in Controls)
                if (!(c is gtPagePanel)) c.RenderControl(writer);
        }
    }

    /// <summary>
    /// A pager for pages that fetch one page of rows themselves: CurrentPageIndex counts from 1,
    /// RecordCount gives the number of pages, PageSize is picked up to MaxPageSize.
    /// </summary>
    public class gtPager : WC.WebControl, IPostBackEventHandler
    {
        private static readonly object EventPageChanged = new object();
        private static readonly object EventPageSizeChanged = new object();

        public gtPager() : base(HtmlTextWriterTag.Div)
        {
        }

        public int CurrentPageIndex
        {
            get { return (int)(ViewState["CurrentPageIndex"] ?? 1); }
            set { ViewState["CurrentPageIndex"] = value < 1 ? 1 : value; }
        }

        public int PageSize
        {
            get { return (int)(ViewState["PageSize"] ?? 20); }
            set { ViewState["PageSize"] = value < 1 ? 1 : value; }
        }

        public int MaxPageSize
        {
            get { return (int)(ViewState["MaxPageSize"] ?? 500); }
            set { ViewState["MaxPageSize"] = value; }
        }

        public int RecordCount
        {
            get { return (int)(ViewState["RecordCount"] ?? 0); }
            set { ViewState["RecordCount"] = value; }
        }

        /// <summary>The page size is the shared setting rather than the user's own.</summary>
        public bool IsPublic
        {
            get { return (bool)(ViewState["IsPublic"] ?? false); }
            set { ViewState["IsPublic"] = value; }
        }

        /// <summary>Offers the choice of saving the page size as the shared setting.</summary>
        public bool ShowPublicOpt
        {
            get { return (bool)(ViewState["ShowPublicOpt"] ?? false); }
            set { ViewState["ShowPublicOpt"] = value; }
        }

        public int PageCount
        {
            get { return Math.Max(1, (RecordCount + PageSize - 1) / PageSize); }
        }

        public event EventHandler PageChanged
        {
            add { Events.AddHandler(EventPageChanged, value); }
            remove { Events.RemoveHandler(EventPageChanged, value); }
        }

        public event EventHandler PageSizeChanged
        {
            add { Events.AddHandler(EventPageSizeChanged, value); }
            remove { Events.RemoveHandler(EventPageSizeChanged, value); }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            string[] parts = (eventArgument ?? "").Split('$');
            int n;
            if (parts.Length != 2 || !int.TryParse(parts[1], out n)) return;
            if (parts[0] == "page")
            {
                CurrentPageIndex = Math.Min(Math.Max(1, n), PageCount);
                EventHandler h = (EventHandler)Events[EventPageChanged];
                if (h != null) h(this, EventArgs.Empty);
            }
            else if (parts[0] == "size")
            {
                PageSize = Math.Min(Math.Max(1, n), MaxPageSize);
                CurrentPageIndex = 1;
                EventHandler h = (EventHandler)Events[EventPageSizeChanged];
                if (h != null) h(this, EventArgs.Empty);
            }
        }

        private string PostBack(string argument)
        {
            return Page.ClientScript.GetPostBackEventReference(this, argument);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            int page = CurrentPageIndex, count = PageCount;
            writer.Write(string.Format(CultureInfo.InvariantCulture, "共 {0} 条 第 {1}/{2} 页 ", RecordCount, page, count));
            if (Enabled)
            {
                Link(writer, "首页", 1, page > 1);
                Link(writer, "上一页", page - 1, page > 1);
                Link(writer, "下一页", page + 1, page < count);
                Link(writer, "末页", count, page < count);
                string size = "var n=parseInt(this.value,10);if(n>0){" + PostBack("__SIZE__").Replace("'__SIZE__'", "'size$'+n") + ";}";
                writer.Write(" 每页 <input type=\"text\" size=\"4\" value=\"" + PageSize + "\" onchange=\"" + HttpUtility.HtmlAttributeEncode(size) + "\" /> 条");
            }
        }

        private void Link(HtmlTextWriter writer, string text, int page, bool active)
        {
            if (active) writer.Write("<a href=\"javascript:" + HttpUtility.HtmlAttributeEncode(PostBack("page$" + page)) + "\">" + text + "</a> ");
            else writer.Write("<span>" + text + "</span> ");
        }
    }
}
