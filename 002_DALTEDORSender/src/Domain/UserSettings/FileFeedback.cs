/*
 * Serializable record of one feedback message for a file, with a code, header, message, save time
 * and an Opened flag.
 */
using System;

namespace DALTEDOR.Sender.Domain.UserSettings
{
    [Serializable]
    public class FileFeedback
    {
        public Guid Id { get; set; }
        public string FileName { get; set; }
        public DateTime Saved { get; set; }
        public bool Opened { get; set; }
        public int Code { get; set; }
        public string Message { get; set; }
        public string Header { get; set; }

        /// <summary>
        /// New entries start unopened and get a fresh Guid as Id.
        /// </summary>
        public FileFeedback(string fileName, int code, string message, DateTime saved, string header)
        {
            FileName = fileName;
            Code = code;
            Saved = saved;
            Message = message;
            Opened = false;
            Id = Guid.NewGuid();
            Header = header;
        }

        public FileFeedback()
        {
        }

        /// <summary>
        /// Builds CRLF-separated text. It contains the original file name from
        /// Utilities.ResolveOriginalFilename, the code with ", header" when a header exists, the
        /// time to the minute and the message.
        /// </summary>
        public override string ToString()
        {
            string retVal = $"";

            retVal += "Filnamn: " + Utilities.ResolveOriginalFilename(FileName) + "\r\n";
            retVal += "---------" + "\r\n";
            retVal += "Kod: " + Code.ToString() + 
                (!string.IsNullOrEmpty(Header) ? ", " + Header : string.Empty) + "\r\n";
            retVal += "\r\n";
            retVal += "Tidpunkt: " + Saved.ToString("yyyy-MM-dd HH:mm") + "\r\n";
            retVal += "\r\n";
            retVal += "Återkopplingsmeddelande: " + Message + "\r\n";

            return retVal;
        }
    }
}
