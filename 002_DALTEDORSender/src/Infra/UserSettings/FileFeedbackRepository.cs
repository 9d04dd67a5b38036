/*
 * Keeps a list of file feedback entries in an XML file in the working folder, capped at 100
 * entries. Save merges new entries into the stored ones, drops the oldest beyond the cap and
 * rewrites the file newest first. MarkAsRead and Delete reload the whole list, change it and write
 * it back the same way. All reads go through All, which falls back to an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DALTEDOR.Sender.Domain.UserSettings;

namespace DALTEDOR.Sender.Infra.UserSettings
{
    public class FileFeedbackRepository : AbstractXmlFileRepository<List<FileFeedback>>, IFileFeedbackRepository
    {
        private string _Path
        {
            get
            {
                return Path.Combine(Folders.WorkingFolder, FileName);
            }
        }

        private string FileName { get; } = "FileFeedback.xml";
        private int Max = 100;

        private List<FileFeedback> Default => Enumerable.Empty<FileFeedback>().ToList();

        public List<FileFeedback> Load()
        {
            try
            {
                return All();
            }
            catch
            {
                return Default;
            }
        }
        
        public void Save(string fileName, List<FileFeedback> entities)
        {
            // A missing file is created empty first. An existing empty file is treated as holding
            // no entries and is not read.
            var file = new FileInfo(_Path ?? "");
            var loaded = new List<FileFeedback>();
            if (!file.Exists)
            {
                file.Create().Dispose();
            }
            else
            {
                if (file.Length != 0)
                {
                    loaded = All();
                }
            }
            loaded.AddRange(entities);

            // Truncate existing file to "max" entries
            if (loaded.Count > Max)
            {
                // For example, 95 stored plus 10 new gives 105, so the 5 with the oldest Saved are
                // picked by Id and removed. Because removal is by Id, any other entry sharing one
                // of those Ids is removed as well.
                var toRemove = loaded.OrderBy(fileFeedback => fileFeedback.Saved).Take(loaded.Count() - Max).Select(fileFeedback => fileFeedback.Id).ToList();
                loaded.RemoveAll(fileFeedback => toRemove.Contains(fileFeedback.Id));
            }

            SaveToFile(_Path, loaded.OrderByDescending(e => e.Saved).ToList());
        }

        private List<FileFeedback> All()
        {
            if (new FileInfo(_Path ?? "").Exists)
            {
                try
                {
                    return LoadFromFile(_Path);
                }
                catch (Exception e) when
                    (e is FileNotFoundException || e is InvalidOperationException)
                {
                    // A file that fails to load with either of these exceptions is overwritten
                    // with an empty list, so its entries are lost and later loads start from
                    // nothing.
                    SaveToFile(_Path, Default);
                }
            }

            return Default;
        }

        public int Unopened () {
            return All().Count(x => x.Opened == false);
        }

        public FileFeedback MarkAsRead(string tag)
        {
            var loaded = All();
            // A tag that is not a GUID throws here, and nothing catches it on this path.
            var id = new System.Guid(tag);
            var feedback = loaded.FirstOrDefault(e => e.Id == id);
            
            if (feedback == null)
            {
                return null;
            }
            else if (feedback.Opened)
            {
                return feedback;
            }
            // Remove and Add move the entry to the end of the list. The order does not matter,
            // because the list is re-sorted by Saved before it is written.
            loaded.Remove(feedback);
            feedback.Opened = true;
            loaded.Add(feedback);
            SaveToFile(_Path, loaded.OrderByDescending(e => e.Saved).ToList());

            return feedback;
        }

        public void Delete (string [] tags)
        {
            var loaded = All();

            foreach (var idString in tags)
            {
                // Every tag must parse as a GUID, or the whole delete throws before anything is
                // written. Ids that are not found are skipped.
                var id = new System.Guid(idString);
                var feedback = loaded.FirstOrDefault(e => e.Id == id);

                if (feedback != null)
                {
                    loaded.Remove(feedback);
                }
            }

            SaveToFile(_Path, loaded.OrderByDescending(e => e.Saved).ToList());
            return;
        }
    }
}
