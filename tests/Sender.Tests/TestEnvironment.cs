using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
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
    /// <summary>
    /// The program's start as Program.InitializeAndStart runs it: folders under a fresh
    /// ALLUSERSPROFILE, settings loaded from the shipped files, logging to SenderXC.log; beside it the
    /// hub stand-in's folder and the web API stand-in on the address of the shipped settings.
    /// </summary>
    public static class TestEnvironment
    {
        private static readonly object Lock = new object();
        private static bool _started;
        private static WebApiStandIn _webApi;

        public static string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "senderxc-tests-" + Guid.NewGuid().ToString("N"));
        public static string WebApiData => Path.Combine(DataFolder, "webapi");
        public static LocalHub Hub { get; private set; }

        /// <summary>The main window; creating it sets up the StatusManager as the program does.</summary>
        public static FormSender MainWindow { get; private set; }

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
                Hub = LocalHub.FromSettings();
                CopyFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), WebApiData);
                Folders.CustomerDataFolder = Path.Combine(DataFolder, "DALTEDORData");
                Folders.Setup();
                // The shipped settings files, as the installer puts them into Config.
                CopyFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config"), Folders.Config);
                Globals.Initialize();
                Globals.loggerForSender.LogFolder = Folders.Log;
                Globals.loggerForSender.ConfigureLogger(Globals.traceLogger);
                // The form installs its synchronization context on this thread; the tests' blocking
                // waits must not post back to a thread that runs no message loop.
                var context = SynchronizationContext.Current;
                MainWindow = new FormSender();
                _ = MainWindow.Handle;
                SynchronizationContext.SetSynchronizationContext(context);
                _started = true;
            }
        }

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

        public static string Log()
        {
            using (var stream = new FileStream(Path.Combine(Folders.Log, "SenderXC.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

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
