// Jobs of pages that lean on the stand-in's page bases and controls, done as a user does them through
// the site, on the records of tests/data/standinpage.sql.
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// xUnit does not run tests of one collection in parallel. All of these change database rows
    /// through the one shared site.
    /// </summary>
    [Collection("Site")]
    public class StandInPageJobTests
    {
        private readonly SiteFixture site;

        public StandInPageJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void NewQuoteTakesTheCopperPriceOnceACategoryWithoutPriceTableKindIsChosen()
        {
            // The quote is deleted by customer before and after the test, so the single-value read
            // at the end sees only this run's row.
            const string clear = "delete from XLXSBJD where XLXSBJD_KH = '铜价解锁客户'";
            Scalar(clear);
            try
            {
                SiteFixture.Response card = site.NewQuoteCard("SP02");
                // With category SP02 the copper price input still carries disabled inside its own
                // tag.
                Assert.Matches("<input[^>]*name=\"ctl00\\$MasterCenter\\$txtTJ\"[^>]*disabled", card.Body);
                card = site.NewQuoteCard("SP01");
                Assert.DoesNotMatch("<input[^>]*name=\"ctl00\\$MasterCenter\\$txtTJ\"[^>]*disabled", card.Body);
                // The price and the customer are typed into the SP01 card, then the save button is
                // posted.
                SiteFixture.Response saved = site.PostBack(Typed(Typed(card, "txtTJ", "66000"), "txtCustomer", "铜价解锁客户"), "ctl00$btnStdSave");
                Assert.Contains("保存成功", saved.Body);
                // Category and copper price are joined with || so that one value checks both.
                Assert.Equal("SP01|66000", Scalar("select XLXSBJD_BJFLID||'|'||XLXSBJD_TJ from XLXSBJD where XLXSBJD_KH = '铜价解锁客户'"));
            }
            finally { Scalar(clear); }
        }

        [Fact]
        public void QuoteMaterialPricesShowTheirSourceAndTheItemTabListsItsItems()
        {
            SiteFixture.Response page = site.Get("XLBJD_CLHQList.aspx?UMID=100860024&p.BJDID=SPBJD0001&p.JGBID=SP260001&p.BJRQ=2026-12-13&p.BJFLID=SP01&p.BJDHQLY=0");
            // Singleline lets .*? cross line breaks, and the lazy match stops at the first closing
            // table tag after the grid starts.
            string materials = Regex.Match(page.Body, "<table[^>]*id=\"ctl00_MasterCenter_grdCLHQ\".*?</table>", RegexOptions.Singleline).Value;
            // The price cell allows any number of trailing zeros after 60000.
            Assert.Matches("<td>SPCU</td><td>单料价铜</td><td>元/Kg</td><td>1\\|材料行情</td><td>60000\\.0+</td>", materials);
            Assert.Contains("<td>2|物料行情</td>", materials);
            // The item tab, when chosen, lists the quote's items (the sheath's item at the quote date).
            page.Body = page.Body.Replace("name=\"ctl00$MasterCenter$Tab$tab\" value=\"0\"", "name=\"ctl00$MasterCenter$Tab$tab\" value=\"1\"");
            page = site.PostBack(page, "ctl00$MasterCenter$Tab");
            string items = Regex.Match(page.Body, "<table[^>]*id=\"ctl00_MasterCenter_grdWLHQ\".*?</table>", RegexOptions.Singleline).Value;
            Assert.Matches("<td>SPWL01</td><td>护套料 PVC 90度</td><td>元/Kg</td><td>9000\\.0+</td><td>10170\\.0+</td>", items);
        }

        [Fact]
        public void QuoteComparisonQueriedAfterChoosingTheQuotesComparesThem()
        {
            // What the main and compared quote dialogs leave in the list, then their refresh button.
            SiteFixture.Response list = site.Get("XLBJDDBList.aspx?UMID=100860042");
            // The three fields are filled in one chain, then the OPEN button is posted.
            list = site.PostBack(Typed(Typed(Typed(list, "mainQuoteIdField", "SPBJD0001"), "compareQuoteIdsField", "SPBJD0002"), "txtOPEN", "run"), "ctl00$MasterLargeToolbar$btnOPEN");
            Assert.Contains("SPBJD0002", list.Body);
            // The list's query button leads to the query page, and the query page's own button
            // leads back to the list.
            SiteFixture.Response query = site.PostBack(list, "ctl00$btnStdQuery");
            Assert.Contains("XLBJDDBQuery.aspx", query.Url);
            list = site.PostBack(query, "ctl00$btnStdQuery");
            Assert.Contains("XLBJDDBList.aspx", list.Url);
            Assert.DoesNotContain("请选择主报价单后再查询", Regex.Unescape(WebUtility.HtmlDecode(list.Body)));
            Assert.Matches("(?s)<td>SP-YJV</td><td>3×50</td>.*<td[^>]*>8,250\\.0+</td>", WebUtility.HtmlDecode(list.Body));
        }

        [Fact]
        public void DoubleClickedBandTakesItsNeighboursPriceTable()
        {
            SiteFixture.Response list = site.Get("JGBPZ_CLHQTZList.aspx?UMID=100860036&p.SelBJCLID=SPCU&p.MXBH=JGB&p.JGBPZDH=SPPZ01&p.CPMLLX=N");
            // Band 02 (the grid's second row) as the browser posts its double click.
            string row = Regex.Match(list.Body, "<tr[^>]*>\\s*<td>02</td>", RegexOptions.Singleline).Value;
            // The row's markup is decoded first, because the postback call's quotes may come
            // encoded in the attribute.
            Match post = Regex.Match(WebUtility.HtmlDecode(row), "__doPostBack\\('([^']*)','([^']*)'\\)");
            Assert.True(post.Success, "the double click does not post back: " + row);
            list = site.PostBack(list, post.Groups[1].Value, post.Groups[2].Value);
            // Four cells after the band number comes the price table cell, which must now show
            // SPJGB1.
            Assert.Matches("<td>02</td>(<td>[^<]*</td>){4}<td>SPJGB1\\|单料价价格表</td>", list.Body);
            // The band's table id and its two price bounds are read in one query and joined with
            // '|'.
            Assert.Equal("SPJGB1|0.0000|60000.0000", Scalar("select (select XLXSJGBPZJGB_JGBID from XLXSJGBPZJGB where XLXSJGBPZJGB_JGBPZDH = 'SPPZ01' and XLXSJGBPZJGB_CLHQZH = 'G2')"
                + "||'|'||XLXSJGBCLHQFD_HSJGS||'|'||XLXSJGBCLHQFD_HSJGZ from XLXSJGBCLHQFD where XLXSJGBCLHQFD_JGBID = 'SPJGB1' and XLXSJGBCLHQFD_BJCLID = 'SPCU'"));
        }

        // Catalogue table HQ12, listed (twice) beside HQ123 and HQ912 by table HQHOLD, and shared table HQ99.
        private const string ReplacedTables = "delete from XLXSCLHQ where XLXSCLHQ_JGBID in (select XLXSJGB_JGBID from XLXSJGB where XLXSJGB_JGBMC = '派生表');"
            + "delete from XLXSWLHQ where XLXSWLHQ_JGBID in (select XLXSJGB_JGBID from XLXSJGB where XLXSJGB_JGBMC = '派生表');"
            + "delete from XLXSJGB where XLXSJGB_JGBID in ('HQ12', 'HQ99', 'HQHOLD') or XLXSJGB_JGBMC = '派生表'";
        /// <summary>
        /// The deletes run before the inserts, so a leftover row from an earlier run cannot
        /// collide. HQ123 begins with HQ12, so a replace that ignored id boundaries would turn it
        /// into HQ993.
        /// </summary>
        private const string ReplacedTablesMade = ReplacedTables + ";insert into XLXSJGB (XLXSJGB_JGBID, XLXSJGB_JGBMC, XLXSJGB_MXBH, XLXSJGB_TJYS, XLXSJGB_CPMLID) values ('HQ12', '旧表', 'JGB', 'Z', 'HM'), ('HQ99', '新表', 'JGB', 'Z', null);"
            + "insert into XLXSJGB (XLXSJGB_JGBID, XLXSJGB_JGBMC, XLXSJGB_MXBH, XLXSJGB_TJYS, XLXSJGB_JGCIDS) values ('HQHOLD', '套价表', 'JGB', '1', 'HQ123,HQ12,HQ12,HQ912')";

        [Fact]
        public void PriceTableReplacedInTheCataloguesIdListsLeavesLongerIdsAlone()
        {
            Scalar(ReplacedTablesMade);
            try
            {
                SiteFixture.Response list = site.Get("JGBPZ_HQFZJGBList.aspx?p.JGBID=HQ12&p.JGBMC=%E6%97%A7%E8%A1%A8&p.MXBH=JGB&p.TJYS=Z&p.JGBPZDH=HQPZ&p.CPMLID=HM&p.btnRefresh1CID=x");
                string row = Regex.Match(list.Body, "<tr[^>]*>\\s*<td>HQ99</td>", RegexOptions.Singleline).Value;
                Match post = Regex.Match(WebUtility.HtmlDecode(row), "__doPostBack\\('([^']*)','([^']*)'\\)");
                Assert.True(post.Success, "the double click does not post back: " + row);
                list = site.PostBack(list, post.Groups[1].Value, post.Groups[2].Value);
                // A hidden __CONFIRM_IsQD field set to Y is added to the form, and the same
                // postback is sent again.
                list.Body = list.Body.Replace("</form>", "<input type=\"hidden\" name=\"__CONFIRM_IsQD\" value=\"Y\"></form>");
                Assert.Contains("替换完成", Messages(site.PostBack(list, post.Groups[1].Value, post.Groups[2].Value)));
                // Both HQ12 entries became HQ99, while HQ123 and HQ912 are unchanged.
                Assert.Equal("HQ123,HQ99,HQ99,HQ912", Scalar("select XLXSJGB_JGCIDS from XLXSJGB where XLXSJGB_JGBID = 'HQHOLD'"));
            }
            finally { Scalar(ReplacedTables); }
        }

        [Fact]
        public void PriceTableDerivedInPlaceOfAnotherLeavesLongerIdsInTheIdLists()
        {
            Scalar(ReplacedTablesMade);
            try
            {
                SiteFixture.Response card = site.Get("JGBPZ_HQFZJGBInfo.aspx?p.JGBID=HQ12&p.JGBMC=%E6%97%A7%E8%A1%A8&p.MXBH=JGB&p.TJYS=1&p.JGBPZDH=HQPZ&p.CLHQZH=G1&p.CPMLID=HM&p.CPMLLX=N&p.btnRefresh1CID=x");
                card = Typed(card, "txtJGBMC", "派生表");
                card = site.PostBack(card, "ctl00$MasterLargeToolbar$btnQR");
                card.Body = card.Body.Replace("</form>", "<input type=\"hidden\" name=\"__CONFIRM_IsQD\" value=\"Y\"></form>");
                Assert.Contains("完成替换", Messages(site.PostBack(card, "ctl00$MasterLargeToolbar$btnQR")));
                // The derived table's id is made by the page, so it is read back by its name
                // before the id list is checked.
                string derived = Scalar("select XLXSJGB_JGBID from XLXSJGB where XLXSJGB_JGBMC = '派生表'");
                Assert.Equal("HQ123," + derived + "," + derived + ",HQ912", Scalar("select XLXSJGB_JGCIDS from XLXSJGB where XLXSJGB_JGBID = 'HQHOLD'"));
            }
            finally { Scalar(ReplacedTables); }
        }

        [Fact]
        public void PriceListConfigurationWhoseRuleChangesDropsTheOldCodesRows()
        {
            // JGB1PJ (tests/data/price.sql), no price table derived yet, saved with rule 2: its code becomes JGB2PJ.
            const string clear = "delete from XLXSJGBPZCLHQFD where XLXSJGBPZCLHQFD_JGBPZDH = 'JGB1PJ';"
                + "delete from XLXSJGBPZJGB where XLXSJGBPZJGB_JGBPZDH = 'JGB1PJ';"
                + "update XLXSJGBPZ set XLXSJGBPZ_JGBPZDH = 'JGB1PJ', XLXSJGBPZ_TJYS = '1' where XLXSJGBPZ_JGBPZDH = 'JGB2PJ'";
            // The old code JGB1PJ gets one row in each of the two tables, so the save must drop
            // them. The clear statement also moves the configuration back to JGB1PJ with rule '1'.
            Scalar(clear + ";insert into XLXSJGBPZCLHQFD values ('PJCU', '01', 'G1', 'JGB1PJ');"
                + "insert into XLXSJGBPZJGB (XLXSJGBPZJGB_JGBPZDH, XLXSJGBPZJGB_CLHQZH, XLXSJGBPZJGB_JGBID) values ('JGB1PJ', 'G1', ' ')");
            try
            {
                SiteFixture.Response card = site.Get("PriceListConfigPage.aspx?p.XLXSJGBPZ_JGBPZDH=JGB1PJ&_action=E&UMID=100860036");
                Assert.Contains("保存成功", Messages(site.PostBack(Typed(card, "PricingRule", "2"), "ctl00$btnStdSave")));
                // "1|0|0" means the configuration now lives under JGB2PJ and neither table keeps a
                // row under JGB1PJ.
                Assert.Equal("1|0|0", Scalar("select (select count(*) from XLXSJGBPZ where XLXSJGBPZ_JGBPZDH = 'JGB2PJ')||'|'||"
                    + "(select count(*) from XLXSJGBPZCLHQFD where XLXSJGBPZCLHQFD_JGBPZDH = 'JGB1PJ')||'|'||(select count(*) from XLXSJGBPZJGB where XLXSJGBPZJGB_JGBPZDH = 'JGB1PJ')"));
            }
            finally { Scalar(clear); }
        }
    }
}
