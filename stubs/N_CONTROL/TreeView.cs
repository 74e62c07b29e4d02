// Stand-in for the platform's tree (BraraRia.N_CONTROL): a TreeView whose nodes are gtTreeViewNode
// and whose selection, on-demand population and node menu are raised with gtTreeView*EventArgs.
using System;
using System.Web.UI;
using WC = System.Web.UI.WebControls;

namespace BraraRia.N_CONTROL
{
    /// <summary>A node of gtAjaxTreeView.</summary>
    public class gtTreeViewNode : WC.TreeNode
    {
        public gtTreeViewNode() { }
        public gtTreeViewNode(string text, string value) : base(text, value) { }
        public gtTreeViewNode(string text, string value, string imageUrl) : base(text, value, imageUrl) { }

        /// <summary>The node's child nodes that are gtTreeViewNode.</summary>
        public gtTreeViewNode[] SelectNodes()
        {
            System.Collections.Generic.List<gtTreeViewNode> nodes = new System.Collections.Generic.List<gtTreeViewNode>();
            foreach (WC.TreeNode n in ChildNodes)
                if (n is gtTreeViewNode) nodes.Add((gtTreeViewNode)n);
            return nodes.ToArray();
        }
    }

    public class gtTreeViewNodeEventArgs : EventArgs
    {
        public gtTreeViewNodeEventArgs(gtTreeViewNode node)
        {
            Node = node;
        }

        public gtTreeViewNode Node { get; private set; }
    }

    public class gtTreeViewMenuClickEventArgs : gtTreeViewNodeEventArgs
    {
        public gtTreeViewMenuClickEventArgs(gtTreeViewNode node, string menuValue) : base(node)
        {
            MenuValue = menuValue ?? "";
        }

        public string MenuValue { get; private set; }
    }

    /// <summary>A node dragged onto another.</summary>
    public class gtTreeViewDragEventArgs : EventArgs
    {
        public gtTreeViewDragEventArgs(gtTreeViewNode sourceNode, gtTreeViewNode targetNode)
        {
            SourceNode = sourceNode;
            TargetNode = targetNode;
        }

        public gtTreeViewNode SourceNode { get; private set; }
        public gtTreeViewNode TargetNode { get; private set; }
    }

    public delegate void gtTreeViewNodeEventHandler(object sender, gtTreeViewNodeEventArgs e);
    public delegate void gtTreeViewMenuClickEventHandler(object sender, gtTreeViewMenuClickEventArgs e);
    public delegate void gtTreeViewDragEventHandler(object sender, gtTreeViewDragEventArgs e);

    /// <summary>
    /// The tree. SelectedNodeChanged and TreeNodePopulate carry the node as gtTreeViewNodeEventArgs;
    /// a node menu choice (posted as "menu:VALUE:VALUEPATH") is raised as TreeNodeMenuClick.
    /// </summary>
    public class gtAjaxTreeView : WC.TreeView, IPostBackEventHandler
    {
        private const string MenuPrefix = "menu:";

        public gtAjaxTreeView()
        {
            PopulateNodesFromClient = false;
        }

        public new event gtTreeViewNodeEventHandler SelectedNodeChanged;
        public new event gtTreeViewNodeEventHandler TreeNodePopulate;
        public event gtTreeViewMenuClickEventHandler TreeNodeMenuClick;

        /// <summary>Offers the node menu on a right click.</summary>
        public bool UseContextMenu
        {
            get { return (bool)(ViewState["UseContextMenu"] ?? false); }
            set { ViewState["UseContextMenu"] = value; }
        }

        /// <summary>Where dragging a node is handled, and whether nodes may be dropped at all.</summary>
        public DDropMode DropMode
        {
            get { return (DDropMode)(ViewState["DropMode"] ?? DDropMode.ddmNone); }
            set { ViewState["DropMode"] = value; }
        }

        public bool CanDrop
        {
            get { return (bool)(ViewState["CanDrop"] ?? false); }
            set { ViewState["CanDrop"] = value; }
        }

        /// <summary>Which events the tree raises on the server: choosing a node, populating a node
        /// on demand, the node menu, and dropping a node.</summary>
        public void InitEvents(bool nodeChanged, bool nodePopulate, bool nodeMenu, bool nodeDrop)
        {
            ViewState["EvChanged"] = nodeChanged;
            ViewState["EvPopulate"] = nodePopulate;
            UseContextMenu = nodeMenu;
            if (!nodeDrop) CanDrop = false;
        }

        private bool RaisesEvent(string key) { return (bool)(ViewState[key] ?? true); }

        protected override WC.TreeNode CreateNode()
        {
            return new gtTreeViewNode();
        }

        public new gtTreeViewNode SelectedNode
        {
            get { return base.SelectedNode as gtTreeViewNode; }
            set { if (value != null) value.Selected = true; }
        }

        public new gtTreeViewNode FindNode(string valuePath)
        {
            return base.FindNode(valuePath) as gtTreeViewNode;
        }

        /// <summary>The first node (depth first) whose Value is value, or null.</summary>
        public gtTreeViewNode FindNodeByValue(string value)
        {
            return Find(Nodes, value);
        }

        private static gtTreeViewNode Find(WC.TreeNodeCollection nodes, string value)
        {
            foreach (WC.TreeNode n in nodes)
            {
                if (n.Value == value && n is gtTreeViewNode) return (gtTreeViewNode)n;
                gtTreeViewNode found = Find(n.ChildNodes, value);
                if (found != null) return found;
            }
            return null;
        }

        protected override void OnSelectedNodeChanged(EventArgs e)
        {
            base.OnSelectedNodeChanged(e);
            if (SelectedNodeChanged != null && RaisesEvent("EvChanged")) SelectedNodeChanged(this, new gtTreeViewNodeEventArgs(SelectedNode));
        }

        protected override void OnTreeNodePopulate(WC.TreeNodeEventArgs e)
        {
            base.OnTreeNodePopulate(e);
            if (TreeNodePopulate != null && RaisesEvent("EvPopulate")) TreeNodePopulate(this, new gtTreeViewNodeEventArgs(e.Node as gtTreeViewNode));
        }

        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            if (eventArgument != null && eventArgument.StartsWith(MenuPrefix, StringComparison.Ordinal))
            {
                string rest = eventArgument.Substring(MenuPrefix.Length);
                int split = rest.IndexOf(':');
                string menuValue = split < 0 ? rest : rest.Substring(0, split);
                gtTreeViewNode node = split < 0 ? SelectedNode : FindNode(rest.Substring(split + 1));
                if (TreeNodeMenuClick != null) TreeNodeMenuClick(this, new gtTreeViewMenuClickEventArgs(node, menuValue));
                return;
            }
            RaisePostBackEvent(eventArgument);
        }
    }
}
