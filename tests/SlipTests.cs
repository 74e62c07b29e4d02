// Tests of jobs that gave a wrong result through a slip of the code or of its stand-in: the quote
// category card, the salesman quote and attachment services, the model attribute card, the price
// factor cards and lists, the anti-counterfeit code, the price-list PDF export and the quote card.
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class SlipTests : IDisposable
    {
        private const string Form = "ctl00$MasterCenter$";
        private readonly SiteFixture site;
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");

        /// <summary>
        /// The constructor calls Dispose, so rows left by an earlier failed run are removed before
        /// each test, and xUnit calls Dispose again after it.
        /// </summary>
        public SlipTests(SiteFixture site)
        {
            this.site = site;
            Dispose();
        }

        /// <summary>
        /// Deletes every row the tests insert or create, each under its own key. The order doesn't
        /// matter because no delete depends on another.
        /// </summary>
        public void Dispose()
        {
            db.ExecSQL("delete from XLXSBJFL where XLXSBJFL_BJFLID = 'ZT01'");
            db.ExecSQL("delete from XLXSBJD where XLXSBJD_BJDID = 'ZTBJD001'");
            db.ExecSQL("delete from XLXSBJKZXX where XLXSBJKZXX_BJDID = 'ZTBJD001'");
            db.ExecSQL("delete from XLXHCPTXWH where XLXHCPTXWH_XLXHFJSX like 'ZT%'");
            db.ExecSQL("delete from XLXSBJXHML where XLXSBJXHML_CPMLID = 'T9'");
        }

        /// <summary>The page with the given form fields set as a user sets them (a text, a list's
        /// option); disabled inputs are left out, as a browser leaves them out of its post.</summary>
        private static SiteFixture.Response With(SiteFixture.Response page, params string[] nameValues)
        {
            // Disabled inputs are removed first, so their names are never posted.
            string body = Regex.Replace(page.Body, "<input[^>]*\\sdisabled=\"disabled\"[^>]*>", "");
            // Names and values alternate in pairs; an odd count would throw at nameValues[i + 1].
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                // The name is escaped for the regex. The value is HTML-encoded because it goes
                // into an attribute.
                string name = Regex.Escape(nameValues[i]), value = WebUtility.HtmlEncode(nameValues[i + 1]);
                // Substring(6) drops "<input", and any old value is stripped, so the rebuilt tag
                // carries only the new value, placed first.
                body = Regex.Replace(body, "<input[^>]*name=\"" + name + "\"[^>]*>",
                    m => "<input value=\"" + value + "\"" + Regex.Replace(m.Value.Substring(6), "\\svalue=\"[^\"]*\"", ""));
                // Clears every selected option, then marks the one whose value matches; if none
                // matches, nothing is selected. Singleline lets .*? cross lines, and the lazy
                // match stops at the first </select>.
                body = Regex.Replace(body, "(<select[^>]*name=\"" + name + "\"[^>]*>)(.*?</select>)",
                    m => m.Groups[1].Value + Regex.Replace(m.Groups[2].Value.Replace(" selected=\"selected\"", ""),
                        "<option value=\"" + Regex.Escape(value) + "\"", "<option selected=\"selected\" value=\"" + value + "\""), RegexOptions.Singleline);
            }
            return new SiteFixture.Response { Status = page.Status, Url = page.Url, Body = body };
        }

        /// <summary>
        /// First column of the first row, as text. Convert.ToString turns DBNull into "", which is
        /// why a blank catalogue compares to "".
        /// </summary>
        private string Value(string sql) { return Convert.ToString(db.OpenDataSet(sql).Tables[0].Rows[0][0]); }

        [Fact]
        public void NewCategorySavedInOneStepKeepsItsPriceTablesAndFindsThem()
        {
            SiteFixture.Response card = site.Get("BJFLInfo.aspx?_action=Add&UMID=100860023");
            // Id, name, cbxJGBTJYSS and the chosen price table CUR all go in one save post.
            SiteFixture.Response saved = site.PostBack(With(card, Form + "txtBJFLID", "ZT01", Form + "txtBJFLMC", "测试一步分类",
                Form + "cbxJGBTJYSS", "1", Form + "cbxJGBIDS", "CUR"), "ctl00$btnStdSave");
            Assert.Contains("保存成功", saved.Body);

            // No catalogue chosen is none (blank), not "N"; the price tables chosen are kept.
            Assert.Equal("", Value("select XLXSBJFL_CPMLID from XLXSBJFL where XLXSBJFL_BJFLID = 'ZT01'").Trim());
            Assert.Equal("CUR", Value("select XLXSBJFL_JGBIDS from XLXSBJFL where XLXSBJFL_BJFLID = 'ZT01'").Trim());
            // The category's price tables, as service module 100860033 lists them, must include
            // 26120001.
            JToken tables = site.Call(100860033, "GetJGBInfoListbyBJFLID", "{\"sBJFLID\":\"ZT01\"}");
            Assert.Contains("26120001", tables.Select(t => (string)t["JGBID"]));
        }

        [Fact]
        public void SalesmanQuoteUpdateChangesTheRowAndKeepsItsNumber()
        {
            // The quote is written straight to the table, so the service call below updates an
            // existing row.
            db.ExecSQL("insert into XLXSBJD (XLXSBJD_BJDID, XLXSBJD_BJFLID, XLXSBJD_JGBID, XLXSBJD_SYDWID, XLXSBJD_BJRQ, XLXSBJD_XMMC) "
                + "values ('ZTBJD001', 'QT01', 'QT260001', '01', '2026-12-01', '旧项目')");
            JToken r = site.Call(100860060, "UpdateRecord", "{\"info\":{\"XLXSBJD_BJDID\":\"ZTBJD001\",\"XLXSBJD_BJFLID\":\"QT01\",\"XLXSBJD_JGBID\":\"QT260001\","
                + "\"XLXSBJD_SYDWID\":\"01\",\"XLXSBJD_XSBMID\":\"02\",\"XLXSBJD_BJRQ\":\"2026-12-01\",\"XLXSBJD_XMMC\":\"新项目\",\"CSID\":\"\",\"SFID\":\"\",\"RegionCode\":\"N\"}}");
            // State 0, and the same number comes back: the update doesn't renumber the quote.
            Assert.Equal(0, (int)r["StateMessage"]["State"]);
            Assert.Equal("ZTBJD001", (string)r["XLXSBJD_BJDID"]);
            Assert.Equal("新项目", Value("select XLXSBJD_XMMC from XLXSBJD where XLXSBJD_BJDID = 'ZTBJD001'").Trim());
        }

        [Fact]
        public void AttachmentListsReadTheExtensionRows()
        {
            db.ExecSQL("insert into XLXSBJKZXX (XLXSBJKZXX_BJDID, XLXSBJKZXX_KZZF01) values ('ZTBJD001', '扩展一')");
            // More quotes than extension rows: the list pages the extension rows only.
            JToken list = site.Call(100860083, "GetIFJXXList", "{\"iNUM\":100,\"iRec\":1}");
            // With a page size of 100, the page returns all the rows its total counts.
            Assert.Equal((int)list["TotalInfos"], list["Infos"].Count());
            Assert.Contains("扩展一", list["Infos"].Select(i => (string)i["ExtraText01"]));

            // The single-quote list reads the same extension row.
            JToken one = site.Call(100860083, "GetWFJXXList", "{\"sBJDID\":\"ZTBJD001\"}");
            Assert.Equal("扩展一", (string)one["Infos"][0]["ExtraText01"]);
        }

        [Fact]
        public void ModelAttributeEditSavesUnchangedAndChangesTheRow()
        {
            db.ExecSQL("insert into XLXHCPTXWH (XLXHCPTXWH_XLXHID, XLXHCPTXWH_XLXHFJSX) values ('TZJJ-YJV', 'ZT甲')");
            // EscapeDataString sends 甲 percent-encoded as UTF-8.
            SiteFixture.Response card = site.Get("XLXHCPTXWHInfo.aspx?p.XLXHCPTXWH_XLXHID=TZJJ-YJV&p.XLXHCPTXWH_XLXHFJSX=" + Uri.EscapeDataString("ZT甲") + "&_action=Edit&UMID=100860167");
            // Saving the card unchanged must succeed before the key attribute is edited.
            SiteFixture.Response same = site.PostBack(card, "ctl00$btnStdSave");
            Assert.Contains("保存成功", same.Body);

            Assert.Contains("保存成功", site.PostBack(With(same, Form + "txtXLXHFJSX", "ZT乙"), "ctl00$btnStdSave").Body);
            // Dispose's like 'ZT%' delete removes the edited row afterwards.
            Assert.Equal("ZT乙", Value("select XLXHCPTXWH_XLXHFJSX from XLXHCPTXWH where XLXHCPTXWH_XLXHFJSX like 'ZT%'").Trim());
        }

        [Fact]
        public void CoreRangePriceEditSavesItsOwnRow()
        {
            // The card as the list's row opens it for editing (rows of tests/data/tzyzjj.sql).
            string url = "TZYZJJ5Info.aspx?p.XLXSJGBYZZ5_JGBID=50000001&p.XLXSJGBYZZ5_XLXHID=TZJJ-YJV&p.XLXSJGBYZZ5_DYDJID=0.6%2f1kV"
                + "&p.XLXSJGBYZZ5_ZXJMSX=240.0000&p.XLXSJGBYZZ5_ZXJMXX=0.0000&p.XLXSJGBYZZ5_ZXSSX=5.0000&p.XLXSJGBYZZ5_ZXSXX=1.0000"
                + "&p.XLXSJGBYZZ5_YZID=JZ05&p.TJYZList=JZ05&p.FirstYZID=JZ05&_action=Edit&UMID=100860058";
            // The row is saved over itself and must not be reported as clashing with itself (有交集).
            SiteFixture.Response saved = site.PostBack(site.Get(url), "ctl00$btnStdSave");
            Assert.DoesNotContain("有交集", saved.Body);
            Assert.Contains("保存成功", saved.Body);
        }

        [Fact]
        public void FactorPriceTableButtonOpensANewTableCard()
        {
            SiteFixture.Response list = site.Get("TZYZBJList.aspx?UMID=100860005");
            // The keys are HTML-decoded so the plain text XLXSTZYZ_TJYS=E can be found. FindIndex
            // gives -1 when no row has it.
            var keys = Regex.Matches(list.Body, "data-keys=\"([^\"]*)\"").Cast<Match>().Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToList();
            int row = keys.FindIndex(k => k.Contains("XLXSTZYZ_TJYS=E"));
            // With writes the row index into the hidden selection input before the button posts.
            SiteFixture.Response opened = site.PostBack(With(list, "__LISTSEL", row.ToString()), "ctl00$MasterLargeToolbar$btnTJB");
            // Takes the TZYZ_JGBInfo URL from the window.open script. Regex.Unescape undoes
            // backslash escapes in that script string.
            string card = Regex.Unescape(Regex.Match(opened.Body, "window.open\\('([^']*TZYZ_JGBInfo[^']*)'").Groups[1].Value);
            Assert.Contains("_action=Add", card, StringComparison.OrdinalIgnoreCase);
            SiteFixture.Response form = site.Get(card);
            Assert.DoesNotContain("记录不存在", form.Body);
            Assert.Contains("报价单调价因子价格表-", form.Body);
        }

        [Fact]
        public void RuleFPriceListOpensOnARuleFTable()
        {
            // The form's URL carries the rule F table's id, with its = encoded as %3d.
            SiteFixture.Response form = site.PostBack(site.Get("TZYZBJFList.aspx?UMID=100860089"), "ctl00$btnStdQuery");
            Assert.Contains("JGBID%3dF0000001", form.Url);
        }

        [Fact]
        public void AntiCounterfeitCodeOfTheQuoteIsReadByItsService()
        {
            // The page is built directly, not served, and its non-public fields are set by
            // reflection before the handler is invoked.
            var page = new XLBJDInfo();
            Action<string, System.Web.UI.Control> set = (name, c) => typeof(XLBJDInfo).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, c);
            set("txtBJDID", new BraraRia.N_CONTROL.gtTextBox { Text = "QTBJD0001" });
            set("txtSQR", new System.Web.UI.WebControls.HiddenField { Value = "ADMIN" });
            set("datQuotationDate", new BraraRia.N_CONTROL.gtDateTimeTextBox { Text = "2026-12-19" });
            // Invoke copies ref and out arguments back into this array, which is how args[3]
            // carries the code out.
            object[] args = { "GETEWMNR", "", "", "", db };
            typeof(XLBJDInfo).GetMethod("OnReportUnknownFunction", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, args);

            DecodedRequest read = FWMSMService.DecodeRequest((string)args[3]);
            Assert.True(read.Success);
            Assert.Equal("QTBJD0001", read.BJDID);
            Assert.Equal("ADMIN", read.Applicant);
        }

        [Fact]
        public void PriceListPdfExportEmbedsAChineseFont()
        {
            // A catalogue row gives the export a model to list; Dispose deletes catalogue T9.
            db.ExecSQL("insert into XLXSBJXHML (XLXSBJXHML_CPMLID, XLXSBJXHML_XLXHID, XLXSBJXHML_DYDJID, XLXSBJXHML_ZSXH) values ('T9', 'TZJJ-YJV', '0.6/1kV', 1)");
            SiteFixture.Response list = site.Get("XLJGB_JGBMXList.aspx?p.JGBID=26120001&p.MXBH=JGB&UMID=100860077");
            SiteFixture.Response exported = site.PostBack(list, "ctl00$MasterLargeToolbar$btnPDFDC");
            // The file the page hands to the download, in the site's temp folder.
            string file = Uri.UnescapeDataString(Regex.Match(exported.Body, "TempFileDownload.ashx\\?TempFileName=([^&']*)").Groups[1].Value);
            Assert.NotEqual("", file);
            // Read as ASCII: the header and the font names are ASCII even in a binary PDF.
            string pdf = System.Text.Encoding.ASCII.GetString(System.IO.File.ReadAllBytes(System.IO.Path.Combine(SiteFixture.Root, "site", "work", "temp", file)));
            Assert.StartsWith("%PDF", pdf);
            // A subset font's BaseFont name carries an uppercase tag and a +. The pattern requires
            // a WenQuanYi font to be embedded this way.
            Assert.Matches("/BaseFont /[A-Z]+\\+WenQuanYi", pdf);
        }

        [Fact]
        public void ReopenedQuoteShowsTheNetCopperItsSaveRequires()
        {
            SiteFixture.Response card = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=QTBJD0002&_action=Edit&UMID=100860000");
            // The txtJY input must show a non-empty value, with value before name as the page
            // draws it.
            Assert.Matches("<input[^>]*value=\"[^\"]+\"[^>]*name=\"ctl00\\$MasterCenter\\$txtJY\"", card.Body);
        }

        [Fact]
        public void FactorPriceTableCardSavedStaysOpenAndTellsSo()
        {
            SiteFixture.Response card = site.Get("TZYZ_JGBInfo.aspx?p.XLXSJGB_MXBH=JZJ&p.XLXSJGB_JGBID=70000001&_action=Edit&UMID=100860004");
            // The finally block resets the start date, so the table's row is left as the data file
            // made it.
            try { Assert.Contains("保存成功", site.PostBack(With(card, Form + "datYXQS", "2026-01-01"), "ctl00$btnStdSave").Body); }
            finally { db.ExecSQL("update XLXSJGB set XLXSJGB_YXQS = null where XLXSJGB_JGBID = '70000001'"); }
        }
    }
}
