/*
 * Marks one file as failed with a message and a header. All three strings are set only by the
 * constructor and stored unchecked.
 */
namespace Sender.Contracts.Commands
{
    public class SetFileFailedCommand
    {
        public string FileName { get; }
        public string Message { get; }
        public string Header { get; }

        public SetFileFailedCommand(string fileName, string message, string header)
        {
            FileName = fileName;
            Message = message;
            Header = header;
        }
    }
}
