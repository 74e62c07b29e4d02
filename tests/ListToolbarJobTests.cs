// Jobs of the lists' toolbars as a user does them through the site (tests/data records): a list
// draws only the buttons that do something, 删除 removes the row chosen and 删除查询结果 the rows
// queried, and no others.
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class ListToolbarJobTests
    {
        private readonly SiteFixture site;

        public ListToolbarJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void FileListDrawsNoButtonThatOpensNothing()
        {
            // 文件管理 of a quote (WJGLList, opened from the quote card) has no card: 复制 opened nothing.
            SiteFixture.Response list = site.Get("WJGLList.aspx?p.BJDID=DDBJD00001");
            Assert.Contains("id=\"ctl00_btnStdRefresh\"", list.Body);
            foreach (string b in new[] { "btnStdNew", "btnCopy", "btnStdEdit", "btnStdView", "btnStdDelete" })
                Assert.DoesNotContain("id=\"ctl00_" + b + "\"", list.Body);
        }

        [Fact]
        public void RuleThreeRowWithoutProductUseIsDeletedFromItsList()
        {
            // The card keeps a blank 产品用途 as ' '; the list's 删除 matched it as '' and deleted nothing.
            Func<string> count = () => Scalar("select count(*) from xlxsbjdyzz3 where xlxsbjdyzz3_jgbid='30000001' and xlxsbjdyzz3_bjslsx=200");
            SiteFixture.Response list = site.Get("TZYZBJ3List.aspx?UMID=100860022");
            if (!list.Body.Contains("data-keys=")) list = site.PostBack(list, "ctl00$btnStdRefresh");
            SiteFixture.Response card = site.PostBack(list, "ctl00$btnStdNew");
            card = Typed(Typed(Typed(card, "VoltageClassComboBox", "DY"), "QuoteQuantityMinBox", "100"), "QuoteQuantityMaxBox", "200");
            Assert.Contains("保存成功", Messages(site.PostBack(card, "ctl00$btnStdSave")));
            Assert.Equal("1", count());
            list = site.PostBack(site.Get("TZYZBJ3List.aspx?UMID=100860022"), "ctl00$btnStdRefresh");
            MatchCollection rows = Regex.Matches(WebUtility.HtmlDecode(list.Body), "data-keys=\"([^\"]*)\"");
            int row = -1;
            for (int i = 0; i < rows.Count; i++) if (rows[i].Groups[1].Value.Contains("BJSLSX=200")) row = i;
            Assert.True(row >= 0, "the saved row is not listed");
            site.PostBack(Typed(list, "__LISTSEL", row.ToString()), "ctl00$btnStdDelete");
            Assert.Equal("0", count());
        }

        [Fact]
        public void RuleGRowDeleteKeepsTheRowOfAnotherCoreStructure()
        {
            // tests/data/zlistdelete.sql: rows LD1 and LD2 differ only in 芯线结构; 删除 of LD1 removed both.
            SiteFixture.Response list = site.Get("TZYZBJGList.aspx?p.JGBID=G0000001&UMID=100860133");
            MatchCollection rows = Regex.Matches(WebUtility.HtmlDecode(list.Body), "data-keys=\"([^\"]*)\"");
            int row = -1;
            for (int i = 0; i < rows.Count; i++) if (rows[i].Groups[1].Value.Contains("XXJGID=LD1&")) row = i;
            Assert.True(row >= 0, "the LD1 row is not listed");
            site.PostBack(Typed(list, "__LISTSEL", row.ToString()), "ctl00$btnStdDelete");
            Assert.Equal("0", Scalar("select count(*) from xlxsbjdyzzg where xlxsbjdyzzg_jgbid='G0000001' and xlxsbjdyzzg_xxjgid='LD1'"));
            Assert.Equal("1", Scalar("select count(*) from xlxsbjdyzzg where xlxsbjdyzzg_jgbid='G0000001' and xlxsbjdyzzg_xxjgid='LD2'"));
        }

        [Fact]
        public void DeletingQueryResultsKeepsTheRowsOfAnotherProductCategory()
        {
            // tests/data/zlistdelete.sql: of models LD-A (category L1) and LD-B (L2) the list queried for
            // L1 shows LD-A only; 删除查询结果 removed LD-B too.
            foreach (string[] c in new[]
            {
                new[] { "TZYZBJ7List.aspx?p.JGBID=70000001&UMID=100860031", "JGBID=70000001", "xlxsbjdyzz7" },
                new[] { "TZYZBJEList.aspx?p.JGBID=E0000001&UMID=100860086", "JGBID=E0000001", "xlxsbjdyzze" },
            })
            {
                SiteFixture.Response list = site.Get(c[0] + "&Condition=" + Uri.EscapeDataString(c[1] + "^|DYDJID=LDKV^|CPMLID=L1^"));
                Assert.Contains("LD-A", list.Body);
                Assert.DoesNotContain("LD-B", list.Body);
                list = site.PostBack(list, "ctl00$MasterLargeToolbar$GtToolButton1");
                list.Body = list.Body.Replace("</form>", "<input type=\"hidden\" name=\"__CONFIRM_IsQD\" value=\"Y\"></form>");
                site.PostBack(list, "ctl00$MasterLargeToolbar$GtToolButton1");
                Func<string, string> count = m => Scalar("select count(*) from " + c[2] + " where " + c[2] + "_dydjid='LDKV' and " + c[2] + "_xlxhid='" + m + "'");
                Assert.Equal("0", count("LD-A"));
                Assert.Equal("1", count("LD-B"));
            }
        }
    }
}
