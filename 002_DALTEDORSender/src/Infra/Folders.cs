/*
 * Holds the process-wide folder paths and creates those folders on disk, and Setup must run before
 * any other member is used. Setup builds the base folder under the all-users profile, adding an
 * Application Data level when the OS text reads Win XP. It places the config, log and working
 * paths under that base and the customer folders under CustomerDataFolder, then creates every
 * folder. FullFolder maps each file status to a subfolder of WorkingFolder, so a file's status is
 * shown by the folder it sits in.
 */
using System;
using DALTEDOR.Sender.Domain;
using static DALTEDOR.Sender.Domain.Enums;
using System.IO;

namespace DALTEDOR.Sender.Infra
{
    public static class Folders
    {
        /// <summary>
        /// Assigned only by Setup and null until it runs.
        /// </summary>
        public static string BaseFolder;
        public static string progFolder;
        /// <summary>
        /// A fixed default that Setup reads when it builds the customer paths, so a change takes
        /// effect only if it is made before Setup runs.
        /// </summary>
        public static string CustomerDataFolder = @"C:\DALTEDORData\Sender";
        /// <summary>
        /// These properties are assigned only inside Setup and stay null until it has run.
        /// </summary>
        public static string Download { get; private set; }
        public static string OriginalFiles { get; private set; }
        public static string InvalidFiles { get; private set; }
        public static string SendToDaltedor { get; private set; }
        public static string ErrorFiles { get; private set; }
        public static string Config { get; private set; }
        public static string Upgrade { get; private set; }
        public static string Log { get; private set; }
        public static string WorkingFolder { get; private set; }
        public static string TestFiler { get; private set; }
        public static string Validation { get; private set; }

        public static void Setup()
        {
            // Read at run time; if the variable is not set, the value is null and the Path.Combine
            // below throws.
            BaseFolder = Environment.GetEnvironmentVariable("ALLUSERSPROFILE");
            
            if (Utilities.GetOperatingSystemText(Environment.OSVersion) == "Win XP")
            {
                BaseFolder = Path.Combine(BaseFolder, "Application Data");
            }
            // The doubled backslash puts two nested directories under the base.
            BaseFolder = Path.Combine(BaseFolder, "DALTEDOR\\SenderXC");

            progFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

            Config = Path.Combine(BaseFolder, "Config");
            Upgrade = Path.Combine(BaseFolder, "Upgrade");
            Log = Path.Combine(BaseFolder, "Log");
            WorkingFolder = Path.Combine(BaseFolder, "WorkingFolder");
            // TestFiler and Validation sit inside WorkingFolder, next to the status subfolders.
            TestFiler = Path.Combine(WorkingFolder, "testfiler");
            Validation = Path.Combine(WorkingFolder, "Validation");

            // Built by string concatenation rather than Path.Combine, so a trailing backslash on
            // CustomerDataFolder would double the separator.
            Download = CustomerDataFolder + "\\Hämtade filer";
            OriginalFiles = CustomerDataFolder + "\\Originalfiler";
            InvalidFiles = CustomerDataFolder + "\\Felaktiga filer";
            SendToDaltedor = CustomerDataFolder + "\\Skicka till DALTEDOR";
            ErrorFiles = CustomerDataFolder + "\\Felmeddelanden";
            
            // Runs last because it needs every path assigned above.
            CreateFoldersThatDoesNotExist();
        }

        /// <summary>
        /// Creates the customer folders, the folders under the base, and one subfolder for each
        /// status listed. Felmeddelande is not in the list because it maps to ErrorFiles, which is
        /// created above.
        /// </summary>
        private static void CreateFoldersThatDoesNotExist()
        {
            Utilities.CreateFolderIfDoesNotExist(CustomerDataFolder);
            Utilities.CreateFolderIfDoesNotExist(Download);
            Utilities.CreateFolderIfDoesNotExist(OriginalFiles);
            Utilities.CreateFolderIfDoesNotExist(SendToDaltedor);
            Utilities.CreateFolderIfDoesNotExist(ErrorFiles);
            Utilities.CreateFolderIfDoesNotExist(InvalidFiles);

            Utilities.CreateFolderIfDoesNotExist(Config);
            Utilities.CreateFolderIfDoesNotExist(Upgrade);
            Utilities.CreateFolderIfDoesNotExist(Log);
            Utilities.CreateFolderIfDoesNotExist(WorkingFolder);
            Utilities.CreateFolderIfDoesNotExist(TestFiler);
            Utilities.CreateFolderIfDoesNotExist(Validation);

            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.SendReady));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.SendUnprocessed));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.SendProcessing));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.SendUnvalidatedObjectDefinition));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.SendValidatingObjectDefinition));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.SendUnvalidatedSlutvalidering));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.SendValidatingSlutvalidering));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.Invalid));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.SendCompressable));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.SendCompressed));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.SendQueued));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.SendCurrently));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.SendCancelled));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.SendCompleted));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.ReceiveReady));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.Rejected));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.ReceiveQueued));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.ReceiveCurrently));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.ReceiveCancelled));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.ReceiveDecompressable));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.ReceiveCompleted));
            Utilities.CreateFolderIfDoesNotExist(FullFolder(Filstatus.UnopenedErrorMessages));
        }

        /// <summary>
        /// Returns the working subfolder for a status; for example, SendQueued gives
        /// WorkingFolder\SendQueued. Felmeddelande is the one exception and returns ErrorFiles in
        /// the customer area. Any status that is not listed maps to a shared Undefined subfolder,
        /// which Setup does not create.
        /// </summary>
        public static string FullFolder(Filstatus status)
        {
            if (status == Filstatus.Felmeddelande) return ErrorFiles;
            string subFolder;
            switch (status)
            {
                case Filstatus.SendReady:
                    subFolder = "SendReady";
                    break;
                case Filstatus.SendUnprocessed:
                    subFolder = "SendUnprocessed";
                    break;
                case Filstatus.SendProcessing:
                    subFolder = "SendProcessing";
                    break;
                case Filstatus.Invalid:
                    subFolder = "Invalid";
                    break;
                case Filstatus.SendUnvalidatedObjectDefinition:
                    // Several subfolder names are shortened and differ from the enum names, so
                    // files already on disk depend on these exact strings.
                    subFolder = "SendUnvalidatedObjDef";
                    break;
                case Filstatus.SendValidatingObjectDefinition:
                    subFolder = "SendValidatingObjDef";
                    break;
                case Filstatus.SendUnvalidatedSlutvalidering:
                    subFolder = "SendUnvalidatedSlut";
                    break;
                case Filstatus.SendValidatingSlutvalidering:
                    subFolder = "SendValidatingSlut";
                    break;
                case Filstatus.SendCompressable:
                    subFolder = "SendCompressable";
                    break;
                case Filstatus.SendCompressed:
                    subFolder = "SendCompressed";
                    break;
                case Filstatus.SendQueued:
                    subFolder = "SendQueued";
                    break;
                case Filstatus.SendCurrently:
                    subFolder = "SendCurrently";
                    break;
                case Filstatus.SendCancelled:
                    subFolder = "SendCancelled";
                    break;
                case Filstatus.SendCompleted:
                    subFolder = "SendCompleted";
                    break;
                case Filstatus.ReceiveReady:
                    subFolder = "ReceiveReady";
                    break;
                case Filstatus.Rejected:
                    subFolder = "Rejected";
                    break;
                case Filstatus.ReceiveQueued:
                    subFolder = "ReceiveQueued";
                    break;
                case Filstatus.ReceiveCurrently:
                    subFolder = "ReceiveCurrently";
                    break;
                case Filstatus.ReceiveCancelled:
                    subFolder = "ReceiveCancelled";
                    break;
                case Filstatus.ReceiveDecompressable:
                    subFolder = "ReceiveDecompressable";
                    break;
                case Filstatus.ReceiveCompleted:
                    subFolder = "ReceiveCompleted";
                    break;
                case Filstatus.UnopenedErrorMessages:
                    subFolder = "UnopenedErrorMessages";
                    break;
                default:
                    subFolder = "Undefined";
                    break;
            }
            return Path.Combine(WorkingFolder, subFolder);
        }
    }
}
