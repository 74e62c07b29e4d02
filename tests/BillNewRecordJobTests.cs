using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// 新增 on the quote card (XLBJDInfo, module 100860000) showing quote QBBJD0002 (tests/data/qbcard.sql, two lines).
    /// </summary>
    [Collection("Site")]
    public class BillNewRecordJobTests
    {
        private const string Grid = "ctl00$MasterCenter$grdQuotationItems";
        private readonly SiteFixture site;

        public BillNewRecordJobTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void NewOnAShownQuoteStartsWithoutItsLines()
        {
            SiteFixture.Response card = site.PostBack(site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=QBBJD0002&_action=View&UMID=100860000"), "ctl00$btnStdNew");
            // The new quote's grid holds no line of QBBJD0002; the line typed (YJV 3×120, 2 Km at 80000) is its first.
            Assert.DoesNotContain(Grid + "$a0\"", card.Body);
            card = site.PostBack(Typed(card, "ctl00$MasterCenter$txtCustomer", "新增测试客户"), Grid, "Insert");
            foreach (string[] cell in new[] { new[] { "0_5", "YJV" }, new[] { "0_6", "3×120" }, new[] { "0_9", "0.6/1kV" }, new[] { "0_22", "2" } })
                card = Typed(card, Grid + "$v" + cell[0], cell[1]);
            card = site.PostBack(card, "ctl00$btnStdSave");
            string id = Regex.Match(Regex.Match(card.Body, "<input[^>]*name=\"ctl00\\$MasterCenter\\$txtBJDID\"[^>]*>").Value, "value=\"([^\"]+)\"").Groups[1].Value;
            Assert.Equal("YJV|2|160000.00|160000.00", Scalar("select string_agg(XLXSBJDMX_XLXHID||'|'||round(XLXSBJDMX_BJSL)||'|'||round(XLXSBJDMX_BJJE,2)||'|'||round(XLXSBJD_ZJE,2), ';') "
                + "from XLXSBJD join XLXSBJDMX on XLXSBJDMX_BJDID = XLXSBJD_BJDID where XLXSBJD_BJDID='" + id + "'"));
            Assert.Equal("2", Scalar("select count(*) from XLXSBJDMX where XLXSBJDMX_BJDID='QBBJD0002'"));
        }
    }
}
