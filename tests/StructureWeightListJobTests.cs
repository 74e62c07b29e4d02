// The structure size-weight table catalogue (JGCZBMLList, module 线缆销售报价结构尺重表) as a user
// runs it (tests/data/structureweight.sql records): a table picked by the query imports its weights
// through the list's 导入 and its 栏目 then lists the material column the import made.
using System.Net;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class StructureWeightListJobTests
    {
        private readonly SiteFixture site;

        public StructureWeightListJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void SelectedTableImportsItsWeightsAndListsItsColumns()
        {
            const string clear = "delete from XLJGCZBNR where XLJGCZBNR_JGCZBID = 'SWJG01'; delete from XLJGCZBLM where XLJGCZBLM_JGCZBID = 'SWJG01';"
                + " delete from XLXHJGCZBML where XLXHJGCZBML_JGCZBID = 'SWJG01'; delete from XLXHJGCZBNR where XLXHJGCZBNR_JGCZBID = 'SWJG01'";
            Scalar(clear);
            try
            {
                SiteFixture.Response list = Typed(site.Get("JGCZBMLList.aspx?Condition=" + WebUtility.UrlEncode("JGCZBID=SWJG01^SWJG01")), "__LISTSEL", "0");
                byte[] file = ExcelImportJobTests.Sheet("尺重", new[] { "型号", "规格", "标准", "电压等级", "铜" }, new[] { "SW-YJV", "3×95", "GB", "0.6/1kV", "950" });
                SiteFixture.Response done = site.PostBack(site.Get(Opened(site.PostBack(list, "ctl00$MasterLargeToolbar$btnDR"))),
                    "ctl00$MasterLargeToolbar$btnImport", "", "ctl00$MasterCenter$fupdPost", "weights.xls", file);
                Assert.DoesNotContain("alert(", done.Body);
                Assert.Equal("SW-YJV 3×95 950", Scalar("select XLJGCZBNR_LMNR01||' '||XLJGCZBNR_LMNR02||' '||XLJGCZBNR_LMNR05 from XLJGCZBNR where XLJGCZBNR_JGCZBID = 'SWJG01'"));
                SiteFixture.Response columns = site.Get(Opened(site.PostBack(list, "ctl00$MasterLargeToolbar$btnJGCZBLM")));
                Assert.Contains(">第01列<", columns.Body);
            }
            finally { Scalar(clear); }
        }
    }
}
