// Jobs that count on the defaults of the quote calculation's scratch rows and on the program's fixed
// factors (records of tests/data/factorseed.sql): the 单表价 dialog's batch factor adjustment, the
// export of the products with no material price, and a seeded factor taking its rule on its card.
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// Runs jobs on quotes FSBJD0001 and FSBJD0002 through the site: Card opens a quote's card,
    /// Opened follows the dialog that a button opens, and Scalar checks the stored rows. The last
    /// fact swaps BJ20 for the row that db/seed.sql inserts. It keeps the old row as JSON and puts
    /// it back in finally, so the other facts keep seeing their own version.
    /// </summary>
    [Collection("Site")]
    public class FactorSeedJobTests
    {
        private readonly SiteFixture site;

        public FactorSeedJobTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// The View mode card, from which the toolbar buttons below are pressed.
        /// </summary>
        private static string Card(string bjdid)
        {
            return "XLBJDInfo.aspx?p.XLXSBJD_BJDID=" + bjdid + "&UMID=100860000&_action=View";
        }

        [Fact]
        public void BatchFactorAdjustmentPricesTheLines()
        {
            // btnCostCalc opens the 单表价 dialog, and btnPLTJ with menu:JZ01 then picks the factor
            // for the batch adjustment.
            SiteFixture.Response prices = site.Get(Opened(site.PostBack(site.Get(Card("FSBJD0001")), "ctl00$MasterLargeToolbar$btnCostCalc")));
            prices = site.PostBack(prices, "ctl00$MasterLargeToolbar$btnPLTJ", "menu:JZ01");
            // The factor dialog hands back factor|value and the owner's refresh runs the adjustment.
            SiteFixture.Response done = site.PostBack(Typed(prices, "txtPLSZYZList", "JZ01|500"), Regex.Match(prices.Body, "name=\"([^\"]*\\$btnRefresh2)\"").Groups[1].Value);
            Assert.DoesNotContain("批量调价失败", done.Body);
            // Base 100 plus 500 on the whole quote: 表价 and 报价 600, 100 metres 60000.
            Assert.Equal("600.00|600.00|60000.00|60000.00", Scalar("select round(XLXSBJDMX_JGBBJ,2)||'|'||round(XLXSBJDMX_CPBJ,2)||'|'||round(XLXSBJDMX_BJJE,2)||'|'||(select round(XLXSBJD_ZJE,2) from XLXSBJD where XLXSBJD_BJDID='FSBJD0001')"
                + " from XLXSBJDMX where XLXSBJDMX_BJDID='FSBJD0001'"));
        }

        [Fact]
        public void ProductWithNoPriceIsExported()
        {
            SiteFixture.Response paste = site.PostBack(site.Get(Card("FSBJD0002")), "ctl00$MasterLargeToolbar$btnMXOper", "menu:FZDR");
            paste = site.Get(Opened(paste));
            // The first object maps column numbers to headers, and the next one is the line keyed
            // by those headers, with an empty 报价.
            string rows = "[{\"0\":\"序号\",\"1\":\"型号\",\"2\":\"规格\",\"3\":\"标准\",\"4\":\"电压等级\",\"5\":\"计量单位\",\"6\":\"报价数量\",\"7\":\"报价\"},"
                + "{\"序号\":\"1\",\"型号\":\"VV\",\"规格\":\"4*50\",\"标准\":\"GB\",\"电压等级\":\"0.6/1kV\",\"计量单位\":\"米\",\"报价数量\":\"10\",\"报价\":\"\"}]";
            site.PostBack(Typed(paste, "txttabledata", rows), "ctl00$MasterLargeToolbar$SubmitButton");
            // With no price anywhere, the table price, material cost and quote all stay at 0.
            Assert.Equal("0.00|0.00|0.00", Scalar("select round(XLXSBJDMX_JGBBJ,2)||'|'||round(XLXSBJDMX_CLCB,2)||'|'||round(XLXSBJDMX_CPBJ,2) from XLXSBJDMX where XLXSBJDMX_BJDID='FSBJD0002'"));
            SiteFixture.Response exported = site.PostBack(site.Get(Card("FSBJD0002")), "ctl00$MasterLargeToolbar$btnCLCB", "menu:WLJCPBJ");
            // The TempFileName in the download link is URL-escaped; unescaping gives the file name
            // under site/work/temp.
            string file = Uri.UnescapeDataString(Regex.Match(exported.Body, "TempFileDownload.ashx\\?TempFileName=([^&']*)").Groups[1].Value);
            Assert.NotEqual("", file);
            string message;
            var sheet = BraraRia.N_MISPRO.Data.TExcelData.ReadExcel_NPOI(Path.Combine(Root, "site", "work", "temp", file), null, 0, true, out message).Tables[0];
            Assert.Equal(1, sheet.Rows.Count);
            // 4*50 was pasted but the export shows 4×50, so the spec is stored in its × form.
            Assert.Equal("VV|4×50", sheet.Rows[0]["型号"] + "|" + sheet.Rows[0]["规格"]);
        }

        [Fact]
        public void SeededFactorTakesItsRuleOnItsCard()
        {
            // The quote factor BJ20 as the seed gives it (tests/data gives it a rule of its own).
            string seed = File.ReadAllText(Path.Combine(Root, "db", "seed.sql"));
            // Group 1 is the insert's column list and group 2 the BJ20 values tuple; the lazy
            // [^;]*? keeps the match inside that one statement.
            Match insert = Regex.Match(seed, "(insert into xlxstzyz \\([^)]*\\) values)[^;]*?(\\('BJD', 'BJ20'[^)]*\\))");
            Assert.True(insert.Success, "the seed has no factor BJ20");
            // row_to_json keeps the current row whole, so finally can rebuild it with
            // json_populate_record.
            string kept = Scalar("select row_to_json(x) from xlxstzyz x where xlxstzyz_mxbh='BJD' and xlxstzyz_yzid='BJ20'");
            Scalar("delete from xlxstzyz where xlxstzyz_mxbh='BJD' and xlxstzyz_yzid='BJ20'; " + insert.Groups[1].Value + " " + insert.Groups[2].Value);
            try
            {
                SiteFixture.Response card = site.Get("TZYZBJInfo.aspx?p.XLXSTZYZ_MXBH=BJD&p.XLXSTZYZ_YZID=BJ20&UMID=100860005&_action=Edit");
                // Rule J is chosen with its own postback before the price table J0000001 and the
                // name are typed and saved.
                card = site.PostBack(Typed(card, "ctl00$MasterCenter$cbxTJYS", "J"), "ctl00$MasterCenter$cbxTJYS");
                SiteFixture.Response saved = site.PostBack(Typed(Typed(card, "ctl00$MasterCenter$cbxJGBID", "J0000001"), "txtYZMC", "特征加价"), "ctl00$btnStdSave");
                // On failure, the assertion message shows the page's alert text.
                Assert.True(saved.Body.Contains("保存成功"), Regex.Match(saved.Body, "alert\\([^)]*\\)").Value);
                Assert.Equal("特征加价|J|J0000001", Scalar("select xlxstzyz_yzmc||'|'||xlxstzyz_tjys||'|'||xlxstzyz_jgbid from xlxstzyz where xlxstzyz_mxbh='BJD' and xlxstzyz_yzid='BJ20'"));
            }
            finally
            {
                // Single quotes in the JSON are doubled so that it stays one SQL literal.
                Scalar("delete from xlxstzyz where xlxstzyz_mxbh='BJD' and xlxstzyz_yzid='BJ20'; insert into xlxstzyz select * from json_populate_record(null::xlxstzyz, '" + kept.Replace("'", "''") + "')");
            }
        }
    }
}
