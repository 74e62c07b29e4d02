// Jobs that rest on the platform's own parts, driven over HTTP as a signed-in user: the services'
// saving of a model's values, an export's download, a page's charset.
using System;
using System.Data;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class PlatformJobTests
    {
        private readonly SiteFixture site;
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");

        public PlatformJobTests(SiteFixture site)
        {
            this.site = site;
        }

        private JObject Call(int service, string method, string args)
        {
            SiteFixture.Response r = site.Send(site.BaseUrl + "ServiceGateway.ashx?service=" + service + "&method=" + method, args, "application/json");
            JObject answer = JObject.Parse(r.Body);
            Assert.True((bool)answer["ok"], r.Body);
            return answer;
        }

        [Fact]
        public void AnExportOfTheListIsDownloaded()
        {
            // The material cost list, queried with its form's defaults (the first size-weight table).
            SiteFixture.Response list = site.Get("CLCBList.aspx");
            list = site.PostBack(site.PostBack(list, "ctl00$btnStdQuery"), "ctl00$btnStdQuery");
            SiteFixture.Response page = site.PostBack(list, "ctl00$MasterLargeToolbar$btnSJDC");
            string src = Regex.Match(page.Body, "iJLDCfrm.src = '([^']*)'").Groups[1].Value;
            Assert.Contains("TempFileDownload.ashx", src);
            SiteFixture.Response file = site.Send(new Uri(new Uri(page.Url), src).ToString(), null);
            Assert.Equal(200, file.Status);
            Assert.StartsWith("PK", file.Body);
        }

        [Fact]
        public void APageWithoutMasterSaysItIsUtf8()
        {
            SiteFixture.Response r = site.Get("BJCPJXDR.aspx");
            Assert.Equal(200, r.Status);
            Assert.Contains("charset=utf-8", r.ContentType);
        }

        [Fact]
        public void TheAttachmentServiceSavesAQuotesNumberDateAndMemoValues()
        {
            db.ExecSQL("delete from XLXSBJKZXX where XLXSBJKZXX_BJDID = '0000PJT1'");
            const string info = "{\"BJDID\":\"0000PJT1\",\"ExtraNumber01\":3.25,\"ExtraDate01\":\"2026-12-01\",\"ExtraMemo01\":\"memo\"";
            Call(100860083, "InsertRecord", "{\"info\":" + info + "}}");
            Call(100860083, "UpdateRecord", "{\"info\":" + info + ",\"ExtraNumber02\":7}}");
            DataRow row = db.OpenDataSet("select XLXSBJKZXX_KZSZ01, XLXSBJKZXX_KZSZ02, XLXSBJKZXX_KZRQ01, XLXSBJKZXX_KZWB01 from XLXSBJKZXX where XLXSBJKZXX_BJDID = '0000PJT1'").Tables[0].Rows[0];
            db.ExecSQL("delete from XLXSBJKZXX where XLXSBJKZXX_BJDID = '0000PJT1'");
            Assert.Equal(3.25m, Convert.ToDecimal(row[0]));
            Assert.Equal(7m, Convert.ToDecimal(row[1]));
            Assert.Equal(new DateTime(2026, 12, 1), Convert.ToDateTime(row[2]));
            Assert.Equal("memo", Convert.ToString(row[3]).Trim());
        }
    }
}
