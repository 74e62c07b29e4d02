// Job of the quote's market prices (行情料价) at a pinned copper price, called through the service
// gateway as XLBJDUtils' callers call it (records of tests/data/quotemarketprice.sql).
using System;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class QuoteMarketPriceJobTests
    {
        private readonly SiteFixture site;

        public QuoteMarketPriceJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void PinnedCopperPricePricesTheQuotesMaterialsAndItems()
        {
            site.Call(100860000, "InsertQuotedMaterialPrices", "{\"sBJDID\":\"VHQBJD01\",\"sWLVID\":\"2\",\"sCLVID\":\"1\",\"tSession\":{\"UserId\":\"ADMIN\",\"UserName\":\"系统管理员\",\"RYID\":\"ADMIN\"},"
                + "\"sBJRQ\":\"2026-12-10\",\"bHSBZ\":true,\"sTBJCLID\":\"VHQCU\",\"sLBJCLID\":\"\",\"fTJ\":115000,\"fLJ\":0,\"sWHR\":\"系统管理员\",\"sWHRID\":\"ADMIN\",\"sJGBID\":\"\"}");
            // 115000 / 1.13 = 101769.912 for the copper (101769.9115 unrounded, the ex-tax price the rod is priced from); the item
            // priced from it (item version 2, from material version 1) takes 101769.912 × 0.98 + 50.
            Assert.Equal(101769.912m, Convert.ToDecimal(SiteFixture.Scalar("select V_XLXSBJDCLHQ_WSJG from V_XLXSBJDCLHQ where V_XLXSBJDCLHQ_BJDID = 'VHQBJD01' and V_XLXSBJDCLHQ_BJCLID = 'VHQCU'")));
            Assert.Equal(101769.9115m, Convert.ToDecimal(SiteFixture.Scalar("select V_XLXSBJDCLHQ_WSJG1 from V_XLXSBJDCLHQ where V_XLXSBJDCLHQ_BJDID = 'VHQBJD01' and V_XLXSBJDCLHQ_BJCLID = 'VHQCUJ'")));
            Assert.Equal(99784.5138m, Convert.ToDecimal(SiteFixture.Scalar("select V_XLXSBJDWLHQ_WSJG from V_XLXSBJDWLHQ where V_XLXSBJDWLHQ_BJDID = 'VHQBJD01' and V_XLXSBJDWLHQ_WLID = 'VHQWL01' and V_XLXSBJDWLHQ_ID = 2")));
            Assert.Equal(115000m, Convert.ToDecimal(SiteFixture.Scalar("select V_XLXSBJDWLHQ_HSJG1 from V_XLXSBJDWLHQ where V_XLXSBJDWLHQ_BJDID = 'VHQBJD01' and V_XLXSBJDWLHQ_WLID = 'VHQWL01'")));
        }
    }
}
