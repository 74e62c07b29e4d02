// Stand-in for the platform's edit controls (BraraRia.N_CONTROL): label, text box, number box,
// date boxes, spin edit, HTML editor, check box and hidden field. Each is the matching ASP.NET control; the
// posted value comes back through the base control's postback handling and is read as Value.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web.UI;
using WC = System.Web.UI.WebControls;

namespace BraraRia.N_CONTROL
{
    /// <summary>A label.</summary>
    public class gtLabel : WC.Label
    {
    }

    /// <summary>A hidden field that keeps the markup's other attributes (not rendered), such as the
    /// name the page model looks it up by (CtrlName).</summary>
    public class gtHiddenField : WC.HiddenField, IAttributeAccessor
    {
        private readonly Dictionary<string, string> attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string GetAttribute(string key)
        {
            string v;
            return attributes.TryGetValue(key, out v) ? v : null;
        }

        public void SetAttribute(string key, string value) { attributes[key] = value; }
    }

    /// <summary>A text box; Value is its text.</summary>
    public class gtTextBox : WC.TextBox
    {
        /// <summary>States a page marks a box with.</summary>
        public enum DTagStates
        {
            Normal = 0,
            LockedInBackcolor = 1,
        }

        public string Value
        {
            get { return Text; }
            set { Text = value ?? ""; }
        }

        /// <summary>Places shown when the box holds a number.</summary>
        public int DecimalPlaces
        {
            get { return (int)(ViewState["DecimalPlaces"] ?? 0); }
            set { ViewState["DecimalPlaces"] = value; }
        }

        /// <summary>True when the box holds a quantity (number of places taken from the quantity option).</summary>
        public bool IsQuantity
        {
            get { return (bool)(ViewState["IsQuantity"] ?? false); }
            set { ViewState["IsQuantity"] = value; }
        }

        /// <summary>Free value a page keeps with the box; LockedInBackcolor draws it greyed.</summary>
        public object Tag
        {
            get { return ViewState["Tag"]; }
            set { ViewState["Tag"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (Tag is DTagStates && (DTagStates)Tag == DTagStates.LockedInBackcolor)
                writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, "#e0e0e0");
            base.AddAttributesToRender(writer);
        }

        /// <summary>A multi-line box's text follows the line break after its tag unindented: the
        /// writer's indent tabs would be taken into the text the box posts back.</summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (TextMode != WC.TextBoxMode.MultiLine) { base.Render(writer); return; }
            int indent = writer.Indent;
            writer.Indent = 0;
            base.Render(writer);
            writer.Indent = indent;
        }
    }

    /// <summary>
    /// A number box: the text is the number formatted with DecimalPlaces; Value parses the text
    /// (posted or typed) and an empty or malformed text reads as 0. A value set by the page keeps
    /// its full precision for as long as the shown text is not changed.
    /// </summary>
    public class gtNumTextBox : WC.TextBox
    {
        public double Value
        {
            get
            {
                object exact = ViewState["ExactValue"];
                if (exact != null && Text == (string)ViewState["ExactText"]) return (double)exact;
                return Parse(Text);
            }
            set
            {
                Text = Format(value);
                ViewState["ExactValue"] = value;
                ViewState["ExactText"] = Text;
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            // Places set after the value still apply to the shown text.
            object exact = ViewState["ExactValue"];
            if (exact != null && Text == (string)ViewState["ExactText"]) Value = (double)exact;
            base.OnPreRender(e);
        }

        public int DecimalPlaces
        {
            get { return (int)(ViewState["DecimalPlaces"] ?? 2); }
            set { ViewState["DecimalPlaces"] = value; }
        }

        public bool IsQuantity
        {
            get { return (bool)(ViewState["IsQuantity"] ?? false); }
            set { ViewState["IsQuantity"] = value; }
        }

        /// <summary>Display format named in the markup (Number, Currency, Percent).</summary>
        public string NumberFormat
        {
            get { return (string)ViewState["NumberFormat"] ?? "Number"; }
            set { ViewState["NumberFormat"] = value; }
        }

        internal static double Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return 0;
            string s = text.Trim().Replace(",", "").Replace("%", "").Replace("¥", "").Replace("$", "");
            double d;
            return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        private string Format(double value)
        {
            int places = DecimalPlaces < 0 ? 0 : DecimalPlaces > 15 ? 15 : DecimalPlaces;
            return Math.Round(value, places, MidpointRounding.AwayFromZero).ToString("F" + places, CultureInfo.InvariantCulture);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddStyleAttribute(HtmlTextWriterStyle.TextAlign, "right");
            base.AddAttributesToRender(writer);
        }
    }

    /// <summary>A date (or date and time) box; Value is the date text as set or typed.</summary>
    public class gtDateTime : WC.TextBox
    {
        public string Value
        {
            get { return Text.Trim(); }
            set { Text = (value ?? "").Trim(); }
        }

        public TDateTimeEditKinds DateTimeEditKind
        {
            get { return (TDateTimeEditKinds)(ViewState["DateTimeEditKind"] ?? TDateTimeEditKinds.Date); }
            set { ViewState["DateTimeEditKind"] = value; }
        }

        /// <summary>Writes a date text in the form the kind shows; text that is no date stays as it is.</summary>
        internal static string Normalize(string value, TDateTimeEditKinds kind)
        {
            if (string.IsNullOrWhiteSpace(value)) return "";
            DateTime d;
            if (!DateTime.TryParse(value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out d)
                && !DateTime.TryParse(value.Trim(), out d))
                return value.Trim();
            switch (kind)
            {
                case TDateTimeEditKinds.Date: return d.ToString("yyyy-MM-dd");
                case TDateTimeEditKinds.DateTimeNoSeconds: return d.ToString("yyyy-MM-dd HH:mm");
                case TDateTimeEditKinds.Time: return d.ToString("HH:mm:ss");
                default: return d.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (DateTimeEditKind == TDateTimeEditKinds.Date) writer.AddAttribute("placeholder", "yyyy-mm-dd");
            base.AddAttributesToRender(writer);
        }
    }

    /// <summary>A date box whose text is the date.</summary>
    public class gtDateTimeTextBox : gtDateTime
    {
        /// <summary>A date given with its time ("2026-12-13 0:00:00", DateTime.ToString()) shows as the
        /// box's kind writes it: the date alone.</summary>
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = Normalize(value, DateTimeEditKind); }
        }
    }

    /// <summary>A date box of the older pages' markup.</summary>
    public class gtDateTextBox : gtDateTime
    {
    }

    /// <summary>A whole-number box limited to Max.</summary>
    public class gtSpinEdit : WC.TextBox
    {
        public decimal Max
        {
            get { return (decimal)(ViewState["Max"] ?? 100m); }
            set { ViewState["Max"] = value; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute("max", Max.ToString(CultureInfo.InvariantCulture));
            base.AddAttributesToRender(writer);
        }
    }

    /// <summary>A rich-text editor: a multi-line box whose Value is the HTML text.</summary>
    public class gtHTMLEditor : gtTextBox
    {
        public gtHTMLEditor()
        {
            TextMode = WC.TextBoxMode.MultiLine;
        }

        public bool ToolbarStartExpanded
        {
            get { return (bool)(ViewState["ToolbarStartExpanded"] ?? true); }
            set { ViewState["ToolbarStartExpanded"] = value; }
        }
    }

    /// <summary>A check box; Value is "Y" when checked and "N" when not.</summary>
    public class gtCheckBox : WC.CheckBox
    {
        public string Value
        {
            get { return Checked ? "Y" : "N"; }
            set
            {
                string v = (value ?? "").Trim();
                Checked = v.Equals("Y", StringComparison.OrdinalIgnoreCase) || v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
