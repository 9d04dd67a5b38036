/*
 * Loads and saves a SimpleFileInfoList per Filstatus; updateLastUpdated on Save defaults to true.
 */
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    public interface ISimpleFileInfoListRepository
    {
        SimpleFileInfoList Load(Enums.Filstatus status);

        void Save(Enums.Filstatus status, SimpleFileInfoList listOfSimpleFileInfo, bool updateLastUpdated = true);
    }
}
