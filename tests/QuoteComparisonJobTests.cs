// 报价单对比分析 (XLBJDDBList) as a user does it: the main quote and the compared quotes are chosen in the
// dialog 选择主报价单/选择对比报价单 (XLBJD_BDBJSelList) the list's buttons open, whose choice the list then
// compares, on the quotes of tests/data/quotecomparison.sql.
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class QuoteComparisonJobTests
    {
        private readonly SiteFixture site;

        public QuoteComparisonJobTests(SiteFixture site) { this.site = site; }

        /// <summary>Opens the dialog of the list's button, ticks (or selects) the quotes in it, confirms,
        /// and gives the list the values the dialog sets in it, then its refresh button as the dialog clicks it.</summary>
        private SiteFixture.Response Choose(SiteFixture.Response list, string button, params string[] quotes)
        {
            list = site.PostBack(list, "ctl00$MasterLargeToolbar$" + button);
            SiteFixture.Response dialog = site.Get(Regex.Unescape(Regex.Match(list.Body, "window\\.open\\('/?([^']*)'").Groups[1].Value));
            foreach (string quote in quotes)
            {
                string row = Regex.Match(dialog.Body, "SelectListRow\\(this,(\\d+)\\);[^>]*>\\s*(<td><input[^>]*></td>)?<td>" + quote + "</td>").Groups[1].Value;
                Assert.True(row != "", "the dialog does not list " + quote);
                dialog.Body = dialog.Body.Replace("name=\"__LISTSEL\" id=\"__LISTSEL\" value=\"-1\"", "name=\"__LISTSEL\" id=\"__LISTSEL\" value=\"" + row + "\"")
                    .Replace("$grdContentGrid$chk\" value=\"" + row + "\"", "$grdContentGrid$chk\" value=\"" + row + "\" checked");
            }
            dialog = site.PostBack(dialog, "ctl00$MasterLargeToolbar$ConfirmButton");
            foreach (Match set in Regex.Matches(dialog.Body, "getElementById\\('ctl00_MasterInfo_(\\w+)'\\);if\\(c\\)\\{c\\.value='([^']*)'"))
                list.Body = Regex.Replace(list.Body, "(name=\"ctl00\\$MasterInfo\\$" + set.Groups[1].Value + "\")( value=\"[^\"]*\")?", "$1 value=\"" + set.Groups[2].Value + "\"");
            return site.PostBack(list, "ctl00$MasterLargeToolbar$btnOPEN");
        }

        [Fact]
        public void QuotesChosenInTheDialogAreCompared()
        {
            SiteFixture.Response list = site.Get("XLBJDDBList.aspx?UMID=100860042");
            list = Choose(Choose(list, "btnMainQuoteSelect", "QCBJD0001"), "btnDBBJD", "QCBJD0002", "QCBJD0003");
            string body = WebUtility.HtmlDecode(list.Body);
            // Each quote's quantity, price and amount beside the main quote's, and their totals.
            Assert.Matches("<td>QC-YJV</td><td>3×95</td>.*?200\\.000</td><td[^>]*>150\\.0+</td><td[^>]*>150\\.0+</td><td[^>]*>30,000\\.0+</td>"
                + ".*?250\\.000</td><td[^>]*>152\\.0+</td><td[^>]*>152\\.0+</td><td[^>]*>38,000\\.0+</td>", body);
            Assert.Matches("(?s)<td>合计</td>.*?42,000\\.0+</td>.*?38,000\\.0+</td>.*?42,000\\.0+</td>", body);
        }

        [Fact]
        public void ComparedLineIsTracedToItsMaterialPrices()
        {
            try
            {
                // A category whose quotes trace their lines to the material prices (报价单行情料价追溯).
                SiteFixture.Scalar("update XLXSBJFL set XLXSBJFL_LJJCLLX='2' where XLXSBJFL_BJFLID='QC01'");
                SiteFixture.Response list = site.Get("XLBJDDBList.aspx?p.CXBJDID=QCBJD0001,QCBJD0002&UMID=100860042");
                list = site.PostBack(list, "ctl00$MasterLargeToolbar$btnOPEN");
                list.Body = list.Body.Replace("name=\"__LISTSEL\" id=\"__LISTSEL\" value=\"-1\"", "name=\"__LISTSEL\" id=\"__LISTSEL\" value=\"0\"");
                string url = SiteFixture.Opened(site.PostBack(list, "ctl00$MasterLargeToolbar$btnTraceLink"));
                Assert.Contains("CBZSList.aspx", url);
            }
            finally { SiteFixture.Scalar("update XLXSBJFL set XLXSBJFL_LJJCLLX=null where XLXSBJFL_BJFLID='QC01'"); }
        }
    }
}
