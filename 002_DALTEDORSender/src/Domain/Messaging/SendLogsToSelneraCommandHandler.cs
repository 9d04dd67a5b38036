/*
 * Answers a log request by uploading a gzip-compressed copy of SenderXC.log from Folders.Log
 * through the shared Globals.deviceClient. The log is copied to a temp file with a GUID name, and
 * the copy is compressed to a sibling .gz file. The upload runs synchronously via
 * AsyncHelper.RunSync. Both temp files are deleted in finally, whatever the outcome.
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
    public class SendLogsToSelneraCommandHandler : IDeviceMessageHandler<SendLogsToSelneraCommand>
    {
        protected Action Callback { get; }

        public SendLogsToSelneraCommandHandler() { }

        public SendLogsToSelneraCommandHandler(Action callback)
        {
            Callback = callback;
        }

        public void Handle(SendLogsToSelneraCommand message)
        {
            Globals.traceLogger.Info("Received SendLogsToSelneraCommand command");
            // Declared outside try so finally can delete whatever was created; null or missing
            // paths are skipped by File.Exists.
            string tempFile = null;
            string compressedTempFile = null;
            try
            {
                var fileInfo = new FileInfo(Path.Combine(Folders.Log, $"SenderXC.log"));
                tempFile = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.log");

                if (fileInfo.Exists)
                {
                    // Compression reads this copy, not the live log file.
                    fileInfo.CopyTo(tempFile);
                }
                else
                {
                    Globals.traceLogger.Info("No log file found, path: " + fileInfo.FullName);
                    // Returning here still runs finally; the temp path was named but never
                    // created.
                    return;
                }

                compressedTempFile = tempFile + ".gz";
                using (var fileToCompress = new FileStream(tempFile, FileMode.Open))
                {
                    using (FileStream compressedFileStream = File.Create(compressedTempFile))
                    {

                        // The nested usings dispose the GZipStream first, which writes the gzip
                        // trailer before the file is closed, so the upload below reads a complete
                        // archive.
                        using (GZipStream compressionStream = new GZipStream(compressedFileStream, CompressionMode.Compress))
                        {
                            fileToCompress.CopyTo(compressionStream);
                        }
                    }
                }
                Globals.traceLogger.Info($"Compressed log file to {tempFile}");
                // Uploads under the .gz file name; a null deviceClient throws, and the catch logs
                // it.
                var status = AsyncHelper.RunSync(() => Globals.deviceClient.UploadFileAsync(Path.GetFileName(compressedTempFile), compressedTempFile,
                    CancellationToken.None, Enums.Standards.Ingen, false));

                Globals.traceLogger.Info(status ? "Sent log file to Selnera" : "Send log file to Selnera failed");
                // Invoked whether the upload reported success or failure, but not after an
                // exception.
                Callback?.Invoke();
            }
            catch (Exception e)
            {
                Globals.traceLogger.Error("Error in SendLogsToSelneraCommandHandler", e);
            }
            finally
            {
                CleanupTempFile(tempFile);
                CleanupTempFile(compressedTempFile);
            }
        }
        /// <summary>
        /// Deletes the file only if it exists; File.Exists returns false for null, so an unset path
        /// is ignored.
        /// </summary>
        private static void CleanupTempFile(string file)
        {
            if (File.Exists(file))
            {
                File.Delete(file);
            }
        }
    }
}
