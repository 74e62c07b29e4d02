/*
 * Builds a query-criteria page on top of SingleQueryBase, filling its dropdowns from the DBERP
 * database and hiding or showing filter rows. Page_Load hands the master page, query table and
 * QuoteQueryCriteria instance to the base class on every request, before InitPage runs. The
 * dropdown lists are built only on the first request, so postbacks rely on the lists restored from
 * view state. OnPreRender sets which criteria rows are visible after postback events have run. Two
 * change handlers tie the Model text box to the ModelFuzzyMatch check box.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_CONTROL;
using BraraRia.N_MODEL;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Utility;
using BraraRia.N_MISPROAS.Page;
using BraraRia.N_MODEL.Page;

namespace BraraRia.CableSalesQuote
{
    public partial class CXBJDQuery : SingleQueryBase
    {
        public MasterSingleQuery Master
        {
            get { return ((MasterSingleQuery)base.Master); }
        }

        /// <summary>
        /// One criteria instance per page object; the same instance is handed to the base class on
        /// every load.
        /// </summary>
        QuoteQueryCriteria queryentity = new QuoteQueryCriteria();
        protected void Page_Load(object sender, System.EventArgs e)
        {
            this.UMID = 100860046;
            this.UMName = "线缆销售报价反馈";
            // These base fields are set before InitPage, which runs on every request, so InitPage
            // sees them on postbacks too.
            base.CurMaster = Master;
            base.CurQueryTable = QueryTalbe;
            base.CurQueryEntity = queryentity;
            if (!Page.IsPostBack)
            {
                InitControl();
            }
            this.InitPage();
        }
        protected override void OnPreRender(EventArgs e)
        {
            // The check is ordinal and case-sensitive: only an exact "Y" hides the rows, so "y" or
            // " Y" leaves every row visible.
            if (DeliveryNote.Text.Equals("Y"))
            {
                QuoteDateRangeRow.Visible = false;
                QueryScopeRow.Visible = false;
                QuoteNoRow.Visible = false;
                QuoteDateStartRow.Visible = false;
                QuoteDateEndRow.Visible = false;
                SalesRepRow.Visible = false;
                CustomerRow.Visible = false;
                ProjectRow.Visible = false;
                SortRow.Visible = false;
                SpecRow.Visible = false;
                SpecMatchRow.Visible = false;
                GradeRow.Visible = false;
                RemarkRow.Visible = false;
                SalesDeptRow.Visible = false;
                SalesRegionRow.Visible = false;
            }
            else
            {
                QuoteDateRangeRow.Visible = true;
                QueryScopeRow.Visible = true;
                QuoteNoRow.Visible = true;
                QuoteDateStartRow.Visible = true;
                QuoteDateEndRow.Visible = true;
                SalesRepRow.Visible = true;
                CustomerRow.Visible = true;
                ProjectRow.Visible = true;
                SortRow.Visible = true;
                SpecRow.Visible = true;
                SpecMatchRow.Visible = true;
                GradeRow.Visible = true;
                RemarkRow.Visible = true;
                SalesDeptRow.Visible = true;
                SalesRegionRow.Visible = true;
            }
            // The base call comes after the visibility changes, so base pre-render logic sees the
            // final row state.
            base.OnPreRender(e);
        }
        private void InitControl()
        {
            QuoteDateRange.ClearItems();
            // The values "1" to "4" and "ALL" are what the list submits; ShowValue false is set on
            // each list after its items are added.
            QuoteDateRange.Items.Add(new ListItem("本周", "1"));
            QuoteDateRange.Items.Add(new ListItem("本月", "2"));
            QuoteDateRange.Items.Add(new ListItem("三个月内", "3"));
            QuoteDateRange.Items.Add(new ListItem("六个月内", "4"));
            QuoteDateRange.Items.Add(new ListItem("全部", "ALL"));
            QuoteDateRange.ShowValue = false;

            QueryScope.ClearItems();
            QueryScope.Items.Add(new ListItem("未反馈报价单", "WQR"));
            QueryScope.Items.Add(new ListItem("已反馈报价单", "YQR"));
            QueryScope.Items.Add(new ListItem("全部", "ALL"));
            QueryScope.ShowValue = false;

            SortOrder.ClearItems();
            // Each sort option uses the same string for its text and its value.
            SortOrder.Items.Add(new ListItem("报价单号", "报价单号"));
            SortOrder.Items.Add(new ListItem("报价日期倒序↓", "报价日期倒序↓"));
            SortOrder.Items.Add(new ListItem("报价日期正序↑", "报价日期正序↑"));

            TDatabase DBERP = TContextDatabases.GetDatabase("DBERP");
            SqlBuilder l_sql = new SqlBuilder(DBERP);
            l_sql.Clear();
            l_sql.Add("select XSY_TXY,XSY_ZJM from XSY where 1=1 order by XSY_ZJM");
            DataSet podissSource = DBERP.OpenDataSet(l_sql);

            SalesRep.ClearItems();
            // The blank first entry is added only when XSY returns rows, so an empty table leaves
            // SalesRep with no items at all.
            if (podissSource.Tables[0].Rows.Count > 0)
            {
                SalesRep.Items.Add(new ListItem("", ""));
                for (int i = 0; i < podissSource.Tables[0].Rows.Count; i++)
                {
                    string l_txy = podissSource.Tables[0].Rows[i][0].ToString().Trim();
                    string l_name = podissSource.Tables[0].Rows[i][1].ToString().Trim();
                    // When XSY_ZJM is blank, the display name is derived from XSY_TXY instead. A
                    // row with XSY_TXY "A01" and XSY_ZJM "ab" becomes text "ab|A01" with value
                    // "A01".
                    if (l_name.Equals("")) l_name = CMISproConvert.ConvertZJM(l_txy).Trim();
                    SalesRep.Items.Add(new ListItem(l_name + "|" + l_txy, l_txy));
                }
            }

            TComboBox.SetComboBox("DBERP", Status, "select XLBZ_XLBZID,XLBZ_XLBZLXMC from XLBZ where 1=1 order by XLBZ_PX,XLBZ_XLBZID", true);

            l_sql.Clear(); podissSource.Clear();
            // Both aliases read the same column, so each Grade item has identical text and value.
            // Rows whose XLDYDJB_TYBZ is 'Y' are left out, and a null counts as 'N'.
            l_sql.Add("select XLDYDJB_DYDJID as ID,XLDYDJB_DYDJID as Name from XLDYDJB where isnull(XLDYDJB_TYBZ,'N')<>'Y' order by XLDYDJB_XH,ID ");
            podissSource = DBERP.OpenDataSet(l_sql);
            // Grade has no blank entry, unlike SalesRep and SalesRegion.
            Grade.Items.Clear();
            for (int i = 0; i < podissSource.Tables[0].Rows.Count; i++)
            {
                string l1_id = podissSource.Tables[0].Rows[i]["ID"].ToString().Trim();
                string l1_mc = podissSource.Tables[0].Rows[i]["Name"].ToString().Trim();
                Grade.Items.Add(new ListItem(l1_mc, l1_id));
            }

            SqlBuilder sql = new SqlBuilder(DBERP);

            sql.Clear();
            sql.Add("select XSQY_XSQYID,XSQY_XSQYMC from XSQY where 1=1 order by XSQY_XSQYID ");
            DataSet XSQYsource = DBERP.OpenDataSet(sql);
            SalesRegion.ClearItems();
            // The blank entry is added before the loop, so SalesRegion has it even when XSQY
            // returns no rows.
            SalesRegion.Items.Add(new ListItem("", ""));
            for (int i = 0; i < XSQYsource.Tables[0].Rows.Count; i++)
            {
                SalesRegion.Items.Add(new ListItem(XSQYsource.Tables[0].Rows[i]["XSQY_XSQYMC"].ToString().Trim(), XSQYsource.Tables[0].Rows[i]["XSQY_XSQYID"].ToString().Trim()));
            }

            sql.Clear();
            sql.Add("select BM_BMID,BM_MC from BM where 1=1 order by BM_BMID ");
            DataSet BMsource = DBERP.OpenDataSet(sql);
            // SalesDept gets no blank entry, so one of the BM rows is listed first.
            SalesDept.ClearItems();
            for (int i = 0; i < BMsource.Tables[0].Rows.Count; i++)
            {
                SalesDept.Items.Add(new ListItem(BMsource.Tables[0].Rows[i]["BM_MC"].ToString().Trim(), BMsource.Tables[0].Rows[i]["BM_BMID"].ToString().Trim()));
            }
        }

        protected void txtXLXHID_OnTextChanged(Object Sender, EventArgs e)
        {
            if (!Model.Text.Trim().Equals(""))
            {
                string l_txt = Model.Text.Trim();
                // Empty pieces are dropped, so "A,,B" counts as two entries, while "A," counts as
                // one.
                string[] split = l_txt.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // Two or more model entries turn fuzzy matching on. The handler only ever checks
                // the box and never clears it.
                if (split.Length >= 2)
                {
                    if (!ModelFuzzyMatch.Checked)
                    {
                        ModelFuzzyMatch.Checked = true;
                    }
                }
            }
        }

        protected void chkXLXHIDJQPP_OnCheckedChanged(Object Sender, EventArgs e)
        {
            string l_txt = Model.Text.Trim();
            string[] split = l_txt.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // With two or more entries the check box keeps whatever the user set. The text-change
            // rule is re-run only when fewer than two entries are present.
            if (split.Length < 2)
            {
                // Passing null for both arguments works because the called handler never reads its
                // parameters.
                txtXLXHID_OnTextChanged(null, null);
            }
        }
    }
}
