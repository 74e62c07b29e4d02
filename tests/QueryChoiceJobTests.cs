// Query forms whose choices must reach their lists, as a user runs them (tests/data/querychoice.sql):
// the 表价组成 list of a price table keeps or drops its 材料成本 columns as its query form's
// 显示材料成本 box says.
using System.Text.RegularExpressions;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class QueryChoiceJobTests
    {
        private readonly SiteFixture site;

        public QueryChoiceJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void PriceBuildUpShowsMaterialCostsAsItsQueryFormSays()
        {
            SiteFixture.Response list = site.Get("XLJGB_BJZSDCList.aspx?p.JGBID=QC000001&UMID=100860001&_action=Dialog");
            Assert.Contains(">材料成本<", list.Body);
            // Queried as the form opens (the box ticked, as the list had it): the columns stay.
            SiteFixture.Response query = site.PostBack(list, "ctl00$btnStdQuery");
            Assert.Matches("显示材料成本</td><td><span[^>]*><input[^>]*checked", query.Body);
            list = site.PostBack(query, "ctl00$btnStdQuery");
            Assert.Contains(">材料成本<", list.Body);
            // The box unticked: the list drops them and keeps the materials' prices.
            query = site.PostBack(list, "ctl00$btnStdQuery");
            query.Body = Regex.Replace(query.Body, "(<input[^>]*name=\"ctl00\\$MasterCenter\\$chkBXSCLCB\"[^>]*?)\\s*checked=\"checked\"", "$1");
            list = site.PostBack(query, "ctl00$btnStdQuery");
            Assert.DoesNotContain(">材料成本<", list.Body);
            Assert.Contains(">材料价格(元/Kg)<", list.Body);
        }
    }
}
