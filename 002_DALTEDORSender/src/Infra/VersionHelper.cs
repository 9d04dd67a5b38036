/*
 * Builds version and environment text for the sender: the binary's product version and a short
 * display form of it, the configured config version, installed Windows hotfixes read through WMI,
 * and installed .NET Framework versions read from the registry. The methods that query the system
 * catch their own failures and return fallback text instead of throwing.
 */
using System.Diagnostics;
using System.Linq;
using System.Reflection;

using DALTEDOR.Sender.Domain;
using static DALTEDOR.Sender.Domain.Enums;

using System;

using Microsoft.Win32;

using System.Collections.Generic;

using System.Management;

namespace DALTEDOR.Sender.Infra
{
    public static class VersionHelper
    {
        public static string GetSenderBinaryVersion()
        {
            // ProductVersion of the running assembly's file; it can carry text that
            // Version.TryParse rejects.
            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            return fileVersionInfo.ProductVersion;
        }

        public static string GetSenderBinaryVersionDisplayName()
        {
            return GetVersionDisplayName(GetSenderBinaryVersion());
        }

        public static string GetVersionDisplayName(string binaryVersion)
        {
            string resultString;

            if (Version.TryParse(binaryVersion, out Version version))
            {
                resultString = "X" + GetVersion(version.Major) + "." + GetVersion(version.Minor) + GetVersion(version.Build);
            }
            else
            {
                resultString = "X" + GetSenderBinaryVersion();
            }
            return resultString;
        }

        /// <summary>
        /// Version reports -1 for components that were not given, and this turns them into "0".
        /// </summary>
        private static string GetVersion(int version)
        {
            if (version == -1)
                return 0.ToString();
            else
                return version.ToString();
        }

        public static string GetCurrentConfigVersion()
        {
            var version = Globals.deviceSettings.ConfigVersion;
            // A missing or blank config version is reported as "0".
            if (string.IsNullOrWhiteSpace(version))
                version = "0";
            return version;
        }

        public static string GetInstalledHotFixes()
        {
            try
            {
                using (var mosQuery = new ManagementObjectSearcher("SELECT HotFixID FROM Win32_QuickFixEngineering"))
                {
                    using (var moc = mosQuery.Get())
                    {
                        List<string> qfeCollection = new List<string>();

                        foreach (ManagementObject mo in moc)
                        {
                            qfeCollection.Add(mo["HotFixID"].ToString());
                        }

                        // The same hotfix ID can be returned more than once, so duplicates are
                        // removed before the IDs are joined with commas.
                        qfeCollection = qfeCollection.Distinct().ToList();

                        return string.Join(",", qfeCollection.ToArray());
                    }
                }
            }
            catch
            {
                // Any WMI failure gives this fixed text instead of an ID list.
                return "ingen uppgift";
            }
        }

        public static string GetInstalledNetframeworks()
        {
            try
            {
                List<string> netCollection = new List<string>();

                netCollection = GetNF4AndPriorVersion();
                // The 4.5-or-later label, if found, goes after the older versions. If the NDP key
                // is missing, the exception from GetNF4AndPriorVersion is caught below and an
                // empty string is returned.
                string versions = GetNF45AndLaterVersion();
                if (!string.IsNullOrEmpty(versions))
                {
                    netCollection.Add(versions);
                }

                return string.Join(",", netCollection.ToArray());
            }
            catch
            {
                return "";
            }
        }



        private static string GetNF45AndLaterVersion()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
            {
                if (key != null && (key.GetValue("Release") != null))
                {
                    // Release is read as an int and turned into a version label by
                    // CheckFor45PlusVersion.
                    return CheckFor45PlusVersion((int)key.GetValue("Release"));
                }
                return "";
            }
        }

        private static List<string> GetNF4AndPriorVersion()
        {
            List<string> netCollection = new List<string>();

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\"))
            {
                string[] subkeys = key.GetSubKeyNames();

                foreach (string keyName in subkeys)
                {
                    // Skips "v4", which is covered by the Release value, and any subkey whose name
                    // does not start with "v".
                    if (keyName != "v4" && keyName.StartsWith("v"))
                    {
                        using RegistryKey subkey = key.OpenSubKey(keyName);
                        string version = (string)subkey.GetValue("Version", "");
                        string sp = subkey.GetValue("SP", "").ToString();
                        if (subkey.GetValue("Install", "").ToString() == "1")
                        {
                            // Entries are "key  version" with two spaces between parts, plus "
                            // SP" and the service pack number when SP is set.
                            string name = (!String.IsNullOrEmpty(sp)) ? keyName + "  " + version + "  SP" + sp : keyName + "  " + version;
                            netCollection.Add(name);
                        }
                        // A version key with no Version value of its own is searched one level
                        // down. Each child with Install "1" is listed under the parent key name.
                        if (String.IsNullOrEmpty(version))
                        {
                            string[] versionSubkeys = subkey.GetSubKeyNames();
                            foreach (string versionkey in versionSubkeys)
                            {
                                using RegistryKey versionkeyvalue = subkey.OpenSubKey(versionkey);
                                version = (string)versionkeyvalue.GetValue("Version", "");
                                sp = versionkeyvalue.GetValue("SP", "").ToString();
                                if (versionkeyvalue.GetValue("Install", "").ToString() == "1")
                                {
                                    string name = (!String.IsNullOrEmpty(sp)) ? keyName + "  " + version + "  SP" + sp : keyName + "  " + version;
                                    netCollection.Add(name);
                                }
                            }
                        }
                    }
                }
                return netCollection;
            }
        }

        /// <summary>
        /// Thresholds are checked from highest to lowest, and the first match wins: 461814 fails
        /// 528040, passes 461808 and gives "4.7.2". Anything below 378389 gives the final text.
        /// </summary>
        private static string CheckFor45PlusVersion(int releaseKey)
        {
            if (releaseKey >= 528040)
                return "4.8 or later";
            if (releaseKey >= 461808)
                return "4.7.2";
            if (releaseKey >= 461308)
                return "4.7.1";
            if (releaseKey >= 460798)
                return "4.7";
            if (releaseKey >= 394802)
                return "4.6.2";
            if (releaseKey >= 394254)
                return "4.6.1";
            if (releaseKey >= 393295)
                return "4.6";
            if (releaseKey >= 379893)
                return "4.5.2";
            if (releaseKey >= 378675)
                return "4.5.1";
            if (releaseKey >= 378389)
                return "4.5";
            // This code should never execute. A non-null release key should mean
            // that 4.5 or later is installed.
            return "No 4.5 or later version detected";
        }
    }
}
