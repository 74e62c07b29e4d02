// Captions a user reads on the import dialogs, the material band expansion, the quote configuration
// card and the batch factor dialog: the caption the program gives each field, not its control id.
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class CaptionC4Tests
    {
        private readonly SiteFixture site;

        public CaptionC4Tests(SiteFixture site) { this.site = site; }

        [Theory]
        [InlineData("XLBJD_WBBJDDRInfo.aspx", ">栏目行号始<|>栏目行号止<|>指定导入页面<", ">ColumnStartLabel<|>chkSheet<|>lblTitle<")]
        [InlineData("XLXSBJCL_HQFDKRInfo.aspx", ">向前增扩分段数<|>向后增扩分段数<", ">ForwardLabel<|>BackwardSegmentsLabel<")]
        [InlineData("XSBJYWPZInfo.aspx", ">新增明细可选项<|>批量调价可选项<|>报价下浮<", ">lblMXKXX<|>chkBJXF<|>GtLabel45<")]
        [InlineData("XLBJD_MX_YZSInfo.aspx", ">外购产品<|>非外购产品<", ">chkWG01<|>GtLabel3<|>lblYZZ01<")]
        public void PagesShowCaptionsNotControlIds(string page, string captions, string ids)
        {
            string body = site.Get(page).Body;
            foreach (string c in captions.Split('|')) Assert.Contains(c, body);
            foreach (string id in ids.Split('|')) Assert.DoesNotContain(id, body);
        }
    }
}
