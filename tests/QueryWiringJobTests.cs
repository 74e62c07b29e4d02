// Filters of query forms and cards that act as they change, as a user changes them (tests/data/querywiring.sql):
// the model and spec boxes of the import query (XLJGB_PLDRQuery) and of the price detail query (XLJGB_JGBMXQuery,
// CablePriceDetailQuery) and their exact-match boxes narrow 结构尺重表号; two models tick 型号精确匹配 on the
// feedback, default-model and quote queries; a reference date other than today clears and locks 行情未设 on the
// material and item market queries; 不允许调整表价 clears and locks 调整表价报价不变 on the category card; the
// material card's 主材市场 lists that market's varieties.
using System.Text.RegularExpressions;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class QueryWiringJobTests
    {
        private readonly SiteFixture site;

        public QueryWiringJobTests(SiteFixture site) { this.site = site; }

        /// <summary>Each case: the page (a list: its query form), the fields changed one after another (each posting back as its
        /// control does), and what the page then shows: "option=V" an item of value V, "checked=N" /
        /// "disabled=N" the box N so; a leading "!" for its absence.</summary>
        [Fact]
        public void FiltersActAsTheyChange()
        {
            const string pldr = "XLJGB_PLDRQuery.aspx?UMID=100860001", detail = "XLJGB_JGBMXQuery.aspx?UMID=100860001&Condition=MXBH%3dJGB%5e",
                detail2 = "CablePriceDetailQuery.aspx?UMID=100860001&Condition=MXBH%3dJGB%5e";
            var cases = new[]
            {
                new { Url = pldr, Steps = new[] { "txtXLXHID=QW-KVV" }, Then = new[] { "option=QWJG01|1", "option=QWJG02|1", "!option=QWJG03|1" } },
                new { Url = pldr, Steps = new[] { "txtXLXHID=QW-KVV", "chkXLXHIDJQPP=on" }, Then = new[] { "option=QWJG01|1", "!option=QWJG02|1", "!option=QWJG03|1" } },
                new { Url = pldr, Steps = new[] { "txtXLGGID=2×1.5+1×1" }, Then = new[] { "option=QWJG02|1", "!option=QWJG01|1", "!option=QWJG03|1" } },
                new { Url = pldr, Steps = new[] { "txtXLGGID=2×1.5", "chkXLGGIDJQPP=on" }, Then = new[] { "option=QWJG01|1", "option=QWJG03|1", "!option=QWJG02|1" } },
                new { Url = detail, Steps = new[] { "PriceTableList=QWJGB001", "ModelBox=QW-KVV", "ModelExactCheck=on" }, Then = new[] { "option=QWJG01|1", "!option=QWJG02|1" } },
                new { Url = detail, Steps = new[] { "PriceTableList=QWJGB001", "SpecBox=2×1.5+1×1" }, Then = new[] { "option=QWJG02|1", "!option=QWJG01|1" } },
                new { Url = detail, Steps = new[] { "PriceTableList=QWJGB001", "SpecBox=2×1.5", "SpecExactCheck=on" }, Then = new[] { "option=QWJG01|1", "option=QWJG03|1", "!option=QWJG02|1" } },
                new { Url = detail2, Steps = new[] { "PriceTableList=QWJGB001", "ModelBox=QW-KVV", "ModelExactCheck=on" }, Then = new[] { "option=QWJG01|1", "!option=QWJG02|1" } },
                new { Url = detail2, Steps = new[] { "PriceTableList=QWJGB001", "SpecBox=2×1.5", "SpecExactCheck=on" }, Then = new[] { "option=QWJG01|1", "option=QWJG03|1", "!option=QWJG02|1" } },
                new { Url = "CXBJDQuery.aspx?UMID=100860046", Steps = new[] { "Model=QW-KVV,QW-VV" }, Then = new[] { "checked=ModelFuzzyMatch" } },
                new { Url = "XSBJYWPZ_MRXHDYQuery.aspx?UMID=100860062", Steps = new[] { "txtXLXHID=QW-KVV,QW-VV" }, Then = new[] { "checked=chkXLXHIDJQPP" } },
                new { Url = "XLXSBJCXQuery.aspx?UMID=100860069", Steps = new[] { "ModelNumberText=QW-KVV,QW-VV" }, Then = new[] { "checked=ModelNumberExactCheck" } },
                new { Url = "CLHQList.aspx?UMID=100860003", Steps = new[] { "chkHQWS=on", "datCKRQ=2026-01-05" }, Then = new[] { "disabled=chkHQWS", "!checked=chkHQWS" } },
                new { Url = "WLHQList.aspx?UMID=100860032", Steps = new[] { "TodayQuoteCheck=on", "ReferenceDateBox=2026-01-05" }, Then = new[] { "disabled=TodayQuoteCheck", "!checked=TodayQuoteCheck" } },
                new { Url = "BJFLInfo.aspx?p.XLXSBJFL_BJFLID=QW01&_action=Edit&UMID=100860023", Steps = new[] { "cbxTZJGBBJ=1" }, Then = new[] { "disabled=chkTZBJBJBB", "!checked=chkTZBJBJBB" } },
                new { Url = "XLXSBJCLInfo.aspx?p.XLXSBJCL_BJCLID=QWCL01&_action=Edit&UMID=100860012", Steps = new[] { "cbxZCSC=QWSC1" }, Then = new[] { "option=QW铜A", "option=QW铜B", "!option=QW铝A" } },
                new { Url = "BWXMLKB.aspx?p.XLXSBJCL_BJCLID=QWCL01&_action=Edit&UMID=100860012", Steps = new[] { "cbxZCSC=QWSC2" }, Then = new[] { "option=QW铝A", "!option=QW铜A" } },
            };
            var failed = new System.Collections.Generic.List<string>();
            foreach (var c in cases)
            {
                SiteFixture.Response page = site.Get(c.Url);
                // A market query opens from its list, whose query button gives it today's date.
                if (c.Url.Contains("List.aspx")) page = site.PostBack(page, "ctl00$btnStdQuery");
                foreach (string step in c.Steps)
                {
                    string[] nv = step.Split(new[] { '=' }, 2);
                    page = site.PostBack(SiteFixture.Typed(page, nv[0], nv[1]), "ctl00$MasterCenter$" + nv[0]);
                }
                foreach (string t in c.Then)
                {
                    string[] kv = t.TrimStart('!').Split(new[] { '=' }, 2);
                    string pattern = kv[0] == "option" ? "<option[^>]*value=\"" + Regex.Escape(kv[1]) + "\""
                        : "<input[^>]*name=\"[^\"]*\\$" + kv[1] + "\"[^>]*\\s" + kv[0] + "=";
                    if (Regex.IsMatch(page.Body, pattern) == t.StartsWith("!")) failed.Add(c.Url + " " + string.Join(", ", c.Steps) + ": " + t);
                }
            }
            Assert.Equal("", string.Join("\n", failed));
        }
    }
}
