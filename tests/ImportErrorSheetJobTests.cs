// An import that fails hands its error sheet back to the list that opened it, which offers it for
// download: the reel unit weight import (报价产品盘具单位重量 → 导入) of a row without its model; a file
// whose headers are not the template's is refused as it is.
using System.IO;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class ImportErrorSheetJobTests
    {
        private readonly SiteFixture site;

        public ImportErrorSheetJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void FailedReelWeightImportOffersItsErrorSheet()
        {
            SiteFixture.Response list = site.Get("BJCPPJDWZLList.aspx");
            string dialog = Opened(site.PostBack(list, "ctl00$MasterLargeToolbar$btnDR"));
            byte[] wrong = ExcelImportJobTests.Sheet("sheet1", new[] { "产品型号", "电压", "规格型号", "执行标准", "重量", "单位" }, new[] { "YJV", "0.6/1kV", "3×120", "GB", "1.5", "Km" });
            Assert.Contains("导入文件的内容格式不正确", Messages(site.PostBack(site.Get(dialog), "ctl00$MasterLargeToolbar$ImportButton", "", "ctl00$MasterCenter$fupdPost", "wrong.xls", wrong)));
            byte[] file = ExcelImportJobTests.Sheet("sheet1", new[] { "规格", "型号", "电压等级", "标准", "盘具单位重量", "报价产品计量单位" }, new[] { "3×120", "", "0.6/1kV", "GB", "1.5", "Km" });
            string done = Messages(site.PostBack(site.Get(dialog), "ctl00$MasterLargeToolbar$ImportButton", "", "ctl00$MasterCenter$fupdPost", "bad.xls", file));
            // The dialog puts the error sheet's path into the list's field and clicks the list's button it was opened with.
            string path = Regex.Match(done, "c\\.value='([^']*)'").Groups[1].Value;
            string button = Regex.Match(done, "getElementById\\('(\\w+)'\\);if\\(b\\)b\\.click").Groups[1].Value;
            string offered = Messages(site.PostBack(Typed(list, "txtExportFileURL", path), button.Replace('_', '$')));
            Assert.Contains("TempFileDownload.ashx?TempFileName=" + Path.GetFileName(path), offered);
            string message = "";
            Assert.Equal("型号为空；型号不存在,请检查；", TExcelData.ReadExcel(path, "sheet1", "", false, ref message).Tables[0].Rows[0]["错误信息"]);
            Assert.Equal("0", Scalar("select count(*) from XLBJPJDWZL where XLBJPJDWZL_XLGGID = '3×120'"));
        }
    }
}
