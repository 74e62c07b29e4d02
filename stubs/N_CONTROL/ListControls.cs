// Stand-in for the platform's list controls (BraraRia.N_CONTROL): combo box, checked drop-down list,
// colour combo and the ajax combo. The combos are drop-down lists: their items live in view state
// and the posted selection comes back through the base control's postback handling.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using WC = System.Web.UI.WebControls;

namespace BraraRia.N_CONTROL
{
    /// <summary>
    /// A drop-down list. Setting a value that is not among the items clears the selection instead
    /// of failing (the pages set values before, or without, filling the items); the value outlives
    /// ClearItems until new items are there.
    /// </summary>
    public class gtComboBox : WC.DropDownList
    {
        /// <summary>States a page marks a combo with (required, normal, locked ...).</summary>
        public enum DTagStates
        {
            Normal = 0,
            MustSelect = 1,
            Disable = 2,
            dtSearch = 3,
        }

        private string pendingValue;
        private bool emptied;

        public override string SelectedValue
        {
            get
            {
                // Read before the page fills the combo, the value stays pending (no item made of it).
                if (Items.Count > 0) ApplyPending();
                return pendingValue ?? base.SelectedValue;
            }
            set
            {
                string v = value ?? "";
                WC.ListItem item = Items.FindByValue(v);
                if (item == null && v.Trim() != v) item = Items.FindByValue(v.Trim());
                if (item != null)
                {
                    ClearSelection();
                    item.Selected = true;
                    pendingValue = null;
                }
                else if (Items.Count == 0 && v != "")
                {
                    // No items yet: the value is selected once the items are there (DataBind / render).
                    pendingValue = v;
                }
                else
                {
                    ClearSelection();
                    pendingValue = null;
                }
            }
        }

        public override string Text
        {
            get { return SelectedValue; }
            set { SelectedValue = value; }
        }

        /// <summary>The selected value.</summary>
        public string Value
        {
            get { return SelectedValue; }
            set { SelectedValue = value; }
        }

        public int ItemsCount
        {
            get { return Items.Count; }
        }

        /// <summary>Removes the items; the value stays and is selected again when the new items hold it
        /// (a combo left empty stays empty).</summary>
        public void ClearItems()
        {
            string v = SelectedValue;
            Items.Clear();
            emptied = true;
            pendingValue = string.IsNullOrEmpty(v) ? null : v;
        }

        /// <summary>When true each item shows its value before its text.</summary>
        public bool ShowValue
        {
            get { return (bool)(ViewState["ShowValue"] ?? true); }
            set { ViewState["ShowValue"] = value; }
        }

        public bool ReadOnly
        {
            get { return (bool)(ViewState["ReadOnly"] ?? false); }
            set { ViewState["ReadOnly"] = value; }
        }

        /// <summary>A state or any value the page keeps with the combo.</summary>
        public object Tag
        {
            get { return ViewState["Tag"]; }
            set { ViewState["Tag"] = value; }
        }

        /// <summary>A combo the page disables is drawn disabled (not only greyed by class), so the user
        /// cannot pick another value; the browser then posts none and the selection stays as the page set it.</summary>
        public override bool SupportsDisabledAttribute { get { return true; } }

        private void ApplyPending()
        {
            // A combo the page emptied keeps the value until it has items again.
            if (pendingValue == null || (Items.Count == 0 && emptied)) return;
            // A combo the page never filled still shows the value it was given.
            if (Items.Count == 0 && pendingValue.Trim().Length > 0) Items.Add(new WC.ListItem(pendingValue, pendingValue));
            WC.ListItem item = Items.FindByValue(pendingValue);
            ClearSelection();
            if (item != null) item.Selected = true;
            pendingValue = null;
        }

        protected override void OnDataBound(EventArgs e)
        {
            ApplyPending();
            base.OnDataBound(e);
        }

        protected override void OnPreRender(EventArgs e)
        {
            ApplyPending();
            base.OnPreRender(e);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (ReadOnly) writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            if (Tag is DTagStates && (DTagStates)Tag == DTagStates.MustSelect) writer.AddAttribute("required", "required");
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (!ShowValue)
            {
                base.RenderContents(writer);
                return;
            }
            foreach (WC.ListItem item in Items)
            {
                writer.WriteBeginTag("option");
                if (item.Selected) writer.WriteAttribute("selected", "selected");
                writer.WriteAttribute("value", item.Value, true);
                writer.Write('>');
                string text = item.Value == "" || item.Value == item.Text ? item.Text : item.Value + " " + item.Text;
                writer.WriteEncodedText(text);
                writer.WriteEndTag("option");
                writer.WriteLine();
            }
        }
    }

    /// <summary>A drop-down list of the older pages' markup.</summary>
    public class gtDropDownList : gtComboBox
    {
        public gtDropDownList()
        {
            ShowValue = false;
        }
    }

    /// <summary>A list of colours to pick from.</summary>
    public class gtColorComboBox : gtComboBox
    {
        public gtColorComboBox()
        {
            ShowValue = false;
        }

        /// <summary>The text of the selected item; setting it renames that item.</summary>
        public string SelectedText
        {
            get { return SelectedItem == null ? "" : SelectedItem.Text; }
            set { if (SelectedItem != null) SelectedItem.Text = value ?? ""; }
        }
    }

    /// <summary>
    /// A list in which several items are checked. SelectedValue is the checked values joined by
    /// commas; setting it checks the items named in the comma list.
    /// </summary>
    public class gtCheckedDropDownList : WC.ListBox
    {
        public gtCheckedDropDownList()
        {
            SelectionMode = WC.ListSelectionMode.Multiple;
        }

        /// <summary>Drawn disabled when the page disables it, as the combo.</summary>
        public override bool SupportsDisabledAttribute { get { return true; } }

        /// <summary>A value set before the items are there (kept over postbacks until they are).</summary>
        private string pendingValue
        {
            get { return (string)ViewState["PendingValue"]; }
            set { ViewState["PendingValue"] = value; }
        }

        public override string SelectedValue
        {
            get
            {
                if (pendingValue != null && Items.Count > 0)
                {
                    Check(pendingValue);
                    pendingValue = null;
                }
                if (pendingValue != null) return pendingValue;
                return string.Join(",", Items.Cast<WC.ListItem>().Where(i => i.Selected).Select(i => i.Value));
            }
            set
            {
                if (Items.Count == 0 && !string.IsNullOrEmpty(value))
                {
                    pendingValue = value;
                    return;
                }
                pendingValue = null;
                Check(value);
            }
        }

        private void Check(string value)
        {
            HashSet<string> values = new HashSet<string>((value ?? "").Split(',').Select(v => v.Trim()).Where(v => v != ""));
            foreach (WC.ListItem item in Items) item.Selected = values.Contains(item.Value.Trim());
        }

        public override string Text
        {
            get { return SelectedValue; }
            set { SelectedValue = value; }
        }

        public string Value
        {
            get { return SelectedValue; }
            set { SelectedValue = value; }
        }

        public int ItemsCount
        {
            get { return Items.Count; }
        }

        /// <summary>Removes the items; the checked values stay and are checked again in the new items.</summary>
        public void ClearItems()
        {
            string v = SelectedValue;
            Items.Clear();
            pendingValue = string.IsNullOrEmpty(v) ? null : v;
        }

        public bool ShowValue
        {
            get { return (bool)(ViewState["ShowValue"] ?? false); }
            set { ViewState["ShowValue"] = value; }
        }

        public object Tag
        {
            get { return ViewState["Tag"]; }
            set { ViewState["Tag"] = value; }
        }

        protected override void OnPreRender(EventArgs e)
        {
            if (pendingValue != null && Items.Count > 0)
            {
                Check(pendingValue);
                pendingValue = null;
            }
            base.OnPreRender(e);
        }
    }

    /// <summary>
    /// A combo whose choices a server query fills from what the user types; the page passes that
    /// query its parameters through Config. Text is the chosen entry.
    /// </summary>
    public class gtAjaxComboBox : WC.TextBox
    {
        public Dictionary<string, string> Config
        {
            get
            {
                Dictionary<string, string> config = ViewState["Config"] as Dictionary<string, string>;
                if (config == null)
                {
                    config = new Dictionary<string, string>();
                    ViewState["Config"] = config;
                }
                return config;
            }
        }
    }
}
