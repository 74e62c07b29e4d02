// Bills saved other than through a bill card and the quote card's load, done as a user does them
// through the site: a usage record made on its card (model SA-YJV22 and table SAJG01 of
// tests/data/cardsa.sql) and a quote inserted through the approval service 100860060 start their
// workflow; a saved quote of category QA01 (tests/data/zqa.sql) keeps its step and payment term
// over a refresh.
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class BillWorkflowJobTests
    {
        private const string P = "ctl00$MasterCenter$";
        private readonly SiteFixture site;

        public BillWorkflowJobTests(SiteFixture site) { this.site = site; }

        /// <summary>Deletes the rows of table whose where clause matches, with their workflow instances.</summary>
        private static void Clear(string table, string where)
        {
            // Selects the workflow instance of each matching row, for use as a subquery in the
            // deletes below.
            string inst = "select " + table + "_WFINST from " + table + " where " + where;
            // A workflow row is deleted when its workflow id and its instance are among those of
            // the matching rows. The three workflow tables go first because their subqueries read
            // the bill rows. Deleting the bills first would empty those subqueries and leave the
            // workflow rows behind.
            foreach (string t in new[] { "WFLOG", "WFWORK", "WFINST" })
                Scalar("delete from " + t + " where " + t + "_WFID in (select " + table + "_WFID from " + table + " where " + where + ") and " + t + "_WFINST in (" + inst + ")");
            Scalar("delete from " + table + " where " + where);
        }

        [Fact]
        public void UsageRecordMadeOnItsCardIsListedAtItsFirstStep()
        {
            const string row = "XLXSCLQD_XLXHID = 'SA-YJV22' and XLXSCLQD_XLGGID = '4×25'";
            // Clearing before the test as well as in finally removes a record left by a run that
            // failed, so the save does not meet a duplicate.
            Clear("XLXSCLQD", row);
            try
            {
                SiteFixture.Response card = site.Get("CLYLInfo.aspx?_action=Add&UMID=100860014");
                // Each field is typed into the posted form one at a time. The combos take the
                // values they post, so cbxJGCZB gets "SAJG01|1" as it stands.
                foreach (string[] f in new[] { new[] { "cbxXLXHID", "SA-YJV22" }, new[] { "txtXLGGID", "4×25" }, new[] { "cbxXLBZID", "GB" },
                    new[] { "cbxDYDJID", "0.6/1kV" }, new[] { "cbxJGCZB", "SAJG01|1" }, new[] { "cbxCPMLID", "PW" } })
                    card = Typed(card, P + f[0], f[1]);
                Assert.Contains("保存成功", Messages(site.PostBack(card, "ctl00$btnStdSave")));
                // Workflow id, current step and awaiter list are joined into one scalar, so a
                // single assert shows that all three were set on save.
                Assert.Equal("XLXSBJCLYL|0010|,ADMIN,", Scalar("select XLXSCLQD_WFID||'|'||XLXSCLQD_WPID||'|'||XLXSCLQD_WFAWAITER from XLXSCLQD where " + row));
                Assert.Contains("4×25", Messages(site.Get("CLYLList.aspx?UMID=100860014")));
            }
            finally { Clear("XLXSCLQD", row); }
        }

        [Fact]
        public void QuoteInsertedThroughTheServiceIsItsAuthorsToQuoteAndSubmit()
        {
            const string row = "XLXSBJD_KH = '服务制单客户'";
            Clear("XLXSBJD", row);
            try
            {
                // Calls the service's InsertRecord with an info object given by parameter name.
                // The answer's result is the inserted row with its workflow fields filled in.
                JToken quote = site.Call(100860060, "InsertRecord", "{\"info\":{\"XLXSBJD_BJFLID\":\"SA01\",\"XLXSBJD_KH\":\"服务制单客户\",\"XLXSBJD_XMMC\":\"服务制单项目\","
                    + "\"XLXSBJD_BJRQ\":\"2026-12-14\",\"XLXSBJD_XSBMID\":\"SA\",\"XLXSBJD_SYDWID\":\"01\"}}");
                // The inserted quote stands at the first step, 0010, with ADMIN waiting on it.
                Assert.Equal("0010|,ADMIN,", (string)quote["WPID"] + "|" + (string)quote["WFAWAITER"]);
                string view = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=" + (string)quote["XLXSBJD_BJDID"] + "&_action=View&UMID=100860000").Body;
                // The href shows that each button is drawn as an active link for its author at
                // this step.
                foreach (string button in new[] { "btnBJ", "btnMXOper", "btnPLTJNEW" })
                    Assert.Contains("id=\"ctl00_MasterLargeToolbar_" + button + "\" href=", view);
                // Submits the instance the insert returned. dWFINST goes in unquoted as a number,
                // and empty next step and awaiter leave the choice to the workflow.
                JToken submit = site.Call(100860060, "WFSubmit", "{\"sWFID\":\"" + quote["WFID"] + "\",\"dWFINST\":" + quote["WFINST"] + ",\"sNextWPID\":\"\",\"sNextAwaiter\":\"\",\"sCLYJ\":\"\"}");
                // On failure, the service's own ErrorMessage is shown as the assert message.
                Assert.True((bool)submit["Success"], (string)submit["ErrorMessage"]);
                // After the submit, the quote has left step 0010.
                Assert.NotEqual("0010", Scalar("select XLXSBJD_WPID from XLXSBJD where " + row));
            }
            finally { Clear("XLXSBJD", row); }
        }

        [Fact]
        public void SavedQuoteKeepsItsStepAndPaymentTermOverARefresh()
        {
            SiteFixture.Response card = site.NewQuoteCard("QA01");
            // The combo is posted back as the event target, as changing it on the page would do,
            // so the card runs its change handling for 60.
            card = site.PostBack(Typed(card, P + "cbxFKQXNR", "60"), P + "cbxFKQXNR");
            card = site.PostBack(Typed(card, P + "txtCustomer", "付款期限刷新客户"), "ctl00$btnStdSave");
            string id = Regex.Match(Regex.Match(card.Body, "<input[^>]*name=\"ctl00\\$MasterCenter\\$txtBJDID\"[^>]*>").Value, "value=\"([^\"]+)\"").Groups[1].Value;
            // The quote is reopened in Edit mode from its address and refreshed, so the card is
            // filled again from the stored row.
            card = site.PostBack(site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=" + id + "&_action=Edit&UMID=100860000"), "ctl00$btnStdRefresh");
            // Singleline lets .*? run across the option lines, and the lazy match stops at the
            // first </select>, the payment term's own.
            Assert.Matches("<option selected=\"selected\" value=\"60\">", Regex.Match(card.Body, "<select[^>]*cbxFKQXNR\".*?</select>", RegexOptions.Singleline).Value);
            // txtLCZT shows the workflow step's name; the saved quote is still at 报价编制.
            Assert.Matches("value=\"报价编制\"", Regex.Match(card.Body, "<input[^>]*txtLCZT\"[^>]*>").Value);
            site.PostBack(card, "ctl00$btnStdSave");
            // Saving the refreshed card keeps 60, so the refresh did not put the combo back to a
            // default.
            Assert.Equal("60", Scalar("select XLXSBJD_FKQXNR from XLXSBJD where XLXSBJD_BJDID = '" + id + "'"));
        }
    }
}
