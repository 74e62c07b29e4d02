// A sales contract made from a quote (tests/data/quotecontract.sql): through the salesperson quote
// approval service (100860060 InsertXSHT) with a contract category, and by submitting the quote from
// its list to a workflow step whose option 自动生成合同 is Y. Each writes the contract (HT) and its
// lines (HTMX) from the quote's BJD rows.
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class QuoteContractJobTests
    {
        private readonly SiteFixture site;

        public QuoteContractJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void TheServiceMakesAContractWithTheQuotesLines()
        {
            string id = (string)site.Call(100860060, "InsertXSHT", "{\"sBJDID\":\"QHBJD01\",\"sXSHTFLID\":\"QH01\"}");
            Assert.DoesNotContain("Error###", id);
            Assert.Equal("QHBJD01|QH01|K0000001|城东配网|王五|15300.0000|N|XSHTDJ", Scalar("select HT_BJDID||'|'||HT_XSHTFLID||'|'||HT_KHIDE||'|'||HT_XMMC||'|'||HT_LXR||'|'||HT_HTJE||'|'||HT_XKXH||'|'||HT_WFID from HT where HT_JJDID = '" + id + "'"));
            // Line 2 is quoted before tax: 20 a metre gives 3539.82 of its 4000 before tax.
            Assert.Equal("1 QHWL01 100.0000 10000.0000,2 QHWL02 200.0000 3539.8200", Scalar("select string_agg(HTMX_BJDXH||' '||HTMX_WLID||' '||HTMX_XQSL||' '||HTMX_WSJE, ',' order by HTMX_XH) from HTMX where HTMX_JJDID = '" + id + "'"));
        }

        [Fact]
        public void AQuoteSubmittedToAStepThatMakesContractsGetsItsContract()
        {
            Scalar("insert into WFPOPT (WFPOPT_WFID, WFPOPT_WPID, WFPOPT_NAME, WFPOPT_VALUE) values ('XLXSBJ_BJD', '0030', '自动生成合同', 'Y')");
            try
            {
                SiteFixture.Response list = site.Get("XLBJDList.aspx?UMID=100860000");
                string row = Regex.Match(Regex.Match(list.Body, "<tr[^>]*QHBJD02[^>]*>").Value, "SelectListRow\\(this,(\\d+)\\)").Groups[1].Value;
                list.Body = Regex.Replace(list.Body, "(name=\"__LISTSEL\"[^>]*value=\")-1", "${1}" + row);
                Assert.Contains("提交成功", Messages(site.PostBack(list, "ctl00$btnStdWorkflow")));
                Assert.Equal("0030", Scalar("select XLXSBJD_WPID from XLXSBJD where XLXSBJD_BJDID = 'QHBJD02'"));
                // The contract goes on to its own review step; its line keeps the quote line's colour, standard and note.
                Assert.Equal("K0000001|城西配网改造工程|赵六|5650.0000|N|0030", Scalar("select HT_KHIDE||'|'||HT_XMMC||'|'||HT_LXR||'|'||HT_HTJE||'|'||HT_XKXH||'|'||HT_WPID from HT where HT_BJDID = 'QHBJD02'"));
                Assert.Equal("QHWL01 50.0000 5000.0000 黑色 国标 每盘500米 丙线", Scalar("select HTMX_WLID||' '||HTMX_XQSL||' '||HTMX_WSJE||' '||HTMX_HTYS||' '||HTMX_JSBZ||' '||HTMX_YZ||' '||HTMX_BZ from HTMX, HT where HTMX_JJDID = HT_JJDID and HT_BJDID = 'QHBJD02'"));
            }
            finally { Scalar("delete from WFPOPT where WFPOPT_WFID = 'XLXSBJ_BJD' and WFPOPT_NAME = '自动生成合同'"); }
        }
    }
}
