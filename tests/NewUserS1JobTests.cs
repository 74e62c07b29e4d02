// Jobs of modules 1..33 a new user found failing, each through the program's own pages.
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class NewUserS1JobTests
    {
        private readonly SiteFixture site;

        public NewUserS1JobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void QuoteListAttachmentsAskForARowThenOpenTheRowsFiles()
        {
            SiteFixture.Response list = site.Get("XLBJDList.aspx?UMID=100860000");
            Assert.Contains("请先选择一条记录", Messages(site.PostBack(list, "ctl00$btnStdAttach")));
            Assert.Contains("AttachList.aspx", Opened(site.PostBack(Typed(list, "__LISTSEL", "0"), "ctl00$btnStdAttach")));
        }
    }
}
