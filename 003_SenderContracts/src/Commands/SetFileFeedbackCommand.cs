/*
 * Bundles feedback for one file: a file name plus a list of items. Each item holds a message, a
 * header and an integer code, and every value is set only through constructors.
 */
using System.Collections.Generic;

namespace Sender.Contracts.Commands
{
    public class SetFileFeedbackCommand
    {
        public string FileName { get; }
        public List<FileFeedback> FileFeedback { get; }

        public SetFileFeedbackCommand(string fileName, List<FileFeedback> fileFeedback)
        {
            FileName = fileName;
            // The list is stored by reference, so items the caller adds afterward become part of
            // this command's feedback.
            FileFeedback = fileFeedback;
        }
    }

    public class FileFeedback
    {
        public FileFeedback(string message, string header, int code)
        {
            Message = message;
            Header = header;
            Code = code;
        }

        public string Message { get; }
        public string Header { get; }
        public int Code { get; }
    }
}
