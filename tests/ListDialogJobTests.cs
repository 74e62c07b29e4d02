// Jobs a list starts: its attach, a configuration card it opens, a price table import it opens (tests/data/zlistdialog.sql).
using System.Data;
using System.IO;
using BraraRia.N_MISPRO.Data;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class ListDialogJobTests
    {
        private readonly SiteFixture site;

        public ListDialogJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void QuoteListAttachmentsAskForARowThenOpenTheRowsFiles()
        {
            SiteFixture.Response list = site.Get("XLBJDList.aspx?UMID=100860000");
            Assert.Contains("请先选择一条记录", Messages(site.PostBack(list, "ctl00$btnAttach")));
            Assert.Contains("AttachList.aspx", Opened(site.PostBack(Typed(list, "__LISTSEL", "0"), "ctl00$btnAttach")));
        }

        [Fact]
        public void DefaultModelDefinitionIsSavedFromANewCard()
        {
            const string P = "ctl00$MasterCenter$", clear = "delete from XLXSBJCPMRBZDY where XLXSBJCPMRBZDY_XLXHID = 'MF-YJV'";
            Scalar(clear);
            try
            {
                SiteFixture.Response card = site.Get("XSBJYWPZ_MRXHDYInfo.aspx?_action=ADD&UMID=100860062");
                card = Typed(Typed(Typed(Typed(card, P + "cbxXLXHID", "MF-YJV"), P + "txtXLGGID", "3×95"), P + "cbxXLBZID", "GB"), P + "cbxDYDJID", "0.6/1kV");
                Assert.Contains("保存成功", Messages(site.PostBack(card, "ctl00$btnStdSave")));
                Assert.Equal("3×95 GB 0.6/1kV", Scalar("select XLXSBJCPMRBZDY_XLGGID||' '||XLXSBJCPMRBZDY_XLBZID||' '||XLXSBJCPMRBZDY_DYDJID from XLXSBJCPMRBZDY where XLXSBJCPMRBZDY_XLXHID = 'MF-YJV'"));
            }
            finally { Scalar(clear); }
        }

        [Fact]
        public void PriceTableImportGivesALineWithoutAUnitTheQuoteUnit()
        {
            var t = new DataTable("Sheet1");
            foreach (string c in new[] { "型号", "规格", "标准", "电压等级", "计量单位" }) t.Columns.Add(c);
            t.Rows.Add("DD-KVV", "4×2.5", "GB", "0.6/1kV", "");
            var ds = new DataSet();
            ds.Tables.Add(t);
            string path = Path.GetTempFileName() + ".xls", message = "";
            TExcelData.CreateExcel_NPOI(path, ds, ref message);
            SiteFixture.Response list = site.Get("XLJGB_JGBMXList.aspx?p.FromJGBML=FromJGBML&p.JGBID=S1JGB001&p.MXBH=JGB&UMID=100860001");
            string dialog = Opened(site.PostBack(list, "ctl00$MasterLargeToolbar$btnCLJJ", "menu:5"));
            SiteFixture.Response done = site.PostBack(site.Get(dialog), "ctl00$MasterLargeToolbar$ImportButton", "", "ctl00$MasterCenter$fupdPost", "prices.xls", File.ReadAllBytes(path));
            Assert.Contains("导入完成", Messages(done));
            Assert.Equal("DD-KVV 4×2.5 Km", Scalar("select XLXSJGBMX_XLXHID||' '||XLXSJGBMX_XLGGID||' '||XLXSJGBMX_JLDW from XLXSJGBMX where XLXSJGBMX_JGBID = 'S1JGB001'"));
        }
    }
}
