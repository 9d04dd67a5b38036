using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    /// <summary>
    /// An error message file, as XML at the full path given.
    /// </summary>
    public class ErrorFileContentRepository : AbstractXmlFileRepository<ErrorFileContent>, IErrorFileContentRepository
    {
        public void SaveByFullPath(string filename, ErrorFileContent efc)
        {
            SaveToFile(filename, efc);
        }

        public ErrorFileContent LoadByFullPath(string filename)
        {
            return LoadFromFile(filename);
        }
    }
}
