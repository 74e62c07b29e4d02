// Excel imports as a user runs them through the site (tests/data/excelimport.sql records): the rule 7
// factor's column import (header row read as the first data row), the outside quotation's
// import by cable material (its sheet listed without OLE DB) and the rule A factor import (its bulk
// copy into the staging table, then the merge).
using System.Data;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class ExcelImportJobTests
    {
        private readonly SiteFixture site;

        public ExcelImportJobTests(SiteFixture site) { this.site = site; }

        private static string Messages(SiteFixture.Response page) { return WebUtility.HtmlDecode(Regex.Unescape(page.Body)); }

        /// <summary>An .xls file of one sheet: a header row of the given names, then the rows.</summary>
        private static byte[] Sheet(string name, string[] header, params string[][] rows)
        {
            var t = new DataTable(name);
            foreach (string c in header) t.Columns.Add(c);
            foreach (string[] r in rows) t.Rows.Add(r);
            var ds = new DataSet();
            ds.Tables.Add(t);
            string path = Path.GetTempFileName() + ".xls", message = "";
            TExcelData.CreateExcel_NPOI(path, ds, ref message);
            return File.ReadAllBytes(path);
        }

        [Fact]
        public void RuleSevenFactorsAreImportedByCrossSectionColumns()
        {
            const string clear = "delete from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID = '70000001' and XLXSBJDYZZ7_XLXHID = 'EX-YJV'";
            Scalar(clear);
            try
            {
                byte[] file = Sheet("Sheet1", new[] { "型号", "电压等级", "芯线结构", "35", "50" }, new[] { "EX-YJV", "", "", "3.3", "4.4" });
                SiteFixture.Response done = site.PostBack(site.Get("TZYZJJ7_DRInfo.aspx?p.JGBID=70000001&p.DRFS=LMDR"),
                    "ctl00$MasterLargeToolbar$ConfirmButton", "", "ctl00$MasterCenter$fupdPost", "sections.xls", file);
                Assert.DoesNotContain("格式不正确", Messages(done));
                Assert.Equal("35:3.3,50:4.4", Scalar("select string_agg(XLXSBJDYZZ7_ZXJMXX::float8||':'||XLXSBJDYZZ7_YZZ::float8, ',' order by XLXSBJDYZZ7_ZXJMXX)"
                    + " from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID = '70000001' and XLXSBJDYZZ7_XLXHID = 'EX-YJV' and XLXSBJDYZZ7_ZXJMXX = XLXSBJDYZZ7_ZXJMSX"));
            }
            finally { Scalar(clear); }
        }

        [Fact]
        public void OutsideQuotationIsImportedByCableMaterialNamingItsSheet()
        {
            const string clear = "delete from XLWBBJDNR where XLWBBJDNR_BJDID = 'EXBJD00001'; delete from XLWBBJDLM where XLWBBJDLM_BJDID = 'EXBJD00001';"
                + " delete from XLWBBJDMX where XLWBBJDMX_BJDID = 'EXBJD00001'; delete from XLWBBJDML where XLWBBJDML_BJDID = 'EXBJD00001'";
            Scalar(clear);
            try
            {
                byte[] file = Sheet("线缆物料", new[] { "物料编码", "计量单位", "报价数量" }, new[] { "EXWL001", "Km", "2" }, new[] { "EXWL002", "Km", "5" });
                SiteFixture.Response done = site.PostBack(site.Get("XLBJD_WBXLWLDRInfo.aspx?p.BJDID=EXBJD00001&p.btnCallBack=x"),
                    "ctl00$MasterLargeToolbar$btnQD", "", "ctl00$MasterCenter$fupdPost", "materials.xls", file);
                Assert.Contains("导入成功", Messages(done));
                Assert.Equal("线缆物料:2", Scalar("select XLWBBJDML_SHEET||':'||XLWBBJDML_NRHHZ from XLWBBJDML where XLWBBJDML_BJDID = 'EXBJD00001'"));
                Assert.Equal("EXWL001,EXWL002", Scalar("select string_agg(trim(XLWBBJDNR_LMNR01), ',' order by XLWBBJDNR_DRHH) from XLWBBJDNR where XLWBBJDNR_BJDID = 'EXBJD00001'"));
            }
            finally { Scalar(clear); }
        }

        [Fact]
        public void RuleAFactorsAreImportedThroughTheStagingTable()
        {
            const string clear = "delete from XLXSBJDYZZA where XLXSBJDYZZA_JGBID = 'A0000001' and XLXSBJDYZZA_XLXHID = 'EX-YJV'";
            Scalar(clear);
            try
            {
                byte[] file = Sheet("Sheet1", new[] { "型号", "规格", "标准", "电压等级", Scalar("select trim(XLXSTZYZ_YZMC) from XLXSTZYZ where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_YZID = 'BJ11'") + "(元)" },
                    new[] { "EX-YJV", "3×120", "GB", "0.6/1kV", "12.5" }, new[] { "EX-YJV", "4×25", "GB", "0.6/1kV", "20" });
                SiteFixture.Response done = site.PostBack(site.Get("PriceFactorImportPage.aspx?p.JGBID=A0000001&p.btnRefresh1CID=x"),
                    "ctl00$MasterLargeToolbar$btnQD", "", "ctl00$MasterCenter$fupdPost", "factors.xls", file);
                Assert.Contains("设置完成", Messages(done));
                Assert.Equal("3×120:12.5,4×25:20", Scalar("select string_agg(XLXSBJDYZZA_XLGGID||':'||XLXSBJDYZZA_YZZ::float8, ',' order by XLXSBJDYZZA_XLGGID)"
                    + " from XLXSBJDYZZA where XLXSBJDYZZA_JGBID = 'A0000001' and XLXSBJDYZZA_XLXHID = 'EX-YJV' and XLXSBJDYZZA_YZID = 'BJ11'"));
                Assert.Equal("0", Scalar("select count(*) from V_XLXSBJDYZZ where V_XLXSBJDYZZ_XLXHID = 'EX-YJV'"));
            }
            finally { Scalar(clear); }
        }
    }
}
