// Jobs that hang on the SQL the code writes and the tables it writes to, done as a user does them through
// the site, on the records of tests/data/zsqldata.sql.
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class SqlDataJobTests
    {
        private readonly SiteFixture site;

        public SqlDataJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void BasicModelExceptionOfRule3SavesAnEdit()
        {
            SiteFixture.Response card = site.Get("TZYZBJ3_BSY3Info.aspx?p.XLXSBJDYZZ3BSY3_XLJBXHID=SD-YJV&_action=Edit&UMID=100860022");
            Assert.Contains("保存成功", Messages(site.PostBack(Typed(card, "txtBZ", "新备注"), "ctl00$btnStdSave")));
            Assert.Equal("新备注", Scalar("select XLXSBJDYZZ3BSY3_BZ from XLXSBJDYZZ3BSY3 where XLXSBJDYZZ3BSY3_XLJBXHID = 'SD-YJV'"));
        }
    }
}
