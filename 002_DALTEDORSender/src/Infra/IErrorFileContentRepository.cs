/*
 * Persists ErrorFileContent to a file addressed by its full path.
 */
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    public interface IErrorFileContentRepository
    {
        void SaveByFullPath(string filename, ErrorFileContent efc);
    }
}
