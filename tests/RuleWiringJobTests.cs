// Jobs of the adjustment factor pages whose markup joins a control to its handler, as a user does them
// through the site (tests/data/rulewiring.sql records): on the query pages of 按型号电压主芯截面范围报价数量区间调报价
// and 按型号规格电压调表价, a material-usage order number and 依材料清单查询未设置型号+电压 exclude each
// other as either changes; on 按材料重量每吨加价调表价, 同步数据 copies the table's rows into the
// quotation factor table of kind A, through the factor choice when two factors are of kind A.
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class RuleWiringJobTests
    {
        private readonly SiteFixture site;

        public RuleWiringJobTests(SiteFixture site) { this.site = site; }

        private static string Input(SiteFixture.Response page, string name)
        {
            return Regex.Match(page.Body, "<input[^>]*name=\"[^\"]*\\$" + name + "\"[^>]*>").Value;
        }

        [Fact]
        public void OrderNumberAndUnsetRecordsExcludeEachOther()
        {
            foreach (string query in new[] { "TZYZBJEQuery.aspx?UMID=100860086", "TZYZJJ9Query.aspx?UMID=100860160" })
            {
                // An order number entered clears and locks the tick box.
                SiteFixture.Response ticked = site.PostBack(Typed(site.Get(query), "chkYCLQDCXWSZ", "on"), "ctl00$MasterCenter$chkYCLQDCXWSZ");
                SiteFixture.Response typed = site.PostBack(Typed(ticked, "txtCLYLZDDH", "RWSQ0001"), "ctl00$MasterCenter$txtCLYLZDDH");
                Assert.Contains("value=\"RWSQ0001\"", Input(typed, "txtCLYLZDDH"));
                Assert.Contains("disabled", Input(typed, "chkYCLQDCXWSZ"));
                Assert.DoesNotContain("checked", Input(typed, "chkYCLQDCXWSZ"));
                // The order number cleared unlocks it; ticking it empties a number entered since.
                SiteFixture.Response cleared = site.PostBack(Typed(typed, "txtCLYLZDDH", ""), "ctl00$MasterCenter$txtCLYLZDDH");
                Assert.DoesNotContain("disabled", Input(cleared, "chkYCLQDCXWSZ"));
                SiteFixture.Response unset = site.PostBack(Typed(Typed(cleared, "txtCLYLZDDH", "RWSQ0002"), "chkYCLQDCXWSZ", "on"), "ctl00$MasterCenter$chkYCLQDCXWSZ");
                Assert.Contains("checked", Input(unset, "chkYCLQDCXWSZ"));
                Assert.DoesNotContain("RWSQ0002", Input(unset, "txtCLYLZDDH"));
            }
        }

        [Fact]
        public void SyncDataCopiesTheWeightSurchargeIntoTheQuotationFactor()
        {
            // The kind A factor's own rows (BJ11 of A0000001) are set aside while the sync replaces them.
            Scalar("update XLXSBJDYZZA set XLXSBJDYZZA_YZID = 'RWKEEP' where XLXSBJDYZZA_JGBID = 'A0000001' and XLXSBJDYZZA_YZID = 'BJ11'");
            try
            {
                SiteFixture.Response list = site.Get("TZYZJJ8List.aspx?p.JGBID=80000001&p.TJYZID=JZ02&UMID=100860096");
                string yes = list.Body.Replace("</form>", "<input type=\"hidden\" name=\"__CONFIRM_IsQD\" value=\"Y\"></form>");
                SiteFixture.Response done = site.PostBack(new SiteFixture.Response { Status = list.Status, Url = list.Url, Body = yes }, "ctl00$MasterLargeToolbar$btnTBSJ");
                Assert.Contains("同步成功", Messages(done));
                Assert.Equal("RW-YJV 3×50 GB 0.6/1kV:260,RW-YJV 3×70 GB 0.6/1kV:320", Scalar("select string_agg(XLXSBJDYZZA_XLXHID||' '||XLXSBJDYZZA_XLGGID||' '||XLXSBJDYZZA_XLBZID||' '||XLXSBJDYZZA_DYDJID||':'||XLXSBJDYZZA_YZZ::float8, ','"
                    + " order by XLXSBJDYZZA_XLGGID) from XLXSBJDYZZA where XLXSBJDYZZA_JGBID = 'A0000001' and XLXSBJDYZZA_YZID = 'BJ11'"));
            }
            finally
            {
                Scalar("delete from XLXSBJDYZZA where XLXSBJDYZZA_JGBID = 'A0000001' and XLXSBJDYZZA_YZID = 'BJ11';"
                    + " update XLXSBJDYZZA set XLXSBJDYZZA_YZID = 'BJ11' where XLXSBJDYZZA_JGBID = 'A0000001' and XLXSBJDYZZA_YZID = 'RWKEEP'");
            }
        }

        [Fact]
        public void SyncDataIsOfferedOnlyForASingleFactor()
        {
            // Opened as the menu opens it (no factor) or for two factors, the list offers no 同步数据: it would empty BJ11.
            foreach (string url in new[] { "TZYZJJ8List.aspx?UMID=100860096", "TZYZJJ8List.aspx?p.JGBID=80000001&p.TJYZID=RW08,JZ02&UMID=100860096" })
            {
                SiteFixture.Response list = site.Get(url);
                Assert.Contains("ImportButton", list.Body);
                Assert.DoesNotContain("btnTBSJ", list.Body);
            }
        }

        [Fact]
        public void SyncDataIntoAChosenQuotationFactorCopiesTheWeightSurcharge()
        {
            // With a second quote factor of kind A (RWA2 beside BJ11), 同步数据 opens the factor choice; RWA2 is chosen and confirmed.
            Scalar("update XLXSTZYZ set XLXSTZYZ_TJYS = 'A' where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_YZID = 'RWA2'");
            try
            {
                string url = Opened(site.PostBack(site.Get("TZYZJJ8List.aspx?p.JGBID=80000001&p.TJYZID=JZ02&UMID=100860096"), "ctl00$MasterLargeToolbar$btnTBSJ"));
                SiteFixture.Response dialog = Typed(site.Get(url), "cbxYZID", "RWA2");
                dialog.Body = dialog.Body.Replace("</form>", "<input type=\"hidden\" name=\"__CONFIRM_IsQD\" value=\"Y\"></form>");
                Assert.Contains("同步成功", Messages(site.PostBack(dialog, "ctl00$MasterLargeToolbar$btnQD")));
                Assert.Equal("RW-YJV 3×50 GB 0.6/1kV:260,RW-YJV 3×70 GB 0.6/1kV:320", Scalar("select string_agg(XLXSBJDYZZA_XLXHID||' '||XLXSBJDYZZA_XLGGID||' '||XLXSBJDYZZA_XLBZID||' '||XLXSBJDYZZA_DYDJID||':'||XLXSBJDYZZA_YZZ::float8, ','"
                    + " order by XLXSBJDYZZA_XLGGID) from XLXSBJDYZZA where XLXSBJDYZZA_JGBID = 'A0000001' and XLXSBJDYZZA_YZID = 'RWA2'"));
            }
            finally
            {
                Scalar("update XLXSTZYZ set XLXSTZYZ_TJYS = ' ' where XLXSTZYZ_MXBH = 'BJD' and XLXSTZYZ_YZID = 'RWA2';"
                    + " delete from XLXSBJDYZZA where XLXSBJDYZZA_JGBID = 'A0000001' and XLXSBJDYZZA_YZID = 'RWA2'");
            }
        }

        [Fact]
        public void FactorValueSyncInARequestGivesItsLinesTheValueOfTheirModelAndSpec()
        {
            Scalar("delete from XLXSJGBYZZ8 where XLXSJGBYZZ8_XLXHID = 'RW-YJV' and XLXSJGBYZZ8_DYDJID = '8.7/15kV'");
            // Inside usage request RWSQ01 the list offers its 批量设置 ▸ 同步因子值; the user confirms.
            SiteFixture.Response list = site.Get("TZYZJJ8List.aspx?p.JGBID=80000001&p.TJYZID=RW08&p.SQDH=RWSQ01&UMID=100860096");
            string yes = list.Body.Replace("</form>", "<input type=\"hidden\" name=\"__CONFIRM_IsQD\" value=\"Y\"></form>");
            SiteFixture.Response done = site.PostBack(new SiteFixture.Response { Status = list.Status, Url = list.Url, Body = yes }, "ctl00$MasterLargeToolbar$BatchSetOtherButton", "menu:1");
            Assert.Contains("同步完成", Messages(done));
            Assert.Equal("320", Scalar("select XLXSJGBYZZ8_YZZ::float8 from XLXSJGBYZZ8 where XLXSJGBYZZ8_JGBID = '80000001' and XLXSJGBYZZ8_YZID = 'RW08'"
                + " and XLXSJGBYZZ8_XLXHID = 'RW-YJV' and XLXSJGBYZZ8_XLGGID = '3×70' and XLXSJGBYZZ8_DYDJID = '8.7/15kV'"));
        }
    }
}
