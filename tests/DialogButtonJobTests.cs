// Dialogs whose 确定 runs the handler the page's code holds for it (records in tests/data/dialogbutton.sql):
// the freight band's formula dialog stores the formula typed, the import dialogs run their import.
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
    /// Drives each dialog through the shared site: Get opens the page, Typed fills a field, and
    /// PostBack presses 确定 by its control name. The outcome is read from Messages or straight from
    /// the database with Scalar.
    /// </summary>
    [Collection("Site")]
    public class DialogButtonJobTests
    {
        private readonly SiteFixture site;

        public DialogButtonJobTests(SiteFixture site) { this.site = site; }

        [Theory]
        [InlineData("BJYFJZQJ_JSGSInfo.aspx")]
        [InlineData("BJZJ_JSBC.aspx")]
        public void FreightFormulaDialogStoresTheFormulaTyped(string dialog)
        {
            // The query string gives band DB1 a starting formula. The first post, with a doubled
            // operator, must be refused with the syntax message, and only the second, valid
            // formula may reach the xlxsbjyfjzqj row.
            SiteFixture.Response page = site.Get(dialog + "?p.YFJZQH=DB1&p.YFJSFS=1&p.YFJSGS=" + WebUtility.UrlEncode("运价*运重"));
            Assert.Contains("公式存在语法错误", Messages(site.PostBack(Typed(page, "txtYFJSGS", "运率**运件"), "ctl00$MasterLargeToolbar$btnConfirm")));
            site.PostBack(Typed(page, "txtYFJSGS", "运率*运重+10"), "ctl00$MasterLargeToolbar$btnConfirm");
            Assert.Equal("运率*运重+10", Scalar("select xlxsbjyfjzqj_yfjsgs from xlxsbjyfjzqj where xlxsbjyfjzqj_yfjzqh = 'DB1'"));
        }

        [Theory]
        [InlineData("BJYFDRInfo.aspx", "Excel文件行数不足")]
        [InlineData("XLBJD_YZZDRInfo.aspx?p.BJDID=DBBJD00001&p.YZID=BJ05|规则4", "列标题错误")]
        public void ImportDialogsOkButtonRunsTheImport(string dialog, string check)
        {
            // A workbook with only the header 型号 and no rows; each dialog must answer with its own
            // check message, which shows that the upload reached the import.
            var t = new DataTable("Sheet1");
            t.Columns.Add("型号");
            var ds = new DataSet();
            ds.Tables.Add(t);
            string path = Path.GetTempFileName() + ".xls", message = "";
            TExcelData.CreateExcel_NPOI(path, ds, ref message);
            SiteFixture.Response done = site.PostBack(site.Get(dialog), "ctl00$MasterLargeToolbar$btnQD", "", "ctl00$MasterCenter$fupdPost", "import.xls", File.ReadAllBytes(path));
            Assert.Contains(check, Messages(done));
        }
    }
}
