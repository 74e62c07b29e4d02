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

        [Fact]
        public void DefaultModelDefinitionIsSavedFromANewCard()
        {
            const string P = "ctl00$MasterCenter$", clear = "delete from XLXSBJCPMRBZDY where XLXSBJCPMRBZDY_XLXHID = 'MF-YJV'";
            Scalar(clear);
            try
            {
                SiteFixture.Response card = site.Get("XSBJYWPZ_MRXHDYInfo.aspx?_action=ADD&UMID=100860062");
                card = Typed(Typed(Typed(Typed(card, P + "cbxXLXHID", "MF-YJV"), P + "txtXLGGID", "3×95"), P + "cbxXLBZID", "GB"), P + "cbxDYDJID", "0.6/1kV");
                Assert.Contains("保存成功", Messages(site.PostBack(card, "ctl00$btnStdSave")));
                Assert.Equal("3×95 GB 0.6/1kV", Scalar("select XLXSBJCPMRBZDY_XLGGID||' '||XLXSBJCPMRBZDY_XLBZID||' '||XLXSBJCPMRBZDY_DYDJID from XLXSBJCPMRBZDY where XLXSBJCPMRBZDY_XLXHID = 'MF-YJV'"));
            }
            finally { Scalar(clear); }
        }
    }
}
