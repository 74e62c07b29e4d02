// A quote's file list (WJGLList, 文件管理): the node of a file group lists the files the quote card's 附件 put
// into that group (tests/data/quotefilelist.sql).
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class QuoteFileListJobTests
    {
        private readonly SiteFixture site;

        public QuoteFileListJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void BidFilesNodeListsTheFilesAttachedToItsGroup()
        {
            SiteFixture.Response card = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=FLBJD00001&_action=Edit&UMID=100860000");
            foreach (string file in new[] { "招标文件甲.txt", "招标文件乙.pdf" })
                site.PostBack(site.Get(Opened(site.PostBack(card, "ctl00$btnAttach"))), "", "", "fupFile", file, Encoding.UTF8.GetBytes(file));
            SiteFixture.Response list = site.Get("WJGLList.aspx?p.BJDID=FLBJD00001");
            Match node = Regex.Match(WebUtility.HtmlDecode(list.Body), "__doPostBack\\('([^']*)','([^']*)'\\)\">招标文件<");
            Assert.True(node.Success, "no 招标文件 node");
            SiteFixture.Response chosen = site.PostBack(list, node.Groups[1].Value, node.Groups[2].Value);
            string files = WebUtility.HtmlDecode(chosen.Body);
            Assert.Contains(">招标文件甲</a>", files);
            Assert.Contains(">招标文件乙</a>", files);
            // 刷新 keeps the chosen group: its files stay listed, and the one picked downloads.
            SiteFixture.Response again = site.PostBack(chosen, "ctl00$btnStdRefresh");
            Assert.Contains(">招标文件乙</a>", WebUtility.HtmlDecode(again.Body));
            Match open = Regex.Match(Messages(site.PostBack(Typed(again, "__LISTSEL", "1"), "ctl00$MasterLargeToolbar$btnAtt")), "window.open\\('([^']*)'");
            Assert.True(open.Success, "下载 opens no file");
            Assert.Equal("招标文件乙.pdf", site.Get(open.Groups[1].Value.TrimStart('/')).Body);
        }
    }
}
