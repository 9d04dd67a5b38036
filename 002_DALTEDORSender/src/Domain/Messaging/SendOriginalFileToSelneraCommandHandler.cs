/*
 * Uploads a gzip-compressed copy of one file from Folders.OriginalFiles, named by the command,
 * through the shared Globals.deviceClient. A trailing ".gz" is dropped from the name, which is
 * then resolved against the originals folder and must stay inside it. The file is copied to a temp
 * name ending in .org, compressed to .org.gz and uploaded synchronously. Temp files are removed in
 * finally, and cleanup errors are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Microsoft.Azure.Devices.Client;
using DALTEDOR.Sender.Infra;
using DALTEDOR.Sender.Infra.Messaging;
using Sender.Contracts.Commands;
using System.IO.Compression;

namespace DALTEDOR.Sender.Domain.Messaging
{
    public class SendOriginalFileToSelneraCommandHandler : IDeviceMessageHandler<SendOriginalFileToSelneraCommand>
    {
        protected Action Callback { get; }

        public SendOriginalFileToSelneraCommandHandler() { }

        public SendOriginalFileToSelneraCommandHandler(Action callback)
        {
            Callback = callback;
        }

        public void Handle(SendOriginalFileToSelneraCommand message)
        {
            Globals.traceLogger.Info("Received SendOriginalFileToSelneraCommandHandler command");
            // A null command or a blank name ends handling after the receipt log line, and nothing
            // is uploaded.
            if (message == null || string.IsNullOrWhiteSpace(message.Filename))
            {
                return;
            }
            string tempFile = null;
            string compressedTempFile = null;
            try
            {
                // In case the filename has both the .mer and .gz extension, make sure the extension is removed
                if (message.Filename.EndsWith(".gz"))
                {
                    // Drops the last three characters, so "abc.mer.gz" becomes "abc.mer"; this
                    // changes the message object itself.
                    message.Filename = message.Filename.Substring(0, message.Filename.Length - 3);
                }
                var originalPath = Path.Combine(Folders.OriginalFiles, message.Filename);
                // Path.Combine returns a rooted second argument unchanged, and "..\" segments
                // climb upward. Names such as "..\x.mer" or "C:\x.mer" therefore resolve outside
                // the folder and are refused here.
                if (!IsInsideFolder(Folders.OriginalFiles, originalPath))
                {
                    Globals.traceLogger.Info("Original file is outside the original files folder, path: " + message.Filename);

                    return;
                }
                var fileInfo = new FileInfo(originalPath);
                // For "abc.mer" this gives "<guid>_abc.mer.org"; the GUID keeps temp names of
                // separate calls for the same file apart.
                tempFile = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}_{fileInfo.Name}.org");

                if (fileInfo.Exists)
                {
                    fileInfo.CopyTo(tempFile);
                }
                else
                {
                    Globals.traceLogger.Info("No original file found, path: " + message.Filename);

                    return;
                }

                // Make sure the in file has correct extension (.org) to be reconigzed by the Pakefilebyggaren
                compressedTempFile = tempFile + ".gz";
                using (var fileToCompress = new FileStream(tempFile, FileMode.Open))
                {
                    using (FileStream compressedFileStream = File.Create(compressedTempFile))
                    {

                        using (GZipStream compressionStream = new GZipStream(compressedFileStream, CompressionMode.Compress))
                        {
                            fileToCompress.CopyTo(compressionStream);
                        }
                    }
                }
                Globals.traceLogger.Info($"Compressed original file to {tempFile}");
                // Uploads under "<guid>_abc.mer.org.gz"; the callback below runs whether status is
                // true or false.
                var status = AsyncHelper.RunSync(() => Globals.deviceClient.UploadFileAsync(Path.GetFileName(compressedTempFile), compressedTempFile,
                    CancellationToken.None, Enums.Standards.Ingen, false));


                Globals.traceLogger.Info(status ? "Sent original file to Selnera" : "Send original file to Selnera failed");
                Callback?.Invoke();
            }
            catch (Exception e)
            {
                Globals.traceLogger.Error("Error in SendOriginalFileToSelneraCommand", e);
            }
            finally
            {
                CleanupTempFile(tempFile);
                CleanupTempFile(compressedTempFile);
            }
        }
        /// <summary>
        /// Both paths are made absolute, and the root gets a trailing separator so that "C:\Orig"
        /// does not accept "C:\Orig2\x". The comparison ignores case. The folder itself, without a
        /// file name, does not match, and an empty folder means the current directory.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Catches and logs its own errors, so a failed delete neither escapes finally nor replaces
        /// an exception from the try block.
        /// </summary>
        private static void CleanupTempFile(string file)
        {
            try
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            } catch (Exception e)
            {
                Globals.traceLogger.Error("Error in SendOriginalFileToSelneraCommand", e);
            }
        } 
    }
}
