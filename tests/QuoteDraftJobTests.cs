// Jobs of a quote before its first submit and of the cards around it, done as a user does them
// through the site: a saved draft quote's line entries for its author, the rule F card's print, and
// the usage request's cost trace of a line (records of tests/data/quotedraft.sql and tzyzbj.sql).
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class QuoteDraftJobTests
    {
        private readonly SiteFixture site;

        public QuoteDraftJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void SavedDraftQuoteOpensWithItsLineEntriesForItsAuthor()
        {
            const string quote = "select XLXSBJD_BJDID from XLXSBJD where XLXSBJD_KH = '草稿报价客户'";
            const string inst = "select XLXSBJD_WFINST from XLXSBJD where XLXSBJD_KH = '草稿报价客户'";
            const string clear = "delete from WFLOG where WFLOG_WFID = 'XLXSBJ_BJD' and WFLOG_WFINST in (" + inst + "); delete from WFWORK where WFWORK_WFID = 'XLXSBJ_BJD' and WFWORK_WFINST in (" + inst + ");"
                + " delete from WFINST where WFINST_WFID = 'XLXSBJ_BJD' and WFINST_WFINST in (" + inst + "); delete from XLXSBJD where XLXSBJD_KH = '草稿报价客户'";
            Scalar(clear);
            try
            {
                SiteFixture.Response card = site.NewQuoteCard("QT01");
                Assert.Contains("保存成功", site.PostBack(Typed(Typed(card, "txtCustomer", "草稿报价客户"), "txtXM", "草稿项目一期"), "ctl00$btnStdSave").Body);
                // Not submitted: it stands at its first step, awaiting its author; its project is kept.
                Assert.Equal("0010|,ADMIN,|草稿项目一期", Scalar("select XLXSBJD_WPID||'|'||XLXSBJD_WFAWAITER||'|'||XLXSBJD_XMMC from XLXSBJD where XLXSBJD_KH = '草稿报价客户'"));
                string view = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=" + Scalar(quote).Trim() + "&_action=View&UMID=100860000").Body;
                Assert.Contains("value=\"草稿项目一期\"", view);
                foreach (string button in new[] { "btnBJ", "btnMXOper", "btnPLTJNEW" })
                    Assert.Contains("id=\"ctl00_MasterLargeToolbar_" + button + "\" href=", view);
            }
            finally { Scalar(clear); }
        }

        [Fact]
        public void RuleFCardPrintsItsFactorValues()
        {
            // The rule F record of tests/data/tzyzbj.sql: factor BJ16 at 5.
            SiteFixture.Response printed = site.PostBack(site.Get("TZYZBJFInfo.aspx?p.XLXSBJDYZZF_JGBID=F0000001&p.XLXSBJDYZZF_DYDJID=8.7%2f15kV&p.XLXSBJDYZZF_XXJGID=3&p.XLXSBJDYZZF_DTCLID=TCU"
                + "&p.XLXSBJDYZZF_BJSLSX=999999&p.XLXSBJDYZZF_BJSLXX=900000&p.XLXSBJDYZZF_YZID=BJ16&p.TJYZList=BJ16%7C&UMID=100860089&_action=View"), "ctl00$btnStdPrint");
            Assert.Contains("<th>规则F调价因子</th>", printed.Body);
            Assert.Contains("<td>5.0000</td>", printed.Body);
        }

        [Fact]
        public void CostTraceOpensOnTheSelectedLinesProduct()
        {
            SiteFixture.Response card = site.Get("CLYLZDSQInfo.aspx?p.XLXSBJYLZD_SQDH=QD00000001&UMID=100860064&_action=Edit");
            card.Body = Regex.Replace(card.Body, "(name=\"ctl00\\$MasterCenter\\$grdXLXSBJYLZDMX\\$sel\" value=\")-1", "${1}0");
            string url = Regex.Match(site.PostBack(card, "ctl00$MasterLargeToolbar$btnCBZS").Body, "window\\.open\\('([^']*CLYLZD_CBZSList[^']*)'").Groups[1].Value;
            Assert.NotEqual("", url);
            // The dialog shows the line's revised product, not its quote's.
            string trace = site.Get(Regex.Unescape(url).TrimStart('/')).Body;
            string product = WebUtility.HtmlDecode(Regex.Match(trace, "lblProductInfo\"[^>]*>([^<]*)<").Groups[1].Value).Replace('\u00a0', ' ');
            Assert.Equal("QD-YJV  3×70  GB|国标  0.6/1kV", product.Trim());
        }
    }
}
