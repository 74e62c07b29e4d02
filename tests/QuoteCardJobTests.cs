using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// The quote card's (XLBJDInfo) jobs on the quotes of tests/data/qbcard.sql, each through the
    /// card's own postbacks: its 表价 dialog, delete, print, the lines entered on it and adjusted by
    /// material price, 撞单分析, the tax flag it keeps and the main-material plan of its 主材计划.
    /// </summary>
    [Collection("Site")]
    public class QuoteCardJobTests
    {
        private readonly SiteFixture site;

        public QuoteCardJobTests(SiteFixture site) { this.site = site; }

        private static string Card(string bjdid, string action)
        {
            return "XLBJDInfo.aspx?p.XLXSBJD_BJDID=" + bjdid + "&UMID=100860000&_action=" + action;
        }

        /// <summary>The input name of the lines grid's cell under header in the first row.</summary>
        private static string Cell(string body, string header)
        {
            string grid = Regex.Match(body, "<table[^>]*id=\"ctl00_MasterCenter_grdQuotationItems\".*?</table>", RegexOptions.Singleline).Value;
            var heads = Regex.Matches(grid, "<th[^>]*>(.*?)</th>").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            string row = Regex.Match(grid, "<tr data-row=\"0\".*?</tr>", RegexOptions.Singleline).Value;
            var cells = Regex.Matches(row, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Cast<Match>().ToList();
            return Regex.Match(cells[heads.IndexOf(header)].Groups[1].Value, "name=\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void UnitPriceDialogShowsTheReasonInItsColumnAndNoneWhenNotAsked()
        {
            SiteFixture.Response dialog = site.Get(Opened(site.PostBack(site.Get(Card("QBBJD0002", "View")), "ctl00$MasterLargeToolbar$btnCostCalc")));
            Assert.Equal(200, dialog.Status);
            // Line 2's missing material price, in its 负表价原因 column after the 含税表价 60.
            Assert.Matches(">2</td>(<td[^>]*>[^<]*</td>)*<td[^>]*>60\\.0+</td><td[^>]*>材料价缺失/有用量栏目未指定材料</td>", dialog.Body);
            // Queried without the reasons: the row keeps its 序号.
            SiteFixture.Response query = site.PostBack(dialog, "ctl00$btnStdQuery");
            query.Body = Regex.Replace(query.Body, "(<input[^>]*name=\"ctl00\\$MasterCenter\\$chkXSFBJYY\"[^>]*?)\\s*checked=\"checked\"", "$1");
            SiteFixture.Response listed = site.PostBack(query, "ctl00$btnStdQuery");
            Assert.Equal(200, listed.Status);
            Assert.Contains("XLBJD_CLCBInfo.aspx", listed.Url);
            Assert.Matches("<td[^>]*>2</td><td[^>]*>VV</td>", listed.Body);
            Assert.DoesNotContain("材料价缺失", listed.Body);
        }

        [Fact]
        public void DeleteFromTheCardRemovesTheLinesAndFactorRows()
        {
            site.PostBack(site.Get(Card("QBBJD0001", "View")), "ctl00$btnStdDelete");
            Assert.Equal("0|0|0", Scalar("select (select count(*) from XLXSBJD where XLXSBJD_BJDID='QBBJD0001')||'|'||(select count(*) from XLXSBJDMX where XLXSBJDMX_BJDID='QBBJD0001')"
                + "||'|'||(select count(*) from XLXSBJDJJYZ where XLXSBJDJJYZ_BJDID='QBBJD0001')"));
        }

        [Fact]
        public void ConfirmMarkThatFailsOnALinkedTableKeepsTheQuoteAndItsLinesUnderOneNumber()
        {
            // The numbering marks quotes 定 (QBBJD0002定), where a line 1 is left over.
            // The settings dialog's 确定 tells the site its cached settings changed.
            Action settingsChanged = () => site.PostBack(site.Get("XSBJYWPZ_TSCZInfo.aspx?p.XLXSBJPZ_MDID=100860000&UMID=100860062"), "ctl00$MasterLargeToolbar$btnQD");
            Scalar("update XLXSBJPZ set XLXSBJPZ_BMYSLIST='DZ' where XLXSBJPZ_MDID=100860000");
            Scalar("insert into XLXSBJDMX (XLXSBJDMX_BJDID, XLXSBJDMX_XH) values ('QBBJD0002定', 1)");
            try
            {
                settingsChanged();
                Assert.Contains("xlxsbjdmx_pkey", site.PostBack(site.Get(Card("QBBJD0002", "View")), "ctl00$MasterLargeToolbar$btnDZ").Body);
                // The failed rename takes nothing along: the quote keeps its number and its lines.
                Assert.Equal("QBBJD0002:2", Scalar("select XLXSBJD_BJDID||':'||(select count(*) from XLXSBJDMX where XLXSBJDMX_BJDID=XLXSBJD_BJDID) from XLXSBJD where XLXSBJD_BJDID like 'QBBJD0002%'"));
            }
            finally
            {
                Scalar("delete from XLXSBJDMX where XLXSBJDMX_BJDID='QBBJD0002定'");
                Scalar("update XLXSBJD set XLXSBJD_BJDID='QBBJD0002', XLXSBJD_DZ=null where XLXSBJD_BJDID='QBBJD0002定'");
                Scalar("update XLXSBJPZ set XLXSBJPZ_BMYSLIST=null where XLXSBJPZ_MDID=100860000");
                settingsChanged();
            }
        }

        [Fact]
        public void PrintFromTheCardShowsTheQuoteAndItsLines()
        {
            string printed = site.PostBack(site.Get(Card("QBBJD0002", "View")), "ctl00$btnStdPrint").Body;
            Assert.Contains("<td>含税测试客户</td>", printed);
            Assert.Contains("<td>11000.0000</td>", printed);
            Assert.Contains("<td>YJV</td>", printed);
            Assert.Contains("<td>3000.0000</td>", printed);
        }

        [Fact]
        public void MaterialPriceAdjustmentKeepsTheAmountsOfLinesEnteredOnTheCard()
        {
            SiteFixture.Response card = site.PostBack(site.Get(Card("QBBJD0003", "Edit")), "ctl00$MasterCenter$grdQuotationItems", "Insert");
            foreach (var v in new[] { new[] { "型号", "YJV" }, new[] { "规格", "3×120" }, new[] { "标准", "GB" }, new[] { "电压等级", "0.6/1kV" }, new[] { "计量单位", "米" }, new[] { "报价数量", "200" } })
                card = Typed(card, Cell(card.Body, v[0]), v[1]);
            SiteFixture.Response saved = site.PostBack(card, "ctl00$btnStdSave");
            Assert.True(saved.Body.Contains("保存成功"), Regex.Match(saved.Body, "alert\\([^)]*\\)").Value);
            SiteFixture.Response dialog = site.Get(Opened(site.PostBack(site.Get(Card("QBBJD0003", "View")), "ctl00$MasterLargeToolbar$btnLJ", "menu:CLHQTZ")));
            dialog = Typed(Typed(dialog, "ctl00$MasterCenter$grdCLHQ$v0_2", "81000"), "ctl00$MasterCenter$grdCLHQ$v0_3", "71700");
            site.PostBack(dialog, "ctl00$btnStdOK");
            Assert.Equal("81000.00", Scalar("select round(XLXSBJDCLHQ_HSJG,2) from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='QBBJD0003' and XLXSBJDCLHQ_BJCLID='PJCU'"));
            // 200 metres at the price table's 80, kept through the recalculation, and the total.
            Assert.Equal("16000.00|16000.00", Scalar("select round(XLXSBJDMX_BJJE,2)||'|'||(select round(XLXSBJD_ZJE,2) from XLXSBJD where XLXSBJD_BJDID='QBBJD0003') from XLXSBJDMX where XLXSBJDMX_BJDID='QBBJD0003'"));
        }

        [Fact]
        public void CollisionAnalysisFromTheCardListsTheQuotesLines()
        {
            string url = Opened(site.PostBack(site.Get(Card("QBBJD0002", "View")), "ctl00$MasterLargeToolbar$btnZDFX"));
            string analysis = site.Get(url).Body;
            Assert.Contains("value=\"3×120\"", analysis);
            Assert.Contains("value=\"4×35\"", analysis);
        }

        [Fact]
        public void TaxInclusiveQuoteStaysTaxInclusiveWhenSavedAgain()
        {
            SiteFixture.Response card = site.Get(Card("QBBJD0004", "Edit"));
            Assert.Matches("<input[^>]*name=\"ctl00\\$MasterCenter\\$TaxInclusiveCheck\"[^>]*checked", card.Body);
            SiteFixture.Response saved = site.PostBack(card, "ctl00$btnStdSave");
            Assert.True(saved.Body.Contains("保存成功"), Regex.Match(saved.Body, "alert\\([^)]*\\)").Value);
            Assert.Equal("Y", Scalar("select XLXSBJD_JZBJHS from XLXSBJD where XLXSBJD_BJDID='QBBJD0004'"));
        }

        [Fact]
        public void TotalsInfoComesBackAsTypedThroughPostbacks()
        {
            // 合计信息 (txtHJXX, a multi-line editor) of tests/data/editortabs.sql's quote, posted back by a line insert and a save.
            SiteFixture.Response card = Typed(site.Get(Card("ETBJD0001", "Edit")), "txtHJXX", "合计 8000");
            card = site.PostBack(site.PostBack(card, "ctl00$MasterCenter$grdQuotationItems", "Insert"), "ctl00$btnStdSave");
            Assert.Equal("合计 8000", Regex.Match(card.Body, "<textarea[^>]*txtHJXX[^>]*>\\r?\\n?(.*?)</textarea>", RegexOptions.Singleline).Groups[1].Value);
        }

        /// <summary>主材计划 of a trial quote: refused while its 预中标审批 is not passed; else its dialog takes the
        /// copper and aluminium main materials chosen and records the quote's plan of each.</summary>
        [Fact]
        public void MainMaterialPlanIsGeneratedForAQuoteApprovedAsLikelyWinner()
        {
            Scalar("delete from XLZCJH where XLZCJH_YWDH in ('QBBJD0005', 'QBBJD0006')");
            Assert.Contains("当前报价单预中标审批未通过，不允许生成主材计划！", Messages(site.PostBack(site.Get(Card("QBBJD0005", "View")), "ctl00$MasterLargeToolbar$btnZCJH")));
            SiteFixture.Response dialog = site.Get(Opened(site.PostBack(site.Get(Card("QBBJD0006", "View")), "ctl00$MasterLargeToolbar$btnZCJH")));
            dialog = Typed(Typed(dialog, "ctl00$MasterCenter$cbxTZCLWL", "ZCCU01"), "ctl00$MasterCenter$cbxLZCLWL", "ZCAL01");
            Assert.Contains("已生成线缆主材计划", Messages(site.PostBack(dialog, "ctl00$MasterLargeToolbar$btnOK")));
            Assert.Equal("QBBJD0006 L ZCAL01|QBBJD0006 T ZCCU01", Scalar("select string_agg(XLZCJH_YWDH||' '||XLZCJH_CLLX||' '||XLZCJH_WLID, '|' order by XLZCJH_CLLX)"
                + " from XLZCJH where XLZCJH_YWLX = 'XSBJ' and XLZCJH_YWDH in ('QBBJD0005', 'QBBJD0006')"));
        }
    }
}
