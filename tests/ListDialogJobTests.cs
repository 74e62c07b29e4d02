// Jobs a list starts: its attach, a configuration card it opens, a price table import it opens (tests/data/zlistdialog.sql),
// the lines pasted into a price list (tests/data/zpricepaste.sql).
using System.Data;
using System.IO;
using System.Net;
using System.Text;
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
            // With no row chosen the attach button only answers with a message; setting __LISTSEL
            // to "0" chooses the list's first row, and the button then opens the attachment list.
            Assert.Contains("请先选择一条记录", Messages(site.PostBack(list, "ctl00$btnAttach")));
            Assert.Contains("AttachList.aspx", Opened(site.PostBack(Typed(list, "__LISTSEL", "0"), "ctl00$btnAttach")));
        }

        [Fact]
        public void DefaultModelDefinitionIsSavedFromANewCard()
        {
            // P is the prefix of the card's control names; clear runs before the test, so the card
            // adds to an empty set for MF-YJV, and again in finally, so no row is left behind.
            const string P = "ctl00$MasterCenter$", clear = "delete from XLXSBJCPMRBZDY where XLXSBJCPMRBZDY_XLXHID = 'MF-YJV'";
            Scalar(clear);
            try
            {
                SiteFixture.Response card = site.Get("XSBJYWPZ_MRXHDYInfo.aspx?_action=Add&UMID=100860062");
                // Each Typed call returns the page with one more field set; nesting them sets
                // model, spec, standard and voltage before the save.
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
            // The unit cell is left empty; the row checked below must carry Km there.
            t.Rows.Add("DD-KVV", "4×2.5", "GB", "0.6/1kV", "");
            var ds = new DataSet();
            ds.Tables.Add(t);
            // The temp name gets ".xls" appended, so the workbook is written to a path beside the
            // empty file GetTempFileName makes; message receives the writer's message text.
            string path = Path.GetTempFileName() + ".xls", message = "";
            TExcelData.CreateExcel_NPOI(path, ds, ref message);
            SiteFixture.Response list = site.Get("XLJGB_JGBMXList.aspx?p.FromJGBML=FromJGBML&p.JGBID=S1JGB001&p.MXBH=JGB&UMID=100860001");
            // The argument "menu:5" picks an entry of the button's drop-down menu, and Opened
            // yields the import dialog's address.
            string dialog = Opened(site.PostBack(list, "ctl00$MasterLargeToolbar$btnCLJJ", "menu:5"));
            // The workbook is uploaded in the fupdPost field under the name prices.xls, with an
            // empty event argument for the import button.
            SiteFixture.Response done = site.PostBack(site.Get(dialog), "ctl00$MasterLargeToolbar$ImportButton", "", "ctl00$MasterCenter$fupdPost", "prices.xls", File.ReadAllBytes(path));
            Assert.Contains("导入完成", Messages(done));
            Assert.Equal("DD-KVV 4×2.5 Km", Scalar("select XLXSJGBMX_XLXHID||' '||XLXSJGBMX_XLGGID||' '||XLXSJGBMX_JLDW from XLXSJGBMX where XLXSJGBMX_JGBID = 'S1JGB001'"));
        }

        [Fact]
        public void PastedPriceLineWithoutUnitOrPricesTakesTheQuoteUnitAndNoPrice()
        {
            // The report window hands the pasted rows on as cells; a row that ends early has no cells
            // for its unit and prices. Row 2 is a full line, row 3 gives model, spec, standard and voltage only.
            var xml = new StringBuilder("<Report><Cells><Style>");
            // The second row has only four cells, so the report holds nothing in columns 5 to 7
            // for it; rows are numbered from 2 and columns from 1.
            string[][] rows = { new[] { "M4-KVV", "3*4", "GB", "0.6/1kV", "M", "10", "9" }, new[] { "M4-KVV", "3*6", "GB", "0.6/1kV" } };
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    xml.AppendFormat("<Cell Row=\"{0}\" Column=\"{1}\" Value=\"{2}\"/>", r + 2, c + 1, rows[r][c]);
            xml.Append("</Style></Cells></Report>");
            // The XML is turned into bytes with Encoding.Default, zlib-compressed and
            // base64-encoded, which is the form the BBYS field carries.
            string report = System.Convert.ToBase64String(BraraRia.N_COMPRESS.ZlibCompress.CompressBytes(Encoding.Default.GetBytes(xml.ToString())));
            // The fields are posted straight to the list page; UrlEncode is needed because base64
            // text may hold +, / and =, which a form body would otherwise alter.
            site.Send(site.BaseUrl + "XLJGB_JGBMXList.aspx?p.JGBID=M4JGB001&p.MXBH=JGB&UMID=100860001",
                "BBYS=" + WebUtility.UrlEncode(report) + "&JGBID=M4JGB001&JGCIDS=&BJU003=Km&sDefaultXLBZID=GB&YXQS=2026-12-14&YXQZ=");
            // In LIKE the _ stands for any one character, so the pattern matches the spec whatever
            // sign separates 3 and 4.
            Assert.Equal("M", Scalar("select XLXSJGBMX_JLDW from XLXSJGBMX where XLXSJGBMX_JGBID = 'M4JGB001' and XLXSJGBMX_XLGGID like '3_4'"));
            // The ::float8 casts print numbers without trailing zeros, so four zero prices read as
            // 0|0|0|0.
            Assert.Equal("Km|0|0|0|0", Scalar("select XLXSJGBMX_JLDW||'|'||XLXSJGBMX_HSJJ::float8||'|'||XLXSJGBMX_WSJJ::float8||'|'||XLXSJGBMX_HSBJ::float8||'|'||XLXSJGBMX_WSBJ::float8"
                + " from XLXSJGBMX where XLXSJGBMX_JGBID = 'M4JGB001' and XLXSJGBMX_XLGGID like '3_6'"));
        }
    }
}
