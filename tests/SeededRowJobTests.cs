// Jobs that rest on rows the seed gives and a user edits but never makes, with the values their cards save
// (records of tests/data/zseededrow.sql, loaded after tzyzbj.sql, which clears the rule A values): the freight band's reel diameters, the factor 辐照费's price type and
// the copper quote material's base flag.
using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class SeededRowJobTests
    {
        private readonly SiteFixture site;

        public SeededRowJobTests(SiteFixture site) { this.site = site; }

        // A reel size chosen on a quote line's reel list takes the freight ratio of the region's band of the
        // reel's material (the seed's band 01, every diameter of 铁木盘).
        [Fact]
        public void ReelSizeTakesTheRatioOfTheSeededBand()
        {
            SiteFixture.Response page = site.Get("BJYF_YJZPList.aspx?p.XLXSBJDMX_BJDID=SRBJD0001&p.XLXSBJDMX_XH=1&p.XZQHID=110000");
            string size = Regex.Match(page.Body, "<select name=\"([^\"]*QueryGrid\\$v0_\\d+)\"[^>]*>(?:(?!</select>).)*1600×800×900", RegexOptions.Singleline).Groups[1].Value;
            Assert.True(size.Length > 0, "no reel size of 铁木盘 offered");
            site.PostBack(Typed(page, size, "1600×800×900"), "ctl00$MasterLargeToolbar$btnRefresh");
            Assert.Equal("1600.00|0.0500", Scalar("select round(XLXSBJDMXZP_PJWJ,2)||'|'||XLXSBJDMXZP_YSFL from XLXSBJDMXZP where XLXSBJDMXZP_BJDID='SRBJD0001' and XLXSBJDMXZP_ZPXH=1"));
        }

        // A line pasted into a quote of a category with the seed's 辐照费 (BJ11) is priced with its rule value.
        [Fact]
        public void PastedLineIsPricedWithTheSeededFactor()
        {
            Match insert = Regex.Match(File.ReadAllText(Path.Combine(Root, "db", "seed.sql")), "(insert into xlxstzyz \\([^)]*\\) values)[^;]*?(\\('BJD', 'BJ11'[^)]*\\))");
            Assert.True(insert.Success, "the seed has no factor BJ11");
            string kept = Scalar("select row_to_json(x) from xlxstzyz x where xlxstzyz_mxbh='BJD' and xlxstzyz_yzid='BJ11'");
            Scalar("delete from xlxstzyz where xlxstzyz_mxbh='BJD' and xlxstzyz_yzid='BJ11'; " + insert.Groups[1].Value + " " + insert.Groups[2].Value);
            try
            {
                SiteFixture.Response paste = site.Get(Opened(site.PostBack(site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=SRBJD0002&UMID=100860000&_action=View"), "ctl00$MasterLargeToolbar$btnMXOper", "menu:FZDR")));
                string rows = "[{\"0\":\"序号\",\"1\":\"型号\",\"2\":\"规格\",\"3\":\"标准\",\"4\":\"电压等级\",\"5\":\"计量单位\",\"6\":\"报价数量\",\"7\":\"报价\"},"
                    + "{\"序号\":\"1\",\"型号\":\"SRYJV\",\"规格\":\"3*120\",\"标准\":\"GB\",\"电压等级\":\"0.6/1kV\",\"计量单位\":\"Km\",\"报价数量\":\"2\",\"报价\":\"\"}]";
                site.PostBack(Typed(paste, "txttabledata", rows), "ctl00$MasterLargeToolbar$SubmitButton");
                // 80000 a Km and 辐照费 12.5: 80012.5, 2 Km 160025.
                Assert.Equal("80000.00|80012.50|160025.00", Scalar("select round(XLXSBJDMX_JGBBJ,2)||'|'||round(XLXSBJDMX_CPBJ,2)||'|'||round(XLXSBJDMX_BJJE,2) from XLXSBJDMX where XLXSBJDMX_BJDID='SRBJD0002'"));
            }
            finally
            {
                Scalar("delete from XLXSBJDMX where XLXSBJDMX_BJDID='SRBJD0002'; delete from XLXSBJDYZZ0 where XLXSBJDYZZ0_BJDID='SRBJD0002'; delete from xlxstzyz where xlxstzyz_mxbh='BJD' and xlxstzyz_yzid='BJ11';"
                    + " insert into xlxstzyz select * from json_populate_record(null::xlxstzyz, '" + kept.Replace("'", "''") + "')");
            }
        }

        // The quote category card offers the seed's copper as a 重量关注材料 and saves it.
        [Fact]
        public void CategoryCardTakesTheSeededCopperAsWeightMaterial()
        {
            Scalar("delete from XLXSBJFL where XLXSBJFL_BJFLID='SRF02'");
            try
            {
                SiteFixture.Response card = site.Get("BJFLInfo.aspx?_action=Add&UMID=100860023");
                card = Typed(Typed(Typed(Typed(Typed(card, "txtBJFLID", "SRF02"), "txtBJFLMC", "重量关注报价"), "txtXSXH", "78"), "cbxJGBTJYSS", "1"), "cbxZLGZCLS", "CU");
                Assert.Contains("保存成功", Messages(site.PostBack(card, "ctl00$btnStdSave")));
                Assert.Equal("CU", Scalar("select XLXSBJFL_ZLGZCLS from XLXSBJFL where XLXSBJFL_BJFLID='SRF02'"));
            }
            finally { Scalar("delete from XLXSBJFL where XLXSBJFL_BJFLID='SRF02'"); }
        }
    }
}
