using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// The quote card's line jobs on quote QTBJD0017 (tests/data/pltj.sql): the lines grid's
    /// quantity recalculation and the dialogs its menus open, each opened as the card opens it.
    /// </summary>
    [Collection("Site")]
    public class QuoteDialogTests
    {
        private const string Card = "XLBJDInfo.aspx?p.XLXSBJD_BJDID=QTBJD0017&UMID=100860000&_action=";
        private readonly SiteFixture site;

        public QuoteDialogTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>The quote's lines as tests/data/pltj.sql gives them: 200 and 100 metres at 50.</summary>
        private static void ResetLines()
        {
            Scalar("delete from XLXSBJDMX where XLXSBJDMX_BJDID='QTBJD0017' and XLXSBJDMX_XH>2");
            Scalar("update XLXSBJDMX set XLXSBJDMX_BJSL=case when XLXSBJDMX_XH=1 then 200 else 100 end, XLXSBJDMX_TZCPBJ=0, XLXSBJDMX_CPBJ=50,"
                + " XLXSBJDMX_BJJE=case when XLXSBJDMX_XH=1 then 10000 else 5000 end where XLXSBJDMX_BJDID='QTBJD0017'");
        }

        /// <summary>Chooses a tool button's menu item on the card and opens the dialog it opens.</summary>
        private SiteFixture.Response OpenFromMenu(string button, string item)
        {
            SiteFixture.Response card = site.Get(Card + "View");
            SiteFixture.Response r = site.PostBack(card, "ctl00$MasterLargeToolbar$" + button, "menu:" + item);
            string url = Opened(r);
            SiteFixture.Response dialog = site.Get(url);
            Assert.Equal(200, dialog.Status);
            Assert.DoesNotContain("Exception", dialog.Body);
            return dialog;
        }

        [Fact]
        public void QuantityEditRecalculatesTheLineAndTheTotal()
        {
            ResetLines();
            SiteFixture.Response card = site.Get(Card + "Edit");
            string cell = Regex.Match(card.Body, "name=\"([^\"]*grdQuotationItems\\$v0_\\d+)\" value=\"200\\.0000\"").Groups[1].Value;
            SiteFixture.Response saved = site.PostBack(Typed(Typed(card, cell, "300"), "ctl00$MasterCenter$txtJY", "0"), "ctl00$btnStdSave");
            Assert.True(saved.Body.Contains("保存成功"), Regex.Match(saved.Body, "alert\\([^)]*\\)").Value);
            // 300 × 50 for the line, and the other line's 5000 in the total.
            Assert.Equal(15000m, decimal.Parse(Scalar("select XLXSBJDMX_BJJE from XLXSBJDMX where XLXSBJDMX_BJDID='QTBJD0017' and XLXSBJDMX_XH=1")));
            Assert.Equal(20000m, decimal.Parse(Scalar("select XLXSBJD_ZJE from XLXSBJD where XLXSBJD_BJDID='QTBJD0017'")));
        }

        [Fact]
        public void BatchPriceAdjustmentChangesTheLinePricesAndReloadsTheCard()
        {
            ResetLines();
            SiteFixture.Response dialog = OpenFromMenu("btnBJ", "BJPLTJ");
            Assert.Contains("ClickBtn=ctl00_MasterLargeToolbar_btnRefresh1", dialog.Url);
            SiteFixture.Response adjusted = site.PostBack(Typed(dialog, "ctl00$MasterCenter$txtTZBL", "10"), "ctl00$MasterCenter$btnTZ");
            SiteFixture.Response closed = site.PostBack(adjusted, "ctl00$btnStdOK");
            Assert.Contains("btnRefresh1", closed.Body);
            // 50 raised by 10% on both lines (200 and 100 metres).
            Assert.Equal("2", Scalar("select count(*) from XLXSBJDMX where XLXSBJDMX_BJDID='QTBJD0017' and XLXSBJDMX_CPBJ=55"));
            Assert.Equal(16500m, decimal.Parse(Scalar("select XLXSBJD_ZJE from XLXSBJD where XLXSBJD_BJDID='QTBJD0017'")));
            SiteFixture.Response card = site.Get(Card + "View");
            SiteFixture.Response reloaded = site.PostBack(card, "ctl00$MasterLargeToolbar$btnRefresh1");
            Assert.Matches("value=\"16500\\.0+\" name=\"ctl00\\$MasterCenter\\$txtZJE\"", reloaded.Body);
        }

        [Fact]
        public void MaterialPriceAdjustmentIsKeptAndTheQuoteRecalculated()
        {
            ResetLines();
            try
            {
                Scalar("update XLXSBJD set XLXSBJD_ZJE=0 where XLXSBJD_BJDID='QTBJD0017'");
                SiteFixture.Response dialog = OpenFromMenu("btnLJ", "CLHQTZ");
                dialog = Typed(Typed(dialog, "ctl00$MasterCenter$grdCLHQ$v0_2", "80000"), "ctl00$MasterCenter$grdCLHQ$v0_3", "71000");
                SiteFixture.Response closed = site.PostBack(dialog, "ctl00$btnStdOK");
                Assert.True(closed.Body.Contains("btnRefreshCLHQTZ"), Regex.Match(closed.Body, "alert\\([^)]*\\)").Value);
                Assert.Equal("80000.00|71000.00", Scalar("select round(XLXSBJDCLHQ_HSJG,2)||'|'||round(XLXSBJDCLHQ_WSJG,2) from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='QTBJD0017' and XLXSBJDCLHQ_BJCLID='PJCU'"));
                // The lines priced by the price table keep their 50, and the total is rebuilt from them.
                Assert.Equal(15000m, decimal.Parse(Scalar("select XLXSBJD_ZJE from XLXSBJD where XLXSBJD_BJDID='QTBJD0017'")));
            }
            finally { Scalar("delete from XLXSBJDCLHQ where XLXSBJDCLHQ_BJDID='QTBJD0017'"); }
        }

        [Fact]
        public void CopperPriceRenameThatFailsKeepsTheQuoteAndItsLinesUnderOneNumber()
        {
            // The numbering names quotes by their copper price (68.5 gives QTBJD0685), where a line 1 is left over.
            // The settings dialog's 确定 tells the site its cached settings changed.
            Action settingsChanged = () => site.PostBack(site.Get("XSBJYWPZ_TSCZInfo.aspx?p.XLXSBJPZ_MDID=100860000&UMID=100860062"), "ctl00$MasterLargeToolbar$btnQD");
            Scalar("update XLXSBJPZ set XLXSBJPZ_BMYSLIST='TJ' where XLXSBJPZ_MDID=100860000");
            Scalar("insert into XLXSBJDMX (XLXSBJDMX_BJDID, XLXSBJDMX_XH) values ('QTBJD0685', 1)");
            try
            {
                settingsChanged();
                SiteFixture.Response dialog = site.Get(Opened(site.PostBack(site.Get(Card + "View"), "ctl00$MasterLargeToolbar$lblTJ")));
                SiteFixture.Response done = site.PostBack(Typed(dialog, "ctl00$MasterCenter$txtTJ", "68.5"), "ctl00$MasterLargeToolbar$btnQR");
                Assert.Contains("xlxsbjdmx_pkey", done.Body);
                // The failed rename takes nothing along: the quote keeps its number and its lines.
                Assert.Equal("QTBJD0017:2", Scalar("select XLXSBJD_BJDID||':'||(select count(*) from XLXSBJDMX where XLXSBJDMX_BJDID=XLXSBJD_BJDID) from XLXSBJD where XLXSBJD_BJDID in ('QTBJD0017','QTBJD0685')"));
            }
            finally
            {
                Scalar("delete from XLXSBJDMX where XLXSBJDMX_BJDID='QTBJD0685'");
                Scalar("update XLXSBJD set XLXSBJD_BJDID='QTBJD0017' where XLXSBJD_BJDID='QTBJD0685'");
                Scalar("update XLXSBJD set XLXSBJD_TJ=0 where XLXSBJD_BJDID='QTBJD0017'");
                Scalar("update XLXSBJPZ set XLXSBJPZ_BMYSLIST=null where XLXSBJPZ_MDID=100860000");
                settingsChanged();
                ResetLines();
            }
        }

        [Fact]
        public void CustomerMaterialIsSetOnTheTickedLine()
        {
            Scalar("update XLXSBJDMX set XLXSBJDMX_KHWLID=null where XLXSBJDMX_BJDID='QTBJD0017'");
            SiteFixture.Response card = site.Get(Card + "Edit");
            // The first line ticked (its box posts its row index), then 客户物料 opens its dialog.
            card.Body = card.Body.Replace("value=\"0\" />", "value=\"0\" checked=\"checked\" />");
            SiteFixture.Response opened = site.PostBack(card, "ctl00$MasterLargeToolbar$btnKHWL");
            string url = Opened(opened);
            SiteFixture.Response chosen = site.PostBack(Typed(site.Get(url), "ctl00$MasterCenter$txtKHWLID", "KW-001"), "ctl00$MasterLargeToolbar$btnQD");
            Assert.Contains("btnRefreshKHWL", chosen.Body);
            // The card, given the material back, sets it on the ticked line only.
            site.PostBack(Typed(opened, "ctl00$MasterInfo$txtPLSZKHWLID", "KW-001"), "ctl00$MasterLargeToolbar$btnRefreshKHWL");
            Assert.Equal("1:KW-001,2:", Scalar("select string_agg(round(XLXSBJDMX_XH)||':'||coalesce(XLXSBJDMX_KHWLID,''),',' order by XLXSBJDMX_XH) from XLXSBJDMX where XLXSBJDMX_BJDID='QTBJD0017'"));
        }

        [Fact]
        public void ListRateAdjustmentIsSavedForCostRateTypeFour()
        {
            ResetLines();
            try
            {
                // The category's cost rate of type 4 (cost over amount), then 10 added to the list rate of every line.
                Scalar("update XLXSBJFL set XLXSBJFL_LJJCLLX='4' where XLXSBJFL_BJFLID='QT17'");
                Scalar("update XLXSBJDMX set XLXSBJDMX_BJTJCZ=null where XLXSBJDMX_BJDID='QTBJD0017'");
                SiteFixture.Response card = site.Get(Card + "View");
                site.PostBack(Typed(Typed(card, "txtTZZ", "BJ|10|N"), "txtPLSZAll", "Y"), "ctl00$MasterLargeToolbar$btnRefreshBJJCL");
                Assert.Equal("2", Scalar("select count(*) from XLXSBJDMX where XLXSBJDMX_BJDID='QTBJD0017' and XLXSBJDMX_BJTJCZ='BJJCLTZ'"));
            }
            finally { Scalar("update XLXSBJFL set XLXSBJFL_LJJCLLX=null where XLXSBJFL_BJFLID='QT17'"); ResetLines(); }
        }

        [Fact]
        public void ListPriceResetOfLinesWithAListPriceMarksThem()
        {
            try
            {
                Scalar("update XLXSBJDMX set XLXSBJDMX_BJTJCZ=null where XLXSBJDMX_BJDID='QTBJD0017'");
                SiteFixture.Response card = site.Get(Card + "View");
                // 删除表价 of every line that has a list price (仅限有表价), as its dialog hands it back.
                site.PostBack(Typed(Typed(card, "txtJGBBJTZ", "0|Y,N,N"), "txtPLSZAll", "Y"), "ctl00$MasterLargeToolbar$btnRefreshJGBBJSC");
                Assert.Equal("0|JGBBJTZ,0|JGBBJTZ", Scalar("select string_agg(round(XLXSBJDMX_JGBBJ)||'|'||coalesce(XLXSBJDMX_BJTJCZ,''),',' order by XLXSBJDMX_XH) from XLXSBJDMX where XLXSBJDMX_BJDID='QTBJD0017'"));
            }
            finally { Scalar("update XLXSBJDMX set XLXSBJDMX_JGBBJ=50 where XLXSBJDMX_BJDID='QTBJD0017'"); ResetLines(); }
        }

        /// <summary>The quote's line of model and spec as spec|price|amount.</summary>
        private static string Line(string xlxhid, string xlggid)
        {
            return Scalar("select XLXSBJDMX_XLGGID||'|'||round(XLXSBJDMX_CPBJ,2)||'|'||round(XLXSBJDMX_BJJE,2) from XLXSBJDMX where XLXSBJDMX_BJDID='QTBJD0017'"
                + " and XLXSBJDMX_XLXHID='" + xlxhid + "' and XLXSBJDMX_XLGGID like '" + xlggid + "'");
        }

        [Fact]
        public void PastedLinesAreAddedPricedAndTheCardRefreshed()
        {
            ResetLines();
            try
            {
                SiteFixture.Response dialog = OpenFromMenu("btnMXOper", "FZDR");
                Assert.Contains("ClickBtn=ctl00_MasterLargeToolbar_btnRefreshCLHQTZ", dialog.Url);
                // The rows as the page's paste area hands them on: titles, then a row each.
                string rows = "[{\"0\":\"序号\",\"1\":\"型号\",\"2\":\"规格\",\"3\":\"标准\",\"4\":\"电压等级\",\"5\":\"计量单位\",\"6\":\"报价数量\",\"7\":\"报价\"},"
                    + "{\"序号\":\"1\",\"型号\":\"YJV\",\"规格\":\"3*120\",\"标准\":\"GB\",\"电压等级\":\"0.6/1kV\",\"计量单位\":\"米\",\"报价数量\":\"300\",\"报价\":\"\"},"
                    + "{\"序号\":\"2\",\"型号\":\"VV\",\"规格\":\"4*35\",\"标准\":\"GB\",\"电压等级\":\"0.6/1kV\",\"计量单位\":\"米\",\"报价数量\":\"50\",\"报价\":\"60\"}]";
                SiteFixture.Response closed = site.PostBack(Typed(dialog, "ctl00$MasterInfo$txttabledata", rows), "ctl00$MasterLargeToolbar$SubmitButton");
                Assert.True(closed.Body.Contains("btnRefreshCLHQTZ');if(b)b.click()"), Regex.Match(closed.Body, "alert\\([^)]*\\)").Value);
                // The price table's 80 for YJV 3×120 (spec written in the configured style), the pasted 60 for VV.
                Assert.Equal("3×120|80.00|24000.00", Line("YJV", "3_120"));
                Assert.Equal("4×35|60.00|3000.00", Line("VV", "4_35"));
                Assert.Equal(42000m, decimal.Parse(Scalar("select XLXSBJD_ZJE from XLXSBJD where XLXSBJD_BJDID='QTBJD0017'")));
            }
            finally { ResetLines(); }
        }

        [Fact]
        public void FileImportAddsLinesPricedByThePriceTable()
        {
            ResetLines();
            try
            {
                SiteFixture.Response dialog = OpenFromMenu("btnMXOper", "WJDR");
                var sheet = new System.Data.DataTable();
                foreach (string c in new[] { "型号", "规格", "标准", "电压等级", "计量单位", "报价数量", "报价产品" }) sheet.Columns.Add(c);
                sheet.Rows.Add("YJV", "3*120", "GB", "0.6/1kV", "米", "100", "");
                var ds = new System.Data.DataSet();
                ds.Tables.Add(sheet);
                string path = System.IO.Path.GetTempFileName() + ".xls", message = "";
                BraraRia.N_MISPRO.Data.TExcelData.CreateExcel_NPOI(path, ds, ref message);
                SiteFixture.Response closed = site.PostBack(dialog, "ctl00$MasterLargeToolbar$ImportButton", "",
                    "ctl00$MasterCenter$fupdPost", "lines.xls", System.IO.File.ReadAllBytes(path));
                Assert.True(closed.Body.Contains("导入成功"), Regex.Match(closed.Body, "alert\\([^)]*\\)").Value);
                Assert.Equal("3×120|80.00|8000.00", Line("YJV", "3_120"));
                Assert.Equal(23000m, decimal.Parse(Scalar("select XLXSBJD_ZJE from XLXSBJD where XLXSBJD_BJDID='QTBJD0017'")));
            }
            finally { ResetLines(); }
        }

        /// <summary>报价限价 of a category quoting whole yuan (SC01 of tests/data/scservice.sql: no decimals set,
        /// difference type 1): the lines are priced at the cap less the discount, their difference to the list price in whole yuan.</summary>
        [Fact]
        public void PriceCapInWholeYuanPricesTheLines()
        {
            ResetLines();
            Scalar("update XLXSBJD set XLXSBJD_BJFLID='SC01' where XLXSBJD_BJDID='QTBJD0017'");
            Scalar("update XLXSBJDMX set XLXSBJDMX_CPBJXJ=60, XLXSBJDMX_JGBBJ=50 where XLXSBJDMX_BJDID='QTBJD0017'");
            try
            {
                site.PostBack(Typed(site.Get(Card + "Edit"), "ctl00$MasterInfo$txtTZZ", "A|10|0|N"), "ctl00$MasterLargeToolbar$btnRefreshBJXJ");
                // 60 less 10 % = 54 a metre: 200 m 10800, 800 above the list price 50.
                Assert.Equal("54.00|10800.00|800.00", Scalar("select round(XLXSBJDMX_CPBJ,2)||'|'||round(XLXSBJDMX_BJJE,2)||'|'||round(XLXSBJDMX_JGBBJJCE,2)"
                    + " from XLXSBJDMX where XLXSBJDMX_BJDID='QTBJD0017' and XLXSBJDMX_XH=1"));
            }
            finally
            {
                Scalar("update XLXSBJD set XLXSBJD_BJFLID='QT17' where XLXSBJD_BJDID='QTBJD0017'");
                Scalar("update XLXSBJDMX set XLXSBJDMX_CPBJXJ=null where XLXSBJDMX_BJDID='QTBJD0017'");
                ResetLines();
            }
        }

        [Fact]
        public void LineDialogsOpenFromTheCardsMenus()
        {
            // The line standard, handed back to the card, which sets it on the lines.
            SiteFixture.Response standard = OpenFromMenu("btnMXOper", "TZBZ");
            SiteFixture.Response chosen = site.PostBack(standard, "ctl00$MasterLargeToolbar$btnQD");
            Assert.Contains("btnRefreshPLTZBZ", chosen.Body);
            // The quote's material market prices start from the market's at the quote date.
            Assert.Contains("PJCU", OpenFromMenu("btnLJ", "CLHQTZ").Body);
            // The import of the filled-in export of lines without a material price, and the price
            // entry of the outsourced lines.
            Assert.Contains("type=\"file\"", OpenFromMenu("btnCLCB", "WLJCPBJ-DR").Body);
            OpenFromMenu("btnCLCB", "WGCPBJ");
            SiteFixture.Response trace = site.Get("XLBJD_JGECBZSList.aspx?p.BJDID=QTBJD0017&p.XH=1&p.JGBID=QT260001&p.XLXHID=YJV&p.XLGGID=3*95&p.XLBZID=GB&UMID=100860044");
            Assert.Equal(200, trace.Status);
            Assert.DoesNotContain("Exception", trace.Body);
        }
    }
}
