// Jobs of the middle modules of the menu as a user does them through the site.
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class MiddleModuleJobTests
    {
        private readonly SiteFixture site;

        public MiddleModuleJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void QuoteComparisonQueriedWithoutAMainQuoteAsksForOne()
        {
            // The query form returns to the list with its conditions; no main quote is chosen yet.
            SiteFixture.Response list = site.Get("XLBJDDBList.aspx?Condition=");
            Assert.Equal(200, list.Status);
            Assert.Contains("请选择主报价单后再查询", Regex.Unescape(WebUtility.HtmlDecode(list.Body)));
        }
    }
}
