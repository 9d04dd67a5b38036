/*
 * Starts the Sender desktop application: Main exits early when another copy is already running,
 * after asking it to show itself, and otherwise lowers its own priority and calls
 * InitializeAndStart. That method installs crash handlers, runs folder setup, Initialize and
 * logging setup, may wait before starting, and registers a shutdown hook that stops IoT work and
 * disposes the device client before running the main form. IoTLoggingEventListener copies events
 * from selected SDK event sources into the shared trace logger.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DALTEDOR.Sender.Domain;
using DALTEDOR.Sender.Infra;
using DALTEDOR.Sender.Pres;
using static DALTEDOR.Sender.Domain.Globals;

namespace DALTEDOR.Sender
{
    public sealed class IoTLoggingEventListener : EventListener
    {
        private readonly object _lock = new object();

        // Filter out all but relevant events
        private static readonly string[] EventFilter = { "DotNetty-Default", "Microsoft-Azure-Devices", "Azure-Core", "Azure-Identity" };

        /// <summary>
        /// Called for each event source that exists when the listener is built and for each one
        /// created later. The match is a case-insensitive prefix test, so any source whose name
        /// starts with a listed entry passes, and LogAlways enables events of every level.
        /// </summary>
        protected override void OnEventSourceCreated(EventSource eventSource)
        {
            if (EventFilter.Any(filter => eventSource.Name.StartsWith(filter, StringComparison.OrdinalIgnoreCase)))
            {
                base.OnEventSourceCreated(eventSource);
                EnableEvents(eventSource, EventLevel.LogAlways);
            }
        }

        /// <summary>
        /// Events may arrive on several threads, and the lock keeps each line whole. A line reads
        /// like "Warning: &lt;local time with 7 fractional digits&gt; [Azure-Core-5] (a, b).",
        /// without the parenthesised part when there is no payload. Every line is written at
        /// Verbose through Debug, so the event's own level appears only in the text.
        /// </summary>
        protected override void OnEventWritten(EventWrittenEventArgs eventData)
        {
            lock (_lock)
            {
                string id = eventData.EventId.ToString(System.Globalization.CultureInfo.InvariantCulture);
                string text = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffffff", System.Globalization.CultureInfo.InvariantCulture) +
                              " [" + eventData.EventSource.Name + "-" + id + "]" +
                              (eventData.Payload != null ? " (" + string.Join(", ", eventData.Payload) + ")." : "");

                traceLogger.Debug(string.Format("{0}: {1}", eventData.Level, text));
            }
        }
    }

    public class Program
    {
        [STAThread]
        private static void Main()
        {
            // The current process is counted too, so more than one match means another copy is
            // running. The message goes to HWND_BROADCAST, which reaches every top-level window.
            if (Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly()?.Location)).Length > 1)
            {
                SingleInstanceHelper.PostMessage((IntPtr)0xFFFF, SingleInstanceHelper.WM_SHOWME, (IntPtr)0, (IntPtr)0);
                return; // Ask the running instance to show itself and exit
            }

            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // Toggle background process priority
            Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.Idle;
            InitializeAndStart();
        }

        /// <summary>
        /// Handlers are registered first so that setup failures reach ExceptionHandler, and
        /// Folders.Setup precedes SetupLogging because the log folder comes from it.
        /// </summary>
        protected static void InitializeAndStart()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            SetupExceptionHandlers();

            Folders.Setup();
            Initialize();
            SetupLogging();

            Globals.traceLogger.Info("Sender XC startad - läser konfiguration från " + Folders.Config);
            // Zero means no delay. Otherwise, unless the program was started with Manual, a value
            // of 3 sleeps 3 * 60 * 1000 = 180000 ms on this thread before any window exists.
            if (Globals.senderInstellningar.AntalVantaMinuter != 0)
            {
                if (ManuallyStarted())
                {
                    Globals.traceLogger.Info("Sender har startats via startmenyn eller desktop så ingen fördröjning i uppstart kommer att ske.");
                }
                else
                {
                    Globals.traceLogger.Info("Sender XC start fördröjs med " + Globals.senderInstellningar.AntalVantaMinuter + " minuter");
                    Thread.Sleep(Globals.senderInstellningar.AntalVantaMinuter * 60 * 1000);
                }
            }

            // The handler waits for the client's disposal, so the flush runs before
            // Application.Run returns.
            Application.ApplicationExit += (sender, args) =>
            {
                // The token is cancelled before the device client is disposed, and the logger is
                // flushed last so that entries written during shutdown are kept.
                Globals.IoTCancellationTokenSource.Cancel();
                Globals.IoTCancellationTokenSource?.Dispose();

                if (Globals.deviceClient != null)
                {
                    AsyncHelper.RunSync(() => Globals.deviceClient.DisposeAsync().AsTask());
                }

                Globals.traceLogger.Flush();
            };

            Application.Run(new FormSender());
        }

        /// <summary>
        /// Returns true only when one argument equals Manual exactly, case-sensitive. A failure
        /// reading the arguments is logged and counts as not manual.
        /// </summary>
        private static bool ManuallyStarted()
        {
            try
            {
                var args = Environment.GetCommandLineArgs();
                if (args != null && args.Contains("Manual"))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Globals.traceLogger.Info("Fel när startargument till Sender skulle plockas ut", ex);
            }

            return false;
        }

        /// <summary>
        /// After hooking the sender logger to the trace logger, this rotates the log. A
        /// SenderXC.log over 800000 bytes (for example 900000) is copied over SenderXC_Old.log and
        /// then deleted, so only one older log is kept.
        /// </summary>
        private static void SetupLogging()
        {
            Globals.loggerForSender.LogFolder = Folders.Log;
            Globals.loggerForSender.ConfigureLogger(Globals.traceLogger);

            var currentLogFile = new FileInfo(Path.Combine(Folders.Log, "SenderXC.log"));
            if (currentLogFile.Exists && currentLogFile.Length > 800000)
            {
                var oldLogFile = Path.Combine(Folders.Log, "SenderXC_Old.log");
                File.Copy(currentLogFile.FullName, oldLogFile, true);
                FileMover.DeleteFileIfItExists(currentLogFile.FullName);
            }
        }

        private static void SetupExceptionHandlers()
        {
            // catch any unhandled exception from the Windows Form Application run
            Application.ThreadException += ExceptionHandler;
            // Sends UI-thread exceptions to ThreadException instead of ending the app. This mode
            // must be set before the first window is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

            // catch any unhandled exception from the AppDomain
            AppDomain.CurrentDomain.UnhandledException += ExceptionHandler;
        }

        private static void ExceptionHandler(object sender, System.Threading.ThreadExceptionEventArgs t)
        {
            //Get the entire stack, not just the message so that we know where the exception occurred.
            ExceptionHandler(t.Exception);
        }

        private static void ExceptionHandler(object sender, UnhandledExceptionEventArgs t)
        {
            //get the entire stack, not just the message so that we know where the exception occurred.
            ExceptionHandler((Exception)t.ExceptionObject);
        }

        /// <summary>
        /// Both handlers end here: it logs the exception and its inner exception, then shows a
        /// blocking message box asking for a restart. After ThreadException the app keeps running,
        /// while after AppDomain UnhandledException the process normally still ends.
        /// </summary>
        private static void ExceptionHandler(Exception e)
        {
            Globals.traceLogger.Error("Ohanterad exception " + e.Message + ": ", e);

            if (e.InnerException != null)
            {
                Globals.traceLogger.Error(e.InnerException.ToString());
            }

            MessageBox.Show(e.Message + "\r\n\r\nVar vänlig starta om Sender XC", "Oväntat fel!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}
