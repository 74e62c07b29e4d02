// Jobs of the lists, cards and dialogs as a user does them through the site (tests/data records):
// the toolbar opens the selected row's card, 新增 keeps the list's parameters over postbacks, a
// quote copied from the list (or on its edited card, as the list copies it) keeps its lines, a
// request copied from the list keeps its extra information, a quote ended by its 报价反馈 opens by the list's 修改
// without 保存 and with its inputs disabled (新增 on its card starts a quote that may be saved), 新增
// and 复制 on a request edited from its list start new requests, a factor expansion copied from
// its list keeps its factor, a section range copied from its list is checked against its source,
// 复制 on an edited freight catalogue's or material's card and 新增 on a
// card opened for a freight row or a quote, or on a rule card the list's 新增 opened once it is
// saved, start as the list's do, 复制 right after a 保存 on such a rule card copies the saved rule, a
// payment term rule with a long term is saved again, a market price is edited twice the same day, a
// quote material's price is changed four times the same
// day (each change kept in its history), a viewed material's 补录 stores a price before its earliest
// one, 修改 on a viewed item's card keeps its material, a dialog's OK runs its checks first, material
// usage is entered in batch from its list's menu, the base price trace costs a model's materials, and
// an extra field a quote fills is kept by its card's 删除 (deleted once no quote fills it).
using System;
using System.Net;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class ListCardJobTests
    {
        private readonly SiteFixture site;
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");

        public ListCardJobTests(SiteFixture site) { this.site = site; }

        /// <summary>The list with a row selected (clicked), queried first through its query form when it shows none.</summary>
        private SiteFixture.Response ListWithRow(string list, string keyPart)
        {
            SiteFixture.Response r = site.Get(list);
            if (!r.Body.Contains("data-keys=")) r = site.PostBack(site.PostBack(r, "ctl00$btnStdQuery"), "ctl00$btnStdQuery");
            MatchCollection rows = Regex.Matches(r.Body, "data-keys=\"([^\"]*)\"");
            for (int i = 0; i < rows.Count; i++)
                if (WebUtility.HtmlDecode(rows[i].Groups[1].Value).Contains(keyPart)) return Typed(r, "__LISTSEL", i.ToString());
            throw new InvalidOperationException(list + " shows no row of " + keyPart);
        }

        [Fact]
        public void EditFromToolbarOpensTheRowsRecord()
        {
            // The factor list adds the table's factor list (TJYZList) to each row's link; the card needs it.
            SiteFixture.Response card = site.PostBack(ListWithRow("TZYZBJ6List.aspx", "XLXSBJDYZZ6_JGBID=60000001"), "ctl00$btnStdEdit");
            Assert.Contains("TZYZBJ6Info.aspx", card.Url);
            Assert.Contains("p.TJYZList=BJ07", card.Url);
            Assert.DoesNotContain("记录不存在或已被删除", card.Body);
        }

        [Fact]
        public void NewAfterDeleteKeepsTheListsParameters()
        {
            SiteFixture.Response list = site.Get("JGBMLList.aspx");
            Assert.Contains("p.FLID=", WebUtility.HtmlDecode(list.Body));
            // A delete with no row chosen is refused, and the list is not queried again.
            list = site.PostBack(list, "ctl00$btnStdDelete");
            Assert.Contains("请先选择一条记录", list.Body);
            SiteFixture.Response card = site.PostBack(list, "ctl00$btnStdNew");
            Assert.Contains("JGBMLInfo.aspx", card.Url);
            Assert.Contains("p.FLID=", card.Url);
        }

        [Fact]
        public void QuoteCopiedFromTheListHasItsLines()
        {
            SiteFixture.Response copy = site.Get(Opened(site.PostBack(ListWithRow("XLBJDList.aspx", "XLXSBJD_BJDID=QTBJD0001"), "ctl00$btnCopy")));
            SiteFixture.Response saved = site.PostBack(Typed(copy, "txtJY", "1"), "ctl00$btnStdSave");
            Assert.Contains("保存成功", saved.Body);
            string id = Regex.Match(Regex.Match(saved.Body, "<input[^>]*name=\"[^\"]*\\$txtBJDID\"[^>]*>").Value, "\\svalue=\"([^\"]*)\"").Groups[1].Value;
            try
            {
                Assert.NotEqual("", id);
                Assert.NotEqual("QTBJD0001", id);
                Assert.Equal("1", db.ExecScalar(new SqlBuilder(db) { Text = "select count(*) from XLXSBJDMX where XLXSBJDMX_BJDID = '" + id + "'" }).ToString());
            }
            finally
            {
                db.ExecSQL(new SqlBuilder(db) { Text = "delete from XLXSBJDMX where XLXSBJDMX_BJDID = '" + id + "'" });
                db.ExecSQL(new SqlBuilder(db) { Text = "delete from XLXSBJD where XLXSBJD_BJDID = '" + id + "'" });
            }
        }

        [Fact]
        public void MarketPriceEditedTwiceTheSameDayKeepsTheLast()
        {
            const string clear = "delete from XLXSWLHQ where XLXSWLHQ_WLID = 'SAWL0001'";
            db.ExecSQL(new SqlBuilder(db) { Text = clear });
            try
            {
                SiteFixture.Response list = ListWithRow("WLHQList.aspx", "SAWL0001");
                foreach (string price in new[] { "70000", "71000" })
                {
                    SiteFixture.Response card = site.Get(Opened(site.PostBack(list, "ctl00$btnStdEdit")));
                    Assert.Contains("保存成功", site.PostBack(Typed(card, "txtHSJG", price), "ctl00$btnStdSave").Body);
                }
                Assert.Equal(71000m, Convert.ToDecimal(db.ExecScalar(new SqlBuilder(db) { Text = "select XLXSWLHQ_HSJG from XLXSWLHQ where XLXSWLHQ_WLID = 'SAWL0001' and XLXSWLHQ_YXQS = current_date" })));
            }
            finally { db.ExecSQL(new SqlBuilder(db) { Text = clear }); }
        }

        [Fact]
        public void QuoteMaterialPriceChangedFourTimesTheSameDayKeepsItsChangeHistory()
        {
            const string clear = "delete from XLXSCLHQ where XLXSCLHQ_BJCLID = 'PRHAL01' and XLXSCLHQ_YXQS = current_date;"
                + " update XLXSCLHQ set XLXSCLHQ_YXQZ = null where XLXSCLHQ_BJCLID = 'PRHAL01'";
            Scalar(clear);
            try
            {
                // The first change starts today's price (closing the one of 2026-01-01), each later one
                // appends the price it replaces to the history.
                SiteFixture.Response list = ListWithRow("CLHQList.aspx?UMID=100860003", "XLXSCLHQ_BJCLID=PRHAL01");
                foreach (string price in new[] { "110", "113", "109", "120" })
                    site.PostBack(Typed(site.Get(Opened(site.PostBack(list, "ctl00$btnStdEdit"))), "txtHSJG", price), "ctl00$btnStdSave");
                Assert.Equal("120.0000:110.0000|113.0000|109.0000", Scalar("select XLXSCLHQ_HSJG || ':' || regexp_replace(XLXSCLHQ_BDQK, '[^|]*含税价格：', '', 'g')"
                    + " from XLXSCLHQ where XLXSCLHQ_BJCLID = 'PRHAL01' and XLXSCLHQ_YXQS = current_date"));
                // The card's history frame shows it on today's row.
                SiteFixture.Response card = site.Get(Opened(site.PostBack(list, "ctl00$btnStdEdit")));
                string history = WebUtility.HtmlDecode(Regex.Match(card.Body, "src=\"(CLHQHistory[^\"]*)\"").Groups[1].Value);
                Assert.Contains("含税价格：109", site.Get(history).Body);
            }
            finally { Scalar(clear); }
        }

        [Fact]
        public void BackFilledMaterialPriceIsStoredBeforeTheEarliestOne()
        {
            const string rows = "select string_agg(to_char(XLXSCLHQ_YXQS, 'YYYY-MM-DD') || '~' || coalesce(to_char(XLXSCLHQ_YXQZ, 'YYYY-MM-DD'), '')"
                + " || ':' || XLXSCLHQ_HSJG, '|' order by XLXSCLHQ_YXQS) from XLXSCLHQ where XLXSCLHQ_JGBID = 'ZZZZZZZZ' and XLXSCLHQ_BJCLID = 'PRBFAL01'";
            try
            {
                // 补录 on the viewed card is its 修改 with StatusField "BL": the start date is freed, the
                // end date is the day before the earliest price (2026-03-01).
                SiteFixture.Response card = site.Get(Opened(site.PostBack(ListWithRow("CLHQList.aspx?UMID=100860003", "XLXSCLHQ_BJCLID=PRBFAL01"), "ctl00$btnStdView")));
                string script = WebUtility.HtmlDecode(Regex.Match(card.Body, "<a id=\"[^\"]*btnBL\"[^>]*onclick=\"([^\"]*)\"[^>]*>补录<").Groups[1].Value);
                Assert.Contains("StatusField').value='BL'", script);
                Assert.Contains("btnStdEdit", script);
                card = site.PostBack(Typed(card, "StatusField", "BL"), "ctl00$btnStdEdit");
                Assert.Contains("value=\"2026-02-28\"", Regex.Match(card.Body, "<input[^>]*datYXQZ[^>]*>").Value);
                Assert.Contains("保存成功", site.PostBack(Typed(Typed(card, "datYXQS", "2026-01-01"), "txtHSJG", "101.7"), "ctl00$btnStdSave").Body);
                Assert.Equal("2026-01-01~2026-02-28:101.7000|2026-03-01~2026-05-31:113.0000|2026-06-01~:135.6000", Scalar(rows));
            }
            finally { Scalar("delete from XLXSCLHQ where XLXSCLHQ_JGBID = 'ZZZZZZZZ' and XLXSCLHQ_BJCLID = 'PRBFAL01' and XLXSCLHQ_YXQS < '2026-03-01'"); }
        }

        [Fact]
        public void EditedViewedItemKeepsItsMaterial()
        {
            const string row = "select XLXSBJCLWL_BJCLID || '|' || XLXSBJCLWL_BZ from XLXSBJCLWL where XLXSBJCLWL_WLID = 'CEWL01'";
            try
            {
                // A new item's card offers no material priced on its own card (CEBJ01); 修改 on the
                // viewed card offers the item's own, as the list's 修改 does, and 保存 keeps it.
                SiteFixture.Response card = site.PostBack(ListWithRow("CLWLList.aspx?UMID=100860013", "XLXSBJCLWL_WLID=CEWL01"), "ctl00$btnStdView");
                card = site.PostBack(card, "ctl00$btnStdEdit");
                Assert.Contains("<option selected=\"selected\" value=\"CEBJ01\">", card.Body);
                Assert.Contains("保存成功", site.PostBack(Typed(card, "txtBZ", "新备注"), "ctl00$btnStdSave").Body);
                Assert.Equal("CEBJ01|新备注", Scalar(row));
            }
            finally { Scalar("update XLXSBJCLWL set XLXSBJCLWL_BZ = '原备注' where XLXSBJCLWL_WLID = 'CEWL01'"); }
        }

        [Fact]
        public void MaterialUsageIsEnteredInBatchForTheRowsAwaitingTheUser()
        {
            // SA-YJV22 3×120 awaits ADMIN at step 0030 of its size table SAJG01 (one material column).
            const string usage = "select XLXSCLQD_SL01 from XLXSCLQD where XLXSCLQD_XLXHID = 'SA-YJV22' and XLXSCLQD_XLGGID = '3×120'";
            try
            {
                SiteFixture.Response menu = site.PostBack(ListWithRow("CLYLList.aspx?UMID=100860014", "XLXSCLQD_XLGGID=3%c3%97120"), "ctl00$MasterLargeToolbar$btnCLYL", "menu:PLZJLR");
                SiteFixture.Response dialog = site.Get(Opened(menu));
                Assert.Single(Regex.Matches(dialog.Body, "<th[^>]*>型号</th>"));
                // A material priced by its items (BJHQ 2) needs its item chosen too.
                dialog.Body = Regex.Replace(dialog.Body, "(grdFZZTCLYL\\$v0_6\">)<option value=\"\" selected=\"selected\">", "$1<option value=\"\">")
                    .Replace("<option value=\"SAWL0001\"", "<option selected=\"selected\" value=\"SAWL0001\"");
                SiteFixture.Response ok = site.PostBack(Typed(dialog, "grdFZZTCLYL$v0_5", "2.5"), "ctl00$btnStdOK");
                Assert.Contains("已完成材料用量", Regex.Unescape(ok.Body));
                // The table's unit Kg/Km is the program's own (KM): the usage is kept as entered.
                Assert.Equal(2.5m, Convert.ToDecimal(db.ExecScalar(new SqlBuilder(db) { Text = usage })));
            }
            finally { db.ExecSQL(new SqlBuilder(db) { Text = "update XLXSCLQD set XLXSCLQD_SL01 = 0 where XLXSCLQD_XLXHID = 'SA-YJV22' and XLXSCLQD_XLGGID = '3×120'" }); }
        }

        [Fact]
        public void MaterialUsageEnteredInBatchGoesToItsMaterialsColumn()
        {
            // SAJG01's one material moved to the list's 第02列: its usage belongs in XLXSCLQD_SL02.
            const string column = "update XLJGCZBLM set XLJGCZBLM_CLQDL = '{0}' where XLJGCZBLM_JGCZBID = 'SAJG01'";
            db.ExecSQL(new SqlBuilder(db) { Text = string.Format(column, "第02列") });
            try
            {
                SiteFixture.Response menu = site.PostBack(ListWithRow("CLYLList.aspx?UMID=100860014", "XLXSCLQD_XLGGID=3%c3%97120"), "ctl00$MasterLargeToolbar$btnCLYL", "menu:PLZJLR");
                SiteFixture.Response dialog = site.Get(Opened(menu));
                dialog.Body = Regex.Replace(dialog.Body, "(grdFZZTCLYL\\$v0_6\">)<option value=\"\" selected=\"selected\">", "$1<option value=\"\">")
                    .Replace("<option value=\"SAWL0001\"", "<option selected=\"selected\" value=\"SAWL0001\"");
                site.PostBack(Typed(dialog, "grdFZZTCLYL$v0_5", "2.5"), "ctl00$btnStdOK");
                Assert.Equal(2.5m, Convert.ToDecimal(db.ExecScalar(new SqlBuilder(db) { Text = "select XLXSCLQD_SL02 from XLXSCLQD where XLXSCLQD_XLXHID = 'SA-YJV22' and XLXSCLQD_XLGGID = '3×120'" })));
            }
            finally
            {
                db.ExecSQL(new SqlBuilder(db) { Text = string.Format(column, "第01列") });
                db.ExecSQL(new SqlBuilder(db) { Text = "update XLXSCLQD set XLXSCLQD_SL01 = 0, XLXSCLQD_SL02 = 0 where XLXSCLQD_XLXHID = 'SA-YJV22' and XLXSCLQD_XLGGID = '3×120'" });
            }
        }

        [Fact]
        public void BasePriceTraceCostsAnItemPricedMaterialAtItsItemsPrice()
        {
            // SA-YJV22 3×95 uses 2600 of SABJCL01 (priced by its items) at 0.5% loss; its item SAWL0001 costs 58.
            const string clear = "delete from XLXSCLQDWL where XLXSCLQDWL_JGCZBID = 'SAJG01'; delete from XLXSWLHQ where XLXSWLHQ_WLID = 'SAWL0001'";
            db.ExecSQL(new SqlBuilder(db) { Text = clear });
            try
            {
                db.ExecSQL(new SqlBuilder(db) { Text = "insert into XLXSCLQDWL (XLXSCLQDWL_JGCZBID, XLXSCLQDWL_JGCZBBBID, XLXSCLQDWL_JGCZBXH, XLXSCLQDWL_DRHH, XLXSCLQDWL_WLID01) values ('SAJG01', '1', 1, 1, 'SAWL0001')" });
                db.ExecSQL(new SqlBuilder(db) { Text = "insert into XLXSWLHQ (XLXSWLHQ_WLID, XLXSWLHQ_JGBID, XLXSWLHQ_YXQS, XLXSWLHQ_WSJG, XLXSWLHQ_HSJG) values ('SAWL0001', ' ', '2026-01-01', 58, 65.54)" });
                SiteFixture.Response trace = site.Get("XLJGB_JJZS.aspx?p.XLXHID=SA-YJV22&p.XLGGID=3%C3%9795&p.XLBZID=GB&p.DYDJID=0.6%2f1kV&p.JGBID=QT260001&p.HSBZ=N&_action=Dialog");
                Assert.Contains("SAWL0001|无氧铜杆", trace.Body);
                Assert.Matches("value=\"151554\\.0*\"[^>]*TextMaterialCost", trace.Body);
            }
            finally { db.ExecSQL(new SqlBuilder(db) { Text = clear }); }
        }

        [Fact]
        public void DialogOkAsksBeforeReplacingTheRows()
        {
            const string rows = "select count(*) from XLXSJGBYZZ2 where XLXSJGBYZZ2_JGBID = '20000001'";
            string before = db.ExecScalar(new SqlBuilder(db) { Text = rows }).ToString();
            SiteFixture.Response list = site.Get("TZYZJJ2List.aspx");
            if (!list.Body.Contains("data-keys=")) list = site.PostBack(site.PostBack(list, "ctl00$btnStdQuery"), "ctl00$btnStdQuery");
            SiteFixture.Response dialog = site.PostBack(list, "ctl00$btnStdNew");
            Assert.Contains("TZYZJJ2Info.aspx", dialog.Url);
            // Blank voltage class and conductor replace every row of the product use: the check asks first.
            SiteFixture.Response ok = site.PostBack(dialog, "ctl00$btnStdOK");
            Assert.Contains("将替换当前产品用途下所有已经设置的记录", Messages(ok));
            Assert.Equal(before, db.ExecScalar(new SqlBuilder(db) { Text = rows }).ToString());
        }

        [Fact]
        public void AnExtraFieldNoQuoteFillsIsDeletedFromItsList()
        {
            // The field KZZF05 is blank ('') on the one quote that has an extension row: not in use.
            const string clear = "delete from XLXSBJKZXXSZ where XLXSBJKZXXSZ_BH = 'ZT0001'; delete from XLXSBJKZXX where XLXSBJKZXX_BJDID = 'ZTFJ0001'";
            db.ExecSQL(new SqlBuilder(db) { Text = clear });
            try
            {
                db.ExecSQL(new SqlBuilder(db) { Text = "insert into XLXSBJKZXXSZ (XLXSBJKZXXSZ_BH, XLXSBJKZXXSZ_BJSX, XLXSBJKZXXSZ_DYZD, XLXSBJKZXXSZ_MC, XLXSBJKZXXSZ_SJLX) values ('ZT0001', 9, 'KZZF05', '删除测试', 'B')" });
                db.ExecSQL(new SqlBuilder(db) { Text = "insert into XLXSBJKZXX (XLXSBJKZXX_BJDID, XLXSBJKZXX_KZZF05) values ('ZTFJ0001', '')" });
                SiteFixture.Response deleted = site.PostBack(ListWithRow("XSYBJSQFJXXList.aspx", "XLXSBJKZXXSZ_BH=ZT0001"), "ctl00$btnStdDelete");
                Assert.DoesNotContain("该项附加信息已被使用", deleted.Body);
                Assert.Equal("0", db.ExecScalar(new SqlBuilder(db) { Text = "select count(*) from XLXSBJKZXXSZ where XLXSBJKZXXSZ_BH = 'ZT0001'" }).ToString());
            }
            finally { db.ExecSQL(new SqlBuilder(db) { Text = clear }); }
        }

        [Fact]
        public void AnExtraFieldAQuoteFillsIsKeptByItsCardsDelete()
        {
            // tests/data/extradel.sql: ED0001 (KZSZ04) holds 5 in a quote's row; its card's 删除 is refused.
            SiteFixture.Response card = site.PostBack(ListWithRow("XSYBJSQFJXXList.aspx", "XLXSBJKZXXSZ_BH=ED0001"), "ctl00$btnStdEdit");
            Assert.Contains("当前记录不允许删除", Messages(site.PostBack(card, "ctl00$btnStdDelete")));
            Assert.Equal("1", Scalar("select count(*) from XLXSBJKZXXSZ where XLXSBJKZXXSZ_BH = 'ED0001'"));
            // A number 0 is no value: the field is unused and the card deletes it, and the list drops it.
            Scalar("update XLXSBJKZXX set XLXSBJKZXX_KZSZ04 = 0 where XLXSBJKZXX_BJDID = 'EDFJ0001'");
            Assert.DoesNotContain("不允许删除", Messages(site.PostBack(card, "ctl00$btnStdDelete")));
            Assert.DoesNotContain("XLXSBJKZXXSZ_BH=ED0001", site.Get("XSYBJSQFJXXList.aspx").Body);
            Assert.Equal("0", Scalar("select count(*) from XLXSBJKZXXSZ where XLXSBJKZXXSZ_BH = 'ED0001'"));
        }

        private static string Id(SiteFixture.Response card)
        {
            return Regex.Match(Regex.Match(card.Body, "<input[^>]*name=\"[^\"]*\\$txtBJDID\"[^>]*>").Value, "\\svalue=\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void RequestCardsNewAndCopyAfterEditingARequestWithLinesAreNewRequests()
        {
            // QHBJD02 has a line, so its card locks 报价分类; 新增 and 复制 there start a request of their own.
            const string Locked = "<select[^>]*\\$cbxBJFLID\"[^>]*\\sdisabled=";
            SiteFixture.Response card = site.PostBack(ListWithRow("XSYBJSQList.aspx", "XLXSBJD_BJDID=QHBJD02&"), "ctl00$btnStdEdit");
            Assert.Matches(Locked, card.Body);
            SiteFixture.Response added = site.PostBack(card, "ctl00$btnStdNew");
            Assert.Equal("", Id(added));
            Assert.DoesNotMatch(Locked, added.Body);
            SiteFixture.Response saved = site.PostBack(Typed(site.PostBack(card, "ctl00$btnCopy"), "cbxBJFLID", "SA01"), "ctl00$btnStdSave");
            string id = Id(saved);
            try
            {
                Assert.Contains("保存成功", Messages(saved));
                Assert.NotEqual("QHBJD02", id);
                Assert.Equal("SA01", Scalar("select XLXSBJD_BJFLID from XLXSBJD where XLXSBJD_BJDID = '" + id + "'"));
                Assert.Equal("QT01", Scalar("select XLXSBJD_BJFLID from XLXSBJD where XLXSBJD_BJDID = 'QHBJD02'"));
            }
            finally
            {
                string row = "XLXSBJD_BJDID = '" + id + "' and XLXSBJD_BJDID <> 'QHBJD02'";
                foreach (string t in new[] { "WFLOG", "WFWORK", "WFINST" })
                    Scalar("delete from " + t + " where " + t + "_WFID = 'XLXSBJ_BJD' and " + t + "_WFINST in (select XLXSBJD_WFINST from XLXSBJD where " + row + ")");
                Scalar("delete from XLXSBJD where " + row);
            }
        }

        /// <summary>Deletes the quote or request saved as a copy of source: its workflow rows, its rows of the
        /// table given (keyed by …_BJDID) and itself.</summary>
        private void DeleteCopy(string id, string source, string table)
        {
            string row = "XLXSBJD_BJDID = '" + id + "' and XLXSBJD_BJDID <> '" + source + "'";
            foreach (string t in new[] { "WFLOG", "WFWORK", "WFINST" })
                Scalar("delete from " + t + " where " + t + "_WFID = 'XLXSBJ_BJD' and " + t + "_WFINST in (select XLXSBJD_WFINST from XLXSBJD where " + row + ")");
            Scalar("delete from " + table + " where " + table + "_BJDID in (select XLXSBJD_BJDID from XLXSBJD where " + row + ")");
            Scalar("delete from XLXSBJD where " + row);
        }

        [Fact]
        public void FedBackQuoteOpenedByTheListsEditCannotBeChanged()
        {
            // QEBJD0001 (tests/data/quoteedit.sql) ended with its 报价反馈's BJD row: 修改 shows it without 保存 and 备注 disabled, a postback too.
            SiteFixture.Response card = site.PostBack(ListWithRow("XLBJDList.aspx?UMID=100860000&Condition=" + WebUtility.UrlEncode("SW=A^|BJDID=QEBJD0001^"), "XLXSBJD_BJDID=QEBJD0001&"), "ctl00$btnStdEdit");
            foreach (SiteFixture.Response shown in new[] { card, site.PostBack(Typed(card, "txtBZ", "反馈后改的备注"), "ctl00$btnStdRefresh") })
            {
                Assert.DoesNotContain("ctl00$btnStdSave", shown.Body);
                Assert.Matches("<input[^>]*name=\"ctl00\\$MasterCenter\\$txtBZ\"[^>]*\\sdisabled=", shown.Body);
            }
            Assert.Equal("反馈前备注", Scalar("select XLXSBJD_BZ from XLXSBJD where XLXSBJD_BJDID = 'QEBJD0001'"));
            // 新增 on its card opened by itself starts a new quote that may be saved.
            Assert.Contains("ctl00$btnStdSave", site.PostBack(site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=QEBJD0001&UMID=100860000&_action=View"), "ctl00$btnStdNew").Body);
        }

        [Fact]
        public void QuoteCopiedOnItsEditedCardIsTheListsCopy()
        {
            // CBBJD0001 (tests/data/copybill.sql): the list's 复制 opens its copy with 交货周期 locked and copies its line; 复制 on its edited card does the same.
            SiteFixture.Response copy = site.PostBack(site.PostBack(ListWithRow("XLBJDList.aspx", "XLXSBJD_BJDID=CBBJD0001&"), "ctl00$btnStdEdit"), "ctl00$btnCopy");
            Assert.Matches("<input[^>]*\\$txtXLXSBJKZXX_KZZF01\"[^>]*\\sdisabled=", copy.Body);
            SiteFixture.Response saved = site.PostBack(copy, "ctl00$btnStdSave");
            string id = Id(saved);
            try
            {
                Assert.Contains("保存成功", Messages(saved));
                Assert.NotEqual("CBBJD0001", id);
                Assert.Equal("1", Scalar("select count(*) from XLXSBJDMX where XLXSBJDMX_BJDID = '" + id + "'"));
            }
            finally { DeleteCopy(id, "CBBJD0001", "XLXSBJDMX"); }
        }

        [Fact]
        public void RequestCopiedFromTheListKeepsItsExtraInformation()
        {
            // RCBJD0001 (tests/data/reqcopy.sql) has the extra information 12.5 and 乙: its copy shows them and is saved with them.
            SiteFixture.Response saved = site.PostBack(site.PostBack(ListWithRow("XSYBJSQList.aspx", "XLXSBJD_BJDID=RCBJD0001&"), "ctl00$btnCopy"), "ctl00$btnStdSave");
            string id = Id(saved);
            try
            {
                Assert.Contains("保存成功", Messages(saved));
                Assert.NotEqual("RCBJD0001", id);
                Assert.Equal("12.5000|乙", Scalar("select XLXSBJKZXX_KZSZ01 || '|' || XLXSBJKZXX_KZZF02 from XLXSBJKZXX where XLXSBJKZXX_BJDID = '" + id + "'"));
            }
            finally { DeleteCopy(id, "RCBJD0001", "XLXSBJKZXX"); }
        }

        [Fact]
        public void FactorExpansionCopiedFromItsListKeepsItsFactor()
        {
            // The list of factor TK01 (tests/data/tick.sql) hands its 新增 the factor as YZID; a copy keeps it.
            const string Row = "TJYZJDKCB_YZID = 'TK01' and TJYZJDKCB_KCQXLXHID = 'CC-YJV'";
            try
            {
                SiteFixture.Response copy = site.PostBack(ListWithRow("TJYZJDKCBList.aspx?p.YZID=TK01", "KCQXLXHID=VV&"), "ctl00$btnCopy");
                copy = Typed(Typed(copy, "cbxKCQXLXHID", "CC-YJV"), "cbxKCHXLXHID", "PW-YJV22");
                Assert.Contains("保存成功", Messages(site.PostBack(copy, "ctl00$btnStdSave")));
                Assert.Equal("PW-YJV22", Scalar("select TJYZJDKCB_KCHXLXHID from TJYZJDKCB where " + Row));
            }
            finally { Scalar("delete from TJYZJDKCB where " + Row); }
        }

        [Fact]
        public void SectionRangeCopiedFromItsListIsCheckedAgainstItsSource()
        {
            // tests/data/tzyzjj.sql: TZJJ-YJV 0.6/1kV of table 40000001 covers sections 0～240; its copy
            // for 0～120 overlaps it. The copy was checked as an edit of the source and saved.
            const string Row = "from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID = '40000001' and XLXSJGBYZZ4_XLXHID = 'TZJJ-YJV' and XLXSJGBYZZ4_ZXJMSX = 120";
            try
            {
                SiteFixture.Response copy = site.PostBack(ListWithRow("TZYZJJ4List.aspx?p.JGBID=40000001&UMID=100860047", "XLXHID=TZJJ-YJV&"), "ctl00$btnCopy");
                Assert.Contains("有交集", Messages(site.PostBack(Typed(copy, "txtZXJMSX", "120"), "ctl00$btnStdSave")));
                Assert.Equal("0", Scalar("select count(*) " + Row));
            }
            finally { Scalar("delete " + Row); }
        }

        [Fact]
        public void FreightCatalogueCopiedOnItsEditedCardIsANewCatalogue()
        {
            // Editing offers the catalogue's own key alone; 复制 on the card offers every catalogue (tests/data/cardnew.sql: C5 in use).
            try
            {
                SiteFixture.Response card = site.PostBack(ListWithRow("BJYFSYCPMLList.aspx?UMID=100860071", "CPMLID=C5"), "ctl00$btnStdEdit");
                SiteFixture.Response copy = site.PostBack(card, "ctl00$btnCopy");
                Assert.Contains("保存成功", Messages(site.PostBack(Typed(copy, "cbxCPMLID", "C6"), "ctl00$btnStdSave")));
                Assert.Equal("甲目录|甲目录", Scalar("select string_agg(XLXSBJDQYFB4SY1_BZ, '|' order by XLXSBJDQYFB4SY1_CPMLID) from XLXSBJDQYFB4SY1 where XLXSBJDQYFB4SY1_CPMLID in ('C5', 'C6')"));
            }
            finally { Scalar("delete from XLXSBJDQYFB4SY1 where XLXSBJDQYFB4SY1_CPMLID = 'C6'"); }
        }

        [Fact]
        public void MaterialCopiedOnItsEditedCardOffersEachRawMaterialOnce()
        {
            // 复制 on CCM1's card opens as the list's 复制 (tests/data/copycard.sql): 加工原报价材料 lists CCM2 once.
            try
            {
                SiteFixture.Response copy = site.PostBack(site.PostBack(ListWithRow("XLXSBJCLList.aspx?UMID=100860012", "BJCLID=CCM1&"), "ctl00$btnStdEdit"), "ctl00$btnCopy");
                Assert.Single(Regex.Matches(copy.Body, "<option value=\"CCM2\""));
                Assert.Contains("保存成功", Messages(site.PostBack(Typed(Typed(copy, "txtBJCLMC", "卡上复制材料"), "cbxJGYBJCLID", "CCM2"), "ctl00$btnStdSave")));
                Assert.Equal("CCM2", Scalar("select XLXSBJCL_JGYBJCLID from XLXSBJCL where XLXSBJCL_BJCLMC = '卡上复制材料'"));
            }
            finally { Scalar("delete from XLXSBJCL where XLXSBJCL_BJCLMC = '卡上复制材料'"); }
        }

        [Fact]
        public void FreightRegionNewOnARowsCardStartsAsTheListsNew()
        {
            // 雁塔区's method-2 rule (tests/data/cardnew.sql) opens in the row's card; its 新增 shows no county, so 甘肃省 is saved.
            try
            {
                SiteFixture.Response card = site.PostBack(ListWithRow("BJYFList.aspx?UMID=100860071&Condition=" + WebUtility.UrlEncode("YFJSFS=2^运金比例"), "XLXSBJDQYFZB_XZQHID=610113&"), "ctl00$btnStdEdit");
                SiteFixture.Response added = site.PostBack(Typed(site.PostBack(card, "ctl00$btnStdNew"), "cbxKHSZDPRO", "620000"), "ctl00$MasterCenter$cbxKHSZDPRO");
                Assert.Contains("保存成功", Messages(site.PostBack(Typed(added, "txtTCPBL", "4.5"), "ctl00$btnStdSave")));
                Assert.Equal("2|4.5000", Scalar("select XLXSBJDQYFZB_YFJSFS||'|'||XLXSBJDQYFZB_TCPBL from XLXSBJDQYFZB where XLXSBJDQYFZB_XZQHID = '620000'"));
                Assert.Equal("3.0000", Scalar("select XLXSBJDQYFZB_TCPBL from XLXSBJDQYFZB where XLXSBJDQYFZB_XZQHID = '610113'"));
            }
            finally { Scalar("delete from XLXSBJDQYFZB where XLXSBJDQYFZB_XZQHID = '620000'"); }
        }

        [Fact]
        public void QuoteNewOnACardOpenedFromTheListShowsNoTotal()
        {
            // CNBJD0001 (tests/data/cardnew.sql) totals 5200; 新增 on its card opens as the list's 新增 does.
            const string clear = "delete from XLXSBJD where XLXSBJD_KH = '列表新增客户'";
            try
            {
                SiteFixture.Response added = site.PostBack(site.PostBack(ListWithRow("XLBJDList.aspx", "XLXSBJD_BJDID=CNBJD0001&"), "ctl00$btnStdEdit"), "ctl00$btnStdNew");
                Assert.Equal("0", Regex.Match(Regex.Match(added.Body, "<input[^>]*name=\"[^\"]*\\$txtZJE\"[^>]*>").Value, "\\svalue=\"([^\"]*)\"").Groups[1].Value);
                Assert.Contains("保存成功", Messages(site.PostBack(Typed(added, "txtCustomer", "列表新增客户"), "ctl00$btnStdSave")));
                Assert.Equal("0.00", Scalar("select round(XLXSBJD_ZJE, 2) from XLXSBJD where XLXSBJD_KH = '列表新增客户'"));
            }
            finally { Scalar(clear); }
        }

        [Fact]
        public void RuleNewAfterASaveOnTheListsNewCardStartsWithoutTheSavedFactor()
        {
            // 按型号调报价 (rule 4, table 40000001, factor BJ05 in PriceFactorText5): the card the list's 新增 opened,
            // once saved, 新增s a rule as the list's 新增 does, its factor box empty (tests/data/newcardsave.sql models).
            const string rows = "from XLXSBJDYZZ4 where XLXSBJDYZZ4_JGBID = '40000001' and XLXSBJDYZZ4_XLXHID in ('NCS-YJV', 'NCS-VV')";
            Scalar("delete " + rows);
            try
            {
                SiteFixture.Response card = site.PostBack(site.Get("TZYZBJ4List.aspx?p.JGBID=40000001&UMID=100860028"), "ctl00$btnStdNew");
                SiteFixture.Response saved = site.PostBack(Typed(Typed(card, "CableModelCombo", "NCS-YJV"), "PriceFactorText5", "9.25"), "ctl00$btnStdSave");
                Assert.Contains("保存成功", Messages(saved));
                SiteFixture.Response added = Typed(site.PostBack(saved, "ctl00$btnStdNew"), "CableModelCombo", "NCS-VV");
                Assert.Contains("保存成功", Messages(site.PostBack(added, "ctl00$btnStdSave")));
                Assert.Equal("NCS-VV:0|NCS-YJV:9.25", Scalar("select string_agg(XLXSBJDYZZ4_XLXHID||':'||XLXSBJDYZZ4_YZZ::float8, '|' order by XLXSBJDYZZ4_XLXHID) " + rows));
            }
            finally { Scalar("delete " + rows); }
        }

        [Fact]
        public void RuleCopiedRightAfterASaveOnTheListsNewCardIsTheSavedRulesCopy()
        {
            // 按导体类型电压等级调报价 (rule K, table K0000001, factor BJ19 in AdjustValue19, kept in a hidden field):
            // the card the list's 新增 opened, once saved, 复制s that rule (tests/data/copyafter.sql conductor ZKFCU).
            const string rows = "from XLXSBJDYZZK where XLXSBJDYZZK_DTLX = 'ZKFCU'";
            try
            {
                SiteFixture.Response card = site.PostBack(site.Get("TZYZBJKList.aspx?p.JGBID=K0000001&UMID=100860152"), "ctl00$btnStdNew");
                SiteFixture.Response saved = site.PostBack(Typed(Typed(Typed(card, "ConductorTypeBox", "ZKFCU"), "VoltageLevelBox", "0.6/1kV"), "AdjustValue19", "3.3"), "ctl00$btnStdSave");
                Assert.Contains("保存成功", Messages(saved));
                SiteFixture.Response copy = site.PostBack(saved, "ctl00$btnCopy");
                Assert.DoesNotContain("记录不存在", Messages(copy));
                Assert.Contains("保存成功", Messages(site.PostBack(Typed(copy, "VoltageLevelBox", "8.7/15kV"), "ctl00$btnStdSave")));
                Assert.Equal("0.6/1kV:3.3|8.7/15kV:3.3", Scalar("select string_agg(XLXSBJDYZZK_DYDJID||':'||XLXSBJDYZZK_YZZ::float8, '|' order by XLXSBJDYZZK_DYDJID) " + rows));
            }
            finally { Scalar("delete " + rows); }
        }

        [Fact]
        public void PaymentTermRuleWithALongTermIsSavedAgain()
        {
            // 按付款期限调报价 (rule 8, table 80000001, factor BJ09 in txtTJYZ9): a payment term of more than
            // 60 characters (its column takes 250) saved on the list's 新增 card is saved again with a new value.
            const string term = "货到后九十天内付清全部货款，其中百分之三十预付款于合同签订后七日内支付，余款于验收合格并开具发票后支付完毕，逾期按日计收违约金";
            const string rows = "from XLXSBJDYZZ8 where XLXSBJDYZZ8_JGBID = '80000001' and XLXSBJDYZZ8_FKQXNR = '" + term + "'";
            try
            {
                SiteFixture.Response card = site.PostBack(site.Get("TZYZBJ8List.aspx?p.JGBID=80000001&UMID=100860039"), "ctl00$btnStdNew");
                SiteFixture.Response saved = site.PostBack(Typed(Typed(card, "txtFKQXNR", term), "txtTJYZ9", "2"), "ctl00$btnStdSave");
                Assert.Contains("保存成功", Messages(saved));
                Assert.Contains("保存成功", Messages(site.PostBack(Typed(saved, "txtTJYZ9", "3"), "ctl00$btnStdSave")));
                Assert.Equal("3", Scalar("select XLXSBJDYZZ8_YZZ::float8 " + rows));
            }
            finally { Scalar("delete " + rows); }
        }

        [Fact]
        public void PriceCheckDealListOffersOnlyItsQuery()
        {
            // 查价单 (tests/data/price.sql) has no card: the list draws no 新增/修改/查看/删除, and its query lists the deal.
            SiteFixture.Response list = site.Get("WXXLCJDList.aspx?UMID=100860099");
            Assert.Contains("id=\"ctl00_btnStdQuery\"", list.Body);
            foreach (string b in new[] { "New", "Edit", "View", "Delete" }) Assert.DoesNotContain("id=\"ctl00_btnStd" + b + "\"", list.Body);
            SiteFixture.Response query = site.PostBack(list, "ctl00$btnStdQuery");
            Assert.Contains("CJ26120001", site.PostBack(Typed(query, "DealNumberBox", "26120001"), "ctl00$btnStdQuery").Body);
        }
    }
}
