// Jobs that rest on the platform's own parts, driven over HTTP as a signed-in user: the services'
// saving of a model's values, an export's download, a page's charset, the editable grids' row
// selection, header menu and generated columns, the mail module's sending and viewing of a mail
// (tests/data/mailmod.sql) and a reply to a mail (tests/data/replyclose.sql).
using System;
using System.Data;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;
using Newtonsoft.Json.Linq;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class PlatformJobTests
    {
        private readonly SiteFixture site;
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");

        public PlatformJobTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void AnExportOfTheListIsDownloaded()
        {
            // The material cost list, queried with its form's defaults (the first size-weight table).
            SiteFixture.Response list = site.Get("CLCBList.aspx");
            list = site.PostBack(site.PostBack(list, "ctl00$btnStdQuery"), "ctl00$btnStdQuery");
            SiteFixture.Response page = site.PostBack(list, "ctl00$MasterLargeToolbar$btnSJDC");
            string src = Regex.Match(page.Body, "iJLDCfrm.src = '([^']*)'").Groups[1].Value;
            Assert.Contains("TempFileDownload.ashx", src);
            SiteFixture.Response file = site.Send(new Uri(new Uri(page.Url), src).ToString(), null);
            Assert.Equal(200, file.Status);
            Assert.StartsWith("PK", file.Body);
        }

        [Fact]
        public void TheQuoteLinesGridCopiesAndDeletesTheClickedLineAndExportsTheLines()
        {
            const string grid = "ctl00$MasterCenter$grdQuotationItems";
            SiteFixture.Response card = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=SABJD00001&_action=Edit&UMID=100860003");
            // A click on a row selects it; the browser posts no disabled input.
            Func<SiteFixture.Response, int, SiteFixture.Response> click = (page, row) => new SiteFixture.Response
            {
                Url = page.Url,
                Body = Regex.Replace(Regex.Replace(page.Body, "<input[^>]*disabled[^>]*>", ""),
                    "name=\"" + Regex.Escape(grid) + "\\$sel\" value=\"[^\"]*\"", "name=\"" + grid + "$sel\" value=\"" + row + "\""),
            };
            SiteFixture.Response copied = site.PostBack(click(card, 0), grid, "Copy");
            Assert.Contains("name=\"" + grid + "$a1\" value=\"A\"", copied.Body);
            Assert.Contains("name=\"" + grid + "$v1_5\" value=\"SA-YJV22\"", copied.Body);
            SiteFixture.Response deleted = site.PostBack(click(copied, 1), grid, "Delete");
            Assert.Contains("name=\"" + grid + "$a1\" value=\"D\"", deleted.Body);
            Assert.Contains("name=\"" + grid + "$a0\" value=\"N\"", deleted.Body);

            SiteFixture.Response exported = site.PostBack(click(card, -1), grid, "HeaderMenu$$Excel");
            Assert.Contains("TempFileDownload.ashx", exported.Body);
        }

        [Fact]
        public void ADialogsGeneratedGridTicksRowsAndEditsTheValuesToSet()
        {
            SiteFixture.Response dialog = site.Get("TZYZBJA_PLSZList.aspx?p.JGBID=10000001&p.TJYS=1&p.YZID=&UMID=100860041");
            Assert.Contains("name=\"ctl00$MasterCenter$SpecPriceGrid$chk\" value=\"0\"", dialog.Body);
            // YZZ (the 4th field) is an input, the factor's id (the 1st) is not.
            Assert.Contains("name=\"ctl00$MasterCenter$SpecPriceGrid$v0_3\"", dialog.Body);
            Assert.DoesNotContain("name=\"ctl00$MasterCenter$SpecPriceGrid$v0_0\"", dialog.Body);
        }

        [Fact]
        public void APageWithoutMasterSaysItIsUtf8()
        {
            SiteFixture.Response r = site.Get("BJCPJXDR.aspx");
            Assert.Equal(200, r.Status);
            Assert.Contains("charset=utf-8", r.ContentType);
        }

        [Fact]
        public void TheAttachmentServiceSavesAQuotesNumberDateAndMemoValues()
        {
            db.ExecSQL("delete from XLXSBJKZXX where XLXSBJKZXX_BJDID = '0000PJT1'");
            // A blank (not empty) last text, so that the row does not count as using that field
            // for the tests that run beside this one.
            const string info = "{\"BJDID\":\"0000PJT1\",\"ExtraNumber01\":3.25,\"ExtraDate01\":\"2026-12-01\",\"ExtraMemo01\":\"memo\",\"ExtraText10\":\" \"";
            site.Call(100860083, "InsertRecord", "{\"info\":" + info + "}}");
            site.Call(100860083, "UpdateRecord", "{\"info\":" + info + ",\"ExtraNumber02\":7}}");
            DataRow row = db.OpenDataSet("select XLXSBJKZXX_KZSZ01, XLXSBJKZXX_KZSZ02, XLXSBJKZXX_KZRQ01, XLXSBJKZXX_KZWB01 from XLXSBJKZXX where XLXSBJKZXX_BJDID = '0000PJT1'").Tables[0].Rows[0];
            db.ExecSQL("delete from XLXSBJKZXX where XLXSBJKZXX_BJDID = '0000PJT1'");
            Assert.Equal(3.25m, Convert.ToDecimal(row[0]));
            Assert.Equal(7m, Convert.ToDecimal(row[1]));
            Assert.Equal(new DateTime(2026, 12, 1), Convert.ToDateTime(row[2]));
            Assert.Equal("memo", Convert.ToString(row[3]).Trim());
        }

        [Fact]
        public void UsageRequestsMailIsSentKeptForSenderAndRecipientAndShownAgainByTheMailViewer()
        {
            const string thread = "select string_agg(AFFOLDERID || AFUSRID, ',' order by AFFOLDERID, AFUSRID) from AFFAIR where AFTITLE = '线缆销售报价【MMBJD00001】材料用量沟通'";
            const string card = "CLYLZDSQInfo.aspx?p.XLXSBJYLZD_SQDH=MM00000001&UMID=100860064&_action=Edit";
            try
            {
                // The request's creator BJY01 is the recipient; the sender ADMIN keeps it in the sent folder.
                SiteFixture.Response compose = site.Get(Opened(site.PostBack(site.Get(card), "ctl00$MasterLargeToolbar$btnYJGT")));
                Assert.Contains("value=\"BJY01\"", compose.Body);
                SiteFixture.Response sent = site.PostBack(Typed(compose, "txtGTNR", "请确认材料用量"), "ctl00$MasterLargeToolbar$btnOK");
                Assert.Contains("邮件发送成功！", Messages(sent));
                Assert.Equal("-3ADMIN,-2BJY01", Scalar(thread));
                string viewer = Opened(site.PostBack(site.Get(card), "ctl00$MasterLargeToolbar$btnYJGT"));
                Assert.Contains("Components/N_MAIL/JSMAILVIEW.aspx", viewer);
                string mail = Messages(site.Get(viewer));
                Assert.Contains("系统管理员<ADMIN>", mail);
                Assert.Contains("请确认材料用量", mail);
            }
            finally { Scalar("delete from AFFAIR where AFTITLE like '%线缆销售报价【MMBJD00001】%'"); }
        }

        [Fact]
        public void ReplyFromTheUsageRequestsMailCardClosesTheMailCardAndItsOwnWindow()
        {
            // tests/data/replyclose.sql: ADMIN, at neither end of the thread's mail, reads it in the mail card, whose
            // 邮件沟通 opens the reply. Its 确定 sends the reply, closes the mail card, then closes its own window
            // (its opener, the mail card, closed by then) rather than showing the mail card there again.
            const string replies = "select count(*) from AFFAIR where AFTITLE = '答复：线缆销售报价【RYBJD00001】材料用量沟通'";
            try
            {
                string mail = Opened(site.PostBack(site.Get("CLYLZDSQInfo.aspx?p.XLXSBJYLZD_SQDH=RY00000001&UMID=100860064&_action=Edit"), "ctl00$MasterLargeToolbar$btnYJGT"));
                Assert.Contains("CLYLZDSQ_MAILInfo.aspx", mail);
                SiteFixture.Response reply = site.Get(Opened(site.PostBack(site.Get(mail), "ctl00$MasterLargeToolbar$btnYJGT")));
                SiteFixture.Response sent = site.PostBack(reply, "ctl00$MasterLargeToolbar$btnOK");
                Assert.Contains("答复：线缆销售报价【RYBJD00001】材料用量沟通邮件发送成功！", Messages(sent));
                Assert.Contains("window.opener.close();}if(window.opener&&!window.opener.closed){window.close();}else if(window.opener){window.close();}", Messages(sent));
                Assert.Equal("3", Scalar(replies));
            }
            finally { Scalar("delete from AFFAIR where AFTITLE like '答复：线缆销售报价【RYBJD00001】%'"); }
        }
    }
}
