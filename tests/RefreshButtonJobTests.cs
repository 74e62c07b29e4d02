// A list's own 刷新 beside the toolbar's is drawn hidden (a postback target, as a dialog's close
// clicks it) and still reloads the list; the 批量设置 dialog several rules open is headed 批量设置.
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class RefreshButtonJobTests
    {
        private readonly SiteFixture site;

        public RefreshButtonJobTests(SiteFixture site) { this.site = site; }

        [Theory]
        [InlineData("TZYZBJEList.aspx?p.JGBID=E0000001&UMID=100860086", "btnRefresh1", "TZB-YJV")]
        [InlineData("XLBJD_WBBJDNRList.aspx?p.WBBJDID=OPWB2&p.SELBJDID=OPBJD00001&UMID=100860043", "btnRefresh", "88.8")]
        [InlineData("CLYLZD_CBZSList.aspx?UMID=100860064", "btnRefreshCost", "")]
        [InlineData("WJGLList.aspx?p.BJDID=DDBJD00001", "btnRefresh", "")]
        [InlineData("BJPF_FDList.aspx", "btnRefresh", "")]
        [InlineData("BJPF_ZPList.aspx", "btnRefresh", "")]
        [InlineData("JGBMLList.aspx", "btnRefresh", "")]
        [InlineData("XLJGB_BJZSDCList.aspx", "btnRefresh", "")]
        public void OnlyTheToolbarsRefreshShowsAndTheHiddenOneReloads(string page, string button, string row)
        {
            SiteFixture.Response list = site.Get(page);
            Assert.Contains("id=\"ctl00_btnStdRefresh\"", list.Body);
            Assert.Contains("display:none", Regex.Match(list.Body, "<input[^>]*id=\"ctl00_MasterLargeToolbar_" + button + "\"[^>]*>").Value);
            SiteFixture.Response reloaded = site.PostBack(list, "ctl00$MasterLargeToolbar$" + button);
            Assert.Contains("id=\"ctl00_btnStdRefresh\"", reloaded.Body);
            Assert.Contains(row, reloaded.Body);
        }

        [Theory]
        [InlineData("CLQDYZList.aspx?p.JGBID=10000001&UMID=100860017", "BatchSetButton")]
        [InlineData("TZYZJJ4List.aspx?p.JGBID=40000001&UMID=100860047", "BatchSetButton")]
        [InlineData("TZYZJJ9List.aspx?p.JGBID=90000001&UMID=100860160", "btnPLSZ")]
        [InlineData("TZYZBJ7List.aspx?p.JGBID=70000001&UMID=100860031", "BatchSetButton")]
        public void TheBatchDialogIsHeadedForEveryRuleOpeningIt(string page, string button)
        {
            SiteFixture.Response dialog = site.Get(Opened(site.PostBack(site.Get(page), "ctl00$MasterLargeToolbar$" + button)));
            Assert.Matches("<title>\\s*批量设置\\s*</title>", dialog.Body);
            Assert.DoesNotContain("按型号规格电压等级标准调", dialog.Body);
        }
    }
}
