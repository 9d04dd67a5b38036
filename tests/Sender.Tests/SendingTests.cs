using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using DALTEDOR.Sender.Domain;
using DALTEDOR.Sender.Infra;
using Microsoft.Azure.Devices.Client;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Xunit;

namespace Sender.Tests
{
    /// <summary>
    /// The send job through the main window's send pipeline: watched folder, checks and completion,
    /// contract-number validation against the web API stand-in, compression and upload to the
    /// storage emulator, with the basic settings of TestEnvironment.
    /// </summary>
    [Collection("Sender XC")]
    public class SendingTests : IDisposable
    {
        private readonly FileProcessingServiceSend _service;
        /// <summary>
        /// A new folder per test instance, so no watcher set up by an earlier test also picks up
        /// these files.
        /// </summary>
        private readonly string _watched = Path.Combine(TestEnvironment.DataFolder, "maskin-" + Guid.NewGuid().ToString("N").Substring(0, 6));
        private readonly string _deviceId;

        public SendingTests()
        {
            TestEnvironment.StartWebApi();
            // The connectivity check runs before connecting so the host contact detector has a
            // current result for the web API.
            Globals.hostContactDetector.CheckConnectivityAsync().Wait();
            _service = TestEnvironment.SendService;
            Assert.True(TestEnvironment.Connect(() => IotHelper.TrySetConnectionStringByPinCode("sdcgpx123456", "4711")));
            _deviceId = IotHelper.GetDeviceId();
            // Uploads need the detector to report an IoT connection, so the constructor does not
            // return until it does.
            Assert.True(TestEnvironment.WaitFor(() => Globals.hostContactDetector.IsConnectedToIot()));
        }

        public void Dispose()
        {
            TestEnvironment.Disconnect();
        }

        /// <summary>
        /// Example files are copied next to the test binaries in an examples folder.
        /// </summary>
        internal static string Example(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "examples", name);

        private List<CloudBlockBlob> Uploaded() => TestEnvironment.UploadedBlobs(_deviceId);

        /// <summary>
        /// Read with ISO-8859-1, the same encoding Drop uses to write the files.
        /// </summary>
        private static string Gunzip(CloudBlockBlob blob) => TestEnvironment.Gunzip(blob, System.Text.Encoding.GetEncoding("ISO-8859-1"));

        /// <summary>
        /// A file written elsewhere and moved into a watched folder, so the watcher never meets it
        /// half written (within one process the open file would also lock it out).
        /// </summary>
        private static void Drop(string folder, string name, string content)
        {
            // The temporary name is a new Guid in the data folder, which no watcher observes.
            var temporary = Path.Combine(TestEnvironment.DataFolder, Guid.NewGuid().ToString("N"));
            File.WriteAllText(temporary, content, System.Text.Encoding.GetEncoding("ISO-8859-1"));
            File.Move(temporary, Path.Combine(folder, name));
        }

        /// <summary>A file arriving in the "Skicka till DALTEDOR" folder, then sent as Skicka sends the checked files.</summary>
        private static void SendThroughTheWatchedFolder(string name, string content)
        {
            Drop(Folders.SendToDaltedor, name, content);
            var ready = Path.Combine(Folders.FullFolder(Enums.Filstatus.SendReady), name);
            // The watcher and its checks run asynchronously, so the test polls for the file in the
            // send-ready folder before moving it.
            Assert.True(TestEnvironment.WaitFor(() => File.Exists(ready)));
            FileMover.MoveSelectedFilesFromSendReadyAndSendCancelled(new List<ExtendedFileInfo> { new ExtendedFileInfo(ready) { Status = Enums.Filstatus.SendReady } });
        }

        [Fact]
        public void WatchedFilesAreCheckedCompletedValidatedAndUploaded()
        {
            Directory.CreateDirectory(_watched);
            // The classic pri pair is pointed at the new folder, and the watchers are rebuilt so
            // they read the changed pair.
            var pair = Globals.filparOchSokvegarHandler.filpardataSkicka.Single(f => f.ExtensionStanfordClassic == "pri");
            pair.ValdStandard = Enums.Standards.StanForDClassic;
            pair.Sokvegar = new List<string> { _watched, "" };
            Globals.stanfordFiltypFileWatcherManager.SetUpFilewatchersForBevakadeFiltyper();
            var before = Uploaded().Select(b => b.Name).ToList();

            Drop(_watched, "exempel.pri", File.ReadAllText(Example("exempel.pri")));
            Drop(Folders.SendToDaltedor, "exempel.hpr", File.ReadAllText(Example("exempel.hpr")));

            var ready = Folders.FullFolder(Enums.Filstatus.SendReady);
            Assert.True(TestEnvironment.WaitFor(() => File.Exists(Path.Combine(ready, "exempel.pri")) && File.Exists(Path.Combine(ready, "exempel.hpr"))));
            // The checks keep a copy of each incoming file in the originals folder and take the
            // pri file out of the watched folder.
            Assert.True(File.Exists(Path.Combine(Folders.OriginalFiles, "exempel.pri")));
            Assert.True(File.Exists(Path.Combine(Folders.OriginalFiles, "exempel.hpr")));
            Assert.False(File.Exists(Path.Combine(_watched, "exempel.pri")));

            // Loading re-reads the send-ready folder so the list holds the two new files before
            // they are selected.
            StatusManager.FilesSendReady.Load();
            FileMover.MoveSelectedFilesFromSendReadyAndSendCancelled(StatusManager.FilesSendReady.Files.Where(f => f.Name.StartsWith("exempel")).ToList());

            // Exactly two new blobs, compared with the snapshot. The 60-second limit covers
            // validation, compression and upload of both files.
            Assert.True(TestEnvironment.WaitFor(() => Uploaded().Count == before.Count + 2, 60000));
            var sent = Uploaded().Where(b => !before.Contains(b.Name)).ToList();
            var pri = Gunzip(sent.Single(b => b.Name.EndsWith("exempel.pri.gz")));
            // These are values added during completion, each a header line followed by its value
            // and a tilde. Carriage returns are stripped only for the first check.
            Assert.Contains("2990 1 \n1001~", pri.Replace("\r", ""));
            Assert.Contains("3 2 \n4242~", pri);
            Assert.Contains("34 2 \n1234500042~", pri);
            var hpr = Gunzip(sent.Single(b => b.Name.EndsWith("exempel.hpr.gz")));
            Assert.Contains("<var2990_t1>1001</var2990_t1>", hpr);
            Assert.Contains("<MachineUserID>4242</MachineUserID>", hpr);
            // The send history records the compressed names, so the test matches by ending.
            var history = new SimpleFileInfoListRepository().Load(Enums.Filstatus.SendCompleted).listOfSimpleFileInfo.Select(f => f.Filename).ToList();
            Assert.Contains(history, name => name.EndsWith("exempel.pri.gz"));
            Assert.Contains(history, name => name.EndsWith("exempel.hpr.gz"));
        }

        [Fact]
        public void AutomaticSendTakesAWatchedFileOnWithoutAClick()
        {
            var before = Uploaded().Select(b => b.Name).ToList();
            Globals.senderInstellningar.SkickaAutomatiskt = true;
            try
            {
                // With automatic send on, the file must be uploaded with no call to the mover.
                Drop(Folders.SendToDaltedor, "automatisk.hpr", File.ReadAllText(Example("exempel.hpr")));

                Assert.True(TestEnvironment.WaitFor(() => Uploaded().Any(b => !before.Contains(b.Name) && b.Name.EndsWith("automatisk.hpr.gz")), 30000));
            }
            finally
            {
                // Reset because the setting is global and other tests expect a click to be needed.
                Globals.senderInstellningar.SkickaAutomatiskt = false;
            }
        }

        /// <summary>
        /// Åtgärda as AtgardaDialogue runs it, with the real FormAtgardaFlera: the unknown number's
        /// cell is yellow, a corrected number is accepted with OK.
        /// </summary>
        private class CorrectingDialogue : DALTEDOR.Sender.Pres.IAtgardaDialogue
        {
            /// <summary>
            /// Captured before the cell is edited, so it shows how the form marked the number.
            /// </summary>
            public System.Drawing.Color VonumCellColor;

            private const System.Reflection.BindingFlags Private = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;

            /// <summary>
            /// Reads a private field of the form by name, such as its grid.
            /// </summary>
            private static object Control(object form, string name) => form.GetType().GetField(name, Private).GetValue(form);

            /// <summary>The form's own event handler, as its Load event or the OK button's click runs it.</summary>
            private static void Invoke(object form, string handler) => form.GetType().GetMethod(handler, Private).Invoke(form, new object[] { form, EventArgs.Empty });

            /// <summary>
            /// Runs the form without showing it. The Load handler fills the grid; the first row's
            /// fifth cell is taken as the number cell, and its colour is read before it is
            /// overwritten. The OK handler then sets DialogResult and the new values, which become
            /// the result.
            /// </summary>
            public DALTEDOR.Sender.Pres.AtgardaDialogueResult GetNewValuesFromUserInput(List<ObjectDefinitionValues> values, string fullPath)
            {
                using (var form = new DALTEDOR.Sender.Pres.FormAtgardaFlera(fullPath, values))
                {
                    Invoke(form, "FormAtgarda2_Load");
                    var grid = (System.Windows.Forms.DataGridView)Control(form, "dgvAtgardaFlera");
                    VonumCellColor = grid.Rows[0].Cells[4].Style.BackColor;
                    grid.Rows[0].Cells[4].Value = "12345678";
                    Invoke(form, "buttonOK_Click");
                    return new DALTEDOR.Sender.Pres.AtgardaDialogueResult { changeMade = form.DialogResult == System.Windows.Forms.DialogResult.OK, objectDefinitionValues = form.newValues };
                }
            }
        }

        [Fact]
        public void UnknownContractNumberGoesToAtgardaAndTheCorrectedFileIsSent()
        {
            var before = Uploaded().Select(b => b.Name).ToList();
            SendThroughTheWatchedFolder("okant.pri", File.ReadAllText(Example("exempel.pri")).Replace("12345678", "99999999"));

            var invalid = Path.Combine(Folders.FullFolder(Enums.Filstatus.Invalid), "okant.pri");
            // The invalid copy gets a prefixed name, so it is found by a wildcard ending in the
            // original name.
            Assert.True(TestEnvironment.WaitFor(() => Directory.GetFiles(Folders.FullFolder(Enums.Filstatus.Invalid), "*okant.pri").Any(), 30000));
            var file = new ExtendedFileInfo(Directory.GetFiles(Folders.FullFolder(Enums.Filstatus.Invalid), "*okant.pri").Single());
            // The stored validation result has exactly one row, and it reports that no active
            // contract object exists.
            Assert.Equal(Selnera.Produktion.SenderFrontendApi.Contracts.Models.Enums.SenderXCValidationResult.AktivtAvtalsobjektSaknas,
                         new AonumValidationResultRepository().LoadByFilename(file.Name).ResultRows.Single().Status);

            var dialogue = new CorrectingDialogue();
            _service.invalidFileProcessor.atgardaDialogue = dialogue;
            // ProcessInvalid opens the Åtgärda form, so it runs on the UI thread.
            TestEnvironment.OnUi(() => _service.ProcessInvalid(file));

            Assert.Equal(System.Drawing.Color.Yellow, dialogue.VonumCellColor);
            Assert.True(TestEnvironment.WaitFor(() => Uploaded().Any(b => !before.Contains(b.Name) && b.Name.EndsWith("okant.pri.gz")), 30000));
            // The uploaded file carries the corrected number in place of the unknown one.
            Assert.Contains("35 2 \n12345678~", Gunzip(Uploaded().Single(b => !before.Contains(b.Name) && b.Name.EndsWith("okant.pri.gz"))));
        }

        [Fact]
        public void CorruptTooLongAndTooLargeFilesGoToFelaktigaFiler()
        {
            var results = new Dictionary<string, ResultCodeGrovvalideringOchKomplettering>();
            // Results are keyed by file name. Stored names may carry a prefix, so the asserts
            // match by ending.
            _service.filValiderareGrovvalideringOchKomplettering.OnFinished += (result, path, unique) => results[Path.GetFileName(path)] = result;
            // Content without the expected ending is rejected as corrupt.
            SendThroughTheWatchedFolder("trasig.pri", "1 1 \nutan avslut");
            Assert.True(TestEnvironment.WaitFor(() => File.Exists(Path.Combine(Folders.InvalidFiles, "trasig.pri"))));

            // A 194-character name, 190 letters plus the extension.
            var longName = new string('l', 190) + ".pri";
            SendThroughTheWatchedFolder(longName, File.ReadAllText(Example("exempel.pri")));
            Assert.True(TestEnvironment.WaitFor(() => Directory.GetFiles(Folders.InvalidFiles, "*" + longName).Any()));

            // PadRight fills the content with spaces to 6,291,456 characters. That is 6 MiB on
            // disk in ISO-8859-1.
            SendThroughTheWatchedFolder("stor.pri", File.ReadAllText(Example("exempel.pri")).PadRight(6 * 1024 * 1024));
            Assert.True(TestEnvironment.WaitFor(() => File.Exists(Path.Combine(Folders.InvalidFiles, "stor.pri"))));

            Assert.Equal(ResultCodeGrovvalideringOchKomplettering.FilKorrupt, results.Single(r => r.Key.EndsWith("trasig.pri")).Value);
            Assert.Equal(ResultCodeGrovvalideringOchKomplettering.FilenameTooLong, results.Single(r => r.Key.EndsWith(longName)).Value);
            Assert.Equal(ResultCodeGrovvalideringOchKomplettering.FileTooLarge, results.Single(r => r.Key.EndsWith("stor.pri")).Value);
        }

        [Fact]
        public void SizeLimitsWarnAndRefuse()
        {
            // The warning starts at exactly 4 MiB for pri. For example, 4,194,303 bytes is OK and
            // 4,194,304 is almost too large.
            Assert.Equal(FilstorleksValiderare.FilstorleksStatus.FileSizeOK, new FilstorleksValiderare("pri", 4 * 1024 * 1024 - 1).Status);
            Assert.Equal(FilstorleksValiderare.FilstorleksStatus.FileSizeAlmostTooLarge, new FilstorleksValiderare("pri", 4 * 1024 * 1024).Status);
            // At the same 100 MiB, hpr is refused and ktr passes, so the limits depend on the
            // extension.
            Assert.Equal(FilstorleksValiderare.FilstorleksStatus.FileSizeTooLarge, new FilstorleksValiderare("hpr", 100L * 1024 * 1024).Status);
            Assert.Equal(FilstorleksValiderare.FilstorleksStatus.FileSizeOK, new FilstorleksValiderare("ktr", 100L * 1024 * 1024).Status);
        }

        [Fact]
        public void AFileWaitsWhileTheWebApiIsOutOfReachAndIsSentWhenItReturns()
        {
            var before = Uploaded().Select(b => b.Name).ToList();
            TestEnvironment.StopWebApi();
            try
            {
                // The check is re-run so the detector sees the web API as unreachable before the
                // file arrives.
                Globals.hostContactDetector.CheckConnectivityAsync().Wait();
                SendThroughTheWatchedFolder("vantar.hpr", File.ReadAllText(Example("exempel.hpr")));
                var waiting = Folders.FullFolder(Enums.Filstatus.SendUnvalidatedObjectDefinition);
                // Pågående, the main window's list of files to process, shows the file waiting.
                var pagaende = (System.Windows.Forms.ListView)TestEnvironment.MainWindow.Controls.Find("listViewPagaendeFiler", true).Single();
                // While the web API cannot be reached, the file waits in the unvalidated folder
                // and is listed in Pågående.
                Assert.True(TestEnvironment.WaitFor(() => TestEnvironment.OnUi(() => pagaende.Items.Cast<System.Windows.Forms.ListViewItem>().Any(item => item.Tag is ExtendedFileInfo file && file.FullName.StartsWith(waiting)))));

                // The main window's one-second timers pass on what is left of the moves to the list.
                System.Threading.Thread.Sleep(2500);

                // With no stage able to act, a pass of the pipeline returns, and the timer tries again.
                Assert.True(Task.Run(() => _service.ProcessNextFile()).Wait(5000));
            }
            finally
            {
                // Restarted in finally so later tests have the web API even if an assert failed.
                // The connectivity check lets the waiting file move on.
                TestEnvironment.StartWebApi();
                Globals.hostContactDetector.CheckConnectivityAsync().Wait();
            }
            // Once the web API is back, the waiting file is uploaded without any further action.
            Assert.True(TestEnvironment.WaitFor(() => Uploaded().Any(b => !before.Contains(b.Name) && b.Name.EndsWith("vantar.hpr.gz")), 30000));
        }

        [Fact]
        public void SentFileWithoutStemCoordinatesGivesTheCoordinateNotice()
        {
            var results = new List<SlutvalideringResult>();
            // Slutvalidering reports each finished file through this event, so both results are
            // collected here.
            _service.filValiderareSlutvalidering.OnFinished += results.Add;
            Globals.senderInstellningar.ValideraStamkoordinat = true;
            try
            {
                var hpr = File.ReadAllText(Example("exempel.hpr"));
                // A latitude of -1 is treated as a missing stem coordinate, while the unchanged
                // copy keeps its valid latitude.
                SendThroughTheWatchedFolder("utan-koordinat.hpr", hpr.Replace("<Latitude>62.3906</Latitude>", "<Latitude>-1</Latitude>"));
                SendThroughTheWatchedFolder("med-koordinat.hpr", hpr);
                Assert.True(TestEnvironment.WaitFor(() => results.Count == 2, 30000));
            }
            finally
            {
                // Reset because the coordinate check is a global setting.
                Globals.senderInstellningar.ValideraStamkoordinat = false;
            }
            Assert.Contains(ResultCodeSlutvalidering.GiltigStamkoordinatSaknas, results.Single(r => r.FullPath.EndsWith("utan-koordinat.hpr")).ResultCodes);
            Assert.DoesNotContain(ResultCodeSlutvalidering.GiltigStamkoordinatSaknas, results.Single(r => r.FullPath.EndsWith("med-koordinat.hpr")).ResultCodes);
        }

        [Fact]
        public void TaBortRemovesTheCheckedFileFromSkickaFiler()
        {
            Drop(Folders.SendToDaltedor, "borttagen.hpr", File.ReadAllText(Example("exempel.hpr")));
            var ready = Path.Combine(Folders.FullFolder(Enums.Filstatus.SendReady), "borttagen.hpr");
            var list = (System.Windows.Forms.ListView)TestEnvironment.MainWindow.Controls.Find("listViewSkickaFiler", true).Single();
            // The cast assumes every item's Tag is an ExtendedFileInfo. The function returns null
            // when the file is not listed.
            System.Windows.Forms.ListViewItem Listed() => list.Items.Cast<System.Windows.Forms.ListViewItem>().FirstOrDefault(item => ((ExtendedFileInfo)item.Tag).Name == "borttagen.hpr");
            Assert.True(TestEnvironment.WaitFor(() => TestEnvironment.OnUi(Listed) != null));

            TestEnvironment.OnUi(() => Listed().Checked = true);
            var button = (System.Windows.Forms.Button)TestEnvironment.MainWindow.Controls.Find("buttonTabortSkickaFlik", true).Single();
            // The click is posted rather than invoked because it opens a modal confirmation.
            // Answer then confirms it with Yes.
            TestEnvironment.MainWindow.BeginInvoke(new Action(button.PerformClick));
            TestEnvironment.Answer("MessageBoxForm", System.Windows.Forms.DialogResult.Yes);

            // Removal must delete the send-ready file and remove its row from the list.
            Assert.True(TestEnvironment.WaitFor(() => !File.Exists(ready) && TestEnvironment.OnUi(Listed) == null));
        }
    }
}
