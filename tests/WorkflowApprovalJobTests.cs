// The approval that ends a usage record's workflow (材料用量 CLYLInfo, tests/data/wfapprove.sql records), as
// users do it from the card: its maker submits it to review, the reviewer's submit ends it and files the
// record into its structure-weight table; a record without a table is refused at that approval.
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class WorkflowApprovalJobTests
    {
        private const string Row = "XLXSCLQD_XLXHID = 'WA-YJV'";
        private readonly SiteFixture site;

        public WorkflowApprovalJobTests(SiteFixture site) { this.site = site; }

        private static void Clear()
        {
            foreach (string t in new[] { "WFLOG", "WFWORK", "WFINST" })
                Scalar("delete from " + t + " where " + t + "_WFID = 'XLXSBJCLYL' and " + t + "_WFINST in (select XLXSCLQD_WFINST from XLXSCLQD where " + Row + ")");
            Scalar("delete from XLXSCLQD where " + Row + "; delete from XLXHJGCZBML where XLXHJGCZBML_JGCZBID = 'WAJG01'; delete from XLXHJGCZBNR where XLXHJGCZBNR_JGCZBID = 'WAJG01'");
        }

        /// <summary>Makes the record of size gg on the card and submits it to its review step, runs afterSubmit
        /// (if any); the card's answer to the reviewer's submit.</summary>
        private string MadeAndApproved(string gg, string afterSubmit)
        {
            // The model first (its choice picks the model's own table), then the size, standard, voltage and table.
            const string P = "ctl00$MasterCenter$";
            SiteFixture.Response card = site.PostBack(Typed(site.Get("CLYLInfo.aspx?_action=Add&UMID=100860014"), P + "cbxXLXHID", "WA-YJV"), P + "cbxXLXHID");
            foreach (string[] f in new[] { new[] { "txtXLGGID", gg }, new[] { "cbxXLBZID", "GB" }, new[] { "cbxDYDJID", "0.6/1kV" }, new[] { "cbxJGCZB", "WAJG01|1" } })
                card = Typed(card, P + f[0], f[1]);
            card = site.PostBack(site.PostBack(card, P + "cbxJGCZB"), "ctl00$btnStdSave");
            Assert.Contains("提交成功", Messages(site.PostBack(card, "ctl00$btnStdWorkflow")));
            Assert.Equal("0030", Scalar("select XLXSCLQD_WPID from XLXSCLQD where " + Row));
            if (afterSubmit != null) Scalar(afterSubmit);
            return Messages(site.PostBack(site.Get("CLYLInfo.aspx?p.XLXSCLQD_XLXHID=WA-YJV&p.XLXSCLQD_XLGGID=" + System.Uri.EscapeDataString(gg)
                + "&p.XLXSCLQD_XLBZID=GB&p.XLXSCLQD_DYDJID=0.6%2f1kV&_action=Edit&UMID=100860014"), "ctl00$btnStdWorkflow"));
        }

        [Fact]
        public void ReviewersSubmitEndsTheRecordsWorkflowAndFilesItIntoItsTable()
        {
            Clear();
            try
            {
                Assert.Contains("提交成功", MadeAndApproved("3×50", null));
                Assert.Equal("ZZZZ|同意|1.0000|1.0000", Scalar("select XLXSCLQD_WPID||'|'||XLXSCLQD_ACTNAME||'|'||XLXSCLQD_DRHH||'|'||XLXSCLQD_JGCZBXH from XLXSCLQD where " + Row));
                Assert.Equal("WA-YJV 1.0000", Scalar("select XLXHJGCZBML_XLXHID||' '||XLXHJGCZBML_JGCZBXH from XLXHJGCZBML where XLXHJGCZBML_JGCZBID = 'WAJG01'"));
                Assert.Equal("3×50 1.0000", Scalar("select XLXHJGCZBNR_XLGGID||' '||XLXHJGCZBNR_DRHH from XLXHJGCZBNR where XLXHJGCZBNR_JGCZBID = 'WAJG01'"));
            }
            finally { Clear(); }
        }

        [Fact]
        public void RecordWithoutATableIsNotApproved()
        {
            Clear();
            try
            {
                // The record as the usage request's step makes it: no structure-weight table.
                Assert.Contains("结构尺重表不允许为空！", MadeAndApproved("3×35", "update XLXSCLQD set XLXSCLQD_JGCZBID = '', XLXSCLQD_JGCZBBBID = '' where " + Row));
                Assert.Equal("0030", Scalar("select XLXSCLQD_WPID from XLXSCLQD where " + Row));
                Assert.Equal("0", Scalar("select count(*) from XLXHJGCZBNR where XLXHJGCZBNR_JGCZBID = 'WAJG01'"));
            }
            finally { Clear(); }
        }
    }
}
