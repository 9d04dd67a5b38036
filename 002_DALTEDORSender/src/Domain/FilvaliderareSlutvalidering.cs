/*
 * Runs the final validation stage. It takes one file at a time from the unvalidated into the
 * validating final-validation folder, checks its coordinates and, in automatic mode, a near-limit
 * size, and collects result codes. The file is then moved to SendCompressable whatever codes were
 * found. OnFinished receives its path together with the codes, so subscribers decide how to act on
 * them. ignoreCoordinatesForThisFilename exempts one file name from the coordinate checks.
 */
using System.IO;
using System.Collections.Generic;
using DALTEDOR.Sender.Infra;

namespace DALTEDOR.Sender.Domain
{
    public class FilvaliderareSlutvalidering
    {
        public string ignoreCoordinatesForThisFilename;
        public delegate void EventHandlerDelegate(SlutvalideringResult slutvalideringsResult);
        public event EventHandlerDelegate OnFinished;

        public bool IsThereSomethingToProcess()
        {
            if (Infra.Utilities.AnyFileInFolder(Enums.Filstatus.SendUnvalidatedSlutvalidering, "*.*"))
                return true;
            return Infra.Utilities.AnyFileInFolder(Enums.Filstatus.SendValidatingSlutvalidering, "*.*");
        }
        public void ProcessNextFile()
        {
            string[] filesInFolderUnvalidated = Directory.GetFiles(Folders.FullFolder(Enums.Filstatus.SendUnvalidatedSlutvalidering));
            string[] filesInFolderValidating= Directory.GetFiles(Folders.FullFolder(Enums.Filstatus.SendValidatingSlutvalidering));
            string fullPath="";
            string fileTo="";

            // Same one-file slot as the earlier stages: a file still in the validating folder is
            // handled before a new one is moved in.
            if (filesInFolderValidating.Length == 0)
            {
                if (filesInFolderUnvalidated.Length != 0)
                {
                    fullPath = filesInFolderUnvalidated[0];
                    var fileInfoOld = new FileInfo(fullPath);
                    fileTo = Path.Combine(Folders.FullFolder(Enums.Filstatus.SendValidatingSlutvalidering), fileInfoOld.Name);

                    FileMover.MoveFileAndOverwriteIfExists(fileInfoOld, fileTo);
                }
            }
            filesInFolderValidating = Directory.GetFiles(Folders.FullFolder(Enums.Filstatus.SendValidatingSlutvalidering));
            if (filesInFolderValidating.Length != 0)
            {
                fullPath = filesInFolderValidating[0];

                Slutvalidera(fullPath);
            }
        }

        public void Slutvalidera(string fullPath)
        {
            // Index 0 holds the opened stanford file and every later entry a
            // ResultCodeSlutvalidering, added in the order stamkoordinat, avläggskoordinat, size,
            // then SlutvalideringKlar.
            var resultCodesAndFilename = new List<object>(); ;
            using (var stanfordFile = AbstractStanfordFile.CreateStanfordFile(fullPath))
            {
                resultCodesAndFilename.Add(stanfordFile);
                string ext = Utilities.GetFileExtensionFromFilename(stanfordFile.fi.FullName);

                // Matches on the file name only; when the field is null no name matches, so every
                // file gets the coordinate checks.
                if (stanfordFile.fi.Name != ignoreCoordinatesForThisFilename) // För att kunna hantera "testpilen", som någon vill kunna skicka med felaktiga koordinater.
                {
                    //Slutvalidera stämkoordinat
                    if (Valideringsbeslutare.SkallStamkoordinatValideras(ext))
                    {
                        // The stamkoordinat check is chosen by extension, while the
                        // avläggskoordinat check below is chosen by file name.
                        Koordinater stamkoordinater = stanfordFile.GetStamkoordinater();
                        var stamkoordinatvaliderare = new Koordinatvaliderare(ext, stamkoordinater);
                        if (!stamkoordinatvaliderare.StamkoordinatOK())
                            resultCodesAndFilename.Add(ResultCodeSlutvalidering.GiltigStamkoordinatSaknas);
                    }

                    //Slutvalidera avläggskoordinat
                    if (Valideringsbeslutare.SkallAvleggskoordinatValideras(stanfordFile.fi.Name))
                    {
                        Koordinater avleggskoordinater = stanfordFile.GetAvleggskoordinater();
                        var koordinatvaliderare = new Koordinatvaliderare(ext, avleggskoordinater);
                        if (!koordinatvaliderare.AvleggskoordinatOK())
                            resultCodesAndFilename.Add(ResultCodeSlutvalidering.GiltigAvleggskoordinatSaknas);
                    }
                }

                // Only with SkickaAutomatiskt set does a size in the warning band add
                // FileAlmostTooLarge; a too-large status adds nothing here.
                if (Globals.senderInstellningar.SkickaAutomatiskt)
                {
                    //Slutvalidera filstorlek
                    var fi = new FileInfo(stanfordFile.fi.FullName);
                    long size = fi.Length;
                    var filstorleksValiderare = new FilstorleksValiderare(ext, size);
                    if (filstorleksValiderare.Status == FilstorleksValiderare.FilstorleksStatus.FileSizeAlmostTooLarge)
                    {
                        resultCodesAndFilename.Add(ResultCodeSlutvalidering.FileAlmostTooLarge);
                    }
                }
                // Added for every file, so ResultCodes is never empty and always ends with
                // SlutvalideringKlar.
                resultCodesAndFilename.Add(ResultCodeSlutvalidering.SlutvalideringKlar);
            }

            SlutvalideringResult retur = new SlutvalideringResult();
            retur.ResultCodes = new List<ResultCodeSlutvalidering>();
            // Recovers the full path from the first list entry; the loop below starts at 1 so it
            // unpacks only the codes.
            using (var stanFile = (AbstractStanfordFile)resultCodesAndFilename[0])
            {
                retur.FullPath = stanFile.fi.FullName;
            }
            for (int index = 1; index < resultCodesAndFilename.Count; index++)
            {
                var code = (ResultCodeSlutvalidering)resultCodesAndFilename[index];
                retur.ResultCodes.Add(code);
            }
            // The file is moved before OnFinished fires, so subscribers see it already in
            // SendCompressable while FullPath still names its previous location.
            FileMover.MoveFileToSpecificWorkingFolder(new FileInfo(retur.FullPath), Enums.Filstatus.SendCompressable, "");
            OnFinished?.Invoke(retur);
        }
    }
}
