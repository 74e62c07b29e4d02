// Jobs as a user does them through the site: a quote rule card (rule A) saving two factors of one key,
// the rule 2 card saving the value typed in its factor box, the feedback list of one quote keeping
// each field in its own column, and the quote card keeping a line's colour by its id.
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class FactorFeedbackColourTests
    {
        private readonly SiteFixture site;

        public FactorFeedbackColourTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void RuleACardSavesBothFactorsOfAKey()
        {
            Scalar("delete from xlxsbjdyzza where xlxsbjdyzza_jgbid = 'A0000001' and xlxsbjdyzza_xlggid = '3×998'");
            // The list's factor list when table A0000001 has two factors (辐照费 and 地区系数).
            SiteFixture.Response card = site.Get("TZYZBJAInfo.aspx?p.XLXSBJDYZZA_JGBID=A0000001&p.TJYZList="
                + Uri.EscapeDataString("BJ11|辐照费(元),BJ12|地区系数(X)") + "&p.FirstYZID=BJ11&_action=Add&UMID=100860041");
            const string P = "ctl00$MasterCenter$";
            card = Typed(Typed(Typed(Typed(card, P + "cbxXLXHID", "TZB-YJV"), P + "txtXLGGID", "3×998"), P + "cbxXLBZID", "GB"), P + "cbxDYDJID", "8.7/15kV");
            card = site.PostBack(Typed(Typed(card, P + "txtTJYZ11", "12.5"), P + "txtTJYZ12", "1.035"), "ctl00$btnStdSave");
            Assert.Contains("保存成功", card.Body);
            Assert.Equal("BJ11 12.5000|BJ12 1.0350", Scalar("select string_agg(xlxsbjdyzza_yzid || ' ' || xlxsbjdyzza_yzz, '|' order by xlxsbjdyzza_yzid)"
                + " from xlxsbjdyzza where xlxsbjdyzza_jgbid = 'A0000001' and xlxsbjdyzza_xlggid = '3×998'"));
        }

        [Fact]
        public void Rule2CardSavesTheValueTypedInItsFactorBox()
        {
            Scalar("delete from xlxsbjdyzz2 where xlxsbjdyzz2_jgbid = '20000001' and xlxsbjdyzz2_bjslxx = 800000");
            SiteFixture.Response card = site.Get("TZYZBJ2Info.aspx?p.XLXSBJDYZZ2_JGBID=20000001&p.TJYZList="
                + Uri.EscapeDataString("BJ03|规则2调价因子(元)") + "&p.FirstYZID=BJ03&_action=Add&UMID=100860021");
            const string P = "ctl00$MasterCenter$";
            Assert.Contains("规则2调价因子(元)：", card.Body);
            card = Typed(Typed(Typed(card, P + "ConductorTypeBox", "TCU"), P + "VoltageUpperInput", "35"), P + "QuantityLowerInput", "800000");
            card = site.PostBack(Typed(Typed(card, P + "QuantityUpperInput", "850000"), P + "FactorInput3", "7.5"), "ctl00$btnStdSave");
            Assert.Contains("保存成功", card.Body);
            Assert.Equal("BJ03 35000.0000 7.5000", Scalar("select xlxsbjdyzz2_yzid || ' ' || xlxsbjdyzz2_dysx || ' ' || xlxsbjdyzz2_yzz"
                + " from xlxsbjdyzz2 where xlxsbjdyzz2_jgbid = '20000001' and xlxsbjdyzz2_bjslxx = 800000"));
        }

        [Fact]
        public void SingleQuoteFeedbackListKeepsTheWorkflowIdInItsColumn()
        {
            // The quote as tests/data/mf.sql has it: waiting for ADMIN's feedback, so its lines can be ticked.
            Scalar(File.ReadAllText(Path.Combine(SiteFixture.Root, "tests", "data", "mf.sql")));
            SiteFixture.Response list = site.Get("CXBJDList.aspx?p.BJDID=MFBJD0001");
            Match grid = Regex.Match(list.Body, "<table[^>]*grdContentGrid.*?</table>", RegexOptions.Singleline);
            MatchCollection heads = Regex.Matches(Regex.Match(grid.Value, "<tr.*?</tr>", RegexOptions.Singleline).Value, "<th[^>]*>(.*?)</th>");
            MatchCollection cells = Regex.Matches(Regex.Match(grid.Value, "<tr data-keys.*?</tr>", RegexOptions.Singleline).Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline);
            int column = -1;
            for (int i = 0; i < heads.Count; i++) if (heads[i].Groups[1].Value == "工作流号") column = i;
            Assert.True(column > 0, "no 工作流号 column");
            Assert.Equal("XLXSBJ_BJD", cells[column].Groups[1].Value.Trim());
        }

        [Fact]
        public void QuoteLineKeepsItsColourIdWhenSavedAgain()
        {
            // A quote of category QA01 (tests/data/zqa.sql) with one line in colour TZB (tests/data/tzyzbj.sql).
            const string P = "ctl00$MasterCenter$", Grid = "ctl00$MasterCenter$grdQuotationItems$v";
            SiteFixture.Response card = site.NewQuoteCard("QA01");
            card = site.PostBack(Typed(card, P + "cbxFKQXNR", "60"), P + "cbxFKQXNR");
            card = site.PostBack(Typed(Typed(card, P + "txtTJ", "65000"), P + "txtCustomer", "颜色测试客户"), P + "grdQuotationItems", "Insert");
            foreach (string[] cell in new[] { new[] { "0_5", "YJV" }, new[] { "0_6", "3×120" }, new[] { "0_9", "0.6/1kV" }, new[] { "0_10", "TZB" }, new[] { "0_22", "2" } })
                card = Typed(card, Grid + cell[0], cell[1]);
            card = site.PostBack(card, "ctl00$btnStdSave");
            string id = Regex.Match(Regex.Match(card.Body, "<input[^>]*name=\"ctl00\\$MasterCenter\\$txtBJDID\"[^>]*>").Value, "value=\"([^\"]+)\"").Groups[1].Value;
            // Opened again from the list, its usage unit changed (the lines are priced again) and saved.
            card = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=" + id + "&_action=Edit&UMID=100860000");
            site.PostBack(site.PostBack(Typed(card, P + "cbxSYDWID", "02"), P + "cbxSYDWID"), "ctl00$btnStdSave");
            Assert.Equal("02 TZB", Scalar("select xlxsbjd_sydwid || ' ' || xlxsbjdmx_xlysid from xlxsbjd join xlxsbjdmx on xlxsbjdmx_bjdid = xlxsbjd_bjdid where xlxsbjd_bjdid = '" + id + "'"));
        }
    }
}
