/*
 * Loads interval settings from an XML file in the config folder and saves them there, updating the
 * global copy on each save. When the file is missing or cannot be read, defaults are created,
 * logged, written to the file and returned, which also sets the global.
 */
using System;
using System.IO;
using DALTEDOR.Sender.Domain;
using DALTEDOR.Sender.Domain.UserSettings;

namespace DALTEDOR.Sender.Infra.UserSettings
{
    public class IntervalSettingsRepository : AbstractXmlFileRepository<IntervalSettings>, IIntervalSettingsRepository
    {
        private readonly string filename = "IntervalSettings.xml";

        public IntervalSettings Load()
        {
            try
            {
                var path = Path.Combine(DALTEDOR.Sender.Infra.Folders.Config, filename);
                return LoadFromFile(path);
            }
            catch (Exception e) when
                (e is FileNotFoundException || e is InvalidOperationException)
            {
                // Only these two exception types land here. Any other exception from loading
                // reaches the caller.
                var defaultSettings = new IntervalSettings();
                Globals.traceLogger.Info($"Skapar ny xml-fil: {filename}");
                Save(defaultSettings);
                return defaultSettings;
            }
        }

        public void Save(IntervalSettings intervalSettings)
        {
            var path = Path.Combine(DALTEDOR.Sender.Infra.Folders.Config, filename);
            SaveToFile(path, intervalSettings);
            Globals.intervalSettings = intervalSettings;
        }
    }
}
