// Tests of the service gateway other programs call the program's services through, and of a
// quote's workflow, against the local PostgreSQL with db/workflow.sql loaded.
using System;
using System.Data;
using BraraRia.N_MISPRO;
using BraraRia.N_MISPRO.Data;
using BraraRia.N_MISPROAS;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    public class WorkflowTests : IDisposable
    {
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");
        private readonly BraraRia.N_MISPRO.Mac mac = new BraraRia.N_MISPRO.Mac();

        public WorkflowTests()
        {
            // The registration src/Mac.cs makes for the quote utilities' Ajax service.
            mac.AddAjaxService(100860000, "XLBJDUtils", typeof(XLBJDUtils));
            db.ExecSQL("delete from XLXHB where XLXHB_XLXHID = 'T-WF-YJV'");
            db.ExecSQL("insert into XLXHB (XLXHB_XLXHID, XLXHB_XLXHMC, XLXHB_DTCLID) values ('T-WF-YJV', '试验型号', 'CU')");
        }

        public void Dispose()
        {
            db.ExecSQL("delete from XLXHB where XLXHB_XLXHID = 'T-WF-YJV'");
        }

        [Fact]
        public void GatewayCallsTheRegisteredServiceMethodWithJsonArguments()
        {
            ServiceGateway.GatewayAnswer a = ServiceGateway.Call(mac, "XLBJDUtils", "GetDTCLIDByXLXHID", "{\"sXLXHID\":\"T-WF-YJV\"}", true);
            Assert.Equal(200, a.Status);
            JObject o = JObject.Parse(a.Json);
            Assert.True((bool)o["ok"]);
            Assert.Equal("CU", (string)o["result"]);
        }

        [Fact]
        public void GatewayRefusesACallerWhoIsNotSignedIn()
        {
            ServiceGateway.GatewayAnswer a = ServiceGateway.Call(mac, "100860000", "GetDTCLIDByXLXHID", "[\"T-WF-YJV\"]", false);
            Assert.Equal(401, a.Status);
            Assert.False((bool)JObject.Parse(a.Json)["ok"]);
        }
    }
}
