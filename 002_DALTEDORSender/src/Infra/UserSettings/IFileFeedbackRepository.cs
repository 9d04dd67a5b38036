/*
 * Stores FileFeedback entries per file name. It also deletes entries by tags, marks one entry as
 * read and counts unopened entries.
 */
using System.Collections.Generic;
using DALTEDOR.Sender.Domain.UserSettings;

namespace DALTEDOR.Sender.Infra.UserSettings
{
    public interface IFileFeedbackRepository
    {
        List<FileFeedback> Load();
        void Save(string fileName, List<FileFeedback> fileFeedback);
        void Delete(string[] tags);
        FileFeedback MarkAsRead(string tag);
        int Unopened();
    }
}
