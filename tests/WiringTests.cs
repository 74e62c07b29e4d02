// Jobs that stand on the markup joining a control to its code-behind handler: a card whose combos
// post back to fill its lines before it saves, a query form whose combos fill each other, a menu
// its handler fills when it is opened, and a list that adds its factor columns at each query.
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so these tests and the other Site
    /// tests share one fixture session without racing each other.
    /// </summary>
    [Collection("Site")]
    public class WiringTests
    {
        private readonly SiteFixture site;

        public WiringTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The choice posted back as the list's change does (the list posts back on change).</summary>
        private SiteFixture.Response Pick(SiteFixture.Response page, string name, string value)
        {
            // Fails first when the select's onchange does not call __doPostBack, which catches a
            // combo that has lost its postback wiring before its handler is even reached.
            Assert.Matches("<select[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*onchange=\"[^\"]*__doPostBack", page.Body);
            // The select's own name goes as the event target, which is how the browser's change
            // event posts it.
            SiteFixture.Response r = site.PostBack(Typed(page, name, value), name);
            Assert.Equal(200, r.Status);
            // An unhandled exception in a handler shows up as the ASP.NET "Server Error" page,
            // even when the status is 200.
            Assert.DoesNotContain("Server Error", r.Body);
            return r;
        }

        [Fact]
        public void RuleOfProductUseVoltageClassAndConductorIsSavedFromItsCard()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            // Clearing the ZY rows of table 20000001 first means exactly one row can match after
            // the save.
            db.ExecSQL("delete from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID='20000001' and XLXSJGBYZZ2_DYDJFL='ZY'");
            // Opens the card in Add mode; in the query string %7c decodes to '|' and %25 to '%',
            // so TJYZList arrives as "JZ02|Loss(%)".
            SiteFixture.Response card = site.Get("TZYZJJ2Info.aspx?p.XLXSJGBYZZ2_JGBID=20000001&p.TJYZList=JZ02%7cLoss(%25)&_action=Add&UMID=100860025");
            // Use, then voltage class, then conductor: each pick's postback fills the next combo,
            // and the conductor's pick fills the card's lines.
            card = Pick(card, "ctl00$MasterCenter$cbxCPYT", "TJ01");
            card = Pick(card, "ctl00$MasterCenter$cbxDYDJFL", "ZY");
            card = Pick(card, "ctl00$MasterCenter$cbxDTCLID", "TZJJCU");
            // The conductor's materials are the card's lines: the first gets a loss rate.
            Assert.Contains("BJCL009901", card.Body);
            // Writes 1.75 into the value attribute of the grid input ...grdSHD$v0_3 in the page
            // text, so the next post carries it as if the user had typed it.
            card.Body = Regex.Replace(card.Body, "(name=\"ctl00\\$MasterCenter\\$grdSHD\\$v0_3\"[^>]*value=\")[^\"]*\"", "${1}1.75\"");
            SiteFixture.Response saved = site.PostBack(card, "ctl00$btnStdOK");
            Assert.DoesNotContain("Server Error", saved.Body);

            // The row is looked up by every value picked on the card, so a save that loses any one
            // of them finds nothing.
            DataTable rows = db.OpenDataSet("select XLXSJGBYZZ2_BJCLID, XLXSJGBYZZ2_YZZ from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID='20000001' and XLXSJGBYZZ2_CPYT='TJ01' and XLXSJGBYZZ2_DYDJFL='ZY' and XLXSJGBYZZ2_DTCLID='TZJJCU' and XLXSJGBYZZ2_BJCLID='BJCL009901'").Tables[0];
            Assert.Equal(1, rows.Rows.Count);
            Assert.Equal(1.75m, System.Convert.ToDecimal(rows.Rows[0]["XLXSJGBYZZ2_YZZ"]));
        }

        [Fact]
        public void ModelPriceListIsQueriedThroughItsCascadingForm()
        {
            SiteFixture.Response form = site.Get("CablePriceQuery.aspx?ReturnUrl=%2fCXJGB_XLXHList.aspx&UMID=100860037");
            // Picking JGC and then JGB makes the category's handler refill the price-table combo
            // twice; the same is done with two price tables to check that the model combo follows
            // the last pick.
            form = Pick(form, "ctl00$MasterCenter$cbxFL", "JGC");
            form = Pick(form, "ctl00$MasterCenter$cbxFL", "JGB");
            form = Pick(form, "ctl00$MasterCenter$cbxJGB", "QT260001");
            form = Pick(form, "ctl00$MasterCenter$cbxJGB", "26120001");
            // TZJJ-YJV must appear among the models once table 26120001 is picked.
            Assert.Contains("<option value=\"TZJJ-YJV\"", form.Body);
            form = Pick(form, "ctl00$MasterCenter$cbxXH", "TZJJ-YJV");
            SiteFixture.Response list = site.PostBack(form, "ctl00$btnStdQuery");
            // After the query the answer lands on the list named in ReturnUrl.
            Assert.Contains("CXJGB_XLXHList.aspx", list.Url);
            Assert.DoesNotContain("Exception", list.Body);
            Assert.Contains("3*120", list.Body);
        }

        [Fact]
        public void CategoryMenuOfAFactorIsFilledWhenOpenedNotOnLoad()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            // One seeded category, QT01 for factor BJ01, so the opened menu's first option can
            // only be QT01.
            db.ExecSQL("delete from XLXSBJFLYZ where XLXSBJFLYZ_YZID='BJ01'");
            db.ExecSQL("insert into XLXSBJFLYZ (XLXSBJFLYZ_BJFLID, XLXSBJFLYZ_YZID) values ('QT01', 'BJ01')");
            SiteFixture.Response list = site.Get("TZYZBJList.aspx?UMID=100860005");
            // A plain load neither warns that no row is chosen nor shows the menu.
            Assert.DoesNotContain("alert('请选择一条记录！')", list.Body);
            Assert.DoesNotContain("btnBJFL_menu", list.Body);
            // Index of BJ01's row among the data-keys attributes in page order, which is the row
            // index that SelectListRow keeps in __LISTSEL.
            int row = Regex.Matches(list.Body, "data-keys=\"([^\"]*)\"").Cast<Match>().ToList().FindIndex(m => m.Groups[1].Value.Contains("XLXSTZYZ_YZID=BJ01"));
            // Replaces the unselected value -1 in __LISTSEL with that index, as clicking the row
            // would.
            list.Body = Regex.Replace(list.Body, "(name=\"__LISTSEL\"[^>]*value=\")-1\"", "${1}" + row + "\"");
            // Posts the menu button with the argument "dropdown", as opening the menu does, so its
            // handler fills the options.
            SiteFixture.Response opened = site.PostBack(list, "ctl00$MasterLargeToolbar$btnBJFL", "dropdown");
            Assert.Matches("btnBJFL_menu[^>]*>\\s*<option value=\"QT01\"", opened.Body);
        }

        [Fact]
        public void FactorListRefreshedTwiceShowsItsFactorColumnOnce()
        {
            TDatabase db = TContextDatabases.GetDatabase("DBERP");
            db.ExecSQL("delete from XLXSBJDYZZ1 where XLXSBJDYZZ1_JGBID='10000001'");
            // One factor value for BJ02 under table 10000001 gives the list one factor column to
            // add.
            db.ExecSQL("insert into XLXSBJDYZZ1 (XLXSBJDYZZ1_JGBID, XLXSBJDYZZ1_PJLX, XLXSBJDYZZ1_YZID, XLXSBJDYZZ1_YZZ) values ('10000001', '99', 'BJ02', 5)");
            SiteFixture.Response list = site.Get("TZYZBJMXList.aspx?p.JGBID=10000001&UMID=100860019");
            // Paging twice runs the list's query twice; columns added in code at each query must
            // be replaced each time, not appended again.
            list = site.PostBack(list, "ctl00$MasterCenter$grdContentGrid", "Page$1");
            list = site.PostBack(list, "ctl00$MasterCenter$grdContentGrid", "Page$1");
            Assert.Single(Regex.Matches(list.Body, "<th[^>]*>规则1调价因子\\(元\\)</th>").Cast<Match>());
        }

        [Fact]
        public void TablePriceRuleListsShowTheirRowFieldsAndFactorOnce()
        {
            // Each list: its first row field, then the factor column its code adds.
            foreach (string[] page in new[] { new[] { "TZYZJJ2List.aspx?p.JGBID=20000001&_action=None&UMID=102579011", "产品用途" },
                new[] { "TZYZJJ3List.aspx?p.JGBID=30000001&_action=None&UMID=100860026", "销售区域" },
                new[] { "TZYZJJ6List.aspx?p.JGBID=60000001&_action=None&UMID=102579010", "型号" } })
            {
                string[] headers = Regex.Matches(site.Get(page[0]).Body, "<th[^>]*>(.*?)</th>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
                // Skips empty and &nbsp; headers, such as those of leading selection columns,
                // before comparing the first real header.
                Assert.Equal(page[1], headers.FirstOrDefault(h => h.Length > 0 && h != "&nbsp;"));
                // The seeded factor's column is the only header that starts with 测试.
                Assert.Single(headers, h => h.StartsWith("测试"));
                // No header may repeat, so a row field or factor column added twice fails here.
                Assert.Equal(headers.Distinct().Count(), headers.Length);
            }
        }
    }
}
