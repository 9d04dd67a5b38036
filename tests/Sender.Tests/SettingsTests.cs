/*
 * Checks two start rules on the shared environment: a corrupt basic-settings file loads as
 * defaults and sets the first-run flag, and the connection string is stored encrypted and decrypts
 * back. Each test restores the file, the flag or the connection in finally blocks so the rest of
 * the collection sees normal state.
 */
using System.IO;
using DALTEDOR.Sender.Domain;
using DALTEDOR.Sender.Infra;
using Xunit;

namespace Sender.Tests
{
    /// <summary>
    /// The rules the start rests on: unreadable basic settings fall back to the first run, and the
    /// connection string is stored encrypted.
    /// </summary>
    [Collection("Sender XC")]
    public class SettingsTests
    {
        public SettingsTests()
        {
            TestEnvironment.Start();
        }

        [Fact]
        public void UnreadableSettingsFallBackToDefaultsAndTheFirstRun()
        {
            var settingsFile = Path.Combine(Folders.Config, "SenderInstellningar.xml");
            var saved = File.ReadAllText(settingsFile);
            try
            {
                File.WriteAllText(settingsFile, "inte xml");
                var settings = Globals.senderInstellningarRepository.Load();
                // The corrupt file yields default settings, so no user name is present.
                Assert.Null(settings.Anvendarnamn);
                Assert.True(Globals.VisaGrundinstellningar);
                // A second load of the same corrupt file must also return settings.
                Assert.NotNull(Globals.senderInstellningarRepository.Load());
            }
            finally
            {
                File.WriteAllText(settingsFile, saved);
                Globals.VisaGrundinstellningar = false;
            }
        }

        [Fact]
        public void ConnectionStringIsStoredEncryptedAndReadBack()
        {
            const string connectionString = "HostName=localhub;DeviceId=maskin-1;SharedAccessKey=a2V5";
            TestEnvironment.Hub.RegisterDevice("maskin-1", "a2V5");
            try
            {
                Assert.True(TestEnvironment.OnUi(() => Globals.iotHubConnectionStringRepository.Set(connectionString)));
                var stored = File.ReadAllText(Path.Combine(Folders.Config, "connstring.txt"));
                // The device id must not appear in clear text in the stored file.
                Assert.DoesNotContain("maskin-1", stored);
                Assert.Equal(connectionString, Globals.iotHubConnectionStringRepository.LoadAndDecrypt());
                // A malformed string is refused, and the result is false.
                Assert.False(Globals.iotHubConnectionStringRepository.Set("Error"));
            }
            finally
            {
                TestEnvironment.Disconnect();
            }
        }
    }
}
