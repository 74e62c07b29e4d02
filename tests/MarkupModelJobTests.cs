// Pricing a quote line through the markup mapping table (tests/data/markupmodel.sql): with the quote configuration's
// 出厂价价格表扩充产品料价公式 at 3 (按报价单料价加点对照表计算), a line of a quote that takes its own material quotes
// costs the mapped model's material list times the table's markup value (LJJDZ).
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class MarkupModelJobTests
    {
        private readonly SiteFixture site;

        public MarkupModelJobTests(SiteFixture site) { this.site = site; }

        private void SetCostFormula(string formula)
        {
            SiteFixture.Response card = site.Get("XSBJYWPZInfo.aspx?p.XLXSBJPZ_MDID=100860018&_action=Edit&UMID=100860062");
            Assert.Contains("保存成功", Messages(site.PostBack(Typed(card, "cbxCPLJGS", formula), "ctl00$btnStdSave")));
        }

        [Fact]
        public void PastedLineCostsTheMappedModelsListTimesItsMarkup()
        {
            SetCostFormula("3");
            try
            {
                SiteFixture.Response page = site.Get("XLXSBJ_AFZNRDR.aspx?p.BJDID=TYBJD0001&p.BJFLID=TY01&p.BJU003=Km&p.BJU002=5&p.BJU018=N&UMID=100860125");
                page = Typed(page, "hdnTableData", "[{\"ModelId\":\"YJV\",\"SpecId\":\"3×120\",\"PriceLevelId\":\"0.6/1kV\",\"QuoteQuantity\":\"15\"}]");
                Assert.Contains("成功写入 1 条报价单数据", site.PostBack(page, "btnSubmit").Body);
                // TY-YJV's 30 a metre times the markup 2; the line keeps its own model.
                Assert.Equal("YJV|60.00", Scalar("select trim(XLXSBJDMX_XLXHID)||'|'||round(XLXSBJDMX_BJDHQCLCB,2) from XLXSBJDMX where XLXSBJDMX_BJDID='TYBJD0001'"));
            }
            finally { SetCostFormula("1"); }
        }
    }
}
