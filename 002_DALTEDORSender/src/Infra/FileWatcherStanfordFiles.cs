/*
 * Watches one folder for new files that match a name pattern and passes each accepted file on to
 * the send-ready working folder. The constructor builds the set of accepted extensions from the
 * global file-pair data, then configures the watcher and pushes every file already in the folder
 * through the same OnCreated path as a live event. OnCreated checks the extension and waits for
 * the file to be unlocked. It then reads a target name from the file's 2990 extensions, strips
 * those extensions and saves the file. Finally MoveFile copies the file to the originals folder
 * and moves it on. Failures are logged, not thrown.
 */
using System;
using System.IO;
using System.Collections.Immutable;
using System.Linq;

using Polly;

using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    public class FileWatcherStanfordFiles
    {
        /// <summary>
        /// Case-insensitive set of the Classic and 2010 extensions from every configured file pair,
        /// trimmed, without a leading dot, with blank entries dropped. A file named x.DAT therefore
        /// matches a configured "dat".
        /// </summary>
        private readonly ImmutableHashSet<string> _supportedExtensions;

        /// <summary>
        /// Set even when the folder does not exist, so FolderName and Extension still show what was
        /// requested.
        /// </summary>
        private string _folderName;
        public string FolderName { get { return _folderName; } }

        private string _extension;
        public string Extension { get { return _extension; } }

        /// <summary>
        /// Public and created up front, but it is only given a path, filter and handlers when the
        /// folder exists; otherwise it stays unconfigured and raises nothing.
        /// </summary>
        public FileSystemWatcher fileSystemWatcher = new FileSystemWatcher();

        public FileWatcherStanfordFiles(string path, string extension)
        {
            // The set has to be filled before SetupFileWatch runs, because the startup scan inside
            // it already calls OnCreated, which reads _supportedExtensions.
            _supportedExtensions = Globals.filparOchSokvegarHandler.filpardataSkicka.SelectMany(a => new[] { a.ExtensionStanfordClassic?.Trim(), a.ExtensionStanford2010?.Trim() })
                .Where(ext => !string.IsNullOrWhiteSpace(ext)).ToImmutableHashSet(StringComparer.OrdinalIgnoreCase);
            SetupFileWatch(path, extension);
        }

        private void SetupFileWatch(string path, string extension)
        {
            _folderName = path;
            _extension = extension;

            if (Directory.Exists(path))
            {
                fileSystemWatcher.Path = path;
                // A 64 KB notification buffer. When the buffer overflows, the watcher raises
                // Error, which OnError only logs.
                fileSystemWatcher.InternalBufferSize = 65536;

                fileSystemWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite;

                // The extension argument is used as a file-name pattern, both for the watcher
                // filter and for the EnumerateFiles scan below. The extension set in OnCreated is
                // a second, separate check.
                fileSystemWatcher.Filter = _extension;
                fileSystemWatcher.Created += new FileSystemEventHandler(OnCreated);
                fileSystemWatcher.Error += new ErrorEventHandler(OnError);

                fileSystemWatcher.EnableRaisingEvents = true;

                // Events are enabled before this scan, so files already in the folder are moved as
                // well as files arriving later, all through OnCreated.
                foreach (var file in Directory.EnumerateFiles(path, _extension))
                {
                    OnCreated(fileSystemWatcher, new FileSystemEventArgs(WatcherChangeTypes.Created, path, Path.GetFileName(file)));
                }
            }
            else
            {
                Globals.traceLogger.Error("FileWatcher::SetupFileWatch. Sökväg existerar inte: " + path);
            }
        }

        protected void OnCreated(object source, FileSystemEventArgs e)
        {
            try
            {
                // Path.GetExtension returns ".ext", so the dot is trimmed before the lookup. A
                // file with no extension gives an empty string, which is never in the set, so the
                // file is ignored.
                if(e.FullPath == null || !_supportedExtensions.Contains(Path.GetExtension(e.FullPath).TrimStart('.')))
                {
                    Globals.traceLogger.Info("FileWatcherStanfordFiles::OnCreated. Ignorerar fil med filändelse som inte stöds: " + e.FullPath?.TrimStart('.'));
                    return;
                }

                // The file may already be gone, for example after the startup scan moved it; in
                // that case nothing is done.
                if (File.Exists(e.FullPath))
                {
                    Utilities.WaitForFileToBeUnlocked(new FileInfo(e.FullPath));
                    var filename = GetExistingFilenameFromExtensions(source, e);
                    MoveFile(e.FullPath, filename);
                }
            }
            catch (Exception ex)
            {
                Globals.traceLogger.Error("OnCreated: Kunde ej flytta fil (" + e.FullPath + ") från bevakad mapp. " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Opens the file as a Stanford file and returns the value stored under key 13 of its 2990
        /// extensions. When that dictionary has entries, they are deleted and the file is saved
        /// before it is moved. It returns null when there are no extensions, no key 13, or any
        /// exception, and MoveFile then falls back to the file's own name.
        /// </summary>
        private static string GetExistingFilenameFromExtensions(object source, FileSystemEventArgs e)
        {
            string filename = null;
            try
            {
                using (AbstractStanfordFile stanFile = AbstractStanfordFile.CreateStanfordFile(e.FullPath))
                {
                    var ext2990 = stanFile.Get2990Extensions();
                    if (ext2990?.Count > 0)
                    {
                        ext2990.TryGetValue(13, out filename);
                        stanFile.DeleteExtensions();
                        stanFile.Save();
                    }
                }
            }
            catch(Exception ex)
            {
                Globals.traceLogger.Error("Failure in GetExistingFilenameFromExtensions", ex);
            }

            return filename;
        }

        private void OnError(object source, ErrorEventArgs e)
        {
            var watcher = (FileSystemWatcher)source;
            Globals.traceLogger.Error("FileWatcher::OnError. Ett fel har inträffat i bevakning av sökväg " + watcher.Path + " med filändelse : " + watcher.Filter, e.GetException());
        }

        private void MoveFile(string fullpath, string filename = null)
        {
            FileInfo fileinfo = new FileInfo(fullpath);

            filename = filename ?? fileinfo.Name;
            // Quotes are removed, and GetFileName keeps only the last path segment. A name read
            // from the file such as "sub\a'b.txt" therefore becomes "ab.txt", and the result
            // cannot point outside the target folders.
            var filenameNoQuote = Path.GetFileName(filename.Replace("'", ""));
            // An empty name, "." or ".." would not form a usable file name, so the file's own
            // name, with its quotes removed, is used instead.
            if (string.IsNullOrWhiteSpace(filenameNoQuote) || filenameNoQuote == "." || filenameNoQuote == "..")
                filenameNoQuote = fileinfo.Name.Replace("'", "");
            // The copy into the originals folder overwrites any file of the same name and is made
            // before the move, so a copy remains even if the move then fails.
            fileinfo.CopyTo(Path.Combine(Folders.OriginalFiles, filenameNoQuote), true);
            FileMover.MoveFileToSpecificWorkingFolder(fileinfo, DALTEDOR.Sender.Domain.Enums.Filstatus.SendReady, filenameNoQuote);
        }
    }
}
