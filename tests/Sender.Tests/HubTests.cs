using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using DALTEDOR.Sender.Domain;
using DALTEDOR.Sender.Domain.Messaging;
using DALTEDOR.Sender.Domain.StatusHandling;
using DALTEDOR.Sender.Infra;
using DALTEDOR.Sender.Infra.Messaging;
using Microsoft.Azure.Devices.Client;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sender.Contracts.Commands;
using Xunit;

namespace Sender.Tests
{
    /// <summary>
    /// The hub's jobs through the main window's device client and handlers, connected as Verifiera
    /// connects it, against the hub stand-in and the storage emulator.
    /// </summary>
    [Collection("Sender XC")]
    public class HubTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own device. That keeps
        /// twins, inboxes, events and uploaded blobs from mixing between tests. The id is eight hex
        /// characters taken from a dashless Guid.
        /// </summary>
        private readonly string _deviceId = "maskin-" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public HubTests()
        {
            TestEnvironment.Start();
        }

        public void Dispose()
        {
            TestEnvironment.Disconnect();
        }

        /// <summary>
        /// The default key is the text that the bad-credential test replaces in the returned
        /// string, so the two must stay the same.
        /// </summary>
        private string Register(string key = "a2V5LWZvci10ZXN0")
        {
            TestEnvironment.Hub.RegisterDevice(_deviceId, key);
            return $"HostName=localhub;DeviceId={_deviceId};SharedAccessKey={key}";
        }

        /// <summary>
        /// The connection string is set inside TestEnvironment.Connect, and every test asserts that
        /// the returned result is true before sending anything.
        /// </summary>
        private static bool Connect(string connectionString) => TestEnvironment.Connect(() => Globals.iotHubConnectionStringRepository.Set(connectionString));

        /// <summary>
        /// The type property is what the device's handler uses to pick a command class, and it
        /// defaults to the command's full name followed by the contracts assembly. A string command
        /// is sent as the raw body, which lets a test send malformed JSON; any other command is
        /// serialized with Json.NET. The returned message id is later matched against correlationId
        /// in events or against "Completed message" log lines.
        /// </summary>
        private string Send(object command, string type = null)
        {
            var messageId = Guid.NewGuid().ToString();
            var properties = new JObject
            {
                ["rbs2-content-type"] = "application/json;charset=utf-8",
                ["rbs2-msg-type"] = type ?? $"{command.GetType().FullName}, Sender.Contracts"
            };
            TestEnvironment.Hub.SendToDevice(_deviceId, messageId, properties, command as string ?? JsonConvert.SerializeObject(command));
            return messageId;
        }

        private bool InboxEmpty() => !Directory.EnumerateFiles(Path.Combine(TestEnvironment.Hub.Folder, "devices", _deviceId, "inbox"), "*.json").Any();

        /// <summary>
        /// Only builds a reference to the container in the development storage account; callers
        /// create it when needed.
        /// </summary>
        private static CloudBlobContainer Container(string name) =>
            CloudStorageAccount.DevelopmentStorageAccount.CreateCloudBlobClient().GetContainerReference(name);

        private List<CloudBlockBlob> UploadedBlobs() => TestEnvironment.UploadedBlobs(_deviceId);

        /// <summary>
        /// Hub uploads are read as UTF-8, unlike the send tests, which read ISO-8859-1.
        /// </summary>
        private static string Gunzip(CloudBlockBlob blob) => TestEnvironment.Gunzip(blob, Encoding.UTF8);

        [Fact]
        public void ConnectsAndExchangesTheTwinAndAWrongKeyIsBadCredential()
        {
            var connectionString = Register();
            Assert.True(Connect(connectionString));
            // Reported properties are written some time after the connection opens, so the test
            // polls until the binary version appears.
            Assert.True(TestEnvironment.WaitFor(() => TestEnvironment.Hub.ReadTwin(_deviceId).Reported.Contains("SenderBinaryVersion")));
            Assert.Equal(VersionHelper.GetSenderBinaryVersion(), (string)TestEnvironment.Hub.ReadTwin(_deviceId).Reported["SenderBinaryVersion"]);

            // The desired version is set five above the one stored locally so the device takes it
            // as newer. For example, a stored 3 gives 8, and after handling, the saved settings
            // must hold 8.
            var version = Globals.deviceSettings.LocalTwinDesiredPropertyVersion + 5;
            TestEnvironment.Hub.UpdateTwin(_deviceId, twin =>
            {
                twin["desired"]["LogLevel"] = "Verbose";
                twin["desired"]["$version"] = version;
            });
            // The device echoes the desired log level into its reported properties once it has
            // applied it.
            Assert.True(TestEnvironment.WaitFor(() => TestEnvironment.Hub.ReadTwin(_deviceId).Reported["LogLevel"] as string == "Verbose"));
            Assert.Equal(version, Globals.deviceSettingsRepository.Load().LocalTwinDesiredPropertyVersion);

            // Not waited for: the connection error dialog is modal on the UI thread.
            TestEnvironment.MainWindow.BeginInvoke(new Action(() => Globals.iotHubConnectionStringRepository.Set(connectionString.Replace("a2V5LWZvci10ZXN0", "ZmVs"))));
            // Answer dismisses the connection dialog with OK, and its result must name
            // Bad_Credential. Afterwards the client must remain disconnected.
            Assert.Contains("Bad_Credential", TestEnvironment.Answer("FormConnection", System.Windows.Forms.DialogResult.OK));
            Assert.False(Globals.deviceClient.IsDeviceConnected);
        }

        [Fact]
        public void DistributedFilesAreStoredListedAndAcknowledged()
        {
            // The pin pair is removed and then inserted first because the handler is global.
            // Earlier tests may have added the pair, and the distributing handler must find it
            // before the shipped pairs.
            var pinFolder = Path.Combine(TestEnvironment.DataFolder, "pin-filer");
            Directory.CreateDirectory(pinFolder);
            Globals.filparOchSokvegarHandler.filparensSokvegarHamta.RemoveAll(s => s.FilparetsNamn == "pin");
            Globals.filparOchSokvegarHandler.filparensSokvegarHamta.Insert(0, new FilparetsSokvegar { FilparetsNamn = "pin", ValdStandard = Enums.Standards.StanForD2010, Sokvegar = new List<string> { pinFolder, "" } });
            var container = Container("transmissions");
            container.CreateIfNotExists();
            // Each blob goes under a new Guid prefix, so repeated runs never overwrite each other.
            // A one-hour read-only SAS is appended to the URI because the device downloads the
            // file without account credentials.
            Resource Upload(string name, string text)
            {
                var blob = container.GetBlockBlobReference(Guid.NewGuid() + "/" + name);
                blob.UploadText(text);
                var sas = blob.GetSharedAccessSignature(new SharedAccessBlobPolicy { Permissions = SharedAccessBlobPermissions.Read, SharedAccessExpiryTime = DateTimeOffset.UtcNow.AddHours(1) });
                return new Resource(blob.Uri + sas, ResourceType.Pin) { Name = name };
            }
            Assert.True(Connect(Register()));

            // One command a file, the next after the Historik refresh that the main window posted for
            // the first: that refresh reloads the list which the next handler writes.
            var messageId = Send(new DistributeEnvelopeTransmissionCommand(new List<Resource> { Upload("tall.pin", "pin-innehåll") }));
            Assert.True(TestEnvironment.WaitFor(() => TestEnvironment.Hub.ReadEvents(_deviceId).Any(e => (string)e["correlationId"] == messageId)));
            // An empty action on the UI thread returns only after the work queued before it, which
            // includes the refresh posted for the first file.
            TestEnvironment.OnUi(() => { });
            var second = Send(new DistributeEnvelopeTransmissionCommand(new List<Resource> { Upload("gran.apt", "apt-innehåll") }));
            Assert.True(TestEnvironment.WaitFor(() => TestEnvironment.Hub.ReadEvents(_deviceId).Any(e => (string)e["correlationId"] == second)));

            Assert.Equal("pin-innehåll", File.ReadAllText(Path.Combine(pinFolder, "tall.pin")));
            // The apt file has no matching path pair, so it lands in the general download folder.
            // The pin file goes to the folder registered above.
            Assert.Equal("apt-innehåll", File.ReadAllText(Path.Combine(Folders.Download, "gran.apt")));
            // The status list belongs to the UI, so it is read through OnUi on every poll.
            List<string> Received() => Enumerable.Range(0, StatusManager.FilesReceiveCompleted.Count).Select(i => StatusManager.FilesReceiveCompleted.ItemAt(i).Filename).ToList();
            Assert.True(TestEnvironment.WaitFor(() => TestEnvironment.OnUi(Received).Contains("tall.pin") && TestEnvironment.OnUi(Received).Contains("gran.apt")));
            // Single also checks that exactly one feedback event was sent for the first command.
            var feedback = TestEnvironment.Hub.ReadEvents(_deviceId).Single(e => (string)e["correlationId"] == messageId);
            Assert.Equal("TransmissionFeedback", (string)feedback["properties"]["messageType"]);
            Assert.Contains(messageId, (string)feedback["body"]);
        }

        [Fact]
        public void FailedFileMovesToInvalidWithAnErrorMessage()
        {
            // The original file is written under its plain name, while the command names it with a
            // prefix. The handler is expected to find avverkning.pri in the originals and move it
            // to the invalid folder.
            File.WriteAllText(Path.Combine(Folders.OriginalFiles, "avverkning.pri"), "1 1\n");
            Assert.True(Connect(Register()));

            Send(new SetFileFailedCommand("20261214-avverkning.pri", "Filen saknar avtalsobjekt.", "Felaktig fil"));

            // The main window lists the new error message as unopened.
            var errorFile = SetFileFailedExtensions.ComposeErrorFileName("20261214-avverkning.pri");
            // The error file name is composed from the prefixed name, and the test waits until the
            // UI list shows it as unopened.
            Assert.True(TestEnvironment.WaitFor(() => TestEnvironment.OnUi(() => Enumerable.Range(0, StatusManager.FilesUnopenedErrorMessages.Count).Any(i => StatusManager.FilesUnopenedErrorMessages.ItemAt(i).Filename == errorFile))));
            Assert.True(File.Exists(Path.Combine(Folders.InvalidFiles, "avverkning.pri")));
            Assert.False(File.Exists(Path.Combine(Folders.OriginalFiles, "avverkning.pri")));
            var content = new ErrorFileContentRepository().LoadByFullPath(Path.Combine(Folders.ErrorFiles, errorFile));
            Assert.Contains("Felaktig fil", content.ToString());
            Assert.Contains("Filen saknar avtalsobjekt.", content.ToString());
        }

        [Fact]
        public void FeedbackIsSavedUnreadAndACodeBelowOneIsRefused()
        {
            Assert.True(Connect(Register()));
            // The repository may already hold feedback from earlier tests, so counts are compared
            // against this starting value.
            var before = Globals.fileFeedbackRepository.Load().Count;

            // The first command carries one entry with code 0, and the second carries codes 1 and
            // 2. Only those two entries may be saved.
            Send(new SetFileFeedbackCommand("stock.hpr", new List<FileFeedback> { new FileFeedback("Volym avviker", "Kontroll", 0) }));
            Send(new SetFileFeedbackCommand("stock.hpr", new List<FileFeedback> { new FileFeedback("Klar", "Mottagen", 1), new FileFeedback("Kontrollerad", "Mottagen", 2) }));

            // Waiting for both conditions ensures that both messages were consumed and their
            // entries persisted before the checks.
            Assert.True(TestEnvironment.WaitFor(() => InboxEmpty() && Globals.fileFeedbackRepository.Load().Count == before + 2));
            var saved = Globals.fileFeedbackRepository.Load();
            Assert.Equal(before + 2, saved.Count);
            Assert.DoesNotContain(saved, f => f.Message == "Volym avviker");
            // At least two, because unread feedback from earlier tests can raise the count.
            Assert.True(Globals.fileFeedbackRepository.Unopened() >= 2);
            var read = Globals.fileFeedbackRepository.MarkAsRead(saved.First(f => f.Message == "Klar").Id.ToString());
            Assert.True(read.Opened);
            // Deleting every entry for stock.hpr brings the count back to the starting value for
            // later tests.
            Globals.fileFeedbackRepository.Delete(saved.Where(f => f.FileName == "stock.hpr").Select(f => f.Id.ToString()).ToArray());
            Assert.Equal(before, Globals.fileFeedbackRepository.Load().Count);
        }

        [Fact]
        public void LogAndOriginalFileAreUploadedGzipped()
        {
            Globals.traceLogger.Info("Loggrad för uppladdningstest");
            // Flushing puts the log line on disk before the upload command reads the log.
            Globals.traceLogger.Flush();
            File.WriteAllText(Path.Combine(Folders.OriginalFiles, "original.hpr"), "<Original/>");
            Assert.True(Connect(Register()));

            Send(new SendLogsToSelneraCommand());
            // The command names the file with a .gz ending, while the uploaded blob ends in
            // original.hpr.org.gz.
            Send(new SendOriginalFileToSelneraCommand { Filename = "original.hpr.gz" });

            // The device is new, so exactly two blobs means both uploads finished. The wait is
            // longer because uploads involve compression and the storage emulator.
            Assert.True(TestEnvironment.WaitFor(() => UploadedBlobs().Count == 2, 30000));
            Assert.Contains("Loggrad för uppladdningstest", Gunzip(UploadedBlobs().Single(b => b.Name.EndsWith(".log.gz"))));
            Assert.Equal("<Original/>", Gunzip(UploadedBlobs().Single(b => b.Name.EndsWith("original.hpr.org.gz"))));
        }

        [Fact]
        public void ResetClearsTheConnectionAndANewConnectionStringConnectsAgain()
        {
            var connectionString = Register();
            Assert.True(Connect(connectionString));

            Send(new ResetIoTConnectionCommand());

            // A reset drops the global device client, then clears the stored connection string and
            // the user name. The UI text box is emptied afterwards on the UI thread.
            Assert.True(TestEnvironment.WaitFor(() => Globals.deviceClient == null));
            Assert.Equal("", Globals.iotHubConnectionStringRepository.LoadAndDecrypt());
            Assert.False(Globals.iotHubConnectionStringRepository.IsValid());
            Assert.Null(Globals.senderInstellningarRepository.Load().Anvendarnamn);
            Assert.True(TestEnvironment.WaitFor(() => TestEnvironment.OnUi(() => TestEnvironment.MainWindow.Controls.Find("textBoxVisatAnvendarnamn", true).Single().Text) == ""));

            // The test reconnects and restores the user name because later tests in the collection
            // read it from settings and from the main window.
            Assert.True(Connect(connectionString));
            Globals.senderInstellningar.Anvendarnamn = "sdcgpx123456";
            Globals.senderInstellningarRepository.Save(Globals.senderInstellningar);
        }

        [Fact]
        public void UnknownOrBrokenCommandsAreSkippedAndTheNextIsHandled()
        {
            Assert.True(Connect(Register()));

            // The unknown type and the malformed JSON are sent first, and a valid command last, so
            // handling the last proves the queue was not blocked. For example, with three messages
            // sent, the inbox ends empty while only the third shows as completed in the log.
            var unknown = Send("{}", "Sender.Contracts.Commands.OkandCommand, Sender.Contracts");
            var broken = Send("{ inte json", $"{typeof(SetDevicePropertiesCommand).FullName}, Sender.Contracts");
            var properties = Send(new SetDevicePropertiesCommand(_deviceId, 3));

            Assert.True(TestEnvironment.WaitFor(() => InboxEmpty() && TestEnvironment.Log().Contains("Completed message '" + properties + "'")));
            Assert.DoesNotContain("Completed message '" + unknown + "'", TestEnvironment.Log());
            Assert.DoesNotContain("Completed message '" + broken + "'", TestEnvironment.Log());
            // Skipping bad messages must not drop the connection.
            Assert.True(Globals.deviceClient.IsDeviceConnected);
        }
    }
}
