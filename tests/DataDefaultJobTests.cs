// Jobs that read columns the program's inserts leave to their default (records of
// tests/data/datadefault.sql): a rule card's print, the material sync of a price table line written
// without its 所依序号 and with a rule A factor, a usage request made from a quote's lines, the
// weights of a size table after a material column is appended, and the extra information service
// storing one record per quote.
using System;
using System.Net;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class DataDefaultJobTests
    {
        private readonly SiteFixture site;
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");

        public DataDefaultJobTests(SiteFixture site) { this.site = site; }

        private string Scalar(string sql) { return Convert.ToString(db.ExecScalar(new SqlBuilder(db) { Text = sql })); }
        private void Exec(string sql) { db.ExecSQL(new SqlBuilder(db) { Text = sql }); }

        /// <summary>The page with the answer Y to its confirm box key.</summary>
        private static SiteFixture.Response Yes(SiteFixture.Response page, string key)
        {
            return new SiteFixture.Response { Status = page.Status, Url = page.Url, Body = page.Body.Replace("</form>", "<input type=\"hidden\" name=\"__CONFIRM_" + key + "\" value=\"Y\"></form>") };
        }

        [Fact]
        public void RuleCardPrintsItsFactorValues()
        {
            // The rule B record of tests/data/tzyzbj.sql: factor BJ12 at 5 for sales unit 01.
            SiteFixture.Response printed = site.PostBack(site.Get("TZYZBJBInfo.aspx?p.XLXSBJDYZZB_JGBID=B0000001&p.XLXSBJDYZZB_SYDWID=01&p.XLXSBJDYZZB_YZID=BJ12&p.TJYZList=BJ12%7C&UMID=100860054&_action=View"), "ctl00$btnStdPrint");
            Assert.Equal(200, printed.Status);
            Assert.Contains("规则B调价因子", printed.Body);
            Assert.Contains("5.0000", printed.Body);
        }

        [Fact]
        public void MaterialSyncPricesALineWrittenWithoutItsDefaults()
        {
            // The rule A factor JZ08 adds up with JZ01 (one adjustment), as factors of one kind do.
            Exec("update XLXSTZYZ set XLXSTZYZ_TJYZID = 'JZ01', XLXSTZYZ_JJFS = 'JJ' where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_YZID = 'JZ08'");
            try
            {
                site.Call(100860077, "AsyncDoJGBTJ", "{\"objJGB\":{\"JGBID\":\"77180101\",\"DetailNo\":\"JGB\",\"AdjustSource\":\"D\",\"DecimalPlaces\":2,\"SettlementRatioMode\":\"R\",\"BatchNo\":\"M\"}}");
                Assert.Equal("S", Scalar("select XLXSJGB_TJZT from XLXSJGB where XLXSJGB_JGBID = '77180101'").Trim());
                // Base 100 plus JZ01's 5; JZ08 has no value for the line.
                Assert.Equal(105m, decimal.Parse(Scalar("select XLXSJGBMX_WSBJ from XLXSJGBMX where XLXSJGBMX_JGBID = '77180101'")));
            }
            finally { Exec("update XLXSTZYZ set XLXSTZYZ_TJYZID = 'JZ08', XLXSTZYZ_JJFS = 'JD' where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_YZID = 'JZ08'"); }
        }

        [Fact]
        public void UsageRequestMadeFromQuoteLinesOpens()
        {
            const string requests = "select XLXSBJYLZD_SQDH from XLXSBJYLZD where XLXSBJYLZD_BJDID = 'DDBJD00001'";
            try
            {
                site.PostBack(Yes(site.Get("CLYLZDSQOper.aspx?p.BJDID=DDBJD00001"), "IsQD"), "ctl00$MasterLargeToolbar$btnOK");
                SiteFixture.Response card = site.Get("CLYLZDSQInfo.aspx?p.XLXSBJYLZD_SQDH=" + Scalar(requests).Trim() + "&UMID=100860064&_action=Edit");
                Assert.Equal(200, card.Status);
                Assert.Contains("DDBJD00001", card.Body);
            }
            finally { Exec("delete from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH in (" + requests + "); delete from XLXSBJYLZD where XLXSBJYLZD_BJDID = 'DDBJD00001'"); }
        }

        [Fact]
        public void SizeTableWeighsTheAppendedMaterialColumn()
        {
            Exec("update XLXSTZYZ set XLXSTZYZ_BJCLID = 'CU' where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_YZID = 'JZ10'");
            try
            {
                SiteFixture.Response form = site.PostBack(site.Get("CLQDList.aspx"), "ctl00$btnStdQuery");
                form.Body = Regex.Replace(form.Body, "(<select[^>]*name=\"[^\"]*cbxJGCZB\".*?</select>)",
                    m => m.Value.Replace(" selected=\"selected\"", "").Replace("<option value=\"DDJG01|1\"", "<option selected=\"selected\" value=\"DDJG01|1\""), RegexOptions.Singleline);
                form = site.PostBack(form, "ctl00$MasterCenter$cbxJGCZB");
                SiteFixture.Response list = site.PostBack(site.PostBack(form, "ctl00$btnStdQuery"), "ctl00$MasterLargeToolbar$btnAppendMaterial", "dropdown");
                list = site.PostBack(Yes(list, "IsQD"), "ctl00$MasterLargeToolbar$btnAppendMaterial", "menu:JZ10|CU|铜价加点|10000001");
                site.PostBack(Yes(list, "IsQD"), "ctl00$MasterLargeToolbar$btnCalcMaterialWeight");
                // 1000 × 1 × (1 + 2/100) of the first column and 50 × 1 × (1 + 0) of the appended one.
                Assert.Equal(1070m, decimal.Parse(Scalar("select XLXSCLQD_CLZL from XLXSCLQD where XLXSCLQD_XLXHID = 'DD-KVV'")));
            }
            finally { Exec("delete from XLJGCZBLM where XLJGCZBLM_JGCZBID = 'DDJG01' and XLJGCZBLM_BJCLID = 'CU'; update XLXSTZYZ set XLXSTZYZ_BJCLID = null where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_YZID = 'JZ10'"); }
        }

        [Fact]
        public void ExtraInformationKeepsOneRecordPerQuote()
        {
            site.Call(100860083, "InsertRecord", "{\"info\":{\"BJDID\":\"DDFJ0001\",\"ExtraNumber01\":35}}");
            JToken again = site.Call(100860083, "InsertRecord", "{\"info\":{\"BJDID\":\"DDFJ0001\",\"ExtraNumber01\":36}}");
            Assert.NotEqual(0, (int)again["StateMessage"]["State"]);
            Assert.Equal("35.0000", Scalar("select string_agg(XLXSBJKZXX_KZSZ01::text, ',') from XLXSBJKZXX where XLXSBJKZXX_BJDID = 'DDFJ0001'"));
        }
    }
}
