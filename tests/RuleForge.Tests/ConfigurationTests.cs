/*
 * Checks that settings saved for an executable path are read back by a second ConfigurationWorker
 * made for the same path. The test uses a fresh temporary folder that holds an empty app.exe.
 * Plain keys use the indexer or SetSetting with one key, and sectioned keys take a section name.
 * An unknown key or section reads as null.
 */
using System.IO;
using Syvezo.Configuration;
using Xunit;

namespace Syvezo.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void SavedSettingsAreReadBackByASecondWorker()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string exePath = Path.Combine(folder, "app.exe");
            File.WriteAllText(exePath, "");

            ConfigurationWorker writer = new ConfigurationWorker(exePath);
            Assert.Null(writer["RuleSets"]);
            writer["RuleSets"] = "/games/rulesets";
            writer.SetSetting("Modules", "first");
            // A second SetSetting on the same key replaces the first value.
            writer.SetSetting("Modules", "second");
            writer.SetSetting("paths", "cache", "/tmp/cache");
            writer.Save();

            ConfigurationWorker reader = new ConfigurationWorker(exePath);
            Assert.Equal("/games/rulesets", reader["RuleSets"]);
            Assert.Equal("second", reader.GetSetting("Modules"));
            Assert.Equal("/tmp/cache", reader.GetSetting("paths", "cache"));
            Assert.Null(reader.GetSetting("paths", "other"));
            Assert.Null(reader.GetSetting("nosection", "cache"));
            Directory.Delete(folder, true);
        }
    }
}
