/*
 * Drives the N_CONTROL web controls directly, without a page or request. Each test builds a
 * control, hands it a posted form through LoadPostData or raises its postback event, then checks
 * the value the control gives back. The grid and tool button tests also attach handlers to see
 * which events the posted data raises.
 */
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>Posted values coming back through the web controls, as the pages read them.</summary>
    public class ControlsTests
    {
        /// <summary>
        /// Returns what LoadPostData reports, that is, whether the posted data changed the control;
        /// the grid test asserts on it.
        /// </summary>
        private static bool Post(IPostBackDataHandler control, string key, NameValueCollection form)
        {
            return control.LoadPostData(key, form);
        }

        [Fact]
        public void NumberBoxReadsPostedNumberAsValue()
        {
            gtNumTextBox box = new gtNumTextBox { ID = "txtYZZ", DecimalPlaces = 2 };
            // The thousands separator is accepted, so "1,234.5" gives 1234.5.
            Post(box, "txtYZZ", new NameValueCollection { { "txtYZZ", "1,234.5" } });
            Assert.Equal(1234.5, box.Value);

            Post(box, "txtYZZ", new NameValueCollection { { "txtYZZ", "abc" } });
            // Text that is not a number gives 0.
            Assert.Equal(0, box.Value);

            // Value keeps 2.345 while Text shows it at two places as 2.35.
            box.Value = 2.345;
            Assert.Equal("2.35", box.Text);
            // Posting back the same text, 2.35, leaves Value at 2.345, and only different text
            // such as 2.36 replaces it. A round trip through the page does not lose precision.
            Post(box, "txtYZZ", new NameValueCollection { { "txtYZZ", "2.35" } });
            Assert.Equal(2.345, box.Value);
            Post(box, "txtYZZ", new NameValueCollection { { "txtYZZ", "2.36" } });
            Assert.Equal(2.36, box.Value);
        }

        [Fact]
        public void ComboSelectsPostedValueAndValueSetBeforeItsItems()
        {
            gtComboBox combo = new gtComboBox { ID = "cbxPJLX" };
            // The value is set before any items exist and is applied when DataBind runs, so 02
            // ends up selected.
            combo.SelectedValue = "02";
            combo.Items.Add(new ListItem("现金", "01"));
            combo.Items.Add(new ListItem("承兑", "02"));
            combo.DataBind();
            Assert.Equal("02", combo.SelectedValue);

            Post(combo, "cbxPJLX", new NameValueCollection { { "cbxPJLX", "01" } });
            Assert.Equal("01", combo.SelectedValue);

            // A value that is in no item leaves every item unselected.
            combo.SelectedValue = "99";
            Assert.DoesNotContain(combo.Items.Cast<ListItem>(), item => item.Selected);
        }

        [Fact]
        public void EditableGridTakesBackEditedCellAndRunsCalculateField()
        {
            gtAjaxGridView grid = new gtAjaxGridView { ID = "grdSHD", AutoGenerateColumns = false };
            grid.Columns.Add(new gtAjaxGridViewColumn { DataField = "WLID", ReadOnly = true });
            grid.Columns.Add(new gtAjaxGridViewColumn { DataField = "SL", EditType = TEditType.Number, NumberDecimalPlace = 2, CalculateField = true });
            grid.Columns.Add(new gtAjaxGridViewColumn { DataField = "JE", EditType = TEditType.Number });
            DataTable rows = new DataTable();
            rows.Columns.Add("WLID");
            rows.Columns.Add("SL");
            rows.Columns.Add("JE");
            rows.Rows.Add("A1", "1", "10");
            rows.Rows.Add("A2", "2", "20");
            grid.DataSource = rows;
            grid.DataBind();
            // Added after DataBind and before the post: it gives JE as ten times the edited SL.
            grid.CalculateField += (s, e) =>
                e.ResultPairs.Add("JE", (double.Parse(e.EventFieldValue) * 10).ToString());

            // Keys are grid$v{row}_{column}. Row 1's SL gets 3.456, while row 0's SL is posted as
            // 1, its bound value.
            bool changed = Post(grid, "grdSHD", new NameValueCollection { { "grdSHD$v1_1", "3.456" }, { "grdSHD$v0_1", "1" } });
            Assert.True(changed);
            ((IPostBackDataHandler)grid).RaisePostDataChangedEvent();

            // Row 0, posted unchanged, is marked N; row 1, edited, is marked E.
            Assert.Equal("N", grid.NewRows[0].Attributes["EditAction"]);
            Assert.Equal("E", grid.NewRows[1].Attributes["EditAction"]);
            // SL is rounded to two places, 3.456 to 3.46, and CalculateField then gives JE 3.46 ×
            // 10 = 34.6.
            Assert.Equal("3.46", grid.GetValueByFieldName("SL", grid.NewRows[1]));
            Assert.Equal("34.6", grid.GetValueByFieldName("JE", 1));
        }

        [Fact]
        public void ToolButtonRaisesMenuItemClickOnlyForEnabledItems()
        {
            gtToolButton button = new gtToolButton { ID = "btnMXOper" };
            button.Nodes.Add(new gtTreeNode("WJDR", "文件导入"));
            button.Nodes.Add(new gtTreeNode("FZDR", "复制导入") { Enabled = false });
            string clicked = null;
            button.MenuItemClick += (s, value) => clicked = value;

            ((IPostBackEventHandler)button).RaisePostBackEvent("menu:FZDR");
            Assert.Null(clicked);
            ((IPostBackEventHandler)button).RaisePostBackEvent("menu:WJDR");
            Assert.Equal("WJDR", clicked);
        }
    }
}
