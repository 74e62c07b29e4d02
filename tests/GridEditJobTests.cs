// Jobs done through the editable and list grids (tests/data/gridedit.sql): a line edit on the quote's line
// operation page, the typed quantities of the usage import list, the actions on ticked rows and a usage
// request line's revision typed at 实时修订 (tests/data/gridcell.sql).
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// Tests in the "Site" collection share one SiteFixture, which xUnit passes to the constructor,
    /// and run one after another, so database and session state left by one test is seen by the
    /// next.
    /// </summary>
    [Collection("Site")]
    public class GridEditJobTests
    {
        private readonly SiteFixture site;

        public GridEditJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void LineQuantityEditRepricesTheLineWhenFewerFactorsAreColumns()
        {
            SiteFixture.Response card = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=GEBJD0001&UMID=100860000&_action=View");
            // The page as the card opens it when only the category's three factors are defined.
            string url = Opened(site.PostBack(card, "ctl00$MasterLargeToolbar$btnMXOper"));
            // The factor list sits URL-escaped in the p.BJDYZ parameter and is unescaped here into
            // comma-separated codes; an address without that parameter gives an empty string.
            string factors = System.Uri.UnescapeDataString(Regex.Match(url, "p\\.BJDYZ=([^&]*)").Groups[1].Value);
            // Only the codes starting BJ05, BJ09 or BJ12 are kept, in their first order: for
            // example "BJ05a,BJ07b,BJ12c" becomes "BJ05a,BJ12c".
            factors = string.Join(",", System.Array.FindAll(factors.Split(','), f => f.StartsWith("BJ05") || f.StartsWith("BJ09") || f.StartsWith("BJ12")));
            // The filtered list is escaped again and put in place of the old parameter, so the
            // line page opens with fewer factor columns than the card asked for.
            SiteFixture.Response page = site.Get(Regex.Replace(url, "p\\.BJDYZ=[^&]*", "p.BJDYZ=" + System.Uri.EscapeDataString(factors)));
            // The first grid input holding 2.0000 is taken as the quantity cell; the group is its
            // full name ending in QueryGrid$v0_ and a number, and it is empty when nothing
            // matches.
            string cell = Regex.Match(page.Body, "name=\"([^\"]*QueryGrid\\$v0_\\d+)\" value=\"2\\.0000\"").Groups[1].Value;
            Assert.True(cell.Length > 0, "no quantity cell");
            // The exact name-and-value pair found above is replaced in the body, so only that cell
            // becomes 3 and any other input holding 2.0000 keeps its value.
            page.Body = page.Body.Replace("name=\"" + cell + "\" value=\"2.0000\"", "name=\"" + cell + "\" value=\"3\"");
            SiteFixture.Response done = site.PostBack(page, "ctl00$MasterLargeToolbar$btnRefreshCPYT");
            Assert.Equal(200, done.Status);
            // 3 Km at 80015 a Km.
            Assert.Equal("3.00|240045.00", Scalar("select round(XLXSBJDMX_BJSL,2)||'|'||round(XLXSBJDMX_BJJE,2) from XLXSBJDMX where XLXSBJDMX_BJDID='GEBJD0001'"));
        }

        [Fact]
        public void UsageImportListSavesTheTypedQuantities()
        {
            SiteFixture.Response page = site.Get("CLYL_DRYLList.aspx?p.CanE=Y&p.FromPage=CLYLList&p.GCID=1000&p.CPWLID=GEP01");
            // Every input showing 120.0000 or 30.0000 is retyped, because both replacements run
            // over the whole body and not over one named cell.
            page.Body = page.Body.Replace("value=\"120.0000\"", "value=\"12.5\"").Replace("value=\"30.0000\"", "value=\"7\"");
            SiteFixture.Response asked = site.PostBack(page, "ctl00$btnStdOK");
            // The first OK does not save yet: the page answers with a confirm box keyed
            // __CONFIRM_IsQD.
            Assert.Contains("__CONFIRM_IsQD", asked.Body);
            // The confirm box's answer (No: the products' usage stays) repeats the postback.
            asked.Body = asked.Body.Replace("</form>", "<input type=\"hidden\" name=\"__CONFIRM_IsQD\" value=\"N\" /></form>");
            // The response of this second postback is not checked; the saved quantities are read
            // back, each rounded to two places and joined in material order.
            site.PostBack(asked, "ctl00$btnStdOK");
            Assert.Equal("GEWL01 12.50,GEWL02 7.00", Scalar("select string_agg(rtrim(XLXSCLWLYL_WLID)||' '||round(XLXSCLWLYL_SL,2), ',' order by XLXSCLWLYL_WLID)"
                + " from XLXSCLWLYL where XLXSCLWLYL_CPWLID='GEP01' and XLXSCLWLYL_GCID='1000'"));
        }

        [Fact]
        public void RuleAListDeletesTheTickedRows()
        {
            SiteFixture.Response list = site.Get("TZYZJJAList.aspx?p.JGBID=A0000001");
            foreach (string size in new[] { "3+16", "3+25" })
            {
                // The lookahead accepts a checkbox only if the size text stands alone between >
                // and < before the row's closing </tr>; Singleline lets the dot cross line breaks,
                // and Regex.Escape keeps the + of "3+16" from acting as a quantifier.
                Match row = Regex.Match(list.Body, "<input type=\"checkbox\" name=\"[^\"]*\\$chk\" value=\"\\d+\"(?=(?:(?!</tr>).)*>" + Regex.Escape(size) + "<)", RegexOptions.Singleline);
                Assert.True(row.Success, "no tick box for " + size);
                list.Body = list.Body.Replace(row.Value, row.Value + " checked=\"checked\"");
            }
            site.PostBack(list, "ctl00$btnStdDelete");
            // Of the three sizes queried, only 3+95 was left unticked, so it must remain while
            // both ticked rows are gone.
            Assert.Equal("3+95", Scalar("select string_agg(rtrim(XLXSJGBYZZA_XLGGID), ',') from XLXSJGBYZZA where XLXSJGBYZZA_JGBID='A0000001' and XLXSJGBYZZA_XLGGID in ('3+16','3+25','3+95')"));
        }

        [Fact]
        public void UsageRequestSetsTheSetterOfTheTickedLine()
        {
            SiteFixture.Response card = site.Get("CLYLZDSQInfo.aspx?p.XLXSBJYLZD_SQDH=GESQ000001&UMID=100860064&_action=Edit");
            Match tick = Regex.Match(card.Body, "<input type=\"checkbox\" name=\"[^\"]*grdXLXSBJYLZDMX\\$chk\" value=\"1\"");
            Assert.True(tick.Success, "the lines show no tick box");
            card.Body = card.Body.Replace(tick.Value, tick.Value + " checked=\"checked\"");
            SiteFixture.Response dialog = site.Get(Opened(site.PostBack(card, "ctl00$MasterLargeToolbar$btnPLSZZDR")));
            // The dialog offers 勾选记录 first and the first setter (ADMIN).
            site.PostBack(dialog, "ctl00$MasterLargeToolbar$OkButton");
            // In PostgreSQL a null joined with || makes the whole value null, so coalesce turns a
            // missing setter into an empty string, giving "1:"; round drops the decimals of the
            // serial.
            Assert.Equal("1:,2:ADMIN", Scalar("select string_agg(round(XLXSBJYLZDMX_XH)||':'||coalesce(rtrim(XLXSBJYLZDMX_ZDRGH),''), ',' order by XLXSBJYLZDMX_XH)"
                + " from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH='GESQ000001'"));
        }

        [Fact]
        public void UsageRequestRevisionTypedAtRevisionStepIsSavedAndTheCardSavesAgain()
        {
            const string url = "CLYLZDSQInfo.aspx?p.XLXSBJYLZD_SQDH=GCSQ000001&UMID=100860064&_action=Edit";
            SiteFixture.Response card = site.Get(url);
            Assert.Contains("value=\"3×120\"", card.Body);
            SiteFixture.Response saved = site.PostBack(Typed(card, "grdXLXSBJYLZDMX$v0_13", "3×95"), "ctl00$btnStdSave");
            Assert.Equal(200, saved.Status);
            // The typed revision is stored; the line's untouched 因子值未设置 stays ' '.
            Assert.Equal("3×95|[ ]", Scalar("select XLXSBJYLZDMX_XLGGID||'|['||XLXSBJYLZDMX_YZZWSZ||']' from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH='GCSQ000001'"));
            // A freshly loaded card is saved again without changes, and this second save must also
            // report success.
            Assert.Contains("保存成功", Messages(site.PostBack(site.Get(url), "ctl00$btnStdSave")));
        }
    }
}
