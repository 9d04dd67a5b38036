/*
 * Runs the second stage. It moves one file at a time from the unvalidated into the validating
 * object-definition folder, validates its object definition values through
 * objectDefinitionValidator, then moves it on by result. A pass goes to the unvalidated
 * final-validation folder; each failure goes to the Invalid folder with a trace error. The
 * objectDefinitionValidator field must be set before ProcessNextFile runs, since this class never
 * creates it.
 */
using System.IO;
using DALTEDOR.Sender.Infra;


namespace DALTEDOR.Sender.Domain
{
    public class FilvaliderareObjektvalidering
    {
        public ObjectDefinitionValidator objectDefinitionValidator;

        public bool IsThereSomethingToProcess()
        {
            if (Infra.Utilities.AnyFileInFolder(Enums.Filstatus.SendUnvalidatedObjectDefinition, "*.*"))
                return true;
            return Infra.Utilities.AnyFileInFolder(Enums.Filstatus.SendValidatingObjectDefinition, "*.*");
        }
        /// <summary>
        /// Handles at most one file per call.
        /// </summary>
        public void ProcessNextFile()
        {
            string[] filesInFolderUnvalidated = Directory.GetFiles(Folders.FullFolder(Enums.Filstatus.SendUnvalidatedObjectDefinition));
            string[] filesInFolderValidating= Directory.GetFiles(Folders.FullFolder(Enums.Filstatus.SendValidatingObjectDefinition));

            string fullPath;
            // The validating folder is a one-file slot: a file still there is handled before a new
            // one is taken, whichever file GetFiles lists first.
            if (filesInFolderValidating.Length == 0)
            {
                if (filesInFolderUnvalidated.Length != 0)
                {
                    fullPath = filesInFolderUnvalidated[0];
                    var fileInfoOld = new FileInfo(fullPath);
                    var fileTo = Path.Combine(Folders.FullFolder(Enums.Filstatus.SendValidatingObjectDefinition), fileInfoOld.Name);

                    FileMover.MoveFileAndOverwriteIfExists(fileInfoOld, fileTo);
                }
            }
            // Listed again so the file just moved in is found.
            filesInFolderValidating = Directory.GetFiles(Folders.FullFolder(Enums.Filstatus.SendValidatingObjectDefinition));
            if (filesInFolderValidating.Length != 0)
            {
                fullPath = filesInFolderValidating[0];

                var ResultCode = ValideraObjectDefinitions(fullPath);

                FileInfo fileInfo = new FileInfo(fullPath);

                switch(ResultCode)
                {
                    case ResultCodeObjektvalidering.IngetFelVidObjektvalidering:
                        FileMover.MoveFileToSpecificWorkingFolder(fileInfo, Enums.Filstatus.SendUnvalidatedSlutvalidering, "");
                        break;
                    case ResultCodeObjektvalidering.Valideringsfel:
                        FileMover.MoveFileToSpecificWorkingFolder(fileInfo, Enums.Filstatus.Invalid, "");
                        Globals.traceLogger.Error("Fil behöver åtgärdas: " + fileInfo.Name);
                        break;
                    case ResultCodeObjektvalidering.IngetSvarVidObjektvalidering:
                        FileMover.MoveFileToSpecificWorkingFolder(fileInfo, Enums.Filstatus.Invalid, "");
                        Globals.traceLogger.Error("Fick inget svar från DALTEDOR:s valideringstjänst: " + fileInfo.Name);
                        break;
                    case ResultCodeObjektvalidering.ServerErrorVidObjektvalidering:
                        FileMover.MoveFileToSpecificWorkingFolder(fileInfo, Enums.Filstatus.Invalid, "");
                        Globals.traceLogger.Error("Fick servererror svar från DALTEDOR:s valideringstjänst: " + fileInfo.Name);
                        break;
                }
            }
        }
        public ResultCodeObjektvalidering ValideraObjectDefinitions(string fullPath)
        {
            using (var stanfordFile = AbstractStanfordFile.CreateStanfordFile(fullPath))
            {
                // Reads the file's object definition values and sends them to the validator with
                // the selected client's GPX number.
                var odvs = stanfordFile.GetObjectDefinitionValues();

                var valdGPX = Globals.senderInstellningar.ValdUppdragsgivare.GPXnr;

                var res = objectDefinitionValidator.Validate(stanfordFile.fi.Name, odvs, valdGPX);

                // Starts as no error, so a non-zero header other than IngetSvar or Error keeps
                // this value.
                var ResultCode = ResultCodeObjektvalidering.IngetFelVidObjektvalidering;

                // With a header of 0 the outcome depends on IsEveryRowOK, which needs every row's
                // VonumOchGpxnr, ObjektId and DelobjektId to pass.
                if (res.ResultHeader == 0)
                {
                    if (res.IsEveryRowOK)
                        ResultCode = ResultCodeObjektvalidering.IngetFelVidObjektvalidering;
                    else
                        ResultCode = ResultCodeObjektvalidering.Valideringsfel;
                }
                else
                {
                    // IngetSvar maps to IngetSvarVidObjektvalidering and Error maps to
                    // ServerErrorVidObjektvalidering; both send the file to Invalid.
                    if (res.ResultHeader == Enums.WebbserviceReturnStatus.IngetSvar)
                        ResultCode = ResultCodeObjektvalidering.IngetSvarVidObjektvalidering;
                    else
                        if (res.ResultHeader == Enums.WebbserviceReturnStatus.Error)
                        ResultCode = ResultCodeObjektvalidering.ServerErrorVidObjektvalidering;
                }

                return ResultCode;
            }
        }
    }
}
