/*
 * Lists every file of a Filstatus folder as an ExtendedFileInfo tagged with that status; a folder
 * that does not exist gives an empty list instead of an exception.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    /// <summary>
    /// The files of one status's folder.
    /// </summary>
    public class ExtendedFileInfoListRepository : IExtendedFileInfoListRepository
    {
        public List<ExtendedFileInfo> Load(Enums.Filstatus status)
        {
            var folder = Folders.FullFolder(status);
            if (!Directory.Exists(folder))
            {
                return new List<ExtendedFileInfo>();
            }
            return Directory.GetFiles(folder).Select(path => new ExtendedFileInfo(path) { Status = status }).ToList();
        }
    }
}
