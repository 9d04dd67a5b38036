/*
 * Classifies a file size against warning and error limits for the pri and hpr extensions, and
 * keeps display texts for those limits.
 */
namespace DALTEDOR.Sender.Domain
{
    public class FilstorleksValiderare
    {
        public FilstorleksStatus Status;
        public string ExtensionAsText="";
        public string LimitWarningAsText="";
        public string LimitErrorAsText="";
        public enum FilstorleksStatus { FileSizeOK, FileSizeAlmostTooLarge, FileSizeTooLarge };
        private long limitWarning;
        private long limitError;


        public FilstorleksValiderare(string extensionInLowercase, long sizeInBytes)
        {
            // The comparison is case-sensitive: any extension other than exactly "pri" or "hpr" is
            // FileSizeOK, and its texts stay empty.
            if ((extensionInLowercase != "pri") && (extensionInLowercase != "hpr"))
            {
                Status = FilstorleksStatus.FileSizeOK;
                return;
            }

            if (extensionInLowercase == "pri")
            {
                ExtensionAsText = "PRI";
                // The limits are binary megabytes: 4 MB is 4,194,304 bytes and 6 MB is 6,291,456
                // bytes.
                limitWarning = 4 * 1024 * 1024;
                limitError = 6 * 1024 * 1024;
                LimitWarningAsText = "4 MB";
                LimitErrorAsText = "6 MB";
            }
            else if (extensionInLowercase == "hpr")
            {
                ExtensionAsText = "HPR";
                limitWarning = 60 * 1024 * 1024;
                limitError = 100 * 1024 * 1024;
                LimitWarningAsText = "60 MB";
                LimitErrorAsText = "100 MB";
            }

            // The limits are inclusive: a pri file of 5,000,000 bytes is at or above 4,194,304 but
            // below 6,291,456, so it is FileSizeAlmostTooLarge.
            if (sizeInBytes >= limitError)
            {
                Status = FilstorleksStatus.FileSizeTooLarge;
                return;
            }
            else if (sizeInBytes >= limitWarning)
            {
                Status = FilstorleksStatus.FileSizeAlmostTooLarge;
                return;
            }
            else
            {
                Status = FilstorleksStatus.FileSizeOK;
                return;
            }
        }
    }
}
