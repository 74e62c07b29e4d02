// Captions of fields and prints (records in tests/data/printcaption.sql): a column or label shows the
// caption the program gives its field, a bill's print titles its columns as the card names them and
// leaves out the fields nothing names, a catalogue rule card's print shows its factor's four values, and
// the buttons the code clicks by script are not drawn.
using System.Text.RegularExpressions;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// Shares the Site fixture with the other page tests, which run in turn.
    /// </summary>
    [Collection("Site")]
    public class PrintCaptionTests
    {
        private readonly SiteFixture site;

        public PrintCaptionTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// Each row gives a page, the captions it must show (split on ';', each wrapped in &gt; and
        /// &lt; so it matches element text) and one text it must not show.
        /// </summary>
        [Theory]
        [InlineData("TZYZBJCList.aspx?p.BJDID=PCBJD0001&p.JGBID=CP000001&UMID=100860072", ">产品目录<;>PQ|打印测试目录<", ">销售区域<")]
        [InlineData("BJYF_YZYJList.aspx", ">总调运费%<", ">自动撞单月份<")]
        [InlineData("XLBJD_MXOper.aspx?p.BJDID=PCBJD0001", ">含税标志<;>芯线结构<", "GtLabel1\"></span>")]
        public void FieldsShowTheirCaptions(string page, string captions, string wrong)
        {
            string body = site.Get(page).Body;
            foreach (string c in captions.Split(';')) Assert.Contains(c, body);
            // For XLBJD_MXOper the forbidden text is GtLabel1's span closing with nothing inside,
            // so a label rendered without its caption fails.
            Assert.DoesNotContain(wrong, body);
        }

        [Theory]
        [InlineData("XLBJDInfo.aspx?p.XLXSBJD_BJDID=PCBJD0001&UMID=100860000&_action=View", "<th>型号</th>", "<td>PC-YJV</td>")]
        [InlineData("CLYLZDSQInfo.aspx?p.XLXSBJYLZD_SQDH=PC00000001&UMID=100860064&_action=View", "<th>调价代号</th>", "<td>PC-YJV</td>")]
        public void BillPrintTitlesEveryColumn(string card, string title, string cell)
        {
            // The card is opened in View mode and its standard print button is posted back. The
            // printed page is the body of that response.
            string printed = site.PostBack(site.Get(card), "ctl00$btnStdPrint").Body;
            Assert.Contains(title, printed);
            // The cell value confirms the print carries the lines and not only their headings.
            Assert.Contains(cell, printed);
            // No column is titled with a field name (RNUM, XLXSBJDMX_BJSXRQS, BJ01_TJDH, BJ02 ...).
            Assert.DoesNotMatch("<th>[A-Z][A-Z0-9_]*</th>", printed);
        }

        /// <summary>
        /// The query string gives every key part of the rule, plus TJYZList=BJ13| with the bar
        /// escaped as %7C, before the print is posted.
        /// </summary>
        [Fact]
        public void CatalogueRuleCardPrintsItsFactorsFourValues()
        {
            // The rule C record of tests/data/tzyzbj.sql: factor BJ13 of catalogue T9, sections 900～999, at 5 (产品目录)
            // and 1 (软导体, 屏蔽, 耐火).
            string printed = site.PostBack(site.Get("TZYZBJCInfo.aspx?p.XLXSBJDYZZC_JGBID=C0000001&p.XLXSBJDYZZC_BJDID=&p.XLXSBJDYZZC_CPMLID=T9"
                + "&p.XLXSBJDYZZC_ZXJMSX=999&p.XLXSBJDYZZC_ZXJMXX=900&p.XLXSBJDYZZC_YZID=BJ13&p.TJYZList=BJ13%7C&UMID=100860072&_action=View"), "ctl00$btnStdPrint").Body;
            // The factor's caption names rule C and CPML, and 5.0000 is the 产品目录 value printed
            // with four decimals.
            Assert.Contains("规则C调价因子(CPML)", printed);
            Assert.Contains("5.0000", printed);
        }

        /// <summary>
        /// Each row names a page and the '|'-separated buttons that script clicks. Every one must
        /// be rendered hidden, and a button absent from the page fails as well.
        /// </summary>
        [Theory]
        [InlineData("BJYFList.aspx", "btnRefresh|btnInsert")]
        [InlineData("TZYZBJList.aspx", "btnGRWJGRefer")]
        [InlineData("TZYZBJ7List.aspx", "btnRefresh1|btnRefresh2")]
        [InlineData("TZYZBJAList.aspx", "btnRefresh1|btnRefresh2")]
        [InlineData("TZYZJJList.aspx", "btnGRWJGRefer")]
        [InlineData("CLQDYZList.aspx", "btnRefresh1|btnRefresh2")]
        [InlineData("TZYZJJ4List.aspx", "btnRefresh1|btnRefresh2")]
        [InlineData("TZYZJJ5List.aspx", "btnRefresh")]
        [InlineData("TZYZJJ8List.aspx", "btnRefresh1|btnRefresh2")]
        [InlineData("TZYZJJ9List.aspx", "btnRefresh1|btnRefresh2")]
        [InlineData("TZYZJJAList.aspx", "btnRefresh2")]
        [InlineData("XLBJDInfo.aspx?_action=Add&UMID=100860000", "btnRefresh1|btnRefreshOper|btnRefreshGLBJD|btnRefreshCLHQTZ|btnRefreshWBBJD|btnRefreshBJDYZ|btnRefreshYFYZ1|btnRefreshYFYZ2|btnRefreshYFYZ3|btnRefreshBJSL|btnRefreshJGBBJTZ|btnRefreshJGBBJSC|btnRefreshBJSF|btnRefreshBJXF|btnRefreshBJJCL|btnRefreshLJJCL|btnRefreshBJXJ|btnRefreshBJPLTJ|btnRefreshPLTZBZ|btnRefreshKHWL|btnRefreshYZZCheck|btnRefreshFKQXTJB")]
        [InlineData("XLBJDList.aspx", "btnGRWJGRefer")]
        [InlineData("CLHQList.aspx", "btnGRWJGRefer")]
        [InlineData("WLHQList.aspx", "btnGRWJGRefer")]
        [InlineData("CablePriceFactorList.aspx", "btnGRWJGRefer|btnJGBTZ")]
        [InlineData("XLBJD_MXOper.aspx?p.BJDID=PCBJD0001", "btnRefreshCPYT")]
        [InlineData("CLWLList.aspx", "btnRefreshDR")]
        [InlineData("CLWLInfo.aspx?_action=Add", "btnRefreshCLMC")]
        [InlineData("CLWL_PLSZInfo.aspx", "btnRefreshCLMC")]
        [InlineData("XLJGB_JGBMXList.aspx", "btnRefresh|btnRefreshTB")]
        [InlineData("TJYZJDKCBList.aspx", "btnRefreshPLTZ")]
        [InlineData("PriceFactorExtensionListPage.aspx", "btnRefreshPLTZ")]
        [InlineData("XLBJD_WBBJDDRList.aspx", "btnAutoClose")]
        [InlineData("XLBJD_WBPICDRList.aspx", "btnAutoClose")]
        [InlineData("XLBJD_WBXLWLDRList.aspx", "btnOpen|btnOpenDetailByContent|btnOpenRecord|btnAutoClose")]
        [InlineData("CableMaterialImportList.aspx", "btnOpen|btnOpenDetailByContent|btnOpenRecord|btnAutoClose")]
        [InlineData("BJCPFZGX.aspx", "btnAutoClose")]
        [InlineData("BJCPFZGXList.aspx", "btnAutoClose")]
        [InlineData("JGBMLInfo.aspx?_action=Add", "btnLoarRecord")]
        [InlineData("CPWLCLLYHZList.aspx", "btnRefresh")]
        [InlineData("XLBJD_BJSMInfo.aspx?p.BJDID=PCBJD0001", "btnRefresh")]
        [InlineData("CXBJDList.aspx", "btnQuoteFeedback|btnSetOrderModel|btnSetOrderStandard|btnSetProductionType|btnColorAdjust|btnMaterialAdjust")]
        public void ScriptClickedButtonsAreNotDrawn(string page, string buttons)
        {
            // Pages are fetched with a plain GET, so the hiding must already hold on first render.
            string body = site.Get(page).Body;
            // The id must end in '_' plus the name, directly followed by the closing quote. This
            // lets any container prefix through while btnRefresh does not also match btnRefresh1.
            // When no input matches, Value is empty and Assert.Matches fails.
            foreach (string b in buttons.Split('|'))
                Assert.Matches("display:\\s*none", Regex.Match(body, "<input[^>]*id=\"[^\"]*_" + b + "\"[^>]*>").Value);
        }
    }
}
