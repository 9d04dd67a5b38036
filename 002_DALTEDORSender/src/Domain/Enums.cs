/*
 * Groups the enumerations shared by the domain code inside one Enums class, so they are written as
 * Enums.Name. Members with explicit numbers keep those numbers however they are ordered, and
 * members without them get 0, 1, 2 in declaration order. The number is what an int cast gives, so
 * changing one changes what any stored or compared numeric value means.
 */
namespace DALTEDOR.Sender.Domain
{
    public class Enums
    {
        /// <summary>
        /// No explicit numbers, so Svar is 0, IngetSvar 1 and Error 2.
        /// </summary>
        public enum WebbserviceReturnStatus
        {
            Svar,
            IngetSvar,
            Error
        }

        /// <summary>
        /// Values run from 1 to 17 with no gaps, and 1 to 15 line up with the numbered labels that
        /// SenderInstellningar.Get2990VariablesForLog writes, for example ValtAggregatA = 6 beside
        /// " 6 Aggregat A". 16 and 17 have no entry there.
        /// </summary>
        public enum ExtensionVariables
        {
            Gpxnr = 1,
            Anvendarnamn = 2,
            FileGuid = 3,
            MaskintillverkareUnused = 4,
            StyrsystemUnused = 5,
            ValtAggregatA = 6,
            ValtAggregatB = 7,
            Operativsystem = 8,
            SenderBinaryVersion = 9,
            Missing = 10,
            Universal = 11,				//Tidigare Universell
            ValtAggregat = 12,
            Filename = 13,
            EpostForUppdragsgivare = 14,
            SenderXc = 15,
            DotNetFrameworkVersion = 16,
            InstalledHotfixes = 17
        }

        /// <summary>
        /// Numbers fall into ranges: 1 to 14 for sending, 15 to 21 for receiving, 22 and 23 for
        /// error files, and 0 for a status that was never set. Invalid (4) and Rejected (16) sit
        /// inside the send and receive ranges.
        /// </summary>
        public enum Filstatus
        {
            Undefined = 0,

            // Send
            SendReady = 1,
            SendUnprocessed = 2,
            SendProcessing = 3,
            Invalid = 4,
            SendUnvalidatedObjectDefinition = 5,
            SendValidatingObjectDefinition = 6,
            SendUnvalidatedSlutvalidering = 7,
            SendValidatingSlutvalidering = 8,
            SendCompressable = 9,
            SendCompressed = 10,
            SendQueued = 11,
            SendCurrently = 12,

            // Send either completed or cancelled
            SendCancelled = 13,
            SendCompleted = 14,

            // Receive
            ReceiveReady = 15,
            Rejected = 16,
            ReceiveQueued = 17,
            ReceiveCurrently = 18,

            // Receive either completed or cancelled
            ReceiveCancelled = 19,
            ReceiveDecompressable = 20,

            ReceiveCompleted = 21,

            // Error-file received (always added to receive queue)
            Felmeddelande = 22,

            UnopenedErrorMessages = 23
        }

        public enum IconStatusA
        {           
            Error = 0,
            OK = 1
        }

        public enum IconStatusB
        {
            Transfering = 0,
            NotTransfering = 1,
            EverythingOK = 2,
            EverythingNotOK = 3
        }

        public enum IconStatusC
        {
            FilesToDownload = 0,
            NoFilesToDownload = 1
        }

        public enum Kommunikationsriktning
        {
            Skicka,
            Hamta,
            Ingen
        }

        /// <summary>
        /// No member has the value 3, so the numbers jump from FileNotValid = 2 to FileCorrupt = 4.
        /// </summary>
        public enum NotificationType
        {
            FilesToSend = 0,
            FileReceived = 1,
            FileNotValid = 2,
            FileCorrupt = 4,
            LogonFailed = 5,
            FileAlmostTooLarge = 6,
            FileTooLargeAutomatic = 7,
            FileTooLargeManual = 8,
            Felmeddelande = 9,
            StamkoordinatSaknas = 10,
            AvleggskoordinatSaknas = 11,
            Feedback = 12
        }

        /// <summary>
        /// No member has the value 2, so a code of 2 cast to this enum matches no name.
        /// </summary>
        public enum SFtpReturnCodes
        {
            Success = 0, Fail = 1, FileNotOnServer = 3
        }

        /// <summary>
        /// Ingen is the standard a Filtyp gets in ValbaraStanfordFilpar.Add when its extension is
        /// empty, and it is what ResolveStandardFromExtension returns when nothing matches.
        /// </summary>
        public enum Standards
        {
            StanForDClassic,
            StanForD2010,
            Ingen
        }
    }
}
