/*
 * Relays one status folder's FileSystemWatcher events as OnCreated and OnDeleted, each with the
 * status and the full path, so handlers of several watchers can tell the folders apart.
 */
using System.ComponentModel;
using System.IO;
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    /// <summary>
    /// Watches the folder of one status. Nothing is raised until a caller sets
    /// fileSystemWatcher.EnableRaisingEvents; events arrive through the synchronizing object.
    /// </summary>
    public class FileSystemWatcherForSender
    {
        public FileSystemWatcher fileSystemWatcher;

        public delegate void EventHandlerForFileDelegate(Enums.Filstatus filstatus, string fullPath);
        public event EventHandlerForFileDelegate OnCreated;
        public event EventHandlerForFileDelegate OnDeleted;

        public FileSystemWatcherForSender(ISynchronizeInvoke synchronizingObject, Enums.Filstatus filstatus, string searchPattern)
        {
            // The constructor throws ArgumentException when the folder does not exist. Only
            // file-name changes are watched, so writing to an existing file raises nothing.
            fileSystemWatcher = new FileSystemWatcher(Folders.FullFolder(filstatus), searchPattern)
            {
                SynchronizingObject = synchronizingObject,
                NotifyFilter = NotifyFilters.FileName
            };
            fileSystemWatcher.Created += (sender, e) => OnCreated?.Invoke(filstatus, e.FullPath);
            fileSystemWatcher.Deleted += (sender, e) => OnDeleted?.Invoke(filstatus, e.FullPath);
            // A rename is passed on as a delete of the old path followed by a create of the new
            // one.
            fileSystemWatcher.Renamed += (sender, e) =>
            {
                OnDeleted?.Invoke(filstatus, e.OldFullPath);
                OnCreated?.Invoke(filstatus, e.FullPath);
            };
        }
    }
}
