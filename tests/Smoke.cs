using Xunit;

namespace BraraRia.CableSalesQuote.Tests
{
    public class Smoke
    {
        [Fact]
        public void TestAssemblyLoads() { Assert.True(true); }
    }
}
