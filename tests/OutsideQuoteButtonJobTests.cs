// The replacement schemes the Excel import of outside quotes applies (XLWBBJDANXX), kept through
// their list XLBJD_WBBJDANXXList (p.ANLX=01: the model schemes) and its card XLBJD_WBBJDANXXInfo;
// the spec replacements' list XLBJD_WBBJDMX_GGZZTHList.
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class OutsideQuoteButtonJobTests
    {
        private readonly SiteFixture site;

        public OutsideQuoteButtonJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void SchemeIsAddedAndItsKeyChangedFromTheList()
        {
            const string clear = "delete from XLWBBJDANXX where XLWBBJDANXX_ANLX = '01'";
            const string rows = "select string_agg(XLWBBJDANXX_ANLX||'|'||trim(XLWBBJDANXX_ANXX)||'|'||XLWBBJDANXX_XSSX, ',') from XLWBBJDANXX where XLWBBJDANXX_ANLX = '01'";
            Scalar(clear);
            try
            {
                // 新增 hands the list's type to the card (FromANLX); the scheme is one of that type's rules.
                SiteFixture.Response card = site.PostBack(site.Get("XLBJD_WBBJDANXXList.aspx?p.ANLX=01"), "ctl00$btnStdNew");
                Assert.Contains("N-替换为NH-", card.Body);
                card = site.PostBack(Typed(Typed(card, "cbxANXX", "G"), "txtXSSX", "7"), "ctl00$btnStdSave");
                Assert.Contains("保存成功", Messages(card));
                Assert.Equal("01|G|7", Scalar(rows));

                // 修改 of the listed row changes its scheme, the key: the row is updated, not added.
                SiteFixture.Response list = Typed(site.Get("XLBJD_WBBJDANXXList.aspx?p.ANLX=01"), "__LISTSEL", "0");
                card = site.PostBack(Typed(site.PostBack(list, "ctl00$btnStdEdit"), "cbxANXX", "0"), "ctl00$btnStdSave");
                Assert.Contains("保存成功", Messages(card));
                Assert.Equal("01|0|7", Scalar(rows));
            }
            finally { Scalar(clear); }
        }

        [Fact]
        public void SpecReplacementListDrawsItsRows()
        {
            // The list's tick column is bound in each row (as XLBJD_WBBJDANXXList's).
            Scalar("insert into xlxsbjdxthdzqd (xlxsbjdxthdzqd_xh, xlxsbjdxthdzqd_thlx, xlxsbjdxthdzqd_thqggzf, xlxsbjdxthdzqd_thhggzf) values ('901', 'GGZZTH', 'OQB-3x', 'OQB-3X')");
            try { Assert.Contains("OQB-3X", site.Get("XLBJD_WBBJDMX_GGZZTHList.aspx").Body); }
            finally { Scalar("delete from xlxsbjdxthdzqd where xlxsbjdxthdzqd_xh = '901'"); }
        }
    }
}
