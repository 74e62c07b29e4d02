// Pricing jobs that rest on the seed's specs and reels (records of tests/data/seededprice.sql): 材料同步 reaching a
// price line of a seeded spec through the spec's history row, and the packing-method list pricing a line packed in
// the seeded reels' 铁木盘.
using System.Net;
using System.Threading;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class SeededPriceJobTests
    {
        private readonly SiteFixture site;

        public SeededPriceJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void MaterialSyncGivesALineOfASeededSpecTheBandOfItsSection()
        {
            SiteFixture.Response list = site.Get("XLJGB_JGBMXList.aspx?p.JGBID=91260041&p.MXBH=JGB&UMID=100860077");
            list = new SiteFixture.Response { Status = list.Status, Url = list.Url, Body = list.Body.Replace("</form>", "<input type=\"hidden\" name=\"__CONFIRM_IsQD\" value=\"Y\"></form>") };
            site.PostBack(list, "ctl00$MasterLargeToolbar$btnCLJJ", "menu:1");
            // The sync runs in the background: wait for its state S (done) or F (failed).
            string state = "";
            for (int i = 0; i < 120 && state != "S" && state != "F"; i++)
            {
                Thread.Sleep(500);
                state = Scalar("select trim(XLXSJGB_TJZT) from XLXSJGB where XLXSJGB_JGBID='91260041'");
            }
            Assert.Equal("S", state);
            // 3×70 has the main core section 70: the band 51-100 (3.5).
            Assert.Equal("3.50", Scalar("select round(XLXSJGBYZZ0_YZZ04,2) from XLXSJGBYZZ0 where XLXSJGBYZZ0_JGBID='91260041' and XLXSJGBYZZ0_XH=1"));
        }

        [Fact]
        public void PackagingListPricesALinePackedInTheSeededReels()
        {
            string list = WebUtility.HtmlDecode(site.Get("BJCPBZFSCDList.aspx?p.BJDID=SGBJD0001&UMID=100860124").Body);
            // The highest price in force of the 铁木盘 reels (900 and 1200).
            Assert.Contains("<td>铁木盘</td><td>1000</td><td>1200.0000</td>", list);
        }
    }
}
