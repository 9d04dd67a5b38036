using System.Diagnostics;
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    /// <summary>
    /// Sends the trace logger to SenderXC.log in LogFolder, verbose when debug logging is enabled.
    /// </summary>
    public class LoggerForSender
    {
        public const string LogFileBaseName = "SenderXC";

        public string LogFolder { get; set; }

        public void ConfigureLogger(TraceLogger traceLogger)
        {
            traceLogger.Listeners.Add(new FileLogTraceListener(LogFileBaseName) { LogFolder = LogFolder, LogFileBaseName = LogFileBaseName });
            traceLogger.Switch.Level = Globals.senderApplicationSettings.DebugLoggingEnabled ? SourceLevels.Verbose : SourceLevels.Information;
        }
    }
}
