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
        [InlineData("XLBJDInfo.aspx?_action=ADD&UMID=100860000", ">计算成本附件<|>净铜<|>成本估价差率<|>行政区划<|value=\"批发政策\"", ">btnJSCQFJ<|>txtJY<|>hidCustomerList<|>LinkZZLMH<|value=\"btnPFZP\"")]
        [InlineData("TZYZBJBInfo.aspx", ">最小值<|>最大值<", ">lblMINCTJYZ1<|>lblMAXCTJYZ1<|>lblTJYZ1<")]
        [InlineData("FreightPieceRateList.aspx", ">计件区号<|>区间名称<|>盘具材质<", ">XLXSBJYFJJQJ_YFJJQH<|>XLXSBJYFJJQJ_PJCZ<")]
        [InlineData("BJCPFZGXList.aspx?p.BJDID=MTBJD00001&p.BJFLID=SA01&p.XLXHID=YJV&p.XLGGID=3%C3%97120&p.XLBZID=GB&p.DYDJID=0.6%2f1kV", ">结构尺重表号<|>标准工序<|>材料代号<", ">XLXHGGGXB_JGCZBID<|>XLXHGGGXB_BZGXID<|>XLXHGGGXB_JSXH<")]
        [InlineData("BJFLJSLM.aspx?p.BJFLID=SA01", ">按角色隐藏栏目<|>栏目名称<|>询价员<", ">PagerPanel<|>XLXSBJFLJSLM_LMLX<|>XJYJS<")]
        [InlineData("XSBJYWPZInfo.aspx", ">新增明细可选项<|>批量调价可选项<|>报价下浮<", ">lblMXKXX<|>chkBJXF<|>GtLabel45<")]
        [InlineData("BJYF_YZYJList.aspx", ">运距<|>运率<|>运费金额<", ">lblYJ<|>lblYL<|>lblYFJE<")]
        public void PagesShowCaptionsNotControlIds(string page, string captions, string ids)
        {
            string body = site.Get(page).Body;
            foreach (string c in captions.Split('|')) Assert.Contains(c, body);
            foreach (string id in ids.Split('|')) Assert.DoesNotContain(id, body);
        }
    }
}
