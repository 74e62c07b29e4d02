// The outside quote import's lines page (CableExternalQuoteDetailList) as 外部线缆产品导入 opens it from a
// quote (tests/data/outsidequoteimport.sql records): its 导入报价单明细 brings the outside quote's lines
// into the quote, priced.
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class OutsideQuoteImportJobTests
    {
        private readonly SiteFixture site;

        public OutsideQuoteImportJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void OutsideQuoteLinesReachTheQuote()
        {
            Scalar("delete from XLXSBJDMX where XLXSBJDMX_BJDID = 'OQBJD00001'");
            SiteFixture.Response page = site.Get("CableExternalQuoteDetailList.aspx?p.BJDID=OQBJD00001&p.SELBJDID=OQBJD00001&p.WBBJDID=OQWB01"
                + "&p.JGBID=OQ260001&p.BJFLID=OQ01&p.BJRQ=2026-12-14&p.HSBZ=Y&UMID=100860043");
            // 3×50 is no known spec: 导入报价单明细 asks (DRASKInfo), whose 取消 sets the close flag and clicks ImportDetailButton.
            SiteFixture.Response asked = site.PostBack(page, "ctl00$MasterLargeToolbar$btnDRBJDMX");
            Assert.Contains("DRASKInfo.aspx", Opened(asked));
            SiteFixture.Response done = site.PostBack(Typed(asked, "txtCloseFlag", "Y"), "ctl00$MasterLargeToolbar$ImportDetailButton");
            Assert.Contains("导入成功", Messages(done));
            // Line, spec, quantity, list price, price (the outside quote's own where it gives one) and amount.
            Assert.Equal("1|3×70|100|60|60|6000,2|3×50|200|45|50|10000", Scalar("select string_agg(XLXSBJDMX_XH::int||'|'||XLXSBJDMX_XLGGID||'|'||XLXSBJDMX_BJSL::float8"
                + "||'|'||XLXSBJDMX_JGBBJ::float8||'|'||XLXSBJDMX_CPBJ::float8||'|'||XLXSBJDMX_BJJE::float8, ',' order by XLXSBJDMX_XH)"
                + " from XLXSBJDMX where XLXSBJDMX_BJDID = 'OQBJD00001' and XLXSBJDMX_WBBJDID = 'OQWB01'"));
        }
    }
}
