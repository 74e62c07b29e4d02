using System.Collections.Generic;
using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    // Rules of the quote's own code that need no database.
    public class QuoteCalcTests
    {
        [Fact]
        public void AdjustFactorsSortByTheirNumericDisplayOrderThenById()
        {
            var factors = new List<AdjustFactorInfo>
            {
                new AdjustFactorInfo { XLXSTZYZ_YZID = "B", XLXSTZYZ_XSXH = "10" },
                new AdjustFactorInfo { XLXSTZYZ_YZID = "C", XLXSTZYZ_XSXH = "9" },
                new AdjustFactorInfo { XLXSTZYZ_YZID = "A", XLXSTZYZ_XSXH = "9" },
                new AdjustFactorInfo { XLXSTZYZ_YZID = "D", XLXSTZYZ_XSXH = "x" },
            };
            factors.Sort(new TZYZXXComparer());
            // "x" counts as 0; "10" comes after "9", and equal orders fall back to the factor id.
            Assert.Equal(new[] { "D", "A", "C", "B" }, factors.ConvertAll(f => f.XLXSTZYZ_YZID).ToArray());
        }
    }
}
