/*
 * Checks that AppConfig settings survive a write to and a read from a JSON file. A provider is
 * built with the same encryption key and encrypted-property list as App's own provider, but it
 * points at a temporary file. A new AppConfig is initialized from it, and the test asserts that
 * this creates the file. The test then changes a few settings, writes them, and initializes a
 * second AppConfig from a fresh provider on the same file to compare the values. The temporary
 * file is deleted in finally, even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CabineTRACK.CALVENEX.RGStation;
using Westwind.Utilities.Configuration;
using Xunit;

namespace RGStation.Tests
{
    public class AppConfigTests
    {
        [Fact]
        public void ChangedSettingsAreWrittenAndReadBackByANewAppConfig()
        {
            // The provider App's configuration uses, pointed at a temporary file.
            var appProvider = (JsonFileConfigurationProvider<AppConfig>)App.Configuration.Provider;
            // Casting to the JSON provider and checking its file name ensures the key and
            // encrypted properties copied below come from the program's real configuration.
            Assert.Equal("RGStation.json", Path.GetFileName(appProvider.JsonConfigurationFile));
            string file = Path.Combine(Path.GetTempPath(), "rgstation-test-" + Guid.NewGuid().ToString("N") + ".json");
            // A factory rather than one shared provider, so the second AppConfig reads through a
            // provider that has kept no state from the write.
            Func<JsonFileConfigurationProvider<AppConfig>> newProvider = () => new JsonFileConfigurationProvider<AppConfig>
            {
                JsonConfigurationFile = file,
                EncryptionKey = appProvider.EncryptionKey,
                PropertiesToEncrypt = appProvider.PropertiesToEncrypt
            };
            try
            {
                var config = new AppConfig();
                config.Initialize(newProvider());
                Assert.True(File.Exists(file));

                config.StationName = "STN-7";
                config.Shift2StartTime = new TimeSpan(15, 30, 0);
                config.SQLPassword = "s3cret-pw";
                config.operationModes = new List<OperationMode> { OperationMode.KillTag, OperationMode.ReadTags };
                config.Write();
                // The password must not appear verbatim in the file, yet it must read back as
                // "s3cret-pw" below, so the value is encoded on write and decoded on read.
                Assert.DoesNotContain("s3cret-pw", File.ReadAllText(file));

                var reread = new AppConfig();
                reread.Initialize(newProvider());
                Assert.Equal("STN-7", reread.StationName);
                Assert.Equal(new TimeSpan(15, 30, 0), reread.Shift2StartTime);
                // Shift3StartTime is never set here, so 22:00 has to come from AppConfig's own
                // default and must survive the write and read unchanged.
                Assert.Equal(new TimeSpan(22, 0, 0), reread.Shift3StartTime);
                Assert.Equal("s3cret-pw", reread.SQLPassword);
                // The list is compared element by element, so both the members and their order
                // (KillTag, then ReadTags) must be kept.
                Assert.Equal(new List<OperationMode> { OperationMode.KillTag, OperationMode.ReadTags }, reread.operationModes);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
