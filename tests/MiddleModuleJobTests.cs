// Jobs of the middle modules of the menu as a user does them through the site.
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class MiddleModuleJobTests
    {
        private readonly SiteFixture site;

        public MiddleModuleJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void NewQuoteCategorySavedTwiceIsUpdated()
        {
            const string clear = "delete from XLXSBJFL where XLXSBJFL_BJFLID = 'ZW01'";
            Scalar(clear);
            try
            {
                SiteFixture.Response card = site.Get("BJFLInfo.aspx?_action=Add&UMID=100860023");
                card = Typed(Typed(Typed(Typed(card, "txtBJFLID", "ZW01"), "txtBJFLMC", "试分类甲"), "cbxJGBTJYSS", "1"), "cbxJGBIDS", "CUR");
                SiteFixture.Response saved = site.PostBack(card, "ctl00$btnStdSave");
                Assert.Contains("保存成功", saved.Body);
                // The card keeps the saved code as the record's own: a second save updates it.
                saved = site.PostBack(Typed(saved, "txtBJFLMC", "试分类乙"), "ctl00$btnStdSave");
                Assert.DoesNotContain("已经存在", saved.Body);
                Assert.Equal("试分类乙", Scalar("select XLXSBJFL_BJFLMC from XLXSBJFL where XLXSBJFL_BJFLID = 'ZW01'"));
            }
            finally { Scalar(clear); }
        }

        [Fact]
        public void QuoteComparisonQueriedWithoutAMainQuoteAsksForOne()
        {
            // The query form returns to the list with its conditions; no main quote is chosen yet.
            SiteFixture.Response list = site.Get("XLBJDDBList.aspx?Condition=");
            Assert.Equal(200, list.Status);
            Assert.Contains("请选择主报价单后再查询", Regex.Unescape(WebUtility.HtmlDecode(list.Body)));
        }
    }
}
