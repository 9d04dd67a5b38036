/*
 * Gathers one file-list manager per file status in static fields and merges their separate
 * notifications into three shared events, so a listener subscribes in one place. Folder-backed
 * managers report files created or deleted, while managers of stored lists report changed
 * contents. Besides wiring the events, it switches watchers on and off, disposes them, reloads
 * every list, and turns a status into display text. No field is checked for null, so the managers
 * a method uses have to be assigned before it runs.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using static DALTEDOR.Sender.Domain.ExtendedFileInfoManager;
using static DALTEDOR.Sender.Domain.SimpleFileInfoManager;
using DALTEDOR.Sender.Infra;

namespace DALTEDOR.Sender.Domain
{
	public static class StatusManager
	{
        /// <summary>
        /// Send-side managers mostly watch the folder of one step of the send pipeline. Only
        /// FilesSendCompleted is a stored list instead of a folder.
        /// </summary>
        public static ExtendedFileInfoManager FilesSendReady;
		public static ExtendedFileInfoManager FilesSendUnprocessed;
		public static ExtendedFileInfoManager FilesSendProcessing;
		public static ExtendedFileInfoManager FilesInvalid;
		public static ExtendedFileInfoManager FilesSendUnvalidatedObjectDefinitions;
		public static ExtendedFileInfoManager FilesSendValidatingObjectDefinitions;
		public static ExtendedFileInfoManager FilesSendUnvalidatedSlutvalidering;
		public static ExtendedFileInfoManager FilesSendValidatingSlutvalidating;
		public static ExtendedFileInfoManager FilesSendCompressable;
		public static ExtendedFileInfoManager FilesSendCompressed;
        public static ExtendedFileInfoManager FilesSendCancelled;
        public static ExtendedFileInfoManager FilesSendQueued;
		public static ExtendedFileInfoManager FilesSendCurrently;
		public static SimpleFileInfoManager FilesSendCompleted;

		/// <summary>
		/// A stored list that SetUpEventsToHandle does not attach, so its changes do not reach
		/// OnContentChanged.
		/// </summary>
		public static SimpleFileInfoManager FilesRejected;

		/// <summary>
		/// Receive-side statuses mix both kinds: FilesReceiveCurrently and
		/// FilesReceiveDecompressable are watched folders, and the rest are stored lists.
		/// </summary>
		public static SimpleFileInfoManager FilesReceiveReady;
        public static SimpleFileInfoManager FilesReceiveQueued;
        public static ExtendedFileInfoManager FilesReceiveCurrently;
		public static ExtendedFileInfoManager FilesReceiveDecompressable;
        public static SimpleFileInfoManager FilesReceiveCancelled;
        public static SimpleFileInfoManager FilesReceiveCompleted;

		/// <summary>
		/// Error messages appear both as a watched folder and as the stored list
		/// FilesUnopenedErrorMessages.
		/// </summary>
		public static ExtendedFileInfoManager FilesFelmeddelanden;
		public static SimpleFileInfoManager FilesUnopenedErrorMessages;

		/// <summary>
		/// These delegates share the managers' own signatures, so the forwarding handlers below can
		/// be attached directly to each manager's delegate field.
		/// </summary>
		public delegate void EventHandlerForOnCreatedDelegate(Enums.Filstatus filstatus, string fullpath);
		public static EventHandlerForOnCreatedDelegate OnCreated;
		public delegate void EventHandlerForOnDeletedDelegate(Enums.Filstatus filstatus, string fullpath);
		public static EventHandlerForOnDeletedDelegate OnDeleted;

		public delegate void EventHandlerForOnChangeDelegate(Enums.Filstatus filstatus);
		public static EventHandlerForOnChangeDelegate OnContentChanged;


		/// <summary>
		/// Forwards a manager's notification to whoever subscribed here. The null-conditional call
		/// means nothing happens when no one listens.
		/// </summary>
		private static void StatusManager_OnCreated(Enums.Filstatus filstatus, string fullpath)
		{
			OnCreated?.Invoke(filstatus, fullpath);
		}

		private static void StatusManager_OnDeleted(Enums.Filstatus filstatus, string fullpath)
		{
			OnDeleted?.Invoke(filstatus, fullpath);
		}

		private static void StatusManager_OnContentChanged(Enums.Filstatus filstatus)
		{
			OnContentChanged?.Invoke(filstatus);
		}


		/// <summary>
		/// Each call adds the handlers again with +=, so calling it twice makes every event fire
		/// twice; it should run once, after the managers exist. Folder managers get OnCreated and
		/// OnDeleted, and stored-list managers get OnContentChanged.
		/// </summary>
		public static void SetUpEventsToHandle()
		{
			FilesSendReady.OnCreated += StatusManager_OnCreated;
			FilesSendReady.OnDeleted += StatusManager_OnDeleted;

			FilesSendUnprocessed.OnCreated += StatusManager_OnCreated;
			FilesSendUnprocessed.OnDeleted += StatusManager_OnDeleted;

			FilesSendProcessing.OnCreated += StatusManager_OnCreated;
			FilesSendProcessing.OnDeleted += StatusManager_OnDeleted;

			FilesSendQueued.OnCreated += StatusManager_OnCreated;
			FilesSendQueued.OnDeleted += StatusManager_OnDeleted;

			FilesSendCurrently.OnCreated += StatusManager_OnCreated;
			FilesSendCurrently.OnDeleted += StatusManager_OnDeleted;

			FilesSendCancelled.OnCreated += StatusManager_OnCreated;
			FilesSendCancelled.OnDeleted += StatusManager_OnDeleted;

			FilesInvalid.OnCreated += StatusManager_OnCreated;
			FilesInvalid.OnDeleted += StatusManager_OnDeleted;

			FilesReceiveCurrently.OnCreated += StatusManager_OnCreated;
			FilesReceiveCurrently.OnDeleted += StatusManager_OnDeleted;


			FilesSendCompressable.OnCreated += StatusManager_OnCreated;
			FilesSendCompressable.OnDeleted += StatusManager_OnDeleted;

			FilesSendCompressed.OnCreated += StatusManager_OnCreated;
			FilesSendCompressed.OnDeleted += StatusManager_OnDeleted;

			FilesSendUnvalidatedObjectDefinitions.OnCreated += StatusManager_OnCreated;
			FilesSendUnvalidatedObjectDefinitions.OnDeleted += StatusManager_OnDeleted;

			FilesSendValidatingObjectDefinitions.OnCreated += StatusManager_OnCreated;
			FilesSendValidatingObjectDefinitions.OnDeleted += StatusManager_OnDeleted;

			FilesSendUnvalidatedSlutvalidering.OnCreated += StatusManager_OnCreated;
			FilesSendUnvalidatedSlutvalidering.OnDeleted += StatusManager_OnDeleted;

			FilesSendValidatingSlutvalidating.OnCreated += StatusManager_OnCreated;
			FilesSendValidatingSlutvalidating.OnDeleted += StatusManager_OnDeleted;
			

			// Stored lists have no watcher; they report through OnContentChanged, which their Save
			// raises after every change.
			FilesReceiveReady.OnContentChanged += StatusManager_OnContentChanged;
            FilesReceiveQueued.OnContentChanged += StatusManager_OnContentChanged;
            FilesReceiveCancelled.OnContentChanged += StatusManager_OnContentChanged;
			FilesReceiveDecompressable.OnCreated += StatusManager_OnCreated;
			FilesReceiveDecompressable.OnDeleted += StatusManager_OnDeleted;
			FilesReceiveCompleted.OnContentChanged += StatusManager_OnContentChanged;
			FilesSendCompleted.OnContentChanged += StatusManager_OnContentChanged;
			
			FilesFelmeddelanden.OnCreated += StatusManager_OnCreated;
			FilesFelmeddelanden.OnDeleted += StatusManager_OnDeleted;
			FilesUnopenedErrorMessages.OnContentChanged += StatusManager_OnContentChanged;
		}

		/// <summary>
		/// Managers already enable their watchers when constructed, so this matters after
		/// StopFileWatching. It turns events back on for the folders listed here and leaves the
		/// other watchers as they are.
		/// </summary>
		public static void StartFileWatching()
		{

			FilesSendReady.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = true;
			FilesSendQueued.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = true;
			FilesSendCurrently.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = true;
			FilesSendCancelled.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = true;
			FilesInvalid.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = true;
			FilesReceiveCurrently.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = true;

			FilesSendUnvalidatedObjectDefinitions.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = true;
			FilesSendUnvalidatedSlutvalidering.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = true;
			FilesFelmeddelanden.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = true;
		}

		/// <summary>
		/// Turning events off only pauses notification. The watchers stay alive and can be started
		/// again by StartFileWatching or released by DisposeFileWatchers.
		/// </summary>
		public static void StopFileWatching()
		{
			FilesSendReady.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = false;
			FilesSendQueued.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = false;
			FilesSendCurrently.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = false;
			FilesSendCancelled.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = false;
			FilesInvalid.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = false;
			FilesReceiveCurrently.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = false;

			FilesSendUnvalidatedObjectDefinitions.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = false;
			FilesSendUnvalidatedSlutvalidering.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = false;
			FilesReceiveCurrently.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = false;
			FilesReceiveDecompressable.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = false;
			FilesFelmeddelanden.fileSystemWatcher.fileSystemWatcher.EnableRaisingEvents = false;
			
		}

        /// <summary>
        /// Each inner watcher is checked for null before Dispose, so one that was never created is
        /// skipped. The managers themselves must still exist, since they are dereferenced first.
        /// </summary>
        public static void DisposeFileWatchers()
        {
            if (FilesSendReady.fileSystemWatcher.fileSystemWatcher != null) FilesSendReady.fileSystemWatcher.fileSystemWatcher.Dispose();
            if (FilesSendQueued.fileSystemWatcher.fileSystemWatcher != null) FilesSendQueued.fileSystemWatcher.fileSystemWatcher.Dispose();
            if (FilesSendCurrently.fileSystemWatcher.fileSystemWatcher != null) FilesSendCurrently.fileSystemWatcher.fileSystemWatcher.Dispose();
            if (FilesSendCancelled.fileSystemWatcher.fileSystemWatcher != null) FilesSendCancelled.fileSystemWatcher.fileSystemWatcher.Dispose();
            if (FilesInvalid.fileSystemWatcher.fileSystemWatcher != null) FilesInvalid.fileSystemWatcher.fileSystemWatcher.Dispose();
            if (FilesReceiveCurrently.fileSystemWatcher.fileSystemWatcher != null) FilesReceiveCurrently.fileSystemWatcher.fileSystemWatcher.Dispose();

            if (FilesSendUnvalidatedObjectDefinitions.fileSystemWatcher.fileSystemWatcher != null) FilesSendUnvalidatedObjectDefinitions.fileSystemWatcher.fileSystemWatcher.Dispose();
            if (FilesSendUnvalidatedSlutvalidering.fileSystemWatcher.fileSystemWatcher != null) FilesSendUnvalidatedSlutvalidering.fileSystemWatcher.fileSystemWatcher.Dispose();
            if (FilesReceiveDecompressable.fileSystemWatcher.fileSystemWatcher != null) FilesReceiveDecompressable.fileSystemWatcher.fileSystemWatcher.Dispose();
            if (FilesFelmeddelanden.fileSystemWatcher.fileSystemWatcher != null) FilesFelmeddelanden.fileSystemWatcher.fileSystemWatcher.Dispose();
        }

        /// <summary>
        /// Reloads each list from its store. Folder managers replace Files with a fresh list, while
        /// a stored list that fails to load is backed up and reset to empty by
        /// SimpleFileInfoManager.Load.
        /// </summary>
        public static void LoadAll()
		{
			FilesInvalid.Load();
			FilesSendReady.Load();
			FilesSendProcessing.Load();
			FilesSendCancelled.Load();
			FilesSendQueued.Load();
			FilesSendCurrently.Load();
			FilesSendCompressable.Load();
			FilesSendCompressed.Load();
			FilesSendCompleted.Load();
			FilesSendUnvalidatedObjectDefinitions.Load();
			FilesSendValidatingObjectDefinitions.Load();
			FilesSendUnvalidatedSlutvalidering.Load();
			FilesSendValidatingSlutvalidating.Load();

			FilesRejected.Load();

			FilesReceiveReady.Load();
			FilesReceiveQueued.Load();
			FilesReceiveCurrently.Load();
			FilesReceiveCancelled.Load();
			FilesReceiveDecompressable.Load();
			FilesReceiveCompleted.Load();

			FilesFelmeddelanden.Load();
			FilesUnopenedErrorMessages.Load();
		}

		/// <summary>
		/// Several statuses share one label, for example SendCompressed and SendQueued,
		/// ReceiveReady and ReceiveQueued, or ReceiveCompleted and ReceiveDecompressable, so the
		/// text alone cannot tell them apart.
		/// </summary>
		private static readonly Dictionary<Enums.Filstatus, string> FilstatusToHumanText = new Dictionary<Enums.Filstatus, string>
		{
			{ Enums.Filstatus.SendReady, "Ej skickad" },
			{ Enums.Filstatus.SendUnprocessed, "Obearbetad" },
			{ Enums.Filstatus.SendProcessing, "Grovkontrolleras" },
			{ Enums.Filstatus.Invalid, "Felaktig" },
			{ Enums.Filstatus.SendCompressable, "Komprimeras" },
			{ Enums.Filstatus.SendCompressed, "Köad för insändning" },
			{ Enums.Filstatus.SendQueued, "Köad för insändning" },
			{ Enums.Filstatus.SendCurrently, "Insändning påbörjad" },
            { Enums.Filstatus.SendCancelled, "Avbruten" },
            { Enums.Filstatus.SendCompleted, "Skickad" },
			{ Enums.Filstatus.SendUnvalidatedObjectDefinition, "Köad för objektkontroll" },
			{ Enums.Filstatus.SendValidatingObjectDefinition, "Kontrollerar objekt" },
			{ Enums.Filstatus.SendUnvalidatedSlutvalidering, "Köad för slutKontroll" },
			{ Enums.Filstatus.SendValidatingSlutvalidering, "Slutkontrollerar" },
			{ Enums.Filstatus.ReceiveCompleted, "Hämtad" },
			{ Enums.Filstatus.ReceiveReady, "Köad för hämtning" },
			{ Enums.Filstatus.Rejected, "Avvisad" },
			{ Enums.Filstatus.ReceiveQueued, "Köad för hämtning" },
			{ Enums.Filstatus.ReceiveCurrently, "Hämtning påbörjad" },
            { Enums.Filstatus.ReceiveCancelled, "Avbruten" },
            { Enums.Filstatus.ReceiveDecompressable, "Hämtad" },
			{ Enums.Filstatus.Felmeddelande, "Felmedd" },
		};

		/// <summary>
		/// TryGetValue keeps a status that is missing from the table from throwing; such a status
		/// gets a fixed fallback text instead.
		/// </summary>
		public static string Text(Enums.Filstatus status)
		{
			if (!FilstatusToHumanText.TryGetValue(status, out var text))
			{
				return "Okänd status";
			}

			return text;
		}

 }
}
