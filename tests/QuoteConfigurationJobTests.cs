// Jobs of the quote configuration modules as a user runs them through the site.
using System.Data;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// Every class in the "Site" collection shares one SiteFixture, and xUnit never runs tests of
    /// one collection in parallel. That matters here because these tests change shared database
    /// rows.
    /// </summary>
    [Collection("Site")]
    public class QuoteConfigurationJobTests
    {
        private readonly SiteFixture site;

        public QuoteConfigurationJobTests(SiteFixture site) { this.site = site; }

        /// <summary>计算方式 JD multiplies the sheet's percentages (10 and 5 give 1.155); 01 adds them once (1.15), the mode's own cell being no percentage.</summary>
        [Theory]
        [InlineData("JD", "JD 1.155")]
        [InlineData("01", "01 1.15")]
        public void ModelMarkupSheetIsImportedByTheDialogsOkButton(string mode, string stored)
        {
            // The same delete runs before and after the import. A row left behind by an earlier
            // failed run therefore can't change the value read back, and the import always writes
            // a fresh row.
            const string clear = "delete from XLXSJGBXHDZB where XLXSJGBXHDZB_JGBXLXHID = 'TZJJ-VV' and XLXSJGBXHDZB_BJDXLXHID = 'TZJJ-YJV'";
            Scalar(clear);
            try
            {
                var t = new DataTable("Sheet1");
                // The headers must be the sheet's own headers. The single row puts 10 and 5 in the
                // two percentage columns and the mode under 计算方式.
                foreach (string c in new[] { "价格表线缆型号", "报价单线缆型号", "电压等级", "芯线结构", "主芯截面 >=", "主芯截面 <=", "对照后电压等级", "型号(%)", "阻燃A级(%)", "计算方式" }) t.Columns.Add(c);
                t.Rows.Add("TZJJ-VV", "TZJJ-YJV", "0.6/1kV", "3", "0", "100", "", "10", "5", mode);
                var ds = new DataSet();
                ds.Tables.Add(t);
                // GetTempFileName creates an empty file; appending ".xls" gives a second path, and
                // CreateExcel_NPOI writes the workbook there.
                string path = Path.GetTempFileName() + ".xls", message = "";
                TExcelData.CreateExcel_NPOI(path, ds, ref message);
                // The dialog is fetched and then posted back through its OK button, with the
                // workbook in the upload field.
                SiteFixture.Response done = site.PostBack(site.Get("XHJDDZB_DR.aspx?p.btnRefreshCID=x"),
                    "ctl00$MasterLargeToolbar$btnQD", "", "ctl00$MasterCenter$fupdPost", "markup.xls", File.ReadAllBytes(path));
                Assert.Contains("导入成功", Messages(done));
                // Worked for JD: 1.10 × 1.05 = 1.155. Worked for 01: 1 + 0.10 + 0.05 = 1.15. The
                // ::float8 cast makes the value print without a fixed scale, so the text is "JD
                // 1.155".
                Assert.Equal(stored, Scalar("select XLXSJGBXHDZB_YZZJSFS||' '||XLXSJGBXHDZB_YZZ::float8 from XLXSJGBXHDZB where XLXSJGBXHDZB_JGBXLXHID = 'TZJJ-VV' and XLXSJGBXHDZB_BJDXLXHID = 'TZJJ-YJV'"));
            }
            finally { Scalar(clear); }
        }

        [Fact]
        public void CategoryFactorIsTickedByADoubleClickOnItsRow()
        {
            // SW31 starts with no factors, so BJ02 can only come from the double click.
            Scalar("delete from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID = 'SW31'");
            SiteFixture.Response list = site.Get("BJFL_TJYZList.aspx?p.BJFLID=SW31&UMID=100860023");
            // Singleline lets \s* cross the line breaks between the row's tag and its first cell,
            // whose text must be BJ02.
            string row = Regex.Match(list.Body, "<tr[^>]*>\\s*<td>BJ02</td>", RegexOptions.Singleline).Value;
            // Decoding turns entity-encoded quotes back into plain quotes so the pattern can
            // match. Group 1 is the postback target and group 2 its argument.
            Match post = Regex.Match(WebUtility.HtmlDecode(row), "__doPostBack\\('([^']*)','([^']*)'\\)");
            Assert.True(post.Success, "the double click does not post back: " + row);
            list = site.PostBack(list, post.Groups[1].Value, post.Groups[2].Value);
            Assert.DoesNotContain("不允许勾选", Messages(list));
            // string_agg gives exactly "BJ02" only when one row exists; a duplicate would read
            // "BJ02,BJ02".
            Assert.Equal("BJ02", Scalar("select string_agg(XLXSBJFLYZ_YZID, ',') from XLXSBJFLYZ where XLXSBJFLYZ_BJFLID = 'SW31'"));
        }
    }
}
