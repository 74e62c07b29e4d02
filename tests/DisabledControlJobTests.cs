// A control the code disables cannot be changed: it is drawn disabled, and the value the code set
// is the one saved.
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class DisabledControlJobTests
    {
        private readonly SiteFixture site;

        public DisabledControlJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void FactorCardKeepsTheTypeOfAFactorInUse()
        {
            // BJ11 (type 1) is taken by category DCF01 (tests/data/disabledcombo.sql): its card locks the type.
            string factor = Scalar("select row_to_json(x) from xlxstzyz x where xlxstzyz_mxbh='BJD' and xlxstzyz_yzid='BJ11'");
            try
            {
                SiteFixture.Response card = site.Get("TZYZBJInfo.aspx?p.XLXSTZYZ_MXBH=BJD&p.XLXSTZYZ_YZID=BJ11&UMID=100860005&_action=Edit");
                foreach (string combo in new[] { "cbxMXBH", "cbxTYZZFS", "cbxTJLX" })
                    Assert.Matches("<select[^>]*name=\"ctl00\\$MasterCenter\\$" + combo + "\"[^>]*\\sdisabled=", card.Body);
                Assert.Contains("保存成功", Messages(site.PostBack(Typed(card, "cbxTJLX", "2"), "ctl00$btnStdSave")));
                Assert.Equal("1", Scalar("select xlxstzyz_tjlx from xlxstzyz where xlxstzyz_mxbh='BJD' and xlxstzyz_yzid='BJ11'"));
            }
            finally
            {
                Scalar("delete from xlxstzyz where xlxstzyz_mxbh='BJD' and xlxstzyz_yzid='BJ11'; insert into xlxstzyz select * from json_populate_record(null::xlxstzyz, '" + factor.Replace("'", "''") + "')");
            }
        }
    }
}
