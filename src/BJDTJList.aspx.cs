/*
 * Builds a read-only statistics grid over quotation detail lines, grouped by the mode code in the
 * query entity's HZFS field. It shows either every filtered line with subtotal and total rows
 * (detail mode) or one summary row per group plus a total row (summary mode). Page_Load wires the
 * page and picks the data keys. The query and paging handlers then call GetTable, which rebuilds
 * the grid columns and the matching SQL from the current query fields and option values in one
 * pass. AddCondition supplies the same filter text to every statement GetTable runs. The report
 * hooks reuse GetTable, and RowDataBound tints rows by the COLOR value each SQL branch emits.
 */
namespace BraraRia.CableSalesQuote
{
    using BraraRia.N_CONTROL;
    using BraraRia.N_MISPRO.Data;
    using BraraRia.N_MISPRO.Utility;
    using BraraRia.N_MODEL.Page;
    using BraraRia.N_WORKFLOW.Workflow;
    using System;
    using System.Data;
    using System.Data.SqlTypes;
    using System.Drawing;
    using System.Globalization;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Page class for the statistics list. SingleGridBase supplies everything reached through base
    /// here: CurQueryEntity, GetOption, InitEntityByCondition, the query and paging handlers that
    /// are overridden, and the report helpers AddUserReportField and AddUserReportDataSet.
    /// </summary>
    public class BJDTJList : SingleGridBase
    {
        /// <summary>
        /// The grid that every AddColumn overload writes to. GetTable clears and refills its
        /// Columns on each call, Page_Load hands it to the base as ModuleGV, and RowDataBound reads
        /// the COLOR value from its DataKeys.
        /// </summary>
        protected gtGridView grdContentGrid;
        protected HiddenField txtFirstYZID;
        protected HiddenField txtTJYZList;
        /// <summary>
        /// Registered as CurEntity in Page_Load. The query and paging handlers point its
        /// EntityTable at a statement that returns no rows, and then use it only to bind the data
        /// set from GetTable to the grid, first with the session and then with the table and its
        /// row count.
        /// </summary>
        private QuoteDetailStats entity = new QuoteDetailStats();
        /// <summary>
        /// Registered as CurQueryEntity in Page_Load. Every filter in AddCondition and every layout
        /// switch in GetTable (HZFS, XSMX, DTCLZS, BJFLID) is read from its fields by name, and
        /// Page_Load seeds its two date fields on the first visit.
        /// </summary>
        private QuoteStatisticsQuery queryentity = new QuoteStatisticsQuery();

        /// <summary>
        /// Hides the inherited Master with a typed view, so Page_Load can reach the
        /// MasterSingleGrid button switches without casting each time. The explicit cast throws
        /// InvalidCastException if the page runs under any other master type.
        /// </summary>
        public new MasterSingleGrid Master
        {
            get
            {
                return (MasterSingleGrid) ((Page) this).Master;
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal. For
        /// example, A'B becomes A''B, which the database reads back as A'B. AddCondition calls it
        /// on each value it wraps in quotes itself, both for the exact tests and for the like
        /// patterns.
        /// </summary>
        private static string SqlText(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Each AddColumn overload does the same two things. It appends a BoundField to Columns,
        /// which fixes the display order, and it inserts a matching gtGridView_Column at index 0 of
        /// ColumnsEx, so ColumnsEx ends up in reverse order of the calls. The DataField must equal
        /// a column alias produced by the first select of GetTable's SQL, or binding fails. This
        /// overload always marks the extra column as a check box, and it sets the item and header
        /// width to the same value.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox)
        {
            BoundField field = new BoundField();
            field.DataField = sDataField;
            field.HeaderText = HeadText;
            field.ItemStyle.Width = Width;
            field.HeaderStyle.Width = Width;
            this.grdContentGrid.Columns.Add(field);
            gtGridView_Column item = new gtGridView_Column();
            item.DataField = sDataField;
            item.EditType = TEditType.CheckBox;
            this.grdContentGrid.ColumnsEx.Insert(0, item);
        }

        /// <summary>
        /// Plain text column, left aligned, with hints turned on for the extra column. GetTable
        /// uses it for label and id columns such as the HZFS labels, model, spec, standard, unit
        /// and quote number. Each of these is always visible.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width)
        {
            BoundField field = new BoundField();
            field.DataField = sDataField;
            field.HeaderText = HeadText;
            field.ItemStyle.Width = Width;
            field.HeaderStyle.Width = Width;
            this.grdContentGrid.Columns.Add(field);
            gtGridView_Column item = new gtGridView_Column();
            item.DataField = sDataField;
            item.EditType = TEditType.Text;
            item.ShowHint = true;
            this.grdContentGrid.ColumnsEx.Insert(0, item);
        }

        /// <summary>
        /// Right-aligned numeric column. NumberDecimalPlace goes to the extra column, and GetTable
        /// passes 0 for counts and sequence numbers, 2 for amounts and percentages, 4 for the ZBBL
        /// fraction, and iDecimalPlaceCount for unit prices. The BoundField itself sets no format
        /// string, so rounding for display is left to the extra column.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width)
        {
            BoundField field = new BoundField();
            field.DataField = sDataField;
            field.HeaderText = HeadText;
            field.ItemStyle.Width = Width;
            field.HeaderStyle.Width = Width;
            field.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            this.grdContentGrid.Columns.Add(field);
            gtGridView_Column item = new gtGridView_Column();
            item.DataField = sDataField;
            item.EditType = TEditType.Number;
            item.ShowHint = true;
            item.NumberDecimalPlace = NumberDecimalPlace;
            this.grdContentGrid.ColumnsEx.Insert(0, item);
        }

        /// <summary>
        /// Numeric column with both a visibility flag and a show-zero flag. GetTable uses it only
        /// for ZBLR, always with both flags true, so that a column of zeros produced when
        /// BidEntryFormula is not 1 still shows its zeros instead of blanks.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width, bool bVisible, bool bShowZero)
        {
            BoundField field = new BoundField();
            field.DataField = sDataField;
            field.HeaderText = HeadText;
            field.ItemStyle.Width = Width;
            field.HeaderStyle.Width = Width;
            field.Visible = bVisible;
            field.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            this.grdContentGrid.Columns.Add(field);
            gtGridView_Column item = new gtGridView_Column();
            item.DataField = sDataField;
            item.EditType = TEditType.Number;
            item.ShowHint = true;
            item.NumberDecimalPlace = NumberDecimalPlace;
            item.ShowZero = bShowZero;
            this.grdContentGrid.ColumnsEx.Insert(0, item);
        }

        /// <summary>
        /// Numeric column flagged as a quantity. GetTable uses it for BJSL with 3 decimal places.
        /// The bool comes first in the parameter list, which is what separates this signature from
        /// the overloads that end in a bool.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, bool NumberIsQuantity, int NumberDecimalPlace, int Width)
        {
            BoundField field = new BoundField();
            field.DataField = sDataField;
            field.HeaderText = HeadText;
            field.ItemStyle.Width = Width;
            field.HeaderStyle.Width = Width;
            field.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            this.grdContentGrid.Columns.Add(field);
            gtGridView_Column item = new gtGridView_Column();
            item.DataField = sDataField;
            item.EditType = TEditType.Number;
            item.ShowHint = true;
            item.NumberIsQuantity = NumberIsQuantity;
            item.NumberDecimalPlace = NumberDecimalPlace;
            this.grdContentGrid.ColumnsEx.Insert(0, item);
        }

        /// <summary>
        /// Date column whose item and header width depend on the kind: 125 for DateTime and 72 for
        /// any other kind. The kind is also passed to the extra column as DateTimeEditKins.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind)
        {
            BoundField field = new BoundField();
            field.DataField = sDataField;
            field.HeaderText = HeadText;
            field.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            field.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            this.grdContentGrid.Columns.Add(field);
            gtGridView_Column item = new gtGridView_Column();
            item.DataField = sDataField;
            item.EditType = TEditType.DateTime;
            item.DateTimeEditKins = DateTimeKind;
            this.grdContentGrid.ColumnsEx.Insert(0, item);
        }

        /// <summary>
        /// Check-box column like the first overload, but the BoundField's visibility follows
        /// bVisible. The ColumnsEx entry is added either way, so a hidden column still has its
        /// editor settings.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, TEditType CheckBox, bool bVisible)
        {
            BoundField field = new BoundField();
            field.DataField = sDataField;
            field.HeaderText = HeadText;
            field.ItemStyle.Width = Width;
            field.HeaderStyle.Width = Width;
            field.Visible = bVisible;
            this.grdContentGrid.Columns.Add(field);
            gtGridView_Column item = new gtGridView_Column();
            item.DataField = sDataField;
            item.EditType = TEditType.CheckBox;
            this.grdContentGrid.ColumnsEx.Insert(0, item);
        }

        /// <summary>
        /// Text column that can be hidden. GetTable hides px0, px1, PX and COLOR this way. Those
        /// aliases stay in the bound data and in ColumnsEx while the grid shows no cell for them,
        /// and ReportDataSetAdd skips them because it registers only visible columns.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int Width, bool bVisible)
        {
            BoundField field = new BoundField();
            field.DataField = sDataField;
            field.HeaderText = HeadText;
            field.ItemStyle.Width = Width;
            field.HeaderStyle.Width = Width;
            field.Visible = bVisible;
            this.grdContentGrid.Columns.Add(field);
            gtGridView_Column item = new gtGridView_Column();
            item.DataField = sDataField;
            item.EditType = TEditType.Text;
            item.ShowHint = true;
            this.grdContentGrid.ColumnsEx.Insert(0, item);
        }

        /// <summary>
        /// Numeric column whose visibility follows a flag. GetTable passes the flags gathered in
        /// its BJFL loop, so a price or rate column is shown when any selected category turns it
        /// on, and hidden only when none does.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, int NumberDecimalPlace, int Width, bool bVisible)
        {
            BoundField field = new BoundField();
            field.DataField = sDataField;
            field.HeaderText = HeadText;
            field.ItemStyle.Width = Width;
            field.HeaderStyle.Width = Width;
            field.Visible = bVisible;
            field.ItemStyle.HorizontalAlign = HorizontalAlign.Right;
            this.grdContentGrid.Columns.Add(field);
            gtGridView_Column item = new gtGridView_Column();
            item.DataField = sDataField;
            item.EditType = TEditType.Number;
            item.ShowHint = true;
            item.NumberDecimalPlace = NumberDecimalPlace;
            this.grdContentGrid.ColumnsEx.Insert(0, item);
        }

        /// <summary>
        /// Date column that can be hidden, using the same width rule as the other date overload:
        /// 125 for DateTime, otherwise 72.
        /// </summary>
        private void AddColumn(string sDataField, string HeadText, TDateTimeEditKinds DateTimeKind, bool bVisible)
        {
            BoundField field = new BoundField();
            field.DataField = sDataField;
            field.HeaderText = HeadText;
            field.Visible = bVisible;
            field.ItemStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            field.HeaderStyle.Width = (DateTimeKind == TDateTimeEditKinds.DateTime) ? 125 : 72;
            this.grdContentGrid.Columns.Add(field);
            gtGridView_Column item = new gtGridView_Column();
            item.DataField = sDataField;
            item.EditType = TEditType.DateTime;
            item.DateTimeEditKins = DateTimeKind;
            this.grdContentGrid.ColumnsEx.Insert(0, item);
        }

        /// <summary>
        /// Builds the shared filter for every query on this page. The result always starts with "
        /// and", so callers append it after "where 1=1". Each query that uses it has to resolve
        /// every column it names, including XLXHB_CPYT.
        /// </summary>
        private string AddCondition()
        {
            // Base clause: only quotes whose XLXSBJD_YWLX is null, or compares equal to a single
            // space, are counted. Every later clause is appended with its own leading and, so any
            // subset of them can be present.
            string sqlCondition = " and isnull(XLXSBJD_YWLX,' ') = ' ' ";
            // Unless DCBJCXSY reads true (any letter case, surrounding spaces ignored), only
            // quotes with XLXSBJD_TJBZ equal to Y are kept. A null flag is read as N, so such a
            // quote is left out.
            if (!base.CurQueryEntity.FieldByName("DCBJCXSY").Value.ToString().Trim().ToUpper().Equals("TRUE"))
            {
                sqlCondition = sqlCondition + "  and ISNULL(XLXSBJD_TJBZ,'N') = 'Y'   ";
            }
            // The quote date window comes from BJRQS and BJRQZ, passed to the shared helper with
            // DateTimeType.dyyMMdd for both ends. Page_Load fills these two fields on the first
            // visit, so the default query already has a window.
            sqlCondition = sqlCondition + CMISproDataBase.GetTimeConditionSQL("XLXSBJD_BJRQ", base.CurQueryEntity.FieldByName("BJRQS").Value.ToString().Trim(), base.CurQueryEntity.FieldByName("BJRQZ").Value.ToString().Trim(), DateTimeType.dyyMMdd, DateTimeType.dyyMMdd);
            // STATE, when set, becomes an equality test on XLXSBJD_WPID that GetWhereEqual builds.
            // Unlike the free-text fields, the value is not passed through SqlText here.
            if (!string.IsNullOrEmpty(base.CurQueryEntity.FieldByName("STATE").Value.Trim()))
            {
                sqlCondition = sqlCondition + " and " + CMISproDataBase.GetWhereEqual("XLXSBJD_WPID", base.CurQueryEntity.FieldByName("STATE").Value.Trim());
            }
            // KH and XM are substring matches. The trimmed text is wrapped in % on both sides, so
            // a value of AB matches any XLXSBJD_KH or XLXSBJD_XMMC that contains AB anywhere.
            if (!base.CurQueryEntity.FieldByName("KH").Value.Trim().Equals(""))
            {
                sqlCondition = sqlCondition + " and XLXSBJD_KH like '%" + SqlText(base.CurQueryEntity.FieldByName("KH").Value.Trim()) + "%' ";
            }
            if (!base.CurQueryEntity.FieldByName("XM").Value.Trim().Equals(""))
            {
                sqlCondition = sqlCondition + " and XLXSBJD_XMMC like '%" + SqlText(base.CurQueryEntity.FieldByName("XM").Value.Trim()) + "%' ";
            }
            // TXY and XSBM are exact matches on the trimmed value, against XLXSBJD_TXY and
            // XLXSBJD_XSBMID.
            if (!base.CurQueryEntity.FieldByName("TXY").Value.Trim().Equals(""))
            {
                sqlCondition = sqlCondition + " and XLXSBJD_TXY = '" + SqlText(base.CurQueryEntity.FieldByName("TXY").Value.Trim()) + "' ";
            }
            if (!base.CurQueryEntity.FieldByName("XSBM").Value.Trim().Equals(""))
            {
                sqlCondition = sqlCondition + " and XLXSBJD_XSBMID = '" + SqlText(base.CurQueryEntity.FieldByName("XSBM").Value.Trim()) + "' ";
            }
            // When option HJU006 is set, rows are limited to that XLXSBJD_XSBMID or to quotes that
            // have none. The two tests are wrapped in one pair of parentheses, so the or stays
            // inside this clause and does not weaken the and chain before it.
            if (!string.IsNullOrEmpty(base.GetOption("HJU006").Trim()))
            {
                sqlCondition = sqlCondition + " and (" + CMISproDataBase.GetWhereEqual("XLXSBJD_XSBMID", base.GetOption("HJU006").Trim());
                sqlCondition = sqlCondition + " or isnull(XLXSBJD_XSBMID, ' ') = ' ')";
            }
            // The sales-unit text is matched against either the company name of the quote's unit or
            // the name of its customer, and either match is enough. Both are looked up here, as no
            // query on this page joins GS or KH by them.
            if (!base.CurQueryEntity.FieldByName("XSDW").Value.Trim().Equals(""))
            {
                sqlCondition = sqlCondition + " and (exists(select 1 from GS where GS_SYDWID = XLXSBJD_SYDWID and GS_GSMC like '%" + SqlText(base.CurQueryEntity.FieldByName("XSDW").Value.Trim()) + "%') or exists(select 1 from KH where KH_KHID = XLXSBJD_KHID and KH_MC like '%" + SqlText(base.CurQueryEntity.FieldByName("XSDW").Value.Trim()) + "%')) ";
            }
            // BJFLID from the query and option BJU012 each add their own equality test on
            // XLXSBJD_BJFLID. When both are set, a row has to satisfy both tests at once.
            if (!base.CurQueryEntity.FieldByName("BJFLID").Value.Trim().Equals(""))
            {
                sqlCondition = sqlCondition + " and " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJFLID", base.CurQueryEntity.FieldByName("BJFLID").Value.Trim());
            }
            if (!base.GetOption("BJU012").Equals(""))
            {
                sqlCondition = sqlCondition + " and " + CMISproDataBase.GetWhereEqual("XLXSBJD_BJFLID", base.GetOption("BJU012"));
            }
            // CPYT and XH test columns of the detail line and its model, not of the quote. So a
            // quote whose lines cover several models contributes only its matching lines to the
            // sums, the counts and the shares that GetTable computes.
            if (!base.CurQueryEntity.FieldByName("CPYT").Value.Trim().Equals(""))
            {
                sqlCondition = sqlCondition + " and XLXHB_CPYT = '" + SqlText(base.CurQueryEntity.FieldByName("CPYT").Value.Trim()) + "' ";
            }
            if (!base.CurQueryEntity.FieldByName("XH").Value.Trim().Equals(""))
            {
                sqlCondition = sqlCondition + " and " + CMISproDataBase.GetWhereEqual("XLXSBJDMX_XLXHID", base.CurQueryEntity.FieldByName("XH").Value.Trim());
            }
            return sqlCondition;
        }

        /// <summary>
        /// Rebuilds the grid columns and runs the matching query, returning the data set to bind.
        /// XSMX selects the shape: detail mode lists every filtered line with subtotal and total
        /// rows, and summary mode gives one row per group and a total row. Columns and SQL are
        /// built from the same local settings in one pass, so every DataField added here has a
        /// same-named alias in the first select of the statement. The first query only fetches
        /// overall sums, which the later statement uses as share divisors.
        /// </summary>
        private DataSet GetTable()
        {
            // Columns are rebuilt from scratch on every call: the query handler, paging and both
            // report hooks all call this method. A settings change between calls therefore changes
            // the layout without any stale columns left over.
            this.grdContentGrid.Columns.Clear();
            // Unit-price decimals come from option BJU002 of module 100860000. An empty option
            // gives 5, and any other value is converted and then clamped to the range 0 to 8. For
            // example, -1 becomes 0, 3 stays 3 and 12 becomes 8.
            int iDecimalPlaceCount = string.IsNullOrEmpty(base.GetOption(100860000, "BJU002")) ? 5 : CMISproConvert.StrToInt(base.GetOption(100860000, "BJU002"));
            if (iDecimalPlaceCount < 0)
            {
                iDecimalPlaceCount = 0;
            }
            else if (iDecimalPlaceCount > 8)
            {
                iDecimalPlaceCount = 8;
            }
            // HZFS is the grouping mode code. SetColumn_HZFS and every SQL branch below test it
            // against the same set of codes, so a new mode has to be added to each of those
            // chains, including its joins and group by lists.
            string HZFS = base.CurQueryEntity.FieldByName("HZFS").Value.Trim();
            string sBJFLIDList = base.CurQueryEntity.FieldByName("BJFLID").Value.Trim();
            // XSMX true, in any letter case, selects detail mode. DTCLZS true loads the two
            // material ids below and adds the TBJJE, LBJJE and QTBJJE split columns in summary
            // mode. Without it both ids stay empty.
            bool bMXMX = base.CurQueryEntity.FieldByName("XSMX").Value.ToString().Trim().ToUpper().Equals("TRUE");
            bool dTCLZS = base.CurQueryEntity.FieldByName("DTCLZS").Value.ToString().Trim().ToUpper().Equals("TRUE");
            DataSet ds = new DataSet();
            // Every query in this method runs on the database registered as DBERP, through one
            // SqlBuilder that is cleared before each new statement.
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder querySql = new SqlBuilder(db);
            string strKHJSLY = "";
            // Customer source from the config of module 100860000. If it is KH, the KHFL mode
            // reads the customer class from KH. Any other value, including empty, reads it from
            // KHXX instead.
            BidFormConfig pZ = XLBJDUtils.GetQuotationConfig(100860000);
            if (!string.IsNullOrEmpty(pZ.CustomerSource))
            {
                strKHJSLY = pZ.CustomerSource;
            }
            string strTDTGSCL = "";
            string strLDTGSCL = "";
            string QTTGSCL = "";
            // The material ids are read only when DTCLZS is on. QTTGSCL joins them with a comma
            // and strips commas from both ends. For example, ids A and B give A,B, ids A and empty
            // give A, and two empty ids give an empty string.
            if (dTCLZS)
            {
                pZ = XLBJDUtils.GetQuotationConfig(100860063);
                if (!string.IsNullOrEmpty(pZ.DirectSupplyMaterialId))
                {
                    strTDTGSCL = pZ.DirectSupplyMaterialId;
                }
                if (!string.IsNullOrEmpty(pZ.IndirectSupplyMaterialId))
                {
                    strLDTGSCL = pZ.IndirectSupplyMaterialId;
                }
                QTTGSCL = strTDTGSCL + "," + strLDTGSCL;
                QTTGSCL = QTTGSCL.TrimStart(new char[] { ',' }).TrimEnd(new char[] { ',' });
            }
            // BidEntryFormula from module 100860063 governs ZBLR. An empty value leaves the ZBLR
            // column out of the grid. The value 1 computes ZBLR as XLXSBJDMX_ZBJE minus BJSL*ZDXJ
            // passed through RoundFix with 2. Any other non-empty value shows a ZBLR column filled
            // with 0.
            pZ = XLBJDUtils.GetQuotationConfig(100860063);
            string cZBLR_jsh = pZ.BidEntryFormula;
            // BJFLID may list several category ids separated by commas. An empty field still
            // splits into one empty entry, so the loop below always runs at least once and
            // GetBJFLXX is called with an empty id.
            string[] arrBJFL = sBJFLIDList.Split(new char[] { ',' });
            string ZBBJGS = string.Empty;
            string ZBLJGS = string.Empty;
            string ZDXJZBGS = string.Empty;
            bool BJDHQLJVisible = false;
            bool LJVisible = false;
            bool JCLVisible = false;
            bool JCLLVisible = false;
            bool BJVisible = false;
            bool ZDXJVisible = false;
            // Each of the three formula codes takes the first non-empty value met in list order,
            // so a later category cannot replace a code already set. The six visibility flags are
            // combined with or, so a column shows when any listed category turns it on.
            foreach (string BJFLID in arrBJFL)
            {
                ComponentCategoryInfo bjflxx = XLBJDUtils.GetBJFLXX(BJFLID);
                if (string.IsNullOrEmpty(ZBBJGS))
                {
                    ZBBJGS = bjflxx.XLXSBJFL_BJJCLLX;
                }
                if (string.IsNullOrEmpty(ZBLJGS))
                {
                    ZBLJGS = bjflxx.XLXSBJFL_LJJCLLX;
                }
                if (string.IsNullOrEmpty(ZDXJZBGS))
                {
                    ZDXJZBGS = bjflxx.XLXSBJFL_ZDXJJCLLX;
                }
                if (bjflxx.XSBJDHQLJ())
                {
                    BJDHQLJVisible = true;
                }
                if (bjflxx.XSLJ())
                {
                    LJVisible = true;
                }
                if (bjflxx.XSJCL())
                {
                    JCLVisible = true;
                }
                if (bjflxx.XSLJJCL())
                {
                    JCLLVisible = true;
                }
                if (bjflxx.XSJGBBJJCEChecked())
                {
                    BJVisible = true;
                }
                if (bjflxx.XSZDXJ())
                {
                    ZDXJVisible = true;
                }
            }
            // Detail-mode layout. px0 and px1 are hidden sort keys. Next come the label columns,
            // then line data, quote amounts, the prices and rates whose visibility follows the
            // category flags, the ZB quantity and amount columns, and finally the hidden COLOR
            // key.
            if (bMXMX)
            {
                this.AddColumn("px0", "px0", 100, false);
                this.AddColumn("px1", "px1", 100, false);
                this.SetColumn_HZFS(HZFS);
                this.AddColumn("XLXHID", "型号", 100);
                this.AddColumn("XLGGID", "规格", 100);
                this.AddColumn("XLBZID", "标准", 60);
                this.AddColumn("DYDJID", "电压等级", 60);
                this.AddColumn("TLCP", "铜铝产品", 60);
                // GGZJM is 0x48, that is 72, pixels wide and shows 2 decimals.
                this.AddColumn("GGZJM", "规格总截面", 2, 0x48);
                this.AddColumn("XLXSBJDMX_JLDW", "计量单位", 60);
                this.AddColumn("BJSL", "报价数量", true, 3, 80);
                this.AddColumn("XLXSBJDMX_BJDID", "报价单号", 100);
                this.AddColumn("XLXSBJDMX_XSSX", "显示序号", 0, 60);
                this.AddColumn("BJSLZB", "报价数量占比(%)", 2, 100);
                this.AddColumn("XLXSBJDMX_CPBJ", "报价", iDecimalPlaceCount, 80);
                this.AddColumn("BJJE", "报价金额", 2, 80);
                // Each price column and its amount column share one flag, so they always appear or
                // disappear together.
                this.AddColumn("XLXSBJDMX_BJDHQCLCB", "报价单行情料价", iDecimalPlaceCount, 80, BJDHQLJVisible);
                this.AddColumn("BJDHQCLCBJE", "报价单行情料价金额", 2, 80, BJDHQLJVisible);
                this.AddColumn("XLXSBJDMX_CLCB", "价格表行情料价", iDecimalPlaceCount, 80, LJVisible);
                this.AddColumn("CLCBJE", "价格表行情料价金额", 2, 80, LJVisible);
                this.AddColumn("XLXSBJDMX_JGBBJ", "表价", iDecimalPlaceCount, 80);
                this.AddColumn("CPJJJE", "表价金额", 2, 80);
                this.AddColumn("XLXSBJDMX_ZDXJ", "最低限价", 2, 80, ZDXJVisible);
                this.AddColumn("XLXSBJDMX_ZDXJZJE", "最低限价金额", 2, 80, ZDXJVisible);
                this.AddColumn("XLXSBJDMX_ZDXJJCL", "最低限价价差率", 2, 100, ZDXJVisible);
                this.AddColumn("XLXSBJDMX_JGBBJJCL", "表价价差率", 2, 100, JCLVisible);
                this.AddColumn("XLXSBJDMX_JGBBJJCE", "表价价差额", 2, 100, BJVisible);
                this.AddColumn("XLXSBJDMX_CLCBJCL", "料价价差率", 2, 100, JCLLVisible);
                this.AddColumn("ZBSL", "中标数量", 3, 100);
                this.AddColumn("ZBJE", "中标金额", 2, 80);
                // ZBLR is added only when BidEntryFormula is non-empty. Every SQL branch emits a
                // ZBLR column in either case, so leaving the column out of the grid needs no SQL
                // change.
                if (!cZBLR_jsh.Equals(""))
                {
                    this.AddColumn("ZBLR", "中标利润", 2, 80, true, true);
                }
                this.AddColumn("ZBBJDHQLJJE", "中标报价单行情料价金额", 2, 80);
                this.AddColumn("ZBJGBHQLJJE", "中标价格表行情料价金额", 2, 80);
                this.AddColumn("ZBBJJE", "中标表价金额", 2, 80);
                this.AddColumn("ZBBJJCL", "中标表价价差率", 2, 100, JCLVisible);
                this.AddColumn("ZBZDXJJE", "中标最低限价金额", 2, 80, ZDXJVisible);
                this.AddColumn("ZBZDXJJCL", "中标最低限价价差率", 2, 100, ZDXJVisible);
                this.AddColumn("ZBLJJCL", "中标料价价差率", 2, 100, JCLLVisible);
                this.AddColumn("COLOR", "COLOR", 100, false);
            }
            else
            {
                // Summary layout: the label columns first, then counts, amounts, shares and rates.
                // The material split columns are added only when DTCLZS is on, which matches the
                // SQL, since it selects TBJJE and the others only in that case.
                this.SetColumn_HZFS(HZFS);
                if (dTCLZS)
                {
                    this.AddColumn("BJDCount", "报价次数", 0, 80);
                    this.AddColumn("ZBCount", "中标次数", 0, 80);
                    this.AddColumn("BJJE", "报价金额", 2, 80);
                    this.AddColumn("TBJJE", "铜产品报价金额", 2, 80);
                    this.AddColumn("LBJJE", "铝产品报价金额", 2, 80);
                    this.AddColumn("QTBJJE", "其他产品报价金额", 2, 80);
                    this.AddColumn("ZBJE", "中标金额", 2, 80);
                    if (!cZBLR_jsh.Equals(""))
                    {
                        this.AddColumn("ZBLR", "中标利润", 2, 80, true, true);
                    }
                    this.AddColumn("TZBJE", "铜产品中标金额", 2, 80);
                    this.AddColumn("LZBJE", "铝产品中标金额", 2, 80);
                    this.AddColumn("QTZBJE", "其他产品中标金额", 2, 80);
                    // ZBBL is a fraction shown with 4 places, for example 0.3750. The three share
                    // columns that follow are percentages shown with 2 places.
                    this.AddColumn("ZBBL", "中标次数/报价次数", 4, 100);
                    this.AddColumn("BJJEZB", "报价金额占比(%)", 2, 100);
                    this.AddColumn("ZBJEZB", "中标金额占比(%)", 2, 100);
                }
                else
                {
                    this.AddColumn("BJDCount", "报价次数", 0, 80);
                    this.AddColumn("ZBCount", "中标次数", 0, 80);
                    this.AddColumn("BJJE", "报价金额", 2, 80);
                    this.AddColumn("ZBJE", "中标金额", 2, 80);
                    if (!cZBLR_jsh.Equals(""))
                    {
                        this.AddColumn("ZBLR", "中标利润", 2, 80, true, true);
                    }
                    this.AddColumn("ZBBL", "中标次数/报价次数", 4, 100);
                    this.AddColumn("BJJEZB", "报价金额占比(%)", 2, 100);
                    this.AddColumn("ZBJEZB", "中标金额占比(%)", 2, 100);
                }
                // The price amounts and their rates use the same category flags as in detail mode.
                // MXJLS, BJSL and BJSLZB are always shown.
                this.AddColumn("JGBLJJE", "价格表料价金额", 2, 80, LJVisible);
                this.AddColumn("BJDLJJE", "报价单料价金额", 2, 80, BJDHQLJVisible);
                this.AddColumn("LJJCL", "料价价差率", 2, 100, JCLLVisible);
                this.AddColumn("JGBBJJE", "表价金额", 2, 80);
                this.AddColumn("BJJCL", "表价价差率", 2, 100, JCLVisible);
                this.AddColumn("ZDXJJE", "最低限价金额", 2, 80, ZDXJVisible);
                this.AddColumn("ZDXJJCL", "最低限价价差率", 2, 100, ZDXJVisible);
                this.AddColumn("MXJLS", "明细记录数", 0, 80);
                this.AddColumn("BJSL", "报价数量", true, 3, 100);
                this.AddColumn("BJSLZB", "报价数量占比(%)", 2, 100);
                // PX is the hidden sort key that keeps the total row last, and COLOR feeds
                // RowDataBound.
                this.AddColumn("PX", "PX", 100, false);
                this.AddColumn("COLOR", "COLOR", 100, false);
            }
            // Overall sums used as share divisors, under the same filter as the later statement.
            // The query joins XLXSBJD and XLXHB because AddCondition names columns of both tables.
            double dSumBJSL = 0.0;
            double dSumBJJE = 0.0;
            double dSumZBJE = 0.0;
            querySql.Clear();
            querySql.Add("select sum(XLXSBJDMX_BJSL) as sumBJSL,sum(XLXSBJDMX_BJJE) as sumBJJE,sum(XLXSBJDMX_ZBJE) as sumZBJE  ");
            querySql.Add(" from XLXSBJDMX  ");
            querySql.Add("  left join XLXSBJD on XLXSBJD_BJDID=XLXSBJDMX_BJDID ");
            querySql.Add("  left join XLXHB on XLXHB_XLXHID=XLXSBJDMX_XLXHID ");
            querySql.Add(" where 1=1 ");
            querySql.Add(this.AddCondition());
            DataSet sumds = db.OpenDataSet(querySql);
            // An aggregate query without group by returns one row, so the Count check only guards
            // the read. When the row is missing, each of the three sums stays 0.0.
            if (sumds.Tables[0].Rows.Count > 0)
            {
                dSumBJSL = CMISproConvert.StrToFloat(sumds.Tables[0].Rows[0]["sumBJSL"].ToString());
                dSumBJJE = CMISproConvert.StrToFloat(sumds.Tables[0].Rows[0]["sumBJJE"].ToString());
                dSumZBJE = CMISproConvert.StrToFloat(sumds.Tables[0].Rows[0]["sumZBJE"].ToString());
            }
            // Detail mode builds one statement out of three union all branches. The first branch
            // gives the filtered lines with px0 0, px1 0 and COLOR WT. The second gives one
            // subtotal per group with px0 0, px1 1 and COLOR PB. The third gives one total row
            // with px0 1, px1 1 and COLOR PB. Union all pairs columns by position and takes the
            // names from the first branch, so every branch must list the same columns in the same
            // order, even where later branches alias them differently.
            if (bMXMX)
            {
                querySql.Clear();
                // Label expressions of the first branch. Coded groups show as id|name, and a blank
                // id gives a single space. The two-level modes CPYTDYDJFL and CPMLIDDYDJFL also
                // select the raw CPYT or CPMLID and DYDJFL so that the final order by can sort on
                // them.
                if (HZFS.Equals("CPYT"))
                {
                    querySql.Add("select 0 as px0, 0 as px1, ");
                    querySql.Add("   case when isnull(XLXHB_CPYT,' ')=' ' then ' ' else rtrim(isnull(XLXHB_CPYT,' '))||'|'||rtrim(isnull(XLCPYT_CPYTMC,' ')) end as HZFS_1, ");
                }
                else if (HZFS.Equals("CPYTDYDJFL"))
                {
                    querySql.Add("select 0 as px0, XLXHB_CPYT as CPYT,XLDYDJB_DYDJFL as DYDJFL, 0 as px1,");
                    querySql.Add("   case when isnull(XLXHB_CPYT,' ')=' ' then ' ' else rtrim(isnull(XLXHB_CPYT,' '))||'|'||rtrim(isnull(XLCPYT_CPYTMC,' ')) end as HZFS_1, ");
                    querySql.Add("   XLDYDJB_DYDJFL as HZFS_2, ");
                }
                else if (HZFS.Equals("XH"))
                {
                    querySql.Add("select 0 as px0, 0 as px1, ");
                    querySql.Add("   XLXSBJDMX_XLXHID as HZFS_1, ");
                }
                else if (HZFS.Equals("KHFL"))
                {
                    querySql.Add("select 0 as px0, 0 as px1, ");
                    if (strKHJSLY.Equals("KH"))
                    {
                        querySql.Add("   case when isnull(KH_FL,' ')=' ' then ' ' else rtrim(isnull(KH_FL,' '))||'|'||rtrim(isnull(KHFL_FLMC,' ')) end as HZFS_1, ");
                    }
                    else
                    {
                        querySql.Add("   case when isnull(KHXX_FLID,' ')=' ' then ' ' else rtrim(isnull(KHXX_FLID,' '))||'|'||rtrim(isnull(KHFL_FLMC,' ')) end as HZFS_1, ");
                    }
                }
                else if (HZFS.Equals("KH"))
                {
                    querySql.Add("select 0 as px0, 0 as px1, ");
                    querySql.Add("   rtrim(isnull(XLXSBJD_KH, ' ')) as HZFS_1, ");
                }
                else if (HZFS.Equals("TXY"))
                {
                    querySql.Add("select 0 as px0, 0 as px1, ");
                    querySql.Add("   rtrim(isnull(XLXSBJD_TXY, ' ')) as HZFS_1, ");
                }
                else if (HZFS.Equals("BM"))
                {
                    querySql.Add("select 0 as px0, 0 as px1, ");
                    querySql.Add("   case when isnull(XLXSBJD_XSBMID,' ')= ' ' then ' ' else rtrim(isnull(XLXSBJD_XSBMID,' '))||'|'||rtrim(isnull(BM_MC,' ')) end as HZFS_1, ");
                }
                else if (HZFS.Equals("XMSZD_PRO"))
                {
                    querySql.Add("select 0 as px0, 0 as px1, ");
                    // Location label: when the parent region D has id 86, the quote's own region C
                    // supplies the province. Otherwise the parent's province is used, and the city
                    // modes append C's city to it.
                    querySql.Add(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then isnull(C.XZQH_PROVINCE,' ') else isnull(D.XZQH_PROVINCE,' ') end as HZFS_1,");
                }
                else if (HZFS.Equals("XMSZD_PROCPXLID"))
                {
                    querySql.Add("select 0 as px0, 0 as px1, ");
                    querySql.Add(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then isnull(C.XZQH_PROVINCE,' ') else isnull(D.XZQH_PROVINCE,' ') end as HZFS_1,");
                    querySql.Add("   case when isnull(CPXL_CPXLID,' ')=' ' then ' ' else rtrim(isnull(CPXL_CPXLID,' '))||'|'||rtrim(isnull(CPXL_CPXLMC,' ')) end as HZFS_2, ");
                }
                else if (HZFS.Equals("XMSZD_CIY"))
                {
                    querySql.Add("select 0 as px0, 0 as px1, ");
                    querySql.Add(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then isnull(C.XZQH_PROVINCE,' ') else rtrim(isnull(D.XZQH_PROVINCE,' '))||isnull(C.XZQH_CITY,' ') end as HZFS_1,");
                }
                else if (HZFS.Equals("XMSZD_CIYCPXLID"))
                {
                    querySql.Add("select 0 as px0, 0 as px1, ");
                    querySql.Add(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then isnull(C.XZQH_PROVINCE,' ') else rtrim(isnull(D.XZQH_PROVINCE,' '))||isnull(C.XZQH_CITY,' ') end as HZFS_1,");
                    querySql.Add("   case when isnull(CPXL_CPXLID,' ')=' ' then ' ' else rtrim(isnull(CPXL_CPXLID,' '))||'|'||rtrim(isnull(CPXL_CPXLMC,' ')) end as HZFS_2, ");
                }
                else if (HZFS.Equals("CPMLID"))
                {
                    querySql.Add("select 0 as px0, 0 as px1, ");
                    querySql.Add("   case when isnull(XLXSCPML_CPMLID,' ')=' ' then ' ' else rtrim(isnull(XLXSCPML_CPMLID,' '))||'|'||rtrim(isnull(XLXSCPML_CPMLMC,' ')) end as HZFS_1, ");
                }
                else if (HZFS.Equals("CPXLID"))
                {
                    querySql.Add("select 0 as px0, 0 as px1, ");
                    querySql.Add("   case when isnull(CPXL_CPXLID,' ')=' ' then ' ' else rtrim(isnull(CPXL_CPXLID,' '))||'|'||rtrim(isnull(CPXL_CPXLMC,' ')) end as HZFS_1, ");
                }
                else if (HZFS.Equals("CPMLIDDYDJFL"))
                {
                    querySql.Add("select 0 as px0,XLXSCPML_CPMLID as CPMLID,XLDYDJB_DYDJFL as DYDJFL, 0 as px1, ");
                    querySql.Add("   case when isnull(XLXSCPML_CPMLID,' ')=' ' then ' ' else rtrim(isnull(XLXSCPML_CPMLID,' '))||'|'||rtrim(isnull(XLXSCPML_CPMLMC,' ')) end as HZFS_1, ");
                    querySql.Add("   XLDYDJB_DYDJFL as HZFS_2, ");
                }
                // Columns shared by every mode follow the label expressions. XLBZID is shown as
                // the standard id and its XLBZ_XLBZLXMC joined with |.
                querySql.Add("   XLXSBJDMX_XLXHID as XLXHID, XLXSBJDMX_XLGGID as XLGGID, ");
                querySql.Add("   rtrim(XLXSBJDMX_XLBZID)||'|'||rtrim(XLBZ_XLBZLXMC) as XLBZID,isnull(XLXSBJDMX_DYDJID,' ') as DYDJID, ");
                // TLCP sorts each line into one of three labels by testing XLXHB_DTCLID against
                // the two material ids. An empty id is replaced by the literal XXXX before it
                // reaches GetWhereEqual, and a line that matches neither id gets the third label.
                querySql.Add("   case when " + XLBJDUtils.GetWhereEqual("isnull(XLXHB_DTCLID,' ')", strTDTGSCL.Equals("") ? "XXXX" : strTDTGSCL) + " then '铜产品' ");
                querySql.Add("        when " + XLBJDUtils.GetWhereEqual("isnull(XLXHB_DTCLID,' ')", strLDTGSCL.Equals("") ? "XXXX" : strLDTGSCL) + " then '铝产品' ");
                querySql.Add("   else '其他产品' end as TLCP,");
                querySql.Add("   XLGGB_GGZJM as GGZJM,");
                querySql.Add("   XLXSBJDMX_JLDW,");
                querySql.Add("   XLXSBJDMX_BJSL as BJSL, ");
                querySql.Add("   XLXSBJDMX_BJDID, XLXSBJDMX_XSSX, ");
                // BJSLZB divides by the psumBJSL parameter only when the overall quantity is
                // non-zero, and becomes a literal 0.0 otherwise. The parameter is bound after the
                // statement is built, under the same test. Example: a line of 250 out of a total
                // of 1000 gives round(0.25, 4) * 100 = 25.
                if (dSumBJSL != 0.0)
                {
                    querySql.Add(" round(XLXSBJDMX_BJSL / :psumBJSL, 4)*100 as BJSLZB, ");
                }
                else
                {
                    querySql.Add(" 0.0 as BJSLZB, ");
                }
                querySql.Add("   XLXSBJDMX_CPBJ,XLXSBJDMX_BJJE as BJJE, ");
                querySql.Add("   XLXSBJDMX_BJDHQCLCB,");
                // Each amount column is quantity times the matching unit price from the same line.
                // The ZB versions further down use ZBSL instead of BJSL.
                querySql.Add("   XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB as BJDHQCLCBJE, ");
                querySql.Add("   XLXSBJDMX_CLCB,");
                querySql.Add("   XLXSBJDMX_BJSL*XLXSBJDMX_CLCB as CLCBJE,");
                querySql.Add("   XLXSBJDMX_JGBBJ,");
                querySql.Add("   XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ as CPJJJE,");
                querySql.Add("   XLXSBJDMX_ZDXJ,");
                querySql.Add("   XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ as XLXSBJDMX_ZDXJZJE, ");
                querySql.Add("   XLXSBJDMX_ZDXJJCL, ");
                querySql.Add("   XLXSBJDMX_JGBBJJCL,");
                querySql.Add("   XLXSBJDMX_JGBBJJCE,");
                querySql.Add("   XLXSBJDMX_CLCBJCL,");
                querySql.Add("   XLXSBJDMX_ZBSL as ZBSL,XLXSBJDMX_ZBJE as ZBJE,");
                // ZBLR per line when BidEntryFormula is 1. In every other case a literal 0 keeps
                // the same column position in this branch, so the union still lines up.
                if (cZBLR_jsh.Equals("1"))
                {
                    querySql.Add("   XLXSBJDMX_ZBJE - RoundFix(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ,2) as ZBLR,");
                }
                else
                {
                    querySql.Add("  0 as ZBLR,");
                }
                querySql.Add("   XLXSBJDMX_ZBSL*XLXSBJDMX_BJDHQCLCB as ZBBJDHQLJJE,");
                querySql.Add("   XLXSBJDMX_ZBSL*XLXSBJDMX_CLCB as ZBJGBHQLJJE,");
                querySql.Add("   XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ as ZBBJJE,");
                querySql.Add("   XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ as ZBZDXJJE,");
                // ZBBJJCL follows the first non-empty ZBBJGS code. Every form guards its divisor
                // with a case expression that returns 0.0 for a zero divisor, and any unlisted
                // code, empty included, gives 0.0. With ZBJE 1100 and ZBSL*JGBBJ 1000, code 1
                // gives about 9.09, code 2 about -10, code 3 about 90.91 and code 4 about 10.
                if (ZBBJGS.Equals("1"))
                {
                    querySql.Add("   case XLXSBJDMX_ZBJE when 0.0 then 0.0 else RoundFix((XLXSBJDMX_ZBJE-XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ)/XLXSBJDMX_ZBJE,4) *100.0 end as ZBBJJCL, ");
                }
                else if (ZBBJGS.Equals("2"))
                {
                    querySql.Add("   case XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ when 0.0 then 0.0 else RoundFix((XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ-XLXSBJDMX_ZBJE)/(XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ),4) *100.0 end as ZBBJJCL, ");
                }
                else if (ZBBJGS.Equals("3"))
                {
                    querySql.Add("   case XLXSBJDMX_ZBJE when 0.0 then 0.0 else RoundFix((XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ)/XLXSBJDMX_ZBJE,4) *100.0 end as ZBBJJCL, ");
                }
                else if (ZBBJGS.Equals("4"))
                {
                    querySql.Add("   case XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ when 0.0 then 0.0 else RoundFix((XLXSBJDMX_ZBJE-XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ)/(XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ),4) *100.0 end as ZBBJJCL, ");
                }
                else
                {
                    querySql.Add("   0.0 as ZBBJJCL, ");
                }
                // ZBZDXJJCL by the ZDXJZBGS code. Code 1 is 100 minus ZBSL*ZDXJ as a percent of
                // ZBJE. Code 2 is ZBJE as a percent of ZBSL*ZDXJ, minus 100. Code 3 is the plain
                // percentage, and code 4 compares BJDHQCLCB with ZDXJ. With ZBJE 1200 and
                // ZBSL*ZDXJ 1000, code 1 gives about 16.67 and code 2 gives 20.
                if (ZDXJZBGS.Equals("1"))
                {
                    querySql.Add(" case XLXSBJDMX_ZBJE when 0.0 then 0.0 else 100.0-RoundFix((XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ)/XLXSBJDMX_ZBJE,4) *100.0 end as ZBZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("2"))
                {
                    querySql.Add(" case XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ when 0.0 then 0.0 else RoundFix(XLXSBJDMX_ZBJE/(XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ),4) *100.0 - 100.0 end as ZBZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("3"))
                {
                    querySql.Add(" case XLXSBJDMX_ZBJE when 0.0 then 0.0 else RoundFix((XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ)/(XLXSBJDMX_ZBJE),4) *100.0 end as ZBZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("4"))
                {
                    // For code 4 the guard tests ZBSL*ZDXJ while the division is by ZDXJ alone. A
                    // zero ZDXJ always makes the guarded product zero, so the division is never
                    // reached with a zero divisor.
                    querySql.Add(" case XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ when 0.0 then 0.0 else 100.0 - RoundFix(XLXSBJDMX_BJDHQCLCB/XLXSBJDMX_ZDXJ,4) *100.0 end as ZBZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("5"))
                {
                    // Code 5 uses BJSL rather than ZBSL on both sides and scales the price-list
                    // amount by XLBJDUtils.DealCoefficient. The coefficient is written into the
                    // SQL text through ToString rather than bound as a parameter, and the guard
                    // tests the same scaled product it divides by.
                    querySql.Add(" case XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + XLBJDUtils.DealCoefficient.ToString() + " when 0.0 then 0.0 else RoundFix(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ/(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + XLBJDUtils.DealCoefficient.ToString() + "),4) *100.0 end as ZBZDXJJCL, ");
                }
                else
                {
                    querySql.Add("  0.0 as ZBZDXJJCL,  ");
                }
                // ZBLJJCL by the ZBLJGS code. Code 1 is 100 minus ZBSL*CLCB as a percent of ZBJE.
                // Code 2 is 100 minus ZBSL*BJDHQCLCB as a percent of ZBJE. Code 3 is ZBJE as a
                // percent of ZBSL*BJDHQCLCB, minus 100, and code 4 is the plain percentage of the
                // code-2 amount.
                if (ZBLJGS.Equals("1"))
                {
                    querySql.Add("  case XLXSBJDMX_ZBJE when 0.0 then 0.0 else 100.0-RoundFix((XLXSBJDMX_ZBSL*XLXSBJDMX_CLCB)/XLXSBJDMX_ZBJE,4) *100.0 end as ZBLJJCL, ");
                }
                else if (ZBLJGS.Equals("2"))
                {
                    querySql.Add("  case XLXSBJDMX_ZBJE when 0.0 then 0.0 else 100.0-RoundFix((XLXSBJDMX_ZBSL*XLXSBJDMX_BJDHQCLCB)/XLXSBJDMX_ZBJE,4) *100.0 end as ZBLJJCL, ");
                }
                else if (ZBLJGS.Equals("3"))
                {
                    querySql.Add("  case XLXSBJDMX_ZBSL*XLXSBJDMX_BJDHQCLCB when 0.0 then 0.0 else RoundFix(XLXSBJDMX_ZBJE/(XLXSBJDMX_ZBSL*XLXSBJDMX_BJDHQCLCB),4) *100.0 - 100.0 end as ZBLJJCL, ");
                }
                else if (ZBLJGS.Equals("4"))
                {
                    querySql.Add("  case XLXSBJDMX_ZBJE when 0.0 then 0.0 else RoundFix((XLXSBJDMX_ZBSL*XLXSBJDMX_BJDHQCLCB)/XLXSBJDMX_ZBJE,4) *100.0 end as ZBLJJCL, ");
                }
                else
                {
                    querySql.Add("  0.0 as ZBLJJCL, ");
                }
                // Line rows carry COLOR WT, which RowDataBound leaves with the default background.
                querySql.Add("   'WT' as COLOR ");
                querySql.Add(" from XLXSBJDMX ");
                querySql.Add(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID ");
                // XLBZ supplies the name shown in XLBZID. GGZJM comes from XLGGB, reached through
                // XLXSBJXLGGTHB by its XLGGIDCH and matched on the model's XLGGJDGZ, which counts
                // as 0 when the model has none.
                querySql.Add(" left join XLBZ on XLBZ_XLBZID = XLXSBJDMX_XLBZID ");
                querySql.Add(" left join XLXHB on XLXHB_XLXHID = XLXSBJDMX_XLXHID ");
                querySql.Add(" left join XLXSBJXLGGTHB on XLXSBJXLGGTHB.XLXSBJXLGGTHB_XLGGID = XLXSBJDMX_XLGGID ");
                querySql.Add(" left join XLGGB on XLGGB_XLGGID=XLXSBJXLGGTHB.XLXSBJXLGGTHB_XLGGIDCH and XLGGB_XLGGJDGZ = isnull(XLXHB_XLGGJDGZ,'0') ");
                // Mode-specific joins supply the tables that this branch's label expression names.
                // Each mode has to join exactly the tables its select refers to.
                if (HZFS.Equals("CPYT"))
                {
                    querySql.Add(" left join XLCPYT on XLCPYT_CPYT = XLXHB_CPYT ");
                }
                else if (HZFS.Equals("CPYTDYDJFL"))
                {
                    querySql.Add(" left join XLCPYT on XLCPYT_CPYT = XLXHB_CPYT ");
                    querySql.Add(" left join XLDYDJB on XLDYDJB_DYDJID = isnull(XLXSBJDMX_DYDJID,' ') ");
                }
                else if (HZFS.Equals("KHFL"))
                {
                    if (strKHJSLY.Equals("KH"))
                    {
                        // KHFL finds the customer by name: XLXSBJD_KH is compared with KH_MC or
                        // KHXX_MC, with nulls on both sides read as a space. A quote line
                        // therefore joins every customer row that carries that name.
                        querySql.Add("                   left join KH on isnull(KH_MC,' ')=isnull(XLXSBJD_KH,' ') ");
                        querySql.Add("                   left join KHFL on KHFL_FLID=KH_FL ");
                    }
                    else
                    {
                        querySql.Add("                   left join KHXX on isnull(KHXX_MC,' ')=isnull(XLXSBJD_KH,' ') ");
                        querySql.Add("                   left join KHFL on KHFL_FLID=KHXX_FLID ");
                    }
                }
                else if (HZFS.Equals("BM"))
                {
                    querySql.Add(" left join BM on BM_BMID = isnull(XLXSBJD_XSBMID,' ') ");
                }
                else if (HZFS.Equals("XMSZD_PRO") || HZFS.Equals("XMSZD_CIY"))
                {
                    // C is the quote's own region and D is its parent, found through C's XZQH_FID.
                    // The label expressions read the province from one or the other.
                    querySql.Add("  left join XZQH C on C.XZQH_XZQHID = XLXSBJD_XZQHID   ");
                    querySql.Add("  left join XZQH D on D.XZQH_XZQHID = C.XZQH_FID   ");
                }
                else if (HZFS.Equals("XMSZD_PROCPXLID") || HZFS.Equals("XMSZD_CIYCPXLID"))
                {
                    querySql.Add("  left join XZQH C on C.XZQH_XZQHID = XLXSBJD_XZQHID   ");
                    querySql.Add("  left join XZQH D on D.XZQH_XZQHID = C.XZQH_FID   ");
                    // CPMLID lookup for a line. XHMLA matches the model and the line's DYDJID, and
                    // XHMLB matches the same model with a blank DYDJID. XHMLA's CPMLID wins, and
                    // XHMLB's is used only when XHMLA gives none. CPXLDZB then maps that CPMLID to
                    // a CPXL row for the series modes.
                    querySql.Add("                   left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    querySql.Add("                   left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' '   ");
                    querySql.Add(" left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') end ");
                    querySql.Add(" left join CPXLDZB on CPXLDZB_CPMLID = XLXSCPML_CPMLID ");
                    querySql.Add(" left join CPXL on CPXL_CPXLID = CPXLDZB_CPXLID ");
                }
                else if (HZFS.Equals("CPMLID"))
                {
                    querySql.Add("                   left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    querySql.Add("                   left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' '   ");
                    querySql.Add(" left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') end ");
                }
                else if (HZFS.Equals("CPXLID"))
                {
                    querySql.Add("                   left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    querySql.Add("                   left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' '   ");
                    querySql.Add(" left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') end ");
                    querySql.Add(" left join CPXLDZB on CPXLDZB_CPMLID = XLXSCPML_CPMLID ");
                    querySql.Add(" left join CPXL on CPXL_CPXLID = CPXLDZB_CPXLID ");
                }
                else if (HZFS.Equals("CPMLIDDYDJFL"))
                {
                    querySql.Add("                   left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    querySql.Add("                   left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' '   ");
                    querySql.Add(" left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') end ");
                    querySql.Add(" left join XLDYDJB on XLDYDJB_DYDJID = isnull(XLXSBJDMX_DYDJID,' ') ");
                }
                // Each branch appends the full filter again, so the subtotal and total rows are
                // computed under the same conditions as the listed lines.
                querySql.Add(" where 1=1 ");
                querySql.Add(this.AddCondition());
                querySql.Add(" union all");
                // Subtotal labels are the first branch's label with |(小计) appended. For a blank
                // id, the CPYT, CPYTDYDJFL and CPMLID modes show (小计) alone, while the KHFL, BM
                // and CPXL-based labels give a single space.
                if (HZFS.Equals("CPYT"))
                {
                    querySql.Add(" select 0 as px0, 1 as px1,");
                    querySql.Add("   case when isnull(XLXHB_CPYT,' ')=' ' then '(小计)' else rtrim(isnull(XLXHB_CPYT,' '))||'|'||rtrim(isnull(XLCPYT_CPYTMC,' '))||'|'|| '(小计)' end as HZFS_1, ");
                }
                else if (HZFS.Equals("CPYTDYDJFL"))
                {
                    querySql.Add(" select 0 as px0, XLXHB_CPYT as CPYT,XLDYDJB_DYDJFL as DYDJFL, 1 as px1,");
                    querySql.Add("   case when isnull(XLXHB_CPYT,' ')=' ' then '(小计)' else rtrim(isnull(XLXHB_CPYT,' '))||'|'||rtrim(isnull(XLCPYT_CPYTMC,' '))||'|'|| '(小计)' end as HZFS_1, ");
                    querySql.Add("   case when isnull(XLDYDJB_DYDJFL,' ')=' ' then '(小计)' else rtrim(XLDYDJB_DYDJFL)|| '|' ||'(小计)' end as HZFS_2, ");
                }
                else if (HZFS.Equals("XH"))
                {
                    querySql.Add(" select 0 as px0, 1 as px1,");
                    querySql.Add("   rtrim(XLXSBJDMX_XLXHID) || '|' || '(小计)' as HZFS_1, ");
                }
                else if (HZFS.Equals("KHFL"))
                {
                    querySql.Add(" select 0 as px0, 1 as px1,");
                    if (strKHJSLY.Equals("KH"))
                    {
                        querySql.Add("   case when isnull(KH_FL,' ')=' ' then ' ' else rtrim(isnull(KH_FL,' '))||'|'||rtrim(isnull(KHFL_FLMC,' '))||'|'||'(小计)' end as HZFS_1, ");
                    }
                    else
                    {
                        querySql.Add("   case when isnull(KHXX_FLID,' ')=' ' then ' ' else rtrim(isnull(KHXX_FLID,' '))||'|'||rtrim(isnull(KHFL_FLMC,' '))||'|'||'(小计)' end as HZFS_1, ");
                    }
                }
                else if (HZFS.Equals("KH"))
                {
                    querySql.Add(" select 0 as px0, 1 as px1,");
                    querySql.Add("   rtrim(isnull(XLXSBJD_KH, ' '))|| '|' ||'(小计)' as HZFS_1, ");
                }
                else if (HZFS.Equals("TXY"))
                {
                    querySql.Add(" select 0 as px0, 1 as px1,");
                    querySql.Add("   rtrim(isnull(XLXSBJD_TXY, ' '))|| '|' ||'(小计)' as HZFS_1, ");
                }
                else if (HZFS.Equals("BM"))
                {
                    querySql.Add(" select 0 as px0, 1 as px1,");
                    querySql.Add("   case when isnull(XLXSBJD_XSBMID,' ')= ' ' then ' ' else rtrim(isnull(XLXSBJD_XSBMID,' '))||'|'||rtrim(isnull(BM_MC,' ')) || '|' || '(小计)' end as HZFS_1, ");
                }
                else if (HZFS.Equals("XMSZD_PRO"))
                {
                    querySql.Add(" select 0 as px0, 1 as px1,");
                    querySql.Add(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then rtrim(isnull(C.XZQH_PROVINCE,' '))||'|'||'(小计)' else rtrim(isnull(D.XZQH_PROVINCE,' '))||'|'||'(小计)' end as HZFS_1,");
                }
                else if (HZFS.Equals("XMSZD_PROCPXLID"))
                {
                    querySql.Add(" select 0 as px0, 1 as px1,");
                    querySql.Add(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then rtrim(isnull(C.XZQH_PROVINCE,' '))||'|'||'(小计)' else rtrim(isnull(D.XZQH_PROVINCE,' '))||'|'||'(小计)' end as HZFS_1,");
                    querySql.Add("   case when isnull(CPXL_CPXLID,' ')=' ' then ' ' else rtrim(isnull(CPXL_CPXLID,' '))||'|'||rtrim(isnull(CPXL_CPXLMC,' '))||'|'||'(小计)' end as HZFS_2, ");
                }
                else if (HZFS.Equals("XMSZD_CIY"))
                {
                    querySql.Add(" select 0 as px0, 1 as px1,");
                    querySql.Add(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then rtrim(isnull(C.XZQH_PROVINCE,' '))||'|'||'(小计)' else rtrim(isnull(D.XZQH_PROVINCE,' '))||rtrim(isnull(C.XZQH_CITY,' '))||'|'||'(小计)' end as HZFS_1,");
                }
                else if (HZFS.Equals("XMSZD_CIYCPXLID"))
                {
                    querySql.Add(" select 0 as px0, 1 as px1,");
                    querySql.Add(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then rtrim(isnull(C.XZQH_PROVINCE,' '))||'|'||'(小计)' else rtrim(isnull(D.XZQH_PROVINCE,' '))||rtrim(isnull(C.XZQH_CITY,' '))||'|'||'(小计)' end as HZFS_1,");
                    querySql.Add("   case when isnull(CPXL_CPXLID,' ')=' ' then ' ' else rtrim(isnull(CPXL_CPXLID,' '))||'|'||rtrim(isnull(CPXL_CPXLMC,' '))||'|'||'(小计)' end as HZFS_2, ");
                }
                else if (HZFS.Equals("CPMLID"))
                {
                    querySql.Add(" select 0 as px0, 1 as px1,");
                    querySql.Add("   case when isnull(XLXSCPML_CPMLID,' ')=' ' then '(小计)' else rtrim(isnull(XLXSCPML_CPMLID,' '))||'|'||rtrim(isnull(XLXSCPML_CPMLMC,' '))||'|'||'(小计)' end as HZFS_1, ");
                }
                else if (HZFS.Equals("CPXLID"))
                {
                    querySql.Add("select 0 as px0, 1 as px1, ");
                    querySql.Add("   case when isnull(CPXL_CPXLID,' ')=' ' then ' ' else rtrim(isnull(CPXL_CPXLID,' '))||'|'||rtrim(isnull(CPXL_CPXLMC,' '))||'|'||'(小计)' end as HZFS_1, ");
                }
                else if (HZFS.Equals("CPMLIDDYDJFL"))
                {
                    querySql.Add(" select 0 as px0,XLXSCPML_CPMLID as CPMLID,XLDYDJB_DYDJFL as DYDJFL, 1 as px1,");
                    querySql.Add("   case when isnull(XLXSCPML_CPMLID,' ')=' ' then '(小计)' else rtrim(isnull(XLXSCPML_CPMLID,' '))||'|'||rtrim(isnull(XLXSCPML_CPMLMC,' '))||'|'||'(小计)' end as HZFS_1, ");
                    querySql.Add("   case when isnull(XLDYDJB_DYDJFL,' ')=' ' then '(小计)' else rtrim(XLDYDJB_DYDJFL)|| '|' ||'(小计)' end as HZFS_2, ");
                }
                // Line-only columns are blanked or zeroed here so that the subtotal row keeps the
                // column positions of the first branch.
                querySql.Add("   ' ' as XLXHID, ' ' as XLGGID, ");
                querySql.Add("   ' ' as XLBZID, ' ' as DYDJID,   ");
                querySql.Add("   ' ' as TLCP,");
                querySql.Add("   0.0 as GGZJM,");
                querySql.Add("   ' ' as XLXSBJDMX_JLDW, ");
                // Quantities and amounts are summed, and so are the unit-price columns CPBJ,
                // BJDHQCLCB, CLCB, JGBBJ and ZDXJ. A subtotal's price cells therefore hold the sum
                // of the lines' prices.
                querySql.Add("   sum(XLXSBJDMX_BJSL) as XLXSBJDMX_BJSL,  ");
                querySql.Add("   ' ' as XLXSBJDMX_BJDID, 0 as XLXSBJDMX_XSSX,  ");
                if (dSumBJSL != 0.0)
                {
                    querySql.Add(" round(sum(XLXSBJDMX_BJSL) / :psumBJSL, 4)*100 as BJSLZB, ");
                }
                else
                {
                    querySql.Add(" 0.0 as BJSLZB, ");
                }
                querySql.Add("   sum(XLXSBJDMX_CPBJ) as XLXSBJDMX_CPBJ,sum(XLXSBJDMX_BJJE) as BJJE,  ");
                querySql.Add("   sum(XLXSBJDMX_BJDHQCLCB) as XLXSBJDMX_BJDHQCLCB,  ");
                querySql.Add("   sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB) as BJDHQCLCBJE,  ");
                querySql.Add("   sum(XLXSBJDMX_CLCB) as XLXSBJDMX_CLCB,  ");
                querySql.Add("   sum(XLXSBJDMX_BJSL*XLXSBJDMX_CLCB) as CLCBJE,  ");
                querySql.Add("   sum(XLXSBJDMX_JGBBJ) as  XLXSBJDMX_JGBBJ,  ");
                querySql.Add("   sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) as CPJJJE,  ");
                querySql.Add("   sum(XLXSBJDMX_ZDXJ) as XLXSBJDMX_ZDXJ,");
                querySql.Add("   sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) as XLXSBJDMX_ZDXJZJE, ");
                // Rates here are recomputed from summed amounts rather than averaged from the
                // lines, using the same formula codes. XLXSBJDMX_ZDXJJCL, XLXSBJDMX_JGBBJJCL and
                // XLXSBJDMX_CLCBJCL compare against the quoted amounts such as sum(BJJE), while
                // ZBBJJCL, ZBZDXJJCL and ZBLJJCL further down use the ZB amounts.
                if (ZDXJZBGS.Equals("1"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_BJJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_BJJE),4) *100.0 end as XLXSBJDMX_ZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("2"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_BJJE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ),4) *100.0 - 100.0 end as XLXSBJDMX_ZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("3"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_BJJE) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_BJJE),4) *100.0 end as XLXSBJDMX_ZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("4"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0.0 then 0.0 else 100.0 - RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ),4) *100.0 end as XLXSBJDMX_ZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("5"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + XLBJDUtils.DealCoefficient.ToString() + ") when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/(sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + XLBJDUtils.DealCoefficient.ToString() + ")),4) *100.0 end as XLXSBJDMX_ZDXJJCL, ");
                }
                else
                {
                    querySql.Add("  0.0 as XLXSBJDMX_ZDXJJCL,  ");
                }
                // For JGBBJJCL, codes 1, 2 and 4 divide the summed XLXSBJDMX_JGBBJJCE by the
                // chosen base, and code 3 divides the price-list amount by sum(BJJE). Each form
                // returns 0.0 when its base sum is zero.
                if (ZBBJGS.Equals("1"))
                {
                    querySql.Add("   case sum(XLXSBJDMX_BJJE) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_JGBBJJCE)/sum(XLXSBJDMX_BJJE),4) *100.0 end as XLXSBJDMX_JGBBJJCL, ");
                }
                else if (ZBBJGS.Equals("2"))
                {
                    querySql.Add("   case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_JGBBJJCE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ),4) *100.0 end as XLXSBJDMX_JGBBJJCL, ");
                }
                else if (ZBBJGS.Equals("3"))
                {
                    querySql.Add("   case sum(XLXSBJDMX_BJJE) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ)/sum(XLXSBJDMX_BJJE),4) *100.0 end as XLXSBJDMX_JGBBJJCL, ");
                }
                else if (ZBBJGS.Equals("4"))
                {
                    querySql.Add("   case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_JGBBJJCE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ),4) *100.0 end as XLXSBJDMX_JGBBJJCL, ");
                }
                else
                {
                    querySql.Add("   0.0 as XLXSBJDMX_JGBBJJCL, ");
                }
                querySql.Add("   sum(XLXSBJDMX_JGBBJJCE) as XLXSBJDMX_JGBBJJCE,  ");
                if (ZBLJGS.Equals("1"))
                {
                    querySql.Add("  case sum(XLXSBJDMX_BJJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_CLCB)/sum(XLXSBJDMX_BJJE),4) *100.0 end as XLXSBJDMX_CLCBJCL, ");
                }
                else if (ZBLJGS.Equals("2"))
                {
                    querySql.Add("  case sum(XLXSBJDMX_BJJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJJE),4) *100.0 end as XLXSBJDMX_CLCBJCL, ");
                }
                else if (ZBLJGS.Equals("3"))
                {
                    querySql.Add("  case sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_BJJE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB),4) *100.0 - 100.0 end as XLXSBJDMX_CLCBJCL, ");
                }
                else if (ZBLJGS.Equals("4"))
                {
                    querySql.Add("  case sum(XLXSBJDMX_BJJE) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJJE),4) *100.0 end as XLXSBJDMX_CLCBJCL, ");
                }
                else
                {
                    querySql.Add("  0.0 as XLXSBJDMX_CLCBJCL, ");
                }
                // The ZB totals and the optional ZBLR are summed per group. With BidEntryFormula
                // 1, ZBLR is the sum of each line's difference, so per-line rounding happens
                // before the addition.
                querySql.Add("   sum(XLXSBJDMX_ZBSL) as ZBSL,sum(XLXSBJDMX_ZBJE) as ZBJE,");
                if (cZBLR_jsh.Equals("1"))
                {
                    querySql.Add("   sum(XLXSBJDMX_ZBJE - RoundFix(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ,2)) as ZBLR,");
                }
                else
                {
                    querySql.Add("  0 as ZBLR,");
                }
                querySql.Add("   sum(XLXSBJDMX_ZBSL*XLXSBJDMX_BJDHQCLCB) as ZBBJDHQLJJE,");
                querySql.Add("   sum(XLXSBJDMX_ZBSL*XLXSBJDMX_CLCB) as ZBJGBHQLJJE,");
                querySql.Add("   sum(XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ) as ZBBJJE,");
                querySql.Add("   sum(XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ) as ZBZDXJJE,");
                if (ZBBJGS.Equals("1"))
                {
                    querySql.Add("   case sum(XLXSBJDMX_ZBJE) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_ZBJE-XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ)/sum(XLXSBJDMX_ZBJE),4) *100.0 end as ZBBJJCL, ");
                }
                else if (ZBBJGS.Equals("2"))
                {
                    querySql.Add("   case sum(XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ-XLXSBJDMX_ZBJE)/sum(XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ),4) *100.0 end as ZBBJJCL, ");
                }
                else if (ZBBJGS.Equals("3"))
                {
                    querySql.Add("   case sum(XLXSBJDMX_ZBJE) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ)/sum(XLXSBJDMX_ZBJE),4) *100.0 end as ZBBJJCL, ");
                }
                else if (ZBBJGS.Equals("4"))
                {
                    querySql.Add("   case sum(XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_ZBJE-XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ)/sum(XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ),4) *100.0 end as ZBBJJCL, ");
                }
                else
                {
                    querySql.Add("   0.0 as ZBBJJCL, ");
                }
                if (ZDXJZBGS.Equals("1"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_ZBJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_ZBJE),4) *100.0 end as ZBZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("2"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_ZBJE)/sum(XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ),4) *100.0 - 100.0 end as ZBZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("3"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_ZBJE) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_ZBJE),4) *100.0 end as ZBZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("4"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ) when 0.0 then 0.0 else 100.0 - RoundFix(sum(XLXSBJDMX_ZBSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ),4) *100.0 end as ZBZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("5"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + XLBJDUtils.DealCoefficient.ToString() + ") when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/(sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + XLBJDUtils.DealCoefficient.ToString() + ")),4) *100.0 end as ZBZDXJJCL, ");
                }
                else
                {
                    querySql.Add("  0.0 as ZBZDXJJCL,  ");
                }
                if (ZBLJGS.Equals("1"))
                {
                    querySql.Add("  case sum(XLXSBJDMX_ZBJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(XLXSBJDMX_ZBSL*XLXSBJDMX_CLCB)/sum(XLXSBJDMX_ZBJE),4) *100.0 end as ZBLJJCL, ");
                }
                else if (ZBLJGS.Equals("2"))
                {
                    querySql.Add("  case sum(XLXSBJDMX_ZBJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(XLXSBJDMX_ZBSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_ZBJE),4) *100.0 end as ZBLJJCL, ");
                }
                else if (ZBLJGS.Equals("3"))
                {
                    querySql.Add("  case sum(XLXSBJDMX_ZBSL*XLXSBJDMX_BJDHQCLCB) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_ZBJE)/sum(XLXSBJDMX_ZBSL*XLXSBJDMX_BJDHQCLCB),4) *100.0 - 100.0 end as ZBLJJCL, ");
                }
                else if (ZBLJGS.Equals("4"))
                {
                    querySql.Add("  case sum(XLXSBJDMX_ZBJE) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_ZBSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_ZBJE),4) *100.0 end as ZBLJJCL, ");
                }
                else
                {
                    querySql.Add("  0.0 as ZBLJJCL, ");
                }
                // Subtotal rows carry COLOR PB, which RowDataBound tints.
                querySql.Add("   'PB' as COLOR ");
                // This branch joins only what its labels and the filter need, so the XLBZ and spec
                // joins of the first branch are not repeated here.
                querySql.Add(" from XLXSBJDMX ");
                querySql.Add(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID ");
                querySql.Add(" left join XLXHB on XLXHB_XLXHID =XLXSBJDMX_XLXHID  ");
                if (HZFS.Equals("CPYT"))
                {
                    querySql.Add(" left join XLCPYT on XLCPYT_CPYT = XLXHB_CPYT ");
                }
                else if (HZFS.Equals("CPYTDYDJFL"))
                {
                    querySql.Add(" left join XLCPYT on XLCPYT_CPYT = XLXHB_CPYT ");
                    querySql.Add(" left join XLDYDJB a2 on XLDYDJB_DYDJID = isnull(XLXSBJDMX_DYDJID,' ') ");
                }
                else if (HZFS.Equals("KHFL"))
                {
                    if (strKHJSLY.Equals("KH"))
                    {
                        // Aliases such as a, a1 and a2 rename tables whose columns are still
                        // referenced without a qualifier. That only resolves because each of these
                        // tables appears once in the branch.
                        querySql.Add("                   left join KH a on isnull(a.KH_MC,' ')=isnull(XLXSBJD_KH,' ') ");
                        querySql.Add("                   left join KHFL on KHFL_FLID=KH_FL ");
                    }
                    else
                    {
                        querySql.Add("                   left join KHXX a on isnull(a.KHXX_MC,' ')=isnull(XLXSBJD_KH,' ') ");
                        querySql.Add("                   left join KHFL on KHFL_FLID=KHXX_FLID ");
                    }
                }
                else if (HZFS.Equals("BM"))
                {
                    querySql.Add(" left join BM on BM_BMID = isnull(XLXSBJD_XSBMID,' ') ");
                }
                else if (HZFS.Equals("XMSZD_PRO") || HZFS.Equals("XMSZD_CIY"))
                {
                    querySql.Add("  left join XZQH C on C.XZQH_XZQHID = XLXSBJD_XZQHID   ");
                    querySql.Add("  left join XZQH D on D.XZQH_XZQHID = C.XZQH_FID   ");
                }
                else if (HZFS.Equals("XMSZD_PROCPXLID") || HZFS.Equals("XMSZD_CIYCPXLID"))
                {
                    querySql.Add("  left join XZQH C on C.XZQH_XZQHID = XLXSBJD_XZQHID   ");
                    querySql.Add("  left join XZQH D on D.XZQH_XZQHID = C.XZQH_FID   ");
                    // The CPMLID fallback and the CPXL mapping repeat the first branch's joins
                    // exactly, so a line falls into the same group here as there.
                    querySql.Add("           left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    querySql.Add("           left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' '   ");
                    querySql.Add("           left join XLXSCPML a on XLXSCPML_CPMLID = case when ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') end ");
                    querySql.Add("           left join CPXLDZB on CPXLDZB_CPMLID = XLXSCPML_CPMLID ");
                    querySql.Add("           left join CPXL on CPXL_CPXLID = CPXLDZB_CPXLID ");
                }
                else if (HZFS.Equals("CPMLID"))
                {
                    querySql.Add("           left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    querySql.Add("           left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' '   ");
                    querySql.Add("           left join XLXSCPML a on XLXSCPML_CPMLID = case when ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') end ");
                }
                else if (HZFS.Equals("CPXLID"))
                {
                    querySql.Add("           left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    querySql.Add("           left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' '   ");
                    querySql.Add("           left join XLXSCPML a on XLXSCPML_CPMLID = case when ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') end ");
                    querySql.Add("           left join CPXLDZB on CPXLDZB_CPMLID = XLXSCPML_CPMLID ");
                    querySql.Add("           left join CPXL on CPXL_CPXLID = CPXLDZB_CPXLID ");
                }
                else if (HZFS.Equals("CPMLIDDYDJFL"))
                {
                    querySql.Add("           left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    querySql.Add("           left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' '   ");
                    querySql.Add("           left join XLXSCPML a1 on XLXSCPML_CPMLID = case when ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') end ");
                    querySql.Add("           left join XLDYDJB a2 on XLDYDJB_DYDJID = isnull(XLXSBJDMX_DYDJID,' ') ");
                }
                querySql.Add(" where 1=1 ");
                querySql.Add(this.AddCondition());
                // The group by lists every non-aggregated part of this branch's label. For
                // two-level modes the second key is included, giving one subtotal per pair of
                // values rather than per first-level value.
                if (HZFS.Equals("CPYT"))
                {
                    querySql.Add(" group by XLXHB_CPYT,XLCPYT_CPYTMC");
                }
                else if (HZFS.Equals("CPYTDYDJFL"))
                {
                    querySql.Add(" group by XLXHB_CPYT,XLCPYT_CPYTMC,XLDYDJB_DYDJFL");
                }
                else if (HZFS.Equals("XH"))
                {
                    querySql.Add(" group by XLXSBJDMX_XLXHID ");
                }
                else if (HZFS.Equals("KHFL"))
                {
                    if (strKHJSLY.Equals("KH"))
                    {
                        // KHFL groups by the class id with nulls read as a space, together with
                        // the class name. The id column follows the same customer-source choice as
                        // the join above.
                        querySql.Add(" group by isnull(KH_FL, ' '),KHFL_FLMC ");
                    }
                    else
                    {
                        querySql.Add(" group by isnull(KHXX_FLID, ' '),KHFL_FLMC ");
                    }
                }
                else if (HZFS.Equals("KH"))
                {
                    querySql.Add(" group by isnull(XLXSBJD_KH, ' ') ");
                }
                else if (HZFS.Equals("TXY"))
                {
                    querySql.Add(" group by isnull(XLXSBJD_TXY, ' ') ");
                }
                else if (HZFS.Equals("BM"))
                {
                    querySql.Add(" group by isnull(XLXSBJD_XSBMID,' '),BM_MC ");
                }
                else if (HZFS.Equals("XMSZD_PRO"))
                {
                    // Location modes group by the parent id and both province columns, so the
                    // label's test on id 86 can be evaluated for each group. The city modes also
                    // add C's city.
                    querySql.Add(" group by ISNULL(D.XZQH_XZQHID,' '),isnull(C.XZQH_PROVINCE,' '),isnull(D.XZQH_PROVINCE,' ') ");
                }
                else if (HZFS.Equals("XMSZD_PROCPXLID"))
                {
                    querySql.Add(" group by ISNULL(D.XZQH_XZQHID,' '),isnull(C.XZQH_PROVINCE,' '),isnull(D.XZQH_PROVINCE,' '),ISNULL(CPXL_CPXLID,' '),isnull(CPXL_CPXLMC,' ') ");
                }
                else if (HZFS.Equals("XMSZD_CIY"))
                {
                    querySql.Add(" group by ISNULL(D.XZQH_XZQHID,' '),isnull(C.XZQH_PROVINCE,' '),isnull(D.XZQH_PROVINCE,' '),isnull(C.XZQH_CITY,' ') ");
                }
                else if (HZFS.Equals("XMSZD_CIYCPXLID"))
                {
                    querySql.Add(" group by ISNULL(D.XZQH_XZQHID,' '),isnull(C.XZQH_PROVINCE,' '),isnull(D.XZQH_PROVINCE,' '),isnull(C.XZQH_CITY,' '),ISNULL(CPXL_CPXLID,' '),isnull(CPXL_CPXLMC,' ') ");
                }
                else if (HZFS.Equals("CPMLID"))
                {
                    querySql.Add(" group by ISNULL(XLXSCPML_CPMLID,' '),isnull(XLXSCPML_CPMLMC,' ') ");
                }
                else if (HZFS.Equals("CPXLID"))
                {
                    querySql.Add(" group by ISNULL(CPXL_CPXLID,' '),isnull(CPXL_CPXLMC,' ') ");
                }
                else if (HZFS.Equals("CPMLIDDYDJFL"))
                {
                    querySql.Add(" group by XLXSCPML_CPMLID,XLXSCPML_CPMLMC,XLDYDJB_DYDJFL ");
                }
                // Total branch: a fixed label and no group by, so it yields exactly one row over
                // all filtered lines.
                querySql.Add(" union all");
                if (HZFS.Equals("CPYT"))
                {
                    querySql.Add(" select 1 as px0, 1 as px1,");
                    querySql.Add("   '合计' as HZFS_1, ");
                }
                else if (HZFS.Equals("CPYTDYDJFL"))
                {
                    // Two-level modes fill their raw sort columns and HZFS_2 with a space, so the
                    // column count still matches the first branch.
                    querySql.Add(" select 1 as px0, ' ' as CPYT,' ' as DYDJFL, 1 as px1,");
                    querySql.Add("   '合计' as HZFS_1, ");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("XH"))
                {
                    querySql.Add(" select 1 as px0, 1 as px1,");
                    querySql.Add("   '合计' as HZFS_1, ");
                }
                else if (HZFS.Equals("KHFL"))
                {
                    querySql.Add(" select 1 as px0, 1 as px1,");
                    querySql.Add("   '合计' as HZFS_1, ");
                }
                else if (HZFS.Equals("KH"))
                {
                    querySql.Add(" select 1 as px0, 1 as px1,");
                    querySql.Add("   '合计' as HZFS_1, ");
                }
                else if (HZFS.Equals("TXY"))
                {
                    querySql.Add(" select 1 as px0, 1 as px1,");
                    querySql.Add("   '合计' as HZFS_1, ");
                }
                else if (HZFS.Equals("BM"))
                {
                    querySql.Add(" select 1 as px0, 1 as px1,");
                    querySql.Add("   '合计' as HZFS_1, ");
                }
                else if (HZFS.Equals("XMSZD_PRO") || HZFS.Equals("XMSZD_CIY"))
                {
                    querySql.Add(" select 1 as px0, 1 as px1,");
                    querySql.Add("   '合计' as HZFS_1, ");
                }
                else if (HZFS.Equals("CPMLID") || HZFS.Equals("CPXLID"))
                {
                    querySql.Add(" select 1 as px0, 1 as px1,");
                    querySql.Add("   '合计' as HZFS_1, ");
                }
                else if (HZFS.Equals("XMSZD_PROCPXLID") || HZFS.Equals("XMSZD_CIYCPXLID"))
                {
                    querySql.Add(" select 1 as px0,1 as px1,");
                    querySql.Add("   '合计' as HZFS_1, ");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("CPMLIDDYDJFL"))
                {
                    querySql.Add(" select 1 as px0,' ' as CPMLID,' ' as DYDJFL, 1 as px1,");
                    querySql.Add("   '合计' as HZFS_1, ");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                querySql.Add("   ' ' as XLXHID, ' ' as XLGGID, ");
                querySql.Add("   ' ' as XLBZID, ' ' as DYDJID,   ");
                querySql.Add("   ' ' as TLCP,");
                querySql.Add("   0.0 as GGZJM,");
                querySql.Add("   ' ' as XLXSBJDMX_JLDW, ");
                querySql.Add("   sum(XLXSBJDMX_BJSL) as XLXSBJDMX_BJSL,  ");
                // BJSLZB is fixed at 100 for the total row. With a non-zero overall quantity, the
                // lines' shares in the first branch add up to about that figure, allowing for
                // rounding.
                querySql.Add("   ' ' as XLXSBJDMX_BJDID, 0 as XLXSBJDMX_XSSX, 100 as BJSLZB, ");
                querySql.Add("   sum(XLXSBJDMX_CPBJ) as XLXSBJDMX_CPBJ,sum(XLXSBJDMX_BJJE) as BJJE,  ");
                querySql.Add("   sum(XLXSBJDMX_BJDHQCLCB) as XLXSBJDMX_BJDHQCLCB,  ");
                querySql.Add("   sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB) as BJDHQCLCBJE,  ");
                querySql.Add("   sum(XLXSBJDMX_CLCB) as XLXSBJDMX_CLCB,  ");
                querySql.Add("   sum(XLXSBJDMX_BJSL*XLXSBJDMX_CLCB) as CLCBJE,  ");
                querySql.Add("   sum(XLXSBJDMX_JGBBJ) as  XLXSBJDMX_JGBBJ,  ");
                querySql.Add("   sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) as CPJJJE,  ");
                querySql.Add("   sum(XLXSBJDMX_ZDXJ) as XLXSBJDMX_ZDXJ,");
                querySql.Add("   sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) as XLXSBJDMX_ZDXJZJE, ");
                // The total row repeats the subtotal rate formulas, now applied to sums over every
                // filtered line.
                if (ZDXJZBGS.Equals("1"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_BJJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_BJJE),4) *100.0 end as XLXSBJDMX_ZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("2"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_BJJE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ),4) *100.0 - 100.0 end as XLXSBJDMX_ZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("3"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_BJJE) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_BJJE),4) *100.0 end as XLXSBJDMX_ZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("4"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) when 0.0 then 0.0 else 100.0 - RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ),4) *100.0 end as XLXSBJDMX_ZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("5"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + XLBJDUtils.DealCoefficient.ToString() + ") when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/(sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + XLBJDUtils.DealCoefficient.ToString() + ")),4) *100.0 end as XLXSBJDMX_ZDXJJCL, ");
                }
                else
                {
                    querySql.Add("  0.0 as XLXSBJDMX_ZDXJJCL,  ");
                }
                if (ZBBJGS.Equals("1"))
                {
                    querySql.Add("   case sum(XLXSBJDMX_BJJE) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_JGBBJJCE)/sum(XLXSBJDMX_BJJE),4) *100.0 end as XLXSBJDMX_JGBBJJCL, ");
                }
                else if (ZBBJGS.Equals("2"))
                {
                    querySql.Add("   case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_JGBBJJCE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ),4) *100.0 end as XLXSBJDMX_JGBBJJCL, ");
                }
                else if (ZBBJGS.Equals("3"))
                {
                    querySql.Add("   case sum(XLXSBJDMX_BJJE) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ)/sum(XLXSBJDMX_BJJE),4) *100.0 end as XLXSBJDMX_JGBBJJCL, ");
                }
                else if (ZBBJGS.Equals("4"))
                {
                    querySql.Add("   case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_JGBBJJCE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ),4) *100.0 end as XLXSBJDMX_JGBBJJCL, ");
                }
                else
                {
                    querySql.Add("   0.0 as XLXSBJDMX_JGBBJJCL, ");
                }
                querySql.Add("   sum(XLXSBJDMX_JGBBJJCE) as XLXSBJDMX_JGBBJJCE,  ");
                if (ZBLJGS.Equals("1"))
                {
                    querySql.Add("  case sum(XLXSBJDMX_BJJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_CLCB)/sum(XLXSBJDMX_BJJE),4) *100.0 end as XLXSBJDMX_CLCBJCL, ");
                }
                else if (ZBLJGS.Equals("2"))
                {
                    querySql.Add("  case sum(XLXSBJDMX_BJJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJJE),4) *100.0 end as XLXSBJDMX_CLCBJCL, ");
                }
                else if (ZBLJGS.Equals("3"))
                {
                    querySql.Add("  case sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_BJJE)/sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB),4) *100.0 - 100.0 end as XLXSBJDMX_CLCBJCL, ");
                }
                else if (ZBLJGS.Equals("4"))
                {
                    querySql.Add("  case sum(XLXSBJDMX_BJJE) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_BJJE),4) *100.0 end as XLXSBJDMX_CLCBJCL, ");
                }
                else
                {
                    querySql.Add("  0.0 as XLXSBJDMX_CLCBJCL, ");
                }
                querySql.Add("   sum(XLXSBJDMX_ZBSL) as ZBSL,sum(XLXSBJDMX_ZBJE) as ZBJE,");
                if (cZBLR_jsh.Equals("1"))
                {
                    querySql.Add("   sum(XLXSBJDMX_ZBJE - RoundFix(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ,2)) as ZBLR,");
                }
                else
                {
                    querySql.Add("  0 as ZBLR,");
                }
                querySql.Add("   sum(XLXSBJDMX_ZBSL*XLXSBJDMX_BJDHQCLCB) as ZBBJDHQLJJE,");
                querySql.Add("   sum(XLXSBJDMX_ZBSL*XLXSBJDMX_CLCB) as ZBJGBHQLJJE,");
                querySql.Add("   sum(XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ) as ZBBJJE,");
                querySql.Add("   sum(XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ) as ZBZDXJJE,");
                if (ZBBJGS.Equals("1"))
                {
                    querySql.Add("   case sum(XLXSBJDMX_ZBJE) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_ZBJE-XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ)/sum(XLXSBJDMX_ZBJE),4) *100.0 end as ZBBJJCL, ");
                }
                else if (ZBBJGS.Equals("2"))
                {
                    querySql.Add("   case sum(XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ-XLXSBJDMX_ZBJE)/sum(XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ),4) *100.0 end as ZBBJJCL, ");
                }
                else if (ZBBJGS.Equals("3"))
                {
                    querySql.Add("   case sum(XLXSBJDMX_ZBJE) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ)/sum(XLXSBJDMX_ZBJE),4) *100.0 end as ZBBJJCL, ");
                }
                else if (ZBBJGS.Equals("4"))
                {
                    querySql.Add("   case sum(XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_ZBJE-XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ)/sum(XLXSBJDMX_ZBSL*XLXSBJDMX_JGBBJ),4) *100.0 end as ZBBJJCL, ");
                }
                else
                {
                    querySql.Add("   0.0 as ZBBJJCL, ");
                }
                if (ZDXJZBGS.Equals("1"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_ZBJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_ZBJE),4) *100.0 end as ZBZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("2"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_ZBJE)/sum(XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ),4) *100.0 - 100.0 end as ZBZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("3"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_ZBJE) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ)/sum(XLXSBJDMX_ZBJE),4) *100.0 end as ZBZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("4"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ) when 0.0 then 0.0 else 100.0 - RoundFix(sum(XLXSBJDMX_ZBSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_ZBSL*XLXSBJDMX_ZDXJ),4) *100.0 end as ZBZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("5"))
                {
                    querySql.Add(" case sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + XLBJDUtils.DealCoefficient.ToString() + ") when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ)/(sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ*" + XLBJDUtils.DealCoefficient.ToString() + ")),4) *100.0 end as ZBZDXJJCL, ");
                }
                else
                {
                    querySql.Add("  0.0 as ZBZDXJJCL,  ");
                }
                if (ZBLJGS.Equals("1"))
                {
                    querySql.Add("  case sum(XLXSBJDMX_ZBJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(XLXSBJDMX_ZBSL*XLXSBJDMX_CLCB)/sum(XLXSBJDMX_ZBJE),4) *100.0 end as ZBLJJCL, ");
                }
                else if (ZBLJGS.Equals("2"))
                {
                    querySql.Add("  case sum(XLXSBJDMX_ZBJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(XLXSBJDMX_ZBSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_ZBJE),4) *100.0 end as ZBLJJCL, ");
                }
                else if (ZBLJGS.Equals("3"))
                {
                    querySql.Add("  case sum(XLXSBJDMX_ZBSL*XLXSBJDMX_BJDHQCLCB) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_ZBJE)/sum(XLXSBJDMX_ZBSL*XLXSBJDMX_BJDHQCLCB),4) *100.0 - 100.0 end as ZBLJJCL, ");
                }
                else if (ZBLJGS.Equals("4"))
                {
                    querySql.Add("  case sum(XLXSBJDMX_ZBJE) when 0.0 then 0.0 else RoundFix(sum(XLXSBJDMX_ZBSL*XLXSBJDMX_BJDHQCLCB)/sum(XLXSBJDMX_ZBJE),4) *100.0 end as ZBLJJCL, ");
                }
                else
                {
                    querySql.Add("  0.0 as ZBLJJCL, ");
                }
                // The total row also uses PB, so RowDataBound tints it like a subtotal. Its px0 of
                // 1 is what keeps it at the end.
                querySql.Add("   'PB' as COLOR ");
                querySql.Add(" from XLXSBJDMX ");
                querySql.Add(" left join XLXSBJD on XLXSBJD_BJDID = XLXSBJDMX_BJDID ");
                // Only XLXSBJD and XLXHB are joined, the two tables AddCondition needs, because
                // the total row has no label to resolve.
                querySql.Add(" left join XLXHB on XLXHB_XLXHID = XLXSBJDMX_XLXHID ");
                querySql.Add(" where 1=1 ");
                querySql.Add(this.AddCondition());
                // The order by applies to the whole union all. px0 comes first so the total sorts
                // last. Two-level modes then sort by the raw CPYT or CPMLID and DYDJFL, the
                // location-series modes by both labels, and the other modes by HZFS_1. Each is
                // followed by px1 and the line keys model, spec, standard and DYDJID.
                if (HZFS.Equals("CPYTDYDJFL"))
                {
                    querySql.Add("  order by px0,CPYT,DYDJFL,px1,XLXHID,XLGGID,XLBZID,DYDJID  ");
                }
                else if (HZFS.Equals("CPMLIDDYDJFL"))
                {
                    querySql.Add("  order by px0,CPMLID,DYDJFL,px1,XLXHID,XLGGID,XLBZID,DYDJID  ");
                }
                else if (HZFS.Equals("XMSZD_PROCPXLID") || HZFS.Equals("XMSZD_CIYCPXLID"))
                {
                    querySql.Add("  order by px0,HZFS_1,HZFS_2,px1,XLXHID,XLGGID,XLBZID,DYDJID  ");
                }
                else
                {
                    querySql.Add("  order by px0,HZFS_1,px1,XLXHID,XLGGID,XLBZID,DYDJID  ");
                }
                // psumBJSL is bound only when a placeholder was emitted, under the same test that
                // chose between the parameter and a literal 0.0 in both branches that compute
                // BJSLZB.
                if (dSumBJSL != 0.0)
                {
                    querySql.ParamByName("psumBJSL").Value = dSumBJSL;
                }
            }
            else
            {
                // Summary mode: an inner query sums each quote's lines per group label, and the
                // outer query groups those rows by HZFS_1 and HZFS_2. A second copy of the inner
                // query, aggregated without group by, supplies the total row through union all.
                querySql.Clear();
                // BJDCount counts inner rows, one for each quote and label pair. A quote whose
                // lines fall under two labels therefore counts once in each group. ZBCount adds up
                // the 0 or 1 ZB flag of those rows.
                querySql.Add("   select HZFS_1,HZFS_2,count(XLXSBJD_BJDID) as BJDCount,sum(isnull(ZB,0)) as ZBCount, ");
                querySql.Add("   sum(BJJE) as BJJE, ");
                if (dTCLZS)
                {
                    querySql.Add("   sum(TBJJE) as TBJJE,sum(LBJJE) as LBJJE,sum(QTBJJE) as QTBJJE, ");
                }
                querySql.Add("   sum(ZBJE) as ZBJE, ");
                if (cZBLR_jsh.Equals("1"))
                {
                    querySql.Add("  sum(ZBJE - ZDXJJE) as ZBLR,");
                }
                else
                {
                    querySql.Add("  0 as ZBLR,");
                }
                if (dTCLZS)
                {
                    querySql.Add("   sum(TZBJE) as TZBJE,sum(LZBJE) as LZBJE,sum(QTZBJE) as QTZBJE, ");
                }
                // ZBBL is the share of inner rows flagged ZB, and an empty set gives 0 instead of
                // dividing. For example, 3 flagged rows out of 8 give 0.375.
                querySql.Add("   case when count(XLXSBJD_BJDID)=0 then 0 else RoundFix(sum(case when isnull(ZB,0)>0 then 1.0 else 0.0 end)/count(XLXSBJD_BJDID),4) end as ZBBL, ");
                // The share columns divide by the overall sums from the first query, bound as
                // parameters, and each becomes a literal 0.0 when its sum is zero. For example, a
                // group BJJE of 2500 out of 10000 gives round(0.25, 4) * 100 = 25.
                if (dSumBJJE != 0.0)
                {
                    querySql.Add(" round(sum(BJJE) / :psumBJJE, 4)*100 as BJJEZB, ");
                }
                else
                {
                    querySql.Add(" 0.0 as BJJEZB, ");
                }
                if (dSumZBJE != 0.0)
                {
                    querySql.Add(" round(sum(ZBJE) / :psumZBJE, 4)*100 as ZBJEZB, ");
                }
                else
                {
                    querySql.Add(" 0.0 as ZBJEZB, ");
                }
                querySql.Add("   sum(MXJLS) as MXJLS, ");
                querySql.Add("   sum(BJSL) as BJSL, ");
                if (dSumBJSL != 0.0)
                {
                    querySql.Add(" round(sum(BJSL) / :psumBJSL, 4)*100 as BJSLZB, ");
                }
                else
                {
                    querySql.Add(" 0.0 as BJSLZB, ");
                }
                // The ZDXJ rate here works on the per-quote sums ZDXJJE, BJJE, BJDLJJE and
                // JGBBJJE. For example, with BJJE 1200 and ZDXJJE 1000, code 1 gives about 16.67
                // and code 2 gives 20. Each form returns 0.0 when its divisor sum is zero.
                querySql.Add("  sum(ZDXJJE) as ZDXJJE,  ");
                if (ZDXJZBGS.Equals("1"))
                {
                    querySql.Add(" case sum(BJJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(ZDXJJE)/sum(BJJE),4) *100.0 end as ZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("2"))
                {
                    querySql.Add(" case sum(ZDXJJE) when 0.0 then 0.0 else RoundFix(sum(BJJE)/sum(ZDXJJE),4) *100.0 - 100.0 end as ZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("3"))
                {
                    querySql.Add(" case sum(BJJE) when 0.0 then 0.0 else RoundFix(sum(ZDXJJE)/sum(BJJE),4) *100.0 end as ZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("4"))
                {
                    querySql.Add(" case sum(ZDXJJE) when 0.0 then 0.0 else 100.0 - RoundFix(sum(BJDLJJE)/sum(ZDXJJE),4) *100.0 end as ZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("5"))
                {
                    querySql.Add(" case sum(JGBBJJE *" + XLBJDUtils.DealCoefficient.ToString() + ") when 0.0 then 0.0 else RoundFix(sum(ZDXJJE)/(sum(JGBBJJE *" + XLBJDUtils.DealCoefficient.ToString() + ")),4) *100.0 end as ZDXJJCL, ");
                }
                else
                {
                    querySql.Add("  0.0 as ZDXJJCL,  ");
                }
                querySql.Add(" sum(JGBBJJE) as JGBBJJE,");
                // The BJJCL formulas differ from detail mode's ZBBJJCL. With BJJE 1100 and JGBBJJE
                // 1000, code 1 gives about 9.09, code 2 about -10, code 3 about 90.91 and code 4
                // about 10. Any other code gives 0.0.
                if (ZBBJGS.Equals("1"))
                {
                    querySql.Add("   case sum(BJJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(JGBBJJE)/sum(BJJE),4) *100.0 end as BJJCL, ");
                }
                else if (ZBBJGS.Equals("2"))
                {
                    querySql.Add("   case sum(JGBBJJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(BJJE)/sum(JGBBJJE),4) *100.0 end as BJJCL, ");
                }
                else if (ZBBJGS.Equals("3"))
                {
                    querySql.Add("   case sum(BJJE) when 0.0 then 0.0 else RoundFix(sum(JGBBJJE)/sum(BJJE),4) *100.0 end as BJJCL, ");
                }
                else if (ZBBJGS.Equals("4"))
                {
                    querySql.Add("   case sum(JGBBJJE) when 0.0 then 0.0 else RoundFix(sum(BJJE)/sum(JGBBJJE),4) *100.0-100.0 end as BJJCL, ");
                }
                else
                {
                    querySql.Add("   0.0 as BJJCL, ");
                }
                querySql.Add(" sum(JGBLJJE) as JGBLJJE,");
                querySql.Add(" sum(BJDLJJE) as BJDLJJE,");
                // LJJCL: codes 1 and 2 give 100 minus JGBLJJE or BJDLJJE as a percent of BJJE.
                // Code 3 gives BJJE as a percent of BJDLJJE, minus 100, and code 4 gives the plain
                // percentage of BJDLJJE in BJJE.
                if (ZBLJGS.Equals("1"))
                {
                    querySql.Add("  case sum(BJJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(JGBLJJE)/sum(BJJE),4) *100.0 end as LJJCL, ");
                }
                else if (ZBLJGS.Equals("2"))
                {
                    querySql.Add("  case sum(BJJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(BJDLJJE)/sum(BJJE),4) *100.0 end as LJJCL, ");
                }
                else if (ZBLJGS.Equals("3"))
                {
                    querySql.Add("  case sum(BJDLJJE) when 0.0 then 0.0 else RoundFix(sum(BJJE)/sum(BJDLJJE),4) *100.0 - 100.0 end as LJJCL, ");
                }
                else if (ZBLJGS.Equals("4"))
                {
                    querySql.Add("  case sum(BJJE) when 0.0 then 0.0 else RoundFix(sum(BJDLJJE)/sum(BJJE),4) *100.0 end as LJJCL, ");
                }
                else
                {
                    querySql.Add("  0.0 as LJJCL, ");
                }
                // Group rows get PX 0 and COLOR WT, which leaves them untinted.
                querySql.Add("       0 as PX,'WT' as COLOR ");
                querySql.Add("   from ");
                querySql.Add("           ( ");
                // The inner query yields one row per quote and label, carrying the quote's
                // XLXSBJD_ZB and XLXSBJD_ZBJE. Its labels follow the detail branch, and HZFS_2 is
                // a space in one-level modes, so the outer group by on HZFS_1 and HZFS_2 works for
                // every mode.
                querySql.Add("               select XLXSBJD_BJDID, ");
                if (HZFS.Equals("CPYT"))
                {
                    querySql.Add("   case when isnull(XLXHB_CPYT,' ')=' ' then ' ' else rtrim(isnull(XLXHB_CPYT,' '))||'|'||rtrim(isnull(XLCPYT_CPYTMC,' ')) end as HZFS_1, ");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("CPYTDYDJFL"))
                {
                    querySql.Add("   case when isnull(XLXHB_CPYT,' ')=' ' then ' ' else rtrim(isnull(XLXHB_CPYT,' '))||'|'||rtrim(isnull(XLCPYT_CPYTMC,' ')) end as HZFS_1, ");
                    querySql.Add("   XLDYDJB_DYDJFL as HZFS_2, ");
                }
                else if (HZFS.Equals("XH"))
                {
                    querySql.Add("   XLXSBJDMX_XLXHID as HZFS_1, ");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("KHFL"))
                {
                    if (strKHJSLY.Equals("KH"))
                    {
                        querySql.Add("   case when isnull(KH_FL,' ')=' ' then ' ' else rtrim(isnull(KH_FL,' '))||'|'||rtrim(isnull(KHFL_FLMC,' ')) end as HZFS_1, ");
                        querySql.Add("   ' ' as HZFS_2, ");
                    }
                    else
                    {
                        querySql.Add("   case when isnull(KHXX_FLID,' ')=' ' then ' ' else rtrim(isnull(KHXX_FLID,' '))||'|'||rtrim(isnull(KHFL_FLMC,' ')) end as HZFS_1, ");
                        querySql.Add("   ' ' as HZFS_2, ");
                    }
                }
                else if (HZFS.Equals("KH"))
                {
                    querySql.Add("   rtrim(isnull(XLXSBJD_KH, ' ')) as HZFS_1, ");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("TXY"))
                {
                    querySql.Add("   rtrim(isnull(XLXSBJD_TXY, ' ')) as HZFS_1, ");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("BM"))
                {
                    querySql.Add("   case when isnull(XLXSBJD_XSBMID,' ')= ' ' then ' ' else rtrim(isnull(XLXSBJD_XSBMID,' '))||'|'||rtrim(isnull(BM_MC,' ')) end as HZFS_1, ");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("XMSZD_PRO"))
                {
                    querySql.Add(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then isnull(C.XZQH_PROVINCE,' ') else isnull(D.XZQH_PROVINCE,' ') end as HZFS_1,");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("XMSZD_CIY"))
                {
                    querySql.Add(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then isnull(C.XZQH_PROVINCE,' ') else rtrim(isnull(D.XZQH_PROVINCE,' '))||isnull(C.XZQH_CITY,' ') end as HZFS_1,");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("XMSZD_PROCPXLID"))
                {
                    querySql.Add(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then isnull(C.XZQH_PROVINCE,' ') else isnull(D.XZQH_PROVINCE,' ') end as HZFS_1,");
                    querySql.Add("   case when isnull(CPXL_CPXLID,' ')=' ' then ' ' else rtrim(isnull(CPXL_CPXLID,' '))||'|'||rtrim(isnull(CPXL_CPXLMC,' ')) end as HZFS_2, ");
                }
                else if (HZFS.Equals("XMSZD_CIYCPXLID"))
                {
                    querySql.Add(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then isnull(C.XZQH_PROVINCE,' ') else rtrim(isnull(D.XZQH_PROVINCE,' '))||isnull(C.XZQH_CITY,' ') end as HZFS_1,");
                    querySql.Add("   case when isnull(CPXL_CPXLID,' ')=' ' then ' ' else rtrim(isnull(CPXL_CPXLID,' '))||'|'||rtrim(isnull(CPXL_CPXLMC,' ')) end as HZFS_2, ");
                }
                else if (HZFS.Equals("CPMLID"))
                {
                    querySql.Add("   case when isnull(XLXSCPML_CPMLID,' ')=' ' then ' ' else rtrim(isnull(XLXSCPML_CPMLID,' '))||'|'||rtrim(isnull(XLXSCPML_CPMLMC,' ')) end as HZFS_1, ");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("CPXLID"))
                {
                    querySql.Add("   case when isnull(CPXL_CPXLID,' ')=' ' then ' ' else rtrim(isnull(CPXL_CPXLID,' '))||'|'||rtrim(isnull(CPXL_CPXLMC,' ')) end as HZFS_1, ");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("CPMLIDDYDJFL"))
                {
                    querySql.Add("   case when isnull(XLXSCPML_CPMLID,' ')=' ' then ' ' else rtrim(isnull(XLXSCPML_CPMLID,' '))||'|'||rtrim(isnull(XLXSCPML_CPMLMC,' ')) end as HZFS_1, ");
                    querySql.Add("   XLDYDJB_DYDJFL as HZFS_2, ");
                }
                // ZB is 1 only for an exact Y in XLXSBJD_ZB. MXJLS counts the quote's lines that
                // fall under the label.
                querySql.Add("                   case when XLXSBJD_ZB = 'Y' then 1 else 0 end as ZB, ");
                querySql.Add("                   sum(1) as MXJLS,sum(XLXSBJDMX_BJSL)as BJSL, ");
                querySql.Add("                   sum(XLXSBJDMX_BJJE)as BJJE, ");
                // Material split: a line whose XLXHB_DTCLID equals the first id goes to TBJJE, one
                // equal to the second id goes to LBJJE, and one not matching the comma-joined list
                // goes to QTBJJE. An empty id or list is replaced by XXXX before it is passed on.
                if (dTCLZS)
                {
                    querySql.Add("                   sum(case when " + XLBJDUtils.GetWhereEqual("isnull(XLXHB_DTCLID,' ')", strTDTGSCL.Equals("") ? "XXXX" : strTDTGSCL) + " then XLXSBJDMX_BJJE else 0 end) as TBJJE, ");
                    querySql.Add("                   sum(case when " + XLBJDUtils.GetWhereEqual("isnull(XLXHB_DTCLID,' ')", strLDTGSCL.Equals("") ? "XXXX" : strLDTGSCL) + " then XLXSBJDMX_BJJE else 0 end) as LBJJE, ");
                    querySql.Add("                   sum(case when " + XLBJDUtils.GetWhereNotEqual("isnull(XLXHB_DTCLID,' ')", QTTGSCL.Equals("") ? "XXXX" : QTTGSCL) + " then XLXSBJDMX_BJJE else 0 end) as QTBJJE, ");
                }
                querySql.Add("                   sum(XLXSBJDMX_ZBJE) as ZBJE, ");
                if (dTCLZS)
                {
                    querySql.Add("                   sum(case when " + XLBJDUtils.GetWhereEqual("isnull(XLXHB_DTCLID,' ')", strTDTGSCL.Equals("") ? "XXXX" : strTDTGSCL) + " then XLXSBJDMX_ZBJE else 0 end) as TZBJE, ");
                    querySql.Add("                   sum(case when " + XLBJDUtils.GetWhereEqual("isnull(XLXHB_DTCLID,' ')", strLDTGSCL.Equals("") ? "XXXX" : strLDTGSCL) + " then XLXSBJDMX_ZBJE else 0 end) as LZBJE, ");
                    querySql.Add("                   sum(case when " + XLBJDUtils.GetWhereNotEqual("isnull(XLXHB_DTCLID,' ')", QTTGSCL.Equals("") ? "XXXX" : QTTGSCL) + " then XLXSBJDMX_ZBJE else 0 end) as QTZBJE, ");
                }
                // Per-quote amounts for the outer rates, each being quantity times the matching
                // unit price summed over the quote's lines.
                querySql.Add("                   sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) as ZDXJJE,");
                querySql.Add("                   sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) as JGBBJJE,");
                querySql.Add("                   sum(XLXSBJDMX_BJSL*XLXSBJDMX_CLCB) as JGBLJJE,");
                querySql.Add("                   sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB) as BJDLJJE");
                querySql.Add("               from XLXSBJDMX    ");
                querySql.Add("                   left join XLXSBJD on XLXSBJD_BJDID=XLXSBJDMX_BJDID ");
                querySql.Add("                   left join XLXHB on XLXHB_XLXHID=XLXSBJDMX_XLXHID ");
                if (HZFS.Equals("CPYT"))
                {
                    querySql.Add(" left join XLCPYT on XLCPYT_CPYT = XLXHB_CPYT ");
                }
                else if (HZFS.Equals("CPYTDYDJFL"))
                {
                    querySql.Add(" left join XLCPYT on XLCPYT_CPYT = XLXHB_CPYT ");
                    querySql.Add(" left join XLDYDJB on XLDYDJB_DYDJID = isnull(XLXSBJDMX_DYDJID,' ') ");
                }
                else if (HZFS.Equals("KHFL"))
                {
                    if (strKHJSLY.Equals("KH"))
                    {
                        querySql.Add("                   left join KH on isnull(KH_MC,' ')=isnull(XLXSBJD_KH,' ') ");
                        querySql.Add("                   left join KHFL on KHFL_FLID=KH_FL ");
                    }
                    else
                    {
                        querySql.Add("                   left join KHXX on isnull(KHXX_MC,' ')=isnull(XLXSBJD_KH,' ') ");
                        querySql.Add("                   left join KHFL on KHFL_FLID=KHXX_FLID ");
                    }
                }
                else if (HZFS.Equals("BM"))
                {
                    querySql.Add(" left join BM on BM_BMID = isnull(XLXSBJD_XSBMID,' ') ");
                }
                else if (HZFS.Equals("XMSZD_PRO") || HZFS.Equals("XMSZD_CIY"))
                {
                    querySql.Add("  left join XZQH C on C.XZQH_XZQHID = XLXSBJD_XZQHID   ");
                    querySql.Add("  left join XZQH D on D.XZQH_XZQHID = C.XZQH_FID   ");
                }
                else if (HZFS.Equals("XMSZD_PROCPXLID") || HZFS.Equals("XMSZD_CIYCPXLID"))
                {
                    querySql.Add("  left join XZQH C on C.XZQH_XZQHID = XLXSBJD_XZQHID   ");
                    querySql.Add("  left join XZQH D on D.XZQH_XZQHID = C.XZQH_FID   ");
                    querySql.Add("                   left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    querySql.Add("                   left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' '   ");
                    querySql.Add(" left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') end ");
                    querySql.Add(" left join CPXLDZB on CPXLDZB_CPMLID = XLXSCPML_CPMLID ");
                    querySql.Add(" left join CPXL on CPXL_CPXLID = CPXLDZB_CPXLID ");
                }
                else if (HZFS.Equals("CPMLID"))
                {
                    querySql.Add("                   left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    querySql.Add("                   left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' '   ");
                    querySql.Add(" left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') end ");
                }
                else if (HZFS.Equals("CPXLID"))
                {
                    querySql.Add("                   left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    querySql.Add("                   left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' '   ");
                    querySql.Add(" left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') end ");
                    querySql.Add(" left join CPXLDZB on CPXLDZB_CPMLID = XLXSCPML_CPMLID ");
                    querySql.Add(" left join CPXL on CPXL_CPXLID = CPXLDZB_CPXLID ");
                }
                else if (HZFS.Equals("CPMLIDDYDJFL"))
                {
                    querySql.Add("                   left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    querySql.Add("                   left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' '   ");
                    querySql.Add(" left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') end ");
                    querySql.Add(" left join XLDYDJB on XLDYDJB_DYDJID = isnull(XLXSBJDMX_DYDJID,' ') ");
                }
                querySql.Add("               where 1=1 ");
                querySql.Add(this.AddCondition());
                // XLXSBJD_ZB and XLXSBJD_ZBJE are in the group by so that the ZB case expression
                // may read XLXSBJD_ZB in the select. Grouping by the quote id with them still
                // yields one row per quote and label.
                if (HZFS.Equals("CPYT"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,XLXHB_CPYT,XLCPYT_CPYTMC,XLXSBJD_ZB,XLXSBJD_ZBJE");
                }
                else if (HZFS.Equals("CPYTDYDJFL"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,XLXHB_CPYT,XLCPYT_CPYTMC,XLDYDJB_DYDJFL,XLXSBJD_ZB,XLXSBJD_ZBJE");
                }
                else if (HZFS.Equals("XH"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,XLXSBJDMX_XLXHID,XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("KHFL"))
                {
                    if (strKHJSLY.Equals("KH"))
                    {
                        querySql.Add(" group by XLXSBJD_BJDID,isnull(KH_FL, ' '),KHFL_FLMC,XLXSBJD_ZB,XLXSBJD_ZBJE ");
                    }
                    else
                    {
                        querySql.Add(" group by XLXSBJD_BJDID,isnull(KHXX_FLID, ' '),KHFL_FLMC,XLXSBJD_ZB,XLXSBJD_ZBJE ");
                    }
                }
                else if (HZFS.Equals("KH"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,isnull(XLXSBJD_KH, ' '),XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("TXY"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,isnull(XLXSBJD_TXY, ' '),XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("BM"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,isnull(XLXSBJD_XSBMID,' '),BM_MC,XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("XMSZD_PRO"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,ISNULL(D.XZQH_XZQHID,' '),isnull(C.XZQH_PROVINCE,' '),isnull(D.XZQH_PROVINCE,' '),XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("XMSZD_CIY"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,ISNULL(D.XZQH_XZQHID,' '),isnull(C.XZQH_PROVINCE,' '),isnull(D.XZQH_PROVINCE,' '),isnull(C.XZQH_CITY,' '),XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("XMSZD_PROCPXLID"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,ISNULL(D.XZQH_XZQHID,' '),isnull(C.XZQH_PROVINCE,' '),isnull(D.XZQH_PROVINCE,' '),ISNULL(CPXL_CPXLID,' '),isnull(CPXL_CPXLMC,' '),XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("XMSZD_CIYCPXLID"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,ISNULL(D.XZQH_XZQHID,' '),isnull(C.XZQH_PROVINCE,' '),isnull(D.XZQH_PROVINCE,' '),isnull(C.XZQH_CITY,' '),ISNULL(CPXL_CPXLID,' '),isnull(CPXL_CPXLMC,' '),XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("CPMLID"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,ISNULL(XLXSCPML_CPMLID,' '),isnull(XLXSCPML_CPMLMC,' '),XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("CPXLID"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,ISNULL(CPXL_CPXLID,' '),isnull(CPXL_CPXLMC,' '),XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("CPMLIDDYDJFL"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,XLXSCPML_CPMLID,XLXSCPML_CPMLMC,XLDYDJB_DYDJFL,XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                // tmpCPYT names the inner result. Its outer where 1=1 adds no filter, because the
                // filter was already applied inside.
                querySql.Add("           ) tmpCPYT ");
                querySql.Add("   where 1=1 ");
                querySql.Add("   group by HZFS_1,HZFS_2 ");
                querySql.Add(" union all");
                // Total branch: the same column list in the same order, a fixed label, and no
                // group by, so it yields one row over every inner row.
                querySql.Add("   select '合计' as HZFS_1,' ' as HZFS_2, ");
                querySql.Add("   count(XLXSBJD_BJDID) as BJDCount,sum(isnull(ZB,0)) as ZBCount, ");
                querySql.Add("   sum(BJJE) as BJJE, ");
                if (dTCLZS)
                {
                    querySql.Add("   sum(TBJJE) as TBJJE,sum(LBJJE) as LBJJE,sum(QTBJJE) as QTBJJE, ");
                }
                querySql.Add("   sum(ZBJE) as ZBJE, ");
                if (cZBLR_jsh.Equals("1"))
                {
                    querySql.Add("  sum(ZBJE - ZDXJJE) as ZBLR,");
                }
                else
                {
                    querySql.Add("  0 as ZBLR,");
                }
                if (dTCLZS)
                {
                    querySql.Add("   sum(TZBJE) as TZBJE,sum(LZBJE) as LZBJE,sum(QTZBJE) as QTZBJE, ");
                }
                querySql.Add("   case when count(XLXSBJD_BJDID)=0 then 0 else RoundFix(sum(case when isnull(ZB,0)>0 then 1.0 else 0.0 end)/count(XLXSBJD_BJDID),4) end as ZBBL, ");
                if (dSumBJJE != 0.0)
                {
                    querySql.Add(" round(sum(BJJE) / :psumBJJE, 4)*100 as BJJEZB, ");
                }
                else
                {
                    querySql.Add(" 0.0 as BJJEZB, ");
                }
                if (dSumZBJE != 0.0)
                {
                    querySql.Add(" round(sum(ZBJE) / :psumZBJE, 4)*100 as ZBJEZB, ");
                }
                else
                {
                    querySql.Add(" 0.0 as ZBJEZB, ");
                }
                querySql.Add("   sum(MXJLS) as MXJLS, ");
                querySql.Add("   sum(BJSL) as BJSL, ");
                if (dSumBJSL != 0.0)
                {
                    querySql.Add(" round(sum(BJSL) / :psumBJSL, 4)*100 as BJSLZB, ");
                }
                else
                {
                    querySql.Add(" 0.0 as BJSLZB, ");
                }
                querySql.Add("  sum(ZDXJJE) as ZDXJJE,  ");
                if (ZDXJZBGS.Equals("1"))
                {
                    querySql.Add(" case sum(BJJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(ZDXJJE)/sum(BJJE),4) *100.0 end as ZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("2"))
                {
                    querySql.Add(" case sum(ZDXJJE) when 0.0 then 0.0 else RoundFix(sum(BJJE)/sum(ZDXJJE),4) *100.0 - 100.0 end as ZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("3"))
                {
                    querySql.Add(" case sum(BJJE) when 0.0 then 0.0 else RoundFix(sum(ZDXJJE)/sum(BJJE),4) *100.0 end as ZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("4"))
                {
                    querySql.Add(" case sum(ZDXJJE) when 0.0 then 0.0 else 100.0 - RoundFix(sum(BJDLJJE)/sum(ZDXJJE),4) *100.0 end as ZDXJJCL, ");
                }
                else if (ZDXJZBGS.Equals("5"))
                {
                    querySql.Add(" case sum(JGBBJJE *" + XLBJDUtils.DealCoefficient.ToString() + ") when 0.0 then 0.0 else RoundFix(sum(ZDXJJE)/(sum(JGBBJJE *" + XLBJDUtils.DealCoefficient.ToString() + ")),4) *100.0 end as ZDXJJCL, ");
                }
                else
                {
                    querySql.Add("  0.0 as ZDXJJCL,  ");
                }
                querySql.Add(" sum(JGBBJJE) as JGBBJJE,");
                if (ZBBJGS.Equals("1"))
                {
                    querySql.Add("   case sum(BJJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(JGBBJJE)/sum(BJJE),4) *100.0 end as BJJCL, ");
                }
                else if (ZBBJGS.Equals("2"))
                {
                    querySql.Add("   case sum(JGBBJJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(BJJE)/sum(JGBBJJE),4) *100.0 end as BJJCL, ");
                }
                else if (ZBBJGS.Equals("3"))
                {
                    querySql.Add("   case sum(BJJE) when 0.0 then 0.0 else RoundFix(sum(JGBBJJE)/sum(BJJE),4) *100.0 end as BJJCL, ");
                }
                else if (ZBBJGS.Equals("4"))
                {
                    querySql.Add("   case sum(JGBBJJE) when 0.0 then 0.0 else RoundFix(sum(BJJE)/sum(JGBBJJE),4) *100.0-100.0 end as BJJCL, ");
                }
                else
                {
                    querySql.Add("   0.0 as BJJCL, ");
                }
                querySql.Add(" sum(JGBLJJE) as JGBLJJE,");
                querySql.Add(" sum(BJDLJJE) as BJDLJJE,");
                if (ZBLJGS.Equals("1"))
                {
                    querySql.Add("  case sum(BJJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(JGBLJJE)/sum(BJJE),4) *100.0 end as LJJCL, ");
                }
                else if (ZBLJGS.Equals("2"))
                {
                    querySql.Add("  case sum(BJJE) when 0.0 then 0.0 else 100.0-RoundFix(sum(BJDLJJE)/sum(BJJE),4) *100.0 end as LJJCL, ");
                }
                else if (ZBLJGS.Equals("3"))
                {
                    querySql.Add("  case sum(BJDLJJE) when 0.0 then 0.0 else RoundFix(sum(BJJE)/sum(BJDLJJE),4) *100.0 - 100.0 end as LJJCL, ");
                }
                else if (ZBLJGS.Equals("4"))
                {
                    querySql.Add("  case sum(BJJE) when 0.0 then 0.0 else RoundFix(sum(BJDLJJE)/sum(BJJE),4) *100.0 end as LJJCL, ");
                }
                else
                {
                    querySql.Add("  0.0 as LJJCL, ");
                }
                // PX 1 places this row last, and COLOR DB gives it RowDataBound's second tint.
                querySql.Add("       1 as PX,'DB' as COLOR ");
                querySql.Add("   from ");
                querySql.Add("           ( ");
                // This inner query repeats the first one clause for clause, so the total row
                // covers the same per-quote rows as the groups. A change to one copy has to be
                // made to the other as well.
                querySql.Add("               select XLXSBJD_BJDID, ");
                if (HZFS.Equals("CPYT"))
                {
                    querySql.Add("   case when isnull(XLXHB_CPYT,' ')=' ' then ' ' else rtrim(isnull(XLXHB_CPYT,' '))||'|'||rtrim(isnull(XLCPYT_CPYTMC,' ')) end as HZFS_1, ");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("CPYTDYDJFL"))
                {
                    querySql.Add("   case when isnull(XLXHB_CPYT,' ')=' ' then ' ' else rtrim(isnull(XLXHB_CPYT,' '))||'|'||rtrim(isnull(XLCPYT_CPYTMC,' ')) end as HZFS_1, ");
                    querySql.Add("   XLDYDJB_DYDJFL as HZFS_2, ");
                }
                else if (HZFS.Equals("XH"))
                {
                    querySql.Add("   XLXSBJDMX_XLXHID as HZFS_1, ");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("KHFL"))
                {
                    if (strKHJSLY.Equals("KH"))
                    {
                        querySql.Add("   case when isnull(KH_FL,' ')=' ' then ' ' else rtrim(isnull(KH_FL,' '))||'|'||rtrim(isnull(KHFL_FLMC,' ')) end as HZFS_1, ");
                        querySql.Add("   ' ' as HZFS_2, ");
                    }
                    else
                    {
                        querySql.Add("   case when isnull(KHXX_FLID,' ')=' ' then ' ' else rtrim(isnull(KHXX_FLID,' '))||'|'||rtrim(isnull(KHFL_FLMC,' ')) end as HZFS_1, ");
                        querySql.Add("   ' ' as HZFS_2, ");
                    }
                }
                else if (HZFS.Equals("KH"))
                {
                    querySql.Add("   rtrim(isnull(XLXSBJD_KH, ' ')) as HZFS_1, ");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("TXY"))
                {
                    querySql.Add("   rtrim(isnull(XLXSBJD_TXY, ' ')) as HZFS_1, ");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("BM"))
                {
                    querySql.Add("   case when isnull(XLXSBJD_XSBMID,' ')= ' ' then ' ' else rtrim(isnull(XLXSBJD_XSBMID,' '))||'|'||rtrim(isnull(BM_MC,' ')) end as HZFS_1, ");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("XMSZD_PRO"))
                {
                    querySql.Add(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then isnull(C.XZQH_PROVINCE,' ') else isnull(D.XZQH_PROVINCE,' ') end as HZFS_1,");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("XMSZD_CIY"))
                {
                    querySql.Add(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then isnull(C.XZQH_PROVINCE,' ') else rtrim(isnull(D.XZQH_PROVINCE,' '))||isnull(C.XZQH_CITY,' ') end as HZFS_1,");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("XMSZD_PROCPXLID"))
                {
                    querySql.Add(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then isnull(C.XZQH_PROVINCE,' ') else isnull(D.XZQH_PROVINCE,' ') end as HZFS_1,");
                    querySql.Add("   case when isnull(CPXL_CPXLID,' ')=' ' then ' ' else rtrim(isnull(CPXL_CPXLID,' '))||'|'||rtrim(isnull(CPXL_CPXLMC,' ')) end as HZFS_2, ");
                }
                else if (HZFS.Equals("XMSZD_CIYCPXLID"))
                {
                    querySql.Add(" case rtrim(ISNULL(D.XZQH_XZQHID,' ')) when '86' then isnull(C.XZQH_PROVINCE,' ') else rtrim(isnull(D.XZQH_PROVINCE,' '))||isnull(C.XZQH_CITY,' ') end as HZFS_1,");
                    querySql.Add("   case when isnull(CPXL_CPXLID,' ')=' ' then ' ' else rtrim(isnull(CPXL_CPXLID,' '))||'|'||rtrim(isnull(CPXL_CPXLMC,' ')) end as HZFS_2, ");
                }
                else if (HZFS.Equals("CPMLID"))
                {
                    querySql.Add("   case when isnull(XLXSCPML_CPMLID,' ')=' ' then ' ' else rtrim(isnull(XLXSCPML_CPMLID,' '))||'|'||rtrim(isnull(XLXSCPML_CPMLMC,' ')) end as HZFS_1, ");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("CPXLID"))
                {
                    querySql.Add("   case when isnull(CPXL_CPXLID,' ')=' ' then ' ' else rtrim(isnull(CPXL_CPXLID,' '))||'|'||rtrim(isnull(CPXL_CPXLMC,' ')) end as HZFS_1, ");
                    querySql.Add("   ' ' as HZFS_2, ");
                }
                else if (HZFS.Equals("CPMLIDDYDJFL"))
                {
                    querySql.Add("   case when isnull(XLXSCPML_CPMLID,' ')=' ' then ' ' else rtrim(isnull(XLXSCPML_CPMLID,' '))||'|'||rtrim(isnull(XLXSCPML_CPMLMC,' ')) end as HZFS_1, ");
                    querySql.Add("   XLDYDJB_DYDJFL as HZFS_2, ");
                }
                querySql.Add("                   case when XLXSBJD_ZB = 'Y' then 1 else 0 end as ZB, ");
                querySql.Add("                   sum(1) as MXJLS,sum(XLXSBJDMX_BJSL)as BJSL, ");
                querySql.Add("                   sum(XLXSBJDMX_BJJE)as BJJE, ");
                if (dTCLZS)
                {
                    querySql.Add("                   sum(case when " + XLBJDUtils.GetWhereEqual("isnull(XLXHB_DTCLID,' ')", strTDTGSCL.Equals("") ? "XXXX" : strTDTGSCL) + " then XLXSBJDMX_BJJE else 0 end) as TBJJE, ");
                    querySql.Add("                   sum(case when " + XLBJDUtils.GetWhereEqual("isnull(XLXHB_DTCLID,' ')", strLDTGSCL.Equals("") ? "XXXX" : strLDTGSCL) + " then XLXSBJDMX_BJJE else 0 end) as LBJJE, ");
                    querySql.Add("                   sum(case when " + XLBJDUtils.GetWhereNotEqual("isnull(XLXHB_DTCLID,' ')", QTTGSCL.Equals("") ? "XXXX" : QTTGSCL) + " then XLXSBJDMX_BJJE else 0 end) as QTBJJE, ");
                }
                querySql.Add("                   sum(XLXSBJDMX_ZBJE) as ZBJE, ");
                if (dTCLZS)
                {
                    querySql.Add("                   sum(case when " + XLBJDUtils.GetWhereEqual("isnull(XLXHB_DTCLID,' ')", strTDTGSCL.Equals("") ? "XXXX" : strTDTGSCL) + " then XLXSBJDMX_ZBJE else 0 end) as TZBJE, ");
                    querySql.Add("                   sum(case when " + XLBJDUtils.GetWhereEqual("isnull(XLXHB_DTCLID,' ')", strLDTGSCL.Equals("") ? "XXXX" : strLDTGSCL) + " then XLXSBJDMX_ZBJE else 0 end) as LZBJE, ");
                    querySql.Add("                   sum(case when " + XLBJDUtils.GetWhereNotEqual("isnull(XLXHB_DTCLID,' ')", QTTGSCL.Equals("") ? "XXXX" : QTTGSCL) + " then XLXSBJDMX_ZBJE else 0 end) as QTZBJE, ");
                }
                querySql.Add("                   sum(XLXSBJDMX_BJSL*XLXSBJDMX_ZDXJ) as ZDXJJE,");
                querySql.Add("                   sum(XLXSBJDMX_BJSL*XLXSBJDMX_JGBBJ) as JGBBJJE,");
                querySql.Add("                   sum(XLXSBJDMX_BJSL*XLXSBJDMX_CLCB) as JGBLJJE,");
                querySql.Add("                   sum(XLXSBJDMX_BJSL*XLXSBJDMX_BJDHQCLCB) as BJDLJJE");
                querySql.Add("               from XLXSBJDMX    ");
                querySql.Add("                   left join XLXSBJD on XLXSBJD_BJDID=XLXSBJDMX_BJDID ");
                querySql.Add("                   left join XLXHB on XLXHB_XLXHID=XLXSBJDMX_XLXHID ");
                if (HZFS.Equals("CPYT"))
                {
                    querySql.Add(" left join XLCPYT on XLCPYT_CPYT = XLXHB_CPYT ");
                }
                else if (HZFS.Equals("CPYTDYDJFL"))
                {
                    querySql.Add(" left join XLCPYT on XLCPYT_CPYT = XLXHB_CPYT ");
                    querySql.Add(" left join XLDYDJB on XLDYDJB_DYDJID = isnull(XLXSBJDMX_DYDJID,' ') ");
                }
                else if (HZFS.Equals("KHFL"))
                {
                    if (strKHJSLY.Equals("KH"))
                    {
                        querySql.Add("                   left join KH on isnull(KH_MC,' ')=isnull(XLXSBJD_KH,' ') ");
                        querySql.Add("                   left join KHFL on KHFL_FLID=KH_FL ");
                    }
                    else
                    {
                        querySql.Add("                   left join KHXX on isnull(KHXX_MC,' ')=isnull(XLXSBJD_KH,' ') ");
                        querySql.Add("                   left join KHFL on KHFL_FLID=KHXX_FLID ");
                    }
                }
                else if (HZFS.Equals("BM"))
                {
                    querySql.Add(" left join BM on BM_BMID = isnull(XLXSBJD_XSBMID,' ') ");
                }
                else if (HZFS.Equals("XMSZD_PRO") || HZFS.Equals("XMSZD_CIY"))
                {
                    querySql.Add("  left join XZQH C on C.XZQH_XZQHID = XLXSBJD_XZQHID   ");
                    querySql.Add("  left join XZQH D on D.XZQH_XZQHID = C.XZQH_FID   ");
                }
                else if (HZFS.Equals("XMSZD_PROCPXLID") || HZFS.Equals("XMSZD_CIYCPXLID"))
                {
                    querySql.Add("  left join XZQH C on C.XZQH_XZQHID = XLXSBJD_XZQHID   ");
                    querySql.Add("  left join XZQH D on D.XZQH_XZQHID = C.XZQH_FID   ");
                    querySql.Add("                   left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    querySql.Add("                   left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' '   ");
                    querySql.Add(" left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') end ");
                    querySql.Add(" left join CPXLDZB on CPXLDZB_CPMLID = XLXSCPML_CPMLID ");
                    querySql.Add(" left join CPXL on CPXL_CPXLID = CPXLDZB_CPXLID ");
                }
                else if (HZFS.Equals("CPMLID"))
                {
                    querySql.Add("                   left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    querySql.Add("                   left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' '   ");
                    querySql.Add(" left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') end ");
                }
                else if (HZFS.Equals("CPXLID"))
                {
                    querySql.Add("                   left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    querySql.Add("                   left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' '   ");
                    querySql.Add(" left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') end ");
                    querySql.Add(" left join CPXLDZB on CPXLDZB_CPMLID = XLXSCPML_CPMLID ");
                    querySql.Add(" left join CPXL on CPXL_CPXLID = CPXLDZB_CPXLID ");
                }
                else if (HZFS.Equals("CPMLIDDYDJFL"))
                {
                    querySql.Add("                   left join XLXSBJXHML XHMLA on XHMLA.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLA.XLXSBJXHML_DYDJID = isnull(XLXSBJDMX_DYDJID, ' ')  ");
                    querySql.Add("                   left join XLXSBJXHML XHMLB on XHMLB.XLXSBJXHML_XLXHID = XLXSBJDMX_XLXHID and XHMLB.XLXSBJXHML_DYDJID = ' '   ");
                    querySql.Add(" left join XLXSCPML on XLXSCPML_CPMLID = case when ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') = ' ' then ISNULL(XHMLB.XLXSBJXHML_CPMLID,' ') else ISNULL(XHMLA.XLXSBJXHML_CPMLID,' ') end ");
                    querySql.Add(" left join XLDYDJB on XLDYDJB_DYDJID = isnull(XLXSBJDMX_DYDJID,' ') ");
                }
                querySql.Add("               where 1=1 ");
                querySql.Add(this.AddCondition());
                if (HZFS.Equals("CPYT"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,XLXHB_CPYT,XLCPYT_CPYTMC,XLXSBJD_ZB,XLXSBJD_ZBJE");
                }
                else if (HZFS.Equals("CPYTDYDJFL"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,XLXHB_CPYT,XLCPYT_CPYTMC,XLDYDJB_DYDJFL,XLXSBJD_ZB,XLXSBJD_ZBJE");
                }
                else if (HZFS.Equals("XH"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,XLXSBJDMX_XLXHID,XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("KHFL"))
                {
                    if (strKHJSLY.Equals("KH"))
                    {
                        querySql.Add(" group by XLXSBJD_BJDID,isnull(KH_FL, ' '),KHFL_FLMC,XLXSBJD_ZB,XLXSBJD_ZBJE ");
                    }
                    else
                    {
                        querySql.Add(" group by XLXSBJD_BJDID,isnull(KHXX_FLID, ' '),KHFL_FLMC,XLXSBJD_ZB,XLXSBJD_ZBJE ");
                    }
                }
                else if (HZFS.Equals("KH"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,isnull(XLXSBJD_KH, ' '),XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("TXY"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,isnull(XLXSBJD_TXY, ' '),XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("BM"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,isnull(XLXSBJD_XSBMID,' '),BM_MC,XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("XMSZD_PRO"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,ISNULL(D.XZQH_XZQHID,' '),isnull(C.XZQH_PROVINCE,' '),isnull(D.XZQH_PROVINCE,' '),XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("XMSZD_CIY"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,ISNULL(D.XZQH_XZQHID,' '),isnull(C.XZQH_PROVINCE,' '),isnull(D.XZQH_PROVINCE,' '),isnull(C.XZQH_CITY,' '),XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("XMSZD_PROCPXLID"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,ISNULL(D.XZQH_XZQHID,' '),isnull(C.XZQH_PROVINCE,' '),isnull(D.XZQH_PROVINCE,' '),ISNULL(CPXL_CPXLID,' '),isnull(CPXL_CPXLMC,' '),XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("XMSZD_CIYCPXLID"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,ISNULL(D.XZQH_XZQHID,' '),isnull(C.XZQH_PROVINCE,' '),isnull(D.XZQH_PROVINCE,' '),isnull(C.XZQH_CITY,' '),ISNULL(CPXL_CPXLID,' '),isnull(CPXL_CPXLMC,' '),XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("CPMLID"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,ISNULL(XLXSCPML_CPMLID,' '),isnull(XLXSCPML_CPMLMC,' '),XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("CPXLID"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,ISNULL(CPXL_CPXLID,' '),isnull(CPXL_CPXLMC,' '),XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                else if (HZFS.Equals("CPMLIDDYDJFL"))
                {
                    querySql.Add(" group by XLXSBJD_BJDID,XLXSCPML_CPMLID,XLXSCPML_CPMLMC,XLDYDJB_DYDJFL,XLXSBJD_ZB,XLXSBJD_ZBJE ");
                }
                // The order by sorts the combined result: PX keeps the total row last, and HZFS_1
                // then HZFS_2 order the groups.
                querySql.Add("           ) tmpCPYT ");
                querySql.Add("   where 1=1 ");
                querySql.Add("   order by PX,HZFS_1,HZFS_2 ");
                // Parameters are bound once the text is complete. psumZBJE is bound only when a
                // placeholder for it was emitted.
                querySql.ParamByName("psumBJSL").Value = dSumBJSL;
                querySql.ParamByName("psumBJJE").Value = dSumBJJE;
                if (dSumZBJE != 0.0)
                {
                    querySql.ParamByName("psumZBJE").Value = dSumZBJE;
                }
            }
            // Runs the assembled statement. The handlers bind its first table, and
            // ReportRecordSetAdd registers the whole data set.
            ds = db.OpenDataSet(querySql);
            return ds;
        }

        /// <summary>
        /// Query handler: it refreshes the conditions and points the entity at a select whose where
        /// 1&lt;&gt;1 is always false, so the base query fetches no rows. It then binds the data
        /// from GetTable in their place.
        /// </summary>
        protected override void Master_OnStandardQuery(object sender, EventArgs e)
        {
            base.InitEntityByCondition();
            this.entity.EntityTable.QuerySelSql = "select 1 from XLXSJGBMX where 1<>1";
            base.Master_OnStandardQuery(sender, e);
            DataSet dt = this.GetTable();
            // The entity binds the grid in two steps, first with the session and then with the
            // first table of GetTable's result and its row count. DataSource is set to the whole
            // data set last.
            this.entity.GridDataBind(this.grdContentGrid, base.tSession);
            this.entity.GridDataBind(this.grdContentGrid, dt.Tables[0], dt.Tables[0].Rows.Count);
            this.grdContentGrid.DataSource = dt;
        }

        /// <summary>
        /// Paging takes the same path as a query, so GetTable runs again on every page change. The
        /// selection is cleared so that no row index from the previous page stays selected.
        /// </summary>
        protected override void moduleGV_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            base.InitEntityByCondition();
            this.entity.EntityTable.QuerySelSql = "select 1 from XLXSJGBMX where 1<>1";
            base.moduleGV_PageIndexChanging(sender, e);
            this.grdContentGrid.SelectedIndex = -1;
            DataSet dt = this.GetTable();
            this.entity.GridDataBind(this.grdContentGrid, base.tSession);
            this.entity.GridDataBind(this.grdContentGrid, dt.Tables[0], dt.Tables[0].Rows.Count);
            this.grdContentGrid.DataSource = dt;
        }

        /// <summary>
        /// Tints data rows by the COLOR data key. PB rows, meaning detail-mode subtotals and the
        /// total, get a lighter blue. DB rows, meaning the summary-mode total, get a darker blue.
        /// WT rows keep the default background. This depends on COLOR being in DataKeyNames, which
        /// Page_Load sets before any binding.
        /// </summary>
        protected override void moduleGV_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                if (this.grdContentGrid.DataKeys[e.Row.RowIndex]["COLOR"].ToString().Trim().Equals("PB"))
                {
                    e.Row.BackColor = ColorTranslator.FromHtml("#87CEFA");
                }
                else if (this.grdContentGrid.DataKeys[e.Row.RowIndex]["COLOR"].ToString().Trim().Equals("DB"))
                {
                    e.Row.BackColor = ColorTranslator.FromHtml("#00BFFF");
                }
            }
            // The base handler runs after the background color is set.
            base.moduleGV_RowDataBound(sender, e);
        }

        /// <summary>
        /// Registers the page with the base class, seeds the date window on the first visit, turns
        /// off the record buttons, sets the data keys from HZFS, and runs the first query when the
        /// base asks for it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            DateTime nowday;
            string dqrq;
            string SRS;
            char[] chrTemp;
            // UMID is the same module number that GetTable uses to read BidEntryFormula and the
            // material ids.
            base.UMID = 100860063;
            base.UMName = "线缆销售报价单统计";
            base.CurMaster = this.Master;
            base.ModuleGV = this.grdContentGrid;
            base.CurEntity = this.entity;
            base.CurQueryEntity = this.queryentity;
            // Query conditions are entered on BJDTJQuery.aspx and read back here through
            // CurQueryEntity.
            base.sQueryURLTarget = "BJDTJQuery.aspx";
            base.sURLTarget = "";
            base.PageHeight = 600;
            base.PageWidth = 750;
            // On the first visit the window runs from the first of the current month to today.
            // This formats today as yyyy-MM-dd and splits it on '-', so the year comes first and
            // the month second; for year Y and month M it produces "Y-M-01".
            if (!base.IsPostBack)
            {
                nowday = DateTime.Now;
                dqrq = nowday.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture).Trim();
                string local1 = dqrq;
                chrTemp = new char[] { '-' };
                SRS = local1.Split(chrTemp)[0] + "-";
                string local2 = dqrq;
                chrTemp = new char[] { '-' };
                SRS = SRS + local2.Split(chrTemp)[1] + "-01";
                base.CurQueryEntity.FieldByName("BJRQS").Value = SRS;
                base.CurQueryEntity.FieldByName("BJRQZ").Value = dqrq;
            }
            // All record buttons are switched off, since the grid only reports and edits nothing.
            this.Master.EnableCopyBtn = false;
            this.Master.EnableDeleteBtn = false;
            this.Master.EnableNewBtn = false;
            this.Master.EnableEditBtn = false;
            this.Master.EnableViewBtn = false;
            // DataKeyNames is chosen before InitPage and before the first query. Only CPYTDYDJFL
            // adds HZFS_2, and the other two-level modes key on COLOR and HZFS_1 alone.
            string HZFS = base.CurQueryEntity.FieldByName("HZFS").Value.Trim();
            if (HZFS.Equals("CPYTDYDJFL"))
            {
                this.DataKeyNames = new string[] { "COLOR", "HZFS_1", "HZFS_2" };
            }
            else
            {
                this.DataKeyNames = new string[] { "COLOR", "HZFS_1" };
            }
            this.InitPage();
            // On the first load the query runs at once only when IsDefaultExecute is set. The null
            // sender and arguments are passed straight through to the base handler.
            if (!base.IsPostBack && base.IsDefaultExecute)
            {
                this.Master_OnStandardQuery(null, null);
            }
            // The client double-click handler returns false, so double-clicking a row does nothing
            // in the browser.
            base.ModuleGV.OnClientDblClick = "return false;";
        }

        /// <summary>
        /// Export field list: GetTable runs only to rebuild the columns for the current settings,
        /// and each shown column's data field and header are registered as a string field. The cast holds
        /// because every column comes from AddColumn, which always adds a BoundField.
        /// </summary>
        protected override void ReportDataSetAdd()
        {
            base.InitEntityByCondition();
            DataSet dt = this.GetTable();
            for (int i = 0; i < this.grdContentGrid.Columns.Count; i++)
            {
                // Hidden columns such as px0, px1, PX and COLOR, and any price or rate column
                // hidden by the category flags, are left out of the field list.
                if (!this.grdContentGrid.Columns[i].Visible) continue;
                string field = ((BoundField) this.grdContentGrid.Columns[i]).DataField.Trim();
                string header = this.grdContentGrid.Columns[i].HeaderText;
                // Every field, numeric ones included, is registered as type S under CX_BJDTJ, the
                // same name ReportRecordSetAdd uses for the data.
                base.AddUserReportField("CX_BJDTJ", field, header, "S");
            }
            base.ReportDataSetAdd();
        }

        /// <summary>
        /// Report rows: GetTable runs again under the current conditions, and its data set is
        /// registered under CX_BJDTJ to match the field list.
        /// </summary>
        protected override void ReportRecordSetAdd()
        {
            base.InitEntityByCondition();
            DataSet dt = this.GetTable();
            base.AddUserReportDataSet("CX_BJDTJ", dt);
            base.ReportRecordSetAdd();
        }

        /// <summary>
        /// Adds the label columns for the grouping mode, each 180 wide: HZFS_1 always, plus HZFS_2
        /// for the four two-level modes. GetTable calls it before the other columns so the labels
        /// come first. A code that is not listed adds no column.
        /// </summary>
        private void SetColumn_HZFS(string sHZFS)
        {
            if (sHZFS.Equals("CPYT"))
            {
                this.AddColumn("HZFS_1", "产品用途", 180);
            }
            else if (sHZFS.Equals("CPYTDYDJFL"))
            {
                this.AddColumn("HZFS_1", "产品用途", 180);
                this.AddColumn("HZFS_2", "电压等级分类", 180);
            }
            else if (sHZFS.Equals("XH"))
            {
                this.AddColumn("HZFS_1", "型号", 180);
            }
            else if (sHZFS.Equals("KHFL"))
            {
                this.AddColumn("HZFS_1", "客户分类", 180);
            }
            else if (sHZFS.Equals("KH"))
            {
                this.AddColumn("HZFS_1", "客户", 180);
            }
            else if (sHZFS.Equals("TXY"))
            {
                this.AddColumn("HZFS_1", "销售员", 180);
            }
            else if (sHZFS.Equals("BM"))
            {
                this.AddColumn("HZFS_1", "销售部门", 180);
            }
            else if (sHZFS.Equals("XMSZD_PRO"))
            {
                this.AddColumn("HZFS_1", "项目所在地(省/直辖市/自治区)", 180);
            }
            else if (sHZFS.Equals("XMSZD_CIY"))
            {
                this.AddColumn("HZFS_1", "项目所在地(市/区/盟/州)", 180);
            }
            else if (sHZFS.Equals("XMSZD_PROCPXLID"))
            {
                this.AddColumn("HZFS_1", "项目所在地(省/直辖市/自治区)", 180);
                this.AddColumn("HZFS_2", "产品系列", 180);
            }
            else if (sHZFS.Equals("XMSZD_CIYCPXLID"))
            {
                this.AddColumn("HZFS_1", "项目所在地(市/区/盟/州)", 180);
                this.AddColumn("HZFS_2", "产品系列", 180);
            }
            else if (sHZFS.Equals("CPMLID"))
            {
                this.AddColumn("HZFS_1", "产品目录", 180);
            }
            else if (sHZFS.Equals("CPXLID"))
            {
                this.AddColumn("HZFS_1", "产品系列", 180);
            }
            else if (sHZFS.Equals("CPMLIDDYDJFL"))
            {
                this.AddColumn("HZFS_1", "产品目录", 180);
                this.AddColumn("HZFS_2", "电压等级分类", 180);
            }
        }
    }
}
