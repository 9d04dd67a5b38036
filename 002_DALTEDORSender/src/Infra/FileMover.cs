/*
 * Moves and deletes files among the working and customer folders, where the folder a file sits in
 * stands for its status. Every move and delete passes through one shared lock, so two callers in
 * this process never act on the same paths at once. The higher-level methods find the target
 * folder in one of two ways: from a Filstatus through Folders.FullFolder, or from a fixed customer
 * folder. They then all call MoveFileAndOverwriteIfExists, which retries using the configured
 * count and delay. The batch methods shift whole folders from one status to another, and the
 * completed-send path records a history entry before it deletes the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using static DALTEDOR.Sender.Domain.Enums;
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    public static class FileMover
    {
        /// <summary>
        /// Taken by both the delete method and the move method, so at most one delete or move runs
        /// at a time across all threads.
        /// </summary>
        private static readonly object _lockobject = new object();

        /// <summary>
        /// Makes up to three delete attempts, sleeping 60 seconds before each retry, and rethrows
        /// the third failure; a missing file does nothing. The lock is held the whole time, so a
        /// stuck delete blocks every move for up to two minutes.
        /// </summary>
        public static void DeleteFileIfItExists(string fullPath)
        {
            lock (_lockobject)
            {
                if (File.Exists(fullPath))
                {
                    try
                    {
                        File.Delete(fullPath);
                    }
                    catch (Exception)
                    {
                        try
                        {
                            Thread.Sleep(60000);
                            File.Delete(fullPath);
                        }
                        catch (Exception)
                        {
                            try
                            {
                                Thread.Sleep(60000);
                                File.Delete(fullPath);
                            }
                            catch (Exception ex)
                            {
                                throw ex;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes FileMoveTrys + 1 attempts in total. For example, with FileMoveTrys = 2 and a
        /// failure that persists, trys becomes 1, then 2, then 3, and on the third catch the test 3
        /// &gt; 2 logs and rethrows. Each failed attempt sleeps FileMoveDelay first, the last one
        /// included.
        /// </summary>
        public static void MoveFileAndOverwriteIfExists(FileInfo fi, string newFullPath)
        {
            lock (_lockobject)
            {
                int trys = 0;
                while (trys < (Globals.intervalSettings.FileMoveTrys + 1))
                {
                    try
                    {
                        // File.Move refuses an existing destination, so the old target is deleted
                        // first; if the move then fails, the old target is already gone.
                        if (File.Exists(newFullPath))
                        {
                            File.Delete(newFullPath);
                        }
                        File.Move(fi.FullName, newFullPath);
                        return;
                    }
                    catch (Exception e)
                    {
                        Thread.Sleep(Globals.intervalSettings.FileMoveDelay);
                        trys++;
                        if (trys > Globals.intervalSettings.FileMoveTrys)
                        {
                            Globals.traceLogger.Error(string.Format("When moving file error thrown [name: {0}, try: {1}, delay: {2} exception: {3}, message: {4}]", fi.FullName, trys, Globals.intervalSettings.FileMoveDelay, e.GetType().Name, e.Message));
                            throw e;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The file list is read once, so files that arrive later are not moved, and one failing
        /// move ends the loop for the remaining files.
        /// </summary>
        public static void MoveAllFilesInFolder(Filstatus fromStatus, Filstatus toStatus)
        {
            string[] fileList = Directory.GetFiles(Folders.FullFolder(fromStatus));
            foreach (string fullfileName in fileList)
            {
                MoveFileToSpecificWorkingFolder(new FileInfo(fullfileName), toStatus);
            }
        }

        /// <summary>
        /// A null or empty newName keeps the file's current name, and any file of that name already
        /// in the target folder is replaced.
        /// </summary>
        public static void MoveFileToSpecificWorkingFolder(FileInfo fi, Filstatus newStatus, string newName = "")
        {
            if (string.IsNullOrEmpty(newName)) newName = fi.Name;
            newName = Path.Combine(Folders.FullFolder(newStatus), newName);
            MoveFileAndOverwriteIfExists(fi, newName);
        }

        /// <summary>
        /// Uses the first save path configured for the file's extension. If that directory is
        /// missing and is neither Download nor ErrorFiles, it falls back to Download, and the
        /// chosen folder is then created.
        /// </summary>
        public static void MoveToDownloadFolder(string fullPath, string newFileName = "")
        {
            FileInfo fi = new FileInfo(fullPath);
            // Unlike MoveFileToSpecificWorkingFolder, only an empty string selects the current
            // name here; null is not treated that way.
            if (newFileName == "") newFileName = fi.Name;

            var fileExtension = DALTEDOR.Sender.Domain.Utilities.GetFileExtensionFromFilename(fullPath);
            var savePath = Globals.filparOchSokvegarHandler.GetNersparningssokvegar(fileExtension)[0];

            if (!Directory.Exists(savePath))
            {
                if (savePath != Folders.Download && savePath != Folders.ErrorFiles)
                {
                    savePath = Folders.Download;
                }
                Directory.CreateDirectory(savePath);
            }

            MoveFileAndOverwriteIfExists(fi, Path.Combine(savePath, newFileName));
        }

        public static void MoveToInvalidFilesFolder(string fullPath)
        {
            FileInfo fi = new FileInfo(fullPath);
            MoveFileAndOverwriteIfExists(fi, Path.Combine(Folders.InvalidFiles, fi.Name));
        }

        /// <summary>
        /// Keeps a copy in OriginalFiles, overwriting any earlier copy of the same name, before
        /// moving the file itself into SendReady.
        /// </summary>
        public static void MoveStyrsystemfil(string fullpath)
        {
            FileInfo fi = new FileInfo(fullpath);
            fi.CopyTo(Path.Combine(Folders.OriginalFiles, fi.Name), true);
            MoveFileToSpecificWorkingFolder(fi, Filstatus.SendReady);
        }

        /// <summary>
        /// Only SendCancelled and SendReady entries are moved, chosen by the entry's Status value:
        /// cancelled files go back to SendQueued and ready files go on to SendUnprocessed. Any
        /// other status is skipped.
        /// </summary>
        public static void MoveSelectedFilesFromSendReadyAndSendCancelled(List<ExtendedFileInfo> extendedFileInfoList)
        {
            for (int i = 0; i < extendedFileInfoList.Count; i++)
            {
                ExtendedFileInfo extendedFileInfo = extendedFileInfoList[i];

                if (extendedFileInfo.Status == Filstatus.SendCancelled)
                {
                    MoveFileToSpecificWorkingFolder(new FileInfo(extendedFileInfo.FullName), Filstatus.SendQueued);
                }
                else if (extendedFileInfo.Status == Filstatus.SendReady)
                {
                    MoveFileToSpecificWorkingFolder(new FileInfo(extendedFileInfo.FullName), Filstatus.SendUnprocessed);
                }
            }
        }

        public static void MoveFilesFromSendReadyAndSendCancelled()
        {
            // Cancelled files are requeued before the ready files are moved on.
            MoveAllFilesInFolder(Filstatus.SendCancelled, Filstatus.SendQueued);
            MoveAllFilesInFolder(Filstatus.SendReady, Filstatus.SendUnprocessed);
        }

        public static void MoveFilesFromInvalidToSendUnvalidatedObjectDefinition()
        {
            string[] fileList = Directory.GetFiles(Folders.FullFolder(Filstatus.Invalid));
            // Only files created within the last 15 days, compared in local time, are sent back
            // for validation; for example, a file created 20 days ago stays in Invalid.
            DateTime dt = DateTime.Now.AddDays(-15);
            foreach (string fullfileName in fileList)
            {
                FileInfo fi = new FileInfo(fullfileName);
                if (fi.CreationTime > dt)
                {
                    MoveFileToSpecificWorkingFolder(fi, Filstatus.SendUnvalidatedObjectDefinition);
                }
            }
        }

        /// <summary>
        /// Rolls back an aborted transfer. Queued and in-progress send files become cancelled, and
        /// processing and unprocessed files return to SendReady. The abort flag is cleared only if
        /// every move succeeds, because a move that throws skips the reset.
        /// </summary>
        public static void MoveAbortedFilesToCancelled()
        {
            MoveAllFilesInFolder(Filstatus.SendQueued, Filstatus.SendCancelled);
            MoveAllFilesInFolder(Filstatus.SendCurrently, Filstatus.SendCancelled);
            MoveAllFilesInFolder(Filstatus.SendProcessing, Filstatus.SendReady);
            MoveAllFilesInFolder(Filstatus.SendUnprocessed, Filstatus.SendReady);
            Globals.senderInstellningar.AbortTransfer = false;
        }

        /// <summary>
        /// Appends a SendCompleted entry to the history list kept in the SendCompleted folder and
        /// saves it before deleting the file. A save that throws therefore leaves the file in
        /// place.
        /// </summary>
        public static void AddFileInfoToHistoryAndDeleteFile(ExtendedFileInfo ext)
        {
            FileInfo fi = ext.fileInfo;

            SimpleFileInfo sfi = new SimpleFileInfo();
            sfi.Filename = ext.Name;
            sfi.Status = Filstatus.SendCompleted;
            sfi.Date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            sfi.SizeInKB = ext.SizeInKB;

            SimpleFileInfoListRepository _sfiListRepository = new SimpleFileInfoListRepository();
            SimpleFileInfoList sfiList = _sfiListRepository.Load(Filstatus.SendCompleted);
            sfiList.listOfSimpleFileInfo.Add(sfi);
            _sfiListRepository.Save(Filstatus.SendCompleted, sfiList);
            DeleteFileIfItExists(fi.FullName);
        }
    }
}
