// Cards whose markup gives a control the name its entity maps it by (CtrlName), so what is typed is
// saved (tests/data/markupmap.sql), and pages that caption their fields as the program names them.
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
            SiteFixture.Response card = site.Get("TZYZBJE_BSY1Info.aspx?_action=Add&UMID=100860086");
            // The new card is typed and saved in one postback; the page it returns is the saved
            // card used for the second save.
            card = site.PostBack(Typed(Typed(card, "ProductUseCombo", "MK01"), "RemarkBox", "不报价"), "ctl00$btnStdSave");
            Assert.Contains("保存成功", Messages(card));
            // The saved card, its use changed: the row is found by the use it was saved with.
            site.PostBack(Typed(card, "ProductUseCombo", "MK02"), "ctl00$btnStdSave");
            // The filter also takes a blank or empty use, so a second row saved without its use
            // would join the aggregate and break the single expected value; the last part reads
            // true once a time is stored.
            Assert.Equal("MK02|不报价|ADMIN|true", Scalar("select string_agg(rtrim(XLXSBJDYZZEBSY1_CPYT)||'|'||XLXSBJDYZZEBSY1_BZ||'|'||XLXSBJDYZZEBSY1_WHRID||'|'||(XLXSBJDYZZEBSY1_WHSJ is not null), ',')"
                + " from XLXSBJDYZZEBSY1 where XLXSBJDYZZEBSY1_CPYT in ('MK01','MK02',' ','')"));
        }

        [Fact]
        public void ModelReplaceRuleSavesItsModelsUnderTheNextSerial()
        {
            // The expected serial is the highest existing one plus one, or 1 when there are none:
            // serials 1 and 2 give 3.
            string next = Scalar("select coalesce(max(XLXSBJDXTHDZQD_XH::int),0)+1 from XLXSBJDXTHDZQD where XLXSBJDXTHDZQD_THLX='XHZZTH'");
            SiteFixture.Response card = site.Get("XLBJD_WBBJDMX_XHZZTHInfo.aspx?_action=Add&UMID=100860043");
            // ^MKYJV$ is stored only as text here; the query below finds the row by it.
            site.PostBack(Typed(Typed(card, "txtBeforeModel", "^MKYJV$"), "txtAfterModel", "MKYJV-0.6/1"), "ctl00$btnStdSave");
            Assert.Equal(next + "|MKYJV-0.6/1|true", Scalar("select rtrim(XLXSBJDXTHDZQD_XH)||'|'||XLXSBJDXTHDZQD_THHGGZF||'|'||(XLXSBJDXTHDZQD_WHSJ is not null)"
                + " from XLXSBJDXTHDZQD where XLXSBJDXTHDZQD_THLX='XHZZTH' and XLXSBJDXTHDZQD_THQGGZF='^MKYJV$'"));
        }

        /// <summary>
        /// Each case gives a page, the captions it must show separated by |, and a pattern that
        /// must not match its body.
        /// </summary>
        [Theory]
        [InlineData("ZDFXList.aspx?p.XLXSBJD_BJDID=SPBJD0002&UMID=100860068", ">序号<|>报价产品<", "<th scope=\"col\">(&nbsp;)?</th>")]
        [InlineData("BJYF_YZYJTJInfo.aspx?p.BJDID=SPBJD0002&p.YZID=BJ20&p.YFJSFS=3", ">铜产品调运费%<|>铜产品运输费用<|>铝产品调运费%<", "(lblTCPYF|lblYFTCP|lblLCPYF)\"[^>]*></span>")]
        [InlineData("TZYZJJ4_PLSZInfo.aspx?p.XLXSJGBYZZ4_JGBID=J0000001&p.TJYZList=JZ05%7C%E5%8A%A0%E4%BB%B7(%E5%85%83)&_action=Add&UMID=100860047", ">调价因子<|>因子值<", "综合加点")]
        [InlineData("TZYZBJ4List.aspx?p.JGBID=40000001&UMID=100860028", ">线缆型号<", "线缆型号ID")]
        public void PagesNameTheirFieldsAsTheProgramDoes(string page, string captions, string absent)
        {
            string body = site.Get(page).Body;
            foreach (string c in captions.Split('|')) Assert.Contains(c, body);
            // absent is read as a regex, so the first case, for example, rejects a column header
            // that is empty or holds only &nbsp;.
            Assert.DoesNotMatch(absent, body);
        }
    }
}
