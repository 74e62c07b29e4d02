// Captions a user reads: tool buttons, labels and the captions in front of inputs show what their
// code names them (the handler's messages, the page they open, the field they bind), not their
// control id.
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class CaptionTests
    {
        private readonly SiteFixture site;

        public CaptionTests(SiteFixture site) { this.site = site; }

        [Theory]
        [InlineData("XLXSBJCXList.aspx", ">合并<|>拆分<", ">btnHBBJ<|>btnCFBJ<")]
        [InlineData("CLHQList.aspx", ">导入材料行情<", ">btnDRCLHQ<|>btnRefresh<")]
        [InlineData("XLBJD_WBBJDXYCLGZList.aspx", ">停用<|>启用<", ">btnYclTy<|>btnYclQy<")]
        [InlineData("BJPF_FDQuery.aspx", ">系统型号<|>型号精确匹配<|>规格精确匹配<", ">ModelLabel<|>ModelCheckBox<")]
        [InlineData("XLXSBJCXQuery.aspx", ">报价日期始<|>排序方式<|>反馈状态<", ">GtLabel5<|>GtLabel21<|>GtLabel16<")]
        public void PagesShowCaptionsNotControlIds(string page, string captions, string ids)
        {
            string body = site.Get(page).Body;
            foreach (string c in captions.Split('|')) Assert.Contains(c, body);
            foreach (string id in ids.Split('|')) Assert.DoesNotContain(id, body);
        }
    }
}
