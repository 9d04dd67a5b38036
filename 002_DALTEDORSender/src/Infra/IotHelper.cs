using System;
using System.Linq;
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    /// <summary>
    /// The device's identity, and the connection string fetched from the web API and stored.
    /// </summary>
    public static class IotHelper
    {
        /// <summary>
        /// The DeviceId of the stored connection string; empty when there is none.
        /// </summary>
        public static string GetDeviceId()
        {
            return (Globals.IotHubConnectionString ?? "").Split(';')
                                                         .Select(part => part.Split(new[] { '=' }, 2))
                                                         .Where(pair => pair.Length == 2 && pair[0].Trim().Equals("DeviceId", StringComparison.OrdinalIgnoreCase))
                                                         .Select(pair => pair[1].Trim())
                                                         .FirstOrDefault() ?? "";
        }

        public static string GetMachineName()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// Whether the web API gave a valid connection string for the SDCID and PIN, which is then stored.
        /// </summary>
        public static bool TrySetConnectionStringByPinCode(string sdcid, string pinCode)
        {
            var connectionString = new WebserviceHelperPF().GetIotConnectionString(sdcid, GetMachineName(), pinCode);
            return Globals.iotHubConnectionStringRepository.Set(connectionString);
        }

        /// <summary>
        /// The same as TrySetConnectionStringByPinCode, with the PIN that the web API gives for the SFTP credentials.
        /// </summary>
        public static bool TrySetConnectionStringBySftpCredentials(string sdcid, string sftpPassword)
        {
            var pin = new WebserviceHelperPF().GetMaskinPin(sdcid, sftpPassword);
            return Globals.iotHubConnectionStringRepository.IsValid(pin) && TrySetConnectionStringByPinCode(sdcid, pin);
        }
    }
}
