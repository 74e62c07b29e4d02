// Tests of the reel choice of the packaging quote (XLUtils.getXLZPPJBLList): a reel fits a cable
// only when its barrel is at least the bend multiple times the cable's diameter, and a length goes
// to the smallest fitting reel that holds it.
using System;
using System.Linq;
using BraraRia.N_MISPRO.Data;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    public class ReelChoiceTests : IDisposable
    {
        private readonly TDatabase db = TContextDatabases.GetDatabase("DBERP");

        public ReelChoiceTests()
        {
            Clean();
            // Barrel 300 is below 20 x 20 mm; the other two fit (capacities 622 m and 3169 m).
            db.ExecSQL("insert into XLZPPJ (XLZPPJ_PJCZ, XLZPPJ_PJWJ, XLZPPJ_PJNJ, XLZPPJ_PJKD, XLZPPJ_TYBZ) values "
                + "('ZT', 1000, 500, 500, 'N'), ('ZT', 1600, 800, 900, 'N'), ('ZT', 1200, 300, 900, 'N')");
        }

        public void Dispose() => Clean();

        private void Clean() => db.ExecSQL("delete from XLZPPJ where XLZPPJ_PJCZ = 'ZT'");

        [Fact]
        public void ReelsFitByBendRadiusAndALengthGoesToTheSmallestReelHoldingIt()
        {
            var all = XLUtils.getXLZPPJBLList("20", "", "", "", "", "ZT", "20");
            Assert.Equal(new[] { "1000", "1600" }, all.Select(r => r.XLZPCD_PJWJ).ToArray());
            Assert.Equal(new[] { "0", "622" }, all.Select(r => r.XLZPCD_ZXZPCD).ToArray());
            Assert.Equal(new[] { "622", "3169" }, all.Select(r => r.XLZPCD_ZDZPCD).ToArray());

            var forLength = XLUtils.getXLZPPJBLList("20", "1000", "M", "2000", "Km", "ZT", "20");
            Assert.Equal("1600", Assert.Single(forLength).XLZPCD_PJWJ);
            Assert.Equal("2000", forLength[0].XLZPPJ_PJPZ);
        }
    }
}
