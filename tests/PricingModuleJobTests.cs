// Jobs of the pricing modules a new user opens from the start page (records of tests/data, as the
// other list tests use them).
using System;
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
    /// Drives pricing pages through the shared SiteFixture. Two list pages are fetched with a
    /// Condition query and their HTML is checked for expected cells. An import page receives a
    /// generated workbook by postback, and the database is then read back. The import test deletes
    /// its rows before and after, so each run starts from the same state.
    /// </summary>
    [Collection("Site")]
    public class PricingModuleJobTests
    {
        private readonly SiteFixture site;

        public PricingModuleJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void FeedbackStatisticsNamesTheQuoteCategoryOfItsQuery()
        {
            // Condition holds FIELD=value pairs separated by ^| and closed by ^, escaped together
            // as one query parameter.
            SiteFixture.Response list = site.Get("XLXSBJFKTJList.aspx?UMID=100860134&Condition=" + Uri.EscapeDataString("CXFW=ALL^|BJDID=QTBJD0001^|BJRQS=^"));
            // Matching >text< requires the value to be an element's whole text, not part of a
            // longer one.
            Assert.Contains(">QTBJD0001<", list.Body);
            Assert.Contains(">电力电缆报价<", list.Body);
        }

        [Fact]
        public void QuoteStatisticsBySalesUnitCountsItsQuotes()
        {
            // SCBJD0001 (tests/data/scservice.sql) is sold by the unit 本公司 (GS 01).
            SiteFixture.Response list = site.Get("BJDTJList.aspx?UMID=100860063&Condition=" + Uri.EscapeDataString("DCBJCXSY=TRUE^|BJRQS=2026-12-01^|BJRQZ=2026-12-31^|KH=华东电网物资公司^|HZFS=KH^|XSDW=本公司^"));
            Assert.Contains(">华东电网物资公司<", list.Body);
        }

        [Fact]
        public void ModelAttributeImportConfirmsTheMarkedAttributes()
        {
            const string clear = "delete from XLXHCPTXWH where XLXHCPTXWH_XLXHFJSX = '导入测试属性'";
            // Clearing first removes rows left by an earlier failed run, so the final aggregate
            // sees only this run's rows.
            Scalar(clear);
            try
            {
                var t = new DataTable("Sheet1");
                t.Columns.Add("型号"); t.Columns.Add("导入测试属性");
                // Only the model marked Y should be confirmed; the blank mark on TZJJ-VV keeps it
                // out.
                t.Rows.Add("TZJJ-YJV", "Y"); t.Rows.Add("TZJJ-VV", "");
                var ds = new DataSet(); ds.Tables.Add(t);
                string path = Path.GetTempFileName() + ".xls", message = "";
                TExcelData.CreateExcel_NPOI(path, ds, ref message);
                // The fetched page is posted back as its confirm button, with the workbook in the
                // upload control as attributes.xls.
                SiteFixture.Response done = site.PostBack(site.Get("DRXLXHCPTXWH.aspx?p.btnRefreshCID=x&UMID=100860167"),
                    "ctl00$MasterLargeToolbar$btnConfirm", "", "ctl00$MasterCenter$fupdPost", "attributes.xls", File.ReadAllBytes(path));
                Assert.Contains("导入成功", Messages(done));
                // The aggregate equals a single id only when exactly one row matches.
                Assert.Equal("TZJJ-YJV", Scalar("select string_agg(trim(XLXHCPTXWH_XLXHID), ',') from XLXHCPTXWH where XLXHCPTXWH_XLXHFJSX = '导入测试属性'"));
            }
            finally { Scalar(clear); }
        }
    }
}
