// Cards whose markup gives a control the name its entity maps it by (CtrlName), so what is typed is
// saved (tests/data/markupmap.sql).
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class MarkupMapJobTests
    {
        private readonly SiteFixture site;

        public MarkupMapJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void UnsuitableProductUseSavesItsUseRemarkAndTimeAndChangesItsUse()
        {
            SiteFixture.Response card = site.Get("TZYZBJE_BSY1Info.aspx?_action=ADD&UMID=100860086");
            card = site.PostBack(Typed(Typed(card, "ProductUseCombo", "MK01"), "RemarkBox", "不报价"), "ctl00$btnStdSave");
            Assert.Contains("保存成功", Messages(card));
            // The saved card, its use changed: the row is found by the use it was saved with.
            site.PostBack(Typed(card, "ProductUseCombo", "MK02"), "ctl00$btnStdSave");
            Assert.Equal("MK02|不报价|ADMIN|true", Scalar("select string_agg(rtrim(XLXSBJDYZZEBSY1_CPYT)||'|'||XLXSBJDYZZEBSY1_BZ||'|'||XLXSBJDYZZEBSY1_WHRID||'|'||(XLXSBJDYZZEBSY1_WHSJ is not null), ',')"
                + " from XLXSBJDYZZEBSY1 where XLXSBJDYZZEBSY1_CPYT in ('MK01','MK02',' ','')"));
        }

        [Fact]
        public void ModelReplaceRuleSavesItsModelsUnderTheNextSerial()
        {
            string next = Scalar("select coalesce(max(XLXSBJDXTHDZQD_XH::int),0)+1 from XLXSBJDXTHDZQD where XLXSBJDXTHDZQD_THLX='XHZZTH'");
            SiteFixture.Response card = site.Get("XLBJD_WBBJDMX_XHZZTHInfo.aspx?_action=ADD&UMID=100860043");
            site.PostBack(Typed(Typed(card, "txtBeforeModel", "^MKYJV$"), "txtAfterModel", "MKYJV-0.6/1"), "ctl00$btnStdSave");
            Assert.Equal(next + "|MKYJV-0.6/1|true", Scalar("select rtrim(XLXSBJDXTHDZQD_XH)||'|'||XLXSBJDXTHDZQD_THHGGZF||'|'||(XLXSBJDXTHDZQD_WHSJ is not null)"
                + " from XLXSBJDXTHDZQD where XLXSBJDXTHDZQD_THLX='XHZZTH' and XLXSBJDXTHDZQD_THQGGZF='^MKYJV$'"));
        }
    }
}
