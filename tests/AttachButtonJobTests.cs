// The toolbar's 附件 where a page attaches files (its BeforeAttach): the quote card, the usage request card and
// its list attach to their row and count its files; pages that turn it off or attach nothing draw none
// (tests/data/attachbutton.sql).
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// Classes in the Site collection share one SiteFixture, and xUnit runs them one at a time, so
    /// these tests never change the same database rows at once.
    /// </summary>
    [Collection("Site")]
    public class AttachButtonJobTests
    {
        /// <summary>
        /// Button matches the id the page renders for the toolbar's 附件, so it tells whether the
        /// button was drawn; Attach is the name its postback carries.
        /// </summary>
        private const string P = "ctl00$MasterCenter$", Attach = "ctl00$btnAttach", Button = "id=\"ctl00_btnAttach\"";
        private readonly SiteFixture site;

        public AttachButtonJobTests(SiteFixture site) { this.site = site; }

        /// <summary>Presses the 附件 the page draws and uploads a file in the window it opens; the window's answer.</summary>
        private SiteFixture.Response AttachTo(SiteFixture.Response page, string file)
        {
            // Fails first on a page that did not draw the button, rather than on a postback to a
            // control that is not there.
            Assert.Contains(Button, page.Body);
            // Pressing the button answers with a page that opens the attach window; Opened reads
            // that window's address from it, and the window is then fetched on its own.
            SiteFixture.Response window = site.Get(Opened(site.PostBack(page, Attach)));
            // The window is posted back with the file in its fupFile field, and only the file's
            // name and bytes are sent; the answer lists the files attached so far.
            return site.PostBack(window, "", "", "fupFile", file, Encoding.UTF8.GetBytes("附件内容"));
        }

        [Fact]
        public void SavedQuoteAttachesAFileAndCountsIt()
        {
            SiteFixture.Response card = site.NewQuoteCard("QA01");
            // An unsaved quote has no row to attach to, so it draws no button until it is saved.
            Assert.DoesNotContain(Button, card.Body);
            card = site.PostBack(Typed(card, P + "txtCustomer", "附件客户"), "ctl00$btnStdSave");
            // The saved quote's id is read from its txtBJDID input: the inner match finds the tag,
            // the outer one takes its value.
            string id = Regex.Match(Regex.Match(card.Body, "<input[^>]*name=\"ctl00\\$MasterCenter\\$txtBJDID\"[^>]*>").Value, "value=\"([^\"]+)\"").Groups[1].Value;
            try
            {
                Assert.Contains("报价技术要求.txt", AttachTo(card, "报价技术要求.txt").Body);
                // XLXSBJD_FJS holds the quote's file count; the cast to int makes the scalar read
                // "1".
                Assert.Equal("1", Scalar("select XLXSBJD_FJS::int from XLXSBJD where XLXSBJD_BJDID = '" + id + "'"));
            }
            finally { Scalar("delete from XLXSBJD where XLXSBJD_BJDID = '" + id + "'"); }
        }

        [Fact]
        public void UsageRequestAttachesOnItsCardAndItsListOpensTheSelectedRowsFiles()
        {
            // AT00000001 comes from the test data, so this card already has a row and draws the
            // button without a save.
            SiteFixture.Response card = site.Get("CLYLZDSQInfo.aspx?p.XLXSBJYLZD_SQDH=AT00000001&UMID=100860064&_action=Edit");
            Assert.Contains("用量说明.txt", AttachTo(card, "用量说明.txt").Body);
            Assert.Equal("1", Scalar("select XLXSBJYLZD_FJS::int from XLXSBJYLZD where XLXSBJYLZD_SQDH = 'AT00000001'"));
            SiteFixture.Response list = site.Get("CLYLZDSQList.aspx?UMID=100860064&Condition=" + System.Uri.EscapeDataString("SW=W|BJDID=ATBJD00001"));
            Assert.Contains(Button, list.Body);
            // With no row selected, pressing the button only gives the message and opens no
            // window.
            Assert.Contains("请先选择一条记录", Messages(site.PostBack(list, Attach)));
            // Setting __LISTSEL to 0 selects the first row, and the window that opens lists the
            // file attached on the card.
            Assert.Contains("用量说明.txt", site.Get(Opened(site.PostBack(Typed(list, "__LISTSEL", "0"), Attach))).Body);
        }

        [Theory]
        [InlineData("BJFLInfo.aspx?p.XLXSBJFL_BJFLID=QA01&_action=Edit&UMID=100860023")]
        [InlineData("CLYLZDSQOper_ZDRInfo.aspx?UMID=100860064")]
        [InlineData("XLJGB_JGBMXList.aspx?p.FromJGBML=FromJGBML&p.JGBID=S1JGB001&p.MXBH=JGB&UMID=100860001")]
        public void PagesThatTurnAttachOffOrAttachNothingDrawNone(string page)
        {
            SiteFixture.Response p = site.Get(page);
            // The standard toolbar is there, so a missing 附件 means the page left it out, not that
            // the page failed to draw.
            Assert.Contains("ctl00_btnStd", p.Body);
            Assert.DoesNotContain(Button, p.Body);
        }
    }
}
