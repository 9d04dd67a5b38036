using System;
using System.IO;
using DALTEDOR.Sender.Domain;
using DALTEDOR.Sender.Infra;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Sender.Tests
{
    /// <summary>
    /// The program's start as Program.InitializeAndStart runs it: folders under a fresh
    /// ALLUSERSPROFILE, settings loaded from the shipped files, logging to SenderXC.log.
    /// </summary>
    public static class TestEnvironment
    {
        private static readonly object Lock = new object();
        private static bool _started;

        public static string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "senderxc-tests-" + Guid.NewGuid().ToString("N"));

        public static void Start()
        {
            lock (Lock)
            {
                if (_started)
                {
                    return;
                }
                Environment.SetEnvironmentVariable("ALLUSERSPROFILE", DataFolder);
                Folders.CustomerDataFolder = Path.Combine(DataFolder, "DALTEDORData");
                Folders.Setup();
                Globals.Initialize();
                Globals.loggerForSender.LogFolder = Folders.Log;
                Globals.loggerForSender.ConfigureLogger(Globals.traceLogger);
                _started = true;
            }
        }
    }
}
