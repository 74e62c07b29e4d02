// A control the code disables cannot be changed: it is drawn disabled, and the value the code set
// is the one saved. A lock the code set for one state is lifted in the next (新增 after editing),
// and with the rule it follows on the open card.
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

        [Fact]
        public void UsageCardsNewRecordPicksItsTableAfterALockedOne()
        {
            // SA-YJV22 3×95 (tests/data/cardsa.sql) has quantities, so editing it locks its table; 新增 on
            // the same card then picks the new record's own.
            const string P = "ctl00$MasterCenter$", Row = "XLXSCLQD_XLXHID = 'SA-YJV22' and XLXSCLQD_XLGGID = '3×185'";
            try
            {
                SiteFixture.Response card = site.Get("CLYLInfo.aspx?p.XLXSCLQD_XLXHID=SA-YJV22&p.XLXSCLQD_XLGGID=" + System.Uri.EscapeDataString("3×95")
                    + "&p.XLXSCLQD_XLBZID=GB&p.XLXSCLQD_DYDJID=0.6%2f1kV&_action=Edit&UMID=100860014");
                Assert.Matches("<select[^>]*name=\"ctl00\\$MasterCenter\\$cbxJGCZB\"[^>]*\\sdisabled=", card.Body);
                card = site.PostBack(Typed(site.PostBack(card, "ctl00$btnStdNew"), P + "cbxXLXHID", "SA-YJV22"), P + "cbxXLXHID");
                foreach (string[] f in new[] { new[] { "txtXLGGID", "3×185" }, new[] { "cbxXLBZID", "GB" }, new[] { "cbxDYDJID", "0.6/1kV" }, new[] { "cbxJGCZB", "MTJG01|1" } })
                    card = Typed(card, P + f[0], f[1]);
                Assert.Contains("保存成功", Messages(site.PostBack(site.PostBack(card, P + "cbxJGCZB"), "ctl00$btnStdSave")));
                Assert.Equal("MTJG01", Scalar("select XLXSCLQD_JGCZBID from XLXSCLQD where " + Row));
            }
            finally
            {
                foreach (string t in new[] { "WFLOG", "WFWORK", "WFINST" })
                    Scalar("delete from " + t + " where " + t + "_WFID = 'XLXSBJCLYL' and " + t + "_WFINST in (select XLXSCLQD_WFINST from XLXSCLQD where " + Row + ")");
                Scalar("delete from XLXSCLQD where " + Row);
            }
        }

        [Fact]
        public void NewQuoteTakesItsTaxFlagAfterAnEditedOne()
        {
            // The quote card locks 含税 while a quote is edited; a new quote on the same card sets it.
            SiteFixture.Response card = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=DDBJD00001&_action=Edit&UMID=100860000");
            Assert.Matches("<input[^>]*name=\"ctl00\\$MasterCenter\\$TaxInclusiveCheck\"[^>]*\\sdisabled=", card.Body);
            Assert.DoesNotMatch("<input[^>]*name=\"ctl00\\$MasterCenter\\$TaxInclusiveCheck\"[^>]*\\sdisabled=", site.PostBack(card, "ctl00$btnStdNew").Body);
        }

        [Fact]
        public void FactorCardsDefaultFactorFollowsTheRuleChosen()
        {
            // JZ03 (rule 3, tests/data/tzyzjj.sql) has no default factor; rule 4 takes one of the BJD factors of rule 7 (BJ08).
            const string P = "ctl00$MasterCenter$";
            string factor = Scalar("select row_to_json(x) from xlxstzyz x where xlxstzyz_mxbh='JZJ' and xlxstzyz_yzid='JZ03'");
            try
            {
                SiteFixture.Response card = site.Get("TZYZJJInfo.aspx?p.XLXSTZYZ_MXBH=JZJ&p.XLXSTZYZ_YZID=JZ03&UMID=100860004&_action=Edit");
                card = Typed(site.PostBack(Typed(card, P + "AdjustFactorTypeBox", "4"), P + "AdjustFactorTypeBox"), P + "DefaultFactorBox", "BJ08");
                Assert.Contains("保存成功", Messages(site.PostBack(card, "ctl00$btnStdSave")));
                Assert.Equal("4 BJ08", Scalar("select xlxstzyz_tjys||' '||xlxstzyz_mrtbyz from xlxstzyz where xlxstzyz_mxbh='JZJ' and xlxstzyz_yzid='JZ03'"));
            }
            finally
            {
                Scalar("delete from xlxstzyz where xlxstzyz_mxbh='JZJ' and xlxstzyz_yzid='JZ03'; insert into xlxstzyz select * from json_populate_record(null::xlxstzyz, '" + factor.Replace("'", "''") + "')");
            }
        }
    }
}
