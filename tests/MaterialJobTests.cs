// Jobs of the material pages as a user does them through the site (tests/data/material.sql records):
// a market price converted at its material's VAT rate, the usage and cost query forms' size table
// versions, the usage list's weight calculation, the size table's material matching, a usage request
// from a quote's lines, the product revision and catalogue imports, a product's process steps and
// their factor, the materials list's add-material menu and its query form's size tables of a spec,
// the import of materials from usage results, the usage list's 整单提交 of a quote's usage records
// (tests/data/batchsubmit.sql), its paste of material quantities (tests/data/usagepaste.sql), the
// catalogue list with a comma in an item's specification (tests/data/cataloguecomma.sql), and a usage
// request's workflow
// sent on and back from its list, its card and its service (tests/data/usageflow.sql), sent back after it is
// taken back (tests/data/pullbackreturn.sql), and its card's submit refused by the request's own check
// (tests/data/usagecardsubmit.sql).
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// The tests run in xUnit's "Site" collection, so they share one SiteFixture and never run in
    /// parallel with each other. They also share the database, so each test that changes records
    /// puts them back in a finally block and the next test finds the records as the data scripts
    /// left them.
    /// </summary>
    [Collection("Site")]
    public class MaterialJobTests
    {
        /// <summary>
        /// The shared fixture through which every page request, postback, login and service call is
        /// sent, so every call shares its session.
        /// </summary>
        private readonly SiteFixture site;
        /// <summary>
        /// Direct connection to the "DBERP" database. Scalar and Exec use it to seed, check and
        /// restore the records the pages write, outside the site's session.
        /// </summary>
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");
        /// <summary>
        /// Query string of the quote line that the process-step tests open: quote MTBJD00001,
        /// category SA01, model YJV, spec 3×120 in URL encoding, standard GB and voltage 0.6/1kV
        /// with its slash encoded.
        /// </summary>
        private const string Product = "p.BJDID=MTBJD00001&p.BJFLID=SA01&p.XLXHID=YJV&p.XLGGID=3%C3%97120&p.XLBZID=GB&p.DYDJID=0.6%2f1kV";

        public MaterialJobTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// Returns the query's first value as text through Convert.ToString, so a null object
        /// becomes an empty string; callers then parse or compare that text.
        /// </summary>
        private string Scalar(string sql) { return Convert.ToString(db.ExecScalar(new SqlBuilder(db) { Text = sql })); }
        /// <summary>
        /// Several callers pass two or three statements joined by semicolons in one call, and they
        /// run in the order written.
        /// </summary>
        private void Exec(string sql) { db.ExecSQL(new SqlBuilder(db) { Text = sql }); }

        /// <summary>
        /// Copies the page and adds a hidden field __CONFIRM_&lt;key&gt; with value Y before every
        /// "&lt;/form&gt;". The next postback then carries a yes to the confirmation named key,
        /// such as "IsQD" or "GO". The original page is left unchanged.
        /// </summary>
        private static SiteFixture.Response Yes(SiteFixture.Response page, string key)
        {
            return new SiteFixture.Response { Status = page.Status, Url = page.Url, Body = page.Body.Replace("</form>", "<input type=\"hidden\" name=\"__CONFIRM_" + key + "\" value=\"Y\"></form>") };
        }

        /// <summary>
        /// Finds the first input tag whose id ends in the given text, such as "x_txtZZSL" for
        /// "txtZZSL", and returns its value attribute. If no tag or no value attribute matches, the
        /// failed matches yield an empty string. The id goes into the pattern as written, so regex
        /// characters in it are not escaped.
        /// </summary>
        private static string Value(SiteFixture.Response page, string id)
        {
            return Regex.Match(Regex.Match(page.Body, "<input[^>]*id=\"[^\"]*" + id + "\"[^>]*>").Value, "\\svalue=\"([^\"]*)\"").Groups[1].Value;
        }

        /// <summary>
        /// The card shows material MTWL01's VAT rate of 13, and saving a tax-inclusive price of 113
        /// stores an ex-tax price of 113 / 1.13 = 100.
        /// </summary>
        [Fact]
        public void MarketPriceIsConvertedAtItsMaterialsVatRate()
        {
            try
            {
                // The first query postback opens the query form and the second runs it with no
                // filter typed, as the other list tests do with their form and list pages.
                SiteFixture.Response list = site.PostBack(site.PostBack(site.Get("WLHQList.aspx"), "ctl00$btnStdQuery"), "ctl00$btnStdQuery");
                // Each row's data-keys attribute, in page order. The index of the first key
                // containing MTWL01 becomes the row number typed into __LISTSEL. If no key
                // matches, the loop runs past the last match and the indexer throws, which fails
                // the test.
                MatchCollection rows = Regex.Matches(list.Body, "data-keys=\"([^\"]*)\"");
                int row = 0;
                while (!rows[row].Groups[1].Value.Contains("MTWL01")) row++;
                // Edit answers with a script that calls window.open with the card's address.
                // Regex.Unescape undoes the escaping inside that script text before the card is
                // fetched.
                SiteFixture.Response card = site.Get(Regex.Unescape(Regex.Match(site.PostBack(Typed(list, "__LISTSEL", row.ToString()), "ctl00$btnStdEdit").Body, "window\\.open\\('([^']*)'").Groups[1].Value));
                Assert.Equal("13.00", Value(card, "txtZZSL"));
                // Posts back with the price field's own name as the event target, as a change of
                // that field would, before the save at the next step.
                SiteFixture.Response priced = site.PostBack(Typed(card, "txtHSJG", "113"), Regex.Match(card.Body, "name=\"([^\"]*txtHSJG)\"").Groups[1].Value);
                Assert.Contains("保存成功", site.PostBack(priced, "ctl00$btnStdSave").Body);
                // 113 / (1 + 13/100) = 100. The finally block deletes every MTWL01 price, so the
                // next run starts with none.
                Assert.Equal(100m, decimal.Parse(Scalar("select XLXSWLHQ_WSJG from XLXSWLHQ where XLXSWLHQ_WLID = 'MTWL01' and XLXSWLHQ_JGBID = ' '")));
            }
            finally { Exec("delete from XLXSWLHQ where XLXSWLHQ_WLID = 'MTWL01'"); }
        }

        /// <summary>设定分段 of a material's price segments: 100 to 200 in two segments, then again with an
        /// end price too large to be stored: that segmentation fails and the material keeps its segments.</summary>
        [Fact]
        public void MaterialPriceIsSegmentedAndKeepsItsSegmentsWhenNewOnesCannotBeStored()
        {
            // Lists each segment number with its rounded upper price. For 100 to 200 in 2 segments
            // the ends are 150 and 200, which gives "01:150,02:200".
            const string segments = "select string_agg(XLXSCLHQFD_CLHQDH||':'||round(XLXSCLHQFD_HSJGZ), ',' order by XLXSCLHQFD_CLHQDH) from XLXSCLHQFD where XLXSCLHQFD_BJCLID = 'MTCL01'";
            try
            {
                // The order matters. The first pass (end 200) writes the segments. The second pass
                // (end 200000000000000) fails, and the same expected result after it shows the
                // first pass's segments survived.
                foreach (string end in new[] { "200", "200000000000000" })
                {
                    // Opens the segment list of material MTCL01, posts its btnFD button, and
                    // fetches the dialog that Opened finds in that response.
                    SiteFixture.Response dialog = site.Get(Opened(site.PostBack(site.Get("XLXSBJCL_HQFDList.aspx?p.BJCLID=MTCL01&UMID=100860012"), "ctl00$MasterLargeToolbar$btnFD")));
                    // Start price 100, the pass's end price and 2 segments.
                    dialog = Typed(Typed(Typed(dialog, "txtHSJGS", "100"), "txtHSJGZ", end), "txtFDS", "2");
                    // The IsQD confirmation is answered yes. The expected message depends on the
                    // pass: success for end 200, "分段失败" for the oversized end.
                    Assert.Contains(end == "200" ? "材料行情分段成功" : "分段失败", Messages(site.PostBack(Yes(dialog, "IsQD"), "ctl00$MasterLargeToolbar$btnQD")));
                    Assert.Equal("01:150,02:200", Scalar(segments));
                }
            }
            finally { Exec("delete from XLXSCLHQFD where XLXSCLHQFD_BJCLID = 'MTCL01'"); }
        }

        [Fact]
        public void UsageListWeighsTheRowsOfTheSizeTableVersionPicked()
        {
            // The first query postback gives the form, on which the size table is then picked.
            SiteFixture.Response form = site.PostBack(site.Get("CLYLList.aspx?UMID=100860014"), "ctl00$btnStdQuery");
            // The combo's value is "table|version". Posting back with the combo as target fills
            // the version text box, which must read 1 for MTJG01|1.
            form = site.PostBack(Typed(form, "JgczbComboBox", "MTJG01|1"), "ctl00$MasterCenter$JgczbComboBox");
            Assert.Equal("1", Value(form, "JgczbVersionText"));
            // Runs the query with workflow value A on the same form.
            SiteFixture.Response list = site.PostBack(Typed(form, "WorkflowComboBox", "A"), "ctl00$btnStdQuery");
            // The list's material columns appear in this order and side by side, one header per
            // material of the size table's version.
            Assert.Contains("<th scope=\"col\">测试铝</th><th scope=\"col\">测试绝缘料</th>", list.Body);
            // Weight calculation needs its IsQD confirmation, answered yes.
            SiteFixture.Response done = site.PostBack(Yes(list, "IsQD"), "ctl00$MasterLargeToolbar$CalculateMaterialWeightButton");
            Assert.Contains("材料重量计算完成", Messages(done));
            // 1000 x 1 x 1.02 + 300 x 1 x 1.05
            Assert.Equal(1335m, decimal.Parse(Scalar("select XLXSCLQD_CLZL from XLXSCLQD where XLXSCLQD_XLXHID = 'MT-YJLV' and XLXSCLQD_XLGGID = '3×120'")));
        }

        /// <summary>The usage list's paste of quantities (tests/data/usagepaste.sql): a row that is no record pending
        /// with the user is skipped, and its quantities do not fill the next row's blank columns.</summary>
        [Fact]
        public void PastedUsageOfASkippedRowStaysOutOfTheNextRow()
        {
            // Builds one report cell element from its row, column and value. The text is
            // concatenated without XML escaping, so values must not contain quotes.
            Func<int, int, string, string> cell = (row, column, value) => "<C Row=\"" + row + "\" Column=\"" + column + "\" Value=\"" + value + "\"/>";
            // Row 2 (UP-NONE) has 7 in column 6. Row 3 (UP-YJV) has 2 in column 7 and a blank
            // column 6. Row 2 is skipped, so if its 7 leaked into row 3's blank column 6,
            // XLXSCLQD_SL01 would read 7 instead of 0.
            string report = "<Report><Cells><Cc>"
                + cell(2, 1, "UP-NONE") + cell(2, 2, "3×95") + cell(2, 3, "GB") + cell(2, 4, "0.6/1kV") + cell(2, 6, "7")
                + cell(3, 1, "UP-YJV") + cell(3, 2, "3×95") + cell(3, 3, "GB") + cell(3, 4, "0.6/1kV") + cell(3, 7, "2")
                + "</Cc></Cells></Report>";
            string fields = "";
            // Hidden fields for the paste. BBYS is the report as Encoding.Default bytes,
            // compressed with ZlibCompress and Base64-encoded. The others give 7 columns, size
            // table UPJG01 version 1, WPID 0030 and unit Kg/Km.
            foreach (string[] f in new[] { new[] { "BBYS", Convert.ToBase64String(BraraRia.N_COMPRESS.ZlibCompress.CompressBytes(System.Text.Encoding.Default.GetBytes(report))) },
                new[] { "ColumnCount", "7" }, new[] { "JGCZBID", "UPJG01" }, new[] { "JGCZBBBID", "1" }, new[] { "WPID", "0030" }, new[] { "CZBJLDW", "Kg/Km" } })
                fields += "<input type=\"hidden\" name=\"" + f[0] + "\" value=\"" + f[1] + "\">";
            // The fields are appended before "</form>" and posted back with an empty event target.
            // The page's handling of these fields alone drives the paste.
            SiteFixture.Response list = site.Get("CLYLList.aspx?UMID=100860014");
            site.PostBack(new SiteFixture.Response { Status = list.Status, Url = list.Url, Body = list.Body.Replace("</form>", fields + "</form>") }, "");
            // Row 2's 7 did not reach UP-YJV's first quantity column.
            Assert.Equal(0m, decimal.Parse(Scalar("select XLXSCLQD_SL01 from XLXSCLQD where XLXSCLQD_XLXHID = 'UP-YJV'")));
            // Row 3's own 2 from column 7 lands in the second quantity column.
            Assert.Equal(2m, decimal.Parse(Scalar("select XLXSCLQD_SL02 from XLXSCLQD where XLXSCLQD_XLXHID = 'UP-YJV'")));
        }

        /// <summary>With UPJG01's second material in the list's 第03列, the quantity pasted in its column goes to XLXSCLQD_SL03.</summary>
        [Fact]
        public void PastedUsageGoesToItsMaterialsColumn()
        {
            // Moves UPJG01's material 2 to 第03列. The finally block puts it back at 第02列, so the
            // previous test still finds column 7 going to XLXSCLQD_SL02.
            Exec("update XLJGCZBLM set XLJGCZBLM_CLQDL = '第03列' where XLJGCZBLM_JGCZBID = 'UPJG01' and XLJGCZBLM_CZBLMBH = '2'");
            try
            {
                // A single UP-YJV row with 3 in column 7, the same column that feeds XLXSCLQD_SL02
                // when the material sits in 第02列.
                string report = "<Report><Cells><Cc><C Row=\"2\" Column=\"1\" Value=\"UP-YJV\"/><C Row=\"2\" Column=\"2\" Value=\"3×95\"/><C Row=\"2\" Column=\"3\" Value=\"GB\"/>"
                    + "<C Row=\"2\" Column=\"4\" Value=\"0.6/1kV\"/><C Row=\"2\" Column=\"7\" Value=\"3\"/></Cc></Cells></Report>";
                string fields = "<input type=\"hidden\" name=\"BBYS\" value=\"" + Convert.ToBase64String(BraraRia.N_COMPRESS.ZlibCompress.CompressBytes(System.Text.Encoding.Default.GetBytes(report))) + "\">"
                    + "<input type=\"hidden\" name=\"ColumnCount\" value=\"6\"><input type=\"hidden\" name=\"JGCZBID\" value=\"UPJG01\"><input type=\"hidden\" name=\"JGCZBBBID\" value=\"1\">"
                    + "<input type=\"hidden\" name=\"WPID\" value=\"0030\"><input type=\"hidden\" name=\"CZBJLDW\" value=\"Kg/Km\">";
                // The paste is sent the same way as in the previous test: fields added before
                // "</form>" and an empty event target.
                SiteFixture.Response list = site.Get("CLYLList.aspx?UMID=100860014");
                site.PostBack(new SiteFixture.Response { Status = list.Status, Url = list.Url, Body = list.Body.Replace("</form>", fields + "</form>") }, "");
                // With the column moved, the same cell now fills XLXSCLQD_SL03.
                Assert.Equal(3m, decimal.Parse(Scalar("select XLXSCLQD_SL03 from XLXSCLQD where XLXSCLQD_XLXHID = 'UP-YJV'")));
            }
            finally { Exec("update XLJGCZBLM set XLJGCZBLM_CLQDL = '第02列' where XLJGCZBLM_JGCZBID = 'UPJG01' and XLJGCZBLM_CZBLMBH = '2'"); }
        }

        [Fact]
        public void CostQueryFormFillsTheVersionOfTheSizeTablePicked()
        {
            // The first query postback opens the cost query form.
            SiteFixture.Response form = site.PostBack(site.Get("CLCBList.aspx"), "ctl00$btnStdQuery");
            // Picking "MTJG03|1" and posting back with the combo as target fills the version box
            // with the picked version, 1.
            form = site.PostBack(Typed(form, "JgczbComboBox", "MTJG03|1"), "ctl00$MasterCenter$JgczbComboBox");
            Assert.Equal("1", Value(form, "JgczbBbidTextBox"));
        }

        [Fact]
        public void SizeTableColumnsAreMatchedToQuoteMaterialsByNameAndByCategory()
        {
            // Query prefix for the material linked to one column of size table MTJG02. Callers
            // append the column number as a quoted literal such as '01'.
            const string link = "select XLJGCZBLM_BJCLID from XLJGCZBLM where XLJGCZBLM_JGCZBID = 'MTJG02' and XLJGCZBLM_CZBLMBH = ";
            try
            {
                SiteFixture.Response list = site.Get("JGCZBLMList.aspx?p.JGCZBID=MTJG02&p.JGCZBBBID=1");
                // btnXZBJCL matches column 01 to MTCL02.
                list = site.PostBack(list, "ctl00$MasterLargeToolbar$btnXZBJCL");
                Assert.Equal("MTCL02", Scalar(link + "'01'").Trim());
                // Posted from the same list response; GtToolButton1 links column 02 to PBCL_MT01.
                // The finally block resets every MTJG02 link to ' ', so both buttons start from
                // unlinked columns.
                site.PostBack(list, "ctl00$MasterLargeToolbar$GtToolButton1");
                Assert.Equal("PBCL_MT01", Scalar(link + "'02'").Trim());
            }
            finally { Exec("update XLJGCZBLM set XLJGCZBLM_BJCLID = ' ' where XLJGCZBLM_JGCZBID = 'MTJG02'"); }
        }

        [Fact]
        public void UsageRequestIsMadeFromTheQuotesLines()
        {
            // Finds the requests made for quote MTBJD00001. Cleanup deletes the detail rows first,
            // because their subquery reads these request headers and would find none once the
            // headers are gone.
            const string requests = "select XLXSBJYLZD_SQDH from XLXSBJYLZD where XLXSBJYLZD_BJDID = 'MTBJD00001'";
            try
            {
                // Lines with no one to draw up the usage yet: the user answers yes to go on.
                SiteFixture.Response made = site.PostBack(Yes(site.Get("CLYLZDSQOper.aspx?p.BJDID=MTBJD00001"), "IsQD"), "ctl00$MasterLargeToolbar$btnOK");
                Assert.Contains("已生成材料用量制定申请", Messages(made));
                Assert.Equal("1,2", Scalar("select string_agg(XLXSBJYLZDMX_BJDXH::text, ',' order by XLXSBJYLZDMX_BJDXH) from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH in (" + requests + ")"));
            }
            finally { Exec("delete from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH in (" + requests + "); delete from XLXSBJYLZD where XLXSBJYLZD_BJDID = 'MTBJD00001'"); }
        }

        [Fact]
        public void ProductRevisionsAreImportedFromASheet()
        {
            // Runs before the import as well as after it, so a revision left by an earlier failed
            // run cannot satisfy the assertion.
            const string clear = "delete from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH = '0000000000' and XLXSBJYLZDMX_BJDXLXHID = 'MT-YJV'";
            Exec(clear);
            try
            {
                var sheet = new System.Data.DataTable();
                // One column per sheet heading: model, spec, standard and voltage of the line,
                // their revised values, and a remark.
                foreach (string c in new[] { "型号", "规格", "标准", "电压等级", "修订型号", "修订规格", "修订标准", "修订电压等级", "备注" }) sheet.Columns.Add(c);
                // Revises MT-YJV to MT-YJV22 and keeps the spec, standard and voltage.
                sheet.Rows.Add("MT-YJV", "3×120", "GB", "0.6/1kV", "MT-YJV22", "3×120", "GB", "0.6/1kV", "加铠装");
                var ds = new System.Data.DataSet();
                ds.Tables.Add(sheet);
                // Takes a temporary file name and adds ".xls" to it; message receives any text
                // CreateExcel_NPOI passes back by ref.
                string path = System.IO.Path.GetTempFileName() + ".xls", message = "";
                TExcelData.CreateExcel_NPOI(path, ds, ref message);
                // Posts OkButton with an upload in field fupdPost named revisions.xls, holding the
                // written file's bytes.
                SiteFixture.Response done = site.PostBack(site.Get("BJCPXD_DRInfo.aspx?p.btnRefreshCID=x"), "ctl00$MasterLargeToolbar$OkButton", "",
                    "ctl00$MasterCenter$fupdPost", "revisions.xls", System.IO.File.ReadAllBytes(path));
                Assert.Contains("导入成功", Messages(done));
                // Trim keeps trailing padding of the stored model from failing the compare.
                Assert.Equal("MT-YJV22", Scalar("select XLXSBJYLZDMX_XLXHID from XLXSBJYLZDMX where XLXSBJYLZDMX_SQDH = '0000000000' and XLXSBJYLZDMX_BJDXLXHID = 'MT-YJV'").Trim());
            }
            finally { Exec(clear); }
        }

        [Fact]
        public void CatalogueImportAsksBeforeReplacingItsItemsThenOpensTheLayout()
        {
            SiteFixture.Response form = site.PostBack(site.Get("CPWLCLLYHZList.aspx"), "ctl00$btnStdQuery");
            // Picks catalogue MTML01 on the query form and runs the query.
            SiteFixture.Response list = site.PostBack(Typed(form, "cbxCPWLML", "MTML01"), "ctl00$btnStdQuery");
            // The first btnDR postback does not import. It answers with a ShowConfirm script
            // asking whether to clear the existing items.
            SiteFixture.Response asked = site.PostBack(list, "ctl00$MasterLargeToolbar$btnDR");
            Assert.Contains("ShowConfirm('是否清空已有记录重新导入？','ctl00_MasterLargeToolbar_btnDR'", asked.Body);
            // Typing "true" into txtInfo and posting btnDR again is taken as the answer. The
            // response then leads to the BBYS_YSSJ.aspx layout, whose address appears escaped in
            // script, hence Regex.Unescape.
            SiteFixture.Response agreed = site.PostBack(Typed(asked, "txtInfo", "true"), "ctl00$MasterLargeToolbar$btnDR");
            Assert.Contains("BBYS_YSSJ.aspx", Regex.Unescape(agreed.Body));
        }

        /// <summary>The catalogue list (tests/data/cataloguecomma.sql) shows an item whose specification holds a comma
        /// in its own row.</summary>
        [Fact]
        public void CatalogueListShowsAnItemWithACommaInItsSpecification()
        {
            SiteFixture.Response form = site.PostBack(site.Get("CPWLCLLYHZList.aspx"), "ctl00$btnStdQuery");
            SiteFixture.Response list = site.PostBack(Typed(form, "cbxCPWLML", "CMML01"), "ctl00$btnStdQuery");
            // HtmlDecode lets the item text match even when the page encodes characters of the
            // item's text.
            Assert.Contains("测试逗号电缆 3×95+1×50,铠装", WebUtility.HtmlDecode(list.Body));
        }

        [Fact]
        public void ProcessStepsOfAQuoteLineAndTheirFactor()
        {
            // Stored value of factor BJ11 for line YJV 3×120 of price table A0000001.
            const string value = "select XLXSBJDYZZA_YZZ from XLXSBJDYZZA where XLXSBJDYZZA_JGBID = 'A0000001' and XLXSBJDYZZA_YZID = 'BJ11' and XLXSBJDYZZA_XLXHID = 'YJV' and XLXSBJDYZZA_XLGGID = '3×120'";
            // The rule A factor of the test records leads to the process steps, as the seed's does.
            Exec("update XLXSTZYZ set XLXSTZYZ_QYGYGXXD = 'Y' where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_YZID = 'BJ11'");
            try
            {
                // The steps list shows each step as "id|name".
                SiteFixture.Response steps = site.Get("BJCPFZGXList.aspx?" + Product);
                Assert.Contains("JY|绝缘挤出", steps.Body);
                Assert.Contains("FZ|辐照交联", steps.Body);
                SiteFixture.Response dialog = site.Get("BJCPFZGX_SZFZFInfo.aspx?" + Product + "&p.txtOpen=x");
                // The dialog must show factor BJ11's name, read from the database rather than
                // written here.
                Assert.Contains(Scalar("select XLXSTZYZ_YZMC from XLXSTZYZ where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_YZID = 'BJ11'"), dialog.Body);
                // btnQD saves 150 as the line's factor value. The finally block deletes the saved
                // values and sets QYGYGXXD back to N.
                site.PostBack(Typed(dialog, "txtYZZ", "150"), "ctl00$MasterInfo$btnQD");
                Assert.Equal(150m, decimal.Parse(Scalar(value)));
            }
            finally { Exec("delete from XLXSBJDYZZA where XLXSBJDYZZA_JGBID = 'A0000001' and XLXSBJDYZZA_XLXHID = 'YJV'; update XLXSTZYZ set XLXSTZYZ_QYGYGXXD = 'N' where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_YZID = 'BJ11'"); }
        }

        [Fact]
        public void ProcessStepFactorIsNotKeptWhenTheQuoteCannotBeRecalculated()
        {
            const string count = "select count(*) from XLXSBJDYZZA where XLXSBJDYZZA_JGBID = 'A0000001' and XLXSBJDYZZA_YZID = 'BJ11' and XLXSBJDYZZA_XLXHID = 'YJV'";
            // The quote's category prices its lines by a formula missing a bracket: the lines' recalculation fails.
            Exec("update XLXSTZYZ set XLXSTZYZ_QYGYGXXD = 'Y' where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_YZID = 'BJ11'; update XLXSBJFL set XLXSBJFL_TZQCPBJGS = 'JGBBJ*(1+BJ11/100' where XLXSBJFL_BJFLID = 'SA01'");
            try
            {
                // The dialog is opened the same way as in the previous test, but with the
                // category's formula broken.
                SiteFixture.Response dialog = site.Get("BJCPFZGX_SZFZFInfo.aspx?" + Product + "&p.txtOpen=x");
                SiteFixture.Response done = site.PostBack(Typed(dialog, "txtYZZ", "150"), "ctl00$MasterInfo$btnQD");
                // The failure reaches the user as a script alert.
                Assert.Contains("alert(", done.Body);
                // No factor row remains after the failed recalculation. The finally block also
                // resets the category formula to null.
                Assert.Equal("0", Scalar(count));
            }
            finally { Exec("delete from XLXSBJDYZZA where XLXSBJDYZZA_JGBID = 'A0000001' and XLXSBJDYZZA_XLXHID = 'YJV'; update XLXSTZYZ set XLXSTZYZ_QYGYGXXD = 'N' where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_YZID = 'BJ11'; update XLXSBJFL set XLXSBJFL_TZQCPBJGS = null where XLXSBJFL_BJFLID = 'SA01'"); }
        }

        [Fact]
        public void SpecTypedWithATrailingCommaListsItsSizeTable()
        {
            // The materials list's query form: model MT-KVV and its spec typed as "4×2.5," (one spec and a comma)
            // offer the size table of that spec, MTJG03.
            SiteFixture.Response form = site.PostBack(site.Get("CLQDList.aspx"), "ctl00$btnStdQuery");
            // Types the model and spec and posts back with the spec box as target, which refills
            // the size table list.
            form = site.PostBack(Typed(Typed(form, "txtXLXHID", "MT-KVV"), "txtXLGGID", "4×2.5,"), "ctl00$MasterCenter$txtXLGGID");
            // Takes the inner HTML of the cbxJGCZB select. Singleline lets ".*?" cross lines, and
            // the lazy match stops at that select's own closing tag.
            string tables = Regex.Match(form.Body, "<select[^>]*name=\"[^\"]*cbxJGCZB\"[^>]*>(.*?)</select>", RegexOptions.Singleline).Groups[1].Value;
            // Only options with a non-empty value are listed, so a blank option is left out. The
            // result must be exactly "MTJG03|1".
            Assert.Equal("MTJG03|1", string.Join(",", Regex.Matches(tables, "<option[^>]*value=\"([^\"]+)\"").Cast<Match>().Select(m => m.Groups[1].Value)));
        }

        [Fact]
        public void MaterialsListAppendsTheColumnOfAFactorsMaterial()
        {
            // The rule 1 factor of the test records names a material, as the seed's does.
            Exec("update XLXSTZYZ set XLXSTZYZ_BJCLID = 'CU' where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_YZID = 'JZ10'");
            try
            {
                // Picks size table MTJG03 version 1 on the materials list's query form.
                SiteFixture.Response form = site.PostBack(site.Get("CLQDList.aspx"), "ctl00$btnStdQuery");
                form = site.PostBack(Typed(form, "cbxJGCZB", "MTJG03|1"), "ctl00$MasterCenter$cbxJGCZB");
                // Runs the query, then posts the add-material button with argument "dropdown". Its
                // response holds the menu of factors that name a material.
                SiteFixture.Response list = site.PostBack(site.PostBack(form, "ctl00$btnStdQuery"), "ctl00$MasterLargeToolbar$btnAppendMaterial", "dropdown");
                // Each menu value is "factor|material|name|number"; the pipes are escaped in the
                // pattern.
                Assert.Matches("<option value=\"JZ10\\|CU\\|铜价加点\\|10000001\">\\s*铜价加点", list.Body);
                // Sends "menu:" followed by the option's value, with the IsQD confirmation
                // answered yes.
                SiteFixture.Response done = site.PostBack(Yes(list, "IsQD"), "ctl00$MasterLargeToolbar$btnAppendMaterial", "menu:JZ10|CU|铜价加点|10000001");
                Assert.Contains("追加材料栏目成功", Messages(done));
                // The appended CU column lands at 第02列 of MTJG03.
                Assert.Equal("第02列", Scalar("select XLJGCZBLM_CLQDL from XLJGCZBLM where XLJGCZBLM_JGCZBID = 'MTJG03' and XLJGCZBLM_BJCLID = 'CU'"));
                // MT-KVV's second quantity column gets 50. The finally block removes the column,
                // zeroes the quantity and clears the factor's material.
                Assert.Equal(50m, decimal.Parse(Scalar("select XLXSCLQD_SL02 from XLXSCLQD where XLXSCLQD_XLXHID = 'MT-KVV'")));
            }
            finally { Exec("delete from XLJGCZBLM where XLJGCZBLM_JGCZBID = 'MTJG03' and XLJGCZBLM_BJCLID = 'CU'; update XLXSCLQD set XLXSCLQD_SL02 = 0 where XLXSCLQD_XLXHID = 'MT-KVV'; update XLXSTZYZ set XLXSTZYZ_BJCLID = null where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_YZID = 'JZ10'"); }
        }

        [Fact]
        public void MaterialsAreImportedFromTheUsageResultsOfAPlant()
        {
            try
            {
                // Confirming with no product material category picked is refused with
                // "产品物料类别不允许为空".
                SiteFixture.Response dialog = site.Get("CLWL_DRInfo.aspx");
                Assert.Contains("产品物料类别不允许为空", Messages(site.PostBack(dialog, "ctl00$MasterLargeToolbar$ConfirmButton")));
                // Plant 1000, product category 01 and material category 02.
                dialog = Typed(Typed(Typed(dialog, "PlantDropDown", "1000"), "ProductCategoryDropDown", "01"), "MaterialCategoryDropDown", "02");
                Assert.Contains("导入完成", Messages(site.PostBack(dialog, "ctl00$MasterLargeToolbar$ConfirmButton")));
                // Exactly one MTWL03 row after the import. The finally block deletes it so the
                // next run imports afresh.
                Assert.Equal("1", Scalar("select count(*) from XLXSBJCLWL where XLXSBJCLWL_WLID = 'MTWL03'"));
            }
            finally { Exec("delete from XLXSBJCLWL where XLXSBJCLWL_WLID = 'MTWL03'"); }
        }

        /// <summary>Usage request sqdh (tests/data/usageflow.sql) at 实时修订, sent on by BJY01 (act(true)), reaches
        /// 材料驱动力 with its product's usage record made, on its own workflow waiting for the line's maker ADMIN;
        /// ADMIN's return (act(false)) to 实时修订 hands ADMIN's lines to BJY01 who awaits it there.</summary>
        private void UsageRequestFlow(string sqdh, string size, Action<bool> act)
        {
            // Each caller passes its own request number and size (3×10, 3×16 or 3×25), so the
            // usage records they create never collide.
            string row = "XLXSCLQD_XLXHID = 'UF-YJV' and XLXSCLQD_XLGGID = '" + size + "'";
            try
            {
                // Logs in as BJY01 through Login.aspx. Every later request of the shared fixture
                // then runs as that user until the next login.
                site.Send(site.BaseUrl + "Login.aspx", "UserId=BJY01");
                act(true);
                // After sending on, the request's step is 0050, and the new usage record's
                // workflow instance is at 0010 awaiting ",ADMIN,".
                Assert.Equal("0050 0010,ADMIN,", Scalar("select XLXSBJYLZD_WPID||' '||WFINST_WPID||WFINST_AWAITER from XLXSBJYLZD, XLXSCLQD, WFINST where XLXSBJYLZD_SQDH = '" + sqdh + "' and " + row + " and WFINST_WFID = 'XLXSBJCLYL' and WFINST_WFINST = XLXSCLQD_WFINST"));
                site.Send(site.BaseUrl + "Login.aspx", "UserId=ADMIN");
                act(false);
                // After ADMIN's return, the request is back at 0030 and its lines' maker is BJY01.
                Assert.Equal("0030 BJY01", Scalar("select XLXSBJYLZD_WPID||' '||XLXSBJYLZDMX_ZDRGH from XLXSBJYLZD, XLXSBJYLZDMX where XLXSBJYLZD_SQDH = '" + sqdh + "' and XLXSBJYLZDMX_SQDH = XLXSBJYLZD_SQDH"));
            }
            finally
            {
                // Logs back in as the fixture's user so later tests run as it.
                site.Send(site.BaseUrl + "Login.aspx", "UserId=" + SiteFixture.User);
                // Deletes the workflow instances before the usage records, because their subquery
                // reads the records' instance numbers. It also sets the lines' maker back to
                // ADMIN.
                Exec("delete from WFINST where WFINST_WFID = 'XLXSBJCLYL' and WFINST_WFINST in (select XLXSCLQD_WFINST from XLXSCLQD where " + row + "); delete from XLXSCLQD where " + row
                    + "; update XLXSBJYLZDMX set XLXSBJYLZDMX_ZDRGH = 'ADMIN' where XLXSBJYLZDMX_SQDH = '" + sqdh + "'");
            }
        }

        /// <summary>整单提交 of quote ZTBJD0001's usage records (tests/data/batchsubmit.sql) on the usage list moves both
        /// to 0030 awaiting ,ADMIN, (the form every awaiter check looks for), so they stay in ADMIN's 待办 list.</summary>
        [Fact]
        public void BatchSubmitOnTheUsageListLeavesItsRowsInTheNextStepsAwaitersToDoList()
        {
            // Finds ZT-YJV's row index the same way as the market-price test. The loop throws if
            // no row matches.
            SiteFixture.Response list = site.Get("CLYLList.aspx?UMID=100860014");
            MatchCollection rows = Regex.Matches(list.Body, "data-keys=\"([^\"]*)\"");
            int row = 0;
            while (!rows[row].Groups[1].Value.Contains("ZT-YJV")) row++;
            // Selects that row and posts BatchSubmitButton with the GO confirmation answered yes.
            Assert.Contains("整单提交--完成！", Messages(site.PostBack(Yes(Typed(list, "__LISTSEL", row.ToString()), "GO"), "ctl00$MasterLargeToolbar$BatchSubmitButton")));
            // Each record joins WPID 0030, its own awaiter ",ADMIN," and its instance's awaiter
            // ",ADMIN,". Both records read the same, so string_agg needs no order.
            Assert.Equal("0030,ADMIN,,ADMIN, 0030,ADMIN,,ADMIN,", Scalar("select string_agg(XLXSCLQD_WPID||XLXSCLQD_WFAWAITER||WFINST_AWAITER, ' ') from XLXSCLQD, WFINST"
                + " where XLXSCLQD_XLXHID = 'ZT-YJV' and WFINST_WFID = XLXSCLQD_WFID and WFINST_WFINST = XLXSCLQD_WFINST"));
            // Reloads the list as the same user. Both ZT-YJV records must still be listed.
            Assert.Equal(2, Regex.Matches(site.Get("CLYLList.aspx?UMID=100860014").Body, "data-keys=\"[^\"]*ZT-YJV").Count);
        }

        [Fact]
        public void UsageRequestSentOnFromItsListMakesItsUsageRecordsAndItsReturnHandsOverItsLines()
        {
            UsageRequestFlow("UF00000001", "3×10", submit =>
            {
                SiteFixture.Response list = site.Get("CLYLZDSQList.aspx?UMID=100860064");
                // Takes the row number from the SelectListRow(this,N) call inside the tr that
                // carries UF00000001.
                string row = Regex.Match(Regex.Match(list.Body, "<tr[^>]*UF00000001[^>]*>").Value, "SelectListRow\\(this,(\\d+)\\)").Groups[1].Value;
                // A submit posts the workflow button and expects "提交成功"; a return posts the return
                // button and expects "退回成功".
                Assert.Contains(submit ? "提交成功" : "退回成功", Messages(site.PostBack(Typed(list, "__LISTSEL", row), submit ? "ctl00$btnStdWorkflow" : "ctl00$btnStdWFReturn")));
            });
        }

        [Fact]
        public void UsageRequestSentOnFromItsCardMakesItsUsageRecordsAndItsReturnHandsOverItsLines()
        {
            // Sends on and returns from the request's card in edit mode, with the same buttons and
            // messages as the list.
            UsageRequestFlow("UF00000002", "3×16", submit => Assert.Contains(submit ? "提交成功" : "退回成功",
                Messages(site.PostBack(site.Get("CLYLZDSQInfo.aspx?p.XLXSBJYLZD_SQDH=UF00000002&UMID=100860064&_action=Edit"), submit ? "ctl00$btnStdWorkflow" : "ctl00$btnStdWFReturn"))));
        }

        /// <summary>Usage request UC00000001 (tests/data/usagecardsubmit.sql) at 实时修订 with ADMIN's line lacking its
        /// revision: its card's 提交 is refused with the request's own message and it stays at its step.</summary>
        [Fact]
        public void UsageRequestCardsSubmitIsRefusedWhileTheUsersLineLacksItsRevision()
        {
            SiteFixture.Response card = site.Get("CLYLZDSQInfo.aspx?p.XLXSBJYLZD_SQDH=UC00000001&UMID=100860064&_action=Edit");
            // Submitting from the card is refused with the request's own message about the empty
            // revision fields.
            Assert.Contains("修订型号、修订规格、修订标准、修订电压等级为空，不允许提交！", Messages(site.PostBack(card, "ctl00$btnStdWorkflow")));
            // Both the request and its workflow instance stay at 0030.
            Assert.Equal("0030 0030", Scalar("select XLXSBJYLZD_WPID||' '||WFINST_WPID from XLXSBJYLZD, WFINST where XLXSBJYLZD_SQDH = 'UC00000001' and WFINST_WFID = 'XLXSBJYLZD' and WFINST_WFINST = XLXSBJYLZD_WFINST"));
        }

        [Fact]
        public void UsageRequestSentOnThroughItsServiceMakesItsUsageRecordsAndItsReturnHandsOverItsLines()
        {
            // Calls service 100860074 with WFSubmit or WFReturn on instance 963103 of workflow
            // XLXSBJYLZD. Empty next step and awaiter are passed, and the reply's Success must be
            // true.
            UsageRequestFlow("UF00000003", "3×25", submit => Assert.True((bool)site.Call(100860074, submit ? "WFSubmit" : "WFReturn",
                "{\"sWFID\":\"XLXSBJYLZD\",\"dWFINST\":963103,\"sNextWPID\":\"\",\"sNextAwaiter\":\"\",\"sCLYJ\":\"\"}")["Success"]));
        }

        /// <summary>Usage request PB00000001 (tests/data/pullbackreturn.sql) at 实时修订, sent on by BJY01 and taken
        /// back through its service, is sent back from its list to 制定驱动力 for ADMIN who sent it on from there.</summary>
        [Fact]
        public void UsageRequestTakenBackIsSentBackToTheStepBeforeForItsSender()
        {
            try
            {
                site.Send(site.BaseUrl + "Login.aspx", "UserId=BJY01");
                // BJY01 sends instance 963201 on through the service.
                Assert.True((bool)site.Call(100860074, "WFSubmit", "{\"sWFID\":\"XLXSBJYLZD\",\"dWFINST\":963201,\"sNextWPID\":\"\",\"sNextAwaiter\":\"\",\"sCLYJ\":\"\"}")["Success"]);
                // BJY01 then takes it back through WFPullback.
                Assert.True((bool)site.Call(100860074, "WFPullback", "{\"sWFID\":\"XLXSBJYLZD\",\"dWFINST\":963201,\"sCLYJ\":\"\"}")["Success"]);
                SiteFixture.Response list = site.Get("CLYLZDSQList.aspx?UMID=100860064");
                // Finds the list row the same way as the list test, then returns the request from
                // the list.
                string row = Regex.Match(Regex.Match(list.Body, "<tr[^>]*PB00000001[^>]*>").Value, "SelectListRow\\(this,(\\d+)\\)").Groups[1].Value;
                Assert.Contains("退回成功", Messages(site.PostBack(Typed(list, "__LISTSEL", row), "ctl00$btnStdWFReturn")));
                // Both the request and instance 963201 end at 0020 awaiting ",ADMIN,". The finally
                // block logs back in and deletes the PB-YJV usage records and their instances.
                Assert.Equal("0020 ,ADMIN, 0020,ADMIN,", Scalar("select XLXSBJYLZD_WPID||' '||XLXSBJYLZD_WFAWAITER||' '||WFINST_WPID||WFINST_AWAITER from XLXSBJYLZD, WFINST"
                    + " where XLXSBJYLZD_SQDH = 'PB00000001' and WFINST_WFID = 'XLXSBJYLZD' and WFINST_WFINST = 963201"));
            }
            finally
            {
                site.Send(site.BaseUrl + "Login.aspx", "UserId=" + SiteFixture.User);
                Exec("delete from WFINST where WFINST_WFID = 'XLXSBJCLYL' and WFINST_WFINST in (select XLXSCLQD_WFINST from XLXSCLQD where XLXSCLQD_XLXHID = 'PB-YJV'); delete from XLXSCLQD where XLXSCLQD_XLXHID = 'PB-YJV'");
            }
        }

        /// <summary>批量调整 of ticked materials' market prices: a material with no price yet is converted at the
        /// default 13 %, not at the rate of the material before it (17 % here).</summary>
        [Fact]
        public void BatchPriceOfAMaterialWithoutPriceIsConvertedAtTheDefaultRate()
        {
            try
            {
                // Gives MTCL01 a rate of 17, so that a rate carried over from the row before would
                // show up in SAWL0001's result.
                Exec("update xlxsbjcl set xlxsbjcl_zzsl = 17 where xlxsbjcl_bjclid = 'MTCL01'");
                // Gives MTWL01 an existing price of 100 ex tax and 117 with tax.
                Exec("insert into xlxswlhq (xlxswlhq_wlid, xlxswlhq_jgbid, xlxswlhq_wsjg, xlxswlhq_hsjg, xlxswlhq_yxqs) values ('MTWL01', ' ', 100, 117, '2026-01-01')");
                SiteFixture.Response list = site.PostBack(site.PostBack(site.Get("WLHQList.aspx"), "ctl00$btnStdQuery"), "ctl00$btnStdQuery");
                var keys = Regex.Matches(list.Body, "data-keys=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
                // Ticks the rows whose keys contain MTWL01 and SAWL0001 by adding "checked" to
                // their checkboxes. If a key is missing, FindIndex gives -1, no checkbox matches,
                // and that row stays unticked.
                foreach (string row in new[] { "MTWL01", "SAWL0001" }.Select(w => keys.FindIndex(k => k.Contains(w)).ToString()))
                    list.Body = list.Body.Replace("$grdContentGrid$chk\" value=\"" + row + "\"", "$grdContentGrid$chk\" value=\"" + row + "\" checked");
                // Flag CLJG with number 113 asks for the ticked materials' tax-inclusive price to
                // become 113.
                list = Typed(Typed(list, "txtCallBackFlag", "CLJG"), "txtCallBackNum", "113");
                site.PostBack(list, "ctl00$MasterLargeToolbar$btnCallBack");
                // 113 / 1.13 = 100, whereas at 17 % it would be about 96.58. The finally block
                // deletes both prices and sets MTCL01 back to 13.
                Assert.Equal(100m, decimal.Parse(Scalar("select XLXSWLHQ_WSJG from XLXSWLHQ where XLXSWLHQ_WLID = 'SAWL0001' and XLXSWLHQ_JGBID = ' '")));
            }
            finally
            {
                Exec("delete from XLXSWLHQ where XLXSWLHQ_WLID in ('MTWL01', 'SAWL0001')");
                Exec("update xlxsbjcl set xlxsbjcl_zzsl = 13 where xlxsbjcl_bjclid = 'MTCL01'");
            }
        }
    }
}
