/*
 * Keeps one validation result per filename as a file with the ".val" extension in the validation
 * folder, reading and writing it through the inherited file helpers.
 */
using DALTEDOR.Sender.Domain;
using System.IO;

namespace DALTEDOR.Sender.Infra
{
    public class AonumValidationResultRepository : AbstractXmlFileRepository<AonumValidationResult>, IAonumValidationResultRepository
    {
        private string Extension = ".val";

        private string _Path(string filename)
        {
            return Path.Combine(Folders.Validation, filename + Extension);
        }

        public AonumValidationResult LoadByFilename(string filename)
        {
            var path = _Path(filename);
            if (File.Exists(path))
            {
                return LoadFromFile(path);
            }

            // A missing file gives null rather than an exception, so callers must check for null
            // before using the result.
            return null;
        }

        public void SaveByFilename(string filename, AonumValidationResult result)
        {
            SaveToFile(_Path(filename), result);
        }

        public void DeleteByFilename(string filename)
        {
            FileMover.DeleteFileIfItExists(_Path(filename));
        }
    }
}
