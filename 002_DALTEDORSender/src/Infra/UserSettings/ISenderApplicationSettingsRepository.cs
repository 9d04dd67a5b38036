/*
 * Loads and saves the SenderApplicationSettings object as a whole.
 */
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra.UserSettings
{
    public interface ISenderApplicationSettingsRepository
    {
        SenderApplicationSettings Load();

        void Save(SenderApplicationSettings senderApplicationSettings);
    }
}
