// New records made on their cards as a new user makes them: the card offers its own choices, the lists find the record.
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class NewRecordJobTests
    {
        private readonly SiteFixture site;

        public NewRecordJobTests(SiteFixture site) { this.site = site; }

        // 线缆销售报价附加信息 (100860082): 新增 opens the card with 数据类型 on 数值型 among its four types
        // (the combo read before its items are there no longer gains an item "A"); the field saves as type A.
        [Fact]
        public void NewExtraFieldCardOffersItsFourTypesAndSavesNumeric()
        {
            const string clear = "delete from XLXSBJKZXXSZ where XLXSBJKZXXSZ_MC = '新用户附加'";
            Scalar(clear);
            try
            {
                SiteFixture.Response card = site.PostBack(site.Get("XSYBJSQFJXXList.aspx"), "ctl00$btnStdNew");
                string types = Regex.Match(card.Body, "<select[^>]*cbxSJLX.*?</select>", RegexOptions.Singleline).Value;
                Assert.Equal(4, Regex.Matches(types, "<option").Count);
                Assert.Contains("selected=\"selected\" value=\"A\">数值型<", types);
                Assert.Contains("保存成功", Messages(site.PostBack(Typed(card, "txtKZXXMC", "新用户附加"), "ctl00$btnStdSave")));
                Assert.Equal("A", Scalar("select XLXSBJKZXXSZ_SJLX from XLXSBJKZXXSZ where XLXSBJKZXXSZ_MC = '新用户附加'"));
            }
            finally { Scalar(clear); }
        }

        // 线缆销售报价查询 (100860069) lists the submitted quotes (提交标识 Y): a quote saved new on its card is
        // submitted (the column's default), so the query of its category lists it without 多次报价查询所有.
        [Fact]
        public void NewlySavedQuoteIsListedByTheQuoteQuery()
        {
            const string clear = "delete from XLXSBJD where XLXSBJD_KH = '查询新建客户'";
            Scalar(clear);
            try
            {
                SiteFixture.Response card = site.PostBack(site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=QBBJD0002&_action=View&UMID=100860000"), "ctl00$btnStdNew");
                Assert.Contains("保存成功", Messages(site.PostBack(Typed(card, "ctl00$MasterCenter$txtCustomer", "查询新建客户"), "ctl00$btnStdSave")));
                SiteFixture.Response form = site.PostBack(site.Get("XLXSBJCXList.aspx"), "ctl00$btnStdQuery");
                Assert.Contains("查询新建客户", site.PostBack(Typed(form, "BidCategoryBox", "QT01"), "ctl00$btnStdQuery").Body);
            }
            finally { Scalar(clear); }
        }

        // 付款说明信息类助手 (the quote card's 付款说明): a note made by the helper's 新增 is saved under the
        // helper's field code FKSM, which the note's card set before its new record was shown.
        [Fact]
        public void PaymentNoteMadeInItsHelperIsSavedUnderItsFieldCode()
        {
            const string clear = "delete from XLXSBJSM where XLXSBJSM_SMNR = '新用户付款说明'";
            Scalar(clear);
            try
            {
                SiteFixture.Response card = site.PostBack(site.Get("XLBJD_MsgDefList.aspx?p.XLXSBJSM_ZDM=FKSM&_action=None&UMID=100860000"), "ctl00$btnStdNew");
                Assert.Contains("p.ZDMFromList=FKSM", card.Url);
                Assert.Contains("保存成功", Messages(site.PostBack(Typed(card, "ContentTextBox", "新用户付款说明"), "ctl00$btnStdSave")));
                Assert.Equal("FKSM", Scalar("select XLXSBJSM_ZDM from XLXSBJSM where XLXSBJSM_SMNR = '新用户付款说明'"));
            }
            finally { Scalar(clear); }
        }
    }
}
