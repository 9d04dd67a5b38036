/*
 * Holds the persisted list of file entries for one status and keeps the stored copy in step with
 * it. Every change, whether adding, removing or replacing the list, goes through Save. Save writes
 * the list through the repository, then raises OnContentChanged with the manager's status. Load
 * reads the list back; if reading fails, it keeps a copy of the old list file and starts over with
 * an empty list.
 */
using System;
using DALTEDOR.Sender.Infra;
using System.IO;

namespace DALTEDOR.Sender.Domain
{
    public class SimpleFileInfoManager
    {
        private Enums.Filstatus _filstatus;

        public Enums.Filstatus Filstatus => _filstatus;

        private SimpleFileInfoList _listOfSimpleFileInfo = new SimpleFileInfoList();
        public SimpleFileInfoList listOfSimpleFileInfo => _listOfSimpleFileInfo;


        public ISimpleFileInfoListRepository listOfSimpleFileRepository = new SimpleFileInfoListRepository();

        public SimpleFileInfoManager(Enums.Filstatus filstatus)
        {
            _filstatus = filstatus;
        }

        public int Count => _listOfSimpleFileInfo.listOfSimpleFileInfo.Count;

        /// <summary>
        /// The passed list becomes the manager's list itself rather than a copy, so later edits by
        /// the caller change what the manager holds.
        /// </summary>
        public void UpdateWithNewListOfSimpleFileInfo(SimpleFileInfoList lofsi, bool updateLastUpdated = true)
        {
            _listOfSimpleFileInfo = lofsi;
            Save(updateLastUpdated);
        }

        public SimpleFileInfo ItemAt(int index)
        {
            return _listOfSimpleFileInfo.listOfSimpleFileInfo[index];
        }

        public void AddItemOrFile(SimpleFileInfo sfi, bool updateLastUpdated = true)
        {
            // The entry is stamped with this manager's status before it is stored, which makes
            // NumberOfOccurences count it.
            sfi.Status = _filstatus;
            _listOfSimpleFileInfo.listOfSimpleFileInfo.Add(sfi);
            Save(updateLastUpdated);
        }

        public void RemoveItemOrFile(SimpleFileInfo sfi, bool updateLastUpdated = true)
        {
            // List.Remove matches by reference here, since SimpleFileInfo defines no equality of
            // its own, and removes at most the first match.
            _listOfSimpleFileInfo.listOfSimpleFileInfo.Remove(sfi);
            Save(updateLastUpdated);
        }

        public void RemoveItemOrFileByName(string filename, bool updateLastUpdated = true)
        {
            // Walking backwards keeps RemoveAt from shifting entries the loop has not reached yet.
            // Every entry whose name matches ignoring case is removed, and Save runs even when
            // nothing was removed.
            for (int i = _listOfSimpleFileInfo.listOfSimpleFileInfo.Count - 1; i >= 0; i--)
            {
                if (_listOfSimpleFileInfo.listOfSimpleFileInfo[i].Filename.ToLower() == filename.ToLower())
                {
                    _listOfSimpleFileInfo.listOfSimpleFileInfo.RemoveAt(i);
                }
            }
            Save(updateLastUpdated);
        }

        public void Load()
        {
            try
            {
                _listOfSimpleFileInfo = listOfSimpleFileRepository.Load(_filstatus);
            }
            catch (Exception)
            {
                // A list that cannot be read is copied aside under a new GUID-based name in the
                // same folder, so its contents survive when the empty list is saved over the old
                // file.
                var OldFilepath = System.IO.Path.Combine(Folders.FullFolder(_filstatus), "ListOfSimpleFileInfo.xml");
                var username = "oldSimpleFileInfo" + Guid.NewGuid().ToString() + ".xml";
                var Newfilepath = System.IO.Path.Combine(Folders.FullFolder(_filstatus), username);

                if (System.IO.File.Exists(OldFilepath))
                {
                    System.IO.File.Copy(OldFilepath, Newfilepath, true);
                }

                var newList = new SimpleFileInfoList();
                _listOfSimpleFileInfo = newList;
                listOfSimpleFileRepository.Save(_filstatus, newList, true);

            }
        }

        public delegate void EventHandlerForOnContentChangedDelegate(Enums.Filstatus filstatus);
        public EventHandlerForOnContentChangedDelegate OnContentChanged;



        public void Save(bool updateLastUpdated)
        {
            listOfSimpleFileRepository.Save(_filstatus, _listOfSimpleFileInfo, updateLastUpdated);
            if (OnContentChanged != null)
            {
                OnContentChanged(_filstatus);
            }
        }

        public bool CheckForNewItems(SimpleFileInfoList listNew)
        {
            if (listNew == null)
            {
                return false;
            }

            // A new list with more entries always counts as new. Otherwise each new entry must
            // match an old one on exact Filename and Date. Example: old {a,1},{b,2} and new
            // {a,1},{b,3} gives true, because b with date 3 has no match.
            if (listNew.listOfSimpleFileInfo.Count > _listOfSimpleFileInfo.listOfSimpleFileInfo.Count)
            {
                return true;
            }

            for (int i = 0; i < listNew.listOfSimpleFileInfo.Count; i++)
            {
                var found = false;
                var newFile = listNew.listOfSimpleFileInfo[i];

                for (int a = 0; a < _listOfSimpleFileInfo.listOfSimpleFileInfo.Count; a++)
                {
                    var oldFile = _listOfSimpleFileInfo.listOfSimpleFileInfo[a];
                    if (newFile.Filename == oldFile.Filename && newFile.Date == oldFile.Date)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    return true;
                }
            }
            return false;
        }

        public int NumberOfOccurences(string filename)
        {
            var filecount = 0;

            foreach(var file in _listOfSimpleFileInfo.listOfSimpleFileInfo)
            {
                // Entries that came in through UpdateWithNewListOfSimpleFileInfo or Load can carry
                // another status; only those with this manager's status are counted.
                if (file.Filename == filename && file.Status == _filstatus)
                    filecount += 1;
            }
            return filecount;
        }
    }
}
