// Job of the quote's market prices (行情料价) at a pinned copper price, called through the service
// gateway as XLBJDUtils' callers call it (records of tests/data/quotemarketprice.sql); the quote card's
// 材料行情 ▼ 调整材料用量比例 (records of tests/data/tzylbl.sql); the copper and aluminium price dialog's
// recalculation of a quote on a price table whose cost tables list the same product (tests/data/tljsourcec.sql).
using System;
using System.Text.RegularExpressions;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    [Collection("Site")]
    public class QuoteMarketPriceJobTests
    {
        private readonly SiteFixture site;

        public QuoteMarketPriceJobTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void PinnedCopperPricePricesTheQuotesMaterialsAndItems()
        {
            site.Call(100860000, "InsertQuotedMaterialPrices", "{\"sBJDID\":\"VHQBJD01\",\"sWLVID\":\"2\",\"sCLVID\":\"1\",\"tSession\":{\"UserId\":\"ADMIN\",\"UserName\":\"系统管理员\",\"RYID\":\"ADMIN\"},"
                + "\"sBJRQ\":\"2026-12-10\",\"bHSBZ\":true,\"sTBJCLID\":\"VHQCU\",\"sLBJCLID\":\"\",\"fTJ\":115000,\"fLJ\":0,\"sWHR\":\"系统管理员\",\"sWHRID\":\"ADMIN\",\"sJGBID\":\"\"}");
            // 115000 / 1.13 = 101769.912 for the copper (101769.9115 unrounded, the ex-tax price the rod is priced from); the item
            // priced from it (item version 2, from material version 1) takes 101769.912 × 0.98 + 50.
            Assert.Equal(101769.912m, Convert.ToDecimal(SiteFixture.Scalar("select V_XLXSBJDCLHQ_WSJG from V_XLXSBJDCLHQ where V_XLXSBJDCLHQ_BJDID = 'VHQBJD01' and V_XLXSBJDCLHQ_BJCLID = 'VHQCU'")));
            Assert.Equal(101769.9115m, Convert.ToDecimal(SiteFixture.Scalar("select V_XLXSBJDCLHQ_WSJG1 from V_XLXSBJDCLHQ where V_XLXSBJDCLHQ_BJDID = 'VHQBJD01' and V_XLXSBJDCLHQ_BJCLID = 'VHQCUJ'")));
            Assert.Equal(99784.5138m, Convert.ToDecimal(SiteFixture.Scalar("select V_XLXSBJDWLHQ_WSJG from V_XLXSBJDWLHQ where V_XLXSBJDWLHQ_BJDID = 'VHQBJD01' and V_XLXSBJDWLHQ_WLID = 'VHQWL01' and V_XLXSBJDWLHQ_ID = 2")));
            Assert.Equal(115000m, Convert.ToDecimal(SiteFixture.Scalar("select V_XLXSBJDWLHQ_HSJG1 from V_XLXSBJDWLHQ where V_XLXSBJDWLHQ_BJDID = 'VHQBJD01' and V_XLXSBJDWLHQ_WLID = 'VHQWL01'")));
        }

        [Fact]
        public void UntaxedPinnedCopperPriceIsTheExTaxBaseOfTheMaterialsPricedFromIt()
        {
            site.Call(100860000, "InsertQuotedMaterialPrices", "{\"sBJDID\":\"VHQBJD01\",\"sWLVID\":\"2\",\"sCLVID\":\"1\",\"tSession\":{\"UserId\":\"ADMIN\",\"UserName\":\"系统管理员\",\"RYID\":\"ADMIN\"},"
                + "\"sBJRQ\":\"2026-12-10\",\"bHSBZ\":false,\"sTBJCLID\":\"VHQCU\",\"sLBJCLID\":\"\",\"fTJ\":100000,\"fLJ\":0,\"sWHR\":\"系统管理员\",\"sWHRID\":\"ADMIN\",\"sJGBID\":\"\"}");
            // Untaxed, 100000 is the copper's ex-tax price: the rod priced from it keeps 100000 and 100000 × 1.13 as its bases.
            Assert.Equal(100000m, Convert.ToDecimal(SiteFixture.Scalar("select V_XLXSBJDCLHQ_WSJG1 from V_XLXSBJDCLHQ where V_XLXSBJDCLHQ_BJDID = 'VHQBJD01' and V_XLXSBJDCLHQ_BJCLID = 'VHQCUJ'")));
            Assert.Equal(113000m, Convert.ToDecimal(SiteFixture.Scalar("select V_XLXSBJDCLHQ_HSJG1 from V_XLXSBJDCLHQ where V_XLXSBJDCLHQ_BJDID = 'VHQBJD01' and V_XLXSBJDCLHQ_BJCLID = 'VHQCUJ'")));
        }

        [Fact]
        public void CopperPriceDialogCostsALineWhoseProductTwoCostTablesList()
        {
            // The quote card's 铜铝价 opens the dialog so for quote YLCBJD001 (price table YLC26001 of cost source C).
            SiteFixture.Response dialog = site.Get("XLBJD_TLJInfo.aspx?p.BJDID=YLCBJD001&p.BJFLID=YL01&p.HSBZ=Y&p.TBJCLID=&p.LBJCLID=&p.TJ=0&p.LJ=0&p.JGBID=YLC26001"
                + "&p.JGBTJYS=1&p.MXBH=JGB&p.JGBIDS=&p.JSBLFS=R&p.BJDHQLY=0&p.BJRQ=2026-12-15&p.btnRefreshCLHQTZ=x&p.txtNEWBJDID=y");
            site.PostBack(dialog, "ctl00$MasterLargeToolbar$btnQR");
            // 1350 × 1.02 × 67.8 + 220 × 1.05 × 11.3 = 95970.9 a Km, from the line's material list at the quote date's market prices.
            Assert.Equal("95970.90", Scalar("select round(XLXSBJDMX_BJDHQCLCB,2) from XLXSBJDMX where XLXSBJDMX_BJDID='YLCBJD001' and XLXSBJDMX_XH=1"));
        }

        [Fact]
        public void UsageRatiosOfATickedLineRepriceItsMaterialCost()
        {
            // The user ticks line 1 of quote YLBJD0001 (category YL01 adjusts usage ratios) and picks 调整材料用量比例.
            SiteFixture.Response card = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=YLBJD0001&UMID=100860000&_action=View");
            Match tick = Regex.Match(card.Body, "<input type=\"checkbox\" name=\"[^\"]*grdQuotationItems\\$chk\" value=\"0\"");
            card.Body = card.Body.Replace(tick.Value, tick.Value + " checked=\"checked\"");
            SiteFixture.Response ratios = site.Get(Opened(site.PostBack(card, "ctl00$MasterLargeToolbar$btnLJ", "menu:CLYLBL")));
            // 批量设置 with copper (row 0) ticked: its card hands 0.8 back to the list, whose callback sets the ticked row.
            tick = Regex.Match(ratios.Body, "<input type=\"checkbox\" name=\"[^\"]*grdSHD\\$chk\" value=\"0\"");
            ratios.Body = ratios.Body.Replace(tick.Value, tick.Value + " checked=\"checked\"");
            SiteFixture.Response batch = site.Get(Opened(site.PostBack(ratios, "ctl00$MasterLargeToolbar$btnPLSZ")));
            Assert.Contains("getElementById('ctl00_MasterCenter_txtCLYLBL');if(c){c.value='0.8'", site.PostBack(Typed(batch, "txtCLYLBL", "0.8"), "ctl00$MasterLargeToolbar$btnQD").Body);
            ratios = site.PostBack(Typed(ratios, "txtCLYLBL", "0.8"), "ctl00$MasterLargeToolbar$btnCallBack");
            // The sheath's ratio typed in its row, then 确定.
            Assert.Contains("已根据最新材料用量比例重新计算", Messages(site.PostBack(Typed(ratios, "grdSHD$v1_2", "0.9"), "ctl00$btnStdOK")));
            Assert.Equal("1:0.8000:0.9000|2:1.0000:1.0000", Scalar("select string_agg(BJDCLYLBL_XH||':'||BJDCLYLBL_YLBL01||':'||BJDCLYLBL_YLBL02, '|' order by BJDCLYLBL_XH) from BJDCLYLBL where BJDCLYLBL_BJDID='YLBJD0001'"));
            // Line 1 (tax-inclusive prices): 1350 × 0.8 × 1.02 × 67.8 + 220 × 0.9 × 1.05 × 11.3 = 74688.48 + 2349.27 = 77037.75 a Km,
            // 2 Km 154075.50; line 2 keeps 134145.69, the quote 288221.19.
            Assert.Equal("77037.75|77037.75|154075.50;134145.69|134145.69|134145.69", Scalar("select string_agg(round(XLXSBJDMX_CLCB,2)||'|'||round(XLXSBJDMX_CPBJ,2)||'|'||round(XLXSBJDMX_BJJE,2), ';' order by XLXSBJDMX_XH) from XLXSBJDMX where XLXSBJDMX_BJDID='YLBJD0001'"));
            Assert.Equal("288221.19", Scalar("select round(XLXSBJD_ZJE,2) from XLXSBJD where XLXSBJD_BJDID='YLBJD0001'"));
        }
    }
}
