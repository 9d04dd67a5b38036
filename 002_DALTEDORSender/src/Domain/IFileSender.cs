/*
 * Declares a polled file-sending worker: it checks for pending work, processes the next file
 * asynchronously and raises success or failure events that carry an ExtendedFileInfo.
 */
using System.Threading.Tasks;

namespace DALTEDOR.Sender.Domain
{
    public interface IFileSender
    {
        bool IsThereSomethingProcess();

        Task ProcessNextFile();

        event EventHandlerDelegateFileSender OnFileSentOk;

        event EventHandlerDelegateFileSender OnFileNotSentOk;
    }

    public delegate void EventHandlerDelegateFileSender(ExtendedFileInfo ext);
}
