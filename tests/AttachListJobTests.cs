// The attachment list on a page (gtAttachList): a category's price template file, added on its card in 修改,
// goes into a new document group that the category's row keeps; a later file takes its place
// (tests/data/attachlist.sql).
using System.Text;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class AttachListJobTests
    {
        private const string P = "ctl00$MasterCenter$altAttachList$";
        private readonly SiteFixture site;

        public AttachListJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void CategoryKeepsItsOneTemplateFileInTheGroupItsRowNames()
        {
            SiteFixture.Response card = site.Get("BJFLInfo.aspx?p.XLXSBJFL_BJFLID=AL01&_action=Edit&UMID=100860023");
            card = site.PostBack(card, P + "add", "", P + "file", "旧模板.xlsx", Encoding.UTF8.GetBytes("旧"));
            card = site.PostBack(card, P + "add", "", P + "file", "价格模板.xlsx", Encoding.UTF8.GetBytes("新模板"));
            Assert.Contains("<li>价格模板.xlsx</li>", card.Body);
            Assert.DoesNotContain("旧模板.xlsx", card.Body);
            Assert.Contains("保存成功", Messages(site.PostBack(card, "ctl00$btnStdSave")));
            Assert.Equal("价格模板.xlsx:9", Scalar("select string_agg(DOCFILE_FILENAME || ':' || DOCFILE_FILESIZE, ',') from DOCFILE"
                + " where DOCFILE_GROUPID = (select XLXSBJFL_JGMBGRPID::numeric from XLXSBJFL where XLXSBJFL_BJFLID = 'AL01')"));
        }
    }
}
