// Jobs that count on the stand-in's cards and dialogs: a factor's rule changed on its card makes a
// table of the new kind, a new rule-3 record keeps the model chosen, closing a dialog list by its
// window refreshes the list that opened it, an import's earlier message is not shown again, the
// mail card and its reply card post a mail's HTML back from their HTML editors, and the price
// catalogue card refuses 新增 on a JGD table and 修改, 保存 and 删除 on the table 00000000.
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class CardControlJobTests
    {
        private readonly SiteFixture site;

        public CardControlJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void FactorRuleChangedOnItsCardGetsATableOfTheNewKind()
        {
            // BJ17 (rule G, tests/data/tzyzbj.sql) goes to rule H while there is no table of rule H.
            string factor = Scalar("select row_to_json(x) from xlxstzyz x where xlxstzyz_mxbh='BJD' and xlxstzyz_yzid='BJ17'");
            string table = Scalar("select row_to_json(x) from xlxsjgb x where xlxsjgb_jgbid='H0000001' and xlxsjgb_mxbh='BJD'");
            Scalar("delete from xlxsjgb where xlxsjgb_jgbid='H0000001' and xlxsjgb_mxbh='BJD'");
            try
            {
                SiteFixture.Response card = site.Get("TZYZBJInfo.aspx?p.XLXSTZYZ_MXBH=BJD&p.XLXSTZYZ_YZID=BJ17&UMID=100860005&_action=Edit");
                card = site.PostBack(Typed(card, "cbxTJYS", "H"), "ctl00$MasterCenter$cbxTJYS");
                Assert.Contains("保存成功", Messages(site.PostBack(card, "ctl00$btnStdSave")));
                Assert.Equal("H|H0000001|H", Scalar("select xlxstzyz_tjys||'|'||xlxstzyz_jgbid||'|'||(select xlxsjgb_tjys from xlxsjgb where xlxsjgb_jgbid=xlxstzyz_jgbid and xlxsjgb_mxbh='BJD')"
                    + " from xlxstzyz where xlxstzyz_mxbh='BJD' and xlxstzyz_yzid='BJ17'"));
            }
            finally
            {
                Scalar("delete from xlxstzyz where xlxstzyz_mxbh='BJD' and xlxstzyz_yzid='BJ17'; insert into xlxstzyz select * from json_populate_record(null::xlxstzyz, '" + factor.Replace("'", "''") + "');"
                    + " delete from xlxsjgb where xlxsjgb_jgbid='H0000001' and xlxsjgb_mxbh='BJD'; insert into xlxsjgb select * from json_populate_record(null::xlxsjgb, '" + table.Replace("'", "''") + "')");
            }
        }

        [Fact]
        public void NewRuleThreeRecordKeepsItsModel()
        {
            // The card lists the models of the conductor material it shows first (TCU).
            SiteFixture.Response card = site.Get("TZYZJJ3Info.aspx?p.XLXSJGBYZZ3_JGBID=30000001&p.TJYZList=JZ03|测试&_action=Add&UMID=100860026");
            card = Typed(Typed(Typed(card, "ModelComboBox", "CC-YJV"), "CoreSectionBox", "150"), "PriceAdjustBox3", "2.5");
            try
            {
                Assert.Contains("保存成功", Messages(site.PostBack(card, "ctl00$btnStdSave")));
                Assert.Equal("TCU|CC-YJV|2.5000", Scalar("select xlxsjgbyzz3_dtclid||'|'||xlxsjgbyzz3_xlxhid||'|'||xlxsjgbyzz3_yzz from xlxsjgbyzz3"
                    + " where xlxsjgbyzz3_jgbid='30000001' and xlxsjgbyzz3_zxjm=150 and xlxsjgbyzz3_yzid='JZ03'"));
            }
            finally { Scalar("delete from xlxsjgbyzz3 where xlxsjgbyzz3_jgbid='30000001' and xlxsjgbyzz3_zxjm=150"); }
        }

        [Fact]
        public void ClosingTheBandDialogRefreshesTheFreightList()
        {
            SiteFixture.Response opened = site.PostBack(site.Get("BJYFList.aspx?UMID=100860071"), "ctl00$MasterLargeToolbar$btnYFJZQJ");
            SiteFixture.Response card = site.Get(Opened(opened).Replace("BJYFJZQJList.aspx?", "BJYFJZQJInfo.aspx?").Replace("_action=None", "_action=Add"));
            // Room above the open-ended band T2 (tests/data/opened.sql) for the new one.
            Scalar("update xlxsbjyfjzqj set xlxsbjyfjzqj_yfjzsx = 10 where xlxsbjyfjzqj_yfjzqh = 'T2'");
            try
            {
                card = Typed(Typed(Typed(Typed(card, "ZoneCodeBox", "CC1"), "ZoneNameBox", "关窗区间"), "MinWeightBox", "10"), "MaxWeightBox", "20");
                Assert.Contains("保存成功", Messages(site.PostBack(card, "ctl00$btnStdSave")));
                // The dialog has no close of its own: closing its window clicks the button the list opened it with.
                string button = Regex.Match(opened.Body, "w\\.closed\\).*?getElementById\\('([^']*)'\\)").Groups[1].Value;
                Assert.Matches("txtYFJZQHList\"[^>]*value=\"[^\"]*CC1", site.PostBack(opened, button.Replace('_', '$')).Body);
            }
            finally { Scalar("delete from xlxsbjyfjzqj where xlxsbjyfjzqj_yfjzqh = 'CC1'; update xlxsbjyfjzqj set xlxsbjyfjzqj_yfjzsx = 0 where xlxsbjyfjzqj_yfjzqh = 'T2'"); }
        }

        [Fact]
        public void PictureImportDoesNotShowTheEarlierMessageAgain()
        {
            const string clear = "delete from XLWBBJDML where XLWBBJDML_BJDID = 'CCBJD00001'";
            Scalar(clear);
            try
            {
                SiteFixture.Response empty = site.PostBack(site.Get("XLBJD_WBPICDRInfo.aspx?p.BJDID=CCBJD00001&UMID=100860053"), "ctl00$MasterLargeToolbar$ConfirmButton");
                SiteFixture.Response done = site.PostBack(empty, "ctl00$MasterLargeToolbar$ConfirmButton", "", "ctl00$MasterCenter$fupdPost", "quote.png", new byte[] { 0x89, 0x50, 0x4E, 0x47 });
                Assert.Contains("导入成功", Messages(done));
                Assert.Equal("1", Scalar("select count(*) from XLWBBJDML where XLWBBJDML_BJDID = 'CCBJD00001'"));
                // Opened in place the import goes back, to the answer of the 确定 without a file: its message is not shown then.
                Assert.Contains("history.back()", done.Body);
                Assert.Contains("if((performance.getEntriesByType('navigation')[0]||{}).type!='back_forward')alert('请选择需要导入的图片！')", Messages(empty));
            }
            finally { Scalar(clear); }
        }

        [Fact]
        public void MailCardsPostTheMailsHtmlBack()
        {
            // The mail of tests/data/mailpost.sql quoted in the mail card's 沟通过程 (txtGTGC) and in the 沟通内容
            // (txtGTNR) of its reply, which is sent as it comes back.
            foreach (string[] c in new[] { new[] { "CLYLZDSQ_MAILInfo.aspx?p.AFID=65040001", "txtGTGC" }, new[] { "CLYL_YJGTInfo.aspx?p.MailInfo=Y&p.AFID=65040001&_action=Add", "txtGTNR" } })
            {
                Func<SiteFixture.Response, string> editor = page => WebUtility.HtmlDecode(Regex.Match(page.Body,
                    "<textarea[^>]*id=\"ctl00_MasterCenter_" + c[1] + "\"[^>]*>\\r?\\n?(.*?)</textarea>", RegexOptions.Singleline).Groups[1].Value);
                SiteFixture.Response card = site.Get(c[0]);
                Assert.Contains("<div style='padding:0px'><br><p>请核对 <b>铜</b> 用量</p></div>", editor(card));
                SiteFixture.Response posted = site.PostBack(card, "");
                Assert.True(posted.Status == 200, posted.Status + " " + Regex.Match(posted.Body, "[\\w.]+Exception").Value);
                Assert.Equal(editor(card), editor(posted));
            }
        }

        [Fact]
        public void PriceCatalogueCardRefusesJgdAndTheZeroTable()
        {
            // The tables of tests/data/pricerefusal.sql, opened as their list's 查看 and 修改 open them.
            SiteFixture.Response jgd = site.Get("JGBMLInfo.aspx?p.XLXSJGB_MXBH=JGD&p.XLXSJGB_JGBID=PRJGD001&_action=View&UMID=100860018");
            Assert.Contains("当前记录不允许新增", Messages(site.PostBack(jgd, "ctl00$btnStdNew")));
            // Opened to edit, 00000000 shows as viewed: no 保存, its inputs (the page enables 计算保留方式 to edit) disabled.
            SiteFixture.Response zero = site.Get("JGBMLInfo.aspx?p.XLXSJGB_MXBH=JGE&p.XLXSJGB_JGBID=00000000&_action=Edit&UMID=100860018");
            Assert.DoesNotContain("ctl00_btnStdSave", zero.Body);
            Assert.Contains("disabled", Regex.Match(zero.Body, "<select[^>]*\\$cbxJSBLFS\"[^>]*>").Value);
            Assert.Contains("当前记录不允许删除", Messages(site.PostBack(zero, "ctl00$btnStdDelete")));
            Assert.Equal("1", Scalar("select count(*) from xlxsjgb where xlxsjgb_jgbid = '00000000' and xlxsjgb_mxbh = 'JGE'"));
        }
    }
}
