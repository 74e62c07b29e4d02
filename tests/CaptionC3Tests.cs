// Captions a user reads on the quote card, the factor cards and the material price card: labels,
// buttons and the captions in front of inputs show what the code names them (the field they bind,
// the handler's messages and comments, the page they open), not their control id.
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class CaptionC3Tests
    {
        private readonly SiteFixture site;

        public CaptionC3Tests(SiteFixture site) { this.site = site; }

        [Theory]
        [InlineData("XLBJDInfo.aspx?_action=ADD&UMID=100860000", ">计算成本附件<|>净铜<|>成本估价差率<|>行政区划<|value=\"批发政策\"", ">btnJSCQFJ<|>txtJY<|>hidCustomerList<|>LinkZZLMH<|value=\"btnPFZP\"")]
        [InlineData("TZYZBJC_YZZTZInfo.aspx", ">产品目录因子值<|>软导体因子值<|>屏蔽因子值<|>耐火因子值<", ">lblTJYZ1<|>lblCPML1<|>lblNH20<")]
        [InlineData("TZYZBJ_YZZInfo.aspx", ">调价因子名称<|>调价方式<|>最小值<|>最大值<", ">GtLabel7<|>lblJJFS<|>lblMINC<")]
        [InlineData("WLHQInfo.aspx", ">增值税率%<|>无税材料价格（元/Kg）<|>含税材料价格（元/Kg）<", ">lblZZSL<|>GtLabel3<|>lblHSJGFRMB<")]
        [InlineData("UnitAdjustInfo.aspx", ">铜价<|>铝价<", ">lblAdjustPrice<|>lblListPrice<|>lblScope<")]
        public void PagesShowCaptionsNotControlIds(string page, string captions, string ids)
        {
            string body = site.Get(page).Body;
            foreach (string c in captions.Split('|')) Assert.Contains(c, body);
            foreach (string id in ids.Split('|')) Assert.DoesNotContain(id, body);
        }
    }
}
