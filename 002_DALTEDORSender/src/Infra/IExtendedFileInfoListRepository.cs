/*
 * Loads the ExtendedFileInfo entries belonging to one Filstatus value.
 */
using System.Collections.Generic;
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    public interface IExtendedFileInfoListRepository
    {
        List<ExtendedFileInfo> Load(Enums.Filstatus status);
    }
}
