/*
 * Opens the line operation page of quote QLBJD0001 from the quote card, edits one grid cell in the
 * returned HTML and posts the page back, then checks the repriced line in the database or on the
 * page. Each test views the card, posts the toolbar's btnMXOper and fetches the URL that the
 * response opens. The second test first rewrites three of that URL's parameters. Both tests find
 * the cell by the value it shows and swap that value in the body text, so the postback carries the
 * edited value just as a browser form would.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// The quote's line operation page (XLBJD_MXOper, opened by the quote card's 明细操作) on quote QLBJD0001
    /// (tests/data/qlop.sql): its grid builds the factor columns after its base columns.
    /// </summary>
    [Collection("Site")]
    public class QuoteLineOperationTests
    {
        private readonly SiteFixture site;

        public QuoteLineOperationTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void FactorColumnShowsItsNameAndAnEditedValueRepricesTheLine()
        {
            // The card is opened in View mode, and its toolbar button posts back to open the line
            // page.
            SiteFixture.Response card = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=QLBJD0001&UMID=100860000&_action=View");
            SiteFixture.Response opened = site.PostBack(card, "ctl00$MasterLargeToolbar$btnMXOper");
            string url = Opened(opened);
            SiteFixture.Response page = site.Get(url);
            Assert.Contains(">规则4调价因子(元)<", page.Body);
            // The line's rule 4 value (7.5) typed as 10: 80000 + 10 + 2.5 + 5 = 80017.5 a Km, 2 Km.
            string cell = Regex.Match(page.Body, "name=\"([^\"]*QueryGrid\\$v0_\\d+)\" value=\"7\\.5000\"").Groups[1].Value;
            // Only that input's value changes; its name stays, so the post updates that one cell.
            page.Body = page.Body.Replace("name=\"" + cell + "\" value=\"7.5000\"", "name=\"" + cell + "\" value=\"10\"");
            site.PostBack(page, "ctl00$MasterLargeToolbar$btnRefreshCPYT");
            // Worked: the 80017.5 a Km times 2 Km is 160035.00. round(...,2) fixes the text at two
            // decimals.
            Assert.Equal("10.00|80017.50|160035.00", Scalar("select round(XLXSBJDYZZ0_YZZ05,2)||'|'||round(XLXSBJDMX_CPBJ,2)||'|'||round(XLXSBJDMX_BJJE,2) from XLXSBJDMX"
                + " join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID=XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH=XLXSBJDMX_XH where XLXSBJDMX_BJDID='QLBJD0001'"));
        }

        [Fact]
        public void ListPriceRateOfAHundredUnderRateKindFourDoublesTheLineAmount()
        {
            SiteFixture.Response card = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=QLBJD0001&UMID=100860000&_action=View");
            string url = Opened(site.PostBack(card, "ctl00$MasterLargeToolbar$btnMXOper"));
            // The list price rate shown and editable, of kind 4: amount = list amount × (1 + rate).
            foreach (string p in new[] { "JCLLX=4", "XSTZJG=Y", "XSJCL=Y" })
                url = Regex.Replace(url, "p\\." + p.Split('=')[0] + "=[^&]*", "p." + p);
            // A rate of 12.5 gives the grid a 12.5000 cell to find. The finally block sets the
            // rate back to null.
            Scalar("update XLXSBJDMX set XLXSBJDMX_JGBBJJCL = 12.5 where XLXSBJDMX_BJDID = 'QLBJD0001'");
            try
            {
                SiteFixture.Response page = site.Get(url);
                string cell = Regex.Match(page.Body, "name=\"([^\"]*QueryGrid\\$v0_\\d+)\" value=\"12\\.5000\"").Groups[1].Value;
                Assert.True(cell.Length > 0, "no list price rate cell");
                page.Body = page.Body.Replace("name=\"" + cell + "\" value=\"12.5000\"", "name=\"" + cell + "\" value=\"100\"");
                // 2 Km at the list price 80000 with 100%: 320000.
                Assert.Contains(">320000.00<", site.PostBack(page, "").Body);
            }
            finally { Scalar("update XLXSBJDMX set XLXSBJDMX_JGBBJJCL = null where XLXSBJDMX_BJDID = 'QLBJD0001'"); }
        }
    }
}
