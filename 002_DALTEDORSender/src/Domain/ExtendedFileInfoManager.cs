/*
 * Keeps the list of files in one status folder and refreshes it whenever a file watcher reports a
 * file created or deleted there. Each watcher handler first reloads the whole list through the
 * repository, then passes the status and path on to OnCreated or OnDeleted, so subscribers see the
 * refreshed Files. Files stays empty until Load runs.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DALTEDOR.Sender.Infra;

namespace DALTEDOR.Sender.Domain
{
	public class ExtendedFileInfoManager
	{
		public IExtendedFileInfoListRepository listOfExtendedFileInfoRepository = new ExtendedFileInfoListRepository();

		public Enums.Filstatus Filstatus;

		public List<ExtendedFileInfo> Files;

		public FileSystemWatcherForSender fileSystemWatcher;

		public string SearchString = "*.*";

		public ExtendedFileInfoManager(ISynchronizeInvoke synchronizingObject, Enums.Filstatus filstatustyp)
		{
			
			Filstatus = filstatustyp;
			SearchString = "*.*";

			Files = new List<ExtendedFileInfo>();

			// The watcher is built for this manager's status and search pattern and starts raising
			// events right away, so changes are reported from construction on.
			fileSystemWatcher = new FileSystemWatcherForSender(synchronizingObject, Filstatus, SearchString);
			fileSystemWatcher.OnCreated += FileSystemWatcher_OnCreated;
			fileSystemWatcher.OnDeleted += FileSystemWatcher_OnDeleted;

			fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = true;
			
		}

		public ExtendedFileInfo ItemAt(int index)
		{
			return Files[index];
		}

		public delegate void EventHandlerForOnCreatedDelegate(Enums.Filstatus filstatus, string fullpath);
		public EventHandlerForOnCreatedDelegate OnCreated;


		private void FileSystemWatcher_OnCreated(Enums.Filstatus filstatus, string fullpath)
		{
			Load();
			OnCreated(filstatus, fullpath);
		}

		public delegate void EventHandlerForOnDeletedDelegate(Enums.Filstatus filstatus, string fullpath);
		public EventHandlerForOnDeletedDelegate OnDeleted;


		private void FileSystemWatcher_OnDeleted(Enums.Filstatus filstatus, string fullpath)
		{
			Load();
			OnDeleted(filstatus, fullpath);
		}

		public void Load()
		{
			Files = listOfExtendedFileInfoRepository.Load(Filstatus);
		}
	}
}
