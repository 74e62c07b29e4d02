// Price table factor values saved on their rule cards, one record a factor.
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class PriceFactorValueJobTests
    {
        private readonly SiteFixture site;

        public PriceFactorValueJobTests(SiteFixture site) { this.site = site; }

        /// <summary>按型号电压芯线结构主芯截面范围调表价 (TZYZJJ4List): a price table with two factors of its
        /// rule keeps a row's value of each factor, one record a factor.</summary>
        [Fact]
        public void Rule4RowOfATableWithTwoFactorsKeepsBothValues()
        {
            const string clear = "delete from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID = '40000001' and XLXSJGBYZZ4_XLXHID = 'SW-YJV'";
            const string factor = "update XLXSTZYZ set XLXSTZYZ_TJYS = '{0}', XLXSTZYZ_JGBID = '{1}' where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_YZID = 'JZ10'";
            Scalar(clear + "; " + string.Format(factor, "4", "40000001"));
            try
            {
                SiteFixture.Response list = site.Get("TZYZJJ4List.aspx?p.JGBID=40000001&_action=None&UMID=100860047");
                SiteFixture.Response card = site.Get(WebUtility.HtmlDecode(Regex.Match(list.Body, "__LISTNEWURL\" value=\"([^\"]*)\"").Groups[1].Value));
                card = Typed(Typed(Typed(Typed(card, "cbxXLXHID", "SW-YJV"), "cbxDYDJID", "0.6/1kV"), "txtXXJGID", "3+1"), "txtZXJMSX", "95");
                SiteFixture.Response saved = site.PostBack(Typed(Typed(card, "txtTJYZ4", "2"), "txtTJYZ10", "3"), "ctl00$btnStdSave");
                Assert.Contains("保存成功", Messages(saved));
                Assert.Equal("JZ04:2,JZ10:3", Scalar("select string_agg(XLXSJGBYZZ4_YZID||':'||XLXSJGBYZZ4_YZZ::float8, ',' order by XLXSJGBYZZ4_YZID)"
                    + " from XLXSJGBYZZ4 where XLXSJGBYZZ4_JGBID = '40000001' and XLXSJGBYZZ4_XLXHID = 'SW-YJV'"));
            }
            finally { Scalar(clear + "; " + string.Format(factor, "1", "10000001")); }
        }

        /// <summary>按型号电压主芯截面范围报价数量区间调报价 (TZYZBJEInfo): a zone saved with no voltage level keeps its
        /// factor rows under the range it is edited to, not under both ranges.</summary>
        [Fact]
        public void RuleEZoneWithNoVoltageMovesToItsEditedRange()
        {
            const string rows = "select string_agg(XLXSBJDYZZE_ZXJMSX::float8||':'||XLXSBJDYZZE_YZZ::float8, ',') from XLXSBJDYZZE where XLXSBJDYZZE_JGBID = 'E0000001' and XLXSBJDYZZE_DYDJID = ' '";
            Scalar("insert into XLXSBJDYZZE (XLXSBJDYZZE_JGBID, XLXSBJDYZZE_XLXHID, XLXSBJDYZZE_DYDJID, XLXSBJDYZZE_ZXJMSX, XLXSBJDYZZE_ZXJMXX, XLXSBJDYZZE_BJSLSX, XLXSBJDYZZE_BJSLXX, XLXSBJDYZZE_YZID, XLXSBJDYZZE_YZZ)"
                + " values ('E0000001', 'TZB-YJV', ' ', 95, 10, 100, 0, 'BJ15', 1)");
            try
            {
                SiteFixture.Response card = site.Get("TZYZBJEInfo.aspx?p.XLXSBJDYZZE_JGBID=E0000001&p.XLXSBJDYZZE_XLXHID=TZB-YJV&p.XLXSBJDYZZE_DYDJID=&p.XLXSBJDYZZE_ZXJMSX=95"
                    + "&p.XLXSBJDYZZE_ZXJMXX=10&p.XLXSBJDYZZE_BJSLSX=100&p.XLXSBJDYZZE_BJSLXX=0&p.XLXSBJDYZZE_YZID=BJ15&p.TJYZList=BJ15%7c%e8%a7%84%e5%88%99E&p.FirstYZID=BJ15&_action=Edit&UMID=100860086");
                Assert.Contains("保存成功", Messages(site.PostBack(Typed(Typed(card, "txtZXJMSX", "120"), "txtTJYZ15", "7"), "ctl00$btnStdSave")));
                Assert.Equal("120:7", Scalar(rows));
            }
            finally { Scalar("delete from XLXSBJDYZZE where XLXSBJDYZZE_JGBID = 'E0000001' and XLXSBJDYZZE_DYDJID = ' '"); }
        }

        /// <summary>价格表 批量设置 (XLJGB_PLSZList from the price table's lines): the ticked factors' values go to the lines
        /// of the model chosen in its range card (XLJGB_PLSZXHInfo), whose answer the list takes back, and those
        /// lines are repriced.</summary>
        [Fact]
        public void BatchFactorValuesOfTheChosenModelRepriceItsLines()
        {
            // The list offers the factors set on the table itself (no rule): JZ01 and JZ07 of table PZJGB001 here.
            const string factors = "update XLXSTZYZ set XLXSTZYZ_TJYS = case XLXSTZYZ_YZID when 'JZ01' then '{0}' else '{1}' end where XLXSTZYZ_MXBH = 'JZJ' and XLXSTZYZ_YZID in ('JZ01', 'JZ07')";
            Scalar(string.Format(factors, " ", " "));
            try
            {
                SiteFixture.Response list = site.Get(Opened(site.PostBack(site.Get("XLJGB_JGBMXList.aspx?p.JGBID=PZJGB001&p.MXBH=JGB&UMID=100860001"), "ctl00$MasterLargeToolbar$btnPLSZ")));
                foreach (Match tick in Regex.Matches(list.Body, "<input type=\"checkbox\" name=\"[^\"]*FactorGrid\\$chk\" value=\"[01]\""))
                    list.Body = list.Body.Replace(tick.Value, tick.Value + " checked=\"checked\"");
                // JZ01 (加价) 50 yuan and JZ07 (加点) 20 %, then 确定 opens the range card: model PZ-YJV, any voltage.
                list = site.PostBack(Typed(Typed(list, "FactorGrid$v0_3", "50"), "FactorGrid$v1_3", "20"), "ctl00$btnStdOK");
                SiteFixture.Response range = site.Get(Opened(list));
                Assert.Contains("getElementById('ctl00_MasterCenter_ConfirmStatusHiddenField');if(c){c.value='Y'", site.PostBack(Typed(range, "cbxXLXHID", "PZ-YJV"), "ctl00$MasterLargeToolbar$btnQD").Body);
                site.PostBack(Typed(Typed(list, "XlxHiddenField", "PZ-YJV"), "ConfirmStatusHiddenField", "Y"), "ctl00$MasterLargeToolbar$btnRefresh");
                // JZ01 is added first (C1, to 5 places up), then JZ02 10 % and JZ07 20 %: (1000 + 50) × 1.1 × 1.2 = 1386 a Km,
                // (1 + 0.001 × 50) × 1.32 = 1.386 a metre; PZ-VV keeps its values and prices.
                Assert.Equal("1:50.00:20.00:1386.00:1557.60:1.3860:1.5576|2:50.00:20.00:2706.00:3049.20:2.7060:3.0492|3:0.00:0.00:550.00:621.50:0.5500:0.6215",
                    Scalar("select string_agg(cast(XLXSJGBMX_XH as int)||':'||round(XLXSJGBYZZ0_YZZ01,2)||':'||round(XLXSJGBYZZ0_YZZ07,2)||':'||round(XLXSJGBMX_WSBJ,2)||':'||round(XLXSJGBMX_HSBJ,2)"
                    + "||':'||XLXSJGBMX_WSBJM||':'||XLXSJGBMX_HSBJM, '|' order by XLXSJGBMX_XH) from XLXSJGBMX join XLXSJGBYZZ0 on XLXSJGBYZZ0_JGBID=XLXSJGBMX_JGBID and XLXSJGBYZZ0_XH=XLXSJGBMX_XH"
                    + " where XLXSJGBMX_JGBID='PZJGB001'"));
            }
            finally { Scalar(string.Format(factors, "1", "9")); }
        }

        /// <summary>批量设置 of TZYZJJ4List (TZYZJJ4_PLSZInfo) in overwrite mode writes the model's value also while the
        /// rule's factor table holds no row at all.</summary>
        [Fact]
        public void Rule4BatchOverwriteSavesIntoAnEmptyFactorTable()
        {
            Scalar("create table zt_yzz4 as select * from XLXSJGBYZZ4; delete from XLXSJGBYZZ4");
            try
            {
                SiteFixture.Response page = site.Get("TZYZJJ4_PLSZInfo.aspx?p.XLXSJGBYZZ4_JGBID=40000001&p.TJYZList=JZ04&_action=Add&UMID=100860047");
                page = Typed(Typed(Typed(Typed(page, "txtXLXH", "SW-YJV"), "txtZXJMSX", "95"), "txtYZZ", "2"), "chkSFFG", "on");
                Assert.Contains("批量设置成功", Messages(site.PostBack(page, "ctl00$MasterLargeToolbar$btnOK")));
                Assert.Equal("SW-YJV:JZ04:2", Scalar("select string_agg(XLXSJGBYZZ4_XLXHID||':'||XLXSJGBYZZ4_YZID||':'||XLXSJGBYZZ4_YZZ::float8, ',') from XLXSJGBYZZ4"));
            }
            finally { Scalar("delete from XLXSJGBYZZ4; insert into XLXSJGBYZZ4 select * from zt_yzz4; drop table zt_yzz4"); }
        }
    }
}
