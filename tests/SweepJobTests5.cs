// Jobs of the pricing modules a new user opens from the start page (records of tests/data, as the
// other list tests use them).
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class SweepJobTests5
    {
        private readonly SiteFixture site;

        public SweepJobTests5(SiteFixture site) { this.site = site; }

        [Fact]
        public void FeedbackStatisticsNamesTheQuoteCategoryOfItsQuery()
        {
            SiteFixture.Response list = site.Get("XLXSBJFKTJList.aspx?UMID=100860134&Condition=" + Uri.EscapeDataString("CXFW=ALL^|BJDID=QTBJD0001^|BJRQS=^"));
            Assert.Contains(">QTBJD0001<", list.Body);
            Assert.Contains(">电力电缆报价<", list.Body);
        }
    }
}
