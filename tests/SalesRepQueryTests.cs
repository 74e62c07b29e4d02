// The salesperson module (YWYList) queried through its query form as a user does.
using System.Net;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class SalesRepQueryTests
    {
        private readonly SiteFixture site;

        public SalesRepQueryTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void QueryWithNoUserChosenListsEverySalesperson()
        {
            // The form's user list starts on its empty choice, so an unchanged form lists the
            // salespeople of every user, not only those of the first user listed (ADMIN).
            SiteFixture.Response form = site.PostBack(site.Get("YWYList.aspx"), "ctl00$btnStdQuery");
            Assert.Contains("YWYQuery.aspx", form.Url);
            SiteFixture.Response list = site.PostBack(form, "ctl00$btnStdQuery");
            Assert.Contains("YWYList.aspx", list.Url);
            string body = WebUtility.HtmlDecode(list.Body);
            Assert.Contains("p.XSY_TXY=XSY01", body);
            Assert.Contains("p.XSY_TXY=BJY01", body);
        }
    }
}
