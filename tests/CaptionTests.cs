// Captions a user reads: tool buttons, labels and the captions in front of inputs show what their
// code names them (the handler's messages, the page they open, the field they bind), not their
// control id.
using System.Text.RegularExpressions;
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
        [InlineData("XLBJDInfo.aspx?_action=Add&UMID=100860000", ">计算成本附件<|>净铜<|>成本估价差率<|>行政区划<|value=\"批发政策\"", ">btnJSCQFJ<|>txtJY<|>hidCustomerList<|>LinkZZLMH<|value=\"btnPFZP\"")]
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

        /// <summary>The label in front of an input its code never captions shows the name of the input's
        /// field: the 税号 and 地址 a new customer request stores, the salesman's fax a feedback writes,
        /// the structure table filter, the price list's period, and the rest of that kind; a caption may
        /// also be the tick box's own or stand in the cell before the input. A box the code only keeps a
        /// value in (caption null) is hidden, and every image a page's buttons draw is served.</summary>
        [Fact]
        public void InputsShowTheCaptionOfTheirField()
        {
            string[][] pages =
            {
                new[] { "CustomerRequestInfo.aspx", "GtLabel1", "税号", "GtLabel2", "地址" },
                new[] { "CXBJD_XKHSQInfo.aspx", "GtLabel1", "税号", "GtLabel2", "地址" },
                new[] { "CXBJD_QRInfo.aspx?p.BJDID=QTBJD0017", "GtLabel9", "销售员传真" },
                new[] { "CLYL_JGCZBInfo.aspx?p.BJDID=QTBJD0017", "StructureFilterLabel", "结构尺重表筛选", "GtLabel1", "仅更新未分配" },
                new[] { "JGBML_TBZXSJGBInfo.aspx", "PeriodLabel", "期号" },
                new[] { "StructureWeightImportPage.aspx", "GtLabel2", "导入内容" },
                new[] { "XLBJD_MXOperXLXH.aspx?p.XLXHID=YJV", "GtLabel1", "型号编号" },
                new[] { "XLBJD_ZCWLXZInfo.aspx?p.BJDID=QTBJD0017", "GtLabel5", "铜主材物料", "GtLabel1", "铝主材物料" },
                new[] { "UnitAdjustInfo.aspx", "lblScope", "调整范围" },
                new[] { "XLBJD_JMBGSTZ.aspx?p.TZBZ=BJJCLLX&p.BJFLID=QT17", "AdjustItemLabel", "调整项目" },
                new[] { "XLBJD_MX_YZInfo.aspx?p.TZBZ=BJJCLLX&p.BJFLID=QT17", "AdjustItemLabel", "调整项目" },
                new[] { "XLBJD_TLJInfo.aspx?p.BJDID=QTBJD0017&p.BJFLID=QT17", "GtLabel3", "铜铝价日期", "lblTodayTJ", "【最新】铜价：", "lblTodayLJ", "铝价：", "GtLabel1", "铜价维护时间", "GtLabel2", "铝价维护时间", "chkZDTJ", "指定铜价", "chkZDLJ", "指定铝价" },
                new[] { "XLBJD_YZ_KJFInfo.aspx?p.BJDID=QTBJD0017", "lblDCKJF", "单次开机费", "GtLabel1", "统一单价", "lblZKJF", "总开机费", "chkTS", "统一单价", "chkFGGS", "分规格单价" },
                new[] { "XLBJDInfo.aspx?_action=Add&UMID=100860000", "txtFirstBJSL", null, "txtFirstJLDW", null },
                new[] { "JGBML_TBZXSJGBInfo.aspx", "PeriodCodeBox", null },
                new[] { "XLBJD_HTBDJGDRInfo.aspx", "txtHTMC", "合同名称" },
                new[] { "XLBJD_WBBJDMX_HTBDInfo.aspx?p.WBBJDID=OPWB1&p.SELBJDID=&p.HTBH=OPHT0001", "txtHTMC", "合同名称" },
                new[] { "CLCBCX.aspx", "CostOptionTextBox", "材料成本查询选项" },
                new[] { "CostQueryPage.aspx", "CostOptionTextBox", "材料成本查询选项" },
                new[] { "AdjustQuoteListPage.aspx?p.CZBLX=1", "chkYPSCLYL", "已派生材料用量" },
                new[] { "DRBJDYZZA.aspx?p.JGBID=A0000001", "chkIns", "插入记录" },
                new[] { "PriceFactorImportPage.aspx?p.JGBID=A0000001", "chkIns", "插入记录" },
                new[] { "DRJGBYZZ1.aspx?p.JGBID=A0000001", "InsertCheckBox", "插入记录" },
                new[] { "PriceFactorImport.aspx?p.JGBID=A0000001", "InsertCheckBox", "插入记录" },
                new[] { "DRJGBYZZA.aspx?p.JGBID=A0000001", "InsertCheckBox", "插入记录" },
                new[] { "PriceFactorImportPage2.aspx?p.JGBID=A0000001", "InsertCheckBox", "插入记录" },
                new[] { "PriceFactorImportPage3.aspx?p.JGBID=A0000001", "InsertNewCheck", "插入记录" },
                new[] { "BJCPFZGX_SZFZFInfo.aspx?p.BJDID=MTBJD00001&p.BJFLID=SA01&p.XLXHID=YJV&p.XLGGID=3%C3%97120&p.XLBZID=GB&p.DYDJID=0.6%2f1kV&p.txtOpen=x" },
                new[] { "XLBJD_WBBJDANXXList.aspx?p.ANLX=01" },
                new[] { "BJYFJZQJInfo.aspx", "GtLabelWeight", "计重区间上限" },
            };
            foreach (string[] p in pages)
            {
                string body = site.Get(p[0]).Body;
                for (int i = 1; i < p.Length; i += 2)
                    Assert.True(Regex.IsMatch(body, p[i + 1] == null ? "[_\"]" + p[i] + "\"[^>]*display:none" : "[_\"]" + p[i] + "\"[^>]*>" + Regex.Escape(p[i + 1]) + "<|>"
                        + Regex.Escape(p[i + 1]) + "</td><td><input[^>]*[_\"]" + p[i] + "\""), p[0] + ": " + p[i] + " does not read " + (p[i + 1] ?? "hidden"));
                foreach (Match img in Regex.Matches(body, "<img[^>]*src=\"([^\"]*)\""))
                    Assert.True(site.Get(img.Groups[1].Value).Status == 200, p[0] + ": no image " + img.Groups[1].Value);
                Assert.True(p.Length > 1 || body.Contains("<img"), p[0] + " draws no image");
            }
        }
    }
}
