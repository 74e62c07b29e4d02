// Price table factor values saved on their rule cards, one record a factor.
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class PriceFactorValueJobTests
    {
        private readonly SiteFixture site;

        public PriceFactorValueJobTests(SiteFixture site) { this.site = site; }

        /// <summary>按型号电压芯线结构主芯截面范围调表价 (TZYZJJ4List): a price table with two factors of its
        /// rule keeps a row's value of each factor, one record a factor.</summary>
        [Fact]
        public void Rule4RowOfATableWithTwoFactorsKeepsBothValues()
        {
            const string clear = "delete from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID = '40000001' and XLXSJGBYZZ4_XLXHID = 'SW-YJV'";
            const string factor = "update XLXSTZYZ set XLXSTZYZ_TJYS = '{0}', XLXSTZYZ_JGBID = '{1}' where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_YZID = 'JZ10'";
            Scalar(clear + "; " + string.Format(factor, "4", "40000001"));
            try
            {
                SiteFixture.Response list = site.Get("TZYZJJ4List.aspx?p.JGBID=40000001&_action=Refresh&UMID=100860047");
                SiteFixture.Response card = site.Get(WebUtility.HtmlDecode(Regex.Match(list.Body, "__LISTNEWURL\" value=\"([^\"]*)\"").Groups[1].Value));
                card = Typed(Typed(Typed(Typed(card, "cbxXLXHID", "SW-YJV"), "cbxDYDJID", "0.6/1kV"), "txtXXJGID", "3+1"), "txtZXJMSX", "95");
                SiteFixture.Response saved = site.PostBack(Typed(Typed(card, "txtTJYZ4", "2"), "txtTJYZ10", "3"), "ctl00$btnStdSave");
                Assert.Contains("保存成功", Messages(saved));
                Assert.Equal("JZ04:2,JZ10:3", Scalar("select string_agg(XLXSJGBYZZ4_YZID||':'||XLXSJGBYZZ4_YZZ::float8, ',' order by XLXSJGBYZZ4_YZID)"
                    + " from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID = '40000001' and XLXSJGBYZZ4_XLXHID = 'SW-YJV'"));
            }
            finally { Scalar(clear + "; " + string.Format(factor, "1", "10000001")); }
        }
    }
}
