/*
 * Static helpers for the sender. They map the OS version to a display name and poll until a file
 * can be opened exclusively. Other helpers send a file to the recycle bin through the shell and
 * check a status folder for files. The rest delete old files, and read and write text in the
 * encoding named in the application settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;


using Polly;

using DALTEDOR.Sender.Domain;
using static DALTEDOR.Sender.Domain.Enums;

namespace DALTEDOR.Sender.Infra
{
    public static class Utilities
    {
        /// <summary>
        /// Shell file-operation codes: FO_DELETE selects deletion, FOF_ALLOWUNDO sends the deleted
        /// item to the recycle bin instead of removing it, and FOF_NOCONFIRMATION suppresses the
        /// confirmation dialog.
        /// </summary>
        private const int FO_DELETE = 3;

        private const int FOF_ALLOWUNDO = 0x40;
        private const int FOF_NOCONFIRMATION = 0x0010;

        /// <summary>
        /// Layout mirrors the shell's file-operation structure; the field order must stay as it is
        /// or the shell reads wrong fields. Fields keep their natural alignment, as in 64-bit
        /// processes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            /// <summary>
            /// The shell expects a 4-byte unsigned value here, not the managed int's default
            /// marshalling.
            /// </summary>
            [MarshalAs(UnmanagedType.U4)]
            public int wFunc;
            /// <summary>
            /// Read by the shell as a list of null-terminated paths that ends with an extra null,
            /// which is why MoveFileToRecycleBin appends "\0\0".
            /// </summary>
            public string pFrom;
            public string pTo;
            public short fFlags;
            [MarshalAs(UnmanagedType.Bool)]
            public bool fAnyOperationsAborted;
            public IntPtr hNameMappings;
            public string lpszProgressTitle;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern int SHFileOperation(ref SHFILEOPSTRUCT FileOp);

        /// <summary>
        /// Returns an empty string for any platform or version not matched below. For example,
        /// Win32NT 6.1 gives "Win 7" and 5.1 gives "Win XP".
        /// </summary>
        public static string GetOperatingSystemText(System.OperatingSystem os)
        {
            System.Version vs = os.Version;
            string operatingSystemName = "";

            if (os.Platform == System.PlatformID.Win32Windows)
            {
                //This is a pre-NT version of Windows
                switch (vs.Minor)
                {
                    case 0:
                        operatingSystemName = "Win 95";
                        break;
                    case 10:
                        operatingSystemName = "Win 98";
                        break;
                    case 90:
                        operatingSystemName = "Win Me";
                        break;
                    default:
                        break;
                }
            }
            else if (os.Platform == System.PlatformID.Win32NT)
            {
                //This is an NT version of Windows
                switch (vs.Major)
                {
                    case 3:
                        operatingSystemName = "Win NT 3.51";
                        break;
                    case 4:
                        operatingSystemName = "Win NT 4.0";
                        break;
                    case 5:
                        if (vs.Minor == 0)
                            operatingSystemName = "Win 2000";
                        else
                            operatingSystemName = "Win XP";
                        break;
                    case 6:
                        if (vs.Minor == 0)
                            operatingSystemName = "Win Vista";
                        if (vs.Minor == 1)
                            operatingSystemName = "Win 7";
                        if (vs.Minor == 2)
                            operatingSystemName = "Win 8";
                        if (vs.Minor == 3)
                            operatingSystemName = "Win 8.1";
                        break;
                    case 10:
                        // Windows 10 and 11 both report major version 10, so only the build number
                        // separates them: 19045 gives "Win 10" and 22000 or above gives "Win 11".
                        if (vs.Build < 22000) // https://en.wikipedia.org/wiki/Windows_11_version_history
                            operatingSystemName = "Win 10";
                        else
                            operatingSystemName = "Win 11";
                        break;
                    default:
                        break;
                }
            }

            return operatingSystemName;
        }


        /// <summary>
        /// Polls until the file can be opened exclusively or FileMoveLockTrys attempts are used,
        /// sleeping FileMoveLockDelay between them. With 5 tries, false is returned only when the
        /// file is still locked after the fifth sleep.
        /// </summary>
        public static bool WaitForFileToBeUnlocked(FileInfo fileInfo)
        {
            var numTries = 0;
            // The lock is tested before any sleep, so a file that is free straight away returns
            // true without delay.
            while (IsFileLocked(fileInfo) && numTries < Globals.intervalSettings.FileMoveLockTrys)
            {
                Thread.Sleep(Globals.intervalSettings.FileMoveLockDelay);
                ++numTries;
            }

            // After the last allowed sleep the file is tested once more. Only then is a
            // still-locked file reported as false.
            if (numTries == Globals.intervalSettings.FileMoveLockTrys && IsFileLocked(fileInfo))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Treats a null, nameless or missing file as not locked, so the wait loop ends at once.
        /// Any exception from the exclusive open, including access denied, counts as locked and is
        /// logged on every poll.
        /// </summary>
        private static bool IsFileLocked(FileInfo fileInfo)
        {
            if (fileInfo == null)
                return false;

            // FileInfo caches its state, and without Refresh, Exists would reflect the file as it
            // was when the object was created.
            fileInfo.Refresh();

            if (string.IsNullOrEmpty(fileInfo.Name))
                return false;

            if (!fileInfo.Exists)
                return false;

            try
            {
                using (fileInfo.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
            }
            catch (Exception ex)
            {
                Globals.traceLogger.Error("When check file lock error thrown [name: " + fileInfo.FullName + ", exception: " + ex.GetType().Name + ", message: " + ex.Message + "]");
                return true;
            }

            return false;
        }


        public static void CreateFolderIfDoesNotExist(string folder)
        {
            // CreateDirectory does nothing if the folder exists and also creates any missing
            // parent folders.
            Directory.CreateDirectory(folder);
        }

        public static void MoveFileToRecycleBin(string fullPath)
        {
            // A missing file returns without calling the shell.
            if (!File.Exists(fullPath))
                return;
            var shf = new SHFILEOPSTRUCT();
            shf.wFunc = FO_DELETE;
            shf.fFlags = FOF_NOCONFIRMATION | FOF_ALLOWUNDO;
            shf.pFrom = fullPath + "\0\0";
            SHFileOperation(ref shf);
        }

        /// <summary>
        /// Looks only at the top level of the status folder and stops at the first match; the
        /// default "*.*" pattern accepts any file.
        /// </summary>
        public static bool AnyFileInFolder(Filstatus status, string searchPattern = "*.*") =>
            Directory.EnumerateFiles(Folders.FullFolder(status), searchPattern).Any();

        /// <summary>
        /// Uses the local time and last-write time, at the top level only. With numberOfDays 30, a
        /// file last written 31 days ago is deleted and one written 29 days ago is kept.
        /// </summary>
        public static void DeleteAllFilesOlderThanXDays(string folderPath, int numberOfDays)
        {
            DateTime olderThan = DateTime.Now.AddDays(-numberOfDays);
            DirectoryInfo directory = new DirectoryInfo(folderPath);
            FileInfo[] fileInfo = directory.GetFiles();
            for (int i = 0; i < fileInfo.Length; i++)
            {
                if (fileInfo[i].LastWriteTime < olderThan)
                {
                    FileMover.DeleteFileIfItExists(fileInfo[i].FullName);
                    string traceInfo = "Raderar fil äldre än " + Globals.senderInstellningar.AntalDagarSomFilerSparasIHistorikmappen.ToString() + " dagar: " + fileInfo[i].FullName;
                    Globals.traceLogger.Info(traceInfo);
                }
            }
        }

        /// <summary>
        /// On any failure it waits 3 seconds and reads once more. An exception from that second
        /// read goes to the caller.
        /// </summary>
        public static string LoadFileContentAsString(string fullPath)
        {
            try
            {
                return loadFileContentAsString(fullPath);
            }
            catch (Exception)
            {
                Thread.Sleep(3000);
                return loadFileContentAsString(fullPath);
            }
        }

        private static string loadFileContentAsString(string fullPath)
        {
            // The encoding name comes from application settings; an unknown name makes GetEncoding
            // throw, which LoadFileContentAsString retries once.
            return File.ReadAllText(fullPath, System.Text.Encoding.GetEncoding(Properties.Settings.Default.Encoding));
        }

        public static void SaveStringToFile(string fullPath, string s)
        {
            FileInfo fiOriginalFile = new FileInfo(fullPath);
            // A relative path is resolved against the current directory. WriteAllText then creates
            // or overwrites the file.
            fullPath = fiOriginalFile.FullName;
            File.WriteAllText(fullPath, s, System.Text.Encoding.GetEncoding(Properties.Settings.Default.Encoding));
        }
    }
}
