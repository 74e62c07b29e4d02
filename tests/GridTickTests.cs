// A list's batch action takes the rows the user ticked (tests/data/tick.sql): the markup expansion
// list shows a tick box before each row, and its batch markup changes the ticked row only.
using System.Net;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class GridTickTests
    {
        private readonly SiteFixture site;
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");

        public GridTickTests(SiteFixture site) { this.site = site; }

        private double Markup(string model)
        {
            SqlBuilder q = new SqlBuilder(db) { Text = "select TJYZJDKCB_JDZ from TJYZJDKCB where TJYZJDKCB_YZID = 'TK01' and TJYZJDKCB_KCQXLXHID = '" + model + "'" };
            return double.Parse(db.OpenDataSet(q).Tables[0].Rows[0][0].ToString(), System.Globalization.CultureInfo.InvariantCulture);
        }

        [Fact]
        public void BatchMarkupChangesOnlyTheTickedRow()
        {
            SiteFixture.Response list = site.Get("TJYZJDKCBList.aspx?p.YZID=TK01");
            Assert.Contains("扩充前线缆型号", list.Body);
            // The rows come ordered by the model before expansion: VV is row 0; the user ticks it.
            Match tick = Regex.Match(list.Body, "<input type=\"checkbox\" name=\"[^\"]*\\$chk\" value=\"0\"");
            Assert.True(tick.Success, "the list shows no tick box");
            string body = list.Body.Replace(tick.Value, tick.Value + " checked=\"checked\"");
            // The batch dialog writes the markup into the list's hidden field and clicks its refresh button.
            body = Regex.Replace(body, "(<input[^>]*name=\"[^\"]*\\$txtBatchAdjustPoints\"[^>]*?)\\svalue=\"[^\"]*\"", "$1");
            body = Regex.Replace(body, "<input([^>]*name=\"[^\"]*\\$txtBatchAdjustPoints\")", "<input value=\"7.5\"$1");
            string button = Regex.Match(body, "name=\"([^\"]*\\$btnRefreshPLTZ)\"").Groups[1].Value;
            try
            {
                site.PostBack(new SiteFixture.Response { Status = list.Status, Url = list.Url, Body = body }, button);
                Assert.Equal(7.5, Markup("VV"));
                Assert.Equal(2.0, Markup("YJV"));
            }
            finally { db.ExecSQL(new SqlBuilder(db) { Text = "update TJYZJDKCB set TJYZJDKCB_JDZ = case TJYZJDKCB_KCQXLXHID when 'VV' then 3 else 2 end where TJYZJDKCB_YZID = 'TK01'" }); }
        }
    }
}
