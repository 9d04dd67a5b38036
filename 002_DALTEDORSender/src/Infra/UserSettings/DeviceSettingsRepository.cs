/*
 * Loads and saves device settings as an XML file in the config folder. Saving also replaces the
 * global copy.
 */
using System.IO;
using DALTEDOR.Sender.Domain;
using DALTEDOR.Sender.Domain.UserSettings;

namespace DALTEDOR.Sender.Infra.UserSettings
{
    public class DeviceSettingsRepository : AbstractXmlFileRepository<DeviceSettings>, IDeviceSettingsRepository
    {
        private string FileName { get; } = "DeviceSettings.xml";

        public DeviceSettings Load()
        {
            try
            {
                var path = Path.Combine(DALTEDOR.Sender.Infra.Folders.Config, FileName);
                
                // A missing file, or any failure while reading, gives fresh default settings
                // instead of an exception.
                return new FileInfo(path).Exists ? LoadFromFile(path) : new DeviceSettings();
            }
            catch
            {
                return new DeviceSettings();
            }
        }

        public void Save(DeviceSettings settings)
        {
            SaveToFile(Path.Combine(Folders.Config, FileName), settings);
            // If the write throws, this line is not reached and the global keeps its old value.
            Globals.deviceSettings = settings;
        }
    }
}
