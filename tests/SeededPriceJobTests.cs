// The packing-method list pricing a line packed in the seed's reels (铁木盘; records of tests/data/seededprice.sql).
// 材料同步 reaching a line of a seed's spec through its history row: QuotePricingRuleJobTests.
using System.Net;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class SeededPriceJobTests
    {
        private readonly SiteFixture site;

        public SeededPriceJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void PackagingListPricesALinePackedInTheSeededReels()
        {
            string list = WebUtility.HtmlDecode(site.Get("BJCPBZFSCDList.aspx?p.BJDID=SGBJD0001&UMID=100860124").Body);
            // The highest price in force of the 铁木盘 reels (900 and 1200).
            Assert.Contains("<td>铁木盘</td><td>1000</td><td>1200.0000</td>", list);
        }
    }
}
