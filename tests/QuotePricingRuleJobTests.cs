// Pricing jobs of quotes and price tables through the site (tests/data/quotepricingrule.sql records): a quote's
// rule values of factors BJ11-BJ20 kept when its usage unit changes, 材料同步 taking the band of a spec's main
// core section, and quote lines pasted by 按复制内容导入 taking the configured standard and a price.
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using BraraRia.N_MISPRO.Data;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class QuotePricingRuleJobTests
    {
        private readonly SiteFixture site;
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");

        public QuotePricingRuleJobTests(SiteFixture site) { this.site = site; }

        private string Scalar(string sql) { return Convert.ToString(db.ExecScalar(new SqlBuilder(db) { Text = sql })); }

        private static SiteFixture.Response Yes(SiteFixture.Response page, string key)
        {
            return new SiteFixture.Response { Status = page.Status, Url = page.Url, Body = page.Body.Replace("</form>", "<input type=\"hidden\" name=\"__CONFIRM_" + key + "\" value=\"Y\"></form>") };
        }

        [Fact]
        public void UsageUnitChangeKeepsTheLinesRuleValuesOfFactorsElevenToTwenty()
        {
            SiteFixture.Response card = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=QRBJD0013&UMID=100860000&_action=Edit");
            card = site.PostBack(Typed(card, "cbxSYDWID", "02"), "ctl00$MasterCenter$cbxSYDWID");
            SiteFixture.Response saved = site.PostBack(card, "ctl00$btnStdSave");
            Assert.True(saved.Body.Contains("保存成功"), Regex.Match(saved.Body, "alert\\([^)]*\\)|Exception[^<]{0,300}").Value);
            // Unit 02's rule B value 3 beside the line's own rule E value 10: 10 metres at 80 + 3 + 10.
            Assert.Equal("3.00|10.00|930.00", Scalar("select round(XLXSBJDYZZ0_YZZ12,2)||'|'||round(XLXSBJDYZZ0_YZZ15,2)||'|'||round(XLXSBJDMX_BJJE,2) from XLXSBJDMX"
                + " join XLXSBJDYZZ0 on XLXSBJDYZZ0_BJDID=XLXSBJDMX_BJDID and XLXSBJDYZZ0_XH=XLXSBJDMX_XH where XLXSBJDMX_BJDID='QRBJD0013'"));
        }

        [Fact]
        public void MaterialSyncGivesTheLineTheBandOfItsSpecsMainCoreSection()
        {
            SiteFixture.Response list = site.Get("XLJGB_JGBMXList.aspx?p.JGBID=91260012&p.MXBH=JGB&UMID=100860077");
            site.PostBack(Yes(list, "IsQD"), "ctl00$MasterLargeToolbar$btnCLJJ", "menu:1");
            // The sync runs in the background: wait for its state S (done) or F (failed).
            string state = "";
            for (int i = 0; i < 120 && state != "S" && state != "F"; i++)
            {
                Thread.Sleep(500);
                state = Scalar("select trim(XLXSJGB_TJZT) from XLXSJGB where XLXSJGB_JGBID='91260012'");
            }
            Assert.Equal("S", state);
            // 3×120 has the main core section 120: the band from 101 up (5.5), not 0-100 (4.8).
            Assert.Equal("5.50", Scalar("select round(XLXSJGBYZZ0_YZZ04,2) from XLXSJGBYZZ0 where XLXSJGBYZZ0_JGBID='91260012' and XLXSJGBYZZ0_XH=1"));
        }

        [Fact]
        public void PastedProductsTakeTheConfiguredStandardAndThePriceTablesPrice()
        {
            SiteFixture.Response page = site.Get("XLXSBJ_AFZNRDR.aspx?p.BJDID=QRBJD0018&p.BJFLID=QT01&p.BJU003=Km&p.BJU002=5&p.BJU018=N&UMID=100860125");
            page = Typed(page, "hdnTableData", "[{\"ModelId\":\"YJV\",\"SpecId\":\"3×120\",\"PriceLevelId\":\"0.6/1kV\",\"QuoteQuantity\":\"15\"}]");
            SiteFixture.Response done = site.PostBack(page, "btnSubmit");
            Assert.Contains("成功写入 1 条报价单数据", done.Body);
            // Standard GB (the quote configuration's default), priced at the price table's 80 a metre: 80000 a Km, 15 Km.
            Assert.Equal("GB|80000.00|1200000.00", Scalar("select trim(XLXSBJDMX_XLBZID)||'|'||round(XLXSBJDMX_CPBJ,2)||'|'||round(XLXSBJDMX_BJJE,2) from XLXSBJDMX where XLXSBJDMX_BJDID='QRBJD0018'"));
        }

        [Fact]
        public void RuleJRowOfAQuoteMaterialIsListedAndDeletedByItsType()
        {
            // Rule J (factor BJ20 of price table J0000001, tests/data/tzyzbj.sql): a 报价材料 row saved on its card.
            const string clear = "delete from XLXSBJDYZZJ where XLXSBJDYZZJ_JGBID='J0000001' and XLXSBJDYZZJ_TZLX='报价材料'";
            Scalar(clear);
            try
            {
                SiteFixture.Response card = site.Get("TZYZBJJInfo.aspx?p.XLXSBJDYZZJ_JGBID=J0000001&p.TJYZList=BJ20%7C&p.FirstYZID=BJ20&_action=Add&UMID=100860150");
                card = site.PostBack(Typed(card, "cbxTZLX", "报价材料"), "ctl00$MasterCenter$cbxTZLX");
                Assert.Contains("保存成功", Messages(site.PostBack(Typed(Typed(card, "cbxTZ", "N-2"), "txtTJYZ20", "7.5"), "ctl00$btnStdSave")));
                SiteFixture.Response query = site.PostBack(site.Get("TZYZBJJList.aspx?UMID=100860150"), "ctl00$btnStdQuery");
                SiteFixture.Response list = site.PostBack(Typed(query, "cbxTZLX", "报价材料"), "ctl00$btnStdQuery");
                MatchCollection rows = Regex.Matches(list.Body, "data-keys=\"([^\"]*)\"");
                Assert.True(rows.Count == 1 && rows[0].Groups[1].Value.Contains("N-2") && list.Body.Contains("7.50"), list.Url);
                site.PostBack(Typed(list, "__LISTSEL", "0"), "ctl00$btnStdDelete");
                Assert.Equal("0", Scalar("select count(*) from XLXSBJDYZZJ where XLXSBJDYZZJ_JGBID='J0000001' and XLXSBJDYZZJ_TZLX='报价材料'"));
            }
            finally { Scalar(clear); }
        }
    }
}
