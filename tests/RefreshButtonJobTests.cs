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

        [Fact]
        public void OnlyTheToolbarsRefreshShowsAndTheHiddenOneReloads()
        {
            // Each case holds the list URL, the id of the list's own refresh button and a text the
            // reloaded list must show. An empty text passes always, so those cases check only that
            // the toolbar's refresh is still drawn after the reload.
            foreach (string[] c in new[]
            {
                new[] { "TZYZBJEList.aspx?p.JGBID=E0000001&UMID=100860086", "btnRefresh1", "TZB-YJV" },
                new[] { "XLBJD_WBBJDNRList.aspx?p.WBBJDID=OPWB2&p.SELBJDID=OPBJD00001&UMID=100860043", "btnRefresh", "88.8" },
                new[] { "CLYLZD_CBZSList.aspx?UMID=100860064", "btnRefreshCost", "" },
                new[] { "WJGLList.aspx?p.BJDID=DDBJD00001", "btnRefresh", "" },
                new[] { "BJPF_FDList.aspx", "btnRefresh", "" },
                new[] { "BJPF_ZPList.aspx", "btnRefresh", "" },
                new[] { "JGBMLList.aspx", "btnRefresh", "" },
                new[] { "XLJGB_BJZSDCList.aspx", "btnRefresh", "" },
            })
            {
                SiteFixture.Response list = site.Get(c[0]);
                Assert.Contains("id=\"ctl00_btnStdRefresh\"", list.Body);
                // The list's own button must be drawn hidden. If its input tag isn't found, the
                // match is empty and this assertion fails.
                Assert.Contains("display:none", Regex.Match(list.Body, "<input[^>]*id=\"ctl00_MasterLargeToolbar_" + c[1] + "\"[^>]*>").Value);
                // The hidden button is posted as the event target, just as a dialog's close clicks
                // it.
                SiteFixture.Response reloaded = site.PostBack(list, "ctl00$MasterLargeToolbar$" + c[1]);
                Assert.Contains("id=\"ctl00_btnStdRefresh\"", reloaded.Body);
                // A value known from the list's records shows that the reload drew the data again.
                Assert.Contains(c[2], reloaded.Body);
            }
        }

        [Fact]
        public void TheBatchDialogIsHeadedForEveryRuleOpeningIt()
        {
            foreach (string page in new[] { "CLQDYZList.aspx?p.JGBID=10000001&UMID=100860017#BatchSetButton",
                "TZYZJJ4List.aspx?p.JGBID=40000001&UMID=100860047#BatchSetButton", "TZYZJJ9List.aspx?p.JGBID=90000001&UMID=100860160#btnPLSZ",
                "TZYZBJ7List.aspx?p.JGBID=70000001&UMID=100860031#BatchSetButton" })
            {
                // The part after # names the toolbar button that opens the dialog; the pair is
                // split, so # never reaches the site.
                string[] p = page.Split('#');
                // The list is fetched, its batch button posted, and the page the response opens is
                // fetched.
                SiteFixture.Response dialog = site.Get(Opened(site.PostBack(site.Get(p[0]), "ctl00$MasterLargeToolbar$" + p[1])));
                Assert.Matches("<title>\\s*批量设置\\s*</title>", dialog.Body);
                // The dialog must also not contain the string 按型号规格电压等级标准调.
                Assert.DoesNotContain("按型号规格电压等级标准调", dialog.Body);
            }
        }
    }
}
