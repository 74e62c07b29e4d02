// The quote's life on its card (XLBJDInfo, module 100860000) as a user lives it: a quote of category
// QA01 (tests/data/zqa.sql) submitted through its workflow steps.
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class QuoteLifeJobTests
    {
        /// <summary>
        /// Prefix of the card's form field names.
        /// </summary>
        private const string P = "ctl00$MasterCenter$";
        /// <summary>
        /// Picks this test's quote by its customer name. Clear and the assertions both use it.
        /// </summary>
        private const string Row = "XLXSBJD_KH = '流程提交客户'";
        private readonly SiteFixture site;

        public QuoteLifeJobTests(SiteFixture site) { this.site = site; }

        /// <summary>
        /// The workflow rows are found through the quote's XLXSBJD_WFINST, so they must go before
        /// the quote row; deleting the quote first would leave them unreachable.
        /// </summary>
        private static void Clear()
        {
            string inst = "select XLXSBJD_WFINST from XLXSBJD where " + Row;
            foreach (string t in new[] { "WFLOG", "WFWORK", "WFINST" })
                Scalar("delete from " + t + " where " + t + "_WFID = 'XLXSBJ_BJD' and " + t + "_WFINST in (" + inst + ")");
            Scalar("delete from XLXSBJD where " + Row);
        }

        /// <summary>
        /// Reads the value attribute of the txtLCZT input. If the input or the attribute is
        /// missing, the result is an empty string.
        /// </summary>
        private static string Step(SiteFixture.Response card)
        {
            return Regex.Match(Regex.Match(card.Body, "<input[^>]*txtLCZT\"[^>]*>").Value, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void SubmittedQuoteShowsItsNewStepOnItsCard()
        {
            Clear();
            try
            {
                SiteFixture.Response card = site.NewQuoteCard("QA01");
                card = site.PostBack(Typed(card, P + "txtCustomer", "流程提交客户"), "ctl00$btnStdSave");
                // The first workflow submit moves the quote to step 0030, shown as 报价审核.
                card = site.PostBack(card, "ctl00$btnStdWorkflow");
                Assert.Contains("提交成功", Messages(card));
                Assert.Equal("0030", Scalar("select XLXSBJD_WPID from XLXSBJD where " + Row));
                Assert.Equal("报价审核", Step(card));
                // The reviewer (ADMIN) submits it on the card shown: it ends.
                card = site.PostBack(card, "ctl00$btnStdWorkflow");
                // The second submit ends the flow: ZZZZ in the table and 结束 on the card.
                Assert.Equal("ZZZZ", Scalar("select XLXSBJD_WPID from XLXSBJD where " + Row));
                Assert.Equal("结束", Step(card));
            }
            finally { Clear(); }
        }
    }
}
