// Stand-in for the platform's buttons (BraraRia.N_CONTROL): the push button and the toolbar button.
// A toolbar button posts back to its Click handler; given menu items (Nodes) it also shows them as a
// menu whose choice posts back to MenuItemClick with the item's value. A button with a DropDown
// handler has a drop arrow: opening it posts back to DropDown, and the menu it fills is then shown.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using WC = System.Web.UI.WebControls;

namespace BraraRia.N_CONTROL
{
    /// <summary>A push button.</summary>
    public class gtButton : WC.Button
    {
    }

    /// <summary>A menu item of a toolbar button: a value, the text shown and the value of its parent item.</summary>
    [Serializable]
    public class gtTreeNode
    {
        public gtTreeNode()
        {
            Enabled = true;
        }

        public gtTreeNode(string value, string text) : this(value, text, "")
        {
        }

        public gtTreeNode(string value, string text, string fatherValue)
        {
            Value = value ?? "";
            Text = text ?? "";
            FatherValue = fatherValue ?? "";
            Enabled = true;
        }

        public string Value { get; set; }
        public string Text { get; set; }
        public string FatherValue { get; set; }
        public bool Enabled { get; set; }
    }

    /// <summary>The menu items of a toolbar button.</summary>
    [Serializable]
    public class gtTreeNodeCollection : List<gtTreeNode>
    {
        /// <summary>The first item of that value, or null.</summary>
        public gtTreeNode getTreeNodeByValue(string value)
        {
            return Find(n => n.Value == value);
        }
    }

    /// <summary>Handles the choice of a toolbar button's menu item; value is the item's Value.</summary>
    public delegate void MenuItemClickEventHandler(object sender, string value);

    /// <summary>
    /// A toolbar button: an image and a caption that post back to Click. DropDown is raised when the
    /// user opens the button's menu (its drop arrow posts back) so that its handler can fill Nodes;
    /// the items are then drawn as an open menu and the chosen one is raised as MenuItemClick.
    /// Without a DropDown handler the items are always drawn as a menu. The markup may give the items:
    /// &lt;Nodes&gt;&lt;gt:gtTreeNode Value="1" Text="..." /&gt;&lt;/Nodes&gt;.
    /// </summary>
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class gtToolButton : WC.LinkButton
    {
        private const string MenuPrefix = "menu:";
        private const string DropDownArgument = "dropdown";
        private bool dropped;
        private static readonly object EventDropDown = new object();
        private static readonly object EventMenuItemClick = new object();

        public string ImageUrl
        {
            get { return (string)ViewState["ImageUrl"] ?? ""; }
            set { ViewState["ImageUrl"] = value; }
        }

        /// <summary>The text shown on the button.</summary>
        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>The menu items; kept in view state so a posted choice finds its item.</summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public gtTreeNodeCollection Nodes
        {
            get
            {
                gtTreeNodeCollection nodes = ViewState["Nodes"] as gtTreeNodeCollection;
                if (nodes == null)
                {
                    nodes = new gtTreeNodeCollection();
                    ViewState["Nodes"] = nodes;
                }
                return nodes;
            }
        }

        public event EventHandler DropDown
        {
            add { Events.AddHandler(EventDropDown, value); }
            remove { Events.RemoveHandler(EventDropDown, value); }
        }

        public event MenuItemClickEventHandler MenuItemClick
        {
            add { Events.AddHandler(EventMenuItemClick, value); }
            remove { Events.RemoveHandler(EventMenuItemClick, value); }
        }

        protected virtual void OnDropDown(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[EventDropDown];
            if (handler != null) handler(this, e);
        }

        protected virtual void OnMenuItemClick(string value)
        {
            MenuItemClickEventHandler handler = (MenuItemClickEventHandler)Events[EventMenuItemClick];
            if (handler != null) handler(this, value);
        }

        private bool HasDropDown
        {
            get { return Events[EventDropDown] != null; }
        }

        protected override void RaisePostBackEvent(string eventArgument)
        {
            if (eventArgument == DropDownArgument)
            {
                if (!Enabled) return;
                OnDropDown(EventArgs.Empty);
                dropped = true;
                return;
            }
            if (eventArgument != null && eventArgument.StartsWith(MenuPrefix, StringComparison.Ordinal))
            {
                string value = eventArgument.Substring(MenuPrefix.Length);
                // A choice posted without the menu's items at hand: the menu was opened, so fill it.
                if (!Nodes.Exists(n => n.Value == value) && HasDropDown && Enabled) OnDropDown(EventArgs.Empty);
                gtTreeNode node = Nodes.Find(n => n.Value == value);
                if (node != null && node.Enabled) OnMenuItemClick(value);
                return;
            }
            base.RaisePostBackEvent(eventArgument);
        }

        protected override object SaveViewState()
        {
            // Items added after the list was first read are kept too.
            gtTreeNodeCollection nodes = ViewState["Nodes"] as gtTreeNodeCollection;
            if (nodes != null && nodes.Count > 0) ViewState.SetItemDirty("Nodes", true);
            return base.SaveViewState();
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (ImageUrl != "")
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Src, ResolveClientUrl(ImageUrl));
                writer.AddAttribute(HtmlTextWriterAttribute.Alt, "");
                writer.AddStyleAttribute("vertical-align", "middle");
                writer.RenderBeginTag(HtmlTextWriterTag.Img);
                writer.RenderEndTag();
            }
            writer.WriteEncodedText(Text);
        }

        public override void RenderControl(HtmlTextWriter writer)
        {
            base.RenderControl(writer);
            if (!Visible) return;
            string postBack = Page == null ? "" : Page.ClientScript.GetPostBackEventReference(this, "__VALUE__");
            if (HasDropDown)
            {
                // The drop arrow: opening the menu posts back to DropDown.
                writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_drop");
                if (Enabled) writer.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:" + postBack.Replace("'__VALUE__'", "'" + DropDownArgument + "'"));
                writer.RenderBeginTag(HtmlTextWriterTag.A);
                writer.Write("&#9660;");
                writer.RenderEndTag();
                if (!dropped) return;
            }
            if (Nodes.Count == 0) return;
            // The menu: a list whose choice posts the item's value back to this button; opened by
            // the drop arrow, it is shown open.
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_menu");
            writer.AddAttribute(HtmlTextWriterAttribute.Onchange,
                "if(this.value!=''){var v=this.value;this.selectedIndex=" + (dropped ? "-1" : "0") + ";" +
                postBack.Replace("'__VALUE__'", "'" + MenuPrefix + "'+v") + ";}");
            if (dropped) writer.AddAttribute(HtmlTextWriterAttribute.Size, Math.Max(2, Nodes.Count).ToString());
            if (!Enabled) writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            writer.RenderBeginTag(HtmlTextWriterTag.Select);
            if (!dropped)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Value, "");
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.Write("&#9660;");
                writer.RenderEndTag();
            }
            foreach (gtTreeNode node in Nodes)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Value, node.Value);
                if (!node.Enabled) writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(node.Text);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
    }
}
