// Captions a user reads on the quote confirmation card, the reel line dialog, the freight
// dialog and the adjustment factor card: the captions their fields have in the program, not the
// control ids or raw field names.
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class CaptionC1Tests
    {
        private readonly SiteFixture site;

        public CaptionC1Tests(SiteFixture site) { this.site = site; }

        [Theory]
        [InlineData("CXBJD_QRInfo.aspx", ">客户名称<|>客户联系人<|>联系电话<", ">CustomerNameLabel<|>GtLabel5<|>GtLabel6<")]
        [InlineData("BJPF_ZPList.aspx", ">线缆外径<|>最小弯曲倍数<|>分段要求<", ">lblXLWJ<|>lblZXWQBS<|>lblFDYQ<")]
        [InlineData("BJYF_YZYJList.aspx", ">运距<|>运率<|>运费金额<", ">lblYJ<|>lblYL<|>lblYFJE<")]
        [InlineData("AdjustFactorInfoPage.aspx", ">调价方式<", ">TargetFactorMethodBox<")]
        public void PagesShowCaptionsNotControlIds(string page, string captions, string ids)
        {
            string body = site.Get(page).Body;
            foreach (string c in captions.Split('|')) Assert.Contains(c, body);
            foreach (string id in ids.Split('|')) Assert.DoesNotContain(id, body);
        }
    }
}
