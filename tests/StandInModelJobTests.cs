// Jobs of pages that lean on the stand-in's card bases and edit controls, done as a user does them
// through the site, on the records of tests/data/standinmodel.sql.
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// Drives list and card pages through SiteFixture as a browser would. Each test fetches a page,
    /// fills its boxes with Typed, posts back a button, then checks the page's messages and the
    /// rows saved, read with Scalar. Each test deletes its rows before it starts and again in
    /// finally, so a run that failed halfway leaves nothing behind for the next run. The Site
    /// collection shares one fixture and keeps these tests from running in parallel with the other
    /// classes in it.
    /// </summary>
    [Collection("Site")]
    public class StandInModelJobTests
    {
        private readonly SiteFixture site;

        public StandInModelJobTests(SiteFixture site) { this.site = site; }

        /// <summary>The text a browser shows in the page's text area named …name.</summary>
        private static string Area(SiteFixture.Response page, string name)
        {
            // Matches the name by its ending "$" + name, since rendered names carry container
            // prefixes such as ctl00$MasterCenter$. The lazy group with Singleline takes the first
            // matching text area's content across line breaks.
            Match m = Regex.Match(page.Body, "<textarea[^>]*name=\"[^\"]*\\$" + Regex.Escape(name) + "\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline);
            Assert.True(m.Success, "no text area " + name);
            // Decodes HTML entities, strips leading line breaks before the content and turns CRLF
            // into "\n", so expected values are written with "\n".
            return WebUtility.HtmlDecode(m.Groups[1].Value).TrimStart('\r', '\n').Replace("\r\n", "\n");
        }

        [Fact]
        public void ModelVoltageDialogOfTheRule4ListEntersARange()
        {
            const string clear = "delete from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID = '40000001' and XLXSJGBYZZ4_XLXHID = 'SM-VV'";
            // Rows left by an earlier run would add extra ranges to the string_agg check.
            Scalar(clear);
            try
            {
                SiteFixture.Response list = site.Get("TZYZJJ4List.aspx?p.JGBID=40000001&_action=None&UMID=100860047");
                // The toolbar's menu item answers with a window.open script rather than a
                // redirect, so the dialog's address is read from that script.
                SiteFixture.Response opened = site.PostBack(list, "ctl00$MasterLargeToolbar$BatchSetButton", "menu:XHDYDR");
                Match url = Regex.Match(opened.Body, "window\\.open\\('/?([^']*)'");
                Assert.True(url.Success, "no dialog opened");
                // Regex.Unescape undoes the backslash escapes of the script string before the
                // address is fetched.
                SiteFixture.Response dialog = site.Get(Regex.Unescape(url.Groups[1].Value));
                dialog = Typed(Typed(Typed(Typed(dialog, "txtXLXH", "SM-VV"), "txtZXJMXX", "301"), "txtZXJMSX", "400"), "txtYZZ", "5");
                SiteFixture.Response done = site.PostBack(dialog, "ctl00$MasterLargeToolbar$btnOK");
                Assert.Contains("批量设置成功", Messages(done));
                // Casting to float8 drops trailing zeros, so the stored row reads as factor JZ04,
                // range 301 to 400, value 5.
                Assert.Equal("JZ04 301-400:5", Scalar("select string_agg(XLXSJGBYZZ4_YZID||' '||XLXSJGBYZZ4_ZXJMXX::float8||'-'||XLXSJGBYZZ4_ZXJMSX::float8||':'||XLXSJGBYZZ4_YZZ::float8, ',')"
                    + " from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID = '40000001' and XLXSJGBYZZ4_XLXHID = 'SM-VV'"));
            }
            finally { Scalar(clear); }
        }

        [Fact]
        public void RangeBoxKeepsItsLinesOverASave()
        {
            const string clear = "delete from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID = 'SM700001'";
            Scalar(clear);
            try
            {
                SiteFixture.Response page = site.Get("TZYZBJ7_PLSZInfo.aspx?p.XLXSBJDYZZ7_JGBID=SM700001&p.TJYZList=" + Uri.EscapeDataString("BJ11|辐照费(元)") + "&_action=Add&UMID=100860031");
                // Moves the selected mark of the cbxXLXHID list to SM-VV, as choosing that model
                // would.
                page.Body = Regex.Replace(page.Body, "(<select[^>]*name=\"[^\"]*cbxXLXHID\".*?</select>)",
                    m => m.Value.Replace(" selected=\"selected\"", "").Replace("<option value=\"SM-VV\"", "<option selected=\"selected\" value=\"SM-VV\""), RegexOptions.Singleline);
                // Each line of the box is a range and a value: 0 to 50 with 10, then 50.01 to 0
                // with 20.
                SiteFixture.Response saved = site.PostBack(Typed(page, "txtYZZ", "0,50|10\n50.01,0|20"), "ctl00$MasterLargeToolbar$btnOK");
                Assert.Contains("批量设置成功", Messages(saved));
                Assert.Equal("0,50|10\n50.01,0|20", Area(saved, "txtYZZ"));
                // Saved again as it came back: the same ranges, one a line.
                Assert.Equal("0,50|10\n50.01,0|20", Area(site.PostBack(saved, "ctl00$MasterLargeToolbar$btnOK"), "txtYZZ"));
                // Exactly two rows after two saves, so saving again does not duplicate the ranges.
                Assert.Equal("0-50:10,50.01-0:20", Scalar("select string_agg(XLXSBJDYZZ7_ZXJMXX::float8||'-'||XLXSBJDYZZ7_ZXJMSX::float8||':'||XLXSBJDYZZ7_YZZ::float8, ',' order by XLXSBJDYZZ7_ZXJMXX)"
                    + " from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID = 'SM700001' and XLXSBJDYZZ7_XLXHID = 'SM-VV' and XLXSBJDYZZ7_YZID = 'BJ11'"));
            }
            finally { Scalar(clear); }
        }

        // The card's grid adds its columns after the lines are bound: their values (因子值未设置) come back
        // on the save only when the grid's held rows carry every field of the bound row.
        [Fact]
        public void UsageRequestMadeFromQuoteLinesSavesItsRemark()
        {
            // Reused in the finally block as a subquery, so request lines are deleted by the
            // request numbers of this quote.
            const string requests = "select XLXSBJYLZD_SQDH from XLXSBJYLZD where XLXSBJYLZD_BJDID = 'SMBJD00001'";
            try
            {
                SiteFixture.Response oper = site.Get("CLYLZDSQOper.aspx?p.BJDID=SMBJD00001");
                // Adds the hidden field a confirm dialog's answer would post, so the request is
                // made from the quote lines.
                oper.Body = oper.Body.Replace("</form>", "<input type=\"hidden\" name=\"__CONFIRM_IsQD\" value=\"Y\"></form>");
                site.PostBack(oper, "ctl00$MasterLargeToolbar$btnOK");
                // Trim removes blanks around the request number read back before it goes into the
                // address.
                SiteFixture.Response card = site.Get("CLYLZDSQInfo.aspx?p.XLXSBJYLZD_SQDH=" + Scalar(requests).Trim() + "&UMID=100860064&_action=Edit");
                SiteFixture.Response saved = site.PostBack(Typed(card, "txtBZ", "测试备注"), "ctl00$btnStdSave");
                Assert.Equal(200, saved.Status);
                Assert.Contains("保存成功", Messages(saved));
                Assert.Equal("测试备注", Scalar("select XLXSBJYLZD_BZ from XLXSBJYLZD where XLXSBJYLZD_BJDID = 'SMBJD00001'"));
            }
            finally { Scalar("delete from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH in (" + requests + "); delete from XLXSBJYLZD where XLXSBJYLZD_BJDID = 'SMBJD00001'"); }
        }
    }
}
