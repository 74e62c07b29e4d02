// Jobs that read a quote line's number (XLXSBJDMX_XH) as a whole number, as a user runs them (tests/data/quotelinenumber.sql
// records: quote QNBJD0001 with two lines).
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class QuoteLineNumberJobTests
    {
        private readonly SiteFixture site;

        public QuoteLineNumberJobTests(SiteFixture site) { this.site = site; }

        private static SiteFixture.Response Ticked(SiteFixture.Response list)
        {
            list.Body = list.Body.Replace("name=\"ctl00$MasterCenter$grdContentGrid$chk\"", "checked=\"checked\" name=\"ctl00$MasterCenter$grdContentGrid$chk\"");
            return list;
        }

        // 报价反馈 → 批量设置下单型号, then 批量设置生产类型, on both lines ticked: the dialog's choice, handed back to the
        // list, is set on each line.
        [Fact]
        public void BatchOrderModelAndProductionTypeAreSetOnTheTickedLines()
        {
            Scalar("update XLXSBJDMX set XLXSBJDMX_XDXLXHID = null, XLXSBJDMX_DZSC = null where XLXSBJDMX_BJDID = 'QNBJD0001'");
            foreach (string[] c in new[] { new[] { "0", "txtModelId", "QN-YJV22" }, new[] { "3", "txtProductionType", "Y" } })
            {
                SiteFixture.Response list = Ticked(site.PostBack(Ticked(site.Get("CXBJDList.aspx?p.BJDID=QNBJD0001")), "ctl00$MasterLargeToolbar$btnBatchSet", "menu:" + c[0]));
                SiteFixture.Response chosen = site.PostBack(Typed(site.Get(Opened(list)), "ctl00$MasterCenter$cbxXDXH", c[2]), "ctl00$MasterLargeToolbar$btnQR");
                Assert.Contains("ctl00_MasterInfo_" + c[1], chosen.Body);
                site.PostBack(Typed(list, "ctl00$MasterInfo$" + c[1], c[2]), "ctl00$MasterLargeToolbar$btnSetOrderModelBatch");
            }
            Assert.Equal("1 QN-YJV22 Y|2 QN-YJV22 Y", Scalar("select string_agg(XLXSBJDMX_XH || ' ' || XLXSBJDMX_XDXLXHID || ' ' || XLXSBJDMX_DZSC, '|' order by XLXSBJDMX_XH)"
                + " from XLXSBJDMX where XLXSBJDMX_BJDID = 'QNBJD0001'"));
        }

        // 按运距运重运距运件调运费 → a line double-clicked opens that line's reel list (BJYF_YJZPList).
        [Fact]
        public void DoubleClickedLineOpensItsReels()
        {
            SiteFixture.Response list = site.Get("BJYF_YZYJList.aspx?p.BJDID=QNBJD0001&p.YZMC=运费&p.XZQHID=120000&p.YFJSFS=4&UMID=100860084");
            foreach (string[] line in new[] { new[] { "0", "1400.0000", "1600.0000" }, new[] { "1", "1600.0000", "1400.0000" } })
            {
                SiteFixture.Response reels = site.Get(Opened(site.PostBack(list, "ctl00$MasterCenter$ContentGrid", "RowDblClick$" + line[0])));
                Assert.Equal(200, reels.Status);
                Assert.Contains(line[1], reels.Body);
                Assert.DoesNotContain(line[2], reels.Body);
            }
        }
    }
}
