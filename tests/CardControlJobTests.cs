// Jobs that count on how the stand-in's cards fill and empty their combos: a factor's rule changed on
// its card makes a table of the new kind, a new rule-3 record keeps the model chosen.
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class CardControlJobTests
    {
        private readonly SiteFixture site;

        public CardControlJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void FactorRuleChangedOnItsCardGetsATableOfTheNewKind()
        {
            // BJ17 (rule G, tests/data/tzyzbj.sql) goes to rule H while there is no table of rule H.
            string factor = Scalar("select row_to_json(x) from xlxstzyz x where xlxstzyz_mxbh='BJD' and xlxstzyz_yzid='BJ17'");
            string table = Scalar("select row_to_json(x) from xlxsjgb x where xlxsjgb_jgbid='H0000001' and xlxsjgb_mxbh='BJD'");
            Scalar("delete from xlxsjgb where xlxsjgb_jgbid='H0000001' and xlxsjgb_mxbh='BJD'");
            try
            {
                SiteFixture.Response card = site.Get("TZYZBJInfo.aspx?p.XLXSTZYZ_MXBH=BJD&p.XLXSTZYZ_YZID=BJ17&UMID=100860005&_action=Edit");
                card = site.PostBack(Typed(card, "cbxTJYS", "H"), "ctl00$MasterCenter$cbxTJYS");
                Assert.Contains("保存成功", Messages(site.PostBack(card, "ctl00$btnStdSave")));
                Assert.Equal("H|H0000001|H", Scalar("select xlxstzyz_tjys||'|'||xlxstzyz_jgbid||'|'||(select xlxsjgb_tjys from xlxsjgb where xlxsjgb_jgbid=xlxstzyz_jgbid and xlxsjgb_mxbh='BJD')"
                    + " from xlxstzyz where xlxstzyz_mxbh='BJD' and xlxstzyz_yzid='BJ17'"));
            }
            finally
            {
                Scalar("delete from xlxstzyz where xlxstzyz_mxbh='BJD' and xlxstzyz_yzid='BJ17'; insert into xlxstzyz select * from json_populate_record(null::xlxstzyz, '" + factor.Replace("'", "''") + "');"
                    + " delete from xlxsjgb where xlxsjgb_jgbid='H0000001' and xlxsjgb_mxbh='BJD'; insert into xlxsjgb select * from json_populate_record(null::xlxsjgb, '" + table.Replace("'", "''") + "')");
            }
        }

        [Fact]
        public void NewRuleThreeRecordKeepsItsModel()
        {
            // The card lists the models of the conductor material it shows first (TCU).
            SiteFixture.Response card = site.Get("TZYZJJ3Info.aspx?p.XLXSJGBYZZ3_JGBID=30000001&p.TJYZList=JZ03|测试&_action=ADD&UMID=100860026");
            card = Typed(Typed(Typed(card, "ModelComboBox", "CC-YJV"), "CoreSectionBox", "150"), "PriceAdjustBox3", "2.5");
            Assert.Contains("保存成功", Messages(site.PostBack(card, "ctl00$btnStdSave")));
            Assert.Equal("TCU|CC-YJV|2.5000", Scalar("select xlxsjgbyzz3_dtclid||'|'||xlxsjgbyzz3_xlxhid||'|'||xlxsjgbyzz3_yzz from xlxsjgbyzz3"
                + " where xlxsjgbyzz3_jgbid='30000001' and xlxsjgbyzz3_zxjm=150 and xlxsjgbyzz3_yzid='JZ03'"));
        }
    }
}
