using System.Text.RegularExpressions;
using BraraRia.N_MISPRO.Data;
using Xunit;
using static BraraRia.CableSalesQuote.Tests.SiteFixture;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// Pages that other modules open, reached as their callers open them (tests/data/opened.sql
    /// gives their records), with the rows they save and the lists that show them.
    /// </summary>
    [Collection("Site")]
    public class OpenedPageTests
    {
        private readonly SiteFixture site;

        public OpenedPageTests(SiteFixture site) { this.site = site; }

        /// <summary>The page with check box name ticked.</summary>
        private static SiteFixture.Response Tick(SiteFixture.Response page, string name)
        {
            string body = Regex.Replace(page.Body, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>", m => m.Value.Insert(6, " checked=\"checked\""));
            return new SiteFixture.Response { Status = page.Status, Url = page.Url, Body = body };
        }

        /// <summary>The name of the input of a weight band's rate (column) in the freight card's band grid.</summary>
        private static string Band(SiteFixture.Response card, string band, int column)
        {
            string row = Regex.Match(card.Body, "name=\"ctl00\\$MasterCenter\\$grdSHD\\$v(\\d+)_0\"[^>]*value=\"" + band + "\"").Groups[1].Value;
            return "ctl00$MasterCenter$grdSHD$v" + row + "_" + column;
        }

        /// <summary>A value as the database holds it now (on a connection of its own: other test classes run transactions beside).</summary>
        private static string Scalar(string sql)
        {
            using (var c = new Npgsql.NpgsqlConnection(TDatabase.ResolveConnectionString()))
            {
                c.Open();
                using (var cmd = new Npgsql.NpgsqlCommand(sql, c)) return System.Convert.ToString(cmd.ExecuteScalar());
            }
        }

        [Fact]
        public void FreightRulesOfMethodsOneAndThreeAreSavedAndListed()
        {
            // BJYFList's new button: method 1 (运价运重), a rate a ton for each weight band and a floor.
            SiteFixture.Response card = site.Get("BJYF_YJYZInfo.aspx?p.XLXSBJDQYFZB_YFJSFS=1&_action=Add&UMID=100860071");
            card = site.PostBack(Typed(card, "ctl00$MasterCenter$cbxKHSZDPRO", "110000"), "ctl00$MasterCenter$cbxKHSZDPRO");
            card = Typed(Typed(Typed(card, "ctl00$MasterCenter$txtDQYFXX", "500"), Band(card, "T1", 2), "120"), Band(card, "T2", 2), "100");
            site.PostBack(card, "ctl00$btnStdOK");
            Assert.Equal("120.0000", Scalar("select xlxsbjdqyfb_yfdj from xlxsbjdqyfb where xlxsbjdqyfb_xzqhid = '110000' and xlxsbjdqyfb_yfjzqh = 'T1'"));
            Assert.Equal("500.0000", Scalar("select xlxsbjdqyfzb_dqyfxx from xlxsbjdqyfzb where xlxsbjdqyfzb_xzqhid = '110000' and xlxsbjdqyfzb_yfjsfs = '1'"));
            SiteFixture.Response list = site.Get("BJYFList.aspx");
            Assert.Contains(">120.00<", list.Body);

            // Method 3 (运距运重): a distance, and a rate a ton and kilometre for each band.
            card = site.Get("BJYF_YJYZInfo.aspx?p.XLXSBJDQYFZB_YFJSFS=3&_action=Add&UMID=100860071");
            card = site.PostBack(Typed(card, "ctl00$MasterCenter$cbxKHSZDPRO", "310000"), "ctl00$MasterCenter$cbxKHSZDPRO");
            card = Typed(Typed(Typed(card, "ctl00$MasterCenter$txtYJ", "300"), Band(card, "T1", 3), "8"), Band(card, "T2", 3), "6");
            site.PostBack(card, "ctl00$btnStdOK");
            Assert.Equal("6.0000", Scalar("select xlxsbjdqyfb_ysfl from xlxsbjdqyfb where xlxsbjdqyfb_xzqhid = '310000' and xlxsbjdqyfb_yfjzqh = 'T2'"));
            SiteFixture.Response form = site.PostBack(list, "ctl00$btnStdQuery");
            list = site.PostBack(Typed(form, "ctl00$MasterCenter$cbxYFJSFS", "3"), "ctl00$btnStdQuery");
            Assert.Contains(">6.00<", list.Body);
            Assert.Contains(">300.0000<", list.Body);
        }
    
        [Fact]
        public void PieceFreightListShowsItsRegionsBeforeAnyPieceBandIsSet()
        {
            // Method 4 (运距运件) on a fresh setup, with no piece band yet: the list still shows region 650000.
            Scalar("delete from xlxsbjyfjjqj where xlxsbjyfjjqj_yfjjqh = '01'");
            try
            {
                SiteFixture.Response list = site.Get("BJYFList.aspx?UMID=100860071&Condition=" + System.Net.WebUtility.UrlEncode("YFJSFS=4^运距运件"));
                Assert.Equal(200, list.Status);
                Assert.Contains(">新疆维吾尔自治区<", list.Body);
            }
            finally { Scalar("insert into xlxsbjyfjjqj (xlxsbjyfjjqj_yfjjqh, xlxsbjyfjjqj_yfjjqjmc, xlxsbjyfjjqj_yfjsgs, xlxsbjyfjjqj_pjcz, xlxsbjyfjjqj_pjwjxx, xlxsbjyfjjqj_pjwjsx) values ('01', '区间1', '运率*运件', 'TMP', 0, 0)"); }
        }

        [Fact]
        public void FreightRuleSavedAfterAnotherProvinceIsPickedGoesToThatProvincesCity()
        {
            // tests/data/freightprovince.sql: 测试甲省 and 测试甲市 are picked, whose one county 测试甲区 the card picks,
            // then 测试乙省, whose one city 测试乙市 the card picks; the method-1 rule is saved for 测试乙市, not 测试甲区.
            const string clear = "delete from xlxsbjdqyfb where xlxsbjdqyfb_xzqhid in ('830102', '840100'); delete from xlxsbjdqyfzb where xlxsbjdqyfzb_xzqhid in ('830102', '840100')";
            Scalar(clear);
            try
            {
                SiteFixture.Response card = site.Get("BJYF_YJYZInfo.aspx?p.XLXSBJDQYFZB_YFJSFS=1&_action=Add&UMID=100860071");
                card = site.PostBack(Typed(card, "ctl00$MasterCenter$cbxKHSZDPRO", "830000"), "ctl00$MasterCenter$cbxKHSZDPRO");
                card = site.PostBack(Typed(card, "ctl00$MasterCenter$cbxKHSZDCITY", "830100"), "ctl00$MasterCenter$cbxKHSZDCITY");
                card = site.PostBack(Typed(card, "ctl00$MasterCenter$cbxKHSZDPRO", "840000"), "ctl00$MasterCenter$cbxKHSZDPRO");
                card = Typed(Typed(Typed(card, "ctl00$MasterCenter$txtDQYFXX", "400"), Band(card, "T1", 2), "90"), Band(card, "T2", 2), "80");
                site.PostBack(card, "ctl00$btnStdOK");
                Assert.Equal("840100", Scalar("select string_agg(xlxsbjdqyfzb_xzqhid, ',') from xlxsbjdqyfzb where xlxsbjdqyfzb_xzqhid in ('830102', '840100')"));
            }
            finally { Scalar(clear); }
        }

        [Fact]
        public void RatesEditedFromTheQuotesFreightDialogKeepTheRegionsLowerLimit()
        {
            // The quote's freight dialog opens its region's rates (运价); the card shows the region's
            // lower limit and its 确定 saves the rates typed and the limit back.
            SiteFixture.Response dialog = site.Get("BJYF_YJYZTJInfo.aspx?p.BJDID=OPBJD00002&UMID=100860000");
            SiteFixture.Response card = site.Get(Opened(site.PostBack(dialog, "ctl00$MasterLargeToolbar$linkYJ")));
            card = Typed(Typed(card, Band(card, "T1", 2), "175"), Band(card, "T2", 2), "145");
            site.PostBack(card, "ctl00$btnStdOK");
            Assert.Equal("175.0000", Scalar("select xlxsbjdqyfb_yfdj from xlxsbjdqyfb where xlxsbjdqyfb_xzqhid = '530000' and xlxsbjdqyfb_yfjzqh = 'T1'"));
            Assert.Equal("650.0000", Scalar("select xlxsbjdqyfzb_dqyfxx from xlxsbjdqyfzb where xlxsbjdqyfzb_xzqhid = '530000' and xlxsbjdqyfzb_yfjsfs = '1'"));
        }

        [Fact]
        public void FreightOfAWeightMovedToAnotherBandIsReckonedByThatBandsFormula()
        {
            // Bands 0-5 t (rate 10, 运率*运重) and from 5 t (rate 8, 运率*运重+100) of region 560000, and a quote of
            // 2 t worth 1000 to it, in the freight dialog of one overall rate (BJU026 = 1) and the freight list.
            const string clear = "delete from xlxsbjdmx where xlxsbjdmx_bjdid = 'OPBJD00009'; delete from xlxsbjd where xlxsbjd_bjdid = 'OPBJD00009';"
                + "delete from xlxsbjdqyfb where xlxsbjdqyfb_xzqhid = '560000'; delete from xlxsbjyfjzqj where xlxsbjyfjzqj_yfjzqh in ('H1', 'H2');"
                + "delete from sysoption where sysoption_umid = 100860071 and sysoption_opid = 'BJU026'";
            Scalar(clear + ";insert into xlxsbjyfjzqj (xlxsbjyfjzqj_yfjzqh, xlxsbjyfjzqj_yfjzqjmc, xlxsbjyfjzqj_yfjzxx, xlxsbjyfjzqj_yfjzsx, xlxsbjyfjzqj_yfjsgs3) values ('H1', '0-5吨', 0, 5, '运率*运重'), ('H2', '5吨以上', 5, 0, '运率*运重+100');"
                + "insert into xlxsbjdqyfb (xlxsbjdqyfb_xzqhid, xlxsbjdqyfb_yfjzqh, xlxsbjdqyfb_ysfl) values ('560000', 'H1', 10), ('560000', 'H2', 8);"
                + "insert into xlxsbjd (xlxsbjd_bjdid, xlxsbjd_bjflid, xlxsbjd_bjrq, xlxsbjd_xzqhid, xlxsbjd_zzl) values ('OPBJD00009', 'SA01', '2026-12-13', '560000', 2000);"
                + "insert into xlxsbjdmx (xlxsbjdmx_bjdid, xlxsbjdmx_xh, xlxsbjdmx_xlxhid, xlxsbjdmx_xlggid, xlxsbjdmx_jldw, xlxsbjdmx_bjsl, xlxsbjdmx_jgbbj, xlxsbjdmx_clzl) values ('OPBJD00009', 1, 'YJV', '3×120', 'Km', 2, 500, 2000);"
                + "insert into sysoption (sysoption_umid, sysoption_opid, sysoption_value) values (100860071, 'BJU026', '1')");
            try
            {
                foreach (string page in new[] { "BJYF_YZYJTJInfo.aspx?p.BJDID=OPBJD00009&p.YZID=BJ20", "BJYF_YZYJList.aspx?p.BJDID=OPBJD00009&p.YFJSFS=3&UMID=100860084" })
                {
                    SiteFixture.Response dialog = site.Get(page);
                    Assert.Matches("value=\"20\\.00\"[^>]*name=\"ctl00\\$MasterCenter\\$txtYFJE\"", dialog.Body);
                    dialog = site.PostBack(Typed(dialog, "txtYZ", "6"), "ctl00$MasterCenter$txtYZ");
                    Assert.Matches("value=\"148\\.00\"[^>]*name=\"ctl00\\$MasterCenter\\$txtYFJE\"", dialog.Body);
                    Assert.Matches("value=\"14\\.80\"[^>]*name=\"ctl00\\$MasterCenter\\$txtYF\"", dialog.Body);
                }
            }
            finally { Scalar(clear); }
        }

        [Fact]
        public void RatesSavedFromTheQuotesFreightDialogCloseTheirWindowAndRefreshTheDialog()
        {
            // 确定 of the rates opened by the freight dialog's 运价 closes their window, clicking the dialog's refresh.
            SiteFixture.Response dialog = site.Get("BJYF_YJYZTJInfo.aspx?p.BJDID=OPBJD00003&UMID=100860000");
            SiteFixture.Response card = site.Get(Opened(site.PostBack(dialog, "ctl00$MasterLargeToolbar$linkYJ")));
            SiteFixture.Response ok = site.PostBack(Typed(card, Band(card, "T2", 2), "160"), "ctl00$btnStdOK");
            Assert.Equal(card.Url, ok.Url);
            Assert.Contains("getElementById('ctl00_MasterLargeToolbar_btnRefresh');if(b)b.click();window.close();", ok.Body);
            Assert.Equal("160.0000", Scalar("select xlxsbjdqyfb_yfdj from xlxsbjdqyfb where xlxsbjdqyfb_xzqhid = '540000' and xlxsbjdqyfb_yfjzqh = 'T2'"));
        }

        [Fact]
        public void RatesCancelledInTheQuotesFreightDialogCloseTheirWindowUnsaved()
        {
            // 取消 of the rates opened by the freight dialog's 运价 closes their window (the dialog shows in its opener), saving nothing.
            const string rate = "select xlxsbjdqyfb_yfdj from xlxsbjdqyfb where xlxsbjdqyfb_xzqhid = '540000' and xlxsbjdqyfb_yfjzqh = 'T2'";
            string before = Scalar(rate);
            SiteFixture.Response dialog = site.Get("BJYF_YJYZTJInfo.aspx?p.BJDID=OPBJD00003&UMID=100860000");
            SiteFixture.Response card = site.Get(Opened(site.PostBack(dialog, "ctl00$MasterLargeToolbar$linkYJ")));
            SiteFixture.Response cancel = site.PostBack(Typed(card, Band(card, "T2", 2), "170"), "ctl00$btnStdCancel");
            Assert.Equal(card.Url, cancel.Url);
            Assert.Contains("window.opener.location.href==new URL('/BJYF_YJYZTJInfo.aspx?p.BJDID=OPBJD00003&UMID=100860000',location.href).href){window.close();}", Messages(cancel));
            Assert.Equal(before, Scalar(rate));
        }

        [Fact]
        public void RuleCardSavedInPlaceInTheFactorListsDialogGoesBackToTheRuleList()
        {
            // The factor list's 调价表 opens rule 7's list as a dialog; its 新增 opens the card in that window.
            // The card's 确定 saves and goes back to the rule list there, leaving the dialog open (its opener shows the factor list).
            const string list = "/TZYZJJ7List.aspx?p.JGBID=OKP70001&_action=None&UMID=102579009&ReturnUrl=%2fTZYZJJList.aspx";
            SiteFixture.Response card = site.Get("TZYZJJ7Info.aspx?p.XLXSJGBYZZ7_JGBID=OKP70001&p.TJYZList=JZ01%7cLoss(%25)&p.PXFS=0&_action=Add&UMID=100860065&ReturnUrl=" + System.Uri.EscapeDataString(list));
            string row = Regex.Match(card.Body, "name=\"ctl00\\$MasterCenter\\$MaterialGrid\\$v(\\d+)_0\"[^>]*value=\"BJCL009901\"").Groups[1].Value;
            SiteFixture.Response ok = site.PostBack(Typed(card, "ctl00$MasterCenter$MaterialGrid$v" + row + "_2", "3.2"), "ctl00$btnStdOK");
            Assert.Equal("3.2000", Scalar("select xlxsjgbyzz7_yzz from xlxsjgbyzz7 where xlxsjgbyzz7_jgbid = 'OKP70001' and xlxsjgbyzz7_bjclid = 'BJCL009901' and xlxsjgbyzz7_yzid = 'JZ01'"));
            Assert.Contains("window.opener.location.href==new URL('" + list + "',location.href).href){window.close();}else{location.href='" + list + "';}", Messages(ok));
        }

        [Fact]
        public void PastedContentImportReachesTheOutsideQuoteLines()
        {
            // Module 100860043's 复制内容导入 keeps the import's user|time in the list and opens the
            // dialog with it, which writes the import under it.
            SiteFixture.Response list = site.PostBack(site.Get("XLBJD_WBBJDDRList.aspx"), "ctl00$MasterLargeToolbar$btnFZNRDR");
            string stamp = Regex.Unescape(Regex.Match(list.Body, "txtTimeSpan'\\).value = '([^']*)'").Groups[1].Value);
            SiteFixture.Response dialog = site.Get(Regex.Unescape(Regex.Match(list.Body, "window.open\\('/?([^']*)'").Groups[1].Value));
            Assert.Contains("报价产品 | 型号/型号-电压", dialog.Body);
            dialog = Typed(dialog, "ctl00$MasterCenter$txtFZNR", "YJV 3×95\tYJV\t3×95\tGB\t0.6/1kV\t\tkm\t2\t100.5\t\tN\nVV 4×25\tVV\t4×25\tGB\t0.6/1kV\t\tkm\t3\t50\t\tN");
            site.PostBack(dialog, "ctl00$MasterLargeToolbar$btnQD");
            string ml = " from xlwbbjdml where xlwbbjdml_drsj = '" + stamp.Split('|')[1] + "' and xlwbbjdml_whrid = '" + SiteFixture.User + "'";
            string wbbjdid = Scalar("select xlwbbjdml_wbbjdid" + ml);
            Assert.Equal("100.5000", Scalar("select xlwbbjdmx_cpbj from xlwbbjdmx where xlwbbjdmx_wbbjdid = '" + wbbjdid + "' and xlwbbjdmx_xlxhid = 'YJV'"));
            Assert.Equal("3.0000", Scalar("select xlwbbjdmx_bjsl from xlwbbjdmx where xlwbbjdmx_wbbjdid = '" + wbbjdid + "' and xlwbbjdmx_xlggid = '4×25'"));
            // The list lists the import the dialog made.
            Assert.Contains(">" + wbbjdid + "<", site.Get("XLBJD_WBBJDDRList.aspx").Body);
            // On the dialog's closing the list finds the import by its stamp and opens its lines' page.
            SiteFixture.Response opened = site.PostBack(Typed(list, "ctl00$MasterInfo$txtTimeSpan", stamp), "ctl00$MasterLargeToolbar$btnOpenFZR");
            SiteFixture.Response lines = site.Get(Regex.Unescape(Regex.Match(opened.Body, "window.open\\('/?([^']*)'").Groups[1].Value));
            Assert.Contains("CableExternalQuoteDetailList.aspx", lines.Url);
            Assert.Contains("value=\"" + wbbjdid + "\"", lines.Body);
        }
    
        [Fact]
        public void PriceDifferenceOfAQuoteIsListed()
        {
            // The quote card's 报价录入 (btnBJLR) with its category's difference kinds and display flags.
            SiteFixture.Response list = site.Get("XLBJD_BJLRList.aspx?p.BJDID=OPBJD00001&p.JCLLX=1&p.LJJCLLX=1&p.XSJCL=Y&p.XSJGBBJJCE=Y&p.XSLJ=Y&p.XSLJJCL=Y&UMID=100860008");
            // All lines: quoted 265 against the table price 250, 15 over, 5.66% of the quoted amount.
            Assert.Contains(">265.00<", list.Body);
            Assert.Contains(">15.00<", list.Body);
            Assert.Contains(">5.66<", list.Body);
            // Its query form (the module's XLBJD_BJLRInfo): the lines, bought-in products apart, subtotals.
            SiteFixture.Response form = site.PostBack(list, "ctl00$btnStdQuery");
            Assert.Contains("XLBJD_BJLRInfo.aspx", form.Url);
            form = Typed(form, "ctl00$MasterCenter$cbxHZFS", "4");
            foreach (string box in new[] { "chkXSMX", "chkXSXJ", "chkWGXJ" }) form = Tick(form, "ctl00$MasterCenter$" + box);
            list = site.PostBack(form, "ctl00$btnStdQuery");
            Assert.Contains("XLBJD_BJLRList.aspx", list.Url);
            Assert.Contains("外购产品(小计)", list.Body);
            Assert.Contains("外购小计", list.Body);
            Assert.Contains(">9.09<", list.Body);
            Assert.Contains(">-5.00<", list.Body);
        }
    
        [Fact]
        public void StandardColourIsSavedAndListed()
        {
            // StandardColorListPage (opened by XSBJYWPZInfo) opens its card for a new record and for a row.
            SiteFixture.Response list = site.Get("StandardColorListPage.aspx");
            SiteFixture.Response card = site.Get(System.Net.WebUtility.HtmlDecode(Regex.Match(list.Body, "name=\"__LISTNEWURL\"[^>]*value=\"([^\"]*)\"").Groups[1].Value));
            card = Typed(Typed(card, "ctl00$MasterCenter$cbxXLBZID", "GB"), "ctl00$MasterCenter$txtTXS", "#FF0000");
            site.PostBack(card, "ctl00$btnStdSave");
            Assert.Equal("#FF0000", Scalar("select xlxsbjbztxs_txs from xlxsbjbztxs where xlxsbjbztxs_xlbzid = 'GB'"));
            list = site.Get("StandardColorListPage.aspx");
            Assert.Contains(">#FF0000<", list.Body);
            card = site.Get("XSBJYWPZ_BZYSInfo.aspx?p.XLXSBJBZTXS_XLBZID=GB&_action=Edit&UMID=100860062");
            Assert.Matches("<input[^>]*value=\"#FF0000\"[^>]*txtTXS|txtTXS[^>]*value=\"#FF0000\"", card.Body);
        }
    
        [Fact]
        public void OutsideQuoteLinesGoToTheSalesContract()
        {
            // CableExternalQuoteDetailList's 导入销售合同线缆标的 with the outside quote and the contract.
            SiteFixture.Response card = site.Get("XLBJD_WBBJDMX_HTBDInfo.aspx?p.WBBJDID=OPWB1&p.SELBJDID=&p.HTBH=OPHT0001");
            Assert.Contains("测试销售合同", card.Body);
            site.PostBack(card, "ctl00$MasterLargeToolbar$OkButton");
            Assert.Equal("3×95", Scalar("select xshtbdxl_lmnr02 from xshtbdxl where xshtbdxl_htbh = 'OPHT0001'"));
        }

        [Fact]
        public void ModelReplacementsAreQueried()
        {
            // The outside quote import's 型号替换 list and its query form.
            SiteFixture.Response list = site.Get("XLBJD_WBBJDMX_XHTHList.aspx?p.WBBJDID=&p.SELBJDID=&p.SFYC=Y");
            SiteFixture.Response form = site.PostBack(list, "ctl00$btnStdQuery");
            Assert.Contains("XLBJD_WBBJDMX_XHTHQuery.aspx", form.Url);
            list = site.PostBack(Typed(form, "ctl00$MasterCenter$txtWBXLXHID", "OP-WB2"), "ctl00$btnStdQuery");
            Assert.Contains(">OP-WB2<", list.Body);
            Assert.DoesNotContain(">OP-WB1<", list.Body);
        }
    
        [Fact]
        public void PictureImportContentMakesTheLines()
        {
            // XLBJD_WBPICDRList's 查看导入内容: the content under its columns; 生成明细 answers OPEN.
            SiteFixture.Response card = site.Get("XLBJD_WBPICNRInfo.aspx?p.XLWBBJDML_BJDID=OPBJD00001&p.XLWBBJDML_WBBJDID=OPWB2&_action=Edit&UMID=100860053&CallBack=CallBackOpenMXFun");
            Assert.Contains(">3×95<", System.Net.WebUtility.HtmlDecode(card.Body));
            card = site.PostBack(card, "ctl00$MasterLargeToolbar$btnSCMX");
            Assert.Contains("CallBackOpenMXFun']('OPEN')", card.Body);
            Assert.Equal("88.8000", Scalar("select xlwbbjdmx_cpbj from xlwbbjdmx where xlwbbjdmx_wbbjdid = 'OPWB2' and xlwbbjdmx_bjdid = 'OPBJD00001'"));
        }

        [Fact]
        public void UsageMailRecipientIsChosenInTheStaffPicker()
        {
            // The usage list's 沟通 card: 收件人 opens the staff picker; its row writes the person into the fields the
            // picker names, and the card takes its recipient from them (here 确定 stops at the empty content).
            SiteFixture.Response card = site.Get("CLYL_YJGTInfo.aspx?p.tmpBJDID=BJD1&p.tmpWFID=&p.tmpWFINST=&p.tmpSJR=BJY01&p.tmpCSR=&p.tmpMDID=0&_action=Add&UMID=100860014");
            string opened = Regex.Match(site.PostBack(card, "ctl00$MasterLargeToolbar$btnSJ").Body, "window\\.open\\(\"([^\"]*)\"").Groups[1].Value;
            Assert.Contains("SelectStaff.aspx", opened);
            string picker = System.Net.WebUtility.HtmlDecode(site.Get(Regex.Unescape(opened)).Body);
            Match row = Regex.Match(picker, "pick\\(\"([^\"]*)\",\"(XSY01)\",\"([^\"]*)\"\\)");
            foreach (Match set in Regex.Matches(picker, "set\\(\"\\w+_(\\w+)\",(ryid|gh|name)\\)"))
                card = Typed(card, set.Groups[1].Value, row.Groups[1 + System.Array.IndexOf(new[] { "ryid", "gh", "name" }, set.Groups[2].Value)].Value);
            SiteFixture.Response sent = site.PostBack(card, "ctl00$MasterLargeToolbar$btnOK");
            Assert.Contains("沟通内容不允许为空", Messages(sent));
            Assert.Contains("value=\"销售员一；\" name=\"ctl00$MasterCenter$txtSJR\"", sent.Body);
            Assert.Contains("name=\"ctl00$MasterInfo$txtSJRGH\" value=\"XSY01\"", sent.Body);
        }

        [Fact]
        public void MissingPriceMaterialsOpenForAQuoteWithNoCostRows()
        {
            // The quote card's 价格缺失材料 on a quote whose material costs are not worked out yet: an empty list.
            SiteFixture.Response list = site.Get("XLBJD_JGQSCLList.aspx?p.BJDID=OPBJD00001&UMID=100860044");
            Assert.Equal(200, list.Status);
            Assert.Contains("价格缺失材料", list.Body);
        }

        [Fact]
        public void MaterialCostsOpenForAQuoteLineWithNoCostRow()
        {
            // The step calculation's 材料成本 on a quote line whose material costs are not worked out yet: an empty list.
            SiteFixture.Response list = site.Get("XLBJD_CXQSCLList.aspx?p.XLXHID=YJV&p.XLGGID=3%C3%9795&p.BJDID=OPBJD00001&p.XH=1&UMID=100860000");
            Assert.Equal(200, list.Status);
            Assert.DoesNotContain("Exception", list.Body);
            Assert.Contains("YJV&nbsp;&nbsp;3&#215;95", list.Body);
        }

        [Fact]
        public void ColumnTypeGivenToTwoColumnsIsRefused()
        {
            // The outside quote content's 指定报价单栏目 with 意向价 (B) chosen for the quantity and the price columns.
            SiteFixture.Response page = site.Get("XLBJD_WBBJDLMList.aspx?p.WBBJDID=OPWB2&p.SELBJDID=OPBJD00001&p.MLFZH=0");
            SiteFixture.Response ok = site.PostBack(Typed(Typed(page, "QueryGrid$v2_2", "B"), "QueryGrid$v3_2", "B"), "ctl00$btnStdOK");
            Assert.Contains("报价单栏目不允许重复：B", Messages(ok));
            Assert.Equal("8,9,5,6", Scalar("select string_agg(trim(xlwbbjdlm_zdlmlx), ',' order by xlwbbjdlm_lmbh) from xlwbbjdlm where xlwbbjdlm_wbbjdid = 'OPWB2'"));
        }
    }
}
