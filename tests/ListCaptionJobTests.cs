// Lists that name what their rows hold: the freight list its regions, the category's role columns (tests/data/zlistcaption.sql).
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class ListCaptionJobTests
    {
        private readonly SiteFixture site;

        public ListCaptionJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void FreightListNamesTheRegionOfARule()
        {
            // 运费 新增: a city's rule of method 1; the list's 地区 names it as province and city.
            SiteFixture.Response card = site.Get("BJYF_YJYZInfo.aspx?p.XLXSBJDQYFZB_YFJSFS=1&_action=Add&UMID=100860071");
            card = site.PostBack(Typed(card, "ctl00$MasterCenter$cbxKHSZDPRO", "440000"), "ctl00$MasterCenter$cbxKHSZDPRO");
            card = site.PostBack(Typed(card, "ctl00$MasterCenter$cbxKHSZDCITY", "440100"), "ctl00$MasterCenter$cbxKHSZDCITY");
            Assert.Contains("设置成功", Messages(site.PostBack(Typed(card, "ctl00$MasterCenter$grdSHD$v0_2", "130"), "ctl00$btnStdOK")));
            Assert.Contains(">广东省广州市<", site.Get("BJYFList.aspx?UMID=100860071").Body);
        }

        [Fact]
        public void CategoryColumnHidingNamesItsFourthRole()
        {
            // 报价分类 按角色隐藏栏目: the roles 询价员, 审价员, 核价员 and the rest (QTR, role kind Q).
            SiteFixture.Response page = site.Get("BJFLJSLM.aspx?p.BJFLID=QT01&p.BJFLMC=x&_action=None&UMID=100860023");
            Assert.Contains(">核价员</th><th scope=\"col\">其他人<", page.Body);
        }
    }
}
