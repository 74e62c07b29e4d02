/*
 * Tests that open the quote card, press 新增 and save, then check in the database what the new quote
 * took from the quote that was shown. Opened in View mode, the card starts empty and leaves the
 * shown quote's lines alone. Opened in Edit mode, it takes its category and price table from the
 * BJU019 option.
 */
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// 新增 on the quote card (XLBJDInfo, module 100860000) showing quote QBBJD0002 (tests/data/qbcard.sql, two lines, category QT01).
    /// </summary>
    [Collection("Site")]
    public class BillNewRecordJobTests
    {
        /// <summary>
        /// The closing quote makes this match the first line's row exactly (a0"), and not a row
        /// such as a01.
        /// </summary>
        private const string Row = "ctl00$MasterCenter$grdQuotationItems$a0\"";
        private readonly SiteFixture site;

        public BillNewRecordJobTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void NewOnAShownQuoteStartsWithoutItsLines()
        {
            // The quote is shown in View mode and 新增 is posted from that page, so the new card
            // starts from the shown quote's state.
            SiteFixture.Response card = site.PostBack(site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=QBBJD0002&_action=View&UMID=100860000"), "ctl00$btnStdNew");
            Assert.DoesNotContain(Row, card.Body);
            // With no lines, the card draws no total.
            Assert.DoesNotContain("报价总金额：", card.Body);
            card = site.PostBack(Typed(card, "ctl00$MasterCenter$txtCustomer", "新增测试客户"), "ctl00$btnStdSave");
            Assert.Contains("保存成功", Messages(card));
            Assert.DoesNotContain(Row, card.Body);
            // The new quote's id: the inner match finds the txtBJDID input, the outer one takes
            // its value.
            string id = Regex.Match(Regex.Match(card.Body, "<input[^>]*name=\"ctl00\\$MasterCenter\\$txtBJDID\"[^>]*>").Value, "value=\"([^\"]+)\"").Groups[1].Value;
            // The new quote has no lines and a total of 0; QBBJD0002 keeps its two.
            Assert.Equal("新增测试客户|0|0.00|2", Scalar("select XLXSBJD_KH||'|'||(select count(*) from XLXSBJDMX where XLXSBJDMX_BJDID=XLXSBJD_BJDID)||'|'||round(XLXSBJD_ZJE,2)"
                + "||'|'||(select count(*) from XLXSBJDMX where XLXSBJDMX_BJDID='QBBJD0002') from XLXSBJD where XLXSBJD_BJDID='" + id + "'"));
        }

        [Fact]
        public void NewOnAQuoteOpenedForEditTakesTheDefaultCategoryAndItsPriceTable()
        {
            // BJU019 (默认报价分类) names SP02 (tests/data/standinpage.sql, price table SP260001); QBBJD0002 is of QT01.
            Scalar("update sysoption set sysoption_value = 'SP02' where sysoption_opid = 'BJU019'");
            // The option is set back in finally even if the save fails, so SP02 does not stay the
            // default for the tests that follow.
            try
            {
                SiteFixture.Response card = site.PostBack(site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=QBBJD0002&_action=Edit&UMID=100860000"), "ctl00$btnStdNew");
                card = site.PostBack(Typed(card, "ctl00$MasterCenter$txtCustomer", "默认分类客户"), "ctl00$btnStdSave");
                Assert.Contains("保存成功", Messages(card));
            }
            finally { Scalar("update sysoption set sysoption_value = '' where sysoption_opid = 'BJU019'"); }
            // This check runs after the reset, because the category and price table were stored
            // when the quote was saved. The row is found by its customer name.
            Assert.Equal("SP02|SP260001", Scalar("select XLXSBJD_BJFLID||'|'||XLXSBJD_JGBID from XLXSBJD where XLXSBJD_KH='默认分类客户'"));
        }
    }
}
