/*
 * Runs the coarse first stage of the send pipeline. It moves one file at a time from the
 * unprocessed folder into a processing folder, then checks path length, recognised standard, size,
 * and whether the file can be opened and completed. OnFinishedInternal moves the file for each
 * result code before OnFinished notifies subscribers, so listeners see the file already relocated.
 * Accepted files go to the unvalidated object-definition folder under a name from
 * CreateUniqueFilename; rejected ones go to the invalid-files folder with a trace error.
 */
using System;
using System.IO;
using System.Linq;
using DALTEDOR.Sender.Infra;

namespace DALTEDOR.Sender.Domain
{
    public class FilValiderareGrovvalidering
    {
        public delegate void EventHandlerDelegate(ResultCodeGrovvalideringOchKomplettering resultCodeValideraOchKomplettera, string fullPath, string guid);
        public event EventHandlerDelegate OnFinished;

        /// <summary>
        /// True while either folder holds a file, including one left in SendProcessing by an
        /// earlier call.
        /// </summary>
        public bool IsThereSomethingToProcess()
        {
            if (Infra.Utilities.AnyFileInFolder(Enums.Filstatus.SendUnprocessed, "*.*"))
                return true;
            return Infra.Utilities.AnyFileInFolder(Enums.Filstatus.SendProcessing,"*.*");
        }

        public void ProcessNextFile()
        {
            string fullPath = Directory.EnumerateFiles(Folders.FullFolder(Enums.Filstatus.SendUnprocessed)).FirstOrDefault();

            // SendProcessing works as a one-file slot: a new file is taken from SendUnprocessed
            // only when the slot is empty, so a file already there is processed again before any
            // new one.
            if (!Directory.EnumerateFiles(Folders.FullFolder(Enums.Filstatus.SendProcessing)).Any())
            {
                if (fullPath != null)
                {
                    FileInfo fi = new FileInfo(fullPath);
                    string fileName = Path.Combine(Folders.FullFolder(Enums.Filstatus.SendProcessing), fi.Name);

                    FileMover.MoveFileAndOverwriteIfExists(fi, fileName);
                }
            }

            // Read again after the move so the same path is found whether the file was just moved
            // in or was already waiting.
            fullPath = Directory.EnumerateFiles(Folders.FullFolder(Enums.Filstatus.SendProcessing)).FirstOrDefault();

            if (fullPath != null)
                GrovvalideraOchKompletteraFil(fullPath);
        }

        public void GrovvalideraOchKompletteraFil(string fullPath)
        {
            string ext = Utilities.GetFileExtensionFromFilename(fullPath);
            FileInfo fi = new FileInfo(fullPath);
            // The limit applies to the whole path, folders included; a 191-character path is
            // rejected as FilenameTooLong.
            if (fullPath.Length > 190)
            {
                OnFinishedInternal(ResultCodeGrovvalideringOchKomplettering.FilenameTooLong, fullPath, "");
                OnFinished(ResultCodeGrovvalideringOchKomplettering.FilenameTooLong, fullPath, "");
                return;
            }

            // Files whose extension maps to no standard skip the size and content checks and pass
            // straight on under a unique name with a fresh GUID.
            if (Globals.filparOchSokvegarHandler.stanfordFilparen.ResolveStandardFromExtension(ext) == Enums.Standards.Ingen)
            {
                var guid = Utilities.getNewGUID();
                string newName = CreateUniqueFilename(fi.Name,guid);

                OnFinishedInternal(ResultCodeGrovvalideringOchKomplettering.IngetFelVidGrovvalidering, fullPath, newName);
                OnFinished?.Invoke(ResultCodeGrovvalideringOchKomplettering.IngetFelVidGrovvalidering, fullPath, newName);
                return;
            }


            //Validera filstorlek
            var filstorleksValiderare = new FilstorleksValiderare(ext, fi.Length);
            // Only FileSizeTooLarge stops the file here; a size in the warning band still passes
            // this stage.
            if (filstorleksValiderare.Status == FilstorleksValiderare.FilstorleksStatus.FileSizeTooLarge)
            {
                OnFinishedInternal(ResultCodeGrovvalideringOchKomplettering.FileTooLarge, fullPath, "");
                OnFinished?.Invoke(ResultCodeGrovvalideringOchKomplettering.FileTooLarge, fullPath, "");
                return;
            }
            using (var stanfordFile = AbstractStanfordFile.CreateStanfordFile(fullPath))
            {
                ResultCodeGrovvalideringOchKomplettering ResultCode;
                // KanValideras is tested first, so Komplettera runs only on a file that can be
                // validated; Komplettera returning false gives Kompletteringsfel.
                if (!stanfordFile.KanValideras())
                {
                    Globals.traceLogger.Error("Fil: " + stanfordFile.fi.Name + " kan ej valideras. Troligen korrupt.");
                    ResultCode = ResultCodeGrovvalideringOchKomplettering.FilKorrupt;
                }
                else if (stanfordFile.Komplettera())
                {
                    ResultCode = ResultCodeGrovvalideringOchKomplettering.IngetFelVidGrovvalidering;
                }
                else
                {
                    ResultCode = ResultCodeGrovvalideringOchKomplettering.Kompletteringsfel;
                }
                // Subscribers get the stanford file's current full name, while OnFinishedInternal
                // moves the file by the path that was passed in.
                string newFilename = stanfordFile.fi.FullName;
                // Uses the file's own Guid so the unique name carries that identifier.
                var uniqueFilename = CreateUniqueFilename(stanfordFile.fi.Name,stanfordFile.Guid);
                OnFinishedInternal(ResultCode, fullPath, uniqueFilename);

                OnFinished?.Invoke(ResultCode, newFilename,uniqueFilename);
            }
        }
        /// <summary>
        /// A success goes to SendUnvalidatedObjectDefinition under uniqueFilename; every other
        /// listed code goes to the invalid-files folder under the original name with a logged
        /// error.
        /// </summary>
        private void OnFinishedInternal(ResultCodeGrovvalideringOchKomplettering result, string fullPath, string uniqueFilename)
        {
            FileInfo fi = new FileInfo(fullPath);

            switch (result)
            {
                case ResultCodeGrovvalideringOchKomplettering.IngetFelVidGrovvalidering:
                    FileMover.MoveFileToSpecificWorkingFolder(fi, Enums.Filstatus.SendUnvalidatedObjectDefinition, uniqueFilename);
                    break;
                case ResultCodeGrovvalideringOchKomplettering.FilenameTooLong:
                    FileMover.MoveToInvalidFilesFolder(fullPath);
                    Globals.traceLogger.Error("StanForD-fil kunde ej kompletteras, och kunde ej skickas: " + fullPath);
                    break;
                case ResultCodeGrovvalideringOchKomplettering.Kompletteringsfel:
                    FileMover.MoveToInvalidFilesFolder(fullPath);
                    Globals.traceLogger.Error("StanForD-fil kunde ej kompletteras, och kunde ej skickas: " + fullPath);
                    break;
                case ResultCodeGrovvalideringOchKomplettering.FileTooLarge:
                    FileMover.MoveFileAndOverwriteIfExists(fi, Path.Combine(Folders.InvalidFiles, fi.Name));
                    Globals.traceLogger.Error("StanForD-fil för stor, kunde ej skickas: " + fullPath);
                    break;
                case ResultCodeGrovvalideringOchKomplettering.FilKorrupt:
                    FileMover.MoveFileAndOverwriteIfExists(fi, Path.Combine(Folders.InvalidFiles, fi.Name));
                    Globals.traceLogger.Error("StanForD-fil felaktig, kunde ej bearbetas: " + fullPath);
                    break;
            }
        }
        /// <summary>
        /// Joins GPX number, user name, GUID, sender version and original name with hyphens; for
        /// example "G1", "u1", "g", "v" and "a.pri" give "G1-u1-g-v-a.pri".
        /// </summary>
        public static string CreateUniqueFilename(string filename, string guid)
        {
            string gpxnr = Globals.senderInstellningar.ValdUppdragsgivare.GPXnr;
            string username = Globals.senderInstellningar.Anvendarnamn;
            string version = VersionHelper.GetSenderBinaryVersionDisplayName();
            return gpxnr + '-' + username + '-' + guid + '-' + version + '-' + filename;
        }
    }
}
