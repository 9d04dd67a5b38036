/*
 * Adds a device identifier and a long version, both fixed at construction, to the field-less
 * device property base.
 */
using Sender.Contracts.Models;

namespace Sender.Contracts.Commands
{
    public class SetDevicePropertiesCommand : DeviceProperties
    {
        public SetDevicePropertiesCommand(string deviceId, long version)
        {
            DeviceId = deviceId;
            Version = version;
        }

        public string DeviceId { get; }
        public long Version { get; }
    }
}
