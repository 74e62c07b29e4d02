// The structure size-weight table catalogue (JGCZBMLList, module 线缆销售报价结构尺重表) as a user
// runs it (tests/data/structureweight.sql records): a table picked by the query imports its weights
// through the list's 导入 and its 栏目 then lists the material column the import made; the query
// form's conditions pick the tables; 删除 takes a table's rows with it; the list only views a table.
using System.Net;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class StructureWeightListJobTests
    {
        private readonly SiteFixture site;

        public StructureWeightListJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void SelectedTableImportsItsWeightsAndListsItsColumns()
        {
            // Removes every content, column and model catalogue and content row for SWJG01, so the
            // import starts from none and the single-row query below can only see what this import
            // wrote; the same text runs again in finally, so SWJG01 is left empty even when an
            // assertion fails.
            const string clear = "delete from XLJGCZBNR where XLJGCZBNR_JGCZBID = 'SWJG01'; delete from XLJGCZBLM where XLJGCZBLM_JGCZBID = 'SWJG01';"
                + " delete from XLXHJGCZBML where XLXHJGCZBML_JGCZBID = 'SWJG01'; delete from XLXHJGCZBNR where XLXHJGCZBNR_JGCZBID = 'SWJG01'";
            Scalar(clear);
            try
            {
                // The condition narrows the list to SWJG01, and setting __LISTSEL to "0" selects
                // the first row as a click on it would, so the toolbar buttons posted from this
                // page act on that table.
                SiteFixture.Response list = Typed(site.Get("JGCZBMLList.aspx?Condition=" + WebUtility.UrlEncode("JGCZBID=SWJG01^SWJG01")), "__LISTSEL", "0");
                // A one-sheet workbook with a header row and one data row; the fifth header names
                // a material, and that is the column the import must create for this table.
                byte[] file = ExcelImportJobTests.Sheet("尺重", new[] { "型号", "规格", "标准", "电压等级", "铜" }, new[] { "SW-YJV", "3×95", "GB", "0.6/1kV", "950" });
                // Three round trips in order: post the list's import button, open the page the
                // answer points to, then post that page's import button with the workbook as the
                // fupdPost upload named weights.xls.
                SiteFixture.Response done = site.PostBack(site.Get(Opened(site.PostBack(list, "ctl00$MasterLargeToolbar$btnDR"))),
                    "ctl00$MasterLargeToolbar$btnImport", "", "ctl00$MasterCenter$fupdPost", "weights.xls", file);
                Assert.DoesNotContain("alert(", done.Body);
                // The imported row keeps the sheet's column order in the LMNR fields, so model,
                // spec and the fifth-column weight read back joined by spaces as "SW-YJV 3×95
                // 950".
                Assert.Equal("SW-YJV 3×95 950", Scalar("select XLJGCZBNR_LMNR01||' '||XLJGCZBNR_LMNR02||' '||XLJGCZBNR_LMNR05 from XLJGCZBNR where XLJGCZBNR_JGCZBID = 'SWJG01'"));
                // Posted from the same list page, so the column page opens for the still-selected
                // SWJG01.
                SiteFixture.Response columns = site.Get(Opened(site.PostBack(list, "ctl00$MasterLargeToolbar$btnJGCZBLM")));
                Assert.Contains(">第01列<", columns.Body);
            }
            finally { Scalar(clear); }
        }

        /// <summary>
        /// Each case is a query field and a value that the seeded SWJG02 meets and SWJG03 does not.
        /// </summary>
        [Theory]
        [InlineData("cbxSYXLXHID", "SW-YJV")]
        [InlineData("cbxXLBZID", "SWBZ")]
        [InlineData("txtBJCLID", "SWC")]
        [InlineData("txtBJCLMC", "尺重铜")]
        [InlineData("cbxCLYLPSQK", "已派生")]
        public void QueryFormConditionListsOnlyTheTablesMeetingIt(string field, string value)
        {
            // Posting the query button on a plain list opens the query form; the label check shows
            // it is the form carrying the material fields.
            SiteFixture.Response form = site.PostBack(site.Get("JGCZBMLList.aspx"), "ctl00$btnStdQuery");
            Assert.Contains(">报价材料编码<", form.Body);
            // Sets the table type to "B" and the case's field on the form, then posts the query
            // button again to run the query with both conditions.
            string list = site.PostBack(Typed(Typed(form, "cbxCZBLX", "B"), field, value), "ctl00$btnStdQuery").Body;
            Assert.Contains(">SWJG02<", list);
            Assert.DoesNotContain(">SWJG03<", list);
        }

        [Fact]
        public void DeleteRemovesTheTableWithItsColumnsAndRows()
        {
            SiteFixture.Response list = Typed(site.Get("JGCZBMLList.aspx?Condition=" + WebUtility.UrlEncode("JGCZBID=SWJG04^SWJG04")), "__LISTSEL", "0");
            site.PostBack(list, "ctl00$btnStdDelete");
            // The five counts are joined by spaces, so any leftover row in the catalogue, columns,
            // content or either model table breaks the "0 0 0 0 0" match.
            Assert.Equal("0 0 0 0 0", Scalar("select (select count(*) from XLJGCZBML where XLJGCZBML_JGCZBID = 'SWJG04')||' '||(select count(*) from XLJGCZBLM where XLJGCZBLM_JGCZBID = 'SWJG04')"
                + "||' '||(select count(*) from XLJGCZBNR where XLJGCZBNR_JGCZBID = 'SWJG04')||' '||(select count(*) from XLXHJGCZBML where XLXHJGCZBML_JGCZBID = 'SWJG04')"
                + "||' '||(select count(*) from XLXHJGCZBNR where XLXHJGCZBNR_JGCZBID = 'SWJG04')"));
            // SWJG03's single seeded content row must survive, which limits the delete to the
            // selected table.
            Assert.Equal("1", Scalar("select count(*) from XLJGCZBNR where XLJGCZBNR_JGCZBID = 'SWJG03'"));
        }

        [Fact]
        public void ListOffersOnlyViewingATableWhoseCardShowsItsCatalogue()
        {
            SiteFixture.Response list = Typed(site.Get("JGCZBMLList.aspx?Condition=" + WebUtility.UrlEncode("JGCZBID=SWJG02^SWJG02")), "__LISTSEL", "0");
            // The new, copy and edit controls are not rendered at all, not merely disabled.
            Assert.DoesNotContain("ctl00$btnStdNew", list.Body);
            Assert.DoesNotContain("ctl00$btnStdCopy", list.Body);
            Assert.DoesNotContain("ctl00$btnStdEdit", list.Body);
            // View on the selected SWJG02 opens its card read-only; its catalogue combo must show
            // ZZ selected.
            SiteFixture.Response card = site.PostBack(list, "ctl00$btnStdView");
            Assert.Contains("<option selected=\"selected\" value=\"ZZ\">ZZ 其他</option>", card.Body);
        }
    }
}
