// Jobs of the quote feedback, price table and configuration pages as a user does them through the
// site (tests/data/mf.sql): a line's material typed in by id, batch feedback on ticked lines, the
// feedback confirm writing its order lines, a material price edited in a price table, a model
// markup factor, the model price query by cross-section and the model navigation page.
using System.IO;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// The Site collection makes xUnit run these tests one at a time with the one shared
    /// SiteFixture, so the page sessions and mf.sql records are not used by two tests at once.
    /// </summary>
    [Collection("Site")]
    public class FeedbackPriceTableJobTests
    {
        private readonly SiteFixture site;

        public FeedbackPriceTableJobTests(SiteFixture site) { this.site = site; }

        /// <summary>The records of tests/data/mf.sql as they were before a job changed them.</summary>
        private static void Reset() { Exec(File.ReadAllText(Path.Combine(SiteFixture.Root, "tests", "data", "mf.sql"))); }

        /// <summary>
        /// Opens its own Npgsql connection from the data layer's connection string, outside
        /// TDatabase's statement rewriting. The whole text goes in one command, so a script of
        /// several statements such as mf.sql runs in one call. It is static so the static Reset can
        /// use it.
        /// </summary>
        private static void Exec(string sql)
        {
            using (var c = new Npgsql.NpgsqlConnection(TDatabase.ResolveConnectionString()))
            {
                c.Open();
                using (var cmd = new Npgsql.NpgsqlCommand(sql, c)) cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the first column of the first row as a string. Convert.ToString turns a null or
        /// DBNull result into the empty string, which the assertions compare against.
        /// </summary>
        private static string Scalar(string sql)
        {
            using (var c = new Npgsql.NpgsqlConnection(TDatabase.ResolveConnectionString()))
            {
                c.Open();
                using (var cmd = new Npgsql.NpgsqlCommand(sql, c)) return System.Convert.ToString(cmd.ExecuteScalar());
            }
        }

        /// <summary>The dialog a page opened (window.open of its answer).</summary>
        private SiteFixture.Response Opened(SiteFixture.Response page)
        {
            // Captures the address inside window.open('...') without a leading slash.
            // Regex.Unescape then undoes escapes such as \/, so window.open('/X.aspx?a=1' opens
            // X.aspx?a=1.
            Match m = Regex.Match(page.Body, "window\\.open\\('/?([^']*)'");
            Assert.True(m.Success, "no dialog opened: " + page.Url);
            return site.Get(Regex.Unescape(m.Groups[1].Value));
        }

        /// <summary>
        /// The shared from and where of both lines of quote MFBJD0001, appended to select lists and
        /// further conditions.
        /// </summary>
        private const string Lines = " from xlxsbjdmx where xlxsbjdmx_bjdid = 'MFBJD0001'";

        [Fact]
        public void RequestCardViewedOpensItsFeedbackList()
        {
            // Jobs that write to the mf.sql records reset them first, so their order of running
            // does not matter.
            Reset();
            SiteFixture.Response card = site.Get("XSYBJSQInfo.aspx?p.XLXSBJD_BJDID=MFBJD0001&_action=View&UMID=100860061");
            // The feedback button is drawn as a link with an href, that is, enabled on a viewed
            // card. Its dialog lists the line amount 75000.0000.
            Assert.Contains("id=\"ctl00_MasterLargeToolbar_btnBJFK\" href=", card.Body);
            Assert.Contains(">75000.0000<", Opened(site.PostBack(card, "ctl00$MasterLargeToolbar$btnBJFK")).Body);
        }

        [Fact]
        public void MaterialTypedByIdIsSetOnTheLine()
        {
            Reset();
            SiteFixture.Response dialog = site.Get("CXBJD_WLTZInfo.aspx?p.BJDID=MFBJD0001&p.BJDXH=1.0000&p.WLID=&UMID=100860046");
            dialog = site.PostBack(Typed(dialog, "ctl00$MasterCenter$txtWLID", "MFWL0001"), "ctl00$MasterCenter$txtWLID");
            Assert.Contains("value=\"YJV 3×95\"", dialog.Body);
            site.PostBack(dialog, "ctl00$MasterLargeToolbar$btnQD");
            Assert.Equal("MFWL0001", Scalar("select xlxsbjdmx_wlid" + Lines + " and xlxsbjdmx_xh = 1"));
        }

        [Fact]
        public void BatchFeedbackWinsTheTickedLines()
        {
            Reset();
            SiteFixture.Response list = site.Get("CXBJDList.aspx?p.BJDID=MFBJD0001");
            // The fixture posts the form in the body it is given, so every line is ticked by
            // adding checked to each line's checkbox in the markup.
            list.Body = list.Body.Replace("name=\"ctl00$MasterCenter$grdContentGrid$chk\"", "checked=\"checked\" name=\"ctl00$MasterCenter$grdContentGrid$chk\"");
            SiteFixture.Response dialog = Opened(site.PostBack(list, "ctl00$MasterLargeToolbar$btnBatchSet"));
            // Status Y marks the ticked lines won. Each then takes its quoted quantity and amount:
            // 2 × 50000 = 100000 and 1.5 × 50000 = 75000.
            site.PostBack(Typed(dialog, "ctl00$MasterCenter$WinStatusComboBox", "Y"), "ctl00$MasterLargeToolbar$ConfirmButton");
            // Won: the quoted quantity at the quoted price, 2 Km and 1.5 Km at 50000.
            Assert.Equal("Y 2.0000 100000.0000|Y 1.5000 75000.0000",
                Scalar("select string_agg(xlxsbjdmx_zb || ' ' || xlxsbjdmx_zbsl || ' ' || xlxsbjdmx_zbje, '|' order by xlxsbjdmx_xh)" + Lines));
        }

        [Fact]
        public void FeedbackConfirmWritesTheOrderLinesInTheMaterialsUnit()
        {
            Reset();
            // Marks both lines won at their quoted quantity and amount and gives each a material.
            // This lets the confirm run without the batch step. The order lines then carry a
            // factor of 1000, so 2 Km and 1.5 Km become 2000 and 1500.
            Exec("update xlxsbjdmx set xlxsbjdmx_zb = 'Y', xlxsbjdmx_zbsl = xlxsbjdmx_bjsl, xlxsbjdmx_zbje = xlxsbjdmx_bjje,"
                + " xlxsbjdmx_wlid = case when xlxsbjdmx_xh = 1 then 'MFWL0001' else 'MFWL0003' end where xlxsbjdmx_bjdid = 'MFBJD0001'");
            SiteFixture.Response dialog = Opened(site.PostBack(site.Get("CXBJDList.aspx?p.BJDID=MFBJD0001"), "ctl00$MasterLargeToolbar$btnQuoteConfirm"));
            dialog = Typed(Typed(dialog, "ctl00$MasterCenter$txtKHID", "K0000001"), "ctl00$MasterCenter$txtTXY", "销售员一");
            site.PostBack(dialog, "ctl00$MasterLargeToolbar$FeedbackButton");
            // Both cables are kept in M: 2 Km and 1.5 Km are ordered as 2000 M and 1500 M.
            Assert.Equal("MFWL0001 1000.0000 2000.0000|MFWL0003 1000.0000 1500.0000",
                Scalar("select string_agg(bjdmx_wlid || ' ' || bjdmx_hsxs || ' ' || bjdmx_zbjsl, '|' order by bjdmx_bjdxh) from bjdmx where bjdmx_bjdid = 'MFBJD0001'"));
        }

        [Fact]
        public void MaterialPriceEditedInThePriceTableIsSaved()
        {
            Reset();
            SiteFixture.Response page = site.Get("XLJGB_CLJGTZList.aspx?p.XLXSJGBMX_JGBID=MFJGB001&p.MXBH=JGB&p.BJLY=D&p.TJYS=1&p.JSBLFS=R&UMID=100860001");
            // The row index is found by the material id UCCU01 in the first column, not assumed.
            // Column 1 of that row holds the price before tax. An empty match fails the next
            // assertion.
            string row = Regex.Match(page.Body, "name=\"ctl00\\$MasterCenter\\$DetailGrid\\$v(\\d+)_0\" value=\"UCCU01\"").Groups[1].Value;
            Assert.NotEqual("", row);
            // The saved price with tax is 60 × 1.13 = 67.8.
            site.PostBack(Typed(page, "ctl00$MasterCenter$DetailGrid$v" + row + "_1", "60"), "ctl00$btnStdOK");
            // 60 and 13% VAT: 67.8.
            Assert.Equal("60.0000 67.8000", Scalar("select xlxsclhq_wsjg || ' ' || xlxsclhq_hsjg from xlxsclhq where xlxsclhq_jgbid = 'MFJGB001' and xlxsclhq_bjclid = 'UCCU01'"));
        }

        [Fact]
        public void ModelMarkupFactorIsSavedAsComputed()
        {
            Reset();
            SiteFixture.Response card = site.Get("XHJDDZBInfo.aspx?_action=Add&UMID=100860038&ReturnUrl=%2fXHJDDZBList.aspx");
            card = Typed(Typed(card, "ctl00$MasterCenter$cbxJGBXLXHID", "MF-YJV"), "ctl00$MasterCenter$cbxBJDXLXHID", "MF-ZRYJV");
            card = Typed(Typed(Typed(card, "ctl00$MasterCenter$txtZXJMSX", "300"), "ctl00$MasterCenter$txtZA", "10"), "ctl00$MasterCenter$txtXH", "5");
            // Posting back on txtXH makes the card compute the factor before saving. 1 / ((1 −
            // 0.10) × (1 − 0.05)) = 1 / 0.855 = 1.16959…, shown and stored to six places as
            // 1.169591.
            card = site.PostBack(card, "ctl00$MasterCenter$txtXH");
            // Divided by (1 - 10%) and (1 - 5%): 1 / 0.855.
            Assert.Contains("value=\"1.169591\"", card.Body);
            site.PostBack(card, "ctl00$btnStdSave");
            Assert.Equal("1.169591", Scalar("select xlxsjgbxhdzb_yzz from xlxsjgbxhdzb where xlxsjgbxhdzb_jgbxlxhid = 'MF-YJV' and xlxsjgbxhdzb_bjdxlxhid = 'MF-ZRYJV'"));
        }

        [Fact]
        public void ModelPricesAreListedByCoreStructureAndCrossSection()
        {
            // A first query fills the price table list. Choosing MFJGB001 then posts back to fill
            // the lists that depend on it before the model, standard and voltage are typed.
            SiteFixture.Response form = site.PostBack(site.Get("CXJGB_XLXHList.aspx"), "ctl00$btnStdQuery");
            Assert.Contains("<option value=\"MFJGB001\"", form.Body);
            form = site.PostBack(Typed(form, "ctl00$MasterCenter$cbxJGB", "MFJGB001"), "ctl00$MasterCenter$cbxJGB");
            form = Typed(Typed(form, "ctl00$MasterCenter$cbxXSFS", "2"), "ctl00$MasterCenter$cbxXH", "MF-YJV");
            // The rows are core counts and the columns cross-sections: cores 3 show 169500 and
            // 214700, and cores 4 shows 67800.
            SiteFixture.Response list = site.PostBack(Typed(Typed(form, "ctl00$MasterCenter$cbxBZ", "GB"), "ctl00$MasterCenter$cbxDYDJ", "0.6/1kV"), "ctl00$btnStdQuery");
            // Row 3 (cores) under the cross-sections 95 and 120, row 4 under 25.
            Assert.Matches(">3<[\\s\\S]*?>169500<[\\s\\S]*?>214700<[\\s\\S]*?>4<[\\s\\S]*?>67800<", list.Body);
        }

        /// <summary>By model, the combined price table YLC26001 (tests/data/tljsourcec.sql) shows YL-YJV 3×50 at the
        /// price of its lowest cost table, 100, which its other cost table lists at 120.</summary>
        [Fact]
        public void ModelPriceOfACombinedPriceTableIsItsLowestTablesPrice()
        {
            SiteFixture.Response form = site.PostBack(site.Get("CXJGB_XLXHList.aspx"), "ctl00$btnStdQuery");
            form = site.PostBack(Typed(form, "ctl00$MasterCenter$cbxJGB", "YLC26001"), "ctl00$MasterCenter$cbxJGB");
            SiteFixture.Response list = site.PostBack(Typed(Typed(form, "ctl00$MasterCenter$cbxXSFS", "1"), "ctl00$MasterCenter$cbxXH", "YL-YJV"), "ctl00$btnStdQuery");
            // × is drawn encoded as &#215;. The cell after 3×50 must hold 100, the lower of the
            // two cost tables' prices.
            Assert.Matches("3&#215;50</td><td[^>]*>100<", list.Body);
        }

        [Fact]
        public void ModelNavigationShowsItsSectionsAndTicksTheModelsMarkup()
        {
            SiteFixture.Response page = site.Get("XHDHBJInfo.aspx?UMID=100860100");
            page = site.PostBack(Typed(page, "ctl00$MasterCenter$txtXLXHID", "MF-VV22"), "ctl00$MasterCenter$txtXLXHID");
            // The section heading is drawn, and the model's markup section carries a tick because
            // MF-VV22 has a markup. No label is left showing its raw lbl id.
            Assert.Contains("--型号加点对照表---", page.Body);
            Assert.Contains("型号加点对照表√", page.Body);
            Assert.DoesNotMatch(">lbl[A-Z]", page.Body);
        }

        /// <summary>线缆销售价格表比对 (XLXSJGBBDList) sorted by 型号+标准+规格序号+电压等级 lists the lines of the tables
        /// compared (PZJGB001 of tests/data/plsz.sql with itself) in that order.</summary>
        [Fact]
        public void PriceTableComparisonSortedByModelStandardSpecAndVoltageListsItsLines()
        {
            // The condition is a list of key=value pairs split by |, escaped as a whole. Comparing
            // PZJGB001 with itself makes every line appear.
            string condition = "PXFS=型号+标准+规格序号+电压等级|BDJGLX=HSBJ|BDGS=1|YSJGB=PZJGB001|BDJGB=PZJGB001";
            SiteFixture.Response list = site.Get("XLXSJGBBDList.aspx?UMID=100860091&Condition=" + System.Uri.EscapeDataString(condition));
            // Sorted by model first, PZ-VV comes before PZ-YJV. Within PZ-YJV, 0.6/1kV comes
            // before 8.7/15kV.
            Assert.Matches(">PZ-VV<[\\s\\S]*?>PZ-YJV<[\\s\\S]*?>0.6/1kV<[\\s\\S]*?>PZ-YJV<[\\s\\S]*?>8.7/15kV<", list.Body);
        }
    }
}
