/*
 * Manages the stored IoT Hub connection string: decrypted loading, setting with a success flag,
 * reset and validity checks.
 */
using Microsoft.Azure.Devices.Client;

namespace DALTEDOR.Sender.Infra.UserSettings
{
    public interface IIotHubConnectionStringRepository
    {
        string LoadAndDecrypt();
        bool Set(string connectionString);
        void Reset();
        bool IsValid(string connectionString = null);
    }
}
