// Excel imports as a user runs them through the site (tests/data/excelimport.sql records): the rule 7
// factor's column import (header row read as the first data row); the imports that list a
// workbook's sheets (without OLE DB): price table, structure weight table, outside quotation by
// file, by picture and by cable material; the rule A factor import (its bulk copy into the
// staging table, then the merge).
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
    /// Each fact builds an .xls workbook with NPOI through Workbook or Sheet, posts it as the
    /// upload of an import page's file control, and then checks the page's messages and the rows
    /// the import wrote. Facts delete their rows by fixed ids both before the run and in finally,
    /// so rows left by an interrupted run cannot change the results. The outside-quotation facts
    /// share ClearOutside, which empties the four tables of quote EXBJD00001. Sheet is internal, so
    /// the other test classes in this assembly can reach it too.
    /// </summary>
    [Collection("Site")]
    public class ExcelImportJobTests
    {
        private readonly SiteFixture site;

        public ExcelImportJobTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// Four deletes by quote id in one string; Scalar sends them as a single command, before
        /// and after each outside-quotation fact.
        /// </summary>
        private const string ClearOutside = "delete from XLWBBJDNR where XLWBBJDNR_BJDID = 'EXBJD00001'; delete from XLWBBJDLM where XLWBBJDLM_BJDID = 'EXBJD00001';"
            + " delete from XLWBBJDMX where XLWBBJDMX_BJDID = 'EXBJD00001'; delete from XLWBBJDML where XLWBBJDML_BJDID = 'EXBJD00001'";

        /// <summary>
        /// Every column is typed as string because only names are given. Each row array is passed
        /// straight as the object[] of values, so it must not have more values than the header.
        /// </summary>
        private static DataTable Table(string name, string[] header, params string[][] rows)
        {
            var t = new DataTable(name);
            foreach (string c in header) t.Columns.Add(c);
            foreach (string[] r in rows) t.Rows.Add(r);
            return t;
        }

        /// <summary>An .xls file of the given sheets: each a header row of its column names, then its rows.</summary>
        private static byte[] Workbook(params DataTable[] sheets)
        {
            var ds = new DataSet();
            foreach (DataTable t in sheets) ds.Tables.Add(t);
            // GetTempFileName creates an empty file, and appending ".xls" gives a separate path
            // whose extension names the format to write.
            string path = Path.GetTempFileName() + ".xls", message = "";
            TExcelData.CreateExcel_NPOI(path, ds, ref message);
            return File.ReadAllBytes(path);
        }

        /// <summary>
        /// One-sheet shortcut, used by most facts here and by the other test classes.
        /// </summary>
        internal static byte[] Sheet(string name, string[] header, params string[][] rows) { return Workbook(Table(name, header, rows)); }

        [Fact]
        public void RuleSevenFactorsAreImportedByCrossSectionColumns()
        {
            // Running clear before the try as well as in finally keeps leftover rows from a broken
            // run out of the aggregate below.
            const string clear = "delete from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID = '70000001' and XLXSBJDYZZ7_XLXHID = 'EX-YJV'";
            Scalar(clear);
            try
            {
                // The headers 35 and 50 are cross-sections, one column each, and the import must
                // read these header cells as values to pair with the numbers below them.
                byte[] file = Sheet("Sheet1", new[] { "型号", "电压等级", "芯线结构", "35", "50" }, new[] { "EX-YJV", "", "", "3.3", "4.4" });
                SiteFixture.Response done = site.PostBack(site.Get("TZYZJJ7_DRInfo.aspx?p.JGBID=70000001&p.DRFS=LMDR"),
                    "ctl00$MasterLargeToolbar$ConfirmButton", "", "ctl00$MasterCenter$fupdPost", "sections.xls", file);
                Assert.DoesNotContain("格式不正确", Messages(done));
                // ::float8 drops the numeric scale, so 35.0000 prints as 35 and 3.3000 as 3.3;
                // only rows where ZXJMXX equals ZXJMSX are aggregated, which gives one row per
                // header.
                Assert.Equal("35:3.3,50:4.4", Scalar("select string_agg(XLXSBJDYZZ7_ZXJMXX::float8||':'||XLXSBJDYZZ7_YZZ::float8, ',' order by XLXSBJDYZZ7_ZXJMXX)"
                    + " from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID = '70000001' and XLXSBJDYZZ7_XLXHID = 'EX-YJV' and XLXSBJDYZZ7_ZXJMXX = XLXSBJDYZZ7_ZXJMSX"));
            }
            finally { Scalar(clear); }
        }

        [Fact]
        public void OutsideQuotationIsImportedByCableMaterialNamingItsSheet()
        {
            Scalar(ClearOutside);
            try
            {
                // The sheet is named 线缆物料; the list row must record that name together with 2 for
                // the two data rows.
                byte[] file = Sheet("线缆物料", new[] { "物料编码", "计量单位", "报价数量" }, new[] { "EXWL001", "Km", "2" }, new[] { "EXWL002", "Km", "5" });
                SiteFixture.Response done = site.PostBack(site.Get("XLBJD_WBXLWLDRInfo.aspx?p.BJDID=EXBJD00001&p.btnCallBack=x"),
                    "ctl00$MasterLargeToolbar$btnQD", "", "ctl00$MasterCenter$fupdPost", "materials.xls", file);
                Assert.Contains("导入成功", Messages(done));
                Assert.Equal("线缆物料:2", Scalar("select XLWBBJDML_SHEET||':'||XLWBBJDML_NRHHZ from XLWBBJDML where XLWBBJDML_BJDID = 'EXBJD00001'"));
                // Ordering by DRHH keeps the content in sheet order, so EXWL001 comes before
                // EXWL002.
                Assert.Equal("EXWL001,EXWL002", Scalar("select string_agg(trim(XLWBBJDNR_LMNR01), ',' order by XLWBBJDNR_DRHH) from XLWBBJDNR where XLWBBJDNR_BJDID = 'EXBJD00001'"));
            }
            finally { Scalar(ClearOutside); }
        }

        [Fact]
        public void PriceTableIsImportedFromTheSheetsItLists()
        {
            const string clear = "delete from XLXSJGBMX where XLXSJGBMX_JGBID = '26120001' and XLXSJGBMX_XLXHID = 'EX-YJV'";
            Scalar(clear);
            try
            {
                string[] header = { "型号", "规格", "标准", "电压等级", "计量单位", "含税表价", "无税表价" };
                // Two sheets with the same header and one row each, so the import must report 2
                // rows.
                byte[] file = Workbook(Table("电力电缆", header, new[] { "EX-YJV", "3×120", "GB", "0.6/1kV", "Km", "120000", "106194.69" }),
                    Table("控制电缆", header, new[] { "EX-YJV", "4×25", "GB", "0.6/1kV", "Km", "30000", "26548.67" }));
                SiteFixture.Response page = site.Get("XLJGB_DRInfo.aspx?p.XLXSJGBMX_JGBID=26120001&p.XLXSJGBMX_JGBMC=x&p.JJLY=A&p.BJLY=D&p.btnRefreshCID=x&UMID=100860001");
                // 指定导入页面 lists the workbook's sheets, each chosen.
                SiteFixture.Response listed = site.PostBack(Typed(page, "chkSheet", "on"), "ctl00$MasterCenter$chkSheet", "", "ctl00$MasterCenter$fupdPost", "prices.xls", file);
                Assert.Matches("selected=\"selected\" value=\"电力电缆\"[\\s\\S]*selected=\"selected\" value=\"控制电缆\"", listed.Body);
                // btnQD on the listed page imports from both selected sheets.
                Assert.Contains("成功导入数据：2条", Messages(site.PostBack(listed, "ctl00$MasterLargeToolbar$btnQD")));
                // Ordering by spec puts 3×120 before 4×25, and ::float8 prints 120000 without
                // decimals.
                Assert.Equal("3×120:120000,4×25:30000", Scalar("select string_agg(XLXSJGBMX_XLGGID||':'||XLXSJGBMX_HSBJ::float8, ',' order by XLXSJGBMX_XLGGID)"
                    + " from XLXSJGBMX where XLXSJGBMX_JGBID = '26120001' and XLXSJGBMX_XLXHID = 'EX-YJV'"));
            }
            finally { Scalar(clear); }
        }

        /// <summary>Base and table prices both from the file (JJLY and BJLY D): a row imported again takes its
        /// table prices from 含税表价/无税表价 as a new row does, not the base prices.</summary>
        [Fact]
        public void PriceTableRowImportedAgainKeepsItsTablePrices()
        {
            const string clear = "delete from XLXSJGBMX where XLXSJGBMX_JGBID = '26120001' and XLXSJGBMX_XLXHID = 'EX-YJV'";
            Scalar(clear);
            try
            {
                byte[] file = Sheet("电力电缆", new[] { "型号", "规格", "标准", "电压等级", "计量单位", "含税基价", "无税基价", "含税表价", "无税表价" },
                    new[] { "EX-YJV", "3×120", "GB", "0.6/1kV", "Km", "100000", "88495.58", "120000", "106194.69" });
                // Each run opens a fresh page and posts the same file, so the second run meets an
                // existing row and must still report one row.
                for (int i = 0; i < 2; i++)
                {
                    SiteFixture.Response page = site.Get("XLJGB_DRInfo.aspx?p.XLXSJGBMX_JGBID=26120001&p.XLXSJGBMX_JGBMC=x&p.JJLY=D&p.BJLY=D&p.btnRefreshCID=x&UMID=100860001");
                    SiteFixture.Response listed = site.PostBack(Typed(page, "chkSheet", "on"), "ctl00$MasterCenter$chkSheet", "", "ctl00$MasterCenter$fupdPost", "prices.xls", file);
                    Assert.Contains("成功导入数据：1条", Messages(site.PostBack(listed, "ctl00$MasterLargeToolbar$btnQD")));
                }
                // After the second run the base price must stay at 100000 while the table prices
                // are 120000 and 106194.69, taken from 含税表价 and 无税表价.
                Assert.Equal("100000:120000:106194.69", Scalar("select XLXSJGBMX_HSJJ::float8||':'||XLXSJGBMX_HSBJ::float8||':'||XLXSJGBMX_WSBJ::float8"
                    + " from XLXSJGBMX where XLXSJGBMX_JGBID = '26120001' and XLXSJGBMX_XLXHID = 'EX-YJV'"));
            }
            finally { Scalar(clear); }
        }

        [Fact]
        public void StructureWeightTableIsImportedFromItsFirstSheet()
        {
            const string clear = "delete from XLJGCZBNR where XLJGCZBNR_JGCZBID = 'EXCZ01'; delete from XLXHJGCZBML where XLXHJGCZBML_JGCZBID = 'EXCZ01'";
            Scalar(clear);
            try
            {
                // One sheet, 尺重, with the weight column 铜; success shows as a page without any
                // alert( call.
                byte[] file = Sheet("尺重", new[] { "型号", "规格", "标准", "电压等级", "铜" }, new[] { "EX-YJV", "3×120", "GB", "0.6/1kV", "1200" });
                SiteFixture.Response done = site.PostBack(site.Get("StructureWeightImportPage.aspx?p.JGCZBID=EXCZ01&p.DRLX=BJCLMCACT&p.CZBJLDW=1&p.txtCallBackDRSJCID=x&p.txtCallBackFlagCID=y&UMID=100860020"),
                    "ctl00$MasterLargeToolbar$btnImport", "", "ctl00$MasterCenter$fupdPost", "weights.xls", file);
                Assert.DoesNotContain("alert(", done.Body);
                Assert.Equal("尺重", Scalar("select trim(XLJGCZBML_SHEET) from XLJGCZBML where XLJGCZBML_JGCZBID = 'EXCZ01'"));
                // Columns 01, 02 and 05 hold 型号, 规格 and the 铜 value, the first, second and fifth
                // columns of the sheet.
                Assert.Equal("EX-YJV 3×120 1200", Scalar("select XLJGCZBNR_LMNR01||' '||XLJGCZBNR_LMNR02||' '||XLJGCZBNR_LMNR05 from XLJGCZBNR where XLJGCZBNR_JGCZBID = 'EXCZ01'"));
            }
            finally { Scalar(clear); }
        }

        [Fact]
        public void OutsideQuotationIsImportedFromAFileWithItsHeaderRow()
        {
            Scalar(ClearOutside);
            try
            {
                byte[] file = Sheet("客户清单", new[] { "序号", "型号", "规格" }, new[] { "1", "EX-YJV", "3×120" }, new[] { "2", "EX-YJV", "4×25" });
                // txtHHS and RowEndBox are both typed as 1 before the post. The check then finds
                // 型号 and 规格 as columns 02 and 03, and 3×120 and 4×25 in content column 03, one per
                // data row.
                SiteFixture.Response page = Typed(Typed(site.Get("XLBJD_WBBJDDRInfo.aspx?p.BJDID=EXBJD00001&p.btnCallBack=x&UMID=100860043"), "txtHHS", "1"), "RowEndBox", "1");
                Assert.Contains("导入成功", Messages(site.PostBack(page, "ctl00$MasterLargeToolbar$ImportButton", "", "ctl00$MasterCenter$fupdPost", "outside.xls", file)));
                Assert.Equal("客户清单", Scalar("select trim(XLWBBJDML_SHEET) from XLWBBJDML where XLWBBJDML_BJDID = 'EXBJD00001'"));
                Assert.Equal("型号,规格", Scalar("select string_agg(trim(XLWBBJDLM_LMMC), ',' order by XLWBBJDLM_LMBH) from XLWBBJDLM where XLWBBJDLM_BJDID = 'EXBJD00001' and XLWBBJDLM_LMBH in ('02', '03')"));
                Assert.Equal("3×120,4×25", Scalar("select string_agg(trim(XLWBBJDNR_LMNR03), ',' order by XLWBBJDNR_DRHH) from XLWBBJDNR where XLWBBJDNR_BJDID = 'EXBJD00001'"));
            }
            finally { Scalar(ClearOutside); }
        }

        [Fact]
        public void OutsideQuotationIsImportedFromAPicture()
        {
            Scalar(ClearOutside);
            try
            {
                // The picture page stores only the list row; its name joins the uploaded file name
                // and 【Sheet1】.
                SiteFixture.Response done = site.PostBack(site.Get("XLBJD_WBPICDRInfo.aspx?p.BJDID=EXBJD00001&UMID=100860053"),
                    "ctl00$MasterLargeToolbar$ConfirmButton", "", "ctl00$MasterCenter$fupdPost", "quote.png", new byte[] { 0x89, 0x50, 0x4E, 0x47 });
                Assert.Contains("导入成功", Messages(done));
                // The recognition stand-in finds no text: the picture's one sheet, without rows.
                Assert.Equal("quote.png【Sheet1】", Scalar("select trim(XLWBBJDML_WBBJDMC) from XLWBBJDML where XLWBBJDML_BJDID = 'EXBJD00001'"));
            }
            finally { Scalar(ClearOutside); }
        }

        [Fact]
        public void RuleAFactorsAreImportedThroughTheStagingTable()
        {
            const string clear = "delete from XLXSBJDYZZA where XLXSBJDYZZA_JGBID = 'A0000001' and XLXSBJDYZZA_XLXHID = 'EX-YJV'";
            Scalar(clear);
            try
            {
                // The factor column's header is read from XLXSTZYZ for BJ11 and suffixed with (元),
                // so the sheet matches whatever name the data gives that factor.
                byte[] file = Sheet("Sheet1", new[] { "型号", "规格", "标准", "电压等级", Scalar("select trim(XLXSTZYZ_YZMC) from XLXSTZYZ where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_YZID = 'BJ11'") + "(元)" },
                    new[] { "EX-YJV", "3×120", "GB", "0.6/1kV", "12.5" }, new[] { "EX-YJV", "4×25", "GB", "0.6/1kV", "20" });
                SiteFixture.Response done = site.PostBack(site.Get("DRBJDYZZA.aspx?p.JGBID=A0000001&p.btnRefresh1CID=x"),
                    "ctl00$MasterLargeToolbar$btnQD", "", "ctl00$MasterCenter$fupdPost", "factors.xls", file);
                // 设置完成 and both values under BJ11 show that the rows went through to XLXSBJDYZZA;
                // V_XLXSBJDYZZ must still have no rows for EX-YJV.
                Assert.Contains("设置完成", Messages(done));
                Assert.Equal("3×120:12.5,4×25:20", Scalar("select string_agg(XLXSBJDYZZA_XLGGID||':'||XLXSBJDYZZA_YZZ::float8, ',' order by XLXSBJDYZZA_XLGGID)"
                    + " from XLXSBJDYZZA where XLXSBJDYZZA_JGBID = 'A0000001' and XLXSBJDYZZA_XLXHID = 'EX-YJV' and XLXSBJDYZZA_YZID = 'BJ11'"));
                Assert.Equal("0", Scalar("select count(*) from V_XLXSBJDYZZ where V_XLXSBJDYZZ_XLXHID = 'EX-YJV'"));
            }
            finally { Scalar(clear); }
        }

        [Fact]
        public void WrongHeaderIsNamedAsTheSheetHasIt()
        {
            // The quote's factor import and the product revision import, each with 电压 where 电压等级 belongs.
            foreach (string[] c in new[]
            {
                new[] { "XLBJD_YZZDRInfo.aspx?p.BJDID=DBBJD00001&p.YZID=" + WebUtility.UrlEncode("BJ02|调整因子2(元)"), "btnQD", "序号,型号,规格,标准,电压,颜色,计量单位,报价数量,调整因子2(元)" },
                new[] { "BJCPXD_DRInfo.aspx?p.btnRefreshCID=x", "OkButton", "型号,规格,标准,电压,修订型号,修订规格,修订标准,修订电压等级,备注" },
            })
            {
                // The header list is also the single data row, so the file has a row and fails
                // only on the 电压 heading, which the message must quote exactly as the sheet has
                // it.
                byte[] file = Sheet("Sheet1", c[2].Split(','), c[2].Split(','));
                SiteFixture.Response done = site.PostBack(site.Get(c[0]), "ctl00$MasterLargeToolbar$" + c[1], "", "ctl00$MasterCenter$fupdPost", "wrong.xls", file);
                Assert.Contains("(电压)列标题错误，该列为(电压等级)", Messages(done));
            }
        }
    }
}
