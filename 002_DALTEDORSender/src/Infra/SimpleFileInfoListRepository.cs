/*
 * Stores a list of file records for each status as one XML file inside that status's working
 * folder, so each status folder carries its own history file.
 */
using System;
using System.IO;
using DALTEDOR.Sender.Domain;
using static DALTEDOR.Sender.Domain.Enums;

namespace DALTEDOR.Sender.Infra
{
    public class SimpleFileInfoListRepository : AbstractXmlFileRepository<SimpleFileInfoList>, ISimpleFileInfoListRepository
    {
        private const string filename = "ListOfSimpleFileInfo.xml";

        public SimpleFileInfoList Load(Filstatus status)
        {
            string fullFileName = Path.Combine(Folders.FullFolder(status), filename);
            // A missing file gives a new empty list, so callers can append to it without checking
            // for null.
            if (File.Exists(fullFileName))
            {
                return LoadFromFile(fullFileName);
            }
            else
            {
                return new SimpleFileInfoList();
            }
        }

        /// <summary>
        /// A null list is ignored without error. Otherwise LastUpdated is stamped with local time
        /// by default, and the whole list is written over the old file.
        /// </summary>
        public void Save(Filstatus status, SimpleFileInfoList listOfSimpleFileInfo, bool updateLastUpdated = true)
        {
            if (listOfSimpleFileInfo != null)
            {
                if (updateLastUpdated) listOfSimpleFileInfo.LastUpdated = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                string fullFileName = Path.Combine(Folders.FullFolder(status), filename);
                SaveToFile(fullFileName, listOfSimpleFileInfo);
            }
        }
    }
}
