// Captions a user reads on the quote product process list and the role column list: the columns
// their query selects under the captions the program gives the fields, and the list's tab under its
// module name, not raw field names or the panel's control id.
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class CaptionC5Tests
    {
        private readonly SiteFixture site;

        public CaptionC5Tests(SiteFixture site) { this.site = site; }

        [Theory]
        [InlineData("BJCPFZGXList.aspx?p.BJDID=MTBJD00001&p.BJFLID=SA01&p.XLXHID=YJV&p.XLGGID=3%C3%97120&p.XLBZID=GB&p.DYDJID=0.6%2f1kV", ">结构尺重表号<|>标准工序<|>材料代号<", ">XLXHGGGXB_JGCZBID<|>XLXHGGGXB_BZGXID<|>XLXHGGGXB_JSXH<")]
        [InlineData("BJFLJSLM.aspx?p.BJFLID=SA01", ">按角色隐藏栏目<|>栏目名称<|>询价员<", ">PagerPanel<|>XLXSBJFLJSLM_LMLX<|>XJYJS<")]
        public void PagesShowCaptionsNotControlIds(string page, string captions, string ids)
        {
            string body = site.Get(page).Body;
            foreach (string c in captions.Split('|')) Assert.Contains(c, body);
            foreach (string id in ids.Split('|')) Assert.DoesNotContain(id, body);
        }
    }
}
