/*
 * Main window of the sending client: it shows file lists per processing status in tabs, reacts to
 * files appearing in and leaving the status folders, and keeps an IoT Hub device connection for
 * incoming commands. StatusManager file events are only queued by ExtendedFileInfo_FileCreated and
 * ExtendedFileInfo_FileDeleted. Two one-shot timers drain those queues each second, turn statuses
 * into tab numbers and push them, without duplicates, onto _tabUpdateQueue. A background loop
 * started at the end of FormSender_Load pops that queue and calls the updateTab methods, which
 * post their list refreshes to the UI thread through the context captured in the constructor.
 * Device messages go through a pipeline to handlers that call back into this form to refresh tabs
 * and show popups.
 */
using DALTEDOR.Sender.Domain;
using static DALTEDOR.Sender.Domain.Enums;
using DALTEDOR.Sender.Domain.Messaging;
using DALTEDOR.Sender.Infra;
using DALTEDOR.Sender.Infra.Messaging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Azure.Devices.Client;

namespace DALTEDOR.Sender.Pres
{
    /// <summary>
    /// Fields here are shared across threads: the queues and _lock are used by timer threads and
    /// the tab loop, while most list view and picture changes go through posts to
    /// _synchronizationContext or run in UI event handlers.
    /// </summary>
    public class FormSender : Form
    {
        /// <summary>
        /// UI-thread context captured in the constructor. Every Post on it runs the delegate on the
        /// thread that built the form, which is how timer threads, IoT callbacks and the tab loop
        /// reach the controls.
        /// </summary>
        private SynchronizationContext _synchronizationContext;
        /// <summary>
        /// Set in FormSender_Load and cleared by the first OnPaint after it; OnPaint is its only
        /// reader here.
        /// </summary>
        private bool formIsLoaded = false;
        /// <summary>
        /// Set by the Avsluta menu item just before Close, so formSender_FormClosing skips the last
        /// confirmation, which is meant for a user close from the window's X button.
        /// </summary>
        private bool userClosesFormByNotClickingOnXButton = false;
        /// <summary>
        /// Guards HanteraStartAvSender so the start-up file moves run on the first Shown event
        /// only.
        /// </summary>
        private bool hasStartAvSenderHanterats = false;
        /// <summary>
        /// Becomes true once CheckForUpdates reaches the API; until then each OnHasContact event
        /// retries the silent update check.
        /// </summary>
        private bool hasCheckedForUpdates = false;
        /// <summary>
        /// Last item whose check state changed in the Åtgärda list. listViewAtgerdaFiler_ItemCheck
        /// uses it to keep a single item checked, and buttonTabortAtgerdaFlik_Click treats null as
        /// nothing chosen.
        /// </summary>
        private ListViewItem lastItemCheckedInAtgerdaFiler = null;
        /// <summary>
        /// Same role for the Pågående list; UpdateTabPagaende recomputes it from the list after
        /// every reload.
        /// </summary>
        private ListViewItem lastItemCheckedInPagaendeFiler = null;
        /// <summary>
        /// Form height recorded at load, before SetEnvironmentControls adds room for the test
        /// banner. The banner height is always added to this base rather than to the current
        /// Height, so repeated calls do not keep growing the window.
        /// </summary>
        public int WindowHeight;
        /// <summary>
        /// Width counterpart; SetEnvironmentControls restores it unchanged in both environments.
        /// </summary>
        public int WindowWidth;
        /// <summary>
        /// Send pipeline. FormSender_Load hooks its sent-OK and validation events and hands it
        /// HasFilesToProcess.
        /// </summary>
        private readonly FileProcessingServiceSend fileProcessingServiceSend = new FileProcessingServiceSend();
        /// <summary>
        /// Fills and reads the list views; its VisaSkickadeIHistorikfliken flag chooses sent or
        /// fetched files for the history tab.
        /// </summary>
        private readonly ListViewManager listViewManager = new ListViewManager();
        /// <summary>
        /// One-shot timer (AutoReset false) that drains _fileCreatedQueue and starts itself again
        /// only at the end of each tick, so ticks cannot overlap and the next one begins a full
        /// interval after the previous finished.
        /// </summary>
        private System.Timers.Timer _processFileTimer;
        /// <summary>
        /// Filled by the StatusManager OnCreated handler and emptied by the timer thread; the
        /// concurrent queue lets both sides touch it without a lock.
        /// </summary>
        private readonly ConcurrentQueue<(Filstatus, string)> _fileCreatedQueue = new ConcurrentQueue<(Filstatus, string)>();
        /// <summary>
        /// Same one-shot pattern, for _filesDeletedQueue.
        /// </summary>
        private System.Timers.Timer _handleDeletedFilesTimer;
        /// <summary>
        /// Only the status part of each deleted item is used, to decide which tab to refresh.
        /// </summary>
        private readonly ConcurrentQueue<(Filstatus, string)> _filesDeletedQueue = new ConcurrentQueue<(Filstatus, string)>();
        /// <summary>
        /// Tab numbers from MapFilstatusToTab waiting for the UpdateUiTabs loop; SendToUiQueue
        /// keeps at most one copy of each number in it.
        /// </summary>
        private readonly ConcurrentQueue<int> _tabUpdateQueue = new ConcurrentQueue<int>();
        /// <summary>
        /// Guards _tabUpdateQueue so the duplicate check in SendToUiQueue and the draining in
        /// UpdateUiTabs cannot interleave.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// Must run on the UI thread, because the context captured first is the one every later
        /// Post uses. SetupStatusManager runs after InitializeComponent because the file managers
        /// receive this form, and it ends by loading all status folders. FormClosing is wired here
        /// because the designer code does not wire it.
        /// </summary>
        public FormSender()
        {
            _synchronizationContext = SynchronizationContext.Current;
            InitializeComponent();
            SetupStatusManager(this);
            FormClosing += formSender_FormClosing;
        }


        /// <summary>
        /// Creates one manager per Filstatus in StatusManager: Extended managers receive the form,
        /// Simple managers only the status. SetUpEventsToHandle and LoadAll are called only after
        /// all twenty-three managers are assigned.
        /// </summary>
        private static void SetupStatusManager(FormSender formSender)
        {
            StatusManager.FilesSendReady = new ExtendedFileInfoManager(formSender, Filstatus.SendReady);
            StatusManager.FilesSendUnprocessed = new ExtendedFileInfoManager(formSender, Filstatus.SendUnprocessed);
            StatusManager.FilesSendProcessing = new ExtendedFileInfoManager(formSender, Filstatus.SendProcessing);
            StatusManager.FilesInvalid = new ExtendedFileInfoManager(formSender, Filstatus.Invalid);
            StatusManager.FilesSendCancelled = new ExtendedFileInfoManager(formSender, Filstatus.SendCancelled);
            StatusManager.FilesSendQueued = new ExtendedFileInfoManager(formSender, Filstatus.SendQueued);
            StatusManager.FilesSendCurrently = new ExtendedFileInfoManager(formSender, Filstatus.SendCurrently);
            StatusManager.FilesSendCompressable = new ExtendedFileInfoManager(formSender, Filstatus.SendCompressable);
            StatusManager.FilesSendCompressed = new ExtendedFileInfoManager(formSender, Filstatus.SendCompressed);
            StatusManager.FilesSendCompleted = new SimpleFileInfoManager(Filstatus.SendCompleted);
            StatusManager.FilesSendUnvalidatedObjectDefinitions = new ExtendedFileInfoManager(formSender, Filstatus.SendUnvalidatedObjectDefinition);
            StatusManager.FilesSendValidatingObjectDefinitions = new ExtendedFileInfoManager(formSender, Filstatus.SendValidatingObjectDefinition);
            StatusManager.FilesSendUnvalidatedSlutvalidering = new ExtendedFileInfoManager(formSender, Filstatus.SendUnvalidatedSlutvalidering);
            StatusManager.FilesSendValidatingSlutvalidating = new ExtendedFileInfoManager(formSender, Filstatus.SendValidatingSlutvalidering);
            StatusManager.FilesReceiveCompleted = new SimpleFileInfoManager(Filstatus.ReceiveCompleted);
            StatusManager.FilesReceiveReady = new SimpleFileInfoManager(Filstatus.ReceiveReady);
            StatusManager.FilesRejected = new SimpleFileInfoManager(Filstatus.Rejected);
            StatusManager.FilesReceiveQueued = new SimpleFileInfoManager(Filstatus.ReceiveQueued);
            StatusManager.FilesReceiveCurrently = new ExtendedFileInfoManager(formSender, Filstatus.ReceiveCurrently);
            StatusManager.FilesReceiveCancelled = new SimpleFileInfoManager(Filstatus.ReceiveCancelled);
            StatusManager.FilesReceiveDecompressable = new ExtendedFileInfoManager(formSender, Filstatus.ReceiveDecompressable);
            StatusManager.FilesFelmeddelanden = new ExtendedFileInfoManager(formSender, Filstatus.Felmeddelande);
            StatusManager.FilesUnopenedErrorMessages = new SimpleFileInfoManager(Filstatus.UnopenedErrorMessages);
            StatusManager.SetUpEventsToHandle();
            StatusManager.LoadAll();
        }

        /// <summary>
        /// Intercepts the SingleInstanceHelper.WM_SHOWME window message to restore and raise this
        /// window, then always passes the message to base so normal handling still runs.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // If this is WM_SHOWME, show the window
            if (m.Msg == SingleInstanceHelper.WM_SHOWME)
            {
                ShowMe();
            }
            // Pass message to default handler
            base.WndProc(ref m);
        }

        /// <summary>
        /// Restores a minimized window, then sets TopMost to true and back to its earlier value;
        /// the brief switch pulls the window above others without leaving it permanently on top.
        /// </summary>
        private void ShowMe()
        {
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            // get our current "TopMost" value (ours will always be false though)
            bool top = TopMost;
            // make our form jump to the top of everything
            TopMost = true;
            // set it back to whatever it was
            TopMost = top;
        }

        /// <summary>
        /// Moves to a tab by a TabPageInSender number. InvalidFiles opens the invalid-files folder
        /// in Explorer, with the path quoted so spaces survive. Historik_Hemta switches the history
        /// view to fetched files before selecting the Historik tab. Any other value is used
        /// directly as the tab index. Both tab cases restore the window and bring it to the front.
        /// </summary>
        public void NavigateToTab(int tab)
        {
            if (tab == TabPageInSender.InvalidFiles)
            {
                //Show invalid files
                Process.Start("explorer.exe", "\"" + Folders.InvalidFiles + "\"");
            }
            else if (tab == TabPageInSender.Historik_Hemta)
            {
                radioButtonVisaHemtadeFiler.Checked = true;
                tabControl1.SelectedIndex = TabPageInSender.Historik;
                WindowState = FormWindowState.Normal;
                this.BringToFront();
            }
            else
            {
                tabControl1.SelectedIndex = tab;
                WindowState = FormWindowState.Normal;
                this.BringToFront();
            }
        }

        /// <summary>
        /// Base painting runs first; the flag is cleared on the first paint after load.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (formIsLoaded)
            {
                formIsLoaded = false;
            }
        }

        /// <summary>
        /// Window title base: a fixed name plus the binary version display text; SetTitle adds the
        /// environment to it.
        /// </summary>
        public string ProgramString
        {
            get { return "Sender XC " + VersionHelper.GetSenderBinaryVersionDisplayName(); }
        }

        /// <summary>
        /// Wires the form up in a set order: events and delegates first, then list setup and
        /// displayed settings, the optional first-run dialogs, tab counts, list view handlers,
        /// environment and send controls, and the IoT connection. Because the method awaits
        /// InitializeIoTConnectivity, the two timers and the tab loop start only after connection
        /// setup returns; file events raised earlier wait in the queues and are handled on the
        /// first tick.
        /// </summary>
        private async void FormSender_Load(object o, EventArgs e)
        {

            formIsLoaded = true;
            WindowHeight = Height;
            WindowWidth = Width;
            Text = ProgramString;
            // History starts by showing sent files, matching the radio button checked in the
            // designer.
            listViewManager.VisaSkickadeIHistorikfliken = true;
            StatusManager.OnCreated += this.ExtendedFileInfo_FileCreated;
            StatusManager.OnDeleted += this.ExtendedFileInfo_FileDeleted;
            Globals.hostContactDetector.OnHasContact += hostContactDetector_OnHasContact;
            Globals.hostContactDetector.OnHasNoContact += hostContactDetector_OnHasNoContact;
            fileProcessingServiceSend.fileSender.OnFileSentOk += fileprocessingservice_FileSentOK;
            // The service asks through this delegate whether the Pågående list has rows.
            fileProcessingServiceSend.HasFilesToProcess = () => HasFilesToProcess();
            fileProcessingServiceSend.filValiderareGrovvalideringOchKomplettering.OnFinished += filValiderareOchKompletterare_OnFinished;
            fileProcessingServiceSend.filValiderareSlutvalidering.OnFinished += filValiderareSlutvalidering_OnFinished;
            SetUpListViews();
            UppdateraVisadeInstallningar();
            SetFlikbredd();
            // When Globals.VisaGrundinstellningar is set, both setup dialogs open before any tab
            // is filled; cancelling the settings dialog in that mode exits the application.
            if (Globals.VisaGrundinstellningar)
            {
                grundinstellningarMenuItem_Click(new System.Object(), System.EventArgs.Empty); // Öppna grundinställningar-dialogrutan
                sokvegarSkickaMenuItem_Click(new System.Object(), System.EventArgs.Empty); // Öppna Sökvägar för att skicka filer-dialogrutan
            }
            UpdateTabs();
            // These four lists clear their selection as soon as it changes, so check boxes rather
            // than highlighted rows carry the user's choice.
            listViewSkickaFiler.SelectedIndexChanged += listView_PreventRowSelection;
            listViewHistorik.SelectedIndexChanged += listView_PreventRowSelection;
            listViewPagaendeFiler.SelectedIndexChanged += listView_PreventRowSelection;
            listViewAtgardaFiler.SelectedIndexChanged += listView_PreventRowSelection;
            // These handlers keep at most one item checked in the Åtgärda and Pågående lists.
            listViewAtgardaFiler.ItemCheck += listViewAtgerdaFiler_ItemCheck;
            listViewPagaendeFiler.ItemCheck += listViewPagaendeFiler_ItemCheck;
            Globals.senderInstellningar.Write2990VariablesToLog();
            SetEnvironmentControls();
            SetSendControls();
            // Each later change of the connection string re-runs connection setup through
            // OnIotHubConnectionChanged.
            Globals.IotHubConnectionStringChanged += async connectionstring => await OnIotHubConnectionChanged(connectionstring);
            // First connection attempt, using the string known at start-up.
            await InitializeIoTConnectivity(Globals.IotHubConnectionString);

            Refresh();

            _processFileTimer = new System.Timers.Timer();
            _processFileTimer.Interval = 1000;
            _processFileTimer.AutoReset = false;
            _processFileTimer.Elapsed += OnProcessFileTimerOnElapsed;
            _processFileTimer.Start();

            _handleDeletedFilesTimer = new System.Timers.Timer();
            _handleDeletedFilesTimer.Interval = 1000;
            _handleDeletedFilesTimer.AutoReset = false;
            _handleDeletedFilesTimer.Elapsed += OnHandleDeletedFilesTimerOnElapsed;
            _handleDeletedFilesTimer.Start();

            // Starts the UpdateUiTabs loop on a thread-pool thread; the loop has no exit condition
            // and runs until the process ends.
            Task.Run(UpdateUiTabs);
        }

        /// <summary>
        /// Created-files tick: drains every queued item and reacts per status (SendReady may start
        /// automatic sending, Invalid shows a popup), then hands all statuses to SendToUiQueue in
        /// one batch, so several files within one interval lead to one refresh per tab. The timer
        /// restarts only after this work is done.
        /// </summary>
        private void OnProcessFileTimerOnElapsed(object s, System.Timers.ElapsedEventArgs args)
        {
            _processFileTimer.Stop();

            var filstatusar = new List<Filstatus>();
            while (_fileCreatedQueue.TryDequeue(out var item))
            {
                var (filstatus, fullPath) = item;
                filstatusar.Add(filstatus);
                switch (filstatus)
                {
                    case Filstatus.SendReady:
                        HandleFileHasBeenMovedToSendReady(fullPath);
                        break;
                    case Filstatus.Invalid:
                        // Each invalid file raises its own popup.
                        ShowMessage("Fil behöver åtgärdas", NotificationType.FileNotValid, 300000);
                        break;
                }
            }

            SendToUiQueue(filstatusar);

            _processFileTimer.Start();
        }

        /// <summary>
        /// Deleted-files tick: only collects statuses, since a deletion needs nothing but a tab
        /// refresh.
        /// </summary>
        private void OnHandleDeletedFilesTimerOnElapsed(object s, System.Timers.ElapsedEventArgs args)
        {
            _handleDeletedFilesTimer.Stop();

            var filstatusar = new List<Filstatus>();
            while (_filesDeletedQueue.TryDequeue(out var item))
            {
                var (filstatus, _) = item;
                filstatusar.Add(filstatus);
            }

            SendToUiQueue(filstatusar);

            _handleDeletedFilesTimer.Start();
        }

        /// <summary>
        /// Maps statuses to tab numbers, drops repeats and enqueues each number not already
        /// waiting. Example: SendReady, SendQueued and SendProcessing map to 0, 2, 2, reduced to 0
        /// and 2; if 2 is still queued from an earlier tick, only 0 is added. Statuses without a
        /// tab map to -1, which is queued but ignored by UpdateUiTabs.
        /// </summary>
        private void SendToUiQueue(IEnumerable<Filstatus> filstatusar)
        {
            var tabIndexes = filstatusar.Select(filstatus => MapFilstatusToTab(filstatus)).Distinct().ToList();

            // The Any check and the Enqueue must happen together under _lock, or the two timer
            // threads could both pass the check and queue the same number twice.
            lock (_lock)
            {
                foreach (var tabIndex in tabIndexes)
                {
                    if (!_tabUpdateQueue.Any(a => a == tabIndex))
                    {
                        _tabUpdateQueue.Enqueue(tabIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Background loop: under _lock it empties _tabUpdateQueue, calling the update methods for
        /// each tab number with a 250 ms pause between items, then pauses 250 ms outside the lock
        /// before looking again. 66 stands for SendCancelled and refreshes both Pågående and
        /// Skicka; 4 and -1 do nothing. The update methods only post work to the UI thread, so this
        /// loop never touches controls itself. Because the inner pauses happen while holding _lock,
        /// SendToUiQueue callers wait until a drain finishes.
        /// </summary>
        private async Task UpdateUiTabs()
        {
            while (true)
            {
                lock (_lock)
                {
                    while (_tabUpdateQueue.TryDequeue(out var item))
                    {
                        switch (item)
                        {
                            case 0:
                                updateTabSkickaFiler();
                                break;
                            case 2:
                                UpdateTabPagaende();
                                break;
                            case 1:
                                updateTabRettaFil();
                                break;
                            case 66:
                                UpdateTabPagaende();
                                updateTabSkickaFiler();
                                break;
                            case 5:
                                updateTabHistorik();
                                break;
                            case 3:
                                updateTabFelmeddelanden();
                                break;
                            case 4:
                                break;
                            default:
                                break;
                        }
                        Thread.Sleep(250);
                    }
                }

                Thread.Sleep(250);
            }
        }

        /// <summary>
        /// StatusManager.OnCreated handler. It only queues, so the event source is not held up; the
        /// work happens on the next _processFileTimer tick.
        /// </summary>
        public void ExtendedFileInfo_FileCreated(Filstatus filstatus, string fullPath)
        {
            _fileCreatedQueue.Enqueue((filstatus, fullPath));
        }

        /// <summary>
        /// StatusManager.OnDeleted handler, queued for _handleDeletedFilesTimer.
        /// </summary>
        public void ExtendedFileInfo_FileDeleted(Filstatus filstatus, string fullpath)
        {
            _filesDeletedQueue.Enqueue((filstatus, fullpath));
        }

        /// <summary>
        /// Tab number for a status: 0 Skicka, 1 Åtgärda, 2 Pågående, 3 Felmeddelanden, 5 Historik,
        /// matching the order in which tabs are added to tabControl1. SendCancelled gives 66, a
        /// code that UpdateUiTabs expands to Pågående plus Skicka. Compressed, completed, rejected,
        /// currently-receiving and undefined statuses return -1 and cause no refresh. UpdateTab
        /// groups statuses the same way for direct calls, so the two must be changed together.
        /// </summary>
        private static int MapFilstatusToTab(Filstatus filstatus)
        {
            switch (filstatus)
            {
                case Filstatus.SendReady:
                    return 0;
                case Filstatus.SendUnprocessed:
                case Filstatus.SendProcessing:
                case Filstatus.SendUnvalidatedObjectDefinition:
                case Filstatus.SendValidatingObjectDefinition:
                case Filstatus.SendUnvalidatedSlutvalidering:
                case Filstatus.SendValidatingSlutvalidering:
                case Filstatus.SendCompressable:
                case Filstatus.SendQueued:
                case Filstatus.SendCurrently:
                case Filstatus.ReceiveReady:
                case Filstatus.ReceiveQueued:
                case Filstatus.ReceiveCancelled:
                    return 2;
                case Filstatus.Invalid:
                    return 1;
                case Filstatus.SendCancelled:
                    return 66;
                case Filstatus.ReceiveDecompressable:
                    return 5;
                case Filstatus.Felmeddelande:
                    return 3;
                case Filstatus.Undefined:
                case Filstatus.SendCompressed:
                case Filstatus.SendCompleted:
                case Filstatus.Rejected:
                case Filstatus.ReceiveCurrently:                
                case Filstatus.ReceiveCompleted:
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Reads the visible Pågående list, so the answer reflects the last UI refresh rather than
        /// the folders.
        /// </summary>
        public bool HasFilesToProcess() { return listViewPagaendeFiler.Items.Count > 0; }

        /// <summary>
        /// Runs the start-up handling once; the flag is set after the call either way.
        /// </summary>
        private void FormSender_Shown(object sender, EventArgs e)
        {
            if (!hasStartAvSenderHanterats)
            {
                HanteraStartAvSender();
            }
            hasStartAvSenderHanterats = true;
        }


        /// <summary>
        /// Start-up housekeeping in order: prune original files older than the configured number of
        /// days; in automatic mode move ready and cancelled files on; move invalid files back to
        /// object-definition validation; move watched files and start their watchers; then remind
        /// about files waiting for a manual send and refresh Pågående. The reminder reads
        /// listViewSkickaFiler, so it relies on the tabs filled during Load.
        /// </summary>
        private void HanteraStartAvSender()
        {
            Infra.Utilities.DeleteAllFilesOlderThanXDays(Folders.OriginalFiles, Globals.senderInstellningar.AntalDagarSomFilerSparasIHistorikmappen);
            if (Globals.senderInstellningar.SkickaAutomatiskt == true)
            {
                FileMover.MoveFilesFromSendReadyAndSendCancelled();
            }

            FileMover.MoveFilesFromInvalidToSendUnvalidatedObjectDefinition();
            Globals.stanfordFiltypFileWatcherManager.FlyttaAllaBevakadeFiler();
            Globals.stanfordFiltypFileWatcherManager.SetUpFilewatchersForBevakadeFiltyper();

            if (listViewSkickaFiler.Items.Count > 0 & Globals.senderInstellningar.SkickaAutomatiskt == false)
            {
                ShowMessage("Det finns filer att skicka", NotificationType.FilesToSend, 1500000);
            }

            UpdateTabPagaende();
        }

        /// <summary>
        /// On regained contact the network icon is refreshed and, until a check has reached the
        /// API, a silent update check runs.
        /// </summary>
        private void hostContactDetector_OnHasContact()
        {
            setNetworkIcon();
            if (!hasCheckedForUpdates)
            {
                CheckForUpdates(false);
            }
        }

        private void hostContactDetector_OnHasNoContact()
        {
            setNetworkIcon();
        }

        /// <summary>
        /// Joins the program string and environment string with " - ", skipping empty parts, and
        /// collapses runs of whitespace. Example: parts "A 1" and "" give "A 1"; "A  1" and "Test"
        /// give "A 1 - Test". The title is set through a post, so this method can be called from
        /// any thread.
        /// </summary>
        public void SetTitle()
        {
            var parts = new List<string>()
            {
                ProgramString,
                EnvironmentHelper.EnvironmentString,
            }.Where(value => !string.IsNullOrEmpty(value)).ToArray();

            var title = string.Join(" - ", parts);

            _synchronizationContext.Post(state =>
            {
                Text = Regex.Replace(title, "\\s+", " ");
            }, null);
        }

        /// <summary>
        /// Reacts to a new connection string: only when the stored string is valid are the send
        /// controls enabled and the client rebuilt; the network icon is refreshed in every case.
        /// </summary>
        private async Task OnIotHubConnectionChanged(string connectionstring)
        {
            if (Globals.iotHubConnectionStringRepository.IsValid())
            {
                SetSendControls();
                await InitializeIoTConnectivity(connectionstring);
            }
            setNetworkIcon();
        }

        /// <summary>
        /// Enables the send button and hides the verification label when the stored connection
        /// string is valid, and the reverse otherwise. Controls are found by name with a deep
        /// search and First throws if a name is missing, so the designer names must stay in step.
        /// The change itself is posted to the UI thread.
        /// </summary>
        private void SetSendControls()
        {
            var buttonSendFilesControl = Controls.Find("buttonSkickaFiler", true).First();
            var pinVerificationLabelControl = Controls.Find("pinVerificationLabel", true).First();

            if (Globals.iotHubConnectionStringRepository.IsValid())
            {
                _synchronizationContext.Post(state =>
                {
                    buttonSendFilesControl.Enabled = true;
                    pinVerificationLabelControl.Visible = false;
                }, null);
            }
            else
            {
                _synchronizationContext.Post(state =>
                {
                    buttonSendFilesControl.Enabled = false;
                    pinVerificationLabelControl.Visible = true;
                }, null);
            }
        }

        /// <summary>
        /// Sets the title and shows the test banner outside production. The banner height plus 15
        /// padding is added to the load-time WindowHeight, not to the current Height: with a
        /// 40-pixel panel and a WindowHeight of 500 the window becomes 555, and a second call still
        /// gives 555.
        /// </summary>
        private void SetEnvironmentControls()
        {
            SetTitle();

            var notProductionPanelControl = Controls.Find("notProductionPanel", true).First();
            var panelPadding = 15;
            if (EnvironmentHelper.IsProduction)
            {
                _synchronizationContext.Post(state =>
                {
                    notProductionPanelControl.Visible = false;
                    Height = WindowHeight;
                    Width = WindowWidth;
                }, null);
            }
            else
            {
                _synchronizationContext.Post(state =>
                {
                    notProductionPanelControl.Visible = true;
                    Height = WindowHeight + notProductionPanelControl.Height + panelPadding;
                    Width = WindowWidth;
                }, null);
            }
        }

        /// <summary>
        /// Callback for the set-file-failed command handler: records and announces the error file,
        /// then refreshes history.
        /// </summary>
        private void SetFileFailedComplete(string fullPath)
        {
            NyttFelmeddelandeHarInkommit(fullPath);
            updateTabHistorik();
        }

        /// <summary>
        /// Callback for the envelope distribution handler: announces fetched files and refreshes
        /// history.
        /// </summary>
        private void SetDistributeEnvelopeTransmissionCompleted()
        {
            ShowMessage("Ny(a) fil(er) har hämtats", NotificationType.FileReceived, 9000);
            updateTabHistorik();
        }

        /// <summary>
        /// Callback for the feedback command: a popup plus a refresh of the feedback tab.
        /// </summary>
        private void SetFileFeedbackComplete()
        {
            ShowMessage("Nytt återkopplingsmeddelande", NotificationType.Feedback, 9000);
            updateTabFeedback();
        }

        /// <summary>
        /// Callback for the reset-connection command: clears the shown user name, re-evaluates the
        /// send controls against the current connection string, refreshes the network icon on the
        /// UI thread and asks the user to verify the ID again. Controls.Find runs on the calling
        /// thread; only the property change is posted.
        /// </summary>
        private void SetConnectionResetComplete()
        {
            var textBoxVisatAnvendarnamnControl = Controls.Find("textBoxVisatAnvendarnamn", true).First();
            _synchronizationContext.Post(state =>
            {
                textBoxVisatAnvendarnamnControl.Text = "";
            }, null);
            SetSendControls();
            _synchronizationContext.Post(state => setNetworkIcon(), null);
            ShowMessage("Uppkoppling nollställd! " + Environment.NewLine + "Verifiera SDCID igen.", NotificationType.Feedback, 9000);
        }

        /// <summary>
        /// Sets up the IoT Hub device client. When the stored connection string is invalid but a
        /// user name and password are saved, it only tries to obtain a string from those
        /// credentials and builds no client. Otherwise, with a non-blank string, it tears down any
        /// existing client, builds the message pipeline and a new client, and opens it. A blank
        /// string with nothing else to try does nothing.
        /// </summary>
        private async Task InitializeIoTConnectivity(string connectionstring)
        {
            if (Globals.iotHubConnectionStringRepository.IsValid() == false && !string.IsNullOrWhiteSpace(Globals.senderInstellningar.Losenord)
                                                                            && !string.IsNullOrWhiteSpace(Globals.senderInstellningar.Anvendarnamn))
            {
                IotHelper.TrySetConnectionStringBySftpCredentials(Globals.senderInstellningar.Anvendarnamn, Globals.senderInstellningar.Losenord);
            }
            else if (!string.IsNullOrWhiteSpace(connectionstring))
            {
                // The old client is cancelled before disposal so its pending work stops under the
                // shared token.
                if (Globals.deviceClient != null)
                {
                    Globals.IoTCancellationTokenSource.Cancel();
                    await Globals.deviceClient.DisposeAsync();
                }

                // A cancelled CancellationTokenSource cannot be reset, so a fresh one is created
                // for the new client; an uncancelled one is reused.
                if (Globals.IoTCancellationTokenSource.IsCancellationRequested)
                {
                    Globals.IoTCancellationTokenSource.Dispose();
                    Globals.IoTCancellationTokenSource = new CancellationTokenSource();
                }

                // Each handler gets the form callback it reports to; commands with no UI effect
                // get none.
                var deviceManagementMessageHandlerActivator = new DefaultDeviceMessageHandlerActivator()
                    .Handle(new SetDevicePropertiesCommandHandler(null))
                    .Handle(new DistributeEnvelopeTransmissionHandler(SetDistributeEnvelopeTransmissionCompleted))
                    .Handle(new SetFileFailedCommandHandler(SetFileFailedComplete))
                    .Handle(new SetFileFeedbackCommandHandler(SetFileFeedbackComplete))
                    .Handle(new SendLogsToSelneraCommandHandler())
                    .Handle(new SendOriginalFileToSelneraCommandHandler())
                    .Handle(new ResetIoTConnectionCommandHandler(this.SetConnectionResetComplete));

                // Incoming messages pass three steps in order: JSON deserialization, handler
                // creation from the activator, then dispatch.
                var messagePipeline = new DeviceMessagePipeline(
                    new DeserializeDeviceMessageStep(new JsonDeviceMessageSerializer()),
                    new CreateDeviceMessageHandlersStep(deviceManagementMessageHandlerActivator),
                    new DispatchDeviceMessageStep());

                // The protocol depends on the Windows version; see GetIotProtocol.
                var transportType = GetIotProtocol();

                Globals.deviceClient = new DeviceClientWrapper(connectionstring, messagePipeline,
                    transportType, Globals.traceLogger, Globals.IoTCancellationTokenSource);

                // A disabled device or bad credentials cancel the shared token first and then show
                // a dialog with the reason; that cancellation also tells the catch below not to
                // show a second error.
                Globals.deviceClient.OnConnectionUnrecoverable += reason =>
                {
                    Globals.IoTCancellationTokenSource.Cancel();
                    string reasonText;
                    switch (reason)
                    {
                        case ConnectionStatusChangeReason.Device_Disabled:
                            reasonText = "Enheten är inaktiverad";
                            break;
                        case ConnectionStatusChangeReason.Bad_Credential:
                            reasonText = "Kan inte ansluta (Bad_Credential)" + Environment.NewLine + "Kan bero på:" + Environment.NewLine +
                                         "* Ogiltig anslutningssträng" + Environment.NewLine + "* Systemklockan går fel";
                            break;
                        default:
                            reasonText = "Okänt fel";
                            break;
                    }
                    ShowConnectionError($"{reasonText} ({reason})");
                };

                // A failure while opening is logged; the user sees an error only if the token was
                // not cancelled, since the unrecoverable-connection handler reports the cases it
                // cancels itself.
                try
                {
                    await Globals.deviceClient.InitializeAndSetupClientAsync(Globals.IoTCancellationTokenSource.Token);
                    setNetworkIcon();
                }
                catch (Exception exception)
                {
                    Globals.traceLogger.Error("Error during initialization of IoT device client", exception);
                    if (!Globals.IoTCancellationTokenSource.IsCancellationRequested)
                    {
                        ShowConnectionError("Fel när anslutning skulle skapas.");
                    }
                }
            }
        }

        /// <summary>
        /// Picks MQTT over TCP on Windows 6.1 and MQTT over WebSocket on any other version; if
        /// reading the OS version throws, it falls back to TCP. The choice is logged on every call.
        /// </summary>
        public static TransportType GetIotProtocol()
        {
            var transportType = TransportType.Mqtt_Tcp_Only;
            try
            {
                var osVer = Environment.OSVersion.Version;
                // Windows 7 == 6.1
                if (osVer.Major == 6 && osVer.Minor == 1)
                {
                    Globals.traceLogger.Info("Use Iot transport protocol: " + TransportType.Mqtt_Tcp_Only);
                    return transportType;
                }

                Globals.traceLogger.Info("Use Iot transport protocol: " + TransportType.Mqtt_WebSocket_Only);
                return TransportType.Mqtt_WebSocket_Only;
            }
            catch (Exception exception)
            {
                Globals.traceLogger.Error("Error retreiving OSVersion", exception);
                Globals.traceLogger.Info("Use Iot transport protocol as fallback due to exception: " + TransportType.Mqtt_Tcp_Only);
                return transportType;
            }
        }


        /// <summary>
        /// Checks only when the API is reachable. The flag is set before the check, so an exception
        /// inside it still stops automatic retries. A false result means no update; that, the
        /// no-contact case and errors are reported in a box only when visaMessageBox is true, while
        /// errors are always logged, with the inner exception when present.
        /// </summary>
        private void CheckForUpdates(bool visaMessageBox = false)
        {
            try
            {
                if (Globals.hostContactDetector.IsConnectedToApi())
                {
                    hasCheckedForUpdates = true;
                    if (!Upgrader.CheckDeviceUpdate(IotHelper.GetDeviceId(), VersionHelper.GetSenderBinaryVersion(), VersionHelper.GetCurrentConfigVersion()))
                    {
                        if (visaMessageBox)
                        {
                            MessageBox.Show("Du har senaste versionen av Sender XC och dess konfigurationsfiler.", "Sender XC");
                        }
                    }
                }
                else
                {
                    if (visaMessageBox)
                    {
                        MessageBox.Show("Sender XC saknar kontakt med Internet.", "Sender XC");
                    }
                }
            }
            catch (Exception hittterater)
            {

                Globals.traceLogger.Error("Misslyckades med att kolla efter uppdateringar " + hittterater.Message);
                if (hittterater.InnerException != null)
                {
                    Globals.traceLogger.Error("Misslyckades med att kolla efter uppdateringar " + hittterater.InnerException.ToString());
                }
                if (visaMessageBox)
                {
                    WindowState = FormWindowState.Normal;
                    MessageBox.Show("" + "Misslyckades med att kolla efter uppdateringar." + "\r\n" +
                                                                    "Teknisk beskrivning:" + "\r\n" +
                                                                    hittterater.Message, "Sender XC", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Warns about a checked file's size. The item's Tag must be an ExtendedFileInfo, whose
        /// extension and length feed FilstorleksValiderare. Too large gives an error box and almost
        /// too large a warning box, both built from the validator's extension and limit texts; any
        /// other status shows nothing.
        /// </summary>
        private void IfFileIsLargeThenShowMessageBox(ListViewItem item)
        {
            var fileInfo = ((ExtendedFileInfo)item.Tag).fileInfo;
            var filstorleksValiderare = new FilstorleksValiderare(Domain.Utilities.GetFileExtensionFromFilename(fileInfo.FullName), fileInfo.Length);
            string strFileTooLargePopup = "";
            if (FilstorleksValiderare.FilstorleksStatus.FileSizeTooLarge == filstorleksValiderare.Status)
            {
                strFileTooLargePopup += filstorleksValiderare.ExtensionAsText + "-filen du markerat överskrider storleksgränsen (" +
                                        filstorleksValiderare.LimitErrorAsText + ") för vad SELNERA kan hantera." + "\r\n";
                strFileTooLargePopup += "Vid försök till insändning kommer filen att flyttats till mappen Felaktiga filer." + "\r\n";
                MessageBox.Show(strFileTooLargePopup, "Sender XC", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (FilstorleksValiderare.FilstorleksStatus.FileSizeAlmostTooLarge == filstorleksValiderare.Status)
            {
                strFileTooLargePopup += filstorleksValiderare.ExtensionAsText + "-filen du markerat börjar närma sig storleksgränsen (" +
                                        filstorleksValiderare.LimitErrorAsText + ") för vad SELNERA kan hantera." + "\r\n";
                strFileTooLargePopup += "För att undvika att filen blir för stor rekommenderar vi att du delavslutar objektet." + "\r\n";
                MessageBox.Show(strFileTooLargePopup, "Sender XC", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The size warning appears only when an item becomes checked, not when it is unchecked.
        /// </summary>
        private void listViewSkickaFiler_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (e.Item.Checked)
            {
                IfFileIsLargeThenShowMessageBox(e.Item);
            }
        }

        /// <summary>
        /// Same size check for the Åtgärda list.
        /// </summary>
        private void listViewAtgardaFiler_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (e.Item.Checked)
            {
                IfFileIsLargeThenShowMessageBox(e.Item);
            }
        }

        /// <summary>
        /// Keeps a single check in the Åtgärda list. ItemCheck fires before the new state applies;
        /// if another item is still checked, it is unchecked. That nested change raises ItemCheck
        /// for the old item, which matches the stored item and is left alone; the outer call then
        /// stores the newly clicked item.
        /// </summary>
        private void listViewAtgerdaFiler_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (lastItemCheckedInAtgerdaFiler != null && lastItemCheckedInAtgerdaFiler.Checked && !ReferenceEquals(lastItemCheckedInAtgerdaFiler, listViewAtgardaFiler.Items[e.Index]))
            {
                lastItemCheckedInAtgerdaFiler.Checked = false;
            }
            lastItemCheckedInAtgerdaFiler = listViewAtgardaFiler.Items[e.Index];
        }

        /// <summary>
        /// Same single-check rule for the Pågående list, with the same nested-event behaviour.
        /// </summary>
        private void listViewPagaendeFiler_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (lastItemCheckedInPagaendeFiler != null && lastItemCheckedInPagaendeFiler.Checked && !ReferenceEquals(lastItemCheckedInPagaendeFiler, listViewPagaendeFiler.Items[e.Index]))
            {
                lastItemCheckedInPagaendeFiler.Checked = false;
            }
            lastItemCheckedInPagaendeFiler = listViewPagaendeFiler.Items[e.Index];
        }

        /// <summary>
        /// Deselects every row of the sending list whenever its selection changes; senders that are
        /// not a ListView are ignored.
        /// </summary>
        private void listView_PreventRowSelection(object sender, EventArgs e)
        {
            if (sender is ListView listView)
            {
                foreach (ListViewItem item in listView.Items)
                {
                    item.Selected = false;
                }
            }
        }

        /// <summary>
        /// Shows a popup for each failure code from rough validation and completion; the three send
        /// blockers share one long display time, a corrupt file gets a shorter one, and other codes
        /// show nothing.
        /// </summary>
        private void filValiderareOchKompletterare_OnFinished(ResultCodeGrovvalideringOchKomplettering result, string fullPath, string uniqueFilename)
        {
            var messageTime = 36000000;

            switch (result)
            {
                case ResultCodeGrovvalideringOchKomplettering.FilenameTooLong:
                    ShowMessage("Filnamn för långt,\r\nkunde ej skickas", NotificationType.FileCorrupt, messageTime);
                    break;

                case ResultCodeGrovvalideringOchKomplettering.Kompletteringsfel:
                    ShowMessage("Fil kunde ej kompletteras,\r\nkunde ej skickas", NotificationType.FileCorrupt, messageTime);
                    break;

                case ResultCodeGrovvalideringOchKomplettering.FileTooLarge:
                    ShowMessage("StanForD-fil för stor,\r\nkunde ej skickas", NotificationType.FileCorrupt, messageTime);
                    break;

                case ResultCodeGrovvalideringOchKomplettering.FilKorrupt:
                    ShowMessage("StanForD-fil kunde ej\r\nbearbetas", NotificationType.FileCorrupt, 1200000);
                    break;
            }
        }

        private void filValiderareSlutvalidering_OnFinished(SlutvalideringResult result)
        {
            ShowWarningPopups(result);
        }

        /// <summary>
        /// Shows one popup per final-validation code. Almost too large is shown only in automatic
        /// mode; in manual mode the size warning already appears when the file is checked. The
        /// validator is built with length 0 only to read its extension and limit texts.
        /// GiltigStamkoordinatSaknas and GiltigAvleggskoordinatSaknas are logged and shown for 25
        /// times warningTime; SlutvalideringKlar shows nothing.
        /// </summary>
        private void ShowWarningPopups(SlutvalideringResult result)
        {
            int warningTime = 3600000;
            var fileExtension = Domain.Utilities.GetFileExtensionFromFilename(result.FullPath);

            foreach (var resultCode in result.ResultCodes)
            {
                switch (resultCode)
                {
                    case ResultCodeSlutvalidering.FileAlmostTooLarge:
                        if (Globals.senderInstellningar.SkickaAutomatiskt)
                        {
                            var filstorleksValiderare = new FilstorleksValiderare(Domain.Utilities.GetFileExtensionFromFilename(result.FullPath), 0);
                            var message = "Skickad " + filstorleksValiderare.ExtensionAsText + "-fil närmar sig " + "\r\n" +
                                          "storleksgränsen (" + filstorleksValiderare.LimitErrorAsText + ") " + "\r\n" +
                                          "för vad SELNERA kan hantera." + "\r\n";

                            ShowMessage(message, NotificationType.FileAlmostTooLarge, 5 * warningTime);
                        }
                        break;

                    case ResultCodeSlutvalidering.GiltigStamkoordinatSaknas:
                        Globals.traceLogger.Warn("Giltig stamkoordinat saknas: " + result.FullPath);
                        var message2 = "Skickad " + fileExtension + "-fil saknar " + "\r\n" +
                                       "giltiga stamkoordinater. " + "\r\n" +
                                       "Kontrollera orsak.";
                        ShowMessage(message2, NotificationType.StamkoordinatSaknas, 25 * warningTime);

                        break;

                    case ResultCodeSlutvalidering.GiltigAvleggskoordinatSaknas:
                        Globals.traceLogger.Warn("Giltig avläggskoordinat saknas: " + result.FullPath);
                        var message3 = "Skickad " + fileExtension + "-fil saknar " + "\r\n" +
                                       "giltiga avläggskoordinater. " + "\r\n" +
                                       "Kontrollera orsak.";
                        ShowMessage(message3, NotificationType.AvleggskoordinatSaknas, 25 * warningTime);
                        break;

                    case ResultCodeSlutvalidering.SlutvalideringKlar:
                        break;
                }
            }
        }

        /// <summary>
        /// Posts popup creation to the UI thread so that timer threads and IoT callbacks can call
        /// it; each call makes a new PopUpNotifier owned by this form.
        /// </summary>
        private void ShowMessage(string msgText, NotificationType msgType, int showLength)
        {
            _synchronizationContext.Post(state =>
            {
                PopUpNotifier popupMessageSendResult = new PopUpNotifier(this);
                popupMessageSendResult.ShowMessage(msgText, msgType, showLength);
            }, null);
        }

        /// <summary>
        /// Sent-OK callback from the file sender: records the file in history and deletes it, then
        /// refreshes history.
        /// </summary>
        private void fileprocessingservice_FileSentOK(ExtendedFileInfo ext)
        {
            FileMover.AddFileInfoToHistoryAndDeleteFile(ext);
            updateTabHistorik();
        }

        /// <summary>
        /// Close confirmation, checked in order: pending files first, else files waiting for a
        /// manual send, else a user close not started from the Avsluta menu. At most one question
        /// is asked; No cancels the close and skips saving. Example: in automatic mode with an
        /// empty Pågående list and ready files, the second case does not apply, so an X-button
        /// close gets the generic question. Settings are saved whenever the close goes ahead.
        /// </summary>
        public void formSender_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (listViewPagaendeFiler.Items.Count > 0)
            {
                if (MessageBox.Show("Insändning av filer pågår. Vill du avsluta Sender XC?", "Avsluta Sender XC", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
            }
            else if ((listViewSkickaFiler.Items.Count > 0 & Globals.senderInstellningar.SkickaAutomatiskt == false))
            {
                if (MessageBox.Show("Det finns filer att skicka. Vill du avsluta Sender XC?", "Avsluta Sender XC", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
            }
            else if (e.CloseReason == CloseReason.UserClosing && !userClosesFormByNotClickingOnXButton)
            {
                if (MessageBox.Show("Observera att om du avslutar Sender XC så kommer inga filer att skickas till Selnera. " + "\r\n" + "Vill du avsluta Sender XC?", "Avsluta Sender XC", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }
            }
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Keeps the tab width and raises the tab height to 30.
        /// </summary>
        private void SetFlikbredd()
        {
            tabControl1.ItemSize = new System.Drawing.Size(tabControl1.ItemSize.Width, 30);
        }

        /// <summary>
        /// Configures each list; the flag passed to SetUpDefault is false only for history. Each
        /// list is then sorted once: sortlistView flips the current order, so lists starting
        /// unsorted become descending, and history, set to ascending in the designer, also becomes
        /// descending. Feedback sorts on column 2, the others on column 3.
        /// </summary>
        private void SetUpListViews()
        {
            listViewManager.SetUpDefault(listViewSkickaFiler, true);
            listViewManager.SetUpDefault(listViewAtgardaFiler, true);
            listViewManager.SetUpDefault(listViewPagaendeFiler, true);
            listViewManager.SetUpDefault(listViewHistorik, false);
            listViewManager.SetUpDefault(listViewFelmeddelanden, true);
            listViewManager.SetUpFeedback(listViewFeedback);

            sortlistView(listViewSkickaFiler, 3);
            sortlistView(listViewAtgardaFiler, 3);
            sortlistView(listViewPagaendeFiler, 3);
            sortlistView(listViewHistorik, 3);
            sortlistView(listViewFelmeddelanden, 3);
            sortlistView(listViewFeedback, 2);
        }

        /// <summary>
        /// Handles a new error file: logs its content in a framed block, adds its file name to
        /// FilesUnopenedErrorMessages (which drives the Felmeddelanden tab count), refreshes that
        /// tab and shows a popup.
        /// </summary>
        private void NyttFelmeddelandeHarInkommit(string fullPath)
        {
            ErrorFileContentRepository errorfilecontentrepository = new ErrorFileContentRepository();
            ErrorFileContent errorfilecontent = errorfilecontentrepository.LoadByFullPath(fullPath);
            string logtext = "";
            logtext += "\r\n";
            logtext += "\r\n";
            logtext += "------------------------" + "\r\n";
            logtext += "----Felmeddelande----";
            logtext += "\r\n";
            logtext += errorfilecontent.ToString();
            logtext += "\r\n";
            Globals.traceLogger.Error(logtext);
            FileInfo myErrorFileInfo = new FileInfo(fullPath);
            SimpleFileInfo simpleFileInfo = new SimpleFileInfo();
            simpleFileInfo.Filename = myErrorFileInfo.Name;
            StatusManager.FilesUnopenedErrorMessages.AddItemOrFile(simpleFileInfo, true);
            updateTabFelmeddelanden();
            ShowMessage("Nytt felmeddelande.", NotificationType.Felmeddelande, 60000000);
        }

        /// <summary>
        /// Shows the loaded error file's text in a modal box.
        /// </summary>
        private void VisaFelmeddelande(string fullPath)
        {
            ErrorFileContent errorfilecontent = new ErrorFileContent();
            ErrorFileContentRepository errorfilecontentrepository = new ErrorFileContentRepository();
            errorfilecontent = errorfilecontentrepository.LoadByFullPath(fullPath);
            MessageBox.Show(errorfilecontent.ToString(), "Felmeddelande");
        }

        /// <summary>
        /// A file landing in SendReady: in automatic mode with a valid connection string it is
        /// moved to SendUnprocessed at once; in automatic mode without one it stays where it is; in
        /// manual mode the user is told files are waiting.
        /// </summary>
        private void HandleFileHasBeenMovedToSendReady(string fullPath)
        {
            if (Globals.senderInstellningar.SkickaAutomatiskt)
            {
                if (Globals.iotHubConnectionStringRepository.IsValid() == true)
                {
                    FileInfo fileInfo = new FileInfo(fullPath);
                    FileMover.MoveFileToSpecificWorkingFolder(fileInfo, Filstatus.SendUnprocessed, "");
                }
            }
            else
            {
                ShowMessage("Det finns filer att skicka", NotificationType.FilesToSend, 9000);
            }
        }

        /// <summary>
        /// Direct tab refresh by status, grouped as in MapFilstatusToTab: SendReady to Skicka,
        /// Invalid to Åtgärda, ReceiveDecompressable to Historik, Felmeddelande to Felmeddelanden,
        /// SendCancelled to both Pågående and Skicka, the sending and receiving stages to Pågående,
        /// and the rest to nothing.
        /// </summary>
        public void UpdateTab(Filstatus filstatus)
        {
            switch (filstatus)
            {
                case Filstatus.SendReady:
                    updateTabSkickaFiler();
                    break;

                case Filstatus.SendUnprocessed:
                    UpdateTabPagaende();
                    break;

                case Filstatus.SendProcessing:
                    UpdateTabPagaende();
                    break;

                case Filstatus.SendUnvalidatedObjectDefinition:
                    UpdateTabPagaende();
                    break;

                case Filstatus.SendValidatingObjectDefinition:
                    UpdateTabPagaende();
                    break;

                case Filstatus.SendUnvalidatedSlutvalidering:
                    UpdateTabPagaende();
                    break;

                case Filstatus.SendValidatingSlutvalidering:
                    UpdateTabPagaende();
                    break;

                case Filstatus.Invalid:
                    updateTabRettaFil();
                    break;

                case Filstatus.SendQueued:
                    UpdateTabPagaende();
                    break;

                case Filstatus.SendCurrently:
                    UpdateTabPagaende();
                    break;

                case Filstatus.SendCancelled:
                    UpdateTabPagaende();
                    updateTabSkickaFiler();
                    break;

                case Filstatus.SendCompressable:
                    UpdateTabPagaende();
                    break;

                case Filstatus.ReceiveReady:
                    UpdateTabPagaende();
                    break;

                case Filstatus.ReceiveQueued:
                    UpdateTabPagaende();
                    break;

                case Filstatus.ReceiveCancelled:
                    UpdateTabPagaende();
                    break;

                case Filstatus.ReceiveDecompressable:
                    updateTabHistorik();
                    break;

                case Filstatus.Felmeddelande:
                    updateTabFelmeddelanden();
                    break;

                case Filstatus.Undefined:
                case Filstatus.SendCompressed:
                case Filstatus.SendCompleted:
                case Filstatus.Rejected:
                case Filstatus.ReceiveCurrently:
                case Filstatus.ReceiveCompleted:
                default:
                    break;
            }
        }

        /// <summary>
        /// Copies user name, machine ID, client name and company codes from the settings into the
        /// read-only boxes and shows the automatic or manual mode icon. It sets controls directly,
        /// so it must run on the UI thread.
        /// </summary>
        private void UppdateraVisadeInstallningar()
        {
            textBoxVisatAnvendarnamn.Text = Globals.senderInstellningar.Anvendarnamn;
            textBoxVisatMaskinnummer.Text = Domain.Utilities.getMaskinIdForUppdragsgivare();
            textBoxVisadUppdragsgivare.Text = Globals.senderInstellningar.ValdUppdragsgivare.Namn;
            textBoxVisatUtforandeAvverkningsforetagHkod.Text = Globals.senderInstellningar.UtforandeAvverkningsforetagsHuvudkod();
            textBoxVisatUtforandeAvverkningsforetagIntnr.Text = Globals.senderInstellningar.UtforandeAvverkningsforetagsInterntNr();
            if (Globals.senderInstellningar.SkickaAutomatiskt == true)
            {
                pictureBoxKommunikation.Image = Properties.Resources.Automatisk;
            }
            else
            {
                pictureBoxKommunikation.Image = Properties.Resources.Manuell;
            }
        }

        /// <summary>
        /// Opens the settings dialog modally. On any result except OK, a changed user name is still
        /// shown, and in first-run mode the application exits. On OK the displayed settings are
        /// refreshed, automatic mode moves waiting ready and cancelled files on, and the settings
        /// are logged.
        /// </summary>
        public void grundinstellningarMenuItem_Click(object sender, System.EventArgs e)
        {
            string anvandarnamnFore = Globals.senderInstellningar.Anvendarnamn;
            DialogResult result;
            using (FormSenderSettings myFormSenderSettings = new FormSenderSettings())
            {
                result = myFormSenderSettings.ShowDialog(this); // Visar Grundinställningar-dialogrutan
            }
            if (result != DialogResult.OK)
            {
                if (anvandarnamnFore != Globals.senderInstellningar.Anvendarnamn)
                {
                    textBoxVisatAnvendarnamn.Text = Globals.senderInstellningar.Anvendarnamn;
                }
                if (Globals.VisaGrundinstellningar)
                {
                    System.Windows.Forms.Application.Exit();
                }
            }
            else
            {
                UppdateraVisadeInstallningar();
                if (Globals.senderInstellningar.SkickaAutomatiskt == true)
                {
                    FileMover.MoveFilesFromSendReadyAndSendCancelled();
                }
                Globals.senderInstellningar.Write2990VariablesToLog();
            }
        }

        /// <summary>
        /// Opens the path dialog for the send direction with the send file-pair data.
        /// </summary>
        private void sokvegarSkickaMenuItem_Click(object sender, System.EventArgs e)
        {
            using (FormSokvagar myFormSokvagar = new FormSokvagar())
            {
                myFormSokvagar.riktning = Kommunikationsriktning.Skicka;
                myFormSokvagar.filpardata = Globals.filparOchSokvegarHandler.filpardataSkicka;
                myFormSokvagar.ShowDialog(this);
            }
        }

        /// <summary>
        /// Same dialog for the fetch direction.
        /// </summary>
        private void sökvägarFörAtthämtaFilerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (FormSokvagar myFormSokvagar = new FormSokvagar())
            {
                myFormSokvagar.riktning = Kommunikationsriktning.Hamta;
                myFormSokvagar.filpardata = Globals.filparOchSokvegarHandler.filpardataHamta;
                myFormSokvagar.ShowDialog(this);
            }
        }

        /// <summary>
        /// Shows the connected icon only when both the API and the IoT Hub are reachable, otherwise
        /// the disconnected one; the image is replaced only when the current one differs by
        /// reference.
        /// </summary>
        private void setNetworkIcon()
        {
            if (Globals.hostContactDetector.IsConnectedToApi() && Globals.hostContactDetector.IsConnectedToIot())
            {
                if (pictureBoxNetwork.Image != Properties.Resources.Natkontakt_ikon)
                {
                    pictureBoxNetwork.Image = Properties.Resources.Natkontakt_ikon;
                }
            }
            else
            {
                if (pictureBoxNetwork.Image != Properties.Resources.Ej_natkontakt)
                {
                    pictureBoxNetwork.Image = Properties.Resources.Ej_natkontakt;
                }
            }
        }

        /// <summary>
        /// Icon A shows the error image or nothing and passes the overall state on to icon B.
        /// </summary>
        private void setStatusIconA(IconStatusA iconstatus)
        {
            switch (iconstatus)
            {
                case IconStatusA.Error:
                    pictureBoxStatusA.Image = Properties.Resources.Error;
                    setStatusIconB(IconStatusB.EverythingNotOK);
                    break;

                case IconStatusA.OK:
                    pictureBoxStatusA.Image = null;
                    setStatusIconB(IconStatusB.EverythingOK);
                    break;
            }
        }

        /// <summary>
        /// Icon B shows the transfer image, nothing or the OK image. EverythingOK shows OK only
        /// when A, B and C are all empty, so NotTransfering clears B first and then re-evaluates;
        /// without the clear, the transfer image would block OK. Example: a transfer ends with no
        /// errors and no ready files, so A and C are empty, B is cleared, and OK appears.
        /// </summary>
        private void setStatusIconB(IconStatusB iconstatus)
        {
            switch (iconstatus)
            {
                case IconStatusB.EverythingNotOK:
                    pictureBoxStatusB.Image = null;
                    break;

                case IconStatusB.EverythingOK:
                    if (pictureBoxStatusA.Image == null && pictureBoxStatusB.Image == null && pictureBoxStatusC.Image == null)
                    {
                        pictureBoxStatusB.Image = Properties.Resources.OK;
                    }
                    else
                    {
                        pictureBoxStatusB.Image = null;
                    }
                    break;

                case IconStatusB.NotTransfering:
                    pictureBoxStatusB.Image = null;
                    setStatusIconB(IconStatusB.EverythingOK);
                    break;

                case IconStatusB.Transfering:
                    pictureBoxStatusB.Image = Properties.Resources.Downloading;
                    break;
            }
        }

        /// <summary>
        /// Icon C marks ready files; setting it hides OK on B, and clearing it lets B check again
        /// for OK.
        /// </summary>
        private void setStatusIconC(IconStatusC iconstatus)
        {
            switch (iconstatus)
            {
                case IconStatusC.FilesToDownload:
                    pictureBoxStatusC.Image = Properties.Resources.FilesToDownload;
                    setStatusIconB(IconStatusB.EverythingNotOK);
                    break;

                case IconStatusC.NoFilesToDownload:
                    pictureBoxStatusC.Image = null;
                    setStatusIconB(IconStatusB.EverythingOK);
                    break;
            }
        }

        /// <summary>
        /// Posts a reload of the Skicka list, its tab count and the C icon; the icon depends on the
        /// reloaded count, so it is set inside the same post.
        /// </summary>
        private void updateTabSkickaFiler()
        {

            _synchronizationContext.Post(state =>
            {
                listViewManager.UpdateSkicka(listViewSkickaFiler);

                tabSkickaFiler.Text = "Skicka filer - (" + listViewSkickaFiler.Items.Count + ")";
                setFilesToDownloadIcon();
            }, null);
        }

        /// <summary>
        /// Posts a reload of the error-message list. The tab counts unopened messages, not list
        /// rows. Icon A shows an error while Åtgärda has rows or unread errors exist, the same rule
        /// as in updateTabRettaFil, so both refreshes agree.
        /// </summary>
        private void updateTabFelmeddelanden()
        {
            _synchronizationContext.Post(state =>
            {
                listViewManager.UpdateFelmeddelanden(listViewFelmeddelanden);
                tabFelmeddelanden.Text = "Felmeddelanden - (" + StatusManager.FilesUnopenedErrorMessages.Count + ")";

                if (listViewAtgardaFiler.Items.Count > 0 || StatusManager.FilesUnopenedErrorMessages.Count > 0)
                {
                    setStatusIconA(IconStatusA.Error);
                }
                else
                {
                    setStatusIconA(IconStatusA.OK);
                }
            }, null);
        }

        /// <summary>
        /// Posts a reload of the Åtgärda list with its row count and the same icon A rule.
        /// </summary>
        private void updateTabRettaFil()
        {
            _synchronizationContext.Post(state =>
            {
                listViewManager.UpdateAtgarda(listViewAtgardaFiler);

                tabRettaFiler.Text = "Åtgärda filer - (" + listViewAtgardaFiler.Items.Count + ")";

                if (listViewAtgardaFiler.Items.Count > 0 || StatusManager.FilesUnopenedErrorMessages.Count > 0)
                {
                    setStatusIconA(IconStatusA.Error);
                }
                else
                {
                    setStatusIconA(IconStatusA.OK);
                }
            }, null);
        }

        /// <summary>
        /// Posts a reload of the Pågående list, then points lastItemCheckedInPagaendeFiler at the
        /// first checked row, or null, so the single-check rule and the remove button work on the
        /// reloaded items. Icon B shows transfer while the list has rows or receive-queued files
        /// exist.
        /// </summary>
        private void UpdateTabPagaende()
        {
            _synchronizationContext.Post(state =>
            {
                listViewManager.UpdatePagaende(listViewPagaendeFiler);
                lastItemCheckedInPagaendeFiler = null;
                foreach (ListViewItem listViewItem in listViewPagaendeFiler.Items)
                {
                    if (listViewItem.Checked)
                    {
                        lastItemCheckedInPagaendeFiler = listViewItem;
                        break;
                    }
                }
                tabPagePagaende.Text = "Pågående filer - (" + listViewPagaendeFiler.Items.Count + ")";

                if (listViewPagaendeFiler.Items.Count > 0 || StatusManager.FilesReceiveQueued.Count > 0)
                {
                    setStatusIconB(IconStatusB.Transfering);
                }
                else
                {
                    setStatusIconB(IconStatusB.NotTransfering);
                }
            }, null);
        }

        /// <summary>
        /// Reloads history without a post or a caption change, so it must run on the UI thread.
        /// </summary>
        private void listViewManagerUpdateHistorik()
        {
            listViewManager.UpdateHistorik(listViewHistorik);
        }

        /// <summary>
        /// Sets the history tab caption from a given count string.
        /// </summary>
        private void SetTabHistorik(string numberOfFiles)
        {
            tabHistorik.Text = "Historik - (" + numberOfFiles + ")";
        }

        /// <summary>
        /// Counts unopened feedback on the calling thread, then posts the list reload and caption.
        /// </summary>
        public void updateTabFeedback()
        {
            var unopenedFeedback = Globals.fileFeedbackRepository.Unopened();
            _synchronizationContext.Post(state =>
            {
                listViewManager.UpdateFeedback(listViewFeedback);
                tabFeedback.Text = "Återkopplingar - (" + unopenedFeedback + ")";

            }, null);
        }

        /// <summary>
        /// Posts a reload of the history list; the count follows the sent or fetched view chosen by
        /// the radio buttons.
        /// </summary>
        public void updateTabHistorik()
        {
            _synchronizationContext.Post(state =>
            {
                listViewManager.UpdateHistorik(listViewHistorik);
                tabHistorik.Text = "Historik - (" + listViewHistorik.Items.Count + ")";
            }, null);
        }

        /// <summary>
        /// Runs inside the updateTabSkickaFiler post, so the count it reads is the fresh one.
        /// </summary>
        private void setFilesToDownloadIcon()
        {
            if (listViewSkickaFiler.Items.Count > 0)
            {
                setStatusIconC(IconStatusC.FilesToDownload);
            }
            else
            {
                setStatusIconC(IconStatusC.NoFilesToDownload);
            }
        }

        /// <summary>
        /// Refreshes all six tabs; each call posts its own UI work, and the posts run on the UI
        /// thread in call order.
        /// </summary>
        private void UpdateTabs()
        {
            updateTabSkickaFiler();
            updateTabRettaFil();
            UpdateTabPagaende();
            updateTabHistorik();
            updateTabFelmeddelanden();
            updateTabFeedback();
        }

        /// <summary>
        /// Also fires when the other radio button is chosen, because this one is then unchecked;
        /// the history view follows this button's state either way.
        /// </summary>
        private void radioButtonVisaSkickadeFiler_CheckedChanged(object sender, System.EventArgs e)
        {
            HanteraVisningIHistorikFliken();
        }

        private void HanteraVisningIHistorikFliken()
        {
            listViewManager.VisaSkickadeIHistorikfliken = radioButtonVisaSkickadeFiler.Checked;
            updateTabHistorik();
        }

        /// <summary>
        /// Does nothing without a valid connection string. If files exist but none is checked it
        /// warns; otherwise it sends the checked files, which with an empty list hands over an
        /// empty selection.
        /// </summary>
        private void buttonSkickaFiler_Click(object sender, EventArgs e)
        {
            if (Globals.iotHubConnectionStringRepository.IsValid() == false)
            {
                return;
            }

            if (listViewSkickaFiler.Items.Count > 0 && listViewSkickaFiler.CheckedItems.Count == 0)
            {
                MessageBox.Show("Ingen fil är vald", "Sender XC", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            else
            {
                sendSelectedFiles();
            }
        }

        /// <summary>
        /// Passes the checked Skicka files to
        /// FileMover.MoveSelectedFilesFromSendReadyAndSendCancelled.
        /// </summary>
        private void sendSelectedFiles()
        {
            FileMover.MoveSelectedFilesFromSendReadyAndSendCancelled(listViewManager.ListOfSelectedExtendedFiles(this.listViewSkickaFiler));
        }

        /// <summary>
        /// Sends the first checked invalid file back through ProcessInvalid; the single-check rule
        /// keeps it to one. Warns when rows exist but none is checked.
        /// </summary>
        private void buttonRettaFiler_Click(object sender, EventArgs e)
        {
            if (listViewAtgardaFiler.Items.Count > 0 && listViewAtgardaFiler.CheckedItems.Count == 0)
            {
                MessageBox.Show("Ingen fil är vald", "Sender XC", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            else
            {
                if (listViewAtgardaFiler.CheckedItems.Count > 0)
                {
                    var extendedFileInfo = (ExtendedFileInfo)listViewAtgardaFiler.CheckedItems[0].Tag;
                    fileProcessingServiceSend.ProcessInvalid(extendedFileInfo);
                }
            }
        }

        private void buttonTabortSkickaFilk_Click(object sender, EventArgs e)
        {
            moveSelectedFilesToRecycleBin(listViewSkickaFiler.CheckedItems);
        }

        /// <summary>
        /// Uses the stored last-checked item as the test for a choice; the removal itself takes
        /// whatever is checked.
        /// </summary>
        private void buttonTabortAtgerdaFlik_Click(object sender, EventArgs e)
        {
            if (lastItemCheckedInAtgerdaFiler == null)
            {
                MessageBox.Show("Ingen fil är vald", "Sender XC", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            else
            {
                moveSelectedFilesToRecycleBin(listViewAtgardaFiler.CheckedItems);
            }
        }

        /// <summary>
        /// Removes checked error messages with a question specific to them, using the same removal
        /// steps as files.
        /// </summary>
        private void buttonTaBortFelmeddelandeFlik_Click(object sender, EventArgs e)
        {
            moveSelectedFilesToRecycleBin("Vill du verkligen ta bort valda felmeddelanden?" + "\r\n",
                "Sender XC - Ta bort felmeddelanden", listViewFelmeddelanden.CheckedItems);
        }

        /// <summary>
        /// After Yes, deletes the feedback whose IDs are the checked items' Tags, then refreshes
        /// the tab; with nothing checked an empty ID array is passed.
        /// </summary>
        private void buttonTaBortFeedbackFlik_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Vill du verkligen ta bort valda återkopplingar?" + "\r\n",
                "Sender XC - Ta bort återkopplingar", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                var ids = new List<string>();

                foreach (ListViewItem listViewItem in listViewFeedback.CheckedItems)
                {
                    ids.Add(listViewItem.Tag.ToString());
                }

                Globals.fileFeedbackRepository.Delete(ids.ToArray());

                updateTabFeedback();
            }
        }

        /// <summary>
        /// Removal with the default question about files going to the recycle bin.
        /// </summary>
        private void moveSelectedFilesToRecycleBin(ListView.CheckedListViewItemCollection checkedItems)
        {
            moveSelectedFilesToRecycleBin("Vill du verkligen ta bort valda filer?" + "\r\n" + "\r\n" +
                                          "Om du svarar Ja kommer filerna att flyttas till papperskorgen.",
                "Sender XC - Ta bort filer", checkedItems);
        }

        /// <summary>
        /// Returns before asking when nothing is checked. After Yes, each checked item's Tag must
        /// be an ExtendedFileInfo: the file goes to the recycle bin, its name leaves the unopened
        /// error list, and validation results stored under its name are deleted. No tab refresh is
        /// called here.
        /// </summary>
        private void moveSelectedFilesToRecycleBin(string messageToUser, string captionToUser, ListView.CheckedListViewItemCollection checkedItems)
        {
            if (checkedItems == null || checkedItems.Count == 0) return;

            if (MessageBox.Show(messageToUser,
                    captionToUser, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                foreach (ListViewItem item in checkedItems)
                {
                    ExtendedFileInfo extendedFile = (ExtendedFileInfo)item.Tag;
                    Infra.Utilities.MoveFileToRecycleBin(extendedFile.FullName);
                    StatusManager.FilesUnopenedErrorMessages.RemoveItemOrFileByName(extendedFile.Name, true);
                    Globals.aonumValidationResultRepository.DeleteByFilename(extendedFile.Name);
                }
            }
        }

        /// <summary>
        /// A header click re-sorts that list by the clicked column.
        /// </summary>
        private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ListView myListView = sender as ListView;
            if (myListView != null)
            {
                sortlistView(myListView, e.Column);
            }
        }

        /// <summary>
        /// Flips the list's sort order on every call and sorts by the given column. Example:
        /// history starts ascending in the designer, so SetUpListViews turns it descending; the
        /// first header click turns it ascending, whichever column is clicked. BeginUpdate and
        /// EndUpdate keep the list from redrawing mid-sort.
        /// </summary>
        private void sortlistView(ListView listView, int column)
        {
            listView.BeginUpdate();
            var sortOrder = listView.Sorting == SortOrder.Descending ? SortOrder.Ascending : SortOrder.Descending;
            listView.Sorting = sortOrder;
            listView.ListViewItemSorter = new ListViewComparer(column, sortOrder);
            listView.Sort();
            listView.EndUpdate();
        }

        /// <summary>
        /// Refreshes the Skicka tab before opening the contact dialog.
        /// </summary>
        private void kontaktuppgifterToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            UpdateTab(Filstatus.SendReady);
            using (FormKontaktuppgifter myFormKontaktUppgifter = new FormKontaktuppgifter())
            {
                myFormKontaktUppgifter.ShowDialog(this);
            }
        }

        /// <summary>
        /// Shows the connection error dialog on the UI thread; from another thread, Invoke blocks
        /// the caller until the modal dialog closes.
        /// </summary>
        private void ShowConnectionError(string reason)
        {
            if (InvokeRequired)
            {
                Invoke((MethodInvoker)delegate
                {
                    using (FormConnection connection = new FormConnection(reason))
                    {
                        connection.ShowDialog(this);
                    }
                });
            }
            else
            {
                using (FormConnection connection = new FormConnection(reason))
                {
                    connection.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Test button: copies the test files into SendReady and the original-files folder.
        /// </summary>
        private void buttonHamtaTestfiler_Click(object sender, System.EventArgs e)
        {
            HamtaTestfiler();
        }

        /// <summary>
        /// Test button: empties the SendReady folder.
        /// </summary>
        private void buttonRensaTestfiler_Click(object sender, System.EventArgs e)
        {
            DeleteAllFilesInSendReadyFolder();
        }


        /// <summary>
        /// Deletes every file directly in the SendReady folder; subfolders are not touched.
        /// </summary>
        private static void DeleteAllFilesInSendReadyFolder()
        {
            DirectoryInfo myDirectoryInfo = new DirectoryInfo(Folders.FullFolder(Filstatus.SendReady));
            FileInfo[] fileInfoArray = myDirectoryInfo.GetFiles();
            foreach (FileInfo file in fileInfoArray)
            {
                FileMover.DeleteFileIfItExists(file.FullName);
            }
        }

        /// <summary>
        /// Copies each test file into both SendReady and the original-files folder, overwriting
        /// files of the same name.
        /// </summary>
        private void HamtaTestfiler()
        {
            DirectoryInfo myDirectoryInfo = new DirectoryInfo(Folders.TestFiler);
            FileInfo[] fileInfoArray = myDirectoryInfo.GetFiles();
            foreach (FileInfo file in fileInfoArray)
            {
                file.CopyTo(System.IO.Path.Combine(Folders.FullFolder(Filstatus.SendReady), file.Name), true);
                file.CopyTo(System.IO.Path.Combine(Folders.OriginalFiles, file.Name), true);
            }
        }

        /// <summary>
        /// Opens the help PDF by file name through the shell; failures are logged, including the
        /// inner exception, and reported in a box.
        /// </summary>
        private void hjälpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var process1 = new Process();
            process1.StartInfo.FileName = "senderxc.pdf";
            process1.StartInfo.ErrorDialog = true;
            try
            {
                process1.Start();
            }
            catch (Exception exception)
            {
                Globals.traceLogger.Error("Misslyckades med att starta hjälp. " + exception.Message);
                if (exception.InnerException != null)
                {
                    Globals.traceLogger.Error(exception.InnerException.ToString());
                }
                MessageBox.Show("Misslyckades med att starta hjälp", "Sender XC", MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the invalid-files folder in Explorer, with the path quoted for spaces.
        /// </summary>
        private void visaFelaktigafilerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("explorer.exe", "\"" + Folders.InvalidFiles + "\"");
        }

        private void visaLoggToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            using (FormSenderLogg myFormSenderLogg = new FormSenderLogg())
            {
                myFormSenderLogg.ShowDialog(this);
            }
        }

        /// <summary>
        /// Double-click opens the selected feedback; tab code 4.
        /// </summary>
        private void listViewFeedback_DoubleClick(object sender, EventArgs e)
        {
            readItem(listViewFeedback?.SelectedItems, 4);
        }

        /// <summary>
        /// Reads every checked feedback item.
        /// </summary>
        private void feedbackRead_Click(object sender, EventArgs e)
        {
            readItem(listViewFeedback?.CheckedItems, 4);
        }

        /// <summary>
        /// Double-click opens the selected error message; tab code 3.
        /// </summary>
        private void listViewFelmeddelanden_DoubleClick(object sender, EventArgs e)
        {
            readItem(listViewFelmeddelanden?.SelectedItems, 3);
        }

        private void felmeddelandenRead_Click(object sender, EventArgs e)
        {
            readItem(listViewFelmeddelanden?.CheckedItems, 3);
        }

        /// <summary>
        /// Reads items from a checked or a selected collection: all checked items, or only the
        /// first selected one. Any exception, such as indexing an empty selection, is swallowed.
        /// Tab code 4 means feedback and 3 error messages; other source types do nothing.
        /// </summary>
        private void readItem(object source, int tabPage)
        {
            try
            {
                if (source is ListView.CheckedListViewItemCollection)
                {
                    foreach (ListViewItem item in source as ListView.CheckedListViewItemCollection)
                    {
                        doReadItem(item.Tag, tabPage);
                    }
                }
                else if (source is ListView.SelectedListViewItemCollection)
                {
                    var items = source as ListView.SelectedListViewItemCollection;
                    doReadItem(items[0]?.Tag, tabPage);
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Feedback items carry their ID string as Tag: it is marked read, the result is shown, and
        /// the tab refreshes. Error items carry an ExtendedFileInfo: the name leaves the unopened
        /// list before the modal text box opens, and the tab refreshes after the box closes.
        /// </summary>
        private void doReadItem(object tag, int tabPage)
        {
            if (tabPage == 4)
            {
                var content = tag as string;
                if (!string.IsNullOrEmpty(content))
                {
                    MessageBox.Show(Globals.fileFeedbackRepository.MarkAsRead(content).ToString());
                    updateTabFeedback();
                }
            }
            else if (tabPage == 3)
            {
                ExtendedFileInfo myInfo = (ExtendedFileInfo)tag;
                StatusManager.FilesUnopenedErrorMessages.RemoveItemOrFileByName(myInfo.Name, true);
                VisaFelmeddelande(myInfo.FullName);
                updateTabFelmeddelanden();
            }
        }

        /// <summary>
        /// Menu exit: sets the flag so the closing handler skips the generic question, then closes.
        /// </summary>
        private void avslutaToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            userClosesFormByNotClickingOnXButton = true;
            Close();
        }

        /// <summary>
        /// Manual update check, reporting every outcome in a box.
        /// </summary>
        private void sökProgramuppdateringarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CheckForUpdates(true);
        }

        private void KonfigurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (FormEnvironment myFormEnvironment = new FormEnvironment())
            {
                myFormEnvironment.ShowDialog(this);
            }
        }

        /// <summary>
        /// Same removal as the other lists, gated on the stored last-checked Pågående item.
        /// </summary>
        private void buttonRemoveCurrently_Click(object sender, EventArgs e)
        {
            if (lastItemCheckedInPagaendeFiler == null)
            {
                MessageBox.Show("Ingen fil är vald", "Sender XC", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            else
            {
                moveSelectedFilesToRecycleBin(listViewPagaendeFiler.CheckedItems);
            }
        }

        /// <summary>
        /// Selecting a row flips its check box, so clicking a row marks or unmarks it.
        /// </summary>
        private void listViewFeedback_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
            {
                e.Item.Checked = !e.Item.Checked;
            }
        }

        /// <summary>
        /// Same click-to-check behaviour for the error-message list.
        /// </summary>
        private void listViewFelmeddelanden_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
            {
                e.Item.Checked = !e.Item.Checked;
            }
        }

        /// <summary>
        /// Disposes the designer components container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Six tabs are added in the order Skicka, Åtgärda, Pågående,
        /// Felmeddelanden, Återkopplingar, Historik, which gives the tab numbers used by
        /// MapFilstatusToTab and UpdateUiTabs. The send button starts disabled and the test banner
        /// hidden until SetSendControls and SetEnvironmentControls run, and in this layout only the
        /// error-message and feedback lists get check boxes. Several control names are looked up as
        /// strings elsewhere, so renaming them needs matching changes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSender));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.arkivToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sökprogramuppdateringarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.avslutaToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.inställningarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.användaruppgifterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sökvägarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sökvägarFörAtthämtaFilerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loggToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.visaLoggToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.visaFelaktigafilerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.hjälpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.kontaktuppgifterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.about = new System.Windows.Forms.ToolStripMenuItem();
            this.konfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabSkickaFiler = new System.Windows.Forms.TabPage();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.buttonTabortSkickaFlik = new System.Windows.Forms.Button();
            this.listViewSkickaFiler = new System.Windows.Forms.ListView();
            this.buttonSkickaFiler = new System.Windows.Forms.Button();
            this.tabRettaFiler = new System.Windows.Forms.TabPage();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.buttonTabortAtgerdaFlik = new System.Windows.Forms.Button();
            this.listViewAtgardaFiler = new System.Windows.Forms.ListView();
            this.buttonRettaFiler = new System.Windows.Forms.Button();
            this.tabPagePagaende = new System.Windows.Forms.TabPage();
            this.buttonRemoveCurrently = new System.Windows.Forms.Button();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.listViewPagaendeFiler = new System.Windows.Forms.ListView();
            this.tabFelmeddelanden = new System.Windows.Forms.TabPage();
            this.felmeddelandenRead = new System.Windows.Forms.Button();
            this.buttonTaBortFelmeddelandeFlik = new System.Windows.Forms.Button();
            this.listViewFelmeddelanden = new System.Windows.Forms.ListView();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.tabFeedback = new System.Windows.Forms.TabPage();
            this.feedbackRead = new System.Windows.Forms.Button();
            this.buttonTaBortFeedbackFlik = new System.Windows.Forms.Button();
            this.listViewFeedback = new System.Windows.Forms.ListView();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.tabHistorik = new System.Windows.Forms.TabPage();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.listViewHistorik = new System.Windows.Forms.ListView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButtonVisaSkickadeFiler = new System.Windows.Forms.RadioButton();
            this.radioButtonVisaHemtadeFiler = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBoxKommunikation = new System.Windows.Forms.PictureBox();
            this.textBoxVisatAnvendarnamn = new System.Windows.Forms.TextBox();
            this.textBoxVisadUppdragsgivare = new System.Windows.Forms.TextBox();
            this.textBoxVisatUtforandeAvverkningsforetagHkod = new System.Windows.Forms.TextBox();
            this.textBoxVisatMaskinnummer = new System.Windows.Forms.TextBox();
            this.textBoxVisatUtforandeAvverkningsforetagIntnr = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pictureBoxStatusC = new System.Windows.Forms.PictureBox();
            this.pictureBoxStatusB = new System.Windows.Forms.PictureBox();
            this.pictureBoxStatusA = new System.Windows.Forms.PictureBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.pictureBoxNetwork = new System.Windows.Forms.PictureBox();
            this.pinVerificationLabel = new System.Windows.Forms.Label();
            this.notProductionPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabSkickaFiler.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabRettaFiler.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tabPagePagaende.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.tabFelmeddelanden.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.tabFeedback.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.tabHistorik.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxKommunikation)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatusC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatusB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatusA)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNetwork)).BeginInit();
            this.notProductionPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(19, 19);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.arkivToolStripMenuItem,
            this.inställningarToolStripMenuItem,
            this.loggToolStripMenuItem1,
            this.toolStripMenuItem1,
            this.about});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(752, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // arkivToolStripMenuItem
            // 
            this.arkivToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sökprogramuppdateringarToolStripMenuItem,
            this.avslutaToolStripMenuItem1});
            this.arkivToolStripMenuItem.Name = "arkivToolStripMenuItem";
            this.arkivToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.arkivToolStripMenuItem.Text = "&Arkiv";
            // 
            // sökprogramuppdateringarToolStripMenuItem
            // 
            this.sökprogramuppdateringarToolStripMenuItem.Name = "sökprogramuppdateringarToolStripMenuItem";
            this.sökprogramuppdateringarToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.sökprogramuppdateringarToolStripMenuItem.Text = "Sök &programuppdateringar";
            this.sökprogramuppdateringarToolStripMenuItem.Click += new System.EventHandler(this.sökProgramuppdateringarToolStripMenuItem_Click);
            // 
            // avslutaToolStripMenuItem1
            // 
            this.avslutaToolStripMenuItem1.Name = "avslutaToolStripMenuItem1";
            this.avslutaToolStripMenuItem1.Size = new System.Drawing.Size(217, 22);
            this.avslutaToolStripMenuItem1.Text = "&Avsluta";
            this.avslutaToolStripMenuItem1.Click += new System.EventHandler(this.avslutaToolStripMenuItem1_Click);
            // 
            // inställningarToolStripMenuItem
            // 
            this.inställningarToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.användaruppgifterToolStripMenuItem,
            this.sökvägarToolStripMenuItem,
            this.sökvägarFörAtthämtaFilerToolStripMenuItem});
            this.inställningarToolStripMenuItem.Name = "inställningarToolStripMenuItem";
            this.inställningarToolStripMenuItem.Size = new System.Drawing.Size(84, 20);
            this.inställningarToolStripMenuItem.Text = "&Inställningar";
            // 
            // användaruppgifterToolStripMenuItem
            // 
            this.användaruppgifterToolStripMenuItem.Name = "användaruppgifterToolStripMenuItem";
            this.användaruppgifterToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.användaruppgifterToolStripMenuItem.Text = "&Grundinställningar...";
            this.användaruppgifterToolStripMenuItem.Click += new System.EventHandler(this.grundinstellningarMenuItem_Click);
            // 
            // sökvägarToolStripMenuItem
            // 
            this.sökvägarToolStripMenuItem.Name = "sökvägarToolStripMenuItem";
            this.sökvägarToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.sökvägarToolStripMenuItem.Text = "Sökvägar för att &skicka filer...";
            this.sökvägarToolStripMenuItem.Click += new System.EventHandler(this.sokvegarSkickaMenuItem_Click);
            // 
            // sökvägarFörAtthämtaFilerToolStripMenuItem
            // 
            this.sökvägarFörAtthämtaFilerToolStripMenuItem.Name = "sökvägarFörAtthämtaFilerToolStripMenuItem";
            this.sökvägarFörAtthämtaFilerToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.sökvägarFörAtthämtaFilerToolStripMenuItem.Text = "Sökvägar för att &hämta filer...";
            this.sökvägarFörAtthämtaFilerToolStripMenuItem.Click += new System.EventHandler(this.sökvägarFörAtthämtaFilerToolStripMenuItem_Click);
            // 
            // loggToolStripMenuItem1
            // 
            this.loggToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.visaLoggToolStripMenuItem,
            this.visaFelaktigafilerToolStripMenuItem});
            this.loggToolStripMenuItem1.Name = "loggToolStripMenuItem1";
            this.loggToolStripMenuItem1.Size = new System.Drawing.Size(56, 20);
            this.loggToolStripMenuItem1.Text = "&Loggar";
            // 
            // visaLoggToolStripMenuItem
            // 
            this.visaLoggToolStripMenuItem.Name = "visaLoggToolStripMenuItem";
            this.visaLoggToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.visaLoggToolStripMenuItem.Text = "&Systemhändelser...";
            this.visaLoggToolStripMenuItem.Click += new System.EventHandler(this.visaLoggToolStripMenuItem_Click_1);
            // 
            // visaFelaktigafilerToolStripMenuItem
            // 
            this.visaFelaktigafilerToolStripMenuItem.Name = "visaFelaktigafilerToolStripMenuItem";
            this.visaFelaktigafilerToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.visaFelaktigafilerToolStripMenuItem.Text = "&Felaktiga filer...";
            this.visaFelaktigafilerToolStripMenuItem.Click += new System.EventHandler(this.visaFelaktigafilerToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hjälpToolStripMenuItem,
            this.kontaktuppgifterToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(47, 20);
            this.toolStripMenuItem1.Text = "&Hjälp";
            // 
            // hjälpToolStripMenuItem
            // 
            this.hjälpToolStripMenuItem.Name = "hjälpToolStripMenuItem";
            this.hjälpToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.hjälpToolStripMenuItem.Text = "&Användardokumentation";
            this.hjälpToolStripMenuItem.Click += new System.EventHandler(this.hjälpToolStripMenuItem_Click);
            // 
            // kontaktuppgifterToolStripMenuItem
            // 
            this.kontaktuppgifterToolStripMenuItem.Name = "kontaktuppgifterToolStripMenuItem";
            this.kontaktuppgifterToolStripMenuItem.Size = new System.Drawing.Size(207, 22);
            this.kontaktuppgifterToolStripMenuItem.Text = "&Kontaktuppgifter...";
            this.kontaktuppgifterToolStripMenuItem.Click += new System.EventHandler(this.kontaktuppgifterToolStripMenuItem_Click);
            // 
            // about
            // 
            this.about.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.konfigurationToolStripMenuItem});
            this.about.Name = "about";
            this.about.Size = new System.Drawing.Size(39, 20);
            this.about.Text = "Om";
            // 
            // konfigurationToolStripMenuItem
            // 
            this.konfigurationToolStripMenuItem.Name = "konfigurationToolStripMenuItem";
            this.konfigurationToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.konfigurationToolStripMenuItem.Text = "Konfiguration";
            this.konfigurationToolStripMenuItem.Click += new System.EventHandler(this.KonfigurationToolStripMenuItem_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabSkickaFiler);
            this.tabControl1.Controls.Add(this.tabRettaFiler);
            this.tabControl1.Controls.Add(this.tabPagePagaende);
            this.tabControl1.Controls.Add(this.tabFelmeddelanden);
            this.tabControl1.Controls.Add(this.tabFeedback);
            this.tabControl1.Controls.Add(this.tabHistorik);
            this.tabControl1.ItemSize = new System.Drawing.Size(120, 18);
            this.tabControl1.Location = new System.Drawing.Point(6, 96);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(745, 401);
            this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            this.tabControl1.TabIndex = 0;
            // 
            // tabSkickaFiler
            // 
            this.tabSkickaFiler.Controls.Add(this.pictureBox1);
            this.tabSkickaFiler.Controls.Add(this.buttonTabortSkickaFlik);
            this.tabSkickaFiler.Controls.Add(this.listViewSkickaFiler);
            this.tabSkickaFiler.Controls.Add(this.buttonSkickaFiler);
            this.tabSkickaFiler.Location = new System.Drawing.Point(4, 22);
            this.tabSkickaFiler.Name = "tabSkickaFiler";
            this.tabSkickaFiler.Padding = new System.Windows.Forms.Padding(3);
            this.tabSkickaFiler.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tabSkickaFiler.Size = new System.Drawing.Size(737, 375);
            this.tabSkickaFiler.TabIndex = 0;
            this.tabSkickaFiler.Text = "Skicka filer - (0)";
            this.tabSkickaFiler.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Properties.Resources.DALTEDOR_logo1;
            this.pictureBox1.Location = new System.Drawing.Point(6, 338);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(115, 28);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // buttonTabortSkickaFlik
            // 
            this.buttonTabortSkickaFlik.Location = new System.Drawing.Point(482, 338);
            this.buttonTabortSkickaFlik.Name = "buttonTabortSkickaFlik";
            this.buttonTabortSkickaFlik.Size = new System.Drawing.Size(117, 23);
            this.buttonTabortSkickaFlik.TabIndex = 1;
            this.buttonTabortSkickaFlik.Text = "Ta bort...";
            this.toolTip1.SetToolTip(this.buttonTabortSkickaFlik, "Tar bort markerade filer i listan ovan.");
            this.buttonTabortSkickaFlik.UseVisualStyleBackColor = true;
            this.buttonTabortSkickaFlik.Click += new System.EventHandler(this.buttonTabortSkickaFilk_Click);
            // 
            // listViewSkickaFiler
            // 
            this.listViewSkickaFiler.AllowColumnReorder = true;
            this.listViewSkickaFiler.FullRowSelect = true;
            this.listViewSkickaFiler.HideSelection = false;
            this.listViewSkickaFiler.LabelWrap = false;
            this.listViewSkickaFiler.Location = new System.Drawing.Point(6, 6);
            this.listViewSkickaFiler.Name = "listViewSkickaFiler";
            this.listViewSkickaFiler.Size = new System.Drawing.Size(723, 326);
            this.listViewSkickaFiler.TabIndex = 0;
            this.listViewSkickaFiler.UseCompatibleStateImageBehavior = false;
            this.listViewSkickaFiler.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
            this.listViewSkickaFiler.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewSkickaFiler_ItemChecked);
            // 
            // buttonSkickaFiler
            // 
            this.buttonSkickaFiler.Enabled = false;
            this.buttonSkickaFiler.Location = new System.Drawing.Point(611, 338);
            this.buttonSkickaFiler.Name = "buttonSkickaFiler";
            this.buttonSkickaFiler.Size = new System.Drawing.Size(117, 23);
            this.buttonSkickaFiler.TabIndex = 2;
            this.buttonSkickaFiler.Text = "Skicka";
            this.toolTip1.SetToolTip(this.buttonSkickaFiler, "Skickar in markerade filer i listan ovan.");
            this.buttonSkickaFiler.UseVisualStyleBackColor = true;
            this.buttonSkickaFiler.Click += new System.EventHandler(this.buttonSkickaFiler_Click);
            // 
            // tabRettaFiler
            // 
            this.tabRettaFiler.Controls.Add(this.pictureBox2);
            this.tabRettaFiler.Controls.Add(this.buttonTabortAtgerdaFlik);
            this.tabRettaFiler.Controls.Add(this.listViewAtgardaFiler);
            this.tabRettaFiler.Controls.Add(this.buttonRettaFiler);
            this.tabRettaFiler.Location = new System.Drawing.Point(4, 22);
            this.tabRettaFiler.Name = "tabRettaFiler";
            this.tabRettaFiler.Size = new System.Drawing.Size(737, 375);
            this.tabRettaFiler.TabIndex = 1;
            this.tabRettaFiler.Text = "Åtgärda filer - (0)";
            this.tabRettaFiler.UseVisualStyleBackColor = true;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = Properties.Resources.DALTEDOR_logo1;
            this.pictureBox2.Location = new System.Drawing.Point(6, 338);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(115, 28);
            this.pictureBox2.TabIndex = 4;
            this.pictureBox2.TabStop = false;
            // 
            // buttonTabortAtgerdaFlik
            // 
            this.buttonTabortAtgerdaFlik.Location = new System.Drawing.Point(484, 338);
            this.buttonTabortAtgerdaFlik.Name = "buttonTabortAtgerdaFlik";
            this.buttonTabortAtgerdaFlik.Size = new System.Drawing.Size(117, 23);
            this.buttonTabortAtgerdaFlik.TabIndex = 1;
            this.buttonTabortAtgerdaFlik.Text = "Ta bort...";
            this.toolTip1.SetToolTip(this.buttonTabortAtgerdaFlik, "Tar bort markerade filer i listan ovan.");
            this.buttonTabortAtgerdaFlik.UseVisualStyleBackColor = true;
            this.buttonTabortAtgerdaFlik.Click += new System.EventHandler(this.buttonTabortAtgerdaFlik_Click);
            // 
            // listViewAtgardaFiler
            // 
            this.listViewAtgardaFiler.AllowColumnReorder = true;
            this.listViewAtgardaFiler.FullRowSelect = true;
            this.listViewAtgardaFiler.HideSelection = false;
            this.listViewAtgardaFiler.Location = new System.Drawing.Point(6, 6);
            this.listViewAtgardaFiler.MultiSelect = false;
            this.listViewAtgardaFiler.Name = "listViewAtgardaFiler";
            this.listViewAtgardaFiler.Size = new System.Drawing.Size(723, 326);
            this.listViewAtgardaFiler.TabIndex = 0;
            this.listViewAtgardaFiler.UseCompatibleStateImageBehavior = false;
            this.listViewAtgardaFiler.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
            this.listViewAtgardaFiler.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewAtgardaFiler_ItemChecked);
            // 
            // buttonRettaFiler
            // 
            this.buttonRettaFiler.Location = new System.Drawing.Point(612, 338);
            this.buttonRettaFiler.Name = "buttonRettaFiler";
            this.buttonRettaFiler.Size = new System.Drawing.Size(117, 23);
            this.buttonRettaFiler.TabIndex = 2;
            this.buttonRettaFiler.Text = "Åtgärda";
            this.buttonRettaFiler.UseVisualStyleBackColor = true;
            this.buttonRettaFiler.Click += new System.EventHandler(this.buttonRettaFiler_Click);
            // 
            // tabPagePagaende
            // 
            this.tabPagePagaende.Controls.Add(this.buttonRemoveCurrently);
            this.tabPagePagaende.Controls.Add(this.pictureBox3);
            this.tabPagePagaende.Controls.Add(this.listViewPagaendeFiler);
            this.tabPagePagaende.Location = new System.Drawing.Point(4, 22);
            this.tabPagePagaende.Name = "tabPagePagaende";
            this.tabPagePagaende.Size = new System.Drawing.Size(737, 375);
            this.tabPagePagaende.TabIndex = 2;
            this.tabPagePagaende.Text = "Pågående - (0)";
            this.tabPagePagaende.UseVisualStyleBackColor = true;
            // 
            // buttonRemoveCurrently
            // 
            this.buttonRemoveCurrently.Location = new System.Drawing.Point(611, 338);
            this.buttonRemoveCurrently.Name = "buttonRemoveCurrently";
            this.buttonRemoveCurrently.Size = new System.Drawing.Size(117, 23);
            this.buttonRemoveCurrently.TabIndex = 5;
            this.buttonRemoveCurrently.Text = "Ta bort";
            this.toolTip1.SetToolTip(this.buttonRemoveCurrently, "Ta bort pågående fil");
            this.buttonRemoveCurrently.UseVisualStyleBackColor = true;
            this.buttonRemoveCurrently.Click += new System.EventHandler(this.buttonRemoveCurrently_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = Properties.Resources.DALTEDOR_logo1;
            this.pictureBox3.Location = new System.Drawing.Point(6, 338);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(115, 28);
            this.pictureBox3.TabIndex = 4;
            this.pictureBox3.TabStop = false;
            // 
            // listViewPagaendeFiler
            // 
            this.listViewPagaendeFiler.AllowColumnReorder = true;
            this.listViewPagaendeFiler.FullRowSelect = true;
            this.listViewPagaendeFiler.HideSelection = false;
            this.listViewPagaendeFiler.Location = new System.Drawing.Point(6, 6);
            this.listViewPagaendeFiler.Name = "listViewPagaendeFiler";
            this.listViewPagaendeFiler.Size = new System.Drawing.Size(723, 326);
            this.listViewPagaendeFiler.TabIndex = 0;
            this.listViewPagaendeFiler.UseCompatibleStateImageBehavior = false;
            this.listViewPagaendeFiler.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
            // 
            // tabFelmeddelanden
            // 
            this.tabFelmeddelanden.Controls.Add(this.felmeddelandenRead);
            this.tabFelmeddelanden.Controls.Add(this.buttonTaBortFelmeddelandeFlik);
            this.tabFelmeddelanden.Controls.Add(this.listViewFelmeddelanden);
            this.tabFelmeddelanden.Controls.Add(this.pictureBox4);
            this.tabFelmeddelanden.Location = new System.Drawing.Point(4, 22);
            this.tabFelmeddelanden.Name = "tabFelmeddelanden";
            this.tabFelmeddelanden.Size = new System.Drawing.Size(737, 375);
            this.tabFelmeddelanden.TabIndex = 3;
            this.tabFelmeddelanden.Text = "Felmeddelanden (0)";
            this.tabFelmeddelanden.UseVisualStyleBackColor = true;
            // 
            // felmeddelandenRead
            // 
            this.felmeddelandenRead.Location = new System.Drawing.Point(489, 339);
            this.felmeddelandenRead.Name = "felmeddelandenRead";
            this.felmeddelandenRead.Size = new System.Drawing.Size(117, 23);
            this.felmeddelandenRead.TabIndex = 3;
            this.felmeddelandenRead.Text = "Läs...";
            this.toolTip1.SetToolTip(this.felmeddelandenRead, "Tar bort markerade felmeddelanden i listan ovan.");
            this.felmeddelandenRead.UseVisualStyleBackColor = true;
            this.felmeddelandenRead.Click += new System.EventHandler(this.felmeddelandenRead_Click);
            // 
            // buttonTaBortFelmeddelandeFlik
            // 
            this.buttonTaBortFelmeddelandeFlik.Location = new System.Drawing.Point(612, 339);
            this.buttonTaBortFelmeddelandeFlik.Name = "buttonTaBortFelmeddelandeFlik";
            this.buttonTaBortFelmeddelandeFlik.Size = new System.Drawing.Size(117, 23);
            this.buttonTaBortFelmeddelandeFlik.TabIndex = 2;
            this.buttonTaBortFelmeddelandeFlik.Text = "Ta bort...";
            this.toolTip1.SetToolTip(this.buttonTaBortFelmeddelandeFlik, "Tar bort markerade felmeddelanden i listan ovan.");
            this.buttonTaBortFelmeddelandeFlik.UseVisualStyleBackColor = true;
            this.buttonTaBortFelmeddelandeFlik.Click += new System.EventHandler(this.buttonTaBortFelmeddelandeFlik_Click);
            // 
            // listViewFelmeddelanden
            // 
            this.listViewFelmeddelanden.AllowColumnReorder = true;
            this.listViewFelmeddelanden.CheckBoxes = true;
            this.listViewFelmeddelanden.FullRowSelect = true;
            this.listViewFelmeddelanden.HideSelection = false;
            this.listViewFelmeddelanden.Location = new System.Drawing.Point(6, 6);
            this.listViewFelmeddelanden.Name = "listViewFelmeddelanden";
            this.listViewFelmeddelanden.Size = new System.Drawing.Size(723, 326);
            this.listViewFelmeddelanden.TabIndex = 1;
            this.listViewFelmeddelanden.UseCompatibleStateImageBehavior = false;
            this.listViewFelmeddelanden.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewFelmeddelanden_ItemSelectionChanged);
            this.listViewFelmeddelanden.DoubleClick += new System.EventHandler(this.listViewFelmeddelanden_DoubleClick);
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = Properties.Resources.DALTEDOR_logo1;
            this.pictureBox4.Location = new System.Drawing.Point(6, 338);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(115, 28);
            this.pictureBox4.TabIndex = 5;
            this.pictureBox4.TabStop = false;
            // 
            // tabFeedback
            // 
            this.tabFeedback.Controls.Add(this.feedbackRead);
            this.tabFeedback.Controls.Add(this.buttonTaBortFeedbackFlik);
            this.tabFeedback.Controls.Add(this.listViewFeedback);
            this.tabFeedback.Controls.Add(this.pictureBox5);
            this.tabFeedback.Location = new System.Drawing.Point(4, 22);
            this.tabFeedback.Name = "tabFeedback";
            this.tabFeedback.Size = new System.Drawing.Size(737, 375);
            this.tabFeedback.TabIndex = 4;
            this.tabFeedback.Text = "Återkopplingar (0)";
            this.tabFeedback.UseVisualStyleBackColor = true;
            // 
            // feedbackRead
            // 
            this.feedbackRead.Location = new System.Drawing.Point(489, 339);
            this.feedbackRead.Name = "feedbackRead";
            this.feedbackRead.Size = new System.Drawing.Size(117, 23);
            this.feedbackRead.TabIndex = 3;
            this.feedbackRead.Text = "Läs...";
            this.toolTip1.SetToolTip(this.feedbackRead, "Läs vald återkoppling i listan");
            this.feedbackRead.UseVisualStyleBackColor = true;
            this.feedbackRead.Click += new System.EventHandler(this.feedbackRead_Click);
            // 
            // buttonTaBortFeedbackFlik
            // 
            this.buttonTaBortFeedbackFlik.Location = new System.Drawing.Point(612, 339);
            this.buttonTaBortFeedbackFlik.Name = "buttonTaBortFeedbackFlik";
            this.buttonTaBortFeedbackFlik.Size = new System.Drawing.Size(117, 23);
            this.buttonTaBortFeedbackFlik.TabIndex = 2;
            this.buttonTaBortFeedbackFlik.Text = "Ta bort...";
            this.toolTip1.SetToolTip(this.buttonTaBortFeedbackFlik, "Tar bort markerade återkopplingar i listan ovan.");
            this.buttonTaBortFeedbackFlik.UseVisualStyleBackColor = true;
            this.buttonTaBortFeedbackFlik.Click += new System.EventHandler(this.buttonTaBortFeedbackFlik_Click);
            // 
            // listViewFeedback
            // 
            this.listViewFeedback.AllowColumnReorder = true;
            this.listViewFeedback.CheckBoxes = true;
            this.listViewFeedback.FullRowSelect = true;
            this.listViewFeedback.HideSelection = false;
            this.listViewFeedback.Location = new System.Drawing.Point(6, 6);
            this.listViewFeedback.Name = "listViewFeedback";
            this.listViewFeedback.Size = new System.Drawing.Size(723, 326);
            this.listViewFeedback.TabIndex = 1;
            this.listViewFeedback.UseCompatibleStateImageBehavior = false;
            this.listViewFeedback.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listViewFeedback_ItemSelectionChanged);
            this.listViewFeedback.DoubleClick += new System.EventHandler(this.listViewFeedback_DoubleClick);
            // 
            // pictureBox5
            // 
            this.pictureBox5.Image = Properties.Resources.DALTEDOR_logo1;
            this.pictureBox5.Location = new System.Drawing.Point(6, 338);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(112, 28);
            this.pictureBox5.TabIndex = 6;
            this.pictureBox5.TabStop = false;
            // 
            // tabHistorik
            // 
            this.tabHistorik.Controls.Add(this.pictureBox6);
            this.tabHistorik.Controls.Add(this.listViewHistorik);
            this.tabHistorik.Controls.Add(this.groupBox2);
            this.tabHistorik.Location = new System.Drawing.Point(4, 22);
            this.tabHistorik.Name = "tabHistorik";
            this.tabHistorik.Size = new System.Drawing.Size(737, 375);
            this.tabHistorik.TabIndex = 5;
            this.tabHistorik.Text = "Historik - (0)";
            this.tabHistorik.UseVisualStyleBackColor = true;
            // 
            // pictureBox6
            // 
            this.pictureBox6.Image = Properties.Resources.DALTEDOR_logo1;
            this.pictureBox6.Location = new System.Drawing.Point(6, 338);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(112, 28);
            this.pictureBox6.TabIndex = 6;
            this.pictureBox6.TabStop = false;
            // 
            // listViewHistorik
            // 
            this.listViewHistorik.HideSelection = false;
            this.listViewHistorik.Location = new System.Drawing.Point(6, 59);
            this.listViewHistorik.Name = "listViewHistorik";
            this.listViewHistorik.Size = new System.Drawing.Size(723, 273);
            this.listViewHistorik.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewHistorik.TabIndex = 1;
            this.listViewHistorik.UseCompatibleStateImageBehavior = false;
            this.listViewHistorik.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radioButtonVisaSkickadeFiler);
            this.groupBox2.Controls.Add(this.radioButtonVisaHemtadeFiler);
            this.groupBox2.Location = new System.Drawing.Point(6, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(254, 50);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Visa";
            // 
            // radioButtonVisaSkickadeFiler
            // 
            this.radioButtonVisaSkickadeFiler.AutoSize = true;
            this.radioButtonVisaSkickadeFiler.Checked = true;
            this.radioButtonVisaSkickadeFiler.Location = new System.Drawing.Point(23, 19);
            this.radioButtonVisaSkickadeFiler.Name = "radioButtonVisaSkickadeFiler";
            this.radioButtonVisaSkickadeFiler.Size = new System.Drawing.Size(89, 17);
            this.radioButtonVisaSkickadeFiler.TabIndex = 0;
            this.radioButtonVisaSkickadeFiler.TabStop = true;
            this.radioButtonVisaSkickadeFiler.Text = "Skickade filer";
            this.radioButtonVisaSkickadeFiler.UseVisualStyleBackColor = true;
            this.radioButtonVisaSkickadeFiler.CheckedChanged += new System.EventHandler(this.radioButtonVisaSkickadeFiler_CheckedChanged);
            // 
            // radioButtonVisaHemtadeFiler
            // 
            this.radioButtonVisaHemtadeFiler.AutoSize = true;
            this.radioButtonVisaHemtadeFiler.Location = new System.Drawing.Point(137, 19);
            this.radioButtonVisaHemtadeFiler.Name = "radioButtonVisaHemtadeFiler";
            this.radioButtonVisaHemtadeFiler.Size = new System.Drawing.Size(87, 17);
            this.radioButtonVisaHemtadeFiler.TabIndex = 1;
            this.radioButtonVisaHemtadeFiler.Text = "Hämtade filer";
            this.radioButtonVisaHemtadeFiler.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 73);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Uppdragsgivare";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(244, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Maskinnummer";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(175, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(148, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Utförande avverkningsföretag";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 49);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(40, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "SDCID";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pictureBoxKommunikation);
            this.groupBox1.Location = new System.Drawing.Point(422, 27);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(96, 64);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Kommunikation";
            // 
            // pictureBoxKommunikation
            // 
            this.pictureBoxKommunikation.Location = new System.Drawing.Point(28, 15);
            this.pictureBoxKommunikation.Name = "pictureBoxKommunikation";
            this.pictureBoxKommunikation.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxKommunikation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxKommunikation.TabIndex = 1;
            this.pictureBoxKommunikation.TabStop = false;
            // 
            // textBoxVisatAnvendarnamn
            // 
            this.textBoxVisatAnvendarnamn.Location = new System.Drawing.Point(58, 44);
            this.textBoxVisatAnvendarnamn.Name = "textBoxVisatAnvendarnamn";
            this.textBoxVisatAnvendarnamn.ReadOnly = true;
            this.textBoxVisatAnvendarnamn.Size = new System.Drawing.Size(103, 20);
            this.textBoxVisatAnvendarnamn.TabIndex = 9;
            this.textBoxVisatAnvendarnamn.TabStop = false;
            // 
            // textBoxVisadUppdragsgivare
            // 
            this.textBoxVisadUppdragsgivare.Location = new System.Drawing.Point(94, 70);
            this.textBoxVisadUppdragsgivare.Name = "textBoxVisadUppdragsgivare";
            this.textBoxVisadUppdragsgivare.ReadOnly = true;
            this.textBoxVisadUppdragsgivare.Size = new System.Drawing.Size(144, 20);
            this.textBoxVisadUppdragsgivare.TabIndex = 2;
            this.textBoxVisadUppdragsgivare.TabStop = false;
            // 
            // textBoxVisatUtforandeAvverkningsforetagHkod
            // 
            this.textBoxVisatUtforandeAvverkningsforetagHkod.Location = new System.Drawing.Point(336, 42);
            this.textBoxVisatUtforandeAvverkningsforetagHkod.Name = "textBoxVisatUtforandeAvverkningsforetagHkod";
            this.textBoxVisatUtforandeAvverkningsforetagHkod.ReadOnly = true;
            this.textBoxVisatUtforandeAvverkningsforetagHkod.Size = new System.Drawing.Size(37, 20);
            this.textBoxVisatUtforandeAvverkningsforetagHkod.TabIndex = 3;
            this.textBoxVisatUtforandeAvverkningsforetagHkod.TabStop = false;
            this.textBoxVisatUtforandeAvverkningsforetagHkod.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxVisatMaskinnummer
            // 
            this.textBoxVisatMaskinnummer.Location = new System.Drawing.Point(336, 70);
            this.textBoxVisatMaskinnummer.Name = "textBoxVisatMaskinnummer";
            this.textBoxVisatMaskinnummer.ReadOnly = true;
            this.textBoxVisatMaskinnummer.Size = new System.Drawing.Size(80, 20);
            this.textBoxVisatMaskinnummer.TabIndex = 5;
            this.textBoxVisatMaskinnummer.TabStop = false;
            this.textBoxVisatMaskinnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxVisatUtforandeAvverkningsforetagIntnr
            // 
            this.textBoxVisatUtforandeAvverkningsforetagIntnr.Location = new System.Drawing.Point(379, 42);
            this.textBoxVisatUtforandeAvverkningsforetagIntnr.Name = "textBoxVisatUtforandeAvverkningsforetagIntnr";
            this.textBoxVisatUtforandeAvverkningsforetagIntnr.ReadOnly = true;
            this.textBoxVisatUtforandeAvverkningsforetagIntnr.Size = new System.Drawing.Size(37, 20);
            this.textBoxVisatUtforandeAvverkningsforetagIntnr.TabIndex = 4;
            this.textBoxVisatUtforandeAvverkningsforetagIntnr.TabStop = false;
            this.textBoxVisatUtforandeAvverkningsforetagIntnr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.pictureBoxStatusC);
            this.groupBox3.Controls.Add(this.pictureBoxStatusB);
            this.groupBox3.Controls.Add(this.pictureBoxStatusA);
            this.groupBox3.Location = new System.Drawing.Point(524, 27);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(160, 64);
            this.groupBox3.TabIndex = 20;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Status";
            // 
            // pictureBoxStatusC
            // 
            this.pictureBoxStatusC.Location = new System.Drawing.Point(114, 17);
            this.pictureBoxStatusC.Name = "pictureBoxStatusC";
            this.pictureBoxStatusC.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxStatusC.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxStatusC.TabIndex = 1;
            this.pictureBoxStatusC.TabStop = false;
            // 
            // pictureBoxStatusB
            // 
            this.pictureBoxStatusB.Location = new System.Drawing.Point(59, 17);
            this.pictureBoxStatusB.Name = "pictureBoxStatusB";
            this.pictureBoxStatusB.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxStatusB.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxStatusB.TabIndex = 1;
            this.pictureBoxStatusB.TabStop = false;
            // 
            // pictureBoxStatusA
            // 
            this.pictureBoxStatusA.Location = new System.Drawing.Point(6, 17);
            this.pictureBoxStatusA.Name = "pictureBoxStatusA";
            this.pictureBoxStatusA.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxStatusA.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxStatusA.TabIndex = 0;
            this.pictureBoxStatusA.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.pictureBoxNetwork);
            this.groupBox4.Location = new System.Drawing.Point(688, 27);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(56, 64);
            this.groupBox4.TabIndex = 20;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Nät";
            // 
            // pictureBoxNetwork
            // 
            this.pictureBoxNetwork.Image = Properties.Resources.Ej_natkontakt;
            this.pictureBoxNetwork.Location = new System.Drawing.Point(7, 17);
            this.pictureBoxNetwork.Name = "pictureBoxNetwork";
            this.pictureBoxNetwork.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxNetwork.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxNetwork.TabIndex = 2;
            this.pictureBoxNetwork.TabStop = false;
            // 
            // pinVerificationLabel
            // 
            this.pinVerificationLabel.AutoSize = true;
            this.pinVerificationLabel.BackColor = System.Drawing.SystemColors.Window;
            this.pinVerificationLabel.ForeColor = System.Drawing.Color.Red;
            this.pinVerificationLabel.Location = new System.Drawing.Point(345, 6);
            this.pinVerificationLabel.Name = "pinVerificationLabel";
            this.pinVerificationLabel.Size = new System.Drawing.Size(396, 13);
            this.pinVerificationLabel.TabIndex = 6;
            this.pinVerificationLabel.Text = "Lösenord/Pinkod måste verifieras under grundinställningar för att kunna skicka filer";
            // 
            // notProductionPanel
            // 
            this.notProductionPanel.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.notProductionPanel.Controls.Add(this.label1);
            this.notProductionPanel.Location = new System.Drawing.Point(9, 503);
            this.notProductionPanel.Margin = new System.Windows.Forms.Padding(2);
            this.notProductionPanel.Name = "notProductionPanel";
            this.notProductionPanel.Size = new System.Drawing.Size(739, 40);
            this.notProductionPanel.TabIndex = 21;
            this.notProductionPanel.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 31.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(40, -6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(682, 48);
            this.label1.TabIndex = 22;
            this.label1.Text = "Du kör en testversion av Sender XC";
            // 
            // FormSender
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(752, 499);
            this.Controls.Add(this.notProductionPanel);
            this.Controls.Add(this.pinVerificationLabel);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.textBoxVisatUtforandeAvverkningsforetagIntnr);
            this.Controls.Add(this.textBoxVisatMaskinnummer);
            this.Controls.Add(this.textBoxVisatUtforandeAvverkningsforetagHkod);
            this.Controls.Add(this.textBoxVisadUppdragsgivare);
            this.Controls.Add(this.textBoxVisatAnvendarnamn);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "FormSender";
            this.Text = "Sender";
            this.Load += new System.EventHandler(this.FormSender_Load);
            this.Shown += new System.EventHandler(this.FormSender_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabSkickaFiler.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabRettaFiler.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tabPagePagaende.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.tabFelmeddelanden.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.tabFeedback.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.tabHistorik.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxKommunikation)).EndInit();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatusC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatusB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxStatusA)).EndInit();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxNetwork)).EndInit();
            this.notProductionPanel.ResumeLayout(false);
            this.notProductionPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Container for designer components such as the tool tip; disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem arkivToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inställningarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem hjälpToolStripMenuItem;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabSkickaFiler;
        private System.Windows.Forms.TabPage tabRettaFiler;
        private System.Windows.Forms.ToolStripMenuItem loggToolStripMenuItem1;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Found by name in SetSendControls.
        /// </summary>
        private System.Windows.Forms.Button buttonSkickaFiler;
        private System.Windows.Forms.ToolStripMenuItem användaruppgifterToolStripMenuItem;
        private System.Windows.Forms.Button buttonRettaFiler;
        private System.Windows.Forms.ToolStripMenuItem sökvägarToolStripMenuItem;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TabPage tabHistorik;
        private System.Windows.Forms.ListView listViewSkickaFiler;
        private System.Windows.Forms.ListView listViewAtgardaFiler;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton radioButtonVisaHemtadeFiler;
        private System.Windows.Forms.RadioButton radioButtonVisaSkickadeFiler;
        /// <summary>
        /// Found by name in SetConnectionResetComplete.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxVisatAnvendarnamn;
        private System.Windows.Forms.TextBox textBoxVisadUppdragsgivare;
        private System.Windows.Forms.TextBox textBoxVisatUtforandeAvverkningsforetagHkod;
        private System.Windows.Forms.TextBox textBoxVisatMaskinnummer;
        private System.Windows.Forms.ListView listViewHistorik;
        private System.Windows.Forms.TabPage tabPagePagaende;
        private System.Windows.Forms.ListView listViewPagaendeFiler;
        private System.Windows.Forms.TextBox textBoxVisatUtforandeAvverkningsforetagIntnr;
        private System.Windows.Forms.Button buttonTabortSkickaFlik;
        private System.Windows.Forms.Button buttonTabortAtgerdaFlik;
        private System.Windows.Forms.ToolStripMenuItem kontaktuppgifterToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Status icons: A for errors, B for transfer or overall OK, C for ready files.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBoxStatusA;
        private System.Windows.Forms.PictureBox pictureBoxStatusB;
        private System.Windows.Forms.PictureBox pictureBoxStatusC;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.GroupBox groupBox4;
        /// <summary>
        /// Network icon, starting in the disconnected state.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBoxNetwork;
        private System.Windows.Forms.PictureBox pictureBoxKommunikation;
        private System.Windows.Forms.ToolStripMenuItem visaFelaktigafilerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem visaLoggToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sökvägarFörAtthämtaFilerToolStripMenuItem;
        private System.Windows.Forms.TabPage tabFelmeddelanden;
        private System.Windows.Forms.TabPage tabFeedback;
        private System.Windows.Forms.ListView listViewFelmeddelanden;
        private System.Windows.Forms.ListView listViewFeedback;
        private System.Windows.Forms.Button buttonTaBortFelmeddelandeFlik;
        private System.Windows.Forms.Button buttonTaBortFeedbackFlik;
        private System.Windows.Forms.ToolStripMenuItem sökprogramuppdateringarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem avslutaToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem about;
        /// <summary>
        /// Shown while the connection string is invalid; found by name in SetSendControls.
        /// </summary>
        private System.Windows.Forms.Label pinVerificationLabel;
        private System.Windows.Forms.ToolStripMenuItem konfigurationToolStripMenuItem;
        /// <summary>
        /// Test-environment banner; found by name in SetEnvironmentControls.
        /// </summary>
        private System.Windows.Forms.Panel notProductionPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonRemoveCurrently;
        private System.Windows.Forms.Button feedbackRead;
        private System.Windows.Forms.Button felmeddelandenRead;
    }
}
