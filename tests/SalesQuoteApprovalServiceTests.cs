// The salesperson quote approval service (100860060) called over ServiceGateway.ashx as its
// clients call it, on the quotes of tests/data/scservice.sql: the quote and its lists, the rate
// summary of its lines, its PDF from the seeded report layout, and the project list.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class SalesQuoteApprovalServiceTests
    {
        private readonly SiteFixture site;
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");

        public SalesQuoteApprovalServiceTests(SiteFixture site) { this.site = site; }

        private string Scalar(string sql) { return db.ExecScalar(new SqlBuilder(db) { Text = sql }).ToString(); }

        [Fact]
        public void AQuoteWhoseExtraFieldsDoNotApplyAtItsStepIsReadAndListed()
        {
            // The extra field of tests/data/quote.sql (KZZF01, category QT01, step 0010) does not apply
            // to SCBJD0001 (category SC01, step 0020): its stored payment term is cleared in the answer.
            foreach (JToken q in new[] { site.Call(100860060, "GetInfobyKey", "{\"Key\":\"SCBJD0001\"}"), site.Call(100860060, "GetInfobyWF", "{\"sWFID\":\"XLXSBJ_BJD\",\"dWFINST\":930001}") })
            {
                Assert.Equal("华东电网物资公司", (string)q["XLXSBJD_KH"]);
                Assert.Equal("", (string)q["ExtendString01"]);
            }
            Assert.Equal("款到发货", Scalar("select XLXSBJKZXX_KZZF01 from XLXSBJKZXX where XLXSBJKZXX_BJDID='SCBJD0001'"));
            JToken list = site.Call(100860060, "GetWXSYBJSPList", "{\"iNUM\":20,\"iRec\":1,\"BJRQS\":\"\",\"BJRQZ\":\"\",\"BJZJES\":\"\",\"BJZJEZ\":\"\",\"KH\":\"\",\"XM\":\"\",\"BJDID\":\"SCBJD0001\"}");
            Assert.Equal("13000.00", (string)list["Infos"].Single()["BidTotalAmount"]);
        }

        [Fact]
        public void ASavedSchemeWithTheBuyingUnitListsItsQuotes()
        {
            // The saved scheme names the buying unit 本公司 (GS 01), the unit of SCBJD0001.
            db.ExecSQL(new SqlBuilder(db) { Text = "insert into NAMEDQUERY (NQUSRID, NQMDID, NQCLASSNAME, NQNAME, NQCONDITION, NQPUBLIC) values ('ADMIN', 100860060, 'XSYBJSQList', '需货单位', 'XHDW=本公司^|BJDID=SCBJD0001^', 'N')" });
            try
            {
                JToken list = site.Call(100860060, "GetXSYBJSPListByFA", "{\"iNUM\":20,\"iRec\":1,\"sNQNAME\":\"需货单位\"}");
                Assert.Equal("SCBJD0001", (string)list["Infos"].Single()["XLXSBJD_BJDID"]);
            }
            finally { db.ExecSQL(new SqlBuilder(db) { Text = "delete from NAMEDQUERY where NQNAME = '需货单位'" }); }
        }

        [Fact]
        public void TheLineSummaryCarriesEachLinesBasePriceRate()
        {
            JToken rows = site.Call(100860060, "GetXSBJSPJCLInfoList", "{\"BJDID\":\"SCBJD0001\",\"BJFL\":\"SC01\",\"HZFS\":\"0\",\"XSMX\":\"Y\",\"XSXJ\":\"Y\"}")["Infos"];
            Assert.Equal("表价价差率:-25.0000", (string)rows.Single(r => (string)r["XLXSBJDMX_BJCP"] == "YJV 3*120")["XLXSBJDMX_JCL"]);
            // The total's rate from the sums: (-2000 - 1000) / 13000 = -23.08 %.
            Assert.Equal("表价价差率:-23.0800", (string)rows.Single(r => (string)r["HZFS"] == "合计：")["XLXSBJDMX_JCL"]);
        }

        [Fact]
        public void TheQuotePdfIsMadeFromTheSeededLayout()
        {
            JToken layout = site.Call(100860060, "GetListBBYS", "{}").Single();
            Assert.Equal("1", (string)layout["CodeID"]);
            double group = (double)site.Call(100860060, "ReportPDFByBBYSXH", "{\"sBJDID\":\"SCBJD0002\",\"sBBYSXH\":\"" + layout["CodeID"] + "\"}");
            Assert.Equal(group.ToString(), Scalar("select XLXSBJD_BBYSDOCID from XLXSBJD where XLXSBJD_BJDID='SCBJD0002'"));
            byte[] pdf = Convert.FromBase64String(Scalar("select encode(DOCFILE_CONTENT, 'base64') from DOCFILE where DOCFILE_GROUPID=" + group));
            // The PDF's text maps (ToUnicode) hold each character it draws: the customer's name and the quote's id.
            string streams = string.Concat(Regex.Matches(Encoding.GetEncoding(28591).GetString(pdf), "stream\r?\n").Cast<Match>().Select(m => Inflate(pdf, m.Index + m.Length)));
            foreach (char c in "江南建设集团SCBJD0002")
                Assert.Contains("><" + ((int)c).ToString("X4") + ">", streams);
        }

        private static string Inflate(byte[] pdf, int at)
        {
            try
            {
                using (var d = new DeflateStream(new MemoryStream(pdf, at + 2, pdf.Length - at - 2), CompressionMode.Decompress))
                using (var r = new StreamReader(d, Encoding.GetEncoding(28591))) return r.ReadToEnd();
            }
            catch (IOException) { return ""; }
        }

        [Fact]
        public void TheProjectListComesFromPreSalesProjectsOnly()
        {
            JToken projects = site.Call(100860060, "GetXMList", "{\"XM\":\"变电站\",\"XMLY\":\"YXXM\"}");
            Assert.Equal("SCXM01 城南变电站改造", string.Join("|", projects.Select(p => p["CodeID"] + " " + p["CodeMC"])));
            Assert.Empty(site.Call(100860060, "GetXMList", "{\"XM\":\"变电站\",\"XMLY\":\"\"}"));
        }
    }
}
