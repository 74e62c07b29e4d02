// Jobs of the services (sales order and contract to quote and their quote delete, extra information, price table adjustment) called
// through the service gateway as their callers call them, and of the freight list (records of
// tests/data/sdservices.sql).
using System;
using System.Data;
using System.Net;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPROAS;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class SdServiceJobTests
    {
        /// <summary>
        /// Fixture shared by the "Site" collection; its Call posts to the running site with the
        /// ADMIN session cookie and asserts the gateway answered ok.
        /// </summary>
        private readonly SiteFixture site;
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");

        public SdServiceJobTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// Returns only the first table of the data set, so the tests read each result by row and
        /// column position in their select list.
        /// </summary>
        private DataTable Rows(string sql) { return db.OpenDataSet(sql).Tables[0]; }

        [Fact]
        public void SalesOrderQuotePricesItsLinesFromThePriceTable()
        {
            // The quote is read back under the sales order id joined by "_" to the price type
            // sJGLX: SO-SD01 with A gives SO-SD01_A.
            JToken r = site.Call(100860076, "CreateXLXSBJD", "{\"sSOID\":\"SO-SD01\",\"fTJ\":72000,\"fLJ\":20000,\"sJGLX\":\"A\",\"sUserID\":\"ADMIN\"}");
            Assert.True((bool)r["Success"], (string)r["ErrorMessage"]);
            DataTable lines = Rows("select XLXSBJDMX_YWXH, XLXSBJDMX_CPBJ, XLXSBJDMX_BJJE from XLXSBJDMX where XLXSBJDMX_BJDID = 'SO-SD01_A' order by XLXSBJDMX_YWXH");
            Assert.Equal(123.46m, Convert.ToDecimal(lines.Rows[0][1]));
            Assert.Equal(12346m, Convert.ToDecimal(lines.Rows[0][2]));
            // The header total is the sum of the line amounts: 12346 + 11375 = 23721. The first
            // line's 12346 at a price of 123.46 is 100 units.
            Assert.Equal(11375m, Convert.ToDecimal(lines.Rows[1][2]));
            Assert.Equal(23721m, Convert.ToDecimal(Rows("select XLXSBJD_ZJE from XLXSBJD where XLXSBJD_BJDID = 'SO-SD01_A'").Rows[0][0]));
            // A second call with the same order and price type is refused. Because Call has
            // already asserted the gateway answered ok, the refusal arrives as the result's
            // ErrorMessage, not as a gateway error.
            Assert.Equal("已存在当前报价单号的记录，不允许重复生成！", (string)site.Call(100860076, "CreateXLXSBJD", "{\"sSOID\":\"SO-SD01\",\"fTJ\":72000,\"fLJ\":20000,\"sJGLX\":\"A\",\"sUserID\":\"ADMIN\"}")["ErrorMessage"]);
        }

        [Fact]
        public void SalesOrderQuoteOfACategoryWithMaterialRulesTakesNoPriceTableAsItsPriceSource()
        {
            // Category QT01 given a quote-day material rule: the quote's material price source is none ('ZZZZZZZZ').
            const string clear = "delete from XLXSBJFLBJRHQCL where XLXSBJFLBJRHQCL_BJFLID = 'QT01';"
                + "delete from XLXSBJDMX where XLXSBJDMX_BJDID = 'SO-SD01_R'; delete from XLXSBJD where XLXSBJD_BJDID = 'SO-SD01_R'";
            // Runs the clearing statements first, so that leftovers from an earlier run do not
            // remain. It then adds the rule row for QT01, and the finally block removes it again
            // along with the quote.
            SiteFixture.Scalar(clear + ";insert into XLXSBJFLBJRHQCL (XLXSBJFLBJRHQCL_BJFLID, XLXSBJFLBJRHQCL_BJCLID) values ('QT01', 'QTCU')");
            try
            {
                // Price type R keeps this quote (SO-SD01_R) apart from the A quote made by the
                // first test.
                site.Call(100860076, "CreateXLXSBJD", "{\"sSOID\":\"SO-SD01\",\"fTJ\":72000,\"fLJ\":20000,\"sJGLX\":\"R\",\"sUserID\":\"ADMIN\"}");
                // Trim drops any padding the column returns around the code.
                Assert.Equal("ZZZZZZZZ", Rows("select XLXSBJD_CLHQJGBID from XLXSBJD where XLXSBJD_BJDID = 'SO-SD01_R'").Rows[0][0].ToString().Trim());
            }
            finally { SiteFixture.Scalar(clear); }
        }

        [Fact]
        public void QuoteDeleteOfTheOrderAndContractServicesNeedsASignedInCaller()
        {
            // The program's own registrations (src/Mac.cs).
            var mac = new Mac();
            // The same delete method is checked on both the sales-order service and the contract
            // service.
            foreach (int umid in new[] { 100860076, 100860087 })
            {
                // Each pass recreates a bare quote row, so the second service has a row to delete
                // after the first pass removed it.
                SiteFixture.Scalar("delete from XLXSBJD where XLXSBJD_BJDID = 'SDDEL01'; insert into XLXSBJD (XLXSBJD_BJDID) values ('SDDEL01')");
                // This call goes straight to ServiceGateway in the test process with the program's
                // own registrations, not through the site's signed-in session. It must answer 401
                // and leave the row in place.
                Assert.Equal(401, ServiceGateway.Call(mac, umid.ToString(), "DelteXLXSBJD", "{\"sBJDID\":\"SDDEL01\"}", false).Status);
                Assert.Equal(1, Rows("select 1 from XLXSBJD where XLXSBJD_BJDID = 'SDDEL01'").Rows.Count);
                // The same call made through the site with the ADMIN cookie succeeds and removes
                // the row.
                Assert.True((bool)site.Call(umid, "DelteXLXSBJD", "{\"sBJDID\":\"SDDEL01\"}")["Success"]);
                Assert.Equal(0, Rows("select 1 from XLXSBJD where XLXSBJD_BJDID = 'SDDEL01'").Rows.Count);
            }
        }

        [Fact]
        public void SalesOrderQuoteNotesTheOrderLineOnlyOnALineWithoutModelOrSpec()
        {
            // Line 1's material has no cable record (model and spec "/"), line 2's has one.
            const string clear = "delete from XLXSBJDMX where XLXSBJDMX_BJDID = 'SO-SD03_A'; delete from XLXSBJD where XLXSBJD_BJDID = 'SO-SD03_A';"
                + "delete from SOMX where SOMX_SOID = 'SO-SD03'; delete from SO where SO_SOID = 'SO-SD03'";
            SiteFixture.Scalar(clear + ";insert into SO (SO_SOID, SO_DDRQ, SO_TXY, SO_BMID, SO_XSQYID, SO_LXR, SO_LXDH) values ('SO-SD03', '2026-12-13', ' ', '01', ' ', '王五', '13700000000');"
                + "insert into SOMX (SOMX_SOID, SOMX_SOXH, SOMX_WLID, SOMX_XQSL, SOMX_JLDW) values ('SO-SD03', 1, 'WLSD-X', 10, '米'), ('SO-SD03', 2, 'WLSD-1', 100, '米')");
            try
            {
                site.Call(100860076, "CreateXLXSBJD", "{\"sSOID\":\"SO-SD03\",\"fTJ\":72000,\"fLJ\":20000,\"sJGLX\":\"A\",\"sUserID\":\"ADMIN\"}");
                DataTable lines = Rows("select XLXSBJDMX_XLXHID, XLXSBJDMX_BZ from XLXSBJDMX where XLXSBJDMX_BJDID = 'SO-SD03_A' order by XLXSBJDMX_XH");
                Assert.Equal("/", lines.Rows[0][0].ToString().Trim());
                // The note has the form 【order id|order line】material, here 【SO-SD03|1】WLSD-X.
                Assert.Equal("【SO-SD03|1】WLSD-X", lines.Rows[0][1].ToString().Trim());
                Assert.Equal("", lines.Rows[1][1].ToString().Trim());
            }
            finally { SiteFixture.Scalar(clear); }
        }

        [Fact]
        public void ExtraInformationRefusesARequiredNumberLeftZero()
        {
            // ExtraNumber01 is left out, so the required distance stays zero and the record is
            // refused without any row being written.
            JToken r = site.Call(100860083, "InsertRecord", "{\"info\":{\"BJDID\":\"SDFJ0001\",\"WPID\":\"0090\",\"ExtraText02\":\"南京\"}}");
            Assert.Equal("运输距离不允许为零！", (string)r["StateMessage"]["Message"]);
            Assert.Equal(0, Rows("select 1 from XLXSBJKZXX where XLXSBJKZXX_BJDID = 'SDFJ0001'").Rows.Count);
            r = site.Call(100860083, "InsertRecord", "{\"info\":{\"BJDID\":\"SDFJ0001\",\"WPID\":\"0090\",\"ExtraNumber01\":35,\"ExtraText02\":\"南京\"}}");
            // An empty message means the record was accepted. The value 35 lands in
            // XLXSBJKZXX_KZSZ01.
            Assert.Equal("", (string)r["StateMessage"]["Message"]);
            Assert.Equal(35m, Convert.ToDecimal(Rows("select XLXSBJKZXX_KZSZ01 from XLXSBJKZXX where XLXSBJKZXX_BJDID = 'SDFJ0001'").Rows[0][0]));
        }

        [Fact]
        public void PriceTableAdjustmentFromSourceDMovesThePricesByTheFactor()
        {
            site.Call(100860077, "AsyncDoJGBTJ", "{\"objJGB\":{\"JGBID\":\"88180101\",\"DetailNo\":\"JGB\",\"AdjustSource\":\"D\",\"DecimalPlaces\":2,\"SettlementRatioMode\":\"R\",\"BatchNo\":\"M\"}}");
            // The adjustment state is read right after the call and must already be S.
            Assert.Equal("S", Rows("select XLXSJGB_TJZT from XLXSJGB where XLXSJGB_JGBID = '88180101'").Rows[0][0].ToString().Trim());
            DataTable lines = Rows("select XLXSJGBMX_WSBJ, XLXSJGBYZZ0_YZZ01 from XLXSJGBMX join XLXSJGBYZZ0 on XLXSJGBYZZ0_JGBID = XLXSJGBMX_JGBID and XLXSJGBYZZ0_XH = XLXSJGBMX_XH where XLXSJGBMX_JGBID = '88180101' order by XLXSJGBMX_XH");
            Assert.Equal(105m, Convert.ToDecimal(lines.Rows[0][0]));
            Assert.Equal(45m, Convert.ToDecimal(lines.Rows[1][0]));
            Assert.Equal(5m, Convert.ToDecimal(lines.Rows[1][1]));
        }

        [Fact]
        public void FreightListOpensTheCardOfTheRowsMethod()
        {
            // The list is filtered by freight method 2 before a row is chosen.
            SiteFixture.Response list = site.Get("BJYFList.aspx?UMID=100860071&Condition=" + WebUtility.UrlEncode("YFJSFS=2^运金比例"));
            Assert.Contains(">江苏省<", list.Body);
            // Counts the data-keys markers that come before the 江苏省 cell, minus one. If two
            // markers precede it, the zero-based row index is 1.
            int row = Regex.Matches(list.Body.Substring(0, list.Body.IndexOf(">江苏省<")), "data-keys=").Count - 1;
            // Puts that index into the hidden __LISTSEL field, which holds -1 when nothing is
            // selected, as clicking the row would.
            string body = Regex.Replace(list.Body, "name=\"__LISTSEL\"[^>]*value=\"-1\"", m => m.Value.Replace("\"-1\"", "\"" + row + "\""));
            SiteFixture.Response card = site.PostBack(new SiteFixture.Response { Url = list.Url, Body = body }, "ctl00$btnStdEdit");
            Assert.Contains("BJYF_JEBLInfo.aspx", card.Url);
            // The card opens on region 320000, and its ratio field holds 5.0000.
            Assert.Contains("XLXSBJDQYFZB_XZQHID=320000", card.Url);
            Assert.Matches("value=\"5.0000\" name=\"ctl00\\$MasterCenter\\$txtTCPBL\"", card.Body);
        }
    }
}
