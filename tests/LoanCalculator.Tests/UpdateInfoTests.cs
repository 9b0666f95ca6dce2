/*
 * Checks that UpdateInfo.Parse reads the enforced, caption, message and url fields from compact
 * JSON, both when all of them are present and when some are missing.
 */
using LoanCalculator.Model;
using Xunit;

namespace LoanCalculator.Tests
{
    public class UpdateInfoTests
    {
        [Fact]
        public void ParseReadsEveryFieldOfCompactJson()
        {
            var ui = UpdateInfo.Parse("{\"enforced\":true,\"caption\":\"v2\",\"message\":\"fixes\",\"url\":\"http://x/y\"}");

            Assert.True(ui.Enforced);
            Assert.Equal("v2", ui.Caption);
            Assert.Equal("fixes", ui.Message);
            Assert.Equal("http://x/y", ui.Url);
        }

        [Fact]
        public void ParseLeavesAMissingFieldEmpty()
        {
            // With enforced and caption absent, Parse gives false and an empty string rather than
            // null.
            var ui = UpdateInfo.Parse("{\"message\":\"fixes\",\"url\":\"http://x/y\"}");

            Assert.False(ui.Enforced);
            Assert.Equal("", ui.Caption);
            Assert.Equal("fixes", ui.Message);
        }
    }
}
