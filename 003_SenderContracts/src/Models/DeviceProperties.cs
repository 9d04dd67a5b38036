/*
 * A base type with no members that the device property command extends.
 */
namespace Sender.Contracts.Models
{
    public class DeviceProperties
    {
        public DeviceProperties()
        {
        }
    }
}
