using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using DALTEDOR.Sender.Domain;
using DALTEDOR.Sender.Infra;
using Microsoft.Azure.Devices.Client;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Xunit;

namespace Sender.Tests
{
    /// <summary>
    /// The send job: watched folder, checks and completion, contract-number validation against the
    /// web API stand-in, compression and upload to the storage emulator, as FormSender joins the parts.
    /// </summary>
    public class SendingTests : IDisposable
    {
        private readonly FileProcessingServiceSend _service;
        private readonly string _watched = Path.Combine(TestEnvironment.DataFolder, "maskin-" + Guid.NewGuid().ToString("N").Substring(0, 6));
        private string _deviceId;

        public SendingTests()
        {
            TestEnvironment.StartWebApi();
            Globals.hostContactDetector.CheckConnectivityAsync().Wait();
            _service = new FileProcessingServiceSend();
            var settings = Globals.senderInstellningar;
            settings.Anvendarnamn = "sdcgpx123456";
            settings.ValdUppdragsgivare = new Uppdragsgivare("Norra Skogsbolaget", "1001");
            settings.UtforandeAvverkningsforetag = "1234500042";
            settings.MaskinensIdHosUppdragsgivarna = new List<MaskinensIdHosUppdragsgivaren> { new MaskinensIdHosUppdragsgivaren("1001", "4242", "") };
            Assert.True(IotHelper.TrySetConnectionStringByPinCode("sdcgpx123456", "4711"));
            _deviceId = IotHelper.GetDeviceId();
            HubConnection.Connect(Globals.IotHubConnectionString, new List<string>());
            Assert.True(TestEnvironment.WaitFor(() => Globals.hostContactDetector.IsConnectedToIot()));

            _service.fileSender.OnFileSentOk += FileMover.AddFileInfoToHistoryAndDeleteFile;
            _service.HasFilesToProcess = () => new[]
            {
                Enums.Filstatus.SendUnprocessed, Enums.Filstatus.SendProcessing, Enums.Filstatus.SendUnvalidatedObjectDefinition, Enums.Filstatus.SendValidatingObjectDefinition,
                Enums.Filstatus.SendUnvalidatedSlutvalidering, Enums.Filstatus.SendValidatingSlutvalidering, Enums.Filstatus.SendCompressable,
                Enums.Filstatus.SendCompressed, Enums.Filstatus.SendQueued, Enums.Filstatus.SendCurrently
            }.Any(status => DALTEDOR.Sender.Infra.Utilities.AnyFileInFolder(status));
        }

        public void Dispose()
        {
            _service.HasFilesToProcess = () => false;
            Globals.IoTCancellationTokenSource.Cancel();
            Globals.deviceClient?.DisposeAsync().AsTask().Wait();
            Globals.deviceClient = null;
            Globals.iotHubConnectionStringRepository.Reset();
        }

        private static string Example(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "examples", name);

        private List<CloudBlockBlob> Uploaded() => TestEnvironment.UploadedBlobs(_deviceId);

        private static string Gunzip(CloudBlockBlob blob) => TestEnvironment.Gunzip(blob, System.Text.Encoding.GetEncoding("ISO-8859-1"));

        [Fact]
        public void WatchedFilesAreCheckedCompletedValidatedAndUploaded()
        {
            Directory.CreateDirectory(_watched);
            var pair = Globals.filparOchSokvegarHandler.filpardataSkicka.Single(f => f.ExtensionStanfordClassic == "pri");
            pair.ValdStandard = Enums.Standards.StanForDClassic;
            pair.Sokvegar = new List<string> { _watched, "" };
            Globals.stanfordFiltypFileWatcherManager.SetUpFilewatchersForBevakadeFiltyper();
            var before = Uploaded().Select(b => b.Name).ToList();

            File.Copy(Example("exempel.pri"), Path.Combine(_watched, "exempel.pri"));
            File.Copy(Example("exempel.hpr"), Path.Combine(Folders.SendToDaltedor, "exempel.hpr"));

            Assert.True(TestEnvironment.WaitFor(() => Directory.GetFiles(Folders.FullFolder(Enums.Filstatus.SendReady)).Length == 2));
            Assert.True(File.Exists(Path.Combine(Folders.OriginalFiles, "exempel.pri")));
            Assert.True(File.Exists(Path.Combine(Folders.OriginalFiles, "exempel.hpr")));
            Assert.False(File.Exists(Path.Combine(_watched, "exempel.pri")));

            StatusManager.FilesSendReady.Load();
            FileMover.MoveSelectedFilesFromSendReadyAndSendCancelled(StatusManager.FilesSendReady.Files);

            Assert.True(TestEnvironment.WaitFor(() => Uploaded().Count == before.Count + 2, 60000));
            var sent = Uploaded().Where(b => !before.Contains(b.Name)).ToList();
            var pri = Gunzip(sent.Single(b => b.Name.EndsWith("exempel.pri.gz")));
            Assert.Contains("2990 1 \n1001~", pri.Replace("\r", ""));
            Assert.Contains("3 2 \n4242~", pri);
            Assert.Contains("34 2 \n1234500042~", pri);
            var hpr = Gunzip(sent.Single(b => b.Name.EndsWith("exempel.hpr.gz")));
            Assert.Contains("<var2990_t1>1001</var2990_t1>", hpr);
            Assert.Contains("<MachineUserID>4242</MachineUserID>", hpr);
            var history = new SimpleFileInfoListRepository().Load(Enums.Filstatus.SendCompleted).listOfSimpleFileInfo.Select(f => f.Filename).ToList();
            Assert.Contains(history, name => name.EndsWith("exempel.pri.gz"));
            Assert.Contains(history, name => name.EndsWith("exempel.hpr.gz"));
        }
    }
}
