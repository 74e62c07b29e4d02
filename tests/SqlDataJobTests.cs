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

        [Fact]
        public void QuoteLimitedMaterialSavesWithItsMaintenanceTime()
        {
            const string clear = "delete from XLXSBJXDWL where XLXSBJXDWL_XLXHID = 'SD-VV'";
            Scalar(clear);
            try
            {
                SiteFixture.Response card = site.Get("XSBJYWPZ_BJXDWLInfo.aspx?_action=ADD&UMID=100860062");
                card = site.PostBack(Typed(Typed(Typed(Typed(card, "cbxXLXHID", "SD-VV"), "txtXLGGID", "3×120"), "cbxXLBZID", "GB"), "txtWLID", "SAWL0001"), "ctl00$MasterCenter$txtWLID");
                Assert.Contains("保存成功", Messages(site.PostBack(card, "ctl00$btnStdSave")));
                Assert.Equal("SAWL0001 1", Scalar("select XLXSBJXDWL_WLID||' '||count(XLXSBJXDWL_WHSJ) from XLXSBJXDWL where XLXSBJXDWL_XLXHID = 'SD-VV' group by XLXSBJXDWL_WLID"));
            }
            finally { Scalar(clear); }
        }
    }
}
