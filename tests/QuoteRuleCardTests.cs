using System;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// The quote card (XLBJDInfo, module 100860000) with a category of rules (QA01, tests/data/zqa.sql):
    /// a line typed in the card's grid and the usage unit changed on the saved quote.
    /// </summary>
    [Collection("Site")]
    public class QuoteRuleCardTests
    {
        private const string Grid = "ctl00$MasterCenter$grdQuotationItems$v0_";
        private readonly SiteFixture site;

        public QuoteRuleCardTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>A new quote of category QA01 (payment term 60, copper 65000) with a line typed in the grid
        /// (YJV 3×120, 2 Km), saved; its quote number.</summary>
        private string NewQuote(out SiteFixture.Response saved)
        {
            SiteFixture.Response card = site.NewQuoteCard("QA01");
            card = site.PostBack(Typed(card, "ctl00$MasterCenter$cbxFKQXNR", "60"), "ctl00$MasterCenter$cbxFKQXNR");
            card = site.PostBack(Typed(Typed(card, "ctl00$MasterCenter$txtTJ", "65000"), "ctl00$MasterCenter$txtCustomer", "规则测试客户"),
                "ctl00$MasterCenter$grdQuotationItems", "Insert");
            foreach (string[] cell in new[] { new[] { "5", "YJV" }, new[] { "6", "3×120" }, new[] { "7", "GB" }, new[] { "9", "0.6/1kV" }, new[] { "22", "2" } })
                card = Typed(card, Grid + cell[0], cell[1]);
            saved = site.PostBack(card, "ctl00$btnStdSave");
            Assert.True(saved.Body.Contains("保存成功"), Regex.Match(saved.Body, "alert\\([^)]*\\)").Value);
            string input = Regex.Match(saved.Body, "<input[^>]*name=\"ctl00\\$MasterCenter\\$txtBJDID\"[^>]*>").Value;
            return Regex.Match(input, "value=\"([^\"]+)\"").Groups[1].Value;
        }

        [Fact]
        public void LineTypedInTheGridTakesEveryRuleOfItsCategory()
        {
            SiteFixture.Response saved;
            string id = NewQuote(out saved);
            // 80 a metre of the price table (80000 a Km), 7.5 by the model's rule, 2.5 by the payment term, 5 by the usage unit 01.
            Assert.Equal("80000.00|80015.00|160030.00", Scalar("select round(XLXSBJDMX_JGBBJ,2)||'|'||round(XLXSBJDMX_CPBJ,2)||'|'||round(XLXSBJDMX_BJJE,2) from XLXSBJDMX where XLXSBJDMX_BJDID='" + id + "'"));
            Assert.Equal("7.50|2.50|5.00", Scalar("select round(XLXSBJDYZZ0_YZZ05,2)||'|'||round(XLXSBJDYZZ0_YZZ09,2)||'|'||round(XLXSBJDYZZ0_YZZ12,2) from XLXSBJDYZZ0 where XLXSBJDYZZ0_BJDID='" + id + "'"));
            // The reopened card shows the stored values in the rule columns.
            SiteFixture.Response card = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=" + id + "&_action=Edit&UMID=100860000");
            Assert.Matches("name=\"" + Regex.Escape(Grid) + "\\d+\" value=\"7\\.50+\"", card.Body);
        }

        [Fact]
        public void UsageUnitChangeKeepsTheListPrice()
        {
            SiteFixture.Response saved;
            string id = NewQuote(out saved);
            SiteFixture.Response changed = site.PostBack(Typed(saved, "ctl00$MasterCenter$cbxSYDWID", "02"), "ctl00$MasterCenter$cbxSYDWID");
            Assert.Contains("重新计算了报价", changed.Body);
            site.PostBack(changed, "ctl00$btnStdSave");
            // The list price stays; the usage unit's rule gives 3 for unit 02.
            Assert.Equal("02", Scalar("select XLXSBJD_SYDWID from XLXSBJD where XLXSBJD_BJDID='" + id + "'"));
            Assert.Equal("80000.00|80013.00|160026.00", Scalar("select round(XLXSBJDMX_JGBBJ,2)||'|'||round(XLXSBJDMX_CPBJ,2)||'|'||round(XLXSBJDMX_BJJE,2) from XLXSBJDMX where XLXSBJDMX_BJDID='" + id + "'"));
        }
    }
}
