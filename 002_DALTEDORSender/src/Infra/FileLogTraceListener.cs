/*
 * Writes trace output to a size-limited log file and rotates it into numbered backups. Write and
 * WriteLine both go through one synchronized method. On first use it creates the folder and opens
 * the file, then adds each message length to a running size. When a message would pass
 * MaxFileSize, it is split, the files are rolled, and the rest goes to a fresh file. LogFolder has
 * to be set before the first write, because Initialize builds every path from it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace DALTEDOR.Sender.Infra
{
    public class FileLogTraceListener : TraceListener
    {
        private StreamWriter streamWriter;
        private bool isInitialized;
        private long currentFileSize;
        private string logFolder;

        public FileLogTraceListener()
            : this("")
        { }

        public FileLogTraceListener(string name)
            : base(name)
        {
            AutoFlush = true;
            // By default a file rolls once it passes 100,000,000, five numbered backups are kept,
            // and the text is written as UTF-8 without a byte-order mark.
            MaxFileSize = 100000000L;
            MaxNoOfSavedFiles = 5;
            LogFileExtension = ".log";
            Encoding = new UTF8Encoding(false);
        }

        public bool AutoFlush { get; set; }

        public Encoding Encoding { get; set; }

        public string LogFolder
        {
            get => logFolder;
            set
            {
                // Only an explicit null is rejected here; a folder that was never set stays null
                // and fails when the first write tries to create it.
                AssertLogFolderNotNull(value);
                logFolder = value;
            }
        }

        private void AssertLogFolderNotNull(string logFolder)
        {
            if (logFolder == null)
            {
                throw new ArgumentException("LogFolder kan inte sättas till null.");
            }
        }

        public string LogFileBaseName { get; set; }

        public string LogFileExtension { get; set; }

        public long MaxFileSize { get; set; }

        public int MaxNoOfSavedFiles { get; set; }

        public override void Write(string message)
        {
            WriteAndRollIfNecessary(message, false);
        }

        public override void WriteLine(string message)
        {
            WriteAndRollIfNecessary(message, true);
        }

        /// <summary>
        /// Synchronized locks on the instance, so writes and RollFiles from several threads cannot
        /// interleave. The recursive call below re-enters the same lock, which the thread already
        /// holds.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void WriteAndRollIfNecessary(string message, bool writeWithNewline)
        {
            // The file is opened on the first write rather than in the constructor, so properties
            // set after construction take effect.
            if (!isInitialized)
            {
                Initialize();
            }

            if (currentFileSize + message.Length > MaxFileSize)
            {
                // Example: with a limit of 100 and 95 used, a 12-character message writes 5 here,
                // rolls, then writes the remaining 7 to the new file. A file already past the limit
                // rolls at once.
                var lengthUntilRoll = (int)Math.Max(MaxFileSize - currentFileSize, 0);

                WriteToCurrentLogFile(message.Substring(0, lengthUntilRoll), false);

                RollFiles();

                // Recursing lets a remainder longer than a whole file roll again as needed. Only
                // the last piece gets the newline, because the piece above is written without one.
                WriteAndRollIfNecessary(message.Substring(lengthUntilRoll), writeWithNewline);
            }
            else
            {
                WriteToCurrentLogFile(message, writeWithNewline);

                // Only the message characters are added; the line terminator from WriteLine is not
                // counted.
                currentFileSize += message.Length;
            }
        }

        private void WriteToCurrentLogFile(string message, bool writeWithNewline)
        {
            if (writeWithNewline)
            {
                streamWriter.WriteLine(message);
            }
            else
            {
                streamWriter.Write(message);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void RollFiles()
        {
            // The writer is closed first so that the current file can be moved.
            Close();
            DeleteLastSavedFileIfExisting();
            // With MaxNoOfSavedFiles 5, base-5 is deleted, base-4 moves to base-5 and so on down
            // to base-1, and last the current file becomes base-1. Working from the highest number
            // down means no move lands on an existing file.
            for (var saveHistoryNumber = Math.Max(MaxNoOfSavedFiles - 1, 0); saveHistoryNumber >= 0; saveHistoryNumber--)
            {
                RollSavedFileIfExisting(saveHistoryNumber);
            }

            CreateOrOpenCurrentLogFile();
        }

        private void DeleteLastSavedFileIfExisting()
        {
            // File.Delete does nothing when the file is absent, so the first rolls need no check.
            File.Delete(GetFullPathToSavedLogFile(MaxNoOfSavedFiles));
        }

        private void RollSavedFileIfExisting(int saveHistoryNumber)
        {
            if (saveHistoryNumber > 0)
            {
                MoveFileIfExisting(
                    GetFullPathToSavedLogFile(saveHistoryNumber),
                    GetFullPathToSavedLogFile(saveHistoryNumber + 1));
            }
            else if (MaxNoOfSavedFiles > 0)
            {
                MoveFileIfExisting(GetFullPathToCurrentLogFile(), GetFullPathToSavedLogFile(1));
            }
            else
            {
                // With zero backups configured, the current file is deleted and rolling simply
                // starts an empty one.
                File.Delete(GetFullPathToCurrentLogFile());
            }
        }

        private void MoveFileIfExisting(string sourceFileName, string destFileName)
        {
            if (File.Exists(sourceFileName))
            {
                File.Move(sourceFileName, destFileName);
            }
        }

        public override void Close()
        {
            if (streamWriter != null)
            {
                streamWriter.Close();
            }
        }

        public void Initialize()
        {
            CreateLogFolderIfNotExists();
            CreateOrOpenCurrentLogFile();
            isInitialized = true;
        }

        private void CreateLogFolderIfNotExists()
        {
            if (!Directory.Exists(LogFolder))
            {
                Directory.CreateDirectory(LogFolder);
            }
        }

        private void CreateOrOpenCurrentLogFile()
        {
            // The file is opened in append mode, so an existing log is continued and its current
            // length becomes the starting size.
            streamWriter = new StreamWriter(GetFullPathToCurrentLogFile(), true, Encoding);
            streamWriter.AutoFlush = AutoFlush;
            currentFileSize = streamWriter.BaseStream.Position;
        }

        private string GetFullPathToCurrentLogFile()
        {
            return Path.Combine(LogFolder, LogFileBaseName + LogFileExtension);
        }

        private string GetFullPathToSavedLogFile(int saveHistoryNumber)
        {
            // A backup name is the base name, a dash, the number and the extension, so base "app"
            // gives "app-1.log".
            return Path.Combine(LogFolder, LogFileBaseName + "-" + saveHistoryNumber + LogFileExtension);
        }
    }
}
