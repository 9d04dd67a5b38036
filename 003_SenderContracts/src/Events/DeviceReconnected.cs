/*
 * An event carrying only a device identifier, fixed at construction.
 */
namespace Sender.Contracts.Events
{
    public class DeviceReconnected
    {
        public DeviceReconnected(string deviceId)
        {
            DeviceId = deviceId;
        }

        public string DeviceId { get; }
    }
}
