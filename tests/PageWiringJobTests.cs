// Jobs of pages whose markup joins a control to the code behind it, as a user does them through the
// site (tests/data/pagewiringjob.sql records): the markup expansion import's OK button, the catalogue
// rule list's row links, the model-voltage rule's range entry, the line entries the seeded quote
// configuration offers, the print of a quote's packaging list, the quote card's line filter in the
// search state, the compare query's quote list by date and its 竞品报价单 link, the compare dialog's rate, and
// the lists a filter narrows as it changes (the structure table dialog's filter, the import query's factory).
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class PageWiringJobTests
    {
        private readonly SiteFixture site;
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");

        public PageWiringJobTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// Returns the first value of the query's first row as a string, and an empty string when
        /// it is null, so a string_agg over no rows reads back as "" and the assertion shows what
        /// was expected.
        /// </summary>
        private string Scalar(string sql) { return Convert.ToString(db.ExecScalar(new SqlBuilder(db) { Text = sql })); }
        /// <summary>
        /// Runs statements without reading a result; several statements joined by ";" go in one
        /// call, as the setup of the rule-row test does.
        /// </summary>
        private void Exec(string sql) { db.ExecSQL(new SqlBuilder(db) { Text = sql }); }

        [Fact]
        public void ExpansionMarkupsAreImportedByTheOkButton()
        {
            // The same delete runs before the job and in finally, so rows left by an earlier
            // failed run can't join the aggregate, and this run leaves none behind.
            const string clear = "delete from TJYZJDKCB where TJYZJDKCB_YZID = 'PWYZ'";
            Exec(clear);
            try
            {
                var sheet = new DataTable();
                foreach (string c in new[] { "扩充前线缆型号", "扩充后线缆型号", "电压等级", "芯线结构", "主芯截面 >= ", "主芯截面 <=", "扩充后电压等级", "加点值" }) sheet.Columns.Add(c);
                // Two markup rows for one model pair: section 0 to 100 adds 12.5, and section 101
                // with upper bound 0 adds 20.
                sheet.Rows.Add("PW-YJV", "PW-YJV22", "0.6/1kV", "", "0", "100", "", "12.5");
                sheet.Rows.Add("PW-YJV", "PW-YJV22", "0.6/1kV", "", "101", "0", "", "20");
                var ds = new DataSet();
                ds.Tables.Add(sheet);
                // The sheet is written to a path of its own, the temp name plus ".xls"; message is
                // filled by reference by the NPOI writer.
                string path = Path.GetTempFileName() + ".xls", message = "";
                TExcelData.CreateExcel_NPOI(path, ds, ref message);
                // Opens the import page, then posts it back with the OK button as the event target
                // and the workbook as the upload field fupdPost's file.
                SiteFixture.Response done = site.PostBack(site.Get("CableExpansionImportPage.aspx?p.YZID=PWYZ&p.btnRefreshCID=x&UMID=100860130"),
                    "ctl00$MasterLargeToolbar$OkButton", "", "ctl00$MasterCenter$fupdPost", "markups.xls", File.ReadAllBytes(path));
                Assert.Contains("导入成功", Messages(done));
                // float8 casts print stored numbers without trailing zeros, so the two rows read
                // back as "0-100:12.5,101-0:20" when ordered by lower bound.
                Assert.Equal("0-100:12.5,101-0:20", Scalar("select string_agg(TJYZJDKCB_ZXJMXX::float8||'-'||TJYZJDKCB_ZXJMSX::float8||':'||TJYZJDKCB_JDZ::float8, ',' order by TJYZJDKCB_ZXJMXX)"
                    + " from TJYZJDKCB where TJYZJDKCB_YZID = 'PWYZ' and TJYZJDKCB_KCQXLXHID = 'PW-YJV' and TJYZJDKCB_KCHXLXHID = 'PW-YJV22'"));
            }
            finally { Exec(clear); }
        }

        [Fact]
        public void CatalogueRuleRowLinkOpensItsValueAdjustment()
        {
            const string clear = "delete from XLXSBJDYZZC where XLXSBJDYZZC_BJDID = 'PWBJD00001'";
            // Clears the quote's rule rows, then seeds one: table C0000001, catalogue PW, factor
            // BJ13, section 100 to 300, values 5, 3, 2 and 1.
            Exec(clear + "; insert into XLXSBJDYZZC (XLXSBJDYZZC_BJDID, XLXSBJDYZZC_JGBID, XLXSBJDYZZC_CPMLID, XLXSBJDYZZC_YZID, XLXSBJDYZZC_ZXJMSX, XLXSBJDYZZC_ZXJMXX,"
                + " XLXSBJDYZZC_CPMLYZZ, XLXSBJDYZZC_RDTYZZ, XLXSBJDYZZC_PBYZZ, XLXSBJDYZZC_NHYZZ) values ('PWBJD00001', 'C0000001', 'PW', 'BJ13', 300, 100, 5, 3, 2, 1)");
            try
            {
                SiteFixture.Response list = site.Get("TZYZBJCList.aspx?p.BJDID=PWBJD00001&p.JGBID=C0000001&UMID=100860072");
                // Captures the four quoted arguments of the first CellClick call in the rendered
                // list.
                Match link = Regex.Match(list.Body, "CellClick\\('([^']*)','([^']*)','([^']*)','([^']*)'\\)");
                // The link's first two arguments must be the seeded table and catalogue ids.
                Assert.Equal("C0000001|PW", link.Groups[1].Value + "|" + link.Groups[2].Value);
                // The page's script puts the link's four values into the hidden fields, in order, and clicks 因子值调整.
                Assert.Matches("function CellClick\\((\\w+), (\\w+), (\\w+), (\\w+)\\) \\{\\s*PageCtrl\\('txtYZZ_JGBID'\\)\\.value = \\1;\\s*PageCtrl\\('txtYZZ_CPMLID'\\)\\.value = \\2;"
                    + "\\s*PageCtrl\\('txtYZZ_ZXJMSX'\\)\\.value = \\3;\\s*PageCtrl\\('txtYZZ_ZXJMXX'\\)\\.value = \\4;\\s*PageCtrl\\('btnYZZTZ'\\)\\.click\\(\\);", list.Body);
                string[] fields = { "txtYZZ_JGBID", "txtYZZ_CPMLID", "txtYZZ_ZXJMSX", "txtYZZ_ZXJMXX" };
                // Fills each hidden field with the link's argument of the same position, doing by
                // hand what CellClick's script assigns, since no script runs here.
                for (int i = 0; i < 4; i++) list = Typed(list, fields[i], link.Groups[i + 1].Value);
                // Posts with 因子值调整 as the target, as the script's click would.
                SiteFixture.Response opened = site.PostBack(list, "ctl00$MasterLargeToolbar$btnYZZTZ");
                string url = Opened(opened);
                Assert.Contains("TZYZBJC_YZZTZInfo.aspx", url);
                // The dialog shows the group's own values (产品目录 5, 软导体 3).
                string dialog = site.Get(url).Body;
                // Accepts value either before or after name, since either attribute order can be
                // rendered; the seed's 5 shows with two decimals.
                Assert.Matches("value=\"5\\.00\"[^>]*name=\"[^\"]*txtCPML13\"|name=\"[^\"]*txtCPML13\"[^>]*value=\"5\\.00\"", dialog);
                Assert.Matches("value=\"3\\.00\"[^>]*name=\"[^\"]*txtRDT13\"|name=\"[^\"]*txtRDT13\"[^>]*value=\"3\\.00\"", dialog);
            }
            finally { Exec(clear); }
        }

        [Fact]
        public void ModelVoltageRangesAreEnteredOneALine()
        {
            // Removes the model's rows for table PW700001 before and after, so the aggregate sees
            // only what this batch writes.
            const string clear = "delete from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID = 'PW700001' and XLXSBJDYZZ7_XLXHID = 'PW-YJV'";
            Exec(clear);
            try
            {
                // The factor list holds a pipe and Chinese text, so it is escaped before going
                // into the query string.
                SiteFixture.Response page = site.Get("TZYZBJ7_PLSZInfo.aspx?p.XLXSBJDYZZ7_JGBID=PW700001&p.TJYZList=" + Uri.EscapeDataString("BJ18|测试因子(元)") + "&_action=Add&UMID=100860031");
                // Unselects every option of the model dropdown and selects PW-YJV, so the form
                // posts that model; Singleline lets the match span the option lines.
                page.Body = Regex.Replace(page.Body, "(<select[^>]*name=\"[^\"]*cbxXLXHID\".*?</select>)",
                    m => m.Value.Replace(" selected=\"selected\"", "").Replace("<option value=\"PW-YJV\"", "<option selected=\"selected\" value=\"PW-YJV\""), RegexOptions.Singleline);
                // Two ranges, one a line, in the value box.
                page.Body = Regex.Replace(page.Body, "(<textarea[^>]*name=\"[^\"]*txtYZZ\"[^>]*>).*?(</textarea>)", "${1}0,50|10\n50.01,0|20${2}", RegexOptions.Singleline);
                SiteFixture.Response done = site.PostBack(page, "ctl00$MasterLargeToolbar$btnOK");
                Assert.Contains("批量设置成功", Messages(done));
                // Each line "lower,upper|value" becomes a row: "0,50|10" reads back as 0-50:10 and
                // "50.01,0|20" as 50.01-0:20, ordered by lower bound.
                Assert.Equal("0-50:10,50.01-0:20", Scalar("select string_agg(XLXSBJDYZZ7_ZXJMXX::float8||'-'||XLXSBJDYZZ7_ZXJMSX::float8||':'||XLXSBJDYZZ7_YZZ::float8, ',' order by XLXSBJDYZZ7_ZXJMXX)"
                    + " from XLXSBJDYZZ7 where XLXSBJDYZZ7_JGBID = 'PW700001' and XLXSBJDYZZ7_XLXHID = 'PW-YJV' and XLXSBJDYZZ7_YZID = 'BJ18'"));
            }
            finally { Exec(clear); }
        }

        [Fact]
        public void SeededQuoteConfigurationOffersTheLineEntriesOfItsCard()
        {
            // The entries the configuration card of the quote module (100860000) offers, in its order.
            string card = site.Get("XSBJYWPZInfo.aspx?p.XLXSBJPZ_MDID=100860000&_action=View&UMID=100860062").Body;
            // Takes the ids of the checkboxes whose label starts with 按, in page order, and joins
            // them with commas.
            string offered = string.Join(",", Regex.Matches(card, "id=\"ctl00_MasterCenter_chk(\\w+)\"[^>]*/?>\\s*<label[^>]*>按").Cast<Match>().Select(m => m.Groups[1].Value));
            Assert.Contains("FZDR", offered);
            // The seed's configuration row of the module, as a new database gets it.
            string seed = File.ReadAllText(Path.Combine(SiteFixture.Root, "db", "seed.sql"));
            // Finds the seed's insert into xlxsbjpz for module 100860000; group 1 is the column
            // list and group 2 the values.
            Match row = Regex.Match(seed, "insert into xlxsbjpz \\(([^)]*)\\) values\\s*\\(('100860000'[^)]*)\\)");
            string[] columns = row.Groups[1].Value.Split(',').Select(c => c.Trim()).ToArray();
            // A value is either a quoted string, kept without its quotes and with any commas
            // inside, or a bare token, so a comma-joined list stays one value.
            string[] values = Regex.Matches(row.Groups[2].Value, "'([^']*)'|[^,\\s]+").Cast<Match>().Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
            int i = Array.IndexOf(columns, "xlxsbjpz_xzmxkxx");
            // The card's offered entries must equal the seeded value exactly, order included; a
            // missing column compares with "".
            Assert.Equal(offered, i < 0 ? "" : values[i]);
        }

        [Fact]
        public void PackagingListPrintsTheQuotesLines()
        {
            SiteFixture.Response list = site.Get("BJCPBZFSCDList.aspx?p.BJDID=PWBJD00001&UMID=100860124");
            // Posts the list's print button and decodes entities, so × and the Chinese text
            // compare literally.
            string printed = WebUtility.HtmlDecode(site.PostBack(list, "ctl00$btnStdPrint").Body);
            // The first line must print model, structure, standard, voltage, drum and length in
            // that order of cells.
            Assert.Contains("<td>PW-YJV</td><td>3×120</td><td>GB|国标</td><td>0.6/1kV</td><td>测试木盘</td><td>500</td>", printed);
            Assert.Contains("<td>PW-YJV22</td><td>4×25</td>", printed);
        }

        [Fact]
        public void QuoteCardFiltersItsLinesInTheSearchState()
        {
            SiteFixture.Response card = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=PWBJD00002&UMID=100860000&_action=Query");
            // Each filter keeps those typed before it.
            foreach (var filter in new[] { new[] { "型号", "PW-VV", "PW-VV" }, new[] { "型号", "PW-YJV%", "PW-YJV,PW-YJV22" }, new[] { "电压等级", "0.6/1kV", "PW-YJV" }, new[] { "型号", "", "PW-YJV,PW-VV" } })
            {
                // Finds the name of the text box that follows the column caption in the grid's
                // filter row.
                string box = Regex.Match(card.Body, "gridFilterRow.*?" + filter[0] + " <input type=\"text\" size=\"8\" name=\"([^\"]*)\"").Groups[1].Value;
                // Posts the grid as the target with the argument "Filter", using the response of
                // the previous filter.
                card = site.PostBack(Typed(card, box, filter[1]), "ctl00$MasterCenter$grdQuotationItems", "Filter");
                // Reads field 5 of each row in order: PW-VV alone, then PW-YJV% gives two models,
                // 0.6/1kV leaves PW-YJV, and a cleared model box leaves the voltage filter's
                // PW-YJV and PW-VV.
                Assert.Equal(filter[2], string.Join(",", Regex.Matches(card.Body, "grdQuotationItems\\$v\\d+_5\" value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value)));
            }
        }

        /// <summary>The compare query as the quote card's 比对报价 opens it: the card's compare list, then its 查询.</summary>
        private SiteFixture.Response CompareQuery()
        {
            SiteFixture.Response card = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=PWBJD00002&UMID=100860000&_action=View");
            // Types the project name and opens the toolbar button's dropdown; the next postback
            // chooses its BDBJ menu item.
            card = site.PostBack(Typed(card, "txtXM", "接线比对项目"), "ctl00$MasterLargeToolbar$btnBDBJ", "dropdown");
            SiteFixture.Response list = site.Get(Opened(site.PostBack(card, "ctl00$MasterLargeToolbar$btnBDBJ", "menu:BDBJ")));
            // The compare list's 查询 must lead to the compare query page.
            SiteFixture.Response query = site.PostBack(list, "ctl00$btnStdQuery");
            Assert.Contains("XLBJD_BDBJQuery.aspx", query.Url);
            return query;
        }

        [Fact]
        public void CompareQueryListsTheQuotesOfItsDates()
        {
            SiteFixture.Response query = CompareQuery();
            // Each case is a start date, an end date (empty for none) and the quotes expected in
            // that span.
            foreach (var dates in new[] { new[] { "2026-10-01", "", "PWBJD00003" }, new[] { "2026-08-01", "2026-10-31", "PWBJD00004" }, new[] { "2026-08-01", "", "PWBJD00003,PWBJD00004" } })
            {
                // Both dates are typed, and the start box is the postback target that refreshes
                // the quote list.
                query = site.PostBack(Typed(Typed(query, "datBJRQS", dates[0]), "datBJRQZ", dates[1]), "ctl00$MasterCenter$datBJRQS");
                string quotes = Regex.Match(query.Body, "<select[^>]*cbxBJDHS.*?</select>", RegexOptions.Singleline).Value;
                // Reads the option values of the cbxBJDHS select only, in page order.
                Assert.Equal(dates[2], string.Join(",", Regex.Matches(quotes, "<option[^>]*value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value)));
            }
        }

        [Fact]
        public void CompareQueryLinkChoosesTheCompetitorQuote()
        {
            SiteFixture.Response query = CompareQuery();
            // Posting the competitor quote label opens the selection dialog.
            string url = Opened(site.PostBack(query, "ctl00$MasterCenter$lblZBBJDID"));
            Assert.Contains("XLBJD_BDBJSelList.aspx", url);
            // The dialog's query by customer, then the quote ticked and confirmed.
            SiteFixture.Response dialog = site.PostBack(site.Get(url), "ctl00$btnStdQuery");
            dialog = site.PostBack(Typed(dialog, "txtKH", "接线比对客户"), "ctl00$btnStdQuery");
            // Takes the row index that SelectListRow gets for the row showing PWBJD00004; a
            // checkbox cell may come before the id cell.
            string row = Regex.Match(dialog.Body, "SelectListRow\\(this,(\\d+)\\);[^>]*>\\s*(<td><input[^>]*></td>)?<td>PWBJD00004</td>").Groups[1].Value;
            // Ticks that row's checkbox in the markup, as a click would.
            dialog.Body = dialog.Body.Replace("$grdContentGrid$chk\" value=\"" + row + "\"", "$grdContentGrid$chk\" value=\"" + row + "\" checked");
            dialog = site.PostBack(dialog, "ctl00$MasterLargeToolbar$ConfirmButton");
            // The confirm response writes the chosen quote into the query's txtZBBJDID.
            Assert.Matches("getElementById\\('ctl00_MasterCenter_txtZBBJDID'\\);if\\(c\\)\\{c\\.value='PWBJD00004'", dialog.Body);
        }

        [Fact]
        public void CompareDialogPricesALineAtARateOfAHundred()
        {
            // 比对报价's 表价价差率 dialog of a type 4 (markup) category: a rate of 100 doubles the table price.
            SiteFixture.Response dialog = site.Get("XLBJD_BDBJInfo.aspx?p.FLAG=GLTZLRL&p.BJDID=PWBJD00005&p.BJDXH=1&p.JCLLX=4&p.LJJCLLX=1&p.iXSWS=2&UMID=100860000");
            // Types rate 100 and posts the box itself, so the dialog recomputes before 确认.
            dialog = site.PostBack(Typed(dialog, "ctl00$MasterCenter$txtTZ", "100"), "ctl00$MasterCenter$txtTZ");
            site.PostBack(dialog, "ctl00$MasterLargeToolbar$btnQR");
            Assert.Equal(1000m, decimal.Parse(Scalar("select xlxsbjdmx_bjje from xlxsbjdmx where xlxsbjdmx_bjdid = 'PWBJD00005' and xlxsbjdmx_xh = 1")));
        }

        /// <summary>The material usage list's 指定结构尺重表 dialog: the filter typed (a table's id or name, or a part
        /// of it) leaves that table in the list, and 确定 writes it on the quote's pending material lines.</summary>
        [Fact]
        public void StructureFilterNarrowsTheTableTheDialogWrites()
        {
            // Each case is the text typed (exact id, full name, part of a name) and the table it
            // must leave.
            foreach (string[] c in new[] { new[] { "PWJG02", "PWJG02" }, new[] { "测试筛选另一尺重表", "PWJG03" }, new[] { "另一尺重", "PWJG03" } })
            {
                // Clears the quote's tables before each case, so the check below sees this case's
                // write, not the previous one's.
                Exec("update XLXSCLQD set XLXSCLQD_JGCZBID = null, XLXSCLQD_JGCZBBBID = null where XLXSCLQD_BJDID = 'PWBJD00012'");
                SiteFixture.Response dialog = site.Get("CLYL_JGCZBInfo.aspx?p.BJDID=PWBJD00012&p.XLXHID=PW-CLYL&p.DYDJID=0.6%2f1kV&p.JGCZB=&UMID=100860014");
                dialog = site.PostBack(Typed(dialog, "ctl00$MasterCenter$StructureFilterBox", c[0]), "ctl00$MasterCenter$StructureFilterBox");
                // The dropdown must hold only that table, as id followed by "|1".
                Assert.Equal(c[1] + "|1", string.Join(",", Regex.Matches(Regex.Match(dialog.Body, "<select[^>]*StructureDropDown.*?</select>", RegexOptions.Singleline).Value,
                    "<option[^>]*value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value)));
                site.PostBack(dialog, "ctl00$MasterLargeToolbar$OkButton");
                // Every pending line of the quote must get the table; the expected value assumes
                // two such lines.
                Assert.Equal(c[1] + "|" + c[1], Scalar("select string_agg(XLXSCLQD_JGCZBID, '|') from XLXSCLQD where XLXSCLQD_BJDID = 'PWBJD00012'"));
            }
        }

        /// <summary>The price table import's query form (XLJGB_PLDRQuery): the factory chosen leaves the size tables
        /// of its process classes in 结构尺重表号, and the query with one of them lists that table's lines.</summary>
        [Fact]
        public void FactoryNarrowsTheStructureTablesOfTheImportQuery()
        {
            // Opens the import list and posts its 查询 to reach the query form.
            SiteFixture.Response form = site.PostBack(site.Get("XLJGB_PLDRList.aspx?p.MXBH=JGB&p.JGBID=PWJGB01&p.TJYS=1&UMID=100860001"), "ctl00$btnStdQuery");
            // Each case is a factory, the table it offers, the table it hides, and a model the
            // query lists.
            foreach (string[] c in new[] { new[] { "PW01", "PWJG04", "PWJG05", "PW-KVV" }, new[] { "PW02", "PWJG05", "PWJG04", "PW-VV" } })
            {
                SiteFixture.Response narrowed = site.PostBack(Typed(form, "ctl00$MasterCenter$cbxGYFLSSGC", c[0]), "ctl00$MasterCenter$cbxGYFLSSGC");
                Assert.Contains("value=\"" + c[1] + "|1\"", narrowed.Body);
                Assert.DoesNotContain("value=\"" + c[2] + "|1\"", narrowed.Body);
                // Chooses the offered table on the narrowed form and queries; the model must show
                // as a cell's text.
                string list = site.PostBack(Typed(narrowed, "ctl00$MasterCenter$cbxJGCZB", c[1] + "|1"), "ctl00$btnStdQuery").Body;
                Assert.Contains(">" + c[3] + "<", list);
            }
        }
    }
}
