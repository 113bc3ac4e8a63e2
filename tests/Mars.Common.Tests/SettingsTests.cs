/*
 * Checks that Settings persists through the common data directory: changed values are saved, and a
 * second instance constructed afterwards reads them back from defaultSettings.conf, with
 * SendReport expected true although the test never sets it.
 */
using System.IO;
using Mars.Common.Properties;
using Mars.Common.Updates;
using Xunit;

namespace Mars.Common.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SavedSettingsAreReadBackByAFreshInstance()
        {
            // A new random directory, so no earlier saved file can supply the starting values.
            AppInfo.CommonDataDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var defaults = new Settings();
            Assert.False(defaults.NotifyByEmail);
            Assert.Equal(UpdatePeriod.None, defaults.UpdatePeriod);

            defaults.NotifyByEmail = true;
            defaults.EMailAddress = "user@example.org";
            defaults.UpdatePeriod = UpdatePeriod.Weekly;
            defaults.Save();

            var fresh = new Settings();
            Assert.True(fresh.NotifyByEmail);
            Assert.Equal("user@example.org", fresh.EMailAddress);
            Assert.Equal(UpdatePeriod.Weekly, fresh.UpdatePeriod);
            Assert.True(fresh.SendReport);
            Assert.Contains("\"Common\"", File.ReadAllText(Path.Combine(AppInfo.CommonDataDir, "defaultSettings.conf")));
        }
    }
}
