/*
 * Moves files through the send folders and uploads at most one per call. Files in the
 * SendCompressed folder are first moved to SendQueued. One queued file is then moved into
 * SendCurrently, but only when that folder is empty. Whatever StatusManager lists first for
 * SendCurrently is uploaded through Globals.deviceClient. The outcome is reported only through the
 * OnFileSentOk and OnFileNotSentOk events, with the file's ExtendedFileInfo. The sender itself
 * never moves or deletes the file afterwards. So the file stays in SendCurrently unless a handler
 * moves it, and while it stays there no further queued file is moved in.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using DALTEDOR.Sender.Infra;

namespace DALTEDOR.Sender.Domain
{
    public class FileSender : IFileSender
    {
        public event EventHandlerDelegateFileSender OnFileSentOk;

        public event EventHandlerDelegateFileSender OnFileNotSentOk;

        /// <summary>
        /// True while any of the three send folders holds a file of any name, so work counts as
        /// pending even when only compressed files are waiting.
        /// </summary>
        public bool IsThereSomethingProcess()
        {
            return Infra.Utilities.AnyFileInFolder(Enums.Filstatus.SendCurrently, "*.*") || Infra.Utilities.AnyFileInFolder(Enums.Filstatus.SendQueued, "*.*") || Infra.Utilities.AnyFileInFolder(Enums.Filstatus.SendCompressed, "*.*");
        }

        public async Task ProcessNextFile()
        {
            this.MoveAllCompressedToQueued();
            // Listed after the move above, so files that were just compressed already count as
            // queued. Directory.GetFiles gives no set order, so files[0] is whichever entry
            // happens to come first.
            string[] files = Directory.GetFiles(Folders.FullFolder(Enums.Filstatus.SendQueued));
            if (Directory.GetFiles(Folders.FullFolder(Enums.Filstatus.SendCurrently)).Length == 0 && files.Length != 0)
            {
                FileInfo fileInfo = new FileInfo(files[0]);
                string destFileName = Path.Combine(Folders.FullFolder(Enums.Filstatus.SendCurrently), fileInfo.Name);
                FileMover.MoveFileAndOverwriteIfExists(fileInfo, destFileName);
            }
            // Checked again after the move, so a file still in SendCurrently from an earlier call
            // is sent again even when nothing new was queued.
            if (Directory.GetFiles(Folders.FullFolder(Enums.Filstatus.SendCurrently)).Length != 0)
                await this.SendFile();
        }

        private void MoveAllCompressedToQueued()
        {
            FileMover.MoveAllFilesInFolder(Enums.Filstatus.SendCompressed, Enums.Filstatus.SendQueued);
        }

        public async Task SendFile()
        {
            StatusManager.FilesSendCurrently.Load();
            // With an empty list the method returns without raising either event.
            if (StatusManager.FilesSendCurrently.Files.Count <= 0)
                return;
            ExtendedFileInfo ext = StatusManager.FilesSendCurrently.ItemAt(0);
            bool uploaded;
            try
            {
                uploaded = await Globals.deviceClient.UploadFileAsync(ext.Name, ext.FullName, Globals.IoTCancellationTokenSource.Token, ext.Standard, false);
            }
            catch (Exception ex)
            {
                // Any exception from the upload counts as a failure and raises OnFileNotSentOk
                // rather than reaching the caller.
                uploaded = false;
            }
            if (uploaded)
            {
                // Copied to a local first, so a handler removed on another thread between the null
                // check and the call cannot cause a NullReferenceException.
                EventHandlerDelegateFileSender onFileSentOk = this.OnFileSentOk;
                if (onFileSentOk != null)
                    onFileSentOk(ext);
            }
            else
            {
                EventHandlerDelegateFileSender notSentOk = this.OnFileNotSentOk;
                if (notSentOk != null)
                    notSentOk(ext);
            }
        }

        public FileSender()
        {
        }
    }
}
