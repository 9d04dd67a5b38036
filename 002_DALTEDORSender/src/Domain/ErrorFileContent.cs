/*
 * Holds the error messages collected for one file and formats them as CRLF-separated text: the
 * resolved original file name, then for each row a dashed separator, an optional timestamp, a
 * blank line and the message.
 */
using System.Collections.Generic;

namespace DALTEDOR.Sender.Domain
{
    public class ErrorFileContentRow
    {
        public string ErrorMessageToUser;
        public string Timestamp;
    }

    public class ErrorFileContent
    {
        public string FileName;
        public List<ErrorFileContentRow> ErrorFileContentRows;

        public override string ToString()
        {
            string sb = "";

            sb += "Filnamn: " + Utilities.ResolveOriginalFilename(FileName);
            sb += "\r\n";
            for (int i = 0; i < ErrorFileContentRows.Count; i++)
            {
                sb += "---------";
                sb += "\r\n";
                // Only timestamps of at least 19 characters are printed, cut to their first 19;
                // shorter ones drop the Tidpunkt line entirely.
                if (ErrorFileContentRows[i].Timestamp.Length >= 19)
                {
                    sb += "Tidpunkt: " + ErrorFileContentRows[i].Timestamp.Substring(0, 19);
                    sb += "\r\n";
                }
                sb += "\r\n";
                sb += "Felmeddelande: " + ErrorFileContentRows[i].ErrorMessageToUser;
                sb += "\r\n";
            }
            return sb;
        }
    }
}
