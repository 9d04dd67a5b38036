using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DALTEDOR.Sender.Domain;
using DALTEDOR.Sender.Infra;
using DALTEDOR.Sender.Pres;
using Microsoft.Azure.Devices.Client;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using SenderWebApi;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sender.Tests
{
    /// <summary>All test classes run in this collection; when it ends, the data folder goes.</summary>
    [CollectionDefinition("Sender XC")]
    public class SenderCollection : ICollectionFixture<SenderCollection.DataFolderRemoval>
    {
        public class DataFolderRemoval : IDisposable
        {
            public void Dispose()
            {
                // The main window still runs; a file it writes during the first try goes on the second.
                try
                {
                    Directory.Delete(TestEnvironment.DataFolder, true);
                }
                catch (IOException)
                {
                    Thread.Sleep(500);
                    Directory.Delete(TestEnvironment.DataFolder, true);
                }
            }
        }
    }

    /// <summary>
    /// The program's start as Program.InitializeAndStart runs it: folders under a fresh
    /// ALLUSERSPROFILE with the shipped settings files and saved basic settings, settings loaded,
    /// logging to SenderXC.log, and the main window on a UI thread of its own; beside it the hub
    /// stand-in's folder and the web API stand-in on the address of the shipped settings.
    /// </summary>
    public static class TestEnvironment
    {
        private static readonly object Lock = new object();
        private static bool _started;
        private static WebApiStandIn _webApi;

        public static string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "senderxc-tests-" + Guid.NewGuid().ToString("N"));
        public static string WebApiData => Path.Combine(DataFolder, "webapi");
        public static LocalHub Hub { get; private set; }

        /// <summary>The main window, loaded and shown, running its own message loop.</summary>
        public static FormSender MainWindow { get; private set; }

        /// <summary>The main window's send pipeline.</summary>
        public static FileProcessingServiceSend SendService =>
            (FileProcessingServiceSend)typeof(FormSender).GetField("fileProcessingServiceSend", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(MainWindow);

        public static void Start()
        {
            lock (Lock)
            {
                if (_started)
                {
                    return;
                }
                Environment.SetEnvironmentVariable("ALLUSERSPROFILE", DataFolder);
                Environment.SetEnvironmentVariable("SENDERXC_IOTHUB", Path.Combine(DataFolder, "iothub"));
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(DataFolder, "xdg"));
                Hub = LocalHub.FromSettings();
                CopyFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), WebApiData);
                Folders.CustomerDataFolder = Path.Combine(DataFolder, "DALTEDORData");
                Folders.Setup();
                // The shipped settings files, as the installer puts them into Config, and the
                // basic settings as Grundinställningar saves them, so no first-run dialog opens.
                CopyFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config"), Folders.Config);
                Globals.senderInstellningarRepository.Save(new SenderInstellningar
                {
                    Anvendarnamn = "sdcgpx123456",
                    ValdUppdragsgivare = new Uppdragsgivare("Norra Skogsbolaget", "1001"),
                    UtforandeAvverkningsforetag = "1234500042",
                    MaskinensIdHosUppdragsgivarna = new List<MaskinensIdHosUppdragsgivaren> { new MaskinensIdHosUppdragsgivaren("1001", "4242", "") }
                });
                Globals.Initialize();
                Globals.loggerForSender.LogFolder = Folders.Log;
                Globals.loggerForSender.ConfigureLogger(Globals.traceLogger);

                var shown = new ManualResetEventSlim();
                var uiThread = new Thread(() =>
                {
                    MainWindow = new FormSender();
                    MainWindow.Shown += (sender, e) => shown.Set();
                    Application.Run(MainWindow);
                }) { IsBackground = true };
                uiThread.SetApartmentState(ApartmentState.STA);
                uiThread.Start();
                shown.Wait();
                _started = true;
            }
        }

        /// <summary>Runs on the main window's UI thread, as a click does.</summary>
        public static void OnUi(Action action) => MainWindow.Invoke(action);

        public static T OnUi<T>(Func<T> function) => (T)MainWindow.Invoke(function);

        /// <summary>
        /// Stores the connection string as Verifiera does; returns whether the main window's device
        /// client then connects.
        /// </summary>
        public static bool Connect(Func<bool> store)
        {
            var previous = Globals.deviceClient;
            return OnUi(store) && WaitFor(() => Globals.deviceClient != null && Globals.deviceClient != previous && Globals.deviceClient.IsDeviceConnected);
        }

        /// <summary>Forgets the connection string, as a reset does, so that the next one connects anew.</summary>
        public static void Disconnect() => OnUi(() => Globals.iotHubConnectionStringRepository.Reset());

        /// <summary>
        /// Waits for a modal dialog of the UI thread and answers it as its button would; returns the
        /// texts it showed.
        /// </summary>
        public static string Answer(string formType, DialogResult result)
        {
            Form dialog = null;
            Assert.True(WaitFor(() => (dialog = OnUi(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == formType))) != null));
            return OnUi(() =>
            {
                var texts = string.Join("\n", Texts(dialog));
                dialog.DialogResult = result;
                return texts;
            });
        }

        private static IEnumerable<string> Texts(Control control) => new[] { control.Text }.Concat(control.Controls.Cast<Control>().SelectMany(Texts));

        public static void StartWebApi()
        {
            Start();
            if (_webApi == null)
            {
                _webApi = new WebApiStandIn(WebApiData);
                _webApi.Start();
            }
        }

        public static void StopWebApi()
        {
            _webApi?.Dispose();
            _webApi = null;
        }

        /// <summary>The blobs uploaded for a device, in the hub's upload container of the emulator.</summary>
        public static List<CloudBlockBlob> UploadedBlobs(string deviceId)
        {
            var container = CloudStorageAccount.DevelopmentStorageAccount.CreateCloudBlobClient().GetContainerReference(LocalHub.UploadContainer);
            container.CreateIfNotExists();
            return container.ListBlobs(deviceId + "/", true).OfType<CloudBlockBlob>().ToList();
        }

        public static string Gunzip(CloudBlockBlob blob, Encoding encoding)
        {
            using (var stream = new MemoryStream())
            {
                blob.DownloadToStream(stream);
                stream.Position = 0;
                using (var reader = new StreamReader(new GZipStream(stream, CompressionMode.Decompress), encoding))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>SenderXC.log, as Loggar › Systemhändelser reads it.</summary>
        public static string Log() => FormSenderLogg.ReadLog();

        /// <summary>Waits up to the timeout for the condition; returns whether it came true.</summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 15000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (DateTime.UtcNow < end)
            {
                if (condition())
                {
                    return true;
                }
                Thread.Sleep(100);
            }
            return condition();
        }

        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(to, file.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }
    }
}
