// A list's batch action takes the rows the user ticked (tests/data/tick.sql): the markup expansion
// list shows a tick box before each row, and its batch markup changes the ticked row only; so does
// 单表价's 批量调价 on a quote's lines.
using System.Net;
using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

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

        [Fact]
        public void SingleTablePriceBatchAdjustmentChangesOnlyTheTickedLine()
        {
            SiteFixture.Response prices = site.Get(Opened(site.PostBack(site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=TKBJD0001&UMID=100860000&_action=View"), "ctl00$MasterLargeToolbar$btnCostCalc")));
            // The user ticks line 2 (VV, row 1) and picks the factor in 批量调价's menu: its dialog offers the ticked lines.
            Match tick = Regex.Match(prices.Body, "<input type=\"checkbox\" name=\"[^\"]*grdXLBJDMX\\$chk\" value=\"1\"");
            Assert.True(tick.Success, "单表价 shows no tick box");
            prices.Body = prices.Body.Replace(tick.Value, tick.Value + " checked=\"checked\"");
            prices = site.PostBack(prices, "ctl00$MasterLargeToolbar$btnPLTJ", "menu:JZ01");
            Assert.Contains("p.PLSZAll=N", Opened(prices));
            // The dialog hands back factor|value and the owner's refresh runs the adjustment.
            SiteFixture.Response done = site.PostBack(Typed(prices, "txtPLSZYZList", "JZ01|10"), "ctl00$MasterLargeToolbar$btnRefresh2");
            Assert.DoesNotContain("批量调价失败", done.Body);
            // 材料损耗 10% on line 2 alone: its 表价 100 becomes 110, line 1 keeps 100.
            Assert.Equal("1:0.00:100.00|2:10.00:110.00", Scalar("select string_agg(cast(XLXSBJDMX_XH as int)||':'||round(XLXSBJDJJYZ_YZZ01,2)||':'||round(XLXSBJDMX_JGBBJ,2), '|' order by XLXSBJDMX_XH)"
                + " from XLXSBJDMX join XLXSBJDJJYZ on XLXSBJDJJYZ_BJDID=XLXSBJDMX_BJDID and XLXSBJDJJYZ_XH=XLXSBJDMX_XH where XLXSBJDMX_BJDID='TKBJD0001'"));
        }
    }
}
