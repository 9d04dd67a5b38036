using System.IO;
using System.IO.Compression;
using System.Linq;
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    /// <summary>
    /// The send pipeline's compression step: each file in SendCompressable is gzipped into
    /// SendCompressed as name + ".gz", and the uncompressed file is removed.
    /// </summary>
    public class FileCompressorAndDecompressor : IFileCompressorAndDecompressor
    {
        public bool IsThereSomethingToProcess()
        {
            return Utilities.AnyFileInFolder(Enums.Filstatus.SendCompressable);
        }

        public void ProcessNextFile()
        {
            var file = Directory.GetFiles(Folders.FullFolder(Enums.Filstatus.SendCompressable)).OrderBy(path => path).FirstOrDefault();
            if (file == null)
            {
                return;
            }
            var compressed = Path.Combine(Folders.FullFolder(Enums.Filstatus.SendCompressed), Path.GetFileName(file) + ".gz");
            using (var source = File.OpenRead(file))
            using (var target = File.Create(compressed))
            using (var gzip = new GZipStream(target, CompressionMode.Compress))
            {
                source.CopyTo(gzip);
            }
            File.Delete(file);
        }
    }
}
