/*
 * Loads and saves the DeviceSettings object as a whole.
 */
using DALTEDOR.Sender.Domain.UserSettings;

namespace DALTEDOR.Sender.Infra.UserSettings
{
    public interface IDeviceSettingsRepository
    {
        DeviceSettings Load();
        void Save(DeviceSettings settings);
    }


}
