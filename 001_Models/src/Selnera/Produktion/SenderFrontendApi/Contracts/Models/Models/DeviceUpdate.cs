/*
 * Pairs one binary update with one config update so both travel together as a single value.
 */
namespace Selnera.Produktion.SenderFrontendApi.Contracts.Models.Models
{
    public class DeviceUpdate
    {
        /// <summary>
        /// The properties have no setters, so the pair is fixed once built, and nulls are not
        /// rejected.
        /// </summary>
        public DeviceUpdate(DeviceBinaryUpdate deviceBinaryUpdate, DeviceConfigUpdate deviceConfigUpdate)
        {
            this.DeviceBinaryUpdate = deviceBinaryUpdate;
            this.DeviceConfigUpdate = deviceConfigUpdate;
        }

        public DeviceBinaryUpdate DeviceBinaryUpdate { get; }

        public DeviceConfigUpdate DeviceConfigUpdate { get; }
    }
}
