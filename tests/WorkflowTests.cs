// Tests of a quote's workflow (a quote submitted through the salesman quote approval service
// XSYBJSPService; the material usage request raised from a quote, submitted and sent
// back through its Ajax service CLYLZDSQService) and of the service gateway other programs call
// the program's services through, against the local PostgreSQL with db/workflow.sql loaded.
using System;
using System.Data;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPROAS;
using BraraRia.N_WORKFLOW;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// No collection attribute and IDisposable: xUnit builds a fresh instance for each test, so the
    /// constructor and Dispose run around every single test.
    /// </summary>
    public class WorkflowTests : IDisposable
    {
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");
        /// <summary>
        /// The registry that ServiceGateway.Call resolves a service id such as "100860074" through.
        /// </summary>
        private readonly BraraRia.N_MISPRO.Mac mac = new BraraRia.N_MISPRO.Mac();
        /// <summary>
        /// The workflow instance NewRequest made; it stays 0 when no test made one, and Dispose
        /// deletes an instance only when it is set.
        /// </summary>
        private double inst;

        public WorkflowTests()
        {
            // The registration src/Mac.cs makes for the material usage request service.
            mac.AddAjaxService(100860074, "", typeof(CLYLZDSQService));
            // Clears any T-WF-01 row left by a run that stopped before Dispose.
            db.ExecSQL("delete from XLXSBJYLZD where XLXSBJYLZD_SQDH = 'T-WF-01'");
        }

        public void Dispose()
        {
            db.ExecSQL("delete from XLXSBJYLZD where XLXSBJYLZD_SQDH = 'T-WF-01'");
            // WFDelete runs under the current session, so it has to come before the sign-out
            // below; SignIn(null) then leaves no user signed in for the next test.
            if (inst != 0) new TWorkflow(CMISproSessionManager.GetCurrentSession(), null).WFDelete("XLXSBJYLZD", inst, "");
            CMISproSessionManager.SignIn(null);
        }

        /// <summary>A request as the request page leaves it: saved with a new workflow instance at
        /// its first step, waiting for the quote clerk who made it.</summary>
        private void NewRequest()
        {
            // The instance is started with BJY01 as its user, so that is who the request waits for
            // at its first step.
            CMISproSession s = CMISproSessionManager.SignIn("BJY01");
            var wf = new TWorkflow(s, null);
            wf.WFNewInst(wf.GetWFID("XLXSBJYLZD"), s.UserId);
            inst = wf.WFInst;
            SqlBuilder sql = new SqlBuilder(db);
            // Copies the instance's id, number, step and awaiter into the bill, so the bill and
            // the workflow begin at the same step; the tests read the step and awaiter back from
            // these columns.
            sql.Add("insert into XLXSBJYLZD (XLXSBJYLZD_SQDH, XLXSBJYLZD_WFID, XLXSBJYLZD_WFINST, XLXSBJYLZD_WPID, XLXSBJYLZD_WFAWAITER)");
            sql.Add(" values ('T-WF-01', :pWFID, :pINST, :pWPID, :pAWAITER)");
            sql.ParamByName("pWFID").Value = wf.WFID;
            sql.ParamByName("pINST").Value = wf.WFInst;
            sql.ParamByName("pWPID").Value = wf.WPID;
            sql.ParamByName("pAWAITER").Value = wf.Awaiter;
            db.ExecSQL(sql);
        }

        /// <summary>The request's service, called by the given signed-in user.</summary>
        private WorkFlowResult Act(string user, bool submit)
        {
            // Signing in sets the current session, and the service acts as that user.
            CMISproSessionManager.SignIn(user);
            // Empty next step and awaiter leave the choice to the workflow; only the opinion text
            // differs between submit and return.
            return submit ? CLYLZDSQService.WFSubmit("XLXSBJYLZD", inst, "", "", "请处理")
                : CLYLZDSQService.WFReturn("XLXSBJYLZD", inst, "", "", "退回重做");
        }

        private DataRow Request()
        {
            // Rows[0] throws if the request row is gone, failing the test at that point.
            return db.OpenDataSet("select * from XLXSBJYLZD where XLXSBJYLZD_SQDH = 'T-WF-01'").Tables[0].Rows[0];
        }

        [Fact]
        public void RequestSubmittedThroughTheGatewayMovesToTheNextStepAndTheBillRecordsIt()
        {
            NewRequest();
            // Arguments go as a JSON object keyed by parameter name, with the instance as a bare
            // number, e.g. "dWFINST":1234 for instance 1234.
            string args = "{\"sWFID\":\"XLXSBJYLZD\",\"dWFINST\":" + inst + ",\"sNextWPID\":\"\",\"sNextAwaiter\":\"\",\"sCLYJ\":\"请制定\"}";
            // The final true makes the call as a signed-in caller; with false, as the last test
            // shows, the gateway answers 401.
            ServiceGateway.GatewayAnswer a = ServiceGateway.Call(mac, "100860074", "WFSubmit", args, true);
            Assert.Equal(200, a.Status);
            JObject result = (JObject)JObject.Parse(a.Json)["result"];
            // ErrorMessage is passed as the assertion's message, so a refused submit shows its
            // reason.
            Assert.True((bool)result["Success"], (string)result["ErrorMessage"]);
            Assert.Equal("0020", (string)result["WPID"]);
            DataRow row = Request();
            Assert.Equal("0020", row["XLXSBJYLZD_WPID"].ToString().Trim());
            // The awaiter and handler columns hold user ids between commas; the submit moves the
            // wait from BJY01 to ADMIN at 0020.
            Assert.Equal(",ADMIN,", row["XLXSBJYLZD_WFAWAITER"].ToString().Trim());
            Assert.Equal(",BJY01,", row["XLXSBJYLZD_WFHANDLER"].ToString().Trim());
            Assert.Equal("提交", row["XLXSBJYLZD_ACTNAME"].ToString().Trim());
        }

        [Fact]
        public void RequestSentBackByItsReviewerWaitsForItsMakerAgain()
        {
            NewRequest();
            // BJY01 submits first, so ADMIN becomes the awaiter who is allowed to send it back.
            Assert.True(Act("BJY01", true).Success);
            WorkFlowResult r = Act("ADMIN", false);
            Assert.True(r.Success, r.ErrorMessage);
            DataRow row = Request();
            Assert.Equal("0010", row["XLXSBJYLZD_WPID"].ToString().Trim());
            Assert.Equal(",BJY01,", row["XLXSBJYLZD_WFAWAITER"].ToString().Trim());
            Assert.Equal("退回", row["XLXSBJYLZD_ACTNAME"].ToString().Trim());
        }

        [Fact]
        public void OnlyTheUserTheRequestWaitsForCanSubmitIt()
        {
            NewRequest();
            // XSY01 is not the awaiter, so the submit must fail with a message and leave the bill
            // at 0010.
            WorkFlowResult r = Act("XSY01", true);
            Assert.False(r.Success);
            Assert.NotEqual("", r.ErrorMessage);
            Assert.Equal("0010", Request()["XLXSBJYLZD_WPID"].ToString().Trim());
        }

        [Fact]
        public void QuoteSubmittedThroughTheApprovalServiceWaitsForItsReviewer()
        {
            CMISproSession s = CMISproSessionManager.SignIn("BJY01");
            var wf = new TWorkflow(s, null);
            // The quote uses workflow XLXSBJ_BJD; the instance number is kept in bill for the
            // cleanup below.
            wf.WFNewInst(wf.GetWFID("XLXSBJ_BJD"), s.UserId);
            double bill = wf.WFInst;
            try
            {
                SqlBuilder sql = new SqlBuilder(db);
                sql.Add("insert into XLXSBJD (XLXSBJD_BJDID, XLXSBJD_WFID, XLXSBJD_WFINST, XLXSBJD_WPID, XLXSBJD_WFAWAITER)");
                sql.Add(" values ('T-WF-BJ1', :pWFID, :pINST, :pWPID, :pAWAITER)");
                sql.ParamByName("pWFID").Value = wf.WFID;
                sql.ParamByName("pINST").Value = wf.WFInst.ToString();
                sql.ParamByName("pWPID").Value = wf.WPID;
                sql.ParamByName("pAWAITER").Value = wf.Awaiter;
                db.ExecSQL(sql);
                // The service receives the workflow id read from the instance, not the table name
                // that CLYLZDSQService is given.
                WorkFlowResult r = XSYBJSPService.WFSubmit(wf.WFID, bill, "", "", "请审核");
                Assert.True(r.Success, r.ErrorMessage);
                DataRow row = db.OpenDataSet("select * from XLXSBJD where XLXSBJD_BJDID = 'T-WF-BJ1'").Tables[0].Rows[0];
                // After the submit the quote is at 0030, waits for ADMIN and records BJY01 as its
                // handler.
                Assert.Equal("0030", row["XLXSBJD_WPID"].ToString().Trim());
                Assert.Equal(",ADMIN,", row["XLXSBJD_WFAWAITER"].ToString().Trim());
                Assert.Equal(",BJY01,", row["XLXSBJD_WFHANDLER"].ToString().Trim());
            }
            finally
            {
                // Runs whether or not the assertions pass: the bill row first, then the instance.
                db.ExecSQL("delete from XLXSBJD where XLXSBJD_BJDID = 'T-WF-BJ1'");
                wf.WFDelete(wf.WFID, bill, "");
            }
        }

        [Fact]
        public void GatewayRefusesACallerWhoIsNotSignedIn()
        {
            NewRequest();
            // Here the arguments are a positional JSON array and the caller is not signed in.
            ServiceGateway.GatewayAnswer a = ServiceGateway.Call(mac, "100860074", "WFSubmit", "[\"XLXSBJYLZD\"," + inst + ",\"\",\"\",\"\"]", false);
            Assert.Equal(401, a.Status);
            Assert.False((bool)JObject.Parse(a.Json)["ok"]);
            // The refused call must leave the request at its first step.
            Assert.Equal("0010", Request()["XLXSBJYLZD_WPID"].ToString().Trim());
        }
    }

    /// <summary>The approval job as users do it from the salesman quote request's card (a module's
    /// workflow page): its maker submits it, the reviewer sends it back, its maker submits it again
    /// and the reviewer approves it, each by the card's own button; deleting it ends its workflow.</summary>
    [Collection("Site")]
    public class WorkflowJobTests
    {
        /// <summary>
        /// The card of quote T-WF-JOB opened in Edit mode under its module's UMID.
        /// </summary>
        private const string Card = "XSYBJSQInfo.aspx?p.XLXSBJD_BJDID=T-WF-JOB&_action=Edit&UMID=100860061";
        private readonly SiteFixture site;
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");

        public WorkflowJobTests(SiteFixture site) { this.site = site; }

        /// <summary>Signs the fixture's browser session in as another user, as the sign-in page does.</summary>
        private void SignIn(string user)
        {
            // Posts UserId to the sign-in page; its answer names the user, which proves the
            // fixture's session switched.
            Assert.Contains("Signed in as " + user, site.Send(site.BaseUrl + "Login.aspx", "UserId=" + user).Body);
        }

        /// <summary>As user, opens the card and clicks the toolbar button; the answer shows the message.</summary>
        private void Click(string user, string button, string message)
        {
            SignIn(user);
            SiteFixture.Response card = site.Get(Card);
            // The button's id appears only when the card renders it for this user, so a hidden
            // button fails here rather than at the post.
            Assert.Contains("id=\"ctl00_" + button + "\"", card.Body);
            Assert.Contains(message, site.PostBack(card, "ctl00$" + button).Body);
        }

        private string Step(string bill = "T-WF-JOB")
        {
            // Step and awaiter are joined without a separator, e.g. "0030" and ",ADMIN," give
            // "0030,ADMIN,".
            DataRow r = db.OpenDataSet("select XLXSBJD_WPID, XLXSBJD_WFAWAITER from XLXSBJD where XLXSBJD_BJDID = '" + bill + "'").Tables[0].Rows[0];
            return r[0].ToString().Trim() + r[1].ToString().Trim();
        }

        [Fact]
        public void RequestIsSubmittedReturnedAndApprovedFromItsCardAndItsDeleteEndsTheWorkflow()
        {
            db.ExecSQL("delete from XLXSBJD where XLXSBJD_BJDID = 'T-WF-JOB'");
            // The quote is seeded without workflow columns, so the first submit is the one that
            // starts its instance.
            db.ExecSQL("insert into XLXSBJD (XLXSBJD_BJDID, XLXSBJD_BJFLID, XLXSBJD_BJRQ, XLXSBJD_KH, XLXSBJD_TXY, XLXSBJD_WHRID, XLXSBJD_SQRGH) values ('T-WF-JOB', 'SA01', current_date, '测试客户', 'XSY01', 'XSY01', 'XSY01')");
            // Stays 0 until the first submit has stored an instance, so the finally deletes an
            // instance only when one exists.
            double inst = 0;
            try
            {
                // Before its first submit the request is its maker's to submit.
                SignIn("ADMIN");
                // ADMIN is not the maker, so before the first submit the card offers ADMIN no
                // workflow button.
                Assert.DoesNotContain("id=\"ctl00_btnStdWorkflow\"", site.Get(Card).Body);
                Click("XSY01", "btnStdWorkflow", "提交成功");
                Assert.Equal("0030,ADMIN,", Step());
                // The instance number the first submit stored in the bill, needed to check and
                // clean up the WFINST row.
                inst = Convert.ToDouble(db.OpenDataSet("select XLXSBJD_WFINST from XLXSBJD where XLXSBJD_BJDID = 'T-WF-JOB'").Tables[0].Rows[0][0]);
                SignIn("ADMIN");
                // The list must show the waiting quote to ADMIN, its awaiter.
                Assert.Contains("T-WF-JOB", site.Get("XSYBJSQList.aspx").Body);
                Click("ADMIN", "btnStdWFReturn", "退回成功");
                Assert.Equal("0010,XSY01,", Step());
                Click("XSY01", "btnStdWorkflow", "提交成功");
                Click("ADMIN", "btnStdWorkflow", "提交成功");
                // After the reviewer's submit the step is ZZZZ and the awaiter is empty, so Step
                // returns just "ZZZZ".
                Assert.Equal("ZZZZ", Step());
                SignIn("ADMIN");
                site.PostBack(site.Get(Card), "ctl00$btnStdDelete");
                Assert.Equal(0, db.OpenDataSet("select 1 from XLXSBJD where XLXSBJD_BJDID = 'T-WF-JOB'").Tables[0].Rows.Count);
                // Deleting the quote must also remove its WFINST row.
                Assert.Equal(0, db.OpenDataSet("select 1 from WFINST where WFINST_WFID = 'XLXSBJ_BJD' and WFINST_WFINST = " + inst).Tables[0].Rows.Count);
            }
            finally
            {
                // Signs the shared session back in as the fixture's user, so the later Site tests
                // run as that user.
                SignIn(SiteFixture.User);
                db.ExecSQL("delete from XLXSBJD where XLXSBJD_BJDID = 'T-WF-JOB'");
                if (inst != 0) new TWorkflow(CMISproSessionManager.GetCurrentSession(), null).WFDelete("XLXSBJ_BJD", inst, "");
            }
        }

        /// <summary>As user, opens the list, picks the row of quote T-WF-LST (the list's SelectListRow keeps
        /// its index in __LISTSEL) and clicks the toolbar button; the answer shows the message.</summary>
        private string ListAction(string user, string list, string button)
        {
            SignIn(user);
            SiteFixture.Response page = site.Get(list);
            // Finds the tr whose markup contains T-WF-LST and reads n from its
            // SelectListRow(this,n) handler; both matches give "" when the row is missing.
            string row = Regex.Match(Regex.Match(page.Body, "<tr[^>]*T-WF-LST[^>]*>").Value, "SelectListRow\\(this,(\\d+)\\)").Groups[1].Value;
            Assert.NotEqual("", row);
            // Replaces the unselected value -1 of __LISTSEL with that row, as clicking it would.
            page.Body = Regex.Replace(page.Body, "(name=\"__LISTSEL\"[^>]*value=\")-1", "${1}" + row);
            return site.PostBack(page, "ctl00$" + button).Body;
        }

        [Fact]
        public void NewQuoteSubmittedFromItsListGetsAnInstanceWaitingForItsReviewer()
        {
            db.ExecSQL("delete from XLXSBJD where XLXSBJD_BJDID = 'T-WF-LST'");
            db.ExecSQL("insert into XLXSBJD (XLXSBJD_BJDID, XLXSBJD_BJFLID, XLXSBJD_BJRQ, XLXSBJD_KH, XLXSBJD_TXY, XLXSBJD_SQRGH) values ('T-WF-LST', 'SA01', current_date, '测试客户', 'XSY01', 'XSY01')");
            string inst = "";
            try
            {
                // XSY01 submits from the list narrowed by the condition "SW=A^", which must
                // include the new quote.
                Assert.Contains("提交成功", ListAction("XSY01", "XLBJDList.aspx?Condition=" + Uri.EscapeDataString("SW=A^"), "btnStdWorkflow"));
                // Read as text, since it is put straight into the WFINST query and the cleanup
                // below.
                inst = db.OpenDataSet("select XLXSBJD_WFINST from XLXSBJD where XLXSBJD_BJDID = 'T-WF-LST'").Tables[0].Rows[0][0].ToString().Trim();
                Assert.Equal("0030,ADMIN,", Step("T-WF-LST"));
                // The instance row itself must wait for ADMIN, not only the bill's copy of the
                // awaiter.
                Assert.Equal(1, db.OpenDataSet("select 1 from WFINST where WFINST_WFID = 'XLXSBJ_BJD' and WFINST_WFINST = " + inst + " and WFINST_AWAITER = ',ADMIN,'").Tables[0].Rows.Count);
                // Its reviewer finds it awaiting them and sends back that instance from the list.
                Assert.Contains("退回成功", ListAction("ADMIN", "XLBJDList.aspx", "btnStdWFReturn"));
                // The send-back returns the quote to its first step and to its maker XSY01.
                Assert.Equal("0010,XSY01,", Step("T-WF-LST"));
            }
            finally
            {
                SignIn(SiteFixture.User);
                db.ExecSQL("delete from XLXSBJD where XLXSBJD_BJDID = 'T-WF-LST'");
                // Deletes the instance only once the submit has stored one.
                if (inst != "") new TWorkflow(CMISproSessionManager.GetCurrentSession(), null).WFDelete("XLXSBJ_BJD", Convert.ToDouble(inst), "");
            }
        }

        [Fact]
        public void QuoteCardOpenedByItsAwaiterEnablesItsQuoteMenuAndLineOperations()
        {
            // The test quote QTBJD0001 waits for ADMIN at its first step.
            string card = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=QTBJD0001&_action=View&UMID=100860000").Body;
            // The href shows that the toolbar renders both buttons as active links for the
            // awaiter.
            Assert.Contains("id=\"ctl00_MasterLargeToolbar_btnBJ\" href=", card);
            Assert.Contains("id=\"ctl00_MasterLargeToolbar_btnMXOper\" href=", card);
        }
    }
}
