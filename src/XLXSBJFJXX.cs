/*
 * Each builder appends cells to the TableRow the caller passes, so a caller lays out a row as
 * label and input pairs and pads it with createTableCell. Every input cell goes through AddCell,
 * which puts the required marker right after the control in the same cell. Combo and multi-select
 * lists are filled by FillItems, either from a typed list or from SQL. Because IDs are a prefix
 * plus the field name, a field name may appear only once per page, as ASP.NET rejects duplicate
 * IDs in one naming container.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using BraraRia.N_CONTROL;
using BraraRia.N_MISPRO.Utility;

namespace BraraRia.CableSalesQuote
{
    /// <summary>
    /// 报价单附加信息界面：按扩展信息设置（XLXSBJKZXXSZ）逐项生成标签和输入控件。
    /// 输入控件的ID为 txt/cbx/dat + 字段名，页面按此ID取值；必填项的输入框后加“*”。
    /// </summary>
    public static class XLXSBJFJXX
    {
        /// <summary>标签单元格；iRowSpan大于0时跨行</summary>
        public static void createLabel(TableRow row, string sFieldName, string sCaption, int iRowSpan)
        {
            TableCell cell = new TableCell();
            gtLabel lbl = new gtLabel();
            lbl.ID = "lbl" + sFieldName;
            lbl.Text = sCaption;
            cell.Controls.Add(lbl);
            // A span of 0 or less leaves the cell spanning one row.
            if (iRowSpan > 0) cell.RowSpan = iRowSpan;
            cell.HorizontalAlign = HorizontalAlign.Right;
            row.Cells.Add(cell);
        }

        /// <summary>文本框；iRows大于1为多行，iWidth为宽度（像素，0为按列宽），iColSpan为跨列数</summary>
        public static void createTextBox(TableRow row, string sFieldName, bool bIsBT, string sValue, int iRows, int iWidth, int iColSpan, int iPageWidth)
        {
            gtTextBox txt = new gtTextBox();
            txt.ID = "txt" + sFieldName;
            txt.Text = sValue;
            // One row or fewer keeps a single-line box.
            if (iRows > 1)
            {
                txt.TextMode = TextBoxMode.MultiLine;
                txt.Rows = iRows;
            }
            // A width of 0 or less makes the box fill its cell.
            if (iWidth > 0)
                txt.Width = Unit.Pixel(iWidth);
            else
                txt.Width = Unit.Percentage(100);
            TableCell cell = AddCell(row, txt, bIsBT);
            if (iColSpan > 1) cell.ColumnSpan = iColSpan;
            // A multi-line box also spans iRows table rows, so the caller must leave that many
            // cells out of the rows below.
            if (iRows > 1) cell.RowSpan = iRows;
        }

        /// <summary>数值框，单位写在框后</summary>
        public static void createNumTextBox(TableRow row, string sFieldName, bool bIsBT, double dValue, string sJLDW)
        {
            gtNumTextBox txt = new gtNumTextBox();
            txt.ID = "txt" + sFieldName;
            txt.Value = dValue;
            TableCell cell = AddCell(row, txt, bIsBT);
            // The unit follows the required marker, giving box, *, m. sJLDW must not be null,
            // since Equals is called on it.
            if (!sJLDW.Equals("")) cell.Controls.Add(Text(sJLDW));
        }

        /// <summary>下拉框：选项取枚举列表（逗号或换行分隔），没有时取枚举SQL（第一列为值，第二列为名称）</summary>
        public static void createComboBox(TableRow row, string sFieldName, bool bIsBT, string sValue, string sMJLB, string sMJSQL, int iWidth)
        {
            gtComboBox cbx = new gtComboBox();
            cbx.ID = "cbx" + sFieldName;
            FillItems(cbx, sMJLB, sMJSQL);
            // A value that is not among the items is ignored, and the control keeps its default
            // selection.
            if (cbx.Items.FindByValue(sValue) != null) cbx.SelectedValue = sValue;
            if (iWidth > 0) cbx.Width = Unit.Pixel(iWidth);
            AddCell(row, cbx, bIsBT);
        }

        /// <summary>多选下拉：选项同下拉框，值为逗号分隔的选中项</summary>
        public static void createCheckedDropDownList(TableRow row, string sFieldName, bool bIsBT, string sValue, string sMJLB, string sMJSQL, int iWidth)
        {
            gtCheckedDropDownList cbx = new gtCheckedDropDownList();
            cbx.ID = "cbx" + sFieldName;
            FillItems(cbx, sMJLB, sMJSQL);
            // The value is set without checking it against the items.
            cbx.SelectedValue = sValue;
            if (iWidth > 0) cbx.Width = Unit.Pixel(iWidth);
            AddCell(row, cbx, bIsBT);
        }

        /// <summary>日期框</summary>
        public static void createDateTimeTextBox(TableRow row, string sFieldName, bool bIsBT, string sValue)
        {
            gtDateTimeTextBox dat = new gtDateTimeTextBox();
            dat.ID = "dat" + sFieldName;
            dat.Text = sValue;
            AddCell(row, dat, bIsBT);
        }

        /// <summary>补齐一行：加iCount个空单元格</summary>
        public static void createTableCell(TableRow row, int iCount, int iRow)
        {
            // A count of 0 or less adds nothing.
            for (int i = 0; i < iCount; i++)
                row.Cells.Add(new TableCell());
        }

        private static TableCell AddCell(TableRow row, System.Web.UI.Control ctrl, bool bIsBT)
        {
            TableCell cell = new TableCell();
            cell.Controls.Add(ctrl);
            if (bIsBT) cell.Controls.Add(Text("*"));
            row.Cells.Add(cell);
            return cell;
        }

        private static void FillItems(ListControl list, string sMJLB, string sMJSQL)
        {
            // Old items are cleared first, so a list can be filled again.
            list.Items.Clear();
            // A typed list wins over SQL when both are given, and neither argument may be null;
            // when both are empty the list stays empty.
            if (!sMJLB.Equals(""))
            {
                // Only a typed list gets a leading blank item, so the field can be left empty.
                list.Items.Add(new ListItem("", ""));
                // Windows and Unix line breaks both act as commas. A,B followed by a line break
                // and C gives a blank item, then A, B and C, each with its value equal to its
                // text; empty pieces are dropped.
                foreach (string s in sMJLB.Replace("\r\n", ",").Replace("\n", ",").Split(','))
                    if (!s.Trim().Equals("")) list.Items.Add(new ListItem(s.Trim(), s.Trim()));
            }
            else if (!sMJSQL.Equals(""))
                TComboBox.SetComboBox("DBERP", list, sMJSQL, true);
        }

        /// <summary>控件后的说明文字</summary>
        private static Label Text(string sText)
        {
            Label lbl = new Label();
            lbl.Text = sText;
            return lbl;
        }
    }
}
