using Xunit;

namespace Mars.Common.Tests
{
    public class IdentityTests
    {
        [Fact]
        public void TwainLogPathIsNothingWithoutTheProductKey()
        {
            Assert.True(AppInfo.GetTwainLogPath().IsNothing);
        }
    }
}
