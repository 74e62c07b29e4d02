// Pages written for the program's missing ones, run as a user would through the pages that open them.
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class WrittenPageJobTests
    {
        private readonly SiteFixture site;

        public WrittenPageJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void NewStandardColourIsKeptUnderItsMaintainer()
        {
            // StandardColorListPage's 新增 opens XSBJYWPZ_BZYSInfo; the list shows who kept the colour and when.
            Scalar("delete from xlxsbjbztxs where xlxsbjbztxs_xlbzid = 'JB'");
            SiteFixture.Response list = site.Get("StandardColorListPage.aspx");
            SiteFixture.Response card = site.Get(WebUtility.HtmlDecode(Regex.Match(list.Body, "name=\"__LISTNEWURL\"[^>]*value=\"([^\"]*)\"").Groups[1].Value));
            card = Typed(Typed(card, "ctl00$MasterCenter$cbxXLBZID", "JB"), "ctl00$MasterCenter$txtTXS", "#00FF00");
            Assert.Contains("保存成功", site.PostBack(card, "ctl00$btnStdSave").Body);
            Assert.Equal("#00FF00|ADMIN|1", Scalar("select xlxsbjbztxs_txs||'|'||xlxsbjbztxs_whrid||'|'||(xlxsbjbztxs_whsj > now() - interval '1 hour')::int"
                + " from xlxsbjbztxs where xlxsbjbztxs_xlbzid = 'JB' and xlxsbjbztxs_whr <> ''"));
        }
    }
}
