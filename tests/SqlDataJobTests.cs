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

        /// <summary>A new quote of category SD02 with a line typed in the card's grid (YJV 3×120 0.6/1kV, 2 Km), saved; its quote number.</summary>
        private string NewQuote()
        {
            // Prefix of the grid's cell inputs; the number after v0_ is the column index.
            const string grid = "ctl00$MasterCenter$grdQuotationItems$v0_";
            SiteFixture.Response card = site.NewQuoteCard("SD02");
            // Price and customer are typed, then the grid's Insert postback adds an empty line.
            card = site.PostBack(Typed(Typed(card, "ctl00$MasterCenter$txtTJ", "65000"), "ctl00$MasterCenter$txtCustomer", "电压调价客户"),
                "ctl00$MasterCenter$grdQuotationItems", "Insert");
            // Columns 5, 6, 7, 9 and 22 take model, spec, standard, voltage and quantity.
            foreach (string[] cell in new[] { new[] { "5", "YJV" }, new[] { "6", "3×120" }, new[] { "7", "GB" }, new[] { "9", "0.6/1kV" }, new[] { "22", "2" } })
                card = Typed(card, grid + cell[0], cell[1]);
            SiteFixture.Response saved = site.PostBack(card, "ctl00$btnStdSave");
            // On failure, the message shows the page's alert text.
            Assert.True(saved.Body.Contains("保存成功"), Regex.Match(saved.Body, "alert\\([^)]*\\)").Value);
            // After the save, the txtBJDID input holds the number given to the new quote.
            return Regex.Match(Regex.Match(saved.Body, "<input[^>]*name=\"ctl00\\$MasterCenter\\$txtBJDID\"[^>]*>").Value, "value=\"([^\"]+)\"").Groups[1].Value;
        }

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
                SiteFixture.Response card = site.Get("XSBJYWPZ_BJXDWLInfo.aspx?_action=Add&UMID=100860062");
                // Posting txtWLID as the event target makes the field's own postback run before
                // the save.
                card = site.PostBack(Typed(Typed(Typed(Typed(card, "cbxXLXHID", "SD-VV"), "txtXLGGID", "3×120"), "cbxXLBZID", "GB"), "txtWLID", "SAWL0001"), "ctl00$MasterCenter$txtWLID");
                Assert.Contains("保存成功", Messages(site.PostBack(card, "ctl00$btnStdSave")));
                // count() skips nulls, so "SAWL0001 1" means one row with a maintenance time
                // filled in.
                Assert.Equal("SAWL0001 1", Scalar("select XLXSBJXDWL_WLID||' '||count(XLXSBJXDWL_WHSJ) from XLXSBJXDWL where XLXSBJXDWL_XLXHID = 'SD-VV' group by XLXSBJXDWL_WLID"));
            }
            finally { Scalar(clear); }
        }

        [Fact]
        public void QuoteTakesItsRule2FactorByTheLinesVoltage()
        {
            // Every call saves a new quote, and each test reads its own quote through the returned
            // number.
            string id = NewQuote();
            // 0.6/1kV is 1000 V, in the band from 500 V up: the factor's 4 on the price table's 80 a metre (80000 a Km).
            Assert.Equal("4.00|80004.00", Scalar("select round(XLXSBJDYZZ0_YZZ03,2)||'|'||round(XLXSBJDMX_CPBJ,2) from XLXSBJDYZZ0"
                + " join XLXSBJDMX on XLXSBJDMX_BJDID = XLXSBJDYZZ0_BJDID and XLXSBJDMX_XH = XLXSBJDYZZ0_XH where XLXSBJDYZZ0_BJDID = '" + id + "'"));
        }

        [Fact]
        public void QuoteFactorValuesAreImported()
        {
            string id = NewQuote();
            SiteFixture.Response card = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=" + id + "&UMID=100860000&_action=View");
            // The dialog comes from the toolbar's btnBJ with the menu argument BJDYZZ-DR.
            SiteFixture.Response dialog = site.Get(Opened(site.PostBack(card, "ctl00$MasterLargeToolbar$btnBJ", "menu:BJDYZZ-DR")));
            // The factor's column title is taken from the dialog URL after BJ03 and a | or its
            // encoded %7C.
            string title = Regex.Match(dialog.Url, "BJ03(?:%7C|\\|)([^&]*)").Groups[1].Value;
            var sheet = new DataTable("Sheet1");
            // The last header is that title, URL-decoded so it matches the factor's name.
            foreach (string c in new[] { "序号", "型号", "规格", "标准", "电压等级", "颜色", "计量单位", "报价数量", System.Net.WebUtility.UrlDecode(title) }) sheet.Columns.Add(c);
            // The first cell is the line's XH read from the quote, so the import finds the line;
            // 6.5 replaces the factor.
            sheet.Rows.Add(Scalar("select XLXSBJDYZZ0_XH::float8 from XLXSBJDYZZ0 where XLXSBJDYZZ0_BJDID = '" + id + "'"), "YJV", "3×120", "GB", "0.6/1kV", "", "Km", "2", "6.5");
            var ds = new DataSet();
            ds.Tables.Add(sheet);
            string path = Path.GetTempFileName() + ".xls", message = "";
            TExcelData.CreateExcel_NPOI(path, ds, ref message);
            SiteFixture.Response done = site.PostBack(dialog, "ctl00$MasterLargeToolbar$btnQD", "", "ctl00$MasterCenter$fupdPost", "factors.xls", File.ReadAllBytes(path));
            Assert.Contains("导入成功", Messages(done));
            // Worked: 80000 + 6.5 = 80006.50, in place of the 80004 the factor of 4 gave.
            Assert.Equal("6.50|80006.50", Scalar("select round(XLXSBJDYZZ0_YZZ03,2)||'|'||round(XLXSBJDMX_CPBJ,2) from XLXSBJDYZZ0"
                + " join XLXSBJDMX on XLXSBJDMX_BJDID = XLXSBJDYZZ0_BJDID and XLXSBJDMX_XH = XLXSBJDYZZ0_XH where XLXSBJDYZZ0_BJDID = '" + id + "'"));
        }
    }
}
