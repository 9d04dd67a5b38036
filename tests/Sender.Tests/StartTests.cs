/*
 * Checks that starting the shared environment loads the shipped configuration and opens the main
 * window with its tabs, its user name and the send-ready watcher. It also checks that the file
 * trace listener rolls over a log that is already past its size limit.
 */
using System.IO;
using System.Linq;
using DALTEDOR.Sender.Domain;
using DALTEDOR.Sender.Infra;
using Xunit;

namespace Sender.Tests
{
    [Collection("Sender XC")]
    public class StartTests
    {
        public StartTests()
        {
            TestEnvironment.Start();
        }

        [Fact]
        public void StartLoadsShippedSettingsAndCreatesTheMainWindow()
        {
            Assert.True(File.Exists(Path.Combine(Folders.Config, "SenderApplicationSettings.xml")));
            Assert.StartsWith("http://127.0.0.1:", Globals.senderApplicationSettings.WebApiUrl);
            // Exactly these two selectable clients, in this order.
            Assert.Equal(new[] { "1001", "1002" }, Globals.valbaraUppdragsgivare.Uppdragsgivarna.Select(u => u.GPXnr));
            Assert.Contains(Globals.filparOchSokvegarHandler.filpardataSkicka, f => f.ExtensionStanfordClassic == "pri" && f.ExtensionStanford2010 == "hpr");
            Assert.Equal("övriga", Globals.filparOchSokvegarHandler.filpardataHamta.Last().Namn);
            Assert.False(Globals.VisaGrundinstellningar);
            Assert.True(Directory.Exists(Folders.FullFolder(Enums.Filstatus.SendReady)));

            var form = TestEnvironment.MainWindow;
            Assert.Equal(6, TestEnvironment.OnUi(() => form.Controls.Find("tabControl1", true).OfType<System.Windows.Forms.TabControl>().Single().TabPages.Count));
            // The user name comes from the stored settings, which the hub reset test restores
            // afterwards.
            Assert.Equal("sdcgpx123456", TestEnvironment.OnUi(() => form.Controls.Find("textBoxVisatAnvendarnamn", true).Single().Text));
            Assert.NotNull(StatusManager.FilesSendReady.fileSystemWatcher);
        }

        [Fact]
        public void ALogFileAlreadyPastItsLimitIsRolledAtTheNextWrite()
        {
            // A separate folder per run so the listener rolls no other log.
            var folder = Path.Combine(TestEnvironment.DataFolder, "logg-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Ten characters, twenty bytes: the limit counts characters, the file's length bytes.
            File.WriteAllText(Path.Combine(folder, "SenderXC.log"), "åäöåäöåäöå");
            var listener = new FileLogTraceListener("SenderXC") { LogFolder = folder, LogFileBaseName = "SenderXC", MaxFileSize = 15 };
            listener.WriteLine("ny rad");
            listener.Close();

            // The existing file is 20 bytes, which is more than 15. The first write therefore
            // moves it to SenderXC-1.log and starts a new file that holds only the new line.
            Assert.Equal("åäöåäöåäöå", File.ReadAllText(Path.Combine(folder, "SenderXC-1.log")));
            Assert.Equal("ny rad" + System.Environment.NewLine, File.ReadAllText(Path.Combine(folder, "SenderXC.log")));
        }
    }
}
