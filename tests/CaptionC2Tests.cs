// Captions a user reads on the rule cards, dialogs and lists of c2's share of issue 29: labels,
// buttons and list headers show what the program names them (the entity's title, the handler's
// messages, the page they open), not the control id or the raw field name.
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class CaptionC2Tests
    {
        private readonly SiteFixture site;

        public CaptionC2Tests(SiteFixture site) { this.site = site; }

        [Theory]
        [InlineData("TZYZBJBInfo.aspx", ">最小值<|>最大值<", ">lblMINCTJYZ1<|>lblMAXCTJYZ1<|>lblTJYZ1<")]
        [InlineData("CableQuoteExtraPage.aspx", ">缺省值<", ">lblSZXQSZ<|>txtZFXQSZ<|>datRQXQSZ<")]
        [InlineData("TZYZBJ2List.aspx", ">不适用产品<", ">btnBJ2BSY<")]
        [InlineData("FreightPieceRateList.aspx", ">计件区号<|>区间名称<|>盘具材质<", ">XLXSBJYFJJQJ_YFJJQH<|>XLXSBJYFJJQJ_PJCZ<")]
        [InlineData("CablePriceFactorPage.aspx", ">调价因子编码<|>调价因子名称<", ">YZID<|>YZMC<")]
        public void PagesShowCaptionsNotControlIds(string page, string captions, string ids)
        {
            string body = site.Get(page).Body;
            foreach (string c in captions.Split('|')) Assert.Contains(c, body);
            foreach (string id in ids.Split('|')) Assert.DoesNotContain(id, body);
        }
    }
}
