// 按分段装盘 on a quote line's reel list (BJYF_YJZPList, opened from the line of the quote card's freight page) as a
// user runs it (tests/data/reelsegment.sql records): lines whose reel row an earlier run left with no material.
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class ReelSegmentJobTests
    {
        private readonly SiteFixture site;

        public ReelSegmentJobTests(SiteFixture site) { this.site = site; }

        // 500*2 of the 1 Km line over the row with no material: each 500 m segment goes on the smallest reel that
        // holds it (铁木盘 1600, 1200 a reel, 2400 for two) at the region's ratio 0.04 of band 01.
        [Fact]
        public void SegmentsOverARowWithNoMaterialTakeTheReelThatFits()
        {
            SiteFixture.Response page = site.Get("BJYF_YJZPList.aspx?p.XLXSBJDMX_BJDID=RSBJD0001&p.XLXSBJDMX_XH=1&p.XZQHID=120000");
            Assert.Contains("按分段装盘完成！", Messages(site.PostBack(Typed(page, "txtFDYQ", "500*2"), "ctl00$MasterLargeToolbar$btnAFDZP")));
            Assert.Equal("TMP|1600.00|2|1200.00|2400.00|0.0400|铁木盘[1600.0000*800.0000*900.0000]*2", Scalar("select XLXSBJDMXZP_PJCZ||'|'||round(XLXSBJDMXZP_PJWJ,2)||'|'||XLXSBJDMXZP_DS||'|'||round(XLXSBJDMXZP_PJJG,2)||'|'"
                + "||round(XLXSBJDMXZP_PJJE,2)||'|'||XLXSBJDMXZP_YSFL||'|'||XLXSBJDMXFD_PJPPQK from XLXSBJDMXZP join XLXSBJDMXFD on XLXSBJDMXFD_BJDID = XLXSBJDMXZP_BJDID"
                + " and XLXSBJDMXFD_BJDXH = XLXSBJDMXZP_BJDXH where XLXSBJDMXZP_BJDID = 'RSBJD0001' and XLXSBJDMXZP_BJDXH = 1"));
        }

        // No reel fitted the row, so the user picks one by hand: the material and the size, then 刷新.
        [Fact]
        public void ReelPickedByHandForARowWithNoMaterialIsKept()
        {
            SiteFixture.Response page = site.Get("BJYF_YJZPList.aspx?p.XLXSBJDMX_BJDID=RSBJD0001&p.XLXSBJDMX_XH=2&p.XZQHID=120000");
            site.PostBack(Typed(Typed(page, "QueryGrid$v0_8", "TMP"), "QueryGrid$v0_12", "1600×800×900"), "ctl00$MasterLargeToolbar$btnRefresh");
            Assert.Equal("TMP|1600.00|0.0400|铁木盘[1600.0000*800.0000*900.0000]*1", Scalar("select XLXSBJDMXZP_PJCZ||'|'||round(XLXSBJDMXZP_PJWJ,2)||'|'||XLXSBJDMXZP_YSFL||'|'||XLXSBJDMXFD_PJPPQK"
                + " from XLXSBJDMXZP join XLXSBJDMXFD on XLXSBJDMXFD_BJDID = XLXSBJDMXZP_BJDID and XLXSBJDMXFD_BJDXH = XLXSBJDMXZP_BJDXH where XLXSBJDMXZP_BJDID = 'RSBJD0001' and XLXSBJDMXZP_BJDXH = 2"));
        }
    }
}
