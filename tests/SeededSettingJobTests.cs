// Jobs that rest on the seed's settings and reels, run through the program's pages and
// services (contract HTT01 of tests/data/contract.sql).
using System;
using System.IO;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class SeededSettingJobTests
    {
        private readonly SiteFixture site;

        public SeededSettingJobTests(SiteFixture site) { this.site = site; }

        // The contract-to-quote service (100860087) quotes in the category its row of the configuration
        // list (销售报价业务配置) names; that list makes no row, the seed gives it one to set.
        [Fact]
        public void ContractQuoteServiceQuotesInTheCategorySetOnItsConfiguration()
        {
            const string clear = "delete from XLXSBJDMX where XLXSBJDMX_YWLX = 'HT' and XLXSBJDMX_YWDH = 'HTT01'; delete from XLXSBJD where XLXSBJD_YWLX = 'HT' and XLXSBJD_YWDH = 'HTT01'";
            Scalar(clear);
            try
            {
                SiteFixture.Response card = site.Get("XSBJYWPZInfo.aspx?p.XLXSBJPZ_MDID=100860087&_action=Edit&UMID=100860062");
                Assert.Contains("保存成功", Messages(site.PostBack(Typed(card, "cbxBJFLIDS", "QT01"), "ctl00$btnStdSave")));
                JToken r = site.Call(100860087, "CreateXLXSBJD", "{\"sJJDID\":\"HTT01\",\"sRQ\":\"2026-12-14\",\"fTJ\":72000,\"fLJ\":20000,\"sUserID\":\"ADMIN\"}");
                Assert.True((bool)r["Success"], r.ToString());
                Assert.Equal("QT01 YJV 1000", Scalar("select XLXSBJD_BJFLID||' '||XLXSBJDMX_XLXHID||' '||XLXSBJDMX_BJSL::float8 from XLXSBJD join XLXSBJDMX on XLXSBJDMX_BJDID = XLXSBJD_BJDID"
                    + " where XLXSBJD_YWLX = 'HT' and XLXSBJD_YWDH = 'HTT01'"));
            }
            finally { Scalar(clear + "; update XLXSBJPZ set XLXSBJPZ_BJFLIDS = null where XLXSBJPZ_MDID = 100860087"); }
        }

        // The reel fee by product diameter (100860162) names its reel by item: the seeded reels carry one.
        [Fact]
        public void ReelFeeByDiameterSavesTheReelItChose()
        {
            const string clear = "delete from XLXSBJPJWJSLQJ where XLXSBJPJWJSLQJ_CPWJXX = 31 and XLXSBJPJWJSLQJ_CPWJSX = 47";
            Scalar(clear);
            try
            {
                SiteFixture.Response card = site.Get("TZYZBJ_ACPWJBJSLTPFInfo.aspx?_action=Add&UMID=100860162");
                card = Typed(Typed(Typed(Typed(card, "OuterDiameterMin", "31"), "OuterDiameterMax", "47"), "QuantityMax", "5000"), "ReelMaterialSelect", "PJ1600");
                Assert.Contains("保存成功", Messages(site.PostBack(card, "ctl00$btnStdSave")));
                Assert.Equal("PJ1600", Scalar("select XLXSBJPJWJSLQJ_PJWLID from XLXSBJPJWJSLQJ where XLXSBJPJWJSLQJ_CPWJXX = 31 and XLXSBJPJWJSLQJ_CPWJSX = 47"));
                Assert.Contains("PJ1600|铁木盘1600", site.Get("TZYZBJ_ACPWJBJSLTPFList.aspx?UMID=100860162&Condition=").Body);
            }
            finally { Scalar(clear); }
        }

        // The quote card's 报价 menu offers a category's factors and their 报价单因子值 导出/导入 with the
        // 调价模块 the seed gives them (the tests' data give the factors of quote GEBJD0001's category QA01 the card's save).
        [Fact]
        public void QuoteMenuOffersTheFactorsAsSeeded()
        {
            string seed = Regex.Match(File.ReadAllText(Path.Combine(Root, "db", "seed.sql")), "insert into xlxstzyz [^;]*'BJ12'[^;]*;").Value;
            Scalar("create temp table xlxstzyz (like public.xlxstzyz); " + seed + " update public.xlxstzyz p set xlxstzyz_tjmdid = s.xlxstzyz_tjmdid"
                + " from xlxstzyz s where s.xlxstzyz_mxbh = 'BJD' and p.xlxstzyz_mxbh = 'BJD' and s.xlxstzyz_yzid = p.xlxstzyz_yzid and p.xlxstzyz_yzid in ('BJ05', 'BJ09', 'BJ12')");
            try
            {
                SiteFixture.Response card = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=GEBJD0001&UMID=100860000&_action=View");
                string menu = Regex.Match(site.PostBack(card, "ctl00$MasterLargeToolbar$btnBJ", "dropdown").Body, "btnBJ_menu.*?</select>", RegexOptions.Singleline).Value;
                foreach (string item in new[] { "Root|BJ05", "Root|BJ09", "Root|BJ12", "BJDYZZ-DC", "BJDYZZ-DR" }) Assert.Contains("value=\"" + item + "\"", menu);
            }
            finally { Scalar("update xlxstzyz set xlxstzyz_tjmdid = '0' where xlxstzyz_mxbh = 'BJD' and xlxstzyz_yzid in ('BJ05', 'BJ09', 'BJ12')"); }
        }
    }
}
