using System;
using System.Text.RegularExpressions;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    /// <summary>
    /// The quote card (XLBJDInfo) of a category with freight (QF01, tests/data/quotefreight.sql): the season
    /// chosen in its freight row looks up the carrier, and the save stores both and the freight.
    /// </summary>
    [Collection("Site")]
    public class QuoteFreightStageTests
    {
        private readonly SiteFixture site;

        public QuoteFreightStageTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void ChosenSeasonSetsTheCarrierAndTheSaveStoresBoth()
        {
            SiteFixture.Response card = site.Get("XLBJDInfo.aspx?p.XLXSBJD_BJDID=QFBJD0001&UMID=100860000&_action=Edit");
            string list = "ctl00$MasterCenter$cbxYSJDID";
            card.Body = Regex.Replace(card.Body, "(<select[^>]*name=\"" + Regex.Escape(list) + "\"[^>]*>.*?)<option value=\"QJ1\"",
                m => m.Groups[1].Value.Replace(" selected=\"selected\"", "") + "<option selected=\"selected\" value=\"QJ1\"", RegexOptions.Singleline);
            card = site.PostBack(card, list);
            Assert.Matches("(?s)<select[^>]*cbxGYSID[^>]*>((?!</select>).)*<option selected=\"selected\" value=\"QG02\"", card.Body);
            site.PostBack(card, "ctl00$btnStdSave");
            using (var c = new Npgsql.NpgsqlConnection(BraraRia.N_MISPRO.Data.TDatabase.ResolveConnectionString()))
            {
                c.Open();
                // Route QL1 of season QJ1, carrier QG02: 2.5 a unit over the weight 400.
                using (var cmd = new Npgsql.NpgsqlCommand("select XLXSBJD_YSJDID||'|'||XLXSBJD_GYSID||'|'||round(XLXSBJD_YSFY,2) from XLXSBJD where XLXSBJD_BJDID='QFBJD0001'", c))
                    Assert.Equal("QJ1|QG02|1000.00", Convert.ToString(cmd.ExecuteScalar()));
            }
        }
    }
}
