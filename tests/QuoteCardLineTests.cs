using System;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// The quote card (XLBJDInfo, module 100860000) of category QA01 (tests/data/zqa.sql): lines typed before a
    /// payment-term change, the default standard of a line over usage-unit changes, the usage unit of a quote
    /// opened from the list, the columns its category lets the applicant see.
    /// </summary>
    [Collection("Site")]
    public class QuoteCardLineTests
    {
        private const string Grid = "ctl00$MasterCenter$grdQuotationItems$v";
        private readonly SiteFixture site;

        public QuoteCardLineTests(SiteFixture site)
        {
            this.site = site;
        }

        private static string QuoteId(SiteFixture.Response page)
        {
            string input = Regex.Match(page.Body, "<input[^>]*name=\"ctl00\\$MasterCenter\\$txtBJDID\"[^>]*>").Value;
            return Regex.Match(input, "value=\"([^\"]+)\"").Groups[1].Value;
        }

        /// <summary>A new quote of category QA01 (payment term term, copper 65000) with lines typed in the grid
        /// (YJV 3×120 2 Km, YJV 3×150 1 Km; the standard as the grid gives it), not saved.</summary>
        private SiteFixture.Response NewQuote(string term)
        {
            SiteFixture.Response card = site.NewQuoteCard("QA01");
            card = site.PostBack(Typed(card, "ctl00$MasterCenter$cbxFKQXNR", term), "ctl00$MasterCenter$cbxFKQXNR");
            card = Typed(Typed(card, "ctl00$MasterCenter$txtTJ", "65000"), "ctl00$MasterCenter$txtCustomer", "行测试客户");
            card = site.PostBack(site.PostBack(card, "ctl00$MasterCenter$grdQuotationItems", "Insert"), "ctl00$MasterCenter$grdQuotationItems", "Insert");
            foreach (string[] cell in new[] { new[] { "0_5", "YJV" }, new[] { "0_6", "3×120" }, new[] { "0_9", "0.6/1kV" }, new[] { "0_22", "2" },
                new[] { "1_5", "YJV" }, new[] { "1_6", "3×150" }, new[] { "1_9", "0.6/1kV" }, new[] { "1_22", "1" } })
                card = Typed(card, Grid + cell[0], cell[1]);
            return card;
        }

        private static string Lines(string id)
        {
            return Scalar("select string_agg(XLXSBJDMX_XLBZID||'|'||round(XLXSBJDMX_CPBJ,2)||'|'||round(XLXSBJDMX_BJJE,2), ';' order by XLXSBJDMX_XH) from XLXSBJDMX where XLXSBJDMX_BJDID='" + id + "'");
        }

        [Fact]
        public void LinesTypedBeforeAPaymentTermChangeAreSaved()
        {
            // Term 999 has no rule value; term 60 adds 2.5: 80000 + 7.5 + 2.5 + 5 = 80015 a Km (95015 for 3×150).
            // A new card locks its term once it has lines, so the term is changed on the quote once saved.
            SiteFixture.Response card = site.PostBack(Typed(site.PostBack(NewQuote("999"), "ctl00$btnStdSave"), "ctl00$MasterCenter$cbxFKQXNR", "60"), "ctl00$MasterCenter$cbxFKQXNR");
            Assert.Contains("重新计算了报价", card.Body);
            string id = QuoteId(site.PostBack(card, "ctl00$btnStdSave"));
            Assert.Equal("GB|80015.00|160030.00;GB|95015.00|95015.00", Lines(id));
            Assert.Equal("255045.00", Scalar("select round(XLXSBJD_ZJE,2) from XLXSBJD where XLXSBJD_BJDID='" + id + "'"));
        }

        [Fact]
        public void DefaultStandardKeepsItsIdOverUnitChanges()
        {
            SiteFixture.Response card = site.PostBack(NewQuote("60"), "ctl00$btnStdSave");
            string id = QuoteId(card);
            foreach (string unit in new[] { "02", "01" })
                card = site.PostBack(site.PostBack(Typed(card, "ctl00$MasterCenter$cbxSYDWID", unit), "ctl00$MasterCenter$cbxSYDWID"), "ctl00$btnStdSave");
            // Back on unit 01 (rule value 5): the list prices and the standard GB are kept.
            Assert.Equal("GB|80015.00|160030.00;GB|95015.00|95015.00", Lines(id));
        }

        [Fact]
        public void QuoteOpenedFromTheListTakesAnotherUnit()
        {
            string id = QuoteId(site.PostBack(NewQuote("60"), "ctl00$btnStdSave"));
            SiteFixture.Response card = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=" + id + "&_action=Edit&UMID=100860000");
            card = site.PostBack(Typed(card, "ctl00$MasterCenter$cbxSYDWID", "02"), "ctl00$MasterCenter$cbxSYDWID");
            site.PostBack(card, "ctl00$btnStdSave");
            // Unit 02's rule value is 3: 80000 + 7.5 + 2.5 + 3.
            Assert.Equal("02", Scalar("select XLXSBJD_SYDWID from XLXSBJD where XLXSBJD_BJDID='" + id + "'"));
            Assert.Equal("GB|80013.00|160026.00;GB|95013.00|95013.00", Lines(id));
        }

        [Fact]
        public void ApplicantAtTheReviewStepSeesTheFloorPriceColumnHisCategoryNames()
        {
            // Category QA02 (tests/data/qlimit.sql) hides the prices from the applicant but names the floor price column.
            SiteFixture.Response card = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=QLBJD0002&UMID=100860000&_action=View");
            Assert.Contains(">最低限价</th>", card.Body);
            Assert.DoesNotContain(">价格表表价</th>", card.Body);
        }
    }
}
