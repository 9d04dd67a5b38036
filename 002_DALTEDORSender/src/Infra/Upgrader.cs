/*
 * Asks a web service whether a newer program binary or newer configuration files exist for this
 * device, and applies what it finds. A binary update downloads an installer into the Upgrade
 * folder, starts it and ends the process; the install is forced once its ForceDate has passed and
 * is otherwise offered to the user. A config update writes each listed file into Config and
 * reloads the matching global setting. The new config version is saved only when every file maps
 * to a known setting. Every file name from the service passes through GetPathInFolder before
 * anything is written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Selnera.Produktion.SenderFrontendApi.Contracts.Models.Models;
using static DALTEDOR.Sender.Domain.Enums;
using System.Linq;
using DALTEDOR.Sender.Domain;
using System.Diagnostics;
using System.Windows.Forms;

namespace DALTEDOR.Sender.Infra
{
    public static class Upgrader
    {
        /// <summary>
        /// Lower-case names that Load compares against the lowered names of downloaded files, so
        /// they must stay lower case to match.
        /// </summary>
        public static readonly string SenderAggregatLista = "senderaggregatlista.xml";
        public static readonly string SenderUppdragsgivareLista = "senderuppdragsgivarelista.xml";
        public static readonly string SenderStyrsystemLista = "senderstyrsystemlista.xml";
        public static readonly string SenderMaskintillverkareLista = "sendermaskintillverkarelista.xml";
        public static readonly string SenderIntervalSettings = "intervalsettings.xml";

        /// <summary>
        /// Kontrollera om nya uppdateringar finns.
        /// Returnerar true om någon uppdatering finns.
        /// </summary>
        public static bool CheckDeviceUpdate(string deviceId, string senderBinaryVersion, string senderConfigVersion)
        {
            WebserviceHelperPF helper = new WebserviceHelperPF();
            DeviceUpdate deviceUpdate = helper.CheckDeviceUpdate(deviceId, senderBinaryVersion, senderConfigVersion);
            if (deviceUpdate == null)
            {
                return false;
            }
            // True whenever the service reports either kind of update, even if the user declines
            // or a config file name is not recognised.
            bool _hasUpdate = false;
            if (deviceUpdate.DeviceBinaryUpdate != null)
            {
                _hasUpdate = true;
                string displayVersion = VersionHelper.GetVersionDisplayName(deviceUpdate.DeviceBinaryUpdate.Version);

                // ForceDate is compared with the current UTC time; when it is null or still in the
                // future, the user is asked instead.
                if (deviceUpdate.DeviceBinaryUpdate.ForceDate != null && DateTime.UtcNow >= deviceUpdate.DeviceBinaryUpdate.ForceDate)
                {
                    DialogResult result = MessageBox.Show("Det finns en ny programvaruuppdatering av Sender XC till " + displayVersion + " (" + deviceUpdate.DeviceBinaryUpdate.Version + ") som behöver installeras. Uppdatering kommer nu påbörjas och Sender XC kommer stängas av.", "Uppdatering av programvara", MessageBoxButtons.OK);
                    if (result == DialogResult.OK || result == DialogResult.Abort)
                    {
                        // PatchBinary ends the process, so once it succeeds the config check below
                        // is never reached.
                        PatchBinary(deviceUpdate.DeviceBinaryUpdate.SasUrlUpdateInstaller, deviceUpdate.DeviceBinaryUpdate.Version);
                    }
                }
                else if (MessageBox.Show("Det finns en ny programvaruuppdatering av Sender XC till " + displayVersion + " (" + deviceUpdate.DeviceBinaryUpdate.Version + ") som behöver installeras. Vill du installera nu? Sender XC kommer stängas av.",
                    "Uppdatering av programvara", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    PatchBinary(deviceUpdate.DeviceBinaryUpdate.SasUrlUpdateInstaller, deviceUpdate.DeviceBinaryUpdate.Version);
                }
                
            }
            if (deviceUpdate.DeviceConfigUpdate != null)
            {
                _hasUpdate = true;
                List<bool> isDownloaded = new List<bool>();
                foreach (var config in deviceUpdate.DeviceConfigUpdate.SasUrlDictionary)
                {
                    // The first letter of the service key is capitalised to form the file name;
                    // for example, the key senderstyrsystemlista.xml becomes
                    // Senderstyrsystemlista.xml, and Load lowers it again for matching. An empty
                    // key throws here.
                    string fileName = config.Key.Substring(0, 1).ToUpper() + config.Key.Substring(1);
                    string configPath = GetPathInFolder(Folders.Config, fileName);
                    byte[] bytes = SasUrlHelper.GetBytes(config.Value);
                    // Each file is written before it is loaded, so the globals pick up the new
                    // contents. A download that throws leaves the files already written in the
                    // loop replaced.
                    File.WriteAllBytes(configPath, bytes);
                    isDownloaded.Add(Load(fileName));
                }
                // Any() is needed because All on an empty list returns true; a single unrecognised
                // name leaves the stored config version unchanged.
                if (isDownloaded.Any() && isDownloaded.All(x => x))
                {
                    Globals.deviceSettings.ConfigVersion = deviceUpdate.DeviceConfigUpdate.Version;
                    Globals.deviceSettingsRepository.Save(Globals.deviceSettings);
                }
                // Set even when the version was not saved.
                Globals.ConfigUpdated = true;
            }
            return _hasUpdate;
        }

        /// <summary>
        /// Writes the installer into Upgrade under the name supplied by the service, starts it, and
        /// exits with code 0 without returning. A failure before Process.Start propagates to the
        /// caller.
        /// </summary>
        private static void PatchBinary(KeyValuePair<string, string> sasUrlUpdateInstaller, string version)
        {
            Globals.traceLogger.Info("Trying to install binaries for Sender version " + version);
            var filePath = GetPathInFolder(Folders.Upgrade, sasUrlUpdateInstaller.Key);
            byte[] bytes = SasUrlHelper.GetBytes(sasUrlUpdateInstaller.Value);
            File.WriteAllBytes(filePath, bytes);
            Process.Start(filePath);
            Environment.Exit(0);
        }

        /// <summary>
        /// Resolves the folder and the name to absolute paths and throws unless the result lies
        /// strictly inside the folder; for example, a name such as ..\x.exe resolves to the parent
        /// folder and is rejected. The separator appended to the base stops a sibling folder such
        /// as ConfigOld from passing the prefix test.
        /// </summary>
        private static string GetPathInFolder(string folder, string fileName)
        {
            string baseFull = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(folder, fileName));
            if (!fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("Update file name points outside the target folder: " + fileName);
            }
            return fullPath;
        }

        /// <summary>
        /// Reloads the global that matches the lowered file name and returns whether the name was
        /// recognised. Both aggregate globals are filled by two separate loads of the same file.
        /// </summary>
        private static bool Load(string fileName)
        {
            fileName = fileName.ToLower();
            if (fileName == SenderAggregatLista)
            {
                Globals.valbaraAggregatA = Globals.valbaraAggregatRepository.Load();
                Globals.valbaraAggregatB = Globals.valbaraAggregatRepository.Load();
                return true;
            }
            if (fileName == SenderUppdragsgivareLista)
            {
                Globals.valbaraUppdragsgivare = Globals.valbaraUppdragsGivareRepository.Load();
                return true;
            }
            if (fileName == SenderStyrsystemLista)
            {
                Globals.valbaraStyrsystem = Globals.valbaraStyrsystemRepository.Load();
                return true;
            }
            if (fileName == SenderMaskintillverkareLista)
            {
                Globals.valbaraMaskintillverkare = Globals.valbaraMaskintillverkareRepository.Load();
                return true;
            }
            if (fileName == SenderIntervalSettings)
            {
                Globals.intervalSettings = Globals.intervalSettingsRepository.Load();
                return true;
            }
            return false;
        }
    }
}
