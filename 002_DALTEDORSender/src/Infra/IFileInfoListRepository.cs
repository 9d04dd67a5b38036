/*
 * Loads a list of FileInfo entries for a given full folder name.
 */
using System.Collections.Generic;
using System.IO;

namespace DALTEDOR.Sender.Infra
{
    public interface IFileInfoListRepository
    {
        List<FileInfo> LoadList(string fullFolderName);
    }
}
