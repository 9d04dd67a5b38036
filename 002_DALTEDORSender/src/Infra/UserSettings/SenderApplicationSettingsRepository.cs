/*
 * Loads and saves application settings as XML in the config folder. Saving also replaces the
 * global copy.
 */
using System.IO;
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra.UserSettings
{
    public class SenderApplicationSettingsRepository : AbstractXmlFileRepository<SenderApplicationSettings>, ISenderApplicationSettingsRepository
    {
        private const string Filename = "SenderApplicationSettings.xml";

        public SenderApplicationSettings Load()
        {
            var senderApplicationSettings = new SenderApplicationSettings();
            try
            {
                var path = Path.Combine(DALTEDOR.Sender.Infra.Folders.Config, Filename);
                // Any failure here, including a missing file, is swallowed, and the defaults
                // created above are returned.
                senderApplicationSettings = LoadFromFile(path);
            }
            catch
            {
            }
            return senderApplicationSettings;
        }

        public void Save(SenderApplicationSettings senderApplicationSettings)
        {
            SaveToFile(Path.Combine(DALTEDOR.Sender.Infra.Folders.Config, Filename), senderApplicationSettings);
            // This is set only after the write returns, so a write that throws leaves the global
            // unchanged.
            Globals.senderApplicationSettings = senderApplicationSettings;
        }
    }
}
