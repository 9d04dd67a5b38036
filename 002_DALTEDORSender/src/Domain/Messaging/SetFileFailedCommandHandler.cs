/*
 * Marks a reported file as failed. It finds the matching file in Folders.OriginalFiles, moves it
 * to Folders.InvalidFiles and writes an error file into Folders.ErrorFiles with the command's
 * header and message. SetFileFailedExtensions.FindOriginalFile locates the original, and
 * ComposeErrorFileName names the error file from the command's file name. If the error file
 * already exists, processing stops. The callback receives the error file's full path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALTEDOR.Sender.Domain.StatusHandling;
using DALTEDOR.Sender.Infra;
using DALTEDOR.Sender.Infra.Messaging;
using Sender.Contracts.Commands;
using System.IO;

namespace DALTEDOR.Sender.Domain.Messaging
{
    public class SetFileFailedCommandHandler : IDeviceMessageHandler<SetFileFailedCommand>
    {
        private Action<string> Callback { get; }

        public SetFileFailedCommandHandler(Action<string> callback)
        {
            Callback = callback;
        }

        public void Handle(SetFileFailedCommand message)
        {
            Globals.traceLogger.Info("Received SetFileFailedCommand command [FileName: " + message.FileName + "]");
            // The log line above runs first; a null or empty name then ends handling.
            if (string.IsNullOrEmpty(message.FileName))
            {
                return;
            }

            Globals.traceLogger.Info("Processing SetFileFailedCommand");

            var filePaths = Directory.GetFiles(Folders.OriginalFiles);
            // Returns the longest trailing part of the name, cut at hyphens, that exists in the
            // originals folder, or an empty string when none does.
            var fileName = SetFileFailedExtensions.FindOriginalFile(message.FileName, filePaths);

            if (string.IsNullOrEmpty(fileName))
            {
                Globals.traceLogger.Info(
                    "Hittar inte fil " + message.FileName + " för att kunna flytta filen till InvalidFiles.");
                return;
            }


            string errorFileName = SetFileFailedExtensions.ComposeErrorFileName(message.FileName);
            // The name comes from the command, so it is checked to resolve inside ErrorFiles
            // before any file is touched.
            if (!IsInsideFolder(Folders.ErrorFiles, Path.Combine(Folders.ErrorFiles, errorFileName)))
            {
                Globals.traceLogger.Info(
                    "Felfil för " + message.FileName + " hamnar utanför ErrorFiles.");
                return;
            }
            // Exact string comparison works because Directory.GetFiles prefixes each result with
            // the folder as passed, which matches Path.Combine(Folders.ErrorFiles, ...).
            bool errorFileExists = Directory.GetFiles(Folders.ErrorFiles).Any(error => error ==
                                                                                       Path.Combine(Folders.ErrorFiles,
                                                                                           errorFileName));

            // An error file with this name already exists, so the original is not moved, nothing
            // is rewritten and no callback runs.
            if (errorFileExists)
            {
                return;
            }

            var file = new FileInfo(Path.Combine(Folders.OriginalFiles, fileName));

            string newPath = Path.Combine(Folders.InvalidFiles, file.Name);
            string errorFilePath = Path.Combine(Folders.ErrorFiles, errorFileName);

            // The move comes before the error file is written; if the move throws, no error file
            // is written and the exception leaves Handle.
            FileMover.MoveFileAndOverwriteIfExists(file, newPath);
            var errorFileContent = new ErrorFileContent()
            {
                FileName = message.FileName,
                ErrorFileContentRows = new List<ErrorFileContentRow>()
                {
                    new ErrorFileContentRow()
                    {
                        ErrorMessageToUser = As(message),
                        Timestamp = DateTime.Now.ToString()
                    }
                }
            };
            Globals.errorFileContentRepository.SaveByFullPath(errorFilePath, errorFileContent);
            Callback?.Invoke(errorFilePath);
        }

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
        /// Header "H" with message "M" gives "H\r\n\r\nM"; an empty or null message gives just "H".
        /// </summary>
        private string As(SetFileFailedCommand command)
        {
            string header = command.Header;
            if (!string.IsNullOrEmpty(command.Message))
            {
                return header + "\r\n\r\n" + command.Message;
            }

            return header;
        }
    }
}
