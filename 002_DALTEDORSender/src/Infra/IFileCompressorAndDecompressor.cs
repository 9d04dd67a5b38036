/*
 * Polling contract: check whether work is pending, then process the next file.
 */
namespace DALTEDOR.Sender.Infra
{
    public interface IFileCompressorAndDecompressor
    {
        bool IsThereSomethingToProcess();

        void ProcessNextFile();
    }
}
