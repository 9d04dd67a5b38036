using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using DALTEDOR.Sender.Domain;
using DALTEDOR.Sender.Infra;
using DALTEDOR.Sender.Pres;
using Selnera.Produktion.SenderFrontendApi.Contracts.Models.Enums;
using Xunit;

namespace Sender.Tests
{
    /// <summary>
    /// The program's web API calls against the web API stand-in.
    /// </summary>
    [Collection("Sender XC")]
    public class WebApiTests
    {
        public WebApiTests()
        {
            TestEnvironment.StartWebApi();
        }

        private static string StoredConnectionStringFile => Path.Combine(Folders.Config, "connstring.txt");

        [Fact]
        public void VerifyingSdcidStoresTheConnectionStringByPinOrSftpPasswordAndRefusesAWrongPin()
        {
            try
            {
                Globals.iotHubConnectionStringRepository.Reset();
                // Starting from a reset store, a wrong PIN and a wrong password must both be
                // refused.
                Assert.False(IotHelper.TrySetConnectionStringByPinCode("sdcgpx123456", "0000"));
                Assert.False(IotHelper.TrySetConnectionStringBySftpCredentials("sdcgpx123456", "fel-losen"));
                // The refused attempts leave the store as Reset leaves it: the file exists and is
                // empty.
                Assert.Equal("", File.ReadAllText(StoredConnectionStringFile));

                Assert.True(IotHelper.TrySetConnectionStringByPinCode("sdcgpx123456", "4711"));
                // The device id is the user name, a hyphen and this machine's name.
                var deviceId = "sdcgpx123456-" + IotHelper.GetMachineName();
                Assert.Equal(deviceId, IotHelper.GetDeviceId());
                // The stored file holds the connection string in a form that does not show the
                // key, yet LoadAndDecrypt gives it back in full.
                Assert.DoesNotContain("SharedAccessKey", File.ReadAllText(StoredConnectionStringFile));
                // The key is the last segment of the connection string. For example,
                // "…;SharedAccessKey=abc" gives "SharedAccessKey=abc", and cutting its
                // 16-character prefix leaves "abc", which must equal the key the hub holds for the
                // device.
                Assert.Equal(TestEnvironment.Hub.ReadDevice(deviceId).Value<string>("key"),
                             Globals.iotHubConnectionStringRepository.LoadAndDecrypt().Split(';').Last().Substring("SharedAccessKey=".Length));

                // Resets first, so that the password path has to store the string on its own.
                Globals.iotHubConnectionStringRepository.Reset();
                Assert.True(IotHelper.TrySetConnectionStringBySftpCredentials("sdcgpx123456", "hemligt-losen"));
                Assert.Equal(deviceId, IotHelper.GetDeviceId());
            }
            finally
            {
                // Leaves no stored connection string, so later tests connect only when they mean
                // to.
                Globals.iotHubConnectionStringRepository.Reset();
            }
        }

        [Fact]
        public void ContactDetectorFollowsTheWebApi()
        {
            // Records the order of the contact events, so the last entry shows the most recent
            // change.
            var events = new List<string>();
            Globals.hostContactDetector.OnHasContact += () => events.Add("contact");
            Globals.hostContactDetector.OnHasNoContact += () => events.Add("no contact");
            try
            {
                Globals.hostContactDetector.CheckConnectivityAsync().Wait();
                Assert.True(Globals.hostContactDetector.IsConnectedToApi());

                TestEnvironment.StopWebApi();
                Globals.hostContactDetector.CheckConnectivityAsync().Wait();
                Assert.False(Globals.hostContactDetector.IsConnectedToApi());
                // The loss of the API must fire the no-contact event.
                Assert.Equal("no contact", events.Last());
            }
            finally
            {
                TestEnvironment.StartWebApi();
                Globals.hostContactDetector.CheckConnectivityAsync().Wait();
            }
            // The check after the restart must have fired the contact event last.
            Assert.Equal("contact", events.Last());
        }

        [Fact]
        public void ContractNumbersAreValidatedAgainstTheWebApi()
        {
            var numbers = new List<string> { "12345678", "22345678", "32345678", "42345678", "99999999" };
            var result = new AonumValidatorCallingPf().Validate(numbers, "1001", new WebserviceHelperPF());

            Assert.Equal(Enums.WebbserviceReturnStatus.Svar, result.ResultHeader);
            Assert.Equal(numbers, result.ResultRows.Select(r => r.SentAvtalsobjektnummer));
            Assert.False(result.IsEveryRowOK);
            Assert.True(new AonumValidatorCallingPf().Validate(new List<string> { "12345678", "32345678" }, "1001", new WebserviceHelperPF()).IsEveryRowOK);
        }

        [Fact]
        public void MalformedNumberWrongKeyAndSilentServerGiveTheirOwnAnswers()
        {
            var malformed = new AonumValidatorCallingPf().Validate(new List<string> { "12ab" }, "1001", new WebserviceHelperPF());
            // A number that is not all digits is reported per row as VonumError.
            Assert.Equal(SenderXCValidationResult.VonumError, malformed.ResultRows.Single().Status);

            // Only the second argument is wrong; the URL and the third argument come from the
            // loaded settings.
            var wrongKey = new WebserviceHelperPF(Globals.senderApplicationSettings.WebApiUrl, "fel", Globals.senderApplicationSettings.WebApiKey);
            Assert.Equal(Enums.WebbserviceReturnStatus.Error, wrongKey.ValidateAvtalsobjektnummerOchUppdragsgivare(new List<string> { "12345678" }, "1001").WebServiceReturnStatus);
            // With the same wrong argument, the update check returns null instead of an answer.
            Assert.Null(wrongKey.CheckDeviceUpdate("", "1.0.0", "0"));

            // Port 0 lets the operating system pick a free port; the listener accepts connections
            // but never replies, so every call runs into the timeout.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            var timeout = Globals.intervalSettings.WebApiTimeout;
            try
            {
                // A short timeout keeps the test from waiting out the configured one.
                Globals.intervalSettings.WebApiTimeout = 500;
                var helper = new WebserviceHelperPF("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/", "x", "y");
                Assert.Equal(Enums.WebbserviceReturnStatus.IngetSvar, helper.ValidateAvtalsobjektnummerOchUppdragsgivare(new List<string> { "12345678" }, "1001").WebServiceReturnStatus);
                // A timeout reaches this caller as the literal text "IngetSvar", not as an
                // exception.
                Assert.Equal("IngetSvar", helper.GetIotConnectionString("sdcgpx123456", "m", "4711"));
            }
            finally
            {
                // Restores the shared timeout even if an assertion failed.
                Globals.intervalSettings.WebApiTimeout = timeout;
                silent.Stop();
            }
        }

        /// <summary>The clients that Grundinställningar offers, read as it opens, and the dialog closed again.</summary>
        private static List<string> ClientsInGrundinstellningar() => TestEnvironment.OnUi(() =>
        {
            var settings = new FormSenderSettings();
            // Showing the dialog runs its load, which fills the client list.
            settings.Show();
            var list = (ComboBox)settings.Controls.Find("comboBoxUppdragsgivare", true).Single();
            // GetItemText gives the text the combo box displays for each item.
            var clients = list.Items.Cast<object>().Select(list.GetItemText).ToList();
            settings.Close();
            return clients;
        });

        [Fact]
        public void UpdateCheckFindsNothingNewerThenDownloadsAPublishedConfiguration()
        {
            Globals.hostContactDetector.CheckConnectivityAsync().Wait();
            Assert.False(Upgrader.CheckDeviceUpdate("", VersionHelper.GetSenderBinaryVersion(), VersionHelper.GetCurrentConfigVersion()));
            Assert.DoesNotContain("Nya Skog", ClientsInGrundinstellningar());

            var updates = Path.Combine(TestEnvironment.WebApiData, "updates");
            var clients = File.ReadAllText(Path.Combine(Folders.Config, "SenderUppdragsgivareLista.xml"))
                              .Replace("</Uppdragsgivarna>", "<Uppdragsgivare><Namn>Nya Skog</Namn><GPXnr>1003</GPXnr></Uppdragsgivare></Uppdragsgivarna>");
            File.WriteAllText(Path.Combine(updates, "SenderUppdragsgivareLista.xml"), clients);
            // The update index is a version number, a semicolon and the file to fetch.
            File.WriteAllText(Path.Combine(updates, "config.txt"), "7;SenderUppdragsgivareLista.xml");
            try
            {
                // Raises the config-updated event, which a closed Grundinställningar no longer hears.
                Assert.True(Upgrader.CheckDeviceUpdate("", VersionHelper.GetSenderBinaryVersion(), VersionHelper.GetCurrentConfigVersion()));
                // The new client appears only in a dialog opened after the update.
                Assert.Contains("Nya Skog", ClientsInGrundinstellningar());
                Assert.Equal("7", Globals.deviceSettingsRepository.Load().ConfigVersion);
                // Now that the version is 7, the same check finds nothing newer.
                Assert.False(Upgrader.CheckDeviceUpdate("", VersionHelper.GetSenderBinaryVersion(), VersionHelper.GetCurrentConfigVersion()));
            }
            finally
            {
                // Empties the update index again so later update checks find nothing.
                File.WriteAllText(Path.Combine(updates, "config.txt"), "0;");
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "SenderUppdragsgivareLista.xml"), Path.Combine(Folders.Config, "SenderUppdragsgivareLista.xml"), true);
                // Reloads the in-memory client list from the restored file.
                Globals.valbaraUppdragsgivare = Globals.valbaraUppdragsGivareRepository.Load();
                Globals.deviceSettings.ConfigVersion = "0";
            }
        }
    }
}
